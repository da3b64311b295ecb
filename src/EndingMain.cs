/*
 * Runs a game's ending as a state machine that advances one step per call to Update_Main and
 * returns the current mode, or -1 once it is finished. Initialize builds the epilogue and theater
 * objects; for a non-negative gameSystemWork.endingNumber it loads the data at once, and for a
 * negative one it starts in a debug menu that selects the number first. For a given ending,
 * SetEndingData picks one text row per character, loadCsv reads the staff-roll settings, and
 * StaffRollLoad builds the staff-roll prefab from them; these three must run in that order.
 * Playback then shows each character's text lines, the staff roll, and a save dialogue that writes
 * a slot header and game backup. waitFlame and gameTitleModePhase are shared pause counters: while
 * either is pending, Update_Main skips the state switch for that frame.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using TMPro;
using GameCommon;

/// <summary>
/// Awake and Start are empty, so nothing runs until the owner calls Initialize and then calls
/// Update_Main every frame.
/// </summary>
public class EndingMain : MonoBehaviour
{
    /// <summary>
    /// The values are grouped by range: 10xxx is the debug ending selector, 20xxx is epilogue text
    /// playback, 29900 hands over to the staff roll, and 30xxx covers the staff roll and save
    /// dialogue. Update_Main stores these as plain ints in gameTitleMode and also uses -1 as the
    /// finished value.
    /// </summary>
    public enum ENDING_ENUM : int
    {
        ENDING_NONE = 0,
        ENDING_SELECT_NUMBER_INIT = 10100,
        ENDING_SELECT_NUMBER_SET = 10200,
        ENDING_SELECT_NUMBER_END = 10300,
        ENDING_DATA_PIC_UP = 20000,
        ENDING_DATA_FADE_IN_WAIT = 20100,
        ENDING_DATA_CHARACTER_SET = 20200,
        ENDING_DATA_THEATER_CHARACTER_SET = 20300,
        ENDING_DATA_THEATER_FADE_IN = 20400,
        ENDING_DATA_TEXT_LENGTH_CK = 20500,
        ENDING_DATA_TEXT_FADE_IN_WAIT = 20600,
        ENDING_DATA_TEXT_TEXT_PAINT_WAIT = 20700,
        ENDING_DATA_TEXT_FADE_OUT_WAIT = 20800,
        ENDING_DATA_TEXT_NEXT_TEXT_CK = 20900,
        ENDING_DATA_FADE_OUT_WAIT = 21000,
        ENDING_MESSAGE_END = 29900,
        ENDING_STAFFROLL_SET = 30000,
        ENDING_STAFFROLL_ANIME_END_CK = 30100,
        ENDING_STAFFROLL_KEY_CK = 30200,
        ENDING_STAFFROLL_END = 30300,
        ENDING_STAFFROLL_SAVE_CONF = 30400,
        ENDING_STAFFROLL_SAVE_CONF1 = 30410,
        ENDING_STAFFROLL_SAVE_CONF2 = 30450,
        ENDING_STAFFROLL_SAVE_CANCEL = 30460,
        ENDING_STAFFROLL_SAVE_CANCEL1 = 30470,
        ENDING_STAFFROLL_SAVE_CANCEL2 = 30480,
        ENDING_STAFFROLL_SYSTEM_SAVE_INIT = 30500,
        ENDING_STAFFROLL_SYSTEM_SAVE_CK = 30600,
        ENDING_STAFFROLL_GAME_SAVE_CK = 30700,
        ENDING_STAFFROLL_SAVE_NG = 30800,
        ENDING_STAFFROLL_SAVE_END = 30900,
        ENDING_END = 39900,
    }

    /// <summary>
    /// These private references are assigned only in Initialize; Update_Main and the loaders use
    /// them without null checks.
    /// </summary>
    private GameObject _systemOBJ;
    private _SystemCTRL _sysCTRL;
    private SoundPlayerCTRL soundCTRL;
    private TransitionCTRL transitionCTRL;

    public UnitManager unitManager;
    public WindowManager windowManager;
    public GameSystemWork gameSystemWork;

    /// <summary>
    /// While nonzero, Update_Main counts this down by one per call and skips the state switch.
    /// Setting it to 8 freezes state handling for eight frames after a menu change.
    /// </summary>
    public int waitFlame;
    public int gameTitleMode;
    public int gameTitleModeNext;
    /// <summary>
    /// Encodes a pending transition as thousands (direction) plus remainder (transition index), for
    /// example 2000 means direction 2 on transition 0. A value of -1 means nothing is pending.
    /// </summary>
    public int gameTitleModePhase;
    /// <summary>
    /// Frames left before the current text line auto-advances, set to four frames per character of
    /// the line.
    /// </summary>
    public int nextWait;
    public EndingData[] endingData;

    /// <summary>
    /// Initialize resets this field to 0. The flow itself reads and writes
    /// gameSystemWork.endingNumber instead.
    /// </summary>
    public int endingNumber;
    /// <summary>
    /// Set to 1 when Initialize finds a negative ending number. It enables the selection menu,
    /// manual stepping keys, the forced kill and withdraw values in SetEndingData, and the return
    /// to the menu at ENDING_END.
    /// </summary>
    public int debugMode;
    /// <summary>
    /// Initialize sets this to 1, which lets the cancel key skip ahead and lets the skip and roll
    /// keys change staff-roll speed.
    /// </summary>
    public int keySkipMode;

    //【エピローグ】
    public GameObject m_EndingUnitTheaterOBJ;
    /// <summary>
    /// The epilogue fields below are filled in Initialize by finding children of the Epilogue
    /// prefab by path, so renaming those children breaks the lookups.
    /// </summary>
    public EndingUnitTheater m_EndingUnitTheater;
    public GameObject m_EpilogueOBJ;
    public Animator m_EpilogueAnime;
    public TextMeshPro m_StoryTextMeshPro;
    public GameObject m_NameOBJ;
    public Animator m_NameAnime;
    public TextMeshPro m_NameTextMeshPro;
    public GameObject m_BackOBJ;
    public Animator m_BackAnime;
    public GameObject m_StatusOBJ;
    public Animator m_StatusAnime;
    public TextMeshPro m_StatusKillMeshPro;
    public TextMeshPro m_StatusEscMeshPro;
    public TextMeshPro m_StatusLvTextMeshPro;
    /// <summary>
    /// Enabled when the kill count shown is 100 or more.
    /// </summary>
    public GameObject m_StatusKillOverOBJ;
    /// <summary>
    /// Enabled when the withdraw count shown is below 3.
    /// </summary>
    public GameObject m_StatusEscOverOBJ;

    /// <summary>
    /// Filled by StaffRollLoad each time it runs. The arrays hold 32 slots that match the prefab's
    /// Chara0..Chara31 children.
    /// </summary>
    public GameObject m_StaffRollOBJ;
    public Animator m_StaffRollAnime;
    public Animator m_StaffAnime;
    public Animator m_CharaAnime;
    public Animator m_EndAnime;
    public GameObject m_StaffRollBack0;
    public GameObject m_StaffCharaGrandParentOBJ;
    public GameObject[] m_StaffCharaParentOBJ;
    public GameObject[] m_StaffCharaOBJ;
    public SpriteRenderer[] m_StaffCharaSr;
    public GameObject[] m_LoadStaffCharaOBJ;
    public SpriteRenderer[] m_LoadStaffCharaSr;

    /// <summary>
    /// The _Dummy picture only supplies layer and sorting values; the picture that is actually
    /// shown is the loaded prefab parented beside it.
    /// </summary>
    public GameObject m_EndingPictureParentOBJ;
    public GameObject m_EndingPictureOBJ;
    public SpriteRenderer m_EndingPictureSr;
    public GameObject m_LoadEndingPictureOBJ;
    public SpriteRenderer m_LoadEndingPictureSr;

    public int flameCount;
    public float flameTimer;
    /// <summary>
    /// Accumulated from Time.deltaTime on every initialized Update_Main call.
    /// </summary>
    public float totalTimer;

    /// <summary>
    /// Stays 0 until the end of Initialize, so Update_Main returns 0 until every object it touches
    /// exists.
    /// </summary>
    private int initFlag;

    /// <summary>
    /// Slot index of the character being shown, used to index the 16-slot arrays below.
    /// </summary>
    public int charactorIndex;
    /// <summary>
    /// These arrays are parallel and hold one slot per distinct character of the selected ending,
    /// in endingData order, with a capacity of 16.
    /// </summary>
    public int[] charactorID;
    public int[] classID;
    public int[] talkID;
    public int[] bg0;
    public int[] bg1;
    /// <summary>
    /// Index into endingData of the row whose text is shown for that slot, or -1 when no row
    /// qualified.
    /// </summary>
    public int[] charactorMessage;
    public int[] charaLv;
    public int[] charakill;
    public int[] charaEsc;
    /// <summary>
    /// charactorIDCount is the index of the last filled slot, and charactorIDMax is the number of
    /// filled slots. For example, three distinct characters give 2 and 3.
    /// </summary>
    public int charactorIDCount;
    public int charactorIDMax;
    /// <summary>
    /// Frames to wait after a character's first line before the status panel plays its In clip, set
    /// to 60.
    /// </summary>
    public int statusFadeInCount;
    /// <summary>
    /// Zero-based line number within the current character's text.
    /// </summary>
    private int messageCount;

    //【スタッフロール】
    public int[] staffRollCharaList;
    public int[] staffRollBGB;
    public int[] staffRollBGF;
    public float[] staffRollBgMovePower;
    /// <summary>
    /// Defaults to "talkBG1_02" in Initialize. A matching loadCsv type 1 row replaces it, and
    /// StaffRollLoad reads it.
    /// </summary>
    public string EndingPictureName;
    /// <summary>
    /// Set by a type 2 csv row. When the shown character id equals voiceChangeCharacterID,
    /// voiceChangeNumber is passed to Set_Theater in place of -1.
    /// </summary>
    public int voiceChangeCharacterID;
    public int voiceChangeNumber;
    /// <summary>
    /// The staff-roll character slot whose backgrounds are currently applied to the theater.
    /// </summary>
    public int staffCharaIndex;

    /// <summary>
    /// Played on the staff-roll root in order by StaffIndexNow. Because StaffIndexMax is 2, only
    /// "In" and "End" are played.
    /// </summary>
    public string[] StaffAnimeName = new string[] { "In", "End",string.Empty };
    public int StaffIndexNow;
    public int StaffIndexMax;

    /// <summary>
    /// Index 0 is used when config_ClassicMode is 0 or 2, and index 1 otherwise. StaffRollLoad
    /// appends a three-digit character id, so id 7 becomes "...uistand007".
    /// </summary>
    public static string[] UistandFolder = new string[]
    {
        "charactor/uistand/uistand",
        "charactor_renrovik/uistand/uistand"
    };

    /// <summary>
    /// Fills the 16 character slots for gameSystemWork.endingNumber by scanning endingData, and
    /// chooses one text row and one set of displayed stats per slot.
    /// </summary>
    private void SetEndingData()
    {
        // The button values are read once here and are used only by the debug overrides further
        // down.
        int keyKill = _sysCTRL.Get_Button(0, 6);
        int keyEsc = _sysCTRL.Get_Button(0, 7);

        // Endings numbered below 10 use the first epilogue BGM, and all others use the second.
        // loadCsv and the staff-roll BGM use the same split.
        if (gameSystemWork.endingNumber < 10)
        {
            soundCTRL.Audio_PlayBGM(StSound.BGM_LANG1_EPILOGUE);
        }
        else
        {
            soundCTRL.Audio_PlayBGM(StSound.BGM_LANG2_EPILOGUE);
        }

        charactorIDCount = 0;
        charactorIDMax = 0;
        messageCount = 0;
        for (int count = 0; count < 16; count++)
        {
            charactorID[count] = -1;
            classID[count] = -1;
            talkID[count] = -1;
            bg0[count] = -1;
            bg1[count] = -1;
            charactorMessage[count] = -1;
        }

        // Rows of the wanted ending are expected to be contiguous. Before a second character has
        // been collected, non-matching rows are skipped; after that, the first non-matching row
        // ends the scan.
        for (int count22 = 0; count22 < endingData.Length; count22++)
        {
            if (endingData[count22].endingNumber != gameSystemWork.endingNumber)
            {
                if (charactorIDCount != 0)
                {
                    break;
                }
                continue;
            }


            // count23 is 1 when the current slot is empty, 2 when the row's character differs and
            // the slot advances, and 0 when the row repeats the current slot's character. Only
            // consecutive rows merge: character ids A, A, B fill slot 0 with A and slot 1 with B,
            // giving charactorIDMax 2.
            int count23 = 0;
            if (charactorID[charactorIDCount] == -1)
            {
                count23 = 1;
            }
            else if (charactorID[charactorIDCount] != endingData[count22].charactorID)
            {
                charactorIDCount += 1;
                count23 = 2;
            }

            if (count23 != 0)
            {
                charactorID[charactorIDCount] = endingData[count22].charactorID;
                classID[charactorIDCount] = endingData[count22].classID;
                talkID[charactorIDCount] = -1;
                bg0[charactorIDCount] = endingData[count22].bgNumber[0];
                bg1[charactorIDCount] = endingData[count22].bgNumber[1];
                charactorIDMax += 1;

                // A live unit found by character id overrides the row's class, and it supplies the
                // talk id that otherwise stays -1.
                UnitCTRL unitCTRL = unitManager.SearchWorkFromCharaID(endingData[count22].charactorID, 0);
                if (unitCTRL != null)
                {
                    classID[charactorIDCount] = unitCTRL.GetClassIndex();
                    talkID[charactorIDCount] = unitCTRL.GetTalkID();
                }
            }

            //すでにセット済み
            if (charactorMessage[charactorIDCount] >= 0)
            {
                continue;
            }

            // count23 is reused here as a visibility flag that the kill and withdraw conditions
            // can clear.
            count23 = 1; //表示して良いか？
            int kill = 0;
            int esc = 0;
            // These defaults apply when no live unit is found or when in debug mode.
            int level = 1;
            if (debugMode == 0)
            {
                UnitCTRL unitCTRL = unitManager.SearchWorkFromCharaID(endingData[count22].charactorID, 0);
                if (unitCTRL != null)
                {
                    kill = unitCTRL.GetKillCount();
                    esc = unitCTRL.GetWithdraw();
                    level = unitCTRL.GetLevel();
                }
            }

            // In debug mode, a button value above 1 forces the threshold values (100 kills, 3
            // withdrawals) so that the alternate rows can be previewed.
            if (debugMode != 0)
            {
                if (keyKill > 1)
                {
                    kill = 100;
                }

                if (keyEsc > 1)
                {
                    esc = 3;
                }
            }

            // A killCount of -1 accepts any value. A killCount of 0 needs fewer than 100 kills,
            // and a killCount of 1 needs 100 or more.
            if (endingData[count22].killCount != -1)
            {
                if (endingData[count22].killCount == 0)
                {
                    if (kill >= 100)
                    {
                        count23 = 0;
                    }
                }

                if (endingData[count22].killCount == 1)
                {
                    if (kill < 100)
                    {
                        count23 = 0;
                    }
                }
            }

            // The withdraw condition works the same way with a threshold of 3: -1 accepts any
            // value, 0 needs fewer than 3, and 1 needs 3 or more.
            if (endingData[count22].withdraw != -1)
            {
                if (endingData[count22].withdraw == 0)
                {
                    if (esc >= 3)
                    {
                        count23 = 0;
                    }
                }

                if (endingData[count22].withdraw == 1)
                {
                    if (esc < 3)
                    {
                        count23 = 0;
                    }
                }
            }

            // The stats are stored before the visibility check, so a slot gets them even when the
            // row is rejected.
            charaLv[charactorIDCount] = level;

            // The kill count is capped at 999 and the withdraw count at 99 for display. Both are
            // capped after the threshold tests, so a count of 1200 still passes the "100 or more"
            // test.
            if (kill > 999)
            {
                kill = 999;
            }
            charakill[charactorIDCount] = kill;

            if (esc > 99)
            {
                esc = 99;
            }
            charaEsc[charactorIDCount] = esc;


            if (count23 == 0)
            {
                continue;
            }

            // The slot remembers this endingData index; TEXT_LENGTH_CK and the text-count checks
            // read the row through it.
            charactorMessage[charactorIDCount] = count22;
        }

        // Clears text left over from a previous run before the fade-in shows the panel.
        m_NameTextMeshPro.text = string.Empty;
        m_StoryTextMeshPro.text = string.Empty;
    }


    /// <summary>
    /// Reads the staff-roll settings from the Resources text asset csv/EndingData2 for ending
    /// `number`. Lines are ignored until one whose first field is START, one more line after it is
    /// skipped, and each later row's second field selects the row type.
    /// </summary>
    private void loadCsv(int number)
    {
        Debug.Log("loadCsv start");

        int mode = 0;
        int flag = 1;

        int count;
        int messageNumber;
        int messageSet;
        int messageTrim;
        int messageTalk;
        string resourceName = "csv/EndingData2";

        // Empty entries are removed both from lines and from fields, so an empty field shifts
        // every later column left; every column must hold a value.
        StringSplitOptions option =
            System.StringSplitOptions.RemoveEmptyEntries;
        TextAsset csvFile = Resources.Load<TextAsset>(resourceName);
        //file名
        string[] textLists = csvFile.text.Split(new char[] { '\r', '\n' }, option);

        char[] comma = { ',' };

        var length = textLists.Length;

        string[] values;

        // These are reset here so that a voice override from an earlier ending does not carry over
        // when no type 2 row matches.
        voiceChangeCharacterID = 0;
        voiceChangeNumber = 0;

        //言語セット
        int textpos = 0;
        // Type 0 rows compare their language column with this value: 1 for endings below 10 and 2
        // otherwise. Type 1 and type 2 rows compare against the ending number itself.
        if (number < 10)
        {
            textpos = 1;
        }
        else
        {
            textpos = 2;
        }

        for (var i = 0; i < length; i++)
        {
            values = textLists[i].Split(comma, option);

            if (values.Length == 0)
            {
                continue;
            }

            if (mode == 0)
            {
                if (values[0] == "START")
                {
                    mode = 1;
                }
                continue;
            }

            // flag starts at 1, so exactly one line after START is skipped.
            if (flag > 0)
            {
                flag--;
                continue;
            }

            Debug.Log(string.Empty + textLists[i]);

            // int.Parse throws on a non-numeric type field. Types other than 0, 1 and 2 fall
            // through and are ignored.
            switch (int.Parse(values[1]))
            {
                case 0:
                    //[0,番号,言語(-1以外番号反映), スタッフロールID, BG0, BG1, moveSpeed], //0 スタッフロールに必要なデータ
                    messageNumber = int.Parse(values[2]);
                    messageSet = int.Parse(values[3]);
                    messageTrim = int.Parse(values[4]);
                    messageTalk = int.Parse(values[5]);
                    int messageGPA = int.Parse(values[6]);
                    // The invariant culture makes "8.5" parse with a dot regardless of the device
                    // locale.
                    float page5 =  float.Parse(values[7], System.Globalization.CultureInfo.InvariantCulture);

                    // A negative language column applies to every ending. For example, with number
                    // 12 (textpos 2), the row "x,0,5,2,103,4,6,8.5" sets slot 5 to character 103,
                    // back BG 4, front BG 6 and speed 8.5. The slot index must be within 0..31.
                    if (messageSet < 0 || messageSet == textpos)
                    {
                        staffRollCharaList[messageNumber] = messageTrim;
                        staffRollBGB[messageNumber] = messageTalk;
                        staffRollBGF[messageNumber] = messageGPA;
                        staffRollBgMovePower[messageNumber] = page5;
                    }
                    break;
                case 1:
                    //[1,番号,言語(-1以外番号反映), 画像名], //1 最後に表示する画像の名前
                    messageSet = int.Parse(values[3]);
                    // Later matching rows overwrite earlier ones, so the last matching type 1 row
                    // decides the picture.
                    if (messageSet < 0 || messageSet == number)
                    {
                        EndingPictureName = values[4];
                    }

                    break;
                case 2:
                    //[2,番号,言語(-1以外番号反映), ボイスを変更する charactor id, ボイスを変更する番号, ], //stand chara の水着対応
                    messageSet = int.Parse(values[3]);
                    messageNumber = int.Parse(values[4]);
                    count = int.Parse(values[5]);
                    // Unlike the other types, a negative value here is not a wildcard; only an
                    // exact ending number matches.
                    if (messageSet == number)
                    {
                        voiceChangeCharacterID = messageNumber;
                        voiceChangeNumber = count;
                    }
                    break;
            }
        }

        Debug.Log("loadCsv end");
    }

    /// <summary>
    /// Rebuilds the staff-roll object tree from scratch. It reads EndingPictureName and
    /// staffRollCharaList, so it must run after loadCsv.
    /// </summary>
    private void StaffRollLoad()
    {
        // Any staff roll from a previous selection is destroyed first, so repeated debug
        // selections do not stack copies.
        if (m_StaffRollOBJ != null)
        {
            UnityEngine.Object.Destroy(m_StaffRollOBJ);
        }
        m_StaffRollOBJ = null;

        GameObject myPrefab;
        // APP_LOCATION 2 or 3 selects the ChKr prefab, 1 selects the En prefab, and any other
        // value selects the default prefab.
        if (StData.APP_LOCATION == 2 || StData.APP_LOCATION == 3)
        {
            myPrefab = Resources.Load<GameObject>("UI/Ending/StaffRoll_ChKr");
        }
        else if (StData.APP_LOCATION == 1)
        {
            myPrefab = Resources.Load<GameObject>("UI/Ending/StaffRoll_En");
        }
        else
        {
            myPrefab = Resources.Load<GameObject>("UI/Ending/StaffRoll");
        }
        m_StaffRollOBJ = UnityEngine.Object.Instantiate(myPrefab);
        m_StaffRollOBJ.transform.SetParent(this.transform);

        m_StaffRollAnime = m_StaffRollOBJ.GetComponent<Animator>();

        // These Find paths must match the prefab hierarchy; a missing child makes the following
        // GetComponent call throw.
        Transform t = m_StaffRollOBJ.transform.Find("Staff");
        m_StaffAnime = t.GetComponent<Animator>();


        t = m_StaffRollOBJ.transform.Find("Chara");
        m_StaffCharaGrandParentOBJ = t.gameObject;
        m_CharaAnime = t.GetComponent<Animator>();


        t = m_StaffRollOBJ.transform.Find("End");
        m_EndAnime = t.GetComponent<Animator>();


        t = m_StaffRollOBJ.transform.Find("BG/Black0");
        m_StaffRollBack0 = t.gameObject;


        t = m_EndAnime.transform.Find("EndPic");
        m_EndingPictureParentOBJ = t.gameObject;


        t = m_EndingPictureParentOBJ.transform.Find("_Dummy");
        m_EndingPictureOBJ = t.gameObject;
        m_EndingPictureSr = m_EndingPictureOBJ.GetComponent<SpriteRenderer>();

        // The placeholder is hidden; only its layer and sorting values are copied to the loaded
        // picture below.
        m_EndingPictureOBJ.SetActive(false);

        var loadName = "talk/BG/";
        loadName += EndingPictureName;
        // For ClassicMode 0 or 2, the picture named in the csv is used; any other mode uses the
        // one fixed picture path instead.
        if (StWork.systemSaveData.config_ClassicMode == 0 || StWork.systemSaveData.config_ClassicMode == 2)
        {

        }
        else
        {
            loadName = "talk_renrovik/BG/talkBG_001_RENROVIK_ED";
        }
        GameObject prefab = Resources.Load<GameObject>(loadName);

        m_LoadEndingPictureOBJ = (GameObject)UnityEngine.Object.Instantiate(prefab);
        // worldPositionStays is false, so the loaded picture takes the parent's local placement.
        m_LoadEndingPictureOBJ.transform.SetParent(m_EndingPictureParentOBJ.transform, false);

        var child = m_LoadEndingPictureOBJ.transform.Find("image");
        GameObject bodyOBJ = child.gameObject;
        bodyOBJ.layer = m_EndingPictureOBJ.layer;

        m_LoadEndingPictureSr = bodyOBJ.GetComponent<SpriteRenderer>();
        m_LoadEndingPictureSr.sortingLayerID = m_EndingPictureSr.sortingLayerID;
        m_LoadEndingPictureSr.sortingOrder = m_EndingPictureSr.sortingOrder;

        // The root is kept hidden until ENDING_STAFFROLL_SET turns it on.
        m_StaffRollOBJ.SetActive(false);

        m_StaffCharaParentOBJ = new GameObject[32];
        m_StaffCharaOBJ = new GameObject[32];
        m_StaffCharaSr = new SpriteRenderer[32];

        m_LoadStaffCharaOBJ = new GameObject[32];
        m_LoadStaffCharaSr = new SpriteRenderer[32];

        int count;
        for (count = 0; count < 32; count++)
        {
            t = m_StaffCharaGrandParentOBJ.transform.Find("Chara" + count);
            m_StaffCharaParentOBJ[count] = t.gameObject;

            t = m_StaffCharaParentOBJ[count].transform.Find("_Dummy");
            m_StaffCharaOBJ[count] = t.gameObject;
            m_StaffCharaOBJ[count].SetActive(false);
            m_StaffCharaSr[count] = m_StaffCharaOBJ[count].GetComponent<SpriteRenderer>();

            string loadName2 = UistandFolder[0];

            if (StWork.systemSaveData.config_ClassicMode == 0 || StWork.systemSaveData.config_ClassicMode == 2)
            {
                loadName2 = UistandFolder[0];
            }
            else
            {
                loadName2 = UistandFolder[1];
            }
            // For example, the default id 100 loads ".../uistand100". A prefab that does not exist
            // leaves that slot null, and its _Dummy stays hidden.
            loadName2 += staffRollCharaList[count].ToString("D3");

            GameObject myPrefab2 = Resources.Load<GameObject>(loadName2);
            if (myPrefab2 != null)
            {
                m_LoadStaffCharaOBJ[count] = (GameObject)UnityEngine.Object.Instantiate(myPrefab2);
                m_LoadStaffCharaOBJ[count].transform.SetParent(m_StaffCharaParentOBJ[count].transform, false);
                m_LoadStaffCharaOBJ[count].SetActive(true);

                // The stand prefab must contain standA/body, whose sprite takes the placeholder's
                // sorting layer and order.
                t = m_LoadStaffCharaOBJ[count].transform.Find("standA/body");

                GameObject bodyOBJ2 = t.gameObject;
                m_LoadStaffCharaSr[count] = bodyOBJ2.GetComponent<SpriteRenderer>();
                m_LoadStaffCharaSr[count].sortingLayerID = m_StaffCharaSr[count].sortingLayerID;
                m_LoadStaffCharaSr[count].sortingOrder = m_StaffCharaSr[count].sortingOrder;
            }
            else
            {
                m_LoadStaffCharaOBJ[count] = null;
            }
        }
    }

    /// <summary>
    /// Reads a yes/no choice from cursor window 42. It returns -1 while undecided, 0 for cancel or
    /// the second option, and 1 for confirm on the first option. Keys are only read on frames when
    /// CursolMove reports 0.
    /// </summary>
    public int SelectorSub(int mode)
    {
        int count;
        int ret = -1;

        count = windowManager.CursolMove(42, 42, 0);
        if (count == 0)
        {
            int keyDecide = _sysCTRL.Get_Button(0, 2);
            int keyCancel = _sysCTRL.Get_Button(0, 1);

            if (keyDecide == 1 || keyCancel == 1)
            {
                count = windowManager.GetCursolWork(42,1);

                // The cancel key wins. Decide with the cursor on option 1 also returns 0, so 1
                // only comes from decide on option 0.
                if (keyCancel == 1 || count == 1)
                {
                    ret = 0;
                    windowManager.CloseMiniMessageWindow();
                    // mode adds side effects in steps: 1 or more plays a sound, 2 or more also
                    // starts the darkening transition with phase 2000, and 3 or more also fades
                    // the BGM. The callers shown pass 0, so they handle sounds and transitions
                    // themselves.
                    if (mode >= 1)
                    {
                        soundCTRL.Audio_PlaySE(StSound.SE_CANCEL_A);
                    }
                }
                else if (keyDecide == 1 || count == 0)
                {
                    ret = 1;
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
                                soundCTRL.Audio_FadeOutBGM(1f);
                            }
                        }
                    }
                }
            }
        }

        return ret;
    }

    /// <summary>
    /// Must be called once before Update_Main. It stores the shared controllers, allocates the slot
    /// arrays, builds the epilogue and theater objects, and picks the starting mode from
    /// gameSystemWork.endingNumber.
    /// </summary>
    public void Initialize(_SystemCTRL _sys, SoundPlayerCTRL sound, TransitionCTRL transition,
                       SystemBackupData save, UnitManager unitmanager, WindowManager windowmanager,
                       EndingData[] endingdata, GameSystemWork gamesystemwork, int endingnumber)
    {
        _sysCTRL = _sys;
        soundCTRL = sound;
        transitionCTRL = transition;
        unitManager = unitmanager;
        windowManager = windowmanager;
        gameSystemWork = gamesystemwork;
        endingData = endingdata;
        endingNumber = 0;



        charactorIndex = 0;
        // Sixteen slots is the upper bound on distinct characters that SetEndingData can hold for
        // one ending.
        charactorID = new int[16];
        classID = new int[16];
        talkID = new int[16];
        bg0 = new int[16];
        bg1 = new int[16];
        charactorMessage = new int[16];
        charaLv = new int[16];
        charakill = new int[16];
        charaEsc = new int[16];
        charactorIDCount = 0;
        charactorIDMax = 0;
        messageCount = 0;
        int count;
        for (count = 0; count < 16; count++)
        {
            charactorID[count] = -1;
            classID[count] = -1;
            bg0[count] = 1;
            bg1[count] = 1;
            charactorMessage[count] = -1;
            charaLv[count] = -1;
            charakill[count] = -1;
            charakill[count] = -1;
        }

        staffRollCharaList = new int[32];
        staffRollBGB = new int[32];
        staffRollBGF = new int[32];
        staffRollBgMovePower = new float[32];
        for (count = 0; count < 32; count++)
        {
            // These are the staff-roll defaults that stay in effect for any slot with no matching
            // type 0 csv row.
            staffRollCharaList[count] = 100;
            staffRollBGB[count] = 3;
            staffRollBGF[count] = 3;
            staffRollBgMovePower[count] = 8f;
        }

        voiceChangeCharacterID = 0;
        voiceChangeNumber = 0;
        m_StaffRollOBJ = null;
        EndingPictureName = "talkBG1_02";



        debugMode = 0;
        keySkipMode = 1;

        GameObject myPrefab = Resources.Load<GameObject>("UI/Ending/Epilogue");
        m_EpilogueOBJ = UnityEngine.Object.Instantiate(myPrefab);
        m_EpilogueOBJ.transform.SetParent(this.transform);



        m_EpilogueAnime = m_EpilogueOBJ.GetComponent<Animator>();

        Transform child = m_EpilogueOBJ.transform.Find("Story/tStory0");
        m_StoryTextMeshPro = child.GetComponent<TextMeshPro>();  

        child = m_EpilogueOBJ.transform.Find("Story/tName");
        m_NameOBJ = child.gameObject;
        m_NameAnime = child.GetComponent<Animator>();
        m_NameTextMeshPro = child.GetComponent<TextMeshPro>();  

        child = m_EpilogueOBJ.transform.Find("BG");
        m_BackOBJ = child.gameObject;
        m_BackAnime = child.GetComponent<Animator>();
        // Parks the background on the last frame of its Out clip, so it starts out of view until a
        // character's In is played.
        m_BackAnime.Play("Out", 0, 1.0f);

        child = m_EpilogueOBJ.transform.Find("Story/Status");
        m_StatusOBJ = child.gameObject;
        m_StatusAnime = m_StatusOBJ.GetComponent<Animator>();

        child = m_EpilogueOBJ.transform.Find("Story/Status/Defeat/TMP_Defeat");
        m_StatusKillMeshPro = child.GetComponent<TextMeshPro>();  

        child = m_EpilogueOBJ.transform.Find("Story/Status/Leave/TMP_Leave");
        m_StatusEscMeshPro = child.GetComponent<TextMeshPro>();  


        child = m_EpilogueOBJ.transform.Find("Story/Status/Level/TMP_Level");
        m_StatusLvTextMeshPro = child.GetComponent<TextMeshPro>();  

        child = m_EpilogueOBJ.transform.Find("Story/Status/Defeat/PosiIcon0");
        m_StatusKillOverOBJ = child.gameObject;
        child = m_EpilogueOBJ.transform.Find("Story/Status/Leave/PosiIcon0");
        m_StatusEscOverOBJ = child.gameObject;

        // For non-zero languages, the two fixed status labels are replaced with entries 178 and
        // 179 of the word table at the selected language index.
        if (StWork.selectLanguage != 0)
        {
            child = m_EpilogueOBJ.transform.Find("Story/Status/Defeat/tDefeat");
            TextMeshPro statusFixTxtMeshPro = child.GetComponent<TextMeshPro>();
            statusFixTxtMeshPro.SetText(StData.gameSystemWordData[178].worddata[StWork.selectLanguage]);

            child = m_EpilogueOBJ.transform.Find("Story/Status/Leave/tLeave");
            statusFixTxtMeshPro = child.GetComponent<TextMeshPro>();
            statusFixTxtMeshPro.SetText(StData.gameSystemWordData[179].worddata[StWork.selectLanguage]);
        }

        m_EpilogueOBJ.SetActive(false);
        m_NameOBJ.SetActive(false);
        m_StatusOBJ.SetActive(false);

        myPrefab = Resources.Load<GameObject>("melroro/prefab/EndingUnitTheater"); 
         
        m_EndingUnitTheaterOBJ = UnityEngine.Object.Instantiate(myPrefab);
        m_EndingUnitTheaterOBJ.transform.SetParent(this.transform); 
        m_EndingUnitTheater = m_EndingUnitTheaterOBJ.GetComponent<EndingUnitTheater>(); 
        // The theater receives the same arguments, including endingnumber, and is ticked from
        // Update_Main every frame.
        m_EndingUnitTheater.Initialize(_sys, sound, transition, save,
                                       unitmanager, windowmanager, endingdata, gamesystemwork, endingnumber); 

        // A negative ending number starts the debug selection menu at mode 0. Otherwise, data and
        // the staff roll are loaded now and playback starts at the fade-in wait.
        if (gameSystemWork.endingNumber <= -1)
        {
            debugMode = 1;
            gameTitleMode = 0;
        }
        else
        {
            SetEndingData();
            loadCsv(gameSystemWork.endingNumber);
            StaffRollLoad();

            gameTitleMode = (int)ENDING_ENUM.ENDING_DATA_FADE_IN_WAIT;
        }

        // Both background arguments are bg0[0]. In the debug path, that is still the default 1 set
        // above.
        m_EndingUnitTheater.Set_Bg(bg0[0], bg0[0], 8f);
        if (debugMode == 0)
        {
            m_EpilogueOBJ.SetActive(true);
            m_BackOBJ.SetActive(true);
            m_BackAnime.Play("Out", 0, 1.0f);
            m_EpilogueAnime.Play("In", 0, 0.0f);
        }

        StaffIndexNow = 0;
        StaffIndexMax = 2;
        statusFadeInCount =  0;
        waitFlame = 0;
        // Set last, so a partially built object is never updated.
        initFlag = 1;
    }

    void Awake()
    {
    }

    // Start is called before the first frame update
    void Start()
    {
    }

    /// <summary>
    /// Lets the owner force a mode number directly; Update_Main continues from it on the next call.
    /// </summary>
    public void SetUpdateMode(int data)
    {
        gameTitleMode = data;
    }

    /// <summary>
    /// Advances the ending by at most one state per call and returns gameTitleMode. The caller
    /// treats -1 as finished and reads 0 before Initialize.
    /// </summary>
    public int Update_Main()
    {
        if (initFlag == 0)
        {
            return 0;
        }

        totalTimer += Time.deltaTime;

        // The theater is updated before the pause checks, so its animations continue while
        // waitFlame or a transition holds the state machine.
        m_EndingUnitTheater.Update_Main();

        int item;
        int sel;
        if (waitFlame != 0 ||
            gameTitleModePhase != -1)
        {
            if (waitFlame >= 1)
            {
                waitFlame--;
            }

            if (gameTitleModePhase != -1)
            {
                // For example, phase 2000 gives item 2 and sel 0. Once transition 0 reports a time
                // of 1 or more, direction 1 is started and the phase is cleared.
                item = gameTitleModePhase / 1000;
                sel = gameTitleModePhase % 1000;

                //待ち時間続行はここで行える２
                float timer2 = transitionCTRL.GetTransitionAnimeTime(sel);
                if (timer2 >= 1f)
                {
                    //トランジションにより
                    if (item == 0)
                    {
                        //明るくなってくる
                        transitionCTRL.SetTransitionAnime(sel, -1);
                    }
                    else
                    {
                        //暗くなってくる
                        transitionCTRL.SetTransitionAnime(sel, 1);
                    }
                    gameTitleModePhase = -1;
                }
            }

            return gameTitleMode;
        }

        int count;
        int mode;

        // A value of 1 is treated as the press trigger. The staff-roll speed code instead tests 1
        // or more, which responds for as long as the value stays at or above 1.
        int keyDecide = _sysCTRL.Get_Button(0, 2);
        int keyCancel = _sysCTRL.Get_Button(0, 1);
        int keyroll = _sysCTRL.Get_Button(0, 4);
        int keyroll2 = _sysCTRL.Get_Button(0, 5);
        int keySkip = _sysCTRL.Get_Button(0, 7);

        switch (gameTitleMode)
        {
            case 0:
                gameTitleMode = (int)ENDING_ENUM.ENDING_SELECT_NUMBER_INIT;
                break;

            case (int)ENDING_ENUM.ENDING_SELECT_NUMBER_INIT:
                m_BackOBJ.SetActive(false);
                windowManager.SetScenarioSelect(); //タイトル画面の上にエピローグ用ウィンドウを達する
                windowManager.ChangeEndingSelect(21);


                gameTitleMode = (int)ENDING_ENUM.ENDING_SELECT_NUMBER_SET;
                break;

            case (int)ENDING_ENUM.ENDING_SELECT_NUMBER_SET:
                //Cursol
                count = windowManager.CursolMove(21, 21, 0);
                // A nonzero result means the cursor moved. The hit areas are rebuilt and input
                // pauses for 8 frames.
                if (count >= 1)
                {
                    //当たり判定再取得
                    windowManager.ChangeEndingSelect(21);
                    waitFlame = 8;
                    break;
                }

                if (keyDecide != 1)
                {
                    break;
                }

                count = windowManager.GetCursolWork(21, 1);
                // The selected cursor value becomes the ending number for the rest of the run.
                gameSystemWork.endingNumber = count;

                gameTitleMode = (int)ENDING_ENUM.ENDING_SELECT_NUMBER_END;
                break;

            case (int)ENDING_ENUM.ENDING_SELECT_NUMBER_END:
                windowManager.CloseScenarioSelect();
                // 60 jumps straight to the staff roll, 59 clears debugMode and finishes, and any
                // other value loads that ending's epilogue.
                if (gameSystemWork.endingNumber == 60)
                {
                    gameTitleMode = (int)ENDING_ENUM.ENDING_STAFFROLL_SET;
                }
                else if (gameSystemWork.endingNumber == 59)
                {
                    debugMode = 0;
                    gameTitleMode = (int)ENDING_ENUM.ENDING_END;
                }
                else
                {
                    gameTitleMode = (int)ENDING_ENUM.ENDING_DATA_PIC_UP;
                }
                break;

            case (int)ENDING_ENUM.ENDING_DATA_PIC_UP:
                // Order matters: StaffRollLoad reads values that loadCsv has just set.
                SetEndingData();
                loadCsv(gameSystemWork.endingNumber);
                StaffRollLoad();

                m_EpilogueOBJ.SetActive(true);
                m_BackOBJ.SetActive(true);
                m_BackAnime.Play("Out", 0, 1.0f);
                m_EpilogueAnime.Play("In", 0, 0.0f);
                gameTitleMode = (int)ENDING_ENUM.ENDING_DATA_FADE_IN_WAIT;
                break;

            case (int)ENDING_ENUM.ENDING_DATA_FADE_IN_WAIT:
                mode = 0;
                // Cancel skips the whole epilogue and goes directly to the staff roll handover.
                if (keySkipMode != 0 && keyCancel == 1)
                {
                    soundCTRL.Audio_PlaySE(1);
                    gameTitleMode = (int)ENDING_ENUM.ENDING_MESSAGE_END;
                    break;
                }

                if (debugMode != 0 && keyDecide == 1)
                {
                    mode = 1;
                }
                // Waits until the epilogue In clip has played through (normalized time 1 or more).
                if (m_EpilogueAnime.GetCurrentAnimatorStateInfo(0).normalizedTime >= 1f)
                {
                    mode = 1;
                }

                if (mode != 0)
                {
                    gameTitleMode = (int)ENDING_ENUM.ENDING_DATA_CHARACTER_SET;
                }
                break;

            case (int)ENDING_ENUM.ENDING_DATA_CHARACTER_SET:
                messageCount = 0;
                charactorIndex = 0;

                gameTitleMode = (int)ENDING_ENUM.ENDING_DATA_THEATER_CHARACTER_SET;
                // An ending with no filled slots skips the text entirely.
                if (charactorIDMax <= 0)
                {
                    gameTitleMode = (int)ENDING_ENUM.ENDING_MESSAGE_END;
                }
                break;

            case (int)ENDING_ENUM.ENDING_DATA_THEATER_CHARACTER_SET:
                soundCTRL.Audio_StopVoice();
                // When the theater pattern is 2, the unit set for the first character is kept for
                // the following characters. Otherwise, each new slot is set up again.
                if ((m_EndingUnitTheater.Get_PatternNumber() != 2) || (charactorIndex == 0))
                {
                    mode = -1;

                    // The voice mode is -1 unless this character matches the csv voice override.
                    if (voiceChangeCharacterID == charactorID[charactorIndex])
                    {
                        mode = voiceChangeNumber;
                    }
                    m_EndingUnitTheater.Set_Theater(charactorIndex, charactorID[charactorIndex], classID[charactorIndex], talkID[charactorIndex],
                                                     mode, bg0[charactorIndex], bg1[charactorIndex]);
                }

                m_EndingUnitTheater.StartLoadEnemyUnit();

                m_BackAnime.Play("In", 0, 0.0f);

                gameTitleMode = (int)ENDING_ENUM.ENDING_DATA_THEATER_FADE_IN;
                break;

            case (int)ENDING_ENUM.ENDING_DATA_THEATER_FADE_IN:
                if (keySkipMode != 0 && keyCancel == 1)
                {
                    soundCTRL.Audio_PlaySE(1);
                    gameTitleMode = (int)ENDING_ENUM.ENDING_MESSAGE_END;
                }

                // Waits for the background In clip before the text starts.
                if (m_BackAnime.GetCurrentAnimatorStateInfo(0).normalizedTime < 1f)
                {
                    break;
                }

                gameTitleMode = (int)ENDING_ENUM.ENDING_DATA_TEXT_LENGTH_CK;
                break;

            case (int)ENDING_ENUM.ENDING_DATA_TEXT_LENGTH_CK:
                count = charactorIndex;
                int messageCount2 = charactorMessage[count];

                // The name comes from the live unit when one is found, and "?" is shown otherwise.
                UnitCTRL nameUnitCTRL = unitManager.SearchWorkFromCharaID(charactorID[count], 0);
                if (nameUnitCTRL != null)
                {
                    m_NameTextMeshPro.text = nameUnitCTRL.GetCharactorName();
                }
                else
                {
                    m_NameTextMeshPro.text = "?";
                }

                // The name, status values and status timer are set up only on a character's first
                // line. Later lines reuse them.
                if (messageCount == 0)
                {
                    m_NameOBJ.SetActive(true);
                    m_NameAnime.Play("In", 0, 0.0f);

                    statusFadeInCount = 60;
                    // English text (language 1) is wrapped in TextMeshPro size and vertical offset
                    // tags.
                    if (StWork.selectLanguage == 1)
                    {
                        m_StatusKillMeshPro.text = "<voffset=0.2em><size=70%>" + charakill[count].ToString() + "</size></voffset>";
                        m_StatusEscMeshPro.text = "<voffset=0.2em><size=70%>" + charaEsc[count].ToString() + "</size></voffset>";
                    }
                    else
                    {
                        m_StatusKillMeshPro.text = charakill[count].ToString();
                        m_StatusEscMeshPro.text = charaEsc[count].ToString();
                    }
                    m_StatusLvTextMeshPro.text = charaLv[count].ToString();
                    // These thresholds match the ones in SetEndingData: 100 kills and 3
                    // withdrawals.
                    if (charakill[count] >= 100)
                    {
                        m_StatusKillOverOBJ.SetActive(true);
                    }
                    else
                    {
                        m_StatusKillOverOBJ.SetActive(false);
                    }

                    if (charaEsc[count] < 3)
                    {
                        m_StatusEscOverOBJ.SetActive(true);
                    }
                    else
                    {
                        m_StatusEscOverOBJ.SetActive(false);
                    }
                }

                m_StoryTextMeshPro.text = string.Empty;

                // Any language index other than 1, 2 or 3 falls back to the Japanese text. The
                // first dimension is always 0, and the second is the line number.
                switch (StWork.selectLanguage)
                {
                    default:
                        m_StoryTextMeshPro.text = endingData[messageCount2].endingText_Jp[0, messageCount];
                        break;

                    case 1:
                        m_StoryTextMeshPro.text = endingData[messageCount2].endingText_En[0, messageCount];
                        break;

                    case 2:
                        m_StoryTextMeshPro.text = endingData[messageCount2].endingText_Ch[0, messageCount];
                        break;

                    case 3:
                        m_StoryTextMeshPro.text = endingData[messageCount2].endingText_Ko[0, messageCount];
                        break;
                }

                m_EpilogueAnime.Play("EpisodeIn", 0, 0.0f);

                switch (StWork.selectLanguage)
                {
                    default:
                        // The display time is four frames per character; for example, a
                        // 30-character line stays 120 frames before auto-advance.
                        nextWait = endingData[messageCount2].endingText_Jp[0, messageCount].Length * 4;
                        break;

                    case 1:
                        nextWait = endingData[messageCount2].endingText_En[0, messageCount].Length * 4;
                        break;

                    case 2:
                        nextWait = endingData[messageCount2].endingText_Ch[0, messageCount].Length * 4;
                        break;

                    case 3:
                        nextWait = endingData[messageCount2].endingText_Ko[0, messageCount].Length * 4;
                        break;
                }

                gameTitleMode = (int)ENDING_ENUM.ENDING_DATA_TEXT_FADE_IN_WAIT;
                break;

            case (int)ENDING_ENUM.ENDING_DATA_TEXT_FADE_IN_WAIT:
                if (keySkipMode != 0 && keyCancel == 1)
                {
                    soundCTRL.Audio_PlaySE(1);
                    gameTitleMode = (int)ENDING_ENUM.ENDING_MESSAGE_END;
                }

                if (m_EpilogueAnime.GetCurrentAnimatorStateInfo(0).normalizedTime < 1f)
                {
                    break;
                }
                gameTitleMode = (int)ENDING_ENUM.ENDING_DATA_TEXT_TEXT_PAINT_WAIT;
                // After EpisodeIn finishes, the idle clip holds the text while the wait counts
                // down.
                m_EpilogueAnime.Play("EpisodeIdle", 0, 0.0f);
                break;

            case (int)ENDING_ENUM.ENDING_DATA_TEXT_TEXT_PAINT_WAIT:
                mode = 0;
                if (keySkipMode != 0 && keyCancel == 1)
                {
                    soundCTRL.Audio_PlaySE(1);
                    gameTitleMode = (int)ENDING_ENUM.ENDING_MESSAGE_END;
                }

                if (debugMode != 0 && keyDecide == 1)
                {
                    soundCTRL.Audio_PlaySE(1);
                    mode = 1;
                }

                // Counts down from 60, and the status panel appears when it reaches exactly 0.
                if (statusFadeInCount > 0)
                {
                    statusFadeInCount--;
                    if (statusFadeInCount == 0)
                    {
                        m_StatusOBJ.SetActive(true);
                        m_StatusAnime.Play("In", 0, 0.0f);
                    }
                }

                // The line advances once nextWait has reached 0. In debug mode, decide or either
                // roll key advances at once.
                if (nextWait > 0)
                {
                    nextWait--;
                }
                else
                {
                    mode = 1;
                }

                if (debugMode != 0)
                {
                    if (keyroll == 1)
                    {
                        soundCTRL.Audio_PlaySE(1);
                        mode = 1;
                    }

                    if (keyroll2 == 1)
                    {
                        soundCTRL.Audio_PlaySE(1);
                        mode = 1;
                    }
                }

                if (mode != 0)
                {
                    gameTitleMode = (int)ENDING_ENUM.ENDING_DATA_TEXT_FADE_OUT_WAIT;
                    m_EpilogueAnime.Play("EpisodeOut", 0, 0.0f);

                    count = charactorIndex;
                    item = charactorMessage[count];
                    if (endingData[item].textCount[StWork.selectLanguage] <= (messageCount + 1))
                    {
                        m_NameAnime.Play("Out", 0, 0.0f);
                        m_BackAnime.Play("Out", 0, 0.0f);
                        m_StatusAnime.Play("Out", 0, 0.0f);
                        m_EndingUnitTheater.Unit_FadeOutStart(charactorIndex);
                    }
                }

                break;

            case (int)ENDING_ENUM.ENDING_DATA_TEXT_FADE_OUT_WAIT:
                if (keySkipMode != 0 && keyCancel == 1)
                {
                    soundCTRL.Audio_PlaySE(1);
                    gameTitleMode = (int)ENDING_ENUM.ENDING_MESSAGE_END;
                }

                // Waits for EpisodeOut before choosing the next line or character.
                if (m_EpilogueAnime.GetCurrentAnimatorStateInfo(0).normalizedTime < 1f)
                {
                    break;
                }

                gameTitleMode = (int)ENDING_ENUM.ENDING_DATA_TEXT_NEXT_TEXT_CK;
                break;

            case (int)ENDING_ENUM.ENDING_DATA_TEXT_NEXT_TEXT_CK:
                if (debugMode != 0)
                {
                    if (keyroll == 1)
                    {
                        if (charactorIndex > 0)
                        {
                            charactorIndex--;
                        }
                        messageCount = -1;
                    }

                    if (keyroll2 == 1)
                    {
                        if (charactorIndex < charactorIDCount)
                        {
                            charactorIndex++;
                        }
                        messageCount = -1;
                    }
                }

                messageCount++;
                count = charactorIndex;
                item = charactorMessage[count];

                if (endingData[item].textCount[StWork.selectLanguage] <= messageCount)
                {
                    messageCount = 0;
                    charactorIndex++;
                }

                // Once every filled slot has been shown, the whole epilogue plays Out.
                if (charactorIndex >= charactorIDMax)
                {
                    m_EpilogueAnime.Play("Out", 0, 0.0f);
                    gameTitleMode = (int)ENDING_ENUM.ENDING_DATA_FADE_OUT_WAIT;
                    break;
                }

                if (messageCount == 0)
                {
                    gameTitleMode = (int)ENDING_ENUM.ENDING_DATA_THEATER_CHARACTER_SET;
                    break;
                }

                gameTitleMode = (int)ENDING_ENUM.ENDING_DATA_TEXT_LENGTH_CK;
                break;

            case (int)ENDING_ENUM.ENDING_DATA_FADE_OUT_WAIT:
                if (keySkipMode != 0 && keyCancel == 1)
                {
                    soundCTRL.Audio_PlaySE(1);
                    gameTitleMode = (int)ENDING_ENUM.ENDING_MESSAGE_END;
                }

                if (m_EpilogueAnime.GetCurrentAnimatorStateInfo(0).normalizedTime < 1f)
                {
                    break;
                }
                gameTitleMode = (int)ENDING_ENUM.ENDING_MESSAGE_END;

                break;

            case (int)ENDING_ENUM.ENDING_MESSAGE_END:
                // Stops any voice still playing, whether playback ended normally or was skipped
                // with cancel.
                soundCTRL.Audio_StopVoice();
                gameTitleMode = (int)ENDING_ENUM.ENDING_STAFFROLL_SET;
                break;

            //①スタッフロール読込・シーン再生
            case (int)ENDING_ENUM.ENDING_STAFFROLL_SET:
                // The epilogue theater units are torn down here, while the theater object itself
                // keeps being used for the staff-roll backgrounds.
                m_EndingUnitTheater.EndLoadEnemyUnit();
                m_EndingUnitTheater.End_Theater();
                m_EndingUnitTheater.Destroy_Theater();
                m_NameOBJ.SetActive(false);
                m_BackOBJ.SetActive(false);
                m_StatusOBJ.SetActive(false);

                staffCharaIndex = 0;
                m_EndingUnitTheater.Set_Bg(staffRollBGB[staffCharaIndex], staffRollBGF[staffCharaIndex],staffRollBgMovePower[staffCharaIndex]);

                if (gameSystemWork.endingNumber < 10)
                {
                    soundCTRL.Audio_PlayBGM(StSound.BGM_LANG1_STAFF);
                }
                else
                {
                    soundCTRL.Audio_PlayBGM(StSound.BGM_LANG2_STAFF);
                }

                m_EpilogueOBJ.SetActive(false);
                m_StaffRollOBJ.SetActive(true);

                StaffIndexNow = 0;
                StaffIndexMax = 2;
                // Starts the staff roll's first clip ("In"), whose end is detected in the next
                // state.
                m_StaffRollAnime.Play(StaffAnimeName[StaffIndexNow], 0, 0.0f);

                gameTitleMode = (int)ENDING_ENUM.ENDING_STAFFROLL_ANIME_END_CK;
                break;

            //②スタッフロール終了チェック
            case (int)ENDING_ENUM.ENDING_STAFFROLL_ANIME_END_CK:
                if (keySkipMode != 0 && keyCancel == 1)
                {
                    soundCTRL.Audio_PlaySE(1);
                    gameTitleMode = (int)ENDING_ENUM.ENDING_STAFFROLL_END;
                }

                if (keySkipMode != 0)
                {
                    // Holding skip plays the staff roll at 16 times speed, holding the second roll
                    // key pauses it (speed 0), and speed returns to 1 when neither key is held.
                    // The child animators change only during the clip that uses them.
                    float w = 1;
                    if (keySkip >= 1)
                    {
                        w = 16;
                    }
                    else if (keyroll2 >= 1)
                    {
                        w = 0;
                    }
                    else
                    {
                        w = 1;
                    }
                    m_StaffRollAnime.speed = w;
                    if (StaffIndexNow == 0)
                    {
                        m_StaffAnime.speed = w;
                        m_CharaAnime.speed = w;
                    }

                    if (StaffIndexNow == 1)
                    {
                        m_EndAnime.speed = w;
                    }
                }

                // The prefab animation hides each Chara slot when it is done. When the current
                // slot is inactive and the next one is active, the backgrounds move to the next
                // slot's csv settings.
                if (!m_StaffCharaParentOBJ[staffCharaIndex].activeSelf)
                {
                    int staffCharaIndex2 = staffCharaIndex + 1;
                    if (staffCharaIndex2 < 32)
                    {
                        if (m_StaffCharaParentOBJ[staffCharaIndex2].activeSelf)
                        {
                            staffCharaIndex++;
                            m_EndingUnitTheater.Set_Bg(staffRollBGB[staffCharaIndex], staffRollBGF[staffCharaIndex], staffRollBgMovePower[staffCharaIndex]);
                        }
                    }
                }


                // The first clip's completion moves on to "End". Completion of "End" reaches
                // StaffIndexMax and leaves the staff roll.
                if (m_StaffRollAnime.GetCurrentAnimatorStateInfo(0).normalizedTime < 1f)
                {
                    break;
                }

                StaffIndexNow++;
                if (StaffIndexNow < StaffIndexMax)
                {
                    m_StaffRollAnime.Play(StaffAnimeName[StaffIndexNow], 0, 0.0f);
                    // The theater backgrounds are removed, and Black0 covers the area behind the
                    // End picture.
                    m_EndingUnitTheater.Destroy_Theater();
                    m_StaffRollBack0.SetActive(true);
                }
                else
                {
                    gameTitleMode = (int)ENDING_ENUM.ENDING_STAFFROLL_KEY_CK;
                    break;
                }

                break;

            case (int)ENDING_ENUM.ENDING_STAFFROLL_KEY_CK:
                gameTitleMode = (int)ENDING_ENUM.ENDING_STAFFROLL_END;
                break;

            //③　セーブ確認画面
            case (int)ENDING_ENUM.ENDING_STAFFROLL_END:
                m_StaffRollOBJ.SetActive(false);
                // Debug runs skip the save dialogue. A normal run opens save menu mode 2 with
                // message 136.
                if (debugMode == 0)
                {
                    windowManager.SetSaveLoadMenu(2, StWork.systemSaveData);
                    windowManager.SetScenarioMessageWindow(26, 136,
                                                        null, 4, 0, 0);
                    gameTitleMode = (int)ENDING_ENUM.ENDING_STAFFROLL_SAVE_CONF;
                }
                else
                {
                    gameTitleMode = (int)ENDING_ENUM.ENDING_END;
                }
                break;

            //④　画像セーブしますか？
            case (int)ENDING_ENUM.ENDING_STAFFROLL_SAVE_CONF:
                // Either key dismisses the message and moves on to slot selection.
                if (keyDecide != 1 && keyCancel != 1)
                {
                    break;
                }

                soundCTRL.Audio_PlaySE(StSound.SE_CANCEL_A);
                windowManager.CloseSystemMessageWindow();
                gameTitleMode = (int)ENDING_ENUM.ENDING_STAFFROLL_SAVE_CONF1;
                waitFlame = 8;
                break;

            case (int)ENDING_ENUM.ENDING_STAFFROLL_SAVE_CONF1:
                // Cursor window 33 is the save slot grid; keys are ignored while the cursor is
                // moving.
                count = windowManager.CursolMove(33, 33, 0);
                if (count != 0)
                {
                    break;
                }

                if (keyDecide == 0 && keyCancel == 0)
                {
                    break;
                }

                // Cancel asks for confirmation to leave without saving (message 174). Decide asks
                // for confirmation to save to the selected slot (message 163).
                if (keyCancel == 1)
                {
                    soundCTRL.Audio_PlaySE(StSound.SE_CANCEL_A);
                    windowManager.SetMiniMessageSelect2(1, 174);
                    gameTitleMode = (int)ENDING_ENUM.ENDING_STAFFROLL_SAVE_CANCEL;
                }
                else if (keyDecide == 1)
                {
                    soundCTRL.Audio_PlaySE(StSound.SE_CHECK_OK_M);
                    windowManager.SetMiniMessageSelect2(1, 163);
                    gameTitleMode = (int)ENDING_ENUM.ENDING_STAFFROLL_SAVE_CONF2;
                }
                break;

            //⑤　即ゲームメニューへ移行
            case (int)ENDING_ENUM.ENDING_STAFFROLL_SAVE_CANCEL:
                count = SelectorSub(0);

                if (count <= -1)
                {
                    break;
                }

                // Answering no returns to slot selection. Answering yes darkens the screen with
                // phase 2000 and closes without saving.
                if (count == 0)
                {
                    soundCTRL.Audio_PlaySE(StSound.SE_CANCEL_A);
                    gameTitleMode = (int)ENDING_ENUM.ENDING_STAFFROLL_SAVE_CONF1;
                }
                else
                {
                    soundCTRL.Audio_PlaySE(StSound.SE_CHECK_OK_M);
                    gameTitleModePhase = 2000;
                    transitionCTRL.SetTransitionAnime(0, 2);
                    gameTitleMode = (int)ENDING_ENUM.ENDING_STAFFROLL_SAVE_END;
                }
                break;

            //⑥　はい・いいえ選択
            case (int)ENDING_ENUM.ENDING_STAFFROLL_SAVE_CONF2:
                count = SelectorSub(0);

                if (count <= -1)
                {
                    break;
                }

                if (count == 0)
                {
                    soundCTRL.Audio_PlaySE(StSound.SE_CANCEL_A);
                    gameTitleMode = (int)ENDING_ENUM.ENDING_STAFFROLL_SAVE_CONF1;
                }
                else
                {
                    // On yes, characters in the bonus list for the current game have their
                    // withdraw and kill counts reset to 0. Entries without a character number or a
                    // unit are skipped.
                    if (gameSystemWork.gameSelect == 1)
                    {
                        count = StData.charactorBonusList1.Length;
                        for (int count2 = 0; count2 < count; count2++)
                        {
                            int charaid = unitManager.GetCharactorNumber(StData.charactorBonusList1[count2]);
                            if (charaid <= -1)
                            {
                                continue;
                            }

                            int count3 = unitManager.SearchWorkIndexFromCharaID(charaid);

                            if (count3 > -1)
                            {
                                UnitCTRL unitCTRL = unitManager.GetUnitCTRL(count3);
                                unitCTRL.SetWithdraw(0);
                                unitCTRL.SetKillCount(0);
                            }
                        }
                    }
                    else
                    {
                        count = StData.charactorBonusList2.Length;
                        for (int count2 = 0; count2 < count; count2++)
                        {
                            int charaid = unitManager.GetCharactorNumber(StData.charactorBonusList2[count2]);
                            if (charaid <= -1)
                            {
                                continue;
                            }

                            int count3 = unitManager.SearchWorkIndexFromCharaID(charaid);
                            if (count3 > -1)
                            {
                                UnitCTRL unitCTRL = unitManager.GetUnitCTRL(count3);
                                unitCTRL.SetWithdraw(0);
                                unitCTRL.SetKillCount(0);
                            }
                        }
                    }

                    // The slot is the value of GetCursolWork(33, 1) plus five times the value of
                    // GetCursolWork(33, 0); for example, values 3 and 2 give slot 13. The same
                    // formula is repeated in the save-check states.
                    count = windowManager.GetCursolWork(33, 1);
                    count += (windowManager.GetCursolWork(33, 0) * 5);

                    mode = gameSystemWork.scenarioIndex;
                


                    // The counter is clamped to 0..19 after incrementing. For example, -1 becomes
                    // 1, 4 becomes 5, and 19 stays 19.
                    if (gameSystemWork.sysData2 <= -1)
                    {
                        gameSystemWork.sysData2 = 0;
                    }
                    gameSystemWork.sysData2++;


                    if (gameSystemWork.sysData2 >= 19)
                    {
                        gameSystemWork.sysData2 = 19;
                    }

                    //最初からの場合はクリア回数を１にする処理（周回は２）
                    if (gameSystemWork.sysData3 == 1)
                    {
                        gameSystemWork.sysData2 = 1;
                        gameSystemWork.sysData3 = 0;
                    }


                    // gameSelect 1 writes the L1 header array with flag 1, and any other value
                    // writes L2 with flag 2. The scenario and story numbers are both set to 1 and
                    // the turn to 0.
                    if (gameSystemWork.gameSelect == 1)
                    {
                        StWork.systemSaveData.L1_Headder[count].flag = 1;
                        StWork.systemSaveData.L1_Headder[count].gameSelect = 1;
                        StWork.systemSaveData.L1_Headder[count].info_ScenarioNumber = 1;
                        StWork.systemSaveData.L1_Headder[count].info_storyNumber = 1;
                        StWork.systemSaveData.L1_Headder[count].info_PlayerLevel = unitManager.GetTOPLevelCharactorID(5);
                        StWork.systemSaveData.L1_Headder[count].info_Timer = gameSystemWork.sysData1;
                        StWork.systemSaveData.L1_Headder[count].info_Money = gameSystemWork.money;
                        StWork.systemSaveData.L1_Headder[count].info_Turn = 0;
                        StWork.systemSaveData.L1_Headder[count].info_TOPLevelChara = unitManager.GetTOPLevelCharactorID(2);
                        StWork.systemSaveData.L1_Headder[count].info_TOPLevel = unitManager.GetTOPLevelCharactorID(3);
                        StWork.systemSaveData.L1_Headder[count].info_USEDLC = gameSystemWork.sysData0_USEDLC;
                        StWork.systemSaveData.L1_Headder[count].info_RepeatPlay = gameSystemWork.sysData2;
                        StWork.systemSaveData.L1_Headder[count].info_PAD1 = gameSystemWork.sysData3;
                    }
                    else
                    {
                        StWork.systemSaveData.L2_Headder[count].flag = 2;
                        StWork.systemSaveData.L2_Headder[count].gameSelect = 2;
                        StWork.systemSaveData.L2_Headder[count].info_ScenarioNumber = 1;
                        StWork.systemSaveData.L2_Headder[count].info_storyNumber = 1;
                        StWork.systemSaveData.L2_Headder[count].info_PlayerLevel = unitManager.GetTOPLevelCharactorID(5);
                        StWork.systemSaveData.L2_Headder[count].info_Timer = gameSystemWork.sysData1;
                        StWork.systemSaveData.L2_Headder[count].info_Money = gameSystemWork.money;
                        StWork.systemSaveData.L2_Headder[count].info_Turn = 0;
                        StWork.systemSaveData.L2_Headder[count].info_TOPLevelChara = unitManager.GetTOPLevelCharactorID(2);
                        StWork.systemSaveData.L2_Headder[count].info_TOPLevel = unitManager.GetTOPLevelCharactorID(3);
                        StWork.systemSaveData.L2_Headder[count].info_USEDLC = gameSystemWork.sysData0_USEDLC;
                        StWork.systemSaveData.L2_Headder[count].info_RepeatPlay = gameSystemWork.sysData2;
                        StWork.systemSaveData.L2_Headder[count].info_PAD1 = gameSystemWork.sysData3;
                    }

                    unitManager.SetUnitListStartState(0, gameSystemWork.scenarioNumber, -1);

                    gameTitleMode = (int)ENDING_ENUM.ENDING_STAFFROLL_SYSTEM_SAVE_INIT;
                }
                // This runs for both the yes and no outcomes; the undecided case has already left
                // the state.
                waitFlame = 8;

                break;

            case (int)ENDING_ENUM.ENDING_STAFFROLL_SYSTEM_SAVE_INIT:
                // Writes the system data that contains the header just filled in, before the game
                // data is saved.
                _sysCTRL.Save_SystemBackupData();
                gameTitleMode = (int)ENDING_ENUM.ENDING_STAFFROLL_SYSTEM_SAVE_CK;
                break;

            case (int)ENDING_ENUM.ENDING_STAFFROLL_SYSTEM_SAVE_CK:
                count = windowManager.GetCursolWork(33, 1);
                count += (windowManager.GetCursolWork(33, 0) * 5);
                // Game data goes to slot 10 plus the index for gameSelect 1 and to 30 plus the
                // index otherwise, and only when the system save reported no error.
                if (_sysCTRL.CheckBackupDataSaveError() == false)
                {
                    if (gameSystemWork.gameSelect == 1)
                    {
                        _sysCTRL.Save_GameBackupData(10 + count, unitManager.GetUnitWork(), gameSystemWork);
                    }
                    else
                    {
                        _sysCTRL.Save_GameBackupData(30 + count, unitManager.GetUnitWork(), gameSystemWork);
                    }

                    gameTitleMode = (int)ENDING_ENUM.ENDING_STAFFROLL_GAME_SAVE_CK;
                }
                else
                {
                    soundCTRL.Audio_PlaySE(StSound.SE_CHECK_NG);
                    gameTitleMode = (int)ENDING_ENUM.ENDING_STAFFROLL_SAVE_NG;
                }
                waitFlame = 8;
                break;

            case (int)ENDING_ENUM.ENDING_STAFFROLL_GAME_SAVE_CK:
                // On failure, the header flag written for this slot is cleared and the system data
                // is saved again.
                if (_sysCTRL.CheckBackupDataSaveError() == false)
                {
                    soundCTRL.Audio_PlaySE(StSound.SE_CHECK_OK_L);
                    gameTitleModePhase = 2000;
                    transitionCTRL.SetTransitionAnime(0, 2);
                    gameTitleMode = (int)ENDING_ENUM.ENDING_STAFFROLL_SAVE_END;
                }
                else
                {
                    count = windowManager.GetCursolWork(33, 1);
                    count += (windowManager.GetCursolWork(33, 0) * 5);
                    if (gameSystemWork.gameSelect == 1)
                    {
                        StWork.systemSaveData.L1_Headder[count].flag = 0;
                        _sysCTRL.Save_SystemBackupData();
                    }
                    else
                    {
                        StWork.systemSaveData.L2_Headder[count].flag = 0;
                        _sysCTRL.Save_SystemBackupData();
                    }
                    soundCTRL.Audio_PlaySE(StSound.SE_CHECK_NG);
                    gameTitleMode = (int)ENDING_ENUM.ENDING_STAFFROLL_SAVE_NG;
                }
                waitFlame = 8;

                break;

            case (int)ENDING_ENUM.ENDING_STAFFROLL_SAVE_NG:
                // Clears the transition sprite and refreshes save menu 33, then returns to slot
                // selection so the player can retry.
                transitionCTRL.DeleteSimpleSpriteAnime();
                windowManager.ChangeSaveLoadMenu(33);

                gameTitleMode = (int)ENDING_ENUM.ENDING_STAFFROLL_SAVE_CONF1;
                break;

            case (int)ENDING_ENUM.ENDING_STAFFROLL_SAVE_END:
                transitionCTRL.DeleteSimpleSpriteAnime();
                // Closes both save menus after the darkening transition has started.
                windowManager.CloseSaveLoadMenu();
                windowManager.CloseSaveLoadMenuEnter();
                gameTitleMode = (int)ENDING_ENUM.ENDING_END;
                break;

            case (int)ENDING_ENUM.ENDING_END:
                // A normal run returns -1. A debug run instead resets the ending number and
                // returns to mode 0, which reopens the selector.
                gameTitleMode = -1;
                if (debugMode != 0)
                {
                    gameSystemWork.endingNumber = -1; //起動用
                    gameTitleMode = (int)ENDING_ENUM.ENDING_NONE; //終了ではない.
                }
                break;
        }

        return gameTitleMode;
    }
}
