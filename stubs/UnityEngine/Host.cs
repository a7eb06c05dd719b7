// The host's part of the Unity stand-in: the frame loop, scene loading, input and the logged
// exceptions. Tests and the example drive the game through this class, as the engine would.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Host
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Component> components = new List<Component>();
        internal static readonly List<Object> pendingDestroy = new List<Object>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<PendingInvoke> invokes = new List<PendingInvoke>();
        internal static bool building;
        internal static string activeScene = "";
        internal static string pendingScene;
        internal static int frame;
        private static float fixedTime;
        private const float FixedDeltaTime = 0.02f;

        internal class PendingInvoke
        {
            public MonoBehaviour owner;
            public MethodInfo method;
            public float at;
        }

        /// <summary>Exceptions thrown by life-cycle calls, coroutines, invokes and button
        /// listeners: logged, and the frame goes on, as in Unity.</summary>
        public static readonly List<Exception> Exceptions = new List<Exception>();

        /// <summary>What Debug.Log printed.</summary>
        public static readonly List<string> Logs = new List<string>();

        /// <summary>Builds the objects of a scene when the game loads it (by name).</summary>
        public static Action<string> SceneLoader;

        /// <summary>The scenes loaded so far, in order.</summary>
        public static readonly List<string> LoadedScenes = new List<string>();

        /// <summary>A new, empty world: every object goes, the clock, input and ad service are
        /// reset, the save folder and the Random seed are set.</summary>
        public static void Reset(string persistentDataPath, int seed = 0)
        {
            foreach (GameObject go in objects) Kill(go);
            objects.Clear();
            components.Clear();
            pendingDestroy.Clear();
            coroutines.Clear();
            invokes.Clear();
            Exceptions.Clear();
            Logs.Clear();
            LoadedScenes.Clear();
            SceneLoader = null;
            building = false;
            activeScene = "";
            pendingScene = null;
            frame = 0;
            fixedTime = 0;
            Time.time = 0;
            Time.deltaTime = 0;
            Input.Clear();
            Screen.width = 1080;
            Screen.height = 1920;
            Application.persistentDataPath = persistentDataPath;
            Random.InitState(seed);
            Resources.cache.Clear();
            Together.TGSDK.Reset();
        }

        /// <summary>Opens a scene now: the old scene's objects go (but DontDestroyOnLoad ones),
        /// SceneLoader (or <paramref name="build"/>) builds the new ones, then their Awake runs.</summary>
        public static void OpenScene(string name, Action build = null)
        {
            foreach (GameObject go in objects.ToList())
            {
                // The old scene's objects are only flagged as destroyed. Their OnDisable and
                // OnDestroy never run, whereas Unity calls them when it unloads a scene.
                if (!go.destroyed && go.transform.parent is null && !go.keepOnLoad && !go.isPrefab) Kill(go);
            }
            objects.RemoveAll(o => o.destroyed);
            components.RemoveAll(c => c.destroyed);
            activeScene = name;
            LoadedScenes.Add(name);
            Build(build ?? (() => SceneLoader?.Invoke(name)));
        }

        /// <summary>Creates objects as a scene does: fields are wired first, then each new
        /// active component's Awake runs, in the order they were created.</summary>
        public static void Build(Action build)
        {
            int first = components.Count;
            bool was = building;
            building = true;
            try { build(); }
            finally { building = was; }
            if (!building)
            {
                foreach (Component c in components.Skip(first).ToList())
                {
                    if (c.gameObject.inScene && c.gameObject.activeInHierarchy) Awake(c);
                }
            }
        }

        /// <summary>A prefab asset: outside the scene, never updated nor found; Instantiate
        /// clones it.</summary>
        public static GameObject Prefab(string name, params Type[] componentTypes)
        {
            GameObject go = new GameObject(name) { isPrefab = true };
            foreach (Type t in componentTypes) go.AddComponent(t);
            return go;
        }

        /// <summary>A tap (left mouse button down) at a screen position, seen in the next frame.</summary>
        public static void Tap(Vector3 screenPosition)
        {
            Input.mousePosition = screenPosition;
            Input.mouseDown = true;
        }

        /// <summary>A tap on whatever lies at a world position; the stand-in camera looks straight
        /// down, so screen (x, y) is world (x, z).</summary>
        public static void TapWorld(Vector3 worldPosition) => Tap(new Vector3(worldPosition.x, worldPosition.z, 0));

        /// <summary>A key pressed, seen in the next frame.</summary>
        public static void PressKey(KeyCode key) => Input.keysDown.Add(key);

        /// <summary>One frame: Start, FixedUpdate, Update, coroutines, invokes, LateUpdate, then
        /// the frame's destroys and scene load.</summary>
        public static void Step(float deltaTime = 0.02f)
        {
            frame++;
            Time.deltaTime = deltaTime;
            Time.time += deltaTime;
            foreach (MonoBehaviour b in Live())
            {
                if (b.awoken && !b.started && b.isActiveAndEnabled)
                {
                    b.started = true;
                    Call(b, "Start");
                }
            }
            fixedTime += deltaTime;
            while (fixedTime >= FixedDeltaTime - 1e-5f)
            {
                fixedTime -= FixedDeltaTime;
                foreach (MonoBehaviour b in Live()) if (b.started && b.isActiveAndEnabled) Call(b, "FixedUpdate");
            }
            foreach (MonoBehaviour b in Live()) if (b.started && b.isActiveAndEnabled) Call(b, "Update");
            foreach (Coroutine co in coroutines.ToList())
            {
                if (co.done || co.resumeFrame >= frame || co.resumeAt > Time.time + 1e-5f) continue;
                Advance(co);
            }
            coroutines.RemoveAll(c => c.done);
            foreach (PendingInvoke inv in invokes.Where(i => i.at <= Time.time + 1e-5f).ToList())
            {
                invokes.Remove(inv);
                if (inv.owner.destroyed) continue;
                Guard(() => inv.method.Invoke(inv.owner, null));
            }
            foreach (MonoBehaviour b in Live()) if (b.started && b.isActiveAndEnabled) Call(b, "LateUpdate");
            EndOfFrame();
            Input.Clear();
        }

        /// <summary>Steps frames for the given seconds of game time.</summary>
        public static void Run(float seconds, float deltaTime = 0.02f)
        {
            for (float t = 0; t < seconds - 1e-5f; t += deltaTime) Step(deltaTime);
        }

        /// <summary>Runs an action as Unity runs a handler: an exception is logged.</summary>
        public static void Guard(Action action)
        {
            try { action(); }
            catch (TargetInvocationException e) { Log(e.InnerException); }
            catch (Exception e) { Log(e); }
        }

        private static void Log(Exception e)
        {
            Exceptions.Add(e);
            Logs.Add(e.ToString());
        }

        private static IEnumerable<MonoBehaviour> Live() =>
            components.OfType<MonoBehaviour>().Where(b => !b.destroyed && b.gameObject.inScene).ToList();

        private static void EndOfFrame()
        {
            foreach (Object o in pendingDestroy.ToList())
            {
                if (o.destroyed) continue;
                // A destroyed object or component is only flagged and unlinked here. No OnDisable
                // or OnDestroy is called on it, unlike Unity, which calls them before the object
                // goes.
                if (o is GameObject go)
                {
                    go.transform.parent?.children.Remove(go.transform);
                    Kill(go);
                }
                else if (o is Component c)
                {
                    c.gameObject.components.Remove(c);
                    c.destroyed = true;
                }
            }
            pendingDestroy.Clear();
            objects.RemoveAll(o => o.destroyed);
            components.RemoveAll(c => c.destroyed);
            if (pendingScene != null)
            {
                string name = pendingScene;
                pendingScene = null;
                OpenScene(name);
            }
        }

        private static void Kill(GameObject go)
        {
            go.destroyed = true;
            foreach (Component c in go.components) c.destroyed = true;
            foreach (Transform child in go.transform.children) Kill(child.gameObject);
            coroutines.RemoveAll(co => co.owner.destroyed);
        }

        private static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        internal static MethodInfo FindMethod(Type type, string name)
        {
            if (methods.TryGetValue((type, name), out MethodInfo m)) return m;
            for (Type t = type; t != null && m == null; t = t.BaseType)
            {
                m = t.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
            }
            return methods[(type, name)] = m;
        }

        private static void Call(MonoBehaviour b, string method)
        {
            MethodInfo m = FindMethod(b.GetType(), method);
            if (m == null) return;
            Guard(() => m.Invoke(b, null));
        }

        internal static void Awake(Component c)
        {
            if (c is MonoBehaviour b && !b.awoken)
            {
                b.awoken = true;
                Call(b, "Awake");
            }
        }

        internal static void AwakeTree(GameObject go)
        {
            if (building || !go.inScene || !go.activeInHierarchy) return;
            foreach (Component c in go.components.ToList()) Awake(c);
            foreach (Transform child in go.transform.children.ToList()) AwakeTree(child.gameObject);
        }

        internal static void StopCoroutinesIn(GameObject go)
        {
            foreach (Coroutine co in coroutines)
            {
                if (co.owner.gameObject == go || IsUnder(co.owner.transform, go.transform)) co.done = true;
            }
        }

        private static bool IsUnder(Transform t, Transform root)
        {
            for (; t != null; t = t.parent) if (t == root) return true;
            return false;
        }

        // Runs at once up to the first yield.
        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            Coroutine co = new Coroutine { owner = owner, routine = routine };
            Advance(co);
            if (!co.done) coroutines.Add(co);
            return co;
        }

        // A yielded WaitForSeconds waits that long; anything else (null, 0) waits a frame.
        private static void Advance(Coroutine co)
        {
            bool more;
            try { more = co.routine.MoveNext(); }
            catch (Exception e)
            {
                Log(e);
                more = false;
            }
            co.done = !more;
            // Only WaitForSeconds delays resumption. A yielded nested Coroutine, WaitForEndOfFrame
            // or WaitUntil resumes after one frame here, whereas Unity waits for the nested
            // coroutine to finish, for the frame's end or for the condition to hold.
            co.resumeAt = more && co.routine.Current is WaitForSeconds w ? Time.time + w.seconds : 0;
            co.resumeFrame = frame;
        }

        // Instantiate: the whole hierarchy with its components; public fields are copied,
        // references into the copied hierarchy point at the copies.
        internal static GameObject Clone(GameObject original, Vector3 position, Quaternion rotation)
        {
            Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            List<(Component, Component)> pairs = new List<(Component, Component)>();
            GameObject clone = CloneTree(original, null, map, pairs);
            clone.name = original.name + "(Clone)";
            clone.transform.position = position;
            clone.transform.rotation = rotation;
            foreach ((Component from, Component to) in pairs) CopyFields(from, to, map);
            if (!building) AwakeTree(clone);
            return clone;
        }

        private static GameObject CloneTree(GameObject original, Transform parent, Dictionary<Object, Object> map, List<(Component, Component)> pairs)
        {
            GameObject go = new GameObject(original.name) { active = original.active };
            map[original] = go;
            map[original.transform] = go.transform;
            if (parent != null) go.transform.parent = parent;
            go.transform.localPosition = original.transform.localPosition;
            go.transform.localScale = original.transform.localScale;
            go.transform.rotation = original.transform.rotation;
            ((RectTransform)go.transform).sizeDelta = ((RectTransform)original.transform).sizeDelta;
            ((RectTransform)go.transform).anchoredPosition = ((RectTransform)original.transform).anchoredPosition;
            foreach (Component c in original.components)
            {
                if (c is Transform || c.destroyed) continue;
                Component copy = (Component)Activator.CreateInstance(c.GetType());
                copy.Attach(go);
                go.components.Add(copy);
                components.Add(copy);
                map[c] = copy;
                pairs.Add((c, copy));
            }
            foreach (Transform child in original.transform.children) CloneTree(child.gameObject, go.transform, map, pairs);
            return go;
        }

        private static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
        {
            if (from is Behaviour fb) ((Behaviour)to).enabled = fb.enabled;
            for (Type t = from.GetType(); t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsDefined(typeof(NonSerializedAttribute), false)) continue;
                    bool stand = t.Assembly == typeof(Host).Assembly;
                    // Private fields of game classes are never copied, even when marked
                    // [SerializeField]. Unity's Instantiate copies those fields.
                    if (!stand && !f.IsPublic) continue;
                    f.SetValue(to, CopyValue(f.GetValue(from), map));
                }
            }
        }

        private static object CopyValue(object value, Dictionary<Object, Object> map)
        {
            switch (value)
            {
                case Object o:
                    return map.TryGetValue(o, out Object mapped) ? mapped : o;
                case Array array:
                    Array copy = (Array)array.Clone();
                    for (int i = 0; i < copy.Length; i++) copy.SetValue(CopyValue(copy.GetValue(i), map), i);
                    return copy;
                case IList list when value.GetType().IsGenericType:
                    IList listCopy = (IList)Activator.CreateInstance(value.GetType());
                    foreach (object item in list) listCopy.Add(CopyValue(item, map));
                    return listCopy;
                // A field holding a plain class object (not a Unity Object, array or generic list)
                // is shared with the original here. Unity instead gives the clone its own copy of
                // a [Serializable] class.
                default:
                    return value;
            }
        }
    }
}
