/*
 * Holds the serializable working records used while a battle, a magic use or map movement is under
 * way, along with per-map and per-terrain tables and localized message and word entries.
 * BattleSceneInfo keeps most values in two-slot arrays or two-row tables, with one slot or row for
 * each of index 0 and index 1. MapInfo keeps every per-cell table as a 30 by 30 array. Several
 * records hold references to Unity GameObjects and to UnitCTRL and SpriteStudioCTRL objects rather
 * than copies of them, and the constructors leave those references null, so callers attach them
 * after construction.
 */
using System.Collections.Generic;
using UnityEngine;

namespace GameCommon
{
    /// <summary>
    /// 戦闘情報構造体.
    /// </summary>
    [System.Serializable]
    public class BattleSceneInfo
	{
        /// <summary>攻撃側マップ位置X.</summary>
        public int mapPosX;
        /// <summary>攻撃側マップ位置Y.</summary>
        public int mapPosY;
        /// <summary>再生BGM.</summary>
        public int BGMnumber;
        /// <summary>攻撃順.</summary>
        public int attackOrder;
        /// <summary>射程.</summary>
        public int distance;
        /// <summary>マップ属性.</summary>
        public MapAttribute[] mapAttribute;
        /// <summary>攻撃ユニット.</summary>
        public UnitCTRL[] attackUnit;
        /// <summary>ユニットタイプ.</summary>
        public int[] unitType;
        /// <summary>移動.</summary>
        public int[] speed;
        /// <summary>護衛兵.</summary>
        public int[] guardCharactor;
        /// <summary>背景画像.</summary>
        public int[,] BGNumber;
        /// <summary>カットイン.</summary>
        public int[] cutin;
        /// <summary>キャラクター数.</summary>
        public int[] charactorCount;
        /// <summary>残り</summary>
        public int[] HP;
        /// <summary>最大量.</summary>
        public int[] HP_MAX;
        /// <summary>ヒット.</summary>
        public int[] hitRate;
        /// <summary>ランダム.</summary>
        public int[] randomValue;
        /// <summary>クリティカル</summary>
        public int[] criticalCount;
        /// <summary>攻撃許可.</summary>
        public int[] attackExcution;
        /// <summary>トータル.</summary>
        public int[] totalDamage;
        /// <summary>キル数.</summary>
        public int[] killCount;
        /// <summary>EXP計算.</summary>
        public int[] calcexp;
        /// <summary>攻撃相手.</summary>
        public int[,] attackTo;
        /// <summary>ダメージ.</summary>
        public int[,] attackDamage;
        /// <summary>ユニット死亡.</summary>
        public int[,] attackDead;
        /// <summary>開始座標.</summary>
        public GameObject[,] startPos;
        /// <summary>ユニットアニメ.</summary>
        public SpriteStudioCTRL[,] unit;
        /// <summary>背景アニメ.</summary>
        public GameObject[] battleBGObj;
        /// <summary>背景アニメ.</summary>
        public SpriteStudioCTRL[] battleBGSSP;

        /// <summary>
        /// コンストラクタ.
        /// </summary>
        public BattleSceneInfo()
        {
            // Position, BGM number and attack order start at 0, but distance starts at 1 rather
            // than 0.
            this.mapPosX = 0;
            this.mapPosY = 0;
            this.BGMnumber = 0;
            this.attackOrder = 0;
            this.distance = 1;
            // Each of these arrays has length 2, and the loop below fills slot i for i = 0 and i =
            // 1 in the same pass. A new field indexed this way therefore needs length 2 and its
            // own line inside that loop.
            this.mapAttribute = new MapAttribute[2];
            this.attackUnit = new UnitCTRL[2];
            this.unitType = new int[2];
            this.speed = new int[2];
            this.guardCharactor = new int[2];
            // BGNumber is 2 rows of 3 background numbers, and the loop below zeroes all three
            // columns of each row.
            this.BGNumber = new int[2, 3];
            this.cutin = new int[2];
            this.charactorCount = new int[2];
            this.HP = new int[2];
            this.HP_MAX = new int[2];
            this.hitRate = new int[2];
            this.randomValue = new int[2];
            this.criticalCount = new int[2];
            this.attackExcution = new int[2];
            this.totalDamage = new int[2];
            this.killCount = new int[2];
            // calcexp is the one array here with length 4. The loop writes slots (i * 2) + 0 and
            // (i * 2) + 1, so i = 0 fills slots 0 and 1 and i = 1 fills slots 2 and 3.
            this.calcexp = new int[4];
            // The per-unit tables are 2 by 10. The inner loop below resets all 10 columns of each
            // row, which is 20 entries per table.
            this.attackTo = new int[2, 10];
            this.attackDamage = new int[2, 10];
            this.attackDead = new int[2, 10];
            // startPos and unit hold references to scene objects, not copies, and every entry
            // starts null until a caller assigns it.
            this.startPos = new GameObject[2, 10];
            this.unit = new SpriteStudioCTRL[2, 10];
            this.battleBGObj = new GameObject[2];
            this.battleBGSSP = new SpriteStudioCTRL[2];
            // Each pass handles one index i. It fills slot i of every two-slot array, row i of
            // BGNumber, that index's two calcexp slots and, through the inner loop, row i of the
            // five 2 by 10 tables.
            for (int i = 0; i < 2; i++)
            {
                // mapAttribute and attackUnit are references only. They start null and must be
                // assigned before anything reads through them.
                this.mapAttribute[i] = null;
                this.attackUnit[i] = null;
                this.unitType[i] = 0;
                this.speed[i] = 0;
                // guardCharactor and cutin start at -1, unlike the counters around them, so a
                // check for their unset state must compare with -1.
                this.guardCharactor[i] = -1;
                this.BGNumber[i, 0] = 0;
                this.BGNumber[i, 1] = 0;
                this.BGNumber[i, 2] = 0;
                this.cutin[i] = -1;
                this.charactorCount[i] = 0;
                this.HP[i] = 0;
                // HP_MAX starts at 10 rather than 0, so even an index that is never filled has a
                // nonzero maximum HP.
                this.HP_MAX[i] = 10;					// 最小仕様変更 10;
                this.hitRate[i] = 0;
                this.randomValue[i] = 0;
                this.criticalCount[i] = 0;
                // attackExcution starts at 1 for both indexes, while the damage, kill and critical
                // counters start at 0.
                this.attackExcution[i] = 1;
                this.totalDamage[i] = 0;
                this.killCount[i] = 0;
                this.battleBGObj[i] = null;
                this.battleBGSSP[i] = null;
                this.calcexp[(i * 2) + 0] = 0;
                this.calcexp[(i * 2) + 1] = 0;
                // ユニット情報リセット.
                for (int a = 0; a < 10; a++)
                {
                    // The bound 10 matches the second dimension of all five per-unit tables.
                    this.attackTo[i, a] = 0;
                    this.attackDamage[i, a] = 0;
                    this.attackDead[i, a] = 0;
                    this.startPos[i, a] = null;
                    this.unit[i, a] = null;
                }
            }

            return;
        }
    }

    /// <summary>
    /// マジックウェポンシーンデータ.
    /// </summary>
    [System.Serializable]
    public class MagicSceneInfo
	{
        /// <summary>EXP.</summary>
        /// <remarks>プレイヤー成功数,プレイヤー失敗数,エネミー成功数,エネミー失敗数</remarks>
        public int[] calcexp;
        /// <summary>MG番号.</summary>
        public int magicnumber = 0;
        /// <summary>ユニット範囲X.</summary>
        public int mapPosX = 0;
        /// <summary>ユニット範囲Y.</summary>
        public int mapPosY = 0;
        /// <summary>向き.</summary>
        public int direction = 0;
        /// <summary>マップ画面位置X.</summary>
        public float mapScreenX = 0.0f;
        /// <summary>マップ画面位置Y.</summary>
        public float mapScreenY = 0.0f;

        /// <summary>攻撃ユニット.</summary>
        public UnitCTRL attackUnit = null;

        /// <summary>マジックデータ.</summary>
        public MagicData magicdata = null;

        /// <summary>ターゲットユニット.</summary>
        public List<UnitCTRL> targetUnit = null;

        /// <summary>配月ダメージ補正値.</summary>
        public int[] totalDamage;
        /// <summary>命中判定.</summary>
        public int[] hitJudgment;

        /// <summary>
        /// コンストラクタ.
        /// </summary>
        public MagicSceneInfo()
        {
            // 配範.
            this.calcexp = new int[4];
            // Each of the four slots is set on its own line, so adding a slot would need both a
            // larger allocation and a matching line here.
            this.calcexp[0] = 0;
            this.calcexp[1] = 0;
            this.calcexp[2] = 0;
            this.calcexp[3] = 0;
            // MG番号.
            this.magicnumber = 0;
            // X当たり判定.
            this.mapPosX = 0;
            // Y当たり判定.
            this.mapPosY = 0;
            // 向き.
            this.direction = 0;
            // 飛び道具.
            this.mapScreenX = 0.0f;
            // 飛び道具.
            this.mapScreenY = 0.0f;
            // 攻撃ユニット.
            this.attackUnit = null;
            // マジックデータ.
            this.magicdata = null;
            // 攻撃範囲ユニット.
            this.targetUnit = null;
            // attackUnit, magicdata and targetUnit were left null just above, so a caller must
            // supply them, including creating the target list, before use. totalDamage and
            // hitJudgment have a single slot each, so only index 0 is valid, and the loop below
            // runs once to set that slot to 0.
            this.totalDamage = new int[1];
            this.hitJudgment = new int[1];
            // パラメータ.
            for (int a = 0; a < 1; a++)
            {
                this.totalDamage[a] = 0;
                this.hitJudgment[a] = 0;
            }

            return;
        }
    }

    /// <summary>
    /// 移動処理管理.
    /// </summary>
    [System.Serializable]
    public class MoveWork
	{
        /// <summary>向き.</summary>
        public int speed = 0;
        /// <summary>PAD.</summary>
        public int PAD = 0;
        /// <summary>移動(X座標)開始位置.</summary>
        public int moveX = 0;
        /// <summary>移動(Y座標)開始位置.</summary>
        public int moveY = 0;

        /// <summary>
        /// コンストラクタ.
        /// </summary>
        public MoveWork()
        {
            // 初期化.
            this.speed = 0;
            // These lines write the same 0 that each field initializer already set, because
            // initializers run before the constructor body.
            this.PAD = 0;
            this.moveX = 0;
            this.moveY = 0;

            return;
        }
    }

    /// <summary>
    /// ダイクストラ処理用.
    /// </summary>
    [System.Serializable]
    public class MapSearch
	{
        /// <summary>フラグ.</summary>
        public int flag = 0;
        /// <summary>来た方向.</summary>
        public int cameDirection = 0;
        /// <summary>検索済.</summary>
        public int searchAlready = 0;
        /// <summary>スタートフラグ.</summary>
        public int startFlag = 0;
        /// <summary>チェックした方向.</summary>
        public int checkedDirection = 0;
        /// <summary>移動.</summary>
        public int move = 0;
        /// <summary>合計距離.</summary>
        public int dist = 0;
        /// <summary>高さ.</summary>
        public int height = 0;

        /// <summary>
        /// コンストラクタ.
        /// </summary>
        public MapSearch()
        {
            // Every search field, including dist and height, starts at 0, so searchAlready,
            // startFlag and dist all read 0 for a fresh entry.
            this.flag = 0;
            this.cameDirection = 0;
            this.searchAlready = 0;
            this.startFlag = 0;
            this.checkedDirection = 0;
            this.move = 0;
            this.dist = 0;
            this.height = 0;

            return;
        }
    }

    /// <summary>
    /// マップ情報データ.
    /// </summary>
    [System.Serializable]
    public class MapInfo
	{
        // マップデータ.
        /// <summary>フラグ.</summary>
        public int flag = 0;
        /// <summary>PAD.</summary>
        public int pad1, pad2, pad3;
        /// <summary>マップサイズX.</summary>
        public int mapSizeX = 0;
        /// <summary>マップサイズY.</summary>
        public int mapSizeY = 0;
        /// <summary>マップ属性.</summary>
        public short[,] attribute = null;
        /// <summary>高度.</summary>
        /// <remarks>0:ﾏｯﾌﾟ1段差,1:ﾏｯﾌﾟ2段差,2:ﾏｯﾌﾟ3段差,3:空中</remarks>
        public byte[,] height = null;
        /// <summary>戦闘サブ画像.</summary>
        public byte[,] battleBGsub = null;
        /// <summary>移動処理ワーク.</summary>
        public int[,] moveWork = null;
        /// <summary>イベントセット.</summary>
        public int[,] eventSet = null;
        /// <summary>ユニット登録.</summary>
        public int[,] unitLocation = null;
        /// <summary>ユニットワーク.</summary>
        public UnitCTRL[,] unitMap = null;
        /// <summary>マップ属性データ.</summary>
        public MapAttribute[,] mapData;

        /// <summary>
        /// マップ情報のリセット.
        /// </summary>
        public MapInfo()
        {
            // mapSizeX and mapSizeY start at 0, while the tables below are always 30 by 30. Any
            // map area a caller uses must therefore stay within indices 0 to 29 in both
            // dimensions.
            this.flag = 0;
            this.pad1 = 0;
            this.pad2 = 0;
            this.pad3 = 0;
            this.mapSizeX = 0;
            this.mapSizeY = 0;
            // Seven per-cell tables are allocated at 30 by 30, which is 900 cells each. mapData is
            // not among them and stays null after construction.
            this.attribute = new short[30, 30];
            this.height = new byte[30, 30];
            this.battleBGsub = new byte[30, 30];
            this.moveWork = new int[30, 30];
            this.eventSet = new int[30, 30];
            this.unitLocation = new int[30, 30];
            this.unitMap = new UnitCTRL[30, 30];

            // チップ情報リセット.
            for (int a = 0; a < 30; a++)
            {
                // Both loops run to 30, so any change to the table size needs these bounds changed
                // as well.
                for (int b = 0; b < 30; b++)
                {
                    this.attribute[a, b] = 0;
                    this.height[a, b] = 0;
                    this.battleBGsub[a, b] = 0;
                    this.moveWork[a, b] = 0;
                    this.eventSet[a, b] = 0;
                    this.unitLocation[a, b] = 0;
                    // unitMap cells start null and unitLocation cells start at 0, so an empty cell
                    // holds neither a unit reference nor a location value.
                    this.unitMap[a, b] = null;
                }
            }

            return;
        }
    }

    /// <summary>
    /// マップ属性データ.
    /// </summary>
    [System.Serializable]
    public class MapAttribute
	{
        /// <summary>アイコン番号.</summary>
        public int iconNumber;
        /// <summary>戦闘背景.</summary>
        public int battleBG = 0;
        /// <summary>移動効果.</summary>
        public int moveEffect = 0;
        /// <summary>移動タイプ.</summary>
        public int moveType = 0;
        /// <summary>移動コスト.</summary>
        public int moveCost = 0;
        /// <summary>騎コス.</summary>
        public int cavalryCost = 0;
        /// <summary>水コス.</summary>
        public int waterCost = 0;
        /// <summary>飛コス.</summary>
        public int skyCost = 0;
        /// <summary>防御値.</summary>
        public int defence = 0;
        /// <summary>命中修正.</summary>
        public int hitCorrect = 0;
        /// <summary>HP回復.</summary>
        public int HPheal = 0;
        /// <summary>MP回復.</summary>
        public int MPheal = 0;
        /// <summary>地形名.</summary>
        public string[] name = null;

        /// <summary>
        /// コンストラクタ.
        /// </summary>
        public MapAttribute()
        {
            // 画像.
            this.iconNumber = 0;
            // 戦闘画像.
            this.battleBG = 0;
            // 移動効果.
            this.moveEffect = 0;
            // タイプ.
            this.moveType = 0;
            // コスト.
            this.moveCost = 0;
            // 騎コス.
            this.cavalryCost = 0;
            // 水コス.
            this.waterCost = 0;
            // 飛行コス.
            this.skyCost = 0;
            // 防御.
            this.defence = 0;
            // 命中lver2用.
            this.hitCorrect = 0;
            // HP回復.
            this.HPheal = 0;
            // MP回復.
            this.MPheal = 0;
            // 各言語用地形名.
            this.name = new string[4];
            // The four terrain-name slots are indexed by casting WorkValue.LANGUAGE_TYPE values to
            // int, as in the data-table records, and each starts as an empty string.
            this.name[(int)WorkValue.LANGUAGE_TYPE.JPN] = string.Empty;
            this.name[(int)WorkValue.LANGUAGE_TYPE.ENG] = string.Empty;
            this.name[(int)WorkValue.LANGUAGE_TYPE.CHI] = string.Empty;
            this.name[(int)WorkValue.LANGUAGE_TYPE.KOR] = string.Empty;

            return;
        }
    }

    /// <summary>
    /// 情報メッセージデータ.
    /// </summary>
    [System.Serializable]
    public class InfomationMessageData
	{
        /// <summary>このメッセージの場合は、どのウインドウを開くかを決める.</summary>
        public int windowNumber;
        /// <summary>各言語用文章.</summary>
        public string[,] messageText;

        /// <summary>
        /// コンストラクタ.
        /// </summary>
        public InfomationMessageData()
        {
            // 使用するウインドウの決定.
            this.windowNumber = 0;
            // 文章.
            this.messageText = new string[4, 5];
            // リセット.
            for (int a = 0; a < 4; a++)
            {
                // messageText is 4 rows by 5 columns. The nested loops visit all 20 entries and
                // set each to an empty string, so no entry is null.
                for (int b = 0; b < 5; b++)
                {
                    this.messageText[a, b] = string.Empty;
                }
            }

            return;
        }
    }

    /// <summary>
    /// ゲームシステム用語データ.
    /// </summary>
    [System.Serializable]
    public class GameSystemWordData
	{
        /// <summary>このメッセージの場合は、どのウインドウを開くかを決める.</summary>
        public int windowNumber;
        /// <summary>各言語用文章.</summary>
        public string[] worddata;

        /// <summary>
        /// コンストラクタ.
        /// </summary>
        public GameSystemWordData()
        {
            this.windowNumber = 0;
            // worddata has four slots, and the loop below sets each to an empty string, so no slot
            // is null.
            this.worddata = new string[4];
            // ワードデータ.
            for (int a = 0; a < 4; a++)
            {
                this.worddata[a] = string.Empty;
            }

            return;
        }
    }
}
