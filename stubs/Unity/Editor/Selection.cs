// Stand-in for UnityEditor.Selection and SelectionMode (Unity editor): the selected objects, set
// by the host.
using System;
using System.Linq;
using UnityEngine;
using Object = UnityEngine.Object;

namespace UnityEditor
{
    [Flags]
    public enum SelectionMode
    {
        Unfiltered = 0,
        TopLevel = 1,
        Deep = 2,
        ExcludePrefab = 4,
        Editable = 8,
        Assets = 16,
        DeepAssets = 32,
        OnlyUserModifiable = 8
    }

    public sealed class Selection
    {
        static Object[] selected = new Object[0];

        public static Object[] objects
        {
            get { return selected.Where(o => o).ToArray(); }
            set { selected = value == null ? new Object[0] : (Object[])value.Clone(); }
        }

        public static Object activeObject
        {
            get { return objects.FirstOrDefault(); }
            set { selected = value == null ? new Object[0] : new Object[] { value }; }
        }

        public static GameObject activeGameObject
        {
            get { return activeObject as GameObject; }
            set { activeObject = value; }
        }

        public static GameObject[] gameObjects
        {
            get { return objects.OfType<GameObject>().ToArray(); }
        }

        /// <summary>The transforms of the selected objects; the mode's filters are not applied.</summary>
        public static Transform[] GetTransforms(SelectionMode mode)
        {
            return objects.Select(o => o is GameObject ? ((GameObject)o).transform : o is Component ? ((Component)o).transform : null)
                .Where(t => t != null).Distinct().ToArray();
        }
    }
}
