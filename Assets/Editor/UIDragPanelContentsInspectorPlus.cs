/*
 * Draws a custom inspector for UIDragPanelContents that can edit several selected objects at once,
 * with one row for its draggablePanel field. OnEnable caches the serialized object and a one-slot
 * property array. Each OnInspectorGUI pass refreshes values, finds the property again, and draws
 * it beside an info icon with an invisible hover label that sets GUI.tooltip. It then shows that
 * tooltip in a box near the mouse and writes the edits back to all selected objects.
 */
using UnityEditor;
using UnityEngine;

[UnityEditor.CustomEditor(typeof(UIDragPanelContents))]
[UnityEditor.CanEditMultipleObjects]
public class UIDragPanelContentsInspectorPlus : Editor {
    private SerializedObject so;

    private SerializedProperty[] properties;

    /// <summary>
    /// Set before the row is drawn; PropertyField uses it to find where the property ends, and
    /// QuaternionField uses it as its label.
    /// </summary>
    private string name;

    private int count;

    private Rect tooltipRect;

    public UIDragPanelContentsInspectorPlus() {
    }

    private void OnEnable() {
        so = base.serializedObject;

        // One slot, matching the single lookup in RefreshVars.
        count = 1;
        properties = new SerializedProperty[count];
    }

    private void ProgressBar(float value, string label) {
        GUILayout.Space(3f);
        Rect rect = GUILayoutUtility.GetRect(18f, 18f);
        EditorGUI.ProgressBar(rect, value, label);
        GUILayout.Space(3f);
    }

    /// <summary>
    /// Walks child rows from sp while the path is name or starts with name plus a dot, indenting
    /// each by depth and entering children only when a row is expanded; a leaf is drawn as one
    /// field.
    /// </summary>
    private void PropertyField(SerializedProperty sp, string name) {
        if(sp.hasChildren) {
            while(true) {
                if(sp.propertyPath != name && !sp.propertyPath.StartsWith(name + ".")) {
                    break;
                }
                EditorGUI.indentLevel = sp.depth;

                if(!sp.NextVisible(EditorGUILayout.PropertyField(sp))) {
                    break;
                }
            }
        }
        else {
            EditorGUILayout.PropertyField(sp);
        }
    }

    private void ArrayGUI(SerializedProperty sp, string name) {
        EditorGUIUtility.LookLikeControls(120f, 40f);

        GUILayout.Space(4f);
        EditorGUILayout.BeginVertical((GUIStyle)"box", new GUILayoutOption[0]);

        int index = 0;
        // A requested delete waits until the walk is finished so the array does not shrink under
        // the iterator.
        int deleteIndex = -1;
        SerializedProperty array = sp.Copy();
        SerializedProperty size = null;
        bool first = true;
        do {
            if(!(sp.propertyPath != name) || sp.propertyPath.StartsWith(name + ".")) {
                EditorGUI.indentLevel = sp.depth;
                bool visible;
                // The first depth-1 row is taken as the size row, and later depth-1 rows are
                // elements numbered by index.
                if(sp.depth == 1 && !first) {
                    EditorGUILayout.BeginHorizontal();

                    if(GUILayout.Button("-", new GUILayoutOption[] { GUILayout.Width(24f) })) {
                        deleteIndex = index;
                    }

                    visible = EditorGUILayout.PropertyField(sp);
                    GUI.enabled = (index > 0);

                    if(GUILayout.Button("U", new GUILayoutOption[]
				    {
					    GUILayout.Width(24f),
					    GUILayout.Height(18f)
				    })) {
                        // Swaps with the element above; for index 1, elements 0 and 1 trade
                        // places.
                        array.MoveArrayElement(index - 1, index);
                    }

                    GUI.enabled = (index < array.arraySize - 1);
                    if(GUILayout.Button("D", new GUILayoutOption[]
				    {
					    GUILayout.Width(24f),
					    GUILayout.Height(18f)
				    })) {
                        // Swaps with the element below; this button is disabled on the last
                        // element.
                        array.MoveArrayElement(index + 1, index);
                    }

                    index++;

                    GUI.enabled = true;
                    EditorGUILayout.EndHorizontal();
                }
                else if(sp.depth == 1) {
                    first = false;
                    size = sp.Copy();
                    EditorGUILayout.BeginHorizontal();

                    // + is offered only when every selected object has the same array size.
                    if(!size.hasMultipleDifferentValues && GUILayout.Button("+", new GUILayoutOption[] { GUILayout.Width(24f) })) {
                        array.arraySize++;
                    }

                    visible = EditorGUILayout.PropertyField(sp);

                    EditorGUILayout.EndHorizontal();
                }
                else {
                    visible = EditorGUILayout.PropertyField(sp);
                }
                if(!sp.NextVisible(visible)) {
                    break;
                }

            } else {
                break;
            }

        } while(true);

        // Rewinds sp so it is not left partway through the serialized object.
        sp.Reset();
        if(deleteIndex != -1) {
            array.DeleteArrayElementAtIndex(deleteIndex);
        }

        // size is read only after isExpanded has proved the size row was visited.
        if(array.isExpanded && !size.hasMultipleDifferentValues) {
            EditorGUILayout.BeginHorizontal();

            if(GUILayout.Button("+", new GUILayoutOption[] { GUILayout.Width(24f) })) {
                array.arraySize++;
            }

            GUI.enabled = false;
            // Shows the last element read-only, labelled with the size; for 4 elements the label
            // is "4" and index 3 is shown.
            EditorGUILayout.PropertyField(array.GetArrayElementAtIndex(array.arraySize - 1), new GUIContent(string.Empty + array.arraySize), new GUILayoutOption[0]);

            GUI.enabled = true;
            EditorGUILayout.EndHorizontal();
        }

        EditorGUI.indentLevel = 0;
        EditorGUILayout.EndVertical();

        EditorGUIUtility.LookLikeControls(170f, 80f);
    }

    private void RefreshVars() {


        // Gives null when the object has no such field, and the row is then skipped.
        properties[0] = so.FindProperty("draggablePanel");

    }

    private void Vector2Field(SerializedProperty sp) {
        // The value is written back only after an edit is detected, so the stored values stay as
        // they are when the field is untouched.
        EditorGUI.BeginProperty(GUILayoutUtility.GetLastRect(), new GUIContent(), sp);

        EditorGUI.BeginChangeCheck();

        Vector2 vector2Value = EditorGUILayout.Vector2Field(sp.name, sp.vector2Value);

        if(EditorGUI.EndChangeCheck()) {
            //set propert value
            sp.vector2Value = vector2Value;
        }

        EditorGUI.EndProperty();
    }

    private void QuaternionField(SerializedProperty sp) {
        EditorGUI.BeginProperty(GUILayoutUtility.GetLastRect(), new GUIContent(), sp);

        EditorGUI.BeginChangeCheck();

        SerializedProperty x = sp.FindPropertyRelative("x");
        SerializedProperty y = sp.FindPropertyRelative("y");
        SerializedProperty z = sp.FindPropertyRelative("z");
        SerializedProperty w = sp.FindPropertyRelative("w");

        // Rebuilds the quaternion from its four float children so it can be edited as Euler
        // angles; edits go back through Quaternion.Euler, so identity plus (0, 90, 0) becomes
        // about (0, 0.7071, 0, 0.7071).
        Quaternion qtemp = new Quaternion(x.floatValue, y.floatValue, z.floatValue, w.floatValue);
        Vector3 euler = EditorGUILayout.Vector3Field(name, qtemp.eulerAngles);

        if(EditorGUI.EndChangeCheck()) {
            Quaternion qnew = Quaternion.Euler(euler);
            x.floatValue = qnew.x;
            y.floatValue = qnew.y;
            z.floatValue = qnew.z;
            w.floatValue = qnew.w;
        }

        EditorGUI.EndProperty();
    }

    public override void OnInspectorGUI() {
        // Update pulls current values first; ApplyModifiedProperties at the end of the pass writes
        // the edits to every selected object.
        so.Update();
        RefreshVars();

        EditorGUIUtility.LookLikeControls(135f, 50f);


        GUILayout.BeginHorizontal();

        GUIStyle iconStyle = new GUIStyle();
        iconStyle.fixedHeight = iconStyle.fixedWidth = 22f;
        // Reserves a 22-by-22 slot for an empty Info help box that shows only its icon.
        EditorGUI.HelpBox(GUILayoutUtility.GetRect(new GUIContent(), iconStyle), string.Empty, MessageType.Info);


        SerializedProperty sp = properties[0];
        if(sp != null) {
            name = "draggablePanel";
            PropertyField(sp, name);
            GUILayout.EndHorizontal();

            Rect lastRect = GUILayoutUtility.GetLastRect();
            // The empty label over the row carries the tooltip; hovering it puts this text into
            // GUI.tooltip.
            GUI.Label(lastRect, new GUIContent(string.Empty, "This panel's contents will be dragged by the script."));


            GUIStyle tooltipStyle = new GUIStyle();
            tooltipStyle.fixedWidth = 250f;
            tooltipStyle.wordWrap = true;

            Vector2 textSize = new GUIStyle().CalcSize(new GUIContent(GUI.tooltip));

            // The box starts 4 pixels right of and 12 pixels below the mouse, 27 pixels wider than
            // the measured text and 1.7 times its height.
            tooltipRect = new Rect(Event.current.mousePosition.x + 4f, Event.current.mousePosition.y + 12f, 27f + textSize.x, textSize.y * 1.7f);

            // A 400-pixel text gives a width of 427, halved once to 213.5 with the height doubled.
            while(tooltipRect.width > 250f) {
                tooltipRect.width /= 2;
                tooltipRect.height *= 2;
            }
        }



        // When the hover label set a tooltip, a box and an Info help box with the text are drawn,
        // and Repaint asks for another pass so they are redrawn as the mouse moves.
        if(!string.IsNullOrEmpty(GUI.tooltip)) {
            GUI.Box(tooltipRect, new GUIContent());
            EditorGUI.HelpBox(tooltipRect, GUI.tooltip, MessageType.Info);
            Repaint();
        }

        GUI.tooltip = string.Empty; //Must do this for the tooltip to disappear after use				


        GUILayout.Space(5f);
        // The footer is drawn faded; GUI.color persists for later drawing, so it is set back to
        // opaque white afterwards.
        GUI.color = new Color(1f, 1f, 1f, 0.4f);
        GUILayout.BeginHorizontal();

        GUILayout.FlexibleSpace();
        GUILayout.Label("Created by", new GUILayoutOption[0]);
        GUI.color = new Color(1f, 1f, 1f, 0.7f);

        if(GUILayout.Button("Inspector++", new GUILayoutOption[] { GUILayout.Width(85f), GUILayout.Height(15f) })) {
            Application.OpenURL("http://forum.unity3d.com/threads/136727-Inspector-Meh-to-WOW-inspectors");
        }

        GUILayout.EndHorizontal();

        GUI.color = new Color(1f, 1f, 1f, 1f);


        so.ApplyModifiedProperties();

    }
}
