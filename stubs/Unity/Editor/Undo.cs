// Stand-in for UnityEditor.Undo (Unity editor): there is no undo history; a recorded step is
// logged as one line.
using UnityEngine;

namespace UnityEditor
{
    public sealed class Undo
    {
        public static void RegisterUndo(Object objectToUndo, string name)
        {
            Debug.Log("Undo recorded: " + name + " (" + objectToUndo + ")");
        }
    }
}
