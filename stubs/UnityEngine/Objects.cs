// Stand-in for Unity 3's UnityEngine object model (Object, GameObject, Component, Behaviour, MonoBehaviour,
// Transform and the built-in components): the members that the game's scripts call, doing the real work
// through the frame loop in Engine.cs. Nothing draws and nothing sounds.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        static int nextId;
        internal readonly int id = ++nextId;
        internal bool destroyed;
        string ownName;

        public virtual string name { get => ownName; set => ownName = value; }

        public static bool operator ==(Object a, Object b)
        {
            bool aNull = (object)a == null || a.destroyed, bNull = (object)b == null || b.destroyed;
            return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => o != null;
        /// <summary>
        /// Plain reference equality, so a destroyed object's Equals(null) is false here, while in
        /// Unity it is true, just as == is.
        /// </summary>
        public override bool Equals(object o) => ReferenceEquals(this, o);
        public override int GetHashCode() => id;

        public static Object Instantiate(Object original) => Engine.Instantiate(original, null, null);

        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) =>
            Engine.Instantiate(original, position, rotation);

        public static void Destroy(Object obj) => Engine.Destroy(obj, 0);
        public static void Destroy(Object obj, float t) => Engine.Destroy(obj, t);
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool live = true, ownActive = true;
        int ownLayer;

        public string tag = "Untagged";
        public Transform transform { get; }
        public GameObject gameObject => this;
        public int layer { get => ownLayer; set => ownLayer = value; }

        public GameObject(string name)
        {
            this.name = name;
            transform = (Transform)Attach(new Transform());
            Engine.Register(this);
        }

        // Unity 3: each object's own flag; turning it on wakes the object, turning it off stops its coroutines.
        public bool active { get => ownActive; set => Engine.SetActive(this, value); }

        public void SetActiveRecursively(bool state)
        {
            active = state;
            foreach (Transform child in transform.children.ToList()) child.gameObject.SetActiveRecursively(state);
        }

        /// <summary>
        /// A missing Renderer, Animation or AudioSource is added the first time it is read; Unity 3
        /// returns null for these.
        /// </summary>
        public Renderer renderer => GetComponent<Renderer>() ?? AddComponent<Renderer>();
        public Animation animation => GetComponent<Animation>() ?? AddComponent<Animation>();
        public AudioSource audio => GetComponent<AudioSource>() ?? AddComponent<AudioSource>();
        public Collider collider => GetComponent<Collider>();

        public Component GetComponent(string type) => components.FirstOrDefault(c => c.GetType().Name == type);
        public Component GetComponent(Type type) => components.FirstOrDefault(type.IsInstanceOfType);
        public T GetComponent<T>() where T : Component => (T)GetComponent(typeof(T));

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        public Component AddComponent(Type type)
        {
            Component c = Attach((Component)Activator.CreateInstance(type));
            Engine.Added(c);
            return c;
        }

        internal Component Attach(Component c)
        {
            c.gameObject = this;
            components.Add(c);
            return c;
        }

        // Every behaviour of the object with that method; an IEnumerator one runs as a coroutine.
        public void SendMessage(string methodName, object value)
        {
            foreach (MonoBehaviour b in components.OfType<MonoBehaviour>().ToList())
                Engine.Call(b, methodName, value);
        }

        // Active objects only; "A/b" is the child b of A.
        public static GameObject Find(string name)
        {
            string[] path = name.Split('/');
            foreach (GameObject g in Engine.objects.ToList())
            {
                if (!g.ownActive || g.destroyed || g.name != path[0]) continue;
                Transform t = g.transform;
                for (int i = 1; i < path.Length && t != null; i++)
                    t = t.children.FirstOrDefault(c => c.name == path[i] && c.gameObject.ownActive && !c.destroyed);
                if (t != null) return t.gameObject;
            }
            return null;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public Renderer renderer => gameObject.renderer;
        public Collider collider => gameObject.collider;
        public Animation animation => gameObject.animation;
        public AudioSource audio => gameObject.audio;
        public override string name { get => gameObject.name; set => gameObject.name = value; }
        public string tag { get => gameObject.tag; set => gameObject.tag = value; }
        public bool active { get => gameObject.active; set => gameObject.active = value; }
        public Component GetComponent(string type) => gameObject.GetComponent(type);
        public Component GetComponent(Type type) => gameObject.GetComponent(type);
        public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();
        public void SendMessage(string methodName, object value) => gameObject.SendMessage(methodName, value);
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;

        public Coroutine StartCoroutine(IEnumerator routine) => Engine.StartCoroutine(this, routine);
        public static void print(object message) => Console.WriteLine(message);
    }

    public class YieldInstruction { }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal IEnumerator routine;
        internal MonoBehaviour owner;
        internal bool done;
        internal object waitingOn;
        internal double resumeAt;
        internal int yieldFrame;
    }

    public class Transform : Component
    {
        internal readonly List<Transform> children = new List<Transform>();
        Vector3 ownPosition;
        Transform ownParent;

        /// <summary>
        /// A plain field: turning a parent does not swing its children round here, as it does in
        /// Unity.
        /// </summary>
        public Quaternion rotation = Quaternion.identity;
        public Vector3 localScale = Vector3.one;
        public new Transform transform => this;

        // Moving a parent moves its children.
        public Vector3 position
        {
            get => ownPosition;
            set
            {
                Vector3 delta = value - ownPosition;
                ownPosition = value;
                foreach (Transform child in children) child.position += delta;
            }
        }

        public Transform parent
        {
            get => ownParent;
            set
            {
                ownParent?.children.Remove(this);
                ownParent = value;
                if (value == null) return;
                value.children.Add(this);
                if (!value.gameObject.live) Engine.MakePrefab(gameObject);
            }
        }

        public void Translate(Vector3 translation) => position += rotation * translation;
    }

    public class Renderer : Component
    {
        Material ownMaterial;
        public bool enabled = true;
        public Material material { get => ownMaterial ??= new Material { name = name }; set => ownMaterial = value; }
    }

    public class Material : Object
    {
        public Color color = Color.white;
        public Vector2 mainTextureOffset;
    }

    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        public void PlayOneShot(AudioClip clip) => Engine.Played(clip);
        public void Stop() { }
    }

    public enum WrapMode { Default = 0, Once = 1, Loop = 2, PingPong = 4, ClampForever = 8 }

    public sealed class AnimationState
    {
        /// <summary>
        /// length is fixed at 1 instead of following the clip's length.
        /// </summary>
        public float speed = 1, time, length = 1;
    }

    public class Animation : Behaviour
    {
        readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
        public WrapMode wrapMode;

        /// <summary>
        /// An unknown name creates a new state here; Unity returns null.
        /// </summary>
        public AnimationState this[string name] =>
            states.TryGetValue(name, out AnimationState s) ? s : states[name] = new AnimationState();

        /// <summary>
        /// Neither Play plays anything, and both return true even for an unknown name; Unity
        /// returns false when it has nothing to play.
        /// </summary>
        public bool Play() => true;
        public bool Play(string animation) { this[animation].time = 0; return true; }
        public void CrossFade(string animation) => Play(animation);
        public void Stop() { }
    }

    public class TextMesh : Component
    {
        public string text = "";
    }

    public class Collider : Component
    {
        public bool enabled = true;
    }

    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = Vector3.one;
    }

    public class Camera : Behaviour
    {
        public static Camera main
        {
            get
            {
                GameObject g = Engine.objects.FirstOrDefault(o => o.ownActive && !o.destroyed && o.tag == "MainCamera");
                // A tagged camera object that has no Camera gets one added here; Unity returns
                // only an existing, enabled Camera.
                return g == null ? null : g.GetComponent<Camera>() ?? g.AddComponent<Camera>();
            }
        }

        // The stand-in's screen point is the world x, y: a ray from the camera's z along +z.
        public Ray ScreenPointToRay(Vector3 position) =>
            new Ray(new Vector3(position.x, position.y, transform.position.z), Vector3.forward);
    }
}
