namespace GameCommon
{
    /// <summary>
    /// ユニットAIデータクラス
    /// </summary>
    [System.Serializable]
    public class UnitAIData
    {
        // ユニットID
        public int charactorID;

        // 移動フラグ
        public int moveFlag;

        // 移動先X座標
        public int targetPosX;

        // 移動先Y座標
        public int targetPosY;

        // 移動先Xサイズ
        public int targetSizeX;

        // 移動先Yサイズ
        public int targetSizeY;

        // 命中率
        public int hitRate;

        // ターゲットクラスタイプ
        public int targetType;

        // ターゲット選択基準
        public int defeat;    // false is far, true is near

        // 距離
        public int distance;    // 敵と自分の位置の距離

        // 残りのHP
        public int HPremaining;    // 敵のHP残量

        // ダメージ
        public int damage;      // 敵に与えるダメージ

        // クラスのレベル
        public int level;        // 敵の今のクラスレベル

        // アタック関係
        public int attackFlag;

        // マジック関係
        public int magicFlag;
        public int magicTargetCount;

        public int magicAttackCheck;
        public int magicHealCheck;

        // AI変更
        public int AIchangeType;
        /// <summary>
        /// AIchangeType, AIchangeData and AIchangeTo form one setting. The data is the trigger
        /// condition and To is the AI to switch to.
        /// </summary>
        public int AIchangeData;     // 発動条件
        public int AIchangeTo;      // 変更するAIterm

        /// <summary>
        /// Every field starts at 0, so 0 is the default for each flag, target, count and AI change
        /// setting.
        /// </summary>
        public UnitAIData()
        {
            // 初期化
            charactorID = 0;
            moveFlag = 0;
            // targetPosX, targetPosY, targetSizeX and targetSizeY together describe the
            // destination area. All four start at 0.
            targetPosX = 0;
            targetPosY = 0;
            targetSizeX = 0;
            targetSizeY = 0;
            hitRate = 0;
            targetType = 0;
            defeat = 0;    // false is far, true is near
            distance = 0;    // 敵と自分の位置の距離
            HPremaining = 0;    // 敵のHP残量
            damage = 0;      // 敵に与えるダメージ
            level = 0;
            attackFlag = 0;

            magicFlag = 0;
            magicTargetCount = 0;

            magicAttackCheck = 0;
            magicHealCheck = 0;

            AIchangeType = 0;      // AI変更
            AIchangeData = 0;     // 条件
            AIchangeTo = 0;      // 変更するAI

        }
    }
}
