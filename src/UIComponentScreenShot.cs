/*
 * Captures part of the UI as an image and saves it through CaptureAndSave, and fills
 * insertPhotoObject with either a full-screen selfie capture or an image loaded from a URL or
 * local path. ScreenShot and ScreenShotForCard store the target RectTransform in drawContents,
 * then start a coroutine that reads that region after rendering, so drawContents must be set
 * before each capture coroutine runs. The region size comes from the canvas scale worked out once
 * in Awake. cardButtonClicked decides whether the capture is resized to the export size, and
 * insertedPhoto holds the current inserted sprite so the next insert can destroy it. DisableText
 * ends every save by hiding the message and restoring the save-card and export buttons.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.SceneManagement;


public class UIComponentScreenShot : MonoBehaviour
{
    public CanvasScaler canvasScaler;
    private Vector2 nativeSize;
    private CaptureAndSave captureSnapShot;
    public Camera screenshotCaptureCamera;
    public Text savedImageText;
    public Image insertPhotoObject;
    private float widthScale;
    private float heightScale;
    public Texture2D screenShotForFB;
    private Sprite insertedPhoto;

    public GameObject planeImage;
    public RectTransform maskImage;
    public Sprite[] maskBody;

    public float xoffset;
    public float yoffset;
    

    bool cardButtonClicked = false;

    RectTransform drawContents;
    public static UIComponentScreenShot instance;

    void Awake()
    {
        instance = this;
        // Both scales use the same screen axis, so aspect is kept; e.g. reference width 1080 on a
        // 540-wide screen with match 0 gives 0.5 for both. For any match value other than exactly
        // 0 or 1, both scales keep their default of 0.
        nativeSize = new Vector2(canvasScaler.referenceResolution.x, canvasScaler.referenceResolution.y);
        if (canvasScaler.matchWidthOrHeight == 0)
        {
            widthScale = Screen.width / nativeSize.x;
            heightScale = Screen.width / nativeSize.x;
        }
        else if (canvasScaler.matchWidthOrHeight == 1)
        {
            widthScale = Screen.height / nativeSize.y;
            heightScale = Screen.height / nativeSize.y;
        }
    }

    void Start()
    {
        captureSnapShot = FindObjectOfType<CaptureAndSave>();
    }

    void OnEnable()
    {
        maskImage.gameObject.SetActive(false);
        // Handlers are added on every enable and removed on every disable, so they are not
        // attached twice across enable cycles.
        CaptureAndSaveEventListener.onError += OnError;
        CaptureAndSaveEventListener.onSuccess += OnSuccess;
       
    }
    void OnDisable()
    {
        CaptureAndSaveEventListener.onError -= OnError;
        CaptureAndSaveEventListener.onSuccess -= OnSuccess;
    }

    void OnError(string error)
    {
        Debug.Log("Error : " + error);
    }
	void OnSuccess(string msg){
		Debug.Log ("Success : " + msg);
	}

    public void ScreenShot()
    {
        // The capture target is the Image on this object's first child.
        Image imageContents = transform.GetChild(0).GetComponent<Image>();
        drawContents = imageContents.GetComponent<RectTransform>();
        // The export buttons stay disabled until DisableText turns them back on, three seconds
        // after the save.
        UIController.instance.DisableExportPageButton(false);

        StartCoroutine(TakeScreenshot());
        Debug.Log("screen shot");
    }

    public void ScreenShotForCard()
    {
        // No capture starts while the card view is sliding.
        if (!UIController.instance.isSliding)
        {

            Image imageContents = UIController.instance.selectedCard.GetChild(2).gameObject.GetComponent<Image>();
            drawContents = imageContents.GetComponent<RectTransform>();
            // Setting this flag makes the capture keep its own size instead of being resized to
            // the export size.
            cardButtonClicked = true;
            StartCoroutine(TakeScreenshotForCard());
        }
    }

    IEnumerator TakeScreenshot()
    {
        // Waiting for the end of the frame lets layout and rendering finish before sizes and
        // pixels are read.
        yield return new WaitForEndOfFrame();

        // Texture size is the element's rect scaled to screen pixels and cut to whole pixels; a
        // 500x300 rect at scale 0.5 gives 250x150.
        float screenShotWidth = drawContents.rect.width * widthScale;
        float screenShotHeight = drawContents.rect.height * heightScale;

        Texture2D snapShot = new Texture2D((int)screenShotWidth, (int)screenShotHeight, TextureFormat.RGB24, false);
        RenderTexture snapShotRT = new RenderTexture(Screen.width, Screen.height, 24, RenderTextureFormat.ARGB32);

        // The camera renders the whole screen, and the element's part of it is read. ReadPixels reads
        // from the active render texture, so it is set before the camera renders into it.
        RenderTexture.active = snapShotRT;
        screenshotCaptureCamera.targetTexture = snapShotRT;

        screenshotCaptureCamera.Render();
        yield return new WaitForEndOfFrame();

        // The read starts at the element's anchorMin point passed through TransformPoint and spans
        // the texture's full size, copied to the texture's origin.
        snapShot.ReadPixels(new Rect(drawContents.TransformPoint(drawContents.anchorMin).x, drawContents.TransformPoint(drawContents.anchorMin).y, snapShot.width, snapShot.height), 0, 0);

        snapShot.Apply();
        // The camera and ReadPixels go back to the screen before the render texture is destroyed.
        screenshotCaptureCamera.targetTexture = null;
        RenderTexture.active = null;
        Destroy(snapShotRT);

        yield return new WaitForEndOfFrame();

        // The copy is what gets resized and saved, so snapShot is no longer needed.
        Texture2D newTex = Instantiate(snapShot);
        Destroy(snapShot);
        // The capture is stretched to a square exportWidthValue on each side, so a 250x150 capture
        // with an export value of 1024 becomes 1024x1024 and loses its aspect.
        if (cardButtonClicked == false)
        {
            int heightOrWidth = UIController.instance.exportWidthValue;
            TextureScale.Bilinear(newTex, heightOrWidth, heightOrWidth);
        }

        captureSnapShot.SaveTextureToGallery(newTex);
        Destroy(newTex);
        // The flag is cleared so the next capture starts from the default.
        cardButtonClicked = false;
        savedImageText.text = ChangeText.SaveImageText;
        savedImageText.gameObject.SetActive(true);
        // DisableText hides the message and re-enables the buttons after three seconds.
        StartCoroutine(DisableText());
    }

    IEnumerator TakeScreenshotForCard()
    {
        yield return new WaitForEndOfFrame();

        float screenShotWidth = drawContents.rect.width * widthScale;
        float screenShotHeight = drawContents.rect.height * heightScale;
        Texture2D snapShot = new Texture2D((int)screenShotWidth, (int)screenShotHeight, TextureFormat.RGB24, false);
        RenderTexture snapShotRT = new RenderTexture(Screen.width, Screen.height, 24, RenderTextureFormat.ARGB32);

        RenderTexture.active = snapShotRT;
        screenshotCaptureCamera.targetTexture = snapShotRT;

        screenshotCaptureCamera.Render();
        yield return new WaitForEndOfFrame();

        // Same read as TakeScreenshot, but the origin is moved left and down by xoffset and
        // yoffset as fractions of the texture size; a 200-wide texture with xoffset 0.5 starts 100
        // pixels further left.
        snapShot.ReadPixels(new Rect(drawContents.TransformPoint(drawContents.anchorMin).x - (snapShot.width * xoffset), drawContents.TransformPoint(drawContents.anchorMin).y - (snapShot.height * yoffset), snapShot.width, snapShot.height), 0, 0);

        snapShot.Apply();
        screenshotCaptureCamera.targetTexture = null;
        RenderTexture.active = null;
        Destroy(snapShotRT);
        yield return new WaitForEndOfFrame();
        Texture2D newTex = Instantiate(snapShot);
        Destroy(snapShot);
        // ScreenShotForCard sets the flag before starting this coroutine, so the card image keeps
        // its captured size unless another capture cleared the flag first.
        if (cardButtonClicked == false)
        {
            int heightOrWidth = UIController.instance.exportWidthValue;
            TextureScale.Bilinear(newTex, heightOrWidth, heightOrWidth);
        }
        captureSnapShot.SaveTextureToGallery(newTex);
        Destroy(newTex);
        cardButtonClicked = false;
        savedImageText.text = ChangeText.SaveImageText;
        savedImageText.gameObject.SetActive(true);
        // The save-card view is hidden while the message shows, and DisableText shows it again.
        UIController.instance.ShowSaveCard(false);
        StartCoroutine(DisableText());
    }

    public void InsertSelfiePhoto()
    {
        StartCoroutine(TakeScreenShotForFantasySelfie());
    }


    IEnumerator TakeScreenShotForFantasySelfie()
    {
        // The mask and the selfie button are hidden before the end-of-frame read so they do not
        // appear in the capture.
        maskImage.gameObject.SetActive(false);

        CameraController cameraController = FindObjectOfType<CameraController>();
        cameraController.selfieButton.gameObject.SetActive(false);
        yield return new WaitForEndOfFrame();

        int screenWidth = Screen.width;
        int screenHeight = Screen.height;

        Texture2D tex = new Texture2D(screenWidth, screenHeight, TextureFormat.RGB24, false);
        // RenderTexture.active is not set here, so ReadPixels reads the whole rendered screen.
        tex.ReadPixels(new Rect(0, 0, screenWidth, screenHeight), 0, 0);
        tex.Apply();

        yield return new WaitForEndOfFrame();

        // The copy is resized, and the full-screen tex is no longer needed.
        Texture2D newTex = Instantiate(tex);
        Destroy(tex);

        float aspectRatio = Screen.height * 1.0f / Screen.width;

        int width = 400;
        // The height follows the screen's aspect; a 1080x1920 screen gives 400 x 711.
        int height = (int)(width * aspectRatio);
        // The photo object and its first child take the new size, and the object's position, scale
        // and rotation are reset, so earlier pinch edits do not carry over.
        insertPhotoObject.GetComponent<RectTransform>().sizeDelta = new Vector2(width, height);

        insertPhotoObject.transform.GetChild(0).GetComponent<RectTransform>().anchoredPosition = Vector2.zero;
        insertPhotoObject.transform.GetChild(0).GetComponent<RectTransform>().sizeDelta = new Vector2(width, height);

        insertPhotoObject.transform.localScale = Vector3.one;
        insertPhotoObject.transform.eulerAngles = Vector3.zero;

        TextureScale.Bilinear(newTex, width, height);

        yield return new WaitForEndOfFrame();

        // The photo it replaces, and its texture, are destroyed.
        if (insertedPhoto != null)
        {
            Destroy(insertedPhoto.texture);
            Destroy(insertedPhoto);
        }
        insertedPhoto = Sprite.Create(newTex, new Rect(0, 0, newTex.width, newTex.height), new Vector2(0.5f, 0.5f));

        insertPhotoObject.sprite = insertedPhoto;

        // After the photo is set, the UI switches to editing: selfie panel content off, zoom
        // buttons on, the colour picker's selected object hidden and the avatar's face component
        // turned off.
        cameraController.EnableDisableSelfiePanelChild(false);
        cameraController.EnableZoomButtons();

        GetComponent<ColorPicker>().selectedObject.gameObject.SetActive(false);
        GetComponentInChildren<BasicAvatar>().DisableFaceComponenetForPicnchZoom();
    }

    public void InsertPhoto(string url)
    {
        StartCoroutine(LoadImage(url));
    }


    IEnumerator LoadImage(string url)
    {
        WWW downloadedAsset;
        if (url.StartsWith("http") || url.StartsWith("https"))
        {
            downloadedAsset = new WWW(url);
        }
        else
        {
            downloadedAsset = new WWW("file://" + url);
        }

        Debug.Log("Image Path loading : " + url);

        // Yielding on the WWW object resumes the coroutine once the download or file read
        // finishes.
        yield return downloadedAsset;

        Debug.Log(downloadedAsset.isDone + " Image Path loading........ " + downloadedAsset.error);

        // On error the current photo is left unchanged, and only the WWW object is disposed.
        if (downloadedAsset.error == null)

        {
            byte[] bytearray = downloadedAsset.bytes;
            Debug.Log("Image Byte Array Length : " + bytearray.Length);
            // The 50x50 size is only a starting value; LoadImage replaces it with the decoded
            // image's size.
            Texture2D texture = new Texture2D(50, 50);
            texture.LoadImage(bytearray);
            Texture2D newTex = Instantiate(texture);
            Destroy(texture);

            yield return new WaitForEndOfFrame();

            Debug.Log("Image Byte Array Length : " + newTex.width + " : " + newTex.height);

            float aspectRatio = newTex.height * 1.0f / newTex.width;

            int width = 400;
            // Width is fixed at 400 and height follows the image's aspect, so an 800x600 image
            // becomes 400x300.
            int height = (int)(width * aspectRatio);

            insertPhotoObject.GetComponent<RectTransform>().sizeDelta = new Vector2(width, height);

            insertPhotoObject.transform.GetChild(0).GetComponent<RectTransform>().anchoredPosition = Vector2.zero;
            insertPhotoObject.transform.GetChild(0).GetComponent<RectTransform>().sizeDelta = new Vector2(width, height);

            insertPhotoObject.transform.localScale = Vector3.one;
            insertPhotoObject.transform.eulerAngles = Vector3.zero;

            TextureScale.Bilinear(newTex, width, height);

            Debug.Log("Before Complete: " + newTex.height + " : " + newTex.width);

            yield return new WaitForEndOfFrame();

            Debug.Log("After Complete: " + newTex.height + " : " + newTex.width);

            // The previous inserted sprite and its texture are destroyed before being replaced.
            if (insertedPhoto != null)
            {
                Destroy(insertedPhoto.texture);
                Destroy(insertedPhoto);
            }
            insertedPhoto = Sprite.Create(newTex, new Rect(0, 0, newTex.width, newTex.height), new Vector2(0.5f, 0.5f));

            insertPhotoObject.sprite = insertedPhoto;

            FindObjectOfType<CameraController>().EnableZoomButtons();

            GetComponent<ColorPicker>().selectedObject.gameObject.SetActive(false);
            GetComponentInChildren<BasicAvatar>().DisableFaceComponenetForPicnchZoom();
        }
        // Disposing runs on success and on error alike.
        downloadedAsset.Dispose();
    }

    IEnumerator DisableText()
    {
        // The saved message stays visible for three seconds before the UI is restored.
        yield return new WaitForSeconds(3);
        savedImageText.gameObject.SetActive(false);
        UIController.instance.ShowSaveCard(true);
        UIController.instance.DisableExportPageButton(true);
    }

}
