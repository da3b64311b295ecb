/*
 * Declares two serializable scenario records. ScenarioInfoData gathers a scenario's numbers, its
 * reward and music values, its localized texts and two 12-slot character lists. ScenarioEventData
 * describes one event's trigger conditions and holds a four-entry command list. Both constructors
 * only allocate and zero their contents, and neither type reads the other.
 */
namespace GameCommon
{
    /// <summary>
    /// シナリオ情報構造体.
    /// </summary>
    [System.Serializable]
    public class ScenarioInfoData
	{
        /// <summary>カテゴリ.</summary>
        public int category;
        /// <summary>シナリオ番号.</summary>
        public int scenarioNumber;
        /// <summary>ストーリー番号.</summary>
        public int storyNumber;
        /// <summary>マップ番号.</summary>
        public int mapNumber;
        /// <summary>配置変更フラグ.</summary>
        public int positionChangeFlag;
        /// <summary>勝利・MVPボーナス.</summary>
        public int MVPReward;
        /// <summary>戦利品.</summary>
        public int MVPRewardData;
        /// <summary>シナリオ制覇ボーナス.</summary>
        public int clearReward;
        /// <summary>プレイヤーBGM.</summary>
        public int playerBGM;
        /// <summary>敵BGM.</summary>
        public int enemyBGM;
        /// <summary>フラグ判定(次のシナリオ分岐先を決定する).</summary>
        public int[] flagNumber;
        /// <summary>シナリオ名.</summary>
        public string[] scenarioName;
        /// <summary>概要.</summary>
        public string[] scenarioSummary;
        /// <summary>概要補足.</summary>
        public string[] scenarioSummarySub;
        /// <summary>敵情報.</summary>
        public string[] mapEnemyInfo;
        /// <summary>マップ名.</summary>
        public string[] mapName;
        /// <summary>プレイヤー名.</summary>
        public string[] playerName;
        /// <summary>敵名.</summary>
        public string[] enemyName;
        /// <summary>フラグ名.</summary>
        public string[,] flagName;
        /// <summary>勝利条件.</summary>
        public string[,] win;
        /// <summary>敗北条件.</summary>
        public string[,] lose;
        /// <summary>マップファイル名.</summary>
        public string mapFileName;
        // プレイヤー隊編成.
        /// <summary>プレイヤーキャラクター.</summary>
        public short[] playerCharactor;
        /// <summary>敵キャラクター.</summary>
        public short[] enemyeCharactor;

        /// <summary>
        /// コンストラクタ.
        /// </summary>
        public ScenarioInfoData()
        {
            // パラメータ.
            {
                // All numeric settings start at 0, including both BGM numbers and the three reward
                // values.
                this.category = 0;
                this.scenarioNumber = 0;
                this.storyNumber = 0;
                this.mapNumber = 0;
                this.positionChangeFlag = 0;
                this.MVPReward = 0;
                this.MVPRewardData = 0;
                this.clearReward = 0;
                this.playerBGM = 0;
                this.enemyBGM = 0;
                this.flagNumber = new int[4];
                // These seven four-slot string arrays are allocated, but their entries are not set
                // here, so each entry starts as null rather than as an empty string.
                this.scenarioName = new string[4];
                this.scenarioSummary = new string[4];
                this.scenarioSummarySub = new string[4];
                this.mapEnemyInfo = new string[4];
                this.mapName = new string[4];
                this.playerName = new string[4];
                this.enemyName = new string[4];
                // The two-dimensional text tables are also left with null entries. flagName is 4
                // by 4, which is 16 strings, and win and lose are each 4 by 2, which is 8 strings.
                this.flagName = new string[4, 4];
                this.win = new string[4, 2];
                this.lose = new string[4, 2];
                this.mapFileName = string.Empty;
                // The player and enemy lists hold short values in 12 slots each and are zeroed
                // below.
                this.playerCharactor = new short[12];
                this.enemyeCharactor = new short[12];
                // リセット.
                {
                    // One counter a is shared by the three loops and reset to 0 before each one,
                    // so the bounds 12, 12 and 4 must follow the array lengths allocated above.
                    int a = 0;
                    for (; a < 12; a++)
                    {
                        this.playerCharactor[a] = 0;
                    }
                    a = 0;
                    for (; a < 12; a++)
                    {
                        this.enemyeCharactor[a] = 0;
                    }
                    a = 0;
                    for (; a < 4; a++)
                    {
                        this.flagNumber[a] = 0;
                    }
                }
            }
        }
    }

    /// <summary>
    /// シナリオイベントデータ.
    /// </summary>
    [System.Serializable]
    public class ScenarioEventData
	{
        /// <summary>シナリオ番号.</summary>
        public short scenarioNumber;
        /// <summary>イベント番号.</summary>
        public short eventNumber;
        /// <summary>発生タイミング.</summary>
        public short checkTiming;
        /// <summary>発生ターン.</summary>
        public short checkTurn;
        /// <summary>発生フェイズ.</summary>
        public short checkPhase;
        /// <summary>キャラID１.</summary>
        public short charaID_A;
        /// <summary>キャラID２.</summary>
        public short charaID_B;
        /// <summary>発生条件判断1.</summary>
        public short checkFlag_ON;
        /// <summary>発生条件判断2.</summary>
        public short checkFlag_OFF;
        /// <summary>コマンド.</summary>
        public short[] command;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public ScenarioEventData()
        {
            // Every trigger field is a short and starts at 0, so the timing, turn, phase, both
            // character IDs and both flag checks all begin at 0.
            this.scenarioNumber = 0;
            this.eventNumber = 0;
            this.checkTiming = 0;
            this.checkTurn = 0;
            this.checkPhase = 0;
            this.charaID_A = 0;
            this.charaID_B = 0;
            this.checkFlag_ON = 0;
            this.checkFlag_OFF = 0;
            // command holds four short entries, and the loop below sets each of them to 0.
            this.command = new short[4];
            // コマンドリセット.
            for (int a = 0; a < 4; a++)
            {
                this.command[a] = 0;
            }

            return;
        }
    }
}
