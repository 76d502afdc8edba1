// Stand-in for UnityEngine.Camera, Screen and Input (Unity engine): a camera with real orthographic
// screen/world math from Screen's size, its orthographicSize and its transform; the screen size and
// the mouse are set by the host.
using System;

namespace UnityEngine
{
    public enum CameraClearFlags
    {
        Skybox = 1,
        SolidColor = 2,
        Depth = 3,
        Nothing = 4
    }

    public static class Screen
    {
        public static int width = 640;
        public static int height = 400;
    }

    public static class Input
    {
        /// <summary>Set by the host: which mouse buttons are down, and where the mouse is (pixels, y up).</summary>
        public static bool[] mouseButtons = new bool[3];
        public static Vector3 mousePosition;

        public static bool GetMouseButton(int button)
        {
            return button >= 0 && button < mouseButtons.Length && mouseButtons[button];
        }
    }

    public class Camera : Behaviour
    {
        public bool orthographic { get; set; }
        public float orthographicSize { get; set; } = 5;
        public float fieldOfView { get; set; } = 60;
        public CameraClearFlags clearFlags { get; set; } = CameraClearFlags.Skybox;
        public float depth { get; set; }
        public float nearClipPlane { get; set; } = 0.3f;
        public float farClipPlane { get; set; } = 1000;
        public int cullingMask { get; set; } = -1;

        public int pixelWidth
        {
            get { return Screen.width; }
        }

        public int pixelHeight
        {
            get { return Screen.height; }
        }

        public float aspect
        {
            get { return (float)pixelWidth / pixelHeight; }
        }

        public Rect rect
        {
            get { return new Rect(0, 0, 1, 1); }
        }

        public Rect pixelRect
        {
            get { return new Rect(0, 0, pixelWidth, pixelHeight); }
        }

        /// <summary>Camera space looks down -z, as in Unity.</summary>
        public Matrix4x4 cameraToWorldMatrix
        {
            get { return Matrix4x4.TRS(transform.position, transform.rotation, new Vector3(1, 1, -1)); }
        }

        public Matrix4x4 worldToCameraMatrix
        {
            get
            {
                Quaternion inverse = Quaternion.Inverse(transform.rotation);
                Matrix4x4 m = Matrix4x4.TRS(Vector3.zero, inverse, Vector3.one);
                Vector3 t = inverse * -transform.position;
                m[0, 3] = t.x;
                m[1, 3] = t.y;
                m[2, 3] = t.z;
                for (int c = 0; c < 4; c++) m[2, c] = -m[2, c];
                return m;
            }
        }

        // Half the view's size at distance z from the camera.
        Vector2 HalfExtent(float z)
        {
            float halfHeight = orthographic ? orthographicSize : z * (float)Math.Tan(fieldOfView * Mathf.Deg2Rad / 2);
            return new Vector2(halfHeight * aspect, halfHeight);
        }

        /// <summary>Pixels (x right, y up, z the distance in front of the camera) to world space.</summary>
        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            Vector2 half = HalfExtent(position.z);
            Vector3 local = new Vector3(
                (position.x / pixelWidth * 2 - 1) * half.x,
                (position.y / pixelHeight * 2 - 1) * half.y,
                position.z);
            return transform.position + transform.rotation * local;
        }

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 local = Quaternion.Inverse(transform.rotation) * (position - transform.position);
            Vector2 half = HalfExtent(local.z);
            return new Vector3(
                (local.x / half.x + 1) / 2 * pixelWidth,
                (local.y / half.y + 1) / 2 * pixelHeight,
                local.z);
        }
    }
}
