// Stand-in for the Unity engine's assets: Resources.Load from the "Resources" folder of
// Application.dataPath, beside the running assembly (.json/.txt give a TextAsset, an image a blank
// Texture2D of its size), TextAsset, Texture, Texture2D, WebCamTexture (no camera device: a plain texture that plays nothing), Font,
// Material, Shader, AnimationCurve and Keyframe.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public static class Resources
    {

        public static Object Load(string path)
        {
            return Load(path, typeof(Object));
        }

        public static Object Load(string path, Type type)
        {
            string full = Path.Combine(Application.dataPath, "Resources", path);
            string dir = Path.GetDirectoryName(full);
            if (!Directory.Exists(dir)) return null;
            foreach (string file in Directory.GetFiles(dir, Path.GetFileName(full) + ".*"))
            {
                Object asset = LoadFile(file);
                if (asset != null && type.IsInstanceOfType(asset))
                {
                    asset.name = Path.GetFileNameWithoutExtension(file);
                    return asset;
                }
            }
            return null;
        }

        static Object LoadFile(string file)
        {
            switch (Path.GetExtension(file).ToLowerInvariant())
            {
                case ".json":
                case ".txt":
                case ".bytes":
                    return new TextAsset(File.ReadAllText(file));
                case ".png":
                    byte[] png = File.ReadAllBytes(file);
                    if (png.Length < 24) return null;
                    // Only a .png file becomes a texture in this stub, sized from its header and
                    // holding no pixels; Unity also imports other image types, along with their
                    // pixels.
                    return new Texture2D(BigEndian(png, 16), BigEndian(png, 20));
                default:
                    return null;
            }
        }

        static int BigEndian(byte[] b, int at)
        {
            return (b[at] << 24) | (b[at + 1] << 16) | (b[at + 2] << 8) | b[at + 3];
        }
    }

    public class TextAsset : Object
    {
        readonly string content;

        public TextAsset(string text)
        {
            content = text;
        }

        public string text
        {
            get { return content; }
        }
    }

    public enum TextureWrapMode
    {
        Repeat = 0,
        Clamp = 1
    }

    public class Texture : Object
    {
        public virtual int width { get; set; }
        public virtual int height { get; set; }
        public TextureWrapMode wrapMode { get; set; }
    }

    public class Texture2D : Texture
    {
        readonly Color[] pixels;

        public Texture2D(int width, int height)
        {
            this.width = width;
            this.height = height;
            pixels = new Color[Math.Max(0, width * height)];
        }

        public void SetPixel(int x, int y, Color color)
        {
            pixels[y * width + x] = color;
        }

        /// <summary>
        /// This stub leaves Apply empty; in Unity, Apply uploads the pixels set so far to the GPU.
        /// </summary>
        public void Apply()
        {
        }
    }

    /// <summary>No camera device here: the texture never plays frames.</summary>
    public class WebCamTexture : Texture
    {
        public bool isPlaying { get; private set; }

        public void Play()
        {
            isPlaying = true;
        }

        public void Stop()
        {
            isPlaying = false;
        }
    }

    public class Shader : Object
    {
        public static Shader Find(string name)
        {
            // This stub gives a new shader for any name; Unity returns null when no shader has
            // that name.
            return new Shader { name = name };
        }
    }

    public class Material : Object
    {
        public Material(Shader shader)
        {
            this.shader = shader;
        }

        public Shader shader { get; set; }
        public Texture mainTexture { get; set; }
        public Color color { get; set; } = Color.white;
    }

    public class Font : Object
    {
        public Material material { get; set; }
    }

    [Serializable]
    public struct Keyframe
    {
        public float time;
        public float value;
        public float inTangent;
        public float outTangent;

        public Keyframe(float time, float value)
        {
            this.time = time;
            this.value = value;
            inTangent = 0;
            outTangent = 0;
        }
    }

    [Serializable]
    public class AnimationCurve
    {
        readonly List<Keyframe> keyList = new List<Keyframe>();

        public AnimationCurve(params Keyframe[] keys)
        {
            foreach (Keyframe k in keys) AddKey(k);
        }

        public Keyframe[] keys
        {
            get { return keyList.ToArray(); }
            set { keyList.Clear(); foreach (Keyframe k in value) AddKey(k); }
        }

        public int length
        {
            get { return keyList.Count; }
        }

        public Keyframe this[int index]
        {
            get { return keyList[index]; }
        }

        /// <summary>Keys stay sorted by time; returns the new key's index.</summary>
        public int AddKey(Keyframe key)
        {
            int i = 0;
            while (i < keyList.Count && keyList[i].time < key.time) i++;
            if (i < keyList.Count && keyList[i].time == key.time) return -1;
            keyList.Insert(i, key);
            return i;
        }

        public int AddKey(float time, float value)
        {
            return AddKey(new Keyframe(time, value));
        }
    }
}
