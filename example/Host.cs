// The host's part: the scenes it registers (JSON object trees under scenes/, holding just the objects
// the scripts find and the fields they read) and the typed lines it runs.
using System;
using System.Collections;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;

/// <summary>
/// Program calls RegisterScenes once and then Run for each line it reads, stopping when Run returns
/// false.
/// </summary>
public static class Host
{
    /// <summary>
    /// Printed once at start and again whenever a line's first word is not a known command.
    /// </summary>
    public const string Help = "scene NAME | send OBJECT METHOD [ARG] | event NAME [ARG] | user ID NAME SEX EXPOID | wait SECONDS | " +
        "mouse X Y | press [BUTTON] | release [BUTTON] | key K down|up | stick left|right X Y | touch [X Y [X Y]] | show OBJECT | quit";

    /// <summary>
    /// Block_798 is registered with Block.json, so two scene names share one tree. Each file is
    /// read here, so a missing file throws from RegisterScenes rather than from a later scene line.
    /// Parsing the text is left to the factory handed to Engine.AddScene.
    /// </summary>
    public static void RegisterScenes()
    {
        string folder = Path.Combine(AppContext.BaseDirectory, "scenes");
        foreach (var (name, file) in new[] { ("Start", "Start"), ("Pavilion", "Pavilion"), ("Block", "Block"), ("Block_798", "Block"), ("NullScenes", "NullScenes") })
        {
            string json = File.ReadAllText(Path.Combine(folder, file + ".json"));
            Engine.AddScene(name, () => ObjectTree.Scene(json));
        }
    }

    // Runs one typed line; false for quit.
    public static bool Run(string line)
    {
        // RemoveEmptyEntries collapses runs of spaces. A blank line or one starting with "#" is
        // skipped and still returns true, so script files can hold comments.
        string[] p = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (p.Length == 0 || p[0].StartsWith("#")) return true;
        try
        {
            // A missing word makes p[n] throw IndexOutOfRangeException, which the catch below
            // reports. For example, a bare "wait" prints a message instead of stopping the host.
            switch (p[0])
            {
                case "scene": Engine.LoadScene(p[1]); break;
                // The words after the method are rejoined with single spaces, so "send Chat Say hi
                // there" passes "hi there". With no such words the argument is null, which
                // Arguments treats as no argument at all.
                case "send": Send(p[1], p[2], p.Length > 3 ? string.Join(" ", p.Skip(3)) : null); break;
                // An unknown event name throws KeyNotFoundException, which is reported below.
                // Unlike send, a missing argument becomes an empty string rather than null.
                case "event": EventHandler.Instance().EventTable[p[1]](p.Length > 2 ? string.Join(" ", p.Skip(2)) : string.Empty); break;
                case "user":
                    // Replaces the whole UserData._userData with a new object marked IsSelf. A
                    // non-numeric ID throws FormatException.
                    UserData._userData = new UserData { UserId = long.Parse(p[1]), UserName = p[2], Sex = p[3], ExpoId = p[4], IsSelf = true };
                    break;
                case "wait": Engine.Wait(float.Parse(p[1])); break;
                case "mouse": Engine.MouseMove(float.Parse(p[1]), float.Parse(p[2])); break;
                // press and release use button 0 when no number is given.
                case "press": Engine.Press(p.Length > 1 ? int.Parse(p[1]) : 0); break;
                case "release": Engine.Release(p.Length > 1 ? int.Parse(p[1]) : 0); break;
                // Any word other than "down" counts as up.
                case "key": Engine.Key(p[1], p[2] == "down"); break;
                case "stick":
                    // First throws InvalidOperationException when no object has that name; the
                    // catch reports it.
                    GameObject stick = Engine.SceneObjects(false).First(g => g.name == (p[1] == "left" ? "LeftJoystick" : "RightJoystick"));
                    stick.GetComponent<EasyJoystick>().JoystickTouch = new Vector2(float.Parse(p[2]), float.Parse(p[3]));
                    break;
                case "touch":
                    // Numbers are taken in pairs: (p.Length - 1) / 2 points. "touch 10 20 30"
                    // gives one point (10, 20) and drops the odd 30. A bare "touch" passes an
                    // empty array.
                    Engine.Touch(Enumerable.Range(0, (p.Length - 1) / 2).Select(i => new Vector2(float.Parse(p[1 + 2 * i]), float.Parse(p[2 + 2 * i]))).ToArray());
                    break;
                case "show":
                    // The rest of the line is the name, so names holding spaces can be shown.
                    GameObject shown = Engine.SceneObjects(false).FirstOrDefault(g => g.name == string.Join(" ", p.Skip(1)));
                    if (shown == null) Console.WriteLine("no object named " + string.Join(" ", p.Skip(1)));
                    else Show(shown, "");
                    break;
                case "quit": return false;
                default: Console.WriteLine(Help); break;
            }
        }
        catch (Exception e) when (e is IndexOutOfRangeException || e is FormatException || e is System.Collections.Generic.KeyNotFoundException || e is InvalidOperationException)
        {
            Console.WriteLine("cannot run \"" + line.Trim() + "\": " + e.Message);
        }
        return true;
    }

    // The app's UnitySendMessage, or a tap on a UI button: the method on each component of the object.
    static void Send(string objectName, string method, string arg)
    {
        // A lookup that finds nothing only prints a message; the line still counts as run.
        GameObject go = GameObject.Find(objectName);
        if (go == null) { Console.WriteLine("no active object named " + objectName); return; }
        foreach (MonoBehaviour b in go.GetComponents<MonoBehaviour>())
        {
            // Among instance methods, public or not, only overloads that Arguments can fill are
            // kept, and the one with the most parameters wins. With arg "3,4", a (Vector2, Camera)
            // overload beats a string one. With no arg, a string overload (given "") beats a
            // parameterless one. A non-numeric arg for a Vector2 overload throws FormatException
            // in this filter, and Run reports it.
            MethodInfo m = b.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                .Where(x => x.Name == method && Arguments(x, arg) != null).OrderByDescending(x => x.GetParameters().Length).FirstOrDefault();
            // Every component that has a match is invoked, so one send can reach several scripts
            // on the object.
            if (m == null) continue;
            try
            {
                object result = m.Invoke(b, Arguments(m, arg));
                // A returned IEnumerator is not printed; other non-void results are printed after
                // "->".
                if (m.ReturnType != typeof(void) && !(result is IEnumerator)) Console.WriteLine("-> " + result);
            }
            catch (TargetInvocationException e) { Console.WriteLine(e.InnerException.GetType().Name + ": " + e.InnerException.Message); }
        }
    }

    // A string, a point "x,y" with no camera (Unity's UI asking an image), or nothing.
    static object[] Arguments(MethodInfo m, string arg)
    {
        // Returns null when the method cannot be called with arg, which removes it from Send's
        // choice.
        Type[] types = m.GetParameters().Select(x => x.ParameterType).ToArray();
        if (types.Length == 0) return arg == null ? new object[0] : null;
        if (types.Length == 1 && types[0] == typeof(string)) return new object[] { arg ?? string.Empty };
        if (types.Length == 2 && types[0] == typeof(Vector2) && types[1] == typeof(Camera) && arg != null)
        {
            // "3.5,7" gives (3.5, 7) and extra values are ignored. A single value such as "3"
            // makes xy[1] throw IndexOutOfRangeException, which Run reports.
            float[] xy = arg.Split(',').Select(float.Parse).ToArray();
            return new object[] { new Vector2(xy[0], xy[1]), null };
        }
        return null;
    }

    /// <summary>
    /// Prints the object, then each non-Transform component, then every child recursively, each
    /// level indented two more spaces.
    /// </summary>
    static void Show(GameObject go, string indent)
    {
        Transform t = go.transform;
        string line = indent + go.name + (go.activeSelf ? "" : " (inactive)") + " pos " + t.position + " rot " + t.eulerAngles;
        if (t.localScale != Vector3.one) line += " scale " + t.localScale;
        if (go.tag != "Untagged") line += " tag " + go.tag;
        Camera cam = Camera.main;
        // Objects that are inactive in the hierarchy, or shown with no main camera, get a zero
        // vector. Its z of 0 fails the test below, as does any point behind the camera, so neither
        // gets a screen part.
        Vector3 screen = cam != null && go.activeInHierarchy ? cam.WorldToScreenPoint(t.position) : Vector3.zero;
        if (screen.z > 0) line += string.Format(" screen ({0:F0}, {1:F0})", screen.x, screen.y);
        Console.WriteLine(line);
        foreach (Component c in go.GetComponents<Component>().Where(c => !(c is Transform)))
            Console.WriteLine(indent + "  - " + Describe(c));
        foreach (Transform child in t) Show(child.gameObject, indent + "  ");
    }

    static string Describe(Component c)
    {
        Type type = c.GetType();
        // Components from other assemblies use their own ToString. When that ends in "(FullName)",
        // only the short type name is printed instead.
        if (type.Assembly.GetName().Name != "Assembly-CSharp")
        {
            string text = c.ToString();
            return text.EndsWith("(" + type.FullName + ")") ? type.Name : text;
        }
        // Only public fields declared in the script assembly are listed, static ones included, so
        // fields inherited from UnityEngine types are left out. For OPlayerMove this gives
        // "OPlayerMove target=(…) isH=False", and the private walking and speed are skipped.
        var fields = type.GetFields(BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public)
            .Where(f => f.DeclaringType.Assembly == type.Assembly)
            .Select(f => f.Name + "=" + Format(f.GetValue(f.IsStatic ? null : c)));
        return type.Name + " " + string.Join(" ", fields);
    }

    /// <summary>
    /// A destroyed Unity object tests false and prints "null". Strings are matched before
    /// IEnumerable so they are quoted rather than split into characters. Other collections are
    /// formatted element by element inside brackets.
    /// </summary>
    static string Format(object v) => v switch
    {
        null => "null",
        UnityEngine.Object o => o ? o.name : "null",
        string s => "\"" + s + "\"",
        IEnumerable list => "[" + string.Join(", ", list.Cast<object>().Select(Format)) + "]",
        _ => v.ToString(),
    };
}
