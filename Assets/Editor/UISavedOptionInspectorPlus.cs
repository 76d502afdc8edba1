/*
 * Draws the inspector for one or more selected UISavedOption objects, showing only the serialized
 * keyName field and a credit row. OnEnable caches the serialized object. Each OnInspectorGUI pass
 * refreshes it, looks keyName up again via RefreshVars, draws it through PropertyField and applies
 * any edits back to the targets.
 */
using UnityEditor;
using UnityEngine;
using System;

[CustomEditor(typeof(UISavedOption))]
[CanEditMultipleObjects]
public class UISavedOptionInspectorPlus : Editor
{
	private SerializedObject so;
	/// <summary>
	/// One slot, filled with keyName on every pass; it is null when the target has no such
	/// serialized field.
	/// </summary>
	private SerializedProperty[] properties;

	private string name;


	private int count;

	void OnEnable () {
		so = serializedObject;

		count = 1;
		
		properties = new SerializedProperty[count];

	}

	/// <summary>
	/// Draws a bar filled to value, from 0 to 1, in an 18-pixel-high rect with 3 pixels of space
	/// above and below.
	/// </summary>
	private void ProgressBar (float value, string label) {
		// Get a rect for the progress bar using the same margins as a textfield:
		GUILayout.Space(3);
		Rect rect = GUILayoutUtility.GetRect (18, 18);
		EditorGUI.ProgressBar (rect, value, label);
		GUILayout.Space(3);
	}
	
	/// <summary>
	/// For a property with children, it walks forward with NextVisible, opening only expanded
	/// foldouts. It stops at the first path that neither equals name nor starts with name plus a
	/// dot.
	/// </summary>
	private void PropertyField (SerializedProperty sp, string name) {
		if (sp.hasChildren) {
			//property has child variables - obtain them.		
			while (true) {
				if (sp.propertyPath != name && !sp.propertyPath.StartsWith(name + ".")) break;
				EditorGUI.indentLevel = sp.depth;
				bool expanded = EditorGUILayout.PropertyField (sp);
				if (!sp.NextVisible(expanded)) break;
			}
		} else {
			EditorGUILayout.PropertyField (sp);
		}
	}
	
	private void ArrayGUI (SerializedProperty sp, string name) {
		EditorGUIUtility.LookLikeControls (120, 40);
		GUILayout.Space(4);
		EditorGUILayout.BeginVertical("box");
		
		int index = 0;
		int elementToDelete = -1;
		
		// copy keeps pointing at the array, so add, move and delete act on it after sp has been
		// advanced past it.
		SerializedProperty copy = sp.Copy();
		
		SerializedProperty topArraySizeProp = null;
		bool first = true;
			
		//Loop thugh all variables. Usually just one variable, but 'Size' may be hidden in another foldout.
		while (true) {
			//Break if we have found another variable to this one
			if (sp.propertyPath != name && !sp.propertyPath.StartsWith(name + ".")) break;
			
			EditorGUI.indentLevel = sp.depth;
			
			bool expanded = false;
				
			//Array elements follow the size variable
			if (sp.depth == 1 && !first) {
				EditorGUILayout.BeginHorizontal();
				
				//Delete button
				if (GUILayout.Button (new GUIContent ("-"), GUILayout.Width (24))) {
					// Only one row per pass can be marked; the deletion happens after the loop.
					elementToDelete = index;
				}
				
				//Show the variable
				expanded = EditorGUILayout.PropertyField (sp);
				
				//Move up button
				GUI.enabled = index > 0;
				if (GUILayout.Button(new GUIContent ("U"),GUILayout.Width(24),GUILayout.Height (18))) {
					// Swaps this row with the one above, e.g. row 1 trades places with row 0; the
					// button is disabled on row 0.
					copy.MoveArrayElement (index-1, index);
				}

				//Move down button
				GUI.enabled = index < copy.arraySize-1;
				if (GUILayout.Button(new GUIContent ("D"),GUILayout.Width(24),GUILayout.Height (18))) {
					copy.MoveArrayElement (index+1, index);
				}
				index++;

				GUI.enabled = true;
				
				EditorGUILayout.EndHorizontal();

			} else if (sp.depth == 1) {
				first = false;
				topArraySizeProp = sp.Copy();
				EditorGUILayout.BeginHorizontal();
				// The plus button is hidden when the selected objects disagree on the array size.
				if (!topArraySizeProp.hasMultipleDifferentValues && GUILayout.Button(new GUIContent("+"),GUILayout.Width(24))) {
					copy.arraySize += 1;
				}
				expanded = EditorGUILayout.PropertyField (sp);
				EditorGUILayout.EndHorizontal();
				
			} else {
				expanded = EditorGUILayout.PropertyField (sp);
			}
			if (!sp.NextVisible(expanded)) break;
		}
			
		//Reset variable to not modify the serializedObject (hack probably)
		sp.Reset();
		
		// Runs at most once per pass, after all rows are drawn.
		if (elementToDelete != -1) {
			copy.DeleteArrayElementAtIndex (elementToDelete);
		}

		//If is expanded, then show "add new" field
		if (copy.isExpanded && !topArraySizeProp.hasMultipleDifferentValues) {
			EditorGUILayout.BeginHorizontal();
			if (GUILayout.Button(new GUIContent("+"),GUILayout.Width(24))) {
				copy.arraySize += 1;
			}
			GUI.enabled = false;
			// A disabled field previews the last element, labelled with the count, e.g. "3" for
			// three elements.
			EditorGUILayout.PropertyField (copy.GetArrayElementAtIndex (copy.arraySize-1), new GUIContent(""+(copy.arraySize)));
			GUI.enabled = true;
			EditorGUILayout.EndHorizontal();
		}
		
		EditorGUI.indentLevel = 0;
			
		EditorGUILayout.EndVertical();
		
		EditorGUIUtility.LookLikeControls (170, 80);
	}

	/// <summary>
	/// Looked up each pass rather than once in OnEnable; a missing field gives null and is skipped.
	/// </summary>
	private void RefreshVars () {
		properties[0] = so.FindProperty("keyName");
		
	}
	
	private void Vector2Field (SerializedProperty sp) {
		// The change check writes vector2Value only after a real edit, so an untouched field
		// leaves differing multi-selection values alone.
		EditorGUI.BeginProperty(GUILayoutUtility.GetLastRect(), new GUIContent(), sp);
		EditorGUI.BeginChangeCheck();
		
		Vector2 value = EditorGUILayout.Vector2Field(sp.name, sp.vector2Value);
		
		if (EditorGUI.EndChangeCheck()) {
			sp.vector2Value = value;
		}
		
		EditorGUI.EndProperty();
	}
	
	private void QuaternionField (SerializedProperty sp) {
		EditorGUI.BeginProperty(GUILayoutUtility.GetLastRect(), new GUIContent(), sp);
		EditorGUI.BeginChangeCheck();
		
		SerializedProperty x = sp.FindPropertyRelative("x");
		SerializedProperty y = sp.FindPropertyRelative("y");
		SerializedProperty z = sp.FindPropertyRelative("z");
		SerializedProperty w = sp.FindPropertyRelative("w");
		Quaternion value = new Quaternion(x.floatValue, y.floatValue, z.floatValue, w.floatValue);
		
		// On change, the edited angles are turned back into a quaternion with Quaternion.Euler and
		// stored component by component.
		Vector3 euler = EditorGUILayout.Vector3Field(name, value.eulerAngles);
		
		if (EditorGUI.EndChangeCheck()) {
			Quaternion newValue = Quaternion.Euler(euler);
			x.floatValue = newValue.x;
			y.floatValue = newValue.y;
			z.floatValue = newValue.z;
			w.floatValue = newValue.w;
		}
		
		EditorGUI.EndProperty();
	}
	
	public override void OnInspectorGUI () {
		// Must run before RefreshVars and drawing so the values reflect the current targets.
		so.Update();
		
		RefreshVars();
		
		EditorGUIUtility.LookLikeControls(135, 50);		
		
		SerializedProperty sp;
		sp = properties[0];
		if (sp != null) {
			name = "keyName";
			PropertyField(sp, name);
		}

		
		GUILayout.Space(5);
		// Dims the credit row; alpha returns to 1 before the row ends.
		GUI.color = new Color(1,1,1,0.4f);
		GUILayout.BeginHorizontal();
		GUILayout.FlexibleSpace();
		GUILayout.Label("Created by");
		GUI.color = new Color(1, 1, 1, 0.7f);
		if (GUILayout.Button("Inspector++",GUILayout.Width(85),GUILayout.Height(15))) {
			Application.OpenURL("http://forum.unity3d.com/threads/136727-Inspector-Meh-to-WOW-inspectors");
		}
		GUI.color = new Color (1,1,1,1);
		GUILayout.EndHorizontal();
		so.ApplyModifiedProperties();
	}
}
