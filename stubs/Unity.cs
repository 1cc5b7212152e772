// Stand-in for the Unity engine (UnityEngine, UnityEngine.UI, UnityEngine.AI): Unity cannot run
// here and is not rebuilt. Only the members the game's scripts and the host's part call, with
// Unity's names, doing the plain work. Host.Frame and Application.LoadLevel are the host's part.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using N = System.Numerics;

namespace UnityEngine
{
    public class SerializeField : Attribute { }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        internal N.Vector3 V => new N.Vector3(x, y, z);
        internal static Vector3 F(N.Vector3 v) => new Vector3(v.X, v.Y, v.Z);
        public static Vector3 operator +(Vector3 a, Vector3 b) => F(a.V + b.V);
        public static Vector3 operator -(Vector3 a, Vector3 b) => F(a.V - b.V);
        public static Vector3 operator *(Vector3 a, float d) => F(a.V * d);
        public float magnitude => V.Length();
        public Vector3 normalized => magnitude > 0 ? F(N.Vector3.Normalize(V)) : this;
        public static float Distance(Vector3 a, Vector3 b) => (a - b).magnitude;
        public static float Dot(Vector3 a, Vector3 b) => N.Vector3.Dot(a.V, b.V);
    }

    public struct Quaternion
    {
        N.Quaternion q;
        Quaternion(N.Quaternion q) { this.q = q; }
        public static Quaternion identity => new Quaternion(N.Quaternion.Identity);
        // Turns +z (forward) toward f, y staying up.
        public static Quaternion LookRotation(Vector3 f)
        {
            f = f.normalized;
            return new Quaternion(N.Quaternion.CreateFromYawPitchRoll(MathF.Atan2(f.x, f.z), -MathF.Asin(Math.Clamp(f.y, -1, 1)), 0));
        }
        public static Quaternion Slerp(Quaternion a, Quaternion b, float t) => new Quaternion(N.Quaternion.Slerp(a.q, b.q, Math.Clamp(t, 0, 1)));
        public static Quaternion Inverse(Quaternion a) => new Quaternion(N.Quaternion.Inverse(a.q));
        public static Quaternion operator *(Quaternion a, Quaternion b) => new Quaternion(a.q * b.q);
        public static Vector3 operator *(Quaternion a, Vector3 v) => Vector3.F(N.Vector3.Transform(v.V, a.q));
    }

    public struct Color { public float r, g, b, a; public static Color red => new Color { r = 1, a = 1 }; }

    public static class Mathf { public const float Infinity = float.PositiveInfinity; }

    public static class Random
    {
        static System.Random r = new System.Random();
        public static float Range(float min, float max) => min + (float)r.NextDouble() * (max - min);
    }

    public static class Time
    {
        public static float time { get; internal set; }
        public static float deltaTime { get; internal set; }
        public static float timeSinceLevelLoad { get; internal set; }
    }

    public static class Debug
    {
        public static void DrawLine(Vector3 start, Vector3 end, Color color) { }
    }

    public static class PlayerPrefs
    {
        static Dictionary<string, int> ints = new Dictionary<string, int>();
        public static int GetInt(string key) => ints.GetValueOrDefault(key);
        /// <summary>
        /// Values live only in memory for this run; Unity's PlayerPrefs persist them between
        /// sessions.
        /// </summary>
        public static void SetInt(string key, int value) => ints[key] = value;
    }

    public static class Application
    {
        public static int loadedLevel { get; private set; }
        // Unloads every object but those kept by DontDestroyOnLoad; the level's objects come next.
        public static void LoadLevel(int index)
        {
            // Objects go at once and with no OnDestroy call; Unity removes the old scene's objects
            // when the new level loads on the next frame and calls OnDestroy on their scripts.
            foreach (GameObject o in Host.objects.Where(o => !o.transform.root.gameObject.keep).ToList()) o.Kill();
            loadedLevel = index;
            Time.timeSinceLevelLoad = 0;
        }
    }

    public class Object
    {
        public string name;
        internal bool destroyed;
        static bool Alive(Object o) => o is not null && !o.destroyed;
        // A destroyed object equals null, as in Unity.
        public static bool operator ==(Object a, Object b) => Alive(a) ? ReferenceEquals(a, b) : !Alive(b);
        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => Alive(o);
        public override bool Equals(object o) => base.Equals(o);
        public override int GetHashCode() => base.GetHashCode();

        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            // The copy is always active and gets shallow copies of the original's own components
            // only; Unity clones the whole child hierarchy, keeps the original's active state and
            // points references inside it at the copies.
            GameObject o = (GameObject)original, copy = new GameObject(o.name + "(Clone)") { tag = o.tag };
            foreach (Component c in o.components.Skip(1)) copy.Add((Component)c.MemberwiseClone());
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            return copy;
        }
        public static void Destroy(Object o, float t = 0) => Host.destroys.Add((Time.time + t, o));
        /// <summary>
        /// A component fails the cast here; Unity accepts one and keeps its GameObject.
        /// </summary>
        public static void DontDestroyOnLoad(Object o) => ((GameObject)o).keep = true;
    }

    public class GameObject : Object
    {
        internal List<Component> components = new List<Component>();
        internal bool keep;
        public string tag = "Untagged";
        public bool activeSelf { get; private set; } = true;
        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
        public Transform transform { get; }
        public GameObject(string name) { this.name = name; transform = AddComponent<Transform>(); Host.objects.Add(this); }
        public T AddComponent<T>() where T : Component, new() => (T)Add(new T());
        internal Component Add(Component c) { c.gameObject = this; components.Add(c); return c; }
        /// <summary>
        /// No OnEnable or OnDisable is called here, unlike Unity when the active state changes.
        /// </summary>
        public void SetActive(bool value) => activeSelf = value;
        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
        internal IEnumerable<T> InChildren<T>(bool all) => all || activeInHierarchy
            ? components.OfType<T>().Concat(transform.children.SelectMany(c => c.gameObject.InChildren<T>(all))) : new T[0];
        public static GameObject Find(string name) => Host.Live.FirstOrDefault(o => o.name == name);
        /// <summary>
        /// An undefined tag gives an empty array here, unlike Unity, which throws.
        /// </summary>
        public static GameObject[] FindGameObjectsWithTag(string tag) => Host.Live.Where(o => o.tag == tag).ToArray();
        internal void Kill()
        {
            destroyed = true;
            components.ForEach(c => c.destroyed = true);
            transform.children.ToList().ForEach(c => c.gameObject.Kill());
            transform.parent?.children.Remove(transform);
            Host.objects.Remove(this);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public string tag => gameObject.tag;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) => gameObject.InChildren<T>(includeInactive).ToArray();
    }

    public class Transform : Component
    {
        Transform up;
        internal List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;
        // Setting the parent keeps the world position and rotation.
        public Transform parent
        {
            get => up;
            set { Vector3 p = position; Quaternion r = rotation; up?.children.Remove(this); up = value; value?.children.Add(this); position = p; rotation = r; }
        }
        public Vector3 position
        {
            get => up == null ? localPosition : up.position + up.rotation * localPosition;
            set => localPosition = up == null ? value : Quaternion.Inverse(up.rotation) * (value - up.position);
        }
        public Quaternion rotation
        {
            get => up == null ? localRotation : up.rotation * localRotation;
            set => localRotation = up == null ? value : Quaternion.Inverse(up.rotation) * value;
        }
        public Vector3 forward => rotation * new Vector3(0, 0, 1);
        public Transform root => up == null ? this : up.root;
    }

    public class MonoBehaviour : Component
    {
        internal bool started;
        public static void print(object message) => Console.WriteLine(message);
        /// <summary>
        /// The routine keeps running while its owner's object is inactive; Unity stops a
        /// behaviour's coroutines when its GameObject is deactivated.
        /// </summary>
        public void StartCoroutine(IEnumerator routine) => Host.Step(this, routine);
    }

    public class WaitForSeconds { internal float seconds; public WaitForSeconds(float seconds) { this.seconds = seconds; } }

    public class Collider : Component { }
    public class SphereCollider : Collider { public float radius = 0.5f; }

    public struct RaycastHit { public Collider collider; public Vector3 point, normal; public float distance; }

    public static class Physics
    {
        static HashSet<(Collider, Collider)> ignored = new HashSet<(Collider, Collider)>();
        // Hits come in scene order, not sorted; a ray starting inside a collider does not hit it.
        public static RaycastHit[] RaycastAll(Vector3 origin, Vector3 direction, float maxDistance)
        {
            direction = direction.normalized;
            List<RaycastHit> hits = new List<RaycastHit>();
            // Only sphere colliders are tested here; Unity hits every collider shape.
            foreach (SphereCollider s in Host.Live.SelectMany(o => o.components.OfType<SphereCollider>()))
            {
                Vector3 oc = origin - s.transform.position;
                float b = Vector3.Dot(oc, direction), c = Vector3.Dot(oc, oc) - s.radius * s.radius, t = -b - MathF.Sqrt(b * b - c);
                if (c <= 0 || !(t >= 0 && t <= maxDistance)) continue;
                Vector3 p = origin + direction * t;
                hits.Add(new RaycastHit { collider = s, point = p, normal = (p - s.transform.position).normalized, distance = t });
            }
            return hits.ToArray();
        }
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit, float maxDistance)
        {
            hit = RaycastAll(origin, direction, maxDistance).OrderBy(h => h.distance).FirstOrDefault();
            return hit.collider != null;
        }
        public static void IgnoreCollision(Collider a, Collider b) => ignored.Add((a, b));
        public static bool GetIgnoreCollision(Collider a, Collider b) => ignored.Contains((a, b)) || ignored.Contains((b, a));
    }

    public class AudioClip : Object { }
    public class AudioSource : Component
    {
        public AudioClip clip;
        public float pitch = 1, volume = 1;
        /// <summary>
        /// Plays nothing here; Unity plays the clip.
        /// </summary>
        public void PlayOneShot(AudioClip clip, float volumeScale = 1) { }
        public static void PlayClipAtPoint(AudioClip clip, Vector3 position) { }
    }

    public class Animation : Component
    {
        string playing;
        public bool isPlaying => playing != null;
        /// <summary>
        /// A name counts as playing until Stop even if no such clip exists; Unity does not play a
        /// missing clip and ends a non-looping clip at its end.
        /// </summary>
        public void Play(string name) => playing = name;
        public void CrossFade(string name) => playing = name;
        public void Stop() => playing = null;
    }

    public class ParticleEmitter : Component { public bool emit; }
    public class Renderer : Component { public bool enabled = true; }
    public class MeshRenderer : Renderer { }
    public class SkinnedMeshRenderer : Renderer { }
    public class Sprite : Object { }

    // The host's part: plays frames as Unity's player loop does.
    public static class Host
    {
        internal static List<GameObject> objects = new List<GameObject>();
        internal static List<(float at, Object o)> destroys = new List<(float, Object)>();
        static List<(MonoBehaviour owner, IEnumerator it, float wake, int frame)> routines = new List<(MonoBehaviour, IEnumerator, float, int)>();
        static int frame;
        internal static List<GameObject> Live => objects.Where(o => o.activeInHierarchy).ToList();

        // Runs a coroutine to its next yield and keeps it until then.
        internal static void Step(MonoBehaviour owner, IEnumerator it)
        {
            if (it.MoveNext()) routines.Add((owner, it, Time.time + ((it.Current as WaitForSeconds)?.seconds ?? 0), frame));
        }

        // One frame of dt seconds: Start once for each newly active behaviour, then Update on each,
        // then coroutines, agents and delayed destroys.
        public static void Frame(float dt)
        {
            frame++;
            Time.deltaTime = dt;
            Time.time += dt;
            Time.timeSinceLevelLoad += dt;
            List<MonoBehaviour> all = Live.SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList();
            foreach (MonoBehaviour b in all.Where(b => !b.started)) { b.started = true; Call(b, "Start"); }
            foreach (MonoBehaviour b in all.Where(b => b && b.gameObject.activeInHierarchy)) Call(b, "Update");
            foreach (var r in routines.ToList())
                if (!r.owner) routines.Remove(r);
                else if (r.frame < frame && r.wake <= Time.time) { routines.Remove(r); Step(r.owner, r.it); }
            foreach (AI.NavMeshAgent a in Live.SelectMany(o => o.components.OfType<AI.NavMeshAgent>())) a.Move(dt);
            foreach (var d in destroys.Where(d => d.at <= Time.time).ToList())
            {
                destroys.Remove(d);
                if (d.o is GameObject g) g.Kill(); else d.o.destroyed = true;
            }
        }

        static void Call(MonoBehaviour b, string method) =>
            b.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(b, BindingFlags.DoNotWrapExceptions, null, null, null);
    }
}

namespace UnityEngine.UI
{
    public class Image : Component { public Sprite sprite; }
    public class Text : Component { public string text; }
}

namespace UnityEngine.AI
{
    public class NavMeshAgent : Component
    {
        public float speed = 3.5f;
        bool stopped;
        Vector3? destination;
        public bool hasPath => destination.HasValue && Vector3.Distance(destination.Value, transform.position) > 0.01f;
        public void Stop() => stopped = true;
        public void Resume() => stopped = false;
        /// <summary>
        /// Always succeeds here; Unity can return false when the destination cannot be requested.
        /// </summary>
        public bool SetDestination(Vector3 target) { destination = target; return true; }
        // Walks straight toward the destination at speed; no mesh is baked here.
        internal void Move(float dt)
        {
            if (stopped || !hasPath) return;
            Vector3 to = destination.Value - transform.position;
            // Full speed from the first frame; Unity's agent accelerates and turns toward its
            // path.
            transform.position = to.magnitude <= speed * dt ? destination.Value : transform.position + to * (speed * dt / to.magnitude);
        }
    }
}
