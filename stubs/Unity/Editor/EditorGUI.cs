// Stand-in for UnityEditor.EditorGUI (Unity editor): indent level (shared with the text screen),
// nestable change checks as Unity does them, and the rect-placed editor controls, each printing one
// line: "(Info) message" for a help box, "text: 40%" for a progress bar, "Label: 5" for a slider.
// The SerializedProperty members are in EditorGUI.Properties.cs.
using System;
using UnityEngine;

namespace UnityEditor
{
    public static partial class EditorGUI
    {
        public static int indentLevel
        {
            get { return UserInput.indentLevel; }
            set { UserInput.indentLevel = value; }
        }

        public static void BeginChangeCheck()
        {
            GUIScreen.changeChecks.Push(GUI.changed);
            GUI.changed = false;
        }

        /// <summary>Whether GUI.changed became true since the matching BeginChangeCheck.</summary>
        public static bool EndChangeCheck()
        {
            bool changed = GUI.changed;
            bool before = GUIScreen.changeChecks.Count > 0 && GUIScreen.changeChecks.Pop();
            GUI.changed = before || changed;
            return changed;
        }

        public static void HelpBox(Rect position, string message, MessageType type)
        {
            UserInput.Print(("(" + type + ") " + GUIScreen.OneLine(message)).TrimEnd());
        }

        public static void ProgressBar(Rect position, float value, string text)
        {
            UserInput.Print(GUIScreen.OneLine(text) + ": " + GUIScreen.Num((float)Math.Round(value * 100, 1)) + "%");
        }

        public static int IntSlider(Rect position, GUIContent label, int value, int leftValue, int rightValue)
        {
            string prefix;
            GUIScreen.BeginControl(out prefix);
            string input;
            if (GUIScreen.Take(label.text, out input) && GUIScreen.ParseInt(input, ref value))
                value = Math.Max(leftValue, Math.Min(rightValue, value));
            GUIScreen.Print(label.text, value.ToString(System.Globalization.CultureInfo.InvariantCulture));
            return value;
        }
    }
}
