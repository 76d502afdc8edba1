/*
 * Draws the inspector for UICursor components, including several selected at once, through the
 * serialized-object API. On each pass OnInspectorGUI refreshes so with Update, looks up the
 * uiCamera property through RefreshVars, draws it and its visible children with PropertyField,
 * adds a dimmed footer with a link button, and writes edits back with ApplyModifiedProperties.
 * OnEnable must run first, since it creates the properties array that RefreshVars fills.
 */
using UnityEditor;
using UnityEngine;
 
[CustomEditor( typeof( UICursor) )] 
[CanEditMultipleObjects]
public class UICursorInspectorPlus : Editor
{
	private SerializedObject so;
	/// <summary>
	/// One slot per drawn property; count sets the length and RefreshVars fills index 0.
	/// </summary>
	private SerializedProperty[] properties;
	
	/// <summary>
	/// Root property path that PropertyField and QuaternionField read; OnInspectorGUI sets it
	/// before drawing.
	/// </summary>
	private string name;
	private int count;
	
	void OnEnable()
	{
         so = this.serializedObject;
		 count = 1;
		 // Sized once here so RefreshVars can write index 0 on every pass without allocating.
		 properties = new SerializedProperty[count];
    }
	
	/// <summary>
	/// Reserves an 18 by 18 minimum rect with 3-pixel gaps above and below; value is the filled
	/// fraction.
	/// </summary>
	void ProgressBar(float value, string label) {
        GUILayout.Space( 3 ); 
        Rect rect = GUILayoutUtility.GetRect( 18, 18 );
        EditorGUI.ProgressBar( rect, value, label );
        GUILayout.Space( 3 );
    }
	
	/// <summary>
	/// Walks the property and its children with NextVisible while the path equals name or starts
	/// with name plus a dot. The dot stops a sibling such as uiCameraX from matching. Each
	/// PropertyField result tells NextVisible whether to step into an open foldout.
	/// </summary>
	void PropertyField (SerializedProperty sp, string name)
	{
		if (sp.hasChildren) 
		{
			while (true) 
			{
				if (sp.propertyPath == name || sp.propertyPath.StartsWith(name+".")) 
				{
					EditorGUI.indentLevel = sp.depth;
					bool isArray = EditorGUILayout.PropertyField(sp);
					if (!sp.NextVisible(isArray)) break;
				}
				else break;
			}
		}
		else EditorGUILayout.PropertyField(sp);
	}
	
	void ArrayGUI (SerializedProperty sp, string name)
	{
		EditorGUIUtility.LookLikeControls(120,40);
		GUILayout.Space( 4 );
		
		EditorGUILayout.BeginVertical("box");
		int i = 0;
		// Deletion waits until the loop ends so entries still being iterated do not shift; -1
		// means none.
		int delete = -1;
		
		// Keeps pointing at the array while sp advances through its children.
		SerializedProperty array = sp.Copy();
		SerializedProperty prop = null;
		
		bool first = true;
		while (true)
		{
			if (sp.propertyPath == name || sp.propertyPath.StartsWith(name+".")) 
			{
				EditorGUI.indentLevel = sp.depth;
				
				bool expanded;
				
				// The first depth-1 entry gets the + button; every later depth-1 entry is an
				// element row, and i counts them from 0.
				if (sp.depth == 1 && first == false)
				{
					EditorGUILayout.BeginHorizontal();
					if (GUILayout.Button("-", GUILayout.Width(24))) delete = i;
					expanded = EditorGUILayout.PropertyField(sp);
					
					GUI.enabled = i > 0;
					// Moving element i-1 into slot i swaps the pair; with i at 2, elements 1 and 2
					// trade places.
					if (GUILayout.Button("U", GUILayout.Width(24), GUILayout.Height(18))) array.MoveArrayElement(i-1, i);
					
					GUI.enabled = i < array.arraySize-1;
					if (GUILayout.Button("D", GUILayout.Width(24), GUILayout.Height(18))) array.MoveArrayElement(i+1, i);
					
					i++;
					GUI.enabled = true;
					EditorGUILayout.EndHorizontal();
				}
				else 
					if (sp.depth == 1)
				{
					first = false;
					prop = sp.Copy();
					
					EditorGUILayout.BeginHorizontal();
					if (!prop.hasMultipleDifferentValues && GUILayout.Button("+", GUILayout.Width(24))) 
						array.arraySize += 1;
					
					expanded = EditorGUILayout.PropertyField(sp);
					EditorGUILayout.EndHorizontal();
				}
				else 
				{
					expanded = EditorGUILayout.PropertyField(sp);
				}
					
				if (!sp.NextVisible(expanded)) break;
			}
			else break;
		}
		// Rewinds sp so the caller's iterator is no longer left inside the array.
		sp.Reset();
		
		if (delete != -1) array.DeleteArrayElementAtIndex(delete);
		if (array.isExpanded && !prop.hasMultipleDifferentValues) {
			EditorGUILayout.BeginHorizontal();
			if (GUILayout.Button("+", GUILayout.Width(24))) array.arraySize += 1;
			GUI.enabled = false;
			// Shows the last element read-only, labelled with the array size, so 3 elements give
			// the label 3.
			EditorGUILayout.PropertyField(array.GetArrayElementAtIndex(array.arraySize-1), new GUIContent(string.Empty + array.arraySize));
			GUI.enabled = true;
			EditorGUILayout.EndHorizontal();
		}
		
		EditorGUI.indentLevel = 0;
		EditorGUILayout.EndVertical();
		// Restores the 170 and 80 label and field widths after the narrower 120 and 40 used inside
		// the box.
		EditorGUIUtility.LookLikeControls(170,80);
	}
	
		
	void RefreshVars()
	{
		// FindProperty gives null when no such field exists, and OnInspectorGUI skips drawing in
		// that case.
		properties[0] = so.FindProperty("uiCamera");
	}
	
	/// <summary>
	/// BeginProperty applies prefab override marking, and the value is written only when
	/// EndChangeCheck reports an edit.
	/// </summary>
	void Vector2Field (SerializedProperty sp)
	{
		EditorGUI.BeginProperty(GUILayoutUtility.GetLastRect(), new GUIContent(), sp);
       	EditorGUI.BeginChangeCheck();
     	Vector2 position = EditorGUILayout.Vector2Field(sp.name, sp.vector2Value);
     	if (EditorGUI.EndChangeCheck())
      	sp.vector2Value = position;
     	EditorGUI.EndProperty();
	}
	
	/// <summary>
	/// Shows the stored x, y, z, w as Euler angles and rebuilds them with Quaternion.Euler after an
	/// edit; eulerAngles ranges from 0 to 360, so -90 shows as 270.
	/// </summary>
	void QuaternionField(SerializedProperty sp)
	{
		EditorGUI.BeginProperty(GUILayoutUtility.GetLastRect(), new GUIContent(), sp);
       	EditorGUI.BeginChangeCheck();
		SerializedProperty quatX = sp.FindPropertyRelative("x");
		SerializedProperty quatY = sp.FindPropertyRelative("y");
		SerializedProperty quatZ = sp.FindPropertyRelative("z");
		SerializedProperty quatW = sp.FindPropertyRelative("w");
		Quaternion quat      = new Quaternion(quatX.floatValue, quatY.floatValue, quatZ.floatValue, quatW.floatValue);
		Vector3    angles    = EditorGUILayout.Vector3Field(name, quat.eulerAngles);
		if ( EditorGUI.EndChangeCheck() ) {
			Quaternion outValue = Quaternion.Euler(angles);
			quatX.floatValue    = outValue.x;
			quatY.floatValue    = outValue.y;
			quatZ.floatValue    = outValue.z;
			quatW.floatValue    = outValue.w;
		}
     	EditorGUI.EndProperty();
	}
	
	//Start GUI
	public override void OnInspectorGUI()
	{
		// Update must come before the lookup so fields show current values.
		so.Update();
		RefreshVars();
		EditorGUIUtility.LookLikeControls(135,50);
		
       //Actual code
       SerializedProperty p = properties[0]; 
       if (p != null)
       {
       		name = "uiCamera";
            PropertyField(p, name);
       }
		
		//Footer
		GUILayout.Space( 5 );
		// Footer text is drawn at 40 percent alpha and the button at 70, then the colour is reset
		// to opaque.
		GUI.color = new Color(1,1,1,0.4f);
		GUILayout.BeginHorizontal();
		GUILayout.FlexibleSpace();
		GUILayout.Label( "Created by" );
		GUI.color = new Color(1,1,1,0.7f);
		if (GUILayout.Button("Inspector++", GUILayout.Width(85),GUILayout.Height(15))) Application.OpenURL("http://forum.example/threads/inspector-plus");
		GUILayout.EndHorizontal();
		GUI.color = new Color(1,1,1,1);
		
		so.ApplyModifiedProperties();
	}
}
