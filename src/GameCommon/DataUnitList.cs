/*
 * Declares two serializable unit records. ScenarioUnitList is the entry for one commander and up
 * to six accompanying units, giving IDs, level, class, AI numbers and positions. UnitWork is the
 * running state of one commander during play, covering map position, stats, script values, AI
 * values, ownership flags and equipped items. In many places the constructors mark empty slots
 * with -1 instead of 0, so readers of these records have to treat -1 as the unset value for those
 * fields. Both types hold only numbers and small fixed-size arrays, with no references to game
 * objects.
 */
namespace GameCommon
{
    /// <summary>
    /// シナリオユニットリスト.
    /// </summary>
    [System.Serializable]
    public class ScenarioUnitList
	{
        /// <summary>シナリオ番号.</summary>
        public int scenarioNumber = 0;
        /// <summary>登場番号.</summary>
        public int callNumber = 0;
        /// <summary>プレイヤー.</summary>
        public int player = 0;
        /// <summary>キャラクターID.</summary>
        public int charactorID = 0;
        /// <summary>レベル.</summary>
        public int level = 0;
        /// <summary>クラス.</summary>
        public int classID = 0;
        /// <summary>司令官AI.</summary>
        public int commander_AI = 0;
        /// <summary>傭兵 AI.</summary>
        public int mercenary_AI = 0;
        /// <summary>向き.</summary>
        public int direction = 0;
        /// <summary>座標X.</summary>
        public int posX = 0;
        /// <summary>座標Y.</summary>
        public int posY = 0;
        /// <summary>システムボイスID.</summary>
        public int systemVoiceID = 0;

        /// <summary>味方生成用配列.</summary>
        public int[] mercenarycharaID = null;
        /// <summary>味方生成用配列.</summary>
        public int[] mercenaryclassID = null;
        /// <summary>味方生成用配列.</summary>
        public int[] mercenarydirection = null;
        /// <summary>味方生成用配列.</summary>
        public int[] mercenaryPosX = null;
        /// <summary>味方生成用配列.</summary>
        public int[] mercenaryPosY = null;

        /// <summary>
        /// コンストラクタ.
        /// </summary>
        public ScenarioUnitList()
        {
            this.scenarioNumber = 0;
            this.callNumber = 0;
            this.player = 0;
            this.charactorID = 0;
            this.level = 0;
            this.classID = 0;
            this.commander_AI = 0;
            this.mercenary_AI = 0;
            this.posX = 0;
            this.posY = 0;
            // systemVoiceID starts at -1 and is the one scalar field here whose constructor value
            // differs from its initializer of 0.
            this.systemVoiceID = -1;

            // The mercenary ID, class and coordinate arrays get six slots each and are read in
            // parallel, so slot a of each array describes the same accompanying unit.
            this.mercenarycharaID = new int[6];
            this.mercenaryclassID = new int[6];
            this.mercenaryPosX = new int[6];
            this.mercenaryPosY = new int[6];

            // 傭兵データをリセット.
            for (int a = 0; a < 6; a++)
            {
                // Each of the six slots gets -1 in every parallel array, so an unused mercenary
                // slot has its ID, class and both coordinates at -1.
                this.mercenarycharaID[a] = -1;
                this.mercenaryclassID[a] = -1;
                this.mercenaryPosX[a] = -1;
                this.mercenaryPosY[a] = -1;
            }

            return;
        }
    }

    /// <summary>
    /// 指揮官ワークデータ.
    /// </summary>
    [System.Serializable]
    public class UnitWork
	{
        // ユニット制御.
        /// <summary>ステート.</summary>
        public int state = 0;
        /// <summary>プレイヤータイプ.</summary>
        public int playerType = 0;
        /// <summary>action<- 行動ターン制御用.</summary>
        public int commandType = 0;
        /// <summary>ユニット表示.</summary>
        public int visibility = 0;
        /// <summary>ユニット移動.</summary>
        public int moveState = 0;
        /// <summary>マップ　ユニット向き.</summary>
        public int mapDirection = 0;
        /// <summary>MAP 座標X.</summary>
        public int mapPosX = 0;
        /// <summary>MAP 座標Y.</summary>
        public int mapPosY = 0;
        /// <summary>レベル.</summary>
        public int Level;
        /// <summary>経験値.</summary>
        public int exp;
        /// <summary>HP.</summary>
        public int HP;
        /// <summary>MP.</summary>
        public int MP;
        /// <summary>クラスポイント.</summary>
        public int classPoint;
        /// <summary>撃破数.</summary>
        public int killCount;
        /// <summary>撤退・捕獲フラグ.</summary>
        public int withdraw;
        // 傭兵残り.
        /// <summary>傭兵残り数.</summary>
        public int mercenaryRest;
        // Early data Clear data.
        /// <summary>キル数.</summary>
        public int stageKillCount;
        /// <summary>素報酬.</summary>
        public int stageMoney;
        // script用.
        /// <summary>主に台詞番号で使用.</summary>
        public int information;
        /// <summary>会話IDを表示.</summary>
        public int talkID;
        /// <summary>スクリプト上の色設定.</summary>
        public int scriptColor;
        /// <summary>ユニット選択画面であえて選択しないようにする.</summary>
        public int scriptIgnore;
        public int scriptPAD0;
        /// <summary>プレイヤータイプ退避用.</summary>
        public int playerTypeBackup = -1;
        // 使用モデル番号.
        /// <summary>ユニットワークインデックス.</summary>
        public int unitCTRLIndex = 0;
        /// <summary>クラスロードインデックス.</summary>
        public int classIndex = 0;
        /// <summary>キャラクターロードインデックス.</summary>
        public int charactorIndex = 0;
        /// <summary>マウントロードインデックス.</summary>
        public int weaponIndex = 0;
        // AI制御変数群.
        /// <summary>AI番号.</summary>
        public int AI_number = 0;
        /// <summary>AIターゲットユニット.</summary>
        public int AI_TargetUnit = 0;
        /// <summary>AI目標座標X.</summary>
        public int AI_PosX = 0;
        /// <summary>AI目標座標Y.</summary>
        public int AI_PosY = 0;
        /// <summary>AIターン.</summary>
        public int AI_Turn = 0;
        /// <summary>AI処理データ.</summary>
        public int AI_Data0 = 0;
        /// <summary>AI処理データ.</summary>
        public int AI_Data1 = 0;
        /// <summary>AI処理データ.</summary>
        public int AI_Data2 = 0;
        // 傭兵管理.
        /// <summary>傭兵数.</summary>
        public int mercenaryCount = 0;
        /// <summary>傭兵ID.</summary>
        public int mercenaryID = 0;
        /// <summary>傭兵ワーク.</summary>
        public int mercenaryWork1 = 0;
        /// <summary>傭兵ワーク.</summary>
        public int mercenaryWork2 = 0;
        // データ.
        /// <summary>クラス所持フラグ.</summary>
        public ulong classFlag = 0;
        /// <summary>傭兵所持フラグ.</summary>
        public ulong mercenaryFlag1 = 0;
        /// <summary>傭兵所持フラグ２.</summary>
        public ulong mercenaryFlag2 = 0;
        /// <summary>MG所持フラグ.</summary>
        public ulong magicFlag1 = 0;
        /// <summary>MG所持フラグ２.</summary>
        public ulong magicFlag2 = 0;
        /// <summary>スキル所持フラグ.</summary>
        public ulong skillFlag1 = 0;
        /// <summary>スキル所持フラグ２.</summary>
        public ulong skillFlag2 = 0;
        /// <summary>MGバフorデバフ .</summary>
        public short[] magicBuf = null;
        /// <summary>MGバフorデバフ 残り時間.</summary>
        public short[] magicBufTime = null;
        /// <summary> 装備中アイテム  </summary>
        public short[] itemEquip = null;
        /// <summary> スキル選択</summary>
        public short[] skillSelect = null;
        /// <summary> グループリスト指揮官込み</summary>
        public short[] memberList = null;

        /// <summary>
        /// コンストラクタ.
        /// </summary>
        public UnitWork()
        {
            // ユニット制御.
            this.state = -1;
            // state was set to -1 just above, which overrides its 0 initializer. The remaining
            // control, position and stat fields start at 0.
            this.playerType = 0;
            this.commandType = 0;
            this.visibility = 0;
            this.moveState = 0;
            this.mapDirection = 0;
            this.mapPosX = 0;
            this.mapPosY = 0;
            this.Level = 0;
            this.exp = 0;
            this.HP = 0;
            this.MP = 0;
            this.classPoint = 0;
            this.killCount = 0;
            this.withdraw = 0;
            this.mercenaryRest = 0;
            this.stageKillCount = 0;
            this.stageMoney = 0;
            this.information = 0;
            this.talkID = 0;
            // scriptColor starts at -1 rather than 0, while scriptIgnore and scriptPAD0 start at
            // 0.
            this.scriptColor = -1;
            this.scriptIgnore = 0;
            this.scriptPAD0 = 0;

            // playerTypeBackup starts at -1 both here and in its initializer, so a reader can test
            // for -1 to see that no player type has been stored.
            this.playerTypeBackup = -1;
            this.unitCTRLIndex = 0;
            this.classIndex = 0;
            this.charactorIndex = 0;
            this.weaponIndex = 0;
            this.AI_number = 0;
            this.AI_TargetUnit = 0;
            this.AI_PosX = 0;
            this.AI_PosY = 0;
            this.AI_Turn = 0;
            this.AI_Data0 = 0;
            this.AI_Data1 = 0;
            this.AI_Data2 = 0;

            this.mercenaryCount = 0;
            // mercenaryID starts at -1, which overrides its 0 initializer, while mercenaryCount
            // and both mercenary work values start at 0.
            this.mercenaryID = -1;
            this.mercenaryWork1 = 0;
            this.mercenaryWork2 = 0;
            // Each of the seven ulong flag fields starts with all 64 bits clear.
            this.classFlag = 0;
            this.mercenaryFlag1 = 0;
            this.mercenaryFlag2 = 0;
            this.magicFlag1 = 0;
            this.magicFlag2 = 0;
            this.skillFlag1 = 0;
            this.skillFlag2 = 0;

            // The arrays have fixed sizes: 16 buff entries with 16 matching remaining-time
            // entries, 3 equipped items, 2 selected skills and 8 member entries. The loops below
            // must use the same bounds.
            this.magicBuf = new short[16];
            this.magicBufTime = new short[16];
            this.itemEquip = new short[3];
            this.skillSelect = new short[2];
            this.memberList = new short[8];
            // reset.
            {
                // One counter a is reset to 0 before each of the five loops. Every slot of every
                // array ends up at -1, so -1 marks an empty buff, item, skill or member entry.
                int a = 0;
                // MG.
                for (; a < 16; a++)
                {
                    this.magicBuf[a] = -1;
                }
                a = 0;
                for (; a < 16; a++)
                {
                    this.magicBufTime[a] = -1;
                }
                // アイテム/装備.
                a = 0;
                for (; a < 3; a++)
                {
                    this.itemEquip[a] = -1;
                }
                // スキル.
                a = 0;
                for (; a < 2; a++)
                {
                    this.skillSelect[a] = -1;
                }
                // リスト.
                a = 0;
                for (; a < 8; a++)
                {
                    this.memberList[a] = -1;
                }
            }

            return;
        }
    }
}
