/// <summary>
/// Draws a custom inspector for UIInputSaved components that can edit several selected objects at
/// once, using the serialized-property API. On each pass, OnInspectorGUI pulls the targets' data
/// into the serialized object and refetches ten named properties through RefreshVars. It then draws
/// them in a fixed order with PropertyField, adds a credit footer and writes edits back with
/// ApplyModifiedProperties. The private field name holds the path of the property being drawn,
/// which lets the helpers tell where that property's children end.
/// </summary>
[UnityEditor.CanEditMultipleObjects]
[UnityEditor.CustomEditor(typeof(UIInputSaved))]
public class UIInputSavedInspectorPlus : UnityEditor.Editor
{
    /// <summary>
    /// Alias of the editor's serializedObject, set in OnEnable; every entry in properties is
    /// fetched from it.
    /// </summary>
    UnityEditor.SerializedObject so;
    
    /// <summary>
    /// Holds the properties drawn by OnInspectorGUI, indexed in the order RefreshVars fills them;
    /// its length comes from count.
    /// </summary>
    UnityEditor.SerializedProperty[] properties;
        /// <summary>
        /// Path of the property being drawn; OnInspectorGUI sets it before each draw, and
        /// QuaternionField uses it as its label.
        /// </summary>
        string name;
    int count;
    
    void OnEnable()
    {
        so = serializedObject;

        // Must cover the slots RefreshVars writes, indices 0 to 9, or those writes go out of
        // range.
        count = 10;
    	properties = new UnityEditor.SerializedProperty[count];
    }	

    /// <summary>
    /// Reserves an 18-pixel-high layout rect with 3 pixels of space above and below, fills it to
    /// value (a fraction from 0 to 1) and draws label over it.
    /// </summary>
    void ProgressBar(float value, string label)
    {
        UnityEngine.GUILayout.Space(3);
        
        UnityEngine.Rect rect = UnityEngine.GUILayoutUtility.GetRect(18, 18); 
        UnityEditor.EditorGUI.ProgressBar(rect, value, label);
        
        UnityEngine.GUILayout.Space(3);
    }
    
    /// <summary>
    /// Draws sp and, when it has children, steps it with NextVisible through each visible
    /// descendant, entering children only of expanded entries. It stops once the path neither
    /// equals name nor begins with name plus a dot: for name "validator", "validator.x" is drawn
    /// but a sibling "validatorX" ends the loop. Indentation follows each entry's depth, and sp is
    /// advanced in place.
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
    /// Draws an array inside a box by walking sp like PropertyField and adding row buttons. The
    /// first depth-1 entry is treated as the size field and gets a "+" button; each later depth-1
    /// entry is an element with "-", "U" and "D" buttons. Label and field widths are 120 and 40
    /// while it runs and 170 and 80 afterwards.
    /// </summary>
    void ArrayGUI(UnityEditor.SerializedProperty sp, string name)
    {
        UnityEditor.EditorGUIUtility.LookLikeControls(120, 40);
        UnityEngine.GUILayout.Space(4);  
        
        UnityEditor.EditorGUILayout.BeginVertical("box");
        
        int index = 0;
        // -1 means no deletion; the removal waits until the walk ends so element indices stay
        // valid while rows are drawn.
        int deleteIndex = -1;

        // This copy stays on the array itself, since sp moves forward during the loop.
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
                    
                // Moves the element above into this row, swapping the pair; with three elements,
                // "U" on row 2 moves element 1 to index 2. It is disabled on row 0.
                if(UnityEngine.GUILayout.Button("U",UnityEngine.GUILayout.Width(24),UnityEngine.GUILayout.Height(18)))
                    array.MoveArrayElement(index-1,index);
                
                        // "D" is disabled on the last row, so with three elements only rows 0 and
                        // 1 can move down.
                        UnityEngine.GUI.enabled = index < array.arraySize-1;
                
                if(UnityEngine.GUILayout.Button("D",UnityEngine.GUILayout.Width(24),UnityEngine.GUILayout.Height(18)))
                    array.MoveArrayElement(index+1,index);
                
                // Counts element rows only, so index matches the array index of the next element
                // row.
                index++;
                UnityEngine.GUI.enabled = true;
        
                UnityEditor.EditorGUILayout.EndHorizontal();
            }
            
            else if(sp.depth == 1)
            {
                first = false;
                
                // Keeps the size field so the bottom "+" row can check whether the selected
                // objects differ in length.
                size = sp.Copy();
                UnityEditor.EditorGUILayout.BeginHorizontal();
                // Growing the array here is offered only when every selected object has the same
                // length.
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

        // Puts the walked iterator back at the start, since the loop left it past the array.
        sp.Reset();
        
        if(deleteIndex != -1)
            array.DeleteArrayElementAtIndex(deleteIndex);
        
        // size holds the size field captured in the loop. The "+" row shows only for an expanded
        // array when all selected objects agree on the size.
        if(array.isExpanded && !size.hasMultipleDifferentValues)
        {
            UnityEditor.EditorGUILayout.BeginHorizontal();
            if(UnityEngine.GUILayout.Button("+",UnityEngine.GUILayout.Width(24)))
                array.arraySize += 1;
                    
            UnityEngine.GUI.enabled = false;
            // The disabled field previews the last element, labelled with the element count; with
            // three elements it shows element 2 under the label "3". The guard skips the preview
            // for an empty array.
            if(array.arraySize > 0) UnityEditor.EditorGUILayout.PropertyField(array.GetArrayElementAtIndex(array.arraySize-1), new UnityEngine.GUIContent(""+array.arraySize),null); 
           UnityEngine.GUI.enabled = true;
                
            UnityEditor.EditorGUILayout.EndHorizontal();
        }
        
        UnityEditor.EditorGUI.indentLevel = 0;
        UnityEditor.EditorGUILayout.EndVertical();
        UnityEditor.EditorGUIUtility.LookLikeControls(170, 80);
        
    } 
    
    void RefreshVars()
    {
        // Refetched on every pass because PropertyField advances these iterators; FindProperty
        // returns null for a missing name, which OnInspectorGUI checks before drawing.
        properties[0] = so.FindProperty("playerPrefsField");
        properties[1] = so.FindProperty("label");
        properties[2] = so.FindProperty("maxChars");
        properties[3] = so.FindProperty("caratChar");
        properties[4] = so.FindProperty("validator");
        properties[5] = so.FindProperty("type");
        properties[6] = so.FindProperty("isPassword");
        properties[7] = so.FindProperty("activeColor");
        properties[8] = so.FindProperty("eventReceiver");
        properties[9] = so.FindProperty("functionName");
        
    }
   
    /// <summary>
    /// Draws sp as a two-component vector labelled with its name, wrapped in BeginProperty and
    /// EndProperty. The change check writes the value back only when the user edited it, so
    /// unedited selections keep their own values.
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
    
    /// <summary>
    /// Edits a quaternion stored as x, y, z and w children through Euler angles in degrees. It
    /// builds a Quaternion from the four floats, shows its eulerAngles and, on a change, converts
    /// the edited angles back with Quaternion.Euler and writes all four components; identity (0, 0,
    /// 0, 1) shows as 0, 0, 0.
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
        // Update must come first so the properties fetched next reflect current target data.
        so.Update();
        RefreshVars();

        UnityEditor.EditorGUIUtility.LookLikeControls(135,50);

		                                      UnityEditor.SerializedProperty property = properties[0] as UnityEditor.SerializedProperty; // 0 
		if(property != null) { name = "playerPrefsField"; PropertyField(property, name); }
		property = properties[1] as UnityEditor.SerializedProperty; // 1 
		if(property != null) { name = "label"; PropertyField(property, name); }
		property = properties[2] as UnityEditor.SerializedProperty; // 2 
		// Clamps maxChars to zero or more before drawing, so a stored -5 becomes 0. The clamp is
		// skipped when the selected objects hold different values, so it never forces one number
		// onto all of them.
		if(property != null) { name = "maxChars"; if (!property.hasMultipleDifferentValues) property.intValue = UnityEngine.Mathf.Max(0, property.intValue);  UnityEditor.EditorGUILayout.PropertyField(property); }
		property = properties[3] as UnityEditor.SerializedProperty; // 3 
		if(property != null) { name = "caratChar"; PropertyField(property, name); }
		property = properties[4] as UnityEditor.SerializedProperty; // 4 
		if(property != null) { name = "validator"; PropertyField(property, name); }
		property = properties[5] as UnityEditor.SerializedProperty; // 5 
		if(property != null) { name = "type"; PropertyField(property, name); }
		property = properties[6] as UnityEditor.SerializedProperty; // 6 
		if(property != null) { name = "isPassword"; PropertyField(property, name); }
		property = properties[7] as UnityEditor.SerializedProperty; // 7 
		if(property != null) { name = "activeColor"; PropertyField(property, name); }
		property = properties[8] as UnityEditor.SerializedProperty; // 8 
		if(property != null) { name = "eventReceiver"; PropertyField(property, name); }
		property = properties[9] as UnityEditor.SerializedProperty; // 9 
		if(property != null) { name = "functionName"; PropertyField(property, name); }

        
        UnityEngine.GUILayout.Space(5);
        // The footer label is drawn at 40 percent opacity and the button at 70 percent; color is
        // restored to opaque afterwards so later GUI is not tinted.
        UnityEngine.GUI.color = new UnityEngine.Color(1,1,1,0.4f);
		UnityEngine.GUILayout.BeginHorizontal();
		UnityEngine.GUILayout.FlexibleSpace();
		UnityEngine.GUILayout.Label("Created by"); 
		UnityEngine.GUI.color = new UnityEngine.Color(1,1,1,0.7f);
		if(UnityEngine.GUILayout.Button("Inspector++",UnityEngine.GUILayout.Width(85), UnityEngine.GUILayout.Height(15)))
			UnityEngine.Application.OpenURL("http://forum.unity3d.com/threads/136727-Inspector-Meh-to-WOW-inspectors");
		UnityEngine.GUI.color = new UnityEngine.Color(1,1,1,1f);
		UnityEngine.GUILayout.EndHorizontal();

        // Writes this pass's edits back to all selected objects; without it, changes from the
        // fields above are lost at the next Update.
        so.ApplyModifiedProperties();

    }

}
