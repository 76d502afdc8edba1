// Stand-in for the NGUI tween components that the Inspector++ inspectors are made for (UITweener
// and its subclasses): fields only, as NGUI serializes them; no behaviour.
using UnityEngine;

// Abstract in NGUI; concrete here so that its own inspector can be opened on one.
public class UITweener : MonoBehaviour
{
    public enum Method
    {
        Linear,
        EaseIn,
        EaseOut,
        EaseInOut,
        BounceIn,
        BounceOut,
    }

    public enum Style
    {
        Once,
        Loop,
        PingPong,
    }

    public Method method = Method.Linear;
    public Style style = Style.Once;
    public float duration = 1f;
    public bool steeperCurves;
    public int tweenGroup;
    public GameObject eventReceiver;
    public string callWhenFinished;
}

public class TweenPosition : UITweener
{
    public Vector3 from;
    public Vector3 to;
}

public class TweenRotation : UITweener
{
    public Vector3 from;
    public Vector3 to;
}

public class TweenScale : UITweener
{
    public Vector3 from = Vector3.one;
    public Vector3 to = Vector3.one;
    public bool updateTable;
}

public class TweenColor : UITweener
{
    public Color from = Color.white;
    public Color to = Color.white;
}

public class TweenTransform : UITweener
{
    public Transform from;
    public Transform to;
}

public class TweenVolume : UITweener
{
    public float from;
    public float to = 1f;
}
