/*
 * Builds the menu windows that a WindowManager needs for one scene mode, creating each only when
 * it is missing, and registers their controllers in windowUIList by slot number.
 * InitializeMenuMode records the mode first. For each window whose holding field is null, it
 * clones the shared AnimationPartsCTRL prefab under this manager, initializes it from a resource
 * path and that window's parts lists, hides it and names it. Windows used in several modes are
 * built by whichever mode runs first and reused later. Each mode ends by filling fixed
 * windowUIList slots, and all modes but 0 then call ChangeLanguage.
 */
using System;
using UnityEngine;

public partial class WindowManager : MonoBehaviour
{
	// InitializeMenuMode / DestroyMenu のモード (0 はデバッグ起動セレクタ)
	public enum menuState { TitleMenu = 10, InterMissionMenu = 20, MapMenu = 30, EndingMenu = 40 }

	/// <summary>
	/// mode is compared against the plain integers 0, 10, 20, 30 and 40, so callers pass a
	/// menuState cast to int or 0. Any other value still sets sceneMode and loads the prefab, but
	/// it matches no case, so it builds nothing and skips ChangeLanguage. Calling this method again
	/// for the same mode is cheap: every window is guarded by a null check, and mode 20 is also
	/// guarded by initFlag. The method only writes windowUIList slots and never clears them, so
	/// slots filled by an earlier mode keep their controllers.
	/// </summary>
	public void InitializeMenuMode(int mode)
	{
		// One local holds the loaded prefab for the whole method. The fade block uses it first.
		// Then it holds the AnimationPartsCTRL prefab for every window. Near the end of modes 20
		// and 30 it is overwritten by the minimap and talk window prefabs, so those blocks must
		// stay after every window that is cloned from the AnimationPartsCTRL prefab.
		GameObject gameObject;
		// The black fade overlay is shared by every mode and is built at most once. The comparison
		// uses UnityEngine.Object's overloaded ==, so a destroyed overlay also counts as null and
		// is rebuilt here.
		if (bg_BlackFadeOBJ == null)
		{
			gameObject = Resources.Load<GameObject>("UI/Common/BG_BlackFade");
			// The overlay is instantiated without a parent and is never reparented below. It
			// therefore sits at the scene root rather than under this manager's transform.
			bg_BlackFadeOBJ = UnityEngine.Object.Instantiate<GameObject>(gameObject);
			// The overlay starts hidden. Showing it is left to other code.
			bg_BlackFadeOBJ.SetActive(false);
		}
		// sceneMode is stored before the switch. A mode that matches no case therefore still
		// becomes the current sceneMode.
		sceneMode = mode;
		// Every window built in the cases below, except the minimap and the talk window, is a
		// clone of this one prefab. What each clone shows is decided only by the resource path and
		// the parts lists passed to its controller's Initialize.
		gameObject = (GameObject)Resources.Load("prefab/AnimationPartsCTRL");
		switch (sceneMode)
		{
		// Mode 0 builds the debug boot selector and nothing else. It registers the selector at
		// slot 60 and does not call ChangeLanguage.
		case 0:
			if (debugBootSelectorOBJ == null)
			{
				// Each window in this method follows the same four steps. It is cloned, parented
				// to this manager with worldPositionStays false so it keeps its local layout,
				// initialized, then hidden and renamed.
				debugBootSelectorOBJ = UnityEngine.Object.Instantiate<GameObject>(gameObject);
				debugBootSelectorOBJ.transform.SetParent(base.transform, false);
				debugBootSelectorCTRL = debugBootSelectorOBJ.GetComponent<AnimationPartsCTRL>();
				// The last five arguments take the meter, text, sprite, image and object parts
				// lists, in that order, judging by the field names passed in every call below.
				// null fills a slot for a kind the window lacks. The debug selector only fills the
				// sprite slot.
				debugBootSelectorCTRL.Initialize(null, "UI/debug/DebugBootSelector", string.Empty, 0, debugBootSelectorOBJ, null, null, debugBootSelector_spritePartsList, null, null);
				// Windows are deactivated right after Initialize. They stay hidden until other
				// code shows them.
				debugBootSelectorOBJ.SetActive(false);
				debugBootSelectorOBJ.name = "DebugBootSelector";
			}
			// This slot is written even when the selector already existed, so the registration is
			// refreshed on every mode 0 call.
			windowUIList[60] = debugBootSelectorCTRL;
			break;
		// Mode 10 builds the opening screens. These are the language picker, the maker logo and
		// the title menus, each with English, _CH and _KR variants beside the base one. It also
		// builds the mode selectors, the question screen and the shared config, save/load,
		// information, officer data, confirmation and small dialog windows.
		case 10:
			if (languageSelectOBJ == null)
			{
				languageSelectOBJ = UnityEngine.Object.Instantiate<GameObject>(gameObject);
				languageSelectOBJ.transform.SetParent(base.transform, false);
				languageSelectCTRL = languageSelectOBJ.GetComponent<AnimationPartsCTRL>();
				// The language picker is given sprite and object parts lists only, with no text
				// list.
				languageSelectCTRL.Initialize(null, "UI/Common/LanguageSel", string.Empty, 0, languageSelectOBJ, null, null, languageSelect_spritePartsList, null, languageSelect_objectPartsList);
				languageSelectOBJ.SetActive(false);
				languageSelectOBJ.name = "LanguageSelect";
			}
			if (makerLogoOBJ == null)
			{
				// The four logo variants differ only in resource path, field and name. All of them
				// are filled from the same makerLogo_spritePartsList.
				makerLogoOBJ = UnityEngine.Object.Instantiate<GameObject>(gameObject);
				makerLogoOBJ.transform.SetParent(base.transform, false);
				makerLogoCTRL = makerLogoOBJ.GetComponent<AnimationPartsCTRL>();
				makerLogoCTRL.Initialize(null, "UI/Opening/Logo", string.Empty, 0, makerLogoOBJ, null, null, makerLogo_spritePartsList, null, null);
				makerLogoOBJ.SetActive(false);
				makerLogoOBJ.name = "MakerLogo";
			}
			if (makerLogoOBJ_EN == null)
			{
				// The English logo loads the _EN resource. Its controller goes to
				// makerLogoCTRL_EN, not to makerLogoCTRL.
				makerLogoOBJ_EN = UnityEngine.Object.Instantiate<GameObject>(gameObject);
				makerLogoOBJ_EN.transform.SetParent(base.transform, false);
				makerLogoCTRL_EN = makerLogoOBJ_EN.GetComponent<AnimationPartsCTRL>();
				makerLogoCTRL_EN.Initialize(null, "UI/Opening/Logo_EN", string.Empty, 0, makerLogoOBJ_EN, null, null, makerLogo_spritePartsList, null, null);
				makerLogoOBJ_EN.SetActive(false);
				makerLogoOBJ_EN.name = "MakerLogo_EN";
			}
			if (makerLogoOBJ_CH == null)
			{
				// The _CH variant loads the resource with the _TC suffix, so field suffix and path
				// suffix differ here. The title menus below do the same.
				makerLogoOBJ_CH = UnityEngine.Object.Instantiate<GameObject>(gameObject);
				makerLogoOBJ_CH.transform.SetParent(base.transform, false);
				makerLogoCTRL_CH = makerLogoOBJ_CH.GetComponent<AnimationPartsCTRL>();
				makerLogoCTRL_CH.Initialize(null, "UI/Opening/Logo_TC", string.Empty, 0, makerLogoOBJ_CH, null, null, makerLogo_spritePartsList, null, null);
				makerLogoOBJ_CH.SetActive(false);
				makerLogoOBJ_CH.name = "MakerLogo_CH";
			}
			if (makerLogoOBJ_KR == null)
			{
				// The Korean logo loads Logo_KR and is held in makerLogoOBJ_KR and
				// makerLogoCTRL_KR.
				makerLogoOBJ_KR = UnityEngine.Object.Instantiate<GameObject>(gameObject);
				makerLogoOBJ_KR.transform.SetParent(base.transform, false);
				makerLogoCTRL_KR = makerLogoOBJ_KR.GetComponent<AnimationPartsCTRL>();
				makerLogoCTRL_KR.Initialize(null, "UI/Opening/Logo_KR", string.Empty, 0, makerLogoOBJ_KR, null, null, makerLogo_spritePartsList, null, null);
				makerLogoOBJ_KR.SetActive(false);
				makerLogoOBJ_KR.name = "MakerLogo_KR";
			}
			if (titleMenuOBJ == null)
			{
				// The four title menu variants share titleMenu_textPartsList,
				// titleMenu_spritePartsList and titleMenu_objectPartsList. Only the resource path
				// decides which language layout each clone shows.
				titleMenuOBJ = UnityEngine.Object.Instantiate<GameObject>(gameObject);
				titleMenuOBJ.transform.SetParent(base.transform, false);
				titleMenuCTRL = titleMenuOBJ.GetComponent<AnimationPartsCTRL>();
				titleMenuCTRL.Initialize(null, "UI/Opening/Title", string.Empty, 0, titleMenuOBJ, null, titleMenu_textPartsList, titleMenu_spritePartsList, null, titleMenu_objectPartsList);
				titleMenuOBJ.SetActive(false);
				titleMenuOBJ.name = "TitleMenu";
			}
			if (titleMenuOBJ_EN == null)
			{
				titleMenuOBJ_EN = UnityEngine.Object.Instantiate<GameObject>(gameObject);
				titleMenuOBJ_EN.transform.SetParent(base.transform, false);
				titleMenuCTRL_EN = titleMenuOBJ_EN.GetComponent<AnimationPartsCTRL>();
				titleMenuCTRL_EN.Initialize(null, "UI/Opening/Title_EN", string.Empty, 0, titleMenuOBJ_EN, null, titleMenu_textPartsList, titleMenu_spritePartsList, null, titleMenu_objectPartsList);
				titleMenuOBJ_EN.SetActive(false);
				titleMenuOBJ_EN.name = "TitleMenu_EN";
			}
			if (titleMenuOBJ_CH == null)
			{
				titleMenuOBJ_CH = UnityEngine.Object.Instantiate<GameObject>(gameObject);
				titleMenuOBJ_CH.transform.SetParent(base.transform, false);
				titleMenuCTRL_CH = titleMenuOBJ_CH.GetComponent<AnimationPartsCTRL>();
				titleMenuCTRL_CH.Initialize(null, "UI/Opening/Title_TC", string.Empty, 0, titleMenuOBJ_CH, null, titleMenu_textPartsList, titleMenu_spritePartsList, null, titleMenu_objectPartsList);
				titleMenuOBJ_CH.SetActive(false);
				titleMenuOBJ_CH.name = "TitleMenu_CH";
			}
			if (titleMenuOBJ_KR == null)
			{
				// The Korean title menu is the last of the plain title variants. Next comes the
				// TitleU family, which uses the same parts lists.
				titleMenuOBJ_KR = UnityEngine.Object.Instantiate<GameObject>(gameObject);
				titleMenuOBJ_KR.transform.SetParent(base.transform, false);
				titleMenuCTRL_KR = titleMenuOBJ_KR.GetComponent<AnimationPartsCTRL>();
				titleMenuCTRL_KR.Initialize(null, "UI/Opening/Title_KR", string.Empty, 0, titleMenuOBJ_KR, null, titleMenu_textPartsList, titleMenu_spritePartsList, null, titleMenu_objectPartsList);
				titleMenuOBJ_KR.SetActive(false);
				titleMenuOBJ_KR.name = "TitleMenu_KR";
			}
			if (titleMenuUOBJ == null)
			{
				// The TitleU variants load separate TitleU resources. They reuse the GameObject
				// names of the plain title variants, and only the fields tell the two families
				// apart.
				titleMenuUOBJ = UnityEngine.Object.Instantiate<GameObject>(gameObject);
				titleMenuUOBJ.transform.SetParent(base.transform, false);
				titleMenuUCTRL = titleMenuUOBJ.GetComponent<AnimationPartsCTRL>();
				titleMenuUCTRL.Initialize(null, "UI/Opening/TitleU", string.Empty, 0, titleMenuUOBJ, null, titleMenu_textPartsList, titleMenu_spritePartsList, null, titleMenu_objectPartsList);
				titleMenuUOBJ.SetActive(false);
				titleMenuUOBJ.name = "TitleMenu";
			}
			if (titleMenuUOBJ_EN == null)
			{
				titleMenuUOBJ_EN = UnityEngine.Object.Instantiate<GameObject>(gameObject);
				titleMenuUOBJ_EN.transform.SetParent(base.transform, false);
				titleMenuUCTRL_EN = titleMenuUOBJ_EN.GetComponent<AnimationPartsCTRL>();
				titleMenuUCTRL_EN.Initialize(null, "UI/Opening/TitleU_EN", string.Empty, 0, titleMenuUOBJ_EN, null, titleMenu_textPartsList, titleMenu_spritePartsList, null, titleMenu_objectPartsList);
				titleMenuUOBJ_EN.SetActive(false);
				titleMenuUOBJ_EN.name = "TitleMenu_EN";
			}
			if (titleMenuUOBJ_CH == null)
			{
				titleMenuUOBJ_CH = UnityEngine.Object.Instantiate<GameObject>(gameObject);
				titleMenuUOBJ_CH.transform.SetParent(base.transform, false);
				titleMenuUCTRL_CH = titleMenuUOBJ_CH.GetComponent<AnimationPartsCTRL>();
				titleMenuUCTRL_CH.Initialize(null, "UI/Opening/TitleU_TC", string.Empty, 0, titleMenuUOBJ_CH, null, titleMenu_textPartsList, titleMenu_spritePartsList, null, titleMenu_objectPartsList);
				titleMenuUOBJ_CH.SetActive(false);
				titleMenuUOBJ_CH.name = "TitleMenu_CH";
			}
			if (titleMenuUOBJ_KR == null)
			{
				titleMenuUOBJ_KR = UnityEngine.Object.Instantiate<GameObject>(gameObject);
				titleMenuUOBJ_KR.transform.SetParent(base.transform, false);
				titleMenuUCTRL_KR = titleMenuUOBJ_KR.GetComponent<AnimationPartsCTRL>();
				titleMenuUCTRL_KR.Initialize(null, "UI/Opening/TitleU_KR", string.Empty, 0, titleMenuUOBJ_KR, null, titleMenu_textPartsList, titleMenu_spritePartsList, null, titleMenu_objectPartsList);
				titleMenuUOBJ_KR.SetActive(false);
				titleMenuUOBJ_KR.name = "TitleMenu_KR";
			}
			// The suffix starts empty but is set to "_S" before any use, so it is "_S" on every
			// run. It is appended to both mode selector paths below.
			string text = string.Empty;
			text = "_S";
			if (titleSelectorOBJ == null)
			{
				titleSelectorOBJ = UnityEngine.Object.Instantiate<GameObject>(gameObject);
				titleSelectorOBJ.transform.SetParent(base.transform, false);
				titleSelectorCTRL = titleSelectorOBJ.GetComponent<AnimationPartsCTRL>();
				// With the suffix "_S", this path resolves to "UI/Opening/ModeSelect_S". The U
				// selector below resolves to "UI/Opening/ModeSelectU_S".
				titleSelectorCTRL.Initialize(null, "UI/Opening/ModeSelect" + text, string.Empty, 0, titleSelectorOBJ, null, null, titleSelector_spritePartsList, null, titleSelector_objectPartsList);
				titleSelectorOBJ.SetActive(false);
				titleSelectorOBJ.name = "TitleSelector";
			}
			if (titleSelectorUOBJ == null)
			{
				titleSelectorUOBJ = UnityEngine.Object.Instantiate<GameObject>(gameObject);
				titleSelectorUOBJ.transform.SetParent(base.transform, false);
				titleSelectorUCTRL = titleSelectorUOBJ.GetComponent<AnimationPartsCTRL>();
				// The U selector shares titleSelector_spritePartsList and
				// titleSelector_objectPartsList with the plain selector.
				titleSelectorUCTRL.Initialize(null, "UI/Opening/ModeSelectU" + text, string.Empty, 0, titleSelectorUOBJ, null, null, titleSelector_spritePartsList, null, titleSelector_objectPartsList);
				titleSelectorUOBJ.SetActive(false);
				titleSelectorUOBJ.name = "TitleSelectorU";
			}
			if (titleQuestionOBJ == null)
			{
				titleQuestionOBJ = UnityEngine.Object.Instantiate<GameObject>(gameObject);
				titleQuestionOBJ.transform.SetParent(base.transform, false);
				titleQuestionCTRL = titleQuestionOBJ.GetComponent<AnimationPartsCTRL>();
				// The question window loads the Opening/Divination resource. Its GameObject is
				// named "Question".
				titleQuestionCTRL.Initialize(null, "UI/Opening/Divination", string.Empty, 0, titleQuestionOBJ, null, titleQuestion_textPartsList, titleQuestion_spritePartsList, null, titleQuestion_objectPartsList);
				titleQuestionOBJ.SetActive(false);
				titleQuestionOBJ.name = "Question";
			}
			if (configMenuOBJ == null)
			{
				// The config window is also built in mode 20. Whichever of the two modes runs
				// first creates it, and the other reuses it.
				configMenuOBJ = UnityEngine.Object.Instantiate<GameObject>(gameObject);
				configMenuOBJ.transform.SetParent(base.transform, false);
				configMenuCTRL = configMenuOBJ.GetComponent<AnimationPartsCTRL>();
				configMenuCTRL.Initialize(null, "UI/Common/Config", string.Empty, 0, configMenuOBJ, null, configMenu_textPartsList, configMenu_spritePartsList, null, configMenu_objectPartsList);
				configMenuOBJ.SetActive(false);
				configMenuOBJ.name = "ConfigMenu";
			}
			if (saveLoadMenuOBJ == null)
			{
				// The save/load window is shared with mode 20 in the same way. It is the only
				// window in mode 10 that fills the image parts slot.
				saveLoadMenuOBJ = UnityEngine.Object.Instantiate<GameObject>(gameObject);
				saveLoadMenuOBJ.transform.SetParent(base.transform, false);
				saveLoadMenuCTRL = saveLoadMenuOBJ.GetComponent<AnimationPartsCTRL>();
				saveLoadMenuCTRL.Initialize(null, "UI/MainMenu/Data", string.Empty, 0, saveLoadMenuOBJ, null, saveLoad_textPartsList, saveLoad_spritePartsList, saveLoad_imagePartsList, saveLoad_objectPartsList);
				saveLoadMenuOBJ.SetActive(false);
				saveLoadMenuOBJ.name = "SaveLoadMenu";
			}
			if (infomationBarOBJ == null)
			{
				// The information bar has only text and object parts. It is shared with modes 20
				// and 30.
				infomationBarOBJ = UnityEngine.Object.Instantiate<GameObject>(gameObject);
				infomationBarOBJ.transform.SetParent(base.transform, false);
				infomationBarCTRL = infomationBarOBJ.GetComponent<AnimationPartsCTRL>();
				infomationBarCTRL.Initialize(null, "UI/Common/Information", string.Empty, 0, infomationBarOBJ, null, infomationBar_textPartsList, null, null, infomationBar_objectPartsList);
				infomationBarOBJ.SetActive(false);
				infomationBarOBJ.name = "InformationBar";
			}
			if (commanderInformationOBJ == null)
			{
				commanderInformationOBJ = UnityEngine.Object.Instantiate<GameObject>(gameObject);
				commanderInformationOBJ.transform.SetParent(base.transform, false);
				commanderInformationCTRL = commanderInformationOBJ.GetComponent<AnimationPartsCTRL>();
				// The officer data window is the only window in mode 10 that fills the meter parts
				// slot. It is reused by modes 20 and 30 once built.
				commanderInformationCTRL.Initialize(null, "UI/Common/OfficerData", string.Empty, 0, commanderInformationOBJ, commanderInfo_meterPartsList, commanderInfo_textPartsList, null, commanderInfo_imagePartsList, commanderInfo_objectPartsList);
				commanderInformationOBJ.SetActive(false);
				commanderInformationOBJ.name = "CommanderInformation";
			}
			if (systemMessageOBJ == null)
			{
				systemMessageOBJ = UnityEngine.Object.Instantiate<GameObject>(gameObject);
				systemMessageOBJ.transform.SetParent(base.transform, false);
				systemMessageCTRL = systemMessageOBJ.GetComponent<AnimationPartsCTRL>();
				// The confirmation window is shared across modes 10, 20 and 30, and it fills slots
				// 13, 14 and 15 in each.
				systemMessageCTRL.Initialize(null, "UI/Common/Confirmation", string.Empty, 0, systemMessageOBJ, null, systemMessage_textPartsList, systemMessage_spritePartsList, null, systemMessage_objectPartsList);
				systemMessageOBJ.SetActive(false);
				systemMessageOBJ.name = "SystemMessage";
			}
			if (miniSelectOBJ == null)
			{
				miniSelectOBJ = UnityEngine.Object.Instantiate<GameObject>(gameObject);
				miniSelectOBJ.transform.SetParent(base.transform, false);
				miniSelectCTRL = miniSelectOBJ.GetComponent<AnimationPartsCTRL>();
				// The small selection dialog is built from the battle FinishDialog resource even
				// in the title mode. It is stored in miniSelectOBJ and registered at slot 42.
				miniSelectCTRL.Initialize(null, "UI/Battle/FinishDialog", string.Empty, 0, miniSelectOBJ, null, finishDialog_textPartsList, finishDialog_spritePartsList, null, null);
				miniSelectOBJ.SetActive(false);
				miniSelectOBJ.name = "MiniSelect";
			}
			// These assignments run whether or not the windows were just created. They rebind each
			// slot to the current controller field.
			windowUIList[50] = languageSelectCTRL;
			// Only the base logo and base title controllers are registered here. The _EN, _CH and
			// _KR variants are reached only through their own fields.
			windowUIList[51] = makerLogoCTRL;
			windowUIList[52] = titleMenuCTRL;
			windowUIList[64] = titleMenuUCTRL;
			// One controller can fill several slots. The plain mode selector fills 53, 55 and the
			// slot named by _ITEMSHOP_PARTS_ARROW, so any of those indices reaches the same
			// window.
			windowUIList[53] = titleSelectorCTRL;
			windowUIList[_ITEMSHOP_PARTS_ARROW] = titleSelectorCTRL;
			windowUIList[55] = titleSelectorCTRL;
			// The U selector likewise fills 66, 67 and the slot named by _CLASSTREE_PARTS_GAIN.
			windowUIList[_CLASSTREE_PARTS_GAIN] = titleSelectorUCTRL;
			windowUIList[66] = titleSelectorUCTRL;
			windowUIList[67] = titleSelectorUCTRL;
			// The question window fills 57 and the slot named by _UNITLIST_TEXT_PAGEMAX.
			windowUIList[_UNITLIST_TEXT_PAGEMAX] = titleQuestionCTRL;
			windowUIList[57] = titleQuestionCTRL;
			windowUIList[58] = configMenuCTRL;
			// Save/load takes slots 33 and 34. Mode 20 writes the same controller to the same two
			// slots.
			windowUIList[33] = saveLoadMenuCTRL;
			windowUIList[34] = saveLoadMenuCTRL;
			windowUIList[36] = infomationBarCTRL;
			windowUIList[46] = commanderInformationCTRL;
			windowUIList[13] = systemMessageCTRL;
			windowUIList[14] = systemMessageCTRL;
			windowUIList[15] = systemMessageCTRL;
			windowUIList[42] = miniSelectCTRL;
			// The language update runs after all windows exist and are registered. Every window
			// listed above is in place before ChangeLanguage is called.
			ChangeLanguage();
			break;
		// Mode 20 builds the between-mission screens. These include the main menu, scenario select
		// and tree, officer, class, skill, troop, magic and item windows, the shop, the level-up
		// window, the shared dialogs, the map info and the manual. It then builds the minimap
		// painter.
		case 20:
			// Bit 2 of initFlag marks mode 20 as already built. For example, with initFlag 0 the
			// test gives 0, the block runs and ends with initFlag 2. A second call sees 2 & 2 = 2
			// and leaves at once, without re-registering slots or calling ChangeLanguage. With
			// initFlag 1 it runs and ends at 3.
			if ((initFlag & 2) != 0)
			{
				break;
			}
			if (mainMenuOBJ == null)
			{
				mainMenuOBJ = UnityEngine.Object.Instantiate<GameObject>(gameObject);
				mainMenuOBJ.transform.SetParent(base.transform, false);
				mainMenuCTRL = mainMenuOBJ.GetComponent<AnimationPartsCTRL>();
				mainMenuCTRL.Initialize(null, "UI/MainMenu/MainMenu", string.Empty, 0, mainMenuOBJ, null, mainMenu_textPartsList, mainMenu_spritePartsList, mainMenu_imagePartsList, mainMenu_objectPartsList);
				mainMenuOBJ.SetActive(false);
				mainMenuOBJ.name = "MainMenu";
				// After the object is renamed, ChangeObjectName is also called with the same name.
				// The scenario tree and map info windows below get the same two-step naming.
				mainMenuCTRL.ChangeObjectName("MainMenu");
			}
			if (scenarioSelectOBJ == null)
			{
				scenarioSelectOBJ = UnityEngine.Object.Instantiate<GameObject>(gameObject);
				scenarioSelectOBJ.transform.SetParent(base.transform, false);
				scenarioSelectCTRL = scenarioSelectOBJ.GetComponent<AnimationPartsCTRL>();
				scenarioSelectCTRL.Initialize(null, "UI/MainMenu/ScenarioSelect", string.Empty, 0, scenarioSelectOBJ, null, scenarioSelect_textPartsList, scenarioSelect_spritePartsList, null, null);
				scenarioSelectOBJ.SetActive(false);
				scenarioSelectOBJ.name = "ScenarioSelect";
			}
			if (commanderInformationOBJ == null)
			{
				// The officer data window may already exist from mode 10 or mode 30, in which case
				// this block is skipped.
				commanderInformationOBJ = UnityEngine.Object.Instantiate<GameObject>(gameObject);
				commanderInformationOBJ.transform.SetParent(base.transform, false);
				commanderInformationCTRL = commanderInformationOBJ.GetComponent<AnimationPartsCTRL>();
				commanderInformationCTRL.Initialize(null, "UI/Common/OfficerData", string.Empty, 0, commanderInformationOBJ, commanderInfo_meterPartsList, commanderInfo_textPartsList, null, commanderInfo_imagePartsList, commanderInfo_objectPartsList);
				commanderInformationOBJ.SetActive(false);
				commanderInformationOBJ.name = "CommanderInformation";
			}
			if (commanderMenuOBJ == null)
			{
				commanderMenuOBJ = UnityEngine.Object.Instantiate<GameObject>(gameObject);
				commanderMenuOBJ.transform.SetParent(base.transform, false);
				commanderMenuCTRL = commanderMenuOBJ.GetComponent<AnimationPartsCTRL>();
				// The officer menu is given only a sprite list, comanderMenu_spritePartsList,
				// spelled as the field is declared.
				commanderMenuCTRL.Initialize(null, "UI/Common/OfficerInfo", string.Empty, 0, commanderMenuOBJ, null, null, comanderMenu_spritePartsList, null, null);
				commanderMenuOBJ.SetActive(false);
				commanderMenuOBJ.name = "CommanderMenu";
			}
			if (commanderListOBJ == null)
			{
				commanderListOBJ = UnityEngine.Object.Instantiate<GameObject>(gameObject);
				commanderListOBJ.transform.SetParent(base.transform, false);
				commanderListCTRL = commanderListOBJ.GetComponent<AnimationPartsCTRL>();
				// The officer list takes comanderListMap_spritePartsList as its sprite list. The
				// same list is used when mode 30 builds this window.
				commanderListCTRL.Initialize(null, "UI/Common/OfficerList", string.Empty, 0, commanderListOBJ, null, commanderList_textPartsList, comanderListMap_spritePartsList, commanderList_imagePartsList, null);
				commanderListOBJ.SetActive(false);
				commanderListOBJ.name = "CommanderList";
			}
			if (classTreeOBJ == null)
			{
				classTreeOBJ = UnityEngine.Object.Instantiate<GameObject>(gameObject);
				classTreeOBJ.transform.SetParent(base.transform, false);
				classTreeCTRL = classTreeOBJ.GetComponent<AnimationPartsCTRL>();
				classTreeCTRL.Initialize(null, "UI/Common/ClassTree", string.Empty, 0, classTreeOBJ, null, classTree_textPartsList, classTree_spritePartsList, classTree_imagePartsList, classTree_objectPartsList);
				classTreeOBJ.SetActive(false);
				classTreeOBJ.name = "ClassTree";
			}
			if (skillMenuOBJ == null)
			{
				skillMenuOBJ = UnityEngine.Object.Instantiate<GameObject>(gameObject);
				skillMenuOBJ.transform.SetParent(base.transform, false);
				skillMenuCTRL = skillMenuOBJ.GetComponent<AnimationPartsCTRL>();
				// The skill window is registered at both 26 and 48 further down.
				skillMenuCTRL.Initialize(null, "UI/Common/Skill", string.Empty, 0, skillMenuOBJ, null, skillList_textPartsList, skillList_spritePartsList, skillList_imagePartsList, skillList_objectPartsList);
				skillMenuOBJ.SetActive(false);
				skillMenuOBJ.name = "SkillList";
			}
			if (mercenaryListOBJ == null)
			{
				mercenaryListOBJ = UnityEngine.Object.Instantiate<GameObject>(gameObject);
				mercenaryListOBJ.transform.SetParent(base.transform, false);
				mercenaryListCTRL = mercenaryListOBJ.GetComponent<AnimationPartsCTRL>();
				mercenaryListCTRL.Initialize(null, "UI/Common/SoldierList", string.Empty, 0, mercenaryListOBJ, null, mercenaryList_textPartsList, mercenaryList_spritePartsList, null, mercenaryList_objectPartsList);
				mercenaryListOBJ.SetActive(false);
				mercenaryListOBJ.name = "MercenaryList";
			}
			if (magicSelectOBJ == null)
			{
				magicSelectOBJ = UnityEngine.Object.Instantiate<GameObject>(gameObject);
				magicSelectOBJ.transform.SetParent(base.transform, false);
				magicSelectCTRL = magicSelectOBJ.GetComponent<AnimationPartsCTRL>();
				// The magic list fills all five parts slots.
				magicSelectCTRL.Initialize(null, "UI/Common/MagicList", string.Empty, 0, magicSelectOBJ, magicSelect_meterPartsList, magicSelect_textPartsList, magicSelect_spritePartsList, magicSelect_imagePartsList, magicSelect_objectPartsList);
				magicSelectOBJ.SetActive(false);
				// Here the object is named "MagicList". Mode 30 names the same window
				// "MagicSelect", so its name depends on which mode built it first.
				magicSelectOBJ.name = "MagicList";
				// The tile preview is found by a path under the clone. The path assumes Initialize
				// created a child named "MagicList(Clone)", the suffix Unity gives instantiated
				// objects. If Find returns null, reading gameObject throws a
				// NullReferenceException.
				magicTilePreviewOBJ = magicSelectOBJ.transform.Find("MagicList(Clone)/MagicDetail/TileMapCTRL").gameObject;
				magicTilePreviewCTRL = magicTilePreviewOBJ.GetComponent<TileMapCTRL>();
				// The preview's TileMapCTRL is initialized once here, then hidden apart from the
				// magic list itself. Both happen only when the magic list is first built.
				magicTilePreviewCTRL.Initialize();
				magicTilePreviewOBJ.SetActive(false);
			}
			if (itemListOBJ == null)
			{
				itemListOBJ = UnityEngine.Object.Instantiate<GameObject>(gameObject);
				itemListOBJ.transform.SetParent(base.transform, false);
				itemListCTRL = itemListOBJ.GetComponent<AnimationPartsCTRL>();
				// The item window is registered at both 29 and 47 below.
				itemListCTRL.Initialize(null, "UI/Common/Item", string.Empty, 0, itemListOBJ, null, itemList_textPartsList, itemList_spritePartsList, itemList_imagePartsList, itemList_objectPartsList);
				itemListOBJ.SetActive(false);
				itemListOBJ.name = "ItemList";
			}
			if (itemShopOBJ == null)
			{
				itemShopOBJ = UnityEngine.Object.Instantiate<GameObject>(gameObject);
				itemShopOBJ.transform.SetParent(base.transform, false);
				itemShopCTRL = itemShopOBJ.GetComponent<AnimationPartsCTRL>();
				// The shop fills slots 30 and 31.
				itemShopCTRL.Initialize(null, "UI/MainMenu/Shop", string.Empty, 0, itemShopOBJ, null, itemShop_textPartsList, itemShop_spritePartsList, itemShop_imagePartsList, itemShop_objectPartsList);
				itemShopOBJ.SetActive(false);
				itemShopOBJ.name = "ItemShop";
			}
			if (expGetWindowOBJ == null)
			{
				expGetWindowOBJ = UnityEngine.Object.Instantiate<GameObject>(gameObject);
				expGetWindowOBJ.transform.SetParent(base.transform, false);
				expGetWindowCTRL = expGetWindowOBJ.GetComponent<AnimationPartsCTRL>();
				// The level-up window is shared with mode 30 and registered at slot 32 in both
				// modes.
				expGetWindowCTRL.Initialize(null, "UI/Battle/LevelUpWindow", string.Empty, 0, expGetWindowOBJ, expGetWindow_meterPartsList, expGetWindow_textPartsList, expGetWindow_spritePartsList, expGetWindow_imagePartsList, expGetWindow_objectPartsList);
				expGetWindowOBJ.SetActive(false);
				expGetWindowOBJ.name = "ExpGetWindow";
			}
			if (saveLoadMenuOBJ == null)
			{
				saveLoadMenuOBJ = UnityEngine.Object.Instantiate<GameObject>(gameObject);
				saveLoadMenuOBJ.transform.SetParent(base.transform, false);
				saveLoadMenuCTRL = saveLoadMenuOBJ.GetComponent<AnimationPartsCTRL>();
				// The save/load window has already been built if mode 10 ran first, and this block
				// is then skipped.
				saveLoadMenuCTRL.Initialize(null, "UI/MainMenu/Data", string.Empty, 0, saveLoadMenuOBJ, null, saveLoad_textPartsList, saveLoad_spritePartsList, saveLoad_imagePartsList, saveLoad_objectPartsList);
				saveLoadMenuOBJ.SetActive(false);
				saveLoadMenuOBJ.name = "SaveLoadMenu";
			}
			if (configMenuOBJ == null)
			{
				configMenuOBJ = UnityEngine.Object.Instantiate<GameObject>(gameObject);
				configMenuOBJ.transform.SetParent(base.transform, false);
				configMenuCTRL = configMenuOBJ.GetComponent<AnimationPartsCTRL>();
				configMenuCTRL.Initialize(null, "UI/Common/Config", string.Empty, 0, configMenuOBJ, null, configMenu_textPartsList, configMenu_spritePartsList, null, configMenu_objectPartsList);
				configMenuOBJ.SetActive(false);
				configMenuOBJ.name = "ConfigMenu";
			}
			if (scenarioTreeOBJ == null)
			{
				scenarioTreeOBJ = UnityEngine.Object.Instantiate<GameObject>(gameObject);
				scenarioTreeOBJ.transform.SetParent(base.transform, false);
				scenarioTreeCTRL = scenarioTreeOBJ.GetComponent<AnimationPartsCTRL>();
				// The scenario tree has text, sprite and object parts and no image list.
				scenarioTreeCTRL.Initialize(null, "UI/MainMenu/ScenarioTree", string.Empty, 0, scenarioTreeOBJ, null, scenarioTree_textPartsList, scenarioTree_spritePartsList, null, scenarioTree_objectPartsList);
				scenarioTreeOBJ.SetActive(false);
				scenarioTreeOBJ.name = "ScenarioTree";
				// The rename comes before the Find calls below, and each of their paths starts
				// from a child named "ScenarioTree".
				scenarioTreeCTRL.ChangeObjectName("ScenarioTree");
				// Four child transforms are cached: the chapter and tree objects under LangRisser1
				// and under LangRisser2. If any path is missing, reading gameObject throws.
				scenariotreeLang1ChapterOBJ = scenarioTreeOBJ.transform.Find("ScenarioTree/LangRisser1/Chapter").gameObject;
				scenariotreeLang1TreeOBJ = scenarioTreeOBJ.transform.Find("ScenarioTree/LangRisser1/Tree").gameObject;
				scenariotreeLang2ChapterOBJ = scenarioTreeOBJ.transform.Find("ScenarioTree/LangRisser2/Chapter").gameObject;
				scenariotreeLang2TreeOBJ = scenarioTreeOBJ.transform.Find("ScenarioTree/LangRisser2/Tree").gameObject;
				// The starting local positions of the four children are saved. They serve as the
				// reference points for later moves.
				vecLang1Chapter = scenariotreeLang1ChapterOBJ.transform.localPosition;
				vecLang1Tree = scenariotreeLang1TreeOBJ.transform.localPosition;
				vecLang2Chapter = scenariotreeLang2ChapterOBJ.transform.localPosition;
				vecLang2Tree = scenariotreeLang2TreeOBJ.transform.localPosition;
				// The move source and destination vectors start at zero. treeMoveTimer starts at 1
				// and treeMoveTimerCount at 0, so the move state begins idle with treeMoveFlag 0.
				treeMoveSRC = new Vector3(0f, 0f, 0f);
				chapMoveSRC = new Vector3(0f, 0f, 0f);
				treeMoveDST = new Vector3(0f, 0f, 0f);
				chapMoveDST = new Vector3(0f, 0f, 0f);
				treeMoveTimer = 1f;
				treeMoveTimerCount = 0f;
				treeMoveFlag = 0;
			}
			else
			{
				// When the scenario tree already existed, the cached child references are dropped
				// and the saved positions zeroed rather than looked up again. Code that reads
				// these fields afterward must expect null and zero in this case.
				scenariotreeLang1ChapterOBJ = null;
				scenariotreeLang1TreeOBJ = null;
				scenariotreeLang2ChapterOBJ = null;
				scenariotreeLang2TreeOBJ = null;
				vecLang1Chapter = new Vector3(0f, 0f, 0f);
				vecLang1Tree = new Vector3(0f, 0f, 0f);
				vecLang2Chapter = new Vector3(0f, 0f, 0f);
				vecLang2Tree = new Vector3(0f, 0f, 0f);
				treeMoveSRC = new Vector3(0f, 0f, 0f);
				chapMoveSRC = new Vector3(0f, 0f, 0f);
				treeMoveDST = new Vector3(0f, 0f, 0f);
				chapMoveDST = new Vector3(0f, 0f, 0f);
				// The timer values match the fresh-build branch, so the move state is the same
				// idle state either way.
				treeMoveTimer = 1f;
				treeMoveTimerCount = 0f;
				treeMoveFlag = 0;
			}
			if (infomationBarOBJ == null)
			{
				infomationBarOBJ = UnityEngine.Object.Instantiate<GameObject>(gameObject);
				infomationBarOBJ.transform.SetParent(base.transform, false);
				infomationBarCTRL = infomationBarOBJ.GetComponent<AnimationPartsCTRL>();
				// The information bar is created here only if modes 10 and 30 haven't built it
				// already.
				infomationBarCTRL.Initialize(null, "UI/Common/Information", string.Empty, 0, infomationBarOBJ, null, infomationBar_textPartsList, null, null, infomationBar_objectPartsList);
				infomationBarOBJ.SetActive(false);
				infomationBarOBJ.name = "InformationBar";
			}
			if (minimapInfomationOBJ == null)
			{
				minimapInfomationOBJ = UnityEngine.Object.Instantiate<GameObject>(gameObject);
				minimapInfomationOBJ.transform.SetParent(base.transform, false);
				minimapInfomationCTRL = minimapInfomationOBJ.GetComponent<AnimationPartsCTRL>();
				// The map info window has text and object parts. Modes 20 and 30 share it at slot
				// 37.
				minimapInfomationCTRL.Initialize(null, "UI/Common/MapInfo", string.Empty, 0, minimapInfomationOBJ, null, minimapInfomation_textPartsList, null, null, minimapInfomation_objectPartsList);
				minimapInfomationOBJ.SetActive(false);
				minimapInfomationOBJ.name = "MapInfo";
				minimapInfomationCTRL.ChangeObjectName("MapInfo");
			}
			if (systemMessageOBJ == null)
			{
				systemMessageOBJ = UnityEngine.Object.Instantiate<GameObject>(gameObject);
				systemMessageOBJ.transform.SetParent(base.transform, false);
				systemMessageCTRL = systemMessageOBJ.GetComponent<AnimationPartsCTRL>();
				// The shared confirmation window is built here if no earlier mode created it.
				systemMessageCTRL.Initialize(null, "UI/Common/Confirmation", string.Empty, 0, systemMessageOBJ, null, systemMessage_textPartsList, systemMessage_spritePartsList, null, systemMessage_objectPartsList);
				systemMessageOBJ.SetActive(false);
				systemMessageOBJ.name = "SystemMessage";
			}
			if (miniSelectOBJ == null)
			{
				miniSelectOBJ = UnityEngine.Object.Instantiate<GameObject>(gameObject);
				miniSelectOBJ.transform.SetParent(base.transform, false);
				miniSelectCTRL = miniSelectOBJ.GetComponent<AnimationPartsCTRL>();
				// The shared small dialog is likewise built only if no earlier mode created it.
				miniSelectCTRL.Initialize(null, "UI/Battle/FinishDialog", string.Empty, 0, miniSelectOBJ, null, finishDialog_textPartsList, finishDialog_spritePartsList, null, null);
				miniSelectOBJ.SetActive(false);
				miniSelectOBJ.name = "MiniSelect";
			}
			if (standbyMercenaryListOBJ == null)
			{
				standbyMercenaryListOBJ = UnityEngine.Object.Instantiate<GameObject>(gameObject);
				standbyMercenaryListOBJ.transform.SetParent(base.transform, false);
				standbyMercenaryListCTRL = standbyMercenaryListOBJ.GetComponent<AnimationPartsCTRL>();
				// The standby troop list is shared with mode 30 and registered at slot 8 in both.
				standbyMercenaryListCTRL.Initialize(null, "UI/Battle/HireTroopList", string.Empty, 0, standbyMercenaryListOBJ, null, standbyMercenaryList_textPartsList, standbyMercenaryList_spritePartsList, standbyMercenaryList_imagePartsList, standbyMercenaryList_objectPartsList);
				standbyMercenaryListOBJ.SetActive(false);
				standbyMercenaryListOBJ.name = "StandbyMercenaryList";
			}
			if (inGameManualOBJ == null)
			{
				inGameManualOBJ = UnityEngine.Object.Instantiate<GameObject>(gameObject);
				inGameManualOBJ.transform.SetParent(base.transform, false);
				inGameManualCTRL = inGameManualOBJ.GetComponent<AnimationPartsCTRL>();
				// The manual window has text and image parts only and is registered at slot 49.
				inGameManualCTRL.Initialize(null, "UI/Manual/Manual", string.Empty, 0, inGameManualOBJ, null, inGameManual_textPartsList, null, inGameManual_imagePartsList, null);
				inGameManualOBJ.SetActive(false);
				inGameManualOBJ.name = "InGameManual";
			}
			// Slot registration for mode 20 starts here. Slots 20 and 21 are filled only in this
			// mode, though mode 40 also writes 21.
			windowUIList[20] = mainMenuCTRL;
			windowUIList[21] = scenarioSelectCTRL;
			windowUIList[46] = commanderInformationCTRL;
			windowUIList[22] = commanderListCTRL;
			windowUIList[23] = commanderMenuCTRL;
			windowUIList[24] = classTreeCTRL;
			// The class tree fills both 24 and 25.
			windowUIList[25] = classTreeCTRL;
			windowUIList[26] = skillMenuCTRL;
			windowUIList[27] = mercenaryListCTRL;
			windowUIList[28] = magicSelectCTRL;
			windowUIList[29] = itemListCTRL;
			windowUIList[30] = itemShopCTRL;
			windowUIList[31] = itemShopCTRL;
			windowUIList[33] = saveLoadMenuCTRL;
			windowUIList[34] = saveLoadMenuCTRL;
			windowUIList[58] = configMenuCTRL;
			windowUIList[35] = scenarioTreeCTRL;
			windowUIList[36] = infomationBarCTRL;
			windowUIList[37] = minimapInfomationCTRL;
			// The item and skill windows get a second slot each, 47 and 48, besides 29 and 26.
			windowUIList[47] = itemListCTRL;
			windowUIList[48] = skillMenuCTRL;
			windowUIList[13] = systemMessageCTRL;
			windowUIList[14] = systemMessageCTRL;
			windowUIList[15] = systemMessageCTRL;
			windowUIList[42] = miniSelectCTRL;
			// Slot 8 is also written by mode 30 with the same shared controller.
			windowUIList[8] = standbyMercenaryListCTRL;
			windowUIList[49] = inGameManualCTRL;
			windowUIList[32] = expGetWindowCTRL;
			// The minimap painter is built once, for modes 20 and 30 together. It comes from its
			// own prefab and holds a GameMiniMapPaint component rather than AnimationPartsCTRL.
			if (MiniMapOBJ == null)
			{
				gameObject = Resources.Load<GameObject>("minimap/GameMiniMapPaint");
				// The minimap is not parented to this manager, so it stays at the scene root. It
				// is not hidden either.
				MiniMapOBJ = UnityEngine.Object.Instantiate<GameObject>(gameObject);
				MiniMapCTRL = MiniMapOBJ.GetComponent<GameMiniMapPaint>();
				MiniMapCTRL.Initialize();
				// MiniMapPaint is reset to 0 only when the painter is first created, not on later
				// mode changes.
				MiniMapPaint = 0;
			}
			// ChangeLanguage runs only on the first pass through mode 20. Later calls leave at the
			// initFlag test above.
			ChangeLanguage();
			// Adding 2 sets bit 2, which the test above guaranteed was clear, so no carry reaches
			// higher bits.
			initFlag += 2;
			break;
		// Mode 30 builds the battle map windows. It has no initFlag guard, so each call repeats
		// every null check and rewrites every slot.
		case 30:
			if (overallCommandOBJ == null)
			{
				overallCommandOBJ = UnityEngine.Object.Instantiate<GameObject>(gameObject);
				overallCommandOBJ.transform.SetParent(base.transform, false);
				overallCommandCTRL = overallCommandOBJ.GetComponent<AnimationPartsCTRL>();
				// The overall command menu loads BattleAllMenu and is registered at slot 3.
				overallCommandCTRL.Initialize(null, "UI/Battle/BattleAllMenu", string.Empty, 0, overallCommandOBJ, null, overAllCommand_textPartsList, overAllCommand_spritePartsList, null, overAllCommand_objectPartsList);
				overallCommandOBJ.SetActive(false);
				overallCommandOBJ.name = "OverAllCommand";
			}
			if (unitListOBJ == null)
			{
				unitListOBJ = UnityEngine.Object.Instantiate<GameObject>(gameObject);
				unitListOBJ.transform.SetParent(base.transform, false);
				unitListCTRL = unitListOBJ.GetComponent<AnimationPartsCTRL>();
				// The unit list fills all five parts slots and is registered at slot 4.
				unitListCTRL.Initialize(null, "UI/Battle/TroopList", string.Empty, 0, unitListOBJ, unitList_meterPartsList, unitList_textPartsList, unitList_spritePartsList, unitList_imagePartsList, unitList_objectPartsList);
				unitListOBJ.SetActive(false);
				unitListOBJ.name = "UnitListWindow";
			}
			if (unitInformationOBJ == null)
			{
				unitInformationOBJ = UnityEngine.Object.Instantiate<GameObject>(gameObject);
				unitInformationOBJ.transform.SetParent(base.transform, false);
				unitInformationCTRL = unitInformationOBJ.GetComponent<AnimationPartsCTRL>();
				// The unit information window loads the BattleUI resource with the unitInfoSimple
				// lists. It has no sprite list.
				unitInformationCTRL.Initialize(null, "UI/Battle/BattleUI", string.Empty, 0, unitInformationOBJ, unitInfoSimple_meterPartsList, unitInfoSimple_textPartsList, null, unitInfoSimple_imagePartsList, unitInfoSimple_objectPartsList);
				unitInformationOBJ.SetActive(false);
				unitInformationOBJ.name = "UnitInformation";
			}
			if (commanderInformationOBJ == null)
			{
				// The officer data, officer menu and officer list windows are reused if mode 10 or
				// mode 20 built them.
				commanderInformationOBJ = UnityEngine.Object.Instantiate<GameObject>(gameObject);
				commanderInformationOBJ.transform.SetParent(base.transform, false);
				commanderInformationCTRL = commanderInformationOBJ.GetComponent<AnimationPartsCTRL>();
				commanderInformationCTRL.Initialize(null, "UI/Common/OfficerData", string.Empty, 0, commanderInformationOBJ, commanderInfo_meterPartsList, commanderInfo_textPartsList, null, commanderInfo_imagePartsList, commanderInfo_objectPartsList);
				commanderInformationOBJ.SetActive(false);
				commanderInformationOBJ.name = "CommanderInformation";
			}
			if (commanderMenuOBJ == null)
			{
				commanderMenuOBJ = UnityEngine.Object.Instantiate<GameObject>(gameObject);
				commanderMenuOBJ.transform.SetParent(base.transform, false);
				commanderMenuCTRL = commanderMenuOBJ.GetComponent<AnimationPartsCTRL>();
				commanderMenuCTRL.Initialize(null, "UI/Common/OfficerInfo", string.Empty, 0, commanderMenuOBJ, null, null, comanderMenu_spritePartsList, null, null);
				commanderMenuOBJ.SetActive(false);
				commanderMenuOBJ.name = "CommanderMenu";
			}
			if (commanderListOBJ == null)
			{
				commanderListOBJ = UnityEngine.Object.Instantiate<GameObject>(gameObject);
				commanderListOBJ.transform.SetParent(base.transform, false);
				commanderListCTRL = commanderListOBJ.GetComponent<AnimationPartsCTRL>();
				commanderListCTRL.Initialize(null, "UI/Common/OfficerList", string.Empty, 0, commanderListOBJ, null, commanderList_textPartsList, comanderListMap_spritePartsList, commanderList_imagePartsList, null);
				commanderListOBJ.SetActive(false);
				commanderListOBJ.name = "CommanderList";
			}
			if (magicSelectOBJ == null)
			{
				// The magic list is built here only if mode 20 hasn't built it first. Slot 28 is
				// shared between the two modes.
				magicSelectOBJ = UnityEngine.Object.Instantiate<GameObject>(gameObject);
				magicSelectOBJ.transform.SetParent(base.transform, false);
				magicSelectCTRL = magicSelectOBJ.GetComponent<AnimationPartsCTRL>();
				magicSelectCTRL.Initialize(null, "UI/Common/MagicList", string.Empty, 0, magicSelectOBJ, magicSelect_meterPartsList, magicSelect_textPartsList, magicSelect_spritePartsList, magicSelect_imagePartsList, magicSelect_objectPartsList);
				magicSelectOBJ.SetActive(false);
				// When this mode builds the window, its name is "MagicSelect". The child lookup
				// below still uses the "MagicList(Clone)" path.
				magicSelectOBJ.name = "MagicSelect";
				magicTilePreviewOBJ = magicSelectOBJ.transform.Find("MagicList(Clone)/MagicDetail/TileMapCTRL").gameObject;
				// The preview setup repeats mode 20's steps, so the preview is ready whichever
				// mode created the magic list.
				magicTilePreviewCTRL = magicTilePreviewOBJ.GetComponent<TileMapCTRL>();
				magicTilePreviewCTRL.Initialize();
				magicTilePreviewOBJ.SetActive(false);
			}
			if (mercenaryCommandOBJ == null)
			{
				mercenaryCommandOBJ = UnityEngine.Object.Instantiate<GameObject>(gameObject);
				mercenaryCommandOBJ.transform.SetParent(base.transform, false);
				mercenaryCommandCTRL = mercenaryCommandOBJ.GetComponent<AnimationPartsCTRL>();
				// The troop command list fills only the sprite slot and is registered at slot 0.
				mercenaryCommandCTRL.Initialize(null, "UI/Battle/InstructList", string.Empty, 0, mercenaryCommandOBJ, null, null, mercenaryCommand_spritePartsList, null, null);
				mercenaryCommandOBJ.SetActive(false);
				mercenaryCommandOBJ.name = "MercenaryCommand";
			}
			if (unitCommandOBJ == null)
			{
				unitCommandOBJ = UnityEngine.Object.Instantiate<GameObject>(gameObject);
				unitCommandOBJ.transform.SetParent(base.transform, false);
				unitCommandCTRL = unitCommandOBJ.GetComponent<AnimationPartsCTRL>();
				// The unit command list is registered at slot 1. No slot 2 is written anywhere in
				// this method.
				unitCommandCTRL.Initialize(null, "UI/Battle/CommandList", string.Empty, 0, unitCommandOBJ, null, unitCommand_textPartsList, unitCommand_spritePartsList, null, unitCommand_objectPartsList);
				unitCommandOBJ.SetActive(false);
				unitCommandOBJ.name = "UnitCommand";
			}
			if (standbyMenuOBJ == null)
			{
				standbyMenuOBJ = UnityEngine.Object.Instantiate<GameObject>(gameObject);
				standbyMenuOBJ.transform.SetParent(base.transform, false);
				standbyMenuCTRL = standbyMenuOBJ.GetComponent<AnimationPartsCTRL>();
				// The standby menu is registered at slot 5.
				standbyMenuCTRL.Initialize(null, "UI/Battle/Standby", string.Empty, 0, standbyMenuOBJ, null, standbyMenu_textPartsList, standbyMenu_spritePartsList, null, standbyMenu_objectPartsList);
				standbyMenuOBJ.SetActive(false);
				standbyMenuOBJ.name = "StandbyMenu";
			}
			if (standbyCommanderListOBJ == null)
			{
				standbyCommanderListOBJ = UnityEngine.Object.Instantiate<GameObject>(gameObject);
				standbyCommanderListOBJ.transform.SetParent(base.transform, false);
				standbyCommanderListCTRL = standbyCommanderListOBJ.GetComponent<AnimationPartsCTRL>();
				// The hire window fills all slots but meter and is registered at both 6 and 7.
				standbyCommanderListCTRL.Initialize(null, "UI/Battle/Hire", string.Empty, 0, standbyCommanderListOBJ, null, standbyCommanderList_textPartsList, standbyCommanderList_spritePartsList, standbyCommanderList_imagePartsList, standbyCommanderList_objectPartsList);
				standbyCommanderListOBJ.SetActive(false);
				standbyCommanderListOBJ.name = "StandbyCommanderList";
			}
			if (standbyMercenaryListOBJ == null)
			{
				standbyMercenaryListOBJ = UnityEngine.Object.Instantiate<GameObject>(gameObject);
				standbyMercenaryListOBJ.transform.SetParent(base.transform, false);
				standbyMercenaryListCTRL = standbyMercenaryListOBJ.GetComponent<AnimationPartsCTRL>();
				// The standby troop list is built here only if mode 20 hasn't done so.
				standbyMercenaryListCTRL.Initialize(null, "UI/Battle/HireTroopList", string.Empty, 0, standbyMercenaryListOBJ, null, standbyMercenaryList_textPartsList, standbyMercenaryList_spritePartsList, standbyMercenaryList_imagePartsList, standbyMercenaryList_objectPartsList);
				standbyMercenaryListOBJ.SetActive(false);
				standbyMercenaryListOBJ.name = "StandbyMercenaryList";
			}
			if (standbyMercenaryBuyOBJ == null)
			{
				standbyMercenaryBuyOBJ = UnityEngine.Object.Instantiate<GameObject>(gameObject);
				standbyMercenaryBuyOBJ.transform.SetParent(base.transform, false);
				standbyMercenaryBuyCTRL = standbyMercenaryBuyOBJ.GetComponent<AnimationPartsCTRL>();
				// The troop purchase dialog loads the HireSoldirDialog resource, spelled as in the
				// path, and is registered at slot 9.
				standbyMercenaryBuyCTRL.Initialize(null, "UI/Battle/HireSoldirDialog", string.Empty, 0, standbyMercenaryBuyOBJ, null, standbyMercenaryBuy_textPartsList, standbyMercenaryBuy_spritePartsList, standbyMercenaryBuy_imagePartsList, null);
				standbyMercenaryBuyOBJ.SetActive(false);
				standbyMercenaryBuyOBJ.name = "StandbyMercenaryBuy";
			}
			if (stageResultOBJ == null)
			{
				stageResultOBJ = UnityEngine.Object.Instantiate<GameObject>(gameObject);
				stageResultOBJ.transform.SetParent(base.transform, false);
				stageResultCTRL = stageResultOBJ.GetComponent<AnimationPartsCTRL>();
				// The result window is registered three times, at 10, 11 and 12.
				stageResultCTRL.Initialize(null, "UI/Battle/Result", string.Empty, 0, stageResultOBJ, null, stageResult_textPartsList, null, stageResult_imagePartsList, stageResult_objectPartsList);
				stageResultOBJ.SetActive(false);
				stageResultOBJ.name = "StageResult";
			}
			if (systemMessageOBJ == null)
			{
				systemMessageOBJ = UnityEngine.Object.Instantiate<GameObject>(gameObject);
				systemMessageOBJ.transform.SetParent(base.transform, false);
				systemMessageCTRL = systemMessageOBJ.GetComponent<AnimationPartsCTRL>();
				// The confirmation window is shared. It is built here only if it is still missing.
				systemMessageCTRL.Initialize(null, "UI/Common/Confirmation", string.Empty, 0, systemMessageOBJ, null, systemMessage_textPartsList, systemMessage_spritePartsList, null, systemMessage_objectPartsList);
				systemMessageOBJ.SetActive(false);
				systemMessageOBJ.name = "SystemMessage";
			}
			if (miniSelectOBJ == null)
			{
				miniSelectOBJ = UnityEngine.Object.Instantiate<GameObject>(gameObject);
				miniSelectOBJ.transform.SetParent(base.transform, false);
				miniSelectCTRL = miniSelectOBJ.GetComponent<AnimationPartsCTRL>();
				// The small dialog is shared. It is built here only if it is still missing.
				miniSelectCTRL.Initialize(null, "UI/Battle/FinishDialog", string.Empty, 0, miniSelectOBJ, null, finishDialog_textPartsList, finishDialog_spritePartsList, null, null);
				miniSelectOBJ.SetActive(false);
				miniSelectOBJ.name = "MiniSelect";
			}
			if (battleInfomationOBJ == null)
			{
				battleInfomationOBJ = UnityEngine.Object.Instantiate<GameObject>(gameObject);
				battleInfomationOBJ.transform.SetParent(base.transform, false);
				battleInfomationCTRL = battleInfomationOBJ.GetComponent<AnimationPartsCTRL>();
				// The battle status window fills meter, text, image and object slots and is
				// registered at slot 16.
				battleInfomationCTRL.Initialize(null, "UI/Battle/BattleStatus", string.Empty, 0, battleInfomationOBJ, battleInfomation_meterPartsList, battleInfomation_textPartsList, null, battleInfomation_imagePartsList, battleInfomation_objectPartsList);
				battleInfomationOBJ.SetActive(false);
				battleInfomationOBJ.name = "BattleInfomation";
			}
			if (backLogWindowOBJ == null)
			{
				backLogWindowOBJ = UnityEngine.Object.Instantiate<GameObject>(gameObject);
				backLogWindowOBJ.transform.SetParent(base.transform, false);
				backLogWindowCTRL = backLogWindowOBJ.GetComponent<AnimationPartsCTRL>();
				// The backlog window is registered at slot 17.
				backLogWindowCTRL.Initialize(null, "UI/Battle/BackLog", string.Empty, 0, backLogWindowOBJ, null, backlog_textPartsList, backlog_spritePartsList, null, backlog_objectPartsList);
				backLogWindowOBJ.SetActive(false);
				backLogWindowOBJ.name = "BackLogWindow";
			}
			if (mapAttributeWindowOBJ == null)
			{
				mapAttributeWindowOBJ = UnityEngine.Object.Instantiate<GameObject>(gameObject);
				mapAttributeWindowOBJ.transform.SetParent(base.transform, false);
				mapAttributeWindowCTRL = mapAttributeWindowOBJ.GetComponent<AnimationPartsCTRL>();
				// The terrain info window loads LandInfo with mapInfo lists and is registered at
				// slot 18.
				mapAttributeWindowCTRL.Initialize(null, "UI/Battle/LandInfo", string.Empty, 0, mapAttributeWindowOBJ, null, mapInfo_textPartsList, null, null, mapInfo_objectPartsList);
				mapAttributeWindowOBJ.SetActive(false);
				mapAttributeWindowOBJ.name = "MapAttribute";
			}
			if (winLoseWindowOBJ == null)
			{
				winLoseWindowOBJ = UnityEngine.Object.Instantiate<GameObject>(gameObject);
				winLoseWindowOBJ.transform.SetParent(base.transform, false);
				winLoseWindowCTRL = winLoseWindowOBJ.GetComponent<AnimationPartsCTRL>();
				// The win/lose window has text parts only and is registered at slot 19.
				winLoseWindowCTRL.Initialize(null, "UI/Battle/WinLose", string.Empty, 0, winLoseWindowOBJ, null, winLoseWindow_textPartsList, null, null, null);
				winLoseWindowOBJ.SetActive(false);
				winLoseWindowOBJ.name = "WinLoseWindow";
			}
			if (preResultWindowOBJ == null)
			{
				preResultWindowOBJ = UnityEngine.Object.Instantiate<GameObject>(gameObject);
				preResultWindowOBJ.transform.SetParent(base.transform, false);
				preResultWindowCTRL = preResultWindowOBJ.GetComponent<AnimationPartsCTRL>();
				// The forecast window loads ProbResult and is registered at slot 45.
				preResultWindowCTRL.Initialize(null, "UI/Battle/ProbResult", string.Empty, 0, preResultWindowOBJ, null, preResult_textPartsList, null, preResult_imagePartsList, preResult_objectPartsList);
				preResultWindowOBJ.SetActive(false);
				preResultWindowOBJ.name = "PreResultWindow";
			}
			if (infomationBarOBJ == null)
			{
				infomationBarOBJ = UnityEngine.Object.Instantiate<GameObject>(gameObject);
				infomationBarOBJ.transform.SetParent(base.transform, false);
				infomationBarCTRL = infomationBarOBJ.GetComponent<AnimationPartsCTRL>();
				// The information bar may already exist from mode 10 or mode 20.
				infomationBarCTRL.Initialize(null, "UI/Common/Information", string.Empty, 0, infomationBarOBJ, null, infomationBar_textPartsList, null, null, infomationBar_objectPartsList);
				infomationBarOBJ.SetActive(false);
				infomationBarOBJ.name = "InformationBar";
			}
			if (minimapInfomationOBJ == null)
			{
				minimapInfomationOBJ = UnityEngine.Object.Instantiate<GameObject>(gameObject);
				minimapInfomationOBJ.transform.SetParent(base.transform, false);
				minimapInfomationCTRL = minimapInfomationOBJ.GetComponent<AnimationPartsCTRL>();
				// Map info is shared with mode 20. Its two-step naming is repeated so either mode
				// produces the same name.
				minimapInfomationCTRL.Initialize(null, "UI/Common/MapInfo", string.Empty, 0, minimapInfomationOBJ, null, minimapInfomation_textPartsList, null, null, minimapInfomation_objectPartsList);
				minimapInfomationOBJ.SetActive(false);
				minimapInfomationOBJ.name = "MapInfo";
				minimapInfomationCTRL.ChangeObjectName("MapInfo");
			}
			if (commanderChangeOBJ == null)
			{
				commanderChangeOBJ = UnityEngine.Object.Instantiate<GameObject>(gameObject);
				commanderChangeOBJ.transform.SetParent(base.transform, false);
				commanderChangeCTRL = commanderChangeOBJ.GetComponent<AnimationPartsCTRL>();
				// The commander change window fills only the object slot.
				commanderChangeCTRL.Initialize(null, "UI/Battle/Change", string.Empty, 0, commanderChangeOBJ, null, null, null, null, commanderChange_objectPartsList);
				commanderChangeOBJ.SetActive(false);
				commanderChangeOBJ.name = "CommanderChange";
			}
			if (expGetWindowOBJ == null)
			{
				expGetWindowOBJ = UnityEngine.Object.Instantiate<GameObject>(gameObject);
				expGetWindowOBJ.transform.SetParent(base.transform, false);
				expGetWindowCTRL = expGetWindowOBJ.GetComponent<AnimationPartsCTRL>();
				// The level-up window is shared with mode 20.
				expGetWindowCTRL.Initialize(null, "UI/Battle/LevelUpWindow", string.Empty, 0, expGetWindowOBJ, expGetWindow_meterPartsList, expGetWindow_textPartsList, expGetWindow_spritePartsList, expGetWindow_imagePartsList, expGetWindow_objectPartsList);
				expGetWindowOBJ.SetActive(false);
				expGetWindowOBJ.name = "ExpGetWindow";
			}
			if (vicinityMapOBJ == null)
			{
				vicinityMapOBJ = UnityEngine.Object.Instantiate<GameObject>(gameObject);
				vicinityMapOBJ.transform.SetParent(base.transform, false);
				vicinityMapCTRL = vicinityMapOBJ.GetComponent<AnimationPartsCTRL>();
				// The vicinity map passes null for all five parts lists. It relies on its prefab
				// content alone.
				vicinityMapCTRL.Initialize(null, "UI/Battle/VicinityMap", string.Empty, 0, vicinityMapOBJ, null, null, null, null, null);
				vicinityMapOBJ.SetActive(false);
				vicinityMapOBJ.name = "VicinityMap";
			}
			if (inGameManualOBJ == null)
			{
				inGameManualOBJ = UnityEngine.Object.Instantiate<GameObject>(gameObject);
				inGameManualOBJ.transform.SetParent(base.transform, false);
				inGameManualCTRL = inGameManualOBJ.GetComponent<AnimationPartsCTRL>();
				// The manual is shared with mode 20.
				inGameManualCTRL.Initialize(null, "UI/Manual/Manual", string.Empty, 0, inGameManualOBJ, null, inGameManual_textPartsList, null, inGameManual_imagePartsList, null);
				inGameManualOBJ.SetActive(false);
				inGameManualOBJ.name = "InGameManual";
			}
			// Registration for mode 30 starts here. It rewrites shared slots such as 13, 14, 15,
			// 22, 23, 28, 36, 37 and 46 with the same objects any earlier mode stored there.
			windowUIList[46] = commanderInformationCTRL;
			windowUIList[22] = commanderListCTRL;
			windowUIList[23] = commanderMenuCTRL;
			windowUIList[0] = mercenaryCommandCTRL;
			windowUIList[1] = unitCommandCTRL;
			windowUIList[28] = magicSelectCTRL;
			windowUIList[3] = overallCommandCTRL;
			windowUIList[4] = unitListCTRL;
			windowUIList[5] = standbyMenuCTRL;
			// The hire window takes slots 6 and 7, and the results window takes 10, 11 and 12
			// below.
			windowUIList[6] = standbyCommanderListCTRL;
			windowUIList[7] = standbyCommanderListCTRL;
			windowUIList[8] = standbyMercenaryListCTRL;
			windowUIList[9] = standbyMercenaryBuyCTRL;
			windowUIList[10] = stageResultCTRL;
			windowUIList[11] = stageResultCTRL;
			windowUIList[12] = stageResultCTRL;
			windowUIList[13] = systemMessageCTRL;
			windowUIList[14] = systemMessageCTRL;
			windowUIList[15] = systemMessageCTRL;
			windowUIList[42] = miniSelectCTRL;
			windowUIList[16] = battleInfomationCTRL;
			windowUIList[17] = backLogWindowCTRL;
			windowUIList[18] = mapAttributeWindowCTRL;
			windowUIList[19] = winLoseWindowCTRL;
			// Slots 38 and 39 are filled only in this mode, and 45 is filled here as well.
			windowUIList[45] = preResultWindowCTRL;
			windowUIList[36] = infomationBarCTRL;
			windowUIList[37] = minimapInfomationCTRL;
			windowUIList[38] = commanderChangeCTRL;
			windowUIList[39] = vicinityMapCTRL;
			windowUIList[49] = inGameManualCTRL;
			windowUIList[32] = expGetWindowCTRL;
			// This is the same one-time minimap build as in mode 20. If mode 20 already ran, the
			// painter exists and MiniMapPaint is left unchanged.
			if (MiniMapOBJ == null)
			{
				gameObject = Resources.Load<GameObject>("minimap/GameMiniMapPaint");
				MiniMapOBJ = UnityEngine.Object.Instantiate<GameObject>(gameObject);
				MiniMapCTRL = MiniMapOBJ.GetComponent<GameMiniMapPaint>();
				MiniMapCTRL.Initialize();
				MiniMapPaint = 0;
			}
			if (talkWindowSmallOBJ == null)
			{
				// The talk window comes from its own prefab and overwrites the local prefab
				// variable. This is safe only because no AnimationPartsCTRL clone follows in this
				// case.
				gameObject = (GameObject)Resources.Load("prefab/TalkWindow");
				talkWindowSmallOBJ = UnityEngine.Object.Instantiate<GameObject>(gameObject);
				talkWindowSmallOBJ.transform.SetParent(base.transform, false);
				talkWindowSmallCTRL = talkWindowSmallOBJ.GetComponent<TalkWindowCTRL>();
				// The talk window is given this manager's system, sound, game data and unit
				// manager references, plus this GameObject. It is not put in windowUIList, so it
				// is reached only through talkWindowSmallCTRL.
				talkWindowSmallCTRL.Initialize(_sysCTRL, soundCTRL, gameSystemWork, base.gameObject, unitManager);
				talkWindowSmallOBJ.SetActive(false);
				talkWindowSmallOBJ.name = "TalkWindow";
			}
			// ChangeLanguage runs on every mode 30 call, because this case has no once-only guard.
			ChangeLanguage();
			break;
		// Mode 40 builds the ending screens: the epilogue, the staff roll, and scenario select,
		// which mode 20 may have built already.
		case 40:
			if (scenarioSelectOBJ == null)
			{
				scenarioSelectOBJ = UnityEngine.Object.Instantiate<GameObject>(gameObject);
				scenarioSelectOBJ.transform.SetParent(base.transform, false);
				scenarioSelectCTRL = scenarioSelectOBJ.GetComponent<AnimationPartsCTRL>();
				// If mode 20 already built scenario select, the existing window is reused here.
				scenarioSelectCTRL.Initialize(null, "UI/MainMenu/ScenarioSelect", string.Empty, 0, scenarioSelectOBJ, null, scenarioSelect_textPartsList, scenarioSelect_spritePartsList, null, null);
				scenarioSelectOBJ.SetActive(false);
				scenarioSelectOBJ.name = "ScenarioSelect";
			}
			if (epilogueMessageOBJ == null)
			{
				epilogueMessageOBJ = UnityEngine.Object.Instantiate<GameObject>(gameObject);
				epilogueMessageOBJ.transform.SetParent(base.transform, false);
				epilogueMessageCTRL = epilogueMessageOBJ.GetComponent<AnimationPartsCTRL>();
				// The epilogue window has text and sprite parts and is registered at slot 40.
				epilogueMessageCTRL.Initialize(null, "UI/Ending/Epilogue", string.Empty, 0, epilogueMessageOBJ, null, epilogue_textPartsList, epilogue_spritePartsList, null, null);
				epilogueMessageOBJ.SetActive(false);
				epilogueMessageOBJ.name = "EpilogueMessage";
			}
			if (staffRollOBJ == null)
			{
				staffRollOBJ = UnityEngine.Object.Instantiate<GameObject>(gameObject);
				staffRollOBJ.transform.SetParent(base.transform, false);
				staffRollCTRL = staffRollOBJ.GetComponent<AnimationPartsCTRL>();
				// The staff roll fills only the sprite slot and is registered at slot 41.
				staffRollCTRL.Initialize(null, "UI/Ending/StaffRoll", string.Empty, 0, staffRollOBJ, null, null, staffRoll_spritePartsList, null, null);
				staffRollOBJ.SetActive(false);
				staffRollOBJ.name = "StaffRoll";
			}
			// Slot 21 holds the same scenario select controller that mode 20 stores there.
			windowUIList[21] = scenarioSelectCTRL;
			windowUIList[40] = epilogueMessageCTRL;
			windowUIList[41] = staffRollCTRL;
			// The language update runs after the three ending windows are registered.
			ChangeLanguage();
			break;
		}
	}
}
