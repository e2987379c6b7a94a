// The engine's part of the start: the scene, built in code as the editor would hold it. The game's
// own classes sit on named objects under inactive roots, their fields set as the inspector sets
// them and the buttons' calls wired; then the roots are activated, so Awake sees its fields.
using System.Collections.Generic;
using System.Linq;
using OnePF;
using SmartLocalization.Editor;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public static class Scene
{
    /// <summary>
    /// The order matters: store button i buys pack i + 1, and each product id is the lower-cased
    /// name, so WOD becomes pack.wod and is bought by the third button.
    /// </summary>
    public static readonly string[] packs = { "DOD", "UndeadsArmy", "WOD", "Companions" };
    /// <summary>
    /// Sprites under Resources/UI, keyed by name; ToDictionary throws on two sprites sharing a
    /// name, and any lookup of an absent name below throws KeyNotFoundException.
    /// </summary>
    static Dictionary<string, Sprite> art;

    /// <summary>
    /// Every object is built under roots that Make leaves inactive, and fields are set before the
    /// roots are activated at the end, so no component wakes before its fields are filled.
    /// </summary>
    public static void Build()
    {
        art = Resources.LoadAll<Sprite>("UI").ToDictionary(s => s.name);
        GameObject cameraObject = Make("Main Camera", null), events = Make("EventSystem", null);
        Camera camera = cameraObject.AddComponent<Camera>();
        events.AddComponent<EventSystem>();

        // A 1080 by 1920 rect anchored at 540, 960, the same size as the scaler's reference
        // resolution.
        GameObject canvas = Make("Canvas", null, 540, 960, 1080, 1920);
        CanvasScaler scaler = canvas.AddComponent<CanvasScaler>();
        scaler.referenceResolution = new Vector2(1080, 1920);
        UIController ui = canvas.AddComponent<UIController>();
        LoadItems items = canvas.AddComponent<LoadItems>();
        items.inAppPurchaseItemName = packs;
        canvas.AddComponent<FALocalisationManager>();
        canvas.AddComponent<ExitApplication>();
        InAppPurchase purchase = canvas.AddComponent<InAppPurchase>();
        purchase.ProductIds = packs.Select(p => "pack." + p.ToLower()).ToArray();
        canvas.AddComponent<OpenIABEventManager>();
        canvas.AddComponent<CaptureAndSave>();
        FacebookManager facebook = canvas.AddComponent<FacebookManager>();
        facebook.screenshotCaptureCamera = camera;
        facebook.canvasScaler = scaler;

        // Make deactivates only roots, so the loading screen is active from the start.
        ui.loadingScreen = Make("LoadingScreen", canvas);
        Text savedImageText = Label("SavedImageText", canvas, 0, 800);
        savedImageText.gameObject.SetActive(false);
        facebook.messagePrompt = Label("MessagePrompt", canvas, 0, 700);
        facebook.messagePrompt.gameObject.SetActive(false);
        purchase.messageText = Label("PurchaseMessage", canvas, 0, 600);
        // Only the Text component is disabled here; its object stays active, unlike the two labels
        // above.
        purchase.messageText.enabled = false;
        GameObject labels = Make("Labels", canvas, 0, 900);
        string[] keys = { "MainMenu.language", "GamePlay.export", "CreateCard.savecard" };
        for (int i = 0; i < keys.Length; i++)
            Label(keys[i].Split('.')[1] + "Label", labels, 300 * i - 300, 0).gameObject.AddComponent<LocalizedText>().localizedKey = keys[i];

        // The insert-photo panel
        GameObject insertPhoto = Make("InsertPhoto", canvas);
        // Deactivated as soon as it is made, so its components stay unawakened until the panel is
        // shown, not when the canvas wakes.
        insertPhoto.SetActive(false);
        ui.insertPhotoPanel = insertPhoto;
        CameraController cameraController = insertPhoto.AddComponent<CameraController>();
        cameraController.selfiePlane = Make("SelfiePlane", insertPhoto, 0, 0, 1080, 1920).AddComponent<RawImage>();
        cameraController.selfieButton = Tap("SelfieButton", insertPhoto, 0, -800);
        cameraController.zoomButtons = Make("ZoomButtons", insertPhoto, 0, -700);
        cameraController.faceMask = Picture("FaceMask", insertPhoto, null, 0, 300, 400, 400).gameObject;
        cameraController.faceMask.AddComponent<Mask>();
        cameraController.guidelineFace = Make("GuidelineFace", insertPhoto, 0, 300);
        // Off and On are made as the button's first and second children, in that order.
        cameraController.showGuidelineButton = Tap("GuidelineButton", insertPhoto, 400, -800).transform;
        Make("Off", cameraController.showGuidelineButton.gameObject);
        Make("On", cameraController.showGuidelineButton.gameObject);
        cameraController.plane = Make("Plane", insertPhoto);

        // The gameplay panel: the item strip, its tabs and filters, the export group
        GameObject gamePlay = Make("GamePlay", canvas);
        gamePlay.SetActive(false);
        GameObject strip = Make("Strip", gamePlay, 0, -700, 1080, 140);
        DynamicScrollViewContent scrollView = strip.AddComponent<DynamicScrollViewContent>();
        strip.AddComponent<ScrollRect>();
        SnapContent snap = strip.AddComponent<SnapContent>();
        GameObject viewport = Make("Viewport", strip, 0, 0, 1080, 140);
        // SelectionController records this anchored position, -540, 0, in its Awake and restores
        // it on every rebuild of the strip, so the position must be set before the roots are
        // activated.
        GameObject content = Make("Content", viewport, -540, 0, 1080, 140);
        content.AddComponent<SelectionController>();
        ui.itemPanel = content;
        // The scroll view and the snap share the one content rect.
        scrollView.scrollViewContent = snap.panelRect = (RectTransform)content.transform;
        snap.refContentRect = (RectTransform)Make("Reference", viewport, -540).transform;
        scrollView.gapBetweenTwoItem = 10;
        // The template item stays inactive; it holds a Button picture carrying ChangeItem and a
        // hidden Glow.
        scrollView.scrollItem = Make("Template", strip);
        scrollView.scrollItem.SetActive(false);
        Picture("Button", scrollView.scrollItem, null, 0, 0, 90, 90).gameObject.AddComponent<ChangeItem>();
        Make("Glow", scrollView.scrollItem).SetActive(false);

        GameObject tabs = Make("Tabs", gamePlay, 0, -850);
        string[] sets = { "Background", "Equipment", "Body", "Face", "Dress", "Mouth", "Beard", "Eyes", "Nose", "Ear", "Hair", "Head Dress", "Pets" };
        // Parallel to sets: tab i gets types[i], so the tab named Background carries
        // ItemType.BackGround and Head Dress carries HeadDress. Tab x is 80 * i - 480, running
        // from -480 to 480.
        ItemType[] types = { ItemType.BackGround, ItemType.Equipment, ItemType.Body, ItemType.Face, ItemType.Dress, ItemType.Mouth, ItemType.Beard, ItemType.Eyes, ItemType.Nose, ItemType.Ear, ItemType.Hair, ItemType.HeadDress, ItemType.Pets };
        ui.itemButtons = new IndividualItem[sets.Length];
        for (int i = 0; i < sets.Length; i++)
        {
            ui.itemButtons[i] = Picture(sets[i], tabs, "ItemButton", 80 * i - 480, 0, 70, 70).gameObject.AddComponent<IndividualItem>();
            ui.itemButtons[i].itemType = types[i];
        }
        ui.UpArrow = Make("UpArrow", gamePlay, 0, -800);
        ui.normalItemButton = art["ItemButton"];
        ui.selectedItemButton = art["ItemButtonSelected"];
        ui.cross = art["Cross"];

        GameObject filters = Make("Filters", gamePlay, 0, -560);
        // One filter per FilterType value, in the enum's order, each at x = 90 * i - 495.
        FilterType[] filterTypes = (FilterType[])System.Enum.GetValues(typeof(FilterType));
        ui.filterButtons = new IndividualFilter[filterTypes.Length];
        for (int i = 0; i < filterTypes.Length; i++)
        {
            IndividualFilter filter = Make(filterTypes[i].ToString(), filters, 90 * i - 495, 0, 80, 60).AddComponent<IndividualFilter>();
            filter.currentFilterType = filterTypes[i];
            // UIController keeps a sprite while a selected filter's name is part of the sprite's
            // name, so Male and Female filter by M_ and F_ and every other filter by its enum
            // name.
            filter.name = filterTypes[i] == FilterType.Male ? "M_" : filterTypes[i] == FilterType.Female ? "F_" : filterTypes[i].ToString();
            Make("Marker", filter.gameObject).SetActive(false);
            ui.filterButtons[i] = filter;
        }

        GameObject exportGroup = Make("ExportGroup", gamePlay, 0, 300);
        ui.avatarExport = exportGroup;
        UIComponentScreenShot screenShot = exportGroup.AddComponent<UIComponentScreenShot>();
        screenShot.canvasScaler = scaler;
        screenShot.screenshotCaptureCamera = camera;
        screenShot.savedImageText = savedImageText;
        GameObject image = Picture("Image", exportGroup, null, 0, 0, 600, 600).gameObject;
        GameObject avatarObject = Make("Avatar", image, 0, 0, 600, 600);
        ui.avatarGamePlay = avatarObject.transform;
        BasicAvatar avatar = avatarObject.AddComponent<BasicAvatar>();
        // One picture per ItemType name, in the enum's order, so the avatar's children follow
        // ItemType; the BasicAvatar fields below are picked by index, and reordering the enum
        // shifts them.
        GameObject[] parts = System.Enum.GetNames(typeof(ItemType)).Select(n => Picture(n, avatarObject, null, 0, 0, 600, 600).gameObject).ToArray();
        avatar.BG = parts[0]; avatar.equipment = parts[1]; avatar.body = parts[2]; avatar.face = parts[4]; avatar.dress = parts[5]; avatar.mouth = parts[6];
        avatar.beard = parts[7]; avatar.eye = parts[8]; avatar.nose = parts[9]; avatar.ear = parts[10]; avatar.hair = parts[11]; avatar.headDress = parts[12];
        // Each field gets the pair the Basic helper builds, _0 then _1.
        avatar.bgSprite = Basic("Background"); avatar.bodySprite = Basic("Body"); avatar.faceSprite = Basic("Face"); avatar.eyeSprite = Basic("Eyes");
        avatar.earSprite = Basic("Ear"); avatar.noseSprite = Basic("Nose"); avatar.mouthSprite = Basic("Mouth");
        screenShot.insertPhotoObject = Picture("Photo", image, null, 0, 0, 400, 400);
        Make("Frame", screenShot.insertPhotoObject.gameObject, 0, 0, 400, 400);
        // The inserted photo can be pinched with a zoom factor of 0.1 and an angle factor of 10.
        UIManualPinchZoom photoZoom = screenShot.insertPhotoObject.gameObject.AddComponent<UIManualPinchZoom>();
        photoZoom.zoomFactor = 0.1f;
        photoZoom.angleFactor = 10;
        screenShot.maskImage = (RectTransform)Make("MaskImage", image).transform;
        Picture("Body", screenShot.maskImage.gameObject, null, 0, 0, 600, 600);
        // Index 0 is the male body mask and index 1 the female one.
        screenShot.maskBody = new[] { art["MaskBody_Male"], art["MaskBody_Female"] };
        // The export reuses the insert-photo panel's Plane object.
        screenShot.planeImage = cameraController.plane;
        exportGroup.AddComponent<ColorPicker>().selectedObject = Make("ColourMarker", exportGroup, 350, 0);

        GameObject exportButtons = Make("ExportButtons", gamePlay, 0, -300);
        int[] sizes = { 400, 200, 100 };
        // Each lambda captures its own size, so Export400, Export200 and Export100 sit at x -300,
        // -100 and 100 and set exportWidthValue before ScreenShot runs. Share at 300 is the fourth
        // entry, so DisableExportPageButton switches it too.
        ui.exportPageButtons = sizes.Select((size, i) => Tap("Export" + size, exportButtons, 200 * i - 300, 0, () => { ui.exportWidthValue = size; screenShot.ScreenShot(); }))
            .Concat(new[] { Tap("Share", exportButtons, 300, 0, facebook.FBShareScreenShot) }).ToArray();

        GameObject randomAvatar = Make("RandomAvatar", gamePlay, 0, 300);
        randomAvatar.SetActive(false);
        randomAvatar.AddComponent<RandomAvatarGenerator>();
        // Twelve pictures, named as listed, under the inactive RandomAvatar.
        foreach (string part in new[] { "BG", "Equipment", "Body", "Face", "Eyes", "Ear", "Nose", "Mouth", "Dress", "Beard", "Hair", "Head Dress" })
            Picture(part, randomAvatar, null, 0, 0, 600, 600);

        // The card carousel: the card at child i shows when currentItemNumber is i
        GameObject cardPanel = Make("CardPanel", canvas);
        cardPanel.SetActive(false);
        GameObject cards = Make("Cards", cardPanel);
        ui.cardList = cards.AddComponent<CircularScollList>();
        ui.cardList.diffBetweenTwoItem = 700;
        ui.cardList.numberOfItem = 3;
        ui.cardList.moveSpeed = 1;
        foreach (int i in new[] { 0, 1, 2 })
        {
            // Card0 sits at 0, Card1 at 700 and Card2 at -700, so the last card wraps round to the
            // left, spaced by the list's diffBetweenTwoItem of 700; UIController.selectedCard
            // takes the child at currentItemNumber.
            GameObject card = Make("Card" + i, cards, i == 2 ? -700 : 700 * i, 0, 500, 700);
            Make("Frame", card);
            Make("Title", card);
            Picture("Image", card, null, 0, 0, 500, 700);
        }
        ui.saveCardButton = Tap("SaveCardButton", cardPanel, 0, -800, screenShot.ScreenShotForCard).gameObject;

        // The store: one button a pack, in the order of the packs
        GameObject storePanel = Make("StorePanel", canvas);
        storePanel.SetActive(false);
        GameObject frame = Make("Frame", storePanel);
        GameObject storeObject = Make("Store", frame);
        StoreManager store = storeObject.AddComponent<StoreManager>();
        for (int i = 0; i < packs.Length; i++)
        {
            // Copied inside the loop so each lambda holds its own number; lambdas capturing i
            // itself would all see its final value, 4, and buy pack 5.
            int pack = i + 1;
            // Pack buttons run down from y 300 in steps of 200.
            Tap(packs[i], storeObject, 0, 300 - 200 * i, () => purchase.PurchasePack(pack));
        }
        Tap("Close", frame, 400, 800, store.Close_Clicked);

        // The paged panel, its page indicator, and a picture to pinch
        GameObject pagedPanel = Make("PagedPanel", canvas);
        pagedPanel.SetActive(false);
        GameObject pages = Make("Pages", pagedPanel);
        SwipeController swipe = pages.AddComponent<SwipeController>();
        swipe.diffBetweenTwoItem = 1080;
        swipe.numberOfItem = 3;
        swipe.moveSpeed = 1;
        GameObject indicatorObject = Make("Indicator", pagedPanel, 0, -800);
        for (int i = 0; i < 3; i++)
        {
            // Pages stand 1080 apart, matching the swipe's diffBetweenTwoItem, and the dots sit at
            // x -40, 0 and 40, all starting on the IndicatorOff sprite.
            Make("Page" + i, pages, 1080 * i, 0, 1080, 1500);
            Picture("Dot" + i, indicatorObject, "IndicatorOff", 40 * i - 40, 0, 20, 20);
        }
        PageIndicator indicator = indicatorObject.AddComponent<PageIndicator>();
        indicator.onImage = art["IndicatorOn"];
        indicator.offImage = art["IndicatorOff"];
        GameObject pinchPanel = Make("PinchPanel", canvas);
        pinchPanel.SetActive(false);
        Picture("Picture", pinchPanel, null, 0, 0, 400, 400).gameObject.AddComponent<UIPinchZoom>();

        // The circular button strip: its own root is the panel that moves; the centre marker stands apart
        GameObject centre = Make("Centre", null);
        GameObject circular = Make("CircularStrip", null);
        TestCircularList circularList = circular.AddComponent<TestCircularList>();
        circularList.panel = (RectTransform)circular.transform;
        circularList.center = (RectTransform)centre.transform;
        circularList.buttonDistance = 200;
        for (int i = 0; i < 5; i++)
            Tap("Button" + i, circular, 200 * i - 400, 0).gameObject.AddComponent<IndividualScrollButton>();

        // Only these four roots are activated; CircularStrip is not among them and stays inactive.
        foreach (GameObject root in new[] { cameraObject, events, canvas, centre }) root.SetActive(true);
    }

    // A named object under parent, or an inactive root where parent is null.
    static GameObject Make(string name, GameObject parent, float x = 0, float y = 0, float width = 100, float height = 100)
    {
        var go = new GameObject(name);
        // A root starts inactive so nothing on it wakes until Build activates it; a child keeps
        // its own active flag and waits on its parent.
        if (parent == null) go.SetActive(false);
        else go.transform.parent = parent.transform;
        // The cast takes every object's transform to be a RectTransform; position and size default
        // to 0, 0 and 100 by 100.
        var rect = (RectTransform)go.transform;
        rect.anchoredPosition = new Vector2(x, y);
        rect.sizeDelta = new Vector2(width, height);
        return go;
    }

    static Image Picture(string name, GameObject parent, string sprite, float x = 0, float y = 0, float width = 100, float height = 100)
    {
        Image image = Make(name, parent, x, y, width, height).AddComponent<Image>();
        // A null sprite name leaves the image without a sprite; any other name must be a key of
        // art.
        image.sprite = sprite == null ? null : art[sprite];
        return image;
    }

    static Text Label(string name, GameObject parent, float x, float y)
    {
        return Make(name, parent, x, y, 300, 60).AddComponent<Text>();
    }

    static Button Tap(string name, GameObject parent, float x, float y, UnityAction call = null)
    {
        Button button = Make(name, parent, x, y).AddComponent<Button>();
        // With no call, onClick starts with no listener.
        if (call != null) button.onClick.AddListener(call);
        return button;
    }

    // The basic look's sprites, 0 for every character type but Female, 1 for Female.
    static Sprite[] Basic(string part)
    {
        // Basic("Body") gives the sprites Basic_Body_0 and Basic_Body_1, in that order.
        return new[] { art["Basic_" + part + "_0"], art["Basic_" + part + "_1"] };
    }
}
