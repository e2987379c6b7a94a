/*
 * Checks the in-app store panel: a purchase request by sku, packs that unlock and load their
 * pictures when paid or already owned, packs already bought that cannot be bought again, and
 * bought packs that load at start. Buyable reads each store child's button in child order, and
 * OpenIAB.testAnswer sets the answer a purchase receives.
 */
using System;
using System.IO;
using System.Linq;
using OnePF;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class StoreTests : SceneTest
{
    const string Store = "Canvas/StorePanel/Frame/Store";

    static bool[] Buyable() { return Find(Store).transform.Cast<Transform>().Select(t => t.GetComponent<Button>().interactable).ToArray(); }

    [Fact]
    public void APurchaseAsksTheStoreForThePackAndEndsUnpaid()
    {
        // While the DOD request is pending, the WOD click sends no request.
        Run("frames 2", "active Canvas/StorePanel true", "click " + Store + "/DOD", "click " + Store + "/WOD");
        Assert.Contains("Sku : pack.dod", Log);
        Assert.DoesNotContain("Sku : pack.wod", Log);
        Assert.True(Get<Text>("Canvas/PurchaseMessage").enabled);
        // The purchase fails, so DOD stays at 0 and every pack can still be bought.
        Run("frames 2");
        Assert.Contains("purchaseFailedEvent", Log);
        Assert.Equal(0, PlayerPrefs.GetInt("DOD"));
        Assert.Equal(new[] { true, true, true, true }, Buyable());
        // The purchase message hides 16 frames after the click.
        Run("frames 14");
        Assert.False(Get<Text>("Canvas/PurchaseMessage").enabled);
    }

    [Theory]
    [InlineData(0)]
    [InlineData(7)]
    public void APaidOrAlreadyOwnedPackUnlocksAndLoadsItsPictures(int answer)
    {
        Run("frames 2", "active Canvas/StorePanel true");
        // The answers 0 and 7 both count as owned.
        OpenIAB.testAnswer = answer;
        Run("click " + Store + "/Companions", "frames 3");
        Assert.Equal(1, PlayerPrefs.GetInt("Companions"));
        // Companions, the fourth child, can no longer be bought once unlocked.
        Assert.Equal(new[] { true, true, true, false }, Buyable());
        Assert.Equal("G_Elf_Companion_7", LoadItems.instance.allPetsItems.Last().name);
        Assert.Equal("M_Orc_Beard_8", LoadItems.instance.allBeardItems.Last().name);
        Assert.Equal(1, PlayerPrefs.GetInt("FA_BANNER"));
        Assert.Contains("banner hidden", Log);

        // A bundle with no picture adds nothing and still hides the loading screen.
        string empty = Path.Combine(AppContext.BaseDirectory, "AssetServer", "WOD_android.unity3d");
        // A folder takes the bundle's name, so the bundle holds no picture; finally removes it
        // even if the run throws.
        Directory.CreateDirectory(empty);
        OpenIAB.testAnswer = answer;
        try { Run("click " + Store + "/WOD", "frames 3"); }
        finally { Directory.Delete(empty); }
        Assert.Equal(1, PlayerPrefs.GetInt("WOD"));
        Assert.False(Find("Canvas/LoadingScreen").activeSelf);
    }

    [Fact]
    public void TheStoreOffersOnlyPacksNotBoughtAndClosesItsPanel()
    {
        PlayerPrefs.SetInt("WOD", 1);
        Run("active Canvas/StorePanel true");
        // WOD, the third child, is already bought and cannot be bought again.
        Assert.Equal(new[] { true, true, false, true }, Buyable());
        Run("call " + Store + " StoreManager.Close_Clicked");
        Assert.False(Find("Canvas/StorePanel").activeSelf);
    }

    [Fact]
    public void BoughtPacksLoadOnStartAndAFailedFetchChangesNothing()
    {
        // The packs are marked bought before any frame runs, so the start-up load picks them up.
        PlayerPrefs.SetInt("Companions", 1);
        PlayerPrefs.SetInt("DOD", 1);
        Run("frames 3");
        Assert.Equal(new[] { "Cross", "G_Demon_Companion_2", "G_Generic_Companion_1", "G_Elf_Companion_7" }, Names(LoadItems.instance.allPetsItems));
        Assert.Equal(4, LoadItems.instance.allDressItems.Count);
        Assert.False(Find("Canvas/LoadingScreen").activeSelf);
    }
}
