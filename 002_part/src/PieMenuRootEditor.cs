using UnityEngine;
using UnityEditor;
using System;
using System.Collections.Generic;

/// <summary>
/// Inspector for PieMenuRoot: the root's menus by key and title, and its default properties;
/// scene drawing of every menu under the root.
/// </summary>
[CustomEditor(typeof(PieMenuRoot))]
public class PieMenuRootEditor : Editor
{
    bool    pieMenusOpened = true;
    bool    defaultPropertiesOpened;

    public override void OnInspectorGUI()
    {
        PieMenuRoot root = (PieMenuRoot)target;

        EditorGUI.indentLevel = 1;

        List<string> keys = root.GetPieMenuKeys();
        int count = keys.Count;
        string label = (count == 1) ? "1 Pie Menu" : (count + " Pie Menus");

        pieMenusOpened = EditorGUILayout.Foldout(pieMenusOpened, label);
        if (pieMenusOpened)
        {
            keys.Sort();

            EditorGUI.indentLevel = 3;

            foreach (string key in keys)
            {
                PieMenu pieMenu = root.FindPieMenu(key);
                string pieLabel = (pieMenu == null) ? "(missing)" : pieMenu.title;
                EditorGUILayout.LabelField(key, pieLabel);
            }

            EditorGUI.indentLevel = 1;
        }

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
