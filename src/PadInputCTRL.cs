using UnityEngine;
#if UNITY_PS4
using NpToolkit;
using NpToolkit.Leaderboards;
using NpToolkit.Trophies;
using NpToolkit.Auth;
using NpToolkit.Activity;
using NpToolkit.ActivityData;
using SamptexLib;
#endif

#if UNITY_SWITCH
using SamptexLib;
#endif

public class PadInputCTRL
{
	//----
	public const float ANALOGSTICK_SENSITIVITY = 0.1f;

	// COUNT
	public const int BUTTON_COUNT = 16;
	public const int STICK_VEC_COUNT = 4;
	public const int STICK_COUNT = 4;
	// ALL
	public const int BUTTON_ALL_COUNT = (BUTTON_COUNT + STICK_VEC_COUNT * STICK_COUNT);
	//
	public const int BUTTONSTATUS_UP = 3;
	public const int BUTTONSTATUS_DOWN = 1;
	public const int BUTTONSTATUS_REP = 0;	// repeat
	// DPAD
	public const int DPAD_UP = (1 << 0);
	public const int DPAD_DOWN = (1 << 1);
	public const int DPAD_LEFT = (1 << 2);
	public const int DPAD_RIGHT = (1 << 3);
	// Button
	public const int BUTTON_1 = (0);
	public const int BUTTON_2 = (1);
	public const int BUTTON_3 = (2);
	public const int BUTTON_4 = (3);
	public const int BUTTON_5 = (4);
	public const int BUTTON_6 = (5);
	public const int BUTTON_7 = (6);
	public const int BUTTON_8 = (7);
	public const int BUTTON_9 = (8);
	public const int BUTTON_10 = (9);
	public const int BUTTON_11 = (10);
	public const int BUTTON_12 = (11);
	public const int BUTTON_13 = (12);
	public const int BUTTON_14 = (13);
	public const int BUTTON_15 = (14);
	public const int BUTTON_16 = (15);

	public const int BUTTON_ANALOG_UP = (BUTTON_COUNT + 0);	// 16
	public const int BUTTON_ANALOG_DOWN = (BUTTON_COUNT + 1);
	public const int BUTTON_ANALOG_LEFT = (BUTTON_COUNT + 2);
	public const int BUTTON_ANALOG_RIGHT = (BUTTON_COUNT + 3);
	public const int BUTTON_LSTICK_UP = (BUTTON_COUNT + STICK_COUNT);	// 20 
	public const int BUTTON_LSTICK_DOWN = (BUTTON_COUNT + STICK_COUNT + 1);
	public const int BUTTON_LSTICK_LEFT = (BUTTON_COUNT + STICK_COUNT + 2);
	public const int BUTTON_LSTICK_RIGHT = (BUTTON_COUNT + STICK_COUNT + 3);
	public const int BUTTON_RSTICK_UP = (BUTTON_COUNT + STICK_COUNT * 2);		// 24
	public const int BUTTON_RSTICK_DOWN = (BUTTON_COUNT + STICK_COUNT * 2 + 1);
	public const int BUTTON_RSTICK_LEFT = (BUTTON_COUNT + STICK_COUNT * 2 + 2);
	public const int BUTTON_RSTICK_RIGHT = (BUTTON_COUNT + STICK_COUNT * 2 + 3);
	public const int BUTTON_KEY_UP = (BUTTON_COUNT + STICK_COUNT * 3);			// 28
	public const int BUTTON_KEY_DOWN = (BUTTON_COUNT + STICK_COUNT * 3 + 1);
	public const int BUTTON_KEY_LEFT = (BUTTON_COUNT + STICK_COUNT * 3 + 2);
	public const int BUTTON_KEY_RIGHT = (BUTTON_COUNT + STICK_COUNT * 3 + 3);
	//
	public const int BUTTON_EX_BUTTON_0 = (100);
	public const int BUTTON_EX_BUTTON_1 = (101);
	//
	public const int BUTTON_RKEY_L = (0);
	public const int BUTTON_RKEY_D = (1);
	public const int BUTTON_RKEY_R = (2);
	public const int BUTTON_RKEY_U = (3);
	//
	public const int BUTTON_L1 = (4);
	public const int BUTTON_R1 = (5);
	public const int BUTTON_L2 = (6);
	public const int BUTTON_R2 = (7);
	public const int BUTTON_START = (8);
	public const int BUTTON_OPTION = (9);
	public const int BUTTON_L3 = (10);
	public const int BUTTON_R3 = (11);
	// パッドの名前でのボタン番号 (マップデバッグ)。方向は右スティック (「右スティック上下でこう目を変更します」)。
	// メニューを使う間、マップのカーソル (左スティック / キー) は動かない
	public static class EachPadDefine
	{
		public const int A = BUTTON_RKEY_R;	// ○ 決定
		public const int B = BUTTON_RKEY_D;	// × キャンセル
		public const int D = BUTTON_RKEY_D;	// 右側の下のボタン
		public const int L2 = BUTTON_L2;
		public const int R2 = BUTTON_R2;
		public const int START = BUTTON_START;
		public const int DPAD_UP = BUTTON_RSTICK_UP;
		public const int DPAD_DOWN = BUTTON_RSTICK_DOWN;
		public const int DPAD_LEFT = BUTTON_RSTICK_LEFT;
		public const int DPAD_RIGHT = BUTTON_RSTICK_RIGHT;
	}

	public class InputJoystick
	{
		//
		public int dpadRepeatFlag;
		public int dpadRepeatData;

		// AnalogStick data
		public Vector3 inputDirection;		// LeftStick + CursolKey
		public Vector3 inputLStickDirection;	// LeftStick
		// AnalogStick2 data(PS4)
		public Vector3 inputRStickDirection;	// RightStick + CursolKey
		// CursorKey data(PS4)
		public Vector3 inputLKeyDirection;   // CursolKey

		//
		public Vector3 OldinputDirection;		// LeftStick + CursolKey
		public Vector3 OldinputLStickDirection;	// LeftStick
		// AnalogStick2 OLDdata(PS4)
		public Vector3 OldinputRStickDirection;	// RightStick + CursolKey
		// CursorKey OLDdata(PS4)
		public Vector3 OldinputLKeyDirection;

		// トリガーの情報（PS4のみ）
		public Vector3 inputTriggerDirection;
		public float inputTrigger;

		// key depend data
		public int[] inputButtonStatus;	// UP/DOWN/REP

		// 1フレーム前からのボタンの状態 inputDataを8ボタン分のビットデータを１押し、離し、押しっぱなしの3段階のデータに変換したものの1フレーム前の
		public int[] buttonStatus;
		// 速度: 最初凄く遅く、次が普通、その後は超高速で
		public int[] buttonCount;
		// 最初1度だけ管理[buttonStatus==PAD_DOWN]、その後はbuttonCountが0になり、規定値になるとbuttonRepeat(StatusRepeat)は変化する. 恐らくバッド押しと見た目の位置をずらすのに使ってるんだと思う
		public int[] buttonRepeat;
	//
		public InputJoystick()
		{
			// data set
			dpadRepeatFlag = 0;
			dpadRepeatData = 0;

			inputDirection = new Vector3(0f, 0f, 0f);
			inputLStickDirection = new Vector3(0f, 0f, 0f);
			inputRStickDirection = new Vector3(0f, 0f, 0f);
			inputLKeyDirection = new Vector3(0f, 0f, 0f);
			//
			OldinputDirection = new Vector3(0f, 0f, 0f);
			OldinputLStickDirection = new Vector3(0f, 0f, 0f);
			OldinputRStickDirection = new Vector3(0f, 0f, 0f);
			OldinputLKeyDirection = new Vector3(0f, 0f, 0f);
			//
			inputTriggerDirection = new Vector3(0f, 0f, 0f);
			inputTrigger = 0f;
			// key depend data
			inputButtonStatus = new int[BUTTON_ALL_COUNT];
			buttonStatus = new int[BUTTON_ALL_COUNT];
			buttonCount = new int[BUTTON_ALL_COUNT];
			buttonRepeat = new int[BUTTON_ALL_COUNT];
			//
			for (int i = 0; i < BUTTON_ALL_COUNT; i++)
			{
				inputButtonStatus[i] = 0;
			}
			for (int i = 0; i < BUTTON_ALL_COUNT; i++)
			{
				buttonStatus[i] = 0;
			}
			for (int i = 0; i < BUTTON_ALL_COUNT; i++)
			{
				buttonCount[i] = 0;
			}
			for (int i = 0; i < BUTTON_ALL_COUNT; i++)
			{
				buttonRepeat[i] = 0;
			}
		}
	};
	//
	static public int pcPadType;		// 0=ps4Pad(ワイヤレス) or ds4, 1=ps2Pad(有線), 2=XBOXPad

	//----data
	static public int joystickCount;	// ジョイスティック数
	static public InputJoystick[] inputJoystick;	// ジョイスティック構造体

	// Button/Stick and Dpad
	public class NameClass
	{
		public string Name;
	};

	static public string[] StickName = { "LStick_Horizontal",
 "LStick_Vertical",
 "RStick_Horizontal",
 "RStick_Vertical",
 "LKey_Horizontal",
 "LKey_Vertical",
 "Trigger_L",
 "Trigger_R",
 };
	static public string ButtonName = "Button";

	//------
	static public NameClass[] MyStickName;
	static public NameClass[] MyButtonName;

	static public string PlatformName;
	//
	public const int PC_PS4_PAD = 0;
	public const int PC_PS2_PAD = 1;
	public const int PC_XBOX_PAD = 2;
	//
	static public int[] PS4_KEY_INDEX = {  2,  0,  1,  3,  4,  5,100,101,  7, 15,  8,  9, 15, 15, 15, 15 };
	static public int[] PC_XBOX_KEY_INDEX = {  2,  0,  1,  3,  4,  5,100,101,  7, 15,  8,  9, 15, 15, 15, 15 };
	static public int[] PC_PS4_KEY_INDEX = {  0,  1,  2,  3,  4,  5,  6,  7,  9, 15, 10, 11, 15, 15, 15, 15 };
	static public int[] PC_PS2_KEY_INDEX = {  3,  2,  1,  0,  6,  7,  4,  5,  8, 15, 10, 11, 15, 15, 15, 15 };

	//------
	// [seq] Initialize Joystick Interface
	static public void Init_Joystick(int _UsedStickCount)
	{
		joystickCount = _UsedStickCount;
		joystickCount = 1;

		//---- Allocate in need amount
		inputJoystick = new InputJoystick[joystickCount];
		for (int padNumber = 0; padNumber < joystickCount; padNumber++)
		{
			inputJoystick[padNumber] = new InputJoystick();
		}
		for (int padNumber = 0; padNumber < joystickCount; padNumber++)
		{
			inputJoystick[padNumber].dpadRepeatFlag = 0;
			inputJoystick[padNumber].dpadRepeatData = 0;
			inputJoystick[padNumber].inputDirection = new Vector3(0f, 0f, 0f);
			//
			for (int cnt = 0; cnt < BUTTON_ALL_COUNT; cnt++)
			{
				inputJoystick[padNumber].inputButtonStatus[cnt] = 0;
			}
			for (int cnt = 0; cnt < BUTTON_ALL_COUNT; cnt++)
			{
				inputJoystick[padNumber].buttonStatus[cnt] = 0;
			}
			for (int cnt = 0; cnt < BUTTON_ALL_COUNT; cnt++)
			{
				inputJoystick[padNumber].buttonCount[cnt] = 0;
			}
			for (int cnt = 0; cnt < BUTTON_ALL_COUNT; cnt++)
			{
				inputJoystick[padNumber].buttonRepeat[cnt] = 0;
			}
		}

		MyStickName = new NameClass[joystickCount * 8];
		MyButtonName = new NameClass[joystickCount * 16];

		for (int padNumber = 0; padNumber < joystickCount; padNumber++)
		{
			for (int stick = 0; stick < 8; stick++)
			{
				MyStickName[padNumber * 8 + stick] = new NameClass();
			}
		}

		for (int padNumber = 0; padNumber < joystickCount; padNumber++)
		{
			for (int button = 0; button < 16; button++)
			{
				MyButtonName[padNumber * 16 + button] = new NameClass();
			}
		}

		pcPadType = PC_PS2_PAD;//

		// pc用の処理　PadTypeの判断
		pcPadType = PC_PS4_PAD;

		string[] names = Input.GetJoystickNames();
		if (names.Length > 0)
		{
			Debug.Log("" + names[0]);
			switch(names[0])
			{
			case "Wireless Controller":
				Debug.Log("pcPadType = PC_PS4_PAD;");
				pcPadType = PC_PS4_PAD;
				break;
			case "Controller (Xbox One For Windows)":
			case "Controller (XBOX 360 For Windows)":
				Debug.Log("pcPadType = PC_XBOX_PAD;");
				pcPadType = PC_XBOX_PAD;
				break;
			default:
				Debug.Log("pcPadType = PC_PS2_PAD;");
				pcPadType = PC_PS2_PAD;
				break;
			}
		}
		SetJoystickType(pcPadType);
		// NXのとき
		NX_Init_Joystick (_UsedStickCount);

		Debug.Log("pcPadType" + pcPadType);
	}
	//----
	static public void SetJoystickType(int Type)
	{
		switch(Type)
		{
		case PC_PS4_PAD:
			pcPadType = PC_PS4_PAD;
			PlatformName = "PC_PS4";
			OnScreenLog.Add(" Init_Joystick Mode PS4 Pad", false);
			break;
		case PC_PS2_PAD:
		default :
			pcPadType = PC_PS2_PAD;
			PlatformName = "PC_PS2";
			break;
		case PC_XBOX_PAD:
			pcPadType = PC_XBOX_PAD;
			PlatformName = "PC_XBOX";
			OnScreenLog.Add(" Init_Joystick Mode XBOX Pad", false);
			break;
		}
		string PadName;
		for (int padNumber = 0; padNumber < joystickCount; padNumber++)
		{
			PadName = ((padNumber + 1) + "P");
			for (int stick = 0; stick < 8; stick++)
			{
				MyStickName[padNumber * 8 + stick].Name = PlatformName + "_" + PadName + "_" + StickName[stick];
			}
		}

		for (int padNumber = 0; padNumber < joystickCount; padNumber++)
		{
			PadName = ((padNumber + 1) + "P");
			for (int button = 0; button < 16; button++)
			{
				MyButtonName[padNumber * 16 + button].Name = PlatformName + "_" + PadName + "_" + ButtonName + button;
			}
		}
	}
	static public string GetPlatformName()
	{
		return PlatformName;
	}
	//
	// [seq] Get Key infomation and Analyse data
	static public void Call_JoystickUpdate(int flag)
	{
		int buttonStatus;
		for (int i = 0; i < joystickCount; i++)
		{
			inputJoystick[i].OldinputDirection = inputJoystick[i].inputDirection;
			inputJoystick[i].OldinputLStickDirection = inputJoystick[i].inputLStickDirection;
			inputJoystick[i].OldinputRStickDirection = inputJoystick[i].inputRStickDirection;
			inputJoystick[i].OldinputLKeyDirection = inputJoystick[i].inputLKeyDirection;

			inputJoystick[i].inputLStickDirection = new Vector3(
				Input.GetAxis(MyStickName[i * 8 + 0].Name),
				Input.GetAxis(MyStickName[i * 8 + 1].Name),
				0f);
		// 2017.04.19 ジョイスティック２本目を使うようにした
			inputJoystick[i].inputRStickDirection = new Vector3(
				Input.GetAxis(MyStickName[i * 8 + 2].Name),
				Input.GetAxis(MyStickName[i * 8 + 3].Name),
				0f);
			inputJoystick[i].inputLKeyDirection = new Vector3(
				Input.GetAxis(MyStickName[i * 8 + 4].Name),
				Input.GetAxis(MyStickName[i * 8 + 5].Name),
				0f);

			if(pcPadType == PC_PS4_PAD){
				inputJoystick[i].inputTriggerDirection = new Vector3(
					Input.GetAxis(MyStickName[i * 8 + 6].Name),
					Input.GetAxis(MyStickName[i * 8 + 7].Name),
					0f);
			}

			if(pcPadType == PC_XBOX_PAD)
			{
				inputJoystick[i].inputTrigger = Input.GetAxis(MyStickName[i * 8 + 6].Name);
			}

			inputJoystick[i].inputDirection = inputJoystick[i].inputLStickDirection;

		// analogstick使用可能状態にしない
			if (inputJoystick[i].inputDirection.magnitude < ANALOGSTICK_SENSITIVITY)
			{
				inputJoystick[i].inputDirection *= (0f);
			}
			//
			inputJoystick[i].dpadRepeatData = 0;
			if (inputJoystick[i].inputDirection.y >= ANALOGSTICK_SENSITIVITY)
			{
				inputJoystick[i].dpadRepeatData += DPAD_UP;
			}
			if (inputJoystick[i].inputDirection.y <= -ANALOGSTICK_SENSITIVITY)
			{
				inputJoystick[i].dpadRepeatData += DPAD_DOWN;
			}
			if (inputJoystick[i].inputDirection.x <= -ANALOGSTICK_SENSITIVITY)
			{
				inputJoystick[i].dpadRepeatData += DPAD_LEFT;
			}
			if (inputJoystick[i].inputDirection.x >= ANALOGSTICK_SENSITIVITY)
			{
				inputJoystick[i].dpadRepeatData += DPAD_RIGHT;
			}
			if(inputJoystick[i].dpadRepeatData == 0){
				if (inputJoystick[i].inputLKeyDirection.y >= ANALOGSTICK_SENSITIVITY)
				{
					inputJoystick[i].dpadRepeatData += DPAD_DOWN;
				}
				if (inputJoystick[i].inputLKeyDirection.y <= -ANALOGSTICK_SENSITIVITY)
				{
					inputJoystick[i].dpadRepeatData += DPAD_UP;
				}
				if (inputJoystick[i].inputLKeyDirection.x <= -ANALOGSTICK_SENSITIVITY)
				{
					inputJoystick[i].dpadRepeatData += DPAD_LEFT;
				}
				if (inputJoystick[i].inputLKeyDirection.x >= ANALOGSTICK_SENSITIVITY)
				{
					inputJoystick[i].dpadRepeatData += DPAD_RIGHT;
				}
			}
		//
			for (int cnt = 0; cnt < BUTTON_COUNT; cnt++)
			{
				buttonStatus = inputJoystick[i].inputButtonStatus[cnt];

				inputJoystick[i].inputButtonStatus[cnt] = 0;
				if (Input.GetButton(MyButtonName[i * 16 + cnt].Name))
				{
				// Down or Repeat
					inputJoystick[i].inputButtonStatus[cnt] = BUTTONSTATUS_REP | 2;
				}
				if (Input.GetButtonDown(MyButtonName[i * 16 + cnt].Name))
				{
				// Down
					inputJoystick[i].inputButtonStatus[cnt] = BUTTONSTATUS_DOWN;
				}
				if (Input.GetButtonUp(MyButtonName[i * 16 + cnt].Name))
				{
				// Up
					inputJoystick[i].inputButtonStatus[cnt] = BUTTONSTATUS_UP;
				}

				if (flag == 0)
				{
					if (buttonStatus == BUTTONSTATUS_DOWN && inputJoystick[i].inputButtonStatus[cnt] == (BUTTONSTATUS_REP | 2))
					{
						inputJoystick[i].inputButtonStatus[cnt] = buttonStatus;
					}
					if (buttonStatus == BUTTONSTATUS_UP && inputJoystick[i].inputButtonStatus[cnt] == BUTTONSTATUS_REP)
					{
						inputJoystick[i].inputButtonStatus[cnt] = buttonStatus;
					}
				}
			}

			for (int cnt = BUTTON_COUNT; cnt < BUTTON_ALL_COUNT; cnt++)
			{
				buttonStatus = inputJoystick[i].inputButtonStatus[cnt];

				inputJoystick[i].inputButtonStatus[cnt] = 0;
				int index = cnt - BUTTON_COUNT;
				int stickIndex = (index / 4);
				int dirIndex = (index % 4);
				Vector3 stickNow, stickOld;
				switch (stickIndex)
				{
				case 0:
				default:
					stickOld = inputJoystick[i].OldinputDirection;
					stickNow = inputJoystick[i].inputDirection;
					break;
				case 1:
					stickOld = inputJoystick[i].OldinputLStickDirection;
					stickNow = inputJoystick[i].inputLStickDirection;
					break;
				case 2:
					stickOld = inputJoystick[i].OldinputRStickDirection;
					stickNow = inputJoystick[i].inputRStickDirection;
					break;
				case 3:
					stickOld = inputJoystick[i].OldinputLKeyDirection;
					stickNow = inputJoystick[i].inputLKeyDirection;
					break;
				}

				switch (dirIndex)
				{
				case 0:
					if (stickNow.y > (0.4))
					{
						inputJoystick[i].inputButtonStatus[cnt] = BUTTONSTATUS_REP | 2;
						if (stickOld.y <= (0.4))
						{
							inputJoystick[i].inputButtonStatus[cnt] = BUTTONSTATUS_DOWN;
						}
					}
					else if (stickOld.y >(0.4))
					{
						inputJoystick[i].inputButtonStatus[cnt] = BUTTONSTATUS_UP;
					}
					break;
				case 1:
					if (stickNow.y < (-0.4))
					{
						inputJoystick[i].inputButtonStatus[cnt] = BUTTONSTATUS_REP | 2;
						if (stickOld.y >= (-0.4))
						{
							inputJoystick[i].inputButtonStatus[cnt] = BUTTONSTATUS_DOWN;
						}
					}
					else if (stickOld.y < (-0.4))
					{
						inputJoystick[i].inputButtonStatus[cnt] = BUTTONSTATUS_UP;
					}
					break;
				case 2:
					if (stickNow.x < (-0.4))
					{
						inputJoystick[i].inputButtonStatus[cnt] = BUTTONSTATUS_REP | 2;
						if (stickOld.x >= (-0.4))
						{
							inputJoystick[i].inputButtonStatus[cnt] = BUTTONSTATUS_DOWN;
						}
					}
					else if (stickOld.x < (-0.4))
					{
						inputJoystick[i].inputButtonStatus[cnt] = BUTTONSTATUS_UP;
					}
					break;
				case 3:
					if (stickNow.x > (0.4))
					{
						inputJoystick[i].inputButtonStatus[cnt] = BUTTONSTATUS_REP | 2;
						if (stickOld.x <= (0.4))
						{
							inputJoystick[i].inputButtonStatus[cnt] = BUTTONSTATUS_DOWN;
						}
					}
					else if (stickOld.x > (0.4))
					{
						inputJoystick[i].inputButtonStatus[cnt] = BUTTONSTATUS_UP;
					}
					break;
				}
				if (flag == 0)
				{
					if (buttonStatus == BUTTONSTATUS_DOWN && inputJoystick[i].inputButtonStatus[cnt] == (BUTTONSTATUS_REP | 2))
					{
						inputJoystick[i].inputButtonStatus[cnt] = buttonStatus;
					}
					if (buttonStatus == BUTTONSTATUS_UP && inputJoystick[i].inputButtonStatus[cnt] == BUTTONSTATUS_REP)
					{
						inputJoystick[i].inputButtonStatus[cnt] = buttonStatus;
					}
				}
			}
			for (int cnt = 0; cnt < BUTTON_COUNT; cnt++)
			{
				int inputButtonPadArray = PC_PS2_KEY_INDEX [cnt];
				if (pcPadType == PC_PS4_PAD) {
					inputButtonPadArray = PC_PS4_KEY_INDEX [cnt];
				}
				if (pcPadType == PC_PS2_PAD) {
					inputButtonPadArray = PC_PS2_KEY_INDEX [cnt];
				}
				if (pcPadType == PC_XBOX_PAD) {
					inputButtonPadArray = PC_XBOX_KEY_INDEX [cnt];
				}

				if ((inputButtonPadArray != BUTTON_EX_BUTTON_0) && (inputButtonPadArray != BUTTON_EX_BUTTON_1))
				{
					inputJoystick[i].buttonStatus[cnt] = inputJoystick[i].inputButtonStatus[inputButtonPadArray];
				}
				else
				{
					float ExButtonStatus = 0.0f;
					// トリガーの可否
					if(pcPadType == PC_PS4_PAD)
					{
						if(inputButtonPadArray == BUTTON_EX_BUTTON_0)
						{
							ExButtonStatus = inputJoystick[i].inputTriggerDirection.x;
						}
						if(inputButtonPadArray == BUTTON_EX_BUTTON_1)
						{
							ExButtonStatus = inputJoystick[i].inputTriggerDirection.y;
						}
					}
					if(pcPadType == PC_XBOX_PAD)
					{
						if(inputButtonPadArray == BUTTON_EX_BUTTON_0)
						{
							if(inputJoystick[i].inputTrigger > 0.0f)
							{
								ExButtonStatus = 1.0f;
							}
						}
						if(inputButtonPadArray == BUTTON_EX_BUTTON_1)
						{
							if(inputJoystick[i].inputTrigger < 0.0f)
							{
								ExButtonStatus = 1.0f;
							}
						}
					}

					if (ExButtonStatus == 0.0f)
					{
						switch (inputJoystick[i].buttonStatus[cnt])
						{
						case 0:
							break;
						case 1:
						case 2:
							inputJoystick[i].buttonStatus[cnt] = 3;
							break;
						case 3:
							inputJoystick[i].buttonStatus[cnt] = 0;
							break;
						}
					}
					else
					{
						switch (inputJoystick[i].buttonStatus[cnt])
						{
						case 0:
						case 3:
							inputJoystick[i].buttonStatus[cnt] = 1;
							break;
						case 1:
							inputJoystick[i].buttonStatus[cnt] = 2;
							break;
						case 2:
							break;
						}
					}
				}
			}

		//
			for (int cnt = BUTTON_COUNT; cnt < BUTTON_ALL_COUNT; cnt++)
			{
				inputJoystick[i].buttonStatus[cnt] = inputJoystick[i].inputButtonStatus[cnt];
			}
		//
			for (int cnt = 0; cnt < BUTTON_ALL_COUNT; cnt++)
			{
				inputJoystick[i].buttonRepeat[cnt] = 0;
				if ((inputJoystick[i].buttonStatus[cnt] == BUTTONSTATUS_REP) ||
					(inputJoystick[i].buttonStatus[cnt] == BUTTONSTATUS_UP))
				{
					inputJoystick[i].buttonCount[cnt] = 0;
				}
				else
				{
					if (inputJoystick[i].buttonCount[cnt] < 1024)
						inputJoystick[i].buttonCount[cnt]++;
				}
				//
				if (inputJoystick[i].buttonCount[cnt] < BUTTON_KEY_LEFT)
				{
					// Normal
					if (inputJoystick[i].buttonStatus[cnt] == BUTTONSTATUS_DOWN)
						inputJoystick[i].buttonRepeat[cnt] = BUTTONSTATUS_DOWN;
				}
				else if (inputJoystick[i].buttonCount[cnt] < 60)
				{
					// Repeat 1
					if ((inputJoystick[i].buttonCount[cnt] % 6) == 0)
						inputJoystick[i].buttonRepeat[cnt] = 2;
				}
				else
				{
					// Repeat 2
					if ((inputJoystick[i].buttonCount[cnt] % 2) == 0)
						inputJoystick[i].buttonRepeat[cnt] = 2;
				}
			}
		}

	}
	//
	// Dpad Stick data
	static public int Get_DigitalStick()
	{
		return (Get_DigitalStick(0));
	}
	// Analog Stick Stick data
	static public Vector3 Get_AnalogStick()
	{
		return (Get_AnalogStick(0));
	}
	// Button data
	static public int Get_Button(int buttonNumber)
	{
		return (Get_Button(0, buttonNumber));
	}
	static public int Get_DigitalStick(int padNumber)
	{
		return (inputJoystick[padNumber].dpadRepeatData);
	}
	//
	static public Vector3 Get_AnalogStick(int padNumber)
	{
		return (inputJoystick[padNumber].inputDirection);
	}
	//
	static public Vector3 Get_AnalogLStick(int padNumber)
	{
		return (inputJoystick[padNumber].inputLStickDirection);
	}
	// RightStick データ(PS4)
	static public Vector3 Get_AnalogRStick(int padNumber)
	{
		return (inputJoystick[padNumber].inputRStickDirection);
	}
	// CursolKey データ(PS4)
	static public Vector3 Get_AnalogKeyStick(int padNumber)
	{
		return (inputJoystick[padNumber].inputLKeyDirection);
	}
	//
	static public Vector3 Get_AnalogStickOld(int padNumber)
	{
		return (inputJoystick[padNumber].OldinputDirection);
	}
	//
	static public Vector3 Get_AnalogLStickOld(int padNumber)
	{
		return (inputJoystick[padNumber].OldinputLStickDirection);
	}
	// RightStick データ(PS4)
	static public Vector3 Get_AnalogRStickOld(int padNumber)
	{
		return (inputJoystick[padNumber].OldinputRStickDirection);
	}
	// CursolKey データ(PS4)
	static public Vector3 Get_AnalogKeyStickOld(int padNumber)
	{
		return (inputJoystick[padNumber].OldinputLKeyDirection);
	}
	//----
	//	X or Y
	static public int Get_AnalogStickOldCk(float now,float old)
	{
		if (now > (0.4) && old <= (0.4))
		{
			return(1);
		}
		else if (now < (-0.4) && old >= (-0.4))
		{
			return(-1);
		}
		return(0);
	}
	//
	static public int Get_AnalogStickOldCkX(int padNumber)
	{
		return(Get_AnalogStickOldCk(inputJoystick[padNumber].inputDirection.x, inputJoystick[padNumber].OldinputDirection.x));
	}
	//
	static public int Get_AnalogStickOldCkY(int padNumber)
	{
		return(Get_AnalogStickOldCk(inputJoystick[padNumber].inputDirection.y, inputJoystick[padNumber].OldinputDirection.y));
	}
	//
	static public int Get_AnalogLStickOldCkX(int padNumber)
	{
		return(Get_AnalogStickOldCk(inputJoystick[padNumber].inputLStickDirection.x, inputJoystick[padNumber].OldinputLStickDirection.x));
	}
	//
	static public int Get_AnalogLStickOldCkY(int padNumber)
	{
		return(Get_AnalogStickOldCk(inputJoystick[padNumber].inputLStickDirection.y, inputJoystick[padNumber].OldinputLStickDirection.y));
	}
	// RightStick データ
	static public int Get_AnalogRStickOldCkX(int padNumber)
	{
		return(Get_AnalogStickOldCk(inputJoystick[padNumber].inputRStickDirection.x, inputJoystick[padNumber].OldinputRStickDirection.x));
	}
	// RightStick データ
	static public int Get_AnalogRStickOldCkY(int padNumber)
	{
		return(Get_AnalogStickOldCk(inputJoystick[padNumber].inputRStickDirection.y, inputJoystick[padNumber].OldinputRStickDirection.y));
	}
	// CursolKey データ
	static public int Get_AnalogLKeyOldCkX(int padNumber)
	{
		return(Get_AnalogStickOldCk(inputJoystick[padNumber].inputLKeyDirection.x, inputJoystick[padNumber].OldinputLKeyDirection.x));
	}
	// CursolKey データ
	static public int Get_AnalogLKeyOldCkY(int padNumber)
	{
		return(Get_AnalogStickOldCk(inputJoystick[padNumber].inputLKeyDirection.y, inputJoystick[padNumber].OldinputLKeyDirection.y));
	}
	// トリガーデータだけいただく
	static public Vector3 Get_AnalogTriggerStick(int padNumber)
	{
		if(pcPadType == PC_PS4_PAD)
		{
			return inputJoystick[padNumber].inputTriggerDirection;
		}
		else
		{
			return Vector3.zero;
		}
	}
	static public int Get_Button(int padNumber, int buttonNumber)
	{

		int keybutton = buttonNumber;


	//---- 配置設定
		bool key_rl = false;
		bool key_ud = false;

		if((StWork.systemSaveData.config_KeyType & 1) != 0){
			key_rl = true;
		}
		if((StWork.systemSaveData.config_KeyType & 2) != 0){
			key_ud = true;
		}

		if(key_rl){
			if(keybutton == PadInputCTRL.BUTTON_3){
				keybutton = PadInputCTRL.BUTTON_2;
			}else if(keybutton == PadInputCTRL.BUTTON_2){
				keybutton = PadInputCTRL.BUTTON_3;
			}
		}
		if(key_ud){
			if(keybutton == PadInputCTRL.BUTTON_1){
				keybutton = PadInputCTRL.BUTTON_4;
			}else if(keybutton == PadInputCTRL.BUTTON_4){
				keybutton = PadInputCTRL.BUTTON_1;
			}
		}
		//
		return(inputJoystick[padNumber].buttonStatus[keybutton]);
	}
	static public int Get_ButtonRepeat(int padNumber, int buttonNumber)
	{
		return(inputJoystick[padNumber].buttonRepeat[buttonNumber]);
	}
	static public int Get_ButtonRepeat2(int padNumber, int buttonNumber)
	{
		// アナログスティックの上下左右はBUTTON_KEY_DOWN/BUTTON_KEY_DOWN/BUTTON_KEY_LEFT/BUTTON_KEY_RIGH側と実質の入力方向が逆であるので補正関数
		int RepeatNum = inputJoystick[padNumber].buttonRepeat[buttonNumber];
		if (RepeatNum == 0)
		{
			switch (buttonNumber)
			{
			case BUTTON_ANALOG_UP:
				RepeatNum = inputJoystick[padNumber].buttonRepeat[BUTTON_KEY_DOWN];
				break;
			case BUTTON_ANALOG_DOWN:
				RepeatNum = inputJoystick[padNumber].buttonRepeat[BUTTON_KEY_UP];
				break;
			case BUTTON_ANALOG_LEFT:
				RepeatNum = inputJoystick[padNumber].buttonRepeat[BUTTON_KEY_LEFT];
				break;
			case BUTTON_ANALOG_RIGHT:
				RepeatNum = inputJoystick[padNumber].buttonRepeat[BUTTON_KEY_RIGHT];
				break;
			}
		}
		return (RepeatNum);
	}
	static public int Get_ButtonCount(int padNumber, int buttonNumber)
	{
		return(inputJoystick[padNumber].buttonCount[buttonNumber]);
	}
	//
	//
	//
	// NX登場
	static public void NX_Init_Joystick(int _UsedStickCount)
	{
	}
	// 
	static public void NX_Call_JoystickUpdate(int flag)
	{
	}

	private static void SetControllerStyle(int _PlayerNumber)
	{
	}

	private static bool ShowControllerSupportApplet(int Type)
	{
		return true;
	}
}
