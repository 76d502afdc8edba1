// Stand-in for the Unity editor's user and screen (not part of Unity's API): the host queues what
// the user does in the next GUI pass by control label, and every IMGUI control of the stand-in
// prints its line of the text "screen" through Print.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public static class UserInput
    {
        static readonly Dictionary<string, string> queued = new Dictionary<string, string>();
        static readonly Dictionary<string, int> seen = new Dictionary<string, int>();

        /// <summary>Where the screen goes; null means the console.</summary>
        public static TextWriter screen;
        /// <summary>Name of the focused control (GUI.SetNextControlName / FocusControl).</summary>
        public static string focus = "";
        /// <summary>Key pressed in the next pass (Event.current.keyCode).</summary>
        public static KeyCode key = KeyCode.None;
        /// <summary>Indent of printed lines, in levels (EditorGUI.indentLevel).</summary>
        public static int indentLevel;
        /// <summary>Lines printed in this pass (the made-up layout of GUILayoutUtility).</summary>
        internal static int lines;
        /// <summary>Layout groups begun and not yet ended in this pass (GUILayout.Begin/End*).</summary>
        public static int openGroups;

        /// <summary>
        /// Queues input for the control labelled label: a typed value, "true"/"false" for a toggle
        /// or foldout, a popup's option text, "click" for a button. "label#2" is the second control
        /// of that label in the pass.
        /// </summary>
        public static void Set(string label, string value)
        {
            queued[label] = value;
        }

        /// <summary>Starts a GUI pass: control counts, layout groups, GUI.changed and the pending control name start again, and Event.current is new.</summary>
        public static void NewPass()
        {
            // Unity reports a pass that ended with its layout groups unbalanced.
            if (openGroups != 0) Debug.LogError("GUI Error: Invalid GUILayout state. Verify that all layout Begin/End calls match");
            openGroups = 0;
            seen.Clear();
            lines = 0;
            GUIScreen.NewPass();
            Event.current = new Event { type = EventType.Repaint, keyCode = key };
        }

        /// <summary>Forgets what is queued, once the pass that used it is over.</summary>
        public static void Clear()
        {
            queued.Clear();
            key = KeyCode.None;
        }

        /// <summary>The input queued for the next control labelled label, taken once.</summary>
        public static bool Take(string label, out string value)
        {
            value = null;
            if (label == null) return false;
            int n;
            seen.TryGetValue(label, out n);
            seen[label] = ++n;
            string key0 = label + "#" + n;
            if (queued.TryGetValue(key0, out value)) { queued.Remove(key0); GUI.changed = true; return true; }
            if (n == 1 && queued.TryGetValue(label, out value)) { queued.Remove(label); GUI.changed = true; return true; }
            return false;
        }

        public static void Print(string line)
        {
            lines++;
            (screen ?? Console.Out).WriteLine(new string(' ', 2 * Math.Max(0, indentLevel)) + line);
        }
    }
}
