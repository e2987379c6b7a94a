/*
 * Checks image export to the gallery, card swipes and card saving, sharing through the Facebook
 * SDK, and the leaderboard score. Saved loads a gallery PNG into a texture, AssertBackOnScreen
 * checks that a capture leaves no target or active render texture behind, and ExportButtons reads
 * whether each export button can be clicked. Tests click, let frames pass and compare files,
 * messages and button states.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Facebook.Unity;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ShareTests : SceneTest
{
    static Texture2D Saved(string png)
    {
        // The 1 by 1 size is a placeholder, because LoadImage resizes the texture to the size of
        // the PNG.
        var picture = new Texture2D(1, 1);
        picture.LoadImage(File.ReadAllBytes(png));
        return picture;
    }

    static int[] Size(Texture2D picture) { return new[] { picture.width, picture.height }; }

    // After a capture the camera and ReadPixels are back on the screen.
    static void AssertBackOnScreen()
    {
        Assert.Null(Get<Camera>("Main Camera").targetTexture);
        Assert.Null(RenderTexture.active);
    }

    static bool[] ExportButtons() { return UI.exportPageButtons.Select(b => b.interactable).ToArray(); }

    [Fact]
    public void ExportSavesASquareOfTheChosenSizeAndShowsTheSavedMessageForThreeSeconds()
    {
        OpenGamePlay();
        // Single demands exactly one file: the Export400 click comes while the export buttons are
        // disabled, so only the 200 by 200 image is saved.
        Run("click " + GamePlay + "/ExportButtons/Export200", "frames 3", "click " + GamePlay + "/ExportButtons/Export400", "frames 3");
        Texture2D saved = Saved(Gallery().Single());
        Assert.Equal(new[] { 200, 200 }, Size(saved));
        // The stand-in's screen reads opaque; the image starts inside it.
        Assert.Equal(255, saved.GetPixels32()[0].a);
        AssertBackOnScreen();
        Assert.Equal("Image saved to your gallery", Get<Text>("Canvas/SavedImageText").text);
        Assert.True(Find("Canvas/SavedImageText").activeSelf);
        Assert.Equal(new[] { false, false, false, false }, ExportButtons());
        // After 27 more frames, 30 in all since the click, the message hides and the buttons work
        // again.
        Run("frames 27");
        Assert.False(Find("Canvas/SavedImageText").activeSelf);
        Assert.Equal(new[] { true, true, true, true }, ExportButtons());
    }

    static void AssertCentred(string card)
    {
        Assert.Equal(card, UI.selectedCard.name);
        // A centred card sits at x 540.
        Assert.Equal(540, UI.selectedCard.position.x, 3);
    }

    [Fact]
    public void SwipesShowTheNextOrPreviousCardWrappingAtBothEnds()
    {
        // A tap with no movement leaves Card0 in the centre.
        Run("active Canvas/CardPanel true", "mouse down 540 1700", "mouse up 540 1700", "frames 12");
        AssertCentred("Card0");
        // A 30-pixel drag is too short to change the card.
        Run("mouse down 540 960", "mouse move 570 960", "mouse up 570 960", "frames 12");
        AssertCentred("Card0");
        // A drag to the right shows the previous card, and from Card0 that wraps to Card2, index
        // 2.
        Run("mouse down 540 960", "mouse move 700 960", "mouse up 700 960", "frames 12");
        Assert.Equal(2, UI.cardList.currentItemNumber);
        AssertCentred("Card2");
        // Drags to the left go forward: from Card2 they wrap to Card0, then reach Card1.
        Run("mouse down 540 960", "mouse move 400 960", "mouse up 400 960", "frames 12");
        AssertCentred("Card0");
        Run("mouse down 540 960", "mouse move 400 960", "mouse up 400 960", "frames 12");
        AssertCentred("Card1");
    }

    [Fact]
    public void TheStillCardIsSavedAtItsOwnSizeAndNothingWhileSliding()
    {
        OpenGamePlay();
        // The save click comes while the card is still sliding, so nothing reaches the gallery
        // even after 12 frames.
        Run("active Canvas/CardPanel true", "mouse down 540 960", "mouse move 400 960", "mouse up 400 960", "click Canvas/CardPanel/SaveCardButton", "frames 12");
        Assert.Empty(Gallery());
        Run("click Canvas/CardPanel/SaveCardButton", "frames 3");
        Texture2D saved = Saved(Gallery().Single());
        // The card is saved at its own 500 by 700 size with every pixel opaque.
        Assert.Equal(new[] { 500, 700 }, Size(saved));
        Assert.DoesNotContain(saved.GetPixels32(), p => p.a != 255);
        AssertBackOnScreen();
        // The save button hides during the capture and comes back after 30 frames.
        Assert.False(Find("Canvas/CardPanel/SaveCardButton").activeSelf);
        Run("frames 30");
        Assert.True(Find("Canvas/CardPanel/SaveCardButton").activeSelf);
    }

    [Fact]
    public void SharingLogsInPostsTheExportImageAndSaysSoForThreeSeconds()
    {
        // The test starts logged out, so sharing has to log in first.
        FB.LogOut();
        OpenGamePlay();
        Run("click " + GamePlay + "/ExportButtons/Share", "frames 4");
        Assert.True(FB.IsLoggedIn);
        AssertBackOnScreen();
        Assert.Equal("Image Shared Successfully", Get<Text>("Canvas/MessagePrompt").text);
        Assert.True(Find("Canvas/MessagePrompt").activeSelf);
        Assert.False(Find("Canvas/LoadingScreen").activeSelf);
        Assert.Equal(new[] { false, false, false, false }, ExportButtons());
        Run("frames 30");
        Assert.False(Find("Canvas/MessagePrompt").activeSelf);
        Assert.Equal(new[] { true, true, true, true }, ExportButtons());

        Run("call Canvas FacebookManager.FBLogout");
        Assert.Equal("Logged Out Successfully", Get<Text>("Canvas/MessagePrompt").text);
    }

    [Fact]
    public void AnErrorAnswerHidesTheLoadingScreenAndShowsNoSuccess()
    {
        // A logged-in share shows the loading screen; logging out before the answer turns that
        // answer into an error, which hides the screen and leaves no success message in the log.
        FB.LogInWithPublishPermissions();
        OpenGamePlay();
        Run("call Canvas FacebookManager.FBShareScreenShot", "frames 3");
        Assert.True(Find("Canvas/LoadingScreen").activeSelf);
        FB.LogOut();
        Run("frames 1");
        Assert.False(Find("Canvas/LoadingScreen").activeSelf);
        Assert.DoesNotContain("Image Shared Successfully", Log);
    }

    [Fact]
    public void TheLeaderboardGetsTheHigherOfTheKeptAndTheGraphScore()
    {
        FB.LogInWithPublishPermissions();
        // The Graph score starts at 30.
        FB.API("/me/scores", HttpMethod.POST, null, new Dictionary<string, string> { { "score", "30" } });
        PlayerPrefs.SetInt("LeaderBoardScore", 50);
        // The kept score of 50 is higher than 30, so it is posted.
        Run("call Canvas FacebookManager.SubmitScoreToLeaderBoard");
        Assert.Equal(50, GraphScore());
        // The kept score of 10 is lower than the Graph's 50, so the Graph keeps 50 and the kept
        // score is raised to 50.
        PlayerPrefs.SetInt("LeaderBoardScore", 10);
        Run("call Canvas FacebookManager.SubmitScoreToLeaderBoard");
        Assert.Equal(50, GraphScore());
        Assert.Equal(50, PlayerPrefs.GetInt("LeaderBoardScore"));
    }

    static long GraphScore()
    {
        long score = -1;
        // Reads the single score entry; the score is read right after the call, and -1 remains if
        // the callback has not run by then.
        FB.API("/app/scores", HttpMethod.GET, r => score = (long)((Dictionary<string, object>)Util.DeserializeScores(r.RawResult).Single())["score"]);
        return score;
    }
}
