// デバッグビューア (MelroroDebugDisp) の各部が使う定数と列挙。
public partial class MelroroDebugDisp
{
	const int PAD_NO = 0;

	// 効果音 (StSound の番号): カーソル、ページに入る、項目を実行、戻る
	static int SE_CHOICE = StSound.SE_CURSOL_S;
	static int SE_DECIDE = StSound.SE_CHECK_OK_M;
	static int SE_DIRECT = StSound.SE_CHECK_OK_L;
	static int SE_CANCEL = StSound.SE_CANCEL_A;

	// PadInputCTRL のボタン番号 (方向は Get_ButtonRepeat2 のスティック / キーの割り当てを通す)
	static class _PadInputCTRL
	{
		public const int BTN_UP = PadInputCTRL.BUTTON_ANALOG_UP;
		public const int BTN_DOWN = PadInputCTRL.BUTTON_ANALOG_DOWN;
		public const int BTN_LEFT = PadInputCTRL.BUTTON_ANALOG_LEFT;
		public const int BTN_RIGHT = PadInputCTRL.BUTTON_ANALOG_RIGHT;
		public const int BTN_FACE_RIGHT = PadInputCTRL.BUTTON_RKEY_R;	// ○
	}

	/// <summary>
	/// Each member has the same number as its PadInputCTRL button, so casting between this enum and
	/// an int keeps the button; analog and key directions are separate entries.
	/// </summary>
	enum ENUM_BUTTON_TYPE
	{
		BUTTON_ANALOG_UP = PadInputCTRL.BUTTON_ANALOG_UP,
		BUTTON_ANALOG_DOWN = PadInputCTRL.BUTTON_ANALOG_DOWN,
		BUTTON_ANALOG_LEFT = PadInputCTRL.BUTTON_ANALOG_LEFT,
		BUTTON_ANALOG_RIGHT = PadInputCTRL.BUTTON_ANALOG_RIGHT,
		BUTTON_KEY_UP = PadInputCTRL.BUTTON_KEY_UP,
		BUTTON_KEY_DOWN = PadInputCTRL.BUTTON_KEY_DOWN,
		BUTTON_KEY_LEFT = PadInputCTRL.BUTTON_KEY_LEFT,
		BUTTON_KEY_RIGHT = PadInputCTRL.BUTTON_KEY_RIGHT,
	}

	/// <summary>
	/// The only member is a count: 9 covers contents 0 to 8, so a loop over them runs while the
	/// index is below 9.
	/// </summary>
	enum ENUM_CONTENTS { ENUM_CONTENTS_MAX = 9 }	// 追加コンテンツ: StWork.ADDCONTENTS_NUM_0..8
	/// <summary>
	/// STANDA is 0 and STANDB is 1.
	/// </summary>
	enum ENUM_PAINT_TYPE { STANDA, STANDB }			// StandData.StandPaintFlag[]
	enum ENUM_URUSHI_VERSION { NORMAL }			// urushiFlag 0 (1: うるし原の絵)
}
