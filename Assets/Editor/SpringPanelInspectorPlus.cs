/*
 * Provides the inspector for SpringPanel components through serialized properties, and supports
 * several selected objects at once. OnEnable stores serializedObject and creates two property
 * slots. Each OnInspectorGUI pass updates the serialized object, gets target and strength again
 * through RefreshVars, and draws target with the child-walking PropertyField and strength with the
 * default field. It then adds a dimmed credits row and applies all changes at the end. ArrayGUI,
 * ProgressBar, Vector2Field and QuaternionField are layout-based drawing helpers alongside that
 * flow.
 */
using System;
using UnityEngine;
using UnityEditor;

[CustomEditor(typeof(SpringPanel))]
[CanEditMultipleObjects]
public class SpringPanelInspectorPlus : Editor
{
	//-- inspector vars
	SerializedObject so;
	/// <summary>
	/// Slot 0 holds target and slot 1 holds strength, as RefreshVars assigns them.
	/// </summary>
	SerializedProperty[] properties = null;
	/// <summary>
	/// Path prefix for the property being drawn, reused as the QuaternionField label.
	/// </summary>
	string name;
	int count;
	
	//-- on enable
	void OnEnable()
	{	
		//-- serialized object
		so = serializedObject;
		// Must cover both indices RefreshVars writes.
		count = 2;
		properties = new SerializedProperty[count];
		
	}
	
	/// <summary>
	/// An 18-pixel-high bar with 3 pixels of padding on each side, drawn at the given fraction with
	/// the label.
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
	/// Steps through visible properties from sp while each path equals name or begins with name
	/// plus a dot, indenting by depth and descending only into expanded entries. A property with no
	/// children is drawn with a single call.
	/// </summary>
	void PropertyField( SerializedProperty sp, string name )
	{
		if(sp.hasChildren)
		{
			bool expanded;
			do
			{	
				// Requiring the dot means a neighbour such as "targetName" does not count as a
				// child of "target".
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
		// Renders an array in a box with a + beside the size, -, U and D on every element and a
		// disabled last-element row with one more +. Adding, moving and deleting act on copy,
		// which stays at the array root while sp walks its children.
		EditorGUIUtility.LookLikeControls( 120, 40 );
		GUILayout.Space(4);
		EditorGUILayout.BeginVertical("box");
		
		int i = 0;
		// -1 means no deletion. The delete happens after the walk so the loop's position is not
		// disturbed mid-walk.
		int deleteAt = -1;
		SerializedProperty copy = sp.Copy();
		SerializedProperty size = null;
		// The size field is the first depth-1 entry; after it clears first, every depth-1 entry is
		// an element row.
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
					// At i = 3 this trades elements 2 and 3, since MoveArrayElement(i-1, i) moves
					// index 2 to index 3.
					if( GUILayout.Button( "U", GUILayout.Width(24), GUILayout.Height(18) ) )
						copy.MoveArrayElement( i-1, i );

					//-- move element down
					GUI.enabled = i < copy.arraySize-1;
					// Only rows above the last are enabled: with 5 elements, i runs from 0 to 3
					// for this button.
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
					
					// If the selected objects have different lengths, the size row gets no +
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
				
				// The element at arraySize-1 is shown greyed out, labelled with the count, for
				// example "5" for five elements.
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
		// Fetched again every pass; a field name that is not found yields null and is skipped when
		// drawing.
		properties[0] = so.FindProperty( "target" );
		properties[1] = so.FindProperty( "strength" );
		
		
	}
	
	/// <summary>
	/// Draws a Vector2 field named after the property, and assigns the value back only when a
	/// control was changed.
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
		/// Converts the stored x, y, z, w into Euler degrees for editing and, when changed, back
		/// through Quaternion.Euler. For example, an entry of (0,0,90) stores about (0, 0, 0.707,
		/// 0.707).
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
	/// Update runs before properties are read and ApplyModifiedProperties runs after everything is
	/// drawn, so all selected targets receive the edits.
	/// </summary>
	public override void OnInspectorGUI()
	{
		// Update serialized object's representation
		so.Update();
		RefreshVars();
		
		
		
		EditorGUIUtility.LookLikeControls( 135f, 50 );
		
		
		SerializedProperty sp;
		//-- target
		sp = properties[0];
		if( sp!=null )
		{
			name = "target";
			PropertyField( sp, name );
		}
		
		//-- strength
		sp = properties[1];
		if( sp!=null )
		{
			name = "strength";
			// Uses the default drawer for the field's type, with no range limit.
			EditorGUILayout.PropertyField( sp );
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
		// Resetting to opaque white keeps the dimming limited to the credits row.
		GUI.color = new Color (1,1,1,1);
		
		// Apply changes to the serializedProperty
		so.ApplyModifiedProperties();
	}
}
