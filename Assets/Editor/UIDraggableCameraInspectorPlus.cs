/*
 * Custom multi-object inspector and scene-view tool for UIDraggableCamera. OnInspectorGUI syncs
 * the serialized object, re-fetches five properties through RefreshVars, and draws each one as a
 * row. A row is an info icon, the field itself, and an invisible label that carries a hover
 * tooltip. The hovered tooltip is then drawn as a wrapped box near the mouse. The shared name
 * field records which property is being drawn: PropertyField uses it as a path prefix, and
 * OnSceneGUI uses it as a reflected field name. OnSceneGUI reads the scale field by reflection,
 * shows a scale handle, and writes edits back with undo.
 */
using UnityEditor;
using UnityEngine;
using System;

[CanEditMultipleObjects]
[CustomEditor(typeof(UIDraggableCamera))]
public class UIDraggableCameraInspectorPlus : Editor
{
    /// <summary>
    /// Serialized view of the selected targets, captured in OnEnable; every inspector row reads and
    /// writes through it.
    /// </summary>
    SerializedObject so;
    /// <summary>
    /// Filled by RefreshVars in a fixed order (0 rootForBounds, 1 scale, 2 scrollWheelFactor, 3
    /// dragEffect, 4 momentumAmount), and OnInspectorGUI reads the slots by those indices.
    /// </summary>
    SerializedProperty[] properties;
    /// <summary>
    /// Path of the property currently being drawn; PropertyField stops at paths outside it, and
    /// OnSceneGUI sets it to scale before using it as a field name.
    /// </summary>
    string name;
	int count;
	
	/// <summary>
	/// Placement of the floating tooltip box, recomputed after each row; only the value left by the
	/// last row is used for drawing.
	/// </summary>
	Rect tooltipRect;

	void OnEnable()
	{
		so = serializedObject;
		
		// Must match the five slots that RefreshVars assigns.
		count = 5;
		properties = new SerializedProperty[count];
	}
	
	void ProgressBar (float value, string label)
	{
		// Get a rect for the progress bar using the same margins as a textfield:
		GUILayout.Space (3);
		Rect rect = GUILayoutUtility.GetRect (18, 18);
		EditorGUI.ProgressBar (rect, value, label);
		GUILayout.Space(3);
	}
	
	/// <summary>
	/// Draws a property and, if it has children, walks on through its visible descendants using the
	/// same iterator, indenting each by its depth.
	/// </summary>
	void PropertyField(SerializedProperty sp, string name)
	{
	    if (sp.hasChildren)
	    {
	        while (true)
	        {
	            // The iterator runs on past the property's own subtree, so it stops at the first
	            // path that is neither name itself nor nested under name.
	            if ((sp.propertyPath != name) && (!sp.propertyPath.StartsWith(name + ".")))
	                break;
	
	            EditorGUI.indentLevel = sp.depth;
	            bool expanded = EditorGUILayout.PropertyField(sp);
	
	            // NextVisible(expanded) steps into children only when the foldout just drawn is
	            // open, so collapsed subtrees are skipped.
	            if (!sp.NextVisible(expanded))
	                break;
	        }
	    }
	    else
	    {
	       // Leaf properties need no walk and are drawn once.
	       EditorGUILayout.PropertyField(sp);
	    }
	}
	
	void ArrayGUI(SerializedProperty sp, string name)
	{
        EditorGUIUtility.LookLikeControls(120, 40);
		GUILayout.Space(4);
        EditorGUILayout.BeginVertical("box");

        int intIndex = 0;
        int delIndex = -1;
        SerializedProperty arrayProperty = sp.Copy();
        SerializedProperty arrayPropertyCount = null;
        bool isFirst = true;

        while (true)
        {
            if ((sp.propertyPath != name) && (!sp.propertyPath.StartsWith(name + ".")))
                break;

            EditorGUI.indentLevel = sp.depth;

			bool expanded;

			if(sp.depth == 1 && !isFirst)
            {
				EditorGUILayout.BeginHorizontal();

				// delete button
				if (GUILayout.Button("-", GUILayout.Width(24)))
					delIndex = intIndex;

				expanded = EditorGUILayout.PropertyField(sp);

                // up button
               	GUI.enabled = intIndex > 0;
                if (GUILayout.Button("U", GUILayout.Width(24), GUILayout.Height(18)))
                {
                    arrayProperty.MoveArrayElement(intIndex - 1, intIndex);
                }

                // down button
				GUI.enabled = intIndex < (arrayProperty.arraySize - 1);

                if (GUILayout.Button("D", GUILayout.Width(24), GUILayout.Height(18)))
                {
                    arrayProperty.MoveArrayElement(intIndex + 1, intIndex);
                }

                // next loop
                intIndex++;

				GUI.enabled = true;
				
				EditorGUILayout.EndHorizontal();
            }
            else if(sp.depth == 1)
            {
                isFirst = false;
				arrayPropertyCount = sp.Copy();

				EditorGUILayout.BeginHorizontal();

				// add element button
				if (!arrayPropertyCount.hasMultipleDifferentValues && GUILayout.Button("+", GUILayout.Width(24)))
					arrayProperty.arraySize++;

				expanded = EditorGUILayout.PropertyField(sp);

				EditorGUILayout.EndHorizontal();
            }
			else
			{
				expanded = EditorGUILayout.PropertyField(sp);
			}
						
            if (!sp.NextVisible(expanded))
                break;
        }

        sp.Reset();
        if (delIndex != -1)
            arrayProperty.DeleteArrayElementAtIndex(delIndex);

		if(arrayProperty.isExpanded && !arrayPropertyCount.hasMultipleDifferentValues)
        {
			EditorGUILayout.BeginHorizontal();

			if (GUILayout.Button("+", GUILayout.Width(24)))
				arrayProperty.arraySize++;

			GUI.enabled = false;
			EditorGUILayout.PropertyField(arrayProperty.GetArrayElementAtIndex(arrayProperty.arraySize - 1), new GUIContent("" + arrayProperty.arraySize));
			GUI.enabled = true;

			EditorGUILayout.EndHorizontal();
        }

        EditorGUI.indentLevel = 0;
        EditorGUILayout.EndVertical();
        EditorGUIUtility.LookLikeControls(170, 80);
	}

	/// <summary>
	/// Called at the start of every OnInspectorGUI pass, so iterators advanced by PropertyField
	/// start again at their own property each time.
	/// </summary>
	void RefreshVars()
	{
		properties[0] = so.FindProperty("rootForBounds");
		properties[1] = so.FindProperty("scale");
		properties[2] = so.FindProperty("scrollWheelFactor");
		properties[3] = so.FindProperty("dragEffect");
		properties[4] = so.FindProperty("momentumAmount");
	}
	
	/// <summary>
	/// Draws a Vector2 property labelled with its own name.
	/// </summary>
	void Vector2Field(SerializedProperty sp)
	{
		EditorGUI.BeginProperty(GUILayoutUtility.GetLastRect(), new GUIContent(), sp);
		EditorGUI.BeginChangeCheck();
		
		Vector2 v = EditorGUILayout.Vector2Field(sp.name, sp.vector2Value);
		
		// The value is written back only when the user edited the field, so targets with differing
		// values are not overwritten just by drawing.
		if (EditorGUI.EndChangeCheck())
		{
           sp.vector2Value = v;
		}
		
		EditorGUI.EndProperty();
	}
	
	void QuaternionField(SerializedProperty sp)
	{
	    EditorGUI.BeginProperty(GUILayoutUtility.GetLastRect(), new GUIContent(), sp);
		EditorGUI.BeginChangeCheck();

	    SerializedProperty spX = sp.FindPropertyRelative("x");
	    SerializedProperty spY = sp.FindPropertyRelative("y");
	    SerializedProperty spZ = sp.FindPropertyRelative("z");
	    SerializedProperty spW = sp.FindPropertyRelative("w");

	    Quaternion v = new Quaternion(spX.floatValue, spY.floatValue, spZ.floatValue, spW.floatValue);
	    Vector3 euler = EditorGUILayout.Vector3Field(name, v.eulerAngles);

		if (EditorGUI.EndChangeCheck())
		{
		    Quaternion qua = Quaternion.Euler(euler);

		    spX.floatValue = qua.x;
		    spY.floatValue = qua.y;
		    spZ.floatValue = qua.z;
		    spW.floatValue = qua.w;
		    
		}

	    EditorGUI.EndProperty();
	}

	public override void OnInspectorGUI()
	{
		// Pulls current target values into the serialized object before anything is drawn;
		// ApplyModifiedProperties at the end writes the edits back.
		so.Update();
		RefreshVars();
		
		EditorGUIUtility.LookLikeControls(135, 50);
		
		SerializedProperty property;
		
		GUILayout.BeginHorizontal();
		
		GUIStyle helpStyle = new GUIStyle();
		helpStyle.fixedWidth = 22f;
		helpStyle.fixedHeight = 22f;
		// A HelpBox with an empty message in a fixed 22 by 22 rect shows only the info icon at the
		// start of the row.
		EditorGUI.HelpBox(GUILayoutUtility.GetRect(new GUIContent(), helpStyle), "", MessageType.Info);
		
		property = properties[0];
		if (property != null)
		{
			name = "rootForBounds";

			PropertyField(property, name);
			// The row is closed first, so GetLastRect returns the whole row and the tooltip label
			// covers icon and field alike.
			GUILayout.EndHorizontal();
			Rect rect = GUILayoutUtility.GetLastRect();
			// Empty text with a tooltip: hovering anywhere on the row sets GUI.tooltip without
			// drawing anything visible.
			GUI.Label(rect, new GUIContent("", "Root object that will be used for drag-limiting bounds."));
			
			GUIStyle toolTipStyle = new GUIStyle();
			toolTipStyle.fixedWidth = 250;
			toolTipStyle.wordWrap = true;
			Vector2 customToolTipSize = new GUIStyle().CalcSize(new GUIContent(GUI.tooltip));
			// The box sits 4 px right of and 12 px below the mouse, is 27 px wider than the
			// tooltip text on one line, and is 1.7 times its line height.
			tooltipRect = new Rect(Event.current.mousePosition.x+4, Event.current.mousePosition.y+12, 27 + customToolTipSize.x, customToolTipSize.y * 1.7f);
			// Example: text 600 px wide gives width 627, then 313.5, then 156.75, while a height
			// of 27.2 doubles twice to 108.8, trading width for lines.
			while (tooltipRect.width > 250) { // Calculating Width & Height for the custom tooltip, Keeping it between x and y param..
				tooltipRect.width /= 2;
				tooltipRect.height *= 2;
			}
		}

		GUILayout.BeginHorizontal();
		
		GUIStyle helpStyle1 = new GUIStyle();
		helpStyle1.fixedWidth = 22f;
		helpStyle1.fixedHeight = 22f;
		EditorGUI.HelpBox(GUILayoutUtility.GetRect(new GUIContent(), helpStyle1), "", MessageType.Info);
		
		property = properties[1];
		if (property != null)
		{
			name = "scale";

			Vector2Field(property);
			GUILayout.EndHorizontal();
			Rect rect = GUILayoutUtility.GetLastRect();
			GUI.Label(rect, new GUIContent("", "Scale value applied to the drag delta. Set X or Y to 0 to disallow dragging in that direction."));
			
			GUIStyle toolTipStyle = new GUIStyle();
			toolTipStyle.fixedWidth = 250;
			toolTipStyle.wordWrap = true;
			Vector2 customToolTipSize = new GUIStyle().CalcSize(new GUIContent(GUI.tooltip));
			tooltipRect = new Rect(Event.current.mousePosition.x+4, Event.current.mousePosition.y+12, 27 + customToolTipSize.x, customToolTipSize.y * 1.7f);
			while (tooltipRect.width > 250) { // Calculating Width & Height for the custom tooltip, Keeping it between x and y param..
				tooltipRect.width /= 2;
				tooltipRect.height *= 2;
			}
		}

		GUILayout.BeginHorizontal();
		
		GUIStyle helpStyle2 = new GUIStyle();
		helpStyle2.fixedWidth = 22f;
		helpStyle2.fixedHeight = 22f;
		EditorGUI.HelpBox(GUILayoutUtility.GetRect(new GUIContent(), helpStyle2), "", MessageType.Info);
		
		property = properties[2];
		if (property != null)
		{
			name = "scrollWheelFactor";
			// Drawn with the default field for its type, so PropertyField and name play no part in
			// this row.
			EditorGUILayout.PropertyField(property);
			GUILayout.EndHorizontal();
			Rect rect = GUILayoutUtility.GetLastRect();
			GUI.Label(rect, new GUIContent("", "Effect the scroll wheel will have on the momentum."));
			
			GUIStyle toolTipStyle = new GUIStyle();
			toolTipStyle.fixedWidth = 250;
			toolTipStyle.wordWrap = true;
			Vector2 customToolTipSize = new GUIStyle().CalcSize(new GUIContent(GUI.tooltip));
			tooltipRect = new Rect(Event.current.mousePosition.x+4, Event.current.mousePosition.y+12, 27 + customToolTipSize.x, customToolTipSize.y * 1.7f);
			while (tooltipRect.width > 250) { // Calculating Width & Height for the custom tooltip, Keeping it between x and y param..
				tooltipRect.width /= 2;
				tooltipRect.height *= 2;
			}
		}

		GUILayout.BeginHorizontal();
		
		GUIStyle helpStyle3 = new GUIStyle();
		helpStyle3.fixedWidth = 22f;
		helpStyle3.fixedHeight = 22f;
		EditorGUI.HelpBox(GUILayoutUtility.GetRect(new GUIContent(), helpStyle3), "", MessageType.Info);
		
		property = properties[3];
		if (property != null)
		{
			name = "dragEffect";

			PropertyField(property, name);
			GUILayout.EndHorizontal();
			Rect rect = GUILayoutUtility.GetLastRect();
			GUI.Label(rect, new GUIContent("", "Effect to apply when dragging."));
			
			GUIStyle toolTipStyle = new GUIStyle();
			toolTipStyle.fixedWidth = 250;
			toolTipStyle.wordWrap = true;
			Vector2 customToolTipSize = new GUIStyle().CalcSize(new GUIContent(GUI.tooltip));
			tooltipRect = new Rect(Event.current.mousePosition.x+4, Event.current.mousePosition.y+12, 27 + customToolTipSize.x, customToolTipSize.y * 1.7f);
			while (tooltipRect.width > 250) { // Calculating Width & Height for the custom tooltip, Keeping it between x and y param..
				tooltipRect.width /= 2;
				tooltipRect.height *= 2;
			}
		}

		GUILayout.BeginHorizontal();
		
		GUIStyle helpStyle4 = new GUIStyle();
		helpStyle4.fixedWidth = 22f;
		helpStyle4.fixedHeight = 22f;
		EditorGUI.HelpBox(GUILayoutUtility.GetRect(new GUIContent(), helpStyle4), "", MessageType.Info);
		
		property = properties[4];
		if (property != null)
		{
			name = "momentumAmount";
			
			// Slider keeps momentumAmount between 0 and 125 in the inspector.
			EditorGUILayout.Slider(property, 0, 125);
			GUILayout.EndHorizontal();
			Rect rect = GUILayoutUtility.GetLastRect();
			GUI.Label(rect, new GUIContent("", "How much momentum gets applied when the press is released after dragging."));
			
			GUIStyle toolTipStyle = new GUIStyle();
			toolTipStyle.fixedWidth = 250;
			toolTipStyle.wordWrap = true;
			Vector2 customToolTipSize = new GUIStyle().CalcSize(new GUIContent(GUI.tooltip));
			tooltipRect = new Rect(Event.current.mousePosition.x+4, Event.current.mousePosition.y+12, 27 + customToolTipSize.x, customToolTipSize.y * 1.7f);
			while (tooltipRect.width > 250) { // Calculating Width & Height for the custom tooltip, Keeping it between x and y param..
				tooltipRect.width /= 2;
				tooltipRect.height *= 2;
			}
		}
		
		// The box is drawn only after all rows, so it is painted on top of them.
		if (!string.IsNullOrEmpty (GUI.tooltip)) {
			GUI.Box(tooltipRect, new GUIContent());
			EditorGUI.HelpBox(tooltipRect, GUI.tooltip, MessageType.Info);
			// Repainting while a tooltip shows keeps the box following the mouse.
			Repaint();
		}
		// Cleared after drawing, so the next pass shows a box only if a row is hovered again.
		GUI.tooltip = string.Empty;

		GUILayout.Space (5);
		
		// Footer text is dimmed to 40 percent alpha and the button to 70 percent; the button opens
		// a forum page in the browser.
		GUI.color = new Color(1.0f, 1.0f, 1.0f, 0.4f);
		GUILayout.BeginHorizontal();
		GUILayout.FlexibleSpace();
		GUILayout.Label("Created by");
		GUI.color = new Color(1.0f, 1.0f, 1.0f, 0.7f);
		if(GUILayout.Button ("Inspector++", GUILayout.Width(85), GUILayout.Height(15)))
		{
			Application.OpenURL("http://forum.unity3d.com/threads/136727-Inspector-Meh-to-WOW-inspectors");
		}
		GUILayout.EndHorizontal();
		// Restores opaque white so later GUI drawing is not tinted.
		GUI.color = new Color(1.0f, 1.0f, 1.0f, 1.0f);
		
		so.ApplyModifiedProperties();
	}
	
	/// <summary>
	/// Reads a field from the first target by reflection; GetField needs a public instance field
	/// with exactly this name.
	/// </summary>
	private object GetTargetField(string name)
	{
		return target.GetType().GetField(name).GetValue(target);
	}
	
	private void SetTargetField(string name, object value)
	{
		// Writes only when a control changed during this GUI event, so merely drawing a handle
		// records no undo step.
		if (!GUI.changed) return;
		// Registers undo before the reflected write, then marks the target dirty so the change is
		// saved.
		Undo.RegisterUndo(target, "Change " + name);
		target.GetType().GetField(name).SetValue(target, value);
		EditorUtility.SetDirty(target);
	}
	
	private void QuaternionScene(Transform t, Vector3 offset)
	{
	    Quaternion q = (Quaternion) GetTargetField(this.name);

	    SetTargetField(this.name, Handles.RotationHandle(q, t.position + offset));
	}
	 
	public void OnSceneGUI() 
   	{
		// Works on the single target, not on serialized properties, so scene edits bypass the
		// serialized object.
		Transform t = ((MonoBehaviour) target).transform;

	  	name = "scale";
	
	  	// scale is stored as a Vector2, so it is unboxed as Vector2 and widened to Vector3 with z
	  	// set to 0.
	  	Vector3 vector = (Vector3) ((Vector2) GetTargetField(name));
	  	Vector3 v = Vector3.zero;

		bool isRelative = false;

	  	// isRelative is false, so p is just the scale vector and nothing is added to or subtracted
	  	// from the handle result.
	  	Vector3 p = (isRelative ? t.localScale : Vector3.zero) + vector;
  
	  	Vector3 d = new Vector3(1, 0, 0);
	  
	  	// The handle sits one unit along world X from the transform, is sized for that point, and
	  	// follows the transform's rotation.
	  	v = Handles.ScaleHandle(p, t.position + d, t.rotation, HandleUtility.GetHandleSize(t.position + d)) - (isRelative ? t.localScale : Vector3.zero);
	  	object o = v;
	  	// Casting back to Vector2 drops the z the handle produced, and the value is boxed so
	  	// SetTargetField can assign it to the Vector2 field.
	  	o = (Vector2) v;
	  
	  	SetTargetField(name, o);
	 
	}
}
