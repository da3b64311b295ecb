/*
 * Wraps the pad reader and the backup store behind one scene component: input calls pass straight
 * to PadInputCTRL and keep StInput's key repeat in step, while backup calls go through one
 * BackUpDataFunction that Init_SystemBackupData creates, so that method must run before any other
 * backup call. Saves hand the current data to the store and then write it, loads read into the
 * store and are then copied out, and each save or load leaves 0 or 3 in the store's run flag.
 */
using System;
using UnityEngine;
using GameCommon;

/// <summary>
/// システム制御 (シーンオブジェクト "_SystemCTRL"): パッド入力は PadInputCTRL、システム / ゲームのバックアップデータは
/// BackUpDataFunction を通す。int の slot は GameData.savedataFileName のファイル (0 = システム、
/// 2/6 = L1/L2 のクイックセーブ、10+n / 30+n = L1/L2 のセーブスロット n)。
/// </summary>
public class _SystemCTRL : MonoBehaviour
{
	// PadInputCTRL のボタン番号。名前はデバッグメニューが横に書く記号から (〇 決定、× 戻る)
	public int BTN_FACE_LEFT = PadInputCTRL.BUTTON_RKEY_L;	// □
	/// <summary>
	/// FACE_RIGHT reads the down key and FACE_DOWN the right key, per the symbols noted beside
	/// them.
	/// </summary>
	public int BTN_FACE_RIGHT = PadInputCTRL.BUTTON_RKEY_D;	// ×
	public int BTN_FACE_DOWN = PadInputCTRL.BUTTON_RKEY_R;	// 〇
	public int BTN_FACE_UP = PadInputCTRL.BUTTON_RKEY_U;	// △
	public int BTN_L1 = PadInputCTRL.BUTTON_L1;
	public int BTN_L2 = PadInputCTRL.BUTTON_L2;

	/// <summary>決定 / キャンセル</summary>
	public enum ActionCode
	{
		/// <summary>
		/// Values equal the pad button numbers, so a cast ActionCode can go straight to Get_Button.
		/// </summary>
		KEY_B = PadInputCTRL.BUTTON_RKEY_D,	// × キャンセル
		KEY_A = PadInputCTRL.BUTTON_RKEY_R,	// 〇 決定
	}

	private BackUpDataFunction backupData;
	private SystemBackupData systemSaveData;
	private GameBackupData gameBackupData;
	private GameBackupData gameBackupDataTmp;

	//---- 入力
	public void Init_Joystick(int usedStickCount)
	{
		PadInputCTRL.Init_Joystick(usedStickCount);
		// Key repeat is sized by joystickCount, so it runs after the pad init that sets that
		// count.
		StInput.InitKeyRepaet(PadInputCTRL.joystickCount, StInput.keyRepeatIntervalA, StInput.keyRepeatIntervalB);
	}
	public void Call_JoystickUpdate(int flag)
	{
		PadInputCTRL.Call_JoystickUpdate(flag);
		// Repeat timers advance by this frame's deltaTime after the pad state for the frame is
		// read.
		StInput.UpdateKeyRepaet(Time.deltaTime);
	}
	public int Get_Button(int padNumber, int buttonNumber) { return PadInputCTRL.Get_Button(padNumber, buttonNumber); }
	public int Get_DigitalStick(int padNumber) { return PadInputCTRL.Get_DigitalStick(padNumber); }
	public Vector3 Get_AnalogRStick(int padNumber) { return PadInputCTRL.Get_AnalogRStick(padNumber); }

	//---- バックアップデータ
	/// <summary>セーブフォルダを開き、最初のシステムデータを作る (全ヘッダ、音量の初期値)。</summary>
	public void Init_SystemBackupData()
	{
		backupData = new BackUpDataFunction();
		backupData.Initialization();
		systemSaveData = new SystemBackupData();
		// The game data copies this flag at the end, so both start with the flag of the store's
		// current system data.
		systemSaveData.flag = backupData.GetSystemData().flag;
		for (int i = 0; i < systemSaveData.L1_Continue.Length; i++) systemSaveData.L1_Continue[i] = new GameBackupHeadder();
		for (int i = 0; i < systemSaveData.L2_Continue.Length; i++) systemSaveData.L2_Continue[i] = new GameBackupHeadder();
		for (int i = 0; i < systemSaveData.L1_Headder.Length; i++) systemSaveData.L1_Headder[i] = new GameBackupHeadder();
		for (int i = 0; i < systemSaveData.L2_Headder.Length; i++) systemSaveData.L2_Headder[i] = new GameBackupHeadder();
		systemSaveData.config_SEVolume = systemSaveData.config_BGMVolume = systemSaveData.config_VoiceVolume = 3;
		systemSaveData.config_LanguageType = -1;	// 未設定: タイトルが最初に言語を聞く (TitleMain mode 0)
		gameBackupData = new GameBackupData();
		gameBackupData.flag = systemSaveData.flag;
	}

	/// <summary>システムデータを BackUpDataFunction に渡す (次のセーブで書かれる)。</summary>
	public void Registration_SystemBackupData() { backupData.Input_SystemData(systemSaveData); }

	/// <summary>今のユニットワークとゲームシステムワークを渡す (次のセーブで書かれる)。</summary>
	public void Registration_GameBackupData(UnitWork[] unitWork, GameSystemWork gameSystemWork)
	{
		// gameBackupData keeps references to the caller's array and object, not copies.
		gameBackupData.unitWork = unitWork;
		gameBackupData.gameSystem = gameSystemWork;
		backupData.Input_GameData(gameBackupData);
	}

	/// <summary>ロードしたシステムデータを BackUpDataFunction から取り出す。</summary>
	public void TakeOutSystemData() { backupData.Output_SystemData(ref systemSaveData); }

	public SystemBackupData Get_SystemSaveData() { return systemSaveData; }
	public GameBackupData Get_GameBackupDataTmp() { return gameBackupDataTmp; }

	/// <summary>スロットに正しいデータがあれば 2、なければ 0。</summary>
	public int Check_SystemBackupData(int slot) { return backupData.Check_System(GameData.savedataFileName[slot]); }
	public int Check_GameBackupData(int slot) { return backupData.Check_Game(GameData.savedataFileName[slot]); }

	public void Save_SystemBackupData()
	{
		Run(true, () => { Registration_SystemBackupData(); backupData.Save_SystemData(GameData.savedataFileName[GameData._BACKUP_SYSTEM_DATA]); });
	}

	public void Save_GameBackupData(int slot, UnitWork[] unitWork, GameSystemWork gameSystemWork)
	{
		Run(true, () => { Registration_GameBackupData(unitWork, gameSystemWork); backupData.Save_GameData(GameData.savedataFileName[slot]); });
	}

	/// <summary>
	/// This only fills the store; TakeOutSystemData copies the result into systemSaveData.
	/// </summary>
	public void Load_SystemBackupData() { Run(false, () => backupData.Load_SystemData(GameData.savedataFileName[GameData._BACKUP_SYSTEM_DATA])); }

	/// <summary>スロットをコピー (Get_GameBackupDataTmp) に読む。呼び出し側はそこから戻す。</summary>
	public GameBackupData Load_GameBackupData(int slot)
	{
		// If loading throws, Output_GameData is skipped and the method returns whatever the last
		// successful load left in gameBackupDataTmp, null before the first; check
		// CheckBackupDataLoadError.
		Run(false, () => { backupData.Load_GameData(GameData.savedataFileName[slot]); backupData.Output_GameData(ref gameBackupDataTmp); });
		return gameBackupDataTmp;
	}

	public bool IsLoading() { return backupData.IsLoading(); }
	public void Updata_BackupData() { backupData.Updata(); }
	public bool CheckBackupDataSaveError() { return backupData.IsSave_Err(); }
	public bool CheckBackupDataLoadError() { return backupData.IsLoad_Err(); }

	// PC ではセーブ・ロードはその場で終わる。失敗 (ファイルなし、壊れたファイル、ディスクなし) はエラー状態 3。
	private void Run(bool save, Action action)
	{
		int result = 0;
		try { action(); }
		catch (Exception e) { Debug.Log("_SystemCTRL backup error: " + e.Message); result = 3; }
		// A success writes 0, so a later good save or load clears an earlier error 3.
		if (save) BackUpDataFunction.m_nSaveRunFlag = result; else BackUpDataFunction.m_nLoadRunFlag = result;
	}

	//---- スプライト
	/// <summary>シート (Sprite Mode Multiple) の中のスプライト: "name_N" はテクスチャ "name" にある。</summary>
	public Sprite Load_MultipleSprite(string path, string name)
	{
		// For "icon_3" this loads the sheet at path + "icon" and returns its sprite named
		// "icon_3", or null if the sheet has none; a name without '_' makes Substring throw
		// ArgumentOutOfRangeException.
		foreach (Sprite sprite in Resources.LoadAll<Sprite>(path + name.Substring(0, name.LastIndexOf('_'))))
		{
			if (sprite.name == name) return sprite;
		}
		return null;
	}

	/// <summary>番号を除いたスプライト名 (同じシートのスプライトを番号で読むため)。</summary>
	public string Make_MultipleSpriteName(Sprite sprite) { return sprite.name.TrimEnd('0', '1', '2', '3', '4', '5', '6', '7', '8', '9'); }
}
