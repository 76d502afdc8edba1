// Stand-in for UnityEditor.EditorGUILayout (Unity editor): the laid out editor controls, each
// printing one line of the text screen ("Label: value", "[x] Label", "v Label" for an open foldout,
// "> Label" for a closed one) and returning the input queued for its label, parsed to its type.
// Layout groups and spaces print nothing. The SerializedProperty members are in
// EditorGUILayout.Properties.cs.
using System;
using System.Globalization;
using UnityEngine;
using Object = UnityEngine.Object;

namespace UnityEditor
{
    public static partial class EditorGUILayout
    {
        /// <summary>
        /// Layout options are ignored in this stub, and the returned rect comes from GetRect(400,
        /// 0), where Unity returns the area laid out for the group.
        /// </summary>
        public static Rect BeginHorizontal(params GUILayoutOption[] options) { GUILayout.BeginHorizontal(); return GUILayoutUtility.GetRect(400, 0); }
        public static void EndHorizontal() { GUILayout.EndHorizontal(); }
        public static Rect BeginVertical(params GUILayoutOption[] options) { GUILayout.BeginVertical(); return GUILayoutUtility.GetRect(400, 0); }
        /// <summary>
        /// The style is ignored here, unlike Unity, which draws it as the group's background.
        /// </summary>
        public static Rect BeginVertical(GUIStyle style, params GUILayoutOption[] options) { GUILayout.BeginVertical(); return GUILayoutUtility.GetRect(400, 0); }
        public static void EndVertical() { GUILayout.EndVertical(); }
        /// <summary>
        /// Adds no gap in this stub, unlike Unity, which leaves a small vertical space.
        /// </summary>
        public static void Space() { }

        public static void PrefixLabel(string label)
        {
            GUIScreen.PrefixLabel(label);
        }

        public static void LabelField(string label, string label2, params GUILayoutOption[] options)
        {
            GUIScreen.Print(label, GUIScreen.OneLine(label2));
        }

        public static string TextField(string label, string text, params GUILayoutOption[] options)
        {
            return GUIScreen.TextField(label ?? "", text, false);
        }

        /// <summary>Unlabelled: input by the name set with GUI.SetNextControlName, else the prefix label.</summary>
        public static string TextField(string text, params GUILayoutOption[] options)
        {
            return GUIScreen.TextField(null, text, false);
        }

        public static string TextArea(string text, params GUILayoutOption[] options)
        {
            return GUIScreen.TextField(null, text, true);
        }

        public static string TextArea(string text, GUIStyle style, params GUILayoutOption[] options)
        {
            return GUIScreen.TextField(null, text, true);
        }

        public static float FloatField(string label, float value, params GUILayoutOption[] options)
        {
            string input;
            if (Take(label, out input)) GUIScreen.ParseFloat(input, ref value);
            GUIScreen.Print(label, GUIScreen.Num(value));
            return value;
        }

        public static int IntField(string label, int value, params GUILayoutOption[] options)
        {
            string input;
            if (Take(label, out input)) GUIScreen.ParseInt(input, ref value);
            GUIScreen.Print(label, value.ToString(CultureInfo.InvariantCulture));
            return value;
        }

        public static bool Toggle(string label, bool value, params GUILayoutOption[] options)
        {
            string input;
            if (Take(label, out input)) GUIScreen.ParseBool(input, ref value);
            UserInput.Print((value ? "[x] " : "[ ] ") + label);
            return value;
        }

        public static bool Foldout(bool foldout, string content)
        {
            string input;
            if (Take(content, out input)) GUIScreen.ParseBool(input, ref foldout);
            UserInput.Print((foldout ? "v " : "> ") + content);
            return foldout;
        }

        public static bool Foldout(bool foldout, GUIContent content)
        {
            return Foldout(foldout, content.text);
        }

        /// <summary>Input: an option's text, or its index.</summary>
        public static int Popup(string label, int selectedIndex, string[] displayedOptions, params GUILayoutOption[] options)
        {
            string input;
            if (Take(label, out input))
            {
                int index = Array.IndexOf(displayedOptions, input);
                if (index < 0 && GUIScreen.ParseInt(input, ref index) && index >= displayedOptions.Length) index = -1;
                if (index >= 0) selectedIndex = index;
            }
            bool valid = selectedIndex >= 0 && selectedIndex < displayedOptions.Length;
            GUIScreen.Print(label, valid ? GUIScreen.OneLine(displayedOptions[selectedIndex]) : "");
            return selectedIndex;
        }

        /// <summary>Input: the name of a value of the enum.</summary>
        public static Enum EnumPopup(string label, Enum selected, params GUILayoutOption[] options)
        {
            string input;
            object parsed;
            if (Take(label, out input) && Enum.TryParse(selected.GetType(), input.Trim(), true, out parsed)
                && Enum.IsDefined(selected.GetType(), parsed))
                selected = (Enum)parsed;
            // Shows the enum value's raw name, where Unity shows it nicified with spaces between
            // the words.
            GUIScreen.Print(label, selected.ToString());
            return selected;
        }

        /// <summary>Shows the object's name or "None"; input: the name of a live object of objType, or "None".</summary>
        public static Object ObjectField(string label, Object obj, Type objType, bool allowSceneObjects, params GUILayoutOption[] options)
        {
            string input;
            if (Take(label, out input))
            {
                // allowSceneObjects is ignored here, so scene objects are taken even when it is
                // false, which Unity refuses.
                if (input == "" || input == "None")
                    obj = null;
                else
                {
                    foreach (Object candidate in Object.FindObjectsOfType(objType))
                    {
                        if (candidate.name == input)
                        {
                            obj = candidate;
                            break;
                        }
                    }
                }
            }
            GUIScreen.Print(label, obj != null ? obj.name : "None");
            return obj;
        }

        /// <summary>Input: "x,y".</summary>
        public static Vector2 Vector2Field(string label, Vector2 value, params GUILayoutOption[] options)
        {
            string input;
            float[] f;
            if (Take(label, out input) && (f = GUIScreen.ParseFloats(input, 2)) != null)
                value = new Vector2(f[0], f[1]);
            GUIScreen.Print(label, GUIScreen.Vec(value.x, value.y));
            return value;
        }

        /// <summary>Input: "x,y,z".</summary>
        public static Vector3 Vector3Field(string label, Vector3 value, params GUILayoutOption[] options)
        {
            string input;
            if (Take(label, out input)) GUIScreen.ParseVector3(input, ref value);
            GUIScreen.Print(label, GUIScreen.Vec(value.x, value.y, value.z));
            return value;
        }

        // A labelled control: uses up the control name and prefix label, then takes its input.
        static bool Take(string label, out string input)
        {
            string prefix;
            GUIScreen.BeginControl(out prefix);
            return GUIScreen.Take(label, out input);
        }
    }
}
