/*
 * Collects game-wide settings as compile-time constants: frame timing, screen size and scale, key
 * repeat, pad direction bits and button indices, button states and fade stages. It also holds one
 * screen-offset vector that is built from them when the class loads.
 */
using UnityEngine;

namespace Common {
public static class Define {
	public const int	FRAME_RATE = 60;
	/// <summary>
	/// The 1.0f literal forces float division, since 1/FRAME_RATE in ints would give 0. The result
	/// is about 0.01667.
	/// </summary>
	public const float	FRAME_TIME = 1.0f/FRAME_RATE;

	public const int	SCREENWIDTH = 1920;
	public const int	SCREENHEIGHT = 1080;
	public const float	PIXELTODOT = 1.0f/36.0f;
	/// <summary>
	/// Reciprocal of 1/36, so about 36.
	/// </summary>
	public const float	PIXELTOUNIT = 1.0f/PIXELTODOT;

	public const bool	FULLSCREEN = false;
	public const bool	FIXED_RESOLUTION = true;
	
	public const float	KEYREPEATTIME = 2.0f;
	public const float	KEYREPEATINTERVAL = 0.5f;

	public const float	ANALOGSTICK_SENSITIVITY = 0.8f;

	/// <summary>
	/// Direction bits combine, e.g. UP|RIGHT = 0x09.
	/// </summary>
	public const int	DPAD_UP = 0x01;
	public const int	DPAD_DOWN = 0x02;
	public const int	DPAD_LEFT = 0x04;
	public const int	DPAD_RIGHT = 0x08;

	/// <summary>
	/// Indices 0..15, not bits. The layouts below reuse these slots, so BUTTON_1, BUTTON_SHIKAKU
	/// and BUTTON_Y all mean index 0.
	/// </summary>
	public const int	BUTTON_1 = 0x00;
	public const int	BUTTON_2 = 0x01;
	public const int	BUTTON_3 = 0x02;
	public const int	BUTTON_4 = 0x03;
	public const int	BUTTON_5 = 0x04;
	public const int	BUTTON_6 = 0x05;
	public const int	BUTTON_7 = 0x06;
	public const int	BUTTON_8 = 0x07;
	public const int	BUTTON_9 = 0x08;
	public const int	BUTTON_10 = 0x09;
	public const int	BUTTON_11 = 0x0a;
	public const int	BUTTON_12 = 0x0b;
	public const int	BUTTON_13 = 0x0c;
	public const int	BUTTON_14 = 0x0d;
	public const int	BUTTON_15 = 0x0e;
	public const int	BUTTON_16 = 0x0f;
	
	public const int	BUTTON_SHIKAKU = 0x00;
	public const int	BUTTON_BATSU = 0x01;
	public const int	BUTTON_MARU = 0x02;
	public const int	BUTTON_SANKAKU = 0x03;
	public const int	BUTTON_L1 = 0x04;					// L1
	public const int	BUTTON_R1 = 0x05;					// R1
	public const int	BUTTON_L2 = 0x06;					// L2
	public const int	BUTTON_R2 = 0x07;					// R2
	public const int	BUTTON_START = 0x08;					// START
	public const int	BUTTON_SELECT = 0x09;				// SELECT
	public const int	BUTTON_L3 = 0x0a;					// L3
	public const int	BUTTON_R3 = 0x0b;					// R3
	
	public const int	BUTTON_Y = 0x00;					// Y
	public const int	BUTTON_B = 0x01;					// B
	public const int	BUTTON_A = 0x02;					// A
	public const int	BUTTON_X = 0x03;					// X
	public const int	BUTTON_L = 0x04;					// L
	public const int	BUTTON_R = 0x05;					// R
	public const int	BUTTON_ZL = 0x06;					// ZL
	public const int	BUTTON_ZR = 0x07;					// ZR
	public const int	BUTTON_LS = 0x0a;					// LS
	public const int	BUTTON_RS = 0x0b;					// RS
	
	/// <summary>
	/// These are codes, not bits: REP is 0 and UP (3) includes DOWN's bit, so compare them with ==.
	/// </summary>
	public const int	BUTTONSTATUS_UP = 0x03;
	public const int	BUTTONSTATUS_DOWN = 0x01;
	public const int	BUTTONSTATUS_REP = 0x00;
	
	public const int	FADE_NONE = -1;
	public const int	FADE_IN = 0;
	public const int	FADE_IDLE = 1;						// IDLE
	public const int	FADE_OUT = 2;
	
	/// <summary>
	/// A Vector2 can't be const, so this is set once at load: (1920/72, 1080/72) ≈ (26.67, 15),
	/// which is half the screen size divided by PIXELTOUNIT.
	/// </summary>
	public static Vector2 SCREENOFFSETVEC = new Vector2 (Define.SCREENWIDTH / (Define.PIXELTOUNIT * 2), Define.SCREENHEIGHT / (Define.PIXELTOUNIT * 2));
}
}
