/*
 * Runs the map screen one frame at a time as a state machine keyed on freeCursolMode. Each call
 * reads pad input through _sysCTRL, runs the branch for the current mode, usually picks the next
 * mode and returns it. Play moves from the event checks (0–500) into free cursor play (1000–1200),
 * then through the command window (2000–2900), unit walking (3000–3100), battle and experience
 * (4000–4500) and magic (5000–5900), with the map menu, quick save and settings in 10000–10510,
 * phase change at 10900 and the zoomed-out view at 12000–12100. Modes pass data to later modes
 * through MapMain fields such as selectedUnitCTRL, targetUnitCTRL, battleSceneInfo, magicSceneInfo
 * and playerUnitCTRL, so each mode relies on what an earlier one stored there. moveCancelX/Y holds
 * either the move origin, the last magic cursor cell or the cursor cell before zooming out,
 * depending on which mode wrote it last.
 */
using System;
using UnityEngine;
using UnityEngine.Tilemaps;
using UnityEngine.Rendering;                          //Tileダンプ用
using UnityEngine.UI;

 public partial class MapMain : MonoBehaviour
 {
	/// <summary>
	/// Returns freeCursolMode after this frame's work, so the caller learns the mode for the next
	/// frame. A mode with no case here leaves the mode unchanged and only reaches the frame counter
	/// update at the end.
	/// </summary>
	public int Update_FreeCursol()
	{
		// These temporaries are reused for unrelated values from case to case. For example, tmpr
		// holds a cursor row, a unit category or a loop index, and tmpRange holds a skip call type
		// or a horizontal step, so read each use on its own.
		int tmpflag, tmpflag2, tmpi;
		int tmpx, tmpbit, tmpr;
		int tmpR, tmpK, tmpRange, tmpRangeY;
		int debugflag0, debugflag1;
		int i, l2, l3, l8;
		// These two values are passed to MakeUnitSkipList as its callType: the left button sends
		// TYPE_SKIP (1) and the right button sends TYPE_SKIPRESET (2).
		const int TYPE_SKIP = 1;
		const int TYPE_SKIPRESET = 2;
		int l;
		
		string tmpstr;
		
		UnitCTRL ch;
		
		//フリーカーソルモード内で各種ウィンドウ表示中は、ステータス画面を呼べないようにする。
		if( ( mapViewCTRL.GetCursolMode() == 0 && freeCursolMode == 1000 ) ||
		    freeCursolMode == 1100 || freeCursolMode == 1200 )
		{
			// This block runs before the mode switch, and only in mode 1000 while the cursor is
			// idle, or in modes 1100 and 1200. A mode set here, such as 11000 or 12000, is read by
			// the switch below in the same frame, so that mode's first step runs at once.
			tmpflag =		_sysCTRL.Get_Button( 0, 4 );		//レフト
			tmpflag2 =		_sysCTRL.Get_Button( 0, 5 );		//ライト
			if( tmpflag == 1 || tmpflag2 == 1 )
			{
				// The skip list is built as type 1 in the battle cursor mode 1100 and as type 0 in
				// the other two modes.
				tmpi = 0;
				if( freeCursolMode == 1100 )
				{
					tmpi = 1;
				}
				
				if( tmpflag == 1 )
				{
					tmpRange = TYPE_SKIP;
				}
				else
				{
					tmpRange = TYPE_SKIPRESET;
				}
				
				tmpi = MakeUnitSkipList(
						tmpi,		//int 		type					0:ｽｷｯﾌﾟﾘｽﾄ作成,1:スキップリスト作成(選択中の表示),2:スキップリスト作成(攻撃可能ユニット)
						tmpRange	//int 		callType				1:ｽｷｯﾌﾟ, 2:ｽｷｯﾌﾟ＆ﾘｾｯﾄ
					);
				
				// A negative result means the skip list gave no unit. Otherwise the result indexes
				// unitList, and scriptScene 3 with scriptMapCursol_X/Y sends the cursor to that
				// unit's cell. This is the same pattern used wherever the cursor must jump to a
				// unit.
				if( tmpi >= 0 )
				{
					ClearInformation(5,-1);
					scriptMapCursol_X=	unitList[tmpi].GetMapPosX();
					scriptMapCursol_Y=	unitList[tmpi].GetMapPosY();
					gameSystemWork.scriptScene=3;
				}
				
			}
			else
			if( freeCursolMode == 1000 )
			{
				tmpflag =		_sysCTRL.Get_Button( 0, 10 );	//+
				if( tmpflag == 1 )
				{
					// The + button toggles the mini map. When it is closed, gameMiniMap becomes 1
					// and ClearInformation(16,-1) runs; when it is open, the window is closed and
					// gameMiniMap returns to 0.
					tmpi = windowManager.GetMiniMapActive();
					if( tmpi == 0 )
					{
						gameSystemWork.gameMiniMap = 1;
						ClearInformation(16,-1);
					}
					else
					{
						windowManager.CloseMiniMap();
						gameSystemWork.gameMiniMap = 0;
					}
				}
				
				// While the mini map is open, the unit icons are refreshed from the cursor cell on
				// every frame, not only on the frame the map opens.
				if( windowManager.GetMiniMapActive() != 0 ){
					tmpx = mapViewCTRL.GetCursolPosX();
					tmpr = mapViewCTRL.GetCursolPosY();
					windowManager.SetMiniMapUnitIcon( tmpx, tmpr, gameSystemWork.gameMiniMap );
				}
				
				tmpflag =		_sysCTRL.Get_Button( 0, 6 );	//X
				if( tmpflag == 1 )
				{
					// The increment and the &1 make X flip gameUnitColor between 0 and 1: 0
					// becomes 1, and 1 becomes 2 & 1 = 0. All units are then redrawn with the new
					// value.
					gameSystemWork.gameUnitColor ++;
					gameSystemWork.gameUnitColor = gameSystemWork.gameUnitColor & 1;
					unitManager.ChangeUnitColor( 0 );
					unitManager.ChangeUnitLevelShowAll( gameSystemWork.gameUnitColor );
				}
				
				/* 左ｽﾃｨｯｸ同時押しか、鉾だったら、ユニット情報を表示する。 */
				tmpflag =		_sysCTRL.Get_Button( 0, 0 );
				// The cursor cell is also stored in gameSystemWork.mapCursol_X/Y for later modes.
				// unitLocation is indexed [row, column], and a value of -1 or below means the cell
				// is empty.
				tmpx = gameSystemWork.mapCursol_X = mapViewCTRL.GetCursolPosX();
				tmpr = gameSystemWork.mapCursol_Y = mapViewCTRL.GetCursolPosY();
				tmpi = mapInfo.unitLocation[tmpr,tmpx];
				if(  tmpflag == 1 ){
					if( tmpi <= -1 )
					{
						// Pressing on an empty cell clears the information display and forgets the
						// unit shown last, so the next press on any unit starts the toggle again.
						ClearInformation(34,-1);
						infomationUnitBack = null;
						gameUnitArea = 0;
					}
					else
					{
						infomationUnitCTRL = unitManager.GetUnitCTRL( tmpi );
						l=infomationUnitCTRL.GetPlayerType();
						// For units whose player type is 2 or more, the movement range is drawn
						// and gameUnitArea is set to 1. While it is 1, later modes call
						// ChangeUnitMoveRange after units move so the drawn range stays current.
						// The old range is deleted only when gameUnitArea was still 0.
						if(  l >= 2 )
						{
							if( gameUnitArea == 0 )
							{
								DeleteUnitMoveRange( infomationUnitCTRL, 0 );
							}
							SetUnitMoveRange( infomationUnitCTRL, 0, 2 );
							ChangeUnitMoveRange();
							
							gameUnitArea = 1;
						}
						else
						if(  infomationUnitBack == infomationUnitCTRL )
						{
							// infomationUnitBack remembers the unit shown last, so a second press
							// on the same unit clears its ranges, and a press on a different unit
							// shows that unit's command and move ranges instead.
							ClearInformation(2,-1);
							infomationUnitBack = null;
						}
						else
						{
							SetUnitCommandRange( infomationUnitCTRL, 0, 1 );
							SetUnitMoveRange( infomationUnitCTRL, 0, 1 );
							infomationUnitBack = infomationUnitCTRL;
						}
					}
				}
				
				if( freeCursolMode == 1000 )
				{
					tmpflag =		_sysCTRL.Get_Button( 0, 8 );	//振る。ターン終了
					if( tmpflag == 1 )
					{
						waitFlame=10;
						freeCursolMode=11000;
						ClearInformation(7,StSound.SE_MAPMENU_OPEN);
						ClearInformation(32,-1);
						windowManager.SetSystemMessageSelect3( StData.INFO_RETURNTO_INTERMISSION, 0 );
					}
					
					// The mode is checked again because the end-turn button just above can switch
					// it to 11000. Without this check, one frame could open both the mission
					// window and the zoomed-out view.
					if( freeCursolMode == 1000 )
					{
						tmpflag =		_sysCTRL.Get_Button( 0, 11 );	//+ ～一部地形提示
						if( tmpflag == 1 )							//ぜんぶ提示した
						{
							freeCursolMode = 12000;
						}
					}
				}
				
			}
			
			
		}
		switch( freeCursolMode )
		{
		case 0:		//情報操作を行う
		case 100:
		case 200:
		case 300:
		case 400:
		case 500:
			// Modes 0 to 500 each run one scenario event check, each with its own EventCheck code,
			// and then decide which mode comes next.
			tmpflag = 0;
			switch( freeCursolMode )
			{
			case 0:		/* スタート前（ 起動 ） */
				tmpflag = EventCheck(1);
				break;
			
			case 100:	/* ターン開始 */
				tmpflag = EventCheck(4);
				break;
			
			case 200:	/* ユニット行動終了 */
				tmpflag = EventCheck(5);
				break;
			
			case 300:	/* キー操作で移動を開始 */
				tmpflag = EventCheck(2);
				break;
			
			case 400:	/* 戦闘開始 */
				tmpflag = EventCheck(3);
				break;
			
			case 500:	/* ユニットを待機にしたときに起動する */
				tmpflag = EventCheck(12);
				break;
			}
			
			// While an event reports that it is running, the mode is left as it is, so the same
			// check repeats next frame. eventRunFlag tells mode 300 afterwards that an event ran
			// in between.
			if( tmpflag != 0 )
			{
				ClearInformation(34,-1);
				eventRunFlag = 1;
			}
			else
			{
				windowManager.ReSetMessageWindowSkipMode();
				freeCursolWindow = 0;
				// The unit list and unit map are rebuilt before the next mode is chosen. tmpR is
				// the mode to enter, and it defaults to the free cursor mode 1000.
				unitList = unitManager.GetUnitListByState(1);
				unitManager.MakeUnitMap( mapInfo, 0 );
				tmpR = 1000;
				switch( freeCursolMode )
				{
				case 0:		/* スタート前（ 起動 ）2021/01/18追加*/
					// At start-up, the lead unit is chosen by name from gameSelect. If that
					// character or its unit is missing, the break leaves tmpR at 1000, and play
					// continues without moving the cursor to the unit or starting the BGM.
					if( gameSystemWork.gameSelect == 1 ){
						tmpflag = unitManager.GetCharactorNumber("レディン");
					}else{
						tmpflag = unitManager.GetCharactorNumber("エルウィン");
					}
					if( tmpflag <= -1 ){
						break;
					}
					selectedUnitCTRL = unitManager.SearchWorkFromCharaID( tmpflag, 1 );
					
					if( selectedUnitCTRL == null ){
						break;
					}
					
					// The player BGM is started here only on the player phase of turn 1. Later
					// turns get their music from the phase change in mode 10900.
					if( gameSystemWork.gamePhase == 0 && gameSystemWork.gameTurn == 1 )
					{
						gameSystemWork.BGMNumber = gameSystemWork.BGMPlayer;
						soundCTRL.Audio_PlayBGM( gameSystemWork.BGMPlayer );
					}
					
					scriptMapCursol_X =	selectedUnitCTRL.GetMapPosX();
					scriptMapCursol_Y =	selectedUnitCTRL.GetMapPosY();
					gameSystemWork.scriptScene=3;
					tmpR =	1000;
					break;
					
				case 100:	/* ターン開始 */
					tmpR =	1000;
					break;
					
				case 200:	/* ユニット行動終了 */
					tmpR =	4500;
					break;
					
				case 300:	/* キー操作で移動を開始 */
					tmpR =	2000;
					// If an event ran while the chosen unit was about to move, the cursor jumps
					// back to that unit, because the event may have moved the cursor elsewhere.
					if( eventRunFlag == 1 && selectedUnitCTRL != null && selectedUnitCTRL.GetState() == 1 ){
						scriptMapCursol_X=	selectedUnitCTRL.GetMapPosX();
						scriptMapCursol_Y=	selectedUnitCTRL.GetMapPosY();
						gameSystemWork.scriptScene=3;
					}
					
					// tmpK becomes 1 when the selected unit is gone or its state is no longer 1.
					// In that case play returns to free cursor mode 1000 instead of opening the
					// command window at 2000.
					tmpK = 0;
					if( selectedUnitCTRL == null )
					{
						tmpK = 1;
					}
					
					if( selectedUnitCTRL != null && selectedUnitCTRL.GetState() != 1 ){
						tmpK = 1;
					}
					
					if( tmpK == 1 ){
						waitFlame=10;
						tmpR=1000;
					}else{
						break;
					}
					
					break;
					
				case 400:	/* 戦闘開始 */
					// Battle goes ahead to 2400 only when both units still have state 1 and the
					// attacker's move state is not 3. Otherwise tmpR stays at its default of 1000
					// and the attack is dropped.
					if( selectedUnitCTRL != null && targetUnitCTRL != null ){
						if( selectedUnitCTRL.GetState() == 1 && targetUnitCTRL.GetState() == 1 && selectedUnitCTRL.GetMoveState() != 3 ){
							scriptMapCursol_X = targetUnitCTRL.GetMapPosX();
							scriptMapCursol_Y = targetUnitCTRL.GetMapPosY();
							gameSystemWork.scriptScene=3;
							tmpR = 2400;
						}
					}
					break;
					
				case 500:	/* ユニットを待機にしたときに起動する */
					tmpR = 5900;
					break;
				}
				
				// A nonzero scenario special event overrides the choice and sends play to mode
				// 500, so the standby event check runs next.
				tmpflag =	CheckScenarioSpecialEvent( freeCursolMode );
				if( tmpflag != 0 )
				{
					tmpR = 500;
				}
				// The information reset after start-up and turn start is skipped when play is
				// being sent to mode 500, so it happens once, after the special event.
				if( freeCursolMode == 0 || freeCursolMode == 100 )
				{
					if( tmpR != 500 )
					{
						ClearInformation(16,-1);
					}
				}
				
				if( tmpR != 500 && gameUnitArea == 1 )
				{
					ChangeUnitMoveRange();
				}
				
				eventRunFlag = 0;
				// eventRunFlag is cleared only once a mode is chosen, so it stays set across all
				// the frames during which an event kept the check repeating.
				freeCursolMode = tmpR;
			}
			
			break;
			
		case 1000:	/* 移動/戦闘画面 */
		case 1100:	/* 戦闘プレビュー＆カーソル操作 */
		case 1200:	/* 移動カーソル＆カーソル操作 */
			// Keys are read only while the cursor is idle and no script scene is active. This
			// keeps input from building up during cursor slides and scripted moves.
			if( mapViewCTRL.GetCursolMode() == 0 && gameSystemWork.scriptScene == 0 )	//戦闘シーン中や、カーソル移動中、シナリオ動作中はキ－操作を受け付けない。
			{
				MelroroDebug.GameDebugKeyOperation(this);
				
				/* 十字キー最優先、押されたら移動する */
				debugflag0 = _sysCTRL.Get_DigitalStick( 0 );		//デジタルスティック
				debugflag1 = _sysCTRL.Get_Button( 0, 7 );			//ﾊﾞｰ
				tmpRange=tmpRangeY=0;
				// The stick is read as a bit mask: 1 up, 2 down, 4 left, 8 right. Because later
				// lines overwrite earlier ones, pressing up and down together gives down, and
				// pressing left and right together gives right.
				if( ( debugflag0 & 1 ) != 0 )	{	tmpRangeY = -1;	}		//上
				if( ( debugflag0 & 2 ) != 0 )	{	tmpRangeY = 1;	}		//下
				if( ( debugflag0 & 4 ) != 0 )	{	tmpRange = -1;	}		//左
				if( ( debugflag0 & 8 ) != 0 )	{	tmpRange = 1;	}		//右
				
				if( tmpRange != 0 || tmpRangeY != 0 )
				{
					// The third argument to Set_CursolMove is 8 normally and 2 while the bar
					// button is held. Mode 3100 passes its per-step frame count in the same place,
					// so the smaller value gives a faster slide.
					tmpR = 8;
					if( debugflag1 != 0 ){
						tmpR = 2;
					}
					mapViewCTRL.Set_CursolMove( tmpRange, tmpRangeY, tmpR, 1 );
					
					ClearInformation(5,-1);
					
					/* 戦闘カーソルの場合は、ユニット情報を初期化する。 */
					if( freeCursolMode == 1100 )
					{
						// Moving the battle cursor drops the preview for the old target, so a
						// stale prediction is not shown over the new cell.
						ClearBattleInfoToUnitInfo( 1 );
					}
				}
				else
				{
					debugflag0 =	_sysCTRL.Get_Button( 0, 1 );			//キャンセル
					if( debugflag0 == 1 )
					{
						// Cancel in the battle or move cursor goes to mode 2800, which puts the
						// unit back and reopens its command window. The break skips the rest of
						// this frame.
						if( freeCursolMode == 1100 || freeCursolMode == 1200 )
						{
							ClearInformation(7,StSound.SE_CANCEL_A);
							
							//戦闘情報表示を初期化する。
							if( freeCursolMode == 1100 )
							{
								ClearBattleInfoToUnitInfo( 0 );
							}
							
							if( freeCursolMode == 1200 )
							{
								ClearUnitMatchIconToUnitInfo( selectedUnitCTRL );
							}
							
							freeCursolMode = 2800;
							break;
						}
					}
					
					tmpx = gameSystemWork.mapCursol_X = mapViewCTRL.GetCursolPosX();
					tmpr = gameSystemWork.mapCursol_Y = mapViewCTRL.GetCursolPosY();
					tmpi = mapInfo.unitLocation[tmpr,tmpx];
					
					// The terrain attribute window is opened only if it is not already open, and
					// only while no battle preview (freeCursolWindow 2) is showing.
					if( windowManager.CheckMapAttributeWindow() == false ){
						//マップ属性を表示。
						if( freeCursolWindow == 0 || freeCursolWindow == 1 ){
							windowManager.SetMapAttributeWindow( 18, mapInfo.mapData[ tmpr, tmpx ].name[StWork.selectLanguage], mapInfo.mapData[ tmpr, tmpx ].iconNumber, mapInfo.mapData[ tmpr, tmpx ].hitCorrect, mapInfo.mapData[ tmpr, tmpx ].defence );
						}
					}
					
					//マップメニュー表示
					debugflag0 =	_sysCTRL.Get_Button( 0, 3 );			//トル
					debugflag1 =	_sysCTRL.Get_Button( 0, 2 );			//振る
					// In free cursor mode, the map menu opens with button 3 anywhere, or with
					// button 2 on an empty cell. Button 2 on a unit is left for unit selection
					// below.
					if( freeCursolMode == 1000 && (
						debugflag0 == 1 || ( debugflag1 == 1 && tmpi <= -1 ) ) )
					{
						debugCommandBuffer = 0;
						waitFlame = 10;
						freeCursolMode = 10000;
						ClearInformation(15,StSound.SE_MAPMENU_OPEN);
						ClearInformation(32,-1);
						windowManager.SetOverallCommand( 0 );						//マップメニュー初期化
						break;
					}
					
					if( tmpi >= 0 )
					{
						if( freeCursolMode == 1000 )
						{
							MelroroDebug.DebugDisplay( unitManager, tmpi );
						}
						
						MelroroDebug.ShortcutKeyOperation( unitManager, tmpi );
					}
					
					debugflag1 =	_sysCTRL.Get_Button( 0, 2 );			//振る
					// When button 2 is not pressed, the cursor only shows information: a field
					// info panel in modes 1000 and 1200. freeCursolWindow 0 means no panel is
					// open, so the panel is built once per cell, not every frame.
					if( debugflag1 != 1 )
					{
						if( tmpi >= 0 && freeCursolWindow == 0 )
						{
							if( freeCursolMode == 1000 || freeCursolMode == 1200 )
							{
								//ユニット情報表示
								freeCursolWindow = 1;
								windowManager.SetUnitInfoMenu_FieldInfo( unitManager.GetUnitCTRL(tmpi) );
								
								//part所持者を点滅表示
								unitManager.CheckUnitPartyBlink( unitManager.GetUnitCTRL(tmpi) , 1 );
							}
							
							if( freeCursolMode == 1100 )
							{
								targetUnitCTRL =	unitManager.GetUnitCTRL( tmpi );
								
								// A battle preview is built only when the target belongs to the
								// other side (CheckPlayerType returns 0), is not ignored by
								// scripts, and stands on a cell flagged 1 or more in the attack
								// flag map built in mode 2100.
								if(	targetUnitCTRL != null &&
									selectedUnitCTRL.CheckPlayerType ( targetUnitCTRL ) == 0 &&
									targetUnitCTRL.GetScriptUnitIgnore() == 0 &&
									gameLogic.GetFmapGridData( tmpx, tmpr ) >= 1
								){
									//戦闘情報表示
									freeCursolWindow =	2;
									windowManager.SetUnitInfoMenu_BattleInfo( selectedUnitCTRL, unitManager.GetUnitCTRL( tmpi ) );
									ClearInformation(4,-1);
									battleSceneInfo = battleSceneManager.MakeBattleSceneInfo(selectedUnitCTRL,targetUnitCTRL,
											mapInfo,
											0,
											mapViewCTRL.GetMapViewPosX(),
											mapViewCTRL.GetMapViewPosY(),
											2
									);
									windowManager.SetPreResultInfo( battleSceneInfo );				//予測結果も表面にもってくる。
									SetBattleInfoToUnitInfo( targetUnitCTRL );
								}
							}
						}
					}
					else
					{
						// tmpbit saves the mode before the confirm handling, so a change of mode
						// can be detected afterwards and the information display cleared once.
						tmpbit = freeCursolMode;
						if( freeCursolMode == 1000 && tmpi >= 0 )
						{
							selectedUnitCTRL =	unitManager.GetUnitCTRL( tmpi );
							// For units with a nonzero category, a unit whose move state is 3, or
							// which has magic effect 0 or magic effect 2 active, cannot be
							// selected. The break leaves the mode at 1000.
							tmpr =	selectedUnitCTRL.GetUnitCategory();
							/* 傭兵なら */
							if( tmpr != 0 )
							{
								//w_傭兵行動済み禁止
								if( selectedUnitCTRL.GetMoveState() == 3 )
								{
									break;
								}
								
								//w_静止中禁止
								if( selectedUnitCTRL.GetMagicEffect( 0 ) != 0 )
								{
									break;
								}
								
								//w_石化中禁止
								if( selectedUnitCTRL.GetMagicEffect( 2 ) != 0 )
								{
									break;
								}
							}
							
							tmpx =	selectedUnitCTRL.GetPlayerType();
							commandCursolBackup = 0;
							
							// Units of player type 0 go through mode 300 first, so the move-start
							// event runs before the command window. Other units with category 0
							// skip straight to the command window at 2000 unless bootOption is 99.
							if( tmpx == 0 )				//自軍なら
							{
								eventRunFlag = 0;
								freeCursolMode =	300;
							}
							else
							if( StDebug.bootOption != 99 && tmpr == 0 )		//男性主人公、ユニットメニューをスキップして、傭兵行動にうつります。
							{
								freeCursolMode =	2000;
							}
						}
						
						if( freeCursolMode == 1100 && tmpi >= 0 )
						{
							targetUnitCTRL = null;
							// The target must appear in unitList, which mode 2100 replaced with
							// the attackable units. A unit that is not in reach leaves
							// targetUnitCTRL null and no battle starts.
							for( tmpr=0; tmpr<unitList.Count; tmpr++ )
							{
								if( unitList[tmpr].GetUnitCTRLIndex() != tmpi )
								{
									continue;
								}
								targetUnitCTRL = unitManager.GetUnitCTRL( tmpi );
								break;
							}
							if( targetUnitCTRL != null )
							{
								if( selectedUnitCTRL.CheckPlayerType( targetUnitCTRL ) == 0 )
								{
									targetUnitCTRL = unitManager.GetUnitCTRL( tmpi );
									freeCursolMode =	400;//よし、戦闘開始
								}
								
							}
						}
						
						if( freeCursolMode == 1200 && tmpi == -1 )
						{
							// In the move cursor mode, only an empty cell whose move flag is
							// exactly 1 accepts the move. MoveRangeMakeRoute builds the route data
							// that mode 3100 follows one step at a time.
							if( gameLogic.GetFmapGridData( gameSystemWork.mapCursol_X, gameSystemWork.mapCursol_Y ) == 1 )
							{
								ClearUnitMatchIconToUnitInfo( selectedUnitCTRL );
								gameLogic.MoveRangeMakeRoute( gameSystemWork.mapCursol_X, gameSystemWork.mapCursol_Y );
								selectedUnitCTRL.PlayUnitAnime( 3, 0 );
								// The cursor is sent back to the unit's start cell so it can
								// travel with the unit along the route.
								// gameSystemWork.mapCursol_X/Y, stored above, still holds the
								// destination, and mode 3100 places the unit there at the end.
								scriptMapCursol_X=	moveCancelX;
								scriptMapCursol_Y=	moveCancelY;
								gameSystemWork.scriptScene=3;
								freeCursolMode=3000;
							}
						}
						
						// When the mode changed, the code to clear is 1 for modes 300 and 2000 and
						// 3 for any other mode. For example, a battle confirm to 400 clears with
						// 3.
						if( tmpbit != freeCursolMode )
						{
							tmpR = 1;
							if( freeCursolMode != 300 && freeCursolMode != 2000 ){
								tmpR += 2;
							}
							ClearInformation(tmpR,-1);
						}
					}
				}
				/* マップ画面を解除したら、属性ウィンドウを閉じる。 */
				if( freeCursolMode != 1000 && freeCursolMode != 1100 && freeCursolMode != 1200 )
				{
					// Leaving all three cursor modes closes the terrain window. The check runs
					// after the input handling, so a mode change made in this same frame also
					// closes it.
					windowManager.CloseMapAttributeWindow();
				}
			}
			break;
			
		case 2000:		//b_コマンド選択ウインドウ表示準備
			// The unit list, unit map and move range are rebuilt before the command flags are
			// worked out, because the unit may just have moved in mode 3100.
			ClearInformation(10,-1);
			unitList = unitManager.GetUnitListByState(1);
			unitManager.MakeUnitMap( mapInfo, 0 );
			ReSetUnitMoveRange( selectedUnitCTRL );						//選択した移動範囲を復活
			if( gameUnitArea == 1 )
			{
				ChangeUnitMoveRange();
			}
			
			// MakeCommandWindowFlag returns a bit set of available commands. A result of 0 means
			// nothing can be done, so play returns to the free cursor. Otherwise the bits are kept
			// in commandFlagBackup for mode 2100.
			tmpbit = MakeCommandWindowFlag( 0, selectedUnitCTRL, mapInfo );
			if( tmpbit == 0 )		//コマンドが一切無いので移動やめる
			{
				freeCursolMode = 1000;
			}
			else
			{
				commandFlagBackup = tmpbit;
				windowManager.SetCommandWindow( mapViewCTRL.GetMapCursolScreenPosX(), mapViewCTRL.GetMapCursolScreenPosY(), tmpbit, commandCursolBackup, selectedUnitCTRL );
				windowManager.SetCommandWindowActive( true );
				SetUnitCommandRange( selectedUnitCTRL, 0, 1 );			//攻撃可能範囲セット
				
				soundCTRL.Audio_PlaySE( StSound.SE_UNITMENU_OPEN );
				
				freeCursolMode = 2050;
			}
			
			break;
			
		case 2050:
			// Mode 2050 waits until the command window's opening animation ends before input is
			// taken.
			if( windowManager.GetCommandWindowAnimeStatus() )
				break;
				
			waitFlame = 10;
			freeCursolMode = 2100;
			break;
			
		case 2100:	//コマンド選択
			// A nonzero result from CursolMove means the menu cursor moved this frame, so no
			// button is processed until the cursor is still.
			tmpflag = windowManager.CursolMove( 1, 1, 0 );
			if( tmpflag != 0 )
				break;
			
			/* 召喚獣は行動しない禁止 */
			if( (commandFlagBackup & ( 1 << 3 )) != 0 ){
				// When bit 3 (value 8) of the command flags is set, button 3 hands this unit over
				// to automatic play. playerPhaseAIUnitCTRL is set, gameSystemWork.gameMode is set
				// to 1, and the command window closes.
				debugflag0 =	_sysCTRL.Get_Button( 0, 3 );			//トルトル
				if( debugflag0 == 1 ){
					ClearInformation(2,-1);
					windowManager.CloseMercenaryCommandMenu();
					windowManager.SetCommandWindowActive( false );
					playerPhaseAIUnitCTRL = selectedUnitCTRL;
					gameSystemWork.gameMode = 1;
					waitFlame = 10;
					freeCursolMode = 1000;
					break;
				}
			}
			
			
			//パーティメニューを開く。
			debugflag0 =	_sysCTRL.Get_Button( 0, 2 );			//振る
			debugflag1 =	_sysCTRL.Get_Button( 0, 1 );			//キャンセル
			if( debugflag0 != 1 && debugflag1 != 1 ){
				break;
			}
			
			/* パラメータを戻します */
			if( debugflag1 == 1 )
			{
				// Cancel picks where to return from the unit's move state: 0 goes to 2700, 2 goes
				// to 2800 and 3 goes to 2900. State 1 leaves the mode at 2100.
				tmpflag = selectedUnitCTRL.GetMoveState();
				switch( tmpflag )
				{
				case 0:		/* 移動選択 */
					freeCursolMode = 2700;
					break;
					
				case 1:		/* 移動範囲中、つまり戻りません。ここへは来ないはず。 */
					break;
					
				case 2:		/* コマンド選択中なら戻る */
					freeCursolMode = 2800;
					break;
					
				case 3:		/* ユニット行動済みなら、コマンド待機中に戻す。 */
					freeCursolMode = 2900;
					break;
				}
				
				// The cancel sound plays only when the mode actually changed, so move state 1
				// gives no sound, though the window is still made inactive.
				if( freeCursolMode != 2100 )
				{
					soundCTRL.Audio_PlaySE( StSound.SE_CANCEL_A );
				}
				ClearInformation(16,-1);
				windowManager.SetCommandWindowActive( false );
				break;
			}
			
			// The chosen item comes from window slot 1. commandCursolBackup keeps the cursor
			// position so that mode 2000 can reopen the window on the same item.
			tmpflag = windowManager.GetCursolWork( 1, 2 );
			commandCursolBackup = windowManager.GetCursolWork( 1, 1 );
			Debug.Log( "[ ★★★ ] move check : i=" + tmpflag + "\n" );
			switch( tmpflag )
			{
			case 0:	//移動
				// The unit's cell and facing are saved before the move range is shown. Mode 2800
				// restores them if the move is cancelled, and mode 1200 sends the cursor back to
				// them.
				moveCancelX = selectedUnitCTRL.GetMapPosX();
				moveCancelY = selectedUnitCTRL.GetMapPosY();
				moveCancelDir = selectedUnitCTRL.GetMapDirection();
				SetUnitMoveRange( selectedUnitCTRL, 0, 1 );
				windowManager.SetCommandWindowActive( false );
				SetUnitMatchIconToUnitInfo( selectedUnitCTRL );				//ユニットアイコンと初期化
				freeCursolMode =	1200;
				break;
				
			case 1:	//戦闘
				// unitList is replaced by the attackable units, and the attack flag map is drawn
				// on tile layer 4. Mode 1100 then accepts only targets from this list.
				unitList = unitManager.MakeAttackUnitList( selectedUnitCTRL, mapInfo, gameLogic.GetFmap() );
				mapViewCTRL.SetTileFromFlagMap( 4, 3, mapInfo.mapSizeX, mapInfo.mapSizeY, gameLogic.GetFmap() );
				windowManager.SetCommandWindowActive( false );
				SetBattleInfoToUnitInfo( null );							//戦闘情報を初期化
				freeCursolMode =	1100;
				break;
				
			case 2:	//ステータス
				windowManager.SetCommandWindowActive( false );
				windowManager.SetWindowCursolPos( 28, 0, 0 );
				freeCursolMode =	5000;
				break;
				
			case 3:	//傭兵-対象にコマンド表示
				tmpflag = selectedUnitCTRL.GetCommandType();
				tmpflag2 = windowManager.GetCursolWork( 1, 1 );
				windowManager.SetMercenaryCommandMenu( mapViewCTRL.GetMapCursolScreenPosX(), mapViewCTRL.GetMapCursolScreenPosY(), tmpflag, tmpflag2 );
				waitFlame = 10;
				freeCursolMode =	8000;
				break;
				
			case 4:	//指揮官-対象がユニット情報を表示
				// The commander view opens on the selected unit's place in unitList. If that unit
				// is not found, l stays 0 and the view opens on the first unit.
				l = 0;
				int fort = unitList.Count;
				for( tmpi=0;tmpi<fort;tmpi++ )
				{
					if( unitList[tmpi] != selectedUnitCTRL )
					{
						continue;
					}
					l = tmpi;
					break;
				}
				windowManager.SetCommanderInfo( unitList, l, 0, null );
				windowManager.SetCommandWindowActive( false );
				
				freeCursolMode =	7000;
				break;
				
			case 5:	//待機
				selectedUnitCTRL.SetMoveState( 3 );
				windowManager.SetCommandWindowActive( false );
				freeCursolMode = 2900;
				break;
				
			}
			// Any selection that changed the mode plays the confirm sound once.
			if( freeCursolMode != 2100 )	//モード変更したら効果音を鳴らす。
			{
				soundCTRL.Audio_PlaySE( StSound.SE_CHECK_OK_M );
			}
			break;
			
		case 2400:
			// Mode 2400 builds the battle scene data with last argument 1, while the preview in
			// mode 1100 used 2. battleSceneMode is reset to 0 so PlayBattleAnime starts from its
			// first step.
			ClearBattleInfoToUnitInfo( 0 );
			ClearInformation(32,-1);
			battleSceneInfo = battleSceneManager.MakeBattleSceneInfo(selectedUnitCTRL,targetUnitCTRL,
					mapInfo,
					0,
					mapViewCTRL.GetMapViewPosX(),
					mapViewCTRL.GetMapViewPosY(),
					1
			);
			battleSceneMode  = 0;
			
			
			freeCursolMode = 4000;
			waitFlame=10;
			break;
			
			////////////////////
			//ユニットコマンド//
			////////////////////
		case 2700:						//移動選択からやり直し
			if( windowManager.GetCommandWindowAnimeStatus() )
				break;
			
			ClearInformation(2,-1);
			waitFlame = 10;
			freeCursolMode = 1000;
			break;
			
		case 2800:						//ユニットコマンド中からやり直し
			// Move state 2 means the unit moved and was choosing a command. Its saved cell, facing
			// and zero offsets are restored before the command window is rebuilt at 2000.
			tmpflag = selectedUnitCTRL.GetMoveState();
			/* 行動済み→待機に戻して、いったん移動させる */
			if( tmpflag == 2 )
			{
				selectedUnitCTRL.SetMoveState( 0 );
				selectedUnitCTRL.SetMapPos( moveCancelX, moveCancelY );
				selectedUnitCTRL.SetMapDirection( moveCancelDir );
				selectedUnitCTRL.SetMapOffsetX( 0 );												//配置位置に対するズレを初期化
				selectedUnitCTRL.SetMapOffsetY( 0 );												//配置位置に対するズレを初期化
			}
			tmpx =	selectedUnitCTRL.GetMapPosX();
			tmpr =	selectedUnitCTRL.GetMapPosY();
			mapViewCTRL.ResetCursol( tmpx, tmpr );
			ClearInformation(2,-1);
			waitFlame = 10;
			freeCursolMode = 2000;
			break;
			
		case 2900:						//行動終了からやり直し
			if( windowManager.GetCommandWindowAnimeStatus() )
				break;
			
			// Mode 2900 waits for the command window animation to end, then returns to mode 100 so
			// the turn-start event check runs again.
			ClearInformation(18,-1);
			waitFlame = 10;
			freeCursolMode = 100;
			break;
			
			///////////////
			//移動動作中///
			///////////////
		case 3000:						//移動確定
			// moveTime and moveCounter both start at 0, so the first frame of mode 3100 skips the
			// offset step and reads the route data at the unit's own cell.
			moveTime = 0;
			moveCounter = 0;
			moveNextX=0;
			moveNextY=0;
			freeCursolMode = 3100;
			mapViewCTRL.SetVisibleCursol( false );
			break;
			
		case 3100:
			// The draw offset grows by 120 / moveTime per frame in the step direction. With
			// moveTime 4, counters 1, 2 and 3 give offsets of 30, 60 and 90. At counter 4 the else
			// branch commits the cell. When moveTime is 0 or 1 this branch is never taken, so
			// there is no division by zero.
			if( moveCounter < moveTime ){		//カウンタが移動時間未達成なら
				selectedUnitCTRL.SetMapOffsetX( ( 120 / moveTime ) * moveCounter * moveNextX );		//配置位置に対するズレを更新
				selectedUnitCTRL.SetMapOffsetY( ( 120 / moveTime ) * moveCounter * moveNextY );		//配置位置に対するズレを更新
				moveCounter ++;
			}
			else
			{
				tmpx =	selectedUnitCTRL.GetMapPosX();
				tmpr =	selectedUnitCTRL.GetMapPosY();
				smapData=	gameLogic.MoveRangeGetMoveData( tmpx + moveNextX, tmpr + moveNextY );
				
				// A cameDirection of 255 ends the walk. The unit is placed on the saved
				// destination cursor cell, its move state becomes 2, the unit map is rebuilt and
				// the command window follows at 2000.
				if( smapData.cameDirection == 255 )	//移動元の座標やったら
				{
					//移動終了
					selectedUnitCTRL.PlayUnitAnime( 1, 0 );
					selectedUnitCTRL.SetMoveState( 2 );									//移動完了から、コマンド選択中へ変更
					selectedUnitCTRL.SetMapPos( gameSystemWork.mapCursol_X, gameSystemWork.mapCursol_Y );
					selectedUnitCTRL.SetMapOffsetX( 0 );												//配置位置に対するズレを初期化
					selectedUnitCTRL.SetMapOffsetY( 0 );												//配置位置に対するズレを初期化
					unitManager.MakeUnitMap( mapInfo, 0 );
					mapViewCTRL.SetVisibleCursol( true );
					commandCursolBackup = 0;
					freeCursolMode = 2000;
				}
				else
				{
					selectedUnitCTRL.SetMapOffsetX( 0 );												//配置位置に対するズレを初期化
					selectedUnitCTRL.SetMapOffsetY( 0 );												//配置位置に対するズレを初期化
					// The step just animated is committed to the cell position, and its offsets
					// are reset to 0 before the next step is read.
					selectedUnitCTRL.SetMapPos( tmpx + moveNextX, tmpr + moveNextY );
					
					tmpflag = -1;
					// cameDirection 0 to 3 maps to a step of up (0,-1), right (1,0), down (0,1) or
					// left (-1,0). Only right and left give a new facing, 1 or 0. Up and down keep
					// tmpflag at -1, so the facing is left unchanged.
					switch( smapData.cameDirection )
					{
						case 0:
							tmpx = 0;
							tmpr = -1;
							tmpflag = -1;
							break;
						case 1:
							tmpx = 1;
							tmpr = 0;
							tmpflag = 1;
							break;
						case 2:
							tmpx = 0;
							tmpr = 1;
							tmpflag = -1;
							break;
						case 3:
							tmpx = -1;
							tmpr = 0;
							tmpflag = 0;
							break;
					}
					moveNextX = tmpx;
					moveNextY = tmpr;
					
					if( tmpflag != -1 )
					{
						selectedUnitCTRL.SetMapDirection( tmpflag );		//向きのセットはここから
					}
					
					// Each step normally takes moveTime 4 frames. Holding the bar shortens it to
					// 1, or to 0 when StDebug.speedUp is 1. moveCounter starts at 1 because the
					// frame that set up this step counts as the first one.
					moveTime = 4;
					moveCounter = 1;
					
					tmpflag =	_sysCTRL.Get_Button( 0,  7 );			//バー
					if( tmpflag != 0 ){
						moveTime = 1;
						if( StDebug.speedUp == 1 ){
							moveTime = 0;
						}
					}
					
					soundCTRL.Audio_PlaySE( StSound.SE_UNITMOVE_NORMAL );
					// The cursor slides by the same step and frame count, so it stays on the unit
					// as it walks.
					mapViewCTRL.Set_CursolMove( tmpx, tmpr, moveTime, 1 );
				}
			}
			break;
			
			
			////////////////////////
			//戦闘アニメーション中//
			////////////////////////
		case 4000:						//戦闘アニメーション再生中
			battleSceneMode =	PlayBattleAnime(
				battleSceneMode,
				selectedUnitCTRL,
				targetUnitCTRL,
				mapInfo,
				battleSceneInfo
			);
			
			// PlayBattleAnime returns a non-negative value while the battle is still playing.
			// Damage is applied only once it returns a negative value.
			if( battleSceneMode >= 0 )		//戦闘中
			{
				break;
			}
			
			// The two indices are always opposite: attackOrder 0 gives 0 and 1, and attackOrder 1
			// gives 1 and 0. Each unit loses the total damage dealt by the other one.
			tmpflag =	battleSceneInfo.attackOrder & 1;
			tmpflag2 =	( battleSceneInfo.attackOrder + 1 ) & 1;
			battleSceneInfo.attackUnit[tmpflag].AddHP( -battleSceneInfo.totalDamage[tmpflag2] );
			battleSceneInfo.attackUnit[tmpflag2].AddHP( -battleSceneInfo.totalDamage[tmpflag] );
			battleSceneInfo.attackUnit[tmpflag].CheckUnitDead(0);
			battleSceneInfo.attackUnit[tmpflag2].CheckUnitDead(0);
			selectedUnitCTRL.SetMoveState( 3 );
			
			//経験値を取得
			playerUnitCTRL = null;
			enemyUnitCTRL = null;
			// The player-type-0 unit is taken as the experience earner, whichever side it fought
			// on. If neither side is player type 0, both stay null and tmpR stays -1, so no
			// experience is given.
			if( battleSceneInfo.attackUnit[tmpflag].GetPlayerType() == 0 )
			{
				playerUnitCTRL = battleSceneInfo.attackUnit[tmpflag];
				enemyUnitCTRL = battleSceneInfo.attackUnit[tmpflag2];
			}
			else
			if( battleSceneInfo.attackUnit[tmpflag2].GetPlayerType() == 0 )
			{
				playerUnitCTRL = battleSceneInfo.attackUnit[tmpflag2];
				enemyUnitCTRL = battleSceneInfo.attackUnit[tmpflag];
			}
			
			tmpR = -1;
			if( playerUnitCTRL != null && enemyUnitCTRL != null )
			{
				if( playerUnitCTRL.GetPlayerType() == 0 )
				{
					tmpR =	playerUnitCTRL.GetState();
					tmpbit = playerUnitCTRL.GetUnitCategory();
					if( tmpR == 1 && tmpbit != 0 ){
						// A surviving unit with a nonzero category passes its experience to its
						// parent unit. A unit of category 0 whose state is 3 or 4 gets
						// AddWithdraw(1) instead.
						playerUnitCTRL = unitManager.GetUnitCTRL( playerUnitCTRL.GetUnitParent() );			//傭兵なら、本体経験値でいく
					}
					
					if( tmpR == 3 || tmpR == 4 )
					{
						if( tmpbit == 0 )
						{
							playerUnitCTRL.AddWithdraw( 1 );
						}
					}
					
				}
			}
			
			// The experience screen is skipped when the player unit has state 3 or 4, or when
			// there is no player unit. calcexp[0] and calcexp[1] are zeroed so mode 4400 adds
			// nothing.
			if( tmpR == 3 ||
				tmpR == 4 ||
				tmpR == -1 )
			{
				freeCursolMode =	4400;
				battleSceneInfo.calcexp[1]=battleSceneInfo.calcexp[0]=0;
			}
			else								//経験値取得、計算、表示へ
			{
				// calcexp[0] is the experience shown, and calcexp[1] is the amount still to hand
				// out. Both are 0 from level 99 up.
				battleSceneInfo.calcexp[0] =	CheckUnitEXP( playerUnitCTRL, enemyUnitCTRL , 0 );
				tmpbit = playerUnitCTRL.GetLevel();
				if( tmpbit >= 99 )											//Lv99以上で経験値0で固定する。
				{
					battleSceneInfo.calcexp[0] = 0;
				}
				
				battleSceneInfo.calcexp[1] = battleSceneInfo.calcexp[0];
				tmpR = enemyUnitCTRL.GetState();
				// When the enemy has state 3 or 4, CheckUnitEXP with mode 1 gives prize money. It
				// is added to the unit and to StWork, stored in calcexp[2], and calcexp[3] is set
				// to 5 as the class points awarded on each level-up.
				if( tmpR == 3 || tmpR == 4 )
				{
					tmpi =	CheckUnitEXP( playerUnitCTRL, enemyUnitCTRL, 1 );
					playerUnitCTRL.AddKillCount( 1 );					//キルカウント追加
					playerUnitCTRL.AddStageMoney( tmpi );				//賞金追加
					StWork.AddMoney( tmpi );							//所持金追加
					battleSceneInfo.calcexp[2] =	tmpi;
					battleSceneInfo.calcexp[3] =	5;
				}
				
				//レベルアップのために最大レベルか経験値1たりとも増えない場合はスキップする。
				if( tmpR == 3 || tmpR == 4 )
				{
					// The experience screen at 4100 is entered only when the enemy has state 3 or
					// 4 and at least 1 experience was earned. Any other result reaches 4400 with
					// nothing to add.
					if( battleSceneInfo.calcexp[0] >= 1 )
					{
						freeCursolMode =	4100;
						break;
					}
					
				}
				//ここまで来たら経験値取得、計算、表示を飛ばす。
				freeCursolMode =	4400;
				battleSceneInfo.calcexp[1]=battleSceneInfo.calcexp[0]=0;
				break;
			}
			break;
			
		case 4100:
			// If the remaining experience plus the current experience reaches the next level's
			// need, mode 4210 is chosen. For example, 50 earned + 80 held − 100 needed = 30 ≥ 0
			// gives 4210. Below level 99 otherwise, or at level 99 and above, the mode is 4200.
			freeCursolMode =	4200;
			tmpR =	playerUnitCTRL.GetLevel();
			if( tmpR < 99 )																	//レベル99以上なら、レベルアップ演出をスキップする。
			{
				tmpbit = playerUnitCTRL.GetExp();
				tmpx = playerUnitCTRL.GetLevelUpExp( 1 );
				tmpflag =	battleSceneInfo.calcexp[1] + tmpbit - tmpx;
				if( tmpflag >= 0 )												//レベルアップ可能なら
				{
					freeCursolMode =	4210;
				}
			}
			tmpR =	battleSceneInfo.calcexp[2];								//賞金
			tmpbit =	battleSceneInfo.calcexp[3];							//クラス経験値
			windowManager.SetExpWindow( playerUnitCTRL, 0, battleSceneInfo.calcexp[0] , battleSceneInfo.calcexp[1], tmpR, tmpbit );
		break;
		
		case 4200:
		case 4210:
			// tmpR counts how many of eight buttons are pressed this frame. Any one of them
			// continues once the meter has stopped.
			tmpR	=	0;
			debugflag0 =	_sysCTRL.Get_Button( 0, 2 );			//振る
			debugflag1 =	_sysCTRL.Get_Button( 0, 1 );			//キャンセル
			if(	debugflag0 == 1 ){	tmpR ++; }
			if( debugflag1 == 1 ){	tmpR ++; }
			
			debugflag0 =	_sysCTRL.Get_Button( 0, 3 );			//トル
			debugflag1 =	_sysCTRL.Get_Button( 0, 0 );			//鉾
			if(	debugflag0 == 1 ){	tmpR ++; }
			if( debugflag1 == 1 ){	tmpR ++; }
			
			debugflag0 =	_sysCTRL.Get_Button( 0, 4 );			//レフト
			debugflag1 =	_sysCTRL.Get_Button( 0, 5 );			//ライト
			if(	debugflag0 == 1 ){	tmpR ++; }
			if( debugflag1 == 1 ){	tmpR ++; }
			
			debugflag0 =	_sysCTRL.Get_Button( 0, 6 );			//X
			debugflag1 =	_sysCTRL.Get_Button( 0, 7 );			//バー
			if(	debugflag0 == 1 ){	tmpR ++; }
			if( debugflag1 != 0 ){	tmpR ++; }
			
			// While CallExpWindowMeterAnime returns more than 0, the meter is still filling and
			// all input waits.
			tmpbit =	windowManager.CallExpWindowMeterAnime();
			if( tmpbit > 0 )
			{
				break;
			}
			// Mode 4210 plays the level-up jingle and effect once, as soon as the meter stops,
			// then turns into 4200 so they do not repeat.
			if( freeCursolMode == 4210 )
			{
				soundCTRL.Audio_PlaySE( StSound.SE_JINGLE_LEVELUP );
				windowManager.SetExpWindowEffect( 1 );
				freeCursolMode =	4200;
			}
			if( tmpR == 0 )
			{
				break;
			}
			
			// Continuing the 50 + 80 against 100 example: CalcLevel gets 20, the gap to the next
			// level, and class points are added. calcexp[1] then drops by 20 to 30. A later pass
			// that cannot level up adds the remaining 30 with AddExp, and calcexp[1] becomes
			// negative, so 4400 adds nothing more.
			tmpR =	playerUnitCTRL.GetLevel();
			tmpbit = tmpR;
			if( tmpR < 99 )
			{
				tmpi = playerUnitCTRL.GetExp();
				tmpx = playerUnitCTRL.GetLevelUpExp( 1 );
				tmpflag =	battleSceneInfo.calcexp[1] + tmpi - tmpx;
				if( tmpflag >= 0 )											//レベルアップ可能なら
				{
					tmpbit =	playerUnitCTRL.CalcLevel( 1, tmpx - tmpi );
					playerUnitCTRL.AddClassPoint( battleSceneInfo.calcexp[3] );
				}
				else
				{
					playerUnitCTRL.AddExp( battleSceneInfo.calcexp[1] );
				}
				battleSceneInfo.calcexp[1] -= tmpx - tmpi;
			}
			// If the level changed, the window shows the number of levels gained and a voice line
			// plays. Otherwise the confirm sound plays and the screen goes to 4400.
			if( tmpR != tmpbit )
			{
				windowManager.SetExpWindow( playerUnitCTRL, 1, tmpbit - tmpR, 0, battleSceneInfo.calcexp[2], battleSceneInfo.calcexp[3] );
				windowManager.SetExpWindowEffect( 2 );
				
				//台詞再生
				tmpbit = playerUnitCTRL.GetTalkID();
				
				if( tmpbit < 0 ){
					tmpbit = int.Parse( playerUnitCTRL.charactorData.animeFileName );
				}
				tmpflag = UnityEngine.Random.Range( 0, 2 );						/* ランダムで喜び台詞か困惑台詞をいう。 */
				
				soundCTRL.Audio_PlaySystemVoice( tmpbit, 100 + tmpflag, 0 );
				freeCursolMode = 4300;
			}
			else
			{
				soundCTRL.Audio_PlaySE( StSound.SE_CHECK_OK_S );
				freeCursolMode =	4400;
			}
			break;
			
		case 4300:
			// Any of the same eight buttons closes the level-up view. HP and MP are refilled to
			// their maximums.
			tmpflag = 0;
			debugflag0 =	_sysCTRL.Get_Button( 0, 2 );			//振る
			debugflag1 =	_sysCTRL.Get_Button( 0, 1 );			//キャンセル
			if(	debugflag0 == 1 ){	tmpflag ++; }
			if( debugflag1 == 1 ){	tmpflag ++; }
			
			debugflag0 =	_sysCTRL.Get_Button( 0, 3 );			//トル
			debugflag1 =	_sysCTRL.Get_Button( 0, 0 );			//鉾
			if(	debugflag0 == 1 ){	tmpflag ++; }
			if( debugflag1 == 1 ){	tmpflag ++; }
			
			debugflag0 =	_sysCTRL.Get_Button( 0, 4 );			//レフト
			debugflag1 =	_sysCTRL.Get_Button( 0, 5 );			//ライト
			if(	debugflag0 == 1 ){	tmpflag ++; }
			if( debugflag1 == 1 ){	tmpflag ++; }
			
			debugflag0 =	_sysCTRL.Get_Button( 0, 6 );			//X
			debugflag1 =	_sysCTRL.Get_Button( 0, 7 );			//バー
			if(	debugflag0 == 1 ){	tmpflag ++; }
			if( debugflag1 != 0 ){	tmpflag ++; }
			
			if( tmpflag == 0 )
			{
				break;
			}
			
			playerUnitCTRL.SetHP( playerUnitCTRL.GetHP_MAX(1) );
			playerUnitCTRL.SetMP( playerUnitCTRL.GetMP_MAX(1) );
			soundCTRL.Audio_StopVoice();
			windowManager.SetExpWindowEffect( 0 );
			
			// Experience still left over, as in the 30 of the example, goes back to 4100 for
			// another level check. Otherwise the screen goes to 4400.
			if( battleSceneInfo.calcexp[1] > 0 )	//n回目のレベルアップ画面へ戻る
			{
				freeCursolMode =	4100;
			}
			else	//経験値加算後カーソル戻し
			{
				freeCursolMode =	4400;
			}
			
			break;
			
		case 4400:						//経験値加算後カーソル戻し
			// Only a positive remainder is added here. A negative remainder means the last pass in
			// 4200 already added it with AddExp.
			if( battleSceneInfo.calcexp[1] > 0 )		//経験値を加算する
			{
				playerUnitCTRL.AddExp( battleSceneInfo.calcexp[1] );
			}
			
			windowManager.CloseExpWindow();
			waitFlame = 10;
			// After the experience window closes, mode 200 runs the unit-action-end event check,
			// which then leads to 4500.
			freeCursolMode =	200;	//彼の攻撃終了後処理を行う
			break;
			
			/////////////////
			//行動終了後処理/
			/////////////////
		case 4500:
			// Each side of the battle is checked with the same opposite index pair. A unit whose
			// state is 3 loses its range display, is removed from the unit list and gets map
			// effect 0 at its view position.
			tmpflag =	battleSceneInfo.attackOrder & 1;
			tmpflag2 =	( battleSceneInfo.attackOrder + 1 ) & 1;
			if( battleSceneInfo.attackUnit[tmpflag]	!= null ){
				tmpR = battleSceneInfo.attackUnit[tmpflag].GetState();
				//撃破されていたらルーフをＯＦＦにする
				if( tmpR == 3 )
				{
					tmpx= battleSceneInfo.attackUnit[tmpflag].GetMapViewX();
					tmpr= battleSceneInfo.attackUnit[tmpflag].GetMapViewY();
					DeleteUnitMoveRange( battleSceneInfo.attackUnit[tmpflag], 2 );
					unitManager.DeleteUnitDead( battleSceneInfo.attackUnit[tmpflag] );
					SetMapEffect( 0, tmpx, tmpr, 0 );
				}
				else
				if(	battleSceneInfo.attackUnit[tmpflag2]	!= null )
				{
					if( battleSceneInfo.attackUnit[tmpflag2].GetState() == 1 )
					{
						tmpbit	=	battleSceneInfo.attackUnit[tmpflag2].GetSkillEffect( 16 );
						// A survivor is hit by magic effect 41 (value 99) when the other unit has
						// bit 4 of skill effect 16, dealt nonzero damage, and the survivor's HP is
						// odd. For example, HP 37 triggers it and HP 36 does not.
						if( ( tmpbit & 4 ) != 0 && battleSceneInfo.totalDamage[tmpflag2] != 0 &&
							( battleSceneInfo.attackUnit[tmpflag].GetHP() & 1 ) == 1 ){
							Debug.Log( "[ 石化した ] " + battleSceneInfo.attackUnit[tmpflag].GetCharactorName() );
							SetMagicEffectUnit( battleSceneInfo.attackUnit[tmpflag],  41, 99 );
						}
					}
				}
				
			}
			
			if( battleSceneInfo.attackUnit[tmpflag2]	!= null )
			{
				tmpR = battleSceneInfo.attackUnit[tmpflag2].GetState();
				//撃破されていたらルーフをＯＦＦにする
				if( tmpR == 3 )
				{
					tmpx= battleSceneInfo.attackUnit[tmpflag2].GetMapViewX();
					tmpr= battleSceneInfo.attackUnit[tmpflag2].GetMapViewY();
					DeleteUnitMoveRange( battleSceneInfo.attackUnit[tmpflag2], 2 );
					unitManager.DeleteUnitDead( battleSceneInfo.attackUnit[tmpflag2] );
					SetMapEffect( 0, tmpx, tmpr, 0 );
				}
				else
				if(	battleSceneInfo.attackUnit[tmpflag]	!= null )
				{
					if( battleSceneInfo.attackUnit[tmpflag].GetState() == 1 )
					{
						tmpbit	=	battleSceneInfo.attackUnit[tmpflag].GetSkillEffect( 16 );
						if( ( tmpbit & 4 ) != 0 &&  battleSceneInfo.totalDamage[tmpflag] != 0 &&
							( battleSceneInfo.attackUnit[tmpflag2].GetHP() & 1 ) == 1 ){
							Debug.Log( "[ 石化した ] " + battleSceneInfo.attackUnit[tmpflag2].GetCharactorName() );
							SetMagicEffectUnit( battleSceneInfo.attackUnit[tmpflag2],  41, 99 );
						}
					}
				}
			}
		
			
			/* 移動範囲更新 */
			if( gameUnitArea == 1 )
			{
				// Move ranges drawn with gameUnitArea 1 are refreshed, because units may have died
				// or moved. Play then goes back to the turn-start check at 100.
				ChangeUnitMoveRange();
			}
			
			waitFlame = 10;
			freeCursolMode =	100;
			break;
			
			////////////////////////////
			//ユニットステータス動作中//
			////////////////////////////
		case 5000:
			// The unit's magic list is kept in intList, because mode 5100 turns the menu cursor
			// into an index into this list.
			intList = selectedUnitCTRL.GetMagicList();
			windowManager.SetMagicSelectMenu( selectedUnitCTRL, 0 );
			waitFlame = 10;
			freeCursolMode = 5100;
			break;
			
		case 5100:
			tmpflag = windowManager.CursolMove( 28, 28, 0 );
			if( tmpflag != 0 )
				break;
			
			debugflag0 =	_sysCTRL.Get_Button( 0, 2 );			//振る
			debugflag1 =	_sysCTRL.Get_Button( 0, 1 );			//キャンセル
			if( debugflag0 != 1 && debugflag1 != 1 ){
				break;
			}
			
			if( debugflag1 == 1 )
			{
				// Cancel resets the view offset and goes back to 2800, where the unit is restored
				// and the command window reopens.
				mapViewCTRL.SetXYpos( 1 ,0 ,0  );
				ClearInformation(3,StSound.SE_CANCEL_A);
				windowManager.CloseMagicSelectMenu();
				freeCursolMode = 2800;
				break;
			}
			
			tmpflag =	windowManager.GetCursolWork( 28 , 0 );
			tmpflag2 =	windowManager.GetCursolWork( 28 , 1 );
			// The spell index is row × 10 + column, so row 1, column 3 picks intList[13]. Only a
			// spell that CheckMagicUse accepts (returns 1) goes on to 5200. Any other result plays
			// the refusal sound.
			selectedMagicNumber =	intList[ tmpflag * 10 + tmpflag2 ];
			selectedMagic = unitManager.GetMagicData( selectedMagicNumber );
			if( CheckMagicUse( selectedUnitCTRL, selectedMagicNumber ) == 1 )
			{
				windowManager.SetCommandWindowActive( false );
				windowManager.CloseMagicSelectMenu();
				waitFlame = 10;
				freeCursolMode = 5200;
				soundCTRL.Audio_PlaySE( StSound.SE_CHECK_OK_M );
			}
			else
			{
				soundCTRL.Audio_PlaySE( StSound.SE_CHECK_NG );
			}
			
			break;
			
		case 5200:		//範囲表示（カーソル移動の範囲〔コマンド範囲( 0:外側 or 1:内側)〕）
			// The caster's cell is stored in moveCancelX/Y and the facing starts at 0. The cursor
			// limit is built from range_MAX + 1 around the caster into the command flag map and
			// drawn on tile layer 2.
			tmpx =	moveCancelX =	selectedUnitCTRL.GetMapPosX();
			tmpr =	moveCancelY =	selectedUnitCTRL.GetMapPosY();
			selectedMagicDirection =	0;
			tmpi = 0;
			tmpK = selectedMagic.range_MAX + 1;
			unitManager.MakeGridRangeToFlagMap( 0, 0, tmpi, tmpK, tmpx, tmpr, gameLogic.GetCmap(), 1, mapInfo, null );
			mapViewCTRL.SetTileFromFlagMap( 2, 4, mapInfo.mapSizeX, mapInfo.mapSizeY, gameLogic.GetCmap() );
			
			tmpi = 0;
			l = selectedMagic.effectRange;
			// The effect shape goes into the flag map. Type 0 is centred at effectRange − 1 on
			// both axes, type 1 at 0,0, and type 2 at the caster's cell with facing 0.
			switch( selectedMagic.range_Type )
			{
				case 0:		//外側
					unitManager.MakeGridRangeToFlagMap( 1, selectedMagic.range_Type, tmpi, l, l-1, l-1, gameLogic.GetFmap(), 1, mapInfo, null );
					break;
				case 1:		//内側
					unitManager.MakeGridRangeToFlagMap( 1, selectedMagic.range_Type, tmpi, l, 0, 0, gameLogic.GetFmap(), 1, mapInfo, null );
					break;
				case 2:		//独自拡張
					unitManager.MakeGridRangeToFlagMap( 0, selectedMagic.range_Type, tmpi, l, tmpx, tmpr, gameLogic.GetFmap(), 1, mapInfo, null );
					break;
				
			}
			
			// Spells with target 2 draw their effect area with tile 7, and all others use tile 5,
			// both on layer 3.
			if( selectedMagic.target == 2 )
			{
				mapViewCTRL.SetTileFromFlagMap( ( 3 ), 7, mapInfo.mapSizeX, mapInfo.mapSizeY, gameLogic.GetFmap() );
			}
			else
			{
				mapViewCTRL.SetTileFromFlagMap( ( 3 ), 5, mapInfo.mapSizeX, mapInfo.mapSizeY, gameLogic.GetFmap() );
			}
			
			tmpr=0;
			// For range types 0 and 1, the view is shifted by tmpr cells of 120 units, left in X
			// and down in Y, on top of the cursor offset. Type 0 uses effectRange − 1 cells, so
			// effectRange 3 gives −240 and +240. Type 1 always uses 9 cells.
			if( selectedMagic.range_Type == 0 || selectedMagic.range_Type == 1 )
			{
				if( selectedMagic.range_Type == 0 )
				{
					tmpr = selectedMagic.effectRange - 1;
				}
				else
				{
					tmpr = 9;
				}
				mapViewCTRL.SetXYpos( 4 , -(tmpr*120.0f) + mapViewCTRL.GetCursolScreenOffsetX(),  tmpr*120.0f + mapViewCTRL.GetCursolScreenOffsetY() );
			}
			freeCursolMode = 5300;
			break;
			
		case 5300:
		case 5320:
			// The same view shift is applied again on every frame, so the effect area keeps
			// following the cursor as it moves.
			tmpr=0;
			if( selectedMagic.range_Type == 0 || selectedMagic.range_Type == 1 )
			{
				if( selectedMagic.range_Type == 0 )
				{
					tmpr = selectedMagic.effectRange - 1;
				}
				else
				{
					tmpr = 9;
				}
				mapViewCTRL.SetXYpos( 4 , -(tmpr*120.0f) + mapViewCTRL.GetCursolScreenOffsetX(),  tmpr*120.0f + mapViewCTRL.GetCursolScreenOffsetY() );
			}
			
			if( mapViewCTRL.GetCursolMode() == 0 )
			{
				debugflag0 =	_sysCTRL.Get_Button( 0, 4 );			//レフト
				debugflag1 =	_sysCTRL.Get_Button( 0, 5 );			//ライト
				// Left and right do nothing here, and no other input is read on a frame when
				// either is pressed.
				if( debugflag0 == 1 || debugflag1 == 1 )
				{
				}
				else
				{
					
					/* 十字キー最優先、押されたら移動する */
					debugflag0 = _sysCTRL.Get_DigitalStick( 0 );		//デジタルスティック
					debugflag1 = _sysCTRL.Get_Button( 0, 7 );			//バー
					tmpRange=tmpRangeY=0;
					if( ( debugflag0 & 1 ) != 0 )	{	tmpRangeY = -1;	}		//上
					if( ( debugflag0 & 2 ) != 0 )	{	tmpRangeY = 1;	}		//下
					if( ( debugflag0 & 4 ) != 0 )	{	tmpRange = -1;	}		//左
					if( ( debugflag0 & 8 ) != 0 )	{	tmpRange = 1;	}		//右
					
					if( tmpRange != 0 || tmpRangeY != 0 )
					{
						l = 8;
						if( debugflag1 != 0 ){
							l = 2;
						}
						mapViewCTRL.Set_CursolMove( tmpRange, tmpRangeY, l, 1 );
						freeCursolWindow = 0;
						windowManager.CloseUnitInfo();
						
						tmpx = mapViewCTRL.GetCursolPosX();
						tmpr = mapViewCTRL.GetCursolPosY();
						
						//独自拡張はカーソル移動と同時に向き操作ができる。
						if( selectedMagic.range_Type == 2 )
						{
							// For range type 2, the facing follows the cursor relative to the
							// caster. A horizontal move picks the horizontal axis, and a vertical
							// move the vertical one. Being on the caster's row forces horizontal,
							// and being on the caster's column then forces vertical. For example,
							// with the caster at (5,5), moving from (6,6) to (7,6) faces right
							// (1). Below the caster gives 2, left gives 3, and above gives 0.
							if( tmpx != moveCancelX || tmpr != moveCancelY )
							{
								l = -1;
								i = -1;
								l2 = selectedUnitCTRL.GetMapPosX();
								l3 = selectedUnitCTRL.GetMapPosY();
								
								if( tmpx != moveCancelX )
								{
									i = 0;
								}
								if( tmpr != moveCancelY )
								{
									i = 1;
								}
								
								if( tmpr == l3 )
								{
									i = 0;
								}
								
								if( tmpx == l2 )
								{
									i = 1;
								}
								
								
								if( i == 0 )
								{
									if( tmpx > l2 )	{	l = 1;	}
									else			{	l = 3;	}
								}
								else
								{
									if( tmpr > l3 )	{	l = 2;	}
									else			{	l = 0;	}
								}
								
								moveCancelX = tmpx;
								moveCancelY = tmpr;
								
								// The effect area is rebuilt and redrawn only when the facing
								// actually changes, not on every cursor step.
								if( selectedMagicDirection != l )
								{
									tmpx = selectedMagicDirection = l;
									tmpr = selectedMagic.effectRange;
									unitManager.MakeGridRangeToFlagMap( 0, selectedMagic.range_Type, tmpx, tmpr, l2, l3, gameLogic.GetFmap(), 1, mapInfo, null );
									if( selectedMagic.target == 2 )
									{
										mapViewCTRL.SetTileFromFlagMap( ( 3 ), 7, mapInfo.mapSizeX, mapInfo.mapSizeY, gameLogic.GetFmap() );
									}
									else
									{
										mapViewCTRL.SetTileFromFlagMap( ( 3 ), 5, mapInfo.mapSizeX, mapInfo.mapSizeY, gameLogic.GetFmap() );
									}
								}
							}
						}
					}
					else
					{
						debugflag0 =	_sysCTRL.Get_Button( 0, 1 );			//キャンセル
						if( debugflag0 == 1 )
						{
							// In mode 5320, cancel first restores all hidden targets to state 1,
							// makes them visible and returns them to the idle animation. Then the
							// layers are cleared and the spell menu reopens at 5000.
							if( freeCursolMode == 5320 )
							{
								l8 = magicSceneInfo.targetUnit.Count;
								for( i=0; i<l8; i++ )
								{
									if( magicSceneInfo.targetUnit[ i ] == null )
									{
										continue;
									}
									magicSceneInfo.targetUnit[ i ].SetState( 1 );
									magicSceneInfo.targetUnit[ i ].SetVisibility( 1 );
									magicSceneInfo.targetUnit[ i ].PlayUnitAnime( 1, 0 );								//待機
								}
							}
							mapViewCTRL.SetXYpos( 4 , 0 , 0 );
							ClearInformation(1,StSound.SE_CANCEL_A);
							infomationUnitBack = null;
							mapViewCTRL.ClearTileMap( ( 2 ) );
							mapViewCTRL.ClearTileMap( ( 3 ) );
							unitManager.MakeUnitMap( mapInfo, 0 );
							freeCursolMode =	5000;
							break;
						}
						
						tmpx = gameSystemWork.mapCursol_X = mapViewCTRL.GetCursolPosX();
						tmpr = gameSystemWork.mapCursol_Y = mapViewCTRL.GetCursolPosY();
						// The unit under the cursor is read here and passed to CheckMagicUseMapPos
						// as the target of the cast.
						tmpi = mapInfo.unitLocation[tmpr,tmpx];			//対象を取得しておいて、後に当たり判定に使う。
						
						debugflag1 =	_sysCTRL.Get_Button( 0, 2 );			//振る
						if( debugflag1 != 1 )
						{
							if( tmpi >= 0 && freeCursolWindow == 0 )
							{
								freeCursolWindow = 1;
								windowManager.SetUnitInfoMenu_FieldInfo( unitManager.GetUnitCTRL(tmpi) );
							}
						}
						else
						{
							if( freeCursolMode == 5320 )
							{
								// In mode 5320, a result of 0 from the placement check puts each
								// stored target on the cursor cell. Each cell is first adjusted by
								// UnitPut_AttributeCheck for that unit's move type, after the unit
								// map is rebuilt. The unit is then set to state 1 and gets map
								// effect 12. tmpbit is then set to 1 so the cast goes on.
								tmpbit =	CheckMagicUseMapPos( selectedUnitCTRL, selectedMagic, selectedMagicNumber, tmpi, tmpx, tmpr, selectedMagicDirection, 1 );
								if( tmpbit == 0 )
								{
									
									magicSceneInfo.mapPosX = gameSystemWork.mapCursol_X;
									magicSceneInfo.mapPosY = gameSystemWork.mapCursol_Y;
									
									l8 = magicSceneInfo.targetUnit.Count;
									for( i=0; i<l8; i++ )
									{
										if( magicSceneInfo.targetUnit[ i ] == null )
										{
											continue;
										}
										tmpx = magicSceneInfo.mapPosX;
										tmpr = magicSceneInfo.mapPosY;
										unitManager.MakeUnitMap( mapInfo, 0 );
										gameLogic.UnitPut_AttributeCheck( ref tmpx, ref tmpr, magicSceneInfo.targetUnit[ i ].GetMoveType(), mapInfo, 0 );
										magicSceneInfo.targetUnit[ i ].SetMapPosX( tmpx );
										magicSceneInfo.targetUnit[ i ].SetMapPosY( tmpr );
										magicSceneInfo.targetUnit[ i ].SetState( 1 );
										tmpx = magicSceneInfo.targetUnit[ i ].GetMapViewX();
										tmpr = magicSceneInfo.targetUnit[ i ].GetMapViewY();
										SetMapEffect( 12, tmpx, tmpr, 0 );
									}
									tmpbit = 1;
								}
							}
							else
							{
								// A normal cast needs a result of 1 or more. It builds the magic
								// scene from the cast cell and facing and resets battleSceneMode
								// so PlayMagicAnime starts from the beginning.
								tmpbit =	CheckMagicUseMapPos( selectedUnitCTRL, selectedMagic, selectedMagicNumber, tmpi, tmpx, tmpr, selectedMagicDirection, 0 );
								if( tmpbit >= 1 )
								{
									magicSceneInfo = battleSceneManager.MakeMagicSceneInfo(
										selectedUnitCTRL,
										selectedMagic,
										unitList,
										mapInfo,
										selectedMagicNumber,
										tmpx,
										tmpr,
										selectedMagicDirection,
										mapViewCTRL.GetMapScrollXPos(),
										mapViewCTRL.GetMapScrollYPos()
									);
									battleSceneMode  = 0;
									SetMagicEffectToUnit( magicSceneInfo, 2 );
								}
							}
							if( tmpbit >= 1 )
							{
								windowManager.CloseUnitInfo();
								soundCTRL.Audio_PlaySE( StSound.SE_CHECK_OK_S );
								
								// A category 7 spell cast from 5300 goes to 5310, which runs the
								// first animation and then asks for a destination. A category 7
								// cast from 5320 goes through 5330 before the final animation. All
								// other spells go straight to 5400.
								if( selectedMagic.category == 7 && freeCursolMode == 5300	/* 自分を対象にした持続魔法タイプは、ここで一時待機できるようにする。 */
								)
								{
									freeCursolMode = 5310;
								}
								else
								{
									mapViewCTRL.SetXYpos( 4 , 0 , 0 );
									//ウィンドウ削除
									mapViewCTRL.ClearTileMap( 0 );
									mapViewCTRL.ClearTileMap( 1 );
									mapViewCTRL.ClearTileMap( 2 );
									mapViewCTRL.ClearTileMap( 3 );
									ClearInformation(32,-1);
									if( selectedMagic.category == 7 && freeCursolMode == 5320	/* ターゲット型の持続魔法 */
									){
										waitFlame = 10;
										freeCursolMode = 5330;
									}else{
										freeCursolMode = 5400;
									}
								}
							}
						}
					}
				}
			}
			break;
		
		case 5310:	/* 持続魔法自分用停止安定 */
			// Once this first animation ends, each target is hidden and set to state 5, so it is
			// left out when the unit map is rebuilt. The destination area is then built from
			// ExtendedData + 1 around the caster.
			battleSceneMode =	PlayMagicAnime(
				battleSceneMode,
				magicSceneInfo
			);
			
			if( battleSceneMode >= 0 )		//戦闘中
			{
				break;
			}
			l8 = magicSceneInfo.targetUnit.Count;
			for( i=0; i<l8; i++ )
			{
				if( magicSceneInfo.targetUnit[ i ] == null )
				{
					continue;
				}
				magicSceneInfo.targetUnit[ i ].SetVisibility( 0 );
				magicSceneInfo.targetUnit[ i ].SetState( 5 );					//ユニットマップから除外する
			}
			
			//新しくユニットマップを作る
			unitManager.MakeUnitMap( mapInfo, 0 );
			
			tmpx = selectedUnitCTRL.GetMapPosX();
			tmpr = selectedUnitCTRL.GetMapPosY();
			tmpi = 0;
			l = 	selectedMagic.ExtendedData + 1 ;
			unitManager.MakeGridRangeToFlagMap( 0, 0, tmpi, l, tmpx, tmpr, gameLogic.GetCmap(), 1, mapInfo, null );
			mapViewCTRL.SetTileFromFlagMap( 2, 4, mapInfo.mapSizeX, mapInfo.mapSizeY, gameLogic.GetCmap() );
			
			freeCursolMode = 5320;
			break;
			
		case 5330:		//Targetタイプ持続魔法対象に安定させるためのムーブ
			// The targets placed in 5320 are shown again in their idle animation before the final
			// magic animation at 5400.
			l8 = magicSceneInfo.targetUnit.Count;
			for( i=0; i<l8; i++ )
			{
				if( magicSceneInfo.targetUnit[ i ] == null )
				{
					continue;
				}
				magicSceneInfo.targetUnit[ i ].SetVisibility( 1 );
				magicSceneInfo.targetUnit[ i ].PlayUnitAnime( 1, 0 );								//待機
			}
			freeCursolMode = 5400;
			break;
			
		case 5400:
			battleSceneMode =	PlayMagicAnime(
				battleSceneMode,
				magicSceneInfo
			);
			
			if( battleSceneMode >= 0 )		//戦闘中
			{
				break;
			}
			
			// The MP cost is halved when bit 128 of skill effect 16 is set, with a minimum of 1.
			// For example, a cost of 5 becomes 2, and a cost of 1 halves to 0 and is then raised
			// back to 1.
			selectedUnitCTRL.SetMoveState( 3 );
			tmpflag =	magicSceneInfo.magicdata.MP;
			if(	( selectedUnitCTRL.GetSkillEffect( 16 ) & 128 ) != 0 )
			{
				tmpflag /= 2;
				if( tmpflag <= 0 )
				{
					tmpflag = 1;
				}
			}
			selectedUnitCTRL.AddMP( -tmpflag );
			// SetMagicEffectToUnit is called with four modes in this file. Mode 0 returns the
			// experience, mode 1 the prize money, mode 2 runs at cast time and mode 3 runs at the
			// end in 5900.
			magicSceneInfo.calcexp[0] =	SetMagicEffectToUnit( magicSceneInfo, 0 );
			magicSceneInfo.calcexp[1] = magicSceneInfo.calcexp[0];
			
			playerUnitCTRL = selectedUnitCTRL;
			tmpR = -1;
			//経験値を取得
			if( playerUnitCTRL.GetPlayerType() == 0 )
			{
				// As in battle, a caster with a nonzero category passes kills, prize money and
				// experience to its parent unit. The kill count comes from GetMagicDeadCount.
				tmpR =	playerUnitCTRL.GetUnitCategory();
				if( tmpR != 0 )
				{
					playerUnitCTRL = unitManager.GetUnitCTRL( playerUnitCTRL.GetUnitParent() );			//傭兵なら、本体
				}
				
				tmpx = GetMagicDeadCount( magicSceneInfo, 0, -1 );
				tmpr = SetMagicEffectToUnit( magicSceneInfo, 1 );
				
				playerUnitCTRL.AddKillCount( tmpx );
				playerUnitCTRL.AddStageMoney( tmpr );					//賞金追加
				StWork.AddMoney( tmpr );								//所持金追加
				magicSceneInfo.calcexp[2] =	tmpr;
				magicSceneInfo.calcexp[3] =	5;
			}
			
			// Without experience, the screen skips to 5800 with both experience fields zeroed.
			// Mode 5800 adds nothing; unlike 4400, it does not add any remaining experience.
			if( magicSceneInfo.calcexp[0] > 0 )							//経験値取得、計算、表示へ
			{
				freeCursolMode =	5500;
			}
			else														//魔法発動終了にとぶ
			{
				freeCursolMode =	5800;
				magicSceneInfo.calcexp[1]=magicSceneInfo.calcexp[0]=0;
			}
			break;
			
		case 5500:
			// Modes 5500 to 5700 match the battle experience modes 4100 to 4300 step for step, but
			// they read magicSceneInfo.calcexp instead of battleSceneInfo.
			freeCursolMode =	5600;
			tmpR =	playerUnitCTRL.GetLevel();
			if( tmpR < 99 )																	//レベル99以上なら、レベルアップ演出をスキップする。
			{
				tmpbit = playerUnitCTRL.GetExp();
				tmpx = playerUnitCTRL.GetLevelUpExp( 1 );
				tmpflag =	magicSceneInfo.calcexp[1] + tmpbit - tmpx;
				if( tmpflag >= 0 )												//レベルアップ可能なら
				{
					freeCursolMode =	5610;
				}
			}
			tmpR =	magicSceneInfo.calcexp[2];								//賞金
			tmpbit =	magicSceneInfo.calcexp[3];							//クラス経験値
			windowManager.SetExpWindow( playerUnitCTRL, 0, magicSceneInfo.calcexp[0] , magicSceneInfo.calcexp[1], tmpR, tmpbit );
		break;
		
		case 5600:
		case 5610:
			// The same eight-button count and meter wait as mode 4200 apply here. Mode 5610 plays
			// the level-up jingle once and becomes 5600.
			tmpR	=	0;
			debugflag0 =	_sysCTRL.Get_Button( 0, 2 );			//振る
			debugflag1 =	_sysCTRL.Get_Button( 0, 1 );			//キャンセル
			if(	debugflag0 == 1 ){	tmpR ++; }
			if( debugflag1 == 1 ){	tmpR ++; }
			
			debugflag0 =	_sysCTRL.Get_Button( 0, 3 );			//トル
			debugflag1 =	_sysCTRL.Get_Button( 0, 0 );			//鉾
			if(	debugflag0 == 1 ){	tmpR ++; }
			if( debugflag1 == 1 ){	tmpR ++; }
			
			debugflag0 =	_sysCTRL.Get_Button( 0, 4 );			//レフト
			debugflag1 =	_sysCTRL.Get_Button( 0, 5 );			//ライト
			if(	debugflag0 == 1 ){	tmpR ++; }
			if( debugflag1 == 1 ){	tmpR ++; }
			
			debugflag0 =	_sysCTRL.Get_Button( 0, 6 );			//X
			debugflag1 =	_sysCTRL.Get_Button( 0, 7 );			//バー
			if(	debugflag0 == 1 ){	tmpR ++; }
			if( debugflag1 != 0 ){	tmpR ++; }
			
			tmpbit =	windowManager.CallExpWindowMeterAnime();
			if( tmpbit > 0 )
			{
				break;
			}
			if( freeCursolMode == 5610 )
			{
				soundCTRL.Audio_PlaySE( StSound.SE_JINGLE_LEVELUP );
				windowManager.SetExpWindowEffect( 1 );
				freeCursolMode =	5600;
			}
			if( tmpR == 0 )
			{
				break;
			}
			
			tmpR =	playerUnitCTRL.GetLevel();
			tmpbit = tmpR;
			if( tmpR < 99 )
			{
				tmpi = playerUnitCTRL.GetExp();
				tmpx = playerUnitCTRL.GetLevelUpExp( 1 );
				tmpflag =	magicSceneInfo.calcexp[1] + tmpi - tmpx;
				if( tmpflag >= 0 )											//レベルアップ可能なら
				{
					tmpbit =	playerUnitCTRL.CalcLevel( 1, tmpx - tmpi );
					playerUnitCTRL.AddClassPoint( magicSceneInfo.calcexp[3] );
				}
				else
				{
					playerUnitCTRL.AddExp( magicSceneInfo.calcexp[1] );
				}
				magicSceneInfo.calcexp[1] -= tmpx - tmpi;
			}
			if( tmpR != tmpbit )
			{
				windowManager.SetExpWindow( playerUnitCTRL, 1, tmpbit - tmpR, 0, magicSceneInfo.calcexp[2], magicSceneInfo.calcexp[3] );
				windowManager.SetExpWindowEffect( 2 );
				
				//台詞再生
				tmpbit = playerUnitCTRL.GetTalkID();
				
				if( tmpbit < 0 ){
					tmpbit = int.Parse( playerUnitCTRL.charactorData.animeFileName );
				}
				tmpflag = UnityEngine.Random.Range( 0, 2 );						/* ランダムで喜び台詞か困惑台詞をいう。 */
				
				soundCTRL.Audio_PlaySystemVoice( tmpbit, 100 + tmpflag, 0 );
				freeCursolMode = 5700;
			}
			else
			{
				soundCTRL.Audio_PlaySE( StSound.SE_CHECK_OK_S );
				freeCursolMode =	5800;
			}
			break;
			
		case 5700:
			// Any of the eight buttons closes the level-up view and refills HP and MP. Any
			// experience still left goes back to 5500.
			tmpflag = 0;
			debugflag0 =	_sysCTRL.Get_Button( 0, 2 );			//振る
			debugflag1 =	_sysCTRL.Get_Button( 0, 1 );			//キャンセル
			if(	debugflag0 == 1 ){	tmpflag ++; }
			if( debugflag1 == 1 ){	tmpflag ++; }
			
			debugflag0 =	_sysCTRL.Get_Button( 0, 3 );			//トル
			debugflag1 =	_sysCTRL.Get_Button( 0, 0 );			//鉾
			if(	debugflag0 == 1 ){	tmpflag ++; }
			if( debugflag1 == 1 ){	tmpflag ++; }
			
			debugflag0 =	_sysCTRL.Get_Button( 0, 4 );			//レフト
			debugflag1 =	_sysCTRL.Get_Button( 0, 5 );			//ライト
			if(	debugflag0 == 1 ){	tmpflag ++; }
			if( debugflag1 == 1 ){	tmpflag ++; }
			
			debugflag0 =	_sysCTRL.Get_Button( 0, 6 );			//X
			debugflag1 =	_sysCTRL.Get_Button( 0, 7 );			//バー
			if(	debugflag0 == 1 ){	tmpflag ++; }
			if( debugflag1 != 0 ){	tmpflag ++; }
			
			if( tmpflag == 0 )
			{
				break;
			}
			
			playerUnitCTRL.SetHP( playerUnitCTRL.GetHP_MAX(1) );
			playerUnitCTRL.SetMP( playerUnitCTRL.GetMP_MAX(1) );
			soundCTRL.Audio_StopVoice();
			windowManager.SetExpWindowEffect( 0 );
			
			if( magicSceneInfo.calcexp[1] > 0 )	//n回目のレベルアップ画面へ戻る
			{
				freeCursolMode =	5500;
			}
			else	//経験値加算後終了処理に飛ぶ
			{
				freeCursolMode =	5800;
			}
			
			break;
			
		case 5800:						//経験値加算後魔法発動終了
			windowManager.CloseExpWindow();
			waitFlame = 10;
			// Mode 500 runs the standby event check, and its next mode is 5900.
			freeCursolMode =	500;	//彼の魔法発動終了後処理を行う
			break;
			
			/////////////////
			//魔法発動後処理/
			/////////////////
		case 5900:
			// Category 0 spells remove every target whose state is 3, as in the battle cleanup.
			// Category 9 makes the first target visible and marks it as having acted (move state
			// 3). Other categories change no units here before the final effect call.
			l8 = magicSceneInfo.targetUnit.Count;
			switch( magicSceneInfo.magicdata.category  )
			{
			case 0:	//直接攻撃魔法系
				for( i=0; i<l8; i++ )
				{
					if( magicSceneInfo.targetUnit[ i ] == null )
					{
						continue;
					}
					
					tmpR = magicSceneInfo.targetUnit[ i ].GetState();
					//撃破されていたらルーフをＯＦＦにする
					if( tmpR == 3 )
					{
						tmpx= magicSceneInfo.targetUnit[i].GetMapViewX();
						tmpr= magicSceneInfo.targetUnit[i].GetMapViewY();
						DeleteUnitMoveRange( magicSceneInfo.targetUnit[i], 2 );
						unitManager.DeleteUnitDead( magicSceneInfo.targetUnit[i] );
						SetMapEffect( 0, tmpx, tmpr, 0 );
					}
				}
				break;
				
			case 9:	//ワープ
				magicSceneInfo.targetUnit[0].SetVisibility( 1 );
				magicSceneInfo.targetUnit[0].SetMoveState( 3 );
				break;
			}
			/* 移動範囲更新 */
			if( gameUnitArea == 1 )
			{
				ChangeUnitMoveRange();
			}
			SetMagicEffectToUnit( magicSceneInfo, 3 );
			waitFlame = 10;
			freeCursolMode =	100;
			break;
			
		case 6000:			//再戦開始
			/* いらね */
			break;
			
			////////////////////////////
			//指揮官ステータス動作中////
			////////////////////////////
		case 7000:
			// In the commander view, cancel goes back to the command window. Button 2 opens the
			// spell list in view mode 2.
			debugflag0 =	_sysCTRL.Get_Button( 0, 2 );			//振る
			debugflag1 =	_sysCTRL.Get_Button( 0, 1 );			//キャンセル
			if( debugflag1 == 1 )
			{
				windowManager.CloseCommanderInfo();
				soundCTRL.Audio_PlaySE( StSound.SE_CANCEL_A );
				freeCursolMode = 2800;
			}else
			if(	debugflag0 == 1 )
			{
				windowManager.CloseCommanderMenu();
				windowManager.CloseCommanderInfo();
				windowManager.SetMagicSelectMenu( selectedUnitCTRL, 2 );
				soundCTRL.Audio_PlaySE( StSound.SE_CHECK_OK_S );
				freeCursolMode = 7100;
			}
			else
			{
				break;
			}
			break;
			
		case 7100:
			tmpflag = windowManager.CursolMove( 28, 28, 0 );
			if( tmpflag != 0 )
				break;
			
			debugflag0 =	_sysCTRL.Get_Button( 0, 2 );			//振る
			debugflag1 =	_sysCTRL.Get_Button( 0, 1 );			//キャンセル
			// The spell list opened from the commander view is for viewing only. Either button
			// closes it and goes back to 2800.
			if( debugflag0 == 1 || debugflag1 == 1  )
			{
				windowManager.CloseMagicSelectMenu();
				soundCTRL.Audio_PlaySE( StSound.SE_CANCEL_A );
				freeCursolMode = 2800;
			}
			else
			{
				break;
			}
			break;
			
			
		case 8000:
			tmpflag = windowManager.CursolMove( 0, 0, 0 );
			if( tmpflag != 0 )
				break;
			
			debugflag0 =	_sysCTRL.Get_Button( 0, 2 );			//振る
			debugflag1 =	_sysCTRL.Get_Button( 0, 1 );			//キャンセル
			// In the mercenary order menu, confirm stores the chosen item as the unit's command
			// type. Cancel keeps the old one. Both close the menu and return to 2800.
			if( debugflag0 != 1 && debugflag1 != 1 ){
				break;
			}
			
			if( debugflag1 == 1 )
			{
				soundCTRL.Audio_PlaySE( StSound.SE_CANCEL_A );
			}
			else
			{
				tmpflag = windowManager.GetCursolWork( 0, 1 );
				selectedUnitCTRL.SetCommandType( tmpflag );
				soundCTRL.Audio_PlaySE( StSound.SE_CHECK_OK_S );
			}
			windowManager.CloseMercenaryCommandMenu();
			freeCursolMode = 2800;
			break;
			
			////////////////
			//汎用モード////
			////////////////
		case 9000:			//汎用モード
			// Modes 6000 and 9000 do nothing in this method, so the mode stays the same until
			// something else changes it.
			break;
			
			
			
			////////////////
			////マップモード
			////////////////
		case 10000:	//マップメニュー表示中
			tmpflag = windowManager.CursolMove( 3, 3, 0 );
			if( tmpflag != 0 )
				break;
			
			// With bootOption 99, left adds 1 and button 0 subtracts 2 from debugCommandBuffer. In
			// that mode, menu items other than 0 are accepted only when the buffer is exactly 20.
			if( StDebug.bootOption == 99 ){
				debugflag0 =	_sysCTRL.Get_Button( 0, 4 );			//レフト
				debugflag1 =	_sysCTRL.Get_Button( 0, 0 );			//鉾
				if( debugflag0 == 1 ){	debugCommandBuffer ++;		}
				if( debugflag1 == 1 ){	debugCommandBuffer -= 2;	}
			}
			
			debugflag0 =	_sysCTRL.Get_Button( 0, 3 );			//トル
			if( debugflag0 == 1 ){
				waitFlame = 10;
				// Button 3 in the map menu moves the menu cursor straight to a fixed entry and
				// makes the cursor sound.
				windowManager.SetCursolSelect( 4 , 3 );
				soundCTRL.Audio_PlaySE( StSound.SE_CURSOL_L );
			}
			else
			{
				debugflag0 =	_sysCTRL.Get_Button( 0, 2 );			//振る
				debugflag1 =	_sysCTRL.Get_Button( 0, 1 );			//キャンセル
				if( debugflag0 != 1 && debugflag1 != 1 ){
					break;
				}
				
				if( debugflag1 == 1 )
				{
					ClearInformation( 16, StSound.SE_CANCEL_A );
					windowManager.CloseOverallCommand();
					freeCursolMode = 1000;
				}
				else
				{
					tmpflag = windowManager.GetCursolWork( 3, 1 );
					if( StDebug.bootOption == 99 && debugCommandBuffer != 20 ){
						waitFlame = 8;
						if( tmpflag != 0 ){
							break;
						}
					}
					// With bootOption 100, item 2 only shows a message and goes to 10010, where
					// either button returns to the menu.
					if( tmpflag == 2 && StDebug.bootOption == 100 ){
						windowManager.SetScenarioMessageWindow( 26, 171, null, 0, 0, 0 );
						soundCTRL.Audio_PlaySE( StSound.SE_CHECK_NG );
						freeCursolMode = 10010;
						waitFlame = 8;
					}else{
						switch( tmpflag )
						{
							case 0:	//ユニット一覧
								// The unit list is refreshed and sorted before the list menu
								// opens, and sortOrder starts at 4.
								unitList = unitManager.GetUnitListByState( 1 );						//最新情報で更新
								unitList = unitManager.SortUnitList( unitList, 0, 0 );								//ユニットリスト作成 現在の配置ユニットリスト、ソート条件
								sortOrder = 4;
								windowManager.CloseOverallCommand();
								windowManager.SetUnitListMenu( MakeUnitSearchList( sortOrder ), sortOrder );
								freeCursolMode = 10100;
								break;
								
							case 1:	//戦局
								gameMapModePhase = 2000;
								transitionCTRL.SetTransitionAnime( 0, 2 );
								freeCursolMode = 10200;
								break;
							
							//ウインドウ切り替え
							case 2:	//状況ともどる
								windowManager.SetMiniMessageSelect2( 1, 163 );
								freeCursolMode = 10300;
								break;
							
							case 3:	//設定
								gameMapModePhase = 2000;
								transitionCTRL.SetTransitionAnime( 0, 2 );
								freeCursolMode = 10400;
								break;
							
							case 4:	//ムービー
								windowManager.CloseOverallCommand();
								freeCursolMode = 10600;
								break;
							
						}
						soundCTRL.Audio_PlaySE( StSound.SE_CHECK_OK_M );
						break;
					}
				}
			}
			break;
			
		case 10010:	//デバッグ：危険なコマンドメッセージ処理
			debugflag0 =	_sysCTRL.Get_Button( 0, 2 );			//振る
			debugflag1 =	_sysCTRL.Get_Button( 0, 1 );			//トル
			if( debugflag0 != 1 && debugflag1 != 1 ){
				break;
			}
			soundCTRL.Audio_PlaySE( StSound.SE_CANCEL_A );
			windowManager.CloseSystemMessageWindow();
			waitFlame = 8;
			freeCursolMode = 10000;
			break;
			
		case 10100:
			// The list entry is page × 5 + row slot, so slot 0 = 2 with slot 1 = 3 picks entry 13.
			// The map cursor follows the entry whenever the list cursor moves.
			tmpflag = windowManager.CursolMove( 4, 4, 0 );
			if( tmpflag != 0 )
			{
				tmpflag = windowManager.GetCursolWork( 4, 0 );
				tmpbit = windowManager.GetCursolWork( 4, 1 );
				tmpbit = tmpflag * 5 + tmpbit;
				ch = MakeUnitSearchList( sortOrder )[ tmpbit ];
				tmpx = ch.GetMapPosX();
				tmpr = ch.GetMapPosY();
				mapViewCTRL.ResetCursol( tmpx, tmpr );
			}
			else
			{
				debugflag0 = _sysCTRL.Get_Button( 0,  4 );					//レフト
				debugflag1 = _sysCTRL.Get_Button( 0,  5 );					//ライト
				if( debugflag0 == 1 || debugflag1 == 1 ){					//ソートを逆順にして、リストを再構成する。
					if( debugflag0 == 1 ){	sortOrder --;	}
					else					sortOrder ++;
					
					// Sorting wraps around the range 0 to 5: left from 0 goes to 5, and right from
					// 5 goes to 0. The list is rebuilt and the map cursor moves to the entry now
					// under the list cursor.
					if( sortOrder <= -1 )	{	sortOrder = 5;	}				//戻して0になったら５にループ（6がループすれば止まる。)
					if( sortOrder >= 6 )	{	sortOrder = 0;	}				//進めて5を越えたら0にループ
					windowManager.SetUnitListMenu( MakeUnitSearchList( sortOrder ), sortOrder );
					
					tmpflag = windowManager.GetCursolWork( 4, 0 );
					tmpbit = windowManager.GetCursolWork( 4, 1 );
					tmpbit = tmpflag * 5 + tmpbit;
					ch = MakeUnitSearchList( sortOrder )[ tmpbit ];
					tmpx = ch.GetMapPosX();
					tmpr = ch.GetMapPosY();
					mapViewCTRL.ResetCursol( tmpx, tmpr );
					waitFlame = 8;
				}
				else
				{
					debugflag0 =	_sysCTRL.Get_Button( 0, 0 );			//鉾
					if( debugflag0 == 1 ){
						windowManager.SetActiveUnitListMenu( false, sortOrder );
						tmpflag = windowManager.GetCursolWork( 4, 0 );
						tmpbit = windowManager.GetCursolWork( 4, 1 );
						tmpbit = tmpflag * 5 + tmpbit;
						// Button 0 opens the commander view on the highlighted unit and makes that
						// unit selectedUnitCTRL, so mode 10150 can open its spell list.
						windowManager.SetCommanderInfo( MakeUnitSearchList( sortOrder ), tmpbit , 0, null );
						selectedUnitCTRL = MakeUnitSearchList( sortOrder )[ tmpbit ];
						soundCTRL.Audio_PlaySE( StSound.SE_CHECK_OK_M );
						freeCursolMode = 10150;
					}
					else
					{
						debugflag0 =	_sysCTRL.Get_Button( 0, 2 );			//振る
						debugflag1 =	_sysCTRL.Get_Button( 0, 1 );			//キャンセル
						if( debugflag0 != 1 && debugflag1 != 1 ){
							break;
						}
						
						if( debugflag1 == 1 )
						{
							windowManager.CloseUnitListMenu();
							windowManager.SetOverallCommand( 0 );
							soundCTRL.Audio_PlaySE( StSound.SE_CANCEL_A );
							freeCursolMode = 10000;
						}
						else
						{
							tmpflag = windowManager.GetCursolWork( 4, 0 );
							tmpbit = windowManager.GetCursolWork( 4, 1 );
							tmpbit = tmpflag * 5 + tmpbit;
							// Confirm closes the list and returns to free cursor mode 1000 with
							// the map cursor placed on the chosen unit.
							ch = MakeUnitSearchList( sortOrder )[ tmpbit ];
							tmpx = ch.GetMapPosX();
							tmpr = ch.GetMapPosY();
							mapViewCTRL.ResetCursol( tmpx, tmpr );
							windowManager.CloseUnitListMenu();
							ClearInformation( 16, StSound.SE_CHECK_OK_M );
							freeCursolMode = 1000;
						}
					}
				}
			}
			break;
			
		case 10150:
			debugflag0 =	_sysCTRL.Get_Button( 0, 2 );			//振る
			debugflag1 =	_sysCTRL.Get_Button( 0, 1 );			//キャンセル
			// Cancel from the commander view goes back to the unit list and makes the list active
			// again.
			if( debugflag1 == 1 )
			{
				windowManager.CloseCommanderInfo();
				windowManager.SetActiveUnitListMenu( true, sortOrder );
				soundCTRL.Audio_PlaySE( StSound.SE_CANCEL_A );
				freeCursolMode = 10100;
			}
			else
			if(	debugflag0 == 1 )
			{
				windowManager.CloseCommanderMenu();
				windowManager.CloseCommanderInfo();
				windowManager.SetMagicSelectMenu( selectedUnitCTRL, 2 );
				soundCTRL.Audio_PlaySE( StSound.SE_CHECK_OK_S );
				freeCursolMode = 10160;
			}
			else
			{
				break;
			}
			break;
			
		case 10160:
			tmpflag = windowManager.CursolMove( 28, 28, 0 );
			if( tmpflag != 0 )
				break;
			
			debugflag0 =	_sysCTRL.Get_Button( 0, 2 );			//振る
			debugflag1 =	_sysCTRL.Get_Button( 0, 1 );			//キャンセル
			// Either button closes the spell list and returns to the unit list, as in mode 7100.
			if( debugflag0 == 1 || debugflag1 == 1  )
			{
				windowManager.CloseMagicSelectMenu();
				windowManager.SetActiveUnitListMenu( true, sortOrder );
				soundCTRL.Audio_PlaySE( StSound.SE_CANCEL_A );
				freeCursolMode = 10100;
			}
			else
			{
				break;
			}
			break;
			
		case 10200:
			// The back log opens while the screen is covered by the transition. The transition
			// started in mode 10000 with phase 2000 is reversed here.
			gameMapModePhase = 0;
			transitionCTRL.SetTransitionAnime( 0, 0 );
			windowManager.CloseOverallCommand();
			windowManager.SetbackLogWindow();
			freeCursolMode = 10250;
			break;
			
		case 10250:
			tmpflag = windowManager.CursolMove( 17, 17, 0 );
			if( tmpflag != 0 )
				break;
			
			debugflag0 =	_sysCTRL.Get_Button( 0, 2 );			//振る
			debugflag1 =	_sysCTRL.Get_Button( 0, 1 );			//キャンセル
			if( debugflag0 != 1 && debugflag1 != 1 ){
				break;
			}
			
			if( debugflag1 == 1 )
			{
				gameMapModePhase = 2000;
				transitionCTRL.SetTransitionAnime( 0, 2 );
				soundCTRL.Audio_PlaySE( StSound.SE_CANCEL_A );
				soundCTRL.Audio_StopVoice();
				freeCursolMode = 10260;
			}
			else
			{
				// Confirm plays the voice file stored for the highlighted back log line, but only
				// when the file name is not empty.
				tmpstr = windowManager.GetBackLogVoiceFilename( 17 );
				if( tmpstr != string.Empty  ){
					soundCTRL.Audio_PlayVoice( tmpstr , 0 );
				}
				Debug.Log( "[ ★★★★ backlog voice ] tmpstr=" + tmpstr );
			}
			break;
			
		case 10260:
			// The back log closes behind a transition, and the map menu opens again with its
			// cursor on entry 1.
			gameMapModePhase = 0;
			transitionCTRL.SetTransitionAnime( 0, 0 );
			windowManager.ClosebackLogWindow();
			windowManager.SetOverallCommand( 1 );
			freeCursolMode = 10000;
			break;
			
		case 10300:
			// SelectorSub returns −1 while the choice is still open and 0 for no. Any other value
			// starts the quick save.
			tmpflag =	SelectorSub( 0 );
			if( tmpflag <= -1 ){
				break;
			}
			if( tmpflag == 0 )
			{
				soundCTRL.Audio_PlaySE( StSound.SE_CANCEL_A );
				freeCursolMode =	10000;
			}
			else
			{	/* クイックセーブ */
				transitionCTRL.SetSimpleSpriteAnime( -1, 25 );
				freeCursolMode = 10310;
			}
			waitFlame = 8;
			break;
			
		case 10310:			//クイックセーブ処理
			// The quick save summary goes into continue slot 0 of the L1 or L2 table, depending on
			// gameSelect. The flag is 1 or 2 to match, and info_Turn is always 0.
			tmpi =	gameSystemWork.scenarioIndex;
			if( gameSystemWork.gameSelect == 1 ){
				savedata.L1_Continue[0].flag = 1;
				savedata.L1_Continue[0].gameSelect = 1;
				savedata.L1_Continue[0].info_ScenarioNumber = gameSystemWork.scenarioNumber;
				savedata.L1_Continue[0].info_storyNumber = scenarioInfoData[tmpi].storyNumber;
				savedata.L1_Continue[0].info_PlayerLevel = unitManager.GetTOPLevelCharactorID( 6 );
				savedata.L1_Continue[0].info_Timer = gameSystemWork.sysData1;
				savedata.L1_Continue[0].info_Money = gameSystemWork.money;
				savedata.L1_Continue[0].info_Turn = 0;
				savedata.L1_Continue[0].info_TOPLevelChara = unitManager.GetTOPLevelCharactorID( 2 );
				savedata.L1_Continue[0].info_TOPLevel = unitManager.GetTOPLevelCharactorID( 3 );
				savedata.L1_Continue[0].info_USEDLC = gameSystemWork.sysData0_USEDLC;
				savedata.L1_Continue[0].info_RepeatPlay = gameSystemWork.sysData2;
				savedata.L1_Continue[0].info_PAD1 = gameSystemWork.sysData3;
			}else{
				savedata.L2_Continue[0].flag = 2;
				savedata.L2_Continue[0].gameSelect = 2;
				savedata.L2_Continue[0].info_ScenarioNumber = gameSystemWork.scenarioNumber;
				savedata.L2_Continue[0].info_storyNumber = scenarioInfoData[tmpi].storyNumber;
				savedata.L2_Continue[0].info_PlayerLevel = unitManager.GetTOPLevelCharactorID( 6 );
				savedata.L2_Continue[0].info_Timer = gameSystemWork.sysData1;
				savedata.L2_Continue[0].info_Money = gameSystemWork.money;
				savedata.L2_Continue[0].info_Turn = 0;
				savedata.L2_Continue[0].info_TOPLevelChara = unitManager.GetTOPLevelCharactorID( 2 );
				savedata.L2_Continue[0].info_TOPLevel = unitManager.GetTOPLevelCharactorID( 3 );
				savedata.L2_Continue[0].info_USEDLC = gameSystemWork.sysData0_USEDLC;
				savedata.L2_Continue[0].info_RepeatPlay = gameSystemWork.sysData2;
				savedata.L2_Continue[0].info_PAD1 = gameSystemWork.sysData3;
			}
			freeCursolMode = 10320;
			break;
			
		case 10320:			//ファイルシステムに保存
			// The system data holding the slot summary is written first. Mode 10330 checks it
			// before the game data is saved.
			_sysCTRL.Save_SystemBackupData();
			freeCursolMode = 10330;
			break;
			
		case 10330:			//ファイルシステムのエラーを調査
			// If the system write worked, the game data is saved to backup slot 2 or 6, depending
			// on gameSelect. If it failed, play goes to the failure mode 10350.
			if( !_sysCTRL.CheckBackupDataSaveError() ){
				if( gameSystemWork.gameSelect == 1 ){
					_sysCTRL.Save_GameBackupData( 2, unitManager.GetUnitWork(), gameSystemWork );
				}else{
					_sysCTRL.Save_GameBackupData( 6, unitManager.GetUnitWork(), gameSystemWork );
				}
				freeCursolMode = 10340;
			}
			else
			{	//致命的な指定先のエラーが発生。
				freeCursolMode = 10350;
			}
			waitFlame = 8;
			break;
			
		case 10340:			//クイックセーブ成功
			// If the game data save failed, the slot flag is cleared and the system data is saved
			// again. This way the summary does not point to game data that failed to save.
			if( !_sysCTRL.CheckBackupDataSaveError() ){			//クイック成功
				windowManager.CloseOverallCommand();
				soundCTRL.Audio_PlaySE( StSound.SE_CHECK_OK_L );
				ClearInformation( 16, StSound.SE_CHECK_OK_L );
				transitionCTRL.DeleteSimpleSpriteAnime();
				freeCursolMode = 1000;
			}
			else
			{
				if( gameSystemWork.gameSelect == 1 ){				//クイック失敗
					savedata.L1_Continue[0].flag = 0;
					_sysCTRL.Save_SystemBackupData();
				}else{
					savedata.L2_Continue[0].flag = 0;
					_sysCTRL.Save_SystemBackupData();
				}
				freeCursolMode = 10350;
			}
			waitFlame = 8;
			break;
			
		case 10350:			//クイックセーブ失敗
			// After a failure, the progress sprite is removed and the refusal sound plays. Play
			// returns to the map menu, not to the free cursor.
			transitionCTRL.DeleteSimpleSpriteAnime();
			soundCTRL.Audio_PlaySE( StSound.SE_CHECK_NG );
			freeCursolMode = 10000;
			break;
			
		case 10400:
			gameMapModePhase = 0;
			transitionCTRL.SetTransitionAnime( 0, 0 );
			// The current settings are copied into tempavedata so that a cancel in 10430 can
			// restore them. editor_Config_PAD1 holds the key type being edited until it is
			// confirmed.
			tempavedata.config_SEVolume =		savedata.config_SEVolume;
			tempavedata.config_BGMVolume =		savedata.config_BGMVolume;
			tempavedata.config_VoiceVolume =	savedata.config_VoiceVolume;
			tempavedata.config_BGMtype =		savedata.config_BGMtype;
			tempavedata.config_MessageSpeed =	savedata.config_MessageSpeed;
			tempavedata.config_BattleSkip =		savedata.config_BattleSkip;
			tempavedata.config_KeyType =		savedata.config_KeyType;
			savedata.editor_Config_PAD1 =		savedata.config_KeyType;
			tempavedata.config_LanguageType =	savedata.config_LanguageType;
			tempavedata.config_ClassicMode =	savedata.config_ClassicMode;

			// The BGM type is replaced in both copies by the value Audio_CheckBGMDLCFlag returns.
			// Mode 10470 therefore sees a change only if the player picks another type.
			tempavedata.config_BGMtype =		savedata.config_BGMtype = soundCTRL.Audio_CheckBGMDLCFlag( savedata.config_BGMtype );

			// Classic mode is reset to 0 in both copies unless bootOption is 100 or the content
			// flag checked here equals 1.
			if( tempavedata.config_ClassicMode != 0 ){
				if( StDebug.bootOption != 100 && 
					StWork.addContentCTRL.Get_ContentFlag( StWork.ADDCONTENTS_NUM_2_RENROVIK ) != 1 ){
					tempavedata.config_ClassicMode =	savedata.config_ClassicMode =	0;
				}
			}

			windowManager.CloseOverallCommand();
			windowManager.SetConfigWindow( savedata );
			freeCursolMode = 10420;
			
			break;
			
		case 10420:
			tmpflag = windowManager.CursolMove( 58, 58, 0 );
			// Any voice or sample sound is stopped while the settings cursor moves, so a test
			// sound does not keep playing into another item.
			if( tmpflag != 0 ){
				soundCTRL.Audio_StopVoice();
				soundCTRL.Audio_StopSE( 3 );
				break;
			}
			
			debugflag0 =	_sysCTRL.Get_Button( 0, 2 );			//振る
			debugflag1 =	_sysCTRL.Get_Button( 0, 1 );			//キャンセル
			if( debugflag0 != 1 && debugflag1 != 1 ){
				break;
			}
			
			if( debugflag1 == 1 ){
				/* キャンセルをオススメ。トル */
				windowManager.SetMiniMessageSelect2( 1, 124 );
				soundCTRL.Audio_StopVoice();
				soundCTRL.Audio_StopSE( 3 );
				soundCTRL.Audio_PlaySE( StSound.SE_CANCEL_A );
				freeCursolMode = 10430;
			}
			else{
				tmpi = windowManager.GetCursolWork( 58, 1 );
				// Item 9 commits the edited key type, clears the editing copy and starts saving at
				// 10450. Items 2, 3 and 8 stay in the settings window.
				if( tmpi == 9 ){
					/* 決定 */
					savedata.config_KeyType = savedata.editor_Config_PAD1;
					savedata.editor_Config_PAD1 = 0;
					transitionCTRL.SetSimpleSpriteAnime( -1, 25 );
					soundCTRL.Audio_StopVoice();
					soundCTRL.Audio_StopSE( 3 );
					soundCTRL.Audio_PlaySE( StSound.SE_CHECK_OK_L );
					waitFlame = 10;
					freeCursolMode = 10450;
				}
				else
				{
					switch( tmpi )
					{
						case 2:					//音声テスト
							if( gameSystemWork.gameSelect != 2 ){
								tmpflag = unitManager.GetCharactorNumber("レディン");
							}else{
								tmpflag = unitManager.GetCharactorNumber("エルウィン");
							}
							
							tmpbit = int.Parse( unitManager.GetCharactorSpriteFileName( tmpflag ) );
							tmpflag = UnityEngine.Random.Range( 0, 2 );						/* ランダムで喜び台詞か困惑台詞をいう。 */
							soundCTRL.Audio_StopVoice();
							soundCTRL.Audio_PlaySystemVoice( tmpbit, 100 + tmpflag, 0 );
							break;
							
						case 3:					//曲テスト
							tmpR = savedata.config_BGMtype;
							soundCTRL.Audio_StopSE( 3 );
							// The BGM sample is played as a sound effect, offset from
							// BGM_BGMTYPE_SAMPLETOP by the chosen BGM type.
							soundCTRL.Audio_PlaySE( StSound.BGM_BGMTYPE_SAMPLETOP + tmpR );
							waitFlame = 30;
							break;
							
						case 8:					//初期化
							// Defaults: all three volumes are set to 3 and every other setting to
							// 0. The window is redrawn and the new volumes are applied at once.
							savedata.config_SEVolume =		3;
							savedata.config_BGMVolume =		3;
							savedata.config_VoiceVolume =	3;
							savedata.config_BGMtype =		0;
							savedata.config_MessageSpeed =	0;
							savedata.config_BattleSkip =	0;
							savedata.config_KeyType =		0;
							savedata.editor_Config_PAD1 =	0;
							savedata.config_LanguageType =	0;
							savedata.config_ClassicMode =	0;
							windowManager.ChangeConfigWindow( 58 );
							
							soundCTRL.Audio_VolumeSE( savedata.config_SEVolume );
							soundCTRL.Audio_VolumeBGM( savedata.config_BGMVolume );
							soundCTRL.Audio_VolumeVOICE( savedata.config_VoiceVolume );
							
							soundCTRL.Audio_PlaySE( StSound.SE_CHECK_OK_M );
							break;
					}
				}
			}
			break;
			
		case 10430:
			// Answering no returns to the settings. Answering yes restores the snapshot, applies
			// the restored volumes and closes the window through 10500 without saving.
			tmpflag =	SelectorSub( 0 );
			if( tmpflag <= -1 ){
				break;
			}
			if( tmpflag == 0 )
			{
				soundCTRL.Audio_PlaySE( StSound.SE_CANCEL_A );
				freeCursolMode =	10420;
			}
			else
			{
				savedata.config_SEVolume =		tempavedata.config_SEVolume;
				savedata.config_BGMVolume =		tempavedata.config_BGMVolume;
				savedata.config_VoiceVolume =	tempavedata.config_VoiceVolume;
				savedata.config_BGMtype =		tempavedata.config_BGMtype;
				savedata.config_MessageSpeed =	tempavedata.config_MessageSpeed;
				savedata.config_BattleSkip =	tempavedata.config_BattleSkip;
				savedata.config_KeyType =		tempavedata.config_KeyType;
				savedata.editor_Config_PAD1 =	0;
				savedata.config_LanguageType =	tempavedata.config_LanguageType;
				savedata.config_ClassicMode =	tempavedata.config_ClassicMode;

				soundCTRL.Audio_VolumeSE( savedata.config_SEVolume );
				soundCTRL.Audio_VolumeBGM( savedata.config_BGMVolume );
				soundCTRL.Audio_VolumeVOICE( savedata.config_VoiceVolume );
				
				soundCTRL.Audio_PlaySE( StSound.SE_CHECK_OK_M );
				freeCursolMode = 10500;
			}
			break;
			
		case 10450:			//キー設定保存処理
			// After the key setting is confirmed, the system data is saved. Mode 10460 plays the
			// refusal sound if the save failed, but the screen goes on either way.
			_sysCTRL.Save_SystemBackupData();
			waitFlame = 10;
			freeCursolMode = 10460;
			break;
			
		case 10460:
			if( _sysCTRL.CheckBackupDataSaveError() ){
				soundCTRL.Audio_PlaySE( StSound.SE_CHECK_NG );
			}
			transitionCTRL.DeleteSimpleSpriteAnime();
			freeCursolMode = 10470;
			break;
			
		case 10470:
			// A changed BGM type reloads the sound asset bundle and waits in 10480. A changed
			// classic mode alone goes straight to 10490. No change goes to 10500.
			if( savedata.config_BGMtype != tempavedata.config_BGMtype ){
				//アセットバンドルをロード、BGMを再生し直す。
				transitionCTRL.SetSimpleSpriteAnime( -1, 24 );
				StWork.assetBundlesCTRL.UnLoad_AssetBundle_Sound_BGM();
				StWork.assetBundlesCTRL.SetAssetBundle_BGM_Type( savedata.config_BGMtype );
				StWork.assetBundlesCTRL.LoadAssetBundleSoundBGM();
				freeCursolMode = 10480;
			}
			else
			if( savedata.config_ClassicMode != tempavedata.config_ClassicMode ){
				transitionCTRL.SetSimpleSpriteAnime( -1, 24 );
				freeCursolMode = 10490;
			}
			else
			{
				freeCursolMode = 10500;
			}
			break;
			
		case 10480:
			// GetLoadFlag stays nonzero while the bundle is loading. The BGM is reloaded and
			// restarted only after loading ends, and then 10490 still checks classic mode.
			if( StWork.assetBundlesCTRL.GetLoadFlag() != 0 ){
				break;
			}
			
			soundCTRL.Audio_BGM_Load();
			soundCTRL.Audio_RePlayBGM();
			freeCursolMode = 10490;
			break;
			
		case 10490:
			// When classic mode changed, the map is reloaded from the scenario's map file,
			// gimmicks and items are set again, and the character graphic path is switched.
			if( savedata.config_ClassicMode != tempavedata.config_ClassicMode ){
				tmpi =	gameSystemWork.scenarioIndex;
				mapViewCTRL.unLoadMap();
				mapViewCTRL.LoadMap( scenarioInfoData[ tmpi ].mapFileName );
				MapGimmickSet( 1 );
				MapItemSet();
				windowManager.SetCharactorGraphicPath( savedata.config_ClassicMode );
			}
			transitionCTRL.DeleteSimpleSpriteAnime();
			// Unit labels are drawn in mode 2 and then back in the current unit colour, which
			// refreshes them after any change of graphics.
			unitManager.ChangeUnitLevelShowAll( 2 );
			unitManager.ChangeUnitLevelShowAll( gameSystemWork.gameUnitColor );
			freeCursolMode = 10500;
			break;
			
		case 10500:
			// Modes 10500 and 10510 close the settings behind a transition and return to the map
			// menu with its cursor on entry 3.
			gameMapModePhase = 2000;
			transitionCTRL.SetTransitionAnime( 0, 2 );
			freeCursolMode = 10510;
			break;
			
		case 10510:
			windowManager.CloseConfigWindow();
			windowManager.SetOverallCommand( 3 );
			gameMapModePhase = 0;
			transitionCTRL.SetTransitionAnime( 0, 0 );
			freeCursolMode = 10000;
			break;
			
		case 10600:
			// The movie entry leads straight to the phase change at 10900.
			freeCursolMode = 10900;
			break;
			
		case 10900:		//フェイズ変更
			// If it is still the player phase with gameMode 0, the units are changed with
			// ChangeUnitState and gameMode becomes 1. Nothing in this case changes freeCursolMode,
			// so every call while the mode stays 10900 runs this step again and advances the
			// phase.
			if( gameSystemWork.gamePhase == 0 && gameSystemWork.gameMode == 0 )
			{
				unitManager.ChangeUnitState( 0, 1, 0, 0, 3 );
				gameSystemWork.gameMode = 1;
			}
			else
			{
				gameSystemWork.gamePhase ++;
				// The phase wraps back to 0 after 3, and each wrap adds one turn, capped at 99.
				// For example, phase 3 of turn 5 becomes phase 0 of turn 6.
				if( gameSystemWork.gamePhase >= 4 || gameSystemWork.gamePhase <= -1 ){
					gameSystemWork.gamePhase = 0;
					gameSystemWork.gameTurn ++ ;
					if( gameSystemWork.gameTurn > 99 ){
						gameSystemWork.gameTurn = 99;
					}
				}
				unitManager.ChangeUnitState( 1, 1, -1, gameSystemWork.gamePhase, 0 );
				// Phase 0 clears gameMode, plays effect 15 with the turn number and starts the
				// player BGM. Phase 2 plays effect 16 and starts the enemy BGM. Phases 1 and 3
				// only change the unit states.
				switch( gameSystemWork.gamePhase )
				{
					case 0:
						if( gameSystemWork.gameMode == 1 ){
							gameSystemWork.gameMode = 0;
						}
						tmpi=15;
						effectManager.PlayEffect( tmpi, new Vector3( 0.0f, 0.0f, 0.0f ), null, 1, gameSystemWork.gameTurn );
						gameSystemWork.BGMNumber = gameSystemWork.BGMPlayer;
						soundCTRL.Audio_PlayBGM( gameSystemWork.BGMPlayer );
						break;
					case 2:
						tmpi=16;
						effectManager.PlayEffect( tmpi, new Vector3( 0.0f, 0.0f, 0.0f ), null, 1, 0 );
						gameSystemWork.BGMNumber = gameSystemWork.BGMEnemy;
						soundCTRL.Audio_PlayBGM( gameSystemWork.BGMEnemy );
						break;
				}
			}
			waitFlame = 10;
			break;
			
		case 11000:						//ミッション表示中
			// Both cancel and item 0 close the mission window and return to the free cursor. Item
			// 1 opens the return question, and item 2 opens the in-game manual.
			tmpflag = windowManager.CursolMove( 14, 14, 0 );
			if( tmpflag != 0 )
				break;
			
			debugflag0 =	_sysCTRL.Get_Button( 0, 2 );			//振る
			debugflag1 =	_sysCTRL.Get_Button( 0, 1 );			//キャンセル
			if( debugflag0 != 1 && debugflag1 != 1 ){
				break;
			}
			
			if( debugflag1 == 1 )
			{
				soundCTRL.Audio_PlaySE( StSound.SE_CANCEL_A );
				windowManager.CloseSystemMessageWindow();
				freeCursolMode = 1000;
			}
			else
			{
				tmpflag =	windowManager.GetCursolWork( 14, 1 );
				
				switch( tmpflag )
				{
					case 0:							//戻る
						windowManager.CloseSystemMessageWindow();
						freeCursolMode = 1000;
						break;
						
					case 1:							//中断メニュー
						windowManager.CloseSystemMessageWindow();
						windowManager.SetSystemMessageSelect2( StData.INFO_RETURNTO_INTERMISSION_RE, 0 );
						soundCTRL.Audio_PlaySE( StSound.SE_CHECK_OK_M );
						freeCursolMode = 11700;
						break;
						
					case 2:							//施設
						windowManager.CloseSystemMessageWindow();
						windowManager.SetInGameManual( 9 , 23);
						soundCTRL.Audio_PlaySE( StSound.SE_CHECK_OK_M );
						freeCursolMode = 11200;
						break;
				}
				break;
			}
			break;
			
		case 11200:							//施設表示這中
			// Only cancel closes the manual. Confirm is read but does nothing.
			tmpflag = windowManager.CursolMove( 49, 49, 0 );
			if( tmpflag != 0 )
				break;
			
			debugflag0 =	_sysCTRL.Get_Button( 0, 2 );			//振る
			debugflag1 =	_sysCTRL.Get_Button( 0, 1 );			//キャンセル
			if( debugflag0 != 1 && debugflag1 != 1 ){
				break;
			}
			
			if( debugflag1 == 1 )
			{
				soundCTRL.Audio_PlaySE( StSound.SE_CANCEL_A );
				windowManager.CloseInGameManual();
				freeCursolMode = 1000;
			}
			else
			{
				
				break;
			}
			break;
			
		case 11700:								//中断メニュー表示中
			// Choosing anything other than item 0 starts a transition, fades the BGM out and goes
			// to 11800.
			tmpflag = windowManager.CursolMove( 13, 13, 0 );
			if( tmpflag != 0 )
				break;
			
			debugflag0 =	_sysCTRL.Get_Button( 0, 2 );			//振る
			debugflag1 =	_sysCTRL.Get_Button( 0, 1 );			//キャンセル
			if( debugflag0 != 1 && debugflag1 != 1 ){
				break;
			}
			
			if( debugflag1 == 1 )
			{
				soundCTRL.Audio_PlaySE( StSound.SE_CANCEL_A );
				windowManager.CloseSystemMessageWindow();
				freeCursolMode = 1000;
			}
			else
			{
				tmpflag =	windowManager.GetCursolWork( 13, 1 );
				if( tmpflag == 0 )
				{	/* 戻る */
					soundCTRL.Audio_PlaySE( StSound.SE_CANCEL_A );
					windowManager.CloseSystemMessageWindow();
					freeCursolMode = 1000;
				}
				else
				{
					soundCTRL.Audio_PlaySE( StSound.SE_CHECK_OK_M );
					gameMapModePhase = 2000;
					transitionCTRL.SetTransitionAnime( 0, 2 );
					windowManager.CloseSystemMessageWindow();
					soundCTRL.Audio_PlayBGM( -1, 2 );			//音楽を徐々に小さくして止める
					freeCursolMode = 11800;
				}
				break;
			}
			break;
			
		case 11800:		//BGMが消えた後、シナリオ動作に実行権限を返す。
			// Modes 11800 and 11900 set scriptScene to 2000 or 4000 on every call and change
			// nothing else, so the scenario side must move the mode on.
			gameSystemWork.scriptScene = 2000;
			break;
			
		case 11900:						//シナリオ負け台詞まで実行権限を返す
			gameSystemWork.scriptScene = 4000;
			break;
		
		case 12000:
			// The cursor cell is saved in moveCancelX/Y and a dummy cursor takes its place. The
			// real cursor is placed at column 15 with its row clamped to 7–22, so row 3 becomes 7
			// and row 25 becomes 22. The camera sizes are then doubled from 540 to 1080.
			mapViewCTRL.SetMapCursolDummyActive( true );
			tmpx =	moveCancelX = mapViewCTRL.GetCursolPosX();
			tmpr =	moveCancelY = mapViewCTRL.GetCursolPosY();
			if( tmpr <= 6 ){
				tmpr = 7;
			}
			if( tmpr >= 23 ){
				tmpr = 22;
			}
			mapViewCTRL.ResetCursol( 15, tmpr );
			ClearInformation(13,-1);
			windowManager.SetVicinityMap();
			
			mapViewCTRL.SetVisibleCursol( false );
			
			mainCamera.orthographicSize = 1080.0f;
			mapViewCTRL.SetRtObjectCameraSize( 1080, 2.0f );
					
			freeCursolMode = 12100;
			break;
			
		case 12100:
			debugflag0 =	_sysCTRL.Get_DigitalStick( 0 );			//デジタルスティック
			tmpRange=tmpRangeY=0;
			tmpr = mapViewCTRL.GetCursolPosY();
			// Only vertical moves are read, and they stop at rows 7 and 22: up needs row 8 or
			// more, and down needs row 21 or less. tmpRange stays 0.
			if( ( debugflag0 & 1 ) != 0 && tmpr >= 8 )	{	tmpRangeY = -1;	}		//上
			if( ( debugflag0 & 2 ) != 0 && tmpr <= 21 )	{	tmpRangeY = 1;	}		//下
			
			if( tmpRangeY != 0 )
			{
				tmpR = 4;
				mapViewCTRL.Set_CursolMove( tmpRange, tmpRangeY, tmpR, 1 );
				
				ClearInformation(5,-1);
			}
			else
			{
				// The + button or button 1 leaves the view. The dummy cursor and the map window
				// close, the cursor returns to the saved cell, and the camera sizes go back to
				// 540.
				debugflag0 =	_sysCTRL.Get_Button( 0, 11 );					//+
				debugflag1 =	_sysCTRL.Get_Button( 0, 1 );					//トル
				if( debugflag0 != 1 && debugflag1 != 1){
					break;
				}
				
				ClearInformation(16,-1);
				mapViewCTRL.SetMapCursolDummyActive( false );
				windowManager.CloseVicinityMap();
				mapViewCTRL.ResetCursol( moveCancelX, moveCancelY );
				mapViewCTRL.SetVisibleCursol( true );
				
				mainCamera.orthographicSize = 540.0f;
				mapViewCTRL.SetRtObjectCameraSize( 540, 1.0f );
				
				freeCursolMode = 1000;
				break;
			}
			break;
		
		}
		
		// flameCount is counted and flameTimer is reset on every call, whatever the mode,
		// including the calls where a case waits and changes nothing.
		flameCount ++;
		flameTimer	=	0.0f;
		
		
		return freeCursolMode;
	}
}
