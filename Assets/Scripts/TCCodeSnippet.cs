using UnityEngine;
using System.IO;

/// <summary>
/// A piece of code typed in the inspector that becomes a helper component: BuildCode writes it as
/// the body of a MonoBehaviour class named helperCompName, in the manager's language, for the
/// engine to compile.
/// </summary>
public class TCCodeSnippet : MonoBehaviour {

    const string scriptFolder = "TCCodeSnippets";

    public string code = "";
    public string functionName = "";
    public string helperCompName = "CodeSnippetHelper";
    // Starts equal to helperCompName, so a new snippet counts as neither renamed nor unbuilt.
    public string lastHelperCompName = "CodeSnippetHelper";

    // The code as it was last built. The inspector writes code through its serialized property,
    // which the snippet does not see, so needsCompile compares rather than being set on edit.
    [SerializeField, HideInInspector]
    private string lastBuiltCode = "";

    /// <summary>
    /// True while the code or the helper's name differ from what was last built.
    /// </summary>
    public bool needsCompile {
        get { return code != lastBuiltCode || helperCompName != lastHelperCompName; }
    }

    public bool CodeIsEmpty() {
        return code == null || code.Trim() == "";
    }

    /// <summary>
    /// Writes the helper's script as Assets/TCCodeSnippets/helperCompName.cs (or .js), after
    /// deleting the scripts built before under the old name, so a rename or a language change
    /// leaves no stale class behind.
    /// </summary>
    public void BuildCode() {
        TCCodeSnippetManager settings = GetSettings();
        string folder = Path.Combine(Application.dataPath, scriptFolder);
        Directory.CreateDirectory(folder);

        DeleteScripts(folder, lastHelperCompName);
        DeleteScripts(folder, helperCompName);

        string body = (code != null) ? code : "";
        string path;
        string text;
        if (settings.language == TCCodeSnippetManager.Lang.CSharp) {
            path = Path.Combine(folder, helperCompName + ".cs");
            text =
                "using UnityEngine;\r\n" +
                "using System.Collections;\r\n\r\n" +
                "public class " + helperCompName + " : MonoBehaviour\r\n" +
                "{\r\n" + body + "\r\n}\r\n";
        } else {
            path = Path.Combine(folder, helperCompName + ".js");
            text =
                "class " + helperCompName + " extends MonoBehaviour\r\n" +
                "{\r\n" + body + "\r\n}\r\n";
        }
        File.WriteAllText(path, text);

        lastBuiltCode = code;
        lastHelperCompName = helperCompName;
    }

    void DeleteScripts(string folder, string name) {
        if (name == null || name == "") {
            return;
        }
        foreach (string ext in new string[] { ".cs", ".js" }) {
            string path = Path.Combine(folder, name + ext);
            if (File.Exists(path)) {
                File.Delete(path);
            }
        }
    }

    /// <summary>
    /// The scene's TCCodeSnippetManager, made with its defaults on a new GameObject when there is
    /// none.
    /// </summary>
    public TCCodeSnippetManager GetSettings() {
        TCCodeSnippetManager settings = (TCCodeSnippetManager) FindObjectOfType(typeof(TCCodeSnippetManager));
        if (settings == null) {
            GameObject obj = new GameObject("TCCodeSnippetManager");
            settings = obj.AddComponent<TCCodeSnippetManager>();
        }
        return settings;
    }
}
