/*
 * Inspector for TCCodeSnippet components that edits the snippet's code and helper component name
 * through serialized properties, so several selected snippets can be edited at once. Buttons and a
 * quick-add field append empty method stubs to the code. The stubs are written as C# when the
 * manager settings ask for C#, and otherwise as function declarations with name : Type parameters.
 * OnEnable looks up the properties and settings that OnInspectorGUI relies on. Pending code is
 * built when the editor is enabled, when Update now is pressed, and when the editor is disabled.
 */
using UnityEngine;
using UnityEditor;
using UnityEditorInternal;

[CanEditMultipleObjects]
[CustomEditor(typeof(TCCodeSnippet))]
public class TCCodeSnippetEditor : Editor
{
    TCCodeSnippet codeSnippet;
    SerializedProperty code;
    SerializedProperty helperCompName;
    SerializedProperty functionName;
    TCCodeSnippetManager settings;
    /// <summary>
    /// Text of the quick-add field. It holds the hint text while the field is unfocused and empty.
    /// </summary>
    string quickAddFunction = "";
    bool quickOpen = false;
    bool prevFocus = false;
    int pos = 0;

    void TextArea(SerializedProperty p)
    {
        // The rect from GetRect only gives BeginProperty a position, so the property's context
        // menu and prefab styling apply to the text area drawn below it.
        EditorGUI.BeginProperty(GUILayoutUtility.GetRect(16f, 1f), new GUIContent(""), p);
        EditorGUI.BeginChangeCheck();
        GUI.SetNextControlName("TextArea");
        string val = EditorGUILayout.TextArea(p.stringValue, GUILayout.MinHeight(50));
        // Tab key events are consumed so that pressing Tab does not move keyboard focus out of the
        // code area.
        if (Event.current.keyCode == KeyCode.Tab)
        {
            Event.current.Use();
        }
        if (EditorGUI.EndChangeCheck())
        {
            code.stringValue = val;
        }
        EditorGUI.EndProperty();

        Event e = Event.current;
        int controlID = GUIUtility.GetControlID(FocusType.Keyboard);
        EventType eventType = e.GetTypeForControl(controlID);
    }
    /// <summary>
    /// Turns a display name into a method name. A space is dropped and the next kept character is
    /// uppercased, the listed symbols are dropped, and all other characters are kept. For example,
    /// "on mouse down" becomes "onMouseDown" and "my (test)" becomes "myTest".
    /// </summary>
    void AddFunction(string name, string arg = "", string argType = "")
    {
       string newName = "";
        bool upper = false;
        foreach (char n in name)
        {
            switch (n)
            {
                case ' ':
                    upper = true;
                    break;
                case '!':
                    break;
                case '@':
                    break;
                case '+':
                    break;
                case '%':
                    break;
                case '^':
                    break;
                case '&':
                    break;
                case '(':
                    break;
                case ')':
                    break;
                case '#':
                    break;
                case '$':
                    break;
                case '*':
                    break;
                default:
                    if (upper)
                    {
                        newName += char.ToUpper(n);
                        upper = false;
                    }
                    else
                        newName += n;
                    break;
            }
        }

        // A blank line separates the new stub from any existing code.
        if (!codeSnippet.CodeIsEmpty())
        {
            code.stringValue += "\r\n\r\n";
        }

        // AddFunction("OnTriggerEnter", "other", "Collider") appends "void OnTriggerEnter(Collider
        // other)" for C# and "function OnTriggerEnter(other : Collider)" otherwise. With no
        // argument, C# gets "( )" with a space and the other form gets "()".
        if (settings.language == TCCodeSnippetManager.Lang.CSharp)
        {
            code.stringValue +=
                "void " + newName + "(" + argType + " " + arg + ")\r\n" +
                "{\r\n\r\n}";
        }
        else
        {
            code.stringValue +=
                "function " + newName + "(" + arg + (arg == "" ? "" : " : ") + argType + ")\r\n" +
                "{\r\n\r\n}";
        }
    }
    void AddButton(string add, string arg = "", string argType = "")
    {
        // After a click, focus moves to a control named FocusFix, so keyboard focus leaves the
        // text area.
        GUI.SetNextControlName("FocusFix");
        if (GUILayout.Button(add, "OL Plus", GUILayout.MinWidth(80)))
        {
            AddFunction(add, arg, argType);
            GUI.FocusControl("FocusFix");
        }
    }

    /// <summary>
    /// Shows defaultText as a hint. On repaint, a focused field that still holds the hint is
    /// emptied, and an unfocused empty field gets the hint back. Callers must keep the returned
    /// text and pass it in on the next draw.
    /// </summary>
    string FocusableTextField(string currentTextIn, string label, string defaultText, string fieldName)
    {
        GUI.SetNextControlName(fieldName);
        GUILayout.BeginHorizontal();
        GUILayout.Label(label);
        string currentText = GUILayout.TextField(currentTextIn, GUILayout.Width(150));
        GUILayout.EndHorizontal();

        if (GUI.GetNameOfFocusedControl() == fieldName && currentText == defaultText && Event.current.type == EventType.Repaint)
        {
            currentText = "";
        }
        else if (GUI.GetNameOfFocusedControl() != fieldName && currentText == "" && Event.current.type == EventType.Repaint)
        {
            currentText = defaultText;
        }
        return currentText;
    }

    public override void OnInspectorGUI()
    {
        serializedObject.Update();
        // The component name row appears only when exactly one transform is selected.
        if (Selection.GetTransforms(SelectionMode.Unfiltered).Length == 1)
        {
            // Begin component name
            GUILayout.BeginHorizontal();
            GUILayout.Label("Component name");

            EditorGUI.BeginProperty(GUILayoutUtility.GetRect(16f, 1f), new GUIContent(""), helperCompName);
            EditorGUI.BeginChangeCheck();
            GUI.SetNextControlName("nameField");
            string val = EditorGUILayout.TextField(helperCompName.stringValue);
            if (EditorGUI.EndChangeCheck())
            {
                helperCompName.stringValue = val;
            }
            EditorGUI.EndProperty();

            // Onces name is change, remove old component
            if (GUI.GetNameOfFocusedControl() != "nameField" && codeSnippet.helperCompName != codeSnippet.lastHelperCompName && Event.current.type == EventType.Repaint)
            {
                DestroyImmediate(codeSnippet.gameObject.GetComponent(codeSnippet.lastHelperCompName));
            }
            GUILayout.EndHorizontal();
            // End component name
        }

        TextArea(code);

        // Stubs are offered only when every selected snippet holds the same code, because writing
        // stringValue sets every selected object to the one value.
        if (!code.hasMultipleDifferentValues)
        {
            if (settings.showQuickFunctionField == true)
            {
                quickAddFunction = FocusableTextField(quickAddFunction, "Quick add", "Press enter to add function","quickFunc");
                bool focused = GUI.GetNameOfFocusedControl() == "quickFunc";
                // Return is caught after the text field has used the key event, and only while the
                // quick-add field has focus. The typed text becomes the function name, and the
                // field is then cleared.
                if (focused && Event.current.keyCode == KeyCode.Return && Event.current.type == EventType.Used)
                {
                    AddFunction(quickAddFunction);
                    quickAddFunction = "";
                }
            }
            if (settings.showFrequentFunctionsField == true)
            {
                GUILayout.BeginVertical("Box");
                quickOpen = EditorGUILayout.Foldout(quickOpen, new GUIContent("Frequent functions"));
                if (quickOpen)
                {
                    AddButton("OnEnable");
                    AddButton("Update");
                    AddButton("OnDisable");

                    GUILayout.Space(20);

                    GUILayout.BeginHorizontal();
                    GUILayout.BeginVertical(GUILayout.Width(145));
                    AddButton("OnCollisionEnter", "collision", "Collision");
                    AddButton("OnCollisionStay", "collision", "Collision");
                    AddButton("OnCollisionExit", "collision", "Collision");
                    GUILayout.EndVertical();

                    GUILayout.BeginVertical(GUILayout.Width(145));
                    AddButton("OnTriggerEnter", "other", "Collider");
                    AddButton("OnTriggerStay", "other", "Collider");
                    AddButton("OnTriggerExit", "other", "Collider");
                    GUILayout.EndVertical();
                    GUILayout.EndHorizontal();

                    GUILayout.Space(20);

                    GUILayout.BeginHorizontal();
                    GUILayout.BeginVertical(GUILayout.Width(145));
                    AddButton("OnMouseEnter");
                    AddButton("OnMouseOver");
                    AddButton("OnMouseExit");
                    GUILayout.EndVertical();

                    GUILayout.BeginVertical(GUILayout.Width(145));
                    AddButton("OnMouseDown");
                    AddButton("OnMouseDrag");
                    AddButton("OnMouseUp");
                    GUILayout.EndVertical();
                    GUILayout.EndHorizontal();
                }
                GUILayout.EndVertical();
            }
        }

        // Writes the property edits, including appended stubs, back to the snippets before the
        // compile state below is read.
        serializedObject.ApplyModifiedProperties();

        // While code is waiting to be built, an immediate BuildCode is offered; otherwise
        // OnDisable builds it when the inspector goes away.
        if (codeSnippet.needsCompile)
        {
            GUILayout.BeginHorizontal();
            Color oldCol = GUI.color;
            GUI.color = new Color(1, 1, 1, 0.6f);
            GUILayout.Label("Snippet will update later, or");
            GUI.color = oldCol;
            if (GUILayout.Button("Update now"))
            {
                codeSnippet.BuildCode();
            }
            GUILayout.EndHorizontal();
        }
    }
    void OnDisable()
    {
        if (codeSnippet.needsCompile)
        {
            codeSnippet.BuildCode();
        }
    }
    void OnEnable()
    {
        // When several objects are edited, target is the first of them, so codeSnippet, its
        // needsCompile flag and the settings all come from that one alone.
        codeSnippet = target as TCCodeSnippet;
        code = serializedObject.FindProperty("code");
        functionName = serializedObject.FindProperty("functionName");
        helperCompName = serializedObject.FindProperty("helperCompName");

        // Pending code is built before the settings are fetched for OnInspectorGUI.
        if (codeSnippet.needsCompile)
            codeSnippet.BuildCode();

        settings = codeSnippet.GetSettings();
    }
}
