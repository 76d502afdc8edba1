/*
 * Provides the Inspector for UIEventListener, drawing eleven of its serialized properties, from
 * parameter through the on-event fields, and then a faded credit row. Each repaint follows one
 * order. The serialized object is updated, RefreshVars fetches the eleven properties into the
 * array created in OnEnable, and each non-null one goes through PropertyField. Edits are applied
 * at the end. Because CanEditMultipleObjects is set, changes reach all selected listeners, and
 * fields whose values differ are shown as mixed.
 */
using UnityEngine;
using UnityEditor;

[CanEditMultipleObjects]
[CustomEditor(typeof(UIEventListener))]
public class UIEventListenerInspectorPlus : UnityEditor.Editor{
    /// <summary>
    /// The editor's serializedObject, stored in OnEnable for use in OnInspectorGUI and RefreshVars.
    /// </summary>
    SerializedObject so;
    /// <summary>
    /// One slot per drawn property, in draw order. A slot holds null when the target has no
    /// serialized property of that name, and the drawing line then leaves it out.
    /// </summary>
    SerializedProperty[] properties;
    /// <summary>
    /// Set just before each PropertyField call to the property's path, so the child walk knows
    /// where to stop. QuaternionField also reads it as its label.
    /// </summary>
    string name;
    int count;

    private void OnEnable()
    {
        so = serializedObject;
        // Eleven, the number of lookups in RefreshVars. Both lists and this count have to grow
        // together, or the array index goes out of range.
        count = 11;
        properties = new SerializedProperty[count];
    }

    public override void OnInspectorGUI()
    {
        // Loads current object state into the serialized copy before anything is drawn.
        so.Update();       
        // Re-fetching every frame is required because PropertyField moves the SerializedProperty
        // it receives forward with NextVisible, so a cached one would start at the wrong field on
        // the next repaint.
        RefreshVars();

        //define widths
        EditorGUIUtility.LookLikeControls(135, 50);

        SerializedProperty prop;
        // The name given here must equal the lookup path used in RefreshVars. PropertyField draws
        // children only while their paths begin with it.
        prop = properties[0];if (prop != null){name = "parameter";PropertyField(prop, name);}
        prop = properties[1];if (prop != null){name = "onSubmit";PropertyField(prop, name);}
        prop = properties[2];if (prop != null){name = "onClick";PropertyField(prop, name);}
        prop = properties[3];if (prop != null){name = "onDoubleClick";PropertyField(prop, name);}
        prop = properties[4];if (prop != null){name = "onHover";PropertyField(prop, name);}
        prop = properties[5];if (prop != null){name = "onPress";PropertyField(prop, name);}
        prop = properties[6];if (prop != null){name = "onSelect";PropertyField(prop, name);}
        prop = properties[7];if (prop != null){name = "onScroll";PropertyField(prop, name);}
        prop = properties[8];if (prop != null){name = "onDrag";PropertyField(prop, name);}
        prop = properties[9];if (prop != null){name = "onDrop";PropertyField(prop, name);}
        prop = properties[10];if (prop != null){name = "onInput";PropertyField(prop, name);}




        GUILayout.Space(5);
        // Draws a right-aligned, semi-transparent credit label and button. Clicking the button
        // opens a web page in the system browser.
        GUI.color = new Color(1, 1, 1, 0.4f);
        GUILayout.BeginHorizontal();
        GUILayout.FlexibleSpace();
        GUILayout.Label("Created by");
        GUI.color = new Color(1, 1, 1, 0.7f);
        if (GUILayout.Button("Inspector++", GUILayout.Width(85), GUILayout.Height(15)))
            Application.OpenURL("http://forum.unity3d.com/threads/136727-Inspector-Meh-to-WOW-inspectors");
        GUILayout.EndHorizontal();
        // Puts the tint back to opaque white so nothing drawn afterwards is faded.
        GUI.color = new Color(1, 1, 1, 1);


        // Commits the frame's edits, with undo, to all selected objects. If skipped, the next
        // Update overwrites them.
        so.ApplyModifiedProperties();
   }

    //*+*+*+*+*+*+*+*+*+*+*+*+*+*+*+*+*+*+*+*+*+*+*+*+*+*+*+*+*+*+*+*+*+*+*+*+*+*+*+*+
    #region Stolen from me to make diy modifications

    void ProgressBar(float value, string label)
    {
        // Get a rect for the progress bar using the same margins as a textfield:
        GUILayout.Space(3);
        // Reserves an 18-pixel-high layout rect and draws value as a bar, where 0 is empty and 1
        // is full, with label on it.
        Rect rect = GUILayoutUtility.GetRect(18, 18);
        EditorGUI.ProgressBar(rect, value, label);
        GUILayout.Space(3);
    }

    /// <summary>
    /// For a property with children, draws it and its visible descendants by stepping sp forward.
    /// Stepping enters a child list only when PropertyField returned true, meaning the foldout is
    /// open. Stepping stops at the first path that is not name and does not start with name plus a
    /// dot. Example: with name "onClick", the path "onClick.target" is still drawn, but
    /// "onDoubleClick" ends the loop despite sharing the prefix, because the dot is required.
    /// Indent tracks depth.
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
    /// Lays out an array property in a box with "-", "U" and "D" buttons on each element and "+"
    /// buttons for growing the array. The walk is bounded by name just like PropertyField. Depth 1
    /// is taken as the array's direct children, so sp must sit at depth 0. The element to remove is
    /// only noted inside the loop and deleted afterwards, so indices stay valid while rows are
    /// drawn.
    /// </summary>
    void ArrayGUI(SerializedProperty sp, string name)
    {
        EditorGUIUtility.LookLikeControls(120, 40);
        GUILayout.Space(4);
        EditorGUILayout.BeginVertical("box");
        int index = 0;
        // Index of the element whose "-" was clicked, or -1 if none.
        int deleteIndex = -1;
        // Copy that keeps pointing at the array while sp moves through its children.
        var array = sp.Copy();
        SerializedProperty self = null;
        bool first = true;
        while (true)
        {
            if (sp.propertyPath != name && !sp.propertyPath.StartsWith(name + "."))
                break;
            EditorGUI.indentLevel = sp.depth;
            bool b;
            // After the size field clears first, each depth-1 entry is an element with its index
            // counted from 0.
            if (sp.depth == 1 && !first)
            {
                EditorGUILayout.BeginHorizontal();
                if (GUILayout.Button("-", GUILayout.Width(24)))
                    deleteIndex = index;
                b = EditorGUILayout.PropertyField(sp);

                // Moving up is disabled at index 0. At index 3, element 2 moves into slot 3,
                // swapping the pair.
                GUI.enabled = index > 0;
                if (GUILayout.Button("U", GUILayout.Width(24), GUILayout.Height(18)))
                    array.MoveArrayElement(index - 1, index);
                // Moving down is disabled on the last element. With four elements this means index
                // 3.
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
                // Saved so the checks after the walk can ask whether the selected objects' array
                // sizes differ. When they do, no "+" appears, since one size cannot be added to.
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
        // The removal runs now, once every row has been laid out with the old indices.
        if (deleteIndex != -1)
            array.DeleteArrayElementAtIndex(deleteIndex);
        // In the expanded state, one last row adds another "+" and a disabled view of the last
        // element, labelled with the size, for example "2" for two elements.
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
        // Widths remain 170 for labels and 80 for fields for whatever follows the array.
        EditorGUIUtility.LookLikeControls(170, 80);

    }

    /// <summary>
    /// Sets both the order in which properties are drawn and the exact names they are looked up by.
    /// A wrong name returns null and the field simply is not drawn.
    /// </summary>
    private void RefreshVars()
    {
        properties[0] = so.FindProperty("parameter");
        properties[1] = so.FindProperty("onSubmit");
        properties[2] = so.FindProperty("onClick");
        properties[3] = so.FindProperty("onDoubleClick");
        properties[4] = so.FindProperty("onHover");
        properties[5] = so.FindProperty("onPress");
        properties[6] = so.FindProperty("onSelect");
        properties[7] = so.FindProperty("onScroll");
        properties[8] = so.FindProperty("onDrag");
        properties[9] = so.FindProperty("onDrop");
        properties[10] = so.FindProperty("onInput");
    }

    private void Vector2Field(SerializedProperty sp)
    {
        // Wraps the field in BeginProperty and EndProperty so sp's mixed-value and override
        // display applies. The value is assigned back only after an actual user edit, so untouched
        // objects are not written.
        EditorGUI.BeginProperty(GUILayoutUtility.GetLastRect(), new GUIContent(), sp);
        EditorGUI.BeginChangeCheck();
        Vector2 newData = EditorGUILayout.Vector2Field(sp.name, sp.vector2Value);
        if (EditorGUI.EndChangeCheck())
            sp.vector2Value = newData;
        EditorGUI.EndProperty();
    }

    /// <summary>
    /// Presents a quaternion stored as x, y, z, w float children as Euler angles in degrees. When
    /// the user edits them, Quaternion.Euler rebuilds the four components and each one is written
    /// back. Example: (0,0,0,1) displays as (0,0,0), and typing (90,0,0) stores about (0.707, 0, 0,
    /// 0.707).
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
