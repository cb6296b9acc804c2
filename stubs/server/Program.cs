// Starts the exhibition server stand-in: dotnet run --project stubs/server [-- URL [DATA FOLDER]]
using System;
using System.IO;

class Program
{
    static void Main(string[] args)
    {
        string url = args.Length > 0 ? args[0] : "http://localhost:5080/";
        string data = args.Length > 1 ? args[1] : Path.Combine(AppContext.BaseDirectory, "data");
        using var server = new ExpoServer(url, data) { Log = Console.Out };
        server.Start();
        Console.WriteLine("Exhibition server stand-in at " + url + " serving " + data + "; Enter or Ctrl+C stops it.");
        if (Console.IsInputRedirected) System.Threading.Thread.Sleep(System.Threading.Timeout.Infinite);
        Console.ReadLine();
    }
}
