// Stand-in for the SerializedProperty part of UnityEditor.EditorGUI (Unity editor):
// BeginProperty/EndProperty bracket a custom control for a property; there is no prefab or
// context menu here, so they only hand the label back.
using UnityEngine;

namespace UnityEditor
{
    public static partial class EditorGUI
    {
        public static GUIContent BeginProperty(Rect totalPosition, GUIContent label, SerializedProperty property)
        {
            return label;
        }

        public static void EndProperty()
        {
        }
    }
}
