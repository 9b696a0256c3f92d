// Stand-in for the Unity engine (headless): Object (null-after-Destroy, Instantiate, Find), Debug, Resources,
// Application, Time, Screen, SystemInfo, Input.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        string m_Name = "";
        internal bool destroyed;
        static int nextId;
        int id = ++nextId;
        internal Object CloneRaw() { var o = (Object)MemberwiseClone(); o.id = ++nextId; return o; }

        public virtual string name { get => m_Name; set => m_Name = value ?? ""; }
        public override string ToString() => this ? name + " (" + GetType().FullName + ")" : "null";
        public override bool Equals(object o) => o is Object u ? this == u : o == null && !Alive(this);
        public override int GetHashCode() => id;

        static bool Alive(Object o) => !ReferenceEquals(o, null) && !o.destroyed;
        public static bool operator ==(Object a, Object b)
        {
            if (ReferenceEquals(a, null) || ReferenceEquals(b, null)) return !Alive(a) && !Alive(b);
            return ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => Alive(o);

        public static void Destroy(Object obj) => Destroy(obj, 0f);
        public static void Destroy(Object obj, float t) { if (Alive(obj)) Engine.DestroyLater(obj, t); }
        public static void DontDestroyOnLoad(Object target) => Engine.DontDestroy(target);

        public static Object Instantiate(Object original, Transform parent) => Engine.Clone(original, parent, false, null);
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) => Engine.Clone(original, null, false, (position, rotation));
        public static T Instantiate<T>(T original, Transform parent) where T : Object => (T)Instantiate((Object)original, parent);
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object => (T)Instantiate((Object)original, position, rotation);

        public static T FindObjectOfType<T>() where T : Object => (T)FindObjectOfType(typeof(T));
        public static Object FindObjectOfType(Type type) => Engine.FindAll(type, false).FirstOrDefault();
        public static T[] FindObjectsOfType<T>() where T : Object => Engine.FindAll(typeof(T), false).Cast<T>().ToArray();
        public static T[] FindObjectsOfType<T>(bool includeInactive) where T : Object => Engine.FindAll(typeof(T), includeInactive).Cast<T>().ToArray();
    }

    public static class Debug
    {
        static void Write(string s) => (Host.log ?? Console.WriteLine)(s);
        public static void Log(object message) => Write(message?.ToString() ?? "Null");
        public static void Log(object message, Object context) => Log(message);
        public static void LogWarning(object message) => Write("Warning: " + message);
        public static void LogError(object message) => Write("Error: " + message);
        public static void LogException(Exception e) => Write("Exception: " + e);
    }

    public static class Resources
    {
        // No art ships: a sprite is a blank placeholder carrying the asked path as its name; other types are not found.
        public static T Load<T>(string path) where T : Object => Load(path, typeof(T)) as T;
        public static Object Load(string path, Type systemTypeInstance)
        {
            if (path == null || !systemTypeInstance.IsAssignableFrom(typeof(Sprite))) return null;
            return Sprite.Create(new Texture2D(100, 100) { name = path }, new Rect(0, 0, 100, 100), new Vector2(0.5f, 0.5f)).Named(path);
        }
    }

    public static class Application
    {
        internal static string dataDir;
        /// <summary>
        /// A new random folder under the temp path is made once per process, so saved files do not
        /// carry over between runs unless dataDir is set beforehand; Unity gives a fixed folder per
        /// application.
        /// </summary>
        public static string persistentDataPath
        {
            get
            {
                if (dataDir == null) dataDir = Path.Combine(Path.GetTempPath(), "standin-" + Guid.NewGuid().ToString("N"));
                Directory.CreateDirectory(dataDir);
                return dataDir;
            }
        }
        /// <summary>
        /// A settable field with a fixed value, where Unity's is a read-only property taken from
        /// the project settings.
        /// </summary>
        public static string version = "1.0";
        /// <summary>
        /// Only records the URL in Host.openedUrls and opens nothing.
        /// </summary>
        public static void OpenURL(string url) => Host.openedUrls.Add(url);
        public static bool CanStreamedLevelBeLoaded(string levelName) => Engine.BuildIndex(levelName) >= 0;
    }

    public static class Time
    {
        internal static float scale = 1;
        public static float time { get; internal set; }
        public static float deltaTime { get; internal set; }
        public static int frameCount { get; internal set; }
        public static float timeScale { get => scale; set => scale = Math.Max(0, value); }
    }

    public static class Screen
    {
        /// <summary>
        /// A fixed size that changes only if the code sets w and h, unlike Unity, which reports the
        /// real window size.
        /// </summary>
        internal static int w = 1920, h = 1080;
        public static int width => w;
        public static int height => h;
    }

    public static class SystemInfo
    {
        public static int systemMemorySize => Host.systemMemorySize;
    }

    public static class Input
    {
        internal static HashSet<KeyCode> pendingKeys = new HashSet<KeyCode>(), keys = new HashSet<KeyCode>();
        internal static HashSet<int> pendingMouse = new HashSet<int>(), mouse = new HashSet<int>();
        public static bool GetKeyDown(KeyCode key) => keys.Contains(key);
        public static bool GetMouseButtonDown(int button) => mouse.Contains(button);
        public static int touchCount => Host.touchCount;
    }
}
