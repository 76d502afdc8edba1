/*
 * Draws a multi-object inspector for Localization components. On each pass it pulls target values
 * with so.Update and refetches the two properties. It then draws startingLanguage as a field and
 * languages as an editable list, and writes edits back with ApplyModifiedProperties. Each row
 * starts with a small info icon and is covered by an invisible label that carries a tooltip. The
 * hovered tooltip is drawn last, in a box near the mouse. The name field holds the property being
 * drawn, and QuaternionField reads it.
 */
using UnityEngine;
using UnityEditor;

[CustomEditor(typeof(Localization))][CanEditMultipleObjects]
public class LocalizationInspectorPlus : Editor 
{
	private SerializedObject so;
	private SerializedProperty[] properties;
	
	private string name;
	private int count;
	
	/// <summary>
	/// Where the hover tooltip is drawn. It is recomputed after each row, and the last value is
	/// used when the tooltip is drawn.
	/// </summary>
	private Rect tooltipRect;
	
	private void OnEnable()
	{
		so = serializedObject;
		
		// Number of slots, matching the property paths looked up in RefreshVars.
		count = 2;
		properties = new SerializedProperty[count];
	}
	
	/// <summary>
	/// Reserves an 18-pixel row with 3 pixels of space above and below, and fills it with a
	/// labelled bar.
	/// </summary>
	private void ProgressBar(float value, string label)
	{
		GUILayout.Space(3);
		Rect rect = GUILayoutUtility.GetRect(18, 18);
		EditorGUI.ProgressBar(rect, value, label);
		GUILayout.Space(3);
	}
	
	/// <summary>
	/// Draws sp and, if it has children, walks its visible descendants, indenting each one by its
	/// depth. The walk advances sp itself, so afterwards the caller's property points somewhere
	/// else.
	/// </summary>
	private void PropertyField(SerializedProperty sp, string name)
	{
		if (sp.hasChildren)
		{
			while (true)
			{
				// Stops once the iterator leaves the subtree rooted at name. With name "a", the
				// paths "a" and "a.b" continue the loop, while "ab" ends it because the dot is
				// required.
				if (sp.propertyPath != name && !sp.propertyPath.StartsWith(name + "."))
				{ break; }
				EditorGUI.indentLevel = sp.depth;
				// The returned foldout state decides whether NextVisible steps into this entry's
				// children.
				bool expanded = EditorGUILayout.PropertyField(sp);
				if (!sp.NextVisible(expanded))
				{ break; }
			}
		}
		else
		{ EditorGUILayout.PropertyField(sp); }
	}

	private void ArrayGUI(SerializedProperty sp, string name)
	{
		EditorGUIUtility.LookLikeControls(120, 40);
		
		GUILayout.Space(4);
		EditorGUILayout.BeginVertical("box");
		
		// index counts the element rows drawn so far. removeIndex stays -1 unless a remove button
		// was clicked.
		int index = 0, removeIndex = -1;
		// The copy keeps a handle on the array itself, because sp moves on during the walk.
		SerializedProperty array = sp.Copy();
		SerializedProperty sizeCpy = null;
		bool first = true;
		
		while (true)
		{
			if (sp.propertyPath != name && !sp.propertyPath.StartsWith(name + "."))
			{ break; }
			EditorGUI.indentLevel = sp.depth;
			
			bool expanded;
			// Depth-1 rows after the first one are treated as array elements.
			if (sp.depth == 1 && !first)
			{
				EditorGUILayout.BeginHorizontal();
				if (GUILayout.Button("-", GUILayout.Width(24)))
				{ removeIndex = index; }
				expanded = EditorGUILayout.PropertyField(sp);
				// Up is disabled on the first element and Down on the last. Each button swaps the
				// element with its neighbour: Up on index 2 moves element 1 to index 2.
				GUI.enabled = (index > 0);
				if (GUILayout.Button("U", GUILayout.Width(24), GUILayout.Height(18)))
				{ array.MoveArrayElement(index - 1, index); }
				GUI.enabled = (index < array.arraySize - 1);
				if (GUILayout.Button("D", GUILayout.Width(24), GUILayout.Height(18)))
				{ array.MoveArrayElement(index + 1, index); }
				++index;
				GUI.enabled = true;
				EditorGUILayout.EndHorizontal();
			}
			else if (sp.depth == 1)
			{
				// The first depth-1 row is treated as the size field. Its copy shows whether the
				// selected objects disagree on the length, and in that case no add button is
				// offered.
				first = false;
				sizeCpy = sp.Copy();
				EditorGUILayout.BeginHorizontal();
				if (!sizeCpy.hasMultipleDifferentValues && GUILayout.Button("+", GUILayout.Width(24)))
				{ array.arraySize += 1; }
				expanded = EditorGUILayout.PropertyField(sp);
				EditorGUILayout.EndHorizontal();
			}
			else
			{ expanded = EditorGUILayout.PropertyField(sp); }
			
			if (!sp.NextVisible(expanded))
			{ break; }
		}
		
		// Rewinds the spent iterator. The deletion waits until after the walk, so the walk never
		// runs over a shrinking array.
		sp.Reset();
		
		if (removeIndex != -1)
		{ array.DeleteArrayElementAtIndex(removeIndex); }
		
		// When the list is unfolded, adds a footer with another add button and a disabled preview
		// of the last element labelled with the count. With three entries, element 2 is shown
		// labelled "3". The preview is skipped for an empty array.
		if (array.isExpanded && !sizeCpy.hasMultipleDifferentValues)
		{
			EditorGUILayout.BeginHorizontal();
			if (GUILayout.Button("+", GUILayout.Width(24)))
			{ array.arraySize += 1; }
			GUI.enabled = false;
			if (array.arraySize > 0) EditorGUILayout.PropertyField(array.GetArrayElementAtIndex(array.arraySize - 1), new GUIContent("" + array.arraySize));
			GUI.enabled = true;
			EditorGUILayout.EndHorizontal();
		}
		
		EditorGUI.indentLevel = 0;
		
		EditorGUILayout.EndVertical();
		
		// Leaves the label and field widths at 170 and 80, not at the values OnInspectorGUI set.
		EditorGUIUtility.LookLikeControls(170, 80);
	}
		
	/// <summary>
	/// Refetched on every pass because the drawing helpers advance the properties they are given.
	/// </summary>
	private void RefreshVars()
	{
		properties[0] = so.FindProperty("startingLanguage");
		properties[1] = so.FindProperty("languages");
	}	
	
	/// <summary>
	/// Wraps the field in BeginProperty so it takes part in prefab-override and mixed-value
	/// display. The value is written only when edited, so untouched values on other selected
	/// objects are kept.
	/// </summary>
	private void Vector2Field(SerializedProperty sp)
	{
		EditorGUI.BeginProperty(GUILayoutUtility.GetLastRect(), new GUIContent(), sp);
		
		EditorGUI.BeginChangeCheck();
		Vector2 v = EditorGUILayout.Vector2Field(sp.name, sp.vector2Value);
	    if (EditorGUI.EndChangeCheck())
	        sp.vector2Value = v;
			
		EditorGUI.EndProperty();
	}
	
	/// <summary>
	/// Shows a quaternion property as Euler angles. On edit it converts back with Quaternion.Euler
	/// and writes all four components. Its label is the name field, not the property's own name.
	/// </summary>
	private void QuaternionField(SerializedProperty sp)
	{
		EditorGUI.BeginProperty(GUILayoutUtility.GetLastRect(), new GUIContent(), sp);
		
		EditorGUI.BeginChangeCheck();
		SerializedProperty x = sp.FindPropertyRelative("x");
		SerializedProperty y = sp.FindPropertyRelative("y");
		SerializedProperty z = sp.FindPropertyRelative("z");
		SerializedProperty w = sp.FindPropertyRelative("w");
		
		Quaternion v =  new Quaternion(x.floatValue, y.floatValue, z.floatValue, w.floatValue);
		Vector3 euler = EditorGUILayout.Vector3Field(name, v.eulerAngles);
	    if (EditorGUI.EndChangeCheck())
		{
			Quaternion q = Quaternion.Euler(euler);
			x.floatValue = q.x;
			y.floatValue = q.y;
			z.floatValue = q.z;
			w.floatValue = q.w;
		}
		EditorGUI.EndProperty();
	}

	public override void OnInspectorGUI()
	{		
		so.Update();
		
		RefreshVars();
		
		EditorGUIUtility.LookLikeControls(135, 50);	
		
		GUILayout.BeginHorizontal();
		// Reserves a fixed 22 by 22 rect for the info icon at the start of the row.
		EditorGUI.HelpBox(GUILayoutUtility.GetRect(new GUIContent(), new GUIStyle() { fixedWidth = 22, fixedHeight = 22 }),"", MessageType.Info);		
		SerializedProperty p = properties[0];
		if (p != null)
		{
			name = "startingLanguage";
			PropertyField(p, name);
			GUILayout.EndHorizontal();
			Rect lastRect = GUILayoutUtility.GetLastRect();	
			// An empty label over the row's rect carries the tooltip text, which GUI.tooltip picks
			// up while the mouse is over it.
			GUI.Label(lastRect, new GUIContent("", "Language the localization manager will start with."));	
			//Tool tip checks
			GUIStyle style = new GUIStyle() { fixedWidth = 250, wordWrap = true };
			Vector2 size = new GUIStyle().CalcSize(new GUIContent(GUI.tooltip));
			// The box starts 4 pixels right of and 12 pixels below the mouse. It is 27 pixels
			// wider and 1.7 times taller than the text. While wider than 250 it halves its width
			// and doubles its height: a text width of 600 gives 627, then 313.5, then 156.75, with
			// the height multiplied by four.
			tooltipRect = new Rect(Event.current.mousePosition.x+4, Event.current.mousePosition.y+12, 27+size.x, (size.y)*1.7f);
			while (tooltipRect.width > 250)
			{
				tooltipRect.width /= 2;
				tooltipRect.height *= 2;
			}
		}		
		
		GUILayout.BeginHorizontal();
		EditorGUI.HelpBox(GUILayoutUtility.GetRect(new GUIContent(), new GUIStyle() { fixedWidth = 22, fixedHeight = 22 }),"", MessageType.Info);		
		p = properties[1];
		if (p != null)
		{
			name = "languages";
			ArrayGUI(p, name);
			GUILayout.EndHorizontal();
			Rect lastRect = GUILayoutUtility.GetLastRect();	
			GUI.Label(lastRect, new GUIContent("", "Available list of languages."));	
			//Tool tip checks
			GUIStyle style = new GUIStyle() { fixedWidth = 250, wordWrap = true };
			Vector2 size = new GUIStyle().CalcSize(new GUIContent(GUI.tooltip));
			tooltipRect = new Rect(Event.current.mousePosition.x+4, Event.current.mousePosition.y+12, 27+size.x, (size.y)*1.7f);
			while (tooltipRect.width > 250)
			{
				tooltipRect.width /= 2;
				tooltipRect.height *= 2;
			}
		}		
		
		//Tool Tip Drawer
		if (!string.IsNullOrEmpty(GUI.tooltip))
		{
			// Drawn after all rows so the box lies on top. Repaint keeps it following the mouse.
			GUI.Box(tooltipRect, new GUIContent());
			
			EditorGUI.HelpBox(tooltipRect, GUI.tooltip, MessageType.Info);
			
			Repaint();
		}
		// Cleared so this pass's tooltip does not carry into the next pass.
		GUI.tooltip = string.Empty;
		
		GUILayout.Space(5);
		// The footer is drawn at reduced alpha, and the tint is reset to opaque white afterwards.
		GUI.color = new Color(1, 1, 1, 0.4f);
		GUILayout.BeginHorizontal();
		GUILayout.FlexibleSpace();
		GUILayout.Label("Created by");
		GUI.color = new Color(1, 1, 1, 0.7f);
		if (GUILayout.Button("Inspector++", GUILayout.Width(85), GUILayout.Height(15)))
		{ Application.OpenURL("http://forum.unity3d.com/threads/136727-Inspector-Meh-to-WOW-inspectors"); }
		GUILayout.EndHorizontal();
		GUI.color = new Color(1, 1, 1, 1);
		
		so.ApplyModifiedProperties();
	}
}
