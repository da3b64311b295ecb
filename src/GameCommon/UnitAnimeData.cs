/*
 * Describes how one attack is staged for a unit, tagged with character, class, sex, weapon type
 * and attack type: effect timings, sound effect numbers, animation, effect and magic-effect file
 * names, a child object name, and per-hit frame tables. The constructor clears every field to zero
 * or an empty string.
 */
namespace GameCommon
{
	/// <summary>
	/// 攻撃演出データクラス
	/// </summary>
	[System.Serializable]
	public class UnitAnimeData
	{
		// ユニットID
		public int		charactorID;

		// クラスID
		public int		classID;

		// 性別種別
		public int 		sex;

		// 装備武器種別
		public int		weaponType;

		// 攻撃種類
		public int		attackType;

		// 発動タイミング
		public float 	effectATiming;

		// 発動タイミング
		public float 	effectBTiming;

		// SE
		public int 		SE_A;
		public int 		SE_B;
		public int 		SE_C;
		public int 		SE_gaya;		// かけ声

		// アニメーションファイル名
		public string	animeFileName;

		// エフェクト名
		public string 	effectAFileName;

		// エフェクト名
		public string 	effectBFileName;

		/// <summary>魔法共通演出エフェクト名</summary>
		public string magicEffectFileNameA;

		/// <summary>個別魔法用演出ファイル名</summary>
		public string magicEffectFileNameB;

		// 子オブジェクト名
		public string 	centerObjectName;

		// Xの数分のエフェクト名
		public string[]	hitEffectFileName;

		// アタックフラグ
		public int[]	AttackFlag;

		// 攻撃タイミング
		public int[]	AttackFrame;

		// 残響
		public int[]	ReverbFrame;

		// 当たる演出タイミング
		public int[]	HitFrame;

		// 当てるSE
		public int[]	HitSE;

		public UnitAnimeData()
		{
			// 初期化
			charactorID		= 0;
			classID			= 0;
			sex				= 0;
			weaponType		= 0;
			attackType		= 0;
			// The two effect timings are floats, while the frame tables below are ints.
			effectATiming 	= 0.0f;
			effectBTiming 	= 0.0f;
			SE_A 			= 0;
			SE_B 			= 0;
			SE_C 			= 0;
			SE_gaya 		= 0;
			animeFileName	= string.Empty;
			effectAFileName = string.Empty;
			effectBFileName = string.Empty;

			magicEffectFileNameA = string.Empty;
			magicEffectFileNameB = string.Empty;

			centerObjectName= string.Empty;
			
			// MAXNUM sets one length for all six hit arrays, so one index reaches matching entries
			// in each, and changing it resizes all six at once.
			int MAXNUM		= 3;

			hitEffectFileName = new string[MAXNUM];
			AttackFlag		= new int[MAXNUM];
			AttackFrame		= new int[MAXNUM];
			ReverbFrame		= new int[MAXNUM];
			HitFrame		= new int[MAXNUM];
			HitSE			= new int[MAXNUM];

			for(int count = 0; count < MAXNUM; count++)
			{
				hitEffectFileName[count] = string.Empty;
				AttackFlag[count] 	= 0;
				AttackFrame[count]	= 0;
				ReverbFrame[count]	= 0;
				HitFrame[count] 	= 0;
				HitSE[count] 		= 0;
			}
		}
	}
}
