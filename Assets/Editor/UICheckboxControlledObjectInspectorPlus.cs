/*
 * Draws a custom Inspector for UICheckboxControlledObject, supporting multi-selection, with target
 * and inverse drawn through serialized properties. On each GUI pass OnInspectorGUI refreshes
 * values with Update, looks the two fields up again in RefreshVars, draws them through
 * PropertyField, adds a credit row, and commits edits with ApplyModifiedProperties. OnEnable
 * allocates the handle array and has to run before the first pass. The shared name field carries
 * the path of the property being drawn.
 */
using UnityEngine;
using UnityEditor;

[CustomEditor(typeof(UICheckboxControlledObject))]
[CanEditMultipleObjects]

public class UICheckboxControlledObjectInspectorPlus : Editor
{
    #region VARIABLES
    /// <summary>
    /// serializedObject cached in OnEnable for every later pass.
    /// </summary>
    private SerializedObject so;
    /// <summary>
    /// Handles filled by RefreshVars; a null slot means the inspected type lacks that field, and it
    /// is not drawn.
    /// </summary>
    private SerializedProperty[] properties;
    /// <summary>
    /// Set in OnInspectorGUI to the path of the property about to be drawn; QuaternionField uses it
    /// as its label.
    /// </summary>
    private string name;
    /// <summary>
    /// Two slots, one for each FindProperty call in RefreshVars.
    /// </summary>
    private int count;
    #endregion

    #region BASE FUNCTIONS
    /// <summary>
    /// Sizes the handle array so RefreshVars can fill indices 0 and 1.
    /// </summary>
    void OnEnable()
    {
        so = serializedObject;
        count = 2;
        properties = new SerializedProperty[count];
    }

    /// <summary>
    /// Draws a progress bar in an 18-pixel rect padded by 3 pixels above and below.
    /// </summary>
    void ProgressBar(float value, string label)
    {
        GUILayout.Space(3f);
        Rect rect = GUILayoutUtility.GetRect(18, 18);
        EditorGUI.ProgressBar(rect, value, label);
        GUILayout.Space(3f);
    }

    /// <summary>
    /// Leaf properties get one field. For properties with children, NextVisible steps through
    /// visible entries while their paths stay under name, meaning equal to it or starting with name
    /// and a dot. Each entry is indented by its depth, and a folded entry's children are skipped
    /// because expanded is passed on. sp is consumed by the walk.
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
                    // A false result means no properties remain, which ends the walk.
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
    /// Draws an array in a box. The first depth-1 entry reached is the size field, with a plus
    /// button. Each later depth-1 entry is an element row with minus, U and D buttons, numbered by
    /// editIndex. The delete from the minus button is applied only after the walk, so the rows
    /// still being visited are not shifted.
    /// </summary>
    void ArrayGUI(SerializedProperty sp, string name)
    {
        EditorGUIUtility.LookLikeControls(120, 40);

        GUILayout.Space(4);
        EditorGUILayout.BeginVertical("box");
        int editIndex = 0;
        int deleteIndex = -1;
        // Keeps pointing at the array while sp moves on to its children.
        SerializedProperty array = sp.Copy();
        SerializedProperty size = null;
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
                    // At editIndex 2, U moves element 1 into slot 2, swapping the two; it is
                    // disabled on row 0.
                    if (GUILayout.Button("U", GUILayout.Width(24), GUILayout.Height(18))) array.MoveArrayElement(editIndex - 1, editIndex);
                    // D is disabled on the last row; at editIndex 1, it moves element 2 up into
                    // slot 1.
                    GUI.enabled = editIndex < (array.arraySize - 1);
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
                    // No plus button is shown while the selected objects disagree on the array
                    // size.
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
        // Moves sp back to the first property of its object.
        sp.Reset();
        if (deleteIndex != -1) array.DeleteArrayElementAtIndex(deleteIndex);
        // The footer appears only for an expanded array whose size agrees across the selection: a
        // plus button and a read-only copy of the last element labelled with the size.
        if ((array.isExpanded == true) && !(size.hasMultipleDifferentValues))
        {
            EditorGUILayout.BeginHorizontal();   
            if (GUILayout.Button("+", GUILayout.Width(24))) array.arraySize++;
            GUI.enabled = false;
            // The arraySize check means an empty array shows only the plus button, because index
            // -1 does not exist.
            if (array.arraySize > 0) EditorGUILayout.PropertyField(array.GetArrayElementAtIndex(array.arraySize - 1), new GUIContent("" + array.arraySize));
            GUI.enabled = true;
            EditorGUILayout.EndHorizontal();
        }
        EditorGUI.indentLevel = 0;
        EditorGUILayout.EndVertical();
        EditorGUIUtility.LookLikeControls(170, 80);
    }

    /// <summary>
    /// Runs each pass because PropertyField advances the handles it walks.
    /// </summary>
    void RefreshVars()
    {
        properties[0] = so.FindProperty("target");
        properties[1] = so.FindProperty("inverse");
    }

    /// <summary>
    /// Writes back only when the change check reports an edit, so an unedited multi-selection keeps
    /// its differing values; BeginProperty supplies the prefab and mixed-value display.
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
    /// Edits a quaternion as Euler angles built from its four float children; after an edit
    /// Quaternion.Euler converts the angles back, and x, y, z and w are all overwritten.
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

        // Label width 135 and field width 50 for the two fields.
        EditorGUIUtility.LookLikeControls(135, 50);

        SerializedProperty property;

        // TARGET
        property = properties[0];
        // Skipped when FindProperty found no "target" field.
        if(property != null) // Exist
        {
            // Must match the property path for the prefix test in PropertyField to stop at the end
            // of this field.
            name = "target";
            PropertyField(property, name);
        }

        // INVERSE
        property = properties[1];
        if(property != null) // Exist
        {
            name = "inverse";
            PropertyField(property, name);
        }

        // INSPECTOR++
        GUILayout.Space(5);
        // Tints the credit row to 40% alpha and its button to 70%, restoring full alpha
        // afterwards.
        GUI.color = new Color(1f, 1f, 1f, 0.4f);
        GUILayout.BeginHorizontal();
        GUILayout.FlexibleSpace();
        GUILayout.Label("Created by");
        GUI.color = new Color(1f, 1f, 1f, 0.7f);
        if (GUILayout.Button("Inspector++", GUILayout.Width(85), GUILayout.Height(15)))
            Application.OpenURL("http://forum.unity3d.com/threads/136727-Inspector-Meh-to-WOW-inspectors");
        GUILayout.EndHorizontal();
        GUI.color = new Color(1f, 1f, 1f, 1f);
        // Commits all edits made during this pass; it has to come after every draw call.
        so.ApplyModifiedProperties();
    }
    #endregion
}
