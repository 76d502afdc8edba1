/*
 * Draws a custom Unity inspector for DownloadTexture components that shows only the serialized url
 * field, followed by a dimmed credit row. Every pass updates the serialized object, looks url up
 * again because drawing can move the property iterator, and draws it. It then applies the edits to
 * all selected objects.
 */
using UnityEngine;
using UnityEditor;

[CanEditMultipleObjects]
[CustomEditor(typeof(DownloadTexture))]
public class DownloadTextureInspectorPlus : Editor
{
	/// <summary>
	/// Cached serializedObject covering the selected targets, set in OnEnable before any drawing.
	/// </summary>
	SerializedObject so;
	/// <summary>
	/// Holds the url property, refilled each pass by RefreshVars; null when the target has no such
	/// field.
	/// </summary>
	SerializedProperty[] properties;
	/// <summary>
	/// Path prefix passed to PropertyField, set just before the call.
	/// </summary>
	string name;
	int count;
	
	/// <summary>
	/// Runs before OnInspectorGUI; the array needs one slot because RefreshVars writes only index
	/// 0.
	/// </summary>
	void OnEnable()
	{
		so = serializedObject;
		count = 1;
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
	/// For a field with children, walks the visible properties whose path equals name or starts
	/// with name plus a dot, advancing sp itself; a leaf is drawn directly.
	/// </summary>
	void PropertyField(SerializedProperty sp, string name)
	{
		if(sp.hasChildren) //enter children of type class
		{       
			// The trailing dot in the prefix test keeps siblings whose names merely begin with
			// name, such as "urlX" for "url", out of the walk.
			while (sp.propertyPath == name || sp.propertyPath.StartsWith(name + "."))
			{
				EditorGUI.indentLevel = sp.depth; //indent GUI
				// Indentation follows property depth, so nested children appear under their
				// parent.
				bool wasExpanded = EditorGUILayout.PropertyField(sp);
				// A collapsed foldout returns false here, so NextVisible skips that subtree;
				// reaching the end of the visible properties stops the loop.
				if (!sp.NextVisible(wasExpanded)) break;
			}
		}    
		else
		{       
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
	
	void RefreshVars()
	{
		// Refetched each pass because PropertyField moves the iterator past url.
		properties[0] = so.FindProperty("url");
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
		// Reads fresh values from the targets before anything is drawn.
		so.Update();
		RefreshVars();
		
		// Sets the label and field widths for the controls below.
		EditorGUIUtility.LookLikeControls(135.0f, 50.0f);	
  		
		
		SerializedProperty n0 = properties[0];
		// The field is skipped when the target has no url property.
		if(n0 != null)
		{
			// Must match the property path so the walk begins inside url's own subtree.
			name = "url";
			
			PropertyField(n0, name);
			
		}
		
		GUILayout.Space(5);		
		
		// The credit label is drawn at 40 percent alpha and the button at 70 percent.
		GUI.color = new Color(1, 1, 1, .4f);
		
		GUILayout.BeginHorizontal();
		
		GUILayout.FlexibleSpace();
		
		GUILayout.Label("Created by");
		
		GUI.color = new Color(1, 1, 1, .7f);
		
		if(GUILayout.Button("Inspector++", GUILayout.Width(85), GUILayout.Height(15)))
			Application.OpenURL("http://forum.unity3d.com/threads/136727-Inspector-Meh-to-WOW-inspectors");
		
		GUILayout.EndHorizontal();
		
		// Restores an opaque white tint so drawing after this editor is unaffected.
		GUI.color = new Color(1, 1, 1, 1);
		
		// Applies the edits of this pass to the selected targets; skipping this would discard
		// them.
		so.ApplyModifiedProperties();
	}
}
