using UnityEngine;

// The centre of a pie menu, as a child object of it.
public class PieMenuCenter : MonoBehaviour
{
    // get parent pie menu
    public PieMenu GetPieMenu() {
        return PieMenu.GetPieMenu(this.transform);
    }
}
