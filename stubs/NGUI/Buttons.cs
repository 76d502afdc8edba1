// Stand-in for the NGUI button, checkbox and event components that the Inspector++ inspectors are
// made for, with NGUI's AnimationOrTween enums: fields only, as NGUI serializes them; no behaviour.
using System;
using UnityEngine;
using AnimationOrTween;

namespace AnimationOrTween
{
    public enum Trigger
    {
        OnClick,
        OnHover,
        OnPress,
        OnHoverTrue,
        OnHoverFalse,
        OnPressTrue,
        OnPressFalse,
        OnActivate,
        OnActivateTrue,
        OnActivateFalse,
    }

    public enum Direction
    {
        Reverse = -1,
        Toggle = 0,
        Forward = 1,
    }

    public enum EnableCondition
    {
        DoNothing = 0,
        EnableThenPlay,
        IgnoreDisabledState,
    }

    public enum DisableCondition
    {
        DisableAfterReverse = -1,
        DoNotDisable = 0,
        DisableAfterForward = 1,
    }
}

public class UIButtonColor : MonoBehaviour
{
    public GameObject tweenTarget;
    public Color hover = new Color(0.6f, 1f, 0.2f, 1f);
    public Color pressed = Color.gray;
    public float duration = 0.2f;
}

/// <summary>
/// This is empty in the stub, unlike NGUI's UIButton, which adds members such as its isEnabled
/// property to UIButtonColor; here an inspector finds only the inherited color and tween fields.
/// </summary>
public class UIButton : UIButtonColor
{
}

public class UIButtonKeys : MonoBehaviour
{
    public bool startsSelected;
    public UIButtonKeys selectOnClick;
    public UIButtonKeys selectOnUp;
    public UIButtonKeys selectOnDown;
    public UIButtonKeys selectOnLeft;
    public UIButtonKeys selectOnRight;
}

public class UIButtonMessage : MonoBehaviour
{
    public enum Trigger
    {
        OnClick,
        OnMouseOver,
        OnMouseOut,
        OnPress,
        OnRelease,
        OnDoubleClick,
    }

    public GameObject target;
    public string functionName;
    public Trigger trigger = Trigger.OnClick;
    public bool includeChildren;
}

public class UIButtonOffset : MonoBehaviour
{
    public Transform tweenTarget;
    public Vector3 hover = Vector3.zero;
    public Vector3 pressed = new Vector3(2f, -2f, 0f);
    public float duration = 0.2f;
}

public class UIButtonRotation : MonoBehaviour
{
    public Transform tweenTarget;
    public Vector3 hover = Vector3.zero;
    public Vector3 pressed = Vector3.zero;
    public float duration = 0.2f;
}

public class UIButtonScale : MonoBehaviour
{
    public Transform tweenTarget;
    public Vector3 hover = new Vector3(1.1f, 1.1f, 1.1f);
    public Vector3 pressed = new Vector3(1.05f, 1.05f, 1.05f);
    public float duration = 0.2f;
}

public class UIButtonSound : MonoBehaviour
{
    public enum Trigger
    {
        OnClick,
        OnMouseOver,
        OnMouseOut,
        OnPress,
        OnRelease,
    }

    public AudioClip audioClip;
    public Trigger trigger = Trigger.OnClick;
    public float volume = 1f;
    public float pitch = 1f;
}

public class UIButtonPlayAnimation : MonoBehaviour
{
    public Animation target;
    public string clipName;
    public AnimationOrTween.Trigger trigger = AnimationOrTween.Trigger.OnClick;
    public Direction playDirection = Direction.Forward;
    public bool resetOnPlay;
    public bool clearSelection;
    public EnableCondition ifDisabledOnPlay = EnableCondition.DoNothing;
    public DisableCondition disableWhenFinished = DisableCondition.DoNotDisable;
    public GameObject eventReceiver;
    public string callWhenFinished;
}

public class UIButtonTween : MonoBehaviour
{
    public GameObject tweenTarget;
    public int tweenGroup;
    public AnimationOrTween.Trigger trigger = AnimationOrTween.Trigger.OnClick;
    public Direction playDirection = Direction.Forward;
    public bool resetOnPlay;
    public EnableCondition ifDisabledOnPlay = EnableCondition.DoNothing;
    public DisableCondition disableWhenFinished = DisableCondition.DoNotDisable;
    public bool includeChildren;
    public GameObject eventReceiver;
    public string callWhenFinished;
}

/// <summary>
/// This lacks NGUI's isChecked property, so code here can read only startsChecked, which nothing in
/// the stub updates.
/// </summary>
public class UICheckbox : MonoBehaviour
{
    public UISprite checkSprite;
    public Animation checkAnimation;
    public GameObject eventReceiver;
    public string functionName = "OnActivate";
    public bool startsChecked = true;
    public Transform radioButtonRoot;
    public bool optionCanBeNone;
}

public class UICheckboxControlledComponent : MonoBehaviour
{
    public MonoBehaviour target;
    public bool inverse;
}

public class UICheckboxControlledObject : MonoBehaviour
{
    public GameObject target;
    public bool inverse;
}

public class UIForwardEvents : MonoBehaviour
{
    public GameObject target;
    public bool onHover;
    public bool onPress;
    public bool onClick;
    public bool onDoubleClick;
    public bool onSelect;
    public bool onDrag;
    public bool onDrop;
    public bool onInput;
    public bool onSubmit;
}

// Unity serializes neither delegates nor System.Object fields, so these are [NonSerialized] here:
// the inspector's FindProperty finds none of them, as in Unity.
public class UIEventListener : MonoBehaviour
{
    /// <summary>
    /// The stub has no methods, unlike NGUI's UIEventListener, whose static Get(GameObject) finds
    /// or adds the listener on an object; code must add this stub with AddComponent instead.
    /// </summary>
    public delegate void VoidDelegate(GameObject go);
    public delegate void BoolDelegate(GameObject go, bool state);
    public delegate void FloatDelegate(GameObject go, float delta);
    public delegate void VectorDelegate(GameObject go, Vector2 delta);
    public delegate void StringDelegate(GameObject go, string text);
    public delegate void ObjectDelegate(GameObject go, GameObject draggedObject);

    [NonSerialized] public object parameter;
    [NonSerialized] public VoidDelegate onSubmit;
    [NonSerialized] public VoidDelegate onClick;
    [NonSerialized] public VoidDelegate onDoubleClick;
    [NonSerialized] public BoolDelegate onHover;
    [NonSerialized] public BoolDelegate onPress;
    [NonSerialized] public BoolDelegate onSelect;
    [NonSerialized] public FloatDelegate onScroll;
    [NonSerialized] public VectorDelegate onDrag;
    [NonSerialized] public ObjectDelegate onDrop;
    [NonSerialized] public StringDelegate onInput;
}
