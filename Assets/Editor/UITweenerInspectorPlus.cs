/*
 * Draws a custom inspector for UITweener components, also when several are selected. It shows
 * seven serialized fields as rows, each led by a small info icon and carrying a hover tooltip. On
 * every pass, OnInspectorGUI refreshes the serialized object, re-finds the fields through
 * RefreshVars and draws each row with PropertyField or the built-in field. It then draws one
 * floating tooltip box near the mouse and a faded credit line, and applies the edits. The
 * properties array, the name field and tooltipRect are rewritten during each pass, so all rows are
 * drawn before the tooltip box.
 */
using UnityEngine;
using UnityEditor;

[CustomEditor( typeof( UITweener ) )]
[CanEditMultipleObjects]
public class UITweenerInspectorPlus : Editor
{
	/// <summary>
	/// Cached serializedObject; every read and write in OnInspectorGUI goes through it, between
	/// Update and ApplyModifiedProperties.
	/// </summary>
	SerializedObject so;
	/// <summary>
	/// One slot per row, refilled by RefreshVars; OnEnable sizes it from count, so count must equal
	/// the seven lookups.
	/// </summary>
	SerializedProperty[] properties;
	/// <summary>
	/// Property path of the row being drawn; PropertyField uses it to find where that property's
	/// subtree ends, and QuaternionField uses it as its label.
	/// </summary>
	string name;
	int count;
	/// <summary>
	/// Screen rectangle for the floating tooltip; each row overwrites it, and the value left after
	/// the last row is the one drawn.
	/// </summary>
	Rect tooltipRect;

 	void OnEnable()
 	{
		so = serializedObject;
		// Seven slots, matching indices 0 to 6 used by RefreshVars and OnInspectorGUI.
		count = 7;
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
	/// For a property with children, walks forward with NextVisible and draws every visible
	/// descendant whose path equals name or starts with name plus a dot, indenting each by its
	/// depth; a leaf gets a single field. The walk moves sp itself, so afterwards sp no longer
	/// points at the original property.
	/// </summary>
	void PropertyField( SerializedProperty sp, string name )
	{
		if ( sp.hasChildren )
		{
			while ( sp.propertyPath == name || sp.propertyPath.StartsWith( name + "." ) )
			{
				EditorGUI.indentLevel = sp.depth;
				// The result is true only for an expanded item with children, so NextVisible
				// enters children only then and skips collapsed ones.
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
	/// Draws an array in a box. The first depth-one child reached is the size entry with a "+"
	/// button, and each later depth-one child is an element row with "-", "U" and "D" buttons. With
	/// three elements, U is disabled on row 0 and D on row 2. A footer repeats "+" beside a
	/// read-only view of the last element.
	/// </summary>
	void ArrayGUI( SerializedProperty sp, string name )
	{
		EditorGUIUtility.LookLikeControls( 120, 40 );
		GUILayout.Space( 4 );
		EditorGUILayout.BeginVertical( "box" );
		int current = 0;
		int delete = -1;
		// The copy keeps hold of the array itself, because NextVisible advances sp.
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
					// Only the index is recorded; the element is removed after the walk, so the
					// array does not change while it is iterated.
					delete = current;
				}
				visibleChildren = EditorGUILayout.PropertyField( sp );
				GUI.enabled = ( current > 0 );
				if ( GUILayout.Button( "U", GUILayout.Width( 24f ), GUILayout.Height( 18f ) ) )
				{
					// Moves the element above into this slot, swapping the neighbours; current 2
					// swaps elements 1 and 2.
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
				// Hidden when the selected objects have arrays of different sizes, which one
				// increment could not apply to as a single size.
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
			// Skipped for an empty array, where arraySize - 1 would be -1; the label is the count,
			// so three elements show "3".
			if ( array.arraySize > 0 ) EditorGUILayout.PropertyField( 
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
	/// FindProperty is run on every pass, because PropertyField advances the properties it draws
	/// and leaves them past their fields. A name that is not found gives null, and that row then
	/// shows only its icon.
	/// </summary>
	void RefreshVars()
	{
		properties[0] = so.FindProperty( "method" );
		properties[1] = so.FindProperty( "style" );
		properties[2] = so.FindProperty( "duration" );
		properties[3] = so.FindProperty( "steeperCurves" );
		properties[4] = so.FindProperty( "tweenGroup" );
		properties[5] = so.FindProperty( "eventReceiver" );
		properties[6] = so.FindProperty( "callWhenFinished" );
	}

	void Vector2Field( SerializedProperty sp )
	{
		// BeginProperty over the last layout rect lets the field take part in prefab-override and
		// multi-object handling.
		EditorGUI.BeginProperty ( GUILayoutUtility.GetLastRect (), new GUIContent (), sp );
		EditorGUI.BeginChangeCheck();
		Vector2 newValue = EditorGUILayout.Vector2Field ( sp.name, sp.vector2Value );
		// The value is written only when the user changed it, so drawing alone does not overwrite
		// a mixed multi-selection.
		if( EditorGUI.EndChangeCheck() ) sp.vector2Value = newValue;
		EditorGUI.EndProperty();
	}

	/// <summary>
	/// Shows a quaternion as Euler angles: identity (0, 0, 0, 1) shows as (0, 0, 0). On an edit,
	/// Quaternion.Euler rebuilds x, y, z and w, and the next pass reads the angles back from
	/// eulerAngles, which reports each in the 0 to 360 range, so -90 later shows as 270.
	/// </summary>
	void QuaternionField( SerializedProperty sp )
	{
		EditorGUI.BeginProperty ( GUILayoutUtility.GetLastRect (), new GUIContent (), sp );
		EditorGUI.BeginChangeCheck();
		
		SerializedProperty x = sp.FindPropertyRelative ( "x" );
		SerializedProperty y = sp.FindPropertyRelative ( "y" );
		SerializedProperty z = sp.FindPropertyRelative ( "z" );
		SerializedProperty w = sp.FindPropertyRelative ( "w" );
		
		Quaternion value = new Quaternion( x.floatValue, y.floatValue, z.floatValue, w.floatValue );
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
		// Pulls the current object values before anything is drawn.
		so.Update();
		RefreshVars();
        EditorGUIUtility.LookLikeControls( 135, 50 );
		
		// Each row is a horizontal group: a 22 by 22 info icon, drawn as a HelpBox with an empty
		// message, then the field.
		GUILayout.BeginHorizontal();
		GUIStyle helpBoxStyle = new GUIStyle();
		helpBoxStyle.fixedWidth = 22;
		helpBoxStyle.fixedHeight = 22;
		EditorGUI.HelpBox( GUILayoutUtility.GetRect( new GUIContent(), helpBoxStyle ), "", MessageType.Info );
		
		SerializedProperty sp = properties[0];
		// method
		
		if( sp != null )
		{
			name = "method";
			PropertyField( sp, name );
			Rect tooltip;
			// EndHorizontal runs on both branches, so the layout groups stay balanced when the
			// property is missing.
			GUILayout.EndHorizontal();
			
			// After EndHorizontal, the last rect spans the whole row, so the empty label laid over
			// it gives the full row this tooltip.
			tooltip = GUILayoutUtility.GetLastRect();
			GUI.Label( tooltip, new GUIContent( "", "Tweening method used." ) );
			
			GUIStyle style = new GUIStyle();
			style.fixedWidth = 250;
			style.wordWrap = true;
			
			Vector2 size = new GUIStyle().CalcSize( new GUIContent( GUI.tooltip ) );
			
			// The box sits 4 pixels right of and 12 below the mouse. Its width is the text width
			// plus 27, and its height is 1.7 times the text height.
			tooltipRect = new Rect( Event.current.mousePosition.x + 4,
				Event.current.mousePosition.y + 12,
				27 + size.x,
				size.y * 1.7f );
			
			// Halves the width and doubles the height until the width is at most 250, keeping the
			// area. A text width of 500 gives 527, then 263.5, then 131.75, with the height four
			// times larger.
			while ( tooltipRect.width > 250 )
			{
				tooltipRect.width /= 2;
				tooltipRect.height *= 2;
			}
		}
		else GUILayout.EndHorizontal();

		GUILayout.BeginHorizontal();
		helpBoxStyle = new GUIStyle();
		helpBoxStyle.fixedWidth = 22;
		helpBoxStyle.fixedHeight = 22;
		EditorGUI.HelpBox( GUILayoutUtility.GetRect( new GUIContent(), helpBoxStyle ), "", MessageType.Info );
		
		sp = properties[1];
		// style
		
		if( sp != null )
		{
			name = "style";
			PropertyField( sp, name );
			Rect tooltip;
			GUILayout.EndHorizontal();
			
			tooltip = GUILayoutUtility.GetLastRect();
			GUI.Label( tooltip, new GUIContent( "", "Does it play once? Does it loop?" ) );
			
			GUIStyle style = new GUIStyle();
			style.fixedWidth = 250;
			style.wordWrap = true;
			
			Vector2 size = new GUIStyle().CalcSize( new GUIContent( GUI.tooltip ) );
			
			tooltipRect = new Rect( Event.current.mousePosition.x + 4,
				Event.current.mousePosition.y + 12,
				27 + size.x,
				size.y * 1.7f );
			
			while ( tooltipRect.width > 250 )
			{
				tooltipRect.width /= 2;
				tooltipRect.height *= 2;
			}
		}
		else GUILayout.EndHorizontal();

		GUILayout.BeginHorizontal();
		helpBoxStyle = new GUIStyle();
		helpBoxStyle.fixedWidth = 22;
		helpBoxStyle.fixedHeight = 22;
		EditorGUI.HelpBox( GUILayoutUtility.GetRect( new GUIContent(), helpBoxStyle ), "", MessageType.Info );
		
		sp = properties[2];
		// duration
		
		if( sp != null )
		{
			name = "duration";
			// Drawn as one field, without the child walk that PropertyField does.
			EditorGUILayout.PropertyField( sp );
			Rect tooltip;
			GUILayout.EndHorizontal();
			
			tooltip = GUILayoutUtility.GetLastRect();
			GUI.Label( tooltip, new GUIContent( "", "How long is the duration of the tween?" ) );
			
			GUIStyle style = new GUIStyle();
			style.fixedWidth = 250;
			style.wordWrap = true;
			
			Vector2 size = new GUIStyle().CalcSize( new GUIContent( GUI.tooltip ) );
			
			tooltipRect = new Rect( Event.current.mousePosition.x + 4,
				Event.current.mousePosition.y + 12,
				27 + size.x,
				size.y * 1.7f );
			
			while ( tooltipRect.width > 250 )
			{
				tooltipRect.width /= 2;
				tooltipRect.height *= 2;
			}
		}
		else GUILayout.EndHorizontal();
		
		GUILayout.BeginHorizontal();
		helpBoxStyle = new GUIStyle();
		helpBoxStyle.fixedWidth = 22;
		helpBoxStyle.fixedHeight = 22;
		EditorGUI.HelpBox( GUILayoutUtility.GetRect( new GUIContent(), helpBoxStyle ), "", MessageType.Info );
		
		sp = properties[3];
		// steeperCurves
		
		if( sp != null )
		{
			name = "steeperCurves";
			PropertyField( sp, name );
			Rect tooltip;
			GUILayout.EndHorizontal();
			
			tooltip = GUILayoutUtility.GetLastRect();
			GUI.Label( tooltip, new GUIContent( "", "Whether the tweener will use steeper curves for ease in / out style interpolation." ) );
			
			GUIStyle style = new GUIStyle();
			style.fixedWidth = 250;
			style.wordWrap = true;

			Vector2 size = new GUIStyle().CalcSize( new GUIContent( GUI.tooltip ) );

			tooltipRect = new Rect( Event.current.mousePosition.x + 4,
				Event.current.mousePosition.y + 12,
				27 + size.x,
				size.y * 1.7f );

			while ( tooltipRect.width > 250 )
			{
				tooltipRect.width /= 2;
				tooltipRect.height *= 2;
			}
		}
		else GUILayout.EndHorizontal();
		
		GUILayout.BeginHorizontal();
		helpBoxStyle = new GUIStyle();
		helpBoxStyle.fixedWidth = 22;
		helpBoxStyle.fixedHeight = 22;
		EditorGUI.HelpBox( GUILayoutUtility.GetRect( new GUIContent(), helpBoxStyle ), "", MessageType.Info );
		
		sp = properties[4];
		// tweenGroup
		
		if( sp != null )
		{
			name = "tweenGroup";
			// Like duration, this is drawn as one field.
			EditorGUILayout.PropertyField( sp );
			Rect tooltip;
			GUILayout.EndHorizontal();
			
			tooltip = GUILayoutUtility.GetLastRect();
			GUI.Label( tooltip, new GUIContent( "", "Used by buttons and tween sequences. Group of '0' means not in a sequence." ) );
			
			GUIStyle style = new GUIStyle();
			style.fixedWidth = 250;
			style.wordWrap = true;

			Vector2 size = new GUIStyle().CalcSize( new GUIContent( GUI.tooltip ) );

			tooltipRect = new Rect( Event.current.mousePosition.x + 4,
				Event.current.mousePosition.y + 12,
				27 + size.x,
				size.y * 1.7f );

			while ( tooltipRect.width > 250 )
			{
				tooltipRect.width /= 2;
				tooltipRect.height *= 2;
			}
		}
		else GUILayout.EndHorizontal();
		
		GUILayout.BeginHorizontal();
		helpBoxStyle = new GUIStyle();
		helpBoxStyle.fixedWidth = 22;
		helpBoxStyle.fixedHeight = 22;
		EditorGUI.HelpBox( GUILayoutUtility.GetRect( new GUIContent(), helpBoxStyle ), "", MessageType.Info );
		
		sp = properties[5];
		// eventReceiver
		
		if( sp != null )
		{
			name = "eventReceiver";
			PropertyField( sp, name );
			Rect tooltip;
			GUILayout.EndHorizontal();
			
			tooltip = GUILayoutUtility.GetLastRect();
			GUI.Label( tooltip, new GUIContent( "", "Target used with 'callWhenFinished', or this game object if none was specified." ) );

			GUIStyle style = new GUIStyle();
			style.fixedWidth = 250;
			style.wordWrap = true;

			Vector2 size = new GUIStyle().CalcSize( new GUIContent( GUI.tooltip ) );

			tooltipRect = new Rect( Event.current.mousePosition.x + 4,
				Event.current.mousePosition.y + 12,
				27 + size.x,
				size.y * 1.7f );

			while ( tooltipRect.width > 250 )
			{
				tooltipRect.width /= 2;
				tooltipRect.height *= 2;
			}
		}
		else GUILayout.EndHorizontal();
		
		GUILayout.BeginHorizontal();
		helpBoxStyle = new GUIStyle();
		helpBoxStyle.fixedWidth = 22;
		helpBoxStyle.fixedHeight = 22;
		EditorGUI.HelpBox( GUILayoutUtility.GetRect( new GUIContent(), helpBoxStyle ), "", MessageType.Info );
		
		sp = properties[6];
		// callWhenFinished
		
		if( sp != null )
		{
			name = "callWhenFinished";
			PropertyField( sp, name );
			Rect tooltip;
			GUILayout.EndHorizontal();
			
			tooltip = GUILayoutUtility.GetLastRect();
			GUI.Label( tooltip, new GUIContent( "", "Name of the function to call when the tween finishes." ) );

			GUIStyle style = new GUIStyle();
			style.fixedWidth = 250;
			style.wordWrap = true;

			Vector2 size = new GUIStyle().CalcSize( new GUIContent( GUI.tooltip ) );

			tooltipRect = new Rect( Event.current.mousePosition.x + 4,
				Event.current.mousePosition.y + 12,
				27 + size.x,
				size.y * 1.7f );

			while ( tooltipRect.width > 250 )
			{
				tooltipRect.width /= 2;
				tooltipRect.height *= 2;
			}
		}
		else GUILayout.EndHorizontal();
		
		// The whole bit needed to create a tooltip.
		if( !string.IsNullOrEmpty( GUI.tooltip ) )
		{
			// Drawn after every row so it lies on top, with the Box as a backing. Repaint asks for
			// another pass so the box follows the mouse.
			GUI.Box( tooltipRect, new GUIContent() );
			EditorGUI.HelpBox( tooltipRect, GUI.tooltip, MessageType.Info );
			Repaint();
		}
		// Cleared so the box shows again only if a hovered control sets a tooltip on a later pass.
		GUI.tooltip = string.Empty;
		
		
		
		GUILayout.Space( 5 );
		// GUI.color tints all later GUI: 0.4 alpha fades the label and 0.7 fades the button. It is
		// reset to opaque white afterwards.
		GUI.color = new Color( 1, 1, 1, 0.4f );
		GUILayout.BeginHorizontal();
		GUILayout.FlexibleSpace();
		GUILayout.Label( "Created by" );
		GUI.color = new Color( 1, 1, 1, 0.7f );
		// Opens a forum web page in the browser.
		if( GUILayout.Button( "Inspector++", GUILayout.Width( 85 ), GUILayout.Height( 15 ) ) )
		{
			Application.OpenURL( "http://forum.unity3d.com/threads/136727-Inspector-Meh-to-WOW-inspectors" );
		}
		GUILayout.EndHorizontal();
		GUI.color = new Color( 1, 1, 1, 1 );
		// Writes the edits back to every selected target; it comes last so that all the fields
		// drawn above are included.
		so.ApplyModifiedProperties();
	}
}
