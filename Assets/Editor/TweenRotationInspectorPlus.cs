/*
 * Draws a custom inspector and scene rotation handles for TweenRotation components, and works with
 * several selected at once. On each inspector repaint it refreshes the serialized object, looks up
 * nine named fields, draws them in a fixed order, then applies the edits. The string field name is
 * shared state, set before each field is drawn and before each of from and to is handled in the
 * scene. The scene view shows two rotation handles on either side of the object, which edit the
 * stored Euler angles by reflection on the first target, with undo and dirty marking.
 */
using UnityEngine;
using UnityEditor;

[CanEditMultipleObjects]
[CustomEditor(typeof(TweenRotation))]
public class TweenRotationInspectorPlus : Editor {
	SerializedObject so;
	/// <summary>
	/// Filled by RefreshVars; the index order there is also the drawing order in OnInspectorGUI.
	/// </summary>
	SerializedProperty[] properties;
	/// <summary>
	/// Name of the field being drawn or handled; the scene code uses it for reflection and undo
	/// labels.
	/// </summary>
	string name;
	int count;
		
	void OnEnable() {
		so = serializedObject;
		count = 9; //(n) number of properties.
		// The slots stay null until RefreshVars runs at the start of OnInspectorGUI.
		properties = new SerializedProperty[count];
	}
	
	/// <summary>
	/// value is the fill fraction from 0 to 1, with label drawn over the bar.
	/// </summary>
	void ProgressBar (float value, string label) {
		// Get a rect for the progress bar using the same margins as a textfield:
		GUILayout.Space(3);
		Rect rect = GUILayoutUtility.GetRect (18, 18);
		EditorGUI.ProgressBar (rect, value, label);
		GUILayout.Space(3);
	}
	
	/// <summary>
	/// Draws one property, walking its visible children in place when it has any.
	/// NextVisible(expanded) enters only expanded rows, and the loop stops once the path is neither
	/// name nor below name, so "to.y" continues while a sibling named "toAngle" stops it. sp ends
	/// up advanced, which is why properties are fetched fresh on each repaint.
	/// </summary>
	void PropertyField(SerializedProperty sp, string name) { // deep property field.
        if (sp.hasChildren) {
            while (sp.propertyPath == name || sp.propertyPath.StartsWith(name+".")) {
  	           EditorGUI.indentLevel = sp.depth;
         		bool expanded = EditorGUILayout.PropertyField(sp);
         		if (!sp.NextVisible(expanded)) break;
            }
        } else {
		   EditorGUILayout.PropertyField(sp);
        }
	}
	
	/// <summary>
	/// Draws an array in a box with delete, up and down buttons on each element and "+" buttons to
	/// append; sp must be the array property itself.
	/// </summary>
	void ArrayGUI(SerializedProperty sp, string name) {
	    EditorGUIUtility.LookLikeControls(120, 40);
	    GUILayout.Space(4);
		EditorGUILayout.BeginVertical("box");
		// i is the element row index; deleteIndex marks the element to delete after drawing, -1 for none.
		int i = 0, deleteIndex = -1;
		SerializedProperty array = sp.Copy();
		SerializedProperty size = null;
       	// Stays true until the first depth-1 row, which is the size row and gets the "+" button
       	// instead of row controls.
       	bool first = true;
        while (sp.propertyPath == name || sp.propertyPath.StartsWith(name+".")) {
           EditorGUI.indentLevel = sp.depth;
           bool expanded;
        	if (sp.depth == 1 && !first) {
           		EditorGUILayout.BeginHorizontal();
           		// Only records the index; the delete happens after the loop so the walk and i stay
           		// consistent.
           		if (GUILayout.Button("-",GUILayout.Width(24))) deleteIndex = i;
        		expanded = EditorGUILayout.PropertyField(sp);
        		GUI.enabled = i>0;
        		// Moves element i-1 into slot i, swapping this row with the previous one; disabled
        		// on the first row. Example: [A,B,C] with U on row 2 becomes [A,C,B].
        		if (GUILayout.Button("U",GUILayout.Width(24),GUILayout.Height(18))) array.MoveArrayElement(i-1,i);
        		GUI.enabled = i<array.arraySize-1;
        		// Swaps with the next row; the enabled check above disables it on the last row.
        		if (GUILayout.Button("D",GUILayout.Width(24),GUILayout.Height(18))) array.MoveArrayElement(i+1,i);
        		i++;
        		GUI.enabled = true;
           		EditorGUILayout.EndHorizontal();
        	} else if (sp.depth == 1) {
        		first = false;
        		size = sp.Copy();
	   	   	   	EditorGUILayout.BeginHorizontal();
	   	   	   	// The "+" is offered only when all selected arrays share one size.
	   	   	   	if (!size.hasMultipleDifferentValues && GUILayout.Button("+",GUILayout.Width(24))) array.arraySize++;
				expanded = EditorGUILayout.PropertyField(sp);
	   	   	   	EditorGUILayout.EndHorizontal();
           	} else {
				expanded = EditorGUILayout.PropertyField(sp);
           	}
           if (!sp.NextVisible(expanded)) break;
 		}
 		// Returns the iterator to the first property of the object once the walk is done.
 		sp.Reset();
 		if (deleteIndex!=-1) array.DeleteArrayElementAtIndex(deleteIndex);
 		if (array.isExpanded && !size.hasMultipleDifferentValues) {
			EditorGUILayout.BeginHorizontal();
        	if (GUILayout.Button("+",GUILayout.Width(24))) array.arraySize++;
        	GUI.enabled = false;
        	// Greyed-out view of the last element, labelled with the current element count.
        	EditorGUILayout.PropertyField(array.GetArrayElementAtIndex(array.arraySize-1), new GUIContent(""+array.arraySize));
        	GUI.enabled = true;
			EditorGUILayout.EndHorizontal();
		}
		EditorGUI.indentLevel = 0;
		EditorGUILayout.EndVertical();
	    // Sets label and field widths back to 170 and 80 after the 120 and 40 used in the box.
	    EditorGUIUtility.LookLikeControls(170, 80);
	}
	
	/// <summary>
	/// Any name that FindProperty cannot resolve leaves a null slot, and OnInspectorGUI skips that
	/// row.
	/// </summary>
	void RefreshVars() {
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
	
	void Vector2Field(SerializedProperty sp) {
		// The value is written back only when the field changed, so untouched mixed values across
		// the selection are kept.
		EditorGUI.BeginProperty(GUILayoutUtility.GetLastRect(), new GUIContent(), sp);
		
		EditorGUI.BeginChangeCheck();
			var value = EditorGUILayout.Vector2Field(sp.name, sp.vector2Value);
		if (EditorGUI.EndChangeCheck()) 
			sp.vector2Value = value;
		
		EditorGUI.EndProperty();
	}
	
	/// <summary>
	/// Shows a quaternion property as Euler angles and, on a change, converts them back with
	/// Quaternion.Euler into the four stored components. Example: typing 90 in x on identity stores
	/// about (0.707, 0, 0, 0.707); the label is the shared name field.
	/// </summary>
	void QuaternionField (SerializedProperty sp) {
	    EditorGUI.BeginProperty(GUILayoutUtility.GetLastRect(), new GUIContent(), sp);
	    EditorGUI.BeginChangeCheck();
	    SerializedProperty x = sp.FindPropertyRelative("x");
	    SerializedProperty y = sp.FindPropertyRelative("y");
	    SerializedProperty z = sp.FindPropertyRelative("z");
	    SerializedProperty w = sp.FindPropertyRelative("w");
	    Quaternion quaternion = new Quaternion(x.floatValue, y.floatValue, z.floatValue, w.floatValue);
	    Vector3 euler = EditorGUILayout.Vector3Field(name, quaternion.eulerAngles);
	    if (EditorGUI.EndChangeCheck()) {
	        Quaternion q = Quaternion.Euler(euler);
	        x.floatValue = q.x;
	        y.floatValue = q.y;
	        z.floatValue = q.z;
	        w.floatValue = q.w;
		}
	    EditorGUI.EndProperty();
	}

	public override void OnInspectorGUI() {	// remake of DrawDefaultInspector();
		// Update must come before reading values, and ApplyModifiedProperties at the end writes
		// the edits to the selected objects.
		so.Update();
		RefreshVars();
		EditorGUIUtility.LookLikeControls(135, 50);
		SerializedProperty sp;
		sp = properties[0];
		if (sp != null) { name = "from";
  			PropertyField(sp, name);
		}
		sp = properties[1];
		if (sp != null) { name = "to";
  			PropertyField(sp, name);
		}
		sp = properties[2];
		if (sp != null) { name = "method";
  			PropertyField(sp, name);
		}
		sp = properties[3];
		if (sp != null) { name = "style";
  			PropertyField(sp, name);
		}
		sp = properties[4];
		if (sp != null) { name = "duration";
			// The slider keeps duration between 0 and 15.
			EditorGUILayout.Slider(sp, 0, 15);
		}
		sp = properties[5];
		if (sp != null) { name = "steeperCurves";
  			PropertyField(sp, name);
		}
		sp = properties[6];
		if (sp != null) { name = "tweenGroup";
			// Negative group numbers are raised to 0, but only when every selected object holds
			// the same value.
			if (!sp.hasMultipleDifferentValues) sp.intValue = Mathf.Max(0, sp.intValue);
			EditorGUILayout.PropertyField(sp);
		}
		sp = properties[7];
		if (sp != null) { name = "eventReceiver";
  			PropertyField(sp, name);
		}
		sp = properties[8];
		if (sp != null) { name = "callWhenFinished";
  			PropertyField(sp, name);
		}
		
		GUILayout.Space(5);
		// Footer text is drawn at 40% alpha and its button at 70%; the colour is reset to opaque
		// afterwards.
		GUI.color = new Color(1f, 1f, 1f, 0.4f);
		GUILayout.BeginHorizontal();
		GUILayout.FlexibleSpace();
		GUILayout.Label("Created by");
		GUI.color = new Color(1f, 1f, 1f, 0.7f);
		if (GUILayout.Button("Inspector++", GUILayout.Width(85f), GUILayout.Height(15f))) Application.OpenURL("http://forum.unity3d.com/threads/136727-Inspector-Meh-to-WOW-inspectors");
		GUILayout.EndHorizontal();
		GUI.color = new Color(1f, 1f, 1f, 1f);
		so.ApplyModifiedProperties();
	}
	
	/// <summary>
	/// Reflection read of a public field on the first selected object; name must match a field on
	/// the component type.
	/// </summary>
	object GetTargetField(string name) {
		return target.GetType().GetField(name).GetValue(target);
	}
	
	void SetTargetField(string name, object value) {
		// Without GUI.changed nothing is written, so no undo entry or dirty mark is made.
		if (!GUI.changed) return;
		Undo.RegisterUndo(target, "Change " + name);
		target.GetType().GetField(name).SetValue(target, value);
		EditorUtility.SetDirty(target);
	}
	
	void QuaternionScene(Transform t, Vector3 offset) {
		Quaternion q = (Quaternion)GetTargetField(name);
		SetTargetField(name, Handles.RotationHandle(q, t.position+offset));
	}
	
	public void OnSceneGUI(){
		// Only the first target is handled, even in a multi-object selection.
		Transform t = ((MonoBehaviour)target).transform;
		name = "from";
		// g picks between stored angles and angles relative to the transform; with g false the
		// stored Euler angles are used as they are.
		Vector3 v; Vector3 v2 = Vector3.zero; Vector3 v3 = Vector3.zero; bool g = false;
		v2 = (g==false) ? (Vector3)GetTargetField(name) : (Vector3)GetTargetField(name)+t.localEulerAngles;
		// Offsets the "from" handle one unit left and up from the object so it does not overlap
		// the "to" handle.
		v3 = new Vector3(-1, 1, 0);
		// The handle is built from the stored angles, so it shows the tween's start rotation about
		// the offset point.
		Quaternion q = Handles.RotationHandle(Quaternion.Euler(v2), t.position+v3);
		// eulerAngles comes back normalised to 0 to 360, so the angles are written back only when
		// the handle was turned; a stored -90 stays -90 otherwise.
		v = q.eulerAngles-((g==false) ? Vector3.zero : t.rotation.eulerAngles);
		// Written by reflection, outside SerializedObject.
		if (q != Quaternion.Euler(v2)) SetTargetField(name, v);
		// Same steps for "to", with its handle offset one unit right and up.
		name = "to";
		v = Vector3.zero; v2 = Vector3.zero; v3 = Vector3.zero; g = false;
		v2 = (g==false) ? (Vector3)GetTargetField(name) : (Vector3)GetTargetField(name)+t.localEulerAngles;
		v3 = new Vector3(1, 1, 0);
		q = Handles.RotationHandle(Quaternion.Euler(v2), t.position+v3);
		v = q.eulerAngles-((g==false) ? Vector3.zero : t.rotation.eulerAngles);
		if (q != Quaternion.Euler(v2)) SetTargetField(name, v);
	}
}
