/*
 * Draws a custom inspector for UIButtonKeys components, with editing of several selected objects
 * at once allowed. OnEnable caches the serialized object and creates a six-slot property array.
 * Each inspector repaint then runs in a fixed order: it refreshes the serialized values, looks up
 * the six selection fields by name through RefreshVars, and draws each field it found through
 * PropertyField. It finishes with a dimmed credits row and writes the edits back. The so,
 * properties and name fields carry state between these methods, so RefreshVars depends on OnEnable
 * having created the array first.
 */
using UnityEngine;
using UnityEditor;

[CanEditMultipleObjects]
[CustomEditor(typeof(UIButtonKeys))]
public class UIButtonKeysInspectorPlus : Editor
{
    /// <summary>
    /// Set once in OnEnable to the editor's serializedObject; the Update and
    /// ApplyModifiedProperties calls on it bracket every inspector draw.
    /// </summary>
    SerializedObject so;
    /// <summary>
    /// Slots are filled by RefreshVars in the same order that OnInspectorGUI draws them; a slot is
    /// null when the component serializes no field of that name.
    /// </summary>
    SerializedProperty[] properties;

    /// <summary>
    /// Holds the property path handed to PropertyField for the field being drawn, reassigned just
    /// before each such call.
    /// </summary>
    string   name  ;
    /// <summary>
    /// Length of properties, six here; it must exceed the highest index RefreshVars writes.
    /// </summary>
    int   count ;

    /// <summary>
    /// Unity calls OnEnable before any OnInspectorGUI, so the array exists by the time RefreshVars
    /// fills it.
    /// </summary>
    void OnEnable()
    {
        so = serializedObject;

        count      = 6 ;
        properties = new SerializedProperty[ count ];
    }

    void ProgressBar(float value, string label) {
        GUILayout.Space(3f);

        var rect = GUILayoutUtility.GetRect(18, 18);
        EditorGUI.ProgressBar(rect, value, label);

        GUILayout.Space(3f);
    } 

    /// <summary>
    /// Draws sp; when sp has children it keeps walking the visible properties after it, stopping
    /// once a path leaves sp's subtree or the iterator runs out. The sp iterator is moved forward
    /// in place.
    /// </summary>
    void PropertyField(SerializedProperty sp, string name)
    {
        if (sp.hasChildren)
        {
            while (true)
            {
                // A path stays in the subtree only if it equals name or starts with name plus a
                // dot: for name "selectOnUp", "selectOnUp.a" passes, while a following
                // "selectOnUpExtra" fails and ends the loop.
                if (sp.propertyPath != name && !sp.propertyPath.StartsWith(name + ".")) break;
                EditorGUI.indentLevel = sp.depth;
                // The return value says whether a foldout is open; passing it to NextVisible
                // enters children only when expanded, so collapsed children are skipped.
                bool expanded = EditorGUILayout.PropertyField(sp);
                if (!sp.NextVisible(expanded)) break;
            }
        }
        else
        {
            // A property with no children is drawn once, leaving the indent level and the iterator
            // untouched.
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
            // The size field has already been drawn, so this entry is an element, and index
            // holds its index.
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
	/// FindProperty returns null for a name the component does not serialize, and the null checks
	/// in OnInspectorGUI then skip that slot. This runs on every repaint, so the iterators that
	/// PropertyField moved forward are replaced with fresh ones.
	/// </summary>
	void RefreshVars()
	{
		properties[ 0 ] = so.FindProperty ("startsSelected");		
		properties[ 1 ] = so.FindProperty ("selectOnClick");		
		properties[ 2 ] = so.FindProperty ("selectOnUp");		
		properties[ 3 ] = so.FindProperty ("selectOnDown");		
		properties[ 4 ] = so.FindProperty ("selectOnLeft");		
		properties[ 5 ] = so.FindProperty ("selectOnRight");		
   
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
    /// Update loads the current values of the selected objects before anything is drawn, and
    /// ApplyModifiedProperties at the end writes back whatever the drawn controls changed; the
    /// controls must be drawn between these two calls.
    /// </summary>
    public override void OnInspectorGUI()
    {

        so.Update() ;

        RefreshVars() ;

        // Sets a label width of 135 and a field width of 50 for the controls that follow.
        EditorGUIUtility.LookLikeControls(135f, 50f);


				 
		// Each block sets name to the same string RefreshVars used for that slot, so
		// PropertyField's subtree test matches the property's own path.
		if (properties[0] != null)
		{
			name = "startsSelected";
			PropertyField(properties[0], name);
			
		}				 
				 
		if (properties[1] != null)
		{
			name = "selectOnClick";
			PropertyField(properties[1], name);
			
		}				 
				 
		if (properties[2] != null)
		{
			name = "selectOnUp";
			PropertyField(properties[2], name);
			
		}				 
				 
		if (properties[3] != null)
		{
			name = "selectOnDown";
			PropertyField(properties[3], name);
			
		}				 
				 
		if (properties[4] != null)
		{
			name = "selectOnLeft";
			PropertyField(properties[4], name);
			
		}				 
				 
		if (properties[5] != null)
		{
			name = "selectOnRight";
			PropertyField(properties[5], name);
			
		}

        // The credits row has a label at 40 percent alpha and a button at 70 percent alpha, pushed
        // to the right by FlexibleSpace; clicking the button opens a web page in the browser.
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
        // Restores opaque white so that controls drawn after this point are not tinted.
        GUI.color = new Color(1f, 1f, 1f, 1f);
        GUILayout.EndHorizontal();

        so.ApplyModifiedProperties() ;
    }

}
