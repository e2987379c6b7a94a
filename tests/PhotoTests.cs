/*
 * Checks the photo flow: the selfie camera plane, the selfie panel's buttons with its mask and
 * guideline, a photo loaded from disk or taken as a selfie into the gameplay photo, and zooming,
 * turning and moving that photo with buttons, drags and touches. Paths are built from the Insert
 * and Photo constants, and OpenBoth opens the two panels in the order the photo needs. Each test
 * reads components back and compares sprite sizes, scales, angles and positions.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class PhotoTests : SceneTest
{
    const string Insert = "Canvas/InsertPhoto", Photo = GamePlay + "/ExportGroup/Image/Photo";

    static RectTransform PhotoRect { get { return Get<RectTransform>(Photo); } }

    // The insert-photo panel opens first, so the photo is movable once the gameplay panel opens.
    static void OpenBoth() { Run("frames 2", "active " + Insert + " true", "active " + GamePlay + " true", "frames 1"); }

    [Fact]
    public void TheSelfieCameraOpensTheFrontCameraMirroredAndKeepsThePlaneTurn()
    {
        // The plane is turned before the panel opens, so the test can show that opening keeps the
        // turn while the scale mirrors x.
        Find(Insert + "/SelfiePlane").transform.localRotation = Quaternion.Euler(0, 0, 90);
        Run("active " + Insert + " true", "frames 2");
        RawImage plane = Get<RawImage>(Insert + "/SelfiePlane");
        Assert.Equal("Front Camera", ((WebCamTexture)plane.texture).deviceName);
        Assert.Equal(new Vector3(-1, 1, 1), plane.transform.localScale);
        Assert.Equal(90, plane.transform.eulerAngles.z, 3);
    }

    [Fact]
    public void TheSelfieButtonsShowThePanelsTheMaskAndTheGuideline()
    {
        OpenBoth();
        // Taking a picture shows the plane, the selfie plane and the selfie button together.
        Run("call " + Insert + " CameraController.TakePic_Clicked");
        Assert.True(Find(Insert + "/Plane").activeSelf && Find(Insert + "/SelfiePlane").activeSelf && Find(Insert + "/SelfieButton").activeSelf);
        // A Female character type picks the MaskBody_Female sprite for the mask body.
        Run("set Canvas UIController.selectedCharacterType Female", "call " + Insert + " CameraController.FantasySelfie_Clicked");
        Assert.True(Find(GamePlay + "/ExportGroup/Image/MaskImage").activeSelf);
        Assert.Equal("MaskBody_Female", Get<Image>(GamePlay + "/ExportGroup/Image/MaskImage/Body").sprite.name);
        // The guideline starts shown, so the first click hides the face guide and the On mark and
        // the second click shows them again.
        Run("call " + Insert + " CameraController.ShowGuidelineButtonClicked");
        Assert.False(Find(Insert + "/GuidelineFace").activeSelf || Find(Insert + "/GuidelineButton/On").activeSelf);
        Run("call " + Insert + " CameraController.ShowGuidelineButtonClicked");
        Assert.True(Find(Insert + "/GuidelineFace").activeSelf && Find(Insert + "/GuidelineButton/On").activeSelf);
        // Before EnableZoomButtons the mask is not created, so faceMask stays null.
        Run("call " + Insert + " CameraController.CreateMaskObjectFace");
        Assert.Null(UI.faceMask);
        Run("call " + Insert + " CameraController.EnableZoomButtons", "call " + Insert + " CameraController.CreateMaskObjectFace");
        Assert.True(Find(Insert + "/ZoomButtons").activeSelf);
        // Once the zoom buttons are on, a new object with an enabled Mask becomes faceMask,
        // separate from the existing FaceMask child.
        Assert.True(UI.faceMask.GetComponent<Mask>().enabled && UI.faceMask != Find(Insert + "/FaceMask"));
    }

    [Fact]
    public void APhotoFromDiskBecomesThePhoto400WideAndAMissingOneChangesNothing()
    {
        OpenBoth();
        string path = Path.Combine(Path.GetTempPath(), "photo-test.png");
        // Writes a 100 by 50 PNG to the temp folder for the insert to read.
        File.WriteAllBytes(path, new Texture2D(100, 50).EncodeToPNG());
        // Scale and turn are changed first, so the test can show that inserting resets them.
        PhotoRect.localScale = new Vector3(2, 2, 1);
        PhotoRect.eulerAngles = new Vector3(0, 0, 30);
        Run("call " + GamePlay + "/ExportGroup UIComponentScreenShot.InsertPhoto " + path, "frames 3");
        Sprite sprite = Get<Image>(Photo).sprite;
        // A 100 by 50 picture scaled to a width of 400 keeps its 2:1 ratio and becomes 400 by 200.
        Assert.Equal(new[] { 400, 200 }, new[] { sprite.texture.width, sprite.texture.height });
        Assert.Equal(new Vector2(400, 200), PhotoRect.sizeDelta);
        Assert.Equal(Vector3.one, PhotoRect.localScale);
        Assert.Equal(0, PhotoRect.eulerAngles.z, 3);
        Assert.True(Find(Insert + "/ZoomButtons").activeSelf);
        Assert.False(Find(GamePlay + "/ExportGroup/ColourMarker").activeSelf || UI.avatarGamePlay.GetChild((int)ItemType.Face).gameObject.activeSelf);
        // A missing file leaves the current sprite in place and does not destroy it.
        Run("call " + GamePlay + "/ExportGroup UIComponentScreenShot.InsertPhoto /no/such/photo.png", "frames 3");
        Assert.Same(sprite, Get<Image>(Photo).sprite);
        Assert.False(sprite.destroyed);
        // A second successful insert destroys the sprite it replaces, together with its texture.
        Run("call " + GamePlay + "/ExportGroup UIComponentScreenShot.InsertPhoto " + path, "frames 3");
        Assert.True(sprite.destroyed && sprite.texture.destroyed);
    }

    [Fact]
    public void TheSelfieIsTheBlankScreen400By711AndClosesTheSelfiePanel()
    {
        OpenBoth();
        Run("call " + Insert + " CameraController.TakePic_Clicked", "call " + GamePlay + "/ExportGroup UIComponentScreenShot.InsertSelfiePhoto", "frames 3");
        Sprite sprite = Get<Image>(Photo).sprite;
        Assert.Equal(new[] { 400, 711 }, new[] { sprite.texture.width, sprite.texture.height });
        Assert.Equal(new Vector2(400, 711), PhotoRect.sizeDelta);
        // Inserting the selfie closes the selfie plane and its button.
        Assert.False(Find(Insert + "/SelfiePlane").activeSelf || Find(Insert + "/SelfieButton").activeSelf);
        // A second selfie destroys the sprite it replaces and its texture.
        Run("call " + GamePlay + "/ExportGroup UIComponentScreenShot.InsertSelfiePhoto", "frames 3");
        Assert.True(sprite.destroyed && sprite.texture.destroyed);
    }

    [Fact]
    public void ThePhotoZoomsTurnsAndMovesByDragsThatStartOnItsArea()
    {
        OpenBoth();
        string zoom = "call " + Photo + " UIManualPinchZoom.";
        // One ZoomPlus raises the scale from 1 to 1.1.
        Run(zoom + "ZoomPlus");
        Assert.Equal(1.1f, PhotoRect.localScale.x, 3);
        // Fifteen steps down would go far below zero, yet the scale stays between 0 and 0.1.
        for (int i = 0; i < 15; i++) Run(zoom + "ZoomMinus");
        Assert.InRange(PhotoRect.localScale.x, -0.001f, 0.101f);
        // AnglePlus turns by -10, which reads as 350, and AngleMinus brings it back to 0.
        Run(zoom + "AnglePlus");
        Assert.Equal(350, PhotoRect.eulerAngles.z, 3);
        Run(zoom + "AngleMinus");
        Assert.Equal(0, PhotoRect.eulerAngles.z % 360, 3);
        // The drag starts on the photo, so the photo follows the full move of 60,40.
        Run("mouse down 540 1260", "mouse move 600 1300", "mouse up 600 1300");
        Assert.Equal(new Vector2(60, 40), PhotoRect.anchoredPosition);
        // A drag that starts at 100,100, off the photo's area, leaves the photo where it was.
        Run("mouse down 100 100", "mouse move 200 100");
        Assert.Equal(new Vector2(60, 40), PhotoRect.anchoredPosition);
        // PointerDown marks a start on the area, so the move from 200,100 to 250,90 adds 50,-10,
        // giving 110,30; PointerUp comes before the release at 300,90, so that last move is
        // ignored.
        Run(zoom + "PointerDown", "mouse move 250 90", zoom + "PointerUp", "mouse up 300 90");
        Assert.Equal(new Vector2(110, 30), PhotoRect.anchoredPosition);
    }

    [Fact]
    public void PinchingZoomsOneFingerMovesAndADoubleClickTogglesTheLimits()
    {
        Run("active Canvas/PinchPanel true", "frames 1");
        RectTransform picture = Get<RectTransform>("Canvas/PinchPanel/Picture");
        // Spreading the two fingers from 80 to 120 apart zooms the picture to 1.02.
        Run("touch 500 960 Began 580 960 Began", "touch 480 960 Moved 600 960 Moved");
        Assert.Equal(1.02f, picture.localScale.x, 3);
        // Bringing the fingers back to 80 apart returns the scale to 1.
        Run("touch 500 960 Moved 580 960 Moved", "touch 500 960 Moved 580 960 Moved");
        Assert.Equal(1f, picture.localScale.x, 3);
        // After both fingers end, a single finger moving from 540,960 to 560,980 moves the picture
        // by 20,20.
        Run("touch 480 960 Moved 600 960 Moved", "touch 480 960 Ended 600 960 Ended", "touch 540 960 Began", "touch 560 980 Moved");
        Assert.Equal(new Vector2(20, 20), picture.anchoredPosition);
        Run("touch 560 980 Ended 600 960 Ended");
        Assert.Equal(new Vector2(4, 4), picture.anchoredPosition);

        // On this platform mouse clicks are read, so two quick clicks count as a double click that
        // switches the scale to 0.01 and then to 3.
        Engine.platform = RuntimePlatform.OSXEditor;
        Run("mouse down 540 960", "mouse up 540 960", "mouse down 540 960", "mouse up 540 960", "frames 12");
        Assert.Equal(0.01f, picture.localScale.x, 4);
        Run("mouse down 540 960", "mouse up 540 960", "mouse down 540 960", "mouse up 540 960", "frames 12");
        Assert.Equal(3f, picture.localScale.x, 4);
    }
}
