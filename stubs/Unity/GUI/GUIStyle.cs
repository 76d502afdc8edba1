// Stand-in for UnityEngine.GUIStyle, GUIStyleState, GUIContent, GUISkin and TextAnchor (Unity
// engine): plain data; a style named by a string (as in GUILayout.BeginVertical("box")) keeps only
// its name, and CalcSize makes a size up from the text's length and line count.
namespace UnityEngine
{
    public enum TextAnchor
    {
        UpperLeft, UpperCenter, UpperRight,
        MiddleLeft, MiddleCenter, MiddleRight,
        LowerLeft, LowerCenter, LowerRight
    }

    public class GUIStyleState
    {
        public Color textColor = Color.black;
    }

    public class GUIStyle
    {
        public string name = "";
        public Font font;
        public GUIStyleState normal = new GUIStyleState();
        public TextAnchor alignment;
        public float fixedWidth;
        public float fixedHeight;
        public bool wordWrap;

        public GUIStyle()
        {
        }

        public GUIStyle(GUIStyle other)
        {
            name = other.name;
            font = other.font;
            normal = new GUIStyleState { textColor = other.normal.textColor };
            alignment = other.alignment;
            fixedWidth = other.fixedWidth;
            fixedHeight = other.fixedHeight;
            wordWrap = other.wordWrap;
        }

        public static implicit operator GUIStyle(string styleName)
        {
            return new GUIStyle { name = styleName };
        }

        /// <summary>8 pixels a character of the longest line, 16 a line; a fixed size wins.</summary>
        public Vector2 CalcSize(GUIContent content)
        {
            string[] lines = (content.text ?? "").Split('\n');
            int longest = 0;
            foreach (string line in lines)
                longest = System.Math.Max(longest, line.Length);
            return new Vector2(fixedWidth > 0 ? fixedWidth : 8 * longest, fixedHeight > 0 ? fixedHeight : 16 * lines.Length);
        }
    }

    public class GUIContent
    {
        public static GUIContent none { get { return new GUIContent(); } }

        public string text = "";
        public string tooltip = "";
        public Texture image;

        public GUIContent()
        {
        }

        public GUIContent(string text)
        {
            this.text = text ?? "";
        }

        public GUIContent(string text, string tooltip)
        {
            this.text = text ?? "";
            this.tooltip = tooltip ?? "";
        }
    }

    /// <summary>Only loaded and assigned by the scripts.</summary>
    public class GUISkin : ScriptableObject
    {
    }
}
