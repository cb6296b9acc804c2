// The start: a console host that plays Unity's and the phone app's part. It registers the scenes,
// starts in scene Start and runs typed lines from a file (the first argument) or the keyboard.
using System;
using System.IO;
using UnityEngine;

static class Program
{
    static void Main(string[] args)
    {
        TextReader input = args.Length > 0 ? File.OpenText(args[0]) : Console.In;
        bool echo = args.Length > 0 || Console.IsInputRedirected;
#if UNITY_IOS
        Console.WriteLine("Exhibition host, iOS build, server " + UrlPath.ServerUrl);
#elif UNITY_WEBGL
        Console.WriteLine("Exhibition host, Web build, server " + UrlPath.ServerUrl);
#else
        Console.WriteLine("Exhibition host, Android build, server " + UrlPath.ServerUrl);
#endif
        Console.WriteLine(Host.Help);
        Host.RegisterScenes();
        Engine.LoadScene("Start");
        string line;
        while ((line = input.ReadLine()) != null)
        {
            if (echo) Console.WriteLine("> " + line);
            if (!Host.Run(line)) break;
        }
    }
}
