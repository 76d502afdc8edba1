/*
 * Draws a custom multi-object inspector for UIItemStorage. On each OnInspectorGUI pass it
 * refreshes the serialized copy and re-finds seven properties by path into the shared properties
 * array. It then draws one row per property with an info icon, the field and a hover tooltip, and
 * writes changes back with ApplyModifiedProperties. Integer limits are clamped, and spacing and
 * padding are edited through bounded sliders. The shared name field carries the path of the row
 * being drawn, and tooltipRect is recomputed after each row and drawn once after all rows.
 * PropertyField and ArrayGUI walk a property's visible subtree by path prefix, while ProgressBar,
 * Vector2Field and QuaternionField are self-contained drawing helpers.
 */
using System;
using UnityEngine;
using UnityEditor;
[CanEditMultipleObjects]
[CustomEditor(typeof(UIItemStorage))]
public class UIItemStorageInspectorPlus : Editor
{
    /// <summary>
    /// Cached reference to the inspector's serializedObject, taken once in OnEnable and used for
    /// every property lookup, Update and ApplyModifiedProperties call.
    /// </summary>
    SerializedObject so;
    /// <summary>
    /// Holds one SerializedProperty per row, filled by RefreshVars in the fixed order
    /// OnInspectorGUI indexes: 0 for maxItemCount through 6 for padding.
    /// </summary>
    SerializedProperty[] properties;
    /// <summary>
    /// Path of the row currently being drawn; OnInspectorGUI sets it before each field,
    /// PropertyField treats it as the subtree boundary and QuaternionField shows it as its label.
    /// </summary>
    string name;
    int count;
    /// <summary>
    /// Tooltip box position and size, recomputed after every row from the pointer position and
    /// drawn once after the last row.
    /// </summary>
    Rect tooltipRect = new Rect();

    void OnEnable()
    {
        so = serializedObject;
        // Seven matches the slots RefreshVars fills; a smaller count would make its later
        // assignments throw IndexOutOfRangeException.
        count = 7;
        properties = new SerializedProperty[count];
    }

    /// <summary>
    /// Reserves an 18-pixel-high layout rect with 3 pixels of space above and below and draws a bar
    /// there filled to the fraction given by value.
    /// </summary>
    void ProgressBar(float value, string label)
    {
        GUILayout.Space(3f);
        Rect rect = GUILayoutUtility.GetRect(18f, 18f);
        EditorGUI.ProgressBar(rect, value, label);
        GUILayout.Space(3f);
    }

    /// <summary>
    /// Draws a property and, when it has children, every visible descendant, advancing sp itself,
    /// so the caller's instance is left pointing past the subtree.
    /// </summary>
    void PropertyField(SerializedProperty sp, string name)
    {
        if (sp.hasChildren) {
            while (true) {
                // Stops once the iterator leaves the subtree: with name "padding", the paths
                // "padding" and "padding.left" pass, but a sibling "paddingX" fails both tests
                // because the prefix check requires the dot.
                if (sp.propertyPath != name && !sp.propertyPath.StartsWith(name + "."))break;
                // Indents each row by its nesting depth so children appear under their parent.
                EditorGUI.indentLevel = sp.depth;
                bool expanded = EditorGUILayout.PropertyField(sp);
                // Descends into children only if the row just drawn is expanded; false from
                // NextVisible means no visible properties remain in the object.
                if (!sp.NextVisible(expanded))break;
            }
        } else {
            EditorGUILayout.PropertyField(sp);
        }
    }

    /// <summary>
    /// Draws an array in a box with per-element delete, move-up and move-down buttons plus add
    /// buttons, walking sp through the array's visible subtree the same way PropertyField does.
    /// </summary>
    void ArrayGUI(SerializedProperty sp, string name)
    {
        // Narrower label and field widths inside the array box; the end of the method sets them to
        // 170 and 80.
        EditorGUIUtility.LookLikeControls(120f, 40f);
        GUILayout.Space(4f);
        EditorGUILayout.BeginVertical("box");
        int index = 0;
        // -1 means no delete was requested; the deletion waits until the walk ends so the iterator
        // and index stay aligned with the elements being drawn.
        int deleteIndex = -1;
        // Copy that keeps pointing at the array itself, since sp moves on with each NextVisible
        // call.
        SerializedProperty array = sp.Copy();
        SerializedProperty size = null;
        // The first depth-1 child of an array is its size field, so this flag separates that row
        // from the element rows after it.
        bool first = true;
        while (true) {
            if (sp.propertyPath != name && !sp.propertyPath.StartsWith(name + "."))break;
            EditorGUI.indentLevel = sp.depth;
            bool expanded;
            // Element rows; index counts elements in display order, so element 0 is the first
            // depth-1 row after the size field.
            if (sp.depth == 1 && !first) {
                EditorGUILayout.BeginHorizontal();
                if (GUILayout.Button("-", new GUILayoutOption[] {
                    GUILayout.Width(24f)
                })) {
                    deleteIndex = index;
                }
                expanded = EditorGUILayout.PropertyField(sp);
                // U is disabled on the first element and D on the last; GUI.enabled is set back to
                // true after the row so later controls stay active.
                GUI.enabled = (index > 0);
                if (GUILayout.Button("U", new GUILayoutOption[] {
                    GUILayout.Width(24f),
                    GUILayout.Height(18f)
                })) {
                    // Swaps with the previous element; disabled for index 0, so index - 1 is never
                    // negative.
                    array.MoveArrayElement(index - 1, index);
                }
                GUI.enabled = (index < array.arraySize - 1);
                if (GUILayout.Button("D", new GUILayoutOption[] {
                    GUILayout.Width(24f),
                    GUILayout.Height(18f)
                })) {
                    // Moves the next element into this slot, swapping the two; with 3 elements D
                    // is disabled at index 2, so index + 1 never passes the end.
                    array.MoveArrayElement(index + 1, index);
                }
                index++;
                GUI.enabled = true;
                EditorGUILayout.EndHorizontal();
            } else if (sp.depth == 1) {
                // Size field row; size keeps a copy so the trailing add row below can check it for
                // mixed values.
                first = false;
                size = sp.Copy();
                EditorGUILayout.BeginHorizontal();
                // Hides the add button when the selected objects hold arrays of different lengths,
                // since one increment would not suit all of them.
                if (!size.hasMultipleDifferentValues && GUILayout.Button("+", new GUILayoutOption[] {
                    GUILayout.Width(24f)
                })) {
                    // Growing arraySize appends a new element at the end.
                    array.arraySize++;
                }
                expanded = EditorGUILayout.PropertyField(sp);
                EditorGUILayout.EndHorizontal();
            } else {
                expanded = EditorGUILayout.PropertyField(sp);
            }
            // Enters children only of an expanded row; the path check at the loop top then ends
            // the walk after the array's last descendant.
            if (!sp.NextVisible(expanded))break;
        }
        // Rewinds the iterator now that the walk is finished.
        sp.Reset();
        // Applied after drawing, so the rows shown in this pass match the indices the buttons
        // recorded.
        if (deleteIndex != -1) {
            array.DeleteArrayElementAtIndex(deleteIndex);
        }
        // size is only set once a depth-1 child has been seen; an expanded array
        // whose children never appeared would throw here.
        if (array.isExpanded && !size.hasMultipleDifferentValues) {
            // Trailing row for an expanded array: another add button and a disabled, read-only
            // view of the last element labelled with the array size, e.g. "3" for three elements.
            EditorGUILayout.BeginHorizontal();
            if (GUILayout.Button("+", new GUILayoutOption[] {
                GUILayout.Width(24f)
            })) {
                array.arraySize++;
            }
            GUI.enabled = false;
            EditorGUILayout.PropertyField(array.GetArrayElementAtIndex(array.arraySize - 1), new GUIContent(string.Empty + array.arraySize), new GUILayoutOption[0]);
            GUI.enabled = true;
            EditorGUILayout.EndHorizontal();
        }
        // Clears the depth-based indent left by the walk so later fields start at the left edge.
        EditorGUI.indentLevel = 0;
        EditorGUILayout.EndVertical();
        EditorGUIUtility.LookLikeControls(170f, 80f);
    }

    /// <summary>
    /// Re-finds each property by its serialized path on every pass, because PropertyField advances
    /// the instance it is given; a path that is not found leaves its slot null, and OnInspectorGUI
    /// then skips that row's field.
    /// </summary>
    void RefreshVars()
    {
        properties[0] = so.FindProperty("maxItemCount");
        properties[1] = so.FindProperty("maxRows");
        properties[2] = so.FindProperty("maxColumns");
        properties[3] = so.FindProperty("template");
        properties[4] = so.FindProperty("background");
        properties[5] = so.FindProperty("spacing");
        properties[6] = so.FindProperty("padding");
    }

    /// <summary>
    /// Edits a Vector2 property labelled with its own name, writing back only when the user changes
    /// a component, so untouched mixed values are kept.
    /// </summary>
    void Vector2Field(SerializedProperty sp)
    {
        // The BeginProperty/EndProperty scope ties the field to the property for prefab override
        // display and the property context menu.
        EditorGUI.BeginProperty(GUILayoutUtility.GetLastRect(), new GUIContent(), sp);
        EditorGUI.BeginChangeCheck();
        Vector2 vector = EditorGUILayout.Vector2Field(sp.name, sp.vector2Value);
        if (EditorGUI.EndChangeCheck()) {
            sp.vector2Value = vector;
        }
        EditorGUI.EndProperty();
    }

    /// <summary>
    /// Edits a quaternion as Euler angles: the four components are read, shown as x, y, z degrees
    /// and converted back only on change, e.g. identity (0,0,0,1) shows (0,0,0) and entering
    /// (0,90,0) stores about (0, 0.707, 0, 0.707).
    /// </summary>
    void QuaternionField(SerializedProperty sp)
    {
        EditorGUI.BeginProperty(GUILayoutUtility.GetLastRect(), new GUIContent(), sp);
        EditorGUI.BeginChangeCheck();
        SerializedProperty x = sp.FindPropertyRelative("x");
        SerializedProperty y = sp.FindPropertyRelative("y");
        SerializedProperty z = sp.FindPropertyRelative("z");
        SerializedProperty w = sp.FindPropertyRelative("w");
        Quaternion value = new Quaternion(x.floatValue, y.floatValue, z.floatValue, w.floatValue);
        Vector3 eulerAngles = value.eulerAngles;
        // The label is the shared name field, i.e. the path last set by OnInspectorGUI.
        Vector3 vector = EditorGUILayout.Vector3Field(name, eulerAngles);
        if (EditorGUI.EndChangeCheck()) {
            Quaternion quaternion = Quaternion.Euler(vector);
            x.floatValue = quaternion.x;
            y.floatValue = quaternion.y;
            z.floatValue = quaternion.z;
            w.floatValue = quaternion.w;
        }
        EditorGUI.EndProperty();
    }

    /// <summary>
    /// Draws seven rows in the order of the properties array, each as an info icon, the field and
    /// an invisible label carrying a tooltip, then the hover tooltip and a footer, and writes all
    /// edits back at the end.
    /// </summary>
    public override void OnInspectorGUI()
    {
        // Pulls current values from the target objects before anything is read or clamped.
        so.Update();
        RefreshVars();
        // Label width 135 and field width 50 for the rows below.
        EditorGUIUtility.LookLikeControls(135f, 50f);
        GUILayout.BeginHorizontal(new GUILayoutOption[0]);
        SerializedProperty serializedProperty;
        GUIStyle gUIStyle = new GUIStyle();
        gUIStyle.fixedWidth = 22f;
        gUIStyle.fixedHeight = 22f;
        // A 22 by 22 help box with no text, so only its info icon is drawn at the start of the
        // row.
        EditorGUI.HelpBox(GUILayoutUtility.GetRect(new GUIContent(), gUIStyle), string.Empty, MessageType.Info);
        serializedProperty = properties[0];
        if ((object)serializedProperty != null) {
            name = "maxItemCount";
            // Clamps to zero or more, skipped when the selected objects disagree so one object's
            // value is not copied onto all; a typed -5 becomes 0 on the next pass and is saved by
            // ApplyModifiedProperties.
            if (!serializedProperty.hasMultipleDifferentValues) serializedProperty.intValue = Mathf.Max(0, serializedProperty.intValue);
            EditorGUILayout.PropertyField(serializedProperty);
            GUILayout.EndHorizontal();
            // The rect of the horizontal group just closed, i.e. the whole row including the icon.
            Rect rect = GUILayoutUtility.GetLastRect();
            // An empty label over the row carries only a tooltip, so hovering anywhere on the row
            // sets GUI.tooltip to this text.
            GUI.Label(rect, new GUIContent(string.Empty, "Maximum size of the container. Adding more items than this number will not work."));
            GUIStyle gUIStyle2 = new GUIStyle();
            gUIStyle2.fixedWidth = 250f;
            gUIStyle2.wordWrap = true;
            // Measures the current tooltip text on one line with a default style.
            Vector2 vector = new GUIStyle().CalcSize(new GUIContent(GUI.tooltip));
            // Places the box 4 pixels right of and 12 below the pointer, 27 pixels wider than the
            // text and 1.7 times its height.
            tooltipRect = new Rect(Event.current.mousePosition.x + 4f, Event.current.mousePosition.y + 12f, 27f + vector.x, vector.y * 1.7f);
            // Folds an over-wide box: a 600-pixel text gives width 627, then 313.5 with height
            // doubled, then 156.75 with height four times the start, the first width at or below
            // 250.
            while (tooltipRect.width > 250f) {
                tooltipRect.width /= 2f;
                tooltipRect.height *= 2f;
            }
        }
        GUILayout.BeginHorizontal(new GUILayoutOption[0]);
        GUIStyle gUIStyle3 = new GUIStyle();
        gUIStyle3.fixedWidth = 22f;
        gUIStyle3.fixedHeight = 22f;
        EditorGUI.HelpBox(GUILayoutUtility.GetRect(new GUIContent(), gUIStyle3), string.Empty, MessageType.Info);
        serializedProperty = properties[1];
        if ((object)serializedProperty != null) {
            name = "maxRows";
            // Rows are kept at one or more, with the same mixed-value skip as maxItemCount.
            if (!serializedProperty.hasMultipleDifferentValues) serializedProperty.intValue = Mathf.Max(1, serializedProperty.intValue);
            EditorGUILayout.PropertyField(serializedProperty);
            GUILayout.EndHorizontal();
            Rect rect2 = GUILayoutUtility.GetLastRect();
            GUI.Label(rect2, new GUIContent(string.Empty, "Maximum number of rows to create."));
            GUIStyle gUIStyle4 = new GUIStyle();
            gUIStyle4.fixedWidth = 250f;
            gUIStyle4.wordWrap = true;
            Vector2 vector2 = new GUIStyle().CalcSize(new GUIContent(GUI.tooltip));
            tooltipRect = new Rect(Event.current.mousePosition.x + 4f, Event.current.mousePosition.y + 12f, 27f + vector2.x, vector2.y * 1.7f);
            while (tooltipRect.width > 250f) {
                tooltipRect.width /= 2f;
                tooltipRect.height *= 2f;
            }
        }
        GUILayout.BeginHorizontal(new GUILayoutOption[0]);
        GUIStyle gUIStyle5 = new GUIStyle();
        gUIStyle5.fixedWidth = 22f;
        gUIStyle5.fixedHeight = 22f;
        EditorGUI.HelpBox(GUILayoutUtility.GetRect(new GUIContent(), gUIStyle5), string.Empty, MessageType.Info);
        serializedProperty = properties[2];
        if ((object)serializedProperty != null) {
            name = "maxColumns";
            // Columns share the lower bound of one used for rows.
            if (!serializedProperty.hasMultipleDifferentValues) serializedProperty.intValue = Mathf.Max(1, serializedProperty.intValue);
            EditorGUILayout.PropertyField(serializedProperty);
            GUILayout.EndHorizontal();
            Rect rect3 = GUILayoutUtility.GetLastRect();
            GUI.Label(rect3, new GUIContent(string.Empty, "Maximum number of columns to create."));
            GUIStyle gUIStyle6 = new GUIStyle();
            gUIStyle6.fixedWidth = 250f;
            gUIStyle6.wordWrap = true;
            Vector2 vector3 = new GUIStyle().CalcSize(new GUIContent(GUI.tooltip));
            tooltipRect = new Rect(Event.current.mousePosition.x + 4f, Event.current.mousePosition.y + 12f, 27f + vector3.x, vector3.y * 1.7f);
            while (tooltipRect.width > 250f) {
                tooltipRect.width /= 2f;
                tooltipRect.height *= 2f;
            }
        }
        GUILayout.BeginHorizontal(new GUILayoutOption[0]);
        GUIStyle gUIStyle7 = new GUIStyle();
        gUIStyle7.fixedWidth = 22f;
        gUIStyle7.fixedHeight = 22f;
        EditorGUI.HelpBox(GUILayoutUtility.GetRect(new GUIContent(), gUIStyle7), string.Empty, MessageType.Info);
        serializedProperty = properties[3];
        if ((object)serializedProperty != null) {
            name = "template";
            // Drawn through PropertyField, which also lists any visible children under the
            // "template" path.
            PropertyField(serializedProperty, name);
            GUILayout.EndHorizontal();
            Rect rect4 = GUILayoutUtility.GetLastRect();
            GUI.Label(rect4, new GUIContent(string.Empty, "Template used to create inventory icons."));
            GUIStyle gUIStyle8 = new GUIStyle();
            gUIStyle8.fixedWidth = 250f;
            gUIStyle8.wordWrap = true;
            Vector2 vector4 = new GUIStyle().CalcSize(new GUIContent(GUI.tooltip));
            tooltipRect = new Rect(Event.current.mousePosition.x + 4f, Event.current.mousePosition.y + 12f, 27f + vector4.x, vector4.y * 1.7f);
            while (tooltipRect.width > 250f) {
                tooltipRect.width /= 2f;
                tooltipRect.height *= 2f;
            }
        }
        GUILayout.BeginHorizontal(new GUILayoutOption[0]);
        GUIStyle gUIStyle9 = new GUIStyle();
        gUIStyle9.fixedWidth = 22f;
        gUIStyle9.fixedHeight = 22f;
        EditorGUI.HelpBox(GUILayoutUtility.GetRect(new GUIContent(), gUIStyle9), string.Empty, MessageType.Info);
        serializedProperty = properties[4];
        if ((object)serializedProperty != null) {
            name = "background";
            PropertyField(serializedProperty, name);
            GUILayout.EndHorizontal();
            Rect rect5 = GUILayoutUtility.GetLastRect();
            GUI.Label(rect5, new GUIContent(string.Empty, "Background widget to scale after the item slots have been created."));
            GUIStyle gUIStyle10 = new GUIStyle();
            gUIStyle10.fixedWidth = 250f;
            gUIStyle10.wordWrap = true;
            Vector2 vector5 = new GUIStyle().CalcSize(new GUIContent(GUI.tooltip));
            tooltipRect = new Rect(Event.current.mousePosition.x + 4f, Event.current.mousePosition.y + 12f, 27f + vector5.x, vector5.y * 1.7f);
            while (tooltipRect.width > 250f) {
                tooltipRect.width /= 2f;
                tooltipRect.height *= 2f;
            }
        }
        GUILayout.BeginHorizontal(new GUILayoutOption[0]);
        GUIStyle gUIStyle11 = new GUIStyle();
        gUIStyle11.fixedWidth = 22f;
        gUIStyle11.fixedHeight = 22f;
        EditorGUI.HelpBox(GUILayoutUtility.GetRect(new GUIContent(), gUIStyle11), string.Empty, MessageType.Info);
        serializedProperty = properties[5];
        if ((object)serializedProperty != null) {
            name = "spacing";
            // A zero-size rect only opens the property scope; the slider gets its own 18-pixel
            // rect.
            EditorGUI.BeginProperty(GUILayoutUtility.GetRect(0f, 0f), new GUIContent(), serializedProperty);
            EditorGUI.BeginChangeCheck();
            // Slider limited to 0 through 512; the value is written only when the user moves it,
            // so mixed values among selected objects stay untouched.
            int intValue = EditorGUI.IntSlider(GUILayoutUtility.GetRect(18f, 18f), new GUIContent(name), serializedProperty.intValue, 0, 512);
            if (EditorGUI.EndChangeCheck()) {
                serializedProperty.intValue = intValue;
            }
            EditorGUI.EndProperty();
            GUILayout.EndHorizontal();
            Rect rect6 = GUILayoutUtility.GetLastRect();
            GUI.Label(rect6, new GUIContent(string.Empty, "Spacing between icons."));
            GUIStyle gUIStyle12 = new GUIStyle();
            gUIStyle12.fixedWidth = 250f;
            gUIStyle12.wordWrap = true;
            Vector2 vector6 = new GUIStyle().CalcSize(new GUIContent(GUI.tooltip));
            tooltipRect = new Rect(Event.current.mousePosition.x + 4f, Event.current.mousePosition.y + 12f, 27f + vector6.x, vector6.y * 1.7f);
            while (tooltipRect.width > 250f) {
                tooltipRect.width /= 2f;
                tooltipRect.height *= 2f;
            }
        }
        GUILayout.BeginHorizontal(new GUILayoutOption[0]);
        GUIStyle gUIStyle13 = new GUIStyle();
        gUIStyle13.fixedWidth = 22f;
        gUIStyle13.fixedHeight = 22f;
        EditorGUI.HelpBox(GUILayoutUtility.GetRect(new GUIContent(), gUIStyle13), string.Empty, MessageType.Info);
        serializedProperty = properties[6];
        if ((object)serializedProperty != null) {
            name = "padding";
            EditorGUI.BeginProperty(GUILayoutUtility.GetRect(0f, 0f), new GUIContent(), serializedProperty);
            EditorGUI.BeginChangeCheck();
            // Padding slider range is 0 through 30.
            int intValue2 = EditorGUI.IntSlider(GUILayoutUtility.GetRect(18f, 18f), new GUIContent(name), serializedProperty.intValue, 0, 30);
            if (EditorGUI.EndChangeCheck()) {
                serializedProperty.intValue = intValue2;
            }
            EditorGUI.EndProperty();
            GUILayout.EndHorizontal();
            Rect rect7 = GUILayoutUtility.GetLastRect();
            GUI.Label(rect7, new GUIContent(string.Empty, "Padding around the border."));
            GUIStyle gUIStyle14 = new GUIStyle();
            gUIStyle14.fixedWidth = 250f;
            gUIStyle14.wordWrap = true;
            Vector2 vector7 = new GUIStyle().CalcSize(new GUIContent(GUI.tooltip));
            tooltipRect = new Rect(Event.current.mousePosition.x + 4f, Event.current.mousePosition.y + 12f, 27f + vector7.x, vector7.y * 1.7f);
            while (tooltipRect.width > 250f) {
                tooltipRect.width /= 2f;
                tooltipRect.height *= 2f;
            }
        }
        // Drawn after all rows so the box lies over them; every row computes tooltipRect from the
        // same GUI.tooltip and pointer, so the last one is used.
        if (!string.IsNullOrEmpty(GUI.tooltip)) {
            // A plain box is drawn first, under the help box that holds the text.
            GUI.Box(tooltipRect, new GUIContent());
            EditorGUI.HelpBox(tooltipRect, GUI.tooltip, MessageType.Info);
            // Repaints while a tooltip is shown so the box follows the pointer.
            Repaint();
        }
        // Cleared so a tooltip from this pass does not carry into the next once the pointer leaves
        // the row.
        GUI.tooltip = string.Empty;
        GUILayout.Space(5f);
        // Faded footer: the label at 40% alpha and the button at 70%, with full white restored
        // afterwards.
        GUI.color = new Color(1f, 1f, 1f, 0.4f);
        GUILayout.BeginHorizontal();
        GUILayout.FlexibleSpace();
        GUILayout.Label("Created by");
        GUI.color = new Color(1f, 1f, 1f, 0.7f);
        if (GUILayout.Button("Inspector++", new GUILayoutOption[] {
            GUILayout.Width(85f),
            GUILayout.Height(15f)
        })) {
            // Opens a web page in the system browser.
            Application.OpenURL("http://forum.unity3d.com/threads/136727-Inspector-Meh-to-WOW-inspectors");
        }
        GUILayout.EndHorizontal();
        GUI.color = new Color(1f, 1f, 1f, 1f);
        // Writes clamped values and user edits back to all selected objects, recording an undo
        // step.
        so.ApplyModifiedProperties();
    }
}
