/*
 * Draws a custom Inspector for UIEquipmentSlot that shows eight of its serialized fields in a
 * fixed order, followed by a dimmed credit row. On every repaint, OnInspectorGUI runs the same
 * sequence. Update pulls in the current values, and RefreshVars looks the eight properties up
 * again into the array that OnEnable sized. Each property that was found is drawn through
 * PropertyField, and ApplyModifiedProperties writes any edits back. Multi-object editing is
 * allowed, so one edit applies to every selected slot.
 */
using UnityEngine;
using UnityEditor;

[CustomEditor(typeof(UIEquipmentSlot))]
[CanEditMultipleObjects]
public class UIEquipmentSlotInspectorPlus : UnityEditor.Editor{
    /// <summary>
    /// Cached serializedObject of the inspected target(s), set once in OnEnable and used by both
    /// OnInspectorGUI and RefreshVars.
    /// </summary>
    SerializedObject so;
    /// <summary>
    /// Filled by RefreshVars so that entry i is the i-th field drawn. An entry is null when the
    /// target has no serialized field of that name, and the draw step then skips it.
    /// </summary>
    SerializedProperty[] properties;
    /// <summary>
    /// Path of the property currently being drawn, passed to PropertyField as the boundary of its
    /// child walk. QuaternionField also uses it as the field label.
    /// </summary>
    string name;
    int count;

    private void OnEnable()
    {
        so = serializedObject;
        // Must match the number of FindProperty calls in RefreshVars, eight here. A new field
        // needs this count raised and both name lists extended, or the array index goes out of
        // range.
        count = 8;
        properties = new SerializedProperty[count];
    }

    public override void OnInspectorGUI()
    {
        // Refreshes the serialized copy from the objects first, so values changed elsewhere since
        // the last repaint are shown and not overwritten.
        so.Update();       
        // The lookup is repeated every frame because PropertyField advances the SerializedProperty
        // it is given with NextVisible, which leaves the array entry pointing past its own field.
        RefreshVars();

        //define widths
        EditorGUIUtility.LookLikeControls(135, 50);

        SerializedProperty prop;
        // Each line draws one property only if it was found. The name set here is the same path
        // RefreshVars looked up, which PropertyField compares against to know where that
        // property's children end.
        prop = properties[0];if (prop != null){name = "equipment";PropertyField(prop, name);}
        prop = properties[1];if (prop != null){name = "slot";PropertyField(prop, name);}
        prop = properties[2];if (prop != null){name = "icon";PropertyField(prop, name);}
        prop = properties[3];if (prop != null){name = "background";PropertyField(prop, name);}
        prop = properties[4];if (prop != null){name = "label";PropertyField(prop, name);}
        prop = properties[5];if (prop != null){name = "grabSound";PropertyField(prop, name);}
        prop = properties[6];if (prop != null){name = "placeSound";PropertyField(prop, name);}
        prop = properties[7];if (prop != null){name = "errorSound";PropertyField(prop, name);}




        GUILayout.Space(5);
        // The credit row is drawn at 40% and then 70% opacity and pushed to the right by the
        // flexible space. The button opens a web page in the system browser.
        GUI.color = new Color(1, 1, 1, 0.4f);
        GUILayout.BeginHorizontal();
        GUILayout.FlexibleSpace();
        GUILayout.Label("Created by");
        GUI.color = new Color(1, 1, 1, 0.7f);
        if (GUILayout.Button("Inspector++", GUILayout.Width(85), GUILayout.Height(15)))
            Application.OpenURL("http://forum.unity3d.com/threads/136727-Inspector-Meh-to-WOW-inspectors");
        GUILayout.EndHorizontal();
        // Restores opaque white so GUI drawn later in the frame is not left tinted.
        GUI.color = new Color(1, 1, 1, 1);


        // Writes all edits back to every selected object, with undo. Without this call, the next
        // Update would discard the changes.
        so.ApplyModifiedProperties();
   }

    //*+*+*+*+*+*+*+*+*+*+*+*+*+*+*+*+*+*+*+*+*+*+*+*+*+*+*+*+*+*+*+*+*+*+*+*+*+*+*+*+
    #region Stolen from me to make diy modifications

    void ProgressBar(float value, string label)
    {
        // Get a rect for the progress bar using the same margins as a textfield:
        GUILayout.Space(3);
        // Reserves a layout rect 18 pixels high and fills it in proportion to value, where 0 is
        // empty and 1 is full.
        Rect rect = GUILayoutUtility.GetRect(18, 18);
        EditorGUI.ProgressBar(rect, value, label);
        GUILayout.Space(3);
    }

    /// <summary>
    /// Draws one property and, if it has children, walks its visible descendants in place.
    /// NextVisible(child) descends only when PropertyField reports the field as expanded. The loop
    /// ends when the path is neither name nor starts with name plus a dot. Example: with name
    /// "icon", the paths "icon" and "icon.x" are drawn, while "iconSize" or "background" stops the
    /// walk. Indent is set from depth so nested fields shift right.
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
    /// Draws an array property in a box, with buttons to remove, move up, move down and add
    /// elements. It walks children the same bounded way as PropertyField, so sp must be the array
    /// itself at depth 0. Removal is only recorded during the walk and carried out after it, so the
    /// array does not shrink while its entries are still being visited.
    /// </summary>
    void ArrayGUI(SerializedProperty sp, string name)
    {
        EditorGUIUtility.LookLikeControls(120, 40);
        GUILayout.Space(4);
        EditorGUILayout.BeginVertical("box");
        int index = 0;
        // Stays -1 unless an element's "-" button was pressed this frame.
        int deleteIndex = -1;
        // A separate handle on the array, needed because the walk moves sp forward.
        var array = sp.Copy();
        SerializedProperty self = null;
        bool first = true;
        while (true)
        {
            if (sp.propertyPath != name && !sp.propertyPath.StartsWith(name + "."))
                break;
            EditorGUI.indentLevel = sp.depth;
            bool b;
            // The first depth-1 entry is the size field; first becomes false there, so later
            // depth-1 entries are treated as elements.
            if (sp.depth == 1 && !first)
            {
                EditorGUILayout.BeginHorizontal();
                if (GUILayout.Button("-", GUILayout.Width(24)))
                    deleteIndex = index;
                b = EditorGUILayout.PropertyField(sp);

                // "U" is disabled for element 0. For index 2 it moves element 1 into slot 2, which
                // swaps the two neighbours.
                GUI.enabled = index > 0;
                if (GUILayout.Button("U", GUILayout.Width(24), GUILayout.Height(18)))
                    array.MoveArrayElement(index - 1, index);
                // "D" is disabled on the last element. For index 0 in a three-element array, it
                // moves element 1 into slot 0.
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
                // Kept for the check after the loop. hasMultipleDifferentValues is true when the
                // selected objects' arrays differ in length, and then no "+" is offered.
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
        // Deletion happens here, after every row has been drawn with the old indices.
        if (deleteIndex != -1)
            array.DeleteArrayElementAtIndex(deleteIndex);
        // When the array is expanded, a final row adds another "+" and shows the last element
        // read-only, labelled with the size, for example "3" for three elements.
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
        // Leaves label and field widths at 170 and 80 for anything drawn after the array.
        EditorGUIUtility.LookLikeControls(170, 80);

    }

    /// <summary>
    /// The order of these lookups sets the order of the drawn fields. Each string must equal a
    /// serialized field name, since a mismatch yields null and the field silently disappears.
    /// </summary>
    private void RefreshVars()
    {
        properties[0] = so.FindProperty("equipment");
        properties[1] = so.FindProperty("slot");
        properties[2] = so.FindProperty("icon");
        properties[3] = so.FindProperty("background");
        properties[4] = so.FindProperty("label");
        properties[5] = so.FindProperty("grabSound");
        properties[6] = so.FindProperty("placeSound");
        properties[7] = so.FindProperty("errorSound");
    }

    private void Vector2Field(SerializedProperty sp)
    {
        // BeginProperty and EndProperty let the field show multi-value and override state for sp.
        // The value is assigned back only when EndChangeCheck reports a user edit, so an untouched
        // field does not write to every selected object.
        EditorGUI.BeginProperty(GUILayoutUtility.GetLastRect(), new GUIContent(), sp);
        EditorGUI.BeginChangeCheck();
        Vector2 newData = EditorGUILayout.Vector2Field(sp.name, sp.vector2Value);
        if (EditorGUI.EndChangeCheck())
            sp.vector2Value = newData;
        EditorGUI.EndProperty();
    }

    /// <summary>
    /// Edits a rotation stored as four float children through Euler angles. The stored x, y, z, w
    /// are shown as degrees, and after an edit Quaternion.Euler converts them back into the four
    /// components. Example: (0,0,0,1) shows as (0,0,0), and entering (0,90,0) stores about (0,
    /// 0.707, 0, 0.707).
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
