// Stand-in for PlayMaker's editor windows AboutPlaymaker, ActionSelector and ToolWindow
// (HutongGames.PlayMakerEditor, a host plug-in that is not rebuilt here): each is an EditorWindow
// whose OnGUI draws a short plain screen naming the window.
using UnityEditor;
using UnityEngine;

namespace HutongGames.PlayMakerEditor
{
    public class AboutPlaymaker : EditorWindow
    {
        public void OnGUI()
        {
            GUILayout.Label("About PlayMaker");
            GUILayout.Label("Stand-in for the PlayMaker plug-in's About window.");
        }
    }

    public class ActionSelector : EditorWindow
    {
        public void OnGUI()
        {
            GUILayout.Label("Action Browser");
            GUILayout.Label("Stand-in for the PlayMaker plug-in's Action Browser window.");
        }
    }

    public class ToolWindow : EditorWindow
    {
        public void OnGUI()
        {
            GUILayout.Label("PlayMaker Tools");
            GUILayout.Label("Stand-in for the PlayMaker plug-in's Tools window.");
        }
    }
}
