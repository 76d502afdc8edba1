// Stand-in for UnityEditor.EditorApplication and MenuItem (Unity editor): play-mode flags and the
// update callback that the host sets and invokes, and ExecuteMenuItem running the static method
// marked [MenuItem(path)] in the loaded assemblies.
using System;
using System.Reflection;
using UnityEngine;

namespace UnityEditor
{
    [AttributeUsage(AttributeTargets.Method, AllowMultiple = true)]
    public sealed class MenuItem : Attribute
    {
        public string menuItem;

        public MenuItem(string itemName)
        {
            menuItem = itemName;
        }
    }

    public sealed class EditorApplication
    {
        public delegate void CallbackFunction();

        /// <summary>Called by the host on every editor frame.</summary>
        public static CallbackFunction update;

        /// <summary>Set by the host when play mode starts and stops.</summary>
        public static bool isPlaying { get; set; }

        /// <summary>Set by the host: playing, or about to change play mode.</summary>
        public static bool isPlayingOrWillChangePlaymode { get; set; }

        public static bool ExecuteMenuItem(string menuItemPath)
        {
            foreach (Type t in Editor.LoadedTypes())
            {
                foreach (MethodInfo m in t.GetMethods(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    foreach (MenuItem item in m.GetCustomAttributes(typeof(MenuItem), false))
                    {
                        if (item.menuItem != menuItemPath || m.GetParameters().Length != 0) continue;
                        m.Invoke(null, null);
                        return true;
                    }
                }
            }
            Debug.LogError("ExecuteMenuItem failed because there is no menu named '" + menuItemPath + "'");
            return false;
        }
    }
}
