/*
 * Builds the Inspector for UIForwardEvents, showing target and then nine on-event properties, with
 * a faded credit row below them. OnEnable allocates a ten-slot array. Each repaint calls Update,
 * refills the slots through RefreshVars, draws each slot that was found with PropertyField, and
 * finally applies the edits. Multi-object editing is enabled, so the same fields edit every
 * selected component together.
 */
using UnityEngine;
using UnityEditor;

[CanEditMultipleObjects]
[CustomEditor(typeof(UIForwardEvents))]
public class UIForwardEventsInspectorPlus : UnityEditor.Editor{
    /// <summary>
    /// Holds the serializedObject from OnEnable, which the draw and lookup steps both read.
    /// </summary>
    SerializedObject so;
    /// <summary>
    /// Ten slots in draw order, filled on each repaint. A null slot means no property of that name
    /// exists on the target, and that line draws nothing.
    /// </summary>
    SerializedProperty[] properties;
    /// <summary>
    /// Current property path, used by PropertyField to bound its walk and by QuaternionField as a
    /// label.
    /// </summary>
    string name;
    int count;

    private void OnEnable()
    {
        so = serializedObject;
        // Ten, matching the lookups in RefreshVars. Adding a field without raising this count
        // causes an out-of-range index.
        count = 10;
        properties = new SerializedProperty[count];
    }

    public override void OnInspectorGUI()
    {
        // Syncs the serialized copy with the components before any field is drawn.
        so.Update();       
        // Lookups are renewed each frame because PropertyField steps the stored SerializedProperty
        // forward with NextVisible, so reusing it would begin past its field.
        RefreshVars();

        //define widths
        EditorGUIUtility.LookLikeControls(135, 50);

        SerializedProperty prop;
        // The name assigned before each call must be the same path RefreshVars used, since
        // PropertyField keeps drawing only while paths start with it.
        prop = properties[0];if (prop != null){name = "target";PropertyField(prop, name);}
        prop = properties[1];if (prop != null){name = "onHover";PropertyField(prop, name);}
        prop = properties[2];if (prop != null){name = "onPress";PropertyField(prop, name);}
        prop = properties[3];if (prop != null){name = "onClick";PropertyField(prop, name);}
        prop = properties[4];if (prop != null){name = "onDoubleClick";PropertyField(prop, name);}
        prop = properties[5];if (prop != null){name = "onSelect";PropertyField(prop, name);}
        prop = properties[6];if (prop != null){name = "onDrag";PropertyField(prop, name);}
        prop = properties[7];if (prop != null){name = "onDrop";PropertyField(prop, name);}
        prop = properties[8];if (prop != null){name = "onInput";PropertyField(prop, name);}
        prop = properties[9];if (prop != null){name = "onSubmit";PropertyField(prop, name);}




        GUILayout.Space(5);
        // A right-aligned row with a faded label and a slightly brighter button. The button opens
        // a web page in the system browser.
        GUI.color = new Color(1, 1, 1, 0.4f);
        GUILayout.BeginHorizontal();
        GUILayout.FlexibleSpace();
        GUILayout.Label("Created by");
        GUI.color = new Color(1, 1, 1, 0.7f);
        if (GUILayout.Button("Inspector++", GUILayout.Width(85), GUILayout.Height(15)))
            Application.OpenURL("http://forum.unity3d.com/threads/136727-Inspector-Meh-to-WOW-inspectors");
        GUILayout.EndHorizontal();
        // Tint reset to opaque so GUI drawn later is not faded.
        GUI.color = new Color(1, 1, 1, 1);


        // Pushes edits, with undo, to every selected component. Skipping this lets the next Update
        // throw them away.
        so.ApplyModifiedProperties();
   }

    //*+*+*+*+*+*+*+*+*+*+*+*+*+*+*+*+*+*+*+*+*+*+*+*+*+*+*+*+*+*+*+*+*+*+*+*+*+*+*+*+
    #region Stolen from me to make diy modifications

    void ProgressBar(float value, string label)
    {
        // Get a rect for the progress bar using the same margins as a textfield:
        GUILayout.Space(3);
        // Takes an 18-pixel-high layout rect and fills it by value, from 0 for empty to 1 for
        // full.
        Rect rect = GUILayoutUtility.GetRect(18, 18);
        EditorGUI.ProgressBar(rect, value, label);
        GUILayout.Space(3);
    }

    /// <summary>
    /// For a compound property, draws the property and then its visible descendants, moving sp
    /// along with NextVisible. It descends only into expanded foldouts, as reported by
    /// PropertyField's return value. It stops at the first path that is neither name nor name plus
    /// a dot and more. Example: for name "target", "target.x" is drawn, while "onHover" ends the
    /// loop. Indent follows depth.
    /// </summary>
    void PropertyField(SerializedProperty sp, string name)
    {
        if (sp.hasChildren)
        {
            while (true)
            {
                if (sp.propertyPath != name && !sp.propertyPath.StartsWith(name + "."))
                    break;
                EditorGUI.indentLevel = sp.depth;

                bool child = EditorGUILayout.PropertyField(sp);
                if (!sp.NextVisible(child))
                    break;
            }
        }
        else EditorGUILayout.PropertyField(sp);
    }

    /// <summary>
    /// Shows an array property in a box with per-element "-", "U" and "D" buttons and "+" buttons
    /// to append. The array must be at depth 0, because depth-1 entries are read as the size field
    /// first and as elements after that. The element to remove is only recorded during the walk and
    /// deleted afterwards, so the array does not shrink mid-iteration.
    /// </summary>
    void ArrayGUI(SerializedProperty sp, string name)
    {
        EditorGUIUtility.LookLikeControls(120, 40);
        GUILayout.Space(4);
        EditorGUILayout.BeginVertical("box");
        int index = 0;
        // Remains -1 when no "-" button was pressed.
        int deleteIndex = -1;
        // Fixed handle on the array, since sp is advanced through the children.
        var array = sp.Copy();
        SerializedProperty self = null;
        bool first = true;
        while (true)
        {
            if (sp.propertyPath != name && !sp.propertyPath.StartsWith(name + "."))
                break;
            EditorGUI.indentLevel = sp.depth;
            bool b;
            // The first depth-1 entry is the size field and goes to the else-branch. Every later
            // depth-1 entry is an element, counted from index 0.
            if (sp.depth == 1 && !first)
            {
                EditorGUILayout.BeginHorizontal();
                if (GUILayout.Button("-", GUILayout.Width(24)))
                    deleteIndex = index;
                b = EditorGUILayout.PropertyField(sp);

                // "U" is off for index 0. At index 1 it moves element 0 into slot 1, so the two
                // trade places.
                GUI.enabled = index > 0;
                if (GUILayout.Button("U", GUILayout.Width(24), GUILayout.Height(18)))
                    array.MoveArrayElement(index - 1, index);
                // "D" is off for the last element. In a two-element array, index 0 gets it and
                // index 1 does not.
                GUI.enabled = index < array.arraySize - 1;
                if (GUILayout.Button("D", GUILayout.Width(24), GUILayout.Height(18)))
                    array.MoveArrayElement(index + 1, index);
                index++;

                GUI.enabled = true;
                EditorGUILayout.EndHorizontal();
            }
            else if (sp.depth == 1)
            {
                first = false;
                // Kept for the checks after the walk. If the selected components' arrays differ in
                // length, hasMultipleDifferentValues is true and no "+" is shown.
                self = sp.Copy();
                EditorGUILayout.BeginHorizontal();
                if (!self.hasMultipleDifferentValues && GUILayout.Button("+", GUILayout.Width(24)))
                {
                    array.arraySize += 1;
                }
                b = EditorGUILayout.PropertyField(sp);

                EditorGUILayout.EndHorizontal();
            }
            else
                b = EditorGUILayout.PropertyField(sp);
            if (!sp.NextVisible(b))
                break;
        }
        sp.Reset();
        // Removal is applied here, after all rows have been drawn with the original indices.
        if (deleteIndex != -1)
            array.DeleteArrayElementAtIndex(deleteIndex);
        // When expanded, a final row offers "+" again and shows the last element read-only,
        // labelled with the size, for example "4" for four elements.
        if (array.isExpanded && !self.hasMultipleDifferentValues)
        {
            EditorGUILayout.BeginHorizontal();
            if (GUILayout.Button("+", GUILayout.Width(24)))
            {
                array.arraySize += 1;
            }
            GUI.enabled = false;
            EditorGUILayout.PropertyField(array.GetArrayElementAtIndex(array.arraySize - 1), new GUIContent("" + array.arraySize));
            GUI.enabled = true;
            EditorGUILayout.EndHorizontal();
        }
        EditorGUI.indentLevel = 0;
        EditorGUILayout.EndVertical();
        // Label and field widths remain 170 and 80 for subsequent drawing.
        EditorGUIUtility.LookLikeControls(170, 80);

    }

    /// <summary>
    /// The sequence here fixes the draw order, and each string has to equal a serialized field
    /// name. A mismatch yields null and the field silently disappears.
    /// </summary>
    private void RefreshVars()
    {
        properties[0] = so.FindProperty("target");
        properties[1] = so.FindProperty("onHover");
        properties[2] = so.FindProperty("onPress");
        properties[3] = so.FindProperty("onClick");
        properties[4] = so.FindProperty("onDoubleClick");
        properties[5] = so.FindProperty("onSelect");
        properties[6] = so.FindProperty("onDrag");
        properties[7] = so.FindProperty("onDrop");
        properties[8] = so.FindProperty("onInput");
        properties[9] = so.FindProperty("onSubmit");
    }

    private void Vector2Field(SerializedProperty sp)
    {
        // BeginProperty and EndProperty give the field sp's mixed-value and override display. The
        // value is written back only when a change was made, so untouched components are left as
        // they are.
        EditorGUI.BeginProperty(GUILayoutUtility.GetLastRect(), new GUIContent(), sp);
        EditorGUI.BeginChangeCheck();
        Vector2 newData = EditorGUILayout.Vector2Field(sp.name, sp.vector2Value);
        if (EditorGUI.EndChangeCheck())
            sp.vector2Value = newData;
        EditorGUI.EndProperty();
    }

    /// <summary>
    /// Shows four stored float children as Euler angles in degrees. After an edit, the angles are
    /// converted back with Quaternion.Euler and written into x, y, z and w. Example: (0,0,0,1)
    /// shows as (0,0,0), and entering (0,0,90) stores about (0, 0, 0.707, 0.707).
    /// </summary>
    private void QuaternionField(SerializedProperty sp)
    {
        EditorGUI.BeginProperty(GUILayoutUtility.GetLastRect(), new GUIContent(), sp);
        EditorGUI.BeginChangeCheck();
        SerializedProperty x = sp.FindPropertyRelative("x");
        SerializedProperty y = sp.FindPropertyRelative("y");
        SerializedProperty z = sp.FindPropertyRelative("z");
        SerializedProperty w = sp.FindPropertyRelative("w");
        Quaternion q = new Quaternion(x.floatValue, y.floatValue, z.floatValue, w.floatValue);
        Vector3 euler = EditorGUILayout.Vector3Field(name, q.eulerAngles);
        if (EditorGUI.EndChangeCheck())
        {
            Quaternion newQ = Quaternion.Euler(euler);
            x.floatValue = newQ.x;
            y.floatValue = newQ.y;
            z.floatValue = newQ.z;
            w.floatValue = newQ.w;
        }
        EditorGUI.EndProperty();
    }
    #endregion
}
