/*
 * Holds level-up tables: the EXP needed at each of 99 levels, and ten stat tables indexed [class,
 * level] over 32 classes and 99 levels each.
 */
namespace GameCommon
{
	/// <summary>
	/// レベルアップ関係データ
	/// </summary>
	[System.Serializable]
	public class LevelUpData
	{
		// 必要なEXP
		public int[]	 need_exp;

		// クラスレベル毎のパラメータ
		public int[,]	p_Attack;
		public int[,]	p_Defense;
		public int[,]	m_Attack;
		public int[,]	m_Defense;
		public int[,]	HP_MAX;
		public int[,]	MP_MAX;
		public int[,]	SP_MAX;

		public int[,]	dexterity;
		public int[,]	agility;
		public int[,]	luck;

		public LevelUpData()
		{
            // 32クラス * 99レベル
            need_exp = new int[99];
			p_Attack 	= new int[32, 99];
			p_Defense	= new int[32, 99];

			m_Attack 	= new int[32, 99];
			m_Defense	= new int[32, 99];

			HP_MAX 	= new int[32, 99];
			MP_MAX	= new int[32, 99];
			SP_MAX	= new int[32, 99];

			dexterity	= new int[32, 99];
			agility		= new int[32, 99];
			luck		= new int[32, 99];

			for(int count_01 = 0; count_01 < 32; count_01++)
			{
				for(int count_02 = 0; count_02 < 99; count_02++)
				{
					// need_exp has one dimension shared by every class, so it is written only on
					// the first outer pass (class 0), which sets each of its 99 entries exactly
					// once.
					if(count_01 == 0)
					{
						need_exp[count_02]	= 0;
					}
					
					p_Attack[count_01, count_02]	= 0;
					p_Defense[count_01, count_02]	= 0;

					m_Attack[count_01, count_02]	= 0;
					m_Defense[count_01, count_02]	= 0;

					HP_MAX[count_01, count_02]	= 0;
					MP_MAX[count_01, count_02]	= 0;
					SP_MAX[count_01, count_02]	= 0;

					dexterity[count_01, count_02]	= 0;
					agility[count_01, count_02]	= 0;
					luck[count_01, count_02]	= 0;
				}
			}
		}
	}
}
