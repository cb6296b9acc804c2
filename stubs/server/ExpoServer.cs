// Stand-in for the exhibition server. It answers what the client asks from the files of its data
// folder and keeps in memory what the client sends:
//   GET  basis?expoId=        data/basis/<expoId>.json
//   GET  hall?id=             the saved hall, else data/hall/<id>.json
//   GET  artworks?expoId=     the expo's pictures (saved, else data/expo/<expoId>.json) as the artwork
//                             list: each with its artwork (data/artwork/<id>.json) and frame (data/frames.json)
//   GET  artwork?artworkid=   data/artwork/<id>.json
//   GET  files/...            the files under data/files
//   GET  position?userId=&expoId=&type=&position=   keeps the pose, answers the other visitors there
//   GET  linenumber?userId=&expoId=&type=           the visitor's line (50 visitors a line)
//   GET  exit?userId=...      forgets the visitor
//   GET  hello/send?userId=&receiveuserId=, hello/receive?userId=   greetings, each delivered once
//   GET  chatroom?expoId=&type=                     the expo's chat room
//   POST save                 keeps the hall's textures, furniture and pictures for the next load
// In JSON files "{server}" stands for this server's address.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.Json.Nodes;
using System.Threading.Tasks;

public sealed class ExpoServer : IDisposable
{
    readonly HttpListener listener = new HttpListener();
    readonly string data;
    readonly Dictionary<string, JsonNode> halls = new Dictionary<string, JsonNode>();
    readonly Dictionary<string, JsonArray> pictures = new Dictionary<string, JsonArray>();
    readonly List<(long user, string expo, string type, string position)> visitors = new List<(long, string, string, string)>();
    readonly Dictionary<long, List<long>> greetings = new Dictionary<long, List<long>>();

    public string Url { get; }
    public TextWriter Log { get; set; }

    public ExpoServer(string url, string dataFolder)
    {
        Url = url;
        data = dataFolder;
        listener.Prefixes.Add(url);
    }

    public void Start()
    {
        listener.Start();
        Task.Run(async () =>
        {
            while (listener.IsListening)
            {
                HttpListenerContext context;
                try { context = await listener.GetContextAsync(); }
                catch (Exception) { return; }
                _ = Task.Run(() => Answer(context));
            }
        });
    }

    public void Dispose() => listener.Close();

    void Answer(HttpListenerContext context)
    {
        HttpListenerRequest request = context.Request;
        string path = request.Url.AbsolutePath.Trim('/');
        string body = new StreamReader(request.InputStream, Encoding.UTF8).ReadToEnd();
        (int status, byte[] reply) answer;
        lock (halls)
        {
            try { answer = Route(path, request.QueryString, body); }
            catch (Exception e) { answer = (400, Encoding.UTF8.GetBytes(e.Message)); }
        }
        Log?.WriteLine("[server] " + request.HttpMethod + " " + request.Url.PathAndQuery + " -> " + answer.status);
        context.Response.StatusCode = answer.status;
        context.Response.OutputStream.Write(answer.reply);
        context.Response.Close();
    }

    (int, byte[]) Route(string path, System.Collections.Specialized.NameValueCollection q, string body)
    {
        switch (path)
        {
            case "basis": return File(Path.Combine("basis", q["expoId"] + ".json"));
            case "hall": return halls.TryGetValue(q["id"], out JsonNode hall) ? Json(hall) : File(Path.Combine("hall", q["id"] + ".json"));
            case "artwork": return File(Path.Combine("artwork", q["artworkid"] + ".json"));
            case "artworks": return Json(new JsonObject { ["object"] = Artworks(q["expoId"]) });
            case "position": return Position(long.Parse(q["userId"]), q["expoId"], q["type"], q["position"]);
            case "linenumber":
                var here = visitors.Where(v => v.expo == q["expoId"] && v.type == q["type"]).Select(v => v.user).ToList();
                return Json(new JsonObject { ["userposition"] = new JsonObject { ["userId"] = long.Parse(q["userId"]), ["linenumber"] = Math.Max(here.IndexOf(long.Parse(q["userId"])), 0) / 50 + 1 } });
            case "exit":
                visitors.RemoveAll(v => v.user == long.Parse(q["userId"]));
                return Json(new JsonObject { ["status"] = "ok" });
            case "hello/send":
                long to = long.Parse(q["receiveuserId"]);
                if (!greetings.ContainsKey(to)) greetings[to] = new List<long>();
                greetings[to].Add(long.Parse(q["userId"]));
                return Json(new JsonObject { ["status"] = "ok" });
            case "hello/receive":
                long me = long.Parse(q["userId"]);
                var from = new JsonArray(greetings.GetValueOrDefault(me, new List<long>()).Select(u => (JsonNode)new JsonObject { ["senduserId"] = u }).ToArray());
                greetings.Remove(me);
                return Json(new JsonObject { ["object"] = from });
            case "chatroom":
                return Json(new JsonObject { ["object"] = new JsonObject { ["chatRoomId"] = "room-" + q["type"] + "-" + q["expoId"], ["expoId"] = q["expoId"], ["type"] = q["type"] } });
            case "save": return Save(JsonNode.Parse(body));
        }
        return path.StartsWith("files/") ? File(path) : (404, Encoding.UTF8.GetBytes("Not Found"));
    }

    (int, byte[]) File(string relative)
    {
        string file = Path.GetFullPath(Path.Combine(data, relative));
        if (!file.StartsWith(Path.GetFullPath(data)) || !System.IO.File.Exists(file)) return (404, Encoding.UTF8.GetBytes("Not Found"));
        byte[] bytes = System.IO.File.ReadAllBytes(file);
        return file.EndsWith(".json") ? Json(JsonNode.Parse(Encoding.UTF8.GetString(bytes).Replace("{server}", Url))) : (200, bytes);
    }

    static (int, byte[]) Json(JsonNode node) => (200, Encoding.UTF8.GetBytes(node.ToJsonString()));

    JsonNode Read(string relative) => JsonNode.Parse(Encoding.UTF8.GetString(File(relative).Item2));

    (int, byte[]) Position(long user, string expo, string type, string position)
    {
        visitors.RemoveAll(v => v.user == user);
        visitors.Add((user, expo, type, position));
        var others = visitors.Where(v => v.user != user && v.expo == expo && v.type == type)
            .Select(v => (JsonNode)new JsonObject { ["userId"] = v.user, ["position"] = v.position });
        return Json(new JsonObject { ["object"] = new JsonArray(others.ToArray()) });
    }

    // Each slot names an artwork and a frame (by id or by name); an empty slot has no artwork.
    JsonArray Artworks(string expo)
    {
        JsonArray slots = pictures.TryGetValue(expo, out JsonArray saved) ? saved : Read(Path.Combine("expo", expo + ".json"))["pictures"].AsArray();
        JsonObject frames = Read("frames.json").AsObject();
        var list = new JsonArray();
        foreach (JsonNode slot in slots)
        {
            string id = (string)slot["artworkid"], frame = (string)slot["frameid"];
            if (id == null || id.StartsWith("null"))
            {
                list.Add(new JsonObject { ["artworkid"] = null, ["frameid"] = "null", ["url"] = "", ["urlAngle"] = "", ["urlArtwork"] = "", ["artworkType"] = "img", ["artworkdesc"] = new JsonObject { ["authorization"] = "0" } });
                continue;
            }
            JsonNode artwork = Read(Path.Combine("artwork", id + ".json"));
            string frameId = frames.ContainsKey(frame) ? frame : frames.FirstOrDefault(f => (string)f.Value == frame).Key ?? frames.First().Key;
            string name = (string)frames[frameId], folder = Url + "files/frame/" + name + "/" + name;
            list.Add(new JsonObject
            {
                ["artworkid"] = id, ["frameid"] = frameId, ["url"] = folder + ".assetbundle", ["urlAngle"] = folder + "_Angle.assetbundle",
                ["urlArtwork"] = (string)artwork["url"], ["artworkType"] = (string)artwork["artworkType"],
                ["artworkdesc"] = new JsonObject { ["authorization"] = (string)artwork["authorization"] },
            });
        }
        return list;
    }

    (int, byte[]) Save(JsonNode hall)
    {
        JsonNode furniture = hall["furniturePosition"]?.DeepClone();
        halls[(string)hall["id"]] = new JsonObject
        {
            ["expoPosition"] = hall["expoPosition"].DeepClone(),
            ["furniturePosition"] = furniture is JsonArray list && list.Count > 0 ? furniture : "",
        };
        pictures[(string)hall["expoId"]] = hall["pictures"].DeepClone().AsArray();
        return Json(new JsonObject { ["status"] = "ok" });
    }
}
