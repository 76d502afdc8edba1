using System.IO;
using UnityEditor;
using UnityEngine;

// Draws an editor once with the user's input queued, as the host does, and returns its screen.
static class Screen
{
    public static string Draw(Editor editor, params string[] input)
    {
        StringWriter screen = new StringWriter();
        UserInput.screen = screen;
        try
        {
            Example.Queue(input);
            UserInput.NewPass();
            editor.OnInspectorGUI();
        }
        finally
        {
            UserInput.Clear();
            UserInput.screen = null;
        }
        return screen.ToString();
    }
}
