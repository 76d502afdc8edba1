// Stand-in for UnityEditor.EditorUtility (Unity editor): there are no saved scenes or assets, so
// marking an object dirty has nothing to do.
using UnityEngine;

namespace UnityEditor
{
    public sealed class EditorUtility
    {
        public static void SetDirty(Object target)
        {
        }
    }
}
