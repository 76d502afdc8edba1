/*
 * Draws a custom inspector for UIButtonPlayAnimation components that works across several selected
 * objects at once. On each GUI pass, OnInspectorGUI refreshes the serialized object and has
 * RefreshVars look up ten fields by name. It then draws each found field in its own row, which
 * starts with a small info icon. Hovering a row sets GUI.tooltip, and after all rows are laid out
 * that text is drawn as a floating help box near the mouse. Edits reach the components only
 * through the final ApplyModifiedProperties call, so that call must stay last.
 */
using System;
using UnityEngine;
using UnityEditor;
using System.Linq;

/// <summary>
/// CanEditMultipleObjects lets one inspector edit a multi-selection, which is why ArrayGUI checks
/// hasMultipleDifferentValues before offering resize buttons.
/// </summary>
[CustomEditor(typeof(UIButtonPlayAnimation))]
[CanEditMultipleObjects]
public class UIButtonPlayAnimationInspectorPlus : Editor
{
	/// <summary>
	/// Cached once in OnEnable and reused on every GUI pass; it wraps all selected targets
	/// together.
	/// </summary>
	SerializedObject so;
	/// <summary>
	/// Slots are filled by RefreshVars in a fixed order, and index 0 to 9 maps directly to the row
	/// drawn in OnInspectorGUI.
	/// </summary>
	SerializedProperty[] properties;
	/// <summary>
	/// Holds the property path of the row being drawn; PropertyField uses it as the subtree
	/// boundary, and QuaternionField uses it as its label.
	/// </summary>
	string name;
	/// <summary>
	/// Sets the length of properties; RefreshVars writes indices 0 through 9, so this must be at
	/// least 10.
	/// </summary>
	int count;
	/// <summary>
	/// Recomputed after every drawn row from the current mouse position and tooltip text; only the
	/// value left after the last row is used to place the tooltip.
	/// </summary>
	Rect tooltipRect;
	
	/// <summary>
	/// Runs when the inspector is enabled and allocates the slot array once; the slots themselves
	/// are refilled on every GUI pass.
	/// </summary>
	private void OnEnable ()
	{
		this.so = base.serializedObject;
		this.count = 10;
		this.properties = new SerializedProperty[this.count];
	}
	
	/// <summary>
	/// Reserves an 18-pixel-high bar with 3 pixels of padding above and below.
	/// </summary>
	private void ProgressBar(float value, string label)
	{
		GUILayout.Space(3f);
		Rect rect = GUILayoutUtility.GetRect(18f, 18f);
		EditorGUI.ProgressBar(rect, value, label);
		GUILayout.Space(3f);
	}
	
	/// <summary>
	/// A leaf property is drawn with a single call. A property with children is walked in place
	/// with NextVisible, so afterwards sp no longer points at the starting property.
	/// </summary>
	private void PropertyField(SerializedProperty sp, string name)
	{
		if (!sp.hasChildren)
		{
			EditorGUILayout.PropertyField(sp, new GUILayoutOption[0]);
			return;
		}
		// The "." suffix keeps the walk inside the subtree; with name "target", a sibling path
		// such as "targetX" fails both tests and ends the loop.
		while (sp.propertyPath == name || sp.propertyPath.StartsWith(name + "."))
		{
			// Indenting by depth makes nested children appear under their parent; top-level fields
			// have depth 0.
			EditorGUI.indentLevel = sp.depth;
			// The returned flag is true only for an expanded property, so NextVisible descends
			// only into children the user has opened.
			bool enterChildren = EditorGUILayout.PropertyField(sp, new GUILayoutOption[0]);
			if (!sp.NextVisible(enterChildren))
			{
				break;
			}
		}
	}
	
	/// <summary>
	/// Draws a boxed array editor by walking the array's visible children. The first child at depth
	/// 1 is the size field and gets a "+" button; each later depth-1 child is an element row with
	/// "-", "U" and "D" buttons. Label and field widths are set to 120 and 40 while drawing, then
	/// to 170 and 80 on exit.
	/// </summary>
	private void ArrayGUI(SerializedProperty sp, string name)
	{
		EditorGUIUtility.LookLikeControls(120f, 40f);
		GUILayout.Space(4f);
		EditorGUILayout.BeginVertical("box", new GUILayoutOption[0]);
		int index = 0;
		int deleteIndex = -1;
		// sp is advanced by the loop, so this copy keeps a handle on the array itself for
		// resizing, moving and deleting.
		SerializedProperty array = sp.Copy();
		SerializedProperty size = null;
		bool first = true;
		while (sp.propertyPath == name || sp.propertyPath.StartsWith(name + "."))
		{
			EditorGUI.indentLevel = sp.depth;
			bool enterChildren;
			// Depth 1 marks direct children of a top-level array; deeper fields inside an element
			// fall through to the plain branch.
			if (sp.depth == 1 && !first)
			{
				EditorGUILayout.BeginHorizontal(new GUILayoutOption[0]);
				if (GUILayout.Button("-", new GUILayoutOption[]
					{
						GUILayout.Width(24f)
					}))
				{
					// The deletion is only recorded here; removing the element now would shift the
					// elements the iterator is still walking.
					deleteIndex = index;
				}
				enterChildren = EditorGUILayout.PropertyField(sp, new GUILayoutOption[0]);
				// The Up button is greyed out on the first element; GUI.enabled stays in force for
				// the following controls until it is reset below.
				GUI.enabled = (index > 0);
				if (GUILayout.Button("U", new GUILayoutOption[]
					{
						GUILayout.Width(24f),
						GUILayout.Height(18f)
					}))
				{
					// MoveArrayElement(source, destination) pulls the element above into this
					// slot, swapping the two; at index 2, element 1 moves to 2 and the old element
					// 2 ends up at 1.
					array.MoveArrayElement(index - 1, index);
				}
				// The Down button is greyed out on the last element; with arraySize 3, it is
				// enabled only for indices 0 and 1.
				GUI.enabled = (index < array.arraySize - 1);
				if (GUILayout.Button("D", new GUILayoutOption[]
					{
						GUILayout.Width(24f),
						GUILayout.Height(18f)
					}))
				{
					// Pulls the element below into this slot, swapping the two.
					array.MoveArrayElement(index + 1, index);
				}
				// index counts only element rows, not the size field, so it matches array indices.
				index++;
				GUI.enabled = true;
				EditorGUILayout.EndHorizontal();
			}
			else if (sp.depth == 1)
			{
				first = false;
				// Kept after the loop for the multi-value check that guards the trailing "+" row.
				size = sp.Copy();
				EditorGUILayout.BeginHorizontal(new GUILayoutOption[0]);
				// When the selected objects have arrays of different lengths, the "+" button is
				// not drawn, because a single increment would not mean the same thing for each
				// object.
				if (!size.hasMultipleDifferentValues && GUILayout.Button("+", new GUILayoutOption[]
					{
						GUILayout.Width(24f)
					}))
				{
					// Grows the array by one slot at the end.
					array.arraySize++;
				}
				enterChildren = EditorGUILayout.PropertyField(sp, new GUILayoutOption[0]);
				EditorGUILayout.EndHorizontal();
			}
			else
			{
				enterChildren = EditorGUILayout.PropertyField(sp, new GUILayoutOption[0]);
			}
			// Returns false once no visible property is left, which ends the walk at the end of
			// the object.
			if (!sp.NextVisible(enterChildren))
			{
				break;
			}
		}
		// Moves sp back to the object's first property so the iterator is left in a known
		// position.
		sp.Reset();
		if (deleteIndex != -1)
		{
			// Deletes the recorded element only after the iteration has finished.
			array.DeleteArrayElementAtIndex(deleteIndex);
		}
		// When the array is expanded and all selected objects agree on its size, an extra row adds
		// a second "+" button and a read-only view of the last element.
		if (array.isExpanded && !size.hasMultipleDifferentValues)
		{
			EditorGUILayout.BeginHorizontal(new GUILayoutOption[0]);
			if (GUILayout.Button("+", new GUILayoutOption[]
				{
					GUILayout.Width(24f)
				}))
			{
				array.arraySize++;
			}
			GUI.enabled = false;
			// The label is the array size as text, so a three-element array shows its last element
			// under the label "3"; GUI.enabled being false makes the field read-only.
			EditorGUILayout.PropertyField(array.GetArrayElementAtIndex(array.arraySize - 1), new GUIContent(string.Empty + array.arraySize), new GUILayoutOption[0]);
			GUI.enabled = true;
			EditorGUILayout.EndHorizontal();
		}
		EditorGUI.indentLevel = 0;
		EditorGUILayout.EndVertical();
		// Sets the widths to fixed values rather than restoring whatever the caller had.
		EditorGUIUtility.LookLikeControls(170f, 80f);
	}
	
	/// <summary>
	/// FindProperty yields null for a name the object does not have, and OnInspectorGUI skips any
	/// null slot. The order here fixes both the slot index and the row order.
	/// </summary>
	void RefreshVars ()
	{
		this.properties[0] = so.FindProperty("target");
		this.properties[1] = so.FindProperty("clipName");
		this.properties[2] = so.FindProperty("trigger");
		this.properties[3] = so.FindProperty("playDirection");
		this.properties[4] = so.FindProperty("resetOnPlay");
		this.properties[5] = so.FindProperty("clearSelection");
		this.properties[6] = so.FindProperty("ifDisabledOnPlay");
		this.properties[7] = so.FindProperty("disableWhenFinished");
		this.properties[8] = so.FindProperty("eventReceiver");
		this.properties[9] = so.FindProperty("callWhenFinished");
	}
	
	private void Vector2Field(SerializedProperty sp)
	{
		// BeginProperty ties the field to sp so the editor can show override state and the
		// property context menu for it.
		EditorGUI.BeginProperty(GUILayoutUtility.GetLastRect(), new GUIContent(), sp);
		EditorGUI.BeginChangeCheck();
		Vector2 vector2Value = EditorGUILayout.Vector2Field(sp.name, sp.vector2Value, new GUILayoutOption[0]);
		// The value is written back only after a user edit, so an untouched field does not
		// overwrite differing values across a multi-selection.
		if (EditorGUI.EndChangeCheck())
		{
			sp.vector2Value = vector2Value;
		}
		EditorGUI.EndProperty();
	}
	
	/// <summary>
	/// Shows a quaternion as Euler angles and converts it back with Quaternion.Euler on edit; for
	/// example, identity (0,0,0,1) shows as (0,0,0), and entering (0,90,0) stores about
	/// (0,0.707,0,0.707).
	/// </summary>
	private void QuaternionField(SerializedProperty sp)
	{
		EditorGUI.BeginProperty(GUILayoutUtility.GetLastRect(), new GUIContent(), sp);
		EditorGUI.BeginChangeCheck();
		SerializedProperty x = sp.FindPropertyRelative("x");
		SerializedProperty y = sp.FindPropertyRelative("y");
		SerializedProperty z = sp.FindPropertyRelative("z");
		SerializedProperty w = sp.FindPropertyRelative("w");
		Quaternion quaternion = new Quaternion(x.floatValue, y.floatValue, z.floatValue, w.floatValue);
		Vector3 vector = EditorGUILayout.Vector3Field(this.name, quaternion.eulerAngles, new GUILayoutOption[0]);
		if (EditorGUI.EndChangeCheck())
		{
			Quaternion quaternion2 = Quaternion.Euler(vector);
			x.floatValue = quaternion2.x;
			y.floatValue = quaternion2.y;
			z.floatValue = quaternion2.z;
			w.floatValue = quaternion2.w;
		}
		EditorGUI.EndProperty();
	}
	
	public override void OnInspectorGUI ()
	{
		// Pulls the current target values into the serialized object before anything is drawn, so
		// the rows reflect changes made elsewhere, such as undo.
		this.so.Update();
		this.RefreshVars();
		// Sets label width to 135 and field width to 50 for the rows below.
		EditorGUIUtility.LookLikeControls(135f, 50f);
		GUILayout.BeginHorizontal(new GUILayoutOption[0]);
		GUIStyle style = new GUIStyle();
		style.fixedWidth = 22f;
		style.fixedHeight = 22f;
		// A 22×22 info box with no text, used as a row marker icon.
		EditorGUI.HelpBox(GUILayoutUtility.GetRect(new GUIContent(), style), string.Empty, MessageType.Info);
		SerializedProperty serializedProperty = this.properties[0];
		// A field the target does not have is skipped entirely; the row's EndHorizontal happens
		// only inside this block.
		if (serializedProperty != null)
		{
			// Must be set before PropertyField, which limits its walk to this path.
			this.name = "target";
			this.PropertyField(serializedProperty, this.name);
			GUILayout.EndHorizontal();
			Rect lastRect = GUILayoutUtility.GetLastRect();
			// An empty, invisible label laid over the row carries the tooltip text, so hovering
			// anywhere on the row sets GUI.tooltip.
			GUI.Label(lastRect, new GUIContent(string.Empty, "Target animation to activate."));
			GUIStyle gUIStyle = new GUIStyle();
			gUIStyle.fixedWidth = 250f;
			gUIStyle.wordWrap = true;
			// Measures the current tooltip as a single line in the default style.
			Vector2 vector = new GUIStyle().CalcSize(new GUIContent(GUI.tooltip));
			// Places the tooltip 4 pixels right of and 12 pixels below the cursor, 27 pixels wider
			// than the text and 1.7 times the line height.
			this.tooltipRect = new Rect(Event.current.mousePosition.x + 4f, Event.current.mousePosition.y + 12f, 27f + vector.x, vector.y * 1.7f);
			// Halves the width and doubles the height until the width is at most 250, keeping the
			// area constant; for example, 600 becomes 300 and then 150, with the height multiplied
			// by 4.
			while (this.tooltipRect.width > 250f)
			{
				this.tooltipRect.width /= 2f;
				this.tooltipRect.height *= 2f;
			}
		}
		GUILayout.BeginHorizontal(new GUILayoutOption[0]);
		GUIStyle style2 = new GUIStyle();
		style2.fixedWidth = 22f;
		style2.fixedHeight = 22f;
		EditorGUI.HelpBox(GUILayoutUtility.GetRect(new GUIContent(), style2), string.Empty, MessageType.Info);
		// The remaining rows repeat the same icon, field, tooltip and size pattern for slots 1 to
		// 9.
		serializedProperty = this.properties[1];
		if (serializedProperty != null)
		{
			this.name = "clipName";
			this.PropertyField(serializedProperty, this.name);
			GUILayout.EndHorizontal();
			Rect lastRect2 = GUILayoutUtility.GetLastRect();
			GUI.Label(lastRect2, new GUIContent(string.Empty, "Optional clip name, if the animation has more than one clip."));
			GUIStyle gUIStyle2 = new GUIStyle();
			gUIStyle2.fixedWidth = 250f;
			gUIStyle2.wordWrap = true;
			Vector2 vector2 = new GUIStyle().CalcSize(new GUIContent(GUI.tooltip));
			this.tooltipRect = new Rect(Event.current.mousePosition.x + 4f, Event.current.mousePosition.y + 12f, 27f + vector2.x, vector2.y * 1.7f);
			while (this.tooltipRect.width > 250f)
			{
				this.tooltipRect.width /= 2f;
				this.tooltipRect.height *= 2f;
			}
		}
		GUILayout.BeginHorizontal(new GUILayoutOption[0]);
		GUIStyle style3 = new GUIStyle();
		style3.fixedWidth = 22f;
		style3.fixedHeight = 22f;
		EditorGUI.HelpBox(GUILayoutUtility.GetRect(new GUIContent(), style3), string.Empty, MessageType.Info);
		serializedProperty = this.properties[2];
		if (serializedProperty != null)
		{
			this.name = "trigger";
			this.PropertyField(serializedProperty, this.name);
			GUILayout.EndHorizontal();
			Rect lastRect3 = GUILayoutUtility.GetLastRect();
			GUI.Label(lastRect3, new GUIContent(string.Empty, "Which event will trigger the animation."));
			GUIStyle gUIStyle3 = new GUIStyle();
			gUIStyle3.fixedWidth = 250f;
			gUIStyle3.wordWrap = true;
			Vector2 vector3 = new GUIStyle().CalcSize(new GUIContent(GUI.tooltip));
			this.tooltipRect = new Rect(Event.current.mousePosition.x + 4f, Event.current.mousePosition.y + 12f, 27f + vector3.x, vector3.y * 1.7f);
			while (this.tooltipRect.width > 250f)
			{
				this.tooltipRect.width /= 2f;
				this.tooltipRect.height *= 2f;
			}
		}
		GUILayout.BeginHorizontal(new GUILayoutOption[0]);
		GUIStyle style4 = new GUIStyle();
		style4.fixedWidth = 22f;
		style4.fixedHeight = 22f;
		EditorGUI.HelpBox(GUILayoutUtility.GetRect(new GUIContent(), style4), string.Empty, MessageType.Info);
		serializedProperty = this.properties[3];
		if (serializedProperty != null)
		{
			this.name = "playDirection";
			this.PropertyField(serializedProperty, this.name);
			GUILayout.EndHorizontal();
			Rect lastRect4 = GUILayoutUtility.GetLastRect();
			GUI.Label(lastRect4, new GUIContent(string.Empty, "Which direction to animate in."));
			GUIStyle gUIStyle4 = new GUIStyle();
			gUIStyle4.fixedWidth = 250f;
			gUIStyle4.wordWrap = true;
			Vector2 vector4 = new GUIStyle().CalcSize(new GUIContent(GUI.tooltip));
			this.tooltipRect = new Rect(Event.current.mousePosition.x + 4f, Event.current.mousePosition.y + 12f, 27f + vector4.x, vector4.y * 1.7f);
			while (this.tooltipRect.width > 250f)
			{
				this.tooltipRect.width /= 2f;
				this.tooltipRect.height *= 2f;
			}
		}
		GUILayout.BeginHorizontal(new GUILayoutOption[0]);
		GUIStyle style5 = new GUIStyle();
		style5.fixedWidth = 22f;
		style5.fixedHeight = 22f;
		EditorGUI.HelpBox(GUILayoutUtility.GetRect(new GUIContent(), style5), string.Empty, MessageType.Info);
		serializedProperty = this.properties[4];
		if (serializedProperty != null)
		{
			this.name = "resetOnPlay";
			this.PropertyField(serializedProperty, this.name);
			GUILayout.EndHorizontal();
			Rect lastRect5 = GUILayoutUtility.GetLastRect();
			GUI.Label(lastRect5, new GUIContent(string.Empty, "Whether the animation's position will be reset on play or will continue from where it left off."));
			GUIStyle gUIStyle5 = new GUIStyle();
			gUIStyle5.fixedWidth = 250f;
			gUIStyle5.wordWrap = true;
			Vector2 vector5 = new GUIStyle().CalcSize(new GUIContent(GUI.tooltip));
			this.tooltipRect = new Rect(Event.current.mousePosition.x + 4f, Event.current.mousePosition.y + 12f, 27f + vector5.x, vector5.y * 1.7f);
			while (this.tooltipRect.width > 250f)
			{
				this.tooltipRect.width /= 2f;
				this.tooltipRect.height *= 2f;
			}
		}
		GUILayout.BeginHorizontal(new GUILayoutOption[0]);
		GUIStyle style6 = new GUIStyle();
		style6.fixedWidth = 22f;
		style6.fixedHeight = 22f;
		EditorGUI.HelpBox(GUILayoutUtility.GetRect(new GUIContent(), style6), string.Empty, MessageType.Info);
		serializedProperty = this.properties[5];
		if (serializedProperty != null)
		{
			this.name = "clearSelection";
			this.PropertyField(serializedProperty, this.name);
			GUILayout.EndHorizontal();
			Rect lastRect6 = GUILayoutUtility.GetLastRect();
			GUI.Label(lastRect6, new GUIContent(string.Empty, "Whether the selected object (this button) will be cleared when the animation gets activated."));
			GUIStyle gUIStyle6 = new GUIStyle();
			gUIStyle6.fixedWidth = 250f;
			gUIStyle6.wordWrap = true;
			Vector2 vector6 = new GUIStyle().CalcSize(new GUIContent(GUI.tooltip));
			this.tooltipRect = new Rect(Event.current.mousePosition.x + 4f, Event.current.mousePosition.y + 12f, 27f + vector6.x, vector6.y * 1.7f);
			while (this.tooltipRect.width > 250f)
			{
				this.tooltipRect.width /= 2f;
				this.tooltipRect.height *= 2f;
			}
		}
		GUILayout.BeginHorizontal(new GUILayoutOption[0]);
		GUIStyle style7 = new GUIStyle();
		style7.fixedWidth = 22f;
		style7.fixedHeight = 22f;
		EditorGUI.HelpBox(GUILayoutUtility.GetRect(new GUIContent(), style7), string.Empty, MessageType.Info);
		serializedProperty = this.properties[6];
		if (serializedProperty != null)
		{
			this.name = "ifDisabledOnPlay";
			this.PropertyField(serializedProperty, this.name);
			GUILayout.EndHorizontal();
			Rect lastRect7 = GUILayoutUtility.GetLastRect();
			GUI.Label(lastRect7, new GUIContent(string.Empty, "What to do if the target game object is currently disabled."));
			GUIStyle gUIStyle7 = new GUIStyle();
			gUIStyle7.fixedWidth = 250f;
			gUIStyle7.wordWrap = true;
			Vector2 vector7 = new GUIStyle().CalcSize(new GUIContent(GUI.tooltip));
			this.tooltipRect = new Rect(Event.current.mousePosition.x + 4f, Event.current.mousePosition.y + 12f, 27f + vector7.x, vector7.y * 1.7f);
			while (this.tooltipRect.width > 250f)
			{
				this.tooltipRect.width /= 2f;
				this.tooltipRect.height *= 2f;
			}
		}
		GUILayout.BeginHorizontal(new GUILayoutOption[0]);
		GUIStyle style8 = new GUIStyle();
		style8.fixedWidth = 22f;
		style8.fixedHeight = 22f;
		EditorGUI.HelpBox(GUILayoutUtility.GetRect(new GUIContent(), style8), string.Empty, MessageType.Info);
		serializedProperty = this.properties[7];
		if (serializedProperty != null)
		{
			this.name = "disableWhenFinished";
			this.PropertyField(serializedProperty, this.name);
			GUILayout.EndHorizontal();
			Rect lastRect8 = GUILayoutUtility.GetLastRect();
			GUI.Label(lastRect8, new GUIContent(string.Empty, "What to do with the target when the animation finishes."));
			GUIStyle gUIStyle8 = new GUIStyle();
			gUIStyle8.fixedWidth = 250f;
			gUIStyle8.wordWrap = true;
			Vector2 vector8 = new GUIStyle().CalcSize(new GUIContent(GUI.tooltip));
			this.tooltipRect = new Rect(Event.current.mousePosition.x + 4f, Event.current.mousePosition.y + 12f, 27f + vector8.x, vector8.y * 1.7f);
			while (this.tooltipRect.width > 250f)
			{
				this.tooltipRect.width /= 2f;
				this.tooltipRect.height *= 2f;
			}
		}
		GUILayout.BeginHorizontal(new GUILayoutOption[0]);
		GUIStyle style9 = new GUIStyle();
		style9.fixedWidth = 22f;
		style9.fixedHeight = 22f;
		EditorGUI.HelpBox(GUILayoutUtility.GetRect(new GUIContent(), style9), string.Empty, MessageType.Info);
		serializedProperty = this.properties[8];
		if (serializedProperty != null)
		{
			this.name = "eventReceiver";
			this.PropertyField(serializedProperty, this.name);
			GUILayout.EndHorizontal();
			Rect lastRect9 = GUILayoutUtility.GetLastRect();
			GUI.Label(lastRect9, new GUIContent(string.Empty, "Event receiver to trigger the callback on when the animation finishes."));
			GUIStyle gUIStyle9 = new GUIStyle();
			gUIStyle9.fixedWidth = 250f;
			gUIStyle9.wordWrap = true;
			Vector2 vector9 = new GUIStyle().CalcSize(new GUIContent(GUI.tooltip));
			this.tooltipRect = new Rect(Event.current.mousePosition.x + 4f, Event.current.mousePosition.y + 12f, 27f + vector9.x, vector9.y * 1.7f);
			while (this.tooltipRect.width > 250f)
			{
				this.tooltipRect.width /= 2f;
				this.tooltipRect.height *= 2f;
			}
		}
		GUILayout.BeginHorizontal(new GUILayoutOption[0]);
		GUIStyle style10 = new GUIStyle();
		style10.fixedWidth = 22f;
		style10.fixedHeight = 22f;
		EditorGUI.HelpBox(GUILayoutUtility.GetRect(new GUIContent(), style10), string.Empty, MessageType.Info);
		serializedProperty = this.properties[9];
		if (serializedProperty != null)
		{
			this.name = "callWhenFinished";
			this.PropertyField(serializedProperty, this.name);
			GUILayout.EndHorizontal();
			Rect lastRect10 = GUILayoutUtility.GetLastRect();
			GUI.Label(lastRect10, new GUIContent(string.Empty, "Function to call on the event receiver when the animation finishes."));
			GUIStyle gUIStyle10 = new GUIStyle();
			gUIStyle10.fixedWidth = 250f;
			gUIStyle10.wordWrap = true;
			Vector2 vector10 = new GUIStyle().CalcSize(new GUIContent(GUI.tooltip));
			this.tooltipRect = new Rect(Event.current.mousePosition.x + 4f, Event.current.mousePosition.y + 12f, 27f + vector10.x, vector10.y * 1.7f);
			while (this.tooltipRect.width > 250f)
			{
				this.tooltipRect.width /= 2f;
				this.tooltipRect.height *= 2f;
			}
		}
		// Drawn after every row so it sits on top of them; the Box gives the help box an opaque
		// backing, and Repaint keeps the box following the mouse.
		if (!string.IsNullOrEmpty(GUI.tooltip))
		{
			GUI.Box(this.tooltipRect, new GUIContent());
			EditorGUI.HelpBox(this.tooltipRect, GUI.tooltip, MessageType.Info);
			base.Repaint();
		}
		// Cleared so the next pass shows a tooltip only if a row is hovered again.
		GUI.tooltip = string.Empty;
		GUILayout.Space(5f);
		GUI.color = new Color(1f, 1f, 1f, 0.4f);
		GUILayout.BeginHorizontal(new GUILayoutOption[0]);
		GUILayout.FlexibleSpace();
		GUILayout.Label("Created by", new GUILayoutOption[0]);
		GUI.color = new Color(1f, 1f, 1f, 0.7f);
		if (GUILayout.Button("Inspector++", new GUILayoutOption[]
			{
				GUILayout.Width(85f),
				GUILayout.Height(15f)
			}))
		{
			// Opens the credit page in the system's default browser.
			Application.OpenURL("http://forum.unity3d.com/threads/136727-Inspector-Meh-to-WOW-inspectors");
		}
		GUILayout.EndHorizontal();
		GUI.color = new Color(1f, 1f, 1f, 1f);
		// Writes every edit made during this pass back to all selected targets; anything changed
		// after this call would not be stored.
		this.so.ApplyModifiedProperties();
	}
}
