/*
 * Draws a custom Inspector for UICheckboxControlledComponent that also works with several selected
 * objects, showing its target and inverse fields through serialized properties so edits support
 * undo and multi-object editing. Each GUI pass in OnInspectorGUI runs in a fixed order: Update
 * loads current values, RefreshVars finds both properties again, PropertyField draws each one, a
 * credit row is added, and ApplyModifiedProperties writes the edits back. OnEnable must run first
 * because it allocates the array that RefreshVars fills.
 */
using UnityEngine;
using UnityEditor;

[CustomEditor(typeof(UICheckboxControlledComponent))]
[CanEditMultipleObjects]

public class UICheckboxControlledComponentInspectorPlus : Editor
{
    #region VARIABLES
    /// <summary>
    /// The inspected targets' serializedObject, cached in OnEnable and read by RefreshVars and
    /// OnInspectorGUI.
    /// </summary>
    private SerializedObject so;
    /// <summary>
    /// One handle per drawn field, found again on every pass; a slot is null when the target type
    /// has no field of that name, and the draw code then skips it.
    /// </summary>
    private SerializedProperty[] properties;
    /// <summary>
    /// Path of the field being drawn, set just before each PropertyField call; QuaternionField
    /// reads this field as its label.
    /// </summary>
    private string name;
    /// <summary>
    /// Slot count, 2 here, matching the two FindProperty calls in RefreshVars.
    /// </summary>
    private int count;
    #endregion

    #region BASE FUNCTIONS
    void OnEnable()
    {
        so = serializedObject;
        count = 2;
        properties = new SerializedProperty[count];
    }

    /// <summary>
    /// Reserves an 18-pixel-high rect with 3 pixels of space on each side; value is the fill
    /// fraction passed straight to EditorGUI.ProgressBar.
    /// </summary>
    void ProgressBar(float value, string label)
    {
        GUILayout.Space(3f);
        Rect rect = GUILayoutUtility.GetRect(18, 18);
        EditorGUI.ProgressBar(rect, value, label);
        GUILayout.Space(3f);
    }

    /// <summary>
    /// A leaf property gets one field. A property with children is walked with NextVisible, and
    /// each entry is drawn while its path equals name or starts with name plus a dot. For name
    /// "target" the walk draws target and its children, then stops at the next top-level field. The
    /// walk advances sp itself, so the caller's handle no longer points at the field afterwards.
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
                    // Passing expanded skips the children of a folded entry; a false result means
                    // the object has no more properties, which also ends the walk.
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
    /// Draws an array inside a box with the same path-prefix walk. The first depth-1 entry is the
    /// size field and gets a plus button. Every later depth-1 entry is an element row with minus, U
    /// and D buttons, and editIndex counts these rows. Deletion waits until the walk is over, so
    /// the remaining rows are iterated over the unchanged array.
    /// </summary>
    void ArrayGUI(SerializedProperty sp, string name)
    {
        EditorGUIUtility.LookLikeControls(120, 40);

        GUILayout.Space(4);
        EditorGUILayout.BeginVertical("box");
        int editIndex = 0;
        int deleteIndex = -1;
        // A copy that stays on the array itself while sp moves through its children.
        SerializedProperty array = sp.Copy();
        SerializedProperty size = null;
        // Stays true until the size entry is reached, so the first depth-1 entry is handled as the
        // size field and all later ones as elements.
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
                    // U is disabled on the first row; pressing it moves the previous element into
                    // this index, so at editIndex 2, element 1 moves to slot 2 and the two swap.
                    GUI.enabled = editIndex > 0;
                    if (GUILayout.Button("U", GUILayout.Width(24), GUILayout.Height(18))) array.MoveArrayElement(editIndex - 1, editIndex);
                    // D is disabled on the last row; pressing it moves the next element into this
                    // index, so with 4 elements at editIndex 1, element 2 moves up to 1.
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
                    // The plus button is hidden when the selected objects have different array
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
        // Returns the iterator to the first property of its object.
        sp.Reset();
        if (deleteIndex != -1) array.DeleteArrayElementAtIndex(deleteIndex);
        // When the array is expanded and the sizes agree, a footer adds a second plus button
        // beside a read-only view of the last element, labelled with the size; for size 3 this
        // shows element 2 as "3".
        if ((array.isExpanded == true) && !(size.hasMultipleDifferentValues))
        {
            EditorGUILayout.BeginHorizontal();   
            if (GUILayout.Button("+", GUILayout.Width(24))) array.arraySize++;
            GUI.enabled = false;
            EditorGUILayout.PropertyField(array.GetArrayElementAtIndex(array.arraySize - 1), new GUIContent("" + array.arraySize));
            GUI.enabled = true;
            EditorGUILayout.EndHorizontal();
        }
        EditorGUI.indentLevel = 0;
        EditorGUILayout.EndVertical();
        EditorGUIUtility.LookLikeControls(170, 80);
    }

    /// <summary>
    /// PropertyField moves the handle it is given, so the handles are looked up again on every pass
    /// rather than kept from the last one.
    /// </summary>
    void RefreshVars()
    {
        properties[0] = so.FindProperty("target");
        properties[1] = so.FindProperty("inverse");
    }

    /// <summary>
    /// BeginProperty and EndProperty let the field show prefab-override and mixed-value states, and
    /// the value is written only after an edit, so an untouched mixed selection keeps each object's
    /// own value.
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
    /// Rebuilds a Quaternion from the x, y, z and w children and edits it as Euler angles; only
    /// after an edit are the angles turned back into a rotation and written to all four children.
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

        // Label width 135, field width 50 for the fields drawn below.
        EditorGUIUtility.LookLikeControls(135, 50);

        SerializedProperty property;

        // TARGET
        property = properties[0];
        // FindProperty returns null when the target has no serialized field named "target".
        if(property != null) // Exist
        {
            // name must equal the property path so the prefix test in PropertyField stops at the
            // end of this field.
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
        // The credit row is drawn at 40% opacity and its button at 70%; the alpha is set back to 1
        // afterwards so later Inspector drawing is not tinted.
        GUI.color = new Color(1f, 1f, 1f, 0.4f);
        GUILayout.BeginHorizontal();
        GUILayout.FlexibleSpace();
        GUILayout.Label("Created by");
        GUI.color = new Color(1f, 1f, 1f, 0.7f);
        if (GUILayout.Button("Inspector++", GUILayout.Width(85), GUILayout.Height(15)))
            Application.OpenURL("http://forum.unity3d.com/threads/136727-Inspector-Meh-to-WOW-inspectors");
        GUILayout.EndHorizontal();
        GUI.color = new Color(1f, 1f, 1f, 1f);
        // Kept last so every edit made by the draw calls above reaches the targets.
        so.ApplyModifiedProperties();
    }
    #endregion
}
