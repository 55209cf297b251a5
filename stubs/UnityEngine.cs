// Stand-in for the Unity engine, which cannot be had here. It holds only the members the game's
// scripts call, the engine's life cycle as Unity runs it (Engine), and the few hooks the example
// player drives it through. It renders nothing and simulates no physics.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;

        // Unity lets a reference stand as a test of whether it is assigned.
        public static implicit operator bool(Object obj)
        {
            // Unity also treats a destroyed object as false; this stub tests only for null.
            return !ReferenceEquals(obj, null);
        }

        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            // Unity copies the object's components and children; this copy keeps only the name,
            // tag, active state, position and rotation.
            GameObject copy = new GameObject(original.name + "(Clone)");
            copy.tag = original.tag;
            copy.SetActive(original.activeSelf);
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            return copy;
        }

        public static Object FindObjectOfType(Type type)
        {
            // Unity skips inactive objects by default; this stub returns the first match on any
            // object, active or not.
            return Engine.Components().FirstOrDefault(type.IsInstanceOfType);
        }
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public readonly Transform transform;
        readonly List<Component> components = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            components.Add(transform);
            Engine.objects.Add(this);
        }

        public bool activeSelf { get; private set; } = true;

        // Objects here have no parents, so an object is in the hierarchy when it is active itself.
        public bool activeInHierarchy
        {
            get { return activeSelf; }
        }

        public void SetActive(bool value)
        {
            // Unlike Unity, this sends no OnEnable or OnDisable.
            activeSelf = value;
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public Component AddComponent(Type type)
        {
            Component component = (Component)Activator.CreateInstance(type);
            component.gameObject = this;
            components.Add(component);
            // Awake is sent here even on an inactive object, whereas Unity waits until the object
            // becomes active.
            Engine.Send(component, "Awake");
            if (activeSelf)
                Engine.Send(component, "OnEnable");
            return component;
        }

        public T GetComponent<T>()
        {
            return components.OfType<T>().FirstOrDefault();
        }

        public T[] GetComponents<T>()
        {
            return components.OfType<T>().ToArray();
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public Transform transform
        {
            get { return gameObject.transform; }
        }
    }

    public class MonoBehaviour : Component
    {
        public static void print(object message)
        {
            Debug.Log(message);
        }
    }

    public class Transform : Component
    {
        public Vector3 position;
        public Quaternion rotation = Quaternion.identity;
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

        public static Vector3 zero
        {
            get { return new Vector3(0, 0, 0); }
        }

        public override string ToString()
        {
            return "(" + x + ", " + y + ", " + z + ")";
        }
    }

    public struct Quaternion
    {
        public float x, y, z, w;

        public static Quaternion identity
        {
            get { return new Quaternion { w = 1 }; }
        }
    }

    public struct Matrix4x4
    {
        System.Numerics.Matrix4x4 values;

        public static Matrix4x4 identity
        {
            get { return new Matrix4x4 { values = System.Numerics.Matrix4x4.Identity }; }
        }

        public float this[int row, int column]
        {
            get { return values[row, column]; }
            set { values[row, column] = value; }
        }

        public override string ToString()
        {
            System.Numerics.Matrix4x4 m = values;
            return string.Join(" | ", Enumerable.Range(0, 4).Select(row =>
                string.Join(" ", Enumerable.Range(0, 4).Select(column => m[row, column]))));
        }
    }

    public class Camera : Component
    {
        public Matrix4x4 projectionMatrix = Matrix4x4.identity;

        public static Camera main
        {
            // Unity's Camera.main looks only at enabled cameras; this stub also finds one on an
            // inactive object.
            get { return Engine.Components().OfType<Camera>().FirstOrDefault(c => c.gameObject.tag == "MainCamera"); }
        }
    }

    public class Collider : Component
    {
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
    }

    public class AudioSource : Component
    {
        public bool isPlaying;

        public void Play()
        {
            isPlaying = true;
        }
    }

    public static class AudioListener
    {
        public static float volume = 1;
    }

    public class Sprite : Object
    {
    }

    public static class Time
    {
        public static float timeScale = 1;
        public static float deltaTime { get; internal set; }
        public static int frameCount { get; internal set; }
    }

    public static class PlayerPrefs
    {
        /// <summary>
        /// Holds only ints, and only in memory for this process. Unity's PlayerPrefs also keeps
        /// floats and strings and saves them between runs.
        /// </summary>
        static readonly SortedDictionary<string, int> values = new SortedDictionary<string, int>();

        // Every saved key, for the player's "prefs" command.
        public static IEnumerable<KeyValuePair<string, int>> All
        {
            get { return values; }
        }

        public static int GetInt(string key)
        {
            return values.TryGetValue(key, out int value) ? value : 0;
        }

        public static void SetInt(string key, int value)
        {
            values[key] = value;
        }

        public static bool HasKey(string key)
        {
            return values.ContainsKey(key);
        }

        public static void DeleteAll()
        {
            values.Clear();
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }

        public static void LogError(object message)
        {
            Console.WriteLine("Error: " + message);
        }
    }

    public static class Application
    {
        public static int targetFrameRate;
    }

    public enum KeyCode
    {
        Escape
    }

    public static class Input
    {
        static readonly HashSet<KeyCode> held = new HashSet<KeyCode>();

        // The player holds a key down through the next frame.
        public static void Hold(KeyCode key)
        {
            held.Add(key);
        }

        internal static void Release()
        {
            held.Clear();
        }

        public static bool GetKey(KeyCode key)
        {
            return held.Contains(key);
        }
    }

    public static class Random
    {
        static readonly System.Random generator = new System.Random();

        public static int Range(int min, int max)
        {
            return generator.Next(min, max);
        }
    }

    public static class Mathf
    {
        public static int RoundToInt(float f)
        {
            return (int)Math.Round(f);
        }

        public static float Abs(float f)
        {
            return Math.Abs(f);
        }
    }

    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header)
        {
        }
    }

    public class SerializeField : Attribute
    {
    }

    /// <summary>
    /// The engine's life cycle: Awake and OnEnable when a component is added, Start once before its
    /// first Update, Update once a frame on active objects, OnDestroy when the scene unloads. The
    /// methods are found by name, and an exception in one is logged while the frame goes on.
    /// </summary>
    public static class Engine
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        static readonly HashSet<Component> started = new HashSet<Component>();
        static string sceneToLoad;
        internal static string activeScene = "";

        // Builds a scene's objects by name; the player sets it, as Unity reads scene files.
        public static Action<string> SceneBuilder;

        public static Component[] Components()
        {
            return objects.SelectMany(o => o.GetComponents<Component>()).ToArray();
        }

        internal static void LoadSceneNextFrame(string name)
        {
            sceneToLoad = name;
        }

        public static void LoadScene(string name)
        {
            foreach (Component component in Components())
                Send(component, "OnDestroy");

            objects.Clear();
            started.Clear();
            sceneToLoad = null;
            activeScene = name;
            SceneBuilder(name);
        }

        public static void RunFrame(float seconds)
        {
            if (sceneToLoad != null)
                LoadScene(sceneToLoad);

            Time.deltaTime = seconds * Time.timeScale;
            Time.frameCount++;

            foreach (Component component in Components())
            {
                if (component.gameObject.activeInHierarchy && started.Add(component))
                    Send(component, "Start");
            }

            // A component added or activated during this frame's Starts waits for its own Start.
            foreach (Component component in Components())
            {
                if (component.gameObject.activeInHierarchy && started.Contains(component))
                    Send(component, "Update");
            }

            Input.Release();
        }

        public static void Send(Component component, string message, params object[] args)
        {
            const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
            MethodInfo method = component.GetType().GetMethod(message, flags, null, Type.GetTypeArray(args), null);
            if (method != null)
                Invoke(component, method, args);
        }

        public static void Invoke(object target, MethodInfo method, object[] args)
        {
            try
            {
                method.Invoke(target, args);
            }
            catch (TargetInvocationException e)
            {
                Exception cause = e.InnerException;
                Debug.LogError(cause.GetType().Name + ": " + cause.Message + " (in " + cause.TargetSite?.DeclaringType?.Name + "." + cause.TargetSite?.Name + ")");
            }
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name;
    }

    public static class SceneManager
    {
        public static Scene GetActiveScene()
        {
            return new Scene { name = Engine.activeScene };
        }

        // As in Unity, the scene changes at the start of the next frame.
        public static void LoadScene(string sceneName)
        {
            Engine.LoadSceneNextFrame(sceneName);
        }
    }
}

namespace UnityEngine.UI
{
    public class Image : MonoBehaviour
    {
        public float fillAmount = 1;
        public Sprite sprite;
    }

    public class Button : MonoBehaviour
    {
        public bool interactable = true;
    }

    public class Text : MonoBehaviour
    {
        public string text = "";
    }

    public class Slider : MonoBehaviour
    {
        public float value;
        public float maxValue = 1;
    }
}

namespace UnityEngine.EventSystems
{
}
