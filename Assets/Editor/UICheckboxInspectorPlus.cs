/*
 * Draws a custom Inspector for UICheckbox, including several selected objects, showing seven
 * fields: check sprite and animation, event receiver and function name, the starting state, the
 * radio-button root and whether the option may be none. Each GUI pass in OnInspectorGUI follows
 * one order: Update pulls current values, RefreshVars finds all seven properties again, each found
 * one is drawn through PropertyField with name set to its path, a credit row follows, and
 * ApplyModifiedProperties writes the edits back. OnEnable allocates the seven handle slots and
 * must precede the first pass.
 */
using UnityEngine;
using UnityEditor;

[CustomEditor(typeof(UICheckbox))]
[CanEditMultipleObjects]

public class UICheckboxInspectorPlus : Editor
{
    #region VARIABLES
    /// <summary>
    /// The targets' serializedObject, cached once in OnEnable.
    /// </summary>
    private SerializedObject so;
    /// <summary>
    /// Seven handles, refilled every pass; a slot is null when UICheckbox has no serialized field
    /// of that name, and that field is then not drawn.
    /// </summary>
    private SerializedProperty[] properties;
    /// <summary>
    /// Path of the property being drawn, assigned just before each PropertyField call;
    /// QuaternionField reads it as its label.
    /// </summary>
    private string name;
    /// <summary>
    /// Seven, one per FindProperty call in RefreshVars; adding a field needs this count and a new
    /// RefreshVars line changed together.
    /// </summary>
    private int count;
    #endregion

    #region BASE FUNCTIONS
    /// <summary>
    /// Runs before any GUI pass and sizes the array RefreshVars fills.
    /// </summary>
    void OnEnable()
    {
        so = serializedObject;
        count = 7;
        properties = new SerializedProperty[count];
    }

    /// <summary>
    /// Draws a progress bar of fill fraction value with a label, in an 18-pixel-high row padded by
    /// 3 pixels on each side.
    /// </summary>
    void ProgressBar(float value, string label)
    {
        GUILayout.Space(3f);
        Rect rect = GUILayoutUtility.GetRect(18, 18);
        EditorGUI.ProgressBar(rect, value, label);
        GUILayout.Space(3f);
    }

    /// <summary>
    /// Draws a leaf as one field. A property with children is walked with NextVisible while the
    /// path equals name or starts with name plus a dot, so for "checkSprite" the walk ends at the
    /// first sibling. Indentation follows depth, and a folded entry's children are skipped by
    /// passing expanded. The walk moves sp, leaving it past the field.
    /// </summary>
    void PropertyField(SerializedProperty sp, string name)
    {
        if (sp.hasChildren == true)
        {
            while (true)
            {
                if ((sp.propertyPath == name) || (sp.propertyPath.StartsWith(name + ".")))
                {
                    EditorGUI.indentLevel = sp.depth;
                    bool expanded = EditorGUILayout.PropertyField(sp);
                    // A false result means the object has no more properties, which ends the loop.
                    if (sp.NextVisible(expanded) == false) break;
                }
                else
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
    /// Draws an array inside a box. During the walk the first depth-1 entry is the size, with a
    /// plus button. Later depth-1 entries are element rows carrying minus, U and D buttons, counted
    /// by editIndex. The minus button only records deleteIndex, and the removal runs after the walk
    /// so the iteration is not disturbed. Label widths are 120/40 inside the box and are set to
    /// 170/80 on exit.
    /// </summary>
    void ArrayGUI(SerializedProperty sp, string name)
    {
        EditorGUIUtility.LookLikeControls(120, 40);

        GUILayout.Space(4);
        EditorGUILayout.BeginVertical("box");
        int editIndex = 0;
        int deleteIndex = -1;
        // Copy that stays on the array while sp descends into it.
        SerializedProperty array = sp.Copy();
        SerializedProperty size = null;
        // Distinguishes the size entry, which is the first depth-1 entry, from the element rows
        // after it.
        bool first = true;
        while (true)
        {
            if ((sp.propertyPath == name) || (sp.propertyPath.StartsWith(name + ".")))
            {
                EditorGUI.indentLevel = sp.depth;
                bool expanded;
                if (sp.depth == 1 && first == false)
                {
                    EditorGUILayout.BeginHorizontal();
                    if (GUILayout.Button("-", GUILayout.Width(24))) deleteIndex = editIndex;
                    expanded = EditorGUILayout.PropertyField(sp);
                    GUI.enabled = editIndex > 0;
                    // U is disabled for row 0; at editIndex 2 it moves element 1 into slot 2,
                    // swapping the pair.
                    if (GUILayout.Button("U", GUILayout.Width(24), GUILayout.Height(18))) array.MoveArrayElement(editIndex - 1, editIndex);
                    GUI.enabled = editIndex < (array.arraySize - 1);
                    // D is disabled for the last row; with 4 elements at editIndex 1, element 2
                    // moves up into slot 1.
                    if (GUILayout.Button("D", GUILayout.Width(24), GUILayout.Height(18))) array.MoveArrayElement(editIndex + 1, editIndex);
                    editIndex++;
                    GUI.enabled = true;
                    EditorGUILayout.EndHorizontal();
                }
                else if (sp.depth == 1)
                {
                    first = false;
                    size = sp.Copy();
                    EditorGUILayout.BeginHorizontal();
                    // The plus button is omitted when the selected objects have different array
                    // sizes.
                    if (!(size.hasMultipleDifferentValues) && (GUILayout.Button("+", GUILayout.Width(24)))) array.arraySize++;
                    expanded = EditorGUILayout.PropertyField(sp);
                    EditorGUILayout.EndHorizontal();
                }
                else
                {
                    expanded = EditorGUILayout.PropertyField(sp);
                }
                if (sp.NextVisible(expanded) == false) break;
            }
            else
            {
                break;
            }
        }
        // Returns sp to the first property of its object.
        sp.Reset();
        if (deleteIndex != -1) array.DeleteArrayElementAtIndex(deleteIndex);
        // For an expanded array with a consistent size, the footer shows another plus button and a
        // disabled view of the last element labelled with the count; size 3 shows element 2 as
        // "3".
        if ((array.isExpanded == true) && !(size.hasMultipleDifferentValues))
        {
            EditorGUILayout.BeginHorizontal();   
            if (GUILayout.Button("+", GUILayout.Width(24))) array.arraySize++;
            GUI.enabled = false;
            // The arraySize check keeps an empty array from asking for index -1.
            if (array.arraySize > 0) EditorGUILayout.PropertyField(array.GetArrayElementAtIndex(array.arraySize - 1), new GUIContent("" + array.arraySize));
            GUI.enabled = true;
            EditorGUILayout.EndHorizontal();
        }
        EditorGUI.indentLevel = 0;
        EditorGUILayout.EndVertical();
        EditorGUIUtility.LookLikeControls(170, 80);
    }

    /// <summary>
    /// PropertyField advances the handle it receives, so all seven are looked up again on every
    /// pass.
    /// </summary>
    void RefreshVars()
    {
        properties[0] = so.FindProperty("checkSprite");
        properties[1] = so.FindProperty("checkAnimation");
        properties[2] = so.FindProperty("eventReceiver");
        properties[3] = so.FindProperty("functionName");
        properties[4] = so.FindProperty("startsChecked");
        properties[5] = so.FindProperty("radioButtonRoot");
        properties[6] = so.FindProperty("optionCanBeNone");
    }

    /// <summary>
    /// Wrapping the field in BeginProperty and EndProperty gives it prefab-override and mixed-value
    /// display, and the new value is stored only after an actual edit.
    /// </summary>
    void Vector2Field(SerializedProperty sp)
    {
        EditorGUI.BeginProperty(GUILayoutUtility.GetLastRect(), new GUIContent(), sp);
            EditorGUI.BeginChangeCheck();
                Vector2 v = EditorGUILayout.Vector2Field(sp.name, sp.vector2Value);
            if (EditorGUI.EndChangeCheck()) sp.vector2Value = v;
        EditorGUI.EndProperty();
    }
    
    /// <summary>
    /// Shows a rotation as Euler angles: the four float children form a Quaternion whose
    /// eulerAngles are edited, and after a change Quaternion.Euler converts the angles back before
    /// x, y, z and w are written.
    /// </summary>
    void QuaternionField(SerializedProperty sp)
    {
        EditorGUI.BeginProperty(GUILayoutUtility.GetLastRect(), new GUIContent(), sp);
            EditorGUI.BeginChangeCheck();
                SerializedProperty x = sp.FindPropertyRelative("x");
                SerializedProperty y = sp.FindPropertyRelative("y");
                SerializedProperty z = sp.FindPropertyRelative("z");
                SerializedProperty w = sp.FindPropertyRelative("w");
                Quaternion q = new Quaternion(x.floatValue, y.floatValue, z.floatValue, w.floatValue);
                Vector3 v = EditorGUILayout.Vector3Field(name, q.eulerAngles);
            if (EditorGUI.EndChangeCheck()) 
            {
            Quaternion newV = Quaternion.Euler(v);
                x.floatValue = newV.x;
                y.floatValue = newV.y;
                z.floatValue = newV.z;
                w.floatValue = newV.w;
            }
        EditorGUI.EndProperty();
    }
    
    public override void OnInspectorGUI()
    {
        so.Update();

        RefreshVars();

        // Label width 135, field width 50 for every field below.
        EditorGUIUtility.LookLikeControls(135, 50);

        SerializedProperty property;

        // CHECK SPRITE
        property = properties[0];
        // FindProperty yields null when the field is absent, and the block is skipped.
        if(property != null) // Exist
        {
            // name must equal the property path so the walk in PropertyField covers this field and
            // its children only.
            name = "checkSprite";
            PropertyField(property, name);
        }

        // CHECK ANIMATION
        property = properties[1];
        if(property != null) // Exist
        {
            name = "checkAnimation";
            PropertyField(property, name);
        }

        // EVENT RECEIVER
        property = properties[2];
        if(property != null) // Exist
        {
            name = "eventReceiver";
            PropertyField(property, name);
        }

        // FUNCTION NAME
        property = properties[3];
        if(property != null) // Exist
        {
            name = "functionName";
            PropertyField(property, name);
        }

        // STARTS CHECKED
        property = properties[4];
        if(property != null) // Exist
        {
            name = "startsChecked";
            PropertyField(property, name);
        }

        // RADIO BUTTON ROOT
        property = properties[5];
        // The radio-button root is drawn the same way; a reference field is a leaf and gets a
        // single field.
        if(property != null) // Exist
        {
            name = "radioButtonRoot";
            PropertyField(property, name);
        }

        // OPTION CAN BE NONE
        property = properties[6];
        if(property != null) // Exist
        {
            name = "optionCanBeNone";
            PropertyField(property, name);
        }

        // INSPECTOR++
        GUILayout.Space(5);
        // The credit row is drawn at 40% opacity and its button at 70%, then the alpha is set back
        // to 1 so later drawing is not tinted.
        GUI.color = new Color(1f, 1f, 1f, 0.4f);
        GUILayout.BeginHorizontal();
        GUILayout.FlexibleSpace();
        GUILayout.Label("Created by");
        GUI.color = new Color(1f, 1f, 1f, 0.7f);
        if (GUILayout.Button("Inspector++", GUILayout.Width(85), GUILayout.Height(15)))
            Application.OpenURL("http://forum.unity3d.com/threads/136727-Inspector-Meh-to-WOW-inspectors");
        GUILayout.EndHorizontal();
        GUI.color = new Color(1f, 1f, 1f, 1f);
        // Placed last so the edits from all seven fields reach the targets in one apply.
        so.ApplyModifiedProperties();
    }
    #endregion
}
