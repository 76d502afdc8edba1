/*
 * Custom Unity inspector for LagRotation components that also edits several selected objects at
 * once. On each repaint, OnInspectorGUI refreshes the serialized object and has RefreshVars look
 * up three fields by name into the array that OnEnable sized. It then draws them and commits
 * changes with ApplyModifiedProperties. The update order is clamped to zero or above, speed is
 * edited with a bounded slider, and ignoreTimeScale goes through PropertyField. A dimmed credit
 * row with a button that opens a web page closes the panel.
 */
using UnityEngine;
using UnityEditor;

[CanEditMultipleObjects]
[CustomEditor (typeof(LagRotation))]
public class LagRotationInspectorPlus : Editor
{

	/// <summary>
	/// Cached from serializedObject in OnEnable; all property lookups and the final write go
	/// through it.
	/// </summary>
	SerializedObject so;
	
	/// <summary>
	/// Refilled by RefreshVars on each repaint; an entry is null if the component lacks that field,
	/// and OnInspectorGUI then skips its row.
	/// </summary>
	SerializedProperty[] properties;
	int count;
	/// <summary>
	/// Holds the path of the property currently being drawn, which PropertyField uses as the
	/// boundary of that property's subtree.
	/// </summary>
	string name;

	/// <summary>
	/// count has to equal the number of slots RefreshVars writes (three), otherwise those writes go
	/// out of range.
	/// </summary>
	void OnEnable ()
	{
		so = serializedObject;
		
		count = 3;
		properties = new SerializedProperty[count];
	}

	void ProgressBar (float value, string label)
	{
		
		// Get a rect for the progress bar using the same margins as a textfield:
		GUILayout.Space (3);
		Rect rect = GUILayoutUtility.GetRect (18, 18);
		EditorGUI.ProgressBar (rect, value, label);
		GUILayout.Space (3);
	}

	/// <summary>
	/// Draws one property, plus its visible descendants when it has children. Each PropertyField
	/// call returns whether the item is expanded, and NextVisible enters children only in that
	/// case. The walk ends when the path is neither name nor name followed by a dot and more, so
	/// "speed.x" is included but "speedLimit" is not. The walk advances sp in place.
	/// </summary>
	void PropertyField (SerializedProperty sp, string name)
	{
		if (sp.hasChildren) {
			while (true) {
				if (sp.propertyPath != name && !sp.propertyPath.StartsWith (name + "."))
					break;

				// Depth drives indentation so that nested fields appear beneath their parent.
				EditorGUI.indentLevel = sp.depth;
				bool enterChildren = EditorGUILayout.PropertyField (sp);
				if (!sp.NextVisible (enterChildren))
					break;
			}
		} else
			EditorGUILayout.PropertyField (sp);
	}

	void ArrayGUI (SerializedProperty sp, string name)
	{
		EditorGUIUtility.LookLikeControls (120, 40);
		GUILayout.Space(4);
		EditorGUILayout.BeginVertical ("box");
		int i = 0;
		
		//Array Operation
		int indexTobeDeleted = -1;
		SerializedProperty spArray = sp.Copy ();
		SerializedProperty arraySize = null;
		
		bool first = true;
		while (true) {
			if (sp.propertyPath != name && !sp.propertyPath.StartsWith (name + "."))
				break;
			
			EditorGUI.indentLevel = sp.depth;
			bool enterChildren;
			
			// The first depth-1 child is the array size; first marks it seen so that later depth-1
			// children count as elements.
			if (sp.depth == 1 && !first) {
				//ELement
				EditorGUILayout.BeginHorizontal ();
				if (GUILayout.Button ("-", GUILayout.Width (24)))
					indexTobeDeleted = i;
				enterChildren = EditorGUILayout.PropertyField (sp);
				GUI.enabled = i > 0;
				if (GUILayout.Button ("U", GUILayout.Width (24), GUILayout.Height (18)))
					spArray.MoveArrayElement (i - 1, i);
				GUI.enabled = i < spArray.arraySize - 1;
				if (GUILayout.Button ("D", GUILayout.Width (24), GUILayout.Height (18)))
					spArray.MoveArrayElement (i + 1, i);
				i++;
				GUI.enabled = true;
				EditorGUILayout.EndHorizontal ();
			} else if (sp.depth == 1) {
				first = false;
				//ArraySize
				arraySize = sp.Copy ();
				
				EditorGUILayout.BeginHorizontal ();
				if (!arraySize.hasMultipleDifferentValues)
					if (GUILayout.Button ("+", GUILayout.Width (24)))
						spArray.arraySize++;
				enterChildren = EditorGUILayout.PropertyField (sp);
				
				EditorGUILayout.EndHorizontal ();
			} else
				enterChildren = EditorGUILayout.PropertyField (sp);
			if (!sp.NextVisible (enterChildren))
				break;
		}
		//Reset sp
		sp.Reset ();
		if (indexTobeDeleted != -1)
			spArray.DeleteArrayElementAtIndex (indexTobeDeleted);
		
		if (spArray.isExpanded && !arraySize.hasMultipleDifferentValues) {
			//Add button
			EditorGUILayout.BeginHorizontal ();
			if (GUILayout.Button ("+", GUILayout.Width (24)))
				spArray.arraySize++;
			
			GUI.enabled = false;
			EditorGUILayout.PropertyField (spArray.GetArrayElementAtIndex (spArray.arraySize - 1), new GUIContent ("" + spArray.arraySize));
			GUI.enabled = true;
			
			EditorGUILayout.EndHorizontal ();
		}
		
		EditorGUI.indentLevel = 0;
		EditorGUILayout.EndVertical ();
		
		EditorGUIUtility.LookLikeControls (170, 80);
	}
	void RefreshVars ()
	{
		properties[0] = so.FindProperty ("updateOrder");
		properties[1] = so.FindProperty ("speed");
		properties[2] = so.FindProperty ("ignoreTimeScale");
	}

	void Vector2Field (SerializedProperty sp)
	{
		EditorGUI.BeginProperty (GUILayoutUtility.GetLastRect (), new GUIContent (), sp);
		EditorGUI.BeginChangeCheck ();
		Vector2 value = EditorGUILayout.Vector2Field (sp.name, sp.vector2Value);
		if (EditorGUI.EndChangeCheck ())
			sp.vector2Value = value;
		EditorGUI.EndProperty ();

	}
	void QuaternionField (SerializedProperty sp)
	{
		EditorGUI.BeginProperty (GUILayoutUtility.GetLastRect (), new GUIContent (), sp);
		EditorGUI.BeginChangeCheck ();
		
		SerializedProperty x = sp.FindPropertyRelative ("x");
		SerializedProperty y = sp.FindPropertyRelative ("y");
		SerializedProperty z = sp.FindPropertyRelative ("z");
		SerializedProperty w = sp.FindPropertyRelative ("w");
		
		Quaternion q = new Quaternion (x.floatValue, y.floatValue, z.floatValue, w.floatValue);
		Vector3 value = EditorGUILayout.Vector3Field (name, q.eulerAngles);
		if (EditorGUI.EndChangeCheck ()) {
			Quaternion newQuat = Quaternion.Euler (value);
			x.floatValue = newQuat.x;
			y.floatValue = newQuat.y;
			z.floatValue = newQuat.z;
			w.floatValue = newQuat.w;
		}
		EditorGUI.EndProperty ();

	}

	/// <summary>
	/// Update must come before RefreshVars and drawing so the fetched properties show the objects'
	/// current values.
	/// </summary>
	public override void OnInspectorGUI ()
	{
		so.Update ();
		RefreshVars ();
		EditorGUIUtility.LookLikeControls (135, 50);
		//===================
		SerializedProperty p = properties [0];
		if (p != null) {
			name = "updateOrder";
			// Left alone when the selection holds different values; otherwise negative orders are
			// raised to 0, e.g. -2 becomes 0.
			if (!p.hasMultipleDifferentValues) p.intValue = Mathf.Max (0, p.intValue);
			EditorGUILayout.PropertyField (p);
		}
		p = properties [1];
		if (p != null) {
			name = "speed";
			// Speed is limited to the range 0 to 30 by this slider, whereas the position inspector
			// draws speed with PropertyField.
			EditorGUILayout.Slider (p, 0, 30);
		}
		p = properties [2];
		if (p != null) {
			name = "ignoreTimeScale";
			PropertyField (p, name);
		}
		
		//===================
		GUILayout.Space (5);
		// The label is drawn at alpha 0.4 and the button at 0.7; the color goes back to opaque
		// white afterwards so that later GUI drawing is not tinted.
		GUI.color = new Color (1, 1, 1, .4f);
		GUILayout.BeginHorizontal ();
		GUILayout.FlexibleSpace ();
		GUILayout.Label ("Created by");
		GUI.color = new Color (1, 1, 1, .7f);
		if (GUILayout.Button ("Inspector++", GUILayout.Width (85), GUILayout.Height (15)))
			Application.OpenURL ("http://forum.unity3d.com/threads/136727-Inspector-Meh-to-WOW-inspectors");
		GUILayout.EndHorizontal ();
		GUI.color = new Color (1, 1, 1, 1);
		// Applied last so every change made during this pass reaches all selected objects
		// together.
		so.ApplyModifiedProperties ();

	}

}
