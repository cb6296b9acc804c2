// Stand-in for Unity's WWW download and the things a coroutine waits on (WaitForSeconds, Coroutine).
// WWW does real HTTP; texture decodes the image for its real size (ImageSharp), assetBundle reads the
// stand-in's JSON object tree, audioClip names the clip.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
    public class YieldInstruction { }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal bool done;
    }

    public class AssetBundle : Object
    {
        public Object mainAsset { get; internal set; }
        // The stand-in holds no bundle data apart from the objects read from it; Unload(false), the
        // form the scripts use, keeps those.
        public void Unload(bool unloadAllLoadedObjects) { }
    }

    public class WWW : IDisposable
    {
        static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(30) };
        internal static readonly List<Task> pending = new List<Task>();

        readonly string url;
        readonly Task download;
        byte[] bytes = new byte[0];
        string failure;
        Texture2D image;
        AssetBundle bundle;
        bool bundleRead;

        public WWW(string url) : this(url, null) { }

        // With postData the request is a POST of those bytes, as in Unity.
        public WWW(string url, byte[] postData)
        {
            this.url = url;
            download = Fetch(postData);
            lock (pending) pending.Add(download);
        }

        async Task Fetch(byte[] postData)
        {
            try
            {
                using HttpResponseMessage response = postData == null
                    ? await client.GetAsync(url)
                    : await client.PostAsync(url, new ByteArrayContent(postData));
                bytes = await response.Content.ReadAsByteArrayAsync();
                if (!response.IsSuccessStatusCode) failure = (int)response.StatusCode + " " + response.ReasonPhrase;
            }
            catch (Exception e)
            {
                failure = e.InnerException?.Message ?? e.Message;
            }
        }

        public bool isDone => download.IsCompleted;
        public string error { get { download.Wait(); return failure; } }
        public string text { get { download.Wait(); return Encoding.UTF8.GetString(bytes); } }

        // A download that is not an image gives an 8x8 placeholder, as Unity's WWW does.
        public Texture2D texture
        {
            get
            {
                download.Wait();
                if (image is null)
                {
                    try
                    {
                        var info = SixLabors.ImageSharp.Image.Identify(bytes);
                        image = info == null ? new Texture2D(8, 8) { name = "?" } : new Texture2D(info.Width, info.Height) { name = FileName };
                    }
                    catch (Exception) { image = new Texture2D(8, 8) { name = "?" }; }
                }
                return image;
            }
        }

        public AudioClip audioClip { get { download.Wait(); return failure == null ? new AudioClip(FileName) : null; } }

        public AssetBundle assetBundle
        {
            get
            {
                download.Wait();
                if (!bundleRead)
                {
                    bundleRead = true;
                    GameObject root = failure == null ? ObjectTree.Asset(Encoding.UTF8.GetString(bytes)) : null;
                    if (root != null) bundle = new AssetBundle { name = FileName, mainAsset = root };
                }
                return bundle;
            }
        }

        string FileName => url.Split('?')[0].Split('/').Last();

        // Releases the downloaded bytes; a texture or bundle already read stays.
        public void Dispose() => bytes = new byte[0];


        // Network time is not game time: each frame waits for the downloads under way.
        internal static void WaitPending()
        {
            Task[] tasks;
            lock (pending) { tasks = pending.ToArray(); pending.Clear(); }
            Task.WaitAll(tasks, TimeSpan.FromSeconds(60));
        }
    }
}
