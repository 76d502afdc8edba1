// Stand-in for the UnityEditorInternal namespace (Unity editor): the project only imports it, so
// one empty type is enough for the namespace to exist.
namespace UnityEditorInternal
{
    public static class InternalEditorUtility
    {
    }
}
