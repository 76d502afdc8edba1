using UnityEngine;
using UnityEditor;
using System;

/// <summary>
/// Inspector for PieMenuSlice: index, fields and per-item editing, plus scene drawing of the
/// slice's direction line and its items.
/// </summary>
[CustomEditor(typeof(PieMenuSlice))]
public class PieMenuSliceEditor : Editor
{
    bool    itemsOpened;
    bool    defaultPropertiesOpened;

    /// <summary>
    /// Shared slice inspector, also usable inline from the pie menu editor. A requested slice
    /// index move is returned through fromIndex/toIndex (left at -1 when none) so the caller
    /// reorders after drawing; item moves are applied here after the item loop. No control sets
    /// select; it is left as the caller passed it.
    /// </summary>
    public static void InspectSlice(PieMenuSlice slice, int indentLevel, PieMenuSliceEditor sliceEditor,
        ref bool itemsOpened, ref bool changed, ref bool select, ref int fromIndex, ref int toIndex)
    {
        if (slice == null)
        {
            EditorGUILayout.LabelField("Slice", "(null)");
            return;
        }

        PieMenu pieMenu = slice.GetPieMenu();
        // Lays the menu out first so sliceIndex and angle match the current menu contents.
        int sliceCount = 0;
        if (pieMenu != null)
        {
            pieMenu.Layout();
            sliceCount = pieMenu.CountSlices();
        }

        EditorGUI.indentLevel = indentLevel;

        // The angle is shown in whole degrees, e.g. "0 (90 deg)".
        int degrees = (int)Mathf.Floor(0.5f + (Mathf.Rad2Deg * PieMenu.NormalizeAngle(slice.angle)));
        EditorGUILayout.LabelField("Slice", slice.sliceIndex + " (" + degrees + " deg)");

        string[] indexOptions = new string[sliceCount];
        for (int index = 0; index < sliceCount; index++)
        {
            indexOptions[index] = "Index " + index;
        }

        // The index popup is offered only when there is something to swap with.
        if (sliceCount > 1)
        {
            int newIndexNumber = EditorGUILayout.Popup("Index", slice.sliceIndex, indexOptions);
            if (newIndexNumber != slice.sliceIndex)
            {
                fromIndex = slice.sliceIndex;
                toIndex = newIndexNumber;
            }
        }

        slice.id = EditorGUILayout.TextField("ID", (slice.id != null) ? slice.id : "");
        slice.distancePerItem = Mathf.Max(0, EditorGUILayout.FloatField("Distance Per Item", slice.distancePerItem));

        int itemCount = slice.CountItems();
        string label = itemCount + ((itemCount != 1) ? " Items" : " Item");
        itemsOpened = EditorGUILayout.Foldout(itemsOpened, label);
        if (itemsOpened)
        {
            if (itemCount == 0)
            {
                EditorGUI.indentLevel = indentLevel + 2;
                EditorGUILayout.LabelField("Item", "(no items)");
            }
            else
            {
                int itemFromIndex = -1;
                int itemToIndex = -1;
                // Inline items get no default properties foldout, so this flag is never shown.
                bool itemDefaultPropertiesOpened = false;

                for (int itemIndex = 0; itemIndex < itemCount; itemIndex++)
                {
                    PieMenuItem item = slice.GetItem(itemIndex);

                    PieMenuItemEditor.InspectItem(item, indentLevel + 2, /* itemEditor */ null, ref changed, ref itemDefaultPropertiesOpened, ref itemFromIndex, ref itemToIndex);

                    EditorGUILayout.Space();
                }

                // Reordering is applied after the loop so item indices stay stable while drawing.
                if (itemFromIndex != -1)
                {
                    slice.ChangeItemIndex(itemFromIndex, itemToIndex);
                    if (pieMenu != null)
                    {
                        pieMenu.UpdateVisibleItems();
                        pieMenu.LayoutGameObjects();
                    }
                    changed = true;
                }
            }

            EditorGUI.indentLevel = indentLevel;
        }

        // The default inspector foldout needs an Editor instance, so inline callers passing null
        // get no raw field view.
        if (sliceEditor != null)
        {
            sliceEditor.defaultPropertiesOpened = EditorGUILayout.Foldout(sliceEditor.defaultPropertiesOpened, "Default Properties");
            if (sliceEditor.defaultPropertiesOpened)
            {
                EditorGUI.indentLevel = indentLevel + 2;

                sliceEditor.DrawDefaultInspector();

                EditorGUI.indentLevel = indentLevel;
            }
        }
    }

    public override void OnInspectorGUI()
    {
        PieMenuSlice slice = (PieMenuSlice)target;
        PieMenu pieMenu = slice.GetPieMenu();

        bool        changed = false;
        bool        select = false;
        int         fromIndex = -1;
        int         toIndex = -1;

        InspectSlice(slice, 1, this, ref itemsOpened, ref changed, ref select, ref fromIndex, ref toIndex);

        // A slice outside any menu has nothing to reorder against.
        if ((pieMenu != null) && (fromIndex != -1))
        {
            pieMenu.ChangeSliceIndex(fromIndex, toIndex);
            pieMenu.LayoutGameObjects();
            changed = true;
        }

        if (changed || GUI.changed)
        {
            EditorUtility.SetDirty(target);
        }
    }

    public void OnSceneGUI()
    {
        PieMenuSlice slice = (PieMenuSlice)target;
        PieMenu pieMenu = slice.GetPieMenu();
        PieMenuRoot root = pieMenu.GetRoot();

        PieMenuRootEditor.HandlePieMenuRootSceneGUI(root, pieMenu, /* center */ null, slice, /* item */ null);
    }

    public static void HandlePieMenuSliceSceneGUI(PieMenuSlice slice, PieMenuCenter selectedCenter, PieMenuSlice selectedSlice, PieMenuItem selectedItem)
    {
        PieMenu pieMenu = slice.GetPieMenu();
        PieMenuRoot root = pieMenu.GetRoot();
        Transform menuTransform = pieMenu.gameObject.transform;

        // The line runs from the menu centre out to the radius ring along the slice direction,
        // which lies in the menu's x-z plane as the items do (dx along x, dy along z).
        Vector3 start = menuTransform.position;
        Vector3 direction = (menuTransform.right * slice.dx) + (menuTransform.forward * slice.dy);
        Vector3 end = start + (direction * (pieMenu.radius * root.editorScale));

        Handles.color = (slice == selectedSlice) ? Color.red : Color.white;
        Handles.DrawLine(start, end);

        if (slice == selectedSlice)
        {
            string label = ((slice.id != null) && (slice.id != "")) ? slice.id : ("Slice " + slice.sliceIndex);
            Handles.Label(end, label);
        }

        int itemCount = slice.CountItems();
        for (int itemIndex = 0; itemIndex < itemCount; itemIndex++)
        {
            PieMenuItem item = slice.GetItem(itemIndex);
            if (item != null)
                PieMenuItemEditor.HandlePieMenuItemSceneGUI(item, selectedItem);
        }
    }
}
