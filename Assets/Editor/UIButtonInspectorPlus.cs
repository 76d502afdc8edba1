using UnityEngine;
using UnityEditor;
/// <summary>
///	Inspector Editor Plus for UIButton
///
/// @project  Inspector++
///
///	@description
/// 			Extended Inspector user interface
///				This script extends your UIButton inspector
/// </summary>
[CustomEditor(typeof(UIButton))]
[CanEditMultipleObjects]
public class UIButtonInspectorPlus : Editor
{
	#region VARIABLES
	/// \cond
	
	/// SERIALIZED OBJECT
	SerializedObject so;
	
	/// SERIALIZED PROPERTY
	SerializedProperty[] properties;
	
	/// STRING
	string name;
	
	/// INTEGER
	int count;
	
	/// \endcond
	#endregion
	#region UNITY FUNCTIONS
	void OnEnable()
	{
		/// Setting for SerializedObject
		so = serializedObject;
		// Must match the eight slots filled in RefreshVars; adding fields needs this raised.
		count = 8; 
		properties = new SerializedProperty[count];
	}
	#endregion
	#region CUSTOM FUNCTIONS
	protected void ProgressBar ( float value, string label )
    {
        // Get a rect in the correct size that we can manipulate
        GUILayout.Space(3f);
        Rect rect = GUILayoutUtility.GetRect (18, 18);

        // Show the progress bar
        EditorGUI.ProgressBar( rect, value, label );
        GUILayout.Space(3);
    }

    protected void PropertyField(SerializedProperty sp, string name)
	{
	    // loop over every field on the object
	    if (sp.hasChildren)
	    {
            // Includes the field itself and paths under it, such as "pressed.g"; the dot prevents
            // matching a sibling that merely starts with the same name.
            while (sp.propertyPath == name || sp.propertyPath.StartsWith(name + "."))
	        {
                // select indent level to nested string display
	            EditorGUI.indentLevel = sp.depth;
	            // Children are visited only when the field is expanded, following the returned
	            // flag.
	            bool enterChildren = EditorGUILayout.PropertyField(sp);

                // continue drawing properties while both conditions are true
	            if (!sp.NextVisible(enterChildren)) break;
	        }
	    }
	    else
	    {
	        EditorGUILayout.PropertyField(sp);
	    }
	}

    protected void ArrayGUI(SerializedProperty sp, string name)
    {
        // set layout
        EditorGUIUtility.LookLikeControls (120, 40);
        
        // offset
		GUILayout.Space (4);

        // embed array into a box
		EditorGUILayout.BeginVertical ("box");


        // array indices control (add / remove / move)
        int arrayIndex = 0;
        int deleteIndex = -1;

        // A fixed copy of the array root, because sp is moved along by NextVisible.
        SerializedProperty array = sp.Copy();
        SerializedProperty size = null;
        // The first depth-1 property is the size row; later depth-1 properties are drawn as
        // elements with remove and move buttons.
        bool first = true;


        // loop over every entry in array
        while (sp.propertyPath == name || sp.propertyPath.StartsWith(name + "."))
        {
            EditorGUI.indentLevel = sp.depth;
            bool enterChildren;

            // left align property
            if ((sp.depth == 1) && (!first))
            {
                EditorGUILayout.BeginHorizontal();

                // remove entry button
                if (GUILayout.Button("-", GUILayout.Width(24)))
                    deleteIndex = arrayIndex;

                // display field
                enterChildren = EditorGUILayout.PropertyField(sp);

                // Prevents moving the first element up to index -1.
                GUI.enabled = arrayIndex > 0;

                // move element up button
                if (GUILayout.Button("U", GUILayout.Width(24), GUILayout.Height(18)))
                    array.MoveArrayElement(arrayIndex - 1, arrayIndex);

                // Prevents moving the last element down past the end of the array.
                GUI.enabled = arrayIndex < array.arraySize - 1;

                // move element down button
                if (GUILayout.Button("D", GUILayout.Width(24), GUILayout.Height(18)))
                    array.MoveArrayElement(arrayIndex + 1, arrayIndex);


                arrayIndex++;
                
                GUI.enabled = true;
                EditorGUILayout.EndHorizontal();
            }
            // find size of array
            else if (sp.depth == 1)
            {
                first = false;
                size = sp.Copy();

                EditorGUILayout.BeginHorizontal();

                // array - add entry button
                if (!size.hasMultipleDifferentValues && GUILayout.Button("+", GUILayout.Width(24)))
                {
                    array.arraySize += 1;
                }
				
                // display size of array next to add entry
                enterChildren = EditorGUILayout.PropertyField(sp);

                EditorGUILayout.EndHorizontal();
            }
            else
            {
                // display property
                enterChildren = EditorGUILayout.PropertyField(sp);
            }

            if (!sp.NextVisible(enterChildren)) break;
        }



        sp.Reset();


        // finalize remove element
        if (deleteIndex != -1)
            array.DeleteArrayElementAtIndex(deleteIndex);

        // leaving gui: if array is expanded and has element as well as add entry button
		if (array.isExpanded && !size.hasMultipleDifferentValues)
        {
            EditorGUILayout.BeginHorizontal();

            // array - add entry button
            if (GUILayout.Button("+", GUILayout.Width(24)))
            {
                array.arraySize += 1;
            }
			
            GUI.enabled = false;
        	
            // display size of array
            EditorGUILayout.PropertyField(
                array.GetArrayElementAtIndex(
                    array.arraySize -1),
                new GUIContent (string.Empty + array.arraySize), new GUILayoutOption[0]);

            GUI.enabled = true;
			
            EditorGUILayout.EndHorizontal();
        }


        // end GUI
        EditorGUI.indentLevel = 0;
        EditorGUILayout.EndVertical();


        // raster EditorGUIUtility
        EditorGUIUtility.LookLikeControls (170, 80);
    }
	/// <summary>
	/// Called every inspector pass after so.Update; a field the target lacks gives null and its row
	/// is not drawn.
	/// </summary>
	void RefreshVars ()
	{
		// setting shortcut for input SerializedProperty
		properties[0] = so.FindProperty ("tweenTarget");
		properties[1] = so.FindProperty ("hover");
		properties[2] = so.FindProperty ("pressed");
		properties[3] = so.FindProperty ("duration");
		properties[4] = so.FindProperty ("mColor");
		properties[5] = so.FindProperty ("mInitDone");
		properties[6] = so.FindProperty ("mStarted");
		properties[7] = so.FindProperty ("mHighlighted");
	}
	void Vector2Field (SerializedProperty sp)
	{
		EditorGUI.BeginProperty(GUILayoutUtility.GetLastRect(), new GUIContent(), sp);
		EditorGUI.BeginChangeCheck();
		
		Vector2 value = EditorGUILayout.Vector2Field(sp.name, sp.vector2Value);
		
		if(EditorGUI.EndChangeCheck())
			sp.vector2Value = value;
		
		EditorGUI.EndProperty();
	}
	void QuaternionField (SerializedProperty sp)
	{
		EditorGUI.BeginProperty(GUILayoutUtility.GetLastRect(), new GUIContent(), sp);
		EditorGUI.BeginChangeCheck();
		
		SerializedProperty xProp = sp.FindPropertyRelative("x");
		SerializedProperty yProp = sp.FindPropertyRelative("y");
		SerializedProperty zProp = sp.FindPropertyRelative("z");
		SerializedProperty wProp = sp.FindPropertyRelative("w");
		
		Quaternion value = new Quaternion(xProp.floatValue, yProp.floatValue, zProp.floatValue, wProp.floatValue);

		// The label comes from the name field, which holds whatever OnInspectorGUI set last.
		Vector3 angle = EditorGUILayout.Vector3Field(name, value.eulerAngles);

		if(EditorGUI.EndChangeCheck())
		{
			// Stores the quaternion rebuilt from the edited angles, so all four components change
			// together.
			Quaternion standard = Quaternion.Euler(angle);
			xProp.floatValue = standard.x;
			yProp.floatValue = standard.y;
			zProp.floatValue = standard.z;
			wProp.floatValue = standard.w;
		}
		
		EditorGUI.EndProperty();
	}
	#endregion

	#region INSPECTOR GUI
	/// Customizing Inspector
	public override void OnInspectorGUI ()
	{
		// update game parameters
		so.Update ();

		// refresh SerializedProperty handle's values
		RefreshVars ();

		// setting the editor layout
		EditorGUIUtility.LookLikeControls (135, 50);
		
		
		// default inspector functionality
		SerializedProperty prop = properties[0];
		if (prop != null) {
			name = "tweenTarget";
			PropertyField (prop, name);
		}

		prop = properties[1];
		if (prop != null) {
			name = "hover";
			PropertyField (prop, name);
		}

		prop = properties[2];
		if (prop != null) {
			name = "pressed";
			PropertyField (prop, name);
		}
		
		prop = properties[3];
		if (prop != null) {
			name = "duration";
			// This panel allows durations from 0 to 2 seconds, wider than the colour button panel.
			EditorGUILayout.Slider (prop, 0f, 2f);
		}
		
		prop = properties[4];
		if (prop != null) {
			name = "mColor";
			PropertyField (prop, name);
		}

		prop = properties[5];
		if (prop != null) {
			name = "mInitDone";
			PropertyField (prop, name);
		}

		prop = properties[6];
		if (prop != null) {
			name = "mStarted";
			PropertyField (prop, name);
		}

		prop = properties[7];
		if (prop != null) {
			name = "mHighlighted";
			PropertyField (prop, name);
		}
		
		
		
		// custom Inspector++ link
		GUILayout.Space (5);
		// Faded tint for the credit text; set back to opaque white below so later controls are
		// unaffected.
		GUI.color = new Color(1.0f, 1.0f, 1.0f, 0.4f);
		GUILayout.BeginHorizontal();
		GUILayout.FlexibleSpace();
		GUILayout.Label("Created by");
		GUI.color = new Color(1.0f, 1.0f, 1.0f, 0.7f);
		if(GUILayout.Button("Inspector++", GUILayout.Width(85), GUILayout.Height(15))) {Application.OpenURL("http://forum.unity3d.com/threads/136727-Inspector-Meh-to-WOW-inspectors");}
		GUILayout.EndHorizontal();
		GUI.color = new Color(1.0f, 1.0f, 1.0f, 1.0f);
		
				
		
		// applying changes to serializedobject
		so.ApplyModifiedProperties ();
	}
	#endregion
}
