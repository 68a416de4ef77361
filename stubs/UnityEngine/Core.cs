// Stand-in for the Unity engine, not the engine: game objects, components and the hierarchy,
// with only the members that the game's scripts and the host call.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class GameObject
    {
        public string name;
        public string tag = "Untagged";
        public readonly Transform transform;
        readonly List<Component> components = new List<Component>();
        bool active = true;

        /// <summary>
        /// A new object belongs to the loaded scene and goes with it.
        /// </summary>
        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Engine.objects.Add(this);
        }

        public GameObject gameObject { get { return this; } }
        public bool activeSelf { get { return active; } }
        public bool activeInHierarchy
        {
            get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }
        internal IEnumerable<Component> Components { get { return components.ToArray(); } }

        /// <summary>
        /// Becoming active in the hierarchy wakes the behaviours below that are not yet awake.
        /// </summary>
        public void SetActive(bool value)
        {
            bool was = activeInHierarchy;
            active = value;
            if (!was && activeInHierarchy)
            {
                Engine.Wake(this);
            }
        }

        public T GetComponent<T>()
        {
            return (T)(object)GetComponent(typeof(T));
        }

        public Component GetComponent(System.Type type)
        {
            return components.Find(c => type.IsInstanceOfType(c));
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T();
            component.gameObject = this;
            components.Add(component);
            return component;
        }

        public static GameObject FindGameObjectWithTag(string tag)
        {
            return Engine.objects.Find(o => o.tag == tag && o.activeInHierarchy);
        }
    }

    public class Component
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awake, started;

        public static void print(object message)
        {
            Debug.Log(message);
        }

        /// <summary>
        /// Calls the named method after that many seconds of scaled time.
        /// </summary>
        public void Invoke(string methodName, float time)
        {
            Engine.Later(this, methodName, null, time);
        }

        /// <summary>
        /// Runs the named IEnumerator method at once up to its first yield.
        /// </summary>
        public void StartCoroutine(string methodName)
        {
            Engine.Resume(this, (IEnumerator)Engine.Call(this, methodName));
        }
    }

    /// <summary>
    /// Positions are world positions: moving a parent doesn't move its children.
    /// </summary>
    public class Transform : Component, IEnumerable
    {
        readonly List<Transform> children = new List<Transform>();
        Transform parentTransform;
        public Vector3 position;
        public Quaternion rotation = Quaternion.identity;

        public Transform parent
        {
            get { return parentTransform; }
            set
            {
                if (parentTransform != null)
                {
                    parentTransform.children.Remove(this);
                }
                parentTransform = value;
                if (value != null)
                {
                    value.children.Add(this);
                }
            }
        }

        public Vector3 forward { get { return rotation * Vector3.forward; } }
        public Vector3 right { get { return rotation * Vector3.right; } }

        public Transform GetChild(int index)
        {
            return children[index];
        }

        public IEnumerator GetEnumerator()
        {
            return children.ToArray().GetEnumerator();
        }
    }
}
