// Stand-in for UnityEngine.GUILayout, GUILayoutOption and GUILayoutUtility (Unity engine): the
// automatically laid out controls print their line of the text screen ("[Text]" for a button,
// the text for a label); layout groups and spaces print nothing (groups are only counted, see
// UserInput.openGroups), and the rects are made up: a 400 x 18 row every 20 pixels down, one per
// printed line of the pass.
namespace UnityEngine
{
    public sealed class GUILayoutOption
    {
        internal readonly string kind;
        internal readonly float value;

        internal GUILayoutOption(string kind, float value)
        {
            this.kind = kind;
            this.value = value;
        }
    }

    public static class GUILayout
    {
        public static GUILayoutOption Width(float width) { return new GUILayoutOption("Width", width); }
        public static GUILayoutOption Height(float height) { return new GUILayoutOption("Height", height); }
        public static GUILayoutOption MinWidth(float minWidth) { return new GUILayoutOption("MinWidth", minWidth); }
        public static GUILayoutOption MinHeight(float minHeight) { return new GUILayoutOption("MinHeight", minHeight); }

        public static bool Button(string text, params GUILayoutOption[] options)
        {
            return GUIScreen.Button(text);
        }

        public static bool Button(string text, GUIStyle style, params GUILayoutOption[] options)
        {
            return GUIScreen.Button(text);
        }

        public static bool Button(GUIContent content, params GUILayoutOption[] options)
        {
            return GUIScreen.Button(content.text);
        }

        public static void Label(string text, params GUILayoutOption[] options)
        {
            GUIScreen.PrefixLabel(text);
        }

        public static string TextField(string text, params GUILayoutOption[] options)
        {
            return GUIScreen.TextField(null, text, false);
        }

        public static void Space(float pixels) { }
        public static void FlexibleSpace() { }
        public static void BeginHorizontal(params GUILayoutOption[] options) { UserInput.openGroups++; }
        public static void EndHorizontal() { UserInput.openGroups--; }
        public static void BeginVertical(params GUILayoutOption[] options) { UserInput.openGroups++; }
        public static void BeginVertical(GUIStyle style, params GUILayoutOption[] options) { UserInput.openGroups++; }
        public static void EndVertical() { UserInput.openGroups--; }
    }

    public static class GUILayoutUtility
    {
        const float Row = 20;

        public static Rect GetRect(float width, float height, params GUILayoutOption[] options)
        {
            return new Rect(0, Row * UserInput.lines, width, height);
        }

        public static Rect GetRect(GUIContent content, GUIStyle style, params GUILayoutOption[] options)
        {
            Vector2 size = style.CalcSize(content);
            return GetRect(size.x, size.y);
        }

        /// <summary>The row of the last printed line.</summary>
        public static Rect GetLastRect()
        {
            return new Rect(0, Row * System.Math.Max(0, UserInput.lines - 1), 400, 18);
        }
    }
}
