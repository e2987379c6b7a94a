/*
 * Dresses the avatar's child images with random sprites each time the object is enabled. Awake
 * pairs each child, in hierarchy order, with one of the item lists loaded by LoadItems.
 * CreateRandomCharacter fills each child through RandomItem, which keeps only sprites for the
 * selected gender plus shared ones and records the chosen index per part. SetRandomAvatarId then
 * hands those indices to UIController.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class RandomAvatarGenerator : MonoBehaviour {

    public List<GameObject> allCharacterParts = new List<GameObject>();
    public List<List<Sprite>> allListDataForRandomCharacter = new List<List<Sprite>>();

    private Dictionary<string, int> randomIds = new Dictionary<string, int>();

   void Awake()
    {
        InitiateGameobjectData();
    }

    private void InitiateGameobjectData()
    {
        allCharacterParts.Clear();
        foreach (RectTransform child in this.GetComponent<RectTransform>())
        {
            allCharacterParts.Add(child.gameObject);
        }

        //----Initiate all list for random character generation----//
        allListDataForRandomCharacter.Clear();
        // The order of these lists must match the order of the child parts, since
        // CreateRandomCharacter pairs child i with list i; there are twelve lists, so there can be
        // no more than twelve children.
        allListDataForRandomCharacter.Add(LoadItems.instance.allBGItems);
        allListDataForRandomCharacter.Add(LoadItems.instance.allEquipmentItems);
        allListDataForRandomCharacter.Add(LoadItems.instance.allBodyItems);
        allListDataForRandomCharacter.Add(LoadItems.instance.allFaceItems);
        allListDataForRandomCharacter.Add(LoadItems.instance.allEyesItems);
        allListDataForRandomCharacter.Add(LoadItems.instance.allEarItems);
        allListDataForRandomCharacter.Add(LoadItems.instance.allNoseItems);
        allListDataForRandomCharacter.Add(LoadItems.instance.allMouthItems);
        allListDataForRandomCharacter.Add(LoadItems.instance.allDressItems);
        allListDataForRandomCharacter.Add(LoadItems.instance.allBeardItems);
        allListDataForRandomCharacter.Add(LoadItems.instance.allHairItems);
        allListDataForRandomCharacter.Add(LoadItems.instance.allHeadDressItems);
    }

    void OnEnable()
    {
        CreateRandomCharacter();
    }

    private void CreateRandomCharacter()
    {
        // A fresh dictionary on each enable leaves any map already passed to UIController
        // untouched.
        randomIds = new Dictionary<string, int>();

        for (int i = 0 ; i < allCharacterParts.Count ; i++)
        {
            Sprite sprite = RandomItem( allListDataForRandomCharacter[i], allCharacterParts[i].name);
            if(sprite == null)
            {
                 allCharacterParts[i].GetComponent<Image>().enabled = false;
            }
            else
            {
                allCharacterParts[i].GetComponent<Image>().enabled = true;
                allCharacterParts[i].GetComponent<Image>().sprite = sprite;
            }
        }
    }

    private Sprite RandomItem(List<Sprite> itemList, string itemName)
    {
        List<Sprite> totalItems = new List<Sprite>();
        totalItems.Clear();

        Debug.Log("Character Type : " + UIController.instance.selectedCharacterType);

        for (int i = 0 ; i < itemList.Count ; i++)
        {
            if (UIController.instance.selectedCharacterType == CharacterType.Female)
            {
                // Female keeps names containing F_ or G_; Male and every other type keep M_ or G_.
                if (itemList[i].name.Contains("F_") || itemList[i].name.Contains("G_"))
                    totalItems.Add(itemList[i]);
            }
            else
            {
                if (itemList[i].name.Contains("M_") || itemList[i].name.Contains("G_"))
                    totalItems.Add(itemList[i]);
            }
        }

        // Range with ints excludes the upper bound, so the index is 0..Count-1; with an empty list
        // it returns 0, but the index is not used then.
        int randomIndex = UnityEngine.Random.Range(0, totalItems.Count);

        if (totalItems.Count > 0)
        {
            // Stores the index in the full list, not in the filtered one, keyed by the part's
            // object name; Dictionary.Add throws if two parts share a name.
            randomIds.Add(itemName, itemList.IndexOf( totalItems[randomIndex]) );

            return totalItems[randomIndex];
        }
        else
        {
            randomIds.Add(itemName, -1);

            return null;
        }
    }

    public void SetRandomAvatarId()
    {
        UIController.instance.dRandomCharacterIds = randomIds;
        UIController.instance.isRandomCharacterSelected = true;
    }
}
