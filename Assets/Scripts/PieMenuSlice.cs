/*
 * Holds an ordered list of items placed along one ray out from the menu's center. Items come from
 * JSON or from child GameObjects. Setting, adding or removing items asks the parent PieMenu to
 * rebuild its visible items, and that rebuild refills visibleItems here with the items that are
 * not hidden. Layout gives the slice its angle and unit direction, LayoutGameObjects spaces item
 * objects along that direction, and TrackItem picks a visible item from the menu's distance.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class PieMenuSlice : MonoBehaviour
{
    /// <summary>
    /// The JSON table this slice was last loaded from, kept as given.
    /// </summary>
    public Hashtable instanceData;

    public string id;

    /// <summary>
    /// Set by Layout: the slice index, the angle in radians, and the angle's cosine and sine.
    /// </summary>
    public int sliceIndex;  // runtime
    public float angle;  // runtime
    public float dx;  // runtime
    public float dy;  // runtime
    
    /// <summary>
    /// Spacing between neighbouring items on the ray. LayoutGameObjects uses it to place objects,
    /// and TrackItem uses it to turn a distance into an item index.
    /// </summary>
    public float distancePerItem = 20;
    
    /// <summary>
    /// Null until first needed. GetItems, UpdateVisibleItems and SetItemsFromJson create the list,
    /// while AddItem, RemoveItem, ClearItems, ResetItems, Layout and GatherGameObjects expect it to
    /// exist already.
    /// </summary>
    [SerializeField]
    private List<PieMenuItem> items = null;

    /// <summary>
    /// The items that are neither null nor hidden, in list order; UpdateVisibleItems rebuilds it
    /// and it is not serialized.
    /// </summary>
    [NonSerialized]
    public List<PieMenuItem> visibleItems = null;  // runtime
    
    /*
     * Call GetSlice to get the PieMenuSlice of a transform. Searches up until it finds one.
     */
    public static PieMenuSlice GetSlice(Transform transform) {
        // Checks the given transform first, then each ancestor in turn; returns null when none of
        // them has a slice.
        while (transform != null) {
            PieMenuSlice slice = transform.gameObject.GetComponent<PieMenuSlice>();
            if (slice != null) {
                return slice;
            }
            transform = transform.parent;
        }
        return null;
    }
    
    public void LoadFromJson(Hashtable hashtable) {
        instanceData = hashtable;
        
        foreach (string key in hashtable.Keys) {
            object value = hashtable[key];
            LoadKeyValue(key, value);
        }
    }

    public void LoadKeyValue(string key, object value) {
        switch (key) {
            case "id":
                this.id = Model.ConvertToString(value);
                break;
            case "distancePerItem":
                this.distancePerItem = Model.ConvertToSingle(value);
                break;

            case "items":
                this.SetItemsFromJson(Model.ConvertToHashtableArray(value));
                break;
            default:
                Debug.Log("PieMenuSlice LoadKeyValue got unexpected key '" + key + "' value '" + value + "'.");
                break;
        }
    }
    
    public void SetItemsFromJson(Hashtable[] jsonArray) {
        PieMenu pieMenu = GetPieMenu();
        // Every CreateItem below calls AddItem and so UpdateVisibleItems. The flag is set around
        // the loop, then restored to its saved value rather than to false, and one
        // UpdateVisibleItems runs at the end.
        bool save = pieMenu.noVisibleItemsUpdates;
        pieMenu.noVisibleItemsUpdates = true;
        
        items = new List<PieMenuItem>();
        if (jsonArray != null) {
            foreach (Hashtable itemData in jsonArray) {
                // CreateItem appends each item before its data is loaded, so items keep the JSON
                // array order; a null array leaves the slice empty.
                PieMenuItem item = CreateItem(null);
                item.LoadFromJson(itemData);
            }
        }
        
        pieMenu.noVisibleItemsUpdates = save;
        pieMenu.UpdateVisibleItems();
    }
    
    // get parent pie menu
    public PieMenu GetPieMenu() {
        return PieMenu.GetPieMenu(this.transform);
    }
    
    public PieMenuRoot GetRoot() {
        return PieMenuRoot.GetRoot();
    }
    
    public void SetItems(List<PieMenuItem> items0) {
        PieMenu pieMenu = GetPieMenu();
        this.items = items0;
        pieMenu.UpdateVisibleItems();
    }
    
    public List<PieMenuItem> GetItems() {
        if (items == null) {
            items = new List<PieMenuItem>();
        }
        return items;
    }

    public int CountItems() {
        return items == null ? 0 : items.Count;
    }
    
    public PieMenuItem GetItem(int i) {
        if (items == null || i < 0 || i >= items.Count) {
            return null;
        }
        return items[i];
    }
    
    public void ClearItems() {
        // Does not rebuild visible items, so visibleItems keeps its old entries until the next
        // UpdateVisibleItems.
        items.Clear();
    }
    
    public void AddItem(PieMenuItem item) {
        PieMenu pieMenu = GetPieMenu();
        items.Add(item);
        pieMenu.UpdateVisibleItems();
    }
    
    public void RemoveItem(PieMenuItem item) {
        if (item == null) {
            return;
        }
        PieMenu pieMenu = GetPieMenu();
        // Only items in this slice's own list are removed; any other item is logged and left
        // alone.
        if (! items.Contains(item)) {
            Debug.Log("PieMenu RemoveItem given somebody else's item.");
            return;
        }
        items.Remove(item);
        pieMenu.UpdateVisibleItems();
    }
    
    public void DestroyItem(PieMenuItem item, bool immediate) {
        if (item == null) {
            return;
        }
        // The item is taken out of the list first, so the list never holds the destroyed object.
        // DestroyImmediate removes the object at once, while Destroy waits until the end of the
        // frame.
        RemoveItem(item);
        if (immediate) {
            UnityEngine.Object.DestroyImmediate(item.gameObject);
        } else {
            UnityEngine.Object.Destroy(item.gameObject);
        }
    }
    
    // create a new PieMenuItem object and add it to items
    public PieMenuItem CreateItem(GameObject obj) {
        PieMenuRoot root = this.GetRoot();
        if (obj == null) {
            obj = new GameObject();
            obj.name = "PieMenuItem";
            
            obj.transform.parent = this.transform;
            // Putting the object on objectLayer keeps it inside the root camera's culling mask.
            obj.layer = root.objectLayer;
        } else {
            obj.transform.parent = this.transform;
            obj.layer = root.objectLayer;
        }
        
        PieMenuItem item = obj.GetComponent<PieMenuItem>();
        if (item == null) {
            item = obj.AddComponent<PieMenuItem>();
        }

        AddItem(item);

        return item;
    }
    
    public void ChangeItemIndex(int fromIndex, int toIndex) {
        // Moves one item and shifts the ones between. For [A,B,C,D] with fromIndex 3 and toIndex
        // 1, the result is [A,D,B,C]. Both indices must be valid, and visible items are not
        // rebuilt.
        PieMenuItem item = items[fromIndex];
        if (toIndex < fromIndex) {
            for (int i = fromIndex; i > toIndex; i--) {
                items[i] = items[i - 1];
            }
        } else {
            for (int i = fromIndex; i < toIndex; i++) {
                items[i] = items[i + 1];
            }
        }
        items[toIndex] = item;
    }
    
    public int CountVisibleItems() {
        return visibleItems == null ? 0 : visibleItems.Count;
    }
    
    public PieMenuItem GetVisibleItem(int i) {
        if (visibleItems == null || i < 0 || i >= visibleItems.Count) {
            return null;
        }
        return visibleItems[i];
    }
    
    public void ResetItems() {
        foreach (PieMenuItem item in items) {
            item.ResetItem();
        }
    }
    
    public void UpdateVisibleItems(List<PieMenuItem> allVisibleItems) {
        if (items == null) {
            items = new List<PieMenuItem>();
        }
        if (visibleItems == null) {
            visibleItems = new List<PieMenuItem>();
        } else {
            visibleItems.Clear();
        }
        
        // Null entries, such as destroyed item objects, are skipped. Each visible item goes both
        // into this slice's list and into the menu-wide list passed in.
        foreach (PieMenuItem item in items) {
            if (item == null) {
                continue;
            }
            if (! item.hidden) {
                visibleItems.Add(item);
                allVisibleItems.Add(item);
            }
        }
    }

    public void Layout(int sliceIndex0, float angle0) {
        this.sliceIndex = sliceIndex0;
        this.angle = angle0;
        // The angle is in radians, so 0 gives the direction (1, 0) and pi/2 gives (0, 1).
        this.dx = Mathf.Cos(this.angle);
        this.dy = Mathf.Sin(this.angle);
        
        int itemIndex = 0;
        // Every item, hidden or not, is laid out with its index in the full list.
        foreach (PieMenuItem item in items) {
            item.Layout(this.sliceIndex, itemIndex);
            itemIndex++;
        }
    }

    public void Draw(bool drawGUI) {
        PieMenu pieMenu = GetPieMenu();
        
        foreach (PieMenuItem item in visibleItems) {
            // The current item is skipped here, because PieMenu.OnGUI draws it last, on top.
            if (item == pieMenu.currentItem || item == pieMenu.currentDisabledItem) {
                continue;
            }
            
            item.Draw(drawGUI);
        }
    }
    
    public PieMenuItem TrackItem() {
        int n = CountVisibleItems();
        if (n == 0) {
            return null;
        }
        
        PieMenu pieMenu = GetPieMenu();
        PieMenuRoot root = GetRoot();
        
        // For example, distance 100, inactiveRadius 20, screenScale 2 and distancePerItem 20 give
        // (80 / 2) / 20 = 2, which selects the third visible item.
        float t = ((pieMenu.distance - pieMenu.inactiveRadius) / root.screenScale) / this.distancePerItem;
        // The index is clamped to the visible range: a negative t, inside the inactive radius,
        // gives 0, and a t past the end gives the last item. A distancePerItem of zero or less
        // always gives 0.
        int i = (0 >= this.distancePerItem) ? 0 : Mathf.Max(0, Mathf.Min(visibleItems.Count - 1, (int) Mathf.Floor(t)));

        return visibleItems[i];
    }

    public void GatherGameObjects(Transform parentTransform) {
        // Reparents the slice under the given transform, then each item under the slice.
        gameObject.transform.parent = parentTransform;
        foreach (PieMenuItem item in items) {
            item.GatherGameObjects(gameObject.transform);
        }
    }
    
    [ContextMenu("Update From Game Objects")]
    public void UpdateFromGameObjects() {
        PieMenu pieMenu = GetPieMenu();
        PieMenuRoot root = GetRoot();
        
        ClearItems();
        
        List<PieMenuItem> itemList = new List<PieMenuItem>();
        foreach (Transform transform in this.transform) {
            PieMenuItem item = transform.gameObject.GetComponent<PieMenuItem>();
            if (item == null) {
                transform.gameObject.layer = root.objectLayer;
                item = transform.gameObject.AddComponent<PieMenuItem>();
            }
            // Only the distance in the horizontal x-z plane counts, and it decides only the order
            // of the items. LayoutGameObjects then moves every object to its place.
            item.distance = Mathf.Sqrt(transform.localPosition.x * transform.localPosition.x + transform.localPosition.z * transform.localPosition.z);
            itemList.Add(item);
        }
        
        itemList.Sort(PieMenuItem.CompareItemsByDistance);
        
        foreach (PieMenuItem item in itemList) {
            AddItem(item);
        }
        
        LayoutGameObjects();
        
        pieMenu.UpdateVisibleItems();
    }

    [ContextMenu("Layout Game Objects")]
    public void LayoutGameObjects() {
        PieMenuRoot root = GetRoot();
        
        int n = CountItems();
        
        Layout(this.sliceIndex, this.angle);
        
        for (int i = 0; i < n; i++) {
            PieMenuItem item = GetItem(i);
            if (item == null) {
                continue;
            }
            
            // Item i sits i * distancePerItem * editorScale along (dx, 0, dy). With dy 1, a
            // spacing of 20 and a scale of 1, item 2 lands at (0, 0, 40), and item 0 sits at the
            // slice origin.
            float x = i * this.dx * this.distancePerItem * root.editorScale;
            float y = i * this.dy * this.distancePerItem * root.editorScale;
            item.gameObject.transform.localPosition = new Vector3(x, 0, y);
        }
    }
}
