// Stand-in for the Unity engine's object model (UnityEngine.Object, GameObject, Component,
// Behaviour, MonoBehaviour, ScriptableObject): live objects, components added by type or type name
// (Awake called as Unity does), destroyed objects that compare equal to null (a destroyed
// ScriptableObject gets its OnDisable and OnDestroy), SendMessage by reflection. Not an engine:
// nothing runs by itself; the host calls Update/OnGUI.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        static readonly List<Object> live = new List<Object>();
        static int nextId;
        readonly int id = ++nextId;
        bool destroyed;
        string objectName = "";

        public Object()
        {
            live.Add(this);
        }

        public virtual string name
        {
            get { return objectName; }
            set { objectName = value; }
        }

        public int GetInstanceID()
        {
            return id;
        }

        static bool IsNull(Object o)
        {
            return ReferenceEquals(o, null) || o.destroyed;
        }

        public static bool operator ==(Object a, Object b)
        {
            bool an = IsNull(a), bn = IsNull(b);
            if (an || bn) return an && bn;
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        public static implicit operator bool(Object o)
        {
            return !IsNull(o);
        }

        public override bool Equals(object other)
        {
            return other is Object && this == (Object)other;
        }

        public override int GetHashCode()
        {
            return id;
        }

        public override string ToString()
        {
            return name + " (" + GetType().Name + ")";
        }

        internal virtual void OnDestroyed()
        {
        }

        /// <summary>
        /// Destroys the object at once, as DestroyImmediate does, whereas Unity's Destroy waits
        /// until the end of the current frame, so there the object still compares unequal to null
        /// until then.
        /// </summary>
        public static void Destroy(Object obj)
        {
            DestroyImmediate(obj);
        }

        public static void DestroyImmediate(Object obj)
        {
            if (IsNull(obj)) return;
            obj.destroyed = true;
            live.Remove(obj);
            obj.OnDestroyed();
        }

        /// <summary>The live objects of the type, oldest first, in an array of that element type.</summary>
        public static Object[] FindObjectsOfType(Type type)
        {
            Object[] found = live.Where(o => type.IsInstanceOfType(o)).ToArray();
            Array result = Array.CreateInstance(type, found.Length);
            Array.Copy(found, result, found.Length);
            return (Object[])result;
        }

        public static Object FindObjectOfType(Type type)
        {
            return live.FirstOrDefault(o => type.IsInstanceOfType(o));
        }

        internal static object Invoke(object target, string method, object value, bool withValue)
        {
            for (Type t = target.GetType(); t != null && t != typeof(Object); t = t.BaseType)
            {
                foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (m.Name != method) continue;
                    int n = m.GetParameters().Length;
                    if (n == 0) return m.Invoke(target, null) ?? true;
                    if (n == 1 && withValue) return m.Invoke(target, new object[] { value }) ?? true;
                }
            }
            return null;
        }
    }

    public enum SendMessageOptions
    {
        RequireReceiver = 0,
        DontRequireReceiver = 1
    }

    public sealed class GameObject : Object
    {
        readonly List<Component> components = new List<Component>();
        readonly Transform ownTransform;
        public int layer;

        public GameObject() : this("New Game Object")
        {
        }

        public GameObject(string name)
        {
            this.name = name;
            ownTransform = new Transform();
            ownTransform.Attach(this);
            components.Add(ownTransform);
        }

        public Transform transform
        {
            get { return ownTransform; }
        }

        /// <summary>
        /// Matches the whole name exactly, whereas Unity also reads a name that contains '/' as a
        /// path down the hierarchy.
        /// </summary>
        public static GameObject Find(string name)
        {
            foreach (GameObject go in FindObjectsOfType(typeof(GameObject)))
            {
                if (go.name == name) return go;
            }
            return null;
        }

        /// <summary>
        /// Calls only Awake on the new component, whereas Unity also calls OnEnable on an enabled
        /// behaviour right after Awake, and Start before its first update.
        /// </summary>
        public Component AddComponent(Type type)
        {
            Component c = (Component)Activator.CreateInstance(type, true);
            c.Attach(this);
            components.Add(c);
            Invoke(c, "Awake", null, false);
            return c;
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        /// <summary>Adds the component whose class has that name, as Unity's old string form did.</summary>
        public Component AddComponent(string className)
        {
            Type type = AppDomain.CurrentDomain.GetAssemblies()
                .SelectMany(a => { try { return a.GetTypes(); } catch (ReflectionTypeLoadException e) { return e.Types.Where(t => t != null).ToArray(); } })
                .FirstOrDefault(t => t.Name == className && typeof(Component).IsAssignableFrom(t));
            if (type == null)
            {
                Debug.LogError("AddComponent: no class named " + className);
                return null;
            }
            return AddComponent(type);
        }

        internal void RemoveComponent(Component c)
        {
            components.Remove(c);
        }

        public Component GetComponent(Type type)
        {
            return components.FirstOrDefault(c => c && type.IsInstanceOfType(c));
        }

        public T GetComponent<T>()
        {
            return (T)(object)GetComponent(typeof(T));
        }

        public Component GetComponent(string className)
        {
            return components.FirstOrDefault(c => c && c.GetType().Name == className);
        }

        public Component[] GetComponents(Type type)
        {
            Component[] found = components.Where(c => c && type.IsInstanceOfType(c)).ToArray();
            Array result = Array.CreateInstance(type, found.Length);
            Array.Copy(found, result, found.Length);
            return (Component[])result;
        }

        public T[] GetComponents<T>()
        {
            return components.Where(c => c && c is T).Cast<T>().ToArray();
        }

        public void SendMessage(string methodName)
        {
            SendMessage(methodName, null, SendMessageOptions.RequireReceiver);
        }

        public void SendMessage(string methodName, object value)
        {
            SendMessage(methodName, value, SendMessageOptions.RequireReceiver);
        }

        /// <summary>Calls the method of that name, with the value or without an argument, on every component.</summary>
        public void SendMessage(string methodName, object value, SendMessageOptions options)
        {
            bool received = false;
            foreach (Component c in components.ToArray())
            {
                if (c && Invoke(c, methodName, value, true) != null) received = true;
            }
            if (!received && options == SendMessageOptions.RequireReceiver)
            {
                Debug.LogError("SendMessage " + methodName + " has no receiver!");
            }
        }

        internal override void OnDestroyed()
        {
            foreach (Transform child in transform)
            {
                DestroyImmediate(child.gameObject);
            }
            transform.parent = null;
            foreach (Component c in components.ToArray())
            {
                DestroyImmediate(c);
            }
        }
    }

    public class Component : Object
    {
        GameObject owner;

        internal void Attach(GameObject go)
        {
            owner = go;
        }

        public GameObject gameObject
        {
            get { return owner; }
        }

        public Transform transform
        {
            get { return owner == null ? null : owner.transform; }
        }

        public override string name
        {
            get { return owner == null ? base.name : owner.name; }
            set { if (owner == null) base.name = value; else owner.name = value; }
        }

        public Component GetComponent(Type type)
        {
            return owner.GetComponent(type);
        }

        public T GetComponent<T>()
        {
            return owner.GetComponent<T>();
        }

        public Component GetComponent(string className)
        {
            return owner.GetComponent(className);
        }

        public Component[] GetComponents(Type type)
        {
            return owner.GetComponents(type);
        }

        public T[] GetComponents<T>()
        {
            return owner.GetComponents<T>();
        }

        public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
        {
            owner.SendMessage(methodName, value, options);
        }

        /// <summary>
        /// Only detaches the component from its game object, whereas Unity calls OnDisable and
        /// OnDestroy on a destroyed MonoBehaviour.
        /// </summary>
        internal override void OnDestroyed()
        {
            if (owner != null) owner.RemoveComponent(this);
        }
    }

    public class Behaviour : Component
    {
        bool isEnabled = true;

        /// <summary>
        /// A plain flag: setting it here calls neither OnEnable nor OnDisable, whereas Unity calls
        /// the matching one when the value changes.
        /// </summary>
        public bool enabled
        {
            get { return isEnabled; }
            set { isEnabled = value; }
        }
    }

    public class MonoBehaviour : Behaviour
    {
    }

    public class ScriptableObject : Object
    {
        public static ScriptableObject CreateInstance(Type type)
        {
            ScriptableObject so = (ScriptableObject)Activator.CreateInstance(type, true);
            Invoke(so, "Awake", null, false);
            Invoke(so, "OnEnable", null, false);
            return so;
        }

        public static T CreateInstance<T>() where T : ScriptableObject
        {
            return (T)CreateInstance(typeof(T));
        }

        internal override void OnDestroyed()
        {
            Invoke(this, "OnDisable", null, false);
            Invoke(this, "OnDestroy", null, false);
        }
    }
}
