// Stand-in for the Unity engine's WWW, WWWForm and AssetBundle: not Unity's code. There is no
// network: file:// reads the file, and http(s) looks the URL's file name up in the folder that
// ASSET_SERVER names (by default AssetServer beside the program), which stands in for the asset
// server. A bundle there is a folder of PNG pictures. Every request is done at once.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public class WWW : IDisposable
    {
        public readonly string url;
        public string error { get; private set; }
        public byte[] bytes { get; private set; } = new byte[0];
        public bool isDone { get { return true; } }
        public AssetBundle assetBundle { get; private set; }

        public WWW(string url)
        {
            this.url = url;
            string path = LocalPath(url);
            if (File.Exists(path)) bytes = File.ReadAllBytes(path);
            else error = "404 Not Found";
        }

        WWW(string url, AssetBundle bundle)
        {
            this.url = url;
            assetBundle = bundle;
            if (bundle == null) error = "404 Not Found";
        }

        public void Dispose() { }

        // The version would pick the cached copy; here every bundle is read from the asset server.
        public static WWW LoadFromCacheOrDownload(string url, int version)
        {
            string path = LocalPath(url);
            return new WWW(url, Directory.Exists(path) ? new AssetBundle(path) : null);
        }

        static string LocalPath(string url)
        {
            if (url.StartsWith("file://")) return url.Substring(7);
            string server = Environment.GetEnvironmentVariable("ASSET_SERVER") ?? Path.Combine(AppContext.BaseDirectory, "AssetServer");
            return Path.Combine(server, Path.GetFileName(new Uri(url).AbsolutePath));
        }
    }

    public class WWWForm
    {
        internal readonly Dictionary<string, byte[]> data = new Dictionary<string, byte[]>();

        public void AddBinaryData(string fieldName, byte[] contents, string fileName) { data[fieldName] = contents; }
    }

    public class AssetBundle : Object
    {
        readonly string folder;

        internal AssetBundle(string folder) { this.folder = folder; }

        // Each picture of the bundle as a texture followed by its sprite.
        public Object[] LoadAllAssets()
        {
            return Texture2D.FromFolder(folder).SelectMany(t => new Object[] { t, Resources.FromTexture(t) }).ToArray();
        }

        public void Unload(bool unloadAllLoadedObjects) { }
    }
}
