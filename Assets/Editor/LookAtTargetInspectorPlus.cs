/*
 * Draws a multi-object inspector for LookAtTarget with three fields: level as an integer held at
 * zero or above, target through PropertyField, and speed as a slider from 0 to 24. Each pass
 * refreshes from the targets, refetches the properties by path, draws them and then applies the
 * changes. The helpers follow the same pattern as the other inspectors here.
 */
using UnityEngine;
using UnityEditor;

[CustomEditor(typeof(LookAtTarget))][CanEditMultipleObjects]
public class LookAtTargetInspectorPlus : Editor 
{
	private SerializedObject so;
	private SerializedProperty[] properties;
	
	private string name;
	private int count;
	
	/// <summary>
	/// Allocates one slot per field. The slots are filled again on every OnInspectorGUI call.
	/// </summary>
	private void OnEnable()
	{
		so = serializedObject;
		
		
		count = 3;
		properties = new SerializedProperty[count];
	}
	
	private void ProgressBar(float value, string label)
	{
		GUILayout.Space(3);
		Rect rect = GUILayoutUtility.GetRect(18, 18);
		EditorGUI.ProgressBar(rect, value, label);
		GUILayout.Space(3);
	}
	
	/// <summary>
	/// Draws sp alone when it has no children. Otherwise it steps through the visible descendants
	/// with NextVisible, stopping at the first path outside name or the dot-prefixed paths below
	/// it.
	/// </summary>
	private void PropertyField(SerializedProperty sp, string name)
	{
		if (sp.hasChildren)
		{
			while (true)
			{
				if (sp.propertyPath != name && !sp.propertyPath.StartsWith(name + "."))
				{ break; }
				EditorGUI.indentLevel = sp.depth;
				bool expanded = EditorGUILayout.PropertyField(sp);
				if (!sp.NextVisible(expanded))
				{ break; }
			}
		}
		else
		{ EditorGUILayout.PropertyField(sp); }
	}

	/// <summary>
	/// List editor for array-valued fields. The buttons act on the copied array handle, while sp is
	/// the walking iterator and ends up reset.
	/// </summary>
	private void ArrayGUI(SerializedProperty sp, string name)
	{
		EditorGUIUtility.LookLikeControls(120, 40);
		
		GUILayout.Space(4);
		EditorGUILayout.BeginVertical("box");
		
		int index = 0, removeIndex = -1;
		SerializedProperty array = sp.Copy();
		SerializedProperty sizeCpy = null;
		bool first = true;
		
		while (true)
		{
			if (sp.propertyPath != name && !sp.propertyPath.StartsWith(name + "."))
			{ break; }
			EditorGUI.indentLevel = sp.depth;
			
			bool expanded;
			if (sp.depth == 1 && !first)
			{
				EditorGUILayout.BeginHorizontal();
				if (GUILayout.Button("-", GUILayout.Width(24)))
				{ removeIndex = index; }
				expanded = EditorGUILayout.PropertyField(sp);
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
		
		sp.Reset();
		
		// Deleting only after the loop keeps element indices stable while rows are drawn. Clicking
		// "-" at index 1 removes element 1 once the walk is over.
		if (removeIndex != -1)
		{ array.DeleteArrayElementAtIndex(removeIndex); }
		
		if (array.isExpanded && !sizeCpy.hasMultipleDifferentValues)
		{
			EditorGUILayout.BeginHorizontal();
			if (GUILayout.Button("+", GUILayout.Width(24)))
			{ array.arraySize += 1; }
			GUI.enabled = false;
			EditorGUILayout.PropertyField(array.GetArrayElementAtIndex(array.arraySize - 1), new GUIContent("" + array.arraySize));
			GUI.enabled = true;
			EditorGUILayout.EndHorizontal();
		}
		
		EditorGUI.indentLevel = 0;
		
		EditorGUILayout.EndVertical();
		
		EditorGUIUtility.LookLikeControls(170, 80);
	}
		
	/// <summary>
	/// The paths must match the serialized field names on the target. An unmatched path gives null,
	/// and that field is skipped.
	/// </summary>
	private void RefreshVars()
	{
		properties[0] = so.FindProperty("level");
		properties[1] = so.FindProperty("target");
		properties[2] = so.FindProperty("speed");
	}	
	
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
	/// Euler-angle view of a quaternion property, read from its x, y, z and w children and written
	/// back as all four on edit.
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
		// Pulls current values from the selected objects so the fields show fresh data.
		so.Update();
		
		RefreshVars();
		EditorGUIUtility.LookLikeControls(135, 50);	
		
		SerializedProperty p = properties[0];
		if (p != null)
		{
			name = "level";
			// Raises a negative level to 0, so -3 becomes 0. It is skipped when the selected
			// objects disagree, because writing intValue would set one value on all of them.
			if (!p.hasMultipleDifferentValues) p.intValue = Mathf.Max(0, p.intValue);
			EditorGUILayout.PropertyField(p);
		}
		p = properties[1];
		if (p != null)
		{
			name = "target";
			PropertyField(p, name);
		}
		p = properties[2];
		if (p != null)
		{
			name = "speed";
			// The slider keeps speed between 0 and 24.
			EditorGUILayout.Slider(p, 0, 24);
		}
		
		GUILayout.Space(5);
		GUI.color = new Color(1, 1, 1, 0.4f);
		GUILayout.BeginHorizontal();
		GUILayout.FlexibleSpace();
		GUILayout.Label("Created by");
		GUI.color = new Color(1, 1, 1, 0.7f);
		if (GUILayout.Button("Inspector++", GUILayout.Width(85), GUILayout.Height(15)))
		{ Application.OpenURL("http://forum.unity3d.com/threads/136727-Inspector-Meh-to-WOW-inspectors"); }
		GUILayout.EndHorizontal();
		GUI.color = new Color(1, 1, 1, 1);
		
		// Pushes the clamped level and any edits back to the targets.
		so.ApplyModifiedProperties();
	}
}
