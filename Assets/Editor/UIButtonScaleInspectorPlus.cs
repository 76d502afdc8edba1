/*
 * Draws a custom inspector and scene handles for UIButtonScale components, with multi-object
 * editing. OnEnable stores the serialized object and a four-slot property array. Each
 * OnInspectorGUI pass refreshes it and finds the four fields again. It draws tweenTarget, hover
 * and pressed with their children and duration as a 0 to 1 slider, then applies the edits.
 * OnSceneGUI reads the hover and pressed Vector3 fields by reflection, shows a scale handle for
 * each beside the object, and writes the results through SetTargetField, which acts only when the
 * GUI reported a change.
 */
using UnityEngine;
using System.Reflection;
using UnityEditor;

/// <summary>
/// Customized inspector of the class.
/// </summary>
[CustomEditor(typeof(UIButtonScale))]
[CanEditMultipleObjects]
public class UIButtonScaleInspectorPlus : Editor
{
	/// <summary>
	/// Serialized view of the selected targets; it is set in OnEnable, which has to run before any
	/// inspector pass.
	/// </summary>
	SerializedObject so;
	/// <summary>
	/// Refilled each pass by RefreshVars; a slot is null when the component lacks that field.
	/// </summary>
	SerializedProperty[] properties;
	/// <summary>
	/// Set before each drawing or handle step; QuaternionField uses it as its label and
	/// QuaternionScene as the field to edit.
	/// </summary>
	string name;
	int count;

	public UIButtonScaleInspectorPlus()
	{}

	void OnEnable()
	{
		so = serializedObject;
		// Has to match the four slots RefreshVars fills.
		count = 4;
		properties = new SerializedProperty[count];
	}
	void ProgressBar(float value, string label)
	{
		// Get a rect for the progress bar using the same margins as a textfield:
		GUILayout.Space(3);
		Rect rect = GUILayoutUtility.GetRect(18, 18);
		EditorGUI.ProgressBar(rect, value, label);
		GUILayout.Space(3);
	}
	/// <summary>
	/// Draws the PropertyField that is in the Selected SerializedProperty and any children 
	/// </summary>
	/// <param name="sp">SerializedProperty that the field refers to</param>
	/// <param name="name">Property path of the field</param>
	void PropertyField(SerializedProperty sp,string name)
	{
		if(sp.hasChildren)
		{
			// Stops at the first path outside name: for hover, hover.x passes, but hoverX or a
			// later field such as pressed does not.
			while(sp.propertyPath == name || sp.propertyPath.StartsWith(name + "." ))
			{
				EditorGUI.indentLevel = sp.depth;
				// NextVisible(true) steps into children and false skips them, so passing the
				// PropertyField result enters children only of expanded fields.
				if(!sp.NextVisible(EditorGUILayout.PropertyField(sp)))
					break;
			}
		}	
		else
			EditorGUILayout.PropertyField(sp);
	}
	/// <summary>
	/// Custom way of displaying the array inspector, with add and remove buttons and move up and move down buttons for each element when possible.
	/// </summary>
	/// <param name="sp">SerializedProperty that the field refers to</param>
	/// <param name="name">Property path of the field</param>
	void ArrayGUI(SerializedProperty sp,string name)
	{
		
		EditorGUIUtility.LookLikeControls(120,40);
		GUILayout.Space(4);
		EditorGUILayout.BeginVertical("box");
		int index = 0;
		int deleteIndex = -1;
		// sp moves on during the walk, so this copy stays on the array and takes the size, move
		// and delete calls.
		SerializedProperty copy = sp.Copy();
		SerializedProperty arraySize = null;
		// True until the size field, the first depth-1 entry, has been drawn; that entry gets the
		// + button instead of a row.
		bool firstSkipped = true;
		while(sp.propertyPath == name || sp.propertyPath.StartsWith(name + "." ))
		{
			EditorGUI.indentLevel = sp.depth;
			bool next;
			if(sp.depth == 1 && !firstSkipped)
			{
				EditorGUILayout.BeginHorizontal();
				if(GUILayout.Button("-",GUILayout.Width(24)))
					deleteIndex = index; 
				next = EditorGUILayout.PropertyField(sp);
				// Up is disabled for element 0; for element 2, MoveArrayElement(1,2) puts element
				// 1 after it.
				GUI.enabled = index > 0;
				if(GUILayout.Button("U",GUILayout.Width(24),GUILayout.Height(18)))
					copy.MoveArrayElement(index-1,index);
				// Down is disabled for the last element; for element 0 of three,
				// MoveArrayElement(1,0) puts element 1 first.
				GUI.enabled = index < copy.arraySize-1;
				if(GUILayout.Button("D",GUILayout.Width(24),GUILayout.Height(18)))
					copy.MoveArrayElement(index+1,index);
				// Counts only element rows, so it equals the array index of the row just drawn.
				index++;
				GUI.enabled = true;
				EditorGUILayout.EndHorizontal();
			}
			else if(sp.depth == 1)
			{
				firstSkipped = false;
				arraySize = sp.Copy();
				EditorGUILayout.BeginHorizontal();
				// The + button is hidden when the selected objects have different array sizes.
				if(!arraySize.hasMultipleDifferentValues && GUILayout.Button("+",GUILayout.Width(24)))
					copy.arraySize += 1;
				
				next = EditorGUILayout.PropertyField(sp);
				EditorGUILayout.EndHorizontal();
			}
			else
			{
				next = EditorGUILayout.PropertyField(sp);
			}
			if(!sp.NextVisible(next))
				break;
		}
		// Moves sp back to the first property of the serialized object.
		sp.Reset();
		// The deletion is applied after the walk, so at most one element is removed per pass.
		if(deleteIndex != -1)
			copy.DeleteArrayElementAtIndex(deleteIndex);
		// An expanded array gets a trailing + beside a disabled copy of its last element, labelled
		// with the size; with 4 elements it shows element 3 labelled 4.
		if(copy.isExpanded && !arraySize.hasMultipleDifferentValues)
		{
			EditorGUILayout.BeginHorizontal();
			if(GUILayout.Button("+",GUILayout.Width(24)))
				copy.arraySize += 1;
			
			GUI.enabled = false;
			EditorGUILayout.PropertyField( copy.GetArrayElementAtIndex(copy.arraySize -1),new GUIContent(""+copy.arraySize));
			GUI.enabled = true;
			EditorGUILayout.EndHorizontal();
		}				
		
		EditorGUI.indentLevel = 0;
		EditorGUILayout.EndVertical();
		// Sets the label and field widths back after the narrower array layout.
		EditorGUIUtility.LookLikeControls(170,80);
	}
	/// <summary>
	/// Finds the four fields by serialized name; the slot order is the order OnInspectorGUI draws
	/// them.
	/// </summary>
	void RefreshVars()
	{
		properties[0] = so.FindProperty("tweenTarget");
		properties[1] = so.FindProperty("hover");
		properties[2] = so.FindProperty("pressed");
		properties[3] = so.FindProperty("duration");
	}
	/// <summary>
	/// Draws a Vector2 field for a serialized property.
	/// </summary>
	/// <param name="sp">Serialized property, where its value is a Vector2</param>
	void Vector2Field(SerializedProperty sp)
	{
		EditorGUI.BeginProperty(GUILayoutUtility.GetLastRect(),new GUIContent(),sp);
		EditorGUI.BeginChangeCheck();
		Vector2 vec = EditorGUILayout.Vector2Field(sp.name,sp.vector2Value);
		if(EditorGUI.EndChangeCheck())
		{
			sp.vector2Value = vec;
		}
		EditorGUI.EndProperty();
	}
	/// <summary>
	/// Edits a Quaternion property as euler angles.
	/// </summary>
	/// <param name="sp">Serialized property, where its value is a Quaternion</param>
	void QuaternionField(SerializedProperty sp)
	{
		EditorGUI.BeginProperty(GUILayoutUtility.GetLastRect(),new GUIContent(),sp);
		EditorGUI.BeginChangeCheck();
		SerializedProperty x = sp.FindPropertyRelative("x");
		SerializedProperty y = sp.FindPropertyRelative("y");
		SerializedProperty z = sp.FindPropertyRelative("z");
		SerializedProperty w = sp.FindPropertyRelative("w");
		Quaternion q = new Quaternion(x.floatValue,y.floatValue,z.floatValue,w.floatValue);
		// The label comes from the name field, so the caller sets name before calling.
		Vector3 eulerAngles = EditorGUILayout.Vector3Field(name,q.eulerAngles);
		if(EditorGUI.EndChangeCheck())
		{
			// Only an actual edit converts the degrees back and writes all four components
			// together.
			Quaternion eQ = Quaternion.Euler(eulerAngles);
			x.floatValue = eQ.x;
			y.floatValue = eQ.y;
			z.floatValue = eQ.z;
			w.floatValue = eQ.w;
		}
		EditorGUI.EndProperty();
	}
	/// <summary>
	/// Update has to come first and ApplyModifiedProperties last, with all the drawing between
	/// them.
	/// </summary>
	public override void OnInspectorGUI()
	{
		so.Update();
		RefreshVars();
		EditorGUIUtility.LookLikeControls(135,50);


			SerializedProperty sp = properties[0];
			if(sp != null)
			{
				name = "tweenTarget";
				PropertyField(sp,name);
			}		
			sp = properties[1];
			if(sp != null)
			{
				name = "hover";
				PropertyField(sp,name);
			}		
			sp = properties[2];
			if(sp != null)
			{
				name = "pressed";
				PropertyField(sp,name);
			}		
			sp = properties[3];
			if(sp != null)
			{
				name = "duration";
				// The slider keeps duration within 0 to 1; a typed 1.5 is stored as 1.
				EditorGUILayout.Slider(sp,0,1);
			}		
		
		GUILayout.Space(5);
		// Draws the credit row faded, the label at 40% alpha and the button at 70%, then sets full
		// color again.
		GUI.color = new Color(1,1,1,0.4f);
		GUILayout.BeginHorizontal();
		GUILayout.FlexibleSpace();
		GUILayout.Label("Created by");
		GUI.color = new Color(1,1,1,0.7f);
		if(GUILayout.Button("Inspector++",GUILayout.Width(85),GUILayout.Height(15)))
		{	
			Application.OpenURL("http://forum.unity3d.com/threads/136727-Inspector-Meh-to-WOW-inspectors");
		}
		GUILayout.EndHorizontal();
		GUI.color = new Color(1,1,1,1);
		
		so.ApplyModifiedProperties();
	}
	/// <summary>
	/// Reads a public field of the first target by reflection; the name has to match exactly.
	/// </summary>
	object GetTargetField(string name)
	{
		return target.GetType().GetField(name).GetValue(target);
	}
	/// <summary>
	/// Does nothing unless GUI.changed is set, so an unmoved handle records no undo step and marks
	/// nothing dirty.
	/// </summary>
	void SetTargetField(string name, object value)
	{
		if (!GUI.changed) return;
		Undo.RegisterUndo(target, "Change " + name);
		target.GetType().GetField(name).SetValue(target,value);
		EditorUtility.SetDirty(target);
	}
	/// <summary>
	/// Shows a rotation handle at the object's position plus offset for the field named by name and
	/// stores the result.
	/// </summary>
	void QuaternionScene(Transform t, Vector3 offset)
	{
		Quaternion quat = (Quaternion)GetTargetField(name);
		SetTargetField(name,Handles.RotationHandle(quat,t.position+offset));
	}
	/// <summary>
	/// Shows two scale handles turned with the object, hover one unit left and pressed one unit
	/// right. local is fixed to false, so each stored Vector3 is handed to the handle as is and
	/// nothing is added or subtracted.
	/// </summary>
	public void OnSceneGUI()
	{
		Transform t = ((MonoBehaviour)target).transform;

		name = "hover";
		Vector3 vec;
		vec = (Vector3)GetTargetField(name);
		Vector3 vScale = Vector3.zero;
		bool local = false;
		Vector3 scale = (local) ? t.localScale + vec  : vec;
		Vector3 posOffset = new Vector3(-1,0,0);
		// GetHandleSize keeps the handle the same size on screen at any zoom; the returned scale
		// equals the input unless it was dragged.
		vScale = Handles.ScaleHandle(scale,t.position+posOffset,t.rotation,HandleUtility.GetHandleSize(t.position+posOffset))
				- ((local)? t.localScale  : Vector3.zero);
		// There is no change test of its own here; SetTargetField's GUI.changed check is what
		// keeps an untouched handle from writing.
		object value = vScale;
		// Set by reflection on the one target only, so with several objects selected the others
		// keep their values.
		SetTargetField(name,value);
		
		// The same steps for pressed, with the handle one unit right of the object.
		name = "pressed";
		vec = (Vector3)GetTargetField(name);
		vScale = Vector3.zero;
		local = false;
		scale = (local) ? t.localScale + vec  : vec;
		posOffset = new Vector3(1,0,0);
		vScale = Handles.ScaleHandle(
			scale,
			t.position+posOffset,
			t.rotation,
			HandleUtility.GetHandleSize(t.position+posOffset))
			- ((local)? t.localScale  : Vector3.zero);
		value = vScale;
		SetTargetField(name,value);
	}
}
