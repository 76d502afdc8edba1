/*
 * Draws a custom Inspector for UITable components, with support for editing several at once. Each
 * OnInspectorGUI call updates the serialized object, refills the eight-slot properties array
 * through RefreshVars, draws the fields that exist in a fixed order, and applies edits at the end.
 * The columns value is clamped to zero or more and drawn directly. Padding uses Vector2Field,
 * which stores only real edits, and the rest use PropertyField, which also walks nested children.
 */
using UnityEngine;
using System;
using UnityEditor;


[CustomEditor( typeof(UITable) )]
[CanEditMultipleObjects]

public class UITableInspectorPlus : Editor {
    
    SerializedObject so;
    /// <summary>
    /// Filled by RefreshVars at indices 0 to 7. PropertyField advances each iterator past its
    /// field, which is why the lookups are redone every repaint.
    /// </summary>
    SerializedProperty[] properties;
    /// <summary>
    /// Receives the current field's property path before drawing and bounds PropertyField's child
    /// walk.
    /// </summary>
    string name;
    /// <summary>
    /// Has to equal the number of lookups in RefreshVars. A new field needs this count raised, a
    /// FindProperty line and a draw block.
    /// </summary>
    int count;
    
    
    
    /// <summary>
    /// Sets up the array only; entries remain null until RefreshVars runs.
    /// </summary>
    void OnEnable() {
        
        so = serializedObject;
        count = 8;
        properties = new SerializedProperty[count];
        
    }
    
    
    
    // Progress Bar
    // http://support.unity3d.com/entries/22289891-Some-new-EditorGUI-progress-widgets
    void ProgressBar( float value, string label ){
        
        GUILayout.Space( 3 );
        Rect rect = GUILayoutUtility.GetRect( 18, 18 );
        EditorGUI.ProgressBar( rect, value, label );
        GUILayout.Space( 3 );
        
    }
    
    
    
    // Child Propertys
    // http://forum.unity3d.com/threads/136727-Inspector-Meh-to-WOW-inspectors
    void PropertyField( SerializedProperty sp, string name ){
        
        // PropertyField returns true for an expanded foldout, and only then does NextVisible step
        // into children. The walk ends when no visible property remains or the path leaves the
        // field. For example, with name "onReposition", "onReposition.x" continues the walk while
        // a sibling ends it undrawn.
        if( sp.hasChildren ){
            while( true ){
                if( sp.propertyPath == name || sp.propertyPath.StartsWith( name + "." ) ){
                    // Indent equals depth, so each child level is shifted one step from its
                    // parent.
                    EditorGUI.indentLevel = sp.depth;
                    bool enterChildren = EditorGUILayout.PropertyField( sp );
                    if( !sp.NextVisible( enterChildren ) ){
                        break;
                    }
                    continue;
                }
                break;
            }
        }else
            EditorGUILayout.PropertyField( sp );
    }


    
    // Custom Array GUI
    void ArrayGUI( SerializedProperty sp, string name ){
        
        EditorGUIUtility.LookLikeControls( 120, 40 );
        GUILayout.Space( 4 );
        EditorGUILayout.BeginVertical( (GUIStyle)"box" ); // Transparent background
        
        int index = 0;
        int delete_element_at_index = -1;
        
        SerializedProperty array = sp.Copy();
        SerializedProperty a_size = null;
        
        bool first_array = true;
        
        while( true ){
            if( sp.propertyPath == name || sp.propertyPath.StartsWith( name + "." ) ){
                EditorGUI.indentLevel = sp.depth;
                bool expanded ;
                
                // Elements other than the first
                if( sp.depth == 1 && !first_array ){
                    EditorGUILayout.BeginHorizontal();
                    if( GUILayout.Button( "-", GUILayout.Width( 24 ) ) )
                        delete_element_at_index = index;
                    expanded = EditorGUILayout.PropertyField( sp );
                    
                    // swapping
                    GUI.enabled = index > 0;
                    if( GUILayout.Button( "U", GUILayout.Width( 24 ), GUILayout.Height( 18 ) ) ) // 'U' of 'UP'
                        array.MoveArrayElement( index - 1, index );
                    GUI.enabled = index < array.arraySize - 1;
                    if( GUILayout.Button( "D", GUILayout.Width( 24 ), GUILayout.Height( 18 ) ) ) // 'D' of 'Down'
                        array.MoveArrayElement( index + 1, index );
                    index ++;
                    
                    GUI.enabled = true;
                    EditorGUILayout.EndHorizontal();
                }
                
                // First element
                else if( sp.depth == 1 ){
                    first_array = false;
                    a_size = sp.Copy();
                    EditorGUILayout.BeginHorizontal();
                    if( !a_size.hasMultipleDifferentValues && GUILayout.Button( "+", GUILayout.Width( 24 ) ) )
                        array.arraySize ++;
                    expanded = EditorGUILayout.PropertyField( sp );
                    EditorGUILayout.EndHorizontal();
                }
                
                // other properties
                else
                    expanded = EditorGUILayout.PropertyField( sp );
                
                if( !sp.NextVisible( expanded ) )
                    break;
                
                continue;
            }
            break;
        }
        
        sp.Reset(); // needed in 4.0
        
        // Deletion
        if( delete_element_at_index != -1 )
            array.DeleteArrayElementAtIndex( delete_element_at_index );
            
        if( array.isExpanded && !a_size.hasMultipleDifferentValues ){
            EditorGUILayout.BeginHorizontal();
            if( GUILayout.Button( "+", GUILayout.Width( 24 ) ) )
                array.arraySize ++;
            GUI.enabled = false;
            EditorGUILayout.PropertyField( array.GetArrayElementAtIndex( (array.arraySize - 1) ), new GUIContent( string.Empty + array.arraySize ) ); // displays the last element
            GUI.enabled = true;
            EditorGUILayout.EndHorizontal();
        }
        
        EditorGUI.indentLevel = 0;
        EditorGUILayout.EndVertical();
        EditorGUIUtility.LookLikeControls( 170, 80 );
        
    }
    
    
    
    
    /// <summary>
    /// FindProperty returns null for a name the component does not serialize. Such entries are
    /// skipped in OnInspectorGUI rather than causing an error.
    /// </summary>
    void RefreshVars(){
        properties[0] = so.FindProperty ("columns");
        properties[1] = so.FindProperty ("direction");
        properties[2] = so.FindProperty ("padding");
        properties[3] = so.FindProperty ("sorted");
        properties[4] = so.FindProperty ("hideInactive");
        properties[5] = so.FindProperty ("repositionNow");
        properties[6] = so.FindProperty ("keepWithinPanel");
        properties[7] = so.FindProperty ("onReposition");    
    }


    // Custom Handles
    // http://forum.unity3d.com/threads/136727-Inspector-Meh-to-WOW-inspectors
    void Vector2Field( SerializedProperty sp ){
        
        // The BeginProperty/EndProperty pair lets this plain control show prefab overrides and
        // mixed values for the property, using the rect of the control laid out just before it.
        EditorGUI.BeginProperty( GUILayoutUtility.GetLastRect(), new GUIContent(), sp );
        EditorGUI.BeginChangeCheck();

        Vector2 newValue;

        // The label is the raw field name, for example "padding".
        newValue = EditorGUILayout.Vector2Field( sp.name, sp.vector2Value );

        // Assigning only after an actual edit keeps differing values on several selected objects
        // intact when they are merely displayed.
        if( EditorGUI.EndChangeCheck() )
            sp.vector2Value = newValue;

        EditorGUI.EndProperty();
    }


    void QuaternionField( SerializedProperty sp){
        
        EditorGUI.BeginProperty( GUILayoutUtility.GetLastRect(), new GUIContent(), sp );
        EditorGUI.BeginChangeCheck();

        SerializedProperty sp_x = sp.FindPropertyRelative ("x");
        SerializedProperty sp_y = sp.FindPropertyRelative ("y");
        SerializedProperty sp_z = sp.FindPropertyRelative ("z");
        SerializedProperty sp_w = sp.FindPropertyRelative ("w");

        Quaternion value = new Quaternion (sp_x.floatValue, sp_y.floatValue, sp_z.floatValue, sp_w.floatValue);
        Vector3 newValue = EditorGUILayout.Vector3Field( name, value.eulerAngles );

        if( EditorGUI.EndChangeCheck() ) {
            Quaternion quaternion = Quaternion.Euler( newValue );
            sp_x.floatValue = quaternion.x;
            sp_y.floatValue = quaternion.y;
            sp_z.floatValue = quaternion.z;
            sp_w.floatValue = quaternion.w;
        }

        EditorGUI.EndProperty();
    }
    
    
    
    // Inspector GUI
    public override void OnInspectorGUI() {
        
        // Reads current target values first, so undo or script changes since the last repaint
        // appear.
        so.Update();
        // Must sit between Update and drawing, because the previous frame's iterators no longer
        // point at their fields.
        RefreshVars ();
        
        EditorGUIUtility.LookLikeControls( 135, 50 );
        
        // Draw-Loop
        SerializedProperty sp;
        
        sp = properties[0];
        // A null entry means no serialized field of that name, so the row is omitted.
        if( sp != null ){
            name = "columns";
            // A negative column count becomes 0 (for example, -2 becomes 0) before it is shown,
            // and it is saved at the end. The clamp is skipped when selected tables differ, since
            // setting intValue would give all of them the same count.
            if (!sp.hasMultipleDifferentValues) sp.intValue = Mathf.Max( 0, sp.intValue ); // Min
            // Drawn directly because an int has no children for PropertyField to walk.
            EditorGUILayout.PropertyField( sp );
        }
 
        sp = properties[1];
        if( sp != null ){
            name = "direction";
            PropertyField( sp, name );
        }
 
        sp = properties[2];
        if( sp != null ){
            name = "padding";
            // Drawn as one two-number row through Vector2Field rather than the child walk.
            Vector2Field( sp );
        }
 
        sp = properties[3];
        if( sp != null ){
            name = "sorted";
            PropertyField( sp, name );
        }
 
        sp = properties[4];
        if( sp != null ){
            name = "hideInactive";
            PropertyField( sp, name );
        }
 
        sp = properties[5];
        if( sp != null ){
            name = "repositionNow";
            PropertyField( sp, name );
        }
 
        sp = properties[6];
        if( sp != null ){
            name = "keepWithinPanel";
            PropertyField( sp, name );
        }
 
        sp = properties[7];
        if( sp != null ){
            name = "onReposition";
            PropertyField( sp, name );
        }
        
        GUILayout.Space( 5 );
        // The caption is drawn at 40 percent alpha and the button at 70 percent, and white is
        // restored after the row so later GUI is not tinted.
        GUI.color = new UnityEngine.Color (1f, 1f, 1f, .4f);
        GUILayout.BeginHorizontal();
        GUILayout.FlexibleSpace();
        GUILayout.Label ("Created by");
        GUI.color = new UnityEngine.Color (1f, 1f, 1f, .7f);
        // Clicking opens an external forum page in the browser.
        if (GUILayout.Button ("Inspector++", GUILayout.Width (85f), GUILayout.Height (15f) ) )
            Application.OpenURL ("http://forum.unity3d.com/threads/136727-Inspector-Meh-to-WOW-inspectors");
        GUILayout.EndHorizontal();
        GUI.color = UnityEngine.Color.white;
        
        // Writes all edits from this frame, including the columns clamp, to every selected table.
        // It has to follow the last control.
        so.ApplyModifiedProperties();
        
    }
    
}
