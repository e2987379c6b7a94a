// Replacement for the CaptureAndSave plug-in: not the plug-in's code. SaveTextureToGallery writes
// the picture as a PNG file into the gallery folder that GALLERY_FOLDER names (by default Gallery
// in the system's temporary folder), then raises onSuccess with the file's path, or onError.
using System;
using System.IO;
using UnityEngine;

public class CaptureAndSave : MonoBehaviour
{
    public void SaveTextureToGallery(Texture2D texture)
    {
        string path;
        try
        {
            string folder = Environment.GetEnvironmentVariable("GALLERY_FOLDER") ?? Path.Combine(Path.GetTempPath(), "Gallery");
            Directory.CreateDirectory(folder);
            path = Path.Combine(folder, "Image_" + DateTime.Now.ToString("yyyyMMdd_HHmmss_fffffff") + ".png");
            File.WriteAllBytes(path, texture.EncodeToPNG());
        }
        catch (Exception e)
        {
            CaptureAndSaveEventListener.Error(e.Message);
            return;
        }
        CaptureAndSaveEventListener.Success(path);
    }
}

public static class CaptureAndSaveEventListener
{
    public delegate void OnError(string error);
    public delegate void OnSuccess(string msg);

    public static event OnError onError;
    public static event OnSuccess onSuccess;

    internal static void Error(string error) { if (onError != null) onError(error); }
    internal static void Success(string msg) { if (onSuccess != null) onSuccess(msg); }
}
