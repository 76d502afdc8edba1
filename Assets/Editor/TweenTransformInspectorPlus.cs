/*
 * Draws the multi-object inspector for TweenTransform components through the serialized object.
 * OnEnable caches it with nine property slots. Each OnInspectorGUI call refreshes values, re-finds
 * the slots by field name, draws each one that is present and applies the edits to all selected
 * objects. No scene-view handles are drawn here, so every change in this editor goes through the
 * serialized path.
 */
using UnityEditor;
using UnityEngine;

[CanEditMultipleObjects]
[CustomEditor(typeof(TweenTransform))]
public class TweenTransformInspectorPlus : Editor
{
	private SerializedObject so;
	private SerializedProperty[] properties;
	/// <summary>
	/// Holds the field name being drawn; QuaternionField takes its label from here.
	/// </summary>
	private string name;
	int count;
	
	private void OnEnable()
	{
		so =  serializedObject;
		count = 9;
		properties = new SerializedProperty[count];
	}
	
	
	private void ProgressBar (float value, string label)
 {
  // Get a rect for the progress bar using the same margins as a textfield:
  GUILayout.Space(3);
  Rect rect = GUILayoutUtility.GetRect (18, 18);
  EditorGUI.ProgressBar (rect, value, label);
  GUILayout.Space(3);
 }

	/// <summary>
	/// Draws a compound property as one block: the walk continues while the path is name or begins
	/// with name plus a dot, indenting by depth and opening children only where a foldout is
	/// expanded.
	/// </summary>
	void PropertyField(SerializedProperty sp, string name)
	{
		if (sp.hasChildren)
		{
			while (sp.propertyPath == name || sp.propertyPath.StartsWith(name + "."))
			{
				EditorGUI.indentLevel = sp.depth;
				
				if (!sp.NextVisible(EditorGUILayout.PropertyField(sp)))
					break;
			}
		}
		else
			EditorGUILayout.PropertyField(sp);
	}
	
	/// <summary>
	/// The first depth-1 entry is taken as the array size; later ones are elements, each with "-",
	/// "U" and "D" buttons tracked by the counter i.
	/// </summary>
	void ArrayGUI(SerializedProperty sp, string name)
	{
		EditorGUIUtility.LookLikeControls(120, 40);
		GUILayout.Space(4);
		EditorGUILayout.BeginVertical("box");
		int i = 0, del = -1;
		SerializedProperty array = sp.Copy(), spArraySize = null;
		bool firstRun = true;
		
		while (sp.propertyPath == name || sp.propertyPath.StartsWith(name + "."))
		{
			EditorGUI.indentLevel = sp.depth;
			bool next;
			
			if (sp.depth == 1 && !firstRun)
			{
				EditorGUILayout.BeginHorizontal();
				if (GUILayout.Button("-", GUILayout.Width(24)))
					del = i;
				next = EditorGUILayout.PropertyField(sp);
				GUI.enabled = (i > 0);
				if (GUILayout.Button("U", GUILayout.Width(24), GUILayout.Height(18)))
					array.MoveArrayElement(i - 1, i);
				// Down is enabled only below the last index; for a 4-element array it is off at i
				// = 3.
				GUI.enabled = (i < array.arraySize - 1);
				if (GUILayout.Button("D", GUILayout.Width(24), GUILayout.Height(18)))
					array.MoveArrayElement(i + 1, i);
				i++;
				GUI.enabled = true;
				EditorGUILayout.EndHorizontal();
			}
			else if (sp.depth == 1)
			{
				firstRun = false;
				spArraySize = sp.Copy();
				
				EditorGUILayout.BeginHorizontal();
				// The add button is hidden when the selected objects have arrays of different
				// lengths.
				if (!spArraySize.hasMultipleDifferentValues && GUILayout.Button("+", GUILayout.Width(24)))
					array.arraySize += 1;
				next = EditorGUILayout.PropertyField(sp);
				EditorGUILayout.EndHorizontal();
			}
			else
				next = EditorGUILayout.PropertyField(sp);
			
			if (!sp.NextVisible(next))
				break;
		}
		
		// Returns the iterator to its start so a caller reusing sp does not continue from where
		// the walk stopped.
		sp.Reset();
		
		if (del != -1)
			array.DeleteArrayElementAtIndex(del);
		
		if (array.isExpanded && !spArraySize.hasMultipleDifferentValues)
		{
			EditorGUILayout.BeginHorizontal();
			if (GUILayout.Button("+", GUILayout.Width(24)))
				array.arraySize += 1;
			GUI.enabled = false;
			// Read-only echo of the last element, labelled with the element count.
			EditorGUILayout.PropertyField(array.GetArrayElementAtIndex(array.arraySize - 1), new GUIContent("" + array.arraySize));
			GUI.enabled = true;
			EditorGUILayout.EndHorizontal();
		}
		
		EditorGUI.indentLevel = 0;
		EditorGUILayout.EndVertical();
		EditorGUIUtility.LookLikeControls(170, 80);
	}
	
	/// <summary>
	/// These indices must match the reads in OnInspectorGUI; this set has no updateTable slot, so
	/// from "method" onward each index is one lower than in the scale inspector.
	/// </summary>
	private void RefreshVars()
	{
		properties[0] = so.FindProperty("from");
		properties[1] = so.FindProperty("to");
		properties[2] = so.FindProperty("method");
		properties[3] = so.FindProperty("style");
		properties[4] = so.FindProperty("duration");
		properties[5] = so.FindProperty("steeperCurves");
		properties[6] = so.FindProperty("tweenGroup");
		properties[7] = so.FindProperty("eventReceiver");
		properties[8] = so.FindProperty("callWhenFinished");
	}
	
	void Vector2Field(SerializedProperty sp)
	{
		EditorGUI.BeginProperty(GUILayoutUtility.GetLastRect(), new GUIContent(), sp);
		EditorGUI.BeginChangeCheck();
		// Writes back only when the field was edited, so a multi-selection with differing values
		// is not flattened to one.
		Vector2 newValue = EditorGUILayout.Vector2Field(sp.name, sp.vector2Value);
		if (EditorGUI.EndChangeCheck())
			sp.vector2Value = newValue;
		EditorGUI.EndProperty();
	}
	
	void QuaternionField(SerializedProperty sp)
	{
        EditorGUI.BeginProperty(GUILayoutUtility.GetLastRect(), new GUIContent(), sp);
		EditorGUI.BeginChangeCheck();
		SerializedProperty x = sp.FindPropertyRelative("x");
		SerializedProperty y = sp.FindPropertyRelative("y");
		SerializedProperty z = sp.FindPropertyRelative("z");
		SerializedProperty w = sp.FindPropertyRelative("w");
		
		// Converts the stored components to Euler angles for editing and back with
		// Quaternion.Euler on a change.
		Quaternion oldValue = new Quaternion(x.floatValue, y.floatValue, z.floatValue, w.floatValue);
		Vector3 newValue = EditorGUILayout.Vector3Field(name, oldValue.eulerAngles);
		if (EditorGUI.EndChangeCheck())
		{
			Quaternion quat = Quaternion.Euler(newValue);
			x.floatValue = quat.x;
			y.floatValue = quat.y;
			z.floatValue = quat.z;
			w.floatValue = quat.w;
		}
		EditorGUI.EndProperty();
	}
	
	/// <summary>
	/// Implement this function to make a custom inspector.
	/// (remember you need a [CustomEditor(typeof(ClassName))] attribute to specify what class this is the inspector for
	/// also if using multi-class editing use; [CanEditMultipleObjects] instead, to enable this editor for multiple classes)
	/// http://unity3d.com/support/documentation/ScriptReference/Editor.html
	/// </summary>
	public override void OnInspectorGUI()
	{
		// Values are pulled in first and pushed out last; without ApplyModifiedProperties every
		// edit made in between would be discarded.
		so.Update();
		
		RefreshVars();
		
		EditorGUIUtility.LookLikeControls(135, 50);
		
		SerializedProperty p;
		p = properties[0]; if (p != null) { name = "from"; { PropertyField(p, name); } }
		p = properties[1]; if (p != null) { name = "to"; { PropertyField(p, name); } }
		p = properties[2]; if (p != null) { name = "method"; { PropertyField(p, name); } }
		p = properties[3]; if (p != null) { name = "style"; { PropertyField(p, name); } }
		// The duration slider runs from 0 to 15, a wider range than the scale inspector's 0 to 10.
		p = properties[4]; if (p != null) { name = "duration"; { EditorGUILayout.Slider(p, 0f, 15f); } }
		p = properties[5]; if (p != null) { name = "steeperCurves"; { PropertyField(p, name); } }
		// A negative group is raised to 0 only when the whole selection shares one value.
		p = properties[6]; if (p != null) { name = "tweenGroup"; { if (!p.hasMultipleDifferentValues) p.intValue = Mathf.Max(0, p.intValue); EditorGUILayout.PropertyField(p); } }
		p = properties[7]; if (p != null) { name = "eventReceiver"; { PropertyField(p, name); } }
		p = properties[8]; if (p != null) { name = "callWhenFinished"; { PropertyField(p, name); } }
		
		//EXTRAS
		GUILayout.Space(5);
		GUI.color = new Color(1, 1, 1, 0.4f);
		GUILayout.BeginHorizontal();
		GUILayout.FlexibleSpace();
		GUILayout.Label("Created by");
		GUI.color = new Color(1, 1, 1, 0.7f);
		if (GUILayout.Button("Inspector++", GUILayout.Width(85), GUILayout.Height(15)))
			Application.OpenURL("http://forum.unity3d.com/threads/136727-Inspector-Meh-to-WOW-inspectors");
		GUILayout.EndHorizontal();

		// Restores full opacity after the dimmed credit row so later inspector drawing is not
		// tinted.
		GUI.color = new Color(1, 1, 1, 1);
		
		so.ApplyModifiedProperties();
	}
}
