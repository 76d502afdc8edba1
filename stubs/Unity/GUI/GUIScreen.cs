// Stand-in helper for Unity's IMGUI (not part of Unity's API): the state one GUI pass shares between
// the controls of GUI, GUILayout, EditorGUI and EditorGUILayout (the next control's name, the last
// prefix label, change checks) and the text formats of the printed "screen".
using System.Collections.Generic;
using System.Globalization;

namespace UnityEngine
{
    internal static class GUIScreen
    {
        /// <summary>Name given by GUI.SetNextControlName, used up by the next control.</summary>
        internal static string nextName;
        /// <summary>Text of the last GUILayout.Label / PrefixLabel, used up by the next control.</summary>
        internal static string lastLabel;
        internal static readonly Stack<bool> changeChecks = new Stack<bool>();

        internal static void NewPass()
        {
            nextName = null;
            lastLabel = null;
            changeChecks.Clear();
            GUI.changed = false;
        }

        /// <summary>Starts a control: returns its name (if any) and uses up the name and prefix label.</summary>
        internal static string BeginControl(out string prefix)
        {
            string name = nextName;
            prefix = lastLabel;
            nextName = null;
            lastLabel = null;
            return name;
        }

        /// <summary>The queued input for key; a disabled control uses it up without taking it.</summary>
        internal static bool Take(string key, out string value)
        {
            bool wasChanged = GUI.changed;
            if (!UserInput.Take(key, out value)) return false;
            if (GUI.enabled) return true;
            GUI.changed = wasChanged;
            value = null;
            return false;
        }

        internal static void Print(string label, string value)
        {
            UserInput.Print(string.IsNullOrEmpty(label) ? value : label + ": " + value);
        }

        internal static string Num(float f)
        {
            return f.ToString(CultureInfo.InvariantCulture);
        }

        internal static string Vec(params float[] parts)
        {
            string[] texts = new string[parts.Length];
            for (int i = 0; i < parts.Length; i++) texts[i] = Num(parts[i]);
            return "(" + string.Join(", ", texts) + ")";
        }

        internal static string RectText(Rect r)
        {
            return Vec(r.x, r.y, r.width, r.height);
        }

        /// <summary>Text shown on one screen line: line breaks become "\n".</summary>
        internal static string OneLine(string s)
        {
            return (s ?? "").Replace("\r\n", "\\n").Replace("\n", "\\n").Replace("\r", "\\n");
        }

        internal static bool ParseFloat(string s, ref float value)
        {
            float f;
            if (!float.TryParse(s.Trim(), NumberStyles.Float, CultureInfo.InvariantCulture, out f)) return false;
            value = f;
            return true;
        }

        internal static bool ParseInt(string s, ref int value)
        {
            int i;
            if (!int.TryParse(s.Trim(), NumberStyles.Integer, CultureInfo.InvariantCulture, out i)) return false;
            value = i;
            return true;
        }

        internal static bool ParseBool(string s, ref bool value)
        {
            bool b;
            if (!bool.TryParse(s.Trim(), out b)) return false;
            value = b;
            return true;
        }

        /// <summary>"x,y" or "x,y,z" into count floats; null unless every part is a number.</summary>
        internal static float[] ParseFloats(string s, int count)
        {
            string[] parts = s.Split(',');
            if (parts.Length != count) return null;
            float[] values = new float[count];
            for (int i = 0; i < count; i++)
            {
                if (!ParseFloat(parts[i], ref values[i])) return null;
            }
            return values;
        }

        internal static bool ParseVector3(string s, ref Vector3 value)
        {
            float[] f = ParseFloats(s, 3);
            if (f == null) return false;
            value = new Vector3(f[0], f[1], f[2]);
            return true;
        }

        /// <summary>
        /// A text field or area: labelled ones take input by label, unlabelled ones (label null) by
        /// their control name, else by the prefix label before them. A focused one-line field
        /// consumes a Return / KeypadEnter key.
        /// </summary>
        internal static string TextField(string label, string text, bool multiLine)
        {
            string prefix;
            string name = BeginControl(out prefix);
            string key = label ?? (!string.IsNullOrEmpty(name) ? name : prefix);
            string input;
            if (Take(key, out input)) text = input;
            Event e = Event.current;
            if (!multiLine && !string.IsNullOrEmpty(name) && name == UserInput.focus && e.type != EventType.Used
                && (e.keyCode == KeyCode.Return || e.keyCode == KeyCode.KeypadEnter))
                e.Use();
            Print(key, OneLine(text));
            return text ?? "";
        }

        /// <summary>A button, "[Text]"; the input "click" presses it.</summary>
        internal static bool Button(string text)
        {
            string prefix;
            BeginControl(out prefix);
            string input;
            bool clicked = Take(text, out input) && input == "click";
            UserInput.Print("[" + OneLine(text) + "]");
            return clicked;
        }

        /// <summary>A label line that the next unlabelled control takes its input name from.</summary>
        internal static void PrefixLabel(string text)
        {
            UserInput.Print(OneLine(text));
            lastLabel = text;
        }
    }
}
