// A plain stand-in for the Unity engine (namespace UnityEngine): only the members that the scripts
// and stubs/Player call, each doing its real work. No renderer, physics, input system or editor.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.Json;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public class Object
    {
        public string name;

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            GameObject source = original as GameObject ?? (original as Component).gameObject;
            GameObject clone = source.Clone(null);
            clone.name += "(Clone)";
            clone.transform.position = position;
            clone.transform.rotation = rotation;
            if (original is GameObject)
            {
                return clone as T;
            }
            return clone.components[source.components.IndexOf(original as Component)] as T;
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool destroyed;
        public bool activeSelf { get; private set; } = true;
        public Transform transform => (Transform)components[0];
        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public GameObject(string name)
        {
            this.name = name;
            AddComponent(typeof(Transform));
            SceneManager.objects.Add(this);
        }

        /// <summary>
        /// Only the flag changes: no OnEnable or OnDisable runs and coroutines keep going, whereas
        /// Unity stops an object's coroutines when it is deactivated.
        /// </summary>
        public void SetActive(bool value)
        {
            activeSelf = value;
        }

        public Component AddComponent(Type type)
        {
            Component component = (Component)Activator.CreateInstance(type);
            component.gameObject = this;
            components.Add(component);
            return component;
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public Component GetComponent(Type type)
        {
            return components.FirstOrDefault(type.IsInstanceOfType);
        }

        public T GetComponent<T>() where T : Component
        {
            return components.OfType<T>().FirstOrDefault();
        }

        internal GameObject Clone(Transform parent)
        {
            GameObject clone = new GameObject(name) { activeSelf = activeSelf };
            clone.transform.SetParent(parent);
            clone.transform.localPosition = transform.localPosition;
            clone.transform.localScale = transform.localScale;
            clone.transform.rotation = transform.rotation;
            foreach (Component component in components.Skip(1))
            {
                clone.components.Add(component.CopyTo(clone));
            }
            foreach (Transform child in transform)
            {
                child.gameObject.Clone(clone.transform);
            }
            return clone;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;

        public T GetComponent<T>() where T : Component
        {
            return gameObject.GetComponent<T>();
        }

        public T GetComponentInParent<T>() where T : Component
        {
            return GetComponent<T>() ?? transform.parent?.GetComponentInParent<T>();
        }

        public T[] GetComponentsInChildren<T>() where T : Component
        {
            return gameObject.components.OfType<T>().Concat(transform.children.SelectMany(child => child.GetComponentsInChildren<T>())).ToArray();
        }

        internal Component CopyTo(GameObject owner)
        {
            // This is a shallow copy, so fields that point at the original's components, objects
            // or lists keep pointing there; Unity remaps references inside the cloned hierarchy
            // and copies serialized lists.
            Component copy = (Component)MemberwiseClone();
            copy.gameObject = owner;
            return copy;
        }
    }

    public class Transform : Component, IEnumerable
    {
        internal readonly List<Transform> children = new List<Transform>();
        public Transform parent { get; private set; }
        public Vector3 localPosition;
        public Vector3 localScale = new Vector3(1, 1, 1);
        public Quaternion rotation;

        public Vector3 position
        {
            get { return parent == null ? localPosition : parent.position + localPosition; }
            set { localPosition = parent == null ? value : value - parent.position; }
        }

        /// <summary>
        /// Keeps localPosition, so the world position moves with the new parent, whereas Unity's
        /// SetParent keeps the world position by default.
        /// </summary>
        public void SetParent(Transform parent)
        {
            this.parent?.children.Remove(this);
            this.parent = parent;
            parent?.children.Add(this);
        }

        public IEnumerator GetEnumerator()
        {
            return children.GetEnumerator();
        }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        #region Coroutines
        private static float clock;
        private static List<(MonoBehaviour owner, IEnumerator routine, float due)> running = new List<(MonoBehaviour, IEnumerator, float)>();

        public void StartCoroutine(IEnumerator routine)
        {
            if (routine.MoveNext())
            {
                running.Add((this, routine, clock + ((routine.Current as WaitForSeconds)?.seconds ?? 0)));
            }
        }

        // One frame: the engine's clock moves on by the seconds given, and each coroutine that is due resumes once.
        public static void Step(float seconds)
        {
            clock += seconds;
            running.RemoveAll(coroutine => coroutine.owner.gameObject.destroyed);
            foreach (var coroutine in running.Where(coroutine => coroutine.due <= clock).ToList())
            {
                running.Remove(coroutine);
                coroutine.owner.StartCoroutine(coroutine.routine);
            }
        }
        #endregion

        public static void print(object message)
        {
            Console.WriteLine(message);
        }

        internal void CallStart()
        {
            // A Start that returns IEnumerator is called, but its enumerator is dropped, so none
            // of its body runs; Unity runs such a Start as a coroutine.
            GetType().GetMethod("Start", BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes)?.Invoke(this, null);
        }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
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

        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
    }

    public struct Quaternion
    {
    }

    public class Sprite : Object
    {
    }

    public static class Resources
    {
        // The files in <Application.dataPath>/Resources/<path>/, sorted by name, each a Sprite named after its file.
        public static Object[] LoadAll(string path, Type systemTypeInstance)
        {
            string folder = Path.Combine(Application.dataPath, "Resources", path);
            if (!Directory.Exists(folder))
            {
                return new Object[0];
            }
            // The type argument is ignored and every file, whatever its kind, becomes a Sprite;
            // Unity returns only the loaded assets of the given type.
            return Directory.GetFiles(folder).OrderBy(file => file, StringComparer.Ordinal).Select(file => new Sprite { name = Path.GetFileNameWithoutExtension(file) }).ToArray();
        }
    }

    public static class Application
    {
        public static string dataPath => Path.Combine(AppContext.BaseDirectory, "Assets");
    }

    public static class JsonUtility
    {
        public static T FromJson<T>(string json)
        {
            return JsonSerializer.Deserialize<T>(json, new JsonSerializerOptions { IncludeFields = true });
        }
    }

    public static class Random
    {
        private static readonly System.Random random = new System.Random();

        public static int Range(int minInclusive, int maxExclusive)
        {
            return random.Next(minInclusive, maxExclusive);
        }
    }

    public static class Mathf
    {
        public static int CeilToInt(float f)
        {
            return (int)Math.Ceiling(f);
        }
    }

    public static class Screen
    {
        public static int width { get; private set; }
        public static int height { get; private set; }
        public static bool fullScreen { get; private set; }

        public static void SetResolution(int width, int height, bool fullscreen)
        {
            Screen.width = width;
            Screen.height = height;
            fullScreen = fullscreen;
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

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class RequireComponent : Attribute
    {
        /// <summary>
        /// Ignored here: AddComponent does not add the required component as Unity does.
        /// </summary>
        public RequireComponent(Type requiredComponent)
        {
        }
    }
}
