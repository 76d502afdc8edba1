using UnityEngine;
using UnityEditor;

/// <summary>
/// Inspector for PieMenuRoot: the root's menus by key and title, and its default properties;
/// scene drawing of every menu under the root.
/// </summary>
[CustomEditor(typeof(PieMenuRoot))]
public class PieMenuRootEditor : Editor
{
    bool    defaultPropertiesOpened;
    PieMenuBakery bakery;

    public override void OnInspectorGUI()
    {
        // The root's menus are listed as the Bakery window lists them.
        if (bakery == null)
        {
            bakery = CreateInstance<PieMenuBakery>();
        }
        bakery.OnGUI();

        defaultPropertiesOpened = EditorGUILayout.Foldout(defaultPropertiesOpened, "Default Properties");
        if (defaultPropertiesOpened)
        {
            EditorGUI.indentLevel = 3;

            DrawDefaultInspector();

            EditorGUI.indentLevel = 1;
        }

        if (GUI.changed)
        {
            EditorUtility.SetDirty(target);
        }
    }

    public void OnSceneGUI()
    {
        PieMenuRoot root = (PieMenuRoot)target;

        HandlePieMenuRootSceneGUI(root, /* pieMenu */ null, /* center */ null, /* slice */ null, /* item */ null);
    }

    /// <summary>
    /// Draws every menu that is a direct child of the root (where the root builds and finds its
    /// menus); the selected menu draws its center and slices too.
    /// </summary>
    public static void HandlePieMenuRootSceneGUI(PieMenuRoot root, PieMenu selectedPieMenu, PieMenuCenter selectedCenter, PieMenuSlice selectedSlice, PieMenuItem selectedItem)
    {
        if (root == null)
            return;

        foreach (Transform child in root.gameObject.transform)
        {
            PieMenu pieMenu = child.gameObject.GetComponent<PieMenu>();
            if (pieMenu != null)
                PieMenuEditor.HandlePieMenuSceneGUI(pieMenu, selectedPieMenu, selectedCenter, selectedSlice, selectedItem);
        }
    }
}
