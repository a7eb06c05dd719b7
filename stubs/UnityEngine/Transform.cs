// Stand-in for Unity's Transform and RectTransform: a parent, ordered children, a position kept
// relative to the parent (rotation and scale do not move children), a scale and a rotation.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component
    {
        private Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();
        internal Vector3 localPosition = Vector3.zero;

        public Vector3 localScale { get; set; } = Vector3.one;

        /// <summary>
        /// The rotation is held as set and never combined with the parent's, unlike Unity, where
        /// rotation is in world space.
        /// </summary>
        public Quaternion rotation { get; set; } = Quaternion.identity;

        public Vector3 position
        {
            get => parentTransform is null ? localPosition : parentTransform.position + localPosition;
            set => localPosition = parentTransform is null ? value : value - parentTransform.position;
        }

        internal Vector3 lossyScale
        {
            get
            {
                Vector3 s = parentTransform is null ? Vector3.one : parentTransform.lossyScale;
                return new Vector3(s.x * localScale.x, s.y * localScale.y, s.z * localScale.z);
            }
        }

        public Transform root => parentTransform is null ? this : parentTransform.root;

        // Setting the parent keeps the world position and makes this the last child.
        public Transform parent
        {
            get => parentTransform;
            set
            {
                Vector3 world = position;
                bool wasActive = gameObject.activeInHierarchy;
                parentTransform?.children.Remove(this);
                parentTransform = value;
                value?.children.Add(this);
                position = world;
                if (!wasActive && gameObject.activeInHierarchy) Host.AwakeTree(gameObject);
                if (wasActive && !gameObject.activeInHierarchy) Host.StopCoroutinesIn(gameObject);
            }
        }

        public int childCount => children.Count;

        public Transform GetChild(int index) => children[index];

        // Children, active or not; a path "a/b" goes down level by level.
        public Transform Find(string n)
        {
            Transform t = this;
            foreach (string part in n.Split('/'))
            {
                t = t.FindChild(part);
                if (t is null) return null;
            }
            return t;
        }

        internal Transform FindChild(string n)
        {
            foreach (Transform c in children)
            {
                if (c.gameObject.name == n) return c;
            }
            return null;
        }

        public void SetSiblingIndex(int index)
        {
            if (parentTransform is null) return;
            List<Transform> list = parentTransform.children;
            list.Remove(this);
            list.Insert(System.Math.Min(System.Math.Max(index, 0), list.Count), this);
        }

        public void Rotate(Vector3 eulers)
        {
            rotation = rotation * Quaternion.Euler(eulers.x, eulers.y, eulers.z);
        }
    }

    public class RectTransform : Transform
    {
        public Vector2 sizeDelta { get; set; }

        /// <summary>
        /// Both values are only stored and neither moves position, unlike Unity, where
        /// anchoredPosition moves the RectTransform.
        /// </summary>
        public Vector2 anchoredPosition { get; set; }
    }
}
