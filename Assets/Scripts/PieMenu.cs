using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class PieMenu : MonoBehaviour
{
    public enum ItemLabelJustification {
        Center,
        Left,
        Right
    }

    public Hashtable instanceData;

    public string title;
    public string description;
    public Texture centerTexture;
    public float centerTextureSize = 0;  // pixels; 0 uses the texture's width
    public Texture defaultItemTexture;
    public float objectScale = 1;
    public PieMenuCenter center;
    public float centerScale = 1;
    public float radius = 40;  // pixels from the centre to the first item
    public float inactiveRadius = 20;  // pixels from the centre inside which nothing is current
    public bool clockwise = false;
    public float initialAngle = 0;  // degrees, direction of slice 0
    public ItemLabelJustification itemLabelJustification = ItemLabelJustification.Center;
    public float itemLabelExtraRadius = 0;  // pixels past the item along the slice direction

    public int button;  // runtime
    public bool buttonDown;  // runtime
    public float distance;  // runtime, pixels from the centre
    public PieMenuItem currentItem;  // runtime
    public PieMenuItem currentDisabledItem;  // runtime
    public bool noVisibleItemsUpdates;  // runtime

    [NonSerialized]
    public Vector2 position;  // runtime, screen pixels of the centre (y up, as Input.mousePosition)
    [NonSerialized]
    public object subject;  // runtime, what the popup was made for

    [SerializeField]
    private List<PieMenuSlice> slices = null;

    [NonSerialized]
    public List<PieMenuItem> visibleItems = null;  // runtime

    /*
     * Call CreatePieMenu to make a pie menu named key under the root, loaded from a table.
     */
    public static PieMenu CreatePieMenu(string key, Hashtable hashtable) {
        PieMenuRoot root = PieMenuRoot.GetRoot();
        GameObject obj = new GameObject();
        obj.name = key;
        obj.transform.parent = root.transform;
        obj.layer = root.objectLayer;

        PieMenu pieMenu = obj.AddComponent<PieMenu>();
        pieMenu.LoadFromJson(hashtable);
        pieMenu.LayoutGameObjects();
        return pieMenu;
    }

    /*
     * Call GetPieMenu to get the PieMenu of a transform. Searches up until it finds one.
     */
    public static PieMenu GetPieMenu(Transform transform) {
        while (transform != null) {
            PieMenu pieMenu = transform.gameObject.GetComponent<PieMenu>();
            if (pieMenu != null) {
                return pieMenu;
            }
            transform = transform.parent;
        }
        return null;
    }

    public PieMenuRoot GetRoot() {
        return PieMenuRoot.GetRoot();
    }

    // Gives the angle in radians within [0, 2 pi).
    public static float NormalizeAngle(float angle) {
        float fullTurn = 2 * Mathf.PI;
        angle = angle % fullTurn;
        if (angle < 0) {
            angle += fullTurn;
        }
        if (angle >= fullTurn) {
            angle = 0;
        }
        return angle;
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
            case "title":
                this.title = Model.ConvertToString(value);
                break;
            case "description":
                this.description = Model.ConvertToString(value);
                break;
            case "centerTexture":
                this.centerTexture = Model.ConvertToTexture(value);
                break;
            case "centerTextureSize":
                this.centerTextureSize = Model.ConvertToSingle(value);
                break;
            case "defaultItemTexture":
                this.defaultItemTexture = Model.ConvertToTexture(value);
                break;
            case "objectScale":
                this.objectScale = Model.ConvertToSingle(value);
                break;
            case "centerScale":
                this.centerScale = Model.ConvertToSingle(value);
                break;
            case "radius":
                this.radius = Model.ConvertToSingle(value);
                break;
            case "inactiveRadius":
                this.inactiveRadius = Model.ConvertToSingle(value);
                break;
            case "clockwise":
                this.clockwise = Model.ConvertToBool(value);
                break;
            case "initialAngle":
                this.initialAngle = Model.ConvertToSingle(value);
                break;
            case "itemLabelJustification":
                this.itemLabelJustification = Model.ConvertToEnum<ItemLabelJustification>(value);
                break;
            case "itemLabelExtraRadius":
                this.itemLabelExtraRadius = Model.ConvertToSingle(value);
                break;
            case "button":
                this.button = Model.ConvertToInt32(value);
                break;

            case "slices":
                this.SetSlicesFromJson(Model.ConvertToHashtableArray(value));
                break;
            default:
                Debug.Log("PieMenu LoadKeyValue got unexpected key '" + key + "' value '" + value + "'.");
                break;
        }
    }

    public void SetSlicesFromJson(Hashtable[] jsonArray) {
        // Rebuilds the visible items once at the end instead of once per slice and item.
        bool save = noVisibleItemsUpdates;
        noVisibleItemsUpdates = true;

        slices = new List<PieMenuSlice>();
        if (jsonArray != null) {
            foreach (Hashtable sliceData in jsonArray) {
                PieMenuSlice slice = CreateSlice(null);
                slice.LoadFromJson(sliceData);
            }
        }

        noVisibleItemsUpdates = save;
        UpdateVisibleItems();
    }

    // -------------
    // MARK: - slices
    // -------------

    public int CountSlices() {
        return slices == null ? 0 : slices.Count;
    }

    public PieMenuSlice GetSlice(int i) {
        if (slices == null || i < 0 || i >= slices.Count) {
            return null;
        }
        return slices[i];
    }

    public void ClearSlices() {
        if (slices == null) {
            slices = new List<PieMenuSlice>();
        }
        slices.Clear();
    }

    public void AddSlice(PieMenuSlice slice) {
        if (slices == null) {
            slices = new List<PieMenuSlice>();
        }
        slices.Add(slice);
        UpdateVisibleItems();
    }

    public void RemoveSlice(PieMenuSlice slice) {
        if (slice == null) {
            return;
        }
        if (slices == null || ! slices.Contains(slice)) {
            Debug.Log("PieMenu RemoveSlice given somebody else's slice.");
            return;
        }
        slices.Remove(slice);
        UpdateVisibleItems();
    }

    public void DestroySlice(PieMenuSlice slice, bool immediate) {
        if (slice == null) {
            return;
        }
        RemoveSlice(slice);
        if (immediate) {
            UnityEngine.Object.DestroyImmediate(slice.gameObject);
        } else {
            UnityEngine.Object.Destroy(slice.gameObject);
        }
    }

    // create a new PieMenuSlice object and add it to slices
    public PieMenuSlice CreateSlice(GameObject obj) {
        PieMenuRoot root = this.GetRoot();
        if (obj == null) {
            obj = new GameObject();
            obj.name = "PieMenuSlice";
        }
        obj.transform.parent = this.transform;
        obj.layer = root.objectLayer;

        PieMenuSlice slice = obj.GetComponent<PieMenuSlice>();
        if (slice == null) {
            slice = obj.AddComponent<PieMenuSlice>();
        }

        AddSlice(slice);

        return slice;
    }

    public void ChangeSliceIndex(int fromIndex, int toIndex) {
        // Moves one slice and shifts the slices between the two positions by one, as
        // PieMenuSlice.ChangeItemIndex does with items. Both indices must be in range.
        PieMenuSlice slice = slices[fromIndex];
        if (toIndex < fromIndex) {
            for (int i = fromIndex; i > toIndex; i--) {
                slices[i] = slices[i - 1];
            }
        } else {
            for (int i = fromIndex; i < toIndex; i++) {
                slices[i] = slices[i + 1];
            }
        }
        slices[toIndex] = slice;
    }

    public void UpdateVisibleItems() {
        if (noVisibleItemsUpdates) {
            return;
        }
        if (visibleItems == null) {
            visibleItems = new List<PieMenuItem>();
        } else {
            visibleItems.Clear();
        }
        if (slices == null) {
            return;
        }
        foreach (PieMenuSlice slice in slices) {
            if (slice != null) {
                slice.UpdateVisibleItems(visibleItems);
            }
        }
    }

    public void Layout() {
        int n = CountSlices();
        // A full turn divided among the slices, turning the other way when clockwise.
        float step = (n == 0) ? 0 : (2 * Mathf.PI / n);
        if (clockwise) {
            step = -step;
        }
        float angle0 = initialAngle * Mathf.Deg2Rad;
        for (int i = 0; i < n; i++) {
            PieMenuSlice slice = slices[i];
            if (slice != null) {
                slice.Layout(i, NormalizeAngle(angle0 + i * step));
            }
        }
    }

    [ContextMenu("Layout Game Objects")]
    public void LayoutGameObjects() {
        PieMenuRoot root = GetRoot();

        Layout();

        // Each slice is placed at the radius along its direction in the x-z plane, and lays out
        // its own items from there.
        int n = CountSlices();
        for (int i = 0; i < n; i++) {
            PieMenuSlice slice = GetSlice(i);
            if (slice == null) {
                continue;
            }
            float x = slice.dx * this.radius * root.editorScale;
            float y = slice.dy * this.radius * root.editorScale;
            slice.gameObject.transform.localPosition = new Vector3(x, 0, y);
            slice.LayoutGameObjects();
        }
    }

    [ContextMenu("Update From Game Objects")]
    public void UpdateFromGameObjects() {
        PieMenuRoot root = GetRoot();

        ClearSlices();

        // Slices are ordered by their angle from the initial angle, in the layout's direction, so
        // an order made by LayoutGameObjects is kept. Slices still at the centre, such as new
        // ones, come after the others in child order.
        List<PieMenuSlice> sliceList = new List<PieMenuSlice>();
        List<float> keys = new List<float>();
        float angle0 = initialAngle * Mathf.Deg2Rad;
        float sign = clockwise ? -1 : 1;
        foreach (Transform transform in this.transform) {
            PieMenuCenter pieMenuCenter = transform.gameObject.GetComponent<PieMenuCenter>();
            if (pieMenuCenter != null) {
                center = pieMenuCenter;
                continue;
            }
            PieMenuSlice slice = transform.gameObject.GetComponent<PieMenuSlice>();
            if (slice == null) {
                transform.gameObject.layer = root.objectLayer;
                slice = transform.gameObject.AddComponent<PieMenuSlice>();
            }
            Vector3 p = transform.localPosition;
            float key;
            if (p.x * p.x + p.z * p.z < 0.000001f) {
                key = 10 + sliceList.Count;
            } else {
                // The small bias keeps a slice lying at the initial angle from wrapping round to
                // nearly a full turn.
                key = NormalizeAngle(sign * (Mathf.Atan2(p.z, p.x) - angle0) + 0.001f);
            }
            sliceList.Add(slice);
            keys.Add(key);
        }

        PieMenuSlice[] sorted = sliceList.ToArray();
        Array.Sort(keys.ToArray(), sorted);

        foreach (PieMenuSlice slice in sorted) {
            AddSlice(slice);
        }
        foreach (PieMenuSlice slice in sorted) {
            slice.UpdateFromGameObjects();
        }

        LayoutGameObjects();

        UpdateVisibleItems();
    }

    // ---------------
    // MARK: - tracking
    // ---------------

    /*
     * Call Popup to show the menu centred on the mouse and make it the tracking menu. With
     * clickClick false the button is down now (press, drag, release selects); with clickClick
     * true it is up (the next press and release select).
     */
    public void Popup(int button, bool clickClick, object subject) {
        PieMenuRoot root = GetRoot();
        // Makes sure screenScale is measured before the items are laid out in pixels.
        root.GetCamera();

        this.button = button;
        this.buttonDown = ! clickClick;
        this.subject = subject;
        Vector3 mousePosition = Input.mousePosition;
        this.position = new Vector2(mousePosition.x, mousePosition.y);
        this.distance = 0;
        this.currentItem = null;
        this.currentDisabledItem = null;

        UpdateVisibleItems();
        for (int i = 0; i < CountSlices(); i++) {
            if (slices[i] != null) {
                slices[i].ResetItems();
            }
        }
        Layout();

        root.StartTracking(this);
        Track();
    }

    public void TrackDown() {
        buttonDown = true;
        Track();
    }

    public void TrackMove() {
        Track();
    }

    public void TrackUp() {
        buttonDown = false;
        Track();

        PieMenuRoot root = GetRoot();
        PieMenuItem item = currentItem;
        root.CancelTracking(this);

        // Nothing is selected inside the inactive radius or on a disabled item.
        if (item == null) {
            return;
        }

        if (item.subMenu != null && item.subMenu != string.Empty) {
            PieMenu subMenu = root.FindPieMenu(item.subMenu);
            if (subMenu == null) {
                Debug.Log("PieMenu " + name + " item '" + item.id + "' names missing sub-menu '" + item.subMenu + "'.");
                return;
            }
            // The button is already up, so the sub-menu tracks click-click from this centre.
            subMenu.Popup(button, true, subject);
            subMenu.position = this.position;
            subMenu.Track();
            return;
        }

        Debug.Log("PieMenu " + name + " selected item id '" + item.id + "' title '" + item.title + "'.");
        GameObject subjectObject = subject as GameObject;
        if (subjectObject == null && subject is Component) {
            subjectObject = ((Component) subject).gameObject;
        }
        if (subjectObject != null) {
            subjectObject.SendMessage("PieMenuItemSelected", item, SendMessageOptions.DontRequireReceiver);
        }
    }

    // Finds the current item from the mouse: the slice nearest in direction, then the item by
    // distance past the inactive radius.
    public void Track() {
        Vector3 mousePosition = Input.mousePosition;
        float dx = mousePosition.x - position.x;
        float dy = mousePosition.y - position.y;
        distance = Mathf.Sqrt(dx * dx + dy * dy);
        currentItem = null;
        currentDisabledItem = null;

        if (distance <= inactiveRadius || slices == null) {
            return;
        }

        PieMenuSlice nearest = null;
        float nearestDot = -2;
        foreach (PieMenuSlice slice in slices) {
            if (slice == null) {
                continue;
            }
            float dot = (slice.dx * dx + slice.dy * dy) / distance;
            if (dot > nearestDot) {
                nearestDot = dot;
                nearest = slice;
            }
        }
        if (nearest == null) {
            return;
        }

        PieMenuItem item = nearest.TrackItem();
        if (item == null) {
            return;
        }
        if (item.disabled) {
            currentDisabledItem = item;
        } else {
            currentItem = item;
        }
    }

    // --------------
    // MARK: - drawing
    // --------------

    public void OnGUI() {
        PieMenuRoot root = GetRoot();
        if (root.trackingPieMenu != this) {
            return;
        }

        // GUI y goes down from the top of the screen.
        float x = position.x;
        float y = Screen.height - position.y;

        if (centerTexture != null) {
            float size = (centerTextureSize > 0) ? centerTextureSize : centerTexture.width;
            GUI.DrawTexture(new Rect(x - size / 2, y - size / 2, size, size), centerTexture);
        }

        DrawText(x + root.titleOffsetX, y + root.titleOffsetY, title, root.titleFont,
            root.titleTopColor, root.titleUpperLeftColor, root.titleLowerRightColor, ItemLabelJustification.Center);
        DrawText(x + root.descriptionOffsetX, y + root.descriptionOffsetY, description, root.descriptionFont,
            root.descriptionTopColor, root.descriptionUpperLeftColor, root.descriptionLowerRightColor, ItemLabelJustification.Center);

        // The slices skip the current item, which is drawn last, on top.
        for (int i = 0; i < CountSlices(); i++) {
            if (slices[i] != null) {
                slices[i].Draw(true);
            }
        }
        if (currentItem != null) {
            currentItem.Draw(true);
        }
        if (currentDisabledItem != null) {
            currentDisabledItem.Draw(true);
        }

        foreach (PieMenuTracker tracker in GetComponents<PieMenuTracker>()) {
            tracker.GatherGameObjects(this.transform);
            tracker.Draw(true);
        }
    }

    // Draws text at a GUI point on the root's text background, with its upper-left and lower-right
    // shadows a pixel away and the top colour over them.
    public void DrawText(float x, float y, string text, Font font, Color topColor, Color upperLeftColor, Color lowerRightColor, ItemLabelJustification justification) {
        if (text == null || text == string.Empty) {
            return;
        }
        PieMenuRoot root = GetRoot();

        GUIStyle style = new GUIStyle();
        style.font = font;
        Vector2 size = style.CalcSize(new GUIContent(text));
        float left = x - size.x / 2;
        if (justification == ItemLabelJustification.Left) {
            left = x;
        } else if (justification == ItemLabelJustification.Right) {
            left = x - size.x;
        }
        Rect rect = new Rect(left, y - size.y / 2, size.x, size.y);

        if (root.textBackgroundTexture != null) {
            float marginX = root.textBackgroundLeftRightMargin;
            float marginY = root.textBackgroundTopBottomMargin;
            GUI.DrawTexture(new Rect(rect.x - marginX, rect.y - marginY, rect.width + 2 * marginX, rect.height + 2 * marginY), root.textBackgroundTexture);
        }

        style.normal.textColor = upperLeftColor;
        GUI.Label(new Rect(rect.x - 1, rect.y - 1, rect.width, rect.height), text, style);
        style.normal.textColor = lowerRightColor;
        GUI.Label(new Rect(rect.x + 1, rect.y + 1, rect.width, rect.height), text, style);
        style.normal.textColor = topColor;
        GUI.Label(rect, text, style);
    }
}
