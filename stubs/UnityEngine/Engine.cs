// Stand-in for the Unity engine (headless): the world behind it (objects, scenes, lifecycle, coroutines,
// Invoke timers, Destroy, Instantiate's deep clone, the frame loop). Internal; the host drives it (Host.cs).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using UnityEngine.Networking;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    internal static class Engine
    {
        internal sealed class InvokeEntry { internal MonoBehaviour owner; internal string method; internal double at; internal float rate; }

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<InvokeEntry> invokes = new List<InvokeEntry>();
        internal static readonly List<(string name, Action build)> builders = new List<(string, Action)>();
        internal static readonly List<SceneData> loaded = new List<SceneData>();
        internal static readonly List<(AsyncOperation op, string name, LoadSceneMode mode)> asyncLoads = new List<(AsyncOperation, string, LoadSceneMode)>();
        static readonly List<Action> later = new List<Action>();
        static readonly List<(Object obj, double at)> doomed = new List<(Object, double)>();
        internal static SceneData active, ddol;
        static SceneData building;
        static bool inFrame;
        static double clock;
        internal static Camera fallbackCamera;

        static Engine() { Reset(); }

        internal static void Reset()
        {
            foreach (GameObject g in objects) { g.destroyed = true; foreach (Component c in g.comps) c.destroyed = true; }
            objects.Clear(); behaviours.Clear(); coroutines.Clear(); invokes.Clear(); builders.Clear(); loaded.Clear();
            asyncLoads.Clear(); later.Clear(); doomed.Clear(); UnityWebRequest.running.Clear();
            SceneManager.ClearEvents();
            ddol = new SceneData("DontDestroyOnLoad", -1) { isLoaded = true };
            active = new SceneData("", -1) { isLoaded = true };
            loaded.Add(active);
            building = null; inFrame = false; clock = 0; fallbackCamera = null;
            Time.time = Time.deltaTime = 0;
            Time.frameCount = 0; Time.scale = 1;
            Input.pendingKeys.Clear(); Input.keys.Clear(); Input.pendingMouse.Clear(); Input.mouse.Clear();
        }

        // ---- objects and components
        internal static void Register(GameObject g)
        {
            g.sceneData = building ?? active;
            g.pending = building != null;
            objects.Add(g);
        }

        static bool Suspended(GameObject g) => g.isAsset || g.pending;

        internal static Component AddRaw(GameObject g, Type type, bool addRequired = true)
        {
            if (typeof(Transform).IsAssignableFrom(type)) return g.transform;
            if (addRequired)
                foreach (RequireComponent r in type.GetCustomAttributes(typeof(RequireComponent), true))
                    if (g.GetComponent(r.m_Type0) == null) AddRaw(g, r.m_Type0);
            var c = (Component)Activator.CreateInstance(type, true);
            c.go = g;
            g.comps.Add(c);
            if (c is MonoBehaviour mb && !g.isAsset) behaviours.Add(mb);
            return c;
        }

        // Brings every behaviour of g (and its children) in line with its active/enabled state.
        internal static void Refresh(GameObject g, bool recurse = true)
        {
            if (g.destroyed) return;
            foreach (Component c in g.comps.ToArray())
            {
                if (!(c is MonoBehaviour mb) || mb.destroyed) continue;
                if (!mb.awoken && g.activeInHierarchy && !Suspended(g)) { mb.awoken = true; Hook(mb, "Awake"); }
                bool on = g.activeInHierarchy && !Suspended(g) && mb.m_Enabled && !mb.destroyed;
                if (on && !mb.live) { mb.live = true; Hook(mb, "OnEnable"); }
                else if (!on && mb.live) { mb.live = false; Hook(mb, "OnDisable"); }
                if (!g.activeInHierarchy) StopCoroutines(mb, x => true);
            }
            if (recurse) foreach (Transform t in g.transform.children.ToArray()) Refresh(t.go);
        }

        internal static void MoveToScene(GameObject g, SceneData s, bool asset)
        {
            g.sceneData = s;
            if (asset != g.isAsset)
            {
                g.isAsset = asset;
                foreach (MonoBehaviour mb in g.comps.OfType<MonoBehaviour>())
                    if (asset) behaviours.Remove(mb); else behaviours.Add(mb);
            }
            foreach (Transform t in g.transform.children) MoveToScene(t.go, s, asset);
        }

        internal static void DontDestroy(Object target)
        {
            GameObject g = target as GameObject ?? (target as Component)?.go;
            if (g == null) return;
            if (g.transform.parent != null) { Debug.LogWarning("DontDestroyOnLoad only works for root GameObjects or components on root GameObjects."); return; }
            MoveToScene(g, ddol, false);
        }

        internal static IEnumerable<Object> FindAll(Type type, bool inactive)
        {
            foreach (GameObject g in objects.ToArray())
            {
                if (g.destroyed || g.isAsset || (!inactive && !g.activeInHierarchy)) continue;
                if (type.IsInstanceOfType(g)) yield return g;
                foreach (Component c in g.comps.ToArray())
                    if (!c.destroyed && type.IsInstanceOfType(c)) yield return c;
            }
        }

        internal static bool PathMatches(GameObject g, string path)
        {
            string full = g.name;
            for (Transform t = g.transform.parent; t != null; t = t.parent) full = t.gameObject.name + "/" + full;
            return path.StartsWith("/") ? full == path.Substring(1) : full == path || full.EndsWith("/" + path);
        }

        // ---- destroy
        internal static void DestroyLater(Object o, float t) => doomed.Add((o, t <= 0 ? double.NegativeInfinity : clock + t));

        internal static void DestroyNow(Object o)
        {
            if (o.destroyed) return;
            // Objects that are neither a GameObject nor a Component are only marked destroyed, so
            // no OnDisable or OnDestroy runs for them, while Unity calls both on a
            // ScriptableObject it destroys.
            if (o is GameObject g) DestroyObject(g);
            else if (o is Transform) Debug.LogError("Destroying the transform component is not permitted.");
            else if (o is Component c) { DestroyComponent(c); c.go.comps.Remove(c); }
            else o.destroyed = true;
        }

        static void DestroyObject(GameObject g)
        {
            if (g.destroyed) return;
            foreach (Transform t in g.transform.children.ToArray()) DestroyObject(t.go);
            foreach (Component c in g.comps.ToArray()) DestroyComponent(c);
            g.destroyed = true;
            g.transform.parentT?.children.Remove(g.transform);
            objects.Remove(g);
        }

        static void DestroyComponent(Component c)
        {
            if (c is MonoBehaviour mb)
            {
                if (mb.live) { mb.live = false; Hook(mb, "OnDisable"); }
                if (mb.awoken) Hook(mb, "OnDestroy");
                StopCoroutines(mb, x => true);
                invokes.RemoveAll(i => i.owner == mb);
            }
            c.destroyed = true;
        }

        // ---- Instantiate: deep clone; references into the original's tree point into the clone's tree
        internal static Object Clone(Object original, Transform parent, bool worldStays, (Vector3 pos, Quaternion rot)? at)
        {
            if (!original) throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject src = original as GameObject ?? (original as Component)?.go;
            if (src == null)
            {
                Object copy = original.CloneRaw();
                copy.name = original.name + "(Clone)";
                return copy;
            }
            var map = new Dictionary<Object, Object>();
            var pairs = new List<(Component, Component)>();
            GameObject root = CloneTree(src, map, pairs);
            root.name = src.name + "(Clone)";
            foreach (var (s, d) in pairs) CopyFields(s, d, map);
            Transform rt = root.transform;
            if (parent != null)
            {
                Vector3 lp = rt.localPosition, ls = rt.localScale; Quaternion lr = rt.localRotation;
                rt.parentT = parent;
                parent.children.Add(rt);
                MoveToScene(root, parent.go.sceneData, parent.go.isAsset);
                if (worldStays) { rt.position = lp; rt.rotation = lr; rt.localScale = new Vector3(ls.x / parent.lossyScale.x, ls.y / parent.lossyScale.y, ls.z / parent.lossyScale.z); }
            }
            if (at != null) { rt.position = at.Value.pos; rt.rotation = at.Value.rot; }
            Refresh(root);
            return original is GameObject ? root : map[original];
        }

        static GameObject CloneTree(GameObject s, Dictionary<Object, Object> map, List<(Component, Component)> pairs)
        {
            var g = new GameObject(s.name);
            g.m_ActiveSelf = s.m_ActiveSelf;
            map[s] = g;
            foreach (Component c in s.comps)
            {
                if (c.destroyed) continue;
                Component d = c is Transform ? g.transform : AddRaw(g, c.GetType(), false);
                map[c] = d;
                pairs.Add((c, d));
            }
            foreach (Transform ch in s.transform.children)
            {
                GameObject cg = CloneTree(ch.go, map, pairs);
                cg.transform.parentT = g.transform;
                g.transform.children.Add(cg.transform);
            }
            return g;
        }

        const BindingFlags DeclaredInstanceMembers = BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

        static void CopyFields(Component s, Component d, Dictionary<Object, Object> map)
        {
            if (s is Transform st)
            {
                Transform dt = (Transform)d;
                // Only the local position, rotation and scale reach the cloned Transform, plus
                // sizeDelta for a RectTransform; Unity's clone also carries the RectTransform's
                // other layout values.
                dt.localPosition = st.localPosition; dt.localRotation = st.localRotation; dt.localScale = st.localScale;
                if (s is RectTransform sr && d is RectTransform dr) dr.sizeDelta = sr.sizeDelta;
                return;
            }
            if (s is Behaviour sb) ((Behaviour)d).m_Enabled = sb.m_Enabled;
            // Every declared field down to the engine base types is copied, including private and
            // non-serialized fields, delegates and Dictionary values. Unity's Instantiate carries
            // over only serialized fields, so a field that Unity would leave at its initial value
            // arrives here with the original's value.
            for (Type t = s.GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(DeclaredInstanceMembers))
                    if (!f.IsLiteral) f.SetValue(d, MapValue(f.GetValue(s), map, 0));
        }

        static object MapValue(object v, Dictionary<Object, Object> map, int depth)
        {
            switch (v)
            {
                case null: return null;
                case Object o: return map.TryGetValue(o, out Object m) ? m : o;
                case Events.UnityEventBase e: return e.CloneWithListeners();
                case string _: return v;
                case Delegate _: return v;
                case Array a when a.Rank == 1:
                    var arr = (Array)a.Clone();
                    if (!a.GetType().GetElementType().IsValueType)
                        for (int i = 0; i < arr.Length; i++) arr.SetValue(MapValue(a.GetValue(i), map, depth + 1), i);
                    return arr;
            }
            Type type = v.GetType();
            if (depth > 8 || type.IsValueType) return v;
            if (type.IsGenericType && v is IList list && type.GetGenericTypeDefinition() == typeof(List<>))
            {
                var n = (IList)Activator.CreateInstance(type);
                foreach (object x in list) n.Add(MapValue(x, map, depth + 1));
                return n;
            }
            if (type.IsGenericType && v is IDictionary dict && type.GetGenericTypeDefinition() == typeof(Dictionary<,>))
            {
                var n = (IDictionary)Activator.CreateInstance(type);
                foreach (DictionaryEntry x in dict) n[x.Key] = MapValue(x.Value, map, depth + 1);
                return n;
            }
            if (type.IsDefined(typeof(SerializableAttribute), false) && !(type.Namespace ?? "").StartsWith("System"))
            {
                object c = typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(v, null);
                for (Type t = type; t != null && t != typeof(object); t = t.BaseType)
                    foreach (FieldInfo f in t.GetFields(DeclaredInstanceMembers))
                        if (!f.IsLiteral) f.SetValue(c, MapValue(f.GetValue(v), map, depth + 1));
                return c;
            }
            return v;
        }

        // ---- script methods by name (private ones too), cached per type
        static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();

        // argc: 0 or 1 exactly, or -1 for none preferred else one.
        internal static MethodInfo FindMethod(Type type, string name, int argc)
        {
            if (methods.TryGetValue((type, name, argc), out MethodInfo found)) return found;
            for (Type t = type; found == null && t != null && t != typeof(MonoBehaviour) && t != typeof(object); t = t.BaseType)
                foreach (MethodInfo m in t.GetMethods(DeclaredInstanceMembers))
                {
                    if (m.Name != name || m.IsGenericMethodDefinition) continue;
                    int n = m.GetParameters().Length;
                    if (argc == -1 ? n <= 1 : n == argc) { if (found == null || n < found.GetParameters().Length) found = m; }
                }
            methods[(type, name, argc)] = found;
            return found;
        }

        internal static object Call(object target, MethodInfo m, object[] args, bool rethrow)
        {
            try { return m.Invoke(target, args); }
            catch (TargetInvocationException e)
            {
                if (rethrow) ExceptionDispatchInfo.Capture(e.InnerException).Throw();
                Debug.LogException(e.InnerException);
                return null;
            }
        }

        static object Hook(MonoBehaviour mb, string name, object arg = null)
        {
            MethodInfo m = FindMethod(mb.GetType(), name, arg == null ? 0 : 1);
            return m == null ? null : Call(mb, m, arg == null ? null : new[] { arg }, false);
        }

        // Update and LateUpdate looked up once per type (they run every frame).
        static readonly Dictionary<Type, (MethodInfo update, MethodInfo late)> perFrame = new Dictionary<Type, (MethodInfo, MethodInfo)>();
        static (MethodInfo update, MethodInfo late) PerFrame(MonoBehaviour mb)
        {
            Type t = mb.GetType();
            if (!perFrame.TryGetValue(t, out var h)) perFrame[t] = h = (FindMethod(t, "Update", 0), FindMethod(t, "LateUpdate", 0));
            return h;
        }

        internal static void Broadcast(string name, object arg)
        {
            foreach (MonoBehaviour mb in behaviours.ToArray())
                if (mb.live && !mb.destroyed) Hook(mb, name, arg);
        }

        // ---- coroutines
        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string method)
        {
            if (!owner.go.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
                return null;
            }
            if (routine == null) throw new NullReferenceException("routine is null");
            var c = new Coroutine { owner = owner, method = method };
            c.stack.Add(routine);
            coroutines.Add(c);
            Step(c);
            return c;
        }

        internal static void StopCoroutines(MonoBehaviour owner, Func<Coroutine, bool> which)
        {
            foreach (Coroutine c in coroutines) if (c.owner == owner && !c.done && which(c)) c.done = true;
        }

        static void Step(Coroutine c)
        {
            c.frame = Time.frameCount;
            c.wait = null;
            while (!c.done)
            {
                if (c.stack.Count == 0) { c.done = true; return; }
                IEnumerator top = c.stack[c.stack.Count - 1];
                bool more;
                try { more = top.MoveNext(); }
                catch (Exception e) { Debug.LogException(e); c.done = true; return; }
                if (c.done) return;
                if (!more) { c.stack.RemoveAt(c.stack.Count - 1); continue; }
                object y = top.Current;
                switch (y)
                {
                    case WaitForSeconds w: c.wait = w; c.until = (float)(clock + w.m_Seconds); return;
                    case IEnumerator e: c.stack.Add(e); continue;
                    case Coroutine co: if (co.done) continue; c.wait = co; return;
                    case AsyncOperation op: if (op.isDone) continue; c.wait = op; return;
                    case WaitForEndOfFrame _: c.wait = y; return;
                    // WaitForFixedUpdate also lands here and resumes on the next frame, since this
                    // loop runs no fixed step; in Unity it waits for the next physics step.
                    default: return;    // null, 0, anything else: the next frame
                }
            }
        }

        static bool Ready(Coroutine c, bool endOfFrame)
        {
            if (endOfFrame || c.wait is WaitForEndOfFrame) return endOfFrame && c.wait is WaitForEndOfFrame;
            if (c.frame >= Time.frameCount) return false;
            switch (c.wait)
            {
                case WaitForSeconds _: return clock >= c.until - 1e-6;
                case Coroutine co: return co.done;
                case AsyncOperation op: return op.isDone;
                default: return true;
            }
        }

        static void RunCoroutines(bool endOfFrame)
        {
            foreach (Coroutine c in coroutines.ToArray())
            {
                if (c.done) continue;
                if (!c.owner || !c.owner.go.activeInHierarchy) { c.done = true; continue; }
                if (Ready(c, endOfFrame)) Step(c);
            }
            coroutines.RemoveAll(c => c.done);
        }

        // ---- Invoke / InvokeRepeating, on scaled time
        internal static void AddInvoke(MonoBehaviour owner, string method, float time, float rate) =>
            invokes.Add(new InvokeEntry { owner = owner, method = method, at = clock + Math.Max(0, time), rate = rate });

        static void RunInvokes()
        {
            foreach (InvokeEntry e in invokes.OrderBy(i => i.at).ToArray())
            {
                for (int n = 0; n < 1000 && e.at <= clock + 1e-6 && invokes.Contains(e); n++)
                {
                    if (!e.owner) { invokes.Remove(e); break; }
                    if (e.rate > 0) e.at += e.rate; else invokes.Remove(e);
                    MethodInfo m = FindMethod(e.owner.GetType(), e.method, 0);
                    if (m == null) { Debug.LogError("Trying to Invoke method: " + e.owner.GetType().Name + "." + e.method + " couldn't be called."); invokes.Remove(e); break; }
                    Call(e.owner, m, null, false);
                }
            }
        }

        // ---- scenes
        internal static int BuildIndex(string name) => builders.FindIndex(b => b.name == name);
        internal static string SceneName(int index) => index >= 0 && index < builders.Count ? builders[index].name : null;
        internal static void Later(Action a) => later.Add(a);

        static void RunLater()
        {
            for (int pass = 0; pass < 10 && later.Count > 0; pass++)
            {
                Action[] now = later.ToArray();
                later.Clear();
                foreach (Action a in now)
                {
                    try { a(); }
                    catch (Exception e) { Debug.LogException(e); }
                }
            }
        }

        internal static void LoadNow(string name, LoadSceneMode mode)
        {
            if (name == null) { Debug.LogError("Scene couldn't be loaded: it is not in the build settings."); return; }
            if (mode == LoadSceneMode.Single) foreach (SceneData s in loaded.ToArray()) Unload(s);
            int index = BuildIndex(name);
            var sd = new SceneData(name, index) { isLoaded = true };
            loaded.Add(sd);
            SceneData old = active;
            if (mode == LoadSceneMode.Single || active == null) active = sd;
            SceneData outer = building;
            building = sd;
            try { if (index >= 0) builders[index].build?.Invoke(); }
            catch (Exception e) { Debug.LogException(e); }
            finally { building = outer; }
            List<GameObject> born = objects.Where(g => g.pending).ToList();
            foreach (GameObject g in born) g.pending = false;
            foreach (GameObject g in born) Refresh(g, false);
            SceneManager.RaiseLoaded(sd, mode);
            if (active != old) SceneManager.RaiseActive(old, active);
        }

        internal static void Unload(SceneData s)
        {
            foreach (GameObject g in objects.Where(o => o.sceneData == s && o.transform.parent == null).ToArray()) DestroyObject(g);
            loaded.Remove(s);
            s.isLoaded = false;
            if (active == s) active = loaded.LastOrDefault();
            SceneManager.RaiseUnloaded(s);
        }

        static void StepAsyncLoads()
        {
            foreach (var a in asyncLoads.ToArray())
            {
                // Progress climbs by a fixed 0.45 per frame and stops at 0.9. Starting from 0 it
                // reads 0.45 after one frame and 0.9 after two, so the earliest the scene
                // activates is the third frame. In Unity, progress follows the real loading work,
                // though it likewise holds at 0.9 while allowSceneActivation is false.
                if (a.op.m_Progress < 0.9f) { a.op.m_Progress = Math.Min(0.9f, a.op.m_Progress + 0.45f); continue; }
                if (!a.op.allowSceneActivation) continue;
                asyncLoads.Remove(a);
                LoadNow(a.name, a.mode);
                a.op.Finish();
            }
        }

        // ---- the frame
        internal static void Frame()
        {
            if (inFrame) throw new InvalidOperationException("Host.Frame() called during a frame");
            inFrame = true;
            try
            {
                RunLater();
                float dt = Host.frameTime;
                // The clock advances by Host.frameTime times Time.scale rather than by measured
                // real time, and Time.time follows this scaled clock. With a frameTime of 0.02 and
                // a scale of 0.5, each frame adds 0.01.
                clock += dt * Time.scale;
                Time.frameCount++;
                Time.deltaTime = dt * Time.scale; Time.time = (float)clock;
                Input.keys.UnionWith(Input.pendingKeys); Input.pendingKeys.Clear();
                Input.mouse.UnionWith(Input.pendingMouse); Input.pendingMouse.Clear();
                foreach (UnityWebRequest r in UnityWebRequest.running.ToArray()) r.Tick();
                StepAsyncLoads();
                for (int pass = 0; pass < 10; pass++)
                {
                    bool any = false;
                    foreach (MonoBehaviour mb in behaviours.ToArray())
                    {
                        if (!mb.live || mb.started || mb.destroyed) continue;
                        mb.started = any = true;
                        if (Hook(mb, "Start") is IEnumerator e && mb.go.activeInHierarchy) StartCoroutine(mb, e, "Start");
                    }
                    if (!any) break;
                }
                // This frame calls Start, Update and LateUpdate but never FixedUpdate, which Unity
                // runs on its fixed physics step.
                MonoBehaviour[] all = behaviours.ToArray();
                foreach (MonoBehaviour mb in all)
                    if (mb.live && mb.started && !mb.destroyed && PerFrame(mb).update is MethodInfo u) Call(mb, u, null, false);
                RunCoroutines(false);
                RunInvokes();
                foreach (MonoBehaviour mb in all)
                    if (mb.live && mb.started && !mb.destroyed && PerFrame(mb).late is MethodInfo l) Call(mb, l, null, false);
                RunCoroutines(true);
                foreach (var d in doomed.ToArray())
                    if (d.at <= clock + 1e-6) { doomed.Remove(d); DestroyNow(d.obj); }
                RunLater();
                behaviours.RemoveAll(b => b.destroyed);
            }
            finally
            {
                Input.keys.Clear(); Input.mouse.Clear();
                inFrame = false;
            }
        }
    }
}
