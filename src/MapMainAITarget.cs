/*
 * Chooses what AI-controlled units do on the map: which unit to attack, when to switch AI profile,
 * which spell to cast and where, and what tile or unit to move toward. Every decision reads the
 * AIData entry indexed by the unit's AI number. CheckAttackUnitAI builds and filters candidates
 * into the shared unitList field, and SelectAITarget then narrows that same list. CheckMagicUseAI
 * walks a unit's spells through CheckMagicUse, lets CheckMagicUseMapPos refill unitList for each
 * candidate centre, scores it with CheckMagicUseUnitList and keeps the best in the selectedMagic
 * fields. unitList is overwritten by each of these calls, so read it right after the call that
 * filled it.
 */
using System.Collections.Generic;
using UnityEngine;

public partial class MapMain : MonoBehaviour {
	private GameObject _systemOBJ;
	private _SystemCTRL _sysCTRL;
	private SoundPlayerCTRL soundCTRL;
	private TransitionCTRL transitionCTRL;

	[SerializeField]
	public GameCommon.SystemBackupData savedata;
	public GameCommon.SystemBackupData tempavedata;		// データのセーブ時に使用

	private GameObject sspMasterOBJ;

	public Camera mainCamera;
	public MapViewCTRL mapViewCTRL;
	public GameObject mapViewOBJ;
	public GameObject mapScreenOBJ;
	public GameObject mapCharaScreenOBJ;

	public UnitManager unitManager;
	public WindowManager windowManager;
	public EffectManager effectManager;
	public GameCommon.ScenarioInfoData[] scenarioInfoData;
	public GameCommon.ScenarioUnitList[] scenarioUnitList;
	public int scenarioUnitListCount;
	public GameCommon.ScenarioEventData [] eventData;
	public int eventDataCount;
	public GameCommon.UnitAIData [] AIData;
	/// <summary>
	/// Number of valid AIData entries. CheckMagicUseAI and CheckAITarget treat an AI number outside
	/// 0..AIDataCount-1 as having no AI.
	/// </summary>
	public int AIDataCount;
	public GameCommon.GameSystemWork gameSystemWork;

	public int waitFlame;

	public int gameMapMode;
	public int gameMapModeNext;
	public int gameMapModePhase;
	public int freeCursolWindow;
	public int freeCursolMode;
	public int mapCursol_X;			// マップカーソルのＸ位置
	public int mapCursol_Y;			// マップカーソルのＹ位置
	/// <summary>
	/// Working candidate list shared by the AI methods. CheckAttackUnitAI, SelectAITarget and
	/// CheckMagicUseMapPos each replace it, and CheckMagicUseAI scores whatever CheckMagicUseMapPos
	/// last left in it.
	/// </summary>
	List<UnitCTRL> unitList;
	/// <summary>
	/// Spell numbers of the unit being evaluated, filled by CheckMagicUseAI from GetMagicList and
	/// indexed up to GetMagicCount.
	/// </summary>
	List<int> intList;
	public GameCommon.MapInfo mapInfo;
	private GameCommon.MapSearch smapData;
	private int moveCancelX;
	private int moveCancelY;
	private int moveNextX;
	private int moveNextY;
	private int moveCancelDir;
	private int moveTime;
	private int moveCounter;

	// シナリオスクリプト用カーソル情報
	int	scriptMapCursol_X;
	int	scriptMapCursol_Y;
	int	scriptMapCursol_Speed;
	int scriptMapCursol_SpeedDefault;

	// ユニット情報ウィンドウ関係
	public UnitCTRL infomationUnitCTRL;
	public UnitCTRL infomationUnitBack;

	// 行動選択中ユニット
	public UnitCTRL selectedUnitCTRL;

	// ターゲットユニット
	public UnitCTRL targetUnitCTRL;

	// プレイヤーユニット
	public UnitCTRL playerUnitCTRL;

	// エネミーユニット
	public UnitCTRL enemyUnitCTRL;

	// 攻撃シーン情報
	public GameCommon.MagicSceneInfo magicSceneInfo;

	// 現在選択している魔法データ・番号
	public GameCommon.MagicData selectedMagic;
	/// <summary>
	/// Set by CheckMagicUseAI. -1 with selectedMagic null means no spell was chosen; otherwise
	/// these hold the spell number, its centre position and its direction (the direction matters
	/// only for range type 2).
	/// </summary>
	public int selectedMagicNumber;
	public int selectedMagicPosX;
	public int selectedMagicPosY;
	public int selectedMagicDirection;

	// 砦及び召喚兵Sprite Studio表示OBJのソートオーダー
	public int sortOrder;

	// プレイヤー＆エネミー収容ＳＳＰ（教会・召喚門・山賊砦）
	public int playerShortCutSortIndex;
	public int enemyShortCutSortIndex;

	// イベント作動フラグ
	public int eventRunFlag;

	// アイテムのマップでの光度テーブル
    public int [] itemLightData;

	// デバッグ用
	public int debugCommandBuffer; 

	// エネミーの行動候補最大タイル数（画面表示）
	List<int[,]>	enemyTileWork;

	// イベント作動用ワーク
	int [] eventWork;

	// ゲームロジック
	public GameLogic gameLogic;

	// 戦闘シーン
	public GameObject battleSceneOBJ;
	public BattleSceneMain battleScene;
	public BattleSceneManager battleSceneManager;
	public GameCommon.BattleSceneInfo battleSceneInfo;

	// 魔法攻撃
	public GameObject magicSceneOBJ;
	public MagicSceneMain magicScene;

	// 敵移動AI用ユニットＣＴＲＬ
	public UnitCTRL playerPhaseAIUnitCTRL;

	// 傭兵移動用ユニットＣＴＲＬ
	public UnitCTRL mercenaryAIUnitCTRL;

	public int battleSceneMode;	// 1:戦闘勝利シーン  2:戦闘敗北シーン

	// マップエフェクトＯＢＪ表示Ｌｉｓｔ
	List<GameObject> mapEffectOBJList;
	// マップエフェクトＳＳＰ表示Ｌｉｓｔ
	List<SpriteStudioCTRL> mapEffectSSPList;

	public int	selectLanguage;				// 言語選択 (0：日本語　1：英語)

	// 現在選択している指示コマンドと拠点攻略時の指示コマンドプレイヤー兵の状態バックアップ
	public int	commandCursolBackup;
	public int	commandFlagBackup;

	// プレイヤー城配置ユニットエリアモード
	public int	gameUnitArea;
	public int	gameUnitAreaFlagBack;

	// ゲームデータチェック用カウント
	public int flameCount;
	public float flameTimer;
	public float totalTimer;

	// 最初のアップデートを行ったかどうか
	int	initFlag;

//-----------------------------------------------------------------------

	//-----------------------------------------------------------------------
	// ＡＩ関連
	//-----------------------------------------------------------------------
	// 移動ＡＩ（プレイヤーフェイズ）
	//
	// 敵味方不問の攻撃開始判定
	// 
	public int CheckAttackUnitAI(UnitCTRL unitctrl, UnitCTRL targetUnit, GameCommon.MapInfo mapinfo)
	{
		int	i;
		int	j;
		int	k;
		int	ii;
		// Result codes: 0 means no usable target, 1 means the given target is still attackable,
		// and 2 means SelectAITarget made a fresh choice, which is left in unitList.
		int	ret = 0;
		int ainum = unitctrl.GetAINumber();
		if (targetUnit == null)
		{
			Debug.Log("[ ★★ CheckAttackUnitAI ] AIData[ainum].attackFlag=" + AIData[ainum].attackFlag + " / AI number=" + ainum + " / name=" +
												selectedUnitCTRL.GetCharactorName() + " / targetUnit=null");
		}
		else
		{
			Debug.Log("[ ★★ CheckAttackUnitAI ] AIData[ainum].attackFlag=" + AIData[ainum].attackFlag + " / AI number=" + ainum + " / name=" +
											selectedUnitCTRL.GetCharactorName() + " / targetUnit=" + targetUnit.GetCharactorName());
		}
		// Only AI entries with attackFlag 1 search for targets; any other value returns 0 without
		// searching.
		if (AIData[ainum].attackFlag == 1)
		{
			int	len;
			//---------------------------------------------------------------
			//-- 攻撃可能範囲にユニットが存在するか
			//---------------------------------------------------------------
			List<UnitCTRL> resultList = new List<UnitCTRL>();

			// Candidates come from UnitManager using gameLogic's F map. Each candidate is then
			// filtered into resultList by the damage, counterattack and range checks below.
			unitList = unitManager.MakeAttackUnitList(unitctrl, mapinfo, gameLogic.GetFmap());
			len = unitList.Count;
			for(i = 0;i < len;i++)
			{
				// 与ダメージチェック
				j = battleSceneManager.CalcDamageRate(unitctrl, unitList[i], mapInfo);
				// Units this attacker cannot damage are dropped.
				if (j <= 0)
				{
					continue;
				}
				// 攻撃側ＨＰよりも攻撃相手に与えるダメージが大きくて攻撃してくる敵は攻撃させない
				if (j < unitList[i].GetHP() && ainum != 1)
				{
					// If the hit would not kill the target, its counterattack is computed, and the
					// target is skipped when that counterattack would kill this unit. AI number 1
					// bypasses this check. Example: dealing 8 to a 20 HP unit that hits back for
					// 15 against our 12 HP means the target is skipped.
					j = battleSceneManager.CalcDamageRate(unitList[i], unitctrl, mapInfo);
					if (j >= unitctrl.GetHP())
					{
						continue;
					}
				}

				// 待ち伏せ戦略で使用されている場合
				k = unitctrl.GetAttackRange_MAX();
				// A unit with a max attack range of 2 or more skips targets that are both adjacent
				// (distance 1 or less) and limited to a range of 1 or less.
				if (k >= 2)
				{
					j = unitList[i].GetAttackRange_MAX();
					ii = unitctrl.CalcUnitDistance(unitList[i]);
					if (j <= 1 && ii <= 1)
					{
						continue;
					}
				}
				resultList.Add(unitList[i]);
			}
			// From here unitList holds only the filtered candidates, and SelectAITarget narrows it
			// further in place.
			unitList = resultList;

			len = unitList.Count;
			if (len >= 1)
			{
				ret = 0;	// ユニットは見つかっている

				//---------------------------------------------------------------
				//-- ユニットが存在した場合 / 既に指定されているﾀｰｹﾞｯﾄが取得移動範囲にいるかどうかの確認
				//---------------------------------------------------------------
				if (targetUnit != null && targetUnit.GetState() == 1)
				{
					// A target already chosen is kept (ret 1) only if GetState() returns 1 and it
					// is still in the filtered list. Otherwise a fresh choice is made.
					for(i = 0;i < len;i++)
					{
						if (unitList[i] == targetUnit)
						{
							ret = 1;
							break;
						}
					}
				}
				if (ret != 1)
				{
					SelectAITarget(unitctrl);
					if (unitList.Count >= 1)
					{
						ret = 2;
					}
				}
				// For units with a category other than 0, a found target is discarded (ret back to
				// 0) when the unit stands farther from its parent than the parent's
				// GetCommandRange(1). Example: distance 5 with range 4 gives 0.
				if (ret != 0 && unitctrl.GetUnitCategory() != 0)
				{
					j = unitctrl.GetUnitCTRLParent().GetCommandRange(1);
					i = unitctrl.CalcUnitDistance(unitctrl.GetUnitCTRLParent());
					if (i > j)
					{
						ret = 0;
					}
				}
			}
		}

		if (targetUnit == null)
		{
			Debug.Log("[ →★★ CheckAttackUnitAI ] unitList.Count=" + unitList.Count + " / result=" + ret + " / targetUnit=null");
		}
		else
		{
			Debug.Log("[ →★★ CheckAttackUnitAI ] unitList.Count=" + unitList.Count + " / result=" + ret + " / targetUnit=" + targetUnit.GetCharactorName());
		}
		return	ret;
	}

	/// <summary>
	/// Switches the unit to AIData[ainum].AIchangeTo when its current entry's change condition
	/// holds; type 0 never changes. Types 2 and 3 also reset the unit's AI turn counter on a
	/// switch, but type 1 does not.
	/// </summary>
	public void CheckAutoChangeAI(UnitCTRL unitctrl)
	{
		int	i;
		int	a;
		int	b;
		int	c;
		int ainum;

		ainum = unitctrl.GetAINumber();
		if (AIData[ainum].AIchangeType == 0)
		{
			return;
		}

		switch(AIData[ainum].AIchangeType)
		{
			case 1:		// 残HPが一定以上減っていたら

				// Type 1 fires when the HP percentage has fallen to AIchangeData or below. For
				// example, AIchangeData 30 switches at 30% HP but not at 31%.
				i = unitctrl.GetHP_Per();
				if (AIData[ainum].AIchangeData >= i)
				{
					unitctrl.SetAINumber(AIData[ainum].AIchangeTo);
				}
				break;

			case 2:		// 指定ターン後に変更

				// Type 2 compares the counter before incrementing it. With AIchangeData 3 and a
				// counter starting at 0, calls at counts 0, 1 and 2 only increment, and the switch
				// happens on the fourth call.
				i = unitctrl.GetAITurnCount();
				if (AIData[ainum].AIchangeData <= i)
				{
					unitctrl.SetAINumber(AIData[ainum].AIchangeTo);
					unitctrl.SetAITurnCount(0);
				}
				else
				{
					i++;
					unitctrl.SetAITurnCount(i);
				}
				break;

			case 3:		// 指定キャラに近づいたら、もしくは指定位置に到達したら

				// Type 3 needs a reference unit: the parent for non-category-0 units, otherwise
				// the unit found by AIData.charactorID. With no reference unit it falls back to
				// the target rectangle test.
				UnitCTRL tmpunit = null;
				if (unitctrl.GetUnitCategory() != 0)
				{
					tmpunit = unitManager.GetUnitCTRL(unitctrl.GetUnitParent());
				}
				else
				{
					if (AIData[ainum].charactorID >= 0)
					{
						i = unitManager.SearchWorkIndexFromCharaID(AIData[ainum].charactorID);
						if (i >= 0)
						{
							tmpunit = unitManager.GetUnitCTRL(i);
						}
					}
				}
				if (tmpunit != null)
				{
					// 指定キャラに近づいたら
					i = unitManager.CalcUnitDistance(unitctrl, tmpunit);
					// targetSizeX acts here as a distance threshold to the reference unit.
					if (i <= AIData[ainum].targetSizeX)
					{
						unitctrl.SetAINumber(AIData[ainum].AIchangeTo);
						unitctrl.SetAITurnCount(0);
					}
				}
				else
				{
					// 指定位置に到達したら
					if (AIData[ainum].targetPosX >= 0 && AIData[ainum].targetPosY >= 0)
					{
						a = unitctrl.GetMapPosX();
						b = unitctrl.GetMapPosY();
						c = AIData[ainum].targetPosX;
						i = AIData[ainum].targetPosY;
						int	j = AIData[ainum].targetSizeX;
						int k = AIData[ainum].targetSizeY;
						// Inclusive rectangle test with origin (c,i) spanning targetSizeX by
						// targetSizeY. Origin (10,5) with size (2,1) covers x 10 to 12 and y 5 to
						// 6.
						if (c <= a && (c + j) >= a && i <= b && (i + k) >= b)
						{
							unitctrl.SetAINumber(AIData[ainum].AIchangeTo);
							unitctrl.SetAITurnCount(0);
						}
					}
				}
				break;

		}
	}

	//
	// AIデータに沿った攻撃対象の取捨選択
	//
	public int SelectAITarget(UnitCTRL unitctrl)
	{
		// Narrows unitList in place with up to five filters in fixed order (damage, hit rate, HP,
		// unit category, move cost) and returns the remaining count. Each filter keeps the
		// previous list when it would leave nothing, so a non-empty list never becomes empty.
		int	i;
		int	j;
		int	minimum;
		int	tmpa;
		int	tmpb;
		int	ainum;
		int	len;
		int	tlen;
		int judge;

		//-- ユニットの数が0か1なら終了
		i = unitList.Count;
		// With zero or one candidate there is nothing to choose, so that count is returned
		// unchanged.
		if (i <= 1)
		{
			return	i;
		}

		// AIの設定取得
		ainum = unitctrl.GetAINumber();

		//-------------------------------------------------
		//-- 攻撃したいタイプ、攻撃力減少、ＨＰ残量の順番で取捨していく
		//-------------------------------------------------
		List<UnitCTRL>	tmpList = null;

		//-----------------------------
		//-- 与えるダメージが大きいユニットを選択
		//-----------------------------
		if (AIData[ainum].damage > 0)
		{
			// Damage filter: drops units that take no damage, then sorts the rest by damage,
			// highest first, with a selection sort. Only strictly higher damage displaces a unit,
			// so among equal values the first one found moves forward. The list is reordered, not
			// cut down.
			tmpList = new List<UnitCTRL>();
			len = unitList.Count;
			for(i = 0;i < len;i++)
			{
				tlen = battleSceneManager.CalcDamageRate(unitctrl, unitList[i], mapInfo);
				if (tlen <= 0)
				{
					continue;
				}
				tmpList.Add(unitList[i]);
			}
			tlen = tmpList.Count;
			for(i = 0;i < tlen;i++)
			{
				tmpa = battleSceneManager.CalcDamageRate(unitctrl, tmpList[i], mapInfo);
				// Despite its name, minimum tracks the index of the largest damage seen so far.
				minimum = i;
				for (j = i + 1;j < tlen;j++)
				{
					tmpb = battleSceneManager.CalcDamageRate(unitctrl, tmpList[j], mapInfo);
					if (tmpa >= tmpb)
					{
						continue;
					}
					tmpa = tmpb;
					minimum = j;
				}
				if (minimum == i)
				{
					continue;
				}
				UnitCTRL tmp = tmpList[i];
				tmpList[i] = tmpList[minimum];
				tmpList[minimum] = tmp;
			}
			if (tmpList.Count >= 1)
			{
				unitList = tmpList;
			}

			Debug.Log("[ ■ SelectAITarget : 与えるダメージが大きいユニット ] tmpList.Count=" + tmpList.Count);
		}

		//-----------------------------
		//-- 命中率が高い/低い攻撃しやすいユニットを探す
		//-----------------------------
		judge = 0;
		// hitRate 1, 2 or 3 sets a minimum hit chance of 70, 50 or 30; any other value skips this
		// filter. With hitRate 2, a unit at 49 is removed and one at 50 is kept.
		if (AIData[ainum].hitRate == 1)
		{
			judge = 70;
		}
		if (AIData[ainum].hitRate == 2)
		{
			judge = 50;
		}
		if (AIData[ainum].hitRate == 3)
		{
			judge = 30;
		}
		if (judge > 0)
		{
			tmpList = new List<UnitCTRL>();
			len = unitList.Count;
			for(i = 0;i < len;i++)
			{
				tlen = battleSceneManager.CalcHitRate(unitctrl, unitList[i], mapInfo);
				if (tlen < judge)
				{
					continue;
				}
				tmpList.Add(unitList[i]);
			}
			if (tmpList.Count >= 1)
			{
				unitList = tmpList;
			}

			Debug.Log("[ ■ SelectAITarget : 命中率が有効なユニットを探す ] tmpList.Count=" + tmpList.Count);
		}

		//-----------------------------
		//-- 残HPが高い/低いユニットを探す
		//-----------------------------
		judge = 0;
		// HPremaining 1, 2 or 3 keeps units at or below 70, 50 or 30 percent HP. A unit at 51%
		// fails the threshold of 50.
		if (AIData[ainum].HPremaining == 1)
		{
			judge = 70;
		}
		if (AIData[ainum].HPremaining == 2)
		{
			judge = 50;
		}
		if (AIData[ainum].HPremaining == 3)
		{
			judge = 30;
		}
		if (judge > 0)
		{
			tmpList = new List<UnitCTRL>();
			len = unitList.Count;
			for(i = 0;i < len;i++)
			{
				tlen = unitList[i].GetHP_Per();
				if (tlen > judge)
				{
					continue;
				}
				tmpList.Add(unitList[i]);
			}
			if (tmpList.Count >= 1)
			{
				unitList = tmpList;
			}

			Debug.Log("[ ■ SelectAITarget : 残ＨＰが高い/低いユニットを探す ] tmpList.Count=" + tmpList.Count);
		}

		//-----------------------------
		//-- 指揮官or傭兵を狙いたい場合、いなければ終了
		//-----------------------------
		if (AIData[ainum].targetType != 0)
		{
			// targetType 1 keeps only category 0 units; any other non-zero value keeps only units
			// of other categories.
			tmpList = new List<UnitCTRL>();
			len = unitList.Count;
			for(i = 0;i < len;i++)
			{
				tlen = unitList[i].GetUnitCategory();		// 0:指揮官 / 1:傭兵
				if (AIData[ainum].targetType == 1)
				{
					if (tlen != 0)
					{
						continue;
					}
				}
				else
				{
					if (tlen == 0)
					{
						continue;
					}
				}
				tmpList.Add(unitList[i]);
			}
			if (tmpList.Count >= 1)
			{
				unitList = tmpList;
			}

			Debug.Log("[ ■ SelectAITarget : 指揮官or傭兵を狙う ] tmpList.Count=" + tmpList.Count);
		}

		//-----------------------------
		//-- 最も近い敵を探す
		//-----------------------------
		if (AIData[ainum].distance > 0)
		{
			// 最初に指定したユニットの移動予測線を作る
			gameLogic.MoveRangeCheck(unitctrl, 0, 1, mapInfo, 0);

			// GetSmapMove is read after MoveRangeCheck has run for this unit. The first loop finds
			// the largest positive value, and the second keeps every unit with exactly that value.
			// Values 3, 7, 7, 0 keep the two units at 7; if no value is positive, the list is left
			// unchanged.
			tmpList = new List<UnitCTRL>();
			len = unitList.Count;
			tmpa = -1;
			tmpb = 0;
			j = -1;
			for(i = 0;i < len;i++)
			{
				int tmpposx = unitList[i].GetMapPosX();
				int tmpposy = unitList[i].GetMapPosY();
				tmpa = gameLogic.GetSmapMove(tmpposx, tmpposy);
				if (tmpa <= tmpb)
				{
					continue;
				}
				// 一番コストの安い敵のインデックスを検出
				tmpb = tmpa;
				j = i;
			}
			// 一番コストの安い敵がいたら
			if (j >= 0)
			{
				for(i = 0;i < len;i++)
				{
					int tmpposx = unitList[i].GetMapPosX();
					int tmpposy = unitList[i].GetMapPosY();
					tmpa = gameLogic.GetSmapMove(tmpposx, tmpposy);
					if (tmpa < tmpb)
					{
						continue;
					}
					tmpList.Add(unitList[i]);
				}
				unitList = tmpList;
			}

			Debug.Log("[ ■ SelectAITarget : 最も近い敵を探す ] tmpList.Count=" + tmpList.Count);
		}

		return	unitList.Count;
	}

	//
	// 魔法の使用可能判定
	//
	public int CheckMagicUse(UnitCTRL unitctrl, int magicnumber)
	{
		// Returns 1 when the unit's level reaches the spell's level and its MP covers the cost,
		// else 0. The blocking conditions below work by forcing mp to 0, which refuses any spell
		// with a positive effective cost.
		int	i;
		int level;
		int mp;
		int magicmp;
		GameCommon.MagicData tmpdata;

		tmpdata = unitManager.GetMagicData(magicnumber);
		magicmp = tmpdata.MP;
		// When bit 128 of GetSkillEffect(16) is set, the cost is halved with integer division and
		// floored at 1. Cost 7 becomes 3, and cost 1 or 0 becomes 1.
		if ((unitctrl.GetSkillEffect(16) & 128) != 0)
		{
			magicmp /= 2;
			if (magicmp <= 0)
			{
				magicmp = 1;
			}
		}
		// ユニットステータス情報を取得
		level = unitctrl.GetLevel();
		mp = unitctrl.GetMP();

		// 召喚魔法を使用する場合、すでに召喚獣を出していたら使用不可
		if (tmpdata.category == 9)
		{
			if (unitctrl.CheckSummonUnitMemberList() != 0)
			{
				mp = 0;
			}
		}
		// GetMagicEffect(3) equal to 1 blocks casting through the same mp = 0 route.
		if (unitctrl.GetMagicEffect(3) == 1)
		{
			mp = 0;
		}

		// 装備条件のあるものは装備しているかどうかの判定
		if (tmpdata.itemEquip >= 0)
		{
			// An itemEquip of -1 or below means no requirement; otherwise the item must be in
			// equipment slot 0, 1 or 2.
			i = unitctrl.GetEquipItemNumber(0);
			if (i != tmpdata.itemEquip)
			{
				i = unitctrl.GetEquipItemNumber(1);
				if (i != tmpdata.itemEquip)
				{
					i = unitctrl.GetEquipItemNumber(2);
					if (i != tmpdata.itemEquip)
					{
						mp = 0;
					}
				}
			}
		}

		// 技の条件と消費ＭＰの判定
		if (tmpdata.level <= level && magicmp <= mp)
		{
			return	1;
		}

		return	0;
	}

	//
	// 魔法の対象コストでの得点計算
	//
	public int	CheckMagicUseUnitList(List<UnitCTRL> tmpList, GameCommon.MagicData magictmp, int flag)
	{
		// Scores a candidate list by spell category; categories other than 0, 1 and 3 score 0.
		// flag only matters for attack spells, where it picks the HP bands.
		int	i;
		int	j;
		int	k;
		int	tmp;
		int	tmpa;
		int	tmpb;
		int hp;
		int	len;

		len = tmpList.Count;
		tmp = 0;
		switch(magictmp.category)
		{
			case 0:		// 回復魔法

				// Healing starts the score at the list length and adds one for each category-0
				// unit above 50% HP. Three units, one of them category 0 at 80%, score 4.
				tmp = len;
				for(i = 0;i < len;i++)
				{
					// HPが５０％以下なら除外
					hp = tmpList[i].GetHP_Per();
					if (hp <= 50)
					{
						continue;
					}
					// 指揮官のみ加算
					if (tmpList[i].GetUnitCategory() != 0)
					{
						continue;
					}
					tmp++;
				}
				break;

			case 1:		// 攻撃魔法

				// flag 0 to 3 picks an upper HP bound and a lower band (80/60, 60/40, 40/20,
				// 20/10); other values use 100/80. Each unit at or under the bound scores 1, plus
				// 1 if it is at or under the lower band, plus 1 if it is category 0. With flag 1,
				// a category-0 unit at 35% scores 3, and a unit at 61% scores nothing.
				tmpa = 100;
				tmpb = 80;
				if (flag == 0)
				{
					tmpa = 80;
					tmpb = 60;
				}
				if (flag == 1)
				{
					tmpa = 60;
					tmpb = 40;
				}
				if (flag == 2)
				{
					tmpa = 40;
					tmpb = 20;
				}
				if (flag == 3)
				{
					tmpa = 20;
					tmpb = 10;
				}
				for(i = 0;i < len;i++)
				{
					j = tmpList[i].GetHP_Per();
					if (j > tmpa)
					{
						continue;
					}
					if (j <= tmpb)
					{
						tmp++;
					}
					if (tmpList[i].GetUnitCategory() == 0)
					{
						tmp++;
					}
					tmp++;
				}
				break;
				
			case 3:		// 移動魔法

				// Spells with specialEffect -1 or below score nothing. Otherwise k is 1 unless the
				// unit already has the effect, in which case effects 6 and 8 to 14 take k from the
				// spell's matching field.
				for(i = 0;i < len;i++)
				{
					if (magictmp.specialEffect <= -1)
					{
						continue;
					}
					j = tmpList[i].GetMagicEffect(magictmp.specialEffect);
					k = 1;
					if (j >= 1)
					{
						switch(magictmp.specialEffect)
						{
							case 6:
								k = magictmp.attackPower;
								break;

							case 8:
								k = magictmp.ATEffect;
								break;

							case 9:
								k = magictmp.DFEffect;
								break;

							case 10:
								k = magictmp.MAGEffect;
								break;

							case 11:
								k = magictmp.REGEffect;
								break;

							case 12:
								k = magictmp.HITEffect;
								break;

							case 13:
								k = magictmp.AVOEffect;
								break;

							case 14:
								k = magictmp.MOVEffect;
								break;
						}
					}
					// For target 0 or 1, a unit counts only while its current effect value is
					// below k; for other targets, only while it is above k. Each counted unit
					// scores 1, plus 1 more for category 0.
					if (magictmp.target >= 0 && magictmp.target <= 1)
					{
						if (j >= k)
						{
							continue;
						}
					}
					else
					{
						if (j <= k)
						{
							continue;
						}
					}

					if (tmpList[i].GetUnitCategory() == 0)
					{
						tmp++;
					}
					tmp++;
				}
				break;
		}

		return	tmp;
	}

	//
	// マップ魔法を使用するかどうかの判定
	//
	public int CheckMagicUseAI(UnitCTRL unitctrl, int debugflag)
	{
		// Returns -1 early when the unit cannot cast (category 1, AI number out of range,
		// magicFlag 0 or below, no spells), otherwise 1 whether or not a spell was chosen. Callers
		// read the selectedMagic fields for the outcome. With debugflag 1 the search still runs,
		// but the selection is cleared and no tiles are painted.
		int	i;
		int	j;
		int	k;
		int	ainum;
		int	mr;
		int px;
		int	py;
		int tmpposx;
		int tmpposy;
		int tmpmcount;
		int tmpresult;
		int tmpresultX;
		int tmpresultY;
		int tmpDir;
		int tmpm;
		int	tmpMagicflag;
		GameCommon.MagicData tmpdata;
		//----------------------------------------------------------
		// 選択マップ魔法情報クリア
		//----------------------------------------------------------
		selectedMagic = null;
		selectedMagicNumber = -1;
		selectedMagicPosX = 0;
		selectedMagicPosY = 0;
		selectedMagicDirection = 0;

		//----------------------------------------------------------
		// 最もたくさんの対象を取れる範囲攻撃魔法を検出
		//----------------------------------------------------------
		tmpmcount = 0;

		// i holds the early-return value -1 until the loop reuses it as the spell index.
		i = -1;
		// 傭兵は候補外
		if (unitctrl.GetUnitCategory() == 1)
		{
			return	i;
		}
		// 指定のＡＩで無い場合は候補外
		ainum = unitctrl.GetAINumber();
		if (ainum >= AIDataCount || ainum <= -1)
		{
			Debug.Log("[ ■ マップ兵器対象検索 : ＡＩ無設定 ] name = " + unitctrl.GetCharactorName() + " / AInum = " + ainum);
			return	i;
		}
		// ＡＩで魔法を使用しない設定の場合は候補外
		if (AIData[ainum].magicFlag <= 0)
		{
			Debug.Log("[ ■ マップ兵器対象検索 : ＡＩの設定で魔法は使わない ] name = " + unitctrl.GetCharactorName() + " / AInum = " + ainum);
			return	i;
		}

		// 所持している魔法の数を取得
		mr = unitctrl.GetMagicCount();
		// 所持魔法数が０以下なら終了
		if (mr <= 0)
		{
			Debug.Log("[ ■ マップ兵器対象検索 : このキャラは魔法を覚えてない ] name = " + unitctrl.GetCharactorName() + " / AInum = " + ainum);
			return	i;
		}
		// 自分自身が居る位置を取得
		px = unitctrl.GetMapPosX();
		py = unitctrl.GetMapPosY();
		// 魔法リストを取得
		intList = unitctrl.GetMagicList();
		// リストにある魔法を順に判定
		for (i = 0;i < mr;i++)
		{
			Debug.Log("[ ■ マップ兵器対象検索 : チェック開始 ] magicnumber = " + intList[i]);
			// 使用可能かどうか
			tmpMagicflag = CheckMagicUse(unitctrl, intList[i]);
			if (tmpMagicflag == 0)
			{
				Debug.Log("[ ■ マップ兵器対象検索 : チェック中 ] この魔法は使用できない / magicnumber = " + intList[i]);
				continue;
			}
			// 魔法データ
			tmpdata = unitManager.GetMagicData(intList[i]);
			// 魔法種別の指定判定
			tmpMagicflag = 0;
			j = tmpdata.category;
			// magicFlag 1 to 6 allows category 0, 1 or 3, or pairs of them. Any other magicFlag
			// matches nothing, so such an AI never casts.
			switch(AIData[ainum].magicFlag)
			{
				case 1:		// 回復魔法

					if (j == 0)
					{
						tmpMagicflag = 1;
					}
					break;
	
				case 2:		// 攻撃魔法

					if (j == 1)
					{
						tmpMagicflag = 1;
					}
					break;

				case 3:		// 移動魔法

					if (j == 3)
					{
						tmpMagicflag = 1;
					}
					break;

				case 4:		// 回復と攻撃

					if (j == 0 || j == 1)
					{
						tmpMagicflag = 1;
					}
					break;
				
				case 5:		// 回復と移動

					if (j == 0 || j == 3)
					{
						tmpMagicflag = 1;
					}
					break;

				case 6:		// 攻撃と移動

					if (j == 1 || j == 3)
					{
						tmpMagicflag = 1;
					}
					break;
			}

			if (tmpMagicflag == 0)
			{
				Debug.Log("[ ■ マップ兵器対象検索 : チェック中 ] ＡＩが使用出来ない、もしくは使用指定外タイプの魔法 / ＡＩ使用魔法タイプ = " + AIData[ainum].magicFlag + " / magicnumber = " + intList[i] 
						+ " / " + tmpdata.name[0] + " / 魔法種別 = " + tmpdata.category);
				continue;
			}
			//------------------------------------------------------
			// 魔法使用ＯＫ
			//------------------------------------------------------
			tmpresult = -1;
			tmpresultX = 0;
			tmpresultY = 0;
			tmpDir = 0;
			tmpm = 0;
			j = 0;
			// 魔法の射程距離を取得
			k = tmpdata.range_MAX + 1;
			// 自分から射程距離で円形のフラグマップを作成
			unitManager.MakeGridRangeToFlagMap(0, 0, j, k, px, py, gameLogic.GetCmap(), 1, mapInfo);
			// The C map has just been built around the caster from j = 0 and k = range_MAX + 1.
			// CheckMagicUseMapPos reads it to accept or reject each candidate centre.
			Debug.Log("[ ■ マップ兵器対象検索 : チェック中 ] magicnumber = " + intList[i] + " / " + tmpdata.name[0] + " / (" + px + "," + py + ")");
			// Range type 2 tests only the caster's own tile, once for each direction 0 to 3. Other
			// types try every tile of a fixed 30 by 30 grid as the centre.
			if (tmpdata.range_Type == 2)
			{
				// 方向を考慮するタイプは、１マスずつ順に選択して調査
				tmpposx = unitctrl.GetMapPosX();
				tmpposy = unitctrl.GetMapPosY();
				for(j = 0;j < 4;j++)
				{
					// ： 魔法効果範囲の中心ポジション、最大ヒット数ならヒット数を返してもらう
					k = CheckMagicUseMapPos(unitctrl, tmpdata, intList[i], mapInfo.unitLocation[py,px], tmpposx, tmpposy, j, 0);
					Debug.Log("[ ■ マップ兵器対象検索 : 方向指定 A ] " + tmpdata.name[0] + " pos(" + px + "," + py 
								+ ") / range max = " + tmpdata.range_MAX + " / direction = " + j + " / count = " + k);
					if (k <= -1)
					{
						continue;
					}
					Debug.Log("[ ■ マップ兵器対象検索 : 方向指定 B ] " + tmpdata.name[0] + " pos(" + px + "," + py 
								+ ") / range max = " + tmpdata.range_MAX + " / direction = " + j + " / count = " + k);
					// 対象のコスト計算
					k = CheckMagicUseUnitList(unitList, tmpdata, AIData[ainum].magicHealCheck);
					// 今まで検知したものより対象が多いかどうか
					if (k < tmpm)
					{
						continue;
					}
					// Ties use >=, so a later direction or tile with an equal score replaces the
					// earlier one.
					tmpm = k;
					tmpresult = intList[i];
					tmpresultX = tmpposx;
					tmpresultY = tmpposy;
					tmpDir = j;
				}
			}
			else
			{
				//------------------------------------------------------
				// 方向を考慮しないタイプは、マップ全体からヒットするポジションを調査
				//------------------------------------------------------
				for(tmpposy = 0;tmpposy < 30;tmpposy++)
				{
					for(tmpposx = 0;tmpposx < 30;tmpposx++)
					{
						// ： 魔法効果範囲の中心ポジション、最大ヒット数ならヒット数を返してもらう
						k = CheckMagicUseMapPos(unitctrl, tmpdata, intList[i], mapInfo.unitLocation[tmpposy,tmpposx], tmpposx, tmpposy, 0, 0);
						// ヒットしなかった場合
						if (k <= -1)
						{
							continue;
						}
						// CheckMagicUseMapPos has just replaced unitList with the units hit from
						// this centre, and that list is what CheckMagicUseUnitList scores next.
						Debug.Log("[ ■ マップ兵器対象検索 : 位置指定 ] " + tmpdata.name[0] + " pos(" + tmpposx + "," + tmpposy 
									+ ") / range max = " + tmpdata.range_MAX + " / direction = " + 0 + " / count = " + k);
						// 対象のコスト計算
						k = CheckMagicUseUnitList(unitList, tmpdata, AIData[ainum].magicHealCheck);
						// 今まで検知したものより対象が多いかどうか
						if (k < tmpm)
						{
							continue;
						}
						tmpm = k;
						tmpresult = intList[i];
						tmpresultX = tmpposx;
						tmpresultY = tmpposy;
						tmpDir = 0;
					}
				}
			}
			if (tmpresult <= -1)
			{
				continue;
			}
			// A spell whose best score is 0 is never selected, even if it hits units.
			if (tmpm <= 0)
			{
				continue;
			}
			//------------------------------------------------------
			// 対象が以前よりも多かったらデータ更新
			//------------------------------------------------------
			if (selectedMagicNumber >= 0 && tmpmcount > tmpm)
			{
				continue;
			}
			// Only a strictly higher stored score keeps the earlier spell, so a later spell with
			// an equal score replaces it. Scores 4 then 4 select the second spell.
			tmpmcount = tmpm;
			selectedMagicNumber = tmpresult;
			selectedMagic = tmpdata;
			selectedMagicPosX = tmpresultX;
			selectedMagicPosY = tmpresultY;
			selectedMagicDirection = tmpDir;
		}

		if (selectedMagicNumber <= -1 || debugflag == 1)
		{
			Debug.Log("[ ■ マップ兵器対象検索 : チェック終了 ] name = " + unitctrl.GetCharactorName() + " / 魔法は使用しない");
			selectedMagic = null;
			selectedMagicNumber = -1;
			selectedMagicPosX = 0;
			selectedMagicPosY = 0;
			selectedMagicDirection = 0;
			tmpmcount = 0;
		}
		else
		{
			Debug.Log("[ ■ マップ兵器対象検索 : チェック終了 ] name = " + unitctrl.GetCharactorName() + " / 魔法使用 " + selectedMagic.name[0] 
						+ " / (" + selectedMagicPosX + "," + selectedMagicPosY + ") / direction = " + selectedMagicDirection + " / targetCount = " + tmpmcount);

			// 選択した魔法を使用した場合に影響するタイルマップを範囲毎の色で塗る
			j = 0;
			// Later iterations overwrote the C map and unitList with other candidates, so both are
			// recomputed for the chosen spell and centre before the tiles are painted.
			k = selectedMagic.range_MAX + 1;
			// 自分から射程距離で円形のフラグマップを作成
			unitManager.MakeGridRangeToFlagMap(0, 0, j, k, px, py, gameLogic.GetCmap(), 1, mapInfo);
			if (selectedMagic.range_Type == 2)
			{
				j = CheckMagicUseMapPos(unitctrl, selectedMagic, selectedMagicNumber, mapInfo.unitLocation[py,px], selectedMagicPosX, selectedMagicPosY, selectedMagicDirection, 0);
			}
			else
			{
				j = CheckMagicUseMapPos(unitctrl, selectedMagic, selectedMagicNumber, mapInfo.unitLocation[selectedMagicPosY,selectedMagicPosX], selectedMagicPosX, selectedMagicPosY, 0, 0);		
			}

			mapViewCTRL.SetTileFromFlagMap(2, 4, mapInfo.mapSizeX, mapInfo.mapSizeY, gameLogic.GetCmap());
			// The reachable area is painted with tile 4. The affected area uses tile 7 when the
			// spell's target is 2, and tile 5 otherwise.
			if (selectedMagic.target == 2)
			{
				mapViewCTRL.SetTileFromFlagMap(3, 7, mapInfo.mapSizeX, mapInfo.mapSizeY, gameLogic.GetFmap());
			}
			else
			{
				mapViewCTRL.SetTileFromFlagMap(3, 5, mapInfo.mapSizeX, mapInfo.mapSizeY, gameLogic.GetFmap());
			}
		}
		return	1;
	}

	//
	// マップ魔法を使用した時の範囲と対象不一致がないかの判定
	//
	public int CheckMagicUseMapPos(UnitCTRL unitctrl, GameCommon.MagicData magictmp, int magicnumber, int unitID, int px, int py, int dir, int telepoflag)
	{
		// Returns how many units the spell affects from centre (px,py), or -1 when the centre is
		// not allowed or nothing would be affected. With telepoflag 1 it returns 0 or -1 depending
		// only on unitID (the caller's unitLocation value), where 0 or above rejects.
		int i;
		int magicx;
		int magicy;
		
		magicx = px;
		magicy = py;
		i = 0;
		// Range types 0 and 1 need the centre marked 1 on the C map. Other types use the F map,
		// and type 2 falls back to the C map when the F map value is 0 or less. Any value other
		// than 1 rejects the centre.
		if (magictmp.range_Type == 0 || magictmp.range_Type == 1)
		{
			// 範囲が矩形の場合に設置フラグマップから範囲が可能かどうか判定
			i = gameLogic.GetCmapGridData(magicx, magicy);
		}
		else
		{
			// 範囲が10字状や8方向の場合に移動制限フラグマップから範囲が可能かどうか判定
			i = gameLogic.GetFmapGridData(magicx, magicy);
			if (i <= 0 && magictmp.range_Type == 2)
			{
				i = gameLogic.GetCmapGridData(magicx, magicy);
			}
		}
		Debug.Log("[ ■ マップ兵器対象検索 : 範囲中心 ] (" + magicx + "," + magicy + ") / i=" + i);
		if (i != 1)
		{
			return	-1;
		}
		if (magictmp.range_Type == 2)
		{
			// Type 2 then measures from the caster's tile, so px and py only gate the check above.
			magicx = unitctrl.GetMapPosX();
			magicy = unitctrl.GetMapPosY();
		}
		if (telepoflag == 1)
		{
			if (unitID >= 0)
			{
				return	-1;
			}
			else
			{
				return	0;
			}
		}
		else
		{
			unitList = unitManager.MakeMagicTargetUnitList(unitctrl,magicx,magicy, dir, magictmp, mapInfo, gameLogic.GetFmap());
			// Category 9 requires an empty affected area, unitID below 0, ExtendedData of 0 or
			// more, and a tile whose moveType is not -1. GetMercenarymoveType then picks moveCost,
			// cavalryCost, waterCost or skyCost for types 0 to 3. An unknown type, or a cost of
			// 9999, -1 or 0, rejects the tile.
			if (magictmp.category == 9)
			{
				if (unitList.Count >= 1)
				{
					return	-1;
				}
				if (unitID >= 0)
				{
					return	-1;
				}
				if (magictmp.ExtendedData <= -1)
				{
					return	-1;
				}
				if (mapInfo.mapData[magicy,magicx].moveType == -1)
				{
					return	-1;
				}
				i = -1;
				switch(unitManager.GetMercenarymoveType(magictmp.ExtendedData))
				{
					case 0:
						i = mapInfo.mapData[magicy,magicx].moveCost;
						break;

					case 1:
						i = mapInfo.mapData[magicy,magicx].cavalryCost;
						break;

					case 2:
						i = mapInfo.mapData[magicy,magicx].waterCost;
						break;

					case 3:
						i = mapInfo.mapData[magicy,magicx].skyCost;
						break;
				}
				if (i == 9999 || i == -1 || i == 0)
				{
					return	-1;
				}
				// SetUnitSummon is reached only after every check passes. Its unit is then the
				// only entry in the previously empty unitList, so the result is 1.
				i = unitManager.SetUnitSummon(unitctrl, magictmp.ExtendedData, magicx, magicy, mapInfo);
				unitList.Add(unitManager.GetUnitCTRL(i));
			}
			else
			{
				if (unitList.Count <= 0)
				{
					return	-1;
				}
			}
		}
		return	unitList.Count;
	}

	//
	// AIの規定から攻撃対象の工程
	//
	public int CheckAITarget(UnitCTRL unitctrl)
	{
		// Stores the unit's AI target index and goal position and returns 1 for a unit target, 2
		// for a position goal and 0 otherwise. An out-of-range AI number stores -2, leaves the
		// position untouched and returns 0.
		int	i;
		int	j;
		int	k;
		int	ii;
		int	dmg;
		int	leader;
		int	len;
		int	tmpex;
		int	tmpey;
		int	result;
		int ainum;
		UnitCTRL tmpUnit;

		result = 0;

		ainum = unitctrl.GetAINumber();
		if (ainum >= AIDataCount || ainum <= -1)
		{
			unitctrl.SetAITargetUnit(-2);
			return	result;
		}

		int	ex;
		int	ey;
		int	etarget;

		etarget = -2;
		ex = -1;
		ey = -1;
		// 対象は傭兵か
		if (unitctrl.GetUnitCategory() != 0)
		{
			// 指揮官のＣＴＲＬを取得
			leader = unitctrl.GetUnitParent();
			tmpUnit = unitManager.GetUnitCTRL(leader);

			// 周囲のユニットを探す
			List<UnitCTRL> tmplist = unitManager.SearchNormalTarget_AI(unitctrl, mapInfo, 1);

			List<UnitCTRL> tmplist2 = new List<UnitCTRL>();
			k = -1;
			j = -1;
			// Non-category-0 units search for targets unless moveFlag is 2 and attackFlag is 0; in
			// that case k stays -1 and they head for their leader.
			if (AIData[ainum].moveFlag != 2 || AIData[ainum].attackFlag != 0)
			{
				// 攻撃前提条件を満たしている敵のみが残るようにする
				len = tmplist.Count;
				for (i = 0;i < len;i++)
				{
					// Units for which CheckPlayerType returns 1 are skipped. The same damage and
					// counter-kill checks as CheckAttackUnitAI then apply, including the exemption
					// for AI number 1.
					if (unitctrl.CheckPlayerType(tmplist[i]) == 1)
					{
						continue;
					}
					dmg = battleSceneManager.CalcDamageRate(unitctrl, tmplist[i], mapInfo);
					if (dmg <= 0)
					{
						continue;
					}
					// 攻撃側ＨＰよりも攻撃相手に与えるダメージが大きくて攻撃してくる敵は攻撃させない
					if (dmg < tmplist[i].GetHP() && ainum != 1)
					{
						dmg = battleSceneManager.CalcDamageRate(tmplist[i], unitctrl, mapInfo);
						if (dmg >= unitctrl.GetHP())
						{
							continue;
						}
					}
					tmplist2.Add(tmplist[i]);
Debug.Log("[ ★★★★★ 判定 A ] tmplist[i].GetMapPosX() = " + tmplist[i].GetMapPosX() + " / tmplist[i].GetMapPosY() = " + tmplist[i].GetMapPosY() + " / tmplist[i]=" + tmplist[i].GetCharactorName());
				}

				tmplist = tmplist2;

				// 移動範囲内で残ＨＰが最も低い敵を探す
				len = tmplist.Count;
				// The C map is read after SetUnitMoveRange runs for this unit, and candidates on a
				// tile whose value is 0 are ignored. The candidate with the lowest HP percentage
				// wins, with the first one found kept on ties.
				SetUnitMoveRange(unitctrl, 1, 0);
				for (i = 0;i < len;i++)
				{
					int mmposx = tmplist[i].GetMapPosX();
					int mmposy = tmplist[i].GetMapPosY();
					if (gameLogic.GetCmapGridData(mmposx, mmposy) == 0)
					{
						continue;
					}
					ii = tmplist[i].GetHP_Per();
					if (j >= 0 && ii >= j)
					{
						continue;
					}
Debug.Log("[ ★★★★★ 判定 C ] d = " + k + " / dd = " + j + " / i = " + i + " / ii = " + ii + " / tmplist[i]=" + tmplist[i].GetCharactorName());
					k = i;
					j = ii;
				}
			}
			// 見つかったら
			if (k != -1)
			{
				etarget = tmplist[k].GetUnitCTRLIndex();
				tmpUnit = tmplist[k];
				ex = tmpUnit.GetMapPosX();
				ey = tmpUnit.GetMapPosY();
Debug.Log("[ ★★★★★ 判定 目標 ] target index = " + etarget + " / posx = " + ex + " / posy = " + ey + " / tmpUnit=" + tmpUnit.GetCharactorName());
				result = 1;
			}
			else
			{
				// 見つからなかったら指揮官の位置へ
				etarget = -1;
				// tmpUnit here is still the leader fetched above, so its tile becomes the goal.
				ex = tmpUnit.GetMapPosX();
				ey = tmpUnit.GetMapPosY();
Debug.Log("[ ★★★★★ 判定 指揮官 ] target index = " + etarget + " / posx = " + ex + " / posy = " + ey + " / tmpUnit=" + tmpUnit.GetCharactorName());
				result = 2;
			}
		}
		// 指揮官ならば移動型をチェック
		else if (AIData[ainum].moveFlag == 0)
		{
			// A category-0 unit with moveFlag 0 stays put, because its goal is its own tile.
			etarget = -1;
			ex = unitctrl.GetMapPosX();
			ey = unitctrl.GetMapPosY();
			result = 2;
		}
		// それ以外の場合
		else
		{
			// ターゲットＩＤの必要があるか
			etarget = unitManager.SearchWorkIndexFromCharaID(AIData[ainum].charactorID);
			// A unit found through charactorID becomes the target. Otherwise the AI's target
			// rectangle is used when its origin is non-negative. When neither applies, etarget
			// keeps the search result, the position stays (-1,-1) and the result is 0.
			if (etarget >= 0)
			{
				tmpUnit = unitManager.GetUnitCTRL(etarget);
				ex = tmpUnit.GetMapPosX();
				ey = tmpUnit.GetMapPosY();
				result = 1;
			}
			else
			{
				if (AIData[ainum].targetPosX >= 0 && AIData[ainum].targetPosY >= 0)
				{
					etarget = -1;
					ex = AIData[ainum].targetPosX;
					ey = AIData[ainum].targetPosY;
					tmpex = AIData[ainum].targetSizeX;
					tmpey = AIData[ainum].targetSizeY;
					int unitPx = unitctrl.GetMapPosX();
					int unitPy = unitctrl.GetMapPosY();
					// On each axis, a unit already inside the rectangle's span keeps its own
					// coordinate; otherwise the goal is origin plus half the size. With origin x
					// 10 and size 4, a unit at x 3 gets goal x 12, and a unit at x 11 keeps 11.
					if (ex <= unitPx && (ex + tmpex) >= unitPx)
					{
						ex = unitPx;
					}
					else
					{
						ex += tmpex / 2;
					}
					if (ey <= unitPy && (ey + tmpey) >= unitPy)
					{
						ey = unitPy;
					}
					else
					{
						ey += tmpey / 2;
					}
					result = 2;
				}
			}
		}

		// Every path past the AI number check stores all three values, even when the result is 0.
		unitctrl.SetAITargetUnit(etarget);
		unitctrl.SetAIPosX(ex);
		unitctrl.SetAIPosY(ey);

		return	result;
	}

}
