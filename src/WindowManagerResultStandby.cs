/*
 * Builds the text, images and cursor setup for the message pop-ups, the stage result screen and
 * the pre-battle standby windows (menu, commander list, mercenary list and purchase). Most windows
 * follow the same order: a Set method registers a numbered cursor slot with InitCursolSelect and a
 * cursor sound, activates the window object, calls its Change method to fill the visible parts,
 * then places the cursor with SetCursolSelect. The Close methods deactivate the object, and
 * several also close the information bar and delete the window's sprite objects. The slot arrays
 * UISelect_ListData, UISelect_page and UISelect_cursolPos carry selection state between methods;
 * for example, the purchase window reads the mercenary picked in slot 8 of the list window.
 * SetStandbyCommanderList stores the unitList field that the formation, swap and commander-list
 * methods read afterwards.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public partial class WindowManager : MonoBehaviour {

	/// <summary>
	/// Finds the first event message whose category, scenario number and play number all match. It
	/// splits that message's text for the current language at '\n' and puts the first three lines
	/// into text slots 0 to 2, then shows the normal-message layout with cursor slot 13. A matching
	/// entry must exist and its text must have at least three lines, because seekIndex and the
	/// split result are indexed without checks.
	/// </summary>
	public void SetScenarioMessageSelect2 (int category, int scenarioNumber, int playNumber)
	{
		int		i;
		int		seekIndex;
		string[]	s;

		seekIndex = -1;
		// The scan stops at the first hit, so with duplicate keys the earliest entry in the list
		// is used.
		for (i=0; i<messageDataCount; i++) {
			if (StData.eventMessageList.messageData [i].category != category)	continue;
			if (StData.eventMessageList.messageData [i].scenarioNumber != scenarioNumber)	continue;
			if (StData.eventMessageList.messageData [i].playNumber != playNumber)	continue;
			seekIndex = i;
			break;
		}

		s = StData.eventMessageList.messageData[seekIndex].message [StWork.selectLanguage].Split ('\n');
		i = 0;
		systemMessageCTRL.ChangeText (i, s [0]);
		systemMessageCTRL.ChangeText (i+1, s [1]);
		systemMessageCTRL.ChangeText (i+2, s [2]);

		InitCursolSelect (13, 0, 2, 0, 0, 2, 1, 1, 1, 0, 1, 0);
		SetCursolSENumber (13, StSound.SE_CURSOL_S);

		systemMessageCTRL.SetActiveObjectParts (0, true);	//	通常メッセージ
		systemMessageCTRL.SetActiveObjectParts (1, false);	//	アプリケーション更新メッセージ
		systemMessageCTRL.SetActiveObjectParts (2, false);	//	武器・スキル獲得メッセージ
		systemMessageCTRL.SetActiveObjectParts (3, false);	//	兵種獲得メッセージ

		systemMessageOBJ.SetActive (true);

		// The first argument is the starting cursor position, as SetStandbyMenu shows by passing
		// its select value here.
		SetCursolSelect (0, 13);
	}

	/// <summary>
	/// Builds one string chosen by mode and shows it in text slot 7 of part 2. Modes 17 to 21 read
	/// message entries 150 to 154, each with three fragments laid out as name plus fragment 0, line
	/// break, item name plus fragment 1, line break, fragment 2. Modes 17 to 20 start with the
	/// unit's name, so unitctrl must be non-null for them; mode 21 never touches it. With any mode
	/// not listed, s stays empty but the window is still shown.
	/// </summary>
	public void SetScenarioMessageWindow (int mode, int data, UnitCTRL unitctrl = null, int category = 0, int scenarioNumber = 0, int playNumber = 0)
	{
		int		i;
		int		seekIndex;
		string		s;
		GameCommon.MagicData	magicData;
		GameCommon.SkillData	skillData;
		GameCommon.ClassData	classData;
		GameCommon.ItemData		itemData;


		s = string.Empty;
		switch (mode) {
		case	17:	//	魔導書
			magicData = unitManager.GetMagicData (data);
			s = unitctrl.GetCharactorName ();
			s += StData.infomationMessageData [150].messageText [StWork.selectLanguage, 0];
			s = s + "\r\n";
			s += magicData.name [StWork.selectLanguage];
			s += StData.infomationMessageData [150].messageText [StWork.selectLanguage, 1];
			s = s + "\r\n";
			s += StData.infomationMessageData [150].messageText [StWork.selectLanguage, 2];
			break;
		case	18:	//	スキル
			skillData = unitManager.GetSkillData (data);
			s = unitctrl.GetCharactorName ();
			s += StData.infomationMessageData [151].messageText [StWork.selectLanguage, 0];
			s = s + "\r\n";
			s += skillData.name [StWork.selectLanguage];
			s += StData.infomationMessageData [151].messageText [StWork.selectLanguage, 1];
			s = s + "\r\n";
			s += StData.infomationMessageData [151].messageText [StWork.selectLanguage, 2];
			break;
		case	19:	//	兵種
			classData = unitManager.GetClassData (data);
			s = unitctrl.GetCharactorName ();
			s += StData.infomationMessageData [152].messageText [StWork.selectLanguage, 0];
			s = s + "\r\n";
			s += classData.name [StWork.selectLanguage];
			s += StData.infomationMessageData [152].messageText [StWork.selectLanguage, 1];
			s = s + "\r\n";
			s += StData.infomationMessageData [152].messageText [StWork.selectLanguage, 2];
			break;
		// Here data is the amount itself and is printed as a number rather than used as a lookup
		// index.
		case	20:	//	お金
			s = unitctrl.GetCharactorName ();
			s += StData.infomationMessageData [153].messageText [StWork.selectLanguage, 0];
			s = s + "\r\n";
			s += data.ToString ();
			s += StData.infomationMessageData [153].messageText [StWork.selectLanguage, 1];
			s = s + "\r\n";
			s += StData.infomationMessageData [153].messageText [StWork.selectLanguage, 2];
			break;
		case	21:	//	アイテム
			itemData = unitManager.GetItemData (data);
			s = StData.infomationMessageData [154].messageText [StWork.selectLanguage, 0];
			s = s + "\r\n";
			s += itemData.name [StWork.selectLanguage];
			s += StData.infomationMessageData [154].messageText [StWork.selectLanguage, 1];
			s = s + "\r\n";
			s += StData.infomationMessageData [154].messageText [StWork.selectLanguage, 2];
			break;
		// Modes 22 and 10 print data as a number between fragments of a fixed entry, in the same
		// three-line layout.
		case	22:
			s = StData.infomationMessageData [_SCENARIOTREE_PARTS_LANG1TREESELECT].messageText [StWork.selectLanguage, 0];
			s = s + "\r\n";
			s += data.ToString ();
			s += StData.infomationMessageData [_SCENARIOTREE_PARTS_LANG1TREESELECT].messageText [StWork.selectLanguage, 1];
			s = s + "\r\n";
			s += StData.infomationMessageData [_SCENARIOTREE_PARTS_LANG1TREESELECT].messageText [StWork.selectLanguage, 2];
			break;
		case	10:
			s = StData.infomationMessageData [_SCENARIOTREE_PARTS_LANG2TREESELECT].messageText [StWork.selectLanguage, 0];
			s = s + "\r\n";
			s += data.ToString ();
			s += StData.infomationMessageData [_SCENARIOTREE_PARTS_LANG2TREESELECT].messageText [StWork.selectLanguage, 1];
			s = s + "\r\n";
			s += StData.infomationMessageData [_SCENARIOTREE_PARTS_LANG2TREESELECT].messageText [StWork.selectLanguage, 2];
			break;
		case	26:
			// A negative data value switches to an event-message lookup by the category, scenario
			// and play triple. The whole message is used without splitting, and no match gives an
			// empty string.
			if (data <= -1) {
				seekIndex = -1;
				for (i=0; i<messageDataCount; i++) {
					if (StData.eventMessageList.messageData [i].category != category)	continue;
					if (StData.eventMessageList.messageData [i].scenarioNumber != scenarioNumber)	continue;
					if (StData.eventMessageList.messageData [i].playNumber != playNumber)	continue;
					seekIndex = i;
					break;
				}
				if (seekIndex >= 0) {
					s = StData.eventMessageList.messageData [seekIndex].message[StWork.selectLanguage];
				} else {
					s = string.Empty;
				}
			} else {
				// With data of zero or more, category sets how many lines of entry data are
				// joined: 1 gives one line, 0 and 2 give two, 3 gives three and 4 gives four. Any
				// other category leaves s empty.
				switch (category) {
				case	0:
					s = StData.infomationMessageData [data].messageText [StWork.selectLanguage, 0];
					s = s + "\r\n";
					s += StData.infomationMessageData [data].messageText [StWork.selectLanguage, 1];
					break;
				case	1:
					s = StData.infomationMessageData [data].messageText [StWork.selectLanguage, 0];
					break;
				case	2:
					s = StData.infomationMessageData [data].messageText [StWork.selectLanguage, 0];
					s = s + "\r\n";
					s += StData.infomationMessageData [data].messageText [StWork.selectLanguage, 1];
					break;
				case	3:
					s = StData.infomationMessageData [data].messageText [StWork.selectLanguage, 0];
					s = s + "\r\n";
					s = s + StData.infomationMessageData [data].messageText [StWork.selectLanguage, 1];
					s = s + "\r\n";
					s += StData.infomationMessageData [data].messageText [StWork.selectLanguage, 2];
					break;
				case	4:
					s = StData.infomationMessageData [data].messageText [StWork.selectLanguage, 0];
					s = s + "\r\n";
					s = s + StData.infomationMessageData [data].messageText [StWork.selectLanguage, 1];
					s = s + "\r\n";
					s = s + StData.infomationMessageData [data].messageText [StWork.selectLanguage, 2];
					s = s + "\r\n";
					s += StData.infomationMessageData [data].messageText [StWork.selectLanguage, 3];
					break;
				}
			}
			break;
		}

		// Only part 2 is shown here, while SetScenarioMessageSelect2 shows part 0, so the two
		// layouts never appear together.
		systemMessageCTRL.SetActiveObjectParts (0, false);	//	通常メッセージ
		systemMessageCTRL.SetActiveObjectParts (1, false);	//	アプリケーション更新メッセージ
		systemMessageCTRL.SetActiveObjectParts (2, true);	//	武器・スキル獲得メッセージ
		systemMessageCTRL.SetActiveObjectParts (3, false);	//	兵種獲得メッセージ
		systemMessageCTRL.ChangeText(7, s);
		systemMessageOBJ.SetActive (true);
	}

	public void CloseSystemMessageWindow ()
	{
		systemMessageOBJ.SetActive (false);
		// Resets the local position to the origin, so a window that was moved elsewhere opens at
		// the parent's centre next time.
		systemMessageOBJ.transform.localPosition = new Vector3 (0f, 0f, 0f);
	}

	/// <summary>
	/// Hides summary part 0 and shows parts 1 to 3. SetResultMVP differs only in hiding part 3.
	/// </summary>
	public void SetResultMVPInfo ()
	{
		stageResultCTRL.SetActiveObjectParts (0, false);
		stageResultCTRL.SetActiveObjectParts (1, true);
		stageResultCTRL.SetActiveObjectParts (2, true);
		stageResultCTRL.SetActiveObjectParts (3, true);
	}

	public void SetResultMVP ()
	{
		stageResultCTRL.SetActiveObjectParts (0, false);
		stageResultCTRL.SetActiveObjectParts (1, true);
		stageResultCTRL.SetActiveObjectParts (2, true);
		stageResultCTRL.SetActiveObjectParts (3, false);
	}

	/// <summary>
	/// Fills the result summary with two panels: money earned, in the caller's order, and kills, in
	/// a sorted copy. It also fills the stage title, the money totals and the MVP reward text. The
	/// list must hold at least one unit, because list[0] supplies the stand-up portrait.
	/// </summary>
	public void SetResultTop (List<UnitCTRL> unitlist, int top)
	{
		int		i, j;
		int		ii;
		int		num;
		int		total;
		int		per;
		List<UnitCTRL>		list;
		UnitCTRL	unitctrl;
		string		s;

		total = unitlist.Count;
		list = new List<UnitCTRL> ();
		// Copies the list so that sorting leaves the caller's unitlist, which the money panel
		// reads, in its original order.
		for (i=0; i<total; i++) {
			list.Add (unitlist [i]);
		}
		// Selection sort, highest kill count first. A later unit replaces the current pick only
		// when its count is strictly greater. For example, kills [2,5,5] become [5,2,5] and then
		// [5,5,2].
		for (i=0; i<total; i++) {
			num = list [i].GetStageKillCount ();
			ii = i;
			for (j = i + 1; j < total; j++) {
				per = list [j].GetStageKillCount ();
				if (num >= per)	continue;
				ii = j;
				num = per;
			}
			if (i == ii)	continue;
			unitctrl = list [i];
			list [i] = list [ii];
			list [ii] = unitctrl;
		}

		// per is reused here as the running money total, summed only over the units that are
		// shown.
		per = 0;
		// Money panel: rows 4 to 11 use text slots 7+2i for the name and 8+2i for the money, and
		// sprites 0 to 7. Only the first eight units appear, and rows past the unit count are
		// hidden.
		for (i=0; i<8; i++) {
			if (i >= total) {
				stageResultCTRL.SetActiveObjectParts (4 + i, false);
			} else {
				stageResultCTRL.SetActiveObjectParts (4 + i, true);
				stageResultCTRL.ChangeText (7 + i * 2, unitlist [i].GetCharactorName ());
				stageResultCTRL.ChangeText (7 + i * 2 + 1, unitlist [i].GetStageMoney ().ToString ());
				per += unitlist [i].GetStageMoney ();
				stageResultCTRL.ChangeSpriteImageObject (i, Path_CharaFace + unitlist [i].GetCharactorAnimeFileName (), 0, string.Empty);
			}
		}
		// Kill panel from the sorted copy: rows 12 to 19, text slots 23+2i and 24+2i, sprites 8 to
		// 15.
		for (i=0; i<8; i++) {
			if (i >= total) {
				stageResultCTRL.SetActiveObjectParts (12 + i, false);
			} else {
				stageResultCTRL.SetActiveObjectParts (12 + i, true);
				stageResultCTRL.ChangeText (23 + i * 2, list [i].GetCharactorName ());
				stageResultCTRL.ChangeText (23 + i * 2 + 1, list [i].GetStageKillCount ().ToString ());
				stageResultCTRL.ChangeSpriteImageObject (8 + i, Path_CharaFace + list [i].GetCharactorAnimeFileName (), 0, string.Empty);
			}
		}

		ii = gameSystemWork.scenarioIndex;
		// Story numbers 1 to 30 combine word 26 with the number, for example word plus "3" in
		// language 1 and "3" plus word otherwise. Other numbers show word 27 alone. Slots 0 and 5
		// always get the same text.
		if (scenarioInfoData [ii].storyNumber >= 1 && scenarioInfoData [ii].storyNumber <= 30) {
			if (StWork.selectLanguage == 1) {
				stageResultCTRL.ChangeText (0, StData.gameSystemWordData [26].worddata [StWork.selectLanguage] + scenarioInfoData [ii].storyNumber.ToString ());
				stageResultCTRL.ChangeText (5, StData.gameSystemWordData [26].worddata [StWork.selectLanguage] + scenarioInfoData [ii].storyNumber.ToString ());
			} else {
				stageResultCTRL.ChangeText (0, scenarioInfoData [ii].storyNumber.ToString () + StData.gameSystemWordData [26].worddata [StWork.selectLanguage]);
				stageResultCTRL.ChangeText (5, scenarioInfoData [ii].storyNumber.ToString () + StData.gameSystemWordData [26].worddata [StWork.selectLanguage]);
			}
		} else {
			stageResultCTRL.ChangeText (0, StData.gameSystemWordData [27].worddata [StWork.selectLanguage]);
			stageResultCTRL.ChangeText (5, StData.gameSystemWordData [27].worddata [StWork.selectLanguage]);
		}
		stageResultCTRL.ChangeText (1, scenarioInfoData [ii].scenarioName [StWork.selectLanguage]);
		stageResultCTRL.ChangeText (6, scenarioInfoData [ii].scenarioName [StWork.selectLanguage]);
		stageResultCTRL.ChangeText (2, per.ToString ());
		stageResultCTRL.ChangeText (3, gameSystemWork.money.ToString ());

		// The reward type decides the first line: 1 is the amount followed by a suffix, 2 a skill
		// name, 3 a magic name and 4 a mercenary class name. Any other type leaves that line
		// empty, and the second fragment always follows after "\n".
		i = scenarioInfoData [ii].MVPRewardData;
		s = string.Empty;
		switch (scenarioInfoData [ii].MVPReward) {
		case	1:
			s += i.ToString ();
			s += StData.infomationMessageData [_SCENARIOTREE_TEXT_LANG2FLAGTOP].messageText [StWork.selectLanguage, 0];
			break;
		case	2:
			s += unitManager.GetSkillData (i).name [StWork.selectLanguage];
			break;
		case	3:
			s += unitManager.GetMagicData (i).name [StWork.selectLanguage];
			break;
		case	4:
			s += unitManager.GetMercenaryClassName (i);
			break;
		}
		s = s + "\n" + StData.infomationMessageData [_SCENARIOTREE_TEXT_LANG2FLAGTOP].messageText [StWork.selectLanguage, 1];
		stageResultCTRL.ChangeText(4,s);

		stageResultCTRL.ChangeSpriteImageObject (16, Path_UIStand + list [0].GetCharactorAnimeFileName (), 0, string.Empty);

		stageResultCTRL.SetActiveObjectParts (0, true);
		stageResultCTRL.SetActiveObjectParts (1, false);
		stageResultCTRL.SetActiveObjectParts (2, false);
		stageResultCTRL.SetActiveObjectParts (3, false);

		// gameSelect 1 shows part 20; every other value shows part 21 instead.
		if (gameSystemWork.gameSelect == 1) {
			stageResultCTRL.SetActiveObjectParts (20, true);
			stageResultCTRL.SetActiveObjectParts (21, false);
		} else {
			stageResultCTRL.SetActiveObjectParts (20, false);
			stageResultCTRL.SetActiveObjectParts (21, true);
		}

		stageResultOBJ.SetActive (true);
	}

	public void CloseResultTop ()
	{
		stageResultOBJ.SetActive (false);
		stageResultCTRL.DeleteSpriteImageObject (-1);
	}

	//	出撃準備画面の傭兵購入ウィンドウ再描画
	public void ChangeStandbyMercenaryBuy (int animeIndex)
	{
		int		i, j;
		int		num;
		int		index;
		List<int>		list;

		list = UISelect_ListData [8];
		index = UISelect_page [8] * 5;
		index += UISelect_cursolPos [8];
		num = list [index];

		i = UISelect_cursolPos [animeIndex];
		j = unitManager.GetMercenaryCost (num);
		standbyMercenaryBuyCTRL.ChangeText (4, i.ToString() );
		standbyMercenaryBuyCTRL.ChangeText (2, (i * j).ToString() );
	}

	/// <summary>
	/// Opens the purchase window for the mercenary picked in list slot 8. It shows its class, unit
	/// cost, current total, money, current count and the maximum for this unit.
	/// </summary>
	public void SetStandbyMercenaryBuy (UnitCTRL unitctrl)
	{
		int		i;
		int		cost;
		int		num;
		int		max;
		int		index;
		List<int>	list;

		list = UISelect_ListData [8];
		index = UISelect_page [8] * 5;
		index += UISelect_cursolPos [8];
		num = list [index];

		max = unitctrl.GetMercenaryMAX ();
		cost = unitManager.GetMercenaryCost (num);
		i = unitctrl.GetMercenaryCount ();
		standbyMercenaryBuyOBJ.SetActive (true);

		standbyMercenaryBuyCTRL.ChangeText (0, unitManager.GetMercenaryClassName (num));
		standbyMercenaryBuyCTRL.ChangeText (1, cost.ToString ());
		standbyMercenaryBuyCTRL.ChangeText (2, (cost*i).ToString ());
		standbyMercenaryBuyCTRL.ChangeText (3, gameSystemWork.money.ToString ());
		standbyMercenaryBuyCTRL.ChangeText (4, i.ToString ());
		standbyMercenaryBuyCTRL.ChangeText (5, max.ToString ());

		string	path;
		// The sprite path repeats the file name on both sides of an underscore; the same pattern
		// is used in the list and commander windows.
		path = Path_CharaSD + unitManager.GetCharactorSpriteFileName (num) + "_" + unitManager.GetCharactorSpriteFileName (num);
		standbyMercenaryBuyCTRL.ChangeSpriteImageList (0, path, 0);

		// Passing max+1 as the count makes quantities 0 through max selectable; a max of 6 gives
		// seven positions. The cursor starts at the count the unit already has.
		InitCursolSelect (9, 3, max+1, i, 0, max+1, 1, 1, 1, 1, 0, 0);
		SetCursolSENumber (9, StSound.SE_CURSOL_S);

		SetInfomationBar (9, 0);
	}

	public void CloseStandbyMercenaryBuy ()
	{
		standbyMercenaryBuyOBJ.SetActive (false);
		CloseInfomationBar ();

		standbyMercenaryBuyCTRL.DeleteSpriteImageObject (-1);
	}

	//	出撃準備画面の傭兵リストウィンドウ再描画
	public void ChangeStandbyMercenaryList (int animeIndex)
	{
		int		i;
		int		num;
		int		index;
		int		total;
		List<int>	list;
		string		s;

		list = UISelect_ListData [animeIndex];
		// Parts 5 and 6, the page controls, appear only when there are at least two pages.
		if (UISelect_pageMax [animeIndex] >= 2) {
			standbyMercenaryListCTRL.SetActiveObjectParts (5, true);
			standbyMercenaryListCTRL.SetActiveObjectParts (6, true);
		} else {
			standbyMercenaryListCTRL.SetActiveObjectParts (5, false);
			standbyMercenaryListCTRL.SetActiveObjectParts (6, false);
		}

		total = UISelect_Total [animeIndex];
		index = UISelect_page [animeIndex] * 5;
		for (i=0; i<5; i++) {
			// On the last page, rows past the list total are hidden. For example, a total of 7 on
			// page 1 shows rows 0 and 1 only.
			if (index + i >= total) {
				standbyMercenaryListCTRL.SetActiveObjectParts (i, false);
			} else {
				num = list[index + i];
				standbyMercenaryListCTRL.SetActiveObjectParts (i, true);
				standbyMercenaryListCTRL.ChangeText (i * 7, unitManager.GetMercenaryCost (num).ToString ());
				standbyMercenaryListCTRL.ChangeText (1 + i * 7, unitManager.GetMercenaryClassName (num));
				// Language 1 wraps the unit-type word in a TextMeshPro cspace tag, which spaces
				// its characters 2em apart.
				if (StWork.selectLanguage == 1) {
					standbyMercenaryListCTRL.ChangeText (2 + i * 7, "<cspace=2em>" + StData.gameSystemWordData [unitManager.GetMercenaryUnitType (num)].worddata [StWork.selectLanguage]+ "</cspace>");
				} else {
					standbyMercenaryListCTRL.ChangeText (2 + i * 7, StData.gameSystemWordData [unitManager.GetMercenaryUnitType (num)].worddata [StWork.selectLanguage]);
				}
				standbyMercenaryListCTRL.ChangeText (3 + i * 7, unitManager.GetMercenaryHP_MAX (num).ToString ());
				standbyMercenaryListCTRL.ChangeText (4 + i * 7, unitManager.GetMercenaryP_Attack (num).ToString ());
				standbyMercenaryListCTRL.ChangeText (5 + i * 7, unitManager.GetMercenaryP_Defense (num).ToString ());
				standbyMercenaryListCTRL.ChangeText (6 + i * 7, unitManager.GetMercenaryMoveRange (num).ToString ());

				s = Path_CharaSD + unitManager.GetCharactorSpriteFileName (num) + "_" + unitManager.GetCharactorSpriteFileName (num);
				standbyMercenaryListCTRL.ChangeSpriteImageList (i, s, 0);

				standbyMercenaryListCTRL.ChangeIconImages (5+i, 0, unitManager.GetMercenaryUnitType (num));
			}
		}

		standbyMercenaryListCTRL.ChangeText (35, (UISelect_page [animeIndex]+1).ToString ());
		standbyMercenaryListCTRL.ChangeText (36, UISelect_pageMax [animeIndex].ToString ());
	}

	public void SetStandbyMercenaryList (int unitindex, int flag = 0)
	{
		int		i, j;
		List<int>	list;

		list = unitList [unitindex].GetMercenaryList ();
		i = list.Count;
		// Page count is the count divided by 5, rounded up: 12 entries give 2 remainder 2, so 3
		// pages. An empty list gives 0 pages.
		j = i / 5;
		if (i % 5 != 0) {
			j += 1;
		}

		InitCursolSelect (8, 1, i, 0, 0, 5, j, 1, 5, 0, 1, 0, list, unitindex);
		SetCursolSENumber (8, StSound.SE_CURSOL_M);

		standbyMercenaryListOBJ.SetActive (true);
		// The window object is activated before the redraw, and the redraw reads slot 8, which
		// InitCursolSelect has just filled with this unit's list.
		ChangeStandbyMercenaryList (8);
		// flag 0 plays "In" with information bar 1012; any other value plays "InMM" with bar 1011.
		if (flag == 0) {
			standbyMercenaryListCTRL.ChangeAnimation (5, "In");
			SetInfomationBar (1012, 0);
		} else {
			standbyMercenaryListCTRL.ChangeAnimation (5, "InMM");
			SetInfomationBar (1011, 0);
		}
		SetCursolSelect (0, 8);
	}

	public void CloseStandbyMercenaryList ()
	{
		standbyMercenaryListOBJ.SetActive (false);
		CloseInfomationBar ();

		standbyMercenaryListCTRL.DeleteSpriteImageObject (-1);
	}
	
	/// <summary>
	/// Maps a bench cursor index, where bench positions count up from 8, to the unitList index of
	/// the matching unit whose visibility is not 1. For example, visibility [1,0,1,0] with index 9
	/// returns 3. With no match, the result is 8 plus the number of such units.
	/// </summary>
	public int GetCommanderSwapIndex (int animeIndex, int index)
	{
		int		i, j, total;
		total = unitList.Count;
		j = 8;
		for (i=0; i<total; i++) {
			if (unitList [i].GetVisibility () == 1)	continue;
			if (unitList [i] == null)	continue;
			if (index == j) {
				j = i;
				break;
			}
			j++;
		}
		return j;
	}

	public void SetCommanderSWAP (int mark)
	{
		int		i, j;
		int		total;

		// The count of units with visibility 1 sets the size of cursor slot 7 used to pick the
		// swap partner.
		total = unitList.Count;
		j = 0;
		for (i=0; i<total; i++) {
			if (unitList [i].GetVisibility () != 1)	continue;
			j++;
		}

		standbyCommanderListCTRL.ChangeAnimation (mark, "Exchange");
		InitCursolSelect (7, 0, j, 0, 0, j, 1, 2, 4, 1, 2, 0);
		SetCursolSENumber (7, StSound.SE_CURSOL_M);
		SetCursolSelect (0, 7);
	}

	/// <summary>
	/// Returns each unit whose visibility is non-zero to "Idle0", using its unitList index as the
	/// animation index. It then sets the marked entry to "Idle1".
	/// </summary>
	public void CloseCommanderSWAP (int mark)
	{
		int		i;
		int		total;
		
		total = unitList.Count;
		for (i=0; i<total; i++) {
			if (unitList [i].GetVisibility () == 0)	continue;
			standbyCommanderListCTRL.ChangeAnimation (i, "Idle0");
		}
		standbyCommanderListCTRL.ChangeAnimation (mark, "Idle1");
		CloseInfomationBar ();
	}

	/// <summary>
	/// Orders the formation as units with visibility 1, then null padding up to eight entries, then
	/// units with visibility 0. For example, 3 and 4 such units give indices 0 to 2, nulls at 3 to
	/// 7 and the rest at 8 to 11. Units with any other visibility are left out.
	/// </summary>
	public List<UnitCTRL> SortUnitListFormation ()
	{
		int		i;
		int		total;
		int		commanderNum;
		List<UnitCTRL> list;

		total = unitList.Count;
		list = new List<UnitCTRL> ();
		for (i=0; i<total; i++) {
			if (unitList [i].GetVisibility () != 1)	continue;
			list.Add (unitList [i]);
		}
		commanderNum = list.Count;
		for (i=commanderNum; i<8; i++) {
			list.Add (null);
		}
		for (i=0; i<total; i++) {
			if (unitList [i].GetVisibility () != 0)	continue;
			list.Add (unitList [i]);
		}
		return list;
	}

	public void ChangeUnitFormationCursol (int animeIndex, int key)
	{
		// Only keys 1 to 4 move the cursor; each selects one column of unitFormationCursolData,
		// and a negative table entry means there is no move.
		if (key <= 0 || key >= 5)	return;
		int		i, j, k;
		int		baseIndex;
		int		max;
		List<UnitCTRL> list;

		list = SortUnitListFormation ();
		max = list.Count;
		baseIndex = UISelect_cursolPos [animeIndex];
		j = unitFormationCursolData [baseIndex, key - 1];
		if (j <= -1)	return;

		// Inside grid cells 0 to 11, empty or null cells are skipped by following the same
		// direction, for up to four steps. Reaching a target of 12 or above stops on it, and a
		// step past the list end or a negative entry leaves the cursor where it was.
		if (j >= 0 && j <= 11) {	//	実在するマス
			for (i=0; i<4; i++) {
				if (max <= j)	break;
				if (list [j] != null) {
					UISelect_cursolPos [animeIndex] = j;
					break;
				}
				k = unitFormationCursolData [j, key - 1];
				if (k <= -1) {
					break;
				}
				if (k >= 12) {
					UISelect_cursolPos [animeIndex] = k;
					break;
				}
				j = k;
			}
		} else {	//	存在しないマス
			if (j <= -1)	return;
			if (j < 12 && j >= max)	return;
			UISelect_cursolPos [animeIndex] = j;
		}
	}

	//	出撃準備画面のキャラ個人情報ウィンドウ再表示
	public void ChangeStandbyCommanderList (int animeIndex)
	{
		int		i;

		for (i=0; i<12; i++) {
			standbyCommanderListCTRL.SetActiveObjectParts (i*3, false);
		}

		int		j, k;
		int		total;
		int		num;
		int		count1, count2;
		int		index1;
		string	path;

		total = unitList.Count;
		count1 = 0;
		count2 = 8;
		for (i=0; i<total; i++) {
			if (unitList [i].GetVisibility () == 1) {
				standbyCommanderListCTRL.SetActiveObjectParts (count1*3, true);
				standbyCommanderListCTRL.ChangeSpriteImageObject (count1, Path_CharaBustUp + unitList [i].GetCharactorAnimeFileName(), 0, string.Empty);
				standbyCommanderListCTRL.ChangeText (count1 * 5, unitList [i].GetCharactorName ());
				standbyCommanderListCTRL.ChangeText (1 + count1 * 5, unitList [i].GetLevel ().ToString ());
				standbyCommanderListCTRL.ChangeText (2 + count1 * 5, unitList [i].GetMoveRange (1).ToString ());
				num = unitList [i].GetMercenaryID ();
				k = unitList [i].GetMercenaryCount ();
				// Units with mercenaries show the mercenary name and total cost, which is cost
				// times count. Up to six small sprites are shown at 12+row*6; those past the count
				// are hidden.
				if (k >= 1) {
					standbyCommanderListCTRL.SetActiveObjectParts (1 + count1 * 3, false);
					standbyCommanderListCTRL.SetActiveObjectParts (2 + count1 * 3, true);
					standbyCommanderListCTRL.ChangeText (3 + count1 * 5, unitManager.GetMercenaryCharaName (num).ToString ());
					index1 = unitManager.GetMercenaryCost (num) * k;
					standbyCommanderListCTRL.ChangeText (4 + count1 * 5, index1.ToString ());
					for (j=0; j<6; j++) {
						if (j >= k) {
							standbyCommanderListCTRL.SetActiveSpriteImage (12 + count1 * 6 + j, false);
						} else {
							standbyCommanderListCTRL.SetActiveSpriteImage (12 + count1 * 6 + j, true);
							path = Path_CharaSD + unitManager.GetCharactorSpriteFileName (num) + "_" + unitManager.GetCharactorSpriteFileName (num);
							standbyCommanderListCTRL.ChangeSpriteImageList (12 + count1 * 6 + j, path, 0);
						}
					}
				} else {
					standbyCommanderListCTRL.ChangeText (4 + count1 * 5, "0");
					standbyCommanderListCTRL.SetActiveObjectParts (1 + count1 * 3, true);
					standbyCommanderListCTRL.SetActiveObjectParts (2 + count1 * 3, false);
				}
				count1++;
			} else {
				standbyCommanderListCTRL.SetActiveObjectParts (count2*3, true);
				standbyCommanderListCTRL.ChangeSpriteImageObject (count2, Path_CharaBustUp + unitList [i].GetCharactorAnimeFileName(), 0, string.Empty);
				standbyCommanderListCTRL.ChangeText (count2 * 5, unitList [i].GetCharactorName ());
				standbyCommanderListCTRL.ChangeText (1 + count2 * 5, unitList [i].GetLevel ().ToString ());
				standbyCommanderListCTRL.ChangeText (2 + count2 * 5, unitList [i].GetMoveRange (1).ToString ());
				standbyCommanderListCTRL.ChangeText (4 + count2 * 5, "0");
				standbyCommanderListCTRL.SetActiveObjectParts (1 + count2 * 3, true);
				standbyCommanderListCTRL.SetActiveObjectParts (2 + count2 * 3, false);
				count2++;
			}
		}
	}
	
	//	出撃準備画面のキャラ個人情報ウィンドウ表示
	public void SetStandbyCommanderList (List<UnitCTRL> unitlist, int cursol)
	{
		// Stores the list in the shared unitList field. The formation, swap and commander-list
		// methods read this field, so this call must come before them.
		unitList = unitlist;
		int commanderNum = unitList.Count;

		InitCursolSelect (6, 5, commanderNum, cursol, 0, 15, 1, 1, 1, 1, 1, 0);
		SetCursolSENumber (6, StSound.SE_CURSOL_M);

		standbyCommanderListOBJ.SetActive(true);
		ChangeStandbyCommanderList(6);

		SetCursolSelect (cursol, 6);
	}

	public void CloseStandbyCommanderList ()
	{
		standbyCommanderListOBJ.SetActive (false);
		CloseInfomationBar ();

		standbyCommanderListCTRL.DeleteSpriteImageObject (-1);
	}

	/// <summary>
	/// Shows or hides menu parts 0 to 3 together.
	/// </summary>
	public void SetActiveChangeStandbyMenu (bool flag)
	{
		standbyMenuCTRL.SetActiveObjectParts (0, flag);
		standbyMenuCTRL.SetActiveObjectParts (1, flag);
		standbyMenuCTRL.SetActiveObjectParts (2, flag);
		standbyMenuCTRL.SetActiveObjectParts (3, flag);
	}
	
	public void ChangeStandbyMenu ()
	{
		standbyMenuCTRL.ChangeText (0, gameSystemWork.money.ToString());
	}
	
	/// <summary>
	/// Registers menu slot 5 with three entries and places the cursor on select both at setup and
	/// at the final call.
	/// </summary>
	public void SetStandbyMenu (int select)
	{
		InitCursolSelect (5, 0, 3, select, 0, 3, 0, 1, 3, 0, 1, 0);
		SetCursolSENumber (5, StSound.SE_CURSOL_L);

		standbyMenuOBJ.SetActive(true);
		ChangeStandbyMenu();

		SetCursolSelect (select, 5);
	}
	
	public void CloseStandbyMenu ()
	{
		standbyMenuOBJ.SetActive(false);
		CloseInfomationBar ();
	}
	
	//	ユニットリスト画面のソート部ウィンドウ再表示
	public void ChangeUnitListSort (int sortflag)
	{
		// The sort key is offset into the word table, so sortflag 2 shows word 62 in text slot 57.
		unitListCTRL.ChangeText (57, StData.gameSystemWordData[(60+sortflag)].worddata [StWork.selectLanguage]);
	}
}
