/*
 * Draws a custom inspector for TweenVolume components, also for several selected at once. On every
 * GUI pass it refreshes the serialized object, looks up nine fields by name into the properties
 * array, and draws each one found as a plain field, a 0 to 10 slider or a walk through its visible
 * children, then writes the edits back. The name field is set to each field's name before it is
 * drawn and passed to PropertyField, which uses it to tell where that field's children end. A
 * faded footer with a web-link button closes the layout.
 */
using UnityEngine;
using UnityEditor;

[CustomEditor(typeof(TweenVolume)), CanEditMultipleObjects]
public class TweenVolumeInspectorPlus : Editor {

	/// <summary>
	/// Holds the editor's serializedObject; every field edit goes through it, so all selected
	/// objects are changed together.
	/// </summary>
	SerializedObject so;
    /// <summary>
    /// Filled in a fixed order by RefreshVars, from index 0 for from to index 8 for
    /// callWhenFinished; an entry is null when the component has no serialized field of that name,
    /// and OnInspectorGUI then skips it.
    /// </summary>
    SerializedProperty[] properties;
    string name;
    int count;

    void OnEnable() {
        so = serializedObject;
        // Must match the nine lookups in RefreshVars: a smaller array makes the later assignments
        // there throw IndexOutOfRangeException.
        count = 9;
        properties = new SerializedProperty[count];
    }

    void ProgressBar (float value, string label) {
        // Get a rect for the progress bar using the same margins as a textfield:
        GUILayout.Space( 3 );
        Rect rect = GUILayoutUtility.GetRect (18f, 18f);
        EditorGUI.ProgressBar (rect, value, label);
        GUILayout.Space( 3 );
    }

    /// <summary>
    /// Draws one property and, when it has children, every visible child below it by advancing sp
    /// itself as an iterator, so sp no longer points at the starting field afterwards.
    /// </summary>
    void PropertyField(SerializedProperty sp, string name) {
        if (sp.hasChildren) {
            while (true) {
                // Stops at the first path that is neither the field nor inside it; the trailing
                // dot keeps a sibling such as method2 from being read as part of method, since
                // method2 does not start with method followed by a dot.
                if (sp.propertyPath != name && !sp.propertyPath.StartsWith(name + ".")) {
                    break;
                }
                // Top-level fields have depth 0 and their children depth 1, so nesting shows as
                // indent.
                EditorGUI.indentLevel = sp.depth;
                var expanded = EditorGUILayout.PropertyField(sp);
                // NextVisible steps into the children only when the drawn foldout is open; it
                // returns false past the last property, which ends the walk.
                if (!sp.NextVisible(expanded))
                    break;
            }
        } else {
            EditorGUILayout.PropertyField(sp);
        }
    }

    void ArrayGUI(SerializedProperty sp, string name) {
        EditorGUIUtility.LookLikeControls(120f, 40f);
        GUILayout.Space(4);
        EditorGUILayout.BeginVertical("box");
        int pos = 0;
        int deleteID = -1;
        SerializedProperty array = sp.Copy();
        SerializedProperty size = null;
        bool firstRun = true;
        while(true) {
            if (sp.propertyPath != name && !sp.propertyPath.StartsWith(name + ".")) {
                break;
            }
            EditorGUI.indentLevel = sp.depth;
            bool expanded;
            if (sp.depth == 1 && !firstRun) {
                EditorGUILayout.BeginHorizontal();
                if (GUILayout.Button("-", GUILayout.Width(24f))) {
                    deleteID = pos;
                }
                expanded = EditorGUILayout.PropertyField(sp);
                GUI.enabled = pos > 0;
                if (GUILayout.Button("U", GUILayout.Width(24f), GUILayout.Height(18f))) {
                    array.MoveArrayElement(pos - 1, pos);
                }
                GUI.enabled = pos < array.arraySize - 1;
                if (GUILayout.Button("D", GUILayout.Width(24f), GUILayout.Height(18f))) {
                    array.MoveArrayElement(pos + 1, pos);
                }
                pos++;
                GUI.enabled = true;
                EditorGUILayout.EndHorizontal();
            } else if (sp.depth == 1) {
                firstRun = false;
                size = sp.Copy();
                EditorGUILayout.BeginHorizontal();
                if (!size.hasMultipleDifferentValues && GUILayout.Button("+", GUILayout.Width(24f))) {
                    array.arraySize++;
                }
                expanded = EditorGUILayout.PropertyField(sp);
                EditorGUILayout.EndHorizontal();
            } else {
                expanded = EditorGUILayout.PropertyField(sp);
            }
            if (!sp.NextVisible(expanded))
                break;
        }
        sp.Reset();
        if (deleteID != -1) {
            array.DeleteArrayElementAtIndex(deleteID);
        }
        // size is only set once a depth-1 entry was reached; if the walk stops earlier this
        // dereferences null.
        if (array.isExpanded && !size.hasMultipleDifferentValues) {
            EditorGUILayout.BeginHorizontal();
            if (GUILayout.Button("+", GUILayout.Width(24f))) {
                array.arraySize++;
            }
            GUI.enabled = false;
            EditorGUILayout.PropertyField(array.GetArrayElementAtIndex(array.arraySize - 1), new GUIContent(string.Empty + array.arraySize));
            GUI.enabled = true;
            EditorGUILayout.EndHorizontal();
        }

        EditorGUI.indentLevel = 0;
        EditorGUILayout.EndVertical();
        EditorGUIUtility.LookLikeControls(170f, 80f);
    }

    /// <summary>
    /// Runs on every pass because PropertyField moves the property it is given with NextVisible;
    /// reusing the last pass's property would start the walk past its field.
    /// </summary>
    void RefreshVars() {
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

    void Vector2Field(SerializedProperty sp) {
        EditorGUI.BeginProperty(GUILayoutUtility.GetLastRect(), new GUIContent(), sp);
        EditorGUI.BeginChangeCheck();
        var value = EditorGUILayout.Vector2Field(sp.name, sp.vector2Value); 
        if (EditorGUI.EndChangeCheck()) {
            sp.vector2Value = value;
        }
        EditorGUI.EndProperty();
    }
    void QuaternionField(SerializedProperty sp) {
        EditorGUI.BeginProperty(GUILayoutUtility.GetLastRect(), new GUIContent(), sp);
        EditorGUI.BeginChangeCheck();

        var xProp = sp.FindPropertyRelative("x");
        var yProp = sp.FindPropertyRelative("y");
        var zProp = sp.FindPropertyRelative("z");
        var wProp = sp.FindPropertyRelative("w");
        var quat = new Quaternion(xProp.floatValue, yProp.floatValue, zProp.floatValue, wProp.floatValue);
        var value = EditorGUILayout.Vector3Field(name, quat.eulerAngles);

        if (EditorGUI.EndChangeCheck()) {
            var q2 = Quaternion.Euler(value);
            xProp.floatValue = q2.x;
            yProp.floatValue = q2.y;
            zProp.floatValue = q2.z;
            wProp.floatValue = q2.w;
        }
        EditorGUI.EndProperty();
    }

    // Inspector GUI is drawn here.
    // Remember that this code runs on every OnGUI call, so
    // you may want to extract some logic to separate methods.
    public override void OnInspectorGUI() {
        // Reads current values from the targets before drawing, so values changed outside this
        // inspector, such as by undo, show up this pass.
        so.Update();



        RefreshVars();
        // Sets label width 135 and field width 50 for the fields below.
        EditorGUIUtility.LookLikeControls(135f, 50f);

        var p = properties[0];
        if (p != null) { // from
            name = "from";
            EditorGUILayout.PropertyField(p);
        }
        p = properties[1];
        if (p != null) { // to
            name = "to";
            EditorGUILayout.PropertyField(p);
        }
        p = properties[2];
        if (p != null) { // method
            name = "method";
            PropertyField(p, name);
        }
        p = properties[3];
        if (p != null) { // style
            name = "style";
            PropertyField(p, name);
        }
        p = properties[4];
        if (p != null) { // duration
            name = "duration";
            // The slider keeps duration between 0 and 10; typing 12 into it stores 10.
            EditorGUILayout.Slider(p, 0f, 10f);
        }
        p = properties[5];
        if (p != null) { // steeperCurves
            name = "steeperCurves";
            PropertyField(p, name);
        }
        p = properties[6];
        if (p != null) { // tweenGroup
            name = "tweenGroup";
            EditorGUILayout.PropertyField(p);
        }
        p = properties[7];
        if (p != null) { // eventReceiver
            name = "eventReceiver";
            PropertyField(p, name);
        }
        p = properties[8];
        if (p != null) { // callWhenFinished
            name = "callWhenFinished";
            PropertyField(p, name);
        }




        // Credits
        GUILayout.Space(5f);
        // GUI.color tints everything drawn after it; alpha 0.4 fades the label, and 0.7 makes the
        // button a little stronger.
        GUI.color = new Color(1f, 1f, 1f, 0.4f);
        GUILayout.BeginHorizontal();
        GUILayout.FlexibleSpace();
        GUILayout.Label("Created by");
        GUI.color = new Color(1f, 1f, 1f, 0.7f);
        if (GUILayout.Button("Inspector++", GUILayout.Width(85f), GUILayout.Height(15f))) {
            Application.OpenURL("http://forum.unity3d.com/threads/136727-Inspector-Meh-to-WOW-inspectors");
        }
        GUILayout.EndHorizontal();
        // Restores opaque white, since GUI.color is shared state and would otherwise fade whatever
        // the editor draws next.
        GUI.color = new Color(1f, 1f, 1f, 1f);
        // Writes all edits made this pass back to the selected objects with an undo record; it
        // runs last so every field drawn above is included.
        so.ApplyModifiedProperties();
    }
}
