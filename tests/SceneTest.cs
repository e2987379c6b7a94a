using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts on a new scene built by the example, the program as it is joined, with the
// pictures of the resources folder and this folder's AssetServer; what the scripts log is kept.
public abstract class SceneTest : IDisposable
{
    protected const string GamePlay = "Canvas/GamePlay", Content = GamePlay + "/Strip/Viewport/Content", Avatar = GamePlay + "/ExportGroup/Image/Avatar";
    protected readonly string gallery = Path.Combine(Path.GetTempPath(), "gallery-" + Guid.NewGuid());
    readonly StringWriter log = new StringWriter();
    readonly TextWriter console = Console.Out;

    protected SceneTest()
    {
        Environment.SetEnvironmentVariable("GALLERY_FOLDER", gallery);
        Console.SetOut(log);
        Engine.Reset();
        PlayerPrefs.DeleteAll();
        Scene.Build();
    }

    protected string Log { get { return log.ToString(); } }

    protected static void Run(params string[] lines)
    {
        foreach (string line in lines) Commands.Run(line);
    }

    protected static GameObject Find(string path) { return Commands.Find(path); }

    protected static T Get<T>(string path) { return Find(path).GetComponent<T>(); }

    protected static UIController UI { get { return UIController.instance; } }

    // Loads the sets and opens the gameplay panel, whose Face tab selects itself.
    protected static void OpenGamePlay() { Run("frames 2", "active " + GamePlay + " true", "frames 1"); }

    protected static string[] Names(System.Collections.Generic.IEnumerable<Sprite> sprites) { return sprites.Select(s => s.name).ToArray(); }

    protected string[] Gallery() { return Directory.Exists(gallery) ? Directory.GetFiles(gallery) : new string[0]; }

    public void Dispose()
    {
        Console.SetOut(console);
        string[] thrown = Engine.errors.ToArray();
        Engine.Reset();
        if (Directory.Exists(gallery)) Directory.Delete(gallery, true);
        Assert.Empty(thrown);
    }
}
