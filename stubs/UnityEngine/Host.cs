// Stand-in host API (not Unity's): what the player and the tests use to drive the headless engine stand-in.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Host
    {
        public static float frameTime = 1f / 30;
        public static int touchCount;
        public static int systemMemorySize = 4096;
        public static Action<string> log = Console.WriteLine;
        public static List<string> openedUrls = new List<string>();

        // A new world: no scenes, objects or registrations; clock at 0; PlayerPrefs read from dataPath.
        public static void Reset(string dataPath = null)
        {
            Application.dataDir = dataPath;
            if (dataPath != null) Directory.CreateDirectory(dataPath);
            Engine.Reset();
            frameTime = 1f / 30;
            touchCount = 0;
            systemMemorySize = 4096;
            SetScreen(1920, 1080);
            openedUrls = new List<string>();
            PlayerPrefs.Load();
        }

        public static void RegisterScene(string name, Action build) => Engine.builders.Add((name, build));
        public static void Frame() => Engine.Frame();
        public static void Frames(int n) { for (int i = 0; i < n; i++) Engine.Frame(); }
        public static void Wait(float seconds)
        {
            int n = (int)Math.Ceiling(seconds / frameTime - 1e-4);
            Frames(Math.Max(n, 0));
        }
        public static void PressKey(KeyCode key) => Input.pendingKeys.Add(key);
        public static void PressMouse(int button) => Input.pendingMouse.Add(button);
        public static void SetScreen(int width, int height) { Screen.w = width; Screen.h = height; }
        public static void Pause(bool paused) => Engine.Broadcast("OnApplicationPause", paused);
        public static void Focus(bool focus) => Engine.Broadcast("OnApplicationFocus", focus);

        // Takes go (and its children) out of every scene: an asset, never awakened, updated or found.
        public static GameObject AsPrefab(GameObject go)
        {
            Transform t = go.transform;
            t.parentT?.children.Remove(t);
            t.parentT = null;
            Engine.MoveToScene(go, null, true);
            Engine.Refresh(go);
            return go;
        }

        // What a button's persistent onClick call does: a public method by name, no argument or one.
        public static void Invoke(Component target, string method, object arg = null)
        {
            int argc = arg == null ? 0 : 1;
            MethodInfo[] ms = target.GetType().GetMethods(BindingFlags.Public | BindingFlags.Instance)
                .Where(m => m.Name == method && m.GetParameters().Length == argc).ToArray();
            if (ms.Length == 0) throw new MissingMethodException(target.GetType().Name, method);
            MethodInfo mi = argc == 0 ? ms[0] : ms.FirstOrDefault(m => m.GetParameters()[0].ParameterType.IsInstanceOfType(arg)) ?? ms[0];
            object[] args = argc == 0 ? null : new[] { Convert(arg, mi.GetParameters()[0].ParameterType) };
            Engine.Call(target, mi, args, true);
        }

        static object Convert(object arg, Type type)
        {
            if (arg == null || type.IsInstanceOfType(arg)) return arg;
            if (!(arg is string s)) return System.Convert.ChangeType(arg, type, CultureInfo.InvariantCulture);
            if (type.IsEnum) return Enum.Parse(type, s, true);
            if (typeof(Object).IsAssignableFrom(type))
            {
                GameObject g = GameObject.Find(s);
                return g == null || type == typeof(GameObject) ? (object)g : g.GetComponent(type);
            }
            return System.Convert.ChangeType(s, type, CultureInfo.InvariantCulture);
        }
    }
}
