/*
 * Custom inspector and scene view drawing for a PieMenu. The inspector runs one-shot commands and
 * edits the menu's fields with clamping. It grows or shrinks the slice count by creating or
 * destroying slices, then lists each slice through PieMenuSliceEditor.InspectSlice. That call
 * reports index moves back through ref arguments, and the move is applied after the loop. Scene
 * drawing goes through PieMenuRootEditor. The static HandlePieMenuSceneGUI draws the menu's discs
 * and, for the selected menu only, its center, label and slices.
 */
using UnityEngine;
using UnityEditor;
using System;

[CustomEditor(typeof(PieMenu))]

public class PieMenuEditor : Editor
{
    bool        slicesOpened;
    bool        defaultPropertiesOpened;
    /// <summary>
    /// Per-slice foldout states, indexed by slice position. It stays null until the first draw that
    /// has slices and is resized whenever the slice count changes.
    /// </summary>
    bool[]      itemsOpened = null;

    public override void OnInspectorGUI()
    {
        bool        changed = false;
        PieMenu     pieMenu = (PieMenu)target;

        EditorGUI.indentLevel = 1;

        string[] actionOptions = new string[] { "Pick a command:", "Layout pie menu game objects.", "Update pie menu from game objects." };
        // The popup is always drawn with index 0 selected, so it works as a command menu: picking
        // an entry runs it once, and the next draw shows the prompt again.
        int action = EditorGUILayout.Popup("Command", 0, actionOptions);
        switch (action)
        {
            case 1:
                pieMenu.LayoutGameObjects();
                break;

            case 2:
                pieMenu.UpdateFromGameObjects();
                break;
        }

        // Null strings are shown as empty, so once this runs a null title or description is stored
        // as an empty string.
        pieMenu.title = EditorGUILayout.TextField("Title", (pieMenu.title != null) ? pieMenu.title : "");
        pieMenu.description = EditorGUILayout.TextField("Description", (pieMenu.description != null) ? pieMenu.description : "");
        pieMenu.centerTexture = (Texture)EditorGUILayout.ObjectField("Center Texture", pieMenu.centerTexture, typeof(Texture), false);
        // Sizes, scales and radii are clamped to zero or more, so typing -2 stores 0.
        pieMenu.centerTextureSize = Mathf.Max(0, EditorGUILayout.FloatField("Center Texture Size", pieMenu.centerTextureSize));
        pieMenu.defaultItemTexture = (Texture)EditorGUILayout.ObjectField("Default Item Texture", pieMenu.defaultItemTexture, typeof(Texture), false);
        pieMenu.objectScale = Mathf.Max(0, EditorGUILayout.FloatField("Object Scale", pieMenu.objectScale));
        pieMenu.center = (PieMenuCenter)EditorGUILayout.ObjectField("Center", pieMenu.center, typeof(PieMenuCenter), true);
        pieMenu.centerScale = Mathf.Max(0, EditorGUILayout.FloatField("Center Scale", pieMenu.centerScale));
        pieMenu.radius = Mathf.Max(0, EditorGUILayout.FloatField("Radius", pieMenu.radius));
        pieMenu.inactiveRadius = Mathf.Max(0, EditorGUILayout.FloatField("Inactive Radius", pieMenu.inactiveRadius));
        pieMenu.clockwise = EditorGUILayout.Toggle("Clockwise", pieMenu.clockwise);
        // The angle is clamped to 0..360 degrees: 400 becomes 360 and -10 becomes 0.
        pieMenu.initialAngle = Mathf.Max(0, Mathf.Min(360, EditorGUILayout.FloatField("Initial Angle (deg)", pieMenu.initialAngle)));
        pieMenu.itemLabelJustification = (PieMenu.ItemLabelJustification)EditorGUILayout.EnumPopup("Item Label Justification", pieMenu.itemLabelJustification);
        // The extra label radius is not clamped and may be negative.
        pieMenu.itemLabelExtraRadius = EditorGUILayout.FloatField("Item Label Extra Radius", pieMenu.itemLabelExtraRadius);

        int oldChildCount = pieMenu.CountSlices();
        int newChildCount = Mathf.Max(0, EditorGUILayout.IntField("Slice Count", oldChildCount));
        if (newChildCount != oldChildCount)
        {
            if (oldChildCount < newChildCount)
            {
                // New slices are appended after the existing ones.
                for (int childIndex = oldChildCount; childIndex < newChildCount; childIndex++)
                {
                    pieMenu.CreateSlice(null);
                }
            }
            else
            {
                // Removal runs from the last index down, so the indices of slices still to be
                // removed stay valid after each destroy. Going from 5 to 3 destroys index 4, then
                // index 3.
                for (int childIndex = oldChildCount - 1; childIndex >= newChildCount; childIndex--)
                {
                    PieMenuSlice oldSlice = pieMenu.GetSlice(childIndex);
                    pieMenu.DestroySlice(oldSlice, true);
                }
            }
            // The menu is refreshed from its child objects, then laid out again, so the new set of
            // slices takes its places.
            pieMenu.UpdateFromGameObjects();
            pieMenu.LayoutGameObjects();
            // From here on oldChildCount holds the current count, which the label and the slice
            // list use.
            oldChildCount = newChildCount;
            changed = true;
        }

        string label = oldChildCount + ((oldChildCount != 1) ? " Slices" : " Slice");
        float initialAngle = pieMenu.initialAngle * Mathf.Deg2Rad;
        // Rounds the angle, after PieMenu.NormalizeAngle, to the nearest whole degree by adding
        // 0.5 and flooring. For example, 44.6 becomes 45.
        int initialDegrees = (int)Mathf.Floor(0.5f + (Mathf.Rad2Deg * PieMenu.NormalizeAngle(initialAngle)));
        // Names common layouts. Two slices are always a Switch. Four slices at a multiple of 90
        // degrees are a Plus, and at any other multiple of 45 a Cross, because 90 is tested first.
        // Eight at a multiple of 45 are a Compass, and twelve at a multiple of 30 a Clock.
        switch (oldChildCount)
        {
            case 2:
                label += " (Switch)";
                break;

            case 4:
                if ((initialDegrees % 90) == 0)
                    label += " (Plus)";
                else if ((initialDegrees % 45) == 0)
                    label += " (Cross)";
                break;

            case 8:
                if ((initialDegrees % 45) == 0)
                    label += " (Compass)";
                break;

            case 12:
                if ((initialDegrees % 30) == 0)
                    label += " (Clock)";
                break;
        }

        slicesOpened = EditorGUILayout.Foldout(slicesOpened, label);
        if (slicesOpened)
        {
            EditorGUI.indentLevel = 3;

            if (oldChildCount == 0)
            {
                EditorGUILayout.LabelField("Slice", "(no slices)");
            }
            else
            {
                // -1 means no move was requested; InspectSlice sets both indices when a slice's
                // index is changed.
                int actionFromIndex = -1;
                int actionToIndex = -1;

                // itemsOpened must match the slice count so that each slice can pass its own
                // element by ref. On a resize the first min(old, new) states are kept, and any new
                // ones start closed.
                if (itemsOpened == null)
                {
                    itemsOpened = new bool[oldChildCount];
                }
                else if (itemsOpened.Length != oldChildCount)
                {
                    bool[] newItemsOpened = new bool[oldChildCount];
                    for (int copyCount = Mathf.Min(itemsOpened.Length, newItemsOpened.Length), itemOpenedIndex = 0; itemOpenedIndex < copyCount; itemOpenedIndex++)
                        newItemsOpened[itemOpenedIndex] = itemsOpened[itemOpenedIndex];
                    itemsOpened = newItemsOpened;
                }

                for (int childIndex = 0; childIndex < oldChildCount; childIndex++)
                {
                    PieMenuSlice slice = pieMenu.GetSlice(childIndex);

                    bool select = false;
                    // changed, actionFromIndex and actionToIndex are shared by all slices. If more
                    // than one slice requests a move in a pass, the last request overwrites the
                    // earlier ones.
                    PieMenuSliceEditor.InspectSlice(slice, 3, /* sliceEditor */ null, ref itemsOpened[childIndex], ref changed, ref select, ref actionFromIndex, ref actionToIndex);

                    EditorGUILayout.Space();
                }

                // The move is applied after the loop, so the slices are not reordered while they
                // are being walked.
                if (actionFromIndex != -1)
                {
                    pieMenu.ChangeSliceIndex(actionFromIndex, actionToIndex);
                    pieMenu.LayoutGameObjects();
                }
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

        // GUI.changed covers field edits, and changed covers slice count changes and flags raised
        // by InspectSlice. Marking the target dirty lets the editor save them.
        if (changed || GUI.changed)
        {
            EditorUtility.SetDirty(target);
        }
    }

    public void OnSceneGUI()
    {
        PieMenu pieMenu = (PieMenu)target;
        PieMenuRoot root = pieMenu.GetRoot();

        // Draws the whole root with this menu selected and no center, slice or item selected.
        PieMenuRootEditor.HandlePieMenuRootSceneGUI(root, pieMenu, /* center */ null, /* slice */ null, /* item */ null);
    }

    /// <summary>
    /// Draws one menu: the outer and inactive radius outlines, scaled by the root's editor scale in
    /// the menu's plane, in red when this is the selected menu and in white otherwise.
    /// </summary>
    public static void HandlePieMenuSceneGUI(PieMenu pieMenu, PieMenu selectedPieMenu, PieMenuCenter selectedCenter, PieMenuSlice selectedSlice, PieMenuItem selectedItem)
    {
        PieMenuRoot root = pieMenu.GetRoot();

        Handles.color = (pieMenu == selectedPieMenu) ? Color.red : Color.white;
        Handles.DrawWireDisc(pieMenu.gameObject.transform.position, pieMenu.gameObject.transform.up, pieMenu.radius * root.editorScale);
        Handles.DrawWireDisc(pieMenu.gameObject.transform.position, pieMenu.gameObject.transform.up, pieMenu.inactiveRadius * root.editorScale);

        if (pieMenu == selectedPieMenu)
        {
            if (pieMenu.center != null)
            {
                PieMenuCenterEditor.HandlePieMenuCenterSceneGUI(pieMenu.center, selectedCenter);
            }

            // Title and description are joined by a blank line. A literal backslash-n in the
            // description becomes a line break, so "a\\nb" shows on two lines.
            string label = "";
            if ((pieMenu.title != null) && (pieMenu.title != ""))
                label += pieMenu.title;
            if ((pieMenu.description != null) && (pieMenu.description != ""))
            {
                if (label != "")
                    label += "\n\n";
                label += pieMenu.description.Replace("\\n", "\n");
            }
            if (label != "")
                Handles.Label(pieMenu.gameObject.transform.position, label);

            // Only direct children that carry a PieMenuSlice are drawn; other children are
            // skipped.
            foreach (Transform child in pieMenu.gameObject.transform)
            {
                PieMenuSlice slice = child.gameObject.GetComponent<PieMenuSlice>();
                if (slice != null)
                    PieMenuSliceEditor.HandlePieMenuSliceSceneGUI(slice, selectedCenter, selectedSlice, selectedItem);
            }
        }
        else
        {
            // An unselected menu shows only its title.
            string label = "";
            if ((pieMenu.title != null) && (pieMenu.title != ""))
                label += pieMenu.title;
            if (label != "")
                Handles.Label(pieMenu.gameObject.transform.position, label);
        }
    }
}
