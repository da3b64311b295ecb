/*
 * Runs a scripted map event, one step per call, as a state machine driven by
 * gameSystemWork.scriptMode. The script's entries sit in eventData, starting at scriptNumber, and
 * scriptIndex marks the current entry. Mode 1000 runs entries whose conditions pass, in order,
 * until one of them needs time to finish. Mode 2000 waits for that entry's display, menu or input,
 * and mode 3000 runs a longer follow-up for it. Both then return to 1000 at the next entry, or
 * hand control away by setting scriptScene. State that lasts across calls is kept in
 * gameSystemWork, eventWork, waitFlame and scriptMapCursol_X/Y.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public partial class MapMain : MonoBehaviour
{

	//スクリプトのアップデート
	public int Update_EventScript()
	{
		// Each call handles one mode. Mode 1000 can still run many entries in one call, as long as
		// none of them needs to wait.
		switch(gameSystemWork.scriptMode){
		case 0://初期化
			// Initialisation only sets the scene and the mode, so the first entry runs on the next
			// call.
			gameSystemWork.scriptScene = 11;
			gameSystemWork.scriptMode = 1000;
			break;
			
		case 1000://実行
			// m_flag picks the next mode: 0 means keep running entries in this call, 1 means wait
			// in mode 2000, and 2 or more means run the follow-up in mode 3000.
			int m_flag = 0;
			int t_study1, t_study2, t_flag, t_mapViewX, t_mapViewY, t_cursolY;
			UnitCTRL unit;
			// i starts at the current entry, and count caps the scan at eventDataCount entries.
			for(int count=0, i=gameSystemWork.scriptNumber+gameSystemWork.scriptIndex; count<eventDataCount; count++, i++){
				// An entry with checkTiming 0, or with an eventNumber other than the script's
				// first entry, ends the script: the voice stops and the mode becomes 9000.
				if(eventData[i].checkTiming == 0 || eventData[i].eventNumber != eventData[gameSystemWork.scriptNumber].eventNumber){//実行タイミングなし, イベント番号の切り替わり
					soundCTRL.Audio_StopVoice();
					gameSystemWork.scriptMode = 9000;
					break;
				}

				//イベント開始判定
				int event_flag = 0;
				//キャラの位置判定
				if(eventData[i].charaID_A >= 0){
					// Each failed condition adds to event_flag. charaID_A needs its unit to be
					// found on the map (search mode 2), and charaID_B needs its unit to be absent.
					if(unitManager.SearchWorkFromCharaID(eventData[i].charaID_A, 2) == null){//指定ユニットが見つからない
						event_flag++;
					}
				}
				if(eventData[i].charaID_B >= 0){
					if(unitManager.SearchWorkFromCharaID(eventData[i].charaID_B, 2) != null){//指定ユニットが見つかった
						event_flag++;
					}
				}
				//フラグ判定
				if(eventData[i].checkFlag_ON != -1){
					// A value of -1 turns each flag check off. checkFlag_ON needs its flag to be
					// on, and checkFlag_OFF needs its flag to be off.
					int flagCheck = StWork.GetScenarioFlag(eventData[i].checkFlag_ON);
					if(flagCheck == 0){//指定フラグOFF
						event_flag++;
					}
				}
				if(eventData[i].checkFlag_OFF != -1){
					int flagCheck = StWork.GetScenarioFlag(eventData[i].checkFlag_OFF);
					if(flagCheck == 1){//指定フラグON
						event_flag++;
					}
				}
				
				// Only entries with every condition met run their command. Skipped entries still
				// move scriptIndex forward below.
				if(event_flag == 0){
					switch(eventData[i].command[0]){
					//リザルト
					case 0://_00_リザルト
						// Game-over result: effect 18 and the game-over BGM for the chosen game.
						// Mode 2000 waits until the effect's progress passes 0.8, and mode 3000
						// waits until it passes 1.0.
						effectManager.PlayEffect(18, Vector3.zero, null, 2, 0);
						if(gameSystemWork.gameSelect == 1){
							soundCTRL.Audio_PlayBGM(StSound.BGM_LANG1_GAMEOVER);
						}
						else{
							soundCTRL.Audio_PlayBGM(StSound.BGM_LANG2_GAMEOVER);
						}
						m_flag++;
						break;
						
					//BGM
					case 1://_01_BGM
						// The number is stored in BGMNumber even when it is -1, because case 8 in
						// mode 2000 replays BGMNumber after the menu.
						if(eventData[i].command[1] == -1){//　　_01_コマンド:-1(停止) _02_データ:----
							soundCTRL.Audio_StopBGM();
						}
						else{										//　　_01_コマンド:BGM番号 _02_データ:----
							soundCTRL.Audio_PlayBGM(eventData[i].command[1]);
						}
						gameSystemWork.BGMNumber = eventData[i].command[1];
						break;
					
					//メッセージ
					case 2://_02_メッセージ
						// A negative return means no window opened, so the entry does not wait and
						// the scan goes on.
						int mes_check = windowManager.SetMessageWindow(gameSystemWork.gameSelect, gameSystemWork.scenarioNumber, eventData[i].command[1], eventData[i].command[2]
							);
						if(mes_check <= -1){//　　_01_コマンド:メッセージ番号 _02_データ:ボイス番号
							break;
						}
						// BGM is ducked while the message is shown. Mode 2000 brings back the full
						// volume when the window state reaches 0.
						soundCTRL.Audio_VolumeBGM_Ducking(savedata.config_BGMVolume);
						m_flag++;
						break;
						
					//マップカーソルスクリプトにセット
					case 3://_03_マップカーソル
						// Without a unit the values are absolute map coordinates. If charaID_A is
						// found, they are an offset from that unit: offset (1,-2) with the unit at
						// (5,7) gives (6,5).
						int cursolX = eventData[i].command[1];	//　　_01_コマンド:X座標
						int cursolY = eventData[i].command[2];	//　　_02_データ:Y座標
						if(eventData[i].charaID_A >= 0){						//　　_03_対象スタート
							unit = unitManager.SearchWorkFromCharaID(eventData[i].charaID_A, 2);
							if(unit != null){
								cursolX += unit.GetMapPosX();
								cursolY += unit.GetMapPosY();
							}
						}
						scriptMapCursol_X = cursolX;
						scriptMapCursol_Y = cursolY;
						// scriptScene 13 goes with every scriptMapCursol_X/Y target set in this
						// method.
						gameSystemWork.scriptScene = 13;
						m_flag++;
						break;
					
					case 4://_04_フラグON
						// Changing a flag can change which items are on the map, so MapItemSet
						// runs after it. Neither case waits.
						StWork.SetScenarioFlag(eventData[i].command[1]);
						MapItemSet();
						break;
						
					case 5://_05_フラグOFF
						StWork.DelScenarioFlag(eventData[i].command[1]);
						MapItemSet();
						break;

					case 6://_06_ユニットセット
						
						// eventWork[1..3] keep the character ID and target cell, and t_mapViewX/Y
						// are working copies of the cell.
						eventWork[1] = eventData[i].charaID_A;	//　　_01_コマンド:キャラID _02_データ:X座標 _03_データ:Y座標(*ユニットがすでに存在していたら、その位置にセット)
						eventWork[2] = (int)eventData[i].command[1];
						eventWork[3] = (int)eventData[i].command[2];
						t_mapViewX = eventWork[2];
						t_mapViewY = eventWork[3];
						
						//すでにユニットがいるなら移動して、ユニットがいないなら場所をセットする
						if(mapInfo.unitLocation[t_mapViewY, t_mapViewX] >= 0){
							// If the target cell already holds a unit, that unit is moved to the
							// cell UnitPut_AttributeCheck returns for its move type. Its move
							// range and the unit map are then rebuilt.
							unit = unitManager.GetUnitCTRL(mapInfo.unitLocation[t_mapViewY, t_mapViewX]);
							gameLogic.UnitPut_AttributeCheck(
								ref t_mapViewX,
								ref t_mapViewY,
								unit.GetMoveType(),
								mapInfo,
								0
								);
							unit.SetMapPos(t_mapViewX, t_mapViewY);
							DeleteUnitMoveRange(unit, 0);
							unitManager.MakeUnitMap(mapInfo, 0);

						}
						
						// command[3] chooses the placement. 1 builds a route with range 99 and
						// plays a walk, with eventWork[0]=3000 as the start state for
						// Update_ScriptMenu in mode 2000. 0 sets up a vanish-and-reappear sequence
						// counted in eventWork[0]. Any other value places the unit at once,
						// without waiting.
						if(eventData[i].command[3] == 1){//　　_04_ユニット移動演出(0 or 1)
							unit = unitManager.SearchWorkFromCharaID(eventData[i].charaID_A, 2);
							scriptMapCursol_X = unit.GetMapPosX();
							scriptMapCursol_Y = unit.GetMapPosY();
							gameSystemWork.scriptScene = 13;
							gameLogic.MoveRangeCheck(unit, 0, 0, null, 99);
							gameLogic.MoveRangeMakeRoute(eventData[i].command[1], eventData[i].command[2]);
							unit.PlayUnitAnime(3, 0);
							eventWork[0] = 3000;
							m_flag++;
						}
						else if(eventData[i].command[3] == 0){
							eventWork[0] = 0;
							m_flag++;
						}
						else{
							// Instant placement also moves the map cursor there and rebuilds the
							// unit map, so later lookups by cell see the new position.
							unit = unitManager.SearchWorkFromCharaID(eventData[i].charaID_A, 2);
							if(unit != null){
								unit.SetMapPos(eventData[i].command[1], eventData[i].command[2]);
								mapViewCTRL.ResetCursol(eventData[i].command[1], eventData[i].command[2]);
								DeleteUnitMoveRange(unit, 0);
								unitManager.MakeUnitMap(mapInfo, 0);
							}
						}

						break;
						
					case 7://_07_ユニットアピア
						// The unit map is rebuilt before the new units are listed. Mode 2000 then
						// sets their start state, and mode 3000 reveals them with the effect in
						// command[2].
						unitManager.MakeUnitMap(mapInfo, 0);
						unitManager.SetUnitList(gameSystemWork.scenarioNumber, eventData[i].command[1], mapInfo, eventData[i].command[3]);	//　　_01_コマンド:シナリオ番号 _02_データ:コマンド番号 _03_データ:出現フラグON
						m_flag++;
						break;
						
					case 8://_08_ユニット開始状態操作
						// The unit list returned here feeds the start-state menu. eventWork[0]=100
						// is its starting state for Update_ScriptMenu, and eventWork[1] keeps this
						// entry's index.
						unitList = unitManager.SetUnitListStartState(0, gameSystemWork.scenarioNumber, eventData[i].command[1]);	//_01_コマンド:コマンド番号
						unitManager.MakeUnitMap(mapInfo, 0);
						eventWork[0] = 100;
						eventWork[1] = i;
						eventWork[2] = 0;
						
						//主人公にカーソルを合わせる
						if(gameSystemWork.gameSelect == 1){
							// The protagonist is looked up by name, depending on gameSelect. A
							// negative number means not found, and the cursor stays where it is.
							t_study1 = unitManager.GetCharactorNumber("レディン");
						}
						else{
							t_study1 = unitManager.GetCharactorNumber("エルウィン");
						}
						if(t_study1 >= 0){
							unit = unitManager.SearchWorkFromCharaID(t_study1, 1);
							mapViewCTRL.ResetCursol(unit.GetMapPosX(), unit.GetMapPosY());
						}
						
						m_flag++;
						break;
						
					case 9://_09_勝利クリア
						// Clear effect and clear BGM. Units are recoloured and all levels shown.
						// Mode 2000 waits until CheckEffectPlay drops below 1.0.
						effectManager.PlayEffect(19, Vector3.zero, null, 1, 0);
						if(gameSystemWork.gameSelect == 1){
							soundCTRL.Audio_PlayBGM(StSound.BGM_LANG1_MAPCLEAR);
						}
						else{
							soundCTRL.Audio_PlayBGM(StSound.BGM_LANG2_MAPCLEAR);
						}
						eventWork[0] = eventWork[1] = eventWork[2] = 0;
						gameSystemWork.scenarioClear = 1;
						
						gameSystemWork.gameUnitColor = 0;
						unitManager.ChangeUnitColor(2);
						unitManager.ChangeUnitLevelShowAll(2);
						
						m_flag++;
						break;
					
					case 10://_10_タイム
						// With bootOption 100, and scenario 3 for game 1 or scenario 6 for the
						// other game, the script jumps straight to scene 4000. Otherwise the map
						// fades and mode 2000 runs the result screen.
						t_study1 = 0;
						if(StDebug.bootOption == 100){
							if(gameSystemWork.gameSelect == 1){
								if(gameSystemWork.scenarioNumber == 3){
									t_study1 = 1;
								}
							}
							else{
								if(gameSystemWork.scenarioNumber == 6){
									t_study1 = 1;
								}
							}
						}
						
						if(t_study1 == 1){
							windowManager.ResetMessageWindow();
							gameSystemWork.scriptScene = 4000;
						}
						else{
							gameMapModePhase = 2000;
							transitionCTRL.SetTransitionAnime(0, 2);
						}
						m_flag++;
						break;
						
					case 11://_11_次のシナリオを設定
						// This entry only stores the next scenario and continues at once. Cases
						// 12, 13 and 15 also run without waiting.
						gameSystemWork.nextScenario = eventData[i].command[1];
						break;
						
					case 12://_12_AI番号を設定
						unit = unitManager.SearchWorkFromCharaID(eventData[i].charaID_A, 2);
						unit.SetAINumber(eventData[i].command[1]);
						break;
						
					
					case 13://_13_コマンド番号を設定
						unit = unitManager.SearchWorkFromCharaID(eventData[i].charaID_A, 2);
						unit.SetCommandType(eventData[i].command[1]);
						break;
						
					
					//傭兵を加入させて、品ぞろえを変更する
					case 15://_15_傭兵を加入させて品ぞろえを変更
						unit = unitManager.SearchWorkFromCharaID(eventData[i].charaID_A, 2);
						unit.SetPlayerWithMercenary(eventData[i].command[1]);	//_01_コマンド:傭兵フラグ
						break;
						
					//魔法エフェクトセット
					case 16://_16_攻撃エフェクト、魔法エフェクトを付与する
						unit = unitManager.SearchWorkFromCharaID(eventData[i].charaID_A, 2);	//_01_コマンド:魔法エフェクト番号　　_02_データ:付与タイミング
						// command[2] is passed on as the timing at which the magic effect is
						// granted.
						SetMagicEffectUnit(unit, eventData[i].command[1], eventData[i].command[2]);
						break;
						
					//主人公(足軽個人)に魔法セット
					case 17://_17_主人公(足軽個人)に魔法セット
						unit = unitManager.SearchWorkFromCharaID(eventData[i].charaID_A, 2);
						// Cases 17 to 20 grant a reward, show a scenario message and play a
						// jingle. eventWork[1] is cleared so mode 2000 can count its input delay.
						unit.LearnMagic(eventData[i].command[1]);	//_01_コマンド:魔法番号
						windowManager.SetScenarioMessageWindow(17, eventData[i].command[1], unit, 0, 0, 0);
						soundCTRL.Audio_PlaySE(StSound.SE_JINGLE_MAGICGET);
						eventWork[1] = eventWork[2] = 0;
						m_flag++;
						break;
						
					//主人公(足軽個人)にスキルセット
					case 18://_18_主人公(足軽個人)にスキルセット
						unit = unitManager.SearchWorkFromCharaID(eventData[i].charaID_A, 2);
						unit.LearnSkill(eventData[i].command[1]);	//_01_コマンド:スキル番号
						windowManager.SetScenarioMessageWindow(18, eventData[i].command[1], unit, 0, 0, 0);
						soundCTRL.Audio_PlaySE(StSound.SE_JINGLE_SKILLGET);
						eventWork[1] = eventWork[2] = 0;
						m_flag++;
						break;
						
						//ユニットに傭兵セット
					case 19://_19_ユニットに傭兵フラグを付与
						unit = unitManager.SearchWorkFromCharaID(eventData[i].charaID_A, 2);
						unit.SetMercenaryTypeFlag(eventData[i].command[1]);	//_01_コマンド:弓剣偵呪
						windowManager.SetScenarioMessageWindow(19, eventData[i].command[1], unit, 0, 0, 0);
						soundCTRL.Audio_PlaySE(StSound.SE_JINGLE_MERCENARYGET);
						eventWork[1] = eventWork[2] = 0;
						m_flag++;
						break;
					
					//ユニットにCP付与
					case 20://_20_ユニットにCP加算付与
						unit = unitManager.SearchWorkFromCharaID(eventData[i].charaID_A, 2);
						unit.AddClassPoint(eventData[i].command[1]);	//_01_コマンド:CP値
						windowManager.SetScenarioMessageWindow(20, eventData[i].command[1], unit, 0, 0, 0);
						soundCTRL.Audio_PlaySE(StSound.SE_JINGLE_CPGET);
						eventWork[1] = eventWork[2] = 0;
						m_flag++;
						break;
					
					//アイテム入手
					case 21://_21_アイテム入手
						// The held count is stock plus equipped copies. At 9 or more (for example
						// 7 stocked and 2 equipped) the item becomes money at its price.
						int itemNum = unitManager.GetItemStock(eventData[i].command[1]);				//_01_コマンド:アイテム番号
						itemNum += unitManager.GetItemEquip(eventData[i].command[1]);
						int itemMax = 9;
						if(itemNum >= itemMax){//アイテムがすでに持っているか、所持している装備品が9個に達しているとき
							itemNum = unitManager.GetItemData(eventData[i].command[1]).price;
							StWork.AddMoney(itemNum);//アイテムの販売価格をお金へ
							windowManager.SetScenarioMessageWindow(22, itemNum, null, 0, 0, 0);
							soundCTRL.Audio_PlaySE(StSound.SE_JINGLE_MONEYGET);
						}
						else{
							int price = unitManager.GetItemData(eventData[i].command[1]).price;
							int change = unitManager.GetItemData(eventData[i].command[1]).changeFlag;
							
							// && binds tighter than ||. An item with a positive price is always
							// added. A price-0 item is added only if none is held, and a
							// negative-price item only if its changeFlag is 0 or more and none is
							// held. The message and jingle play either way.
							if(price >= 1 || (price == 0 && itemNum <= 0 || price <= -1 && change >= 0 && itemNum <= 0)){
								unitManager.AddItem(eventData[i].command[1]);
							}
							windowManager.SetScenarioMessageWindow(21, eventData[i].command[1], null, 0, 0, 0);
							soundCTRL.Audio_PlaySE(StSound.SE_JINGLE_ITEMGET);
						}
						
						// A positive command[2] also sets that scenario flag and refreshes the map
						// items.
						if(eventData[i].command[2] > 0){//_02_データ:アイテム追加フラグ番号
							StWork.SetScenarioFlag(eventData[i].command[2]);
							MapItemSet();
						}
						
						eventWork[1] = eventWork[2] = 0;
						m_flag++;
						break;
					
					//金銭入手
					case 22://_22_金銭入手
						StWork.AddMoney(eventData[i].command[1]);//_01_コマンド:金銭
						windowManager.SetScenarioMessageWindow(22, eventData[i].command[1], null, 0, 0, 0);
						soundCTRL.Audio_PlaySE(StSound.SE_JINGLE_MONEYGET);
						if(eventData[i].command[2] > 0){//_02_データ:アイテム追加フラグ番号
							StWork.SetScenarioFlag(eventData[i].command[2]);
							MapItemSet();
						}
						
						eventWork[1] = eventWork[2] = 0;
						m_flag++;
						break;
					
					case 23://_23_ユニットの状態を戻す
						// No unit is found, so nothing is restored, and the entry does not wait.
						unit = unitManager.SearchWorkFromCharaID(eventData[i].charaID_A, 2);
						if(unit == null){
							break;
						}
						// Mode 2 only removes type-2 magic effects, from the unit and, for
						// category-0 units, from each child unit.
						if(eventData[i].command[1] == 2){//　　_01_コマンド:2で魔法効果の解除
							if(unit.GetUnitCategory() == 0){
								int t_childNumber = unit.GetUnitMemberCount();
								for(int k=0; k<t_childNumber; k++){
									UnitCTRL unitchild = unitManager.GetUnitCTRL(unit.GetUnitChild(k));
									unitchild.DeleteMagicEffect(2);
								}
							}
							unit.DeleteMagicEffect(2);
						}
						else{
							// The other modes reset the move state and state first. HP is then set
							// to full HP and MP (0), to 1 (1) or to half HP (3, integer division,
							// so 45 becomes 22), and every magic effect on the unit and its
							// children is removed.
							unit.SetMoveState(0);
							unit.SetState(1);
							switch(eventData[i].command[1]){
							case 0:
								unit.SetHP(unit.GetHP_MAX(1));
								unit.SetMP(unit.GetMP_MAX(1));
							break;
							case 1:
								unit.SetHP(1);
							break;
							case 2:
							break;
							case 3:
								unit.SetHP(unit.GetHP_MAX(1)/2);
							break;
							}
							
							if(unit.GetUnitCategory() == 0){
								int t_childNumber = unit.GetUnitMemberCount();
								for(int k=0; k<t_childNumber; k++){
									UnitCTRL unitchild = unitManager.GetUnitCTRL(unit.GetUnitChild(k));
									unitchild.DeleteMagicEffectALL();
								}
							}
							unit.DeleteMagicEffectALL();
						}
						
						break;
					
					case 24://_24_二択選択
						// The choice is read in mode 2000, which uses command[2] as the base flag
						// for the answer.
						windowManager.SetScenarioMessageSelect2(gameSystemWork.gameSelect, gameSystemWork.scenarioNumber, eventData[i].command[1]);	//_01_コマンド:選択肢ID
						eventWork[1] = eventWork[2] = 0;
						m_flag++;
						break;
					
					case 25://_25_三択選択
						windowManager.SetScenarioMessageSelect3(gameSystemWork.gameSelect, gameSystemWork.scenarioNumber, eventData[i].command[1]);	//_01_コマンド:選択肢ID
						eventWork[1] = eventWork[2] = 0;
						m_flag++;
						break;
					
					case 26://_26_ワンポイントアドバイス
						int game = gameSystemWork.gameSelect;
						int map = gameSystemWork.scenarioNumber;
						int advice = eventData[i].command[1];	//_01_コマンド:アドバイス番号
						windowManager.SetScenarioMessageWindow(26, -1, null, game, map, advice);
						eventWork[1] = eventWork[2] = 0;
						m_flag++;
						break;
					
					//BGM途中切り替え
					case 27://_27_BGM途中切り替え
						// Negative values leave the player and enemy BGM numbers as they are.
						if(eventData[i].command[1] >= 0){					//　　_01_コマンド:変更後のBGM番号　*負数で変更しない
							gameSystemWork.BGMPlayer = eventData[i].command[1];
						}
						if(eventData[i].command[2] >= 0){					//　　_02_データ:変更後のBGM番号　*負数で変更しない
							gameSystemWork.BGMEnemy = eventData[i].command[2];
						}
						break;
						
					//勝利条件を確認
					case 28://_28_勝敗ウィンドウセット
						// 0 sets scriptWinLose to 0 and any positive value sets it to 1. A
						// negative value leaves it unchanged, and the window opens either way.
						if(eventData[i].command[1] >= 0){					//　　_01_コマンド:勝敗条件セット数値
							if(eventData[i].command[1] == 0){
								gameSystemWork.scriptWinLose = 0;
							}
							else{
								gameSystemWork.scriptWinLose = 1;
							}
						}						
						windowManager.SetWinLoseWindow();
						m_flag++;
						break;
					
					//ストーリイベントフラグ
					case 29://_29_ストーリーフラグセット
						// Four flags starting at the base are cleared, and then base plus (level
						// mod 4) is set. Base 200 with level 7 sets flag 203. With no unit found,
						// all four stay off.
						t_study1 = eventData[i].command[1];//ベースのフラグIDを保存
						//	リセット
						StWork.DelScenarioFlag(t_study1+0);
						StWork.DelScenarioFlag(t_study1+1);
						StWork.DelScenarioFlag(t_study1+2);
						StWork.DelScenarioFlag(t_study1+3);
						
						//　　_01_コマンド:基準フラグ番号
						//　　_02_データ:----
						//　　_03_対象時
						if(eventData[i].charaID_A >= 0){
							unit = unitManager.SearchWorkFromCharaID(eventData[i].charaID_A, 2);
							if(unit != null){
								t_mapViewX = unit.GetLevel();
								t_mapViewX = t_mapViewX % 4;
								StWork.SetScenarioFlag(t_study1+t_mapViewX);
							}
						}
						break;
						
					//追加地形
					case 30://_30_追加地形
						t_mapViewX = eventData[i].command[1];//	_01_コマンド:マップオブジェクトナンバー
						t_mapViewY = eventData[i].command[2];//	_02_データ:データ 非負数で認識
						mapViewCTRL.SetMapObjectActive(t_mapViewX, t_mapViewY);
						
						// Map object command[1] owns bit command[1] of scriptMapState. The bit is
						// cleared first and then added back only for value 1, so adding works like
						// OR. Object 3 with value 1 turns 0b0001 into 0b1001.
						t_study1 = (1<<t_mapViewX);
						t_study2 = ~t_study1;
						if(t_mapViewY == 1){
							gameSystemWork.scriptMapState = (gameSystemWork.scriptMapState & t_study2) + t_study1;
						}
						else{
							gameSystemWork.scriptMapState = (gameSystemWork.scriptMapState & t_study2);
						}
						break;
					
					//マップBG, カーソル　フェイドアウト
					case 31://_31_マップフェードアウト
						// Fades out and in count as waits, but mode 2000 moves on at its next call
						// without checking the transition.
						gameMapModePhase = 0;
						transitionCTRL.SetTransitionAnime(0, 0);
						m_flag++;
						break;
					//マップBG, カーソル　フェイドイン
					case 32://_32_マップフェードイン
						gameMapModePhase = 2000;
						transitionCTRL.SetTransitionAnime(0, 2);
						m_flag++;
						break;
						
					//キーユニットの向きを変更
					case 33://_33_キーユニットの向きを変更
						if(eventData[i].charaID_A >= 0){
							unit = unitManager.SearchWorkFromCharaID(eventData[i].charaID_A, 2);
							unit.SetMapDirection(eventData[i].command[1]);//_01_コマンド:向き番号
							m_flag++;
						}
						break;
					
					//アニメーションを変える
					case 34://_34_キーユニットのアニメーションを直接指定
						if(eventData[i].charaID_A >= 0){
							unit = unitManager.SearchWorkFromCharaID(eventData[i].charaID_A, 2);
							unit.PlayUnitAnime(eventData[i].command[1], 0);//_01_コマンド:アニメ番号
						}
						break;
					
					case 35://_35_指定フレームだけスクリプトを止める
						// The pause length goes into waitFlame. This method only sets it, and mode
						// 2000 moves on at its next call.
						waitFlame = eventData[i].command[1];
						m_flag++;
						break;
					
					case 36://_36_ユニットの色を変える
						if(eventData[i].charaID_A >= 0){
							unit = unitManager.SearchWorkFromCharaID(eventData[i].charaID_A, 2);
							unit.SetScriptUnitColor(eventData[i].command[1]);//_01_コマンド:色番号
						}
						break;
					
					case 37://_37_ユニットの形態効果を無視するかどうか
						if(eventData[i].charaID_A >= 0){
							unit = unitManager.SearchWorkFromCharaID(eventData[i].charaID_A, 2);
							unit.SetScriptUnitIgnore(eventData[i].command[1]);//_01_コマンド:0or1
						}
						break;
						
					case 38://_38_エンディング
						// After the fade, mode 2000 sets scene 1000 without moving scriptIndex.
						gameSystemWork.endingNumber = eventData[i].command[1];
						gameMapModePhase = 2000;
						transitionCTRL.SetTransitionAnime(0, 2);
						m_flag++;
						break;
						
					case 14://_14__39__40 有効なユニットをリストにして、スクリプト内で逐一参照することで、コマンドの実行対象にする
					case 39://_39
					case 40://_40
						// Cases 14, 39 and 40 build a temporary list from this unit's children and
						// change their visibility: mode 1 for 14, 0 for 39, 2 for 40. count is
						// reused here to hold results.
						unit = unitManager.SearchWorkFromCharaID(
							eventData[i].charaID_A,
							2
						);
						// command[2] picks the list slot, and values outside 0 to 2 become 0.
						count = eventData[i].command[2];//	ユニットリストの上限適用外に設定した場合
						if(count <= -1 || count >= 3){
							count = 0;
						}
						
						if(unit == null){
							break;
						}
						// Only command 14 passes child selector 1. The others pass 0.
						if(eventData[i].command[0] == 14){//	演出つきのとき
							count = unitManager.MakeUnitListByParent(
								unit,						//起点となるユニット番号
								count,						//_02_データ:ユニットリスト配列番号
								1							//対象となる子ユニットの指定
							);
						}
						else{
							count = unitManager.MakeUnitListByParent(
								unit,						//起点となるユニット番号
								count,						//_02_データ:ユニットリスト配列番号
								0							//対象となる子ユニットの指定
							);
						}
							
						// An empty list, like a missing parent unit, ends the entry at once
						// without waiting.
						if(count <= 0){
							break;
						}
							
						// With no display (command[1] 0 or less), every unit in the list changes
						// in this call. Each ChangeVisibilityUnitListOnTemp call works on the list
						// head and returns what is left, and the loop ends at 0. Otherwise
						// m_flag=2 sends the entry to mode 3000, which handles one unit per call.
						if(eventData[i].command[1] <= 0){//データの表示なしのとき
							while(count >= 1){
								if(eventData[i].command[0] == 14){
									DeleteUnitMoveRange(unitManager.GetUnitListOnTemp(0), 0);
								}
								
								if(eventData[i].command[0] == 39){
									count = unitManager.ChangeVisibilityUnitListOnTemp(0);
								}
								if(eventData[i].command[0] == 14){
									count = unitManager.ChangeVisibilityUnitListOnTemp(1);
								}
								if(eventData[i].command[0] == 40){
									count = unitManager.ChangeVisibilityUnitListOnTemp(2);
								}
								if(count <= 0){
									break;
								}
							}
						}
						else{//演出ありのとき
							m_flag = 2;
						}
						break;

						
					//実績開放
					case 41://_41_ps4実績開放
						// The unlock is only requested while GetTrophy returns 0.
						if(StWork.Ps4_trophy.GetTrophy(eventData[i].command[1]) == 0){//_01_コマンド:実績ID
							StWork.Ps4_trophy.UnlockTrophy(eventData[i].command[1]);//	初回解放時のみ
						}
						break;
					
					//キーユニットを待機させる
					case 42://_42_ひとつ前にセットしたキーユニットを強制で待機状態にする
						// Forced waiting only applies to a selected unit whose state is 1.
						if(selectedUnitCTRL != null && selectedUnitCTRL.GetState() == 1){
							selectedUnitCTRL.SetMoveState(3);
						}
						break;
						
					//スクリプト上で効果音
					case 43://_43_シナリオ中の効果音
						soundCTRL.Audio_PlaySE(eventData[i].command[1]);
						break;
						
					//スクリプト上でレベルアップ
					case 44:	//_44_シナリオ中のCPとレベルの増加
						unit = null;
						if(eventData[i].charaID_A >= 0){
							// This case searches with mode 0 and falls back to charaID_B when
							// charaID_A is not given.
							unit = unitManager.SearchWorkFromCharaID(eventData[i].charaID_A, 0);
						}
						else if(eventData[i].charaID_B >= 0){
							unit = unitManager.SearchWorkFromCharaID(eventData[i].charaID_B, 0);
						}
						
						if(unit != null){
							// Levels are added only while the current level is below command[2].
							// Each level brings 5 CP, so command[1]=2 adds 10 CP and 2 levels.
							if(unit.GetLevel() < eventData[i].command[2]){
								unit.AddClassPoint(5 * eventData[i].command[1]);
								unit.AddLevel(eventData[i].command[1]);
							}
						}
						break;
						
					//スクリプト上で自キャラとレベルを合算
					case 45://_45_シナリオ中のレベル同期
						// Copies the protagonist's level, looked up by name as in case 8, onto the
						// charaID_A unit. If the protagonist is not found, nothing changes.
						if(eventData[i].charaID_A >= 0){
							if(gameSystemWork.gameSelect == 1){
								t_study1 = unitManager.GetCharactorNumber("レディン");
							}
							else{
								t_study1 = unitManager.GetCharactorNumber("エルウィン");
							}
							if(t_study1 <= -1){
								break;
							}
							unit = unitManager.SearchWorkFromCharaID(t_study1, 1);
							t_mapViewX = unit.GetLevel();
							unit = unitManager.SearchWorkFromCharaID(eventData[i].charaID_A, 2);
							unit.SetLevel(t_mapViewX);
						}
						break;
						
					case 46://_46_特殊演出OBJ
						if(eventData[i].charaID_A >= 0){
							unit = unitManager.SearchWorkFromCharaID(eventData[i].charaID_A, 2);
							
							// The effect is placed from the unit's view position: x plus 60, and y
							// plus 180 for IDs below 20 or plus 120 otherwise, with y negated.
							// View (300,240) and ID 5 give (360,-420,0).
							t_mapViewX = unit.GetMapViewX();
							t_mapViewY = unit.GetMapViewY();
							
							if(eventData[i].command[1] < 20){
								t_mapViewY += 180;
							}
							if(eventData[i].command[1] >= 20){
								t_mapViewY += 120;
							}
							effectManager.PlayEffect(
								(int)eventData[i].command[1],//_01_コマンド:演出ID
								new Vector3(
									t_mapViewX + 60,
									-t_mapViewY,0
								),
								mapScreenOBJ,
								1,
								0
								);
						}
						// The wait is counted even when no unit was given. Mode 2000 then waits
						// until CheckEffectPlay drops below 1.0.
						m_flag++;
						break;
					}
					
					//スクリプト　遷移先の指定
					if(m_flag != 0){
						// The break leaves the loop before scriptIndex moves, so the waiting mode
						// sees this same entry.
						if(m_flag == 1){
							gameSystemWork.scriptMode = 2000;//　　_1_1
						}
						else{
							gameSystemWork.scriptMode = 3000;//　　_1_2
						}
						break;
					}
				}
				// Only entries that did not ask to wait move the index within the loop.
				gameSystemWork.scriptIndex++;
			}
			break;
			
			
		//スクリプト表示終了待ち
		case 2000:
			// Here m_flag means "entry finished". When it is set, the index moves on and mode 1000
			// resumes.
			m_flag = 0;
			
			t_study1 = gameSystemWork.scriptNumber+gameSystemWork.scriptIndex;
			switch(eventData[t_study1].command[0]){
			case 0:
				if(effectManager.CheckEffectPlayNonBlock() > 0.8f){
					gameMapModePhase = 2000;
					transitionCTRL.SetTransitionAnime(0, 2);
					gameSystemWork.scriptMode = 3000;
				}
				break;
			case 1:
				break;
			case 2:
				// Window state 10 or 11 carries a cursor target. 10 moves the cursor through scene
				// 13, and 11 snaps the cursor and sets the window back to state 1. 0 restores the
				// BGM volume and finishes, and 3 finishes without restoring it.
				t_study2 = windowManager.GetMessageWindowState();
				
				if(t_study2 == 10 || t_study2 == 11){
					scriptMapCursol_X = windowManager.GetMessageCursolPosX();
					scriptMapCursol_Y = windowManager.GetMessageCursolPosY();
					if(t_study2 == 10){
						gameSystemWork.scriptScene = 13;
					}
					else{
						mapViewCTRL.ResetCursol(scriptMapCursol_X, scriptMapCursol_Y);
						windowManager.SetMessageWindowState(1);
					}
				}
				else if(t_study2 == 0){
					soundCTRL.Audio_VolumeBGM(savedata.config_BGMVolume);
					m_flag++;
				}
				else if(t_study2 == 3){
					m_flag++;
				}
				break;
			case 3:
				m_flag++;
				break;
			case 4:
				break;
			case 5:
				break;
			case 6:
				// An animated move is stepped by Update_ScriptMenu until it returns -1. Otherwise
				// eventWork[0] counts calls: at 0 effect 4 plays at the unit, at 1 to 3 it counts,
				// and at 4 the unit is hidden, moved and targeted by the cursor before mode 3000
				// takes over.
				if(eventData[t_study1].command[3] == 1){
					eventWork[0] = Update_ScriptMenu(eventWork[0]);
					if(eventWork[0] != -1){
						break;
					}
					m_flag++;
				}
				else{
					if(eventWork[0] == 0){
						unit = unitManager.SearchWorkFromCharaID(eventData[t_study1].charaID_A, 2);
						int mx = unit.GetMapViewX();
						int my = unit.GetMapViewY();
						SetMapEffect(4, mx, my, 0);
						DeleteUnitMoveRange(unit, 0);
						unitManager.MakeUnitMap(mapInfo, 0);
						eventWork[0]++;
					}
					else if(eventWork[0] >= 4){
						unit = unitManager.SearchWorkFromCharaID(eventData[t_study1].charaID_A, 2);
						unit.SetVisibility(0);
						unit.SetMapPos(eventData[t_study1].command[1], eventData[t_study1].command[2]);
						scriptMapCursol_X = eventData[t_study1].command[1];
						scriptMapCursol_Y = eventData[t_study1].command[2];
						gameSystemWork.scriptScene = 13;
						gameSystemWork.scriptMode = 3000;
						eventWork[0] = 0;
					}
					else{
						eventWork[0]++;
					}
				}
				break;
			case 7:
				// The newly listed units (state 2) get start state 1 for the command number, and
				// mode 3000 reveals them.
				unitManager.MakeUnitListByState(2);
				unitManager.SetUnitListStartState(1, gameSystemWork.scenarioNumber, eventData[t_study1].command[1]);
				gameSystemWork.scriptMode = 3000;
				break;
			case 8:
				// The start-state menu runs from state 100 until -1. The stored BGM then resumes,
				// and start state 3 is applied.
				eventWork[0] = Update_ScriptMenu(eventWork[0]);
				if(eventWork[0] != -1){
					break;
				}
				soundCTRL.Audio_PlayBGM(gameSystemWork.BGMNumber);
				m_flag++;
				unitManager.SetUnitListStartState(3, gameSystemWork.scenarioNumber, eventData[t_study1].command[1]);
				break;
			case 9:
				if(effectManager.CheckEffectPlay() >= 1.0f){
					break;
				}
				m_flag++;
				break;
			case 10:
				windowManager.ResetMessageWindow();
				// With bootOption 99 the result screen is skipped and the script goes straight to
				// scene 4000.
				if(StDebug.bootOption == 99){
					gameSystemWork.scriptScene = 4000;
					m_flag++;
					break;
				}
					
					
				unitManager.DeleteEnemyEntryUnit();
				unitManager.ResetUnitDead();
				unitList = unitManager.GetUnitListByState(2);
				// eventWork[0]=20000 is the start state of the result menu, which mode 3000 case
				// 10 steps.
				eventWork[0] = 20000;
				eventWork[1] = 0;
				eventWork[2] = 0;
				int mvpCharacter = -1;
				int mvpCount = -1;
				// The MVP is the first unit with the highest stage kill count, because the strict
				// comparison keeps earlier units on ties: kills [2,5,5] give index 1.
				for(int i=0; i<unitList.Count; i++){
					int sub_mvp = unitList[i].GetStageKillCount();
					if(sub_mvp <= mvpCount){
						continue;
					}
					mvpCharacter = i;
					mvpCount = sub_mvp;
				}
				windowManager.SetResultTop(unitList, mvpCharacter);
				playerUnitCTRL = unitList[mvpCharacter];
					
				int study_mapCount = gameSystemWork.scenarioIndex;
				// The MVP reward type comes from the current scenario's info. 1 adds CP, 2 gives a
				// skill, 3 gives magic and 4 sets a mercenary flag. Any other value gives nothing.
				switch(scenarioInfoData[study_mapCount].MVPReward){
				case 1://CP
					unitList[mvpCharacter].AddClassPoint(scenarioInfoData[study_mapCount].MVPRewardData);
				break;
				case 2://スキル
					unitList[mvpCharacter].LearnSkill(scenarioInfoData[study_mapCount].MVPRewardData);
				break;
				case 3://魔法
					unitList[mvpCharacter].LearnMagic(scenarioInfoData[study_mapCount].MVPRewardData);
				break;
				case 4://傭兵
					unitList[mvpCharacter].SetMercenaryTypeFlag(scenarioInfoData[study_mapCount].MVPRewardData);
				break;
				}
				gameSystemWork.scriptMode = 3000;

				break;
				
			case 15:
				break;
			case 16:
				break;
			case 17:
			case 18:
			case 19:
			case 20:
			case 21:
			case 22:
			case 26:
				// Input is ignored for the first 30 calls, counted in eventWork[1]. After that,
				// button (0,2) returning 1 closes the window.
				if(eventWork[1] >= 30){
					t_study2 = _sysCTRL.Get_Button(0, 2);
					if(t_study2 != 1){
						break;
					}
					windowManager.CloseSystemMessageWindow();
					m_flag++;
				}
				else{
					eventWork[1]++;
				}
				break;
				
			case 23:
				break;
				
			case 24:
				if(eventWork[1] >= 30){
					// A nonzero CursolMove result ends this call, so a choice is only confirmed on
					// a call when it returns 0.
					t_study2 = windowManager.CursolMove(13, 13, 0);
					if(t_study2 != 0){
						break;
					}
					
					t_study2 = _sysCTRL.Get_Button(0, 2);
					if(t_study2 != 1){
						break;
					}
					
					t_study2 = windowManager.GetCursolWork(13, 2);
					
					//アイテムフラグをセットなおして、ユニットの更新
					StWork.DelScenarioFlag(eventData[t_study1].command[2]+0);
					StWork.DelScenarioFlag(eventData[t_study1].command[2]+1);
					StWork.SetScenarioFlag(eventData[t_study1].command[2]+t_study2);
					soundCTRL.Audio_PlaySE(StSound.SE_CHECK_OK_M);
					windowManager.CloseSystemMessageWindow();
					m_flag++;
					
				}
				else{
					eventWork[1]++;
				}
				break;
			case 25:
				if(eventWork[1] >= 30){
					t_study2 = windowManager.CursolMove(14, 14, 0);
					if(t_study2 != 0){
						break;
					}
					
					t_study2 = _sysCTRL.Get_Button(0, 2);
					if(t_study2 != 1){
						break;
					}
					
					t_study2 = windowManager.GetCursolWork(14, 2);
					
					//アイテムフラグをセットなおして、ユニットの更新
					StWork.DelScenarioFlag(eventData[t_study1].command[2]+0);
					StWork.DelScenarioFlag(eventData[t_study1].command[2]+1);
					StWork.DelScenarioFlag(eventData[t_study1].command[2]+2);
					StWork.SetScenarioFlag(eventData[t_study1].command[2]+t_study2);
					soundCTRL.Audio_PlaySE(StSound.SE_CHECK_OK_M);
					windowManager.CloseSystemMessageWindow();
					m_flag++;
					
				}
				else{
					eventWork[1]++;
				}
				break;
				
			case 27:
				break;
				
			case 28:
				// The win/lose window has no input delay and closes on the first confirm press.
				t_study2 = _sysCTRL.Get_Button(0, 2);
				if(t_study2 != 1){
					break;
				}
				windowManager.CloseWinLoseWindow();
				m_flag++;
				break;
				
			case 29:
				break;
			case 30:
				break;
			case 31:
				// Cases 31, 32, 33 and 35 finish on their first call in this mode.
				m_flag++;
				break;
			case 32:
				m_flag++;
				break;
			case 33:
				m_flag++;
				break;
			case 34:
				break;
			case 35:
				m_flag++;
				break;
			case 36:
				break;
			case 37:
				break;
				
			case 38:
				windowManager.ResetMessageWindow();
				unitManager.ResetUnitDead();
				// The scene changes but m_flag stays 0, so scriptIndex does not move.
				gameSystemWork.scriptScene = 1000;
				break;
				
			case 14://_14_ユニットリストを作って逐一参照しなおしながらコマンド実行
			case 39://	_39
			case 40://	_40
				break;
				
			case 41:
			case 42:
				break;
			case 43:
				break;
				
			case 44:
			case 45:
				break;
				
			case 46:
				if(effectManager.CheckEffectPlay() >= 1.0f){
					break;
				}
				m_flag++;
				break;
			}
			
			if(m_flag != 0){
				gameSystemWork.scriptIndex++;
				gameSystemWork.scriptMode = 1000;
			}
			break;
		
			
		//スクリプト終了待ち
		case 3000:
			// Mode 3000 runs follow-up steps keyed to the current entry's command. Most entries
			// finish by moving scriptIndex on, setting mode 1000 and a 10-frame waitFlame.
			t_study1 = gameSystemWork.scriptNumber+gameSystemWork.scriptIndex;
			switch(eventData[t_study1].command[0]){
			case 0:
				if(effectManager.CheckEffectPlayNonBlock()  > 1.0f){
					if(StDebug.bootOption == 99){
						gameSystemWork.scriptScene = 4000;
					}
					else{
						gameSystemWork.scriptScene = 2000;
					}
				}
				break;
			case 1:
				break;
			case 2: 
				break;
			case 3:
				break;
			case 4:
				break;
			case 5:
				break;
			case 6:
				// Reappearance sequence: effect 4 at the unit's new position on count 0, then
				// counting, and on count 4 the unit is shown and the script moves on.
				if(eventWork[0] == 0){
					unit = unitManager.SearchWorkFromCharaID(eventData[t_study1].charaID_A, 2);
					int mx = unit.GetMapViewX();
					int my = unit.GetMapViewY();
					SetMapEffect(4, mx, my, 0);
				}
				else if(eventWork[0] >= 4){
					unit = unitManager.SearchWorkFromCharaID(eventData[t_study1].charaID_A, 2);
					DeleteUnitMoveRange(unit, 0);
					unit.SetVisibility(1);
					gameSystemWork.scriptIndex+= 1;
					gameSystemWork.scriptMode = 1000;
					waitFlame = 10;
				}
				eventWork[0]++;
				break;
			case 7:
			case 8:
				// command[2] above 0 is the reveal effect ID. t_flag/t_mapViewX hold the head
				// unit's map cell, and t_mapViewY/t_cursolY hold the cursor cell.
				t_study2 = eventData[t_study1].command[2];
				if(t_study2 > 0){
					t_flag = unitManager.GetUnitListOnTemp(0).GetMapPosX();
					t_mapViewX = unitManager.GetUnitListOnTemp(0).GetMapPosY();
					t_mapViewY = mapViewCTRL.GetCursolPosX();
					t_cursolY = mapViewCTRL.GetCursolPosY();
					if(t_flag != t_mapViewY || t_mapViewX != t_cursolY){
						// When the cursor is not yet on a category-0 head unit, the cursor is
						// moved there first. The reveal happens on a later call, once they match.
						if(unitManager.GetUnitListOnTemp(0).GetUnitCategory() == 0){
							//先頭ユニットに強制カーソル移動
							scriptMapCursol_X = t_flag;
							scriptMapCursol_Y = t_mapViewX;
							gameSystemWork.scriptScene = 13;
							unitManager.ChangeUnitLevelShowAll(gameSystemWork.gameUnitColor);
							t_mapViewX = 1;
							break;
						}
					}
					t_flag = unitManager.GetUnitListOnTemp(0).GetMapViewX();
					t_mapViewX = unitManager.GetUnitListOnTemp(0).GetMapViewY();
					SetMapEffect(t_study2, t_flag, t_mapViewX, 0);
					// One unit is revealed per call, and a result of 0 or less means the list is
					// done.
					t_mapViewX = unitManager.ChangeVisibilityUnitListOnTemp(0);
				}
				else{
					// Without an effect, every listed unit is revealed in this call.
					t_mapViewX = 1;
					while(t_mapViewX >= 1){
						t_mapViewX = unitManager.ChangeVisibilityUnitListOnTemp(0);
						if(t_mapViewX <= 0){
							break;
						}
					}
				}
				if(t_mapViewX <= 0){
					gameSystemWork.scriptIndex+= 1;
					gameSystemWork.scriptMode = 1000;
					waitFlame = 10;
				}
				break;
			case 9:
				break;
			case 10:
				// The result menu is stepped until it returns -1, and then the scene becomes 1000.
				eventWork[0] = Update_ScriptMenu(eventWork[0]);
				if(eventWork[0] != -1){
					break;
				}
				
				gameSystemWork.scriptScene = 1000;
				break;
				
			case 11:
				break;
			case 12:
				break;
			case 13:
				break;
			case 15:
				break;
			case 16:
				break;
			case 17:
				break;
			case 18:
				break;
			case 19:
				break;
			case 20:
				break;
			case 21:
				break;
			case 22:
				break;
			case 23:
				break;
			case 24:
				break;
			case 25:
				break;
			case 26:
				break;
			case 27:
				break;
			case 28:
				break;
			case 29:
				break;
			case 30:
				break;
			case 31:
				break;
			case 32:
				break;
			case 33:
				break;
			case 34:
				break;
			case 35:
				break;
			case 36:
				break;
			case 37:
				break;
			case 38:
				break;
			case 14://	_14_ユニットリストを作って逐一参照しなおしながらコマンド実行する
			case 39://	_39
			case 40://	_40
				
				// t_mapViewX starts at 0, so an empty list finishes the entry at once.
				t_mapViewX = 0;
				unit = unitManager.GetUnitListOnTemp(0);
				if(unit != null){
					t_flag = unit.GetMapPosX();
					t_mapViewX = unit.GetMapPosY();
					t_mapViewY = mapViewCTRL.GetCursolPosX();
					t_cursolY = mapViewCTRL.GetCursolPosY();
					// As in cases 7 and 8, the cursor is brought to a category-0 head unit before
					// it changes.
					if(t_flag != t_mapViewY || t_mapViewX != t_cursolY){
						if(unit.GetUnitCategory() == 0){
							//先頭ユニットに強制カーソル移動
							scriptMapCursol_X = t_flag;
							scriptMapCursol_Y = t_mapViewX;
							gameSystemWork.scriptScene = 13;
							t_mapViewX = 1;
							break;
						}
					}
					
					// The effect in command[1] only plays when command[3] is 0.
					if(eventData[t_study1].command[3] == 0){
						t_flag = unit.GetMapViewX();
						t_mapViewX = unit.GetMapViewY();
						SetMapEffect(eventData[t_study1].command[1], t_flag, t_mapViewX, 0);
					}

					if(eventData[t_study1].command[0] == 14){
						DeleteUnitMoveRange(unitManager.GetUnitListOnTemp(0), 0);
					}
					
					t_mapViewX = 0;
					if(eventData[t_study1].command[0] == 39){
						t_mapViewX = unitManager.ChangeVisibilityUnitListOnTemp(0);
					}
					if(eventData[t_study1].command[0] == 14){
						t_mapViewX = unitManager.ChangeVisibilityUnitListOnTemp(1);
					}
					if(eventData[t_study1].command[0] == 40){
						t_mapViewX = unitManager.ChangeVisibilityUnitListOnTemp(2);
					}
				}

				if(t_mapViewX <= 0){
					gameSystemWork.scriptIndex+= 1;
					gameSystemWork.scriptMode = 1000;
					waitFlame = 10;
				}
				break;
			case 41:
			case 42:
			case 43:
				break;
			case 44:
			case 45:
			case 46:
				break;
			}
			break;
			
		//シーンを離れる
		case 9000:
			// The mode stays 9000, so later calls keep clearing scriptScene until something
			// outside this method changes scriptMode.
			gameSystemWork.scriptScene = 0;
			break;
		}		
		
		// The returned mode lets the caller see, for example, that the script reached 9000.
		return gameSystemWork.scriptMode;
	}
}
