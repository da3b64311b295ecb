/*
 * Runs an on-screen, gamepad-driven debug menu for the map screen, plus a few speed-up and
 * shortcut hooks, all through static members that share one data instance. Initialize creates that
 * instance, finds the sound player and sets initflag; SetUpDebug then reads StDebug to decide
 * whether the debug features are on. While they are on, GameDebugKeyOperation watches for START to
 * open the menu and afterwards forwards every frame to SystemDataDebug. SystemDataDebug is a state
 * machine keyed on m_nMapDebugPhase: it builds the text for the current phase and hands it to
 * OnScreenLog, then reads the pad to move that phase's cursor, change values, change units, flags,
 * money or turn, or switch phase. The menu closes when the phase reaches DEBUG_END, when START is
 * pressed again, or after some actions, and the other hooks stay idle while it is open.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The class derives from MonoBehaviour, but every member shown is static. All state therefore
/// lives in the static fields below, and any caller reaches the same single debug session without
/// needing an instance of the component.
/// </summary>
public class MelroroDebug : MonoBehaviour
{
    //-------------------
    // 定数
    //-------------------

    [Serializable]
    public class DEBUG_PROGRESS_TIME
    {
        /// <summary>
        /// Real-time stamp taken by ResetTimeDebugLog; it stays fixed until the next reset.
        /// </summary>
        public float Start_Time;
        /// <summary>
        /// Time of the latest checkpoint. TimeDebugLog measures from here and then moves it
        /// forward.
        /// </summary>
        public float Old_Time;
        /// <summary>
        /// Length in seconds of the most recent interval, kept after logging so that callers can
        /// read it.
        /// </summary>
        public float Process_Time;

        /// <summary>
        /// 経過時間を計測開始
        /// </summary>
        public void ResetTimeDebugLog( string str0 )
        {
            // Uses realtimeSinceStartup, which keeps running regardless of Time.timeScale, so
            // intervals reflect wall-clock time even while the game is slowed or paused.
            Start_Time = Time.realtimeSinceStartup;
            // Setting Old_Time equal to Start_Time makes the first TimeDebugLog after a reset
            // report the time since the reset itself.
            Old_Time = Start_Time;
            // The stamp is printed with five decimals, and str0 is appended after it as a trailing
            // label.
            Debug.Log( "Debug Time Reset : " + (Start_Time).ToString("0.00000") + str0 );
        }

        /// <summary>
        /// 前回からの差分
        /// </summary>
        public void TimeDebugLog( string str0 , string str1 )
        {
            // Interval since the previous checkpoint: a reset at 10.00000 followed by a call at
            // 10.25000 gives 0.25000.
            Process_Time = Time.realtimeSinceStartup - Old_Time;
            // The checkpoint moves to now, so successive calls report consecutive intervals rather
            // than a running total since the reset.
            Old_Time = Time.realtimeSinceStartup;
            // str0 names the step and str1 is appended after the number.
            Debug.Log( str0 + " : " + (Process_Time).ToString("0.00000") + str1 );
        }
    }

    // デバックメニュー内容
    public enum DEBUG_MENU_ENUM
    {
        /// <summary>
        /// These values are cast to int and stored in m_nMapDebugPhase, so their order defines the
        /// phase numbers. DEBUG_END is 0, and reaching it makes SystemDataDebug close the menu on
        /// the same frame.
        /// </summary>
        DEBUG_END ,
        /// <summary>
        /// First screen on the first opening: a yes/no warning. Yes leads to
        /// DEBUG_OPERATION_EXPLANATION; no, or B, ends the menu.
        /// </summary>
        DEBUG_CONFIRMATION ,
        DEBUG_OPERATION_EXPLANATION ,
        /// <summary>
        /// Top menu reached after both yes answers. From here the cursor picks OPEN_DEBUG_MENU or
        /// My_DEBUG_MENU.
        /// </summary>
        MAIN_MENU ,
        OPEN_DEBUG_MENU ,
        /// <summary>
        /// Fifteen-item menu whose items lead to MELRORO_TEST, VOICE_TEST, FLAG_TEST and the
        /// SEA_ANIMAL_FANG to SEAGULL_EGG screens; B from those screens returns here.
        /// </summary>
        My_DEBUG_MENU,
        /// <summary>
        /// Twelve-item menu of bulk unit actions. Items 7 to 11 open KAMO_NO_TE, SAI_NO_TUNO,
        /// HAWK_EYE, EAGLE_EYE and LIZARD_TAIL, and B from each of those comes back here.
        /// </summary>
        MELRORO_TEST,
        VOICE_TEST,
        FLAG_TEST,
        KAMO_NO_TE,
        SAI_NO_TUNO,
        HAWK_EYE,
        EAGLE_EYE,
        LIZARD_TAIL,
        /// <summary>
        /// SEA_ANIMAL_FANG, TANUKINO_SHOP, VULTURE_HEAD and SEAGULL_EGG browse the event, item,
        /// skill and class tables by index, and return to My_DEBUG_MENU on B.
        /// </summary>
        SEA_ANIMAL_FANG,
        TANUKINO_SHOP,
        VULTURE_HEAD,
        SEAGULL_EGG,
        
        MAX,
    }

    // デバック用ワーク
    public class data
    {
        /// <summary>
        /// Master switch set by SetUpDebug. While it is 0, the menu, the shortcut keys and the
        /// speed-up checks all return their neutral result.
        /// </summary>
        public int m_nMainFlag = 0;
        /// <summary>
        /// Set to 1 together with m_nMainFlag when the boot option enables debugging.
        /// </summary>
        public int m_nEditFlag = 0;
        /// <summary>
        /// Enables the R2 checks in BattleSkipButtonCK, MoveWaitButtonCK and MapMainWaitButtonCK.
        /// It is set only when StDebug.speedUp is nonzero at setup.
        /// </summary>
        public int m_nSpeedUpFlag = 0;
        /// <summary>
        /// Frames per second computed by CkFps from the last eight frame times; it stays 0 until
        /// eight frames have been sampled.
        /// </summary>
        public float m_fFpsRate;
        /// <summary>
        /// Ring buffer of the last eight Time.deltaTime values, written at m_nFpsFrame modulo 8.
        /// </summary>
        public float[] m_fFpsdeltaTimes = new float[8];
        /// <summary>
        /// Total number of frames sampled; it gives the ring position and shows when the buffer is
        /// full.
        /// </summary>
        public int m_nFpsFrame;
        /// <summary>
        /// When nonzero, GameDebugKeyOperation, SystemDataDebug, OnScreenLogCursor and
        /// ShortcutKeyOperation all return early, so the map menu stays closed.
        /// </summary>
        public int m_nMapUnitDebugFlag = 0;
        /// <summary>
        /// Becomes 1 once the player accepts the operation explanation. From then on, START opens
        /// straight to MAIN_MENU instead of the warning.
        /// </summary>
        public int m_nContractCompletion = 0;
        /// <summary>
        /// Nonzero while the menu is open. GameDebugKeyOperation then hands every frame to
        /// SystemDataDebug, and ShortcutKeyOperation does nothing.
        /// </summary>
        public int m_nMapSystemDebugFlag = 0;
        /// <summary>
        /// Records which main-menu branch was taken: 0 for OPEN_DEBUG_MENU, 1 for My_DEBUG_MENU.
        /// </summary>
        public int m_nMelroroFlag = 0;
        /// <summary>
        /// Current DEBUG_MENU_ENUM value as an int; both switches in SystemDataDebug dispatch on
        /// it.
        /// </summary>
        public int m_nMapDebugPhase;
        /// <summary>
        /// Cursor on the two-row warning screen, reset to 0 each time START opens the menu.
        /// </summary>
        public int m_nMapDebugConfirmationIndex = 0;
        /// <summary>
        /// Cursor on the two-row explanation screen, reset to 0 when that screen is entered.
        /// </summary>
        public int m_nMapDebugOperationExplanationIndex = 0;
        /// <summary>
        /// Cursor on MAIN_MENU. It is not reset when the menu opens, so reopening keeps the last
        /// choice.
        /// </summary>
        public int m_nMapDebugTopIndex = 0;
        /// <summary>
        /// Cursor shared by OPEN_DEBUG_MENU and My_DEBUG_MENU, reset to 0 when either is entered
        /// from MAIN_MENU.
        /// </summary>
        public int m_nMapDebugIndex;
        /// <summary>
        /// Cursor for third-level screens. TANUKINO_SHOP, VULTURE_HEAD and SEAGULL_EGG also use it
        /// directly as the item, skill or class index.
        /// </summary>
        public int m_nMapDebugSubIndex;
        /// <summary>
        /// Cursor for the unit screens opened from MELRORO_TEST, reset to 0 on entry.
        /// </summary>
        public int m_nMapDebugThaadIndex;
        /// <summary>
        /// Snapshot of the alive units, taken when a unit screen is entered. The unit screens and
        /// GetCursolPosUnit index into it.
        /// </summary>
        public List<UnitCTRL> unitList;
        /// <summary>
        /// Count of unitList at snapshot time; it bounds unitListIndex and the cursor search.
        /// </summary>
        public int unitListMax;
        /// <summary>
        /// Selected unit within unitList, kept in 0 to unitListMax-1 by wrapping.
        /// </summary>
        public int unitListIndex;
        /// <summary>
        /// Target X for KAMO_NO_TE. Row 1 keeps it within 0 to 29, or it is copied from the map
        /// cursor.
        /// </summary>
        public int nextMovePosX;
        /// <summary>
        /// Target Y, handled by row 2 in the same way as nextMovePosX.
        /// </summary>
        public int nextMovePosY;
        /// <summary>
        /// Turn number that My_DEBUG_MENU item 4 applies. It is seeded with the current turn when
        /// START opens the menu and stepped within 1 to 30.
        /// </summary>
        public int m_nMapTrunNumber = 0;
        /// <summary>
        /// Selected variant for MELRORO_TEST item 0, cycled through 0 to 3.
        /// </summary>
        public int m_nThorLevel = 0;
        /// <summary>
        /// Skill (A) choice for MELRORO_TEST item 2, cycled through 0 to 2.
        /// </summary>
        public int m_nCatALevel = 0;
        /// <summary>
        /// Skill (B) choice for MELRORO_TEST item 3, cycled through 0 to 5.
        /// </summary>
        public int m_nCatBLevel = 0;
        /// <summary>
        /// Skill (A) choice for SAI_NO_TUNO row 6, cycled through 0 to 6.
        /// </summary>
        public int m_nCatCLevel = 0;
        /// <summary>
        /// Skill (B) choice for SAI_NO_TUNO row 7, cycled through 0 to 9.
        /// </summary>
        public int m_nCatDLevel = 0;
        /// <summary>
        /// Unit category filter, 0 to 2, compared with GetUnitCategory when MELRORO_TEST items 2
        /// and 3 apply skills.
        /// </summary>
        public int m_nSkillSetCategory = 0;
        /// <summary>
        /// Faction filter, 0 to 3, compared with GetPlayerType in the same items.
        /// </summary>
        public int m_nSkillSetType = 0;
        /// <summary>
        /// Animation number that SAI_NO_TUNO row 9 passes to SSP_AnimePlayFrame0StartAndSpeed1.
        /// </summary>
        public int m_nUnitAnimeIndex = 0;
        /// <summary>
        /// Index into unitManager.itemData for SAI_NO_TUNO row 12, wrapped within itemDataCount.
        /// </summary>
        public int m_nUnitItemIndex = 0;
        /// <summary>
        /// Index into unitManager.magicData for SAI_NO_TUNO row 13, wrapped within magicDataCount.
        /// </summary>
        public int m_nUnitMagicIndex = 0;
        /// <summary>
        /// Scenario flag shown and toggled in FLAG_TEST, kept in 0 to 2000 by wrapping.
        /// </summary>
        public int ScenarioFlagIndex = 0;
        /// <summary>
        /// Event flag shown and toggled in FLAG_TEST, kept in 0 to 1000 by wrapping.
        /// </summary>
        public int EventFlagIndex = 0;
        /// <summary>
        /// When nonzero, ShortcutKeyOperation restarts the move state of the unit it is called for,
        /// without needing L2 and D.
        /// </summary>
        public int NoKeyReMove = 0;
        /// <summary>
        /// When nonzero, ShortcutKeyOperation refills the HP and MP of the unit it is called for,
        /// without needing R2 and D.
        /// </summary>
        public int NoKeyHpRecovery = 0;
        public int MagicNumber = 0;
        /// <summary>
        /// Index into StData.eventMessageList.messageData. VOICE_TEST browses it, and so does the
        /// automatic stepping at the end of SystemDataDebug.
        /// </summary>
        public int EventMesIndex = 0;
        /// <summary>
        /// When nonzero, the end of SystemDataDebug steps through the messages by itself, one per
        /// finished voice.
        /// </summary>
        public int EventMesAutoRun = 0;
        /// <summary>
        /// Frame countdown before the automatic stepping advances; it is set to 1 after each voice
        /// starts.
        /// </summary>
        public int EventMesAutoWait = 0;
        /// <summary>
        /// Language slot 0 to 3, used as the index into the message and name arrays.
        /// </summary>
        public int EventMesLanguage = 0;
        /// <summary>
        /// Index into unitManager.unitAnimeData, shown and instantiated by LIZARD_TAIL.
        /// </summary>
        public int LizardTailIndex = 0;
        /// <summary>
        /// Count of unitAnimeData, read when LIZARD_TAIL is entered.
        /// </summary>
        public int LizardTailMax = 0;
        /// <summary>
        /// Animation number for the object that LIZARD_TAIL spawns; it is also the index into
        /// SSP_UnitAnime_NameList2.
        /// </summary>
        public int LizardTailAnimeIndex = 0;
        /// <summary>
        /// Upper bound for LizardTailAnimeIndex. The value 17 equals the number of names in
        /// SSP_UnitAnime_NameList2, so the index stays inside that array.
        /// </summary>
        public int LizardTailAnimeMax = 17;
        /// <summary>
        /// Prefab loaded on the first entry into LIZARD_TAIL and reused for every later spawn.
        /// </summary>
        public GameObject sspMasterOBJ = null;
        /// <summary>
        /// Index into _MapMain.eventData shown by SEA_ANIMAL_FANG.
        /// </summary>
        public int EventScriptIndex = 0;
        /// <summary>
        /// First eventData index whose scenarioNumber matches the current scenario, or -1 when none
        /// does.
        /// </summary>
        public int EventScriptMin = 0;
        /// <summary>
        /// Last matching eventData index, or -1 when none does.
        /// </summary>
        public int EventScriptMax = 0;
        /// <summary>
        /// Number of matching entries. When it is zero, My_DEBUG_MENU item 7 falls back instead of
        /// opening SEA_ANIMAL_FANG.
        /// </summary>
        public int EventScriptCount = 0;
    }

    /// <summary>
    /// Set to 1 by Initialize. Most public methods check it first and return a neutral value while
    /// it is 0, because myData does not exist yet.
    /// </summary>
    static int initflag = 0;

    //-------------------
    // ここから定義 
    //-------------------
    private static SoundPlayerCTRL soundCTRL;
    /// <summary>
    /// Single shared work instance. Initialize replaces it, which resets every cursor, toggle and
    /// counter at once.
    /// </summary>
    private static data myData;
    /// <summary>
    /// Created by Initialize; it is public so that other code can call its reset and checkpoint
    /// methods.
    /// </summary>
    public static DEBUG_PROGRESS_TIME m_DebugProgressTime;

    /// <summary>
    /// (メニュー)記号選択処理
    /// </summary>
    public static string Select( int _Index , int _Select )
    {
        // Row marker: the row whose number equals the cursor gets "+", every other row "-".
        // Select(2, 2) gives "+" and Select(1, 2) gives "-".
        if( _Index == _Select )
        {
            return "+";
        }
        return "-";
    }

    /// <summary>
    /// ログ(カラー)開始部
    /// </summary>
    public static string ColorStart( int selectColor , int index , int target, int otherColor)
    {
        string s = string.Empty;
        int c = 0;
        // Picks the color for the selected row or for the others. ColorStart(3, 1, 1, 11) yields
        // the #ffcc44ff tag, while ColorStart(3, 0, 1, 11) yields #888888ff.
        if( index == target )
        {
            c = selectColor;
        }
        else
        {
            c = otherColor;
        }
        // Codes 1 to 11 map to Unity rich-text color tags. Code 0, and any code outside the list,
        // returns an empty string, so no tag is opened.
        switch( c )
        {
            case 0: break;
            case 1: s = "<color=black>"; break;
            case 2: s = "<color=white>"; break;
            case 3: s = "<color=#ffcc44ff>"; break;
            case 4: s = "<color=green>"; break;
            case 5: s = "<color=blue>"; break;
            case 6: s = "<color=yellow>"; break;
            case 7: s = "<color=red>"; break;
            case 8: s = "<color=#ffffffff>"; break;
            case 9: s = "<color=#444444ff>"; break;
            case 10: s = "<color=#ff0000ff>"; break;
            case 11: s = "<color=#888888ff>"; break;
        }
        return s;
    }

    /// <summary>
    /// ログ(カラー)終了部
    /// </summary>
    public static string ColorEnd(int index , int target, int other)
    {
        string s = string.Empty;
        // Call it with the same index and target as the matching ColorStart, and pass that call's
        // otherColor as other; a closing tag is then emitted exactly when an opening one was.
        if( index == target )
        {
            s = "</color>";
        }
        else
        if( other != 0 )
        {
            s = "</color>";
        }
        // Example: ColorStart(3, 0, 1, 0) opens nothing and ColorEnd(0, 1, 0) closes nothing,
        // while with 11 in the last argument both calls emit a tag.
        return s;
    }

    public static void Initialize(SoundPlayerCTRL sound = null)
    {
        // A fresh data instance discards all cursor positions, toggles and counters from any
        // earlier session.
        myData = new data();
        soundCTRL = sound;
        // soundCTRL ends up as the SoundPlayerCTRL on the scene object named GameSound, so that
        // object must exist when Initialize runs; GameObject.Find returns null when it does not.
        GameObject gameSound = GameObject.Find("GameSound");
        soundCTRL = gameSound.GetComponent<SoundPlayerCTRL>();
        // Fresh timer with zero times; ResetTimeDebugLog must be called before its intervals mean
        // anything.
        m_DebugProgressTime = new DEBUG_PROGRESS_TIME();

        // Raised only after myData and the timer exist, so the guarded methods never touch them
        // before they are created.
        initflag = 1;
        return;
    }
    public static void SetUpDebug()
    {
        // Does nothing before Initialize, because myData is still null.
        if(initflag == 0)
        {
            return;
        }
        // A negative StDebug.bootOption enables the debug features. Speed-up is added only when
        // StDebug.speedUp is also nonzero.
        if (StDebug.bootOption < 0)
        {
            myData.m_nMainFlag = 1;
            myData.m_nEditFlag = 1;
            if (StDebug.speedUp != 0)
            {
                UnityEngine.Debug.Log("m_nSpeedUpFlag");
                myData.m_nSpeedUpFlag = 1;
            }
        }
        else
        {
            // Any other boot option turns the master switch off. The edit and speed-up flags keep
            // their earlier values, but the checks that read them return early while it is 0.
            myData.m_nMainFlag = 0;
        }
    }

    //-------------------
    // ここから更新 
    //-------------------
    /// <summary>
    /// メニュー共通
    /// </summary>
    public static void MyUpdate()
    {
        // Per-frame entry point: samples the frame time and then runs the cursor check. It does
        // nothing before Initialize.
        if (initflag == 0)
        {
            return;
        }
        CkFps();
        OnScreenLogCursor();
    }

    /// <summary>
    /// FpsdeltaTimes取得
    /// </summary>
    public static void CkFps()
    {
        if (initflag == 0)
        {
            return;
        }
        // Writes into the ring buffer: frame 0 goes to slot 0 and frame 9 to slot 1. Once the
        // buffer is full, the eight slots hold the latest eight frame times.
        myData.m_fFpsdeltaTimes[myData.m_nFpsFrame % 8] = UnityEngine.Time.deltaTime;
        myData.m_nFpsFrame++;
        // Until eight frames have been recorded, some slots are still 0 and the average would come
        // out too low, so m_fFpsRate is left alone.
        if (myData.m_nFpsFrame >= 8)
        {
            float d = 0.0f;
            for (int i = 0; i < 8; i++)
            {
                d = d + myData.m_fFpsdeltaTimes[i];
            }
            // Time.deltaTime is scaled by timeScale, so dividing timeScale by the mean scaled
            // frame time gives real frames per second. At 60 real fps with timeScale 0.5,
            // deltaTime is about 0.00833, and 0.5 / 0.00833 is about 60.
            myData.m_fFpsRate = UnityEngine.Time.timeScale / (d / 8);
        }
    }
    /// <summary>
    /// Fpsdeltatime表示
    /// </summary>
    public static float GetFps()
    {
        // Returns 0 before Initialize, and also during the first eight frames, because m_fFpsRate
        // starts at 0.
        if (initflag == 0)
        {
            return 0.0f;
        }
        return (float)(myData.m_fFpsRate);
    }


    public static void OnScreenLogCursor()
    {
        if (initflag == 0)
        {
            return;
        }
        if( myData.m_nMainFlag == 0 )
        {
            return;
        }
        if (myData.m_nMapUnitDebugFlag != 0)
        {
            return;
        }
        if(myData.m_nMapSystemDebugFlag != 0)
        {
            return;
        }
    }

    /// <summary>
    /// マップメイン画面の操作
    /// 
    /// </summary>
    public static bool GameDebugKeyOperation(MapMain _MapMain)
    {
        // Called from the map screen each frame. It returns true when the debug menu took this
        // frame's input, false otherwise.
        if (initflag == 0)
        {
            return false;
        }
        if (myData.m_nMainFlag == 0)
        {
            return false;
        }
        // The same gates as in SystemDataDebug, checked here too so that the START handling below
        // also stays off.
        if (myData.m_nMapUnitDebugFlag != 0)
        {
            return false;
        }
        if(_MapMain == null)
        {
            return false;
        }
        // While the menu is open, every frame is handed to SystemDataDebug, and its result becomes
        // the return value.
        if(myData.m_nMapSystemDebugFlag != 0)
        {
            return SystemDataDebug(_MapMain);
        }
        // Opening needs Get_Button for START to report exactly 1. On later frames SystemDataDebug
        // treats the same value as the request to close.
        if (PadInputCTRL.Get_Button(0 , PadInputCTRL.EachPadDefine.START ) == 1 )
        {
            myData.m_nMapSystemDebugFlag = 1;
            // The warning cursor starts again on "no" each time the menu opens.
            myData.m_nMapDebugConfirmationIndex = 0;
            // Until the explanation has been accepted once, opening starts at the warning; after
            // that it goes straight to MAIN_MENU.
            if(myData.m_nContractCompletion == 0)
            {
                myData.m_nMapDebugPhase = (int)DEBUG_MENU_ENUM.DEBUG_CONFIRMATION;
            }
            else
            {
                myData.m_nMapDebugPhase = (int)DEBUG_MENU_ENUM.MAIN_MENU;
            }
            // Clears the old text and turns the on-screen log on; SystemDataDebug supplies new
            // text on the next frame.
            OnScreenLog.SetMassage(string.Empty);
            OnScreenLog.SetMassageFlag(true);
            // Called with true here; the MAIN_MENU choices call it with false when a submenu is
            // entered.
            OnScreenLog.SetVerflagg(true);
            // Seeds the turn editor in My_DEBUG_MENU item 4 with the current turn, so applying it
            // without changes keeps the turn as it is.
            myData.m_nMapTrunNumber = _MapMain.gameSystemWork.gameTurn;
            
            return true;
        }
        return false;
    }
    /// <summary>
    /// マップカーソル座標にいるユニットの探索
    /// </summary>
    public static int GetCursolPosUnit( MapMain _MapMain )
    {
        // Linear search of the unitList snapshot for the unit standing on the map cursor. It
        // returns the first match or -1, and callers ignore -1.
        int idx = 0;
        // Bounded by unitListMax from the snapshot, so it finds only units that were alive when
        // the current unit screen was entered.
        for (idx = 0; idx < myData.unitListMax ; idx++)
        {
            if (_MapMain.mapViewCTRL.mapCursol_X == myData.unitList[idx].GetMapPosX() && 
                _MapMain.mapViewCTRL.mapCursol_Y == myData.unitList[idx].GetMapPosY())
            {
                return (int)idx;
            }
        }
        return -1;
    }

    /// <summary>
    /// マップメイン画面の操作
    /// 
    /// </summary>
    public static bool SystemDataDebug(MapMain _MapMain)
    {
        // Runs once per frame while the menu is open: it draws the current phase, then handles
        // that phase's input, then may close the menu. It always returns true, so the caller knows
        // the input was taken.
        if (initflag == 0)
        {
            return false;
        }
        if (myData.m_nMainFlag == 0)
        {
            return false;
        }
        if (myData.m_nMapUnitDebugFlag != 0)
        {
            return false;
        }
        if (_MapMain == null)
        {
            return false;
        }
        // Text for this frame, built from scratch on every call.
        string s = string.Empty;
        // Reused scratch value: the row number while drawing, the row count for cursor wrapping
        // while handling input, and a scenario number in VOICE_TEST.
        int nMenuWork = 12;
        // Reused scratch value: the money or flag step size, the first flag of a 100-flag page, or
        // a table index.
        int nEndFlag = 0;
        // Set to 1 when the phase is DEBUG_END and to 2 when START is pressed; any nonzero value
        // closes the menu at the end of the call.
        int nExitFlag = 0;

        // This first switch only draws. Input is handled afterwards, so the text shown reflects
        // the state before this frame's input.
        switch (myData.m_nMapDebugPhase)
        {
            case (int)DEBUG_MENU_ENUM.DEBUG_CONFIRMATION:

                // Adding string.Empty contributes nothing, so this line is just a leading newline.
                s = s + string.Empty + "\n";
                s = s + " 注意　変更中なのでデバック機能は動いていません。" + "\n";
                s = s + "\n";
                s = s + "\n";
                s = s + " デバックを使うと通常プレイと違う動きになります。" + "\n"; ;
                s = s + " デバック機能はデバック目的のみで使いください。" + "\n"; ;
                s = s + " 上記守れる方のみ「はい」を選び進みください。" + "\n"; ;

                nMenuWork = (int)0;
                // Each row is wrapped in ColorStart(3, cursor, row, 11) and ColorEnd(cursor, row,
                // 11). The selected row gets #ffcc44ff and the others #888888ff, and a closing tag
                // is emitted in both cases.
                s = s + string.Empty + "  ".ToString() + ColorStart(3,myData.m_nMapDebugConfirmationIndex , nMenuWork , 11) + Select(myData.m_nMapDebugConfirmationIndex, nMenuWork) + " いいえ" + "\n" + ColorEnd(myData.m_nMapDebugConfirmationIndex, nMenuWork, 11);
                nMenuWork = (int)1;
                s = s + string.Empty + "  ".ToString() + ColorStart(3,myData.m_nMapDebugConfirmationIndex , nMenuWork , 11) + Select(myData.m_nMapDebugConfirmationIndex, nMenuWork) + " はい" + "\n" + ColorEnd(myData.m_nMapDebugConfirmationIndex, nMenuWork, 11);
                break;

            case (int)DEBUG_MENU_ENUM.DEBUG_OPERATION_EXPLANATION:

                
                s = s + string.Empty + "\n";
                s = s + " 注意　変更中なのでデバック機能は動いていません。" + "\n";
                s = s + "\n";
                s = s + "\n";
                s = s + " 操作説明" +"\n";
                s = s + " 右スティック上下でこう目を変更します。" +"\n";
                s = s + " 一部こう目では右スティック左右で内容を変更できます。" + "\n";
                s = s + " Ａボタンで決定できますが、ユニットにカーソル等があっているとコマンドが出現します。" + "\n";
                s = s + " 一部右スティックを右入力で決定できるこう目もあります。" + "\n";
                s = s + " 一部Ｒ２ボタンで決定できるこう目もあります。" + "\n";
                s = s + " 基本Ｂボタンで一個前のこう目にもどります。" + "\n";
                s = s + " 操作方法が理解できましたら「はい」を選びすすみください。" + "\n";

                nMenuWork = (int)0;
                s = s + string.Empty + "  ".ToString() + ColorStart(3, myData.m_nMapDebugOperationExplanationIndex, nMenuWork, 11) + Select(myData.m_nMapDebugOperationExplanationIndex, nMenuWork) + " いいえ" + "\n" + ColorEnd(myData.m_nMapDebugOperationExplanationIndex, nMenuWork, 11);
                nMenuWork = (int)1;
                s = s + string.Empty + "  ".ToString() + ColorStart(3, myData.m_nMapDebugOperationExplanationIndex, nMenuWork, 11) + Select(myData.m_nMapDebugOperationExplanationIndex, nMenuWork) + " はい" + "\n" + ColorEnd(myData.m_nMapDebugOperationExplanationIndex, nMenuWork, 11);
                break;

            // MAIN_MENU offers two rows: row 0 leads to OPEN_DEBUG_MENU and row 1 to My_DEBUG_MENU
            // when confirmed.
            case (int)DEBUG_MENU_ENUM.MAIN_MENU:
                s = s + "\n";
                s = s + " 「マップメインデバック画面」" + "\n";
                s = s + "\n";
                s = s + " 「山田専用テストメニュー」は色々テスト中の機能が入っています。" + "\n";
                s = s + " テスト中なので使わないでください。" + "\n";
                nMenuWork = (int)0;
                s = s + string.Empty + ColorStart(3,myData.m_nMapDebugTopIndex , nMenuWork , 11) + Select(myData.m_nMapDebugTopIndex, nMenuWork) + " 「オープンデバック画面」に移動"+"\n" + ColorEnd(myData.m_nMapDebugTopIndex, nMenuWork, 11);
                nMenuWork = (int)1;
                s = s + string.Empty + ColorStart(3,myData.m_nMapDebugTopIndex , nMenuWork , 11) + Select(myData.m_nMapDebugTopIndex, nMenuWork) + " 「山田専用テストメニュー」に移動" + "\n" + ColorEnd(myData.m_nMapDebugTopIndex, nMenuWork, 11);
                break;
            case (int)DEBUG_MENU_ENUM.OPEN_DEBUG_MENU:
                s = s + "\n";
                s = s + " 「オープンデバック画面」" + "\n";
                s = s + " 「マップメインデバック画面」に戻るにはBボタン " + "\n";

                nMenuWork = (int)0;
                // Shows the current state of NoKeyReMove, which row 0 toggles.
                s = s + string.Empty + ColorStart(3, myData.m_nMapDebugIndex, nMenuWork, 11) + Select(myData.m_nMapDebugIndex, nMenuWork) + " カーソルを合わせるだけで再行動できるように = " ;
                if(myData.NoKeyReMove == 0)
                {
                    s = s + "「しません」";
                }
                else
                {
                    s = s + "「します」"; 
                }
                s = s  + "\n" + ColorEnd(myData.m_nMapDebugIndex, nMenuWork, 11);
                //-----------------------
                nMenuWork = (int)1;
                // Shows the current money and previews the step that left or right would apply
                // now: 10000 with R2 held, 100 with L2 held, otherwise 1. This matches the input
                // handling for this row.
                s = s + string.Empty + ColorStart(3, myData.m_nMapDebugIndex, nMenuWork, 11) + Select(myData.m_nMapDebugIndex, nMenuWork) + " お金を増減させます = " + _MapMain.gameSystemWork.money;
                if ( PadInputCTRL.Get_Button(0 , PadInputCTRL.EachPadDefine.R2 ) != 0)
                {
                    s = s + " +10000 ";
                }
                else
                if (PadInputCTRL.Get_Button(0 , PadInputCTRL.EachPadDefine.L2 ) != 0)
                {
                    s = s + " +100 ";
                }
                else
                {
                    s = s + " +1 ";
                }
                s = s + " to RStick (1) L2(100) R2(10000)" + "\n" + ColorEnd(myData.m_nMapDebugIndex, nMenuWork, 11);
                //-----------------------
                nMenuWork = (int)2;
                // Rows 2 and 3 act, when confirmed, on alive units of category 0 in the FRIEND
                // faction.
                s = s + string.Empty + ColorStart(3, myData.m_nMapDebugIndex, nMenuWork, 11) + Select(myData.m_nMapDebugIndex, nMenuWork) + " 出撃している味方指揮官のレベルを50にします。" + "\n" + ColorEnd(myData.m_nMapDebugIndex, nMenuWork, 11);
                //-----------------------
                nMenuWork = (int)3;
                s = s + string.Empty + ColorStart(3, myData.m_nMapDebugIndex, nMenuWork, 11) + Select(myData.m_nMapDebugIndex, nMenuWork) + " 出撃している味方指揮官のクラスポイントを750にします。" + "\n" + ColorEnd(myData.m_nMapDebugIndex, nMenuWork, 11);
                break;
            case (int)DEBUG_MENU_ENUM.My_DEBUG_MENU:
                s = s + "\n";
                s = s + " 「山田デバック画面」" + "\n";
                s = s + " 「マップメインデバック画面」に戻るにはBボタン " + "\n";
                s = s + "\n";
                // ColorStart(7, 0, 0, 0) has index equal to target, so it always opens the red
                // tag, and ColorEnd(0, 0, 0) always closes it. The help block is therefore drawn
                // in red.
                s = s + ColorStart(7,0,0,0) + " 操作方法"+"\n";
                s = s + " 一部　右スティックLRでも決定できるようにしました。" + "\n";
                s = s + " 一部　R2でも決定できるようにしました。" + "\n";
                s = s + ColorEnd(0,0,0);

                nMenuWork = (int)0;
                // Here otherColor is 0, so only the selected row is colored and unselected rows
                // carry no tags at all.
                s = s + string.Empty + ColorStart(3, myData.m_nMapDebugIndex, nMenuWork, 0) + Select(myData.m_nMapDebugIndex, nMenuWork) + " カーソルを合わせるだけで再行動できるように = ";
                if (myData.NoKeyReMove == 0)
                {
                    s = s + "「しません」";
                }
                else
                {
                    s = s + "「します」";
                }
                s = s + "\n" + ColorEnd(myData.m_nMapDebugIndex, nMenuWork, 0);
                //-----------------------
                nMenuWork = (int)1;
                s = s + string.Empty + ColorStart(3,myData.m_nMapDebugIndex , nMenuWork , 0) + Select(myData.m_nMapDebugIndex, nMenuWork) + " カーソルを合わせるだけでHP回復するように = ";
                if (myData.NoKeyHpRecovery == 0)
                {
                    s = s + "「しません」";
                }
                else
                {
                    s = s + "「します」";
                }
                s = s + "\n"  + ColorEnd(myData.m_nMapDebugIndex, nMenuWork, 0) ;
                //-----------------------
                nMenuWork = (int)2;
                s = s + string.Empty + ColorStart(3,myData.m_nMapDebugIndex , nMenuWork , 0) + Select(myData.m_nMapDebugIndex, nMenuWork) + "「山田用画面」" + "に移動する" +"\n"  + ColorEnd(myData.m_nMapDebugIndex, nMenuWork , 0);
                //-----------------------
                nMenuWork = (int)3;
                s = s + string.Empty + ColorStart(3,myData.m_nMapDebugIndex , nMenuWork , 0) + Select(myData.m_nMapDebugIndex, nMenuWork) + "「ボイス確認画面」" + "に移動する" +"\n"  + ColorEnd(myData.m_nMapDebugIndex, nMenuWork , 0);
                //-----------------------
                nMenuWork = (int)4;
                // Shows the live turn next to m_nMapTrunNumber, the value that item 4 writes when
                // confirmed.
                s = s + string.Empty + ColorStart(3,myData.m_nMapDebugIndex , nMenuWork , 0) + Select(myData.m_nMapDebugIndex, nMenuWork) + " 今のターン " + _MapMain.gameSystemWork.gameTurn + " 変えたいターン "+ myData.m_nMapTrunNumber + " Aボタンで変更" +"\n"  + ColorEnd(myData.m_nMapDebugIndex, nMenuWork , 0);
                //-----------------------
                nMenuWork = (int)5;
                s = s + string.Empty + ColorStart(3,myData.m_nMapDebugIndex , nMenuWork , 0) + Select(myData.m_nMapDebugIndex, nMenuWork) + " クリアーフラグを立てます" + "\n"  + ColorEnd(myData.m_nMapDebugIndex, nMenuWork , 0);
                //-----------------------
                nMenuWork = (int)6;
                s = s + string.Empty + ColorStart(3,myData.m_nMapDebugIndex , nMenuWork , 0) + Select(myData.m_nMapDebugIndex, nMenuWork) + "「フラグ管理画面」" + "に移動する" +"\n"  + ColorEnd(myData.m_nMapDebugIndex, nMenuWork , 0);
                //-----------------------
                nMenuWork = (int)7;
                s = s + string.Empty + ColorStart(3,myData.m_nMapDebugIndex , nMenuWork , 0) + Select(myData.m_nMapDebugIndex, nMenuWork) + "「海獣の牙」" + "に移動する" +"\n"  + ColorEnd(myData.m_nMapDebugIndex, nMenuWork , 0);
                //-----------------------
                nMenuWork = (int)8;
                s = s + string.Empty + ColorStart(3,myData.m_nMapDebugIndex , nMenuWork , 0) + Select(myData.m_nMapDebugIndex, nMenuWork) + "「たぬきのみせ」" + "に移動する" +"\n"  + ColorEnd(myData.m_nMapDebugIndex, nMenuWork , 0);
                //-----------------------
                nMenuWork = (int)9;
                s = s + string.Empty + ColorStart(3,myData.m_nMapDebugIndex , nMenuWork , 0) + Select(myData.m_nMapDebugIndex, nMenuWork) + "「ハゲタカの頭」" + "に移動する" +"\n"  + ColorEnd(myData.m_nMapDebugIndex, nMenuWork , 0);
                //-----------------------
                nMenuWork = (int)10;
                s = s + string.Empty + ColorStart(3,myData.m_nMapDebugIndex , nMenuWork , 0) + Select(myData.m_nMapDebugIndex, nMenuWork) + "「かもめの玉子」" + "に移動する" +"\n"  + ColorEnd(myData.m_nMapDebugIndex, nMenuWork , 0);
                //-----------------------
                nMenuWork = (int)11;
                // When confirmed, rows 11 to 13 act on every alive unit or on a subset of them.
                // Row 14 edits money like OPEN_DEBUG_MENU row 1.
                s = s + string.Empty + ColorStart(3,myData.m_nMapDebugIndex , nMenuWork , 0) + Select(myData.m_nMapDebugIndex, nMenuWork) + "デバック用 LV50 CP750" +"\n"  + ColorEnd(myData.m_nMapDebugIndex, nMenuWork , 0);
                //-----------------------
                nMenuWork = (int)12;
                s = s + string.Empty + ColorStart(3,myData.m_nMapDebugIndex , nMenuWork , 0) + Select(myData.m_nMapDebugIndex, nMenuWork) + "すべてのキャラのHPを10現象させます。手加減有り" +"\n"  + ColorEnd(myData.m_nMapDebugIndex, nMenuWork , 0);
                //-----------------------
                nMenuWork = (int)13;
                s = s + string.Empty + ColorStart(3,myData.m_nMapDebugIndex , nMenuWork , 0) + Select(myData.m_nMapDebugIndex, nMenuWork) + "すべてのキャラのAIを11にします。移動しない。攻撃しないはず" +"\n"  + ColorEnd(myData.m_nMapDebugIndex, nMenuWork , 0);
                //-----------------------
                nMenuWork = (int)14;
                s = s + string.Empty + ColorStart(3,myData.m_nMapDebugIndex , nMenuWork , 0) + Select(myData.m_nMapDebugIndex, nMenuWork) + " お金を増減させます = " + _MapMain.gameSystemWork.money;
                if ( PadInputCTRL.Get_Button(0 , PadInputCTRL.EachPadDefine.R2 ) != 0)
                {
                    s = s + " +10000 ";
                }
                else
                if (PadInputCTRL.Get_Button(0 , PadInputCTRL.EachPadDefine.L2 ) != 0)
                {
                    s = s + " +100 ";
                }
                else
                {
                    s = s + " +1 ";
                }
                s = s + " to RStick (1) L2(100) R2(10000)" + "\n" + ColorEnd(myData.m_nMapDebugIndex, nMenuWork, 0);

                break;

            case (int)DEBUG_MENU_ENUM.FLAG_TEST:
                s = s + "\n";
                s = s + " 「フラグ管理画面」" + "\n";
                s = s + " 「山田デバック画面」に戻るにはBボタン " + "\n";
                s = s + "\n";
                s = s + ColorStart(7,0,0,0) + " 操作方法"+"\n";
                s = s + " 右スティック上下で項目変更" + "\n";
                s = s + " 右スティック左右でフラグ番号変更" + "\n";
                s = s + " フラグ番号変更時にL2を押してると10単位、R2を押してると100単位で番号が変わります"+"\n";
                s = s + " Aボタンでフラグのｏｎ←→off" + "\n";
                s = s + "\n" + ColorEnd(0,0,0);

                nMenuWork = (int)0;
                // FLAG_TEST draws two blocks, each showing the page of 100 flags that contains the
                // selected number. The step preview differs from the money rows: R2 gives 100, L2
                // gives 10, otherwise 1.
                s = s + string.Empty + ColorStart(3,myData.m_nMapDebugSubIndex , nMenuWork , 0) + Select(myData.m_nMapDebugSubIndex, nMenuWork) + " シナリオフラグを変更します" +"\n";
                s = s + " フラグ番号 = " + myData.ScenarioFlagIndex;
                if ( PadInputCTRL.Get_Button(0 , PadInputCTRL.EachPadDefine.R2 ) != 0)
                {
                    s = s + " +100 ";
                }
                else
                if (PadInputCTRL.Get_Button(0 , PadInputCTRL.EachPadDefine.L2 ) != 0)
                {
                    s = s + " +10 ";
                }
                else
                {
                    s = s + " +1 ";
                }
                s = s+ "\n";
                s = s + string.Empty ;
                // Integer division rounds down to the page start: index 1234 gives 1200, so flags
                // 1200 to 1299 are drawn.
                nEndFlag = myData.ScenarioFlagIndex / 100 * 100;
                for( int i = 0; i < 100; i++ )
                {
                    // The selected flag is drawn as "/" when off or "X" when on, and every other
                    // flag as "-" or "+", so the 100 characters show the whole page at a glance.
                    if( myData.ScenarioFlagIndex == nEndFlag + i)
                    {
                        s = s + ((StWork.GetScenarioFlag( nEndFlag + i) == 0)? "/" : "X");
                    }
                    else
                    {
                        s = s + ((StWork.GetScenarioFlag( nEndFlag + i) == 0)? "-" : "+");
                    }
                }
                s = s + "\n" + ColorEnd(myData.m_nMapDebugSubIndex, nMenuWork , 0);

                nMenuWork = (int)1;
                s = s + string.Empty + ColorStart(3,myData.m_nMapDebugSubIndex , nMenuWork , 0) + Select(myData.m_nMapDebugSubIndex, nMenuWork) + " イベントフラグを変更します" +"\n";
                s = s + " フラグ番号 = " + myData.EventFlagIndex;
                if ( PadInputCTRL.Get_Button(0 , PadInputCTRL.EachPadDefine.R2 ) != 0)
                {
                    s = s + " +100 ";
                }
                else
                if (PadInputCTRL.Get_Button(0 , PadInputCTRL.EachPadDefine.L2 ) != 0)
                {
                    s = s + " +10 ";
                }
                else
                {
                    s = s + " +1 ";
                }
                s = s + "\n";
                s = s + string.Empty ;
                // Same paging for event flags: index 57 gives page 0, so flags 0 to 99 are drawn.
                nEndFlag = myData.EventFlagIndex / 100 * 100;
                for( int i = 0; i < 100; i++ )
                {
                    if( myData.EventFlagIndex == nEndFlag + i)
                    {
                        s = s + ((StWork.GetEventFlag( nEndFlag + i) == 0)? "/" : "X");
                    }
                    else
                    {
                        s = s + ((StWork.GetEventFlag( nEndFlag + i) == 0)? "-" : "+");
                    }
                }
                s = s + "\n" + ColorEnd(myData.m_nMapDebugSubIndex, nMenuWork , 0);
                break;

            case (int)DEBUG_MENU_ENUM.VOICE_TEST:
                s = s + "\n";
                s = s + " 「ボイス確認画面」" + "\n";
                s = s + " 「山田デバック画面」に戻るにはBボタン " + "\n";
                s = s + "\n";
                s = s + ColorStart(7,0,0,0) + " 操作方法"+"\n";
                s = s + ColorEnd(0,0,0);
                nMenuWork = (int)0;
                // Row 0 shows the message index. Right and left step it, and holding L2 skips to
                // the next scenario.
                s = s + string.Empty + ColorStart(3,myData.m_nMapDebugSubIndex , nMenuWork , 0) + Select(myData.m_nMapDebugSubIndex, nMenuWork) + " イベントテキスト番号 = "+myData.EventMesIndex +"\n";
                s = s + "L2を押しているとシナリオ番号が違うのまで飛びます" + "\n" + ColorEnd(myData.m_nMapDebugSubIndex, nMenuWork , 0);
                nMenuWork = (int)1;
                s = s + string.Empty + ColorStart(3,myData.m_nMapDebugSubIndex , nMenuWork , 0) + Select(myData.m_nMapDebugSubIndex, nMenuWork) + "言語 " ;
                // Row 1 labels languages 0 to 3; the same number selects the entry in the name and
                // message arrays below.
                switch(myData.EventMesLanguage)
                {
                    case 0: s = s + "日本 "; break;
                    case 1: s = s + "英語 "; break;
                    case 2: s = s + "中国 "; break;
                    case 3: s = s + "韓国"; break;
                }
                s = s+ "\n" + ColorEnd(myData.m_nMapDebugSubIndex, nMenuWork , 0);
                // Every field below is read from the entry at EventMesIndex, which the input code
                // keeps within messageData.Count by wrapping.
                s = s + " category = " + StData.eventMessageList.messageData[ myData.EventMesIndex ].category;
                s = s + " scenarioNumber = " + StData.eventMessageList.messageData[ myData.EventMesIndex ].scenarioNumber;
                s = s + "\n";
                s = s + " playNumber = " + StData.eventMessageList.messageData[ myData.EventMesIndex ].playNumber;
                s = s + "\n";
                s = s + " messageNumber = " + StData.eventMessageList.messageData[ myData.EventMesIndex ].messageNumber;
                s = s + "\n";
                s = s + " window = " + StData.eventMessageList.messageData[ myData.EventMesIndex ].window;
                s = s + "\n";
                // The speaker is looked up by charactorID, and the name is printed only when a
                // character was found.
                GameCommon.CharactorData ck = _MapMain.unitManager.GetCharactorData( StData.eventMessageList.messageData[ myData.EventMesIndex ].charactorID );
                if(ck != null)
                {
                    s = s + " " + ck.name[myData.EventMesLanguage];
                }
                s = s + "\n";
                s = s + " charactorID = " + StData.eventMessageList.messageData[ myData.EventMesIndex ].charactorID;
                s = s + " faceNumber = " + StData.eventMessageList.messageData[ myData.EventMesIndex ].faceNumber;
                s = s + " position = " + StData.eventMessageList.messageData[ myData.EventMesIndex ].position;
                s = s + "\n";
                s = s + " bgFilename = " + StData.eventMessageList.messageData[ myData.EventMesIndex ].bgFilename;
                s = s + " voiceFileName = " + StData.eventMessageList.messageData[ myData.EventMesIndex ].voiceFileName;
                s = s + "\n";
                s = s + "message[" + myData.EventMesLanguage + "] = ";
                s = s + "\n";
                s = s + StData.eventMessageList.messageData[ myData.EventMesIndex ].message[myData.EventMesLanguage];
                s = s + "\n";
                // Slot 0 is printed as well, so the chosen language can be compared with it.
                s = s + "message[" + 0 + "] = ";
                s = s + "\n";
                s = s + StData.eventMessageList.messageData[ myData.EventMesIndex ].message[0];
                s = s + "\n";

                break;

            case (int)DEBUG_MENU_ENUM.MELRORO_TEST:
                s = s + "\n";
                s = s + " 「山田用画面」" + "\n";
                s = s + " 「山田デバック画面」に戻るにはBボタン " + "\n";
                s = s + "\n";
                s = s + ColorStart(7,0,0,0) + " 操作方法"+"\n";
                s = s + " R2を押しながら右スティック左右で対象が切り替わります。指揮官→傭兵→召喚獣" + "\n";
                s = s + " L2を押しながら右スティック左右で対象が切り替わります。味方→仲間→敵0→敵2" + "\n";
                s = s + ColorEnd(0,0,0);

                nMenuWork = (int)0;
                // On this screen the "+" or "-" marker comes before the color tag, so only the
                // label is colored.
                s = s + Select(myData.m_nMapDebugSubIndex, nMenuWork) + ColorStart(3,myData.m_nMapDebugSubIndex , nMenuWork ,0)   + " 神の雷 死亡効果";
                // Labels the four variants of item 0; the chosen variant decides which units item
                // 0 removes when applied.
                switch(myData.m_nThorLevel)
                {
                    case 0: s = s + "（弱） 傭兵だけ"; break;
                    case 1: s = s + "（最弱） 敵傭兵"; break;
                    case 2: s = s + "（混弱） 味方傭兵"; break;
                    case 3: s = s + "（最強） 敵"; break;
                }
                s = s + "\n" + ColorEnd(myData.m_nMapDebugSubIndex, nMenuWork , 0);

                nMenuWork = (int)1;
                // Row 1 shows the faction filter m_nSkillSetType and the category filter
                // m_nSkillSetCategory that rows 2 and 3 apply to.
                s = s + Select(myData.m_nMapDebugSubIndex, nMenuWork) + ColorStart(3,myData.m_nMapDebugSubIndex , nMenuWork ,0)   + " スキルセット対象を変更します。" ;
                switch(myData.m_nSkillSetType)
                {
                    case 0: s = s + "味方 "; break;
                    case 1: s = s + "仲間 "; break;
                    case 2: s = s + "敵０ "; break;
                    case 3: s = s + "敵１ "; break;
                }
                switch (myData.m_nSkillSetCategory)
                {
                    case 0: s = s + "指揮官 "; break;
                    case 1: s = s + "傭兵 "; break;
                    case 2: s = s + "召喚獣 "; break;
                }
                s = s + "\n" + ColorEnd(myData.m_nMapDebugSubIndex, nMenuWork , 0);

                nMenuWork = (int)2;
                s = s + Select(myData.m_nMapDebugSubIndex, nMenuWork) + ColorStart(3,myData.m_nMapDebugSubIndex , nMenuWork ,0)   + " ねこの手「スキル(Ａ)セット」 " ;
                switch(myData.m_nSkillSetType)
                {
                    case 0: s = s + "味方 "; break;
                    case 1: s = s + "仲間 "; break;
                    case 2: s = s + "敵０ "; break;
                    case 3: s = s + "敵１ "; break;
                }
                switch (myData.m_nSkillSetCategory)
                {
                    case 0: s = s + "指揮官 "; break;
                    case 1: s = s + "傭兵 "; break;
                    case 2: s = s + "召喚獣 "; break;
                }
                // Each of the three choices maps to a skill value that row 2 writes into slot 0
                // when applied.
                switch(myData.m_nCatALevel)
                {
                    case 0: s = s + "黒（体魔）"; break;
                    case 1: s = s + "デバック（移体魔攻防）"; break;
                    case 2: s = s + "はずす"; break;
                }
                s = s + "\n" + ColorEnd(myData.m_nMapDebugSubIndex, nMenuWork , 0);

                nMenuWork = (int)3;
                s = s + Select(myData.m_nMapDebugSubIndex, nMenuWork) + ColorStart(3,myData.m_nMapDebugSubIndex , nMenuWork ,0)   + " ねこの手「スキル（Ｂ）セット」";
                switch(myData.m_nSkillSetType)
                {
                    case 0: s = s + "味方 "; break;
                    case 1: s = s + "仲間 "; break;
                    case 2: s = s + "敵０ "; break;
                    case 3: s = s + "敵１ "; break;
                }
                switch (myData.m_nSkillSetCategory)
                {
                    case 0: s = s + "指揮官 "; break;
                    case 1: s = s + "傭兵 "; break;
                    case 2: s = s + "召喚獣 "; break;
                }
                // Each of the six choices maps to a skill value that row 3 writes into slot 1 when
                // applied.
                switch(myData.m_nCatBLevel)
                {
                    case 0: s = s + "白（攻防魔抵） "; break;
                    case 1: s = s + "299（移） "; break;
                    case 2: s = s + "ひげ（指揮） "; break;
                    case 3: s = s + "空（回避） "; break;
                    case 4: s = s + "香箱（移動DOWN） "; break;
                    case 5: s = s + "はずす "; break;
                }
                s = s + "\n" + ColorEnd(myData.m_nMapDebugSubIndex, nMenuWork , 0);

                nMenuWork = (int)4;
                s = s + Select(myData.m_nMapDebugSubIndex, nMenuWork) + ColorStart(3,myData.m_nMapDebugSubIndex , nMenuWork ,0)   + " となかいとソリ 魔法全習得　LV50 ";
                s = s + "\n" + ColorEnd(myData.m_nMapDebugSubIndex, nMenuWork , 0);

                nMenuWork = (int)5;
                s = s + Select(myData.m_nMapDebugSubIndex, nMenuWork) + ColorStart(3,myData.m_nMapDebugSubIndex , nMenuWork ,0)   + " 全員のHPMP回復 ";
                s = s + "\n" + ColorEnd(myData.m_nMapDebugSubIndex, nMenuWork , 0);

                nMenuWork = (int)6;
                s = s + Select(myData.m_nMapDebugSubIndex, nMenuWork) + ColorStart(3,myData.m_nMapDebugSubIndex , nMenuWork ,0)   + " 全員のMP0 ";
                s = s + "\n" + ColorEnd(myData.m_nMapDebugSubIndex, nMenuWork , 0);

                nMenuWork = (int)7;
                // Rows 7 to 11 open the unit screens; the menu stays here when no unit is alive.
                s = s + Select(myData.m_nMapDebugSubIndex, nMenuWork) + ColorStart(3,myData.m_nMapDebugSubIndex , nMenuWork ,0)   + " かもの手 デバック移動";
                s = s + "\n" + ColorEnd(myData.m_nMapDebugSubIndex, nMenuWork , 0);

                nMenuWork = (int)8;
                s = s + Select(myData.m_nMapDebugSubIndex, nMenuWork) + ColorStart(3,myData.m_nMapDebugSubIndex , nMenuWork ,0)   + " さいのつの 個別キャラ操作 ";
                s = s + "\n" + ColorEnd(myData.m_nMapDebugSubIndex, nMenuWork , 0);

                nMenuWork = (int)9;
                s = s + Select(myData.m_nMapDebugSubIndex, nMenuWork) + ColorStart(3,myData.m_nMapDebugSubIndex , nMenuWork ,0)   + " たかのめ 使用魔法と状態異常 ";
                s = s + "\n" + ColorEnd(myData.m_nMapDebugSubIndex, nMenuWork , 0);

                nMenuWork = (int)10;
                s = s + Select(myData.m_nMapDebugSubIndex, nMenuWork) + ColorStart(3,myData.m_nMapDebugSubIndex , nMenuWork ,0)   + " わしのめ 個別表示 ";
                s = s + "\n" + ColorEnd(myData.m_nMapDebugSubIndex, nMenuWork , 0);

                nMenuWork = (int)11;
                s = s + Select(myData.m_nMapDebugSubIndex, nMenuWork) + ColorStart(3,myData.m_nMapDebugSubIndex , nMenuWork ,0)   + " とかげのしっぽ 絵だけ表示";
                s = s + "\n" + ColorEnd(myData.m_nMapDebugSubIndex, nMenuWork , 0);

                break;
                

            case (int)DEBUG_MENU_ENUM.KAMO_NO_TE:
                s = s + "\n";
                s = s + " 「ユニット移動」" + "\n";
                s = s + " 「山田用画面」に戻るにはBボタン " + "\n";
                s = s + "\n";
                // Color code 8 opens a #ffffffff tag around the help block, and ColorEnd(0, 0, 0)
                // closes it.
                s = s + ColorStart(8,0,0,0) + " 操作方法"+"\n";
                s = s + " ユニットにカーソルをあわせてＬ２でそのキャラを表示します" + "\n";
                s = s + ColorEnd(0,0,0);
                nMenuWork = (int)0;
                // KAMO_NO_TE header: shows the selected unit's place in the snapshot, for example
                // "[2/7]" for the third of seven units.
                s = s + Select(myData.m_nMapDebugThaadIndex, nMenuWork) + ColorStart(3,myData.m_nMapDebugThaadIndex , nMenuWork ,0) + " myData.unitList[" + myData.unitListIndex + "/" + myData.unitListMax + "].GetCharactorName = " + myData.unitList[myData.unitListIndex].GetCharactorName()+"\n" + ColorEnd(myData.m_nMapDebugThaadIndex, nMenuWork , 0);
                s = s + "軍勢 ";
                // Faction label taken from GetPlayerType; values outside 0 to 3 add nothing.
                switch(myData.unitList[myData.unitListIndex].GetPlayerType())
                {
                    case 0: s = s + "自軍"; break;
                    case 1: s = s + "味方"; break;
                    case 2: s = s + "敵"; break;
                    case 3: s = s + "敵２"; break;
                }
                s = s + "\n";
                switch(myData.unitList[myData.unitListIndex].GetUnitCategory())
                {
                    case 0: s = s + "指揮官 "; break;
                    case 1: s = s + "傭兵 "; break;
                    case 2: s = s + "召喚獣 "; break;
                }
                // Units whose category is not 0 also show the name of the unit whose ID
                // GetUnitParent returns.
                if(myData.unitList[myData.unitListIndex].GetUnitCategory() != 0)
                {
                    s = s + " 雇用主 ";
                    int oya2id = myData.unitList[myData.unitListIndex].GetUnitParent();
                    UnitCTRL oya2 = _MapMain.unitManager.GetUnitCTRL( oya2id );
                    s = s + oya2.GetCharactorName();
                }
                s = s + "\n";
                // Map coordinates are cast to int for display.
                s = s + "場所 x." + (int)myData.unitList[myData.unitListIndex].GetMapPosX() + " y."+ (int)myData.unitList[myData.unitListIndex].GetMapPosY() + "\n";

                nMenuWork = (int)1;
                // Rows 1 and 2 edit the target coordinates. When confirmed, rows 3 and 4 use the
                // map cursor position instead, and row 3 then moves on to the next unit.
                s = s + Select(myData.m_nMapDebugThaadIndex, nMenuWork) + ColorStart(3,myData.m_nMapDebugThaadIndex , nMenuWork ,0) + " myData.nextMovePosX" + myData.nextMovePosX + "\n" + ColorEnd(myData.m_nMapDebugThaadIndex, nMenuWork , 0);
                nMenuWork = (int)2;
                s = s + Select(myData.m_nMapDebugThaadIndex, nMenuWork) + ColorStart(3,myData.m_nMapDebugThaadIndex , nMenuWork ,0) + " myData.nextMovePosY" + myData.nextMovePosY + "\n" + ColorEnd(myData.m_nMapDebugThaadIndex, nMenuWork , 0);
                nMenuWork = (int)3;
                s = s + Select(myData.m_nMapDebugThaadIndex, nMenuWork) + ColorStart(3,myData.m_nMapDebugThaadIndex , nMenuWork ,0) + " カーソルの場所に移動させる 0" + "\n" + ColorEnd(myData.m_nMapDebugThaadIndex, nMenuWork , 0);
                nMenuWork = (int)4;
                s = s + Select(myData.m_nMapDebugThaadIndex, nMenuWork) + ColorStart(3,myData.m_nMapDebugThaadIndex , nMenuWork ,0) + " カーソルの場所に移動させる" + "\n" + ColorEnd(myData.m_nMapDebugThaadIndex, nMenuWork , 0);
                break;
            case (int)DEBUG_MENU_ENUM.SAI_NO_TUNO:
                s = s + "\n";
                s = s + " 「個別キャラ操作」" + "\n";
                s = s + " 「山田用画面」に戻るにはBボタン " + "\n";
                s = s + "\n";
                s = s + ColorStart(8,0,0,0) + " 操作方法"+"\n";
                s = s + " ユニットにカーソルをあわせてＬ２でそのキャラを表示します" + "\n";
                s = s + ColorEnd(0,0,0);

                nMenuWork = (int)0;
                s = s + Select(myData.m_nMapDebugThaadIndex, nMenuWork) + ColorStart(3,myData.m_nMapDebugThaadIndex , nMenuWork ,0) + " myData.unitList[" + myData.unitListIndex + "/" + myData.unitListMax + "].GetCharactorName = " + myData.unitList[myData.unitListIndex].GetCharactorName()+"\n" + ColorEnd(myData.m_nMapDebugThaadIndex, nMenuWork , 0);
                s = s + "軍勢 ";
                switch(myData.unitList[myData.unitListIndex].GetPlayerType())
                {
                    case 0: s = s + "自軍"; break;
                    case 1: s = s + "味方"; break;
                    case 2: s = s + "敵"; break;
                    case 3: s = s + "敵２"; break;
                }
                s = s + "\n";
                switch(myData.unitList[myData.unitListIndex].GetUnitCategory())
                {
                    case 0: s = s + "指揮官 "; break;
                    case 1: s = s + "傭兵 "; break;
                    case 2: s = s + "召喚獣 "; break;
                }
                if(myData.unitList[myData.unitListIndex].GetUnitCategory() != 0)
                {
                    s = s + " 雇用主 ";
                    int oya2id = myData.unitList[myData.unitListIndex].GetUnitParent();
                    UnitCTRL oya2 = _MapMain.unitManager.GetUnitCTRL( oya2id );
                    s = s + oya2.GetCharactorName();
                }
                s = s + "\n";
                s = s + "場所 x." + (int)myData.unitList[myData.unitListIndex].GetMapPosX() + " y."+ (int)myData.unitList[myData.unitListIndex].GetMapPosY() + "\n";



                nMenuWork = (int)1;
                // Rows 1 and 2 show current and maximum HP and MP. GetHP_MAX and GetMP_MAX are
                // called with 1 here, as everywhere in this class.
                s = s + Select(myData.m_nMapDebugThaadIndex, nMenuWork) + ColorStart(3,myData.m_nMapDebugThaadIndex , nMenuWork ,0) + " HP " + myData.unitList[myData.unitListIndex].GetHP() + "/" + myData.unitList[myData.unitListIndex].GetHP_MAX(1) +"\n" + ColorEnd(myData.m_nMapDebugThaadIndex, nMenuWork , 0);
                nMenuWork = (int)2;
                s = s + Select(myData.m_nMapDebugThaadIndex, nMenuWork) + ColorStart(3,myData.m_nMapDebugThaadIndex , nMenuWork ,0) + " MP " + myData.unitList[myData.unitListIndex].GetMP() + "/" + myData.unitList[myData.unitListIndex].GetMP_MAX(1)+"\n" + ColorEnd(myData.m_nMapDebugThaadIndex, nMenuWork , 0);
                nMenuWork = (int)3;
                s = s + Select(myData.m_nMapDebugThaadIndex, nMenuWork) + ColorStart(3,myData.m_nMapDebugThaadIndex , nMenuWork ,0) + " select Unit Dead" + "\n" + ColorEnd(myData.m_nMapDebugThaadIndex, nMenuWork , 0);
                nMenuWork = (int)4;
                s = s + Select(myData.m_nMapDebugThaadIndex, nMenuWork) + ColorStart(3,myData.m_nMapDebugThaadIndex , nMenuWork ,0) + " 魔法すべて覚える" + "\n" + ColorEnd(myData.m_nMapDebugThaadIndex, nMenuWork , 0);
                nMenuWork = (int)5;
                // The level is shown next to row 5, which steps it by one.
                s = s + Select(myData.m_nMapDebugThaadIndex, nMenuWork) + ColorStart(3,myData.m_nMapDebugThaadIndex , nMenuWork ,0) + " レベル変更 Lv." + myData.unitList[myData.unitListIndex].GetLevel() + "\n" + ColorEnd(myData.m_nMapDebugThaadIndex, nMenuWork , 0);
                nMenuWork = (int)6;
                s = s + Select(myData.m_nMapDebugThaadIndex, nMenuWork) + ColorStart(3,myData.m_nMapDebugThaadIndex , nMenuWork ,0) + " 「スキル(Ａ)セット」 " ;

                // Seven labels for m_nCatCLevel; the input section maps each one to a skill value
                // for slot 0.
                switch(myData.m_nCatCLevel)
                {
                    case 0: s = s + "黒（体魔）"; break;
                    case 1: s = s + "デバック（移体魔攻防）"; break;
                    case 2: s = s + "体力回復小"; break;
                    case 3: s = s + "体力回復大"; break;
                    case 4: s = s + "魔力回復小"; break;
                    case 5: s = s + "魔力回復大"; break;
                    case 6: s = s + "はずす"; break;
                }
                s = s + "\n" + ColorEnd(myData.m_nMapDebugThaadIndex, nMenuWork , 0);

                nMenuWork = (int)7;
                s = s + Select(myData.m_nMapDebugThaadIndex, nMenuWork) + ColorStart(3,myData.m_nMapDebugThaadIndex , nMenuWork ,0) + " 「スキル（Ｂ）セット」 ";
                // Ten labels for m_nCatDLevel, each mapped to a skill value for slot 1.
                switch(myData.m_nCatDLevel)
                {
                    case 0: s = s + "白（攻防魔抵） "; break;
                    case 1: s = s + "299（移） "; break;
                    case 2: s = s + "ひげ（指） "; break;
                    case 3: s = s + "空（回） "; break;
                    case 4: s = s + "香箱（移動DOWN） "; break;
                    case 5: s = s + "体力回復小"; break;
                    case 6: s = s + "体力回復大"; break;
                    case 7: s = s + "魔力回復小"; break;
                    case 8: s = s + "魔力回復大"; break;
                    case 9: s = s + "はずす "; break;

                }
                s = s + "\n" + ColorEnd(myData.m_nMapDebugThaadIndex, nMenuWork , 0);

                nMenuWork = (int)8;
                s = s + Select(myData.m_nMapDebugThaadIndex, nMenuWork) + ColorStart(3,myData.m_nMapDebugThaadIndex , nMenuWork ,0) + " 傭兵を一枚絵からユニット画像に変更 " + "\n" + ColorEnd(myData.m_nMapDebugThaadIndex, nMenuWork , 0);
                nMenuWork = (int)9;
                s = s + Select(myData.m_nMapDebugThaadIndex, nMenuWork) + ColorStart(3,myData.m_nMapDebugThaadIndex , nMenuWork ,0) + " アニメ変更 " + myData.m_nUnitAnimeIndex + "\n" + ColorEnd(myData.m_nMapDebugThaadIndex, nMenuWork , 0);
                nMenuWork = (int)10;
                s = s + Select(myData.m_nMapDebugThaadIndex, nMenuWork) + ColorStart(3,myData.m_nMapDebugThaadIndex , nMenuWork ,0) + " スプライトスタジオデータをノーマルカラーに " + "\n" + ColorEnd(myData.m_nMapDebugThaadIndex, nMenuWork , 0);
                nMenuWork = (int)11;
                s = s + Select(myData.m_nMapDebugThaadIndex, nMenuWork) + ColorStart(3,myData.m_nMapDebugThaadIndex , nMenuWork ,0) + " スプライトスタジオデータをグレースケールに " + "\n" + ColorEnd(myData.m_nMapDebugThaadIndex, nMenuWork , 0);
                nMenuWork = (int)12;
                s = s + Select(myData.m_nMapDebugThaadIndex, nMenuWork) + ColorStart(3,myData.m_nMapDebugThaadIndex , nMenuWork ,0);
                // Zero-padded to three digits: item 7 out of 125 shows as 007/125.
                s = s + myData.m_nUnitItemIndex.ToString("D3");
                s = s + "/";
                s = s + _MapMain.unitManager.itemDataCount.ToString("D3");
                s = s + "\n";
                // Names are shown in language slot 0.
                s = s + "「" + _MapMain.unitManager.itemData[myData.m_nUnitItemIndex].name[0] + "」";
                s = s + "を装備する ※装備制限を無視します。"+ "\n" + ColorEnd(myData.m_nMapDebugThaadIndex, nMenuWork , 0);

                nMenuWork = (int)13;
                s = s + Select(myData.m_nMapDebugThaadIndex, nMenuWork) + ColorStart(3,myData.m_nMapDebugThaadIndex , nMenuWork ,0) ;
                s = s + myData.m_nUnitMagicIndex.ToString("D3");
                s = s + "/";
                s = s + _MapMain.unitManager.magicDataCount.ToString("D3");
                s = s + "\n";
                s = s + "「" + _MapMain.unitManager.magicData[myData.m_nUnitMagicIndex].name[0] + "」";
                s = s + "を覚えます。" + "\n" + ColorEnd(myData.m_nMapDebugThaadIndex, nMenuWork , 0);

                nMenuWork = (int)14;
                s = s + Select(myData.m_nMapDebugThaadIndex, nMenuWork) + ColorStart(3,myData.m_nMapDebugThaadIndex , nMenuWork ,0) + "スキルをすべて覚えます。" + "\n" + ColorEnd(myData.m_nMapDebugThaadIndex, nMenuWork , 0);

                break;

            case (int)DEBUG_MENU_ENUM.HAWK_EYE:
                s = s + "\n";
                s = s + " 「持っている魔法を表示」" + "\n";
                s = s + " 「山田用画面」に戻るにはBボタン " + "\n";
                s = s + "\n";
                s = s + ColorStart(8,0,0,0) + " 操作方法"+"\n";
                s = s + " ユニットにカーソルをあわせてＬ２でそのキャラを表示します" + "\n";
                s = s + ColorEnd(0,0,0);

                nMenuWork = (int)0;
                s = s + Select(myData.m_nMapDebugThaadIndex, nMenuWork) + ColorStart(3,myData.m_nMapDebugThaadIndex , nMenuWork ,0) + " myData.unitList[" + myData.unitListIndex + "/" + myData.unitListMax + "].GetCharactorName = " + myData.unitList[myData.unitListIndex].GetCharactorName()+"\n" + ColorEnd(myData.m_nMapDebugThaadIndex, nMenuWork , 0);
                // One character per status entry: red (#ff0000ff) when GetMagicEffect for that
                // index is nonzero, dark grey (#444444ff) otherwise.
                s = s + "状態異常魔法編：";
                // MagicEffectName has 16 entries, so effects 0 to 15 are queried.
                for(int nSaikai = 0 ; nSaikai < MagicEffectName.Length; nSaikai++)
                {
                    if(myData.unitList[myData.unitListIndex].GetMagicEffect(nSaikai) != 0)
                    {
                        s = s + ColorStart(10,0,0,0);
                    }
                    else
                    {
                        s = s + ColorStart(9,0,0,0);
                    }
                    s = s + MagicEffectName[nSaikai];
                    s = s + ColorEnd(0,0,0);
                }
                s = s + "\n";

                // The magic list is printed only for categories 0 and 2; units of other categories
                // show just the status line.
                switch(myData.unitList[myData.unitListIndex].GetUnitCategory())
                {
                    case 0:
                    case 2:
                        s = s + " GetMagicCount = " + myData.unitList[myData.unitListIndex].GetMagicCount() + "\n";
                        List<int> idNDM = myData.unitList[myData.unitListIndex].GetMagicList();
                        {
                            GameCommon.MagicData md;
                            for( int j = 0 ; j < idNDM.Count ; j++)
                            {
                                // GetMagicList yields magic IDs, and each one is resolved to its
                                // data to get the name.
                                md = _MapMain.unitManager.GetMagicData(idNDM[j]);
                                s = s + string.Empty + md.name[0];
                                s = s + " ";
                                // Breaks the line after every fifth name, that is after j = 4, 9,
                                // 14 and so on.
                                if(j%5 == 4)
                                {
                                    s = s + "\n";
                                }
                            }
                        }
                        break;
                }
                break;

            case (int)DEBUG_MENU_ENUM.EAGLE_EYE:
                s = s + "\n";
                s = s + " 「ステータスを表示」" + "\n";
                s = s + " 「山田用画面」に戻るにはBボタン " + "\n";
                s = s + "\n";
                s = s + ColorStart(8,0,0,0) + " 操作方法"+"\n";
                s = s + " ユニットにカーソルをあわせてＬ２でそのキャラを表示します" + "\n";
                s = s + ColorEnd(0,0,0);

                nMenuWork = (int)0;
                s = s + Select(myData.m_nMapDebugThaadIndex, nMenuWork) + ColorStart(3,myData.m_nMapDebugThaadIndex , nMenuWork ,0) + " myData.unitList[" + myData.unitListIndex + "/" + myData.unitListMax + "].GetCharactorName = " + myData.unitList[myData.unitListIndex].GetCharactorName()+"\n" + ColorEnd(myData.m_nMapDebugThaadIndex, nMenuWork , 0);
                s = s + " class " + myData.unitList[myData.unitListIndex].GetClassName();
                s = s + " no." + myData.unitList[myData.unitListIndex].GetClassDataNumber();
                s = s + " point " + myData.unitList[myData.unitListIndex].GetClassPoint();
                s = s + " " + "\n";
                s = s + " 所属軍勢";
                // Faction names for 0 to 3; any other value is printed as its raw number.
                switch(myData.unitList[myData.unitListIndex].GetPlayerType())
                {
                    case 0: s = s + " 自軍 "; break;
                    case 1: s = s + " 味方NPC "; break;
                    case 2: s = s + " 敵軍 "; break;
                    case 3: s = s + " 第三者 "; break;
                    default: s = s + string.Empty + myData.unitList[myData.unitListIndex].GetPlayerType(); break;
                }

                // The AI number is wrapped in a green tag directly rather than through ColorStart.
                s = s + "<color=green>";
                s = s + " AI no." + myData.unitList[myData.unitListIndex].GetAINumber();
                s = s + "</color>";

                s = s + " 攻撃対象 no." + myData.unitList[myData.unitListIndex].GetAITargetUnit();
                s = s + " Defeat " + myData.unitList[myData.unitListIndex].GetKillCount();
                s = s + " Withdraw " + myData.unitList[myData.unitListIndex].GetWithdraw();
                s = s + " " + "\n";

                s = s + " Level "+ myData.unitList[myData.unitListIndex].GetLevel();
                s = s + " Exp " + myData.unitList[myData.unitListIndex].GetExp();
                s = s + " LevelUpType " + myData.unitList[myData.unitListIndex].GetLevelUpType();
                s = s + " " + "\n";
                s = s + " Hp " + myData.unitList[myData.unitListIndex].GetHP() + "/" + myData.unitList[myData.unitListIndex].GetHP_MAX(1);
                s = s + " Mp " + myData.unitList[myData.unitListIndex].GetMP() + "/" + myData.unitList[myData.unitListIndex].GetMP_MAX(1);
                s = s + " " + "\n";
                s = s + " CommandEffect";
                // Command effects for indexes 0 to 3 (attack, defense, magic attack and magic
                // defense), each read with argument 1.
                s = s + " 攻撃=" + myData.unitList[myData.unitListIndex].GetCommandEffect(0,1);
                s = s + " 防御=" + myData.unitList[myData.unitListIndex].GetCommandEffect(1,1);
                s = s + " 魔攻=" + myData.unitList[myData.unitListIndex].GetCommandEffect(2,1);
                s = s + " 魔防=" + myData.unitList[myData.unitListIndex].GetCommandEffect(3,1);
                s = s + " " + "\n";
                // Each stat is shown for arguments 0 and 1 side by side.
                s = s + " 攻撃 0=" + myData.unitList[myData.unitListIndex].GetP_Attack(0) + " 1=" + myData.unitList[myData.unitListIndex].GetP_Attack(1);
                s = s + " 防御 0=" + myData.unitList[myData.unitListIndex].GetP_Defense(0) + " 1=" + myData.unitList[myData.unitListIndex].GetP_Defense(1);
                s = s + " 魔攻 0=" + myData.unitList[myData.unitListIndex].GetM_Attack(0) + " 1=" + myData.unitList[myData.unitListIndex].GetM_Attack(1);
                s = s + " 魔防 0=" + myData.unitList[myData.unitListIndex].GetM_Defense(0) + " 1=" + myData.unitList[myData.unitListIndex].GetM_Defense(1);
                s = s + " " + "\n";
                s = s + " 器用 " + myData.unitList[myData.unitListIndex].GetDexterity(1);
                s = s + " 俊敏 " + myData.unitList[myData.unitListIndex].GetAgility(1);
                s = s + " 幸運 " + myData.unitList[myData.unitListIndex].GetLuck();
                s = s + " " + "\n";
                s = s + " 撃破数 " + myData.unitList[myData.unitListIndex].GetKillCount();
                s = s + " " + "\n";
                s = s + " 撤退数 " + myData.unitList[myData.unitListIndex].GetWithdraw();
                s = s + " " + "\n";
                break;

            case (int)DEBUG_MENU_ENUM.LIZARD_TAIL:
                s = s + "\n";
                s = s + " 「とかげのしっぽ 絵だけ表示」" + "\n";
                s = s + " 「山田用画面」に戻るにはBボタン " + "\n";
                s = s + "\n";
                s = s + ColorStart(8,0,0,0) + " 注意" + "\n";
                s = s + " アニメーション番号は若干ずれています。" + "\n";
                s = s + ColorEnd(0,0,0);
                nMenuWork = (int)0;
                // Row 0 picks the unitAnimeData entry whose animeFileName is shown here and used
                // for the spawned object.
                s = s + Select(myData.m_nMapDebugThaadIndex, nMenuWork) + ColorStart(3,myData.m_nMapDebugThaadIndex , nMenuWork ,0) + " Index[" + myData.LizardTailIndex + "/" + myData.LizardTailMax + "]" + "\n";
                s = s + " FileName = " + _MapMain.unitManager.unitAnimeData[myData.LizardTailIndex].animeFileName + "\n" + ColorEnd(myData.m_nMapDebugThaadIndex, nMenuWork , 0);
                nMenuWork = (int)1;
                s = s + Select(myData.m_nMapDebugThaadIndex, nMenuWork) + ColorStart(3,myData.m_nMapDebugThaadIndex , nMenuWork ,0) + " Index[" + myData.LizardTailAnimeIndex + "/" + myData.LizardTailAnimeMax + "]" + "\n";
                // Row 1 picks the animation and shows it with its name from
                // SSP_UnitAnime_NameList2.
                s = s + " FileName = " + SSP_UnitAnime_NameList2[(int)myData.LizardTailAnimeIndex] + "\n" + ColorEnd(myData.m_nMapDebugThaadIndex, nMenuWork , 0);
                break;

            case (int)DEBUG_MENU_ENUM.SEA_ANIMAL_FANG:
                s = s + "\n";
                s = s + " 「海獣の牙」" + "\n";
                s = s + " 「山田デバック画面」に戻るにはBボタン " + "\n";
                s = s + "\n";
                s = s + ColorStart(8,0,0,0) + "\n";
                s = s + ColorEnd(0,0,0);

                // Bounds found when the screen was entered; the index is stepped only between
                // EventScriptMin and EventScriptMax.
                s = s + "EventScriptIndex"  + myData.EventScriptIndex + "\n";
                s = s + "EventScriptMin"    + myData.EventScriptMin + "\n";
                s = s + "EventScriptMax"    + myData.EventScriptMax + "\n";
                s = s + "EventScriptCount"  + myData.EventScriptCount + "\n";

                // From here to the end of this case, nEndFlag is the eventData index.
                nEndFlag = myData.EventScriptIndex;
                // An entry counts as executed when the event flag for its eventNumber is set.
                if( StWork.GetEventFlag (_MapMain.eventData[ nEndFlag ].eventNumber) != 0)
                {
                    s = s + "実行済み" ;
                }
                else
                {
                    s = s + "未実行"  ;
                }
                s = s + "\n";
                s = s + "scenarioNumber = "    + _MapMain.eventData[ nEndFlag ].scenarioNumber + "\n";
                s = s + "eventNumber = "       + _MapMain.eventData[ nEndFlag ].eventNumber + "\n";
                s = s + "checkTiming = "       + _MapMain.eventData[ nEndFlag ].checkTiming + "\n";
                s = s + "checkTurn = "         + _MapMain.eventData[ nEndFlag ].checkTurn ;
                // Appends a marker when checkTurn equals the current turn.
                if(_MapMain.eventData[ nEndFlag ].checkTurn == _MapMain.gameSystemWork.gameTurn)
                {
                    s = s + "今ターン";
                }
                s = s + "\n";
                s = s + "checkPhase = "        + _MapMain.eventData[ nEndFlag ].checkPhase + "\n";
                // Both character IDs are resolved among alive units. A negative ID prints no name,
                // and an ID with no alive unit prints a not-found note.
                UnitCTRL idEvUCA = _MapMain.unitManager.SearchWorkFromCharaID(_MapMain.eventData[ nEndFlag ].charaID_A , (int)UnitCTRL.StateFlag.ALIVE);
                s = s + "charaID_A = "         + _MapMain.eventData[ nEndFlag ].charaID_A ;
                if(_MapMain.eventData[ nEndFlag ].charaID_A >= 0)
                {
                    if(idEvUCA == null)
                    {
                        s = s + "居ない？";
                    }
                    else
                    {
                        s = s + string.Empty + idEvUCA.GetCharactorName();
                    }
                }
                s = s + "\n";
                UnitCTRL idEvUCB = _MapMain.unitManager.SearchWorkFromCharaID(_MapMain.eventData[ nEndFlag ].charaID_B , (int)UnitCTRL.StateFlag.ALIVE);
                s = s + "charaID_B = "         + _MapMain.eventData[ nEndFlag ].charaID_B ;
                if(_MapMain.eventData[ nEndFlag ].charaID_B >= 0)
                {
                    if(idEvUCB == null)
                    {
                        s = s + "居ない？";
                    }
                    else
                    {
                        s = s + string.Empty + idEvUCB.GetCharactorName();
                    }
                }
                s = s + "\n";
                s = s + "checkFlag_ON = "      + _MapMain.eventData[ nEndFlag ].checkFlag_ON;
                // Next to each flag number, the current scenario flag value is shown; it is 0 when
                // the flag is off.
                s = s + "flag = " +  StWork.GetScenarioFlag(_MapMain.eventData[ nEndFlag ].checkFlag_ON);
                s = s + "\n";

                s = s + "checkFlag_OFF = "     + _MapMain.eventData[ nEndFlag ].checkFlag_OFF;
                s = s + "flag = " +  StWork.GetScenarioFlag(_MapMain.eventData[ nEndFlag ].checkFlag_OFF);
                s = s + "\n";
                // Four command entries are listed for every event.
                for( int i = 0; i < 4; i++ )
                {
                    s = s + "command = " + _MapMain.eventData[ nEndFlag ].command[i];
                    s = s + "\n";
                }
                break;
            case (int)DEBUG_MENU_ENUM.TANUKINO_SHOP:
                s = s + "\n";
                s = s + " 「たぬきのみせ」" + "\n";
                s = s + " 「山田デバック画面」に戻るにはBボタン " + "\n";
                s = s + "\n";
                s = s + ColorStart(8,0,0,0) + "\n";
                s = s + ColorEnd(0,0,0);

                // m_nMapDebugSubIndex doubles as the item index and is shown against
                // itemDataCount.
                s = s + myData.m_nMapDebugSubIndex.ToString("D3");
                s = s + "/";
                s = s + _MapMain.unitManager.itemDataCount.ToString("D3");
                s = s + "\n";
                switch(myData.m_nMapDebugSubIndex)
                {
                    // Row 0 is the bulk purchase entry and shows no item data.
                    case 0 :
                        s = s + "大量　購入";
                        s = s + "\n";
                        break;

                    default :
                        // Any other index shows that item's names, descriptions and stat values;
                        // multilingual text uses language slot 0.
                        nEndFlag = myData.m_nMapDebugSubIndex;
                        s = s + "購入";
                        s = s + "name = " + _MapMain.unitManager.itemData[nEndFlag].name[0] ;
                        s = s + "\n";
                        s = s + "description = " +  _MapMain.unitManager.itemData[nEndFlag].description[0] ;
                        s = s + "\n";
                        s = s + "descriptionShort = " +  _MapMain.unitManager.itemData[nEndFlag].descriptionShort[0] ;
                        s = s + "\n";
                        s = s + " unitAT = " +_MapMain.unitManager.itemData[nEndFlag].unitAT;
                        s = s + " unitDF = " +_MapMain.unitManager.itemData[nEndFlag].unitDF;
                        s = s + " unitMAT = " +_MapMain.unitManager.itemData[nEndFlag].unitMAT;
                        s = s + " unitMDF = " +_MapMain.unitManager.itemData[nEndFlag].unitMDF;
                        s = s + "\n";
                        s = s + " move = " +_MapMain.unitManager.itemData[nEndFlag].move;
                        s = s + "\n";
                        s = s + " HP = " +_MapMain.unitManager.itemData[nEndFlag].HP;
                        s = s + " MP = " +_MapMain.unitManager.itemData[nEndFlag].MP;
                        s = s + "\n";
                        s = s + " dexterity = " +_MapMain.unitManager.itemData[nEndFlag].dexterity;
                        s = s + " agility = " +_MapMain.unitManager.itemData[nEndFlag].agility;
                        s = s + "\n";
                        s = s + " commandRange = " +_MapMain.unitManager.itemData[nEndFlag].commandRange;
                        s = s + "\n";
                        s = s + " commandAT = " +_MapMain.unitManager.itemData[nEndFlag].commandAT;
                        s = s + " commandDF = " +_MapMain.unitManager.itemData[nEndFlag].commandDF;
                        s = s + " commandMAT = " +_MapMain.unitManager.itemData[nEndFlag].commandMAT;
                        s = s + " commandMDF = " +_MapMain.unitManager.itemData[nEndFlag].commandMDF;
                        break;
                }
                s = s + "\n";
                break;

            case (int)DEBUG_MENU_ENUM.VULTURE_HEAD:
                s = s + "\n";
                s = s + " 「ハゲタカの頭」" + "\n";
                s = s + " 「山田デバック画面」に戻るにはBボタン " + "\n";
                s = s + "\n";
                s = s + ColorStart(8,0,0,0) ;
                // Same pattern for skillData; this screen has no action and is for browsing only.
                s = s + myData.m_nMapDebugSubIndex.ToString("D3");
                s = s + "/";
                s = s + _MapMain.unitManager.skillDataCount.ToString("D3");
                s = s + "\n";
                nEndFlag = myData.m_nMapDebugSubIndex;
                s = s + "name = " + _MapMain.unitManager.skillData[nEndFlag].name[0] ;
                s = s + "\n";
                s = s + "description = " +  _MapMain.unitManager.skillData[nEndFlag].description[0] ;
                s = s + "\n";
                s = s + "descriptionShort = " +  _MapMain.unitManager.skillData[nEndFlag].descriptionShort[0] ;
                s = s + "\n";
                s = s + " unitAT = " +_MapMain.unitManager.skillData[nEndFlag].unitAT;
                s = s + " unitDF = " +_MapMain.unitManager.skillData[nEndFlag].unitDF;
                s = s + " unitMAT = " +_MapMain.unitManager.skillData[nEndFlag].unitMAT;
                s = s + " unitMDF = " +_MapMain.unitManager.skillData[nEndFlag].unitMDF;
                s = s + "\n";
                s = s + " move = " +_MapMain.unitManager.skillData[nEndFlag].move;
                s = s + " mercenary = " +_MapMain.unitManager.skillData[nEndFlag].mercenary;
                s = s + "\n";
                s = s + " HP = " +_MapMain.unitManager.skillData[nEndFlag].HP;
                s = s + " MP = " +_MapMain.unitManager.skillData[nEndFlag].MP;
                s = s + "\n";
                s = s + " dexterity = " +_MapMain.unitManager.skillData[nEndFlag].dexterity;
                s = s + " agility = " +_MapMain.unitManager.skillData[nEndFlag].agility;
                s = s + "\n";
                s = s + " commandRange = " +_MapMain.unitManager.skillData[nEndFlag].commandRange;
                s = s + "\n";
                s = s + " commandAT = " +_MapMain.unitManager.skillData[nEndFlag].commandAT;
                s = s + " commandDF = " +_MapMain.unitManager.skillData[nEndFlag].commandDF;
                s = s + " commandMAT = " +_MapMain.unitManager.skillData[nEndFlag].commandMAT;
                s = s + " commandMDF = " +_MapMain.unitManager.skillData[nEndFlag].commandMDF;
                s = s + ColorEnd(0,0,0);
                break;

            case (int)DEBUG_MENU_ENUM.SEAGULL_EGG:
                s = s + "\n";
                s = s + " 「かもめの玉子」" + "\n";
                s = s + " 「山田デバック画面」に戻るにはBボタン " + "\n";
                s = s + "\n";
                // Same pattern for classData, using fixed-width number formats such as D3 (7
                // prints as 007) and D4 for money_set.
                s = s + ColorStart(8,0,0,0) ;
                s = s + myData.m_nMapDebugSubIndex.ToString("D3");
                s = s + "/";
                s = s + _MapMain.unitManager.classDataCount.ToString("D3");
                s = s + "\n";
                nEndFlag = myData.m_nMapDebugSubIndex;
                s = s + "name = " + _MapMain.unitManager.classData[nEndFlag].name[0] ;
                s = s + "\n";
                s = s + "description = " +  _MapMain.unitManager.classData[nEndFlag].description[0] ;
                s = s + "\n";
                s = s + "classID = " +  _MapMain.unitManager.classData[nEndFlag].classID.ToString("D3") ;
                s = s + "\n";
                s = s + "groupType = " +  _MapMain.unitManager.classData[nEndFlag].groupType.ToString("D1") ;
                s = s + "\n";
                s = s + "category = " +  _MapMain.unitManager.classData[nEndFlag].category.ToString("D1") ;
                s = s + "\n";
                s = s + "unitType = " +  _MapMain.unitManager.classData[nEndFlag].unitType.ToString("D1") ;
                s = s + "\n";
                s = s + "moveRange = " +  _MapMain.unitManager.classData[nEndFlag].moveRange.ToString("D2") ;
                s = s + "\n";
                s = s + "commandRange = " +  _MapMain.unitManager.classData[nEndFlag].commandRange.ToString("D2") ;
                s = s + "\n";
                s = s + "commandATK = " +  _MapMain.unitManager.classData[nEndFlag].commandATK.ToString("D3") ;
                s = s + "\n";
                s = s + "commandDEF = " +  _MapMain.unitManager.classData[nEndFlag].commandDEF.ToString("D3") ;
                s = s + "\n";
                s = s + "commandMAG = " +  _MapMain.unitManager.classData[nEndFlag].commandMAG.ToString("D3") ;
                s = s + "\n";
                s = s + "commandREG = " +  _MapMain.unitManager.classData[nEndFlag].commandREG.ToString("D3") ;
                s = s + "\n";
                s = s + "moveType = " +  _MapMain.unitManager.classData[nEndFlag].moveType.ToString("D1") ;
                s = s + "\n";
                s = s + "mercenaryMax = " +  _MapMain.unitManager.classData[nEndFlag].mercenaryMax.ToString("D1") ;
                s = s + "\n";
                s = s + "unitSize = " +  _MapMain.unitManager.classData[nEndFlag].unitSize.ToString("D1") ;
                s = s + "\n";
                s = s + "battleSpeed = " +  _MapMain.unitManager.classData[nEndFlag].battleSpeed.ToString("D1") ;
                s = s + "\n";
                s = s + "guardCharactor = " +  _MapMain.unitManager.classData[nEndFlag].guardCharactor.ToString("D3") ;
                s = s + "\n";
                s = s + "exp_set = " +  _MapMain.unitManager.classData[nEndFlag].exp_set.ToString("D3") ;
                s = s + "\n";
                s = s + "money_set = " +  _MapMain.unitManager.classData[nEndFlag].money_set.ToString("D4") ;
                s = s + "\n";
                break;
        }

        int zTriggerButtonRepeat = 0;
        int zTriggerButtonControl = 0;
        int zTriggerButtonControl2 = 0;
        int zTriggerButtonControl3 = 0;

        // zTriggerButtonRepeat holds only A. FLAG_TEST uses it to toggle flags, so that left and
        // right, which change the flag number, never toggle a flag.
        zTriggerButtonRepeat = PadInputCTRL.Get_Button(0,PadInputCTRL.EachPadDefine.A);
        zTriggerButtonControl = zTriggerButtonRepeat;
        zTriggerButtonControl2 = zTriggerButtonRepeat;

        // zTriggerButtonControl3 holds B, which goes back one level or ends the menu.
        zTriggerButtonControl3 = PadInputCTRL.Get_Button(0 , PadInputCTRL.EachPadDefine.B );
        if (zTriggerButtonControl == 0)
        {
            // zTriggerButtonControl takes the first nonzero value among A, DPAD_RIGHT, DPAD_LEFT
            // and R2, so most confirm actions also fire from right, left or R2.
            zTriggerButtonControl = PadInputCTRL.Get_Button(0 , PadInputCTRL.EachPadDefine.DPAD_RIGHT );
        }
        if (zTriggerButtonControl == 0)
        {
            zTriggerButtonControl = PadInputCTRL.Get_Button(0 , PadInputCTRL.EachPadDefine.DPAD_LEFT );
        }
        if (zTriggerButtonControl == 0)
        {
            zTriggerButtonControl = PadInputCTRL.Get_Button(0 , PadInputCTRL.EachPadDefine.DPAD_LEFT );
        }
        if (zTriggerButtonControl == 0)
        {
            zTriggerButtonControl = PadInputCTRL.Get_Button(0 , PadInputCTRL.EachPadDefine.R2 );
        }
        // zTriggerButtonControl2 is A or R2 only. It confirms rows where left and right already
        // change a value, so stepping the value does not also apply it.
        if (zTriggerButtonControl2 == 0)
        {
            zTriggerButtonControl2 = PadInputCTRL.Get_Button(0 , PadInputCTRL.EachPadDefine.R2 );
        }

        // The text built above is shown before input changes the state, so the next frame shows
        // the result of this frame's input.
        OnScreenLog.SetMassage(s);
        // This second switch handles input for the same phase that was just drawn.
        switch (myData.m_nMapDebugPhase)
        {
            // DEBUG_END closes the menu at the end of this call. The phase stays DEBUG_END until
            // GameDebugKeyOperation sets a new one on the next START.
            case (int)DEBUG_MENU_ENUM.DEBUG_END:
                nExitFlag = 1;
                break;
            case (int)DEBUG_MENU_ENUM.DEBUG_CONFIRMATION:
                // Two rows: down goes 0, 1, 0 and up goes 0, 1, 0, wrapping at the row count.
                nMenuWork = 2;
                if( PadInputCTRL.Get_ButtonRepeat2(0,PadInputCTRL.EachPadDefine.DPAD_DOWN ) != 0)
                {
                    myData.m_nMapDebugConfirmationIndex++;
                    if( myData.m_nMapDebugConfirmationIndex >= nMenuWork )
                    {
                        myData.m_nMapDebugConfirmationIndex = 0;
                    }
                }
                if( PadInputCTRL.Get_ButtonRepeat2(0,PadInputCTRL.EachPadDefine.DPAD_UP ) != 0)
                {
                    myData.m_nMapDebugConfirmationIndex--;
                    if( myData.m_nMapDebugConfirmationIndex < 0 )
                    {
                        myData.m_nMapDebugConfirmationIndex = (int)nMenuWork - 1;
                    }
                }
                switch(myData.m_nMapDebugConfirmationIndex)
                {
                    // Row 0 ends the menu when confirmed.
                    case 0 :
                        if (zTriggerButtonControl == 1)
                        {
                            myData.m_nMapDebugPhase = (int)DEBUG_MENU_ENUM.DEBUG_END;
                        }
                        break;
                    // Row 1 moves on to the explanation and restarts its cursor at 0.
                    case 1 :
                        if (zTriggerButtonControl == 1)
                        {
                            myData.m_nMapDebugPhase = (int)DEBUG_MENU_ENUM.DEBUG_OPERATION_EXPLANATION;
                            myData.m_nMapDebugOperationExplanationIndex = 0;
                        }
                        break;
                }
                // B ends the menu from the warning, whichever row is selected.
                if (zTriggerButtonControl3 == 1)
                {
                    myData.m_nMapDebugPhase = (int)DEBUG_MENU_ENUM.DEBUG_END;
                }
                break;

            case (int)DEBUG_MENU_ENUM.DEBUG_OPERATION_EXPLANATION:
                nMenuWork = 2;
                if( PadInputCTRL.Get_ButtonRepeat2(0,PadInputCTRL.EachPadDefine.DPAD_DOWN ) != 0)
                {
                    myData.m_nMapDebugOperationExplanationIndex++;
                    if( myData.m_nMapDebugOperationExplanationIndex >= nMenuWork )
                    {
                        myData.m_nMapDebugOperationExplanationIndex = 0;
                    }
                }
                if( PadInputCTRL.Get_ButtonRepeat2(0,PadInputCTRL.EachPadDefine.DPAD_UP ) != 0)
                {
                    myData.m_nMapDebugOperationExplanationIndex--;
                    if( myData.m_nMapDebugOperationExplanationIndex < 0 )
                    {
                        myData.m_nMapDebugOperationExplanationIndex = (int)nMenuWork - 1;
                    }
                }
                switch(myData.m_nMapDebugOperationExplanationIndex)
                {
                    case 0 :
                        if (zTriggerButtonControl == 1)
                        {
                            myData.m_nMapDebugPhase = (int)DEBUG_MENU_ENUM.DEBUG_END;
                        }
                        break;
                    case 1 :
                        if (zTriggerButtonControl == 1)
                        {
                            // Accepting the explanation marks the contract as completed, so later
                            // openings skip these two screens.
                            myData.m_nMapDebugPhase = (int)DEBUG_MENU_ENUM.MAIN_MENU;
                            myData.m_nContractCompletion = 1;
                            myData.m_nMapDebugSubIndex = 0;
                        }
                        break;
                }
                if (zTriggerButtonControl3 == 1)
                {
                    myData.m_nMapDebugPhase = (int)DEBUG_MENU_ENUM.DEBUG_END;
                }
                break;

            // Both MAIN_MENU choices also record the branch in m_nMelroroFlag and restart the
            // shared cursor m_nMapDebugIndex.
            case (int)DEBUG_MENU_ENUM.MAIN_MENU:
                nMenuWork = 2;
                if( PadInputCTRL.Get_ButtonRepeat2(0,PadInputCTRL.EachPadDefine.DPAD_DOWN ) != 0)
                {
                    myData.m_nMapDebugTopIndex++;
                    if( myData.m_nMapDebugTopIndex >= nMenuWork )
                    {
                        myData.m_nMapDebugTopIndex = 0;
                    }
                }
                if( PadInputCTRL.Get_ButtonRepeat2(0,PadInputCTRL.EachPadDefine.DPAD_UP ) != 0)
                {
                    myData.m_nMapDebugTopIndex--;
                    if( myData.m_nMapDebugTopIndex < 0 )
                    {
                        myData.m_nMapDebugTopIndex = (int)nMenuWork - 1;
                    }
                }
                switch(myData.m_nMapDebugTopIndex)
                {
                    case 0 :
                        if (zTriggerButtonControl == 1)
                        {
                            myData.m_nMelroroFlag = 0;
                            myData.m_nMapDebugPhase = (int)DEBUG_MENU_ENUM.OPEN_DEBUG_MENU;
                            myData.m_nMapDebugIndex = 0;
                            OnScreenLog.SetVerflagg( (bool)false );
                        }
                        break;
                    case 1 :
                        if (zTriggerButtonControl == 1)
                        {
                            myData.m_nMelroroFlag = 1;
                            myData.m_nMapDebugPhase = (int)DEBUG_MENU_ENUM.My_DEBUG_MENU;
                            myData.m_nMapDebugIndex = 0;
                            OnScreenLog.SetVerflagg( (bool)false );
                        }
                        break;
                }
                // B ends the menu from MAIN_MENU.
                if (zTriggerButtonControl3 == 1)
                {
                    myData.m_nMapDebugPhase = (int)DEBUG_MENU_ENUM.DEBUG_END;
                }
                break;

            case (int)DEBUG_MENU_ENUM.OPEN_DEBUG_MENU:
                // Four rows: the re-action toggle, money, level 50 and class points 750.
                nMenuWork = 4;
                if( PadInputCTRL.Get_ButtonRepeat2(0,PadInputCTRL.EachPadDefine.DPAD_DOWN ) != 0)
                {
                    myData.m_nMapDebugIndex += 1;
                    if( myData.m_nMapDebugIndex >= nMenuWork )
                    {
                        myData.m_nMapDebugIndex = 0;
                    }
                }
                if( PadInputCTRL.Get_ButtonRepeat2(0,PadInputCTRL.EachPadDefine.DPAD_UP ) != 0)
                {
                    myData.m_nMapDebugIndex -= 1;
                    if( myData.m_nMapDebugIndex < 0)
                    {
                        myData.m_nMapDebugIndex = (int)nMenuWork - 1;
                    }
                }
                switch(myData.m_nMapDebugIndex)
                {
                    case 0 :
                        if (zTriggerButtonControl == 1)
                        {
                            // Toggles NoKeyReMove between 0 and 1; any nonzero value counts as on
                            // and becomes 0.
                            myData.NoKeyReMove = ((myData.NoKeyReMove == 0)? 1 : 0) ;
                        }
                        break;
                    case 1 :
                        // Money step: 10000 with R2 held, 100 with L2 held, otherwise 1. Right
                        // adds the step and left subtracts it, once for each repeat that
                        // Get_ButtonRepeat2 reports.
                        nEndFlag = 100;
                        if ( PadInputCTRL.Get_Button(0 , PadInputCTRL.EachPadDefine.R2 ) != 0)
                        {
                            nEndFlag = 10000;
                        }
                        else
                        if (PadInputCTRL.Get_Button(0 , PadInputCTRL.EachPadDefine.L2 ) != 0)
                        {
                            nEndFlag = 100;
                        }
                        else
                        {
                            nEndFlag = 1;
                        }
                        if( PadInputCTRL.Get_ButtonRepeat2(0,PadInputCTRL.EachPadDefine.DPAD_RIGHT ) != 0)
                        {
                            _MapMain.gameSystemWork.money += nEndFlag;
                        }
                        if( PadInputCTRL.Get_ButtonRepeat2(0,PadInputCTRL.EachPadDefine.DPAD_LEFT ) != 0)
                        {
                            _MapMain.gameSystemWork.money -= nEndFlag;
                        }
                        // Money is clamped to 0 through 9,999,999: 50 minus 100 becomes 0, and
                        // 9,995,000 plus 10,000 becomes 9,999,999.
                        if( _MapMain.gameSystemWork.money < 0)
                        {
                            _MapMain.gameSystemWork.money = 0;
                        }
                        if( _MapMain.gameSystemWork.money > 9999999)
                        {
                            _MapMain.gameSystemWork.money = 9999999;
                        }
                        break;
                    case 2 :
                        if (zTriggerButtonControl == 1)
                        {
                            // Gets the alive units and logs their count, then sets to level 50
                            // those with category 0 in the FRIEND faction, logging each name.
                            List<UnitCTRL> listUnit = _MapMain.unitManager.GetUnitListByState( (int)UnitCTRL.StateFlag.ALIVE );
                            int listUnitCount = listUnit.Count;
                            UnityEngine.Debug.Log("unitList.Count =" + listUnit.Count);
                            for(int i = 0 ; i < listUnitCount ; i++)
                            {
                                if(listUnit[i].GetUnitCategory() == 0)                       // ユニットの傭兵度確認
                                {
                                    if(listUnit[i].GetPlayerType() == (int)UnitCTRL.UnitFaction.FRIEND)     // ユニットの軍勢確認
                                    {
                                        UnityEngine.Debug.Log("unitList[" + i + "].GetCharactorName =" + listUnit[i].GetCharactorName());
                                        listUnit[i].SetLevel(50);
                                    }
                                }
                            }
                        }
                        break;
                    case 3 :
                        if (zTriggerButtonControl == 1)
                        {
                            // Same filter as row 2, but sets class points to 750 instead.
                            List<UnitCTRL> listUnit = _MapMain.unitManager.GetUnitListByState( (int)UnitCTRL.StateFlag.ALIVE );
                            int listUnitCount = listUnit.Count;
                            UnityEngine.Debug.Log("unitList.Count =" + listUnit.Count);
                            for(int i = 0 ; i < listUnitCount ; i++)
                            {
                                if(listUnit[i].GetUnitCategory() == 0)                       // ユニットの傭兵度確認
                                {
                                    if(listUnit[i].GetPlayerType() == (int)UnitCTRL.UnitFaction.FRIEND)     // ユニットの軍勢確認
                                    {
                                        UnityEngine.Debug.Log("unitList[" + i + "].GetCharactorName =" + listUnit[i].GetCharactorName());
                                        listUnit[i].SetClassPoint(750);
                                    }
                                }
                            }
                        }
                        break;
                }
                // B returns from OPEN_DEBUG_MENU to MAIN_MENU.
                if (zTriggerButtonControl3 == 1)
                {
                    myData.m_nMapDebugPhase = (int)DEBUG_MENU_ENUM.MAIN_MENU;
                }
                break;

            case (int)DEBUG_MENU_ENUM.My_DEBUG_MENU:
                // Fifteen rows, 0 to 14, matching the rows drawn for My_DEBUG_MENU.
                nMenuWork = 15;
                if( PadInputCTRL.Get_ButtonRepeat2(0,PadInputCTRL.EachPadDefine.DPAD_DOWN ) != 0)
                {
                    myData.m_nMapDebugIndex += 1;
                    if( myData.m_nMapDebugIndex >= nMenuWork )
                    {
                        myData.m_nMapDebugIndex = 0;
                    }
                }
                if( PadInputCTRL.Get_ButtonRepeat2(0,PadInputCTRL.EachPadDefine.DPAD_UP ) != 0)
                {
                    myData.m_nMapDebugIndex -= 1;
                    if( myData.m_nMapDebugIndex < 0)
                    {
                        myData.m_nMapDebugIndex = (int)nMenuWork - 1;
                    }
                }
                switch(myData.m_nMapDebugIndex)
                {
                    case 0 :
                        if (zTriggerButtonControl == 1)
                        {
                            myData.NoKeyReMove = ((myData.NoKeyReMove == 0)? 1 : 0) ;
                        }
                        break;
                    case 1 :
                        if (zTriggerButtonControl == 1)
                        {
                            myData.NoKeyHpRecovery = ((myData.NoKeyHpRecovery == 0)? 1 : 0) ;
                        }
                        break;
                    case 2 :
                        if (zTriggerButtonControl == 1)
                        {
                            myData.m_nMapDebugPhase = (int)DEBUG_MENU_ENUM.MELRORO_TEST;
                            myData.m_nMapDebugSubIndex = 0;
                        }
                        break;
                    case 3 :
                        if (zTriggerButtonControl == 1)
                        {
                            myData.m_nMapDebugPhase = (int)DEBUG_MENU_ENUM.VOICE_TEST;
                            myData.m_nMapDebugSubIndex = 0;
                        }
                        break;
                    case 4 :
                        // Right raises the target turn only while it is below 30, and left lowers
                        // it only while it is above 1, so a value that starts in 1 to 30 stays
                        // there.
                        if ( PadInputCTRL.Get_ButtonRepeat2(0,PadInputCTRL.EachPadDefine.DPAD_RIGHT ) != 0 && myData.m_nMapTrunNumber < 30 )
                        {
                            myData.m_nMapTrunNumber++;
                        }
                        if ( PadInputCTRL.Get_ButtonRepeat2(0,PadInputCTRL.EachPadDefine.DPAD_LEFT ) != 0 && myData.m_nMapTrunNumber > 1 )
                        {
                            myData.m_nMapTrunNumber--;
                        }
                        // Applying the turn closes the menu, writes the turn into gameSystemWork
                        // and sets freeCursolMode to 0.
                        if (zTriggerButtonControl2 == 1)
                        {
                            myData.m_nMapSystemDebugFlag = 0;
                            OnScreenLog.SetMassageFlag((bool)false);
                            _MapMain.gameSystemWork.gameTurn = myData.m_nMapTrunNumber;
                            _MapMain.freeCursolMode = 0;
                        }
                        break;
                    // Sets scenarioClear to 1 and closes the menu in the same step.
                    case 5 :
                        if (zTriggerButtonControl == 1)
                        {
                            myData.m_nMapSystemDebugFlag = 0;
                            OnScreenLog.SetMassageFlag((bool)false);
                            _MapMain.gameSystemWork.scenarioClear = 1;
                        }
                        break;
                    case 6 :
                        if (zTriggerButtonControl == 1)
                        {
                            myData.m_nMapDebugPhase = (int)DEBUG_MENU_ENUM.FLAG_TEST;
                            myData.m_nMapDebugSubIndex = 0;
                        }
                        break;
                    case 7 :
                        if (zTriggerButtonControl == 1)
                        {
                            myData.m_nMapDebugPhase = (int)DEBUG_MENU_ENUM.SEA_ANIMAL_FANG;
                            myData.m_nMapDebugSubIndex = 0;


                            // Scans every eventData entry for those whose scenarioNumber equals
                            // the current scenario, recording the first index, the last index and
                            // the count.
                            int nIndex = _MapMain.eventDataCount;
                            myData.EventScriptIndex = 0;
                            myData.EventScriptMin = -1;
                            myData.EventScriptMax = -1;
                            myData.EventScriptCount = 0;

                            for ( int j = 0; j < nIndex; j++ )
                            {
                                if (_MapMain.eventData[j].scenarioNumber == _MapMain.gameSystemWork.scenarioNumber)
                                {
                                    if( myData.EventScriptMin < 0 )
                                    {
                                        myData.EventScriptMin = j;
                                    }
                                    myData.EventScriptCount++;
                                    // Example: matches at 5, 6 and 9 give Min 5, Max 9 and Count
                                    // 3, and the index starts at 5. Stepping later walks every
                                    // index from 5 to 9, including 7 and 8.
                                    myData.EventScriptMax = j;
                                }
                            }
                            myData.EventScriptIndex = myData.EventScriptMin;
                            myData.m_nMapDebugSubIndex = 0;
                            // With no matching entry the phase reverts at once, so SEA_ANIMAL_FANG
                            // never opens with Min and Max at -1.
                            if( myData.EventScriptCount == 0 )
                            {
                                myData.m_nMapDebugPhase = (int)DEBUG_MENU_ENUM.My_DEBUG_MENU;
                            }
                        }
                        break;
                    case 8 :
                        if (zTriggerButtonControl == 1)
                        {
                            myData.m_nMapDebugPhase = (int)DEBUG_MENU_ENUM.TANUKINO_SHOP;
                            myData.m_nMapDebugSubIndex = 0;
                        }
                        break;
                    case 9 :
                        if (zTriggerButtonControl == 1)
                        {
                            myData.m_nMapDebugPhase = (int)DEBUG_MENU_ENUM.VULTURE_HEAD;
                            myData.m_nMapDebugSubIndex = 0;
                        }
                        break;
                    case 10 :
                        if (zTriggerButtonControl == 1)
                        {
                            myData.m_nMapDebugPhase = (int)DEBUG_MENU_ENUM.SEAGULL_EGG;
                            myData.m_nMapDebugSubIndex = 0;
                        }
                        break;
                    // Combines OPEN_DEBUG_MENU rows 2 and 3: level 50 and class points 750 for
                    // category-0 FRIEND units.
                    case 11 :
                        if (zTriggerButtonControl == 1)
                        {
                            List<UnitCTRL> listUnit = _MapMain.unitManager.GetUnitListByState( (int)UnitCTRL.StateFlag.ALIVE );
                            int listUnitCount = listUnit.Count;
                            UnityEngine.Debug.Log("unitList.Count =" + listUnit.Count);
                            for(int i = 0 ; i < listUnitCount ; i++)
                            {
                                if(listUnit[i].GetUnitCategory() == 0)                       // ユニットの傭兵度確認
                                {
                                    if(listUnit[i].GetPlayerType() == (int)UnitCTRL.UnitFaction.FRIEND)     // ユニットの軍勢確認
                                    {
                                        UnityEngine.Debug.Log("unitList[" + i + "].GetCharactorName =" + listUnit[i].GetCharactorName());
                                        listUnit[i].SetLevel(50);
                                        listUnit[i].SetClassPoint(750);
                                    }
                                }
                            }
                        }
                        break;
                    case 12 :
                        if (zTriggerButtonControl == 1)
                        {
                            List<UnitCTRL> listUnit = _MapMain.unitManager.GetUnitListByState( (int)UnitCTRL.StateFlag.ALIVE );
                            int listUnitCount = listUnit.Count;
                            UnityEngine.Debug.Log("unitList.Count =" + listUnit.Count);
                            for(int i = 0 ; i < listUnitCount ; i++)
                            {
                                UnityEngine.Debug.Log("unitList[" + i + "].GetCharactorName =" + listUnit[i].GetCharactorName());
                                // HP above 10 drops by 10, and HP of 10 or less is set to 1, so
                                // this never brings a unit to 0: 25 becomes 15 and 8 becomes 1.
                                if( listUnit[i].GetHP() > 10)
                                {
                                    listUnit[i].AddHP(-10);
                                }
                                else
                                {
                                    listUnit[i].SetHP(1);
                                }
                            }
                        }
                        break;
                    case 13 :
                        if (zTriggerButtonControl == 1)
                        {
                            List<UnitCTRL> listUnit = _MapMain.unitManager.GetUnitListByState( (int)UnitCTRL.StateFlag.ALIVE );
                            int listUnitCount = listUnit.Count;
                            UnityEngine.Debug.Log("unitList.Count =" + listUnit.Count);
                            for(int i = 0 ; i < listUnitCount ; i++)
                            {
                                UnityEngine.Debug.Log("unitList[" + i + "].GetCharactorName =" + listUnit[i].GetCharactorName());
                                // Every alive unit outside the FRIEND faction gets AI number 11.
                                if(listUnit[i].GetPlayerType() != (int)UnitCTRL.UnitFaction.FRIEND)
                                {
                                    listUnit[i].SetAINumber(11);
                                }
                            }
                        }
                        break;
                    case 14 :
                        // The same money editor as OPEN_DEBUG_MENU row 1, with the same steps and
                        // clamp.
                        nEndFlag = 100;
                        if ( PadInputCTRL.Get_Button(0 , PadInputCTRL.EachPadDefine.R2 ) != 0)
                        {
                            nEndFlag = 10000;
                        }
                        else
                        if (PadInputCTRL.Get_Button(0 , PadInputCTRL.EachPadDefine.L2 ) != 0)
                        {
                            nEndFlag = 100;
                        }
                        else
                        {
                            nEndFlag = 1;
                        }
                        if( PadInputCTRL.Get_ButtonRepeat2(0,PadInputCTRL.EachPadDefine.DPAD_RIGHT ) != 0)
                        {
                            _MapMain.gameSystemWork.money += nEndFlag;
                        }
                        if( PadInputCTRL.Get_ButtonRepeat2(0,PadInputCTRL.EachPadDefine.DPAD_LEFT ) != 0)
                        {
                            _MapMain.gameSystemWork.money -= nEndFlag;
                        }
                        if( _MapMain.gameSystemWork.money < 0)
                        {
                            _MapMain.gameSystemWork.money = 0;
                        }
                        if( _MapMain.gameSystemWork.money > 9999999)
                        {
                            _MapMain.gameSystemWork.money = 9999999;
                        }
                        break;
                }
                // B returns to MAIN_MENU.
                if (zTriggerButtonControl3 == 1)
                {
                    myData.m_nMapDebugPhase = (int)DEBUG_MENU_ENUM.MAIN_MENU;
                }
                break;
            case (int)DEBUG_MENU_ENUM.MELRORO_TEST:
                // Twelve rows, 0 to 11.
                nMenuWork = 12;
                if( PadInputCTRL.Get_ButtonRepeat2(0,PadInputCTRL.EachPadDefine.DPAD_DOWN ) != 0)
                {
                    myData.m_nMapDebugSubIndex += 1;
                    if( myData.m_nMapDebugSubIndex >= nMenuWork )
                    {
                        myData.m_nMapDebugSubIndex = 0;
                    }
                }
                if( PadInputCTRL.Get_ButtonRepeat2(0,PadInputCTRL.EachPadDefine.DPAD_UP ) != 0)
                {
                    myData.m_nMapDebugSubIndex -= 1;
                    if( myData.m_nMapDebugSubIndex < 0)
                    {
                        myData.m_nMapDebugSubIndex = (int)nMenuWork - 1;
                    }
                }
                switch(myData.m_nMapDebugSubIndex)
                {
                    case 0 :
                        if( PadInputCTRL.Get_ButtonRepeat2(0,PadInputCTRL.EachPadDefine.DPAD_RIGHT ) != 0)
                        {
                            // Right and left cycle m_nThorLevel through 0 to 3 with wrapping: 3
                            // plus one gives 0 and 0 minus one gives 3.
                            myData.m_nThorLevel++;
                            if( myData.m_nThorLevel > 3)
                            {
                                myData.m_nThorLevel = 0;
                            }
                        }
                        if( PadInputCTRL.Get_ButtonRepeat2(0,PadInputCTRL.EachPadDefine.DPAD_LEFT ) != 0)
                        {
                            myData.m_nThorLevel--;
                            if( myData.m_nThorLevel < 0)
                            {
                                myData.m_nThorLevel = 3;
                            }
                        }
                        // Applying removes units from the alive list: variant 0 every mercenary, 1
                        // mercenaries outside FRIEND, 2 FRIEND mercenaries, 3 contractors in ENEMY
                        // or OTHER. Each removal drains HP by the unit's maximum, calls
                        // CheckUnitDead(3) and then DeleteUnitDead.
                        if( zTriggerButtonControl2 == 1)
                        {
                            List<UnitCTRL> listUnit = _MapMain.unitManager.GetUnitListByState( (int)UnitCTRL.StateFlag.ALIVE );
                            int listUnitCount = listUnit.Count;
                            UnityEngine.Debug.Log("unitList.Count =" + listUnit.Count);
                            switch(myData.m_nThorLevel)
                            {
                                case 0 :
                                    for(int i = 0 ; i < listUnitCount ; i++)
                                    {
                                        if(listUnit[i].GetUnitCategory() == (int)UnitCTRL.UnitCategory.MERCENARY)                       // ユニットの傭兵度確認
                                        {
                                            UnityEngine.Debug.Log("unitList[" + i + "].GetCharactorName =" + listUnit[i].GetCharactorName());
                                            listUnit[i].AddHP(-listUnit[i].GetHP_MAX(1));
                                            listUnit[i].CheckUnitDead(3);
                                            _MapMain.unitManager.DeleteUnitDead(listUnit[i]);
                                        }
                                    }
                                    _MapMain.freeCursolMode = 100;
                                    break;
                                case 1:
                                    for(int i = 0 ; i < listUnitCount ; i++)
                                    {
                                        if(listUnit[i].GetUnitCategory() == (int)UnitCTRL.UnitCategory.MERCENARY)                       // ユニットの傭兵度確認
                                        {
                                            if(listUnit[i].GetPlayerType() != (int)UnitCTRL.UnitFaction.FRIEND)     // ユニットの軍勢確認
                                            {
                                                UnityEngine.Debug.Log("unitList[" + i + "].GetCharactorName =" + listUnit[i].GetCharactorName());
                                            listUnit[i].AddHP(-listUnit[i].GetHP_MAX(1));
                                                listUnit[i].CheckUnitDead(3);
                                                _MapMain.unitManager.DeleteUnitDead(listUnit[i]);
                                            }
                                        }
                                    }
                                    _MapMain.freeCursolMode = 100;
                                    break;
                                case 2:
                                    for(int i = 0 ; i < listUnitCount ; i++)
                                    {
                                        if(listUnit[i].GetUnitCategory() == (int)UnitCTRL.UnitCategory.MERCENARY)                       // ユニットの傭兵度確認
                                        {
                                            if(listUnit[i].GetPlayerType() == (int)UnitCTRL.UnitFaction.FRIEND)     // ユニットの軍勢確認
                                            {
                                                UnityEngine.Debug.Log("unitList[" + i + "].GetCharactorName =" + listUnit[i].GetCharactorName());
                                            listUnit[i].AddHP(-listUnit[i].GetHP_MAX(1));
                                                listUnit[i].CheckUnitDead(3);
                                                _MapMain.unitManager.DeleteUnitDead(listUnit[i]);
                                            }
                                        }
                                    }
                                    _MapMain.freeCursolMode = 100;
                                    break;
                                case 3:
                                    // Variant 3 first collects its targets in a separate list and
                                    // removes them in a second pass, so the filtering loop
                                    // finishes over the alive list before any deletion.
                                    List<UnitCTRL> nignoUC = new List<UnitCTRL>();
                                    nignoUC.Clear();
                                    for(int i = 0 ; i < listUnitCount ; i++)
                                    {
                                        if(listUnit[i].GetUnitCategory() == (int)UnitCTRL.UnitCategory.CONTRACTOR)                       // ユニットの傭兵度確認
                                        {
                                            if(listUnit[i].GetPlayerType() == (int)UnitCTRL.UnitFaction.ENEMY || listUnit[i].GetPlayerType() == (int)UnitCTRL.UnitFaction.OTHER)     // ユニットの軍勢確認
                                            {
                                                UnityEngine.Debug.Log("unitList[" + i + "].GetCharactorName =" + listUnit[i].GetCharactorName());
                                                nignoUC.Add(listUnit[i]);
                                            }
                                        }
                                    }
                                    listUnitCount = nignoUC.Count;
                                    for(int i = 0 ; i < listUnitCount ; i++)
                                    {
                                        nignoUC[i].AddHP(-nignoUC[i].GetHP_MAX(1));
                                        nignoUC[i].CheckUnitDead(3);
                                        _MapMain.unitManager.DeleteUnitDead(nignoUC[i]);
                                    }
                                    // Variants 0 to 2 set freeCursolMode to 100, and variant 3
                                    // sets it to 200.
                                    _MapMain.freeCursolMode = 200;
                                    break;
                            }



                            // Whatever the variant, the menu closes after applying.
                            myData.m_nMapSystemDebugFlag = 0;
                            OnScreenLog.SetMassageFlag((bool)false);
                        }
                        break;
                    case 1 :
                        // With R2 held, right and left cycle the category filter through 0 to 2.
                        // Otherwise, with L2 held, they cycle the faction filter through 0 to 3.
                        // With neither held, nothing changes.
                        if( PadInputCTRL.Get_Button(0,PadInputCTRL.EachPadDefine.R2 ) != 0)
                        {
                            if( PadInputCTRL.Get_ButtonRepeat2(0,PadInputCTRL.EachPadDefine.DPAD_RIGHT ) != 0)
                            {
                                myData.m_nSkillSetCategory++;
                                if( myData.m_nSkillSetCategory > 2 )
                                {
                                    myData.m_nSkillSetCategory = 0;
                                }
                            }
                            if( PadInputCTRL.Get_ButtonRepeat2(0,PadInputCTRL.EachPadDefine.DPAD_LEFT ) != 0)
                            {
                                myData.m_nSkillSetCategory--;
                                if( myData.m_nSkillSetCategory < 0 )
                                {
                                    myData.m_nSkillSetCategory = 2;
                                }
                            }
                        }
                        else
                        if (PadInputCTRL.Get_Button(0 , PadInputCTRL.EachPadDefine.L2 ) != 0)
                        {
                            if( PadInputCTRL.Get_ButtonRepeat2(0,PadInputCTRL.EachPadDefine.DPAD_RIGHT ) != 0)
                            {
                                myData.m_nSkillSetType++;
                                if( myData.m_nSkillSetType > 3 )
                                {
                                    myData.m_nSkillSetType = 0;
                                }
                            }
                            if( PadInputCTRL.Get_ButtonRepeat2(0,PadInputCTRL.EachPadDefine.DPAD_LEFT ) != 0)
                            {
                                myData.m_nSkillSetType--;
                                if( myData.m_nSkillSetType < 0 )
                                {
                                    myData.m_nSkillSetType = 3;
                                }
                            }
                        }
                        break;
                    case 2 :
                        if( PadInputCTRL.Get_ButtonRepeat2(0,PadInputCTRL.EachPadDefine.DPAD_RIGHT ) != 0)
                        {
                            // m_nCatALevel cycles through 0 to 2 with wrapping.
                            myData.m_nCatALevel++;
                            if( myData.m_nCatALevel > 2 )
                            {
                                myData.m_nCatALevel = 0;
                            }
                        }
                        if( PadInputCTRL.Get_ButtonRepeat2(0,PadInputCTRL.EachPadDefine.DPAD_LEFT ) != 0)
                        {
                            myData.m_nCatALevel--;
                            if( myData.m_nCatALevel < 0 )
                            {
                                myData.m_nCatALevel = 2;
                            }
                        }
                        // Applies to alive units whose category equals m_nSkillSetCategory and
                        // whose faction equals m_nSkillSetType. For example, category 1 and type 2
                        // reach only units for which GetUnitCategory returns 1 and GetPlayerType
                        // returns 2.
                        if (zTriggerButtonControl2 == 1)
                        {
                            List<UnitCTRL> listUnit = _MapMain.unitManager.GetUnitListByState( (int)UnitCTRL.StateFlag.ALIVE );
                            int listUnitCount = listUnit.Count;
                            UnityEngine.Debug.Log("unitList.Count =" + listUnit.Count);
                            for(int i = 0 ; i < listUnitCount ; i++)
                            {
                                if(listUnit[i].GetUnitCategory() == myData.m_nSkillSetCategory)                       // ユニットの傭兵度確認
                                {
                                    if(listUnit[i].GetPlayerType() == myData.m_nSkillSetType)     // ユニットの軍勢確認
                                    {
                                        UnityEngine.Debug.Log("unitList[" + i + "].GetCharactorName =" + listUnit[i].GetCharactorName());
                                        // Choice 0, 1 or 2 writes 97, 99 or -1 into skill slot 0.
                                        if(myData.m_nCatALevel == 0)
                                        {
                                            listUnit[i].SetSkillSelect(0 , 97);
                                        }
                                        if(myData.m_nCatALevel == 1)
                                        {
                                            listUnit[i].SetSkillSelect(0 , 99);
                                        }
                                        if(myData.m_nCatALevel == 2)
                                        {
                                            listUnit[i].SetSkillSelect(0 , -1);
                                        }
                                    }
                                }
                            }
                        }
                        break;
                    case 3 :
                        if( PadInputCTRL.Get_ButtonRepeat2(0,PadInputCTRL.EachPadDefine.DPAD_RIGHT ) != 0)
                        {
                            // m_nCatBLevel cycles through 0 to 5 with wrapping.
                            myData.m_nCatBLevel++;
                            if( myData.m_nCatBLevel > 5 )
                            {
                                myData.m_nCatBLevel = 0;
                            }
                        }
                        if( PadInputCTRL.Get_ButtonRepeat2(0,PadInputCTRL.EachPadDefine.DPAD_LEFT ) != 0)
                        {
                            myData.m_nCatBLevel--;
                            if( myData.m_nCatBLevel < 0 )
                            {
                                myData.m_nCatBLevel = 5;
                            }
                        }
                        if (zTriggerButtonControl2 == 1)
                        {
                            List<UnitCTRL> listUnit = _MapMain.unitManager.GetUnitListByState( (int)UnitCTRL.StateFlag.ALIVE );
                            int listUnitCount = listUnit.Count;
                            UnityEngine.Debug.Log("unitList.Count =" + listUnit.Count);
                            for(int i = 0 ; i < listUnitCount ; i++)
                            {
                                if(listUnit[i].GetUnitCategory() == myData.m_nSkillSetCategory)                       // ユニットの傭兵度確認
                                {
                                    if(listUnit[i].GetPlayerType() == myData.m_nSkillSetType)     // ユニットの軍勢確認
                                    {
                                        UnityEngine.Debug.Log("unitList[" + i + "].GetCharactorName =" + listUnit[i].GetCharactorName());
                                        // Choices 0 to 5 write 96, 95, 94, 93, 92 or -1 into skill
                                        // slot 1 of every matching unit.
                                        switch(myData.m_nCatBLevel)
                                        {
                                            case 0:
                                                listUnit[i].SetSkillSelect(1 , 96);
                                                break;
                                            case 1:
                                                listUnit[i].SetSkillSelect(1 , 95);
                                                break;
                                            case 2:
                                                listUnit[i].SetSkillSelect(1 , 94);
                                                break;
                                            case 3:
                                                listUnit[i].SetSkillSelect(1 , 93);
                                                break;
                                            case 4:
                                                listUnit[i].SetSkillSelect(1 , 92);
                                                break;
                                            case 5:
                                                listUnit[i].SetSkillSelect(1 , -1);
                                                break;
                                        }
                                    }
                                }
                            }
                        }
                        break;
                    case 4 :
                        // Category-0 FRIEND units learn every magic and are set to level 50.
                        if (zTriggerButtonControl == 1)
                        {
                            List<UnitCTRL> listUnit = _MapMain.unitManager.GetUnitListByState( (int)UnitCTRL.StateFlag.ALIVE );
                            int listUnitCount = listUnit.Count;
                            UnityEngine.Debug.Log("unitList.Count =" + listUnit.Count);
                            for(int i = 0 ; i < listUnitCount ; i++)
                            {
                                if(listUnit[i].GetUnitCategory() == 0)                       // ユニットの傭兵度確認
                                {
                                    if(listUnit[i].GetPlayerType() == (int)UnitCTRL.UnitFaction.FRIEND)     // ユニットの軍勢確認
                                    {
                                        UnityEngine.Debug.Log("unitList[" + i + "].GetCharactorName =" + listUnit[i].GetCharactorName());
                                        listUnit[i].SetMagicFlagAll();
                                        listUnit[i].SetLevel(50);
                                    }
                                }
                            }
                        }
                        break;
                    case 5 :
                        if (zTriggerButtonControl == 1)
                        {
                            List<UnitCTRL> listUnit = _MapMain.unitManager.GetUnitListByState( (int)UnitCTRL.StateFlag.ALIVE );
                            int listUnitCount = listUnit.Count;
                            UnityEngine.Debug.Log("unitList.Count =" + listUnit.Count);
                            for(int i = 0 ; i < listUnitCount ; i++)
                            {
                                UnityEngine.Debug.Log("unitList[" + i + "].GetCharactorName =" + listUnit[i].GetCharactorName());
                                // Adds each unit's maximum HP and MP to its current values; any
                                // cap is left to AddHP and AddMP.
                                listUnit[i].AddHP((int)listUnit[i].GetHP_MAX(1));
                                listUnit[i].AddMP((int)listUnit[i].GetMP_MAX(1));
                            }
                        }
                        break;
                    case 6 :
                        if (zTriggerButtonControl == 1)
                        {
                            List<UnitCTRL> listUnit = _MapMain.unitManager.GetUnitListByState( (int)UnitCTRL.StateFlag.ALIVE );
                            int listUnitCount = listUnit.Count;
                            UnityEngine.Debug.Log("unitList.Count =" + listUnit.Count);
                            for(int i = 0 ; i < listUnitCount ; i++)
                            {
                                UnityEngine.Debug.Log("unitList[" + i + "].GetCharactorName =" + listUnit[i].GetCharactorName());
                                // Subtracts each unit's maximum MP from its current MP.
                                listUnit[i].AddMP(-listUnit[i].GetMP_MAX(1));
                            }
                        }
                        break;
                    case 7 :
                        if (zTriggerButtonControl == 1)
                        {
                            // Takes the alive-unit snapshot that the unit screens use and selects
                            // its first unit. The screen opens only when the snapshot is not
                            // empty, which the unit screens rely on when they index unitList.
                            myData.unitList = _MapMain.unitManager.GetUnitListByState( (int)UnitCTRL.StateFlag.ALIVE );
                            myData.unitListMax = myData.unitList.Count;
                            myData.unitListIndex = 0;
                            if(myData.unitListMax > 0)
                            {
                                myData.m_nMapDebugPhase = (int)DEBUG_MENU_ENUM.KAMO_NO_TE;
                                myData.m_nMapDebugThaadIndex = 0;
                            }
                        }
                        break;
                    case 8 :
                        if (zTriggerButtonControl == 1)
                        {
                            myData.unitList = _MapMain.unitManager.GetUnitListByState( (int)UnitCTRL.StateFlag.ALIVE );
                            myData.unitListMax = myData.unitList.Count;
                            myData.unitListIndex = 0;
                            if(myData.unitListMax > 0)
                            {
                                myData.m_nMapDebugPhase = (int)DEBUG_MENU_ENUM.SAI_NO_TUNO;
                                myData.m_nMapDebugThaadIndex = 0;
                            }
                        }
                        break;
                    case 9 :
                        if (zTriggerButtonControl == 1)
                        {
                            myData.unitList = _MapMain.unitManager.GetUnitListByState( (int)UnitCTRL.StateFlag.ALIVE );
                            myData.unitListMax = myData.unitList.Count;
                            myData.unitListIndex = 0;
                            if(myData.unitListMax > 0)
                            {
                                myData.m_nMapDebugPhase = (int)DEBUG_MENU_ENUM.HAWK_EYE;
                                myData.m_nMapDebugThaadIndex = 0;
                            }
                        }
                        break;
                    case 10 :
                        if (zTriggerButtonControl == 1)
                        {
                            myData.unitList = _MapMain.unitManager.GetUnitListByState( (int)UnitCTRL.StateFlag.ALIVE );
                            myData.unitListMax = myData.unitList.Count;
                            myData.unitListIndex = 0;
                            if(myData.unitListMax > 0)
                            {
                                myData.m_nMapDebugPhase = (int)DEBUG_MENU_ENUM.EAGLE_EYE;
                                myData.m_nMapDebugThaadIndex = 0;
                            }
                        }
                        break;
                    case 11 :
                        if (zTriggerButtonControl == 1)
                        {
                            myData.unitList = _MapMain.unitManager.GetUnitListByState( (int)UnitCTRL.StateFlag.ALIVE );
                            myData.unitListMax = myData.unitList.Count;
                            myData.unitListIndex = 0;
                            // Refreshes the animation data count, and pulls LizardTailIndex back
                            // inside it when the count is now smaller.
                            myData.LizardTailMax = _MapMain.unitManager.unitAnimeDataCount;
                            if(myData.LizardTailIndex >= myData.LizardTailMax)
                            {
                                myData.LizardTailIndex = myData.LizardTailMax - 1;
                            }
                            if(myData.unitListMax > 0)
                            {
                                myData.m_nMapDebugPhase = (int)DEBUG_MENU_ENUM.LIZARD_TAIL;
                                myData.m_nMapDebugThaadIndex = 0;
                                if(myData.sspMasterOBJ == null)
                                {
                                    // Loads the SpriteStudioCTRL prefab from Resources only once;
                                    // later entries reuse it.
                                    myData.sspMasterOBJ = (GameObject)Resources.Load("prefab/SpriteStudioCTRL");
                                }
                            }
                        }
                        break;
                }
                // B returns to My_DEBUG_MENU.
                if (zTriggerButtonControl3 == 1)
                {
                    myData.m_nMapDebugPhase = (int)DEBUG_MENU_ENUM.My_DEBUG_MENU;
                }
                break;
            case (int)DEBUG_MENU_ENUM.KAMO_NO_TE:
                // Five rows: unit choice, X, Y, move to cursor and advance, and move to cursor.
                nMenuWork = 5;
                if( PadInputCTRL.Get_ButtonRepeat2(0,PadInputCTRL.EachPadDefine.DPAD_DOWN ) != 0)
                {
                    myData.m_nMapDebugThaadIndex += 1;
                    if( myData.m_nMapDebugThaadIndex >= nMenuWork )
                    {
                        myData.m_nMapDebugThaadIndex = 0;
                    }
                }
                if( PadInputCTRL.Get_ButtonRepeat2(0,PadInputCTRL.EachPadDefine.DPAD_UP ) != 0)
                {
                    myData.m_nMapDebugThaadIndex -= 1;
                    if( myData.m_nMapDebugThaadIndex < 0)
                    {
                        myData.m_nMapDebugThaadIndex = (int)nMenuWork - 1;
                    }
                }
                // While L2 is held, the selection follows the unit under the map cursor; -1,
                // meaning no unit there, leaves the selection unchanged.
                if ( PadInputCTRL.Get_Button(0,PadInputCTRL.EachPadDefine.L2 ) != 0)
                {
                    nEndFlag = GetCursolPosUnit(_MapMain);
                    if(nEndFlag >= 0)
                    {
                        myData.unitListIndex = nEndFlag;
                    }
                }
                switch(myData.m_nMapDebugThaadIndex)
                {
                    case 0 :
                        if( PadInputCTRL.Get_ButtonRepeat2(0,PadInputCTRL.EachPadDefine.DPAD_RIGHT ) != 0)
                        {
                            // Row 0 cycles the selected unit through the snapshot with wrapping.
                            myData.unitListIndex += 1;
                            if( myData.unitListIndex >= myData.unitListMax )
                            {
                                myData.unitListIndex = 0;
                            }
                        }
                        if( PadInputCTRL.Get_ButtonRepeat2(0,PadInputCTRL.EachPadDefine.DPAD_LEFT ) != 0)
                        {
                            myData.unitListIndex -= 1;
                            if( myData.unitListIndex < 0 )
                            {
                                myData.unitListIndex = myData.unitListMax - 1;
                            }
                        }
                        break;
                    case 1 :
                        if( PadInputCTRL.Get_ButtonRepeat2(0,PadInputCTRL.EachPadDefine.DPAD_RIGHT ) != 0)
                        {
                            // Target X is held within 0 to 29: stepping right from 29 stays at 29,
                            // and stepping left from 0 stays at 0.
                            myData.nextMovePosX += 1;
                            if( myData.nextMovePosX >= 29 )
                            {
                                myData.nextMovePosX = 29;
                            }
                        }
                        if( PadInputCTRL.Get_ButtonRepeat2(0,PadInputCTRL.EachPadDefine.DPAD_LEFT ) != 0)
                        {
                            myData.nextMovePosX -= 1;
                            if( myData.nextMovePosX < 0)
                            {
                                myData.nextMovePosX = 0;
                            }
                        }
                        break;
                    case 2 :
                        if( PadInputCTRL.Get_ButtonRepeat2(0,PadInputCTRL.EachPadDefine.DPAD_RIGHT ) != 0)
                        {
                            myData.nextMovePosY += 1;
                            if( myData.nextMovePosY >= 29 )
                            {
                                myData.nextMovePosY = 29;
                            }
                        }
                        if( PadInputCTRL.Get_ButtonRepeat2(0,PadInputCTRL.EachPadDefine.DPAD_LEFT ) != 0)
                        {
                            myData.nextMovePosY -= 1;
                            if( myData.nextMovePosY < 0)
                            {
                                myData.nextMovePosY = 0;
                            }
                        }
                        break;
                }
                // A or R2 moves the selected unit. On rows 3 and 4 the target is first replaced by
                // the map cursor position; on rows 0 to 2 the stored nextMovePosX and nextMovePosY
                // are used.
                if (zTriggerButtonControl2 == 1)
                {
                    switch(myData.m_nMapDebugThaadIndex)
                    {
                        case 3 :
                        case 4 :
                            myData.nextMovePosX = _MapMain.mapViewCTRL.mapCursol_X;
                            myData.nextMovePosY = _MapMain.mapViewCTRL.mapCursol_Y;
                            break;
                    }

                    myData.unitList[myData.unitListIndex].SetMapPosX( myData.nextMovePosX );
                    myData.unitList[myData.unitListIndex].SetMapPosY( myData.nextMovePosY );
                    // The position is written first and MakeUnitMap is called afterwards, so it
                    // runs with the updated coordinates.
                    _MapMain.unitManager.MakeUnitMap( _MapMain.mapInfo , 0 );

                    switch(myData.m_nMapDebugThaadIndex)
                    {
                        case 3 :
                            // Row 3 then selects the next unit, wrapping to 0, so repeated presses
                            // place one unit after another at the cursor.
                            myData.unitListIndex += 1;
                            if( myData.unitListIndex >= myData.unitListMax )
                            {
                                myData.unitListIndex = 0;
                            }
                            break;
                    }
                }
                // B returns to MELRORO_TEST.
                if (zTriggerButtonControl3 == 1)
                {
                    myData.m_nMapDebugPhase = (int)DEBUG_MENU_ENUM.MELRORO_TEST;
                }
                break;

            case (int)DEBUG_MENU_ENUM.SAI_NO_TUNO:
                // Fifteen rows, 0 to 14, as drawn.
                nMenuWork = 15;
                if( PadInputCTRL.Get_ButtonRepeat2(0,PadInputCTRL.EachPadDefine.DPAD_DOWN ) != 0)
                {
                    myData.m_nMapDebugThaadIndex += 1;
                    if( myData.m_nMapDebugThaadIndex >= nMenuWork )
                    {
                        myData.m_nMapDebugThaadIndex = 0;
                    }
                }
                if( PadInputCTRL.Get_ButtonRepeat2(0,PadInputCTRL.EachPadDefine.DPAD_UP ) != 0)
                {
                    myData.m_nMapDebugThaadIndex -= 1;
                    if( myData.m_nMapDebugThaadIndex < 0)
                    {
                        myData.m_nMapDebugThaadIndex = (int)nMenuWork - 1;
                    }
                }
                if ( PadInputCTRL.Get_Button(0,PadInputCTRL.EachPadDefine.L2 ) != 0)
                {
                    nEndFlag = GetCursolPosUnit(_MapMain);
                    if(nEndFlag >= 0)
                    {
                        myData.unitListIndex = nEndFlag;
                    }
                }
                switch(myData.m_nMapDebugThaadIndex)
                {
                    case 0 :
                        if( PadInputCTRL.Get_ButtonRepeat2(0,PadInputCTRL.EachPadDefine.DPAD_LEFT ) != 0)
                        {
                            myData.unitListIndex -= 1;
                            if( myData.unitListIndex < 0 )
                            {
                                myData.unitListIndex = myData.unitListMax - 1;
                            }
                        }
                        if( PadInputCTRL.Get_ButtonRepeat2(0,PadInputCTRL.EachPadDefine.DPAD_RIGHT ) != 0)
                        {
                            myData.unitListIndex += 1;
                            if( myData.unitListIndex >= myData.unitListMax )
                            {
                                myData.unitListIndex = 0;
                            }
                        }
                        break;
                    case 1 :
                        // HP steps by 1 between 1 and the maximum: left works only while HP is
                        // above 1, and right only while it is below the maximum.
                        if( PadInputCTRL.Get_ButtonRepeat2(0,PadInputCTRL.EachPadDefine.DPAD_LEFT ) != 0 && myData.unitList[myData.unitListIndex].GetHP() > 1)
                        {
                            myData.unitList[myData.unitListIndex].AddHP(-1);
                        }
                        if( PadInputCTRL.Get_ButtonRepeat2(0,PadInputCTRL.EachPadDefine.DPAD_RIGHT ) != 0 && myData.unitList[myData.unitListIndex].GetHP() < myData.unitList[myData.unitListIndex].GetHP_MAX(1))
                        {
                            myData.unitList[myData.unitListIndex].AddHP(1);
                        }
                        break;
                    case 2 :
                        // MP steps by 1 between 0 and the maximum.
                        if( PadInputCTRL.Get_ButtonRepeat2(0,PadInputCTRL.EachPadDefine.DPAD_LEFT ) != 0 && myData.unitList[myData.unitListIndex].GetMP() > 0)
                        {
                            myData.unitList[myData.unitListIndex].AddMP(-1);
                        }
                        if( PadInputCTRL.Get_ButtonRepeat2(0,PadInputCTRL.EachPadDefine.DPAD_RIGHT ) != 0 && myData.unitList[myData.unitListIndex].GetMP() < myData.unitList[myData.unitListIndex].GetMP_MAX(1))
                        {
                            myData.unitList[myData.unitListIndex].AddMP(1);
                        }
                        break;
                    case 3 :
                        // Removes the selected unit the same way as MELRORO_TEST item 0, sets
                        // freeCursolMode to 200 and closes the menu.
                        if (zTriggerButtonControl == 1)
                        {
                            _MapMain.freeCursolMode = 200;
                            myData.unitList[myData.unitListIndex].AddHP(-myData.unitList[myData.unitListIndex].GetHP_MAX(1));
                            myData.unitList[myData.unitListIndex].CheckUnitDead(3);
                            _MapMain.unitManager.DeleteUnitDead(myData.unitList[myData.unitListIndex]);
                            myData.m_nMapSystemDebugFlag = 0;
                            OnScreenLog.SetMassageFlag((bool)false);
                        }
                        break;
                    case 4 :
                        if (zTriggerButtonControl == 1)
                        {
                            myData.unitList[myData.unitListIndex].SetMagicFlagAll();
                        }
                        break;
                    case 5 :
                        // Level steps by 1: left works only while the level is above 1, and right
                        // only while it is below 98, so right can raise it to 98 at most.
                        if( PadInputCTRL.Get_ButtonRepeat2(0,PadInputCTRL.EachPadDefine.DPAD_LEFT ) != 0 && myData.unitList[myData.unitListIndex].GetLevel() > 1)
                        {
                            myData.unitList[myData.unitListIndex].SetLevel(myData.unitList[myData.unitListIndex].GetLevel() - 1);
                        }
                        if( PadInputCTRL.Get_ButtonRepeat2(0,PadInputCTRL.EachPadDefine.DPAD_RIGHT ) != 0 && myData.unitList[myData.unitListIndex].GetLevel() < 98)
                        {
                            myData.unitList[myData.unitListIndex].SetLevel(myData.unitList[myData.unitListIndex].GetLevel() + 1);
                        }
                        break;
                    case 6 :
                        if( PadInputCTRL.Get_ButtonRepeat2(0,PadInputCTRL.EachPadDefine.DPAD_RIGHT ) != 0)
                        {
                            // m_nCatCLevel cycles through 0 to 6. Applying writes 97, 99, 73, 74,
                            // 75, 76 or -1 into slot 0 of the selected unit.
                            myData.m_nCatCLevel++;
                            if( myData.m_nCatCLevel > 6 )
                            {
                                myData.m_nCatCLevel = 0;
                            }
                        }
                        if( PadInputCTRL.Get_ButtonRepeat2(0,PadInputCTRL.EachPadDefine.DPAD_LEFT ) != 0)
                        {
                            myData.m_nCatCLevel--;
                            if( myData.m_nCatCLevel < 0 )
                            {
                                myData.m_nCatCLevel = 6;
                            }
                        }
                        if (zTriggerButtonControl2 == 1)
                        {
                            switch(myData.m_nCatCLevel)
                            {
                                case 0:
                                    myData.unitList[myData.unitListIndex].SetSkillSelect(0 , 97);
                                    break;
                                case 1:
                                    myData.unitList[myData.unitListIndex].SetSkillSelect(0 , 99);
                                    break;
                                case 2:
                                    myData.unitList[myData.unitListIndex].SetSkillSelect(0 , 73);
                                    break;
                                case 3:
                                    myData.unitList[myData.unitListIndex].SetSkillSelect(0 , 74);
                                    break;
                                case 4:
                                    myData.unitList[myData.unitListIndex].SetSkillSelect(0 , 75);
                                    break;
                                case 5:
                                    myData.unitList[myData.unitListIndex].SetSkillSelect(0 , 76);
                                    break;
                                case 6:
                                    myData.unitList[myData.unitListIndex].SetSkillSelect(0 , -1);
                                    break;
                            }
                        }
                        break;
                    case 7 :
                        if( PadInputCTRL.Get_ButtonRepeat2(0,PadInputCTRL.EachPadDefine.DPAD_RIGHT ) != 0)
                        {
                            // m_nCatDLevel cycles through 0 to 9. Applying writes 96, 95, 94, 93,
                            // 92, 73, 74, 75, 76 or -1 into slot 1.
                            myData.m_nCatDLevel++;
                            if( myData.m_nCatDLevel > 9 )
                            {
                                myData.m_nCatDLevel = 0;
                            }
                        }
                        if( PadInputCTRL.Get_ButtonRepeat2(0,PadInputCTRL.EachPadDefine.DPAD_LEFT ) != 0)
                        {
                            myData.m_nCatDLevel--;
                            if( myData.m_nCatDLevel < 0 )
                            {
                                myData.m_nCatDLevel = 9;
                            }
                        }
                        if (zTriggerButtonControl2 == 1)
                        {
                            switch(myData.m_nCatDLevel)
                            {
                                case 0:
                                    myData.unitList[myData.unitListIndex].SetSkillSelect(1 , 96);
                                    break;
                                case 1:
                                    myData.unitList[myData.unitListIndex].SetSkillSelect(1 , 95);
                                    break;
                                case 2:
                                    myData.unitList[myData.unitListIndex].SetSkillSelect(1 , 94);
                                    break;
                                case 3:
                                    myData.unitList[myData.unitListIndex].SetSkillSelect(1 , 93);
                                    break;
                                case 4:
                                    myData.unitList[myData.unitListIndex].SetSkillSelect(1 , 92);
                                    break;
                                case 5:
                                    myData.unitList[myData.unitListIndex].SetSkillSelect(1 , 73);
                                    break;
                                case 6:
                                    myData.unitList[myData.unitListIndex].SetSkillSelect(1 , 74);
                                    break;
                                case 7:
                                    myData.unitList[myData.unitListIndex].SetSkillSelect(1 , 75);
                                    break;
                                case 8:
                                    myData.unitList[myData.unitListIndex].SetSkillSelect(1 , 76);
                                    break;
                                case 9:
                                    myData.unitList[myData.unitListIndex].SetSkillSelect(1 , -1);
                                    break;
                            }
                        }
                        break;
                    case 8 :
                        if (zTriggerButtonControl == 1)
                        {
                            // Switches the selected unit to its SpriteStudio graphics and hides
                            // its texture, addressing it by unitWork.unitCTRLIndex.
                            _MapMain.unitManager.SetSSPVisible((int)myData.unitList[myData.unitListIndex].unitWork.unitCTRLIndex ,true);
                            _MapMain.unitManager.SetUnitTextureVisible((int)myData.unitList[myData.unitListIndex].unitWork.unitCTRLIndex ,false);
                        }
                        break;
                    case 9 :
                        if( PadInputCTRL.Get_ButtonRepeat2(0,PadInputCTRL.EachPadDefine.DPAD_RIGHT ) != 0)
                        {
                            // Right and left cycle the animation number. A or R2 plays it from
                            // frame 0 on the graphics that GetUnitGraphics returns.
                            myData.m_nUnitAnimeIndex++;
                            if( myData.m_nUnitAnimeIndex >=  17 )
                            {
                                myData.m_nUnitAnimeIndex = 0;
                            }
                        }
                        if( PadInputCTRL.Get_ButtonRepeat2(0,PadInputCTRL.EachPadDefine.DPAD_LEFT ) != 0)
                        {
                            myData.m_nUnitAnimeIndex--;
                            if( myData.m_nUnitAnimeIndex < 0 )
                            {
                                myData.m_nUnitAnimeIndex = 17;
                            }
                        }
                        if (zTriggerButtonControl2 == 1)
                        {
                            SpriteStudioCTRL unitSSP = myData.unitList[myData.unitListIndex].GetUnitGraphics();
                            unitSSP.SSP_AnimePlayFrame0StartAndSpeed1(myData.m_nUnitAnimeIndex);
                        }
                        break;
                    case 10 :
                        if (zTriggerButtonControl == 1)
                        {
                            SpriteStudioCTRL unitSSP = myData.unitList[myData.unitListIndex].GetUnitGraphics();
                            // Row 10 restores material 0 and resumes the animation; row 11 applies
                            // color value 200 and pauses it.
                            unitSSP.SSP_SetSpriteMaterial(0);
                            unitSSP.SSP_AnimePause( (bool)false );
                        }
                        break;
                    case 11 :
                        if (zTriggerButtonControl == 1)
                        {
                            SpriteStudioCTRL unitSSP = myData.unitList[myData.unitListIndex].GetUnitGraphics();
                            unitSSP.SSP_SetSpriteColor(200);
                            unitSSP.SSP_AnimePause( (bool)true );
                        }
                        break;
                    case 12 :
                        if( PadInputCTRL.Get_ButtonRepeat2(0,PadInputCTRL.EachPadDefine.DPAD_RIGHT ) != 0)
                        {
                            myData.m_nUnitItemIndex++;
                            // The item index wraps within itemDataCount. Applying equips the item
                            // into the slot given by the item's own slotType.
                            if( myData.m_nUnitItemIndex >=  _MapMain.unitManager.itemDataCount )
                            {
                                myData.m_nUnitItemIndex = 0;
                            }
                        }
                        if( PadInputCTRL.Get_ButtonRepeat2(0,PadInputCTRL.EachPadDefine.DPAD_LEFT ) != 0)
                        {
                            myData.m_nUnitItemIndex--;
                            if( myData.m_nUnitItemIndex < 0 )
                            {
                                myData.m_nUnitItemIndex = _MapMain.unitManager.itemDataCount - 1;
                            }
                        }
                        if (zTriggerButtonControl2 == 1)
                        {
                            int slotidx = _MapMain.unitManager.itemData[myData.m_nUnitItemIndex].slotType;
                            myData.unitList[myData.unitListIndex].EquipItem(slotidx , myData.m_nUnitItemIndex);
                        }
                        break;
                    case 13 :
                        if( PadInputCTRL.Get_ButtonRepeat2(0,PadInputCTRL.EachPadDefine.DPAD_RIGHT ) != 0)
                        {
                            // The magic index wraps within magicDataCount. Applying sets that
                            // single magic flag.
                            myData.m_nUnitMagicIndex++;
                            if( myData.m_nUnitMagicIndex >=  _MapMain.unitManager.magicDataCount )
                            {
                                myData.m_nUnitMagicIndex = 0;
                            }
                        }
                        if( PadInputCTRL.Get_ButtonRepeat2(0,PadInputCTRL.EachPadDefine.DPAD_LEFT ) != 0)
                        {
                            myData.m_nUnitMagicIndex--;
                            if( myData.m_nUnitMagicIndex < 0 )
                            {
                                myData.m_nUnitMagicIndex = _MapMain.unitManager.magicDataCount - 1;
                            }
                        }
                        if (zTriggerButtonControl2 == 1)
                        {
                            myData.unitList[myData.unitListIndex].SetMagicFlag( myData.m_nUnitMagicIndex );
                        }
                        break;
                    case 14 :
                        if (zTriggerButtonControl2 == 1)
                        {
                            // Calls LearnSkill for IDs 0 to 99 on the selected unit.
                            for(int i = 0 ; i < 100 ; i++)
                            {
                                myData.unitList[myData.unitListIndex].LearnSkill( i );
                            }
                        }
                        break;
                }
                if (zTriggerButtonControl3 == 1)
                {
                    myData.m_nMapDebugPhase = (int)DEBUG_MENU_ENUM.MELRORO_TEST;
                }
                break;

            case (int)DEBUG_MENU_ENUM.HAWK_EYE:
                // There is a single row, so up and down keep the cursor at 0; the screen only
                // chooses which unit is displayed.
                nMenuWork = 1;
                if( PadInputCTRL.Get_ButtonRepeat2(0,PadInputCTRL.EachPadDefine.DPAD_DOWN ) != 0)
                {
                    myData.m_nMapDebugThaadIndex += 1;
                    if( myData.m_nMapDebugThaadIndex >= nMenuWork )
                    {
                        myData.m_nMapDebugThaadIndex = 0;
                    }
                }
                if( PadInputCTRL.Get_ButtonRepeat2(0,PadInputCTRL.EachPadDefine.DPAD_UP ) != 0)
                {
                    myData.m_nMapDebugThaadIndex -= 1;
                    if( myData.m_nMapDebugThaadIndex < 0)
                    {
                        myData.m_nMapDebugThaadIndex = (int)nMenuWork - 1;
                    }
                }
                if ( PadInputCTRL.Get_Button(0,PadInputCTRL.EachPadDefine.L2 ) != 0)
                {
                    nEndFlag = GetCursolPosUnit(_MapMain);
                    if(nEndFlag >= 0)
                    {
                        myData.unitListIndex = nEndFlag;
                    }
                }
                switch(myData.m_nMapDebugThaadIndex)
                {
                    case 0 :
                        if( PadInputCTRL.Get_ButtonRepeat2(0,PadInputCTRL.EachPadDefine.DPAD_RIGHT ) != 0)
                        {
                            myData.unitListIndex += 1;
                            if( myData.unitListIndex >= myData.unitListMax )
                            {
                                myData.unitListIndex = 0;
                            }
                        }
                        if( PadInputCTRL.Get_ButtonRepeat2(0,PadInputCTRL.EachPadDefine.DPAD_LEFT ) != 0)
                        {
                            myData.unitListIndex -= 1;
                            if( myData.unitListIndex < 0 )
                            {
                                myData.unitListIndex = myData.unitListMax - 1;
                            }
                        }
                        break;
                }
                if (zTriggerButtonControl3 == 1)
                {
                    myData.m_nMapDebugPhase = (int)DEBUG_MENU_ENUM.MELRORO_TEST;
                }
                break;

            case (int)DEBUG_MENU_ENUM.EAGLE_EYE:
                // The same single-row unit selection as HAWK_EYE.
                nMenuWork = 1;
                if( PadInputCTRL.Get_ButtonRepeat2(0,PadInputCTRL.EachPadDefine.DPAD_DOWN ) != 0)
                {
                    myData.m_nMapDebugThaadIndex += 1;
                    if( myData.m_nMapDebugThaadIndex >= nMenuWork )
                    {
                        myData.m_nMapDebugThaadIndex = 0;
                    }
                }
                if( PadInputCTRL.Get_ButtonRepeat2(0,PadInputCTRL.EachPadDefine.DPAD_UP ) != 0)
                {
                    myData.m_nMapDebugThaadIndex -= 1;
                    if( myData.m_nMapDebugThaadIndex < 0)
                    {
                        myData.m_nMapDebugThaadIndex = (int)nMenuWork - 1;
                    }
                }
                if ( PadInputCTRL.Get_Button(0,PadInputCTRL.EachPadDefine.L2 ) != 0)
                {
                    nEndFlag = GetCursolPosUnit(_MapMain);
                    if(nEndFlag >= 0)
                    {
                        myData.unitListIndex = nEndFlag;
                    }
                }
                switch(myData.m_nMapDebugThaadIndex)
                {
                    case 0 :
                        if( PadInputCTRL.Get_ButtonRepeat2(0,PadInputCTRL.EachPadDefine.DPAD_RIGHT ) != 0)
                        {
                            myData.unitListIndex += 1;
                            if( myData.unitListIndex >= myData.unitListMax )
                            {
                                myData.unitListIndex = 0;
                            }
                        }
                        if( PadInputCTRL.Get_ButtonRepeat2(0,PadInputCTRL.EachPadDefine.DPAD_LEFT ) != 0)
                        {
                            myData.unitListIndex -= 1;
                            if( myData.unitListIndex < 0 )
                            {
                                myData.unitListIndex = myData.unitListMax - 1;
                            }
                        }
                        break;
                }
                if (zTriggerButtonControl3 == 1)
                {
                    myData.m_nMapDebugPhase = (int)DEBUG_MENU_ENUM.MELRORO_TEST;
                }
                break;
            case (int)DEBUG_MENU_ENUM.LIZARD_TAIL:
                // Two rows: the animation data entry and the animation number.
                nMenuWork = 2;
                if( PadInputCTRL.Get_ButtonRepeat2(0,PadInputCTRL.EachPadDefine.DPAD_DOWN ) != 0)
                {
                    myData.m_nMapDebugThaadIndex += 1;
                    if( myData.m_nMapDebugThaadIndex >= nMenuWork )
                    {
                        myData.m_nMapDebugThaadIndex = 0;
                    }
                }
                if( PadInputCTRL.Get_ButtonRepeat2(0,PadInputCTRL.EachPadDefine.DPAD_UP ) != 0)
                {
                    myData.m_nMapDebugThaadIndex -= 1;
                    if( myData.m_nMapDebugThaadIndex < 0)
                    {
                        myData.m_nMapDebugThaadIndex = (int)nMenuWork - 1;
                    }
                }
                switch(myData.m_nMapDebugThaadIndex)
                {
                    case 0 :
                        if( PadInputCTRL.Get_ButtonRepeat2(0,PadInputCTRL.EachPadDefine.DPAD_RIGHT ) != 0)
                        {
                            // Both indexes wrap within their counts: LizardTailMax for the data
                            // entry and LizardTailAnimeMax (17) for the animation.
                            myData.LizardTailIndex++;
                            if( myData.LizardTailIndex >= myData.LizardTailMax )
                            {
                                myData.LizardTailIndex = 0;
                            }
                        }
                        if( PadInputCTRL.Get_ButtonRepeat2(0,PadInputCTRL.EachPadDefine.DPAD_LEFT ) != 0)
                        {
                            myData.LizardTailIndex--;
                            if( myData.LizardTailIndex < 0 )
                            {
                                myData.LizardTailIndex = myData.LizardTailMax - 1;
                            }
                        }
                        break;
                    case 1 :
                        if( PadInputCTRL.Get_ButtonRepeat2(0,PadInputCTRL.EachPadDefine.DPAD_RIGHT ) != 0)
                        {
                            myData.LizardTailAnimeIndex++;
                            if( myData.LizardTailAnimeIndex >= myData.LizardTailAnimeMax )
                            {
                                myData.LizardTailAnimeIndex = 0;
                            }
                        }
                        if( PadInputCTRL.Get_ButtonRepeat2(0,PadInputCTRL.EachPadDefine.DPAD_LEFT ) != 0)
                        {
                            myData.LizardTailAnimeIndex--;
                            if( myData.LizardTailAnimeIndex < 0 )
                            {
                                myData.LizardTailAnimeIndex = myData.LizardTailAnimeMax - 1;
                            }
                        }
                        break;
                }
                // A or R2 spawns a new SpriteStudio object from the cached prefab on each press;
                // earlier objects are left in place.
                if( zTriggerButtonControl2 == 1)
                {
                    string a1 = _MapMain.unitManager.unitAnimeData[myData.LizardTailIndex].animeFileName; 
                    GameObject objBattleUnDisplay = UnityEngine.Object.Instantiate<GameObject>(myData.sspMasterOBJ);
                    SpriteStudioCTRL sspdata = objBattleUnDisplay.GetComponent<SpriteStudioCTRL>();
                    // The control path is Path_UnitSSP2, followed by "ps_", the entry's
                    // animeFileName and "_Control".
                    sspdata.Initialize(GameCommon.GameData.Path_UnitSSP2 + "ps_" + a1 + "_Control" , GameCommon.GameData.SSP_UnitAnime_NameList ,17 ,StWork.spriteStudioAnimeAB ,0);

                    // SetParent with worldPositionStays false keeps the local transform, so the
                    // position set below is local to mapCharaScreenOBJ.
                    objBattleUnDisplay.transform.SetParent(_MapMain.mapCharaScreenOBJ.transform, false);

                    Vector3 localPos = Vector3.zero;
                    // Cells are 120 units apart: cursor (2, 3) gives x = 2*120+120 = 360 and y =
                    // -(3*120+60) = -420.
                    localPos.x = _MapMain.mapViewCTRL.mapCursol_X * 120 + 120;
                    localPos.y = -(_MapMain.mapViewCTRL.mapCursol_Y * 120 + 60);
                    objBattleUnDisplay.transform.localPosition = localPos;
                    objBattleUnDisplay.name = sspdata.SSP_GetName() + "_Root";
                    // Plays the animation chosen in row 1.
                    sspdata.SSP_AnimePlay((int)myData.LizardTailAnimeIndex);
                }
                if (zTriggerButtonControl3 == 1)
                {
                    myData.m_nMapDebugPhase = (int)DEBUG_MENU_ENUM.MELRORO_TEST;
                }
                break;
            case (int)DEBUG_MENU_ENUM.VOICE_TEST:
                // Two rows: the message index and the language.
                nMenuWork = 2;
                if( PadInputCTRL.Get_ButtonRepeat2(0,PadInputCTRL.EachPadDefine.DPAD_DOWN ) != 0)
                {
                    myData.m_nMapDebugSubIndex += 1;
                    if( myData.m_nMapDebugSubIndex >= nMenuWork )
                    {
                        myData.m_nMapDebugSubIndex = 0;
                    }
                }
                if( PadInputCTRL.Get_ButtonRepeat2(0,PadInputCTRL.EachPadDefine.DPAD_UP ) != 0)
                {
                    myData.m_nMapDebugSubIndex -= 1;
                    if( myData.m_nMapDebugSubIndex < 0)
                    {
                        myData.m_nMapDebugSubIndex = (int)nMenuWork - 1;
                    }
                }
                switch(myData.m_nMapDebugSubIndex)
                {
                    case 0 :
                        if( PadInputCTRL.Get_ButtonRepeat2(0,PadInputCTRL.EachPadDefine.DPAD_RIGHT ) != 0)
                        {
                            // Without L2 the target is -1, so the loop stops after one step unless
                            // that entry's scenarioNumber is -1. With L2 held, it keeps stepping
                            // until the scenario number differs from the one it started on.
                            nMenuWork = -1;
                            if ( PadInputCTRL.Get_Button(0,PadInputCTRL.EachPadDefine.L2 ) != 0)
                            {
                                nMenuWork = StData.eventMessageList.messageData[ myData.EventMesIndex ].scenarioNumber;
                            }
                            for(int i = 0 ; ; i++)
                            {
                                myData.EventMesIndex++;
                                // Wraps to 0 after the last message.
                                if(myData.EventMesIndex >= StData.eventMessageList.messageData.Count)
                                {
                                    myData.EventMesIndex = 0;
                                }
                                // Example with L2: if entries 10 to 14 all belong to scenario 3
                                // and the index starts at 10, the loop stops at 15, the first
                                // entry of another scenario.
                                if (nMenuWork != StData.eventMessageList.messageData[ myData.EventMesIndex ].scenarioNumber)
                                {
                                    break;
                                }
                            }
                        }
                        if( PadInputCTRL.Get_ButtonRepeat2(0,PadInputCTRL.EachPadDefine.DPAD_LEFT ) != 0)
                        {
                            // The same search backwards, wrapping from 0 to the last message. With
                            // L2 held and a start at 10, it stops on the nearest earlier entry
                            // whose scenario differs.
                            nMenuWork = -1;
                            if ( PadInputCTRL.Get_Button(0,PadInputCTRL.EachPadDefine.L2 ) != 0)
                            {
                                nMenuWork = StData.eventMessageList.messageData[ myData.EventMesIndex ].scenarioNumber;
                            }
                            for(int i = 0 ; ; i++)
                            {
                                myData.EventMesIndex--;
                                if(myData.EventMesIndex < 0)
                                {
                                    myData.EventMesIndex = StData.eventMessageList.messageData.Count - 1;
                                }
                                if (nMenuWork != StData.eventMessageList.messageData[ myData.EventMesIndex ].scenarioNumber)
                                {
                                    break;
                                }
                            }
                        }
                        // A or R2 sets the auto-wait counter to 1 and plays the current voice, if
                        // a sound player exists and the file name is longer than four characters.
                        if (zTriggerButtonControl2 == 1)
                        {
                            myData.EventMesAutoWait = 1;
                            if(soundCTRL != null)
                            {
                                if(StData.eventMessageList.messageData[ myData.EventMesIndex ].voiceFileName.Length > 4)
                                {
                                    soundCTRL.Audio_PlayVoice( StData.eventMessageList.messageData[ myData.EventMesIndex ].voiceFileName , 0 );
                                }
                            }
                       }
                        break;
                    case 1 :
                        if( PadInputCTRL.Get_ButtonRepeat2(0,PadInputCTRL.EachPadDefine.DPAD_RIGHT ) != 0)
                        {
                            // The language cycles through 0 to 3 with wrapping.
                            myData.EventMesLanguage++;
                            if( myData.EventMesLanguage > 3 )
                            {
                                myData.EventMesLanguage = 0;
                            }
                        }
                        if( PadInputCTRL.Get_ButtonRepeat2(0,PadInputCTRL.EachPadDefine.DPAD_LEFT ) != 0)
                        {
                            myData.EventMesLanguage--;
                            if( myData.EventMesLanguage < 0)
                            {
                                myData.EventMesLanguage = 3;
                            }
                        }
                        break;
                }
                // B returns to My_DEBUG_MENU.
                if (zTriggerButtonControl3 == 1)
                {
                    myData.m_nMapDebugPhase = (int)DEBUG_MENU_ENUM.My_DEBUG_MENU;
                }
                break;
            case (int)DEBUG_MENU_ENUM.FLAG_TEST:
                nMenuWork = 2;
                if( PadInputCTRL.Get_ButtonRepeat2(0,PadInputCTRL.EachPadDefine.DPAD_DOWN ) != 0)
                {
                    myData.m_nMapDebugSubIndex += 1;
                    if( myData.m_nMapDebugSubIndex >= nMenuWork )
                    {
                        myData.m_nMapDebugSubIndex = 0;
                    }
                }
                if( PadInputCTRL.Get_ButtonRepeat2(0,PadInputCTRL.EachPadDefine.DPAD_UP ) != 0)
                {
                    myData.m_nMapDebugSubIndex -= 1;
                    if( myData.m_nMapDebugSubIndex < 0)
                    {
                        myData.m_nMapDebugSubIndex = (int)nMenuWork - 1;
                    }
                }
                switch(myData.m_nMapDebugSubIndex)
                {
                    case 0 :
                        // Flag step: 100 with R2 held, 10 with L2 held, otherwise 1.
                        nEndFlag = 1;
                        if ( PadInputCTRL.Get_Button(0,PadInputCTRL.EachPadDefine.R2 ) != 0)
                        {
                            nEndFlag = 100;
                        }
                        else
                        if (PadInputCTRL.Get_Button(0 , PadInputCTRL.EachPadDefine.L2 ) != 0)
                        {
                            nEndFlag = 10;
                        }
                        else
                        {
                            nEndFlag = 1;
                        }
                        if( PadInputCTRL.Get_ButtonRepeat2(0,PadInputCTRL.EachPadDefine.DPAD_RIGHT ) != 0)
                        {
                            myData.ScenarioFlagIndex += nEndFlag;
                        }
                        if( PadInputCTRL.Get_ButtonRepeat2(0,PadInputCTRL.EachPadDefine.DPAD_LEFT ) != 0)
                        {
                            myData.ScenarioFlagIndex -= nEndFlag;
                        }
                        // Wraps into 0 to 2000: 1950 plus 100 gives 2050 and then 50, and 30 minus
                        // 100 gives -70 and then 1930.
                        if( myData.ScenarioFlagIndex > 2000)
                        {
                            myData.ScenarioFlagIndex -= 2000;
                        }
                        if( myData.ScenarioFlagIndex < 0)
                        {
                            myData.ScenarioFlagIndex += 2000;
                        }
                        // Only A toggles the selected flag: a set flag is deleted and a clear flag
                        // is set.
                        if (zTriggerButtonRepeat == 1)
                        {
                            if(StWork.GetScenarioFlag( myData.ScenarioFlagIndex ) != 0)
                            {
                                StWork.DelScenarioFlag( myData.ScenarioFlagIndex );
                            }
                            else
                            {
                                StWork.SetScenarioFlag( myData.ScenarioFlagIndex );
                            }
                        }
                        break;
                    case 1 :
                        nEndFlag = 1;
                        if ( PadInputCTRL.Get_Button(0,PadInputCTRL.EachPadDefine.R2 ) != 0)
                        {
                            nEndFlag = 100;
                        }
                        else
                        if (PadInputCTRL.Get_Button(0 , PadInputCTRL.EachPadDefine.L2 ) != 0)
                        {
                            nEndFlag = 10;
                        }
                        else
                        {
                            nEndFlag = 1;
                        }
                        if( PadInputCTRL.Get_ButtonRepeat2(0,PadInputCTRL.EachPadDefine.DPAD_RIGHT ) != 0)
                        {
                            myData.EventFlagIndex += nEndFlag;
                        }
                        if( PadInputCTRL.Get_ButtonRepeat2(0,PadInputCTRL.EachPadDefine.DPAD_LEFT ) != 0)
                        {
                            myData.EventFlagIndex -= nEndFlag;
                        }
                        // Event flags wrap into 0 to 1000 the same way: 990 plus 100 gives 1090
                        // and then 90.
                        if( myData.EventFlagIndex > 1000)
                        {
                            myData.EventFlagIndex -= 1000;
                        }
                        if( myData.EventFlagIndex < 0)
                        {
                            myData.EventFlagIndex += 1000;
                        }
                        if (zTriggerButtonRepeat == 1)
                        {
                            if(StWork.GetEventFlag( myData.EventFlagIndex ) != 0)
                            {
                                StWork.DelEventFlag( myData.EventFlagIndex );
                            }
                            else
                            {
                                StWork.SetEventFlag( myData.EventFlagIndex );
                            }
                        }
                        break;
                }
                if (zTriggerButtonControl3 == 1)
                {
                    myData.m_nMapDebugPhase = (int)DEBUG_MENU_ENUM.My_DEBUG_MENU;
                }
                break;
            case (int)DEBUG_MENU_ENUM.SEA_ANIMAL_FANG:
                // One row. The index steps by 1, by 10 with L2 held, or by 100 with R2 held.
                nMenuWork = 1;
                if( PadInputCTRL.Get_ButtonRepeat2(0,PadInputCTRL.EachPadDefine.DPAD_DOWN ) != 0)
                {
                    myData.m_nMapDebugSubIndex += 1;
                    if( myData.m_nMapDebugSubIndex >= nMenuWork )
                    {
                        myData.m_nMapDebugSubIndex = 0;
                    }
                }
                if( PadInputCTRL.Get_ButtonRepeat2(0,PadInputCTRL.EachPadDefine.DPAD_UP ) != 0)
                {
                    myData.m_nMapDebugSubIndex -= 1;
                    if( myData.m_nMapDebugSubIndex < 0)
                    {
                        myData.m_nMapDebugSubIndex = (int)nMenuWork - 1;
                    }
                }
                switch(myData.m_nMapDebugSubIndex)
                {
                    case 0 :
                        nEndFlag = 1;
                        if ( PadInputCTRL.Get_Button(0,PadInputCTRL.EachPadDefine.R2 ) != 0)
                        {
                            nEndFlag = 100;
                        }
                        else
                        if (PadInputCTRL.Get_Button(0 , PadInputCTRL.EachPadDefine.L2 ) != 0)
                        {
                            nEndFlag = 10;
                        }
                        else
                        {
                            nEndFlag = 1;
                        }
                        if( PadInputCTRL.Get_ButtonRepeat2(0,PadInputCTRL.EachPadDefine.DPAD_RIGHT ) != 0)
                        {
                            myData.EventScriptIndex += nEndFlag;
                        }
                        if( PadInputCTRL.Get_ButtonRepeat2(0,PadInputCTRL.EachPadDefine.DPAD_LEFT ) != 0)
                        {
                            myData.EventScriptIndex -= nEndFlag;
                        }
                        // Leaving the matched range wraps to the other end. With Min 5 and Max 9,
                        // index 8 plus 10 gives 18 and then 5, and 5 minus 1 gives 4 and then 9.
                        if(myData.EventScriptIndex > myData.EventScriptMax)
                        {
                            myData.EventScriptIndex = myData.EventScriptMin;
                        }
                        if(myData.EventScriptIndex < myData.EventScriptMin)
                        {
                            myData.EventScriptIndex = myData.EventScriptMax;
                        }
                        break;
                }

                if (zTriggerButtonControl3 == 1)
                {
                    myData.m_nMapDebugPhase = (int)DEBUG_MENU_ENUM.My_DEBUG_MENU;
                }
                break;
            case (int)DEBUG_MENU_ENUM.TANUKINO_SHOP:
                // The row count is the item count, so the cursor is the item index itself.
                nMenuWork = _MapMain.unitManager.itemDataCount;
                if( PadInputCTRL.Get_ButtonRepeat2(0,PadInputCTRL.EachPadDefine.DPAD_DOWN ) != 0)
                {
                    myData.m_nMapDebugSubIndex += 1;
                    if( myData.m_nMapDebugSubIndex >= nMenuWork )
                    {
                        myData.m_nMapDebugSubIndex = 0;
                    }
                }
                if( PadInputCTRL.Get_ButtonRepeat2(0,PadInputCTRL.EachPadDefine.DPAD_UP ) != 0)
                {
                    myData.m_nMapDebugSubIndex -= 1;
                    if( myData.m_nMapDebugSubIndex < 0)
                    {
                        myData.m_nMapDebugSubIndex = (int)nMenuWork - 1;
                    }
                }
                switch(myData.m_nMapDebugSubIndex)
                {
                    case 0 :
                        // Row 0 adds stock for each item ID from 1 to 124 whose current stock is
                        // below 4.
                        if (zTriggerButtonControl == 1)
                        {
                            for( int j = 1; j < 125; j++)
                            {
                                int sumD = _MapMain.unitManager.GetItemStock(j);
                                if(sumD < 4)
                                {
                                    _MapMain.unitManager.AddItemStock(j);                               
                                }
                            }                            
                        }
                        break;
                    default :
                        // Other rows add stock of the selected item while its stock is below 4.
                        if (zTriggerButtonControl == 1)
                        {
                            int sumD = _MapMain.unitManager.GetItemStock(myData.m_nMapDebugSubIndex);
                            if(sumD < 4)
                            {
                                _MapMain.unitManager.AddItemStock(myData.m_nMapDebugSubIndex);                               
                            }
                        }
                        break;
                }
                if (zTriggerButtonControl3 == 1)
                {
                    myData.m_nMapDebugPhase = (int)DEBUG_MENU_ENUM.My_DEBUG_MENU;
                }
                break;
            case (int)DEBUG_MENU_ENUM.VULTURE_HEAD:
                // Browsing only: the cursor wraps within skillDataCount, and B returns.
                nMenuWork = _MapMain.unitManager.skillDataCount;
                if( PadInputCTRL.Get_ButtonRepeat2(0,PadInputCTRL.EachPadDefine.DPAD_DOWN ) != 0)
                {
                    myData.m_nMapDebugSubIndex += 1;
                    if( myData.m_nMapDebugSubIndex >= nMenuWork )
                    {
                        myData.m_nMapDebugSubIndex = 0;
                    }
                }
                if( PadInputCTRL.Get_ButtonRepeat2(0,PadInputCTRL.EachPadDefine.DPAD_UP ) != 0)
                {
                    myData.m_nMapDebugSubIndex -= 1;
                    if( myData.m_nMapDebugSubIndex < 0)
                    {
                        myData.m_nMapDebugSubIndex = (int)nMenuWork - 1;
                    }
                }
                if (zTriggerButtonControl3 == 1)
                {
                    myData.m_nMapDebugPhase = (int)DEBUG_MENU_ENUM.My_DEBUG_MENU;
                }
                break;
            case (int)DEBUG_MENU_ENUM.SEAGULL_EGG:
                // Browsing only, over classDataCount.
                nMenuWork = _MapMain.unitManager.classDataCount;
                if( PadInputCTRL.Get_ButtonRepeat2(0,PadInputCTRL.EachPadDefine.DPAD_DOWN ) != 0)
                {
                    myData.m_nMapDebugSubIndex += 1;
                    if( myData.m_nMapDebugSubIndex >= nMenuWork )
                    {
                        myData.m_nMapDebugSubIndex = 0;
                    }
                }
                if( PadInputCTRL.Get_ButtonRepeat2(0,PadInputCTRL.EachPadDefine.DPAD_UP ) != 0)
                {
                    myData.m_nMapDebugSubIndex -= 1;
                    if( myData.m_nMapDebugSubIndex < 0)
                    {
                        myData.m_nMapDebugSubIndex = (int)nMenuWork - 1;
                    }
                }
                if (zTriggerButtonControl3 == 1)
                {
                    myData.m_nMapDebugPhase = (int)DEBUG_MENU_ENUM.My_DEBUG_MENU;
                }
                break;
        }

        // Automatic stepping runs whatever the current phase is, as long as EventMesAutoRun is
        // nonzero.
        if (myData.EventMesAutoRun != 0)                                                    // 自動チャット
        {
            if(myData.EventMesAutoWait > 0)                                                 // 待ち時間があった場合待つ
            {
                myData.EventMesAutoWait--;
            }
            if(myData.EventMesAutoWait <= 0)                                                // 待ち時間が終わったら処理
            {
                // Advances only when no voice is playing, or when there is no sound player at all.
                if(soundCTRL == null || soundCTRL.Is_Audio_PlayVoice( ) == (bool)false)             // ボイス再生をおこっていない
                {
                    myData.EventMesIndex++;
                    if(myData.EventMesIndex >= StData.eventMessageList.messageData.Count)
                    {
                        myData.EventMesIndex = 0;
                    }
                    // With a wait of 1, the next call counts it down to 0 and checks the voice
                    // again in that same call.
                    myData.EventMesAutoWait = 1;
                    if(soundCTRL != null)
                    {
                        if(StData.eventMessageList.messageData[ myData.EventMesIndex ].voiceFileName.Length > 4)
                        {
                            soundCTRL.Audio_PlayVoice( StData.eventMessageList.messageData[ myData.EventMesIndex ].voiceFileName , 0 );
                            // After a voice starts, a clip shorter than the threshold is logged
                            // with its file name, its text and the index, except for the one file
                            // named in the comparison.
                            if(soundCTRL.audioClip_VOICE != null)
                            {
                                float _length = soundCTRL.audioClip_VOICE.length;
                                if(StData.eventMessageList.messageData[ myData.EventMesIndex ].voiceFileName != "lang_etcetera_01")
                                {
                                    if(_length < 0.08102041)
                                    {
                                        UnityEngine.Debug.Log( "voiceFileName=" + StData.eventMessageList.messageData[ myData.EventMesIndex ].voiceFileName + " message[0]" + StData.eventMessageList.messageData[ myData.EventMesIndex ].message[0] + " myData.EventMesIndex =" + myData.EventMesIndex);
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        // START closes the menu from any phase.
        if (PadInputCTRL.Get_Button(0 , PadInputCTRL.EachPadDefine.START ) == 1)
        {
            nExitFlag = 2;
        }
        // Closing clears the open flag and hides the log. The phase is left as it is and is set
        // again on the next opening.
        if( nExitFlag != 0)
        {
            myData.m_nMapSystemDebugFlag = 0;
            OnScreenLog.SetMassageFlag((bool)false);
        }
        return true;
    }
    /// <summary>
    /// Seventeen animation names, indexed by LizardTailAnimeIndex for display; LizardTailAnimeMax
    /// matches this count.
    /// </summary>
    public static string[] SSP_UnitAnime_NameList2 = new string[]{
            "000","001","002","010","020","030","031","040","041","050","060" ,"070" ,"003" ,"004" ,"042" ,"043" ,"044"
    };
    /// <summary>
    /// Sixteen single-character labels for status effects 0 to 15, including two blank entries;
    /// HAWK_EYE walks the whole array.
    /// </summary>
    private static string[] MagicEffectName = new string[]{
        "眠","魅","石","沈","混","指","時","　"
       ,"攻","防","魔","抵","命","回","移","　"
    };
    //--------------------------
    // ユニットにカーソルを合わせてショートカットキー仕様 
    //--------------------------
    public static void ShortcutKeyOperation( UnitManager _unitManager , int _unitID)
    {
        // Called for the unit under the cursor. It does nothing while debugging is off, the menu
        // is open, the unit debug flag is set, the manager is null or the ID is negative.
        if (initflag == 0)
        {
            return;
        }
        if (myData.m_nMainFlag == 0)
        {
            return;
        }
        if(myData.m_nMapSystemDebugFlag != 0)
        {
            return;
        }
        if (myData.m_nMapUnitDebugFlag != 0)
        {
            return;
        }
        if(_unitManager == null)
        {
            return;
        }
        if(_unitID < 0)
        {
            return;
        }

        // Holding L2 while D reports 1 restarts the unit's move state. With NoKeyReMove on, this
        // happens on every call without any key.
        if(((PadInputCTRL.Get_Button(0, PadInputCTRL.EachPadDefine.L2 ) > 0 && PadInputCTRL.Get_Button(0,PadInputCTRL.EachPadDefine.D ) == 1) || myData.NoKeyReMove != 0))
        {
            UnitCTRL uc = _unitManager.GetUnitCTRL( _unitID );
            uc.SetMoveState( (int)UnitCTRL.MoveState.START );
        }
        // Holding R2 while D reports 1 refills HP and MP to their maximums. With NoKeyHpRecovery
        // on, this happens on every call.
        if(((PadInputCTRL.Get_Button(0, PadInputCTRL.EachPadDefine.R2 ) > 0 && PadInputCTRL.Get_Button(0,PadInputCTRL.EachPadDefine.D ) == 1) || myData.NoKeyHpRecovery != 0))
        {
            UnitCTRL uc = _unitManager.GetUnitCTRL( _unitID );
            uc.SetHP(uc.GetHP_MAX(1));
            uc.SetMP(uc.GetMP_MAX(1));
        }
    }

    //--------------------------
    // ユニットにカーソルを合わせて情報表示
    //--------------------------
    public static bool DebugDisplay( UnitManager _unitManager , int _unitID)
    {
        return false;
    }


    public static int MovePower( int _Power )
    {
        int MovePower = _Power;
        if (initflag == 0)
        {
            return MovePower;
        }
        if (myData.m_nMainFlag == 0)
        {
            return MovePower;
        }
        return MovePower;
    }

    /// <summary>
    /// SwitchPro設定切り替え確認
    /// </summary>
    public static void PcKeyModeChangeCK(GameCommon.SystemBackupData _SystemBackupData)
    {
        if (initflag == 0)
        {
            return;
        }
        if (myData.m_nMainFlag == 0)
        {
            return;
        }
        // F1 cycles editor_Config_Pad through 0, 1, 2 and back to 0, setting the joystick type to
        // the new value each time; any other value is left unchanged.
        if (Input.GetKeyDown(KeyCode.F1))                                      // F1キーのみ有効
        {
            switch(_SystemBackupData.editor_Config_Pad)
            {
                case 0:
                    PadInputCTRL.SetJoystickType(1);
                    _SystemBackupData.editor_Config_Pad = 1;
                    break;
                case 1:
                    PadInputCTRL.SetJoystickType(2);
                    _SystemBackupData.editor_Config_Pad = 2;
                    break;
                case 2:
                    PadInputCTRL.SetJoystickType(0);
                    _SystemBackupData.editor_Config_Pad = 0;
                    break;
            }
        }
    }

    /// <summary>
    /// バトルスキップ確認
    /// </summary>
    public static int BattleSkipButtonCK( )
    {
        // Returns 1 only while R2 is held with debugging and speed-up both enabled; otherwise it
        // returns 0.
        int _Button = 0;
        if (initflag == 0)
        {
            return _Button;
        }
        if (myData.m_nMainFlag == 0)
        {
            return _Button;
        }
        if (myData.m_nSpeedUpFlag == 0)
        {
            return _Button;
        }
        if ( PadInputCTRL.Get_Button(0 , PadInputCTRL.EachPadDefine.R2 ) != 0)
        {
            _Button = 1;
        }
        return _Button;
    }

    /// <summary>
    /// 会話スキップ確認
    /// </summary>
    public static int TalkSkipCk( )
    {
        if (initflag == 0)
        {
            return 0;
        }
        if (myData.m_nMainFlag == 0)
        {
            return 0;
        }
        return 0;
    }

    /// <summary>
    /// 移動ウェイトボタン確認
    /// </summary>
    public static int MoveWaitButtonCK( int _wait )
    {
        // Returns the given wait, or 0 while R2 is held with debugging and speed-up enabled; a
        // wait of 30 becomes 0.
        int _Button = _wait;
        if (initflag == 0)
        {
            return _Button;
        }
        if (myData.m_nMainFlag == 0)
        {
            return _Button;
        }
        if (myData.m_nSpeedUpFlag == 0)
        {
            return _Button;
        }
        if ( PadInputCTRL.Get_Button(0 , PadInputCTRL.EachPadDefine.R2 ) != 0)
        {
            _Button = 0;
        }
        return _Button;
    }

    /// <summary>
    /// マップメイン画面Waitボタン確認
    /// </summary>
    public static int MapMainWaitButtonCK( int _wait )
    {
        // Follows the same rule as MoveWaitButtonCK, for the map screen wait.
        int _Button = _wait;
        if (initflag == 0)
        {
            return _Button;
        }
        if (myData.m_nMainFlag == 0)
        {
            return _Button;
        }
        if (myData.m_nSpeedUpFlag == 0)
        {
            return _Button;
        }
        if ( PadInputCTRL.Get_Button(0 , PadInputCTRL.EachPadDefine.R2 ) != 0)
        {
            _Button = 0;
        }
        return _Button;
    }

    /// <summary>
    /// カラー付きログ出力
    /// </summary>
    public static void DebugLogColor( string _Mes , int _ColorType)
    {
        // Color types 0 to 5 pick both a rich-text name and a Color, and any other value keeps
        // white. The message goes to the Unity console wrapped in the tag and to OnScreenLog with
        // the Color, and initflag is not checked.
        string s3="white";
        Color c = Color.white;
        switch( _ColorType )
        {
            case 0:
                s3="white";
                c = Color.white;
                break;
            case 1:
                s3="black";
                c = Color.black;
                break;
            case 2:
                s3="red";
                c = Color.red;
                break;
            case 3:
                s3="blue";
                c = Color.blue;
                break;
            case 4:
                s3="green";
                c = Color.green;
                break;
            case 5:
                s3="yellow";
                c = Color.yellow;
                break;
        }
        Debug.Log("<color="+s3+">"+_Mes + "</color>");
        OnScreenLog.Add( _Mes , c );
    }
}
