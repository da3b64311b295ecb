/*
 * Holds the serializable records that together make up a game backup. GameBackupData bundles a
 * GameSystemWork with a fixed array of 160 UnitWork slots. GameSystemWork carries the scenario
 * progress, screen and script state, money, flags, logs and item counts. GameBackupData's
 * constructor leaves gameSystem and every unit slot null, so whoever builds a backup must create
 * and assign those objects before reading through them. GameSystemWork allocates all of its arrays
 * up front and fills them with 0, except backLog and scenarioRoute, which start at -1.
 */
namespace GameCommon
{
    /// <summary>
    /// ゲームバックアップデータ構造体.
    /// </summary>
    [System.Serializable]
    public class GameBackupData
	{
        /// <summary>フラグ.</summary>
        public int flag;
        /// <summary>PAD.</summary>
        public int pad1 = 0;
        /// <summary>PAD.</summary>
        public int pad2 = 0;
        /// <summary>PAD.</summary>
        public int pad3 = 0;
        /// <summary>ゲームシステムワーク.</summary>
        public GameSystemWork gameSystem = null;
        /// <summary>ユニットデータ.</summary>
        public UnitWork[] unitWork = new UnitWork[160];
        /// <summary>システムPAD.</summary>
        public int sysPAD1, sysPAD2, sysPAD3, sysPAD4, sysPAD5, sysPAD6, sysPAD7, sysPAD8;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public GameBackupData()
        {
            // フラグをリセット.
            this.flag = 0;
            // pad.
            this.pad1 = 0;
            // pad.
            this.pad2 = 0;
            // pad.
            this.pad3 = 0;
            // sysPad.
            this.sysPAD1 = 0;
            // sysPad.
            this.sysPAD2 = 0;
            // sysPad.
            this.sysPAD3 = 0;
            // sysPad.
            this.sysPAD4 = 0;
            // sysPad.
            this.sysPAD5 = 0;
            // sysPad.
            this.sysPAD6 = 0;
            // sysPad.
            this.sysPAD7 = 0;
            // sysPad.
            this.sysPAD8 = 0;
            // ユニットデータ解放.
            for (int a = 0; a < 160; a++)
            {
                // The 160 slots come from the unitWork field initializer. This loop sets each slot
                // to null, so no UnitWork exists until a caller assigns one.
                this.unitWork[a] = null;
            }

            return;
        }
    }

    /// <summary>
    /// ゲームシステムデータ.
    /// </summary>
    [System.Serializable]
    public class GameSystemWork
	{
        // ゲーム処理管理.
        /// <summary>ゲーム選択.</summary>
        public int gameSelect = 0;
        /// <summary>シナリオ番号.</summary>
        public int scenarioNumber = 0;
        /// <summary>シナリオインデックス.</summary>
        public int scenarioIndex = 0;
        /// <summary>シナリオルートインデックス.</summary>
        public int scenarioRouteIndex = 0;
        /// <summary> システムデータ0.</summary>
        public int sysData0_USEDLC = 0;
        /// <summary> システムデータ1.</summary>
        public int sysData1 = 0;
        /// <summary> システムデータ2.</summary>
        public int sysData2 = 0;
        /// <summary> システムデータ3.</summary>
        public int sysData3 = 0;
        /// <summary>BGM番号.</summary>
        public int BGMNumber = 0;
        /// <summary>BGMインデックス(プレイヤー).</summary>
        public int BGMPlayer = 0;
        /// <summary>BGMインデックス(エネミー).</summary>
        public int BGMEnemy = 0;
        // マップカーソル.
        /// <summary>資金.</summary>
        public int money = 0;
        /// <summary>マップカーソル位置 X.</summary>
        public int mapCursol_X = 0;
        /// <summary>マップカーソル位置 Y.</summary>
        public int mapCursol_Y = 0;
        /// <summary>マップSYSPAD.</summary>
        public int mapSYSPAD0, mapSYSPAD1;
        // ゲーム画面管理.
        /// <summary>シーン.</summary>
        public int gameScene = 0;
        /// <summary>ターン.</summary>
        public int gameTurn = 0;
        /// <summary>フェイズ.</summary>
        public int gamePhase = 0;
        /// <summary>ゲームモード.</summary>
        public int gameMode = 0;
        /// <summary>ミニマップ.</summary>
        public int gameMiniMap = 0;
        /// <summary>色.</summary>
        public int gameUnitColor = 0;
        /// <summary>エリア.</summary>
        public int gameUnitArea = 0;
        /// <summary>PAD.</summary>
        public int gameCONFIGPAD;
        // シナリオ制御.
        /// <summary>シーン.</summary>
        public int scriptScene = 0;
        /// <summary>モード(シナリオ使用中のマップ状態(戦闘とか)を記録).</summary>
        public int scriptMode = 0;
        /// <summary>シナリオ番号(初期に実行するシナリオ選択用).</summary>
        public int scriptNumber = 0;
        /// <summary>シナリオインデックス(TitleFlag:TRUE(シナリオ中断は初期値), FALSE(配列番号)).</summary>
        public int scriptIndex = 0;
        /// <summary>シナリオ開始地点（シナリオ復帰時の制御用）.</summary>
        public int scriptTop = 0;
        /// <summary>マップ状態 ターンとかシナリオアクションとかの制御用.</summary>
        public int scriptMapState = 0;
        /// <summary>敗北判定(TRUE:敗北).</summary>
        public int scriptWinLose = 0;
        /// <summary>PAD.</summary>
        public int scriptPAD = 0;
        // ゲームシステムワーク.
        /// <summary> シナリオ中にキーワードにしたユニットの名前記録量.</summary>
        public int backLogCount = 0;
        /// <summary> 記録最新位置(古いログを上書きする為の準備).</summary>
        public int backLogTop = 0;
        /// <summary>SYSPAD.</summary>
        public int sysPAD1 = 0;
        /// <summary>データ(ランダム数値インデックス).</summary>
        public int randomIndex = 0;

        // シナリオクリア判定を使用し次シナリオを決定.
        /// <summary>シナリオクリア数 : ここの数に応じてシナリオ分岐を行う</summary>
        public int scenarioClear = 0;
        /// <summary> ここの数値に該当するシナリオ番号を実行 : 敗北・負け組ルートオープン</summary>
        public int nextScenario = 0;
        /// <summary>次シナリオに持ち越したお金</summary>
        public int getMoney = 0;

        /// <summary>エンディング番号.</summary>
        public int endingNumber = -1;
        /// <summary>登録傭兵情報PD.</summary>
        /// <remarks>40種類</remarks>
        public byte[,] mercenaryNew = null;
        /// <summary>MG.</summary>
        /// <remarks>40種類</remarks>
        public byte[,] magicNew = null;
        /// <summary>スキル取得データ.</summary>
        /// <remarks>40種類</remarks>
        public byte[,] skillNew = null;
        /// <summary>新取得アイテム.</summary>
        /// <remarks>128種類</remarks>
        public byte[] itemNew = null;
        /// <summary>記憶の記録.</summary>
        /// <remarks>名前</remarks>
        public short[] backLog = null;
        /// <summary>アイテム所持数.</summary>
        /// <remarks>64 * 2種類</remarks>
        public int[] itemStock = null;
        /// <summary>戦利品/戦果.</summary>
        public int[] itemEquip = null;
        /// <summary>シナリオイベントフラグ.</summary>
        public int[] eventFlag = null;
        /// <summary>シナリオ毎セーブ用フラグ.</summary>
        public int[] scenarioFlag = null;
        /// <summary>ランダムパターン.</summary>
        public short[] randomPattern = null;
        /// <summary>シナリオ分岐配列.</summary>
        public int[] scenarioRoute;

        /// <summary>
        /// コンストラクタ.
        /// </summary>
        public GameSystemWork()
        {
            // 重い.
            {
                // インスタンス設定.
                this.mercenaryNew = new byte[40, 64];
                // Together with mercenaryNew just above, the three per-kind tables have 40 rows
                // each. mercenaryNew and magicNew have 64 columns, which is 2,560 bytes each.
                // skillNew has 64 * 2 = 128 columns, which is 5,120 bytes. That comes to about 10
                // KB of byte tables for each GameSystemWork.
                this.magicNew = new byte[40, 64];
                this.skillNew = new byte[40, 64 * 2];
                // itemNew, itemStock and itemEquip all have length 64 * 2 = 128, so the same index
                // range of 0 to 127 applies to all three.
                this.itemNew = new byte[64 * 2];
                // backLog holds 100 short entries, and the loop below sets every one to -1 rather
                // than 0.
                this.backLog = new short[100];
                this.itemStock = new int[64 * 2];
                this.itemEquip = new int[64 * 2];
                // eventFlag has 40 entries and scenarioFlag has 80, and both are zeroed below.
                this.eventFlag = new int[40];
                this.scenarioFlag = new int[80];

                this.randomPattern = new short[64];

                // scenarioRoute has 32 entries. Along with backLog, it is one of the two arrays
                // here that start at -1.
                this.scenarioRoute = new int[32];

                // リセット.
                {
                    // One counter a is shared by every loop and reset to 0 before each one, while
                    // b walks the 40 rows of the three byte tables.
                    int a = 0;
                    // 登録傭兵情報.
                    {
                        // For each of the 40 rows, three inner loops clear that row of
                        // mercenaryNew, magicNew and skillNew. The skillNew loop runs to 128
                        // because its rows are twice as wide.
                        for (int b = 0; b < 40; b++)
                        {
                            a = 0;
                            for (; a < 64; a++)
                            {
                                this.mercenaryNew[b, a] = 0;
                            }
                            a = 0;
                            for (; a < 64; a++)
                            {
                                this.magicNew[b, a] = 0;
                            }
                            a = 0;
                            for (; a < 64 * 2; a++)
                            {
                                this.skillNew[b, a] = 0;
                            }
                        }
                        // 新規アイテム.
                        a = 0;
                        for (; a < 64 * 2; a++)
                        {
                            this.itemNew[a] = 0;
                        }
                    }
                    // 記憶の記録.
                    a = 0;
                    for (; a < 100; a++)
                    {
                        // -1 marks an empty backLog entry, so a reader must test for -1, not 0.
                        this.backLog[a] = -1;
                    }
                    // アイテム所持数.
                    a = 0;
                    for (; a < 64 * 2; a++)
                    {
                        this.itemStock[a] = 0;
                    }
                    // アイテム装備数.
                    a = 0;
                    for (; a < 64 * 2; a++)
                    {
                        this.itemEquip[a] = 0;
                    }
                    // シナリオで使用するフラグ.
                    a = 0;
                    for (; a < 40; a++)
                    {
                        this.eventFlag[a] = 0;
                    }
                    // シナリオで使用するフラグ.
                    a = 0;
                    for (; a < 80; a++)
                    {
                        this.scenarioFlag[a] = 0;
                    }
                    a = 0;
                    // All 64 randomPattern entries start at 0, matching randomIndex, which also
                    // starts at 0.
                    for (; a < 64; a++)
                    {
                        this.randomPattern[a] = 0;
                    }
                    a = 0;
                    for (; a < 32; a++)
                    {
                        // All 32 route entries start at -1.
                        this.scenarioRoute[a] = -1;
                    }
                }
            }
        }
    }
}
