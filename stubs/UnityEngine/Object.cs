// Stand-in for the Unity engine's object model: Object, GameObject, Component, Transform,
// Behaviour and MonoBehaviour, with only what the game's scripts and the player call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;

        public virtual string name { get; set; }

        /// <summary>
        /// A destroyed object tests false and compares equal to null, as in Unity.
        /// </summary>
        public static implicit operator bool(Object obj)
        {
            return !ReferenceEquals(obj, null) && !obj.destroyed;
        }

        public static bool operator ==(Object a, Object b)
        {
            return a ? ReferenceEquals(a, b) : !b;
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        internal virtual void Remove()
        {
            destroyed = true;
        }

        /// <summary>
        /// Destruction happens at once here, so the object tests false right after the call; Unity
        /// delays it until the end of the current frame.
        /// </summary>
        public static void Destroy(Object obj)
        {
            if (obj)
            {
                obj.Remove();
            }
        }

        /// <summary>
        /// No check is made that the object is a root; Unity applies this only to root GameObjects
        /// and components on them.
        /// </summary>
        public static void DontDestroyOnLoad(Object target)
        {
            (target as GameObject ?? ((Component)target).gameObject).kept = true;
        }

        /// <summary>
        /// Copies the object tree with its components, points references inside the tree at the
        /// copies, then wakes the copy.
        /// </summary>
        public static T Instantiate<T>(T original, Transform parent) where T : Object
        {
            var map = new Dictionary<Object, Object>();
            // Only a GameObject works here; passing a component throws InvalidCastException, while
            // Unity clones that component's GameObject and returns the matching component.
            GameObject copy = ((GameObject)(Object)original).Copy(map);
            foreach (Component component in map.Values.OfType<Component>())
            {
                for (Type type = component.GetType(); type != typeof(Object); type = type.BaseType)
                {
                    foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        if (field.GetValue(component) is Object value && map.TryGetValue(value, out Object to))
                        {
                            field.SetValue(component, to);
                        }
                    }
                }
            }
            copy.transform.parent = parent;
            Engine.Wake(copy);
            return (T)(Object)copy;
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool active = true;
        internal bool kept;

        public Transform transform { get; private set; }

        public GameObject(string name, params Type[] components)
        {
            this.name = name;
            transform = components.Contains(typeof(RectTransform)) ? new RectTransform() : new Transform();
            transform.gameObject = this;
            this.components.Add(transform);
            Engine.roots.Add(transform);
            foreach (Type type in components.Where(t => !typeof(Transform).IsAssignableFrom(t)))
            {
                AddComponent(type);
            }
        }

        public bool activeSelf
        {
            get { return active; }
        }

        public bool activeInHierarchy
        {
            get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value)
        {
            active = value;
            Engine.Wake(this);
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        /// <summary>
        /// Awake runs at once when the object is active, unless a scene or prefab is being built.
        /// </summary>
        public Component AddComponent(Type type)
        {
            var component = (Component)Activator.CreateInstance(type);
            component.gameObject = this;
            components.Add(component);
            Engine.Wake(this);
            return component;
        }

        public T GetComponent<T>()
        {
            return GetComponents<T>().FirstOrDefault();
        }

        public T[] GetComponents<T>()
        {
            return components.OfType<T>().ToArray();
        }

        public static GameObject Find(string name)
        {
            return Engine.objects.FirstOrDefault(obj => obj.name == name && obj.activeInHierarchy);
        }

        /// <summary>
        /// Calls the method on every script of the object, as UnitySendMessage does.
        /// </summary>
        public void SendMessage(string methodName, object value)
        {
            bool received = false;
            foreach (MonoBehaviour script in GetComponents<MonoBehaviour>())
            {
                received |= script.Call(methodName, value);
            }
            if (!received)
            {
                Debug.LogError("SendMessage " + methodName + " has no receiver!");
            }
        }

        internal GameObject Copy(Dictionary<Object, Object> map)
        {
            var copy = new GameObject(name, transform.GetType()) { active = active };
            copy.transform.localPosition = transform.localPosition;
            map[this] = copy;
            map[transform] = copy.transform;
            foreach (Component component in components.Skip(1))
            {
                Component clone = component.Clone();
                copy.components.Add(clone);
                map[component] = clone;
            }
            foreach (Transform child in transform.children)
            {
                child.gameObject.Copy(map).transform.parent = copy.transform;
            }
            return copy;
        }

        internal override void Remove()
        {
            base.Remove();
            components.ForEach(component => component.destroyed = true);
            transform.children.ToList().ForEach(child => child.gameObject.Remove());
            transform.siblings.Remove(transform);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public Transform transform
        {
            get { return gameObject.transform; }
        }

        public override string name
        {
            get { return gameObject.name; }
            set { gameObject.name = value; }
        }

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }

        public T[] GetComponents<T>()
        {
            return gameObject.GetComponents<T>();
        }

        internal Component Clone()
        {
            return (Component)MemberwiseClone();
        }

        internal override void Remove()
        {
            base.Remove();
            gameObject.components.Remove(this);
        }
    }

    public class Transform : Component
    {
        Transform _parent;
        internal readonly List<Transform> children = new List<Transform>();
        public Vector3 localPosition;

        internal List<Transform> siblings
        {
            get { return _parent == null ? Engine.roots : _parent.children; }
        }

        public Transform parent
        {
            get { return _parent; }
            // Setting the parent leaves localPosition unchanged; Unity's parent setter keeps the
            // world position instead and adjusts the local one.
            set
            {
                siblings.Remove(this);
                _parent = value;
                siblings.Add(this);
            }
        }

        public void SetSiblingIndex(int index)
        {
            if (siblings.Remove(this))
            {
                siblings.Insert(Math.Min(index, siblings.Count), this);
            }
        }
    }

    public class RectTransform : Transform
    {
    }

    public class Behaviour : Component
    {
        /// <summary>
        /// A plain field here, so changing it calls no OnEnable or OnDisable, unlike Unity's
        /// enabled property.
        /// </summary>
        public bool enabled = true;

        public bool isActiveAndEnabled
        {
            get { return enabled && gameObject.activeInHierarchy; }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;

        public void StartCoroutine(IEnumerator routine)
        {
            Engine.StartCoroutine(this, routine);
        }

        /// <summary>
        /// Runs the script's message of that name, when it has one; what it throws is printed.
        /// </summary>
        internal bool Call(string methodName, object value = null)
        {
            MethodInfo method = GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (method == null)
            {
                return false;
            }
            Engine.Run(() => method.Invoke(this, method.GetParameters().Length == 0 ? null : new[] { value }));
            return true;
        }
    }
}
