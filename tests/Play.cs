using System;
using System.Globalization;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Text.Json.Nodes;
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
    string dataCopy;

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
        if (dataCopy != null) Directory.Delete(dataCopy, true);
        Console.SetOut(console);
    }

    protected string Printed => output.ToString();

    // The server stand-in's data as the tests carry it, and the text of one of its files.
    static string DataFolder => Path.Combine(AppContext.BaseDirectory, "data");
    protected static string Data(string file) => File.ReadAllText(Path.Combine(DataFolder, file));

    // With changes, on a copy of the data with those files (path relative to data/, new text) replaced.
    protected void StartServer(params (string file, string text)[] changes)
    {
        string data = DataFolder;
        if (changes.Length > 0)
        {
            dataCopy = Path.Combine(Path.GetTempPath(), "expo-" + Guid.NewGuid());
            foreach (string file in Directory.GetFiles(data, "*", SearchOption.AllDirectories))
            {
                string to = Path.Combine(dataCopy, Path.GetRelativePath(data, file));
                Directory.CreateDirectory(Path.GetDirectoryName(to));
                File.Copy(file, to);
            }
            foreach (var (file, text) in changes) File.WriteAllText(Path.Combine(dataCopy, file), text);
            data = dataCopy;
        }
        var probe = new TcpListener(IPAddress.Loopback, 0);
        probe.Start();
        int port = ((IPEndPoint)probe.LocalEndpoint).Port;
        probe.Stop();
        Server = new ExpoServer("http://localhost:" + port + "/", data) { Log = ServerLog };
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

    // Hall 1001's file with other stored furniture (a JSON list).
    protected static string HallWith(string furniture)
    {
        JsonNode hall = JsonNode.Parse(Data("hall/h1001.json"));
        hall["furniturePosition"] = JsonNode.Parse(furniture);
        return hall.ToJsonString();
    }

    // Under a locale that writes 1,5 for 1.5 (the host then reads "wait 0.1" as 1 s).
    protected static void InCommaLocale(Action action)
    {
        CultureInfo culture = CultureInfo.CurrentCulture;
        CultureInfo.CurrentCulture = new CultureInfo("de-DE");
        try { action(); }
        finally { CultureInfo.CurrentCulture = culture; }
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
