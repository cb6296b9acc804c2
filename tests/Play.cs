using System;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

// The scripts keep their state in statics and the engine stand-in has one scene: tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Runs scenes through the engine stand-in with fresh script singletons and records what is printed.
/// </summary>
public abstract class Play : IDisposable
{
    readonly StringWriter output = new StringWriter();
    readonly TextWriter console = Console.Out;

    protected Play()
    {
        foreach (Type t in new[] { typeof(DataClass), typeof(EventHandler), typeof(UserData) })
            foreach (FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
                if (f.FieldType == t) f.SetValue(null, null);
        PlayerPrefs.DeleteAll();
        Console.SetOut(output);
    }

    public virtual void Dispose() => Console.SetOut(console);

    protected string Printed => output.ToString();

    protected static void Scene(string name, string json)
    {
        Engine.AddScene(name, () => ObjectTree.Scene(json));
        Engine.LoadScene(name);
    }
}
