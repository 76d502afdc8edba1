using UnityEngine;

/// <summary>
/// Scene-wide settings for code snippets: the language quick-added functions and built helper
/// scripts are written in, and which quick-add tools the snippet inspector shows.
/// </summary>
public class TCCodeSnippetManager : MonoBehaviour {

    public enum Lang {
        CSharp,
        JavaScript
    }

    public Lang language = Lang.CSharp;
    public bool showQuickFunctionField = true;
    public bool showFrequentFunctionsField = true;
}
