/*
 * Shows the front camera as a live, mirrored preview on a RawImage and switches the selfie screen
 * between its UI states. Start picks the camera and starts playback, and Update turns the preview
 * by the angle the camera reports. The click handlers show or hide the preview, the selfie button,
 * the zoom buttons and the guideline, while ActiveMask and CreateMaskObjectFace pass mask choices
 * through the UIController and UIComponentScreenShot singletons.
 */
using UnityEngine;
using UnityEngine.UI;

public class CameraController : MonoBehaviour
{
    /// <summary>
    /// Live feed from the front camera; it is created and started in Start, and Update reads its
    /// rotation angle.
    /// </summary>
    WebCamTexture mCamera;

    public RawImage selfiePlane;
    public Button selfieButton;
    public GameObject zoomButtons;
    public GameObject faceMask;

    WebCamDevice[] devices;
    private string frontCamName;
    private string backCamName;
    private Quaternion baseRotation;
    public Text sampleText;
    public GameObject guidelineFace;
    public Transform showGuidelineButton;
    public GameObject plane;

    void Awake()
    {
    }

    private void OnEnable()
    {
        this.zoomButtons.SetActive(false);
        guidelineFace.SetActive(true);
        // Child 1 of the guideline button serves as its on indicator, and
        // ShowGuidelineButtonClicked reads it to decide which way to toggle, so it must start in
        // step with guidelineFace.
        showGuidelineButton.GetChild(1).gameObject.SetActive(true);

    }

    public void TakePic_Clicked()
    {
        this.plane.SetActive(true);
        this.zoomButtons.SetActive(false);
        this.EnableDisableSelfiePanelChild(true);
    }

    public void FantasySelfie_Clicked()
    {
        ActiveMask();
        this.zoomButtons.SetActive(false);
        this.EnableDisableSelfiePanelChild(true);
    }

    public void ShowGuidelineButtonClicked()
    {
        if (showGuidelineButton.GetChild(1).gameObject.activeInHierarchy)
        {
            guidelineFace.SetActive(false);
            showGuidelineButton.GetChild(1).gameObject.SetActive(false);
        }
        else
        {
            guidelineFace.SetActive(true);
            showGuidelineButton.GetChild(1).gameObject.SetActive(true);
        }
    }

    void Start()
    {
        devices = WebCamTexture.devices;

        // When several cameras face the same way, the later one in the list wins the name.
        for (int i = 0; i < devices.Length; i++)
        {
            if (devices[i].isFrontFacing)
            {
                frontCamName = devices[i].name;
            }
            else
            {
                backCamName = devices[i].name;
            }
        }

        // A negative x scale mirrors the preview horizontally, so the front camera image reads
        // like a mirror.
        selfiePlane.GetComponent<RectTransform>().localScale = new Vector3(-1, 1, 1);
        baseRotation = selfiePlane.transform.rotation;

        Debug.Log("Script has been started");

        // Actually start the webcam process
        mCamera = new WebCamTexture();
        mCamera.deviceName = frontCamName;

        //Apply to a gui texture
        selfiePlane.texture = mCamera;

        mCamera.Play();
    }

    void Update()
    {
        // Counter-rotates the preview from the plane's own rotation, kept in Start, by the angle the
        // camera reports each frame.
        this.selfiePlane.transform.rotation = this.baseRotation * Quaternion.AngleAxis(mCamera.videoRotationAngle, -Vector3.forward);
    }

    public void EnableDisableSelfiePanelChild(bool enable = false)
    {
        // The face mask's Image and Mask are switched off whatever enable is; only the preview and
        // the selfie button follow it.
        this.faceMask.GetComponent<Image>().enabled = false;
        this.faceMask.GetComponent<Mask>().enabled = false;

        this.selfiePlane.gameObject.SetActive(enable);
        this.selfieButton.gameObject.SetActive(enable);
    }

    public void EnableZoomButtons()
    {
        this.zoomButtons.SetActive(true);
        this.faceMask.SetActive(true);
        this.faceMask.GetComponent<Image>().enabled = false;
        this.faceMask.GetComponent<Mask>().enabled = false;
    }

    public void CreateMaskObjectFace()
    {
        // activeSelf checks only the zoom buttons' own flag, so after EnableZoomButtons the clone
        // is made even if a parent is hidden.
        if (zoomButtons.activeSelf)
        {           
            this.faceMask.GetComponent<Image>().enabled = true;
            this.faceMask.GetComponent<Mask>().enabled = true;
            this.faceMask.GetComponent<Mask>().showMaskGraphic = false;

            // The clone is taken after the Mask is enabled, so it carries the enabled Mask with
            // its graphic hidden.
            UIController.instance.faceMask = Instantiate(faceMask);
        }
    }

    void ActiveMask()
    {
        // Female uses maskBody[1]; Male and any other character type fall back to maskBody[0].
        if (UIController.instance.selectedCharacterType == CharacterType.Male)
        {
            UIComponentScreenShot.instance.maskImage.transform.GetChild(0).GetComponent<Image>().sprite = UIComponentScreenShot.instance.maskBody[0];
        }
        else if (UIController.instance.selectedCharacterType == CharacterType.Female)
        {
            UIComponentScreenShot.instance.maskImage.transform.GetChild(0).GetComponent<Image>().sprite = UIComponentScreenShot.instance.maskBody[1];
        }
        else
        {
            UIComponentScreenShot.instance.maskImage.transform.GetChild(0).GetComponent<Image>().sprite = UIComponentScreenShot.instance.maskBody[0];
        }

        UIComponentScreenShot.instance.maskImage.gameObject.SetActive(true);
    }

}
