// Stand-in for the Unity engine's object model: objects, game objects, components and transforms.
// It renders nothing; Engine runs their frames.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        internal bool destroyed;

        /// <summary>
        /// Like Unity, a missing object, a destroyed one and a destroyed object's component compare
        /// equal to null.
        /// </summary>
        public static bool operator ==(Object a, Object b)
        {
            return IsNull(a) || IsNull(b) ? IsNull(a) && IsNull(b) : ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        public static implicit operator bool(Object obj)
        {
            return !IsNull(obj);
        }

        public override bool Equals(object other)
        {
            return base.Equals(other);
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        static bool IsNull(Object obj)
        {
            return (object)obj == null || obj.destroyed || obj is Component component && component.gameObject.destroyed;
        }

        public static GameObject Instantiate(GameObject original)
        {
            Dictionary<Object, Object> copies = new Dictionary<Object, Object>();
            // The root copy keeps the original's name, while Unity's Instantiate adds "(Clone)" to
            // the root's name.
            GameObject clone = Copy(original, null, copies);
            foreach (Object copy in copies.Values)
            {
                if (copy is Component && !(copy is Transform))
                {
                    PointAtCopies(copy, copies);
                }
            }
            Engine.Wake(clone);
            return clone;
        }

        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            GameObject clone = Instantiate(original);
            clone.transform.position = position;
            clone.transform.rotation = rotation;
            return clone;
        }

        static GameObject Copy(GameObject original, Transform parent, Dictionary<Object, Object> copies)
        {
            GameObject clone = new GameObject(original.name) { tag = original.tag };
            clone.activeSelf = original.activeSelf;
            clone.transform.parent = parent;
            clone.transform.localPosition = original.transform.localPosition;
            clone.transform.rotation = original.transform.rotation;
            copies[original] = clone;
            copies[original.transform] = clone.transform;
            foreach (Component component in original.components)
            {
                Component copy = (Component)component.MemberwiseClone();
                copy.gameObject = clone;
                if (copy is MonoBehaviour behaviour)
                {
                    behaviour.awoken = false;
                    behaviour.started = false;
                }
                clone.components.Add(copy);
                copies[component] = copy;
            }
            foreach (Transform child in original.transform.children.ToArray())
            {
                Copy(child.gameObject, clone.transform, copies);
            }
            return clone;
        }

        /// <summary>
        /// Fields that referred into the original, alone or in an array, now refer to the copy's own
        /// parts.
        /// </summary>
        static void PointAtCopies(Object copy, Dictionary<Object, Object> copies)
        {
            foreach (FieldInfo field in copy.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
            {
                object value = field.GetValue(copy);
                if (value is Object part && copies.ContainsKey(part))
                {
                    field.SetValue(copy, copies[part]);
                }
                else if (value is Object[] parts)
                {
                    Object[] pointed = (Object[])parts.Clone();
                    for (int i = 0; i < pointed.Length; i++)
                    {
                        if (pointed[i] is Object original && copies.ContainsKey(original))
                        {
                            pointed[i] = copies[original];
                        }
                    }
                    field.SetValue(copy, pointed);
                }
            }
        }

        public static void Destroy(Object obj)
        {
            Engine.destroyed.Add(obj);
        }

        /// <summary>
        /// The components of type T on active objects of the scene.
        /// </summary>
        public static T[] FindObjectsOfType<T>()
        {
            List<T> found = new List<T>();
            foreach (GameObject gameObject in Engine.objects)
            {
                if (gameObject.inScene && gameObject.activeInHierarchy)
                {
                    foreach (Component component in gameObject.components)
                    {
                        if (component is T match)
                        {
                            found.Add(match);
                        }
                    }
                }
            }
            return found.ToArray();
        }
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        /// <summary>
        /// A prefab and its children stay out of the scene: they only serve Instantiate.
        /// </summary>
        public bool isPrefab;
        public Transform transform;
        internal List<Component> components = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            Engine.objects.Add(this);
        }

        public bool activeSelf { get; internal set; } = true;

        public bool activeInHierarchy
        {
            get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        internal bool inScene
        {
            get { return !destroyed && (transform.parent == null ? !isPrefab : transform.parent.gameObject.inScene); }
        }

        public void SetActive(bool value)
        {
            bool wasActive = activeInHierarchy;
            activeSelf = value;
            // Deactivating sends nothing here, while Unity calls OnDisable on the scripts;
            // activating an inactive object sends Awake once and OnEnable through Wake.
            if (!wasActive)
            {
                Engine.Wake(this);
            }
        }

        public T GetComponent<T>()
        {
            foreach (Component component in components)
            {
                if (component is T match)
                {
                    return match;
                }
            }
            return default;
        }

        /// <summary>
        /// Like Unity's serializer, public string fields start as "" and arrays and lists empty.
        /// </summary>
        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T { gameObject = this };
            foreach (FieldInfo field in typeof(T).GetFields(BindingFlags.Instance | BindingFlags.Public))
            {
                if (field.GetValue(component) != null)
                {
                    continue;
                }
                if (field.FieldType == typeof(string))
                {
                    field.SetValue(component, "");
                }
                else if (field.FieldType.IsArray)
                {
                    field.SetValue(component, Array.CreateInstance(field.FieldType.GetElementType(), 0));
                }
                else if (field.FieldType.IsGenericType && field.FieldType.GetGenericTypeDefinition() == typeof(List<>))
                {
                    field.SetValue(component, Activator.CreateInstance(field.FieldType));
                }
            }
            components.Add(component);
            return component;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject;

        public Transform transform
        {
            get { return gameObject.transform; }
        }

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }
    }

    public class MonoBehaviour : Component
    {
        internal bool awoken;
        internal bool started;

        public void Invoke(string methodName, float time)
        {
            Engine.invokes.Add(new Engine.Pending { target = this, methodName = methodName, time = time });
        }
    }

    public enum Space
    {
        World,
        Self
    }

    /// <summary>
    /// A child's position follows its parent's; rotations are each object's own.
    /// </summary>
    public class Transform : Component
    {
        public Vector3 localPosition;
        public Quaternion rotation = Quaternion.identity;
        internal List<Transform> children = new List<Transform>();
        Transform parentTransform;

        /// <summary>
        /// Setting the parent keeps the world position.
        /// </summary>
        public Transform parent
        {
            get { return parentTransform; }
            set
            {
                Vector3 world = position;
                parentTransform?.children.Remove(this);
                parentTransform = value;
                parentTransform?.children.Add(this);
                position = world;
            }
        }

        public Vector3 position
        {
            // The parent's rotation is not applied: a child's position is the parent's plus
            // localPosition, while Unity rotates and scales localPosition by the parent.
            get { return parent == null ? localPosition : parent.position + localPosition; }
            set { localPosition = parent == null ? value : value - parent.position; }
        }

        public void Translate(Vector3 translation)
        {
            Translate(translation, Space.Self);
        }

        public void Translate(Vector3 translation, Space relativeTo)
        {
            position = position + (relativeTo == Space.World ? translation : rotation * translation);
        }

        public void Rotate(Vector3 eulers)
        {
            rotation = rotation * Quaternion.Euler(eulers.x, eulers.y, eulers.z);
        }

        public void LookAt(Vector3 worldPosition, Vector3 worldUp)
        {
            rotation = Quaternion.LookRotation(worldPosition - position, worldUp);
        }
    }
}
