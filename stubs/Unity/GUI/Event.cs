// Stand-in for UnityEngine.Event, EventType and FocusType (Unity engine): the current GUI event,
// made fresh by UserInput.NewPass for each pass as a Repaint carrying the queued key.
namespace UnityEngine
{
    public enum EventType
    {
        MouseDown = 0,
        MouseUp = 1,
        MouseDrag = 3,
        KeyDown = 4,
        KeyUp = 5,
        Repaint = 7,
        Layout = 8,
        Used = 12
    }

    public enum FocusType
    {
        Keyboard = 1,
        Passive = 2
    }

    public class Event
    {
        public static Event current = new Event { type = EventType.Repaint };

        public EventType type;
        public KeyCode keyCode;
        public Vector2 mousePosition;

        public void Use()
        {
            type = EventType.Used;
        }

        public EventType GetTypeForControl(int controlID)
        {
            return type;
        }
    }
}
