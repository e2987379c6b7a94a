// Replacement for the TextureScale helper: not its code. Bilinear resizes a texture in place,
// each new pixel mixed from the four nearest pixels of the old one.
using UnityEngine;

public class TextureScale
{
    public static void Bilinear(Texture2D tex, int newWidth, int newHeight)
    {
        Color32[] old = tex.GetPixels32();
        int width = tex.width, height = tex.height;
        var scaled = new Color32[newWidth * newHeight];
        float stepX = newWidth > 1 ? (width - 1f) / (newWidth - 1) : 0;
        float stepY = newHeight > 1 ? (height - 1f) / (newHeight - 1) : 0;
        for (int y = 0; y < newHeight; y++)
        {
            int y0 = (int)(y * stepY), y1 = System.Math.Min(y0 + 1, height - 1);
            float ty = y * stepY - y0;
            for (int x = 0; x < newWidth; x++)
            {
                int x0 = (int)(x * stepX), x1 = System.Math.Min(x0 + 1, width - 1);
                float tx = x * stepX - x0;
                scaled[y * newWidth + x] = Mix(Mix(old[y0 * width + x0], old[y0 * width + x1], tx), Mix(old[y1 * width + x0], old[y1 * width + x1], tx), ty);
            }
        }
        tex.Resize(newWidth, newHeight);
        tex.SetPixels32(scaled);
        tex.Apply();
    }

    static Color32 Mix(Color32 a, Color32 b, float t)
    {
        return new Color32((byte)(a.r + (b.r - a.r) * t + 0.5f), (byte)(a.g + (b.g - a.g) * t + 0.5f), (byte)(a.b + (b.b - a.b) * t + 0.5f), (byte)(a.a + (b.a - a.a) * t + 0.5f));
    }
}
