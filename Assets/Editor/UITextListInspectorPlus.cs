/*
 * Draws a custom inspector for UITextList components that can edit several selected objects at
 * once. Each repaint pulls the serialized state with Update and re-fetches eleven properties by
 * field name in RefreshVars. Each property is then drawn as a plain field, through the
 * child-walking PropertyField, or in the boxed ArrayGUI editor with add, remove and reorder
 * buttons. Every edit is written back at the end with ApplyModifiedProperties. Three numeric
 * fields are clamped to non-negative values before they are drawn, and a dimmed credit row with a
 * link button closes the panel.
 */
using System;
using UnityEngine;
using UnityEditor;

#pragma warning disable 0414
#pragma warning disable 0219

[CustomEditor(typeof(UITextList))]
[CanEditMultipleObjects]
public class UITextListInspectorPlus : Editor 
{ 
	/// <summary>
	/// Cached serializedObject of the inspected targets; set in OnEnable and read by every other
	/// method.
	/// </summary>
	SerializedObject so;
	/// <summary>
	/// Slots filled by RefreshVars; the drawing helpers advance these iterators, so they are
	/// fetched again on every pass.
	/// </summary>
	SerializedProperty[] properties;
	
	/// <summary>
	/// Path of the property being drawn, set just before each helper call; QuaternionField also
	/// uses it as its label.
	/// </summary>
	string name;
	int count;
	
	/// <summary>
	/// The array length must be the highest index RefreshVars writes plus one (10 + 1 = 11).
	/// </summary>
	void OnEnable() 
	{ 
		so = serializedObject;
		
		// the number of objects we have, in this case:
		count = 11;
		// create an array for the SerializedProperty
		properties = new SerializedProperty[count];
	}	
	
	/// <summary>
	/// Reserves an 18-pixel-high row with 3 pixels above and below and fills it as a labelled bar,
	/// with value as the fill fraction.
	/// </summary>
	void ProgressBar(float value, string label)
	{
		GUILayout.Space(3);
		Rect rect = GUILayoutUtility.GetRect(18, 18);
		EditorGUI.ProgressBar(rect, value, label);
		GUILayout.Space(3);
	}
	
	/// <summary>
	/// Compound properties are drawn one visible child at a time, indented by depth, until the path
	/// leaves name and its dotted sub-paths; NextVisible(expand) only descends into children that
	/// are folded out. Leaf properties get a single field.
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
		}
		else
		{
			EditorGUILayout.PropertyField(sp);
		}
	}
	
	/// <summary>
	/// Draws an array inside a box. The first depth-1 entry is taken as the size row and gets a +
	/// button, each later depth-1 entry is an element row with -, U and D buttons, and deeper
	/// entries are drawn as nested fields.
	/// </summary>
	void ArrayGUI(SerializedProperty sp, string name)
	{
		EditorGUIUtility.LookLikeControls(120f, 40f);
		GUILayout.Space(4);
		EditorGUILayout.BeginVertical("box");
	
		int index = 0;
		int removeIndex = -1;
		// The copy keeps a handle on the array itself, because NextVisible moves sp forward during
		// the walk.
		SerializedProperty arrayProperty = sp.Copy();
		SerializedProperty size = null;
		
		bool isFirst = true;
			
		while(sp.propertyPath == name || sp.propertyPath.StartsWith(name + "."))
		{
			EditorGUI.indentLevel = sp.depth;
			
			bool expand;
			
			// index counts element rows only, so the first element after the size row is index 0.
			if(sp.depth == 1 && !isFirst)
			{
				EditorGUILayout.BeginHorizontal();
				
				// WE INSERT THE INDEX BUTTONS HERE - BETWEEN MULTIPLE ARRAY/LIST ELEMENTS
				if(GUILayout.Button("-", GUILayout.Width(24))) removeIndex = index;
				
				expand = EditorGUILayout.PropertyField (sp);
			
				// U is disabled on the first element and D on the last. With three elements, index
				// 0 disables U and index 2 disables D. Moving the neighbour into this slot swaps
				// the two.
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

		// Removal is applied after the walk, so the element rows drawn this pass still match the
		// indices counted in it.
		if(removeIndex != -1) arrayProperty.DeleteArrayElementAtIndex(removeIndex);
		
		// size stays null when the array is folded or nothing was drawn, so the trailing add row
		// is skipped then.
		if(arrayProperty.isExpanded && size != null)
		{
			// HERE WE SHOW THE ADD BUTTONS
			if(!size.hasMultipleDifferentValues)
			{
				EditorGUILayout.BeginHorizontal();
				
				if(GUILayout.Button("+", GUILayout.Width(24))) arrayProperty.arraySize += 1;
				
				GUI.enabled = false; // DISABLE ALL
				// The disabled field mirrors the last element and is labelled with the array
				// length, so the third element of a three-item array shows as 3.
				if(arrayProperty.arraySize > 0) EditorGUILayout.PropertyField (arrayProperty.GetArrayElementAtIndex (arrayProperty.arraySize - 1), new GUIContent(""+arrayProperty.arraySize));
				GUI.enabled = true;
				
				EditorGUILayout.EndHorizontal();
			}
		}
		
		EditorGUI.indentLevel = 0;
		EditorGUILayout.EndVertical();
		
		EditorGUIUtility.LookLikeControls(170f, 80f);
	}	
	
	/// <summary>
	/// FindProperty returns null for fields that are not serialized on the inspected type, which is
	/// why each draw below is guarded.
	/// </summary>
	void RefreshVars()
    {
		properties[0] = so.FindProperty("style");
        properties[1] = so.FindProperty("textLabel");
        properties[2] = so.FindProperty("maxWidth");
        properties[3] = so.FindProperty("maxHeight");
        properties[4] = so.FindProperty("maxEntries");
        properties[5] = so.FindProperty("supportScrollWheel");
        properties[6] = so.FindProperty("mSeparator");
        properties[7] = so.FindProperty("mParagraphs");
        properties[8] = so.FindProperty("mScroll");
        properties[9] = so.FindProperty("mSelected");
        properties[10] = so.FindProperty("mTotalLines");
    }
	
	/// <summary>
	/// Draws a Vector2 labelled with the property's own name. BeginProperty ties the row to the
	/// property, and the value is written back only when the user edited it.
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
	/// Shows the rotation as Euler angles and, on edit, converts back with Quaternion.Euler into
	/// the x, y, z and w components; the identity rotation (0,0,0,1) appears as (0,0,0).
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
		
		// Fetched after Update and again on every pass, since the helpers below leave the cached
		// properties advanced.
		RefreshVars();
		
		EditorGUIUtility.LookLikeControls(135f, 50f);
		
		// PROPERTIES
		
		// 0
		if(properties[0] != null)
		{
			name = "style";
			PropertyField(properties[0], name);	
		}
		
		// 1
		if(properties[1] != null)
		{
			name = "textLabel";
			PropertyField(properties[1], name);	
		}
		
		// 2
		if(properties[2] != null)
		{
			name = "maxWidth";
			// Negative widths are raised to 0, so -5 becomes 0. The clamp is skipped when the
			// selected objects disagree, so one value is not forced onto all of them.
			if (!properties[2].hasMultipleDifferentValues) properties[2].floatValue = Mathf.Max(0f, properties[2].floatValue);
			EditorGUILayout.PropertyField(properties[2]);	
		}
		
		// 3
		if(properties[3] != null)
		{
			name = "maxHeight";
			if (!properties[3].hasMultipleDifferentValues) properties[3].floatValue = Mathf.Max(0f, properties[3].floatValue);
			EditorGUILayout.PropertyField(properties[3]);	
		}
		
		// 4
		if(properties[4] != null)
		{
			name = "maxEntries";
			// The same clamp applies to the integer entry limit.
			if (!properties[4].hasMultipleDifferentValues) properties[4].intValue = Mathf.Max(0, properties[4].intValue);
			EditorGUILayout.PropertyField(properties[4]);	
		}
		
		// 5
		if(properties[5] != null)
		{
			name = "supportScrollWheel";
			PropertyField(properties[5], name);	
		}
		
		// 6
		if(properties[6] != null)
		{
			name = "mSeparator";
			ArrayGUI(properties[6], name);
		}
		
		// 7
		if(properties[7] != null)
		{
			name = "mParagraphs";
			PropertyField(properties[7], name);
		}
		
		// 8
		if(properties[8] != null)
		{
			name = "mScroll";
			EditorGUILayout.PropertyField(properties[8]);	
		}
		
		// 9
		if(properties[9] != null)
		{
			name = "mSelected";
			PropertyField(properties[9], name);
		}
		
		// 10
		if(properties[10] != null)
		{
			name = "mTotalLines";
			EditorGUILayout.PropertyField(properties[10]);	
		}
		
		
		GUILayout.Space(5);
		// Dims the credit label to 40 percent alpha; the button after it is drawn at 70 percent.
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
		
		// Opaque colour is restored so later inspector drawing is not tinted.
		GUI.color = new Color(1,1,1, 1);

		
		// Writes back every change made this pass, including the clamps and array button edits;
		// without this call they would be discarded.
		so.ApplyModifiedProperties();
	}
}
