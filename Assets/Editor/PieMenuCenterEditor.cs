/*
 * Inspector and scene view drawing for a PieMenuCenter. The inspector only puts the default fields
 * under a foldout. Scene drawing goes through PieMenuRootEditor with this center selected.
 * PieMenuEditor calls the static disc drawer for the selected menu's center.
 */
using UnityEngine;
using UnityEditor;

[CustomEditor(typeof(PieMenuCenter))]

public class PieMenuCenterEditor : Editor
{
    bool    defaultPropertiesOpened;

    public override void OnInspectorGUI()
    {
        EditorGUI.indentLevel = 1;

        defaultPropertiesOpened = EditorGUILayout.Foldout(defaultPropertiesOpened, "Default Properties");
        if (defaultPropertiesOpened)
        {
            EditorGUI.indentLevel = 3;

            DrawDefaultInspector();

            EditorGUI.indentLevel = 1;
        }
    }

    public void OnSceneGUI()
    {
        PieMenuCenter	center = (PieMenuCenter)target;
        PieMenu			pieMenu = center.GetPieMenu();
        PieMenuRoot		root = pieMenu.GetRoot();

        PieMenuRootEditor.HandlePieMenuRootSceneGUI(root, pieMenu, center, null, null);
    }

    /// <summary>
    /// The disc radius is the menu's inactive radius times the root's editor scale, drawn in the
    /// center's own plane. It is translucent red and filled when this is the selected center, and a
    /// white outline otherwise.
    /// </summary>
    public static void HandlePieMenuCenterSceneGUI(PieMenuCenter center, PieMenuCenter selectedCenter)
    {
        PieMenu pieMenu = center.GetPieMenu();
        PieMenuRoot	root = pieMenu.GetRoot();

        if (center == selectedCenter)
        {
            Handles.color = new Color(1, 0, 0, 0.25f);
            Handles.DrawSolidDisc(center.gameObject.transform.position, center.gameObject.transform.up, pieMenu.inactiveRadius * root.editorScale);
        }
        else
        {
            Handles.color = new Color(1, 1, 1);
            Handles.DrawWireDisc(center.gameObject.transform.position, center.gameObject.transform.up, pieMenu.inactiveRadius * root.editorScale);
        }
    }
}
