/*
 * Base component whose virtual gathering and drawing hooks do nothing.
 */
using UnityEngine;

public class PieMenuTracker : MonoBehaviour
{
    public PieMenuTracker() {
    }
    
    public virtual void GatherGameObjects(Transform transform) {
    }

    public virtual void Draw(bool drawGUI) {
    }
}
