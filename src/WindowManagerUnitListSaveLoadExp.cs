/*
 * Fills and toggles several game menus: a paged unit list, the win/lose conditions window, the
 * overall command panel, the save/load slot list, the experience and level-up window and the item
 * shop entry. It also picks the strongest stat of a shop item. Each menu keeps its cursor state in
 * the UISelect_* arrays under a fixed menu number: 4 for units, 3 for commands, 33 and 34 for
 * save/load, and 31 for the shop. The Set* methods register the cursor with InitCursolSelect and
 * show the object. They then call the matching Change* method to draw the current page, and only
 * after that place the cursor. The Change* methods redraw from shared fields such as unitList and
 * systemSaveData.
 */
using System.Collections.Generic;
using UnityEngine;

public partial class WindowManager : MonoBehaviour
{
#region UnitListMenu
    // UnitListMenu
    public void ChangeUnitListMenu(int animeIndex)
    {
		// Draws the five rows of the current page. r is the index of the first unit on the page,
		// so page 2 gives r = 10 and shows unitList[10] to unitList[14].
		int i, ii, iii, g, r;

        // x is the total entry count. A row with r + i >= x is hidden, so with 12 units the third
        // page (r = 10) shows only two rows.
        int x = UISelect_Total[animeIndex];
        r = UISelect_page[animeIndex] * 5;

		for (i = 0; i < 5; i++)
		{
            // The secondary type and class texts are cleared first. Otherwise a row with no
            // members would keep the text drawn on the previous page.
            unitListCTRL.ChangeText(9 + (i * 11), string.Empty);
			unitListCTRL.ChangeText(10 + (i * 11), string.Empty);
            if (r + i >= x) {
                unitListCTRL.SetActiveObjectParts(i, false);
			}
            else {
                unitListCTRL.SetActiveObjectParts(i, true);

                // Each row has three gauge parts, at 18+i*3 to 18+i*3+2, one per player type. All
                // three are hidden, then only the one matching the type is shown and its meter
                // (index i*3 + offset) is set. Any type other than 0 or 1 uses the third gauge.
                unitListCTRL.SetActiveObjectParts(18 + (i * 3), false);
                unitListCTRL.SetActiveObjectParts(18 + (i * 3) + 1, false);
                unitListCTRL.SetActiveObjectParts(18 + (i * 3) + 2, false);

                ii = unitList[r + i].GetPlayerType();
                if (ii == 0) {
                    unitListCTRL.SetActiveObjectParts(18 + (i * 3), true);
                    unitListCTRL.ChangeMeter(i * 3, unitList[r + i].GetHP_Per());
                }
                else if (ii == 1) {
                    unitListCTRL.SetActiveObjectParts(18 + (i * 3) + 1, true);
                    unitListCTRL.ChangeMeter((i * 3) + 1, unitList[r + i].GetHP_Per());
                }
                else {
                    unitListCTRL.SetActiveObjectParts(18 + (i * 3) + 2, true);
                    unitListCTRL.ChangeMeter((i * 3) + 2, unitList[r + i].GetHP_Per());
                }

                // ii now holds the unit type, which serves both as the icon index and as the index
                // into gameSystemWordData for the type label.
                ii = unitList[r + i].GetUnitType();
				unitListCTRL.ChangeText(i * 11, "<size=80%>" + unitList[r + i].GetCharactorName() + "</size>");
				unitListCTRL.ChangeText(1 + (i * 11), unitList[r + i].GetClassName());
				unitListCTRL.ChangeIconImages(i, 0, ii);
				// When selectLanguage is 1, the label is wrapped in a cspace rich-text tag to
				// widen its character spacing.
				if (StWork.selectLanguage == 1) {
                    unitListCTRL.ChangeText(2 + (i * 11), "<cspace=2em>" + StData.gameSystemWordData[ii].worddata[StWork.selectLanguage] + "</cspace>");
                }
                else {
                    unitListCTRL.ChangeText(2 + (i * 11), StData.gameSystemWordData[ii].worddata[StWork.selectLanguage]);
                }
				unitListCTRL.ChangeText(3 + (i * 11), unitList[r + i].GetLevel().ToString());
				unitListCTRL.ChangeText(4 + (i * 11), unitList[r + i].GetHPDisplay().ToString());
				unitListCTRL.ChangeText(5 + (i * 11), unitList[r + i].GetHP_MAXDisplay(1).ToString());
				unitListCTRL.ChangeText(6 + (i * 11), unitList[r + i].GetMoveRange(1).ToString());
				unitListCTRL.ChangeText(7 + (i * 11), unitList[r + i].GetP_Attack(1).ToString());
				unitListCTRL.ChangeText(8 + (i * 11), unitList[r + i].GetP_Defense(1).ToString());

                // The row portrait goes into sprite slot 5+i and is loaded from Path_CharaBustUp
                // plus the unit's animation file name.
                unitListCTRL.ChangeSpriteImageObject(5 + i, Path_CharaBustUp + unitList[r + i].GetCharactorAnimeFileName(), 0, string.Empty);

                // g is the member count. With no members, part 8+i is shown and 13+i is hidden.
                // Otherwise 13+i is switched on later, when the first member is drawn.
                g = unitList[r + i].GetUnitMemberCount();
                if (g == 0) {
                    unitListCTRL.SetActiveObjectParts(8 + i, true);
                    unitListCTRL.SetActiveObjectParts(13 + i, false);
                }
                else {
                    unitListCTRL.SetActiveObjectParts(8 + i, false);
                }
				// Each row has seven member sprite slots at 15+i*7+ii. With g = 3, slots 15+i*7 to
				// 15+i*7+2 are shown and the other four are hidden. A count above seven still
				// draws only seven.
				for (ii = 0; ii < 7; ii++) {
					if (ii >= g) {
						unitListCTRL.SetActiveSpriteImage((15 + (i * 7)) + ii, false);
					}
					else {
						unitListCTRL.SetActiveSpriteImage((15 + (i * 7)) + ii, true);
						// iii is a child id resolved through unitManager. The first child (ii ==
						// 0) also supplies the row's secondary type icon 10+i and texts 9 and 10,
						// so those depend on member order.
						iii = unitList[r + i].GetUnitChild(ii);
                        UnitCTRL _ctrl = unitManager.GetUnitCTRL(iii);
                        if (ii == 0)
                        {
                            iii = _ctrl.GetUnitType();
                            unitListCTRL.SetActiveObjectParts(13 + i, true);
                            unitListCTRL.ChangeIconImages(10 + i, 0, iii);
                            if (StWork.selectLanguage == 1)
                            {
                                unitListCTRL.ChangeText(10 + (i * 11), "<cspace=2em>" + StData.gameSystemWordData[iii].worddata[StWork.selectLanguage] + "</cspace>");
                                unitListCTRL.ChangeText(9 + (i * 11), _ctrl.GetClassName());
                            }
                            else
                            {
                                unitListCTRL.ChangeText(10 + (i * 11), StData.gameSystemWordData[iii].worddata[StWork.selectLanguage]);
                                unitListCTRL.ChangeText(9 + (i * 11), _ctrl.GetClassName());
                            }
                        }
                        iii = _ctrl.GetClassIndex();
						// The sprite path repeats the sprite file name, joined by an underscore,
						// after Path_CharaSD.
						string sss = Path_CharaSD + unitManager.GetCharactorSpriteFileName(iii) + "_" + unitManager.GetCharactorSpriteFileName(iii);
						unitListCTRL.ChangeSpriteImageList((15 + (i * 7)) + ii, sss, 0);
					}
				}
            }
		}
		// The page number is shown one-based. The paging part 5 is hidden when pageMax is 1 or
		// less, which includes an empty list.
		unitListCTRL.ChangeText(55, (UISelect_page[animeIndex] + 1).ToString());
        unitListCTRL.ChangeText(_UNITLIST_TEXT_PAGEMAX, UISelect_pageMax[animeIndex].ToString());
        if (UISelect_pageMax[animeIndex] <= 1) {
            unitListCTRL.SetActiveObjectParts(5, false);
        }
        else {
            unitListCTRL.SetActiveObjectParts(5, true);
        }
	}

    /// <summary>
    /// Opening re-sorts, redraws and then restores the cursor position last stored for menu 4.
    /// Closing only hides the object and leaves the row sprites in place, unlike CloseUnitListMenu.
    /// </summary>
    public void SetActiveUnitListMenu(bool flag, int sortflag)
    {
		if (flag) {
			unitListOBJ.SetActive(true);

			ChangeUnitListSort(sortflag);
            ChangeUnitListMenu(4);
            SetCursolSelect(UISelect_cursolPos[4], 4);
		}
		else {
			unitListOBJ.SetActive(false);
		}
    }

    public void SetUnitListMenu(List<UnitCTRL> unitctrl, int sortflag)
    {
        // unitList keeps the caller's list object; it is not copied. xx is the page count rounded
        // up: 12 units give 12/5 = 2 plus 1 for the remainder, so 3 pages. 10 units give exactly
        // 2, and 0 units give 0.
        unitList = unitctrl;
        int x = unitList.Count;
        int xx = x / 5;

        if((x % 5) != 0) {
            xx++;
        }

        // Menu 4 is registered with x entries and xx pages, five per page.
        InitCursolSelect(4, 1, x, 0, 0, 5, xx, 1, 5, 0, 1, 0, null, -1, 0);
        SetCursolSENumber(4, StSound.SE_CURSOL_M);

        unitListOBJ.SetActive(true);

		// Sorting has to run before ChangeUnitListMenu so the first page is drawn in sorted order.
		// The cursor then starts at position 0.
		ChangeUnitListSort(sortflag);
        ChangeUnitListMenu(4);
        SetCursolSelect(0, 4);
    }

    public void CloseUnitListMenu()
    {
        unitListCTRL.DeleteSpriteImageObject(-1);
        unitListOBJ.SetActive(false);
        CloseInfomationBar();
    }
#endregion
    
    /*
     * -----------------------------------------------------------------------------------------------
     * 戦闘終了時ウィンドウ
     */
    public void SetWinLoseWindow()
	{
		winLoseWindowOBJ.SetActive(true);

        // The win and lose texts come from two-dimensional arrays indexed by language and by the
        // scriptWinLose variant of the current scenario.
        int x = gameSystemWork.scenarioIndex;
		int xx = gameSystemWork.scriptWinLose;

		winLoseWindowCTRL.ChangeText(0, scenarioInfoData[x].win[StWork.selectLanguage, xx]);
		winLoseWindowCTRL.ChangeText(1, scenarioInfoData[x].lose[StWork.selectLanguage, xx]);
	}
    public void CloseWinLoseWindow()
	{
		winLoseWindowOBJ.SetActive(false);
    }

    /*
     * -----------------------------------------------------------------------------------------------
     * 作戦指令ウィンドウ
     */
    public void ChangeOverallCommand(int animeIndex)
    {
        int x = gameSystemWork.scenarioIndex;
        int xx = gameSystemWork.scriptWinLose;
        // Shows the same win/lose texts as SetWinLoseWindow, plus the current turn and the
        // scenario summary.
        overallCommandCTRL.ChangeText(0, scenarioInfoData[x].win[StWork.selectLanguage, xx]);
		overallCommandCTRL.ChangeText(1, scenarioInfoData[x].lose[StWork.selectLanguage, xx]);

        overallCommandCTRL.ChangeText(2, gameSystemWork.gameTurn.ToString());
        overallCommandCTRL.ChangeText(3, scenarioInfoData[x].scenarioSummarySub[StWork.selectLanguage]);

        // A story number from 1 to 30 is shown with word 26. Under language 1 the word goes before
        // the number; otherwise it follows, so story 5 reads as the number then the word. Any
        // number outside that range is replaced by word 27.
        if (scenarioInfoData[x].storyNumber >= 1 && scenarioInfoData[x].storyNumber <= 30) {
            if (StWork.selectLanguage == 1){
                overallCommandCTRL.ChangeText(4, StData.gameSystemWordData[26].worddata[StWork.selectLanguage] + scenarioInfoData[x].storyNumber.ToString());
            }
            else {
                overallCommandCTRL.ChangeText(4, scenarioInfoData[x].storyNumber.ToString() + StData.gameSystemWordData[26].worddata[StWork.selectLanguage]);
            }
  		}
  		else {
            overallCommandCTRL.ChangeText(4, StData.gameSystemWordData[27].worddata[StWork.selectLanguage]);
		}

  		if (StWork.selectLanguage == 1) {
  			// Under language 1 the scenario name gets a leading full-width space and wider
  			// character spacing.
  			overallCommandCTRL.ChangeText(5, "　<cspace=2em>" + scenarioInfoData[x].scenarioName[StWork.selectLanguage] + "</cspace>");
  		}
  		else {
  			overallCommandCTRL.ChangeText(5, scenarioInfoData[x].scenarioName[StWork.selectLanguage]);
 		}

	}
    public void SetOverallCommand(int cursol)
    {
        // Menu 3 holds five entries and starts at the passed cursor. Part 0 is shown and part 1
        // hidden before the content is filled, and the cursor is placed last.
        InitCursolSelect(3, 0, 5, cursol, 0, 5, 0, 1, 5, 0, 1, 0, null, -1, 0);
        SetCursolSENumber(3, StSound.SE_CURSOL_L);

		overallCommandOBJ.SetActive(true);
		overallCommandCTRL.SetActiveObjectParts(0, true);
		overallCommandCTRL.SetActiveObjectParts(1, false);
		ChangeOverallCommand(3);
		SetCursolSelect(cursol, 3);
	}
	public void CloseOverallCommand()
	{
		overallCommandOBJ.SetActive(false);
        CloseInfomationBar();
	}

#region SaveLoadMenu
	/// <summary>
	/// Redraws one page of save slots. The header array is L1_Headder when gameSelect is 1 and
	/// L2_Headder for any other value. g is the first slot on the page (page 3 gives slots 15 to
	/// 19), and r is the cursor row within the page.
	/// </summary>
	public void ChangeSaveLoadMenu(int animeIndex)
	{
		int i, ii, iii, g, r;

        GameCommon.GameBackupHeadder[] bh;

        if (gameSystemWork.gameSelect == 1)
        {
            bh = systemSaveData.L1_Headder;
        } 
        else
        {
            bh = systemSaveData.L2_Headder;
        }
		g = UISelect_page[animeIndex] * 5;
		r = UISelect_cursolPos[animeIndex];

		for (i = 0; i < 5; i++)
		{
			// A header flag of 0 marks an empty slot: the data part i is hidden and the
			// placeholder 5+i is shown. If the cursor is on that slot, the character parts 15 and
			// 16 are hidden as well.
			if (bh[g + i].flag == 0)
            {
				saveLoadMenuCTRL.SetActiveObjectParts(i, false);
				saveLoadMenuCTRL.SetActiveObjectParts(5 + i, true);
                if (r == i)
                {             //キャラ表示
                    saveLoadMenuCTRL.SetActiveObjectParts(15, false);
                    saveLoadMenuCTRL.SetActiveObjectParts(16, false);
                }
            }
			else   // 実際の、セーブファイルのデータ
            {
				saveLoadMenuCTRL.SetActiveObjectParts(i, true);
				saveLoadMenuCTRL.SetActiveObjectParts(5 + i, false);
				// The stored scenario number is converted by MakeScenarioInfoIndex before it
				// indexes scenarioInfoData.
				ii = MakeScenarioInfoIndex(bh[g + i].info_ScenarioNumber);
                if (scenarioInfoData[ii].storyNumber >= 1 && scenarioInfoData[ii].storyNumber <= 30)  // 話数が1から30に収まっていればいい
                {  
					saveLoadMenuCTRL.SetActiveObjectParts(30 + i, true);
					saveLoadMenuCTRL.SetActiveObjectParts(35 + i, true);

					if (StWork.selectLanguage == 1) {
                        saveLoadMenuCTRL.ChangeText(i * 5, "　　" + scenarioInfoData[ii].storyNumber.ToString());
                    }
                    else {
						saveLoadMenuCTRL.ChangeText(i * 5, scenarioInfoData[ii].storyNumber.ToString());
					}
				}
                else
                {
					saveLoadMenuCTRL.SetActiveObjectParts(30 + i, false);
					saveLoadMenuCTRL.SetActiveObjectParts(35 + i, false);

					if (StWork.selectLanguage == 1) {
						saveLoadMenuCTRL.ChangeText(i * 5, "　　" + StData.gameSystemWordData[27].worddata[StWork.selectLanguage]);
					}
					else {
						saveLoadMenuCTRL.ChangeText(i * 5, StData.gameSystemWordData[27].worddata[StWork.selectLanguage]);
				 	}
				}
				saveLoadMenuCTRL.ChangeText(1 + i * 5, scenarioInfoData[ii].scenarioName[StWork.selectLanguage]);   // セーブ一覧で使われる文章。
				saveLoadMenuCTRL.ChangeText(3+ i * 5, bh[g + i].info_Money.ToString());
				saveLoadMenuCTRL.ChangeText(2 + i * 5, bh[g + i].info_PlayerLevel.ToString());
				// info_Timer is split into hours and minutes. Hours are info_Timer / 3600, clamped
				// to 0 to 99; minutes are the remainder / 60, always two digits. 7384 gives
				// "2：03", and 400000 gives 111 hours clamped to "99：06".
				iii = bh[g + i].info_Timer / 3600;
				if (iii <= 0) { iii = 0; }
				if (iii >= 100) { iii = 99; }
				string sss = iii.ToString() + "：";
				iii = bh[g + i].info_Timer % 3600 / 60;  // 分が代入される
                sss += iii.ToString("D2");  // iiiは分のところだからな

				saveLoadMenuCTRL.ChangeText(4 + i * 5, sss);
				// Part 25+i is shown only when info_USEDLC is positive.
				if (bh[g + i].info_USEDLC <= 0) {
					saveLoadMenuCTRL.SetActiveObjectParts(25 + i, false);
				}
				else {
					saveLoadMenuCTRL.SetActiveObjectParts(25 + i, true);
				}

				// A RepeatPlay of 0 or less hides all three markers (20, 40, 45). With PAD1 equal
				// to 2, part 45 is shown and icon 4+i*2 takes group 6. With PAD1 equal to 3, part
				// 40 is shown with icon 3+i*2 from group 5. Both use RepeatPlay - 1, so a
				// RepeatPlay of 1 selects icon 0. Any other PAD1 shows part 20+i.
				if (bh[g + i].info_RepeatPlay <= 0) {
					saveLoadMenuCTRL.SetActiveObjectParts(40 + i, false);
					saveLoadMenuCTRL.SetActiveObjectParts(45 + i, false);
					saveLoadMenuCTRL.SetActiveObjectParts(20 + i, false);
				}
				else if (bh[g + i].info_PAD1 == 2 || bh[g + i].info_PAD1 == 3) {
					saveLoadMenuCTRL.SetActiveObjectParts(20 + i, false);
					if (bh[g + i].info_PAD1 == 2) {
						saveLoadMenuCTRL.SetActiveObjectParts(45 + i, true);
						saveLoadMenuCTRL.SetActiveObjectParts(40 + i, false);
						saveLoadMenuCTRL.ChangeIconImages(4 + (i * 2), 6, bh[g + i].info_RepeatPlay - 1);
					}
					else {
						saveLoadMenuCTRL.SetActiveObjectParts(45 + i, false);
						saveLoadMenuCTRL.SetActiveObjectParts(40 + i, true);
						saveLoadMenuCTRL.ChangeIconImages(3 + (i * 2), 5, bh[g + i].info_RepeatPlay - 1);
					}
				}
				else {
					saveLoadMenuCTRL.SetActiveObjectParts(45 + i, false);
					saveLoadMenuCTRL.SetActiveObjectParts(40 + i, false);
					saveLoadMenuCTRL.SetActiveObjectParts(20 + i, true);
				}
                // The character name and stand image are drawn only for the slot under the cursor,
                // taken from info_TOPLevelChara. Moving the cursor therefore needs this method to
                // run again for the portrait to follow.
                if (r == i)
                {               
					saveLoadMenuCTRL.SetActiveObjectParts(15, true);
					saveLoadMenuCTRL.SetActiveObjectParts(16, true);
					GameCommon.CharactorData charData = unitManager.GetCharactorData(bh[g + i].info_TOPLevelChara);
					saveLoadMenuCTRL.ChangeText(27, charData.name[StWork.selectLanguage]);
					saveLoadMenuCTRL.ChangeSpriteImageObject(0, Path_UIStand + charData.animeFileName, 0, string.Empty);
				}
			}
		}
		// Texts 25 and 26 show the one-based page and the page count.
		saveLoadMenuCTRL.ChangeText(25, (UISelect_page[animeIndex] + 1).ToString());
		saveLoadMenuCTRL.ChangeText(26, UISelect_pageMax[animeIndex].ToString());
	}

    public void SetSaveLoadMenu(int flag, GameCommon.SystemBackupData systemsavedata)
    {
		// The backup data is kept for ChangeSaveLoadMenu. Each pass pairs a header array with its
		// slot count (iii) and first backup id (iiii): L1_Continue has 1 slot at id 2, L2_Continue
		// 1 at id 6, L1_Headder 20 at ids 10 to 29, and L2_Headder 20 at ids 30 to 49.
		systemSaveData = systemsavedata;
		for (int i = 0; i < 4; i++)
        {
			int ii, iii, iiii;

            iii = iiii = 1;
            GameCommon.GameBackupHeadder[] outputHeadder = null;
			if (i == 0) {
				outputHeadder = systemSaveData.L1_Continue;
				iiii = 2;
                iii = 1;
            }
            if (i == 1) {
				outputHeadder = systemSaveData.L2_Continue;
				iiii = 6;
                iii = 1;
			}
            if (i == 2) {
				outputHeadder = systemSaveData.L1_Headder;
				iiii = 10;
                iii = 20;
			}
            if (i == 3) {
				outputHeadder = systemSaveData.L2_Headder;
				iiii = 30;
                iii = 20;
			}
			// A missing array is skipped instead of dereferenced.
			if (outputHeadder == null) { continue; }

			for (ii = 0; ii < iii; ii++) {
				if (outputHeadder[ii].flag == 0) { continue; }
                // A flagged header stays only when Check_GameBackupData returns 2 for its id; any
                // other result clears the flag, so the slot draws as empty. For example,
                // L2_Headder slot 5 is checked as id 35. This changes the passed headers in place.
                if (_sysCTRL.Check_GameBackupData(iiii + ii) == 2)
                {
                    continue;  
                }

				outputHeadder[ii].flag = 0;
			}
		}
		// Menu 33 is registered with 20 entries, five per page over four pages, matching the 20
		// headers per array.
		InitCursolSelect(33, 1, 20, 0, 0, 5, 4, 1, 5, 0, 1, 0, null, -1, 5);
        SetCursolSENumber(33, StSound.SE_CURSOL_M);

		saveLoadMenuOBJ.SetActive(true);
		saveLoadMenuCTRL.SetActiveObjectParts(10, true);
		saveLoadMenuCTRL.SetActiveObjectParts(14, true);     // 共通
        // With flag -1, only part 12 is shown and animation 1 is restarted through "Idle1" then
        // "Sel". With flag 2, only part 11 is shown, with animation 0. Any other flag shows all
        // three parts and sets no information bar.
        if (flag == -1)
        {  
			saveLoadMenuCTRL.SetActiveObjectParts(11, false);
			saveLoadMenuCTRL.SetActiveObjectParts(12, true);
			saveLoadMenuCTRL.SetActiveObjectParts(13, false);
			saveLoadMenuCTRL.ChangeAnimation(1, "Idle1");   //アニメーション変えてる
			saveLoadMenuCTRL.ChangeAnimation(1, "Sel");
            SetInfomationBar(_ITEMSHOP_PARTS_ARROW, 1);
		}
		else if (flag == 2) {
			saveLoadMenuCTRL.SetActiveObjectParts(11, true);
			saveLoadMenuCTRL.SetActiveObjectParts(12, false);
			saveLoadMenuCTRL.SetActiveObjectParts(13, false);
			saveLoadMenuCTRL.ChangeAnimation(0, "Idle1");
			saveLoadMenuCTRL.ChangeAnimation(0, "Sel");
			SetInfomationBar(1016, 0);
		}
		else {
			saveLoadMenuCTRL.SetActiveObjectParts(11, true);
			saveLoadMenuCTRL.SetActiveObjectParts(12, true);
			saveLoadMenuCTRL.SetActiveObjectParts(13, true);
		}
		// The slots are drawn before the cursor is placed at slot 0.
		ChangeSaveLoadMenu(33);
		SetCursolSelect(0, 33);
    }
    public void CloseSaveLoadMenu()              
    {                         
        // Only the slot-list parts are hidden and saveLoadMenuOBJ stays active.
        // CloseSaveLoadMenuEnter is the method that deactivates the whole object.
        saveLoadMenuCTRL.SetActiveObjectParts(10, false);
        saveLoadMenuCTRL.SetActiveObjectParts(14, false);
        saveLoadMenuCTRL.SetActiveObjectParts(15, false);
        saveLoadMenuCTRL.DeleteSpriteImageObject(-1);  //生成したオブジェクトSpriteを消す
    }

    public void SetSaveLoadMenuEnter()
    {
		// Menu 34 holds three entries. Parts 10 and 14 to 17 are hidden, and part 18 or 19 is
		// chosen by gameSelect, using the same 1-versus-other split as the header choice in
		// ChangeSaveLoadMenu.
		InitCursolSelect(34, 0, 3, 0, 0, 3, 1, 1, 3, 0, 1, 0, null, -1, 0);
        SetCursolSENumber(34, StSound.SE_CURSOL_L);

		saveLoadMenuOBJ.SetActive(true);
		saveLoadMenuCTRL.SetActiveObjectParts(11, true);
		saveLoadMenuCTRL.SetActiveObjectParts(12, true);
		saveLoadMenuCTRL.SetActiveObjectParts(13, true);
		saveLoadMenuCTRL.SetActiveObjectParts(10, false);
		saveLoadMenuCTRL.SetActiveObjectParts(14, false);
		saveLoadMenuCTRL.SetActiveObjectParts(15, false);
		saveLoadMenuCTRL.SetActiveObjectParts(16, false);
		saveLoadMenuCTRL.SetActiveObjectParts(17, false);
		if (gameSystemWork.gameSelect == 1) {
			saveLoadMenuCTRL.SetActiveObjectParts(18, true);
			saveLoadMenuCTRL.SetActiveObjectParts(19, false);
		}
		else {
			saveLoadMenuCTRL.SetActiveObjectParts(18, false);
			saveLoadMenuCTRL.SetActiveObjectParts(19, true);
		}
		SetCursolSelect(0, 34);
    }

    public void CloseSaveLoadMenuEnter()
    {
		saveLoadMenuOBJ.SetActive(false);
        CloseInfomationBar();
	}

#endregion

#region ExpMenu
	public void SetExpWindowEffect(int anime)
    {
        // Anime 0 hides parts 2 and 3. Anime 1 shows part 2 and plays "In", and anime 2 shows both
        // parts and plays "On". Any other value changes nothing.
        switch (anime)
		{
			case 0:
                expGetWindowCTRL.SetActiveObjectParts(2, false);
                expGetWindowCTRL.SetActiveObjectParts(3, false);
                break;
            case 1:
                expGetWindowCTRL.SetActiveObjectParts(2, true);
                expGetWindowCTRL.SetActiveObjectParts(3, false);
                expGetWindowCTRL.ChangeAnimation(0, "In");
                break;
            case 2:
                expGetWindowCTRL.SetActiveObjectParts(2, true);
                expGetWindowCTRL.SetActiveObjectParts(3, true);
                expGetWindowCTRL.ChangeAnimation(0, "On");
                break;
        }
    }
    public int CallExpWindowMeterAnime()
    {
        // Passes through whatever value the meter animation reports.
        int x = expGetWindowCTRL.CallMeterAnime();
        return x;
    }
    public void SetExpWindow(UnitCTRL unitctrl, int flag, int data, int data2, int money, int cp)
	{
		int i, ii, iii;

		expGetWindowOBJ.SetActive(true);
		// A flag of 0 shows the experience panel; any other flag shows the stat change panel.
		if (flag == 0)  
        {
			expGetWindowCTRL.SetActiveObjectParts(0, true);
			expGetWindowCTRL.SetActiveObjectParts(1, false);

			// Experience is taken relative to the current level: i = exp - GetLevelUpExp(0), and
			// ii is the span up to GetLevelUpExp(1). For exp 250 with thresholds 200 and 350, i =
			// 50 and ii = 150.
			iii = unitctrl.GetLevel();
			i = unitctrl.GetExp();
			int dd = unitctrl.GetLevelUpExp(0);
			i = i - dd;
			ii = unitctrl.GetLevelUpExp(1) - dd;

			expGetWindowCTRL.ChangeText(0, unitctrl.GetCharactorName());
			expGetWindowCTRL.ChangeText(1, iii.ToString());
			expGetWindowCTRL.ChangeText(2, data.ToString());
			// Negative values are shown as 0, but the unclamped i still feeds the meter. Texts 3
			// and 4 both receive the same value.
			int x = i;
            if (x <= -1) x = 0;
			expGetWindowCTRL.ChangeText(3, x.ToString());
			x = i;
            if (x <= -1) x = 0;
            expGetWindowCTRL.ChangeText(4, x.ToString());
			x = ii;
            if (x <= -1) x = 0;
			expGetWindowCTRL.ChangeText(5, x.ToString());
            expGetWindowCTRL.ChangeText(6, money.ToString());
            expGetWindowCTRL.ChangeText(7, cp.ToString());
			// ss is the meter target, capped at the level span. With i = 50, data2 = 120 and ii =
			// 150, ss = 170 is capped to 150, and the meter runs from 50 to 150 out of 150.
			int ss = i + data2;

			if (ss > ii) { ss = ii; }
			Debug.Log("[ ★★★ SetExpWindow : data=" + data + " / data2=" + data2 + " / i=" + i + " / ii=" + ii + " / dd=" + dd + " / ss=" + ss);
			expGetWindowCTRL.SetMeterAnime(0, 0, i, ss, ii, 60, 4, 1);
			expGetWindowCTRL.ChangeSpriteImageObject(0, Path_CharaBustUp + unitctrl.GetCharactorAnimeFileName(), 0, string.Empty);
		}
        else 
        {
			expGetWindowCTRL.SetActiveObjectParts(0, false);
			expGetWindowCTRL.SetActiveObjectParts(1, true);
			expGetWindowCTRL.ChangeText(8, unitctrl.GetCharactorName());
			expGetWindowCTRL.ChangeText(9, unitctrl.GetLevel().ToString());
			expGetWindowCTRL.ChangeSpriteImageObject(2, Path_UIStand + unitctrl.GetCharactorAnimeFileName(), 0, string.Empty);
			// The eight stats are read in a fixed order, and each ii also picks text slots 10+ii*2
			// and 11+ii*2 and parts 4+ii and 12+ii.
			for (ii = 0; ii < 8; ii++)
			{
                i = 0;
				switch (ii) {
					case 0:
                        i = unitctrl.GetP_Attack(1);
                        break;
					case 1:
                        i = unitctrl.GetP_Defense(1);
                        break;
					case 2:
                        i = unitctrl.GetM_Attack(1);
                        break;
					case 3:
                        i = unitctrl.GetM_Defense(1);
                        break;
					case 4:
                        i = unitctrl.GetHP_MAXDisplay(1);
                        break;
					case 5:
                        i = unitctrl.GetMP_MAX(1);
                        break;
					case 6:
                        i = unitctrl.GetDexterity(1);
                        break;
					case 7:
                        i = unitctrl.GetAgility(1);
                        break;
				}
				// x is the stat change between the current level data and the level data -data
				// steps back. The old value is shown as i - x, so attack 42 with x = 3 shows 39.
				int x = unitctrl.GetLevelData(ii, 0) - unitctrl.GetLevelData(ii, -data);
				expGetWindowCTRL.ChangeText(11 + (ii * 2), (i - x).ToString());
				if (x != 0) {
					expGetWindowCTRL.SetActiveObjectParts(4 + ii, true);
					expGetWindowCTRL.SetActiveObjectParts(12 + ii, true);
                    string sss;
                    // A positive change uses word 28 and a negative one word 29. The text is the
                    // word, the new value and word 32. A zero change hides both marker parts.
                    if (0 < x)
                    {
						sss = StData.gameSystemWordData[28].worddata[StWork.selectLanguage];
					}
					else {
						sss = StData.gameSystemWordData[29].worddata[StWork.selectLanguage];
					}
					sss = sss + i.ToString() + StData.gameSystemWordData[32].worddata[StWork.selectLanguage];
					expGetWindowCTRL.ChangeText(10 + (ii * 2), sss);
				}
				else {
					expGetWindowCTRL.SetActiveObjectParts(4 + ii, false);
					expGetWindowCTRL.SetActiveObjectParts(12 + ii, false);
				}
			}
		}
	}
    public void CloseExpWindow()
    {
        expGetWindowOBJ.SetActive(false);
        // The object is hidden and the sprites made for the portraits are deleted.
        expGetWindowCTRL.DeleteSpriteImageObject(-1);
    }

#endregion

#region itemshop
	public void SetItemShopEnter(GameCommon.ItemShopData itemshopdata, List<UnitCTRL> unitctrl)
	{
		// The unit list and shop data are stored in shared fields for later shop steps. Menu 31
		// starts with three entries, the current money is shown in text 80, and the arrow part is
		// hidden.
		unitList = unitctrl;
		itemShopData = itemshopdata;

        InitCursolSelect(31, 0, 3, 0, 0, 3, 1, 1, 3, 0, 1, 0, null, -1, 12);
		SetCursolSENumber(31, StSound.SE_CURSOL_M);

		itemShopOBJ.SetActive(true);
		itemShopCTRL.ChangeText(80, gameSystemWork.money.ToString());
		itemShopCTRL.SetActiveObjectParts(46, true);
		itemShopCTRL.SetActiveObjectParts(47, false);
		itemShopCTRL.SetActiveObjectParts(48, false);
		itemShopCTRL.SetActiveObjectParts(49, false);
		itemShopCTRL.SetActiveObjectParts(50, true);
		itemShopCTRL.SetActiveObjectParts(51, false);
		itemShopCTRL.SetActiveObjectParts(_ITEMSHOP_PARTS_ARROW, false);
		SetCursolSelect(0, 31);
	}
	public void CloseItemShopEnter()
	{
		itemShopOBJ.SetActive(false);
        CloseInfomationBar();
	}

    /// <summary>
    /// Finds which of the item's fourteen stats is largest and returns its position in the fixed
    /// order, HP = 0 through commandMDF = 13.
    /// </summary>
    public int GetItemShopInfoIndex(int animeIndex)
    {
        GameCommon.ItemData itemdata;
		List<int> itemList = UISelect_ListData[animeIndex];
		int ii, iii;

		// The list index is the page * 10 plus the cursor, so page 1 with cursor 3 picks entry 13.
		int i = UISelect_page[animeIndex] * 10 + UISelect_cursolPos[animeIndex];
        itemdata = unitManager.GetItemData(itemList[i]);

        // Only values above the running maximum win, so ties keep the earlier stat. With HP 0,
        // unitAT 5 and agility 5, the result is 2. When no stat is positive, the result is 0, the
        // same as HP.
        ii = iii = 0;

        if (ii < itemdata.HP) {
			ii = itemdata.HP;
			iii = 0;
		}
		if (ii < itemdata.MP) {
			ii = itemdata.MP;
			iii = 1;
		}
		if (ii < itemdata.unitAT) {
			ii = itemdata.unitAT;
			iii = 2;
		}
		if (ii < itemdata.unitDF) {
			ii = itemdata.unitDF;
			iii = 3;
		}
		if (ii < itemdata.agility) {
			ii = itemdata.agility;
			iii = 4;
		}
		if (ii < itemdata.dexterity) {
			ii = itemdata.dexterity;
			iii = 5;
		}
		if (ii < itemdata.unitMAT) {
			ii = itemdata.unitMAT;
			iii = 6;
		}
		if (ii < itemdata.unitMDF) {
			ii = itemdata.unitMDF;
			iii = 7;
		}
		if (ii < itemdata.move) {
			ii = itemdata.move;
			iii = 8;
		}
		if (ii < itemdata.commandRange) {
			ii = itemdata.commandRange;
			iii = 9;
		}
		if (ii < itemdata.commandAT) {
			ii = itemdata.commandAT;
			iii = 10;
		}
		if (ii < itemdata.commandDF) {
			ii = itemdata.commandDF;
			iii = 11;
		}
		if (ii < itemdata.commandMAT) {
			ii = itemdata.commandMAT;
			iii = 12;
		}
		if (ii < itemdata.commandMDF) {
			ii = itemdata.commandMDF;
			iii = 13;
		}
        return iii;
	}
#endregion
}
