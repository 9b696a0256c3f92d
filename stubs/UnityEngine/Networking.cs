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
        public static bool IsVersionCached(string url, int version) => Lines().Contains(url + "\t" + version);
        internal static void Mark(string url, int version)
        {
            var lines = Lines();
            if (!lines.Contains(url + "\t" + version)) { lines.Add(url + "\t" + version); File.WriteAllLines(FilePath, lines); }
        }
    }
}

namespace UnityEngine.Networking
{
    public class DownloadHandler : IDisposable
    {
        public void Dispose() { }
        internal virtual void Received(UnityWebRequest r) { }
    }

    /// <summary>
    /// The response body is never stored, because Received does nothing for this handler; Unity's
    /// buffer handler exposes the bytes through data and text.
    /// </summary>
    public class DownloadHandlerBuffer : DownloadHandler { }

    public class DownloadHandlerAssetBundle : DownloadHandler
    {
        internal uint version;
        internal override void Received(UnityWebRequest r)
        {
            Caching.Mark(r.url, (int)version);
        }
    }

    public class UnityWebRequestAsyncOperation : AsyncOperation { }

    public class UnityWebRequest : IDisposable
    {
        public enum Result { Success, ConnectionError, ProtocolError }
        static readonly HttpClient http = new HttpClient();
        internal static readonly List<UnityWebRequest> running = new List<UnityWebRequest>();

        Task<(long, byte[])> task;
        UnityWebRequestAsyncOperation op;
        int frames;

        public UnityWebRequest(string url) { this.url = url; }
        public string url { get; set; }
        /// <summary>
        /// A new request gets a buffer handler by default here, while Unity's constructor leaves
        /// downloadHandler null.
        /// </summary>
        public DownloadHandler downloadHandler { get; set; } = new DownloadHandlerBuffer();
        public bool isDone { get; private set; }
        public string error { get; private set; }
        public float downloadProgress { get; private set; }
        public void Dispose() => running.Remove(this);

        public UnityWebRequestAsyncOperation SendWebRequest()
        {
            op = new UnityWebRequestAsyncOperation();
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
            if (task.IsFaulted) { Finish(Result.ConnectionError, task.Exception.InnerException?.Message ?? "Cannot connect to destination host"); return; }
            var (code, body) = task.Result;
            if (body == null) Finish(Result.ConnectionError, "Cannot connect to destination host");
            else if (code >= 400) Finish(Result.ProtocolError, "HTTP/1.1 " + code);
            else Finish(Result.Success, null);
        }

        void Finish(Result r, string err)
        {
            error = err; isDone = true; downloadProgress = 1;
            running.Remove(this);
            if (r == Result.Success) downloadHandler?.Received(this);
            op?.Finish();
        }
    }

    public static class UnityWebRequestAssetBundle
    {
        public static UnityWebRequest GetAssetBundle(string uri, uint version, uint crc) =>
            new UnityWebRequest(uri) { downloadHandler = new DownloadHandlerAssetBundle { version = version } };
    }
}
