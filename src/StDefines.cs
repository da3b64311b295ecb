using GameCommon;

// Constants the window code (Assets/Scripts/WindowManager.cs) reads; values from their use sites.
internal static class StDefines
{
	// StData.APP_LOCATION: 0 Japan, 1 North America, 2/3 Chinese (HK) / TW (title menus _CH / _KR)
	public const int APP_DISPLAY_AREA_JAPAN = 0;
	public const int APP_DISPLAY_AREA_NA = 1;
	public const int APP_DISPLAY_AREA_CHINESE_HONGKONG = 2;
	public const int APP_DISPLAY_AREA_CHINESE_TW = 3;

	// StWork.selectLanguage
	public const int LANGUAGE_JAPANESE = LanguageInspect.LANGUAGE_JAPAN;
	public const int LANGUAGE_ENGLISH = LanguageInspect.LANGUAGE_ENGLISH;
	public const int LANGUAGE_CHINESETRADITIONAL = LanguageInspect.LANGUAGE_CHINESETRADITIONAL;
	public const int LANGUAGE_KOREAN = LanguageInspect.LANGUAGE_KOREAN;

	// config_ClassicMode: 0 classic, 1 new, 2 classic UI + new map, 3 new UI + classic map
	public const int CLASSIC_SELECT_USE_CLASSIC = 0;
	public const int CLASSIC_SELECT_USE_CLASSIC_WIDTH = 2;

	// cursor keys as CursolMove passes them on (1 up, 2 down, 3 left, 4 right);
	// the window code also passes HOLD (2) / DEC (1) as two-item counts of yes/no windows
	public const int INPUT_KEY_COMMON_CURSOLDEC = 1;
	public const int INPUT_KEY_COMMON_CURSOLHOLD = 2;
	public const int INPUT_KEY_CHANGE_LEFT = 3;
	public const int INPUT_KEY_CHANGE_RIGHT = 4;

	// systemMessage cursor offsets: 0-1 two-choice, 2-4 three-choice, 5-6 long two-choice
	public const int SYSTEM_MESSAGE_NORETURN = 2;
	public const int SYSTEM_MESSAGE_REINPUT = 5;

	// StData.infomationMessageData rows
	public const int INFOMATION_MESSAGE_143 = 143;
	public const int INFOMATION_MESSAGE_145 = 145;
	public const int INFOMATION_MESSAGE_147 = 147;
	public const int INFOMATION_MESSAGE_148 = 148;
	public const int INFOMATION_MESSAGE_149 = 149;
	public const int INFOMATION_MESSAGE_175 = 175;

	// battle information window: sides (BACK: every sprite), meters
	public const int SIDE_TYPE_BACK = -1;
	public const int SIDE_TYPE_LEFT = 0;
	public const int SIDE_TYPE_RIGHT = 1;
	public const int BATTLE_INFOMATION_METER_ANIMATION_PLAYER_L = 0;
	public const int BATTLE_INFOMATION_METER_ANIMATION_PLAYER_R = 1;
	public const int BATTLE_INFOMATION_METER_ANIMATION_ENEMY = 2;

	public const int UNIT_PLAYER_TYPE_PLAYER = GameData._PLAYER_USER;
	public const int UNIT_PLAYER_TYPE_PLAYER_B = GameData._PLAYER_FRIENDNPC;
	public const int UNIT_PLAYER_TYPE_ENEMY = GameData._PLAYER_ENEMY;
	public const int UNIT_PLAYER_TYPE_ENEMY_B = GameData._PLAYER_ENEMYNPC;
	public const int UNIT_CATEGORY_PARENT = GameData._TYPE_COMMANDER;
	public const int MOVE_TYPE_MOVER = GameData._MOVE_SKY;		// flyers get no terrain bonus
	public const int SCENE_ORDER_FIRST_ATTACK = 0;				// BattleSceneInfo.attackOrder: player side attacks
}

internal static class InputCTRL
{
	public const int CURSOL_UNUSED = -1;		// InitCursolSelect unitindex: none
}

internal static class GameStoryCreate
{
	// storyNumber range shown as chapters (as WindowManagerInterMission checks 1..30)
	public const int STORY_NUMBER_PROLOGUE = 1;
	public const int STORY_NUMBER_EPILOGUE_9 = 30;
}
