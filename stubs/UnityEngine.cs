// Stand-in for the Unity engine (UnityEngine): a plain stand-in, not the engine. It keeps a scene
// tree of GameObjects, sends the scripts their messages by reflection and runs a frame each time
// the host (EngineHost) steps one. Nothing is drawn, heard or simulated.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Net.NetworkInformation;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        string objectName;
        internal bool destroyed, dying;

        public virtual string name { get { return objectName; } set { objectName = value; } }

        // As in Unity, a destroyed object compares equal to null.
        public static bool operator ==(Object a, Object b)
        {
            bool aNull = (object)a == null || a.destroyed, bNull = (object)b == null || b.destroyed;
            return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) { return !(a == b); }

        public static void Destroy(Object obj, float t = 0f) { EngineHost.Destroy(obj, t); }
        public static void DontDestroyOnLoad(Object obj) { ((obj as Component)?.gameObject ?? (GameObject)obj).keep = true; }
        /// <summary>
        /// Only a GameObject is cloned here; Unity also takes a component and returns the matching
        /// component of the copy.
        /// </summary>
        public static T Instantiate<T>(T original) where T : Object { return (T)(Object)EngineHost.Clone(original as GameObject); }
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            GameObject go = EngineHost.Clone(original as GameObject);
            go.transform.position = position;
            go.transform.rotation = rotation;
            return (T)(Object)go;
        }
        public static T FindObjectOfType<T>() where T : Object { return (T)FindObjectOfType(typeof(T)); }
        public static Object FindObjectOfType(Type type)
        {
            // Skips objects already passed to Destroy with no delay, whereas Unity still finds
            // them until the end of the frame.
            return EngineHost.Components().FirstOrDefault(c => type.IsInstanceOfType(c) && c.gameObject.activeInHierarchy && !EngineHost.Dying(c));
        }
    }

    public class GameObject : Object
    {
        /// <summary>
        /// Any string is taken as a tag here; Unity throws when the tag is not defined in the
        /// project.
        /// </summary>
        public string tag = "Untagged";
        public readonly Transform transform;
        internal bool active = true, keep;
        internal readonly List<Component> components = new List<Component>();

        public GameObject(string name = "GameObject")
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            components.Add(transform);
            EngineHost.roots.Add(this);
        }

        public bool activeSelf { get { return active; } }
        public bool activeInHierarchy
        {
            get { return active && (transform.parent != null ? transform.parent.gameObject.activeInHierarchy : EngineHost.roots.Contains(this)); }
        }

        public void SetActive(bool value)
        {
            bool was = activeInHierarchy;
            active = value;
            EngineHost.Changed(this, was);
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
        public Component AddComponent(Type type)
        {
            Component c = (Component)Activator.CreateInstance(type, true);
            c.gameObject = this;
            components.Add(c);
            if (activeInHierarchy) EngineHost.Wake(c);
            return c;
        }
        public T GetComponent<T>() { return components.OfType<T>().FirstOrDefault(); }
        public T[] GetComponents<T>() { return components.OfType<T>().ToArray(); }

        public void SendMessage(string methodName)
        {
            // A message that no component answers is ignored here; Unity's SendMessage logs an
            // error by default when there is no receiver.
            foreach (Component c in components.ToList()) EngineHost.Send(c, methodName);
        }

        public static GameObject FindGameObjectWithTag(string tag)
        {
            return EngineHost.SceneObjects().FirstOrDefault(g => g.tag == tag && g.activeInHierarchy);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject;
        internal bool awoken, started;

        public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
        public Transform transform { get { return gameObject.transform; } }
        public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
    }

    public class Transform : Component
    {
        public Vector3 position;
        public Quaternion rotation = Quaternion.identity;
        Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();

        public Transform parent { get { return parentTransform; } }
        public Transform GetChild(int index) { return children[index]; }

        /// <summary>
        /// worldPositionStays is ignored: position and rotation are left as they are, since this
        /// transform keeps no local values. Unity adjusts the local values when the flag is true.
        /// </summary>
        public void SetParent(Transform newParent, bool worldPositionStays = true)
        {
            bool was = gameObject.activeInHierarchy;
            if (parentTransform != null) parentTransform.children.Remove(this);
            else EngineHost.roots.Remove(gameObject);
            parentTransform = newParent;
            if (newParent != null) newParent.children.Add(this);
            else EngineHost.roots.Add(gameObject);
            EngineHost.Changed(gameObject, was);
        }
    }

    public class Behaviour : Component
    {
        bool isEnabled = true;

        public bool enabled
        {
            get { return isEnabled; }
            set
            {
                if (isEnabled == value) return;
                isEnabled = value;
                if (awoken && gameObject.activeInHierarchy) EngineHost.Send(this, value ? "OnEnable" : "OnDisable");
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        public void Invoke(string methodName, float time) { InvokeRepeating(methodName, time, -1f); }
        public void InvokeRepeating(string methodName, float time, float repeatRate)
        {
            EngineHost.Run(this, EngineHost.Invoking(this, methodName, time, repeatRate), true);
        }
        /// <summary>
        /// Runs even on an inactive object and returns nothing; Unity refuses to start a coroutine
        /// on an inactive object and returns a Coroutine.
        /// </summary>
        public void StartCoroutine(IEnumerator routine) { EngineHost.Run(this, routine, false); }
        public static void print(object message) { Debug.Log(message); }
    }

    /// <summary>
    /// What the host drives: frames, keys, the app's pause, and the scenes of the build.
    /// </summary>
    public static class EngineHost
    {
        public const float Step = 1f / 60f;
        internal static readonly List<GameObject> roots = new List<GameObject>();
        static readonly List<KeyValuePair<string, Action>> scenes = new List<KeyValuePair<string, Action>>();
        static readonly List<KeyValuePair<Object, float>> destroys = new List<KeyValuePair<Object, float>>();
        static readonly List<Routine> routines = new List<Routine>();
        static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
        static bool building;
        static int frame;
        internal static object pendingLoad;

        class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator steps;
            public bool invoke;
            public int frame;
            public float resumeAt;
        }

        public static void AddScene(string name, Action build) { scenes.Add(new KeyValuePair<string, Action>(name, build)); }

        /// <summary>Every object of the scene tree, parents before their children.</summary>
        public static IEnumerable<GameObject> SceneObjects()
        {
            return roots.ToList().SelectMany(Tree);
        }
        static IEnumerable<GameObject> Tree(GameObject go)
        {
            return new[] { go }.Concat(go.transform.children.ToList().SelectMany(t => Tree(t.gameObject)));
        }
        internal static IEnumerable<Component> Components() { return SceneObjects().SelectMany(g => g.components.ToList()); }
        static List<MonoBehaviour> LiveScripts() { return Components().OfType<MonoBehaviour>().Where(mb => mb.gameObject.activeInHierarchy).ToList(); }

        /// <summary>Takes an object out of the scene, so that it serves as a prefab.</summary>
        public static GameObject Prefab(GameObject go) { roots.Remove(go); return go; }

        public static void LoadScene(object nameOrIndex)
        {
            int index = nameOrIndex is int ? (int)nameOrIndex : scenes.FindIndex(s => s.Key == (string)nameOrIndex);
            if (index < 0 || index >= scenes.Count)
            {
                Debug.Log("Scene not in the build: " + nameOrIndex);
                return;
            }
            foreach (GameObject go in roots.ToList()) if (!go.keep) DestroyNow(go);
            building = true;
            scenes[index].Value();
            building = false;
            foreach (GameObject go in roots.ToList()) Wake(go);
        }

        public static void Frame()
        {
            frame++;
            // Every frame lasts a fixed 1/60 s times timeScale; Unity measures the real time
            // between frames.
            Time.deltaTime = Step * Time.timeScale;
            Time.time += Time.deltaTime;
            List<MonoBehaviour> live = LiveScripts();
            foreach (MonoBehaviour mb in live)
            {
                if (!mb.started && mb.enabled && !Dying(mb))
                {
                    mb.started = true;
                    Send(mb, "Start");
                }
            }
            foreach (MonoBehaviour mb in live) if (mb.started && mb.enabled && mb.gameObject.activeInHierarchy && !Dying(mb)) Send(mb, "Update");
            foreach (Routine r in routines.ToList()) if (r.frame < frame && Time.time >= r.resumeAt) Advance(r);
            foreach (var d in destroys.ToList())
            {
                if (d.Value <= Time.time)
                {
                    destroys.Remove(d);
                    DestroyNow(d.Key);
                }
            }
            if (pendingLoad != null)
            {
                object scene = pendingLoad;
                pendingLoad = null;
                LoadScene(scene);
            }
            Input.down.Clear();
            Input.up.Clear();
        }

        public static void PressKey(KeyCode key) { Input.held.Add(key); Input.down.Add(key); }
        public static void ReleaseKey(KeyCode key) { Input.held.Remove(key); Input.up.Add(key); }

        public static void ApplicationPause(bool paused)
        {
            foreach (MonoBehaviour mb in LiveScripts()) Send(mb, "OnApplicationPause", paused);
        }

        /// <summary>A fresh start: every object destroyed, no scenes, saved values and time reset.</summary>
        public static void Reset()
        {
            foreach (GameObject go in roots.ToList()) DestroyNow(go);
            scenes.Clear();
            destroys.Clear();
            routines.Clear();
            pendingLoad = null;
            Time.time = 0f;
            Time.timeScale = 1f;
            Input.held.Clear();
            PlayerPrefs.DeleteAll();
            Application.internetReachability = null;
        }

        internal static void Send(Component c, string methodName, object arg = null)
        {
            string key = c.GetType().FullName + "." + methodName + (arg == null ? "()" : "(arg)");
            MethodInfo method;
            if (!methods.TryGetValue(key, out method))
            {
                for (Type t = c.GetType(); t != null && method == null; t = t.BaseType)
                {
                    method = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .FirstOrDefault(m => m.Name == methodName && m.GetParameters().Length == (arg == null ? 0 : 1));
                }
                methods[key] = method;
            }
            if (method == null) return;
            try
            {
                IEnumerator routine = method.Invoke(c, arg == null ? null : new[] { arg }) as IEnumerator;
                if (routine != null) Run((MonoBehaviour)c, routine, false);
            }
            catch (TargetInvocationException e)
            {
                Debug.Log(e.InnerException.GetType().Name + " in " + c.GetType().Name + "." + methodName + ": " + e.InnerException.Message);
            }
        }

        internal static void Wake(Component c)
        {
            if (building) return;
            if (!c.awoken)
            {
                c.awoken = true;
                Send(c, "Awake");
            }
            if (c is Behaviour && ((Behaviour)c).enabled) Send(c, "OnEnable");
        }
        static void Wake(GameObject go)
        {
            if (building || !go.activeInHierarchy) return;
            foreach (Component c in go.components.ToList()) Wake(c);
            foreach (Transform child in go.transform.children.ToList()) Wake(child.gameObject);
        }
        static void Sleep(GameObject go)
        {
            foreach (Component c in go.components.ToList())
            {
                if (c.awoken && c is Behaviour && ((Behaviour)c).enabled) Send(c, "OnDisable");
                routines.RemoveAll(r => r.owner == c && !r.invoke);
            }
            foreach (Transform child in go.transform.children.ToList()) if (child.gameObject.active) Sleep(child.gameObject);
        }
        internal static void Changed(GameObject go, bool wasActive)
        {
            if (!wasActive && go.activeInHierarchy) Wake(go);
            else if (wasActive && !go.activeInHierarchy) Sleep(go);
        }

        internal static bool Dying(Component c)
        {
            for (Transform t = c.transform; t != null; t = t.parent) if (t.gameObject.dying) return true;
            return c.dying;
        }

        internal static void Destroy(Object obj, float t)
        {
            if ((object)obj == null) return;
            if (t <= 0f) obj.dying = true;
            destroys.Add(new KeyValuePair<Object, float>(obj, Time.time + t));
        }
        static void DestroyNow(Object obj)
        {
            if (obj.destroyed) return;
            GameObject go = obj as GameObject;
            if (go != null)
            {
                if (go.activeInHierarchy) Sleep(go);
                foreach (Transform child in go.transform.children.ToList()) DestroyNow(child.gameObject);
                foreach (Component c in go.components.ToList()) DestroyNow(c);
                if (go.transform.parent != null) go.transform.parent.children.Remove(go.transform);
                roots.Remove(go);
            }
            Component component = obj as Component;
            if (component != null)
            {
                if (go == null && component.gameObject.activeInHierarchy && component is Behaviour && ((Behaviour)component).enabled) Send(component, "OnDisable");
                if (component.awoken) Send(component, "OnDestroy");
                component.gameObject.components.Remove(component);
                routines.RemoveAll(r => r.owner == component);
            }
            obj.destroyed = true;
        }

        internal static GameObject Clone(GameObject original)
        {
            var map = new Dictionary<Object, Object>();
            bool wasBuilding = building;
            building = true;
            GameObject copy = CopyTree(original, map);
            foreach (var pair in map.Where(p => p.Key is Component && !(p.Key is Transform)))
            {
                for (Type t = pair.Key.GetType(); t != typeof(Component); t = t.BaseType)
                {
                    // Every instance field is copied, private ones too, and Object references and
                    // arrays that point into the copied tree are remapped. Unity's Instantiate
                    // copies only serialized fields.
                    foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        object value = f.GetValue(pair.Key);
                        Object reference = value as Object;
                        Object[] array = value as Object[];
                        if ((object)reference != null && map.ContainsKey(reference)) value = map[reference];
                        else if (array != null)
                        {
                            Array mapped = Array.CreateInstance(array.GetType().GetElementType(), array.Length);
                            for (int i = 0; i < array.Length; i++) mapped.SetValue((object)array[i] != null && map.ContainsKey(array[i]) ? map[array[i]] : array[i], i);
                            value = mapped;
                        }
                        f.SetValue(pair.Value, value);
                    }
                }
            }
            building = wasBuilding;
            copy.name = original.name + "(Clone)";
            Wake(copy);
            return copy;
        }
        static GameObject CopyTree(GameObject original, Dictionary<Object, Object> map)
        {
            GameObject copy = new GameObject(original.name) { tag = original.tag, active = original.active };
            copy.transform.position = original.transform.position;
            copy.transform.rotation = original.transform.rotation;
            map[original] = copy;
            map[original.transform] = copy.transform;
            foreach (Component c in original.components.Where(c => !(c is Transform))) map[c] = copy.AddComponent(c.GetType());
            foreach (Transform child in original.transform.children) CopyTree(child.gameObject, map).transform.SetParent(copy.transform, false);
            return copy;
        }

        internal static void Run(MonoBehaviour owner, IEnumerator steps, bool invoke)
        {
            var r = new Routine { owner = owner, steps = steps, invoke = invoke };
            routines.Add(r);
            Advance(r);
        }
        static void Advance(Routine r)
        {
            bool more;
            try
            {
                more = r.steps.MoveNext();
            }
            catch (Exception e)
            {
                Debug.Log(e.GetType().Name + " in " + r.owner.GetType().Name + ": " + e.Message);
                more = false;
            }
            if (!more)
            {
                routines.Remove(r);
                return;
            }
            // Anything yielded other than WaitForSeconds, a WWW included, waits one frame here; in
            // Unity a WWW waits until its download is done.
            WaitForSeconds wait = r.steps.Current as WaitForSeconds;
            r.frame = frame;
            r.resumeAt = Time.time + (wait != null ? wait.seconds : 0f);
        }
        internal static IEnumerator Invoking(MonoBehaviour owner, string methodName, float time, float repeatRate)
        {
            yield return new WaitForSeconds(time);
            while (true)
            {
                Send(owner, methodName);
                if (repeatRate < 0f) yield break;
                yield return new WaitForSeconds(repeatRate);
            }
        }
    }

    public static class Time
    {
        public static float time, deltaTime, timeScale = 1f;
    }

    /// <summary>
    /// Only these three keys exist here, so the player's key command accepts no other name; Unity's
    /// KeyCode has every key.
    /// </summary>
    public enum KeyCode { Escape, F, G }

    public static class Input
    {
        internal static readonly HashSet<KeyCode> held = new HashSet<KeyCode>(), down = new HashSet<KeyCode>(), up = new HashSet<KeyCode>();
        public static bool GetKey(KeyCode key) { return held.Contains(key); }
        public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }
        public static bool GetKeyUp(KeyCode key) { return up.Contains(key); }
    }

    /// <summary>Saved values, kept in memory for the run.</summary>
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, object> values = new Dictionary<string, object>();
        public static int GetInt(string key, int defaultValue = 0) { object v; return values.TryGetValue(key, out v) && v is int ? (int)v : defaultValue; }
        public static void SetInt(string key, int value) { values[key] = value; }
        public static string GetString(string key, string defaultValue = "") { object v; return values.TryGetValue(key, out v) && v is string ? (string)v : defaultValue; }
        public static void SetString(string key, string value) { values[key] = value; }
        public static bool HasKey(string key) { return values.ContainsKey(key); }
        public static void DeleteAll() { values.Clear(); }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
    }

    public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

    public static class Application
    {
        public static string bundleIdentifier = "", productName = "";
        /// <summary>
        /// Nullable and settable here, so the host can force a value or clear it; Unity's
        /// internetReachability is a read-only, non-nullable enum.
        /// </summary>
        static NetworkReachability? reachability;

        /// <summary>Reads the machine's network, unless the host has set it.</summary>
        public static NetworkReachability? internetReachability
        {
            // Without an override, any available network counts as a local area network; carrier
            // data is never reported.
            get { return reachability ?? (NetworkInterface.GetIsNetworkAvailable() ? NetworkReachability.ReachableViaLocalAreaNetwork : NetworkReachability.NotReachable); }
            set { reachability = value; }
        }

        /// <summary>
        /// Only prints the address; Unity opens it outside the app.
        /// </summary>
        public static void OpenURL(string url) { Debug.Log("OpenURL: " + url); }
        public static void LoadLevel(string name) { EngineHost.pendingLoad = name; }
        public static void LoadLevel(int index) { EngineHost.pendingLoad = index; }
    }

    public class AsyncOperation
    {
    }

    public static class Resources
    {
        /// <summary>
        /// Unloads nothing here.
        /// </summary>
        public static AsyncOperation UnloadUnusedAssets() { return new AsyncOperation(); }
    }

    public class WaitForSeconds
    {
        public readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public static class Random
    {
        static readonly System.Random random = new System.Random();
        public static int Range(int min, int max) { return random.Next(min, max); }
    }

    public static class Mathf
    {
        public static float Clamp01(float value) { return Math.Max(0f, Math.Min(1f, value)); }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class HideInInspector : Attribute
    {
    }

    public class Texture2D : Object
    {
        public readonly int width, height;
        public Texture2D(int width, int height) { this.width = width; this.height = height; }
    }

    public class Sprite : Object
    {
        /// <summary>
        /// Every argument is ignored and the sprite holds no image; Unity builds it from the
        /// texture's rect.
        /// </summary>
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit) { return new Sprite(); }
    }

    public struct Rect
    {
        public float x, y, width, height;
        public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
    }

    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
    }

    public struct Quaternion
    {
        public float x, y, z, w;
        public static readonly Quaternion identity = new Quaternion { w = 1f };
    }

    public class AudioSource : Behaviour
    {
        /// <summary>
        /// Only prints the object's name; no audio is played.
        /// </summary>
        public void Play() { Debug.Log("Sound: " + name); }
    }

    /// <summary>No download here: the address is kept and the texture left as it was.</summary>
    public class WWW
    {
        public readonly string url;
        public WWW(string url) { this.url = url; }
        public void LoadImageIntoTexture(Texture2D texture) { }
    }
}
