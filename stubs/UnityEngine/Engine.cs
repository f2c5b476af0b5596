// Stand-in for Unity 3's player loop (the engine itself is not rebuilt): it keeps the live objects, runs the
// scripts' messages (Awake, OnEnable, Start, Update, OnTriggerEnter), their coroutines and Instantiate/Destroy,
// one fixed step of game time a frame. Host is the stand-in-only hook through which the host program and the
// tests load a scene, run frames, press keys and touch the screen.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Host
    {
        public static Action<int> SceneBuilder;
        public static Func<string, Object> ResourceLoader;
        public static Action QuitHandler;
        public static int LoadedLevel;
        public static List<string> Sounds = new List<string>();
        public static List<Exception> Errors = new List<Exception>();

        public static string PrefsPath { get => PlayerPrefs.path; set => PlayerPrefs.Open(value); }
        public static List<GameObject> Objects => Engine.objects;

        public static void LoadScene(int n) => Engine.LoadScene(n);
        public static void Frame() => Engine.Frame();

        public static void Run(float seconds)
        {
            for (int i = (int)Math.Round(seconds / Engine.Step); i > 0; i--) Engine.Frame();
        }

        public static void PressKey(KeyCode key)
        {
            Input.key = key;
            Engine.Frame();
        }

        public static void Touch(Vector3 point)
        {
            Input.touched = true;
            Input.mousePosition = point;
            Engine.Frame();
        }

        public static GameObject Prefab(string name)
        {
            var g = new GameObject(name);
            Engine.MakePrefab(g);
            return g;
        }

        public static void Reset()
        {
            foreach (GameObject g in Engine.objects) g.destroyed = true;
            Engine.objects.Clear();
            Engine.coroutines.Clear();
            Engine.doomed.Clear();
            Engine.overlaps.Clear();
            Engine.pendingLevel = null;
            Engine.frame = 0;
            Engine.time = 0;
            Time.timeScale = 1;
            Input.key = null;
            Input.touched = false;
            Sounds.Clear();
            Errors.Clear();
        }
    }

    static class Engine
    {
        /// <summary>
        /// Every frame advances game time by exactly this 0.02 s times Time.timeScale, unlike
        /// Unity, where deltaTime is the measured length of the last frame.
        /// </summary>
        internal const float Step = 0.02f;
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<(Object obj, double at)> doomed = new List<(Object, double)>();
        internal static HashSet<long> overlaps = new HashSet<long>();
        internal static int? pendingLevel;
        internal static int frame;
        internal static double time;
        static List<GameObject> building;
        static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();

        internal static void Register(GameObject g)
        {
            objects.Add(g);
            building?.Add(g);
        }

        internal static void MakePrefab(GameObject g)
        {
            g.live = false;
            objects.Remove(g);
            foreach (Transform child in g.transform.children) MakePrefab(child.gameObject);
        }

        // Messages are found by name on the runtime type, any visibility.
        static MethodInfo Find(Type type, string name, int args)
        {
            if (methods.TryGetValue((type, name, args), out MethodInfo found)) return found;
            for (Type t = type; found == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                found = t.GetMethods(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(m => m.Name == name && m.GetParameters().Length == args);
            return methods[(type, name, args)] = found;
        }

        internal static bool Has(MonoBehaviour b, string name) => Find(b.GetType(), name, 1) != null || Find(b.GetType(), name, 0) != null;

        internal static void Call(MonoBehaviour b, string name, object arg = null)
        {
            MethodInfo m = Find(b.GetType(), name, 1);
            object[] args = { arg };
            if (m == null || (arg == null && Find(b.GetType(), name, 0) != null))
            {
                m = Find(b.GetType(), name, 0);
                args = null;
            }
            if (m == null) return;
            try
            {
                if (m.Invoke(b, args) is IEnumerator routine) StartCoroutine(b, routine);
            }
            catch (TargetInvocationException e)
            {
                Error(e.InnerException);
            }
        }

        static void Error(Exception e)
        {
            Host.Errors.Add(e);
            Console.Error.WriteLine("Exception: " + e);
        }

        internal static void Played(AudioClip clip)
        {
            if (clip != null) Host.Sounds.Add(clip.name);
        }

        // Awake once, then OnEnable, for the behaviours of an object that is live and active.
        static void Wake(GameObject g)
        {
            if (!g.live || !g.ownActive || g.destroyed) return;
            foreach (MonoBehaviour b in g.components.OfType<MonoBehaviour>().ToList()) Wake(b);
        }

        static void Wake(MonoBehaviour b)
        {
            if (!b.awoken)
            {
                b.awoken = true;
                Call(b, "Awake");
            }
            if (b.enabled) Call(b, "OnEnable");
        }

        internal static void Added(Component c)
        {
            if (building == null && c is MonoBehaviour b && c.gameObject.live && c.gameObject.ownActive) Wake(b);
        }

        internal static void SetActive(GameObject g, bool value)
        {
            if (g.ownActive == value) return;
            g.ownActive = value;
            if (value && building == null) Wake(g);
            // Deactivating sends no OnDisable here, unlike Unity, which calls OnDisable on the
            // object's enabled behaviours; only its coroutines stop.
            if (!value)
                foreach (Coroutine c in coroutines.Where(c => c.owner.gameObject == g)) c.done = true;
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            var c = new Coroutine { routine = routine, owner = owner };
            coroutines.Add(c);
            Advance(c);
            return c;
        }

        // Runs the coroutine to its next yield and notes what it waits for.
        static void Advance(Coroutine c)
        {
            try
            {
                if (c.routine.MoveNext())
                {
                    c.waitingOn = c.routine.Current;
                    c.yieldFrame = frame;
                    if (c.waitingOn is WaitForSeconds w) c.resumeAt = time + w.seconds;
                    return;
                }
            }
            catch (Exception e)
            {
                Error(e);
            }
            c.done = true;
            // Unity resumes a coroutine that waits on this one as soon as it ends.
            foreach (Coroutine waiter in coroutines.Where(w => !w.done && w.waitingOn == c && !w.owner.destroyed).ToList())
                Advance(waiter);
        }

        static bool Ready(Coroutine c) => c.waitingOn switch
        {
            Coroutine other => other.done,
            WaitForSeconds _ => frame > c.yieldFrame && time >= c.resumeAt - 1e-6,
            _ => frame > c.yieldFrame,
        };

        internal static Object Instantiate(Object original, Vector3? position, Quaternion? rotation)
        {
            if (original == null) throw new ArgumentException("The thing you want to instantiate is null.");
            GameObject source = original as GameObject ?? (original as Component)?.gameObject;
            if (source == null) return Copy(original, new Dictionary<Object, Object>());
            var map = new Dictionary<Object, Object>();
            var made = new List<GameObject>();
            List<GameObject> outer = building;
            building = made;
            GameObject copy = Clone(source, null, map);
            foreach (var pair in map.Where(p => p.Key is Component && !(p.Key is Transform)).ToList())
                CopyFields(pair.Key, pair.Value, map);
            copy.name = source.name + "(Clone)";
            if (position.HasValue) copy.transform.position = position.Value;
            if (rotation.HasValue) copy.transform.rotation = rotation.Value;
            building = outer;
            if (outer != null) outer.AddRange(made);
            else foreach (GameObject g in made) Wake(g);
            return map[original];
        }

        static GameObject Clone(GameObject source, Transform parent, Dictionary<Object, Object> map)
        {
            var copy = new GameObject(source.name) { tag = source.tag, layer = source.layer };
            copy.ownActive = source.ownActive;
            map[source] = copy;
            map[source.transform] = copy.transform;
            copy.transform.parent = parent;
            copy.transform.position = source.transform.position;
            copy.transform.rotation = source.transform.rotation;
            copy.transform.localScale = source.transform.localScale;
            foreach (Component c in source.components.Where(c => !(c is Transform)))
                map[c] = copy.Attach((Component)Activator.CreateInstance(c.GetType()));
            foreach (Transform child in source.transform.children) Clone(child.gameObject, copy.transform, map);
            return copy;
        }

        // Unity copies a script's public (serialized) fields and the built-in components' state; references into
        // the copied hierarchy point to the copies.
        static void CopyFields(Object from, Object to, Dictionary<Object, Object> map)
        {
            bool builtIn = from.GetType().Assembly == typeof(Engine).Assembly;
            for (Type t = from.GetType(); t != typeof(Component) && t != typeof(Object); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly))
                {
                    // A script's private fields are never copied, even with SerializeField, unlike
                    // Unity, which copies serialized private fields; every public field is copied,
                    // including ones Unity would not serialize.
                    if (!builtIn && !f.IsPublic) continue;
                    object value = f.GetValue(from);
                    f.SetValue(to, builtIn && value is Material m ? Copy(m, map) : Repoint(value, map));
                }
        }

        static object Repoint(object value, Dictionary<Object, Object> map)
        {
            if (value is Object o) return map.TryGetValue(o, out Object copy) ? copy : o;
            // Arrays of value types and lists are handed back as the same object, so the clone
            // shares them with the original, unlike Unity, which gives the clone its own
            // serialized copy.
            if (value is Array a && !a.GetType().GetElementType().IsValueType)
            {
                var copy = (Array)a.Clone();
                for (int i = 0; i < a.Length; i++) copy.SetValue(Repoint(a.GetValue(i), map), i);
                return copy;
            }
            return value;
        }

        static Object Copy(Object o, Dictionary<Object, Object> map)
        {
            var copy = (Object)Activator.CreateInstance(o.GetType());
            copy.name = o.name;
            CopyFields(o, copy, map);
            return copy;
        }

        internal static void Destroy(Object obj, float t)
        {
            if (obj != null) doomed.Add((obj, time + t));
        }

        static void Kill(Object obj)
        {
            // No OnDisable or OnDestroy reaches a destroyed object's behaviours here, unlike
            // Unity.
            if (obj.destroyed) return;
            obj.destroyed = true;
            if (obj is GameObject g)
            {
                objects.Remove(g);
                g.transform.parent = null;
                foreach (Component c in g.components) c.destroyed = true;
                foreach (Transform child in g.transform.children.ToList()) Kill(child.gameObject);
            }
            else if (obj is Component c)
            {
                c.gameObject.components.Remove(c);
            }
        }

        internal static void LoadScene(int n)
        {
            foreach (GameObject g in objects.ToList()) Kill(g);
            coroutines.Clear();
            doomed.Clear();
            overlaps.Clear();
            pendingLevel = null;
            Host.LoadedLevel = n;
            building = new List<GameObject>();
            try
            {
                Host.SceneBuilder?.Invoke(n);
            }
            finally
            {
                List<GameObject> built = building;
                building = null;
                foreach (GameObject g in built) Wake(g);
            }
        }

        /// <summary>
        /// Only the object's own active flag counts, so a behaviour under an inactive parent still
        /// gets Start and Update, unlike Unity, which needs the whole hierarchy active.
        /// </summary>
        static bool Runs(MonoBehaviour b) => b.awoken && b.enabled && !b.destroyed && b.gameObject.ownActive;

        static IEnumerable<MonoBehaviour> Running() =>
            objects.ToList().Where(g => g.ownActive && !g.destroyed)
                .SelectMany(g => g.components.OfType<MonoBehaviour>().ToList()).Where(Runs);

        /// <summary>
        /// Each frame runs only Start, Update, coroutines, delayed destroys and trigger entry;
        /// unlike Unity, there is no FixedUpdate, LateUpdate or OnGUI.
        /// </summary>
        internal static void Frame()
        {
            foreach (MonoBehaviour b in Running().Where(b => !b.started).ToList())
            {
                b.started = true;
                Call(b, "Start");
            }
            foreach (MonoBehaviour b in Running().Where(b => b.started).ToList())
                if (Runs(b)) Call(b, "Update");
            foreach (Coroutine c in coroutines.ToList())
            {
                if (c.owner.destroyed) c.done = true;
                if (!c.done && Ready(c)) Advance(c);
            }
            coroutines.RemoveAll(c => c.done);
            // Destroyed objects go at the end of the frame, before the physics step that the triggers stand for.
            foreach (var d in doomed.Where(d => d.at <= time + 1e-6).ToList())
            {
                doomed.Remove(d);
                Kill(d.obj);
            }
            Physics.Triggers();
            EndOfFrame();
        }

        static void EndOfFrame()
        {
            time += Time.deltaTime;
            frame++;
            Input.key = null;
            Input.touched = false;
            // Changed prefs are written to the file at the end of every frame, unlike Unity, which
            // writes them on quit or on PlayerPrefs.Save.
            PlayerPrefs.Flush();
            if (pendingLevel.HasValue) LoadScene(pendingLevel.Value);
        }
    }
}
