// Stand-in for the Unity engine (UnityEngine): objects, components, the life cycle, coroutines,
// transforms and the plain value types, with only the members the game's scripts call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Field)] public class SerializeField : Attribute { }
    [AttributeUsage(AttributeTargets.Field)] public class HideInInspector : Attribute { }
    [AttributeUsage(AttributeTargets.Field)] public class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }
    [AttributeUsage(AttributeTargets.Class)] public class CreateAssetMenuAttribute : Attribute { public string menuName; }
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class RequireComponent : Attribute
    {
        public Type type;
        public RequireComponent(Type type) { this.type = type; }
    }

    public enum HideFlags { None = 0, DontSave = 52, HideAndDontSave = 61 }
    public enum ScreenOrientation { Portrait = 1, LandscapeLeft = 3 }
    public enum SystemLanguage { Korean, Japanese, ChineseTraditional, Indonesian, Portuguese, Vietnamese, Thai }
    public enum KeyCode { Escape }

    public class Object
    {
        string nameValue = "";
        public virtual string name { get { return nameValue; } set { nameValue = value; } }
        public HideFlags hideFlags;
        internal bool destroyed;

        public static bool operator ==(Object a, Object b)
        {
            bool aNull = a is null || a.destroyed, bNull = b is null || b.destroyed;
            if (aNull || bNull) return aNull && bNull;
            return ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public static implicit operator bool(Object o) { return !(o is null) && !o.destroyed; }
        /// <summary>
        /// Gives only the name; Unity's ToString adds the type in parentheses.
        /// </summary>
        public override string ToString() { return name; }

        public static T Instantiate<T>(T original) where T : Object { return (T)Clone(original); }
        /// <summary>
        /// Position and rotation are ignored here; Unity places the clone at them.
        /// </summary>
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object { return (T)Clone(original); }

        static Object Clone(Object original)
        {
            if (original is GameObject go) return Engine.Copy(go);
            if (original is Component c) return Engine.Copy(c.gameObject).GetComponent(c.GetType());
            var copy = (Object)original.GetType().GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(original, null);
            copy.name = original.name + "(Clone)";
            return copy;
        }

        /// <summary>
        /// Objects other than game objects and components are marked destroyed at once here,
        /// whereas Unity destroys after the current Update loop.
        /// </summary>
        public static void Destroy(Object obj)
        {
            if (obj is GameObject go) Engine.DestroyObject(go);
            else if (obj is Component c) Engine.DestroyComponent(c);
            else if (!(obj is null)) obj.destroyed = true;
        }
        public static void DontDestroyOnLoad(Object obj)
        {
            GameObject go = obj as GameObject ?? (obj as Component)?.gameObject;
            if (go != null) go.transform.root.gameObject.keepOnLoad = true;
        }
        public static Object FindObjectOfType(Type type) { return Engine.FindObjectOfType(type); }
        public static T FindObjectOfType<T>() where T : Object { return (T)Engine.FindObjectOfType(typeof(T)); }
    }

    public class ScriptableObject : Object
    {
        public static T CreateInstance<T>() where T : ScriptableObject, new() { return new T(); }
    }

    public class TextAsset : Object
    {
        public string text;
        public TextAsset() { }
        public TextAsset(string text) { this.text = text; }
    }

    public class Sprite : Object
    {
        /// <summary>
        /// Every sprite reports a fixed 100 by 100 rect here; Unity's gives the sprite's area on
        /// its texture.
        /// </summary>
        public Rect rect = new Rect(0, 0, 100, 100);
    }
    public class Texture2D : Object { }
    public class Font : Object { }
    public class Material : Object { }
    public class AudioClip : Object { }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool activeSelfValue = true;
        internal bool keepOnLoad;
        internal bool isAsset;
        public Transform transform { get; private set; }

        public GameObject() : this("New Game Object") { }
        public GameObject(string name)
        {
            this.name = name;
            isAsset = Engine.buildingAsset;
            // Every game object gets a RectTransform here; in Unity a new GameObject gets a plain
            // Transform.
            transform = new RectTransform();
            transform.gameObject = this;
            components.Add(transform);
            if (!isAsset) Engine.roots.Add(this);
        }

        public GameObject gameObject { get { return this; } }
        public bool activeSelf { get { return activeSelfValue; } }
        public bool activeInHierarchy
        {
            get { return !isAsset && !destroyed && activeSelfValue && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value)
        {
            if (activeSelfValue == value) return;
            if (!value)
            {
                var before = Engine.ActiveBehaviours(this);
                activeSelfValue = false;
                foreach (var b in before) Engine.Disabled(b);
            }
            else
            {
                activeSelfValue = true;
                Engine.Activated(this);
            }
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
        public Component AddComponent(Type type)
        {
            foreach (RequireComponent req in type.GetCustomAttributes(typeof(RequireComponent), true))
                if (GetComponent(req.type) == null) AddComponent(req.type);
            var c = (Component)Activator.CreateInstance(type, true);
            c.gameObject = this;
            components.Add(c);
            if (activeInHierarchy) Engine.Activated(this);
            return c;
        }

        public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }
        public Component GetComponent(Type type)
        {
            foreach (var c in components) if (!c.destroyed && type.IsInstanceOfType(c)) return c;
            return null;
        }
        public T[] GetComponents<T>() { return components.Where(c => !c.destroyed).OfType<T>().ToArray(); }
        public T GetComponentInChildren<T>() { return transform.GetComponentInChildren<T>(); }
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) { return transform.GetComponentsInChildren<T>(includeInactive); }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }
        public override string name { get { return gameObject.name; } set { gameObject.name = value; } }

        public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
        public Component GetComponent(Type type) { return gameObject.GetComponent(type); }
        public T GetComponentInChildren<T>()
        {
            foreach (var t in Engine.Walk(gameObject, false))
                foreach (var c in t.components)
                    if (!c.destroyed && c is T found) return found;
            return default(T);
        }
        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            var list = new List<T>();
            foreach (var go in Engine.Walk(gameObject, includeInactive))
                foreach (var c in go.components)
                    if (!c.destroyed && c is T found) list.Add(found);
            return list.ToArray();
        }
    }

    public class Behaviour : Component
    {
        [SerializeField] bool enabledValue = true;
        public bool enabled
        {
            get { return enabledValue; }
            set
            {
                if (enabledValue == value) return;
                enabledValue = value;
                if (this is MonoBehaviour mb && gameObject.activeInHierarchy)
                {
                    if (value) Engine.Activated(gameObject);
                    else Engine.Disabled(mb);
                }
            }
        }
    }

    public class Coroutine
    {
        internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal IEnumerator root;
        internal MonoBehaviour owner;
        internal bool done;
        internal object waiting;
        internal float resumeTime;
        internal int lastFrame;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started, enabledCalled;
        internal readonly List<Coroutine> coroutines = new List<Coroutine>();

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (routine == null) return null;
            if (!gameObject.activeInHierarchy)
            {
                Debug.Log("Coroutine couldn't be started because the game object '" + name + "' is inactive!");
                return null;
            }
            var co = new Coroutine { root = routine, owner = this };
            co.stack.Push(routine);
            coroutines.Add(co);
            Engine.Step(co);
            return co;
        }
        public void StopCoroutine(IEnumerator routine)
        {
            foreach (var co in coroutines.Where(c => c.root == routine).ToList()) Engine.Stop(co);
        }
        public void StopCoroutine(Coroutine routine) { if (routine != null) Engine.Stop(routine); }
    }

    public class Transform : Component, IEnumerable
    {
        internal Transform parentValue;
        internal readonly List<Transform> children = new List<Transform>();
        public Vector3 localScale = Vector3.one;
        public Vector3 localEulerAngles;

        public Transform parent { get { return parentValue; } set { SetParent(value); } }
        public Transform root { get { var t = this; while (t.parentValue != null) t = t.parentValue; return t; } }
        public int childCount { get { return children.Count; } }
        public Transform GetChild(int index) { return children[index]; }
        public IEnumerator GetEnumerator() { return children.ToList().GetEnumerator(); }

        public void SetParent(Transform newParent) { SetParent(newParent, true); }
        public void SetParent(Transform newParent, bool worldPositionStays)
        {
            bool wasActive = gameObject.activeInHierarchy;
            var before = wasActive ? Engine.ActiveBehaviours(gameObject) : null;
            if (parentValue != null) parentValue.children.Remove(this);
            else Engine.roots.Remove(gameObject);
            parentValue = newParent;
            if (newParent != null) newParent.children.Add(this);
            else if (!gameObject.isAsset) Engine.roots.Add(gameObject);
            if (newParent != null && newParent.gameObject.isAsset != gameObject.isAsset) Engine.SetAsset(gameObject, newParent.gameObject.isAsset);
            bool isActive = gameObject.activeInHierarchy;
            if (wasActive && !isActive) foreach (var b in before) Engine.Disabled(b);
            if (!wasActive && isActive) Engine.Activated(gameObject);
        }
        public void SetSiblingIndex(int index)
        {
            if (parentValue == null) return;
            parentValue.children.Remove(this);
            parentValue.children.Insert(Math.Max(0, Math.Min(index, parentValue.children.Count)), this);
        }

        public Transform Find(string path)
        {
            Transform t = this;
            foreach (var part in path.Split('/'))
            {
                t = t.children.FirstOrDefault(c => c.name == part);
                if (t == null) return null;
            }
            return t;
        }
        public Transform FindChild(string path) { return Find(path); }

        public Quaternion localRotation { get { return Quaternion.Euler(localEulerAngles); } set { localEulerAngles = value.eulerAngles; } }
        public virtual Vector3 localPosition { get; set; }
        /// <summary>
        /// A plain Transform gives its local position as its world position here, while Unity adds
        /// its parents' transforms; RectTransform overrides this.
        /// </summary>
        public virtual Vector3 position { get { return localPosition; } set { localPosition = value; } }
    }

    public struct Rect
    {
        public float x, y, width, height;
        public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
        public Vector2 min { get { return new Vector2(x, y); } }
        public Vector2 center { get { return new Vector2(x + width / 2, y + height / 2); } }
        public Vector2 size { get { return new Vector2(width, height); } }
        public float yMax { get { return y + height; } }
        public bool Contains(Vector2 p) { return p.x >= x && p.x < x + width && p.y >= y && p.y < y + height; }
    }

    /// Screen coordinates with the origin at the bottom left; a root object covers the screen.
    public class RectTransform : Transform
    {
        public Vector2 anchorMin = new Vector2(0.5f, 0.5f);
        public Vector2 anchorMax = new Vector2(0.5f, 0.5f);
        public Vector2 pivot = new Vector2(0.5f, 0.5f);
        public Vector2 anchoredPosition;
        public Vector2 sizeDelta = new Vector2(100, 100);

        Rect ParentRect()
        {
            var p = parentValue as RectTransform;
            return p == null ? new Rect(0, 0, Screen.width, Screen.height) : p.worldRect;
        }
        Vector2 AnchorPoint(Rect pr)
        {
            var amin = pr.min + pr.size * anchorMin;
            var amax = pr.min + pr.size * anchorMax;
            return amin + (amax - amin) * pivot;
        }
        /// The rectangle on screen, before scale.
        public Rect worldRect
        {
            get
            {
                if (parentValue == null) return new Rect(0, 0, Screen.width, Screen.height);
                var pr = ParentRect();
                var size = pr.size * (anchorMax - anchorMin) + sizeDelta;
                var pivotPos = AnchorPoint(pr) + anchoredPosition;
                return new Rect(pivotPos.x - size.x * pivot.x, pivotPos.y - size.y * pivot.y, size.x, size.y);
            }
        }
        public Rect rect
        {
            get { var w = worldRect; return new Rect(-w.width * pivot.x, -w.height * pivot.y, w.width, w.height); }
        }
        Vector2 ParentPivot()
        {
            var p = parentValue as RectTransform;
            if (p == null) return Vector2.zero;
            var r = p.worldRect;
            return r.min + r.size * p.pivot;
        }
        public override Vector3 localPosition
        {
            get { return parentValue == null ? (Vector3)anchoredPosition : (Vector3)(AnchorPoint(ParentRect()) + anchoredPosition - ParentPivot()); }
            set { anchoredPosition = parentValue == null ? (Vector2)value : (Vector2)value - AnchorPoint(ParentRect()) + ParentPivot(); }
        }
        public override Vector3 position
        {
            get { var w = worldRect; return new Vector3(w.x + w.width * pivot.x, w.y + w.height * pivot.y, 0); }
            set { var here = position; anchoredPosition += (Vector2)(value - here); }
        }
        public Vector2 offsetMin
        {
            get { return anchoredPosition - sizeDelta * pivot; }
            set { var d = value - offsetMin; sizeDelta -= d; anchoredPosition += d * (Vector2.one - pivot); }
        }
        public Vector2 offsetMax
        {
            get { return anchoredPosition + sizeDelta * (Vector2.one - pivot); }
            set { var d = value - offsetMax; sizeDelta += d; anchoredPosition += d * pivot; }
        }
    }

    public static class RectTransformUtility
    {
        /// A canvas here is drawn straight onto the screen, so no camera is needed.
        public static bool ScreenPointToLocalPointInRectangle(RectTransform rect, Vector2 screenPoint, Camera cam, out Vector2 localPoint)
        {
            // Ignores rotation and scale and always returns true; Unity's conversion accounts for
            // both.
            localPoint = screenPoint - (Vector2)rect.position;
            return true;
        }
    }

    public class Camera : Behaviour
    {
        public float depth;
        /// <summary>
        /// Treats world positions as screen pixels and gives z as 0; Unity's result has z as the
        /// distance from the camera in world units.
        /// </summary>
        public Vector3 WorldToViewportPoint(Vector3 p) { return new Vector3(p.x / Screen.width, p.y / Screen.height, 0); }
    }

    public class Animator : Behaviour
    {
        public readonly Dictionary<string, object> parameters = new Dictionary<string, object>();
        /// <summary>
        /// Only stores the value; no state machine runs here, unlike Unity's Animator.
        /// </summary>
        public void SetBool(string name, bool value) { parameters[name] = value; }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1;
        /// <summary>
        /// Only logs the clip name; nothing is played, unlike Unity.
        /// </summary>
        public void PlayOneShot(AudioClip clip) { Debug.Log("[sound] " + (clip == null ? "(none)" : clip.name)); }
    }

    public class YieldInstruction { }
    public class WaitForSeconds : YieldInstruction
    {
        internal float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }
    public class AsyncOperation : YieldInstruction
    {
        public bool allowSceneActivation = true;
        public bool isDone { get; internal set; }
    }

    public static class Time
    {
        public static float deltaTime = 1f / 60f;
        public static float time;
        public static int frameCount;
    }

    public static class Screen
    {
        public static int width = 1080;
        public static int height = 1920;
    }

    public static class Input
    {
        internal static readonly HashSet<KeyCode> down = new HashSet<KeyCode>();
        public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }
    }

    public static class Application
    {
        public static string version = "1.0.0";
        /// <summary>
        /// Always true here; Unity gives false in the Editor outside play mode.
        /// </summary>
        public static bool IsPlaying(Object obj) { return true; }
        public static void Quit() { Engine.quitRequested = true; Debug.Log("Application.Quit"); }
    }

    public static class Debug
    {
        public static void Log(object message) { Engine.Print(message?.ToString()); }
        /// <summary>
        /// Logs at the same level as Log; Unity marks the message as an error.
        /// </summary>
        public static void LogError(object message) { Log(message); }
    }

    public static class Random
    {
        /// <summary>
        /// System.Random gives other numbers than Unity's generator for the same seed.
        /// </summary>
        static System.Random rng = new System.Random();
        public static void InitState(int seed) { rng = new System.Random(seed); }
        public static int Range(int min, int max) { return max <= min ? min : rng.Next(min, max); }
        /// <summary>
        /// Can never return max here, while Unity's float Range includes max.
        /// </summary>
        public static float Range(float min, float max) { return min + (float)rng.NextDouble() * (max - min); }
    }

    public static class Mathf
    {
        public static float Abs(float v) { return Math.Abs(v); }
        public static int Abs(int v) { return Math.Abs(v); }
        public static float Min(float a, float b) { return Math.Min(a, b); }
        public static int Min(int a, int b) { return Math.Min(a, b); }
        public static float Max(float a, float b) { return Math.Max(a, b); }
        public static int Max(int a, int b) { return Math.Max(a, b); }
        public static float Round(float v) { return (float)Math.Round(v, MidpointRounding.ToEven); }
        public static int FloorToInt(float v) { return (int)Math.Floor(v); }
        public static int CeilToInt(float v) { return (int)Math.Ceiling(v); }
        public static float Clamp(float v, float min, float max) { return v < min ? min : v > max ? max : v; }
        public static int Clamp(int v, int min, int max) { return v < min ? min : v > max ? max : v; }
        public static float Clamp01(float v) { return Clamp(v, 0, 1); }
        public static float Lerp(float a, float b, float t) { return a + (b - a) * Clamp01(t); }
        public static float MoveTowards(float current, float target, float maxDelta)
        {
            if (Math.Abs(target - current) <= maxDelta) return target;
            return current + Math.Sign(target - current) * maxDelta;
        }
    }

    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
        public static Vector2 zero { get { return new Vector2(0, 0); } }
        public static Vector2 one { get { return new Vector2(1, 1); } }
        public static Vector2 operator +(Vector2 a, Vector2 b) { return new Vector2(a.x + b.x, a.y + b.y); }
        public static Vector2 operator -(Vector2 a, Vector2 b) { return new Vector2(a.x - b.x, a.y - b.y); }
        public static Vector2 operator -(Vector2 a) { return new Vector2(-a.x, -a.y); }
        public static Vector2 operator *(Vector2 a, Vector2 b) { return new Vector2(a.x * b.x, a.y * b.y); }
        public static Vector2 operator *(Vector2 a, float d) { return new Vector2(a.x * d, a.y * d); }
        public static Vector2 operator *(float d, Vector2 a) { return new Vector2(a.x * d, a.y * d); }
        public static Vector2 operator /(Vector2 a, float d) { return new Vector2(a.x / d, a.y / d); }
        /// <summary>
        /// Exact comparison here; Unity's == counts nearly equal vectors as equal.
        /// </summary>
        public static bool operator ==(Vector2 a, Vector2 b) { return a.x == b.x && a.y == b.y; }
        public static bool operator !=(Vector2 a, Vector2 b) { return !(a == b); }
        public static implicit operator Vector3(Vector2 v) { return new Vector3(v.x, v.y, 0); }
        public static implicit operator Vector2(Vector3 v) { return new Vector2(v.x, v.y); }
        public override bool Equals(object o) { return o is Vector2 v && v == this; }
        public override int GetHashCode() { return x.GetHashCode() ^ y.GetHashCode(); }
        public override string ToString() { return string.Format("({0:0.##}, {1:0.##})", x, y); }
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z = 0) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
        public static Vector3 one { get { return new Vector3(1, 1, 1); } }
        public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
        public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
        public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
        public static Vector3 operator *(float d, Vector3 a) { return a * d; }
        public static Vector3 operator /(Vector3 a, float d) { return new Vector3(a.x / d, a.y / d, a.z / d); }
        /// <summary>
        /// Exact, like Vector2's; Unity's allows a small tolerance.
        /// </summary>
        public static bool operator ==(Vector3 a, Vector3 b) { return a.x == b.x && a.y == b.y && a.z == b.z; }
        public static bool operator !=(Vector3 a, Vector3 b) { return !(a == b); }
        public override bool Equals(object o) { return o is Vector3 v && v == this; }
        public override int GetHashCode() { return x.GetHashCode() ^ y.GetHashCode() ^ z.GetHashCode(); }
        public override string ToString() { return string.Format("({0:0.##}, {1:0.##}, {2:0.##})", x, y, z); }
    }

    /// Held as Euler angles: the game only sets, adds and resets rotations.
    public struct Quaternion
    {
        public Vector3 eulerAngles;
        public static Quaternion identity { get { return new Quaternion(); } }
        public static Quaternion Euler(Vector3 euler) { return new Quaternion { eulerAngles = euler }; }
        public static Quaternion Euler(float x, float y, float z) { return Euler(new Vector3(x, y, z)); }
    }

    public struct Color
    {
        public float r, g, b, a;
        public Color(float r, float g, float b, float a = 1) { this.r = r; this.g = g; this.b = b; this.a = a; }
        public static Color white { get { return new Color(1, 1, 1); } }
        public static Color red { get { return new Color(1, 0, 0); } }
        public static Color clear { get { return new Color(0, 0, 0, 0); } }
        public static Color operator +(Color x, Color y) { return new Color(x.r + y.r, x.g + y.g, x.b + y.b, x.a + y.a); }
        public static bool operator ==(Color x, Color y) { return x.r == y.r && x.g == y.g && x.b == y.b && x.a == y.a; }
        public static bool operator !=(Color x, Color y) { return !(x == y); }
        public override bool Equals(object o) { return o is Color c && c == this; }
        public override int GetHashCode() { return r.GetHashCode() ^ g.GetHashCode() ^ b.GetHashCode() ^ a.GetHashCode(); }
        /// <summary>
        /// Gives hex RGBA, e.g. #FF0000FF for red; Unity's ToString prints the four components as
        /// decimals.
        /// </summary>
        public override string ToString() { return "#" + ColorUtility.ToHtmlStringRGBA(this); }
    }

    public static class ColorUtility
    {
        public static bool TryParseHtmlString(string html, out Color color)
        {
            color = Color.white;
            // Only #RRGGBB and #RRGGBBAA are accepted here; Unity also takes #RGB, #RGBA and color
            // names such as red.
            if (string.IsNullOrEmpty(html) || html[0] != '#' || (html.Length != 7 && html.Length != 9)) return false;
            try
            {
                Func<int, float> at = i => Convert.ToInt32(html.Substring(i, 2), 16) / 255f;
                color = new Color(at(1), at(3), at(5), html.Length == 9 ? at(7) : 1);
                return true;
            }
            catch (FormatException) { return false; }
        }
        public static string ToHtmlStringRGB(Color c) { return ToHtmlStringRGBA(c).Substring(0, 6); }
        public static string ToHtmlStringRGBA(Color c)
        {
            Func<float, string> hex = v => ((int)Math.Round(Mathf.Clamp01(v) * 255)).ToString("X2");
            return hex(c.r) + hex(c.g) + hex(c.b) + hex(c.a);
        }
    }
}
