// Stand-in for UnityEditor.SerializedProperty and SerializedPropertyType (Unity editor): a cursor
// on one property path of a SerializedObject. It iterates as Unity does (an array is followed by
// its "Size", path "x.Array.size", then its elements "Element i", path "x.Array.data[i]", one level
// deeper), reads values from the first target, writes them to every target, and edits arrays.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using UnityEngine;
using Object = UnityEngine.Object;

namespace UnityEditor
{
    public enum SerializedPropertyType
    {
        Generic = -1,
        Integer = 0,
        Boolean,
        Float,
        String,
        Color,
        ObjectReference,
        LayerMask,
        Enum,
        Vector2,
        Vector3,
        Vector4,
        Rect,
        ArraySize,
        Character,
        AnimationCurve,
        Quaternion
    }

    public class SerializedProperty
    {
        readonly SerializedObject owner;
        string path;

        internal SerializedProperty(SerializedObject owner, string path)
        {
            this.owner = owner;
            this.path = path;
        }

        public SerializedObject serializedObject
        {
            get { return owner; }
        }

        public string propertyPath
        {
            get { return path; }
        }

        /// <summary>The last part of the path: a field name, "size" or "data[i]".</summary>
        public string name
        {
            get { return path.Substring(path.LastIndexOf('.') + 1); }
        }

        public string displayName
        {
            get
            {
                string n = name;
                if (IsSize) return "Size";
                if (n.StartsWith("data[") && path.EndsWith(".Array." + n))
                {
                    return "Element " + n.Substring(5, n.Length - 6);
                }
                return Nicify(n);
            }
        }

        public int depth
        {
            get
            {
                if (path == "") return -1;
                int d = 0;
                for (string p = SerializedObject.ParentPath(path); p != ""; p = SerializedObject.ParentPath(p)) d++;
                return d;
            }
        }

        public bool hasChildren
        {
            get { return owner.Children(path).Count > 0; }
        }

        public bool hasVisibleChildren
        {
            get { return owner.Children(path).Any(owner.IsVisible); }
        }

        public bool isExpanded
        {
            get { return owner.GetExpanded(path); }
            set { owner.SetExpanded(path, value); }
        }

        public bool isArray
        {
            get
            {
                bool size;
                SerialNode n = owner.First(path, out size);
                return n != null && !size && n.isArray;
            }
        }

        public SerializedPropertyType propertyType
        {
            get
            {
                bool size;
                SerialNode n = owner.First(path, out size);
                return size ? SerializedPropertyType.ArraySize : n.kind;
            }
        }

        /// <summary>True when the targets disagree on this property (for a size: on the array's length).</summary>
        public bool hasMultipleDifferentValues
        {
            get
            {
                bool size;
                SerialNode[] nodes = owner.Resolve(path, out size);
                if (size) return nodes.Select(n => n.children.Count).Distinct().Count() > 1;
                return nodes.Skip(1).Any(n => !SerialNode.Same(nodes[0], n));
            }
        }

        public SerializedProperty Copy()
        {
            return new SerializedProperty(owner, path);
        }

        /// <summary>Moves back before the first property of the object.</summary>
        public void Reset()
        {
            path = "";
        }

        public bool Next(bool enterChildren)
        {
            return Step(enterChildren, false);
        }

        public bool NextVisible(bool enterChildren)
        {
            return Step(enterChildren, true);
        }

        // Walks in field order: into the first child when asked, else to the next sibling, else
        // to the next sibling of a parent. At the end it stays where it is and returns false.
        bool Step(bool enterChildren, bool visibleOnly)
        {
            if (enterChildren || path == "")
            {
                foreach (string child in owner.Children(path))
                {
                    if (!visibleOnly || owner.IsVisible(child))
                    {
                        path = child;
                        return true;
                    }
                }
            }
            for (string current = path; current != ""; current = SerializedObject.ParentPath(current))
            {
                List<string> siblings = owner.Children(SerializedObject.ParentPath(current));
                for (int i = siblings.IndexOf(current) + 1; i > 0 && i < siblings.Count; i++)
                {
                    if (!visibleOnly || owner.IsVisible(siblings[i]))
                    {
                        path = siblings[i];
                        return true;
                    }
                }
            }
            return false;
        }

        public SerializedProperty FindPropertyRelative(string relativePropertyPath)
        {
            return owner.FindProperty(path == "" ? relativePropertyPath : path + "." + relativePropertyPath);
        }

        /// <summary>The element, or null (with Unity's error in the log) when the index is out of bounds.</summary>
        public SerializedProperty GetArrayElementAtIndex(int index)
        {
            if (!isArray) return null;
            if (index < 0 || index >= arraySize)
            {
                Debug.LogError("Retrieving array element that was out of bounds");
                return null;
            }
            return new SerializedProperty(owner, path + ".Array.data[" + index + "]");
        }

        public int arraySize
        {
            get { return owner.ArraySize(ArrayPath); }
            set { EditArrays(a => Resize(a, Math.Max(0, value))); }
        }

        /// <summary>Inserts a copy of the element at index (a new element in an empty array).</summary>
        public void InsertArrayElementAtIndex(int index)
        {
            EditArrays(a =>
            {
                if (index < 0 || index > a.children.Count) return;
                SerialNode copy = a.children.Count == 0 ? a.NewElement() : a.children[Math.Min(index, a.children.Count - 1)].Clone();
                a.children.Insert(index, copy);
            });
        }

        public void DeleteArrayElementAtIndex(int index)
        {
            EditArrays(a =>
            {
                if (index >= 0 && index < a.children.Count) a.children.RemoveAt(index);
            });
        }

        /// <summary>Moves the element at srcIndex to dstIndex, the others shifting to make room.</summary>
        public bool MoveArrayElement(int srcIndex, int dstIndex)
        {
            bool moved = false;
            EditArrays(a =>
            {
                if (srcIndex < 0 || dstIndex < 0 || srcIndex >= a.children.Count || dstIndex >= a.children.Count) return;
                SerialNode element = a.children[srcIndex];
                a.children.RemoveAt(srcIndex);
                a.children.Insert(dstIndex, element);
                moved = true;
            });
            return moved;
        }

        public int intValue
        {
            get
            {
                bool size;
                SerialNode n = owner.First(path, out size);
                if (size) return owner.ArraySize(ArrayPath);
                if (n.kind == SerializedPropertyType.LayerMask) return (LayerMask)n.value;
                if (n.kind == SerializedPropertyType.Integer || n.kind == SerializedPropertyType.Enum || n.kind == SerializedPropertyType.Character)
                {
                    return Convert.ToInt32(n.value, CultureInfo.InvariantCulture);
                }
                return 0;
            }
            set
            {
                if (IsSize) arraySize = value;
                else SetLeaves(value);
            }
        }

        public float floatValue
        {
            get
            {
                bool size;
                SerialNode n = owner.First(path, out size);
                return n.kind == SerializedPropertyType.Float ? Convert.ToSingle(n.value, CultureInfo.InvariantCulture) : 0f;
            }
            set { SetLeaves(value); }
        }

        public string stringValue
        {
            get
            {
                bool size;
                SerialNode n = owner.First(path, out size);
                return n.kind == SerializedPropertyType.String ? (string)n.value : null;
            }
            set { SetLeaves(value); }
        }

        public Vector2 vector2Value
        {
            get { return propertyType == SerializedPropertyType.Vector2 ? (Vector2)boxedValue : default(Vector2); }
            set { boxedValue = value; }
        }

        // The value of this property for the inspector's fields: a leaf's value, a vector's or
        // color's struct, an array's size.
        internal object boxedValue
        {
            get
            {
                bool size;
                SerialNode n = owner.First(path, out size);
                if (size) return owner.ArraySize(ArrayPath);
                return n.children != null && !n.isArray ? n.Write(null) : n.value;
            }
            set
            {
                if (IsSize) arraySize = Convert.ToInt32(value, CultureInfo.InvariantCulture);
                else SetLeaves(value);
            }
        }

        // The C# type of the value: the field's type, or int for an array size.
        internal Type fieldType
        {
            get
            {
                bool size;
                SerialNode n = owner.First(path, out size);
                return size ? typeof(int) : n.type;
            }
        }

        internal bool IsSize
        {
            get
            {
                bool size;
                owner.First(path, out size);
                return size;
            }
        }

        // The array's own path, for the array and for its size property alike.
        string ArrayPath
        {
            get { return IsSize ? SerializedObject.ParentPath(path) : path; }
        }

        void SetLeaves(object v)
        {
            bool size;
            foreach (SerialNode n in owner.Resolve(path, out size))
            {
                if (n != null) n.SetFrom(v);
            }
            owner.MarkModified(path);
        }

        void EditArrays(Action<SerialNode> edit)
        {
            bool size;
            foreach (SerialNode n in owner.Resolve(ArrayPath, out size))
            {
                if (n != null && n.isArray) edit(n);
            }
            owner.MarkModified(path);
        }

        // Growing copies the last element, as Unity does; shrinking drops the end.
        static void Resize(SerialNode array, int count)
        {
            while (array.children.Count > count) array.children.RemoveAt(array.children.Count - 1);
            while (array.children.Count < count)
            {
                array.children.Add(array.children.Count == 0 ? array.NewElement() : array.children[array.children.Count - 1].Clone());
            }
        }

        /// <summary>Unity's ObjectNames.NicifyVariableName: "useMouse" gives "Use Mouse", "m_Script" gives "Script".</summary>
        internal static string Nicify(string n)
        {
            if (n.StartsWith("m_")) n = n.Substring(2);
            else if (n.StartsWith("_")) n = n.Substring(1);
            else if (n.Length > 1 && n[0] == 'k' && char.IsUpper(n[1])) n = n.Substring(1);
            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < n.Length; i++)
            {
                char c = n[i];
                if (i > 0)
                {
                    char prev = n[i - 1];
                    bool wordStart = char.IsUpper(c) && (char.IsLower(prev) || char.IsDigit(prev) || (char.IsUpper(prev) && i + 1 < n.Length && char.IsLower(n[i + 1])));
                    if (wordStart || (char.IsDigit(c) && char.IsLetter(prev))) sb.Append(' ');
                }
                sb.Append(i == 0 ? char.ToUpperInvariant(c) : c);
            }
            return sb.ToString();
        }
    }
}
