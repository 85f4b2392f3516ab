// Stand-in for the Unity engine, which cannot be had here: only the types and members that the
// game's scripts call, doing the engine's work for them. The player (Player.cs) runs its frames.
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;

        // builds a new copy of a prefab under the parent, named as Unity names it
        public static T Instantiate<T>(T original, Transform parent) where T : Object
        {
            // Builds a fresh copy from the prefab's layout file. Unity instead copies the
            // original's current state, so any change made to the original at run time is not
            // carried into the copy here.
            return Engine.Build((original as GameObject).layout, parent, original.name + "(Clone)") as T;
        }

        // takes effect at the end of the frame
        public static void Destroy(Object obj)
        {
            // Only a GameObject can be passed: a component makes the cast throw, while Unity's
            // Destroy also removes single components.
            Engine.destroying.Add((GameObject)obj);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject;
        public Transform transform { get { return gameObject.transform; } }

        public T GetComponent<T>() where T : Component
        {
            return gameObject.GetComponent<T>();
        }

        // what the component shows on the screen, if anything
        internal virtual string Show() { return null; }
    }

    public class Behaviour : Component { }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;

        public void Invoke(string methodName, float time)
        {
            Engine.invokes.Add(new Engine.Call { target = this, method = methodName, due = Engine.time + time });
        }

        public void CancelInvoke(string methodName)
        {
            Engine.invokes.RemoveAll(c => c.target == this && c.method == methodName);
        }

        // calls a method without parameters found by name, as Unity does, private ones included
        internal bool Call(string methodName)
        {
            for (System.Type t = GetType(); t != typeof(MonoBehaviour); t = t.BaseType)
            {
                MethodInfo m = t.GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, System.Type.EmptyTypes, null);
                if (m != null)
                {
                    m.Invoke(this, null);
                    return true;
                }
            }
            return false;
        }
    }

    public class GameObject : Object
    {
        public string tag;
        public Transform transform = new RectTransform();
        internal bool activeSelf = true;
        internal string button;
        internal string[] layout;
        internal List<Component> components = new List<Component>();

        internal GameObject()
        {
            Engine.Add(this, transform);
        }

        public void SetActive(bool value)
        {
            activeSelf = value;
        }

        public T GetComponent<T>() where T : Component
        {
            return (T)components.Find(c => c is T);
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T component = (T)Engine.Add(this, new T());
            (component as MonoBehaviour)?.Call("Awake");
            return component;
        }

        public static GameObject Find(string name)
        {
            // Only the object's own flag and exact name are checked. Unlike Unity, an object under
            // an inactive parent is still found, and a path with slashes matches nothing.
            return Engine.objects.Find(o => o.name == name && o.activeSelf);
        }

        public static GameObject FindGameObjectWithTag(string tag)
        {
            return Engine.objects.Find(o => o.tag == tag && o.activeSelf);
        }
    }

    public class Transform : Component
    {
        public Vector3 localPosition;
        internal Transform parent;
        internal List<Transform> children = new List<Transform>();

        // sees inactive children too
        public Transform Find(string name)
        {
            // A path with slashes finds nothing here, while Unity's Transform.Find follows it down
            // the hierarchy.
            return children.Find(c => c.gameObject.name == name);
        }
    }

    public class RectTransform : Transform
    {
        public Vector2 sizeDelta;
    }

    public struct Vector2
    {
        public float x, y;

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }
    }

    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }
    }

    public struct Rect
    {
        public float width, height;
    }

    public class Sprite : Object
    {
        public Rect textureRect;
    }

    public class AudioClip : Object { }

    // the speaker is a device: it prints each sound that starts or stops
    public class AudioSource : Behaviour
    {
        /// <summary>
        /// playOnAwake is never read, so no sound starts by itself, while Unity plays the clip on
        /// Awake when it is set.
        /// </summary>
        public bool playOnAwake = true, loop;
        public float volume = 1;
        public AudioClip clip;
        private bool playing;

        public void Play()
        {
            playing = true;
            Speaker("play", clip);
        }

        public void Stop()
        {
            if (playing) Speaker("stop", clip);
            playing = false;
        }

        public void PlayOneShot(AudioClip clip)
        {
            Speaker("play", clip);
        }

        private void Speaker(string what, AudioClip sound)
        {
            System.Console.WriteLine("sound: " + what + " " + sound.name + " volume " + volume);
        }
    }

    public class Animator : Behaviour
    {
        internal string state;

        public void Play(string stateName)
        {
            state = stateName;
        }

        internal override string Show() { return "anim=" + state; }
    }

    public static class Resources
    {
        public static Object Load(string path)
        {
            // Without a type this stub loads only a prefab layout, while Unity's untyped Load
            // returns an asset of any type found at the path.
            return Load(path, typeof(GameObject));
        }

        public static T Load<T>(string path) where T : Object
        {
            return (T)Load(path, typeof(T));
        }

        // a prefab is a layout (.txt), a sprite a PNG, an audio clip a WAV; no file gives null
        public static Object Load(string path, System.Type type)
        {
            string file = Engine.Asset("Resources/" + path + (type == typeof(Sprite) ? ".png" : type == typeof(AudioClip) ? ".wav" : ".txt"));
            string name = Path.GetFileName(path);
            if (!File.Exists(file)) return null;
            if (type == typeof(AudioClip)) return new AudioClip { name = name };
            if (type != typeof(Sprite)) return new GameObject { name = name, layout = File.ReadAllLines(file) };
            byte[] png = File.ReadAllBytes(file);
            return new Sprite { name = name, textureRect = new Rect { width = BigEndian(png, 16), height = BigEndian(png, 20) } };
        }

        private static int BigEndian(byte[] bytes, int at)
        {
            return bytes[at] << 24 | bytes[at + 1] << 16 | bytes[at + 2] << 8 | bytes[at + 3];
        }
    }

    public static class Time
    {
        public static float deltaTime;
    }

    public static class Random
    {
        private static System.Random random = new System.Random();

        public static int Range(int min, int max)
        {
            return random.Next(min, max);
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            System.Console.WriteLine(message);
        }
    }

    // the engine's own work: the objects, their frames, layouts and scenes
    internal static class Engine
    {
        internal class Call
        {
            public MonoBehaviour target;
            public string method;
            public double due;
        }

        internal static List<GameObject> objects = new List<GameObject>();
        internal static List<GameObject> destroying = new List<GameObject>();
        internal static List<Call> invokes = new List<Call>();
        internal static double time;
        internal static int scene = -1;

        internal static string Asset(string path)
        {
            return Path.Combine(System.AppContext.BaseDirectory, path);
        }

        internal static Component Add(GameObject go, Component component)
        {
            component.gameObject = go;
            go.components.Add(component);
            return component;
        }

        // builds a layout, one object a line: its path ("." the root), then its parts; gives the root
        internal static GameObject Build(string[] layout, Transform parent, string rootName)
        {
            Dictionary<string, GameObject> made = new Dictionary<string, GameObject>();
            List<MonoBehaviour> awake = new List<MonoBehaviour>();
            foreach (string line in layout)
            {
                string[] parts = line.Split(' ', System.StringSplitOptions.RemoveEmptyEntries);
                if (parts.Length == 0 || parts[0].StartsWith("#")) continue;
                string path = parts[0];
                int slash = path.LastIndexOf('/');
                Transform at = slash >= 0 ? made[path.Substring(0, slash)].transform : path != "." && made.ContainsKey(".") ? made["."].transform : parent;
                string name = path == "." ? rootName : path.Substring(slash + 1);
                if (parts.Length > 1 && parts[1].StartsWith("prefab="))
                {
                    made[path] = Build(((GameObject)Resources.Load("Prefabs/" + parts[1].Substring(7))).layout, at, name);
                    continue;
                }
                GameObject go = made[path] = new GameObject { name = name };
                go.transform.parent = at;
                at?.children.Add(go.transform);
                objects.Add(go);
                for (int i = 1; i < parts.Length; i++)
                {
                    string[] part = parts[i].Split('=', 2);
                    string value = part.Length > 1 ? part[1] : null;
                    switch (part[0])
                    {
                        case "inactive": go.activeSelf = false; break;
                        case "tag": go.tag = value; break;
                        case "button": go.button = value; break;
                        case "Text": Add(go, new UI.Text { text = value }); break;
                        case "Image": Add(go, new UI.Image()); break;
                        case "Slider": Add(go, new UI.Slider { moved = value }); break;
                        case "Animator": Add(go, new Animator { state = value }); break;
                        default: awake.Add((MonoBehaviour)Add(go, (Component)System.Activator.CreateInstance(typeof(Engine).Assembly.GetType(part[0])))); break;
                    }
                }
            }
            // Awake runs here even for scripts on objects built inactive, while Unity waits until
            // such an object is first active.
            awake.ForEach(b => b.Call("Awake"));
            return made.GetValueOrDefault(".");
        }

        // calls the method on the nearest script at or above the object
        internal static bool Send(GameObject go, string method)
        {
            for (Transform t = go.transform; t != null; t = t.parent)
            {
                foreach (Component c in t.gameObject.components.ToArray())
                {
                    if (c is MonoBehaviour b && b.Call(method)) return true;
                }
            }
            return false;
        }

        internal static void LoadScene(int n)
        {
            objects.Clear();
            invokes.Clear();
            Build(File.ReadAllLines(Asset("stubs/Scene" + n + ".txt")), null, null);
        }

        private static List<MonoBehaviour> Behaviours()
        {
            List<MonoBehaviour> all = new List<MonoBehaviour>();
            foreach (GameObject go in objects.FindAll(o => o.activeSelf))
            {
                foreach (Component c in go.components)
                {
                    if (c is MonoBehaviour b) all.Add(b);
                }
            }
            return all;
        }

        // one frame: Start once before the first Update, Update, due invokes, then destroys and scene loads
        internal static void Frame(float step)
        {
            Time.deltaTime = step;
            time += step;
            List<MonoBehaviour> fresh;
            while ((fresh = Behaviours().FindAll(b => !b.started)).Count > 0)
            {
                foreach (MonoBehaviour b in fresh)
                {
                    b.started = true;
                    b.Call("Start");
                }
            }
            Behaviours().ForEach(b => b.Call("Update"));
            foreach (Call call in invokes.FindAll(c => c.due <= time))
            {
                if (invokes.Remove(call)) call.target.Call(call.method);
            }
            foreach (GameObject go in destroying)
            {
                go.transform.parent?.children.Remove(go.transform);
                Forget(go);
            }
            destroying.Clear();
            if (scene >= 0) LoadScene(scene);
            scene = -1;
        }

        // an object's pending invokes die with it
        private static void Forget(GameObject go)
        {
            objects.Remove(go);
            invokes.RemoveAll(c => c.target.gameObject == go);
            go.transform.children.ForEach(c => Forget(c.gameObject));
        }
    }
}

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text;

        internal override string Show() { return string.IsNullOrEmpty(text) ? null : text; }
    }

    public class Image : Behaviour
    {
        public Sprite sprite;

        public RectTransform rectTransform { get { return (RectTransform)transform; } }

        internal override string Show()
        {
            return sprite == null ? "picture" : "picture=" + sprite.name + " " + rectTransform.sizeDelta.x + "x" + rectTransform.sizeDelta.y;
        }
    }

    // moving it calls its method, as Unity's onValueChanged does
    public class Slider : Behaviour
    {
        internal string moved;
        private float current;

        public float value
        {
            get { return current; }
            set
            {
                // The range is fixed at 0 to 1, where Unity uses the slider's minValue and
                // maxValue. The method is also called with no argument, where Unity's
                // onValueChanged hands the new value to its listeners.
                value = System.Math.Clamp(value, 0f, 1f);
                if (value == current) return;
                current = value;
                Engine.Send(gameObject, moved);
            }
        }

        internal override string Show() { return "slider=" + current; }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        // replaces every object with the scene's, at the end of the frame
        public static void LoadScene(int sceneBuildIndex)
        {
            Engine.scene = sceneBuildIndex;
        }
    }
}
