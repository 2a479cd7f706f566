// Stand-in for the Unity engine: objects, components and scripts, with only the members that the
// game's scripts and their host call. Not Unity's code.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name { get; set; }

        /// <summary>
        /// Copies a GameObject with its components and children; references that pointed inside the
        /// original point at the copy's own parts.
        /// </summary>
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            var copies = new Dictionary<Object, Object>();
            // Only a GameObject is copied here: any other original gives null and throws, while
            // Unity also instantiates a component by copying its object and returning the copy's
            // component.
            GameObject copy = Copy(original as GameObject, null, copies);
            foreach (Component component in copies.Values.OfType<Component>())
            {
                for (System.Type type = component.GetType(); type != null; type = type.BaseType)
                {
                    foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        if (field.GetValue(component) is Object target && copies.TryGetValue(target, out Object inCopy))
                        {
                            field.SetValue(component, inCopy);
                        }
                    }
                }
            }
            copy.name += "(Clone)";
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            return copy as T;
        }

        static GameObject Copy(GameObject original, Transform parent, Dictionary<Object, Object> copies)
        {
            var copy = new GameObject(original.name) { tag = original.tag };
            copy.SetActive(original.activeSelf);
            copy.components.Clear();
            copies[original] = copy;
            foreach (Component component in original.components)
            {
                Component clone = component.Clone();
                copies[component] = clone;
                copy.components.Add(clone);
            }
            parent?.children.Add(copy.transform);
            foreach (Transform child in original.transform.children)
            {
                Copy(child.gameObject, copy.transform, copies);
            }
            return copy;
        }

        /// <summary>
        /// Removes the object from the scene at the end of the frame.
        /// </summary>
        public static void Destroy(Object obj)
        {
            // Only a GameObject can be destroyed here; Unity's Destroy also takes a component and
            // removes just that component.
            Engine.destroyed.Add((GameObject)obj);
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        public string tag = "Untagged";
        public bool activeSelf { get; private set; } = true;

        /// <summary>
        /// A new object joins the scene; Engine.KeepOut makes a prefab of it.
        /// </summary>
        public GameObject(string name)
        {
            this.name = name;
            AddComponent<Transform>();
            Engine.objects.Add(this);
        }

        public Transform transform => (Transform)components[0];

        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public bool CompareTag(string tag) => this.tag == tag;

        /// <summary>
        /// Only the flag changes; Unity also calls OnEnable or OnDisable on the scripts.
        /// </summary>
        public void SetActive(bool value) => activeSelf = value;

        public T AddComponent<T>() where T : Component, new()
        {
            // Awake is never called in this stub; Unity calls a script's Awake as it is added to
            // an active object.
            var component = new T { gameObject = this };
            components.Add(component);
            return component;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public T[] GetComponents<T>() => components.OfType<T>().ToArray();

        /// <summary>
        /// Calls the method, public or private, on each script of the object.
        /// </summary>
        public void SendMessage(string methodName, object value)
        {
            foreach (MonoBehaviour script in GetComponents<MonoBehaviour>())
            {
                Engine.Call(script, methodName, value);
            }
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public Transform transform => gameObject.transform;

        public string tag => gameObject.tag;

        public bool CompareTag(string tag) => gameObject.CompareTag(tag);

        public T GetComponent<T>() => gameObject.GetComponent<T>();

        public T GetComponentInParent<T>()
        {
            for (Transform level = transform; level != null; level = level.parent)
            {
                T found = level.gameObject.GetComponent<T>();
                if (found != null)
                {
                    return found;
                }
            }
            return default;
        }

        internal virtual Component Clone() => (Component)MemberwiseClone();
    }

    /// <summary>
    /// Position is kept relative to the parent, so children move with it; rotation is the object's own.
    /// </summary>
    public class Transform : Component
    {
        public Vector3 localPosition;
        public Quaternion rotation = Quaternion.identity;
        internal List<Transform> children = new List<Transform>();
        Transform parentTransform;

        public Transform parent
        {
            get => parentTransform;
            set
            {
                parentTransform?.children.Remove(this);
                parentTransform = value;
                value?.children.Add(this);
            }
        }

        public Vector3 position
        {
            // Parent rotation is ignored: a child's world position is the parent's plus its local
            // offset, where Unity also rotates and scales that offset by the parent.
            get => parent == null ? localPosition : parent.position + localPosition;
            set => localPosition = parent == null ? value : value - parent.position;
        }

        internal override Component Clone()
        {
            var copy = (Transform)base.Clone();
            copy.children = new List<Transform>();
            return copy;
        }
    }

    public class MonoBehaviour : Component
    {
        internal bool started;
        internal List<(IEnumerator routine, double resumeAt, int frame)> routines = new List<(IEnumerator, double, int)>();

        /// <summary>
        /// Runs the routine up to its first yield; the frame resumes it when its wait is over.
        /// </summary>
        public void StartCoroutine(IEnumerator routine)
        {
            if (routine.MoveNext())
            {
                float wait = routine.Current is WaitForSeconds seconds ? seconds.seconds : 0;
                routines.Add((routine, Time.time + wait, Engine.frame));
            }
        }

        internal override Component Clone()
        {
            var copy = (MonoBehaviour)base.Clone();
            copy.started = false;
            copy.routines = new List<(IEnumerator, double, int)>();
            return copy;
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
}
