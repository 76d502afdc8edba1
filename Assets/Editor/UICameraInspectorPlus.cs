/*
 * Draws a custom inspector for UICamera from seventeen serialized settings. The first fourteen
 * rows each pair an info icon with a hover tooltip, and the last three keys are drawn plainly.
 * OnEnable caches the serialized object and sizes the property array. Each OnInspectorGUI pass
 * then runs in order: Update, RefreshVars, the rows, the floating tooltip, and
 * ApplyModifiedProperties. The rows share the name and tooltipRect fields. PropertyField advances
 * each stored property as it draws it, so the properties are fetched again on every pass.
 */
using UnityEditor;
using UnityEngine;

/// <summary>
/// With CanEditMultipleObjects, serializedObject spans every selected UICamera, so an edit applies
/// to all of them and differing values show as mixed.
/// </summary>
[CustomEditor(typeof(UICamera)), CanEditMultipleObjects]
public class UICameraInspectorPlus : Editor
{
	/// <summary>
	/// Cached in OnEnable; every FindProperty lookup and the Update/ApplyModifiedProperties pair in
	/// OnInspectorGUI go through this one object.
	/// </summary>
	private SerializedObject so;
	/// <summary>
	/// Slot i holds the property for row i and is refilled by RefreshVars each pass; a slot is null
	/// when no serialized field of that name exists, and that row then draws only its icon.
	/// </summary>
	private SerializedProperty[] properties;

	/// <summary>
	/// Popup label.
	/// </summary>

	string name;
	/// <summary>
	/// Must be at least 17, because RefreshVars writes indices 0 through 16 into the array sized
	/// from it.
	/// </summary>
	int count;
	/// <summary>
	/// Floating tooltip rectangle, recomputed after each row from the mouse position and the
	/// current GUI.tooltip, and read once after all rows are drawn.
	/// </summary>
	Rect tooltipRect;

	/// <summary>
	/// Set reference to the serialized object.
	/// </summary>

	void OnEnable ()
	{
		so = serializedObject;

		// The array is sized only here, so adding a lookup in RefreshVars also requires raising
		// this count.
		count = 17;
		properties = new SerializedProperty[count];
	}

	/// <summary>
	/// Added progress bar functionality.
	/// </summary>

	void ProgressBar (float value, string label)
	{
		// Space to unclip the layout
		GUILayout.Space(3);

		// Draw the progress bar
		Rect rect = GUILayoutUtility.GetRect(18f, 18f);
		// The value is the fill fraction, so 0.5 fills half the 18-pixel-high bar.
		EditorGUI.ProgressBar(rect, value, label);

		// Space to unclip the layout
		GUILayout.Space(3);
	}

	/// <summary>
	/// Draws a property along with its visible children.
	/// </summary>

	void PropertyField (SerializedProperty sp, string name)
	{
		// A leaf property draws in one call; a compound one is walked as an iterator through its
		// visible children.
		if (sp.hasChildren)
		{
			// The walk stops at the first property outside this subtree. The dot in the prefix
			// test means name "useMouse" matches "useMouse" and "useMouse.x" but not a sibling
			// "useMouseX".
			while (sp.propertyPath == name || sp.propertyPath.StartsWith(name + "."))
			{
				// Depth drives the indent, so nested children appear stepped in under their
				// parent.
				EditorGUI.indentLevel = sp.depth;
				bool childrenAreExpanded = EditorGUILayout.PropertyField(sp);
				// NextVisible enters children only when the foldout came back expanded, and it
				// returns false at the end of the object. sp is moved in place, so the caller's
				// stored property no longer points at its start.
				if (!sp.NextVisible(childrenAreExpanded)) break;
			}
		}
		else
		{
			EditorGUILayout.PropertyField(sp);
		}
	}

	/// <summary>
	/// Custom array GUI with add, remove and reorder buttons.
	/// </summary>

	void ArrayGUI (SerializedProperty sp, string name)
	{
		// Sets label and field widths for the box; the end of the method resets them to 170 and
		// 80.
		EditorGUIUtility.LookLikeControls(120f, 40f);
		GUILayout.Space(4);
		EditorGUILayout.BeginVertical("box");

		// arrayIndex counts elements drawn so far; deleteIndex stays -1 unless a "-" button was
		// pressed.
		int arrayIndex = 0;
		int deleteIndex = -1;
		// This copy stays on the array root while sp walks forward, so size changes, moves and
		// deletes go through it.
		SerializedProperty array = sp.Copy();
		SerializedProperty arraySize = null;
		// The first depth-1 child of an array is its size entry, handled by the else-if branch;
		// later depth-1 children are elements.
		bool first = true;

		while (sp.propertyPath == name || sp.propertyPath.StartsWith(name + "."))
		{
			EditorGUI.indentLevel = sp.depth;
			bool childrenAreExpanded;

			// Depth 1 assumes the array is a top-level field at depth 0, so its size and elements
			// sit one level down.
			if (sp.depth == 1 && !first)
			{
				// Horizontal space
				EditorGUILayout.BeginHorizontal();

				if (GUILayout.Button("-", GUILayout.Width(24f)))
				{
					// The deletion is only recorded here and applied after the loop, so the
					// elements stay unchanged while the walk is still stepping through them.
					deleteIndex = arrayIndex;
				}

				// Array Element
				childrenAreExpanded = EditorGUILayout.PropertyField(sp);

				// Up is disabled on the first element. MoveArrayElement(arrayIndex - 1,
				// arrayIndex) moves the element above into this slot, so at index 2 this element
				// ends up at index 1.
				GUI.enabled = (arrayIndex > 0);
				if (GUILayout.Button("U", GUILayout.Width(24f), GUILayout.Height(18))) array.MoveArrayElement(arrayIndex - 1, arrayIndex);

				// Down is disabled on the last element: with size 3, index 2 greys out. Moving
				// element arrayIndex + 1 into this slot sends this element one place down.
				GUI.enabled = (arrayIndex < (array.arraySize - 1));
				if (GUILayout.Button("D", GUILayout.Width(24f), GUILayout.Height(18))) array.MoveArrayElement(arrayIndex + 1, arrayIndex);

				++arrayIndex;
				// Re-enables the GUI so the controls that follow are not greyed out.
				GUI.enabled = true;
				EditorGUILayout.EndHorizontal();
			}
			else if (sp.depth == 1)
			{
				first = false;

				// Kept so the bottom row can check whether the selected objects disagree on the
				// size.
				arraySize = sp.Copy();
				EditorGUILayout.BeginHorizontal();

				// When the selected objects have different sizes, the short-circuit skips drawing
				// "+", since a single increment has no one size to grow from.
				if (!arraySize.hasMultipleDifferentValues && GUILayout.Button("+", GUILayout.Width(24f)))
				{
					array.arraySize++;
				}

				// Array Length
				childrenAreExpanded = EditorGUILayout.PropertyField(sp);

				EditorGUILayout.EndHorizontal();
			}
			else
			{
				childrenAreExpanded = EditorGUILayout.PropertyField(sp);
			}

			// Passing the expanded flag skips the children of collapsed elements.
			if (!sp.NextVisible(childrenAreExpanded))
			{
				// End of children
				break;
			}
		}

		// Rewinds the sp iterator after the walk has moved it past the array.
		sp.Reset();

		if (deleteIndex != -1)
			array.DeleteArrayElementAtIndex(deleteIndex);

		// The bottom "+" row appears only while the array is expanded and every selected object
		// has the same size.
		if (array.isExpanded && !arraySize.hasMultipleDifferentValues)
		{
			EditorGUILayout.BeginHorizontal();

			if (GUILayout.Button("+", GUILayout.Width(24f)))
			{
				array.arraySize++;
			}

			GUI.enabled = false;
			// Shows the last element read-only, labelled with the size: with size 3, element 2 is
			// shown under the label "3".
			EditorGUILayout.PropertyField(array.GetArrayElementAtIndex(array.arraySize - 1), new GUIContent("" + array.arraySize));
			GUI.enabled = true;

			EditorGUILayout.EndHorizontal();
		}

		// Restores indent and widths so the controls drawn after the box are not affected.
		EditorGUI.indentLevel = 0;
		EditorGUILayout.EndVertical();
		EditorGUIUtility.LookLikeControls(170f, 80f);
	}

	/// <summary>
	/// Pull serialized values into the unique variables used by the GUI.
	/// </summary>

	void RefreshVars ()
	{
		// Called on every pass because PropertyField advances these properties, and reusing them
		// would start the next pass partway through. Each string must match a UICamera serialized
		// field exactly, or the slot is null and that row is drawn without a field.
		properties[0] = so.FindProperty("useMouse");
		properties[1] = so.FindProperty("useTouch");
		properties[2] = so.FindProperty("useKeyboard");
		properties[3] = so.FindProperty("useController");
		properties[4] = so.FindProperty("eventReceiverMask");
		properties[5] = so.FindProperty("tooltipDelay");
		properties[6] = so.FindProperty("stickyTooltip");
		properties[7] = so.FindProperty("mouseClickThreshold");
		properties[8] = so.FindProperty("touchClickThreshold");
		properties[9] = so.FindProperty("rangeDistance");
		properties[10] = so.FindProperty("scrollAxisName");
		properties[11] = so.FindProperty("verticalAxisName");
		properties[12] = so.FindProperty("horizontalAxisName");
		properties[13] = so.FindProperty("submitKey0");
		properties[14] = so.FindProperty("submitKey1");
		properties[15] = so.FindProperty("cancelKey0");
		properties[16] = so.FindProperty("cancelKey1");
	}

	/// <summary>
	/// Custom Vector2 editing.
	/// </summary>

	void Vector2Field (SerializedProperty sp)
	{
		// BeginProperty/EndProperty wrap the field so multi-value and override display apply to
		// it; the rect used is the last layout rect.
		EditorGUI.BeginProperty(GUILayoutUtility.GetLastRect(), new GUIContent(), sp);
		EditorGUI.BeginChangeCheck();

		Vector2 val = EditorGUILayout.Vector2Field(sp.name, sp.vector2Value);
		
		// Writes back only on an edit, so differing values across selected objects are not
		// overwritten by the one on display.
		if (EditorGUI.EndChangeCheck())
			sp.vector2Value = val;

		EditorGUI.EndProperty();
	}

	/// <summary>
	/// Custom Quaternion editing.
	/// </summary>

	void QuaternionField (SerializedProperty sp)
	{
		EditorGUI.BeginProperty(GUILayoutUtility.GetLastRect(), new GUIContent(), sp);
		EditorGUI.BeginChangeCheck();

		SerializedProperty sx = sp.FindPropertyRelative("x");
		SerializedProperty sy = sp.FindPropertyRelative("y");
		SerializedProperty sz = sp.FindPropertyRelative("z");
		SerializedProperty sw = sp.FindPropertyRelative("w");

		// Rebuilds the rotation from its four stored components so it can be shown as Euler angles
		// in degrees.
		Quaternion rot = new Quaternion(sx.floatValue, sy.floatValue, sz.floatValue, sw.floatValue);
		Vector3 val = EditorGUILayout.Vector3Field(name, rot.eulerAngles);
			
		// Converts back only on an edit. The Euler round trip can yield a different but equivalent
		// quaternion (q versus -q), so writing unconditionally would rewrite stored data on every
		// pass.
		if (EditorGUI.EndChangeCheck())
		{
			Quaternion after = Quaternion.Euler(val);
			sx.floatValue = after.x;
			sy.floatValue = after.y;
			sz.floatValue = after.z;
			sw.floatValue = after.w;
		}
		EditorGUI.EndProperty();
	}

	/// <summary>
	/// Custom Inspector GUI allows for added functionality.
	/// </summary>

	public override void OnInspectorGUI ()
	{
		// Pulls current object values before drawing; the matching ApplyModifiedProperties at the
		// end writes edits back.
		so.Update();
		RefreshVars();

		// Sets label width 135 and field width 50 for this inspector's rows.
		EditorGUIUtility.LookLikeControls(135f, 50f);

		SerializedProperty sp;

		// --------------------
		// Default Event System
		// --------------------

		GUILayout.BeginHorizontal();
		{
			// The 22x22 style only sizes the rect that GetRect reserves; the HelpBox with empty
			// text then draws just the info icon there.
			var icon = new GUIStyle{fixedWidth = 22, fixedHeight = 22};
			EditorGUI.HelpBox(GUILayoutUtility.GetRect(new GUIContent(), icon), string.Empty, MessageType.Info);
			
			sp = properties[0];

			// When the field is missing, the else branch still closes the horizontal group so
			// every Begin has its End.
			if (sp != null)
			{
				name = "useMouse";
				PropertyField(sp, name);

				// The row is closed before GetLastRect, so the rect spans the whole row. The empty
				// label on it carries the tooltip, so hovering anywhere on the row sets
				// GUI.tooltip.
				GUILayout.EndHorizontal();
				Rect rect = GUILayoutUtility.GetLastRect();
				GUI.Label(rect, new GUIContent(string.Empty, "Whether the mouse input is used."));

				GUIStyle style = new GUIStyle ();
				style.fixedWidth = 250;
				style.wordWrap = true;

				// Measures the tooltip text as one unwrapped line, which sets the starting width
				// below.
				Vector2 size = new GUIStyle().CalcSize(new GUIContent( GUI.tooltip ));
						
				// Places the box 4 pixels right of and 12 below the cursor, with 27 pixels of
				// extra width and 1.7 times the line height.
				tooltipRect = new Rect (Event.current.mousePosition.x + 4f, Event.current.mousePosition.y + 12f, 27f + size.x, size.y * 1.7f);
				// Each pass halves the width and doubles the height, keeping the area, until the
				// width is at most 250. For text measuring 500x15, 527x25.5 becomes 263.5x51, then
				// 131.75x102.
				while (tooltipRect.width > 250)
				{
					tooltipRect.width /= 2;
					tooltipRect.height *= 2;
				}
			}
			else GUILayout.EndHorizontal();
		}

		GUILayout.BeginHorizontal();
		{
			var icon = new GUIStyle{fixedWidth = 22, fixedHeight = 22};
			EditorGUI.HelpBox(GUILayoutUtility.GetRect(new GUIContent(), icon), string.Empty, MessageType.Info);
			
			sp = properties[1];

			if (sp != null)
			{
				name = "useTouch";
				PropertyField(sp, name);

				GUILayout.EndHorizontal();
				Rect rect = GUILayoutUtility.GetLastRect();
				GUI.Label(rect, new GUIContent(string.Empty, "Whether the touch-based input is used."));

				GUIStyle style = new GUIStyle ();
				style.fixedWidth = 250;
				style.wordWrap = true;

				Vector2 size = new GUIStyle().CalcSize(new GUIContent( GUI.tooltip ));
						
				tooltipRect = new Rect (Event.current.mousePosition.x + 4f, Event.current.mousePosition.y + 12f, 27f + size.x, size.y * 1.7f);
				while (tooltipRect.width > 250)
				{
					tooltipRect.width /= 2;
					tooltipRect.height *= 2;
				}
			}
			else GUILayout.EndHorizontal();
		}

		GUILayout.BeginHorizontal();
		{
			var icon = new GUIStyle{fixedWidth = 22, fixedHeight = 22};
			EditorGUI.HelpBox(GUILayoutUtility.GetRect(new GUIContent(), icon), string.Empty, MessageType.Info);
			
			sp = properties[2];

			if (sp != null)
			{
				name = "useKeyboard";
				PropertyField(sp, name);

				GUILayout.EndHorizontal();
				Rect rect = GUILayoutUtility.GetLastRect();
				GUI.Label(rect, new GUIContent(string.Empty, "Whether the keyboard events will be processed."));

				GUIStyle style = new GUIStyle ();
				style.fixedWidth = 250;
				style.wordWrap = true;

				Vector2 size = new GUIStyle().CalcSize(new GUIContent( GUI.tooltip ));
						
				tooltipRect = new Rect (Event.current.mousePosition.x + 4f, Event.current.mousePosition.y + 12f, 27f + size.x, size.y * 1.7f);
				while (tooltipRect.width > 250)
				{
					tooltipRect.width /= 2;
					tooltipRect.height *= 2;
				}
			}
			else GUILayout.EndHorizontal();
		}

		GUILayout.BeginHorizontal();
		{
			var icon = new GUIStyle{fixedWidth = 22, fixedHeight = 22};
			EditorGUI.HelpBox(GUILayoutUtility.GetRect(new GUIContent(), icon), string.Empty, MessageType.Info);
			
			sp = properties[3];

			if (sp != null)
			{
				name = "useController";
				PropertyField(sp, name);

				GUILayout.EndHorizontal();
				Rect rect = GUILayoutUtility.GetLastRect();
				GUI.Label(rect, new GUIContent(string.Empty, "Whether the joystick and controller events will be processed."));

				GUIStyle style = new GUIStyle ();
				style.fixedWidth = 250;
				style.wordWrap = true;

				Vector2 size = new GUIStyle().CalcSize(new GUIContent( GUI.tooltip ));
						
				tooltipRect = new Rect (Event.current.mousePosition.x + 4f, Event.current.mousePosition.y + 12f, 27f + size.x, size.y * 1.7f);
				while (tooltipRect.width > 250)
				{
					tooltipRect.width /= 2;
					tooltipRect.height *= 2;
				}
			}
			else GUILayout.EndHorizontal();
		}

		GUILayout.BeginHorizontal();
		{
			var icon = new GUIStyle{fixedWidth = 22, fixedHeight = 22};
			EditorGUI.HelpBox(GUILayoutUtility.GetRect(new GUIContent(), icon), string.Empty, MessageType.Info);
			
			sp = properties[4];

			if (sp != null)
			{
				name = "eventReceiverMask";
				PropertyField(sp, name);

				GUILayout.EndHorizontal();
				Rect rect = GUILayoutUtility.GetLastRect();
				GUI.Label(rect, new GUIContent(string.Empty, "Which layers will receive events."));

				GUIStyle style = new GUIStyle ();
				style.fixedWidth = 250;
				style.wordWrap = true;

				Vector2 size = new GUIStyle().CalcSize(new GUIContent( GUI.tooltip ));
						
				tooltipRect = new Rect (Event.current.mousePosition.x + 4f, Event.current.mousePosition.y + 12f, 27f + size.x, size.y * 1.7f);
				while (tooltipRect.width > 250)
				{
					tooltipRect.width /= 2;
					tooltipRect.height *= 2;
				}
			}
			else GUILayout.EndHorizontal();
		}

		GUILayout.BeginHorizontal();
		{
			var icon = new GUIStyle{fixedWidth = 22, fixedHeight = 22};
			EditorGUI.HelpBox(GUILayoutUtility.GetRect(new GUIContent(), icon), string.Empty, MessageType.Info);
			
			sp = properties[5];

			if (sp != null)
			{
				name = "tooltipDelay";
				// The slider spans 0 to 4 for tooltipDelay.
				EditorGUILayout.Slider(sp, 0.0f, 4f);

				GUILayout.EndHorizontal();
				Rect rect = GUILayoutUtility.GetLastRect();
				GUI.Label(rect, new GUIContent(string.Empty, "How long of a delay to expect before showing the tooltip."));

				GUIStyle style = new GUIStyle ();
				style.fixedWidth = 250;
				style.wordWrap = true;

				Vector2 size = new GUIStyle().CalcSize(new GUIContent( GUI.tooltip ));
						
				tooltipRect = new Rect (Event.current.mousePosition.x + 4f, Event.current.mousePosition.y + 12f, 27f + size.x, size.y * 1.7f);
				while (tooltipRect.width > 250)
				{
					tooltipRect.width /= 2;
					tooltipRect.height *= 2;
				}
			}
			else GUILayout.EndHorizontal();
		}

		GUILayout.BeginHorizontal();
		{
			var icon = new GUIStyle{fixedWidth = 22, fixedHeight = 22};
			EditorGUI.HelpBox(GUILayoutUtility.GetRect(new GUIContent(), icon), string.Empty, MessageType.Info);
			
			sp = properties[6];

			if (sp != null)
			{
				name = "stickyTooltip";
				PropertyField(sp, name);

				GUILayout.EndHorizontal();
				Rect rect = GUILayoutUtility.GetLastRect();
				GUI.Label(rect, new GUIContent(string.Empty, "Whether the tooltip will disappear as soon as the mouse moves (false) or only if the mouse moves outside of the widget's area (true)."));

				GUIStyle style = new GUIStyle ();
				style.fixedWidth = 250;
				style.wordWrap = true;

				Vector2 size = new GUIStyle().CalcSize(new GUIContent( GUI.tooltip ));
						
				tooltipRect = new Rect (Event.current.mousePosition.x + 4f, Event.current.mousePosition.y + 12f, 27f + size.x, size.y * 1.7f);
				while (tooltipRect.width > 250)
				{
					tooltipRect.width /= 2;
					tooltipRect.height *= 2;
				}
			}
			else GUILayout.EndHorizontal();
		}

		GUILayout.BeginHorizontal();
		{
			var icon = new GUIStyle{fixedWidth = 22, fixedHeight = 22};
			EditorGUI.HelpBox(GUILayoutUtility.GetRect(new GUIContent(), icon), string.Empty, MessageType.Info);
			
			sp = properties[7];

			if (sp != null)
			{
				name = "mouseClickThreshold";
				// Drawn directly rather than through PropertyField, so the stored property is not
				// advanced and no child walk happens.
				EditorGUILayout.PropertyField(sp);

				GUILayout.EndHorizontal();
				Rect rect = GUILayoutUtility.GetLastRect();
				GUI.Label(rect, new GUIContent(string.Empty, "How far the mouse is allowed to move in pixels before it's no longer considered for click events, if the click notification is based on delta."));

				GUIStyle style = new GUIStyle ();
				style.fixedWidth = 250;
				style.wordWrap = true;

				Vector2 size = new GUIStyle().CalcSize(new GUIContent( GUI.tooltip ));
						
				tooltipRect = new Rect (Event.current.mousePosition.x + 4f, Event.current.mousePosition.y + 12f, 27f + size.x, size.y * 1.7f);
				while (tooltipRect.width > 250)
				{
					tooltipRect.width /= 2;
					tooltipRect.height *= 2;
				}
			}
			else GUILayout.EndHorizontal();
		}

		GUILayout.BeginHorizontal();
		{
			var icon = new GUIStyle{fixedWidth = 22, fixedHeight = 22};
			EditorGUI.HelpBox(GUILayoutUtility.GetRect(new GUIContent(), icon), string.Empty, MessageType.Info);
			
			sp = properties[8];

			if (sp != null)
			{
				name = "touchClickThreshold";
				EditorGUILayout.PropertyField(sp);

				GUILayout.EndHorizontal();
				Rect rect = GUILayoutUtility.GetLastRect();
				GUI.Label(rect, new GUIContent(string.Empty, "How far the touch is allowed to move in pixels before it's no longer considered for click events, if the click notification is based on delta."));

				GUIStyle style = new GUIStyle ();
				style.fixedWidth = 250;
				style.wordWrap = true;

				Vector2 size = new GUIStyle().CalcSize(new GUIContent( GUI.tooltip ));
						
				tooltipRect = new Rect (Event.current.mousePosition.x + 4f, Event.current.mousePosition.y + 12f, 27f + size.x, size.y * 1.7f);
				while (tooltipRect.width > 250)
				{
					tooltipRect.width /= 2;
					tooltipRect.height *= 2;
				}
			}
			else GUILayout.EndHorizontal();
		}

		GUILayout.BeginHorizontal();
		{
			var icon = new GUIStyle{fixedWidth = 22, fixedHeight = 22};
			EditorGUI.HelpBox(GUILayoutUtility.GetRect(new GUIContent(), icon), string.Empty, MessageType.Info);
			
			sp = properties[9];

			if (sp != null)
			{
				name = "rangeDistance";
				EditorGUILayout.PropertyField(sp);

				GUILayout.EndHorizontal();
				Rect rect = GUILayoutUtility.GetLastRect();
				GUI.Label(rect, new GUIContent(string.Empty, "Raycast range distance. By default it's as far as the camera can see."));

				GUIStyle style = new GUIStyle ();
				style.fixedWidth = 250;
				style.wordWrap = true;

				Vector2 size = new GUIStyle().CalcSize(new GUIContent( GUI.tooltip ));
						
				tooltipRect = new Rect (Event.current.mousePosition.x + 4f, Event.current.mousePosition.y + 12f, 27f + size.x, size.y * 1.7f);
				while (tooltipRect.width > 250)
				{
					tooltipRect.width /= 2;
					tooltipRect.height *= 2;
				}
			}
			else GUILayout.EndHorizontal();
		}

		GUILayout.BeginHorizontal();
		{
			var icon = new GUIStyle{fixedWidth = 22, fixedHeight = 22};
			EditorGUI.HelpBox(GUILayoutUtility.GetRect(new GUIContent(), icon), string.Empty, MessageType.Info);
			
			sp = properties[10];

			if (sp != null)
			{
				name = "scrollAxisName";
				PropertyField(sp, name);

				GUILayout.EndHorizontal();
				Rect rect = GUILayoutUtility.GetLastRect();
				GUI.Label(rect, new GUIContent(string.Empty, "Name of the axis used for scrolling."));

				GUIStyle style = new GUIStyle ();
				style.fixedWidth = 250;
				style.wordWrap = true;

				Vector2 size = new GUIStyle().CalcSize(new GUIContent( GUI.tooltip ));
						
				tooltipRect = new Rect (Event.current.mousePosition.x + 4f, Event.current.mousePosition.y + 12f, 27f + size.x, size.y * 1.7f);
				while (tooltipRect.width > 250)
				{
					tooltipRect.width /= 2;
					tooltipRect.height *= 2;
				}
			}
			else GUILayout.EndHorizontal();
		}

		GUILayout.BeginHorizontal();
		{
			var icon = new GUIStyle{fixedWidth = 22, fixedHeight = 22};
			EditorGUI.HelpBox(GUILayoutUtility.GetRect(new GUIContent(), icon), string.Empty, MessageType.Info);
			
			sp = properties[11];

			if (sp != null)
			{
				name = "verticalAxisName";
				PropertyField(sp, name);

				GUILayout.EndHorizontal();
				Rect rect = GUILayoutUtility.GetLastRect();
				GUI.Label(rect, new GUIContent(string.Empty, "Name of the axis used to send up and down key events."));

				GUIStyle style = new GUIStyle ();
				style.fixedWidth = 250;
				style.wordWrap = true;

				Vector2 size = new GUIStyle().CalcSize(new GUIContent( GUI.tooltip ));
						
				tooltipRect = new Rect (Event.current.mousePosition.x + 4f, Event.current.mousePosition.y + 12f, 27f + size.x, size.y * 1.7f);
				while (tooltipRect.width > 250)
				{
					tooltipRect.width /= 2;
					tooltipRect.height *= 2;
				}
			}
			else GUILayout.EndHorizontal();
		}

		GUILayout.BeginHorizontal();
		{
			var icon = new GUIStyle{fixedWidth = 22, fixedHeight = 22};
			EditorGUI.HelpBox(GUILayoutUtility.GetRect(new GUIContent(), icon), string.Empty, MessageType.Info);
			
			sp = properties[12];

			if (sp != null)
			{
				name = "horizontalAxisName";
				PropertyField(sp, name);

				GUILayout.EndHorizontal();
				Rect rect = GUILayoutUtility.GetLastRect();
				GUI.Label(rect, new GUIContent(string.Empty, "Name of the axis used to send left and right key events."));

				GUIStyle style = new GUIStyle ();
				style.fixedWidth = 250;
				style.wordWrap = true;

				Vector2 size = new GUIStyle().CalcSize(new GUIContent( GUI.tooltip ));
						
				tooltipRect = new Rect (Event.current.mousePosition.x + 4f, Event.current.mousePosition.y + 12f, 27f + size.x, size.y * 1.7f);
				while (tooltipRect.width > 250)
				{
					tooltipRect.width /= 2;
					tooltipRect.height *= 2;
				}
			}
			else GUILayout.EndHorizontal();
		}

		GUILayout.BeginHorizontal();
		{
			var icon = new GUIStyle{fixedWidth = 22, fixedHeight = 22};
			EditorGUI.HelpBox(GUILayoutUtility.GetRect(new GUIContent(), icon), string.Empty, MessageType.Info);
			
			sp = properties[13];

			if (sp != null)
			{
				name = "submitKey0";
				PropertyField(sp, name);

				GUILayout.EndHorizontal();
				Rect rect = GUILayoutUtility.GetLastRect();
				GUI.Label(rect, new GUIContent(string.Empty, "Various keys used by the camera."));

				GUIStyle style = new GUIStyle ();
				style.fixedWidth = 250;
				style.wordWrap = true;

				Vector2 size = new GUIStyle().CalcSize(new GUIContent( GUI.tooltip ));
						
				tooltipRect = new Rect (Event.current.mousePosition.x + 4f, Event.current.mousePosition.y + 12f, 27f + size.x, size.y * 1.7f);
				while (tooltipRect.width > 250)
				{
					tooltipRect.width /= 2;
					tooltipRect.height *= 2;
				}
			}
			else GUILayout.EndHorizontal();
		}

		// The remaining three keys sit below submitKey0's row with no icon or tooltip; they go
		// through PropertyField like the others.
		sp = properties[14];
		if (sp != null)
		{
			name = "submitKey1";
			PropertyField(sp, name);
		}

		sp = properties[15];
		if (sp != null) {
			name = "cancelKey0";
			PropertyField(sp, name);
		}
		
		sp = properties[16];
		if (sp != null) {
			name = "cancelKey1";
			PropertyField(sp, name);
		}

		// Create a floating tooltip and give it some extra thickness
		if (!string.IsNullOrEmpty(GUI.tooltip))
		{
			// Drawn after every row so it layers on top of them; the empty Box under the HelpBox
			// adds the extra background thickness.
			GUI.Box(tooltipRect, new GUIContent());
			EditorGUI.HelpBox(tooltipRect, GUI.tooltip, MessageType.Info);
			// Requests another pass so the tooltip keeps tracking the mouse position.
			Repaint();
		}

		// Cleared so this pass's tooltip is not drawn again next pass unless a hovered row sets it
		// anew.
		GUI.tooltip = string.Empty;

		GUILayout.Space(5f);
		// Alpha 0.4 dims the credit label; the button below is drawn at 0.7.
		GUI.color = new Color(1f, 1f, 1f, 0.4f);

		GUILayout.BeginHorizontal();
		GUILayout.FlexibleSpace();
		GUILayout.Label("Created by");

		GUI.color = new Color(1f, 1f, 1f, 0.7f);

		// Opens an external web page in the default browser when pressed.
		if (GUILayout.Button("Inspector++", GUILayout.Width(85f), GUILayout.Height(15f)))
			Application.OpenURL("http://forum.unity3d.com/threads/136727-Inspector-Meh-to-WOW-inspectors");

		GUILayout.EndHorizontal();

		// Restores full opacity so GUI drawn after this inspector is not tinted.
		GUI.color = new Color(1f, 1f, 1f, 1f);

		// Save the properties
		so.ApplyModifiedProperties();
	}
}
