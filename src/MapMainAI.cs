/*
 * Runs a computer-controlled turn as a state machine keyed on freeCursolMode. Each call of
 * Update_AI does the work of the current mode, usually sets the next mode, and returns it. A
 * unit's turn goes from picking the unit (1000), through target and route choice (1050 to 1810),
 * to a step-by-step walk (3000, 3100). It then attacks or casts (4000 or 5000 onward), shows
 * experience windows, and passes through 8000 and checkpoint 100 to the next unit. Modes 0 and 100
 * to 600 are checkpoints where scripted events may interrupt. The fields selectedUnitCTRL,
 * targetUnitCTRL, unitList, battleSceneInfo and magicSceneInfo carry data between modes.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
/* ------------------------------------------ */
/*                                            */
/*   マップメイン                             */
/*                                            */
/*                                            */
/*                                            */
/*                                            */
/*                                            */
/* ------------------------------------------ */
public partial class MapMain : MonoBehaviour
{
    //------------------------------------------
    //       戦闘 : プレイヤーAI
    //------------------------------------------
    public int Update_AI() {
        // These scratch integers change meaning from case to case and hold nothing between calls.
        // Anything a later mode needs is written to a field before the mode changes.
        int i, ii, iii, j, k, l, pt, x, y, tmp;
        // A case that breaks without assigning freeCursolMode runs again on the next call. The
        // animation, input and event-wait steps rely on this to spread their work over several
        // calls.
        switch( freeCursolMode ) {
            // Checkpoint modes share one body. The inner switch maps each one to an EventCheck
            // kind: 0 to 1, 100 to 4, 200 to 5, 300 to 2, 400 to 3, and 500 and 600 to 12. Mode 10
            // has no entry there, so x stays 0 and it goes straight on to the mode choice.
            case 0 :
            case 10 :
            case 100 :
            case 200 :
            case 300 :
            case 400 :
            case 500 :
            case 600 :
                x = 0;
                switch( freeCursolMode )
                {
                    case 0 :
                        //強制的にイベントチェック
                        x = EventCheck( 1 );
                        break;
                    case 100 :
                        //強制的にイベントチェック
                        x = EventCheck( 4 );
                        break;
                    case 200 :
                        //強制的にイベントチェック
                        x = EventCheck( 5 );
                        break;
                    case 300 :
                        //強制的にイベントチェック
                        x = EventCheck( 2 );
                        break;
                    case 400 :
                        //強制的にイベントチェック
                        x = EventCheck( 3 );
                        break;
                    case 500 :
                    case 600 :
                        //強制的にイベントチェック
                        x = EventCheck( 12 );
                        break;
                }
                // When an event fires, the mode is left unchanged, so the same checkpoint repeats
                // on later calls until EventCheck returns 0. eventRunFlag stays 1 across those
                // calls and is cleared only once the checkpoint passes. This is what lets the 300
                // branch below tell that an event has just run.
                if( x != 0 ) {
                    eventRunFlag = 1;
                } else {
                    freeCursolWindow = 0;
                    //----- ユニットマップ作成
                    unitList = unitManager.GetUnitListByState( 1 );
                    unitManager.MakeUnitMap( mapInfo, 0 );

                    //----- モード切替
                    l = 1000;
                    switch( freeCursolMode ) {
                        case 0 :
                            l = 1000;
                            break;
                        case 10 :
                            l = 1000;
                            break;
                        case 100 :
                            l = 1000;
                            break;
                        case 200 :
                            l = 4500;
                            break;
                        case 300 :
                            l = 1050;
                            // The cursor is sent back to the selected unit through scriptScene 3
                            // only when an event ran at this checkpoint on an earlier call and
                            // that unit is still in state 1.
                            if( eventRunFlag == 1 && selectedUnitCTRL != null && selectedUnitCTRL.GetState() == 1 ) {
                                scriptMapCursol_X = selectedUnitCTRL.GetMapPosX();
                                scriptMapCursol_Y = selectedUnitCTRL.GetMapPosY();
                                gameSystemWork.scriptScene = 3;
                            }
                            // The selected unit may be null or out of state 1, for example after
                            // an event. In that case any reserved mercenary is dropped, waitFlame
                            // is set to 10, and the flow returns to 1000 to pick another unit.
                            x = 0;
                            if( selectedUnitCTRL == null ) {
                                x = 1;
                            }
                            if( selectedUnitCTRL != null && selectedUnitCTRL.GetState() != 1 ) {
                                x = 1;
                            }
                            if( x == 1 ) {
                                mercenaryAIUnitCTRL = null;                                     //傭兵が待機してる場合はクリアする
                                waitFlame = 10;
                                l = 1000;
                            }
                            break;
                        case 400 :
                            // The battle prepared before this checkpoint starts only if the
                            // attacker and its target are both still in state 1. Otherwise l keeps
                            // 1000, and the flow moves on to pick a unit without playing the
                            // battle.
                            if( selectedUnitCTRL != null && targetUnitCTRL != null && selectedUnitCTRL.GetState() == 1 && targetUnitCTRL.GetState() == 1 ) {
                                scriptMapCursol_X = targetUnitCTRL.GetMapPosX();
                                scriptMapCursol_Y = targetUnitCTRL.GetMapPosY();
                                gameSystemWork.scriptScene = 3;
                                l = 4000;
                            }
                            break;
                        case 500 :
                            l = 5900;
                            break;
                    }

                    //------ シナリオスペシャルイベントチェック
                    i = CheckScenarioSpecialEvent( freeCursolMode );
                    if( i != 0 ) {
                        l = 500;
                    }

                    // Move ranges are redrawn only while gameUnitArea is 1. Modes 3200, 4500 and
                    // 5900 check the same flag before calling ChangeUnitMoveRange.
                    if( l != 500 && gameUnitArea == 1 ) {
                        //----- 移動範囲リフレッシュ
                        ChangeUnitMoveRange();
                    }

                    //----- モードセット
                    eventRunFlag = 0;
                    freeCursolMode = l;
                }
                break;

            //-----------------------------
            //   フェーズ開始
            //-----------------------------
            case 1000 :
                // When playerPhaseAIUnitCTRL is set, the list comes from GetUnitListByUnit for
                // that unit. If that list is empty, gameMode becomes 0 and the field is cleared.
                // The break then leaves the mode at 1000, so the next call takes the other branch
                // and lists units by move state for the current gamePhase.
                if( playerPhaseAIUnitCTRL != null ) {
                    unitList = unitManager.GetUnitListByUnit( playerPhaseAIUnitCTRL, 3, 0 );
                    if( unitList.Count <= 0 )
                    {
                        gameSystemWork.gameMode = 0;
                        playerPhaseAIUnitCTRL = null;
                        break;
                    }
                } else {
                    unitList = unitManager.GetUnitListByMoveState( gameSystemWork.gamePhase );
                }
                // An empty list means no unit of this phase is left to act, so the phase ends at
                // 9000.
                if( unitList.Count <= 0 ) {
                    freeCursolMode = 9000;
                } else {
                    // A mercenary reserved in mode 1710 takes priority over the head of the list.
                    // The blocking unit therefore moves before the unit whose route it was in.
                    if( mercenaryAIUnitCTRL == null )
                    {
                        selectedUnitCTRL = unitList[0];
                        Debug.Log( "[ ★★★★★ AI 開始 : " + selectedUnitCTRL.GetCharactorName() + " / unitCTRL index = " + selectedUnitCTRL.GetUnitCTRLIndex() );
                    }
                    else
                    {                                                                   //リザーブバトルユニットをリストトップにセット
                        selectedUnitCTRL = mercenaryAIUnitCTRL;                                             //リザーブバトルユニット
                        Debug.Log( "[ ★★★★★ AI 開始 傭兵を先に動かす : " + selectedUnitCTRL.GetCharactorName() + " / unitCTRL index = " + selectedUnitCTRL.GetUnitCTRLIndex() );
                    }
                    eventRunFlag = 0;
                    // Planning passes through checkpoint 300 first. eventRunFlag is cleared so
                    // that checkpoint does not take a leftover flag as an event it just ran.
                    freeCursolMode = 300;
                }
                break;

            //-----------------------------
            //   フェーズ中
            //-----------------------------
            case 1050 :
                //----- ユニットマップ作成
                unitManager.MakeUnitMap( mapInfo, 0 );
                // This is the same vanished-unit test as in checkpoint 300. A missing selected
                // unit, or one not in state 1, drops the reserved mercenary and returns to 1000.
                x = 0;
                if( selectedUnitCTRL == null ) {
                    x = 1;
                }
                if( selectedUnitCTRL != null && selectedUnitCTRL.GetState() != 1 ) {
                    x = 1;
                }
                if( x == 1 ) {
                    mercenaryAIUnitCTRL = null;                                     //傭兵が待機してる場合はクリアする
                    waitFlame = 10;
                    freeCursolMode = 1000;
                } else {
                    //----- AI自動変更
                    CheckAutoChangeAI( selectedUnitCTRL );
                    //----- カーソル位置セット
                    scriptMapCursol_X = selectedUnitCTRL.GetMapPosX();
                    // The cursor is sent to the acting unit through scriptScene 3 before any
                    // decision is made, right after CheckAutoChangeAI has run on it.
                    scriptMapCursol_Y = selectedUnitCTRL.GetMapPosY();
                    gameSystemWork.scriptScene = 3;
                    //----- 特殊依存チェック
                    x = selectedUnitCTRL.GetMagicEffect( 0 );                           //睡眠
                    iii = selectedUnitCTRL.GetMagicEffect( 2 );                               //魅了
                    if( x != 0 || iii != 0 ) {
                        freeCursolMode = 8000;
                    } else {
                        if( selectedUnitCTRL.GetCommandType() == 3 ) {
                            freeCursolMode = 8000;
                        } else {
                            // A non-null mercenaryAIUnitCTRL here means the selected unit is the
                            // reserved mercenary chosen at 1000. It gets a step-aside move instead
                            // of target logic.
                            if( mercenaryAIUnitCTRL == null ) {                     //傭兵ユニットではない敵
                                //----- 目標ユニットの有無を調べる
                                targetUnitCTRL = null;
                                // CheckAITarget picks the plan for an ordinary unit. 0 means
                                // search for a target (1100), 1 means chase the unit index from
                                // GetAITargetUnit (1200), and 2 means head for the stored goal
                                // cell (1300). Any other result assigns no mode, so 1050 runs
                                // again on the next call.
                                x = CheckAITarget( selectedUnitCTRL );
                                if( x == 0 ) {
                                    Debug.Log( "[ ★★★★★ AI Check : 1050->1100 target mode = 対象を自動選択" );
                                    freeCursolMode = 1100;             //目標ユニットの決定
                                }
                                if( x == 1 ) {
                                    targetUnitCTRL = unitManager.GetUnitCTRL( selectedUnitCTRL.GetAITargetUnit() );
                                    Debug.Log( "[ ★★★★★ AI Check : 1050->1200 target mode = 目標ユニットがあるのでさっそく移動 :" + targetUnitCTRL.GetCharactorName() );
                                    freeCursolMode = 1200;                             //目標ユニットのさっそく移動
                                }
                                if( x == 2 ) {
                                    Debug.Log( "[ ★★★★★ AI Check : 1050->1300 target mode = 目標地形があるのでさっそく移動" );
                                    freeCursolMode = 1300;                           //目標地形のさっそく移動
                                }
                            } else {
                                //----- 今から移動しようとしてる敵の邪魔なのでとりあえず移動する
                                j = selectedUnitCTRL.GetMapPosX();
                                k = selectedUnitCTRL.GetMapPosY();
                                iii = selectedUnitCTRL.GetMoveRange( 1 );
                                gameLogic.MoveRangeCheck( selectedUnitCTRL, 0, 0, null, iii );
                                gameLogic.UnitPut_AttributeCheck( ref j, ref k, selectedUnitCTRL.GetMoveType(), mapInfo, 1 );
                                targetUnitCTRL = null;
                                selectedUnitCTRL.SetAIPosX( j );
                                selectedUnitCTRL.SetAIPosY( k );
                                Debug.Log( "[ ★★★★★ AI Check : 1050->1700 target mode = 指揮官の移動の邪魔なのでとりあえず移動 (" + j + "," + k + ")" );
                                freeCursolMode = 1700;                             //移動をチェック
                            }
                        }
                    }
                }
                break;

            //-----------------------------
            //   目標ユニットの決定
            //-----------------------------
            case 1100 :
                //----- 通常攻撃対象ユニットを検索する
                unitList = unitManager.SearchNormalTarget_AI( selectedUnitCTRL, mapInfo, 1 );
                // An empty search result ends the whole phase at 9000, not only this unit's
                // action. No further unit of this phase is picked in this loop.
                if( unitList.Count <= 0 ) {
                    Debug.Log( "[ ★★★★★ AI Check : 1100 = 攻撃対象が無い場合はフェーズ終了" );
                    freeCursolMode = 9000;
                } else {
                    //----- AI対象のユニットを順位でソートする
                    SelectAITarget( selectedUnitCTRL );
                    // unitList is read again after SelectAITarget and can come back empty. In that
                    // case the AI target index is cleared to -1 and the goal is set to the unit's
                    // own cell. The flow still goes to 1200, so a spell or an attack from where
                    // the unit stands can be chosen.
                    if( unitList.Count <= 0 ) {
                        targetUnitCTRL = null;                                         //ターゲットユニットクリア
                        selectedUnitCTRL.SetAITargetUnit( -1 );                   //AIターゲットユニットクリア
                        selectedUnitCTRL.SetAIPosX( selectedUnitCTRL.GetMapPosX() );          //AIターゲットX座標クリア
                        selectedUnitCTRL.SetAIPosY( selectedUnitCTRL.GetMapPosY() );          //AIターゲットY座標クリア
                        Debug.Log( "[ ★★★★★ AI Check : 1100 = 狙える敵がいない" );
                    } else {
                        // The head of the ordered list becomes the target. Its current cell
                        // becomes the goal that the route modes 1700 to 1810 steer toward.
                        targetUnitCTRL = unitList[0];                                  //ターゲットユニットセット
                        selectedUnitCTRL.SetAITargetUnit( targetUnitCTRL.GetUnitCTRLIndex() );    //AIターゲットユニットセット
                        selectedUnitCTRL.SetAIPosX( targetUnitCTRL.GetMapPosX() );            //AIターゲットX座標セット
                        selectedUnitCTRL.SetAIPosY( targetUnitCTRL.GetMapPosY() );            //AIターゲットY座標セット
                        Debug.Log( "[ ★★★★★ AI Check : 1100 = targetUnitCTRL は " + targetUnitCTRL.GetCharactorName() + " に決定 / X=" + targetUnitCTRL.GetMapPosX() + " / Y=" + targetUnitCTRL.GetMapPosY() );
                    }
                    freeCursolMode = 1200;                             //移動開始
                }
                break;

            //-----------------------------
            //   移動を考える
            //-----------------------------
            case 1200 :
            // Modes 1200 and 1300 are handled alike; they differ only in how the goal was set.
            // Casting is decided first. CheckMagicUseAI is called with pt 0, and a
            // selectedMagicNumber of 0 or more sends the flow to 5000 with waitFlame 10.
            case 1300 :
                //------ 魔法を使うか決定
                pt = 0;
                CheckMagicUseAI( selectedUnitCTRL, pt );
                if( selectedMagicNumber >= 0 ) {                                                                                                                                        //魔法を使う
                    waitFlame = 10;
                    freeCursolMode = 5000;                                                                                                                             //カーソル移動開始
                } else {                                                                                                                                                                //魔法を使わない
                    //----- ユニットマップ作成
                    unitManager.MakeUnitMap( mapInfo, 0 );
                    // Attack before moving. CheckAttackUnitAI returns 1 to attack targetUnitCTRL
                    // and 2 to attack unitList[0] instead; 0 or less means move first. The battle
                    // info is built now, and checkpoint 400 then starts the animation at 4000 if
                    // both units are still alive.
                    x = CheckAttackUnitAI( selectedUnitCTRL, targetUnitCTRL, mapInfo );                                                                                                  //攻撃できるかチェック
                    if( x >= 1 ) {
                        if( x == 2 ) {
                            targetUnitCTRL = unitList[0];                                                                                                                                 //ターゲットユニットセット
                        }
                        battleSceneInfo = battleSceneManager.MakeBattleSceneInfo( selectedUnitCTRL, targetUnitCTRL, mapInfo, 0, mapViewCTRL.GetMapViewPosX(), mapViewCTRL.GetMapViewPosY(), 1 );                       //バトル情報
                        battleSceneMode = 0;
                        freeCursolMode = 400;
                        Debug.Log( "[ ★★★★★ AI Check 移動前に攻撃したい : " + freeCursolMode + " / " + selectedUnitCTRL.GetCharactorName() + " → " + targetUnitCTRL.GetCharactorName() );
                    } else {                                                                                                                                                                //攻撃できないので移動
                        freeCursolMode = 1700;                                                                                                                                       //移動をチェック
                        Debug.Log( "[ ★★★★★ AI Check 移動前に攻撃出来ない : " + freeCursolMode + " / " + selectedUnitCTRL.GetCharactorName() );
                    }
                }
                break;

            //-----------------------------
            //   AIの状態変化をチェック
            //-----------------------------
            case 1700 :
            case 1710 :
                // The AI's move allowance: moveFlag 0 gives 0, and moveFlag 3 to 7 subtracts
                // moveFlag minus 2 with a floor of 1; any other flag keeps the unit's range.
                // Example: range 5 with moveFlag 4 gives 5 - 2 = 3. Range 2 with moveFlag 7 gives
                // 2 - 5 = -3, which is raised to 1. Modes 1800 and 1810 repeat this calculation,
                // so the two copies must stay identical.
                k = selectedUnitCTRL.GetAINumber();
                pt = selectedUnitCTRL.GetMoveRange( 1 );
                if( AIData[k].moveFlag == 0 ) {                         //AIによる移動無し
                    pt = 0;
                } else {
                    if( AIData[k].moveFlag >= 3 && AIData[k].moveFlag <= 7 ) {                    //AIによる特殊移動
                        pt -= AIData[k].moveFlag - 2;
                        if( pt <= 0 ) {
                            pt = 1;
                        }
                    }
                }
                Debug.Log( "[ ★★★★★ AI Check : " + freeCursolMode + " / AI number=" + k + " / MoveRange=" + pt + " / AIData[i].moveFlag=" + AIData[k].moveFlag );

                //----- 最終的な移動経路を調査する
                if( freeCursolMode == 1700 ) {
                    // The route is planned twice. 1700 searches with mode 2 and route flag 1,
                    // stores its end cell, and switches to 1710. 1710 searches with mode 1 and
                    // route flag 0, and the two end cells are compared there. A search result
                    // other than 1 ends the action at 8000.
                    i = gameLogic.MoveRangeCheck( selectedUnitCTRL, 0, 2, null, pt );                                                                              //移動範囲を調べる(バトルフラグ２)
                } else {
                    i = gameLogic.MoveRangeCheck( selectedUnitCTRL, 0, 1, null, pt );                                                                       //移動範囲を調べる(上の検索で無かった場合のみ実行)
                }

                if( i != 1 ) {
                    Debug.Log( "[ ★★★★★ AI Check : " + freeCursolMode + " = 移動エラー" );
                    freeCursolMode = 8000;
                } else {
                    j = selectedUnitCTRL.GetMapPosX();
                    k = selectedUnitCTRL.GetMapPosY();
                    x = selectedUnitCTRL.GetAIPosX();
                    y = selectedUnitCTRL.GetAIPosY();
                    // A negative goal coordinate skips routing. The flow goes to 3200, which
                    // checks for an attack from the current cell.
                    if( x <= -1 || y <= -1 ) {                                                                                  //目標座標がおかしい場合はとりあえず最終地点に移動
                        Debug.Log( "[ ★★★★★ AI Check : 移動先エラー : " + selectedUnitCTRL.GetCharactorName() + "+" + selectedUnitCTRL.GetClassName() + " / moverange=" + pt + " / target posX=" + x + " / posY=" + y );
                        freeCursolMode = 3200;
                    } else {                                                                                                    //移動してみる
                        if( freeCursolMode == 1700 ) {
                            l = gameLogic.MoveRangeMakeRoute_AI( selectedUnitCTRL, j, k, pt, x, y, 1 );
                        } else {
                            l = gameLogic.MoveRangeMakeRoute_AI( selectedUnitCTRL, j, k, pt, x, y, 0 );
                            // In 1710, a result of -1 means a member unit is in the way. The cell
                            // from GetXPData and GetYPData is checked against the board and looked
                            // up with CheckUnitMemberPos. If a unit index is found and
                            // MapUnitCheck returns non-zero, that unit becomes the reserved
                            // mercenary and the flow returns to 1000. If MapUnitCheck returns 0,
                            // the reservation is dropped and l becomes 3, so the distance checks
                            // below treat the route as found.
                            if( l == -1 )                                                                                           //所属ユニットが移動できない場合は単独で再移動する
                            {
                                j = gameLogic.GetXPData();
                                k = gameLogic.GetYPData();
                                if( j >= 0 && k >= 0 && j < 30 && k < 30 ) {                                                           //MapData.mapSIZE_MAX_X=30 / MapData.mapSIZE_MAX_Y=30 ※ 40に増やしたら１箇所直す
                                    i = selectedUnitCTRL.CheckUnitMemberPos( j, k, 0 );
                                    if( i >= 0 ) {
                                        mercenaryAIUnitCTRL = unitManager.GetUnitCTRL( i );
                                        if( mercenaryAIUnitCTRL != null ) {
                                            pt = MapUnitCheck( mercenaryAIUnitCTRL );
                                            if( pt == 0 ) {                                                                                     //移動済みの傭兵の場合はリセットする
                                                mercenaryAIUnitCTRL = null;
                                                l = 3;
                                            } else {
                                                // This break leaves the whole switch, so the
                                                // distance logic below is skipped for this call and
                                                // 1000 moves the mercenary next.
                                                freeCursolMode = 1000;
                                                break;
                                            }
                                        }
                                    }
                                }
                            }
                        }
                        Debug.Log( "[ ★★★★★ AI Check : gameLogic.GetXPData()=" + gameLogic.GetXPData() + " / gameLogic.GetYPData()=" + gameLogic.GetYPData() + " / data=" + l );
                        // The 1700 pass only records its end cell in AI local slots 0 and 1. It
                        // writes 99 to both when l is 0 or less, which marks that no route was
                        // found. The comparison waits for the 1710 pass.
                        if( freeCursolMode == 1700 ) {
                            if( l <= 0 ) {
                                selectedUnitCTRL.SetAILocalData( 0, 99 );
                                selectedUnitCTRL.SetAILocalData( 1, 99 );
                            } else {
                                selectedUnitCTRL.SetAILocalData( 0, gameLogic.GetXPData() );
                                selectedUnitCTRL.SetAILocalData( 1, gameLogic.GetYPData() );
                            }
                            freeCursolMode = 1710;
                            Debug.Log( "[ ★★★★★ AI Check 再検索 : " + freeCursolMode );
                        } else {
                            Debug.Log( "[ ★★★★★ AI Check 移動先の選択: targetPos=(" + x + "," + y + ") : to (" + gameLogic.GetXPData() + "," + gameLogic.GetYPData() + ") / (" + selectedUnitCTRL.GetAILocalData( 0 ) + "," + selectedUnitCTRL.GetAILocalData( 1 ) + ")" );
                            //----- 数直線の距離をチェックする
                            iii = selectedUnitCTRL.CalcMapDistance( x, y );                                                       //ターゲットまでの距離
                            // Three distances decide the route. iii is the distance from the unit
                            // to the goal via CalcMapDistance. i is the Manhattan distance from
                            // the 1710 end cell to the goal, and ii is the same from the stored
                            // 1700 end cell. A missing route counts as 99. Example: goal (10,4)
                            // and 1710 end (7,4) give i = 3; 1700 end (8,6) gives ii = 2 + 2 = 4.
                            i = 99;
                            if( l > 0 ) {
                                j = gameLogic.GetXPData();
                                k = gameLogic.GetYPData();
                                if( x > j ) {
                                    i = x - j;
                                } else {
                                    i = j - x;
                                }
                                if( y > k ) {
                                    i += y - k;
                                } else {
                                    i += k - y;
                                }
                            }
                            ii = 99;
                            j = selectedUnitCTRL.GetAILocalData( 0 );                                                                     //次の移動位置をセット
                            k = selectedUnitCTRL.GetAILocalData( 1 );
                            if( j != 99 ) {
                                if( x > j ) {
                                    ii = x - j;
                                } else {
                                    ii = j - x;
                                }
                                if( y > k ) {
                                    ii += y - k;
                                } else {
                                    ii += k - y;
                                }
                            }

                            //----- 優先順位を決めて移動経路を決定する
                            j = 0;
                            // j works as a bit set: 1 if the 1710 end is closer to the goal than
                            // the unit is now, 2 if the 1700 end is closer, and 4 if neither is.
                            // It is -1 when neither pass found a route. Every value from 1 to 4
                            // passes the j >= 1 test, so only -1 leads to 3200 from here.
                            if( i == 99 && ii == 99 ) {
                                j = -1;                                                 //移動しない
                            } else {
                                if( i < iii ) { j = j + 1; }                            //今回の移動を採用
                                if( ii < iii ) { j = j + 2; }                       //次回の移動を採用
                                if( j == 0 ) {
                                    j = 4;                                              //移動しない 移動経路上に別の敵が来てるので移動保留
                                }
                            }
                            Debug.Log( "[ ★★★★★ AI Check : " + freeCursolMode + " = 移動判断 : i=" + i + " / ii=" + ii + " / data=" + l + " / dist=" + iii + " / dx=" + j );
                            // The closer end cell wins, and ties go to 1800. i >= ii means the
                            // 1700 end is no farther, so 1800 reruns that variant. With i = 3 and
                            // ii = 4 from the example, 1810 is chosen.
                            if( j >= 1 ) {                                              //どっちかの移動パターンを採用する
                                if( i >= ii ) {
                                    freeCursolMode = 1800;                    //移動実行
                                    j = selectedUnitCTRL.GetAILocalData( 0 );
                                    k = selectedUnitCTRL.GetAILocalData( 1 );
                                } else {
                                    freeCursolMode = 1810;             //移動他動
                                    j = gameLogic.GetXPData();
                                    k = gameLogic.GetYPData();
                                }
                            } else {                                                    //指定位置に移動できない
                                Debug.Log( "[ ★★★★★ AI Check : " + freeCursolMode + " = 指定位置への移動経路が無い / すでにその位置にいる" );
                                freeCursolMode = 3200;                                 //移動しない
                            }
                        }
                    }
                }
                break;

            //-----------------------------
            //   移動モード
            //-----------------------------
            case 1800 :
            case 1810 :
                // The chosen variant is searched and routed again with the same allowance as in
                // 1700. The route data that 3100 reads through MoveRangeGetMoveData therefore
                // comes from the last search before the walk.
                Debug.Log( "[ ★★★★★ AI Check : " + freeCursolMode + " = 移動開始" );
                //----- 移動範囲を調べる
                k = selectedUnitCTRL.GetAINumber();
                pt = selectedUnitCTRL.GetMoveRange( 1 );
                if( AIData[k].moveFlag == 0 ) {                         //AIによる移動無し
                    pt = 0;
                } else {
                    if( AIData[k].moveFlag >= 3 && AIData[k].moveFlag <= 7 ) {                    //AIによる特殊移動
                        pt -= AIData[k].moveFlag - 2;
                        if( pt <= 0 ) {
                            pt = 1;
                        }
                    }
                }
                Debug.Log( "[ ★★★★★ AI Check : " + freeCursolMode + " / AI number=" + k + " / MoveRange=" + pt + " / AIData[i].moveFlag=" + AIData[k].moveFlag );

                //----- 移動範囲を調べる(バトルフラグ２)
                if( freeCursolMode == 1800 ) {
                    i = gameLogic.MoveRangeCheck( selectedUnitCTRL, 0, 2, null, pt );
                } else {
                    i = gameLogic.MoveRangeCheck( selectedUnitCTRL, 0, 1, null, pt );                                                                       //移動範囲を調べる(上の検索で無かった場合のみ実行)
                }

                if( i != 1 ) {
                    Debug.Log( "[ ★★★★★ AI Check : " + freeCursolMode + " = 移動エラー" );
                    freeCursolMode = 8000;
                } else {
                    j = selectedUnitCTRL.GetMapPosX();
                    k = selectedUnitCTRL.GetMapPosY();
                    x = selectedUnitCTRL.GetAIPosX();
                    y = selectedUnitCTRL.GetAIPosY();
                    Debug.Log( "[ ★★★★★ AI Check : 移動データ : " + selectedUnitCTRL.GetCharactorName() + "+" + selectedUnitCTRL.GetClassName() + " / unit posX=" + j + " / posY=" + k + " / target posX=" + x + " / posY=" + y );
                    if( x <= -1 || y <= -1 ) {                                                                                  //目標座標がおかしい場合はとりあえず最終地点に移動
                        Debug.Log( "[ ★★★★★ AI Check : 移動先エラー : " + selectedUnitCTRL.GetCharactorName() + "+" + selectedUnitCTRL.GetClassName() + " / moverange=" + pt + " / target posX=" + x + " / posY=" + y );
                        freeCursolMode = 3200;
                    } else {                                                                                                    //移動してみる
                        if( freeCursolMode == 1800 ) {
                            l = gameLogic.MoveRangeMakeRoute_AI( selectedUnitCTRL, j, k, pt, x, y, 1 );
                        } else {
                            l = gameLogic.MoveRangeMakeRoute_AI( selectedUnitCTRL, j, k, pt, x, y, 0 );
                        }
                        // Only a route result of exactly 1 starts walking: the unit plays
                        // animation 3 and 3000 prepares the walk. Any other result skips movement
                        // and goes to 3200, where an attack from the current cell can still
                        // happen.
                        if( l == 1 ) {                                                                                          //移動できる
                            Debug.Log( "[ ★★★★★ AI Check : 移動可能" );
                            selectedUnitCTRL.PlayUnitAnime( 3, 0 );
                            freeCursolMode = 3000;
                        } else {                                                                                                //移動できない
                            Debug.Log( "[ ★★★★★ AI Check : 移動しない" );
                            freeCursolMode = 3200;
                        }
                    }
                }
                break;

            //-----------------------------
            //   移動モード
            //-----------------------------
            case 3000 :
                // The counters start at 0, so the first 3100 call skips the slide. With moveNext
                // at (0,0), it reads route data for the unit's own cell to get the first step. The
                // return value of DeleteUnitMoveRange is kept so 3200 knows whether to restore the
                // range display.
                moveTime = 0;
                moveCounter = 0;
                moveNextX = 0;
                moveNextY = 0;
                freeCursolMode = 3100;
                gameUnitAreaFlagBack = DeleteUnitMoveRange( selectedUnitCTRL, gameUnitArea );          //対象ユニットの移動範囲を消す
                mapViewCTRL.SetVisibleCursol( false );                                                                          //カーソル消す
                break;

            //-----------------------------
            //   移動モード
            //-----------------------------
            case 3100 :
                // The unit slides between cells: the offset is 120 / moveTime per counter tick
                // along the step direction. With moveTime 4, the counter runs 1, 2, 3, giving
                // offsets 30, 60 and 90; at 4 the else branch commits the cell. With moveTime 1 or
                // 0 this branch never runs, so the unit jumps a whole cell per call and the
                // division is never reached.
                if( moveCounter < moveTime ) {
                    selectedUnitCTRL.SetMapOffsetX( (120 / moveTime) * moveCounter * moveNextX );
                    selectedUnitCTRL.SetMapOffsetY( (120 / moveTime ) * moveCounter * moveNextY );
                    moveCounter++;
                } else {
                    j = selectedUnitCTRL.GetMapPosX();
                    k = selectedUnitCTRL.GetMapPosY();
                    // Route data is read for the cell being entered. A cameDirection of 255 ends
                    // the walk there. The unit gets idle animation 1 and move state 2, its offsets
                    // are cleared, the cursor is shown again, and the flow goes to 3200.
                    smapData = gameLogic.MoveRangeGetMoveData( j + moveNextX, k + moveNextY );
                    if( smapData.cameDirection == 255 ) {
                        Debug.Log( "[ ★★★★★ AI Check : " + freeCursolMode + " = 移動終了" );
                        selectedUnitCTRL.PlayUnitAnime( 1, 0 );
                        selectedUnitCTRL.SetMoveState( 2 );
                        selectedUnitCTRL.SetMapPos( j + moveNextX, k + moveNextY );
                        selectedUnitCTRL.SetMapOffsetX( 0 );
                        selectedUnitCTRL.SetMapOffsetY( 0 );
                        mapViewCTRL.SetVisibleCursol( true );                                                                   //カーソル表示
                        freeCursolMode = 3200;                                                                    //移動終了
                    } else {
                        selectedUnitCTRL.SetMapOffsetX( 0 );
                        selectedUnitCTRL.SetMapOffsetY( 0 );
                        selectedUnitCTRL.SetMapPos( j + moveNextX, k + moveNextY );
                        tmp = -1;
                        // Any other value gives the next step: 0 is (0,-1), 1 is (1,0), 2 is (0,1)
                        // and 3 is (-1,0). Facing is set only for horizontal steps, to 1 for value
                        // 1 and 0 for value 3. Vertical steps keep the current facing.
                        switch( smapData.cameDirection ) {
                            case 0 :
                                j = 0;
                                k = -1;
                                tmp = -1;
                                break;
                            case 1 :
                                j = 1;
                                k = 0;
                                tmp = 1;
                                break;
                            case 2 :
                                j = 0;
                                k = 1;
                                tmp = -1;
                                break;
                            case 3 :
                                j = -1;
                                k = 0;
                                tmp = 0;
                                break;
                        }
                        moveNextX = j;
                        moveNextY = k;
                        if( tmp != -1 ) {
                            selectedUnitCTRL.SetMapDirection( tmp );
                        }
                        // Each step defaults to four ticks. Holding button 7 gives one tick, or
                        // zero when StDebug.speedUp is 1, and a unit with a non-zero category
                        // always uses zero. The cursor moves by the same step and tick count, and
                        // the move sound plays once per cell.
                        moveTime = 4;
                        moveCounter = 1;

                        //ダッシュ移動モード判定
                        x = _sysCTRL.Get_Button( 0, 7 );
                        if( x != 0 ) {
                            moveTime = 1;
                            if( StDebug.speedUp == 1 ) {
                                moveTime = 0;
                            }
                        }
                        //移動音を鳴らす
                        soundCTRL.Audio_PlaySE( StSound.SE_UNITMOVE_NORMAL );
                        if( selectedUnitCTRL.GetUnitCategory() == 0 ) {
                            mapViewCTRL.Set_CursolMove( j, k, moveTime, 1 );                                                        //カーソルを次のマスの座標へ移動
                        } else {
                            //乗り物は素早く移動
                            moveTime = 0;
                            mapViewCTRL.Set_CursolMove( j, k, moveTime, 1 );                                                        //カーソルを次のマスの座標へ移動
                        }
                    }
                }
                break;



            //-----------------------------
            //   移動後の状態
            //-----------------------------
            case 3200 :
                // The move-range display hidden in 3000 is restored only if it was shown then. The
                // master range is refreshed while gameUnitArea is 1.
                if( gameUnitAreaFlagBack != 0 ) {                                                                  //移動範囲を復帰させる
                    SetUnitMoveRange( selectedUnitCTRL, 0, 2 );
                }
                if( gameUnitArea == 1 ) {
                    ChangeUnitMoveRange();
                }
                //----- ユニットマップ作成
                unitManager.MakeUnitMap( mapInfo, 0 );

                //----- 攻撃できるなら攻撃する
                x = CheckAttackUnitAI( selectedUnitCTRL, targetUnitCTRL, mapInfo );                                                                                                  //攻撃できるかチェック
                // After moving, the same attack test as in 1200 runs: 1 attacks targetUnitCTRL and
                // 2 attacks unitList[0]. Either way the battle info is built and checkpoint 400
                // follows. With no attack, the unit's turn ends at 8000.
                if( x >= 1 ) {
                    if( x == 2 ) {
                        targetUnitCTRL = unitList[0];                                                                                                                                 //ターゲットユニットセット
                    }
                    battleSceneInfo = battleSceneManager.MakeBattleSceneInfo( selectedUnitCTRL, targetUnitCTRL, mapInfo, 0, mapViewCTRL.GetMapViewPosX(), mapViewCTRL.GetMapViewPosY(), 1 );                       //バトル情報
                    battleSceneMode = 0;
                    freeCursolMode = 400;
                } else {                                                                                                                                                                //移動後に攻撃出来ない
                    freeCursolMode = 8000;                                                                                                                                        //次のユニットへ

                }
                break;

            //-----------------------------
            //   バトルアニメ
            //-----------------------------
            case 4000 :
                // PlayBattleAnime returns the next animation sub-step while the battle plays. A
                // value of 0 or more means it has not finished, so the mode stays 4000 for the
                // next call.
                battleSceneMode = PlayBattleAnime( battleSceneMode, selectedUnitCTRL, targetUnitCTRL, mapInfo, battleSceneInfo );
                if( battleSceneMode >= 0 ) {
                    break;
                }

                //ダメージをかける
                i = battleSceneInfo.attackOrder & 1;
                // i and ii are the two slots of attackUnit, picked by the low bit of attackOrder.
                // Order 0 gives i = 0 and ii = 1; order 1 gives i = 1 and ii = 0. Each unit loses
                // the totalDamage entry of the other slot. Both HP changes are made before either
                // death check, so both units are checked even when both fall.
                ii = (battleSceneInfo.attackOrder + 1) & 1;
                battleSceneInfo.attackUnit[i].AddHP( -battleSceneInfo.totalDamage[ii] );
                battleSceneInfo.attackUnit[ii].AddHP( -battleSceneInfo.totalDamage[i] );
                battleSceneInfo.attackUnit[i].CheckUnitDead( 0 );
                battleSceneInfo.attackUnit[ii].CheckUnitDead( 0 );

                //ぺナルティ
                selectedUnitCTRL.SetMoveState( 3 );                 //行動終了

                //戦闘結果判定
                playerUnitCTRL = null;
                // The side with player type 0 becomes playerUnitCTRL and the other becomes
                // enemyUnitCTRL. If neither is type 0, both stay null, i stays -1, and no
                // experience is given.
                enemyUnitCTRL = null;
                if( battleSceneInfo.attackUnit[i].GetPlayerType() == 0 ) {
                    playerUnitCTRL = battleSceneInfo.attackUnit[i];
                    enemyUnitCTRL = battleSceneInfo.attackUnit[ii];
                } else {
                    if( battleSceneInfo.attackUnit[ii].GetPlayerType() == 0 ) {
                        playerUnitCTRL = battleSceneInfo.attackUnit[ii];
                        enemyUnitCTRL = battleSceneInfo.attackUnit[i];
                    }
                }
                i = -1;
                // A player unit in state 1 with a non-zero category passes its rewards to the
                // parent unit from GetUnitParent. A category-0 player unit in state 3 or 4 adds
                // one to its withdraw count. i keeps the state read before any parent swap.
                if( playerUnitCTRL != null && enemyUnitCTRL != null && playerUnitCTRL.GetPlayerType() == 0 ) {             //自ユニットが死んだ場合はタスク経験値はなし
                    i = playerUnitCTRL.GetState();
                    ii = playerUnitCTRL.GetUnitCategory();
                    if( i == 1 && ii != 0 ) {                              //乗り物に搭乗している場合は親を取得する
                        playerUnitCTRL = unitManager.GetUnitCTRL( playerUnitCTRL.GetUnitParent() );
                    }
                    if( i == 3 || i == 4 ) {
                        if( ii == 0 ) {                                     //本体ユニットの場合帰還数をカウント
                            playerUnitCTRL.AddWithdraw( 1 );
                        }
                    }
                }
                // No experience is given if the player side is in state 3 or 4, or if no player
                // side was found. Otherwise battle experience is computed and forced to 0 at level
                // 99. It is copied into calcexp[1], the amount still to be paid out in the window
                // steps.
                if( i == 3 || i == 4 || i == -1 ) {
                    freeCursolMode = 4400;
                    battleSceneInfo.calcexp[1] = battleSceneInfo.calcexp[0] = 0;
                } else {
                    battleSceneInfo.calcexp[0] = CheckUnitEXP( playerUnitCTRL, enemyUnitCTRL, 0 );                              //戦闘経験値
                    ii = playerUnitCTRL.GetLevel();
                    if( ii >= 99 ) {
                        battleSceneInfo.calcexp[0] = 0;                                                                                 //レベルが９９になってた場合は与えるＥＸＰを０にして何も加算しない
                    }

                    battleSceneInfo.calcexp[1] = battleSceneInfo.calcexp[0];
                    //ExpGauge
                    i = enemyUnitCTRL.GetState();
                    // Only a kill, meaning an enemy in state 3 or 4, pays. The kill value from
                    // CheckUnitEXP is added as money for the stage and for the whole game and
                    // stored in calcexp[2], and calcexp[3] is set to 5 class points. The window
                    // opens only for a kill with at least 1 battle experience; every other case
                    // zeroes the experience and goes to 4400.
                    if( i == 3 || i == 4 ) {
                        ii = CheckUnitEXP( playerUnitCTRL, enemyUnitCTRL, 1 );                                       //キル経験値
                        playerUnitCTRL.AddKillCount( 1 );                                                            //キルカウントをプラスする
                        playerUnitCTRL.AddStageMoney( ii );                                                          //ステージ加算金の加算
                        StWork.AddMoney( ii );                                                                       //全体加算金の加算
                        battleSceneInfo.calcexp[2] = ii;                                                                                //倒した時の加算金セット
                        battleSceneInfo.calcexp[3] = 5;                                                                                 //暫定的にクラスポイントを５に設定
                    }
                    if( ( i == 3 || i == 4 ) && battleSceneInfo.calcexp[0] >= 1 ) {
                        freeCursolMode = 4100;
                    } else {
                        freeCursolMode = 4400;
                        battleSceneInfo.calcexp[1] = battleSceneInfo.calcexp[0] = 0;
                    }
                }
                break;

            //------------------------
            //  経験値
            //------------------------
            case 4100 :
                // The default is 4200. When the level is below 99 and the remaining payout reaches
                // GetLevelUpExp(1), 4210 marks a pending level-up. Example: exp 80,
                // GetLevelUpExp(1) of 100 and a payout of 30 give 30 + 80 - 100 = 10, so the mode
                // is 4210.
                freeCursolMode = 4200;
                i = playerUnitCTRL.GetLevel();
                if( i < 99 ) {
                    j = playerUnitCTRL.GetExp();                                                                  //今現在の経験値を取得
                    k = playerUnitCTRL.GetLevelUpExp( 1 );
                    l = battleSceneInfo.calcexp[1] + j - k;
                    if( l >= 0 ) {
                        freeCursolMode = 4210;
                    }
                }
                i = battleSceneInfo.calcexp[2];
                ii = battleSceneInfo.calcexp[3];
                windowManager.SetExpWindow( playerUnitCTRL, 0, battleSceneInfo.calcexp[0], battleSceneInfo.calcexp[1], i, ii );
                break;

            //------------------------
            //  経験値
            //------------------------
            case 4200 :
            case 4210 :
                // i counts the buttons pressed on this call. Buttons 0 to 6 count when their state
                // is exactly 1, and button 7 counts when it is non-zero. A count of zero holds the
                // window open.
                i = 0;
                x = _sysCTRL.Get_Button( 0, 2 );                                   //←ボタンの状態
                ii = _sysCTRL.Get_Button( 0, 1 );
                if( x == 1 ) {
                    i = i + 1;
                }
                if( ii == 1 ) {
                    i = i + 1;
                }
                x = _sysCTRL.Get_Button( 0, 3 );                                  //→ボタンの状態
                ii = _sysCTRL.Get_Button( 0, 0 );                                  //○、Zボタンの状態
                if( x == 1 ) {
                    i = i + 1;
                }
                if( ii == 1 ) {
                    i = i + 1;
                }
                x = _sysCTRL.Get_Button( 0, 4 );                                   //↑ボタンの状態
                ii = _sysCTRL.Get_Button( 0, 5 );                                    //△、Xボタンの状態
                if( x == 1 ) {
                    i = i + 1;
                }
                if( ii == 1 ) {
                    i = i + 1;
                }
                x = _sysCTRL.Get_Button( 0, 6 );                                   //↓ボタンの状態
                ii = _sysCTRL.Get_Button( 0, 7 );                                    //×、Aボタンの状態
                if( x == 1 ) {
                    i = i + 1;
                }
                if( ii != 0 ) {
                    i = i + 1;
                }
                // Nothing proceeds while the meter animation returns a positive value. Mode 4210
                // then plays the level-up jingle and effect once and switches to 4200, so the
                // jingle does not repeat while waiting for a button.
                ii = windowManager.CallExpWindowMeterAnime();
                if( ii > 0 ) {
                    break;
                }
                if( freeCursolMode == 4210 ) {
                    soundCTRL.Audio_PlaySE( StSound.SE_JINGLE_LEVELUP );
                    windowManager.SetExpWindowEffect( 1 );
                    freeCursolMode = 4200;
                }
                if( i == 0 ) {
                    break;
                }
                // On a button press the payout is applied. Reaching the next level calls CalcLevel
                // with the gap k - j and adds the class points; otherwise AddExp adds the whole
                // remainder. Either way calcexp[1] drops by the gap. Example: exp 80, need 100 and
                // payout 30 give CalcLevel(1, 20) with 10 left. Exp 50 and payout 10 give
                // AddExp(10) and a remainder of -40, which ends the loop.
                i = playerUnitCTRL.GetLevel();
                ii = i;
                if( i < 99 ) {                                                                              //レベルが９９以上なら経験値加算しない
                    j = playerUnitCTRL.GetExp();                                                                  //今現在の経験値を取得
                    k = playerUnitCTRL.GetLevelUpExp( 1 );
                    l = battleSceneInfo.calcexp[1] + j - k;
                    if( l >= 0 ) {
                        ii = playerUnitCTRL.CalcLevel( 1, k - j );
                        playerUnitCTRL.AddClassPoint( battleSceneInfo.calcexp[3] );                                 //クラスポイントをプラス
                    } else {
                        playerUnitCTRL.AddExp( battleSceneInfo.calcexp[1] );
                    }
                    battleSceneInfo.calcexp[1] -= k - j;
                }
                // A level change shows the gain ii - i and moves to 4300. It plays voice 100 or
                // 101, because Random.Range with int bounds excludes 2, for the unit's talk ID, or
                // for the number parsed from its anime file name when the talk ID is negative. No
                // change plays a confirm sound and closes through 4400.
                if( i != ii ) {
                    windowManager.SetExpWindow( playerUnitCTRL, 1, ii - i, 0, battleSceneInfo.calcexp[2], battleSceneInfo.calcexp[3] );
                    windowManager.SetExpWindowEffect( 2 );
                    j = playerUnitCTRL.GetTalkID();
                    if( j < 0 ) {
                        j = int.Parse( playerUnitCTRL.charactorData.animeFileName );
                    }
                    k = Random.Range( 0, 2 );
                    soundCTRL.Audio_PlaySystemVoice( j, 100 + k, 0 );
                    freeCursolMode = 4300;
                } else {
                    soundCTRL.Audio_PlaySE( StSound.SE_CHECK_OK_S );
                    freeCursolMode = 4400;
                }
                break;

            //------------------------
            //  経験値
            //------------------------
            case 4300 :
                // This waits for the same button count as 4200, then refills HP and MP to
                // GetHP_MAX(1) and GetMP_MAX(1) and resets the window effect. A positive remainder
                // loops back to 4100 for the next level.
                i = 0;
                x = _sysCTRL.Get_Button( 0, 2 );                                   //←ボタンの状態
                ii = _sysCTRL.Get_Button( 0, 1 );
                if( x == 1 ) {
                    i = i + 1;
                }
                if( ii == 1 ) {
                    i = i + 1;
                }
                x = _sysCTRL.Get_Button( 0, 3 );                                  //→ボタンの状態
                ii = _sysCTRL.Get_Button( 0, 0 );                                  //○、Zボタンの状態
                if( x == 1 ) {
                    i = i + 1;
                }
                if( ii == 1 ) {
                    i = i + 1;
                }
                x = _sysCTRL.Get_Button( 0, 4 );                                   //↑ボタンの状態
                ii = _sysCTRL.Get_Button( 0, 5 );                                    //△、Xボタンの状態
                if( x == 1 ) {
                    i = i + 1;
                }
                if( ii == 1 ) {
                    i = i + 1;
                }
                x = _sysCTRL.Get_Button( 0, 6 );                                   //↓ボタンの状態
                ii = _sysCTRL.Get_Button( 0, 7 );                                    //×、Aボタンの状態
                if( x == 1 ) {
                    i = i + 1;
                }
                if( ii != 0 ) {
                    i = i + 1;
                }
                if( i == 0 ) {
                    break;
                }
                //ユニット回復
                playerUnitCTRL.SetHP( playerUnitCTRL.GetHP_MAX( 1 ) );                                        //ＨＰ
                playerUnitCTRL.SetMP( playerUnitCTRL.GetMP_MAX( 1 ) );                                        //ＭＰ
                windowManager.SetExpWindowEffect( 0 );                                       //移動ウィンドウのメーターを普通状態に戻す処理
                if( battleSceneInfo.calcexp[1] > 0 ) {
                    freeCursolMode = 4100;
                } else {
                    freeCursolMode = 4400;
                }
                break;

            //-----------------------------
            //   経験値終了
            //-----------------------------
            case 4400 :
                // The window closes, and the flow passes through checkpoint 200, which runs event
                // kind 5 and then applies battle results at 4500.
                windowManager.CloseExpWindow();
                waitFlame = 10;
                freeCursolMode = 200;
                break;

            //-----------------------------
            //   戦闘結果反映
            //-----------------------------
            case 4500 :
                // Each side is handled in turn, slot i first. A side in state 3 is removed: its
                // view position is read before deletion and used for the death effect. A surviving
                // side gets magic effect 41 for 99 if the other side is in state 1, has skill
                // effect 16 bit 4 and dealt non-zero damage, and the survivor's HP is odd. HP 37
                // qualifies; HP 36 does not.
                i = battleSceneInfo.attackOrder & 1;
                ii = (battleSceneInfo.attackOrder + 1) & 1;
                if( battleSceneInfo.attackUnit[i] != null ) {
                    l = battleSceneInfo.attackUnit[i].GetState();
                    //自分が消されてる場合はこちらで終了
                    if( l == 3 ) {                                          //自分が死んでる場合は抹消する
                        x = battleSceneInfo.attackUnit[i].GetMapViewX();
                        iii = battleSceneInfo.attackUnit[i].GetMapViewY();
                        DeleteUnitMoveRange( battleSceneInfo.attackUnit[i], 2 );                             //攻撃範囲は通常移動範囲表示用なのでここで削除する必要がある
                        unitManager.DeleteUnitDead( battleSceneInfo.attackUnit[i] );
                        SetMapEffect( 0, x, iii, 0 );                                        //死亡時の効果も反映する
                        //自分が生きていて、相手に石化効果がついていたら石化させる
                    } else {
                        if( battleSceneInfo.attackUnit[ii] != null ) {
                            if( battleSceneInfo.attackUnit[ii].GetState() == 1 ) {
                                x = battleSceneInfo.attackUnit[ii].GetSkillEffect( 16 );
                                if( ( x & 4 ) != 0 && battleSceneInfo.totalDamage[ii] != 0 && ( battleSceneInfo.attackUnit[i].GetHP() & 1 ) == 1 ) {               //バトルで攻撃を当てた場合の石化（メドゥーサ）
                                    Debug.Log( "[ 石化した ] " + battleSceneInfo.attackUnit[i].GetCharactorName() );
                                    SetMagicEffectUnit( battleSceneInfo.attackUnit[i], 41, 99 );
                                }
                            }
                        }
                    }
                }
                // This mirrors the block above with the slots swapped, so a change to one block
                // needs the same change in the other.
                if( battleSceneInfo.attackUnit[ii] != null ) {
                    l = battleSceneInfo.attackUnit[ii].GetState();
                    //自分が消されてる場合はこちらで終了
                    if( l == 3 ) {                                          //自分が死んでる場合は抹消する
                        x = battleSceneInfo.attackUnit[ii].GetMapViewX();
                        iii = battleSceneInfo.attackUnit[ii].GetMapViewY();
                        DeleteUnitMoveRange( battleSceneInfo.attackUnit[ii], 2 );                             //攻撃範囲は通常移動範囲表示用なのでここで削除する必要がある
                        unitManager.DeleteUnitDead( battleSceneInfo.attackUnit[ii] );
                        SetMapEffect( 0, x, iii, 0 );                                        //死亡時の効果も反映する
                        //自分が生きていて、相手に石化効果がついていたら石化させる
                    } else {
                        if( battleSceneInfo.attackUnit[i] != null ) {
                            if( battleSceneInfo.attackUnit[i].GetState() == 1 ) {
                                x = battleSceneInfo.attackUnit[i].GetSkillEffect( 16 );
                                if( ( x & 4 ) != 0 && battleSceneInfo.totalDamage[i] != 0 && ( battleSceneInfo.attackUnit[ii].GetHP() & 1 ) == 1 ) {               //バトルで攻撃を当てた場合の石化（メドゥーサ）
                                    Debug.Log( "[ 石化した ] " + battleSceneInfo.attackUnit[ii].GetCharactorName() );
                                    SetMagicEffectUnit( battleSceneInfo.attackUnit[ii], 41, 99 );
                                }
                            }
                        }
                    }
                }
                //--------- 移動範囲をマスターに合わせる
                if( gameUnitArea == 1 ) {
                    ChangeUnitMoveRange();
                }
                // Battle handling for this unit ends at 8000, which marks it done and moves to the
                // next unit.
                freeCursolMode = 8000;
                break;

            //------------------------
            //   魔法カーソル移動
            //------------------------
            case 5000 :
                // The view position is set and tile maps 0 to 3 are cleared. The cursor is then
                // aimed at selectedMagicPosX and selectedMagicPosY, and the scripted cursor move
                // runs through scriptScene 3.
                mapViewCTRL.SetXYpos( 4, 0, 0 );                                     //カーソルの移動表示位置に移動する
                mapViewCTRL.ClearTileMap( 0 );                                    //ユニットタイルマップクリア
                mapViewCTRL.ClearTileMap( 1 );                                    //ユニットタイルマップクリア
                mapViewCTRL.ClearTileMap( 2 );                                    //ユニットタイルマップクリア
                mapViewCTRL.ClearTileMap( 3 );                                    //ユニットタイルマップクリア
                scriptMapCursol_X = selectedMagicPosX;
                scriptMapCursol_Y = selectedMagicPosY;
                gameSystemWork.scriptScene = 3;
                freeCursolMode = 5200;
                break;

            //------------------------
            //   魔法開始
            //------------------------
            case 5200 :
                // The spell info is built from the chosen magic, its number, target cell and
                // direction, unitList as it stands, and the map scroll position.
                // SetMagicEffectToUnit is called here with mode 2; the effect itself is applied
                // with mode 0 in 5400.
                magicSceneInfo = battleSceneManager.MakeMagicSceneInfo( selectedUnitCTRL, selectedMagic, unitList, mapInfo, selectedMagicNumber, selectedMagicPosX, selectedMagicPosY, selectedMagicDirection, mapViewCTRL.GetMapScrollXPos(), mapViewCTRL.GetMapScrollYPos() );
                battleSceneMode = 0;
                SetMagicEffectToUnit( magicSceneInfo, 2 );                                     //魔法使用ポイント加算目的で呼び出し
                freeCursolMode = 5300;
                break;

            //------------------------
            //   魔法中
            //------------------------
            case 5300 :
                //--------- 魔法演出
                battleSceneMode = PlayMagicAnime( battleSceneMode, magicSceneInfo );
                // The spell animation runs until PlayMagicAnime returns a negative value. Then the
                // cursor returns to the caster.
                if( battleSceneMode >= 0 ) {
                    break;
                }
                //---- カーソルを隊長ユニットの位置に移動する
                scriptMapCursol_X = selectedUnitCTRL.GetMapPosX();
                scriptMapCursol_Y = selectedUnitCTRL.GetMapPosY();
                gameSystemWork.scriptScene = 3;
                freeCursolMode = 5400;
                break;

            //------------------------
            //   魔法終了
            //------------------------
            case 5400 :
                selectedUnitCTRL.SetMoveState( 3 );                 //行動終了
                //----- キャラクターのＭＰを減らす
                i = magicSceneInfo.magicdata.MP;
                // With skill effect 16 bit 128, the MP cost is halved by integer division with a
                // floor of 1. Cost 5 becomes 2, and cost 1 or 0 becomes 1. Without the bit, the
                // full cost is taken.
                if( ((selectedUnitCTRL.GetSkillEffect( 16 )) & 128) != 0 ) {
                    i = i / 2;                                                                                                          //MP半額
                    if( i <= 0 ) {
                        i = 1;                                                                                                                  //最悪で１減る
                    }
                }
                selectedUnitCTRL.AddMP( -i );
                //----- テンプレートシーンの処理を呼び出しつつＥＸＰ獲得実施
                magicSceneInfo.calcexp[0] = SetMagicEffectToUnit( magicSceneInfo, 0 );
                // SetMagicEffectToUnit with mode 0 applies the spell and returns its experience.
                // That value is also copied into calcexp[1] as the remaining payout.
                magicSceneInfo.calcexp[1] = magicSceneInfo.calcexp[0];
                playerUnitCTRL = selectedUnitCTRL;
                i = -1;
                // For a player caster, rewards go to the parent unit when the caster has a
                // non-zero category. The kill count comes from GetMagicDeadCount and the gold from
                // SetMagicEffectToUnit mode 1, which is added to stage and total money. The class
                // points are fixed at 5.
                if( playerUnitCTRL.GetPlayerType() == 0 ) {
                    i = playerUnitCTRL.GetUnitCategory();
                    if( i != 0 ) {                                    //乗り物の場合は親を取得する
                        playerUnitCTRL = unitManager.GetUnitCTRL( playerUnitCTRL.GetUnitParent() );
                    }
                    j = GetMagicDeadCount( magicSceneInfo, 0, -1 );
                    ii = SetMagicEffectToUnit( magicSceneInfo, 1 );          //ゴールドを加算
                    playerUnitCTRL.AddKillCount( j );                                    //キルカウントをプラスする
                    playerUnitCTRL.AddStageMoney( ii );                                  //ステージ加算金の加算
                    StWork.AddMoney( ii );                                               //全体加算金の加算
                    magicSceneInfo.calcexp[2] = ii;                                                                                     //倒した時の加算金セット
                    magicSceneInfo.calcexp[3] = 5;                                                                                      //暫定的にクラスポイントを５に設定
                }
                // Any positive experience opens the window; the battle path also needs a kill.
                // Otherwise the experience is zeroed and 5800 closes the step.
                if( magicSceneInfo.calcexp[0] > 0 ) {                                                                                   //戦闘経験値がゼロ以上なら
                    freeCursolMode = 5500;
                } else {
                    freeCursolMode = 5800;
                    magicSceneInfo.calcexp[1] = magicSceneInfo.calcexp[0] = 0;
                }
                break;

            //------------------------
            //  経験値
            //------------------------
            case 5500 :
                // This is the same pending level-up test as 4100, using the spell payout in
                // magicSceneInfo.
                freeCursolMode = 5600;
                i = playerUnitCTRL.GetLevel();
                if( i < 99 ) {
                    j = playerUnitCTRL.GetExp();                                                                  //今現在の経験値を取得
                    k = playerUnitCTRL.GetLevelUpExp( 1 );
                    l = magicSceneInfo.calcexp[1] + j - k;
                    if( l >= 0 ) {
                        freeCursolMode = 5610;
                    }
                }
                i = magicSceneInfo.calcexp[2];
                ii = magicSceneInfo.calcexp[3];
                windowManager.SetExpWindow( playerUnitCTRL, 0, magicSceneInfo.calcexp[0], magicSceneInfo.calcexp[1], i, ii );
                break;

            //------------------------
            //  経験値
            //------------------------
            case 5600 :
            case 5610 :
                // The spell window uses the same wait logic as 4200 and 4210: count the buttons,
                // hold during the meter animation, play the jingle once for 5610, and apply the
                // payout on a press.
                i = 0;
                x = _sysCTRL.Get_Button( 0, 2 );                                   //←ボタンの状態
                ii = _sysCTRL.Get_Button( 0, 1 );
                if( x == 1 ) {
                    i = i + 1;
                }
                if( ii == 1 ) {
                    i = i + 1;
                }
                x = _sysCTRL.Get_Button( 0, 3 );                                  //→ボタンの状態
                ii = _sysCTRL.Get_Button( 0, 0 );                                  //○、Zボタンの状態
                if( x == 1 ) {
                    i = i + 1;
                }
                if( ii == 1 ) {
                    i = i + 1;
                }
                x = _sysCTRL.Get_Button( 0, 4 );                                   //↑ボタンの状態
                ii = _sysCTRL.Get_Button( 0, 5 );                                    //△、Xボタンの状態
                if( x == 1 ) {
                    i = i + 1;
                }
                if( ii == 1 ) {
                    i = i + 1;
                }
                x = _sysCTRL.Get_Button( 0, 6 );                                   //↓ボタンの状態
                ii = _sysCTRL.Get_Button( 0, 7 );                                    //×、Aボタンの状態
                if( x == 1 ) {
                    i = i + 1;
                }
                if( ii != 0 ) {
                    i = i + 1;
                }
                ii = windowManager.CallExpWindowMeterAnime();
                if( ii > 0 ) {
                    break;
                }
                if( freeCursolMode == 5610 ) {
                    soundCTRL.Audio_PlaySE( StSound.SE_JINGLE_LEVELUP );
                    windowManager.SetExpWindowEffect( 1 );
                    freeCursolMode = 5600;
                }

                if( i == 0 ) {
                    break;
                }
                i = playerUnitCTRL.GetLevel();
                ii = i;
                if( i < 99 ) {                                                                              //レベルが９９以上なら経験値加算しない
                    j = playerUnitCTRL.GetExp();                                                                  //今現在の経験値を取得
                    k = playerUnitCTRL.GetLevelUpExp( 1 );
                    l = magicSceneInfo.calcexp[1] + j - k;
                    if( l >= 0 ) {
                        // The level and remainder math matches 4200. The gap k - j is taken from
                        // calcexp[1] either way, and any level change leads to 5700 with a voice
                        // line.
                        ii = playerUnitCTRL.CalcLevel( 1, k - j );
                        playerUnitCTRL.AddClassPoint( magicSceneInfo.calcexp[3] );                                 //クラスポイントをプラス
                    } else {
                        playerUnitCTRL.AddExp( magicSceneInfo.calcexp[1] );
                    }
                    magicSceneInfo.calcexp[1] -= k - j;
                }
                if( i != ii )                                                                               //レベルアップしてた場合
                {
                    windowManager.SetExpWindow( playerUnitCTRL, 1, ii - i, 0, magicSceneInfo.calcexp[2], magicSceneInfo.calcexp[3] );
                    windowManager.SetExpWindowEffect( 2 );
                    j = playerUnitCTRL.GetTalkID();
                    if( j < 0 ) {
                        j = int.Parse( playerUnitCTRL.charactorData.animeFileName );
                    }
                    k = Random.Range( 0, 2 );
                    soundCTRL.Audio_PlaySystemVoice( j, 100 + k, 0 );
                    freeCursolMode = 5700;                                        //音声再生
                } else {
                    soundCTRL.Audio_PlaySE( StSound.SE_CHECK_OK_S );
                    freeCursolMode = 5800;
                }
                break;

            //------------------------
            //  経験値
            //------------------------
            case 5700 :
                // After the level-up voice, a button press refills HP and MP. The flow then loops
                // to 5500 for more payout, or finishes at 5800.
                i = 0;
                x = _sysCTRL.Get_Button( 0, 2 );                                   //←ボタンの状態
                ii = _sysCTRL.Get_Button( 0, 1 );
                if( x == 1 ) {
                    i = i + 1;
                }
                if( ii == 1 ) {
                    i = i + 1;
                }
                x = _sysCTRL.Get_Button( 0, 3 );                                  //→ボタンの状態
                ii = _sysCTRL.Get_Button( 0, 0 );                                  //○、Zボタンの状態
                if( x == 1 ) {
                    i = i + 1;
                }
                if( ii == 1 ) {
                    i = i + 1;
                }
                x = _sysCTRL.Get_Button( 0, 4 );                                   //↑ボタンの状態
                ii = _sysCTRL.Get_Button( 0, 5 );                                    //△、Xボタンの状態
                if( x == 1 ) {
                    i = i + 1;
                }
                if( ii == 1 ) {
                    i = i + 1;
                }
                x = _sysCTRL.Get_Button( 0, 6 );                                   //↓ボタンの状態
                ii = _sysCTRL.Get_Button( 0, 7 );                                    //×、Aボタンの状態
                if( x == 1 ) {
                    i = i + 1;
                }
                if( ii != 0 ) {
                    i = i + 1;
                }
                if( i == 0 ) {
                    break;
                }
                //ユニット回復
                playerUnitCTRL.SetHP( playerUnitCTRL.GetHP_MAX( 1 ) );                                        //ＨＰ
                playerUnitCTRL.SetMP( playerUnitCTRL.GetMP_MAX( 1 ) );                                        //ＭＰ
                windowManager.SetExpWindowEffect( 0 );                                       //移動ウィンドウのメーターを普通状態に戻す処理
                if( magicSceneInfo.calcexp[1] > 0 ) {
                    freeCursolMode = 5500;
                } else {
                    freeCursolMode = 5800;
                }
                break;

            //-----------------------------
            //   魔法経験値終了
            //-----------------------------
            case 5800 :
                // The window closes, and the flow goes through checkpoint 500, whose event check
                // leads on to 5900.
                windowManager.CloseExpWindow();
                waitFlame = 10;
                freeCursolMode = 500;
                break;

            //------------------------
            //   魔法後の始末
            //------------------------
            case 5900 :
                //----- 対象になったユニットの場合はここで始末する
                i = magicSceneInfo.targetUnit.Count;
                // Category 0 spells remove each non-null target in state 3, with a death effect at
                // its view position. Category 9 makes the first target visible and ends its
                // action. Other categories have no cleanup here. SetMagicEffectToUnit mode 3 then
                // runs for every category before the turn ends at 8000.
                switch( magicSceneInfo.magicdata.category )
                {
                    case 0 :
                        for( x = 0; x < i; x++ ) {
                            if( magicSceneInfo.targetUnit[x] == null ) {
                                continue;
                            }
                            ii = magicSceneInfo.targetUnit[x].GetState();
                            if( ii != 3 ) {                                          //攻撃対象が死んでる場合は抹消する
                                continue;
                            }
                            pt = magicSceneInfo.targetUnit[x].GetMapViewX();
                            y = magicSceneInfo.targetUnit[x].GetMapViewY();
                            DeleteUnitMoveRange( magicSceneInfo.targetUnit[x], 2 );                             //攻撃範囲は通常移動範囲表示用なのでここで削除する必要がある
                            unitManager.DeleteUnitDead( magicSceneInfo.targetUnit[x] );
                            SetMapEffect( 0, pt, y, 0 );                                        //死亡時の効果も反映する
                        }
                        break;

                    case 9 :
                        magicSceneInfo.targetUnit[0].SetVisibility( 1 );
                        magicSceneInfo.targetUnit[0].SetMoveState( 3 );     //術者は行動終了
                        break;
                }
                //--------- 移動範囲をマスターに合わせる
                if( gameUnitArea == 1 ) {
                    ChangeUnitMoveRange();
                }
                //--------- 武器の使用回数を加算
                SetMagicEffectToUnit( magicSceneInfo, 3 );
                freeCursolMode = 8000;
                break;

            //------------------------
            //  次のユニットへ
            //------------------------
            case 8000 :
                // The unit is marked done with move state 3 and any reserved mercenary is dropped.
                // The flow returns to checkpoint 100, which checks event kind 4 and then picks the
                // next unit at 1000.
                selectedUnitCTRL.SetMoveState( 3 );
                mercenaryAIUnitCTRL = null;                                                                                                                         //傭兵が待機してる場合はクリアする
                waitFlame = 10;
                freeCursolMode = 100;
                break;

            //-----------------------------
            //   フェーズ終了
            //-----------------------------
            case 9000 :
                // Ending the phase drops the reserved mercenary, closes the overall command window
                // and fades the information window.
                mercenaryAIUnitCTRL = null;                                                                                                                         //傭兵が待機してる場合はクリアする
                windowManager.CloseOverallCommand();
                ClearInformation( 32, -1 );                                                                                             //情報ウィンドウをフェードアウトする
                // i looks ahead to the next phase without changing gamePhase: phase 3 wraps to 0.
                // Units in state 1 are passed to MakePhaseRecover for that phase, and its list
                // drives 9010 and 9020.
                i = gameSystemWork.gamePhase + 1;
                if( i >= 4 ) {      //フェーズ変更
                    i = 0;
                }

                //----- 回復対象のユニットをセット
                unitList = unitManager.GetUnitListByState( 1 );
                unitList = MakePhaseRecover( i, unitList );
                freeCursolMode = 9010;
                break;

            //------------------------
            //  回復エフェクト
            //------------------------
            case 9010 :
                // CheckPhaseRecover filters the list again on each pass. The head unit gets the
                // cursor and its effect in 9020, which removes it from the list. The loop
                // therefore ends once the list is empty, and 9100 follows.
                unitList = CheckPhaseRecover( unitList, 0 );                                                           //回復可能ユニットの取得
                if( unitList.Count >= 1 ) {                                                                            //回復ユニットがいた場合はそちらへ移動
                    battleSceneMode = 0;
                    scriptMapCursol_X = unitList[0].GetMapPosX();
                    scriptMapCursol_Y = unitList[0].GetMapPosY();
                    gameSystemWork.scriptScene = 3;
                    freeCursolMode = 9020;
                } else {
                    freeCursolMode = 9100;                                                         //その他はフェーズ変更処理へ
                }
                break;

            //------------------------
            //  回復エフェクト
            //------------------------
            case 9020 :
                //--------- 回復目標カーソルへ移動
                battleSceneMode = PlayMagicAnime( battleSceneMode, magicSceneInfo );
                // The effect plays through PlayMagicAnime with the current magicSceneInfo. Once it
                // finishes, the head unit is removed from unitList before SetMagicEffectToUnit
                // mode 0 is called.
                if( battleSceneMode >= 0 ) {
                    break;
                }
                //--------- 回復魔法エフェクト
                unitList.RemoveAt( 0 );                                                                             //エフェクト表示後はリストを削除
                SetMagicEffectToUnit( magicSceneInfo, 0 );
                freeCursolMode = 9010;                                                           //再度同様の処理を実施する
                break;


            //------------------------
            //  フェーズ変更
            //------------------------
            case 9100 :
                // In phase 0 with gameMode 0, the phase is not advanced: ChangeUnitState(0, 1, 0,
                // 0, 3) runs and gameMode becomes 1. Otherwise units of the ending phase and of
                // the new phase are updated around the increment. The phase wraps to 0 when it
                // passes 3 or drops below 0, and the turn is then incremented up to a cap of 99.
                // For example, phase 3 at turn 12 becomes phase 0 at turn 13.
                if( gameSystemWork.gamePhase == 0 && gameSystemWork.gameMode == 0 ) {   //プレイヤーフェーズの場合はそのまま移動する
                    unitManager.ChangeUnitState( 0, 1, 0, 0, 3 );
                    gameSystemWork.gameMode = 1;
                } else {
                    //フェーズ変更
                    unitManager.ChangeUnitState( 0, 1, -1, gameSystemWork.gamePhase, 0 );
                    gameSystemWork.gamePhase++;
                    if( gameSystemWork.gamePhase >= 4 || gameSystemWork.gamePhase <= -1 ) {        // フェーズ初期化
                        gameSystemWork.gamePhase = 0;
                        gameSystemWork.gameTurn++;
                        if( gameSystemWork.gameTurn > 99 )        // ターン上限
                        {
                            gameSystemWork.gameTurn = 99;
                        }
                    }
                    unitManager.ChangeUnitState( 1, 1, -1, gameSystemWork.gamePhase, 0 );

                    //各フェーズによる処理
                    switch( gameSystemWork.gamePhase ) {
                        // Phase 0 switches gameMode 1 back to 0, then plays effect 15 with the
                        // turn number and the player BGM. Phase 2 plays effect 16 and the enemy
                        // BGM. Phases 1 and 3 change neither effect nor music.
                        case 0 :
                            if( gameSystemWork.gameMode == 1 ) {                         //AIターンからプレイヤーターンに移動する際は遷移フラグにする
                                gameSystemWork.gameMode = 0;
                            }
                            x = 15;
                            effectManager.PlayEffect( x, new Vector3( 0, 0, 0 ), null, 1, gameSystemWork.gameTurn );
                            gameSystemWork.BGMNumber = gameSystemWork.BGMPlayer;
                            soundCTRL.Audio_PlayBGM( gameSystemWork.BGMPlayer );
                            break;
                        case 2 :
                            x = 16;
                            effectManager.PlayEffect( x, new Vector3( 0, 0, 0 ), null, 1, 0 );
                            gameSystemWork.BGMNumber = gameSystemWork.BGMEnemy;
                            soundCTRL.Audio_PlayBGM( gameSystemWork.BGMEnemy );
                            break;
                    }
                }
                // waitFlame is set to 60 before 9999. No case in this method leaves 9999; it only
                // breaks.
                waitFlame = 60;
                freeCursolMode = 9999;
                break;

            //-----------------------------
            //   フェーズ終了処理
            //-----------------------------
            case 9999 :
                break;
        }
        // The caller receives the mode as it stands after this call. It is unchanged when a step
        // is still waiting.
        return freeCursolMode;
    }

}
