/*
 * Runs the whole game from one Unity component: Initialize finds the scene's controller objects,
 * loads or creates the save and parses comma-separated text resources into public arrays and
 * static stores, and Update then steps a numbered state machine that creates, updates and destroys
 * the title, intermission, map and ending controllers. Most CSV readers share one layout: a START
 * header row, data rows up to END, and optional lookup lists above START after an ENUMTOP marker.
 * The parsed arrays and gameSystemWork go to each controller when it is created, and fields such
 * as scenarioNumber, nextScenario and endingNumber decide which screen follows.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class GameMain : MonoBehaviour
{
    private GameObject _systemOBJ;
    private _SystemCTRL _sysCTRL;
    /// <summary>
    /// Save settings obtained from _SystemCTRL in Initialize, after the save has been either
    /// written fresh or loaded. Its volume and language fields are read at startup and again when
    /// the title returns -2 or -3, and the same value is passed to every screen controller's
    /// Initialize and published on StWork.systemSaveData.
    /// </summary>
    private GameCommon.SystemBackupData savedata;
    public GameObject gameSoundOBJ;
    public SoundPlayerCTRL soundCTRL;
    public GameObject transitionOBJ;
    public TransitionCTRL transitionCTRL;
    public GameObject assetBundlesOBJ;
    public AssetBundlesCTRL assetBundlesCTRL;
    /// <summary>
    /// Holds the asset returned by Resources.Load for prefab/SpriteStudioCTRL; it is not
    /// instantiated in this class but handed as-is to unitManager, windowManager and the
    /// intermission and map controllers.
    /// </summary>
    public GameObject sspMasterOBJ;
    public UnitManager unitManager;
    public WindowManager windowManager;
    public EffectManager effectManager;
    public GameLogic gameLogic;
    /// <summary>
    /// Each parsed table below is paired with a count field. A reader sizes the array by the rows
    /// counted between START and END, then overwrites the count with the number of rows it actually
    /// filled, so when rows are skipped (for example event rows marked ▲ or rows with fewer than
    /// ten cells) the count is lower than the array length and the trailing slots keep their
    /// default value.
    /// </summary>
    public GameCommon.ScenarioInfoData[] scenarioInfoData;
    public int scenarioInfoDataCount;
    public GameCommon.ScenarioUnitList[] scenarioUnitList;
    public int scenarioUnitListCount;
    public GameCommon.ScenarioEventData[] eventData;
    public int eventDataCount;
    public GameCommon.UnitAIData[] AIData;
    public int AIDataCount;
    public GameCommon.TitleQuestionData[] titleQuestionData;
    public int titleQuestionDataCount;
    /// <summary>
    /// A single object rather than an array: five 4×4 reward tables filled by
    /// ReadCSVData_TitleQuestionRewardData, with -1 in every slot that no row reached.
    /// </summary>
    public GameCommon.TitleQuestionRewardData titleQuestionRewardData;
    public GameCommon.EndingData[] endingData;
    public int endingDataCount;
    public GameCommon.ItemShopData[] itemShopData;
    public int itemShopDataCount;
    public GameCommon.InfomationMessageData[] infomationMessageData;
    public int infomationMessageDataCount;
    public GameCommon.GameSystemWordData[] gameSystemWordData;
    public int gameSystemWordDataCount;
    public MelroroDebugDisp melroroDebugDisp;
    public GameObject melroroDebugDispOBJ;
    public TitleMain titleMainCTRL;
    public GameObject titleMainOBJ;
    public EndingMain endingMainCTRL;
    public GameObject endingMainOBJ;
    public MapMain mapMainCTRL;
    public GameObject mapMainOBJ;
    public InterMissionMain interMissionMainCTRL;
    public GameObject interMissionMainOBJ;
    /// <summary>
    /// Current state number of the Update switch. The ranges group the screens: 100–230 the debug
    /// boot selector, 1000–1600 the title, 2000–2800 the intermission, 3000–3600 the map, 5000–5500
    /// the ending and 99990–99991 the debug display. Every case sets the next number itself, so a
    /// value the switch does not list leaves the game idle in the default branch.
    /// </summary>
    public int gameMode;
    public int gameModeNext;
    /// <summary>
    /// -1 means no transition is pending. Any other value makes Update wait, frame after frame,
    /// until transitionCTRL reports the animation with index gameModePhase % 1000 at time 1.0 or
    /// later, and then resets it to -1. Example: 2000 waits on animation 0, and so does 0 itself.
    /// </summary>
    public int gameModePhase;
    /// <summary>
    /// Asset-bundle gate for Update. 0 waits for the first bundle load to finish and then requests
    /// BGM loading, 1 waits again and removes the loading animation, 2 is the normal running state;
    /// 10 is set whenever another bundle load is started and turns into 11 once it has ended. The
    /// state machine only runs at 2 or 11.
    /// </summary>
    public int gameABLoaded;
    public int gameTimer;
    /// <summary>
    /// Shared run state: selection, scenario, route, flags, money, elapsed seconds and more.
    /// InitializeGameSystemData clears it, it is passed to unitManager, windowManager and every
    /// screen controller, and its scenarioNumber, nextScenario and endingNumber fields decide which
    /// scene Update enters next.
    /// </summary>
    public GameCommon.GameSystemWork gameSystemWork;
    /// <summary>
    /// Frames still to skip before the switch runs again; set to 8 after a debug selector confirm
    /// and counted down by one per frame.
    /// </summary>
    public int waitFlame;
    /// <summary>
    /// Incremented once per frame that reaches the end of Update, so frames stopped by the early
    /// returns (init, bundle, transition or frame wait) are not counted.
    /// </summary>
    public int flameCount;
    public float flameTimer;
    /// <summary>
    /// Seconds accumulated from Time.deltaTime. States 2200 and 3300 move whole seconds of it into
    /// gameSystemWork.sysData1 and keep the fractional rest here; states 2100 and 3200 zero it
    /// first, so time spent before the screen started is not added.
    /// </summary>
    public float totalTimer;
    /// <summary>
    /// Set to 1 at the very end of Initialize. While it is 0 Update returns at once, so none of the
    /// controllers Update touches are used before Initialize has found and set them up.
    /// </summary>
    private int initFlag;

    GameObject Ps4Obj;
    GameObject addContentOBJ;
    /// <summary>
    /// Forty character names in the same order as the roster mark cells 7–46 of the scenario info
    /// CSV. ReadCSVData_ScenarioInfoData turns them into character numbers by position; the five
    /// entries whose text is キャラ名 become -1 instead of being looked up.
    /// </summary>
    string[] charaNameList =
    {
        "レディン",
        "クリス",
        "テイラー",
        "ナーム",
        "ジェシカ",
        "ホーキング",
        "ソーン",
        "アルバート",
        "ランス",
        "ヴォルコフ",
        "ライアス",
        "レティシア",
        "ディゴス",
        "ボーゼル",
        "ナーギャ",
        "ニコリス",
        "ベティ",
        "キャラ名",
        "キャラ名",
        "キャラ名",
        "エルウィン",
        "リアナ",
        "シェリー",
        "キース",
        "スコット",
        "レスター",
        "アーロン",
        "ヘイン",
        "ロウガ",
        "レオン",
        "イメルダ",
        "エグベルト",
        "バルガス",
        "ソニア",
        "ダークプリンセス",
        "エスト",
        "オスト",
        "ラーナ",
        "キャラ名",
        "キャラ名"
    };

    #region 定数定義
    /// <summary>
    /// Returns the savedata captured in Initialize; a caller that runs before Initialize gets
    /// whatever the field held before.
    /// </summary>
    public GameCommon.SystemBackupData Get_BackupData()
    {
        return savedata;
    }
    #endregion

    #region csv解析関数
    /// <summary>
    /// Converts a numeric cell to int. An empty cell, or one that is exactly a hyphen, one of the
    /// full-width or Japanese dash-like marks, a space or a full-width space, counts as no value
    /// and yields -1; anything else goes to int.Parse, which throws FormatException for text such
    /// as abc. Example: 12 gives 12 and ー gives -1. Because -1 is also the no-value result, a cell
    /// holding -1 cannot be told apart from a blank one.
    /// </summary>
    public int CheckCSVTextNumber(string param)
    {
        if (param.Length <= 0)
        {
            return -1;
        }
        if (param == "-" || param == "－" || param == "―" || param == "‐" || param == "ー" || param == " " || param == "　")
        {
            return -1;
        }
        return int.Parse(param);
    }
    /// <summary>
    /// Maps a cell to its position in a column's lookup list built from ENUM or SELFLIST rows.
    /// Blank-like cells (the same set CheckCSVTextNumber accepts) and text that is not in the list
    /// both give -1; with duplicates the first position wins because the loop breaks at the first
    /// match. Example: with the list walk, ride, fly the cell fly gives 2 and swim gives -1.
    /// Matching is exact and case-sensitive.
    /// </summary>
    public int CheckCSVParam(string param, List<string> enumdata)
    {
        int cnt;
        int cnt2;
        int ret = -1;

        if (param.Length <= 0)
        {
            return (ret);
        }
        if (param == "-" || param == "－" || param == "―" || param == "‐" || param == "ー" || param == " " || param == "　")
        {
            return (ret);
        }
        cnt2 = enumdata.Count;
        for (cnt = 0; cnt < cnt2; cnt++)
        {
            if (enumdata[cnt] == param)
            {
                ret = cnt;
                break;
            }
        }
        return (ret);
    }
    /// <summary>
    /// Parses the map attribute table into StWork.mapAttribute, one entry per data row, and returns
    /// the number of rows counted between START and END. Initialize calls it once, before
    /// unitManager.Initialize. The layout it reads is shared with the other readers: a START row
    /// whose cells name the columns, data rows directly after it, an END row, and optionally an
    /// ENUMTOP section above START that declares lookup lists for some columns.
    /// </summary>
    public int ReadCSVData_MapAttribute(string path)
    {
        int tcnt, fcnt, wcnt;
        int line;
        int linestart;
        int lineend;
        int mapsetcnt = 0;
        // RemoveEmptyEntries is used for both the line split and the cell split: blank lines
        // disappear, and an empty cell between two commas is dropped entirely, so every later cell
        // shifts one place to the left. Column indices below only line up when every cell holds
        // something; a hyphen or a similar mark is what CheckCSVParam and CheckCSVTextNumber read
        // as no value.
        System.StringSplitOptions option = System.StringSplitOptions.RemoveEmptyEntries;
        // The path is relative to a Resources folder and carries no extension; if no TextAsset
        // exists there, Load returns null and the .text access below throws.
        TextAsset stage1_TSV = Resources.Load<TextAsset>(path);

        // Splitting on both \r and \n with empty pieces removed reads CRLF and LF files alike,
        // since the empty piece between \r and \n is discarded.
        string[] lines = stage1_TSV.text.Split(new char[] { '\r', '\n' }, option);
        char[] split = new char[] { ',' };

        lineend = lines.Length;
        linestart = 0;
        tcnt = fcnt = 0;
        line = 0;
        // First pass: fcnt serves as a found-START flag. Rows before START are ignored; the START
        // row's index is kept in line and its cell count in linestart, which sizes every
        // per-column table; each later row with at least one cell adds one to mapsetcnt until END.
        // Only the casings START, start and Start (and likewise for END) are recognised. Without
        // an END row counting runs to the end of the file; without a START row line and the count
        // both stay 0.
        for (tcnt = 0; tcnt < lineend; tcnt++)
        {
            string[] values = lines[tcnt].Split(split, option);
            if (values.Length == 0)
            {
                continue;
            }
            if (fcnt == 0)
            {
                if (values[0] == "START" || values[0] == "start" || values[0] == "Start")
                {
                    fcnt = 1;
                    line = tcnt;
                    linestart = lines[tcnt].Split(split, option).Length;
                }
                else
                {
                    continue;
                }
            }
            else
            {
                if (values[0] == "END" || values[0] == "end" || values[0] == "End")
                {
                    break;
                }
                else
                {
                    mapsetcnt++;
                }
            }
        }

        //mapAttributeの数
        StWork.mapAttribute = new GameCommon.MapAttribute[mapsetcnt];
      
        // dataname[i] holds cell i of the START row, so column 0 is named START itself.
        // dataenum[i] receives the lookup list for column i, and enumcount[i] its length, or -1
        // when the column is declared STRING.
        List<string> dataname = new List<string>();
        List<string>[] dataenum = new List<string>[linestart];
        int[] enumcount = new int[linestart];
        
        // The START row is split again to read the column names by position.
        string[] values2 = lines[line].Split(split, option);
        for (tcnt = 0; tcnt < linestart; tcnt++)
        {
            dataname.Add(values2[tcnt]);
            dataenum[tcnt] = new List<string>();
            enumcount[tcnt] = 0;
        }

        //ENUMの一覧表を拾ってくる
        int enumtop = -1;
        // Locates the first row whose first cell is exactly ENUMTOP; this marker has no lower-case
        // forms. The lookup section runs from that row up to the START row, so it must sit above
        // START to be read at all.
        for (tcnt = 0; tcnt < lines.Length; tcnt++)
        {
            string[] valuestemp = lines[tcnt].Split(split, option);
            if (valuestemp.Length == 0)
            {
                continue;
            }
            if (valuestemp[0] == "ENUMTOP")
            {
                enumtop = tcnt;
                break;
            }
        }

        // enumtop > 0 excludes a marker on the very first line as well as a missing one; in both
        // cases every lookup list stays empty and CheckCSVParam returns -1 for every cell of this
        // file.
        if (enumtop > 0)
        {
            // For each header column the section is scanned for declaration rows whose second cell
            // names that column. ENUM lists the values from the third cell on, SELFLIST names
            // another column whose data-row cells become the list, and STRING marks the column as
            // free text. Declarations naming no header are ignored, and several declarations for
            // one column append to the same list.
            for (tcnt = 0; tcnt < linestart; tcnt++)
            {
                for (fcnt = enumtop; fcnt < line; fcnt++)
                {
                    string[] valuestemp = lines[fcnt].Split(split, option);
                    if (valuestemp.Length == 0)
                    {
                        continue;
                    }
                    if (valuestemp[0] == "START" || valuestemp[0] == "start" || valuestemp[0] == "Start")
                    {
                        break;
                    }
                    if (valuestemp[0] == "ENUM" || valuestemp[0] == "SELFLIST" || valuestemp[0] == "STRING")
                    {
                        if (dataname[tcnt] == valuestemp[1])
                        {
                            if (valuestemp[0] == "ENUM")
                            {
                                // The ENUM values are the cells from index 2 on, so their count is
                                // the row's cell count minus the kind and the column name.
                                // Example: ENUM,moveType,walk,ride,fly has five cells and three
                                // values, and a later cell ride resolves to 1.
                                int valLength = lines[fcnt].Split(split, option).Length;
                                valLength = valLength - 2;
                                for (wcnt = 0; wcnt < valLength; wcnt++)
                                {
                                    dataenum[tcnt].Add(valuestemp[2 + wcnt]);
                                    enumcount[tcnt]++;
                                }
                            }
                            else if (valuestemp[0] == "SELFLIST")
                            {
                                // listnum is the index of the column named in the third cell; if
                                // no header matches it stays 0, and the START column's cells are
                                // used. Each data row then contributes its cell in that column, so
                                // a lookup resolves to the position of the row whose cell matches.
                                // Example: SELFLIST,next,id makes a next cell of B03 resolve to
                                // the position of the row whose id cell is B03.
                                int listnum = 0;
                                for (wcnt = 0; wcnt < linestart; wcnt++)
                                {
                                    if (dataname[wcnt] == valuestemp[2])
                                    {
                                        listnum = wcnt;
                                        break;
                                    }
                                }
                                for (wcnt = 0; wcnt < mapsetcnt; wcnt++)
                                {
                                    valuestemp = lines[line + wcnt + 1].Split(split, option);
                                    if (valuestemp.Length == 0)
                                    {
                                        continue;
                                    }
                                    dataenum[tcnt].Add(valuestemp[listnum]);
                                    enumcount[tcnt]++;
                                }
                            }
                            else
                            {
                                // -1 marks a free-text column; its lookup list stays empty.
                                enumcount[tcnt] = -1;
                            }
                        }
                    }
                }
            }
        }

        //1行ずつのデータ
        int enumPoint = 0;
        // Second pass: data rows are read by position, from the variable line plus 1 plus tcnt,
        // and written packed from index 0 through enumPoint. A row with no cells is skipped and an
        // END row stops the loop early; every other row is read up to cell 16, so it needs at
        // least 17 cells.
        for (tcnt = 0; tcnt < mapsetcnt; tcnt++)
        {
            string[] values = lines[line + tcnt + 1].Split(split, option);
            if (values.Length == 0)
            {
                continue;
            }
            if (values[0] == "END" || values[0] == "end" || values[0] == "End")
            {
                break;
            }
            StWork.mapAttribute[enumPoint] = new GameCommon.MapAttribute();

            // Fixed layout: cell 1 is text slot 0, 2 the icon number, 3 and 4 positions in their
            // own columns' lookup lists, 5 the move type, 6–9 the four movement costs, 10 defence,
            // 11 hit correction, 12 and 13 HP and MP healing, 14–16 the other three text slots.
            // int.Parse on cells 2 and 6–13 throws for non-numeric text, hyphens included.
            StWork.mapAttribute[enumPoint].iconNumber              = int.Parse(values[2]);
            StWork.mapAttribute[enumPoint].battleBG                = CheckCSVParam(values[4], dataenum[4]);

            StWork.mapAttribute[enumPoint].moveEffect              = CheckCSVParam(values[3], dataenum[3]);
            // The literal 進入禁止 in cell 5 bypasses the lookup and stores -1 directly, the same
            // value a blank or unknown cell produces through CheckCSVParam.
            if (values[5] == "進入禁止")
            {
                StWork.mapAttribute[enumPoint].moveType            = -1;
            }
            else
            {
                StWork.mapAttribute[enumPoint].moveType            = CheckCSVParam(values[5], dataenum[5]);
            }
            StWork.mapAttribute[enumPoint].moveCost                = int.Parse(values[6]);
            StWork.mapAttribute[enumPoint].cavalryCost             = int.Parse(values[7]);
            StWork.mapAttribute[enumPoint].waterCost               = int.Parse(values[8]);
            StWork.mapAttribute[enumPoint].skyCost                 = int.Parse(values[9]);
            StWork.mapAttribute[enumPoint].defence                 = int.Parse(values[10]);
            StWork.mapAttribute[enumPoint].hitCorrect              = int.Parse(values[11]);
            StWork.mapAttribute[enumPoint].HPheal                  = int.Parse(values[12]);
            StWork.mapAttribute[enumPoint].MPheal                  = int.Parse(values[13]);
            // The four text slots are filled from cells 1, 14, 15 and 16 in that order.
            StWork.mapAttribute[enumPoint].name                    = new string[4];
            StWork.mapAttribute[enumPoint].name[0]                 = values[1];
            StWork.mapAttribute[enumPoint].name[1]                 = values[14];
            StWork.mapAttribute[enumPoint].name[2]                 = values[15];
            StWork.mapAttribute[enumPoint].name[3]                 = values[16];


            enumPoint++;
        }

        // mapAttributeCount is the number of entries actually filled, while the return value is
        // the row count from the first pass; the two differ when rows were skipped.
        StWork.mapAttributeCount = enumPoint;
        return mapsetcnt;
    }

    /************************************************************************************************************************/
    /*  キャラの編成UNIT				                                                                                    */
    /************************************************************************************************************************/
    public int ReadCSVData_ScenarioUnitList(string path)
    {
        // Parses a unit placement table into scenarioUnitList and returns the number of filled
        // rows. SelectGameSystemMode calls it once per data set and then passes the array and
        // count to unitManager.SetScenarioUnitList. The START/END count, header and ENUMTOP lookup
        // passes work as in ReadCSVData_MapAttribute, with scenarioUnitListCount as the counter.
        int tcnt, fcnt, wcnt;
        int line;
        int linestart;
        int lineend;
        System.StringSplitOptions option = System.StringSplitOptions.RemoveEmptyEntries;
        TextAsset stage1_TSV = Resources.Load<TextAsset>(path);

        string[] lines = stage1_TSV.text.Split(new char[] { '\r', '\n' }, option);
        char[] split = new char[] { ',' };

        lineend = lines.Length;
        linestart = 0;
        // The count field is reset before counting, so loading another data set replaces the array
        // instead of extending it.
        scenarioUnitListCount = 0;
        tcnt = fcnt = 0;
        line = 0;
        for (tcnt = 0; tcnt < lineend; tcnt++)
        {
            string[] values = lines[tcnt].Split(split, option);
            if (values.Length == 0)
            {
                continue;
            }
            if (fcnt == 0)
            {
                if (values[0] == "START" || values[0] == "start" || values[0] == "Start")
                {
                    fcnt = 1;
                    line = tcnt;
                    linestart = lines[tcnt].Split(split, option).Length;
                }
                else
                {
                    continue;
                }
            }
            else
            {
                if (values[0] == "END" || values[0] == "end" || values[0] == "End")
                {
                    break;
                }
                else
                {
                    scenarioUnitListCount++;
                }
            }
        }
        scenarioUnitList = new GameCommon.ScenarioUnitList[scenarioUnitListCount];

        //項目名一覧
        List<string> dataname = new List<string>();
        List<string>[] dataenum = new List<string>[linestart];
        int[] enumcount = new int[linestart];
        //項目名を取り出す
        string[] values2 = lines[line].Split(split, option);
        for (tcnt = 0; tcnt < linestart; tcnt++)
        {
            dataname.Add(values2[tcnt]);
            dataenum[tcnt] = new List<string>();
            enumcount[tcnt] = 0;
        }

        //ENUMの一覧表を拾ってくる
        int enumtop = -1;
        for (tcnt = 0; tcnt < lines.Length; tcnt++)
        {
            string[] valuestemp = lines[tcnt].Split(split, option);
            if (valuestemp.Length == 0)
            {
                continue;
            }
            if (valuestemp[0] == "ENUMTOP")
            {
                enumtop = tcnt;
                break;
            }
        }

        if (enumtop > 0)
        {
            for (tcnt = 0; tcnt < linestart; tcnt++)
            {
                for (fcnt = enumtop; fcnt < line; fcnt++)
                {
                    string[] valuestemp = lines[fcnt].Split(split, option);
                    if (valuestemp.Length == 0)
                    {
                        continue;
                    }
                    if (valuestemp[0] == "START" || valuestemp[0] == "start" || valuestemp[0] == "Start")
                    {
                        break;
                    }
                    if (valuestemp[0] == "ENUM" || valuestemp[0] == "SELFLIST" || valuestemp[0] == "STRING")
                    {
                        if (dataname[tcnt] == valuestemp[1])
                        {
                            if (valuestemp[0] == "ENUM")
                            {
                                int valLength = lines[fcnt].Split(split, option).Length;
                                valLength = valLength - 2;
                                for (wcnt = 0; wcnt < valLength; wcnt++)
                                {
                                    dataenum[tcnt].Add(valuestemp[2 + wcnt]);
                                    enumcount[tcnt]++;
                                }
                            }
                            else if (valuestemp[0] == "SELFLIST")
                            {
                                int listnum = 0;
                                for (wcnt = 0; wcnt < linestart; wcnt++)
                                {
                                    if (dataname[wcnt] == valuestemp[2])
                                    {
                                        listnum = wcnt;
                                        break;
                                    }
                                }
                                for (wcnt = 0; wcnt < scenarioUnitListCount; wcnt++)
                                {
                                    valuestemp = lines[line + wcnt + 1].Split(split, option);
                                    if (valuestemp.Length == 0)
                                    {
                                        continue;
                                    }
                                    dataenum[tcnt].Add(valuestemp[listnum]);
                                    enumcount[tcnt]++;
                                }
                            }
                            else
                            {
                                enumcount[tcnt] = -1;
                            }
                        }
                    }
                }
            }
        }

        //1行ずつのデータ
        int enumPoint = 0;
        // Rows are read up to cell 42, so each kept row needs at least 43 cells.
        for (tcnt = 0; tcnt < scenarioUnitListCount; tcnt++)
        {
            string[] values = lines[line + tcnt + 1].Split(split, option);
            if (values.Length == 0)
            {
                continue;
            }
            if (values[0] == "END" || values[0] == "end" || values[0] == "End")
            {
                break;
            }
            scenarioUnitList[enumPoint] = new GameCommon.ScenarioUnitList();
            // Six mercenary slots per entry; each of the five arrays is indexed by slot.
            scenarioUnitList[enumPoint].mercenarycharaID = new int[6];
            scenarioUnitList[enumPoint].mercenaryclassID = new int[6];
            scenarioUnitList[enumPoint].mercenarydirection = new int[6];
            scenarioUnitList[enumPoint].mercenaryPosX = new int[6];
            scenarioUnitList[enumPoint].mercenaryPosY = new int[6];

            // Cell 1 is the scenario number, cell 2 the call number and cell 3 the side, looked up
            // in column 3's list.
            scenarioUnitList[enumPoint].scenarioNumber = int.Parse(values[1]);
            scenarioUnitList[enumPoint].callNumber = int.Parse(values[2]);
            scenarioUnitList[enumPoint].player = CheckCSVParam(values[3], dataenum[3]);
            // The looked-up side is folded onto the values 0–3: positions 4 and 7 become 3 and 0,
            // 5 becomes 0 and 6 becomes 2, while 0–3 and -1 pass through. Example: a cell matching
            // the seventh list entry (position 6) stores player 2.
            if (scenarioUnitList[enumPoint].player == 4)
            {
                scenarioUnitList[enumPoint].player = 3;
            }
            if (scenarioUnitList[enumPoint].player == 5)
            {
                scenarioUnitList[enumPoint].player = 0;
            }
            if (scenarioUnitList[enumPoint].player == 6)
            {
                scenarioUnitList[enumPoint].player = 2;
            }
            if (scenarioUnitList[enumPoint].player == 7)
            {
                scenarioUnitList[enumPoint].player = 0;
            }
            // Cells 4 and 6 hold a character name and a class name resolved by unitManager. In the
            // shown flow unitManager.Initialize has run in Initialize before any call of this
            // reader.
            scenarioUnitList[enumPoint].charactorID = unitManager.GetCharactorNumber(values[4]);
            scenarioUnitList[enumPoint].level = int.Parse(values[5]);
            scenarioUnitList[enumPoint].classID = unitManager.GetClassNumber(values[6]);
            scenarioUnitList[enumPoint].commander_AI = int.Parse(values[7]);
            scenarioUnitList[enumPoint].mercenary_AI = int.Parse(values[8]);
            // Cell 9 holds an arrow: → gives direction 1, while ← and any other text give 0.
            fcnt = 0;
            if (values[9] == "←")
            {
                fcnt = 0;
            }
            if (values[9] == "→")
            {
                fcnt = 1;
            }
            scenarioUnitList[enumPoint].direction = fcnt;
            scenarioUnitList[enumPoint].posX = int.Parse(values[10]);
            scenarioUnitList[enumPoint].posY = int.Parse(values[11]);

            // Six mercenary groups of five cells follow from cell 12: character, class, direction
            // arrow, X and Y. Slot k starts at 12 + 5k, so slot 2 reads cells 22–26 and slot 5
            // ends at cell 41. Character and class here are parsed as plain numbers with
            // int.Parse, unlike the commander's names, so they cannot be blank.
            for (fcnt = 0; fcnt < 6; fcnt++)
            {
                scenarioUnitList[enumPoint].mercenarycharaID[fcnt] = int.Parse(values[12 + (fcnt * 5) + 0]);
                scenarioUnitList[enumPoint].mercenaryclassID[fcnt] = int.Parse(values[12 + (fcnt * 5) + 1]);
                wcnt = 0;
                if (values[12 + (fcnt * 5) + 2] == "←")
                {
                    wcnt = 0;
                }
                if (values[12 + (fcnt * 5) + 2] == "→")
                {
                    wcnt = 1;
                }
                scenarioUnitList[enumPoint].mercenarydirection[fcnt] = wcnt;
                scenarioUnitList[enumPoint].mercenaryPosX[fcnt] = int.Parse(values[12 + (fcnt * 5) + 3]);
                scenarioUnitList[enumPoint].mercenaryPosY[fcnt] = int.Parse(values[12 + (fcnt * 5) + 4]);
            }
            // Cell 42 is an optional voice number; a blank-like cell gives -1.
            scenarioUnitList[enumPoint].systemVoiceID = CheckCSVTextNumber(values[42]);


            enumPoint++;
        }

        // The count is replaced by the filled-row total, which is logged with the path and
        // returned.
        scenarioUnitListCount = enumPoint;
        Debug.Log("ScenarioUnitList : path =[" + path + "] / scenarioUnitListCount " + scenarioUnitListCount + "\n");
        return (scenarioUnitListCount);
    }

    /************************************************************************************************************************/
    /*  ScenarioInfoData  　                                                                                        　      */
    /************************************************************************************************************************/
    public int ReadCSVData_ScenarioInfoData(string path)
    {
        // Parses per-scenario information into scenarioInfoData: identifiers, a roster of player
        // characters marked by column, enemy names, rewards, BGM numbers, flag numbers and four
        // blocks of display text indexed 0–3. Initialize calls it once, after
        // unitManager.Initialize, and the array drives the category and scenarioNumber lookups in
        // InterMissionMain_Initialize, MapMain_Initialize and MapMain_Destroy.
        int tcnt, fcnt, wcnt;
        int line;
        int linestart;
        int lineend;
        short[] charaName = new short[40];

        // Converts charaNameList to character numbers once per call so the roster cells can be
        // translated by position; the loop reads exactly 40 entries, the list's length.
        for (fcnt = 0; fcnt < 40; fcnt++)
        {
            if (charaNameList[fcnt] == "キャラ名")
            {
                charaName[fcnt] = -1;
            }
            else
            {
                charaName[fcnt] = (short)unitManager.GetCharactorNumber(charaNameList[fcnt]);
            }
        }

        System.StringSplitOptions option = System.StringSplitOptions.RemoveEmptyEntries;
        TextAsset stage1_TSV = Resources.Load<TextAsset>(path);

        string[] lines = stage1_TSV.text.Split(new char[] { '\r', '\n' }, option);
        char[] split = new char[] { ',' };

        lineend = lines.Length;
        linestart = 0;
        // Resetting the count first makes a repeated call replace the table instead of adding to
        // it.
        scenarioInfoDataCount = 0;
        tcnt = fcnt = 0;
        line = 0;
        for (tcnt = 0; tcnt < lineend; tcnt++)
        {
            string[] values = lines[tcnt].Split(split, option);
            if (values.Length == 0)
            {
                continue;
            }
            if (fcnt == 0)
            {
                if (values[0] == "START" || values[0] == "start" || values[0] == "Start")
                {
                    fcnt = 1;
                    line = tcnt;
                    linestart = lines[tcnt].Split(split, option).Length;
                }
                else
                {
                    continue;
                }
            }
            else
            {
                if (values[0] == "END" || values[0] == "end" || values[0] == "End")
                {
                    break;
                }
                else
                {
                    scenarioInfoDataCount++;
                }
            }
        }
        scenarioInfoData = new GameCommon.ScenarioInfoData[scenarioInfoDataCount];

        //項目名一覧
        List<string> dataname = new List<string>();
        List<string>[] dataenum = new List<string>[linestart];
        int[] enumcount = new int[linestart];

        //項目名を取り出す
        string[] values2 = lines[line].Split(split, option);
        for (tcnt = 0; tcnt < linestart; tcnt++)
        {
            dataname.Add(values2[tcnt]);
            dataenum[tcnt] = new List<string>();
            enumcount[tcnt] = 0;
        }

        //ENUMの一覧表を拾ってくる
        int enumtop = -1;
        for (tcnt = 0; tcnt < lines.Length; tcnt++)
        {
            string[] valuestemp = lines[tcnt].Split(split, option);
            if (valuestemp.Length == 0)
            {
                continue;
            }
            if (valuestemp[0] == "ENUMTOP")
            {
                enumtop = tcnt;
                break;
            }
        }

        if (enumtop > 0)
        {
            for (tcnt = 0; tcnt < linestart; tcnt++)
            {
                for (fcnt = enumtop; fcnt < line; fcnt++)
                {
                    string[] valuestemp = lines[fcnt].Split(split, option);
                    if (valuestemp.Length == 0)
                    {
                        continue;
                    }
                    if (valuestemp[0] == "START" || valuestemp[0] == "start" || valuestemp[0] == "Start")
                    {
                        break;
                    }
                    if (valuestemp[0] == "ENUM" || valuestemp[0] == "SELFLIST" || valuestemp[0] == "STRING")
                    {
                        if (dataname[tcnt] == valuestemp[1])
                        {
                            if (valuestemp[0] == "ENUM")
                            {
                                int valLength = lines[fcnt].Split(split, option).Length;
                                valLength = valLength - 2;
                                for (wcnt = 0; wcnt < valLength; wcnt++)
                                {
                                    dataenum[tcnt].Add(valuestemp[2 + wcnt]);
                                    enumcount[tcnt]++;
                                }
                            }
                            else if (valuestemp[0] == "SELFLIST")
                            {
                                int listnum = 0;
                                for (wcnt = 0; wcnt < linestart; wcnt++)
                                {
                                    if (dataname[wcnt] == valuestemp[2])
                                    {
                                        listnum = wcnt;
                                        break;
                                    }
                                }
                                for (wcnt = 0; wcnt < scenarioInfoDataCount; wcnt++)
                                {
                                    valuestemp = lines[line + wcnt + 1].Split(split, option);
                                    if (valuestemp.Length == 0)
                                    {
                                        continue;
                                    }
                                    dataenum[tcnt].Add(valuestemp[listnum]);
                                    enumcount[tcnt]++;
                                }
                            }
                            else
                            {
                                enumcount[tcnt] = -1;
                            }
                        }
                    }
                }
            }
        }

        //1行ずつのデータ
        int enumPoint = 0;
        // The last cell read is 127 (73 + SP with SP at 54), so every kept row needs at least 128
        // cells.
        for (tcnt = 0; tcnt < scenarioInfoDataCount; tcnt++)
        {
            string[] values = lines[line + tcnt + 1].Split(split, option);
            if (values.Length == 0)
            {
                continue;
            }
            if (values[0] == "END" || values[0] == "end" || values[0] == "End")
            {
                break;
            }
            scenarioInfoData[enumPoint] = new GameCommon.ScenarioInfoData();
            scenarioInfoData[enumPoint].scenarioName            = new string[4];
            scenarioInfoData[enumPoint].scenarioSummary         = new string[4];
            scenarioInfoData[enumPoint].scenarioSummarySub      = new string[4];
            scenarioInfoData[enumPoint].mapEnemyInfo            = new string[4];
            scenarioInfoData[enumPoint].mapName                 = new string[4];
            scenarioInfoData[enumPoint].playerName              = new string[4];
            scenarioInfoData[enumPoint].enemyName               = new string[4];
            scenarioInfoData[enumPoint].flagNumber              = new int[4];
            scenarioInfoData[enumPoint].flagName                = new string[4, 4];
            scenarioInfoData[enumPoint].win                     = new string[4, 2];
            scenarioInfoData[enumPoint].lose                    = new string[4, 2];
            scenarioInfoData[enumPoint].playerCharactor         = new short[12];
            scenarioInfoData[enumPoint].enemyeCharactor         = new short[12];
            //シナリオカテゴリ
            scenarioInfoData[enumPoint].category                = int.Parse(values[1]);
            //シナリオ番号
            scenarioInfoData[enumPoint].scenarioNumber          = int.Parse(values[2]);
            //話番号
            scenarioInfoData[enumPoint].storyNumber = int.Parse(values[3]);
            //ファイル名
            scenarioInfoData[enumPoint].mapFileName = values[4];
            //ロード時のマップ番号
            scenarioInfoData[enumPoint].mapNumber = int.Parse(values[5]);

            // Cell 6 is the scenario name of text block 0. Cells 7–46 are the roster marks and
            // 47–58 the enemy names, both read at the end of this loop body; SP = 53 moves the
            // remaining fields past them, so 6 + SP addresses cell 59.
            scenarioInfoData[enumPoint].scenarioName[0]         = values[6];
            int SP = 53;
            // Cell 59 becomes 0 for a hyphen, the full-width hyphen-minus, ー, either kind of space
            // or the digit 0, and 1 for anything else, other numbers included.
            if (values[6 + SP] == "-" || values[6 + SP] == "－" || values[6 + SP] == "ー" || values[6 + SP] == "　" || values[6 + SP] == " " || values[6 + SP]=="0")
            {
                scenarioInfoData[enumPoint].positionChangeFlag = 0;
            }
            else
            {
                scenarioInfoData[enumPoint].positionChangeFlag = 1;
            }
            // Cells 60–64: MVP reward through the lookup list of column 60, then MVP reward data,
            // clear reward, player BGM and enemy BGM as plain integers.
            scenarioInfoData[enumPoint].MVPReward               = CheckCSVParam(values[7 + SP], dataenum[7 + SP]);
            scenarioInfoData[enumPoint].MVPRewardData           = int.Parse(values[8 + SP]);
            scenarioInfoData[enumPoint].clearReward             = int.Parse(values[9 + SP]);
            scenarioInfoData[enumPoint].playerBGM               = int.Parse(values[10 + SP]);
            scenarioInfoData[enumPoint].enemyBGM                = int.Parse(values[11 + SP]);
            // SP becomes 54, so the following offsets land one cell further on: flag number 0 is
            // cell 65. The four flags then alternate number and name: 65 number, 66 name, 67
            // number, 68 name, up to 71 and 72.
            SP++;
            scenarioInfoData[enumPoint].flagNumber[0]           = CheckCSVTextNumber(values[11 + SP]);
            scenarioInfoData[enumPoint].flagNumber[1]           = CheckCSVTextNumber(values[13 + SP]);
            scenarioInfoData[enumPoint].flagNumber[2]           = CheckCSVTextNumber(values[15 + SP]);
            scenarioInfoData[enumPoint].flagNumber[3]           = CheckCSVTextNumber(values[17 + SP]);
            scenarioInfoData[enumPoint].flagName[0, 0]          = string.Empty;
            // Text cells use ⏎ as a line marker. Each piece is appended followed by \r\n, the last
            // one included, so A⏎B becomes A\r\nB\r\n and a cell without the marker still ends in
            // one \r\n.
            string[] valueWords = values[12 + SP].Split('⏎');
            for (fcnt = 0; fcnt < valueWords.Length; fcnt++)
            {
                scenarioInfoData[enumPoint].flagName[0, 0]      = scenarioInfoData[enumPoint].flagName[0, 0] + valueWords[fcnt] + "\r\n" ;
            }
            scenarioInfoData[enumPoint].flagName[0, 1]          = string.Empty;
            valueWords = values[14 + SP].Split('⏎');
            for (fcnt = 0; fcnt < valueWords.Length; fcnt++)
            {
                scenarioInfoData[enumPoint].flagName[0, 1]      = scenarioInfoData[enumPoint].flagName[0, 1] + valueWords[fcnt] + "\r\n" ;
            }
            scenarioInfoData[enumPoint].flagName[0, 2]          = string.Empty;
            valueWords = values[16 + SP].Split('⏎');
            for (fcnt = 0; fcnt < valueWords.Length; fcnt++)
            {
                scenarioInfoData[enumPoint].flagName[0, 2]      = scenarioInfoData[enumPoint].flagName[0, 2] + valueWords[fcnt] + "\r\n" ;
            }
            scenarioInfoData[enumPoint].flagName[0, 3]          = string.Empty;
            valueWords = values[18 + SP].Split('⏎');
            for (fcnt = 0; fcnt < valueWords.Length; fcnt++)
            {
                scenarioInfoData[enumPoint].flagName[0, 3]      = scenarioInfoData[enumPoint].flagName[0, 3] + valueWords[fcnt] + "\r\n" ;
            }
            // Cells 73–82 finish text block 0: summary, sub-summary and enemy info as multi-line
            // text, then map, player and enemy names as single-line text, then two win/lose pairs
            // stored as win[0,0], lose[0,0], win[0,1], lose[0,1].
            scenarioInfoData[enumPoint].scenarioSummary[0]      = string.Empty;
            valueWords = values[19 + SP].Split('⏎');
            for (fcnt = 0; fcnt < valueWords.Length; fcnt++)
            {
                scenarioInfoData[enumPoint].scenarioSummary[0]  = scenarioInfoData[enumPoint].scenarioSummary[0] + valueWords[fcnt] + "\r\n" ;
            }
            scenarioInfoData[enumPoint].scenarioSummarySub[0]   = string.Empty;
            valueWords = values[20 + SP].Split('⏎');
            for (fcnt = 0; fcnt < valueWords.Length; fcnt++)
            {
                scenarioInfoData[enumPoint].scenarioSummarySub[0] = scenarioInfoData[enumPoint].scenarioSummarySub[0] + valueWords[fcnt] + "\r\n";
            }
            scenarioInfoData[enumPoint].mapEnemyInfo[0]         = string.Empty;
            valueWords = values[21 + SP].Split('⏎');
            for (fcnt = 0; fcnt < valueWords.Length; fcnt++)
            {
                scenarioInfoData[enumPoint].mapEnemyInfo[0]     = scenarioInfoData[enumPoint].mapEnemyInfo[0] + valueWords[fcnt] + "\r\n" ;
            }
            scenarioInfoData[enumPoint].mapName[0]              = values[22 + SP];
            scenarioInfoData[enumPoint].playerName[0]           = values[23 + SP];
            scenarioInfoData[enumPoint].enemyName[0]            = values[24 + SP];
            scenarioInfoData[enumPoint].win[0, 0]               = string.Empty;
            valueWords = values[25 + SP].Split('⏎');
            for (fcnt = 0; fcnt < valueWords.Length; fcnt++)
            {
                scenarioInfoData[enumPoint].win[0, 0]           = scenarioInfoData[enumPoint].win[0, 0] + valueWords[fcnt] + "\r\n" ;
            }
            scenarioInfoData[enumPoint].lose[0, 0]              = string.Empty;
            valueWords = values[26 + SP].Split('⏎');
            for (fcnt = 0; fcnt < valueWords.Length; fcnt++)
            {
                scenarioInfoData[enumPoint].lose[0, 0]          = scenarioInfoData[enumPoint].lose[0, 0] + valueWords[fcnt] + "\r\n" ;
            }
            scenarioInfoData[enumPoint].win[0, 1]               = string.Empty;
            valueWords = values[27 + SP].Split('⏎');
            for (fcnt = 0; fcnt < valueWords.Length; fcnt++)
            {
                scenarioInfoData[enumPoint].win[0, 1]           = scenarioInfoData[enumPoint].win[0, 1] + valueWords[fcnt] + "\r\n" ;
            }
            scenarioInfoData[enumPoint].lose[0, 1]              = string.Empty;
            valueWords = values[28 + SP].Split('⏎');
            for (fcnt = 0; fcnt < valueWords.Length; fcnt++)
            {
                scenarioInfoData[enumPoint].lose[0, 1]          = scenarioInfoData[enumPoint].lose[0, 1] + valueWords[fcnt] + "\r\n" ;
            }
            // Text block 1 starts at cell 83 (29 + SP) and spans 15 cells: scenario name, four
            // flag names, summary, sub-summary, enemy info, map name, player name, enemy name,
            // then win, lose, win, lose. Blocks 2 and 3 repeat this layout at cells 98 and 113;
            // block 0 differs because its flag names are interleaved with the flag numbers.
            scenarioInfoData[enumPoint].scenarioName[1]         = values[29 + SP];
            scenarioInfoData[enumPoint].flagName[1, 0]          = string.Empty;
            valueWords = values[30 + SP].Split('⏎');
            for (fcnt = 0; fcnt < valueWords.Length; fcnt++)
            {
                scenarioInfoData[enumPoint].flagName[1, 0]      = scenarioInfoData[enumPoint].flagName[1, 0] + valueWords[fcnt] + "\r\n";
            }
            scenarioInfoData[enumPoint].flagName[1, 1]          = string.Empty;
            valueWords = values[31 + SP].Split('⏎');
            for (fcnt = 0; fcnt < valueWords.Length; fcnt++)
            {
                scenarioInfoData[enumPoint].flagName[1, 1]      = scenarioInfoData[enumPoint].flagName[1, 1] + valueWords[fcnt] + "\r\n";
            }
            scenarioInfoData[enumPoint].flagName[1, 2]          = string.Empty;
            valueWords = values[32 + SP].Split('⏎');
            for (fcnt = 0; fcnt < valueWords.Length; fcnt++)
            {
                scenarioInfoData[enumPoint].flagName[1, 2]      = scenarioInfoData[enumPoint].flagName[1, 2] + valueWords[fcnt] + "\r\n";
            }
            scenarioInfoData[enumPoint].flagName[1, 3]          = string.Empty;
            valueWords = values[33 + SP].Split('⏎');
            for (fcnt = 0; fcnt < valueWords.Length; fcnt++)
            {
                scenarioInfoData[enumPoint].flagName[1, 3]      = scenarioInfoData[enumPoint].flagName[1, 3] + valueWords[fcnt] + "\r\n";
            }
            scenarioInfoData[enumPoint].scenarioSummary[1]      = string.Empty;
            valueWords = values[34 + SP].Split('⏎');
            for (fcnt = 0; fcnt < valueWords.Length; fcnt++)
            {
                // In blocks 1 and 3 the summary, sub-summary, enemy info and win/lose texts also
                // turn full-width commas into ASCII commas. An ASCII comma cannot survive inside a
                // cell, since each line was already split on commas. Flag names and the
                // single-line names of these blocks are not converted.
                scenarioInfoData[enumPoint].scenarioSummary[1]  = scenarioInfoData[enumPoint].scenarioSummary[1] + valueWords[fcnt].Replace("，", ",") + "\r\n";
            }
            scenarioInfoData[enumPoint].scenarioSummarySub[1]   = string.Empty;
            valueWords = values[35 + SP].Split('⏎');
            for (fcnt = 0; fcnt < valueWords.Length; fcnt++)
            {
                scenarioInfoData[enumPoint].scenarioSummarySub[1] = scenarioInfoData[enumPoint].scenarioSummarySub[1] + valueWords[fcnt].Replace("，", ",") + "\r\n";
            }
            scenarioInfoData[enumPoint].mapEnemyInfo[1]         = string.Empty;
            valueWords = values[36 + SP].Split('⏎');
            for (fcnt = 0; fcnt < valueWords.Length; fcnt++)
            {
                scenarioInfoData[enumPoint].mapEnemyInfo[1]     = scenarioInfoData[enumPoint].mapEnemyInfo[1] + valueWords[fcnt].Replace("，", ",") + "\r\n";
            }
            scenarioInfoData[enumPoint].mapName[1]              = values[37 + SP];
            scenarioInfoData[enumPoint].playerName[1]           = values[38 + SP];
            scenarioInfoData[enumPoint].enemyName[1]            = values[39 + SP];
            scenarioInfoData[enumPoint].win[1, 0]               = string.Empty;
            valueWords = values[40 + SP].Split('⏎');
            for (fcnt = 0; fcnt < valueWords.Length; fcnt++)
            {
                scenarioInfoData[enumPoint].win[1, 0]           = scenarioInfoData[enumPoint].win[1, 0] + valueWords[fcnt].Replace("，", ",") + "\r\n";
            }
            scenarioInfoData[enumPoint].lose[1, 0]              = string.Empty;
            valueWords = values[41 + SP].Split('⏎');
            for (fcnt = 0; fcnt < valueWords.Length; fcnt++)
            {
                scenarioInfoData[enumPoint].lose[1, 0]          = scenarioInfoData[enumPoint].lose[1, 0] + valueWords[fcnt].Replace("，", ",") + "\r\n";
            }
            scenarioInfoData[enumPoint].win[1, 1]               = string.Empty;
            valueWords = values[42 + SP].Split('⏎');
            for (fcnt = 0; fcnt < valueWords.Length; fcnt++)
            {
                scenarioInfoData[enumPoint].win[1, 1]           = scenarioInfoData[enumPoint].win[1, 1] + valueWords[fcnt].Replace("，", ",") + "\r\n";
            }
            scenarioInfoData[enumPoint].lose[1, 1]              = string.Empty;
            valueWords = values[43 + SP].Split('⏎');
            for (fcnt = 0; fcnt < valueWords.Length; fcnt++)
            {
                scenarioInfoData[enumPoint].lose[1, 1]          = scenarioInfoData[enumPoint].lose[1, 1] + valueWords[fcnt].Replace("，", ",") + "\r\n";
            }
            // Block 2, cells 98–112, keeps full-width commas as written, like block 0.
            scenarioInfoData[enumPoint].scenarioName[2]         = values[44 + SP];
            scenarioInfoData[enumPoint].flagName[2, 0]          = string.Empty;
            valueWords = values[45 + SP].Split('⏎');
            for (fcnt = 0; fcnt < valueWords.Length; fcnt++)
            {
                scenarioInfoData[enumPoint].flagName[2, 0]      = scenarioInfoData[enumPoint].flagName[2, 0] + valueWords[fcnt] + "\r\n";
            }
            scenarioInfoData[enumPoint].flagName[2, 1]          = string.Empty;
            valueWords = values[46 + SP].Split('⏎');
            for (fcnt = 0; fcnt < valueWords.Length; fcnt++)
            {
                scenarioInfoData[enumPoint].flagName[2, 1]      = scenarioInfoData[enumPoint].flagName[2, 1] + valueWords[fcnt] + "\r\n";
            }
            scenarioInfoData[enumPoint].flagName[2, 2]          = string.Empty;
            valueWords = values[47 + SP].Split('⏎');
            for (fcnt = 0; fcnt < valueWords.Length; fcnt++)
            {
                scenarioInfoData[enumPoint].flagName[2, 2]      = scenarioInfoData[enumPoint].flagName[2, 2] + valueWords[fcnt] + "\r\n";
            }
            scenarioInfoData[enumPoint].flagName[2, 3]          = string.Empty;
            valueWords = values[48 + SP].Split('⏎');
            for (fcnt = 0; fcnt < valueWords.Length; fcnt++)
            {
                scenarioInfoData[enumPoint].flagName[2, 3]      = scenarioInfoData[enumPoint].flagName[2, 3] + valueWords[fcnt] + "\r\n";
            }
            scenarioInfoData[enumPoint].scenarioSummary[2]      = string.Empty;
            valueWords = values[49 + SP].Split('⏎');
            for (fcnt = 0; fcnt < valueWords.Length; fcnt++)
            {
                scenarioInfoData[enumPoint].scenarioSummary[2]  = scenarioInfoData[enumPoint].scenarioSummary[2] + valueWords[fcnt] + "\r\n";
            }
            scenarioInfoData[enumPoint].scenarioSummarySub[2]   = string.Empty;
            valueWords = values[50 + SP].Split('⏎');
            for (fcnt = 0; fcnt < valueWords.Length; fcnt++)
            {
                scenarioInfoData[enumPoint].scenarioSummarySub[2] = scenarioInfoData[enumPoint].scenarioSummarySub[2] + valueWords[fcnt] + "\r\n";
            }
            scenarioInfoData[enumPoint].mapEnemyInfo[2]         = string.Empty;
            valueWords = values[51 + SP].Split('⏎');
            for (fcnt = 0; fcnt < valueWords.Length; fcnt++)
            {
                scenarioInfoData[enumPoint].mapEnemyInfo[2]     = scenarioInfoData[enumPoint].mapEnemyInfo[2] + valueWords[fcnt] + "\r\n";
            }
            scenarioInfoData[enumPoint].mapName[2]              = values[52 + SP];
            scenarioInfoData[enumPoint].playerName[2]           = values[53 + SP];
            scenarioInfoData[enumPoint].enemyName[2]            = values[54 + SP];
            scenarioInfoData[enumPoint].win[2, 0]               = string.Empty;
            valueWords = values[55 + SP].Split('⏎');
            for (fcnt = 0; fcnt < valueWords.Length; fcnt++)
            {
                scenarioInfoData[enumPoint].win[2, 0]           = scenarioInfoData[enumPoint].win[2, 0] + valueWords[fcnt] + "\r\n";
            }
            scenarioInfoData[enumPoint].lose[2, 0]              = string.Empty;
            valueWords = values[56 + SP].Split('⏎');
            for (fcnt = 0; fcnt < valueWords.Length; fcnt++)
            {
                scenarioInfoData[enumPoint].lose[2, 0]          = scenarioInfoData[enumPoint].lose[2, 0] + valueWords[fcnt] + "\r\n";
            }
            scenarioInfoData[enumPoint].win[2, 1]               = string.Empty;
            valueWords = values[57 + SP].Split('⏎');
            for (fcnt = 0; fcnt < valueWords.Length; fcnt++)
            {
                scenarioInfoData[enumPoint].win[2, 1]           = scenarioInfoData[enumPoint].win[2, 1] + valueWords[fcnt] + "\r\n";
            }
            scenarioInfoData[enumPoint].lose[2, 1]              = string.Empty;
            valueWords = values[58 + SP].Split('⏎');
            for (fcnt = 0; fcnt < valueWords.Length; fcnt++)
            {
                scenarioInfoData[enumPoint].lose[2, 1]          = scenarioInfoData[enumPoint].lose[2, 1] + valueWords[fcnt] + "\r\n";
            }
            // Block 3, cells 113–127, converts commas in the same fields as block 1.
            scenarioInfoData[enumPoint].scenarioName[3]         = values[59 + SP];
            scenarioInfoData[enumPoint].flagName[3, 0]          = string.Empty;
            valueWords = values[60 + SP].Split('⏎');
            for (fcnt = 0; fcnt < valueWords.Length; fcnt++)
            {
                scenarioInfoData[enumPoint].flagName[3, 0]      = scenarioInfoData[enumPoint].flagName[3, 0] + valueWords[fcnt] + "\r\n";
            }
            scenarioInfoData[enumPoint].flagName[3, 1]          = string.Empty;
            valueWords = values[61 + SP].Split('⏎');
            for (fcnt = 0; fcnt < valueWords.Length; fcnt++)
            {
                scenarioInfoData[enumPoint].flagName[3, 1]      = scenarioInfoData[enumPoint].flagName[3, 1] + valueWords[fcnt] + "\r\n";
            }
            scenarioInfoData[enumPoint].flagName[3, 2]          = string.Empty;
            valueWords = values[62 + SP].Split('⏎');
            for (fcnt = 0; fcnt < valueWords.Length; fcnt++)
            {
                scenarioInfoData[enumPoint].flagName[3, 2]      = scenarioInfoData[enumPoint].flagName[3, 2] + valueWords[fcnt] + "\r\n";
            }
            scenarioInfoData[enumPoint].flagName[3, 3]          = string.Empty;
            valueWords = values[63 + SP].Split('⏎');
            for (fcnt = 0; fcnt < valueWords.Length; fcnt++)
            {
                scenarioInfoData[enumPoint].flagName[3, 3]      = scenarioInfoData[enumPoint].flagName[3, 3] + valueWords[fcnt] + "\r\n";
            }
            scenarioInfoData[enumPoint].scenarioSummary[3]      = string.Empty;
            valueWords = values[64 + SP].Split('⏎');
            for (fcnt = 0; fcnt < valueWords.Length; fcnt++)
            {
                scenarioInfoData[enumPoint].scenarioSummary[3]  = scenarioInfoData[enumPoint].scenarioSummary[3] + valueWords[fcnt].Replace("，", ",") + "\r\n";
            }
            scenarioInfoData[enumPoint].scenarioSummarySub[3]   = string.Empty;
            valueWords = values[65 + SP].Split('⏎');
            for (fcnt = 0; fcnt < valueWords.Length; fcnt++)
            {
                scenarioInfoData[enumPoint].scenarioSummarySub[3] = scenarioInfoData[enumPoint].scenarioSummarySub[3] + valueWords[fcnt].Replace("，", ",") + "\r\n";
            }
            scenarioInfoData[enumPoint].mapEnemyInfo[3]         = string.Empty;
            valueWords = values[66 + SP].Split('⏎');
            for (fcnt = 0; fcnt < valueWords.Length; fcnt++)
            {
                scenarioInfoData[enumPoint].mapEnemyInfo[3]     = scenarioInfoData[enumPoint].mapEnemyInfo[3] + valueWords[fcnt].Replace("，", ",") + "\r\n";
            }
            scenarioInfoData[enumPoint].mapName[3]              = values[67 + SP];
            scenarioInfoData[enumPoint].playerName[3]           = values[68 + SP];
            scenarioInfoData[enumPoint].enemyName[3]            = values[69 + SP];
            scenarioInfoData[enumPoint].win[3, 0]               = string.Empty;
            valueWords = values[70 + SP].Split('⏎');
            for (fcnt = 0; fcnt < valueWords.Length; fcnt++)
            {
                scenarioInfoData[enumPoint].win[3, 0]           = scenarioInfoData[enumPoint].win[3, 0] + valueWords[fcnt].Replace("，", ",") + "\r\n";
            }
            scenarioInfoData[enumPoint].lose[3, 0]              = string.Empty;
            valueWords = values[71 + SP].Split('⏎');
            for (fcnt = 0; fcnt < valueWords.Length; fcnt++)
            {
                scenarioInfoData[enumPoint].lose[3, 0]          = scenarioInfoData[enumPoint].lose[3, 0] + valueWords[fcnt].Replace("，", ",") + "\r\n";
            }
            scenarioInfoData[enumPoint].win[3, 1]               = string.Empty;
            valueWords = values[72 + SP].Split('⏎');
            for (fcnt = 0; fcnt < valueWords.Length; fcnt++)
            {
                scenarioInfoData[enumPoint].win[3, 1]           = scenarioInfoData[enumPoint].win[3, 1] + valueWords[fcnt].Replace("，", ",") + "\r\n";
            }
            scenarioInfoData[enumPoint].lose[3, 1]              = string.Empty;
            valueWords = values[73 + SP].Split('⏎');
            for (fcnt = 0; fcnt < valueWords.Length; fcnt++)
            {
                scenarioInfoData[enumPoint].lose[3, 1]          = scenarioInfoData[enumPoint].lose[3, 1] + valueWords[fcnt].Replace("，", ",") + "\r\n";
            }

            //キャラ選出
            for (fcnt = 0; fcnt < 12; fcnt++)
            {
                // Both 12-slot rosters start at -1 so that unused slots read as empty.
                scenarioInfoData[enumPoint].playerCharactor[fcnt] = -1;
            }
            for (fcnt = 0; fcnt < 12; fcnt++)
            {
                scenarioInfoData[enumPoint].enemyeCharactor[fcnt] = -1;
            }
            wcnt = 0;
            //自軍
            for (fcnt = 0; fcnt < 40; fcnt++)
            {
                if (values[7 + fcnt] == "●" || values[7 + fcnt] == "〇" || values[7 + fcnt] == "1" || values[7 + fcnt] == "１")
                {
                    scenarioInfoData[enumPoint].playerCharactor[wcnt] = charaName[fcnt];
                    wcnt++;
                }
                if (wcnt >= 12)
                {
                    break;
                }
            }
            //敵軍
            wcnt = 0;
            // Cells 47–58 hold enemy character names. Blank-like cells are skipped, the rest are
            // resolved through unitManager and packed from slot 0, so blanks between names leave
            // no gaps.
            for (fcnt = 0; fcnt < 12; fcnt++)
            {
                if (values[47 + fcnt] == "-" || values[47 + fcnt] == "－" || values[47 + fcnt] == "ー" || values[47 + fcnt] == "　" || values[47 + fcnt] == " ")
                {
                    continue;
                }
                scenarioInfoData[enumPoint].enemyeCharactor[wcnt] = (short)unitManager.GetCharactorNumber(values[47 + fcnt]);
                wcnt++;
                if (wcnt >= 12)
                {
                    break;
                }
            }

            enumPoint++;
        }

        // InterMissionMain_Initialize and MapMain_Initialize search only the first
        // scenarioInfoDataCount entries.
        scenarioInfoDataCount = enumPoint;
        return (scenarioInfoDataCount);
    }

    /************************************************************************************************************************/
    /*  ScenarioEventMessageData　                                                                                          */
    /************************************************************************************************************************/
    public int ReadCSVData_EventMessageData(string path)
    {
        // No text is parsed here: the resource at path is loaded and cast to EventMessageList,
        // kept in StData.eventMessageList for other code, and its messageData count is returned.
        // The cast throws InvalidCastException when the asset has another type, and a missing
        // asset leaves null, so the Count access throws.
        StData.eventMessageList = (EventMessageList)Resources.Load(path);
        return (StData.eventMessageList.messageData.Count);
    }

    /************************************************************************************************************************/
    /*  ScenarioEventData　                                                                                               　  */
    /************************************************************************************************************************/
    public int ReadCSVData_EventScriptData(string path)
    {
        // Parses event script rows into eventData: scenario and event numbers, when to check
        // (timing, turn, phase), two characters, two flag conditions and a four-value command.
        // SelectGameSystemMode picks the file, and bootOption 100 swaps in the demo script. Values
        // are cast to short, which in C#'s default unchecked context keeps only the low 16 bits of
        // a larger number.
        int tcnt, fcnt, wcnt;
        int line;
        int linestart;
        int lineend;
        System.StringSplitOptions option = System.StringSplitOptions.RemoveEmptyEntries;
        TextAsset stage1_TSV = Resources.Load<TextAsset>(path);

        string[] lines = stage1_TSV.text.Split(new char[] { '\r', '\n' }, option);
        char[] split = new char[] { ',' };

        lineend = lines.Length;
        linestart = 0;
        eventDataCount = 0;
        tcnt = fcnt = 0;
        line = 0;
        for (tcnt = 0; tcnt < lineend; tcnt++)
        {
            string[] values = lines[tcnt].Split(split, option);
            if (values.Length == 0)
            {
                continue;
            }
            if (fcnt == 0)
            {
                if (values[0] == "START" || values[0] == "start" || values[0] == "Start")
                {
                    fcnt = 1;
                    line = tcnt;
                    linestart = lines[tcnt].Split(split, option).Length;
                }
                else
                {
                    continue;
                }
            }
            else
            {
                if (values[0] == "END" || values[0] == "end" || values[0] == "End")
                {
                    break;
                }
                else
                {
                    eventDataCount++;
                }
            }
        }
        eventData = new GameCommon.ScenarioEventData[eventDataCount];

        //項目名一覧
        List<string> dataname = new List<string>();
        List<string>[] dataenum = new List<string>[linestart];
        int[] enumcount = new int[linestart];

        //項目名
        string[] values2 = lines[line].Split(split, option);
        for (tcnt = 0; tcnt < linestart; tcnt++)
        {
            dataname.Add(values2[tcnt]);
            dataenum[tcnt] = new List<string>();
            enumcount[tcnt] = 0;
        }

        //ENUMの一覧表を拾ってくる
        int enumtop = -1;
        for (tcnt = 0; tcnt < lines.Length; tcnt++)
        {
            string[] valuestemp = lines[tcnt].Split(split, option);
            if (valuestemp.Length == 0)
            {
                continue;
            }
            if (valuestemp[0] == "ENUMTOP")
            {
                enumtop = tcnt;
                break;
            }
        }
        if (enumtop > 0)
        {
            for (tcnt = 0; tcnt < linestart; tcnt++)
            {
                for (fcnt = enumtop; fcnt < line; fcnt++)
                {
                    string[] valuestemp = lines[fcnt].Split(split, option);
                    if (valuestemp.Length == 0)
                    {
                        continue;
                    }
                    if (valuestemp[0] == "START" || valuestemp[0] == "start" || valuestemp[0] == "Start")
                    {
                        break;
                    }
                    if (valuestemp[0] == "ENUM" || valuestemp[0] == "SELFLIST" || valuestemp[0] == "STRING")
                    {
                        if (dataname[tcnt] == valuestemp[1])
                        {
                            if (valuestemp[0] == "ENUM")
                            {
                                int valLength = lines[fcnt].Split(split, option).Length;
                                valLength = valLength - 2;
                                for (wcnt = 0; wcnt < valLength; wcnt++)
                                {
                                    dataenum[tcnt].Add(valuestemp[2 + wcnt]);
                                    enumcount[tcnt]++;
                                }
                            }
                            else if (valuestemp[0] == "SELFLIST")
                            {
                                int listnum = 0;
                                for (wcnt = 0; wcnt < linestart; wcnt++)
                                {
                                    if (dataname[wcnt] == valuestemp[2])
                                    {
                                        listnum = wcnt;
                                        break;
                                    }
                                }
                                for (wcnt = 0; wcnt < eventDataCount; wcnt++)
                                {
                                    valuestemp = lines[line + wcnt + 1].Split(split, option);
                                    if (valuestemp.Length == 0)
                                    {
                                        continue;
                                    }
                                    dataenum[tcnt].Add(valuestemp[listnum]);
                                    enumcount[tcnt]++;
                                }
                            }
                            else
                            {
                                enumcount[tcnt] = -1;
                            }
                        }
                    }
                }
            }
        }

        //1行ずつのデータ
        int enumPoint = 0;
        // Rows are dropped when they have fewer than 10 cells or when cell 1 is ▲. Kept rows are
        // read up to cell 13, so they need 14 cells.
        for (tcnt = 0; tcnt < eventDataCount; tcnt++)
        {
            string[] values = lines[line + tcnt + 1].Split(split, option);
            if (values.Length == 0)
            {
                continue;
            }
            if (values.Length < 10)
            {
                continue;
            }
            if (values[1] == "▲")
            {
                continue;
            }
            if (values[0] == "END" || values[0] == "end" || values[0] == "End")
            {
                break;
            }
            eventData[enumPoint] = new GameCommon.ScenarioEventData();

            eventData[enumPoint].scenarioNumber     = (short)CheckCSVTextNumber(values[1]);
            eventData[enumPoint].eventNumber        = (short)CheckCSVTextNumber(values[2]);
            // ■未使用 and ■保留 in the timing cell store -1 without consulting the lookup list, the
            // same result a blank or unknown timing gives.
            if (values[3] == "■未使用" || values[3] == "■保留")
            {
                eventData[enumPoint].checkTiming = -1;
            }
            else
            {
                eventData[enumPoint].checkTiming = (short)CheckCSVParam(values[3], dataenum[3]);
            }
            eventData[enumPoint].checkTurn          = (short)CheckCSVTextNumber(values[4]);
            eventData[enumPoint].checkPhase         = (short)CheckCSVParam(values[5], dataenum[5]);
            // Cells 6 and 7 are character names resolved through unitManager; the two flag cells
            // go through CheckCSVTextNumber, so a blank flag condition is -1.
            eventData[enumPoint].charaID_A          = (short)unitManager.GetCharactorNumber(values[6]);
            eventData[enumPoint].charaID_B          = (short)unitManager.GetCharactorNumber(values[7]);
            eventData[enumPoint].checkFlag_ON       = (short)CheckCSVTextNumber(values[8]);
            eventData[enumPoint].checkFlag_OFF      = (short)CheckCSVTextNumber(values[9]);
            // command[0] is a position in column 10's list; command[1] to command[3] are plain
            // numbers from cells 11–13, -1 when blank.
            eventData[enumPoint].command            = new short[4];
            eventData[enumPoint].command[0]         = (short)CheckCSVParam(values[10], dataenum[10]);
            eventData[enumPoint].command[1]         = (short)CheckCSVTextNumber(values[11]);
            eventData[enumPoint].command[2]         = (short)CheckCSVTextNumber(values[12]);
            eventData[enumPoint].command[3]         = (short)CheckCSVTextNumber(values[13]);

            enumPoint++;
        }

        // eventDataCount, passed to MapMain along with the array, counts only kept rows.
        eventDataCount = enumPoint;
        return (eventDataCount);
    }

    /************************************************************************************************************************/
    /*  ScenarioUnitAIData　                                                                                          　　　*/
    /************************************************************************************************************************/
    public int ReadCSVData_AIData(string path)
    {
        // Parses AI behaviour rows into AIData. Initialize calls it once, after
        // unitManager.Initialize, and the array and AIDataCount go to each MapMain. Most fields
        // are positions in the lookup list of their own column, so their numeric value follows the
        // order of that column's ENUM row in the file; only the target rectangle and AIchangeData
        // are literal numbers.
        int tcnt, fcnt, wcnt;
        int line;
        int linestart;
        int lineend;
        System.StringSplitOptions option = System.StringSplitOptions.RemoveEmptyEntries;
        TextAsset stage1_TSV = Resources.Load<TextAsset>(path);

        string[] lines = stage1_TSV.text.Split(new char[] { '\r', '\n' }, option);
        char[] split = new char[] { ',' };

        lineend = lines.Length;
        linestart = 0;
        AIDataCount = 0;
        tcnt = fcnt = 0;
        line = 0;
        for (tcnt = 0; tcnt < lineend; tcnt++)
        {
            string[] values = lines[tcnt].Split(split, option);
            if (values.Length == 0)
            {
                continue;
            }
            if (fcnt == 0)
            {
                if (values[0] == "START" || values[0] == "start" || values[0] == "Start")
                {
                    fcnt = 1;
                    line = tcnt;
                    linestart = lines[tcnt].Split(split, option).Length;
                }
                else
                {
                    continue;
                }
            }
            else
            {
                if (values[0] == "END" || values[0] == "end" || values[0] == "End")
                {
                    break;
                }
                else
                {
                    AIDataCount++;
                }
            }
        }
        AIData = new GameCommon.UnitAIData[AIDataCount];

        //項目名一覧
        List<string> dataname = new List<string>();
        List<string>[] dataenum = new List<string>[linestart];
        int[] enumcount = new int[linestart];

        //項目名
        string[] values2 = lines[line].Split(split, option);
        for (tcnt = 0; tcnt < linestart; tcnt++)
        {
            dataname.Add(values2[tcnt]);
            dataenum[tcnt] = new List<string>();
            enumcount[tcnt] = 0;
        }

        //ENUMの一覧表を拾ってくる
        int enumtop = -1;
        for (tcnt = 0; tcnt < lines.Length; tcnt++)
        {
            string[] valuestemp = lines[tcnt].Split(split, option);
            if (valuestemp.Length == 0)
            {
                continue;
            }
            if (valuestemp[0] == "ENUMTOP")
            {
                enumtop = tcnt;
                break;
            }
        }
        if (enumtop > 0)
        {
            for (tcnt = 0; tcnt < linestart; tcnt++)
            {
                for (fcnt = enumtop; fcnt < line; fcnt++)
                {
                    string[] valuestemp = lines[fcnt].Split(split, option);
                    if (valuestemp.Length == 0)
                    {
                        continue;
                    }
                    if (valuestemp[0] == "START" || valuestemp[0] == "start" || valuestemp[0] == "Start")
                    {
                        break;
                    }
                    if (valuestemp[0] == "ENUM" || valuestemp[0] == "SELFLIST" || valuestemp[0] == "STRING")
                    {
                        if (dataname[tcnt] == valuestemp[1])
                        {
                            if (valuestemp[0] == "ENUM")
                            {
                                int valLength = lines[fcnt].Split(split, option).Length;
                                valLength = valLength - 2;
                                for (wcnt = 0; wcnt < valLength; wcnt++)
                                {
                                    dataenum[tcnt].Add(valuestemp[2 + wcnt]);
                                    enumcount[tcnt]++;
                                }
                            }
                            else if (valuestemp[0] == "SELFLIST")
                            {
                                int listnum = 0;
                                for (wcnt = 0; wcnt < linestart; wcnt++)
                                {
                                    if (dataname[wcnt] == valuestemp[2])
                                    {
                                        listnum = wcnt;
                                        break;
                                    }
                                }
                                for (wcnt = 0; wcnt < AIDataCount; wcnt++)
                                {
                                    valuestemp = lines[line + wcnt + 1].Split(split, option);
                                    if (valuestemp.Length == 0)
                                    {
                                        continue;
                                    }
                                    dataenum[tcnt].Add(valuestemp[listnum]);
                                    enumcount[tcnt]++;
                                }
                            }
                            else
                            {
                                enumcount[tcnt] = -1;
                            }
                        }
                    }
                }
            }
        }

        //1行ずつのデータ
        int enumPoint = 0;
        // Rows with fewer than 10 cells are skipped; kept rows are read up to cell 22, so they
        // need 23 cells. Cell 1 is not read.
        for (tcnt = 0; tcnt < AIDataCount; tcnt++)
        {
            string[] values = lines[line + tcnt + 1].Split(split, option);
            if (values.Length == 0)
            {
                continue;
            }
            if (values.Length < 10)
            {
                continue;
            }
            if (values[0] == "END" || values[0] == "end" || values[0] == "End")
            {
                break;
            }
            AIData[enumPoint] = new GameCommon.UnitAIData();

            // Cell 2 is a character name; cells 4–7 are the target X, Y, width and height, each -1
            // when blank.
            AIData[enumPoint].charactorID       = unitManager.GetCharactorNumber(values[2]);
            AIData[enumPoint].moveFlag          = CheckCSVParam(values[3], dataenum[3]);
            AIData[enumPoint].targetPosX        = CheckCSVTextNumber(values[4]);
            AIData[enumPoint].targetPosY        = CheckCSVTextNumber(values[5]);
            AIData[enumPoint].targetSizeX       = CheckCSVTextNumber(values[6]);
            AIData[enumPoint].targetSizeY       = CheckCSVTextNumber(values[7]);
            AIData[enumPoint].hitRate           = (CheckCSVParam(values[8], dataenum[8]));
            AIData[enumPoint].targetType        = (CheckCSVParam(values[9], dataenum[9]));
            AIData[enumPoint].defeat            = (CheckCSVParam(values[10], dataenum[10]));
            AIData[enumPoint].distance          = (CheckCSVParam(values[11], dataenum[11]));
            AIData[enumPoint].HPremaining       = (CheckCSVParam(values[12], dataenum[12]));	//味方のHPの残りを考慮する
            AIData[enumPoint].damage            = (CheckCSVParam(values[13], dataenum[13]));
            AIData[enumPoint].level             = (CheckCSVParam(values[14], dataenum[14]));
            AIData[enumPoint].attackFlag        = CheckCSVParam(values[15], dataenum[15]);
            AIData[enumPoint].magicFlag         = CheckCSVParam(values[16], dataenum[16]);
            AIData[enumPoint].magicTargetCount  = (CheckCSVParam(values[17], dataenum[17]));
            AIData[enumPoint].magicAttackCheck  = (CheckCSVParam(values[18], dataenum[18]));
            AIData[enumPoint].magicHealCheck    = (CheckCSVParam(values[19], dataenum[19]));
            // Cells 20–22 describe the switch to another AI: a kind from the lookup list, a plain
            // number, and the target from the lookup list.
            AIData[enumPoint].AIchangeType      = CheckCSVParam(values[20], dataenum[20]);
            AIData[enumPoint].AIchangeData      = CheckCSVTextNumber(values[21]);
            AIData[enumPoint].AIchangeTo        = CheckCSVParam(values[22], dataenum[22]);

            enumPoint++;
        }

        AIDataCount = enumPoint;
        return (AIDataCount);
    }

    /************************************************************************************************************************/
    /*  マップ地形データ				                                                                                    */
    /************************************************************************************************************************/
    public int ReadCSVData_MapTerrainData(string path)
    {
        // Parses 30×30 maps into StWork.mapTerrainData, mapHeightData and mapBGData, one
        // first-index row per map, and returns the map count. There is no header or lookup pass:
        // each data row carries a map number in cell 0 and three runs of 30 values, and every map
        // takes exactly 30 consecutive rows after START, from row y = 0 to y = 29.
        int tcnt, fcnt, wcnt;
        int line;
        int linestart;
        int lineend;

        System.StringSplitOptions option = System.StringSplitOptions.RemoveEmptyEntries;
        TextAsset stage1_TSV = Resources.Load<TextAsset>(path);

        string[] lines = stage1_TSV.text.Split(new char[] { '\r', '\n' }, option);
        char[] split = new char[] { ',' };

        lineend = lines.Length;
        linestart = 0;
        int iMapNumber = 0;
        tcnt = fcnt = 0;
        line = 0;
        int beforeIndex = -1;
        int currentIndex = -1;
        // Maps are counted by changes of cell 0: consecutive rows with the same number count once,
        // so 30 rows numbered 0 followed by 30 numbered 1 give 2 maps, and a number reappearing
        // after a different one is counted again. int.Parse throws when cell 0 is not numeric.
        for (tcnt = 0; tcnt < lineend; tcnt++)
        {
            string[] valuestr = lines[tcnt].Split(split, option);
            if (valuestr.Length == 0)
            {
                continue;
            }
            if (fcnt == 0)
            {
                if (valuestr[0] == "START" || valuestr[0] == "start" || valuestr[0] == "Start")
                {
                    fcnt = 1;
                    line = tcnt;
                    linestart = lines[tcnt].Split(split, option).Length;
                }
                else
                {
                    continue;
                }
            }
            else
            {
                if (valuestr[0] == "END" || valuestr[0] == "end" || valuestr[0] == "End")
                {
                    break;
                }
                else
                {
                    currentIndex = int.Parse(valuestr[0]);
                    if (beforeIndex == currentIndex)
                    {
                        continue;
                    }
                    beforeIndex = currentIndex;
                    iMapNumber++;
                }
            }
        }
        Debug.Log("★★★★★★ mapterrain data count : mapTerrainDataCount=" + iMapNumber);

        // 900 = 30 × 30 cells per map, stored row-major at index y * 30 + x.
        StWork.mapTerrainData = new short[iMapNumber, 900];
        StWork.mapHeightData = new byte[iMapNumber, 900];
        StWork.mapBGData = new byte[iMapNumber, 900];
        // Map m, row y is read from position line + 1 + m * 30 + y without checking cell 0 again,
        // so the count pass and this layout must agree. Cells 2–31 are terrain, 32–61 height and
        // 62–91 background. Example: map 1, y = 3, x = 5 reads position line + 34, stores at index
        // 95, and takes terrain from cell 7, height from cell 37 and background from cell 67.
        // byte.Parse throws for values outside 0–255.
        for (fcnt = 0; fcnt < iMapNumber; fcnt++)
        {
            for (wcnt = 0; wcnt < 30; wcnt++)
            {
                string[] valuestr = lines[line + 1 + (fcnt * 30) + wcnt].Split(split, option);
                if (valuestr.Length == 0)
                {
                    continue;
                }
                if (valuestr[0] == "END" || valuestr[0] == "end" || valuestr[0] == "End")
                {
                    break;
                }
                for (int ec = 0; ec < 30; ec++)
                {
                    StWork.mapTerrainData[fcnt, (wcnt * 30) + ec] = short.Parse(valuestr[2 + ec]);
                    StWork.mapHeightData[fcnt, (wcnt * 30) + ec] = byte.Parse(valuestr[32 + ec]); // row = y, elem = x
                    StWork.mapBGData[fcnt, (wcnt * 30) + ec] = byte.Parse(valuestr[62 + ec]); // row = y, elem = x
                }
            }
        }
        // The same count is stored on StWork and returned.
        StWork.mapTerrainDataCount = iMapNumber;
        return iMapNumber;
    }


    /************************************************************************************************************************/
    /*  ScenarioTitleQuestionData　                                                                                          */
    /************************************************************************************************************************/
    public int ReadCSVData_TitleQuestionData(string path)
    {
        // Parses the title question table into titleQuestionData: twelve answer texts, the next
        // entries for three answers, per-answer point and reward values, a voice file name and
        // four message texts. Initialize calls it once, after unitManager.Initialize; magic and
        // mercenary cells are resolved by name through unitManager.
        int tcnt, fcnt, wcnt;
        int line;
        int linestart;
        int lineend;
        System.StringSplitOptions option = System.StringSplitOptions.RemoveEmptyEntries;
        TextAsset stage1_TSV = Resources.Load<TextAsset>(path);

        string[] lines = stage1_TSV.text.Split(new char[] { '\r', '\n' }, option);
        char[] split = new char[] { ',' };

        lineend = lines.Length;
        linestart = 0;
        titleQuestionDataCount = 0;
        tcnt = fcnt = 0;
        line = 0;
        for (tcnt = 0; tcnt < lineend; tcnt++)
        {
            string[] values = lines[tcnt].Split(split, option);
            if (values.Length == 0)
            {
                continue;
            }
            if (fcnt == 0)
            {
                if (values[0] == "START" || values[0] == "start" || values[0] == "Start")
                {
                    fcnt = 1;
                    line = tcnt;
                    linestart = lines[tcnt].Split(split, option).Length;
                }
                else
                {
                    continue;
                }
            }
            else
            {
                if (values[0] == "END" || values[0] == "end" || values[0] == "End")
                {
                    break;
                }
                else
                {
                    titleQuestionDataCount++;
                }
            }
        }
        titleQuestionData = new GameCommon.TitleQuestionData[titleQuestionDataCount];

        //項目名一覧
        List<string> dataname = new List<string>();
        List<string>[] dataenum = new List<string>[linestart];
        int[] enumcount = new int[linestart];

        //項目名を取り出す
        string[] values2 = lines[line].Split(split, option);
        for (tcnt = 0; tcnt < linestart; tcnt++)
        {
            dataname.Add(values2[tcnt]);
            dataenum[tcnt] = new List<string>();
            enumcount[tcnt] = 0;
        }

        //ENUMの一覧表を拾ってくる
        int enumtop = -1;
        for (tcnt = 0; tcnt < lines.Length; tcnt++)
        {
            string[] valuestemp = lines[tcnt].Split(split, option);
            if (valuestemp.Length == 0)
            {
                continue;
            }
            if (valuestemp[0] == "ENUMTOP")
            {
                enumtop = tcnt;
                break;
            }
        }
        if (enumtop > 0)
        {
            for (tcnt = 0; tcnt < linestart; tcnt++)
            {
                for (fcnt = enumtop; fcnt < line; fcnt++)
                {
                    string[] valuestemp = lines[fcnt].Split(split, option);
                    if (valuestemp.Length == 0)
                    {
                        continue;
                    }
                    if (valuestemp[0] == "START" || valuestemp[0] == "start" || valuestemp[0] == "Start")
                    {
                        break;
                    }
                    if (valuestemp[0] == "ENUM" || valuestemp[0] == "SELFLIST" || valuestemp[0] == "STRING")
                    {
                        if (dataname[tcnt] == valuestemp[1])
                        {
                            if (valuestemp[0] == "ENUM")
                            {
                                int valLength = lines[fcnt].Split(split, option).Length;
                                valLength = valLength - 2;
                                for (wcnt = 0; wcnt < valLength; wcnt++)
                                {
                                    dataenum[tcnt].Add(valuestemp[2 + wcnt]);
                                    enumcount[tcnt]++;
                                }
                            }
                            else if (valuestemp[0] == "SELFLIST")
                            {
                                int listnum = 0;
                                for (wcnt = 0; wcnt < linestart; wcnt++)
                                {
                                    if (dataname[wcnt] == valuestemp[2])
                                    {
                                        listnum = wcnt;
                                        break;
                                    }
                                }
                                for (wcnt = 0; wcnt < titleQuestionDataCount; wcnt++)
                                {
                                    valuestemp = lines[line + wcnt + 1].Split(split, option);
                                    if (valuestemp.Length == 0)
                                    {
                                        continue;
                                    }
                                    dataenum[tcnt].Add(valuestemp[listnum]);
                                    enumcount[tcnt]++;
                                }
                            }
                            else
                            {
                                enumcount[tcnt] = -1;
                            }
                        }
                    }
                }
            }
        }

        //1行ずつのデータ
        int enumPoint = 0;
        // Rows with fewer than 10 cells are skipped; kept rows are read up to cell 57, so they
        // need 58 cells.
        for (tcnt = 0; tcnt < titleQuestionDataCount; tcnt++)
        {
            string[] values = lines[line + tcnt + 1].Split(split, option);
            if (values.Length == 0)
            {
                continue;
            }
            if (values.Length < 10)
            {
                continue;
            }
            if (values[0] == "END" || values[0] == "end" || values[0] == "End")
            {
                break;
            }
            // The initializer creates every array this row fills, so each stored entry is complete
            // even where cells give -1.
            titleQuestionData[enumPoint] = new GameCommon.TitleQuestionData()
            {
                skillpointA = new int[3],
                skillpointB = new int[3],
                skillpointC = new int[3],
                skillpointD = new int[3],
                itempointA = new int[3],
                itempointB = new int[3],
                itempointC = new int[3],
                itempointD = new int[3],
                itempointE = new int[3],
                itempointF = new int[3],
                getMagic = new int[3],
                getMercenary = new int[3],
                select = new string[12],
                message = new string[4]
            };

            titleQuestionData[enumPoint].dataType = CheckCSVParam(values[1], dataenum[1]);	//callでの処理判断用　Call0=即終了、Call1=質問
            // select[0] to select[2] come from cells 2–4 and select[3] to select[11] from cells
            // 49–57, so the twelve answer texts sit on both sides of the numeric block.
            titleQuestionData[enumPoint].select[0] = values[2];
            titleQuestionData[enumPoint].select[1] = values[3];
            titleQuestionData[enumPoint].select[2] = values[4];
            titleQuestionData[enumPoint].select[3] = values[49];
            titleQuestionData[enumPoint].select[4] = values[50];
            titleQuestionData[enumPoint].select[5] = values[51];
            titleQuestionData[enumPoint].select[6] = values[52];
            titleQuestionData[enumPoint].select[7] = values[53];
            titleQuestionData[enumPoint].select[8] = values[54];
            titleQuestionData[enumPoint].select[9] = values[55];
            titleQuestionData[enumPoint].select[10] = values[56];
            titleQuestionData[enumPoint].select[11] = values[57];

            // next1 to next3 belong to the three answers; a blank cell gives -1.
            titleQuestionData[enumPoint].next1 = CheckCSVTextNumber(values[5]);
            titleQuestionData[enumPoint].next2 = CheckCSVTextNumber(values[6]);
            titleQuestionData[enumPoint].next3 = CheckCSVTextNumber(values[7]);

            // Three groups of 12 cells, one per answer, start at cells 8, 20 and 32: four skill
            // points, six item points, a magic name and a mercenary name. Group g reads cells 8 +
            // 12g to 19 + 12g, so group 2 reads 32–43. Point cells go through int.Parse and cannot
            // be blank.
            for (wcnt = 0; wcnt < 3; wcnt++)
            {
                titleQuestionData[enumPoint].skillpointA[wcnt] = int.Parse(values[8 + (wcnt * 12)]);
                titleQuestionData[enumPoint].skillpointB[wcnt] = int.Parse(values[9 + (wcnt * 12)]);
                titleQuestionData[enumPoint].skillpointC[wcnt] = int.Parse(values[10 + (wcnt * 12)]);
                titleQuestionData[enumPoint].skillpointD[wcnt] = int.Parse(values[11 + (wcnt * 12)]);
                titleQuestionData[enumPoint].itempointA[wcnt] = int.Parse(values[12 + (wcnt * 12)]);
                titleQuestionData[enumPoint].itempointB[wcnt] = int.Parse(values[13 + (wcnt * 12)]);
                titleQuestionData[enumPoint].itempointC[wcnt] = int.Parse(values[14 + (wcnt * 12)]);
                titleQuestionData[enumPoint].itempointD[wcnt] = int.Parse(values[15 + (wcnt * 12)]);
                titleQuestionData[enumPoint].itempointE[wcnt] = int.Parse(values[16 + (wcnt * 12)]);
                titleQuestionData[enumPoint].itempointF[wcnt] = int.Parse(values[17 + (wcnt * 12)]);
                titleQuestionData[enumPoint].getMagic[wcnt] = unitManager.GetMagicNumber(values[18 + (wcnt * 12)]);
                titleQuestionData[enumPoint].getMercenary[wcnt] = unitManager.GetCharactorNumber(values[19 + (wcnt * 12)]);
            }

            // Cell 44 is kept as text.
            titleQuestionData[enumPoint].voiceFileName = values[44];
            titleQuestionData[enumPoint].message[0] = string.Empty;
            // Message 0 (cell 45) prefixes each ⏎ piece with full-width spaces: with n non-space
            // characters the count is (30 − n) / 2 + 1, C# integer division truncating toward
            // zero. Example: n = 10 gives 11 spaces, n = 30 gives 1, n = 33 gives (−3)/2 + 1 = 0.
            // ASCII spaces are excluded from n but stay in the text. Pieces are joined with \r\n
            // between them and none after the last.
            string[] valueWords = values[45].Split('⏎');
            for (wcnt = 0; wcnt < valueWords.Length; wcnt++)
            {
                int sp1 = valueWords[wcnt].Length - valueWords[wcnt].Replace(" ", string.Empty).Length;
                int sp2 = valueWords[wcnt].Length - sp1;
                sp2 = (30 - sp2) / 2 + 1;
                if (sp2 >= 1)
                {
                    for (fcnt = 0; fcnt < sp2; fcnt++)
                    {
                        titleQuestionData[enumPoint].message[0] = titleQuestionData[enumPoint].message[0] + "　";
                    }
                }
                titleQuestionData[enumPoint].message[0] = titleQuestionData[enumPoint].message[0] + valueWords[wcnt];
                if (wcnt < valueWords.Length - 1)
                {
                    titleQuestionData[enumPoint].message[0] = titleQuestionData[enumPoint].message[0] + "\r\n";
                }
            }
            // Message 1 (cell 46) gets no padding; full-width commas become ASCII commas and the
            // pieces are joined with \r\n between them.
            titleQuestionData[enumPoint].message[1] = string.Empty;
            valueWords = values[46].Split('⏎');
            for (wcnt = 0; wcnt < valueWords.Length; wcnt++)
            {
                valueWords[wcnt] = valueWords[wcnt].Replace("，", ",");
                titleQuestionData[enumPoint].message[1] = titleQuestionData[enumPoint].message[1] + valueWords[wcnt];
                if (wcnt < valueWords.Length - 1)
                {
                    titleQuestionData[enumPoint].message[1] = titleQuestionData[enumPoint].message[1] + "\r\n";
                }
            }
            // Message 2 (cell 47) uses the same padding as message 0 and keeps full-width commas.
            titleQuestionData[enumPoint].message[2] = string.Empty;
            valueWords = values[47].Split('⏎');
            for (wcnt = 0; wcnt < valueWords.Length; wcnt++)
            {
                int sp1 = valueWords[wcnt].Length - valueWords[wcnt].Replace(" ", string.Empty).Length;
                int sp2 = valueWords[wcnt].Length - sp1;
                sp2 = (30 - sp2) / 2 + 1;
                if (sp2 >= 1)
                {
                    for (fcnt = 0; fcnt < sp2; fcnt++)
                    {
                        titleQuestionData[enumPoint].message[2] = titleQuestionData[enumPoint].message[2] + "　";
                    }
                }
                titleQuestionData[enumPoint].message[2] = titleQuestionData[enumPoint].message[2] + valueWords[wcnt];
                if (wcnt < valueWords.Length - 1)
                {
                    titleQuestionData[enumPoint].message[2] = titleQuestionData[enumPoint].message[2] + "\r\n";
                }
            }
            // Message 3 (cell 48) is padded like message 0 and also converts full-width commas;
            // the padding is computed before the replacement, which leaves the length unchanged.
            titleQuestionData[enumPoint].message[3] = string.Empty;
            valueWords = values[48].Split('⏎');
            for (wcnt = 0; wcnt < valueWords.Length; wcnt++)
            {
                int sp1 = valueWords[wcnt].Length - valueWords[wcnt].Replace(" ", string.Empty).Length;
                int sp2 = valueWords[wcnt].Length - sp1;
                sp2 = (30 - sp2) / 2 + 1;
                if (sp2 >= 1)
                {
                    for (fcnt = 0; fcnt < sp2; fcnt++)
                    {
                        titleQuestionData[enumPoint].message[3] = titleQuestionData[enumPoint].message[3] + "　";
                    }
                }
                valueWords[wcnt] = valueWords[wcnt].Replace("，", ",");
                titleQuestionData[enumPoint].message[3] = titleQuestionData[enumPoint].message[3] + valueWords[wcnt];
                if (wcnt < valueWords.Length - 1)
                {
                    titleQuestionData[enumPoint].message[3] = titleQuestionData[enumPoint].message[3] + "\r\n";
                }
            }

            enumPoint++;
        }

        titleQuestionDataCount = enumPoint;
        return (titleQuestionDataCount);
    }
    /************************************************************************************************************************/
    /*  ScenarioTitleQuestionRewardData　                                                                                     */
    /************************************************************************************************************************/
    public int ReadCSVData_TitleQuestionRewardData(string path)
    {
        // Fills titleQuestionRewardData with five 4×4 tables: two of skill numbers and three of
        // item IDs. Data rows form groups; a row whose cell 1 is a hyphen ends one group and
        // starts the next, and each group's rows go to the table at that group's position. It
        // always returns 1 and does not report the row count.
        int tcnt, fcnt, wcnt;
        int line;
        int linestart;
        int lineend;
        System.StringSplitOptions option = System.StringSplitOptions.RemoveEmptyEntries;
        TextAsset stage1_TSV = Resources.Load<TextAsset>(path);

        string[] lines = stage1_TSV.text.Split(new char[] { '\r', '\n' }, option);
        char[] split = new char[] { ',' };

        lineend = lines.Length;
        linestart = 0;
        int iMapNumber = 0;
        tcnt = fcnt = 0;
        line = 0;
        // Only the START/END row count is gathered here; no header or lookup pass follows, and
        // iMapNumber is simply the number of data rows.
        for (tcnt = 0; tcnt < lineend; tcnt++)
        {
            string[] values = lines[tcnt].Split(split, option);
            if (values.Length == 0)
            {
                continue;
            }
            if (fcnt == 0)
            {
                if (values[0] == "START" || values[0] == "start" || values[0] == "Start")
                {
                    fcnt = 1;
                    line = tcnt;
                    linestart = lines[tcnt].Split(split, option).Length;
                }
                else
                {
                    continue;
                }
            }
            else
            {
                if (values[0] == "END" || values[0] == "end" || values[0] == "End")
                {
                    break;
                }
                else
                {
                    iMapNumber++;
                }
            }
        }

        // Every slot starts at -1, so slots the file does not reach read as empty.
        titleQuestionRewardData = new GameCommon.TitleQuestionRewardData();
        titleQuestionRewardData.skillRewardA = new int[4, 4];
        titleQuestionRewardData.skillRewardB = new int[4, 4];
        titleQuestionRewardData.itemRewardA = new int[4, 4];
        titleQuestionRewardData.itemRewardB = new int[4, 4];
        titleQuestionRewardData.itemRewardC = new int[4, 4];
        for (fcnt = 0; fcnt < 4; fcnt++)
        {
            for (wcnt = 0; wcnt < 4; wcnt++)
            {
                titleQuestionRewardData.skillRewardA[fcnt, wcnt] = -1;
                titleQuestionRewardData.skillRewardB[fcnt, wcnt] = -1;
                titleQuestionRewardData.itemRewardA[fcnt, wcnt] = -1;
                titleQuestionRewardData.itemRewardB[fcnt, wcnt] = -1;
                titleQuestionRewardData.itemRewardC[fcnt, wcnt] = -1;
            }
        }

        // iFlag is the row within the current table and iPoint the table number: 0 skillRewardA, 1
        // skillRewardB, 2–4 itemRewardA to itemRewardC. Example: rows X, Y, a hyphen, then Z fill
        // skillRewardA rows 0 and 1 from X and Y and skillRewardB row 0 from Z. A group holds at
        // most four rows, the table height; rows after the fifth separator match no table and are
        // not stored.
        int iFlag = 0;
        int iPoint = 0;
        int iRet = 0;
        for (tcnt = 0; tcnt < iMapNumber; tcnt++)
        {
            string[] values = lines[line + tcnt + 1].Split(split, option);
            if (values.Length == 0)
            {
                continue;
            }
            if (values[0] == "END" || values[0] == "end" || values[0] == "End")
            {
                break;
            }
            if (values[1] == "-")
            {
                iFlag = 0;
                iPoint++;
            }
            else
            {
                if (iPoint == 0)
                {
                    // Cells 2–5 hold four names per row, resolved as skills for the first two
                    // tables and as item IDs for the last three, both through unitManager.
                    titleQuestionRewardData.skillRewardA[iFlag, 0] = unitManager.GetSkillNumber(values[2]);
                    titleQuestionRewardData.skillRewardA[iFlag, 1] = unitManager.GetSkillNumber(values[3]);
                    titleQuestionRewardData.skillRewardA[iFlag, 2] = unitManager.GetSkillNumber(values[4]);
                    titleQuestionRewardData.skillRewardA[iFlag, 3] = unitManager.GetSkillNumber(values[5]);
                }
                if (iPoint == 1)
                {
                    titleQuestionRewardData.skillRewardB[iFlag, 0] = unitManager.GetSkillNumber(values[2]);
                    titleQuestionRewardData.skillRewardB[iFlag, 1] = unitManager.GetSkillNumber(values[3]);
                    titleQuestionRewardData.skillRewardB[iFlag, 2] = unitManager.GetSkillNumber(values[4]);
                    titleQuestionRewardData.skillRewardB[iFlag, 3] = unitManager.GetSkillNumber(values[5]);
                }
                if (iPoint == 2)
                {
                    titleQuestionRewardData.itemRewardA[iFlag, 0] = unitManager.GetItemID(values[2]);
                    titleQuestionRewardData.itemRewardA[iFlag, 1] = unitManager.GetItemID(values[3]);
                    titleQuestionRewardData.itemRewardA[iFlag, 2] = unitManager.GetItemID(values[4]);
                    titleQuestionRewardData.itemRewardA[iFlag, 3] = unitManager.GetItemID(values[5]);
                }
                if (iPoint == 3)
                {
                    titleQuestionRewardData.itemRewardB[iFlag, 0] = unitManager.GetItemID(values[2]);
                    titleQuestionRewardData.itemRewardB[iFlag, 1] = unitManager.GetItemID(values[3]);
                    titleQuestionRewardData.itemRewardB[iFlag, 2] = unitManager.GetItemID(values[4]);
                    titleQuestionRewardData.itemRewardB[iFlag, 3] = unitManager.GetItemID(values[5]);
                }
                if (iPoint == 4)
                {
                    titleQuestionRewardData.itemRewardC[iFlag, 0] = unitManager.GetItemID(values[2]);
                    titleQuestionRewardData.itemRewardC[iFlag, 1] = unitManager.GetItemID(values[3]);
                    titleQuestionRewardData.itemRewardC[iFlag, 2] = unitManager.GetItemID(values[4]);
                    titleQuestionRewardData.itemRewardC[iFlag, 3] = unitManager.GetItemID(values[5]);
                }
                iFlag++;
                iRet++;
            }
        }

        return (1);
    }

    /************************************************************************************************************************/
    /*  ScenarioEndingData　                                                                                                */
    /************************************************************************************************************************/
    public int ReadCSVData_EndingData(string path)
    {
        // Parses ending definitions into endingData: identifiers and conditions in cells 1–12,
        // then up to eight text pieces for each of four text sets. Initialize calls it once, and
        // EndingMain_Initialize passes the array to the ending controller.
        int tcnt, fcnt, wcnt;
        int line;
        int linestart;
        int lineend;
        System.StringSplitOptions option = System.StringSplitOptions.RemoveEmptyEntries;
        TextAsset stage1_TSV = Resources.Load<TextAsset>(path);

        string[] lines = stage1_TSV.text.Split(new char[] { '\r', '\n' }, option);
        char[] split = new char[] { ',' };

        lineend = lines.Length;
        linestart = 0;
        endingDataCount = 0;
        tcnt = fcnt = 0;
        line = 0;
        for (tcnt = 0; tcnt < lineend; tcnt++)
        {
            string[] values = lines[tcnt].Split(split, option);
            if (values.Length == 0)
            {
                continue;
            }
            if (fcnt == 0)
            {
                if (values[0] == "START" || values[0] == "start" || values[0] == "Start")
                {
                    fcnt = 1;
                    line = tcnt;
                    linestart = lines[tcnt].Split(split, option).Length;
                }
                else
                {
                    continue;
                }
            }
            else
            {
                if (values[0] == "END" || values[0] == "end" || values[0] == "End")
                {
                    break;
                }
                else
                {
                    endingDataCount++;
                }
            }
        }
        endingData = new GameCommon.EndingData[endingDataCount];

        //項目名一覧
        List<string> dataname = new List<string>();
        List<string>[] dataenum = new List<string>[linestart];
        int[] enumcount = new int[linestart];

        //項目名を取り出す
        string[] values2 = lines[line].Split(split, option);
        for (tcnt = 0; tcnt < linestart; tcnt++)
        {
            dataname.Add(values2[tcnt]);
            dataenum[tcnt] = new List<string>();
            enumcount[tcnt] = 0;
        }

        //ENUMの一覧表を拾ってくる
        int enumtop = -1;
        for (tcnt = 0; tcnt < lines.Length; tcnt++)
        {
            string[] valuestemp = lines[tcnt].Split(split, option);
            if (valuestemp.Length == 0)
            {
                continue;
            }
            if (valuestemp[0] == "ENUMTOP")
            {
                enumtop = tcnt;
                break;
            }
        }
        if (enumtop > 0)
        {
            for (tcnt = 0; tcnt < linestart; tcnt++)
            {
                for (fcnt = enumtop; fcnt < line; fcnt++)
                {
                    string[] valuestemp = lines[fcnt].Split(split, option);
                    if (valuestemp.Length == 0)
                    {
                        continue;
                    }
                    if (valuestemp[0] == "START" || valuestemp[0] == "start" || valuestemp[0] == "Start")
                    {
                        break;
                    }
                    if (valuestemp[0] == "ENUM" || valuestemp[0] == "SELFLIST" || valuestemp[0] == "STRING")
                    {
                        if (dataname[tcnt] == valuestemp[1])
                        {
                            if (valuestemp[0] == "ENUM")
                            {
                                int valLength = lines[fcnt].Split(split, option).Length;
                                valLength = valLength - 2;
                                for (wcnt = 0; wcnt < valLength; wcnt++)
                                {
                                    dataenum[tcnt].Add(valuestemp[2 + wcnt]);
                                    enumcount[tcnt]++;
                                }
                            }
                            else if (valuestemp[0] == "SELFLIST")
                            {
                                int listnum = 0;
                                for (wcnt = 0; wcnt < linestart; wcnt++)
                                {
                                    if (dataname[wcnt] == valuestemp[2])
                                    {
                                        listnum = wcnt;
                                        break;
                                    }
                                }
                                for (wcnt = 0; wcnt < endingDataCount; wcnt++)
                                {
                                    valuestemp = lines[line + wcnt + 1].Split(split, option);
                                    if (valuestemp.Length == 0)
                                    {
                                        continue;
                                    }
                                    dataenum[tcnt].Add(valuestemp[listnum]);
                                    enumcount[tcnt]++;
                                }
                            }
                            else
                            {
                                enumcount[tcnt] = -1;
                            }
                        }
                    }
                }
            }
        }

        //1行ずつのデータ
        int enumPoint = 0;
        // Rows with fewer than 10 cells are skipped; kept rows are read up to cell 46, so they
        // need 47 cells. Cell 2 is not read.
        for (tcnt = 0; tcnt < endingDataCount; tcnt++)
        {
            string[] values = lines[line + tcnt + 1].Split(split, option);
            if (values.Length == 0)
            {
                continue;
            }
            if (values.Length < 10)
            {
                continue;
            }
            if (values[0] == "END" || values[0] == "end" || values[0] == "End")
            {
                break;
            }
            endingData[enumPoint] = new GameCommon.EndingData();

            // Cells 6, 7, 11 and 12 are positions in their columns' lookup lists; cells 1 and 8–10
            // are plain numbers, -1 when blank; cells 4 and 5 are a character and a class name
            // resolved through unitManager.
            endingData[enumPoint].endingNumber          = CheckCSVTextNumber(values[1]);
            endingData[enumPoint].paintName             = values[3];
            endingData[enumPoint].charactorID           = unitManager.GetCharactorNumber(values[4]);
            endingData[enumPoint].classID               = unitManager.GetClassNumber(values[5]);
            endingData[enumPoint].bgNumber[0]           = CheckCSVParam(values[6], dataenum[6]);
            endingData[enumPoint].bgNumber[1]           = CheckCSVParam(values[7], dataenum[7]);
            endingData[enumPoint].talkID                = CheckCSVTextNumber(values[8]);
            endingData[enumPoint].flag1                 = CheckCSVTextNumber(values[9]);
            endingData[enumPoint].flag2                 = CheckCSVTextNumber(values[10]);
            endingData[enumPoint].killCount             = CheckCSVParam(values[11], dataenum[11]);
            endingData[enumPoint].withdraw              = CheckCSVParam(values[12], dataenum[12]);
            //文章はいずれも改行有(要改行処理)
            //wcntは行数
            endingData[enumPoint].endingText_Jp = new string[2, 8];
            // Cells 13–20 fill endingText_Jp. A hyphen or full-width hyphen-minus stores empty
            // text in both rows; anything else is joined from its ⏎ pieces with \r\n after each
            // and stored identically in row 0 and row 1. wcnt counts the non-filler cells wherever
            // they sit, so cells A, -, B, C followed by four hyphens give textCount[0] = 3.
            wcnt = 0;
            for (fcnt = 0; fcnt < 8; fcnt++)
            {
                if (values[13 + fcnt] == "-" || values[13 + fcnt] == "－" || values[13 + fcnt] == string.Empty)
                {
                    endingData[enumPoint].endingText_Jp[0, fcnt] = string.Empty;
                    endingData[enumPoint].endingText_Jp[1, fcnt] = string.Empty;
                }
                else
                {
                    endingData[enumPoint].endingText_Jp[0, fcnt] = string.Empty;
                    string[] valueWords = values[13 + fcnt].Split('⏎');
                    for (int sp = 0; sp < valueWords.Length; sp++)
                    {
                        endingData[enumPoint].endingText_Jp[0, fcnt] = endingData[enumPoint].endingText_Jp[0, fcnt] + valueWords[sp] + "\r\n";
                    }
                    endingData[enumPoint].endingText_Jp[1, fcnt] = string.Empty;
                    valueWords = values[13 + fcnt].Split('⏎');
                    for (int sp = 0; sp < valueWords.Length; sp++)
                    {
                        endingData[enumPoint].endingText_Jp[1, fcnt] = endingData[enumPoint].endingText_Jp[1, fcnt] + valueWords[sp] + "\r\n";
                    }
                    wcnt++;
                }
            }
            endingData[enumPoint].textCount[0] = wcnt;
            // endingText_En uses cells 21–28 in the same way and also converts full-width commas;
            // its count goes to textCount[1].
            endingData[enumPoint].endingText_En = new string[2, 8];
            wcnt = 0;
            for (fcnt = 0; fcnt < 8; fcnt++)
            {
                if (values[21 + fcnt] == "-" || values[21 + fcnt] == "－" || values[21 + fcnt] == string.Empty)
                {
                    endingData[enumPoint].endingText_En[0, fcnt] = string.Empty;
                    endingData[enumPoint].endingText_En[1, fcnt] = string.Empty;
                }
                else
                {
                    endingData[enumPoint].endingText_En[0, fcnt] = string.Empty;
                    string[] valueWords = values[21 + fcnt].Split('⏎');
                    for (int sp = 0; sp < valueWords.Length; sp++)
                    {
                        valueWords[sp] = valueWords[sp].Replace("，", ",");
                        endingData[enumPoint].endingText_En[0, fcnt] = endingData[enumPoint].endingText_En[0, fcnt] + valueWords[sp] + "\r\n";
                    }
                    endingData[enumPoint].endingText_En[1, fcnt] = string.Empty;
                    valueWords = values[21 + fcnt].Split('⏎');
                    for (int sp = 0; sp < valueWords.Length; sp++)
                    {
                        valueWords[sp] = valueWords[sp].Replace("，", ",");
                        endingData[enumPoint].endingText_En[1, fcnt] = endingData[enumPoint].endingText_En[1, fcnt] + valueWords[sp] + "\r\n";
                    }
                    wcnt++;
                }
            }
            endingData[enumPoint].textCount[1] = wcnt;
            // endingText_Ch reads cells 31–38, so cells 29 and 30 belong to no text set; commas
            // stay as written, and the count goes to textCount[2].
            endingData[enumPoint].endingText_Ch = new string[2, 8];
            wcnt = 0;
            for (fcnt = 0; fcnt < 8; fcnt++)
            {
                if (values[31 + fcnt] == "-" || values[31 + fcnt] == "－" || values[31 + fcnt] == string.Empty)
                {
                    endingData[enumPoint].endingText_Ch[0, fcnt] = string.Empty;
                    endingData[enumPoint].endingText_Ch[1, fcnt] = string.Empty;
                }
                else
                {
                    endingData[enumPoint].endingText_Ch[0, fcnt] = string.Empty;
                    string[] valueWords = values[31 + fcnt].Split('⏎');
                    for (int sp = 0; sp < valueWords.Length; sp++)
                    {
                        endingData[enumPoint].endingText_Ch[0, fcnt] = endingData[enumPoint].endingText_Ch[0, fcnt] + valueWords[sp] + "\r\n";
                    }
                    endingData[enumPoint].endingText_Ch[1, fcnt] = string.Empty;
                    valueWords = values[31 + fcnt].Split('⏎');
                    for (int sp = 0; sp < valueWords.Length; sp++)
                    {
                        endingData[enumPoint].endingText_Ch[1, fcnt] = endingData[enumPoint].endingText_Ch[1, fcnt] + valueWords[sp] + "\r\n";
                    }
                    wcnt++;
                }
            }
            endingData[enumPoint].textCount[2] = wcnt;

            // endingText_Ko reads cells 39–46 with full-width commas converted; the count goes to
            // textCount[3].
            endingData[enumPoint].endingText_Ko = new string[2, 8];
            wcnt = 0;
            for (fcnt = 0; fcnt < 8; fcnt++)
            {
                if (values[39 + fcnt] == "-" || values[39 + fcnt] == "－" || values[39 + fcnt] == string.Empty)
                {
                    endingData[enumPoint].endingText_Ko[0, fcnt] = string.Empty;
                    endingData[enumPoint].endingText_Ko[1, fcnt] = string.Empty;
                }
                else
                {
                    endingData[enumPoint].endingText_Ko[0, fcnt] = string.Empty;
                    string[] valueWords = values[39 + fcnt].Split('⏎');
                    for (int sp = 0; sp < valueWords.Length; sp++)
                    {
                        valueWords[sp] = valueWords[sp].Replace("，", ",");
                        endingData[enumPoint].endingText_Ko[0, fcnt] = endingData[enumPoint].endingText_Ko[0, fcnt] + valueWords[sp] + "\r\n";
                    }
                    endingData[enumPoint].endingText_Ko[1, fcnt] = string.Empty;
                    valueWords = values[39 + fcnt].Split('⏎');
                    for (int sp = 0; sp < valueWords.Length; sp++)
                    {
                        valueWords[sp] = valueWords[sp].Replace("，", ",");
                        endingData[enumPoint].endingText_Ko[1, fcnt] = endingData[enumPoint].endingText_Ko[1, fcnt] + valueWords[sp] + "\r\n";
                    }
                    wcnt++;
                }
            }
            endingData[enumPoint].textCount[3] = wcnt;


            enumPoint++;
        }

        endingDataCount = enumPoint;
        return (endingDataCount);
    }
    /************************************************************************************************************************/
    /*  ScenarioItemShopData　                                                                                              */
    /************************************************************************************************************************/
    public int ReadCSVData_ItemShopData(string path)
    {
        // Parses shop definitions into itemShopData: the category and scenario each shop belongs
        // to, buy and sell rates, and a row of marks choosing the items on sale. Initialize calls
        // it once; Start may then replace entries from JSON files, and InterMissionMain receives
        // the array.
        int tcnt, fcnt, wcnt;
        int line;
        int linestart;
        int lineend;
        System.StringSplitOptions option = System.StringSplitOptions.RemoveEmptyEntries;
        TextAsset stage1_TSV = Resources.Load<TextAsset>(path);

        string[] lines = stage1_TSV.text.Split(new char[] { '\r', '\n' }, option);
        char[] split = new char[] { ',' };

        lineend = lines.Length;
        linestart = 0;
        itemShopDataCount = 0;
        tcnt = fcnt = 0;
        line = 0;
        for (tcnt = 0; tcnt < lineend; tcnt++)
        {
            string[] values = lines[tcnt].Split(split, option);
            if (values.Length == 0)
            {
                continue;
            }
            if (fcnt == 0)
            {
                if (values[0] == "START" || values[0] == "start" || values[0] == "Start")
                {
                    fcnt = 1;
                    line = tcnt;
                    linestart = lines[tcnt].Split(split, option).Length;
                }
                else
                {
                    continue;
                }
            }
            else
            {
                if (values[0] == "END" || values[0] == "end" || values[0] == "End")
                {
                    break;
                }
                else
                {
                    itemShopDataCount++;
                }
            }
        }
        itemShopData = new GameCommon.ItemShopData[itemShopDataCount];

        //項目名一覧
        List<string> dataname = new List<string>();
        List<string>[] dataenum = new List<string>[linestart];
        int[] enumcount = new int[linestart];

        //項目名を取り出す
        string[] values2 = lines[line].Split(split, option);
        for (tcnt = 0; tcnt < linestart; tcnt++)
        {
            dataname.Add(values2[tcnt]);
            dataenum[tcnt] = new List<string>();
            enumcount[tcnt] = 0;
        }


        //ENUMの一覧表を拾ってくる
        int enumtop = -1;
        for (tcnt = 0; tcnt < lines.Length; tcnt++)
        {
            string[] valuestemp = lines[tcnt].Split(split, option);
            if (valuestemp.Length == 0)
            {
                continue;
            }
            if (valuestemp[0] == "ENUMTOP")
            {
                enumtop = tcnt;
                break;
            }
        }

        if (enumtop > 0)
        {
            for (tcnt = 0; tcnt < linestart; tcnt++)
            {
                for (fcnt = enumtop; fcnt < line; fcnt++)
                {
                    string[] valuestemp = lines[fcnt].Split(split, option);
                    if (valuestemp.Length == 0)
                    {
                        continue;
                    }
                    if (valuestemp[0] == "START" || valuestemp[0] == "start" || valuestemp[0] == "Start")
                    {
                        break;
                    }
                    if (valuestemp[0] == "ENUM" || valuestemp[0] == "SELFLIST" || valuestemp[0] == "STRING")
                    {
                        if (dataname[tcnt] == valuestemp[1])
                        {
                            if (valuestemp[0] == "ENUM")
                            {
                                int valLength = lines[fcnt].Split(split, option).Length;
                                valLength = valLength - 2;
                                for (wcnt = 0; wcnt < valLength; wcnt++)
                                {
                                    dataenum[tcnt].Add(valuestemp[2 + wcnt]);
                                    enumcount[tcnt]++;
                                }
                            }
                            else if (valuestemp[0] == "SELFLIST")
                            {
                                int listnum = 0;
                                for (wcnt = 0; wcnt < linestart; wcnt++)
                                {
                                    if (dataname[wcnt] == valuestemp[2])
                                    {
                                        listnum = wcnt;
                                        break;
                                    }
                                }
                                for (wcnt = 0; wcnt < itemShopDataCount; wcnt++)
                                {
                                    valuestemp = lines[line + wcnt + 1].Split(split, option);
                                    if (valuestemp.Length == 0)
                                    {
                                        continue;
                                    }
                                    dataenum[tcnt].Add(valuestemp[listnum]);
                                    enumcount[tcnt]++;
                                }
                            }
                            else
                            {
                                enumcount[tcnt] = -1;
                            }
                        }
                    }
                }
            }
        }

        //1行ずつのデータ
        int enumPoint = 0;
        // There is no minimum cell check here; kept rows are read up to cell 132, so they need 133
        // cells. Cell 3 is not read.
        for (tcnt = 0; tcnt < itemShopDataCount; tcnt++)
        {
            string[] values = lines[line + tcnt + 1].Split(split, option);
            if (values.Length == 0)
            {
                continue;
            }
            if (values[0] == "END" || values[0] == "end" || values[0] == "End")
            {
                break;
            }
            itemShopData[enumPoint] = new GameCommon.ItemShopData();
            itemShopData[enumPoint].shopItemList = new int[128];
            itemShopData[enumPoint].category = int.Parse(values[1]);
            itemShopData[enumPoint].scenarioNumber = int.Parse(values[2]);
            itemShopData[enumPoint].buyRate = int.Parse(values[4]);
            itemShopData[enumPoint].sellRate = int.Parse(values[5]);
            // All 128 slots start at -1. Cells 6–132 hold 127 marks; ●, 〇, 1 or １ at cell 6 + k
            // appends item number k + 1. Example: marks only at cells 6 and 9 give 1, 4, then -1
            // in every other slot. With 127 marks and 128 slots the last slot always stays -1.
            for (fcnt = 0; fcnt < 128; fcnt++)
            {
                itemShopData[enumPoint].shopItemList[fcnt] = -1;
            }
            wcnt = 0;
            for (fcnt = 0; fcnt < 127; fcnt++)
            {
                if (values[6 + fcnt] == "●" || values[6 + fcnt] == "〇" || values[6 + fcnt] == "1" || values[6 + fcnt] == "１")
                {
                    itemShopData[enumPoint].shopItemList[wcnt] = (fcnt + 1);
                    wcnt++;
                }
            }

            enumPoint++;
        }

        itemShopDataCount = enumPoint;
        return (itemShopDataCount);
    }

    /************************************************************************************************************************/
    /*  ScenarioInfomationMessageData　                                                                               　　 */
    /************************************************************************************************************************/
    public int ReadCSVData_InfomationMessageData(string path)
    {
        // Parses system message texts into infomationMessageData; Initialize calls it once and
        // publishes the array through StData.infomationMessageData. Each row holds a window number
        // in cell 2 and four sets of five texts.
        int tcnt, fcnt, wcnt;
        int line;
        int linestart;
        int lineend;
        System.StringSplitOptions option = System.StringSplitOptions.RemoveEmptyEntries;
        TextAsset stage1_TSV = Resources.Load<TextAsset>(path);

        string[] lines = stage1_TSV.text.Split(new char[] { '\r', '\n' }, option);
        char[] split = new char[] { ',' };

        lineend = lines.Length;
        linestart = 0;
        infomationMessageDataCount = 0;
        tcnt = fcnt = 0;
        line = 0;
        for (tcnt = 0; tcnt < lineend; tcnt++)
        {
            string[] values = lines[tcnt].Split(split, option);
            if (values.Length == 0)
            {
                continue;
            }
            if (fcnt == 0)
            {
                if (values[0] == "START" || values[0] == "start" || values[0] == "Start")
                {
                    fcnt = 1;
                    line = tcnt;
                    linestart = lines[tcnt].Split(split, option).Length;
                }
                else
                {
                    continue;
                }
            }
            else
            {
                if (values[0] == "END" || values[0] == "end" || values[0] == "End")
                {
                    break;
                }
                else
                {
                    infomationMessageDataCount++;
                }
            }
        }
        infomationMessageData = new GameCommon.InfomationMessageData[infomationMessageDataCount];

        //項目名一覧
        List<string> dataname = new List<string>();
        List<string>[] dataenum = new List<string>[linestart];
        int[] enumcount = new int[linestart];

        //項目名を取り出す
        string[] values2 = lines[line].Split(split, option);
        for (tcnt = 0; tcnt < linestart; tcnt++)
        {
            dataname.Add(values2[tcnt]);
            dataenum[tcnt] = new List<string>();
            enumcount[tcnt] = 0;
        }


        //ENUMの一覧表を拾ってくる
        int enumtop = -1;
        for (tcnt = 0; tcnt < lines.Length; tcnt++)
        {
            string[] valuestemp = lines[tcnt].Split(split, option);
            if (valuestemp.Length == 0)
            {
                continue;
            }
            if (valuestemp[0] == "ENUMTOP")
            {
                enumtop = tcnt;
                break;
            }
        }

        if (enumtop > 0)
        {
            for (tcnt = 0; tcnt < linestart; tcnt++)
            {
                for (fcnt = enumtop; fcnt < line; fcnt++)
                {
                    string[] valuestemp = lines[fcnt].Split(split, option);
                    if (valuestemp.Length == 0)
                    {
                        continue;
                    }
                    if (valuestemp[0] == "START" || valuestemp[0] == "start" || valuestemp[0] == "Start")
                    {
                        break;
                    }
                    if (valuestemp[0] == "ENUM" || valuestemp[0] == "SELFLIST" || valuestemp[0] == "STRING")
                    {
                        if (dataname[tcnt] == valuestemp[1])
                        {
                            if (valuestemp[0] == "ENUM")
                            {
                                int valLength = lines[fcnt].Split(split, option).Length;
                                valLength = valLength - 2;
                                for (wcnt = 0; wcnt < valLength; wcnt++)
                                {
                                    dataenum[tcnt].Add(valuestemp[2 + wcnt]);
                                    enumcount[tcnt]++;
                                }
                            }
                            else if (valuestemp[0] == "SELFLIST")
                            {
                                int listnum = 0;
                                for (wcnt = 0; wcnt < linestart; wcnt++)
                                {
                                    if (dataname[wcnt] == valuestemp[2])
                                    {
                                        listnum = wcnt;
                                        break;
                                    }
                                }
                                for (wcnt = 0; wcnt < infomationMessageDataCount; wcnt++)
                                {
                                    valuestemp = lines[line + wcnt + 1].Split(split, option);
                                    if (valuestemp.Length == 0)
                                    {
                                        continue;
                                    }
                                    dataenum[tcnt].Add(valuestemp[listnum]);
                                    enumcount[tcnt]++;
                                }
                            }
                            else
                            {
                                enumcount[tcnt] = -1;
                            }
                        }
                    }
                }
            }
        }

        //1行ずつのデータ
        int enumPoint = 0;
        for (tcnt = 0; tcnt < infomationMessageDataCount; tcnt++)
        {
            string[] values = lines[line + tcnt + 1].Split(split, option);
            if (values.Length == 0)
            {
                continue;
            }
            if (values[0] == "END" || values[0] == "end" || values[0] == "End")
            {
                break;
            }
            // messageText[set, i]: set 0 from cells 3–7, set 1 from cells 8–12 with full-width
            // commas converted, set 2 from cells 14–18 (cell 13 is not read), set 3 from cells
            // 19–23 with conversion. Rows need 24 cells, and cells are stored as written, ⏎
            // included.
            infomationMessageData[enumPoint] = new GameCommon.InfomationMessageData();
            infomationMessageData[enumPoint].messageText = new string[4, 5];
            infomationMessageData[enumPoint].windowNumber = int.Parse(values[2]);
            infomationMessageData[enumPoint].messageText[0, 0] = values[3];
            infomationMessageData[enumPoint].messageText[0, 1] = values[4];
            infomationMessageData[enumPoint].messageText[0, 2] = values[5];
            infomationMessageData[enumPoint].messageText[0, 3] = values[6];
            infomationMessageData[enumPoint].messageText[0, 4] = values[7];
            infomationMessageData[enumPoint].messageText[1, 0] = values[8].Replace("，", ",");
            infomationMessageData[enumPoint].messageText[1, 1] = values[9].Replace("，", ",");
            infomationMessageData[enumPoint].messageText[1, 2] = values[10].Replace("，", ",");
            infomationMessageData[enumPoint].messageText[1, 3] = values[11].Replace("，", ",");
            infomationMessageData[enumPoint].messageText[1, 4] = values[12].Replace("，", ",");
            infomationMessageData[enumPoint].messageText[2, 0] = values[14];
            infomationMessageData[enumPoint].messageText[2, 1] = values[15];
            infomationMessageData[enumPoint].messageText[2, 2] = values[16];
            infomationMessageData[enumPoint].messageText[2, 3] = values[17];
            infomationMessageData[enumPoint].messageText[2, 4] = values[18];
            infomationMessageData[enumPoint].messageText[3, 0] = values[19].Replace("，", ",");
            infomationMessageData[enumPoint].messageText[3, 1] = values[20].Replace("，", ",");
            infomationMessageData[enumPoint].messageText[3, 2] = values[21].Replace("，", ",");
            infomationMessageData[enumPoint].messageText[3, 3] = values[22].Replace("，", ",");
            infomationMessageData[enumPoint].messageText[3, 4] = values[23].Replace("，", ",");
            enumPoint++;
        }

        infomationMessageDataCount = enumPoint;
        return (infomationMessageDataCount);
    }

    /************************************************************************************************************************/
    /*  ScenarioGameSystemWordData                                                                                          */
    /************************************************************************************************************************/
    public int ReadCSVData_GameSystemWordData(string path)
    {
        // Parses word entries into gameSystemWordData, published by Initialize through
        // StData.gameSystemWordData. Each row gives a window number in cell 2 and four words from
        // cells 3, 4, 6 and 7; cell 5 is not read, so rows need 8 cells.
        int tcnt, fcnt, wcnt;
        int line;
        int linestart;
        int lineend;
        System.StringSplitOptions option = System.StringSplitOptions.RemoveEmptyEntries;
        TextAsset stage1_TSV = Resources.Load<TextAsset>(path);

        string[] lines = stage1_TSV.text.Split(new char[] { '\r', '\n' }, option);
        char[] split = new char[] { ',' };

        lineend = lines.Length;
        linestart = 0;
        gameSystemWordDataCount = 0;
        tcnt = fcnt = 0;
        line = 0;
        for (tcnt = 0; tcnt < lineend; tcnt++)
        {
            string[] values = lines[tcnt].Split(split, option);
            if (values.Length == 0)
            {
                continue;
            }
            if (fcnt == 0)
            {
                if (values[0] == "START" || values[0] == "start" || values[0] == "Start")
                {
                    fcnt = 1;
                    line = tcnt;
                    linestart = lines[tcnt].Split(split, option).Length;
                }
                else
                {
                    continue;
                }
            }
            else
            {
                if (values[0] == "END" || values[0] == "end" || values[0] == "End")
                {
                    break;
                }
                else
                {
                    gameSystemWordDataCount++;
                }
            }
        }
        gameSystemWordData = new GameCommon.GameSystemWordData[gameSystemWordDataCount];

        //項目名一覧
        List<string> dataname = new List<string>();
        List<string>[] dataenum = new List<string>[linestart];
        int[] enumcount = new int[linestart];

        //項目名を取り出す
        string[] values2 = lines[line].Split(split, option);
        for (tcnt = 0; tcnt < linestart; tcnt++)
        {
            dataname.Add(values2[tcnt]);
            dataenum[tcnt] = new List<string>();
            enumcount[tcnt] = 0;
        }


        //ENUMの一覧表を拾ってくる
        int enumtop = -1;
        for (tcnt = 0; tcnt < lines.Length; tcnt++)
        {
            string[] valuestemp = lines[tcnt].Split(split, option);
            if (valuestemp.Length == 0)
            {
                continue;
            }
            if (valuestemp[0] == "ENUMTOP")
            {
                enumtop = tcnt;
                break;
            }
        }

        if (enumtop > 0)
        {
            for (tcnt = 0; tcnt < linestart; tcnt++)
            {
                for (fcnt = enumtop; fcnt < line; fcnt++)
                {
                    string[] valuestemp = lines[fcnt].Split(split, option);
                    if (valuestemp.Length == 0)
                    {
                        continue;
                    }
                    if (valuestemp[0] == "START" || valuestemp[0] == "start" || valuestemp[0] == "Start")
                    {
                        break;
                    }
                    if (valuestemp[0] == "ENUM" || valuestemp[0] == "SELFLIST" || valuestemp[0] == "STRING")
                    {
                        if (dataname[tcnt] == valuestemp[1])
                        {
                            if (valuestemp[0] == "ENUM")
                            {
                                int valLength = lines[fcnt].Split(split, option).Length;
                                valLength = valLength - 2;
                                for (wcnt = 0; wcnt < valLength; wcnt++)
                                {
                                    dataenum[tcnt].Add(valuestemp[2 + wcnt]);
                                    enumcount[tcnt]++;
                                }
                            }
                            else if (valuestemp[0] == "SELFLIST")
                            {
                                int listnum = 0;
                                for (wcnt = 0; wcnt < linestart; wcnt++)
                                {
                                    if (dataname[wcnt] == valuestemp[2])
                                    {
                                        listnum = wcnt;
                                        break;
                                    }
                                }
                                for (wcnt = 0; wcnt < gameSystemWordDataCount; wcnt++)
                                {
                                    valuestemp = lines[line + wcnt + 1].Split(split, option);
                                    if (valuestemp.Length == 0)
                                    {
                                        continue;
                                    }
                                    dataenum[tcnt].Add(valuestemp[listnum]);
                                    enumcount[tcnt]++;
                                }
                            }
                            else
                            {
                                enumcount[tcnt] = -1;
                            }
                        }
                    }
                }
            }
        }

        //1行ずつのデータ
        int enumPoint = 0;
        for (tcnt = 0; tcnt < gameSystemWordDataCount; tcnt++)
        {
            string[] values = lines[line + tcnt + 1].Split(split, option);
            if (values.Length == 0)
            {
                continue;
            }
            if (values[0] == "END" || values[0] == "end" || values[0] == "End")
            {
                break;
            }
            gameSystemWordData[enumPoint] = new GameCommon.GameSystemWordData();
            gameSystemWordData[enumPoint].worddata = new string[4];
            gameSystemWordData[enumPoint].windowNumber = int.Parse(values[2]);
            gameSystemWordData[enumPoint].worddata[0] = values[3];
            gameSystemWordData[enumPoint].worddata[1] = values[4];
            gameSystemWordData[enumPoint].worddata[2] = values[6];
            gameSystemWordData[enumPoint].worddata[3] = values[7];

            enumPoint++;
        }

        gameSystemWordDataCount = enumPoint;
        return (gameSystemWordDataCount);
    }

    #endregion

    #region ゲームモード用csv読み込み関数
    /************************************************************************************************************************/
    /*  ゲームシステムモード用csv読み込み												                                    */
    /*  返値：なし																											*/
    /************************************************************************************************************************/
    public void SelectGameSystemMode(int gameselect, int flag)
    {
        // Loads the data set for one game selection: unit list, event messages, event script and
        // terrain, handing the unit list to unitManager and calling windowManager.SetMessageData
        // after the event messages are in StData. Selections 1 and 3 load the files without a
        // suffix and 2 those ending in 2; any other value does nothing. With flag 1 the game work
        // is also reset through SetGameSystemMode with scenario 1, and selection 3 resets as
        // selection 1.
        switch (gameselect)
        {
            case 1:
            case 3:
                ReadCSVData_ScenarioUnitList("csv/unitList");
                unitManager.SetScenarioUnitList(scenarioUnitList, scenarioUnitListCount);
                ReadCSVData_EventMessageData("eventMessage");
                // bootOption 100 swaps only the event script for the demo variant; the other files
                // are the same.
                if (StDebug.bootOption == 100)
                {
                    ReadCSVData_EventScriptData("csv/demoScript");
                }
                else
                {
                    ReadCSVData_EventScriptData("csv/eventScript");
                }
                ReadCSVData_MapTerrainData("csv/mapTerrain");
                windowManager.SetMessageData();
                if (flag == 1)
                {
                    SetGameSystemMode(0, 1, 1);
                }
                break;
            case 2:
                ReadCSVData_ScenarioUnitList("csv/unitList2");
                unitManager.SetScenarioUnitList(scenarioUnitList, scenarioUnitListCount);
                ReadCSVData_EventMessageData("eventMessage2");
                if (StDebug.bootOption == 100)
                {
                    ReadCSVData_EventScriptData("csv/demoScript2");
                }
                else
                {
                    ReadCSVData_EventScriptData("csv/eventScript2");
                }
                ReadCSVData_MapTerrainData("csv/mapTerrain2");
                windowManager.SetMessageData();
                if (flag == 1)
                {
                    SetGameSystemMode(0, 2, 1);
                }
                break;
            default:
                break;
        }
    }


    /************************************************************************************************************************/
    /*  ゲームシステムモード設定	                                                                                        */
    /*  返値：なし																											*/
    /************************************************************************************************************************/
    public void SetGameSystemMode(int mode, int gameselect, int scenarionumber)
    {
        // Prepares gameSystemWork for a new run: selection and scenario come from the arguments;
        // route index, scenario index, sysData0_USEDLC to sysData3 (sysData1 collects elapsed
        // seconds in Update), BGM numbers and cursor go to 0 and money to 5000. Flags, route
        // slots, item stock and back log are left as they are; InitializeGameSystemData clears
        // those. Mode 0 also calls unitManager.SetUnitList.
        gameSystemWork.gameSelect = gameselect;
        gameSystemWork.scenarioNumber = scenarionumber;

        gameSystemWork.scenarioRouteIndex = 0;
        gameSystemWork.scenarioIndex = 0;
        gameSystemWork.sysData0_USEDLC = 0;
        gameSystemWork.sysData1 = 0;
        gameSystemWork.sysData2 = 0;
        gameSystemWork.sysData3 = 0;
        gameSystemWork.BGMNumber = 0;
        gameSystemWork.BGMPlayer = 0;
        gameSystemWork.BGMEnemy = 0;
        if (gameselect == 1)
        {
            gameSystemWork.money = 5000;
        }
        else
        {
            gameSystemWork.money = 5000;
        }
        gameSystemWork.mapCursol_X = 0;
        gameSystemWork.mapCursol_Y = 0;
        if (mode == 0)
        {
            unitManager.SetUnitList(1000, 0, null, 0);
        }
    }

    /************************************************************************************************************************/
    /*  ゲームシステム用ワークの初期化			                                                                                        */
    /*  引数：なし																											*/
    /*  返値：なし																											*/
    /************************************************************************************************************************/
    public void InitializeGameSystemData()
    {
        // Clears the whole game work: counters and scene values go to 0 and every array is created
        // again at a fixed size. endingNumber, back log and route slots use -1 for empty, which
        // MapMain_Destroy and state 3500 test. Since the arrays are new, code still holding an
        // earlier array keeps the old contents. It runs once at startup and again after a data
        // reset, after quitting to the title from intermission or map and after an ending.
        gameSystemWork.gameSelect = 0;
        gameSystemWork.scenarioNumber = 0;

        gameSystemWork.scenarioRouteIndex = 0;
        gameSystemWork.scenarioIndex = 0;
        gameSystemWork.sysData0_USEDLC = 0;
        gameSystemWork.sysData1 = 0;
        gameSystemWork.sysData2 = 0;
        gameSystemWork.sysData3 = 0;
        gameSystemWork.BGMNumber = 0;
        gameSystemWork.BGMPlayer = 0;
        gameSystemWork.BGMEnemy = 0;
        gameSystemWork.money = 0;
        gameSystemWork.mapCursol_X = 0;
        gameSystemWork.mapCursol_Y = 0;
        gameSystemWork.mapSYSPAD0 = 0;
        gameSystemWork.mapSYSPAD1 = 0;
        gameSystemWork.gameScene = 0;
        gameSystemWork.gameTurn = 0;
        gameSystemWork.gamePhase = 0;
        gameSystemWork.gameMode = 0;
        gameSystemWork.gameMiniMap = 0;
        gameSystemWork.gameUnitColor = 0;
        gameSystemWork.gameUnitArea = 0;
        gameSystemWork.gameCONFIGPAD = 0;
        gameSystemWork.scriptScene = 0;
        gameSystemWork.scriptMode = 0;
        gameSystemWork.scriptNumber = 0;
        gameSystemWork.scriptIndex = 0;
        gameSystemWork.scriptTop = 0;
        gameSystemWork.scriptMapState = 0;
        gameSystemWork.scriptWinLose = 0;
        gameSystemWork.scriptPAD = 0;
        gameSystemWork.backLogCount = 0;
        gameSystemWork.backLogTop = 0;
        gameSystemWork.sysPAD1 = 0;
        gameSystemWork.randomIndex = 0;
        gameSystemWork.scenarioClear = 0;
        gameSystemWork.nextScenario = 0;
        gameSystemWork.getMoney = 0;
        gameSystemWork.endingNumber = -1;
        // Sizes: two 40×64 tables, one 40×128 table, 128 item slots, 100 back log entries, 40
        // event flags, 80 scenario flags, 64 random pattern values and 32 route slots; code that
        // indexes these must stay within them.
        gameSystemWork.mercenaryNew = new byte[40, 64];
        gameSystemWork.magicNew = new byte[40, 64];
        gameSystemWork.skillNew = new byte[40, 128];
        gameSystemWork.itemNew = new byte[128];
        gameSystemWork.backLog = new short[100];
        gameSystemWork.itemStock = new int[128];
        gameSystemWork.itemEquip = new int[128];
        gameSystemWork.eventFlag = new int[40];
        gameSystemWork.scenarioFlag = new int[80];
        gameSystemWork.randomPattern = new short[64];
        gameSystemWork.scenarioRoute = new int[32];
        for (int cnt = 0; cnt < 40; cnt++)
        {
            for(int cnt2=0; cnt2<64; cnt2++)
            {
                gameSystemWork.mercenaryNew[cnt,cnt2] = 0;
            }
            for (int cnt2 = 0; cnt2 < 64; cnt2++)
            {
                gameSystemWork.magicNew[cnt, cnt2] = 0;
            }
            for (int cnt2 = 0; cnt2 < 128; cnt2++)
            {
                gameSystemWork.skillNew[cnt, cnt2] = 0;
            }
        }
        for (int cnt = 0; cnt < 128; cnt++)
        {
            gameSystemWork.itemNew[cnt] = 0;
        }
        for(int cnt=0;cnt<100; cnt++)
        {
            gameSystemWork.backLog[cnt] = -1;
        }
        for (int cnt = 0; cnt < 128; cnt++)
        {
            gameSystemWork.itemStock[cnt] = 0;
        }
        for (int cnt = 0; cnt < 128; cnt++)
        {
            gameSystemWork.itemEquip[cnt] = 0;
        }
        for (int cnt = 0; cnt < 40; cnt++)
        {
            gameSystemWork.eventFlag[cnt] = 0;
        }
        for (int cnt = 0; cnt < 80; cnt++)
        {
            gameSystemWork.scenarioFlag[cnt] = 0;
        }
        for (int cnt = 0; cnt < 64; cnt++)
        {
            gameSystemWork.randomPattern[cnt] = 0;
        }
        for (int cnt = 0; cnt < 32; cnt++)
        {
            gameSystemWork.scenarioRoute[cnt] = -1;
        }
        // StWork.ResetRandom runs after randomIndex and randomPattern have been zeroed.
        StWork.ResetRandom();
    }

    /************************************************************************************************************************/
    /*  エンディングメイン初期化処理	                                                                                    */
    /*  引数：なし																											*/
    /*  返値：なし																											*/
    /************************************************************************************************************************/
    public void EndingMain_Initialize()
    {
        // Opens the ending menu, instantiates prefab/EndingMain and initializes it with the shared
        // controllers, endingData and gameSystemWork. When gameSelect is still 0, data set 1 is
        // then loaded with a reset to selection 1 and scenario 1; this happens after the ending
        // controller has received the work.
        windowManager.InitializeMenuMode((int)WindowManager.menuState.EndingMenu);
        GameObject prefab = (GameObject)Resources.Load("prefab/EndingMain");
        endingMainOBJ = Instantiate(prefab) as GameObject;
        endingMainCTRL = endingMainOBJ.GetComponent<EndingMain>();
        endingMainCTRL.Initialize(_sysCTRL, soundCTRL, transitionCTRL, savedata,
                                    unitManager, windowManager, endingData, gameSystemWork, 0);
        if (gameSystemWork.gameSelect == 0)
        {
            SelectGameSystemMode(3, 1);
        }
    }
    /************************************************************************************************************************/
    /*  エンディングメイン削除処理	                                                                                            */
    /*  引数：なし																											*/
    /*  返値：なし																											*/
    /************************************************************************************************************************/
    public void EndingMain_Destroy()
    {
        // Destroys the ending object, clears both references so later code cannot reach the
        // destroyed controller, and closes the ending menu.
        Destroy(endingMainOBJ);
        endingMainOBJ = null;
        endingMainCTRL = null;
        windowManager.DestroyMenu((int)WindowManager.menuState.EndingMenu);

    }

    /************************************************************************************************************************/
    /*  タイトルメイン初期化処理	                                                                                        */
    /*  引数：なし																											*/
    /*  返値：なし																											*/
    /************************************************************************************************************************/
    public void TitleMain_Initialize()
    {
        // Opens the title menu and creates the title controller from prefab/TitleMain, passing the
        // scenario tables, the unit list loaded by the latest SelectGameSystemMode call, both
        // question tables and gameSystemWork.
        windowManager.InitializeMenuMode((int)WindowManager.menuState.TitleMenu);
        GameObject prefab = (GameObject)Resources.Load("prefab/TitleMain");
        titleMainOBJ = Instantiate(prefab) as GameObject;
        titleMainCTRL = titleMainOBJ.GetComponent<TitleMain>();
        titleMainCTRL.Initialize(_sysCTRL, soundCTRL, transitionCTRL, savedata,
                                    unitManager, windowManager, scenarioInfoData, scenarioUnitList, scenarioUnitListCount
                                    ,titleQuestionData, titleQuestionRewardData, gameSystemWork);
    }
    /************************************************************************************************************************/
    /*  タイトルメイン削除処理			                                                                                        */
    /*  引数：なし																											*/
    /*  返値：なし																											*/
    /************************************************************************************************************************/
    public void TitleMain_Destroy()
    {
        // Destroys the title object, clears both references and closes the title menu; state
        // 1500/1600 calls it before leaving the title.
        Destroy(titleMainOBJ);
        titleMainOBJ = null;
        titleMainCTRL = null;
        windowManager.DestroyMenu((int)WindowManager.menuState.TitleMenu);

    }

    /************************************************************************************************************************/
    /*  インターミッションメイン初期化処理                                                                                  */
    /*  引数：なし																											*/
    /*  返値：なし																											*/
    /************************************************************************************************************************/
    public void InterMissionMain_Initialize()
    {
        // Opens the intermission menu, finds the scenarioInfoData row whose category equals
        // gameSelect and whose scenario number equals scenarioNumber, records it and the route
        // step, and creates the intermission controller for it. If no row matches, nothing is
        // created and interMissionMainCTRL keeps its earlier value, so state 2200 relies on a
        // match.
        windowManager.InitializeMenuMode((int)WindowManager.menuState.InterMissionMenu);
        //表示・非表示制御
        int wcnt = savedata.config_LanguageType;
        if (wcnt != 0 && wcnt != 1)
        {
            savedata.config_LanguageType = 0;
        }
        int cnt;
        int win = gameSystemWork.gameSelect;
        int sta = gameSystemWork.scenarioNumber;
        for (cnt = 0; cnt < scenarioInfoDataCount; cnt++)
        {
            if (scenarioInfoData[cnt].category != win)
            {
                continue;
            }
            if (scenarioInfoData[cnt].scenarioNumber != sta)
            {
                continue;
            }
            // The scenario number goes into scenarioRoute at the current route index, which
            // advances only when nextScenario is 0 or more; nextScenario is then set to -1.
            // Example: index 2 and nextScenario 5 store the number in slot 2 and move the index to
            // 3; entering again with nextScenario -1 writes slot 3 and leaves the index there. The
            // index must stay below 32, the route's size.
            gameSystemWork.scenarioIndex = cnt;
            int scenarioRouteIndex = gameSystemWork.scenarioRouteIndex;
            gameSystemWork.scenarioRoute[scenarioRouteIndex] = scenarioInfoData[cnt].scenarioNumber;
            if (gameSystemWork.nextScenario >= 0)
            {
                gameSystemWork.scenarioRouteIndex++;
            }
            gameSystemWork.nextScenario = -1;
            GameObject prefab = (GameObject)Resources.Load("prefab/InterMission");
            interMissionMainOBJ = Instantiate(prefab) as GameObject;
            interMissionMainCTRL = interMissionMainOBJ.GetComponent<InterMissionMain>();
            interMissionMainCTRL.Initialize(_sysCTRL, soundCTRL, transitionCTRL, sspMasterOBJ, savedata,
                                            unitManager, windowManager, effectManager, scenarioInfoData, scenarioUnitList, scenarioUnitListCount
                                            ,gameSystemWork, itemShopData);
            break;
        }
    }
    /************************************************************************************************************************/
    /*  インターミッションメイン削除処理	                                                                                */
    /*  引数：なし																											*/
    /*  返値：なし																											*/
    /************************************************************************************************************************/
    public void InterMissionMain_Destroy()
    {
        // Destroys the intermission object and clears both references; no menu is closed here.
        Destroy(interMissionMainOBJ);
        interMissionMainOBJ = null;
        interMissionMainCTRL = null;
    }

    /************************************************************************************************************************/
    /*  マップメイン初期化処理	                                                                                            */
    /*  返値：なし																											*/
    /************************************************************************************************************************/
    public void MapMain_Initialize(int mode)
    {
        // Opens the map menu, finds the scenario row for the current selection and scenario
        // number, records its index and creates the map controller with the event, AI and unit
        // tables and gameLogic. mode is 0 from state 3000, after an intermission, and 1 from state
        // 3100, reached from the title's -3 result or the intermission's -3 result. As in
        // InterMissionMain_Initialize, no match creates nothing.
        windowManager.InitializeMenuMode((int)WindowManager.menuState.MapMenu);

        // With bootOption 100, scenario numbers of 10 and above are put back to 1 before the
        // lookup.
        if (StDebug.bootOption == 100 && gameSystemWork.scenarioNumber >= 10)
        {
            gameSystemWork.scenarioNumber = 1;
        }
        int cnt;
        int st;
        st = scenarioInfoDataCount;
        for (cnt = 0; cnt < st; cnt++)
        {
            if (scenarioInfoData[cnt].category != gameSystemWork.gameSelect)
            {
                continue;
            }
            if (scenarioInfoData[cnt].scenarioNumber != gameSystemWork.scenarioNumber)
            {
                continue;
            }
            gameSystemWork.scenarioIndex = cnt;
            GameObject prefab = (GameObject)Resources.Load("prefab/MapMain");
            mapMainOBJ = Instantiate(prefab) as GameObject;
            mapMainCTRL = mapMainOBJ.GetComponent<MapMain>();
            mapMainCTRL.Initialize(mode, _sysCTRL, soundCTRL, transitionCTRL, sspMasterOBJ, savedata,
                                    unitManager, windowManager, effectManager, scenarioInfoData, scenarioUnitList, scenarioUnitListCount,
                                    eventData, eventDataCount, gameSystemWork,AIData, AIDataCount,gameLogic);

            break;
        }
    }
    /************************************************************************************************************************/
    /*  マップメイン削除処理   				                                                                                 */
    /*  引数：なし																											*/
    /*  返値：なし																											*/
    /************************************************************************************************************************/
    public void MapMain_Destroy()
    {

        // Decides the next scenario before the map is destroyed. With an ending pending
        // (endingNumber 0 or more) the run is wound back: scenario 1, a route holding only 1 in
        // slot 0 with the index at 1, and an empty back log. Otherwise a nextScenario of 0 or more
        // becomes the new scenarioNumber. scenarioIndex is then looked up again for the resulting
        // number and falls back to 0 when no row matches.
        if (gameSystemWork.endingNumber > -1)
        {
            gameSystemWork.nextScenario = -1;
            gameSystemWork.scenarioClear = 0;
            gameSystemWork.scenarioNumber = 1;
            gameSystemWork.scenarioRouteIndex = 1;
            for (int cnt = 0; cnt < 32; cnt++)
            {
                gameSystemWork.scenarioRoute[cnt] = -1;
            }
            gameSystemWork.scenarioRoute[0] = 1;

            gameSystemWork.backLogTop = 0;
            gameSystemWork.backLogCount = 0;
            for (int cnt = 0; cnt < 100; cnt++)
            {
                gameSystemWork.backLog[cnt] = -1;
            }
        }
        else
        {
            // State 3300 sets nextScenario to -1 for map result 2000, so that result keeps the
            // current scenarioNumber here.
            if (gameSystemWork.nextScenario >= 0)
            {
                gameSystemWork.scenarioNumber = gameSystemWork.nextScenario;
            }
        }
        // The stage start flag on StWork is cleared on every map exit, whichever branch ran above.
        StWork.ClearStageStartFlag();
        int index = 0;
        for (int cnt = 0; cnt < scenarioInfoData.Length; cnt++)
        {
            if (scenarioInfoData[cnt].category != gameSystemWork.gameSelect)
            {
                continue;
            }
            if (scenarioInfoData[cnt].scenarioNumber != gameSystemWork.scenarioNumber)
            {
                continue;
            }
            index = cnt;
            break;
        }
        gameSystemWork.scenarioIndex = index;
        Destroy(mapMainOBJ);
        mapMainOBJ = null;
        mapMainCTRL = null;
        windowManager.DestroyMenu((int)WindowManager.menuState.MapMenu);
    }
    #endregion

    /// <summary>
    /// Builds everything the state machine needs, in a fixed order: system controller and save
    /// data, platform services and add-on check, sound, asset bundles, text tables, transitions,
    /// unitManager, gameSystemWork, window and effect managers, remaining tables, then the boot
    /// state and backup registration. Start calls it, and initFlag = 1 at the end opens Update.
    /// </summary>
    public void Initialize()
    {
        AccountData.Initialize();
        MelroroDebug.Initialize(null);
        MelroroDebug.SetUpDebug();
        // Controller objects are found by name in the loaded scene; GameObject.Find returns null
        // when a name is missing or the object is inactive, and the GetComponent call that follows
        // then throws NullReferenceException.
        _systemOBJ = GameObject.Find("_SystemCTRL");
        _sysCTRL = _systemOBJ.GetComponent<_SystemCTRL>();
        _sysCTRL.Init_Joystick(2);
        _sysCTRL.Init_SystemBackupData();
        _sysCTRL.Registration_SystemBackupData();
        // The PS4 object's network and trophy components are stored on StWork, and the toolkit and
        // trophy pack are set up before the save check below.
        Ps4Obj = GameObject.Find("PS4");
        StWork.Ps4_netsub = Ps4Obj.GetComponent<PS4_NetworkSub>();
        StWork.Ps4_trophy = Ps4Obj.GetComponent<PS4_Trophy>();
        StWork.Ps4_netsub.InitialiseNpToolkit();
        StWork.Ps4_trophy.RegisterTrophyPack();
        // The add-on content check object is stored on StWork and run once here.
        addContentOBJ = GameObject.Find("AddContentCheck");
        StWork.addContentCTRL = addContentOBJ.GetComponent<AddContentCheck>();
        StWork.addContentCTRL.Initialize();
        StWork.addContentCTRL.Check_AddOnContent();
        // When Check_SystemBackupData(0) returns anything but 2, the current data is saved as a
        // new save. On 2 the save is loaded by calling Updata_BackupData until IsLoading turns
        // false, which blocks this frame until loading ends, and TakeOutSystemData is called
        // afterwards.
        if (_sysCTRL.Check_SystemBackupData(0) != 2)
        {
            _sysCTRL.Save_SystemBackupData();
        }
        else
        {
            _sysCTRL.Load_SystemBackupData();
            while (_sysCTRL.IsLoading() == true)
            {
                _sysCTRL.Updata_BackupData();
            }
            _sysCTRL.TakeOutSystemData();
        }
        // The same savedata is published on StWork.systemSaveData for code outside this class.
        savedata = _sysCTRL.Get_SystemSaveData();
        StWork.systemSaveData = savedata;
        // When editor_Config_PAD2 is 0, editor_Config_PAD3 is copied from StData.APP_LOCATION for
        // the values 0–3; other locations leave the saved value. PAD3 then becomes
        // StWork.selectLanguage in both cases.
        if (savedata.editor_Config_PAD2 == 0)
        {
            if (StData.APP_LOCATION == 0)
            {
                savedata.editor_Config_PAD3 = 0;
            }
            if (StData.APP_LOCATION == 1)
            {
                savedata.editor_Config_PAD3 = 1;
            }
            if (StData.APP_LOCATION == 2)
            {
                savedata.editor_Config_PAD3 = 2;
            }
            if (StData.APP_LOCATION == 3)
            {
                savedata.editor_Config_PAD3 = 3;
            }
        }

        StWork.selectLanguage = savedata.editor_Config_PAD3;
        // StWork.gameSystemWork is assigned here, before InitializeGameSystemData fills the work
        // further down.
        StWork.gameSystemWork = gameSystemWork;

        //soundプレイヤーの初期化
        gameSoundOBJ = GameObject.Find("GameSound");
        // Sound is set up with the BGM and SE list files and the three saved volumes; the title's
        // -2 and -3 results apply the volumes again.
        soundCTRL = gameSoundOBJ.GetComponent<SoundPlayerCTRL>();
        soundCTRL.Initialize(savedata, "csv/BGMList", "csv/SElist");
        soundCTRL.Audio_VolumeBGM(savedata.config_BGMVolume);
        soundCTRL.Audio_VolumeSE(savedata.config_SEVolume);
        soundCTRL.Audio_VolumeVOICE(savedata.config_VoiceVolume);

        assetBundlesOBJ = GameObject.Find("AssetBundlesCTRL");
        // The bundle controller is initialized and the BGM and system voice bundle requested;
        // Update keeps gameABLoaded at 0 until GetLoadFlag stops reporting 1.
        assetBundlesCTRL = assetBundlesOBJ.GetComponent<AssetBundlesCTRL>();
        assetBundlesCTRL.Initialize();
        assetBundlesCTRL.LoadAssetBundleSoundBGMSystemVoice();
        StWork.assetBundlesCTRL = assetBundlesCTRL;

        //★システム全体で使用する変数の初期化
        gameABLoaded = 0;

        // The information and word tables are read before windowManager.Initialize and published
        // on StData.
        ReadCSVData_InfomationMessageData("csv/InfomationList");
        StData.infomationMessageData = infomationMessageData;

        ReadCSVData_GameSystemWordData("csv/GameWordList");
        StData.gameSystemWordData = gameSystemWordData;

        transitionOBJ = GameObject.Find("Transition");
        // The simple sprite animation started here is the one Update deletes once the first bundle
        // has loaded, when gameABLoaded goes from 1 to 2.
        transitionCTRL = transitionOBJ.GetComponent<TransitionCTRL>();
        transitionCTRL.Initialize();
        StTransition.transitionCTRL = transitionCTRL;
        transitionCTRL.SetSimpleSpriteAnime(-1, 24);
        transitionCTRL.SetTransitionAnime(0, 1);

        //ssp
        sspMasterOBJ = (GameObject)Resources.Load("prefab/SpriteStudioCTRL");

        //マップ属性データはゲーム起動時に初期化しておく
        ReadCSVData_MapAttribute("csv/mapAttribute");
        // Map attributes are read before unitManager.Initialize; the AI and scenario info readers,
        // which resolve character names through unitManager, run after it.
        unitManager.Initialize(sspMasterOBJ);
        unitManager.SetScreenObject(windowManager.GetObject());

        ReadCSVData_AIData("csv/AIData");
        ReadCSVData_ScenarioInfoData("csv/scenarioInfoData");


        // The same GameLogic instance goes to unitManager here and to every MapMain created later.
        gameLogic = new GameLogic();//new Gameだけで大丈夫。

        unitManager.SetGameLogic(gameLogic);
        // gameSystemWork is cleared before it is handed to unitManager, windowManager and finally
        // the backup registration.
        InitializeGameSystemData();

        unitManager.SetGameSystemWork(gameSystemWork);
        windowManager.Initialize(_sysCTRL, sspMasterOBJ, soundCTRL, unitManager, scenarioInfoData, scenarioInfoDataCount, gameSystemWork);
        effectManager.Initialize("csv/EffectList", "prefab/EffectCTRL",soundCTRL);

        // These four readers resolve skill, item, magic, character and class names through
        // unitManager and run after it is set up.
        ReadCSVData_TitleQuestionData("csv/question");
        ReadCSVData_TitleQuestionRewardData("csv/questionReward");
        ReadCSVData_EndingData("csv/EndingData");
        ReadCSVData_ItemShopData("csv/shopData");

        totalTimer = 0.0f;
        // StDebug.bootOption picks the first state: -1 the debug boot selector, 0, 99 and 100 the
        // title, 1 and 2 a direct start in the intermission of data set 1 or 2 with the sprite
        // bundle fetched at once. gameModePhase -1 means no transition wait on the first frame.
        // Other values leave gameMode unchanged.
        switch (StDebug.bootOption)
        {
            case -1:
                gameMode = 100;
                gameModeNext = 0;
                gameModePhase = -1;
                break;
            case 0:
                gameMode = 1000;
                gameModeNext = 0;
                gameModePhase = -1;
                break;
            case 1:
                SelectGameSystemMode(1, 1);
                assetBundlesCTRL.LoadAssetBundle();	// インターミッション直行: デバッグセレクタの 210/220 と同じ SS6 バンドル
                StWork.spriteStudioAnimeAB = assetBundlesCTRL.GetAssetBundle_SpriteStudio();
                gameMode = 2000;
                gameModeNext = 0;
                gameModePhase = -1;
                break;
            case 2:
                SelectGameSystemMode(2, 1);
                assetBundlesCTRL.LoadAssetBundle();	// インターミッション直行: デバッグセレクタの 210/220 と同じ SS6 バンドル
                StWork.spriteStudioAnimeAB = assetBundlesCTRL.GetAssetBundle_SpriteStudio();
                gameMode = 2000;
                gameModeNext = 0;
                gameModePhase = -1;
                break;
            case 99:
                Debug.Log("[ ＴＧＳバージョン起動 ]");
                gameMode = 1000;
                gameModeNext = 0;
                gameModePhase = -1;
                break;
            case 100:
                Debug.Log("[ 体験版起動 ]");
                gameMode = 1000;
                gameModeNext = 0;
                gameModePhase = -1;
                break;
            default:
                break;
        }
        // Registers the unit work and gameSystemWork for game backups once both are set up.
        _sysCTRL.Registration_GameBackupData(this.unitManager.GetUnitWork(), gameSystemWork);

        // OnScreenLog is initialized just before initFlag opens Update.
        OnScreenLog.Init(this);
        initFlag = 1;
    }

    /// <summary>
    /// Turns vertical sync off so that Application.targetFrameRate applies, capping the loop at 60
    /// frames per second; Awake runs before Start and so before Initialize.
    /// </summary>
    void Awake()
    {
        QualitySettings.vSyncCount = 0;
        Application.targetFrameRate = 60;
    }

    /// <summary>
    /// Runs Initialize, then lets JSON files under a mods folder replace parsed data: item and
    /// magic entries keyed by index and text slot 1, shop entries by category, scenario number and
    /// index. Relative paths resolve against the process working directory. A present file replaces
    /// the whole entry through JsonUtility.FromJson, so fields missing from the JSON take their
    /// default values.
    /// </summary>
    void Start()
    {
        Initialize();

        // Check for mods
        bool newMods = false;
        for (int i = 0; i < unitManager.itemData.Length; i++)
        {
            // Example: item 3 whose name[1] is Sword is read from mods/item_data/3_Sword.json.
            string path = "mods/item_data/" + i.ToString() + "_" + unitManager.itemData[i].name[1] + ".json";
            if (System.IO.File.Exists(path))
            {
                unitManager.itemData[i] = JsonUtility.FromJson<GameCommon.ItemData>(System.IO.File.ReadAllText(path));
            }
            else
            {
                if (newMods)
                {
                    System.IO.Directory.CreateDirectory("mods/item_data");
                    System.IO.File.WriteAllText(path, JsonUtility.ToJson(unitManager.itemData[i], true));
                }
            }
        }
        for (int i = 0; i < itemShopData.Length; i++)
        {
            // Example: shop entry 5 with category 2 and scenario 7 is read from
            // mods/item_shop_data/lang_2_scenario_7_5.json; the entry is replaced in the same
            // array that InterMissionMain later receives.
            string path = "mods/item_shop_data/lang_" + itemShopData[i].category + "_scenario_" + itemShopData[i].scenarioNumber + "_" + i.ToString() + ".json";
            if (System.IO.File.Exists(path))
            {
                itemShopData[i] = JsonUtility.FromJson<GameCommon.ItemShopData>(System.IO.File.ReadAllText(path));
            }
            else
            {
                if (newMods)
                {
                    System.IO.Directory.CreateDirectory("mods/item_shop_data");
                    System.IO.File.WriteAllText(path, JsonUtility.ToJson(itemShopData[i], true));
                }
            }
        }
        for (int i = 0; i < unitManager.magicData.Length; i++)
        {
            // Magic entries follow the item naming: index, underscore, text slot 1.
            string path = "mods/magic_data/" + i.ToString() + "_" + unitManager.magicData[i].name[1] + ".json";
            if (System.IO.File.Exists(path))
            {
                unitManager.magicData[i] = JsonUtility.FromJson<GameCommon.MagicData>(System.IO.File.ReadAllText(path));
            }
            else
            {
                if (newMods)
                {
                    System.IO.Directory.CreateDirectory("mods/magic_data");
                    System.IO.File.WriteAllText(path, JsonUtility.ToJson(unitManager.magicData[i], true));
                }
            }
        }
    }

    /// <summary>
    /// Runs one step of the state machine per frame once Initialize has finished, the bundle gate
    /// allows it, no transition is still playing and no frame wait is pending; each state sets
    /// gameMode for the next frame. Any of those gates ends the frame without work.
    /// </summary>
    void Update()
    {
        if (initFlag == 0)
        {
            return;
        }

        // totalTimer grows even on frames stopped by the later gates, so waiting time still
        // reaches sysData1 in states 2200 and 3300.
        totalTimer = totalTimer + Time.deltaTime;
        // Both of the first checks can pass in one frame: if GetLoadFlag is already not 1 after
        // the BGM load request, gameABLoaded goes from 0 through 1 to 2 at once.
        if (gameABLoaded == 0 && assetBundlesCTRL.GetLoadFlag() != 1)
        {
            gameABLoaded = 1;
            soundCTRL.Audio_BGM_Load();
        }
        if (gameABLoaded == 1 && assetBundlesCTRL.GetLoadFlag() != 1)
        {
            gameABLoaded = 2;
            transitionCTRL.DeleteSimpleSpriteAnime();
        }
        // After a bundle load started by the selector or the title, 10 becomes 11 once it ends and
        // the sprite bundle is stored on StWork.
        if (gameABLoaded == 10 && assetBundlesCTRL.GetLoadFlag() != 1)
        {
            gameABLoaded = 11;
            StWork.spriteStudioAnimeAB = assetBundlesCTRL.GetAssetBundle_SpriteStudio();
        }
        // Only 2 and 11 pass, so every frame of a pending bundle load ends here.
        if (gameABLoaded != 2 && gameABLoaded != 11)
        {
            return;
        }
        // Input, backup processing and the debug tool update every frame that passes the bundle
        // gate, even while a transition is playing.
        _sysCTRL.Call_JoystickUpdate(1);
        _sysCTRL.Updata_BackupData();
        MelroroDebug.MyUpdate();
        // Example: gameModePhase 2000 waits until animation 2000 % 1000 = 0 reaches time 1.0; then
        // the phase becomes -1 and the switch runs in the same frame.
        if (gameModePhase != -1)
        {
            int mainPhase = gameModePhase / 1000;
            int subPhase = gameModePhase % 1000;
            if (transitionCTRL.GetTransitionAnimeTime(subPhase) >= 1.0f)
            {
                gameModePhase = -1;
            }
            else
            {
                return;
            }
        }
        // A pending frame wait skips the switch and counts down by one per frame.
        if (waitFlame != 0)
        {
            waitFlame--;
            return;
        }
        switch (gameMode)
        {
            // Debug boot selector: menu mode 0 and the selector are shown, and transition
            // animation 0 is started with gameModePhase 0, so the next frames wait for it.
            case 100:
                windowManager.InitializeMenuMode(0);
                windowManager.SetDebugBootSelector();
                gameModePhase = 0;
                transitionCTRL.SetTransitionAnime(0, 0);
                gameMode = 200;
                break;
            // A nonzero result from CursolMove ends this frame's handling; Get_Button(0, 2) must
            // return 1 before GetCursolWork(60, 2) picks the target: entries 0 and 1 start the SS6
            // bundle and then load data set 1 or 2, entry 2 opens the debug display, 3 the title,
            // 4 the ending, and 5 stays on the selector.
            case 200:
                int ret = windowManager.CursolMove(60, 60, 0);
                if (ret != 0)
                {
                    break;
                }
                int PAD = _sysCTRL.Get_Button(0, 2);
                if (PAD != 1)
                {
                    break;
                }
                switch (windowManager.GetCursolWork(60, 2))
                {
                    case 0:
                        gameMode = 210;
                        // Phase 2000 makes Update wait on transition animation 0 after the bundle
                        // gate has cleared.
                        gameModePhase = (2 * 1000) + 0;
                        transitionCTRL.SetTransitionAnime(0, 2);
                        transitionCTRL.SetSimpleSpriteAnime(-1, 24);
                        assetBundlesCTRL.LoadAssetBundleSS6();
                        gameABLoaded = 10;
                        break;
                    case 1:
                        gameMode = 220;
                        gameModePhase = (2 * 1000) + 0;
                        transitionCTRL.SetTransitionAnime(0, 2);
                        transitionCTRL.SetSimpleSpriteAnime(-1, 24);
                        assetBundlesCTRL.LoadAssetBundleSS6();
                        gameABLoaded = 10;
                        break;
                    case 2:
                        gameMode = 230;
                        transitionCTRL.SetSimpleSpriteAnime(-1, 24);
                        assetBundlesCTRL.LoadAssetBundleSS6();
                        gameABLoaded = 10;
                        break;
                    case 3:
                        gameMode = 1000;
                        break;
                    case 4:
                        gameMode = 5000;
                        break;
                    case 5:
                        break;
                }
                // Any confirm starts an 8-frame wait, and the selector is closed unless entry 5
                // kept the state at 200.
                waitFlame = 8;
                if (gameMode != 200)
                {
                    windowManager.CloseDebugBootSelector();
                }
                break;
            // Reached only after gameABLoaded became 11 and the transition ended; data set 1 is
            // loaded with a work reset and the loading animation removed before the intermission
            // starts.
            case 210:
                SelectGameSystemMode(1, 1);
                transitionCTRL.DeleteSimpleSpriteAnime();
                gameMode = 2000;
                gameModeNext = 0;
                break;
            case 220:
                // Same as state 210 for data set 2.
                SelectGameSystemMode(2, 1);
                transitionCTRL.DeleteSimpleSpriteAnime();
                gameMode = 2000;
                gameModeNext = 0;
                break;
            // The loading animation is removed and the debug display set up in state 99990.
            case 230:
                transitionCTRL.DeleteSimpleSpriteAnime();
                gameMode = 99990;
                gameModeNext = 0;
                break;
            case 1000://タイトル初期化
                TitleMain_Initialize();
                gameMode = 1100;
                break;
            // One idle frame between creating the title and its first update.
            case 1100:
                gameMode = 1200;
                break;
            case 1200://タイトル更新
                int backGameMode;
                backGameMode = titleMainCTRL.Update_Main();
                switch (backGameMode)
                {
                    // Results 5000–5030 start the SS6 bundle, set gameABLoaded to 10 and put the
                    // title into mode result + 50; Update then stops at the bundle gate until the
                    // load ends. Results 5050–5080 are handled by the next case.
                    case 5000:
                    case 5010:
                    case 5020:
                    case 5030:
                        assetBundlesCTRL.LoadAssetBundleSS6();
                        gameABLoaded = 10;
                        titleMainCTRL.SetUpdateMode(backGameMode + 50);
                        break;
                    case 5050:
                    case 5060:
                    case 5070:
                    case 5080:
                        // Results 5050–5080 load the data set for the current selection (1 gives
                        // set 1, any other value set 2) with flag 1, which resets gameSystemWork
                        // to scenario 1, and then put the title into mode 5100, 3450, 3950 or 5110
                        // respectively.
                        if (gameSystemWork.gameSelect == 1)
                        {
                            SelectGameSystemMode(1, 1);
                        }
                        else
                        {
                            SelectGameSystemMode(2, 1);
                        }
                        if (backGameMode == 5050)
                        {
                            titleMainCTRL.SetUpdateMode(5100);
                        }
                        if (backGameMode == 5060)
                        {
                            titleMainCTRL.SetUpdateMode(3450);
                        }
                        if (backGameMode == 5070)
                        {
                            titleMainCTRL.SetUpdateMode(3950);
                        }
                        if (backGameMode == 5080)
                        {
                            titleMainCTRL.SetUpdateMode(5110);
                        }
                        break;
                    case 9000://データリセット
                        // The work and all units are cleared and the title continues in mode 9100.
                        InitializeGameSystemData();
                        unitManager.UnitInitializeALL();
                        titleMainCTRL.SetUpdateMode(9100);
                        break;
                    case -1://タイトル終了しゲームスタート
                        // Result -1 leaves the title through state 1500 into the intermission.
                        gameMode = 1500;
                        gameModeNext = 0;
                        break;
                    case -3:
                    case -2:
                        // Results -2 and -3 reapply the saved volumes and load the data set with
                        // flag 0, so gameSystemWork is kept; -2 goes through 1500 to the
                        // intermission and -3 through 1600 to the map in mode 1.
                        soundCTRL.Audio_VolumeSE(savedata.config_SEVolume);
                        soundCTRL.Audio_VolumeBGM(savedata.config_BGMVolume);
                        soundCTRL.Audio_VolumeVOICE(savedata.config_VoiceVolume);
                        if (gameSystemWork.gameSelect == 1)
                        {
                            SelectGameSystemMode(1, 0);
                        }
                        else
                        {
                            SelectGameSystemMode(2, 0);
                        }
                        if (backGameMode == -2)
                        {
                            gameMode = 1500;
                        }
                        else
                        {
                            gameMode = 1600;
                        }
                        gameModeNext = 0;
                        break;
                    case -99:
                        // Result -99 loads data set 1 with a reset, which sets scenario 1, then
                        // sets selection 1 and scenario 60 before heading to the intermission.
                        SelectGameSystemMode(1, 1);
                        assetBundlesCTRL.LoadAssetBundle();	// ＴＧＳ版: 起動オプション 1/2 と同じ SS6 バンドル
                        StWork.spriteStudioAnimeAB = assetBundlesCTRL.GetAssetBundle_SpriteStudio();
                        gameSystemWork.gameSelect = 1;
                        gameSystemWork.scenarioNumber = 60;
                        gameMode = 1500;
                        gameModeNext = 0;
                        break;
                    default:
                        break;
                }
                break;
            case 1500:
            case 1600:
                // The title is destroyed first; 1500 continues with the intermission and 1600 goes
                // straight to the map in mode 1.
                TitleMain_Destroy();
                if (gameMode == 1500)
                {
                    gameMode = 2000;
                }
                else
                {
                    gameMode = 3100;
                }
                break;
            case 2000://インターミッション初期化
                // InterMissionMain_Initialize also records the route step for the current
                // scenario.
                InterMissionMain_Initialize();
                gameMode = 2100;
                break;
            case 2100://②ゲーム用時間計測開始
                totalTimer = 0.0f;
                gameMode = 2200;
                break;
            case 2200://インターミッション更新
                // Whole seconds move from totalTimer into sysData1 while the fraction stays.
                // Example: totalTimer 2.25 adds 2 and leaves 0.25. sysData1 stops at 359999, which
                // as seconds is 99 h 59 min 59 s.
                if (totalTimer >= (1.0f))
                {
                    int addTime = (int)((float)totalTimer / (1.0f));
                    totalTimer = totalTimer % (1.0f);
                    gameSystemWork.sysData1 = gameSystemWork.sysData1 + addTime;
                    if (gameSystemWork.sysData1 >= 360000)
                    {
                        gameSystemWork.sysData1 = 359999;
                    }
                }
                // Intermission results: -2 goes to the map in mode 0, -3 to the map in mode 1, -10
                // back to the title with a full reset; -1 and any other value keep the
                // intermission running.
                int retMode = interMissionMainCTRL.Update_Main();
                switch (retMode)
                {
                    case -1:
                        break;
                    case -2://メインに入る
                        gameMode = 2500;
                        break;
                    case -3://インターミッション終了
                        gameMode = 2600;
                        break;
                    case -10://ゲームを終わってタイトル
                        gameMode = 2700;
                        break;
                }
                break;
            case 2500:
            case 2600:
            case 2700:
                // The intermission is destroyed first; 2700 then resets to the title through 2800,
                // 2500 opens the map in mode 0 and 2600 in mode 1.
                InterMissionMain_Destroy();
                if (gameMode == 2700)
                {
                    gameMode = 2800;
                }
                else if (gameMode == 2500)
                {
                    gameMode = 3000;
                }
                else
                {
                    gameMode = 3100;
                }
                break;
            case 2800:
                // BGM stops, the work and all units are cleared, and the title is created again.
                soundCTRL.Audio_StopBGM();
                InitializeGameSystemData();
                unitManager.UnitInitializeALL();
                gameMode = 1000;
                break;
            case 3000:
            case 3100:
                // Both map entries create the map; only the mode differs.
                if (gameMode == 3000)
                {
                    MapMain_Initialize(0);
                }
                else
                {
                    MapMain_Initialize(1);
                }
                gameMode = 3200;
                break;
            case 3200:
                // One frame that zeroes totalTimer before the map's first update.
                totalTimer = 0.0f;
                gameMode = 3300;
                break;
            case 3300:
                // Same whole-second transfer and cap as in state 2200.
                if (totalTimer >= (1.0f))
                {
                    int addTime = (int)((float)totalTimer / (1.0f));
                    totalTimer = totalTimer % (1.0f);
                    gameSystemWork.sysData1 = gameSystemWork.sysData1 + addTime;
                    if (gameSystemWork.sysData1 >= 360000)
                    {
                        gameSystemWork.sysData1 = 359999;
                    }
                }
                int retMain;
                retMain = mapMainCTRL.Update_Main();
                // Map results: 1000 and 3000 go to 3500 unchanged, 2000 also sets nextScenario to
                // -1 so MapMain_Destroy keeps the current scenario, and 4000 goes to 3600, which
                // resets and returns to the title. Any other value keeps the map running.
                switch (retMain)
                {
                    case 1000://シナリオクリア
                        gameMode = 3500;
                        break;
                    case 2000://シナリオクリアおよびデータ保存
                        gameSystemWork.nextScenario = -1;
                        gameMode = 3500;
                        break;
                    case 3000://メイン終了
                        gameMode = 3500;
                        break;
                    case 4000://ゲーム終了
                        gameMode = 3600;
                        break;
                }
                break;
            case 3500:
            case 3600:
                // After MapMain_Destroy has chosen the next scenario, 3500 moves to the ending
                // when endingNumber is 0 or more and otherwise back to the intermission.
                MapMain_Destroy();
                if (gameMode == 3500)
                {
                    if (gameSystemWork.endingNumber >= 0)
                    {
                        gameMode = 5000;
                    }
                    else
                    {
                        gameMode = 2000;
                    }
                }
                else
                {
                    soundCTRL.Audio_StopBGM();
                    InitializeGameSystemData();
                    unitManager.UnitInitializeALL();
                    gameMode = 1000;

                }
                break;
            case 5000://エンディング
                // bootOption 100 skips straight to 5500 without creating the ending; otherwise the
                // ending is created and transition animation 0 played with gameModePhase 0.
                if (StDebug.bootOption == 100)
                {
                    gameMode = 5500;
                }
                else
                {
                    EndingMain_Initialize();
                    gameMode = 5100;
                    gameModePhase = (0);
                    transitionCTRL.SetTransitionAnime(0, 0);
                }
                break;
            case 5100:
                // One idle frame between creating the ending and its first update.
                gameMode = 5200;
                break;
            case 5200://エンディング更新
                int repeat;
                // Any result other than -1 keeps the ending running; -1 moves on to 5500.
                repeat = endingMainCTRL.Update_Main();
                if (repeat != -1)
                {
                    break;
                }
                gameMode = 5500;
                break;
            case 5500://エンディング終了()
                // The ending is removed, BGM stops, the work and all units are cleared, and the
                // title is created next.
                EndingMain_Destroy();
                soundCTRL.Audio_StopBGM();
                InitializeGameSystemData();
                unitManager.UnitInitializeALL();
                gameMode = 1000;
                break;
            case 99990:
                // The debug display prefab is created once; state 99991 then updates it every
                // frame with no exit state.
                GameObject prefab = (GameObject)Resources.Load("melroro/prefab/MelroroDebugDisp");
                melroroDebugDispOBJ = Instantiate(prefab) as GameObject;
                melroroDebugDisp = melroroDebugDispOBJ.GetComponent<MelroroDebugDisp>();
                melroroDebugDisp.Initialize(_sysCTRL, soundCTRL, transitionCTRL, unitManager, assetBundlesCTRL);
                gameMode = 99991;
                break;
            case 99991:
                melroroDebugDisp.Update_Main();
                break;
            default:
                break;
        }
        // Counted only on frames that ran the switch; flameTimer is zeroed each such frame.
        flameCount++;
        flameTimer = 0.0f;
    }
}
