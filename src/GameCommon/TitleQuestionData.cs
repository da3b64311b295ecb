/*
 * Defines title question entries and their rewards. TitleQuestionData holds one entry: its type
 * (initial, choice or conversation), three choice labels with the entry each jumps to, three-slot
 * tables of skill, item, magic and mercenary points, a voice file name, and message and answer
 * text. TitleQuestionRewardData holds five 4-by-4 integer tables of skill and item rewards.
 */
namespace GameCommon
{
    /// <summary>
    /// タイトルクエスチョンデータ
    /// </summary>
    [System.Serializable]
    public class TitleQuestionData
    {

        /// <summary>
        /// どんなタイプの質問か
        /// 0…初期 1…選択肢 2…会話
        /// </summary>
        public int dataType;

        /// <summary>3つの選択肢</summary>
        public string select1;
        /// <summary>3つの選択肢</summary>
        public string select2;
        /// <summary>3つの選択肢</summary>
        public string select3;

        /// <summary>選択肢が何に飛ぶか(一人目)</summary>
        public int next1;
        /// <summary>選択肢が何に飛ぶか(2人目)</summary>
        public int next2;
        /// <summary>選択肢が何に飛ぶか(3人目)</summary>
        public int next3;

        /// <summary>スキルポイントのプラス</summary>
        public int[] skillpointA;
        /// <summary>スキルポイントのプラス</summary>
        public int[] skillpointB;
        /// <summary>スキルポイントのプラス</summary>
        public int[] skillpointC;
        /// <summary>スキルポイントのプラス</summary>
        public int[] skillpointD;

        /// <summary>アイテムポイントのプラス</summary>
        public int[] itempointA;
        /// <summary>アイテムポイントのプラス</summary>
        public int[] itempointB;
        /// <summary>アイテムポイントのプラス</summary>
        public int[] itempointC;
        /// <summary>アイテムポイントのプラス</summary>
        public int[] itempointD;
        /// <summary>アイテムポイントのプラス</summary>
        public int[] itempointE;
        /// <summary>アイテムポイントのプラス</summary>
        public int[] itempointF;

        /// <summary>魔法ポイント(ID)</summary>
        public int[] getMagic;

        /// <summary>傭兵ポイント(ID)</summary>
        public int[] getMercenary;

        /// <summary>再生するボイスの名前</summary>
        public string voiceFileName;

        /// <summary>質問の内容</summary>
        public string[] message;

        /// <summary>解答選択肢</summary>
        public string[] select;

        public TitleQuestionData()
        {

            dataType = 0;

            next1 = 0;
            next2 = 0;
            next3 = 0;

            // Each point table has three slots, the same count as the select and next fields.
            skillpointA = new int[3];
            skillpointB = new int[3];
            skillpointC = new int[3];
            skillpointD = new int[3];

            itempointA = new int[3];
            itempointB = new int[3];
            itempointC = new int[3];
            itempointD = new int[3];
            itempointE = new int[3];
            itempointF = new int[3];

            getMagic = new int[3];
            getMercenary = new int[3];

            message = new string[4];
            select = new string[12];

            // A single three-pass loop sets every slot of the point tables, getMagic and
            // getMercenary to -1, and also clears part of select.
            for (int count = 0; count < 3; count++)
            {
                skillpointA[count] = -1;
                skillpointB[count] = -1;
                skillpointC[count] = -1;
                skillpointD[count] = -1;

                itempointA[count] = -1;
                itempointB[count] = -1;
                itempointC[count] = -1;
                itempointD[count] = -1;
                itempointE[count] = -1;
                itempointF[count] = -1;
                getMagic[count] = -1;
                getMercenary[count] = -1;

                // Each pass writes select[count] and select[3 + count], so the three passes cover
                // indices 0 through 5.
                select[count] = string.Empty;
                select[3 + count] = string.Empty;
            }

            // voiceFileName and all four message lines start as empty strings rather than null.
            voiceFileName = string.Empty;

            message[0] = string.Empty;
            message[1] = string.Empty;
            message[2] = string.Empty;
            message[3] = string.Empty;
        }
    }

    /// <summary>
    /// タイトルクエスチョン報酬データ
    /// </summary>
    [System.Serializable]
    public class TitleQuestionRewardData
    {
        public int[,] skillRewardA;    // {スキルID, クラスID}
        public int[,] skillRewardB;
        public int[,] itemRewardA;     // {アイテムID, アイテム数}
        public int[,] itemRewardB;
        public int[,] itemRewardC;

        /// <summary>
        /// No loop follows, so every cell of the five tables starts at 0, the default for int
        /// arrays.
        /// </summary>
        public TitleQuestionRewardData()
        {
            skillRewardA = new int[4, 4];    // {スキルID, クラスID}
            skillRewardB = new int[4, 4];
            itemRewardA = new int[4, 4];     // {アイテムID, アイテム数}
            itemRewardB = new int[4, 4];
            itemRewardC = new int[4, 4];
        }
    }
}
