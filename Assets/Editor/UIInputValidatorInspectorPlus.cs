/// <summary>
/// Draws a custom multi-object inspector for UIInputValidator components with one property, logic,
/// preceded by an info icon and followed by a hover tooltip. On each pass, OnInspectorGUI refreshes
/// the serialized object, refetches the property through RefreshVars and draws it with
/// PropertyField. It then lays an invisible label carrying tooltip text over that row and sizes a
/// floating rect near the mouse. It draws the tooltip there when one is active and writes edits
/// back with ApplyModifiedProperties at the end.
/// </summary>
[UnityEditor.CanEditMultipleObjects]
[UnityEditor.CustomEditor(typeof(UIInputValidator))]
public class UIInputValidatorInspectorPlus : UnityEditor.Editor
{
    UnityEditor.SerializedObject so;
    
    UnityEditor.SerializedProperty[] properties;
        string name;
    int count;
    
    /// <summary>
    /// Where the tooltip box is drawn; it is recomputed from the mouse position on each pass in
    /// which the logic property exists.
    /// </summary>
    UnityEngine.Rect tooltipRect;
    
    void OnEnable()
    {
        so = serializedObject;

        // One slot, which RefreshVars fills with the logic property.
        count = 1;
    	properties = new UnityEditor.SerializedProperty[count];
    }	

    void ProgressBar(float value, string label)
    {
        UnityEngine.GUILayout.Space(3);
        
        UnityEngine.Rect rect = UnityEngine.GUILayoutUtility.GetRect(18, 18); 
        UnityEditor.EditorGUI.ProgressBar(rect, value, label);
        
        UnityEngine.GUILayout.Space(3);
    }
    
    /// <summary>
    /// Draws each visible entry under name, entering children of expanded entries, and stops at the
    /// first path outside name; sp ends up past the property.
    /// </summary>
    void PropertyField(UnityEditor.SerializedProperty sp, string name)
    {
        if(sp.hasChildren)
        {
            while(sp.propertyPath == name  || sp.propertyPath.StartsWith(name+"."))
            {
                UnityEditor.EditorGUI.indentLevel = sp.depth;

                bool showChildren = UnityEditor.EditorGUILayout.PropertyField(sp);    
                
                if(!sp.NextVisible(showChildren))
                    break;
            }
        }
        else
            UnityEditor.EditorGUILayout.PropertyField(sp); 
    }
    

    /// <summary>
    /// Array drawer with per-element "-", "U" and "D" buttons and "+" rows. The first depth-1 entry
    /// is taken as the size field and later depth-1 entries as elements.
    /// </summary>
    void ArrayGUI(UnityEditor.SerializedProperty sp, string name)
    {
        UnityEditor.EditorGUIUtility.LookLikeControls(120, 40);
        UnityEngine.GUILayout.Space(4);  
        
        UnityEditor.EditorGUILayout.BeginVertical("box");
        
        int index = 0;
        // Deferred deletion index, so indices stay valid while rows are drawn; -1 means none.
        int deleteIndex = -1;

        UnityEditor.SerializedProperty array = sp.Copy();
        UnityEditor.SerializedProperty size = null; 
        
        bool first = true;
        
        while(sp.propertyPath == name  || sp.propertyPath.StartsWith(name+"."))
        {
            UnityEditor.EditorGUI.indentLevel = sp.depth;

            bool showChildren;

            if(sp.depth == 1 && !first)
            {
                UnityEditor.EditorGUILayout.BeginHorizontal();
                 
                if(UnityEngine.GUILayout.Button("-",UnityEngine.GUILayout.Width(24)))
                    deleteIndex = index;
                
                showChildren = UnityEditor.EditorGUILayout.PropertyField(sp); 
 
                UnityEngine.GUI.enabled = index > 0;
                    
                // Swaps this element with the one above; the button is disabled on row 0.
                if(UnityEngine.GUILayout.Button("U",UnityEngine.GUILayout.Width(24),UnityEngine.GUILayout.Height(18)))
                    array.MoveArrayElement(index-1,index);
                
                        UnityEngine.GUI.enabled = index < array.arraySize-1;
                
                // Swaps this element with the one below; the button is disabled on the last row.
                if(UnityEngine.GUILayout.Button("D",UnityEngine.GUILayout.Width(24),UnityEngine.GUILayout.Height(18)))
                    array.MoveArrayElement(index+1,index);
                
                index++;
                UnityEngine.GUI.enabled = true;
        
                UnityEditor.EditorGUILayout.EndHorizontal();
            }
            
            else if(sp.depth == 1)
            {
                first = false;
                
                size = sp.Copy();
                UnityEditor.EditorGUILayout.BeginHorizontal();
                if(!size.hasMultipleDifferentValues && UnityEngine.GUILayout.Button("+",UnityEngine.GUILayout.Width(24)))
                    array.arraySize += 1;
              
                showChildren = UnityEditor.EditorGUILayout.PropertyField(sp); 
                
                UnityEditor.EditorGUILayout.EndHorizontal();
            }
            
            else
                showChildren = UnityEditor.EditorGUILayout.PropertyField(sp);    
            
            if(!sp.NextVisible(showChildren))
                break;
        }

        sp.Reset();
        
        if(deleteIndex != -1)
            array.DeleteArrayElementAtIndex(deleteIndex);
        
        // Adds a bottom row that can grow the array and shows the last element read-only, labelled
        // with the count ("4" for four elements). It appears only for an expanded array whose
        // length all selected objects share.
        if(array.isExpanded && !size.hasMultipleDifferentValues)
        {
            UnityEditor.EditorGUILayout.BeginHorizontal();
            if(UnityEngine.GUILayout.Button("+",UnityEngine.GUILayout.Width(24)))
                array.arraySize += 1;
                    
            UnityEngine.GUI.enabled = false;
            UnityEditor.EditorGUILayout.PropertyField(array.GetArrayElementAtIndex(array.arraySize-1), new UnityEngine.GUIContent(""+array.arraySize),null); 
           UnityEngine.GUI.enabled = true;
                
            UnityEditor.EditorGUILayout.EndHorizontal();
        }
        
        UnityEditor.EditorGUI.indentLevel = 0;
        UnityEditor.EditorGUILayout.EndVertical();
        UnityEditor.EditorGUIUtility.LookLikeControls(170, 80);
        
    } 
    
    void RefreshVars()
    {
        // Refetched on each pass because PropertyField advances the iterator; null when the name
        // is missing.
        properties[0] = so.FindProperty("logic");
        
    }
   
    void Vector2Field(UnityEditor.SerializedProperty sp)
    {
        UnityEditor.EditorGUI.BeginProperty(UnityEngine.GUILayoutUtility.GetLastRect(), new UnityEngine.GUIContent(), sp);
        UnityEditor.EditorGUI.BeginChangeCheck();                                                    
        UnityEngine.Vector2 newValue = UnityEditor.EditorGUILayout.Vector2Field (sp.name,sp.vector2Value);
        if (UnityEditor.EditorGUI.EndChangeCheck ())
            sp.vector2Value = newValue;
        UnityEditor.EditorGUI.EndProperty();     
    }  
    
    /// <summary>
    /// Shows a rotation as Euler angles labelled by the name field; only on a change does it
    /// convert them back with Quaternion.Euler and write x, y, z and w.
    /// </summary>
    void QuaternionField(UnityEditor.SerializedProperty sp)
    {
        UnityEditor.EditorGUI.BeginProperty(UnityEngine.GUILayoutUtility.GetLastRect(), new UnityEngine.GUIContent(), sp); 
        UnityEditor.EditorGUI.BeginChangeCheck();
        
        UnityEditor.SerializedProperty x = sp.FindPropertyRelative("x");
        UnityEditor.SerializedProperty y = sp.FindPropertyRelative("y");
        UnityEditor.SerializedProperty z = sp.FindPropertyRelative("z");
        UnityEditor.SerializedProperty w = sp.FindPropertyRelative("w");
        
        UnityEngine.Quaternion quaternion = new UnityEngine.Quaternion(x.floatValue,y.floatValue,z.floatValue,w.floatValue);
        
        UnityEngine.Vector3 output = UnityEditor.EditorGUILayout.Vector3Field(name, quaternion.eulerAngles);
        
        if (UnityEditor.EditorGUI.EndChangeCheck ())
        {
            UnityEngine.Quaternion r = UnityEngine.Quaternion.Euler(output);
            x.floatValue = r.x; y.floatValue = r.y; z.floatValue = r.z; w.floatValue = r.w;
        }
   
        UnityEditor.EditorGUI.EndProperty();    
    }     
       
    public override void OnInspectorGUI()
    {        
        so.Update();
        RefreshVars();

        UnityEditor.EditorGUIUtility.LookLikeControls(135,50);
        
        UnityEngine.GUILayout.BeginHorizontal();
        
        UnityEditor.SerializedProperty property;
        
        UnityEngine.GUIStyle style = new UnityEngine.GUIStyle();
        // A fixed 22 by 22 style reserves a square rect for the info icon, drawn as a help box
        // with no text.
        style.fixedWidth = 22;
        style.fixedHeight = 22;
        UnityEditor.EditorGUI.HelpBox(UnityEngine.GUILayoutUtility.GetRect(new UnityEngine.GUIContent(), style), string.Empty, UnityEditor.MessageType.Info); 
        
        property = properties[0] as UnityEditor.SerializedProperty; // 0 
		
		if(property != null) 
		{
		    name = "logic"; 
            PropertyField(property, name);
            
            // Closes the row opened before the icon, so the icon and the field share one line;
            // GetLastRect then returns that whole row.
            UnityEngine.GUILayout.EndHorizontal();
			UnityEngine.Rect r = UnityEngine.GUILayoutUtility.GetLastRect();
			// An empty label over the row carries the tooltip text, which reaches GUI.tooltip
			// while the row is hovered.
			UnityEngine.GUI.Label(r, new UnityEngine.GUIContent(string.Empty, "Validation logic, choose one of the presets."));
			// size measures the current tooltip text with a default style, as a single line.
			UnityEngine.GUIStyle ss = new UnityEngine.GUIStyle(); ss.fixedWidth = 250; ss.wordWrap = true; UnityEngine.Vector2 size = new UnityEngine.GUIStyle().CalcSize(new UnityEngine.GUIContent(UnityEngine.GUI.tooltip));
			// The box starts 4 pixels right of and 12 below the mouse, and is 27 pixels wider than
			// the text and 1.7 times its height.
			tooltipRect = new UnityEngine.Rect(UnityEngine.Event.current.mousePosition.x + 4, UnityEngine.Event.current.mousePosition.y + 12, 27 + size.x, size.y*1.7f);
			// Folds a wide box into a narrower, taller one; a width of 600 becomes 300, then 150,
			// while the height grows fourfold, so the width ends at 250 or less.
			while (tooltipRect.width > 250) { tooltipRect.width /= 2; tooltipRect.height *= 2; }
		
		}

        // Only a hovered row leaves tooltip text; a plain box is painted behind the help box, and
        // Repaint keeps the tooltip following the mouse.
        if(!string.IsNullOrEmpty(UnityEngine.GUI.tooltip))
        {
            UnityEngine.GUI.Box(tooltipRect, new UnityEngine.GUIContent());
            UnityEditor.EditorGUI.HelpBox(tooltipRect, UnityEngine.GUI.tooltip, UnityEditor.MessageType.Info);    
            Repaint();
        }
        // Clearing the tooltip keeps it from lingering into the next pass after the mouse leaves
        // the row.
        UnityEngine.GUI.tooltip = string.Empty;
        
        UnityEngine.GUILayout.Space(5);
        // Dims the footer label to 40 percent and the button to 70 percent opacity, then restores
        // full color.
        UnityEngine.GUI.color = new UnityEngine.Color(1,1,1,0.4f);
		UnityEngine.GUILayout.BeginHorizontal();
		UnityEngine.GUILayout.FlexibleSpace();
		UnityEngine.GUILayout.Label("Created by"); 
		UnityEngine.GUI.color = new UnityEngine.Color(1,1,1,0.7f);
		if(UnityEngine.GUILayout.Button("Inspector++",UnityEngine.GUILayout.Width(85), UnityEngine.GUILayout.Height(15)))
			UnityEngine.Application.OpenURL("http://forum.unity3d.com/threads/136727-Inspector-Meh-to-WOW-inspectors");
		UnityEngine.GUI.color = new UnityEngine.Color(1,1,1,1f);
		UnityEngine.GUILayout.EndHorizontal();

        // Writes this pass's edits to all selected objects.
        so.ApplyModifiedProperties();

    }

}
