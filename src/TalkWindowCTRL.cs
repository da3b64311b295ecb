/*
 * Drives the event conversation display as a frame-by-frame state machine. Initialize must run
 * first: it finds the child windows, text meshes and arrows by fixed paths and sizes the two
 * portrait slots. SetMessageWindow then starts a conversation at the first matching row of
 * StData.eventMessageList and sets messageMode to 0. After that, each Update call runs
 * CallMessageWindow, which steps through the contiguous rows that share category, scenario and
 * play number. For each row it sets the name, background and portraits, types the text, plays the
 * voice, records a backlog entry and waits for input; Update also animates the portraits' entry,
 * blinking and mouth flaps. messageMode ends at -1, and closing goes through windowMainStatus,
 * which Update reads to hide the object.
 */
using UnityEngine;
using TMPro;

/// <summary>
/// Portrait slot arrays are indexed 0 for left and 1 for right; only slot 0 is used in the
/// single-window layout (windowMode 0).
/// </summary>
public class TalkWindowCTRL : MonoBehaviour
{
    // 各クラス参照用
    private _SystemCTRL _sysCTRL;
    /// <summary>
    /// Supplies the speaker's file name and display name, and finds map units whose positions seed
    /// the message cursor.
    /// </summary>
    private UnitManager unitManager;
    /// <summary>
    /// Plays the voice clips and confirm sounds, and reports whether a voice is playing and how
    /// loud it is; both checks drive auto-advance and mouth flaps.
    /// </summary>
    private SoundPlayerCTRL soundCTRL;
    /// <summary>
    /// Holds the 100-entry backlog ring (backLog, backLogTop, backLogCount) and the scenarioNumber
    /// read when a conversation ends.
    /// </summary>
    private GameCommon.GameSystemWork gameSystemWork;
    private TransitionCTRL transitionCTRL;

    // メッセージデータ
    private int messageDataCount;                       // 会話データ行数
    /// <summary>
    /// Map cell chosen for the current speaker, clamped to 0..29 on both axes and exposed through
    /// GetMessageCursolPosX/Y.
    /// </summary>
    private int messageCursolX;
    private int messageCursolY;

    // メッセージウインドウ用
    public int windowMode;                              // 0:全体会話 1:個別会話
    /// <summary>
    /// Initialize fills this with three children: UI_A at 0 (single layout), UI_B at 1 (two-slot
    /// layout) and chara_base at 2; windowMode indexes the first two.
    /// </summary>
    public GameObject[] windowOBJ;
    /// <summary>
    /// Filled in Initialize as [window, part]; the first index follows windowMode and the second is
    /// 0 for the name and 1 for the body text.
    /// </summary>
    public TextMeshPro[,] textMesh;
    //좌우[0:좌 1:우] 上下[0:名前 1:本文内容]
    public TextMeshPro[] keyTextMesh;                   // SKIPモードのキー表示		//0:좌 1:우
    //立ち絵用
    public string[] charaFilename;						//立ち絵ファイル名
    /// <summary>
    /// Body animator of each slot, taken from the instantiated prefab root; it plays the rootAnime
    /// row for the slot's column.
    /// </summary>
    public Animator[] charaAnimeBody;
    /// <summary>
    /// Eye animator of the face_N child currently shown in each slot; SetCharactorImage picks it up
    /// again each time the face changes.
    /// </summary>
    public Animator[] charaAnimeEye;
    /// <summary>
    /// Mouth animator of the visible face; the voice starts it, and Update keeps replaying it while
    /// the voice is loud enough.
    /// </summary>
    public Animator[] charaAnimeMouth;
    /// <summary>
    /// Instantiated portrait per slot, or null when the slot is empty; Update and
    /// SetActiveFaceObject assume a non-null entry before touching its children.
    /// </summary>
    public GameObject[] charaOBJ;
    /// <summary>
    /// Slot phase, which also matches the rootAnime row last played: -1 empty or single layout, 0
    /// entering, 1 idle in front, 3 moving back, 4 moving forward, 5 exiting from front, 6 exiting
    /// from back. Checks treat 2 the same as 3.
    /// </summary>
    public int[] charaMode;
    /// <summary>
    /// Index of the visible face_0..face_3 child per slot, or -1 when the slot is cleared.
    /// </summary>
    public int[] charaFace;
    /// <summary>
    /// Only updated when a new prefab is instantiated; case 1300 compares it with the next row's
    /// speaker to decide whether the slot exits first.
    /// </summary>
    public int[] charaID;                               // 立ち絵キャラのID参考用
    //表情:口用
    public int[] faceAnimeFlag;							//0:止まっている　1:しゃべっている
    /// <summary>
    /// Seconds left before the next blink; SetCharaAnimationInterval resets it to a random value
    /// from 0.5 to 5.0.
    /// </summary>
    public float[] eyeTimer;
    /// <summary>
    /// Seconds left before the next mouth flap; it is reset to a random value from 0.0 to 0.2.
    /// </summary>
    public float[] mouseTimer;
    //背景画像用
    public string bgFilename;                           // 背景画像ファイル名
    /// <summary>
    /// Compared with null before each Destroy; a destroyed Unity object compares equal to null
    /// afterwards, so DeleteBGImage does not need to clear the field.
    /// </summary>
    public GameObject bgOBJ;                            // 背景画像オブジェ
    /// <summary>
    /// Parent under BGRoot; instantiated backgrounds keep their prefab-local transform there.
    /// </summary>
    private GameObject bgRootOBJ;                       // 背景画像のペアレントオブジェ
    /// <summary>
    /// The "Root" child; SetMessageWindowActive toggles it, and SetWindowMode always turns it back
    /// on.
    /// </summary>
    private GameObject rootOBJ;
    /// <summary>
    /// Arrow shown once a line is fully displayed: index 0 sits in UI_A and 1 in UI_B, and it is
    /// chosen by the row's window value &amp; 1.
    /// </summary>
    public GameObject[] textSkipCursolOBJ;

    /// <summary>
    /// Resources folder prefix for portrait prefabs; SetCharactorGraphicPath switches it between
    /// the normal and the _U paths.
    /// </summary>
    public string Path_CharaStand;
    /// <summary>
    /// Resources folder prefix for background prefabs, switched together with Path_CharaStand.
    /// </summary>
    public string Path_TalkBG;
    /// <summary>
    /// Keeps the last mode passed to SetCharactorGraphicPath.
    /// </summary>
    public int classicModeFlag;
    // 表示制御用
    private int messageViewMode;                        // 会話メッセージを表示させるかどうか [0:する 1:しない]
    /// <summary>
    /// 1 makes every typing and wait state advance without input. It is turned on by button 0 while
    /// the window is visible, and cleared by the hide/show toggle, ReSetMessageWindowSkipMode or
    /// ToggleMessageWindowSkipMode.
    /// </summary>
    private int messageSkipMode;                        // スキップ用

    // メッセージ表示制御
    private int textCount;                              // 会話メッセージの後続文字カウント
    /// <summary>
    /// Set to 2 after each revealed character and counted down once per call, so each character
    /// stays on screen for three frames.
    /// </summary>
    private int messageWait;                            // 会話メッセージの後続ウエイトカウント
    /// <summary>
    /// Current state of CallMessageWindow: 0 start, 100 fade-out wait, 1000/1010 row setup,
    /// 1050/1060 after setup, 1100 entry wait, 1200 typing, 1300 branch, 1500–1540 key wait,
    /// 1600–1640 exit wait, 2000/2050 end key wait, 2100/2200 closing, -1 idle or finished. No case
    /// handles -1, so the machine does nothing in that state.
    /// </summary>
    public int messageMode;                            // 会話デモモード
    /// <summary>
    /// Row index into StData.eventMessageList.messageData; case 1300 moves it to the next row of
    /// the same conversation.
    /// </summary>
    private int messageIndex;                           // メッセージインデックス
    /// <summary>
    /// 0 closes with fades and removes everything. Any positive value keeps the window and
    /// background at the end and sets windowMainStatus to 3; the value 2 also removes both
    /// portraits.
    /// </summary>
    private int messageFadeMode;                        // メッセージフェード切り替え
    /// <summary>
    /// Copy of messageFadeMode saved at the end of a conversation. While it is nonzero, the next
    /// conversation skips its opening fade-out and SetWindowMode keeps the existing portraits.
    /// </summary>
    private int messageFadeKeep;                        // メッセージフェード切り替え保存用

    // キャラクター・ウインドウの変更チェック用
    private int[] charactorID;                          // トーク中のキャラクターID
    private int[] charactorFace;                        // トーク中の表情ID
    /// <summary>
    /// 0 reset, 1 running, 2 close requested (Update then deactivates the object), 3 kept after a
    /// fade-mode ending. 10 or 11 means a map cursor position was found, 11 when the row also has a
    /// background; CallMessageWindow stays frozen in those two until SetMessageWindowState changes
    /// the value.
    /// </summary>
    private int windowMainStatus;                       // ウインドウの状態
    /// <summary>
    /// Set back to 0 each time a row is set up in case 1000/1010.
    /// </summary>
    public int DebugSkipFlag;

    public void PlaySE(int data)
    {
    }

    // アニメ中かを返す
    public bool GetWindowAnimeStatus()
    {
        // It always returns false, so the waits on it in case 1000/1010 and in Update never hold
        // anything back.
        return false;
    }

    // 同じ会話データを検索して、データ番号を返す
    public int SearchMessage(int category, int scenarioNumber, int playNumber)
    {
        // Scans rows linearly up to messageDataCount and returns the first row matching all three
        // keys, or -1. Before Initialize or SetMessageData sets the count it is 0, so the result
        // is -1.
        int loop;
        int ret = -1;

        // 検索処理
        for (loop = 0; loop < messageDataCount; loop++)
        {
            if (StData.eventMessageList.messageData[loop].category != category) { continue; }
            if (StData.eventMessageList.messageData[loop].scenarioNumber != scenarioNumber) { continue; }
            if (StData.eventMessageList.messageData[loop].playNumber != playNumber) { continue; }

            ret = loop;
            break;
        }
        return ret;
    }

    // 次に表示させる会話テーブルを返す
    public int CheckNextMessage(int index)
    {
        // A conversation's rows must sit next to each other. For example, index 41 returns 42 only
        // if row 42 exists and has the same category, scenarioNumber and playNumber; a change in
        // any key, or 42 == messageDataCount, gives -1.
        int ret;

        ret = index + 1;
        if (messageDataCount <= ret)
        {
            // もうデータが無い
            return -1;
        }
        if (StData.eventMessageList.messageData[index].category != StData.eventMessageList.messageData[ret].category)
        {
            return -1;
        }
        if (StData.eventMessageList.messageData[index].scenarioNumber != StData.eventMessageList.messageData[ret].scenarioNumber)
        {
            return -1;
        }
        if (StData.eventMessageList.messageData[index].playNumber != StData.eventMessageList.messageData[ret].playNumber)
        {
            return -1;
        }
        return ret;
    }

    // メッセージ表示制御
    public int CallMessageWindow()
    {
        // Advances the conversation by at most one state per call and returns the resulting
        // messageMode, so the caller can watch for -1. Several variables are reused for different
        // jobs: save tracks the cursor source, then the backlog slot, then the fade choice or
        // portrait slot.
        int loop;
        int x, y;
        int pos;
        int flag;
        int save;
        string work;

        string name;

        // データ用制御
        if (windowMainStatus == 10 || windowMainStatus == 11)
        {
            // While a cursor position is pending (10 or 11), nothing advances, not even input
            // handling, until another component sets a new state.
            return messageMode;
        }

        // The hide and skip controls are read only while a line is typing or waiting for a key
        // (1200, 1500–1540, 2000), never during setup, animations or fades.
        if (messageMode == 1200 || messageMode == 2000 ||
            (1500 <= messageMode && messageMode <= 1590))
        {
            // Only x == 1 counts as a press of button 3, while any nonzero y from button 1 counts;
            // the same pattern is used for buttons 2 and 7 further down.
            x = _sysCTRL.Get_Button(0, 3);					//	左移動
            y = _sysCTRL.Get_Button(0, 1);                  //	決定
            // When visible, button 3 hides the current layout's window. When hidden, button 3 or
            // button 1 shows it again; both directions also clear skip mode.
            if (messageViewMode == 0)
            {
                if (x == 1)
                {
                    if (windowMode == 0)
                    {
                        windowOBJ[0].SetActive(false);
                    }
                    else
                    {
                        windowOBJ[1].SetActive(false);
                    }
                    // With messageViewMode 1, the early return below keeps every state frozen, so
                    // typing and voice-driven waits pause while the window is hidden.
                    messageViewMode = 1;
                    messageSkipMode = 0;

                    soundCTRL.Audio_PlaySE(StSound.SE_CHECK_OK_S);
                }
            }
            else
            {
                if (x == 1 || y != 0)
                {
                    if (windowMode == 0)
                    {
                        windowOBJ[0].SetActive(true);
                    }
                    else
                    {
                        windowOBJ[1].SetActive(true);
                    }
                    messageViewMode = 0;
                    messageSkipMode = 0;

                    soundCTRL.Audio_PlaySE(StSound.SE_CHECK_OK_S);
                }
            }

            // スキップモード切替
            if (messageViewMode == 0 && messageSkipMode == 0)
            {
                // Skip can only be switched on while the window is visible and skip is off; it
                // stays on until a hide/show toggle or an outside reset clears it.
                x = _sysCTRL.Get_Button(0, 0);				//	スキップ
                if (x == 1)
                {
                    messageSkipMode = 1;
                    soundCTRL.Audio_PlaySE(StSound.SE_CHECK_OK_S);
                }
            }
            // SKIPモードは解除できないよ
        }

        // Hidden window means no progress this frame.
        if (messageViewMode != 0) { return messageMode; }

        switch (messageMode)
        {
            // Row uses the two-slot window and no fade is carried over from the previous
            // conversation: fade out first (state 100). Otherwise reset the layout and go straight
            // to setup (1000).
            case 0:
                // メッセージウィンドウを使用するか調べる

                if (StData.eventMessageList.messageData[messageIndex].window == 1 && messageFadeKeep == 0)
                {
                    // A new fade-out starts only when no transition is active (mode -1); one
                    // already running is reused.
                    if (StTransition.transitionCTRL.GetTransitionAnimeMode(0) == -1)
                    {
                        StTransition.transitionCTRL.SetTransitionAnime(0, StTransition.FADE_OUT);
                    }
                    // State 100 waits for this fade-out.
                    messageMode = 100;
                }
                else
                {
                    // SetWindowMode(-1) clears both portraits unless a fade is carried over, and
                    // falls back to UI_A.
                    SetWindowMode(-1);
                    messageMode = 1000;
                }
                break;
            // Waits for the fade-out to reach full time, then resets the layout; 1010 records that
            // a fade-in is still owed.
            case 100:
                // メッセージウィンドウを出す前の隠し
                if (StTransition.transitionCTRL.GetTransitionAnimeTime(0) < 1.0f) { break; }

                SetWindowMode(-1);
                messageMode = 1010;
                break;

            case 1000:
            case 1010:
                // メッセージウインドウを立ち上げる
                if (GetWindowAnimeStatus() == true) { break; }

                // Setup for the row at messageIndex: reset typing, find name, file and map cursor,
                // then build the window, portraits, background and backlog entry.
                messageWait = 0;
                textCount = 0;

                // save records where the cursor came from: 1 from positionCharaID's unit, 2 from
                // the speaker's own unit, 3 from positionCharaID for a table speaker, 0 when none
                // was found.
                save = 0;
                flag = 0;
                loop = messageIndex;

                name = string.Empty;
                work = string.Empty;

                UnitCTRL t = null;

                messageCursolX = 0;
                messageCursolY = 0;
                // A non-negative charactorID is looked up through unitManager. A negative one
                // indexes GameCommon.GameData.messagedataText by its absolute value, e.g. -3 reads
                // row 3: column 0 is the file name and column selectLanguage + 1 is the name.
                if (StData.eventMessageList.messageData[loop].charactorID >= 0)
                {
                    work = unitManager.GetCharactorFileName(StData.eventMessageList.messageData[loop].charactorID);
                    name = unitManager.GetCharactorName(StData.eventMessageList.messageData[loop].charactorID);

                    // A unit at positionCharaID takes priority for the cursor; if it is missing,
                    // the speaker's own unit is tried. save is set before the result is known and
                    // corrected below.
                    if (StData.eventMessageList.messageData[loop].positionCharaID >= 0)
                    {
                        t = unitManager.SearchWorkFromCharaID(StData.eventMessageList.messageData[loop].positionCharaID, 1);
                        save = 1;
                    }
                    if (t == null)
                    {
                        t = unitManager.SearchWorkFromCharaID(StData.eventMessageList.messageData[loop].charactorID, 1);
                        save = 2;
                    }
                    // No unit found either way: the cursor stays at (0,0) and save is 0, so no
                    // pause happens unless a map position is given below.
                    if (t != null)
                    {
                        messageCursolX = t.GetMapPosX();
                        messageCursolY = t.GetMapPosY();
                    }
                    else
                    {
                        save = 0;
                    }
                }
                else
                {
                    // Negates the negative ID to get the table row.
                    x = StData.eventMessageList.messageData[loop].charactorID * -1;
                    work = GameCommon.GameData.messagedataText[x, 0];
                    name = GameCommon.GameData.messagedataText[x, StWork.selectLanguage + 1];

                    // Table speakers have no unit of their own, so only positionCharaID can place
                    // the cursor.
                    if (StData.eventMessageList.messageData[loop].positionCharaID >= 0)
                    {
                        t = unitManager.SearchWorkFromCharaID(StData.eventMessageList.messageData[loop].positionCharaID, 1);
                        if (t != null)
                        {
                            messageCursolX = t.GetMapPosX();
                            messageCursolY = t.GetMapPosY();
                            save = 3;
                        }
                    }
                }

                // Values of -99 or more on both axes set the position. After the speaker's own
                // unit (save 2) they replace it; otherwise they are added as an offset. Example:
                // unit at (28,5) with offset (4,0) gives (32,5), which is clamped to (29,5).
                if (StData.eventMessageList.messageData[loop].positionMapX >= -99 && StData.eventMessageList.messageData[loop].positionMapY >= -99)
                {
                    if (save == 2)
                    {
                        messageCursolX = StData.eventMessageList.messageData[loop].positionMapX;
                        messageCursolY = StData.eventMessageList.messageData[loop].positionMapY;
                    }
                    else
                    {
                        messageCursolX += StData.eventMessageList.messageData[loop].positionMapX;
                        messageCursolY += StData.eventMessageList.messageData[loop].positionMapY;
                    }

                    if (messageCursolX <= -1) { messageCursolX = 0; }
                    if (messageCursolX >= 30) { messageCursolX = 29; }
                    if (messageCursolY <= -1) { messageCursolY = 0; }
                    if (messageCursolY >= 30) { messageCursolY = 29; }
                    // Any explicit map position forces the cursor pause below, even when no unit
                    // was found.
                    save = 1;
                }

                Debug.Log("[ ★ SetMessageWindow ] window=" + StData.eventMessageList.messageData[loop].window + "/ faceNumber=" + StData.eventMessageList.messageData[loop].faceNumber + "/ position=" + StData.eventMessageList.messageData[loop].position);

                // A found position freezes the machine via windowMainStatus 10 or 11 at the next
                // call, after the rest of this setup has run.
                if (save != 0)
                {
                    if (StData.eventMessageList.messageData[loop].bgFilename == string.Empty)
                    {
                        windowMainStatus = 10;
                    }
                    else
                    {
                        windowMainStatus = 11;
                    }
                }

                // window 0 uses the single UI_A layout with slot 0 only; window 1 uses the
                // two-slot UI_B layout.
                switch (StData.eventMessageList.messageData[loop].window)
                {
                    case 0:
                        // window=1
                        if (windowMode != 0)
                        {
                            // Switching from the two-slot layout removes both portraits before the
                            // single layout is built.
                            DeleteCharactorImage(0);
                            DeleteCharactorImage(1);
                        }
                        SetWindowMode(0);
                        // Positions 0–3 draw the speaker; in this layout the portrait always goes
                        // to slot 0, whatever the side bit says.
                        if (StData.eventMessageList.messageData[loop].position >= 0 && StData.eventMessageList.messageData[loop].position <= 3)
                        {
                            SetCharactorImage(work, StData.eventMessageList.messageData[loop].charactorID, StData.eventMessageList.messageData[loop].faceNumber, 0);
                        }
                        SetNameTEXT(name);
                        break;
                    case 1:
                        // window=2
                        if (StData.eventMessageList.messageData[loop].position >= 0 && StData.eventMessageList.messageData[loop].position <= 3)
                        {
                            // Bit 0 picks the slot: positions 0 and 2 go left (slot 0), 1 and 3 go
                            // right (slot 1). Positions 2 and 3 also make the speaker exit after
                            // the line (case 1300).
                            pos = StData.eventMessageList.messageData[loop].position & 1;
                            if (windowMode != 1)
                            {
                                DeleteCharactorImage(0);
                                DeleteCharactorImage(1);
                            }
                            SetWindowMode(1);
                            // The face stays hidden until the portrait finishes entering; Update
                            // shows it when the In animation ends or, for an already present
                            // portrait, when the forward move ends.
                            SetCharactorImage(work, StData.eventMessageList.messageData[loop].charactorID, StData.eventMessageList.messageData[loop].faceNumber, pos);

                            // まだ喋っていないので
                            SetActiveFaceObject(pos, false);
                        }
                        else if (StData.eventMessageList.messageData[loop].position == 4)
                        {
                            // Position 4 means no portrait speaks. Each present portrait not
                            // already going back plays row pos + 3 (Idle_ToBack) and switches to
                            // mode 3.
                            pos = 0;

                            if (charaOBJ[1] != null)
                            {
                                // 退場演出を全再生
                                if (charaMode[1] != 2 && charaMode[1] != 3)
                                {
                                    // The object is switched off and on before Play, matching how
                                    // SetCharactorImage pushes the other slot back.
                                    charaOBJ[1].SetActive(false);
                                    charaOBJ[1].SetActive(true);
                                    charaAnimeBody[1].Play(rootAnime[pos + 3, 1], 0, 0);
                                    charaMode[1] = 3;
                                }
                            }
                            if (charaOBJ[0] != null)
                            {
                                // 退場演出を全再生
                                if (charaMode[0] != 2 && charaMode[0] != 3)
                                {
                                    charaOBJ[0].SetActive(false);
                                    charaOBJ[0].SetActive(true);
                                    charaAnimeBody[0].Play(rootAnime[pos + 3, 0], 0, 0);
                                    charaMode[0] = 3;
                                }
                            }
                        }
                        SetNameTEXT(name);
                        break;
                }

                // An empty name removes the background. SetBGImage reloads only when the name
                // differs from the one currently shown.
                if (StData.eventMessageList.messageData[loop].bgFilename == string.Empty)
                {
                    DeleteBGImage();
                }
                else
                {
                    SetBGImage(StData.eventMessageList.messageData[loop].bgFilename);
                    if (bgOBJ != null)
                    {
                        // Single layout, position 4 and a background whose "image" sprite is
                        // disabled: the speaker's portrait is drawn anyway, and a pending cursor
                        // pause is downgraded from 11 to 10.
                        if (StData.eventMessageList.messageData[loop].window == 0 &&
                            windowMode == 0 &&
                            StData.eventMessageList.messageData[loop].position == 4)
                        {
                            if (bgOBJ.transform.Find("image").gameObject.GetComponent<SpriteRenderer>().enabled == false)
                            {
                                SetCharactorImage(work, StData.eventMessageList.messageData[loop].charactorID, StData.eventMessageList.messageData[loop].faceNumber, 0);
                                if (save != 0)
                                {
                                    windowMainStatus = 10;
                                }
                            }
                        }
                    }
                }

                // Reactivated even if SetWindowMode already did, because the background and
                // portrait steps above can change which window is shown.
                windowOBJ[windowMode].SetActive(true);

                DebugSkipFlag = 0;

                // 저장
                save = gameSystemWork.backLogCount;
                // Backlog ring of 100 message indices. Below 100 entries it appends at
                // backLogCount; once full, it overwrites the oldest slot at backLogTop and
                // advances it with wrap-around. Example: count 100, top 99 writes slot 99, and top
                // becomes 0.
                if (save >= 100)
                {
                    save = gameSystemWork.backLogTop;
                    gameSystemWork.backLogTop++;
                    if (gameSystemWork.backLogTop >= 100)
                    {
                        gameSystemWork.backLogTop = 0;
                    }
                }
                // Indices are stored as short, so rows above 32767 would not fit.
                gameSystemWork.backLog[save] = (short)messageIndex;
                gameSystemWork.backLogCount++;
                if (gameSystemWork.backLogCount > 100)
                {
                    gameSystemWork.backLogCount = 100;
                }

                // メッセージ表示実行
                save = 0;
                // A fade-in is needed after the 100 fade-out (1010) or while any transition is
                // still set; 1060 waits for it, 1050 goes on at once.
                if (messageMode == 1010 || StTransition.transitionCTRL.GetTransitionAnimeMode(0) != -1)
                {
                    save = 1;
                }
                if (save == 0)
                {
                    messageMode = 1050;
                }
                else
                {
                    StTransition.transitionCTRL.SetTransitionAnime(0, StTransition.FADE_IN);
                    messageMode = 1060;
                }
                break;
            case 1050:
            case 1060:
                // Only the fade-in path waits for the transition to reach full time.
                if (messageMode == 1060 && StTransition.transitionCTRL.GetTransitionAnimeTime(0) < 1.0f) { break; }

                // The single layout has no entry animation to wait for, so it starts the voice and
                // mouth here and goes straight to typing. The two-slot layout waits in 1100.
                if (windowMode == 0)
                {
                    // １つのみ

                    // 喋っていいよ設定
                    loop = messageIndex;
                    // In the single layout the face is always slot 0.
                    if (StData.eventMessageList.messageData[loop].position >= 0 && StData.eventMessageList.messageData[loop].position <= 3)
                    {
                        pos = 0;
                        SetActiveFaceObject(pos, true);
                    }
                    // Voice names of four characters or fewer count as no voice, so no sound or
                    // mouth movement is started.
                    if (StData.eventMessageList.messageData[loop].voiceFileName.Length > 4)
                    {
                        // The voice is skipped at volume setting 0, but the mouth animation below
                        // still starts.
                        if (StWork.systemSaveData.config_VoiceVolume >= 1)
                        {
                            soundCTRL.Audio_PlayVoice(StData.eventMessageList.messageData[loop].voiceFileName, 0);
                        }
                        if (StData.eventMessageList.messageData[loop].position >= 0 && StData.eventMessageList.messageData[loop].position <= 3)
                        {
                            if (StData.eventMessageList.messageData[loop].window == 1)
                            {
                                pos = StData.eventMessageList.messageData[loop].position & 1;
                            }
                            else
                            {
                                pos = 0;
                            }
                            // faceAnimeFlag 1 lets Update keep flapping the mouth while the voice
                            // plays; Update clears it once the voice stops.
                            charaAnimeMouth[pos].Play("Mouth", 0, 0);
                            faceAnimeFlag[pos] = 1;
                        }
                    }
                    messageMode = 1200;
                }
                else
                {
                    // 全体
                    messageMode = 1100;
                }
                // Makes sure the active layout's window is visible before typing begins.
                windowOBJ[windowMode].SetActive(true);
                break;
            case 1100:
                // 入場中
                flag = 0;
                // Waits while any present portrait is still in mode 0 (entering); Update switches
                // it to 1 when its In animation finishes.
                for (loop = 0; loop < 2; loop++)
                {
                    if (charaOBJ[loop] == null) { continue; }
                    if (charaMode[loop] == 0) { flag++; }
                }
                if (flag != 0) { break; }

                // 喋っていいよ設定
                loop = messageIndex;
                // The face shown is the slot picked by the position's side bit.
                if (StData.eventMessageList.messageData[loop].position >= 0 && StData.eventMessageList.messageData[loop].position <= 3)
                {
                    pos = StData.eventMessageList.messageData[loop].position & 1;
                    SetActiveFaceObject(pos, true);
                }
                // Unlike the single-layout path, this one does not check the voice volume setting.
                if (StData.eventMessageList.messageData[loop].voiceFileName.Length > 4)
                {
                    soundCTRL.Audio_PlayVoice(StData.eventMessageList.messageData[loop].voiceFileName, 0);
                    if (StData.eventMessageList.messageData[loop].position >= 0 && StData.eventMessageList.messageData[loop].position <= 3)
                    {
                        if (StData.eventMessageList.messageData[loop].window == 1)
                        {
                            pos = StData.eventMessageList.messageData[loop].position & 1;
                        }
                        else
                        {
                            pos = 0;
                        }
                        // The two-slot branch picks the slot with position & 1, and the
                        // single-layout row uses 0.
                        charaAnimeMouth[pos].Play("Mouth", 0, 0);
                        faceAnimeFlag[pos] = 1;
                    }
                }
                // Go to typing.
                messageMode = 1200;
                break;

            case 1200:
                // 文章を表示する

                // スキップボタン
                x = _sysCTRL.Get_Button(0, 2);
                // Button 2 pressed (== 1), button 7 nonzero or skip mode shows the whole line at
                // once and clears the per-character wait.
                y = _sysCTRL.Get_Button(0, 7);

                // Setting x = 1 after a skip lets the same test below choose the full-text branch.
                if (x == 1 || y != 0 || messageSkipMode == 1)
                {
                    messageWait = 0;
                    x = 1;
                }

                if (messageWait == 0)
                {
                    loop = messageIndex;

                    if (x == 1)
                    {

                        // スキップ
                        textCount = StData.eventMessageList.messageData[loop].message[StWork.selectLanguage].Length;
                        // textCount is set to the full length so that typing is treated as
                        // finished.
                        SetMessageTEXT(StData.eventMessageList.messageData[loop].message[StWork.selectLanguage]);
                        // window 0 shows the UI_A arrow and window 1 shows the UI_B arrow.
                        flag = StData.eventMessageList.messageData[loop].window & 1;
                        textSkipCursolOBJ[flag].SetActive(true);
                        messageMode = 1300;
                    }
                    else
                    {
                        // 表示用
                        if (textCount <= StData.eventMessageList.messageData[loop].message[StWork.selectLanguage].Length)
                        {
                            // textCount runs from 0 to Length inclusive, so "Hi" shows "", "H" and
                            // "Hi" on successive steps, and only the step after that shows the
                            // arrow and moves to 1300.
                            work = StData.eventMessageList.messageData[loop].message[StWork.selectLanguage].Substring(0, textCount);
                            SetMessageTEXT(work);
                            textCount++;
                            messageWait = 2;
                        }
                        else
                        {
                            // Typing is done: the arrow appears and the next state decides whether
                            // the line continues.
                            flag = StData.eventMessageList.messageData[loop].window & 1;
                            textSkipCursolOBJ[flag].SetActive(true);
                            messageMode = 1300;
                        }
                    }
                }
                else
                {
                    // Between characters the wait is counted down once per call.
                    messageWait--;
                }
                break;
            case 1300:
                // Decides what follows the finished line, based on whether the conversation has
                // another row and whether the speaker's position (2 or 3) asks it to exit.
                flag = CheckNextMessage(messageIndex);

                loop = messageIndex;
                // Last row: position 2 or 3 makes the left or right portrait exit, then the
                // conversation ends (1530/1540); otherwise it waits for the final key (2000).
                if (flag == -1)
                {
                    flag = 0;
                    if (StData.eventMessageList.messageData[loop].position == 2 || StData.eventMessageList.messageData[loop].position == 3) flag = 1;

                    if (flag != 0)
                    {
                        if (StData.eventMessageList.messageData[loop].position == 2)
                        {
                            messageMode = 1530;
                        }
                        else
                        {
                            messageMode = 1540;
                        }
                    }
                    else
                    {
                        messageMode = 2000;
                    }
                }
                else
                {
                    // More rows follow: position 2 or 3 makes that side exit before the next line
                    // (1510/1520).
                    if (StData.eventMessageList.messageData[loop].position == 2 || StData.eventMessageList.messageData[loop].position == 3)
                    {
                        if (StData.eventMessageList.messageData[loop].position == 2)
                        {
                            messageMode = 1510;
                        }
                        else
                        {
                            messageMode = 1520;
                        }
                    }
                    else
                    {
                        // 1500 waits for a key with no exit. In the two-slot layout, if the next
                        // row places a different speaker in an occupied slot (position exactly 0
                        // or 1), that slot exits first; the right-side check comes last, so it
                        // wins.
                        messageMode = 1500;

                        // 話者が変わったらフェイスアウトへ
                        if (windowMode == 1)
                        {
                            // flag holds the next row's index here, and messageIndex moves to it
                            // after this block, so later states set up that row.
                            if (StData.eventMessageList.messageData[flag].position == 0 && charaID[0] != StData.eventMessageList.messageData[flag].charactorID)
                            {
                                if (charaOBJ[0] != null)
                                {
                                    messageMode = 1510;
                                }
                            }
                            if (StData.eventMessageList.messageData[flag].position == 1 && charaID[1] != StData.eventMessageList.messageData[flag].charactorID)
                            {
                                if (charaOBJ[1] != null)
                                {
                                    messageMode = 1520;
                                }
                            }
                        }
                    }

                    // 次のテキストへ
                    messageIndex = flag;
                }
                break;
            // Key wait after a line: button 2 pressed or button 7 nonzero continues, and skip mode
            // continues at once.
            case 1500:
            case 1510:
            case 1520:
            case 1530:
            case 1540:
                // メッセージ表示後のキー待ちウエイト
                x = _sysCTRL.Get_Button(0, 2);
                y = _sysCTRL.Get_Button(0, 7);

                // Message speed setting 1 continues on its own once no voice is playing, which
                // also covers lines without a voice.
                if (StWork.systemSaveData.config_MessageSpeed == 1)
                {
                    if (soundCTRL.Audio_CheckVoicePlaying() == false)
                    {
                        x = 1;
                    }
                }

                if (x != 1 && y == 0 && messageSkipMode == 0)
                {
                    break;
                }

                // 1510/1530 make slot 0 exit, 1520/1540 slot 1, and 1500 no slot.
                save = -1;
                if (messageMode == 1510 || messageMode == 1530)
                {
                    save = 0;
                }
                if (messageMode == 1520 || messageMode == 1540)
                {
                    save = 1;
                }

                // The arrows are hidden here only for exits that continue the conversation; ending
                // exits (1530/1540) keep them until the portrait is gone.
                if (save >= 0)
                {
                    if (messageMode == 1510 || messageMode == 1520)
                    {
                        // カーソル消去
                        textSkipCursolOBJ[0].SetActive(false);
                        textSkipCursolOBJ[1].SetActive(false);
                    }

                    // A portrait in front (entering, idle or moving forward) plays Out_Front and
                    // switches to mode 5; any other mode plays Out_Back and switches to mode 6.
                    // The face is hidden either way.
                    if (charaMode[save] == 0 || charaMode[save] == 1 || charaMode[save] == 4)
                    {
                        charaAnimeBody[save].Play(rootAnime[5, save]);
                        SetActiveFaceObject(save, false);
                        charaMode[save] = 5;
                    }
                    else
                    {
                        charaAnimeBody[save].Play(rootAnime[6, save]);
                        SetActiveFaceObject(save, false);
                        charaMode[save] = 6;
                    }
                }
                // Adding 100 maps each wait state to its exit wait, e.g. 1520 to 1620.
                messageMode += 100;
                break;

            // 1610–1640 wait until the exiting slot's body animation reaches the end, then remove
            // that portrait. 1630/1640 then end without a key wait (2050); 1600–1620 go back to
            // setup for the next row.
            case 1600:
            case 1610:
            case 1620:
            case 1630:
            case 1640:
                // 再生完了待ち
                if (messageMode == 1610 || messageMode == 1620 || messageMode == 1630 || messageMode == 1640)
                {
                    // Picks the exiting slot the same way as in the key-wait step.
                    save = 0;
                    if (messageMode == 1610 || messageMode == 1630) { save = 0; }
                    if (messageMode == 1620 || messageMode == 1640) { save = 1; }

                    // normalizedTime of 1.0 or more means the Out clip has played through once.
                    if (charaAnimeBody[save].GetCurrentAnimatorStateInfo(0).normalizedTime < 1.0f)
                    {
                        break;
                    }

                    if (messageMode == 1610 || messageMode == 1630) { DeleteCharactorImage(0); }
                    if (messageMode == 1620 || messageMode == 1640) { DeleteCharactorImage(1); }
                }

                // 2050 leads to the end wait with the key treated as already pressed.
                if (messageMode == 1630 || messageMode == 1640)
                {
                    messageMode = 2050;
                }
                else
                {
                    textSkipCursolOBJ[0].SetActive(false);
                    textSkipCursolOBJ[1].SetActive(false);
                    messageMode = 1000;
                }
                break;

            case 2000:
            case 2050:
                // キー待ち

                x = _sysCTRL.Get_Button(0, 2);
                // Final key wait, with the same buttons and auto-advance rule as the 1500 states.
                y = _sysCTRL.Get_Button(0, 7);

                if (StWork.systemSaveData.config_MessageSpeed == 1)
                {
                    if (soundCTRL.Audio_CheckVoicePlaying() == false)
                    {
                        x = 1;
                    }
                }
                // 2050 comes from an ending exit and moves on without input.
                if (messageMode == 2050)
                {
                    //一定時間経っていた場合
                    x = 1;
                }

                if (x != 1 && y == 0 && messageSkipMode == 0)
                {
                    break;
                }

                loop = messageIndex;
                // A two-slot conversation that closes normally fades out before its objects are
                // removed.
                if (StData.eventMessageList.messageData[loop].window == 1 && messageFadeMode == 0)
                {
                    StTransition.transitionCTRL.SetTransitionAnime(0, StTransition.FADE_OUT);
                }

                // Hides the arrows and goes to closing.
                textSkipCursolOBJ[0].SetActive(false);
                textSkipCursolOBJ[1].SetActive(false);
                messageMode = 2100;
                break;

            case 2100:
                // 終了する
                loop = messageIndex;
                // Waits for that fade-out before removing anything.
                if (StData.eventMessageList.messageData[loop].window == 1 && messageFadeMode == 0 && StTransition.transitionCTRL.GetTransitionAnimeTime(0) < 1.0f) { break; }

                // When StDebug.bootOption is 100, the two named backgrounds in scenario 3 or 6 end
                // here: the portraits are removed, but the window and background stay, and no
                // fade-in runs.
                if (StDebug.bootOption == 100)
                {
                    if (StData.eventMessageList.messageData[messageIndex].bgFilename == "talkBG_001_TAIKEN1" ||
                        StData.eventMessageList.messageData[messageIndex].bgFilename == "talkBG_001_TAIKEN2")
                    {
                        if (gameSystemWork.scenarioNumber == 3 || gameSystemWork.scenarioNumber == 6)
                        {
                            windowMainStatus = 3;
                            DeleteCharactorImage(0);
                            DeleteCharactorImage(1);
                            messageMode = -1;
                            break;
                        }
                    }
                }

                // A faded-out two-slot close fades back in and finishes in 2200. All other cases
                // finish immediately with -1.
                if (StData.eventMessageList.messageData[messageIndex].window == 1 && messageFadeMode == 0)
                {
                    StTransition.transitionCTRL.SetTransitionAnime(0, StTransition.FADE_IN);
                    messageMode = 2200;
                }
                else
                {
                    messageMode = -1;
                }

                // Normal close removes the portraits and background and sets windowMainStatus to
                // 2, which makes Update deactivate this object. Fade modes leave the window for
                // the next conversation with status 3.
                if (messageFadeMode == 0)
                {
                    DeleteCharactorImage(0);
                    DeleteCharactorImage(1);
                    SetWindowClose();
                    DeleteBGImage();
                }
                else
                {
                    // FadeOut用
                    windowMainStatus = 3;
                    // Fade mode 2 removes the portraits too, and the background stays.
                    if (messageFadeMode == 2)
                    {
                        DeleteCharactorImage(0);
                        DeleteCharactorImage(1);
                    }
                }
                // Read by the next SetMessageWindow, case 0 and SetWindowMode to skip the fade and
                // keep the portraits.
                messageFadeKeep = messageFadeMode;
                break;

            // Waits for the closing fade-in before reporting -1.
            case 2200:
                if (StTransition.transitionCTRL.GetTransitionAnimeTime(0) < 1.0f) { break; }
                messageMode = -1;
                break;
        }

        return messageMode;
    }

    // メッセージウインドウ表示・非表示
    public void SetMessageWindowActive(int active)
    {
        // Only 1 shows Root; any other value hides it.
        if (active == 1)
        {
            rootOBJ.SetActive(true);
        }
        else
        {
            rootOBJ.SetActive(false);
        }
    }

    /// <summary>
    /// Shows the window again and turns skip off. It does not reactivate windowOBJ, which the hide
    /// toggle switched off.
    /// </summary>
    public void ReSetMessageWindowSkipMode()
    {
        messageViewMode = 0;
        messageSkipMode = 0;
    }

    /// <summary>
    /// Returns the skip state from before the call and clears it; it never turns skip on.
    /// </summary>
    public int ToggleMessageWindowSkipMode()
    {
        int ret = messageSkipMode;
        messageSkipMode = 0;
        return ret;
    }

    //---------------------------------------------------------//
    // メッセージの起動
    public int SetMessageWindow(int category, int scenarioNumber, int playNumber, int fadeFlag)
    {
        // Starts a conversation from its first row and returns that row's window value (0 single,
        // 1 two-slot), or -1 when the start is refused. Update then runs it from messageMode 0.
        int loop;
        int flag;

        int debugFlag;

        debugFlag = 0;

        // SearchMessage returns -1 when no row matches, and that value is used directly as the row
        // index here.
        loop = SearchMessage(category, scenarioNumber, playNumber);
        // Rows with either of the two named backgrounds start only in scenario 3 or 6 when
        // StDebug.bootOption is 100; such a start also drops any fade and carried fade. Every
        // other row starts unconditionally.
        if (StData.eventMessageList.messageData[loop].bgFilename == "talkBG_001_TAIKEN1" ||
            StData.eventMessageList.messageData[loop].bgFilename == "talkBG_001_TAIKEN2")
        {
            flag = 0;
            if (scenarioNumber == 3 || scenarioNumber == 6)
            {
                if (StDebug.bootOption == 100)
                {
                    debugFlag = 1;
                    flag = 1;
                    fadeFlag = 0;
                    messageFadeKeep = 0;
                }
            }
        }
        else
        {
            flag = 1;
        }

        // A refused start leaves all state untouched.
        if (flag != 1)
        {
            return -1;
        }

        // windowMainStatus 1 marks the conversation as running.
        messageIndex = loop;
        messageMode = 0;
        windowMainStatus = 1;

        // Without a carried fade, the previous window is hidden until setup shows the right layout
        // again.
        if (messageFadeKeep == 0)
        {
            windowOBJ[windowMode].SetActive(false);
        }

        // Root stays hidden until SetWindowMode turns it on during setup, except on the debug
        // path, where the window is left on screen.
        if (debugFlag == 0)
        {
            SetMessageWindowActive(0);
        }

        // 会話ウインドウ初期化処理
        gameObject.SetActive(true);
        // Negative fade flags are treated as 0.
        if (fadeFlag <= 0)
        {
            messageFadeMode = 0;
        }
        else
        {
            messageFadeMode = fadeFlag;
        }
        return StData.eventMessageList.messageData[messageIndex].window;
    }

    // イベント会話処理を閉じる
    public void SetWindowClose()
    {
        // Update deactivates the object on the next frame, since GetWindowAnimeStatus is always
        // false.
        windowMainStatus = 2;
    }

    // メッセージウィンドウの状態を更新
    public void SetMessageWindowState(int state)
    {
        // Another component uses this to release the 10/11 cursor pause, since CallMessageWindow
        // does not clear it.
        windowMainStatus = state;
    }

    // メッセージウィンドウの状態を返す
    public int GetMessageWindowState()
    {
        // Lets callers see the pause (10/11), a close request (2) or a kept fade ending (3).
        return windowMainStatus;
    }

    // 会話メッセージのカーソル位置を返す
    public int GetMessageCursolPosX()
    {
        // Valid after row setup; 0..29 once a position was found.
        return messageCursolX;
    }
    /// <summary>
    /// Same source and range as the X value.
    /// </summary>
    public int GetMessageCursolPosY()
    {
        return messageCursolY;
    }

    //---------------------------------------------------------//
    public void SetCharaAnimationInterval(int type, int index)
    {
        // Type 0 resets the blink timer to 0.5–5.0 s, type 1 resets the mouth timer to 0.0–0.2 s,
        // and other types do nothing.
        float value;

        if (type == 0)
        {
            value = Random.Range(0.5f, 5.0f);
            eyeTimer[index] = value;
        }
        if (type == 1)
        {
            value = Random.Range(0.0f, 0.2f);
            mouseTimer[index] = value;
        }
    }

    //---------------------------------------------------------//
    // メッセージ表示
    public void SetMessageTEXT(string msg)
    {
        // Language 1 wraps the text in TextMeshPro rich-text tags, 96% line height and 90% size;
        // other languages are shown as given. It writes to the body of the current windowMode.
        if (StWork.selectLanguage == 1)
        {
            textMesh[windowMode, 1].SetText("<line-height=96%><size=90%>" + msg + "</size></line-height>");
        }
        else
        {
            textMesh[windowMode, 1].SetText(msg);
        }
    }

    // 名前表示
    public void SetNameTEXT(string msg)
    {
        // Writes to the name field of the current layout, so SetWindowMode must already have
        // chosen it.
        textMesh[windowMode, 0].SetText(msg);
    }

    // 背景画像
    public void SetBGImage(string filename)
    {
        // Does nothing when the requested name equals the one last loaded.
        GameObject newOBJ;

        if (bgFilename != filename)
        {
            // With APP_LOCATION 1, this one background is replaced by its "b" variant.
            if (StData.APP_LOCATION == 1)
            {
                if (filename == "talkBG1_04") { filename = "talkBG1_04b"; }
            }
            // On the debug boot option, the two named backgrounds are switched by scenario flag
            // 13: 0 gives the first, anything else the second plus a voice.
            if (filename == "talkBG_001_TAIKEN1" || filename == "talkBG_001_TAIKEN2")
            {
                if (StDebug.bootOption == 100)
                {
                    if (StWork.GetScenarioFlag(13) == 0)
                    {
                        filename = "talkBG_001_TAIKEN1";
                    }
                    else
                    {
                        filename = "talkBG_001_TAIKEN2";
                        soundCTRL.Audio_StopVoice();
                        // Random.Range on ints excludes the upper bound, so one of five cases 0–4
                        // plays, each equally likely.
                        switch (Random.Range(0, 5))
                        {
                            default:
                            case 0:
                                soundCTRL.Audio_PlaySystemVoice(171, 89, 0);
                                break;
                            case 1:
                                soundCTRL.Audio_PlaySystemVoice(171, 90, 0);
                                break;
                            case 2:
                                soundCTRL.Audio_PlaySystemVoice(171, 91, 0);
                                break;
                            case 3:
                                soundCTRL.Audio_PlaySystemVoice(172, 98, 0);
                                break;
                            case 4:
                                soundCTRL.Audio_PlaySystemVoice(172, 91, 0);
                                break;
                        }
                    }
                    // With APP_LOCATION 1, these backgrounds load their "b" variants too.
                    if (StData.APP_LOCATION == 1)
                    {
                        filename = filename + "b";
                    }
                }
            }

            // The prefab is loaded from Path_TalkBG plus the final name.
            newOBJ = (GameObject)Resources.Load(Path_TalkBG + filename);
            // The old background is destroyed only after the new prefab is loaded, and the
            // replacement is created right after.
            if (bgOBJ != null)
            {
                Destroy(bgOBJ);
            }
            bgOBJ = Instantiate(newOBJ);

            // worldPositionStays false keeps the prefab's local transform under BGRoot.
            bgOBJ.transform.SetParent(bgRootOBJ.transform, false);

            // Stores the name after any substitution or suffix.
            bgFilename = filename;
        }
    }
    // イベント会話処理を初期値に戻す
    public void ResetMessageWindow()
    {
        // Returns the component to its idle state: all images removed, this object and all three
        // windows hidden, windowMainStatus 0. messageMode and the carried fade are left as they
        // are.
        DeleteBGImage();
        DeleteCharactorImage(0);
        DeleteCharactorImage(1);
        gameObject.SetActive(false);
        windowOBJ[0].SetActive(false);
        windowOBJ[1].SetActive(false);
        windowOBJ[2].SetActive(false);
        windowMainStatus = 0;
    }

    // 背景の削除
    public void DeleteBGImage()
    {
        // Clearing the name makes the next SetBGImage load again, even with the same file.
        bgFilename = string.Empty;
        if (bgOBJ != null)
        {
            Destroy(bgOBJ);
        }
    }

    // キャラクターの削除
    public void DeleteCharactorImage(int index)
    {
        // Indices outside 0..1 are ignored. charaID and the animator references are kept; only the
        // file, object, mode and face are reset.
        if (index <= -1 || index >= 2) { return; }

        charaFilename[index] = string.Empty;
        if (charaOBJ[index] != null)
        {
            Destroy(charaOBJ[index]);
        }
        charaOBJ[index] = null;
        charaMode[index] = -1;
        charaFace[index] = -1;
    }

    // 立ち絵の参照先を変更する
    public void SetCharactorGraphicPath(int mode)
    {
        // Modes 0 and 2 use the normal portrait and background folders; any other value uses the
        // _U folders. Only later loads are affected.
        classicModeFlag = mode;
        if (mode == 0 || mode == 2)
        {
            Path_TalkBG = GameCommon.GameData.Path_TalkBG;
            Path_CharaStand = GameCommon.GameData.Path_CharaStand;
        }
        else
        {
            Path_TalkBG = GameCommon.GameData.Path_TalkBG_U;
            Path_CharaStand = GameCommon.GameData.Path_CharaStand_U;
        }
    }

    // キャラクターの登録
    public int SetCharactorImage(string filename, int charaid, int face, int index)
    {
        // Shows a portrait in a slot and selects its face, returning 0. The prefab is rebuilt only
        // when the file name changes; otherwise only the staging and face are updated.
        GameObject newOBJ;
        string work;
        int special;

        Debug.Log("[ ★ SetCharactorImage ] filename=" + filename + "/ face=" + face + "/ index=" + index);

        // special marks a newly built two-slot portrait, which already plays its entry and must
        // not also get the forward move below.
        special = 0;
        // Comparing file names means that a new speaker using the same file keeps the old instance
        // and its charaID.
        if (charaFilename[index] != filename)
        {
            newOBJ = (GameObject)Resources.Load(Path_CharaStand + filename);
            // A missing prefab falls back to GameCommon.GameData.Default_Chara.
            if (newOBJ == null)
            {
                newOBJ = (GameObject)Resources.Load(Path_CharaStand + GameCommon.GameData.Default_Chara);
            }

            // The old instance in this slot is destroyed before the replacement is created.
            if (charaOBJ[index] != null)
            {
                charaFilename[index] = string.Empty;
                Destroy(charaOBJ[index]);
            }
            // charaID is only recorded here, so it is only up to date for newly built portraits.
            charaID[index] = charaid;
            charaOBJ[index] = Instantiate(newOBJ);
            charaOBJ[index].transform.SetParent(gameObject.transform, false);
            charaOBJ[index].gameObject.SetActive(true);
            charaFilename[index] = filename;

            // The body animator sits on the prefab root, while eye and mouth come from the face
            // child below.
            charaAnimeBody[index] = charaOBJ[index].GetComponent<Animator>();
            // The single layout uses the standA pose and no slot animation, so charaMode stays -1
            // there.
            if (windowMode == 0)
            {
                charaOBJ[index].transform.Find("standA").gameObject.SetActive(true);
                charaOBJ[index].transform.Find("standB").gameObject.SetActive(false);
            }
            else
            {
                // タイプA(一人表示)はGetの挙動にしたい
                charaOBJ[index].transform.Find("standA").gameObject.SetActive(false);
                // The two-slot layout uses standB and starts In_Front for this side; Update moves
                // it to idle when the clip ends.
                charaOBJ[index].transform.Find("standB").gameObject.SetActive(true);

                charaAnimeBody[index].Play(rootAnime[0, index], 0, 0);
                charaMode[index] = 0;
                special = 1;
            }
        }

        // Two-slot only: an existing portrait that is not already idle in front or moving forward
        // plays Idle_ToFront.
        if (windowMode != 0)
        {
            if (special == 0)
            {
                if (charaMode[index] != 1 && charaMode[index] != 4)
                {
                    charaAnimeBody[index].Play(rootAnime[4, index], 0, 0);
                    // Update(0) applies the new state at once, so the next normalizedTime read in
                    // Update refers to this clip.
                    charaAnimeBody[index].Update(0);
                    charaMode[index] = 4;
                }
            }

            // タイプ2では一人捌け演出
            if (index == 0)
            {
                // The speaker steps forward and the portrait in the other slot, if any, plays
                // Idle_ToBack (mode 3) unless it is already back or going back.
                if (charaOBJ[1] != null)
                {
                    if (charaMode[1] != 2 && charaMode[1] != 3)
                    {
                        charaOBJ[1].SetActive(false);
                        charaOBJ[1].SetActive(true);
                        charaAnimeBody[1].Play(rootAnime[3, 1], 0, 0);
                        charaMode[1] = 3;
                    }
                }
            }
            else
            {
                if (charaOBJ[0] != null)
                {
                    if (charaMode[0] != 2 && charaMode[0] != 3)
                    {
                        charaOBJ[0].SetActive(false);
                        charaOBJ[0].SetActive(true);
                        charaAnimeBody[0].Play(rootAnime[3, 0], 0, 0);
                        charaMode[0] = 3;
                    }
                }
            }
        }

        // Makes sure the current layout's window is visible.
        windowOBJ[windowMode].SetActive(true);
        if (windowMode == 0)
        {
            work = "standA/body";
        }
        else
        {
            work = "standB/body";
        }
        // Only face_0..face_3 exist in the loop. A face outside that range hides all four and
        // keeps the previous eye and mouth animators.
        charaFace[index] = face;
        for (special = 0; special < 4; special++)
        {
            newOBJ = charaOBJ[index].transform.Find(work + "/face_" + special).gameObject;
            if (special != charaFace[index])
            {
                newOBJ.SetActive(false);
            }
            else
            {
                newOBJ.SetActive(true);
                // Eye and Mouth children of the chosen face feed the blink and mouth logic in
                // Update.
                newOBJ = charaOBJ[index].transform.Find(work + "/face_" + special + "/Eye").gameObject;
                charaAnimeEye[index] = newOBJ.GetComponent<Animator>();
                newOBJ = charaOBJ[index].transform.Find(work + "/face_" + special + "/Mouth").gameObject;
                charaAnimeMouth[index] = newOBJ.GetComponent<Animator>();
            }
        }
        return 0;
    }

    // キャラクターのお面を反映させる
    public void SetActiveFaceObject(int index, bool flag)
    {
        // Shows or hides the slot's current face and always hides the other three. The slot must
        // hold a portrait, and the layout's pose (standA or standB) must match windowMode.
        int loop;
        string work;
        GameObject newOBJ;

        if (windowMode == 0)
        {
            work = "standA/body";
        }
        else
        {
            work = "standB/body";
        }

        for (loop = 0; loop < 4; loop++)
        {
            newOBJ = charaOBJ[index].transform.Find(work + "/face_" + loop).gameObject;
            if (loop != charaFace[index])
            {
                newOBJ.SetActive(false);
            }
            else
            {
                newOBJ.SetActive(flag);
            }
        }
    }

    // メッセージウインドウ左下のスキップのやつのキーアサイン変更
    public void SetWindowSkipMessage(int mode)
    {
        // Sets the skip hint in both windows. Mode 0 reads informational message 178 and any other
        // mode reads 179; the column is 1 + config_KeyType within the current language.
        int save;

        save = StWork.systemSaveData.config_KeyType;

        if (mode == 0)
        {
            keyTextMesh[0].SetText(StData.infomationMessageData[178].messageText[StWork.selectLanguage, 1 + save]);
            keyTextMesh[1].SetText(StData.infomationMessageData[178].messageText[StWork.selectLanguage, 1 + save]);
        }
        else
        {
            keyTextMesh[0].SetText(StData.infomationMessageData[179].messageText[StWork.selectLanguage, 1 + save]);
            keyTextMesh[1].SetText(StData.infomationMessageData[179].messageText[StWork.selectLanguage, 1 + save]);
        }
    }

    // ウインドウ座標を切り替える
    public void SetWindowMode(int mode)
    {
        // Mode 0 selects the single layout and 1 the two-slot layout. -1 resets to the single
        // layout, but only when no fade is carried over; with a carried fade, -1 changes neither
        // windowMode nor the windows. The chara_base window ends up hidden whenever a layout is
        // chosen.
        int loop;

        // 共通項目
        SetMessageWindowActive(1);

        // FadeOutと分岐もとが同じ条件で重複
        if (mode == -1 || windowMode != mode)
        {
            // Changing layout (or -1) without a carried fade wipes both slots completely,
            // including charaID and timers. DeleteCharactorImage does less than this.
            if (messageFadeKeep == 0)
            {
                for (loop = 0; loop < 2; loop++)
                {
                    charaFilename[loop] = string.Empty;
                    charaAnimeBody[loop] = null;
                    charaAnimeEye[loop] = null;
                    charaAnimeMouth[loop] = null;
                    if (charaOBJ[loop] != null)
                    {
                        Destroy(charaOBJ[loop]);
                    }
                    charaOBJ[loop] = null;
                    faceAnimeFlag[loop] = 0;
                    eyeTimer[loop] = 0;
                    mouseTimer[loop] = 0;
                    charaMode[loop] = -1;
                    charaFace[loop] = -1;
                    charaID[loop] = -1;
                }
                if (mode == -1)
                {
                    windowMode = 0;
                    windowOBJ[0].SetActive(true);
                    windowOBJ[1].SetActive(false);
                    windowOBJ[2].SetActive(false);
                }
            }
        }

        // 個別ウインドウ
        if (mode == 0)
        {
            windowMode = 0;
            windowOBJ[0].SetActive(true);
            windowOBJ[1].SetActive(false);
            windowOBJ[2].SetActive(false);
        }

        // 全体ウインドウ
        if (mode == 1)
        {
            windowMode = 1;
            windowOBJ[0].SetActive(false);
            windowOBJ[1].SetActive(true);
            windowOBJ[2].SetActive(false);
        }

        // All name and body texts are blanked, so a window switch never shows the previous line.
        textMesh[0, 0].SetText(string.Empty);
        textMesh[0, 1].SetText(string.Empty);
        textMesh[1, 0].SetText(string.Empty);
        textMesh[1, 1].SetText(string.Empty);

        textSkipCursolOBJ[0].SetActive(false);
        textSkipCursolOBJ[1].SetActive(false);

        // Every layout change resets the skip hint to variant 1.
        SetWindowSkipMessage(1);
    }
    //---------------------------------------------------------//
    public void SetMessageData()
    {
        //トークウィンドウで使う
        //起動時に一度渡されるのでそっから使い回そう
        //メッセージ情報
        messageDataCount = StData.eventMessageList.messageData.Count;
    }

    // 初期化用
    public void Initialize(_SystemCTRL _sys,
						   SoundPlayerCTRL sound,
						   GameCommon.GameSystemWork gamesystemwork,
						   GameObject screen,
						   UnitManager unitmanager)
	{
        // Must run before Update or any other method. It takes the service references, finds every
        // child by fixed path under this object (a missing path throws), allocates two slots, and
        // leaves messageMode and messageIndex at -1 so the state machine stays idle.
        int loop;
        int charaCount;

        // キャラグラフィックの参照リンク
        // メッセージデータ関係は、使えるかわからないのでそのまま
        // Initializeで受け取るクラスは使用予定があるかは不明だけどNULL回避のため定義
        _sysCTRL = _sys;
        unitManager = unitmanager;
        soundCTRL = sound;
        gameSystemWork = gamesystemwork;

        classicModeFlag = 0;
        messageViewMode = 0;
        messageSkipMode = 0;

        rootOBJ = transform.Find("Root").gameObject;
        // Classic mode settings 0 and 2 use the normal graphics folders; any other value uses the
        // _U folders.
        if (StWork.systemSaveData.config_ClassicMode == 0 || StWork.systemSaveData.config_ClassicMode == 2)
        {
            SetCharactorGraphicPath(0);
        }
        else
        {
            SetCharactorGraphicPath(1);
        }

        // 会話スキップ時のカーソル表示
        textSkipCursolOBJ = new GameObject[2];
        textSkipCursolOBJ[0] = transform.Find("Root/UI_A/window/Arrow/Arrow0").gameObject;
        textSkipCursolOBJ[1] = transform.Find("Root/UI_B/window/Arrow/Arrow0").gameObject;

        // メッセージ情報
        messageDataCount = StData.eventMessageList.messageData.Count;
        windowOBJ = new GameObject[3];
        windowOBJ[0] = transform.Find("Root/UI_A").gameObject;
        windowOBJ[1] = transform.Find("Root/UI_B").gameObject;
        windowOBJ[2] = transform.Find("Root/chara_base").gameObject;

        //背景画像用
        bgRootOBJ = transform.Find("Root/BGRoot").gameObject;
        bgFilename = string.Empty;
        bgOBJ = null;

        // テキスト
        textMesh = new TextMeshPro[2, 2];
        textMesh[0, 0] = transform.Find("Root/UI_A/window/TextMeshPro_name").gameObject.GetComponent<TextMeshPro>();
        textMesh[0, 1] = transform.Find("Root/UI_A/window/TextMeshPro_main").gameObject.GetComponent<TextMeshPro>();
        textMesh[1, 0] = transform.Find("Root/UI_B/window/TextMeshPro_name").gameObject.GetComponent<TextMeshPro>();
        textMesh[1, 1] = transform.Find("Root/UI_B/window/TextMeshPro_main").gameObject.GetComponent<TextMeshPro>();

        // キーアサイン切替用表示テキストMesh
        keyTextMesh = new TextMeshPro[2];

        // 左下SKIPに表示されてる指示
        keyTextMesh[0] = transform.Find("Root/UI_A/window/TMP_Button").gameObject.GetComponent<TextMeshPro>();
        keyTextMesh[1] = transform.Find("Root/UI_B/window/TMP_Button").gameObject.GetComponent<TextMeshPro>();

        // 立ち絵用
        charaCount = 2;
        // Starts in the single layout with empty slots: mode, face and ID -1, no animators.
        windowMode = 0;
        charaFilename = new string[charaCount];
        charaAnimeBody = new Animator[charaCount];
        charaAnimeEye = new Animator[charaCount];
        charaAnimeMouth = new Animator[charaCount];
        charaOBJ = new GameObject[charaCount];
        faceAnimeFlag = new int[charaCount];
        eyeTimer = new float[charaCount];
        mouseTimer = new float[charaCount];
        charaMode = new int[charaCount];
        charaFace = new int[charaCount];
        charaID = new int[charaCount];
        for (loop = 0; loop < charaCount; loop++)
        {
            charaFilename[loop] = string.Empty;
            charaAnimeBody[loop] = null;
            charaAnimeEye[loop] = null;
            charaAnimeMouth[loop] = null;
            charaOBJ[loop] = null;
            faceAnimeFlag[loop] = 0;
            eyeTimer[loop] = 0;
            mouseTimer[loop] = 0;
            charaMode[loop] = -1;
            charaFace[loop] = -1;
            charaID[loop] = -1;
        }

        // イベント会話処理を初期値に戻す
        textCount = 0;
        messageWait = 0;
        // -1 has no case in CallMessageWindow, so nothing happens until SetMessageWindow sets 0.
        messageMode = -1;
        messageIndex = -1;
        messageFadeMode = 0;
        messageFadeKeep = 0;

        // キャラクター確認用
        charactorID = new int[2];
        charactorFace = new int[2];
        for (loop = 0; loop < 1; loop++)
        {
            charactorID[loop] = -1;
            charactorFace[loop] = -1;
        }
    }
    //---------------------------------------------------------//
    public void Update()
    {
        // Runs the conversation step first, then animates the portraits, then finishes a pending
        // close.
        int maxLoop;
        int index;
        float result;
        Animator anime;

        CallMessageWindow();

        // ウインドウ座標タイプ特殊処理
        if (windowMode == 0) { maxLoop = 1; } else { maxLoop = 2; }
        // The single layout only uses slot 0; the two-slot layout checks both, skipping empty
        // slots.
        for (index = 0; index < maxLoop; index++)
        {
            if (charaOBJ[index] == null) { continue; }

            // Once an entry or forward move has played through, the slot plays idle front,
            // switches to mode 1 and shows its face; this is what releases state 1100.
            if (charaMode[index] == 0 || charaMode[index] == 4)
            {
                Debug.Log("[ ★ TextWindow Update ] charaMode[" + index + "]=" + charaMode[index] + " / normalizedTime=" + charaAnimeBody[index].GetCurrentAnimatorStateInfo(0).normalizedTime);
                if (charaAnimeBody[index].GetCurrentAnimatorStateInfo(0).normalizedTime >= 1.0f)
                {
                    charaAnimeBody[index].Play(rootAnime[1, index], 0, 0);
                    charaMode[index] = 1;
                    SetActiveFaceObject(index, true);
                }
            }

            // 表情差分用
            // 目
            anime = charaAnimeEye[index];
            // Blinks happen only after the previous Eye clip finished. Timers start at 0, so the
            // first finished clip blinks again right away and draws a random interval.
            if (anime.GetCurrentAnimatorStateInfo(0).normalizedTime >= 1.0f)
            {
                // Time.deltaTime makes the interval count in seconds, independent of the frame
                // rate.
                eyeTimer[index] = eyeTimer[index] - Time.deltaTime;
                if (eyeTimer[index] <= 0)
                {
                    SetCharaAnimationInterval(0, index);

                    anime.Play("Eye", 0, 0);
                }
            }

            // 口
            anime = charaAnimeMouth[index];
            // Mouth flaps apply to single-layout portraits (mode -1) and to speaking two-slot
            // portraits standing idle in front.
            if (anime.GetCurrentAnimatorStateInfo(0).normalizedTime >= 1.0f)
            {
                if (charaMode[index] == -1 ||
                    (faceAnimeFlag[index] != 0 && charaMode[index] == 1))
                {
                    // 音声再生中でなければ口パクも止まる
                    if (soundCTRL.Audio_CheckVoicePlaying() == false)
                    {
                        // The flag drops once the voice stops, but this frame still runs the
                        // volume check below.
                        faceAnimeFlag[index] = 0;
                    }

                    mouseTimer[index] = mouseTimer[index] - Time.deltaTime;
                    // Output above 0.001 replays Mouth every 0–0.2 s; quieter output holds the
                    // clip at its end (normalizedTime 1), so the mouth stops in its last frame.
                    result = soundCTRL.Audio_CheckVoiceVolume();
                    if (result >= 0.001f)
                    {
                        if (mouseTimer[index] <= 0)
                        {
                            SetCharaAnimationInterval(1, index);
                            anime.Play("Mouth", 0, 0);
                        }
                    }
                    else
                    {
                        // 最終コマに固定
                        anime.Play("Mouth", 0, 1);
                    }
                }
            }
        }

        // ウインドウが消えたら
        if (windowMainStatus == 2 && GetWindowAnimeStatus() == false)
        {
            // Status 2 (set by SetWindowClose) hides this whole object and returns the status to
            // 0; GetWindowAnimeStatus never delays this.
            gameObject.SetActive(false);
            windowMainStatus = 0;
        }
    }
    //---------------------------------------------------------//

    // アニメーションしてほしい定義を先に書いて、
    // その後配列にしましょう
    static string[,] rootAnime = new string[,]
    {
        //"In", "Idle", "Out"
        {"In_Front_L", "In_Front_R"},
        {"Idol_Front_L", "Idol_Front_R"},
        {"Idle_Back_L", "Idle_Back_R"},
        {"Idle_ToBack_L", "Idle_ToBack_R"},
        {"Idle_ToFront_L", "Idle_ToFront_R"},
        {"Out_Front_L", "Out_Front_R"},
        {"Out_Back_L", "Out_Back_R"},
    };
	
}
