/*
 * Records up to 512 units for a result in three parallel arrays of character IDs, enemy class IDs
 * and enemy character IDs.
 */
namespace GameCommon
{
	// リザルトデータ
	// 自軍と敵軍
	[System.Serializable]
	public class ResultData
	{
		// キャラクターID
        public int[] charactorID;

		// CPU側の場合はクラスIDが入る
		// プレイヤーは-1
        public int[] enemyClassID;

		// プレイヤーの場合はキャラクターIDが入る
		// CPUは-1
        public int[] enemyCharaID;

		public ResultData()
		{
            charactorID = new int[512];
            enemyClassID = new int[512];
            enemyCharaID = new int[512];

			// 初期化は-1
            for (int count = 0; count < 512; count++)
			{
                charactorID[count] = -1;
			}

            for (int count = 0; count < 512; count++)
			{
                enemyClassID[count] = -1;
			}

            for (int count = 0; count < 512; count++)
			{
                enemyCharaID[count] = -1;
			}
		}
	}
}
