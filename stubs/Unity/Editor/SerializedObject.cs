// Stand-in for UnityEditor.SerializedObject (Unity editor): reads the serialized fields of one or
// several targets by reflection into a tree per target (Unity's rules: public fields and
// [SerializeField] ones, not [NonSerialized], static, const or readonly; of serializable types),
// lets SerializedProperty edit that tree and writes the changed fields back to every target.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using UnityEngine;
using Object = UnityEngine.Object;

namespace UnityEditor
{
    public class SerializedObject
    {
        // isExpanded is kept per object and property path, as Unity keeps it in the object's data.
        static readonly ConditionalWeakTable<Object, Dictionary<string, bool>> expandedByObject = new ConditionalWeakTable<Object, Dictionary<string, bool>>();

        readonly Object[] targets;
        SerialNode[] roots;
        // Top-level fields changed since the last Update or ApplyModifiedProperties.
        readonly HashSet<string> modified = new HashSet<string>();

        public SerializedObject(Object obj) : this(new Object[] { obj })
        {
        }

        public SerializedObject(Object[] objs)
        {
            targets = (Object[])objs.Clone();
            Update();
        }

        public Object targetObject
        {
            get { return targets[0]; }
        }

        /// <summary>The property at that path (e.g. "items.Array.data[2].x"), or null when there is none.</summary>
        public SerializedProperty FindProperty(string propertyPath)
        {
            if (string.IsNullOrEmpty(propertyPath) || !Exists(propertyPath)) return null;
            return new SerializedProperty(this, propertyPath);
        }

        /// <summary>An iterator before the first property; Next(true) moves to it.</summary>
        public SerializedProperty GetIterator()
        {
            return new SerializedProperty(this, "");
        }

        /// <summary>Reads the targets again; changes not applied are dropped.</summary>
        public void Update()
        {
            roots = targets.Select(t => SerialNode.Read(t)).ToArray();
            modified.Clear();
        }

        /// <summary>Writes every changed field back to every target.</summary>
        public bool ApplyModifiedProperties()
        {
            // Changed fields are set on the targets directly by reflection. No undo step is
            // recorded, unlike Unity's ApplyModifiedProperties, which records one; Unity offers
            // ApplyModifiedPropertiesWithoutUndo for the case without undo.
            if (modified.Count == 0) return false;
            for (int i = 0; i < targets.Length; i++)
            {
                foreach (SerialNode field in roots[i].children)
                {
                    FieldInfo f = field.member as FieldInfo;
                    if (f == null || !modified.Contains(field.name)) continue;
                    f.SetValue(targets[i], field.Write(f.GetValue(targets[i])));
                }
            }
            modified.Clear();
            return true;
        }

        internal void MarkModified(string path)
        {
            int dot = path.IndexOf('.');
            modified.Add(dot < 0 ? path : path.Substring(0, dot));
        }

        /// <summary>The node at path in each target (null where a target lacks it); size says the path is an array's size.</summary>
        internal SerialNode[] Resolve(string path, out bool size)
        {
            bool s = false;
            SerialNode[] nodes = roots.Select(r => SerialNode.Resolve(r, path, out s)).ToArray();
            size = s;
            return nodes;
        }

        internal SerialNode First(string path, out bool size)
        {
            return SerialNode.Resolve(roots[0], path, out size);
        }

        internal bool Exists(string path)
        {
            bool size;
            return Resolve(path, out size).All(n => n != null);
        }

        /// <summary>Array size shown for several targets: the smallest.</summary>
        internal int ArraySize(string arrayPath)
        {
            bool size;
            return Resolve(arrayPath, out size).Min(n => n == null || n.children == null ? 0 : n.children.Count);
        }

        /// <summary>Paths of the properties directly below path, in field order (array: size, then elements).</summary>
        internal List<string> Children(string path)
        {
            List<string> result = new List<string>();
            bool size;
            SerialNode n = First(path, out size);
            if (n == null || size || n.children == null) return result;
            string prefix = path == "" ? "" : path + ".";
            if (n.isArray)
            {
                result.Add(prefix + "Array.size");
                int count = ArraySize(path);
                for (int i = 0; i < count; i++) result.Add(prefix + "Array.data[" + i + "]");
            }
            else
            {
                foreach (SerialNode c in n.children) result.Add(prefix + c.name);
            }
            return result;
        }

        internal bool IsVisible(string path)
        {
            bool size;
            SerialNode n = First(path, out size);
            return n != null && (size || !n.hidden);
        }

        internal bool GetExpanded(string path)
        {
            bool open;
            return expandedByObject.GetOrCreateValue(targets[0]).TryGetValue(path, out open) && open;
        }

        internal void SetExpanded(string path, bool open)
        {
            expandedByObject.GetOrCreateValue(targets[0])[path] = open;
        }

        /// <summary>The parent's path: "items" for "items.Array.data[2]" and "items.Array.size", "offset" for "offset.x".</summary>
        internal static string ParentPath(string path)
        {
            int dot = path.LastIndexOf('.');
            if (dot < 0) return "";
            string last = path.Substring(dot + 1);
            string before = path.Substring(0, dot);
            if ((last == "size" || last.StartsWith("data[")) && before.EndsWith("Array"))
            {
                int arrayDot = before.LastIndexOf('.');
                if (arrayDot >= 0 && before.Substring(arrayDot + 1) == "Array") return before.Substring(0, arrayDot);
            }
            return before;
        }
    }

    /// <summary>One serialized value of one target: a leaf value, the members of a struct or class, or the elements of an array or List.</summary>
    internal sealed class SerialNode
    {
        const int MaxNesting = 7;

        public string name;
        public MemberInfo member;
        public Type type;
        public SerializedPropertyType kind;
        public bool hidden;
        public bool isArray;
        public Type elementType;
        public int level;
        public object value;
        public List<SerialNode> children;

        public static SerialNode Read(Object target)
        {
            Type type = target.GetType();
            SerialNode root = new SerialNode { type = type, kind = SerializedPropertyType.Generic, children = new List<SerialNode>() };
            if (target is MonoBehaviour || target is ScriptableObject)
            {
                // In this stub the m_Script node is an ObjectReference that holds no value. In
                // Unity, this property refers to the script asset of the component or
                // ScriptableObject.
                root.children.Add(new SerialNode { name = "m_Script", type = typeof(Object), kind = SerializedPropertyType.ObjectReference });
            }
            foreach (FieldInfo f in SerializedFields(type))
            {
                root.children.Add(Build(f.Name, f, f.FieldType, f.GetValue(target), 1));
            }
            return root;
        }

        static bool IsEngineType(Type t)
        {
            return t.Namespace == "UnityEngine" || t.Namespace == "UnityEditor";
        }

        // Framework classes such as Hashtable are [Serializable] for .NET but not for Unity.
        static bool IsFrameworkType(Type t)
        {
            return t.Namespace != null && (t.Namespace == "System" || t.Namespace.StartsWith("System."));
        }

        /// <summary>The fields Unity serializes, base class fields first.</summary>
        static List<FieldInfo> SerializedFields(Type type)
        {
            List<Type> chain = new List<Type>();
            for (Type t = type; t != null && t != typeof(object) && t != typeof(ValueType) && !IsEngineType(t); t = t.BaseType)
            {
                chain.Insert(0, t);
            }
            List<FieldInfo> fields = new List<FieldInfo>();
            foreach (Type t in chain)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsInitOnly || f.IsLiteral || f.IsNotSerialized) continue;
                    if (!f.IsPublic && !f.IsDefined(typeof(SerializeField), false)) continue;
                    if (!IsSerializable(f.FieldType, true)) continue;
                    fields.Add(f);
                }
            }
            return fields;
        }

        static bool IsSerializable(Type t, bool collectionAllowed)
        {
            if (t.IsPrimitive) return t != typeof(IntPtr) && t != typeof(UIntPtr);
            if (t == typeof(string) || t.IsEnum || typeof(Object).IsAssignableFrom(t)) return true;
            if (LeafKind(t) != SerializedPropertyType.Generic || BuiltinMembers(t) != null) return true;
            Type element = ElementType(t);
            if (element != null) return collectionAllowed && IsSerializable(element, false);
            // Only these engine types count as serializable here: Object subclasses, LayerMask,
            // AnimationCurve and the value types listed in BuiltinMembers. Any other UnityEngine
            // or UnityEditor type is refused, and a field of that type is left out of the tree.
            // Unity does serialize further engine types, such as Bounds and Gradient.
            if (t.IsGenericType || t.IsAbstract || t.IsInterface || IsEngineType(t) || IsFrameworkType(t) || typeof(Delegate).IsAssignableFrom(t)) return false;
            return (t.Attributes & TypeAttributes.Serializable) != 0;
        }

        static Type ElementType(Type t)
        {
            if (t.IsArray) return t.GetArrayRank() == 1 ? t.GetElementType() : null;
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return t.GetGenericArguments()[0];
            return null;
        }

        static SerializedPropertyType LeafKind(Type t)
        {
            if (t == typeof(bool)) return SerializedPropertyType.Boolean;
            if (t == typeof(float) || t == typeof(double)) return SerializedPropertyType.Float;
            if (t == typeof(char)) return SerializedPropertyType.Character;
            if (t == typeof(string)) return SerializedPropertyType.String;
            if (t.IsEnum) return SerializedPropertyType.Enum;
            if (t.IsPrimitive) return SerializedPropertyType.Integer;
            if (typeof(Object).IsAssignableFrom(t)) return SerializedPropertyType.ObjectReference;
            if (t == typeof(LayerMask)) return SerializedPropertyType.LayerMask;
            if (t == typeof(AnimationCurve)) return SerializedPropertyType.AnimationCurve;
            return SerializedPropertyType.Generic;
        }

        /// <summary>The float members of the engine's value types, which Unity shows as children.</summary>
        internal static string[] BuiltinMembers(Type t)
        {
            if (t == typeof(Vector2)) return new[] { "x", "y" };
            if (t == typeof(Vector3)) return new[] { "x", "y", "z" };
            if (t == typeof(Vector4) || t == typeof(Quaternion)) return new[] { "x", "y", "z", "w" };
            if (t == typeof(Color)) return new[] { "r", "g", "b", "a" };
            if (t == typeof(Rect)) return new[] { "x", "y", "width", "height" };
            return null;
        }

        static SerializedPropertyType BuiltinKind(Type t)
        {
            if (t == typeof(Vector2)) return SerializedPropertyType.Vector2;
            if (t == typeof(Vector3)) return SerializedPropertyType.Vector3;
            if (t == typeof(Vector4)) return SerializedPropertyType.Vector4;
            if (t == typeof(Quaternion)) return SerializedPropertyType.Quaternion;
            if (t == typeof(Color)) return SerializedPropertyType.Color;
            return SerializedPropertyType.Rect;
        }

        static MemberInfo Member(Type t, string name)
        {
            return (MemberInfo)t.GetField(name) ?? t.GetProperty(name);
        }

        static object GetMember(object o, MemberInfo m)
        {
            FieldInfo f = m as FieldInfo;
            return f != null ? f.GetValue(o) : ((PropertyInfo)m).GetValue(o);
        }

        static void SetMember(object o, MemberInfo m, object v)
        {
            FieldInfo f = m as FieldInfo;
            if (f != null) f.SetValue(o, v);
            else ((PropertyInfo)m).SetValue(o, v);
        }

        static Type MemberType(MemberInfo m)
        {
            FieldInfo f = m as FieldInfo;
            return f != null ? f.FieldType : ((PropertyInfo)m).PropertyType;
        }

        static object New(Type t)
        {
            return Activator.CreateInstance(t, true);
        }

        public static SerialNode Build(string name, MemberInfo member, Type t, object v, int level)
        {
            SerialNode n = new SerialNode { name = name, member = member, type = t, level = level };
            n.hidden = member != null && member.IsDefined(typeof(HideInInspector), false);
            Type element = ElementType(t);
            string[] parts = BuiltinMembers(t);
            if (element != null)
            {
                n.isArray = true;
                n.kind = SerializedPropertyType.Generic;
                n.elementType = element;
                n.children = new List<SerialNode>();
                IList items = v as IList;
                if (items != null)
                {
                    foreach (object item in items) n.children.Add(Build(null, null, element, item, level + 1));
                }
            }
            else if (parts != null)
            {
                n.kind = BuiltinKind(t);
                if (v == null) v = New(t);
                n.children = parts.Select(p => Member(t, p)).Select(m => Build(m.Name, m, MemberType(m), GetMember(v, m), level + 1)).ToList();
            }
            else if (LeafKind(t) == SerializedPropertyType.Generic)
            {
                n.kind = SerializedPropertyType.Generic;
                n.children = new List<SerialNode>();
                if (level <= MaxNesting)
                {
                    if (v == null) v = New(t);
                    foreach (FieldInfo f in SerializedFields(t)) n.children.Add(Build(f.Name, f, f.FieldType, f.GetValue(v), level + 1));
                }
            }
            else
            {
                n.kind = LeafKind(t);
                n.value = ConvertTo(v, t);
            }
            return n;
        }

        /// <summary>A new element of an array node when nothing can be copied: default values, no field initialisers run (as in Unity).</summary>
        public SerialNode NewElement()
        {
            bool plainClass = !elementType.IsValueType && LeafKind(elementType) == SerializedPropertyType.Generic;
            return Build(null, null, elementType, plainClass ? RuntimeHelpers.GetUninitializedObject(elementType) : null, level + 1);
        }

        public SerialNode Clone()
        {
            SerialNode c = (SerialNode)MemberwiseClone();
            if (children != null) c.children = children.Select(x => x.Clone()).ToList();
            return c;
        }

        public SerialNode Child(string childName)
        {
            if (children == null || isArray) return null;
            return children.FirstOrDefault(c => c.name == childName);
        }

        public static SerialNode Resolve(SerialNode root, string path, out bool size)
        {
            size = false;
            if (path == "") return root;
            string[] parts = path.Split('.');
            SerialNode n = root;
            for (int i = 0; i < parts.Length && n != null; i++)
            {
                if (n.isArray)
                {
                    if (parts[i] != "Array" || i + 1 >= parts.Length) return null;
                    string p = parts[++i];
                    if (p == "size")
                    {
                        if (i != parts.Length - 1) return null;
                        size = true;
                        return n;
                    }
                    int index;
                    if (!p.StartsWith("data[") || !p.EndsWith("]") || !int.TryParse(p.Substring(5, p.Length - 6), out index)) return null;
                    if (index < 0 || index >= n.children.Count) return null;
                    n = n.children[index];
                }
                else
                {
                    n = n.Child(parts[i]);
                }
            }
            return n;
        }

        public static bool Same(SerialNode a, SerialNode b)
        {
            if (a.children != null)
            {
                if (b.children == null || a.children.Count != b.children.Count) return false;
                for (int i = 0; i < a.children.Count; i++)
                {
                    if (!Same(a.children[i], b.children[i])) return false;
                }
                return true;
            }
            return Equals(a.value, b.value);
        }

        public static object ConvertTo(object v, Type t)
        {
            if (t == typeof(string)) return v == null ? "" : v.ToString();
            if (t.IsEnum) return Enum.ToObject(t, v == null ? 0L : Convert.ToInt64(v, CultureInfo.InvariantCulture));
            if (v == null) return t.IsValueType ? Activator.CreateInstance(t) : null;
            if (t.IsInstanceOfType(v)) return v;
            if (t == typeof(LayerMask)) return (LayerMask)Convert.ToInt32(v, CultureInfo.InvariantCulture);
            if (t.IsPrimitive && v is IConvertible) return Convert.ChangeType(v, t, CultureInfo.InvariantCulture);
            return v;
        }

        /// <summary>The value this node gives the field it was read from; existing is the field's current value, reused where it can be.</summary>
        public object Write(object existing)
        {
            if (isArray)
            {
                if (type.IsArray)
                {
                    Array old = existing as Array;
                    Array a = Array.CreateInstance(elementType, children.Count);
                    for (int i = 0; i < children.Count; i++)
                    {
                        a.SetValue(children[i].Write(old != null && i < old.Length ? old.GetValue(i) : null), i);
                    }
                    return a;
                }
                IList list = existing as IList ?? (IList)New(type);
                List<object> items = new List<object>();
                for (int i = 0; i < children.Count; i++) items.Add(children[i].Write(i < list.Count ? list[i] : null));
                list.Clear();
                foreach (object item in items) list.Add(item);
                return list;
            }
            if (children != null)
            {
                object o = existing != null && type.IsInstanceOfType(existing) ? existing : New(type);
                foreach (SerialNode c in children)
                {
                    if (c.member != null) SetMember(o, c.member, c.Write(GetMember(o, c.member)));
                }
                return o;
            }
            return ConvertTo(value, type);
        }

        /// <summary>Sets a member node (a vector, color, rect or struct) from a value of its type.</summary>
        public void SetFrom(object v)
        {
            if (children == null || isArray)
            {
                value = ConvertTo(v, type);
                return;
            }
            foreach (SerialNode c in children)
            {
                if (c.member != null) c.SetFrom(GetMember(v, c.member));
            }
        }
    }
}
