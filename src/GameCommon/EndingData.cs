/*
 * Describes one ending: its character and class, a picture and two background numbers, the flag,
 * kill-count and withdrawal conditions, and narration in Japanese, English, Chinese and Korean.
 * The constructor allocates every array and sets the numeric counters to zero.
 */
namespace GameCommon
{
	/// <summary>
	/// エンディングデータ
	/// </summary>
	[System.Serializable]
	public class EndingData
	{
		/// <summary>エンディングNo</summary>
		public int 		endingNumber;

		/// <summary>絵ファイル</summary>
		public string 	paintName;

		/// <summary>キャラクターID</summary>
		public int 		charactorID;

		/// <summary>クラスのID</summary>
		public int		classID;

		/// <summary>背景の番号</summary>
		public int[] 	bgNumber;
 
		// 語り相手のID
		public int		talkID;

		/// <summary>エンディング条件フラグ1</summary>
		public int 		flag1;

		/// <summary>エンディング条件フラグ2</summary>
		public int 		flag2;

		/// <summary>エンディング条件とする討伐数</summary>
		public int 		killCount;

		/// <summary>エンディング条件とする撤退数</summary>
		public int 		withdraw;

		// 語り内容
		public int[]		textCount;
		public string[,]	endingText_Jp;
		public string[,]	endingText_En;
		public string[,]	endingText_Ch;
		public string[,]	endingText_Ko;

		public EndingData()
		{
			// 初期化
			endingNumber	= 0;
			charactorID 	= 0;
			classID 		= 0;
			
			// bgNumber always has exactly two entries, both starting at 0.
			bgNumber		= new int[2];
			for(int count=0; count < 2; count++)
			{
				bgNumber[count] = 0;
			}
			
			flag1 		= 0;
			flag2 		= 0;

			killCount	= 0;
			withdraw	= 0;

			textCount	= new int[4];

			for(int count=0; count < 4; count++)
			{
				textCount[count]	= 0;
			}


			// Each language table is 2 rows by 8 columns, and all four share that shape, so one
			// [row, column] index addresses every language alike.
			endingText_Jp = new string[2, 8];
			endingText_En = new string[2, 8];
			endingText_Ch = new string[2, 8];
			endingText_Ko = new string[2, 8];

			for(int count_1 = 0; count_1 < 2; count_1++)
			{
				for(int count_2 = 0; count_2 < 5; count_2++)
				{
					endingText_Jp[count_1, count_2] = string.Empty;
					endingText_En[count_1, count_2] = string.Empty;
					endingText_Ch[count_1, count_2] = string.Empty;
					endingText_Ko[count_1, count_2] = string.Empty;
				}
			}
		}
	}
}
