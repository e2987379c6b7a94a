/*
 * Connects the SmartLocalization LanguageManager to the static ChangeText fields. Awake subscribes
 * to OnChangeLanguage and fills every field at once, so the fields hold text before any language
 * change. Each later change fills them again. SwitchLanguage maps a Language value to a culture
 * code and asks the manager to switch, which raises the event that refreshes the fields. OnDestroy
 * removes the handler, touching the manager only if an instance still exists.
 */
using UnityEngine;
using SmartLocalization;
using UnityEngine.UI;
public class FALocalisationManager : MonoBehaviour {

	/// <summary>
	/// Cached in Awake and used by both the event handler and SwitchLanguage.
	/// </summary>
	LanguageManager languageManager;
	// Use this for initialization
	void Awake () {
		languageManager = LanguageManager.Instance;
		// ChangeText is filled now from the loaded language, and again on every language change.
		languageManager.OnChangeLanguage += OnChangeLanguage;
		OnChangeLanguage(languageManager);
	}

	// Event when Language Changed
	void OnChangeLanguage(LanguageManager thisLanguageManager){
		//Text loaded in a variables for simpler tracking and overview

		//Main Menu
		ChangeText.MainMenu_Credits = languageManager.GetTextValue("MainMenu.credits");
		// Every key is read through the cached languageManager field, not the thisLanguageManager
		// argument. Keys are passed exactly as written, and their casing is not uniform
		// (MainMenu.MoreAvatars, FilterPanel.Title, ExportAvatar.Title). A renamed key therefore
		// needs the same spelling in the language data.
		ChangeText.MainMenu_Language = languageManager.GetTextValue("MainMenu.language");
		ChangeText.MainMenu_MoreGames = languageManager.GetTextValue("MainMenu.moregames");
		ChangeText.MainMenu_Tutorial = languageManager.GetTextValue("MainMenu.tutorial");
		ChangeText.MainMenu_MoreAvatars = languageManager.GetTextValue("MainMenu.MoreAvatars");

		//Character Panel
		ChangeText.CharacterSelection_Title = languageManager.GetTextValue("CharacterSelection.title");
		ChangeText.CharacterSelection_Male = languageManager.GetTextValue("CharacterSelection.male");
		ChangeText.CharacterSelection_Female = languageManager.GetTextValue("CharacterSelection.female");
		ChangeText.CharacterSelection_Indefinite = languageManager.GetTextValue("CharacterSelection.indefinite");
		ChangeText.CharacterSelection_Next = languageManager.GetTextValue("CharacterSelection.next");
		ChangeText.CharacterSelection_Back = languageManager.GetTextValue("CharacterSelection.back");
		//Avatar Select Panel
		ChangeText.AvatarSelection_Title = languageManager.GetTextValue("AvatarSelection.title");
		ChangeText.AvatarSelection_InsertPhoto = languageManager.GetTextValue("AvatarSelection.insertyourphoto");
		//Insert Image Panel
		ChangeText.InsertPhoto_Title = languageManager.GetTextValue("InsertPhoto.title");
		ChangeText.InsertPhoto_Info = languageManager.GetTextValue("InsertPhoto.info");
		ChangeText.InsertPhoto_TakePic = languageManager.GetTextValue("InsertPhoto.takepic");
		ChangeText.InsertPhoto_Zoom = languageManager.GetTextValue("InsertPhoto.zoom");
		ChangeText.InsertPhoto_Rotate = languageManager.GetTextValue("InsertPhoto.rotate");
		ChangeText.InsertPhoto_LoadYorPic = languageManager.GetTextValue("InsertPhoto.loadyourpic");
		ChangeText.InsertPhoto_FantasySelfie = languageManager.GetTextValue("InsertPhoto.fantasyselfie");
		ChangeText.InsertPhoto_ShowGuideLines = languageManager.GetTextValue("InsertPhoto.showguidelines");
		//Gameplay Panel
		ChangeText.GamePlay_Export = languageManager.GetTextValue("GamePlay.export");
		ChangeText.GamePlay_CreateCard = languageManager.GetTextValue("GamePlay.createcard");
		ChangeText.GamePlay_Filter = languageManager.GetTextValue("GamePlay.filter");
		ChangeText.GamePlay_Option = languageManager.GetTextValue("GamePlay.option");
		ChangeText.GamePlay_DisableTheAds = languageManager.GetTextValue("GamePlay.disabletheads");
		ChangeText.GamePlay_RandomAvatar = languageManager.GetTextValue("GamePlay.randomavatar");

		//Filter Panel
		ChangeText.FilterPanel_Title = languageManager.GetTextValue("FilterPanel.Title");
		ChangeText.FilterPanel_Demon = languageManager.GetTextValue("FilterPanel.demon");
		ChangeText.FilterPanel_Dwarf = languageManager.GetTextValue("FilterPanel.dwarf");
		ChangeText.FilterPanel_Elf = languageManager.GetTextValue("FilterPanel.elf");
		ChangeText.FilterPanel_Generic = languageManager.GetTextValue("FilterPanel.generic");
		ChangeText.FilterPanel_Goblin = languageManager.GetTextValue("FilterPanel.goblin");
		ChangeText.FilterPanel_Human = languageManager.GetTextValue("FilterPanel.human");
		ChangeText.FilterPanel_Magician = languageManager.GetTextValue("FilterPanel.magician");
		ChangeText.FilterPanel_Troll = languageManager.GetTextValue("FilterPanel.troll");
		ChangeText.FilterPanel_Undead = languageManager.GetTextValue("FilterPanel.undead");
		ChangeText.FilterPanel_Orc = languageManager.GetTextValue("FilterPanel.orc");

		//OptionPanel
		ChangeText.OptionPanel_Title = languageManager.GetTextValue("OptionPanel.Title");
		ChangeText.OptionPanel_MainMenu =  languageManager.GetTextValue("OptionPanel.mainmenu");
		ChangeText.OptionPanel_Help = languageManager.GetTextValue("OptionPanel.help");
		ChangeText.OptionPanel_Characters = languageManager.GetTextValue("OptionPanel.characters");

		//Export
		ChangeText.ExportAvatar_Title = languageManager.GetTextValue("ExportAvatar.Title");
		// The pixel sizes are part of the key names, as in ExportAvatar.400px. This code only
		// fetches the labels for them.
		ChangeText.ExportAvatar_400px = languageManager.GetTextValue("ExportAvatar.400px");
		ChangeText.ExportAvatar_200px= languageManager.GetTextValue("ExportAvatar.200px");
		ChangeText.ExportAvatar_100px = languageManager.GetTextValue("ExportAvatar.100px");
		ChangeText.ExportAvatar_Share = languageManager.GetTextValue("ExportAvatar.share");

		//CreateCard
		ChangeText.CreateCard_Title = languageManager.GetTextValue("CreateCard.Title");
		ChangeText.CreateCard_Savecard = languageManager.GetTextValue("CreateCard.savecard");
		ChangeText.CreateCard_AddTitle = languageManager.GetTextValue("CreateCard.addtitle");
		ChangeText.CreateCard_AddClass = languageManager.GetTextValue("CreateCard.addclass");
		ChangeText.CreateCard_AddDescription= languageManager.GetTextValue("CreateCard.adddescription");

		//Store
		ChangeText.StorePanel_Title = languageManager.GetTextValue("Store.title");
		// Each Store description key is its item key with a trailing d: dod/dodd, ua/uad, wod/wodd
		// and c/cd. A new store entry should keep this pairing for its fields.
		ChangeText.StorePanel_DOD = languageManager.GetTextValue("Store.dod");
		ChangeText.StorePanel_DODDescription = languageManager.GetTextValue("Store.dodd");
		ChangeText.StorePanel_UndeadsArmy = languageManager.GetTextValue("Store.ua");
		ChangeText.StorePanel_UADescription  = languageManager.GetTextValue("Store.uad");
		ChangeText.StorePanel_WOD = languageManager.GetTextValue("Store.wod");
		ChangeText.StorePanel_WODDescription  = languageManager.GetTextValue("Store.wodd");
		ChangeText.StorePanel_Companions = languageManager.GetTextValue("Store.c");
		ChangeText.StorePanel_CDescription = languageManager.GetTextValue("Store.cd");

		// This key has no section prefix, unlike every other key above.
		ChangeText.SaveImageText = languageManager.GetTextValue("SaveImageText");
	}

	/// <summary>
	/// HasInstance is checked first so that Instance is not accessed when no manager is left during
	/// teardown.
	/// </summary>
	void OnDestroy(){
		if(LanguageManager.HasInstance){
			LanguageManager.Instance.OnChangeLanguage -= OnChangeLanguage;
		}
	}

	public void SwitchLanguage(Language language)
	{
		// Six Language values have their own case. Any other value falls to the default, which
		// uses the same code as USA.
		switch(language ){
		case Language.USA:
			// This is the only region-qualified code here; the others are bare two-letter codes.
			languageManager.ChangeLanguage("en-US"); // Set the new language "en" = english
			break;
		case Language.Spain:
			languageManager.ChangeLanguage("es"); // Set the new language "es" = spanish
			break;
		case Language.France:
			languageManager.ChangeLanguage("fr"); // Set the new language "fr" = french
			break;
		case Language.Italy:
			languageManager.ChangeLanguage("it"); // Set the new language "it" = italy
			break;
		case Language.Germany:
			languageManager.ChangeLanguage("de"); // Set the new language "de" = german
			break;
		case Language.Portugal:
			languageManager.ChangeLanguage("pt"); // Set the new language "pt" = portugal
			break;
		default:
			// Example: an unlisted Language value ends up here and switches to en-US.
			languageManager.ChangeLanguage("en-US"); // Set the new language "en" = english
			break;
		}
	}
}
