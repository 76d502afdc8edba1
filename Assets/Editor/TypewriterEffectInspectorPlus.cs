/*
 * Draws a custom inspector for TypewriterEffect components, including several selected at once,
 * that shows its one field, charsPerSecond, as an integer slider from 0 to 120. Each GUI pass
 * refreshes the serialized object, finds the property again, draws it inside a property scope with
 * a change check and applies the edit, then adds a faded footer with a button that opens a web
 * page.
 */
using UnityEngine;
using UnityEditor;

[CustomEditor(typeof(TypewriterEffect)), CanEditMultipleObjects]
public class TypewriterEffectInspectorPlus : Editor {

	SerializedObject so;
    /// <summary>
    /// One slot, filled by RefreshVars with charsPerSecond, or null when the component has no
    /// serialized field of that name.
    /// </summary>
    SerializedProperty[] properties;
    string name;
    int count;

    void OnEnable() {
        so = serializedObject;
        // Sized for the single lookup in RefreshVars.
        count = 1;
        properties = new SerializedProperty[count];
    }

    void ProgressBar (float value, string label) {
        // Get a rect for the progress bar using the same margins as a textfield:
        GUILayout.Space( 3 );
        Rect rect = GUILayoutUtility.GetRect (18f, 18f);
        EditorGUI.ProgressBar (rect, value, label);
        GUILayout.Space( 3 );
    }

    void PropertyField(SerializedProperty sp, string name) {
        if (sp.hasChildren) {
            while (true) {
                if (sp.propertyPath != name && !sp.propertyPath.StartsWith(name + ".")) {
                    break;
                }
                EditorGUI.indentLevel = sp.depth;
                var expanded = EditorGUILayout.PropertyField(sp);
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
        // Needs size set by an earlier depth-1 entry, or it throws on null.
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

    void RefreshVars() {
        // Looked up again on every pass, right after so.Update, so the property reflects the
        // current targets.
        properties[0] = so.FindProperty("charsPerSecond");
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
        // Pulls the current values from the targets before the slider reads p.intValue.
        so.Update();



        RefreshVars();
        // Label width 135 and field width 50 for this inspector's fields.
        EditorGUIUtility.LookLikeControls(135f, 50f);

        var p = properties[0];
        if (p != null) { // charsPerSecond
            name = "charsPerSecond";
            // The property scope is opened on an empty rect, while the slider gets its own
            // 18-pixel-high rect below; inside the scope the slider shows a mixed value when the
            // selected objects differ.
            EditorGUI.BeginProperty(GUILayoutUtility.GetRect(0f, 0f), new GUIContent(), p);
            EditorGUI.BeginChangeCheck();
            // The label is the field name as written, charsPerSecond, and the slider keeps the
            // value from 0 to 120; typing 200 gives 120.
            int cps = EditorGUI.IntSlider(GUILayoutUtility.GetRect(18f, 18f), new GUIContent(name), p.intValue, 0, 120);
            // Only a real edit writes the value, so opening the inspector on objects with
            // different speeds does not set them all to the first object's value.
            if (EditorGUI.EndChangeCheck()) {
                p.intValue = cps;
            }
            // Closes the scope opened above; every BeginProperty needs its EndProperty, or the
            // mixed-value state carries over to later controls.
            EditorGUI.EndProperty();
        }




        // Credits
        GUILayout.Space(5f);
        // Fades the footer label to alpha 0.4; the button after it is drawn at 0.7.
        GUI.color = new Color(1f, 1f, 1f, 0.4f);
        GUILayout.BeginHorizontal();
        GUILayout.FlexibleSpace();
        GUILayout.Label("Created by");
        GUI.color = new Color(1f, 1f, 1f, 0.7f);
        if (GUILayout.Button("Inspector++", GUILayout.Width(85f), GUILayout.Height(15f))) {
            Application.OpenURL("http://forum.unity3d.com/threads/136727-Inspector-Meh-to-WOW-inspectors");
        }
        GUILayout.EndHorizontal();
        // GUI.color is shared, so it goes back to opaque white before anything else draws.
        GUI.color = new Color(1f, 1f, 1f, 1f);
        // Writes the slider edit to every selected object and records undo; it has to follow the
        // drawing code, after the change was made.
        so.ApplyModifiedProperties();
    }
}
