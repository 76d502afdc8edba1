/*
 * Draws the inspector for UIDragCamera components, including several selected at once, using the
 * serialized-object API. On each pass OnInspectorGUI refreshes so, finds draggableCamera through
 * RefreshVars, and draws a header row with an info icon and the field. An invisible label over
 * that row supplies the tooltip text. The code then sizes a box near the mouse and draws the
 * tooltip text as a help box, which allows text over several lines. A footer follows, and
 * ApplyModifiedProperties commits the edits. OnEnable must create the properties array before
 * OnInspectorGUI runs.
 */
using UnityEditor;
using UnityEngine;
 
[CustomEditor( typeof( UIDragCamera) )]
[CanEditMultipleObjects]
public class UIDragCameraInspectorPlus : Editor
{
	private SerializedObject so;
	/// <summary>
	/// One slot per drawn property; count sets the length and RefreshVars fills index 0.
	/// </summary>
	private SerializedProperty[] properties;
	
	/// <summary>
	/// Root property path read by PropertyField and QuaternionField, set before drawing.
	/// </summary>
	private string name;
	private int count;
	/// <summary>
	/// Computed inside the property branch but read after it, so it is kept as a field between
	/// passes.
	/// </summary>
	private Rect tooltipRect;
	
	void OnEnable()
	{
         so = this.serializedObject;
		 count = 1;
		 properties = new SerializedProperty[count];
    }
	
	void ProgressBar(float value, string label) {
        GUILayout.Space( 3 ); 
        Rect rect = GUILayoutUtility.GetRect( 18, 18 );
        EditorGUI.ProgressBar( rect, value, label );
        GUILayout.Space( 3 );
    }
	
	/// <summary>
	/// Walks the property and its children while the path equals name or starts with name plus a
	/// dot, and indents by depth. The PropertyField result tells NextVisible whether to enter an
	/// open foldout.
	/// </summary>
	void PropertyField (SerializedProperty sp, string name)
	{
		if (sp.hasChildren) 
		{
			while (true) 
			{
				if (sp.propertyPath == name || sp.propertyPath.StartsWith(name+".")) 
				{
					EditorGUI.indentLevel = sp.depth;
					bool isArray = EditorGUILayout.PropertyField(sp);
					if (!sp.NextVisible(isArray)) break;
				}
				else break;
			}
		}
		else EditorGUILayout.PropertyField(sp);
	}
	
	void ArrayGUI (SerializedProperty sp, string name)
	{
		EditorGUIUtility.LookLikeControls(120,40);
		GUILayout.Space( 4 );
		
		EditorGUILayout.BeginVertical("box");
		int i = 0;
		// Deletion waits until iteration ends so later entries do not shift; -1 means none.
		int delete = -1;
		
		SerializedProperty array = sp.Copy();
		SerializedProperty prop = null;
		
		bool first = true;
		while (true)
		{
			if (sp.propertyPath == name || sp.propertyPath.StartsWith(name+".")) 
			{
				EditorGUI.indentLevel = sp.depth;
				
				bool expanded;
				
				// The first depth-1 entry gets the + button; every later depth-1 entry is an
				// element row indexed by i.
				if (sp.depth == 1 && first == false)
				{
					EditorGUILayout.BeginHorizontal();
					if (GUILayout.Button("-", GUILayout.Width(24))) delete = i;
					expanded = EditorGUILayout.PropertyField(sp);
					
					GUI.enabled = i > 0;
					// Moving element i-1 into slot i swaps the pair; the button is disabled on row
					// 0.
					if (GUILayout.Button("U", GUILayout.Width(24), GUILayout.Height(18))) array.MoveArrayElement(i-1, i);
					
					GUI.enabled = i < array.arraySize-1;
					if (GUILayout.Button("D", GUILayout.Width(24), GUILayout.Height(18))) array.MoveArrayElement(i+1, i);
					
					i++;
					GUI.enabled = true;
					EditorGUILayout.EndHorizontal();
				}
				else 
					if (sp.depth == 1)
				{
					first = false;
					prop = sp.Copy();
					
					EditorGUILayout.BeginHorizontal();
					if (!prop.hasMultipleDifferentValues && GUILayout.Button("+", GUILayout.Width(24))) 
						array.arraySize += 1;
					
					expanded = EditorGUILayout.PropertyField(sp);
					EditorGUILayout.EndHorizontal();
				}
				else 
				{
					expanded = EditorGUILayout.PropertyField(sp);
				}
					
				if (!sp.NextVisible(expanded)) break;
			}
			else break;
		}
		// Rewinds sp so it no longer sits inside the array.
		sp.Reset();
		
		if (delete != -1) array.DeleteArrayElementAtIndex(delete);
		if (array.isExpanded && !prop.hasMultipleDifferentValues) {
			EditorGUILayout.BeginHorizontal();
			if (GUILayout.Button("+", GUILayout.Width(24))) array.arraySize += 1;
			GUI.enabled = false;
			// Shows the last element read-only, labelled with the array size.
			EditorGUILayout.PropertyField(array.GetArrayElementAtIndex(array.arraySize-1), new GUIContent(string.Empty + array.arraySize));
			GUI.enabled = true;
			EditorGUILayout.EndHorizontal();
		}
		
		EditorGUI.indentLevel = 0;
		EditorGUILayout.EndVertical();
		EditorGUIUtility.LookLikeControls(170,80);
	}
	
		
	void RefreshVars()
	{
		properties[0] = so.FindProperty("draggableCamera");
	}
	
	void Vector2Field (SerializedProperty sp)
	{
		EditorGUI.BeginProperty(GUILayoutUtility.GetLastRect(), new GUIContent(), sp);
       	EditorGUI.BeginChangeCheck();
     	Vector2 position = EditorGUILayout.Vector2Field(sp.name, sp.vector2Value);
     	if (EditorGUI.EndChangeCheck())
      	sp.vector2Value = position;
     	EditorGUI.EndProperty();
	}
	
	void QuaternionField(SerializedProperty sp)
	{
		// BeginProperty applies prefab override marking; the four components are written only
		// after an edit, converted from Euler angles with Quaternion.Euler.
		EditorGUI.BeginProperty(GUILayoutUtility.GetLastRect(), new GUIContent(), sp);
       	EditorGUI.BeginChangeCheck();
		SerializedProperty quatX = sp.FindPropertyRelative("x");
		SerializedProperty quatY = sp.FindPropertyRelative("y");
		SerializedProperty quatZ = sp.FindPropertyRelative("z");
		SerializedProperty quatW = sp.FindPropertyRelative("w");
		Quaternion quat      = new Quaternion(quatX.floatValue, quatY.floatValue, quatZ.floatValue, quatW.floatValue);
		Vector3    angles    = EditorGUILayout.Vector3Field(name, quat.eulerAngles);
		if ( EditorGUI.EndChangeCheck() ) {
			Quaternion outValue = Quaternion.Euler(angles);
			quatX.floatValue    = outValue.x;
			quatY.floatValue    = outValue.y;
			quatZ.floatValue    = outValue.z;
			quatW.floatValue    = outValue.w;
		}
     	EditorGUI.EndProperty();
	}
	
	//Start GUI
	public override void OnInspectorGUI()
	{
		// Update must come before the lookup so the field shows current values.
		so.Update();
		RefreshVars();
		EditorGUIUtility.LookLikeControls(135,50);
		//Header
		GUILayout.BeginHorizontal();
		// A 22 by 22 help box with empty text serves as an info icon at the start of the header
		// row.
		GUIStyle iconStyle = new GUIStyle();
		iconStyle.fixedWidth = 22;
		iconStyle.fixedHeight = 22;
		EditorGUI.HelpBox(GUILayoutUtility.GetRect(new GUIContent(), iconStyle), string.Empty, MessageType.Info);
		//Actual code
       SerializedProperty p = properties[0]; 
       if (p != null)
       {
       		name = "draggableCamera";
            PropertyField(p, name);
			GUILayout.EndHorizontal();
			// After EndHorizontal, GetLastRect covers the whole header row, so the empty label
			// makes hovering anywhere on it set GUI.tooltip.
			Rect lastRect = GUILayoutUtility.GetLastRect();
			GUI.Label(lastRect, new GUIContent(string.Empty, "Target object that will be dragged."));
			
			//Draw the tooltip since Unity doesn't support multiline tooltips....
			GUIStyle tooltipStyle = new GUIStyle();
			tooltipStyle.fixedWidth = 250;
			tooltipStyle.wordWrap = true;
			// Measures the current tooltip with a default style, then pads the width by 27 and
			// scales the height by 1.7. The box sits just below and to the right of the cursor.
			Vector2 tooltipSize = new GUIStyle().CalcSize(new GUIContent(GUI.tooltip));
			tooltipRect = new Rect(Event.current.mousePosition.x + 4, Event.current.mousePosition.y + 12, 27 + tooltipSize.x, tooltipSize.y * 1.7f);
			// Width halves and height doubles until the width is at most 250; a box 600 by 20
			// becomes 300 by 40, then 150 by 80.
			while (tooltipRect.width > 250)
			{
				tooltipRect.width /= 2;
				tooltipRect.height *= 2;
			}
		}
		
		//Gets a rectangle for the current mouse position and draws the tooltip.
		if (!string.IsNullOrEmpty(GUI.tooltip))
		{
			// Drawn after the layout so it sits on top; Repaint keeps it following the mouse.
			GUI.Box(tooltipRect, new GUIContent());
			EditorGUI.HelpBox(tooltipRect, GUI.tooltip, MessageType.Info);
			Repaint();
		}
		// Cleared so a later pass shows a tooltip only when a hovered control sets it again.
		GUI.tooltip = string.Empty;
		
		//Footer
		GUILayout.Space( 5 );
		// Footer text is drawn at 40 percent alpha and the button at 70, then the colour is
		// restored to opaque.
		GUI.color = new Color(1,1,1,0.4f);
		GUILayout.BeginHorizontal();
		GUILayout.FlexibleSpace();
		GUILayout.Label( "Created by" );
		GUI.color = new Color(1,1,1,0.7f);
		if (GUILayout.Button("Inspector++", GUILayout.Width(85),GUILayout.Height(15))) Application.OpenURL("http://forum.example/threads/inspector-plus");
		GUILayout.EndHorizontal();
		GUI.color = new Color(1,1,1,1);
		
		// Commits edits to every selected target.
		so.ApplyModifiedProperties();
	}
}
