// Stand-in for Unity's built-in components and assets (camera, physics, animation, audio,
// materials, resources). Nothing is drawn or heard: each keeps its state for the code to read.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public struct Ray
    {
        public Vector3 origin;
        public Vector3 direction;

        public Ray(Vector3 origin, Vector3 direction)
        {
            this.origin = origin;
            this.direction = direction;
        }
    }

    public struct RaycastHit
    {
        public Collider collider { get; internal set; }

        public Transform transform => collider?.transform;
    }

    public class Camera : Behaviour
    {
        public float fieldOfView { get; set; } = 60;

        // The stand-in camera looks straight down (-y): screen (x, y) is world (x, z).
        public Ray ScreenPointToRay(Vector3 pos) => new Ray(new Vector3(pos.x, 1000, pos.y), new Vector3(0, -1, 0));
    }

    public class Collider : Component
    {
        public bool enabled { get; set; } = true;
    }

    public class BoxCollider : Collider { }

    public static class Physics
    {
        // The nearest enabled box collider (a unit cube, scaled) of an active object that the ray crosses.
        public static bool Raycast(Ray ray, out RaycastHit hitInfo)
        {
            hitInfo = default;
            float best = float.MaxValue;
            foreach (Component c in Host.components)
            {
                if (!(c is BoxCollider box) || c.destroyed || !box.enabled || !c.gameObject.inScene || !c.gameObject.activeInHierarchy) continue;
                Vector3 s = c.transform.lossyScale;
                Vector3 mid = c.transform.position;
                // Only axis-aligned boxes are tested because the transform's rotation is ignored,
                // unlike Unity, where a box collider turns with its object.
                Vector3 half = new Vector3(Math.Abs(s.x) / 2, Math.Abs(s.y) / 2, Math.Abs(s.z) / 2);
                if (Hit(ray, mid - half, mid + half, out float distance) && distance < best)
                {
                    best = distance;
                    hitInfo.collider = box;
                }
            }
            return hitInfo.collider != null;
        }

        private static bool Hit(Ray ray, Vector3 min, Vector3 max, out float distance)
        {
            float near = 0, far = float.MaxValue;
            float[] o = { ray.origin.x, ray.origin.y, ray.origin.z }, d = { ray.direction.x, ray.direction.y, ray.direction.z };
            float[] lo = { min.x, min.y, min.z }, hi = { max.x, max.y, max.z };
            for (int i = 0; i < 3; i++)
            {
                if (Math.Abs(d[i]) < 1e-9f)
                {
                    if (o[i] < lo[i] || o[i] > hi[i]) { distance = 0; return false; }
                    continue;
                }
                float t1 = (lo[i] - o[i]) / d[i], t2 = (hi[i] - o[i]) / d[i];
                near = Math.Max(near, Math.Min(t1, t2));
                far = Math.Min(far, Math.Max(t1, t2));
            }
            distance = near;
            return near <= far;
        }
    }

    public class AnimationClip : Object
    {
        /// <summary>The clip's length in seconds (set by the host, as the asset would).</summary>
        public float length { get; set; } = 1;
    }

    public class Animation : Behaviour
    {
        private readonly Dictionary<string, AnimationClip> clips = new Dictionary<string, AnimationClip>();

        /// <summary>What was played, in order (the host reads it).</summary>
        public readonly List<string> played = new List<string>();

        /// <summary>
        /// This always returns true, while Unity returns false when there is no default clip to
        /// play.
        /// </summary>
        public bool Play()
        {
            played.Add("");
            return true;
        }

        public bool Play(string animation)
        {
            played.Add(animation);
            return clips.ContainsKey(animation);
        }

        public void AddClip(AnimationClip clip, string newName) => clips[newName] = clip;

        public AnimationClip GetClip(string name) => clips.TryGetValue(name, out AnimationClip clip) ? clip : null;
    }

    public class Animator : Behaviour { }

    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        public AudioClip clip { get; set; }

        public bool isPlaying { get; private set; }

        /// <summary>The clips played once, in order (the host reads them).</summary>
        public readonly List<AudioClip> oneShots = new List<AudioClip>();

        /// <summary>
        /// isPlaying stays true until Pause, even with no clip, unlike Unity, where it turns false
        /// when a clip ends.
        /// </summary>
        public void Play() => isPlaying = true;

        public void Pause() => isPlaying = false;

        public void PlayOneShot(AudioClip clip) => oneShots.Add(clip);

        public void PlayOneShot(AudioClip clip, float volumeScale) => oneShots.Add(clip);
    }

    public class Sprite : Object { }

    public class Shader : Object
    {
        /// <summary>
        /// This always gives a new shader, even for an unknown name, unlike Unity, which returns
        /// null.
        /// </summary>
        public static Shader Find(string name) => new Shader { name = name };
    }

    public class Material : Object
    {
        private readonly Dictionary<string, float> floats = new Dictionary<string, float>();

        public Material(Shader shader)
        {
            name = shader?.name;
        }

        public float GetFloat(string name) => floats.TryGetValue(name, out float v) ? v : 0;

        public void SetFloat(string name, float value) => floats[name] = value;
    }

    public class RenderTexture : Object { }

    public static class Graphics
    {
        /// <summary>
        /// Both overloads do nothing and leave dest as it was, unlike Unity, which copies source
        /// into it.
        /// </summary>
        public static void Blit(RenderTexture source, RenderTexture dest) { }

        public static void Blit(RenderTexture source, RenderTexture dest, Material mat) { }
    }

    public static class Resources
    {
        internal static readonly Dictionary<string, Object> cache = new Dictionary<string, Object>();

        // Loads a Sprite or an AudioClip named after a file under Resources/ beside the program.
        public static T Load<T>(string path) where T : Object
        {
            if (cache.TryGetValue(typeof(T).Name + ":" + path, out Object asset)) return asset as T;
            string dir = Path.Combine(AppContext.BaseDirectory, "Resources", Path.GetDirectoryName(path) ?? "");
            string file = Path.GetFileName(path);
            if (!Directory.Exists(dir) || Directory.GetFiles(dir, file + ".*").Length == 0) return null;
            T loaded = Activator.CreateInstance<T>();
            loaded.name = file;
            cache[typeof(T).Name + ":" + path] = loaded;
            return loaded;
        }
    }
}
