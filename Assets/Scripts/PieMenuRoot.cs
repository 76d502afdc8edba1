/*
 * Holds the single scene-wide settings object for all pie menus and the one orthographic camera
 * that draws them. GetRoot finds or creates a GameObject named PieMenuRoot and its component. That
 * component's Awake loads the PieMenuRoot JSON, applies each key through LoadKeyValue and builds
 * the menus listed under pieMenus. Menus are afterwards looked up as named child GameObjects of
 * the root by FindPieMenu and GetPieMenuKeys. Each frame, Update makes sure the camera exists and
 * drives whichever menu StartTracking last registered, turning mouse-button changes into
 * TrackDown, TrackUp or TrackMove calls.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PieMenuRoot : MonoBehaviour
{
    /// <summary>
    /// The shared instance. Awake sets it on the first component to wake, InitializePieMenuRoot
    /// sets it otherwise, and callers read it through GetRoot.
    /// </summary>
    public static PieMenuRoot root = null;
    
    /// <summary>
    /// The menu that Update feeds mouse input to, at most one at a time. StartTracking sets it and
    /// CancelTracking clears it, and PieMenuTarget opens no menu while it is set.
    /// </summary>
    public PieMenu trackingPieMenu = null;
    /// <summary>
    /// Either assigned in the inspector or created by GetCamera. If it is assigned beforehand,
    /// GetCamera neither configures it nor recomputes screenScale, which then stays at its default
    /// of 1.
    /// </summary>
    public Camera pieMenuCamera = null;
    /// <summary>
    /// A 1x1 texture in textBackgroundColor, rebuilt by that property's setter; it stays null until
    /// the setter first runs, for example when the JSON has no textBackgroundColor key.
    /// </summary>
    public Texture2D textBackgroundTexture = null;

    /// <summary>
    /// The whole table last read by LoadJSONProperties, kept after its keys have been applied.
    /// </summary>
    public Hashtable data;
    
    public GUISkin guiSkin;
    
    public Font titleFont;
    public Color titleTopColor;
    public Color titleUpperLeftColor;
    public Color titleLowerRightColor;
    public float titleOffsetX;
    public float titleOffsetY;
    
    public Font descriptionFont;
    public Color descriptionTopColor;
    public Color descriptionUpperLeftColor;
    public Color descriptionLowerRightColor;
    public float descriptionOffsetX;
    public float descriptionOffsetY;

    public Font itemTitleFont;
    public Color itemTitleTopColor;
    public Color itemTitleUpperLeftColor;
    public Color itemTitleLowerRightColor;
    
    public Font itemTitleDisabledFont;
    public Color itemTitleDisabledTopColor;
    public Color itemTitleDisabledUpperLeftColor;
    public Color itemTitleDisabledLowerRightColor;

    public float itemTitleOffsetX;
    public float itemTitleOffsetY;
    
    public Font itemDescriptionFont;
    public Color itemDescriptionTopColor;
    public Color itemDescriptionUpperLeftColor;
    public Color itemDescriptionLowerRightColor;
    
    public float itemDescriptionOffsetX;
    public float itemDescriptionOffsetY;
    
    public Font itemDescriptionDisabledFont;
    public Color itemDescriptionDisabledTopColor;
    public Color itemDescriptionDisabledUpperLeftColor;
    public Color itemDescriptionDisabledLowerRightColor;
    
    /// <summary>
    /// Backing field for textBackgroundColor. Assigning it directly, as the inspector does, does
    /// not rebuild textBackgroundTexture.
    /// </summary>
    public Color _textBackgroundColor = new Color(0, 0, 0, 1);
    public float textBackgroundLeftRightMargin = 4;  // size in pixels at 1 pie point
    public float textBackgroundTopBottomMargin = 2;  // size in pixels at 1 pie point
    
    /// <summary>
    /// Layer index from 0 to 31 that the created camera renders and that slices give their item
    /// objects. Layer 10 gives the culling mask 1 &lt;&lt; 10 = 1024. The mask is set only when
    /// GetCamera creates the camera, so later changes do not reach it.
    /// </summary>
    public int objectLayer = 10;
    
    public float objectDistance = 40;
    
    public float itemObjectDistance = 60;
    public float itemObjectSelectedDistance = 50;
    public float itemObjectScale = 1.0f;
    public float itemObjectCameraScale = 1.0f;
    
    public float animationMaxMoveSpeed = 0.1f;
    public float animationMaxMoveTime = 0.25f;
    public float animationMinDistance = 2;
    
    /// <summary>
    /// Multiplier on item spacing when PieMenuSlice.LayoutGameObjects places item objects.
    /// </summary>
    public float editorScale = 1;
    /// <summary>
    /// Screen pixels per world unit of the pie camera, computed in GetCamera;
    /// PieMenuSlice.TrackItem divides the menu's distance by it.
    /// </summary>
    public float screenScale = 1;
    
    /// <summary>
    /// Backing fields for the camera properties below. They reach the camera when GetCamera creates
    /// it or when a property is set.
    /// </summary>
    public float _cameraSize = 2.0f;
    public float _cameraDepth = 10;
    public float _cameraNearClipPlane = 0.1f;
    public float _cameraFarClipPlane = 100;
    
    /*
     * Call GetRoot to get the PieMenuRoot.
     */
    public static PieMenuRoot GetRoot() {
        InitializePieMenuRoot();
        return root;
    }

    /*
     * Call InitializePieMenuRoot to initialize the GameObject that holds the PieMenuRoot.
     */
    public static void InitializePieMenuRoot() {
        // Returns early once root is set, so the scene lookup runs only on the first call.
        if (root != null) {
            return;
        }
        // GameObject.Find only sees active objects, so an inactive PieMenuRoot object is not
        // reused and a new one is made.
        GameObject gameObject = GameObject.Find("PieMenuRoot");
        if (gameObject == null) {
            gameObject = new GameObject();
            gameObject.name = "PieMenuRoot";
        }
        root = gameObject.GetComponent<PieMenuRoot>();
        if (root == null) {
            // AddComponent runs Awake at once, and Awake already sets root, so this assignment
            // stores the same component.
            root = gameObject.AddComponent<PieMenuRoot>();
        }
    }
    
    void Awake() {
        // GetRoot sets root only after AddComponent returns, and the menus built while loading
        // call GetRoot, so the first root registers itself before it loads.
        if (root == null) {
            root = this;
        }
        // A second PieMenuRoot in the scene neither replaces root nor loads the JSON.
        if (root == this) {
            LoadJSONProperties();
        }
    }

    public Camera GetCamera() {
        // Setup runs once, while pieMenuCamera is null. Update calls this every frame, so the
        // camera appears on the first Update even if nothing else asks for it.
        if (pieMenuCamera == null) {
            pieMenuCamera = this.gameObject.GetComponent<Camera>();
            if (pieMenuCamera == null) {
                // A camera added here is orthographic and clears only depth, so it draws over
                // cameras rendered before it. It also renders only objectLayer.
                pieMenuCamera = gameObject.AddComponent<Camera>();
                
                pieMenuCamera.orthographic = true;
                pieMenuCamera.orthographicSize = cameraSize;
                pieMenuCamera.clearFlags = CameraClearFlags.Depth;
                
                pieMenuCamera.depth = cameraDepth;
                pieMenuCamera.nearClipPlane = cameraNearClipPlane;
                pieMenuCamera.farClipPlane = cameraFarClipPlane;

                pieMenuCamera.cullingMask = 1 << objectLayer;
            }
            
            {
                // Two screen points one pixel apart horizontally are converted into world space to
                // measure the world width of one pixel.
                Vector3 screenPoint0 = new Vector3(0, 0, pieMenuCamera.nearClipPlane);
                Vector3 worldPoint0 = pieMenuCamera.ScreenToWorldPoint(screenPoint0);
                Debug.Log("screenPoint0 " + screenPoint0.x + " " + screenPoint0.y + " " + screenPoint0.z + " worldPoint0 " + worldPoint0.x + " " + worldPoint0.y + " " + worldPoint0.z);

                Vector3 screenPoint1 = new Vector3(1, 0, pieMenuCamera.nearClipPlane);
                Vector3 worldPoint1 = pieMenuCamera.ScreenToWorldPoint(screenPoint1);
                Debug.Log("screenPoint1 " + screenPoint1.x + " " + screenPoint1.y + " " + screenPoint1.z + " worldPoint1 " + worldPoint1.x + " " + worldPoint1.y + " " + worldPoint1.z);
                
                Vector3 worldPointDelta = worldPoint1 - worldPoint0;
                Debug.Log("worldPointDelta " + worldPointDelta.x + " " + worldPointDelta.y + " " + worldPointDelta.z);
                
                // Inverting that width gives pixels per world unit. For an orthographic size of 2
                // on an 800-pixel-high view, the view is 4 units tall and a pixel is 0.005 units
                // wide, so screenScale becomes 200.
                screenScale = 1.0f / Mathf.Abs(worldPointDelta.x);
                
                Debug.Log("editorScale " + editorScale);
                
                Debug.Log("orthographicSize " + pieMenuCamera.orthographicSize + " aspect " + pieMenuCamera.aspect);
                
                Debug.Log("rect " + pieMenuCamera.rect + " pixelRect " + pieMenuCamera.pixelRect + " pixelWidthHeight " + pieMenuCamera.pixelWidth + " " + pieMenuCamera.pixelHeight);
                Debug.Log("cameraToWorldMatrix " + pieMenuCamera.cameraToWorldMatrix);
                Debug.Log("worldToCameraMatrix " + pieMenuCamera.worldToCameraMatrix);
            }
        }
        return pieMenuCamera;
    }

    /*
     * Call LoadJSONProperties to load values from a PieMenuRoot.json file.
     */
    public void LoadJSONProperties() {
        // The top level must be a JSON object, read back as a Hashtable with string keys.
        data = (Hashtable) Model.LoadSkinnedJsonFile("PieMenuRoot");
        this.OnBeforeLoadFromJson(data);
        // Keys are applied in Hashtable order, not in file order, so no key can rely on another
        // being loaded first.
        foreach (string key in data.Keys) {
            object value = data[key];
            LoadKeyValue(key, value);
        }
        this.OnAfterLoadFromJson(data);
    }

    public void SaveJSONProperties() {
        Debug.Log("PieMenuRoot SaveJSONProperties: TODO");
    }

    /* BEGIN JSON FROM AND TO hastables */

    public void OnBeforeLoadFromJson(Hashtable hashtable) {
    }

    /// <summary>
    /// Maps one JSON key to its field; unknown keys are logged and skipped, and type is ignored.
    /// Camera keys go through the properties so a live camera updates too, and textBackgroundColor
    /// goes through its setter so the texture is rebuilt.
    /// </summary>
    public void LoadKeyValue(string key, object value) {
        switch (key) {
            case "type":
                // ignore
                break;
            case "guiSkin":
                this.guiSkin = Model.ConvertToGUISkin(value);
                break;

            case "textBackgroundColor":
                this.textBackgroundColor = Model.ConvertToColor(value);
                break;
            case "textBackgroundLeftRightMargin":
                this.textBackgroundLeftRightMargin = Model.ConvertToSingle(value);
                break;
            case "textBackgroundTopBottomMargin":
                this.textBackgroundTopBottomMargin = Model.ConvertToSingle(value);
                break;

            case "titleFont":
                this.titleFont = Model.ConvertToFont(value);
                break;
            case "titleTopColor":
                this.titleTopColor = Model.ConvertToColor(value);
                break;
            case "titleUpperLeftColor":
                this.titleUpperLeftColor = Model.ConvertToColor(value);
                break;
            case "titleLowerRightColor":
                this.titleLowerRightColor = Model.ConvertToColor(value);
                break;
            case "titleOffsetX":
                this.titleOffsetX = Model.ConvertToSingle(value);
                break;
            case "titleOffsetY":
                this.titleOffsetY = Model.ConvertToSingle(value);
                break;
            case "descriptionFont":
                this.descriptionFont = Model.ConvertToFont(value);
                break;
            case "descriptionTopColor":
                this.descriptionTopColor = Model.ConvertToColor(value);
                break;
            case "descriptionUpperLeftColor":
                this.descriptionUpperLeftColor = Model.ConvertToColor(value);
                break;
            case "descriptionLowerRightColor":
                this.descriptionLowerRightColor = Model.ConvertToColor(value);
                break;
            case "descriptionOffsetX":
                this.descriptionOffsetX = Model.ConvertToSingle(value);
                break;
            case "descriptionOffsetY":
                this.descriptionOffsetY = Model.ConvertToSingle(value);
                break;
                
            case "itemTitleFont":
                this.itemTitleFont = Model.ConvertToFont(value);
                break;
            case "itemTitleTopColor":
                this.itemTitleTopColor = Model.ConvertToColor(value);
                break;
            case "itemTitleUpperLeftColor":
                this.itemTitleUpperLeftColor = Model.ConvertToColor(value);
                break;
            case "itemTitleLowerRightColor":
                this.itemTitleLowerRightColor = Model.ConvertToColor(value);
                break;
            case "itemTitleDisabledFont":
                this.itemTitleDisabledFont = Model.ConvertToFont(value);
                break;
            case "itemTitleDisabledTopColor":
                this.itemTitleDisabledTopColor = Model.ConvertToColor(value);
                break;
            case "itemTitleDisabledUpperLeftColor":
                this.itemTitleDisabledUpperLeftColor = Model.ConvertToColor(value);
                break;
            case "itemTitleDisabledLowerRightColor":
                this.itemTitleDisabledLowerRightColor = Model.ConvertToColor(value);
                break;
            case "itemTitleOffsetX":
                this.itemTitleOffsetX = Model.ConvertToSingle(value);
                break;
            case "itemTitleOffsetY":
                this.itemTitleOffsetY = Model.ConvertToSingle(value);
                break;
            case "itemDescriptionFont":
                this.itemDescriptionFont = Model.ConvertToFont(value);
                break;
            case "itemDescriptionTopColor":
                this.itemDescriptionTopColor = Model.ConvertToColor(value);
                break;
            case "itemDescriptionUpperLeftColor":
                this.itemDescriptionUpperLeftColor = Model.ConvertToColor(value);
                break;
            case "itemDescriptionLowerRightColor":
                this.itemDescriptionLowerRightColor = Model.ConvertToColor(value);
                break;
            case "itemDescriptionDisabledFont":
                this.itemDescriptionDisabledFont = Model.ConvertToFont(value);
                break;
            case "itemDescriptionDisabledTopColor":
                this.itemDescriptionDisabledTopColor = Model.ConvertToColor(value);
                break;
            case "itemDescriptionDisabledUpperLeftColor":
                this.itemDescriptionDisabledUpperLeftColor = Model.ConvertToColor(value);
                break;
            case "itemDescriptionDisabledLowerRightColor":
                this.itemDescriptionDisabledLowerRightColor = Model.ConvertToColor(value);
                break;
            case "itemDescriptionOffsetX":
                this.itemDescriptionOffsetX = Model.ConvertToSingle(value);
                break;
            case "itemDescriptionOffsetY":
                this.itemDescriptionOffsetY = Model.ConvertToSingle(value);
                break;
            
            case "objectLayer":
                this.objectLayer = Model.ConvertToInt32(value);
                break;
                
            case "objectDistance":
                this.objectDistance = Model.ConvertToSingle(value);
                break;
            
            case "itemObjectDistance":
                this.itemObjectDistance = Model.ConvertToSingle(value);
                break;
            case "itemObjectSelectedDistance":
                this.itemObjectSelectedDistance = Model.ConvertToSingle(value);
                break;
            case "itemObjectScale":
                this.itemObjectScale = Model.ConvertToSingle(value);
                break;
            case "itemObjectCameraScale":
                this.itemObjectCameraScale = Model.ConvertToSingle(value);
                break;
            
            case "animationMaxMoveSpeed":
                this.animationMaxMoveSpeed = Model.ConvertToSingle(value);
                break;
            case "animationMaxMoveTime":
                this.animationMaxMoveTime = Model.ConvertToSingle(value);
                break;
            case "animationMinDistance":
                this.animationMinDistance = Model.ConvertToSingle(value);
                break;
            
            case "editorScale":
                this.editorScale = Model.ConvertToSingle(value);
                break;

            case "cameraSize":
                this.cameraSize = Model.ConvertToSingle(value);
                break;
            case "cameraDepth":
                this.cameraDepth = Model.ConvertToSingle(value);
                break;
            case "cameraNearClipPlane":
                this.cameraNearClipPlane = Model.ConvertToSingle(value);
                break;
            case "cameraFarClipPlane":
                this.cameraFarClipPlane = Model.ConvertToSingle(value);
                break;


            case "pieMenus":
                this.SetPieMenusFromJson(value);
                break;
            default:
                Debug.Log("PieMenuRoot LoadKeyValue got unexpected key '" + key + "' value '" + value + "'.");
                break;
        }
    }
    
    public void OnAfterLoadFromJson(Hashtable hashtable) {
    }

    /// <summary>
    /// Setting the color builds a new 1x1 texture holding that one pixel, but only when there is no
    /// texture yet or the color differs; setting an equal color keeps the existing texture. Apply
    /// uploads the pixel so the texture can be drawn.
    /// </summary>
    public Color textBackgroundColor {
        get { 
            return _textBackgroundColor;
        }
        
        set {
            if (textBackgroundTexture == null || _textBackgroundColor != value) {
                _textBackgroundColor = value;

                textBackgroundTexture = new Texture2D(1, 1);
                textBackgroundTexture.SetPixel(0, 0, value);
                textBackgroundTexture.wrapMode = TextureWrapMode.Repeat;
                textBackgroundTexture.Apply();
            }
        }
    }
    
    /// <summary>
    /// Each camera setter stores the value and, if the camera already exists, pushes it straight to
    /// the camera. Before the camera exists, GetCamera reads the stored value when it creates the
    /// camera.
    /// </summary>
    public float cameraSize {
        get {
            return _cameraSize;
        }
        
        set {
            _cameraSize = value;
            if (pieMenuCamera != null) {
                pieMenuCamera.orthographicSize = value;
            }
        }
    }
    
    public float cameraDepth {
        get {
            return _cameraDepth;
        }
        
        set {
            _cameraDepth = value;
            if (pieMenuCamera != null) {
                pieMenuCamera.depth = value;
            }
        }
    }
    
    public float cameraNearClipPlane {
        get {
            return _cameraNearClipPlane;
        }
        
        set {
            _cameraNearClipPlane = value;
            if (pieMenuCamera != null) {
                pieMenuCamera.nearClipPlane = value;
            }
        }
    }
    
    public float cameraFarClipPlane {
        get {
            return _cameraFarClipPlane;
        }
        
        set {
            _cameraFarClipPlane = value;
            if (pieMenuCamera != null) {
                pieMenuCamera.farClipPlane = value;
            }
        }
    }
    
    /// <summary>
    /// Expects an object whose keys are menu names and whose values are property tables. Each pair
    /// is handed to PieMenu.CreatePieMenu, with the name as the key.
    /// </summary>
    public void SetPieMenusFromJson(object obj) {
        Hashtable hashtable = (Hashtable) obj;
        foreach (string key in hashtable.Keys) {
            Hashtable pieProperties = (Hashtable) hashtable[key];
            PieMenu.CreatePieMenu(key, pieProperties);
        }
    }
    
    /// <summary>
    /// Searches the root's direct children by name, and a key containing slashes is read as a path.
    /// Returns null when no child matches or the matching child has no PieMenu.
    /// </summary>
    public PieMenu FindPieMenu(string key) {
        Transform transform = this.transform.Find(key);
        if (transform == null) {
            return null;
        }
        return transform.gameObject.GetComponent<PieMenu>();
    }

    // -------------------------
    // MARK: - MonoBehaviour API
    // -------------------------
    
    public void Update() {
        GetCamera();
        
        if (trackingPieMenu == null) {
            return;
        }
        
        // get mouse button
        bool buttonIsDown = Input.GetMouseButton(trackingPieMenu.button);
        // If the live button state differs from the menu's buttonDown, this frame is a press or a
        // release; otherwise it is a move. Exactly one Track call is made per frame, and the edge
        // test depends on buttonDown matching the state last handled.
        if (trackingPieMenu.buttonDown != buttonIsDown) {
            if (buttonIsDown) {
                trackingPieMenu.TrackDown();
            } else {
                trackingPieMenu.TrackUp();
            }
        } else {
            trackingPieMenu.TrackMove();
        }
        
    }

    // ----------------------------
    // MARK: - initialize utilities
    // ----------------------------
    
    public void StartTracking(PieMenu pieMenu) {
        // Only one menu tracks at a time. Starting a new one unregisters the previous one through
        // CancelTracking, which only clears this field.
        if (trackingPieMenu != null) {
            CancelTracking(trackingPieMenu);
        }
        trackingPieMenu = pieMenu;
    }
    
    public void CancelTracking(PieMenu pieMenu) {
        // Ignores any menu other than the current one, so a late cancel from an older menu cannot
        // stop a newer one.
        if (pieMenu == trackingPieMenu) {
            trackingPieMenu = null;
        }
    }
    
    public List<string> GetPieMenuKeys() {
        List<string> keys = new List<string>();
        
        // Scans only direct children that carry a PieMenu, in child order. A repeated name is
        // logged and listed only once.
        foreach (Transform transform in this.transform) {
            if (transform.gameObject.GetComponent<PieMenu>() == null) {
                continue;
            }
            
            string key = transform.gameObject.name;
            
            if (keys.Contains(key)) {
                Debug.Log("PieMenuRoot GetPieMenuKeys duplicate PieMenu GameObject name: " + key);
            } else {
                keys.Add(key);
            }
        }
        
        return keys;
    }
}
