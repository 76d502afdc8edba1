/// <summary>
/// Editor panel for UIItemSlot, showing its visuals and its three sounds.
/// </summary>
[UnityEditor.CanEditMultipleObjects]
[UnityEditor.CustomEditor(typeof(UIItemSlot))]
public class UIItemSlotInspectorPlus : UnityEditor.Editor
{
    /// <summary>
    /// Holds the editor's serializedObject, which wraps every selected UIItemSlot at once, so a
    /// single edit here is written to all of them.
    /// </summary>
    UnityEditor.SerializedObject so;
    
    /// <summary>
    /// Filled again by RefreshVars on each draw; slot i is drawn by the i-th block in
    /// OnInspectorGUI, so the two orders must stay the same.
    /// </summary>
    UnityEditor.SerializedProperty[] properties;
        /// <summary>
        /// Set to the path of the field about to be drawn. PropertyField takes it as an argument,
        /// and QuaternionField reads this field as its label.
        /// </summary>
        string name;
    int count;
    
    void OnEnable()
    {
        so = serializedObject;

        // Must equal the six slots filled in RefreshVars.
        count = 6;
    	properties = new UnityEditor.SerializedProperty[count];
    }	

    /// <summary>
    /// Reserves an 18-pixel-high row with 3 pixels of space above and below, so each bar takes 24
    /// pixels of height.
    /// </summary>
    void ProgressBar(float value, string label)
    {
        UnityEngine.GUILayout.Space(3);
        
        UnityEngine.Rect rect = UnityEngine.GUILayoutUtility.GetRect(18, 18); 
        UnityEditor.EditorGUI.ProgressBar(rect, value, label);
        
        UnityEngine.GUILayout.Space(3);
    }
    
    /// <summary>
    /// sp is an iterator and is moved forward by the walk. Because RefreshVars makes a fresh lookup
    /// on each draw, that movement does not carry over to the next draw.
    /// </summary>
    void PropertyField(UnityEditor.SerializedProperty sp, string name)
    {
        if(sp.hasChildren)
        {
            // Walks the field and its visible children, stopping at the first path outside the
            // "name." prefix.
            while(sp.propertyPath == name  || sp.propertyPath.StartsWith(name+"."))
            {
                // Indents each row by its depth, so a child at depth 2 sits two levels in from its
                // top-level field.
                UnityEditor.EditorGUI.indentLevel = sp.depth;

                // Returns true when the field is expanded and has children; NextVisible(true) then
                // steps into them instead of past them.
                bool showChildren = UnityEditor.EditorGUILayout.PropertyField(sp);    
                
                if(!sp.NextVisible(showChildren))
                    break;
            }
        }
        else
            UnityEditor.EditorGUILayout.PropertyField(sp); 
    }
    

    /// <summary>
    /// sp must point at the array itself. The walk meets the array, then its size entry, then one
    /// depth-1 entry per element, and index counts only those element rows so it matches the array
    /// index.
    /// </summary>
    void ArrayGUI(UnityEditor.SerializedProperty sp, string name)
    {
        // Narrows labels and fields to 120 and 40 for the button rows; 170 and 80 are set on the
        // way out.
        UnityEditor.EditorGUIUtility.LookLikeControls(120, 40);
        UnityEngine.GUILayout.Space(4);  
        
        UnityEditor.EditorGUILayout.BeginVertical("box");
        
        int index = 0;
        int deleteIndex = -1;

        // A copy stays on the array while sp moves on, so the moves, deletes and size changes
        // below act on the array and not on the current row.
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
                 
                // Only records which row was clicked; the element is removed after the loop.
                if(UnityEngine.GUILayout.Button("-",UnityEngine.GUILayout.Width(24)))
                    deleteIndex = index;
                
                showChildren = UnityEditor.EditorGUILayout.PropertyField(sp); 
 
                // Element 0 has no element above it, so its "U" is disabled.
                UnityEngine.GUI.enabled = index > 0;
                    
                // Swaps the element with its upper neighbour, e.g. at index 2 the element at 1
                // moves to 2, which puts element 2 at 1.
                if(UnityEngine.GUILayout.Button("U",UnityEngine.GUILayout.Width(24),UnityEngine.GUILayout.Height(18)))
                    array.MoveArrayElement(index-1,index);
                
                        // "D" is disabled on the last element; with a size of 2 only element 0 can
                        // move down.
                        UnityEngine.GUI.enabled = index < array.arraySize-1;
                
                if(UnityEngine.GUILayout.Button("D",UnityEngine.GUILayout.Width(24),UnityEngine.GUILayout.Height(18)))
                    array.MoveArrayElement(index+1,index);
                
                // Counts only element rows, so the size entry never shifts the index.
                index++;
                UnityEngine.GUI.enabled = true;
        
                UnityEditor.EditorGUILayout.EndHorizontal();
            }
            
            else if(sp.depth == 1)
            {
                first = false;
                
                // Kept as a copy because sp leaves the size entry on the next step, and the check
                // after the loop still needs it.
                size = sp.Copy();
                UnityEditor.EditorGUILayout.BeginHorizontal();
                // Growing arraySize by one appends an element at the end. The button is left out
                // when the selected objects have different sizes.
                if(!size.hasMultipleDifferentValues && UnityEngine.GUILayout.Button("+",UnityEngine.GUILayout.Width(24)))
                    array.arraySize += 1;
              
                showChildren = UnityEditor.EditorGUILayout.PropertyField(sp); 
                
                UnityEditor.EditorGUILayout.EndHorizontal();
            }
            
            else
                showChildren = UnityEditor.EditorGUILayout.PropertyField(sp);    
            
            // NextVisible(false) steps over the children of a collapsed element, and a false
            // return ends the walk at the end of the object.
            if(!sp.NextVisible(showChildren))
                break;
        }

        // Returns sp to the start of the object so that it no longer points into the array.
        sp.Reset();
        
        // The delete is applied after the walk so the iterator never runs on a shortened array.
        if(deleteIndex != -1)
            array.DeleteArrayElementAtIndex(deleteIndex);
        
        // size is the size field captured in the loop; "+" is offered only when all selected
        // objects have the same size.
        if(array.isExpanded && !size.hasMultipleDifferentValues)
        {
            UnityEditor.EditorGUILayout.BeginHorizontal();
            if(UnityEngine.GUILayout.Button("+",UnityEngine.GUILayout.Width(24)))
                array.arraySize += 1;
                    
            // Greys out the preview so it can't be edited from this row.
            UnityEngine.GUI.enabled = false;
            // A read-only preview of the last element, labelled with the size, e.g. "4".
            UnityEditor.EditorGUILayout.PropertyField(array.GetArrayElementAtIndex(array.arraySize-1), new UnityEngine.GUIContent(""+array.arraySize),null); 
           UnityEngine.GUI.enabled = true;
                
            UnityEditor.EditorGUILayout.EndHorizontal();
        }
        
        // Put back to 0 so fields drawn after the array aren't indented by the depth of its last
        // row.
        UnityEditor.EditorGUI.indentLevel = 0;
        UnityEditor.EditorGUILayout.EndVertical();
        UnityEditor.EditorGUIUtility.LookLikeControls(170, 80);
        
    } 
    
    /// <summary>
    /// Runs after so.Update, so each lookup sees the state just read from the objects.
    /// </summary>
    void RefreshVars()
    {
        // Looked up again on every draw; a missing name gives null and that field is skipped.
        properties[0] = so.FindProperty("icon");
        properties[1] = so.FindProperty("background");
        properties[2] = so.FindProperty("label");
        properties[3] = so.FindProperty("grabSound");
        properties[4] = so.FindProperty("placeSound");
        properties[5] = so.FindProperty("errorSound");
        
    }
   
    /// <summary>
    /// The value is written only when the change check sees an edit, so just drawing a mixed
    /// multi-selection does not overwrite the objects with one value.
    /// </summary>
    void Vector2Field(UnityEditor.SerializedProperty sp)
    {
        UnityEditor.EditorGUI.BeginProperty(UnityEngine.GUILayoutUtility.GetLastRect(), new UnityEngine.GUIContent(), sp);
        UnityEditor.EditorGUI.BeginChangeCheck();                                                    
        UnityEngine.Vector2 newValue = UnityEditor.EditorGUILayout.Vector2Field (sp.name,sp.vector2Value);
        if (UnityEditor.EditorGUI.EndChangeCheck ())
            sp.vector2Value = newValue;
        UnityEditor.EditorGUI.EndProperty();     
    }  
    
    void QuaternionField(UnityEditor.SerializedProperty sp)
    {
        UnityEditor.EditorGUI.BeginProperty(UnityEngine.GUILayoutUtility.GetLastRect(), new UnityEngine.GUIContent(), sp); 
        UnityEditor.EditorGUI.BeginChangeCheck();
        
        UnityEditor.SerializedProperty x = sp.FindPropertyRelative("x");
        UnityEditor.SerializedProperty y = sp.FindPropertyRelative("y");
        UnityEditor.SerializedProperty z = sp.FindPropertyRelative("z");
        UnityEditor.SerializedProperty w = sp.FindPropertyRelative("w");
        
        // Built from the four stored floats; eulerAngles gives degrees, each in the range 0 to
        // 360.
        UnityEngine.Quaternion quaternion = new UnityEngine.Quaternion(x.floatValue,y.floatValue,z.floatValue,w.floatValue);
        
        // The value is written back only when it is edited, so the stored quaternion is not
        // altered by Euler round-off.
        UnityEngine.Vector3 output = UnityEditor.EditorGUILayout.Vector3Field(name, quaternion.eulerAngles);
        
        if (UnityEditor.EditorGUI.EndChangeCheck ())
        {
            // Turns the edited angles back into a rotation, e.g. (0, 90, 0) gives about (0, 0.707,
            // 0, 0.707), and stores its four parts.
            UnityEngine.Quaternion r = UnityEngine.Quaternion.Euler(output);
            x.floatValue = r.x; y.floatValue = r.y; z.floatValue = r.z; w.floatValue = r.w;
        }
   
        UnityEditor.EditorGUI.EndProperty();    
    }     
       
    public override void OnInspectorGUI()
    {        
        // Update at the start and ApplyModifiedProperties at the end keep the selected objects in
        // sync and make edits undoable.
        so.Update();
        RefreshVars();

        // Sets label and field widths of 135 and 50 for the rows below.
        UnityEditor.EditorGUIUtility.LookLikeControls(135,50);

		                                      // Each block is drawn only when its lookup found the
		                                      // field; name is set first so the walk in
		                                      // PropertyField stops at the end of that field.
		                                      UnityEditor.SerializedProperty property = properties[0] as UnityEditor.SerializedProperty; // 0 
		if(property != null) { name = "icon"; PropertyField(property, name); }
		property = properties[1] as UnityEditor.SerializedProperty; // 1 
		if(property != null) { name = "background"; PropertyField(property, name); }
		property = properties[2] as UnityEditor.SerializedProperty; // 2 
		if(property != null) { name = "label"; PropertyField(property, name); }
		property = properties[3] as UnityEditor.SerializedProperty; // 3 
		if(property != null) { name = "grabSound"; PropertyField(property, name); }
		property = properties[4] as UnityEditor.SerializedProperty; // 4 
		if(property != null) { name = "placeSound"; PropertyField(property, name); }
		property = properties[5] as UnityEditor.SerializedProperty; // 5 
		if(property != null) { name = "errorSound"; PropertyField(property, name); }

        
        UnityEngine.GUILayout.Space(5);
        // The alpha changes only fade the credit row and are reset to 1 afterwards.
        UnityEngine.GUI.color = new UnityEngine.Color(1,1,1,0.4f);
		UnityEngine.GUILayout.BeginHorizontal();
		UnityEngine.GUILayout.FlexibleSpace();
		UnityEngine.GUILayout.Label("Created by"); 
		UnityEngine.GUI.color = new UnityEngine.Color(1,1,1,0.7f);
		// Button returns true only on the frame it is clicked, so the link opens once per click.
		if(UnityEngine.GUILayout.Button("Inspector++",UnityEngine.GUILayout.Width(85), UnityEngine.GUILayout.Height(15)))
			UnityEngine.Application.OpenURL("http://forum.unity3d.com/threads/136727-Inspector-Meh-to-WOW-inspectors");
		UnityEngine.GUI.color = new UnityEngine.Color(1,1,1,1f);
		UnityEngine.GUILayout.EndHorizontal();

        // Writes the edits to every selected object and records them for undo; without it, edits
        // made in this draw would be lost.
        so.ApplyModifiedProperties();

    }

}
