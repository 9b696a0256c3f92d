// Stand-in for the Unity engine (headless): UnityWebRequest over local files and http://127.0.0.1 / localhost
// only (other hosts answer a connection error), asset-bundle downloads and the Caching record of them.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
    public static class Caching
    {
        // One "url<TAB>version" line per finished versioned asset-bundle download.
        static string FilePath => Path.Combine(Application.persistentDataPath, "CachedBundles.txt");
        static List<string> Lines() => File.Exists(FilePath) ? File.ReadAllLines(FilePath).ToList() : new List<string>();
        public static bool ready => true;
        public static bool IsVersionCached(string url, int version) => Lines().Contains(url + "\t" + version);
        public static bool ClearCache() { if (File.Exists(FilePath)) File.Delete(FilePath); return true; }
        internal static void Mark(string url, int version)
        {
            var lines = Lines();
            if (!lines.Contains(url + "\t" + version)) { lines.Add(url + "\t" + version); File.WriteAllLines(FilePath, lines); }
        }
    }

    public class AssetBundle : Object
    {
        internal byte[] bytes;
        public byte[] GetBytes() => bytes;   // stand-in only: the downloaded file
        public T LoadAsset<T>(string name) where T : Object => null;
        public Object LoadAsset(string name) => null;
        public Object[] LoadAllAssets() => new Object[0];
        public string[] GetAllAssetNames() => new string[0];
        public bool Contains(string name) => false;
        public void Unload(bool unloadAllLoadedObjects) => destroyed = true;
    }
}

namespace UnityEngine.Networking
{
    public class DownloadHandler : IDisposable
    {
        internal byte[] bytes;
        public byte[] data => bytes;
        public string text => bytes == null ? null : System.Text.Encoding.UTF8.GetString(bytes);
        public bool isDone { get; internal set; }
        public void Dispose() { }
        internal virtual void Received(UnityWebRequest r) { }
    }

    public class DownloadHandlerBuffer : DownloadHandler { }

    public class DownloadHandlerAssetBundle : DownloadHandler
    {
        internal uint version;
        internal bool versioned;
        public AssetBundle assetBundle { get; private set; }
        public static AssetBundle GetContent(UnityWebRequest www) => (www.downloadHandler as DownloadHandlerAssetBundle)?.assetBundle;
        internal override void Received(UnityWebRequest r)
        {
            string n = r.url.TrimEnd('/');
            assetBundle = new AssetBundle { bytes = bytes, name = n.Substring(n.LastIndexOfAny(new[] { '/', '\\' }) + 1) };
            if (versioned) Caching.Mark(r.url, (int)version);
        }
    }

    public class UnityWebRequestAsyncOperation : AsyncOperation
    {
        public UnityWebRequest webRequest { get; internal set; }
    }

    public class UnityWebRequest : IDisposable
    {
        public enum Result { InProgress, Success, ConnectionError, ProtocolError, DataProcessingError }
        static readonly HttpClient http = new HttpClient();
        internal static readonly List<UnityWebRequest> running = new List<UnityWebRequest>();

        Task<(long, byte[])> task;
        UnityWebRequestAsyncOperation op;
        int frames;

        public UnityWebRequest() { }
        public UnityWebRequest(string url) { this.url = url; }
        public UnityWebRequest(string url, string method) { this.url = url; this.method = method; }
        public string url { get; set; }
        public string method { get; set; } = "GET";
        public DownloadHandler downloadHandler { get; set; } = new DownloadHandlerBuffer();
        public int timeout { get; set; }
        public bool isDone { get; private set; }
        public string error { get; private set; }
        public Result result { get; private set; }
        public bool isNetworkError => result == Result.ConnectionError;
        public bool isHttpError => result == Result.ProtocolError;
        public long responseCode { get; private set; }
        public float downloadProgress { get; private set; }
        public ulong downloadedBytes => (ulong)(downloadHandler?.bytes?.Length ?? 0);
        public void SetRequestHeader(string name, string value) { }
        public void Abort() { if (!isDone) Finish(Result.ConnectionError, "Request aborted", null); }
        public void Dispose() => running.Remove(this);

        public static UnityWebRequest Get(string uri) => new UnityWebRequest(uri);

        public UnityWebRequestAsyncOperation SendWebRequest()
        {
            op = new UnityWebRequestAsyncOperation { webRequest = this };
            string u = url ?? "";
            if (u.StartsWith("http://", StringComparison.OrdinalIgnoreCase) || u.StartsWith("https://", StringComparison.OrdinalIgnoreCase))
            {
                var host = new Uri(u).Host;
                if (host == "127.0.0.1" || host == "localhost")
                    task = Task.Run(async () =>
                    {
                        using (var resp = await http.GetAsync(u))
                            return ((long)resp.StatusCode, await resp.Content.ReadAsByteArrayAsync());
                    });
                else
                    task = Task.FromException<(long, byte[])>(new IOException("Cannot resolve destination host"));
            }
            else
            {
                string path = u.StartsWith("file:", StringComparison.OrdinalIgnoreCase) ? new Uri(u).LocalPath : u;
                task = Task.FromResult(File.Exists(path) ? (200L, File.ReadAllBytes(path)) : (404L, (byte[])null));
            }
            running.Add(this);
            return op;
        }

        // Each frame: a request finishes no sooner than its second frame, so progress shows.
        internal void Tick()
        {
            if (isDone) return;
            frames++;
            if (!task.IsCompleted || frames < 2) { downloadProgress = 0.5f; op.m_Progress = 0.5f; return; }
            if (task.IsFaulted) { Finish(Result.ConnectionError, task.Exception.InnerException?.Message ?? "Cannot connect to destination host", null); return; }
            var (code, body) = task.Result;
            responseCode = code;
            if (body == null) Finish(Result.ConnectionError, "Cannot connect to destination host", null);
            else if (code >= 400) Finish(Result.ProtocolError, "HTTP/1.1 " + code, body);
            else Finish(Result.Success, null, body);
        }

        void Finish(Result r, string err, byte[] body)
        {
            result = r; error = err; isDone = true; downloadProgress = 1;
            running.Remove(this);
            if (downloadHandler != null)
            {
                downloadHandler.bytes = body;
                downloadHandler.isDone = true;
                if (r == Result.Success) downloadHandler.Received(this);
            }
            op?.Finish();
        }
    }

    public static class UnityWebRequestAssetBundle
    {
        public static UnityWebRequest GetAssetBundle(string uri) => GetAssetBundle(uri, 0u);
        public static UnityWebRequest GetAssetBundle(string uri, uint crc) =>
            new UnityWebRequest(uri) { downloadHandler = new DownloadHandlerAssetBundle() };
        public static UnityWebRequest GetAssetBundle(string uri, uint version, uint crc) =>
            new UnityWebRequest(uri) { downloadHandler = new DownloadHandlerAssetBundle { version = version, versioned = true } };
    }
}
