/*
 * Drives the map scene's pre-battle menus and victory screens as a state machine.
 * Update_ScriptMenu takes the current mode number, reads buttons through _sysCTRL and opens or
 * closes windows through windowManager. It returns the mode for the next call, and -1 when a
 * sequence has ended. The modes fall into groups: a zoomed-out map pan (100–400), the standby menu
 * and its confirmations (1000–1580), commander and mercenary setup (2000–2700), a scripted ally
 * move (3000–3100), free-cursor placement and swapping (10000–11900), a vicinity map (12000–12100)
 * and the victory result (20000–20500). The groups share fields such as eventWork, moveCancelX/Y,
 * selectedUnitCTRL and unitList, so the order in which modes are entered matters.
 */
using System.Collections.Generic;

using UnityEngine;

using UnityEngine.Tilemaps;
using UnityEngine.UI;

using TMPro;

public partial class MapMain : MonoBehaviour
{
    /// <summary>
    /// Runs one step for the given mode and returns the next mode. A mode with no case, and outside
    /// the range checks, comes back unchanged. Two checks before the switch can rewrite the mode or
    /// return early, so on the same call the switch may run a different case from the one passed
    /// in. i, ii, iii and the proc/target locals are scratch values whose meaning changes from case
    /// to case.
    /// </summary>
    public int Update_ScriptMenu(int scriptFreeCursolMode)
    {
        int i, ii, iii;
        int targetUnitIndex, targetMoveType, targetPosX, targetPosY, procPosX, procPosY;
        UnitCTRL temporaryUnitCTRL;

        // From the standby menu (1000) or any free-cursor mode, button 11 jumps to the vicinity
        // map, and eventWork[2] keeps the current mode so that 12100 can return to it. C# has no
        // octal literals, so 012000 is decimal 12000. The range block below then no longer
        // matches, and case 12000 runs in this same call.
        if ((scriptFreeCursolMode == 1000) || (scriptFreeCursolMode >= 11000 && scriptFreeCursolMode <= 11900))
        {
            ii = this._sysCTRL.Get_Button(0, 11);
            if (ii == 1)
            {
                this.eventWork[2] = scriptFreeCursolMode;

                scriptFreeCursolMode = 012000;
            }
        }

        // -------------------------------------------------------------------------------------------------------------- //
        if (scriptFreeCursolMode >= 11000 && scriptFreeCursolMode <= 11900)
        {
            // In the free-cursor modes, buttons 4 and 5 ask MakeUnitSkipList for a unit to jump
            // to, with move type 1 for button 4 and 2 for button 5. A negative result falls
            // through to the button-0 check. Otherwise the script cursor is put on that unit,
            // scriptScene becomes 13, and the method returns at once with the mode unchanged,
            // skipping both the button-0 check and the switch.
            ii = this._sysCTRL.Get_Button(0, 4);
            iii = this._sysCTRL.Get_Button(0, 5);

            if (ii == 1 || iii == 1)
            {
                if (ii == 1)
                {
                    targetMoveType = 1;
                }
                else
                {
                    targetMoveType = 2;
                }

                i = this.MakeUnitSkipList(0, targetMoveType);
                if (i >= 0)
                {
                    this.ClearInformation(5, -1);

                    this.scriptMapCursol_X = this.unitList[i].GetMapPosX();
                    this.scriptMapCursol_Y = this.unitList[i].GetMapPosY();
                    this.gameSystemWork.scriptScene = 13;
                    return scriptFreeCursolMode;
                }
            }

            // Button 0 toggles range overlays for whatever stands under the map cursor. The cursor
            // position is also copied into gameSystemWork.mapCursol_X/Y. unitLocation is indexed
            // [y, x] and holds a unit index, or a negative value for an empty cell.
            ii = this._sysCTRL.Get_Button(0, 0);

            procPosX = this.gameSystemWork.mapCursol_X = this.mapViewCTRL.GetCursolPosX();
            procPosY = this.gameSystemWork.mapCursol_Y = this.mapViewCTRL.GetCursolPosY();
            targetUnitIndex = this.mapInfo.unitLocation[procPosY, procPosX];

            if (ii == 1)
            {
                // Empty cell: overlays are cleared, and both the remembered unit and gameUnitArea
                // are reset, so the next press starts fresh.
                if (targetUnitIndex <= -1)
                {
                    this.ClearInformation(34, -1);
                    this.infomationUnitBack = null;
                    this.gameUnitArea = 0;
                }
                else
                {
                    this.infomationUnitCTRL = this.unitManager.GetUnitCTRL(targetUnitIndex);

                    // Player type 2 or above: shows that unit's move range. DeleteUnitMoveRange
                    // runs first only while gameUnitArea is 0. gameUnitArea then stays 1 until a
                    // cleanup path sets it back to 0.
                    if (this.infomationUnitCTRL.GetPlayerType() >= 2)
                    {
                        if (this.gameUnitArea == 0)
                        {
                            this.DeleteUnitMoveRange(this.infomationUnitCTRL, 0);
                        }

                        this.SetUnitMoveRange(this.infomationUnitCTRL, 0, 2);
                        this.ChangeUnitMoveRange();
                        this.gameUnitArea = 1;
                    }
                    else
                    {
                        // Player types below 2 toggle. Pressing again on the unit last shown
                        // clears its overlays and forgets it. Any other unit gets its command and
                        // move ranges drawn and becomes infomationUnitBack, so a second press on
                        // it clears them.
                        if (this.infomationUnitBack == this.infomationUnitCTRL)
                        {
                            this.ClearInformation(2, -1);
                            this.infomationUnitBack = null;
                        }
                        else
                        {
                            this.SetUnitCommandRange(this.infomationUnitCTRL, 0, 1);
                            this.SetUnitMoveRange(this.infomationUnitCTRL, 0, 1);

                            this.infomationUnitBack = this.infomationUnitCTRL;
                        }
                    }
                }
            }
        }

        switch (scriptFreeCursolMode)
        {
            // 100 only advances to 300, so the pan sequence starts on the next call.
            case 100:
                scriptFreeCursolMode = 300;
                break;

            case 300:
                // Start of the zoomed-out pan. The dummy cursor is turned on and the real cursor
                // position is saved in moveCancelX/Y; the cursor is then parked at (15, 7) and
                // hidden. Case 330 restores it from these fields. The camera size doubles from 540
                // to 1080 here and goes back in 330.
                this.mapViewCTRL.SetMapCursolDummyActive(true);

                this.moveCancelX = this.mapViewCTRL.GetCursolPosX();
                this.moveCancelY = this.mapViewCTRL.GetCursolPosY();
                this.mapViewCTRL.ResetCursol(15, 7);
                this.ClearInformation(13, -1);

                this.mapViewCTRL.SetVisibleCursol(false);

                this.mainCamera.orthographicSize = 1080.0f;
                this.mapViewCTRL.SetRtObjectCameraSize(1080, 2.0f);

                this.mapViewCTRL.SetVisibleCursol(false);
                this.gameMapModePhase = 0;
                this.transitionCTRL.SetTransitionAnime(0, 0);

                scriptFreeCursolMode = 310;
                break;
            case 310:
                // The script cursor starts at (15, 22) with speed 16 and scene 13 takes over; 330
                // later drops the speed back to 2.
                this.scriptMapCursol_SpeedDefault = 16;
                this.scriptMapCursol_X = 15;
                this.scriptMapCursol_Y = 22;

                this.gameSystemWork.scriptScene = 13;   //  → カメレイヤー

                scriptFreeCursolMode = 320;
                break;
            case 320:
                // Phase 2000 with transition (0, 2) is the same pair set before leaving in 1570
                // and 20400. 330 follows with phase 0 and transition (0, 0), as 300 did.
                this.gameMapModePhase = 2000;
                this.transitionCTRL.SetTransitionAnime(0, 2);
                scriptFreeCursolMode = 330;
                break;
            case 330:
                // Undoes the setup of 300: the dummy cursor goes off, the real cursor is restored
                // and shown, and the camera returns to 540. moveCancelX/Y must still hold the
                // values saved in 300, because the vicinity map in 12000 writes to the same
                // fields.
                this.scriptMapCursol_SpeedDefault = 2;
                this.mapViewCTRL.SetMapCursolDummyActive(false);

                this.mapViewCTRL.ResetCursol(this.moveCancelX, this.moveCancelY);
                this.mapViewCTRL.SetVisibleCursol(true);

                this.mainCamera.orthographicSize = 540.0f;
                this.mapViewCTRL.SetRtObjectCameraSize(540, 1.0f);

                this.gameMapModePhase = 0;
                this.transitionCTRL.SetTransitionAnime(0, 0);
                scriptFreeCursolMode = 400;
                break;
            case 400:
                // Opens page 0 of the standby menu and waits in 1000 for input.
                this.windowManager.SetActiveChangeStandbyMenu(true);
                this.windowManager.SetStandbyMenu(0);
                scriptFreeCursolMode = 1000;
                break;



            case 1000:
                // While CursolMove on window 5 returns non-zero, the rest of the case is skipped
                // for this call. Every menu case below starts with the same guard, using its own
                // window id.
                i = this.windowManager.CursolMove(5, 5, 0);
                if (i != 0)
                {
                    break;
                }

                // Button 3 only calls SetCursolSelect(2, 5) and stays in 1000. Button 8 opens the
                // three-choice return-to-intermission message and moves to 1500. Button 2 is read
                // as a confirm only when neither of these is pressed.
                ii = this._sysCTRL.Get_Button(0, 3);
                if (ii == 1)
                {
                    this.waitFlame = 10;
                    this.windowManager.SetCursolSelect(2, 5);
                    this.soundCTRL.Audio_PlaySE(StSound.SE_CURSOL_L);
                }
                else if (this._sysCTRL.Get_Button(0, 8) == 1)
                {
                    this.waitFlame = 10;
                    scriptFreeCursolMode = 1500;
                    this.ClearInformation(7, StSound.SE_MAPMENU_OPEN);

                    this.windowManager.SetSystemMessageSelect3(StData.INFO_RETURNTO_INTERMISSION, 0);
                }
                else
                {
                    ii = this._sysCTRL.Get_Button(0, 2);
                    if (ii != 1)
                    {
                        break;
                    }

                    // Standby-menu row 0 opens the commander list (2000). Row 1 closes the menu
                    // and starts cursor placement through 10000; the scenario's positionChangeFlag
                    // picks the commander-change variant, 0 for flag 0 and 1 otherwise. Row 2 asks
                    // for confirmation in 1100. The confirm sound and the waitFlame of 8 follow
                    // any row, including one with no case.
                    i = this.windowManager.GetCursolWork(5, 2);
                    switch (i)
                    {
                        case 0:
                            this.windowManager.SetActiveChangeStandbyMenu(false);

                            this.windowManager.SetStandbyCommanderList(this.unitList, 0);

                            scriptFreeCursolMode = 2000;
                            break;

                        case 1:
                            this.windowManager.CloseStandbyMenu();

                            iii = this.gameSystemWork.scenarioIndex;
                            if (this.scenarioInfoData[iii].positionChangeFlag == 0)
                            {
                                this.windowManager.SetCommanderChange(0);
                            }
                            else
                            {
                                this.windowManager.SetCommanderChange(1);
                            }

                            scriptFreeCursolMode = 10000;
                            break;

                        case 2:
                            this.windowManager.SetMiniMessageSelect2(1, 168);

                            scriptFreeCursolMode = 1100;
                            break;
                    }
                    this.soundCTRL.Audio_PlaySE(StSound.SE_CHECK_OK_L);
                    this.waitFlame = 8;
                }
                break;

            // Yes/no mini window (id 42) for row 2 of the standby menu. Cancel, or confirm on row
            // 1, returns to 1000. The else branch is reached only by a confirm on some other row;
            // it closes both windows and returns -1, which ends the menu.
            case 1100:
                // ミニ確認メッセージウインド
                i = this.windowManager.CursolMove(42, 42, 0);
                if (i != 0)
                {
                    break;
                }

                ii = this._sysCTRL.Get_Button(0, 2);
                iii = this._sysCTRL.Get_Button(0, 1);
                if (ii != 1 && iii != 1)
                {
                    break;
                }

                i = this.windowManager.GetCursolWork(42, 1);
                if (iii == 1 || i == 1)
                {
                    windowManager.CloseMiniMessageWindow();
                    this.soundCTRL.Audio_PlaySE(StSound.SE_CANCEL_A);
                    scriptFreeCursolMode = 1000;
                    this.waitFlame = 8;
                }
                else if (ii == 1 || i == 0)
                {
                    windowManager.CloseMiniMessageWindow();

                    this.windowManager.CloseStandbyMenu();
                    scriptFreeCursolMode = -1;
                }
                break;

            // Three-choice return-to-intermission window (id 14). Cancel and row 0 both return to
            // 1000, row 0 without a sound. Row 1 swaps in a second yes/no confirmation (1570), and
            // row 2 calls SetInGameManual(8, 23) and waits in 1520. Any other row leaves the
            // window open and the mode unchanged.
            case 1500:
                // 出撃メッセ時:はい・いいえ・他
                i = this.windowManager.CursolMove(14, 14, 0);
                if (i != 0)
                {
                    break;
                }

                ii = this._sysCTRL.Get_Button(0, 2);
                iii = this._sysCTRL.Get_Button(0, 1);
                if (ii != 1 && iii != 1)
                {
                    break;
                }

                if (iii == 1)
                {
                    this.soundCTRL.Audio_PlaySE(StSound.SE_CANCEL_A);

                    this.windowManager.CloseSystemMessageWindow();
                    scriptFreeCursolMode = 1000;
                }
                else
                {
                    i = this.windowManager.GetCursolWork(14, 1);
                    switch (i)
                    {
                        case 0:
                            {
                                this.windowManager.CloseSystemMessageWindow();

                                scriptFreeCursolMode = 1000;
                                break;
                            }
                        case 1:
                            {
                                this.windowManager.CloseSystemMessageWindow();

                                // 確認メッセ表示
                                this.windowManager.SetSystemMessageSelect2(StData.INFO_RETURNTO_INTERMISSION_RE, 0);
                                this.soundCTRL.Audio_PlaySE(StSound.SE_CHECK_OK_M);
                                scriptFreeCursolMode = 1570;
                                break;
                            }
                        case 2:
                            {
                                this.windowManager.CloseSystemMessageWindow();

                                this.windowManager.SetInGameManual(8, 23);
                                this.soundCTRL.Audio_PlaySE(StSound.SE_CHECK_OK_M);

                                scriptFreeCursolMode = 1520;
                                break;
                            }
                    }
                }
                break;

            // Only cancel leaves the manual, closing it and returning to 1000. A confirm press is
            // read but changes nothing.
            case 1520:
                //　インゲームマニュアル用
                i = this.windowManager.CursolMove(49, 49, 0);
                if (i != 0)
                {
                    break;
                }

                ii = this._sysCTRL.Get_Button(0, 2);
                iii = this._sysCTRL.Get_Button(0, 1);
                if ((ii != 1) && (iii != 1))
                {
                    break;
                }

                if (iii == 1)
                {
                    this.soundCTRL.Audio_PlaySE(StSound.SE_CANCEL_A);
                    this.windowManager.CloseInGameManual();
                    scriptFreeCursolMode = 1000;
                }
                else
                {
                    break;
                }
                break;

            // Second confirmation (window 13). Cancel or row 0 returns to 1000. Any other row
            // commits: every hired mercenary is refunded, the outgoing transition starts, the
            // menus close, BGM (-1, 2) starts and the mode settles in 1580.
            case 1570:
                // 出撃メッセ時:はい・いいえ　確認メッセージ　一先ず
                i = this.windowManager.CursolMove(13, 13, 0);
                if (i != 0)
                {
                    break;
                }

                ii = this._sysCTRL.Get_Button(0, 2);
                iii = this._sysCTRL.Get_Button(0, 1);
                if (ii != 1 && iii != 1)
                {
                    break;
                }

                if (iii == 1)
                {
                    this.soundCTRL.Audio_PlaySE(StSound.SE_CANCEL_A);
                    this.windowManager.CloseSystemMessageWindow();
                    scriptFreeCursolMode = 1000;
                }
                else
                {
                    i = this.windowManager.GetCursolWork(13, 1);
                    if (i == 0)
                    {
                        this.soundCTRL.Audio_PlaySE(StSound.SE_CANCEL_A);
                        this.windowManager.CloseSystemMessageWindow();
                        scriptFreeCursolMode = 1000;
                    }
                    else
                    {
                        // 傭兵解雇
                        ii = this.unitList.Count;
                        for (i = 0; i < ii; i++)
                        {
                            // Refund loop, repeated in rows 12 and 13 of 2000 and in the swap in
                            // 2500. A unit with a count of 0 or less is skipped. Otherwise the
                            // unit's mercenary work is reset and its count set to 0, and it is
                            // paid back the cost per mercenary times the count: cost 30 with 4
                            // hired returns 120. procPosY is reused to hold the refund.
                            if (this.unitList[i].GetMercenaryCount() <= 0)
                            {
                                continue;
                            }

                            procPosY = this.unitManager.GetMercenaryCost(this.unitList[i].GetMercenaryID());
                            procPosY *= this.unitList[i].GetMercenaryCount();

                            this.unitManager.ReSetUnitWorkMercenary(this.unitList[i]);
                            this.unitList[i].SetMercenaryCount(0);

                            StWork.AddMoney(procPosY);
                        }

                        this.soundCTRL.Audio_PlaySE(StSound.SE_CHECK_OK_M);

                        this.gameMapModePhase = 2000;
                        this.transitionCTRL.SetTransitionAnime(0, 2);

                        this.windowManager.CloseStandbyMenu();
                        this.windowManager.CloseSystemMessageWindow();

                        // 戦闘準備用BGM
                        this.soundCTRL.Audio_PlayBGM(-1, 2);
                        scriptFreeCursolMode = 1580;
                    }
                }
                break;

            // 1580 sets scriptScene to 2000 on every call and never changes the mode, so it keeps
            // returning 1580.
            case 1580:
                this.gameSystemWork.scriptScene = 2000;   //  → カメレイヤー
                break;

            // Commander list (window 6). Cancel closes it and reopens the standby menu in 1000. On
            // confirm, the list row GetCursolWork(6, 2) picks the action: 0–7 open that row's
            // mercenary list, 8–11 open the commander swap, 12 refunds all mercenaries and runs
            // the automatic pick in 2700, 13 refunds them and redraws the list, and 14 returns to
            // the standby menu.
            case 2000:
                i = this.windowManager.CursolMove(6, 6, 0);
                if (i != 0)
                {
                    break;
                }

                ii = this._sysCTRL.Get_Button(0, 2);
                iii = this._sysCTRL.Get_Button(0, 1);
                if (ii != 1 && iii != 1)
                {
                    break;
                }

                if (iii != 0)
                {
                    this.waitFlame = 8;
                    this.windowManager.CloseStandbyCommanderList();

                    // 待機メニュー
                    this.windowManager.SetActiveChangeStandbyMenu(true);
                    this.windowManager.SetStandbyMenu(0);

                    this.soundCTRL.Audio_PlaySE(StSound.SE_CANCEL_A);
                    scriptFreeCursolMode = 1000;
                }
                else
                {
                    this.waitFlame = 8;

                    i = this.windowManager.GetCursolWork(6, 2);
                    switch (i)
                    {
                        // For rows 0–7 the row itself stands for the unit. 2100 and 2200 read it
                        // again from window 6 and use it as a unitList index, so it must be a
                        // valid index into unitList.
                        case 0:
                        case 1:
                        case 2:
                        case 3:
                        case 4:
                        case 5:
                        case 6:
                        case 7:
                            {
                                this.windowManager.CloseStandbyCommanderList();

                                this.windowManager.SetStandbyMercenaryList(i, 0);

                                this.soundCTRL.Audio_PlaySE(StSound.SE_CHECK_OK_M);
                                scriptFreeCursolMode = 2100;

                                break;
                            }

                        // Rows 8–11 open the swap window for that row; the choice is made in 2500.
                        case 8:
                        case 9:
                        case 10:
                        case 11:
                            // ユニット移動
                            this.windowManager.SetCommanderSWAP(i);

                            this.soundCTRL.Audio_PlaySE(StSound.SE_CHECK_OK_M);
                            scriptFreeCursolMode = 2500;
                            break;

                        case 12:
                            // 傭兵除名
                            ii = this.unitList.Count;
                            for (i = 0; i < ii; i++)
                            {
                                if (this.unitList[i].GetMercenaryCount() <= 0)
                                {
                                    continue;
                                }

                                procPosY = this.unitManager.GetMercenaryCost(this.unitList[i].GetMercenaryID());
                                procPosY *= this.unitList[i].GetMercenaryCount();

                                this.unitManager.ReSetUnitWorkMercenary(this.unitList[i]);
                                this.unitList[i].SetMercenaryCount(0);

                                StWork.AddMoney(procPosY);
                            }

                            this.soundCTRL.Audio_PlaySE(StSound.SE_CHECK_OK_M);
                            scriptFreeCursolMode = 2700;
                            break;

                        case 13:
                            // 傭兵おまかせ
                            // おまかせの前に解雇する
                            ii = this.unitList.Count;
                            // Same refund as row 12, except that the money sound plays once per
                            // refunded unit. The mode also stays 2000, and the list is redrawn at
                            // the current row after ChangeStandbyMenu.
                            for (i = 0; i < ii; i++)
                            {
                                if (this.unitList[i].GetMercenaryCount() <= 0)
                                {
                                    continue;
                                }

                                procPosY = this.unitManager.GetMercenaryCost(this.unitList[i].GetMercenaryID());
                                procPosY *= this.unitList[i].GetMercenaryCount();

                                this.unitManager.ReSetUnitWorkMercenary(this.unitList[i]);
                                this.unitList[i].SetMercenaryCount(0);

                                StWork.AddMoney(procPosY);

                                this.soundCTRL.Audio_PlaySE(StSound.SE_MONEY_GET);
                            }

                            this.windowManager.ChangeStandbyMenu();
                            i = this.windowManager.GetCursolWork(6, 2);
                            this.windowManager.SetStandbyCommanderList(this.unitList, i);

                            this.soundCTRL.Audio_PlaySE(StSound.SE_MERCENARY_BUY);
                            break;

                        case 14:
                            // Row 14 leaves the list. The standby menu is reactivated and changed
                            // before the list closes, and then page 0 of the standby menu opens.
                            this.windowManager.SetActiveChangeStandbyMenu(true);
                            this.windowManager.ChangeStandbyMenu();

                            this.windowManager.CloseStandbyCommanderList();
                            this.soundCTRL.Audio_PlaySE(StSound.SE_CANCEL_A);

                            // 待機メニュー
                            this.windowManager.SetStandbyMenu(0);

                            scriptFreeCursolMode = 1000;
                            break;
                    }
                }
                break;

            // Mercenary list (window 8) for the unit at commander-list row GetCursolWork(6, 2).
            // Cancel reopens the commander list on that same row. Confirm opens the buy window for
            // unitList at that row.
            case 2100:
                i = this.windowManager.CursolMove(8, 8, 0);
                if (i != 0)
                {
                    break;
                }

                ii = this._sysCTRL.Get_Button(0, 2);
                iii = this._sysCTRL.Get_Button(0, 1);
                if (ii != 1 && iii != 1)
                {
                    break;
                }

                if (iii != 0)
                {
                    this.waitFlame = 8;
                    this.windowManager.CloseStandbyMercenaryList();

                    i = this.windowManager.GetCursolWork(6, 2);
                    this.windowManager.SetStandbyCommanderList(this.unitList, i);

                    this.soundCTRL.Audio_PlaySE(StSound.SE_CANCEL_A);
                    scriptFreeCursolMode = 2000;
                }
                else
                {
                    i = this.windowManager.GetCursolWork(6, 2);

                    this.windowManager.CloseStandbyMercenaryList();
                    this.windowManager.SetStandbyMercenaryBuy(this.unitList[i]);

                    this.soundCTRL.Audio_PlaySE(StSound.SE_CHECK_OK_M);
                    this.waitFlame = 8;
                    scriptFreeCursolMode = 2200;
                }
                break;

            // Buy window (window 9). Cancel returns to the mercenary list of the same row.
            case 2200:
                i = this.windowManager.CursolMove(9, 9, 0);
                if (i != 0)
                {
                    break;
                }

                ii = this._sysCTRL.Get_Button(0, 2);
                iii = this._sysCTRL.Get_Button(0, 1);
                if (ii != 1 && iii != 1)
                {
                    break;
                }

                if (iii != 0)
                {
                    this.waitFlame = 8;

                    i = this.windowManager.GetCursolWork(6, 2);
                    this.windowManager.CloseStandbyMercenaryBuy();
                    this.windowManager.SetStandbyMercenaryList(i, 0);

                    this.soundCTRL.Audio_PlaySE(StSound.SE_CANCEL_A);
                    scriptFreeCursolMode = 2100;
                }
                else
                {
                    // Purchase: the unit comes from window 6's row, the mercenary id from
                    // GetCursolWork(8, 3) and the count from window 9. The unit's current
                    // mercenaries are counted as a refund before the affordability test, so a
                    // replacement is paid net. Example: money 100, current 2 at cost 30 (refund
                    // 60), new 5 at cost 25 (cost 125); 160 ≥ 125 passes and 35 is left. If the
                    // test fails nothing is bought, but the list is still redrawn, the buy sound
                    // plays and the mode returns to 2000.
                    procPosX = this.windowManager.GetCursolWork(6, 2);
                    i = this.windowManager.GetCursolWork(8, 3);
                    ii = this.windowManager.GetCursolWork(9, 2);

                    int tempI = 0;
                    int tempCost = this.unitManager.GetMercenaryCost(i) * ii;
                    if (this.unitList[procPosX].GetMercenaryCount() > 0)
                    {
                        tempI = this.unitManager.GetMercenaryCost(this.unitList[procPosX].GetMercenaryID());
                        tempI *= this.unitList[procPosX].GetMercenaryCount();
                    }

                    if (this.gameSystemWork.money + tempI >= tempCost)
                    {
                        // 傭兵購入
                        StWork.AddMoney(tempI);
                        StWork.AddMoney(-tempCost);

                        this.unitManager.ReSetUnitWorkMercenary(this.unitList[procPosX]);
                        this.unitList[procPosX].SetMercenaryCount(ii);
                        this.unitList[procPosX].SetMercenaryID(i);

                        iii = this.eventWork[1];
                        // eventWork[1] selects the eventData entry whose command[1] goes to
                        // MakeMercenaryBuyListFromParentUnit, together with the scenario number
                        // and mapInfo. procPosY only receives the return value.
                        procPosY = this.unitManager.MakeMercenaryBuyListFromParentUnit(this.unitList, this.unitList[procPosX], this.gameSystemWork.scenarioNumber, this.eventData[iii].command[1], this.mapInfo);
                    }

                    this.windowManager.ChangeStandbyMenu();
                    this.windowManager.CloseStandbyMercenaryBuy();

                    i = this.windowManager.GetCursolWork(6, 2);
                    this.windowManager.SetStandbyCommanderList(this.unitList, i);

                    this.soundCTRL.Audio_PlaySE(StSound.SE_MERCENARY_BUY);
                    this.waitFlame = 8;
                    scriptFreeCursolMode = 2000;
                }
                break;

            // Commander swap window (window 7). Cancel closes it for the current row and returns
            // to 2000.
            case 2500:
                i = this.windowManager.CursolMove(7, 7, 0);
                if (i != 0)
                {
                    break;
                }

                ii = this._sysCTRL.Get_Button(0, 2);
                iii = this._sysCTRL.Get_Button(0, 1);
                if (ii != 1 && iii != 1)
                {
                    break;
                }

                if (iii != 0)
                {
                    this.waitFlame = 8;

                    i = this.windowManager.GetCursolWork(6, 2);
                    this.windowManager.CloseCommanderSWAP(i);

                    this.soundCTRL.Audio_PlaySE(StSound.SE_CANCEL_A);
                    scriptFreeCursolMode = 2000;
                }
                else
                {
                    if (ii != 0)
                    {
                        // procPosX is the unitList index picked in window 7, and i is the
                        // commander-list row. scenarioUnitList is searched for the first entry
                        // with the current scenario, callNumber 10, player 0 or 8, and the picked
                        // unit's character index. If that entry has player 0, the swap is refused
                        // with the NG sound and the mode stays 2500. A player-8 entry, or no
                        // entry, lets the swap go ahead.
                        procPosX = this.windowManager.GetCursolWork(7, 2);
                        i = this.windowManager.GetCursolWork(6, 2);
                        targetUnitIndex = this.unitList[procPosX].GetCharactorIndex();

                        procPosY = 0;
                        for (iii = 0; iii < this.scenarioUnitListCount; iii++)
                        {
                            if (this.scenarioUnitList[iii].scenarioNumber != this.gameSystemWork.scenarioNumber)
                            {
                                continue;
                            }
                            if (this.scenarioUnitList[iii].callNumber != 10)
                            {
                                continue;
                            }
                            if (this.scenarioUnitList[iii].player != 0 && this.scenarioUnitList[iii].player != 8)
                            {
                                continue;
                            }
                            if (this.scenarioUnitList[iii].charactorID != targetUnitIndex)
                            {
                                continue;
                            }

                            if (this.scenarioUnitList[iii].player == 0)
                            {
                                procPosY = 1;
                            }
                            break;
                        }
                        if (procPosY == 1)
                        {
                            this.soundCTRL.Audio_PlaySE(StSound.SE_CHECK_NG);
                            break;
                        }

                        // GetCommanderSwapIndex turns the row into the unitList index to swap
                        // with.
                        i = this.windowManager.GetCommanderSwapIndex(7, i);

                        // 傭兵があったら、解消する
                        if (this.unitList[procPosX].GetMercenaryCount() >= 1)
                        {
                            // Only the picked unit's mercenaries are refunded, at cost times
                            // count, before it changes slot.
                            ii = this.unitManager.GetMercenaryCost(this.unitList[procPosX].GetMercenaryID());
                            ii *= this.unitList[procPosX].GetMercenaryCount();

                            this.unitManager.ReSetUnitWorkMercenary(this.unitList[procPosX]);
                            this.unitList[procPosX].SetMercenaryCount(0);

                            StWork.AddMoney(ii);
                        }

                        // Both units are hidden, then their unitList slots and map positions are
                        // exchanged, so each takes the other's place on the map. Only the unit
                        // that ends up at procPosX is made visible and animated; the one now at i
                        // keeps visibility 0.
                        this.unitList[procPosX].SetVisibility(0);
                        this.unitList[i].SetVisibility(0);

                        temporaryUnitCTRL = this.unitList[procPosX];
                        this.unitList[procPosX] = this.unitList[i];
                        this.unitList[i] = temporaryUnitCTRL;

                        iii = this.unitList[procPosX].GetMapPosX();
                        procPosY = this.unitList[procPosX].GetMapPosY();
                        ii = this.unitList[i].GetMapPosX();
                        targetPosY = this.unitList[i].GetMapPosY();

                        this.unitList[procPosX].SetMapPosX(ii);
                        this.unitList[procPosX].SetMapPosY(targetPosY);

                        this.unitList[i].SetMapPosX(iii);
                        this.unitList[i].SetMapPosY(procPosY);

                        this.unitList[procPosX].SetVisibility(1);
                        this.unitList[procPosX].PlayUnitAnime(1, 0);

                        // The commander list is redrawn on the same row after ChangeStandbyMenu,
                        // and the mode returns to 2000.
                        i = this.windowManager.GetCursolWork(6, 2);
                        this.windowManager.ChangeStandbyMenu();

                        this.windowManager.CloseCommanderSWAP(i);
                        this.windowManager.SetStandbyCommanderList(this.unitList, i);

                        this.soundCTRL.Audio_PlaySE(StSound.SE_CHECK_OK_M);
                        this.waitFlame = 8;
                        scriptFreeCursolMode = 2000;
                    }
                }
                break;
            // Automatic mercenary pick. First, attack and defense (GetP_Attack(0),
            // GetP_Defense(0)) are averaged over units in state 1 whose player type is neither 0
            // nor 1 and whose category is 1. Integer division truncates: attacks 50, 61 and 70
            // average to 60. With no such unit the averages stay 0, and every mercenary then
            // counts as high on both stats.
            case 2700:
                // おすすめ編成画面への遷移

                // 全ユニットのレベル平均を取得 
                procPosX = 0;
                ii = iii = 0;
                procPosY = targetUnitIndex = 0;

                List<UnitCTRL> listUnitCTRL = this.unitManager.GetUnitListByState(1);

                i = listUnitCTRL.Count;
                for (int j = 0; j < i; j++)
                {
                    if (listUnitCTRL[j].GetPlayerType() == 0 || listUnitCTRL[j].GetPlayerType() == 1)
                    {
                        continue;
                    }
                    else if (listUnitCTRL[j].GetUnitCategory() != 1)
                    {
                        continue;
                    }

                    ii += listUnitCTRL[j].GetP_Attack(0);
                    iii += listUnitCTRL[j].GetP_Defense(0);
                    procPosX++;
                }

                if (procPosX > 0)
                {
                    ii /= procPosX;
                    iii /= procPosX;
                }

                procPosX = 0;

                // 基礎データ作成
                int[,] statusTemp = new int[50, 4];
                // statusTemp holds attack, defense and cost for mercenary ids 0–49. Column 3
                // counts how many of the two stats reach the averages (0, 1 or 2). Ids in a unit's
                // mercenary list index this table, so they must lie in 0–49.
                for (int j = 0; j < 50; j++)
                {
                    statusTemp[j, 0] = this.unitManager.GetMercenaryP_Attack(j);
                    statusTemp[j, 1] = this.unitManager.GetMercenaryP_Defense(j);
                    statusTemp[j, 2] = this.unitManager.GetMercenaryCost(j);
                    statusTemp[j, 3] = 0;

                    // 高いか? statusTemp[j, 3] == 2 なら両方高い
                    if (statusTemp[j, 0] >= ii)
                    {
                        statusTemp[j, 3] += 1;
                    }

                    if (statusTemp[j, 1] >= iii)
                    {
                        statusTemp[j, 3] += 1;
                    }

                    // 両方高いなら、procPosXを加算
                    if (statusTemp[j, 3] >= 2)
                    {
                        procPosX++;
                    }
                }

                // おすすめの傭兵を調べる
                i = this.unitList.Count;
                // Each visible unit picks one id from its own mercenary list. targetPosX is the
                // best id so far (-1 for none), procPosX is its position in the list, and procPosY
                // becomes 1 once a both-high id is held. Money is spent unit by unit in list
                // order, so later units are tested against what earlier units left.
                for (int j = 0; j < i; j++)
                {
                    if (this.unitList[j].GetVisibility() == 0)
                    {
                        continue;
                    }
                    List<int> mercenaryList = this.unitList[j].GetMercenaryList();

                    targetPosX = -1;
                    procPosX = -1;
                    procPosY = -1;

                    ii = mercenaryList.Count;
                    for (iii = 0; iii < ii; iii++)
                    {
                        // Worked example: list [3, 7, 9] with money 100, where 3 is high on one
                        // stat, 7 on both at cost 50 and 9 on both at cost 40. 3 is taken as the
                        // first affordable id. 7 replaces it because no both-high id was held yet.
                        // 9 replaces 7 because 40 ≤ 50, and a tie in cost also goes to the later
                        // id. Ids costing more than the money held are skipped. Once a both-high
                        // id is held, other ids are skipped; before that, an id replaces the pick
                        // only with a strictly larger attack plus defense.
                        targetUnitIndex = mercenaryList[iii];

                        targetPosY = 0;

                        // 所持金より高かったら
                        if (this.gameSystemWork.money < statusTemp[targetUnitIndex, 2])
                        {
                            continue;
                        }

                        // 両方高いか？
                        if (statusTemp[targetUnitIndex, 3] >= 2)
                        {
                            if (procPosY == -1 || targetPosX <= -1)
                            {
                                targetPosY++;
                            }
                            else
                            {
                                if (statusTemp[targetUnitIndex, 2] <= statusTemp[targetPosX, 2])
                                {
                                    targetPosY++;
                                }
                            }

                            // 条件合致したら決定値をセットし、両方満たす傭兵が居る情報をセット
                            if (targetPosY >= 1)
                            {
                                procPosY = 1;
                            }
                        }
                        else
                        {
                            // 両方満たす人が居るなら、検出しない
                            if (procPosY >= 1)
                            {
                                continue;
                            }

                            if (targetPosX <= -1)
                            {
                                targetPosY++;
                            }
                            else if (statusTemp[targetUnitIndex, 0] + statusTemp[targetUnitIndex, 1] > statusTemp[targetPosX, 0] + statusTemp[targetPosX, 1])
                            {
                                targetPosY++;
                            }
                        }

                        // 条件合致したら決定値をセットする
                        if (targetPosY >= 1)
                        {
                            targetPosX = targetUnitIndex;
                            procPosX = iii;
                        }
                    }
                    Debug.Log("[ おすすめ傭兵 ] unitID = " + this.unitList[j].GetCharactorName() + " / unitID = " + targetPosX + " / i = " + j + " / ii = " + i);
                    // Hires as many of the chosen id as money allows, capped at GetMercenaryMAX.
                    // The test money / cost − max ≤ −1 holds when fewer than max fit. With money
                    // 130, cost 40 and max 5, 130 / 40 = 3, so 3 are hired for 120.
                    if (targetPosX > -1)
                    {
                        procPosY = this.unitManager.GetMercenaryCost(targetPosX);

                        if ((gameSystemWork.money / procPosY) > 0)
                        {
                            targetUnitIndex = this.unitList[j].GetMercenaryMAX();
                            if ((gameSystemWork.money / procPosY - targetUnitIndex) <= -1)
                            {
                                targetUnitIndex = gameSystemWork.money / procPosY;
                            }

                            // 傭兵を雇ったことにする処理
                            StWork.AddMoney(-(procPosY * targetUnitIndex));
                            this.unitList[j].SetMercenaryCount(targetUnitIndex);
                            this.unitList[j].SetMercenaryID(targetPosX);

                            // procPosX is overwritten here with eventWork[1], the eventData index
                            // for the placement call, as in 2200.
                            procPosX = this.eventWork[1];

                            procPosY = this.unitManager.MakeMercenaryBuyListFromParentUnit(this.unitList, this.unitList[j], this.gameSystemWork.scenarioNumber, this.eventData[procPosX].command[1], this.mapInfo);
                        }
                    }
                }

                // After all units are processed, the list is redrawn at the current row and the
                // mode returns to 2000.
                this.windowManager.ChangeStandbyMenu();

                i = this.windowManager.GetCursolWork(6, 2);
                this.windowManager.SetStandbyCommanderList(this.unitList, i);

                this.soundCTRL.Audio_PlaySE(StSound.SE_MERCENARY_BUY);
                this.waitFlame = 8;
                scriptFreeCursolMode = 2000;
                break;



            // 味方移動
            case 3000:
                // Scripted ally move. The unit with character id eventWork[1] walks tile by tile,
                // following gameLogic.MoveRangeGetMoveData, until it reaches (eventWork[2],
                // eventWork[3]). Here eventWork[2] holds a map X, not the return mode stored by
                // the vicinity-map jump. Everything starts at 0, so the first call of 3100 skips
                // the offset step and reads the direction of the cell the unit already stands on.
                this.moveTime = 0;
                this.moveCounter = 0;
                this.moveNextX = 0;
                this.moveNextY = 0;

                this.selectedUnitCTRL = this.unitManager.SearchWorkFromCharaID(this.eventWork[1], 2);
                this.mapViewCTRL.SetVisibleCursol(false);

                scriptFreeCursolMode = 3100;
                break;
            case 3100:
                // 1マス移動時の座標のずれを補正
                if (this.moveCounter < moveTime)
                {
                    // Slides the unit between tiles. A tile is 120 units, split into moveTime
                    // integer steps: with moveTime 4 the offsets are 30, 60 and 90 for counters
                    // 1–3, and at counter 4 the next call snaps to the tile. With moveTime 1 no
                    // offset frame runs. The division only runs while moveCounter < moveTime, so a
                    // moveTime of 0 never reaches it.
                    this.selectedUnitCTRL.SetMapOffsetX((120 / this.moveTime) * this.moveCounter * this.moveNextX);
                    this.selectedUnitCTRL.SetMapOffsetY((120 / this.moveTime) * this.moveCounter * this.moveNextY);

                    this.moveCounter++;
                }
                else
                {
                    // 次の座標
                    procPosX = this.selectedUnitCTRL.GetMapPosX();
                    // The cell ahead is the current position plus moveNextX/Y. A cameDirection of
                    // 0xFF there marks the end of the route; values 0–3 give the direction of the
                    // following step.
                    procPosY = this.selectedUnitCTRL.GetMapPosY();

                    // 次の座標の情報を作成
                    this.smapData = this.gameLogic.MoveRangeGetMoveData(procPosX + this.moveNextX, procPosY + this.moveNextY);

                    // 地点情報によって進行方向を定める
                    if (this.smapData.cameDirection == 0xFF)
                    {
                        // 現在地が指定地点
                        this.selectedUnitCTRL.PlayUnitAnime(1, 0);

                        // At the end, the unit is placed directly on (eventWork[2], eventWork[3])
                        // and its offsets are cleared. The unit map is rebuilt so unitLocation
                        // shows the new cell before move ranges are touched.
                        this.selectedUnitCTRL.SetMapPos(this.eventWork[2], this.eventWork[3]);

                        this.selectedUnitCTRL.SetMapOffsetX(0);
                        this.selectedUnitCTRL.SetMapOffsetY(0);

                        // マップにユニット在室情報を再設定
                        this.unitManager.MakeUnitMap(this.mapInfo, 0);

                        // ユニット移動範囲削除
                        targetUnitIndex = this.DeleteUnitMoveRange(this.selectedUnitCTRL, 0);

                        // ユニット移動範囲再設定
                        if (targetUnitIndex != 0)
                        {
                            // The move range is set again only when DeleteUnitMoveRange returned
                            // non-zero.
                            this.SetUnitMoveRange(this.selectedUnitCTRL, 0, 2);
                        }

                        // カーソル表示
                        this.mapViewCTRL.SetVisibleCursol(true);

                        //　初期設定に戻る
                        scriptFreeCursolMode = -1;
                    }
                    else
                    {
                        this.selectedUnitCTRL.SetMapOffsetX(0);
                        this.selectedUnitCTRL.SetMapOffsetY(0);

                        // Otherwise the unit snaps onto the next cell, and cameDirection chooses
                        // the step after it. 0 moves y by −1; 1 moves x by +1 and faces 1; 2 moves
                        // y by +1; 3 moves x by −1 and faces 0. Directions 0 and 2 keep the
                        // current facing, since targetUnitIndex stays −1.
                        this.selectedUnitCTRL.SetMapPos(procPosX + this.moveNextX, procPosY + this.moveNextY);

                        targetUnitIndex = -1;
                        switch (this.smapData.cameDirection)
                        {
                            case 0:
                                procPosX = 0;
                                procPosY = -1;
                                targetUnitIndex = -1;
                                break;
                            case 1:
                                procPosX = 1;
                                procPosY = 0;
                                targetUnitIndex = 1;
                                break;
                            case 2:
                                procPosX = 0;
                                procPosY = 1;
                                targetUnitIndex = -1;
                                break;
                            case 3:
                                procPosX = -1;
                                procPosY = 0;
                                targetUnitIndex = 0;
                                break;
                        }

                        this.moveNextX = procPosX;
                        this.moveNextY = procPosY;

                        if (targetUnitIndex != -1)
                        {
                            this.selectedUnitCTRL.SetMapDirection(targetUnitIndex);
                        }

                        // 各カーソル移動値をリセットしておく
                        this.moveTime = 4;
                        // A new step is timed with moveTime 4 from counter 1, which gives the
                        // 30/60/90 offsets. Holding button 7 sets moveTime to 1, so each call
                        // moves a whole tile. The map cursor gets the same step and moveTime so it
                        // follows the unit.
                        this.moveCounter = 1;

                        // Xボタン → 倍速
                        iii = this._sysCTRL.Get_Button(0, 7);
                        if (iii != 0)
                        {
                            this.moveTime = 1;
                        }

                        this.soundCTRL.Audio_PlaySE(StSound.SE_UNITMOVE_NORMAL);

                        this.mapViewCTRL.Set_CursolMove(procPosX, procPosY, this.moveTime, 1);
                    }
                }
                break;


            case 010000:
                // Placement starts with the cursor on the first unit in unitList, which must not
                // be empty.
                procPosX = this.unitList[0].GetMapPosX();
                procPosY = this.unitList[0].GetMapPosY();
                this.mapViewCTRL.ResetCursol(procPosX, procPosY);

                scriptFreeCursolMode = 10100;
                break;
            case 10100:
                i = this.gameSystemWork.scenarioIndex;
                // positionChangeFlag 0 leads to 11900, where confirm is never read, so units can
                // only be inspected. Other values lead to 11000, where units can be picked and
                // swapped. The unit map is rebuilt, and each unit's cursor 0 is shown and cursor 1
                // hidden. Swaps come back through here, so this also refreshes the state after
                // each swap.
                if (this.scenarioInfoData[i].positionChangeFlag == 0)
                {
                    scriptFreeCursolMode = 11900;
                }
                else
                {
                    scriptFreeCursolMode = 11000;
                }

                this.waitFlame = 8;

                // ユニット在室情報の作成
                this.unitManager.MakeUnitMap(this.mapInfo, 0);

                // ユニットカーソルリセット
                i = this.unitList.Count;
                for (ii = 0; ii < i; ii++)
                {
                    this.unitManager.SetSelectedCursol(this.unitList[ii].GetUnitCTRLIndex(), 0, true);
                    this.unitManager.SetSelectedCursol(this.unitList[ii].GetUnitCTRLIndex(), 1, false);
                }
                break;

            // カーソル移動
            case 11000:
            case 11500:
            case 11900:
                // Free-cursor loop for 11000 (nothing picked), 11500 (a unit picked) and 11900
                // (inspect only). While GetCursolMode is not 0, no input is read.
                if (this.mapViewCTRL.GetCursolMode() != 0)
                {
                    break;
                }

                //  フリーカーソル移動
                ii = this._sysCTRL.Get_DigitalStick(0);
                iii = this._sysCTRL.Get_Button(0, 7);
                procPosX = procPosY = 0;
                // Bit 0 sets y −1, bit 1 y +1, bit 2 x −1 and bit 3 x +1. Later checks win, so
                // bits 0 and 1 together give y +1, and bits 2 and 3 together give x +1. Holding
                // button 7 passes 2 instead of 8 to Set_CursolMove.
                if ((ii & (1 << 0)) != 0)
                {
                    procPosY = -1;
                }
                if ((ii & (1 << 1)) != 0)
                {
                    procPosY = 1;
                }
                if ((ii & (1 << 2)) != 0)
                {
                    procPosX = -1;
                }
                if ((ii & (1 << 3)) != 0)
                {
                    procPosX = 1;
                }

                if (procPosX != 0 || procPosY != 0)
                {
                    targetUnitIndex = 8;

                    if (iii != 0)
                    {
                        targetUnitIndex = 2;
                    }
                    this.mapViewCTRL.Set_CursolMove(procPosX, procPosY, targetUnitIndex, 1);

                    // While the cursor moves in 11500, the picked unit's field info stays shown
                    // (freeCursolWindow 1); in the other modes the info window closes (0). The
                    // terrain window closes on every move and reopens once the cursor rests.
                    if (scriptFreeCursolMode == 11500)
                    {
                        this.freeCursolWindow = 1;

                        this.windowManager.SetUnitInfoMenu_FieldInfo(this.selectedUnitCTRL);
                    }
                    else
                    {
                        this.freeCursolWindow = 0;

                        this.windowManager.CloseUnitInfo();
                    }

                    this.windowManager.CloseMapAttributeWindow();
                }
                else
                {
                    // Button 1 with no stick input. In 11500 it drops the pick and returns to
                    // 11000. Otherwise it hides every unit's cursors 0 and 1, closes the info,
                    // commander-change and terrain windows, opens page 1 of the standby menu and
                    // returns to 1000.
                    iii = this._sysCTRL.Get_Button(0, 1);
                    if (iii == 1)
                    {
                        // 情報ウインドウをクローズする
                        if (scriptFreeCursolMode == 11500)
                        {
                            this.freeCursolWindow = 0;

                            this.windowManager.CloseUnitInfo();

                            this.unitManager.SetSelectedCursol(this.selectedUnitCTRL.GetUnitCTRLIndex(), 1, false);
                            this.selectedUnitCTRL = null;

                            this.waitFlame = 10;
                            scriptFreeCursolMode = 11000;
                        }
                        else
                        {
                            ii = this.unitList.Count;
                            for (i = 0; i < ii; i++)
                            {
                                this.unitManager.SetSelectedCursol(this.unitList[i].GetUnitCTRLIndex(), 0, false);
                                this.unitManager.SetSelectedCursol(this.unitList[i].GetUnitCTRLIndex(), 1, false);
                            }

                            this.freeCursolWindow = 0;
                            this.windowManager.CloseUnitInfo();
                            this.windowManager.CloseCommanderChange();
                            this.windowManager.CloseMapAttributeWindow();

                            // 待機メニュー
                            this.windowManager.SetActiveChangeStandbyMenu(true);
                            this.windowManager.SetStandbyMenu(1);

                            this.ClearInformation(34, -1);

                            this.infomationUnitBack = null;
                            this.gameUnitArea = 0;

                            scriptFreeCursolMode = 1000;
                        }
                        this.soundCTRL.Audio_PlaySE(StSound.SE_CANCEL_A);
                    }
                    else
                    {
                        // カメ座標を取得して、座標にいるユニットのIndex値を取得
                        procPosX = this.gameSystemWork.mapCursol_X = this.mapViewCTRL.GetCursolPosX();
                        procPosY = this.gameSystemWork.mapCursol_Y = this.mapViewCTRL.GetCursolPosY();
                        targetUnitIndex = this.mapInfo.unitLocation[procPosY, procPosX];

                        // Once the cursor rests, the terrain window is filled from mapData at [y,
                        // x], with the name in StWork.selectLanguage.
                        if (this.windowManager.CheckMapAttributeWindow() == false)
                        {
                            targetPosY = this.mapInfo.mapData[procPosY, procPosX].iconNumber;

                            this.windowManager.SetMapAttributeWindow(18, this.mapInfo.mapData[procPosY, procPosX].name[StWork.selectLanguage], targetPosY, this.mapInfo.mapData[procPosY, procPosX].hitCorrect, this.mapInfo.mapData[procPosY, procPosX].defence);
                        }

                        // procPosY is reused as the confirm flag. It stays 0 in 11900, so confirm
                        // does nothing there.
                        procPosY = 0;
                        // 情報ウインドウを開く処理
                        if (scriptFreeCursolMode != 11900)
                        {
                            procPosY = this._sysCTRL.Get_Button(0, 2);
                        }

                        if (procPosY == 1)
                        {
                            // スペシャル：フリーカーソル情報のあるユニットを指定する処理
                            if (targetUnitIndex >= 0)
                            {
                                // Only units with player type 0 and category 0 respond to confirm.
                                // In 11000 the unit is picked: cursor 1 shows on it, it becomes
                                // selectedUnitCTRL and the mode turns to 11500. In 11500,
                                // confirming on the picked unit itself does nothing.
                                temporaryUnitCTRL = this.unitManager.GetUnitCTRL(targetUnitIndex);

                                if (temporaryUnitCTRL.GetPlayerType() == 0)
                                {
                                    if (temporaryUnitCTRL.GetUnitCategory() == 0)
                                    {
                                        this.waitFlame = 10;

                                        if (scriptFreeCursolMode == 11000)
                                        {
                                            this.unitManager.SetSelectedCursol(targetUnitIndex, 1, true);
                                            this.selectedUnitCTRL = this.unitManager.GetUnitCTRL(targetUnitIndex);

                                            this.soundCTRL.Audio_PlaySE(StSound.SE_CHECK_OK_M);
                                            scriptFreeCursolMode = 11500;
                                        }
                                        else
                                        {
                                            // 前ユニットとの座標置換え
                                            procPosY = this.selectedUnitCTRL.GetUnitCTRLIndex();
                                            if (procPosY != targetUnitIndex)
                                            {
                                                // Swap with a different unit: both cursors 1 are
                                                // hidden, then the two units exchange map position
                                                // and facing. Each value is read into a local first,
                                                // so nothing is lost.
                                                this.unitManager.SetSelectedCursol(this.selectedUnitCTRL.GetUnitCTRLIndex(), 1, false);
                                                this.unitManager.SetSelectedCursol(targetUnitIndex, 1, false);

                                                this.targetUnitCTRL = this.unitManager.GetUnitCTRL(targetUnitIndex);

                                                procPosX = this.selectedUnitCTRL.GetMapPosX();
                                                procPosY = this.selectedUnitCTRL.GetMapPosY();
                                                i = this.selectedUnitCTRL.GetMapDirection();
                                                targetPosX = this.targetUnitCTRL.GetMapPosX();
                                                targetPosY = this.targetUnitCTRL.GetMapPosY();
                                                ii = this.targetUnitCTRL.GetMapDirection();

                                                this.selectedUnitCTRL.SetMapPosX(targetPosX);
                                                this.selectedUnitCTRL.SetMapPosY(targetPosY);
                                                this.selectedUnitCTRL.SetMapDirection(ii);

                                                this.targetUnitCTRL.SetMapPosX(procPosX);
                                                this.targetUnitCTRL.SetMapPosY(procPosY);
                                                this.targetUnitCTRL.SetMapDirection(i);

                                                // リストの置換処理
                                                procPosX = procPosY = -1;
                                                // Finds the unitList slots of both units and
                                                // exchanges them, stopping once both are found. The
                                                // exchange needs both units to be present in
                                                // unitList.
                                                ii = this.unitList.Count;

                                                for (i = 0; i < ii; i++)
                                                {
                                                    if (this.unitList[i] == this.selectedUnitCTRL)
                                                    {
                                                        procPosX = i;
                                                    }
                                                    if (this.unitList[i] == this.targetUnitCTRL)
                                                    {
                                                        procPosY = i;
                                                    }

                                                    if (procPosX >= 0 && procPosY >= 0)
                                                    {
                                                        break;
                                                    }
                                                }

                                                temporaryUnitCTRL = this.unitList[procPosX];
                                                this.unitList[procPosX] = this.unitList[procPosY];
                                                this.unitList[procPosY] = temporaryUnitCTRL;

                                                // ユニットの傭兵位置も変更する
                                                iii = this.eventWork[1];
                                                // Mercenaries of both units are repositioned after
                                                // the list swap, using the same eventData entry as
                                                // the purchase path. Map effect 4 plays at each
                                                // unit's view position, info overlays are cleared,
                                                // and the mode goes to 10100, which rebuilds the
                                                // unit map and resets the cursors.
                                                this.unitManager.ChangeMercenaryPositionFromUnitList(this.unitList, this.selectedUnitCTRL, this.gameSystemWork.scenarioNumber, this.eventData[iii].command[1], this.mapInfo);
                                                this.unitManager.ChangeMercenaryPositionFromUnitList(this.unitList, this.targetUnitCTRL, this.gameSystemWork.scenarioNumber, this.eventData[iii].command[1], this.mapInfo);

                                                procPosX = this.selectedUnitCTRL.GetMapViewX();
                                                procPosY = this.selectedUnitCTRL.GetMapViewY();
                                                this.SetMapEffect(4, procPosX, procPosY, 0x00000000);

                                                targetPosX = this.targetUnitCTRL.GetMapViewX();
                                                targetPosY = this.targetUnitCTRL.GetMapViewY();
                                                this.SetMapEffect(4, targetPosX, targetPosY, 0x00000000);

                                                this.ClearInformation(2, -1);
                                                this.infomationUnitBack = null;

                                                scriptFreeCursolMode = 10100;
                                                this.freeCursolWindow = 0;
                                                this.windowManager.CloseUnitInfo();

                                                this.soundCTRL.Audio_PlaySE(StSound.SE_CHECK_OK_L);
                                            }
                                        }
                                    }
                                }
                            }
                        }
                        else
                        {
                            if (targetUnitIndex >= 0)
                            {
                                // Without confirm, resting on a unit shows info. Outside 11500,
                                // state 0 opens that unit's field info and sets freeCursolWindow
                                // to 1. In 11500 with state 1, resting on a unit other than the
                                // picked one opens SetUnitInfoMenu_SwapInfo for both and sets the
                                // state to 2. The next cursor move sets it back.
                                if (this.freeCursolWindow == 0)
                                {
                                    if (scriptFreeCursolMode != 11500)
                                    {
                                        this.freeCursolWindow = 1;

                                        this.windowManager.SetUnitInfoMenu_FieldInfo(this.unitManager.GetUnitCTRL(targetUnitIndex));
                                    }
                                }
                                else if (this.freeCursolWindow == 1 && scriptFreeCursolMode == 11500)
                                {
                                    // ユニットの上にカーソルが移動した
                                    procPosY = this.selectedUnitCTRL.GetUnitCTRLIndex();
                                    if (procPosY != targetUnitIndex)
                                    {
                                        this.freeCursolWindow = 2;

                                        this.windowManager.SetUnitInfoMenu_SwapInfo(this.selectedUnitCTRL, this.unitManager.GetUnitCTRL(targetUnitIndex));
                                    }
                                }
                            }
                        }
                    }
                }
                break;

            case 12000:
                this.mapViewCTRL.SetMapCursolDummyActive(true);

                // Vicinity map. The cursor position is saved in moveCancelX/Y, the same fields the
                // pan in 300 uses. The view centers at x 15 with y clamped to 7..22, so a cursor
                // at y 3 opens at y 7. The camera zooms out to 1080, as in 300.
                this.moveCancelX = procPosX = this.mapViewCTRL.GetCursolPosX();
                this.moveCancelY = procPosY = this.mapViewCTRL.GetCursolPosY();

                if (procPosY <= 6)
                {
                    procPosY = 7;
                }
                if (procPosY >= 23)
                {
                    procPosY = 22;
                }

                this.mapViewCTRL.ResetCursol(15, procPosY);
                windowManager.CloseStandbyMenu();
                this.ClearInformation(13, -1);

                this.windowManager.SetVicinityMap();

                this.mapViewCTRL.SetVisibleCursol(false);

                this.mainCamera.orthographicSize = 1080.0f;
                this.mapViewCTRL.SetRtObjectCameraSize(1080, 2.0f);

                scriptFreeCursolMode = 12100;
                break;
            case 12100:
                // Only vertical scrolling is allowed, with 4 as Set_CursolMove's third argument,
                // and only while y stays within 7..22: up needs y ≥ 8 and down needs y ≤ 21. With
                // no stick input, button 11 or 1 restores the cursor and camera and returns to the
                // mode saved in eventWork[2], reopening the standby menu when that mode is 1000.
                ii = this._sysCTRL.Get_DigitalStick(0);

                procPosX = procPosY = 0;

                iii = this.mapViewCTRL.GetCursolPosY();
                if ((ii & (1 << 0)) != 0 && iii >= 8)
                {
                    procPosY = -1;
                }
                if ((ii & (1 << 1)) != 0 && iii <= 21)
                {
                    procPosY = 1;
                }

                if (procPosY != 0)
                {
                    ii = 4;
                    this.mapViewCTRL.Set_CursolMove(procPosX, procPosY, ii, 1);
                }
                else
                {
                    ii = this._sysCTRL.Get_Button(0, 11);
                    iii = this._sysCTRL.Get_Button(0, 1);
                    if (ii != 1 && iii != 1)
                    {
                        break;
                    }

                    this.mapViewCTRL.SetMapCursolDummyActive(false);
                    this.windowManager.CloseVicinityMap();

                    this.mapViewCTRL.ResetCursol(this.moveCancelX, this.moveCancelY);
                    this.mapViewCTRL.SetVisibleCursol(true);

                    this.mainCamera.orthographicSize = 540.0f;
                    this.mapViewCTRL.SetRtObjectCameraSize(540, 1.0f);

                    scriptFreeCursolMode = this.eventWork[2];
                    if (scriptFreeCursolMode == 1000)
                    {
                        // 待機メニュー
                        this.windowManager.SetActiveChangeStandbyMenu(true);
                        this.windowManager.SetStandbyMenu(0);
                    }
                }
                break;


            // 勝利演出
            case 20000:
                // Victory sequence: 20000 sets phase 0 and transition (0, 0), and each later step
                // waits for button 2 or 1.
                gameMapModePhase = 0;
                transitionCTRL.SetTransitionAnime(0, 0);

                scriptFreeCursolMode = 20100;
                break;
            case 20100:
                ii = this._sysCTRL.Get_Button(0, 2);
                iii = this._sysCTRL.Get_Button(0, 1);
                if (ii != 1 && iii != 1)
                {
                    break;
                }

                // The scenario's clearReward is added to money and shown in message window 10. It
                // is paid once, on the press that leaves 20100.
                iii = this.gameSystemWork.scenarioIndex;
                StWork.AddMoney(this.scenarioInfoData[iii].clearReward);

                targetUnitIndex = this.scenarioInfoData[iii].clearReward;
                this.windowManager.SetScenarioMessageWindow(10, targetUnitIndex, null, 0, 0, 0);

                this.soundCTRL.Audio_PlaySE(StSound.SE_JINGLE_MONEYGET);
                scriptFreeCursolMode = 20200;
                break;
            case 20200:
                ii = this._sysCTRL.Get_Button(0, 2);
                iii = this._sysCTRL.Get_Button(0, 1);
                if (ii != 1 && iii != 1)
                {
                    break;
                }

                // Closes the reward message and opens the MVP result. waitFlame 90 here is longer
                // than the 8 or 10 set elsewhere.
                this.windowManager.CloseSystemMessageWindow();

                this.windowManager.SetResultMVP();
                this.soundCTRL.Audio_PlaySE(StSound.SE_CHECK_OK_M);

                this.waitFlame = 90;
                scriptFreeCursolMode = 20300;
                break;

            case 20300:
                // MVP
                this.soundCTRL.Audio_PlaySE(StSound.SE_JINGLE_MVPGET);

                this.windowManager.SetResultMVPInfo();

                // MVP獲得時の台詞
                iii = this.playerUnitCTRL.GetTalkID();
                // A negative talk id falls back to animeFileName parsed as an int; int.Parse
                // throws a FormatException if that name is not a number. Random.Range with int
                // arguments excludes the upper bound, so the voice line is 104 or 105.
                if (iii < 0)
                {
                    iii = int.Parse(this.playerUnitCTRL.charactorData.animeFileName);
                }
                ii = Random.Range(0, 2);
                this.soundCTRL.Audio_PlaySystemVoice(iii, 104 + ii, 0);

                this.waitFlame = 8;
                scriptFreeCursolMode = 20400;
                break;
            case 20400:
                ii = this._sysCTRL.Get_Button(0, 2);
                iii = this._sysCTRL.Get_Button(0, 1);
                if (ii != 1 && iii != 1)
                {
                    break;
                }

                // Confirm starts the outgoing transition (phase 2000, transition (0, 2)). 20500
                // then stops the voice, closes the result window and returns -1.
                this.soundCTRL.Audio_PlaySE(StSound.SE_CHECK_OK_M);
                this.gameMapModePhase = 2000;
                this.transitionCTRL.SetTransitionAnime(0, 2);

                scriptFreeCursolMode = 20500;
                break;
            case 20500:
                this.soundCTRL.Audio_StopVoice();

                this.windowManager.CloseResultTop();

                scriptFreeCursolMode = -1;
                break;
        }

        return scriptFreeCursolMode;
    }
}
