/*
 * Draws a custom inspector for UIButtonColor components that also works when several are selected.
 * OnEnable caches the serialized object and sizes an eight-slot property array. Each
 * OnInspectorGUI pass first updates the serialized object, then refills those slots by field name
 * through RefreshVars and draws each field that exists, and finally applies the edits. The first
 * four fields each get a row with an info icon and a hover tooltip, all sharing one tooltipRect
 * that is placed near the mouse; the pending tooltip is painted after the last field. The helper
 * drawers for nested properties and arrays walk a SerializedProperty forward by its path until it
 * leaves the named subtree.
 */
using UnityEngine;
using UnityEditor;
/// <summary>
///	Inspector Editor Plus for UIButtonColor
///
/// @project  Inspector++
///
///	@description
/// 			Extended Inspector user interface
///				This script extends your UIButtonColor inspector
/// </summary>
[CustomEditor(typeof(UIButtonColor))]
[CanEditMultipleObjects]
public class UIButtonColorInspectorPlus : Editor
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


	// tooltip area
	Rect tooltipRect = new Rect();
	
	/// \endcond
	#endregion
	#region UNITY FUNCTIONS
	void OnEnable()
	{
		/// Setting for SerializedObject
		so = serializedObject;
		// count fixes the length of properties, and RefreshVars writes indices 0 to 7, so a value
		// below 8 makes that method throw.
		count = 8; 
		// The slots are only allocated here; they are filled anew on every GUI pass.
		properties = new SerializedProperty[count];
	}
	#endregion
	#region CUSTOM FUNCTIONS
	/// <summary>
	/// Takes an 18 by 18 minimum layout rect with 3 pixels of padding above and below, and draws a
	/// bar filled to value with label on it.
	/// </summary>
	protected void ProgressBar ( float value, string label )
    {
        // Get a rect in the correct size that we can manipulate
        GUILayout.Space(3f);
        Rect rect = GUILayoutUtility.GetRect (18, 18);

        // Show the progress bar
        EditorGUI.ProgressBar( rect, value, label );
        GUILayout.Space(3);
    }

    /// <summary>
    /// Draws sp and, for a compound property, every visible descendant by advancing sp itself, so
    /// sp ends up past the subtree and cannot be reused; RefreshVars fetches fresh handles each
    /// pass for this reason.
    /// </summary>
    protected void PropertyField(SerializedProperty sp, string name)
	{
	    // loop over every field on the object
	    if (sp.hasChildren)
	    {
            // The path test bounds the walk to one field: with name "hover", both "hover" and
            // "hover.r" match, while a sibling such as "hoverB" fails because of the required dot.
            while (sp.propertyPath == name || sp.propertyPath.StartsWith(name + "."))
	        {
                // select indent level to nested string display
	            EditorGUI.indentLevel = sp.depth;
	            // PropertyField returns true only for an expanded foldout, so NextVisible descends
	            // only into children the user has opened.
	            bool enterChildren = EditorGUILayout.PropertyField(sp);

                // continue drawing properties while both conditions are true
	            if (!sp.NextVisible(enterChildren)) break;
	        }
	    }
	    else
	    {
	        // A leaf property is drawn once, and sp is not advanced.
	        EditorGUILayout.PropertyField(sp);
	    }
	}

    /// <summary>
    /// Expects sp positioned on a top-level array named name and walks its visible children. The
    /// first depth-1 child is the size entry, which gets a plus button; each later depth-1 child is
    /// an element row with minus, U and D buttons. A delete is deferred until the walk ends.
    /// </summary>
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
        // -1 means that no minus button was clicked in this pass.
        int deleteIndex = -1;

        // array stays on the array property while sp is advanced by the loop, so resize, move and
        // delete all go through this copy.
        SerializedProperty array = sp.Copy();
        SerializedProperty size = null;
        // Stays true until the first depth-1 child is seen; that child is the size field, which
        // comes before the elements.
        bool first = true;


        // loop over every entry in array
        while (sp.propertyPath == name || sp.propertyPath.StartsWith(name + "."))
        {
            // Indentation follows the nesting depth of each property.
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

                // The up button is disabled for element 0, since its move uses index arrayIndex -
                // 1.
                GUI.enabled = arrayIndex > 0;

                // move element up button
                if (GUILayout.Button("U", GUILayout.Width(24), GUILayout.Height(18)))
                    array.MoveArrayElement(arrayIndex - 1, arrayIndex);

                // The down button is disabled for the last element: with arraySize 3, index 2
                // gives 2 < 2, which is false.
                GUI.enabled = arrayIndex < array.arraySize - 1;

                // move element down button
                if (GUILayout.Button("D", GUILayout.Width(24), GUILayout.Height(18)))
                    array.MoveArrayElement(arrayIndex + 1, arrayIndex);


                // Advanced only in element rows, so the size row never shifts element indices.
                arrayIndex++;
                
                // Re-enables the GUI so that the next controls are not greyed out.
                GUI.enabled = true;
                EditorGUILayout.EndHorizontal();
            }
            // find size of array
            else if (sp.depth == 1)
            {
                first = false;
                // hasMultipleDifferentValues on this copy is true when the selected objects hold
                // arrays of different lengths, and the plus button is hidden then.
                size = sp.Copy();

                EditorGUILayout.BeginHorizontal();

                // array - add entry button
                if (!size.hasMultipleDifferentValues && GUILayout.Button("+", GUILayout.Width(24)))
                {
                    // Raising arraySize appends one element at the end.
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

            // NextVisible returns false at the end of the object, which ends the walk even while
            // the path test still holds.
            if (!sp.NextVisible(enterChildren)) break;
        }



        sp.Reset();


        // finalize remove element
        if (deleteIndex != -1)
            array.DeleteArrayElementAtIndex(deleteIndex);

        // leaving gui: if array is expanded and has element as well as add entry button
		if (array.isExpanded && !size.hasMultipleDifferentValues)
        {
            // A trailing row gives a second plus button next to a read-only view of the last
            // element, labelled with the element count.
            EditorGUILayout.BeginHorizontal();

            // array - add entry button
            if (GUILayout.Button("+", GUILayout.Width(24)))
            {
                array.arraySize += 1;
            }
			
            // Disabled so that the last element is shown here but cannot be edited.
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
        // Closes the "box" group that was opened at the start; each Begin call must be paired with
        // its End.
        EditorGUILayout.EndVertical();


        // raster EditorGUIUtility
        EditorGUIUtility.LookLikeControls (170, 80);
    }
	/// <summary>
	/// FindProperty returns null for a field name the object lacks, and OnInspectorGUI skips null
	/// slots, so a missing field simply isn't drawn. The index of each slot decides which drawing
	/// block handles that field.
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
		// BeginProperty over the last layout rect gives the field its prefab-override marking and
		// its context menu.
		EditorGUI.BeginProperty(GUILayoutUtility.GetLastRect(), new GUIContent(), sp);
		EditorGUI.BeginChangeCheck();
		
		// The edited vector is written back only when EndChangeCheck reports a user change, so an
		// unchanged multi-selection keeps its values.
		Vector2 value = EditorGUILayout.Vector2Field(sp.name, sp.vector2Value);
		
		if(EditorGUI.EndChangeCheck())
			sp.vector2Value = value;
		
		EditorGUI.EndProperty();
	}
	void QuaternionField (SerializedProperty sp)
	{
		EditorGUI.BeginProperty(GUILayoutUtility.GetLastRect(), new GUIContent(), sp);
		EditorGUI.BeginChangeCheck();
		
		// The four components are read as floats because the quaternion is edited through its
		// child properties.
		SerializedProperty xProp = sp.FindPropertyRelative("x");
		SerializedProperty yProp = sp.FindPropertyRelative("y");
		SerializedProperty zProp = sp.FindPropertyRelative("z");
		SerializedProperty wProp = sp.FindPropertyRelative("w");
		
		Quaternion value = new Quaternion(xProp.floatValue, yProp.floatValue, zProp.floatValue, wProp.floatValue);

		// Edits appear as Euler angles in degrees; after a change the stored components are the
		// ones Quaternion.Euler returns for the entered angles.
		Vector3 angle = EditorGUILayout.Vector3Field(name, value.eulerAngles);

		if(EditorGUI.EndChangeCheck())
		{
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


		// starting in a horizontal layout
		GUILayout.BeginHorizontal ();

		// handing out some more space
		GUIStyle st = new GUIStyle();
		// A fixed 22 by 22 rect holds the icon at the start of the row.
		st.fixedWidth = 22;
		st.fixedHeight = 22;
		// A HelpBox with an empty message draws only the info icon.
		EditorGUI.HelpBox(GUILayoutUtility.GetRect(new GUIContent(), st), string.Empty, MessageType.Info);


		// default inspector functionality
		SerializedProperty prop = properties[0];
		if (prop != null) {
			name = "tweenTarget";
			PropertyField (prop, name);
			// The row must be closed before GetLastRect, so that r spans the icon and the field
			// together.
			GUILayout.EndHorizontal ();
			Rect r = GUILayoutUtility.GetLastRect();
			// An empty-text label over the row registers the tooltip; Unity sets GUI.tooltip when
			// the mouse is over r.
			GUI.Label(r, new GUIContent(string.Empty, "Target with a widget, renderer, or light that will have its color tweened."));

			GUIStyle st_2 = new GUIStyle(); 
     		st_2.fixedWidth = 250;
      		st_2.wordWrap = true;
      		Vector2 textSize = new GUIStyle().CalcSize(new GUIContent(GUI.tooltip));
      		// The box starts 4 pixels right of the mouse and 12 below it; it is 27 pixels wider
      		// than the text and 1.7 times its height.
      		tooltipRect = new Rect(Event.current.mousePosition.x + 4,
      			Event.current.mousePosition.y + 12,
      			12 + 15 + textSize.x,
      			textSize.y*1.7f);
			 
      		// Keeps the width at 250 or less by halving the width and doubling the height, which
      		// keeps the area the same: 600 by 34 becomes 300 by 68 and then 150 by 136.
      		while (tooltipRect.width > 250)
      		{
      			tooltipRect.width /= 2;
      			tooltipRect.height *= 2;
      		} 
     	}

		GUILayout.BeginHorizontal ();
		// handing out some more space
		GUIStyle st_3 = new GUIStyle();
		st_3.fixedWidth = 22;
		st_3.fixedHeight = 22;
		EditorGUI.HelpBox(GUILayoutUtility.GetRect(new GUIContent(), st_3), string.Empty, MessageType.Info);

		// default inspector functionality
		prop = properties[1];
		if (prop != null) {
			name = "hover";
			PropertyField (prop, name);
			GUILayout.EndHorizontal ();
			Rect r = GUILayoutUtility.GetLastRect();
			GUI.Label(r, new GUIContent(string.Empty, "Color to apply on hover event (mouse only)."));

			GUIStyle st_4 = new GUIStyle(); 
     		st_4.fixedWidth = 250;
      		st_4.wordWrap = true;
      		Vector2 textSize = new GUIStyle().CalcSize(new GUIContent(GUI.tooltip));
      		tooltipRect = new Rect(Event.current.mousePosition.x + 4,
      			Event.current.mousePosition.y + 12,
      			12 + 15 + textSize.x,
      			textSize.y*1.7f);
			 
      		while (tooltipRect.width > 250)
      		{
      			tooltipRect.width /= 2;
      			tooltipRect.height *= 2;
      		} 
     	}

		GUILayout.BeginHorizontal ();
		// handing out some more space
		GUIStyle st_5 = new GUIStyle();
		st_5.fixedWidth = 22;
		st_5.fixedHeight = 22;
		EditorGUI.HelpBox(GUILayoutUtility.GetRect(new GUIContent(), st_5), string.Empty, MessageType.Info);

		// default inspector functionality
		prop = properties[2];
		if (prop != null) {
			name = "pressed";
			PropertyField (prop, name);
			GUILayout.EndHorizontal ();
			Rect r = GUILayoutUtility.GetLastRect();
			GUI.Label(r, new GUIContent(string.Empty, "Color to apply on the pressed event."));

			GUIStyle st_6 = new GUIStyle(); 
     		st_6.fixedWidth = 250;
      		st_6.wordWrap = true;
      		Vector2 textSize = new GUIStyle().CalcSize(new GUIContent(GUI.tooltip));
      		tooltipRect = new Rect(Event.current.mousePosition.x + 4,
      			Event.current.mousePosition.y + 12,
      			12 + 15 + textSize.x,
      			textSize.y*1.7f);
			 
      		while (tooltipRect.width > 250)
      		{
      			tooltipRect.width /= 2;
      			tooltipRect.height *= 2;
      		} 
     	}

		GUILayout.BeginHorizontal ();
		// handing out some more space
		GUIStyle st_7 = new GUIStyle();
		st_7.fixedWidth = 22;
		st_7.fixedHeight = 22;
		EditorGUI.HelpBox(GUILayoutUtility.GetRect(new GUIContent(), st_7), string.Empty, MessageType.Info);

		// default inspector functionality
		prop = properties[3];
		if (prop != null) {
			name = "duration";
			// duration is drawn as a slider from 0 to 1, and values typed outside that range are
			// clamped.
			EditorGUILayout.Slider (prop, 0f, 1f);
			GUILayout.EndHorizontal ();
			Rect r = GUILayoutUtility.GetLastRect();
			GUI.Label(r, new GUIContent(string.Empty, "Duration of the tween process."));

			GUIStyle st_8 = new GUIStyle(); 
     		st_8.fixedWidth = 250;
      		st_8.wordWrap = true;
      		Vector2 textSize = new GUIStyle().CalcSize(new GUIContent(GUI.tooltip));
      		tooltipRect = new Rect(Event.current.mousePosition.x + 4,
      			Event.current.mousePosition.y + 12,
      			12 + 15 + textSize.x,
      			textSize.y*1.7f);
			 
      		while (tooltipRect.width > 250)
      		{
      			tooltipRect.width /= 2;
      			tooltipRect.height *= 2;
      		} 
     	}
		
		// The last four fields are drawn plainly, with no icon, row or tooltip.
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
		
		// Tooltip outline
		if (!string.IsNullOrEmpty(GUI.tooltip))
   		{
   			GUI.Box(tooltipRect, new GUIContent());
   			EditorGUI.HelpBox(tooltipRect, GUI.tooltip, MessageType.Info);
   			// Asks for another pass so that the tooltip follows the mouse.
   			Repaint();
   		}
   		// Cleared so that the text doesn't carry into the next pass.
   		GUI.tooltip = string.Empty;




		// custom Inspector++ link
		GUILayout.Space (5);
		// An alpha of 0.4 fades the credit label; the button after it is drawn at 0.7.
		GUI.color = new Color(1.0f, 1.0f, 1.0f, 0.4f);
		GUILayout.BeginHorizontal();
		GUILayout.FlexibleSpace();
		GUILayout.Label("Created by");
		GUI.color = new Color(1.0f, 1.0f, 1.0f, 0.7f);
		// A click opens a forum thread in the web browser through Application.OpenURL.
		if(GUILayout.Button("Inspector++", GUILayout.Width(85), GUILayout.Height(15))) {Application.OpenURL("http://forum.unity3d.com/threads/136727-Inspector-Meh-to-WOW-inspectors");}
		GUILayout.EndHorizontal();
		// Restores opaque white so that later GUI drawing is not tinted.
		GUI.color = new Color(1.0f, 1.0f, 1.0f, 1.0f);
		
				
		
		// applying changes to serializedobject
		so.ApplyModifiedProperties ();
	}
	#endregion
}
