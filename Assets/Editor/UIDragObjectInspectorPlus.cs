/*
 * Draws a custom inspector for UIDragObject that can edit several selected objects at once, and
 * adds a scale handle in the scene view. OnEnable caches the serialized object and a six-slot
 * property array. Each OnInspectorGUI pass pulls fresh values and looks the six properties up
 * again by field name. It then draws each one as a row with an info icon and an invisible hover
 * label that carries its tooltip, shows the hovered tooltip in a box, and writes the edits back.
 * The shared name field carries the property name in use, and OnSceneGUI reads and writes the
 * target's scale field through reflection with Undo recording.
 */
using UnityEditor;
using UnityEngine;

[UnityEditor.CustomEditor(typeof(UIDragObject))]
[UnityEditor.CanEditMultipleObjects]
public class UIDragObjectInspectorPlus : Editor {
    /// <summary>
    /// Cached in OnEnable from the editor's serializedObject, which spans every selected object
    /// because multi-object editing is enabled; all inspector reads and writes go through it.
    /// </summary>
    private SerializedObject so;

    /// <summary>
    /// Filled by RefreshVars on each pass in a fixed order: target, scale, scrollWheelFactor,
    /// restrictWithinPanel, dragEffect, momentumAmount. A slot is null when no such field is found,
    /// and OnInspectorGUI then skips that row.
    /// </summary>
    private SerializedProperty[] properties;

    /// <summary>
    /// Shared across methods: OnInspectorGUI sets it before each row, QuaternionField uses it as
    /// its label, and QuaternionScene and OnSceneGUI use it as the reflected field name, so it must
    /// be set before those run.
    /// </summary>
    private string name;

    private int count;

    /// <summary>
    /// Recomputed by every row; the value left after the last row is the one the tooltip box at the
    /// end of the pass uses.
    /// </summary>
    private Rect tooltipRect;

    public UIDragObjectInspectorPlus() {
    }

    private void OnEnable() {
        so = base.serializedObject;

        // Must match the number of slots RefreshVars fills, or writing properties[5] fails.
        count = 6;
        properties = new SerializedProperty[count];
    }

    /// <summary>
    /// Reserves an 18-pixel-high layout rect with 3 pixels of space above and below, then draws
    /// value as a filled bar with the label on top.
    /// </summary>
    private void ProgressBar(float value, string label) {
        GUILayout.Space(3f);
        Rect rect = GUILayoutUtility.GetRect(18f, 18f);
        EditorGUI.ProgressBar(rect, value, label);
        GUILayout.Space(3f);
    }

    /// <summary>
    /// For a property with children, walks the iterator from sp while its path is name itself or
    /// starts with name plus a dot, so the walk ends at the first sibling; for "target", reaching
    /// "scale" stops it. Each row is indented by its depth, and NextVisible enters children only
    /// when the drawn field reports it is expanded, so collapsed parts are skipped. A leaf property
    /// is drawn as one field. sp itself is advanced.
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

    /// <summary>
    /// Draws an array in a box with per-element delete, up and down buttons. It walks sp like
    /// PropertyField, treating the first depth-1 row as the size row and every later depth-1 row as
    /// an element whose position is counted by index. Widths are set to 120/40 for the box and to
    /// 170/80 on exit.
    /// </summary>
    private void ArrayGUI(SerializedProperty sp, string name) {
        EditorGUIUtility.LookLikeControls(120f, 40f);

        GUILayout.Space(4f);
        EditorGUILayout.BeginVertical((GUIStyle)"box", new GUILayoutOption[0]);

        int index = 0;
        // -1 means no delete was asked for; the delete is held until the walk ends so the array
        // does not change while sp is still stepping through it.
        int deleteIndex = -1;
        // This copy keeps pointing at the array itself while sp moves on through its children.
        SerializedProperty array = sp.Copy();
        SerializedProperty size = null;
        bool first = true;
        do {
            if(!(sp.propertyPath != name) || sp.propertyPath.StartsWith(name + ".")) {
                EditorGUI.indentLevel = sp.depth;
                bool visible;
                if(sp.depth == 1 && !first) {
                    EditorGUILayout.BeginHorizontal();

                    if(GUILayout.Button("-", new GUILayoutOption[] { GUILayout.Width(24f) })) {
                        deleteIndex = index;
                    }

                    visible = EditorGUILayout.PropertyField(sp);
                    // Disables U on the first element, which has nothing above it.
                    GUI.enabled = (index > 0);

                    if(GUILayout.Button("U", new GUILayoutOption[]
				    {
					    GUILayout.Width(24f),
					    GUILayout.Height(18f)
				    })) {
                        // Moves the element above into this slot, so for index 2 the elements at 1
                        // and 2 trade places.
                        array.MoveArrayElement(index - 1, index);
                    }

                    // Disables D on the last element; with 3 elements, index 2 gives 2 < 2, which
                    // is false.
                    GUI.enabled = (index < array.arraySize - 1);
                    if(GUILayout.Button("D", new GUILayoutOption[]
				    {
					    GUILayout.Width(24f),
					    GUILayout.Height(18f)
				    })) {
                        // Moves the element below into this slot, trading places with the next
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

                    // The + button appears only when every selected object has the same size; it
                    // grows the array by one.
                    if(!size.hasMultipleDifferentValues && GUILayout.Button("+", new GUILayoutOption[] { GUILayout.Width(24f) })) {
                        array.arraySize++;
                    }

                    visible = EditorGUILayout.PropertyField(sp);

                    EditorGUILayout.EndHorizontal();
                }
                else {
                    visible = EditorGUILayout.PropertyField(sp);
                }
                // The PropertyField result tells whether the row is expanded, so NextVisible
                // enters children only then; a false return means the iteration has run out.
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

        // size is set only when a depth-1 size row was reached. If the array was
        // never expanded, the isExpanded check comes first and short-circuits before it is read.
        if(array.isExpanded && !size.hasMultipleDifferentValues) {
            EditorGUILayout.BeginHorizontal();

            if(GUILayout.Button("+", new GUILayoutOption[] { GUILayout.Width(24f) })) {
                array.arraySize++;
            }

            GUI.enabled = false;
            // Shows the last element read-only, labelled with the array size; with 3 elements the
            // label is "3" and index 2 is drawn.
            EditorGUILayout.PropertyField(array.GetArrayElementAtIndex(array.arraySize - 1), new GUIContent(string.Empty + array.arraySize), new GUILayoutOption[0]);

            GUI.enabled = true;
            EditorGUILayout.EndHorizontal();
        }

        // Resets indentation so later rows do not inherit the depth of the last array row.
        EditorGUI.indentLevel = 0;
        EditorGUILayout.EndVertical();

        EditorGUIUtility.LookLikeControls(170f, 80f);
    }

    /// <summary>
    /// Lookups run again on every pass; FindProperty gives null for a field it does not find.
    /// </summary>
    private void RefreshVars() {


        properties[0] = so.FindProperty("target");
        properties[1] = so.FindProperty("scale");
        properties[2] = so.FindProperty("scrollWheelFactor");
        properties[3] = so.FindProperty("restrictWithinPanel");
        properties[4] = so.FindProperty("dragEffect");
        properties[5] = so.FindProperty("momentumAmount");

    }

    /// <summary>
    /// Draws a Vector2 field labelled with the property's name, wrapped in BeginProperty so
    /// prefab-override and mixed-value display apply. The value is written back only when the
    /// change check reports an edit, so the values on the selected objects stay as they are when
    /// nothing is touched.
    /// </summary>
    private void Vector2Field(SerializedProperty sp) {
        EditorGUI.BeginProperty(GUILayoutUtility.GetLastRect(), new GUIContent(), sp);

        EditorGUI.BeginChangeCheck();

        Vector2 vector2Value = EditorGUILayout.Vector2Field(sp.name, sp.vector2Value);

        if(EditorGUI.EndChangeCheck()) {
            sp.vector2Value = vector2Value;
        }

        EditorGUI.EndProperty();
    }

    /// <summary>
    /// Shows a quaternion as Euler angles: it reads the four float children, builds a Quaternion,
    /// and edits its eulerAngles under the shared name label. After an edit the angles go back
    /// through Quaternion.Euler into x, y, z and w; entering (0, 90, 0) on the identity (0, 0, 0,
    /// 1) writes about (0, 0.7071, 0, 0.7071).
    /// </summary>
    private void QuaternionField(SerializedProperty sp) {
        EditorGUI.BeginProperty(GUILayoutUtility.GetLastRect(), new GUIContent(), sp);

        EditorGUI.BeginChangeCheck();

        SerializedProperty x = sp.FindPropertyRelative("x");
        SerializedProperty y = sp.FindPropertyRelative("y");
        SerializedProperty z = sp.FindPropertyRelative("z");
        SerializedProperty w = sp.FindPropertyRelative("w");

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
        // Update must come first so the rows show current values; ApplyModifiedProperties at the
        // end writes this pass's edits to every selected object.
        so.Update();
        RefreshVars();

        EditorGUIUtility.LookLikeControls(135f, 50f);


        GUILayout.BeginHorizontal();

        // A fixed 22-by-22 style makes GetRect reserve a square slot at the start of the row for
        // an empty Info help box, which shows only its icon.
        GUIStyle iconStyle = new GUIStyle();
        iconStyle.fixedHeight = iconStyle.fixedWidth = 22f;
        EditorGUI.HelpBox(GUILayoutUtility.GetRect(new GUIContent(), iconStyle), string.Empty, MessageType.Info);


        SerializedProperty sp = properties[0];
        if(sp != null) {
            // PropertyField uses this name to tell where the target property ends.
            name = "target";
            PropertyField(sp, name);
            GUILayout.EndHorizontal();

            Rect lastRect = GUILayoutUtility.GetLastRect();
            // An empty label over the row's rect carries the tooltip; while the mouse is over it,
            // GUI.tooltip holds this text for the sizing and drawing below.
            GUI.Label(lastRect, new GUIContent(string.Empty, "Target object that will be dragged."));


            GUIStyle tooltipStyle = new GUIStyle();
            tooltipStyle.fixedWidth = 250f;
            tooltipStyle.wordWrap = true;

            // Measures the current GUI.tooltip text in a default style to size the box.
            Vector2 textSize = new GUIStyle().CalcSize(new GUIContent(GUI.tooltip));

            // Puts the box 4 pixels right of and 12 pixels below the mouse, 27 pixels wider than
            // the text and 1.7 times its height.
            tooltipRect = new Rect(Event.current.mousePosition.x + 4f, Event.current.mousePosition.y + 12f, 27f + textSize.x, textSize.y * 1.7f);

            // Halves the width and doubles the height until the width is at most 250; a 600-pixel
            // text gives 627, then 313.5, then 156.75, with the height multiplied by four.
            while(tooltipRect.width > 250f) {
                tooltipRect.width /= 2;
                tooltipRect.height *= 2;
            }
        }



        GUILayout.BeginHorizontal();

        iconStyle = new GUIStyle();
        iconStyle.fixedHeight = iconStyle.fixedWidth = 22f;
        EditorGUI.HelpBox(GUILayoutUtility.GetRect(new GUIContent(), iconStyle), string.Empty, MessageType.Info);


        sp = properties[1];
        if(sp != null) {
            name = "scale";
            PropertyField(sp, name);
            GUILayout.EndHorizontal();

            Rect lastRect = GUILayoutUtility.GetLastRect();
            GUI.Label(lastRect, new GUIContent(string.Empty, "Scale value applied to the drag delta. Set X or Y to 0 to disallow dragging in that direction."));


            GUIStyle tooltipStyle = new GUIStyle();
            tooltipStyle.fixedWidth = 250f;
            tooltipStyle.wordWrap = true;

            Vector2 textSize = new GUIStyle().CalcSize(new GUIContent(GUI.tooltip));

            tooltipRect = new Rect(Event.current.mousePosition.x + 4f, Event.current.mousePosition.y + 12f, 27f + textSize.x, textSize.y * 1.7f);

            while(tooltipRect.width > 250f) {
                tooltipRect.width /= 2;
                tooltipRect.height *= 2;
            }
        }



        GUILayout.BeginHorizontal();

        iconStyle = new GUIStyle();
        iconStyle.fixedHeight = iconStyle.fixedWidth = 22f;
        EditorGUI.HelpBox(GUILayoutUtility.GetRect(new GUIContent(), iconStyle), string.Empty, MessageType.Info);


        sp = properties[2];
        if(sp != null) {
            name = "scrollWheelFactor";
            // Drawn as one field directly rather than through the child walk.
            EditorGUILayout.PropertyField(sp);
            GUILayout.EndHorizontal();

            Rect lastRect = GUILayoutUtility.GetLastRect();
            GUI.Label(lastRect, new GUIContent(string.Empty, "Effect the scroll wheel will have on the momentum."));


            GUIStyle tooltipStyle = new GUIStyle();
            tooltipStyle.fixedWidth = 250f;
            tooltipStyle.wordWrap = true;

            Vector2 textSize = new GUIStyle().CalcSize(new GUIContent(GUI.tooltip));

            tooltipRect = new Rect(Event.current.mousePosition.x + 4f, Event.current.mousePosition.y + 12f, 27f + textSize.x, textSize.y * 1.7f);

            while(tooltipRect.width > 250f) {
                tooltipRect.width /= 2;
                tooltipRect.height *= 2;
            }
        }



        GUILayout.BeginHorizontal();

        iconStyle = new GUIStyle();
        iconStyle.fixedHeight = iconStyle.fixedWidth = 22f;
        EditorGUI.HelpBox(GUILayoutUtility.GetRect(new GUIContent(), iconStyle), string.Empty, MessageType.Info);


        sp = properties[3];
        if(sp != null) {
            name = "restrictWithinPanel";
            PropertyField(sp, name);
            GUILayout.EndHorizontal();

            Rect lastRect = GUILayoutUtility.GetLastRect();
            GUI.Label(lastRect, new GUIContent(string.Empty, "Whether the dragging will be restricted to be within the parent panel's bounds."));


            GUIStyle tooltipStyle = new GUIStyle();
            tooltipStyle.fixedWidth = 250f;
            tooltipStyle.wordWrap = true;

            Vector2 textSize = new GUIStyle().CalcSize(new GUIContent(GUI.tooltip));

            tooltipRect = new Rect(Event.current.mousePosition.x + 4f, Event.current.mousePosition.y + 12f, 27f + textSize.x, textSize.y * 1.7f);

            while(tooltipRect.width > 250f) {
                tooltipRect.width /= 2;
                tooltipRect.height *= 2;
            }
        }



        GUILayout.BeginHorizontal();

        iconStyle = new GUIStyle();
        iconStyle.fixedHeight = iconStyle.fixedWidth = 22f;
        EditorGUI.HelpBox(GUILayoutUtility.GetRect(new GUIContent(), iconStyle), string.Empty, MessageType.Info);


        sp = properties[4];
        if(sp != null) {
            name = "dragEffect";
            PropertyField(sp, name);
            GUILayout.EndHorizontal();

            Rect lastRect = GUILayoutUtility.GetLastRect();
            GUI.Label(lastRect, new GUIContent(string.Empty, "Effect to apply when dragging."));


            GUIStyle tooltipStyle = new GUIStyle();
            tooltipStyle.fixedWidth = 250f;
            tooltipStyle.wordWrap = true;

            Vector2 textSize = new GUIStyle().CalcSize(new GUIContent(GUI.tooltip));

            tooltipRect = new Rect(Event.current.mousePosition.x + 4f, Event.current.mousePosition.y + 12f, 27f + textSize.x, textSize.y * 1.7f);

            while(tooltipRect.width > 250f) {
                tooltipRect.width /= 2;
                tooltipRect.height *= 2;
            }
        }



        GUILayout.BeginHorizontal();

        iconStyle = new GUIStyle();
        iconStyle.fixedHeight = iconStyle.fixedWidth = 22f;
        EditorGUI.HelpBox(GUILayoutUtility.GetRect(new GUIContent(), iconStyle), string.Empty, MessageType.Info);


        sp = properties[5];
        if(sp != null) {
            name = "momentumAmount";
            // The slider keeps momentumAmount between 0 and 125 when it is edited here.
            EditorGUILayout.Slider(sp, 0f, 125f);
            GUILayout.EndHorizontal();

            Rect lastRect = GUILayoutUtility.GetLastRect();
            GUI.Label(lastRect, new GUIContent(string.Empty, "How much momentum gets applied when the press is released after dragging."));


            GUIStyle tooltipStyle = new GUIStyle();
            tooltipStyle.fixedWidth = 250f;
            tooltipStyle.wordWrap = true;

            Vector2 textSize = new GUIStyle().CalcSize(new GUIContent(GUI.tooltip));

            tooltipRect = new Rect(Event.current.mousePosition.x + 4f, Event.current.mousePosition.y + 12f, 27f + textSize.x, textSize.y * 1.7f);

            while(tooltipRect.width > 250f) {
                tooltipRect.width /= 2;
                tooltipRect.height *= 2;
            }
        }



        // When a row has set GUI.tooltip, a plain box and an Info help box with the text are drawn
        // at tooltipRect. Repaint then asks for another pass so the box is redrawn as the mouse
        // moves.
        if(!string.IsNullOrEmpty(GUI.tooltip)) {
            GUI.Box(tooltipRect, new GUIContent());
            EditorGUI.HelpBox(tooltipRect, GUI.tooltip, MessageType.Info);
            Repaint();
        }

        GUI.tooltip = string.Empty; //Must do this for the tooltip to disappear after use				


        GUILayout.Space(5f);
        // The footer is drawn at 40% and then 70% opacity; GUI.color persists for later drawing,
        // so it is set back to opaque white after the row.
        GUI.color = new Color(1f, 1f, 1f, 0.4f);
        GUILayout.BeginHorizontal();

        GUILayout.FlexibleSpace();
        GUILayout.Label("Created by", new GUILayoutOption[0]);
        GUI.color = new Color(1f, 1f, 1f, 0.7f);

        if(GUILayout.Button("Inspector++", new GUILayoutOption[] { GUILayout.Width(85f), GUILayout.Height(15f) })) {
            // Opens a web page in the default browser.
            Application.OpenURL("http://forum.unity3d.com/threads/136727-Inspector-Meh-to-WOW-inspectors");
        }

        GUILayout.EndHorizontal();

        GUI.color = new Color(1f, 1f, 1f, 1f);


        so.ApplyModifiedProperties();

    }

    /// <summary>
    /// Reads a public instance field of the first selected object through reflection; GetField
    /// gives null when no public field has that name, and GetValue then throws.
    /// </summary>
    object GetTargetField(string name) {
        return target.GetType().GetField(name).GetValue(target);
    }

    void SetTargetField(string name, object value) {
        // Leaves the field and the undo history alone unless a control changed during this pass.
        if (!GUI.changed) return;
        // Undo is recorded before the write so the step can restore the old value; SetDirty
        // afterwards marks the object so the change is saved.
        Undo.RegisterUndo(target, "Change " + name);
        target.GetType().GetField(name).SetValue(target, value);
        EditorUtility.SetDirty(target);
    }

    /// <summary>
    /// Draws a rotation handle at the transform position plus offset for the field named by the
    /// shared name, which must be set first; the field must hold a Quaternion or the cast throws.
    /// </summary>
    void QuaternionScene(Transform t, Vector3 offset) {
        Quaternion q = (Quaternion)GetTargetField(name);
        SetTargetField(name, Handles.RotationHandle(q, t.position + offset));
    }


    public void OnSceneGUI() {

        Transform t = ((MonoBehaviour)target).transform;

        name = "scale";
        // The scale field must hold a Vector3 here, or the unboxing cast throws.
        Vector3 v3 = (Vector3)GetTargetField(name);
        Vector3 newScale = Vector3.zero;
        // local is false, so v3i is the field value itself and nothing is subtracted from the
        // handle's result.
        bool local = false;
        Vector3 v3i = (!local ? v3 : t.localScale + v3);
        // The handle sits one unit along world X from the object and is sized by GetHandleSize at
        // that point, so it keeps a steady size on screen.
        Vector3 tempoffset = new Vector3(1, 0, 0);
        newScale = Handles.ScaleHandle(v3i, t.position + tempoffset, t.rotation, HandleUtility.GetHandleSize(t.position + tempoffset)) - (!local ? Vector3.zero : t.localScale);
        object newValue = newScale;
        // The write goes through reflection, so it bypasses SerializedObject. It covers only the
        // first selected object.
        SetTargetField(name, newValue);
    }
}
