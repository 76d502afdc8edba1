/*
 * Draws a custom Unity inspector for ChatInput components that shows the serialized textList and
 * fillWithDummyData fields, followed by a dimmed credit row at the bottom. Each inspector pass
 * first refreshes the serialized object and looks both properties up again. It then draws each
 * property through PropertyField, which walks a field and its visible children by path prefix, and
 * finally writes the edits back to the selected objects. Because that walk advances the property
 * iterators, the lookups must be redone every pass before any drawing. With several objects
 * selected, the shared serialized object edits them all together.
 */
using UnityEngine;
using UnityEditor;

[CanEditMultipleObjects]
[CustomEditor(typeof(ChatInput))]
public class ChatInputInspectorPlus : Editor
{
	/// <summary>
	/// Cached serializedObject of this editor, covering the selected targets; set in OnEnable and
	/// read by RefreshVars and OnInspectorGUI.
	/// </summary>
	SerializedObject so;
	/// <summary>
	/// One slot per drawn field, refilled by RefreshVars on each pass; an entry is null when the
	/// target has no serialized field of that name.
	/// </summary>
	SerializedProperty[] properties;
	/// <summary>
	/// Path prefix of the field being drawn, assigned just before each PropertyField call.
	/// </summary>
	string name;
	int count;
	
	/// <summary>
	/// Runs when the inspector opens, before OnInspectorGUI, so so and properties are ready there;
	/// the array size must cover the indexes RefreshVars writes, 0 and 1 here.
	/// </summary>
	void OnEnable()
	{
		so = serializedObject;
		count = 2;
		properties = new SerializedProperty[count];
	}
	
	void ProgressBar (float value, string label) 
	{
		// Add some space
		GUILayout.Space(3); 
		
		 //Get control rect
		Rect rect = GUILayoutUtility.GetRect (18, 18); 
		
		// Draw the progress bar
		EditorGUI.ProgressBar(rect, value, label); 
		GUILayout.Space(3);
	}
	
	/// <summary>
	/// For a field with children, walks forward from sp through each visible property whose path is
	/// name itself or starts with name plus a dot, so for name "textList" a sibling such as
	/// "textListX" stays out of the walk; this moves sp itself.
	/// </summary>
	void PropertyField(SerializedProperty sp, string name)
	{
		if(sp.hasChildren) //enter children of type class
		{       
			while (sp.propertyPath == name || sp.propertyPath.StartsWith(name + "."))
			{
				EditorGUI.indentLevel = sp.depth; //indent GUI
				// The returned expansion state decides whether NextVisible enters this property's
				// children, so a collapsed foldout skips its whole subtree.
				bool wasExpanded = EditorGUILayout.PropertyField(sp);
				// NextVisible returns false past the last visible property, which also ends the
				// walk.
				if (!sp.NextVisible(wasExpanded)) break;
			}
			// Restores indentation so later fields are not left at the walk's last depth.
			EditorGUI.indentLevel = 0;
		}    
		else
		{       
			// A field without children needs no walk and is drawn in one call.
			EditorGUILayout.PropertyField(sp);
		}
	}
	
	void ArrayGUI(SerializedProperty sp, string name)
	{
		EditorGUIUtility.LookLikeControls(120f, 40f);
		
		GUILayout.Space(4);
		
		EditorGUILayout.BeginVertical("box");
		
		int newIndex = 0;
		int deleteIndex = -1;
		
		SerializedProperty arrayProp = sp.Copy();
		SerializedProperty sizeProp = null;
		
		bool first = true;
		
		while (sp.propertyPath == name || sp.propertyPath.StartsWith(name + "."))
		{
			EditorGUI.indentLevel = sp.depth; //indent GUI
			
			bool wasExpanded;
			
			if (sp.depth == 1 && !first) 
			{
				EditorGUILayout.BeginHorizontal();
				
				//Delete button with index
				if(GUILayout.Button("-", GUILayout.Width(24))) deleteIndex = newIndex;
				
				wasExpanded = EditorGUILayout.PropertyField(sp);
				
				//change array element indexes
				GUI.enabled = newIndex > 0;
				if (GUILayout.Button("U", GUILayout.Width(24), GUILayout.Height(18))) arrayProp.MoveArrayElement(newIndex-1, newIndex);
				GUI.enabled = newIndex < arrayProp.arraySize - 1;
				if (GUILayout.Button("D", GUILayout.Width(24), GUILayout.Height(18)))   arrayProp.MoveArrayElement(newIndex+1, newIndex);
				newIndex++;
				GUI.enabled = true;
				
				EditorGUILayout.EndHorizontal();
			}
			else if (sp.depth == 1)
			{
				first = false;
				sizeProp = sp.Copy();
				
				EditorGUILayout.BeginHorizontal();
				//Add button on first param
				if(!sizeProp.hasMultipleDifferentValues && GUILayout.Button("+", GUILayout.Width(24))) arrayProp.arraySize += 1; 
				wasExpanded = EditorGUILayout.PropertyField(sp);
				EditorGUILayout.EndHorizontal();
			}
			else
			{
				wasExpanded = EditorGUILayout.PropertyField(sp);
			}
			
			if (!sp.NextVisible(wasExpanded)) break;
		}
		
		sp.Reset();
		
		if (deleteIndex != -1) 
		{
			arrayProp.DeleteArrayElementAtIndex(deleteIndex);
		}
		
		if (arrayProp.isExpanded && !sizeProp.hasMultipleDifferentValues)
		{
			EditorGUILayout.BeginHorizontal();
			if(GUILayout.Button("+", GUILayout.Width(24))) arrayProp.arraySize += 1;
			GUI.enabled = false;
			EditorGUILayout.PropertyField(arrayProp.GetArrayElementAtIndex(arrayProp.arraySize-1), new GUIContent(string.Empty+ arrayProp.arraySize)); //draw a non draggable copy of last array element (to mimic "+" button functionality when array is not expanded)
			GUI.enabled = true;
			EditorGUILayout.EndHorizontal();
		}
		
		EditorGUI.indentLevel = 0;  
		EditorGUILayout.EndVertical();
		
		EditorGUIUtility.LookLikeControls(170.0f, 80.0f);
	}
	
	/// <summary>
	/// Looked up again every pass because PropertyField advances these iterators past their fields;
	/// a missing field yields null, which OnInspectorGUI skips.
	/// </summary>
	void RefreshVars()
	{
		properties[0] = so.FindProperty("textList");
		properties[1] = so.FindProperty("fillWithDummyData");
	}
	
	void Vector2Field(SerializedProperty sp)
	{
		EditorGUI.BeginProperty( GUILayoutUtility.GetLastRect (), new GUIContent(), sp );
		EditorGUI.BeginChangeCheck();
		
		Vector2 val = EditorGUILayout.Vector2Field(sp.name, sp.vector2Value);
		
		if (EditorGUI.EndChangeCheck())
			sp.vector2Value = val;
		
		EditorGUI.EndProperty();
	}

	void QuaternionField(SerializedProperty sp)
	{
		EditorGUI.BeginProperty( GUILayoutUtility.GetLastRect (), new GUIContent(), sp );
		EditorGUI.BeginChangeCheck();
		
		SerializedProperty x = sp.FindPropertyRelative("x");
        SerializedProperty y = sp.FindPropertyRelative("y");
        SerializedProperty z = sp.FindPropertyRelative("z");
        SerializedProperty w = sp.FindPropertyRelative("w");

        Quaternion q = new Quaternion(x.floatValue, y.floatValue, z.floatValue, w.floatValue);

        Vector3 val = EditorGUILayout.Vector3Field(name, q.eulerAngles);
		
		if (EditorGUI.EndChangeCheck()) 
		{
			Quaternion temp = Quaternion.Euler(val);
			
            x.floatValue = temp.x;
            y.floatValue = temp.y;
            z.floatValue = temp.z;
            w.floatValue = temp.w;
		}
		
		EditorGUI.EndProperty();
	}

	public override void OnInspectorGUI()
	{	
		// Pulls current values from the targets before drawing so the fields show their latest
		// state.
		so.Update();
		RefreshVars();
		
		// Sets the label and field widths used by the controls that follow.
		EditorGUIUtility.LookLikeControls(135.0f, 50.0f);	
  		
		
		SerializedProperty n0 = properties[0];
		// Skipped when the target has no textList field.
		if(n0 != null)
		{
			// The prefix must equal the property's own path so the walk starts inside its subtree.
			name = "textList";
			
			PropertyField(n0, name);
			
		}
		
		SerializedProperty n1 = properties[1];
		if(n1 != null)
		{
			name = "fillWithDummyData";
			
			PropertyField(n1, name);
			
		}
		
		GUILayout.Space(5);		
		
		// Dims the credit label to 40 percent alpha; the button after it uses 70 percent.
		GUI.color = new Color(1, 1, 1, .4f);
		
		GUILayout.BeginHorizontal();
		
		// Pushes the credit label and button to the right edge.
		GUILayout.FlexibleSpace();
		
		GUILayout.Label("Created by");
		
		GUI.color = new Color(1, 1, 1, .7f);
		
		if(GUILayout.Button("Inspector++", GUILayout.Width(85), GUILayout.Height(15)))
			Application.OpenURL("http://forum.unity3d.com/threads/136727-Inspector-Meh-to-WOW-inspectors");
		
		GUILayout.EndHorizontal();
		
		// Resets the tint to opaque white so later drawing is not dimmed.
		GUI.color = new Color(1, 1, 1, 1);
		
		// Writes the edits made during this pass back to the selected targets; without it they
		// would be overwritten by the next Update.
		so.ApplyModifiedProperties();
	}
}
