/*
 * Draws a custom inspector for SpinWithMouse components, and supports multi-object editing.
 * OnEnable keeps serializedObject and allocates two property slots. On every GUI pass,
 * OnInspectorGUI refreshes the serialized state, fetches target and speed again through
 * RefreshVars, draws target as a general property and speed as a 0–3 slider, adds a dimmed credits
 * row, and applies the edits. The helpers for arrays, progress bars, Vector2 and quaternions use
 * the same EditorGUILayout calls.
 */
using System;
using UnityEngine;
using UnityEditor;

[CustomEditor(typeof(SpinWithMouse))]
[CanEditMultipleObjects]
public class SpinWithMouseInspectorPlus : Editor
{
	//-- inspector vars
	SerializedObject so;
	/// <summary>
	/// Indexed by the fixed positions RefreshVars assigns: 0 is target and 1 is speed.
	/// </summary>
	SerializedProperty[] properties = null;
	/// <summary>
	/// Current property path; it also labels QuaternionField.
	/// </summary>
	string name;
	int count;
	
	//-- on enable
	void OnEnable()
	{	
		//-- serialized object
		so = serializedObject;
		// Sized to the two slots RefreshVars fills; fewer would make RefreshVars throw.
		count = 2;
		properties = new SerializedProperty[count];
		
	}
	
	/// <summary>
	/// Reserves an 18-pixel bar row with 3 pixels of padding above and below, filled to value with
	/// the label on top.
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
	/// A property with children is drawn entry by entry while its path stays under name, and
	/// children are entered only for expanded fields. A leaf is drawn once. The walk advances sp
	/// itself, and RefreshVars supplies a new one on each pass.
	/// </summary>
	void PropertyField( SerializedProperty sp, string name )
	{
		if(sp.hasChildren)
		{
			bool expanded;
			do
			{	
				// The "name." check matches real child paths but not a sibling such as
				// "targetOffset" that merely starts with the same text.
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
		// Box-framed array editor. The size row carries +, each element row carries -, U and D,
		// and a disabled tail row shows the last element beside another +. copy keeps pointing at
		// the array itself while sp is advanced through its entries.
		EditorGUIUtility.LookLikeControls( 120, 40 );
		GUILayout.Space(4);
		EditorGUILayout.BeginVertical("box");
		
		int i = 0;
		// The index is only recorded here, and the element is deleted after the loop so the walk's
		// position stays valid.
		int deleteAt = -1;
		SerializedProperty copy = sp.Copy();
		SerializedProperty size = null;
		// The first depth-1 entry is the size field and clears first; every later depth-1 entry is
		// an element row with its own buttons.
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
					// Swaps with the previous element: MoveArrayElement(i-1, i) brings index i-1
					// down to i, for example index 0 and index 1 when i = 1.
					if( GUILayout.Button( "U", GUILayout.Width(24), GUILayout.Height(18) ) )
						copy.MoveArrayElement( i-1, i );

					//-- move element down
					GUI.enabled = i < copy.arraySize-1;
					// Swaps with the next element; for 4 elements this is enabled for i = 0
					// through 2.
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
					
					// The + button appears only when every selected object has the same array
					// length.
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
				
				// For a two-element array, this shows element 1 greyed out and labelled "2".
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
		// Looked up by serialized field name every pass; a missing field leaves null, which
		// OnInspectorGUI checks.
		properties[0] = so.FindProperty( "target" );
		properties[1] = so.FindProperty( "speed" );
		
		
	}
	
	/// <summary>
	/// The field is labelled with sp.name, and vector2Value is assigned only if EndChangeCheck
	/// reports an edit.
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
		/// Edits rotation as Euler degrees and stores the result of Quaternion.Euler component by
		/// component. For example, (90,0,0) becomes about (0.707, 0, 0, 0.707).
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
	/// The order is fixed: Update first, so reads are current, and ApplyModifiedProperties last, so
	/// this pass's edits are saved.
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
		
		//-- speed
		sp = properties[1];
		if( sp!=null )
		{
			name = "speed";
			// The slider limits speed to the range 0 through 3.
			EditorGUILayout.Slider( sp, 0, 3 );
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
		// White at full alpha undoes the dimming applied to the credits row.
		GUI.color = new Color (1,1,1,1);
		
		// Apply changes to the serializedProperty
		so.ApplyModifiedProperties();
	}
}
