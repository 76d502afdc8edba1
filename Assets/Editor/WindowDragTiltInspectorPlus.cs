/*
 * Draws the Inspector for WindowDragTilt components, including several selected at once. On each
 * repaint, OnInspectorGUI refreshes the serialized object and looks up two fields by name. It
 * shows updateOrder as a non-negative integer and degrees as a 0–90 slider, then applies all edits
 * together. The name field is set before each row so label-taking helpers such as QuaternionField
 * can read it. Below the fields a dimmed footer label and button open a web page.
 */
using UnityEngine;
using UnityEditor;

[CustomEditor(typeof(WindowDragTilt))]
[CanEditMultipleObjects]
public class WindowDragTiltInspectorPlus : Editor
{
    SerializedObject so;
    /// <summary>
    /// RefreshVars fills slot 0 with updateOrder and slot 1 with degrees. A null slot means the
    /// field was not found, and its row is skipped.
    /// </summary>
    SerializedProperty[] properties;
    string name;
    int count;

    void OnEnable()
    {
        this.so = serializedObject;
        // Matches the two slots RefreshVars assigns.
        this.count = 2;
        this.properties = new SerializedProperty[this.count];
    }

    /// <summary>
    /// Fills an 18-pixel rect to value, a fraction from 0 to 1, padded by 3 pixels on each side.
    /// </summary>
    void ProgressBar(float value, string label)
    {
        GUILayout.Space(3);
        Rect rect = GUILayoutUtility.GetRect(18, 18);
        EditorGUI.ProgressBar(rect, value, label);
        GUILayout.Space(3);
    }

    /// <summary>
    /// A property without children is drawn once. Otherwise the walk draws each visible descendant
    /// at its own depth, opening only expanded foldouts, until a path falls outside name or
    /// "name.". sp ends past the drawn property.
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
    /// Walks an array's rows. The first depth-1 row is the size and gets a + button. Later rows are
    /// elements with delete and move buttons, and index counts them from 0. Deletion waits until
    /// the walk ends so the rows being visited don't shift. A final disabled row shows the last
    /// element labelled with arraySize. Widths are set to 120/40 and then 170/80.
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
                    array.MoveArrayElement(index - 1, index);
                }
                GUI.enabled = (index < array.arraySize - 1);
                if (GUILayout.Button("D", new GUILayoutOption[]
                {
                    GUILayout.Width(24f),
                    GUILayout.Height(18f)
                }))
                {
                    // Swaps with the next element; disabled for the last element, so index + 1 stays
                    // in range.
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
                // Hidden when the selected objects hold arrays of different lengths.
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
        // size stays null if no size row was visited.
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
        this.properties[1] = this.so.FindProperty("degrees");
    }

    /// <summary>
    /// Uses the property's own field name as its label and assigns only on change, so a mixed
    /// multi-object value is not overwritten just by being drawn.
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
    /// Reads x, y, z and w into a Quaternion and edits its eulerAngles. A change is converted back
    /// through Quaternion.Euler into the four floats, so (0, 90, 0) stores about (0, 0.707, 0,
    /// 0.707).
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
        // Pulls current target values before anything is read.
        this.so.Update();
        this.RefreshVars();
        EditorGUIUtility.LookLikeControls(135f, 50f);
        SerializedProperty sp = this.properties[0];
        if (sp != null)
        {
            this.name = "updateOrder";
            // A negative order is raised to 0, so -5 becomes 0. This is skipped for mixed
            // selections so it cannot overwrite them.
            if (!sp.hasMultipleDifferentValues) sp.intValue = Mathf.Max(0, sp.intValue);
            EditorGUILayout.PropertyField(sp, new GUILayoutOption[0]);
        }
        sp = this.properties[1];
        if (sp != null)
        {
            this.name = "degrees";
            // The slider keeps degrees between 0 and 90.
            EditorGUILayout.Slider(sp, 0f, 90f, new GUILayoutOption[0]);
        }
        GUILayout.Space(5f);
        // Dims the footer, then restores full opacity so later GUI keeps its normal colour.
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
        // Commits the edits and the clamp to all selected objects.
        this.so.ApplyModifiedProperties();
    }
}
