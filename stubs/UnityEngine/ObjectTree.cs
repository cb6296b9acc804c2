// The stand-in's form for prefabs, asset bundles and scenes: a JSON tree of objects, read here.
//   node: { "name", "tag", "active", "position": [x,y,z], "rotation": [x,y,z], "scale": [x,y,z]
//           (all local), "components": { "TypeName": { "field": value, ... } }, "children": [node] }
// A prefab or bundle is one node; a scene is a list of root nodes. Field values are numbers,
// strings, booleans, [x,y(,z(,w))] for vectors and colours, lists for arrays; a string names a
// blank texture or sprite for such fields, and "@Name" names the object (or its component of the
// field's type) called Name in the same tree.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text.Json;

namespace UnityEngine
{
    public static class ObjectTree
    {
        static readonly Dictionary<string, Type> types = new Dictionary<string, Type>();

        // An asset: kept out of the scene until instantiated. Text that is not a tree gives null.
        public static GameObject Asset(string json)
        {
            JsonElement root;
            try { root = JsonDocument.Parse(json).RootElement; }
            catch (JsonException) { return null; }
            if (root.ValueKind != JsonValueKind.Object || !root.TryGetProperty("name", out _)) return null;
            Engine.buildingAsset = true;
            try { return Build(new[] { root })[0]; }
            finally { Engine.buildingAsset = false; }
        }

        // Scene objects, for a host building a scene.
        public static void Scene(string json) => Build(JsonDocument.Parse(json).RootElement.EnumerateArray().ToArray());

        static List<GameObject> Build(JsonElement[] nodes)
        {
            var all = new List<GameObject>();
            var references = new List<Action>();
            var made = nodes.Select(n => Node(n, null, all, references)).ToList();
            foreach (Action resolve in references) resolve();
            return made;
        }

        static GameObject Node(JsonElement e, Transform parent, List<GameObject> all, List<Action> references)
        {
            var go = new GameObject(e.GetProperty("name").GetString());
            all.Add(go);
            if (parent != null) Engine.Attach(go.transform, parent);
            if (e.TryGetProperty("tag", out JsonElement tag)) go.tag = tag.GetString();
            if (e.TryGetProperty("position", out JsonElement p)) go.transform.localPosition = (Vector3)Value(p, typeof(Vector3));
            if (e.TryGetProperty("rotation", out JsonElement r)) go.transform.localEulerAngles = (Vector3)Value(r, typeof(Vector3));
            if (e.TryGetProperty("scale", out JsonElement s)) go.transform.localScale = (Vector3)Value(s, typeof(Vector3));
            if (e.TryGetProperty("components", out JsonElement components))
                foreach (JsonProperty c in components.EnumerateObject())
                {
                    Component component = go.AddComponent(TypeNamed(c.Name));
                    foreach (JsonProperty field in c.Value.EnumerateObject()) Set(component, field.Name, field.Value, all, references);
                }
            if (e.TryGetProperty("children", out JsonElement children))
                foreach (JsonElement child in children.EnumerateArray()) Node(child, go.transform, all, references);
            if (e.TryGetProperty("active", out JsonElement active)) go.active = active.GetBoolean();
            return go;
        }

        static Type TypeNamed(string name)
        {
            if (types.TryGetValue(name, out Type found)) return found;
            foreach (string assembly in new[] { "Assembly-CSharp", "Assembly-CSharp-firstpass" })
                try { Assembly.Load(assembly); } catch (System.IO.FileNotFoundException) { }
            found = AppDomain.CurrentDomain.GetAssemblies()
                .Select(a => a.GetType("UnityEngine." + name) ?? a.GetType("UnityEngine.UI." + name) ?? a.GetType(name))
                .FirstOrDefault(t => t != null && typeof(Component).IsAssignableFrom(t));
            return types[name] = found ?? throw new ArgumentException("No component type " + name);
        }

        static void Set(Component c, string name, JsonElement value, List<GameObject> all, List<Action> references)
        {
            const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public;
            FieldInfo field = c.GetType().GetField(name, flags);
            PropertyInfo property = field == null ? c.GetType().GetProperty(name, flags) : null;
            Type type = field?.FieldType ?? property?.PropertyType ?? throw new ArgumentException(c.GetType().Name + " has no " + name);
            Action<object> assign = v => { if (field != null) field.SetValue(c, v); else property.SetValue(c, v); };
            Type element = type.IsArray ? type.GetElementType() : type;
            if (IsReference(element))
                references.Add(() => assign(type.IsArray
                    ? ToArray(element, value.EnumerateArray().Select(v => Find(v.GetString(), element, all)))
                    : Find(value.GetString(), type, all)));
            else assign(Value(value, type));
        }

        static bool IsReference(Type t) => t == typeof(GameObject) || typeof(Component).IsAssignableFrom(t);

        static object Find(string reference, Type type, List<GameObject> all)
        {
            GameObject go = all.FirstOrDefault(g => "@" + g.name == reference) ?? throw new ArgumentException("No object " + reference);
            return type == typeof(GameObject) ? go : go.GetComponent(type) ?? throw new ArgumentException(reference + " has no " + type.Name);
        }

        static Array ToArray(Type element, IEnumerable<object> values)
        {
            object[] items = values.ToArray();
            Array array = Array.CreateInstance(element, items.Length);
            for (int i = 0; i < items.Length; i++) array.SetValue(items[i], i);
            return array;
        }

        static object Value(JsonElement v, Type type)
        {
            if (type.IsArray) return ToArray(type.GetElementType(), v.EnumerateArray().Select(e => Value(e, type.GetElementType())));
            if (type == typeof(string)) return v.GetString();
            if (type == typeof(bool)) return v.GetBoolean();
            if (type.IsEnum) return Enum.Parse(type, v.GetString());
            if (type.IsPrimitive) return Convert.ChangeType(v.GetDouble(), type);
            if (type == typeof(Texture) || type == typeof(Texture2D)) return new Texture2D(1, 1) { name = v.GetString() };
            if (type == typeof(Sprite)) return new Sprite { name = v.GetString() };
            float[] n = v.EnumerateArray().Select(e => (float)e.GetDouble()).ToArray();
            if (type == typeof(Vector3)) return new Vector3(n[0], n[1], n[2]);
            if (type == typeof(Vector2)) return new Vector2(n[0], n[1]);
            if (type == typeof(Color)) return new Color(n[0], n[1], n[2], n[3]);
            throw new ArgumentException("Cannot read a " + type.Name);
        }
    }
}
