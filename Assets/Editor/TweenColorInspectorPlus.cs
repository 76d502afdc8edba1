/*
 * Draws a custom inspector for TweenColor components, which can cover several selected objects. On
 * each repaint it updates the serialized object, looks up nine fields by name, draws them in a
 * fixed order and applies the edits back, so undo and multi-editing come from SerializedObject.
 * Duration is limited by a 0–10 slider, tweenGroup is kept non-negative, and the other fields use
 * their default drawers. The array, progress bar, Vector2 and quaternion helpers share the name
 * field, which holds the path of the field being drawn.
 */
using UnityEditor;
using UnityEngine;


/// <summary>
/// Enhances the editor inspector for TweenColor class.
/// </summary>
[CanEditMultipleObjects]
[CustomEditor(typeof(TweenColor))]
public class TweenColorInspectorPlus : Editor
{
    /// <summary>
    /// Set once in OnEnable and used for every read and write of the fields.
    /// </summary>
    SerializedObject so;
    /// <summary>
    /// Filled again on every repaint, because drawing a field with children moves its iterator.
    /// </summary>
    SerializedProperty[] properties;
    /// <summary>
    /// Path of the field being drawn; QuaternionField reads it as its label.
    /// </summary>
    string name;
    /// <summary>
    /// Must equal the number of slots RefreshVars fills, which is nine.
    /// </summary>
    int count;

    void OnEnable()
    {
        so = serializedObject;
        count = 9;
        properties = new SerializedProperty[count];
    }

    /// <summary>
    /// Draws a full-width bar 18 pixels high with 3 pixels of padding; value is the fill fraction,
    /// from 0 to 1.
    /// </summary>
    void ProgressBar(float value, string label)
    {
        // Get a rect for the progress bar using the same margins as a textfield:
        GUILayout.Space(3);
        Rect rect = GUILayoutUtility.GetRect(18, 18);
        EditorGUI.ProgressBar(rect, value, label);
        GUILayout.Space(3);
    }

    /// <summary>
    /// Walks from sp while the path is name or starts with name plus a dot, drawing each row
    /// indented by its depth and entering children only when the row is expanded. For name "to" it
    /// draws "to.r" but stops at "tweenGroup". A leaf field is drawn without moving the iterator.
    /// </summary>
    void PropertyField( SerializedProperty sp, string name )
    {
        if (sp.hasChildren) {

            while (true)
            {
                if (sp.propertyPath == name || sp.propertyPath.StartsWith(name + '.'))
                {
                    EditorGUI.indentLevel = sp.depth;
                    bool enterChildren = EditorGUILayout.PropertyField(sp);

                    if (!sp.NextVisible(enterChildren))
                    {
                        break;
                    }
                }
                else
                {
                    break;
                }
            }
        } else {

            EditorGUILayout.PropertyField(sp);
        }
    }

    /// <summary>
    /// Draws an array in a box with buttons. The first depth-one entry is the size field and gets a
    /// + button; each later one is an element with -, up and down buttons, and index counts it. A
    /// deletion is stored and applied only after the walk.
    /// </summary>
    void ArrayGUI(SerializedProperty sp, string name)
    {
        EditorGUIUtility.LookLikeControls(120, 40);

        GUILayout.Space(4);
        EditorGUILayout.BeginVertical("box");
        int index = 0;
        int index2Delete = -1;
        SerializedProperty array = sp.Copy();
        SerializedProperty size = null;
        bool first = true;
        bool enterChildren;
        while (true)
        {
            if (sp.propertyPath == name || sp.propertyPath.StartsWith(name + '.'))
            {
                // Note: When the user hits Delete, Unity may calls OnInspectorGUI() with depth = 0 for SpriteRow
                EditorGUI.indentLevel = sp.depth;
                // The first flag is cleared by the size row, so every later depth-one row is
                // treated as an element.
                if (sp.depth == 1 && !first)
                {
                    EditorGUILayout.BeginHorizontal();
                    if (GUILayout.Button("-", GUILayout.Width(24)))
                    {
                        index2Delete = index;
                    }

                    enterChildren = EditorGUILayout.PropertyField(sp);
                    GUI.enabled = index > 0;
                    // Swaps this element with the one above it; the button is disabled for element
                    // 0.
                    if (GUILayout.Button("U", GUILayout.Width(24), GUILayout.Height(18)))
                    {
                        // move item up
                        array.MoveArrayElement(index - 1, index);
                    }
                    // Disabled on the last element: with 4 elements, index 3 gives 3 < 3, which is
                    // false.
                    GUI.enabled = index < array.arraySize - 1;
                    if (GUILayout.Button("D", GUILayout.Width(24), GUILayout.Height(18)))
                    {
                        // move item down
                        array.MoveArrayElement(index + 1, index);
                    }
                    // Incremented only for element rows, so index matches the element's array
                    // position.
                    ++index;
                    GUI.enabled = true;
                    EditorGUILayout.EndHorizontal();
                }
                else if (sp.depth == 1)
                {
                    first = false;
                    // Copied so the check after the loop can hide + when the selection has
                    // different sizes.
                    size = sp.Copy();
                    EditorGUILayout.BeginHorizontal();
                    if (!size.hasMultipleDifferentValues)
                    {
                        if (GUILayout.Button("+", GUILayout.Width(24)))
                        {
                            array.arraySize += 1;
                        }
                    }
                    enterChildren = EditorGUILayout.PropertyField(sp);
                    EditorGUILayout.EndHorizontal();
                }
                else
                {
                    enterChildren = EditorGUILayout.PropertyField(sp);
                }

                if (!sp.NextVisible(enterChildren))
                {
                    break;
                }
            }
            else
            {
                break;
            }
        }

        sp.Reset();
        // Deleting after the loop keeps later elements from shifting while they are still being
        // drawn.
        if (index2Delete != -1)
        {
            // delete array element, this method is as close to the original idea of creating a "delete" button that only deletes the selected item.
            array.DeleteArrayElementAtIndex(index2Delete);
        }

        // size is set only when a depth-one entry was drawn, so this line relies on the loop having
        // reached one.
        if (array.isExpanded && !size.hasMultipleDifferentValues)
        {
            // Show a dummy element so it's like a expanded list box always is, and the user can click the '+' to add a new element.
            // 'Frames' element #1 (basically surfaces a real element when the user hits '+', which they need to do).
            EditorGUILayout.BeginHorizontal();
            if (GUILayout.Button("+", GUILayout.Width(24)))
            {
                array.arraySize += 1;
            }
            GUI.enabled = false;
            // Shows the last element as read-only and labels it with the size, so 2 elements show
            // element 1 under the label "2".
            EditorGUILayout.PropertyField(array.GetArrayElementAtIndex(array.arraySize - 1), new GUIContent("" + array.arraySize), new GUILayoutOption[] { });
            GUI.enabled = true;
            EditorGUILayout.EndHorizontal();
        }
        EditorGUI.indentLevel = 0;
        EditorGUILayout.EndVertical();
        // Sets label width 170 and field width 80 for the rows that follow.
        EditorGUIUtility.LookLikeControls(170, 80);
    }

    /// <summary>
    /// Each slot holds the property with that serialized name, or null if it isn't found;
    /// OnInspectorGUI skips null slots.
    /// </summary>
    void RefreshVars()
    {
        properties[0] = so.FindProperty("from");
        properties[1] = so.FindProperty("to");
        properties[2] = so.FindProperty("method");
        properties[3] = so.FindProperty("style");
        properties[4] = so.FindProperty("duration");
        properties[5] = so.FindProperty("steeperCurves");
        properties[6] = so.FindProperty("tweenGroup");
        properties[7] = so.FindProperty("eventReceiver");
        properties[8] = so.FindProperty("callWhenFinished");
    }

    /// <summary>
    /// Draws sp as a Vector2 field labelled with its name and writes the value back only when the
    /// change check reports an edit.
    /// </summary>
    void Vector2Field(SerializedProperty sp)
    {
        EditorGUI.BeginProperty(GUILayoutUtility.GetLastRect(), GUIContent.none, sp);

        EditorGUI.BeginChangeCheck();

        Vector2 value = EditorGUILayout.Vector2Field(sp.name, sp.vector2Value);
        if (EditorGUI.EndChangeCheck())
        {
            sp.vector2Value = value;
        }
        EditorGUI.EndProperty();
    }

    /// <summary>
    /// Shows the stored x, y, z and w as Euler angles and, after an edit, rebuilds the quaternion
    /// with Quaternion.Euler; for example, 90 in Z stores about (0, 0, 0.707, 0.707).
    /// </summary>
    void QuaternionField(SerializedProperty sp)
    {
        EditorGUI.BeginProperty(GUILayoutUtility.GetLastRect(), GUIContent.none, sp);

        EditorGUI.BeginChangeCheck();
        SerializedProperty x = sp.FindPropertyRelative("x");
        SerializedProperty y = sp.FindPropertyRelative("y");
        SerializedProperty z = sp.FindPropertyRelative("z");
        SerializedProperty w = sp.FindPropertyRelative("w");
        Quaternion rotation = new Quaternion(x.floatValue, y.floatValue, z.floatValue, w.floatValue);
        Vector3 eulerAngles = EditorGUILayout.Vector3Field(name, rotation.eulerAngles);
        if (EditorGUI.EndChangeCheck())
        {
            Quaternion q = Quaternion.Euler(eulerAngles);
            x.floatValue = q.x;
            y.floatValue = q.y;
            z.floatValue = q.z;
            w.floatValue = q.w;
        }
        EditorGUI.EndProperty();
    }
    
    public override void OnInspectorGUI()
    {
        // Brings so up to date with the components before anything is drawn.
        so.Update();

        // Found again each pass because PropertyField can leave these iterators advanced.
        RefreshVars();

        SerializedProperty sp;

        EditorGUIUtility.LookLikeControls(135, 50);
        sp = properties[0];
        if (sp != null)
        {
           name = "from";
            PropertyField(sp, name);
        }
        sp = properties[1];
        if (sp != null)
        {
           name = "to";
            PropertyField(sp, name);
        }
        sp = properties[2];
        if (sp != null)
        {
           name = "method";
            PropertyField(sp, name);
        }
        sp = properties[3];
        if (sp != null)
        {
           name = "style";
            PropertyField(sp, name);
        }
        sp = properties[4];
        if (sp != null)
        {
           name = "duration";
            // The slider keeps duration within 0 to 10.
            EditorGUILayout.Slider(sp, 0f, 10f);
        }
        sp = properties[5];
        if (sp != null)
        {
           name = "steeperCurves";
            PropertyField(sp, name);
        }
        sp = properties[6];
        if (sp != null)
        {
           name = "tweenGroup";
            // Negative groups are raised to 0 (for example -3 becomes 0), but only when all
            // selected objects share one value, so differing values are left as they are.
            if (!sp.hasMultipleDifferentValues) sp.intValue = Mathf.Max(0, sp.intValue);
            EditorGUILayout.PropertyField(sp);
        }
        sp = properties[7];
        if (sp != null)
        {
           name = "eventReceiver";
            PropertyField(sp, name);
        }
        sp = properties[8];
        if (sp != null)
        {
           name = "callWhenFinished";
            PropertyField(sp, name);
        }

        GUILayout.Space(5);
        // The footer is dimmed to alpha 0.4 for the label and 0.7 for the button, then reset to
        // white so later GUI draws normally.
        GUI.color = new Color(1, 1, 1, 0.4f);
        GUILayout.BeginHorizontal();
        GUILayout.FlexibleSpace();
        GUILayout.Label("Created by");
        GUI.color = new Color(1, 1, 1, 0.7f);
        if (GUILayout.Button("Inspector++", GUILayout.Width(85), GUILayout.Height(15)))
        {
            Application.OpenURL("http://forum.unity3d.com/threads/136727-Inspector-Meh-to-WOW-inspectors");
        }
        GUILayout.EndHorizontal();
        GUI.color = new Color(1, 1, 1, 1);
        // Must come last so that every edit drawn above is applied to all selected objects, with
        // undo.
        so.ApplyModifiedProperties();
    }  
}
