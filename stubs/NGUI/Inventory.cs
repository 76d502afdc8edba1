// Stand-in for the NGUI inventory example components that the Inspector++ inspectors are made for
// (UIItemSlot, UIEquipmentSlot, UIStorageSlot, UIItemStorage), with the InvEquipment and
// InvBaseItem types their fields refer to: fields only, as NGUI serializes them; no behaviour.
using System;
using UnityEngine;

[Serializable]
public class InvBaseItem
{
    public enum Slot
    {
        None,
        Weapon,
        Shield,
        Body,
        Shoulders,
        Bracers,
        Boots,
        Trinket,
    }
}

public class InvEquipment : MonoBehaviour
{
}

// Abstract in NGUI; concrete here so that its own inspector can be opened on one.
public class UIItemSlot : MonoBehaviour
{
    public UISprite icon;
    public UIWidget background;
    public UILabel label;
    public AudioClip grabSound;
    public AudioClip placeSound;
    public AudioClip errorSound;
}

public class UIEquipmentSlot : UIItemSlot
{
    public InvEquipment equipment;
    public InvBaseItem.Slot slot;
}

public class UIStorageSlot : UIItemSlot
{
    public UIItemStorage storage;
    public int slot;
}

public class UIItemStorage : MonoBehaviour
{
    public int maxItemCount = 8;
    public int maxRows = 4;
    public int maxColumns = 4;
    public GameObject template;
    public UIWidget background;
    public int spacing = 128;
    public int padding = 10;
}
