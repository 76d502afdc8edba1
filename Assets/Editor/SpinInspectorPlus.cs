/*
 * Draws a custom inspector for Spin components through Unity's SerializedObject API, and supports
 * editing several selected objects at once. OnEnable caches the serialized object and sizes a
 * one-slot property array. Each OnInspectorGUI pass then calls Update, fetches rotationsPerSecond
 * again through RefreshVars, draws it with PropertyField, adds a dimmed credits row and writes
 * edits back with ApplyModifiedProperties. ArrayGUI, ProgressBar, Vector2Field and QuaternionField
 * are drawing helpers built on the same layout calls.
 */
using System;
using UnityEngine;
using UnityEditor;

[CustomEditor(typeof(Spin))]
[CanEditMultipleObjects]
public class SpinInspectorPlus : Editor
{
	//-- inspector vars
	SerializedObject so;
	/// <summary>
	/// One slot per drawn property, filled by RefreshVars at fixed indices; its length comes from
	/// count in OnEnable.
	/// </summary>
	SerializedProperty[] properties = null;
	/// <summary>
	/// Path of the property being drawn; QuaternionField also uses it as its label.
	/// </summary>
	string name;
	int count;
	
	//-- on enable
	void OnEnable()
	{	
		//-- serialized object
		so = serializedObject;
		// Must be at least the number of slots RefreshVars writes, or RefreshVars throws
		// IndexOutOfRangeException.
		count = 1;
		properties = new SerializedProperty[count];
		
	}
	
	/// <summary>
	/// Reserves an 18-pixel row with 3 pixels of space above and below, and fills it to the given
	/// fraction with the label drawn over it.
	/// </summary>
	void ProgressBar( float value, string label )
	{
		//-- indent
		GUILayout.Space(3);
		
		//-- progress bar
		Rect r = GUILayoutUtility.GetRect( 18, 18 );
		EditorGUI.ProgressBar( r, value, label );		
		
		GUILayout.Space(3);
	}
	
	/// <summary>
	/// For a property with children, this walks visible properties from sp onward, drawing each one
	/// at its depth and entering children only when the drawn field is expanded. Leaf properties
	/// draw as one field. sp is advanced in place, and RefreshVars fetches fresh properties on the
	/// next pass.
	/// </summary>
	void PropertyField( SerializedProperty sp, string name )
	{
		if(sp.hasChildren)
		{
			bool expanded;
			do
			{	
				// The dotted suffix stops the walk at a sibling such as "rotationsPerSecondMax",
				// which only shares a prefix with the name.
				if( sp.propertyPath != name && !sp.propertyPath.StartsWith(name+".") )
					break;
				EditorGUI.indentLevel = sp.depth;
				expanded = EditorGUILayout.PropertyField( sp );
			}
			while( sp.NextVisible( expanded ) );
		}
		else
		{
			EditorGUILayout.PropertyField( sp );
		}
	}
	
	//-- GUI Array
	void ArrayGUI( SerializedProperty sp, string name )
	{
		// Draws an array in a box: a + button beside the size, -, U and D buttons on each element,
		// and a trailing read-only copy of the last element with another +. Structural edits go
		// through copy, which stays on the array root while sp moves through the children.
		EditorGUIUtility.LookLikeControls( 120, 40 );
		GUILayout.Space(4);
		EditorGUILayout.BeginVertical("box");
		
		int i = 0;
		// Deletion waits until the walk ends, so the loop does not lose its place among the
		// remaining elements.
		int deleteAt = -1;
		SerializedProperty copy = sp.Copy();
		SerializedProperty size = null;
		// first stays true until the first depth-1 entry, which is the array's size field; every
		// later depth-1 entry is an element row.
		bool first = true;
		bool expanded;
		
		
		do
		{
		
			if( sp.propertyPath != name && !sp.propertyPath.StartsWith(name+".") )
				break;
			
			EditorGUI.indentLevel = sp.depth;
			
			
			if( sp.depth == 1 && !first)
			{
				EditorGUILayout.BeginHorizontal();
					//-- delete
					if( GUILayout.Button( "-", GUILayout.Width(24) ) )
						deleteAt = i;					
					
					expanded = EditorGUILayout.PropertyField( sp );
				
					//-- move element up
					GUI.enabled = i > 0;
					// MoveArrayElement(i-1, i) moves the element above into slot i, so at i = 2
					// the elements at 1 and 2 trade places.
					if( GUILayout.Button( "U", GUILayout.Width(24), GUILayout.Height(18) ) )
						copy.MoveArrayElement( i-1, i );

					//-- move element down
					GUI.enabled = i < copy.arraySize-1;
					// Disabled on the last row: with 3 elements and i = 2, the test 2 < 2 fails.
					if( GUILayout.Button( "D", GUILayout.Width(24), GUILayout.Height(18) ) )
						copy.MoveArrayElement( i+1, i );
				
				
					i ++;
			
					GUI.enabled = true;
				EditorGUILayout.EndHorizontal();
				}
				else
				// get size prop
				if( sp.depth == 1 )
				{
					first = false;
					size = sp.Copy();
					
					// size
					EditorGUILayout.BeginHorizontal();
					
					// When the selected objects disagree on the array length, this row shows no +
					// button.
					if(!size.hasMultipleDifferentValues)
					{
						if( GUILayout.Button( "+", GUILayout.Width(24) ) )
							copy.arraySize += 1;
					}
					
					//-- label
					expanded = EditorGUILayout.PropertyField( sp );
					
					EditorGUILayout.EndHorizontal();
				}
				else
				{
					expanded = EditorGUILayout.PropertyField( sp );
				}
		}
		while (sp.NextVisible(expanded));
		
		sp.Reset();
		
		//-- delete marked element
		if( deleteAt != -1 )
			copy.DeleteArrayElementAtIndex( deleteAt );
		

		//-- last + invisible
		if( copy.isExpanded && !size.hasMultipleDifferentValues )
		{
			EditorGUILayout.BeginHorizontal();
			
				if( GUILayout.Button( "+", GUILayout.Width(24) ) )
					copy.arraySize += 1;
					
				GUI.enabled = false;
				
				// Labelled with the array length, so a three-element array shows "3" beside its
				// last element.
				EditorGUILayout.PropertyField( copy.GetArrayElementAtIndex( copy.arraySize-1 ), new GUIContent("" + copy.arraySize) );
				
				GUI.enabled = true;
			
			EditorGUILayout.EndHorizontal();
		}
		
		EditorGUI.indentLevel = 0;
		EditorGUILayout.EndVertical();
		
		EditorGUIUtility.LookLikeControls( 170, 80 );
	}
	
	//-- refresh variables with serialized properties
	private void RefreshVars()
	{
		// FindProperty gives null if no serialized field has this name, and OnInspectorGUI skips
		// drawing in that case.
		properties[0] = so.FindProperty( "rotationsPerSecond" );
		
	}
	
	/// <summary>
	/// Labels the field with the property's own name. The value is written back only when the
	/// change check reports an edit, so an untouched field leaves the stored vector as it is.
	/// </summary>
	void Vector2Field(SerializedProperty sp)
	{
		// Do layout stuff here...
		EditorGUI.BeginProperty(GUILayoutUtility.GetLastRect(), new GUIContent(), sp);
		EditorGUI.BeginChangeCheck();
		// Draw property and store it in temporary variable.
		Vector2 vector2 =
		EditorGUILayout.Vector2Field(sp.name, sp.vector2Value);
		
		// Only if something has changed (We touched a control)
		if (EditorGUI.EndChangeCheck())
		{
			sp.vector2Value = vector2;
		}
		EditorGUI.EndProperty();
	}
	
		/// <summary>
		/// Shows a quaternion as Euler angles in degrees. After an edit it converts back with
		/// Quaternion.Euler and writes x, y, z and w one by one. For example, a stored (0,0,0,1)
		/// shows as (0,0,0), and typing 90 into y stores about (0, 0.707, 0, 0.707).
		/// </summary>
		void QuaternionField( SerializedProperty sp )
	{
		// Do layout stuff first...
		EditorGUI.BeginProperty(GUILayoutUtility.GetLastRect(), new GUIContent(), sp);
		EditorGUI.BeginChangeCheck();

		SerializedProperty x = sp.FindPropertyRelative("x");
		SerializedProperty y = sp.FindPropertyRelative("y");
		SerializedProperty z = sp.FindPropertyRelative("z");
		SerializedProperty w = sp.FindPropertyRelative("w");
        
		Quaternion q = new Quaternion(x.floatValue, y.floatValue, z.floatValue, w.floatValue);
       
		Vector3 v = EditorGUILayout.Vector3Field( name, q.eulerAngles );
		
		if (EditorGUI.EndChangeCheck())
        {
            Quaternion val = Quaternion.Euler(v);
            x.floatValue = val.x;
            y.floatValue = val.y;
            z.floatValue = val.z;
            w.floatValue = val.w;
        }
        EditorGUI.EndProperty();
	}

	/// <summary>
	/// Update must run before any property is read, and ApplyModifiedProperties must run after all
	/// drawing, so edits reach every selected target.
	/// </summary>
	public override void OnInspectorGUI()
	{
		// Update serialized object's representation
		so.Update();
		RefreshVars();
		
		
		
		EditorGUIUtility.LookLikeControls( 135f, 50 );
		
		
		SerializedProperty sp;
		//-- rotationsPerSecond
		sp = properties[0];
		if( sp!=null )
		{
			name = "rotationsPerSecond";
			PropertyField( sp, name );
		}
		
		//-- credits
		GUILayout.Space(5);
		GUI.color = new Color (1,1,1,0.4f);
		GUILayout.BeginHorizontal();
		GUILayout.FlexibleSpace();
		GUILayout.Label("Created by");
		GUI.color = new Color (1,1,1,0.7f);
		if(GUILayout.Button("Inspector++", GUILayout.Width(85), GUILayout.Height(15) ) )
		{
			// Opens a forum thread in the default browser.
			Application.OpenURL("http://forum.unity3d.com/threads/136727-Inspector-Meh-to-WOW-inspectors");
		}
		GUILayout.EndHorizontal();
		// Colour returns to opaque white so later inspector drawing is not tinted.
		GUI.color = new Color (1,1,1,1);
		
		// Apply changes to the serializedProperty
		so.ApplyModifiedProperties();
	}
}
