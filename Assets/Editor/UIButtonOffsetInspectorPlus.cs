/*
 * Provides the inspector and scene view editing for UIButtonOffset components. In the inspector it
 * looks up tweenTarget, hover, pressed and duration, draws the first three through PropertyField
 * and duration as a slider from 0 to 2, then applies the edits. In the scene view, OnSceneGUI
 * draws a move handle for each of the hover and pressed offsets, placed relative to the button's
 * transform. It reads each field and writes it back by reflection through GetTargetField and
 * SetTargetField, registering an undo step and marking the object dirty. The shared name field
 * chooses which property or field each of these calls acts on, so it is set just before each use.
 */
using System;
using UnityEditor;
using UnityEngine;

[CustomEditor(typeof(UIButtonOffset))]
[CanEditMultipleObjects]
public class UIButtonOffsetInspectorPlus : Editor
{
    /// <summary>
    /// Taken from serializedObject in OnEnable; OnInspectorGUI brackets its drawing with Update and
    /// ApplyModifiedProperties on it.
    /// </summary>
    SerializedObject so;
    /// <summary>
    /// Filled by RefreshVars in the order the inspector draws them; null where the component has no
    /// such serialized field.
    /// </summary>
    SerializedProperty[] properties;

    /// <summary>
    /// Shared selector: PropertyField receives it as the subtree root, and OnSceneGUI uses it as
    /// the reflected field name.
    /// </summary>
    string   name  ;
    int   count ;

    /// <summary>
    /// Called before any inspector or scene drawing, so the four-slot array is ready for
    /// RefreshVars.
    /// </summary>
    void OnEnable()
    {
        so = serializedObject;

        count      = 4 ;
        properties = new SerializedProperty[ count ];
    }

    void ProgressBar(float value, string label) {
        GUILayout.Space(3f);

        var rect = GUILayoutUtility.GetRect(18, 18);
        EditorGUI.ProgressBar(rect, value, label);

        GUILayout.Space(3f);
    } 

    /// <summary>
    /// Draws sp and, if it has children, continues through the following visible properties while
    /// their paths stay inside sp's subtree; sp itself is moved forward.
    /// </summary>
    void PropertyField(SerializedProperty sp, string name)
    {
        if (sp.hasChildren)
        {
            while (true)
            {
                // A path belongs to the subtree only if it equals name or starts with name plus a
                // dot, so "hover.a" is included but a following "hoverExtra" ends the walk.
                if (sp.propertyPath != name && !sp.propertyPath.StartsWith(name + ".")) break;
                EditorGUI.indentLevel = sp.depth;
                // NextVisible is told to enter children only when this call reports the foldout as
                // open.
                bool expanded = EditorGUILayout.PropertyField(sp);
                if (!sp.NextVisible(expanded)) break;
            }
        }
        else
        {
            EditorGUILayout.PropertyField(sp);
        }
    }

    private void ArrayGUI(SerializedProperty sp, string name)
    {
        EditorGUIUtility.LookLikeControls(120f, 40f);
        GUILayout.Space(4);
        EditorGUILayout.BeginVertical("box");
      
        

        int index = 0;
        int deleteSelection = -1;
        SerializedProperty arrayProperty = sp.Copy();
        SerializedProperty size=null;
        bool isFirst = true;
        while (true)
        {
            if (sp.propertyPath != name && !sp.propertyPath.StartsWith(name + ".")) break;

            EditorGUI.indentLevel = sp.depth;
            bool expanded;
            if (sp.depth == 1 && !isFirst)
            {
                EditorGUILayout.BeginHorizontal();
                if (GUILayout.Button("-", GUILayout.Width(24f)))
                {
                    deleteSelection = index;
                }
                expanded = EditorGUILayout.PropertyField(sp);
                GUI.enabled = index > 0;
                if (GUILayout.Button("U", GUILayout.Width(24f),GUILayout.Height(18f)))
                {
                    arrayProperty.MoveArrayElement(index - 1, index);
                }
                GUI.enabled = index < (arrayProperty.arraySize - 1);
                if (GUILayout.Button("D", GUILayout.Width(24f),GUILayout.Height(18f)))
                {
                    arrayProperty.MoveArrayElement(index + 1, index);
                }
                index++;
                GUI.enabled = true;
                EditorGUILayout.EndHorizontal();

            }
            else if (sp.depth == 1)
            {
                isFirst = false;
                size = sp.Copy();
                EditorGUILayout.BeginHorizontal();
                if (!size.hasMultipleDifferentValues && GUILayout.Button("+", GUILayout.Width(24f)))
                {
                    arrayProperty.arraySize++;
                }
                expanded = EditorGUILayout.PropertyField(sp);
                EditorGUILayout.EndHorizontal();
            }
            else
            {
                expanded = EditorGUILayout.PropertyField(sp);
            }
            if (!sp.NextVisible(expanded)) break;
        }
        sp.Reset();
        if (deleteSelection != -1)
        {
            arrayProperty.DeleteArrayElementAtIndex(deleteSelection);
        }
        if (arrayProperty.isExpanded)
        {
            if (!size.hasMultipleDifferentValues)
            {
                EditorGUILayout.BeginHorizontal();
                if (GUILayout.Button("+", GUILayout.Width(24f)))
                {
                    arrayProperty.arraySize++;
                }
                GUI.enabled = false;
                EditorGUILayout.PropertyField(arrayProperty.GetArrayElementAtIndex(arrayProperty.arraySize - 1),
                                              new GUIContent("" + arrayProperty.arraySize));
                GUI.enabled = true;
                EditorGUILayout.EndHorizontal();
            }
        }
        EditorGUI.indentLevel = 0;
        EditorGUILayout.EndVertical();
        EditorGUIUtility.LookLikeControls(170f, 80f);
    } 
	
	/// <summary>
	/// Each lookup returns null for a field the component does not serialize. The lookups repeat on
	/// every repaint, replacing iterators that PropertyField moved forward.
	/// </summary>
	void RefreshVars()
	{
		properties[ 0 ] = so.FindProperty ("tweenTarget");		
		properties[ 1 ] = so.FindProperty ("hover");		
		properties[ 2 ] = so.FindProperty ("pressed");		
		properties[ 3 ] = so.FindProperty ("duration");		
   
	} 

    private void Vector2Field(SerializedProperty sp)
    {
        EditorGUI.BeginProperty(GUILayoutUtility.GetLastRect(), new GUIContent(), sp);
        EditorGUI.BeginChangeCheck();
        Vector2 val = EditorGUILayout.Vector2Field(sp.name,sp.vector2Value);
        if (EditorGUI.EndChangeCheck())
        {
            sp.vector2Value = val;
        }
        EditorGUI.EndProperty();
    }

    private void QuaternionField(SerializedProperty sp)
    {
        EditorGUI.BeginProperty(GUILayoutUtility.GetLastRect(), new GUIContent(), sp);
        EditorGUI.BeginChangeCheck();

        SerializedProperty xp = sp.FindPropertyRelative("x");
        SerializedProperty yp = sp.FindPropertyRelative("y");
        SerializedProperty zp = sp.FindPropertyRelative("z");
        SerializedProperty wp = sp.FindPropertyRelative("w");

        Quaternion q = new Quaternion(xp.floatValue, yp.floatValue, zp.floatValue, wp.floatValue);
        Vector3 val = EditorGUILayout.Vector3Field(name, q.eulerAngles);
        if (EditorGUI.EndChangeCheck())
        {
            Quaternion q1 = Quaternion.Euler(val);
            xp.floatValue = q1.x;
            yp.floatValue = q1.y;
            zp.floatValue = q1.z;
            wp.floatValue = q1.w;
        }
        EditorGUI.EndProperty();
    }

    /// <summary>
    /// Update before drawing and ApplyModifiedProperties after drawing keep the serialized copy and
    /// the selected objects in step.
    /// </summary>
    public override void OnInspectorGUI()
    {

        so.Update() ;

        RefreshVars() ;

        // Sets a label width of 135 and a field width of 50.
        EditorGUIUtility.LookLikeControls(135f, 50f);


				 
		if (properties[0] != null)
		{
			name = "tweenTarget";
			PropertyField(properties[0], name);
			
		}				 
				 
		if (properties[1] != null)
		{
			name = "hover";
			PropertyField(properties[1], name);
			
		}				 
				 
		if (properties[2] != null)
		{
			name = "pressed";
			PropertyField(properties[2], name);
			
		}				 
				 
		if (properties[3] != null)
		{
			name = "duration";
			// Uses a slider limited to 0–2 instead of the default field; the limit applies to what
			// is entered here.
			EditorGUILayout.Slider(properties[3], 0, 2);
			
		}

        // Dimmed credits label and button, right-aligned; the button opens a web page.
        GUILayout.Space(5f);
        GUI.color = new Color(1f, 1f, 1f, 0.4f);
        GUILayout.BeginHorizontal();
        GUILayout.FlexibleSpace();
        GUILayout.Label("Created by");
        GUI.color = new Color(1f, 1f, 1f, 0.7f);
        if (GUILayout.Button("Inspector++", GUILayout.Width(85.0f), GUILayout.Height(15.0f)))
        {
            Application.OpenURL("http://forum.unity3d.com/threads/136727-Inspector-Meh-to-WOW-inspectors");
        }
        // Puts the tint back to opaque white after the credits row.
        GUI.color = new Color(1f, 1f, 1f, 1f);
        GUILayout.EndHorizontal();

        so.ApplyModifiedProperties() ;
    }

    /// <summary>
    /// Type.GetField(string) finds only public fields and returns null for an unknown name, so the
    /// field must be public for GetValue to be reached.
    /// </summary>
    private object GetTargetField(string name)
    {
        return target.GetType().GetField(name).GetValue(target);
    }

    /// <summary>
    /// Returns early unless GUI.changed shows that a control changed during this GUI pass. Undo is
    /// registered before the write so it records the old value, and SetDirty marks the object so
    /// the new value is saved.
    /// </summary>
    private void SetTargetField(string name, object value)
    {
        if (!GUI.changed) return;
        Undo.RegisterUndo(target, "Change " + name);
        target.GetType().GetField(name).SetValue(target, value);
        EditorUtility.SetDirty(target);
    }

    private void QuaternionScene(Transform t, Vector3 offset)
    {
        Quaternion q = (Quaternion)GetTargetField(name);
        SetTargetField(name, Handles.RotationHandle(q, t.position + offset));
    }

    /// <summary>
    /// Runs for each scene view repaint, drawing two position handles, first for hover and then for
    /// pressed, each at the button's world position plus the stored offset.
    /// </summary>
    public void OnSceneGUI()
    {

        {
            Transform t = ((UIButtonOffset) target).transform;
            Vector3 offset = Vector3.zero;
            Vector3 pos = Vector3.zero;
            
			// name picks the field the reflection helpers read and write; the cast requires that
			// field to hold a Vector3.
			name = "hover";
			Vector3 position = (Vector3)GetTargetField(name);
			
			
            bool useGameObject = true;
            // Example: a transform at (10,0,0) with hover (0,5,0) puts the handle at (10,5,0);
            // dragging it to (12,5,0) stores (2,5,0).
            pos = useGameObject ? t.position + position : position;
            // With useGameObject true, the transform position is subtracted again, so the stored
            // vector stays relative to the button.
            offset = (Handles.PositionHandle(pos, Quaternion.identity)) - (useGameObject ? t.position : Vector3.zero);
            object setvalue = offset;
            // Written back only when the handle was moved.
            SetTargetField(name, setvalue);
            

        }

        {
            Transform t = ((UIButtonOffset)target).transform;
            Vector3 offset = Vector3.zero;
            Vector3 pos = Vector3.zero;
            
			// Same steps for the pressed offset; reassigning name makes both reflection calls act
			// on that field.
			name = "pressed";
			Vector3 position = (Vector3)GetTargetField(name);
			
			
            bool useGameObject = true;
            pos = useGameObject ? t.position + position : position;
            offset = (Handles.PositionHandle(pos, Quaternion.identity)) - (useGameObject ? t.position : Vector3.zero);
            object setvalue = offset;
            SetTargetField(name, setvalue);
            

        }
    }

    
}
