/*
 * Draws the Inspector for WindowAutoYaw components, including several selected at once. On each
 * repaint, OnInspectorGUI refreshes the serialized object and looks up three fields by name. It
 * draws updateOrder as a non-negative integer, uiCamera through the PropertyField helper and
 * yawAmount as a 0–60 slider, then writes every edit back in one call. The name field is shared
 * state: it is set before each property so a helper such as QuaternionField can use it as its
 * label.
 */
using UnityEngine;
using UnityEditor;

[CustomEditor(typeof(WindowAutoYaw))]
[CanEditMultipleObjects]
public class WindowAutoYawInspectorPlus : Editor
{
    SerializedObject so;
    /// <summary>
    /// Filled by RefreshVars in a fixed order: 0 updateOrder, 1 uiCamera, 2 yawAmount. A slot is
    /// null when FindProperty finds no such field, and OnInspectorGUI then skips that row.
    /// </summary>
    SerializedProperty[] properties;
    string name;
    int count;

    void OnEnable()
    {
        this.so = serializedObject;
        // Must match the number of slots RefreshVars writes.
        this.count = 3;
        this.properties = new SerializedProperty[this.count];
    }

    /// <summary>
    /// Reserves an 18-pixel-high rect with 3 pixels of space above and below, and fills it to value
    /// (0 to 1) with the label on top.
    /// </summary>
    void ProgressBar(float value, string label)
    {
        GUILayout.Space(3);
        Rect rect = GUILayoutUtility.GetRect(18, 18);
        EditorGUI.ProgressBar(rect, value, label);
        GUILayout.Space(3);
    }

    /// <summary>
    /// Draws the property and each visible descendant, indenting each row by its depth.
    /// NextVisible(expanded) enters a child only when its foldout is open. The walk stops at the
    /// first path that is neither name nor starts with name plus a dot, so for "a" it stops at
    /// "ab". sp is advanced in place.
    /// </summary>
    void PropertyField(SerializedProperty sp, string name)
    {
        if (sp.hasChildren)
        {
            while (true)
            {
                if (sp.propertyPath != name && !sp.propertyPath.StartsWith(name + "."))
                {
                    break;
                }
                EditorGUI.indentLevel = sp.depth;
                bool expanded = EditorGUILayout.PropertyField(sp);
                if (!sp.NextVisible(expanded))
                {
                    break;
                }
            }
        }
        else
        {
            EditorGUILayout.PropertyField(sp);
        }
    }

    /// <summary>
    /// Draws an array in a box. The size row gets a + button, and each element row gets -, U and D
    /// buttons. A trailing read-only row shows the last element labelled with the count, so with 4
    /// elements, element 3 is labelled "4". A delete is only recorded during the walk and applied
    /// afterwards, so the element count stays fixed while rows are visited.
    /// </summary>
    void ArrayGUI(SerializedProperty sp, string name)
    {
        EditorGUIUtility.LookLikeControls(120, 40);
        GUILayout.Space(4);
        EditorGUILayout.BeginVertical("box");
        int index = 0;
        int deleteIndex = -1;
        SerializedProperty array = sp.Copy();
        SerializedProperty size = null;
        bool first = true;
        while (true)
        {
            if (sp.propertyPath != name && !sp.propertyPath.StartsWith(name + "."))
            {
                break;
            }
            EditorGUI.indentLevel = sp.depth;
            bool expanded;
            // Depth 1 inside an array is first the size field and then each element; first is true
            // only until the size row has been drawn.
            if (sp.depth == 1 && !first)
            {
                EditorGUILayout.BeginHorizontal(new GUILayoutOption[0]);
                if (GUILayout.Button("-", new GUILayoutOption[]
                {
                    GUILayout.Width(24f)
                }))
                {
                    deleteIndex = index;
                }
                expanded = EditorGUILayout.PropertyField(sp);
                GUI.enabled = (index > 0);
                if (GUILayout.Button("U", new GUILayoutOption[]
                {
                    GUILayout.Width(24f),
                    GUILayout.Height(18f)
                }))
                {
                    // Swaps this element with the one above; the button is disabled for the first
                    // element, so index - 1 is never negative.
                    array.MoveArrayElement(index - 1, index);
                }
                GUI.enabled = (index < array.arraySize - 1);
                if (GUILayout.Button("D", new GUILayoutOption[]
                {
                    GUILayout.Width(24f),
                    GUILayout.Height(18f)
                }))
                {
                    array.MoveArrayElement(index + 1, index);
                }
                index++;
                GUI.enabled = true;
                EditorGUILayout.EndHorizontal();
            }
            else if (sp.depth == 1)
            {
                first = false;
                size = sp.Copy();
                EditorGUILayout.BeginHorizontal(new GUILayoutOption[0]);
                // The + button appears only when every selected object has the same array size.
                if (!size.hasMultipleDifferentValues && GUILayout.Button("+", new GUILayoutOption[]
                {
                    GUILayout.Width(24f)
                }))
                {
                    array.arraySize++;
                }
                expanded = EditorGUILayout.PropertyField(sp);
                EditorGUILayout.EndHorizontal();
            }
            else
            {
                expanded = EditorGUILayout.PropertyField(sp);
            }
            if (!sp.NextVisible(expanded))
            {
                break;
            }
        }
        sp.Reset();
        if (deleteIndex != -1)
        {
            array.DeleteArrayElementAtIndex(deleteIndex);
        }
        // size is set only when a size row was reached; an array with no visible children leaves it
        // null.
        if (array.isExpanded && !size.hasMultipleDifferentValues)
        {
            EditorGUILayout.BeginHorizontal(new GUILayoutOption[0]);
            if (GUILayout.Button("+", new GUILayoutOption[]
            {
                GUILayout.Width(24f)
            }))
            {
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
        this.properties[0] = this.so.FindProperty("updateOrder");
        this.properties[1] = this.so.FindProperty("uiCamera");
        this.properties[2] = this.so.FindProperty("yawAmount");
    }

    /// <summary>
    /// Writes the value back only when the user edits it, so differing values across selected
    /// objects are left as they are.
    /// </summary>
    void Vector2Field(SerializedProperty sp)
    {
        EditorGUI.BeginProperty(GUILayoutUtility.GetLastRect(), new GUIContent(), sp);
        EditorGUI.BeginChangeCheck();
        Vector2 vector = EditorGUILayout.Vector2Field(sp.name, sp.vector2Value, new GUILayoutOption[0]);
        if (EditorGUI.EndChangeCheck())
        {
            sp.vector2Value = vector;
        }
        EditorGUI.EndProperty();
    }

    /// <summary>
    /// Shows a quaternion stored as four float children as Euler angles and converts an edit back
    /// with Quaternion.Euler, so (0, 90, 0) becomes about (0, 0.707, 0, 0.707). Its label is the
    /// name field.
    /// </summary>
    void QuaternionField(SerializedProperty sp)
    {
        EditorGUI.BeginProperty(GUILayoutUtility.GetLastRect(), new GUIContent(), sp);
        EditorGUI.BeginChangeCheck();
        SerializedProperty x = sp.FindPropertyRelative("x");
        SerializedProperty y = sp.FindPropertyRelative("y");
        SerializedProperty z = sp.FindPropertyRelative("z");
        SerializedProperty w = sp.FindPropertyRelative("w");
        Quaternion localRotation = new Quaternion(x.floatValue, y.floatValue, z.floatValue, w.floatValue);
        Vector3 vector = EditorGUILayout.Vector3Field(this.name, localRotation.eulerAngles, new GUILayoutOption[0]);
        if (EditorGUI.EndChangeCheck())
        {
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
        // Must run first so the fields show the targets' current values.
        this.so.Update();
        // Looked up on every repaint, so a helper that advanced a property during the last draw
        // does not affect this one.
        this.RefreshVars();
        EditorGUIUtility.LookLikeControls(135f, 50f);
        SerializedProperty sp = this.properties[0];
        if (sp != null)
        {
            this.name = "updateOrder";
            // Clamps a negative value to zero before drawing, so -3 is shown and saved as 0. It is
            // skipped when the selected objects differ, so one object's value is not copied to
            // all.
            if (!sp.hasMultipleDifferentValues) sp.intValue = Mathf.Max(0, sp.intValue);
            EditorGUILayout.PropertyField(sp, new GUILayoutOption[0]);
        }
        sp = this.properties[1];
        if (sp != null)
        {
            this.name = "uiCamera";
            this.PropertyField(sp, this.name);
        }
        sp = this.properties[2];
        if (sp != null)
        {
            this.name = "yawAmount";
            EditorGUILayout.Slider(sp, 0f, 60f, new GUILayoutOption[0]);
        }
        GUILayout.Space(5f);
        // The footer label is drawn at 0.4 alpha and the button at 0.7. The colour is reset to
        // opaque afterwards so later GUI is not tinted.
        GUI.color = new Color(1f, 1f, 1f, 0.4f);
        GUILayout.BeginHorizontal(new GUILayoutOption[0]);
        GUILayout.FlexibleSpace();
        GUILayout.Label("Created by", new GUILayoutOption[0]);
        GUI.color = new Color(1f, 1f, 1f, 0.7f);
        if (GUILayout.Button("Inspector++", new GUILayoutOption[]
        {
            GUILayout.Width(85f),
            GUILayout.Height(15f)
        }))
        {
            Application.OpenURL("http://forum.unity3d.com/threads/136727-Inspector-Meh-to-WOW-inspectors");
        }
        GUILayout.EndHorizontal();
        GUI.color = new Color(1f, 1f, 1f, 1f);
        // Writes all edits, including the updateOrder clamp, to every selected object.
        this.so.ApplyModifiedProperties();
    }
}
