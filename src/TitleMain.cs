/*
 * Runs the title screen as a frame-by-frame state machine. The caller invokes Update_Main once per
 * frame, and it moves gameTitleMode through these steps: language choice, maker logo, title menu,
 * game and save-slot selection, configuration, and a question sequence that sets the player's
 * starting skills and items. Each frame it returns the current mode, so the caller can react to
 * the negative result codes and the holding steps. Initialize must run first: it stores the
 * controllers, save data and tables every step uses, and sets initFlag. Before the switch runs,
 * waitFlame delays input for a set number of frames and gameTitleModePhase waits for a screen
 * transition to finish. The caller moves the machine into the steps no case assigns through
 * SetUpdateMode.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class TitleMain : MonoBehaviour
{

	public UnitManager unitManager;
	public WindowManager windowManager;
	public GameCommon.ScenarioInfoData[] scenarioInfoData;
	public GameCommon.ScenarioUnitList[] scenarioUnitList;
	public int scenarioUnitListCount;
	/// <summary>
	/// Shared game-selection and scenario state. Steps here set gameSelect to 0 when no game is
	/// chosen or to 1 or 2 for the two games, and write sysData2 and sysData3 for the repeat-play
	/// chapter. Modes 3450 and 3950 refill it through CopyGameSystemWork.
	/// </summary>
	public GameCommon.GameSystemWork gameSystemWork;

	//-------------------------------------------------------------

	public int waitFlame;

	/// <summary>
	/// Current step of the state machine and the value Update_Main returns every frame. The switch
	/// has no case for -1, -2, -3 and -99; they are set only as results for the caller. The cases
	/// for 5000, 5010, 5020, 5060, 5070 and 9000 do nothing, so the machine stays in them until the
	/// mode is changed from outside.
	/// </summary>
	public int gameTitleMode;
	public int gameTitleModeNext;
	/// <summary>
	/// Pending transition wait, -1 when none. The thousands digit picks the follow-up call and the
	/// rest is the transition index. Phase 0 waits on transition 0 and then calls
	/// SetTransitionAnime(0, -1). Phase 2000 waits on transition 0 and then calls
	/// SetTransitionAnime(0, 1). Every step here that starts a transition uses one of these two
	/// values.
	/// </summary>
	public int gameTitleModePhase;

	/// <summary>
	/// Game chosen on the selection menus, kept apart from gameSystemWork.gameSelect: 0 for none, 1
	/// or 2 for a game. Mode 9100 reads it to choose between rebuilding the title menu and
	/// restoring gameSelect.
	/// </summary>
	public int gameModeSelected;
	/// <summary>
	/// Chapter picked for repeat play: 0, 1 or 2, or -1 when no chapter choice is active. Mode 3950
	/// applies choices 0 and 2 after the save loads. Choice 1 skips the load and is applied in mode
	/// 5100 or 5110.
	/// </summary>
	public int loopModeSelect;
	/// <summary>
	/// Repeat-play count copied from the chosen save header; it becomes gameSystemWork.sysData2
	/// when a chapter choice is applied.
	/// </summary>
	public int loopModeCount;

	//質問中キャラアニメ
	public Animator charaAnimeEye;
	public Animator charaAnimeMouth;
	/// <summary>
	/// Seconds left before the next blink. It counts down only while the eye clip has ended and the
	/// mode is in the question range 5200–5499.
	/// </summary>
	public float eyeTimer;
	/// <summary>
	/// Seconds left before the mouth clip restarts while a voice is audible; rearmed with a random
	/// wait of 0 to 0.2 seconds.
	/// </summary>
	public float mouseTimer;
	public int faceAnimeFlag;

	/// <summary>
	/// Question point totals, summed in mode 5400 from the per-choice arrays of each answered
	/// choice question. Mode 5500 clamps each to 0..3 and uses them in pairs as the two indices of
	/// the reward tables: skill A with B, C with D; item A with B, C with D, E with F.
	/// </summary>
	public int questionSkillPointA;
	public int questionSkillPointB;
	public int questionSkillPointC;
	public int questionSkillPointD;

	public int questionItemPointA;
	public int questionItemPointB;
	public int questionItemPointC;
	public int questionItemPointD;
	public int questionItemPointE;
	public int questionItemPointF;
	public GameCommon.TitleQuestionData[] titleQuestionData;
	/// <summary>
	/// Reward tables indexed by clamped point pairs; an entry below 0 grants nothing.
	/// </summary>
	public GameCommon.TitleQuestionRewardData titleQuestionRewardData;

	private GameObject _systemOBJ;
	private _SystemCTRL _sysCTRL;

	private GameCommon.SystemBackupData systemSaveData;
	/// <summary>
	/// Snapshot of the configuration taken when the config screen opens (mode 4000). Cancelling in
	/// mode 4200 copies it back. Mode 4350 compares it with the current values to decide whether
	/// graphics or BGM must be reloaded.
	/// </summary>
	private GameCommon.SystemBackupData tempavedata;

	private SoundPlayerCTRL soundCTRL;
	private TransitionCTRL transitionCTRL;

	public UnitCTRL playerCharaCTRL;

	//-------------------------------------------------------------

	public int flameCount;
	public float flameTimer;
	public float totalTimer;

	/// <summary>
	/// Zero until Initialize runs; while it is zero, Update_Main returns 0 at once and does nothing
	/// else.
	/// </summary>
	private int initFlag;
	/// <summary>
	/// Number of characters of the current question message already revealed by the typewriter in
	/// mode 5300.
	/// </summary>
	private int textCount;
	/// <summary>
	/// Frames left before the typewriter in mode 5300 reveals the next step.
	/// </summary>
	private int messageWait;
	private int messageMode;
	/// <summary>
	/// Index into titleQuestionData of the question being shown; any value of -1 or less ends the
	/// sequence.
	/// </summary>
	private int messageIndex;

	private int[] charactorID;
	private int[] charactorFace;

	private int windowMainStatus;

	public int DebugSkipFlag;

	//-------------------------------------------------------------

	public void SetCharaAnimationInterval(int type)
	{
		// Type 0 rearms the blink wait with a random 0.5–5 second interval and type 1 rearms the
		// mouth wait with 0–0.2 seconds. Other values change nothing. The float overload of
		// Random.Range includes its upper bound.
		if (type == 0)
		{
			eyeTimer = Random.Range(0.5f, 5f);
		}
		if (type == 1)
		{
			mouseTimer = Random.Range(0f, 0.2f);
		}
	}
	/// <summary>
	/// Handles one frame of a prompt on cursor window 42. It returns -1 while undecided, 0 for
	/// CANCEL or for CHOICE on cursor row 1, and 1 for CHOICE on any other row. Higher mode values
	/// add side effects: 1 or more plays a sound, 2 or more also starts a fade-out with phase 2000,
	/// and 3 or more also fades the BGM over one second. Every call in this file passes 0, so only
	/// the mini message window is closed.
	/// </summary>
	public int SelectorSub(int mode)
	{
		int result = -1;
		int rt;

		rt = windowManager.CursolMove(42, 42, 0);
		// Buttons are read only when CursolMove returns 0 this frame, so a frame that moves the
		// cursor cannot also decide.
		if (rt == 0)
		{
			int passButton = _sysCTRL.Get_Button(0, (int)BUTTON_OBJECT.CHOICE);
			int destButton = _sysCTRL.Get_Button(0, (int)BUTTON_OBJECT.CANCEL);

			if (
				passButton == 1 ||
				destButton == 1)
			{
				rt = windowManager.GetCursolWork(42, 1);
				// CANCEL is tested first, so it returns 0 even when the cursor is on row 0.
				// Example: CHOICE with the cursor on row 0 gives 1, and CHOICE on row 1 gives 0.
				if (
					destButton == 1 ||
					rt == 1)
				{
					result = 0;
					windowManager.CloseMiniMessageWindow();
					if (mode >= 1)
					{
						soundCTRL.Audio_PlaySE(StSound.SE_CANCEL_A);
					}
				}
				else
				if (
					passButton == 1 ||
					rt == 0)
				{
					result = 1;
					windowManager.CloseMiniMessageWindow();
					if (mode >= 1)
					{
						soundCTRL.Audio_PlaySE(StSound.SE_CHECK_OK_L);
						if (mode >= 2)
						{
							gameTitleModePhase = 2000;
							transitionCTRL.SetTransitionAnime(0, 2);
							if (mode >= 3)
							{
								soundCTRL.Audio_FadeOutBGM(1.0f);
							}
						}
					}
				}
			}
		}
		return result;
	}

	//-------------------------------------------------------------

	public void CopyGameSystemWork(GameCommon.GameSystemWork gamesystemwork)
	{
		// Copies the loaded work into gameSystemWork member by member. Modes 3450 and 3950 call it
		// right after fetching the temporary backup and before reloading the units.
		gameSystemWork.gameSelect = gamesystemwork.gameSelect;
		gameSystemWork.scenarioNumber = gamesystemwork.scenarioNumber;
		gameSystemWork.scenarioRouteIndex = gamesystemwork.scenarioRouteIndex;
		gameSystemWork.scenarioIndex = gamesystemwork.scenarioIndex;

		gameSystemWork.sysData0_USEDLC = gamesystemwork.sysData0_USEDLC;
		gameSystemWork.sysData1 = gamesystemwork.sysData1;
		gameSystemWork.sysData2 = gamesystemwork.sysData2;
		gameSystemWork.sysData3 = gamesystemwork.sysData3;

		gameSystemWork.BGMNumber = gamesystemwork.BGMNumber;
		gameSystemWork.BGMPlayer = gamesystemwork.BGMPlayer;
		gameSystemWork.BGMEnemy = gamesystemwork.BGMEnemy;

		gameSystemWork.money = gamesystemwork.money;

		gameSystemWork.mapCursol_X = gamesystemwork.mapCursol_X;
		gameSystemWork.mapCursol_Y = gamesystemwork.mapCursol_Y;
		gameSystemWork.mapSYSPAD0 = gamesystemwork.mapSYSPAD0;
		gameSystemWork.mapSYSPAD1 = gamesystemwork.mapSYSPAD1;

		gameSystemWork.gameScene = gamesystemwork.gameScene;
		gameSystemWork.gameTurn = gamesystemwork.gameTurn;
		gameSystemWork.gamePhase = gamesystemwork.gamePhase;
		gameSystemWork.gameMode = gamesystemwork.gameMode;
		gameSystemWork.gameMiniMap = gamesystemwork.gameMiniMap;
		gameSystemWork.gameUnitColor = gamesystemwork.gameUnitColor;
		gameSystemWork.gameUnitArea = gamesystemwork.gameUnitArea;
		gameSystemWork.gameCONFIGPAD = gamesystemwork.gameCONFIGPAD;

		gameSystemWork.scriptScene = gamesystemwork.scriptScene;
		gameSystemWork.scriptMode = gamesystemwork.scriptMode;
		gameSystemWork.scriptNumber = gamesystemwork.scriptNumber;
		gameSystemWork.scriptIndex = gamesystemwork.scriptIndex;
		gameSystemWork.scriptTop = gamesystemwork.scriptTop;
		gameSystemWork.scriptMapState = gamesystemwork.scriptMapState;
		gameSystemWork.scriptWinLose = gamesystemwork.scriptWinLose;
		gameSystemWork.scriptPAD = gamesystemwork.scriptPAD;

		gameSystemWork.backLogCount = gamesystemwork.backLogCount;
		gameSystemWork.backLogTop = gamesystemwork.backLogTop;

		gameSystemWork.sysPAD1 = gamesystemwork.sysPAD1;
		gameSystemWork.randomIndex = gamesystemwork.randomIndex;

		gameSystemWork.scenarioClear = gamesystemwork.scenarioClear;
		gameSystemWork.nextScenario = gamesystemwork.nextScenario;
		gameSystemWork.getMoney = gamesystemwork.getMoney;
		gameSystemWork.endingNumber = gamesystemwork.endingNumber;

		gameSystemWork.mercenaryNew = gamesystemwork.mercenaryNew;
		gameSystemWork.magicNew = gamesystemwork.magicNew;
		gameSystemWork.skillNew = gamesystemwork.skillNew;
		gameSystemWork.itemNew = gamesystemwork.itemNew;
		gameSystemWork.backLog = gamesystemwork.backLog;
		gameSystemWork.itemStock = gamesystemwork.itemStock;
		gameSystemWork.itemEquip = gamesystemwork.itemEquip;
		gameSystemWork.eventFlag = gamesystemwork.eventFlag;
		gameSystemWork.scenarioFlag = gamesystemwork.scenarioFlag;
		gameSystemWork.randomPattern = gamesystemwork.randomPattern;
		gameSystemWork.scenarioRoute = gamesystemwork.scenarioRoute;
	}

	//-------------------------------------------------------------

	public void Initialize(_SystemCTRL _sys, SoundPlayerCTRL sound, TransitionCTRL transition, GameCommon.SystemBackupData save, UnitManager unitmanager, WindowManager windowmanager, GameCommon.ScenarioInfoData[] scenarioinfo, GameCommon.ScenarioUnitList[] scenariounitlist, int scenariounitlistcount, GameCommon.TitleQuestionData[] titlequestiondata, GameCommon.TitleQuestionRewardData titlequestionrewarddata, GameCommon.GameSystemWork gamesystemwork )
	{

		// Must run before the first useful Update_Main call. It stores the controllers, save data
		// and tables that every step uses, clears the question and face-animation state, and
		// finally sets initFlag so updates start.
		_sysCTRL = _sys;
		soundCTRL = sound;
		transitionCTRL = transition;
		systemSaveData = save;
		// Fresh holder for the config snapshot taken in mode 4000.
		tempavedata = new GameCommon.SystemBackupData();

		unitManager = unitmanager;
		windowManager = windowmanager;

		scenarioInfoData = scenarioinfo;
		scenarioUnitList = scenariounitlist;
		scenarioUnitListCount = scenariounitlistcount;

		gameSystemWork = gamesystemwork;

		// ClassicMode 0 or 2 selects animators 5 and 6 for eyes and mouth; any other value selects
		// 7 and 8. Mode 5100 repeats this choice, so a ClassicMode changed on the config screen is
		// picked up before the questions start.
		if (StWork.systemSaveData.config_ClassicMode == 0 || StWork.systemSaveData.config_ClassicMode == 2)
		{
			charaAnimeEye = windowManager.ChangeTitleQuestionAnime(5);
			charaAnimeMouth = windowManager.ChangeTitleQuestionAnime(6);
		}
		else // 必ず 1 になるものだけど、一応書いておく
		{
			charaAnimeEye = windowManager.ChangeTitleQuestionAnime(7);
			charaAnimeMouth = windowManager.ChangeTitleQuestionAnime(8);
		}
		eyeTimer = 0;
		mouseTimer = 0;
		faceAnimeFlag = 0;
		//
		questionSkillPointA = 0;
		questionSkillPointB = 0;
		questionSkillPointC = 0;
		questionSkillPointD = 0;

		questionItemPointA = 0;
		questionItemPointB = 0;
		questionItemPointC = 0;
		questionItemPointD = 0;
		questionItemPointE = 0;
		questionItemPointF = 0;

		titleQuestionData = titlequestiondata;
		titleQuestionRewardData = titlequestionrewarddata;

		// With no transition pending, the first update runs the switch at once. gameTitleMode is
		// not reset here; an int field never set starts at 0, the language check.
		gameTitleModePhase = -1;
		loopModeSelect = -1;
		loopModeCount = 0;

		textCount = 0;
		messageWait = 0;

		messageIndex = 0;

		playerCharaCTRL = null;

		gameModeSelected = 0;

		waitFlame = 0;

		initFlag = 1;
	}

	void Awake()
	{
	}

	void Start()
	{

	}
	/// <summary>
	/// Moves the machine to a given step. This is how the caller enters steps no case assigns, such
	/// as 3450, 3950, 5100, 5110 and 9100, and how it leaves the holding steps.
	/// </summary>
	public void SetUpdateMode(int data)
	{
		gameTitleMode = data;
	}
	/// <summary>
	/// Runs one frame. It returns 0 before Initialize, and returns early while a wait or transition
	/// is pending. Otherwise it reads the two buttons once, runs the case for gameTitleMode,
	/// animates the questioner's face while the mode is 5200–5499, and returns the mode it ends on.
	/// </summary>
	public int Update_Main()
	{
		int timer;
		int timerVal;
		int wk;
		int wk2;
		int rt;
		GameCommon.GameBackupData backupData;
		int push2Button;
		int push4Button;

		if (initFlag == 0)
		{
			return 0;
		}

		totalTimer += Time.deltaTime;

		//--------------------------------------------

		if (waitFlame != 0 || gameTitleModePhase != -1)
		{
			// Setting waitFlame to 8 keeps the switch idle for the next eight frames. Each of
			// those frames counts it down by one and returns, and the ninth frame runs the switch.
			if (waitFlame >= 1)
			{
				waitFlame--;
			}

			//------------------------------------

			if (gameTitleModePhase != -1)
			{
				// Example: phase 2000 gives timer 2 and timerVal 0, so once transition 0 reports 1
				// or more, the code calls SetTransitionAnime(0, 1). Phase 0 gives timer 0 and
				// calls SetTransitionAnime(0, -1). Either way the phase is cleared and the next
				// frame runs the switch.
				timer = gameTitleModePhase / 1000;
				timerVal = gameTitleModePhase % 1000;
				if (transitionCTRL.GetTransitionAnimeTime(timerVal) >= 1f)
				{
					if (timer == 0)
					{
						transitionCTRL.SetTransitionAnime(timerVal, -1);
					}
					else
					{
						transitionCTRL.SetTransitionAnime(timerVal, 1);
					}
					gameTitleModePhase = -1;
				}
			}

			//------------------------------------

			return gameTitleMode;
		}

		//--------------------------------------------

		push2Button = _sysCTRL.Get_Button(0, (int)BUTTON_OBJECT.CHOICE);
		// CHOICE and CANCEL are read once here for the whole switch. Mode 2000 overwrites these
		// locals with more raw reads, and mode 4100 rereads them.
		push4Button = _sysCTRL.Get_Button(0, (int)BUTTON_OBJECT.CANCEL);

		switch (gameTitleMode)
		{

		//-------------------------------------------------------------

		// 初期言語選択（選択済みならスキップ）
		case 0:
			// Only a stored Japanese or English setting counts as already chosen; any other value
			// opens the language menu.
			timer = systemSaveData.config_LanguageType;
			if (timer == (int)LANGUAGE_TYPE.JAPANESE || timer == (int)LANGUAGE_TYPE.ENGLISH)
			{
				gameTitleMode = 1000;
			}
			else
			{
				gameTitleMode = 100;
			}
			break;
		case 100:
			windowManager.SetLanguageSelect();
			gameTitleMode = 110;
			break;
		case 110:
			wk = windowManager.CursolMove(50, 50, 0); // 言語選択メニューウィンドウを、カーソルのみ動かす

			if (push2Button == 1 && windowManager.GetCursolWork(50, 1) == 1) // 決定の行で、左右で選んだ言語に決める（モード2800と同じ）
			{
				wk = StWork.selectLanguage;
				systemSaveData.config_LanguageType = (wk == (int)LANGUAGE_TYPE.JAPANESE) ? wk : (int)LANGUAGE_TYPE.ENGLISH; // 選択済みの印（日本語以外は英語扱い）
				// editor_Config_PAD3 keeps the raw selection. Mode 2800 uses it to restore
				// StWork.selectLanguage on cancel.
				systemSaveData.editor_Config_PAD2 = 1;
				systemSaveData.editor_Config_PAD3 = wk;
				windowManager.ChangeLanguage();
				soundCTRL.Audio_PlaySE(StSound.SE_CHECK_OK_S);
				gameTitleMode = 120;
			}
			break;
		case 120:
			// The system backup is saved with the new language before the logo step starts.
			_sysCTRL.Save_SystemBackupData();
			windowManager.CloseLanguageSelect();
			gameTitleMode = 1000;
			break;

		//-------------------------------------------------------------

		case 1000:
			// Shows the logo with a fade-in through phase 0. Mode 1100 then waits for the logo
			// timer to reach 1 or for CHOICE.
			windowManager.SetMakerLogo(LanguageInspect.Inspect());
			gameTitleModePhase = 0;
			transitionCTRL.SetTransitionAnime(0, 0);
			gameTitleMode = 1100;
			break;
		case 1100:
			if ( windowManager.CheckMakerLogoTimer(LanguageInspect.Inspect()) >= 1f )
			{
				gameTitleMode = 1200;
			}
			else
			if (push2Button == 1)
			{
				gameTitleMode = 1200;
			}
			break;
		case 1200:
			// The title menu and its BGM are set up before the logo is closed and the fade-in
			// starts.
			windowManager.SetTitleMenu(LanguageInspect.Inspect());
			windowManager.CloseMakerLogo();
			//
			gameTitleModePhase = 0;
			transitionCTRL.SetTransitionAnime(0, 0);
			soundCTRL.Audio_PlayBGM(StSound.BGM_LANG_GAMETITLE);
			gameTitleMode = 2000;
			break;
		case 2000:
			// rt counts presses over eight reads: CHOICE and CANCEL, then raw indices 3, 0, 4, 5,
			// 6 and 7 of player 0. Any one press is enough to leave the title.
			rt = 0;
			if (push2Button == 1) rt++;
			if (push4Button == 1) rt++;
			//
			push2Button = _sysCTRL.Get_Button((int)PLAYERS.INDEX_0, 3);
			push4Button = _sysCTRL.Get_Button((int)PLAYERS.INDEX_0, 0);
			if (push2Button == 1) rt++;
			if (push4Button == 1) rt++;
			//
			push2Button = _sysCTRL.Get_Button((int)PLAYERS.INDEX_0, 4);
			push4Button = _sysCTRL.Get_Button((int)PLAYERS.INDEX_0, 5);
			if (push2Button == 1) rt++;
			if (push4Button == 1) rt++;
			//
			push2Button = _sysCTRL.Get_Button((int)PLAYERS.INDEX_0, 6);
			push4Button = _sysCTRL.Get_Button((int)PLAYERS.INDEX_0, 7);
			if (push2Button == 1) rt++;
			if (push4Button == 1) rt++;

			//
			if (rt != 0)
			{
				soundCTRL.Audio_PlaySE(StSound.SE_CHECK_OK_L);
				// Phase 2000 holds the switch until the fade-out ends, so mode 2200 closes the
				// title menu only after that.
				gameTitleModePhase = 2000;
				transitionCTRL.SetTransitionAnime(0, 2);
				gameTitleMode = 2200;
			}
			break;
		case 2200:
			windowManager.CloseTitleMenu();
            // Editor boot returns -99 to the caller without opening the game selection.
            if (StDebug.bootOption == (int)BOOTOPTION.EDITOR)
            {
                // タイトル画面準備してないので、エディタ呼び出し
                gameTitleMode = -99;
            }
            else
            {
                gameSystemWork.gameSelect = 0;
                windowManager.SetTitleSelect(0);
                //
                gameTitleModePhase = 0;
                transitionCTRL.SetTransitionAnime(0, 0);
                soundCTRL.Audio_PlayBGM(StSound.BGM_LANG_GAMESELECT);
                //
                gameTitleMode = 2300;
            }
			break;
		case 2300:
			// Game selection menu on window 53. Rows 0 and 1 open the menus of game 1 and game 2,
			// row 2 the config screen, row 3 the language menu, and row 4 quits the application.
			wk = windowManager.CursolMove(53, 53, 0);
			if (push2Button == 1)
			{
				loopModeSelect = -1;
				loopModeCount = 0;
				wk = windowManager.GetCursolWork(53, 1);
				// wk2 keeps the old mode, so the confirm sound plays only when a row changed it.
				// Quitting, and any row outside 0–3, leave the mode as is and play no sound.
				wk2 = gameTitleMode;

				switch (wk)
				{
				case 0:
					windowManager.SetLangrisser1Select(0);
					gameTitleMode = 2400;
					break;
				case 1:
					windowManager.SetLangrisser2Select(0);
					gameTitleMode = 2600;
					break;
				case 2:
					gameTitleMode = 4000;
					break;
				case 3:
					windowManager.SetLanguageSelect();
					gameTitleMode = 2800;
					break;
				case 4:
					Application.Quit();
					break;
				}
				if (wk2 != gameTitleMode)
				{
					soundCTRL.Audio_PlaySE(StSound.SE_CHECK_OK_L);
				}
			}
			break;

			//-------------------------------------------------------------

		//***
		case 2400:
			wk = windowManager.CursolMove(54, 54, 0);
			// A nonzero CursolMove result makes this frame only read the cursor and skip the
			// buttons.
			if (wk >= 1)
			{
				wk = windowManager.GetCursolWork(54, 1); //ここのカーソル状態を渡している
			}
			else
			if (push2Button == 1 || push4Button == 1)
			{
				// CANCEL wins over CHOICE: it clears both game-choice fields and goes back to the
				// game selection menu in 2300.
				if (push4Button != 0)
				{
					gameSystemWork.gameSelect = 0;
					gameModeSelected = 0;
					windowManager.CloseLangrisser1Select();
					windowManager.SetTitleSelect(0);
					soundCTRL.Audio_PlaySE(StSound.SE_CANCEL_A);
					gameTitleMode = 2300;
				}
				else
				{
					wk = windowManager.GetCursolWork(54, 1);

					// Under the TAIKEN_USEDATA1 boot option, row 2 is refused with message 171 and
					// the NG sound, and mode 2450 waits for any button.
					if (StDebug.bootOption == (int)BOOTOPTION.TAIKEN_USEDATA1 && wk == 2)
					{
						windowManager.SetScenarioMessageWindow((int)BALLOONCHARA.SYSTEM_A, 171);
						soundCTRL.Audio_PlaySE(StSound.SE_CHECK_NG);
						gameTitleMode = 2450;
						waitFlame = 8;
					}
					else
					switch (wk)
					{
					case 0:	// タイトルへ
						gameSystemWork.gameSelect = 1;
						gameModeSelected = 1;
						soundCTRL.Audio_PlaySE(StSound.SE_CHECK_OK_L);
						// Row 0 records game 1, starts the black sprite and a fade-out, and goes
						// to 4900. That step closes the menus and parks in 5000 for the caller.
						transitionCTRL.SetSimpleSpriteAnime( -1, 24 ); // ブラックアウト
						//
						gameTitleModePhase = 2000;
						transitionCTRL.SetTransitionAnime(0, 2);
						//
						gameTitleMode = 4900;
						break;
					case 1:// 各パターンセーブデータよみこみ
						gameSystemWork.gameSelect = 1;
						gameModeSelected = 1;
						windowManager.CloseTitleSelect();
						windowManager.SetSaveLoadMenuEnter();
						windowManager.SetSaveLoadMenu( -1, systemSaveData );
						soundCTRL.Audio_PlaySE(StSound.SE_CHECK_OK_L);
						gameTitleMode = 2500;
						break;
					case 2:// 初回セーブ読み込み
						gameSystemWork.gameSelect = 1;
						gameModeSelected = 1;
						// Row 2 checks save -1 through StWork. A result above 0 goes to the
						// confirm prompt in 3000. A result of 0 or less clears the game choice and
						// plays NG, and only -1 or less also shows message 157 and moves to 2550.
						// On exactly 0 the mode stays 2400 after the eight-frame wait.
						rt = StWork.CheckSaveDataLoad( -1 );
						if (rt <= 0)// 読み込み不可
						{
							gameSystemWork.gameSelect = 0;
							gameModeSelected = 0;
							if ( rt <= -1 )// データなし
							{
								windowManager.SetScenarioMessageWindow((int)BALLOONCHARA.SYSTEM_A, 157);
								gameTitleMode = 2550;
							}
							waitFlame = 8;
							soundCTRL.Audio_PlaySE( StSound.SE_CHECK_NG );
						}
						else
						{
							//データあり
							gameTitleMode = 3000;
						}
						break;
					}
				}
			}
			break;
		case 2450:
			if (push2Button == 1 || push4Button == 1)
			{
				soundCTRL.Audio_PlaySE(StSound.SE_CANCEL_A);
				windowManager.CloseSystemMessageWindow();
				waitFlame = 8;
				gameTitleMode = 2400;
			}
			break;
		//***
		case 2500:
			// Save/load slot menu for game 1 on window 33. CANCEL restores the game 1 menu; CHOICE
			// checks the selected slot.
			wk = windowManager.CursolMove(33, 33, 0);
			if (push2Button == 1 || push4Button == 1)
			{
				if (push4Button == 1)
				{
					windowManager.CloseSaveLoadMenuEnter();
					windowManager.SetTitleSelect(0);
					windowManager.SetLangrisser1Select(1);
					soundCTRL.Audio_PlaySE( StSound.SE_CANCEL_A );
					gameTitleMode = 2400;
					waitFlame = 8;
				}
				else
				{
					if (push2Button == 1)
					{
						wk = windowManager.GetCursolWork(33, 1);
						// Slot number = GetCursolWork(33, 1) + 5 × GetCursolWork(33, 0); example:
						// 2 and 1 give 2 + 5 = 7. Modes 3600 and 3700 recompute it from the same
						// cursor, so they reach the slot chosen here as long as window 33 keeps
						// its cursor.
						wk += windowManager.GetCursolWork( 33, 0 ) * 5;
						rt = StWork.CheckSaveDataLoad( wk );
						// Same result rules as the first-save check: above 0 goes to prompt 3500,
						// -1 or less shows message 157 and waits in 2540, and exactly 0 only plays
						// NG and stays in 2500.
						if (rt <= 0)// 読み込み不可
						{
							if ( rt <= -1 )// データなし
							{
								windowManager.SetScenarioMessageWindow((int)BALLOONCHARA.SYSTEM_A, 157);
								gameTitleMode = 2540;
							}
							waitFlame = 8;
							soundCTRL.Audio_PlaySE( StSound.SE_CHECK_NG );
						}
						else
						{
							gameTitleMode = 3500;
						}
					}
				}
			}
			break;
		case 2540:
		case 2550:
			if (push2Button == 1 || push4Button == 1)
			{
				// Both message waits share this code; the mode itself tells where to return, 2540
				// to the slot menu 2500 and 2550 to the game 1 menu 2400.
				windowManager.CloseSystemMessageWindow();
				waitFlame = 8;
				if ( gameTitleMode == 2540 )
				{
					gameTitleMode = 2500;
				}
				else
				{
					gameTitleMode = 2400;
				}
			}
			break;

		//-------------------------------------------------------------

		//***
		case 2600:
			// Mirror of modes 2400–2550 for game 2. gameSelect and gameModeSelected become 2, the
			// slot menu is 2700, and its message waits are 2650, 2740 and 2750.
			wk = windowManager.CursolMove(55, 55, 0);
			if (push2Button == 1 || push4Button == 1)
			{
				if (push4Button != 0)
				{
					gameSystemWork.gameSelect = 0;
					gameModeSelected = 0;
					windowManager.CloseLangrisser2Select();
					windowManager.SetTitleSelect(1);
					soundCTRL.Audio_PlaySE(StSound.SE_CANCEL_A);
					gameTitleMode = 2300;
				}
				else
				{
					wk = windowManager.GetCursolWork(55, 1);

					if (StDebug.bootOption == (int)BOOTOPTION.TAIKEN_USEDATA1 && wk == 2)
					{
						windowManager.SetScenarioMessageWindow((int)BALLOONCHARA.SYSTEM_A, 171);
						soundCTRL.Audio_PlaySE(StSound.SE_CHECK_NG);
						gameTitleMode = 2650;
						waitFlame = 8;
					}
					else
					switch (wk)
					{
					case 0:	// タイトルへ
						gameSystemWork.gameSelect = 2;
						gameModeSelected = 2;
						soundCTRL.Audio_PlaySE(StSound.SE_CHECK_OK_L);
						transitionCTRL.SetSimpleSpriteAnime( -1, 24 ); // ブラックアウト
						//
						gameTitleModePhase = 2000;
						transitionCTRL.SetTransitionAnime(0, 2);
						//
						gameTitleMode = 4900;
						break;
					case 1:	// 各パターンセーブデータよみこみ
						gameSystemWork.gameSelect = 2;
						gameModeSelected = 2;
						windowManager.CloseTitleSelect();
						windowManager.SetSaveLoadMenuEnter();
						windowManager.SetSaveLoadMenu( -1, systemSaveData );
						soundCTRL.Audio_PlaySE(StSound.SE_CHECK_OK_L);
						gameTitleMode = 2700;
						break;
					case 2:	// 初回セーブ読み込み
						gameSystemWork.gameSelect = 2;
						gameModeSelected = 2;
						rt = StWork.CheckSaveDataLoad( -1 );
						if (rt <= 0)// 読み込み不可
						{
							gameSystemWork.gameSelect = 0;
							gameModeSelected = 0;
							if ( rt <= -1 )// データなし
							{
								windowManager.SetScenarioMessageWindow((int)BALLOONCHARA.SYSTEM_A, 157);
								gameTitleMode = 2750;
							}
							waitFlame = 8;
							soundCTRL.Audio_PlaySE( StSound.SE_CHECK_NG );
						}
						else
						{
							//データあり
							gameTitleMode = 3000;
						}
						break;
					}
				}
			}
			break;
		case 2650:
			if (push2Button == 1 || push4Button == 1)
			{
				soundCTRL.Audio_PlaySE(StSound.SE_CANCEL_A);
				windowManager.CloseSystemMessageWindow();
				waitFlame = 8;
				gameTitleMode = 2600;
			}
			break;
		//***
		case 2700:
			wk = windowManager.CursolMove(33, 33, 0);
			if (push2Button == 1 || push4Button == 1)
			{
				if (push4Button == 1)
				{
					windowManager.CloseSaveLoadMenuEnter();
					windowManager.SetTitleSelect(1);
					windowManager.SetLangrisser2Select(1);
					soundCTRL.Audio_PlaySE( StSound.SE_CANCEL_A );
					gameTitleMode = 2600;
					waitFlame = 8;
				}
				else
				{
					if (push2Button == 1)
					{
						wk = windowManager.GetCursolWork(33, 1);
						wk += windowManager.GetCursolWork( 33, 0 ) * 5;
						rt = StWork.CheckSaveDataLoad( wk );
						if (rt <= 0)// 読み込み不可
						{
							if ( rt <= -1 )// データなし
							{
								windowManager.SetScenarioMessageWindow((int)BALLOONCHARA.SYSTEM_A, 157);
								gameTitleMode = 2740;
							}
							waitFlame = 8;
							soundCTRL.Audio_PlaySE( StSound.SE_CHECK_NG );
						}
						else
						{
							gameTitleMode = 3500;
						}
					}
				}
			}
			break;
		case 2740:
		case 2750:
			if (push2Button == 1 || push4Button == 1)
			{
				windowManager.CloseSystemMessageWindow();
				waitFlame = 8;
				if ( gameTitleMode == 2740 )
				{
					gameTitleMode = 2700;
				}
				else
				{
					gameTitleMode = 2600;
				}
			}
			break;

		//-------------------------------------------------------------

		case 2800:
			wk = windowManager.CursolMove(50, 50, 0);
			if (wk >= 1)
			{

			}
			else
			if (push2Button == 1 || push4Button == 1)
			{
				if (push4Button != 0)
				{
					gameSystemWork.gameSelect = 0;
					gameModeSelected = 0;
					// Cancel restores the last confirmed language from editor_Config_PAD3, so
					// moving through languages without confirming leaves no trace.
					StWork.selectLanguage = systemSaveData.editor_Config_PAD3;
					windowManager.CloseLanguageSelect();
					windowManager.SetTitleSelect(0);
					soundCTRL.Audio_PlaySE(StSound.SE_CANCEL_A);
					gameTitleMode = 2300;
				}
				else
				{
					// Only cursor row 1 confirms; CHOICE on any other row does nothing.
					wk = windowManager.GetCursolWork( 50, 1 );

					switch (wk)
					{
					case 1:// 決定
						systemSaveData.editor_Config_PAD2 = 1;
						systemSaveData.editor_Config_PAD3 = StWork.selectLanguage;
						windowManager.ChangeLanguage();
						windowManager.SetInfomationBar(53, 3);
						transitionCTRL.SetSimpleSpriteAnime(-1, 25); // ブラックアウト
						soundCTRL.Audio_PlaySE(StSound.SE_CHECK_OK_L);
						gameTitleMode = 2810;
						break;
					}
				}
			}
			break;
		case 2810:
			// Saves the new language. Mode 2820 then plays NG if the save reported an error and
			// returns to 2300 either way.
			_sysCTRL.Save_SystemBackupData();
			messageWait = 10;
			gameTitleMode = 2820;
			break;
		case 2820:
			if (_sysCTRL.CheckBackupDataSaveError())
			{
				soundCTRL.Audio_PlaySE(StSound.SE_CHECK_NG);
			}
			transitionCTRL.DeleteSimpleSpriteAnime();

			windowManager.CloseLanguageSelect();

			gameTitleMode = 2300; //このケースは言語選択画面の言語選択が終わった後、モード2300に戻るように設定
			break;
		//-------------------------------------------------------------

		case 3000:
			// Confirmation for loading the first save. SelectorSub in 3100 returns to the current
			// game's menu on 0 and blacks out for the load on 1.
			windowManager.SetMiniMessageSelect2( (int)BALLOONCHARA.SYSTEM_B, 169 );
			soundCTRL.Audio_PlaySE( StSound.SE_CHECK_OK_M );
			gameTitleMode = 3100;
			break;
		case 3100:
			rt = SelectorSub( 0 );
			if (rt > -1)
			{
				if (rt == 0)
				{
					soundCTRL.Audio_PlaySE( StSound.SE_CANCEL_A );
					if ( gameSystemWork.gameSelect == 1 )
					{
						gameTitleMode = 2400;
					}
					else
					{
						gameTitleMode = 2600;
					}
				}
				else
				{

					transitionCTRL.SetSimpleSpriteAnime( -1, 24 ); // ブラックアウト
					waitFlame = 8;
					gameTitleMode = 3200;
				}
			}
			break;
		case 3200:
			if ( gameSystemWork.gameSelect == 1 )
			{
				// Backup number 2 is used for game 1 and 6 for game 2. Mode 3300 checks the load
				// error after the eight-frame wait, and mode 3450 later takes the data through
				// Get_GameBackupDataTmp.
				timer = 2;// パターン1
			}
			else
			{
				timer = 6;// パターン2
			}
			backupData = _sysCTRL.Load_GameBackupData( timer );

			waitFlame = 8;
			gameTitleMode = 3300;
			break;
		case 3300:
			// On success, fades out and goes to 3400, which parks in 5010. On failure, removes the
			// black sprite and returns to the current game's menu.
			if ( _sysCTRL.CheckBackupDataLoadError() == false )
			{
				//パターン1へ
				soundCTRL.Audio_PlaySE( StSound.SE_CHECK_OK_L );
				//
				gameTitleModePhase = 2000;
				transitionCTRL.SetTransitionAnime(0, 2);
				gameTitleMode = 3400;
			}
			else
			{
				waitFlame = 8;
				transitionCTRL.DeleteSimpleSpriteAnime();
				soundCTRL.Audio_PlaySE( StSound.SE_CHECK_NG );
				if ( gameSystemWork.gameSelect == 1 )
				{
					gameTitleMode = 2400;
				}
				else
				{
					gameTitleMode = 2600;
				}
			}
			break;
		case 3400:
			gameTitleMode = 5010;//各作品毎の改変スルー処理へ
			break;

		// Holding steps: the case does nothing, so the mode stays here until it is changed from
		// outside.
		case 5010:// ロード用改変スルー処理
		case 5060:
			break;

		case 3450:
			// No case here moves to 3450; it runs once the mode is set to it from outside. It
			// takes the temporary backup, copies its system work, reloads the units and returns
			// -3.
			transitionCTRL.DeleteSimpleSpriteAnime();
			backupData = _sysCTRL.Get_GameBackupDataTmp();
			CopyGameSystemWork( backupData.gameSystem );
			unitManager.ReLoadUnitWork(backupData);

			windowManager.CloseSaveLoadMenuEnter();
			//
			gameTitleMode = -3;
			break;

		case 3500:
			// Confirmation for loading the selected slot; answer 0 returns to that game's slot
			// menu.
			windowManager.SetMiniMessageSelect2( (int)BALLOONCHARA.SYSTEM_B, 164 );
			soundCTRL.Audio_PlaySE( StSound.SE_CHECK_OK_M );
			gameTitleMode = 3600;
			break;
		case 3600:
			rt = SelectorSub( 0 );
			if (rt > -1)
			{
				if (rt == 0)
				{
					soundCTRL.Audio_PlaySE( StSound.SE_CANCEL_A );
					if ( gameSystemWork.gameSelect == 1 )
					{
						gameTitleMode = 2500;
					}
					else
					{
						gameTitleMode = 2700;
					}
				}
				else
				{
					wk = windowManager.GetCursolWork(33, 1);
					wk += windowManager.GetCursolWork( 33, 0 ) * 5;
					GameCommon.GameBackupHeadder[] headder;
					// Headers of the chosen game's slots, indexed by the slot formula of mode
					// 2500.
					if ( gameSystemWork.gameSelect == 1 )
					{
						headder = systemSaveData.L1_Headder;
					}
					else
					{
						headder = systemSaveData.L2_Headder;
					}

					// ＤＬＣの 1章プレイ終了後に、ターン数選択画面のボタンを押して、繰り返しプレイの章移動選択ができる
					if (headder[wk].info_RepeatPlay >= 1 &&
						headder[wk].info_PAD1 == 0 &&
						headder[wk].info_ScenarioNumber == (int)USEDATA_ID.RED_1)
					{
						// With a repeat count of at least 1, PAD1 still 0 and scenario RED_1, the
						// player picks the chapter. Messages 181, 182 and 183 come first, then
						// message 184 and the chapter menu in 3640.
						soundCTRL.Audio_PlaySE(StSound.SE_CHECK_OK_L);
						loopModeCount = headder[wk].info_RepeatPlay;
						windowManager.SetScenarioMessageWindow((int)BALLOONCHARA.SYSTEM_A, 181, null, 4, 0, 0); // どうやって移動する？
						waitFlame = 8;
						gameTitleMode = 3610;
					}
					else
					if (headder[wk].info_RepeatPlay >= 2 &&
						headder[wk].info_PAD1 != 0 &&
						headder[wk].info_ScenarioNumber == (int)USEDATA_ID.RED_1)
					{
						// With a repeat count of at least 2 and PAD1 set, the chapter comes from
						// the header without asking, as PAD1 − 1. Example: PAD1 3 gives
						// loopModeSelect 2 and sysData3 3.
						loopModeCount = headder[wk].info_RepeatPlay;
						loopModeSelect = headder[wk].info_PAD1 - 1;

						switch (loopModeSelect)
						{
							case 0:
								gameSystemWork.sysData3 = 1; // 第1章
								waitFlame = 8;
								gameTitleMode = 3700;
								break;
							// Chapter choice 1 starts a fade-out and goes to 4900 without loading
							// the slot. Mode 5100 or 5110 applies its loop count later.
							case 1:
								gameSystemWork.sysData3 = 2; // 第2章(第五章バトル後)
								//
								gameTitleModePhase = 2000;
								transitionCTRL.SetTransitionAnime(0, 2);
								gameTitleMode = 4900;
								break;
							case 2:
								gameSystemWork.sysData3 = 3; // 第3章
								waitFlame = 8;
								gameTitleMode = 3700;
								break;
						}
					}
					else
					{
						waitFlame = 8;
						gameTitleMode = 3700;
					}
					// The black sprite starts on every branch; the cancel and failed-load paths
					// remove it again.
					transitionCTRL.SetSimpleSpriteAnime( -1, 24 ); // ブラックアウト
				}
			}
			break;

		//***
		case 3610:
		case 3620:
		case 3630:
			// CANCEL is checked first and backs out to the slot menu. CHOICE shows the next
			// message and adds 10 to the mode, moving 3610 to 3620, 3620 to 3630, and 3630 to the
			// chapter menu in 3640.
			if (push4Button == 1)
			{
				windowManager.CloseSystemMessageWindow();
				transitionCTRL.DeleteSimpleSpriteAnime();
				soundCTRL.Audio_PlaySE(StSound.SE_CANCEL_A);
				if ( gameSystemWork.gameSelect == 1 )
				{
					gameTitleMode = 2500;
				}
				else
				{
					gameTitleMode = 2700;
				}
			}
			else
			if (push2Button == 1 || push4Button == 1)
			{
				soundCTRL.Audio_PlaySE(StSound.SE_CHECK_OK_L);
				if (gameTitleMode == 3610)
				{
					windowManager.SetScenarioMessageWindow((int)BALLOONCHARA.SYSTEM_A, 182, null, 3, 0, 0); //ここに喋らせたいキャラと表示したいメッセージを指定できる
				}
				if (gameTitleMode == 3620)
				{
					windowManager.SetScenarioMessageWindow((int)BALLOONCHARA.SYSTEM_A, 183, null, 2, 0, 0);
				}
				if (gameTitleMode == 3630)
				{
					windowManager.SetSystemMessageSelect3(184,0);
				}
				//
				gameTitleMode += 10;
				break;
			}
			break;
		case 3640:
			// Chapter menu on window 14. Rows 0 and 2 load the slot in 3700; row 1 skips the load,
			// as in mode 3600.
			wk = windowManager.CursolMove(14, 14, 0);
			if (wk == 0)
			{
				if (push4Button == 1)
				{
					windowManager.CloseSystemMessageWindow();
					transitionCTRL.DeleteSimpleSpriteAnime();
					soundCTRL.Audio_PlaySE(StSound.SE_CANCEL_A);
					if ( gameSystemWork.gameSelect == 1 )
					{
						gameTitleMode = 2500;
					}
					else
					{
						gameTitleMode = 2700;
					}
				}
				else
				{
					if (push2Button == 1 || push4Button == 1)
					{
						loopModeSelect = windowManager.GetCursolWork(14, 1);
						//
						switch (loopModeSelect)
						{
							case 0:
								gameSystemWork.sysData3 = 1; // 第1章
								waitFlame = 8;
								gameTitleMode = 3700;
								break;
							case 1:
								gameSystemWork.sysData3 = 2; // 第2章(第五章クリア前)
								//
								gameTitleModePhase = 2000;
								transitionCTRL.SetTransitionAnime(0, 2);
								gameTitleMode = 4900;
								break;
							case 2:
								gameSystemWork.sysData3 = 3; // 第3章
								waitFlame = 8;
								gameTitleMode = 3700;
								break;
						}
						//
						windowManager.CloseSystemMessageWindow();
						transitionCTRL.SetSimpleSpriteAnime( -1, 24 ); // ブラックアウト
					}
				}
			}
			break;

		//***
		case 3700:
			// Slot backups are numbered 10 + slot for game 1 and 30 + slot for game 2; example:
			// slot 7 loads 17 or 37.
			wk = windowManager.GetCursolWork(33, 1);
			wk += windowManager.GetCursolWork( 33, 0 ) * 5;
			if (gameSystemWork.gameSelect == 1)
			{
				backupData = _sysCTRL.Load_GameBackupData( 10 + wk );
			}
			else
			{
				backupData = _sysCTRL.Load_GameBackupData( 30 + wk );
			}
			waitFlame = 8;
			gameTitleMode = 3800;
			break;
		case 3800:
			if ( _sysCTRL.CheckBackupDataLoadError() == false )
			{
				//パターン1へ
				soundCTRL.Audio_PlaySE( StSound.SE_CHECK_OK_L );
				//
				gameTitleModePhase = 2000;
				transitionCTRL.SetTransitionAnime(0, 2);
				gameTitleMode = 3900;
			}
			else
			{
				// A failed load drops the chapter choice and loop count, so a later attempt starts
				// without them.
				loopModeSelect = -1;
				loopModeCount = 0;
				transitionCTRL.DeleteSimpleSpriteAnime();
				waitFlame = 8;
				soundCTRL.Audio_PlaySE( StSound.SE_CHECK_NG );
				if ( gameSystemWork.gameSelect == 1 )
				{
					gameTitleMode = 2500;
				}
				else
				{
					gameTitleMode = 2700;
				}
			}
			break;
		case 3900:
			// Hands control to the caller through holding step 5020.
			gameTitleMode = 5020;//各作品毎の改変スルー処理へ
			break;

		case 5020:// ロード用改変スルー処理
		case 5070:
			break;

		case 3950:
			// No case here moves to 3950; it runs once the mode is set to it from outside. It
			// copies the loaded system work and units, then applies chapter choices 0 and 2 with
			// the stored loop count. Doing this after the copy keeps the loaded sysData2 and
			// sysData3 from overwriting them. It returns -2.
			transitionCTRL.DeleteSimpleSpriteAnime();
			backupData = _sysCTRL.Get_GameBackupDataTmp();
			CopyGameSystemWork( backupData.gameSystem );
			unitManager.ReLoadUnitWork(backupData);

			if ( loopModeSelect == 0 ) // 章移動選択で第1章を選んだ場合にループ数を設定している
			{
				gameSystemWork.sysData2 = loopModeCount;
				gameSystemWork.sysData3 = 1;
			}
			if ( loopModeSelect == 2 ) // 章移動選択で第3章を選んだ場合にループ数を設定している
			{
				gameSystemWork.sysData2 = loopModeCount;
				gameSystemWork.sysData3 = 3; // 第3章へ設定
			}

			windowManager.CloseSaveLoadMenuEnter();
			windowManager.CloseTitleSelect();
			//
			gameTitleMode = -2;//シナリオ選択画面
			break;

		//-------------------------------------------------------------

		case 4000:
			// Snapshots the current settings so cancelling in 4200 can restore them.
			// editor_Config_PAD1 holds the key type while it is edited, and the value is committed
			// only on save.
			tempavedata.config_SEVolume = systemSaveData.config_SEVolume;
			tempavedata.config_BGMVolume = systemSaveData.config_BGMVolume;
			tempavedata.config_VoiceVolume = systemSaveData.config_VoiceVolume;
			tempavedata.config_BGMtype = systemSaveData.config_BGMtype;
			tempavedata.config_MessageSpeed = systemSaveData.config_MessageSpeed;
			tempavedata.config_BattleSkip = systemSaveData.config_BattleSkip;
			tempavedata.config_KeyType = systemSaveData.config_KeyType;
			systemSaveData.editor_Config_PAD1 = systemSaveData.config_KeyType;
			tempavedata.config_LanguageType = systemSaveData.config_LanguageType;
			tempavedata.config_ClassicMode = systemSaveData.config_ClassicMode;
			// The BGM type is passed through Audio_CheckBGMDLCFlag and written to both the
			// snapshot and the live data, so the corrected value stays even after a cancel.
			tempavedata.config_BGMtype = systemSaveData.config_BGMtype = soundCTRL.Audio_CheckBGMDLCFlag(systemSaveData.config_BGMtype);
			// A nonzero ClassicMode is reset to 0 unless the boot option is TAIKEN_USEDATA1 or
			// that content flag reads DOWNLOAD. Both copies change, so mode 4350 sees no
			// difference for it.
			if (tempavedata.config_ClassicMode != 0 &&
				StDebug.bootOption != (int)BOOTOPTION.TAIKEN_USEDATA1 &&
				StWork.addContentCTRL.Get_ContentFlag( StWork.ADDCONTENTS_NUM_2_URUSHI ) != (int)CONTENT_FLAG.DOWNLOAD)
			{
				tempavedata.config_ClassicMode = systemSaveData.config_ClassicMode = 0;
			}
			windowManager.CloseTitleSelect();
			windowManager.SetConfigWindow( systemSaveData );
			gameTitleMode = 4100;
			break;
		case 4100:
			wk = windowManager.CursolMove(58, 58, 0);
			// A nonzero CursolMove result stops the voice and SE channel 3 and skips the buttons
			// for this frame.
			if (wk != 0)
			{
				soundCTRL.Audio_StopVoice();
				soundCTRL.Audio_StopSE(3);
			}
			else
			{
				push2Button = _sysCTRL.Get_Button(0, (int)BUTTON_OBJECT.CHOICE);
				push4Button = _sysCTRL.Get_Button(0, (int)BUTTON_OBJECT.CANCEL);
				if (push2Button == 1 || push4Button == 1)
				{
					if (push4Button != 0)
					{
						// CANCEL opens confirm prompt 124; mode 4200 either returns here or
						// discards the edits.
						windowManager.SetMiniMessageSelect2((int)BALLOONCHARA.SYSTEM_B, 124);
						soundCTRL.Audio_StopVoice();
						soundCTRL.Audio_StopSE(3);
						soundCTRL.Audio_PlaySE(StSound.SE_CANCEL_A);
						gameTitleMode = 4200;
					}
					else
					{
						wk2 = windowManager.GetCursolWork(58, 1);
						// 「保存」
						if (wk2 == 9)
						{
							// Row 9 commits the edited key type from editor_Config_PAD1, then mode
							// 4300 writes the backup.
							systemSaveData.config_KeyType = systemSaveData.editor_Config_PAD1;
							systemSaveData.editor_Config_PAD1 = 0;
							transitionCTRL.SetSimpleSpriteAnime(-1, 25);
							soundCTRL.Audio_StopVoice();
							soundCTRL.Audio_StopSE(3);
							soundCTRL.Audio_PlaySE(StSound.SE_CHECK_OK_L);
							messageWait = 10;
							gameTitleMode = 4300;
						}
						else
						{
							switch (wk2)
							{
							case 2: // ボイスのサンプル再生
								// Row 2 plays a sample voice. The character number is looked up
								// from one fixed name for game 2 and another for any other
								// selection. Its sprite file name is parsed with int.Parse as the
								// voice number, which throws on non-numeric text. Random.Range(0,
								// 2) with ints gives 0 or 1, so voice 100 or 101 plays.
								if (gameSystemWork.gameSelect != 2)
								{
									wk = unitManager.GetCharactorNumber( "レディン" );
								}
								else
								{
									wk = unitManager.GetCharactorNumber( "エルウィン" );
								}
								wk2 = int.Parse(unitManager.GetCharactorSpriteFileName(wk));
								timer = Random.Range(0, 2);
								soundCTRL.Audio_StopVoice();
								soundCTRL.Audio_PlaySystemVoice(wk2, 100 + timer, 0);
								break;
							case 3: // ＢＧＭのサンプル再生
								// Row 3 plays the sample for the current BGM type as an SE at
								// BGM_BGMTYPE_SAMPLETOP + type; example: type 2 plays SAMPLETOP +
								// 2.
								wk = systemSaveData.config_BGMtype;
								soundCTRL.Audio_StopSE(3);
								soundCTRL.Audio_PlaySE(StSound.BGM_BGMTYPE_SAMPLETOP + wk);
								messageWait = 30;
								break;
							case 8: // 「デフォルトに戻す」
								// Row 8 resets every setting to its default and applies the
								// volumes at once; nothing is written until row 9 saves.
								systemSaveData.config_SEVolume = 3;
								systemSaveData.config_BGMVolume = 3;
								systemSaveData.config_VoiceVolume = 3;
								systemSaveData.config_BGMtype = 0;
								systemSaveData.config_MessageSpeed = 0;
								systemSaveData.config_BattleSkip = 0;
								systemSaveData.config_KeyType = 0;
								systemSaveData.editor_Config_PAD1 = 0;
								systemSaveData.config_LanguageType = 0;
								systemSaveData.config_ClassicMode = 0;
								windowManager.ChangeConfigWindow(58);
								//
								soundCTRL.Audio_VolumeSE(systemSaveData.config_SEVolume);
								soundCTRL.Audio_VolumeBGM(systemSaveData.config_BGMVolume);
								soundCTRL.Audio_VolumeVOICE(systemSaveData.config_VoiceVolume);
								soundCTRL.Audio_PlaySE(StSound.SE_CHECK_OK_M);
								break;
							}
						}
					}
				}
			}
			break;
		case 4200:
			wk = SelectorSub( 0 );
			if (wk > -1)
			{
				if (wk == 0)
				{
					soundCTRL.Audio_PlaySE( StSound.SE_CANCEL_A );
					gameTitleMode = 4100;
				}
				else
				{
					// 改変したデータを元に戻す
					systemSaveData.config_SEVolume = tempavedata.config_SEVolume;
					// Discarding restores the snapshot, reapplies the volumes and goes to 4320
					// without saving.
					systemSaveData.config_BGMVolume = tempavedata.config_BGMVolume;
					systemSaveData.config_VoiceVolume = tempavedata.config_VoiceVolume;
					systemSaveData.config_BGMtype = tempavedata.config_BGMtype;
					systemSaveData.config_MessageSpeed = tempavedata.config_MessageSpeed;
					systemSaveData.config_BattleSkip = tempavedata.config_BattleSkip;
					systemSaveData.config_KeyType = tempavedata.config_KeyType;
					systemSaveData.editor_Config_PAD1 = 0;
					systemSaveData.config_LanguageType = tempavedata.config_LanguageType;
					systemSaveData.config_ClassicMode = tempavedata.config_ClassicMode;
					soundCTRL.Audio_VolumeSE(systemSaveData.config_SEVolume);
					soundCTRL.Audio_VolumeBGM(systemSaveData.config_BGMVolume);
					soundCTRL.Audio_VolumeVOICE(systemSaveData.config_VoiceVolume);
					gameTitleMode = 4320;
				}
			}
			break;

		case 4300:
			// Saves; mode 4320 then plays NG on a save error, removes the black sprite, and 4350
			// reloads whatever changed.
			_sysCTRL.Save_SystemBackupData();
			messageWait = 10;
			gameTitleMode = 4320;
			break;
		case 4320:
			if (_sysCTRL.CheckBackupDataSaveError())
			{
				soundCTRL.Audio_PlaySE(StSound.SE_CHECK_NG);
			}
			transitionCTRL.DeleteSimpleSpriteAnime();

			gameTitleMode = 4350;
			break;
		case 4350:
			// Compared with the mode-4000 snapshot: a changed ClassicMode switches the character
			// graphic path. A changed BGM type unloads the BGM asset bundle, selects the new type
			// and starts loading it.
			if ( systemSaveData.config_ClassicMode != tempavedata.config_ClassicMode )
			{
				windowManager.SetCharactorGraphicPath(systemSaveData.config_ClassicMode);
			}
			if ( systemSaveData.config_BGMtype != tempavedata.config_BGMtype )
			{
				// 勝手にブラックアウト
				transitionCTRL.SetSimpleSpriteAnime( -1, 24 );
				StWork.assetBundlesCTRL.UnLoad_AssetBundle_Sound_BGM();
				StWork.assetBundlesCTRL.SetAssetBundle_BGM_Type( systemSaveData.config_BGMtype );
				StWork.assetBundlesCTRL.LoadAssetBundleSoundBGM();
				gameTitleMode = 4400;
			}
			else
			{
				gameTitleMode = 4500;
			}
			break;
		case 4400:
			// A nonzero GetLoadFlag means the bundle is still loading. The black sprite stays
			// until the flag reads 0; then the BGM is reloaded and replayed.
			if ( StWork.assetBundlesCTRL.GetLoadFlag() != 0 )
			{
				//ブラックアウトしながら、ロード待つ
			}
			else
			{
				soundCTRL.Audio_BGM_Load();
				soundCTRL.Audio_RePlayBGM();
				transitionCTRL.DeleteSimpleSpriteAnime();
				gameTitleMode = 4500;
			}
			break;
		case 4500:
			// Fades out. Mode 4600 then closes the config window, restores the game selection
			// menu, fades in and returns to 2300.
			gameTitleModePhase = 2000;

			transitionCTRL.SetTransitionAnime(0, 2);
			gameTitleMode = 4600;
			break;
		case 4600:
			windowManager.CloseConfigWindow();
			windowManager.SetTitleSelect(2);
			//
			gameTitleModePhase = 0;
			transitionCTRL.SetTransitionAnime(0, 0);
			gameTitleMode = 2300;
			break;
		case 4900:
			// Closes the menus and parks in 5000, whose case does nothing until the mode is
			// changed from outside.
			windowManager.CloseSaveLoadMenuEnter();
			windowManager.CloseTitleSelect();
			// ジャンプ
			gameTitleMode = 5000;//シナリオ選択画面
			break;
		case 5000:
			break;

		//-------------------------------------------------------------

		case 5100:
		case 5110:
			// Applies chapter choice 1, which skipped the save load in modes 3600 and 3640. Mode
			// 5100 also fades in and removes the black sprite; 5110 skips both.
			if ( loopModeSelect == 1 )
			{
				gameSystemWork.sysData2 = loopModeCount;
				gameSystemWork.sysData3 = 2;
			}
			if ( gameTitleMode == 5100 )
			{
				//
				gameTitleModePhase = 0;
				transitionCTRL.SetTransitionAnime(0, 0);
				//
				transitionCTRL.DeleteSimpleSpriteAnime();
			}
			//--------------
			if ( gameSystemWork.gameSelect == 1 )
			{
				// Game 1 looks up one fixed character name and game 2 another. That character's
				// unit becomes playerCharaCTRL, which receives the learned magic, skills and
				// items. A lookup below 0 leaves it null.
				wk = unitManager.GetCharactorNumber( "レディン" );
				soundCTRL.Audio_PlayBGM( StSound.BGM_LANG1_QUESTION );
			}
			else
			{
				wk = unitManager.GetCharactorNumber( "エルウィン" );
				soundCTRL.Audio_PlayBGM( StSound.BGM_LANG2_QUESTION );
			}
			playerCharaCTRL = null;
			if (wk >= 0)
			{
				wk2 = unitManager.SearchWorkIndexFromCharaID( wk );
				playerCharaCTRL = unitManager.GetUnitCTRL(wk2);
			}
			//
			questionSkillPointA = 0;
			questionSkillPointB = 0;
			questionSkillPointC = 0;
			questionSkillPointD = 0;
			questionItemPointA = 0;
			questionItemPointB = 0;
			questionItemPointC = 0;
			questionItemPointD = 0;
			questionItemPointE = 0;
			questionItemPointF = 0;
			//
			windowManager.SetTitleQuestion();
			//
			eyeTimer = 0;
			mouseTimer = 0;
			faceAnimeFlag = 0;
			//
			if (StWork.systemSaveData.config_ClassicMode == 0 || StWork.systemSaveData.config_ClassicMode == 2)
			{
				charaAnimeEye = windowManager.ChangeTitleQuestionAnime(5);
				charaAnimeMouth = windowManager.ChangeTitleQuestionAnime(6);
			}
			else // 必ず 1 になるものだけど、一応書いておく
			{
				charaAnimeEye = windowManager.ChangeTitleQuestionAnime(7);
				charaAnimeMouth = windowManager.ChangeTitleQuestionAnime(8);
			}
			// Both clips restart from their first frame; the face block at the end of Update_Main
			// keeps them running while the mode is 5200–5499.
			charaAnimeEye.Play("Eye", 0, 0);
			charaAnimeMouth.Play("Mouth", 0, 0);
			//
			textCount = 0;
			messageWait = 0;
			//
			messageIndex = 0;

			gameTitleMode = 5150;
			//
			if ( StDebug.bootOption == (int)BOOTOPTION.TAIKEN_USEDATA1 )
			{
				// Under TAIKEN_USEDATA1 the questions start at a fixed later index, 26 for game 1
				// and 36 for game 2, instead of 0.
				if (gameSystemWork.gameSelect == 1)
				{
					messageIndex = 26;
				}
				else
				{
					messageIndex = 36;
				}
			}

			break;
		case 5150:
			// Waits until question animation 3 reports 1 or more before the first question is
			// shown.
			if (windowManager.CheckTitleQuestionAnimeTimer(3) >= 1f)
			{
				gameTitleMode = 5200;
			}
			break;

		//***
		case 5200:
			textCount = 0;
			messageWait = 2;
			//
			wk = messageIndex;
			// Type 3 entries are three-way choices. Their texts come from select at language × 3 +
			// 0, 1 and 2; example: language 1 uses entries 3, 4 and 5.
			if (titleQuestionData[wk].dataType == 3)
			{
				windowManager.ChangeTitleQuestionText(0, titleQuestionData[wk].select[StWork.selectLanguage * 3]);
				windowManager.ChangeTitleQuestionText(1, titleQuestionData[wk].select[StWork.selectLanguage * 3 + 1]);
				windowManager.ChangeTitleQuestionText(2, titleQuestionData[wk].select[StWork.selectLanguage * 3 + 2]);
			}
			//
			windowManager.ChangeTitleQuestionText(3, string.Empty);
			windowManager.ChangeTitleQuestionText(4, string.Empty);
			// A voice file name longer than four characters counts as having a voice. It plays
			// only when the voice volume is 1 or more, and faceAnimeFlag records ANIME or MOVIE.
			if (titleQuestionData[wk].voiceFileName.Length > 4)
			{
				if (systemSaveData.config_VoiceVolume >= 1)
				{
					soundCTRL.Audio_PlayVoice(titleQuestionData[wk].voiceFileName, 1);
				}
				faceAnimeFlag = (int)CHARA_FACE_ANIME.ANIME;
			}
			else
			{
				faceAnimeFlag = (int)CHARA_FACE_ANIME.MOVIE;
			}
			gameTitleMode = 5300;
			break;
		case 5300:
			wk = messageIndex;
			if (push2Button == 1 ||  push4Button == 1)
			{
				// A button press skips the typewriter and shows the whole message; English text is
				// wrapped in a centre-align tag.
				if (titleQuestionData[wk].dataType == 3)
				{
					windowManager.ChangeTitleQuestionText(5, string.Empty);
				}
				if (StWork.selectLanguage == (int)LANGUAGE_TYPE.ENGLISH)
				{
					windowManager.ChangeTitleQuestionText(3, "<align=\"center\">" + titleQuestionData[wk].message[StWork.selectLanguage] + "</align>");
				}
				else
				{
					windowManager.ChangeTitleQuestionText(3, titleQuestionData[wk].message[StWork.selectLanguage]);
				}
				// textCount is set to the full length, so the message counts as finished.
				textCount = titleQuestionData[wk].message[StWork.selectLanguage].Length;
				messageWait = 20;
				gameTitleMode = 5400;
			}
			else
			{
				string tmp;
				if (messageWait == 0)
				{
					// Each step first skips spaces and full-width spaces at textCount, shows the
					// first textCount characters, then advances by one and waits six frames.
					// Example with "A B": the steps show "", then "A " (the space costs no extra
					// step), then "A B". At textCount 4, past length 3, the message ends and 5400
					// starts.
					if (textCount <= titleQuestionData[wk].message[StWork.selectLanguage].Length) //すべての文字を送りきるまで代入する
					{
						timer = titleQuestionData[wk].message[StWork.selectLanguage].Length; //文字数 
						wk2 = textCount; //文字送り用 何文字目を送ってるかを判別する
						for (; wk2 < timer; wk2++)
						{
							if (titleQuestionData[wk].message[StWork.selectLanguage][wk2] == ' ' || titleQuestionData[wk].message[StWork.selectLanguage][wk2] == '　') //半角全角含めて" "か"　"が来た場合無視して次のカウントに最初から回す
							{
							textCount++;
							}
							else
							{
							break;
							}
						}
						if (StWork.selectLanguage == (int)LANGUAGE_TYPE.ENGLISH)
						{
							tmp = "<align=\"center\">" + titleQuestionData[wk].message[StWork.selectLanguage].Substring(0, textCount) + "</align>";
						}
						else
						{
							tmp = titleQuestionData[wk].message[StWork.selectLanguage].Substring(0, textCount);
						}
						windowManager.ChangeTitleQuestionText(3, tmp);
						textCount++;
						messageWait = 6;
					}
					else
					{
						if (titleQuestionData[wk].dataType == 3)
						{
							windowManager.ChangeTitleQuestionText(5, string.Empty);
						}
						messageWait = 20;
						gameTitleMode = 5400;
					}
				}
				else
				{
					messageWait--;
				}
			}
			break;
		case 5400:
			wk2 = messageIndex;
			// Choice questions wait for question animation 4 to finish before the cursor on window
			// 57 moves; the break leaves the switch for this frame.
			if (titleQuestionData[wk2].dataType == 3)
			{
				if (windowManager.CheckTitleQuestionAnimeTimer( 4 ) < 1)
				{
					break;
				}
				wk = windowManager.CursolMove(57, 57, 0);
			}
			if (push2Button == 1)
			{
				windowManager.ChangeTitleQuestionText(4, string.Empty);
				//
				if (titleQuestionData[wk2].dataType == 3)
				{
					//
					wk = windowManager.GetCursolWork(57, 1);
					soundCTRL.Audio_PlaySE(StSound.SE_CHECK_OK_M);
					//次メッセージへ
					if (wk == 0)
					{
						// Cursor row 0, 1 or 2 picks next1, next2 or next3. The same row is also
						// the index into each per-choice point array and into getMagic below; a
						// getMagic entry below 0 teaches nothing.
						messageIndex = titleQuestionData[wk2].next1;
					}
					if (wk == 1)
					{
						messageIndex = titleQuestionData[wk2].next2;
					}
					if (wk == 2)
					{
						messageIndex = titleQuestionData[wk2].next3;
					}
					//
					questionSkillPointA += titleQuestionData[wk2].skillpointA[wk];
					questionSkillPointB += titleQuestionData[wk2].skillpointB[wk];
					questionSkillPointC += titleQuestionData[wk2].skillpointC[wk];
					questionSkillPointD += titleQuestionData[wk2].skillpointD[wk];
					questionItemPointA += titleQuestionData[wk2].itempointA[wk];
					questionItemPointB += titleQuestionData[wk2].itempointB[wk];
					questionItemPointC += titleQuestionData[wk2].itempointC[wk];
					questionItemPointD += titleQuestionData[wk2].itempointD[wk];
					questionItemPointE += titleQuestionData[wk2].itempointE[wk];
					questionItemPointF += titleQuestionData[wk2].itempointF[wk];
					if (titleQuestionData[wk2].getMagic[wk] >= 0)
					{
						playerCharaCTRL.LearnMagic(titleQuestionData[wk2].getMagic[wk]);
					}
				}
				else
				{
					wk = messageIndex;
					// Type 0 entries run in sequence: the index moves on by one. The following
					// entry is skipped too when it is type 1 and game 2 is selected. Other
					// non-choice types jump to next1.
					if (titleQuestionData[wk].dataType == 0)
					{
						// Under TAIKEN_USEDATA1, a type 0 entry whose next1 is below 0 ends the
						// questions; otherwise the index moves on by one with no type check.
						if ( StDebug.bootOption == (int)BOOTOPTION.TAIKEN_USEDATA1 )// アセンブル時飛ばす
						{
							if (titleQuestionData[wk].next1 <= -1)
							{
								messageIndex = -1;
							}
							else
							{
								messageIndex++;
							}
						}
						else
						{
							messageIndex++;
							wk = messageIndex;
							if (titleQuestionData[wk].dataType >= 1 && titleQuestionData[wk].dataType <= 2)
							{
								if (titleQuestionData[wk].dataType == 1 && gameSystemWork.gameSelect == 2)
								{
									messageIndex++;
								}
							}
						}
					}
					else
					{
						messageIndex = titleQuestionData[wk].next1;
					}
				}
				//
				//事前に代入している次のメッセージが存在してなかったらタイトルに飛ばすのはここでやる
				if (messageIndex <= -1)
				{
					// An index of -1 or less leads to the rewards in 5500; otherwise 5200 shows
					// the next question.
					gameTitleMode = 5500;
				}
				else
				{
					gameTitleMode = 5200;
				}
			}
			break;
		case 5500:
			soundCTRL.Audio_StopVoice();
			//
			//システム看板娘モード
			if ( StDebug.bootOption == (int)BOOTOPTION.TAIKEN_USEDATA1 )
			{
				// Under TAIKEN_USEDATA1 the answers grant nothing. Preset money, items and
				// equipment are applied instead, plus levels and class points for game 2, and the
				// questions close through 7000.
				if (gameSystemWork.gameSelect == 1)
				{
                	StWork.AddMoney(StData.TAIKEN_LANG1_PRESET_MONEY);
					//
					wk = StData.charactorPresetList1.Length / 4;
					// The preset list is read in groups of four: a character name and three item
					// keys. Example: a list of 12 entries covers 3 characters. Names that do not
					// resolve to a unit are skipped.
					for (timer = 0; timer < wk; timer++)
					{
						wk2 = unitManager.GetCharactorNumber(StData.charactorPresetList1[timer * 4]);
						if (wk2 <= -1)
						{
							continue;
						}
						wk2 = unitManager.SearchWorkIndexFromCharaID(wk2);
						if (wk2 <= -1)
						{
							continue;
						}
						unitManager.AddItem(unitManager.GetItemID(StData.charactorPresetList1[timer * 4 + 1]));
						unitManager.AddItem(unitManager.GetItemID(StData.charactorPresetList1[timer * 4 + 2]));
						unitManager.AddItem(unitManager.GetItemID(StData.charactorPresetList1[timer * 4 + 3]));
						playerCharaCTRL = unitManager.GetUnitCTRL(wk2);
						playerCharaCTRL.EquipItem(0, unitManager.GetItemID(StData.charactorPresetList1[timer * 4 + 1]));
						playerCharaCTRL.EquipItem(1, unitManager.GetItemID(StData.charactorPresetList1[timer * 4 + 2]));
						playerCharaCTRL.EquipItem(2, unitManager.GetItemID(StData.charactorPresetList1[timer * 4 + 3]));
					}
				}
				else
				{
                	StWork.AddMoney(StData.TAIKEN_LANG2_PRESET_MONEY);
					//
					wk = StData.charactorPresetList2.Length / 4;
					for (timer = 0; timer < wk; timer++)
					{
						wk2 = unitManager.GetCharactorNumber(StData.charactorPresetList2[timer * 4]);
						if (wk2 <= -1)
						{
							continue;
						}
						wk2 = unitManager.SearchWorkIndexFromCharaID(wk2);
						if (wk2 <= -1)
						{
							continue;
						}
						unitManager.AddItem(unitManager.GetItemID(StData.charactorPresetList2[timer * 4 + 1]));
						unitManager.AddItem(unitManager.GetItemID(StData.charactorPresetList2[timer * 4 + 2]));
						unitManager.AddItem(unitManager.GetItemID(StData.charactorPresetList2[timer * 4 + 3]));
						playerCharaCTRL = unitManager.GetUnitCTRL(wk2);
						playerCharaCTRL.EquipItem(0, unitManager.GetItemID(StData.charactorPresetList2[timer * 4 + 1]));
						playerCharaCTRL.EquipItem(1, unitManager.GetItemID(StData.charactorPresetList2[timer * 4 + 2]));
						playerCharaCTRL.EquipItem(2, unitManager.GetItemID(StData.charactorPresetList2[timer * 4 + 3]));
						// The first three game 2 presets also take a level and class points from
						// charactorPresetListLevel2, read in pairs; example: the third preset uses
						// entries 4 and 5.
						if (timer < 3)// levelとcp
						{
							playerCharaCTRL.SetLevel(StData.charactorPresetListLevel2[timer * 2]);
							playerCharaCTRL.AddClassPoint(StData.charactorPresetListLevel2[timer * 2 + 1]);
						}
					}
					//
					gameSystemWork.scenarioNumber = (int)USEDATA_ID.BLACK;
					// Game 2 presets also fix the scenario to BLACK with the route NONE, A, B and
					// route index 3.
					gameSystemWork.scenarioRoute[0] = (int)BLACK_ROUTE.NONE;
					gameSystemWork.scenarioRoute[1] = (int)BLACK_ROUTE.A;
					gameSystemWork.scenarioRoute[2] = (int)BLACK_ROUTE.B;
					gameSystemWork.scenarioRouteIndex = 3;
				}
				windowManager.CloseSystemMessageWindow();
				windowManager.ChangeTitleQuestionAnime("Out");
				gameTitleMode = 7000;
			}
			else
			{
				//スキルと初期アイテムを割り振っていく
				// 念のため修正
				if (questionSkillPointA <= -1) { questionSkillPointA = 0; }
				// Each point total is clamped to 0..3 before it is used as a reward index;
				// example: A 5 and B -2 read skillRewardA[3, 0].
				if (questionSkillPointA >= 4) { questionSkillPointA = 3; }
				if (questionSkillPointB <= -1) { questionSkillPointB = 0; }
				if (questionSkillPointB >= 4) { questionSkillPointB = 3; }
				if (questionSkillPointC <= -1) { questionSkillPointC = 0; }
				if (questionSkillPointC >= 4) { questionSkillPointC = 3; }
				if (questionSkillPointD <= -1) { questionSkillPointD = 0; }
				if (questionSkillPointD >= 4) { questionSkillPointD = 3; }
				if (questionItemPointA <= -1) { questionItemPointA = 0; }
				if (questionItemPointA >= 4) { questionItemPointA = 3; }
				if (questionItemPointB <= -1) { questionItemPointB = 0; }
				if (questionItemPointB >= 4) { questionItemPointB = 3; }
				if (questionItemPointC <= -1) { questionItemPointC = 0; }
				if (questionItemPointC >= 4) { questionItemPointC = 3; }
				if (questionItemPointD <= -1) { questionItemPointD = 0; }
				if (questionItemPointD >= 4) { questionItemPointD = 3; }
				if (questionItemPointE <= -1) { questionItemPointE = 0; }
				if (questionItemPointE >= 4) { questionItemPointE = 3; }
				if (questionItemPointF <= -1) { questionItemPointF = 0; }
				if (questionItemPointF >= 4) { questionItemPointF = 3; }
				//
				timer = 0;
				// Skills fill selection slots in order: the first granted skill takes slot 0 and
				// the next takes slot 1. If skillRewardA grants nothing, the skillRewardB skill
				// takes slot 0.
				wk = questionSkillPointA;
				wk2 = questionSkillPointB;
				if (titleQuestionRewardData.skillRewardA[wk, wk2] >= 0)
				{
					Debug.Log(" ■ LearnSkill : titleQuestionRewardData.skillRewardA[" + wk + "," + wk2 + "]=" + titleQuestionRewardData.skillRewardA[wk, wk2]);
					playerCharaCTRL.LearnSkill( titleQuestionRewardData.skillRewardA[wk, wk2] );
					playerCharaCTRL.SetSkillSelect( timer, titleQuestionRewardData.skillRewardA[wk, wk2] );
					timer++;
				}
				//
				wk = questionSkillPointC;
				wk2 = questionSkillPointD;
				if (titleQuestionRewardData.skillRewardB[wk, wk2] >= 0)
				{
					Debug.Log(" ■ LearnSkill : titleQuestionRewardData.skillRewardB[" + wk + "," + wk2 + "]=" + titleQuestionRewardData.skillRewardB[wk, wk2]);
					playerCharaCTRL.LearnSkill( titleQuestionRewardData.skillRewardB[wk, wk2] );
					playerCharaCTRL.SetSkillSelect( timer, titleQuestionRewardData.skillRewardB[wk, wk2] );
					timer++;
				}
				//
				wk = questionItemPointA;
				wk2 = questionItemPointB;
				if (titleQuestionRewardData.itemRewardA[wk, wk2] >= 0)
				{
					Debug.Log(" ■ GetItem : titleQuestionRewardData.itemRewardA[" + wk + "," + wk2 + "]=" + titleQuestionRewardData.itemRewardA[wk, wk2]);
					unitManager.AddItem( titleQuestionRewardData.itemRewardA[wk, wk2] );
					// Items go into the stock and are equipped in fixed slots: reward A in slot 0,
					// B in slot 1 and C in slot 2.
					playerCharaCTRL.EquipItem( (int)UnitCTRL.EQUIP_ITEM_SLOT.SLOT_0, titleQuestionRewardData.itemRewardA[wk, wk2] );
				}
				//
				wk = questionItemPointC;
				wk2 = questionItemPointD;
				if (titleQuestionRewardData.itemRewardB[wk, wk2] >= 0)
				{
					Debug.Log(" ■ GetItem : titleQuestionRewardData.itemRewardB[" + wk + "," + wk2 + "]=" + titleQuestionRewardData.itemRewardB[wk, wk2]);
					unitManager.AddItem( titleQuestionRewardData.itemRewardB[wk, wk2] );
					playerCharaCTRL.EquipItem( (int)UnitCTRL.EQUIP_ITEM_SLOT.SLOT_1, titleQuestionRewardData.itemRewardB[wk, wk2] );
				}
				//
				wk = questionItemPointE;
				wk2 = questionItemPointF;
				if (titleQuestionRewardData.itemRewardC[wk, wk2] >= 0)
				{
					Debug.Log(" ■ GetItem : titleQuestionRewardData.itemRewardC[" + wk + "," + wk2 + "]=" + titleQuestionRewardData.itemRewardC[wk, wk2]);
					unitManager.AddItem( titleQuestionRewardData.itemRewardC[wk, wk2] );
					playerCharaCTRL.EquipItem( (int)UnitCTRL.EQUIP_ITEM_SLOT.SLOT_2, titleQuestionRewardData.itemRewardC[wk, wk2] );
				}
				//
				windowManager.ChangeTitleQuestionText(10, string.Empty);
				// Shows the resulting character info; mode 5600 waits for any button, then opens
				// the three-way menu 115.
				windowManager.SetCommanderInfo(null, 0, 0, playerCharaCTRL);
				gameTitleMode = 5600;
			}
			break;

		//***
		case 5600:
			if (push2Button == 1 || push4Button == 1)
			{
				soundCTRL.Audio_PlaySE(StSound.SE_CHECK_OK_M);
				windowManager.SetSystemMessageSelect3(115,1);
				gameTitleMode = 5700;
			}
			break;
		case 5700:
			// Row 0 closes the questions and waits in 5800, which parks in 9000. Row 1 asks
			// follow-up 145 in 5900. Row 2 drops the game choice, fades out and also waits in
			// 5800. Every row stops the voice and closes the commander info.
			wk = windowManager.CursolMove(14, 14, 0);
			if (push2Button == 1)
			{
				wk = windowManager.GetCursolWork(14, 1);
				windowManager.CloseSystemMessageWindow();
				switch (wk)
				{
				case 0:
					windowManager.ChangeTitleQuestionAnime("Out");
					gameTitleMode = 5800;
					break;
				case 1:
					windowManager.SetSystemMessageSelectL2(0, 145, string.Empty, 0, 0);
					gameTitleMode = 5900;
					break;
				case 2:
					gameSystemWork.gameSelect = 0;
					gameModeSelected = 0;
					gameTitleModePhase = 2000;
					transitionCTRL.SetTransitionAnime(0, 2);
					soundCTRL.Audio_PlayBGM(-1, 2);
					gameTitleMode = 5800;
					break;
				}
				//
				soundCTRL.Audio_StopVoice();
				windowManager.CloseCommanderInfo();
				soundCTRL.Audio_PlaySE(StSound.SE_CHECK_OK_L);
			}
			break;

		//***
		case 5800:
			if (windowManager.CheckTitleQuestionAnimeTimer(3) >= 1f)
			{
				gameTitleMode = 9000;
			}
			break;
		case 5900:
			wk = windowManager.CursolMove(13, 13, 0);
			if (push2Button == 1)
			{
				wk = windowManager.GetCursolWork(13, 1);

               	gameSystemWork.sysData0_USEDLC = (int)DLC_INDEX.NONE; // 看板娘モードに入ったDLCを必要になったら保存する変数、使わなくても初期化。
				// Row 0 grants the game's bonus money and five bonus items, and gives class points
				// to each listed character that resolves to a unit; other rows grant nothing.
				if (wk == 0)
				{
					if (gameSystemWork.gameSelect == 1)
					{
                        // ゲームスタートの主人公ボーナスを入れているが、
                        // 看板娘モードを持ってるユーザしか見れないので、問題なし
                    	StWork.AddMoney(StData.DLC_LANG1_BONUS_MONEY);
						//
						unitManager.AddItem(unitManager.GetItemID(StData.DLC_LANG1_BONUS_ITEM1));
						unitManager.AddItem(unitManager.GetItemID(StData.DLC_LANG1_BONUS_ITEM2));
						unitManager.AddItem(unitManager.GetItemID(StData.DLC_LANG1_BONUS_ITEM3));
						unitManager.AddItem(unitManager.GetItemID(StData.DLC_LANG1_BONUS_ITEM4));
						unitManager.AddItem(unitManager.GetItemID(StData.DLC_LANG1_BONUS_ITEM5));
						//
						wk = StData.charactorBonusList1.Length;
						for (timer = 0; timer < wk; timer++)
						{
							wk2 = unitManager.GetCharactorNumber(StData.charactorBonusList1[timer]);
							if (wk2 <= -1)
							{
								continue;
							}
							wk2 = unitManager.SearchWorkIndexFromCharaID(wk2);
							if (wk2 <= -1)
							{
								continue;
							}
							playerCharaCTRL = unitManager.GetUnitCTRL(wk2);
							playerCharaCTRL.AddClassPoint(StData.DLC_LANG1_BONUS_CP);
						}
					}
					else
					{

                        // ゲームスタートの主人公ボーナスを入れているが、
                        // 看板娘モードを持ってるユーザしか見れないので、問題なし
                    	StWork.AddMoney(StData.DLC_LANG2_BONUS_MONEY);
						//
						unitManager.AddItem(unitManager.GetItemID(StData.DLC_LANG2_BONUS_ITEM1));
						unitManager.AddItem(unitManager.GetItemID(StData.DLC_LANG2_BONUS_ITEM2));
						unitManager.AddItem(unitManager.GetItemID(StData.DLC_LANG2_BONUS_ITEM3));
						unitManager.AddItem(unitManager.GetItemID(StData.DLC_LANG2_BONUS_ITEM4));
						unitManager.AddItem(unitManager.GetItemID(StData.DLC_LANG2_BONUS_ITEM5));
						//
						wk = StData.charactorBonusList2.Length;
						for (timer = 0; timer < wk; timer++)
						{
							wk2 = unitManager.GetCharactorNumber(StData.charactorBonusList2[timer]);
							if (wk2 <= -1)
							{
								continue;
							}
							wk2 = unitManager.SearchWorkIndexFromCharaID(wk2);
							if (wk2 <= -1)
							{
								continue;
							}
							playerCharaCTRL = unitManager.GetUnitCTRL(wk2);
							playerCharaCTRL.AddClassPoint(StData.DLC_LANG2_BONUS_CP);
						}
					}
				}
				soundCTRL.Audio_PlaySE( StSound.SE_CHECK_OK_L );
				windowManager.CloseSystemMessageWindow();
				gameTitleMode = 6000;
			}

			break;
		case 6000:
			// The second offer (message 175) appears only when that content flag reads DOWNLOAD;
			// otherwise the question window plays its closing animation and 7000 finishes.
			if ( StWork.addContentCTRL.Get_ContentFlag( StWork.ADDCONTENTS_NUM_8_TAIKEN ) == (int)CONTENT_FLAG.DOWNLOAD )
			{
				windowManager.SetSystemMessageSelectL2(0, 175, string.Empty, 0, 0);
				//
				gameTitleMode = 6100;
			}
			else
			{
				windowManager.ChangeTitleQuestionAnime("Out");
				//
				gameTitleMode = 7000;
			}
			break;

		//***
		case 6100:
			wk = windowManager.CursolMove(13, 13, 0);
			if (push2Button == 1)
			{
				wk = windowManager.GetCursolWork(13, 1);

				// Row 0 grants the TAIKENSAVE bonus money and class points for the chosen game,
				// with no items.
				if (wk == 0)
				{
					if (gameSystemWork.gameSelect == 1)
					{
                        // ゲームスタートの主人公ボーナスを入れているが、
                        // 看板娘モードを持ってるユーザしか見れないので、問題なし
                        StWork.AddMoney(StData.TAIKENSAVE_LANG1_BONUS_MONEY);
						//
						wk = StData.charactorBonusList1.Length;
						for (timer = 0; timer < wk; timer++)
						{
							wk2 = unitManager.GetCharactorNumber(StData.charactorBonusList1[timer]);
							if (wk2 <= -1)
							{
								continue;
							}
							wk2 = unitManager.SearchWorkIndexFromCharaID(wk2);
							if (wk2 <= -1)
							{
								continue;
							}
							playerCharaCTRL = unitManager.GetUnitCTRL(wk2);
							playerCharaCTRL.AddClassPoint(StData.TAIKENSAVE_LANG1_BONUS_CP);
						}
					}
					else
					{

                        // ゲームスタートの主人公ボーナスを入れているが、
                        // 看板娘モードを持ってるユーザしか見れないので、問題なし
                        StWork.AddMoney(StData.TAIKENSAVE_LANG2_BONUS_MONEY);
						//
						wk = StData.charactorBonusList2.Length;
						for (timer = 0; timer < wk; timer++)
						{
							wk2 = unitManager.GetCharactorNumber(StData.charactorBonusList2[timer]);
							if (wk2 <= -1)
							{
								continue;
							}
							wk2 = unitManager.SearchWorkIndexFromCharaID(wk2);
							if (wk2 <= -1)
							{
								continue;
							}
							playerCharaCTRL = unitManager.GetUnitCTRL(wk2);
							playerCharaCTRL.AddClassPoint(StData.TAIKENSAVE_LANG2_BONUS_CP);
						}
					}
				}
				soundCTRL.Audio_PlaySE( StSound.SE_CHECK_OK_L );
				windowManager.ChangeTitleQuestionAnime("Out");
				windowManager.CloseSystemMessageWindow();
				gameTitleMode = 7000;
			}

			break;

		//-------------------------------------------------------------
		case 7000:
			// Once the closing animation ends, starts a fade-out and calls Audio_PlayBGM(-1, 2).
			// Mode 7100 then closes the question window and returns -1.
			if (windowManager.CheckTitleQuestionAnimeTimer(3) >= 1f)
			{
				gameTitleModePhase = 2000;
				transitionCTRL.SetTransitionAnime(0, 2);
				soundCTRL.Audio_PlayBGM(-1, 2);
				gameTitleMode = 7100;
			}
			break;
		case 7100:
			windowManager.CloseTitleQuestion();
			gameTitleMode = -1;
			break;

		//-------------------------------------------------------------
		case 9000:
			// Holding step; nothing happens until the mode is changed from outside.
			break;
		case 9100:
			// タイトル画面に戻す時ここにジャンプ
			if (gameModeSelected <= 0)
			{
				// With no game remembered, the title menu is rebuilt with a fade-in and its BGM,
				// and the flow restarts at 2000.
				gameSystemWork.gameSelect = 0;
				windowManager.CloseTitleQuestion();
				//
				windowManager.SetTitleMenu(LanguageInspect.Inspect());
				gameTitleModePhase = 0;
				transitionCTRL.SetTransitionAnime(0, 0);
				soundCTRL.Audio_PlayBGM( StSound.BGM_LANG_GAMETITLE );
				gameTitleMode = 2000;
			}
			else
			{
				//
				gameSystemWork.gameSelect = gameModeSelected;
				// With a game remembered, gameSelect is restored from gameModeSelected and the
				// mode becomes 5030. That mode has no case here and is returned unchanged.
				gameTitleMode = 5030;
			}
			break;
		}
		// Face animation runs after the switch and only in the question range 5200–5499, so it
		// sees the mode the switch just set.
		if ( gameTitleMode >= 5200 && gameTitleMode < 5500 )
		{
			// Blink: after the eye clip ends, eyeTimer counts down by frame time, and the clip
			// restarts when the timer reaches 0 with a new 0.5–5 second wait. The timer starts at
			// 0, so the first restart follows right after the first clip ends.
			if (charaAnimeEye.GetCurrentAnimatorStateInfo( 0 ).normalizedTime >= 1f)
			{
				eyeTimer -= Time.deltaTime;
				if (eyeTimer <= 0)
				{
					SetCharaAnimationInterval( 0 );
					charaAnimeEye.Play("Eye", 0, 0);
				}
			}
			//

			if (charaAnimeMouth.GetCurrentAnimatorStateInfo( 0 ).normalizedTime >= 1f)
			{
				// Mouth: after its clip ends, the clip restarts at 0–0.2 second intervals while
				// the voice volume reads at least 0.001. Below that it is held at its end with
				// normalized time 1, and faceAnimeFlag becomes NONE.
				if (soundCTRL.Audio_CheckVoicePlaying() == false)
				{
					faceAnimeFlag = (int)CHARA_FACE_ANIME.NONE;
				}
				mouseTimer -= Time.deltaTime;
				if (soundCTRL.Audio_CheckVoiceVolume() >= 0.001f)
				{
					if (mouseTimer <= 0)
					{
						SetCharaAnimationInterval( 1 );
						charaAnimeMouth.Play("Mouth", 0, 0);
					}
				}
				else
				{
					faceAnimeFlag = (int)CHARA_FACE_ANIME.NONE;
					charaAnimeMouth.Play("Mouth", 0, 1);
				}
			}
		}

		//--------------------------------------------

		return gameTitleMode;
	}
}
