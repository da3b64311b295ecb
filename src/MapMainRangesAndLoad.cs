/*
 * Computes movement, command and attack ranges, checks scenario scripts, and loads, restores and
 * exits the map scene for the partial MapMain class. Initialize stores the shared managers and
 * resets gameSystemWork on a fresh start (mode 0). It finds the first event row of the current
 * scenario and calls MapLoad, which rebuilds the map view and mapInfo and restores gimmick bits
 * through MapGimmickSet. It then sets up the battle and magic scenes, BGM, cursor and item
 * markers. SetUnitMoveRange and SetUnitCommandRange fill gameLogic's two flag maps: Fmap for
 * reachable cells and Cmap for command or attack cells. EventCheck scans the scenario's event
 * rows, starts at most one script per call and sets that row's event flag, which later calls check
 * to skip it.
 */
using UnityEngine;
using System.Collections.Generic;

using GameCommon;

///<summary>
///    マップシーンの制御用メインルーチン
///    ・マップシーンの制御
///    ・その他、シーンに依存する機能
///    ・バトルワークの管理
/// </summary>
public partial class MapMain : MonoBehaviour {

	///<summary>
	///    移動可能領域を描画マップのタイルに設定する
	///         flag = 0:ワークにのみ領生成
	///         flag = 1:移動可能領域を描画マップのタイルに設定
	///         flag = 2:敵移動可能領域を描画マップのタイルに設定
	///                  移動可能な場所をまとめて設定する
	/// </summary>
	public void SetUnitMoveRange(UnitCTRL tmpunit, int mode, int flag)
	{
		int		check_posx, check_posy;
		int		rangemin, rangemax;
		int		i, n;
		int		posX, posY;
		int		parent_index;
		int[,]	tmpTile;
		int[,]	tileWork;
		List<UnitCTRL> childList;

		string	dbMap = string.Empty;	// デバッグ表示用
		string	dbCommand = string.Empty;	// デバッグ表示用

		// Both map offsets are zeroed before any range is built, whatever mode or flag is passed.
		tmpunit.SetMapOffsetX(0);
		tmpunit.SetMapOffsetY(0);

		//親ユニットを取得
		parent_index = tmpunit.GetUnitParent();

		//AIに使う場合は、基準位置を親ユニットに基づいて行う
		UnitCTRL	parent_unit	= null;
		// Only mode 1 with a parent (index 0 or more) takes this branch. The unit's own move
		// candidates are built, the parent's command area goes into Cmap, and Fmap is then cut
		// down to the overlap of the two.
		if (mode == 1 && parent_index >= 0)
		{
			//移動先の候補を作成
			n = tmpunit.GetMoveRange(1);
			// MoveRangeCheck builds the move candidates from the unit's move range, and the code
			// below reads them back through Fmap.
			gameLogic.MoveRangeCheck(tmpunit, 0, 0, null, n);

			//親ユニットを取得
			parent_unit = unitManager.GetUnitCTRL(parent_index);

			//親ユニットのコマンド範囲を基準にする
			n = tmpunit.GetAINumber();
			// check_posx is reused here as a radius, not a column. It starts at 0, becomes the AI
			// row's targetPosX when that row's moveFlag is 2, and then gains the parent's command
			// range. For example, targetPosX 3 and command range 4 give 7, and a total of 0 or
			// less is replaced by 2.
			check_posx = 0;
			if (AIData[n].moveFlag == 2)
			{
				check_posx = AIData[n].targetPosX;
			}
			check_posx = check_posx + parent_unit.GetCommandRange(1);
			if (check_posx <= 0)	check_posx = 2;

			//座標チェックは非解放で
			posX = parent_unit.GetMapPosX();
			posY = parent_unit.GetMapPosY();
			// Marks distances 1 up to that radius around the parent into Cmap, passing no unit,
			// unlike the later calls that pass tmpunit.
			unitManager.MakeGridRangeToFlagMap(0, 0, 1, check_posx, posX, posY, gameLogic.GetCmap(), 1, mapInfo, null);

			// Cells zeroed through tileWork below are zeroed in the array GetFmap returned.
			tileWork = gameLogic.GetFmap();

			// Debug dump with one character per cell and one line per row, showing the Fmap
			// picture first and the Cmap picture after it. dbMap and dbCommand are not cleared
			// afterwards, so in this branch the B log below repeats this picture ahead of the new
			// one.
			for (check_posy = 0; check_posy < mapInfo.mapSizeY; check_posy++)
			{
				for (check_posx = 0; check_posx < mapInfo.mapSizeX; check_posx++)
				{
					if (gameLogic.GetFmapGridData(check_posx, check_posy) == 0)		dbMap = dbMap + "□";
					else															dbMap = dbMap + "■";

					if (gameLogic.GetCmapGridData(check_posx, check_posy) == 0)		dbCommand = dbCommand + "□";
					else															dbCommand = dbCommand + "■";
				}
				dbMap		= dbMap		+ "\n";
				dbCommand	= dbCommand + "\n";
			}
			Debug.Log("[ ★★★★★ 索敵判定 A ] \n" + dbMap + "\n" + dbCommand);

			//コマンド範囲外のフィールド情報を消す
			for (check_posy = 0; check_posy < mapInfo.mapSizeY; check_posy++)
			{
				for (check_posx = 0; check_posx < mapInfo.mapSizeX; check_posx++)
				{
					//コマンド範囲内かつ移動可能なもの以外を消す
					if (gameLogic.GetCmapGridData(check_posx, check_posy) != 0 && gameLogic.GetFmapGridData(check_posx, check_posy) != 0)
					{
						continue;
					}
					// Reached when Cmap or Fmap is zero here. A reachable cell outside the
					// parent's area, or an in-area cell the unit cannot reach, becomes 0.
					tileWork[check_posy, check_posx] = 0;
				}
			}
		}
		//それ以外は、直接ユニットを参照
		else
		{
			//移動先の候補を作成
			n = tmpunit.GetMoveRange(1);
			// Without a parent, or outside mode 1, the move candidates stay unrestricted around
			// the unit itself.
			gameLogic.MoveRangeCheck(tmpunit, 0, 0, null, n);
		}

		//AIに使う場合は、フィールド場にいるユニットの位置をマークしておく
		if(mode == 1)
		{
			// Mode 1 clears from Fmap every cell occupied by a unit from GetUnitListByState(1), so
			// none of them starts an attack ring in the pass below. The grid is indexed [row y,
			// column x].
			tileWork	=  gameLogic.GetFmap();
			childList	=  unitManager.GetUnitListByState(1);
			n			=  childList.Count;
			for (i = 0; i < n; i++)
			{
				posX				= childList[i].GetMapPosX();
				posY				= childList[i].GetMapPosY();
				tileWork[posY, posX]	= 0;
			}
		}

		//移動先候補で親ユニットを使用していた場合は、親ユニットに変更しておく
		if (mode == 1 && parent_unit != null)
		{
			// The attack area is centred on the parent when the parent branch ran, and otherwise
			// on the unit's own cell.
			posX	= parent_unit.GetMapPosX();
			posY	= parent_unit.GetMapPosY();
		}
		else
		{
			posX	= tmpunit.GetMapPosX();
			posY	= tmpunit.GetMapPosY();
		}

		//移動域を作成
		rangemin	= tmpunit.GetAttackRange_MIN();
		// The unit's minimum and maximum attack distances set the inner and outer edge of every
		// ring marked below.
		rangemax	= tmpunit.GetAttackRange_MAX();

		//自分の移動域を作る
		//座標チェックは非解放で
		unitManager.MakeGridRangeToFlagMap(0, 0, rangemin, rangemax, posX, posY, gameLogic.GetCmap(), 1, mapInfo, tmpunit);

		//移動可能な場所からの攻撃範囲も加える
		//座標チェックを解放するので発見域が拡張される
		for (check_posy = 0; check_posy < mapInfo.mapSizeY; check_posy++)
		{
			for (check_posx = 0; check_posx < mapInfo.mapSizeX; check_posx++)
			{
				//移動可能な場所か確認する
				if (gameLogic.GetFmapGridData(check_posx, check_posy) <= 0)		continue;

				// Each cell with a positive Fmap value adds the same ring around itself, with the
				// flag argument 0 instead of 1. Cmap therefore ends up as the union of the base
				// ring and the rings from all reachable cells.
				unitManager.MakeGridRangeToFlagMap(0, 0, rangemin, rangemax, check_posx, check_posy, gameLogic.GetCmap(), 0, mapInfo, tmpunit);
			}
		}

		//描画タイルに反映する
		if (flag == 1 || flag == 2)
		{
			//自分の移動域
			if (flag == 1)
			{
				// Flag 1 draws Cmap and then Fmap to the map view. Flag 0 draws nothing and only
				// leaves the flag maps built.
				mapViewCTRL.SetTileFromFlagMap(0, 2, mapInfo.mapSizeX, mapInfo.mapSizeY, gameLogic.GetCmap());
				mapViewCTRL.SetTileFromFlagMap(0, 0, mapInfo.mapSizeX, mapInfo.mapSizeY, gameLogic.GetFmap(), 0);
			}
			//他のユニットの移動域、保存する
			else
			{
				// Flag 2 stores a merged copy only when DeleteUnitMoveRange(tmpunit, 0) returns 0,
				// GetUnitMoveRangeCount is below 10, and the unit's player type is 2 or higher;
				// otherwise nothing is stored.
				if (DeleteUnitMoveRange(tmpunit, 0) == 0 && GetUnitMoveRangeCount() < 10 && tmpunit.GetPlayerType() >= 2)
				{
					// A fresh array is made per call. Array.Copy copies the 2-D Cmap element by
					// element in row order, so Cmap must hold no more than mapSizeY × mapSizeX
					// elements.
					tmpTile		= new int[mapInfo.mapSizeY, mapInfo.mapSizeX];
					tileWork	= gameLogic.GetCmap();
					System.Array.Copy(tileWork, tmpTile, tileWork.Length);

					tileWork	= gameLogic.GetFmap();
					for (check_posy = 0; check_posy < mapInfo.mapSizeY; check_posy++)
					{
						for (check_posx = 0; check_posx < mapInfo.mapSizeX; check_posx++)
						{
							// Nonzero Fmap values overwrite the copied Cmap values. A cell with
							// Cmap 1 and Fmap 0 keeps 1, while Fmap 3 gives 3.
							if (tileWork[check_posy, check_posx] != 0)
							{
								tmpTile[check_posy, check_posx] = tileWork[check_posy, check_posx];
							}
						}
					}
					check_posx = tmpunit.GetUnitCTRLIndex();
					// The unit's control index picks one of the 160 slots Initialize creates, and
					// an index outside 0–159 drops the merged map.
					if (0 <= check_posx && check_posx < 160)
					{
						enemyTileWork[check_posx]	= tmpTile;
					}
				}
			}
		}

		//デバッグ表示
		for (check_posy = 0; check_posy < mapInfo.mapSizeY; check_posy++)
		{
			for (check_posx = 0; check_posx < mapInfo.mapSizeX; check_posx++)
			{
				if (gameLogic.GetFmapGridData(check_posx, check_posy) == 0)		dbMap = dbMap + "□";
				else															dbMap = dbMap + "■";

				if (gameLogic.GetCmapGridData(check_posx, check_posy) == 0)		dbCommand = dbCommand + "□";
				else															dbCommand = dbCommand + "■";
			}
			dbMap		= dbMap		+ "\n";
			dbCommand	= dbCommand + "\n";
		}
		// Logs the final Fmap and Cmap pictures after the attack pass.
		Debug.Log("[ ★★★★★ 索敵判定 B ] \n" + dbMap + "\n" + dbCommand);
	}

	///<summary>
	///    移動後のコマンド可能領域を描画マップのタイルに設定する
	/// </summary>
	public void SetUnitCommandRange(UnitCTRL tmpunit, int mode, int flag)
	{
		UnitCTRL	masterUnit;
		int			rangemin, rangemax;
		int			posX, posY;

		//基準となるユニット（部下なら指揮官）を取得
		posX	= tmpunit.GetUnitParent();
		if	(tmpunit.GetUnitCategory()	!= 0)	masterUnit	= unitManager.GetUnitCTRL(posX);
		else										masterUnit	= tmpunit;

		rangemax	= masterUnit.GetCommandRange(1);

		posX	= masterUnit.GetMapPosX();
		posY	= masterUnit.GetMapPosY();
		rangemin	= 1;
		// Marks distances 1 up to the master's command range around the master's cell into Cmap,
		// with no unit passed.
		unitManager.MakeGridRangeToFlagMap(0, 0, rangemin, rangemax, posX, posY, gameLogic.GetCmap(), 1, mapInfo, null);

		//描画タイルに反映する
		if (flag == 1)
		{
			// Only flag 1 draws the result; any other flag just leaves it in Cmap.
			mapViewCTRL.SetTileFromFlagMap(1, 1, mapInfo.mapSizeX, mapInfo.mapSizeY, gameLogic.GetCmap());
		}
	}

	/// <summary>
	///    魔法をユニットに適用する
	/// </summary>
	public void		SetMagicEffectUnit(UnitCTRL unitctrl, int magicnumber, int time)
	{
		//部下全てに適用する
		if (unitctrl.GetUnitCategory() == 0)
		{
			int i;
			// A category-0 unit passes the effect to each member index from GetUnitChild, for 0 up
			// to GetUnitMemberCount − 1. Every unit then receives the effect itself once at the
			// end.
			int		membercount	= unitctrl.GetUnitMemberCount();
			for (i = 0; i < membercount; i++)
			{
				UnitCTRL unitctrlbuf	= unitManager.GetUnitCTRL(unitctrl.GetUnitChild(i));
				unitctrlbuf.SetMagicEffect(magicnumber, time);
			}
		}
		//ユニット自身に適用する
		unitctrl.SetMagicEffect(magicnumber, time);
	}

	/// <summary>
	///   シナリオ終盤に発生するスクリプト「魔法発動」
	/// </summary>
	public int CheckScenarioSpecialEvent(int flag)
	{
		int 	result;
		int		i;
		int		plcount;


		result	= 0;
		// Runs only for gameSelect 2, scenario 5 and flag 0 or 100; every other call returns 0.
		if (gameSystemWork.gameSelect == 2 && gameSystemWork.scenarioNumber == 5)
		{
			if (flag == 0 || flag == 100)
			{
				int		checkPY, checkPX, checkTile;
				int		checkLine	= -1;

				//対象とするラインを判定
				for (i = 0; i < 10; i++)
				{
					if (((gameSystemWork.scriptMapState >> i) & 0x01) == 0)	continue;
					checkLine	= i * 2 + 1;
				}

				if (checkLine >= 0)
				{
					// unitList is the shared list that Initialize fills from GetUnitListByState(1)
					// when it resumes a map (mode other than 0).
					plcount	= unitList.Count;
					// プレイヤーユニット検索
					for (i = 0; i < plcount; i++)
					{
						// 生存しているユニットのみを対象とする
						if (unitList[i].GetState() != 1)		continue;
						checkPX	= unitList[i].GetMapPosX();
						checkPY	= unitList[i].GetMapPosY();

						//判定ラインより下にいたら、見ない
						if (unitList[i].GetMapPosY() >  checkLine)			continue;
						//指定地形では魔法は発動しない
						checkTile	= mapInfo.attribute[checkPY, checkPX];
						// Units on rows 0 through checkLine are hit unless their attribute cell is
						// 33, 34 or 35.
						if (checkTile == 33 || checkTile == 34 || checkTile == 35)		continue;

						//指定ライン以内の場所にいたら・・・魔法をかける
						unitList[i].SetState(3);
						// A hit unit gets state 3 and 0 HP. Each MakeScenarioMagicSceneInfo call
						// receives the running count, starting at 0, and magicSceneInfo keeps what
						// the last call returned.
						unitList[i].SetHP(0);
						magicSceneInfo	= battleSceneManager.MakeScenarioMagicSceneInfo(result, unitManager.GetMagicData(3), null, unitList[i]);
						result	= result + 1;
					}
				}
			}
		}
		// Returns how many units were hit, which is 0 when no line is set or no unit qualifies.
		return result;
	}

	///<summary>
	///    シナリオのスクリプトが発動するかチェックする
	///         timing:チェックするタイミング
	/// </summary>
	public int EventCheck(int timing)
	{
		int				i, j;
		int				x, y;
		int				k, n;
		int				checkUnit;
		UnitCTRL		unitCTRL;

		// Script state is cleared first, so a call that fires nothing returns 0 and leaves
		// scriptNumber at -1.
		gameSystemWork.scriptScene	= 0;
		gameSystemWork.scriptMode	= 0;
		gameSystemWork.scriptNumber	= -1;
		gameSystemWork.scriptIndex	= 0;

		// Rows are scanned from scriptTop, and the loop stops at the first row of another
		// scenario, so each scenario's rows must be stored contiguously.
		for (i = gameSystemWork.scriptTop; i < eventDataCount; i++)
		{
			//シナリオ番号の確認
			if (eventData[i].scenarioNumber != gameSystemWork.scenarioNumber)		break;

			//タイミング種別：-1以下は手動起動
			if (eventData[i].checkTiming	<= -1)	 continue;

			// x becomes 1 when the row's checkTiming is accepted for the caller's timing. Timing 1
			// accepts 1, 10 and 11; 2 accepts 2 and 10; 3 accepts 3; 4 accepts 4, 7, 8, 9, 10, 11,
			// 13 and 14; 5 and 12 accept 5 and 6. Any other timing matches nothing, and a row with
			// checkTiming 10 fits timings 1, 2 and 4.
			x		= 0;
			y		= eventData[i].checkTiming;
			switch(timing)
			{
				case 1:
					if (y == 1 || y == 10 || y == 11)	x++;
					break;
				case 2:
					if (y == 2 || y == 10)				x++;
					break;
				case 4:
					if (y == 4 || y == 7 || y == 9 || y == 8 || y == 10 || y == 11 || y == 13 || y == 14) x++;
					break;
				case 3:
					if (y == 3)							x++;
					break;
				case 5:
					if (y == 5 || y == 6)				x++;
					break;
				case 12:
					if (y == 5 || y == 6)				x++;
					break;
			}

			// A row goes on only if its timing fits, its event flag is 0, and its turn and phase
			// are each -1 or current. checkFlag_ON, unless -1, must read nonzero, and
			// checkFlag_OFF, unless -1, must not read 1.
			if (x == 0)									continue;

			//演出済みルートの確認
			if (StWork.GetEventFlag(eventData[i].eventNumber) != 0)		continue;

			//ターン数が指定されていて、なおターンが会わない場合は見ない
			if (eventData[i].checkTurn != -1 && eventData[i].checkTurn != gameSystemWork.gameTurn)
				continue;

			//フェイズ数が指定されていて、なおフェイズが会わない場合は見ない
			if (eventData[i].checkPhase != -1 && eventData[i].checkPhase != gameSystemWork.gamePhase)
				continue;

			//指定したフラグがONにならなければ見ない
			if (eventData[i].checkFlag_ON != -1)
				if (StWork.GetScenarioFlag(eventData[i].checkFlag_ON) == 0)
					continue;

			//指定したフラグがOFFにならなければ見ない
			if (eventData[i].checkFlag_OFF != -1)
				if (StWork.GetScenarioFlag(eventData[i].checkFlag_OFF) == 1)
					continue;

			//発動条件：ゲームオーバー・・・プレイヤーの生存ユニットが０である
			if (eventData[i].checkTiming	== 13 && unitManager.CheckUnitCountByPlayer(0) != 0)
				x	= 0;

			//発動条件：ユニット死亡によるゲームクリア・・・プレイヤー以外の生存ユニットが０である
			if (eventData[i].checkTiming	== 9 && unitManager.CheckUnitCountByPlayer(2) != 0)
				x	= 0;
			// Timing 9 needs both CheckUnitCountByPlayer(2) and CheckUnitCountByPlayer(3) to be 0,
			// and timing 13 needs CheckUnitCountByPlayer(0) to be 0.
			if (eventData[i].checkTiming	== 9 && unitManager.CheckUnitCountByPlayer(3) != 0)
				x	= 0;

			//発動条件：ユニットの同行判定
			if (eventData[i].checkTiming	== 8)
			{
					//指定が０以下の場合は生存判定
					if (eventData[i].command[1] <= -1)
					{
						// With command[1] at -1 or below, mode 0 of CheckUnitBeSide must return
						// nonzero. Otherwise the mode 1 value must not exceed command[1], so
						// command[1] 3 passes for 2 or 3 and fails for 4.
						if (unitManager.CheckUnitBeSide(0, eventData[i].charaID_A, eventData[i].charaID_B) == 0)
							x	= 0;
					}
					//指定値を超えているか判定
					else
					{
						y	= unitManager.CheckUnitBeSide(1, eventData[i].charaID_A, eventData[i].charaID_B);
						if (y > eventData[i].command[1])
							x	= 0;
					}
			}

			//発動条件：攻撃
			//片方ないし両者を指定
			if (eventData[i].checkTiming	== 6)
			{
					//CharaIDから取得する
					unitCTRL		= unitManager.SearchWorkFromCharaID(eventData[i].charaID_A, 1);
					// Timing 6 needs the charaID_A unit, looked up with argument 1, to exist and
					// be in state 3.
					if (unitCTRL == null)
					{
						x	= 0;
					}
					else
					{
						if (unitCTRL.GetState() != 3)	x	= 0;
						//もう片方を指定
						if (eventData[i].charaID_B >= 0)
						{
							// j and y stay -1 unless charaID_B equals the selected unit's
							// character index or, except at timing 12, the target unit's. The row
							// fails when neither matches.
							j	= -1;
							y	= -1;
							checkUnit		= eventData[i].charaID_B;
							unitCTRL		= unitManager.SearchWorkFromCharaID(checkUnit, 1);
							if (unitCTRL != null)
							{
								j	= selectedUnitCTRL.GetCharactorIndex();
								if (checkUnit != j)	j = -1;
								if (timing != 12)
								{
									y	= targetUnitCTRL.GetCharactorIndex();
									if (checkUnit != y)	y = -1;
								}
								//どっちも違った場合は見ない
								if (j == -1 && y == -1)	x	= 0;
							}
							else
							{
								x	= 0;
							}
						}
					}
			}

			//発動条件：選択ユニット、対象ユニット
			//片方ないし両者を指定
			if (eventData[i].checkTiming	== 3 || eventData[i].checkTiming	== 5)
			{
					//選択ユニットを指定
					checkUnit		= eventData[i].charaID_A;
					// A negative charaID_A skips this test. Otherwise n is the character data
					// number of the selected unit, or of its parent when its category is nonzero.
					// A parent or unit not in state 1 gives -1, which never equals a non-negative
					// ID, and a missing or state -1 selected unit also fails.
					if (checkUnit >= 0)
					{
						if (selectedUnitCTRL != null)
						{
							if (selectedUnitCTRL.GetState() != -1)
							{
								if (selectedUnitCTRL.GetUnitCategory() != 0)
								{
									n	= selectedUnitCTRL.GetUnitParent();
									unitCTRL		= unitManager.GetUnitCTRL(n);
									if (unitCTRL != null && unitCTRL.GetState() == 1)
									{
										n	= unitCTRL.GetCharactorDataNumber();
									}
									else
									{
										n	= -1;
									}
								}
								else
								{
									if (selectedUnitCTRL.GetState() == 1)
									{
										n	= selectedUnitCTRL.GetCharactorDataNumber();
									}
									else
									{
										n	= -1;
									}
								}
								if (checkUnit != n)		x		= 0;
							}
							else
							{
								x	= 0;
							}
						}
						else
						{
							x	= 0;
						}
					}
					checkUnit		= eventData[i].charaID_B;
					if (checkUnit >= 0)
					{
						//魔法発動時以外は、targetUnitCTRLを見る
						if (timing == 12)
						{
							// At timing 12, charaID_B is matched through GetMagicDeadCount on
							// magicSceneInfo instead of the target unit, and a count of 0 fails
							// the row.
							n		= GetMagicDeadCount(magicSceneInfo, 2, checkUnit);
							if (n == 0)			x		= 0;
						}
						else
						{
							// Repeats the selected-unit test above with targetUnitCTRL.
							if (targetUnitCTRL != null)
							{
								if (targetUnitCTRL.GetState() != -1)
								{
									if (targetUnitCTRL.GetUnitCategory() != 0)
									{
										n	= targetUnitCTRL.GetUnitParent();
										unitCTRL		= unitManager.GetUnitCTRL(n);
										if (unitCTRL != null && unitCTRL.GetState() == 1)
										{
											n	= unitCTRL.GetCharactorDataNumber();
										}
										else
										{
											n	= -1;
										}
									}
									else
									{
										if (targetUnitCTRL.GetState() == 1)
										{
											n	= targetUnitCTRL.GetCharactorDataNumber();
										}
										else
										{
											n	= -1;
										}
									}
									if (checkUnit != n)		x		= 0;
								}
								else
								{
									x	= 0;
								}
							}
							else
							{
								x	= 0;
							}
						}
					}
			}

			//発動条件：選択ユニット（CharaID指定）
			//	CharaID(charaID_A)、HP割合(command[1])
			if (eventData[i].checkTiming	== 2 || eventData[i].checkTiming	== 4)
			{
					checkUnit		= eventData[i].charaID_A;
					// The selected unit must exist, be in state 1 and carry charaID_A. At timing
					// 4, a command[1] from 0 to 100 also caps GetHP_Per: with 30, a value of 25
					// passes and 40 fails, while values outside 0–100 skip the HP test.
					if (checkUnit >= 0)
					{
						if (selectedUnitCTRL != null)
						{
							if (selectedUnitCTRL.GetState() == 1)
							{
								n	= selectedUnitCTRL.GetCharactorDataNumber();
								if (checkUnit != n)
								{
									x		= 0;
								}
								else if (eventData[i].checkTiming == 4 && eventData[i].command[1] >= 0 && eventData[i].command[1] <= 100)
								{
									if (selectedUnitCTRL.GetHP_Per() > eventData[i].command[1])
									{
										x	= 0;
									}
								}
							}
							else
							{
								x	= 0;
							}
						}
						else
						{
							x	= 0;
						}
					}
			}

			//発動条件：人物の移動
			if (eventData[i].checkTiming	== 7)
			{
					//座標指定がなかったら発動しない
					if (eventData[i].command[2] <= -1)
					{
						// A command[2] of -1 or below always fails timing 7.
						x	= 0;
					}
					else
					{
						unitCTRL		= unitManager.SearchWorkFromCharaID(eventData[i].charaID_A, 2);
						if (unitCTRL == null)
						{
							x	= 0;
						}
						else
						{
							// command[2] and command[3] each pack two numbers as a × 100 + b, so
							// 1203 gives 12 and 3. The four parts go to CheckMapPos, and a return
							// of 0 fails the row.
							j	= eventData[i].command[2]	/ 100;
							y	= eventData[i].command[2]	% 100;
							k	= eventData[i].command[3]	/ 100;
							n	= eventData[i].command[3]	% 100;
							j	= unitCTRL.CheckMapPos(j, y, k, n);
							if (j == 0)		x	= 0;
						}
					}

			}

			//発動条件：他ユニットの移動
			//指定座標部にユニットが移動したら発火
			if (eventData[i].checkTiming	== 14)
			{
				// Timing 14 unpacks the same two fields and needs CheckUnitPosByPlayer(0, ..., 1)
				// to return more than 0.
				j	= eventData[i].command[2]	/ 100;
				y	= eventData[i].command[2]	% 100;
				k	= eventData[i].command[3]	/ 100;
				n	= eventData[i].command[3]	% 100;
				j	= unitManager.CheckUnitPosByPlayer(0, j, y, k, n, 1);
				if (j <= 0)				x	= 0;
			}

			//発動条件：シナリオクリア
			if (eventData[i].checkTiming	== 11)
			{
				// Timing 11 needs scenarioClear to be nonzero.
				if (gameSystemWork.scenarioClear	== 0)	x	= 0;
			}

			//発動可能ではない
			if (x == 0)							continue;

			//発動条件を満たしているので発動
			StWork.SetEventFlag(eventData[i].eventNumber);
					
			//スクリプト発動
			gameSystemWork.scriptScene	= 10;
			// scriptNumber is the row index plus one, so row 0 becomes 1 and -1 is left to mean no
			// script.
			gameSystemWork.scriptNumber	= i + 1;

			//スクリプト発動時にミニマップが表示されていたら閉じる
			if (gameSystemWork.gameMiniMap == 1)
			{
				windowManager.CloseMiniMap();
			}

			// Only the first passing row in table order fires per call.
			break;
		}

		// Returns 10 when a script was started and 0 otherwise.
		return gameSystemWork.scriptScene;
	}


	/// <summary>
	///    座標チェック・・・主に移動先がいるかどうかの確認用
	///         左右上下に他陣営のユニットがいるかどうか
	///         いたら　0
	///         いなかったら　1
	/// </summary>
	public int MapUnitCheck(UnitCTRL targetunit)
	{
		// Neighbour offsets as (dx, dy), checked in the order (0,-1), (1,0), (0,1), (-1,0).
		int		[,]	checkdata	= new int[,]{{0, -1}, {1, 0}, {0, 1}, {-1, 0}};
		int		i, j, unitindex, checkx, checky;
		int		checkresult;
		int		posX, posY;

		checkresult	= 1;

		posX	= targetunit.GetMapPosX();
		posY	= targetunit.GetMapPosY();

		for (i = 0; i < 4; i++)
		{
			checkx	= posX + checkdata[i, 0];
			checky	= posY + checkdata[i, 1];
	
			// Neighbours outside 0–29 on either axis are skipped; the bound is a fixed 30, not
			// mapInfo's size.
			if (checkx < 0 || checky < 0 || checkx >= 30 || checky >= 30)
			{
				continue;
			}
	
			//配置データからユニットを見つけてくる
			unitindex	= mapInfo.unitLocation[checky, checkx]; 
			// A location value of -1 or below means no unit stands on that cell.
			if (unitindex <= -1)
			{
				continue;
			}
	
			//ユニットワークからユニットを見つけてくる
			UnitCTRL unitctrl	= unitManager.GetUnitCTRL(unitindex); 
			if (unitctrl == null)
			{
				continue;
			}
	
			//見つかったユニットと同じ陣営だったら見ない
			if (unitctrl.CheckPlayerType(targetunit) == 1)	j	= 1;
			else	j	= 0;
	
			// The first neighbour for which CheckPlayerType does not return 1 sets the result to 0
			// and ends the scan, and a unit with no such neighbour keeps 1.
			if (j != 1)
			{
				checkresult	= 0;
				break;
			}

		}
		return checkresult;
	}

	/// <summary>
	///    マップのイベントで使われるギミック等の初期化
	/// </summary>
	public void MapGimmickSet(int mode)
	{
		int		j;
		int		maxcount;

		//マップ初期化においてはギミックの状態を全OFF
		if (mode == 0)
		{
			unitManager.SetScreenObject(mapCharaScreenOBJ);
			// Mode 0 points unitManager at the map's sprite screen and clears every gimmick bit.
			gameSystemWork.scriptMapState	= 0;
		}
		//再表示の場合は保存された状態に戻す
		else
		{
			unitManager.ReSetScreenObject(mapCharaScreenOBJ);
			maxcount	= mapViewCTRL.SetMapObjectCount();
			// Other modes restore each map object j below SetMapObjectCount's value from bit j of
			// scriptMapState: a set bit makes it active and a clear bit inactive. For example,
			// scriptMapState 5 activates objects 0 and 2.
			for (j = 0; j < maxcount; j++)
			{
				if (((gameSystemWork.scriptMapState >> j) & 0x01) == 0)
				{
					mapViewCTRL.SetMapObjectActive(j, 0);
				}
				else
				{
					mapViewCTRL.SetMapObjectActive(j, 1);
				}
			}
		}
	}

	/// <summary>
	///    マップのアイテム箇所の初期化
	/// </summary>
	public void MapItemSet()
	{
		int		i;
		for(i = 0; i < 4; i++)
		{
			// Slots still at -1 hold no item. A marker is shown while its scenario flag reads 0
			// and hidden once it reads anything else.
			if (itemLightData[i] <= -1)	continue;
			if (StWork.GetScenarioFlag(itemLightData[i])	== 0)
			{
				mapViewCTRL.SetItemObjectActive(i, true);
			}
			else
			{
				mapViewCTRL.SetItemObjectActive(i, false);
			}
		}
	}

	/// <summary>
	///    戦闘マップをロードし直す
	/// </summary>
	public void MapLoad(int mode)
	{
		int i;
		// scenarioIndex selects the scenarioInfoData entry whose map file and map number are
		// loaded.
		i	= gameSystemWork.scenarioIndex;

		//既にマップが存在していたら・・・
		if (mapViewOBJ != null)
		{
			//次の場面に行く前に一回は抹殺
			unitManager.SetMapViewCTRL(null);
			// Before the old map goes, unitManager is detached from its view and pointed at the
			// window manager's object. The view is unloaded and its reference cleared before its
			// GameObject is destroyed.
			unitManager.SetScreenObject(windowManager.GetObject());
			unitManager.ReSetScreenObject(windowManager.GetObject());
			//CTRLは先に消しとく
			if (mapViewCTRL != null)
			{
				mapViewCTRL.unLoadMap();
				mapViewCTRL	= null;
			}
			Destroy(mapViewOBJ);
		}

		//プレファブのオブジェクト化
		GameObject prefab = (GameObject)Resources.Load("prefab/MapViewCTRL");
		mapViewOBJ	= Instantiate(prefab) as GameObject;
		mapViewCTRL	= mapViewOBJ.GetComponent<MapViewCTRL>();

		mapViewCTRL.SetLocalPos(new Vector3(-960, 540, 0));

		//データを貼り付けて作りなおし
		mapViewCTRL.Initialize(_sysCTRL, sspMasterOBJ, scenarioInfoData[i].mapFileName, scenarioInfoData[i].mapNumber);

		mapScreenOBJ		= mapViewCTRL.GetMapScreenOBJ();
		mapCharaScreenOBJ	= mapViewCTRL.GetSpriteScreenOBJ();

		// mapInfo is replaced by the new map's data. The gimmick restore and the final
		// SetMapViewCTRL run only after it and both screen objects are in place.
		mapInfo				= mapViewCTRL.GetMapInfo();

		//スクリプト用ギミックの状態を設定する
		MapGimmickSet(mode);

		unitManager.SetMapViewCTRL(mapViewCTRL);
	}

	/// <summary>
	/// Polls a cursor window once per call and returns -1 while nothing is decided, 0 for cancel
	/// and 1 for confirm. Mode 1 or more plays a sound, 2 or more also sets gameMapModePhase to
	/// 2000 and starts a transition, and 3 or more fades the BGM over one second.
	/// </summary>
	public int SelectorSub(int mode)
	{
		int		result;
		int		localcheck;
		int		buttonOK, buttonCancel;

		result	= -1;

		// Buttons are read only when CursolMove returns 0.
		localcheck	= windowManager.CursolMove(42, 42, 0);
		if (localcheck == 0)
		{
			buttonOK		= _sysCTRL.Get_Button(0, 2);
			buttonCancel	= _sysCTRL.Get_Button(0, 1);
			//決定系キー押してるかチェック
			if (buttonOK	== 1 || buttonCancel	== 1)
			{
				localcheck	= windowManager.GetCursolWork(42, 1);
				// Cancel, or confirm while cursor item 1 is selected, gives 0.
				if (buttonCancel	== 1 || localcheck == 1)
				{
					result	= 0;
					windowManager.CloseMiniMessageWindow();
					if (mode >= 1)
					{
						soundCTRL.Audio_PlaySE(StSound.SE_CANCEL_A);
					}
				}
				else if (buttonOK == 1 || localcheck == 0)
				{
					// Reached only with confirm pressed and the cursor not on item 1.
					result	= 1;
					windowManager.CloseMiniMessageWindow();
					if (mode >= 1)
					{
						soundCTRL.Audio_PlaySE(StSound.SE_CHECK_OK_L);
						if (mode >= 2)
						{
							//（確定後は）ゲーム終了へ
							gameMapModePhase	= 2000;
							transitionCTRL.SetTransitionAnime(0, 2);
							if (mode >= 3)
							{
								soundCTRL.Audio_FadeOutBGM(1.0f);
							}
						}
					}
				}
			}
		}

		return result;
	}

	/// <summary>
	///    マップシーンを抜ける（抜けるだけ！）
	/// </summary>
	public void ExitMapMain()
	{
		//描画モード変更は変更前にココで行う
		gameSystemWork.gameUnitColor	= 0;
		// gameUnitColor is set to 0 and the colour and level display are switched before the units
		// are reset.
		unitManager.ChangeUnitColor(2);
		unitManager.ChangeUnitLevelShowAll(2);

		windowManager.CloseMiniMap();
		windowManager.ResetMessageWindow();
		windowManager.ReSetMessageWindowSkipMode();

		//キャラクターなどの情報をリセットする
		unitManager.ReSetUnitWorkALL();
		// unitManager is detached from the map view and pointed at the window manager's object
		// before the view is destroyed, the same order MapLoad uses.
		unitManager.SetMapViewCTRL(null);

		unitManager.SetScreenObject(windowManager.GetObject());
		unitManager.ReSetScreenObject(windowManager.GetObject());
		
		//演出系破棄
		Destroy(battleSceneOBJ);
		Destroy(magicSceneOBJ);
		//マップを破棄する
		mapViewCTRL.unLoadMap();
		mapViewCTRL	= null;
		Destroy(mapViewOBJ);
		// Runs after the scene objects and map are destroyed, so their assets can be released.
		Resources.UnloadUnusedAssets();
	}

	///<summary>
	///   クラスの初期化
	///         ワークに値をセットする・・・セットだけ
	/// </summary>
	public void Initialize(int mode, _SystemCTRL _sys, SoundPlayerCTRL sound, TransitionCTRL transition, GameObject sspOBJ, SystemBackupData save, UnitManager unitmanager, WindowManager windowmanager, EffectManager effectmanager, ScenarioInfoData[] scenarioinfo, ScenarioUnitList[] scenariounitlist, int scenariounitlistcount, ScenarioEventData[] eventdata, int eventdatacount, GameSystemWork gamesystemwork, UnitAIData[] aidata, int aidatacount, GameLogic gamelogic)
	{
		int		i;
		int		uc1, ch1, sc1;		// ユーザーコントロール系以外で初期化に使うもの
		GameObject		prefab;
		int		playerLang;

		// References are stored first, and tempavedata starts as a fresh SystemBackupData.
		_sysCTRL		= _sys;
		soundCTRL		= sound;
		transitionCTRL	= transition;
		sspMasterOBJ	= sspOBJ;
		savedata		= save;
		tempavedata		= new SystemBackupData();

		unitManager		= unitmanager;
		windowManager	= windowmanager;
		effectManager	= effectmanager;
		AIData			= aidata;
		AIDataCount		= aidatacount;

		eventData		= eventdata;
		eventDataCount	= eventdatacount;
		gameSystemWork	= gamesystemwork;
		scenarioInfoData	= scenarioinfo;
		scenarioUnitList	= scenariounitlist;
		scenarioUnitListCount	= scenariounitlistcount;

		//カメラの取得
		mainCamera		= GameObject.Find("Main Camera").GetComponent<Camera>();

		//敵移動可能領域地形保管表の準備
		enemyTileWork	= new List<int[,]>();
		// Creates 160 null slots, one per control index that SetUnitMoveRange's flag 2 storage
		// accepts.
		for (i = 0; i < 160; i++)
		{
			enemyTileWork.Add(null);
		}

		// Mode 0 starts the scenario from scratch: turn 1, phase 0, no script, all gimmick bits
		// off and unit work reset. Other modes keep the saved gameSystemWork values.
		if (mode == 0)
		{
			gameSystemWork.mapCursol_X	= 0;
			gameSystemWork.mapCursol_Y	= 0;
			gameSystemWork.gameScene	= 2;
			gameSystemWork.gameTurn		= 1;
			gameSystemWork.gamePhase	= 0;
			gameSystemWork.gameMode		= 0;
			gameSystemWork.scriptScene	= 0;
			gameSystemWork.scriptMode	= 0;
			gameSystemWork.scriptNumber	= -1;
			gameSystemWork.scriptIndex	= 0;
			gameSystemWork.scriptTop	= 0;
			gameSystemWork.scriptMapState	= 0;
			gameSystemWork.scriptWinLose	= 0;
			gameSystemWork.scriptPAD	= 0;
			gameSystemWork.sysPAD1		= 0;
			gameSystemWork.randomIndex	= 0;
			gameSystemWork.scenarioClear	= 0;
			gameSystemWork.nextScenario	= 0;
			gameSystemWork.getMoney		= 0;
			gameSystemWork.endingNumber	= -1;

			//キャラクターなどの情報をリセットする
			unitManager.ReSetUnitWorkALL();
		}

		//シナリオの開始地点の特定
		for (i = 0; i < eventDataCount; i++)
		{
			//シナリオ番号の確認
			if (eventdata[i].scenarioNumber != gameSystemWork.scenarioNumber)		continue;
			// scriptTop becomes the first event row of the current scenario; if none matches, it
			// keeps its previous value, which is 0 after a mode 0 reset.
			gameSystemWork.scriptTop	= i;
			break;
		}

		// MapLoad must run before InitializeSearchWork, which takes the mapInfo MapLoad sets, and
		// before the scene objects that take mapScreenOBJ.
		MapLoad(mode);
		gameLogic		= gamelogic;
		gameLogic.InitializeSearchWork(mapInfo);

		//バトルシーン管理エンジンの準備
		battleSceneManager	= new BattleSceneManager();
		battleSceneManager.Initialize(_sysCTRL, sspMasterOBJ, null, mapViewCTRL.GetSpriteScreenOBJ());
		battleSceneMode	= 0;

		//バトルシーンの生成
		prefab	= (GameObject)Resources.Load("prefab/battle/BattleSceneMain");
		battleSceneOBJ	= Instantiate(prefab) as GameObject;
		battleScene		= battleSceneOBJ.GetComponent<BattleSceneMain>();
		battleScene.Initialize(_sys, sound, transition, sspOBJ, mapScreenOBJ, unitmanager, windowmanager, effectmanager, StWork.assetBundlesCTRL);
		battleSceneOBJ.SetActive(true);
		battleSceneOBJ.name		= "BattleScene";

		//魔法シーンの生成
		prefab	= (GameObject)Resources.Load("melroro/prefab/MagicSceneMain");
		magicSceneOBJ	= Instantiate(prefab) as GameObject;
		magicScene		= magicSceneOBJ.GetComponent<MagicSceneMain>();
		magicScene.Initialize(_sys, sound, transition, sspOBJ, mapScreenOBJ, unitmanager, windowmanager, effectmanager);
		magicSceneOBJ.SetActive(true);
		magicSceneOBJ.name		= "MagicScene";

		//マップエフェクト用リスト
		mapEffectOBJList	= new List<GameObject>();
		mapEffectSSPList	= new List<SpriteStudioCTRL>();

		mapViewCTRL.SetVisibleCursol(true);

		//マップ画面遷移時はBGMの状態をシナリオ開始時に戻す
		if (mode == 0)
		{
			// Mode 0 restores BGMNumber from BGMPlayer and plays the selected game's standby track
			// unless it is -1, falling back to BGMNumber; other modes replay BGMNumber.
			gameSystemWork.BGMNumber	= gameSystemWork.BGMPlayer;

			//Lang1固有
			if (gameSystemWork.gameSelect == 1)
			{
				if (StSound.BGM_LANG1_MAPSTANDBY != -1)	soundCTRL.Audio_PlayBGM(StSound.BGM_LANG1_MAPSTANDBY);
				else        soundCTRL.Audio_PlayBGM(gameSystemWork.BGMNumber);
			}
			else
			{
				if (StSound.BGM_LANG2_MAPSTANDBY != -1)	soundCTRL.Audio_PlayBGM(StSound.BGM_LANG2_MAPSTANDBY);
				else        soundCTRL.Audio_PlayBGM(gameSystemWork.BGMNumber);
			}
		}
		else
		{
			soundCTRL.Audio_PlayBGM(gameSystemWork.BGMNumber);
		}

		gameMapModeNext		= 0;
		gameMapModePhase	= 0;
		freeCursolWindow	= 0;

		if (mode == 0)
		{
			// A fresh start begins at gameMapMode 0 and freeCursolMode 0, and a resumed map at 100
			// and 1000.
			gameMapMode	= 0;
			freeCursolMode	= 0;
		}
		else
		{
			gameMapMode	= 100;
			freeCursolMode	= 1000;
		}

		//初期化ワーク
		eventWork		= new int[8];
		for (i = 0; i < 8; i++)
		{
			eventWork[i]	= 0;
		}

		if (mode == 0)
		{
			if (gameSystemWork.gameSelect == 1)
			{
				// Mode 0 looks up the lead character by name according to gameSelect. It puts the
				// cursor on the first scenarioUnitList entry of this scenario with callNumber 10,
				// player 0 and that character ID, and with no such entry the cursor is not reset
				// here.
				playerLang	= unitManager.GetCharactorNumber("レディン");
			}
			else
			{
				playerLang	= unitManager.GetCharactorNumber("エルウィン");
			}

			//ここでカーソル位置を確定させる
			for (i = 0; i < scenarioUnitListCount; i++)
			{
				sc1	= scenarioUnitList[i].scenarioNumber;
				if (sc1	!= gameSystemWork.scenarioNumber)			continue;
				if (scenarioUnitList[i].callNumber		!= 10)		continue;
				if (scenarioUnitList[i].player	!= 0)			continue;
				if (scenarioUnitList[i].charactorID	!= playerLang)	continue;
				mapViewCTRL.ResetCursol(scenarioUnitList[i].posX, scenarioUnitList[i].posY);
				break;
			}
		}
		else
		{
			//カーソル位置の再配置
			mapViewCTRL.ResetCursol(gameSystemWork.mapCursol_X, gameSystemWork.mapCursol_Y);

			// A resumed map rebuilds unitList from state-1 units and the unit map, then restores
			// unit colours and level display.
			unitList	= unitManager.GetUnitListByState(1);
			unitManager.MakeUnitMap(mapInfo, 0);

			//味方ユニットを元に戻す
			unitManager.ChangeUnitColor(0);
			//レベル表示を元に戻す
			unitManager.ChangeUnitLevelShowAll(gameSystemWork.gameUnitColor);
		}

		//設定ONなら、ミニマップ用にキャラを生成
		if (gameSystemWork.gameMiniMap == 1)
		{
			windowManager.SetMiniMap(gameSystemWork.gameSelect, gameSystemWork.scenarioNumber);
			ch1	= mapViewCTRL.GetCursolPosX();
			sc1	= mapViewCTRL.GetCursolPosY();
			windowManager.SetMiniMapUnitIcon(ch1, sc1, gameSystemWork.gameMiniMap);
		}
		else
		{
			windowManager.CloseMiniMap();
		}

		//アイテムデータをスクリプトから探す
		itemLightData	= new int[4];
		// Up to four slots are filled from this scenario's rows whose command[0] is 21 or 22 and
		// whose command[2] is positive. command[2] becomes the flag MapItemSet checks, and
		// command[3] packs two position values as a × 100 + b, so 1207 passes 12 and 7.
		for(i = 0; i < 4; i++)
		{
			itemLightData[i]	= -1;
		}
		ch1		= 0;
		for (i = gameSystemWork.scriptTop; i < eventDataCount; i++)
		{
			//シナリオ番号の確認
			if (eventdata[i].scenarioNumber != gameSystemWork.scenarioNumber)		break;
			//検索するのは地形変更
			if (eventdata[i].command[0] != 21 && eventdata[i].command[0] != 22)	continue;
			//得られるアイテムが正
			if (eventdata[i].command[2] <= 0)	continue;

			itemLightData[ch1]	= eventdata[i].command[2];
			//アイテムの位置
			uc1		= eventdata[i].command[3] / 100;
			sc1		= eventdata[i].command[3] % 100;
			mapViewCTRL.SetItemObjectPos(ch1, uc1, sc1);
			//最大４個
			ch1++;
			if (ch1 >= 4)	break;
		}
		//場合によって表示する
		MapItemSet();

		windowManager.ReSetMessageWindowSkipMode();

		//カーソル制御系のワーク
		scriptMapCursol_X			= 15;
		scriptMapCursol_Y			= 15;
		scriptMapCursol_Speed		= 2;
		scriptMapCursol_SpeedDefault	= 2;
		gameUnitArea				= 0;
		gameUnitAreaFlagBack		= 0;

		infomationUnitCTRL			= null;
		infomationUnitBack			= null;
		sortOrder					= 0;
		playerShortCutSortIndex		= -1;		//プレイヤーのショートカット
		enemyShortCutSortIndex		= -1;		//敵のショートカット

		eventRunFlag				= 0;
		playerPhaseAIUnitCTRL		= null;
		mercenaryAIUnitCTRL			= null;

		waitFlame					= 0;

		//フレームカウンター
		flameCount			= 0;
		flameTimer			= 0.0f;
		totalTimer			= 0.0f;

		//初期化フラグ
		initFlag		= 1;

		//言語選択の初期化
		selectLanguage		= 0;
	}

	private void Awake()
	{
	}

	// Use this for initialization
	void Start () {
	}
}
