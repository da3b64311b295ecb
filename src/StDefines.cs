using GameCommon;

// ウィンドウのコード (WindowManager*.cs) が読む定数。値は使う所から。
internal static class StDefines
{
	// StData.APP_LOCATION: 0 日本、1 北米、2/3 中国語 (香港) / 台湾 (タイトルメニュー _CH / _KR)
	public const int APP_DISPLAY_AREA_JAPAN = 0;
	public const int APP_DISPLAY_AREA_NA = 1;
	public const int APP_DISPLAY_AREA_CHINESE_HONGKONG = 2;
	public const int APP_DISPLAY_AREA_CHINESE_TW = 3;

	// StWork.selectLanguage
	public const int LANGUAGE_JAPANESE = LanguageInspect.LANGUAGE_JAPAN;
	public const int LANGUAGE_ENGLISH = LanguageInspect.LANGUAGE_ENGLISH;
	public const int LANGUAGE_CHINESETRADITIONAL = LanguageInspect.LANGUAGE_CHINESETRADITIONAL;
	public const int LANGUAGE_KOREAN = LanguageInspect.LANGUAGE_KOREAN;

	// config_ClassicMode: 0 クラシック、1 新、2 クラシック UI + 新マップ、3 新 UI + クラシックマップ
	public const int CLASSIC_SELECT_USE_CLASSIC = 0;
	public const int CLASSIC_SELECT_USE_CLASSIC_WIDTH = 2;

	// CursolMove が渡すカーソルキー (1 上、2 下、3 左、4 右)。
	// ウィンドウのコードは HOLD (2) / DEC (1) を「はい / いいえ」ウィンドウの 2 項目の数としても渡す
	public const int INPUT_KEY_COMMON_CURSOLDEC = 1;
	public const int INPUT_KEY_COMMON_CURSOLHOLD = 2;
	public const int INPUT_KEY_CHANGE_LEFT = 3;
	public const int INPUT_KEY_CHANGE_RIGHT = 4;

	// systemMessage のカーソルオフセット: 0-1 二択、2-4 三択、5-6 長い二択
	public const int SYSTEM_MESSAGE_NORETURN = 2;
	public const int SYSTEM_MESSAGE_REINPUT = 5;

	// StData.infomationMessageData の行
	public const int INFOMATION_MESSAGE_143 = 143;
	public const int INFOMATION_MESSAGE_145 = 145;
	public const int INFOMATION_MESSAGE_147 = 147;
	public const int INFOMATION_MESSAGE_148 = 148;
	public const int INFOMATION_MESSAGE_149 = 149;
	public const int INFOMATION_MESSAGE_175 = 175;

	// 戦闘情報ウィンドウ: 側 (BACK: すべてのスプライト)、メーター
	public const int SIDE_TYPE_BACK = -1;
	public const int SIDE_TYPE_LEFT = 0;
	public const int SIDE_TYPE_RIGHT = 1;
	public const int BATTLE_INFOMATION_METER_ANIMATION_PLAYER_L = 0;
	public const int BATTLE_INFOMATION_METER_ANIMATION_PLAYER_R = 1;
	public const int BATTLE_INFOMATION_METER_ANIMATION_ENEMY = 2;

	/// <summary>
	/// Aliases of the GameData player and unit codes, so unit data compared against them uses the
	/// GameData numbering.
	/// </summary>
	public const int UNIT_PLAYER_TYPE_PLAYER = GameData._PLAYER_USER;
	public const int UNIT_PLAYER_TYPE_PLAYER_B = GameData._PLAYER_FRIENDNPC;
	public const int UNIT_PLAYER_TYPE_ENEMY = GameData._PLAYER_ENEMY;
	public const int UNIT_PLAYER_TYPE_ENEMY_B = GameData._PLAYER_ENEMYNPC;
	public const int UNIT_CATEGORY_PARENT = GameData._TYPE_COMMANDER;
	public const int MOVE_TYPE_MOVER = GameData._MOVE_SKY;		// 飛行は地形効果なし
	public const int SCENE_ORDER_FIRST_ATTACK = 0;				// BattleSceneInfo.attackOrder: プレイヤー側が攻撃
}

internal static class InputCTRL
{
	public const int CURSOL_UNUSED = -1;		// InitCursolSelect の unitindex: なし
}

internal static class GameStoryCreate
{
	// 章として出す storyNumber の範囲 (WindowManagerInterMission が 1..30 を見るのと同じ)
	public const int STORY_NUMBER_PROLOGUE = 1;
	public const int STORY_NUMBER_EPILOGUE_9 = 30;
}
