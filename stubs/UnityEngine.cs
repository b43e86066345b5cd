// Stand-in for the Unity engine: only the members the game's scripts and the example call, and a
// player loop (playerloop) that runs them frame by frame. No rendering, sound or physics: sounds,
// URLs and quitting are logged, and the example says which objects touch.
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        internal bool dead;
        internal virtual bool alive => !dead;

        // False for null and for destroyed objects, as in Unity.
        public static implicit operator bool(Object o) => (object)o != null && o.alive;

        // Destroyed at the end of the frame in which t seconds of scaled time have passed.
        public static void Destroy(Object obj, float t = 0) => playerloop.doomed.Add((Time.time + t, obj));

        // Copies the object with its children and components; fields pointing inside the original
        // point at the copy.
        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            var map = new Dictionary<Object, Object>();
            var copy = clone(original, null, map);
            copy.name = original.name + "(Clone)";
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            foreach (var c in map.Values.OfType<Component>())
                for (var type = c.GetType(); type != typeof(Object); type = type.BaseType)
                    foreach (var f in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        var v = f.GetValue(c);
                        if (v is Object o && map.TryGetValue(o, out var to)) f.SetValue(c, to);
                        else if (v is UI.Button.ButtonClickedEvent) f.SetValue(c, new UI.Button.ButtonClickedEvent());
                    }
            playerloop.enable(copy);
            return copy;
        }

        static GameObject clone(GameObject g, Transform parent, Dictionary<Object, Object> map)
        {
            var c = g.transform is RectTransform ? new GameObject(g.name, typeof(RectTransform)) : new GameObject(g.name);
            map[g] = c;
            map[g.transform] = c.transform;
            c.tag = g.tag;
            c.layer = g.layer;
            c.active = g.active;
            c.transform.attach(parent);
            c.transform.localPosition = g.transform.localPosition;
            c.transform.rotation = g.transform.rotation;
            foreach (var k in g.components.Where(k => !(k is Transform)))
            {
                var n = (Component)k.MemberwiseClone();
                n.go = c;
                c.components.Add(n);
                map[k] = n;
            }
            foreach (var child in g.transform.kids) clone(child.gameObject, c.transform, map);
            return c;
        }

        public static Object FindObjectOfType(System.Type type) =>
            playerloop.components().FirstOrDefault(type.IsInstanceOfType);

        public static T[] FindObjectsOfType<T>() where T : Object => playerloop.components().OfType<T>().ToArray();
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public int layer;
        internal bool active = true;
        internal List<Component> components = new List<Component>();
        public Transform transform { get; }
        public GameObject gameObject => this;

        // Joins the scene; typeof(RectTransform) gives it a RectTransform.
        public GameObject(string name, params System.Type[] types)
        {
            this.name = name;
            transform = System.Array.IndexOf(types, typeof(RectTransform)) < 0 ? new Transform() : new RectTransform();
            transform.go = this;
            components.Add(transform);
            playerloop.objects.Add(this);
        }

        public bool activeSelf => active;
        public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        /// <summary>
        /// Unlike Unity, deactivating calls no OnDisable here.
        /// </summary>
        public void SetActive(bool value)
        {
            bool was = activeInHierarchy;
            active = value;
            if (!was) playerloop.enable(this);
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        /// <summary>
        /// Only OnEnable is called on a new behaviour here. Unity calls Awake first, and this stub
        /// never calls Awake.
        /// </summary>
        public T AddComponent<T>() where T : Component, new()
        {
            var c = new T();
            c.go = this;
            components.Add(c);
            if (c is MonoBehaviour b && activeInHierarchy && playerloop.objects.Contains(this)) playerloop.call(b, "OnEnable");
            return c;
        }

        // An active object in the scene.
        public static GameObject Find(string name) =>
            playerloop.objects.FirstOrDefault(g => g.name == name && g.activeInHierarchy);

        // Calls the method, private or public, on each MonoBehaviour of this object that has it.
        public void SendMessage(string method, object value)
        {
            // Objects without a receiving method are passed over silently, whereas Unity's default
            // SendMessage logs an error.
            foreach (var b in components.OfType<MonoBehaviour>().ToList()) playerloop.call(b, method, value);
        }
    }

    public class Component : Object
    {
        internal GameObject go;
        internal override bool alive => go.alive;
        public GameObject gameObject => go;
        public Transform transform => go.transform;
        public T GetComponent<T>() => go.GetComponent<T>();
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;

        // Runs the coroutine up to its first yield now; a WaitForSeconds holds it for scaled time.
        public void StartCoroutine(IEnumerator routine) => playerloop.step(this, routine);

        public void Invoke(string methodName, float time) => playerloop.invokes.Add((Time.time + time, this, methodName));

        public void CancelInvoke() => playerloop.invokes.RemoveAll(i => i.who == this);

        public static void print(object message) => Debug.Log(message);
    }

    public enum Space { World }

    public class Transform : Component
    {
        internal Transform par;
        internal List<Transform> kids = new List<Transform>();
        public Vector3 localPosition;
        public Quaternion rotation = Quaternion.identity;

        public Transform parent => par;
        public int childCount => kids.Count;
        public Transform GetChild(int index) => kids[index];
        public Transform Find(string n) => kids.FirstOrDefault(k => k.gameObject.name == n);

        // The position in the world, through the parents.
        public Vector3 position
        {
            // Adds the parents' offsets only. Unity also applies parent rotation and scale, which
            // this stub ignores.
            get => par == null ? localPosition : par.position + localPosition;
            set => localPosition = par == null ? value : value - par.position;
        }

        // Keeps the world position.
        public void SetParent(Transform p)
        {
            var world = position;
            attach(p);
            position = world;
        }

        internal void attach(Transform p)
        {
            par?.kids.Remove(this);
            par = p;
            p?.kids.Add(this);
        }

        public void Translate(Vector3 translation, Space relativeTo) => position = position + translation;

        public void Rotate(Vector3 eulers) => rotation.eulerAngles = rotation.eulerAngles + eulers;
    }

    public class RectTransform : Transform
    {
        public Vector2 offsetMin;
        public Vector2 offsetMax;
    }

    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
        public static Vector2 down => new Vector2(0, -1);
        public static Vector2 operator *(Vector2 a, float d) => new Vector2(a.x * d, a.y * d);
        public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0);
        public override string ToString() => string.Format(CultureInfo.InvariantCulture, "({0:F1}, {1:F1})", x, y);
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 zero => new Vector3(0, 0, 0);
        public static Vector3 up => new Vector3(0, 1, 0);
        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
        internal static float Dot(Vector3 a, Vector3 b) => a.x * b.x + a.y * b.y + a.z * b.z;
        public override string ToString() => string.Format(CultureInfo.InvariantCulture, "({0:F1}, {1:F1}, {2:F1})", x, y, z);
    }

    // Kept as Euler angles: the stand-in only turns pieces.
    public struct Quaternion
    {
        public Vector3 eulerAngles;
        public static Quaternion identity => new Quaternion();
    }

    public static class Random
    {
        static System.Random rng = new System.Random();
        public static int Range(int min, int max) => rng.Next(min, max);
    }

    public static class Time
    {
        public static float time, deltaTime, timeScale = 1;
    }

    public class WaitForSeconds
    {
        internal float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public static class Debug
    {
        public static void Log(object message) => System.Console.WriteLine(message);
    }

    public class HideInInspector : System.Attribute { }

    public class Material : Object
    {
        public Vector2 mainTextureOffset;
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        public Material material = new Material();
    }

    public class SpriteRenderer : Renderer { }

    public class Animator : Behaviour { }

    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        /// <summary>
        /// Logs the clip's name instead of playing it.
        /// </summary>
        public void PlayOneShot(AudioClip clip) => Debug.Log("sound: " + clip.name);
    }

    public class Collider2D : Behaviour
    {
        public bool isTrigger;
    }

    public class Collision2D
    {
        public GameObject gameObject { get; }
        public Transform transform => gameObject.transform;
        public Collision2D(GameObject other) { gameObject = other; }
    }

    // Orthographic, size 5, on a 1080x1920 portrait screen, looking along +z.
    public class Camera : Behaviour
    {
        /// <summary>
        /// The orthographic size and screen size are fixed here, not read from camera or screen
        /// settings as in Unity.
        /// </summary>
        const float unit = 10f / 1920;

        public static Camera main => Object.FindObjectsOfType<Camera>().FirstOrDefault(c => c.gameObject.tag == "MainCamera");

        public Vector3 ScreenToWorldPoint(Vector3 p) =>
            transform.position + new Vector3((p.x - 540) * unit, (p.y - 960) * unit, p.z);

        public Ray ScreenPointToRay(Vector3 p) => new Ray(ScreenToWorldPoint(p), new Vector3(0, 0, 1));
    }

    public struct Ray
    {
        public Vector3 origin, direction;
        public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction; }
        public Vector3 GetPoint(float distance) => origin + direction * distance;
    }

    public struct RaycastHit { }

    public static class Physics
    {
        // The stand-in has no 3D colliders, so nothing is hit.
        public static bool Raycast(Ray ray, out RaycastHit hit)
        {
            hit = new RaycastHit();
            return false;
        }
    }

    public struct Plane
    {
        Vector3 normal;
        float distance;

        public Plane(Vector3 inNormal, Vector3 inPoint)
        {
            normal = inNormal;
            distance = -Vector3.Dot(inNormal, inPoint);
        }

        // False when the ray is parallel to the plane or points away from it.
        public bool Raycast(Ray ray, out float enter)
        {
            float along = Vector3.Dot(ray.direction, normal);
            enter = along == 0 ? 0 : -(Vector3.Dot(ray.origin, normal) + distance) / along;
            return along != 0 && enter > 0;
        }
    }

    public enum TouchPhase { Began, Ended, Canceled }

    public struct Touch
    {
        public Vector2 position;
        public TouchPhase phase;
    }

    public enum KeyCode { Escape }

    // The example sets the touches and the keys held for a frame.
    public static class Input
    {
        public static Touch[] touches = new Touch[0];
        public static HashSet<KeyCode> keys = new HashSet<KeyCode>();
        public static int touchCount => touches.Length;
        public static Touch GetTouch(int index) => touches[index];
        public static bool GetKey(KeyCode key) => keys.Contains(key);
    }

    public enum RuntimePlatform { Android }

    public static class Application
    {
        // The game's target.
        public static RuntimePlatform platform = RuntimePlatform.Android;
        public static event System.Action quitting;

        /// <summary>
        /// Logs the quit and raises quitting but keeps the process running, unlike Unity's player,
        /// which closes the application. The example stops reading commands through that event.
        /// </summary>
        public static void Quit()
        {
            Debug.Log("quit");
            quitting?.Invoke();
        }

        public static void OpenURL(string url) => Debug.Log("open " + url);
    }

    // Kept in a small file in the working folder, so scores last between runs.
    public static class PlayerPrefs
    {
        const string file = "playerprefs.txt";

        static Dictionary<string, int> load() => File.Exists(file)
            ? File.ReadAllLines(file).Select(l => l.Split('=')).ToDictionary(p => p[0], p => int.Parse(p[1]))
            : new Dictionary<string, int>();

        public static int GetInt(string key) => load().TryGetValue(key, out var v) ? v : 0;

        public static void SetInt(string key, int value)
        {
            var all = load();
            all[key] = value;
            File.WriteAllLines(file, all.Select(p => p.Key + "=" + p.Value));
        }

        public static void DeleteAll() => File.Delete(file);
    }

    // A Java object on the Android player: records the calls made on it; an activity's
    // startActivity logs the intent it was given.
    public class AndroidJavaObject
    {
        protected string className;
        List<string> calls = new List<string>();

        public AndroidJavaObject(string className) { this.className = className; }

        // Intent's setters hand back the intent itself.
        public T Call<T>(string methodName, params object[] args)
        {
            Call(methodName, args);
            return (T)(object)this;
        }

        public void Call(string methodName, params object[] args)
        {
            calls.Add(methodName + "(" + string.Join(", ", args) + ")");
            if (methodName == "startActivity")
            {
                var intent = (AndroidJavaObject)args[0];
                Debug.Log("startActivity " + intent.className + ": " + string.Join(" ", intent.calls));
            }
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }

        // Intent's constants follow Android's pattern (ACTION_SEND is "android.intent.action.SEND");
        // any other static is an object of that name, such as UnityPlayer.currentActivity.
        public T GetStatic<T>(string fieldName)
        {
            if (typeof(T) != typeof(string)) return (T)(object)new AndroidJavaObject(className + "." + fieldName);
            var parts = fieldName.Split(new[] { '_' }, 2);
            return (T)(object)("android.intent." + parts[0].ToLowerInvariant() + "." + parts[1]);
        }
    }

    // Not a Unity member: runs the scene frame by frame as the Unity player does.
    public static class playerloop
    {
        internal static List<GameObject> objects = new List<GameObject>();
        internal static List<(float due, MonoBehaviour who, string method)> invokes = new();
        internal static List<(float due, MonoBehaviour who, IEnumerator routine)> routines = new();
        internal static List<(float due, Object what)> doomed = new();

        // One frame of dt seconds: Time moves by dt times timeScale; each behaviour on an active
        // object gets Start once, then Update; then the due Invokes, coroutine steps and Destroys.
        public static void frame(float dt)
        {
            Time.deltaTime = dt * Time.timeScale;
            Time.time += Time.deltaTime;
            List<MonoBehaviour> fresh;
            while ((fresh = running().Where(b => !b.started).ToList()).Count > 0)
                foreach (var b in fresh)
                {
                    b.started = true;
                    call(b, "Start");
                }
            foreach (var b in running())
                if (b && b.enabled && b.gameObject.activeInHierarchy) call(b, "Update");
            foreach (var i in invokes.FindAll(i => i.due <= Time.time))
            {
                invokes.Remove(i);
                if (i.who) call(i.who, i.method);
            }
            foreach (var r in routines.FindAll(r => r.due <= Time.time))
            {
                routines.Remove(r);
                if (r.who && r.who.gameObject.activeInHierarchy) step(r.who, r.routine);
            }
            foreach (var d in doomed.FindAll(d => d.due <= Time.time))
            {
                doomed.Remove(d);
                kill(d.what);
            }
        }

        // Takes a built object, with its children, out of the scene to serve as a prefab.
        public static GameObject prefab(GameObject g)
        {
            foreach (var o in tree(g)) objects.Remove(o);
            return g;
        }

        // Empties the scene and resets Time, for a fresh start.
        public static void clear()
        {
            objects.Clear();
            invokes.Clear();
            routines.Clear();
            doomed.Clear();
            Time.time = Time.deltaTime = 0;
            Time.timeScale = 1;
        }

        static List<MonoBehaviour> running() =>
            components().OfType<MonoBehaviour>().Where(b => b.enabled).ToList();

        internal static IEnumerable<Component> components() =>
            objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components).ToList();

        static IEnumerable<GameObject> tree(GameObject g) =>
            new[] { g }.Concat(g.transform.kids.SelectMany(k => tree(k.gameObject))).ToList();

        static void kill(Object o)
        {
            o.dead = true;
            if (!(o is GameObject g)) return;
            g.transform.attach(null);
            foreach (var x in tree(g))
            {
                x.dead = true;
                objects.Remove(x);
            }
        }

        // OnEnable on each enabled behaviour that is now active in the scene.
        internal static void enable(GameObject g)
        {
            if (!g.activeInHierarchy || !objects.Contains(g)) return;
            foreach (var b in g.components.OfType<MonoBehaviour>().Where(b => b.enabled).ToList()) call(b, "OnEnable");
            foreach (var k in g.transform.kids.ToList()) enable(k.gameObject);
        }

        internal static void step(MonoBehaviour who, IEnumerator routine)
        {
            if (routine.MoveNext())
                routines.Add((Time.time + ((routine.Current as WaitForSeconds)?.seconds ?? 0), who, routine));
        }

        internal static void call(MonoBehaviour b, string method, params object[] args)
        {
            var m = b.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            m?.Invoke(b, m.GetParameters().Length == 0 ? null : args);
        }
    }
}
