// Stand-in for UnityEngine.GUI and GUIUtility (Unity engine): plain static state (color, enabled,
// changed, tooltip, control names and focus) and the rect-placed controls, each printing one line
// of the text screen: "Label at (x, y, w, h): text", "Texture at (...): name", "Box at (...): text",
// and a help row "  (help) text" for an empty label that only carries a tooltip.
namespace UnityEngine
{
    public static class GUI
    {
        public static Color color = Color.white;
        public static bool enabled = true;
        public static bool changed;
        /// <summary>Stays empty: there is no mouse hovering over controls here.</summary>
        public static string tooltip = "";

        public static void SetNextControlName(string name)
        {
            GUIScreen.nextName = name;
        }

        public static void FocusControl(string name)
        {
            UserInput.focus = name ?? "";
        }

        public static string GetNameOfFocusedControl()
        {
            return UserInput.focus;
        }

        public static void Label(Rect position, string text)
        {
            Label(position, new GUIContent(text));
        }

        public static void Label(Rect position, string text, GUIStyle style)
        {
            Label(position, new GUIContent(text));
        }

        public static void Label(Rect position, GUIContent content, GUIStyle style)
        {
            Label(position, content);
        }

        public static void Label(Rect position, GUIContent content)
        {
            if (string.IsNullOrEmpty(content.text) && !string.IsNullOrEmpty(content.tooltip))
                UserInput.Print("  (help) " + GUIScreen.OneLine(content.tooltip));
            else
                UserInput.Print(("Label at " + GUIScreen.RectText(position) + ": " + GUIScreen.OneLine(content.text)).TrimEnd());
        }

        public static void DrawTexture(Rect position, Texture image)
        {
            UserInput.Print("Texture at " + GUIScreen.RectText(position) + ": " + (image != null ? image.name : "None"));
        }

        public static void Box(Rect position, string text)
        {
            Box(position, new GUIContent(text));
        }

        public static void Box(Rect position, GUIContent content)
        {
            UserInput.Print(("Box at " + GUIScreen.RectText(position) + ": " + GUIScreen.OneLine(content.text)).TrimEnd());
        }
    }

    public static class GUIUtility
    {
        static int lastControlID;

        public static int GetControlID(FocusType focus)
        {
            return ++lastControlID;
        }
    }
}
