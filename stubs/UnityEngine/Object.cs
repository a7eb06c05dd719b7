// Stand-in for the Unity engine (UnityEngine.Object, GameObject, Component): a plain object
// hierarchy, not the engine. Only the members that the game's scripts and the host's part call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;

        public virtual string name { get; set; }

        // A destroyed object compares equal to null, as in Unity.
        public static bool operator ==(Object a, Object b)
        {
            bool aNull = a is null || a.destroyed;
            bool bNull = b is null || b.destroyed;
            if (aNull || bNull) return aNull && bNull;
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) => !(a == b);

        public override bool Equals(object other) => other is Object o ? this == o : other == null && destroyed;

        public override int GetHashCode() => base.GetHashCode();

        // Deferred to the end of the frame.
        public static void Destroy(Object obj)
        {
            if (!(obj is null)) Host.pendingDestroy.Add(obj);
        }

        public static void DontDestroyOnLoad(Object target)
        {
            // A Component passed here is ignored, unlike Unity, which keeps that component's
            // GameObject across loads.
            GameObject go = target as GameObject;
            if (go != null) go.transform.root.gameObject.keepOnLoad = true;
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            foreach (Component c in Host.components)
            {
                if (c is T t && !c.destroyed && c.gameObject.inScene && c.gameObject.activeInHierarchy) return t;
            }
            return null;
        }

        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation) => Host.Clone(original, position, rotation);
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool active = true;
        internal bool keepOnLoad;
        internal bool isPrefab;

        public Transform transform { get; }

        public GameObject() : this("New Game Object") { }

        public GameObject(string name)
        {
            this.name = name;
            // Every GameObject gets a RectTransform here, unlike Unity, where only UI objects have
            // one.
            transform = new RectTransform();
            transform.Attach(this);
            components.Add(transform);
            Host.objects.Add(this);
        }

        public GameObject gameObject => this;

        public bool activeSelf => active;

        public bool activeInHierarchy => active && (transform.parent is null || transform.parent.gameObject.activeInHierarchy);

        // In the scene: not destroyed and not (under) a prefab asset.
        internal bool inScene => !destroyed && !transform.root.gameObject.isPrefab;

        public void SetActive(bool value)
        {
            bool was = activeInHierarchy;
            active = value;
            if (!was && activeInHierarchy) Host.AwakeTree(this);
            if (was && !activeInHierarchy) Host.StopCoroutinesIn(this);
        }

        public T GetComponent<T>() => (T)(object)GetComponent(typeof(T));

        public Component GetComponent(Type type)
        {
            foreach (Component c in components)
            {
                if (!c.destroyed && type.IsInstanceOfType(c)) return c;
            }
            return null;
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        public Component AddComponent(Type type)
        {
            Component c = (Component)Activator.CreateInstance(type);
            c.Attach(this);
            components.Add(c);
            Host.components.Add(c);
            if (!Host.building && inScene && activeInHierarchy) Host.Awake(c);
            return c;
        }

        // A path ("A/B/C") is followed from a root object; only active objects are found.
        public static GameObject Find(string name)
        {
            string[] parts = name.Trim('/').Split('/');
            foreach (GameObject go in Host.objects)
            {
                if (go.destroyed || !go.inScene || !go.activeInHierarchy || go.name != parts[0]) continue;
                if (parts.Length > 1 && go.transform.parent != null) continue;
                Transform t = go.transform;
                for (int i = 1; i < parts.Length && t != null; i++)
                {
                    t = t.FindChild(parts[i]);
                    if (t != null && !t.gameObject.activeSelf) t = null;
                }
                if (t != null) return t.gameObject;
            }
            return null;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; private set; }

        public Transform transform => gameObject.transform;

        // A component's name is its GameObject's.
        public override string name
        {
            get => gameObject.name;
            set => gameObject.name = value;
        }

        internal void Attach(GameObject owner)
        {
            gameObject = owner;
        }

        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class Behaviour : Component
    {
        /// <summary>
        /// This is a plain flag, so setting it calls no OnEnable or OnDisable, unlike Unity.
        /// </summary>
        public bool enabled { get; set; } = true;

        public bool isActiveAndEnabled => enabled && gameObject.activeInHierarchy;
    }

    public class MonoBehaviour : Behaviour
    {
        [NonSerialized] internal bool awoken;
        [NonSerialized] internal bool started;

        public Coroutine StartCoroutine(IEnumerator routine) => Host.StartCoroutine(this, routine);

        // Calls the named method (public or not) after the delay, in game time.
        public void Invoke(string methodName, float time)
        {
            MethodInfo m = Host.FindMethod(GetType(), methodName);
            Host.invokes.Add(new Host.PendingInvoke { owner = this, method = m, at = Time.time + time });
        }
    }

    public sealed class Coroutine
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal float resumeAt;
        internal int resumeFrame;
        internal bool done;
    }

    public sealed class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class HideInInspector : Attribute { }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class RangeAttribute : Attribute
    {
        /// <summary>
        /// The bounds are dropped, unlike Unity's attribute, which keeps them as min and max.
        /// </summary>
        public RangeAttribute(float min, float max) { }
    }
}
