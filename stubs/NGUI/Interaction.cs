// Stand-in for the NGUI camera, drag, drag-and-drop and mouse-driven components that the
// Inspector++ inspectors are made for: fields only, as NGUI serializes them; no behaviour.
using UnityEngine;

/// <summary>
/// Only the serialized settings are kept here: unlike NGUI's UICamera, this stub sends no mouse,
/// touch, keyboard or controller events to any object, whatever these flags say.
/// </summary>
public class UICamera : MonoBehaviour
{
    public bool useMouse = true;
    public bool useTouch = true;
    public bool useKeyboard = true;
    public bool useController = true;
    public LayerMask eventReceiverMask = -1;
    public float tooltipDelay = 1f;
    public bool stickyTooltip = true;
    public float mouseClickThreshold = 10f;
    public float touchClickThreshold = 40f;
    public float rangeDistance = -1f;
    public string scrollAxisName = "Mouse ScrollWheel";
    public string verticalAxisName = "Vertical";
    public string horizontalAxisName = "Horizontal";
    public KeyCode submitKey0 = KeyCode.Return;
    public KeyCode submitKey1 = KeyCode.JoystickButton0;
    public KeyCode cancelKey0 = KeyCode.Escape;
    public KeyCode cancelKey1 = KeyCode.JoystickButton1;
}

public class UIDragObject : MonoBehaviour
{
    public enum DragEffect
    {
        None,
        Momentum,
        MomentumAndSpring,
    }

    public Transform target;
    public Vector3 scale = new Vector3(1f, 1f, 0f);
    public float scrollWheelFactor;
    public bool restrictWithinPanel;
    public DragEffect dragEffect = DragEffect.MomentumAndSpring;
    public float momentumAmount = 35f;
}

public class UIDraggableCamera : MonoBehaviour
{
    public Transform rootForBounds;
    public Vector2 scale = Vector2.one;
    public float scrollWheelFactor;
    public UIDragObject.DragEffect dragEffect = UIDragObject.DragEffect.MomentumAndSpring;
    public float momentumAmount = 35f;
}

public class UIDragCamera : MonoBehaviour
{
    public UIDraggableCamera draggableCamera;
}

public class UIDragPanelContents : MonoBehaviour
{
    public UIDraggablePanel draggablePanel;
}

public class DragDropContainer : MonoBehaviour
{
}

public class DragDropItem : MonoBehaviour
{
    public GameObject prefab;
}

public class DragDropRoot : MonoBehaviour
{
}

public class PanWithMouse : MonoBehaviour
{
    public Vector2 degrees = new Vector2(5f, 3f);
    public float range = 1f;
}

public class SpinWithMouse : MonoBehaviour
{
    public Transform target;
    public float speed = 1f;
}

public class WindowAutoYaw : MonoBehaviour
{
    public int updateOrder;
    public Camera uiCamera;
    public float yawAmount = 20f;
}

public class WindowDragTilt : MonoBehaviour
{
    public int updateOrder;
    public float degrees = 30f;
}
