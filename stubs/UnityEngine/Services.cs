// Stand-in for Unity's engine services that the scripts call (Time, Random, Input, KeyCode, PlayerPrefs,
// Resources, Application, Physics): each does its real work, or hands on to what the host set in Host.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class Time
    {
        public static float timeScale = 1;
        public static float deltaTime => Engine.Step * timeScale;
        public static float time => (float)Engine.time;
    }

    public static class Random
    {
        static System.Random generator = new System.Random();
        static int currentSeed;

        public static int seed
        {
            get => currentSeed;
            set { currentSeed = value; generator = new System.Random(value); }
        }

        public static int Range(int min, int max) => max <= min ? min : generator.Next(min, max);
        /// <summary>
        /// The result is always below max here, unlike Unity, whose float Range can return max
        /// itself.
        /// </summary>
        public static float Range(float min, float max) => min + (float)generator.NextDouble() * (max - min);
    }

    public enum KeyCode
    {
        None = 0, BackQuote = 96, Escape = 27, Space = 32, Return = 13,
        Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
        A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
    }

    // True for the one frame that the host presses.
    public static class Input
    {
        internal static KeyCode? key;
        internal static bool touched;
        public static Vector3 mousePosition;

        public static bool GetKeyDown(KeyCode k) => key == k;
        /// <summary>
        /// Only button 0 ever reports a press; right and middle buttons always give false here,
        /// unlike Unity.
        /// </summary>
        public static bool GetMouseButtonDown(int button) => button == 0 && touched;
    }

    // Kept in a plain key=value text file whose path the host sets, so progress lasts between runs.
    public static class PlayerPrefs
    {
        internal static string path;
        static readonly Dictionary<string, int> values = new Dictionary<string, int>();
        static bool dirty;

        internal static void Open(string file)
        {
            path = file;
            values.Clear();
            if (file != null && File.Exists(file))
                foreach (string line in File.ReadAllLines(file).Where(l => l.Contains('=')))
                    values[line.Substring(0, line.IndexOf('='))] = int.Parse(line.Substring(line.IndexOf('=') + 1));
        }

        internal static void Flush()
        {
            if (!dirty || path == null) return;
            dirty = false;
            File.WriteAllLines(path, values.Select(p => p.Key + "=" + p.Value));
        }

        public static int GetInt(string key) => values.TryGetValue(key, out int v) ? v : 0;

        public static void SetInt(string key, int value)
        {
            values[key] = value;
            dirty = true;
        }

        public static void DeleteAll()
        {
            values.Clear();
            dirty = true;
        }
    }

    public static class Resources
    {
        public static Object Load(string path) => Host.ResourceLoader?.Invoke(path);
    }

    public static class Application
    {
        public static void LoadLevel(int index) => Engine.pendingLevel = index;

        public static void Quit()
        {
            PlayerPrefs.Flush();
            Host.QuitHandler?.Invoke();
        }
    }

    public struct RaycastHit
    {
        public Collider collider;
        public float distance;
        public Transform transform => collider?.transform;
    }

    // Box colliders on active objects: rays and the trigger messages of new overlaps.
    public static class Physics
    {
        struct Box
        {
            public Vector3 min, max;
            public Collider collider;
        }

        /// <summary>
        /// Only BoxColliders are seen, each as an axis-aligned box, unlike Unity, which also tests
        /// sphere, capsule and mesh colliders and keeps a box's rotation.
        /// </summary>
        static Box Bounds(BoxCollider c)
        {
            Transform t = c.transform;
            Vector3 s = t.localScale, centre = t.position + t.rotation * new Vector3(c.center.x * s.x, c.center.y * s.y, c.center.z * s.z);
            Vector3 half = t.rotation * new Vector3(c.size.x * s.x, c.size.y * s.y, c.size.z * s.z) / 2;
            half = new Vector3(Math.Abs(half.x), Math.Abs(half.y), Math.Abs(half.z));
            return new Box { min = centre - half, max = centre + half, collider = c };
        }

        static List<Box> Boxes() => Engine.objects.ToList()
            .Where(g => g.ownActive && !g.destroyed)
            .SelectMany(g => g.components.OfType<BoxCollider>())
            .Where(c => c.enabled && !c.destroyed)
            .Select(Bounds).ToList();

        static bool Inside(Vector3 p, Box b) =>
            p.x > b.min.x && p.x < b.max.x && p.y > b.min.y && p.y < b.max.y && p.z > b.min.z && p.z < b.max.z;

        // Where the ray enters the box, or infinity.
        static float Entry(Vector3 o, Vector3 d, Box b)
        {
            float near = 0, far = float.MaxValue;
            float[] oo = { o.x, o.y, o.z }, dd = { d.x, d.y, d.z }, lo = { b.min.x, b.min.y, b.min.z }, hi = { b.max.x, b.max.y, b.max.z };
            for (int i = 0; i < 3; i++)
            {
                if (Math.Abs(dd[i]) < 1e-9)
                {
                    if (oo[i] < lo[i] || oo[i] > hi[i]) return float.PositiveInfinity;
                    continue;
                }
                float a = (lo[i] - oo[i]) / dd[i], z = (hi[i] - oo[i]) / dd[i];
                near = Math.Max(near, Math.Min(a, z));
                far = Math.Min(far, Math.Max(a, z));
            }
            return near <= far ? near : float.PositiveInfinity;
        }

        public static bool Raycast(Ray ray, out RaycastHit hit, float distance) =>
            Raycast(ray.origin, ray.direction, out hit, distance, ~(1 << 2));

        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit, float distance, int layerMask)
        {
            hit = new RaycastHit { distance = float.PositiveInfinity };
            Vector3 d = direction / direction.magnitude;
            foreach (Box b in Boxes())
            {
                if ((layerMask & (1 << b.collider.gameObject.layer)) == 0 || Inside(origin, b)) continue;
                float at = Entry(origin, d, b);
                if (at <= distance && at < hit.distance) hit = new RaycastHit { collider = b.collider, distance = at };
            }
            return hit.collider != null;
        }

        static bool Overlap(Box a, Box b) =>
            a.min.x < b.max.x && b.min.x < a.max.x && a.min.y < b.max.y && b.min.y < a.max.y && a.min.z < b.max.z && b.min.z < a.max.z;

        // Each frame after Update: pairs that start to overlap get OnTriggerEnter(other) on both sides.
        internal static void Triggers()
        {
            // No isTrigger flag or Rigidbody is checked before a message here, unlike Unity, which
            // needs a trigger collider and a Rigidbody on one side; OnTriggerStay and
            // OnTriggerExit are never sent.
            List<Box> boxes = Boxes();
            bool[] receives = boxes.Select(b => Receives(b.collider.gameObject)).ToArray();
            var now = new HashSet<long>();
            var fresh = new List<(Collider, Collider)>();
            for (int i = 0; i < boxes.Count; i++)
            {
                if (!receives[i]) continue;
                for (int j = 0; j < boxes.Count; j++)
                {
                    Collider a = boxes[i].collider, b = boxes[j].collider;
                    if (i == j || a.gameObject == b.gameObject || (j < i && receives[j]) || !Overlap(boxes[i], boxes[j])) continue;
                    long key = Math.Min(a.id, b.id) * 1000000007L + Math.Max(a.id, b.id);
                    now.Add(key);
                    if (!Engine.overlaps.Contains(key)) fresh.Add((a, b));
                }
            }
            Engine.overlaps = now;
            foreach ((Collider a, Collider b) in fresh)
            {
                Send(a, b);
                Send(b, a);
            }
        }

        static bool Receives(GameObject g) => g.components.OfType<MonoBehaviour>().Any(b => Engine.Has(b, "OnTriggerEnter"));

        static void Send(Collider to, Collider other)
        {
            if (to.destroyed || other.destroyed) return;
            foreach (MonoBehaviour b in to.gameObject.components.OfType<MonoBehaviour>().ToList())
                Engine.Call(b, "OnTriggerEnter", other);
        }
    }
}
