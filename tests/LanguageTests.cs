/*
 * Checks that FALocalisationManager.SwitchLanguage sets a label and the ChangeText strings from
 * Resources/Languages/<culture>.txt, whose lines are key=value. It also checks that building the
 * scene fills the texts before any switch.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class LanguageTests : SceneTest
{
    [Fact]
    public void SwitchingTheLanguageChangesEveryTextAndLabel()
    {
        Run("frames 1");
        // Indexed by the Language value, so this order must follow the enum.
        string[] cultures = { "en-US", "fr", "pt", "it", "de", "es" };
        foreach (Language language in Enum.GetValues(typeof(Language)))
        {
            Run("call Canvas FALocalisationManager.SwitchLanguage " + language);
            string[] lines = File.ReadAllLines(Path.Combine(AppContext.BaseDirectory, "Resources", "Languages", cultures[(int)language] + ".txt"));
            // Exactly one line may start with key=, and the value is everything after that first
            // =.
            Func<string, string> text = key => lines.Single(l => l.StartsWith(key + "=")).Substring(key.Length + 1);
            Assert.Equal(text("GamePlay.export"), Get<Text>("Canvas/Labels/exportLabel").text);
            Assert.Equal(text("SaveImageText"), ChangeText.SaveImageText);
            Assert.Equal(text("Store.cd"), ChangeText.StorePanel_CDescription);
            Assert.Equal(text("FilterPanel.Title"), ChangeText.FilterPanel_Title);
        }
    }

    [Fact]
    public void TheTextsAreFilledBeforeAnySwitch()
    {
        Engine.Reset();
        // Cleared first, so the assertions show that Scene.Build filled them.
        ChangeText.SaveImageText = ChangeText.MainMenu_MoreAvatars = null;
        Scene.Build();
        Assert.Equal("Image saved to your gallery", ChangeText.SaveImageText);
        Assert.Equal("More Avatars", ChangeText.MainMenu_MoreAvatars);
    }
}
