// Stand-in for the Unity engine, which can't be had here: only the members that src/ calls, and
// Engine, which runs the frames that the start drives. Nothing is drawn; no gravity, no collision
// response.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public float magnitude => (float)Math.Sqrt(x * x + y * y + z * z);
        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator *(Vector3 a, float f) => new Vector3(a.x * f, a.y * f, a.z * f);
    }

    public struct Quaternion
    {
    }

    public class HideInInspector : Attribute
    {
    }

    public enum KeyCode
    {
        Escape, LeftArrow, RightArrow
    }

    public class Object
    {
        public string name;

        public static void Destroy(GameObject obj) => obj.destroyed = true;

        /// <summary>
        /// The copy is always created active and without child objects, unlike Unity, where the
        /// clone keeps the original's active state and its children. Only the components after the
        /// Transform are copied here, by MemberwiseClone.
        /// </summary>
        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            GameObject copy = new GameObject(original.name);
            copy.tag = original.tag;
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            foreach (Component component in original.components.Skip(1))
            {
                Component clone = (Component)component.MemberwiseClone();
                clone.gameObject = copy;
                copy.components.Add(clone);
            }
            return copy;
        }
    }

    public class GameObject : Object
    {
        public string tag;
        public bool activeSelf = true;
        internal bool destroyed;
        internal List<Component> components = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
            AddComponent<Transform>();
            Engine.objects.Add(this);
        }

        public Transform transform => (Transform)components[0];
        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value) => activeSelf = value;

        public static GameObject Find(string name) => Engine.objects.Find(o => o.name == name && o.activeInHierarchy);

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T();
            component.gameObject = this;
            components.Add(component);
            return component;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
    }

    public class Component : Object
    {
        public GameObject gameObject;
        public Transform transform => gameObject.transform;

        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class MonoBehaviour : Component
    {
        internal bool started;
    }

    public class Transform : Component
    {
        public Vector3 localPosition;
        public Quaternion rotation;
        public Transform parent;

        /// <summary>
        /// Adds only the parent's position and ignores rotation and scale, unlike Unity's
        /// Transform.
        /// </summary>
        public Vector3 position
        {
            get { return parent == null ? localPosition : parent.position + localPosition; }
            set { localPosition = parent == null ? value : value - parent.position; }
        }
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
    }

    public class BoxCollider : Component
    {
        public Vector3 size;
    }

    public class AudioSource : Component
    {
        public float pitch;
    }

    public class Collision
    {
        public GameObject gameObject;
    }

    public static class Input
    {
        public static Vector3 acceleration;
        public static KeyCode? key;

        public static bool GetKey(KeyCode code) => key == code;
        /// <summary>
        /// True in every frame the key is set, the same as GetKey, unlike Unity, where GetKeyDown
        /// is true only in the frame the key goes down.
        /// </summary>
        public static bool GetKeyDown(KeyCode code) => key == code;
    }

    public static class Time
    {
        public static float timeScale = 1;
    }

    public static class Random
    {
        static System.Random random = new System.Random();

        public static int Range(int min, int max) => random.Next(min, max);
    }

    public static class Application
    {
        public static bool quit;

        public static void Quit() => quit = true;
    }

    public static class PlayerPrefs
    {
        const string file = "playerprefs.txt";
        static Dictionary<string, int> values;

        static Dictionary<string, int> Values => values ??= File.Exists(file) ? File.ReadAllLines(file).Select(l => l.Split('=')).ToDictionary(p => p[0], p => int.Parse(p[1])) : new Dictionary<string, int>();

        public static int GetInt(string key) => Values.GetValueOrDefault(key);

        public static void SetInt(string key, int value)
        {
            Values[key] = value;
            File.WriteAllLines(file, Values.Select(p => p.Key + "=" + p.Value));
        }
    }

    public static class Engine
    {
        public static List<GameObject> objects = new List<GameObject>();
        public static Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        public static string pending;
        static HashSet<(BoxCollider, BoxCollider)> touching = new HashSet<(BoxCollider, BoxCollider)>();

        public static void Frame(float seconds)
        {
            Load();
            List<MonoBehaviour> behaviours = Active<MonoBehaviour>().ToList();
            List<MonoBehaviour> fresh = behaviours.Where(b => !b.started).ToList();
            fresh.ForEach(b => Call(b, "Awake"));
            fresh.ForEach(b => b.started = true);
            fresh.ForEach(b => Call(b, "Start"));
            behaviours.ForEach(b => Call(b, "Update"));
            foreach (Rigidbody body in Active<Rigidbody>())
            {
                body.transform.position = body.transform.position + body.velocity * (seconds * Time.timeScale);
            }
            List<BoxCollider> boxes = Active<BoxCollider>().ToList();
            foreach (BoxCollider a in boxes)
            {
                foreach (BoxCollider b in boxes.Where(b => b != a))
                {
                    Vector3 d = a.transform.position - b.transform.position;
                    // Any two overlapping active boxes send OnCollisionEnter to both sides. Unity
                    // sends it only when at least one of them has a Rigidbody, and it also pushes
                    // them apart, which does not happen here.
                    if (Math.Abs(d.x) * 2 >= a.size.x + b.size.x || Math.Abs(d.y) * 2 >= a.size.y + b.size.y || Math.Abs(d.z) * 2 >= a.size.z + b.size.z)
                    {
                        touching.Remove((a, b));
                    }
                    else if (touching.Add((a, b)))
                    {
                        foreach (MonoBehaviour behaviour in a.gameObject.components.OfType<MonoBehaviour>())
                        {
                            Call(behaviour, "OnCollisionEnter", new Collision { gameObject = b.gameObject });
                        }
                    }
                }
            }
            objects.RemoveAll(o => o.destroyed);
            Load();
            Input.key = null;
        }

        static void Load()
        {
            if (pending != null)
            {
                objects.Clear();
                scenes[pending]();
                pending = null;
            }
        }

        public static IEnumerable<T> Active<T>() => objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<T>());

        static void Call(MonoBehaviour behaviour, string method, params object[] arguments) => behaviour.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(behaviour, arguments);
    }
}

namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text;
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static void LoadScene(string name) => Engine.pending = name;
    }
}
