/*
 * Draws a custom Unity inspector for UIInput components, with multi-object editing enabled, that
 * edits nine serialized fields through the component's SerializedObject. On each GUI event,
 * OnInspectorGUI pulls current values with Update, looks up the nine properties into the
 * properties array, and draws one row per field: a small info icon, the field, and an invisible
 * label over the row that carries a hover tooltip. Each row also recomputes the shared
 * tooltipRect, which is used after all rows to paint the hovered tooltip. Edits reach the objects
 * only through ApplyModifiedProperties at the end, so any change must happen between Update and
 * that call.
 */
using UnityEditor;
using UnityEngine;

[CanEditMultipleObjects]
[CustomEditor(typeof(UIInput))]
public class UIInputInspectorPlus : Editor
{
	/// <summary>
	/// Set in OnEnable, so OnInspectorGUI relies on OnEnable having run first.
	/// </summary>
	private SerializedObject so;
	/// <summary>
	/// Slots 0 to 8 are filled in RefreshVars in the same order the rows are drawn in
	/// OnInspectorGUI.
	/// </summary>
	private SerializedProperty[] properties;
	/// <summary>
	/// Path of the row being drawn; PropertyField receives it as an argument, while QuaternionField
	/// reads this field directly as its label.
	/// </summary>
	private string name;
	/// <summary>
	/// Sizes the properties array and has to match the number of FindProperty calls in RefreshVars.
	/// </summary>
	private int count;
	
	/// <summary>
	/// Where the hovered tooltip is painted; every row overwrites it from the current mouse
	/// position.
	/// </summary>
	private Rect tooltipRect;

	/// <summary>
	/// Slots stay null until RefreshVars fills them.
	/// </summary>
	private void OnEnable() {
		so = serializedObject;
		count = 9;
		properties = new SerializedProperty[count];		
	}
	
	/// <summary>
	/// Takes 18 pixels of height from the layout, with 3 pixels of space above and below the bar.
	/// </summary>
	private void ProgressBar(float value, string label) {
	        // Space before the progress bar.
	        GUILayout.Space(3);
	
	        // Get a rectangle to display the progress bar.
	        Rect rect = GUILayoutUtility.GetRect(18,18);
	
	        // Display the progress bar.
	        EditorGUI.ProgressBar(rect, value, label);
	
	        // Space after the progress bar.
	        GUILayout.Space(3);
	}
	
	/// <summary>
	/// For a property with children, walks the visible properties from sp while each path equals
	/// name or starts with name plus a dot, so nested fields are drawn and the walk stops at the
	/// next sibling; for example, with name "validator", "validator.x" is drawn but "type" ends the
	/// loop. The walk advances the caller's sp.
	/// </summary>
	private void PropertyField(SerializedProperty sp, string name) {
		if (sp.hasChildren) {
			// The dot suffix keeps a sibling such as "labelColor" from matching "label".
			while(sp.propertyPath == name || sp.propertyPath.StartsWith(name+".")) {
				EditorGUI.indentLevel = sp.depth;
				// PropertyField returns whether the property is expanded, which tells NextVisible
				// whether to step into its children; false from NextVisible means the end of the
				// object.
				if(!sp.NextVisible(EditorGUILayout.PropertyField(sp))) break;
			}
		} else {
			EditorGUILayout.PropertyField(sp);
		}
	}
	
	/// <summary>
	/// Draws the array that sp points at inside a box, with remove, up and down buttons on each
	/// element and add buttons, walking visible children as PropertyField does.
	/// </summary>
	private void ArrayGUI(SerializedProperty sp, string name) {
		// Sets label and field widths for the array; they are set to 170 and 80 at the end.
		EditorGUIUtility.LookLikeControls(120, 40);
		
	    GUILayout.Space(4);
	    EditorGUILayout.BeginVertical("box");
	    
	    // Counts element rows, so it equals the index of the element on the current row.
	    int i = 0;
	    // -1 means no removal was requested during this pass.
	    int destroy_index = -1;
	    
	    // A copy stays on the array itself, because sp moves on with each NextVisible.
	    SerializedProperty arr = sp.Copy();
	    SerializedProperty size = null;
	    // The first visible child at depth 1 is treated as the size row, and later ones as
	    // elements.
	    bool on_header = true;
	    
	    while(sp.propertyPath == name || sp.propertyPath.StartsWith(name+".")) {
	        EditorGUI.indentLevel = sp.depth;
	        
	        bool visible;
	        if(sp.depth == 1 && !on_header) {
	            EditorGUILayout.BeginHorizontal();
	                
	                // Removal is only recorded here and applied after the walk, so indices stay
	                // stable while rows are drawn.
	                if(GUILayout.Button("-", GUILayout.Width(24f)))
	                    destroy_index = i;
	                
	                visible = EditorGUILayout.PropertyField(sp);
	                
	                // Up is disabled for the first element and Down for the last.
	                GUI.enabled = i > 0;
	                // Moves the element above into slot i, which swaps the two; with i = 2,
	                // element 1 goes to index 2 and the old element 2 becomes index 1.
	                if(GUILayout.Button("U", GUILayout.Width(24f), GUILayout.Height(18f)))
	                    arr.MoveArrayElement(i-1, i);
	                
	                GUI.enabled = i < arr.arraySize-1;
	                // Moves the element below up into slot i, so element i drops one place.
	                if(GUILayout.Button("D", GUILayout.Width(24f), GUILayout.Height(18f)))
	                    arr.MoveArrayElement(i+1, i);
	                
	                i++;
	                GUI.enabled = true;
	            EditorGUILayout.EndHorizontal();
	        }
	        else if(sp.depth == 1) {
	            on_header = false;
	            size = sp.Copy();
	            
	            EditorGUILayout.BeginHorizontal();
	                // With a mixed selection whose sizes differ, the short-circuit skips drawing
	                // this button entirely.
	                if(!size.hasMultipleDifferentValues
	                        && GUILayout.Button("+", GUILayout.Width(24f)))
	                    arr.arraySize++;
	                
	                visible = EditorGUILayout.PropertyField(sp);
	            EditorGUILayout.EndHorizontal();
	        }
	        else {
	            visible = EditorGUILayout.PropertyField(sp);
	        }
	        
	        // Steps into children only when the current property is expanded.
	        if(!sp.NextVisible(visible))
	            break;
	    }
	    
	    // Moves sp back to the first property of the object, so the caller's sp no longer points
	    // at the array.
	    sp.Reset();
	    if(destroy_index != -1)
	        arr.DeleteArrayElementAtIndex(destroy_index);
	    
	    // isExpanded is tested first; when the array is collapsed, the walk never reached the size
	    // row and size is still null.
	    if(arr.isExpanded && !size.hasMultipleDifferentValues) {
	        EditorGUILayout.BeginHorizontal();
	            
	            if(GUILayout.Button("+", GUILayout.Width(24f)))
	                arr.arraySize++;
	                
	            // Shows a greyed copy of the last element labelled with the count; with three
	            // elements, element 2 appears labelled "3".
	            GUI.enabled = false;
	            if(arr.arraySize > 0) EditorGUILayout.PropertyField(arr.GetArrayElementAtIndex(arr.arraySize-1),
	                                          new GUIContent("" + arr.arraySize));
	            GUI.enabled = true;
	        EditorGUILayout.EndHorizontal();
	        
	    }
	    
	    EditorGUI.indentLevel = 0;
	    EditorGUILayout.EndVertical();
	    
	    EditorGUIUtility.LookLikeControls(170, 80);
	}
	
	/// <summary>
	/// Runs on every GUI pass after Update; a name that matches no property leaves a null slot,
	/// which the row checks for.
	/// </summary>
	private void RefreshVars() {
		properties[0] = so.FindProperty("label");
		properties[1] = so.FindProperty("maxChars");
		properties[2] = so.FindProperty("caratChar");
		properties[3] = so.FindProperty("validator");
		properties[4] = so.FindProperty("type");
		properties[5] = so.FindProperty("isPassword");
		properties[6] = so.FindProperty("activeColor");
		properties[7] = so.FindProperty("eventReceiver");
		properties[8] = so.FindProperty("functionName");
	}
	
	/// <summary>
	/// Writes the value back only when it was edited, so the values of an untouched multi-selection
	/// are kept; BeginProperty over the last layout rect gives that area the property's context
	/// menu and override display.
	/// </summary>
	private void Vector2Field(SerializedProperty sp) {
	        EditorGUI.BeginProperty(GUILayoutUtility.GetLastRect(), new GUIContent(), sp);
		        EditorGUI.BeginChangeCheck();
		        Vector2 value = EditorGUILayout.Vector2Field(sp.name, sp.vector2Value);
		        if(EditorGUI.EndChangeCheck()) {
		                sp.vector2Value = value;
		        }
	        EditorGUI.EndProperty();
	}
	
	/// <summary>
	/// Shows a stored quaternion as Euler angles and rebuilds it with Quaternion.Euler on change;
	/// identity (0,0,0,1) shows as (0,0,0), and entering (0,90,0) stores about (0,0.707,0,0.707).
	/// </summary>
	private void QuaternionField(SerializedProperty sp) {
	        EditorGUI.BeginProperty(GUILayoutUtility.GetLastRect(), new GUIContent(), sp);
		        EditorGUI.BeginChangeCheck();
		        SerializedProperty x = sp.FindPropertyRelative ("x");
		        SerializedProperty y = sp.FindPropertyRelative ("y");
		        SerializedProperty z = sp.FindPropertyRelative ("z");
		        SerializedProperty w = sp.FindPropertyRelative ("w");
		        
		        Quaternion Quat = new Quaternion(x.floatValue, y.floatValue, z.floatValue, w.floatValue);
		        Vector3 eulerAngles = EditorGUILayout.Vector3Field (name, Quat.eulerAngles);
		        
		        if(EditorGUI.EndChangeCheck()) {
		                Quaternion rotation = Quaternion.Euler (eulerAngles);
		                x.floatValue = rotation.x;
		                y.floatValue = rotation.y;
		                z.floatValue = rotation.z;
		                w.floatValue = rotation.w;
		        }
	        EditorGUI.EndProperty();
	}
	
	public override void OnInspectorGUI() {
		// Pulls the objects' current values before anything is read or drawn.
		so.Update();
		
		RefreshVars();
		
		EditorGUIUtility.LookLikeControls(135, 50);
		
		GUILayout.BeginHorizontal();
		// A 22 by 22 rect holds the small info icon at the start of the row.
		GUIStyle style = new GUIStyle();
		style.fixedWidth = 22;
		style.fixedHeight = 22;
		EditorGUI.HelpBox(GUILayoutUtility.GetRect(new GUIContent(), style), "", MessageType.Info);
		
		SerializedProperty sp = properties[0];
		// Both branches close the horizontal group, so Begin and End stay paired even when the
		// property is missing.
		if(sp != null) {
			name = "label";
			
			PropertyField(sp, name);
			GUILayout.EndHorizontal();
			// After EndHorizontal, the last rect spans the whole row, so hovering anywhere in the
			// row sets GUI.tooltip to this label's tooltip.
			var lastRect = GUILayoutUtility.GetLastRect();
			GUI.Label(lastRect, new GUIContent("", "Text label modified by this input."));
			GUIStyle Style = new GUIStyle();
			Style.fixedWidth = 250;
			Style.wordWrap = true;
			// GUI.tooltip holds the text of whichever control the mouse is over, measured here
			// with a default style.
			var tipSize = new GUIStyle().CalcSize(new GUIContent(GUI.tooltip));
			// Places the box 4 pixels right of and 12 below the mouse, 27 pixels wider than the
			// text and 1.7 times its height.
			tooltipRect = new Rect(Event.current.mousePosition.x + 4, Event.current.mousePosition.y + 12, 27 + tipSize.x, tipSize.y * 1.7f);
			// Halving the width and doubling the height keeps the area while bringing the width
			// under 250; a width of 600 becomes 300, then 150, with the height four times its
			// start.
			while(tooltipRect.width > 250) {
				tooltipRect.width /= 2;
				tooltipRect.height *= 2;
			}
		}
		else GUILayout.EndHorizontal();
		
		GUILayout.BeginHorizontal();
		GUIStyle style2 = new GUIStyle();
		style2.fixedWidth = 22;
		style2.fixedHeight = 22;
		EditorGUI.HelpBox(GUILayoutUtility.GetRect(new GUIContent(), style2), "", MessageType.Info);
		sp = properties[1];
		if(sp != null) {
			name = "maxChars";
			
			// Clamps to zero or more before drawing, but only when all selected objects agree, so
			// a mixed selection is not forced to one value.
			if (!sp.hasMultipleDifferentValues) sp.intValue = Mathf.Max(0, sp.intValue);
			// Drawn as a single field rather than through the PropertyField helper.
			EditorGUILayout.PropertyField(sp);
			GUILayout.EndHorizontal();
			var lastRect = GUILayoutUtility.GetLastRect();
			GUI.Label(lastRect, new GUIContent("", "Maximum number of characters allowed before input no longer works."));
			GUIStyle Style = new GUIStyle();
			Style.fixedWidth = 250;
			Style.wordWrap = true;
			var tipSize = new GUIStyle().CalcSize(new GUIContent(GUI.tooltip));
			tooltipRect = new Rect(Event.current.mousePosition.x + 4, Event.current.mousePosition.y + 12, 27 + tipSize.x, tipSize.y * 1.7f);
			while(tooltipRect.width > 250) {
				tooltipRect.width /= 2;
				tooltipRect.height *= 2;
			}
		}
		else GUILayout.EndHorizontal();
		
		GUILayout.BeginHorizontal();
		GUIStyle style3 = new GUIStyle();
		style3.fixedWidth = 22;
		style3.fixedHeight = 22;
		EditorGUI.HelpBox(GUILayoutUtility.GetRect(new GUIContent(), style3), "", MessageType.Info);
		sp = properties[2];
		if(sp != null) {
			name = "caratChar";
			
			PropertyField(sp, name);
			GUILayout.EndHorizontal();
			var lastRect = GUILayoutUtility.GetLastRect();
			GUI.Label(lastRect, new GUIContent("", "Visual carat character appended to the end of the text when typing."));
			GUIStyle Style = new GUIStyle();
			Style.fixedWidth = 250;
			Style.wordWrap = true;
			var tipSize = new GUIStyle().CalcSize(new GUIContent(GUI.tooltip));
			tooltipRect = new Rect(Event.current.mousePosition.x + 4, Event.current.mousePosition.y + 12, 27 + tipSize.x, tipSize.y * 1.7f);
			while(tooltipRect.width > 250) {
				tooltipRect.width /= 2;
				tooltipRect.height *= 2;
			}
		}
		else GUILayout.EndHorizontal();
		
		GUILayout.BeginHorizontal();
		GUIStyle style4 = new GUIStyle();
		style4.fixedWidth = 22;
		style4.fixedHeight = 22;
		EditorGUI.HelpBox(GUILayoutUtility.GetRect(new GUIContent(), style4), "", MessageType.Info);
		sp = properties[3];
		if(sp != null) {
			name = "validator";
			
			PropertyField(sp, name);
			GUILayout.EndHorizontal();
			var lastRect = GUILayoutUtility.GetLastRect();
			GUI.Label(lastRect, new GUIContent("", "Delegate used for validation."));
			GUIStyle Style = new GUIStyle();
			Style.fixedWidth = 250;
			Style.wordWrap = true;
			var tipSize = new GUIStyle().CalcSize(new GUIContent(GUI.tooltip));
			tooltipRect = new Rect(Event.current.mousePosition.x + 4, Event.current.mousePosition.y + 12, 27 + tipSize.x, tipSize.y * 1.7f);
			while(tooltipRect.width > 250) {
				tooltipRect.width /= 2;
				tooltipRect.height *= 2;
			}
		}
		else GUILayout.EndHorizontal();
		
		GUILayout.BeginHorizontal();
		GUIStyle style5 = new GUIStyle();
		style5.fixedWidth = 22;
		style5.fixedHeight = 22;
		EditorGUI.HelpBox(GUILayoutUtility.GetRect(new GUIContent(), style5), "", MessageType.Info);
		sp = properties[4];
		if(sp != null) {
			name = "type";
			
			PropertyField(sp, name);
			GUILayout.EndHorizontal();
			var lastRect = GUILayoutUtility.GetLastRect();
			GUI.Label(lastRect, new GUIContent("", "Type of the touch screen keyboard used on iOS and Android devices."));
			GUIStyle Style = new GUIStyle();
			Style.fixedWidth = 250;
			Style.wordWrap = true;
			var tipSize = new GUIStyle().CalcSize(new GUIContent(GUI.tooltip));
			tooltipRect = new Rect(Event.current.mousePosition.x + 4, Event.current.mousePosition.y + 12, 27 + tipSize.x, tipSize.y * 1.7f);
			while(tooltipRect.width > 250) {
				tooltipRect.width /= 2;
				tooltipRect.height *= 2;
			}
		}
		else GUILayout.EndHorizontal();
		
		GUILayout.BeginHorizontal();
		GUIStyle style6 = new GUIStyle();
		style6.fixedWidth = 22;
		style6.fixedHeight = 22;
		EditorGUI.HelpBox(GUILayoutUtility.GetRect(new GUIContent(), style6), "", MessageType.Info);
		sp = properties[5];
		if(sp != null) {
			name = "isPassword";
			
			PropertyField(sp, name);
			GUILayout.EndHorizontal();
			var lastRect = GUILayoutUtility.GetLastRect();
			GUI.Label(lastRect, new GUIContent("", "Whether this input field should hide its text."));
			GUIStyle Style = new GUIStyle();
			Style.fixedWidth = 250;
			Style.wordWrap = true;
			var tipSize = new GUIStyle().CalcSize(new GUIContent(GUI.tooltip));
			tooltipRect = new Rect(Event.current.mousePosition.x + 4, Event.current.mousePosition.y + 12, 27 + tipSize.x, tipSize.y * 1.7f);
			while(tooltipRect.width > 250) {
				tooltipRect.width /= 2;
				tooltipRect.height *= 2;
			}
		}
		else GUILayout.EndHorizontal();
		
		GUILayout.BeginHorizontal();
		GUIStyle style7 = new GUIStyle();
		style7.fixedWidth = 22;
		style7.fixedHeight = 22;
		EditorGUI.HelpBox(GUILayoutUtility.GetRect(new GUIContent(), style7), "", MessageType.Info);
		sp = properties[6];
		if(sp != null) {
			name = "activeColor";
			
			PropertyField(sp, name);
			GUILayout.EndHorizontal();
			var lastRect = GUILayoutUtility.GetLastRect();
			GUI.Label(lastRect, new GUIContent("", "Color of the label when the input field has focus."));
			GUIStyle Style = new GUIStyle();
			Style.fixedWidth = 250;
			Style.wordWrap = true;
			var tipSize = new GUIStyle().CalcSize(new GUIContent(GUI.tooltip));
			tooltipRect = new Rect(Event.current.mousePosition.x + 4, Event.current.mousePosition.y + 12, 27 + tipSize.x, tipSize.y * 1.7f);
			while(tooltipRect.width > 250) {
				tooltipRect.width /= 2;
				tooltipRect.height *= 2;
			}
		}
		else GUILayout.EndHorizontal();
		
		GUILayout.BeginHorizontal();
		GUIStyle style8 = new GUIStyle();
		style8.fixedWidth = 22;
		style8.fixedHeight = 22;
		EditorGUI.HelpBox(GUILayoutUtility.GetRect(new GUIContent(), style8), "", MessageType.Info);
		sp = properties[7];
		if(sp != null) {
			name = "eventReceiver";
			
			PropertyField(sp, name);
			GUILayout.EndHorizontal();
			var lastRect = GUILayoutUtility.GetLastRect();
			GUI.Label(lastRect, new GUIContent("", "Event receiver that will be notified when the input field submits its data (enter gets pressed)."));
			GUIStyle Style = new GUIStyle();
			Style.fixedWidth = 250;
			Style.wordWrap = true;
			var tipSize = new GUIStyle().CalcSize(new GUIContent(GUI.tooltip));
			tooltipRect = new Rect(Event.current.mousePosition.x + 4, Event.current.mousePosition.y + 12, 27 + tipSize.x, tipSize.y * 1.7f);
			while(tooltipRect.width > 250) {
				tooltipRect.width /= 2;
				tooltipRect.height *= 2;
			}
		}
		else GUILayout.EndHorizontal();
		
		GUILayout.BeginHorizontal();
		GUIStyle style9 = new GUIStyle();
		style9.fixedWidth = 22;
		style9.fixedHeight = 22;
		EditorGUI.HelpBox(GUILayoutUtility.GetRect(new GUIContent(), style9), "", MessageType.Info);
		sp = properties[8];
		if(sp != null) {
			name = "functionName";
			
			PropertyField(sp, name);
			GUILayout.EndHorizontal();
			var lastRect = GUILayoutUtility.GetLastRect();
			GUI.Label(lastRect, new GUIContent("", "Function that will be called on the event receiver when the input field submits its data."));
			GUIStyle Style = new GUIStyle();
			Style.fixedWidth = 250;
			Style.wordWrap = true;
			var tipSize = new GUIStyle().CalcSize(new GUIContent(GUI.tooltip));
			tooltipRect = new Rect(Event.current.mousePosition.x + 4, Event.current.mousePosition.y + 12, 27 + tipSize.x, tipSize.y * 1.7f);
			while(tooltipRect.width > 250) {
				tooltipRect.width /= 2;
				tooltipRect.height *= 2;
			}
		}
		else GUILayout.EndHorizontal();
		
		// Painted after every row so the box sits on top; Repaint keeps it following the mouse.
		if(!string.IsNullOrEmpty(GUI.tooltip)) {
			GUI.Box(tooltipRect, new GUIContent());
			EditorGUI.HelpBox(tooltipRect, GUI.tooltip, MessageType.Info);
			Repaint();
		}
		// Cleared so the tooltip does not carry over into the next GUI event.
		GUI.tooltip = "";
		
        GUILayout.Space(5);
        // The footer is drawn semi-transparent, and full color is restored after it.
        GUI.color = new Color(1,1,1, 0.4f);
        GUILayout.BeginHorizontal();
        GUILayout.FlexibleSpace();
        GUILayout.Label("Created by");
        GUI.color = new Color(1,1,1, 0.7f);
        // Opens a web page in the default browser.
        if(GUILayout.Button("Inspector++", GUILayout.Width(85), GUILayout.Height(15))) {
			Application.OpenURL("http://forum.unity3d.com/threads/136727-Inspector-Meh-to-WOW-inspectors");
        }
        GUILayout.EndHorizontal();
        GUI.color = new Color(1,1,1, 1);
        
		// Writes back all edits, including the maxChars clamp, as one undoable change.
		so.ApplyModifiedProperties();
	}
	
}
