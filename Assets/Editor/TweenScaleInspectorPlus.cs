/*
 * Draws a multi-object inspector and scene-view handles for TweenScale components. OnEnable caches
 * the serialized object and a ten-slot property array. Each OnInspectorGUI call refreshes values
 * from the targets, re-finds the properties by field name, draws the ones that exist and applies
 * the edits back. OnSceneGUI bypasses the serialized object: it reads and writes the "from" and
 * "to" fields of the first target by reflection, using two scale handles placed either side of the
 * object. The shared name field tells the helpers which field the current call concerns, so it is
 * set before each helper runs.
 */
using UnityEditor;
using UnityEngine;
using System.Reflection;

[CanEditMultipleObjects]
[CustomEditor(typeof(TweenScale))]
public class TweenScaleInspectorPlus : Editor
{
	private SerializedObject so;
	/// <summary>
	/// RefreshVars fills the slots in a fixed order that the index reads in OnInspectorGUI depend
	/// on; a slot is null when the target has no field of that name.
	/// </summary>
	private SerializedProperty[] properties;
	/// <summary>
	/// Set just before each field is handled; QuaternionField uses it as its label and OnSceneGUI
	/// passes it to the reflection helpers.
	/// </summary>
	private string name;
	int count;
	
	private void OnEnable()
	{
		so =  serializedObject;
		count = 10;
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
	/// For a property with children, walks forward while the path is name itself or starts with
	/// name plus a dot, so "from.x" is drawn but a following "to" ends the walk; NextVisible
	/// descends only when the foldout came back expanded, and sp is left moved past the block.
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
	/// Draws an array in a box; the first depth-1 entry met is treated as the size row and gets a
	/// "+" button, and later depth-1 entries are elements counted by i.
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
				// Up is disabled on the first element and down on the last, so MoveArrayElement
				// never gets an index outside 0 to arraySize-1.
				GUI.enabled = (i > 0);
				if (GUILayout.Button("U", GUILayout.Width(24), GUILayout.Height(18)))
					array.MoveArrayElement(i - 1, i);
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
				// Resizing is offered only when every selected object has the same size, since one
				// new size cannot fit differing lengths.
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
		
		sp.Reset();
		
		if (del != -1)
			array.DeleteArrayElementAtIndex(del);
		
		// When expanded, shows a read-only copy of the last element labelled by the count; with 3
		// elements it shows index 2 as "3".
		if (array.isExpanded && !spArraySize.hasMultipleDifferentValues)
		{
			EditorGUILayout.BeginHorizontal();
			if (GUILayout.Button("+", GUILayout.Width(24)))
				array.arraySize += 1;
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
	/// Properties are looked up again on every pass because the drawing helpers advance the
	/// iterators they are given, and a reused one would start mid-walk.
	/// </summary>
	private void RefreshVars()
	{
		properties[0] = so.FindProperty("from");
		properties[1] = so.FindProperty("to");
		properties[2] = so.FindProperty("updateTable");
		properties[3] = so.FindProperty("method");
		properties[4] = so.FindProperty("style");
		properties[5] = so.FindProperty("duration");
		properties[6] = so.FindProperty("steeperCurves");
		properties[7] = so.FindProperty("tweenGroup");
		properties[8] = so.FindProperty("eventReceiver");
		properties[9] = so.FindProperty("callWhenFinished");
	}
	
	void Vector2Field(SerializedProperty sp)
	{
		// The change check writes only on an edit, so an untouched multi-selection keeps each
		// object's own value.
		EditorGUI.BeginProperty(GUILayoutUtility.GetLastRect(), new GUIContent(), sp);
		EditorGUI.BeginChangeCheck();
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
		
		// Edits the stored quaternion as Euler angles; only on a change does Quaternion.Euler turn
		// the angles back into x, y, z and w.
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
		// Update pulls values from the targets before drawing, and ApplyModifiedProperties at the
		// end pushes edits to every selected object.
		so.Update();
		
		RefreshVars();
		
		EditorGUIUtility.LookLikeControls(135, 50);
		
		SerializedProperty p;
		p = properties[0]; if (p != null) { name = "from"; { PropertyField(p, name); } }
		p = properties[1]; if (p != null) { name = "to"; { PropertyField(p, name); } }
		p = properties[2]; if (p != null) { name = "updateTable"; { PropertyField(p, name); } }
		p = properties[3]; if (p != null) { name = "method"; { PropertyField(p, name); } }
		p = properties[4]; if (p != null) { name = "style"; { PropertyField(p, name); } }
		p = properties[5]; if (p != null) { name = "duration"; { EditorGUILayout.Slider(p, 0f, 10f); } }
		p = properties[6]; if (p != null) { name = "steeperCurves"; { PropertyField(p, name); } }
		// When all selected objects agree, a negative group is clamped before drawing, so -3 is
		// stored as 0; differing values are left alone.
		p = properties[7]; if (p != null) { name = "tweenGroup"; { if (!p.hasMultipleDifferentValues) p.intValue = Mathf.Max(0, p.intValue); EditorGUILayout.PropertyField(p); } }
		p = properties[8]; if (p != null) { name = "eventReceiver"; { PropertyField(p, name); } }
		p = properties[9]; if (p != null) { name = "callWhenFinished"; { PropertyField(p, name); } }
		
		//EXTRAS
		GUILayout.Space(5);
		// The credit label is drawn at 40% opacity and the button at 70%, then the colour is reset
		// so later GUI is not dimmed.
		GUI.color = new Color(1, 1, 1, 0.4f);
		GUILayout.BeginHorizontal();
		GUILayout.FlexibleSpace();
		GUILayout.Label("Created by");
		GUI.color = new Color(1, 1, 1, 0.7f);
		if (GUILayout.Button("Inspector++", GUILayout.Width(85), GUILayout.Height(15)))
			Application.OpenURL("http://forum.unity3d.com/threads/136727-Inspector-Meh-to-WOW-inspectors");
		GUILayout.EndHorizontal();

		GUI.color = new Color(1, 1, 1, 1);
		
		so.ApplyModifiedProperties();
	}
	
	/// <summary>
	/// Reads a public instance field by name through reflection on the first selected object only.
	/// </summary>
	object GetTargetField(string name)
	{
		return target.GetType().GetField(name).GetValue(target);
	}
	void SetTargetField(string name, object value)
	{
		// Returns unless the GUI reported a change this event, so an untouched handle neither
		// writes nor adds an undo step.
		if (!GUI.changed) return;
		Undo.RegisterUndo(target, "Change " + name);
		target.GetType().GetField(name).SetValue(target, value);
		EditorUtility.SetDirty(target);
	}
	void QuaternionScene(Transform t, Vector3 offset)
	{
		Quaternion oldValue = (Quaternion)GetTargetField(name);
		SetTargetField(name, Handles.RotationHandle(oldValue, t.position+offset));
	}
	
	public void OnSceneGUI()
	{
		// Each handle sits one unit left or right of the object along world x, sized by
		// GetHandleSize so it keeps the same screen size at any zoom.
		Transform t = ((TweenScale)target).transform;
		
		name = "from"; Vector3 oldValue0 = (Vector3)GetTargetField(name);
		bool local0 = false;
		Vector3 outValue0 = Vector3.zero;
		// With local0 false the handle edits the stored value directly; when true it would show
		// localScale plus the value and subtract localScale back, so localScale (2,2,2) and from
		// (0.5,0.5,0.5) shows 2.5 and stores 0.5.
		Vector3 offsetValue0 = (!local0)? oldValue0 : t.localScale+oldValue0;
		Vector3 offset0 = new Vector3(-1f, 0f, 0f);
		outValue0 = (Handles.ScaleHandle(offsetValue0, t.position + offset0, t.rotation, HandleUtility.GetHandleSize(t.position + offset0))) - ((!local0)? Vector3.zero : t.localScale);
		object valueForTargetField0 = (object)outValue0;
		// The value is written back by reflection when the handle was dragged, bypassing
		// SerializedObject; SetTargetField records the undo step and marks the object dirty.
		SetTargetField(name, valueForTargetField0);
		
		// Same steps for "to", with the handle one unit to the right.
		name = "to"; Vector3 oldValue1 = (Vector3)GetTargetField(name);
		bool local = false;
		Vector3 outValue1 = Vector3.zero;
		Vector3 offsetValue = (!local)? oldValue1 : t.localScale+oldValue1;
		Vector3 offset1 = new Vector3(1f, 0f, 0f);
		outValue1 = (Handles.ScaleHandle(offsetValue, t.position + offset1, t.rotation, HandleUtility.GetHandleSize(t.position + offset1))) - ((!local)? Vector3.zero : t.localScale);
		object valueForTargetField = (object)outValue1;
		SetTargetField(name, valueForTargetField);
	}
}
