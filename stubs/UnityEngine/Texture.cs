// Stand-in for the Unity engine's textures, sprites, Resources, cameras and webcam: not Unity's
// code. A texture is an array of pixels; PNG decoding and encoding hand on to StbImageSharp and
// StbImageWriteSharp. Nothing renders: Camera.Render draws nothing, and ReadPixels reads blank
// (black) pixels. The webcam is a device stand-in: one front-facing camera with a blank picture.
// Resources.LoadAll reads the image files of a folder under UNITY_RESOURCES, by default the
// Resources folder beside the program.
using System;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public class Texture : Object
    {
        public int width { get; protected set; }
        public int height { get; protected set; }
    }

    public enum TextureFormat { RGB24, ARGB32 }

    public class Texture2D : Texture
    {
        Color32[] pixels;

        public Texture2D(int width, int height) : this(width, height, TextureFormat.ARGB32, false) { }

        public Texture2D(int width, int height, TextureFormat format, bool mipChain)
        {
            this.width = width;
            this.height = height;
            pixels = new Color32[width * height];
        }

        public Color32[] GetPixels32() { return (Color32[])pixels.Clone(); }

        public void SetPixels32(Color32[] colors) { pixels = (Color32[])colors.Clone(); }

        public bool Resize(int width, int height)
        {
            this.width = width;
            this.height = height;
            pixels = new Color32[width * height];
            return true;
        }

        public void Apply() { }

        // Reads from the active render texture, or the screen where none is active. A rect past its
        // edge reads only the part inside and leaves the other pixels as they were.
        public void ReadPixels(Rect source, int destX, int destY)
        {
            int sourceWidth = RenderTexture.active != null ? RenderTexture.active.width : Screen.width;
            int sourceHeight = RenderTexture.active != null ? RenderTexture.active.height : Screen.height;
            if (source.x < 0 || source.y < 0 || source.x + source.width > sourceWidth || source.y + source.height > sourceHeight)
                Debug.Log("Trying to read pixels out of bounds");
            for (int y = 0; y < (int)source.height && destY + y < height; y++)
                for (int x = 0; x < (int)source.width && destX + x < width; x++)
                    if ((int)source.x + x >= 0 && (int)source.x + x < sourceWidth && (int)source.y + y >= 0 && (int)source.y + y < sourceHeight)
                        pixels[(destY + y) * width + destX + x] = new Color32(0, 0, 0, 255);
        }

        public byte[] EncodeToPNG()
        {
            byte[] data = new byte[pixels.Length * 4];
            for (int i = 0; i < pixels.Length; i++)
            {
                data[4 * i] = pixels[i].r;
                data[4 * i + 1] = pixels[i].g;
                data[4 * i + 2] = pixels[i].b;
                data[4 * i + 3] = pixels[i].a;
            }
            using (var png = new MemoryStream())
            {
                new StbImageWriteSharp.ImageWriter().WritePng(data, width, height, StbImageWriteSharp.ColorComponents.RedGreenBlueAlpha, png);
                return png.ToArray();
            }
        }

        // Takes the size of the picture; false where the bytes are no picture.
        public bool LoadImage(byte[] data)
        {
            StbImageSharp.ImageResult image;
            try { image = StbImageSharp.ImageResult.FromMemory(data, StbImageSharp.ColorComponents.RedGreenBlueAlpha); }
            catch (Exception) { return false; }
            Resize(image.Width, image.Height);
            for (int i = 0; i < pixels.Length; i++)
                pixels[i] = new Color32(image.Data[4 * i], image.Data[4 * i + 1], image.Data[4 * i + 2], image.Data[4 * i + 3]);
            return true;
        }

        internal Texture2D Copy()
        {
            return new Texture2D(width, height) { name = name, pixels = (Color32[])pixels.Clone() };
        }

        // The PNG pictures of a folder, sorted by file name, each named after its file.
        internal static Texture2D[] FromFolder(string folder)
        {
            return Directory.GetFiles(folder, "*.png").OrderBy(f => f, StringComparer.Ordinal).Select(path =>
            {
                var texture = new Texture2D(2, 2) { name = Path.GetFileNameWithoutExtension(path) };
                texture.LoadImage(File.ReadAllBytes(path));
                return texture;
            }).ToArray();
        }
    }

    public enum RenderTextureFormat { ARGB32 }

    public class RenderTexture : Texture
    {
        public static RenderTexture active;

        public RenderTexture(int width, int height, int depth, RenderTextureFormat format)
        {
            this.width = width;
            this.height = height;
        }
    }

    public class Sprite : Object
    {
        public Texture2D texture { get; private set; }

        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot)
        {
            return new Sprite { texture = texture };
        }
    }

    public static class Resources
    {
        internal static string Folder()
        {
            return Environment.GetEnvironmentVariable("UNITY_RESOURCES") ?? Path.Combine(AppContext.BaseDirectory, "Resources");
        }

        // The pictures of the folder, sorted by file name, as sprites named after their files.
        public static T[] LoadAll<T>(string path) where T : Object
        {
            string folder = Path.Combine(Folder(), path);
            if (typeof(T) != typeof(Sprite) || !Directory.Exists(folder)) return new T[0];
            return Texture2D.FromFolder(folder).Select(t => (T)(Object)FromTexture(t)).ToArray();
        }

        internal static Sprite FromTexture(Texture2D texture)
        {
            Sprite sprite = Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), new Vector2(0.5f, 0.5f));
            sprite.name = texture.name;
            return sprite;
        }
    }

    public class Camera : Behaviour
    {
        public RenderTexture targetTexture;

        public void Render() { }
    }

    public struct WebCamDevice
    {
        public string name { get; internal set; }
        public bool isFrontFacing { get; internal set; }
    }

    public class WebCamTexture : Texture
    {
        public static WebCamDevice[] devices { get { return new[] { new WebCamDevice { name = "Front Camera", isFrontFacing = true } }; } }

        public string deviceName;
        public int videoRotationAngle { get { return 0; } }

        public WebCamTexture()
        {
            width = 640;
            height = 480;
        }

        public void Play() { }
    }
}
