/*
 * Draws a custom inspector for UIButtonSound components, with multi-object editing. OnEnable
 * stores the serialized object and a four-slot property array. Each OnInspectorGUI pass refreshes
 * the serialized copy and looks up audioClip, trigger, volume and pitch. It draws each one that
 * exists and applies the edits at the end.
 */
using UnityEngine;
using UnityEditor;

[CustomEditor(typeof(UIButtonSound))]
[CanEditMultipleObjects]
public class UIButtonSoundInspectorPlus : Editor
{
	/// <summary>
	/// Serialized view of the selected targets, set in OnEnable before any inspector pass reads it.
	/// </summary>
	SerializedObject so;
	/// <summary>
	/// Refilled each pass by RefreshVars; a slot is null when the component lacks that field.
	/// </summary>
	SerializedProperty[] properties;
	/// <summary>
	/// Set before each field is drawn; QuaternionField reads it as its label.
	/// </summary>
	string name;
	int count;
	
	public UIButtonSoundInspectorPlus()
	{

	}
	void OnEnable()
	{
		so = serializedObject;
		// Has to match the four slots RefreshVars fills.
		count = 4;
		properties = new SerializedProperty[count];
	}
	void ProgressBar(float value, string label)
	{
		// Get a rect for the progress bar using the same margins as a textfield:
		GUILayout.Space(3);
		Rect rect = GUILayoutUtility.GetRect(18, 18);
		EditorGUI.ProgressBar(rect, value, label);
		GUILayout.Space(3);
	}
	
	/// <summary>
	/// Draws a property and, while paths stay equal to name or start with name plus a dot, its
	/// visible children. The dot keeps a sibling such as triggerX from matching trigger.
	/// NextVisible gets the PropertyField result, so it steps into children only when the field is
	/// expanded.
	/// </summary>
	void PropertyField(SerializedProperty sp,string name)
	{
		if(sp.hasChildren)
		{
			while(sp.propertyPath == name || sp.propertyPath.StartsWith(name + "." ))
			{
				EditorGUI.indentLevel = sp.depth;
				if(!sp.NextVisible(EditorGUILayout.PropertyField(sp)))
					break;
			}
		}	
		else
			EditorGUILayout.PropertyField(sp);
	}
	
	/// <summary>
	/// Draws an array in a box. sp walks the entries and copy stays on the array for edits. The
	/// first depth-1 entry is the size field with a + button, and each later one is an element row
	/// with -, U and D buttons.
	/// </summary>
	void ArrayGUI(SerializedProperty sp,string name)
	{
		
		EditorGUIUtility.LookLikeControls(120,40);
		GUILayout.Space(4);
		EditorGUILayout.BeginVertical("box");
		int index = 0;
		int deleteIndex = -1;
		SerializedProperty copy = sp.Copy();
		SerializedProperty arraySize = null;
		// True until the size field, the first depth-1 entry, has been drawn.
		bool firstSkipped = true;
		while(sp.propertyPath == name || sp.propertyPath.StartsWith(name + "." ))
		{
			EditorGUI.indentLevel = sp.depth;
			bool next;
			if(sp.depth == 1 && !firstSkipped)
			{
				EditorGUILayout.BeginHorizontal();
				if(GUILayout.Button("-",GUILayout.Width(24)))
					deleteIndex = index; 
				next = EditorGUILayout.PropertyField(sp);
				// Up is disabled for element 0; for element 1, MoveArrayElement(0,1) puts element
				// 0 after it.
				GUI.enabled = index > 0;
				if(GUILayout.Button("U",GUILayout.Width(24),GUILayout.Height(18)))
					copy.MoveArrayElement(index-1,index);
				// Down is disabled for the last element; for element 0 of two,
				// MoveArrayElement(1,0) puts element 1 first.
				GUI.enabled = index < copy.arraySize-1;
				if(GUILayout.Button("D",GUILayout.Width(24),GUILayout.Height(18)))
					copy.MoveArrayElement(index+1,index);
				index++;
				GUI.enabled = true;
				EditorGUILayout.EndHorizontal();
			}
			else if(sp.depth == 1)
			{
				firstSkipped = false;
				arraySize = sp.Copy();
				EditorGUILayout.BeginHorizontal();
				// The + button is hidden when the selected objects have different array sizes.
				if(!arraySize.hasMultipleDifferentValues && GUILayout.Button("+",GUILayout.Width(24)))
					copy.arraySize += 1;

				next = EditorGUILayout.PropertyField(sp);
				EditorGUILayout.EndHorizontal();
			}
			else
			{
				next = EditorGUILayout.PropertyField(sp);
			}
			if(!sp.NextVisible(next))
				break;
		}
		// Moves sp back to the first property of the serialized object.
		sp.Reset();
		// The deletion is applied after the walk, so at most one element goes per pass.
		if(deleteIndex != -1)
			copy.DeleteArrayElementAtIndex(deleteIndex);
		// An expanded array gets a trailing + beside a disabled copy of its last element, labelled
		// with the size; with 2 elements it shows element 1 labelled 2.
		if(copy.isExpanded && !arraySize.hasMultipleDifferentValues)
		{
			EditorGUILayout.BeginHorizontal();
			if(GUILayout.Button("+",GUILayout.Width(24)))
				copy.arraySize += 1;
			
			GUI.enabled = false;
			EditorGUILayout.PropertyField( copy.GetArrayElementAtIndex(copy.arraySize -1),new GUIContent(""+copy.arraySize));
			GUI.enabled = true;
			EditorGUILayout.EndHorizontal();
		}				
		
		EditorGUI.indentLevel = 0;
		EditorGUILayout.EndVertical();
		EditorGUIUtility.LookLikeControls(170,80);
	}
	/// <summary>
	/// Finds the four fields by serialized name, in the order OnInspectorGUI draws them.
	/// </summary>
	void RefreshVars()
	{
		properties[0] = so.FindProperty("audioClip");
		properties[1] = so.FindProperty("trigger");
		properties[2] = so.FindProperty("volume");
		properties[3] = so.FindProperty("pitch");
	}
	/// <summary>
	/// Writes the Vector2 back only after a change, so an untouched field is not marked modified.
	/// </summary>
	void Vector2Field(SerializedProperty sp)
	{
		EditorGUI.BeginProperty(GUILayoutUtility.GetLastRect(),new GUIContent(),sp);
		EditorGUI.BeginChangeCheck();
		Vector2 vec = EditorGUILayout.Vector2Field(sp.name,sp.vector2Value);
		if(EditorGUI.EndChangeCheck())
		{
			sp.vector2Value = vec;
		}
		EditorGUI.EndProperty();
	}
	/// <summary>
	/// Shows a quaternion property as euler degrees and writes all four components back only after
	/// an edit.
	/// </summary>
	void QuaternionField(SerializedProperty sp)
	{
		EditorGUI.BeginProperty(GUILayoutUtility.GetLastRect(),new GUIContent(),sp);
		EditorGUI.BeginChangeCheck();
		SerializedProperty x = sp.FindPropertyRelative("x");
		SerializedProperty y = sp.FindPropertyRelative("y");
		SerializedProperty z = sp.FindPropertyRelative("z");
		SerializedProperty w = sp.FindPropertyRelative("w");
		Quaternion q = new Quaternion(x.floatValue,y.floatValue,z.floatValue,w.floatValue);
		Vector3 eulerAngles = EditorGUILayout.Vector3Field(name,q.eulerAngles);
		if(EditorGUI.EndChangeCheck())
		{
			Quaternion eQ = Quaternion.Euler(eulerAngles);
			x.floatValue = eQ.x;
			y.floatValue = eQ.y;
			z.floatValue = eQ.z;
			w.floatValue = eQ.w;
		}
		EditorGUI.EndProperty();
	}
	/// <summary>
	/// Update has to come before the drawing and ApplyModifiedProperties after it, or edits would
	/// be drawn from or written to stale values.
	/// </summary>
	public override void OnInspectorGUI()
	{
		so.Update();
		RefreshVars();
		EditorGUIUtility.LookLikeControls(135,50);


			SerializedProperty sp = properties[0];
			if(sp != null)
			{
				name = "audioClip";
				PropertyField(sp,name);
			}		
			sp = properties[1];
			if(sp != null)
			{
				name = "trigger";
				PropertyField(sp,name);
			}		
			sp = properties[2];
			if(sp != null)
			{
				name = "volume";
				// volume and pitch use the plain field, so this inspector puts no range limit on
				// them.
				EditorGUILayout.PropertyField(sp);
			}		
			sp = properties[3];
			if(sp != null)
			{
				name = "pitch";
				EditorGUILayout.PropertyField(sp);
			}		
		GUILayout.Space(5);
		// Draws the credit row faded, the label at 40% alpha and the button at 70%, then sets full
		// color again.
		GUI.color = new Color(1,1,1,0.4f);
		GUILayout.BeginHorizontal();
		GUILayout.FlexibleSpace();
		GUILayout.Label("Created by");
		GUI.color = new Color(1,1,1,0.7f);
		if(GUILayout.Button("Inspector++",GUILayout.Width(85),GUILayout.Height(15)))
		{	
			Application.OpenURL("http://forum.unity3d.com/threads/136727-Inspector-Meh-to-WOW-inspectors");
		}
		GUILayout.EndHorizontal();
		GUI.color = new Color(1,1,1,1);
		so.ApplyModifiedProperties();
	}
}
