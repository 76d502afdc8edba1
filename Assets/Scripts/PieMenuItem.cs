/*
 * Holds one pie menu entry as a component under a slice, with its fields filled from a table one
 * key at a time and unknown keys only logged. Layout works out the item's offset in pixels from
 * the menu centre along its slice's direction. Draw adds that offset to the menu's screen
 * position, flips it into GUI coordinates, and draws the texture and a shadowed label there.
 * Disabled items are drawn in the disabled font and colours. ResetItem clears the runtime position
 * and distance before a popup.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class PieMenuItem : MonoBehaviour
{
    public Hashtable instanceData;

    public string title;
    public string description;
    public string id;
    public Texture texture;
    public string subMenu;  // key of the pie menu this item pops up
    public bool hidden;
    public bool disabled;
    public string disabledReason;
    public bool subMenuCenter;

    /// <summary>
    /// Layout stores its itemIndex argument here, which can differ from the visible index used for
    /// placement.
    /// </summary>
    public int index;  // runtime, position in the slice's full item list
    public float distance;  // runtime, distance from the slice, for sorting

    [NonSerialized]
    public Vector2 position;  // runtime, pixels from the menu centre (y up)

    // get parent slice
    public PieMenuSlice GetSlice() {
        return PieMenuSlice.GetSlice(this.transform);
    }

    public void LoadFromJson(Hashtable hashtable) {
        // The table object itself is kept, not copied, so later changes to it show through
        // instanceData.
        instanceData = hashtable;

        // Each key is cast to string, so a table with a non-string key throws here.
        foreach (string key in hashtable.Keys) {
            object value = hashtable[key];
            LoadKeyValue(key, value);
        }
    }

    public void LoadKeyValue(string key, object value) {
        switch (key) {
            case "title":
                this.title = Model.ConvertToString(value);
                break;
            case "description":
                this.description = Model.ConvertToString(value);
                break;
            case "id":
                this.id = Model.ConvertToString(value);
                break;
            case "texture":
                this.texture = Model.ConvertToTexture(value);
                break;
            case "subMenu":
                this.subMenu = Model.ConvertToString(value);
                break;
            case "hidden":
                this.hidden = Model.ConvertToBool(value);
                break;
            case "disabled":
                this.disabled = Model.ConvertToBool(value);
                break;
            case "disabledReason":
                this.disabledReason = Model.ConvertToString(value);
                break;
            case "subMenuCenter":
                this.subMenuCenter = Model.ConvertToBool(value);
                break;
            default:
                Debug.Log("PieMenuItem LoadKeyValue got unexpected key '" + key + "' value '" + value + "'.");
                break;
        }
    }

    public void Layout(int sliceIndex, int itemIndex) {
        this.index = itemIndex;

        PieMenuSlice slice = GetSlice();
        PieMenu pieMenu = slice.GetPieMenu();
        PieMenuRoot root = pieMenu.GetRoot();

        // Placed by its place among the visible items, which is what TrackItem picks by, at the
        // radius plus one item step (editor units made pixels by screenScale) per item.
        int visibleIndex = (slice.visibleItems == null) ? -1 : slice.visibleItems.IndexOf(this);
        // An item missing from the visible list, or a slice with no list yet, falls back to its
        // full item index.
        if (visibleIndex < 0) {
            visibleIndex = itemIndex;
        }
        // For example, radius 40, visibleIndex 2, distancePerItem 10 and screenScale 1 give r =
        // 60, so a slice with dx 0 and dy 1 puts the item at (0, 60).
        float r = pieMenu.radius + visibleIndex * slice.distancePerItem * root.screenScale;
        this.position = new Vector2(slice.dx * r, slice.dy * r);
    }

    public void Draw(bool drawGUI) {
        if (! drawGUI) {
            return;
        }
        PieMenuSlice slice = GetSlice();
        PieMenu pieMenu = slice.GetPieMenu();
        PieMenuRoot root = pieMenu.GetRoot();

        // GUI y goes down from the top of the screen.
        float x = pieMenu.position.x + position.x;
        // For example, Screen.height 600, a menu centre at y 100 and an item offset of 60 give a
        // GUI y of 440.
        float y = Screen.height - (pieMenu.position.y + position.y);

        Texture itemTexture = (texture != null) ? texture : pieMenu.defaultItemTexture;
        if (itemTexture != null) {
            // The texture is centred on the item point at its own pixel width and height.
            GUI.DrawTexture(new Rect(x - itemTexture.width / 2, y - itemTexture.height / 2, itemTexture.width, itemTexture.height), itemTexture);
        }

        float labelX = x + slice.dx * pieMenu.itemLabelExtraRadius + root.itemTitleOffsetX;
        // dy is subtracted because the label's y is already in downward GUI coordinates.
        float labelY = y - slice.dy * pieMenu.itemLabelExtraRadius + root.itemTitleOffsetY;
        if (disabled) {
            // An empty or null reason falls back to the title.
            string text = (disabledReason != null && disabledReason != string.Empty) ? disabledReason : title;
            pieMenu.DrawText(labelX, labelY, text, root.itemTitleDisabledFont,
                root.itemTitleDisabledTopColor, root.itemTitleDisabledUpperLeftColor, root.itemTitleDisabledLowerRightColor, pieMenu.itemLabelJustification);
        } else {
            pieMenu.DrawText(labelX, labelY, title, root.itemTitleFont,
                root.itemTitleTopColor, root.itemTitleUpperLeftColor, root.itemTitleLowerRightColor, pieMenu.itemLabelJustification);
        }
    }

    // Clears the runtime state before the menu pops up; Layout sets it again.
    public void ResetItem() {
        this.distance = 0;
        this.position = Vector2.zero;
    }

    public void GatherGameObjects(Transform parentTransform) {
        gameObject.transform.parent = parentTransform;
    }

    /// <summary>
    /// Orders items by ascending distance, as List.Sort expects.
    /// </summary>
    public static int CompareItemsByDistance(PieMenuItem a, PieMenuItem b) {
        return a.distance.CompareTo(b.distance);
    }
}
