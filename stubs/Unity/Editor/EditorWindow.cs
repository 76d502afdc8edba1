// Stand-in for UnityEditor.EditorWindow (Unity editor): GetWindow* make (or return the open)
// window of a type and show it; the host lists the open windows and calls their OnGUI.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using UnityEngine;

namespace UnityEditor
{
    public class EditorWindow : ScriptableObject
    {
        static readonly List<EditorWindow> open = new List<EditorWindow>();

        /// <summary>Not Unity API: the open windows, oldest first, for the host to draw.</summary>
        public static readonly ReadOnlyCollection<EditorWindow> windows = open.AsReadOnly();

        public Rect position { get; set; }

        public string title { get; set; }

        /// <summary>The open window of exactly that type, or a new one shown.</summary>
        public static EditorWindow GetWindow(Type t, bool utility = false, string title = null, bool focus = true)
        {
            EditorWindow window = open.FirstOrDefault(w => w.GetType() == t);
            if (window == null)
            {
                window = (EditorWindow)CreateInstance(t);
                window.title = title ?? t.Name;
                window.position = new Rect(0, 0, 400, 300);
                window.Show();
            }
            else if (title != null)
            {
                window.title = title;
            }
            return window;
        }

        public static T GetWindow<T>(bool utility = false, string title = null, bool focus = true) where T : EditorWindow
        {
            return (T)GetWindow(typeof(T), utility, title, focus);
        }

        public static EditorWindow GetWindowWithRect(Type t, Rect rect, bool utility = false, string title = null)
        {
            EditorWindow window = GetWindow(t, utility, title);
            window.position = rect;
            return window;
        }

        public void Show()
        {
            if (!open.Contains(this)) open.Add(this);
        }

        public void Close()
        {
            open.Remove(this);
            DestroyImmediate(this);
        }

        /// <summary>Nothing to do: the host draws every pass.</summary>
        public void Repaint()
        {
        }
    }
}
