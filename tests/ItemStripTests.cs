/*
 * Checks the item strip: the item sets that LoadItems fills at start, and how tabs, cells, filters
 * and removal rebuild or change the strip and the avatar. It also checks how the still strip snaps
 * to a cell. Cells are read in hierarchy order, and the sets are compared by name. A cell holds
 * its image as its first child and its selection marker as its second.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ItemStripTests : SceneTest
{
    /// <summary>
    /// Counts OnEnable calls, to show that the loading screen was shown at some point even though
    /// it ends hidden.
    /// </summary>
    class Shown : MonoBehaviour
    {
        public int times;
        void OnEnable() { times++; }
    }

    /// <summary>
    /// The sprite of each cell's first child, in hierarchy order.
    /// </summary>
    Sprite[] Cells() { return Find(Content).transform.Cast<Transform>().Select(t => t.GetChild(0).GetComponent<Image>().sprite).ToArray(); }

    [Fact]
    public void LoadItemsFillsEverySetSortedWithTheCrossFirstButBackgroundAndBody()
    {
        Shown loading = Find("Canvas/LoadingScreen").AddComponent<Shown>();
        Run("frames 2");
        LoadItems items = LoadItems.instance;
        // Names sort ordinally, so F_ comes before G_ and G_ before M_. Hair and headdress put the
        // Cross first, while background has none.
        Assert.Equal(new[] { "Cross", "F_Human_Hair_2", "G_Goblin_Hair_3", "M_Elf_Hair_1" }, Names(items.allHairItems));
        Assert.Equal(new[] { "Cross", "F_Elf_Headdress_2", "G_Magician_Headdress_3", "M_Demon_Headdress_1" }, Names(items.allHeadDressItems));
        Assert.Equal(new[] { "F_Elf_Background_2", "G_Generic_Background_3", "M_Human_Background_1" }, Names(items.allBGItems));
        Assert.Equal("F_Elf_Body_2", items.allBodyItems[0].name);
        Assert.Equal(3, items.allPetsItems.Count);
        Assert.True(loading.times > 0);
        Assert.False(Find("Canvas/LoadingScreen").activeSelf);
    }

    [Fact]
    public void ATabRebuildsTheStripWithItsSet()
    {
        OpenGamePlay();
        Assert.Equal(ItemType.Face, UI.currentItemSelected);
        Assert.Equal(Names(LoadItems.instance.allFaceItems), Names(Cells()));
        // The strip is scrolled away on purpose; after the tab it sits at -540 whatever the offset
        // was before.
        Find(Content).transform.localPosition = new Vector3(-900, 0, 0);
        Run("click " + GamePlay + "/Tabs/Hair", "frames 1");
        Assert.Equal(Names(LoadItems.instance.allHairItems), Names(Cells()));
        // Cells are 110 apart, starting at 60.
        Assert.Equal(new[] { 60f, 170f, 280f, 390f }, Find(Content).transform.Cast<RectTransform>().Select(t => t.anchoredPosition.x));
        Assert.Equal(-540, Get<RectTransform>(Content).anchoredPosition.x);
        Assert.Equal(4, Get<SelectionController>(Content).itemCount);
        Assert.Equal(ItemType.Hair, UI.currentItemSelected);
        Assert.Equal("ItemButtonSelected", Get<Image>(GamePlay + "/Tabs/Hair").sprite.name);
        Assert.Equal("ItemButton", Get<Image>(GamePlay + "/Tabs/Face").sprite.name);
        // The up arrow sits 1 unit left of the selected tab.
        Assert.Equal(Find(GamePlay + "/Tabs/Hair").transform.localPosition.x - 1, Find(GamePlay + "/UpArrow").transform.localPosition.x);
    }

    [Fact]
    public void ACellPutsItsItemOnTheAvatarAndTheCrossTakesItOff()
    {
        OpenGamePlay();
        // With the sorted hair set (Cross, F_, G_, M_), Item 2 is the third cell, G_Goblin_Hair_3.
        Run("click " + GamePlay + "/Tabs/Hair", "frames 1", "click \"" + Content + "/Item 2/Button\"");
        GameObject hair = UI.avatarGamePlay.GetChild((int)ItemType.Hair).gameObject;
        Assert.True(hair.activeSelf);
        Assert.Equal("G_Goblin_Hair_3", hair.GetComponent<Image>().sprite.name);
        // Only the clicked cell shows its marker.
        Assert.Equal(new[] { false, false, true, false }, Find(Content).transform.Cast<Transform>().Select(t => t.GetChild(1).gameObject.activeSelf));
        // Item 0 is the Cross, which takes the part off.
        Run("click \"" + Content + "/Item 0/Button\"");
        Assert.False(hair.activeSelf);

        // A beard that a random avatar left without an image shows again
        Image beard = UI.avatarGamePlay.GetChild((int)ItemType.Beard).GetComponent<Image>();
        beard.enabled = false;
        Run("click " + GamePlay + "/Tabs/Beard", "frames 1", "click \"" + Content + "/Item 1/Button\"");
        Assert.True(beard.enabled && beard.gameObject.activeSelf);
    }

    [Fact]
    public void AFilterKeepsTheItemsNamingItAndTheCross()
    {
        OpenGamePlay();
        // Elf alone keeps the Cross and M_Elf_Hair_1. Adding Female keeps F_Human_Hair_2 as well,
        // so the filters widen the set rather than narrow it.
        Run("click " + GamePlay + "/Tabs/Hair", "click " + GamePlay + "/Filters/Elf", "frames 1");
        Assert.True(Find(GamePlay + "/Filters/Elf/Marker").activeSelf);
        Assert.Equal(new[] { "Cross", "M_Elf_Hair_1" }, Names(Cells()));
        Run("click " + GamePlay + "/Filters/Female", "frames 1");
        Assert.Equal(new[] { "Cross", "F_Human_Hair_2", "M_Elf_Hair_1" }, Names(Cells()));
        // Clicking each filter again turns it off, and all four cells come back.
        Run("click " + GamePlay + "/Filters/Elf", "click " + GamePlay + "/Filters/Female", "frames 1");
        Assert.False(Find(GamePlay + "/Filters/Elf/Marker").activeSelf);
        Assert.Equal(4, Cells().Length);
    }

    [Fact]
    public void LeavingTheStripDestroysItsCells()
    {
        OpenGamePlay();
        // The cells are counted after a frame.
        Run("call " + GamePlay + "/Strip DynamicScrollViewContent.RemovePreviousList", "frames 1");
        Assert.Equal(0, Find(Content).transform.childCount);
    }

    [Fact]
    public void TheStillStripSnapsTheNearestCellOnlyWithThePointerOffTheUI()
    {
        OpenGamePlay();
        Run("frames 3");
        RectTransform content = Get<RectTransform>(Content);
        // The offset lies 10 units past -760, the position it later snaps to.
        content.anchoredPosition = new Vector2(-770, 0);
        // The pointer is over a UI graphic, so the strip must not snap.
        Run("mouse move 270 260");
        Assert.Equal(-770, content.anchoredPosition.x);
        // Off the UI but still moving, the strip must not snap either.
        Get<ScrollRect>(GamePlay + "/Strip").velocity = new Vector2(50, 0);
        Run("mouse move 0 0");
        Assert.Equal(-770, content.anchoredPosition.x);
        Get<ScrollRect>(GamePlay + "/Strip").velocity = Vector2.zero;
        Run("frames 1");
        Assert.Equal(-760, content.anchoredPosition.x);
    }
}
