/*
 * Runs the between-battle menu screen as a per-frame state machine. Initialize receives the shared
 * controllers, data tables and the game-wide work record, resets the per-battle fields, restores a
 * block of scenario flags and places the world-map marker. After that, each Update_Main call
 * advances gameMapMode by one step and returns it, so the caller can act on the negative exit
 * codes -2, -3 and -10. Input is ignored while waitFlame counts down or while gameMapModePhase
 * holds a running transition, so a sub-screen's setup case runs only after the fade started before
 * it has finished. Every sub-screen branches from menu mode 1000 and comes back through mode 100
 * or 200, and RollBackScenario trims or rebuilds gameSystemWork.scenarioRoute from the two static
 * route tables when an earlier scenario is chosen.
 */
using System.Collections.Generic;
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Experimental.Rendering;
using GameCommon;


public class InterMissionMain : MonoBehaviour {

	private GameObject		_systemOBJ = null;
	/// <summary>
	/// Source of button states, the analog stick and the backup load and save calls. Only
	/// Initialize sets it.
	/// </summary>
	private _SystemCTRL		_sysCTRL = null;
	/// <summary>
	/// Table of save-slot headers. The save flow fills a slot's header here before
	/// _sysCTRL.Save_SystemBackupData writes it out.
	/// </summary>
	private GameCommon.SystemBackupData	systemSaveData;
	private SoundPlayerCTRL soundCTRL;
	private TransitionCTRL	transitionCTRL;

	public GameObject		worldMapOBJ;
	public GameObject		flagObject;
	public GameObject		charaObject;
	
	public MapViewCTRL		mapViewCTRL;
	public GameObject		mapViewOBJ;
	public GameObject		mapScreenOBJ;
	public GameObject		mapCharaScreenOBJ;
	public UnitManager		unitManager;
	public WindowManager	windowManager;
	public EffectManager	effectManager;

	/// <summary>
	/// Scenario table searched by category and scenario number. gameSystemWork.scenarioIndex points
	/// into it and supplies the BGM and the storyNumber.
	/// </summary>
	public GameCommon.ScenarioInfoData[]	scenarioInfoData;
	public GameCommon.ScenarioUnitList[]	scenarioUnitList;
	public int				scenarioUnitListCount;

	/// <summary>
	/// Shared work record with the current game, scenario, route, money and flags. A load
	/// overwrites it field by field through CopyGameSystemWork.
	/// </summary>
	public GameCommon.GameSystemWork	gameSystemWork;
	public GameCommon.ItemShopData[]	itemShopData;

	/// <summary>
	/// 0 selects the status view of the main window and 1 the information view. It also decides
	/// whether button 0 on the menu opens the story window (1200) or the mini map (1300).
	/// </summary>
	public int				mainWindowStatus;
	public int				storyWindowStatus;
	/// <summary>
	/// Number of Update_Main calls during which input is skipped after a screen change. It drops by
	/// one per call, and most transitions set it to 8 or 10.
	/// </summary>
	public int				waitFlame;

	/// <summary>
	/// Current state of the Update_Main switch. 0, 100, 200 and 210 rebuild or re-enter the main
	/// screen, 1000 to 3800 belong to the main menu, and each ten-thousand block owns one
	/// sub-screen. Negative values are exit codes for the caller.
	/// </summary>
	public int				gameMapMode;
	public int				gameMapModeNext;
	/// <summary>
	/// -1 means no transition is pending. Any other value blocks the switch until the transition
	/// animation at index value % 1000 reports a time of 1.0 or more, so 0 and 2000 both wait on
	/// index 0.
	/// </summary>
	public int				gameMapModePhase;

	/// <summary>
	/// Units in state 2, re-read whenever the main screen is rebuilt. Cursor 46 values and
	/// commanderSelectBackup index into this list.
	/// </summary>
	private List<UnitCTRL>  unitList;
	/// <summary>
	/// Item or skill list shared across consecutive modes. The shop confirmation modes read entries
	/// from the list built when the list window opened, so nothing may replace it between those
	/// steps.
	/// </summary>
	private List<int>		intList;
	public UnitCTRL			selectedUnitCTRL = null;
	public UnitCTRL			targetUnitCTRL = null;

	/// <summary>
	/// Cursor-46 position to restore when the commander list is reopened. It is reset to 0 whenever
	/// the main screen is rebuilt.
	/// </summary>
	public int				commanderSelectBackup;
	/// <summary>
	/// Index of the shop info entry browsed with the repeat buttons, kept within 0..13. -1 means it
	/// is re-read from the window on the next press.
	/// </summary>
	public int				shopSelectBackup;
	public int[]			selectorWork;

	/// <summary>
	/// Frame and timer counters reset by Initialize. Only totalTimer advances here, by
	/// Time.deltaTime on each initialized Update_Main call.
	/// </summary>
	public int				flameCount;
	public float			flameTimer;

	public float			totalTimer;

	/// <summary>
	/// Initialize sets this to 1 as its last step. Until then Update_Main returns 0 without doing
	/// anything.
	/// </summary>
	private int				initFlag;

	//=============================================

	/*******************************************************/
	// シナリオルートのワークを作る
	//	gameSelect		0/1
	//	scenarioNumber	シナリオNO
	/*******************************************************/
	private void MakeScenarioRouteData (int gameSelect, int scenarioNumber) {
		// Rebuilds gameSystemWork.scenarioRoute as the route prefix that leads to scenarioNumber.
		// All 32 entries are first set to -1, then the game's route table is scanned row by row,
		// and the first row containing the number supplies its entries up to and including that
		// column. For game 1 and scenario 25, row 2 matches at column 12, which gives the route
		// 1..11,24,25 and scenarioRouteIndex 13. When no row contains the number, the route stays
		// all -1 and scenarioRouteIndex ends at 0.
		int		i,j,k;
		int		getDataFlag = 0;

		gameSystemWork.scenarioRouteIndex = 0;

		for (i = 0;i < 32;i++) {
			gameSystemWork.scenarioRoute[i] = -1;
		}

		if (gameSelect == 1) {
			for (i = 0;i < 8;i++) {
				// Reset for every row, so only the copied length of the matching row is counted.
				gameSystemWork.scenarioRouteIndex = 0;

				for (j = 0;j < 20;j++) {
					if (scenarioRouteDataLang1 [i,j] == scenarioNumber) {
						for (k = 0;k <= j;k++) {
							gameSystemWork.scenarioRoute[k] = scenarioRouteDataLang1 [i,k];
							gameSystemWork.scenarioRouteIndex++;
						}
						getDataFlag = 1;
						break;
					}
				}
				if (getDataFlag == 1) {
					break;
				}
			}
		} else {
			// Any gameSelect other than 1 uses the second table, which has 18 rows of 22 entries.
			for (i = 0;i < 18;i++) {
				gameSystemWork.scenarioRouteIndex = 0;

				for (j = 0;j < 22;j++) {
					if (scenarioRouteDataLang2 [i,j] == scenarioNumber) {
						for (k = 0;k <= j;k++) {
							gameSystemWork.scenarioRoute[k] = scenarioRouteDataLang2 [i,k];
							gameSystemWork.scenarioRouteIndex++;
						}
						getDataFlag = 1;
						break;
					}
				}
				if (getDataFlag == 1) {
					break;
				}
			}
		}
	}

	/*******************************************************/
	// シナリオインデックスを探す
	//	gameSelect		0/1
	//	scenarioNumber	シナリオNO
	/*******************************************************/
	private int MakeScenarioInfoIndex (int gameSelect, int scenarioNumber) {
		// Linear search for the first scenarioInfoData entry whose category equals gameSelect and
		// whose scenarioNumber matches. It returns 0 when nothing matches, so callers then read
		// the first entry.
		int		i;
		int		max = scenarioInfoData.Length;
		int		get;

		get = 0;
		for (i = 0;i < max;i++) {
			if (scenarioInfoData[i].category != gameSelect) {
				continue;
			}
			if (scenarioInfoData [i].scenarioNumber != scenarioNumber) {
				continue;
			}
			get = i;
			break;
		}
		return get;
	}

	/*******************************************************/
	// アイテムショップのインデックスを探す
	//	gameSelect		0/1
	//	scenarioNumber	シナリオNO
	/*******************************************************/
	public int GetItemShopIndex (int gameSelect, int scenarioNumber) {

		// Same first-match search over itemShopData. When nothing matches it returns 0, so the
		// first shop is used.
		int		i;
		int		max = itemShopData.Length;
		int		get;

		get = 0;
		for (i = 0;i < max;i++) {
			if (itemShopData[i].category != gameSelect) {
				continue;
			}
			if (itemShopData [i].scenarioNumber != scenarioNumber) {
				continue;
			}
			get = i;
			break;
		}
		return get;
	}

	/*******************************************************/
	// アイテムショップのリストを作る
	//	gameSelect		0/1
	//	scenarioNumber	シナリオNO
	/*******************************************************/
	public List<int> GetItemShopList (int gameSelect, int scenarioNumber) {

		// Collects the non-negative item IDs from the 128 slots of the matched shop's
		// shopItemList, in slot order. Slots holding -1 or less are skipped, so slots {5,-1,7,...}
		// yield [5,7,...].
		List<int>		list = new List<int>();
		int				count;
		int				index = GetItemShopIndex (gameSelect, scenarioNumber);

		for (count = 0;count < 128;count++) {
			if (itemShopData[index].shopItemList[count] <= -1) {
				continue;
			}
			list.Add (itemShopData[index].shopItemList[count]);
		}
		return list;
	}

	/*******************************************************/
	// 子供レイヤを変更する
	/*******************************************************/
	public void ChangeAllChildrenLayer (GameObject obj,int layernum,string sortinglayerstr) {

		// Sets the layer of every descendant of obj, and the sorting layer of each descendant that
		// has a SpriteRenderer, by recursion. GetComponentInChildren<Transform> returns obj's own
		// Transform first, so the loop walks obj's direct children and the recursion reaches the
		// deeper levels. obj itself is left unchanged.
		SpriteRenderer	spr;
		Transform		parent = obj.GetComponentInChildren<Transform>();

		// A childless object ends the recursion.
		if (parent.childCount <= 0) {
			return;
		}
		foreach (Transform child in parent) {

			child.gameObject.layer = layernum;

			spr	= child.gameObject.GetComponent<SpriteRenderer>();
			if (spr != null) {
				spr.sortingLayerName = sortinglayerstr;
			}

			ChangeAllChildrenLayer (child.gameObject ,layernum ,sortinglayerstr);	// 再帰呼出し
		}
	}

	/// <summary>
	/// Shows the world-map group for the current game and activates only the marker of the current
	/// scenario. It scrolls worldMapOBJ by that marker's offset, moves the flag under the marker,
	/// and rebuilds the leader's animated sprite beneath the flag.
	/// </summary>
	public void SetMapFlagObjectActive() {

		int			i,ii,iii,iiii;
		UnityEngine.GameObject	obj;
		string		strA = "Langrisser";
		string		strB;

		// 旗オブジェクトを取る
		if (flagObject == null) {
			// Looked up from the world map only while the field is null, and cached afterwards.
			flagObject = worldMapOBJ.transform.Find ("IconObject").gameObject;
		}
		// Game 1 uses group strA+"1" with markers "00" to "59", and any other value uses group
		// strA+"2" with markers "00" to "99". Every name in that range must exist, because
		// Transform.Find returns null for a missing child and .gameObject would then throw.
		if (gameSystemWork.gameSelect == 1) {
			// レディン
			ii = unitManager.GetCharactorNumber ("レディン");

			worldMapOBJ.transform.Find (strA + "1").gameObject.SetActive (true);
			worldMapOBJ.transform.Find (strA + "2").gameObject.SetActive (false);
			strA += "1/";

			for (i = 0;i < 60;i++) {
				if (i == gameSystemWork.scenarioNumber) {
					obj = worldMapOBJ.transform.Find (strA + i.ToString("D2")).gameObject;
					obj.SetActive (true);
					// The map's local position becomes the negative of the marker's local
					// position. For example, a marker at (120,-40,0) moves the map to (-120,40,0).
					worldMapOBJ.transform.localPosition = - obj.transform.localPosition;
					// worldPositionStays false keeps the flag's local offset, so it moves with the
					// marker.
					flagObject.transform.SetParent (obj.transform, false);
				} else {
					worldMapOBJ.transform.Find (strA + i.ToString("D2")).gameObject.SetActive (false);
				}
			}

		} else {
			// エルウィン
			ii = unitManager.GetCharactorNumber ("エルウィン");

			worldMapOBJ.transform.Find (strA + "2").gameObject.SetActive (true);
			worldMapOBJ.transform.Find (strA + "1").gameObject.SetActive (false);
			strA += "2/";

			for (i = 0;i < 100;i++) {
				if (i == gameSystemWork.scenarioNumber) {
					obj = worldMapOBJ.transform.Find (strA + i.ToString("D2")).gameObject;
					obj.SetActive (true);
					worldMapOBJ.transform.localPosition = - obj.transform.localPosition;
					flagObject.transform.SetParent (obj.transform, false);
				} else {
					worldMapOBJ.transform.Find (strA + i.ToString("D2")).gameObject.SetActive (false);
				}
			}
		}

		// The prefab name is built as "ps_unit" + character sprite name + "_" + class sprite name
		// + "_Control" and loaded from StWork.spriteStudioAnimeAB.
		strB = "ps_unit";

		UnityEngine.GameObject templateObj;
		// ii is the leader's character number found in the branch above. If no unit carries it,
		// the existing sprite object is left as it was.
		UnitCTRL unitCTRL = unitManager.SearchWorkFromCharaID (ii,0);
		if (unitCTRL != null) {

			if (charaObject != null) {
				// The previous sprite is destroyed before a new one is made, so repeated calls
				// leave a single instance under the flag.
				UnityEngine.GameObject.Destroy (charaObject);
			}
			iii = unitCTRL.GetCharactorDataNumber();
			iiii = unitCTRL.GetClassDataNumber();
			strB += unitManager.GetCharactorSpriteFileName (iii) + "_" + unitManager.GetClassSpriteFileName (iiii) + "_Control";
			templateObj = StWork.spriteStudioAnimeAB.LoadAsset < UnityEngine.GameObject > (strB);

			charaObject = UnityEngine.GameObject.Instantiate (templateObj);
			charaObject.transform.SetParent (flagObject.transform, false);
			// Placed 60 units below the flag. It is then moved, with all its descendants, to layer
			// 0 and sorting layer "UI0".
			charaObject.transform.localPosition = new Vector3 (0,-60,0);

			ChangeAllChildrenLayer (charaObject ,0 ,"UI0");
		}
	}

	/*************************************************/
	// シナリオのマップ上のフラグを戻す
	/*************************************************/
	public void RollBackScenarioFlag () {

		// Clears a contiguous block of scenario flags that depends on the current scenario's
		// storyNumber. The block starts at 1000 + storyNumber*10 and is (22 - storyNumber)*10
		// flags long, so storyNumber 3 deletes flags 1030 through 1219 (190 flags). Story numbers
		// outside 1..29 clear nothing, and for 22..29 the count is zero or negative, so the loop
		// does not run.
		int		i,ii,iii;
		int		index;
		index = gameSystemWork.scenarioIndex;

		int		plot;

		plot = scenarioInfoData [index].storyNumber;
		if (plot >= 1 && plot < 30) {

			iii = 1000 + (scenarioInfoData[index].storyNumber * 10);
			ii = (22 - scenarioInfoData[index].storyNumber) * 10;
			for (i = 0;i < ii;i++) {
				StWork.DelScenarioFlag ( iii + i);
			}
		}
	}

	/*************************************************/
	// シナリオを戻す
	/*************************************************/
	public void RollBackScenario (int scenarionumber) {

		// Moves the game back to scenarionumber. The unit list start state is applied with mode 2
		// for the old scenario before the number changes, and with mode 0 for the new one
		// afterwards, and then unit parameters are recomputed. In between, the route is trimmed if
		// the target is already on it, and otherwise rebuilt from the route table.
		int		i,ii,iii,iiii;
		string	strA = string.Empty;

		unitManager.SetUnitListStartState (2,gameSystemWork.scenarioNumber,-1);

		// シナリオ番号の更新
		gameSystemWork.scenarioNumber = scenarionumber;
		gameSystemWork.scenarioIndex = MakeScenarioInfoIndex(gameSystemWork.gameSelect,gameSystemWork.scenarioNumber);

		// シナリオルートを更新
		ii = gameSystemWork.scenarioRouteIndex;
		iii = 32;
		// -1 serves as a not-found marker, and only the first ii recorded entries of the old route
		// are searched.
		gameSystemWork.scenarioRouteIndex = -1;
		for (i = 0;i < ii;i++) {
			if (gameSystemWork.scenarioRoute [i] == scenarionumber) {
				// Keeps the route up to and including the match. With route 1,2,3,4,5 (index 5)
				// and target 3, the match at position 2 gives index 3 and sets entries 3..31 to
				// -1.
				gameSystemWork.scenarioRouteIndex = i;
				gameSystemWork.scenarioRouteIndex++;
				// あとをクリアする
				for (iiii = gameSystemWork.scenarioRouteIndex;iiii < iii;iiii++) {
					gameSystemWork.scenarioRoute [iiii] = -1;
				}
				Debug.Log (" [ ■■■ RollBackScenario 1 ] gameSystemWork.scenarioRouteIndex = " + gameSystemWork.scenarioRouteIndex);
				strA = "Route=";
				// Builds the comma-separated route text for the log. The outer loop variable i can
				// be reused here because the loop breaks right after.
				for (i = 0;i < gameSystemWork.scenarioRouteIndex;i++) {
					strA += gameSystemWork.scenarioRoute[i].ToString();
					if (i < gameSystemWork.scenarioRouteIndex - 1) {
						strA += ",";
					}
				}
				Debug.Log (" [ ■■■ RollBackScenario 1 ] find backword scenario.\n" + strA);
				break;
			}
		}

		// If the target was not on the current route, MakeScenarioRouteData builds its prefix from
		// the table. If the table lacks the target too, the route is left empty.
		if (gameSystemWork.scenarioRouteIndex <= -1) {
			// 対象が無かったら最初からのルートを作る
			MakeScenarioRouteData (gameSystemWork.gameSelect,gameSystemWork.scenarioNumber);
			Debug.Log (" [ ■■■ RollBackScenario 2 ] gameSystemWork.scenarioRouteIndex = " + gameSystemWork.scenarioRouteIndex);
			strA = "Route=";
			for (i = 0;i < gameSystemWork.scenarioRouteIndex;i++) {
				strA += gameSystemWork.scenarioRoute[i].ToString();
				if (i < gameSystemWork.scenarioRouteIndex - 1) {
					strA += ",";
				}
			}
			Debug.Log (" [ ■■■ RollBackScenario 2 ] backword scenario not found. make dummy route.\n" + strA);
		}

		unitManager.SetUnitListStartState (0,gameSystemWork.scenarioNumber,-1);
		unitManager.InitUnitParameter();
	}

	/// <summary>
	/// Handles a two-choice prompt on cursor 42. It returns -1 while the cursor moves or no button
	/// is pressed, 0 for cancel and 1 for confirm, and either result closes the mini message
	/// window. Cancel covers both the cancel button and confirming entry 1. The effects of mode add
	/// up: 1 or more plays the sound, 2 or more also sets phase 2000 and starts transition (0,2),
	/// and 3 or more also fades the BGM out over 1 second. The shop and save/load prompts pass 0,
	/// and the retry prompt passes 3.
	/// </summary>
	public int SelectorSub (int mode) {
		int		i;
		int		nextmode = -1;

		// カーソル移動
		i = windowManager.CursolMove (42,42,0);
		if (i == 0) {
			int		bt0,bt1;
			// カーソル決定/カーソルキャンセル
			bt0 = _sysCTRL.Get_Button(0,2);
			bt1 = _sysCTRL.Get_Button(0,1);
			if (bt0 == 1 || bt1 == 1) {
				i = windowManager.GetCursolWork (42,1);
				if (bt1 == 1 || i == 1) {
					nextmode = 0;
					windowManager.CloseMiniMessageWindow();
					if (mode >= 1) {
						soundCTRL.Audio_PlaySE (StSound.SE_CANCEL_A);
					}
				} else if (bt0 == 1 || i == 0) {
					nextmode = 1;
					windowManager.CloseMiniMessageWindow();
					if (mode >= 1) {
						soundCTRL.Audio_PlaySE (StSound.SE_CHECK_OK_L);
						if (mode >= 2) {
							gameMapModePhase = 2000;
							transitionCTRL.SetTransitionAnime (0,2);
							if (mode >= 3) {
								soundCTRL.Audio_FadeOutBGM (1.0f);
							}
						}
					}
				}
			}
		}
		return nextmode;
	}

	/*************************************************/
	// ユニットワークチェック テスト用
	//	同じユニットが複数いたら削除する
	/*************************************************/
	public void CheckUnitWork () {
		// Scans all 160 unit work slots for pairs of live slots (state not -1) that share a
		// charactorIndex. For each duplicate found at ii, it returns that slot's up to three
		// equipped items to stock, logs the pair and resets the slot through ReSetUnitObject. A
		// closing pass logs every slot that is still live.
		int		i,ii;
		int		state,state2;
		string	strA = string.Empty;
		UnitWork[]		unitWork;
		CharactorData	unitData,unitData2;

		unitWork = unitManager.GetUnitWork();

		// 最初のチェック
		for (i = 0;i < 160;i++) {
			
			state = unitWork[i].state;
			if (state == -1) {
				continue;
			}
			unitData = unitManager.GetCharactorData(unitWork[i].charactorIndex);

			for (ii = 0;ii < 160;ii++) {

				if (i == ii) {
					continue;
				}
				state2 = unitWork[ii].state;
				if (state2 == -1) {
					continue;
				}
				if (unitWork[i].charactorIndex != unitWork[ii].charactorIndex) {
					continue;
				}
				strA = "[ index " + i.ToString() + " / state = " + state.ToString() + " : " + unitData.searchName + " ] overlapping → ";
				strA += "[ index " + ii.ToString() + " / state = " + state2.ToString() + " ]";

				// ch keeps the last item returned. It stays -1 when all three equip slots are
				// empty, and the log then reports none.
				int		iii,ch = -1;
				strA += "[ item Equip ] item number = ";
				for (iii = 0;iii < 3;iii++) {
					if (unitWork[ii].itemEquip [iii] <= -1) {
						continue;
					}
					ch = unitWork[ii].itemEquip [iii];
					// Each item is added back to stock, and AddItemEquip is called for it with -1.
					unitManager.AddItemStock (ch);
					unitManager.AddItemEquip (ch,-1);
					strA += ch.ToString () + " / ";
				}
				if (ch == -1) {
					strA += "none";
				}

				strA += "\n";

				Debug.Log ("<color=red>[ CheckUnitWork ] " + strA + "</color>");

				unitManager.ReSetUnitObject (ii);
			
			}
		}

		// チェック後結果
		strA = string.Empty;
		for (i = 0;i < 160;i++) {
			
			state = unitWork[i].state;
			if (state == -1) {
				continue;
			}
			unitData2 = unitManager.GetCharactorData(unitWork[i].charactorIndex);
			strA += "[ index " + i.ToString() + " / state = " + state.ToString() + " : " + unitData2.searchName + " ]\n";
		}
		Debug.Log ("<color=red>[ CheckUnitWork after ] </color>" + strA);
	}

	/// <summary>
	/// Gives the leader unit the system voice ID listed for it in scenarioUnitList for the current
	/// scenario. It returns early when the list is null or empty, when the leader's character
	/// number is negative, or when no unit carries that character. Only the first entry with the
	/// current scenario number, player 0 and the leader's character ID is applied.
	/// </summary>
	public void CheckCharacterVoice () {
		int		i;
		int		max;
		UnitCTRL	unitCTRL = null;

		if (scenarioUnitList == null) {
			return;
		}
		if (scenarioUnitListCount <= 0) {
			return;
		}

		int		charactorid = -1;

		// The leader is found by a name string: the first one for game 1, the second for any other
		// game. The same pair of lookups recurs in SetMapFlagObjectActive and in the class-point
		// and trophy checks.
		if (gameSystemWork.gameSelect == 1) {
			charactorid = unitManager.GetCharactorNumber ("レディン");
		} else {
			charactorid = unitManager.GetCharactorNumber ("エルウィン");
		}

		if (charactorid <= -1) {
			return;
		}
	
		unitCTRL = unitManager.SearchWorkFromCharaID (charactorid,0);

		if (unitCTRL == null) {
			return;
		}

		max = scenarioUnitList.Length;
		if (max <= 0) {
			return;
		}

		for (i = 0;i < max;i++) {

			if (scenarioUnitList [i].scenarioNumber != gameSystemWork.scenarioNumber) {
				continue;
			}
			if (scenarioUnitList [i].player != 0) {
				continue;
			}
			if (scenarioUnitList [i].charactorID != charactorid) {
				continue;
			}
			unitCTRL.SetTalkID (scenarioUnitList [i].systemVoiceID);
			break;
		}
	}

	/*************************************************/
	// イベントフラグとアイテム持ちフラグの確認
	/*************************************************/
	public void CheckItemGetFlag () {
		// Keeps groups of scenario flags consistent: if any flag of a group is set, every flag of
		// that group is set. Game 1 has one group of four flags, and any other game has a group of
		// six and a group of two, each checked on its own. In game 1, if only 1455 is set, then
		// 1533, 1431 and 1508 are set as well.
		int		sum;
		
		if (gameSystemWork.gameSelect == 1) {

			sum = 0;
			if (StWork.GetScenarioFlag (1533) != 0) {
				sum++;
			}
			if (StWork.GetScenarioFlag (1431) != 0) {
				sum++;
			}
			if (StWork.GetScenarioFlag (1455) != 0) {
				sum++;
			}
			if (StWork.GetScenarioFlag (1508) != 0) {
				sum++;
			}
			if (sum != 0) {
				StWork.SetScenarioFlag (1533);
				StWork.SetScenarioFlag (1431);
				StWork.SetScenarioFlag (1455);
				StWork.SetScenarioFlag (1508);
			}

		} else {
			sum = 0;
			if (StWork.GetScenarioFlag (1827) != 0) {
				sum++;
			}
			if (StWork.GetScenarioFlag (1629) != 0) {
				sum++;
			}
			if (StWork.GetScenarioFlag (1651) != 0) {
				sum++;
			}
			if (StWork.GetScenarioFlag (1687) != 0) {
				sum++;
			}
			if (StWork.GetScenarioFlag (1717) != 0) {
				sum++;
			}
			if (StWork.GetScenarioFlag (1769) != 0) {
				sum++;
			}
			if (sum != 0) {
				StWork.SetScenarioFlag (1827);
				StWork.SetScenarioFlag (1629);
				StWork.SetScenarioFlag (1651);
				StWork.SetScenarioFlag (1687);
				StWork.SetScenarioFlag (1717);
				StWork.SetScenarioFlag (1769);
			}

			sum = 0;
			if (StWork.GetScenarioFlag (1631) != 0) {
				sum++;
			}
			if (StWork.GetScenarioFlag (1689) != 0) {
				sum++;
			}
			if (sum != 0) {
				StWork.SetScenarioFlag (1631);
				StWork.SetScenarioFlag (1689);
			}
		}
	}

	/// <summary>
	/// Overwrites gameSystemWork member by member from loaded data instead of replacing the
	/// gameSystemWork reference. The last seven members (backlog, items, flags, random pattern and
	/// route) are assigned as whole values, not element by element.
	/// </summary>
	public void CopyGameSystemWork (GameCommon.GameSystemWork gamesystemwork) {

		gameSystemWork.gameSelect						= gamesystemwork.gameSelect;
		gameSystemWork.scenarioNumber					= gamesystemwork.scenarioNumber;
		gameSystemWork.scenarioRouteIndex				= gamesystemwork.scenarioRouteIndex;
		gameSystemWork.scenarioIndex					= gamesystemwork.scenarioIndex;
		gameSystemWork.sysData0_USEDLC					= gamesystemwork.sysData0_USEDLC;
		gameSystemWork.sysData1							= gamesystemwork.sysData1;
		gameSystemWork.sysData2							= gamesystemwork.sysData2;
		gameSystemWork.sysData3							= gamesystemwork.sysData3;
		gameSystemWork.BGMNumber						= gamesystemwork.BGMNumber;
		gameSystemWork.BGMPlayer						= gamesystemwork.BGMPlayer;
		gameSystemWork.BGMEnemy							= gamesystemwork.BGMEnemy;
		gameSystemWork.money							= gamesystemwork.money;
		gameSystemWork.mapCursol_X						= gamesystemwork.mapCursol_X;
		gameSystemWork.mapCursol_Y						= gamesystemwork.mapCursol_Y;
		gameSystemWork.mapSYSPAD0						= gamesystemwork.mapSYSPAD0;
		gameSystemWork.mapSYSPAD1						= gamesystemwork.mapSYSPAD1;
		gameSystemWork.gameScene						= gamesystemwork.gameScene;
		gameSystemWork.gameTurn							= gamesystemwork.gameTurn;
		gameSystemWork.gamePhase						= gamesystemwork.gamePhase;
		gameSystemWork.gameMode							= gamesystemwork.gameMode;
		gameSystemWork.gameMiniMap						= gamesystemwork.gameMiniMap;
		gameSystemWork.gameUnitColor					= gamesystemwork.gameUnitColor;
		gameSystemWork.gameUnitArea						= gamesystemwork.gameUnitArea;
		gameSystemWork.gameCONFIGPAD					= gamesystemwork.gameCONFIGPAD;
		gameSystemWork.scriptScene						= gamesystemwork.scriptScene;
		gameSystemWork.scriptMode						= gamesystemwork.scriptMode;
		gameSystemWork.scriptNumber						= gamesystemwork.scriptNumber;
		gameSystemWork.scriptIndex						= gamesystemwork.scriptIndex;
		gameSystemWork.scriptTop						= gamesystemwork.scriptTop;
		gameSystemWork.scriptMapState					= gamesystemwork.scriptMapState;
		gameSystemWork.scriptWinLose					= gamesystemwork.scriptWinLose;
		gameSystemWork.scriptPAD						= gamesystemwork.scriptPAD;
		gameSystemWork.backLogCount						= gamesystemwork.backLogCount;
		gameSystemWork.backLogTop						= gamesystemwork.backLogTop;
		gameSystemWork.sysPAD1							= gamesystemwork.sysPAD1;
		gameSystemWork.randomIndex						= gamesystemwork.randomIndex;
		gameSystemWork.scenarioClear					= gamesystemwork.scenarioClear;
		gameSystemWork.nextScenario						= gamesystemwork.nextScenario;
		gameSystemWork.getMoney							= gamesystemwork.getMoney;
		gameSystemWork.endingNumber						= gamesystemwork.endingNumber;
		gameSystemWork.mercenaryNew						= gamesystemwork.mercenaryNew;
		gameSystemWork.magicNew							= gamesystemwork.magicNew;
		gameSystemWork.skillNew							= gamesystemwork.skillNew;
		gameSystemWork.itemNew							= gamesystemwork.itemNew;

		gameSystemWork.backLog							= gamesystemwork.backLog;
		gameSystemWork.itemStock						= gamesystemwork.itemStock;
		gameSystemWork.itemEquip						= gamesystemwork.itemEquip;
		gameSystemWork.eventFlag						= gamesystemwork.eventFlag;
		gameSystemWork.scenarioFlag						= gamesystemwork.scenarioFlag;
		gameSystemWork.randomPattern					= gamesystemwork.randomPattern;
		gameSystemWork.scenarioRoute					= gamesystemwork.scenarioRoute;
	}

	/// <summary>
	/// Must run before Update_Main does anything. It stores the shared controllers and tables,
	/// resets the map mode and the per-battle members of gameSystemWork, restores the scenario flag
	/// block, places the world-map marker and starts the intermission BGM for the game. initFlag is
	/// set last.
	/// </summary>
	public void Initialize ( 
		_SystemCTRL		_sys,
		SoundPlayerCTRL		sound,
		TransitionCTRL		transition,
		GameObject			sspOBJ,
		GameCommon.SystemBackupData		save,
		UnitManager			unitmanager,
		WindowManager		windowmanager,
		EffectManager		effectmanager,
		GameCommon.ScenarioInfoData[]	scenarioinfo,
		GameCommon.ScenarioUnitList[]	scenariounitlist,
		int					scenariounitlistcount,
		GameCommon.GameSystemWork		gamesystemwork,
		GameCommon.ItemShopData[]		itemshopdata) {
		
		int		i;
		int		index;
		
		_sysCTRL		= _sys;
		soundCTRL		= sound;
		transitionCTRL	= transition;
		
		systemSaveData	= save;
		unitManager		= unitmanager;
		windowManager	= windowmanager;
		effectManager	= effectmanager;
		scenarioInfoData	= scenarioinfo;
		scenarioUnitList	= scenariounitlist;
		scenarioUnitListCount = scenariounitlistcount;
		gameSystemWork	= gamesystemwork;
		itemShopData	= itemshopdata;

		// マップ変数の初期化
		gameMapMode			= 0;
		gameMapModeNext		= 0;
		gameMapModePhase	= -1;

		// ユニットの状態に応じてターン開始時の データの取得/色の決定
		unitManager.SetUnitListStartState (0,gameSystemWork.scenarioNumber,-1);

		// ゲームシステムワークのセット
		index = gameSystemWork.scenarioIndex;
		// Start state mode 0 has just been applied for the current scenario. Retry and the exit to
		// the title apply mode 1, and RollBackScenario applies mode 2 to the scenario being left.
		// The battle BGM numbers are read from the current scenario's info entry, so scenarioIndex
		// must already be valid here.
		gameSystemWork.BGMNumber		= 0;
		gameSystemWork.BGMPlayer		= scenarioInfoData[index].playerBGM;
		gameSystemWork.BGMEnemy		= scenarioInfoData[index].enemyBGM;

		gameSystemWork.mapCursol_X		= 0;
		gameSystemWork.mapCursol_Y		= 0;
		gameSystemWork.mapSYSPAD0		= 0;
		gameSystemWork.mapSYSPAD1		= 0;

		gameSystemWork.gameScene	= 0;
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
		gameSystemWork.scriptPAD		= 0;

		gameSystemWork.sysPAD1		= 0;
		gameSystemWork.randomIndex	= 0;

		gameSystemWork.scenarioClear	= 0;
		// nextScenario, endingNumber and scriptNumber use -1 for none.
		gameSystemWork.nextScenario		= -1;
		gameSystemWork.getMoney			= 0;					// 勝利獲得ゴールド
		gameSystemWork.endingNumber		= -1;

		// スタートフラグの初期化
		StWork.ClearStageStartFlag();

		// シナリオのマップ上のフラグを戻す
		RollBackScenarioFlag();

		// マップ上の旗の位置を今のシナリオのものにしておく
		SetMapFlagObjectActive();

		// StWork.selectLanguage 1 shows the second world-map child, and any other value shows the
		// first.
		if (StWork.selectLanguage == 1) {
			worldMapOBJ.transform.Find ("WorldMap1").gameObject.SetActive (false);
			worldMapOBJ.transform.Find ("WorldMap2").gameObject.SetActive (true);
		} else {
			worldMapOBJ.transform.Find ("WorldMap1").gameObject.SetActive (true);
			worldMapOBJ.transform.Find ("WorldMap2").gameObject.SetActive (false);
		}

		if (gameSystemWork.gameSelect == 1) {
			soundCTRL.Audio_PlayBGM (StSound.BGM_LANG1_INTERMISSION);
		} else {
			soundCTRL.Audio_PlayBGM (StSound.BGM_LANG2_INTERMISSION);
		}

		mainWindowStatus		= 0;
		storyWindowStatus		= 0;
		commanderSelectBackup	= 0;
		selectorWork			= new int[8];
		for (i = 0;i < 8;i++) {
			selectorWork [i] = 0;
		}
		waitFlame			= 0;
		flameCount			= 0;
		flameTimer			= 0;
		totalTimer			= 0;
			
		initFlag		= 1;

	}

	void Awake () {
	}

	void Start () {

	}
	
	/// <summary>
	/// Advances the intermission by one frame and returns gameMapMode. Each case either finishes in
	/// one call, opening a window and moving on, or polls the cursor and buttons. A nonzero
	/// CursolMove result means the cursor moved this frame, and the case then waits. The caller
	/// receives -2 after a retry, -3 after a quick load and -10 after a confirmed return to the
	/// title.
	/// </summary>
	public int Update_Main () {

		if (initFlag == 0) {
			return 0;
		}

		totalTimer += Time.deltaTime;;

		// While a wait or a transition is pending, only the counters advance. The whole switch,
		// with its input, is skipped for that call.
		if (waitFlame != 0 || gameMapModePhase != -1) {
			if (waitFlame >= 1) {
				waitFlame--;
			}
			if (gameMapModePhase != -1) {
				int		phase,phasesub;
				phase	= gameMapModePhase / 1000;
				phasesub = gameMapModePhase % 1000;
				// Once the animation time reaches 1.0, the phase goes back to -1 and input resumes
				// on the next call.
				if (transitionCTRL.GetTransitionAnimeTime (phasesub) >= 1.0f) {
					gameMapModePhase = - 1;
				}
			}
		} else {

			int		bt0,bt1,bt3,bt4;
			int		i,ii,iii,iiii;
			Vector3		vec3;
			GameCommon.ItemData			itemData;

			// Most cases treat bt0 as confirm and bt1 as cancel. A few cases re-read their own
			// buttons.
			bt0 = _sysCTRL.Get_Button(0,2);
			bt1 = _sysCTRL.Get_Button(0,1);

			switch (gameMapMode) {

				// Case 0 has no body and falls into 100, which rebuilds the main screen. Duplicate
				// units are removed, the leader's voice ID and the grouped flags are refreshed,
				// the state-2 unit list is re-read, and equipment and parameters are recomputed
				// before the window opens.
				case 0 :

				case 100 :
					CheckUnitWork ();
					CheckCharacterVoice ();		// キャラクターボイス
					CheckItemGetFlag ();

					// リスト取得
					unitList = unitManager.GetUnitListByState (2);
					unitManager.CheckUnitEquipItem ();
					unitManager.InitUnitParameter ();

					// シナリオのマップ上のフラグを戻す
					RollBackScenarioFlag();

					windowManager.SetInterMissionMain (0,1,mainWindowStatus,unitList);
					commanderSelectBackup = 0;
					selectedUnitCTRL = null;

// Goes to 210 rather than 200, so the leader's class-point check runs after every rebuild.
gameMapMode = 210;
					break;

				case 200 :
				case 210 :
					// Starts the fade-in (phase 0, animation (0,0)). The next case runs only once
					// it completes.
					gameMapModePhase = 0;
					transitionCTRL.SetTransitionAnime (0,0);

					ii = 0;
					if (gameMapMode == 210) {
						ii++;
					}
					gameMapMode = 1000;

					// Only entry through 210 checks the leader. The check needs 20 or more class
					// points, element 2 of the current class-tree entry at 1 or less, and none of
					// the checked tree entries reporting an open level of 3 or more. When all
					// three hold, a message is shown and mode 1010 waits for a button.
					if (ii != 0) {

						if (gameSystemWork.gameSelect == 1) {
							iii = unitManager.GetCharactorNumber ("レディン");
							selectedUnitCTRL = unitManager.SearchWorkFromCharaID (iii,0);
							
						} else {
							iii = unitManager.GetCharactorNumber ("エルウィン");
							selectedUnitCTRL = unitManager.SearchWorkFromCharaID (iii,0);
						}
						if (selectedUnitCTRL.GetClassPoint() >= 20) {
							i = selectedUnitCTRL.GetClassTreeIndex (selectedUnitCTRL.GetClassIndex());
							iii = selectedUnitCTRL.GetClassTreeElement (i,2);
							if (iii <= 1) {
								ii = 0;
								i = selectedUnitCTRL.GetClassTreeElement (1,0);
								if (i >= 0) {
									if (selectedUnitCTRL.CheckClassTreeOpen (i) >= 3) {
										ii = 1;
									}
								}
								i = selectedUnitCTRL.GetClassTreeElement (1,0);
								if (i >= 0) {
									if (selectedUnitCTRL.CheckClassTreeOpen (i) >= 3) {
										ii = 1;
									}
								}
								i = selectedUnitCTRL.GetClassTreeElement (2,0);
								if (i >= 0) {
									if (selectedUnitCTRL.CheckClassTreeOpen (i) >= 3) {
										ii = 1;
									}
								}
								i = selectedUnitCTRL.GetClassTreeElement (2,0);
								if (i >= 0) {
									if (selectedUnitCTRL.CheckClassTreeOpen (i) >= 3) {
										ii = 1;
									}
								}
								if (ii == 0) {
									windowManager.SetScenarioMessageWindow (26,137,null,4,0,0);
									gameMapMode = 1010;
								}
							}
						}

					}
					break;

				case 1000 :
				case 1010 :
					// Mode 1010 only dismisses the message. Confirm or cancel closes it and
					// returns to the menu after an 8-frame wait.
					if (gameMapMode == 1010) {
						if (bt0 == 1 || bt1 == 1) {
							soundCTRL.Audio_PlaySE (StSound.SE_CANCEL_A);
							windowManager.CloseSystemMessageWindow();
							gameMapMode = 1000;
							waitFlame = 8;
						}
					} else {
					
						// カーソル移動
						i = windowManager.CursolMove (20,20,0);
						// Cursor 20 is the main menu. Any movement refreshes the information panel
						// for the highlighted entry.
						if (i != 0) {
							windowManager.SetInterMissionInfomation (mainWindowStatus);
						} else {
							bt3 = _sysCTRL.Get_Button(0,3);
							if (bt3 == 1) {
								waitFlame = 10;
								windowManager.SetCursolSelect (4,20);	// ★カーソル下
								windowManager.SetInterMissionInfomation (mainWindowStatus);
								soundCTRL.Audio_PlaySE (StSound.SE_CURSOL_L);
							} else {
								bt3 = _sysCTRL.Get_Button(0,8);
								// Button 8 opens the three-choice prompt that mode 3000 handles.
								if (bt3 == 1) {
									waitFlame = 10;
									gameMapMode = 3000;
									windowManager.SetSystemMessageSelect3 (StData.INFO_RETURNTO_TITLEMENU,0);
								} else {
									// 表示ウインドウの切り替え
									bt3 = _sysCTRL.Get_Button(0,4);
									// Buttons 4 and 5 switch mainWindowStatus to 0 or 1. Button 0
									// then opens the story window for 0 or the mini map for 1.
									bt4 = _sysCTRL.Get_Button(0,5);
									if (bt3 == 1) {
										// ステータスウインドウへ
										mainWindowStatus = 0;
										windowManager.ChangeInterMissionLeftRight (0);
										windowManager.SetInterMissionInfomation (mainWindowStatus);
									}
									if (bt4 == 1) {
										// 情報ウインドウへ
										mainWindowStatus = 1;
										windowManager.ChangeInterMissionLeftRight (1);
										windowManager.SetInterMissionInfomation (mainWindowStatus);
									}
									bt3 = _sysCTRL.Get_Button(0,0);
									if (bt3 == 1) {
										if (mainWindowStatus == 0) {
											// マップ
											gameMapMode = 1200;
										} else {
											// ミニマップ
											gameMapMode = 1300;
										}
									}

// Button 11 opens the test scenario selector (mode 2000) only when StDebug.bootOption is -1.
if (StDebug.bootOption == -1) {

									bt3 = _sysCTRL.Get_Button(0,11);
									if (bt3 == 1) {

										windowManager.SetScenarioSelect();
										gameMapMode = 2000;
										break;
									}
}
									if (bt0 == 1 || bt1 == 1) {
										if (bt0 == 1) {
											// With bootOption 99, only entry 4 can be chosen, and
											// other entries are ignored.
											i = windowManager.GetCursolWork(20,1);
											// ★test★
											if (StDebug.bootOption == 99 && i != 4) {
												break;
											}
											
											// 画面遷移アニメ
											if (i >= 0 && i <= 3) {
												// Entries 0 to 3 leave the main screen, so they
												// start the fade-out (phase 2000, animation (0,2)),
												// and the target mode's setup runs after it
												// completes. Entry 4 stays on this screen and opens
												// the retry prompt.
												gameMapModePhase = 2000;
												transitionCTRL.SetTransitionAnime (0,2);
											}
											
											switch (i) {
												case 0 : gameMapMode = 10000;	break;	// ★隊長情報★
												case 1 : gameMapMode = 20000;	break;	// ★アイテムショップ★
												case 2 : gameMapMode = 30000;	break;	// ★シナリオツリー★
												case 3 : gameMapMode = 40000;	break;	// ★セーブ・ロード★
												case 4 : 	// リトライ
													windowManager.SetMiniMessageSelect2 (0,167);	// リトライ
													gameMapMode = 1500;
													break;
											}
											soundCTRL.Audio_PlaySE (StSound.SE_CHECK_OK_L);
										}
									}
								}
							}
						}
					}
					break;

				case 1200 :		// シナリオストーリーウインドウ
					string			strtmp = string.Empty;
					
					if (gameSystemWork.gameSelect == 1) {
						strtmp = GameData.Path_VoiceLang1;
					}
					if (gameSystemWork.gameSelect == 2) {
						strtmp = GameData.Path_VoiceLang2;
					}
					// The narration path is the game's voice folder, then the scenario number as
					// three digits, then the narration suffix. Scenario 7 in game 1 gives
					// Path_VoiceLang1 + "007" + Path_VoiceNarration, and a gameSelect other than 1
					// or 2 leaves the folder part empty.
					strtmp += (gameSystemWork.scenarioNumber.ToString("D3") + GameData.Path_VoiceNarration);
					
					windowManager.ChangeInterMissionStoryWindow (1);
					soundCTRL.Audio_PlayVoice (strtmp,2);
					Debug.Log ("[ ★★★★ intermission narration voice ] strtmp=" + strtmp);
					
					gameMapMode = 1220;
					break;

				case 1220 :
					// This case re-reads buttons 1 and 0 itself, so the button that opened the
					// story window also closes it.
					bt1 = _sysCTRL.Get_Button(0,1);
					bt0 = _sysCTRL.Get_Button(0,0);
					if (bt1 == 1 || bt0 == 1) {
						windowManager.ChangeInterMissionStoryWindow (0);
						windowManager.SetInterMissionInfomation (mainWindowStatus);
						
						soundCTRL.Audio_StopVoice();

						waitFlame = 10;
						gameMapMode = 1000;
					}
					break;

				case 1300 :		// ミニマップウインドウ
					// The mini map is drawn for the current game and scenario and is given the
					// whole scenarioUnitList.
					windowManager.SetMiniMap (gameSystemWork.gameSelect, gameSystemWork.scenarioNumber);
					windowManager.SetMiniMapUnitList (scenarioUnitList);
					Debug.Log ("[ ★★★★ intermission minimap ]");
					
					gameMapMode = 1320;
					break;
					
				case 1320 :
					bt1 = _sysCTRL.Get_Button(0,1);
					bt0 = _sysCTRL.Get_Button(0,0);
					if (bt1 == 1 || bt0 == 1) {
						windowManager.CloseMiniMap();
						windowManager.SetInterMissionInfomation (mainWindowStatus);

						waitFlame = 10;
						gameMapMode = 1000;
					}
					break;

				case 1500 : 	// リトライ確認
					// On confirm, SelectorSub(3) also starts the fade-out and the BGM fade, so
					// mode 1600 runs after the transition.
					i = SelectorSub (3);
					if (i <= -1) {
						break;
					}
					if (i == 0) {
						gameMapMode = 1000;
					} else {
						gameMapMode = 1600;
					}
					waitFlame = 8;
					break;
					
				case 1600 : 	// リトライ
					// Start state mode 1 is applied before leaving, and -2 is returned to the
					// caller.
					unitManager.SetUnitListStartState (1,gameSystemWork.scenarioNumber,-1);
					windowManager.CloseInterMissionMain();
					gameMapMode = -2;
					break;

				case 2000 : 	// テストプレー要シナリオセレクト
				
					// Test scenario selector on cursor 21. Button 6 gives every state-2 unit all
					// magic flags and adds items 0 through 99 and 20000 money. Button 7 adds 3
					// levels and 15 class points to each unit. Cancel returns to the menu, and
					// confirm starts the fade-out and moves to mode 2100.
					i = windowManager.CursolMove (21,21,0);
					if (i != 0) {
						break;
					}
				
					bt3 = _sysCTRL.Get_Button(0,6);
					bt4 = _sysCTRL.Get_Button(0,7);
					
					// スキップ
					if (bt3 == 1) {

						CheckUnitWork();
						CheckCharacterVoice ();		// キャラクターボイス
						
						// リスト取得
						unitList = unitManager.GetUnitListByState (2);

						ii = unitList.Count;
						for (i = 0;i < ii;i++) {
							unitList [i].SetMagicFlagAll();
						}

						for (iiii = 0;iiii < 100;iiii++) {
							unitManager.AddItem (iiii);
						}
						StWork.AddMoney (20000);
						
						soundCTRL.Audio_PlaySE (StSound.SE_CHECK_OK_M);
					}

					// サマリー
					if (bt4 == 1) {

						// リスト取得
						unitList = unitManager.GetUnitListByState (2);

						ii = unitList.Count;
						for (i = 0;i < ii;i++) {
							unitList [i].AddLevel (3);
							unitList [i].AddClassPoint (15);
						}
					
						soundCTRL.Audio_PlaySE (StSound.SE_CHECK_OK_L);
					}

					if (bt0 == 1 || bt1 == 1) {
						if (bt1 == 1) {
							soundCTRL.Audio_PlaySE (StSound.SE_CANCEL_A);
							windowManager.CloseScenarioSelect();
							gameMapMode = 1000;									// ★インターミッション待機に戻る★
						} else {
							if (bt0 == 1) {
								gameMapModePhase = 2000;
								transitionCTRL.SetTransitionAnime (0,2);
								soundCTRL.Audio_PlaySE (StSound.SE_CHECK_OK_L);
								gameMapMode = 2100;
							}
							break;
						}
					}
					break;

				case 2100 :		// シナリオ保存/決定
					// The cursor-21 value is passed to RollBackScenario as a scenario number. The
					// main window is rebuilt with the current unitList, and mode 100 then re-reads
					// units and flags for the new scenario.
					ii = windowManager.GetCursolWork (21,1);
					
					RollBackScenario (ii);

					windowManager.SetCursolWork (22,1,0);
					windowManager.ChangeInterMissionMain (unitList);
					windowManager.CloseScenarioSelect();

					SetMapFlagObjectActive();

					gameMapMode = 100;									// ★インターミッション待機に戻る★
					break;

				case 3000 :		// タイトル選択
				
					// カーソル移動
					i = windowManager.CursolMove (14,14,0);
					// Three-choice prompt on cursor 14. Entry 0 or cancel goes back to the menu,
					// entry 1 asks again in mode 3700, and entry 2 opens the in-game manual in
					// mode 3200.
					if (i != 0) {
						break;
					}
				
					bt0 = _sysCTRL.Get_Button(0,2);
					bt1 = _sysCTRL.Get_Button(0,1);
					if (bt0 == 1 || bt1 == 1) {
						if (bt1 == 1) {
							soundCTRL.Audio_PlaySE (StSound.SE_CANCEL_A);
							windowManager.CloseSystemMessageWindow();
							gameMapMode = 1000;
						} else {
							i = windowManager.GetCursolWork (14,1);
							switch (i) {
								case 0 :
									windowManager.CloseSystemMessageWindow();
									gameMapMode = 1000;
									break;
								case 1 :
									windowManager.CloseSystemMessageWindow();
									windowManager.SetSystemMessageSelect2 (StData.INFO_RETURNTO_TITLEMENU_RE,0);	// もう一度メッセージ
									soundCTRL.Audio_PlaySE (StSound.SE_CHECK_OK_M);
									gameMapMode = 3700;
									break;
								case 2 :
									// マニュアルを開く
									windowManager.CloseSystemMessageWindow();
									windowManager.SetInGameManual (0,23);
									soundCTRL.Audio_PlaySE (StSound.SE_CHECK_OK_M);
									gameMapMode = 3200;							// マニュアル
									break;
							}
						}
					}
					break;

				case 3200 :		// マニュアル
					// カーソル移動
					i = windowManager.CursolMove (49,49,0);
					// The manual reacts only to cancel. Confirm on cursor 49 does nothing here.
					if (i != 0) {
						break;
					}

					bt0 = _sysCTRL.Get_Button(0,2);
					bt1 = _sysCTRL.Get_Button(0,1);
					if (bt0 == 1 || bt1 == 1) {
						if (bt1 == 1) {
							soundCTRL.Audio_PlaySE (StSound.SE_CANCEL_A);
							windowManager.CloseInGameManual();
							gameMapMode = 1000;
						}
					}
					break;

				case 3700 :		// リセット確認　タイトルに戻る？
					// カーソル移動
					i = windowManager.CursolMove (13,13,0);
					if (i != 0) {
						break;
					}
				
					bt0 = _sysCTRL.Get_Button(0,2);
					bt1 = _sysCTRL.Get_Button(0,1);
					if (bt0 == 1 || bt1 == 1) {
						if (bt1 == 1) {
							soundCTRL.Audio_PlaySE (StSound.SE_CANCEL_A);
							windowManager.CloseSystemMessageWindow();
							gameMapMode = 1000;
						} else {
							// Entry 0 backs out. Any other entry confirms, fades out, stops the
							// BGM through Audio_PlayBGM(-1,2) and reaches 3800 after the
							// transition.
							i = windowManager.GetCursolWork (13,1);
							if (i == 0) {
								soundCTRL.Audio_PlaySE (StSound.SE_CANCEL_A);
								windowManager.CloseSystemMessageWindow();
								gameMapMode = 1000;
							} else {
								// タイトルに戻る
								soundCTRL.Audio_PlaySE (StSound.SE_CHECK_OK_M);
								
								gameMapModePhase = 2000;
								transitionCTRL.SetTransitionAnime (0,2);
								windowManager.CloseSystemMessageWindow();
								soundCTRL.Audio_PlayBGM (-1,2);
								
								gameMapMode = 3800;
							}
							break;
						}
					}
					break;

				case 3800 :		// タイトルに戻る
					// Same exit steps as the retry, but -10 is returned.
					unitManager.SetUnitListStartState (1,gameSystemWork.scenarioNumber,-1);
					windowManager.CloseInterMissionMain();
					gameMapMode = -10;
					break;

				case 10000 :		// 隊長情報画面
					// The entry cases of the sub-screens (10000, 20000, 30000, 40000) run after
					// the menu's fade-out. Each closes the main window, opens its own window and
					// starts the fade-in.
					gameMapModePhase = 0;
					transitionCTRL.SetTransitionAnime (0,0);

					windowManager.CloseInterMissionMain();
					// Opens with the unit at commanderSelectBackup highlighted.
					windowManager.SetCommanderInfo (unitList,commanderSelectBackup,1,null);

					windowManager.SetCommanderSelect (46);	// ☆左隊員
					gameMapMode = 10500;
					break;

				case 10500 :
					// カーソル移動
					i = windowManager.CursolMove (46,46,0);
					// A CursolMove result of 1 adds an 8-frame wait, and other nonzero results
					// only skip this frame.
					if (i != 0) {
						if (i == 1) {
							waitFlame = 8;
						}
					} else {
						if (bt0 == 1 || bt1 == 1) {
							if (bt1 == 1) {
								// Cancel remembers the highlighted unit and fades out. Mode 10600
								// then restores the main window after the transition.
								commanderSelectBackup = windowManager.GetCursolWork (46,1);
								gameMapModePhase = 2000;
								transitionCTRL.SetTransitionAnime (0,2);
									
								soundCTRL.Audio_PlaySE (StSound.SE_CANCEL_A);
								gameMapMode = 10600;
							} else if (bt0 == 1) {

								// 決定

								i = windowManager.GetCursolWork (46,1);
								// The unit at this cursor-46 index becomes selectedUnitCTRL, and
								// it stays the target of every commander sub-screen.
								commanderSelectBackup = i;
								selectedUnitCTRL = unitList [i];
								windowManager.SetCommanderMenu (0);
								soundCTRL.Audio_PlaySE (StSound.SE_CHECK_OK_L);
								waitFlame = 8;
								gameMapMode = 11000;
							}
							break;
						}
					}
					break;
					
				case 10600 :		// もとにもどる
					windowManager.CloseCommanderInfo();
					windowManager.CloseCommanderSelect();
					windowManager.SetInterMissionMain (0,0,mainWindowStatus,unitList);
					// Rebuilds the leader's sprite, which depends on the current class. Mode 200
					// then fades back in without the class-point check.
					SetMapFlagObjectActive();
					gameMapMode = 200;		// ★インターミッション待機に戻る★
					break;

				case 11000 :	// 隊長コマンドメニュー
					// Repeat buttons 4 and 5 move cursor 46 through CursolMove, and the unit at
					// its new value becomes selectedUnitCTRL without leaving the menu. The class,
					// magic, mercenary, skill and item screens use the same pattern, each
					// redrawing its own window for the new unit.
					bt3 = StInput.Get_ButtonRepeat(0,4);
					bt4 = StInput.Get_ButtonRepeat(0,5);
					if (bt3 != 0 || bt4 != 0) {
						// キャラ情報の変更
						windowManager.CursolMove (46,46,0);
						i = windowManager.GetCursolWork (46,1);
						commanderSelectBackup = i;
						selectedUnitCTRL = unitList [i];
						windowManager.SetCommanderMenu (0);
						waitFlame = 8;
						Debug.Log ("[ ◆ キャラ変更 ] 名前=" + selectedUnitCTRL.GetCharactorName());
					} else {
						// カーソル移動
						i = windowManager.CursolMove (23,23,0);
						if (i != 0) {
							break;
						}
						if (bt0 == 1 || bt1 == 1) {
							if (bt1 == 1) {
								// キャンセル
								windowManager.CloseCommanderMenu();
								windowManager.SetCommanderInfo (unitList,commanderSelectBackup,1,null);
								soundCTRL.Audio_PlaySE (StSound.SE_CANCEL_A);
								gameMapMode = 10500;
								waitFlame = 8;
							} else if (bt0 == 1) {

								// 決定
								i = windowManager.GetCursolWork (23,1);
								// Menu entries 0 to 4 open the class tree, the magic list, the
								// standby mercenary list, the skill slots and the item slots. The
								// item screen opens only when GetItemList(-1) is not empty, but
								// the confirm sound plays either way. Each screen's cancel passes
								// its entry number back to SetCommanderMenu.
								switch (i) {
									case 0 :
										// クラスチェンジ
										windowManager.CloseCommanderMenu();
										windowManager.CloseCommanderInfo();
										windowManager.SetClassTree();
										gameMapMode = 12000;
										break;
									case 1 :
										// 覚えている魔法一覧
										windowManager.CloseCommanderMenu();
										windowManager.CloseCommanderInfo();
										windowManager.SetMagicSelectMenu (selectedUnitCTRL,1);
										gameMapMode = 13000;
										break;
									case 2 :
										// 待機傭兵
										windowManager.CloseCommanderMenu();
										windowManager.CloseCommanderInfo();
										i = windowManager.GetCursolWork (46,1);
										windowManager.SetStandbyMercenaryList (i,1);
										gameMapMode = 14000;
										break;
									case 3 :
										// スキルセット
										windowManager.CloseCommanderMenu();
										windowManager.CloseCommanderInfo();
										windowManager.SetSkillSlotMenu (1);
										windowManager.SetSkillList (0,1);
										gameMapMode = 15000;
										break;
									case 4 :
										// アイテムスロット
										intList = unitManager.GetItemList (-1);		// 全アイテムリストの取得
										if (intList.Count >= 1) {
											windowManager.CloseCommanderMenu();
											windowManager.CloseCommanderInfo();
											windowManager.SetItemSlotMenu (1);
											windowManager.SetItemList (0,1);
											gameMapMode = 16000;
										}
										break;
								}
								soundCTRL.Audio_PlaySE (StSound.SE_CHECK_OK_L);
								waitFlame = 8;
							}
							break;
						}
					}
					break;

				case 12000 :	// クラスチェンジ
					bt3 = StInput.Get_ButtonRepeat(0,4);
					bt4 = StInput.Get_ButtonRepeat(0,5);
					if (bt3 != 0 || bt4 != 0) {
						// キャラ情報の変更
						windowManager.CursolMove (46,46,0);
						i = windowManager.GetCursolWork (46,1);
						commanderSelectBackup = i;
						selectedUnitCTRL = unitList [i];
						windowManager.SetClassTree();
						soundCTRL.Audio_StopVoice();
						waitFlame = 8;
						Debug.Log ("[ ◆ キャラ変更 ] 名前=" + selectedUnitCTRL.GetCharactorName());
					} else {
						// カーソル移動
						i = windowManager.CursolMove (24,24,0);
						if (i != 0) {
							break;
						}
						if (bt0 == 1 || bt1 == 1) {
							if (bt1 == 1) {
								// キャンセル
								windowManager.CloseClassTree();
								commanderSelectBackup = windowManager.GetCursolWork (46,1);
								windowManager.SetCommanderInfo (unitList,commanderSelectBackup,1,null);
								windowManager.SetCommanderMenu (0);
								soundCTRL.Audio_PlaySE (StSound.SE_CANCEL_A);
								soundCTRL.Audio_StopVoice();
								gameMapMode = 11000;
								waitFlame = 8;
							} else if (bt0 == 1) {

								// 決定
								i = windowManager.GetCursolWork (24,1);
								// Element 0 of the cursor-24 entry is the target class, and a
								// negative value or the current class does nothing. A
								// GetClassTreeFlag of 1 allows an immediate change (12100).
								// Otherwise, an open level of 2 or more from CheckClassTreeOpen
								// asks for confirmation (12200), and anything else keeps mode
								// 12000 and plays the NG sound.
								ii = selectedUnitCTRL.GetClassTreeElement (i,0);
								iii = selectedUnitCTRL.GetClassDataNumber();
								if (ii >= 0 && ii != iii) {
									iiii = selectedUnitCTRL.GetClassTreeFlag (ii);
									if (iiii == 1) {
										// クラスチェンジ
										gameMapMode = 12100;
									} else {
										iiii = selectedUnitCTRL.CheckClassTreeOpen (ii);
										if (iiii >= 2) {
											// クラス開放
											windowManager.SetClassDialog();
											gameMapMode = 12200;
										}
									}
								
									if (gameMapMode != 12000) {
										soundCTRL.Audio_PlaySE (StSound.SE_CHECK_OK_L);
									} else {
										soundCTRL.Audio_PlaySE (StSound.SE_CHECK_NG);
									}
								}
								waitFlame = 8;
							}
							break;
						}
					}
					break;

				case 12100 :	// クラスチェンジ
					i = windowManager.GetCursolWork (24,1);
					ii = selectedUnitCTRL.GetClassTreeElement (i,0);
					iii = selectedUnitCTRL.GetCharactorDataNumber();
					// ClassChange is keyed by the unit's character data number.
					// ChangeClassTree(24) then redraws the tree at the same cursor.
					unitManager.ClassChange (iii,ii,1);
					soundCTRL.Audio_PlaySE (StSound.SE_CLASS_CHANGE);
					windowManager.CloseClassDialog();
					windowManager.ChangeClassTree (24);
					gameMapMode = 12000;
					waitFlame = 8;
					break;

				case 12200 :	// クラスチェンジ確認ダイアログ
					i = windowManager.CursolMove (25,25,0);
					if (i != 0) {
						break;
					}
					if (bt0 == 1 || bt1 == 1) {
						if (bt1 == 1) {
							// キャンセル
							windowManager.CloseClassDialog();
							soundCTRL.Audio_PlaySE (StSound.SE_CANCEL_A);
							gameMapMode = 12000;
							waitFlame = 8;
						} else if (bt0 == 1) {
							// 決定
							i = windowManager.GetCursolWork (25,1);
							if (i == 0) {
								//	選択したらクラス開放しクラスチェンジする
								ii = windowManager.GetCursolWork (24,1);
								
								// Element 1 of the chosen entry is deducted from the unit's class
								// points before the change, so 10 points with a cost of 8 leaves
								// 2.
								iii = selectedUnitCTRL.GetClassTreeElement (ii,1);
								selectedUnitCTRL.AddClassPoint (-iii);
								iii = selectedUnitCTRL.GetClassTreeElement (ii,0);
								iiii = selectedUnitCTRL.GetCharactorDataNumber();
								unitManager.ClassChange (iiii,iii,1);
								// A value of 5 in element 2 selects the other jingle.
								if (selectedUnitCTRL.GetClassTreeElement (ii,2) != 5) {
									soundCTRL.Audio_PlaySE (StSound.SE_JINGLE_CLASSOPEN);
								} else {
									soundCTRL.Audio_PlaySE (StSound.SE_JINGLE_CLASSMAX);
								}
									// The voice set is the unit's talk ID, or animeFileName parsed
									// as an integer when the talk ID is negative, so that name
									// must hold integer text. Random.Range(0,2) on ints yields 0
									// or 1, which selects voice 102 or 103.
									i = selectedUnitCTRL.GetTalkID();
									if (i < 0) {
										i = int.Parse(selectedUnitCTRL.charactorData.animeFileName);
									}
									ii = UnityEngine.Random.Range (0,2);
									
									soundCTRL.Audio_PlaySystemVoice(i,102+ii,0);
					
								// トロフィー　クラスアップ
									i = selectedUnitCTRL.GetCharactorDataNumber();
									if (gameSystemWork.gameSelect == 1) {
										iii = unitManager.GetCharactorNumber ("レディン");
										iiii = 30;
									} else {
										iii = unitManager.GetCharactorNumber ("エルウィン");
										iiii = 41;
									}
									if (i == iii && selectedUnitCTRL.GetClassTreeFlag(-1) == 1 && StWork.Ps4_trophy.GetTrophy (iiii) == 0) {
										StWork.Ps4_trophy.UnlockTrophy (iiii);
										Debug.Log ("[ ◆ PS4 Trophy check ] トロフィー獲得 No."+iiii);
									}

								windowManager.ChangeClassTree (24);
							} else {
								// ノーを選択したらキャンセルして戻る
								soundCTRL.Audio_PlaySE (StSound.SE_CANCEL_A);
							}
							// For both yes and no, parameters are recomputed and the dialog is
							// closed before the tree takes input again.
							unitManager.InitUnitParameter();
							windowManager.CloseClassDialog();
							gameMapMode = 12000;

							waitFlame = 8;
						}
						break;
					}
					break;

				case 13000 : 	// 覚えている魔法一覧
					bt3 = StInput.Get_ButtonRepeat(0,4);
					bt4 = StInput.Get_ButtonRepeat(0,5);
					if (bt3 != 0 || bt4 != 0) {
						// キャラ情報の変更
						windowManager.CursolMove (46,46,0);
						i = windowManager.GetCursolWork (46,1);
						commanderSelectBackup = i;
						selectedUnitCTRL = unitList [i];
						windowManager.SetMagicSelectMenu (selectedUnitCTRL,1);
						waitFlame = 8;
						Debug.Log ("[ ◆ キャラ変更 ] 名前=" + selectedUnitCTRL.GetCharactorName());
					} else {
						// カーソル移動
						i = windowManager.CursolMove (28,28,0);
						// A read-only list: only unit switching and cancel are handled.
						if (i != 0) {
							break;
						}
						if (bt0 == 1 || bt1 == 1) {
							if (bt1 == 1) {
								// キャンセル
								windowManager.CloseMagicSelectMenu();
								commanderSelectBackup = windowManager.GetCursolWork (46,1);
								windowManager.SetCommanderInfo (unitList,commanderSelectBackup,1,null);
								windowManager.SetCommanderMenu (1);
								soundCTRL.Audio_PlaySE (StSound.SE_CANCEL_A);
								gameMapMode = 11000;
								waitFlame = 8;
							}
							break;
						}
					}
					break;

				case 14000 :	// 現在待機中の傭兵一覧
					bt3 = StInput.Get_ButtonRepeat(0,4);
					bt4 = StInput.Get_ButtonRepeat(0,5);
					if (bt3 != 0 || bt4 != 0) {
						// キャラ情報の変更
						windowManager.CursolMove (46,46,0);
						i = windowManager.GetCursolWork (46,1);
						commanderSelectBackup = i;
						selectedUnitCTRL = unitList [i];
						windowManager.SetStandbyMercenaryList (i,1);
						waitFlame = 8;
						Debug.Log ("[ ◆ キャラ変更 ] 名前=" + selectedUnitCTRL.GetCharactorName());
					} else {
						// カーソル移動
						i = windowManager.CursolMove (8,8,0);
						if (i != 0) {
							break;
						}
						if (bt0 == 1 || bt1 == 1) {
							if (bt1 == 1) {
								// キャンセル
								windowManager.CloseStandbyMercenaryList();
								commanderSelectBackup = windowManager.GetCursolWork (46,1);
								windowManager.SetCommanderInfo (unitList,commanderSelectBackup,1,null);
								windowManager.SetCommanderMenu (2);
								soundCTRL.Audio_PlaySE (StSound.SE_CANCEL_A);
								gameMapMode = 11000;
								waitFlame = 8;
							}
							break;
						}
					}
					break;

				case 15000 :	// スキルセット
					bt3 = StInput.Get_ButtonRepeat(0,4);
					bt4 = StInput.Get_ButtonRepeat(0,5);
					if (bt3 != 0 || bt4 != 0) {
						// キャラ情報の変更
						windowManager.CursolMove (46,46,0);
						// The highlighted slot on cursor 48 is kept when switching units, so the
						// list redraws for the same slot.
						ii = windowManager.GetCursolWork (48,1);
						i = windowManager.GetCursolWork (46,1);
						commanderSelectBackup = i;
						selectedUnitCTRL = unitList [i];
						windowManager.SetSkillList (ii,0);
						waitFlame = 8;
						Debug.Log ("[ ◆ キャラ変更 ] 名前=" + selectedUnitCTRL.GetCharactorName());
					} else {
						// カーソル移動
						i = windowManager.CursolMove (48,48,0);
						if (i != 0) {
							break;
						}

						// セットを外す
						bt3 = StInput.Get_ButtonRepeat(0,3);
						// Button 3 empties the highlighted slot if it holds a skill, then
						// recomputes parameters.
						if (bt3 != 0) {
							ii = windowManager.GetCursolWork (48,1);
							if (selectedUnitCTRL.GetSkillSelect (ii) >= 0) {
								selectedUnitCTRL.SetSkillSelect (ii,-1);
								windowManager.SetSkillSlotMenu (0);
								windowManager.SetSkillList (ii,0);
								unitManager.InitUnitParameter();
								soundCTRL.Audio_PlaySE (StSound.SE_SKILL_SET);
							}
						} else {
							if (bt0 == 1 || bt1 == 1) {
								if (bt1 == 1) {
									// キャンセル
									windowManager.CloseSkillList();
									commanderSelectBackup = windowManager.GetCursolWork (46,1);
									windowManager.SetCommanderInfo (unitList,commanderSelectBackup,1,null);
									windowManager.SetCommanderMenu (3);
									soundCTRL.Audio_PlaySE (StSound.SE_CANCEL_A);
									gameMapMode = 11000;
									waitFlame = 8;
								} else if (bt0 == 1) {

									// 決定
									ii = windowManager.GetCursolWork (48,1);
									windowManager.SetSkillList (ii,2);
									soundCTRL.Audio_PlaySE (StSound.SE_CHECK_OK_M);
									gameMapMode = 15100;
									waitFlame = 8;
								}
								break;
							}
						}
					}
					break;

				case 15100 :	// スキルセット
					i = windowManager.CursolMove (26,26,0);
					if (i != 0) {
						break;
					}

					if (bt0 == 1 || bt1 == 1) {
						if (bt1 == 1) {
							// キャンセル
							ii = windowManager.GetCursolWork (48,1);
							windowManager.SetSkillSlotMenu (0);
							windowManager.SetSkillList (ii,0);
							soundCTRL.Audio_PlaySE (StSound.SE_CANCEL_A);
							gameMapMode = 15000;
							waitFlame = 8;
						} else if (bt0 == 1) {

							// 決定
							i = windowManager.GetCursolWork (26,1);
							i += windowManager.GetCursolWork (26,0) * 10;
							ii = windowManager.GetCursolWork (48,1);
							
							// There are two skill slots, 0 and 1. If the chosen skill already sits
							// in the other slot, that slot is cleared first, so one skill never
							// fills both.
							intList = selectedUnitCTRL.GetSkillList();
							if (ii == 0) {
								iiii = selectedUnitCTRL.GetSkillSelect (1);
								if (intList [i] == iiii) {
									selectedUnitCTRL.SetSkillSelect (1,-1);
								}
							} else {
								iiii = selectedUnitCTRL.GetSkillSelect (0);
								if (intList [i] == iiii) {
									selectedUnitCTRL.SetSkillSelect (0,-1);
								}
							}
							selectedUnitCTRL.SetSkillFromSkillList (ii,i);
							windowManager.SetSkillSlotMenu (0);
							windowManager.SetSkillList (ii,0);
							
							unitManager.InitUnitParameter();
							
							soundCTRL.Audio_PlaySE (StSound.SE_SKILL_SET);
							gameMapMode = 15000;
							
							waitFlame = 8;
						}
						break;
					}
					break;

				case 16000 :	// アイテムスロット
					bt3 = StInput.Get_ButtonRepeat(0,4);
					bt4 = StInput.Get_ButtonRepeat(0,5);
					if (bt3 != 0 || bt4 != 0) {
						// キャラ情報の変更
						windowManager.CursolMove (46,46,0);
						ii = windowManager.GetCursolWork (47,1);
						i = windowManager.GetCursolWork (46,1);
						commanderSelectBackup = i;
						selectedUnitCTRL = unitList [i];
						windowManager.SetItemList (ii,0);
						waitFlame = 8;
						Debug.Log ("[ ◆ キャラ変更 ] 名前=" + selectedUnitCTRL.GetCharactorName());
					} else {
						// カーソル移動
						i = windowManager.CursolMove (47,47,0);
						if (i != 0) {
							break;
						}

						// セットを外す

						bt3 = StInput.Get_ButtonRepeat(0,3);
						if (bt3 != 0) {
							ii = windowManager.GetCursolWork (47,1);
							// Button 3 unequips the highlighted slot. The item ID returned by
							// RemoveItem goes back to stock and AddItemEquip is called with -1,
							// while a negative return changes nothing.
							if (selectedUnitCTRL.GetEquipItemNumber (ii) >= 0) {
								i = selectedUnitCTRL.RemoveItem (ii);
								if (i >= 0) {
									unitManager.AddItemStock (i);
									unitManager.AddItemEquip (i,-1);
									windowManager.SetItemList (ii,0);
									unitManager.InitUnitParameter();
									soundCTRL.Audio_PlaySE (StSound.SE_SKILL_SET);
								}
							}
						} else {
							if (bt0 == 1 || bt1 == 1) {
								if (bt1 == 1) {
									// キャンセル
									windowManager.CloseItemList();
									commanderSelectBackup = windowManager.GetCursolWork (46,1);
									windowManager.SetCommanderInfo (unitList,commanderSelectBackup,1,null);
									windowManager.SetCommanderMenu (4);
									soundCTRL.Audio_PlaySE (StSound.SE_CANCEL_A);
									gameMapMode = 11000;
									waitFlame = 8;
								} else if (bt0 == 1) {

									// 決定
									ii = windowManager.GetCursolWork (47,1);
									// The slot's list opens only when GetItemCount for that slot
									// is at least 1.
									if (unitManager.GetItemCount (ii) >= 1) {
										windowManager.SetItemList (ii,2);
										soundCTRL.Audio_PlaySE (StSound.SE_CHECK_OK_M);
										gameMapMode = 16100;
									} else {
										soundCTRL.Audio_PlaySE (StSound.SE_CHECK_NG);
									}
									waitFlame = 8;
								}
								break;
							}
						}
					}
					break;

				case 16100 :	// アイテムスロット
					i = windowManager.CursolMove (29,29,0);
					if (i != 0) {
						break;
					}

					if (bt0 == 1 || bt1 == 1) {
						if (bt1 == 1) {
							// キャンセル
							ii = windowManager.GetCursolWork (47,1);
							windowManager.SetItemSlotMenu (0);
							windowManager.SetItemList (ii,0);
							soundCTRL.Audio_PlaySE (StSound.SE_CANCEL_A);
							gameMapMode = 16000;
							waitFlame = 8;
						} else if (bt0 == 1) {

							// 決定
							i = windowManager.GetCursolWork (29,1);
							i += windowManager.GetCursolWork (29,0) * 10;
							ii = windowManager.GetCursolWork (47,1);
							
							intList = unitManager.GetItemList (ii);
							itemData = unitManager.GetItemData (intList [i]);
							
							// Items that teach magic, a skill or a mercenary type show a
							// confirmation with the taught ID and wait in 16200. They are never
							// equipped through this path.
							if (itemData.learningMagic >= 0 || itemData.learningSkill >= 0 || itemData.learningMercenary >= 0) {
								if (itemData.learningMagic >= 0) {
									windowManager.SetSystemMessageSelectL2 (0 ,147 ,String.Empty ,itemData.learningMagic,0);
								}
								if (itemData.learningSkill >= 0) {
									windowManager.SetSystemMessageSelectL2 (0 ,148 ,String.Empty ,itemData.learningSkill,0);
								}
								if (itemData.learningMercenary >= 0) {
									windowManager.SetSystemMessageSelectL2 (0 ,149 ,String.Empty ,itemData.learningMercenary,0);
								}
								gameMapMode = 16200;
								break;
							} else {
								// 特殊キャラチェック
								iii = 1;
								// iii is the permission and starts at 1. In game 2, the two items
								// found by name strings are allowed only for the seven listed
								// characters, because iii is reset to 0 and counted up on a match.
								// In any other game, the same items are refused for the three
								// listed characters. Equipping needs iii above 0 and at least one
								// in stock.
								if (gameSystemWork.gameSelect == 2) {
									if (intList [i] == unitManager.GetItemID ("ラングリッサー") || intList [i] == unitManager.GetItemID ("真ラングリッサー")) {
										iiii = selectedUnitCTRL.GetCharactorDataNumber();
										iii = 0;
										if (unitManager.GetCharactorNumber ("エルウィン") == iiii) {
											iii++;
										}
										if (unitManager.GetCharactorNumber ("リアナ") == iiii) {
											iii++;
										}
										if (unitManager.GetCharactorNumber ("シェリー") == iiii) {
											iii++;
										}
										if (unitManager.GetCharactorNumber ("ジェシカ") == iiii) {
											iii++;
										}
										if (unitManager.GetCharactorNumber ("レオン") == iiii) {
											iii++;
										}
										if (unitManager.GetCharactorNumber ("ラーナ") == iiii) {
											iii++;
										}
										if (unitManager.GetCharactorNumber ("ダークプリンセス") == iiii) {
											iii++;
										}
									}
								} else {
									if (intList [i] == unitManager.GetItemID ("ラングリッサー") || intList [i] == unitManager.GetItemID ("真ラングリッサー")) {
										iiii = selectedUnitCTRL.GetCharactorDataNumber();
										if (unitManager.GetCharactorNumber ("ボーゼル") == iiii) {
											iii = 0;
										}
										if (unitManager.GetCharactorNumber ("ナーギャ") == iiii) {
											iii = 0;
										}
										if (unitManager.GetCharactorNumber ("ニコリス") == iiii) {
											iii = 0;
										}
									}
								}
								if (unitManager.GetItemStock (intList [i]) <= 0 || iii <= 0) {
									soundCTRL.Audio_PlaySE (StSound.SE_CHECK_NG);
								} else {
									selectedUnitCTRL.EquipItem (ii,intList [i]);
									windowManager.SetItemSlotMenu (0);
									windowManager.SetItemList (ii,0);
									soundCTRL.Audio_PlaySE (StSound.SE_ITEM_EQUIP);
									gameMapMode = 16000;
								}
							}
							
							unitManager.InitUnitParameter();
							waitFlame = 8;
						}
						break;
					}
					break;

				case 16200 :
					i = windowManager.CursolMove (13,13,0);
					if (i != 0) {
						break;
					}
					if (bt0 == 1 || bt1 == 1) {
						// Cancel, or confirm on entry 1, goes back to the item list. Confirm on
						// entry 0 applies every learning effect the item has and takes one from
						// stock instead of equipping it.
						i = windowManager.GetCursolWork (13,1);
						if (bt1 == 1 || i == 1) {
							// キャンセル
							windowManager.CloseSystemMessageWindow();
							soundCTRL.Audio_PlaySE (StSound.SE_CANCEL_A);
							gameMapMode = 16100;
						} else if (bt0 == 1 && i == 0) {

							// 決定
							i = windowManager.GetCursolWork (29,1);
							i += windowManager.GetCursolWork (29,0) * 10;
							ii = windowManager.GetCursolWork (47,1);
							
							intList = unitManager.GetItemList (ii);
							itemData = unitManager.GetItemData (intList [i]);
							
							if (itemData.learningMagic >= 0) {
								// 魔法を覚える
								selectedUnitCTRL.LearnMagic (itemData.learningMagic);
							}
							if (itemData.learningSkill >= 0) {
								// スキルを覚える
								selectedUnitCTRL.LearnSkill (itemData.learningSkill);
							}
							if (itemData.learningMercenary >= 0) {
								// 傭兵フラグを設定する
								selectedUnitCTRL.SetMercenaryTypeFlag (itemData.learningMercenary);
							}

								unitManager.DecItemStock (intList [i]);		// アイテムをストックから減らす
							
							windowManager.CloseSystemMessageWindow();
							windowManager.SetItemSlotMenu (0);
							windowManager.SetItemList (ii,0);
							
							unitManager.InitUnitParameter();
							
							soundCTRL.Audio_PlaySE (StSound.SE_ITEM_EQUIP);
							gameMapMode = 16000;
						}
						break;
					}
					break;


				case 20000 :	// アイテムショップ
					gameMapModePhase = 0;
					transitionCTRL.SetTransitionAnime (0,0);

					windowManager.CloseInterMissionMain();
					// The shop is chosen by game and scenario through GetItemShopIndex.
					i = GetItemShopIndex (gameSystemWork.gameSelect,gameSystemWork.scenarioNumber);
					windowManager.SetItemShopEnter (itemShopData [i],unitList);

					gameMapMode = 20500;
					break;

				case 20500 :	// アイテムショップ
					// カーソル移動
					i = windowManager.CursolMove (31,31,0);
					if (i != 0) {
						break;
					}
					if (bt0 == 1 || bt1 == 1) {
						if (bt1 == 1) {
							gameMapModePhase = 2000;
							transitionCTRL.SetTransitionAnime (0,2);
								
							soundCTRL.Audio_PlaySE (StSound.SE_CANCEL_A);
							gameMapMode = 20600;
						} else if (bt0 == 1) {
							// 決定
							i = windowManager.GetCursolWork (31,1);
							// Entry 0 lists this shop's items (window mode 0) and goes to 21000.
							// Entry 1 lists owned items (mode 1) and goes to 22000 only when any
							// exist. Entry 2 leaves, as cancel does.
							switch (i) {
								case 0 :
									// 売る
									intList = GetItemShopList (gameSystemWork.gameSelect,gameSystemWork.scenarioNumber);
									windowManager.SetItemShop (intList,0);
									shopSelectBackup = -1;
									
									gameMapMode = 21000;
									soundCTRL.Audio_PlaySE (StSound.SE_CHECK_OK_M);
									waitFlame = 8;
									break;
								case 1 :
									// 買う
									intList = unitManager.GetItemList (-1);		// 全アイテムリストの取得
									if (intList.Count >= 1) {
										windowManager.SetItemShop (intList,1);
										
										gameMapMode = 22000;
									}
									soundCTRL.Audio_PlaySE (StSound.SE_CHECK_OK_M);
									waitFlame = 8;
									break;

								case 2 :
									gameMapModePhase = 2000;
									transitionCTRL.SetTransitionAnime (0,2);
										
									soundCTRL.Audio_PlaySE (StSound.SE_CANCEL_A);
									gameMapMode = 20600;
									break;
							}
						}
					}
					break;
					
				case 20600 :		// もとにもどる
					windowManager.CloseItemShopEnter();
					windowManager.SetInterMissionMain (1,0,mainWindowStatus,unitList);
					gameMapMode = 200;		// ★インターミッション待機に戻る★
					break;

				case 21000 : 	// 売る
				case 22000 : 	// 買う
					
					// カーソル移動
					i = windowManager.CursolMove (30,30,0);
					// Moving the cursor clears shopSelectBackup, so the next repeat press starts
					// from the window's current info entry.
					if (i != 0) {
						shopSelectBackup = -1;
						Debug.Log ("[ ★★★ ショップ  : shopSelectBackup : shopSelectBackup="+shopSelectBackup);
					} else {
						// カーソル移動
						bt3 = StInput.Get_ButtonRepeat (0,4);
						bt4 = StInput.Get_ButtonRepeat (0,5);
						if (bt3 == 1 || bt4 == 1) {
							// Repeat buttons 4 and 5 step through info entries 0 to 13 with
							// wraparound: -1 becomes 13 and 14 becomes 0. Both modes make the same
							// ChangeItemShop call.
							if (shopSelectBackup == -1) {
								shopSelectBackup = windowManager.GetItemShopInfoIndex (30);
							}
							if (bt3 == 1) {
								shopSelectBackup--;
							}
							if (bt4 == 1) {
								shopSelectBackup++;
							}
							if (shopSelectBackup <= -1) {
								shopSelectBackup = 13;
							}
							if (shopSelectBackup >= 14) {
								shopSelectBackup = 0;
							}
						
							if (gameMapMode == 22000) {
								windowManager.ChangeItemShop (30,shopSelectBackup);
							} else {
								windowManager.ChangeItemShop (30,shopSelectBackup);
							}
						}

						// カーソル決定/カーソルキャンセル
						if (bt0 == 1 || bt1 == 1) {
							if (bt1 == 1) {
								// キャンセル
								soundCTRL.Audio_PlaySE (StSound.SE_CANCEL_A);
								i = GetItemShopIndex (gameSystemWork.gameSelect,gameSystemWork.scenarioNumber);
								windowManager.SetItemShopEnter (itemShopData [i],unitList);
								gameMapMode = 20500;
								waitFlame = 8;
							} else if (bt0 == 1) {
								// The item index is work value 1 plus ten times work value 0 of
								// cursor 30. It is read from the intList built when the list
								// opened.
								i = windowManager.GetCursolWork(30,1);
								i += windowManager.GetCursolWork(30,0) * 10;
								itemData = unitManager.GetItemData (intList [i]);
								iiii = GetItemShopIndex (gameSystemWork.gameSelect,gameSystemWork.scenarioNumber);
								if (gameMapMode == 21000) {
									// Mode 21000 costs price*buyRate/100 with integer division, so
									// price 150 at rate 75 costs 112. It needs fewer than 9 of the
									// item held in stock plus equipped, and enough money. Mode
									// 22000 pays price*sellRate/100 and needs a price of at least
									// 1 and at least one in stock. An accepted choice adds 100 to
									// the mode to reach the matching confirmation.
									ii = unitManager.GetItemStock (intList [i]) + unitManager.GetItemEquip (intList [i]);
									iii = itemData.price * itemShopData[iiii].buyRate / 100;
									if (ii < 9 && gameSystemWork.money >= iii) {
										windowManager.SetMiniMessageSelect2 (1,165);
										gameMapMode += 100;
										soundCTRL.Audio_PlaySE (StSound.SE_CHECK_OK_M);
									} else {
										soundCTRL.Audio_PlaySE (StSound.SE_CHECK_NG);
									}
								} else {
									iii = itemData.price * itemShopData[iiii].sellRate / 100;
									ii = unitManager.GetItemStock (intList [i]);
									if (itemData.price >= 1 && ii >= 1) {
										windowManager.SetMiniMessageSelect2 (1,166);
										gameMapMode += 100;
										soundCTRL.Audio_PlaySE (StSound.SE_CHECK_OK_M);
									} else {
										soundCTRL.Audio_PlaySE (StSound.SE_CHECK_NG);
									}
								}
							}
						}
					}
					break;

				case 21100 : 	// 売る
				case 22100 : 	// 買う
					// SelectorSub(0) gives a silent yes/no. No subtracts 100 and returns to the
					// list.
					ii = SelectorSub (0);
					if (ii <= -1) {
						break;
					}
					if (ii == 0) {
						soundCTRL.Audio_PlaySE (StSound.SE_CANCEL_A);
						gameMapMode -= 100;
					} else {
						// The index and price are computed again from the same cursor and intList,
						// so they match the values checked one step earlier.
						i = windowManager.GetCursolWork(30,1);
						i += windowManager.GetCursolWork(30,0) * 10;
						itemData = unitManager.GetItemData (intList [i]);
						ii = GetItemShopIndex (gameSystemWork.gameSelect,gameSystemWork.scenarioNumber);
						if (gameMapMode == 21100) {
							// 売る
							iii = itemData.price * itemShopData[ii].buyRate / 100;
							unitManager.AddItemStock (intList [i]);
							StWork.AddMoney (-iii);
							soundCTRL.Audio_PlaySE (StSound.SE_ITEM_GET);

							// ショップ情報 ※●●ここは買ったフラグを立てる必要があれば処理を増やすと使用できる。
							windowManager.ChangeItemShop (30,-1);
							
							// キャンセルを選択して戻り処理
							gameMapMode -= 100;
						} else {
							iii = itemData.price * itemShopData[ii].sellRate / 100;
							// Mode 22100 removes one from stock, adds the payout and rebuilds
							// intList from owned items. When none remain, the shop entrance
							// reopens instead of an empty list.
							unitManager.DecItemStock (intList [i]);
							StWork.AddMoney (iii);
							soundCTRL.Audio_PlaySE (StSound.SE_SHOP_BUYSEL);

							intList = unitManager.GetItemList (-1);		// 全アイテムリストの取得
							if (intList.Count >= 1) {
								// ■ショップ購入完了時
								// (1)アイテム一覧を更新する
								windowManager.SetItemShop (intList,2);
									
								// (2)選択項目を-1にしてメインウインドウに更新する
								windowManager.ChangeItemShop (30,-1);

								// キャンセルを選択して戻り処理
								gameMapMode -= 100;
							} else {
								// ■ショップ売却完了時
								i = GetItemShopIndex (gameSystemWork.gameSelect,gameSystemWork.scenarioNumber);
								windowManager.SetItemShopEnter (itemShopData [i],unitList);
								gameMapMode = 20500;
							}
						}
					}
					waitFlame = 8;
					break;

				case 30000 :	// シナリオセレクト画面
					gameMapModePhase = 0;
					transitionCTRL.SetTransitionAnime (0,0);

					windowManager.CloseInterMissionMain();

					windowManager.SetScenarioTree();

					gameMapMode = 30100;
					break;

				case 30100 : 
					// カーソル移動
					if (windowManager.CheckScenarioTreeCursolMove() != 0) {
						break;
					}

					if (bt1 == 1) {
						// キャンセル
						soundCTRL.Audio_PlaySE (StSound.SE_CANCEL_A);
						
						gameMapModePhase = 2000;
						transitionCTRL.SetTransitionAnime (0,2);
							
						gameMapMode = 30900;
					} else if (bt0 == 1) {
						// 決定
						i = windowManager.GetCursolWork (35,1);
						ii = gameSystemWork.scenarioRoute [i];
						// Picking the current scenario is refused. Otherwise, bootOption 100
						// blocks the move with message 172 (mode 30200), and normal play asks for
						// confirmation using the target's info index (mode 30300).
						if (gameSystemWork.scenarioNumber != ii) {
							windowManager.SetScenarioTreeCursolPos (gameSystemWork.scenarioRoute [i],1);
							ii = MakeScenarioInfoIndex (gameSystemWork.gameSelect,gameSystemWork.scenarioRoute[i]);
							if (StDebug.bootOption == 100) {
								windowManager.SetScenarioMessageWindow (26,172,null,0,0,0);
								soundCTRL.Audio_PlaySE (StSound.SE_CHECK_NG);
								gameMapMode = 30200;
							} else {
								
								windowManager.SetSystemMessageSelectL2 (ii ,143 ,String.Empty,0,1);
								soundCTRL.Audio_PlaySE (StSound.SE_CHECK_OK_M);
								
								gameMapMode = 30300;
							}
						} else {
							waitFlame = 8;
							soundCTRL.Audio_PlaySE (StSound.SE_CHECK_NG);
						}
					} else {
						// カーソル移動
						i = windowManager.CursolMove (35,35,0);
						if (i == 0) {
							// With no cursor movement, the right stick pans the tree, negated, and
							// doubled while button 7 is held. After a cursor move, the view
							// recentres on the highlighted route entry.
							vec3 = _sysCTRL.Get_AnalogRStick (0);
							bt3 = _sysCTRL.Get_Button(0,7);
							if (bt3 != 0) {
								vec3 *= 2.0f;
							}
							windowManager.SetScenarioTreeViewPos (-vec3);
						} else {
							i = windowManager.GetCursolWork (35,1);
							windowManager.SetScenarioTreeCursolPos (gameSystemWork.scenarioRoute [i],1);	// 同じカーソル位置を更新
							break;
						}
					}

					break;

				case 30200 :
					if (bt0 == 1 || bt1 == 1) {
						soundCTRL.Audio_PlaySE (StSound.SE_CANCEL_A);
						windowManager.CloseSystemMessageWindow();
						waitFlame = 8;
						gameMapMode = 30100;
					}
					break;

				case 30300 :
					if (windowManager.CheckScenarioTreeCursolMove() != 0) {
						break;
					}
					if (bt1 == 1) {
						windowManager.CloseSystemMessageWindow();
						soundCTRL.Audio_PlaySE (StSound.SE_CANCEL_A);
						gameMapMode = 30100;
					} else {
						// The yes/no prompt uses cursor 13. Entry 1 is no, and any other entry
						// confirms, fades out and reaches 30800 after the transition.
						i = windowManager.CursolMove (13,13,0);
						if (bt0 == 1) {
							i = windowManager.GetCursolWork (13,1);
							if (i == 1) {
								// いいえを選んだら30100に戻る
								windowManager.CloseSystemMessageWindow();
								soundCTRL.Audio_PlaySE (StSound.SE_CANCEL_A);
								gameMapMode = 30100;
							} else {
								gameMapModePhase = 2000;
								transitionCTRL.SetTransitionAnime (0,2);
								gameMapMode = 30800;
								soundCTRL.Audio_PlaySE (StSound.SE_CHECK_OK_M);
							}
						} else {
							break;
						}
					}
					break;

				case 30800 :
					i = windowManager.GetCursolWork (35,1);
					// Rolls back to the chosen route entry, rebuilds the main window and the
					// marker, and resets the window to the status view. Mode 100 then refreshes
					// units and flags.
					RollBackScenario (gameSystemWork.scenarioRoute [i]);
					
					windowManager.CloseSystemMessageWindow();
					windowManager.CloseScenarioTree();
					windowManager.ChangeInterMissionMain (unitList);
					
					SetMapFlagObjectActive();
					
					mainWindowStatus = 0;
					gameMapMode = 100;
					break;

				case 30900 :		// もとにもどる
					windowManager.CloseScenarioTree();
					windowManager.SetInterMissionMain (2,0,mainWindowStatus,unitList);
					gameMapMode = 200;		// ★インターミッション待機に戻る★
					break;


				case 40000 :	// セーブ・ロード
					gameMapModePhase = 0;
					transitionCTRL.SetTransitionAnime (0,0);

					windowManager.CloseInterMissionMain();
					windowManager.SetSaveLoadMenuEnter();
					
					gameMapMode = 40500;
					break;

				case 40500 :
					// カーソル移動
					i = windowManager.CursolMove (34,34,0);
					if (i != 0) {
						break;
					}
					if (bt0 == 1 || bt1 == 1) {
						if (bt1 == 1) {
							// もどる
							gameMapModePhase = 2000;
							transitionCTRL.SetTransitionAnime (0,2);
								
							soundCTRL.Audio_PlaySE (StSound.SE_CANCEL_A);
							gameMapMode = 40550;
						} else if (bt0 == 1) {
							// 決定
							i = windowManager.GetCursolWork (34,1);

// With bootOption 100, quick load (entry 2) is refused with message 171.
if (StDebug.bootOption == 100 && i == 2) {
			windowManager.SetScenarioMessageWindow (26,171,null,0,0,0);
			soundCTRL.Audio_PlaySE (StSound.SE_CHECK_NG);
			gameMapMode = 40560;
			waitFlame = 8;
			break;
}
							switch (i) {
								case 0 :// セーブ
									soundCTRL.Audio_PlaySE (StSound.SE_CHECK_OK_M);
									windowManager.SetSaveLoadMenu (0,systemSaveData);
									gameMapMode = 41000;
									waitFlame = 8;
									break;
									
								case 1 :	// ロード
									soundCTRL.Audio_PlaySE (StSound.SE_CHECK_OK_M);
									windowManager.SetSaveLoadMenu (1,systemSaveData);
									gameMapMode = 42000;
									waitFlame = 8;
									break;
									
								case 2 :	// クイックロード
									
									// Results of CheckSaveDataLoad(-1): a negative value shows
									// message 157 and waits in 40560, 0 only plays the NG sound,
									// and a positive value asks for confirmation in 40600.
									ii = StWork.CheckSaveDataLoad (-1);
									if (ii <= 0) {
										if (ii <= -1) {
											windowManager.SetScenarioMessageWindow (26,157,null,0,0,0);
											gameMapMode = 40560;
										}
										soundCTRL.Audio_PlaySE (StSound.SE_CHECK_NG);
									} else {
										windowManager.SetMiniMessageSelect2 (1,169);
										soundCTRL.Audio_PlaySE (StSound.SE_CHECK_OK_M);
										gameMapMode = 40600;
									}
									waitFlame = 8;
									break;
							}
						}
						break;
					}
					break;

				case 40550 :		// もとにもどる
					windowManager.CloseSaveLoadMenuEnter();
					windowManager.SetInterMissionMain (3,0,mainWindowStatus,unitList);
					gameMapMode = 200;		// ★インターミッション待機に戻る★
					break;

				case 40560 :
					if (bt0 == 1 || bt1 == 1) {
						soundCTRL.Audio_PlaySE (StSound.SE_CANCEL_A);
						windowManager.CloseSystemMessageWindow();
						waitFlame = 8;
						gameMapMode = 40500;
					}
					break;

				case 40600 : 	// ロード確認
					ii = SelectorSub (0);
					if (ii <= -1) {
						break;
					}
					if (ii == 0) {
						soundCTRL.Audio_PlaySE (StSound.SE_CANCEL_A);
						gameMapMode = 40500;
					} else {
						// The loading indicator shown here is removed in 40800 on failure or in
						// 40900 on success.
						transitionCTRL.SetSimpleSpriteAnime (-1, 24);
						
						gameMapMode = 40700;
					}
					break;
					
				case 40700 :
					// ★ロードここから
					if (gameSystemWork.gameSelect == 1) {
						i = 2;
					} else {
						i = 6;
					}
					// Quick load reads backup slot 2 for game 1 and slot 6 otherwise.
					_sysCTRL.Load_GameBackupData (i);
					waitFlame = 8;
					gameMapMode = 40800;
					break;

				case 40800 :
					// A failed load returns to the save/load menu. A good one fades out and copies
					// the data in 40900.
					if (_sysCTRL.CheckBackupDataLoadError() == false) {
						soundCTRL.Audio_PlaySE (StSound.SE_CHECK_OK_L);
					
						gameMapModePhase = 2000;
						transitionCTRL.SetTransitionAnime (0,2);
						
						gameMapMode = 40900;
					} else {
						waitFlame = 8;
						transitionCTRL.DeleteSimpleSpriteAnime();
						soundCTRL.Audio_PlaySE (StSound.SE_CHECK_NG);
						gameMapMode = 40500;
					}
					break;

				case 40900 :
					// バックアップデータコピー
					transitionCTRL.DeleteSimpleSpriteAnime();

					GameCommon.GameBackupData	gamedata;
					// The loaded system work and units replace the current ones, and -3 hands
					// control back to the caller.
					gamedata = _sysCTRL.Get_GameBackupDataTmp();
					CopyGameSystemWork (gamedata.gameSystem);
					unitManager.ReLoadUnitWork (gamedata);
						
					windowManager.CloseSaveLoadMenuEnter();
						
					gameMapMode = -3;		// ★セーブデータのデータをインターミッションに反映する★
					break;

				case 41000 : 	// セーブ
					// カーソル移動
					i = windowManager.CursolMove (33,33,0);
					if (i != 0) {
						break;
					}
					if (bt0 == 1 || bt1 == 1) {
						if (bt1 == 1) {
							soundCTRL.Audio_PlaySE (StSound.SE_CANCEL_A);
							windowManager.CloseSaveLoadMenu();
							gameMapMode = 40500;
							waitFlame = 8;
						} else if (bt0 == 1) {
							// 決定
							soundCTRL.Audio_PlaySE (StSound.SE_CHECK_OK_M);
							windowManager.SetMiniMessageSelect2 (1,163);
							gameMapMode = 41100;
							waitFlame = 8;
						}
						break;
					}
					break;

				case 41100 : 	// セーブ確認
					ii = SelectorSub (0);
					if (ii <= -1) {
						break;
					}
					if (ii == 0) {
						soundCTRL.Audio_PlaySE (StSound.SE_CANCEL_A);
						gameMapMode = 41000;
					} else {
						// The slot number is work value 1 plus five times work value 0 of cursor
						// 33, so values 3 and 2 give slot 13. Every save and load case uses the
						// same formula.
						i = windowManager.GetCursolWork (33,1);
						i += windowManager.GetCursolWork (33,0) * 5;
						ii = gameSystemWork.scenarioIndex;
						
						// ★ゲーム中でのデータの変更を反映する。

						if (gameSystemWork.gameSelect == 1) {
							// The slot's header is filled from the current work before anything is
							// written. Game 1 uses L1_Headder with flag 1, other games use
							// L2_Headder with flag 2, and the turn is always recorded as 0.
							systemSaveData.L1_Headder [i].flag					= 1;
							systemSaveData.L1_Headder [i].gameSelect			= 1;
							systemSaveData.L1_Headder [i].info_ScenarioNumber	= gameSystemWork.scenarioNumber;
							systemSaveData.L1_Headder [i].info_storyNumber		= scenarioInfoData [ii].storyNumber;
							systemSaveData.L1_Headder [i].info_PlayerLevel		= unitManager.GetTOPLevelCharactorID (5);
							systemSaveData.L1_Headder [i].info_Timer			= gameSystemWork.sysData1;
							systemSaveData.L1_Headder [i].info_Money			= gameSystemWork.money;
							systemSaveData.L1_Headder [i].info_Turn				= 0;
							systemSaveData.L1_Headder [i].info_TOPLevelChara	= unitManager.GetTOPLevelCharactorID (2);
							systemSaveData.L1_Headder [i].info_TOPLevel			= unitManager.GetTOPLevelCharactorID (3);
							systemSaveData.L1_Headder [i].info_USEDLC			= gameSystemWork.sysData0_USEDLC;
							systemSaveData.L1_Headder [i].info_RepeatPlay		= gameSystemWork.sysData2;
							systemSaveData.L1_Headder [i].info_PAD1				= gameSystemWork.sysData3;
						} else {
							systemSaveData.L2_Headder [i].flag					= 2;
							systemSaveData.L2_Headder [i].gameSelect			= 2;
							systemSaveData.L2_Headder [i].info_ScenarioNumber	= gameSystemWork.scenarioNumber;
							systemSaveData.L2_Headder [i].info_storyNumber		= scenarioInfoData [ii].storyNumber;
							systemSaveData.L2_Headder [i].info_PlayerLevel		= unitManager.GetTOPLevelCharactorID (5);
							systemSaveData.L2_Headder [i].info_Timer			= gameSystemWork.sysData1;
							systemSaveData.L2_Headder [i].info_Money			= gameSystemWork.money;
							systemSaveData.L2_Headder [i].info_Turn				= 0;
							systemSaveData.L2_Headder [i].info_TOPLevelChara	= unitManager.GetTOPLevelCharactorID (2);
							systemSaveData.L2_Headder [i].info_TOPLevel			= unitManager.GetTOPLevelCharactorID (3);
							systemSaveData.L2_Headder [i].info_USEDLC			= gameSystemWork.sysData0_USEDLC;
							systemSaveData.L2_Headder [i].info_RepeatPlay		= gameSystemWork.sysData2;
							systemSaveData.L2_Headder [i].info_PAD1				= gameSystemWork.sysData3;
						}
						
						transitionCTRL.SetSimpleSpriteAnime (-1, 25);
						gameMapMode = 41200;
					}
					break;
				
				case 41200 :	// ★セーブここから
					// System data with the headers is saved first. The game data is written in
					// 41300 only if that save reported no error, and otherwise mode 41500 is
					// reached directly.
					_sysCTRL.Save_SystemBackupData();
					gameMapMode = 41300;
					break;
					
				case 41300 :
					i = windowManager.GetCursolWork (33,1);
					i += windowManager.GetCursolWork (33,0) * 5;
					if (_sysCTRL.CheckBackupDataSaveError() == false) {
						if (gameSystemWork.gameSelect == 1) {
							// The game data slot is 10 plus the slot number for game 1 and 30 plus
							// the slot number otherwise. Slot loads use the same offsets.
							_sysCTRL.Save_GameBackupData (10+i ,unitManager.GetUnitWork() ,gameSystemWork);
						} else {
							_sysCTRL.Save_GameBackupData (30+i ,unitManager.GetUnitWork() ,gameSystemWork);
						}
						gameMapMode = 41400;
					} else {

						soundCTRL.Audio_PlaySE (StSound.SE_CHECK_NG);

						gameMapMode = 41500;
					}
					waitFlame = 8;
					break;
					
				case 41400 :
					// If the game data save failed, the slot's header flag is set back to 0 and
					// the system data is saved again.
					if (_sysCTRL.CheckBackupDataSaveError() == false) {
						soundCTRL.Audio_PlaySE (StSound.SE_CHECK_OK_L);
					} else {
						i = windowManager.GetCursolWork (33,1);
						i += windowManager.GetCursolWork (33,0) * 5;
						
						// セーブ内容クリア
						if (gameSystemWork.gameSelect == 1) {
							systemSaveData.L1_Headder [i].flag					= 0;
							_sysCTRL.Save_SystemBackupData();
						} else {
							systemSaveData.L2_Headder [i].flag					= 0;
							_sysCTRL.Save_SystemBackupData();
						}
						
						soundCTRL.Audio_PlaySE (StSound.SE_CHECK_NG);
					}
					gameMapMode = 41500;
					waitFlame = 8;
					break;
					
				case 41500 : 	// セーブ反映し戻る
					// Every save path ends here: the indicator is removed and the slot list is
					// redrawn from the updated headers.
					transitionCTRL.DeleteSimpleSpriteAnime();
						
					windowManager.ChangeSaveLoadMenu (33);
					gameMapMode = 41000;
					break;

				case 42000 : 	// ロード
					// カーソル移動
					i = windowManager.CursolMove (33,33,0);
					if (i != 0) {
						break;
					}
					if (bt0 == 1 || bt1 == 1) {
						if (bt1 == 1) {
							soundCTRL.Audio_PlaySE (StSound.SE_CANCEL_A);
							windowManager.CloseSaveLoadMenu();
							gameMapMode = 40500;
							waitFlame = 8;
						} else if (bt0 == 1) {
							// 決定
							i = windowManager.GetCursolWork (33,1);
							i += windowManager.GetCursolWork (33,0) * 5;
							
							// CheckSaveDataLoad has the same meaning as for quick load, here for
							// the chosen slot. A header with info_RepeatPlay of 1 or more,
							// info_PAD1 of 0 and scenario 1 is refused with message 189.
							iii = StWork.CheckSaveDataLoad (i);
							if (iii <= 0) {
								if (iii <= -1) {
									windowManager.SetScenarioMessageWindow (26,157,null,0,0,0);
									gameMapMode = 42100;
								}
								soundCTRL.Audio_PlaySE (StSound.SE_CHECK_NG);
							} else {
								// 周回数チェック
								GameBackupHeadder[]	backupHeadder;
								if (gameSystemWork.gameSelect == 1) {
									backupHeadder = systemSaveData.L1_Headder;
								} else {
									backupHeadder = systemSaveData.L2_Headder;
								}
									
								if (backupHeadder [i].info_RepeatPlay >= 1 && backupHeadder [i].info_PAD1 == 0 && backupHeadder [i].info_ScenarioNumber == 1) {
									windowManager.SetScenarioMessageWindow (26,189,null,3,0,0);
									gameMapMode = 42100;
									soundCTRL.Audio_PlaySE (StSound.SE_CHECK_NG);	// NGSE
								} else {
									soundCTRL.Audio_PlaySE (StSound.SE_CHECK_OK_M);
									windowManager.SetMiniMessageSelect2 (1,164);
									gameMapMode = 42200;
								}
							}
							waitFlame = 8;
						}
						break;
					}
					break;

					case 42100 :	// ロード
						if (bt0 == 1 || bt1 == 1) {
							soundCTRL.Audio_PlaySE (StSound.SE_CANCEL_A);
							windowManager.CloseSystemMessageWindow();
							waitFlame = 8;
							gameMapMode = 42000;
						}
						break;

					case 42200 : 	// ロードチェック
						ii = SelectorSub (0);
						if (ii <= -1) {
							break;
						}
						if (ii == 0) {
							soundCTRL.Audio_PlaySE (StSound.SE_CANCEL_A);
							gameMapMode = 42000;
						} else {
							transitionCTRL.SetSimpleSpriteAnime (-1, 24);
							gameMapMode = 42300;
						}
						break;

					case 42300 :
						i = windowManager.GetCursolWork (33,1);
						i += windowManager.GetCursolWork (33,0) * 5;
						if (gameSystemWork.gameSelect == 1) {
							_sysCTRL.Load_GameBackupData (10+i);
						} else {
							_sysCTRL.Load_GameBackupData (30+i);
						}
						gameMapMode = 42400;
						break;

					case 42400 :
						if (_sysCTRL.CheckBackupDataLoadError() == false) {
							soundCTRL.Audio_PlaySE (StSound.SE_CHECK_OK_L);
						
							gameMapModePhase = 2000;
							transitionCTRL.SetTransitionAnime (0,2);
							
							gameMapMode = 42500;
						} else {
							transitionCTRL.DeleteSimpleSpriteAnime();
							waitFlame = 8;
							soundCTRL.Audio_PlaySE (StSound.SE_CHECK_NG);
							gameMapMode = 42000;
						}
						break;

					case 42500 :
						// バックアップデータコピー
						transitionCTRL.DeleteSimpleSpriteAnime();
						
						// Unlike quick load, a slot load is applied here. Stage start flags are
						// cleared, units are reloaded, the marker is rebuilt and the start state
						// is set, and mode 100 then rebuilds the main screen instead of returning
						// an exit code.
						gamedata = _sysCTRL.Get_GameBackupDataTmp();
						CopyGameSystemWork (gamedata.gameSystem);
						StWork.ClearStageStartFlag();
						unitManager.ReLoadUnitWork (gamedata);
						
						windowManager.CloseSaveLoadMenuEnter();
						
						SetMapFlagObjectActive();
						
						unitManager.SetUnitListStartState (0,gameSystemWork.scenarioNumber,-1);
						gameMapMode = 100;		// ★セーブデータのデータをインターミッションに反映する★
						break;

		}

		}

		// タスク

if (gameMapMode >= 100 || gameMapMode <= 999) {
		unitManager.myUpdate();
}

		return gameMapMode;
	}

	/******************************************/
	/* シナリオのルートデータ
	/******************************************/
	public static int[,]	scenarioRouteDataLang1 = {
	{1,2,3,4,5,6,7,8,9,10,11,12,13,14,15,16,17,18,19,20,},
	{1,2,3,4,5,6,7,8,9,10,11,12,13,14,15,16,17,21,22,23,},
	
	{1,2,3,4,5,6,7,8,9,10,11,24,25,26,27,28,29,30,31,32,},
	{1,2,3,4,5,6,7,8,9,10,11,24,25,26,27,28,33,34,35,36,},
	
	{1,2,3,4,5,6,7,8,9,10,11,24,37,38,39,40,41,42,43,44,},
	{1,2,3,4,5,6,7,8,9,10,11,24,37,38,39,40,41,45,46,47,},

	{1,2,3,4,5,6,7,8,9,10,11,24,37,38,48,49,50,51,52,53,},
	{1,2,3,4,5,6,7,8,9,10,11,24,37,38,48,49,54,55,56,57,},
	};
	/// <summary>
	/// Each row lists one complete route starting from scenario 1, and MakeScenarioRouteData takes
	/// the first row that contains a scenario. Rows here are 22 wide, and routes shorter than that
	/// end in -1.
	/// </summary>
	public static int[,]	scenarioRouteDataLang2 = {
	{1,2,3,4,5,6,7,8,9,10,11,12,13,14,15,16,17,18,19,20,21,-1,},
	{1,2,3,4,5,6,7,8,9,10,11,12,13,14,15,16,17,18,22,23,24,-1,},
	{1,2,3,4,5,6,7,8,9,10,11,12,13,25,26,27,30,31,32,93,94,-1,},
	{1,2,3,4,5,6,7,8,9,10,11,12,13,25,26,27,30,33,34,35,36,-1,},
	{1,2,3,4,5,6,7,8,9,10,11,12,13,25,28,29,30,31,32,93,94,-1,},
	{1,2,3,4,5,6,7,8,9,10,11,12,13,25,28,29,30,33,34,35,36,-1,},
	{1,2,3,4,5,6,7,8,9,10,11,82,83,84,85,86,87,88,89,90,91,-1,},
	{1,2,3,4,5,6,7,8,9,10,11,82,83,84,85,86,87,88,89,90,92,-1,},
	{1,2,3,4,5,6,7,37,38,39,40,41,42,43,44,45,46,74,75,76,77,-1,},
	{1,2,3,4,5,6,7,37,38,39,40,41,42,43,44,45,46,47,48,49,50,-1,},
	{1,2,3,4,5,6,7,37,38,39,40,41,42,43,44,45,51,52,53,54,55,-1,},
	{1,2,3,4,5,6,7,37,38,39,40,41,42,43,44,45,51,52,53,54,78,-1,},
	{1,2,3,4,5,6,7,37,38,39,40,56,57,58,59,60,61,62,63,64,65,-1,},
	{1,2,3,4,5,6,7,37,38,39,40,56,57,58,59,60,66,67,68,69,70,-1,},
	{1,2,3,4,5,6,7,37,38,39,40,56,57,58,59,60,66,67,68,79,80,-1,},
	{1,2,3,4,5,6,71,7,8,9,10,11,12,13,14,15,16,17,18,19,20,21,},
	{1,2,3,4,5,6,7,8,72,9,10,11,12,13,14,15,16,17,18,19,20,21,},
	{1,2,3,4,5,6,7,37,73,38,39,40,41,42,43,44,45,46,74,75,76,77,},
	};
}
