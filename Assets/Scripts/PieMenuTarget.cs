/*
 * Opens a pie menu while the pointer is over this object's collider and the chosen mouse button is
 * held, unless some menu is already tracking.
 */
using UnityEngine;

public class PieMenuTarget : MonoBehaviour
{
    public string pieMenuId;
    public PieMenu pieMenu;
    public int pieMenuButton;
    public object pieMenuSubject;
    
    public bool mouseOver;
    
    void OnMouseEnter() {
        mouseOver = true;
    }
    
    void OnMouseExit() {
        mouseOver = false;
    }

    void Update() {
        PieMenuRoot root = PieMenuRoot.GetRoot();
        
        if (root.trackingPieMenu != null) {
            return;
        }
        
        if (pieMenu == null && (pieMenuId == null || pieMenuId == string.Empty)) {
            return;
        }
        
        // The menu and the subject are filled in on first use and then kept; the subject defaults
        // to this GameObject.
        if (mouseOver && Input.GetMouseButton(pieMenuButton)) {
            if (pieMenuSubject == null) {
                pieMenuSubject = this.gameObject;
            }
            if (pieMenu == null) {
                pieMenu = root.FindPieMenu(pieMenuId);
            }
            if (pieMenu != null) {
                pieMenu.Popup(pieMenuButton, false, pieMenuSubject);
            }
        }
    }
}
