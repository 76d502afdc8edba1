/*
 * Draws a custom inspector and scene handles for TweenPosition components, and works with several
 * selected at once. On each inspector repaint it refreshes the serialized object, looks up nine
 * named fields, draws them in a fixed order with per-field tweaks, then applies the edits. The
 * string field name is shared state: OnInspectorGUI sets it before drawing each field, and
 * OnSceneGUI sets it before reading and writing from and to. Scene edits do not go through the
 * serialized object; they use reflection on the first target, with undo and dirty marking.
 */
using UnityEngine;
using UnityEditor;

[CanEditMultipleObjects]
[CustomEditor(typeof(TweenPosition))]
public class TweenPositionInspectorPlus : Editor {
	SerializedObject so;
	/// <summary>
	/// RefreshVars fills these slots, and their index order is also the drawing order in
	/// OnInspectorGUI, so the two must change together.
	/// </summary>
	SerializedProperty[] properties;
	/// <summary>
	/// Name of the field currently being drawn or handled; the scene code uses it both for
	/// reflection and for undo labels.
	/// </summary>
	string name;
	int count;
		
	void OnEnable() {
		so = serializedObject;
		count = 9; //(n) number of properties.
		// Left empty here; RefreshVars fills the slots at the start of every OnInspectorGUI.
		properties = new SerializedProperty[count];
	}
	
	/// <summary>
	/// value is the fill fraction, from 0 to 1, and label is drawn over the bar.
	/// </summary>
	void ProgressBar (float value, string label) {
		// Get a rect for the progress bar using the same margins as a textfield:
		GUILayout.Space(3);
		Rect rect = GUILayoutUtility.GetRect (18, 18);
		EditorGUI.ProgressBar (rect, value, label);
		GUILayout.Space(3);
	}
	
	/// <summary>
	/// Draws one property, and when it has children walks its visible subtree in place.
	/// NextVisible(expanded) descends only into expanded rows, and the loop ends once the path
	/// leaves name: "from.x" continues, but a sibling "fromTime" fails both tests because of the
	/// "." suffix. The walk advances sp, which is why RefreshVars fetches fresh properties on each
	/// repaint.
	/// </summary>
	void PropertyField(SerializedProperty sp, string name) { // deep property field.
        if (sp.hasChildren) {
            while (sp.propertyPath == name || sp.propertyPath.StartsWith(name+".")) {
  	           // Indent follows the row depth, so children nest under their parent.
  	           EditorGUI.indentLevel = sp.depth;
         		bool expanded = EditorGUILayout.PropertyField(sp);
         		if (!sp.NextVisible(expanded)) break;
            }
        } else {
		   EditorGUILayout.PropertyField(sp);
        }
	}
	
	/// <summary>
	/// Draws an array property in a box with delete, up and down buttons on each element, plus "+"
	/// buttons that grow the array. sp must point at the array itself, and it is walked as in
	/// PropertyField.
	/// </summary>
	void ArrayGUI(SerializedProperty sp, string name) {
	    EditorGUIUtility.LookLikeControls(120, 40);
	    GUILayout.Space(4);
		EditorGUILayout.BeginVertical("box");
		// i counts element rows drawn so far; deleteIndex holds the index whose "-" was pressed, with -1
		// meaning none.
		int i = 0, deleteIndex = -1;
		SerializedProperty array = sp.Copy();
		SerializedProperty size = null;
       	// first stays true until the first depth-1 row, which is the array size row and gets the "+"
       	// button instead of row controls.
       	bool first = true;
        while (sp.propertyPath == name || sp.propertyPath.StartsWith(name+".")) {
           EditorGUI.indentLevel = sp.depth;
           bool expanded;
        	if (sp.depth == 1 && !first) {
           		EditorGUILayout.BeginHorizontal();
           		// The delete is only recorded here and is carried out after the loop, so a
           		// shrinking array cannot throw off the walk or i.
           		if (GUILayout.Button("-",GUILayout.Width(24))) deleteIndex = i;
        		expanded = EditorGUILayout.PropertyField(sp);
        		GUI.enabled = i>0;
        		// Moves element i-1 into slot i, which swaps this row with the one above; the
        		// button is disabled on the first row. Example: [A,B,C] with U pressed on row 1
        		// becomes [B,A,C].
        		if (GUILayout.Button("U",GUILayout.Width(24),GUILayout.Height(18))) array.MoveArrayElement(i-1,i);
        		GUI.enabled = i<array.arraySize-1;
        		// Same swap with the row below, disabled on the last row by the check above.
        		if (GUILayout.Button("D",GUILayout.Width(24),GUILayout.Height(18))) array.MoveArrayElement(i+1,i);
        		i++;
        		GUI.enabled = true;
           		EditorGUILayout.EndHorizontal();
        	} else if (sp.depth == 1) {
        		first = false;
        		size = sp.Copy();
	   	   	   	EditorGUILayout.BeginHorizontal();
	   	   	   	// Growing is offered only when all selected arrays share one size.
	   	   	   	if (!size.hasMultipleDifferentValues && GUILayout.Button("+",GUILayout.Width(24))) array.arraySize++;
				expanded = EditorGUILayout.PropertyField(sp);
	   	   	   	EditorGUILayout.EndHorizontal();
           	} else {
				expanded = EditorGUILayout.PropertyField(sp);
           	}
           if (!sp.NextVisible(expanded)) break;
 		}
 		// Returns the iterator to the start of the object after the walk has moved it past the
 		// array.
 		sp.Reset();
 		if (deleteIndex!=-1) array.DeleteArrayElementAtIndex(deleteIndex);
 		// size is only set once a depth-1 row has been visited, so this assumes the array
 		// path always yields one.
 		if (array.isExpanded && !size.hasMultipleDifferentValues) {
			EditorGUILayout.BeginHorizontal();
        	if (GUILayout.Button("+",GUILayout.Width(24))) array.arraySize++;
        	GUI.enabled = false;
        	// The trailing row shows the last element greyed out and labelled with the element
        	// count, next to a second "+".
        	EditorGUILayout.PropertyField(array.GetArrayElementAtIndex(array.arraySize-1), new GUIContent(""+array.arraySize));
        	GUI.enabled = true;
			EditorGUILayout.EndHorizontal();
		}
		EditorGUI.indentLevel = 0;
		EditorGUILayout.EndVertical();
	    // Restores label and field widths to 170 and 80 after the narrower 120 and 40 used inside
	    // the box.
	    EditorGUIUtility.LookLikeControls(170, 80);
	}
	
	/// <summary>
	/// FindProperty returns null for a name the component does not serialize, and the null checks
	/// in OnInspectorGUI then skip that row.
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
		// The change check writes vector2Value only when the user edits the field, so an untouched
		// field leaves each selected object's value as it was.
		EditorGUI.BeginProperty(GUILayoutUtility.GetLastRect(), new GUIContent(), sp);
		
		EditorGUI.BeginChangeCheck();
			var value = EditorGUILayout.Vector2Field(sp.name, sp.vector2Value);
		if (EditorGUI.EndChangeCheck()) 
			sp.vector2Value = value;
		
		EditorGUI.EndProperty();
	}
	
	/// <summary>
	/// Edits a quaternion property as Euler angles. It reads x, y, z and w, shows eulerAngles, and
	/// on a change rebuilds the quaternion with Quaternion.Euler and writes the four parts back;
	/// the label comes from the shared name field. Example: identity shows as (0,0,0), and typing
	/// 90 in y stores about (0, 0.707, 0, 0.707).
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
		// Update pulls in current target values before any reads; ApplyModifiedProperties at the
		// end commits the edits to the selected objects.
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
			// The slider limits duration to the range 0 to 15.
			EditorGUILayout.Slider(sp, 0, 15);
		}
		sp = properties[5];
		if (sp != null) { name = "steeperCurves";
  			PropertyField(sp, name);
		}
		sp = properties[6];
		if (sp != null) { name = "tweenGroup";
			// Clamps a negative group number to 0; this is skipped when the selection holds mixed
			// values, so they are not overwritten with a single number.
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
		// Dims the footer label to 40% alpha and the button to 70%; full opacity is restored
		// before the edits are applied.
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
	/// Reads a public field of the first selected object by reflection; name must match a field
	/// declared on the component type.
	/// </summary>
	object GetTargetField(string name) {
		return target.GetType().GetField(name).GetValue(target);
	}
	
	void SetTargetField(string name, object value) {
		// GUI.changed gates the write, so an untouched handle neither records undo nor marks the
		// object dirty.
		if (!GUI.changed) return;
		// Undo is registered before the value changes, so the snapshot holds the old value.
		Undo.RegisterUndo(target, "Change " + name);
		target.GetType().GetField(name).SetValue(target, value);
		EditorUtility.SetDirty(target);
	}
	
	/// <summary>
	/// Draws a rotation handle for the quaternion field named by name, placed at the transform
	/// position plus offset.
	/// </summary>
	void QuaternionScene(Transform t, Vector3 offset) {
		Quaternion q = (Quaternion)GetTargetField(name);
		SetTargetField(name, Handles.RotationHandle(q, t.position+offset));
	}
	
	public void OnSceneGUI(){
		// Uses only the first target, so scene handles change that object's values alone even when
		// several are selected.
		Transform t = ((MonoBehaviour)target).transform;
		name = "from";
		// g chooses between raw values and values relative to the transform. With g false, the
		// stored vector is used directly as the world-space handle position, and nothing is
		// subtracted on the way back.
		Vector3 v; Vector3 v2 = Vector3.zero; Vector3 v3 = Vector3.zero; bool g = false;
		v2 = (g==false) ? (Vector3)GetTargetField(name) : (Vector3)GetTargetField(name)+t.position;
		v = Handles.PositionHandle(v2, Quaternion.identity)-((g==false) ? Vector3.zero : t.position);
		SetTargetField(name, v);
		// Same steps for "to", reusing the locals after clearing them.
		name = "to";
		v = Vector3.zero; v2 = Vector3.zero; v3 = Vector3.zero; g = false;
		v2 = (g==false) ? (Vector3)GetTargetField(name) : (Vector3)GetTargetField(name)+t.position;
		v = Handles.PositionHandle(v2, Quaternion.identity)-((g==false) ? Vector3.zero : t.position);
		SetTargetField(name, v);
	}
}
