/*
 * Holds one class-tree entry: the class level, class points and up to two prerequisite classes
 * needed to learn a class, plus four-slot lists of learnable mercenary, skill and magic IDs.
 */
namespace GameCommon
{
	/// <summary>
	/// クラスツリーデータ
	/// </summary>
	[System.Serializable]
	public class ClassTreeData
	{
		// キャラクターID
		public int 		charactorID;
		
		// クラスID
		public int 		classID;

		// 習得に必要なクラスレベル
		public int		classLevel;

		// 習得に必要なクラスポイント
		public int 		classPoint;

		// 習得に必要なクラス
		public int 		needClass1;
		public int 		needClass2;

		// 習得可能な傭兵リスト
		public int[] 	mercenaryList;

		// 習得可能な技リスト
		public int[]	skillList;

		// 習得可能な呪文リスト
		public int[]	magicList;

		public ClassTreeData()
		{
			// 初期化 
			charactorID 	= 0;
			classID 		= 0;
			classLevel		= 0;
			classPoint 		= 0;
			needClass1		= 0;
			needClass2		= 0;
			
			// All three lists are four slots long, and the loops below start every slot at -1
			// rather than 0.
			mercenaryList	= new int[4];
			skillList		= new int[4];
			magicList		= new int[4];

			for(int count=0; count < 4; count++)
			{
				mercenaryList[count]	= -1;
			}
			
			for(int count=0; count < 4; count++)
			{
				skillList[count] 	= -1;
			}

			for(int count=0; count < 4; count++)
			{
				magicList[count]	= -1;
			}
		}
	}
}
