// Stand-in for Unity's UnityEngine API (objects, components, game objects): only what the game scripts call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        private bool _destroyed;

        public string name { get; set; }

        public static Object Instantiate(Object original)
        {
            var gameObject = original as GameObject;
            if (gameObject != null)
            {
                return gameObject.Copy(null);
            }

            var copy = (Object)CopyFields(original, Activator.CreateInstance(original.GetType(), true));
            copy.name = original.name + "(Clone)";
            return copy;
        }

        /// <summary>
        /// Takes effect at once here, so the object compares equal to null right away; Unity delays
        /// destruction until after the current Update loop.
        /// </summary>
        public static void Destroy(Object obj)
        {
            if (obj != null)
            {
                obj.MarkDestroyed();
            }
        }

        internal virtual void MarkDestroyed()
        {
            _destroyed = true;
        }

        // Serialized data: value types and strings copied, lists and [Serializable] objects copied,
        // Object references shared, delegates and [NonSerialized] fields left out.
        private static object CopyFields(object from, object to)
        {
            for (var type = from.GetType(); type != null; type = type.BaseType)
            {
                foreach (var field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if ((field.Attributes & FieldAttributes.NotSerialized) == 0 && !typeof(Delegate).IsAssignableFrom(field.FieldType))
                    {
                        field.SetValue(to, CopyValue(field.GetValue(from)));
                    }
                }
            }

            return to;
        }

        private static object CopyValue(object value)
        {
            if (value == null || value is Object || value is string || value.GetType().IsValueType)
            {
                return value;
            }

            var list = value as IList;
            if (list != null)
            {
                var copy = (IList)Activator.CreateInstance(value.GetType());
                foreach (var item in list)
                {
                    copy.Add(CopyValue(item));
                }
                return copy;
            }

            return value.GetType().IsDefined(typeof(SerializableAttribute), false)
                ? CopyFields(value, Activator.CreateInstance(value.GetType(), true))
                : null;
        }

        private static bool IsNull(Object obj)
        {
            return ReferenceEquals(obj, null) || obj._destroyed;
        }

        public static bool operator ==(Object a, Object b)
        {
            return IsNull(a) ? IsNull(b) : !IsNull(b) && ReferenceEquals(a, b);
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
            return this == other as Object;
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public Transform transform
        {
            get { return gameObject.transform; }
        }

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }

        internal Component Clone()
        {
            return (Component)MemberwiseClone();
        }
    }

    public class MonoBehaviour : Component
    {
    }

    public class ScriptableObject : Object
    {
    }

    public class GameObject : Object
    {
        private readonly List<Component> _components = new List<Component>();

        public GameObject(string name = "GameObject")
        {
            this.name = name;
            transform = Add(new Transform());
        }

        public Transform transform { get; }

        public bool activeSelf { get; private set; } = true;

        public T AddComponent<T>() where T : Component, new()
        {
            // Unity runs Awake when a component is added to an active object; nothing runs here.
            return Add(new T());
        }

        private T Add<T>(T component) where T : Component
        {
            component.gameObject = this;
            _components.Add(component);
            return component;
        }

        public T GetComponent<T>()
        {
            return _components.OfType<T>().FirstOrDefault();
        }

        public void SetActive(bool value)
        {
            // Only the flag changes here; Unity also sends OnEnable or OnDisable and changes
            // whether children are active in the hierarchy.
            activeSelf = value;
        }

        // The engine calls a script's Start, Update or OnMouseDown by name on every component.
        public void SendMessage(string methodName)
        {
            foreach (var component in _components.ToArray())
            {
                // A missing method is skipped silently here; Unity's SendMessage by default logs
                // an error when no receiver is found.
                var method = component.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes);
                if (method != null)
                {
                    method.Invoke(component, BindingFlags.DoNotWrapExceptions, null, null, null);
                }
            }
        }

        internal GameObject Copy(Transform parent)
        {
            var copy = new GameObject(parent == null ? name + "(Clone)" : name) { activeSelf = activeSelf };
            copy.transform.parent = parent;
            copy.transform.localPosition = transform.localPosition;
            copy.transform.localRotation = transform.localRotation;
            copy.transform.localScale = transform.localScale;

            foreach (var component in _components.Where(c => !(c is Transform)))
            {
                // A shallow field copy here, so references are shared; Unity copies serialized
                // fields and remaps references into the copied hierarchy.
                copy.Add(component.Clone());
            }

            for (var i = 0; i < transform.childCount; i++)
            {
                transform.GetChild(i).gameObject.Copy(copy.transform);
            }

            return copy;
        }

        internal override void MarkDestroyed()
        {
            base.MarkDestroyed();
            transform.parent = null;
            foreach (var component in _components)
            {
                component.MarkDestroyed();
            }
            while (transform.childCount > 0)
            {
                transform.GetChild(0).gameObject.MarkDestroyed();
            }
        }
    }

    public class Transform : Component
    {
        private readonly List<Transform> _children = new List<Transform>();
        private Transform _parent;

        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;
        public Vector3 localScale = new Vector3(1, 1, 1);

        public Transform parent
        {
            get { return _parent; }
            set
            {
                if (!ReferenceEquals(_parent, null))
                {
                    _parent._children.Remove(this);
                }
                // The local position is kept here, so the world position moves; Unity's parent
                // setter keeps the world position instead.
                _parent = value;
                if (!ReferenceEquals(value, null))
                {
                    value._children.Add(this);
                }
            }
        }

        public Vector3 position
        {
            // Parent rotation and scale are ignored here, unlike Unity.
            get { return parent == null ? localPosition : parent.position + localPosition; }
        }

        public int childCount
        {
            get { return _children.Count; }
        }

        public Transform GetChild(int index)
        {
            return _children[index];
        }
    }
}
