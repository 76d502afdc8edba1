/*
 * Draws a custom Inspector for UIStretch components that also handles multi-object selection. Each
 * OnInspectorGUI call refreshes the serialized object, re-finds three fields through RefreshVars
 * into the array allocated in OnEnable, and draws them in order. The camera and style fields go
 * through PropertyField's child walk, while relativeSize is drawn by Vector2Field, which writes
 * back only on an actual edit. ApplyModifiedProperties then stores the changes, after a dimmed
 * footer with a link button.
 */
using UnityEngine;
using System;
using UnityEditor;


[CustomEditor( typeof(UIStretch) )]
[CanEditMultipleObjects]
public class UIStretchInspectorPlus : Editor {
    
    SerializedObject so;
    /// <summary>
    /// Holds the three lookups from RefreshVars. PropertyField moves these iterators forward, so
    /// they are found again every repaint.
    /// </summary>
    SerializedProperty[] properties;
    /// <summary>
    /// Carries the property path used as the walk prefix in PropertyField.
    /// </summary>
    string name;
    /// <summary>
    /// Must match the three indices filled in RefreshVars.
    /// </summary>
    int count;
    
    
    
    /// <summary>
    /// Allocates the array only; the entries stay null until the first OnInspectorGUI call.
    /// </summary>
    void OnEnable() {
        
        so = serializedObject;
        count = 3;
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
        
        // NextVisible enters children only when PropertyField reports an open foldout. The walk
        // stops once a path is neither the field itself nor starts with its name plus a dot, so
        // "style.a" is drawn but a sibling such as "relativeSize" is not.
        if( sp.hasChildren ){
            while( true ){
                if( sp.propertyPath == name || sp.propertyPath.StartsWith( name + "." ) ){
                    // Indent tracks depth, so each nested level is shifted one step right.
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
    /// A name the component does not serialize yields null here, and that field is skipped when
    /// drawing.
    /// </summary>
    void RefreshVars(){
        properties[0] = so.FindProperty ("uiCamera");
        properties[1] = so.FindProperty ("style");
        properties[2] = so.FindProperty ("relativeSize");   
    }


    // Custom Handles
    // http://forum.unity3d.com/threads/136727-Inspector-Meh-to-WOW-inspectors
    void Vector2Field( SerializedProperty sp ){
        
        // The BeginProperty/EndProperty pair lets this plain Vector2 control show prefab overrides
        // and mixed values for the property. It uses the rect of the previously laid-out control.
        EditorGUI.BeginProperty( GUILayoutUtility.GetLastRect(), new GUIContent(), sp );
        EditorGUI.BeginChangeCheck();

        Vector2 newValue;

        // Labelled with the raw field name, for example "relativeSize", not a prettified display
        // name.
        newValue = EditorGUILayout.Vector2Field( sp.name, sp.vector2Value );

        // Writing only on change means merely viewing several selected objects with different
        // values never overwrites them with the one displayed.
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
        
        // Pulls in the targets' current state before any value is read.
        so.Update();
        // Runs after Update so lookups see fresh data, and before drawing because the last frame's
        // iterators were advanced.
        RefreshVars ();
        
        EditorGUIUtility.LookLikeControls( 135, 50 );
        
        // Draw-Loop
        SerializedProperty sp;
        
        sp = properties[0];
        // Null when no serialized field of that name exists, in which case the row is left out.
        if( sp != null ){
            name = "uiCamera";
            PropertyField( sp, name );
        }
 
        sp = properties[1];
        if( sp != null ){
            name = "style";
            PropertyField( sp, name );
        }
 
        sp = properties[2];
        if( sp != null ){
            name = "relativeSize";
            // Routed through Vector2Field instead of PropertyField, so it draws as a single
            // two-number row.
            Vector2Field( sp );
        }
        
        GUILayout.Space( 5 );
        // The caption uses 40 percent alpha and the button 70 percent, and the colour is reset to
        // white afterwards.
        GUI.color = new UnityEngine.Color (1f, 1f, 1f, .4f);
        GUILayout.BeginHorizontal();
        GUILayout.FlexibleSpace();
        GUILayout.Label ("Created by");
        GUI.color = new UnityEngine.Color (1f, 1f, 1f, .7f);
        if (GUILayout.Button ("Inspector++", GUILayout.Width (85f), GUILayout.Height (15f) ) )
            Application.OpenURL ("http://forum.unity3d.com/threads/136727-Inspector-Meh-to-WOW-inspectors");
        GUILayout.EndHorizontal();
        GUI.color = UnityEngine.Color.white;
        
        // Commits this frame's edits to every selected object. It must come after the last
        // control.
        so.ApplyModifiedProperties();
        
    }
    
    
}
