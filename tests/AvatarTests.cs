/*
 * Checks the avatar's basic look and the random avatar through the scene that SceneTest builds,
 * driving it with Run commands (click, frames, set, call, active) and reading the avatar's parts
 * straight from the hierarchy. Each test opens the game play screen first, then changes the
 * character type, face mask or random avatar before calling BasicAvatar.ChangeToBasic.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class AvatarTests : SceneTest
{
    /// <summary>
    /// The avatar's children are read by the ItemType ordinal, so their order must follow the enum.
    /// </summary>
    static GameObject Part(ItemType type) { return UI.avatarGamePlay.GetChild((int)type).gameObject; }

    /// <summary>
    /// Listed in enum order, because the assertion below compares them with the enum values that
    /// are active, in the order the enum gives them.
    /// </summary>
    static readonly ItemType[] basic = { ItemType.BackGround, ItemType.Body, ItemType.Face, ItemType.Mouth, ItemType.Eyes, ItemType.Nose, ItemType.Ear };

    [Fact]
    public void TheBasicLookTurnsEveryOtherPartOffPetsIncluded()
    {
        OpenGamePlay();
        // The frame lets the strip rebuild with the Pets set before a cell is clicked, so a pet
        // part is on before the basic look runs.
        Run("click " + GamePlay + "/Tabs/Pets", "frames 1", "click \"" + Content + "/Item 1/Button\"");
        Assert.True(Part(ItemType.Pets).activeSelf);
        Run("set Canvas UIController.selectedCharacterType Female", "call " + Avatar + " BasicAvatar.ChangeToBasic");
        Assert.Equal(basic, ((ItemType[])System.Enum.GetValues(typeof(ItemType))).Where(t => Part(t).activeSelf));
        Assert.Equal(new[] { "Basic_Background_1", "Basic_Body_1", "Basic_Face_1", "Basic_Mouth_1", "Basic_Eyes_1", "Basic_Nose_1", "Basic_Ear_1" }, basic.Select(t => Part(t).GetComponent<Image>().sprite.name));
        // Indefinite picks the _0 face where Female picked Basic_Face_1.
        Run("set Canvas UIController.selectedCharacterType Indefinite", "call " + Avatar + " BasicAvatar.ChangeToBasic");
        Assert.Equal("Basic_Face_0", Part(ItemType.Face).GetComponent<Image>().sprite.name);
    }

    [Fact]
    public void WithAFaceMaskTheFaceStaysOffAndTheMaskPartShows()
    {
        OpenGamePlay();
        // Any non-null object here is enough: the basic look then keeps only BackGround, Body and
        // FaceMask on.
        UI.faceMask = new GameObject("Mask");
        Run("call " + Avatar + " BasicAvatar.ChangeToBasic");
        Assert.Equal(new[] { ItemType.BackGround, ItemType.Body, ItemType.FaceMask }, ((ItemType[])System.Enum.GetValues(typeof(ItemType))).Where(t => Part(t).activeSelf));
    }

    [Fact]
    public void ARandomAvatarOfTheCharacterTypeIsPutOnByTheNextBasicLook()
    {
        OpenGamePlay();
        Run("set Canvas UIController.selectedCharacterType Female", "active " + GamePlay + "/RandomAvatar true");
        // The children are read in hierarchy order; the slots array below maps the i-th child to
        // its avatar part.
        Image[] parts = Find(GamePlay + "/RandomAvatar").transform.Cast<Transform>().Select(t => t.GetComponent<Image>()).ToArray();
        Assert.All(parts.Where(p => p.enabled), p => Assert.Matches("^(F|G)_", p.sprite.name));
        Assert.False(parts.Single(p => p.name == "Beard").enabled);
        // Recorded before the id calls and the off-and-on toggle below; the test expects the next
        // basic look to put on this same look.
        var chosen = parts.Select(p => new { p.enabled, p.sprite }).ToArray();
        Run("call " + GamePlay + "/RandomAvatar RandomAvatarGenerator.SetRandomAvatarId", "call " + GamePlay + "/RandomAvatar RandomAvatarGenerator.SetRandomAvatarId", "active " + GamePlay + "/RandomAvatar false", "active " + GamePlay + "/RandomAvatar true");
        Run("call " + Avatar + " BasicAvatar.ChangeToBasic");
        ItemType[] slots = { ItemType.BackGround, ItemType.Equipment, ItemType.Body, ItemType.Face, ItemType.Eyes, ItemType.Ear, ItemType.Nose, ItemType.Mouth, ItemType.Dress, ItemType.Beard, ItemType.Hair, ItemType.HeadDress };
        for (int i = 0; i < slots.Length; i++)
        {
            Image put = Part(slots[i]).GetComponent<Image>();
            Assert.Equal(chosen[i].enabled, put.enabled);
            // The sprite is compared only for parts that are shown.
            if (put.enabled) Assert.Equal(chosen[i].sprite, put.sprite);
        }
        // The flag is cleared once the basic look has used the random avatar.
        Assert.False(UI.isRandomCharacterSelected);
    }
}
