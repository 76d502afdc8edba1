/*
 * Draws a custom inspector for UIViewport components, also for multi-selection. It shows four
 * serialized fields in a fixed order, followed by a faded credit line. Each pass, OnInspectorGUI
 * refreshes the serialized object and re-finds the properties through RefreshVars. It draws three
 * of them with PropertyField, which walks their visible children, draws the fourth as one field,
 * and then applies the edits. Helper drawers for progress bars, arrays with reorder buttons, 2D
 * vectors and rotations shown as Euler angles sit beside them.
 */
using UnityEngine;
using UnityEditor;

[CanEditMultipleObjects]
[CustomEditor( typeof( UIViewport ) )]
public class UIViewportInspectorPlus : Editor
{
	SerializedObject so;
	SerializedProperty[] properties;
	/// <summary>
	/// Path of the property being drawn; PropertyField uses it to stop at the end of that subtree,
	/// and QuaternionField uses it as its label.
	/// </summary>
	string name;
	int count;

	void OnEnable()
	{
		so = serializedObject;
		count = 4;
		// Four slots, one for each FindProperty call in RefreshVars, at indices 0 to 3.
		properties = new SerializedProperty[ count ];
	}

	void ProgressBar( float value, string label )
	{
		GUILayout.Space( 3 );
		Rect rect = GUILayoutUtility.GetRect( 18, 18 );
		EditorGUI.ProgressBar( rect, value, label );
		GUILayout.Space( 3 );
	}

	/// <summary>
	/// Walks and draws every visible descendant under name, indenting each by depth, and advances
	/// sp past the subtree as it goes; a leaf gets one field.
	/// </summary>
	void PropertyField( SerializedProperty sp, string name )
	{
		if ( sp.hasChildren )
		{
			while ( sp.propertyPath == name || sp.propertyPath.StartsWith( name + "." ) )
			{
				EditorGUI.indentLevel = sp.depth;
				bool visibleChildren = EditorGUILayout.PropertyField( sp );
				if ( !sp.NextVisible( visibleChildren ) ) break;
			}
		}
		else
		{
			EditorGUILayout.PropertyField( sp );
		}
	}
	
	/// <summary>
	/// Array drawer: the first depth-one child is the size row with "+", and later depth-one
	/// children are element rows with delete, up and down buttons. Deletion is applied after the
	/// walk so the array stays fixed while it is iterated.
	/// </summary>
	void ArrayGUI( SerializedProperty sp, string name )
	{
		EditorGUIUtility.LookLikeControls( 120, 40 );
		GUILayout.Space( 4 );
		EditorGUILayout.BeginVertical( "box" );
		int current = 0;
		int delete = -1;
		SerializedProperty array = sp.Copy();
		SerializedProperty size = null;
		bool first = true;
		while ( sp.propertyPath == name || sp.propertyPath.StartsWith( name + "." ) )
		{
			EditorGUI.indentLevel = sp.depth;
			bool visibleChildren;
			if ( sp.depth == 1 && !first )
			{
				EditorGUILayout.BeginHorizontal();
				if ( GUILayout.Button( "-", GUILayout.Width( 24f ) ) )
				{
					delete = current;
				}
				visibleChildren = EditorGUILayout.PropertyField( sp );
				GUI.enabled = ( current > 0 );
				if ( GUILayout.Button( "U", GUILayout.Width( 24f ), GUILayout.Height( 18f ) ) )
				{
					array.MoveArrayElement( current - 1, current );
				}
				GUI.enabled = ( current < array.arraySize - 1 );
				if ( GUILayout.Button( "D", GUILayout.Width( 24f ), GUILayout.Height( 18f ) ) )
				{
					array.MoveArrayElement( current + 1, current );
				}
				current++;
				GUI.enabled = true;
				EditorGUILayout.EndHorizontal();
			}
			else if ( sp.depth == 1 )
			{
				first = false;
				size = sp.Copy();
				EditorGUILayout.BeginHorizontal();
				// "+" is hidden when the selected objects disagree on the array size.
				if ( !size.hasMultipleDifferentValues && GUILayout.Button( "+", GUILayout.Width( 24f ) ) )
				{
					array.arraySize++;
				}
				visibleChildren = EditorGUILayout.PropertyField( sp );
				EditorGUILayout.EndHorizontal();
			}
			else
			{
				visibleChildren = EditorGUILayout.PropertyField( sp );
			}
			if ( !sp.NextVisible( visibleChildren ) ) break;
		}
		sp.Reset();
		if ( delete != -1 )
		{
			array.DeleteArrayElementAtIndex( delete );
		}
		if ( array.isExpanded && !size.hasMultipleDifferentValues )
		{
			EditorGUILayout.BeginHorizontal();
			if ( GUILayout.Button( "+", GUILayout.Width( 24f ) ) )
			{
				array.arraySize++;
			}
			GUI.enabled = false;
			EditorGUILayout.PropertyField( 
				array.GetArrayElementAtIndex( array.arraySize - 1 ), 
				new GUIContent( "" + array.arraySize ) );
			GUI.enabled = true;
			EditorGUILayout.EndHorizontal();
		}
		EditorGUI.indentLevel = 0;
		EditorGUILayout.EndVertical();
		EditorGUIUtility.LookLikeControls( 170, 80 );
	}

	/// <summary>
	/// Re-found on every pass, because PropertyField leaves the drawn properties advanced past
	/// their fields; a missing name gives null and its field is skipped.
	/// </summary>
	void RefreshVars()
	{
		properties[0] = so.FindProperty( "sourceCamera" );
		properties[1] = so.FindProperty( "topLeft" );
		properties[2] = so.FindProperty( "bottomRight" );
		properties[3] = so.FindProperty( "fullSize" );
	}

	void Vector2Field( SerializedProperty sp )
	{
		EditorGUI.BeginProperty ( GUILayoutUtility.GetLastRect (), new GUIContent (), sp );
		EditorGUI.BeginChangeCheck();
		Vector2 newValue = EditorGUILayout.Vector2Field ( sp.name, sp.vector2Value );
		// Writes only when the user changed the value, so a mixed multi-selection is left intact.
		if( EditorGUI.EndChangeCheck() ) sp.vector2Value = newValue;
		EditorGUI.EndProperty();
	}

	void QuaternionField( SerializedProperty sp )
	{
		EditorGUI.BeginProperty ( GUILayoutUtility.GetLastRect (), new GUIContent (), sp );
		EditorGUI.BeginChangeCheck();
		
		SerializedProperty x = sp.FindPropertyRelative ( "x" );
		SerializedProperty y = sp.FindPropertyRelative ( "y" );
		SerializedProperty z = sp.FindPropertyRelative ( "z" );
		SerializedProperty w = sp.FindPropertyRelative ( "w" );
		
		Quaternion value = new Quaternion( x.floatValue, y.floatValue, z.floatValue, w.floatValue );
		// Shows the rotation as Euler angles; an edit is turned back into x, y, z and w through
		// Quaternion.Euler.
		Vector3 newValue = EditorGUILayout.Vector3Field ( name, value.eulerAngles );
		
		if( EditorGUI.EndChangeCheck() )
		{
			Quaternion newQuaternion = Quaternion.Euler ( newValue );
			x.floatValue = newQuaternion.x;
			y.floatValue = newQuaternion.y;
			z.floatValue = newQuaternion.z;
			w.floatValue = newQuaternion.w;
		}
		EditorGUI.EndProperty();
	}

	public override void OnInspectorGUI ()
	{
		// Loads the current target values before drawing.
		so.Update();
		RefreshVars();
        EditorGUIUtility.LookLikeControls( 135, 50 );
		
		SerializedProperty sp = properties[0];
		if( sp != null )
		{
			name = "sourceCamera";
			PropertyField( sp, name );
		}
		
		sp = properties[1];
		if( sp != null )
		{
			name = "topLeft";
			PropertyField( sp, name );
		}
		
		sp = properties[2];
		if( sp != null )
		{
			name = "bottomRight";
			PropertyField( sp, name );
		}
		
		sp = properties[3];
		if( sp != null )
		{
			name = "fullSize";
			// fullSize is drawn as a single field, without the child walk.
			EditorGUILayout.PropertyField( sp );
		}
		
		GUILayout.Space( 5 );
		// The credit label and button are faded with a global tint, which is reset to opaque
		// afterwards.
		GUI.color = new Color( 1, 1, 1, 0.4f );
		GUILayout.BeginHorizontal();
		GUILayout.FlexibleSpace();
		GUILayout.Label( "Created by" );
		GUI.color = new Color( 1, 1, 1, 0.7f );
		if( GUILayout.Button( "Inspector++", GUILayout.Width( 85 ), GUILayout.Height( 15 ) ) )
		{
			Application.OpenURL( "http://forum.unity3d.com/threads/136727-Inspector-Meh-to-WOW-inspectors" );
		}
		GUILayout.EndHorizontal();
		GUI.color = new Color( 1, 1, 1, 1 );
		// Applies the edits to the targets after every field is drawn.
		so.ApplyModifiedProperties();
	}
}
