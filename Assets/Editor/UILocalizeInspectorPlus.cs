/*
 * Draws a custom multi-object inspector for UILocalize with a single row for its key property.
 * Each OnInspectorGUI pass refreshes the serialized copy, re-finds the property through
 * RefreshVars, and draws it with an info icon and a hover tooltip before writing edits back. The
 * name field holds the path of the drawn property, which PropertyField uses as its subtree
 * boundary. The array, progress bar, Vector2 and quaternion helpers draw their own fields from a
 * property passed in.
 */
using System;
using UnityEngine;
using UnityEditor;
[CanEditMultipleObjects]
[CustomEditor(typeof(UILocalize))]
public class UILocalizeInspectorPlus : Editor
{
    /// <summary>
    /// Cached serializedObject, used for the lookup, Update and ApplyModifiedProperties.
    /// </summary>
    SerializedObject so;
    /// <summary>
    /// One slot per row, filled by RefreshVars.
    /// </summary>
    SerializedProperty[] properties;
    string name;
    int count;
    Rect tooltipRect = new Rect();

    void OnEnable()
    {
        so = serializedObject;
        // One slot, matching the single property RefreshVars fetches.
        count = 1;
        properties = new SerializedProperty[count];
    }

    void ProgressBar(float value, string label)
    {
        GUILayout.Space(3f);
        Rect rect = GUILayoutUtility.GetRect(18f, 18f);
        EditorGUI.ProgressBar(rect, value, label);
        GUILayout.Space(3f);
    }

    /// <summary>
    /// Draws the property and any visible descendants whose path starts with name plus a dot,
    /// moving sp forward as it goes.
    /// </summary>
    void PropertyField(SerializedProperty sp, string name)
    {
        if (sp.hasChildren) {
            while (true) {
                if (sp.propertyPath != name && !sp.propertyPath.StartsWith(name + "."))break;
                EditorGUI.indentLevel = sp.depth;
                bool expanded = EditorGUILayout.PropertyField(sp);
                if (!sp.NextVisible(expanded))break;
            }
        } else {
            EditorGUILayout.PropertyField(sp);
        }
    }

    /// <summary>
    /// Array editor: the first depth-1 row is the size field with an add button, and later ones are
    /// elements with delete, up and down buttons; the delete waits until the walk ends.
    /// </summary>
    void ArrayGUI(SerializedProperty sp, string name)
    {
        EditorGUIUtility.LookLikeControls(120f, 40f);
        GUILayout.Space(4f);
        EditorGUILayout.BeginVertical("box");
        int index = 0;
        int deleteIndex = -1;
        SerializedProperty array = sp.Copy();
        SerializedProperty size = null;
        bool first = true;
        while (true) {
            if (sp.propertyPath != name && !sp.propertyPath.StartsWith(name + "."))break;
            EditorGUI.indentLevel = sp.depth;
            bool expanded;
            if (sp.depth == 1 && !first) {
                EditorGUILayout.BeginHorizontal();
                if (GUILayout.Button("-", new GUILayoutOption[] {
                    GUILayout.Width(24f)
                })) {
                    deleteIndex = index;
                }
                expanded = EditorGUILayout.PropertyField(sp);
                GUI.enabled = (index > 0);
                if (GUILayout.Button("U", new GUILayoutOption[] {
                    GUILayout.Width(24f),
                    GUILayout.Height(18f)
                })) {
                    // Disabled at index 0, so index - 1 stays in range.
                    array.MoveArrayElement(index - 1, index);
                }
                // D is off on the last element, so index + 1 stays inside the array.
                GUI.enabled = (index < array.arraySize - 1);
                if (GUILayout.Button("D", new GUILayoutOption[] {
                    GUILayout.Width(24f),
                    GUILayout.Height(18f)
                })) {
                    array.MoveArrayElement(index + 1, index);
                }
                index++;
                GUI.enabled = true;
                EditorGUILayout.EndHorizontal();
            } else if (sp.depth == 1) {
                first = false;
                size = sp.Copy();
                EditorGUILayout.BeginHorizontal();
                if (!size.hasMultipleDifferentValues && GUILayout.Button("+", new GUILayoutOption[] {
                    GUILayout.Width(24f)
                })) {
                    array.arraySize++;
                }
                expanded = EditorGUILayout.PropertyField(sp);
                EditorGUILayout.EndHorizontal();
            } else {
                expanded = EditorGUILayout.PropertyField(sp);
            }
            if (!sp.NextVisible(expanded))break;
        }
        // Rewinds the walked iterator.
        sp.Reset();
        if (deleteIndex != -1) {
            array.DeleteArrayElementAtIndex(deleteIndex);
        }
        // Reads size, which is only set once a size field has been walked.
        if (array.isExpanded && !size.hasMultipleDifferentValues) {
            EditorGUILayout.BeginHorizontal();
            if (GUILayout.Button("+", new GUILayoutOption[] {
                GUILayout.Width(24f)
            })) {
                array.arraySize++;
            }
            GUI.enabled = false;
            EditorGUILayout.PropertyField(array.GetArrayElementAtIndex(array.arraySize - 1), new GUIContent(string.Empty + array.arraySize), new GUILayoutOption[0]);
            GUI.enabled = true;
            EditorGUILayout.EndHorizontal();
        }
        EditorGUI.indentLevel = 0;
        EditorGUILayout.EndVertical();
        EditorGUIUtility.LookLikeControls(170f, 80f);
    }

    void RefreshVars()
    {
        // Looked up again on every pass because PropertyField advances the instance it draws; if
        // no "key" property exists the slot is null and the row's field is skipped.
        properties[0] = so.FindProperty("key");
    }

    void Vector2Field(SerializedProperty sp)
    {
        EditorGUI.BeginProperty(GUILayoutUtility.GetLastRect(), new GUIContent(), sp);
        EditorGUI.BeginChangeCheck();
        Vector2 vector = EditorGUILayout.Vector2Field(sp.name, sp.vector2Value);
        if (EditorGUI.EndChangeCheck()) {
            sp.vector2Value = vector;
        }
        EditorGUI.EndProperty();
    }

    /// <summary>
    /// Shows the quaternion as Euler angles and converts back with Quaternion.Euler only when
    /// changed; identity (0,0,0,1) appears as (0,0,0).
    /// </summary>
    void QuaternionField(SerializedProperty sp)
    {
        EditorGUI.BeginProperty(GUILayoutUtility.GetLastRect(), new GUIContent(), sp);
        EditorGUI.BeginChangeCheck();
        SerializedProperty x = sp.FindPropertyRelative("x");
        SerializedProperty y = sp.FindPropertyRelative("y");
        SerializedProperty z = sp.FindPropertyRelative("z");
        SerializedProperty w = sp.FindPropertyRelative("w");
        Quaternion value = new Quaternion(x.floatValue, y.floatValue, z.floatValue, w.floatValue);
        Vector3 eulerAngles = value.eulerAngles;
        Vector3 vector = EditorGUILayout.Vector3Field(name, eulerAngles);
        if (EditorGUI.EndChangeCheck()) {
            Quaternion quaternion = Quaternion.Euler(vector);
            x.floatValue = quaternion.x;
            y.floatValue = quaternion.y;
            z.floatValue = quaternion.z;
            w.floatValue = quaternion.w;
        }
        EditorGUI.EndProperty();
    }

    public override void OnInspectorGUI()
    {
        // Loads current values before the row is drawn.
        so.Update();
        RefreshVars();
        EditorGUIUtility.LookLikeControls(135f, 50f);
        GUILayout.BeginHorizontal(new GUILayoutOption[0]);
        SerializedProperty serializedProperty;
        GUIStyle gUIStyle = new GUIStyle();
        gUIStyle.fixedWidth = 22f;
        gUIStyle.fixedHeight = 22f;
        // Empty 22 by 22 help box that shows just the info icon.
        EditorGUI.HelpBox(GUILayoutUtility.GetRect(new GUIContent(), gUIStyle), string.Empty, MessageType.Info);
        serializedProperty = properties[0];
        if ((object)serializedProperty != null) {
            name = "key";
            // Drawn through PropertyField, so any children of the key are listed and indented by
            // depth.
            PropertyField(serializedProperty, name);
            GUILayout.EndHorizontal();
            Rect rect = GUILayoutUtility.GetLastRect();
            // Invisible label over the whole row whose only content is the tooltip text picked up
            // on hover.
            GUI.Label(rect, new GUIContent(string.Empty, "Localization key."));
            GUIStyle gUIStyle2 = new GUIStyle();
            gUIStyle2.fixedWidth = 250f;
            gUIStyle2.wordWrap = true;
            Vector2 vector = new GUIStyle().CalcSize(new GUIContent(GUI.tooltip));
            // The box sits 4 pixels right and 12 below the pointer, 27 pixels wider than the text
            // and 1.7 times as tall; the loop then halves width and doubles height until the width
            // is 250 or less.
            tooltipRect = new Rect(Event.current.mousePosition.x + 4f, Event.current.mousePosition.y + 12f, 27f + vector.x, vector.y * 1.7f);
            while (tooltipRect.width > 250f) {
                tooltipRect.width /= 2f;
                tooltipRect.height *= 2f;
            }
        }
        // Drawn after the row so it lies on top, repainting while shown so it follows the pointer.
        if (!string.IsNullOrEmpty(GUI.tooltip)) {
            GUI.Box(tooltipRect, new GUIContent());
            EditorGUI.HelpBox(tooltipRect, GUI.tooltip, MessageType.Info);
            Repaint();
        }
        // Cleared so no tooltip outlives the hover.
        GUI.tooltip = string.Empty;
        GUILayout.Space(5f);
        // Dimmed footer label and button, with full opacity restored afterwards; the button opens
        // a web page.
        GUI.color = new Color(1f, 1f, 1f, 0.4f);
        GUILayout.BeginHorizontal();
        GUILayout.FlexibleSpace();
        GUILayout.Label("Created by");
        GUI.color = new Color(1f, 1f, 1f, 0.7f);
        if (GUILayout.Button("Inspector++", new GUILayoutOption[] {
            GUILayout.Width(85f),
            GUILayout.Height(15f)
        })) {
            Application.OpenURL("http://forum.unity3d.com/threads/136727-Inspector-Meh-to-WOW-inspectors");
        }
        GUILayout.EndHorizontal();
        GUI.color = new Color(1f, 1f, 1f, 1f);
        // Writes edits back to every selected object.
        so.ApplyModifiedProperties();
    }
}
