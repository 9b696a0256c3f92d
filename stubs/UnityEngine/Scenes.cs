// Stand-in for the Unity engine (headless): scenes (built by the host's registered builders) and AsyncOperation.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class AsyncOperation : YieldInstruction
    {
        internal float m_Progress;
        internal bool m_Done;
        public float progress => m_Progress;
        public bool isDone => m_Done;
        public bool allowSceneActivation { get; set; } = true;
        public event Action<AsyncOperation> completed;
        internal void Finish() { m_Progress = 1; m_Done = true; completed?.Invoke(this); }
    }
}

namespace UnityEngine.SceneManagement
{
    internal sealed class SceneData
    {
        internal string name;
        internal int buildIndex, handle;
        internal bool isLoaded;
        static int nextHandle;
        internal SceneData(string name, int buildIndex) { this.name = name; this.buildIndex = buildIndex; handle = ++nextHandle; }
    }

    public enum LoadSceneMode { Single = 0, Additive = 1 }

    public struct Scene
    {
        internal SceneData data;
        internal Scene(SceneData data) { this.data = data; }
        public string name => data?.name;
        public int buildIndex => data?.buildIndex ?? -1;
        public int handle => data?.handle ?? 0;
        public GameObject[] GetRootGameObjects() { SceneData s = data; return Engine.objects.Where(g => g.sceneData == s && g.transform.parent == null).ToArray(); }
        /// <summary>
        /// Only Equals is defined here, while Unity's Scene also has == and != operators.
        /// </summary>
        public override bool Equals(object o) => o is Scene s && s.data == data;
        public override int GetHashCode() => handle;
    }

    public static class SceneManager
    {
        public static event UnityEngine.Events.UnityAction<Scene, LoadSceneMode> sceneLoaded;
        public static event UnityEngine.Events.UnityAction<Scene> sceneUnloaded;
        public static event UnityEngine.Events.UnityAction<Scene, Scene> activeSceneChanged;
        internal static void RaiseLoaded(SceneData s, LoadSceneMode m) => sceneLoaded?.Invoke(new Scene(s), m);
        internal static void RaiseUnloaded(SceneData s) => sceneUnloaded?.Invoke(new Scene(s));
        internal static void RaiseActive(SceneData a, SceneData b) => activeSceneChanged?.Invoke(new Scene(a), new Scene(b));
        internal static void ClearEvents() { sceneLoaded = null; sceneUnloaded = null; activeSceneChanged = null; }

        public static int sceneCount => Engine.loaded.Count;
        public static Scene GetSceneAt(int index) => new Scene(Engine.loaded[index]);
        public static Scene GetSceneByName(string name) => new Scene(Engine.loaded.LastOrDefault(s => s.name == name));

        public static void LoadScene(string sceneName) => LoadScene(sceneName, LoadSceneMode.Single);
        public static void LoadScene(int sceneBuildIndex) => LoadScene(sceneBuildIndex, LoadSceneMode.Single);
        public static void LoadScene(int sceneBuildIndex, LoadSceneMode mode) => LoadScene(Engine.SceneName(sceneBuildIndex), mode);
        public static void LoadScene(string sceneName, LoadSceneMode mode) => Engine.Later(() => Engine.LoadNow(sceneName, mode));

        public static AsyncOperation LoadSceneAsync(string sceneName) => LoadSceneAsync(sceneName, LoadSceneMode.Single);
        public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode)
        {
            var op = new AsyncOperation();
            Engine.asyncLoads.Add((op, sceneName, mode));
            return op;
        }

        public static AsyncOperation UnloadSceneAsync(string sceneName) => UnloadSceneAsync(GetSceneByName(sceneName));
        public static AsyncOperation UnloadSceneAsync(Scene scene)
        {
            SceneData s = scene.data;
            if (s == null || !s.isLoaded || Engine.loaded.Count < 2)
            {
                Debug.LogError("Scene to unload is invalid");
                return null;
            }
            var op = new AsyncOperation();
            Engine.Later(() => { if (s.isLoaded) Engine.Unload(s); op.Finish(); });
            return op;
        }
    }
}
