namespace GameCommon {
	public static class GameDefine {
		// 戦闘ユニットの攻撃の種類 (UnitAnimeData は 3 つ持つ: 0、1 と指揮官の攻撃 2)。
		// BattleSceneMain.BattleAttackInfoOne の配列の長さは BATTLE_ATTACK_MAX (4)
		public enum BATTLE_ATTACK_TYPE {
			/// <summary>
			/// The explicit 3 fixes MAX at 4; renumbering this changes that array length.
			/// </summary>
			BATTLE_ATTACK_3 = 3,
			BATTLE_ATTACK_MAX,
		};
		// BattleSceneMain MainCtrl.ElementType (デバッグビューアの初期値: 側 0 = 0、側 1 = 1)
		public enum BATTLE_RADICAL_TYPE {
			BATTLE_RADICAL_TYPE_FORCE = 0,
			BATTLE_RADICAL_TYPE_WATER = 1,
		};
	}
}
