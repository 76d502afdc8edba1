/*
 * Custom Unity inspector for LoadLevelOnClick components that also edits several selected objects
 * at once. On each repaint, OnInspectorGUI refreshes the serialized object and has RefreshVars
 * look up the single levelName field into the one-slot array that OnEnable created. It draws that
 * field through PropertyField, adds a dimmed credit row with a button that opens a web page, then
 * commits edits with ApplyModifiedProperties.
 */
using UnityEngine;
using UnityEditor;

[CanEditMultipleObjects]
[CustomEditor (typeof(LoadLevelOnClick))]
public class LoadLevelOnClickInspectorPlus : Editor
{

	/// <summary>
	/// Cached from serializedObject in OnEnable and used for every lookup and the final apply.
	/// </summary>
	SerializedObject so;
	
	/// <summary>
	/// Refilled by RefreshVars each repaint; the slot is null if the component has no levelName
	/// field, and its row is then skipped.
	/// </summary>
	SerializedProperty[] properties;
	int count;
	/// <summary>
	/// Set to the path of the property being drawn so that PropertyField can tell where its subtree
	/// ends.
	/// </summary>
	string name;

	void OnEnable ()
	{
		so = serializedObject;
		
		// One slot, matching the single lookup in RefreshVars; adding a field there means raising
		// this count too.
		count = 1;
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
	/// Draws a property, and for one with children also walks its visible descendants.
	/// PropertyField reports whether each item is expanded, and NextVisible only descends into
	/// expanded ones. Iteration stops at the first path that is neither name nor starts with name
	/// plus a dot, e.g. "levelName.x" passes but "levelNames" does not. The walk moves sp itself.
	/// </summary>
	void PropertyField (SerializedProperty sp, string name)
	{
		if (sp.hasChildren) {
			while (true) {
				if (sp.propertyPath != name && !sp.propertyPath.StartsWith (name + "."))
					break;

				// Indent each row by its depth so that children sit under their parent.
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
			
			// The first depth-1 child is the array size; first marks it passed so later depth-1
			// children are elements.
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
		properties[0] = so.FindProperty ("levelName");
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
	/// Update must run before RefreshVars and drawing so the property shows the objects' current
	/// values.
	/// </summary>
	public override void OnInspectorGUI ()
	{
		so.Update ();
		RefreshVars ();
		EditorGUIUtility.LookLikeControls (135, 50);
		//===================
		SerializedProperty p = properties[0];
		// A plain string field has no children, so PropertyField draws it in a single call.
		if (p != null) {
			name = "levelName";
			PropertyField (p, name);
		}
	
		
		//===================
		GUILayout.Space (5);
		// The label is drawn at alpha 0.4 and the button at 0.7, then the color is restored to
		// opaque white so that later GUI drawing is unaffected.
		GUI.color = new Color (1, 1, 1, .4f);
		GUILayout.BeginHorizontal ();
		GUILayout.FlexibleSpace ();
		GUILayout.Label ("Created by");
		GUI.color = new Color (1, 1, 1, .7f);
		if (GUILayout.Button ("Inspector++", GUILayout.Width (85), GUILayout.Height (15)))
			Application.OpenURL ("http://forum.unity3d.com/threads/136727-Inspector-Meh-to-WOW-inspectors");
		GUILayout.EndHorizontal ();
		GUI.color = new Color (1, 1, 1, 1);
		// Applied last so that the edit made this pass is stored on all selected objects.
		so.ApplyModifiedProperties ();

	}

}
