namespace GameCommon {
	public static class GameDefine {
		// attack kinds of a battle unit (UnitAnimeData holds 3: 0, 1 and the leader attack 2); arrays of
		// BattleSceneMain.BattleAttackInfoOne are BATTLE_ATTACK_MAX (4) long
		public enum BATTLE_ATTACK_TYPE {
			BATTLE_ATTACK_3 = 3,
			BATTLE_ATTACK_MAX,
		};
		// BattleSceneMain MainCtrl.ElementType (the debug viewer's defaults: side 0 = 0, side 1 = 1)
		public enum BATTLE_RADICAL_TYPE {
			BATTLE_RADICAL_TYPE_FORCE = 0,
			BATTLE_RADICAL_TYPE_WATER = 1,
		};
	}
}
