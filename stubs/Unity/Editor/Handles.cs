// Stand-in for UnityEditor.Handles and HandleUtility (Unity editor): scene-view drawing prints one
// line each ("Wire disc at (x, y, z) radius r", "Label at (x, y, z): text"); the position, rotation
// and scale handles and Disc print their value and return it, or the input queued for
// "PositionHandle", "RotationHandle" (Euler angles), "ScaleHandle" or "Disc" (Euler angles) as "x,y,z".
using UnityEngine;

namespace UnityEditor
{
    public sealed class Handles
    {
        public static Color color = Color.white;

        public static void DrawLine(Vector3 p1, Vector3 p2)
        {
            UserInput.Print("Line from " + V(p1) + " to " + V(p2));
        }

        public static void DrawWireDisc(Vector3 center, Vector3 normal, float radius)
        {
            UserInput.Print("Wire disc at " + V(center) + " radius " + N(radius));
        }

        public static void DrawSolidDisc(Vector3 center, Vector3 normal, float radius)
        {
            UserInput.Print("Solid disc at " + V(center) + " radius " + N(radius));
        }

        public static Quaternion Disc(Quaternion rotation, Vector3 position, Vector3 axis, float size, bool cutoffPlane, float snap)
        {
            rotation = TakeRotation("Disc", rotation);
            UserInput.Print("Disc at " + V(position) + " radius " + N(size));
            return rotation;
        }

        public static void Label(Vector3 position, string text)
        {
            UserInput.Print("Label at " + V(position) + ": " + GUIScreen.OneLine(text));
        }

        public static Vector3 PositionHandle(Vector3 position, Quaternion rotation)
        {
            string input;
            if (GUIScreen.Take("PositionHandle", out input)) GUIScreen.ParseVector3(input, ref position);
            UserInput.Print("PositionHandle " + V(position));
            return position;
        }

        public static Quaternion RotationHandle(Quaternion rotation, Vector3 position)
        {
            rotation = TakeRotation("RotationHandle", rotation);
            UserInput.Print("RotationHandle " + V(rotation.eulerAngles) + " at " + V(position));
            return rotation;
        }

        public static Vector3 ScaleHandle(Vector3 scale, Vector3 position, Quaternion rotation, float size)
        {
            string input;
            if (GUIScreen.Take("ScaleHandle", out input)) GUIScreen.ParseVector3(input, ref scale);
            UserInput.Print("ScaleHandle " + V(scale) + " at " + V(position));
            return scale;
        }

        static Quaternion TakeRotation(string key, Quaternion rotation)
        {
            string input;
            Vector3 euler = Vector3.zero;
            if (GUIScreen.Take(key, out input) && GUIScreen.ParseVector3(input, ref euler)) return Quaternion.Euler(euler);
            return rotation;
        }

        static string N(float f)
        {
            string text = f.ToString("0.###", System.Globalization.CultureInfo.InvariantCulture);
            return text == "-0" ? "0" : text;
        }

        static string V(Vector3 v)
        {
            return "(" + N(v.x) + ", " + N(v.y) + ", " + N(v.z) + ")";
        }
    }

    public static class HandleUtility
    {
        /// <summary>No camera distance here: handles are one unit big.</summary>
        public static float GetHandleSize(Vector3 position)
        {
            return 1;
        }
    }
}
