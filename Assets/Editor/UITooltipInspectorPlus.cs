/*
 * Draws a custom inspector for UITooltip components that can edit several selected objects at
 * once. Each repaint pulls serialized state with Update and re-fetches five properties by field
 * name. Four of them are drawn through the child-walking PropertyField, and the speed value uses a
 * slider limited to 0 to 40. Edits are written back with ApplyModifiedProperties. The file also
 * defines helpers for boxed arrays with row buttons, progress bars, Vector2 fields and Euler-angle
 * rotation fields, and a dimmed credit row closes the panel.
 */
using System;
using UnityEngine;
using UnityEditor;

#pragma warning disable 0414
#pragma warning disable 0219

[CustomEditor(typeof(UITooltip))]
[CanEditMultipleObjects]
public class UITooltipInspectorPlus : Editor 
{ 
	SerializedObject so;
	/// <summary>
	/// Filled by RefreshVars on each pass; drawing advances these iterators, so they are never
	/// reused across passes.
	/// </summary>
	SerializedProperty[] properties;
	
	/// <summary>
	/// Set before each draw call; QuaternionField uses it as its label.
	/// </summary>
	string name;
	int count;
	
	/// <summary>
	/// The five slots match indices 0 to 4 in RefreshVars.
	/// </summary>
	void OnEnable() 
	{ 
		so = serializedObject;
		
		// the number of objects we have, in this case:
		count = 5;
		// create an array for the SerializedProperty
		properties = new SerializedProperty[count];
	}	
	
	void ProgressBar(float value, string label)
	{
		GUILayout.Space(3);
		Rect rect = GUILayoutUtility.GetRect(18, 18);
		EditorGUI.ProgressBar(rect, value, label);
		GUILayout.Space(3);
	}
	
	/// <summary>
	/// Walks a compound property's visible children while their path stays under name, indenting by
	/// depth and expanding only the ones that are folded out.
	/// </summary>
	void PropertyField(SerializedProperty sp, string name)
	{
		if(sp.hasChildren)
		{
			while(sp.propertyPath == name || sp.propertyPath.StartsWith(name + "."))
			{
				EditorGUI.indentLevel = sp.depth;
				bool expand = EditorGUILayout.PropertyField(sp);
				if (!sp.NextVisible(expand)) break;
			}
			// Indent is reset so the fields drawn after a nested property start at the left
			// margin.
			EditorGUI.indentLevel = 0;
		}
		else
		{
			EditorGUILayout.PropertyField(sp);
		}
	}
	
	/// <summary>
	/// Boxed array editor: the first depth-1 row is the size entry with a + button, and later
	/// depth-1 rows are elements with remove, up and down buttons.
	/// </summary>
	void ArrayGUI(SerializedProperty sp, string name)
	{
		EditorGUIUtility.LookLikeControls(120f, 40f);
		GUILayout.Space(4);
		EditorGUILayout.BeginVertical("box");
	
		int index = 0;
		int removeIndex = -1;
		// Kept separately because sp itself is advanced through the children.
		SerializedProperty arrayProperty = sp.Copy();
		SerializedProperty size = null;
		
		bool isFirst = true;
			
		while(sp.propertyPath == name || sp.propertyPath.StartsWith(name + "."))
		{
			EditorGUI.indentLevel = sp.depth;
			
			bool expand;
			
			if(sp.depth == 1 && !isFirst)
			{
				EditorGUILayout.BeginHorizontal();
				
				// WE INSERT THE INDEX BUTTONS HERE - BETWEEN MULTIPLE ARRAY/LIST ELEMENTS
				if(GUILayout.Button("-", GUILayout.Width(24))) removeIndex = index;
				
				expand = EditorGUILayout.PropertyField (sp);
			
				// Up is disabled at index 0 and down at the last index; each move swaps the
				// element with its neighbour.
				GUI.enabled = index > 0;
				if(GUILayout.Button("U", GUILayout.Width(24), GUILayout.Height(18))) arrayProperty.MoveArrayElement(index-1, index);
				
				GUI.enabled = index < arrayProperty.arraySize - 1;
				if(GUILayout.Button("D", GUILayout.Width(24), GUILayout.Height(18))) arrayProperty.MoveArrayElement(index+1, index);
				
				index++;

				GUI.enabled = true;
				EditorGUILayout.EndHorizontal();
			}
			else if(sp.depth == 1)
			{
				isFirst = false;
				
				// Saved so the + buttons can be hidden when the selected objects hold arrays of
				// different lengths.
				size = sp.Copy();
				
				EditorGUILayout.BeginHorizontal();
				
				// THIS IS FIRST, SO WE ONLY SHOW THE ADD BUTTON
				if(!size.hasMultipleDifferentValues)
				{
					if(GUILayout.Button("+", GUILayout.Width(24))) arrayProperty.arraySize += 1;
				}
				
				expand = EditorGUILayout.PropertyField (sp);
				
				EditorGUILayout.EndHorizontal();
			}
			else
			{
				expand = EditorGUILayout.PropertyField (sp);
			}
			
			if (!sp.NextVisible(expand)) break;
		}
		sp.Reset();

		// Deletion is applied after the walk, so the rows drawn this pass keep the indices they
		// were counted with.
		if(removeIndex != -1) arrayProperty.DeleteArrayElementAtIndex(removeIndex);
		
		// size stays null when the array is folded or empty, so no trailing add row is drawn
		// then.
		if(arrayProperty.isExpanded && size != null)
		{
			// HERE WE SHOW THE ADD BUTTONS
			if(!size.hasMultipleDifferentValues)
			{
				EditorGUILayout.BeginHorizontal();
				
				if(GUILayout.Button("+", GUILayout.Width(24))) arrayProperty.arraySize += 1;
				
				GUI.enabled = false; // DISABLE ALL
				// A disabled preview of the last element, labelled with the array length.
				EditorGUILayout.PropertyField (arrayProperty.GetArrayElementAtIndex (arrayProperty.arraySize - 1), new GUIContent(""+arrayProperty.arraySize));
				GUI.enabled = true;
				
				EditorGUILayout.EndHorizontal();
			}
		}
		
		EditorGUI.indentLevel = 0;
		EditorGUILayout.EndVertical();
		
		EditorGUIUtility.LookLikeControls(170f, 80f);
	}	
	
	/// <summary>
	/// A null slot means the field is not serialized, and the draws below skip it.
	/// </summary>
	void RefreshVars()
    {
        properties[0] = so.FindProperty("uiCamera");
        properties[1] = so.FindProperty("text");
        properties[2] = so.FindProperty("background");
        properties[3] = so.FindProperty("appearSpeed");
        properties[4] = so.FindProperty("scalingTransitions");
    }
	
	/// <summary>
	/// Edits a Vector2 under the property's name and writes it back only when the user changed it.
	/// </summary>
	void Vector2Field(SerializedProperty sp) 
	{ 
		EditorGUI.BeginProperty(GUILayoutUtility.GetLastRect(), new GUIContent(), sp);
		EditorGUI.BeginChangeCheck();
		Vector2 vector = EditorGUILayout.Vector2Field(sp.name, sp.vector2Value);
		if (EditorGUI.EndChangeCheck()) 
		{
			sp.vector2Value = vector;
		}
		EditorGUI.EndProperty();
	} 
	
	/// <summary>
	/// Edits a rotation as Euler angles and stores the components from Quaternion.Euler back into
	/// x, y, z and w.
	/// </summary>
	void QuaternionField(SerializedProperty sp)
	{
	  EditorGUI.BeginProperty(GUILayoutUtility.GetLastRect(), new GUIContent(), sp);
	  EditorGUI.BeginChangeCheck();

	  SerializedProperty x = sp.FindPropertyRelative("x");
	  SerializedProperty y = sp.FindPropertyRelative("y");
	  SerializedProperty z = sp.FindPropertyRelative("z");
	  SerializedProperty w = sp.FindPropertyRelative("w");

	  Quaternion quaternion = new Quaternion(x.floatValue, y.floatValue, z.floatValue, w.floatValue);
	  Vector3 euler = EditorGUILayout.Vector3Field(name, quaternion.eulerAngles);

	  if (EditorGUI.EndChangeCheck())
	  {
		Quaternion newValue = Quaternion.Euler(euler);
		x.floatValue = newValue.x;
		y.floatValue = newValue.y;
		z.floatValue = newValue.z;
		w.floatValue = newValue.w;
	  }
	  EditorGUI.EndProperty();
	}
	
	public override void OnInspectorGUI()
	{	
		// Update the serializedProperty in case we have modified it somewhere
		so.Update();
		
		// Fetched again after Update on each pass, because earlier drawing left the properties
		// advanced.
		RefreshVars();
		
		EditorGUIUtility.LookLikeControls(135f, 50f);
		
		// PROPERTIES
		
		// 0
		if(properties[0] != null)
		{
			name = "uiCamera";
			PropertyField(properties[0], name);	
		}
		
		// 1
		if(properties[1] != null)
		{
			name = "text";
			PropertyField(properties[1], name);	
		}
		
		// 2
		if(properties[2] != null)
		{
			name = "background";
			PropertyField(properties[2], name);	
		}
		
		// 3
		if(properties[3] != null)
		{
			name = "appearSpeed";
			// Drawn as a slider from 0 to 40; typed values outside the range are clamped, so 55
			// becomes 40.
			EditorGUILayout.Slider(properties[3], 0, 40);	
		}
		
		// 4
		if(properties[4] != null)
		{
			name = "scalingTransitions";
			PropertyField(properties[4], name);		
		}
		
		
		GUILayout.Space(5);
		GUI.color = new Color(1,1,1, 0.4f);
		
		GUILayout.BeginHorizontal();
		GUILayout.FlexibleSpace();
		
		GUILayout.Label("Created by");
		
		GUI.color = new Color(1,1,1, 0.7f);
		if (GUILayout.Button("Inspector++", GUILayout.Width(85), GUILayout.Height(15)))
		{
			Application.OpenURL("http://forum.unity3d.com/threads/136727-Inspector-Meh-to-WOW-inspectors");
		}
		GUILayout.EndHorizontal();
		
		// Colour is restored to opaque so nothing drawn later is tinted.
		GUI.color = new Color(1,1,1, 1);

		
		// Writes every change from this pass back to the targets.
		so.ApplyModifiedProperties();
	}
}
