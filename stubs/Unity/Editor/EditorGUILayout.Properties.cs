// Stand-in for the SerializedProperty controls of UnityEditor.EditorGUILayout (Unity editor):
// PropertyField and Slider print the property as one screen line ("Use Mouse: True", "> Items"
// for a closed foldout, "v Items" for an open one, "—" when the targets disagree) and write the
// user's queued input for that label into the property: a typed value, "true"/"false" for a bool
// or a foldout, an enum option's name, "x,y" for a Vector2, "r,g,b,a" for a Color, an object's
// name ("None" for none). A foldout returns whether it is open with visible children.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using Object = UnityEngine.Object;

namespace UnityEditor
{
    public static partial class EditorGUILayout
    {
        public static bool PropertyField(SerializedProperty property, params GUILayoutOption[] options)
        {
            return PropertyField(property, null, options);
        }

        /// <summary>Draws the property; true when it is a foldout that is open and has visible children.</summary>
        public static bool PropertyField(SerializedProperty property, GUIContent label, params GUILayoutOption[] options)
        {
            if (property == null) throw new ArgumentNullException("property");
            string text = label != null ? label.text : property.displayName;
            string prefix;
            GUIScreen.BeginControl(out prefix);
            string input;
            bool taken = GUIScreen.Take(text, out input);
            if (IsFoldout(property))
            {
                bool open = property.isExpanded;
                if (taken && GUIScreen.ParseBool(input, ref open)) property.isExpanded = open;
                UserInput.Print((open ? "v " : "> ") + text);
                return open && property.hasVisibleChildren;
            }
            if (taken && property.propertyPath != "m_Script") SetText(property, input);
            GUIScreen.Print(text, property.hasMultipleDifferentValues ? "—" : ValueText(property));
            return false;
        }

        public static void Slider(SerializedProperty property, float leftValue, float rightValue, params GUILayoutOption[] options)
        {
            string text = property.displayName;
            string prefix;
            GUIScreen.BeginControl(out prefix);
            string input;
            float value = property.floatValue;
            if (GUIScreen.Take(text, out input) && GUIScreen.ParseFloat(input, ref value))
            {
                property.floatValue = Mathf.Clamp(value, leftValue, rightValue);
            }
            GUIScreen.Print(text, property.hasMultipleDifferentValues ? "—" : ValueText(property));
        }

        // Arrays and nested classes or structs fold; vectors, colors and rects are one line.
        static bool IsFoldout(SerializedProperty p)
        {
            return p.propertyType == SerializedPropertyType.Generic;
        }

        static string ValueText(SerializedProperty p)
        {
            if (p.propertyPath == "m_Script") return p.serializedObject.targetObject.GetType().Name;
            object v = p.boxedValue;
            switch (p.propertyType)
            {
                case SerializedPropertyType.Float:
                    return GUIScreen.Num(Convert.ToSingle(v, CultureInfo.InvariantCulture));
                case SerializedPropertyType.ObjectReference:
                    Object o = v as Object;
                    return o ? o.name : "None";
                case SerializedPropertyType.LayerMask:
                    return ((LayerMask)v).value.ToString(CultureInfo.InvariantCulture);
                case SerializedPropertyType.AnimationCurve:
                    return "AnimationCurve";
                case SerializedPropertyType.Vector2:
                case SerializedPropertyType.Vector3:
                case SerializedPropertyType.Vector4:
                case SerializedPropertyType.Quaternion:
                case SerializedPropertyType.Color:
                case SerializedPropertyType.Rect:
                    return GUIScreen.Vec(Members(p).Select(m => p.FindPropertyRelative(m).floatValue).ToArray());
                default:
                    return GUIScreen.OneLine(Convert.ToString(v, CultureInfo.InvariantCulture));
            }
        }

        static string[] Members(SerializedProperty p)
        {
            return SerialNode.BuiltinMembers(p.fieldType);
        }

        // The user's text for the property: a number, "true"/"false", an enum option, "x,y" for a
        // Vector2, "r,g,b,a" for a Color, an object's name ("None" for none).
        static void SetText(SerializedProperty p, string text)
        {
            int i;
            float f;
            bool b;
            switch (p.propertyType)
            {
                case SerializedPropertyType.Integer:
                case SerializedPropertyType.ArraySize:
                case SerializedPropertyType.LayerMask:
                    if (int.TryParse(text, NumberStyles.Integer, CultureInfo.InvariantCulture, out i)) p.intValue = i;
                    break;
                case SerializedPropertyType.Float:
                    if (float.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out f)) p.floatValue = f;
                    break;
                case SerializedPropertyType.Boolean:
                    if (bool.TryParse(text, out b)) p.boxedValue = b;
                    break;
                case SerializedPropertyType.String:
                    p.stringValue = text;
                    break;
                case SerializedPropertyType.Character:
                    if (text.Length > 0) p.boxedValue = text[0];
                    break;
                case SerializedPropertyType.Enum:
                    string option = Enum.GetNames(p.fieldType).FirstOrDefault(n => string.Equals(n, text, StringComparison.OrdinalIgnoreCase) || SerializedProperty.Nicify(n) == text);
                    if (option != null) p.boxedValue = Enum.Parse(p.fieldType, option);
                    break;
                case SerializedPropertyType.ObjectReference:
                    if (text == "" || text == "None") p.boxedValue = null;
                    else
                    {
                        Object found = Object.FindObjectsOfType(p.fieldType).FirstOrDefault(o => o.name == text);
                        if (found) p.boxedValue = found;
                    }
                    break;
                case SerializedPropertyType.Vector2:
                case SerializedPropertyType.Vector3:
                case SerializedPropertyType.Vector4:
                case SerializedPropertyType.Quaternion:
                case SerializedPropertyType.Color:
                case SerializedPropertyType.Rect:
                    string[] members = Members(p);
                    string[] parts = text.Split(',');
                    if (parts.Length != members.Length) break;
                    for (int k = 0; k < parts.Length; k++)
                    {
                        if (float.TryParse(parts[k].Trim(), NumberStyles.Float, CultureInfo.InvariantCulture, out f)) p.FindPropertyRelative(members[k]).floatValue = f;
                    }
                    break;
            }
        }
    }
}
