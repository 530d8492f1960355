// Stand-in for the Unity player loop: the scene's objects, the component life cycle, coroutines,
// frames, scene loading with the builders the host registers, prefabs, Instantiate, the pointer
// raycast and the log. The host (the console start or a test) drives it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.EventSystems;

namespace UnityEngine
{
    public static class Engine
    {
        internal static readonly List<GameObject> roots = new List<GameObject>();
        internal static bool buildingAsset;
        public static bool quitRequested;
        static readonly Dictionary<string, Action> sceneBuilders = new Dictionary<string, Action>();
        static readonly Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>();
        static readonly List<(string scene, AsyncOperation op)> pendingLoads = new List<(string, AsyncOperation)>();
        public static readonly List<string> errors = new List<string>();
        public static Action<string> output = Console.WriteLine;
        public static string activeSceneName = "";
        public static IReadOnlyList<GameObject> Roots { get { return roots; } }

        public static void Print(string line) { output?.Invoke(line); }

        /// Forgets every object, scene and prefab: a fresh player.
        public static void Reset()
        {
            foreach (var go in roots.ToList()) DestroyObject(go);
            roots.Clear(); sceneBuilders.Clear(); Purchasing.CodelessIAPStoreListener.Reset(); DG.Tweening.DOTween.KillAll(); prefabs.Clear(); pendingLoads.Clear(); errors.Clear();
            Input.down.Clear();
            Time.time = 0; Time.frameCount = 0; quitRequested = false;
            Screen.width = 1080; Screen.height = 1920;
            activeSceneName = "";
        }

        public static void RegisterScene(string name, Action builder) { sceneBuilders[name] = builder; }

        /// Builds a prefab: objects made inside are assets, outside the scene, until instantiated.
        public static GameObject RegisterPrefab(string path, Func<GameObject> build)
        {
            bool was = buildingAsset;
            buildingAsset = true;
            try { var go = build(); prefabs[path] = go; return go; }
            finally { buildingAsset = was; }
        }
        public static GameObject Prefab(string path) { prefabs.TryGetValue(path, out var go); return go; }

        internal static void SetAsset(GameObject go, bool asset)
        {
            go.isAsset = asset;
            foreach (var t in go.transform.children) SetAsset(t.gameObject, asset);
        }

        // ---- scenes
        internal static void QueueLoad(string scene, AsyncOperation op)
        {
            if (!sceneBuilders.ContainsKey(scene)) throw new ArgumentException("Scene '" + scene + "' couldn't be loaded: it is not registered");
            pendingLoads.Add((scene, op));
        }

        static void ProcessLoads()
        {
            foreach (var load in pendingLoads.ToList())
            {
                if (!load.op.allowSceneActivation) continue;
                pendingLoads.Remove(load);
                LoadNow(load.scene);
                load.op.isDone = true;
            }
        }

        public static void LoadNow(string scene)
        {
            foreach (var go in roots.ToList())
                if (!IsPersistent(go)) DestroyObject(go);
            activeSceneName = scene;
            sceneBuilders[scene]();
        }

        // ---- frames
        public static void Frame()
        {
            Time.frameCount++;
            Time.time += Time.deltaTime;
            var behaviours = AllActive();
            foreach (var b in behaviours)
                if (!b.started && Live(b)) { b.started = true; Call(b, "Start"); }
            foreach (var b in behaviours) if (b.started && Live(b)) Call(b, "Update");
            foreach (var b in AllActive())
                foreach (var co in b.coroutines.ToList())
                    if (!co.done && co.lastFrame != Time.frameCount && Ready(co)) Step(co);
            DG.Tweening.DOTween.Tick(Time.deltaTime);
            // FixedUpdate runs exactly once per frame here, after Update, coroutines and tweens.
            // Unity runs it on its own fixed timestep, zero or more times per frame, before
            // Update.
            foreach (var b in AllActive()) if (b.started) Call(b, "FixedUpdate");
            Input.down.Clear();
            ProcessLoads();
        }

        public static void RunSeconds(float seconds)
        {
            int frames = (int)Math.Round(seconds / Time.deltaTime);
            for (int i = 0; i < frames; i++) Frame();
        }

        public static void PressKey(KeyCode key) { Input.down.Add(key); }

        public static void SendApplicationEvent(string method, params object[] args)
        {
            foreach (var b in AllActive()) Call(b, method, args);
        }

        static bool Live(MonoBehaviour b) { return !b.destroyed && b.enabled && b.gameObject.activeInHierarchy; }

        internal static List<MonoBehaviour> AllActive()
        {
            var list = new List<MonoBehaviour>();
            foreach (var root in roots.ToList())
                foreach (var go in Walk(root, false))
                    foreach (var c in go.components.ToList())
                        if (c is MonoBehaviour mb && !mb.destroyed && mb.enabled && mb.awoken) list.Add(mb);
            return list;
        }

        internal static IEnumerable<GameObject> Walk(GameObject go, bool includeInactive)
        {
            if (go.destroyed || (!includeInactive && !go.activeInHierarchy)) yield break;
            yield return go;
            foreach (var child in go.transform.children.ToList())
                foreach (var g in Walk(child.gameObject, includeInactive)) yield return g;
        }

        // ---- life cycle
        static readonly Dictionary<(Type, string), MethodInfo> methodCache = new Dictionary<(Type, string), MethodInfo>();

        static MethodInfo Find(Type type, string name, int argCount)
        {
            if (methodCache.TryGetValue((type, name), out var m)) return m;
            for (var t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(x => x.Name == name && x.GetParameters().Length == argCount);
                if (m != null) break;
            }
            methodCache[(type, name)] = m;
            return m;
        }

        internal static void Call(MonoBehaviour b, string name, params object[] args)
        {
            var m = Find(b.GetType(), name, args.Length);
            if (m == null) return;
            try { m.Invoke(b, args); }
            catch (TargetInvocationException e) { Fail(e.InnerException ?? e); }
        }

        internal static void Fail(Exception e)
        {
            errors.Add(e.ToString());
            Print("Exception: " + e.GetType().Name + ": " + e.Message + " " + (e.StackTrace ?? "").Split('\n').FirstOrDefault()?.Trim());
        }

        internal static void Activated(GameObject go)
        {
            foreach (var g in Walk(go, false).ToList())
                foreach (var c in g.components.ToList())
                {
                    if (!(c is MonoBehaviour mb) || mb.destroyed || !g.activeInHierarchy) continue;
                    if (!mb.awoken)
                    {
                        mb.awoken = true;
                        Placeholders.Fill(mb);
                        Call(mb, "Awake");
                    }
                    if (mb.enabled && !mb.enabledCalled && !mb.destroyed && g.activeInHierarchy)
                    {
                        mb.enabledCalled = true;
                        Call(mb, "OnEnable");
                    }
                }
        }

        internal static List<MonoBehaviour> ActiveBehaviours(GameObject go)
        {
            return Walk(go, false).SelectMany(g => g.components).OfType<MonoBehaviour>().Where(b => b.enabledCalled).ToList();
        }

        internal static void Disabled(MonoBehaviour b)
        {
            foreach (var co in b.coroutines.ToList()) Stop(co);
            if (!b.enabledCalled) return;
            b.enabledCalled = false;
            Call(b, "OnDisable");
        }

        internal static void DestroyObject(GameObject go)
        {
            if (go.destroyed) return;
            foreach (var child in go.transform.children.ToList()) DestroyObject(child.gameObject);
            foreach (var c in go.components.ToList()) DestroyComponent(c);
            go.destroyed = true;
            if (go.transform.parentValue != null) go.transform.parentValue.children.Remove(go.transform);
            roots.Remove(go);
        }

        internal static void DestroyComponent(Component c)
        {
            if (c.destroyed) return;
            if (c is MonoBehaviour mb)
            {
                Disabled(mb);
                if (mb.awoken) Call(mb, "OnDestroy");
            }
            c.destroyed = true;
        }

        internal static Object FindObjectOfType(Type type)
        {
            foreach (var root in roots.ToList())
                foreach (var go in Walk(root, false))
                {
                    if (type.IsInstanceOfType(go)) return go;
                    var c = go.GetComponent(type);
                    if (c != null) return c;
                }
            return null;
        }

        // ---- coroutines
        internal static bool Ready(Coroutine co)
        {
            switch (co.waiting)
            {
                case null: return true;
                case Coroutine other: return other.done;
                case WaitForSeconds _: return Time.time >= co.resumeTime - 1e-4f;
                case AsyncOperation op: return op.isDone;
                // Any other yielded object, such as WaitUntil or WaitForEndOfFrame, just waits one
                // frame here, whereas Unity waits for its condition or timing.
                default: return true;
            }
        }

        internal static void Step(Coroutine co)
        {
            co.lastFrame = Time.frameCount;
            co.waiting = null;
            while (!co.done)
            {
                if (co.stack.Count == 0) { Stop(co); return; }
                var top = co.stack.Peek();
                bool moved;
                try { moved = top.MoveNext(); }
                catch (Exception e) { Fail(e); Stop(co); return; }
                if (co.done) return;
                if (!moved) { co.stack.Pop(); continue; }
                var current = top.Current;
                if (current is IEnumerator nested) { co.stack.Push(nested); continue; }
                if (current is WaitForSeconds wait) co.resumeTime = Time.time + wait.seconds;
                co.waiting = current;
                return;
            }
        }

        internal static void Stop(Coroutine co)
        {
            co.done = true;
            co.owner?.coroutines.Remove(co);
        }

        // ---- Instantiate
        internal static GameObject Copy(GameObject original)
        {
            var map = new Dictionary<object, object>();
            bool was = buildingAsset;
            buildingAsset = false;
            GameObject copy;
            try { copy = CopyTree(original, map); }
            finally { buildingAsset = was; }
            foreach (var pair in map.ToList())
                if (pair.Key is Component component) Serialization.CopyFields(component, pair.Value, map);
            copy.name = original.name + "(Clone)";
            if (copy.activeInHierarchy) Activated(copy);
            return copy;
        }

        static GameObject CopyTree(GameObject original, Dictionary<object, object> map)
        {
            var copy = new GameObject(original.name);
            roots.Remove(copy);
            copy.activeSelfValue = original.activeSelfValue;
            copy.hideFlags = original.hideFlags;
            map[original] = copy;
            map[original.transform] = copy.transform;
            foreach (var c in original.components)
            {
                if (c is Transform || c.destroyed) continue;
                var nc = (Component)Activator.CreateInstance(c.GetType(), true);
                nc.gameObject = copy;
                copy.components.Add(nc);
                map[c] = nc;
            }
            foreach (var child in original.transform.children)
            {
                var cc = CopyTree(child.gameObject, map);
                cc.transform.parentValue = copy.transform;
                copy.transform.children.Add(cc.transform);
            }
            if (!copy.isAsset) roots.Add(copy);
            foreach (var t in copy.transform.children) roots.Remove(t.gameObject);
            return copy;
        }

        // ---- pointer
        /// Kept across scene loads: marked with DontDestroyOnLoad or HideFlags.DontSave.
        public static bool IsPersistent(GameObject go)
        {
            return go.keepOnLoad || (go.hideFlags & HideFlags.DontSave) == HideFlags.DontSave;
        }

        /// The root objects in drawing order: the scene, then the persistent (popup) layers above it.
        public static List<GameObject> DrawOrder()
        {
            // Persistent roots always sit above the scene here by list order alone, while Unity
            // orders canvases by their sorting order.
            return roots.Where(r => !IsPersistent(r)).Concat(roots.Where(IsPersistent)).ToList();
        }

        /// The handlers under a screen point, topmost first.
        public static List<Component> Raycast(Vector2 point)
        {
            var hits = new List<Component>();
            foreach (var root in DrawOrder())
                foreach (var go in Walk(root, false))
                {
                    if (!go.components.Any(c => IsHandler(c))) continue;
                    var group = go.GetComponent<CanvasGroup>();
                    // Only the object's own CanvasGroup is checked here. In Unity, a parent group
                    // with blocksRaycasts off also blocks its children.
                    if (group != null && !group.blocksRaycasts) continue;
                    // An object with a handler is hit when its own rect or any child's rect holds
                    // the point, with no need for a Graphic with raycastTarget on, unlike Unity's
                    // GraphicRaycaster.
                    if (!Walk(go, false).Any(g => ((RectTransform)g.transform).worldRect.Contains(point))) continue;
                    hits.Add(go.components.First(c => IsHandler(c)));
                }
            hits.Reverse();
            return hits;
        }

        static bool IsHandler(Component c)
        {
            if (c.destroyed) return false;
            if (c is Behaviour b && !b.enabled) return false;
            if (c is UI.Selectable s && !s.interactable) return false;
            return c is IPointerDownHandler || c is IPointerUpHandler || c is IPointerClickHandler;
        }

        static Component pressed;
        public static Component Press(Vector2 point)
        {
            var hit = Raycast(point).FirstOrDefault();
            pressed = hit;
            var data = new PointerEventData { position = point };
            if (hit is IPointerDownHandler down) Guard(() => down.OnPointerDown(data));
            return hit;
        }
        public static void Release(Vector2 point)
        {
            var hit = pressed;
            pressed = null;
            if (hit == null || hit.destroyed) return;
            var data = new PointerEventData { position = point };
            if (hit is IPointerUpHandler up) Guard(() => up.OnPointerUp(data));
            // The click goes to the pressed handler wherever the pointer is released. Unity sends
            // the click only when the release is over the same object.
            if (hit is IPointerClickHandler click) Guard(() => click.OnPointerClick(data));
        }
        public static void Guard(Action action)
        {
            try { action(); }
            catch (TargetInvocationException e) { Fail(e.InnerException ?? e); }
            catch (Exception e) { Fail(e); }
        }
    }
}
