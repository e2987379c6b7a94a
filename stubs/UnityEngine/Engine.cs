// Stand-in for the Unity engine's player loop: not Unity's code. The host (the example, the tests)
// builds objects, sets the input of the next frame and runs frames. A frame steps game time on by
// frameTime and runs Start, Update, the coroutines and the destroys in the engine's order: Awake
// then OnEnable when an object first becomes active, OnDisable when it goes inactive. Nothing is
// rendered.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.Events;

namespace UnityEngine
{
    public static class Engine
    {
        // A test may set another frame time; Reset puts 0.1 s back.
        public static float frameTime = 0.1f;
        static double clock;
        public static readonly List<GameObject> roots = new List<GameObject>();
        // What the scripts threw, as the engine's console shows it.
        public static readonly List<string> errors = new List<string>();
        public static RuntimePlatform platform = DefaultPlatform();
        public static bool quitRequested;
        public static int frameCount;

        internal static Vector3 mousePosition;
        internal static bool mouseDown, mouseUp, mouseHeld;
        internal static Touch[] touches = new Touch[0];
        internal static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
        static Touch[] lastTouches = new Touch[0];
        static readonly List<Routine> routines = new List<Routine>();
        static readonly List<GameObject> doomed = new List<GameObject>();
        static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();

        class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator body;
            public object wait;
            public int frame;
            public float until;
        }

        // The platform that UNITY_PLATFORM names (a RuntimePlatform value), else LinuxPlayer.
        static RuntimePlatform DefaultPlatform()
        {
            RuntimePlatform named;
            return Enum.TryParse(Environment.GetEnvironmentVariable("UNITY_PLATFORM"), out named) ? named : RuntimePlatform.LinuxPlayer;
        }

        // Input of the next frame: button 1 presses mouse button 0 there, -1 releases it, 0 moves.
        public static void Mouse(Vector2 position, int button)
        {
            mousePosition = position;
            if (button > 0) mouseDown = mouseHeld = true;
            if (button < 0) { mouseUp = true; mouseHeld = false; }
        }

        // Fingers of the next frame; the first one also drives mouse button 0, as the engine does.
        public static void Touches(params Touch[] now)
        {
            // deltaPosition is measured against the fingers of the previous Touches call, matched
            // by index. Unity matches fingers by their id and measures since the last frame,
            // however many frames the host ran between calls here.
            for (int i = 0; i < now.Length; i++)
                now[i].deltaPosition = now[i].phase == TouchPhase.Began || i >= lastTouches.Length ? Vector2.zero : now[i].position - lastTouches[i].position;
            touches = lastTouches = now;
            if (now.Length > 0)
                Mouse(now[0].position, now[0].phase == TouchPhase.Began ? 1 : now[0].phase == TouchPhase.Ended || now[0].phase == TouchPhase.Canceled ? -1 : 0);
        }

        public static void PressKey(KeyCode key) { keysDown.Add(key); }

        public static void RunFrame()
        {
            frameCount++;
            Time.time = (float)(clock += frameTime);
            foreach (Component c in Components())
                if (c is MonoBehaviour b && b.isOn && !b.started) { b.started = true; Send(b, "Start"); }
            foreach (Component c in Components())
                if (c is MonoBehaviour b && b.isOn && b.started) Send(b, "Update");
            foreach (Routine r in routines.ToArray())
                if (routines.Contains(r) && !(r.wait is WaitForEndOfFrame) && r.frame < frameCount && Time.time + 0.001f >= r.until) Step(r);
            foreach (Routine r in routines.ToArray())
                if (routines.Contains(r) && r.wait is WaitForEndOfFrame) Step(r);
            foreach (GameObject go in doomed.ToArray()) DestroyNow(go);
            doomed.Clear();
            mouseDown = mouseUp = false;
            // Touches last one frame in this stub. Unity keeps reporting a finger that stays down,
            // as Stationary, every frame; here none is reported until the host calls Touches
            // again. Mouse button 0 stays held until it is released.
            touches = new Touch[0];
            keysDown.Clear();
        }

        // Destroys every object at once and starts time again, for a new scene.
        public static void Reset()
        {
            foreach (GameObject go in roots.ToArray()) DestroyNow(go);
            routines.Clear();
            doomed.Clear();
            errors.Clear();
            frameCount = 0;
            frameTime = 0.1f;
            clock = 0;
            Time.time = 0;
            quitRequested = false;
            platform = DefaultPlatform();
            mousePosition = Vector3.zero;
            mouseDown = mouseUp = mouseHeld = false;
            touches = lastTouches = new Touch[0];
            keysDown.Clear();
        }

        // The components of every active object, parents before children.
        internal static List<Component> Components()
        {
            var found = new List<Component>();
            foreach (GameObject root in roots.ToArray()) Collect(root, found);
            return found;
        }

        static void Collect(GameObject go, List<Component> found)
        {
            if (!go.activeInHierarchy) return;
            found.AddRange(go.components);
            foreach (Transform child in go.transform.children) Collect(child.gameObject, found);
        }

        internal static void Send(MonoBehaviour b, string message)
        {
            MethodInfo method;
            if (!messages.TryGetValue((b.GetType(), message), out method))
            {
                for (Type t = b.GetType(); method == null && t != typeof(MonoBehaviour); t = t.BaseType)
                    method = t.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
                messages[(b.GetType(), message)] = method;
            }
            if (method == null) return;
            try { method.Invoke(b, null); }
            catch (TargetInvocationException e) { Report(e.InnerException); }
        }

        static void Report(Exception e)
        {
            errors.Add(e.ToString());
            Console.WriteLine(e.GetType().Name + ": " + e.Message);
        }

        internal static void ActiveChanged(GameObject go, bool was)
        {
            if (!was && go.activeInHierarchy) Enable(go);
            else if (was && !go.activeInHierarchy) Disable(go);
        }

        static void Enable(GameObject go)
        {
            foreach (Component c in go.components.ToArray())
                if (c is MonoBehaviour b && go.activeInHierarchy) Wake(b);
            foreach (Transform child in go.transform.children.ToArray())
                if (child.gameObject.activeInHierarchy) Enable(child.gameObject);
        }

        internal static void Wake(MonoBehaviour b)
        {
            if (!b.awoken) { b.awoken = true; Send(b, "Awake"); }
            if (b.enabled && !b.isOn && b.gameObject.activeInHierarchy) { b.isOn = true; Send(b, "OnEnable"); }
        }

        // Coroutines stop when their object goes inactive.
        static void Disable(GameObject go)
        {
            foreach (Component c in go.components.ToArray())
                if (c is MonoBehaviour b && b.isOn)
                {
                    b.isOn = false;
                    routines.RemoveAll(r => r.owner == b);
                    Send(b, "OnDisable");
                }
            foreach (Transform child in go.transform.children.ToArray()) Disable(child.gameObject);
        }

        internal static void EnabledChanged(Behaviour changed)
        {
            MonoBehaviour b = changed as MonoBehaviour;
            if (b == null || !b.awoken || !b.gameObject.activeInHierarchy) return;
            if (b.enabled && !b.isOn) { b.isOn = true; Send(b, "OnEnable"); }
            else if (!b.enabled && b.isOn) { b.isOn = false; Send(b, "OnDisable"); }
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator body)
        {
            if (!owner.gameObject.activeInHierarchy)
            {
                Debug.Log("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
                return null;
            }
            Step(new Routine { owner = owner, body = body });
            return new Coroutine();
        }

        // Runs a coroutine to its next yield and keeps what it waits for: a later frame (null, 0, a
        // WWW), game time (WaitForSeconds) or the end of the frame (WaitForEndOfFrame).
        static void Step(Routine r)
        {
            bool more = false;
            try { more = r.body.MoveNext(); }
            catch (Exception e) { Report(e); }
            if (!more || !r.owner.gameObject.activeInHierarchy) { routines.Remove(r); return; }
            r.wait = r.body.Current;
            r.frame = frameCount;
            r.until = r.wait is WaitForSeconds w ? Time.time + w.seconds : 0;
            if (!routines.Contains(r)) routines.Add(r);
        }

        internal static void Destroy(Object obj)
        {
            // Unity removes a destroyed component at the end of the frame, after OnDisable and
            // OnDestroy. Here a component is only flagged: it stays in its object's list,
            // GetComponent still finds it, and a script keeps getting Update.
            if (obj is GameObject go) { if (!doomed.Contains(go)) doomed.Add(go); }
            else if (obj != null) obj.destroyed = true;
        }

        static void DestroyNow(GameObject go)
        {
            if (go.destroyed) return;
            if (go.activeInHierarchy) Disable(go);
            CallOnDestroy(go);
            if (go.transform.parent != null) go.transform.parent.children.Remove(go.transform);
            else roots.Remove(go);
        }

        static void CallOnDestroy(GameObject go)
        {
            go.destroyed = true;
            foreach (Component c in go.components.ToArray())
                if (c is MonoBehaviour b && b.awoken) Send(b, "OnDestroy");
            foreach (Transform child in go.transform.children.ToArray()) CallOnDestroy(child.gameObject);
        }

        // A copy of a GameObject with its children and components, references inside the copy
        // pointing into the copy; a copy of a Texture2D.
        internal static T Clone<T>(T original) where T : Object
        {
            if (original is Texture2D texture) return (T)(Object)texture.Copy();
            GameObject source = original as GameObject ?? ((Component)(Object)original).gameObject;
            var map = new Dictionary<Object, Object>();
            GameObject copy = CloneTree(source, map);
            copy.name = source.name + "(Clone)";
            foreach (KeyValuePair<Object, Object> pair in map)
                if (pair.Key is Behaviour from) CopyFields(from, (Behaviour)pair.Value, map);
            roots.Add(copy);
            if (copy.activeInHierarchy) Enable(copy);
            return (T)map[original];
        }

        static GameObject CloneTree(GameObject source, Dictionary<Object, Object> map)
        {
            var copy = new GameObject(source.name, false) { activeSelf = source.activeSelf };
            map[source] = copy;
            map[source.transform] = copy.transform;
            copy.transform.CopyLocal(source.transform);
            for (int i = 1; i < source.components.Count; i++)
            {
                var c = (Component)Activator.CreateInstance(source.components[i].GetType());
                c.gameObject = copy;
                copy.components.Add(c);
                map[source.components[i]] = c;
            }
            foreach (Transform child in source.transform.children)
            {
                Transform childCopy = CloneTree(child.gameObject, map).transform;
                childCopy.parentLink = copy.transform;
                copy.transform.children.Add(childCopy);
            }
            return copy;
        }

        // Scripts keep their public fields, the engine's own components all their state.
        static void CopyFields(Behaviour from, Behaviour to, Dictionary<Object, Object> map)
        {
            for (Type t = from.GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour); t = t.BaseType)
                foreach (FieldInfo field in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (field.IsPublic || (t.Namespace ?? "").StartsWith("UnityEngine"))
                        field.SetValue(to, Remap(field.GetValue(from), map));
            to.isEnabled = from.isEnabled;
        }

        static object Remap(object value, Dictionary<Object, Object> map)
        {
            Object obj = value as Object;
            if (obj != null) return map.ContainsKey(obj) ? map[obj] : obj;
            // Persistent listeners are dropped here: the copy gets an empty UnityEvent, whereas
            // Unity's Instantiate copies the listeners set in the inspector.
            if (value is UnityEvent) return new UnityEvent();
            IList list = value as IList;
            if (list == null || !(value is Array || value.GetType().IsGenericType)) return value;
            IList copy = value is Array ? Array.CreateInstance(value.GetType().GetElementType(), list.Count) : (IList)Activator.CreateInstance(value.GetType());
            for (int i = 0; i < list.Count; i++)
                if (copy.IsFixedSize) copy[i] = Remap(list[i], map); else copy.Add(Remap(list[i], map));
            return copy;
        }
    }
}
