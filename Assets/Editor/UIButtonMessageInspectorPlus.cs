/*
 * Draws a custom inspector for UIButtonMessage components, with editing of several selected
 * objects at once allowed. OnEnable caches the serialized object and creates a four-slot property
 * array. Each repaint then refreshes the serialized values, looks up the target, functionName,
 * trigger and includeChildren fields through RefreshVars, and draws whichever exist through
 * PropertyField. It ends with a dimmed credits row and applies the edits. The array and the name
 * field are shared state that RefreshVars, PropertyField and OnInspectorGUI read and write in that
 * order.
 */
using UnityEngine;
using UnityEditor;

[CanEditMultipleObjects]
[CustomEditor(typeof(UIButtonMessage))]
public class UIButtonMessageInspectorPlus : Editor
{
    /// <summary>
    /// Assigned in OnEnable from serializedObject; every draw is wrapped by its Update and
    /// ApplyModifiedProperties calls.
    /// </summary>
    SerializedObject so;
    /// <summary>
    /// Index order matches both RefreshVars and the draw blocks in OnInspectorGUI; an entry is null
    /// when the lookup finds no such field.
    /// </summary>
    SerializedProperty[] properties;

    /// <summary>
    /// Path of the property currently being drawn, set just before each PropertyField call.
    /// </summary>
    string   name  ;
    /// <summary>
    /// Four entries, one per field looked up in RefreshVars.
    /// </summary>
    int   count ;

    /// <summary>
    /// Runs before the first OnInspectorGUI, so the array exists when RefreshVars writes into it.
    /// </summary>
    void OnEnable()
    {
        so = serializedObject;

        count      = 4 ;
        properties = new SerializedProperty[ count ];
    }

    void ProgressBar(float value, string label) {
        GUILayout.Space(3f);

        var rect = GUILayoutUtility.GetRect(18, 18);
        EditorGUI.ProgressBar(rect, value, label);

        GUILayout.Space(3f);
    } 

    /// <summary>
    /// Draws sp, and for a property with children walks on through the following visible properties
    /// until a path falls outside sp's subtree or no property remains. The walk moves sp forward in
    /// place.
    /// </summary>
    void PropertyField(SerializedProperty sp, string name)
    {
        if (sp.hasChildren)
        {
            while (true)
            {
                // The path must equal name or begin with name followed by a dot, so "target.a"
                // counts as a child of "target" while a following "targetExtra" stops the loop.
                if (sp.propertyPath != name && !sp.propertyPath.StartsWith(name + ".")) break;
                EditorGUI.indentLevel = sp.depth;
                // The returned flag reports an open foldout, and NextVisible only descends into
                // children when that flag is true.
                bool expanded = EditorGUILayout.PropertyField(sp);
                if (!sp.NextVisible(expanded)) break;
            }
        }
        else
        {
            // A property with no children needs only a single draw call.
            EditorGUILayout.PropertyField(sp);
        }
    }

    private void ArrayGUI(SerializedProperty sp, string name)
    {
        EditorGUIUtility.LookLikeControls(120f, 40f);
        GUILayout.Space(4);
        EditorGUILayout.BeginVertical("box");
      
        

        int index = 0;
        int deleteSelection = -1;
        SerializedProperty arrayProperty = sp.Copy();
        SerializedProperty size=null;
        bool isFirst = true;
        while (true)
        {
            if (sp.propertyPath != name && !sp.propertyPath.StartsWith(name + ".")) break;

            EditorGUI.indentLevel = sp.depth;
            bool expanded;
            if (sp.depth == 1 && !isFirst)
            {
                EditorGUILayout.BeginHorizontal();
                if (GUILayout.Button("-", GUILayout.Width(24f)))
                {
                    deleteSelection = index;
                }
                expanded = EditorGUILayout.PropertyField(sp);
                GUI.enabled = index > 0;
                if (GUILayout.Button("U", GUILayout.Width(24f),GUILayout.Height(18f)))
                {
                    arrayProperty.MoveArrayElement(index - 1, index);
                }
                GUI.enabled = index < (arrayProperty.arraySize - 1);
                if (GUILayout.Button("D", GUILayout.Width(24f),GUILayout.Height(18f)))
                {
                    arrayProperty.MoveArrayElement(index + 1, index);
                }
                index++;
                GUI.enabled = true;
                EditorGUILayout.EndHorizontal();

            }
            else if (sp.depth == 1)
            {
                isFirst = false;
                size = sp.Copy();
                EditorGUILayout.BeginHorizontal();
                if (!size.hasMultipleDifferentValues && GUILayout.Button("+", GUILayout.Width(24f)))
                {
                    arrayProperty.arraySize++;
                }
                expanded = EditorGUILayout.PropertyField(sp);
                EditorGUILayout.EndHorizontal();
            }
            else
            {
                expanded = EditorGUILayout.PropertyField(sp);
            }
            if (!sp.NextVisible(expanded)) break;
        }
        sp.Reset();
        if (deleteSelection != -1)
        {
            arrayProperty.DeleteArrayElementAtIndex(deleteSelection);
        }
        if (arrayProperty.isExpanded)
        {
            if (!size.hasMultipleDifferentValues)
            {
                EditorGUILayout.BeginHorizontal();
                if (GUILayout.Button("+", GUILayout.Width(24f)))
                {
                    arrayProperty.arraySize++;
                }
                GUI.enabled = false;
                EditorGUILayout.PropertyField(arrayProperty.GetArrayElementAtIndex(arrayProperty.arraySize - 1),
                                              new GUIContent("" + arrayProperty.arraySize));
                GUI.enabled = true;
                EditorGUILayout.EndHorizontal();
            }
        }
        EditorGUI.indentLevel = 0;
        EditorGUILayout.EndVertical();
        EditorGUIUtility.LookLikeControls(170f, 80f);
    } 
	
	/// <summary>
	/// FindProperty yields null for an unknown field name, which OnInspectorGUI's null checks skip.
	/// This is repeated on every repaint, so each draw starts from fresh iterators rather than the
	/// ones PropertyField moved forward.
	/// </summary>
	void RefreshVars()
	{
		properties[ 0 ] = so.FindProperty ("target");		
		properties[ 1 ] = so.FindProperty ("functionName");		
		properties[ 2 ] = so.FindProperty ("trigger");		
		properties[ 3 ] = so.FindProperty ("includeChildren");		
   
	} 

    private void Vector2Field(SerializedProperty sp)
    {
        EditorGUI.BeginProperty(GUILayoutUtility.GetLastRect(), new GUIContent(), sp);
        EditorGUI.BeginChangeCheck();
        Vector2 val = EditorGUILayout.Vector2Field(sp.name,sp.vector2Value);
        if (EditorGUI.EndChangeCheck())
        {
            sp.vector2Value = val;
        }
        EditorGUI.EndProperty();
    }

    private void QuaternionField(SerializedProperty sp)
    {
        EditorGUI.BeginProperty(GUILayoutUtility.GetLastRect(), new GUIContent(), sp);
        EditorGUI.BeginChangeCheck();

        SerializedProperty xp = sp.FindPropertyRelative("x");
        SerializedProperty yp = sp.FindPropertyRelative("y");
        SerializedProperty zp = sp.FindPropertyRelative("z");
        SerializedProperty wp = sp.FindPropertyRelative("w");

        Quaternion q = new Quaternion(xp.floatValue, yp.floatValue, zp.floatValue, wp.floatValue);
        Vector3 val = EditorGUILayout.Vector3Field(name, q.eulerAngles);
        if (EditorGUI.EndChangeCheck())
        {
            Quaternion q1 = Quaternion.Euler(val);
            xp.floatValue = q1.x;
            yp.floatValue = q1.y;
            zp.floatValue = q1.z;
            wp.floatValue = q1.w;
        }
        EditorGUI.EndProperty();
    }

    /// <summary>
    /// Values are pulled from the selected objects by Update before drawing, and pushed back by
    /// ApplyModifiedProperties after drawing, so the controls must be drawn between these two
    /// calls.
    /// </summary>
    public override void OnInspectorGUI()
    {

        so.Update() ;

        RefreshVars() ;

        // Sets label and field widths of 135 and 50 for the controls that follow.
        EditorGUIUtility.LookLikeControls(135f, 50f);


				 
		// name must match the string RefreshVars looked up, or PropertyField's path test fails on
		// the first property and only that one is drawn.
		if (properties[0] != null)
		{
			name = "target";
			PropertyField(properties[0], name);
			
		}				 
				 
		if (properties[1] != null)
		{
			name = "functionName";
			PropertyField(properties[1], name);
			
		}				 
				 
		if (properties[2] != null)
		{
			name = "trigger";
			PropertyField(properties[2], name);
			
		}				 
				 
		if (properties[3] != null)
		{
			name = "includeChildren";
			PropertyField(properties[3], name);
			
		}

        // Draws a right-aligned credits label at 40 percent alpha and a button at 70 percent
        // alpha; the button opens a web page.
        GUILayout.Space(5f);
        GUI.color = new Color(1f, 1f, 1f, 0.4f);
        GUILayout.BeginHorizontal();
        GUILayout.FlexibleSpace();
        GUILayout.Label("Created by");
        GUI.color = new Color(1f, 1f, 1f, 0.7f);
        if (GUILayout.Button("Inspector++", GUILayout.Width(85.0f), GUILayout.Height(15.0f)))
        {
            Application.OpenURL("http://forum.unity3d.com/threads/136727-Inspector-Meh-to-WOW-inspectors");
        }
        // Resets the tint to opaque white for any controls drawn afterwards.
        GUI.color = new Color(1f, 1f, 1f, 1f);
        GUILayout.EndHorizontal();

        so.ApplyModifiedProperties() ;
    }

}
