/*
 * Holds user-facing text in static string properties, grouped by a name prefix for each screen or
 * panel. No property is initialised here, so each one reads as null until other code assigns it,
 * and the values need filling before any UI reads them. Because the class is static, every reader
 * shares the same current values.
 */
using UnityEngine;

/// <summary>
/// A static class keeps a single copy of each value for the whole app. Reassigning a property
/// changes what later reads see, while any earlier copy of the old string keeps its old text.
/// </summary>
public static class ChangeText
{
    /// <summary>
    /// Each entry is an auto-property with a public setter, so any code can overwrite it at any
    /// time; a null read means nothing has assigned it yet.
    /// </summary>
    public static string MainMenu_Credits { get; set; }
    public static string MainMenu_Language { get; set; }
    public static string MainMenu_MoreGames { get; set; }
    public static string MainMenu_Tutorial { get; set; }
    public static string MainMenu_MoreAvatars { get; set; }

    public static string CharacterSelection_Title { get; set; }
    public static string CharacterSelection_Male { get; set; }
    public static string CharacterSelection_Female { get; set; }
    public static string CharacterSelection_Indefinite { get; set; }
    public static string CharacterSelection_Next { get; set; }
    public static string CharacterSelection_Back { get; set; }

    public static string AvatarSelection_Title { get; set; }
    public static string AvatarSelection_InsertPhoto { get; set; }

    public static string InsertPhoto_Title { get; set; }
    public static string InsertPhoto_TakePic { get; set; }
    public static string InsertPhoto_Info { get; set; }
    public static string InsertPhoto_Zoom { get; set; }
    public static string InsertPhoto_Rotate { get; set; }
    public static string InsertPhoto_LoadYorPic { get; set; }
    public static string InsertPhoto_FantasySelfie { get; set; }
    public static string InsertPhoto_ShowGuideLines { get; set; }

    public static string GamePlay_Export { get; set; }
    public static string GamePlay_CreateCard { get; set; }
    public static string GamePlay_Filter { get; set; }
    public static string GamePlay_Option { get; set; }
    public static string GamePlay_DisableTheAds { get; set; }
    public static string GamePlay_RandomAvatar { get; set; }

    /// <summary>
    /// Ten filter labels. Nothing in this class ties them to Filter entries, so a new filter option
    /// needs its label property added here separately.
    /// </summary>
    public static string FilterPanel_Title { get; set; }
    public static string FilterPanel_Demon { get; set; }
    public static string FilterPanel_Elf { get; set; }
    public static string FilterPanel_Goblin { get; set; }
    public static string FilterPanel_Dwarf { get; set; }
    public static string FilterPanel_Undead { get; set; }
    public static string FilterPanel_Troll { get; set; }
    public static string FilterPanel_Human { get; set; }
    public static string FilterPanel_Generic { get; set; }
    public static string FilterPanel_Magician { get; set; }
    public static string FilterPanel_Orc { get; set; }

    public static string OptionPanel_Title { get; set; }
    public static string OptionPanel_Characters { get; set; }
    public static string OptionPanel_MainMenu { get; set; }
    public static string OptionPanel_Help { get; set; }

    public static string ExportAvatar_Title { get; set; }
    public static string ExportAvatar_400px { get; set; }
    public static string ExportAvatar_200px { get; set; }
    public static string ExportAvatar_100px { get; set; }
    public static string ExportAvatar_Share { get; set; }

    public static string CreateCard_Title { get; set; }
    public static string CreateCard_Savecard { get; set; }
    public static string CreateCard_AddTitle { get; set; }
    public static string CreateCard_AddClass { get; set; }
    public static string CreateCard_AddDescription { get; set; }
	
    /// <summary>
    /// Store entries come in pairs, a label followed by its description, and the description
    /// properties use shortened names.
    /// </summary>
    public static string StorePanel_Title { get; set; }
	public static string StorePanel_DOD { get; set; }
	public static string StorePanel_DODDescription {get; set;}
	public static string StorePanel_UndeadsArmy { get; set; }
	public static string StorePanel_UADescription {get;set;}
	public static string StorePanel_WOD { get; set; }
	public static string StorePanel_WODDescription {get;set;}
	public static string StorePanel_Companions { get; set; }
	public static string StorePanel_CDescription {get;set;}

    /// <summary>
    /// The only property without a screen prefix.
    /// </summary>
    public static string SaveImageText { get; set; }
}
