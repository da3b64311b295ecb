/*
 * Manages per-window cursor state for the menus and the UI reactions to it. InitCursolWork must
 * run first: it allocates parallel arrays indexed by window number. InitCursolSelect then
 * configures one slot, and CursolMove reads pad input, moves the cursor or page by that slot's
 * mode, plays the cursor sound, calls the window's refresh method and switches part animations.
 * GetCursolWork and SetCursolWork read and write the same slots. The rest tears down menu object
 * groups, fills the information bar from message data, drives the in-game manual and pre-battle
 * window, and positions and clamps the scenario tree.
 */
using System.Collections.Generic;
using UnityEngine;
using System;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.Rendering;
using TMPro;

public partial class WindowManager : MonoBehaviour { public void DestroyMenu(int mode)
	{
		// Each mode destroys a group of menu objects, each only if non-null, then nulls the fields
		// so later checks see them as gone; mode 20 and unlisted modes do nothing.
		switch (mode)
		{
		case 0:
			if (debugBootSelectorOBJ != null)
			{
				UnityEngine.Object.Destroy(debugBootSelectorOBJ);
			}
			debugBootSelectorOBJ = null;
			break;
		case 10:
			if (languageSelectOBJ != null)
			{
				UnityEngine.Object.Destroy(languageSelectOBJ);
			}
			if (makerLogoOBJ != null)
			{
				UnityEngine.Object.Destroy(makerLogoOBJ);
			}
			if (makerLogoOBJ_EN != null)
			{
				UnityEngine.Object.Destroy(makerLogoOBJ_EN);
			}
			if (makerLogoOBJ_CH != null)
			{
				UnityEngine.Object.Destroy(makerLogoOBJ_CH);
			}
			if (makerLogoOBJ_KR != null)
			{
				UnityEngine.Object.Destroy(makerLogoOBJ_KR);
			}
			if (titleMenuOBJ != null)
			{
				UnityEngine.Object.Destroy(titleMenuOBJ);
			}
			if (titleMenuOBJ_EN != null)
			{
				UnityEngine.Object.Destroy(titleMenuOBJ_EN);
			}
			if (titleMenuOBJ_CH != null)
			{
				UnityEngine.Object.Destroy(titleMenuOBJ_CH);
			}
			if (titleMenuOBJ_KR != null)
			{
				UnityEngine.Object.Destroy(titleMenuOBJ_KR);
			}
			if (titleMenuUOBJ != null)
			{
				UnityEngine.Object.Destroy(titleMenuUOBJ);
			}
			if (titleMenuUOBJ_EN != null)
			{
				UnityEngine.Object.Destroy(titleMenuUOBJ_EN);
			}
			if (titleMenuUOBJ_CH != null)
			{
				UnityEngine.Object.Destroy(titleMenuUOBJ_CH);
			}
			if (titleMenuUOBJ_KR != null)
			{
				UnityEngine.Object.Destroy(titleMenuUOBJ_KR);
			}
			if (titleSelectorOBJ != null)
			{
				UnityEngine.Object.Destroy(titleSelectorOBJ);
			}
			if (titleSelectorUOBJ != null)
			{
				UnityEngine.Object.Destroy(titleSelectorUOBJ);
			}
			if (titleQuestionOBJ != null)
			{
				UnityEngine.Object.Destroy(titleQuestionOBJ);
			}
			// Fields are cleared only after every Destroy call has been issued, so the whole group
			// ends up null together.
			languageSelectOBJ = null;
			makerLogoOBJ = null;
			makerLogoOBJ_EN = null;
			makerLogoOBJ_CH = null;
			makerLogoOBJ_KR = null;
			titleMenuOBJ = null;
			titleMenuOBJ_EN = null;
			titleMenuOBJ_CH = null;
			titleMenuOBJ_KR = null;
			titleMenuUOBJ = null;
			titleMenuUOBJ_EN = null;
			titleMenuUOBJ_CH = null;
			titleMenuUOBJ_KR = null;
			titleSelectorOBJ = null;
			titleSelectorUOBJ = null;
			titleQuestionOBJ = null;
			break;
		case 20:
			break;
		case 30:
			if (unitCommandOBJ != null)
			{
				UnityEngine.Object.Destroy(unitCommandOBJ);
			}
			unitCommandOBJ = null;
			// The controller field is cleared alongside the object, so both are null afterwards.
			unitCommandCTRL = null;
			break;
		case 40:
			if (epilogueMessageOBJ != null)
			{
				UnityEngine.Object.Destroy(epilogueMessageOBJ);
			}
			if (staffRollOBJ != null)
			{
				UnityEngine.Object.Destroy(staffRollOBJ);
			}
			epilogueMessageOBJ = null;
			staffRollOBJ = null;
			break;
		}
	}
	public void InitCursolWork(int count)
	{
		// Every array gets exactly count slots, so every window index passed to later methods must
		// be below count; calling this again discards all cursor state.
		windowUIList = new AnimationPartsCTRL[count];
		UISelect_page = new int[count];
		UISelect_pageMax = new int[count];
		UISelect_cursolPos = new int[count];
		UISelect_cursolOffset = new int[count];
		UISelect_pageSize = new int[count];
		UISelect_Mode = new int[count];
		UISelect_CountX = new int[count];
		UISelect_CountY = new int[count];
		UISelect_MoveX = new int[count];
		UISelect_MoveY = new int[count];
		UISelect_Total = new int[count];
		UISelect_ButtonFlag = new int[count];
		UISelect_ListData = new List<int>[count];
		UISelect_UnitIndex = new int[count];
		UISelect_CursolSE = new int[count];
		// New int arrays already start at zero in C#; what this loop adds is an empty list in
		// every list-data slot.
		for (int i = 0; i < count; i++)
		{
			UISelect_page[i] = 0;
			UISelect_pageMax[i] = 0;
			UISelect_cursolPos[i] = 0;
			UISelect_cursolOffset[i] = 0;
			UISelect_pageSize[i] = 0;
			UISelect_Mode[i] = 0;
			UISelect_CountX[i] = 0;
			UISelect_CountY[i] = 0;
			UISelect_MoveX[i] = 0;
			UISelect_MoveY[i] = 0;
			UISelect_Total[i] = 0;
			UISelect_ButtonFlag[i] = 0;
			UISelect_ListData[i] = new List<int>();
			UISelect_UnitIndex[i] = 0;
			UISelect_CursolSE[i] = 0;
		}
	}
	public void SetWindowCursolPos(int index, int nowcursol, int nowpage)
	{
		// Only the position is changed; mode, sizes, flags and sound keep their configured values.
		UISelect_page[index] = nowpage;
		UISelect_cursolPos[index] = nowcursol;
	}
	/// <summary>
	/// Configures one window slot. mode picks the movement rule in CursolMove; a totalcount of -1
	/// turns off the item-count bounds in modes 0 and 1. xcount is the row width, xmove and ymove
	/// are step sizes, and a positive buttonflag is a bitmask of enabled parts. GetCursolWork flag
	/// 3 needs listdata to be non-null.
	/// </summary>
	public void InitCursolSelect(int index, int mode, int totalcount, int nowcursol, int nowpage, int pagesize, int pagemax, int xcount, int ycount, int xmove, int ymove, int buttonflag, List<int> listdata = null, int unitindex = -1, int cursoloffset = 0)
	{
		UISelect_page[index] = nowpage;
		UISelect_pageMax[index] = pagemax;
		UISelect_pageSize[index] = pagesize;
		UISelect_cursolPos[index] = nowcursol;
		UISelect_cursolOffset[index] = cursoloffset;
		UISelect_Mode[index] = mode;
		UISelect_CountX[index] = xcount;
		UISelect_CountY[index] = ycount;
		UISelect_MoveX[index] = xmove;
		UISelect_MoveY[index] = ymove;
		UISelect_Total[index] = totalcount;
		UISelect_ButtonFlag[index] = buttonflag;
		UISelect_ListData[index] = listdata;
		UISelect_UnitIndex[index] = unitindex;
		// Resets the sound number, so SetCursolSENumber has to be called after this method, as
		// SetDebugBootSelector and SetInGameManual do.
		UISelect_CursolSE[index] = 0;
	}
	public void SetCursolSENumber(int index, int senumber)
	{
		UISelect_CursolSE[index] = senumber;
	}
	public int GetCursolWork(int index, int flag)
	{
		// Also serves as the result for unknown flags, which therefore return 0.
		int buttonIndex = 0;
		switch (flag)
		{
		case 0:
			return UISelect_page[index];
		case 1:
			return UISelect_cursolPos[index];
		case 2:
		{
			// With no button mask, the cursor position already is the button index.
			if (UISelect_ButtonFlag[index] <= 0)
			{
				return UISelect_cursolPos[index];
			}
			// Maps a cursor position, counted over set bits only, to a bit position. Example: mask
			// 11 (bits 0, 1 and 3) with cursor 2 passes bits 0 and 1 (count reaches 2), skips
			// unset bit 2, and breaks at bit 3, returning 3. A cursor beyond the set bits returns
			// 16.
			buttonIndex = 0;
			int count = 0;
			for (int bit = 0; bit < 16; bit++)
			{
				if ((UISelect_ButtonFlag[index] >> bit & 1) != 0)
				{
					if (count == UISelect_cursolPos[index])
					{
						break;
					}
					count++;
				}
				buttonIndex++;
			}
			return buttonIndex;
		}
		case 3:
		{
			// The list is indexed across pages: page 2, page size 8 and cursor 3 read entry 19.
			int listIndex = UISelect_page[index] * UISelect_pageSize[index];
			listIndex += UISelect_cursolPos[index];
			return UISelect_ListData[index][listIndex];
		}
		default:
			return buttonIndex;
		}
	}
	public void SetCursolWork(int index, int flag, int data)
	{
		// Flags 1 and 2 both store a raw position; flag 2 does not convert a button index back
		// into a position. Other flags are ignored.
		switch (flag)
		{
		case 0:
			UISelect_page[index] = data;
			break;
		case 1:
		case 2:
			UISelect_cursolPos[index] = data;
			break;
		}
	}
	/// <summary>
	/// Returns 0 when nothing moved, 1 for a cursor change, 2 for a page change and 3 for both.
	/// </summary>
	public int CursolMove(int index, int animeIndex, int pad)
	{
		int stick = 0;
		int buttonL = 0;
		int buttonR = 0;
		int direction = 0;
		int changed = 0;
		int prevCursol = UISelect_cursolPos[index];
		int prevPage = UISelect_page[index];
        // Modes 16 and above react only to horizontal input: L/R buttons 4 and 5 or stick bits 4
        // and 8. Because later checks overwrite earlier ones, the last matching input wins.
        if (UISelect_Mode[index] >= 16)
        {
            buttonL = StInput.Get_ButtonRepeat(pad, 4);
            buttonR = StInput.Get_ButtonRepeat(pad, 5);
            if (buttonL != 0) { direction = 3; }
            if (buttonR != 0) { direction = 4; }
            stick = StInput.Get_DigitalStickRepeat(pad);
            if ((stick & 4) != 0) { direction = 3; }
            if ((stick & 8) != 0) { direction = 4; }
        }
        else
        {
            // Stick bits 1 and 2 give directions 1 and 2, the vertical pair (1 steps back, 2 steps
            // forward); bits 4 and 8 give the horizontal pair 3 and 4.
            stick = StInput.Get_DigitalStickRepeat(pad);
            if ((stick & 1) != 0) { direction = 1; }
            if ((stick & 2) != 0) { direction = 2; }
            if ((stick & 4) != 0) { direction = 3; }
            if ((stick & 8) != 0) { direction = 4; }
        }
        if (direction != 0)
        {
            int total = UISelect_Total[index];
            switch (UISelect_Mode[index])
            {
                case 0:
                case 7:
                case 8:
                case 16:
                    // Grid modes: vertical steps wrap within the page, and they need at least two
                    // items.
                    if (UISelect_MoveY[index] > 0)
                    {
                        if (direction == 1 && UISelect_Total[index] >= 2)
                        {
                            UISelect_cursolPos[index] -= UISelect_MoveY[index];
                            // Example: page size 6, step 1, cursor 0 moving up becomes -1 and
                            // wraps to 5.
                            if (UISelect_cursolPos[index] <= -1) { UISelect_cursolPos[index] += UISelect_pageSize[index]; }
                        }
                        if (direction == 2 && UISelect_Total[index] >= 2)
                        {
                            UISelect_cursolPos[index] += UISelect_MoveY[index];
                            if (UISelect_cursolPos[index] >= UISelect_pageSize[index]) { UISelect_cursolPos[index] -= UISelect_pageSize[index]; }
                        }
                        // Landing past the last item undoes the step. With total 5 and page size
                        // 6, the wrap from 0 lands on 5 and is pulled back to 4.
                        if (total != -1) { if (UISelect_cursolPos[index] >= total) { UISelect_cursolPos[index] -= UISelect_MoveY[index]; } }
                    }
                    if (UISelect_MoveX[index] > 0)
                    {
                        // The row is taken from the position before the move, so horizontal steps
                        // wrap within that row. Example: row width 3, cursor 3 moving left reaches
                        // 2 in row 0 and wraps to 5; from 5, moving right reaches 6 and wraps to
                        // 3.
                        int row = prevCursol / UISelect_CountX[index];
                        if (direction == 3)
                        {
                            UISelect_cursolPos[index] -= UISelect_MoveX[index];
                            // The negative check is needed because C# division truncates, so -1 /
                            // 3 gives row 0 and the row test alone would not catch a move left
                            // from position 0.
                            if (UISelect_cursolPos[index] <= -1 || row != UISelect_cursolPos[index] / UISelect_CountX[index]) { UISelect_cursolPos[index] += UISelect_CountX[index]; }
                        }
                        if (direction == 4)
                        {
                            UISelect_cursolPos[index] += UISelect_MoveX[index];
                            if (row != UISelect_cursolPos[index] / UISelect_CountX[index]) { UISelect_cursolPos[index] -= UISelect_CountX[index]; }
                        }
                        if (total != -1)
                        {
                            // Backward moves past the end clamp to the last item. Forward moves
                            // subtract the last row's remainder: with total 7 and width 3, right
                            // from 6 reaches 7 and drops by 7 % 3 = 1 back to 6.
                            if (direction == 1 || direction == 3) { if (UISelect_cursolPos[index] >= total) { UISelect_cursolPos[index] = total - 1; } }
                            if (direction == 2 || direction == 4)
                            {
                                if (UISelect_cursolPos[index] >= total)
                                {
                                    int remainder = total % UISelect_CountX[index];
                                    UISelect_cursolPos[index] -= remainder;
                                }
                            }
                        }
                    }
                    // Modes 7 and 8 move like a grid but also pass the direction on to change a
                    // config or language setting, then redraw that window.
                    if (UISelect_Mode[index] == 7)
                    {
                        ChangeConfig(58, direction);
                        ChangeConfigWindow(58);
                    }
                    if (UISelect_Mode[index] == 8)
                    {
                        ChangeLanguageConfig(50, direction);
                        ChangeLanguageConfigWindow(50);
                    }
                    break;
                // Paged list: vertical steps wrap inside the page, and horizontal steps turn pages
                // with wraparound, which needs at least two pages.
                case 1:
                    if (direction == 1 && UISelect_Total[index] >= 2)
                    {
                        UISelect_cursolPos[index] -= UISelect_MoveY[index];
                        if (UISelect_cursolPos[index] <= -1) { UISelect_cursolPos[index] = UISelect_pageSize[index] - 1; }
                    }
                    if (direction == 2 && UISelect_Total[index] >= 2)
                    {
                        UISelect_cursolPos[index] += UISelect_MoveY[index];
                        // Moving down wraps to 0 at the page end or past the last item. With total
                        // 10, page size 4 and page 2, cursor 1 moves to 2; 2*4+2 = 10 reaches the
                        // total, so the cursor becomes 0.
                        if (UISelect_cursolPos[index] >= UISelect_pageSize[index] || UISelect_page[index] * UISelect_pageSize[index] + UISelect_cursolPos[index] >= UISelect_Total[index]) { UISelect_cursolPos[index] = 0; }
                    }
                    if (direction == 3 && UISelect_pageMax[index] >= 2)
                    {
                        UISelect_page[index]--;
                        if (UISelect_page[index] <= -1) { UISelect_page[index] = UISelect_pageMax[index] - 1; }
                    }
                    if (direction == 4 && UISelect_pageMax[index] >= 2)
                    {
                        UISelect_page[index]++;
                        if (UISelect_page[index] >= UISelect_pageMax[index]) { UISelect_page[index] = 0; }
                    }
                    // On a partly filled last page the cursor is clamped. With total 10 and size
                    // 4, two items remain: cursor 3 becomes 1 after a backward move and 0 after a
                    // forward one. A full last page skips this step.
                    if (total != -1 && UISelect_page[index] == UISelect_pageMax[index] - 1)
                    {
                        int lastPageCount = total % UISelect_pageSize[index];
                        if (lastPageCount != 0)
                        {
                            if (direction == 1 || direction == 3) { if (UISelect_cursolPos[index] >= lastPageCount) { UISelect_cursolPos[index] = lastPageCount - 1; } }
                            if (direction == 2 || direction == 4) { if (UISelect_cursolPos[index] >= lastPageCount) { UISelect_cursolPos[index] = 0; } }
                        }
                    }
                    break;
                // Mode 2 never moves the cursor, so any direction leaves changed at 0.
                case 2:
                    break;
                case 3:
                    // Mode 3 wraps across the whole page instead of per row. Window 35 clamps at
                    // both ends instead of wrapping.
                    if (UISelect_MoveY[index] > 0)
                    {
                        if (direction == 1)
                        {
                            UISelect_cursolPos[index] -= UISelect_MoveY[index];
                            if (index == 35) { if (UISelect_cursolPos[index] <= -1) { UISelect_cursolPos[index] = 0; } }
                            else { if (UISelect_cursolPos[index] <= -1) { UISelect_cursolPos[index] = UISelect_pageSize[index] - 1; } }
                        }
                        if (direction == 2)
                        {
                            UISelect_cursolPos[index] += UISelect_MoveY[index];
                            if (index == 35)
                            {
                                if (UISelect_cursolPos[index] >= UISelect_pageSize[index]) { UISelect_cursolPos[index] = UISelect_pageSize[index] - 1; }
                            }
                            else { if (UISelect_cursolPos[index] >= UISelect_pageSize[index]) { UISelect_cursolPos[index] = 0; } }
                        }
                    }
                    if (UISelect_MoveX[index] > 0)
                    {
                        if (direction == 3)
                        {
                            UISelect_cursolPos[index] -= UISelect_MoveX[index];
                            if (index == 35) { if (UISelect_cursolPos[index] <= -1) { UISelect_cursolPos[index] = 0; } }
                            else { if (UISelect_cursolPos[index] <= -1) { UISelect_cursolPos[index] += UISelect_pageSize[index]; } }
                        }
                        if (direction == 4)
                        {
                            UISelect_cursolPos[index] += UISelect_MoveX[index];
                            if (index == 35)
                            {
                                if (UISelect_cursolPos[index] >= UISelect_pageSize[index]) { UISelect_cursolPos[index] = UISelect_pageSize[index] - 1; }
                            }
                            else { if (UISelect_cursolPos[index] >= UISelect_pageSize[index]) { UISelect_cursolPos[index] -= UISelect_pageSize[index]; } }
                        }
                    }
                    break;
                // Modes 4 to 6 hand the direction to their own cursor methods; a cursor or page
                // change is detected below only if those methods alter this slot.
                case 4:
                    ChangeClassTreeCursol(animeIndex, direction);
                    break;
                case 5:
                    ChangeUnitFormationCursol(animeIndex, direction);
                    break;
                case 6:
                    ChangeBackLogCursol(animeIndex, direction);
                    break;
            }
        }
        // The page check adds 2, so a simultaneous cursor and page change returns 3.
        if (prevCursol != UISelect_cursolPos[index]) { changed++; }
        if (prevPage != UISelect_page[index]) { changed += 2; }
        if (changed != 0)
        {
            // Plays the sound number stored by SetCursolSENumber; it is 0 unless set after
            // InitCursolSelect.
            soundCTRL.Audio_PlaySE(UISelect_CursolSE[index]);
            // Refresh hooks are keyed by window index, not mode. Windows 47 and 48 pass the raw
            // cursor position to their setters.
            if (index == 28) { ChangeMagicSelectMenu(28); }
            if (index == 21) { ChangeScenarioSelect(21); }
            if (index == 46)
            {
                ChangeCommanderInfo(46, 0);
                ChangeCommanderSelect(46);
            }
            if (index == 24) { ChangeClassTreeSelect(24); }
            if (index == 29) { ChangeItemList(29, 1); }
            if (index == 47) { SetItemList(UISelect_cursolPos[47], 0); }
            if (index == 30) { ChangeItemShop(30, -1); }
            if (index == 33) { ChangeSaveLoadMenu(33); }
            if (index == 4) { ChangeUnitListMenu(4); }
            if (index == 26) { ChangeSkillList(26, 1); }
            if (index == 48) { SetSkillList(UISelect_cursolPos[48], 0); }
            if (index == 8) { ChangeStandbyMercenaryList(8); }
            if (index == 9) { ChangeStandbyMercenaryBuy(9); }
            if (index == 17) { ChangeBackLog(17); }
            if (index == 58) { ChangeConfigWindow(58); }
            if (index == 49) { ChangeInGameManual(49); }
            if (index == 50) { ChangeLanguageConfigWindow(50); }
            if (animeIndex >= 0)
            {
                // The information bar is looked up by animeIndex, before the classic-mode remap
                // below, and is skipped for window 35.
                if (index != 35) { SetInfomationBar(animeIndex, UISelect_cursolPos[index]); }
                
                // In classic mode settings 1 and 3, three part indices are redirected to alternate
                // parts; the cursor state stays under index.
                if (animeIndex == 53 || animeIndex == _ITEMSHOP_PARTS_ARROW || animeIndex == 55){ if (StWork.systemSaveData.config_ClassicMode == 1 || StWork.systemSaveData.config_ClassicMode == 3)
                {
                    if (animeIndex == 53) { animeIndex = _CLASSTREE_PARTS_GAIN; }
                    if (animeIndex == _ITEMSHOP_PARTS_ARROW) { animeIndex = 66; }
                    if (animeIndex == 55) { animeIndex = 67; }
                }}
                
                
                // These modes redraw every slot: the selected part plays Idle1 then Sel, all
                // others Idle0. Modes 3, 4 and 16 go to the else branch instead.
                if ((UISelect_Mode[index] >= 0 && UISelect_Mode[index] <= 2) || UISelect_Mode[index] == 5 || UISelect_Mode[index] == 6 || UISelect_Mode[index] == 7 || UISelect_Mode[index] == 8)
                {
                    if (UISelect_ButtonFlag[index] <= 0)
                    {
                        // Parts are addressed as cursolOffset plus position, so one parts object
                        // can hold several lists.
                        for (int k = 0; k < UISelect_pageSize[index]; k++)
                        {
                            if (k == UISelect_cursolPos[index])
                            {
                                windowUIList[animeIndex].ChangeAnimation(UISelect_cursolOffset[index] + k, "Idle1");
                                windowUIList[animeIndex].ChangeAnimation(UISelect_cursolOffset[index] + k, "Sel");
                            }
                            else { windowUIList[animeIndex].ChangeAnimation(UISelect_cursolOffset[index] + k, "Idle0"); }
                        }
                    }
                    else
                    {
                        // With a button mask, each bit position is the part number and the count
                        // of set bits is the cursor position, the same mapping GetCursolWork flag
                        // 2 uses.
                        int count = 0;
                        for (int l = 0; l < 16; l++)
                        {
                            if ((UISelect_ButtonFlag[index] >> l & 1) != 0)
                            {
                                if (count == UISelect_cursolPos[index])
                                {
                                    windowUIList[animeIndex].ChangeAnimation(UISelect_cursolOffset[index] + l, "Idle1");
                                    windowUIList[animeIndex].ChangeAnimation(UISelect_cursolOffset[index] + l, "Sel");
                                }
                                else { windowUIList[animeIndex].ChangeAnimation(UISelect_cursolOffset[index] + l, "Idle0"); }
                                count++;
                            }
                        }
                    }
                }
                else
                {
                    // Mode 3 windows other than 49 and 35 highlight one of two parts: the part at
                    // the offset for backward directions, and the next part for forward ones.
                    if (UISelect_Mode[index] == 3 && index != 49 && index != 35)
                    {
                        if (direction == 1 || direction == 3)
                        {
                            windowUIList[animeIndex].ChangeAnimation(UISelect_cursolOffset[index], "Idle1");
                            windowUIList[animeIndex].ChangeAnimation(UISelect_cursolOffset[index], "Sel");
                            windowUIList[animeIndex].ChangeAnimation(UISelect_cursolOffset[index] + 1, "Idle0");
                        }
                        if (direction == 2 || direction == 4)
                        {
                            windowUIList[animeIndex].ChangeAnimation(UISelect_cursolOffset[index], "Idle0");
                            windowUIList[animeIndex].ChangeAnimation(UISelect_cursolOffset[index] + 1, "Idle1");
                            windowUIList[animeIndex].ChangeAnimation(UISelect_cursolOffset[index] + 1, "Sel");
                        }
                    }
                }
            }
        }
        return changed;
    }
    /// <summary>
    /// Places the cursor directly and redraws pageSize parts. windowIndex keeps the original number
    /// for state and the information bar, while animeIndex may be remapped for the parts. The
    /// button mask is ignored here.
    /// </summary>
    public void SetCursolSelect(int select, int animeIndex)
    {
        int windowIndex = animeIndex;
        if (animeIndex == 53 || animeIndex == _ITEMSHOP_PARTS_ARROW || animeIndex == 55){ if (StWork.systemSaveData.config_ClassicMode == 1 || StWork.systemSaveData.config_ClassicMode == 3)
        {
            if (animeIndex == 53) { animeIndex = _CLASSTREE_PARTS_GAIN; }
            if (animeIndex == _ITEMSHOP_PARTS_ARROW) { animeIndex = 66; }
            if (animeIndex == 55) { animeIndex = 67; }
        }}
        
        
        UISelect_cursolPos[windowIndex] = select;
        int pageSize = UISelect_pageSize[windowIndex];
        int offset = UISelect_cursolOffset[windowIndex];
        for (int i = 0; i < pageSize; i++)
        {
            if (i == select)
            {
                windowUIList[animeIndex].ChangeAnimation(offset + i, "Idle1");
                windowUIList[animeIndex].ChangeAnimation(offset + i, "Sel");
            }
            else { windowUIList[animeIndex].ChangeAnimation(offset + i, "Idle0"); }
        }
        SetInfomationBar(windowIndex, select);
    }
    public void SetDebugBootSelector()
	{
		// Window 60: mode 0, six items, one per row, vertical step 1 and no horizontal step, so
		// only up and down move it. The slot must be configured before the sound number is set and
		// before SetCursolSelect draws it.
		InitCursolSelect(60, 0, 6, 0, 0, 6, 0, 1, 6, 0, 1, 0, null, -1, 0);
		SetCursolSENumber(60, StSound.SE_CURSOL_M);
		debugBootSelectorOBJ.SetActive(true);
		SetCursolSelect(0, 60);
	}
	public void CloseDebugBootSelector()
	{
		// Requires the object created for mode 0 of DestroyMenu; after that teardown the field is
		// null.
		debugBootSelectorOBJ.SetActive(false);
	}
	public void SetInfomationBar(int windowNumber, int number)
	{
		// For window 53 or the gain part, position 4 reads an entry 47 further on.
		if ((windowNumber == 53 || windowNumber == _CLASSTREE_PARTS_GAIN) && number == 4) { number += 47; }
		int keyType = StWork.systemSaveData.config_KeyType;
		// Entries for a window are laid out contiguously, one per cursor position. The first entry
		// matching the window is the base and number is added to it. If no entry matches, the bar
		// is left unchanged.
		for (int i = 0; i < StData.infomationMessageData.Length; i++)
		{
			if (StData.infomationMessageData[i].windowNumber != windowNumber) { continue; }
			infomationBarOBJ.SetActive(true);
			infomationBarCTRL.ChangeText(0, StData.infomationMessageData[i + number].messageText[StWork.selectLanguage, 0]);
			// The second text picks column 1 plus the key type, so each key-type setting has its
			// own variant.
			infomationBarCTRL.ChangeText(1, StData.infomationMessageData[i + number].messageText[StWork.selectLanguage, 1 + keyType]);
			break;
		}
	}
	public void CloseInfomationBar()
	{
		infomationBarOBJ.SetActive(value: false);
	}
	public void ChangeInGameManual(int animeIndex)
	{
		// The cursor is zero-based and the page number one-based; cursor 0 loads the image named
		// Page01 through the D2 format.
		int page = UISelect_cursolPos[animeIndex] + 1;
		string path = Path_InGameManual + GameCommon.GameData.Path_ENG;
		// Languages outside 0 to 3 keep the English path set above.
		if (StWork.selectLanguage == 0) { path = Path_InGameManual + GameCommon.GameData.Path_JPN; }
		if (StWork.selectLanguage == 1) { path = Path_InGameManual + GameCommon.GameData.Path_ENG; }
		if (StWork.selectLanguage == 2) { path = Path_InGameManual + GameCommon.GameData.Path_CHN; }
		if (StWork.selectLanguage == 3) { path = Path_InGameManual + GameCommon.GameData.Path_KOR; }
		inGameManualCTRL.ChangeSpriteImageObject(0, path + "Page" + page.ToString("D2"), 0, string.Empty);
		// Recomputes the same value as above.
		page = UISelect_cursolPos[animeIndex] + 1;
		int total = UISelect_Total[animeIndex];
		inGameManualCTRL.ChangeText(0, page.ToString());
		inGameManualCTRL.ChangeText(1, total.ToString());
		int keyType = StWork.systemSaveData.config_KeyType;
		inGameManualCTRL.ChangeText(2, StData.infomationMessageData[135].messageText[StWork.selectLanguage, 1 + keyType]);
	}
	public void SetInGameManual(int nowpage, int pagemax)
	{
		inGameManualOBJ.SetActive(true);
		// Window 49 uses mode 3 with one row of pagemax items and horizontal step 1. Left and
		// right turn pages with wraparound, and CursolMove's window-49 hook calls
		// ChangeInGameManual after each change.
		InitCursolSelect(49, 3, pagemax, nowpage, 0, pagemax, 1, pagemax, 1, 1, 0, 0, null, -1, 0);
		SetCursolSENumber(49, StSound.SE_CURSOL_M);
		ChangeInGameManual(49);
	}
	public void CloseInGameManual()
	{
		inGameManualOBJ.SetActive(value: false);
		inGameManualCTRL.DeleteSpriteImageObject(-1);
	}
	public void SetPreResultInfo(GameCommon.BattleSceneInfo battleSceneInfo)
	{
		preResultWindowOBJ.SetActive(true);
		// Runs for both sides. Each side's remaining HP subtracts the other side's total damage,
		// and (i + 1) & 1 turns 0 into 1 and 1 into 0. The hit rate shown is also the other
		// side's.
		for (int i = 0; i < 2; i++)
		{
			int hp = battleSceneInfo.HP[i];
			int remainHP = hp - battleSceneInfo.totalDamage[(i + 1) & 1];
			int hitRate = battleSceneInfo.hitRate[(i + 1) & 1];
			// Values are clamped for display: HP 30 against damage 45 gives -15, shown as 0; HP
			// caps at 990 and hit rate at 0 to 100.
			if (hp <= -1) { hp = 0; }
			if (remainHP <= -1) { remainHP = 0; }
			if (hp >= 990) { hp = 990; }
			if (remainHP >= 990) { remainHP = 990; }
			if (hitRate <= -1) { hitRate = 0; }
			if (hitRate > 100) { hitRate = 100; }
			// Each side uses text slots 5 apart, 0 to 2 and 5 to 7, and icon slots 2 apart.
			preResultWindowCTRL.ChangeText(i * 5, hp.ToString());
			preResultWindowCTRL.ChangeText(1 + i * 5, remainHP.ToString());
			preResultWindowCTRL.ChangeText(2 + i * 5, hitRate.ToString());
			int unitType = battleSceneInfo.attackUnit[i].GetUnitType();
			preResultWindowCTRL.ChangeIconImages(i * 2, 0, unitType);
			preResultWindowCTRL.SetActiveObjectParts(i, false);
		}
	}
	public void ClosePreResultInfo()
	{
		preResultWindowOBJ.SetActive(value: false);
	}
	public void SetVicinityMap()
	{
		vicinityMapOBJ.SetActive(value: true);
		// Shows the bar text for window 1002 and hides bar part 0; CloseVicinityMap shows that
		// part again before hiding the bar.
		SetInfomationBar(1002, 0);
		infomationBarCTRL.SetActiveObjectParts(0, false);
	}
	public void CloseVicinityMap()
	{
		vicinityMapOBJ.SetActive(value: false);
		infomationBarCTRL.SetActiveObjectParts(0, true);
		CloseInfomationBar();
	}
	public void SetCommanderChange(int flag)
	{
		// Flag 0 shows part 1; any other value shows part 0.
		if (flag == 0)
		{
			commanderChangeCTRL.SetActiveObjectParts(0, false);
			commanderChangeCTRL.SetActiveObjectParts(1, true);
		}
		else
		{
			commanderChangeCTRL.SetActiveObjectParts(0, true);
			commanderChangeCTRL.SetActiveObjectParts(1, false);
		}
		commanderChangeOBJ.SetActive(value: true);
	}
	public void CloseCommanderChange()
	{
		commanderChangeOBJ.SetActive(value: false);
	}
	public int CheckScenarioTreeCursolMove()
	{
		// 0 means no pending animation; 10 or 11 is set by SetScenarioTreeCursolPos when it stores
		// move endpoints.
		return treeMoveFlag;
	}
	public void SetScenarioTreeCursolPos(int scenarioNumber, int flag)
	{
		// scenarioNumber is one-based. Flag 1 stores source and destination positions and sets
		// treeMoveFlag for an animated move; any other flag snaps the objects straight into place.
		// The timer is reset either way.
		int treeIndex = scenarioNumber - 1;
		Vector3 pos = new Vector3(0f, 0f, 0f);
		treeMoveTimer = 0.2f;
		treeMoveTimerCount = 0f;
		treeMoveFlag = 0;
		if (gameSystemWork.gameSelect == 1)
		{
			// Game 1 reads scenario sprites from index 0 and its chapter cursor from 151; the
			// other game's sprites start at 57.
			GameObject scenarioObject = scenarioTreeCTRL.GetActiveSpriteAnimeObject(treeIndex);
			GameObject chapterCursorObject = scenarioTreeCTRL.GetActiveSpriteAnimeObject(151);
			GameObject parentObject = scenarioObject.transform.parent.gameObject;
			Vector3 parentPos = parentObject.transform.localPosition;
			// The chapter strip is offset by the negative of the scenario's x, so the selected
			// scenario lands at a fixed spot.
			pos.x = 0f - scenarioObject.transform.localPosition.x - vecLang1Tree.x;
			if (flag == 1)
			{
				chapMoveSRC = scenariotreeLang1ChapterOBJ.transform.localPosition;
				chapMoveDST = pos + vecLang1Chapter;
				treeMoveFlag = 10;
			}
			else
			{
				scenariotreeLang1ChapterOBJ.transform.localPosition = pos + vecLang1Chapter;
			}
			// The chapter cursor gets the negation of the strip's target. It is set at once even
			// when the strip animates.
			chapterCursorObject.transform.localPosition = -pos - vecLang1Chapter;
			// pos is reused for the tree target after the cursor has been placed. The parent
			// offset is added to x but subtracted from y.
			pos.x = -scenarioObject.transform.localPosition.x + parentPos.x;
			pos.y = -scenarioObject.transform.localPosition.y - parentPos.y;
			if (flag == 1)
			{
				treeMoveSRC = scenariotreeLang1TreeOBJ.transform.localPosition;
				treeMoveDST = pos;
			}
			else
			{
				scenariotreeLang1TreeOBJ.transform.localPosition = pos;
			}
			return;
		}
		GameObject scenarioObject2 = scenarioTreeCTRL.GetActiveSpriteAnimeObject(57 + treeIndex);
		GameObject chapterCursorObject2 = scenarioTreeCTRL.GetActiveSpriteAnimeObject(_SCENARIOTREE_CURSOL_CHAPTER2);
		GameObject parentObject2 = scenarioObject2.transform.parent.gameObject;
		Vector3 parentPos2 = parentObject2.transform.localPosition;
		pos.x = 0f - scenarioObject2.transform.localPosition.x - vecLang2Tree.x;
		if (flag == 1)
		{
			chapMoveSRC = scenariotreeLang2ChapterOBJ.transform.localPosition;
			chapMoveDST = pos + vecLang2Chapter;
			treeMoveFlag = 11;
		}
		else
		{
			scenariotreeLang2ChapterOBJ.transform.localPosition = pos + vecLang2Chapter;
		}
		chapterCursorObject2.transform.localPosition = -pos - vecLang2Chapter;
		pos.x = 0f - scenarioObject2.transform.localPosition.x + parentPos2.x;
		pos.y = 0f - scenarioObject2.transform.localPosition.y - parentPos2.y;
		if (flag == 1)
		{
			treeMoveSRC = scenariotreeLang2TreeOBJ.transform.localPosition;
			treeMoveDST = pos;
			return;
		}
		scenariotreeLang2TreeOBJ.transform.localPosition = pos;
	}
	public void CheckScenarioTreePos(Vector3 vecA, Vector3 vecB)
	{
		// Clamps both positions to fixed ranges and applies them; the chapter strip's y is always
		// fixed at 380. Example: a tree x of -100 is raised to the -176 limit.
		if (gameSystemWork.gameSelect == 1)
		{
			if (vecA.x >= -240f) { vecA.x = -240f; }
			if (vecA.x <= -8900f) { vecA.x = -8900f; }
			vecA.y = 380f;
			scenariotreeLang1ChapterOBJ.transform.localPosition = vecA;
			if (vecB.x >= -176f) { vecB.x = -176f; }
			if (vecB.x <= -8836f) { vecB.x = -8836f; }
			if (vecB.y <= 256f) { vecB.y = 256f; }
			if (vecB.y >= 3000f) { vecB.y = 3000f; }
			scenariotreeLang1TreeOBJ.transform.localPosition = vecB;
			return;
		}
		// The second game's tree allows wider ranges than the first.
		if (vecA.x >= -240f) { vecA.x = -240f; }
		if (vecA.x <= -9364f) { vecA.x = -9364f; }
		vecA.y = 380f;
		scenariotreeLang2ChapterOBJ.transform.localPosition = vecA;
		if (vecB.x >= -176f) { vecB.x = -176f; }
		if (vecB.x <= -9300f) { vecB.x = -9300f; }
		if (vecB.y <= 256f) { vecB.y = 256f; }
		if (vecB.y >= 5100f) { vecB.y = 5100f; }
		scenariotreeLang2TreeOBJ.transform.localPosition = vecB;
	}
}
