// Stand-in for the NGUI widget and panel types that the fields of the Inspector++ inspectors'
// components refer to (UIWidget, UISprite, UISlicedSprite, UILabel, UIDraggablePanel): fields
// only; none of them is inspected itself, so they hold nothing.
using UnityEngine;

public abstract class UIWidget : MonoBehaviour
{
}

public class UISprite : UIWidget
{
}

public class UISlicedSprite : UISprite
{
}

public class UILabel : UIWidget
{
}

public class UIDraggablePanel : MonoBehaviour
{
}
