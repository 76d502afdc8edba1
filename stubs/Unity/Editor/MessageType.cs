// Stand-in for UnityEditor.MessageType (Unity editor): the kind of a help box.
namespace UnityEditor
{
    public enum MessageType
    {
        None,
        Info,
        Warning,
        Error
    }
}
