// Stand-in for UnityEditor.EditorGUIUtility (Unity editor): label and field widths do not matter
// on the text screen, so LookLikeControls does nothing.
namespace UnityEditor
{
    public static class EditorGUIUtility
    {
        public static void LookLikeControls() { }
        public static void LookLikeControls(float labelWidth) { }
        public static void LookLikeControls(float labelWidth, float fieldWidth) { }
    }
}
