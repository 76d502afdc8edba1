/*
 * Opens an editor window from the PieMenu/Bakery menu. The window lists the pie menu keys of the
 * root returned by PieMenuRoot.GetRoot, sorted, each beside its menu's title. The list sits under
 * a foldout whose label gives the count.
 */
using UnityEngine;
using UnityEditor;
using System;
using System.Collections.Generic;

public class PieMenuBakery : EditorWindow
{
    /// <summary>
    /// Starts true so the list is open on the first draw.
    /// </summary>
    public bool    pieMenusOpened = true;

    [MenuItem("PieMenu/Bakery")]
    static void Init()
    {
        // A window made with a rect keeps that size, fixed at 400 by 300.
        EditorWindow window = EditorWindow.GetWindowWithRect(typeof(PieMenuBakery), new Rect(100, 100, 400, 300));
        window.Show();
    }

    public void OnGUI()
    {
        EditorGUIUtility.LookLikeControls(150);

        PieMenuRoot root = PieMenuRoot.GetRoot();
		root.GetCamera();
		
        List<string> keys = root.GetPieMenuKeys();
        int count = keys.Count;
        // Only a count of exactly 1 is singular; 0 reads "0 Pie Menus".
        string label = (count == 1) ? "1 Pie Menu" : (count + " Pie Menus");

        pieMenusOpened = EditorGUILayout.Foldout(pieMenusOpened, label);
        if (pieMenusOpened)
        {
            keys.Sort();

            EditorGUI.indentLevel = 3;

            foreach (string key in keys)
            {
                PieMenu pieMenu = root.FindPieMenu(key);
                // A key with no matching menu shows "(missing)" rather than reading a null title.
                string pieLabel = (pieMenu == null) ? "(missing)" : pieMenu.title;
                EditorGUILayout.LabelField(key, pieLabel);
            }

            EditorGUI.indentLevel = 1;
        }
    }
}
