// Stand-in for Unity's built-in components and assets: renderers and materials, textures, camera,
// colliders and Physics queries on box bounds, animator and audio. Nothing is drawn or heard; each
// keeps the state the scripts set and read.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Texture : Object
    {
        public int width { get; protected set; }
        public int height { get; protected set; }
        public override string ToString() => name + " " + width + "x" + height;
    }

    public class Texture2D : Texture
    {
        public Texture2D(int width, int height) { this.width = width; this.height = height; }
    }

    public class Sprite : Object { }

    public class Shader : Object { }

    public class Material : Object
    {
        readonly Dictionary<string, object> properties = new Dictionary<string, object>();
        public Shader shader { get; set; }
        public Material(string name) { this.name = name; }
        public Material(Material source) { name = source.name; shader = source.shader; foreach (var p in source.properties) properties[p.Key] = p.Value; }

        public Texture mainTexture { get => GetTexture("_MainTex"); set => SetTexture("_MainTex", value); }
        public void SetTexture(string property, Texture texture) => properties[property] = texture;
        public Texture GetTexture(string property) => properties.TryGetValue(property, out object v) ? v as Texture : null;
        public void SetColor(string property, Color color) => properties[property] = color;
        public Color GetColor(string property) => properties.TryGetValue(property, out object v) && v is Color c ? c : default;
        public void SetTextureScale(string property, Vector2 scale) => properties[property + "_ST.scale"] = scale;
        public void SetTextureOffset(string property, Vector2 offset) => properties[property + "_ST.offset"] = offset;
        public override string ToString() => string.Join(" ", properties.Select(p => p.Key + "=" + (p.Value ?? "none")));
    }

    public class Renderer : Component
    {
        // The stand-in's mesh: a box of this size around this centre, in the object's own space.
        public Vector3 size = Vector3.one;
        public Vector3 center;
        internal Material[] shared;
        bool instanced;

        public bool enabled { get; set; } = true;

        Material[] Shared => shared ??= new[] { new Material(name) };

        public Material sharedMaterial { get => Shared[0]; set => Shared[0] = value; }

        // The object's own copies, made on first use as Unity does; sharedMaterial then returns the copy too.
        public Material material { get => materials[0]; }
        public Material[] materials
        {
            get
            {
                if (!instanced) { shared = Shared.Select(m => new Material(m)).ToArray(); instanced = true; }
                return shared;
            }
        }

        public int materialCount { set => shared = Enumerable.Range(0, value).Select(i => new Material(name)).ToArray(); }
        internal void AfterClone() { shared = (Material[])Shared.Clone(); instanced = false; }

        public Bounds bounds => Engine.WorldBox(transform, center, size);
        public override string ToString() => GetType().Name + (enabled ? " " : " (disabled) ") + string.Join(" | ", Shared.Select(m => m.ToString()));
    }

    public class MeshRenderer : Renderer { }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
    }

    public class Camera : Behaviour
    {
        public float fieldOfView = 60;
        public override string ToString() => "Camera fieldOfView=" + fieldOfView;

        public static Camera main
        {
            get
            {
                foreach (GameObject go in Engine.SceneObjects(true))
                    if (go.tag == "MainCamera" && go.GetComponent<Camera>() is Camera c && c.enabled) return c;
                return null;
            }
        }

        float TanHalf => (float)Math.Tan(fieldOfView * Math.PI / 360.0);
        float Aspect => (float)Screen.width / Screen.height;

        public Ray ScreenPointToRay(Vector3 p)
        {
            // The ray starts at the camera's own position, whereas Unity starts it on the near
            // clip plane.
            Vector3 local = new Vector3((2 * p.x / Screen.width - 1) * TanHalf * Aspect, (2 * p.y / Screen.height - 1) * TanHalf, 1);
            return new Ray(transform.position, transform.rotation * local);
        }

        public Vector3 WorldToScreenPoint(Vector3 p)
        {
            Vector3 l = Quaternion.Inverse(transform.rotation) * (p - transform.position);
            return new Vector3((l.x / (l.z * TanHalf * Aspect) + 1) / 2 * Screen.width, (l.y / (l.z * TanHalf) + 1) / 2 * Screen.height, l.z);
        }
    }

    public class Collider : Component
    {
        public bool enabled { get; set; } = true;
        public bool isTrigger;
        public virtual Bounds bounds => Engine.WorldBox(transform, Vector3.zero, Vector3.one);
    }

    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = Vector3.one;
        public override Bounds bounds => Engine.WorldBox(transform, center, size);
    }

    // Moves without gravity or collisions: the stand-in has no floor to fall onto.
    public class CharacterController : Collider
    {
        public Vector3 center;
        public float height = 2, radius = 0.5f;
        public override Bounds bounds => Engine.WorldBox(transform, center, new Vector3(2 * radius, height, 2 * radius));

        /// <summary>
        /// Always returns true, whereas Unity returns whether the controller is grounded after the
        /// move.
        /// </summary>
        public bool SimpleMove(Vector3 speed)
        {
            transform.position += new Vector3(speed.x, 0, speed.z) * Time.deltaTime;
            return true;
        }
    }

    public class PolygonCollider2D : Component
    {
        Vector2[] polygon = new Vector2[0];
        public Vector2[] points { get => (Vector2[])polygon.Clone(); set => polygon = (Vector2[])value.Clone(); }
    }

    public class Animator : Behaviour
    {
        readonly Dictionary<string, float> floats = new Dictionary<string, float>();
        public void SetFloat(string name, float value) => floats[name] = value;
        public float GetFloat(string name) => floats.TryGetValue(name, out float v) ? v : 0;
        public override string ToString() => "Animator " + string.Join(" ", floats.Select(f => f.Key + "=" + f.Value));
    }

    public class AudioClip : Object
    {
        internal AudioClip(string name) { this.name = name; }
    }

    public class AudioSource : Behaviour
    {
        bool playing;
        public AudioClip clip;
        public bool playOnAwake = true, loop;
        /// <summary>
        /// Stays true after Play until Pause, since no clip length is tracked. Unity clears
        /// isPlaying when a non-looping clip ends.
        /// </summary>
        public bool isPlaying => playing && !(clip is null);
        public void Play() => playing = true;
        public void Pause() => playing = false;
        public override string ToString() => "AudioSource clip=" + (clip is null ? "none" : clip.name) + " playing=" + isPlaying;
    }

    /// <summary>
    /// Raycast takes no distance or layer mask. Every enabled collider not of the excluded type is
    /// tested, triggers included.
    /// </summary>
    public static class Physics
    {
        // The player's CharacterController sits on Unity's "Ignore Raycast" layer: queries skip it.
        static IEnumerable<Collider> Queried() =>
            Engine.SceneObjects(true).SelectMany(go => go.components.OfType<Collider>())
                .Where(c => c.enabled && !c.destroyed && !(c is CharacterController));

        // Nearest box hit; a box holding the ray's origin is not hit, as in Unity.
        public static bool Raycast(Ray ray, out RaycastHit hit)
        {
            hit = default;
            float best = float.MaxValue;
            foreach (Collider c in Queried())
            {
                Bounds b = c.bounds;
                if (b.Contains(ray.origin)) continue;
                float d = b.Hit(ray);
                if (d >= 0 && d < best)
                {
                    best = d;
                    hit = new RaycastHit { collider = c, point = ray.GetPoint(d) };
                }
            }
            return best < float.MaxValue;
        }

        public static Collider[] OverlapSphere(Vector3 position, float radius) =>
            Queried().Where(c => c.bounds.SqrDistance(position) <= radius * radius).ToArray();
    }
}
