// Stand-in for the Unity engine (UnityEngine, UnityEngine.UI, UnityEngine.SceneManagement). It is not the engine:
// it holds only the members that the game's scripts, the host and the tests call, and Engine runs them frame by
// frame in Unity's order. Physics is not solved: contacts come from the host (Engine.Touch). Nothing is drawn or
// played: what a player would see or hear is printed, one line each.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 zero => new Vector3(0, 0, 0);
        public static Vector3 one => new Vector3(1, 1, 1);
        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator *(Vector3 a, float f) => new Vector3(a.x * f, a.y * f, a.z * f);
    }

    /// <summary>Rotations are kept as Euler angles; only z turns are used.</summary>
    public struct Quaternion
    {
        public Vector3 eulerAngles;
    }

    public struct Rect
    {
        public float x, y, width, height;
        public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
    }

    public enum KeyCode { Escape }
    public enum ForceMode { Impulse, VelocityChange }
    public enum TextureFormat { RGB24 }

    public static class Mathf
    {
        public static float Clamp(float value, float min, float max) => Math.Min(Math.Max(value, min), max);
        public static float Clamp01(float value) => Clamp(value, 0, 1);
    }

    public static class Random
    {
        static readonly System.Random random = new System.Random();
        public static int Range(int min, int max) => random.Next(min, max);
        public static float Range(float min, float max) => min + (float)random.NextDouble() * (max - min);
    }

    public static class Debug
    {
        public static void Log(object message) => Engine.Log(message.ToString());
    }

    public static class Time
    {
        public static float timeScale = 1, deltaTime, time;
        /// <summary>
        /// Unity lets Time.fixedDeltaTime be set and starts it at 0.02; here it is a constant.
        /// </summary>
        public const float fixedDeltaTime = 0.02f;
    }

    public static class Screen
    {
        /// <summary>
        /// Unity reports the size of the real screen or window; here the size is fixed at 1920 by
        /// 1080, so every screen position the host makes, such as the middle at (960, 540), rests
        /// on these numbers.
        /// </summary>
        public const int width = 1920, height = 1080;
    }

    /// <summary>The host sets the mouse and the Escape key for one frame.</summary>
    public static class Input
    {
        public static Vector3 mousePosition;
        public static bool mouseDown, mouseHeld, mouseUp, escapeUp;
        public static bool GetMouseButtonDown(int button) => button == 0 && mouseDown;
        public static bool GetMouseButton(int button) => button == 0 && mouseHeld;
        public static bool GetMouseButtonUp(int button) => button == 0 && mouseUp;
        public static bool GetKeyUp(KeyCode key) => key == KeyCode.Escape && escapeUp;
    }

    public static class Application
    {
        public static int targetFrameRate;

        /// <summary>The language of the machine's locale (LANG), by its English name.</summary>
        public static string systemLanguage
        {
            get
            {
                // Unity's systemLanguage is a SystemLanguage enum value that the device reports;
                // here it is a string: the English name of the culture named by the part of LANG
                // before an underscore or dot, or "Unknown" when that culture is not found.
                try { return new CultureInfo((Environment.GetEnvironmentVariable("LANG") ?? "").Split('_', '.')[0]).EnglishName; }
                catch (CultureNotFoundException) { return "Unknown"; }
            }
        }

        public static void Quit()
        {
            Engine.quit = true;
            Engine.Log("quit");
        }
    }

    /// <summary>Kept in memory for the run.</summary>
    public static class PlayerPrefs
    {
        internal static readonly Dictionary<string, int> ints = new Dictionary<string, int>();
        public static int GetInt(string key) => ints.TryGetValue(key, out var value) ? value : 0;
        public static void SetInt(string key, int value) => ints[key] = value;
        public static bool HasKey(string key) => ints.ContainsKey(key);
    }

    /// <summary>
    /// Destroy has an empty body here: the object keeps its components and stays in the scene,
    /// while Unity removes a destroyed object at the end of the current frame.
    /// </summary>
    public class Object
    {
        /// <summary>Only textures are destroyed, and the garbage collector frees them.</summary>
        public static void Destroy(Object obj) { }
    }

    public class GameObject : Object
    {
        public string name, tag = "Untagged";
        public bool activeSelf { get; private set; } = true;
        public Transform transform { get; }
        internal readonly List<Component> components = new List<Component>();
        internal bool destroyed;

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            components.Add(transform);
            Engine.objects.Add(this);
        }

        public bool activeInHierarchy => !destroyed && activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
        public T[] GetComponents<T>() => components.OfType<T>().ToArray();
        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        /// <summary>While a scene is built only the fields are set; at run time Awake and OnEnable follow at once.</summary>
        public Component AddComponent(Type type)
        {
            var component = (Component)Activator.CreateInstance(type);
            component.gameObject = this;
            components.Add(component);
            if (!Engine.building)
                Notify(true);
            return component;
        }

        public void SetActive(bool value)
        {
            if (activeSelf == value)
                return;
            activeSelf = value;
            if (!Engine.building)
                Notify(value);
        }

        public static GameObject Find(string name) => Engine.objects.FirstOrDefault(g => g.name == name && g.activeInHierarchy);

        public void SendMessage(string method, object value = null)
        {
            if (!Send(method, value))
                Engine.Log("SendMessage " + method + " has no receiver!");
        }

        internal bool Send(string method, object value)
        {
            bool received = false;
            foreach (var behaviour in GetComponents<MonoBehaviour>())
                received |= behaviour.Call(method, value);
            return received;
        }

        /// <summary>
        /// Sends Awake (once) and OnEnable, or OnDisable, down the hierarchy to the behaviours whose state changed;
        /// a disabled behaviour's coroutines end.
        /// </summary>
        internal void Notify(bool on)
        {
            if (on != activeInHierarchy)
                return;
            foreach (var behaviour in GetComponents<MonoBehaviour>())
            {
                if (behaviour.on == on)
                    continue;
                behaviour.on = on;
                if (on && !behaviour.awake)
                {
                    behaviour.awake = true;
                    behaviour.Call("Awake");
                }
                if (!on)
                    Engine.StopCoroutines(behaviour);
                behaviour.Call(on ? "OnEnable" : "OnDisable");
            }
            foreach (var child in transform.children.ToArray())
                child.gameObject.Notify(on);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public string name => gameObject.name;
        public string tag => gameObject.tag;
        public bool enabled = true;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    /// <summary>Position is the parent's plus the local one; rotation and scale are not applied to children.</summary>
    public class Transform : Component
    {
        public Vector3 localPosition, eulerAngles, localScale = Vector3.one;
        internal readonly List<Transform> children = new List<Transform>();
        Transform _parent;

        /// <summary>Setting the parent keeps the world position.</summary>
        public Transform parent
        {
            get => _parent;
            set
            {
                var world = position;
                _parent?.children.Remove(this);
                _parent = value;
                _parent?.children.Add(this);
                position = world;
            }
        }

        public Vector3 position
        {
            get => _parent == null ? localPosition : _parent.position + localPosition;
            set => localPosition = _parent == null ? value : value - _parent.position;
        }

        public Quaternion rotation
        {
            get => new Quaternion { eulerAngles = eulerAngles };
            set => eulerAngles = value.eulerAngles;
        }

        public void Translate(float x, float y, float z) => localPosition += new Vector3(x, y, z);
        public void Rotate(float x, float y, float z) => eulerAngles += new Vector3(x, y, z);
        public Transform GetChild(int index) => children[index];
    }

    public class MonoBehaviour : Component
    {
        internal bool awake, on, started;
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        /// <summary>Calls a method of this script by name, private ones included, as a message does.</summary>
        internal bool Call(string method, object value = null)
        {
            var key = (GetType(), method);
            if (!methods.TryGetValue(key, out var info))
                methods[key] = info = GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                    .FirstOrDefault(m => m.Name == method && m.GetParameters().Length <= 1);
            if (info == null)
                return false;
            var parameters = info.GetParameters();
            object[] args = null;
            if (parameters.Length == 1)
                args = new[] { value is IConvertible && parameters[0].ParameterType.IsPrimitive ? Convert.ChangeType(value, parameters[0].ParameterType, CultureInfo.InvariantCulture) : value };
            info.Invoke(this, BindingFlags.DoNotWrapExceptions, null, args, null);
            return true;
        }

        /// <summary>
        /// This returns nothing, while Unity's StartCoroutine returns a Coroutine that can be
        /// handed to StopCoroutine.
        /// </summary>
        public void StartCoroutine(IEnumerator routine) => Engine.StartCoroutine(this, routine);
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class WaitForEndOfFrame { }

    public class Animator : Component
    {
        readonly Dictionary<string, object> parameters = new Dictionary<string, object>();
        public void SetTrigger(string trigger) => Set(trigger, true, trigger);
        public void SetBool(string parameter, bool value) => Set(parameter, value, parameter + " = " + value);
        public void SetInteger(string parameter, int value) => Set(parameter, value, parameter + " = " + value);
        public void SetFloat(string parameter, float value) => parameters[parameter] = value;

        void Set(string parameter, object value, string shown)
        {
            parameters[parameter] = value;
            Engine.Log(name + ": " + shown);
        }
    }

    public class AudioSource : Component
    {
        /// <summary>
        /// isPlaying stays true after Play until Stop is called, because no clip runs; in Unity it
        /// turns false by itself when the clip ends.
        /// </summary>
        public bool isPlaying { get; private set; }

        public void Play()
        {
            isPlaying = true;
            Engine.Log("sound " + name);
        }

        public void Stop() => isPlaying = false;
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity, angularVelocity;
        public bool useGravity = true, isKinematic;
        /// <summary>
        /// The mode is ignored and the force is added to the velocity as it is, which matches
        /// Unity's VelocityChange, and Impulse only for a body of mass 1, since Unity divides an
        /// impulse by the mass. AddRelativeForce also ignores the body's rotation, which Unity
        /// applies, and AddTorque ignores the mode as well.
        /// </summary>
        public void AddForce(Vector3 force, ForceMode mode) => velocity += force;
        public void AddRelativeForce(Vector3 force, ForceMode mode) => velocity += force;
        public void AddTorque(Vector3 torque, ForceMode mode) => angularVelocity += torque;
    }

    public class Collider : Component
    {
        public bool isTrigger;
    }

    public class BoxCollider : Collider { }
    public class CapsuleCollider : Collider { }

    public class Collision
    {
        public Transform transform;
    }

    public class SpriteRenderer : Component { }

    public class ParticleSystemRenderer : Component
    {
        public string sortingLayerName;
    }

    public class Texture2D : Object
    {
        public int width, height;
        public Texture2D(int width, int height, TextureFormat format, bool mipChain) { this.width = width; this.height = height; }
        /// <summary>
        /// ReadPixels and Apply have empty bodies, so the texture never gets any pixels; Unity
        /// copies the given screen rectangle into it.
        /// </summary>
        public void ReadPixels(Rect source, int destX, int destY) { }
        public void Apply() { }
    }

    /// <summary>
    /// The frame loop: scenes that the host registers, Unity's order of messages, coroutines, the fixed step with
    /// its simple physics, and the contacts that the host makes.
    /// </summary>
    public static class Engine
    {
        const float frameTime = 0.02f;
        public static readonly List<GameObject> objects = new List<GameObject>();
        public static readonly List<string> lines = new List<string>();
        public static bool quit;
        internal static bool building;
        internal static string pendingScene;
        static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        static readonly Dictionary<Type, object> singletons = new Dictionary<Type, object>();
        static readonly List<Routine> routines = new List<Routine>();
        static int frame;
        static float fixedTime;

        class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator body;
            public float time;
            public int frame;
        }

        public static void Log(string line)
        {
            lines.Add(line);
            Console.WriteLine(line);
        }

        /// <summary>Starts the run anew: no scene, no saved values, services as on a new phone.</summary>
        public static void Reset()
        {
            Unload();
            scenes.Clear();
            singletons.Clear();
            PlayerPrefs.ints.Clear();
            lines.Clear();
            quit = false;
            pendingScene = null;
            Time.timeScale = 1;
            Time.time = fixedTime = 0;
            Advertisements.Advertisement.ready = true;
            StartApp.StartAppWrapper.showing = false;
        }

        public static void Register(string scene, Action build) => scenes[scene] = build;

        /// <summary>Builds the scene (objects, components, fields), then sends Awake and OnEnable to what is active.</summary>
        public static void Load(string scene)
        {
            Unload();
            building = true;
            try { scenes[scene](); }
            finally { building = false; }
            Log("scene " + scene);
            foreach (var g in objects.ToArray())
                g.Notify(true);
        }

        static void Unload()
        {
            foreach (var g in objects)
                g.destroyed = true;
            objects.Clear();
            routines.Clear();
        }

        internal static T Singleton<T>() where T : new()
        {
            if (!singletons.TryGetValue(typeof(T), out var instance))
                singletons[typeof(T)] = instance = new T();
            return (T)instance;
        }

        public static void Run(float seconds)
        {
            for (int i = 0; i < Math.Round(seconds / frameTime) && !quit; i++)
                Frame();
        }

        /// <summary>Start, FixedUpdate every 0.02 s of scaled time, Update, then coroutines; a loaded scene replaces the old one at the end.</summary>
        public static void Frame()
        {
            Time.deltaTime = frameTime * Time.timeScale;
            Time.time += Time.deltaTime;
            Each("Start");
            for (fixedTime += Time.deltaTime; fixedTime >= Time.fixedDeltaTime; fixedTime -= Time.fixedDeltaTime)
            {
                Each("FixedUpdate");
                Physics();
            }
            Each("Update");
            foreach (var routine in routines.ToArray())
                if (routines.Contains(routine) && frame >= routine.frame && Time.time >= routine.time)
                    Step(routine);
            Input.mouseDown = Input.mouseHeld = Input.mouseUp = Input.escapeUp = false;
            frame++;
            if (pendingScene != null)
            {
                var scene = pendingScene;
                pendingScene = null;
                Load(scene);
            }
        }

        static void Each(string message)
        {
            foreach (var g in objects.ToArray())
                foreach (var behaviour in g.GetComponents<MonoBehaviour>())
                {
                    if (!behaviour.enabled || !behaviour.on || !g.activeInHierarchy)
                        continue;
                    if (message == "Start" && !behaviour.started)
                    {
                        behaviour.started = true;
                        behaviour.Call(message);
                    }
                    else if (message != "Start" && behaviour.started)
                        behaviour.Call(message);
                }
        }

        /// <summary>A body with no enabled solid collider of its own moves by its velocity and gravity; one with one stays.</summary>
        static void Physics()
        {
            foreach (var g in objects.ToArray())
            {
                var body = g.GetComponent<Rigidbody>();
                if (body == null || body.isKinematic || !g.activeInHierarchy || g.GetComponents<Collider>().Any(c => c.enabled && !c.isTrigger))
                    continue;
                if (body.useGravity)
                    body.velocity.y -= 9.81f * Time.fixedDeltaTime;
                g.transform.position += body.velocity * Time.fixedDeltaTime;
            }
        }

        /// <summary>
        /// A contact between every enabled collider of one object (and its children) and of the other: triggers
        /// when either is one, else a collision that enters and stays; each side gets the message.
        /// </summary>
        public static void Touch(GameObject a, GameObject b)
        {
            foreach (var ca in Colliders(a))
                foreach (var cb in Colliders(b))
                {
                    if (!Live(ca) || !Live(cb))
                        continue;
                    if (ca.isTrigger || cb.isTrigger)
                    {
                        ca.gameObject.Send("OnTriggerEnter", cb);
                        cb.gameObject.Send("OnTriggerEnter", ca);
                    }
                    else
                        foreach (var message in new[] { "OnCollisionEnter", "OnCollisionStay" })
                        {
                            ca.gameObject.Send(message, new Collision { transform = cb.transform });
                            cb.gameObject.Send(message, new Collision { transform = ca.transform });
                        }
                }
        }

        static bool Live(Collider c) => c.enabled && c.gameObject.activeInHierarchy;

        static List<Collider> Colliders(GameObject g)
        {
            var found = g.GetComponents<Collider>().Where(Live).ToList();
            foreach (var child in g.transform.children)
                found.AddRange(Colliders(child.gameObject));
            return found;
        }

        internal static void StartCoroutine(MonoBehaviour owner, IEnumerator body)
        {
            var routine = new Routine { owner = owner, body = body };
            routines.Add(routine);
            Step(routine);
        }

        internal static void StopCoroutines(MonoBehaviour owner) => routines.RemoveAll(r => r.owner == owner);

        static void Step(Routine routine)
        {
            if (!routine.body.MoveNext())
            {
                routines.Remove(routine);
                return;
            }
            var wait = routine.body.Current;
            routine.time = wait is WaitForSeconds seconds ? Time.time + seconds.seconds : 0;
            routine.frame = wait is WaitForEndOfFrame ? frame : frame + 1;
        }
    }
}

namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text = "";
    }

    public class Image : Component
    {
        float fill = 1;
        public float fillAmount { get => fill; set => fill = Mathf.Clamp01(value); }
    }

    public class Toggle : Component
    {
        public bool isOn;
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static void LoadScene(string scene) => Engine.pendingScene = scene;
    }
}
