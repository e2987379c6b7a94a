/*
 * Fills thirteen sprite lists, one per avatar item category, first from Resources folders at start
 * and then from downloaded asset bundles for items bought earlier. Start launches one Load
 * coroutine per category folder and checks every entry of inAppPurchaseItemName. Each purchased
 * entry's bundle textures become sprites that AddItemToInventory sorts into the lists by a word in
 * the sprite name. Every step shows or hides the loading screen on UIController.instance, so the
 * screen follows whichever coroutine touched it last. Other scripts reach the lists through the
 * static instance.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class LoadItems : MonoBehaviour
{
    /// <summary>
    /// Set in Awake, so it is ready before any Start runs for objects loaded with the scene; with
    /// several LoadItems objects the last to wake is kept.
    /// </summary>
    public static LoadItems instance;

    public List<Sprite> allBGItems;
    public List<Sprite> allBeardItems;
    public List<Sprite> allBodyItems;
    public List<Sprite> allDressItems;
    public List<Sprite> allEarItems;
    public List<Sprite> allEquipmentItems;
    public List<Sprite> allEyesItems;
    public List<Sprite> allFaceItems;
    public List<Sprite> allHairItems;
    public List<Sprite> allHeadDressItems;
    public List<Sprite> allMouthItems;
    public List<Sprite> allNoseItems;
    public List<Sprite> allPetsItems;

    [HideInInspector]
    public List<List<Sprite>> allListDataForRandomCharacter = new List<List<Sprite>>();

    [Header("In App Purchase Item Details....")]
    public string[] inAppPurchaseItemName;

    void Awake()
    {
        instance = this;
    }

    // Use this for initialization
    void Start()
    {
        // All thirteen coroutines start in this frame, and each runs to its first yield, so the
        // loading screen is shown before any folder is read.
        StartCoroutine(Load("Background", allBGItems));
        StartCoroutine(Load("Beard", allBeardItems));
        StartCoroutine(Load("Body", allBodyItems));
        StartCoroutine(Load("Dress", allDressItems));
        StartCoroutine(Load("Ear", allEarItems));
        StartCoroutine(Load("Equipment", allEquipmentItems));
        StartCoroutine(Load("Eyes", allEyesItems));
        StartCoroutine(Load("Face", allFaceItems));
        StartCoroutine(Load("Hair", allHairItems));
        StartCoroutine(Load("Head Dress", allHeadDressItems));
        StartCoroutine(Load("Mouth", allMouthItems));
        StartCoroutine(Load("Nose", allNoseItems));
        StartCoroutine(Load("Pets", allPetsItems));

        for (int i = 0; i < inAppPurchaseItemName.Length; i++)
        {
            // Runs synchronously per name; an unpurchased name hides the loading screen at once,
            // even while the Load coroutines are still pending.
            LoadItemFromCacheOrDownload(i);
        }
    }

    IEnumerator Load(string path, List<Sprite> itemList)
    {
        UIController.instance.ShowHideloadingScreen(true);
        // Waiting zero seconds still resumes on a later frame, which lets the loading screen draw
        // before the blocking LoadAll call.
        yield return new WaitForSeconds(0);
        // Returns every sprite under Resources/<path>; an empty folder gives an empty array and
        // the list gains only the cross sprite, if any.
        Sprite[] items = Resources.LoadAll<Sprite>(path);
        yield return new WaitForEndOfFrame();
        for (int i = 0; i < items.Length; i++)
            itemList.Add(items[i]);

        if (path != "Background" && path != "Body")
        {
            // The cross sprite takes index 0 and shifts the loaded sprites up by one; Background
            // and Body lists begin directly with loaded sprites.
            itemList.Insert(0, UIController.instance.cross);
        }
        UIController.instance.ShowHideloadingScreen(false);
    }

    public void LoadItemFromCacheOrDownload(int id)
    {
        // An unset key yields the default 0, so only a stored value above zero counts as
        // purchased.
        if (PlayerPrefs.GetInt(inAppPurchaseItemName[id], 0) > 0)
        {
            string url = string.Empty;

			// Android and all platforms other than iPhone use the same _android file.
			if(Application.platform == RuntimePlatform.Android)
			{
				//Platform is Android
				url = "https://assets.example/FantasyAvatar/" + inAppPurchaseItemName[id] + "_android.unity3d";
			}
			else if(Application.platform == RuntimePlatform.IPhonePlayer)
			{
				//platform is Ios
				url = "https://assets.example/FantasyAvatar/" + inAppPurchaseItemName[id] + "_iOS.unity3d";
			}
			else
			{
				//Other platforms.
				url = "https://assets.example/FantasyAvatar/" + inAppPurchaseItemName[id] + "_android.unity3d";
			}
			
            Debug.Log("Url : " + url);

            StartCoroutine(LoadAssetBundle(url, id));
        }
        else
        {
            UIController.instance.ShowHideloadingScreen(false);
        }
    }

    IEnumerator LoadAssetBundle(string url, int id)
    {
        UIController.instance.ShowHideloadingScreen(true);
        // The version is id + 10, so index 2 uses version 12; a bundle cached under the same URL
        // and version is read from cache instead of downloaded.
        WWW www = WWW.LoadFromCacheOrDownload(url, id + 10);
        yield return www;
        if (www.error != null)
        {
            // On a download error nothing is added to any list.
            UIController.instance.ShowHideloadingScreen(false);
        }
        else
        {
            AssetBundle bundle = www.assetBundle;
            // Starting empty lets the count test below treat a null bundle as zero assets.
            Object[] allAssets = new Object[0];
            if (bundle != null) 
            {
                allAssets = bundle.LoadAllAssets();
                Initiatetextures(allAssets);
                // The loaded pictures stay; the bundle's own data is let go.
                bundle.Unload(false);
            }
            // With fewer than two assets no picture is added, so nothing else hides the loading screen.
            if (allAssets.Length < 2)
            {
                UIController.instance.ShowHideloadingScreen(false);
            }
        }
        www.Dispose();
    }

    void Initiatetextures(Object[] allAssets)
    {
        // Assets are read in pairs with the texture at each even index: for 5 assets, i runs 0 and
        // 1, taking indices 0 and 2 and leaving 4 unread. A non-texture at an even index makes the
        // cast throw InvalidCastException.
        for (int i = 0; i < allAssets.Length/2; i++)
        {
            Texture2D texture = (Texture2D)allAssets[2*i];
            StartCoroutine(ImageCreationCoroutine(texture));
        }
    }

    IEnumerator ImageCreationCoroutine(Texture2D texture)
    {
        // The sprite covers the whole texture with a centered pivot; copying the texture name is
        // what lets AddItemToInventory sort it.
        Sprite image = Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), new Vector2(0.5f, 0.5f));
        image.name = texture.name;
        yield return new WaitForEndOfFrame();
        AddItemToInventory(image);
    }

    public void AddItemToInventory(Sprite sprite)
    {
        // The first matching word wins in this order, and Contains is case-sensitive:
        // "Headdress01" does not contain "Dress" and reaches its own branch, while "HeadDress01"
        // goes to the dress list. Pets are matched by "Companion"; a name matching no word is
        // dropped, yet the loading screen is still hidden.
        if (sprite.name.Contains("Background"))
        {
            allBGItems.Add(sprite);
        }
        else if (sprite.name.Contains("Beard"))
        {
            allBeardItems.Add(sprite);
        }
        else if (sprite.name.Contains("Body"))
        {
            allBodyItems.Add(sprite);
        }
        else if (sprite.name.Contains("Dress"))
        {
            allDressItems.Add(sprite);
        }
        else if (sprite.name.Contains("Ear"))
        {
            allEarItems.Add(sprite);
        }
        else if (sprite.name.Contains("Equipment"))
        {
            allEquipmentItems.Add(sprite);
        }
        else if (sprite.name.Contains("Eyes"))
        {
            allEyesItems.Add(sprite);
        }
        else if (sprite.name.Contains("Face"))
        {
            allFaceItems.Add(sprite);
        }
        else if (sprite.name.Contains("Hair"))
        {
            allHairItems.Add(sprite);
        }
        else if (sprite.name.Contains("Headdress"))
        {
            allHeadDressItems.Add(sprite);
        }
        else if (sprite.name.Contains("Mouth"))
        {
            allMouthItems.Add(sprite);
        }
        else if (sprite.name.Contains("Nose"))
        {
            allNoseItems.Add(sprite);
        }
        else if (sprite.name.Contains("Companion"))
        {
            allPetsItems.Add(sprite);
        }
        UIController.instance.ShowHideloadingScreen(false);
    }
}
