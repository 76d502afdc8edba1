/*
 * Tests of the code snippet component's inspector. Each test builds a fresh scene holding one
 * selected snippet object, draws its editor with queued input, and checks the code text that
 * results. The last test follows a pending build through a rename of the helper script.
 */
using System.IO;
using UnityEditor;
using UnityEngine;
using Xunit;

// Stands for a helper component built from a snippet under the default name.
public class CodeSnippetHelper : MonoBehaviour
{
}

public class CodeSnippetTests
{
    /// <summary>
    /// Starts from a new scene and selects the snippet's object, so an editor created afterwards
    /// works on this one snippet. The language is set before any editor exists, so even the first
    /// drawn pass uses it.
    /// </summary>
    static TCCodeSnippet NewSnippet(TCCodeSnippetManager.Lang language)
    {
        Example.NewScene();
        GameObject go = new GameObject("snippet");
        TCCodeSnippet snippet = go.AddComponent<TCCodeSnippet>();
        snippet.GetSettings().language = language;
        Selection.objects = new Object[] { go };
        return snippet;
    }

    [Fact]
    public void AFrequentFunctionButtonAppendsTheCSharpFunction()
    {
        TCCodeSnippet snippet = NewSnippet(TCCodeSnippetManager.Lang.CSharp);
        // Both inputs go into one pass: opening the foldout and clicking the button drawn inside
        // it. The expected text uses CRLF line ends and an empty body line.
        Screen.Draw(Editor.CreateEditor(snippet), "Frequent functions=true", "OnCollisionEnter=click");
        Assert.Equal("void OnCollisionEnter(Collision collision)\r\n{\r\n\r\n}", snippet.code);
    }

    [Fact]
    public void JavaScriptFunctionsWithAndWithoutAnArgumentFollowABlankLine()
    {
        TCCodeSnippet snippet = NewSnippet(TCCodeSnippetManager.Lang.JavaScript);
        Editor editor = Editor.CreateEditor(snippet);
        Screen.Draw(editor, "Frequent functions=true", "OnTriggerEnter=click");
        // The same editor is drawn again, so the foldout opened in the first pass is still open
        // for this click. The new function follows one blank line after the first.
        Screen.Draw(editor, "Update=click");
        Assert.Equal("function OnTriggerEnter(other : Collider)\r\n{\r\n\r\n}\r\n\r\nfunction Update()\r\n{\r\n\r\n}", snippet.code);
    }

    [Fact]
    public void QuickAddCleansTheTypedNameOnEnter()
    {
        TCCodeSnippet snippet = NewSnippet(TCCodeSnippetManager.Lang.CSharp);
        Editor editor = Editor.CreateEditor(snippet);
        // The quick-add field has focus and Return is pressed, so the typed text becomes a
        // function name. Spaces and punctuation drop out and each word after the first is
        // capitalised, so 'on trigger! (enter)' gives 'onTriggerEnter'.
        Screen.Draw(editor, "focus=quickFunc", "quickFunc=on trigger! (enter)", "key=Return");
        Assert.Equal("void onTriggerEnter( )\r\n{\r\n\r\n}", snippet.code);
        // With focus on another control, Return adds nothing, even though the quick-add field gets
        // new text.
        Screen.Draw(editor, "focus=TextArea", "quickFunc=other", "key=Return");
        Assert.Equal("void onTriggerEnter( )\r\n{\r\n\r\n}", snippet.code);
    }

    [Fact]
    public void PendingCodeIsBuiltOnEnableAndARenameRemovesTheOldHelper()
    {
        TCCodeSnippet snippet = NewSnippet(TCCodeSnippetManager.Lang.CSharp);
        snippet.code = "void Start() { }";
        Assert.True(snippet.needsCompile);
        Editor editor = Editor.CreateEditor(snippet);
        // Creating the editor builds the pending code, which writes the helper script under the
        // default name.
        Assert.False(snippet.needsCompile);
        string script = Path.Combine(Application.dataPath, "TCCodeSnippets", "CodeSnippetHelper.cs");
        Assert.Contains("void Start() { }", File.ReadAllText(script));

        // The helper is added so the test can see the rename removing it.
        snippet.gameObject.AddComponent<CodeSnippetHelper>();
        Screen.Draw(editor, "focus=TextArea", "nameField=Renamed");
        // After the rename an 'Update now' button shows, and the old helper component is already
        // gone before any rebuild.
        Assert.Contains("[Update now]", Screen.Draw(editor));
        Assert.Null(snippet.GetComponent<CodeSnippetHelper>());
        // Clicking the button writes the script under the new name and deletes the old file.
        Screen.Draw(editor, "Update now=click");
        Assert.True(File.Exists(Path.Combine(Application.dataPath, "TCCodeSnippets", "Renamed.cs")));
        Assert.False(File.Exists(script));
    }
}
