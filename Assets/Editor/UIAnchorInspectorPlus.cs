/*
 * Draws a custom inspector and a scene-view move handle for UIAnchor components. The inspector
 * pass refreshes the serialized object, finds five fields by name, draws each one found, with
 * relativeOffset as a Vector2 field, and applies the edits to every selected object. In the scene
 * view, a position handle sits at the transform plus relativeOffset, and dragging it stores the
 * new offset. That path works through GetTargetField and SetTargetField, which use reflection on
 * the first selected object; the shared name field tells them which field to use, so it must be
 * set before either is called.
 */
using UnityEngine;
using System.Reflection;
using UnityEditor;

[CustomEditor(typeof(UIAnchor)), CanEditMultipleObjects]
public class UIAnchorInspectorPlus : Editor {

	/// <summary>
	/// The editor's serializedObject; inspector edits go through it and reach every selected
	/// object.
	/// </summary>
	SerializedObject so;
    SerializedProperty[] properties;
    /// <summary>
    /// Shared between the draw code and the reflection helpers: OnSceneGUI sets it to
    /// relativeOffset before GetTargetField and SetTargetField read it.
    /// </summary>
    string name;
    int count;

    void OnEnable() {
        so = serializedObject;
        // Must match the five lookups in RefreshVars.
        count = 5;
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
        properties[0] = so.FindProperty("uiCamera");
        properties[1] = so.FindProperty("side");
        properties[2] = so.FindProperty("relativeOffset");
        properties[3] = so.FindProperty("depthOffset");
        properties[4] = so.FindProperty("halfPixelOffset");
    }

    /// <summary>
    /// Draws a Vector2 property with its field name as label, inside a property scope and a change
    /// check.
    /// </summary>
    void Vector2Field(SerializedProperty sp) {
        // The scope is opened on the rect of the control laid out before this one, not on the
        // vector field's own rect.
        EditorGUI.BeginProperty(GUILayoutUtility.GetLastRect(), new GUIContent(), sp);
        EditorGUI.BeginChangeCheck();
        var value = EditorGUILayout.Vector2Field(sp.name, sp.vector2Value); 
        // Writing only after an edit keeps objects with different offsets from all taking the
        // shown value.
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
        so.Update();



        // Finds the five properties again each pass, because PropertyField advances the one it is
        // given.
        RefreshVars();
        EditorGUIUtility.LookLikeControls(135f, 50f);

        var p = properties[0];
        if (p != null) { // uiCamera
            name = "uiCamera";
            PropertyField(p, name);
        }
        p = properties[1];
        if (p != null) { // side
            name = "side";
            PropertyField(p, name);
        }
        p = properties[2];
        if (p != null) { // relativeOffset
            name = "relativeOffset";
            // relativeOffset goes through Vector2Field and is read as vector2Value, so it is
            // expected to be a Vector2 field, as OnSceneGUI also assumes.
            Vector2Field(p);
        }
        p = properties[3];
        if (p != null) { // depthOffset
            name = "depthOffset";
            EditorGUILayout.PropertyField(p);
        }
        p = properties[4];
        if (p != null) { // halfPixelOffset
            name = "halfPixelOffset";
            PropertyField(p, name);
        }




        // Credits
        GUILayout.Space(5f);
        GUI.color = new Color(1f, 1f, 1f, 0.4f);
        GUILayout.BeginHorizontal();
        GUILayout.FlexibleSpace();
        GUILayout.Label("Created by");
        GUI.color = new Color(1f, 1f, 1f, 0.7f);
        if (GUILayout.Button("Inspector++", GUILayout.Width(85f), GUILayout.Height(15f))) {
            Application.OpenURL("http://forum.unity3d.com/threads/136727-Inspector-Meh-to-WOW-inspectors");
        }
        GUILayout.EndHorizontal();
        GUI.color = new Color(1f, 1f, 1f, 1f);
        // Writes inspector edits back with an undo record; it runs last so every field drawn above
        // is included.
        so.ApplyModifiedProperties();
    }

    /// <summary>
    /// Reads a field straight from the first selected object by reflection and returns it boxed.
    /// </summary>
    object GetTargetField(string name) {
        // GetField(string) finds public fields only, so the named field must be public.
        return target.GetType().GetField(name).GetValue(target);
    }

    /// <summary>
    /// Writes straight to the field and skips SerializedObject, so other selected objects are not
    /// changed; only a moved handle writes, with an undo record and a dirty flag.
    /// </summary>
    void SetTargetField(string name, object value) {
        if (!GUI.changed) return;
        Undo.RegisterUndo(target, "Change " + name);
        target.GetType().GetField(name).SetValue(target, value);
        EditorUtility.SetDirty(target);
    }

    void QuaternionScene(Transform t, Vector3 offset) {
        var rotation = (Quaternion)GetTargetField(name);
        SetTargetField(name, Handles.RotationHandle(rotation, t.position + offset));
    }

    public void OnSceneGUI() {
        // The target is cast to MonoBehaviour to reach its transform; the handle is placed
        // relative to it.
        Transform t = ((MonoBehaviour)target).transform;
        name = "relativeOffset";
        // The boxed value must be exactly a Vector2 to unbox; the second cast then widens it to a
        // Vector3 with z 0, so an offset of (0.5, 0.25) becomes (0.5, 0.25, 0).
        var storedOffset = (Vector3)(Vector2)GetTargetField(name);

        var pos = Vector3.zero;
        var handlePos = Vector3.zero;
        var useSpace = true;

        // useSpace is true, so the handle sits at the transform's position plus the offset: a
        // transform at (2, 3, 0) with that offset gives a handle at (2.5, 3.25, 0).
        handlePos = useSpace ? (t.position + storedOffset) : storedOffset;
        // Subtracting the transform position turns the handle back into an offset: dragging the
        // handle to (3, 3.25, 1) gives pos (1, 0.25, 1). The handle uses identity rotation, so its
        // axes follow world space.
        pos = (Vector3)Handles.PositionHandle(handlePos, Quaternion.identity) - (useSpace ? t.position : Vector3.zero);

        // Written only when the handle was moved; the z the handle returns is dropped.
        SetTargetField(name, (Vector2)pos);
    }
}
