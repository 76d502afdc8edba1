using UnityEngine;
using UnityEditor;

/// <summary>
/// Inspector for WindowAutoYaw; with CanEditMultipleObjects every edit is written to all selected
/// objects through one SerializedObject.
/// </summary>
[CustomEditor(typeof(WindowAutoYaw))]
[CanEditMultipleObjects]
public class WindowAutoYawInspectorPlus : Editor
{
    SerializedObject so;
    SerializedProperty[] properties;
    string name;
    int count;

    void OnEnable()
    {
        this.so = serializedObject;
        // Must equal the number of FindProperty calls in RefreshVars, or indexing properties there
        // throws.
        this.count = 3;
        this.properties = new SerializedProperty[this.count];
    }

    void ProgressBar(float value, string label)
    {
        GUILayout.Space(3);
        Rect rect = GUILayoutUtility.GetRect(18, 18);
        EditorGUI.ProgressBar(rect, value, label);
        GUILayout.Space(3);
    }

    void PropertyField(SerializedProperty sp, string name)
    {
        if (sp.hasChildren)
        {
            while (true)
            {
                // Stops once iteration leaves the subtree of the named property; "name." is
                // matched so a sibling such as "nameX" is not taken as a child.
                if (sp.propertyPath != name && !sp.propertyPath.StartsWith(name + "."))
                {
                    break;
                }
                EditorGUI.indentLevel = sp.depth;
                bool value = EditorGUILayout.PropertyField(sp);
                // Passing the expanded state means children are visited only when the foldout is
                // open.
                if (!sp.NextVisible(value))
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

    void ArrayGUI(SerializedProperty sp, string name)
    {
        EditorGUIUtility.LookLikeControls(120, 40);
        GUILayout.Space(4);
        EditorGUILayout.BeginVertical("box");
        int num = 0;
        int deleteProperty = -1;
        // sp keeps advancing through the children, so this copy stays fixed on the array itself
        // for resizing, moving and deleting.
        SerializedProperty sp2 = sp.Copy();
        SerializedProperty sp3 = null;
        bool flag = true;
        while (true)
        {
            if (sp.propertyPath != name && !sp.propertyPath.StartsWith(name + "."))
            {
                break;
            }
            EditorGUI.indentLevel = sp.depth;
            bool flag2;
            // Depth 1 inside an array is first the size field and then each element; flag is true
            // only until the size row has been drawn.
            if (sp.depth == 1 && !flag)
            {
                EditorGUILayout.BeginHorizontal(new GUILayoutOption[0]);
                if (GUILayout.Button("-", new GUILayoutOption[]
                {
                    GUILayout.Width(24f)
                }))
                {
                    // Deletion is deferred until after the loop, because removing an element
                    // mid-iteration would shift the properties still being visited.
                    deleteProperty = num;
                }
                flag2 = EditorGUILayout.PropertyField(sp);
                GUI.enabled = (num > 0);
                if (GUILayout.Button("U", new GUILayoutOption[]
                {
                    GUILayout.Width(24f),
                    GUILayout.Height(18f)
                }))
                {
                    // Swaps this element with the one above; the button is disabled for the first
                    // element, so num - 1 is never negative.
                    sp2.MoveArrayElement(num - 1, num);
                }
                GUI.enabled = (num < sp2.arraySize - 1);
                if (GUILayout.Button("D", new GUILayoutOption[]
                {
                    GUILayout.Width(24f),
                    GUILayout.Height(18f)
                }))
                {
                    sp2.MoveArrayElement(num + 1, num);
                }
                num++;
                GUI.enabled = true;
                EditorGUILayout.EndHorizontal();
            }
            else if (sp.depth == 1)
            {
                flag = false;
                sp3 = sp.Copy();
                EditorGUILayout.BeginHorizontal(new GUILayoutOption[0]);
                if (!sp3.hasMultipleDifferentValues && GUILayout.Button("+", new GUILayoutOption[]
                {
                    GUILayout.Width(24f)
                }))
                {
                    // Growing the array duplicates the last element; this is hidden when the
                    // selected objects have different sizes.
                    sp2.arraySize++;
                }
                flag2 = EditorGUILayout.PropertyField(sp);
                EditorGUILayout.EndHorizontal();
            }
            else
            {
                flag2 = EditorGUILayout.PropertyField(sp);
            }
            if (!sp.NextVisible(flag2))
            {
                break;
            }
        }
        // Rewinds the iterator, because the caller's property was walked past its own subtree.
        sp.Reset();
        if (deleteProperty != -1)
        {
            sp2.DeleteArrayElementAtIndex(deleteProperty);
        }
        // sp3 is set only when a size row was reached; an array with no visible children leaves it
        // null.
        if (sp2.isExpanded && !sp3.hasMultipleDifferentValues)
        {
            EditorGUILayout.BeginHorizontal(new GUILayoutOption[0]);
            if (GUILayout.Button("+", new GUILayoutOption[]
            {
                GUILayout.Width(24f)
            }))
            {
                sp2.arraySize++;
            }
            GUI.enabled = false;
            // Shows the last element read-only beside the "+" button, labelled with the array
            // size, so the value a new element would copy is visible.
            EditorGUILayout.PropertyField(sp2.GetArrayElementAtIndex(sp2.arraySize - 1), new GUIContent(string.Empty + sp2.arraySize), new GUILayoutOption[0]);
            GUI.enabled = true;
            EditorGUILayout.EndHorizontal();
        }
        EditorGUI.indentLevel = 0;
        EditorGUILayout.EndVertical();
        EditorGUIUtility.LookLikeControls(170f, 80f);
    }

    void RefreshVars()
    {
        // A null result means the target has no serialized field of that name, and its row is
        // skipped below.
        this.properties[0] = this.so.FindProperty("updateOrder");
        this.properties[1] = this.so.FindProperty("uiCamera");
        this.properties[2] = this.so.FindProperty("yawAmount");
    }

    void Vector2Field(SerializedProperty sp)
    {
        // Wrapping in BeginProperty keeps prefab-override and mixed-value handling for the custom
        // control.
        EditorGUI.BeginProperty(GUILayoutUtility.GetLastRect(), new GUIContent(), sp);
        EditorGUI.BeginChangeCheck();
        Vector2 vector = EditorGUILayout.Vector2Field(sp.name, sp.vector2Value, new GUILayoutOption[0]);
        if (EditorGUI.EndChangeCheck())
        {
            sp.vector2Value = vector;
        }
        EditorGUI.EndProperty();
    }

    void QuaternionField(SerializedProperty sp)
    {
        EditorGUI.BeginProperty(GUILayoutUtility.GetLastRect(), new GUIContent(), sp);
        EditorGUI.BeginChangeCheck();
        SerializedProperty serializedProperty = sp.FindPropertyRelative("x");
        SerializedProperty serializedProperty2 = sp.FindPropertyRelative("y");
        SerializedProperty serializedProperty3 = sp.FindPropertyRelative("z");
        SerializedProperty serializedProperty4 = sp.FindPropertyRelative("w");
        Quaternion localRotation = new Quaternion(serializedProperty.floatValue, serializedProperty2.floatValue, serializedProperty3.floatValue, serializedProperty4.floatValue);
        // Edits are shown as Euler angles; on write-back Quaternion.Euler may give different
        // angles than typed, for example 190 can read back as -170.
        Vector3 vector = EditorGUILayout.Vector3Field(this.name, localRotation.eulerAngles, new GUILayoutOption[0]);
        if (EditorGUI.EndChangeCheck())
        {
            Quaternion quaternion = Quaternion.Euler(vector);
            serializedProperty.floatValue = quaternion.x;
            serializedProperty2.floatValue = quaternion.y;
            serializedProperty3.floatValue = quaternion.z;
            serializedProperty4.floatValue = quaternion.w;
        }
        EditorGUI.EndProperty();
    }

    public override void OnInspectorGUI()
    {
        // Pulls the latest target values first, so drawing and the clamp below see the current
        // state.
        this.so.Update();
        // Looked up on every repaint, since SerializedProperty handles are iterators and ArrayGUI
        // or PropertyField can advance them.
        this.RefreshVars();
        EditorGUIUtility.LookLikeControls(135f, 50f);
        SerializedProperty sp = this.properties[0];
        if (sp != null)
        {
            this.name = "updateOrder";
            // Clamps on every repaint, so a negative value entered or loaded becomes 0; for
            // example -3 is saved as 0.
            if (!sp.hasMultipleDifferentValues) sp.intValue = Mathf.Max(0, sp.intValue);
            EditorGUILayout.PropertyField(sp, new GUILayoutOption[0]);
        }
        sp = this.properties[1];
        if (sp != null)
        {
            this.name = "uiCamera";
            this.PropertyField(sp, this.name);
        }
        sp = this.properties[2];
        if (sp != null)
        {
            this.name = "yawAmount";
            // The slider limits only this control; a value set outside 0 to 60 elsewhere is left
            // as is until the slider is dragged.
            EditorGUILayout.Slider(sp, 0f, 60f, new GUILayoutOption[0]);
        }
        GUILayout.Space(5f);
        // Alpha is reset to 1 afterwards, because GUI.color persists for every later control.
        GUI.color = new Color(1f, 1f, 1f, 0.4f);
        GUILayout.BeginHorizontal(new GUILayoutOption[0]);
        GUILayout.FlexibleSpace();
        GUILayout.Label("Created by", new GUILayoutOption[0]);
        GUI.color = new Color(1f, 1f, 1f, 0.7f);
        if (GUILayout.Button("Inspector++", new GUILayoutOption[]
        {
            GUILayout.Width(85f),
            GUILayout.Height(15f)
        }))
        {
            Application.OpenURL("http://forum.unity3d.com/threads/136727-Inspector-Meh-to-WOW-inspectors");
        }
        GUILayout.EndHorizontal();
        GUI.color = new Color(1f, 1f, 1f, 1f);
        // Without this call nothing edited in the inspector reaches the objects or the undo
        // history.
        this.so.ApplyModifiedProperties();
    }
}
