using System.IO;
using UnityEditor;
using UnityEngine;

// Draws an editor (or its scene GUI) once with the user's input queued, as the host does, and
// returns its screen.
static class Screen
{
    public static string Draw(Editor editor, params string[] input)
    {
        return Draw(editor.OnInspectorGUI, input);
    }

    public static string Scene(Editor editor, params string[] input)
    {
        return Draw((System.Action)System.Delegate.CreateDelegate(typeof(System.Action), editor, "OnSceneGUI"), input);
    }

    static string Draw(System.Action pass, string[] input)
    {
        StringWriter screen = new StringWriter();
        UserInput.screen = screen;
        try
        {
            Example.Queue(input);
            UserInput.NewPass();
            pass();
        }
        finally
        {
            UserInput.Clear();
            UserInput.screen = null;
        }
        return screen.ToString();
    }
}
