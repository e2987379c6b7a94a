/*
 * Checks panel behaviour by sending command strings to the scene and reading back transforms and
 * components by path: paging a panel with drags, the page indicator's sprites, a circular strip
 * that wraps and settles, and Escape ending the program. Each test starts on the fresh scene that
 * SceneTest builds.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class PanelTests : SceneTest
{
    [Fact]
    public void ThePagedPanelPagesByLongDragsWithinItsPages()
    {
        Run("active Canvas/PagedPanel true");
        RectTransform pages = Get<RectTransform>("Canvas/PagedPanel/Pages");
        // Presses at 540,960, moves and releases dx pixels along x, then waits 11 frames for the
        // pages to settle before reading their x.
        Func<int, float> drag = dx =>
        {
            Run("mouse down 540 960", "mouse move " + (540 + dx) + " 960", "mouse up " + (540 + dx) + " 960", "frames 11");
            return pages.anchoredPosition.x;
        };
        // Each page is 1080 wide, so a 100-pixel drag to the left steps from 0 to -1080, then to
        // -2160; a third drag stays at -2160, the last page.
        Assert.Equal(-1080, drag(-100));
        Assert.Equal(-2160, drag(-100));
        Assert.Equal(-2160, drag(-100));
        // A 30-pixel drag is too short to turn the page, while 100 pixels to the right steps back
        // one page.
        Assert.Equal(-2160, drag(30));
        Assert.Equal(-1080, drag(100));
        // Turning the panel off and on again puts it back on its first page at 0.
        Run("active Canvas/PagedPanel false", "active Canvas/PagedPanel true");
        Assert.Equal(0, pages.anchoredPosition.x);
        Assert.Equal(-1080, drag(-100));
    }

    [Fact]
    public void ThePageIndicatorShowsTheOnDotForThePage()
    {
        Run("active Canvas/PagedPanel true", "call Canvas/PagedPanel/Indicator PageIndicator.SetIndicator 1");
        // Compares the overrideSprite names of the three children in child order, so only index 1
        // is on.
        Assert.Equal(new[] { "IndicatorOff", "IndicatorOn", "IndicatorOff" }, Find("Canvas/PagedPanel/Indicator").transform.Cast<Transform>().Select(t => t.GetComponent<Image>().overrideSprite.name));
    }

    [Fact]
    public void TheCircularStripWrapsBothWaysAndSettlesTheNearestButtonOnTheCentre()
    {
        // At 60 frames a second the settle takes many small steps toward a target that must stay put.
        Engine.frameTime = 1 / 60f;
        // The buttons stand above the strip's line; a wrap keeps each on it.
        foreach (Transform button in Find("CircularStrip").transform) button.localPosition += new Vector3(0, 50, 0);
        Run("active CircularStrip true", "frames 1", "call CircularStrip TestCircularList.StartDrag");
        Func<float[]> places = () => Find("CircularStrip").transform.Cast<Transform>().Select(t => t.position.x).ToArray();
        Run("set CircularStrip RectTransform.anchoredPosition -200,0", "frames 1");
        // The five buttons are 200 apart, so the strip spans 1000.
        Assert.Equal(new float[] { 400, -400, -200, 0, 200 }, places());
        Run("set CircularStrip RectTransform.anchoredPosition 150,0", "frames 1");
        // Moving the strip from -200 to 150 shifts every button by 350: button 0 goes from 400 to
        // 750 and wraps by 1000 to -250, button 4 goes from 200 to 550 and wraps to -450.
        Assert.Equal(new float[] { -250, -50, 150, 350, -450 }, places());
        Assert.All(Find("CircularStrip").transform.Cast<Transform>(), t => Assert.Equal(50, t.localPosition.y));
        Run("call CircularStrip TestCircularList.EndDrag", "frames 60");
        // The nearest button, at -50, settles on 0, so every button moves by +50 within 0.03.
        Assert.Equal(new float[] { -200, 0, 200, 400, -400 }, places(), (a, b) => Math.Abs(a - b) < 0.03f);
        Assert.True(Get<TestCircularList>("CircularStrip").dragging);
    }

    [Fact]
    public void EscapeQuitsTheStartedProgram()
    {
        Engine.Reset();
        // Program.Main reads the three commands from the console; the third is never answered,
        // which shows the program stops once Escape logs quit.
        Console.SetIn(new StringReader("show Canvas/Labels\nkey Escape\nshow Canvas\n"));
        Program.Main();
        Assert.Contains("Labels: activeSelf True", Log);
        Assert.Contains("quit", Log);
        Assert.DoesNotContain("Canvas: activeSelf", Log);
    }
}
