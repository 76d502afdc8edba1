using UnityEditor;
using UnityEngine;

/// <summary>
/// CanEditMultipleObjects lets one inspector edit several selected UIButtonTween components at
/// once, so every SerializedProperty read or written below spans all selected targets and can hold
/// mixed values.
/// </summary>
[CanEditMultipleObjects, CustomEditor(typeof(UIButtonTween))]
public class UIButtonTweenInspectorPlus : Editor
{
	/// <summary>
	/// Cached handle to the editor's serializedObject; OnInspectorGUI refreshes it at the start of
	/// each GUI pass and writes it back at the end.
	/// </summary>
	SerializedObject so;
	/// <summary>
	/// One slot per drawn field, filled by RefreshVars in the fixed order that OnInspectorGUI reads
	/// them (slot 0 is tweenTarget, slot 9 is callWhenFinished).
	/// </summary>
	SerializedProperty[] properties;
	/// <summary>
	/// Property path of the row currently being drawn, set just before the PropertyField helper so
	/// the helper knows where that property's subtree ends.
	/// </summary>
	string name;

	int count;
	/// <summary>
	/// Shared by every row: each row recomputes it from the mouse position and the current
	/// GUI.tooltip, and the value left after the last row is where the tooltip box is drawn.
	/// </summary>
	Rect tooltipRect;
	
	void OnEnable()
	{
		// Caching here is enough because the editor's serializedObject stays the same while the
		// editor is enabled; only its values change between passes.
		so = serializedObject;
		
		// Must match the number of assignments in RefreshVars; a smaller value would make
		// RefreshVars index past the array end.
		count = 10;
			
		properties = new SerializedProperty[count];
	} // void OnEnable()
	
	void ProgressBar(float value, string label)
	{
	    // Get a rect for the progress bar using the same margins as a textfield:
	    GUILayout.Space(3);
	    Rect rect = GUILayoutUtility.GetRect(18, 18);
	    EditorGUI.ProgressBar(rect, value, label);
	    GUILayout.Space(3);
	} // void ProgressBar(float value, string label)
	
	/// <summary>
	/// Draws one property, and when it has children also each visible descendant beneath it.
	/// Because the iterator passed in is advanced in place, the caller's cached property no longer
	/// points at the start afterwards, which is harmless here since RefreshVars fetches fresh ones
	/// every pass.
	/// </summary>
	void PropertyField(SerializedProperty sp, string name)
	{
		// The else below pairs with this if, so a property without children gets a single
		// PropertyField call and skips the loop.
		if(sp.hasChildren)
		while (name == sp.propertyPath || sp.propertyPath.StartsWith(name + "."))
		{
			// Indenting by serialized depth makes nested children appear under their parent.
			EditorGUI.indentLevel = sp.depth;
			// PropertyField returns true only when the property is expanded, and passing that to
			// NextVisible makes the iterator descend into children only in that case, so collapsed
			// subtrees are skipped.
			bool visible = EditorGUILayout.PropertyField(sp);
			// NextVisible returns false at the end of the serialized data, which ends the loop
			// even if the path test would still hold.
			if (!sp.NextVisible(visible))
			{
				break;
			}
		} else EditorGUILayout.PropertyField(sp);
	} // void PropertyField(SerializedProperty sp, string name)
	
	void ArrayGUI(SerializedProperty sp, string name)
	{
		EditorGUIUtility.LookLikeControls(120.0f, 40.0f);
		GUILayout.Space(4);
		EditorGUILayout.BeginVertical("box");
		
		// index counts the rows after the first depth-1 entry, so it equals the array index of
		// the row being drawn.
		int index = 0;
		int deleteIndex = -1;
		
		SerializedProperty array = sp.Copy();
		
		SerializedProperty size = null;
		bool first = true;
		
		while (name == sp.propertyPath || sp.propertyPath.StartsWith(name + "."))
		{
			EditorGUI.indentLevel = sp.depth;
			bool visible;
			
			if (sp.depth == 1 && !first)
			{
				EditorGUILayout.BeginHorizontal();
				
				if (GUILayout.Button("-", GUILayout.Width(24)))
				{
					deleteIndex = index;
				}
				
				visible = EditorGUILayout.PropertyField(sp);
				
				GUI.enabled = index > 0;
				
				if (GUILayout.Button("U", GUILayout.Width(24), GUILayout.Height(18)))
				{
					array.MoveArrayElement(index-1, index);
				}
				
				GUI.enabled = index < array.arraySize-1;
				
				if (GUILayout.Button("D", GUILayout.Width(24), GUILayout.Height(18)))
				{
					array.MoveArrayElement(index+1, index);
				}
				
				++index;
				
				GUI.enabled = true;
				
				EditorGUILayout.EndHorizontal();
			}
			else if (sp.depth == 1)
			{
				first = false;
				
				size = sp.Copy();
				
				EditorGUILayout.BeginHorizontal();
				
				if (!size.hasMultipleDifferentValues && GUILayout.Button("+", GUILayout.Width(24)))
				{
					array.arraySize++;
				}
				
				visible = EditorGUILayout.PropertyField(sp);
				
				EditorGUILayout.EndHorizontal();
			}
			else visible = EditorGUILayout.PropertyField(sp);
			
			if (!sp.NextVisible(visible))
			{
				break;
			}
		}
		
		sp.Reset();
				
		if (deleteIndex != -1)
		{
			array.DeleteArrayElementAtIndex(deleteIndex);
		}
		
		if (array.isExpanded && !size.hasMultipleDifferentValues)
		{
			EditorGUILayout.BeginHorizontal();
			
			if (GUILayout.Button("+", GUILayout.Width(24)))
			{
				array.arraySize++;
			}
			
			GUI.enabled = false;
			EditorGUILayout.PropertyField(array.GetArrayElementAtIndex(array.arraySize - 1), new GUIContent("" + array.arraySize));
			GUI.enabled = true;
			
			EditorGUILayout.EndHorizontal();
		}
		
		EditorGUI.indentLevel = 0;
        EditorGUILayout.EndVertical();
        
        EditorGUIUtility.LookLikeControls(170.0f, 80.0f);
	} // void ArrayGUI(SerializedProperty sp, string name)
	
	void RefreshVars()
	{
		// Lookups go by serialized field name; if a field name is not found, FindProperty returns
		// null and the matching row's null check skips drawing that field.
		properties[0] = so.FindProperty("tweenTarget");
		properties[1] = so.FindProperty("tweenGroup");
		properties[2] = so.FindProperty("trigger");
		properties[3] = so.FindProperty("playDirection");
		properties[4] = so.FindProperty("resetOnPlay");
		properties[5] = so.FindProperty("ifDisabledOnPlay");
		properties[6] = so.FindProperty("disableWhenFinished");
		properties[7] = so.FindProperty("includeChildren");
		properties[8] = so.FindProperty("eventReceiver");
		properties[9] = so.FindProperty("callWhenFinished");
	} // void RefreshVars()
	
	// Fix Vector2
	void Vector2Field(SerializedProperty sp)
	{
		EditorGUI.BeginProperty(GUILayoutUtility.GetLastRect(), new GUIContent(), sp);
		EditorGUI.BeginChangeCheck();
		
		Vector2 value = EditorGUILayout.Vector2Field(sp.name, sp.vector2Value);
		
		if (EditorGUI.EndChangeCheck()) 
		{
			sp.vector2Value = value;
		}
		EditorGUI.EndProperty();
	} // void Vector2Field(SerializedProperty sp)
	
	// Fix Quaternion
	void QuaternionField(SerializedProperty sp)
	{
		EditorGUI.BeginProperty(GUILayoutUtility.GetLastRect(), new GUIContent(), sp);
		EditorGUI.BeginChangeCheck();
		
		SerializedProperty spX = sp.FindPropertyRelative("x");
		SerializedProperty spY = sp.FindPropertyRelative("y");
		SerializedProperty spZ = sp.FindPropertyRelative("z");
		SerializedProperty spW = sp.FindPropertyRelative("w");
		
		Quaternion value = new Quaternion(spX.floatValue, spY.floatValue, spZ.floatValue, spW.floatValue);
		
		Vector3 valueE = EditorGUILayout.Vector3Field(name, value.eulerAngles);
		
		if (EditorGUI.EndChangeCheck()) 
		{
			Quaternion qv = Quaternion.Euler(valueE);
			
			spX.floatValue = qv.x;
			spY.floatValue = qv.y;
			spZ.floatValue = qv.z;
			spW.floatValue = qv.w;
		}
		EditorGUI.EndProperty();
	} // void QuaternionField(SerializedProperty sp)

	public override void OnInspectorGUI()
	{
		// Pulls the current values from the target objects so fields show edits made elsewhere,
		// such as by undo or by scripts, since the last pass.
		so.Update();
		// Properties are fetched again every pass because the PropertyField helper moves the
		// iterators it is given.
		RefreshVars();
		
		// Sets the label width to 135 and the field width to 50 for every row below.
		EditorGUIUtility.LookLikeControls(135.0f, 50.0f);
		GUILayout.BeginHorizontal();
		
		// Do not delete the if statements as they are here for safety
		
		SerializedProperty sp;
		
		// A 22 by 22 fixed-size style reserves a small square at the left of the row for the info
		// icon.
		GUIStyle style = new GUIStyle();
		style.fixedWidth = 22;
		style.fixedHeight = 22;
		
		// A HelpBox with an empty message and MessageType.Info shows only the info icon inside the
		// reserved square.
		EditorGUI.HelpBox(GUILayoutUtility.GetRect(new GUIContent(), style), string.Empty, MessageType.Info);
		// Each of the ten rows that follow repeats the same pattern: icon, field, an invisible
		// tooltip label over the row, then recomputing tooltipRect.
		sp = properties[0];
		if (sp != null)
		{
			// Set before the helper call because PropertyField compares child paths against this
			// name.
			name = "tweenTarget";
			
			PropertyField(sp, name);
			GUILayout.EndHorizontal();
		
			// After EndHorizontal, GetLastRect returns the rect of the whole horizontal group, so
			// the invisible label below covers both icon and field.
			var rect0 = GUILayoutUtility.GetLastRect();
			// A label with empty text but a tooltip draws nothing visible; when the mouse is over
			// its rect, Unity places the tooltip text in GUI.tooltip.
			GUI.Label(rect0, new GUIContent(string.Empty, "Target on which there is one or more tween."));
		
			var style0 = new GUIStyle();
			style0.fixedWidth = 250;
			style0.wordWrap = true;
			// Measures the current tooltip text as one unwrapped line with a default style; if no
			// tooltip is active the text is empty and the size is small.
			var size0 = new GUIStyle().CalcSize(new GUIContent(GUI.tooltip));
			// The box starts 4 points right of and 12 points below the cursor, is 27 points wider
			// than the measured text, and is 1.7 line heights tall.
			tooltipRect = new Rect(Event.current.mousePosition.x + 4, Event.current.mousePosition.y + 12, 27 + size0.x, size0.y * 1.7f);
			// Halving width and doubling height keeps the area while trading width for more
			// wrapped lines; a 600-point text gives 627, then 313.5, then 156.75 wide, with height
			// 1.7 times the line height, doubled twice to 6.8 times.
			while (tooltipRect.width > 250) { tooltipRect.width /= 2; tooltipRect.height *= 2; }
		}
		
		GUILayout.BeginHorizontal();
		
		GUIStyle style1 = new GUIStyle();
		style1.fixedWidth = 22;
		style1.fixedHeight = 22;
		
		EditorGUI.HelpBox(GUILayoutUtility.GetRect(new GUIContent(), style1), string.Empty, MessageType.Info);
		sp = properties[1];
		if (sp != null)
		{
			name = "tweenGroup";
			
			// Drawn with a single PropertyField call, so its children are not walked by the
			// helper's loop.
			EditorGUILayout.PropertyField(sp);
			GUILayout.EndHorizontal();
		
			var rect1 = GUILayoutUtility.GetLastRect();
			GUI.Label(rect1, new GUIContent(string.Empty, "If there are multiple tweens, you can choose which ones get activated by changing their group."));
		
			var tooltipStyle1 = new GUIStyle();
			tooltipStyle1.fixedWidth = 250;
			tooltipStyle1.wordWrap = true;
			var size4 = new GUIStyle().CalcSize(new GUIContent(GUI.tooltip));
			tooltipRect = new Rect(Event.current.mousePosition.x + 4, Event.current.mousePosition.y + 12, 27 + size4.x, size4.y * 1.7f);
			while (tooltipRect.width > 250) { tooltipRect.width /= 2; tooltipRect.height *= 2; }
		}
		
		GUILayout.BeginHorizontal();
		
		GUIStyle style2 = new GUIStyle();
		style2.fixedWidth = 22;
		style2.fixedHeight = 22;
		
		EditorGUI.HelpBox(GUILayoutUtility.GetRect(new GUIContent(), style2), string.Empty, MessageType.Info);
		sp = properties[2];
		if (sp != null)
		{
			name = "trigger";
			
			PropertyField(sp, name);
			GUILayout.EndHorizontal();
		
			var rect2 = GUILayoutUtility.GetLastRect();
			GUI.Label(rect2, new GUIContent(string.Empty, "Which event will trigger the tween."));
		
			var tooltipStyle2 = new GUIStyle();
			tooltipStyle2.fixedWidth = 250;
			tooltipStyle2.wordWrap = true;
			var size3 = new GUIStyle().CalcSize(new GUIContent(GUI.tooltip));
			tooltipRect = new Rect(Event.current.mousePosition.x + 4, Event.current.mousePosition.y + 12, 27 + size3.x, size3.y * 1.7f);
			while (tooltipRect.width > 250) { tooltipRect.width /= 2; tooltipRect.height *= 2; }
		}
		
		GUILayout.BeginHorizontal();
		
		GUIStyle style3 = new GUIStyle();
		style3.fixedWidth = 22;
		style3.fixedHeight = 22;
		
		EditorGUI.HelpBox(GUILayoutUtility.GetRect(new GUIContent(), style3), string.Empty, MessageType.Info);
		sp = properties[3];
		if (sp != null)
		{
			name = "playDirection";
			
			PropertyField(sp, name);
			GUILayout.EndHorizontal();
		
			var rect3 = GUILayoutUtility.GetLastRect();
			GUI.Label(rect3, new GUIContent(string.Empty, "Direction to tween in."));
		
			var tooltipStyle3 = new GUIStyle();
			tooltipStyle3.fixedWidth = 250;
			tooltipStyle3.wordWrap = true;
			var size2 = new GUIStyle().CalcSize(new GUIContent(GUI.tooltip));
			tooltipRect = new Rect(Event.current.mousePosition.x + 4, Event.current.mousePosition.y + 12, 27 + size2.x, size2.y * 1.7f);
			while (tooltipRect.width > 250) { tooltipRect.width /= 2; tooltipRect.height *= 2; }
		}
		
		GUILayout.BeginHorizontal();
		
		GUIStyle style4 = new GUIStyle();
		style4.fixedWidth = 22;
		style4.fixedHeight = 22;
		
		EditorGUI.HelpBox(GUILayoutUtility.GetRect(new GUIContent(), style4), string.Empty, MessageType.Info);
		sp = properties[4];
		if (sp != null)
		{
			name = "resetOnPlay";
			
			PropertyField(sp, name);
			GUILayout.EndHorizontal();
		
			var rect4 = GUILayoutUtility.GetLastRect();
			GUI.Label(rect4, new GUIContent(string.Empty, "Whether the tween will be reset to the start or end when activated. If not, it will continue from where it currently is."));
		
			var tooltipStyle4 = new GUIStyle();
			tooltipStyle4.fixedWidth = 250;
			tooltipStyle4.wordWrap = true;
			var size1 = new GUIStyle().CalcSize(new GUIContent(GUI.tooltip));
			tooltipRect = new Rect(Event.current.mousePosition.x + 4, Event.current.mousePosition.y + 12, 27 + size1.x, size1.y * 1.7f);
			while (tooltipRect.width > 250) { tooltipRect.width /= 2; tooltipRect.height *= 2; }
		}
		
		GUILayout.BeginHorizontal();
		
		GUIStyle style5 = new GUIStyle();
		style5.fixedWidth = 22;
		style5.fixedHeight = 22;
		
		EditorGUI.HelpBox(GUILayoutUtility.GetRect(new GUIContent(), style5), string.Empty, MessageType.Info);
		sp = properties[5];
		if (sp != null)
		{
			name = "ifDisabledOnPlay";
			
			PropertyField(sp, name);
			GUILayout.EndHorizontal();
		
			var rect5 = GUILayoutUtility.GetLastRect();
			GUI.Label(rect5, new GUIContent(string.Empty, "What to do if the tweenTarget game object is currently disabled."));
		
			var tooltipStyle5 = new GUIStyle();
			tooltipStyle5.fixedWidth = 250;
			tooltipStyle5.wordWrap = true;
			var size5 = new GUIStyle().CalcSize(new GUIContent(GUI.tooltip));
			tooltipRect = new Rect(Event.current.mousePosition.x + 4, Event.current.mousePosition.y + 12, 27 + size5.x, size5.y * 1.7f);
			while (tooltipRect.width > 250) { tooltipRect.width /= 2; tooltipRect.height *= 2; }
		}
		
		GUILayout.BeginHorizontal();
		
		GUIStyle style6 = new GUIStyle();
		style6.fixedWidth = 22;
		style6.fixedHeight = 22;
		
		EditorGUI.HelpBox(GUILayoutUtility.GetRect(new GUIContent(), style6), string.Empty, MessageType.Info);
		sp = properties[6];
		if (sp != null)
		{
			name = "disableWhenFinished";
			
			PropertyField(sp, name);
			GUILayout.EndHorizontal();
		
			var rect6 = GUILayoutUtility.GetLastRect();
			GUI.Label(rect6, new GUIContent(string.Empty, "What to do with the tweenTarget after the tween finishes."));
		
			var tooltipStyle6 = new GUIStyle();
			tooltipStyle6.fixedWidth = 250;
			tooltipStyle6.wordWrap = true;
			var size4 = new GUIStyle().CalcSize(new GUIContent(GUI.tooltip));
			tooltipRect = new Rect(Event.current.mousePosition.x + 4, Event.current.mousePosition.y + 12, 27 + size4.x, size4.y * 1.7f);
			while (tooltipRect.width > 250) { tooltipRect.width /= 2; tooltipRect.height *= 2; }
		}
		
		GUILayout.BeginHorizontal();
		
		GUIStyle style7 = new GUIStyle();
		style7.fixedWidth = 22;
		style7.fixedHeight = 22;
		
		EditorGUI.HelpBox(GUILayoutUtility.GetRect(new GUIContent(), style7), string.Empty, MessageType.Info);
		sp = properties[7];
		if (sp != null)
		{
			name = "includeChildren";
			
			PropertyField(sp, name);
			GUILayout.EndHorizontal();
		
			var rect7 = GUILayoutUtility.GetLastRect();
			GUI.Label(rect7, new GUIContent(string.Empty, "Whether the tweens on the child game objects will be considered."));
		
			var tooltipStyle7 = new GUIStyle();
			tooltipStyle7.fixedWidth = 250;
			tooltipStyle7.wordWrap = true;
			var size6 = new GUIStyle().CalcSize(new GUIContent(GUI.tooltip));
			tooltipRect = new Rect(Event.current.mousePosition.x + 4, Event.current.mousePosition.y + 12, 27 + size6.x, size6.y * 1.7f);
			while (tooltipRect.width > 250) { tooltipRect.width /= 2; tooltipRect.height *= 2; }
		}
		
		GUILayout.BeginHorizontal();
		
		GUIStyle style8 = new GUIStyle();
		style8.fixedWidth = 22;
		style8.fixedHeight = 22;
		
		EditorGUI.HelpBox(GUILayoutUtility.GetRect(new GUIContent(), style8), string.Empty, MessageType.Info);
		sp = properties[8];
		if (sp != null)
		{
			name = "eventReceiver";
			
			PropertyField(sp, name);
			GUILayout.EndHorizontal();
		
			var rect8 = GUILayoutUtility.GetLastRect();
			GUI.Label(rect8, new GUIContent(string.Empty, "Target used with 'callWhenFinished', or this game object if none was specified."));
		
			var tooltipStyle8 = new GUIStyle();
			tooltipStyle8.fixedWidth = 250;
			tooltipStyle8.wordWrap = true;
			var size7 = new GUIStyle().CalcSize(new GUIContent(GUI.tooltip));
			tooltipRect = new Rect(Event.current.mousePosition.x + 4, Event.current.mousePosition.y + 12, 27 + size7.x, size7.y * 1.7f);
			while (tooltipRect.width > 250) { tooltipRect.width /= 2; tooltipRect.height *= 2; }
		}
		
		GUILayout.BeginHorizontal();
		
		GUIStyle style9 = new GUIStyle();
		style9.fixedWidth = 22;
		style9.fixedHeight = 22;
		
		EditorGUI.HelpBox(GUILayoutUtility.GetRect(new GUIContent(), style9), string.Empty, MessageType.Info);
		sp = properties[9];
		if (sp != null)
		{
			name = "callWhenFinished";
			
			PropertyField(sp, name);
			GUILayout.EndHorizontal();
		
			var rect9 = GUILayoutUtility.GetLastRect();
			GUI.Label(rect9, new GUIContent(string.Empty, "Name of the function to call when the tween finishes."));
		
			var tooltipStyle9 = new GUIStyle();
			tooltipStyle9.fixedWidth = 250;
			tooltipStyle9.wordWrap = true;
			var size8 = new GUIStyle().CalcSize(new GUIContent(GUI.tooltip));
			tooltipRect = new Rect(Event.current.mousePosition.x + 4, Event.current.mousePosition.y + 12, 27 + size8.x, size8.y * 1.7f);
			while (tooltipRect.width > 250) { tooltipRect.width /= 2; tooltipRect.height *= 2; }
		}
		
		// GUI.tooltip is non-empty only while the mouse hovers one of the invisible labels above,
		// so the box appears only then.
		if (!string.IsNullOrEmpty(GUI.tooltip))
		{
			// The plain box is drawn first as a backing behind the help box, so fields underneath
			// do not show through.
			GUI.Box(tooltipRect, new GUIContent());
			// Drawn last in the pass so it sits on top of every row; the help box word-wraps the
			// text inside the reshaped tooltipRect.
			EditorGUI.HelpBox(tooltipRect, GUI.tooltip, MessageType.Info);
			// Asks for another pass so the box keeps following the mouse while it moves, instead
			// of waiting for the next editor event.
			Repaint();
		}
		
		// Reset the tooltip each time, so it doesn't show
		// the same tooltip in all situations!
		GUI.tooltip = string.Empty;
		
		// Extra flare
		
		GUILayout.Space(5);
		
		// Alpha 0.4 dims the credit label; the tint applies to everything drawn until GUI.color
		// changes again.
		GUI.color = new Color(1, 1, 1, 0.4f);
		
		GUILayout.BeginHorizontal();
		
		GUILayout.FlexibleSpace();
		
		GUILayout.Label("Created by");
		
		// The button is drawn a little more opaque than the label beside it.
		GUI.color = new Color(1, 1, 1, 0.7f);
		
		if (GUILayout.Button("Inspector++", GUILayout.Width(85), GUILayout.Height(15)))
		{
			// Opens a forum page in the default browser when the button is clicked.
			Application.OpenURL("http://forum.unity3d.com/threads/136727-Inspector-Meh-to-WOW-inspectors");
		}
		
		GUILayout.EndHorizontal();
		// Restores opaque white so that later inspector drawing is not tinted.
		GUI.color = new Color(1, 1, 1, 1f);
		
		// Writes every value changed in this pass back to all selected targets, recorded so it can
		// be undone; without it, edits made in the fields would be lost on the next Update.
		so.ApplyModifiedProperties();
	} // void OnInspectorGUI()
} // class UIButtonTweenInspectorPlus
