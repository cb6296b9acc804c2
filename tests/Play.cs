using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Runtime.InteropServices;
using UnityEngine;
using Xunit;

// The scripts keep their state in statics and the engine stand-in has one scene: tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Runs the example host's scenes and typed lines through the engine stand-in, with fresh script
/// singletons and, when asked, a fresh server stand-in; records what is printed.
/// </summary>
public abstract class Play : IDisposable
{
    static Play() => Host.RegisterScenes();

    readonly StringWriter output = new StringWriter();
    readonly TextWriter console = Console.Out;
    protected ExpoServer Server;
    protected readonly StringWriter ServerLog = new StringWriter();

    protected Play()
    {
        foreach (Type t in new[] { typeof(DataClass), typeof(EventHandler), typeof(UserData) })
            foreach (FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
                if (f.FieldType == t) f.SetValue(null, null);
        PlayerPrefs.DeleteAll();
        TargetPosition.isFinding = false;
        BrockInfo.myPosition = Vector3.zero;
        UrlPath.ServerUrl = "http://localhost:1/";
        Console.SetOut(output);
    }

    public virtual void Dispose()
    {
        Server?.Dispose();
        Console.SetOut(console);
    }

    protected string Printed => output.ToString();

    protected void StartServer()
    {
        var probe = new TcpListener(IPAddress.Loopback, 0);
        probe.Start();
        int port = ((IPEndPoint)probe.LocalEndpoint).Port;
        probe.Stop();
        Server = new ExpoServer("http://localhost:" + port + "/", Path.Combine(AppContext.BaseDirectory, "data")) { Log = ServerLog };
        Server.Start();
        UrlPath.ServerUrl = Server.Url;
    }

    protected static void Run(params string[] lines)
    {
        foreach (string line in lines) Host.Run(line);
    }

    // The hall 1001 of the server stand-in, loaded in Pavilion for user 7.
    protected void LoadHall()
    {
        if (Server == null) StartServer();
        Run("scene Pavilion", "wait 0.1", "user 7 Alice m 1001", "send LoadData BasisDataLoad 1001", "wait 2");
    }

    // A short tap at a screen point, then the frames after it.
    protected static void Tap(Vector3 screen, float then = 0.1f) => Run($"mouse {screen.x} {screen.y}", "press", "wait 0.04", "release", $"wait {then}");

    protected static T Component<T>(string objectName) where T : Component => GameObject.Find(objectName).GetComponent<T>();

    [DllImport("libc")] static extern int dup(int fd);
    [DllImport("libc")] static extern int dup2(int fd, int fd2);
    [DllImport("libc")] static extern int creat(string path, int mode);
    [DllImport("libc")] static extern int close(int fd);

    // What native code (the iOS app stand-in) prints to the process's standard output meanwhile.
    protected static string NativeOutput(Action action)
    {
        string file = Path.GetTempFileName();
        int saved = dup(1), redirected = creat(file, Convert.ToInt32("644", 8));
        dup2(redirected, 1);
        close(redirected);
        try { action(); }
        finally { dup2(saved, 1); close(saved); }
        string text = File.ReadAllText(file);
        File.Delete(file);
        return text;
    }
}
