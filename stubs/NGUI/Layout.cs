// Stand-in for the NGUI layout, camera-setup, text-list and tooltip components that the
// Inspector++ inspectors are made for (UIAnchor, UIStretch, UITable, UIRoot, UIOrthoCamera,
// UIViewport, UICursor, UITextList, UITooltip): fields only, as NGUI serializes them; no behaviour.
using System;
using UnityEngine;

public class UIAnchor : MonoBehaviour
{
    public enum Side
    {
        BottomLeft,
        Left,
        TopLeft,
        Top,
        TopRight,
        Right,
        BottomRight,
        Bottom,
        Center,
    }

    public Camera uiCamera;
    public Side side = Side.Center;
    public Vector2 relativeOffset = Vector2.zero;
    public float depthOffset;
    public bool halfPixelOffset = true;
}

public class UIStretch : MonoBehaviour
{
    public enum Style
    {
        None,
        Horizontal,
        Vertical,
        Both,
        BasedOnHeight,
    }

    public Camera uiCamera;
    public Style style = Style.None;
    public Vector2 relativeSize = Vector2.one;
}

public class UITable : MonoBehaviour
{
    public enum Direction
    {
        Down,
        Up,
    }

    public delegate void OnReposition();

    public int columns;
    public Direction direction = Direction.Down;
    public Vector2 padding = Vector2.zero;
    public bool sorted;
    public bool hideInactive = true;
    public bool repositionNow;
    public bool keepWithinPanel;
    // A delegate: Unity does not serialize it, so the inspector's FindProperty finds none.
    [NonSerialized] public OnReposition onReposition;
}

public class UIRoot : MonoBehaviour
{
    public bool automatic = true;
    public int manualHeight = 800;
}

public class UIOrthoCamera : MonoBehaviour
{
}

public class UIViewport : MonoBehaviour
{
    public Camera sourceCamera;
    public Transform topLeft;
    public Transform bottomRight;
    public float fullSize = 1f;
}

public class UICursor : MonoBehaviour
{
    public Camera uiCamera;
}

public class UITextList : MonoBehaviour
{
    public enum Style
    {
        Text,
        Chat,
    }

    public Style style = Style.Text;
    public UILabel textLabel;
    public float maxWidth;
    public float maxHeight;
    public int maxEntries = 50;
    public bool supportScrollWheel = true;
}

public class UITooltip : MonoBehaviour
{
    public Camera uiCamera;
    public UILabel text;
    public UISlicedSprite background;
    public float appearSpeed = 10f;
    public bool scalingTransitions = true;
}
