/*
 * Inspector and scene view drawing for a single PieMenuItem. The static InspectItem draws the
 * item's fields with or without an editor instance. It reports an index change through fromIndex
 * and toIndex instead of applying it, and OnInspectorGUI then applies the move to the owning
 * slice. Scene drawing goes through PieMenuRootEditor with the item and its slice selected.
 */
using UnityEngine;
using UnityEditor;
using System;

[CustomEditor(typeof(PieMenuItem))]
public class PieMenuItemEditor : Editor
{
    bool    defaultPropertiesOpened;

    public static void InspectItem(PieMenuItem item, int indentLevel, PieMenuItemEditor itemEditor, 
        ref bool changedRef, ref bool defaultPropertiesOpenedRef, ref int fromIndex, ref int toIndex)
    {
        // A null item gets a placeholder row and no fields.
        if (item == null)
        {
            EditorGUILayout.LabelField("Item", "(null)");
            return;
        }

        PieMenuSlice slice = item.GetSlice();
        PieMenu pieMenu = (slice != null) ? slice.GetPieMenu() : null;
        // The owning menu is laid out before item.index is read and shown.
        if (pieMenu != null)
            pieMenu.Layout();

        EditorGUI.indentLevel = indentLevel;

        // An item with no slice counts as having zero items, so no index options are built.
        int itemCount = (slice != null) ? slice.CountItems() : 0;
        
        string label = "" + item.index;
        if (item.hidden)
            label += " (Hidden)";
        EditorGUILayout.LabelField("Item", label);

        string[] indexOptions = new string[itemCount];
        for (int index = 0; index < itemCount; index++)
        {
            indexOptions[index] = "Index " + index;
        }

        // The index popup appears only when there are at least two items. Choosing a new entry
        // records the move but leaves item.index unchanged.
        if (itemCount > 1)
        {
            int newIndexNumber = EditorGUILayout.Popup("Index", item.index, indexOptions);
            if (newIndexNumber != item.index)
            {
                fromIndex = item.index;
                toIndex = newIndexNumber;
            }
        }

        item.title = EditorGUILayout.TextField("Title", (item.title != null) ? item.title : "");
        item.description = EditorGUILayout.TextField("Description", (item.description != null) ? item.description : "");
        item.id = EditorGUILayout.TextField("ID", (item.id != null) ? item.id : "");
        item.texture = (Texture)EditorGUILayout.ObjectField("Texture", item.texture, typeof(Texture), false);
        item.subMenu = EditorGUILayout.TextField("Sub-Menu", (item.subMenu != null) ? item.subMenu : "");
        item.hidden = EditorGUILayout.Toggle("Hidden", item.hidden);
        item.disabled = EditorGUILayout.Toggle("Disabled", item.disabled);
        item.disabledReason = EditorGUILayout.TextField("Disabled Reason", (item.disabledReason != null) ? item.disabledReason : "");
        item.subMenuCenter = EditorGUILayout.Toggle("Sub-Menu Center", item.subMenuCenter);

        // Default properties need an Editor instance to draw them, so they are offered only when
        // one is passed in.
        if (itemEditor != null)
        {
            defaultPropertiesOpenedRef = EditorGUILayout.Foldout(defaultPropertiesOpenedRef, "Default Properties");
            if (defaultPropertiesOpenedRef)
            {
                EditorGUI.indentLevel = indentLevel + 2;

                itemEditor.DrawDefaultInspector();

                EditorGUI.indentLevel = indentLevel;
            }
        }
    }

    public override void OnInspectorGUI()
    {
        PieMenuItem item = (PieMenuItem)target;
        PieMenuSlice slice = item.GetSlice();

        bool        changed = false;
        int         fromIndex = -1;
        int toIndex = -1;

        InspectItem(item, 1, this, ref changed, ref defaultPropertiesOpened, ref fromIndex, ref toIndex);

        // A move is applied only if the item has a slice. For example, choosing Index 0 for item 2
        // calls ChangeItemIndex(2, 0).
        if ((slice != null) && (fromIndex != -1))
        {
            slice.ChangeItemIndex(fromIndex, toIndex);
        }

        if (changed || GUI.changed)
        {
            EditorUtility.SetDirty(target);
        }
    }

    public void OnSceneGUI()
    {
        PieMenuItem item = (PieMenuItem)target;
        PieMenuSlice slice = item.GetSlice();
        // An item that is not under a slice draws nothing.
        if (slice == null)
            return;
        PieMenu pieMenu = slice.GetPieMenu();
        PieMenuRoot root = pieMenu.GetRoot();

        PieMenuRootEditor.HandlePieMenuRootSceneGUI(root, pieMenu, /* center */ null, slice, item);
    }

    /// <summary>
    /// Draws a size-1 disc handle at the item in its own plane, red if it is the selected item and
    /// white otherwise. Only the selected item gets a label, built like the menu's: a blank line
    /// between title and description, and literal backslash-n turned into line breaks.
    /// </summary>
    public static void HandlePieMenuItemSceneGUI(PieMenuItem item, PieMenuItem selectedItem)
    {
        Handles.color = (item == selectedItem) ? Color.red : Color.white;
        Handles.Disc(item.gameObject.transform.rotation, item.gameObject.transform.position, item.gameObject.transform.up, 1, false, 1);

        if (item == selectedItem)
        {
            string label = "";
            if ((item.title != null) && (item.title != ""))
                label += item.title;
            if ((item.description != null) && (item.description != ""))
            {
                if (label != "")
                    label += "\n\n";
                label += item.description.Replace("\\n", "\n");
            }
            if (label != "")
                Handles.Label(item.gameObject.transform.position, label);
        }
    }
}
