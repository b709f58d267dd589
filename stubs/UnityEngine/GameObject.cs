// Stands in for Unity: a scene graph of game objects, transforms and components, without rendering.
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public static void DontDestroyOnLoad(Object target)
        {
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
    }

    public class GameObject : Object
    {
        private static readonly List<GameObject> _all = new List<GameObject>();
        private bool _active = true;

        public string name;
        public Transform transform { get; private set; }

        public GameObject(string name)
        {
            this.name = name;
            this.transform = new Transform(this);
            _all.Add(this);
        }

        public bool activeSelf
        {
            get { return _active; }
        }

        public bool activeInHierarchy
        {
            get { return _active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value)
        {
            _active = value;
        }

        /// <summary>
        /// Adds the component and calls its Awake, as the engine does.
        /// </summary>
        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T();
            component.gameObject = this;
            MethodInfo awake = typeof(T).GetMethod("Awake", BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            awake?.Invoke(component, null);
            return component;
        }

        /// <summary>
        /// Finds an active object by name, or by path when the name holds a '/' ("/Root/Child" from a root).
        /// </summary>
        public static GameObject Find(string name)
        {
            foreach (GameObject g in _all)
            {
                if (!g.activeInHierarchy)
                {
                    continue;
                }
                string path = g.transform.path;
                if (name.StartsWith("/") ? path == name : name.Contains("/") ? path.EndsWith("/" + name) : g.name == name)
                {
                    return g;
                }
            }
            return null;
        }
    }

    public class Transform
    {
        private readonly List<Transform> _children = new List<Transform>();
        private Transform _parent;

        public Vector3 localPosition;
        public GameObject gameObject { get; private set; }

        internal Transform(GameObject gameObject)
        {
            this.gameObject = gameObject;
        }

        public Transform parent
        {
            get { return _parent; }
            set
            {
                _parent?._children.Remove(this);
                _parent = value;
                value?._children.Add(this);
            }
        }

        internal string path
        {
            get { return (_parent == null ? "" : _parent.path) + "/" + gameObject.name; }
        }

        /// <summary>
        /// Finds a descendant by a path of names below this transform, inactive children included.
        /// </summary>
        public Transform Find(string path)
        {
            Transform current = this;
            foreach (string part in path.Split('/'))
            {
                current = current._children.Find(c => c.gameObject.name == part);
                if (current == null)
                {
                    return null;
                }
            }
            return current;
        }
    }

    /// <summary>
    /// An orthographic camera: one unit spans pixelHeight / (2 * orthographicSize) pixels, and the
    /// camera's position sits at the centre of the screen.
    /// </summary>
    public class Camera : MonoBehaviour
    {
        public static Camera main { get; private set; }

        public float orthographicSize = 5;
        public int pixelWidth = 1080;
        public int pixelHeight = 1920;

        private void Awake()
        {
            if (main == null)
            {
                main = this;
            }
        }

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            float pixelsPerUnit = pixelHeight / (2 * orthographicSize);
            Vector3 centre = transform.localPosition;
            return new Vector3((position.x - centre.x) * pixelsPerUnit + pixelWidth / 2f,
                (position.y - centre.y) * pixelsPerUnit + pixelHeight / 2f, position.z - centre.z);
        }
    }
}
