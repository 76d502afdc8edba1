/*
 * Draws a custom Inspector for UIStorageSlot components, including when several are selected at
 * once. OnEnable sizes the properties array once. Each OnInspectorGUI call then pulls in current
 * values, re-finds the eight serialized fields by name through RefreshVars, draws each one that
 * exists in a fixed order, and writes edits back. Fields that may hold nested data go through
 * PropertyField, which walks the property and its visible children. The slot value is clamped to
 * zero or more before it is drawn.
 */
using UnityEngine;
using System;
using UnityEditor;


[CanEditMultipleObjects] 
[CustomEditor( typeof(UIStorageSlot) )]
public class UIStorageSlotInspectorPlus : Editor {
    
    SerializedObject so;
    /// <summary>
    /// Filled by RefreshVars at indices 0 to 7. PropertyField advances these iterators in place, so
    /// they are looked up again at the start of every repaint rather than reused.
    /// </summary>
    SerializedProperty[] properties;
    /// <summary>
    /// Set to the current field's property path just before drawing, then passed to PropertyField
    /// as the prefix that bounds its walk.
    /// </summary>
    string name;
    /// <summary>
    /// Must equal the number of FindProperty calls in RefreshVars. Adding a field means raising
    /// this and adding a lookup and a draw block together.
    /// </summary>
    int count;
    
    
    
    /// <summary>
    /// Only allocates the array; its entries stay null until RefreshVars runs inside
    /// OnInspectorGUI.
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
        
        // EditorGUILayout.PropertyField returns true only for an expanded foldout, so NextVisible
        // descends into children only when they are shown. The loop ends when NextVisible runs out
        // or the iterator leaves the subtree. For example, with name "storage", the paths
        // "storage" and "storage.x" match, while a sibling path fails both tests and stops the
        // loop without being drawn.
        if( sp.hasChildren ){
            while( true ){
                if( sp.propertyPath == name || sp.propertyPath.StartsWith( name + "." ) ){
                    // Indent follows nesting depth, so a child at depth 1 sits one step in from
                    // its parent at depth 0.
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
    /// FindProperty yields null for a name the component does not serialize. OnInspectorGUI skips
    /// null entries, so a renamed field drops out of the panel instead of throwing.
    /// </summary>
    void RefreshVars(){
        properties[0] = so.FindProperty ("storage");
        properties[1] = so.FindProperty ("slot");
        properties[2] = so.FindProperty ("icon");
        properties[3] = so.FindProperty ("background");
        properties[4] = so.FindProperty ("label");
        properties[5] = so.FindProperty ("grabSound");
        properties[6] = so.FindProperty ("placeSound");
        properties[7] = so.FindProperty ("errorSound");    
    }


    // Custom Handles
    // http://forum.unity3d.com/threads/136727-Inspector-Meh-to-WOW-inspectors
    void Vector2Field( SerializedProperty sp ){
        
        EditorGUI.BeginProperty( GUILayoutUtility.GetLastRect(), new GUIContent(), sp );
        EditorGUI.BeginChangeCheck();

        Vector2 newValue;

        newValue = EditorGUILayout.Vector2Field( sp.name, sp.vector2Value );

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
        
        // Reads the targets' current values before anything is drawn, so changes made by undo or
        // scripts since the last repaint appear.
        so.Update();
        // Must follow Update and precede drawing, because the previous frame's iterators were
        // moved past their fields.
        RefreshVars ();
        
        EditorGUIUtility.LookLikeControls( 135, 50 );
        
        // Draw-Loop
        SerializedProperty sp;
        
        sp = properties[0];
        if( sp != null ){
            name = "storage";
            PropertyField( sp, name );
        }
 
        sp = properties[1];
        if( sp != null ){
            name = "slot";
            // A negative slot becomes 0 (for example, -3 becomes 0) before drawing, so the field
            // shows the corrected value and it gets stored. The clamp is skipped when the selected
            // objects hold different slots, since assigning intValue would give all of them one
            // value.
            if (!sp.hasMultipleDifferentValues) sp.intValue = Mathf.Max( 0, sp.intValue ); // Min
            EditorGUILayout.PropertyField( sp );
        }
 
        sp = properties[2];
        if( sp != null ){
            name = "icon";
            PropertyField( sp, name );
        }
 
        sp = properties[3];
        if( sp != null ){
            name = "background";
            PropertyField( sp, name );
        }
 
        sp = properties[4];
        if( sp != null ){
            name = "label";
            PropertyField( sp, name );
        }
 
        sp = properties[5];
        if( sp != null ){
            name = "grabSound";
            PropertyField( sp, name );
        }
 
        sp = properties[6];
        if( sp != null ){
            name = "placeSound";
            PropertyField( sp, name );
        }
 
        sp = properties[7];
        if( sp != null ){
            name = "errorSound";
            PropertyField( sp, name );
        }
        
        GUILayout.Space( 5 );
        // The caption is drawn at 40 percent opacity and the button at 70 percent. The colour is
        // reset to white afterwards so later inspector GUI is not tinted.
        GUI.color = new UnityEngine.Color (1f, 1f, 1f, .4f);
        GUILayout.BeginHorizontal();
        GUILayout.FlexibleSpace();
        GUILayout.Label ("Created by");
        GUI.color = new UnityEngine.Color (1f, 1f, 1f, .7f);
        if (GUILayout.Button ("Inspector++", GUILayout.Width (85f), GUILayout.Height (15f) ) )
            Application.OpenURL ("http://forum.unity3d.com/threads/136727-Inspector-Meh-to-WOW-inspectors");
        GUILayout.EndHorizontal();
        GUI.color = UnityEngine.Color.white;
        
        // Writes every edit made this frame, including the slot clamp, to all selected objects. It
        // has to follow the last control so no change is lost.
        so.ApplyModifiedProperties();
        
    }
    
}
