/*
 * Draws a custom inspector and scene handles for UIButtonRotation components, with multi-object
 * editing. OnEnable stores the serialized object and a four-slot property array. Each
 * OnInspectorGUI pass refreshes the serialized copy, looks up the four fields again through
 * RefreshVars, draws them and writes edits back at the end. OnSceneGUI does not use that path: it
 * reads the hover and pressed Vector3 fields by reflection, shows a rotation handle for each
 * beside the object, and writes turned values back through SetTargetField. The shared name field
 * carries the current field name between these steps.
 */
using UnityEngine;
using System.Reflection;
using UnityEditor;

[CustomEditor(typeof(UIButtonRotation))]
[CanEditMultipleObjects]
public class UIButtonRotationInspectorPlus : Editor
{
	/// <summary>
	/// Serialized view of the selected targets, set in OnEnable and read by every drawing pass, so
	/// OnEnable has to run before OnInspectorGUI.
	/// </summary>
	SerializedObject so;
	/// <summary>
	/// Refilled by RefreshVars on every inspector pass; a slot is null when the component has no
	/// serialized field of that name.
	/// </summary>
	SerializedProperty[] properties;
	/// <summary>
	/// Set by OnInspectorGUI and OnSceneGUI before each step; QuaternionField reads it as its label
	/// and QuaternionScene reads it as the field to edit.
	/// </summary>
	string name;
	int count;
	
	public UIButtonRotationInspectorPlus()
	{

	}
	void OnEnable()
	{
		so = serializedObject;
		// Has to match the slots RefreshVars fills, indices 0 to 3.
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
	/// Draws one property and, if it has children, keeps stepping with NextVisible while the path
	/// equals name or starts with name plus a dot. The dot keeps a sibling such as hoverX from
	/// matching hover. Passing the PropertyField result to NextVisible enters children only when
	/// the field is expanded. Indent follows depth. The walk moves sp itself.
	/// </summary>
	void PropertyField(SerializedProperty sp,string name)
	{
		if(sp.hasChildren)
		{
			while(sp.propertyPath == name || sp.propertyPath.StartsWith(name + "." ))
			{
				EditorGUI.indentLevel = sp.depth;
				if(!sp.NextVisible(EditorGUILayout.PropertyField(sp)))
					break;
			}
		}	
		else
			EditorGUILayout.PropertyField(sp);
	}
	
	/// <summary>
	/// Draws an array in a box. sp walks the visible entries under name, while copy stays on the
	/// array and takes every edit. The first depth-1 entry is the size field, which gets a +
	/// button. Each later depth-1 entry is an element row with -, U and D buttons.
	/// </summary>
	void ArrayGUI(SerializedProperty sp,string name)
	{
		
		// Narrows label and field widths inside the box; they are set to 170 and 80 again at the
		// end.
		EditorGUIUtility.LookLikeControls(120,40);
		GUILayout.Space(4);
		EditorGUILayout.BeginVertical("box");
		int index = 0;
		int deleteIndex = -1;
		// The loop advances sp past the array, so this copy is what the size, move and delete
		// calls act on.
		SerializedProperty copy = sp.Copy();
		SerializedProperty arraySize = null;
		// Stays true until the size field, the first depth-1 entry, has been drawn.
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
				// Up is disabled for element 0; for element 2, MoveArrayElement(1,2) moves element
				// 1 after it, so element 2 moves up.
				GUI.enabled = index > 0;
				if(GUILayout.Button("U",GUILayout.Width(24),GUILayout.Height(18)))
					copy.MoveArrayElement(index-1,index);
				// Down is disabled for the last element; for element 0 of three,
				// MoveArrayElement(1,0) puts element 1 first, so element 0 moves down.
				GUI.enabled = index < copy.arraySize-1;
				if(GUILayout.Button("D",GUILayout.Width(24),GUILayout.Height(18)))
					copy.MoveArrayElement(index+1,index);
				// Counts element rows only, so it matches the array index of the row just drawn.
				index++;
				GUI.enabled = true;
				EditorGUILayout.EndHorizontal();
			}
			else if(sp.depth == 1)
			{
				firstSkipped = false;
				// Kept so the mixed-size check after the loop can still read the size field.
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
		// The deletion is only recorded during the walk and is applied once afterwards, so at most
		// one element goes per pass.
		if(deleteIndex != -1)
			copy.DeleteArrayElementAtIndex(deleteIndex);
		// When the array is expanded, a second + sits beside a disabled copy of the last element,
		// labelled with the size; with 3 elements it shows element 2 labelled 3.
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
		EditorGUIUtility.LookLikeControls(170,80);
	}
	/// <summary>
	/// Looks up the four fields by their serialized names; FindProperty gives null for a name the
	/// object lacks, and OnInspectorGUI skips those slots.
	/// </summary>
	void RefreshVars()
	{
		properties[0] = so.FindProperty("tweenTarget");
		properties[1] = so.FindProperty("hover");
		properties[2] = so.FindProperty("pressed");
		properties[3] = so.FindProperty("duration");
	}
	/// <summary>
	/// Edits a Vector2 labelled with the property's own name and writes it back only after a
	/// change, so an untouched field is not marked modified.
	/// </summary>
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
	/// Rebuilds the quaternion from its x, y, z and w children and shows it as euler degrees
	/// labelled with the name field. Only after a change does it convert the angles back with
	/// Quaternion.Euler and write all four components.
	/// </summary>
	void QuaternionField(SerializedProperty sp)
	{
		EditorGUI.BeginProperty(GUILayoutUtility.GetLastRect(),new GUIContent(),sp);
		EditorGUI.BeginChangeCheck();
		SerializedProperty x = sp.FindPropertyRelative("x");
		SerializedProperty y = sp.FindPropertyRelative("y");
		SerializedProperty z = sp.FindPropertyRelative("z");
		SerializedProperty w = sp.FindPropertyRelative("w");
		Quaternion q = new Quaternion(x.floatValue,y.floatValue,z.floatValue,w.floatValue);
		Vector3 eulerAngles = EditorGUILayout.Vector3Field(name,q.eulerAngles);
		if(EditorGUI.EndChangeCheck())
		{
			Quaternion eQ = Quaternion.Euler(eulerAngles);
			x.floatValue = eQ.x;
			y.floatValue = eQ.y;
			z.floatValue = eQ.z;
			w.floatValue = eQ.w;
		}
		EditorGUI.EndProperty();
	}
	/// <summary>
	/// Update pulls the targets' current values in first and ApplyModifiedProperties writes edits
	/// at the end, so all drawing has to stay between them. duration uses the plain field; the
	/// other three go through PropertyField so that their children show too.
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
				EditorGUILayout.PropertyField(sp);
			}		
		
		GUILayout.Space(5);
		// Fades the credit row: the label is drawn at 40% alpha and the button at 70%, then full
		// color is set again.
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
	/// Reads a public field of the first target by reflection; the name has to match the field
	/// exactly.
	/// </summary>
	object GetTargetField(string name)
	{
		return target.GetType().GetField(name).GetValue(target);
	}
	/// <summary>
	/// Writes only when GUI.changed is set this frame. The undo step is registered before the
	/// write, and SetDirty marks the target so the change is saved.
	/// </summary>
	void SetTargetField(string name, object value)
	{
		if (!GUI.changed) return;
		Undo.RegisterUndo(target, "Change " + name);
		target.GetType().GetField(name).SetValue(target,value);
		EditorUtility.SetDirty(target);
	}
	/// <summary>
	/// Shows a rotation handle at the object's position plus offset for the quaternion field named
	/// by name and stores its result.
	/// </summary>
	void QuaternionScene(Transform t, Vector3 offset)
	{
		Quaternion quat = (Quaternion)GetTargetField(name);
		SetTargetField(name,Handles.RotationHandle(quat,t.position+offset));
	}
	/// <summary>
	/// Shows two rotation handles, hover one unit left of and below the object and pressed one unit
	/// right of and below it. world is fixed to false, so the stored Vector3 is used directly as
	/// euler angles and nothing is added or subtracted.
	/// </summary>
	public void OnSceneGUI()
	{
		Transform t = ((MonoBehaviour)target).transform;

		name = "hover";
		Vector3 vec;
		vec = (Vector3)GetTargetField(name);
		Vector3 vRot = Vector3.zero;
		bool world = false;
		Vector3 pos = (world) ? vec+t.localEulerAngles  : vec;
		Vector3 posOffset = new Vector3(-1,-1,0);
		// The handle starts at the stored angles, so if it is left alone its result equals
		// Quaternion.Euler(pos).
		Quaternion q = Handles.RotationHandle(Quaternion.Euler(pos),t.position+posOffset);
		// Euler angles read back from a quaternion fall in 0 to 360, so a stored value of -90
		// would come back as 270; they are written only when the handle was turned.
		vRot = q.eulerAngles - ((world)? t.rotation.eulerAngles  : Vector3.zero);
		object value = vRot;
		// This write bypasses the SerializedObject, so it is applied to the single target only;
		// SetTargetField records the undo step.
		if (q != Quaternion.Euler(pos)) SetTargetField(name,value);

		// The same steps for pressed, with the handle one unit to the right instead of the left.
		name = "pressed";
		vec = (Vector3)GetTargetField(name);
		vRot = Vector3.zero;
		world = false;
		pos = (world) ? vec+t.localEulerAngles  : vec;
		posOffset = new Vector3(1,-1,0);
		q = Handles.RotationHandle(Quaternion.Euler(pos),t.position+posOffset);
		vRot = q.eulerAngles - ((world)? t.rotation.eulerAngles  : Vector3.zero);
		value = vRot;
		if (q != Quaternion.Euler(pos)) SetTargetField(name,value);
	}
}
