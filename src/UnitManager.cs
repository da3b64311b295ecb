/*
 * Loads the game's master tables (items, weapons, skills, magic, classes, characters, class trees,
 * level-up curves, area patterns and unit animations) from CSV text assets into arrays. It then
 * manages a fixed pool of 160 unit slots: each slot is a UnitCTRL, with a sprite object, sprite
 * controller, info object and info controller at the same index in parallel arrays. Initialize
 * must run first, because it loads the tables in dependency order and allocates the slot arrays.
 * Scenario lists, the map view and the game logic are handed in through setters; SetUnit and its
 * callers create units, many helpers query them by state, owner or party, and the ReSet/Delete
 * methods free them. A UnitCTRL state of -1 marks a free slot throughout, and myUpdate moves,
 * flips and advances the visible sprites whenever it is called.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using GameCommon;

// ----------------------------------------------
// ユニットとゲームデータを管理するオブジェクト
// ----------------------------------------------
[System.Serializable]
public class UnitManager : MonoBehaviour
{
    _SystemCTRL _sysCTRL = null;
    
    //  ゲームシステム内容
    [SerializeField]
	public GameSystemWork   gameSystemWork; // ゲームシステムワーク
    
    //  階級データ
    [SerializeField]
    public ClassData[]      classData; // 階級データ
    /// <summary>
    /// Number of entries actually stored in classData by ReadCSV_ClassData. The lookups loop up to
    /// this count, not up to classData.Length.
    /// </summary>
    public int              classDataCount;
    //  武器データ
    public WeaponData[]     weaponData; // 武器データ
    public int              weaponDataCount;
    //  キャラデータ
    public CharactorData[]  charaData; // キャラデータ
    public int              charaDataCount;
    //  スキルデータ
    public SkillData[]      skillData; // スキルデータ
    public int              skillDataCount;
    //  魔法データ
    public MagicData[]      magicData; // 魔法データ
    public int              magicDataCount;
    //  転職ツリーデータ
    public ClassTreeData[]  classTreeData; // 転職ツリーデータ
    public int              classTreeDataCount;
    //  レベルアップデータ
    public LevelUpData      levelUpData; // レベルアップデータ
    /// <summary>
    /// Number of complete 10-row stat patterns read by ReadCSV_LevelUpData, at most 32. It does not
    /// count the experience row.
    /// </summary>
    public int              levelUpDataCount;
    //  アイテムデータ
    public ItemData[]       itemData; // アイテムデータ
    public int              itemDataCount;
    
    // 範囲効果データ
    public int[,]           impactAreaData; // 範囲効果データ
    /// <summary>
    /// Number of 20x20 area patterns stored, four per complete group of 20 CSV rows, which is the
    /// used first dimension of impactAreaData.
    /// </summary>
    public int              impactAreaDataCount;
    
    // ユニットアニメーションファイルデータ
    public UnitAnimeData[]  unitAnimeData; // アニメーションファイルデータ
    public int              unitAnimeDataCount;

    /// <summary>
    /// Screen object under which every unit sprite root is parented by SetUnitSpriteObjectRoot.
    /// ReSetScreenObject swaps it and moves existing sprites under the new one.
    /// </summary>
    public GameObject spriteScreenOBJ;
    /// <summary>
    /// Template GameObject cloned for every unit sprite in LoadUnitSpriteAnimation. Initialize
    /// stores the object passed in by the caller.
    /// </summary>
    public GameObject sspMasterOBJ;

    //  ユニット情報のマスターオブジェクト
    public GameObject unitInfoMasterOBJ;
    /// <summary>
    /// Pool of 160 unit works allocated in Initialize. The array index is the unit's slot number,
    /// shared by every parallel array below, and GetState() == -1 marks a free slot.
    /// </summary>
    [SerializeField]
    public UnitCTRL[]                   unitCTRL; // ユニットワーク
    /// <summary>
    /// Raised by SetUnit and ReLoadUnitWork for each newly filled slot and set back to 0 by
    /// UnitInitializeALL.
    /// </summary>
    public int                          unitCount;

    /// <summary>
    /// spriteOBJ, spriteCTRL, unitInfoOBJ and unitInfoCTRL are 160-entry arrays parallel to
    /// unitCTRL; entry i belongs to slot i and is null while that slot has no graphics.
    /// </summary>
    public GameObject[]                 spriteOBJ; // ユニット用SSPオブジェクト
    public SpriteStudioCTRL[]           spriteCTRL; // ユニット用SSP
    public GameObject[]                 unitInfoOBJ; // ユニット情報オブジェクト
    public UnitInfoCTRL[]               unitInfoCTRL; // ユニット情報

    /// <summary>
    /// 60 entries, allocated and set to null in Initialize.
    /// </summary>
    public GameObject[]                 mercenaryGraphicsOBJ; // 傭兵グラフィックオブジェクト
    public SpriteStudioCTRL[]           mercenaryGraphicsCTRL; // 傭兵グラフィック用SSP

    /// <summary>
    /// 80 reusable slots holding copies of unit graphics outside the map. A null entry is free for
    /// SearchEmptyGraphicsTempIndex, and myUpdate advances every non-null controller.
    /// </summary>
    public GameObject[]                 graphicsTempOBJ; // 一時グラフィックオブジェクト
    public SpriteStudioCTRL[]           graphicsTempCTRL; // 一時グラフィック用SSP
    public GameLogic                    gameLogic;    // ゲームロジック

    /// <summary>
    /// Placement table replaced wholesale by SetScenarioUnitList. SetUnitList and the mercenary
    /// placement methods expect entries with the same scenario and call number to be contiguous and
    /// in a fixed order.
    /// </summary>
    public ScenarioUnitList[]           scenarioUnitList; // シナリオ定義ユニットリスト
    public int                          scenarioUnitListCount;
    /// <summary>
    /// Set by SetMapViewCTRL; MapCursolToUnitPos does nothing while it is null.
    /// </summary>
    MapViewCTRL                         mapViewCTRL;
    /// <summary>
    /// Working list filled by MakeUnitListByState, MakeUnitListByParent and
    /// MakeMercenaryBuyListALL. ChangeVisibilityUnitListOnTemp consumes it from the front.
    /// </summary>
    private List<UnitCTRL>              unitList;    // ユニット一時リスト

    private int initFlag = 0;

    //-------------------------------------------------------
    // CSV汎用ローダー
    //  （パラメーター）
    //  string param ：チェックする文字列
    //  List<string> enumdata ：参照用ENUM辞書リスト
    //  （戻り値）
    //  int ：ENUM辞書リストのどこにも当てはまらなかった場合は „-1“。それ以外は文字列のインデックス番号を返す
    //-------------------------------------------------------
    public int CheckCSVParam(string param, List<string> enumdata)
    {
        // Linear search of the column's value list. It returns the position of the first exact,
        // case-sensitive match, or -1. For the list None, Fire, Ice, the cell Ice gives 2 and Wind
        // gives -1.
        int ret = -1;
        int i, j;
        
        // An empty string returns -1 without reading the list.
        if (param.Length <= 0) return ret;
        
        // Placeholder cells mean no value and also give -1, even if the list itself holds that
        // character. These are the ASCII hyphen, the full-width hyphen, the dash variants, the
        // long-vowel mark, or a single half- or full-width space.
        if ((param == "-") || (param == "－") || (param == "―") || (param == "‐") || (param == "ー") || (param == " ") || (param == "　")) {
            return ret;
        }
        
        j = enumdata.Count;
        for (i = 0; i < j; i++)
        {
            if (enumdata[i] != param) continue;
            
            ret = i;
            break;
        }
        return ret;
    }

    //-------------------------------------------------------
    // 階級データの取得
    // csvファイルを読込、リストに記録する
    //-------------------------------------------------------
    public int ReadCSV_ClassData(string path)
    {
        // Every ReadCSV_* reader here expects the same sheet layout. Optional ENUMTOP and
        // ENUM/SELFLIST/STRING definition lines come first, then a START line whose cells are the
        // column names, then data lines up to an END line. This one fills classData with one entry
        // per data line and returns how many it stored.
        int i, j, l, m, startp, startflag, commenttop, k, y, z;
        string[] strSplit;
        string[] rowDatas;

        List<string> enumList;
        List<string>[] enumArray;
        int[] enumProc;

        var splitOptions = System.StringSplitOptions.RemoveEmptyEntries;

        TextAsset csvfile = Resources.Load(path) as TextAsset;
        // Splitting on both CR and LF with RemoveEmptyEntries drops blank lines. A CRLF line end
        // therefore does not produce an extra empty entry, and tmpSplit indexes run over non-blank
        // lines only.
        string[] tmpSplit = csvfile.text.Split(new[] { '\r', '\n' }, splitOptions);
        char[] splitchar = { ',' };

        y = tmpSplit.Length;
        z = 0;

        classDataCount = 0;
        commenttop = startflag = startp = 0;
        for (i = 0; i < y; i++)
        {
            // Cells are also split with RemoveEmptyEntries, so an empty cell disappears and every
            // later cell moves one index left. Each column the reader indexes must hold some text,
            // for example a dash.
            rowDatas = tmpSplit[i].Split(splitchar, splitOptions);
            if (rowDatas.Length == 0) continue;
            if (startflag == 0)
            {
                if ((rowDatas[0] == "START") || (rowDatas[0] == "start") || (rowDatas[0] == "Start"))
                {
                    startflag = 1;
                    commenttop = i;
                    z = tmpSplit[i].Split(splitchar, splitOptions).Length;
                }
            }
            else
            {
                if ((rowDatas[0] == "END") || (rowDatas[0] == "end") || (rowDatas[0] == "End")) break;
                classDataCount++;
            }
        }
        
        // The array is sized by the first pass. If the second pass stores fewer entries, the tail
        // stays null and classDataCount is lowered to the stored count at the end.
        classData = new ClassData[classDataCount];
        
        enumList = new List<string>();
        enumArray = new List<string>[z];
        enumProc = new int[z];

        // enumList takes the START line's cells, so enumList[c] is the name of column c and
        // enumArray[c] collects that column's allowed values. Cell 0 is the START word itself.
        rowDatas = tmpSplit[commenttop].Split(splitchar, splitOptions);
        for (i = 0; i < z; i++)
        {
            enumList.Add(rowDatas[i]);
            enumArray[i] = new List<string>();
            enumProc[i] = 0; //データの記録されているカウント　-1でSTRINGの意味
        }
        
        // Find the ENUMTOP line. The startp > 0 test below reads definitions only when ENUMTOP is
        // not the very first line.
        startp = -1;
        for (i = 0; i < y; i++)
        {
            rowDatas = tmpSplit[i].Split(splitchar, splitOptions);
            if (rowDatas.Length == 0) continue;
            if (rowDatas[0] != "ENUMTOP") continue;
            
            startp = i;
            break;
        }

        if (startp > 0)
        {
            // For each column j, scan the definition lines between ENUMTOP and START for rows
            // whose second cell names that column. Several rows may feed one column, and their
            // values are appended in file order.
            for (j = 0; j < z; j++)
            {
                for (i = startp; i < commenttop; i++)
                {
                    rowDatas = tmpSplit[i].Split(splitchar, splitOptions);
                    if (rowDatas.Length == 0) continue;
                    if ((rowDatas[0] == "START") || (rowDatas[0] == "start") || (rowDatas[0] == "Start")) break;
                    
                    if ((rowDatas[0] != "ENUM") && (rowDatas[0] != "SELFLIST") && (rowDatas[0] != "STRING")) continue;
                    
                    if (enumList[j] != rowDatas[1]) continue; //enumList > rowDatas;の順
                    
                    // ENUM row: the cells from index 2 onward are the column's values in order, so
                    // ENUM,category,A,B,C maps A to 0, B to 1 and C to 2.
                    if (rowDatas[0] == "ENUM")
                    {
                        l = tmpSplit[i].Split(splitchar, splitOptions).Length - 2;
                        
                        for (k = 0; k < l; k++)
                        {
                            enumArray[j].Add(rowDatas[2 + k]);
                            enumProc[j]++;
                        }
                    }
                    else if (rowDatas[0] == "SELFLIST")
                    {
                        // SELFLIST row: the third cell names another column m, and that column's
                        // value from every data line becomes this column's list. The index
                        // CheckCSVParam returns for a cell is then a data line's position. If the
                        // name is not found, m stays 0.
                        m = 0;
                        for (k = 0; k < z; k++)
                        {
                            if (enumList[k] != rowDatas[2]) continue;
                            
                            m = k; //data
                            break;
                        }
                        
                        for (k = 0; k < classDataCount; k++)
                        {
                            // rowDatas is overwritten here; the enclosing loop splits its own
                            // definition line again on the next pass, so this does not disturb the
                            // scan.
                            rowDatas = tmpSplit[commenttop + 1 + k].Split(splitchar, splitOptions);
                            if (rowDatas.Length == 0) continue;
                            
                            enumArray[j].Add(rowDatas[m]);
                            enumProc[j]++;
                        }
                    }
                    else // STRINGの意味
                    {
                        // A STRING row only writes -1 into enumProc for that column and adds no
                        // values to its list.
                        enumProc[j] = -1;
                    }
                }
            }
        }

        // Second pass: j counts stored entries and becomes each entry's classID, so classID equals
        // the entry's index in classData. GetClassData searches by classID and GetClassNumber
        // returns the index, so both give the same number.
        j = 0;
        for (i = 0; i < classDataCount; i++)
        {
            rowDatas = tmpSplit[commenttop + 1 + i].Split(splitchar, splitOptions);
            if (rowDatas.Length == 0) continue;
            
            if ((rowDatas[0] == "END") || (rowDatas[0] == "end") || (rowDatas[0] == "End")) break;

            classData[j] = new ClassData();

            // データ格納
            classData[j].classID = j;
            classData[j].groupType = 0; //groupType：0＝冒険者グループ/ 1～50:リザード族グループ/ 51～100:カタツムリ族グループ/ 101～150:スライム族グループ/ 151～200:ウニ族グループ/ 201～250:マンドレイク族グループ

            // Enumerated columns store the index of the cell's text in that column's definition
            // list, or -1 when it is absent or a placeholder. Column 5, the unit size, is read a
            // few lines further down.
            classData[j].category = CheckCSVParam(rowDatas[6], enumArray[6]);
            classData[j].unitType = CheckCSVParam(rowDatas[7], enumArray[7]);
            classData[j].moveRange = int.Parse(rowDatas[8]);
            classData[j].commandRange = int.Parse(rowDatas[9]);
            classData[j].commandATK = int.Parse(rowDatas[10]);
            classData[j].commandDEF = int.Parse(rowDatas[11]);
            classData[j].commandMAG = int.Parse(rowDatas[12]);
            classData[j].commandREG = int.Parse(rowDatas[13]);
            classData[j].moveType = CheckCSVParam(rowDatas[14], enumArray[14]);
            classData[j].Level_MAX = int.Parse(rowDatas[15]);
            classData[j].mercenaryMax = int.Parse(rowDatas[16]);
            classData[j].unitSize = CheckCSVParam(rowDatas[5], enumArray[5]);
            classData[j].battleSpeed = int.Parse(rowDatas[17]);
            classData[j].guardCharactor = CheckCSVParam(rowDatas[18], enumArray[18]);
            classData[j].weaponNum = CheckCSVParam(rowDatas[19], enumArray[19]);
            classData[j].exp_set = int.Parse(rowDatas[20]);
            classData[j].money_set = int.Parse(rowDatas[21]);
            classData[j].cost = int.Parse(rowDatas[22]);
            classData[j].HP_MAX = int.Parse(rowDatas[23]);
            // Rounds HP_MAX down to a multiple of 10: 137 becomes 130, and 140 stays 140.
            classData[j].HP_MAX -= (classData[j].HP_MAX % 10);              // HP_MAXをデータ処理上１０で丸める
            classData[j].MP_MAX = int.Parse(rowDatas[24]);
            classData[j].p_Attack = int.Parse(rowDatas[25]);
            classData[j].p_Defense = int.Parse(rowDatas[26]);
            classData[j].m_Attack = int.Parse(rowDatas[27]);
            classData[j].m_Defense = int.Parse(rowDatas[28]);
            classData[j].map_Land = int.Parse(rowDatas[29]);
            classData[j].map_Water = int.Parse(rowDatas[30]);
            classData[j].map_Sky = int.Parse(rowDatas[31]);
            classData[j].map_Indoor = int.Parse(rowDatas[32]);
            // A dash stores -1; other text is looked up by search name, which also gives -1 when
            // nothing matches. The skill and magic tables must be loaded before this reader for
            // the lookups to find anything.
            if ((rowDatas[33] == "－") || (rowDatas[33] == "-")) classData[j].magicData1 = -1;
            else classData[j].magicData1 = GetMagicNumber(rowDatas[33]);
            if ((rowDatas[34] == "－") || (rowDatas[34] == "-")) classData[j].magicData2 = -1;
            else classData[j].magicData2 = GetMagicNumber(rowDatas[34]);

            if ((rowDatas[35] == "－") || (rowDatas[35] == "-")) classData[j].skillData1 = -1;
            else classData[j].skillData1 = GetSkillNumber(rowDatas[35]);
            if ((rowDatas[36] == "－") || (rowDatas[36] == "-")) classData[j].skillData2 = -1;
            else classData[j].skillData2 = GetSkillNumber(rowDatas[36]);

            classData[j].searchName = rowDatas[1];
            // name holds four language variants, indexed like StWork.selectLanguage. Variants 0
            // and 1 come from columns 2 and 3, and variants 2 and 3 from columns 41 and 42 at the
            // end of the line.
            classData[j].name = new string[4];
            classData[j].name[0] = rowDatas[2];
            classData[j].name[1] = rowDatas[3];
            classData[j].name[2] = rowDatas[41];
            classData[j].name[3] = rowDatas[42];

            classData[j].animeFileName = rowDatas[4];
            
            // 日本語の解説
            classData[j].description = new string[4];
            // Description cells use the ⏎ character as a line break. A⏎B becomes A, CRLF, B, CRLF,
            // so the text always ends with a line break.
            classData[j].description[0] = string.Empty;
            strSplit = rowDatas[37].Split('⏎');
            for (l = 0; l < strSplit.Length; l++) classData[j].description[0] += (strSplit[l] + "\r\n");
            classData[j].description[1] = string.Empty;
            strSplit = rowDatas[38].Split('⏎');
            // Variants 1 and 3 also turn full-width commas back into ASCII commas, since an ASCII
            // comma inside a cell would have been split off as a separate cell.
            for (l = 0; l < strSplit.Length; l++) classData[j].description[1] += (strSplit[l].Replace("，", ",") + "\r\n");

            // 英語の解説
            classData[j].description[2] = string.Empty;
            strSplit = rowDatas[39].Split('⏎');
            for (l = 0; l < strSplit.Length; l++) classData[j].description[2] += (strSplit[l] + "\r\n");
            classData[j].description[3] = string.Empty;
            strSplit = rowDatas[40].Split('⏎');
            for (l = 0; l < strSplit.Length; l++) classData[j].description[3] += (strSplit[l].Replace("，", ",") + "\r\n");

            j++;
        }
        // The stored count replaces the first-pass count and is also the return value.
        classDataCount = j;

        return classDataCount;
    }

    //-------------------------------------------------------
    // 武器データの取得
    // csvファイルを読込、リストに記録する
    //-------------------------------------------------------
    public int ReadCSV_WeaponData(string path)
    {
        // Reads the weapon table with the same START/END and definition handling as
        // ReadCSV_ClassData. Entries stay in line order and are addressed by that index through
        // GetweaponData and ClassData.weaponNum.
        int i, j, l, m, startp, startflag, commenttop, k, y, z;
        string[] rowDatas;

        List<string> enumList;
        List<string>[] enumArray;
        int[] enumProc;

        var splitOptions = System.StringSplitOptions.RemoveEmptyEntries;

        TextAsset csvfile = Resources.Load(path) as TextAsset;
        string[] tmpSplit = csvfile.text.Split(new[] { '\r', '\n' }, splitOptions);
        char[] splitchar = { ',' };

        y = tmpSplit.Length;
        z = 0;

        weaponDataCount = 0;
        commenttop = startflag = startp = 0;
        for (i = 0; i < y; i++)
        {
            rowDatas = tmpSplit[i].Split(splitchar, splitOptions);
            if (rowDatas.Length == 0) continue;
            if (startflag == 0)
            {
                if ((rowDatas[0] == "START") || (rowDatas[0] == "start") || (rowDatas[0] == "Start"))
                {
                    startflag = 1;
                    commenttop = i;
                    z = tmpSplit[i].Split(splitchar, splitOptions).Length;
                }
            }
            else
            {
                if ((rowDatas[0] == "END") || (rowDatas[0] == "end") || (rowDatas[0] == "End")) break;
                weaponDataCount++;
            }
        }
        // Sized from the first pass; weaponDataCount is lowered to the filled count at the end.
        weaponData = new WeaponData[weaponDataCount];
        
        enumList = new List<string>();
        enumArray = new List<string>[z];
        enumProc = new int[z];

        rowDatas = tmpSplit[commenttop].Split(splitchar, splitOptions);
        for (i = 0; i < z; i++)
        {
            enumList.Add(rowDatas[i]);
            enumArray[i] = new List<string>();
            enumProc[i] = 0; //データの記録されているカウント　-1でSTRINGの意味
        }
        
        startp = -1;
        for (i = 0; i < y; i++)
        {
            rowDatas = tmpSplit[i].Split(splitchar, splitOptions);
            if (rowDatas.Length == 0) continue;
            if (rowDatas[0] != "ENUMTOP") continue;
            
            startp = i;
            break;
        }

        if (startp > 0)
        {
            for (j = 0; j < z; j++)
            {
                for (i = startp; i < commenttop; i++)
                {
                    rowDatas = tmpSplit[i].Split(splitchar, splitOptions);
                    if (rowDatas.Length == 0) continue;
                    if ((rowDatas[0] == "START") || (rowDatas[0] == "start") || (rowDatas[0] == "Start")) break;
                    
                    if ((rowDatas[0] != "ENUM") && (rowDatas[0] != "SELFLIST") && (rowDatas[0] != "STRING")) continue;
                    
                    if (enumList[j] != rowDatas[1]) continue; //enumList > rowDatas;の順
                    
                    // The same ENUM, SELFLIST and STRING handling as in the class reader builds
                    // the per-column value lists used for the category column below.
                    if (rowDatas[0] == "ENUM")
                    {
                        l = tmpSplit[i].Split(splitchar, splitOptions).Length - 2;
                        
                        for (k = 0; k < l; k++)
                        {
                            enumArray[j].Add(rowDatas[2 + k]);
                            enumProc[j]++;
                        }
                    }
                    else if (rowDatas[0] == "SELFLIST")
                    {
                        m = 0;
                        for (k = 0; k < z; k++)
                        {
                            if (enumList[k] != rowDatas[2]) continue;
                            
                            m = k; //data
                            break;
                        }
                        
                        for (k = 0; k < weaponDataCount; k++)
                        {
                            rowDatas = tmpSplit[commenttop + 1 + k].Split(splitchar, splitOptions);
                            if (rowDatas.Length == 0) continue;
                            
                            enumArray[j].Add(rowDatas[m]);
                            enumProc[j]++;
                        }
                    }
                    else // STRINGの意味
                    {
                        enumProc[j] = -1;
                    }
                }
            }
        }

        j = 0;
        for (i = 0; i < weaponDataCount; i++)
        {
            rowDatas = tmpSplit[commenttop + 1 + i].Split(splitchar, splitOptions);
            if (rowDatas.Length == 0) continue;
            
            if ((rowDatas[0] == "END") || (rowDatas[0] == "end") || (rowDatas[0] == "End")) break;

            weaponData[j] = new WeaponData();

            // データ格納
            weaponData[j].category = CheckCSVParam(rowDatas[3], enumArray[3]);
            // Column 3 is the enumerated category. Columns 24 to 32 hold the minimum and maximum
            // range, hit rate, both attack values and the four terrain values, all parsed as
            // integers, so a non-numeric cell there throws a FormatException.
            weaponData[j].range_MIN = int.Parse(rowDatas[24]);
            weaponData[j].range_MAX = int.Parse(rowDatas[25]);
            weaponData[j].hitrate = int.Parse(rowDatas[26]);
            weaponData[j].p_Attack = int.Parse(rowDatas[27]);
            weaponData[j].m_Attack = int.Parse(rowDatas[28]);
            weaponData[j].map_Land = int.Parse(rowDatas[29]);
            weaponData[j].map_Water = int.Parse(rowDatas[30]);
            weaponData[j].map_Sky = int.Parse(rowDatas[31]);
            weaponData[j].map_Indoor = int.Parse(rowDatas[32]);

            // attackEffect takes the twenty consecutive columns 4 to 23: attackEffect[k] comes
            // from column 4 + k.
            weaponData[j].attackEffect = new int[20];
            for (k = 0; k < 20; k++) weaponData[j].attackEffect[k] = int.Parse(rowDatas[4 + k]);

            // Column 1 is the weapon name and column 2 its animation file name; both are stored as
            // plain text.
            weaponData[j].name = rowDatas[1];
            weaponData[j].animeFileName = rowDatas[2];

            j++;
        }
        weaponDataCount = j;

        return weaponDataCount;
    }

    //-------------------------------------------------------
    // キャラクターデータの取得
    // csvファイルを読込、リストに記録する
    //-------------------------------------------------------
    public int ReadCSV_CharactorData(string path)
    {
        // Reads character lines with the shared sheet handling. Each stored entry gets charactorID
        // equal to its index, which GetCharactorData searches for and GetCharactorNumber returns.
        int i, j, l, m, startp, startflag, commenttop, k, y, z;
        string[] rowDatas;

        List<string> enumList;
        List<string>[] enumArray;
        int[] enumProc;

        var splitOptions = System.StringSplitOptions.RemoveEmptyEntries;
        
        TextAsset csvfile = Resources.Load(path) as TextAsset;
        string[] tmpSplit = csvfile.text.Split(new[] { '\r', '\n' }, splitOptions);
        char[] splitchar = { ',' };

        y = tmpSplit.Length;
        z = 0;

        charaDataCount = 0;
        commenttop = startflag = startp = 0;
        for (i = 0; i < y; i++)
        {
            rowDatas = tmpSplit[i].Split(splitchar, splitOptions);
            if (rowDatas.Length == 0) continue;
            if (startflag == 0)
            {
                if ((rowDatas[0] == "START") || (rowDatas[0] == "start") || (rowDatas[0] == "Start"))
                {
                    startflag = 1;
                    commenttop = i;
                    z = tmpSplit[i].Split(splitchar, splitOptions).Length;
                }
            }
            else
            {
                if ((rowDatas[0] == "END") || (rowDatas[0] == "end") || (rowDatas[0] == "End")) break;
                charaDataCount++;
            }
        }
        charaData = new CharactorData[charaDataCount];
        
        enumList = new List<string>();
        enumArray = new List<string>[z];
        enumProc = new int[z];

        rowDatas = tmpSplit[commenttop].Split(splitchar, splitOptions);
        for (i = 0; i < z; i++)
        {
            enumList.Add(rowDatas[i]);
            enumArray[i] = new List<string>();
            enumProc[i] = 0; //データの記録されているカウント　-1でSTRINGの意味
        }
        
        startp = -1;
        for (i = 0; i < y; i++)
        {
            rowDatas = tmpSplit[i].Split(splitchar, splitOptions);
            if (rowDatas.Length == 0) continue;
            if (rowDatas[0] != "ENUMTOP") continue;
            
            startp = i;
            break;
        }

        // Definitions only load when an ENUMTOP line precedes START. The category and affinity
        // columns below depend on the lists built here.
        if (startp > 0)
        {
            for (j = 0; j < z; j++)
            {
                for (i = startp; i < commenttop; i++)
                {
                    rowDatas = tmpSplit[i].Split(splitchar, splitOptions);
                    if (rowDatas.Length == 0) continue;
                    if ((rowDatas[0] == "START") || (rowDatas[0] == "start") || (rowDatas[0] == "Start")) break;
                    
                    if ((rowDatas[0] != "ENUM") && (rowDatas[0] != "SELFLIST") && (rowDatas[0] != "STRING")) continue;
                    
                    if (enumList[j] != rowDatas[1]) continue; //enumList > rowDatas;の順
                    
                    if (rowDatas[0] == "ENUM")
                    {
                        l = tmpSplit[i].Split(splitchar, splitOptions).Length - 2;
                        
                        for (k = 0; k < l; k++)
                        {
                            enumArray[j].Add(rowDatas[2 + k]);
                            enumProc[j]++;
                        }
                    }
                    else if (rowDatas[0] == "SELFLIST")
                    {
                        m = 0;
                        for (k = 0; k < z; k++)
                        {
                            if (enumList[k] != rowDatas[2]) continue;
                            
                            m = k; //data
                            break;
                        }
                        
                        for (k = 0; k < charaDataCount; k++)
                        {
                            rowDatas = tmpSplit[commenttop + 1 + k].Split(splitchar, splitOptions);
                            if (rowDatas.Length == 0) continue;
                            
                            enumArray[j].Add(rowDatas[m]);
                            enumProc[j]++;
                        }
                    }
                    else // STRINGの意味
                    {
                        enumProc[j] = -1;
                    }
                }
            }
        }

        j = 0;
        for (i = 0; i < charaDataCount; i++)
        {
            rowDatas = tmpSplit[commenttop + 1 + i].Split(splitchar, splitOptions);
            if (rowDatas.Length == 0) continue;
            
            if ((rowDatas[0] == "END") || (rowDatas[0] == "end") || (rowDatas[0] == "End")) break;

            charaData[j] = new CharactorData();

            // データ格納
            charaData[j].charactorID = j;
            // entryFlag is 0 when column 4 holds any of four dash-like placeholders and 1 for any
            // other text. DeleteUnitDead, ReSetUnitWorkALL and DeleteEnemyEntryUnit keep leaders
            // with flag 1 and wipe the rest.
            if ((rowDatas[4] == "－") || (rowDatas[4] == "-") || (rowDatas[4] == "ー") || (rowDatas[4] == "‐")) charaData[j].entryFlag = 0;
            else charaData[j].entryFlag = 1;
            // Column 5 is the enumerated category and column 6 the level-up pattern number, stored
            // as read.
            charaData[j].category = CheckCSVParam(rowDatas[5], enumArray[5]);
            charaData[j].levelUpType = int.Parse(rowDatas[6]);
            charaData[j].HP_MAX = int.Parse(rowDatas[7]);
            // Same rounding as the class HP: 95 becomes 90. GetMercenaryHP_MAX later adds this
            // value to the class value.
            charaData[j].HP_MAX -= (charaData[j].HP_MAX % 10);              // HP_MAXをデータ処理上10で丸める
            charaData[j].MP_MAX = int.Parse(rowDatas[8]);
            charaData[j].p_Attack = int.Parse(rowDatas[9]);
            charaData[j].p_Defense = int.Parse(rowDatas[10]);
            charaData[j].m_Attack = int.Parse(rowDatas[11]);
            charaData[j].m_Defense = int.Parse(rowDatas[12]);
            charaData[j].dexterity = int.Parse(rowDatas[13]);
            charaData[j].agility = int.Parse(rowDatas[14]);
            charaData[j].luck = int.Parse(rowDatas[15]);
            charaData[j].magicRegist = int.Parse(rowDatas[16]);
            // Four dash spellings count as empty here and give -1. Other text goes through the
            // magic and skill name lookups, so those tables must already be loaded.
            if ((rowDatas[21] == "－") || (rowDatas[21] == "-") || (rowDatas[21] == "ー") || (rowDatas[21] == "‐")) charaData[j].magicData1 = -1;
            else charaData[j].magicData1 = GetMagicNumber(rowDatas[21]);
            if ((rowDatas[22] == "－") || (rowDatas[22] == "-") || (rowDatas[22] == "ー") || (rowDatas[22] == "‐")) charaData[j].magicData2 = -1;
            else charaData[j].magicData2 = GetMagicNumber(rowDatas[22]);
            if ((rowDatas[23] == "－") || (rowDatas[23] == "-") || (rowDatas[23] == "ー") || (rowDatas[23] == "‐")) charaData[j].skillData1 = -1;
            else charaData[j].skillData1 = GetSkillNumber(rowDatas[23]);
            if ((rowDatas[24] == "－") || (rowDatas[24] == "-") || (rowDatas[24] == "ー") || (rowDatas[24] == "‐")) charaData[j].skillData2 = -1;
            else charaData[j].skillData2 = GetSkillNumber(rowDatas[24]);
            charaData[j].affinityList = new int[4];
            // affinityList[k] is the enumerated value of column 17 + k, so the four affinity
            // columns are 17 to 20.
            for (k = 0; k < 4; k++) charaData[j].affinityList[k] = CheckCSVParam(rowDatas[17 + k], enumArray[17 + k]);

            charaData[j].searchName = rowDatas[1];
            
            // Language 0 is column 2, and the other three come from columns 25 to 27 at the end of
            // the line.
            charaData[j].name = new string[4];
            charaData[j].name[0] = rowDatas[2];
            
            charaData[j].name[1] = rowDatas[25];
            charaData[j].name[2] = rowDatas[26];
            charaData[j].name[3] = rowDatas[27];
            
            charaData[j].animeFileName = rowDatas[3];

            j++;
        }
        // Stored count, returned to the caller and used as the search bound of every character
        // lookup.
        charaDataCount = j;

        return charaDataCount;
    }

    //-------------------------------------------------------
    // スキルデータの取得
    // csvファイルを読込、リストに記録する
    //-------------------------------------------------------
    public int ReadCSV_SkillData(string path)
    {
        // Reads skills with the shared sheet handling. ll is the width of the attack-effect block,
        // and it shifts every later column index by 20.
        int i, j, l, ll, m, startp, startflag, commenttop, k, y, z;
        string[] strSplit;
        string[] rowDatas;

        List<string> enumList;
        List<string>[] enumArray;
        int[] enumProc;

        var splitOptions = System.StringSplitOptions.RemoveEmptyEntries;

        TextAsset csvfile = Resources.Load(path) as TextAsset;
        string[] tmpSplit = csvfile.text.Split(new[] { '\r', '\n' }, splitOptions);
        char[] splitchar = { ',' };

        y = tmpSplit.Length;
        z = 0;

        skillDataCount = 0;
        commenttop = startflag = startp = 0;
        for (i = 0; i < y; i++)
        {
            rowDatas = tmpSplit[i].Split(splitchar, splitOptions);
            if (rowDatas.Length == 0) continue;
            if (startflag == 0)
            {
                if ((rowDatas[0] == "START") || (rowDatas[0] == "start") || (rowDatas[0] == "Start"))
                {
                    startflag = 1;
                    commenttop = i;
                    z = tmpSplit[i].Split(splitchar, splitOptions).Length;
                }
            }
            else
            {
                if ((rowDatas[0] == "END") || (rowDatas[0] == "end") || (rowDatas[0] == "End")) break;
                skillDataCount++;
            }
        }
        skillData = new SkillData[skillDataCount];
        
        enumList = new List<string>();
        enumArray = new List<string>[z];
        enumProc = new int[z];

        rowDatas = tmpSplit[commenttop].Split(splitchar, splitOptions);
        for (i = 0; i < z; i++)
        {
            enumList.Add(rowDatas[i]);
            enumArray[i] = new List<string>();
            enumProc[i] = 0; //データの記録されているカウント　-1でSTRINGの意味
        }
        
        startp = -1;
        for (i = 0; i < y; i++)
        {
            rowDatas = tmpSplit[i].Split(splitchar, splitOptions);
            if (rowDatas.Length == 0) continue;
            if (rowDatas[0] != "ENUMTOP") continue;
            
            startp = i;
            break;
        }

        if (startp > 0)
        {
            for (j = 0; j < z; j++)
            {
                for (i = startp; i < commenttop; i++)
                {
                    rowDatas = tmpSplit[i].Split(splitchar, splitOptions);
                    if (rowDatas.Length == 0) continue;
                    if ((rowDatas[0] == "START") || (rowDatas[0] == "start") || (rowDatas[0] == "Start")) break;
                    
                    if ((rowDatas[0] != "ENUM") && (rowDatas[0] != "SELFLIST") && (rowDatas[0] != "STRING")) continue;
                    
                    if (enumList[j] != rowDatas[1]) continue; //enumList > rowDatas;の順
                    
                    if (rowDatas[0] == "ENUM")
                    {
                        l = tmpSplit[i].Split(splitchar, splitOptions).Length - 2;
                        
                        for (k = 0; k < l; k++)
                        {
                            enumArray[j].Add(rowDatas[2 + k]);
                            enumProc[j]++;
                        }
                    }
                    else if (rowDatas[0] == "SELFLIST")
                    {
                        m = 0;
                        for (k = 0; k < z; k++)
                        {
                            if (enumList[k] != rowDatas[2]) continue;
                            
                            m = k; //data
                            break;
                        }
                        
                        for (k = 0; k < skillDataCount; k++)
                        {
                            rowDatas = tmpSplit[commenttop + 1 + k].Split(splitchar, splitOptions);
                            if (rowDatas.Length == 0) continue;
                            
                            enumArray[j].Add(rowDatas[m]);
                            enumProc[j]++;
                        }
                    }
                    else // STRINGの意味
                    {
                        enumProc[j] = -1;
                    }
                }
            }
        }

        j = 0;
        for (i = 0; i < skillDataCount; i++)
        {
            rowDatas = tmpSplit[commenttop + 1 + i].Split(splitchar, splitOptions);
            if (rowDatas.Length == 0) continue;
            
            if ((rowDatas[0] == "END") || (rowDatas[0] == "end") || (rowDatas[0] == "End")) break;

            skillData[j] = new SkillData();

            // データ格納
            skillData[j].attackEffect = new int[20];
            skillData[j].name = new string[4];
            skillData[j].description = new string[4];
            skillData[j].descriptionShort = new string[4];
            
            // Slot and icon types are enumerated indexes from columns 3 and 4, or -1.
            skillData[j].slotType = CheckCSVParam(rowDatas[3], enumArray[3]);
            skillData[j].iconType = CheckCSVParam(rowDatas[4], enumArray[4]);
            // conditions is a one-bit mask: the enumerated index of column 5 becomes 1 shifted
            // left by that index. Index 3 gives 8, and a missing value gives 0.
            l = CheckCSVParam(rowDatas[5], enumArray[5]);
            if (l <= -1) skillData[j].conditions = 0;
            else skillData[j].conditions = (1 << l);
            skillData[j].commandRange = int.Parse(rowDatas[6]);
            l = 0;
            // The four command modifiers are stored as the cell value minus 100, so 120 becomes 20
            // and 80 becomes -20. A 0 or dash cell gives 0 instead of -100.
            if ((rowDatas[7] != "0") && (rowDatas[7] != "０") && (rowDatas[7] != string.Empty) && (rowDatas[7] != "-") && (rowDatas[7] != "－")) l = int.Parse(rowDatas[7]) - 100;
            skillData[j].commandAT = (l);
            l = 0;
            if ((rowDatas[8] != "0") && (rowDatas[8] != "０") && (rowDatas[8] != string.Empty) && (rowDatas[8] != "-") && (rowDatas[8] != "－")) l = int.Parse(rowDatas[8]) - 100;
            skillData[j].commandDF = (l);
            l = 0;
            if ((rowDatas[9] != "0") && (rowDatas[9] != "０") && (rowDatas[9] != string.Empty) && (rowDatas[9] != "-") && (rowDatas[9] != "－")) l = int.Parse(rowDatas[9]) - 100;
            skillData[j].commandMAT = (l);
            l = 0;
            if ((rowDatas[10] != "0") && (rowDatas[10] != "０") && (rowDatas[10] != string.Empty) && (rowDatas[10] != "-") && (rowDatas[10] != "－")) l = int.Parse(rowDatas[10]) - 100;
            skillData[j].commandMDF = (l);
            // The unit stats, move, mercenary count, HP, MP, dexterity and agility in columns 11
            // to 20 are plain integers.
            skillData[j].unitAT = int.Parse(rowDatas[11]);
            skillData[j].unitDF = int.Parse(rowDatas[12]);
            skillData[j].unitMAT = int.Parse(rowDatas[13]);
            skillData[j].unitMDF = int.Parse(rowDatas[14]);
            skillData[j].move = int.Parse(rowDatas[15]);
            skillData[j].mercenary = int.Parse(rowDatas[16]);
            skillData[j].HP = int.Parse(rowDatas[17]);
            skillData[j].MP = int.Parse(rowDatas[18]);
            skillData[j].dexterity = int.Parse(rowDatas[19]);
            skillData[j].agility = int.Parse(rowDatas[20]);
            ll = 20;
            // attackEffect[k] comes from column 21 + k, covering columns 21 to 40.
            for (k = 0; k < ll; k++) skillData[j].attackEffect[k] = int.Parse(rowDatas[21 + k]);
            // specialEffects is a one-bit mask offset by one. Index 0 of column 41 means none,
            // index 1 sets bit 0 (value 1), and index 3 gives 4.
            l = CheckCSVParam(rowDatas[21 + ll], enumArray[21 + ll]);
            if (l <= 0) skillData[j].specialEffects = 0;
            else skillData[j].specialEffects = (1 << (l - 1));
            skillData[j].animeFileName = "";

            // name[0] is column 1; the search name used by GetSkillNumber is column 2.
            skillData[j].name[0] = rowDatas[1];
            skillData[j].searchName = rowDatas[2];

            // From column 42 on, each language has a long and a short description, and languages 1
            // to 3 also have a name before them. The groups are 42-43, 44-46, 47-49 and 50-52.
            skillData[j].description[0] = string.Empty;
            strSplit = rowDatas[22 + (ll)].Split('⏎');
            for (k = 0; k < strSplit.Length; k++) skillData[j].description[0] += (strSplit[k] + "\r\n");
            skillData[j].descriptionShort[0] = string.Empty;
            strSplit = rowDatas[23 + (ll)].Split('⏎');
            for (k = 0; k < strSplit.Length; k++) skillData[j].descriptionShort[0] += (strSplit[k] + "\r\n");
            
            skillData[j].name[1] = rowDatas[24 + (ll)];
            skillData[j].description[1] = string.Empty;
            strSplit = rowDatas[25 + (ll)].Split('⏎');
            for (k = 0; k < strSplit.Length; k++) skillData[j].description[1] += (strSplit[k].Replace("，", ",") + "\r\n");
            skillData[j].descriptionShort[1] = string.Empty;
            strSplit = rowDatas[26 + (ll)].Split('⏎');
            for (k = 0; k < strSplit.Length; k++) skillData[j].descriptionShort[1] += (strSplit[k].Replace("，", ",") + "\r\n");
            
            skillData[j].name[2] = rowDatas[27 + (ll)];
            skillData[j].description[2] = string.Empty;
            strSplit = rowDatas[28 + (ll)].Split('⏎');
            for (k = 0; k < strSplit.Length; k++) skillData[j].description[2] += (strSplit[k] + "\r\n");
            skillData[j].descriptionShort[2] = string.Empty;
            strSplit = rowDatas[29 + (ll)].Split('⏎');
            for (k = 0; k < strSplit.Length; k++) skillData[j].descriptionShort[2] += (strSplit[k] + "\r\n");
            
            skillData[j].name[3] = rowDatas[30 + (ll)];
            skillData[j].description[3] = string.Empty;
            strSplit = rowDatas[31 + (ll)].Split('⏎');
            for (k = 0; k < strSplit.Length; k++) skillData[j].description[3] += (strSplit[k].Replace("，", ",") + "\r\n");
            skillData[j].descriptionShort[3] = string.Empty;
            strSplit = rowDatas[32 + (ll)].Split('⏎');
            for (k = 0; k < strSplit.Length; k++) skillData[j].descriptionShort[3] += (strSplit[k].Replace("，", ",") + "\r\n");

            j++;
        }
        // Stored count and return value; GetSkillNumber searches only up to it.
        skillDataCount = j;

        return skillDataCount;
    }

    //-------------------------------------------------------
    // アイテムデータの取得
    // csvファイルを読込、リストに記録する
    //-------------------------------------------------------
    public int ReadCSV_ItemData(string path, int mode = 0)
    {
        // Reads items with the shared sheet handling. With mode 0 the three learning columns are
        // not read, so it can run before the magic, skill and character tables exist; Initialize
        // runs it again with mode 1 once they are loaded, rebuilding the whole array.
        int i, j, l, m, startp, startflag, commenttop, k, y, z;
        string[] strSplit;
        string[] rowDatas;

        List<string> enumList;
        List<string>[] enumArray;
        int[] enumProc;

        var splitOptions = System.StringSplitOptions.RemoveEmptyEntries;

        TextAsset csvfile = Resources.Load(path) as TextAsset;
        string[] tmpSplit = csvfile.text.Split(new[] { '\r', '\n' }, splitOptions);
        char[] splitchar = { ',' };

        y = tmpSplit.Length;
        z = 0;

        itemDataCount = 0;
        commenttop = startflag = startp = 0;
        for (i = 0; i < y; i++)
        {
            rowDatas = tmpSplit[i].Split(splitchar, splitOptions);
            if (rowDatas.Length == 0) continue;
            if (startflag == 0)
            {
                if ((rowDatas[0] == "START") || (rowDatas[0] == "start") || (rowDatas[0] == "Start"))
                {
                    startflag = 1;
                    commenttop = i;
                    z = tmpSplit[i].Split(splitchar, splitOptions).Length;
                }
            }
            else
            {
                if ((rowDatas[0] == "END") || (rowDatas[0] == "end") || (rowDatas[0] == "End")) break;
                itemDataCount++;
            }
        }
        // A mode 1 call replaces the array from the first call, so any references to old entries
        // no longer match itemData.
        itemData = new ItemData[itemDataCount];
        
        enumList = new List<string>();
        enumArray = new List<string>[z];
        enumProc = new int[z];

        rowDatas = tmpSplit[commenttop].Split(splitchar, splitOptions);
        for (i = 0; i < z; i++)
        {
            enumList.Add(rowDatas[i]);
            enumArray[i] = new List<string>();
            enumProc[i] = 0; //データの記録されているカウント　-1でSTRINGの意味
        }
        
        startp = -1;
        for (i = 0; i < y; i++)
        {
            rowDatas = tmpSplit[i].Split(splitchar, splitOptions);
            if (rowDatas.Length == 0) continue;
            if (rowDatas[0] != "ENUMTOP") continue;
            
            startp = i;
            break;
        }

        if (startp > 0)
        {
            for (j = 0; j < z; j++)
            {
                for (i = startp; i < commenttop; i++)
                {
                    rowDatas = tmpSplit[i].Split(splitchar, splitOptions);
                    if (rowDatas.Length == 0) continue;
                    if ((rowDatas[0] == "START") || (rowDatas[0] == "start") || (rowDatas[0] == "Start")) break;
                    
                    if ((rowDatas[0] != "ENUM") && (rowDatas[0] != "SELFLIST") && (rowDatas[0] != "STRING")) continue;
                    
                    if (enumList[j] != rowDatas[1]) continue; //enumList > rowDatas;の順
                    
                    if (rowDatas[0] == "ENUM")
                    {
                        l = tmpSplit[i].Split(splitchar, splitOptions).Length - 2;
                        
                        for (k = 0; k < l; k++)
                        {
                            enumArray[j].Add(rowDatas[2 + k]);
                            enumProc[j]++;
                        }
                    }
                    else if (rowDatas[0] == "SELFLIST")
                    {
                        m = 0;
                        for (k = 0; k < z; k++)
                        {
                            if (enumList[k] != rowDatas[2]) continue;
                            
                            m = k; //data
                            break;
                        }
                        
                        for (k = 0; k < itemDataCount; k++)
                        {
                            rowDatas = tmpSplit[commenttop + 1 + k].Split(splitchar, splitOptions);
                            if (rowDatas.Length == 0) continue;
                            
                            enumArray[j].Add(rowDatas[m]);
                            enumProc[j]++;
                        }
                    }
                    else // STRINGの意味
                    {
                        enumProc[j] = -1;
                    }
                }
            }
        }

        j = 0;
        for (i = 0; i < itemDataCount; i++)
        {
            rowDatas = tmpSplit[commenttop + 1 + i].Split(splitchar, splitOptions);
            if (rowDatas.Length == 0) continue;
            
            if ((rowDatas[0] == "END") || (rowDatas[0] == "end") || (rowDatas[0] == "End")) break;

            itemData[j] = new ItemData();

            // データ格納
            itemData[j].name = new string[4];
            itemData[j].description = new string[4];
            itemData[j].descriptionShort = new string[4];
            
            // Column 2 is the slot type that GetItemList and GetItemCount filter on.
            itemData[j].slotType = CheckCSVParam(rowDatas[2], enumArray[2]);

            itemData[j].unitType = CheckCSVParam(rowDatas[3], enumArray[3]);
            // Same one-bit conditions mask as for skills: enumerated index 2 becomes 4, and no
            // value becomes 0.
            l = CheckCSVParam(rowDatas[4], enumArray[4]);
            if (l <= -1)
            {
                itemData[j].conditions = 0;
            } else {
                itemData[j].conditions = 1 << l;
            }
            itemData[j].commandRange = int.Parse(rowDatas[5]);
            l = 0;
            // The command modifiers in columns 6 to 9 are stored minus 100, with 0 or a dash
            // meaning 0.
            if ((rowDatas[6] != "0") && (rowDatas[6] != "０") && (rowDatas[6] != string.Empty) && (rowDatas[6] != "-") && (rowDatas[6] != "－")) l = int.Parse(rowDatas[6]) - 100;
            itemData[j].commandAT = (l);
            l = 0;
            if ((rowDatas[7] != "0") && (rowDatas[7] != "０") && (rowDatas[7] != string.Empty) && (rowDatas[7] != "-") && (rowDatas[7] != "－")) l = int.Parse(rowDatas[7]) - 100;
            itemData[j].commandDF = (l);
            l = 0;
            if ((rowDatas[8] != "0") && (rowDatas[8] != "０") && (rowDatas[8] != string.Empty) && (rowDatas[8] != "-") && (rowDatas[8] != "－")) l = int.Parse(rowDatas[8]) - 100;
            itemData[j].commandMAT = (l);
            l = 0;
            if ((rowDatas[9] != "0") && (rowDatas[9] != "０") && (rowDatas[9] != string.Empty) && (rowDatas[9] != "-") && (rowDatas[9] != "－")) l = int.Parse(rowDatas[9]) - 100;
            itemData[j].commandMDF = (l);
            itemData[j].unitAT = int.Parse(rowDatas[10]);
            itemData[j].unitDF = int.Parse(rowDatas[11]);
            itemData[j].unitMAT = int.Parse(rowDatas[12]);
            itemData[j].unitMDF = int.Parse(rowDatas[13]);
            itemData[j].move = int.Parse(rowDatas[14]);
            itemData[j].HP = int.Parse(rowDatas[15]);
            itemData[j].MP = int.Parse(rowDatas[16]);
            itemData[j].dexterity = int.Parse(rowDatas[17]);
            itemData[j].agility = int.Parse(rowDatas[18]);
            // price is also the money paid out when AddItem finds the combined stock and equipped
            // count at the limit.
            itemData[j].price = int.Parse(rowDatas[19]);
            // Mask offset by one: index 0 means no special effect, and index l sets bit l - 1.
            l = CheckCSVParam(rowDatas[20], enumArray[20]);
            if(l <= 0)
            { 
                itemData[j].specialEffects = 0;
            }
            else
            {
                itemData[j].specialEffects = (1 << (l-1));
            }
            // changeFlag is a scenario flag number, or -1 when the cell is 0 or a dash.
            // GetItemData returns the changeItem entry instead once that flag is set.
            if ((rowDatas[21] != "0") && (rowDatas[21] != "０") && (rowDatas[21] != string.Empty) && (rowDatas[21] != "-") && (rowDatas[21] != "－")) {
                itemData[j].changeFlag = int.Parse(rowDatas[21]);
            } else {
                itemData[j].changeFlag = -1;
            }
            // changeItem is the enumerated index of column 22, defaulting to 0 when the cell is 0
            // or a dash.
            if ((rowDatas[22] != "0") && (rowDatas[22] != "０") && (rowDatas[22] != string.Empty) && (rowDatas[22] != "-") && (rowDatas[22] != "－")) {
                itemData[j].changeItem = CheckCSVParam(rowDatas[22], enumArray[22]);
            } else {
                itemData[j].changeItem = 0;
            }

            // Mode 0 stores -1 for all three learning links, so no name lookup runs against tables
            // that may still be empty.
            if (mode == 0) {
                itemData[j].learningMagic = -1;
                itemData[j].learningSkill = -1;
                itemData[j].learningMercenary = -1;
            } else {
                // Lookups give -1 for names not found in the magic, skill or character table.
                itemData[j].learningMagic = GetMagicNumber(rowDatas[23]);
                itemData[j].learningSkill = GetSkillNumber(rowDatas[24]);
                itemData[j].learningMercenary = GetCharactorNumber(rowDatas[25]);
            }

            itemData[j].animeFileName = rowDatas[2];

            // Names sit in columns 1, 28, 31 and 34. Each language's long and short descriptions
            // follow its name, except language 0, whose descriptions are columns 26 and 27.
            itemData[j].name[0] = rowDatas[1];
            itemData[j].name[1] = rowDatas[28];
            itemData[j].name[2] = rowDatas[31];
            itemData[j].name[3] = rowDatas[34];

            itemData[j].description[0] = string.Empty;
            strSplit = rowDatas[26].Split('⏎');
            for (k = 0; k < strSplit.Length; k++) itemData[j].description[0] += (strSplit[k] + "\r\n");
            itemData[j].descriptionShort[0] = string.Empty;
            strSplit = rowDatas[27].Split('⏎');
            for (k = 0; k < strSplit.Length; k++) itemData[j].descriptionShort[0] += (strSplit[k] + "\r\n");
            
            itemData[j].description[1] = string.Empty;
            strSplit = rowDatas[29].Split('⏎');
            for (k = 0; k < strSplit.Length; k++) itemData[j].description[1] += (strSplit[k].Replace("，", ",") + "\r\n");
            itemData[j].descriptionShort[1] = string.Empty;
            strSplit = rowDatas[30].Split('⏎');
            for (k = 0; k < strSplit.Length; k++) itemData[j].descriptionShort[1] += (strSplit[k].Replace("，", ",") + "\r\n");
            
            itemData[j].description[2] = string.Empty;
            strSplit = rowDatas[32].Split('⏎');
            for (k = 0; k < strSplit.Length; k++) itemData[j].description[2] += (strSplit[k] + "\r\n");
            itemData[j].descriptionShort[2] = string.Empty;
            strSplit = rowDatas[33].Split('⏎');
            for (k = 0; k < strSplit.Length; k++) itemData[j].descriptionShort[2] += (strSplit[k] + "\r\n");
            
            itemData[j].description[3] = string.Empty;
            strSplit = rowDatas[35].Split('⏎');
            for (k = 0; k < strSplit.Length; k++) itemData[j].description[3] += (strSplit[k].Replace("，", ",") + "\r\n");
            itemData[j].descriptionShort[3] = string.Empty;
            strSplit = rowDatas[36].Split('⏎');
            for (k = 0; k < strSplit.Length; k++) itemData[j].descriptionShort[3] += (strSplit[k].Replace("，", ",") + "\r\n");
            
            j++;
        }
        // Stored count and return value; GetItemList, GetItemCount and GetItemID loop up to it.
        itemDataCount = j;

        return itemDataCount;
    }

    //-------------------------------------------------------
    // 魔法データの取得
    // csvファイルを読込、リストに記録する
    //-------------------------------------------------------
    public int ReadCSV_MagicData(string path)
    {
        // Reads magic with the shared sheet handling. It calls GetItemID, so item data must
        // already be loaded, which the mode 0 item pass in Initialize provides.
        int i, j, l, m, startp, startflag, commenttop, k, y, z;
        string[] strSplit;
        string[] rowDatas;

        List<string> enumList;
        List<string>[] enumArray;
        int[] enumProc;

        var splitOptions = System.StringSplitOptions.RemoveEmptyEntries;

        TextAsset csvfile = Resources.Load(path) as TextAsset;
        string[] tmpSplit = csvfile.text.Split(new[] { '\r', '\n' }, splitOptions);
        char[] splitchar = { ',' };

        y = tmpSplit.Length;
        z = 0;

        magicDataCount = 0;
        commenttop = startflag = startp = 0;
        for (i = 0; i < y; i++)
        {
            rowDatas = tmpSplit[i].Split(splitchar, splitOptions);
            if (rowDatas.Length == 0) continue;
            if (startflag == 0)
            {
                if ((rowDatas[0] == "START") || (rowDatas[0] == "start") || (rowDatas[0] == "Start"))
                {
                    startflag = 1;
                    commenttop = i;
                    z = tmpSplit[i].Split(splitchar, splitOptions).Length;
                }
            }
            else
            {
                if ((rowDatas[0] == "END") || (rowDatas[0] == "end") || (rowDatas[0] == "End")) break;
                magicDataCount++;
            }
        }
        // Sized from the first pass; magicDataCount is lowered to the stored count at the end.
        magicData = new MagicData[magicDataCount];
        
        enumList = new List<string>();
        enumArray = new List<string>[z];
        enumProc = new int[z];

        rowDatas = tmpSplit[commenttop].Split(splitchar, splitOptions);
        for (i = 0; i < z; i++)
        {
            enumList.Add(rowDatas[i]);
            enumArray[i] = new List<string>();
            enumProc[i] = 0; //データの記録されているカウント　-1でSTRINGの意味
        }
        
        startp = -1;
        for (i = 0; i < y; i++)
        {
            rowDatas = tmpSplit[i].Split(splitchar, splitOptions);
            if (rowDatas.Length == 0) continue;
            if (rowDatas[0] != "ENUMTOP") continue;
            
            startp = i;
            break;
        }

        if (startp > 0)
        {
            for (j = 0; j < z; j++)
            {
                for (i = startp; i < commenttop; i++)
                {
                    rowDatas = tmpSplit[i].Split(splitchar, splitOptions);
                    if (rowDatas.Length == 0) continue;
                    if ((rowDatas[0] == "START") || (rowDatas[0] == "start") || (rowDatas[0] == "Start")) break;
                    
                    if ((rowDatas[0] != "ENUM") && (rowDatas[0] != "SELFLIST") && (rowDatas[0] != "STRING")) continue;
                    
                    if (enumList[j] != rowDatas[1]) continue; //enumList > rowDatas;の順
                    
                    if (rowDatas[0] == "ENUM")
                    {
                        l = tmpSplit[i].Split(splitchar, splitOptions).Length - 2;
                        
                        for (k = 0; k < l; k++)
                        {
                            enumArray[j].Add(rowDatas[2 + k]);
                            enumProc[j]++;
                        }
                    }
                    else if (rowDatas[0] == "SELFLIST")
                    {
                        m = 0;
                        for (k = 0; k < z; k++)
                        {
                            if (enumList[k] != rowDatas[2]) continue;
                            
                            m = k; //data
                            break;
                        }
                        
                        for (k = 0; k < magicDataCount; k++)
                        {
                            rowDatas = tmpSplit[commenttop + 1 + k].Split(splitchar, splitOptions);
                            if (rowDatas.Length == 0) continue;
                            
                            enumArray[j].Add(rowDatas[m]);
                            enumProc[j]++;
                        }
                    }
                    else // STRINGの意味
                    {
                        enumProc[j] = -1;
                    }
                }
            }
        }

        j = 0;
        for (i = 0; i < magicDataCount; i++)
        {
            rowDatas = tmpSplit[commenttop + 1 + i].Split(splitchar, splitOptions);
            if (rowDatas.Length == 0) continue;
            
            if ((rowDatas[0] == "END") || (rowDatas[0] == "end") || (rowDatas[0] == "End")) break;

            magicData[j] = new MagicData();

            // データ格納
            magicData[j].name = new string[4];
            magicData[j].description = new string[4];
            
            // Level and MP cost are plain integers from columns 3 and 4.
            magicData[j].level = int.Parse(rowDatas[3]);
            magicData[j].MP = int.Parse(rowDatas[4]);
            // itemEquip is the index of the item whose language 0 name equals column 5, or -1.
            magicData[j].itemEquip = GetItemID(rowDatas[5]);
            magicData[j].category = CheckCSVParam(rowDatas[6], enumArray[6]);
            magicData[j].target = CheckCSVParam(rowDatas[7], enumArray[7]);
            // range_Type selects the area shape in MakeGridRangeToFlagMap (0 diamond, 1 and 2
            // pattern lookups), and effectRange is passed to it as range_max.
            magicData[j].range_Type = CheckCSVParam(rowDatas[28], enumArray[28]);
            magicData[j].range_MAX = int.Parse(rowDatas[29]);
            magicData[j].effectRange = int.Parse(rowDatas[30]);
            // The enumerated index of column 31 is lowered by one: index 0 becomes -1, index 3
            // becomes 2, and an unknown value stays -1. MakeMagicTargetUnitList compares the
            // result with 1, 3 and 4.
            magicData[j].specialEffect = CheckCSVParam(rowDatas[31], enumArray[31]);
            if (magicData[j].specialEffect >= 0) magicData[j].specialEffect--;
            magicData[j].effectTime = CheckCSVParam(rowDatas[32], enumArray[32]);
            magicData[j].hitEffect = int.Parse(rowDatas[33]);
            magicData[j].attackPower = int.Parse(rowDatas[34]);
            magicData[j].ATEffect = int.Parse(rowDatas[35]);
            magicData[j].DFEffect = int.Parse(rowDatas[36]);
            magicData[j].MAGEffect = int.Parse(rowDatas[37]);
            magicData[j].REGEffect = int.Parse(rowDatas[38]);
            magicData[j].HITEffect = int.Parse(rowDatas[39]);
            magicData[j].AVOEffect = int.Parse(rowDatas[40]);
            magicData[j].MOVEffect = int.Parse(rowDatas[41]);
            magicData[j].ExtendedData = int.Parse(rowDatas[42]);

            magicData[j].attackEffect = new int[20];
            // attackEffect comes from columns 8 to 27, between the target column and the range
            // columns.
            for (k = 0; k < 20; k++) magicData[j].attackEffect[k] = int.Parse(rowDatas[8 + k]);
            
            magicData[j].animeFileName = "";
            
            magicData[j].name[0] = rowDatas[1];
            magicData[j].searchName = rowDatas[2];

            magicData[j].description[0] = string.Empty;
            strSplit = rowDatas[43].Split('⏎');
            for (k = 0; k < strSplit.Length; k++) magicData[j].description[0] += (strSplit[k] + "\r\n");
            
            magicData[j].name[1] = rowDatas[44];
            magicData[j].description[1] = string.Empty;
            strSplit = rowDatas[45].Split('⏎');
            for (k = 0; k < strSplit.Length; k++) magicData[j].description[1] += (strSplit[k].Replace("，", ",") + "\r\n");
            
            // Columns 46 to 55 hold effect names, voice names and four sound numbers, placed
            // between the language 1 and language 2 texts.
            magicData[j].effectSelf = rowDatas[46];
            magicData[j].effectTargetPos = rowDatas[47];
            magicData[j].effectTargetUnit = rowDatas[48];
            magicData[j].effectPAD = rowDatas[49];
            
            magicData[j].effectVoiceA = rowDatas[50];
            magicData[j].effectVoiceB = rowDatas[51];
            
            magicData[j].startSE = int.Parse(rowDatas[52]);
            magicData[j].executionSE = int.Parse(rowDatas[53]);
            magicData[j].successSE = int.Parse(rowDatas[54]);
            magicData[j].failSE = int.Parse(rowDatas[55]);
            
            // Languages 2 and 3 take their name and description from columns 56-57 and 58-59.
            magicData[j].name[2] = rowDatas[56];
            magicData[j].description[2] = string.Empty;
            strSplit = rowDatas[57].Split('⏎');
            for (k = 0; k < strSplit.Length; k++) magicData[j].description[2] += (strSplit[k] + "\r\n");
            
            magicData[j].name[3] = rowDatas[58];
            magicData[j].description[3] = string.Empty;
            strSplit = rowDatas[59].Split('⏎');
            for (k = 0; k < strSplit.Length; k++) magicData[j].description[3] += (strSplit[k].Replace("，", ",") + "\r\n");
            
            j++;
        }
        magicDataCount = j;

        return magicDataCount;
    }

    //-------------------------------------------------------
    // 転職ツリーデータの取得
    // csvファイルを読込、リストに記録する
    //-------------------------------------------------------
    public int ReadCSV_ClassTreeData(string path)
    {
        // Reads class tree lines in file order. GetClassTreeCount, GetClassTreeTop and
        // GetClassTreeList treat the lines of one character as a single contiguous run, so the
        // sheet has to group them.
        int i, j, l, m, startp, startflag, commenttop, k, y, z;
        string[] rowDatas;

        List<string> enumList;
        List<string>[] enumArray;
        int[] enumProc;

        var splitOptions = System.StringSplitOptions.RemoveEmptyEntries;
        
        TextAsset csvfile = Resources.Load(path) as TextAsset;
        string[] tmpSplit = csvfile.text.Split(new[] { '\r', '\n' }, splitOptions);
        char[] splitchar = { ',' };

        y = tmpSplit.Length;
        z = 0;

        classTreeDataCount = 0;
        commenttop = startflag = startp = 0;
        for (i = 0; i < y; i++)
        {
            rowDatas = tmpSplit[i].Split(splitchar, splitOptions);
            if (rowDatas.Length == 0) continue;
            if (startflag == 0)
            {
                if ((rowDatas[0] == "START") || (rowDatas[0] == "start") || (rowDatas[0] == "Start"))
                {
                    startflag = 1;
                    commenttop = i;
                    z = tmpSplit[i].Split(splitchar, splitOptions).Length;
                }
            }
            else
            {
                if ((rowDatas[0] == "END") || (rowDatas[0] == "end") || (rowDatas[0] == "End")) break;
                classTreeDataCount++;
            }
        }
        // Sized from the first pass and trimmed by count at the end, like the other tables.
        classTreeData = new ClassTreeData[classTreeDataCount];
        
        enumList = new List<string>();
        enumArray = new List<string>[z];
        enumProc = new int[z];

        rowDatas = tmpSplit[commenttop].Split(splitchar, splitOptions);
        for (i = 0; i < z; i++)
        {
            enumList.Add(rowDatas[i]);
            enumArray[i] = new List<string>();
            enumProc[i] = 0; //データの記録されているカウント　-1でSTRINGの意味
        }
        
        startp = -1;
        for (i = 0; i < y; i++)
        {
            rowDatas = tmpSplit[i].Split(splitchar, splitOptions);
            if (rowDatas.Length == 0) continue;
            if (rowDatas[0] != "ENUMTOP") continue;
            
            startp = i;
            break;
        }

        if (startp > 0)
        {
            for (j = 0; j < z; j++)
            {
                for (i = startp; i < commenttop; i++)
                {
                    rowDatas = tmpSplit[i].Split(splitchar, splitOptions);
                    if (rowDatas.Length == 0) continue;
                    if ((rowDatas[0] == "START") || (rowDatas[0] == "start") || (rowDatas[0] == "Start")) break;
                    
                    if ((rowDatas[0] != "ENUM") && (rowDatas[0] != "SELFLIST") && (rowDatas[0] != "STRING")) continue;
                    
                    if (enumList[j] != rowDatas[1]) continue; //enumList > rowDatas;の順
                    
                    if (rowDatas[0] == "ENUM")
                    {
                        l = tmpSplit[i].Split(splitchar, splitOptions).Length - 2;
                        
                        for (k = 0; k < l; k++)
                        {
                            enumArray[j].Add(rowDatas[2 + k]);
                            enumProc[j]++;
                        }
                    }
                    else if (rowDatas[0] == "SELFLIST")
                    {
                        m = 0;
                        for (k = 0; k < z; k++)
                        {
                            if (enumList[k] != rowDatas[2]) continue;
                            
                            m = k; //data
                            break;
                        }
                        
                        for (k = 0; k < classTreeDataCount; k++)
                        {
                            rowDatas = tmpSplit[commenttop + 1 + k].Split(splitchar, splitOptions);
                            if (rowDatas.Length == 0) continue;
                            
                            enumArray[j].Add(rowDatas[m]);
                            enumProc[j]++;
                        }
                    }
                    else // STRINGの意味
                    {
                        enumProc[j] = -1;
                    }
                }
            }
        }

        j = 0;
        for (i = 0; i < classTreeDataCount; i++)
        {
            rowDatas = tmpSplit[commenttop + 1 + i].Split(splitchar, splitOptions);
            if (rowDatas.Length == 0) continue;
            
            if ((rowDatas[0] == "END") || (rowDatas[0] == "end") || (rowDatas[0] == "End")) break;

            classTreeData[j] = new ClassTreeData();

            // データ格納
            classTreeData[j].charactorID = GetCharactorNumber(rowDatas[1]);
            // Character and class are given by search name and converted to table indexes, so both
            // tables must be loaded first; unknown names give -1.
            classTreeData[j].classID = GetClassNumber(rowDatas[2]);
            classTreeData[j].classLevel = int.Parse(rowDatas[3]);
            classTreeData[j].classPoint = int.Parse(rowDatas[4]);
            // A required-class cell holding either of the two listed none words or a dash stores
            // -1; any other text is looked up as a class name.
            if ((rowDatas[5] == "無し") || (rowDatas[5] == "なし") || (rowDatas[5] == "-") || (rowDatas[5] == "－"))
            {
                classTreeData[j].needClass1 = -1;
            }
            else
            {
                classTreeData[j].needClass1 = GetClassNumber(rowDatas[5]);
            }
            if ((rowDatas[6] == "無し") || (rowDatas[6] == "なし") || (rowDatas[6] == "-") || (rowDatas[6] == "－"))
            {
                classTreeData[j].needClass2 = -1;
            }
            else
            {
                classTreeData[j].needClass2 = GetClassNumber(rowDatas[6]);
            }
            // Each line grants up to four mercenaries (columns 7-10), skills (11-14) and magic
            // (15-18). A dash gives -1, and unknown names also give -1.
            classTreeData[j].mercenaryList = new int[4];
            classTreeData[j].skillList = new int[4];
            classTreeData[j].magicList = new int[4];
            for (k = 0; k < 4; k++)
            {
                if ((rowDatas[7 + k] == "－") || (rowDatas[7 + k] == "-"))
                {
                    classTreeData[j].mercenaryList[k] = -1;
                }
                else
                {
                    classTreeData[j].mercenaryList[k] = GetCharactorNumber(rowDatas[7 + k]);
                }
            }
            for (k = 0; k < 4; k++)
            {
                if ((rowDatas[11 + k] == "－") || (rowDatas[11 + k] == "-"))
                {
                    classTreeData[j].skillList[k] = -1;
                }
                else
                {
                    classTreeData[j].skillList[k] = GetSkillNumber(rowDatas[11 + k]);
                }
            }
            for (k = 0; k < 4; k++)
            {
                if ((rowDatas[15 + k] == "－") || (rowDatas[15 + k] == "-"))
                {
                    classTreeData[j].magicList[k] = -1;
                }
                else
                {
                    classTreeData[j].magicList[k] = GetMagicNumber(rowDatas[15 + k]);
                }
            }

            j++;
        }
        classTreeDataCount = j;

        return classTreeDataCount;
    }

    //-------------------------------------------------------
    // レベルアップデータの取得
    // csvファイルを読込、リストに記録する
    //-------------------------------------------------------
    public int ReadCSV_LevelUpData(string path)
    {
        // Reads level-up curves. A line whose first cell is 0 supplies the 99 experience
        // thresholds, and every other line supplies 99 values for one stat of the current pattern.
        int i, j, k, l, m, startp, startflag, commenttop, y, z;
        string[] rowDatas;

        List<string> enumList;
        List<string>[] enumArray;
        int[] enumProc;

        var splitOptions = System.StringSplitOptions.RemoveEmptyEntries;

        TextAsset csvfile = Resources.Load(path) as TextAsset;
        string[] tmpSplit = csvfile.text.Split(new[] { '\r', '\n' }, splitOptions);
        char[] splitchar = { ',' };

        y = tmpSplit.Length;
        z = 0;

        levelUpDataCount = 0;
        commenttop = startflag = startp = 0;
        for (i = 0; i < y; i++)
        {
            rowDatas = tmpSplit[i].Split(splitchar, splitOptions);
            if (rowDatas.Length == 0) continue;
            if (startflag == 0)
            {
                if ((rowDatas[0] == "START") || (rowDatas[0] == "start") || (rowDatas[0] == "Start"))
                {
                    startflag = 1;
                    commenttop = i;
                    z = tmpSplit[i].Split(splitchar, splitOptions).Length;
                }
            }
            else
            {
                if ((rowDatas[0] == "END") || (rowDatas[0] == "end") || (rowDatas[0] == "End")) break;
                levelUpDataCount++;
            }
        }
        
        enumList = new List<string>();
        enumArray = new List<string>[z];
        enumProc = new int[z];

        rowDatas = tmpSplit[commenttop].Split(splitchar, splitOptions);
        for (i = 0; i < z; i++)
        {
            enumList.Add(rowDatas[i]);
            enumArray[i] = new List<string>();
            enumProc[i] = 0; //データの記録されているカウント　-1でSTRINGの意味
        }
        
        startp = -1;
        for (i = 0; i < y; i++)
        {
            rowDatas = tmpSplit[i].Split(splitchar, splitOptions);
            if (rowDatas.Length == 0) continue;
            if (rowDatas[0] != "ENUMTOP") continue;
            
            startp = i;
            break;
        }

        if (startp > 0)
        {
            for (j = 0; j < z; j++)
            {
                for (i = startp; i < commenttop; i++)
                {
                    rowDatas = tmpSplit[i].Split(splitchar, splitOptions);
                    if (rowDatas.Length == 0) continue;
                    if ((rowDatas[0] == "START") || (rowDatas[0] == "start") || (rowDatas[0] == "Start")) break;
                    
                    if ((rowDatas[0] != "ENUM") && (rowDatas[0] != "SELFLIST") && (rowDatas[0] != "STRING")) continue;
                    
                    if (enumList[j] != rowDatas[1]) continue; //enumList > rowDatas;の順
                    
                    if (rowDatas[0] == "ENUM")
                    {
                        l = tmpSplit[i].Split(splitchar, splitOptions).Length - 2;
                        
                        for (k = 0; k < l; k++)
                        {
                            enumArray[j].Add(rowDatas[2 + k]);
                            enumProc[j]++;
                        }
                    }
                    else if (rowDatas[0] == "SELFLIST")
                    {
                        m = 0;
                        for (k = 0; k < z; k++)
                        {
                            if (enumList[k] != rowDatas[2]) continue;
                            
                            m = k; //data
                            break;
                        }
                        
                        for (k = 0; k < levelUpDataCount; k++)
                        {
                            rowDatas = tmpSplit[commenttop + 1 + k].Split(splitchar, splitOptions);
                            if (rowDatas.Length == 0) continue;
                            
                            enumArray[j].Add(rowDatas[m]);
                            enumProc[j]++;
                        }
                    }
                    else // STRINGの意味
                    {
                        enumProc[j] = -1;
                    }
                }
            }
        }

        // Fixed sizes: 99 levels and up to 32 patterns per stat, independent of how many lines the
        // sheet has.
        levelUpData = new LevelUpData();
        levelUpData.need_exp = new int[99];
        levelUpData.p_Attack = new int[32, 99];
        levelUpData.p_Defense = new int[32, 99];
        levelUpData.m_Attack = new int[32, 99];
        levelUpData.m_Defense = new int[32, 99];
        levelUpData.HP_MAX = new int[32, 99];
        levelUpData.MP_MAX = new int[32, 99];
        levelUpData.SP_MAX = new int[32, 99];
        levelUpData.dexterity = new int[32, 99];
        levelUpData.agility = new int[32, 99];
        levelUpData.luck = new int[32, 99];

        m = 0;
        j = 0;
        for (i = 0; i < levelUpDataCount; i++)
        {
            rowDatas = tmpSplit[commenttop + 1 + i].Split(splitchar, splitOptions);
            if (rowDatas.Length == 0) continue;
            
            if ((rowDatas[0] == "END") || (rowDatas[0] == "end") || (rowDatas[0] == "End")) break;

            // データ格納
            if (rowDatas[0] == "0")
            {
                // Values start at column 2; column 1 is not read.
                for (k = 0; k < 99; k++)
                {
                    levelUpData.need_exp[k] = int.Parse(rowDatas[2 + k]);
                }
            }
            else
            {
                // m walks the ten stat tables in a fixed order: p_Attack, p_Defense, m_Attack,
                // m_Defense, HP_MAX, MP_MAX, SP_MAX, dexterity, agility, luck. Stat lines must
                // appear in that order for each pattern.
                switch (m)
                {
                    case 0:
                        for (k = 0; k < 99; k++)
                        {
                            levelUpData.p_Attack[j, k] = int.Parse(rowDatas[2 + k]);
                        }
                        break;
                    case 1:
                        for (k = 0; k < 99; k++)
                        {
                            levelUpData.p_Defense[j, k] = int.Parse(rowDatas[2 + k]);
                        }
                        break;
                    case 2:
                        for (k = 0; k < 99; k++)
                        {
                            levelUpData.m_Attack[j, k] = int.Parse(rowDatas[2 + k]);
                        }
                        break;
                    case 3:
                        for (k = 0; k < 99; k++)
                        {
                            levelUpData.m_Defense[j, k] = int.Parse(rowDatas[2 + k]);
                        }
                        break;
                    case 4:
                        for (k = 0; k < 99; k++)
                        {
                            levelUpData.HP_MAX[j, k] = int.Parse(rowDatas[2 + k]);
                        }
                        break;
                    case 5:
                        for (k = 0; k < 99; k++)
                        {
                            levelUpData.MP_MAX[j, k] = int.Parse(rowDatas[2 + k]);
                        }
                        break;
                    case 6:
                        for (k = 0; k < 99; k++)
                        {
                            levelUpData.SP_MAX[j, k] = int.Parse(rowDatas[2 + k]);
                        }
                        break;
                    case 7:
                        for (k = 0; k < 99; k++)
                        {
                            levelUpData.dexterity[j, k] = int.Parse(rowDatas[2 + k]);
                        }
                        break;
                    case 8:
                        for (k = 0; k < 99; k++)
                        {
                            levelUpData.agility[j, k] = int.Parse(rowDatas[2 + k]);
                        }
                        break;
                    case 9:
                        for (k = 0; k < 99; k++)
                        {
                            levelUpData.luck[j, k] = int.Parse(rowDatas[2 + k]);
                        }
                        break;
                }
                // After the tenth stat line the next pattern starts. With 25 stat lines, patterns
                // 0 and 1 are complete and pattern 2 holds its first five stats. Reading stops
                // once 32 patterns are complete.
                m++;
                if (m >= 10)
                {
                    m = 0;
                    j++;
                    if (j >= 32) break;
                }
            }
        }
        // The returned count is the number of completed patterns (2 in that example), not the
        // number of lines.
        levelUpDataCount = j;

        return levelUpDataCount;
    }

    //-------------------------------------------------------
    // 範囲効果データの取得
    // csvファイルを読込、リストに記録する
    //-------------------------------------------------------
    public int ReadCSV_ImpactAreaData(string path)
    {
        // Reads area shapes drawn as cells. Each data line holds four 20-cell strips (columns
        // 1-20, 21-40, 41-60, 61-80), and 20 consecutive lines draw four 20x20 patterns side by
        // side.
        int i, j, k, l, m, x, z, xx, yy, p, q, r, startp, startflag, commenttop;
        string[] rowDatas;

        List<string> enumList;
        List<string>[] enumArray;
        int[] enumProc;

        var splitOptions = System.StringSplitOptions.RemoveEmptyEntries;
        
        TextAsset csvfile = Resources.Load(path) as TextAsset;
        string[] tmpSplit = csvfile.text.Split(new[] { '\r', '\n' }, splitOptions);
        char[] splitchar = { ',' };

        xx = tmpSplit.Length;
        yy = 0;

        impactAreaDataCount = 0;
        startflag = commenttop = startp = 0;
        for (i = 0; i < xx; i++)
        {
            rowDatas = tmpSplit[i].Split(splitchar, splitOptions);
            if (rowDatas.Length == 0) continue;
            if (startflag == 0)
            {
                if ((rowDatas[0] == "START") || (rowDatas[0] == "start") || (rowDatas[0] == "Start"))
                {
                    startflag = 1;
                    commenttop = i;
                    yy = tmpSplit[i].Split(splitchar, splitOptions).Length;
                }
            }
            else
            {
                if ((rowDatas[0] == "END") || (rowDatas[0] == "end") || (rowDatas[0] == "End")) break;
                impactAreaDataCount++;
            }
        }
        
        enumList = new List<string>();
        enumArray = new List<string>[yy];
        enumProc = new int[yy];

        rowDatas = tmpSplit[commenttop].Split(splitchar, splitOptions);
        for (i = 0; i < yy; i++)
        {
            enumList.Add(rowDatas[i]);
            enumArray[i] = new List<string>();
            enumProc[i] = 0; //データの記録されているカウント　-1でSTRINGの意味
        }
        
        startp = -1;
        for (i = 0; i < xx; i++)
        {
            rowDatas = tmpSplit[i].Split(splitchar, splitOptions);
            if (rowDatas.Length == 0) continue;
            if (rowDatas[0] != "ENUMTOP") continue;
            
            startp = i;
            break;
        }

        if (startp > 0)
        {
            for (j = 0; j < yy; j++)
            {
                for (i = startp; i < commenttop; i++)
                {
                    rowDatas = tmpSplit[i].Split(splitchar, splitOptions);
                    if (rowDatas.Length == 0) continue;
                    if ((rowDatas[0] == "START") || (rowDatas[0] == "start") || (rowDatas[0] == "Start")) break;
                    
                    if ((rowDatas[0] != "ENUM") && (rowDatas[0] != "SELFLIST") && (rowDatas[0] != "STRING")) continue;
                    
                    if (enumList[j] != rowDatas[1]) continue; //enumList > rowDatas;の順
                    
                    if (rowDatas[0] == "ENUM")
                    {
                        l = tmpSplit[i].Split(splitchar, splitOptions).Length - 2;
                        
                        for (k = 0; k < l; k++)
                        {
                            enumArray[j].Add(rowDatas[2 + k]);
                            enumProc[j]++;
                        }
                    }
                    else if (rowDatas[0] == "SELFLIST")
                    {
                        m = 0;
                        for (k = 0; k < yy; k++)
                        {
                            if (enumList[k] != rowDatas[2]) continue;
                            
                            m = k; //data
                            break;
                        }
                        
                        for (k = 0; k < impactAreaDataCount; k++)
                        {
                            rowDatas = tmpSplit[commenttop + 1 + k].Split(splitchar, splitOptions);
                            if (rowDatas.Length == 0) continue;
                            
                            enumArray[j].Add(rowDatas[m]);
                            enumProc[j]++;
                        }
                    }
                    else // STRINGの意味
                    {
                        enumProc[j] = -1;
                    }
                }
            }
        }

        // Allocates four patterns for each full group of 20 lines, so 40 data lines give 8
        // patterns. Each pattern row is one int used as a 20-bit mask.
        k = impactAreaDataCount / 20 * 4;
        impactAreaData = new int[k, 20];

        x = 0;
        z = 0;
        for (i = 0; i < impactAreaDataCount; i++)
        {
            rowDatas = tmpSplit[commenttop + 1 + i].Split(splitchar, splitOptions);
            if (rowDatas.Length == 0) continue;
            
            if ((rowDatas[0] == "END") || (rowDatas[0] == "end") || (rowDatas[0] == "End")) break;

            // データ格納
            for (p = 0; p < 4; p++)
            {
                q = 0;
                for (r = 0; r < 20; r++)
                {
                    // A cell counts only when it is exactly the filled-square character. Bit r is
                    // set for strip column r, so marks in columns 0 and 3 give 1 + 8 = 9.
                    if (rowDatas[1 + 20 * p + r] != "■") continue;
                    
                    q += (1 << r);
                }
                // Row x of pattern z + p receives strip p, and z advances by four after every 20
                // lines.
                impactAreaData[z + p, x] = q;
            }
            x++;
            if (x >= 20)
            {
                x = 0;
                z += 4;
            }
        }
        // The returned count is the number of patterns filled, in steps of four.
        impactAreaDataCount = z;

        return impactAreaDataCount;
    }

    //-------------------------------------------------------
    // ユニットアニメーションデータの取得
    // csvファイルを読込、リストに記録する
    //-------------------------------------------------------
    public int ReadCSV_UnitAnimeData(string path)
    {
        // Reads one animation entry per line. GetUnitAnimeData matches entries on the numeric
        // character and class IDs in columns 6 and 7.
        int i, j, k, l, m, xx, yy, startp, startflag, commenttop;
        string[] rowDatas;

        List<string> enumList;
        List<string>[] enumArray;
        int[] enumProc;

        var splitOptions = System.StringSplitOptions.RemoveEmptyEntries;

        TextAsset csvfile = Resources.Load(path) as TextAsset;
        string[] tmpSplit = csvfile.text.Split(new[] { '\r', '\n' }, splitOptions);
        char[] splitchar = { ',' };

        xx = tmpSplit.Length;
        yy = 0;

        unitAnimeDataCount = 0;
        startflag = commenttop = startp = 0;
        for (i = 0; i < xx; i++)
        {
            rowDatas = tmpSplit[i].Split(splitchar, splitOptions);
            if (rowDatas.Length == 0) continue;
            if (startflag == 0)
            {
                if ((rowDatas[0] == "START") || (rowDatas[0] == "start") || (rowDatas[0] == "Start"))
                {
                    startflag = 1;
                    commenttop = i;
                    yy = tmpSplit[i].Split(splitchar, splitOptions).Length;
                }
            }
            else
            {
                if ((rowDatas[0] == "END") || (rowDatas[0] == "end") || (rowDatas[0] == "End")) break;
                unitAnimeDataCount++;
            }
        }
        // Sized from the first pass and trimmed by count at the end.
        unitAnimeData = new UnitAnimeData[unitAnimeDataCount];
        
        enumList = new List<string>();
        enumArray = new List<string>[yy];
        enumProc = new int[yy];

        rowDatas = tmpSplit[commenttop].Split(splitchar, splitOptions);
        for (i = 0; i < yy; i++)
        {
            enumList.Add(rowDatas[i]);
            enumArray[i] = new List<string>();
            enumProc[i] = 0; //データの記録されているカウント　-1でSTRINGの意味
        }
        
        startp = -1;
        for (i = 0; i < xx; i++)
        {
            rowDatas = tmpSplit[i].Split(splitchar, splitOptions);
            if (rowDatas.Length == 0) continue;
            if (rowDatas[0] != "ENUMTOP") continue;
            
            startp = i;
            break;
        }

        if (startp > 0)
        {
            for (j = 0; j < yy; j++)
            {
                for (i = startp; i < commenttop; i++)
                {
                    rowDatas = tmpSplit[i].Split(splitchar, splitOptions);
                    if (rowDatas.Length == 0) continue;
                    if ((rowDatas[0] == "START") || (rowDatas[0] == "start") || (rowDatas[0] == "Start")) break;
                    
                    if ((rowDatas[0] != "ENUM") && (rowDatas[0] != "SELFLIST") && (rowDatas[0] != "STRING")) continue;
                    
                    if (enumList[j] != rowDatas[1]) continue; //enumList > rowDatas;の順
                    
                    if (rowDatas[0] == "ENUM")
                    {
                        l = tmpSplit[i].Split(splitchar, splitOptions).Length - 2;
                        
                        for (k = 0; k < l; k++)
                        {
                            enumArray[j].Add(rowDatas[2 + k]);
                            enumProc[j]++;
                        }
                    }
                    else if (rowDatas[0] == "SELFLIST")
                    {
                        m = 0;
                        for (k = 0; k < yy; k++)
                        {
                            if (enumList[k] != rowDatas[2]) continue;
                            
                            m = k; //data
                            break;
                        }
                        
                        for (k = 0; k < unitAnimeDataCount; k++)
                        {
                            rowDatas = tmpSplit[commenttop + 1 + k].Split(splitchar, splitOptions);
                            if (rowDatas.Length == 0) continue;
                            
                            enumArray[j].Add(rowDatas[m]);
                            enumProc[j]++;
                        }
                    }
                    else // STRINGの意味
                    {
                        enumProc[j] = -1;
                    }
                }
            }
        }

        j = 0;
        for (i = 0; i < unitAnimeDataCount; i++)
        {
            rowDatas = tmpSplit[commenttop + 1 + i].Split(splitchar, splitOptions);
            if (rowDatas.Length == 0) continue;
            
            if ((rowDatas[0] == "END") || (rowDatas[0] == "end") || (rowDatas[0] == "End")) break;

            unitAnimeData[j] = new UnitAnimeData();

            // データ格納
            unitAnimeData[j].hitEffectFileName = new string[3];
            // Three attack phases, each with a flag, attack frame, reverb frame, hit frame and hit
            // sound number.
            unitAnimeData[j].AttackFlag = new int[3];
            unitAnimeData[j].AttackFrame = new int[3];
            unitAnimeData[j].ReverbFrame = new int[3];
            unitAnimeData[j].HitFrame = new int[3];
            unitAnimeData[j].HitSE = new int[3];
            
            // The IDs in columns 6 and 7 are numbers, not search names, so this table can be
            // loaded without any name lookups.
            unitAnimeData[j].charactorID = int.Parse(rowDatas[6]);
            unitAnimeData[j].classID = int.Parse(rowDatas[7]);
            unitAnimeData[j].sex = CheckCSVParam(rowDatas[5], enumArray[5]);
            unitAnimeData[j].weaponType = CheckCSVParam(rowDatas[9], enumArray[9]);
            unitAnimeData[j].attackType = CheckCSVParam(rowDatas[10], enumArray[10]);
            // The effect timings are parsed with float.Parse, which uses the current culture's
            // decimal separator.
            unitAnimeData[j].effectATiming = float.Parse(rowDatas[12]);
            unitAnimeData[j].effectBTiming = float.Parse(rowDatas[14]);
            unitAnimeData[j].SE_A = int.Parse(rowDatas[17]);
            unitAnimeData[j].SE_B = int.Parse(rowDatas[18]);
            unitAnimeData[j].SE_C = int.Parse(rowDatas[19]);
            unitAnimeData[j].SE_gaya = int.Parse(rowDatas[20]);

            unitAnimeData[j].animeFileName = rowDatas[8];
            unitAnimeData[j].effectAFileName = rowDatas[11];
            unitAnimeData[j].effectBFileName = rowDatas[13];
            unitAnimeData[j].magicEffectFileNameA = rowDatas[15];
            unitAnimeData[j].magicEffectFileNameB = rowDatas[16];
            unitAnimeData[j].hitEffectFileName[0] = rowDatas[21];
            unitAnimeData[j].hitEffectFileName[1] = rowDatas[22];
            unitAnimeData[j].hitEffectFileName[2] = rowDatas[23];
            
            for (k = 0; k < 3; k++)
            {
                // Phase k reads five consecutive columns starting at 24 + 5k, so phase 1 uses
                // columns 29 to 33.
                unitAnimeData[j].AttackFlag[k] = int.Parse(rowDatas[24 + k * 5]);
                unitAnimeData[j].AttackFrame[k] = int.Parse(rowDatas[25 + k * 5]);
                unitAnimeData[j].ReverbFrame[k] = int.Parse(rowDatas[26 + k * 5]);
                unitAnimeData[j].HitFrame[k] = int.Parse(rowDatas[27 + k * 5]);
                unitAnimeData[j].HitSE[k] = int.Parse(rowDatas[28 + k * 5]);
            }

            // Column 39 follows the last phase block, which ends at column 38.
            unitAnimeData[j].centerObjectName = rowDatas[39];

            j++;
        }
        unitAnimeDataCount = j;

        return unitAnimeDataCount;
    }

    //-------------------------------------------------------
    // キャラID・階級IDからユニットアニメーションデータを取得する
    //-------------------------------------------------------
    public UnitAnimeData GetUnitAnimeData(int charaID, int classID)
    {
        int i;
        
        // Returns the first entry that matches both IDs, or null when none does.
        for (i = 0; i < unitAnimeData.Length; i++)
        {
            if (unitAnimeData[i].charactorID != charaID) continue;
            if (unitAnimeData[i].classID != classID) continue;
            return unitAnimeData[i];
        }
        return null;
    }


    //-------------------------------------------------------
    // 現在持っている個数を返す
    //-------------------------------------------------------
    public int GetItemStock(int itemNumber)
    {
        // Stock counts exclude equipped copies, which are counted separately in itemEquip.
        return gameSystemWork.itemStock[itemNumber];
    }
    
    //-------------------------------------------------------
    // アイテム在庫を加算する
    //-------------------------------------------------------
    public int AddItemStock(int itemNumber)
    {
        // Stock is capped at 9. A full stock returns -1 and is left unchanged; otherwise the new
        // count is returned, so 3 becomes 4.
        if (gameSystemWork.itemStock[itemNumber] >= 9) return -1;
        
        gameSystemWork.itemStock[itemNumber]++;
        if (gameSystemWork.itemStock[itemNumber] >= 10) gameSystemWork.itemStock[itemNumber] = 9;
        
        return gameSystemWork.itemStock[itemNumber];
    }
    
    //-------------------------------------------------------
    // アイテム在庫を減少する
    //-------------------------------------------------------
    public int DecItemStock(int itemNumber)
    {
        // An empty stock returns -1. Otherwise one is removed and the new count returned, never
        // below 0.
        if (gameSystemWork.itemStock[itemNumber] <= 0) return -1;

        gameSystemWork.itemStock[itemNumber]--;
        if (gameSystemWork.itemStock[itemNumber] <= -1) gameSystemWork.itemStock[itemNumber] = 0;

        return gameSystemWork.itemStock[itemNumber];
    }

    //-------------------------------------------------------
    // 装備数を取得する
    //-------------------------------------------------------
    public int GetItemEquip(int itemNumber)
    {
        return gameSystemWork.itemEquip[itemNumber];
    }

    //-------------------------------------------------------
    // 装備数を増加する
    //-------------------------------------------------------
    public int AddItemEquip(int itemNumber, int count)
    {
        // count may be negative; CheckUnitEquipItem passes -1 when an item goes back to stock. No
        // bound is applied.
        gameSystemWork.itemEquip[itemNumber] += count;
        return gameSystemWork.itemEquip[itemNumber];
    }
    
    //-------------------------------------------------------
    // アイテムデータを取得する
    //-------------------------------------------------------
    public ItemData GetItemData(int itemNumber)
    {
        int flag = -1;
        
        // If the item names a scenario flag and StWork reports that flag as set, the entry at
        // changeItem is returned instead of the requested one; otherwise the requested entry is
        // returned.
        if (itemData[itemNumber].changeFlag >= 0 && StWork.GetScenarioFlag(itemData[itemNumber].changeFlag) != 0) {
            flag = itemData[itemNumber].changeItem;
            Debug.Log("[ ★★★★★ GetItemData アイテム変化 ] itemnumber = "+ itemNumber + " → " + flag);
        } else {
            flag = itemNumber;
        }
        return itemData[flag];
    }
    
    //-------------------------------------------------------
    // アイテムを追加する
    //-------------------------------------------------------
    public void AddItem(int itemNumber)
    {
        int tmp;
        
        // The limit counts stock and equipped copies together. With 6 in stock and 3 equipped, the
        // item is sold for its price through StWork.AddMoney instead of being added.
        tmp = gameSystemWork.itemStock[itemNumber];
        tmp += gameSystemWork.itemEquip[itemNumber];
        
        if (tmp >= 9) {
            StWork.AddMoney(itemData[itemNumber].price);
            Debug.Log("[ ★★★★★ AddItem アイテムがいっぱいなので原価で換金しました ] name = "+ itemData[itemNumber].name[0] + " → money = "+ itemData[itemNumber].price);
        } else {
            gameSystemWork.itemStock[itemNumber]++;
        }
    }
    
    //-------------------------------------------------------
    // 持ち品のＩＤリストの取得
    //-------------------------------------------------------
    public List<int> GetItemList(int slotType)
    {
        List<int> itemlist = new List<int>();
        
        int i, j;
        
        // Lists indexes of items held in stock or equipped, in table order. A negative slotType
        // lists every slot type.
        for (i = 0; i < itemDataCount; i++)
        {
            j = gameSystemWork.itemStock[i];
            j += gameSystemWork.itemEquip[i];
            if (j <= 0) continue;
            if ((slotType >= 0) && (itemData[i].slotType != slotType)) continue;
            itemlist.Add(i);
        }
        
        return itemlist;
    }
    
    //-------------------------------------------------------
    //  持ち品の種類数の取得
    //-------------------------------------------------------
    public int GetItemCount(int slotType)
    {
        int i, j, l = 0;
        
        // Same filter as GetItemList, counting instead of listing, so the result equals
        // GetItemList(slotType).Count.
        for (i = 0; i < itemDataCount; i++)
        {
            j = gameSystemWork.itemStock[i];
            j += gameSystemWork.itemEquip[i];
            if (j <= 0) continue;
            if ((slotType >= 0) && (itemData[i].slotType != slotType)) continue;
            l++;
        }
        
        return l;
    }
    
    //-------------------------------------------------------
    // 特定のアイテム名からアイテムＮｏ.を返す
    //-------------------------------------------------------
    public int GetItemID(string name)
    {
        int i, l = -1;
        
        // Matches the language 0 name exactly and returns the first index, or -1.
        // ReadCSV_MagicData uses it to resolve item links.
        for (i = 0; i < itemDataCount; i++)
        {
            if (itemData[i].name[0] != name) continue;
            
            l = i;
            break;
        }
        return l;
    }

    //-------------------------------------------------------
    // レベルデータの取得
    //-------------------------------------------------------
    public LevelUpData GetLevelUpdata()
    {
        return levelUpData;
    }
    
    //-------------------------------------------------------
    // キャラクター育成ツリーの取得（公開用のデータ数）
    //-------------------------------------------------------
    public int GetClassTreeCount(int charaID)
    {
        int i, j = 0;
        
        // Counts the first contiguous run of lines for charaID. Lines before the run are skipped,
        // and the first non-matching line after it ends the count. For owners A, B, B, C, B and
        // charaID B, the result is 2.
        for (i = 0; i < classTreeDataCount; i++)
        {
            if (classTreeData[i].charactorID != charaID)
            {
                if (j != 0) break;
                else continue;
            }
            j++;
        }
        
        return j;
    }
    
    //-------------------------------------------------------
    // キャラクター育成ツリーの取得（公開用のデータ開始番号）
    //-------------------------------------------------------
    public int GetClassTreeTop(int charaID)
    {
        int i, j = 0;
        
        for (i = 0; i < classTreeDataCount; i++)
        {
            if (classTreeData[i].charactorID != charaID) continue;
            
            j = i;
            break;
        }
        return j;
    }
    
    //-------------------------------------------------------
    // キャラクター育成ツリーの取得（公開用のデータ）
    //-------------------------------------------------------
    public List<ClassTreeData> GetClassTreeList(int charaID)
    {
        List<ClassTreeData> l;
        
        int i;
        int k = 0;
        
        l = new List<ClassTreeData>();
        
        // Collects the same run that GetClassTreeCount counts, in file order.
        for (i = 0; i < classTreeDataCount; i++)
        {
            if (classTreeData[i].charactorID != charaID)
            {
                if (k != 0) break;
                else continue;
            }
            l.Add(classTreeData[i]);
            k++;
        }
        
        return l;
    }

    //-------------------------------------------------------
    // 魔法データの取得
    //-------------------------------------------------------
    public MagicData GetMagicData(int magicnumber)
    {
        // Direct index with no range check; the index is the one GetMagicNumber returns.
        return magicData[magicnumber];
    }
    /// <summary>
    /// Number of loaded magic entries, which is the valid index range for GetMagicData.
    /// </summary>
    public int GetMagicDataCount()
    {
        return magicDataCount;
    }
    
    //-------------------------------------------------------
    // スキルデータの取得
    //-------------------------------------------------------
    public SkillData GetSkillData(int skillnumber)
    {
        // Direct index; skill indexes come from GetSkillNumber or the tables that stored its
        // results.
        return skillData[skillnumber];
    }

    //-------------------------------------------------------
    // スキル名からスキルＮｏ．を返す
    //-------------------------------------------------------
    public int GetSkillNumber(string searchName)
    {
        int i;
        int ret = -1;
        
        // Exact match on the search-name column; the first match wins and -1 means not found. The
        // class, character, class tree and item readers call this while loading.
        for (i = 0; i < skillDataCount; i++)
        {
            if (skillData[i].searchName != searchName) continue;
            
            ret = i;
            break;
        }
        
        return ret;
    }

    //-------------------------------------------------------
    // 魔法名から魔法Ｎｏ．を返す
    //-------------------------------------------------------
    public int GetMagicNumber(string searchName)
    {
        int i;
        int ret = -1;
        
        // Same search over magic search names. It only sees entries already loaded, which is why
        // Initialize reads magic before classes and characters.
        for (i = 0; i < magicDataCount; i++)
        {
            if (magicData[i].searchName != searchName) continue;
            
            ret = i;
            break;
        }
        
        return ret;
    }

    //-------------------------------------------------------
    // ユニットの色番号　＞＞　状態表示番号の変換
    //-------------------------------------------------------
    public int ConvertUnitColorToInfomationColor(int color)
    {
        int ret = 0;
        
        // Maps unit color numbers to info-panel colors: 0 stays 0, 1 becomes 2, 2 and 3 both
        // become 1, and any other value falls back to 0.
        if (color == 0) ret = 0;
        if (color == 1) ret = 2;
        if (color == 2) ret = 1;
        if (color == 3) ret = 1;
        
        return ret;
    }
    
    //-------------------------------------------------------
    // ユニットの情報の表示を変更（HPメーター）
    //-------------------------------------------------------
    public void SetHPBarColor(int unitID, int color)
    {
        // UnitInfoCTRL uses its own color numbering, so the unit color is converted first.
        int infoc = ConvertUnitColorToInfomationColor(color);
        
        unitInfoCTRL[unitID].Set_MeterColor(infoc);
    }
    
    //-------------------------------------------------------
    // ユニットの選択カーソルの表示を変更
    // num ＝カーソルの表示で使うデータ数
    //-------------------------------------------------------
    public void SetSelectedCursol(int unitID, int num, bool flag)
    {
    	unitInfoCTRL[unitID].Set_UnitSelectedCursolVisible(num, flag);
    }
    
    //-------------------------------------------------------
    // ユニットの情報の表示を変更（HPメーター）
    //-------------------------------------------------------
    public void SetHPBar(int unitID, int hp, int max)
    {
        unitInfoCTRL[unitID].Set_MeterBar(hp, max);

        // Also refreshes the HP step in the level field, which ChangeUnitHPShow skips in classic
        // modes 0 and 3.
        ChangeUnitHPShow(unitID);
    }
    
    //-------------------------------------------------------
    // 戦闘計算用HPの表示変更
    //-------------------------------------------------------
    public void SetBattleInfoHPBar(int unitID, int hp)
    {
        unitInfoCTRL[unitID].Set_BattleInfoMeter(hp);
    }
    
    //-------------------------------------------------------
    // 戦闘計算用HPの表示クリア
    //-------------------------------------------------------
    public void ClearBattleInfoHPBar(int unitID)
    {
        unitInfoCTRL[unitID].Clear_BattleInfoMeter();
    }
    
    //-------------------------------------------------------
    // 戦闘相性アイコンをセット
    //-------------------------------------------------------
    public void SetBattleInfoUnitMatchIcon(int unitID, int matchdata)
    {
        unitInfoCTRL[unitID].Set_BattleInfoUnitMatchIcon(matchdata);
    }
    
    //-------------------------------------------------------
    // 戦闘相性アイコンをクリア
    //-------------------------------------------------------
    public void ClearBattleInfoUnitMatchIcon(int unitID)
    {
        unitInfoCTRL[unitID].Clear_BattleInfoUnitMatchIcon();
    }
    
    //-------------------------------------------------------
    // ユニットの情報の表示非表示の変更（HPメーター）
    //-------------------------------------------------------
    public void SetHPBarVisible(int unitID, int flag)
    {
        // Any nonzero flag shows the info object. Hiding it also hides everything parented under
        // it.
        if (flag == 0)
        {
            unitInfoOBJ[unitID].SetActive(false);
        }
        else
        {
            unitInfoOBJ[unitID].SetActive(true);
        }
    }

    //-------------------------------------------------------
    // ユニットの切り絵の色を指定
    // mode=0＊＊1P＊＊→通常　＊＊2P＊＊→赤　＊＊3P＊＊→緑
    //      1＊＊1P＊＊→灰色　＊＊2P＊＊→赤　＊＊3P＊＊→緑
    //-------------------------------------------------------
    public void SetUnitTextureColor(int unitID, int color)
    {
    	unitInfoCTRL[unitID].Set_UnitStandColor(color);
    }
    
    //-------------------------------------------------------
    // ユニットの切り絵をチカチカさせるか指定
    // ＊＊1P＊＊→通常　＊＊2P＊＊→白
    //-------------------------------------------------------
    public void SetUnitTextureColorBlink(int unitID, int flag)
    {
        unitInfoCTRL[unitID].Set_UnitStandColorBlinkFlag(flag);
    }
    
    //-------------------------------------------------------
    // ユニットの切り絵の表示非表示を指定
    //-------------------------------------------------------
    public void SetUnitTextureVisible(int unitID, bool flag)
    {
    	unitInfoCTRL[unitID].Set_UnitStandVisible(flag);
    }
    
    //-------------------------------------------------------
    // ユニットの状態異常アイコンの表示非表示を指定
    //-------------------------------------------------------
    public void SetUnitIconVisible(int unitID, int[] iconlist)
    {
    	unitInfoCTRL[unitID].Set_UnitStatusIcon(iconlist);
    }
    public void SetUnitTextureSortingOrder(int unitID, int order)
    {
    	unitInfoCTRL[unitID].Set_UnitStandSortingOrder(order);
    }

    //-------------------------------------------------------
    // ユニット用SSPの表示非表示を変更
    //-------------------------------------------------------
    public void SetSSPVisible(int unitID, bool flag)
    {
        // Shows or hides the slot's animated sprite only; the info panel and stand image are
        // separate.
        spriteCTRL[unitID].SSP_SetVisible(flag);
    }
    
    //-------------------------------------------------------
    // キャラクターデータを取得する
    //-------------------------------------------------------
    public CharactorData GetCharactorData(int charaID)
    {
        int i;
        
        // Searches by charactorID. Since the reader sets charactorID to the entry index, this
        // returns charaData[charaID] for IDs within range and null otherwise.
        for (i = 0; i < charaDataCount; i++)
        {
            if(charaData[i].charactorID != charaID) continue;
            
            return charaData[i];
        }

        return null;
    }

    //-------------------------------------------------------
    // キャラクターデータから名前を取得する
    //-------------------------------------------------------
    public string GetCharactorName(int charaID)
    {
        int i;
        
        for (i = 0; i < charaDataCount; i++)
        {
            if(charaData[i].charactorID != charaID) continue;
            
            // Returns the name in the language chosen by StWork.selectLanguage, or an empty string
            // for an unknown ID.
            return (charaData[i].name[StWork.selectLanguage]);
        }

        return string.Empty;
    }

    //-------------------------------------------------------
    // キャラクターデータから固有ファイル名を取得する
    //-------------------------------------------------------
    public string GetCharactorFileName(int charaID)
    {
        int i;
        
        for (i = 0; i < charaDataCount; i++)
        {
            if(charaData[i].charactorID != charaID) continue;
            
            return (charaData[i].animeFileName);
        }

        return string.Empty;
    }

    //-------------------------------------------------------
    // 階級データを取得する
    //-------------------------------------------------------
    public ClassData GetClassData(int classID)
    {
        int i;
        
        // Same search by classID, which the class reader sets to the entry index. An unknown ID
        // gives null, so callers that read fields from the result need a valid ID.
        for (i = 0; i < classDataCount; i++)
        {
            if(classData[i].classID != classID) continue;
            
            return classData[i];
        }

        return null;
    }

    //-------------------------------------------------------
    // 階級データから階級固有ファイル名を取得する
    //-------------------------------------------------------
    public string GetClassFileName(int classID)
    {
        int i;
        
        // Returns null, not an empty string, for an unknown class, unlike GetCharactorFileName.
        for (i = 0; i < classDataCount; i++)
        {
            if(classData[i].classID != classID) continue;
            
            return (classData[i].animeFileName);
        }

        return null;
    }
    
    //-------------------------------------------------------
    // 武器データを取得する
    //-------------------------------------------------------
    public WeaponData GetweaponData(int weaponNumber)
    {
        // Direct index with no search; callers pass a class's weaponNum.
        return weaponData[weaponNumber];
    }

    //-------------------------------------------------------
    // ユニットワークデータを取得する
    //-------------------------------------------------------
    public UnitCTRL GetUnitCTRL(int index)
    {
        // Returns the slot's work whatever its state, free slots included.
        return unitCTRL[index];
    }

    //-------------------------------------------------------
    // キャラクター名からキャラクターＮｏ．を返す
    //-------------------------------------------------------
    public int GetCharactorNumber(string searchName)
    {
        int i;
        int ret = -1;
        
        // Maps a search name to the character index, or -1. The item and class tree readers call
        // it, so the character table must be loaded before them.
        for (i = 0; i < charaDataCount; i++)
        {
            if (charaData[i].searchName != searchName) continue;
            
            ret = i;
            break;
        }
        return ret;
    }

    //-------------------------------------------------------
    // クラス名から階級ＩＤを返す
    //-------------------------------------------------------
    public int GetClassNumber(string searchName)
    {
        int i;
        int ret = -1;
        
        // Maps a class search name to its index, or -1; the class tree reader resolves class and
        // required-class names through it.
        for (i = 0; i < classDataCount; i++)
        {
            if (classData[i].searchName != searchName) continue;
            
            ret = i;
            break;
        }
        return ret;
    }
    
    //-------------------------------------------------------
    // キャラクターIDからＩＮＤＥＸ配列を返す
    //-------------------------------------------------------
    public int SearchWorkIndexFromCharaID(int CharaID)
    {
        int i;
        int ret = -1;
        
        // Scans all 160 slots and returns the lowest occupied slot whose character number matches,
        // or -1. If the same character occupies several slots, only the lowest is found.
        for (i = 0; i < 160; i++)
        {
            if (unitCTRL[i].GetState() == -1) continue;
            if (unitCTRL[i].GetCharactorDataNumber() != CharaID) continue;
            
            ret = i;
            break;
        }
       
        return ret;
    }

    //-------------------------------------------------------
    // キャラクターIDからユニットワークを返す
    //-------------------------------------------------------
    public UnitCTRL SearchWorkFromCharaID(int CharaID, int flag)
    {
        int i;
        int ret = -1;
        
        for (i = 0; i < 160; i++)
        {
            if (unitCTRL[i].GetState() == -1) continue;
            if (unitCTRL[i].GetCharactorDataNumber() != CharaID) continue;

            // flag narrows the match. 1 skips units in state 0; 2 also skips hidden units in state
            // 3 or 4; 3 skips units in states 1 and 2; 0 accepts any occupied slot. A skipped slot
            // lets the scan continue to a later slot holding the same character.
            if (flag != 0) //0=なんでも返す、1=画面投入時使用/2=シナリオ指定配置用/3＝汎用
            {
                if (flag == 1)
                {
                    if (unitCTRL[i].GetState() == 0) continue;
                }
                if (flag == 2)
                {
                    if(unitCTRL[i].GetState() == 0) continue;
                    if ((unitCTRL[i].GetState() == 3) || (unitCTRL[i].GetState() == 4))
                    {
                        if(unitCTRL[i].GetVisibility() == 0) continue;
                    }
                }
                if (flag == 3) {
                    if ((unitCTRL[i].GetState() == 1) || (unitCTRL[i].GetState() == 2)) continue;
                }
            }
            
            ret = i;
            break;
        }
        // Returns null rather than -1 when nothing matches.
        if (ret == -1) return null;
        
        return unitCTRL[ret];
    }
    
    /// <summary>
    /// Returns a free slot (state -1): mode 0 takes the lowest index, and any other mode takes the
    /// highest. Returns -1 when all 160 slots are in use.
    /// </summary>
    public int GetEmptyUnitWork(int mode)
    {
        int i;
        int ret = -1;
        
        if(mode == 0)
        {
            for (i = 0; i < 160; i++)
            {
                if (unitCTRL[i].GetState() != -1) continue;
                
                ret = i;
                break;
            }
        }
        else
        {
            for (i = 0; i < 160; i++)
            {
                if (unitCTRL[159 - i].GetState() != -1) continue;
                
                ret = 159 - i;
                break;
            }
        }
        return ret;
    }

    //-------------------------------------------------------
    // 何も入っていないGraphicsTempが何番目かをサーチする関数
    //-------------------------------------------------------
    public int SearchEmptyGraphicsTempIndex()
    {
        int i, l = -1;

        // First null entry among the 80 temp slots, or -1 when all are taken.
        for (i = 0; i < 80; i++)
        {
            if (graphicsTempOBJ[i] != null) continue;

            l = i;
            break;
        }

        return l;
    }

    //-------------------------------------------------------
    // UnitWorkCTRL→GraphicsTempへデータをコピー
    //-------------------------------------------------------
    public int CopyUnitSpriteAnimation(UnitCTRL unitctrl, int flag) //flag = 0:shop/ 1:入場用に指定したとき
    {
        // Clones a unit's whole GameObject into a free temp slot and returns the slot. Returns -1
        // with nothing created when all 80 slots are taken.
        int directorIndex = SearchEmptyGraphicsTempIndex();
        if (directorIndex <= -1) return (-1);

        GameObject org = unitctrl.GetUnitGameObject();
        graphicsTempOBJ[directorIndex] = Instantiate(org) as GameObject;
        if (flag == 0)
        {
            // Flag 0 removes the cloned info panel, found by the name Unity gives an instantiated
            // UnitInfoCTRL prefab, so only the sprite remains in the copy.
            Destroy(graphicsTempOBJ[directorIndex].transform.Find("UnitInfoCTRL(Clone)").gameObject);
        }
        graphicsTempOBJ[directorIndex].SetActive(true);
        graphicsTempOBJ[directorIndex].transform.SetParent(this.transform, false);
        // Placed under this manager at local z -1 with unit scale. DestroyUnitSpriteObject
        // releases the slot again.
        graphicsTempOBJ[directorIndex].transform.localPosition = new Vector3(0.0f, 0.0f, -1.0f);
        graphicsTempOBJ[directorIndex].transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
        graphicsTempCTRL[directorIndex] = graphicsTempOBJ[directorIndex].GetComponent<SpriteStudioCTRL>();

        return (directorIndex);
    }

    //-------------------------------------------------------
    // GraphicsTempへデータをコピー(雇用可能な傭兵一覧用)
    //-------------------------------------------------------
    public int CopyUnitSpriteAnimation(int mercenaryID, int flag) //flag = 0:shop
    {
        // Builds the graphic from the tables instead of an existing unit.
        // LoadUnitSpriteAnimation(int) uses mercenaryID as both the character index and the class
        // index.
        int directorIndex = SearchEmptyGraphicsTempIndex();
        if (directorIndex <= -1) return (-1);

        GameObject org = LoadUnitSpriteAnimation(mercenaryID);
        graphicsTempOBJ[directorIndex] = Instantiate(org) as GameObject;
        graphicsTempOBJ[directorIndex].SetActive(true);
        graphicsTempOBJ[directorIndex].transform.SetParent(this.transform, false);
        graphicsTempOBJ[directorIndex].transform.localPosition = new Vector3(0.0f, 0.0f, -1.0f);
        graphicsTempOBJ[directorIndex].transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
        graphicsTempCTRL[directorIndex] = graphicsTempOBJ[directorIndex].GetComponent<SpriteStudioCTRL>();

        return (directorIndex);
    }

    /// <summary>
    /// Returns the temp slot's object, or null for a free slot.
    /// </summary>
    public GameObject GetUnitSpriteObject(int index)
    {
        return graphicsTempOBJ[index];
    }

    /// <summary>
    /// Plays animation animeNumber on a temp slot's controller; loop is passed straight to
    /// SSP_AnimePlay.
    /// </summary>
    public void SetUnitSpriteObjectAnime(int index, int animeNumber, int loop)
    {
        graphicsTempCTRL[index].SSP_AnimePlay(animeNumber, loop);
    }

    public void SetUnitSpriteObjectActive(int index, bool flag)
    {
        graphicsTempOBJ[index].SetActive(flag);
    }

    /// <summary>
    /// index -1 destroys all 80 temp slots; any other value frees only that slot. Both paths null
    /// the object and controller entries, so SearchEmptyGraphicsTempIndex sees the slots as free
    /// again.
    /// </summary>
    public void DestroyUnitSpriteObject(int index)
    {
        int i;

        if (index == -1)
        {
            for (i = 0; i < 80; i++)
            {
                Destroy(graphicsTempOBJ[i]);
                graphicsTempOBJ[i] = null;
                graphicsTempCTRL[i] = null;
            }
        }
        else
        {
            Destroy(graphicsTempOBJ[index]);
            graphicsTempOBJ[index] = null;
            graphicsTempCTRL[index] = null;
        }
    }

    //-------------------------------------------------------
    // ユニット用SSPアニメーションデータをロードして表示開始する
    // indexが-1でないときはindex番のSharedDataをみて生成を行う
    //-------------------------------------------------------
    public GameObject LoadUnitSpriteAnimation(string charaname, string classname, int index)
    {
        GameObject newObject;
        SpriteStudioCTRL newSpriteCTRL;

        // The asset name joins the character and class file names with an underscore. Character
        // file a and class file b give ps_unita_b_Control under Path_UnitSSP2.
        string tmpclassname = charaname + "_" + classname;

        index = -1; //最初にロードした状態を保持したまま使われてしまうので、あえて無効にしている
        Debug.Log("[ ★★★ ] LoadUnitSpriteAnimation : charaname+classname=" + charaname + " + " + classname + " / index=" + index);

        if (index <= -1)
        {
            //----------（特殊処理）  マスターデータを参照する -----原則、ホログラムデータをロードするときの処理------
            newObject = Instantiate(sspMasterOBJ) as GameObject;
            // The master template is cloned, and the clone's SpriteStudioCTRL is initialized with
            // the asset path, the shared unit animation name list and StWork's animation asset
            // bundle.
            newSpriteCTRL = newObject.GetComponent<SpriteStudioCTRL>();
            newSpriteCTRL.Initialize(GameCommon.GameData.Path_UnitSSP2 + "ps_unit" + tmpclassname + "_Control", GameCommon.GameData.SSP_UnitAnime_NameList, 17, StWork.spriteStudioAnimeAB, 0);
        }
        else
        {
            //----------（傭兵情報用）  マスターデータを参照する -----原則、ホログラムデータをロードするときの処理------
            newObject = Instantiate(sspMasterOBJ) as GameObject;
            newSpriteCTRL = newObject.GetComponent<SpriteStudioCTRL>();
            if ((mercenaryGraphicsOBJ[index] == null))
            {
                mercenaryGraphicsOBJ[index] = StWork.spriteStudioAnimeAB.LoadAsset<GameObject>("ps_unit" + tmpclassname + "_Control");
                if ((mercenaryGraphicsOBJ[index] == null))
                {
                    mercenaryGraphicsOBJ[index] = StWork.spriteStudioAnimeAB.LoadAsset<GameObject>("ps_unit" + GameCommon.GameData.Default_UnitSSP + "_Control");
                }
            }
            newSpriteCTRL.Initialize(mercenaryGraphicsOBJ[index], GameCommon.GameData.SSP_UnitAnime_NameList, 17, StWork.spriteStudioAnimeAB, 0);
        }

        // The new object is parented to this manager and renamed to its controller's name plus
        // _Root. Callers move it to the screen with SetUnitSpriteObjectRoot.
        newObject.transform.SetParent(this.transform, false);
        newObject.name = newSpriteCTRL.SSP_GetName() + "_Root";
        return newObject;
    }

    //-------------------------------------------------------
    // キャラクター／階級のスプライトファイル名を取得する
    //-------------------------------------------------------
    public string GetCharactorSpriteFileName(int charactorID)
    {
        CharactorData chara;
        string charaData;

        // Returns the character's animation file name, which becomes the first half of sprite and
        // texture asset names.
        chara = GetCharactorData(charactorID);
        charaData = chara.animeFileName;
        
        return charaData;
    }
    /// <summary>
    /// Class counterpart of GetCharactorSpriteFileName, giving the second half of the asset name.
    /// </summary>
    public string GetClassSpriteFileName(int classID)
    {
        ClassData clas;
        string classData;

        clas = GetClassData(classID);
        classData = clas.animeFileName;
        
        return classData;
    }

    //-------------------------------------------------------
    // Graphics用SSPアニメーションデータをロードして表示開始する
    //-------------------------------------------------------
    public GameObject LoadUnitSpriteAnimation(int mercenaryID)
    {
        // The same ID selects both the character entry and the class entry, which is how
        // mercenaries are addressed throughout this class.
        return LoadUnitSpriteAnimation(GetCharactorSpriteFileName(mercenaryID), GetClassSpriteFileName(mercenaryID), mercenaryID);
    }

    //-------------------------------------------------------
    // Graphics 用SSPアニメーションデータの親子関係を再配置
    //-------------------------------------------------------
    public void SetUnitSpriteObjectRoot(GameObject spriteOBJ)
    {
        // Parents the sprite to the screen object at the default position (120, -120, 500).
        // myUpdate later overwrites x and y from the map view but keeps z.
        spriteOBJ.transform.SetParent(spriteScreenOBJ.transform, false);
        spriteOBJ.transform.localPosition = new Vector3(120.0f, -120.0f, 500.0f);
    }
    /// <summary>
    /// Slot-index overload; spriteOBJ[index] must exist.
    /// </summary>
    public void SetUnitSpriteObjectRoot(int index)
    {
        SetUnitSpriteObjectRoot(spriteOBJ[index]);
    }

    //-------------------------------------------------------
    // Graphics 用SSPアニメーションデータを生成して動かす
    // charaname＝キャラデータ検索名/ classname＝階級データ検索名/ classindex＝グラフィック Ｎｏ．/ mode＝0:SetActiveしない / 1:SetActiveする
    //-------------------------------------------------------
    public GameObject MakeUnitSpriteObject(string charaname, string classname, int classindex, int mode)
    {
        SpriteStudioCTRL spriteCTRL;
        
        GameObject spriteOBJ = LoadUnitSpriteAnimation(charaname, classname, classindex);

        // Mode 1 moves the sprite under the screen object and activates its animation. Mode 0
        // leaves it parented to this manager.
        if (mode == 1)
        {
            spriteCTRL = spriteOBJ.GetComponent<SpriteStudioCTRL>();
            SetUnitSpriteObjectRoot(spriteOBJ);
            spriteCTRL.SSP_SetActive(true);
        }

        return spriteOBJ;
    }

    //-------------------------------------------------------
    // ユニット情報を生成する
    //-------------------------------------------------------
    public void SetUnitInformation(string name, int index, int player)
    {
        // Creates the slot's info panel from the prefab loaded in Initialize and parents it to the
        // slot's sprite object, so the panel follows the sprite's position and flip.
        // spriteOBJ[index] must already exist.
        unitInfoOBJ[index] = Instantiate(unitInfoMasterOBJ) as GameObject;
        unitInfoCTRL[index] = unitInfoOBJ[index].GetComponent<UnitInfoCTRL>();
        unitInfoOBJ[index].transform.SetParent(spriteOBJ[index].transform, false);
        unitInfoOBJ[index].transform.localPosition = new Vector3(0.0f, 0.0f, 0.0f);

        //色番号（＝unitCTRLの色番号）アイコンに使う色の番号に変更
        int colnum = unitCTRL[index].GetUnitColor();
        // The panel receives the unit's current HP, GetHP_MAX(1), the converted color and the unit
        // type. The callers in this class pass the stand texture path as name.
        int infoc = ConvertUnitColorToInfomationColor(colnum);
        unitInfoCTRL[index].Initialize(name, unitCTRL[index].GetHP(), unitCTRL[index].GetHP_MAX(1), infoc, unitCTRL[index].GetUnitType());
    }

    /// <summary>
    /// Rebuilds a unit's graphics for a new class. It finds the slot holding charaID, destroys the
    /// old info panel and sprite, makes a new sprite for the character and class, and hands the
    /// class, its weapon and the sprite to UnitCTRL.ClassChange. It then recreates the info panel.
    /// The unit ends hidden (visibility 0) and parented to the screen, and the character must
    /// already occupy a slot.
    /// </summary>
    public void ClassChange(int charaID, int classID, int flag)
    {
        int index;
        ClassData clas;
        WeaponData weap;
        CharactorData chara;
        string charaData;

        index = SearchWorkIndexFromCharaID(charaID);
        chara = GetCharactorData(charaID);
        charaData = chara.animeFileName;
        clas = GetClassData(classID);
        weap = GetweaponData(clas.weaponNum);

        if (unitInfoCTRL[index] != null)
        {
            // Components are destroyed before their GameObjects. Unity performs Destroy at the end
            // of the frame, and the array entries are overwritten below.
            Destroy(unitInfoCTRL[index]);
        }
        if (unitInfoOBJ[index] != null)
        {
            Destroy(unitInfoOBJ[index]);
        }
        if (spriteCTRL[index] != null)
        {
            Destroy(spriteCTRL[index]);
        }
        if (spriteOBJ[index] != null)
        {
            Destroy(spriteOBJ[index]);
        }

        spriteOBJ[index] = MakeUnitSpriteObject(charaData, clas.animeFileName, -1, 1);
        
        spriteCTRL[index] = spriteOBJ[index].GetComponent<SpriteStudioCTRL>();

        unitCTRL[index].ClassChange(clas, weap, spriteOBJ[index], spriteCTRL[index], flag, classID, clas.weaponNum);
        
        String texturepath;
        // Class category 0 gets no stand texture. Other categories use Path_UnitTexture plus
        // character and class file names joined by an underscore.
        if (clas.category != 0)
        {
            texturepath = GameCommon.GameData.Path_UnitTexture + charaData + "_" + clas.animeFileName;
        }
        else
        {
            texturepath = string.Empty;
        }
        SetUnitInformation(texturepath, index, unitCTRL[index].GetPlayerType());
        unitCTRL[index].PlayUnitAnime(1, 0);
        unitCTRL[index].SetVisibility(0); // 非表示
        SetUnitSpriteObjectRoot(spriteOBJ[index]);
    }

    //-------------------------------------------------------
    // ユニットを生成して配置する
    // index＝-1のとき空きユニットワークに新規生成する
    //-------------------------------------------------------
    public int SetUnit(int player, int index, int charaID, int classID, int state, int visibility, int lv, int posx, int posy, int dir, int ainumber, GameCommon.MapInfo map)
    {
        // Creates or reuses a unit. index -1 takes the lowest free slot and builds sprite, work
        // data and info panel; an existing index only gets its player type set. Either way, the
        // unit is then placed, given state, visibility, direction and idle animation, reparented,
        // and filled to full HP and MP. Returns the slot, or -1 when the pool is full.
        int i;

        if (index <= -1)
        {
            if (player == 0)
            {
                index = GetEmptyUnitWork(0);
            }
            else
            {
                index = GetEmptyUnitWork(0);
            }
            if (index >= 0)
            {
                // For category 0 classes the sprite is requested with class index -1.
                i = classID;
                
                CharactorData chara = GetCharactorData(charaID);
                ClassData clas = GetClassData(classID);
                if (clas.category == 0) i = -1;
                
                spriteOBJ[index] = MakeUnitSpriteObject(chara.animeFileName, clas.animeFileName, i, 1);
                spriteCTRL[index] = spriteOBJ[index].GetComponent<SpriteStudioCTRL>();

                WeaponData weap = GetweaponData(clas.weaponNum);
                
                // UnitCTRL.SetUnit receives the slot number, owner, table entries, sprite and
                // level; the player type is set once more after the info panel exists.
                unitCTRL[index].SetUnit(index, player, chara, clas, weap, spriteOBJ[index], spriteCTRL[index], charaID, classID, clas.weaponNum, lv);
                
                String texturepath;
                if (clas.category != 0)
                {
                    texturepath = GameCommon.GameData.Path_UnitTexture + chara.animeFileName + "_" + clas.animeFileName;
                }
                else
                {
                    texturepath = string.Empty;
                }
                SetUnitInformation(texturepath, index, player);
                unitCTRL[index].SetPlayerType(player);

                unitCount++;
            }
        }
        else
        {
            unitCTRL[index].SetPlayerType(player);
        }

        if (index <= -1)
        {
            Debug.Log("[ ■ SetUnit Error! ] can not register this Unit.( unitwork overflow ) : charaID=" + charaID + "/ classID=" + classID);
        }
        else
        {
            // Before placement, the unit map is rebuilt in auto mode (state 3 units included) so
            // UnitPut_AttributeCheck sees the current occupants. That call may change posx and
            // posy by reference.
            if (map != null)
            {
                MakeUnitMap(map, 1);
                gameLogic.UnitPut_AttributeCheck(ref posx, ref posy, unitCTRL[index].GetMoveType(), map, 0);
            }

            unitCTRL[index].SetMapPos(posx, posy);
            unitCTRL[index].SetState(state);
            unitCTRL[index].SetVisibility(visibility);
            unitCTRL[index].SetMapDirection(dir);
            unitCTRL[index].PlayUnitAnime(1, 0);

            SetUnitSpriteObjectRoot(spriteOBJ[index]);

            // Owner 0 always gets AI number 0; other owners take ainumber.
            if (player != 0)
            {
                unitCTRL[index].SetAINumber(ainumber);
            }
            else
            {
                unitCTRL[index].SetAINumber(0);
            }

            // HP and MP are reset to GetHP_MAX(1) and GetMP_MAX(1) after everything else, so a
            // reused unit is also fully healed.
            unitCTRL[index].SetHP(unitCTRL[index].GetHP_MAX(1));
            unitCTRL[index].SetMP(unitCTRL[index].GetMP_MAX(1));
        }

        return index;
    }

    //-------------------------------------------------------
    // シナリオのユニットリストからユニットを配置する
    // flag=0：プレイヤーと傭兵 / flag=1：プレイヤーのみ / flag=2：傭兵のみ
    //-------------------------------------------------------
    public void SetUnitList(int scenarionumber, int callnumber, GameCommon.MapInfo map, int flag)
    {
        int i, k;
        int charaID, classID, index, tmpflag;
        int player;

        // Scenario 1000 with call 0 registers every listed character as an owner 0 unit in state
        // 0, hidden at (0, 0). The list's owner, position and AI fields are not used in this
        // branch.
        if ((scenarionumber == 1000) && (callnumber == 0))
        {
            for (i = 0; i < scenarioUnitListCount; i++)
            {
                if (scenarioUnitList[i].scenarioNumber != scenarionumber) continue;
                if (scenarioUnitList[i].callNumber != callnumber) continue;
                
                // Both branches find the first entry for the scenario and call, then walk forward.
                // Entries of other scenarios are skipped, and the first entry of this scenario
                // with another call number ends the walk.
                for (k = i; k < scenarioUnitListCount; k++)
                {
                    if (scenarioUnitList[k].scenarioNumber != scenarionumber) continue;
                    if (scenarioUnitList[k].callNumber != callnumber) break;
                    
                    charaID = scenarioUnitList[k].charactorID;
                    classID = scenarioUnitList[k].classID;
                    index = -1;
                    player = 0;
                    SetUnit(player, index, charaID, classID, 0, 0, scenarioUnitList[k].level, 0, 0, 0, 0, map);
                }
                break;
            }
        }
        else
        {
            for (i = 0; i < scenarioUnitListCount; i++)
            {
                if (scenarioUnitList[i].scenarioNumber != scenarionumber) continue;
                if (scenarioUnitList[i].callNumber != callnumber) continue;
                
                for (k = i; k < scenarioUnitListCount; k++)
                {
                    if (scenarioUnitList[k].scenarioNumber != scenarionumber) continue;
                    if (scenarioUnitList[k].callNumber != callnumber) break;
                    
                    charaID = scenarioUnitList[k].charactorID;
                    classID = scenarioUnitList[k].classID;
                    player = scenarioUnitList[k].player;

                    tmpflag = 0;
                    // Owners 0 and 8 are normalized to 0 and reuse the slot already holding the
                    // character, as does every entry when flag is 2. Other owners get a new slot.
                    // tmpflag becomes 1 when the existing unit is visible and in state 1, that is,
                    // already on the map.
                    if ((player == 0) || (player == 8) || (flag == 2))
                    {
                        if ((player == 0) || (player == 8)) player = 0;
                        index = SearchWorkIndexFromCharaID(charaID);
                        if ((unitCTRL[index].GetVisibility() != 0) && (unitCTRL[index].GetState() == 1)) tmpflag = 1;
                    }
                    else
                    {
                        index = -1;
                    }
                    // An entry needs a character and non-negative coordinates to be placed.
                    if ((scenarioUnitList[k].posX > -1) && (scenarioUnitList[k].posY > -1) && (charaID > -1))
                    {
                        // A negative class marks the transfer of an existing unit. For owner 0 it
                        // forces the move branch below; for other owners the entry is skipped.
                        if (classID <= -1)
                        {
                            // ユニット転移の処理
                            if (player == 0) tmpflag = 1;
                            else continue;
                        }
                        int that;
                        
                        // Units not yet on the map go through SetUnit with state 2 and visibility
                        // 0, since tmpflag is 0 here. Units already on the map keep their slot,
                        // and transfers are moved, shown and set to state 1 directly.
                        if (tmpflag == 0)
                        {
                            that = SetUnit(player, index, charaID, classID, 2, tmpflag, scenarioUnitList[k].level, scenarioUnitList[k].posX, scenarioUnitList[k].posY, scenarioUnitList[k].direction, scenarioUnitList[k].commander_AI, map);
                        }
                        else
                        {
                            if (classID <= -1)
                            {
                                unitCTRL[index].SetState(1);
                                unitCTRL[index].SetVisibility(1);
                                unitCTRL[index].SetMapPos(scenarioUnitList[k].posX, scenarioUnitList[k].posY);
                                unitCTRL[index].SetMapDirection(scenarioUnitList[k].direction);
                            }
                            that = index;
                        }

                        if (that <= -1) continue;

                        //  ユニットのシナリオ発話番号指定
                        if (scenarioUnitList[k].systemVoiceID >= 0)
                        {
                            // A voice ID of 0 or more becomes the unit's talk ID; a negative one
                            // clears it with -1.
                            unitCTRL[that].SetTalkID(scenarioUnitList[k].systemVoiceID);
                        }
                        else
                        {
                            unitCTRL[that].SetTalkID(-1);
                        }
                        
                        // Owner 0 units, and every unit when flag is 1, get no mercenaries from
                        // the list.
                        if ((player == 0) || (player == 8) || (flag == 1)) continue;

                        // Up to six mercenaries per leader, stopping at the first negative ID.
                        // Each uses its ID as both character and class, starts at level 1 in state
                        // 2, takes the entry's mercenary AI, and is attached to the leader with
                        // SetUnitParent.
                        for (i = 0; i < 6; i++)
                        {
                            //傭兵シナリオユニットを配置する

                            charaID = scenarioUnitList[k].mercenarycharaID[i];
                            classID = charaID;
                            index = -1;
                            
                            if (charaID <= -1) break;
                            if ((scenarioUnitList[k].mercenaryPosX[i] > -1) && (scenarioUnitList[k].mercenaryPosY[i] > -1))
                            {
                                Debug.Log("□[ ★ SetUnitList ] Enemy Mercenary : charaID=" + charaID + "/ classID=" + classID);

                                int that2 = (SetUnit(player, index, charaID, classID, 2, 0, 1, scenarioUnitList[k].mercenaryPosX[i], scenarioUnitList[k].mercenaryPosY[i], scenarioUnitList[k].mercenarydirection[i], scenarioUnitList[k].mercenary_AI, map));

                                SetUnitParent(that, that2);
                            }
                        }
                    }
                }
                break;
            }
        }
    }
    //-------------------------------------------------------
    // 召喚ユニットを生成して親ユニットに付ける
    // number＝召喚するキャラ・階級ID
    //-------------------------------------------------------
    public int SetUnitSummon(UnitCTRL masterUnit, int number, int posx, int posy, GameCommon.MapInfo map)
    {
        int player;
        int index;
        // The summoned unit uses number as both character and class index. It starts in state 1,
        // hidden, at level 90, faces like its master and takes the master's command type as its AI
        // number.
        int charaID = number;
        int classID = number;
        
        player = masterUnit.GetPlayerType();

        index = -1;
        int work1 = masterUnit.GetUnitCTRLIndex();
        int work2 = SetUnit(player, index, charaID, classID, 1, 0, 90, posx, posy, masterUnit.GetMapDirection(), masterUnit.GetCommandType(), map);
        // It is linked as a child of the master only when both slots are valid. The new slot or -1
        // is returned.
        if ((work1 >= 0) && (work2 >= 0))
        {
            SetUnitParent(work1, work2);
        }
        return (work2);
    }

    //-------------------------------------------------------
    // State2を1に戻して必要なものをStateを変更して戻す機能
    //      mode = 0:start / 1:end / 2:cancel / 3:Regist player unit
    //-------------------------------------------------------
    public List<UnitCTRL> SetUnitListStartState(int mode, int scenarionumber, int callnumber)
    {
        int i, j, k, l;

        List<UnitCTRL> ret = new List<UnitCTRL>();
        UnitCTRL tmpunit;

        UnitCTRL tmpunit2 = null;

        j = 0;
        // Mode 0 stages scenario units: it reparents, positions and marks with state 2 each owner
        // 0 or 8 character listed for the scenario, and returns them. Modes 1 to 3 settle every
        // state 2 unit: 1 commits them to state 1, 2 returns them to state 0, and 3 puts hidden
        // ones in state 0 and visible ones in state 1.
        switch (mode)
        {
            case 0:
                for (i = 0; i < scenarioUnitListCount; i++)
                {
                    // Entries of one scenario are treated as contiguous. Once a matching entry has
                    // been handled (j = 1), the first entry of another scenario ends the scan.
                    if (scenarioUnitList[i].scenarioNumber != scenarionumber)
                    {
                        if (j == 1) break;
                        else continue;
                    }
                    
                    // A negative callnumber accepts every call of the scenario.
                    if (callnumber >= 0)
                    {
                        if (scenarioUnitList[i].callNumber != callnumber) continue;
                    }
                    if ((scenarioUnitList[i].player != 0) && (scenarioUnitList[i].player != 8)) continue;
                    
                    l = scenarioUnitList[i].charactorID;
                    
                    // Looked up with flag 0, so any occupied slot holding the character matches;
                    // the character must already have a slot.
                    tmpunit = SearchWorkFromCharaID(l, 0);
                    
                    tmpunit.GetUnitGameObject().transform.SetParent(spriteScreenOBJ.transform, false);
                    tmpunit.GetUnitGameObject().transform.localPosition = new Vector3(120.0f, -120.0f, 500.0f);
                    tmpunit.SetMapPos(scenarioUnitList[i].posX, scenarioUnitList[i].posY);
                    tmpunit.SetMapDirection(scenarioUnitList[i].direction);
                    // Units are shown and start their idle animation only for a specific call with
                    // valid coordinates; otherwise they stay hidden.
                    if ((callnumber >= 0) && (scenarioUnitList[i].posX >= 0) && (scenarioUnitList[i].posY >= 0))
                    {
                        tmpunit.SetVisibility(1);
                        tmpunit.PlayUnitAnime(1, 0);
                    }
                    else
                    {
                        tmpunit.SetVisibility(0);
                    }
                    if (tmpunit2 == null) tmpunit2 = tmpunit;
                    
                    //  ユニットのシナリオ発話番号指定
                    if (scenarioUnitList[i].systemVoiceID >= 0)
                    {
                        tmpunit.SetTalkID(scenarioUnitList[i].systemVoiceID);
                    }
                    else
                    {
                        tmpunit.SetTalkID(-1);
                    }
                    
                    tmpunit.SetState(2);
                    
                    ret.Add(tmpunit);
                    j = 1;
                }
                break;
            case 1:
                ret = GetUnitListByState(2);
                k = ret.Count;
                for (i = 0; i < k; i++)
                {
                    ret[i].SetState(1);
                }
                break;
            case 2:
                ret = GetUnitListByState(2);
                k = ret.Count;
                for (i = 0; i < k; i++)
                {
                    ret[i].SetState(0);
                }
                break;
            case 3:
                ret = GetUnitListByState(2);
                k = ret.Count;
                for (i = 0; i < k; i++)
                {
                    if (ret[i].GetVisibility() == 0) ret[i].SetState(0);
                    else ret[i].SetState(1);
                }
                break;
        }

        return ret;
    }

    //-------------------------------------------------------
    // 状態からユニットのリストを作る（一応常時作る設計でもしておく）
    //-------------------------------------------------------
    public List<UnitCTRL> GetUnitListByState(int state)
    {
        int i, j;

        List<UnitCTRL> tmpList = new List<UnitCTRL>();

        // Collects occupied slots whose state equals state, lowest slot first. Passing -1 always
        // gives an empty list.
        for (i = 0; i < 160; i++)
        {
            j = unitCTRL[i].GetState();
            if (j == -1) continue;
            if (j != state) continue;
            
            tmpList.Add(unitCTRL[i]);
        }
        return tmpList;
    }
    
    /// <summary>
    /// Stores the result in unitList for the temp-list helpers and returns its size.
    /// </summary>
    public int MakeUnitListByState(int state)
    {
        unitList = GetUnitListByState(state);
        return unitList.Count;
    }

    //-------------------------------------------------------
    // 装備品をユニットから外して在庫に戻す
    //-------------------------------------------------------
    public void CheckUnitEquipItem()
    {
        int i, j, k;

        // For every occupied unit not in state 2, empties its three equipment slots and moves each
        // removed item from the equipped count back to stock. RemoveItem returns -1 for an empty
        // slot. AddItemStock stops at 9, so a full stock is not raised further.
        for (i = 0; i < 160; i++)
        {
            j = unitCTRL[i].GetState();
            if (j == -1) continue;
            if (j == 2) continue;
            
            for (j = 0; j < 3; j++)
            {
                k = unitCTRL[i].RemoveItem(j);
                if (k <= -1) continue;
                
                AddItemStock(k);
                AddItemEquip(k, -1);
            }
        }
    }

    //-------------------------------------------------------
    // 指定ユニットとその傭兵からユニットのリストを作る
    //-------------------------------------------------------
    public List<UnitCTRL> GetUnitListByUnit(UnitCTRL unittmp, int flag, int mode)
    {
        int i, j, k;
        int e, f;

        e = f = -1;

        List<UnitCTRL> tmpList = new List<UnitCTRL>();

        // mode decides whether the unit itself comes first (0) or last (1). flag selects members:
        // 0 or less takes the unit and its children, 1 only the unit, 2 only the children, and 3 a
        // single child.
        if (mode == 0)
        {
            if ((flag <= 0) || (flag == 1)) tmpList.Add(unittmp);
        }

        if ((flag <= 0) || (flag == 2) || (flag == 3))
        {
            // Children are gathered only for a category 0 unit, reading its eight child slots.
            if (unittmp.GetUnitCategory() == 0)
            {
                for (i = 0; i < 8; i++)
                {
                    j = unittmp.GetUnitChild(i);
                    if (j <= -1) continue;
                    
                    // flag 3 keeps the child whose move state is 0 and whose distance from the
                    // unit is largest; on equal distance the later slot replaces the earlier one.
                    // Distances 2, 5, 5 select the second 5.
                    if (flag == 3)
                    {
                        k = unitCTRL[j].GetMoveState();
                        if (k != 0) continue;
                        
                        k = CalcUnitDistance(unittmp, unitCTRL[j]);
                        if ((f > k) && (f >= 0)) continue;
                        else
                        {
                            f = k;
                            e = j;
                        }
                    }
                    else
                    {
                        tmpList.Add(unitCTRL[j]);
                    }
                }
                if ((flag == 3) && (e >= 0)) tmpList.Add(unitCTRL[e]);
            }
        }
        if (mode == 1)
        {
            if ((flag <= 0) || (flag == 1)) tmpList.Add(unittmp);
        }
        
        return tmpList;
    }
    
    /// <summary>
    /// Stores GetUnitListByUnit's result in unitList and returns its size.
    /// </summary>
    public int MakeUnitListByParent(UnitCTRL unittmp, int flag, int mode)
    {
        unitList = GetUnitListByUnit(unittmp, flag, mode);
        return unitList.Count;
    }
    
    //-------------------------------------------------------
    // 戦闘が終わった時に死亡したキャラクターを復活させる
    //-------------------------------------------------------
    public void ResetUnitDead()
    {
        int i;
        int j, k;

        for (i = 0; i < 160; i++)
        {
            // Only owner 0 units of category 0 are affected. Any with a state above 0 returns to
            // state 2, while those in state 0 keep it.
            if (unitCTRL[i].GetState() <= -1 ) continue;

	        j = unitCTRL[i].GetPlayerType();
	        k = unitCTRL[i].GetUnitCategory();
	        
	        // プレイヤーのリーダーユニットだけを対象にする
	        if (j != 0 || k != 0) continue;
	        
	        j = unitCTRL[i].GetState();
	        if (j <= 0) continue;
	        
	        unitCTRL[i].SetState(2);
        }
    }

    //-------------------------------------------------------
    // プレイヤーユニット・敵ユニットで移動が終わっていないユニットリストを返す
    //-------------------------------------------------------
    public List<UnitCTRL> GetUnitListByMoveState(int player)
    {
        int i, j, k, l, curridx, tmpridx, nearidx;
        
        List<UnitCTRL> tmpList;
        UnitCTRL tmpUnitCTRL = null;

        tmpList = new List<UnitCTRL>();
        
        // Returns at most one unit, taken from the lowest state 1, category 0 leader of player
        // that yields a candidate. An idle leader (move state 0) is returned itself. A leader that
        // has moved offers its idle state 1 child farthest from it, with the later slot winning
        // ties.
        for (i = 0; i < 160; i++)
        {
            j = unitCTRL[i].GetState();
            if (j != 1) continue;
            
            j = unitCTRL[i].GetPlayerType();
            if (j != player) continue;
            
            j = unitCTRL[i].GetUnitCategory();
            if (j != 0) continue;
            
            j = unitCTRL[i].GetMoveState();
            if (j == 0)
            {
                tmpList.Add(unitCTRL[i]);
                Debug.Log("[ ★★★★★ AI Check : Add commander ID=" + i);
                
            }
            else
            {
                tmpUnitCTRL = unitCTRL[i];
                curridx = nearidx = -1;
                k = unitCTRL[i].GetUnitMemberCount();
                for (l = 0; l < k; l++)
                {
                    j = unitCTRL[i].GetUnitChild(l);
                    if (j <= -1) continue;
                    
                    tmpridx = unitCTRL[j].GetState();
                    if (tmpridx != 1) continue;
                    
                    tmpridx = unitCTRL[j].GetMoveState();
                    if (tmpridx != 0) continue;
                    
                    tmpridx = CalcUnitDistance(tmpUnitCTRL, unitCTRL[j]);
                    if ((curridx > tmpridx) && (curridx >= 0)) continue;
                    
                    curridx = tmpridx;
                    nearidx = j;
                    Debug.Log("[ ★★★★★ AI Check : mercenary Dist=" + curridx + " / ");
                }
                if (nearidx >= 0)
                {
                    tmpList.Add(unitCTRL[nearidx]);
                    Debug.Log("[ ★★★★★ AI Check : Add mercenary ID=" + nearidx);
                }
            }

            // A leader that has moved and has no idle child adds nothing, so the scan goes on to
            // the next leader.
            if (tmpList.Count >= 1) break;
        }
        
        return tmpList;
    }
    
    //-------------------------------------------------------
    // ユニットリストのソーティング
    // ＨＰ順、ＭＰ順
    //  flag = 0:HPソート/ 1:MPソート
    //  mode = 0:降順/ 1:昇順
    //-------------------------------------------------------
    public List<UnitCTRL> SortUnitList(List<UnitCTRL> unitlistinput, int flag, int mode)
    {
        int i, j;
        int numUnits = unitlistinput.Count;
        int tmpA, tmpB;

        tmpA = tmpB = 0;
        // Insertion sort in place by HP (flag 0) or MP (flag 1), descending for mode 0 and
        // ascending for mode 1. Ascending HP 30, 10, 20 becomes 10, 20, 30. The same list object
        // is returned.
        for (i = 1; i < numUnits; i++)
        {
            switch (flag)
            {
                case 0:
                    tmpA = unitlistinput[i].GetHP();
                    break;
                case 1:
                    tmpA = unitlistinput[i].GetMP();
                    break;
            }
            
            UnitCTRL unitctrl = unitlistinput[i];
            
            for (j = (i - 1); j >= 0; j--)
            {
                switch (flag)
                {
                    case 0:
                        tmpB = unitlistinput[j].GetHP();
                        break;
                    case 1:
                        tmpB = unitlistinput[j].GetMP();
                        break;
                }
                
                if (mode == 0)
                {
                    // The shift stops only on a strict difference, so an element moves ahead of
                    // earlier equal ones. Two units with equal HP end in swapped order.
                    if (tmpB > tmpA) break;
                }
                else
                {
                    if (tmpB < tmpA) break;
                }
                
                unitlistinput[j + 1] = unitlistinput[j];
            }
            
            unitlistinput[(j + 1)] = unitctrl;
        }
        
        return unitlistinput;
    }
    
    //-------------------------------------------------------
    // AIの攻撃対象候補を抽出する
    // (1)敵全体のうち行動中のものを考える
    // (2)移動範囲＋射程、指揮範囲で選別する
    //-------------------------------------------------------
    public List<UnitCTRL> SearchNormalTarget_AI(UnitCTRL unitA, GameCommon.MapInfo map, int flag)
    {
        int i, j, k, l, range;
        int ax, az, bx, bz;
        int number, number2;

        List<UnitCTRL> ret = new List<UnitCTRL>();
        List<UnitCTRL> tmpListA;

        // The reach used below is move range plus maximum weapon range, so 4 and 2 give 6.
        range = unitA.GetMoveRange(1) + unitA.GetAttackRange_MAX();

        // number2 is the attacker's allied owner: owners 0 and 1 are paired, while 2 and 3 are
        // paired only with themselves. Units of either owner are never targets.
        number = unitA.GetPlayerType();
        number2 = 0;
        if (number == 0) number2 = 1;
        if (number == 1) number2 = 0;
        if (number == 2) number2 = 2;
        if (number == 3) number2 = 3;

        // 攻撃対象の基本情報
        for (i = 0; i < 160; i++)
        {
            j = unitCTRL[i].GetState();
            if (j != 1) continue;
            
            j = unitCTRL[i].GetPlayerType();
            if ((j == number) || (j == number2)) continue;
            
            if (unitCTRL[i].GetScriptUnitIgnore() != 0) continue;
            
            // For weapon category 0, targets on tiles the attacker's move type cannot enter
            // (CheckMoveType below 0) are dropped.
            if (unitA.GetWeaponCategory() == 0)
            {
                k = unitCTRL[i].GetMapPosX();
                l = unitCTRL[i].GetMapPosY();
                if (unitA.CheckMoveType(map.mapData[l, k]) <= -1) continue;
            }
            
            ret.Add(unitCTRL[i]);
        }

        Debug.Log("[ ★★★ SetUnitList 1 ★★★ ] tmplistA.Count=" + ret.Count);
        // Candidates are ordered by ascending HP, so the weakest target comes first.
        ret = SortUnitList(ret, 0, 1);

        // 攻撃対象を移動範囲と攻撃距離で選別
        j = ret.Count;
        // Filtering runs only when there are at least two candidates; a single candidate is
        // returned as it is.
        if (j > 1)
        {
            switch (flag)
            {
                case 1:
                case 2:
                    // マンハッタン距離で選別
                    tmpListA = new List<UnitCTRL>();
                    ax = unitA.GetMapPosX();
                    az = unitA.GetMapPosY();
                    for (i = 0; i < j; i++)
                    {
                        bx = ret[i].GetMapPosX();
                        bz = ret[i].GetMapPosY();
                        // Manhattan distance: an attacker at (3, 4) and a target at (6, 2) are 3 +
                        // 2 = 5 apart, which passes a reach of 6. If no candidate is within reach,
                        // the unfiltered list is kept.
                        if (ax > bx) bx = ax - bx;
                        else bx -= ax;
                        
                        if (az > bz) bz = az - bz;
                        else bz -= az;
                        
                        if (range < (bx + bz)) continue;
                        
                        tmpListA.Add(ret[i]);
                    }
                    if (tmpListA.Count >= 1)
                    {
                        ret = tmpListA;
                    }
                    break;
            }
            
            number = unitA.GetUnitCategory();
            
            // 指揮官から　指令距離内にいた時のみ移動を許可
            if (flag == 2 && number != 0)
            {
                // For flag 2 and a non-leader attacker, only targets within the commander's
                // command range of the commander remain. Unlike the reach filter, this one can
                // leave the list empty.
                tmpListA = new List<UnitCTRL>();
                
                j = unitA.GetUnitParent();
                UnitCTRL commander = unitCTRL[j];
                
                i = commander.GetCommandRange(1);
                
                j = ret.Count;
                for (number = 0; number < j; number++)
                {
                    ax = CalcUnitDistance(commander, ret[number]);
                    if (ax > i) continue;
                    
                    tmpListA.Add(ret[number]);
                }
                ret = tmpListA;
            }
        }

        Debug.Log("[ ★★★ SetUnitList 2 ★★★ ] tmplistA.Count=" + ret.Count);

        return ret;
    }

    //-------------------------------------------------------
    // 傭兵のデータ
    //-------------------------------------------------------
    public string GetMercenaryClassName(int mercenaryID)
    {
    	// For language 1 the name is wrapped in a character-spacing rich text tag; other languages
    	// return the plain name. mercenaryID indexes classData directly.
    	if (StWork.selectLanguage == 1) {
            return "<cspace=2em>" +  classData[mercenaryID].name[StWork.selectLanguage] + "</cspace>";
    	} else {
            return classData[mercenaryID].name[StWork.selectLanguage];
    	}
    }
    public string GetMercenaryCharaName(int mercenaryID)
    {
    	if (StWork.selectLanguage == 1) {
            return "<cspace=0.5em>" + charaData[mercenaryID].name[StWork.selectLanguage] + "</cspace>";
    	} else {
            return charaData[mercenaryID].name[StWork.selectLanguage];
    	}
    }
    /// <summary>
    /// The mercenary getters index classData and charaData with the same ID. Combined stats add the
    /// class value and the character value, for example HP 100 + 30 = 130.
    /// </summary>
    public int GetMercenaryCost(int mercenaryID)
    {
        return classData[mercenaryID].cost;
    }
    /// <summary>
    /// HP and MP maxima are the only getters here that combine both tables for survivability.
    /// </summary>
    public int GetMercenaryHP_MAX(int mercenaryID)
    {
        return (classData[mercenaryID].HP_MAX + charaData[mercenaryID].HP_MAX);
    }
    public int GetMercenaryMP_MAX(int mercenaryID)
    {
        return (classData[mercenaryID].MP_MAX + charaData[mercenaryID].MP_MAX);
    }
    public int GetMercenaryUnitType(int mercenaryID)
    {
        return (classData[mercenaryID].unitType);
    }
    public int GetMercenaryMoveRange(int mercenaryID)
    {
        return (classData[mercenaryID].moveRange);
    }
    public int GetMercenarymoveType(int mercenaryID)
    {
        return (classData[mercenaryID].moveType);
    }
    public int GetMercenaryExp_set(int mercenaryID)
    {
        return (classData[mercenaryID].exp_set);
    }
    public int GetMercenaryMoney_set(int mercenaryID)
    {
        return (classData[mercenaryID].money_set);
    }
    public int GetMercenaryP_Attack(int mercenaryID)
    {
        return (classData[mercenaryID].p_Attack + charaData[mercenaryID].p_Attack);
    }
    public int GetMercenaryP_Defense(int mercenaryID)
    {
        return (classData[mercenaryID].p_Defense + charaData[mercenaryID].p_Defense);
    }
    public int GetMercenaryM_Attack(int mercenaryID)
    {
        return (classData[mercenaryID].m_Attack + charaData[mercenaryID].m_Attack);
    }
    public int GetMercenaryM_Defense(int mercenaryID)
    {
        return (classData[mercenaryID].m_Defense + charaData[mercenaryID].m_Defense);
    }
    /// <summary>
    /// Terrain values come from the class table alone.
    /// </summary>
    public int GetMercenaryMap_Land(int mercenaryID)
    {
        return (classData[mercenaryID].map_Land);
    }
    public int GetMercenaryMap_Water(int mercenaryID)
    {
        return (classData[mercenaryID].map_Water);
    }
    public int GetMercenaryMap_Sky(int mercenaryID)
    {
        return (classData[mercenaryID].map_Sky);
    }
    public int GetMercenaryMap_Indoor(int mercenaryID)
    {
        return (classData[mercenaryID].map_Indoor);
    }
    /// <summary>
    /// Dexterity, agility and luck come from the character table alone.
    /// </summary>
    public int GetMercenaryDexterity(int mercenaryID)
    {
        return (charaData[mercenaryID].dexterity);
    }
    public int GetMercenaryAgility(int mercenaryID)
    {
        return (charaData[mercenaryID].agility);
    }
    public int GetMercenaryLuck(int mercenaryID)
    {
        return (charaData[mercenaryID].luck);
    }
    /// <summary>
    /// Weapon getters go through the class's weaponNum into the weapon table.
    /// </summary>
    public int GetMercenaryWeaponCategory(int mercenaryID)
    {
        int weaponID = classData[mercenaryID].weaponNum;
        return (weaponData[weaponID].category);
    }
    public int GetMercenaryAttackRange_MIN(int mercenaryID)
    {
        int weaponID = classData[mercenaryID].weaponNum;
        return (weaponData[weaponID].range_MIN);
    }
    public int GetMercenaryAttackRange_MAX(int mercenaryID)
    {
        int weaponID = classData[mercenaryID].weaponNum;
        return (weaponData[weaponID].range_MAX);
    }
    public int GetMercenaryWeaponhitrate(int mercenaryID)
    {
        int weaponID = classData[mercenaryID].weaponNum;
        return (weaponData[weaponID].hitrate);
    }
    public int GetMercenaryWeaponP_Attack(int mercenaryID)
    {
        int weaponID = classData[mercenaryID].weaponNum;
        return (weaponData[weaponID].p_Attack);
    }
    public int GetMercenaryWeaponM_Attack(int mercenaryID)
    {
        int weaponID = classData[mercenaryID].weaponNum;
        return (weaponData[weaponID].m_Attack);
    }
    public int GetMercenaryWeaponMap_Land(int mercenaryID)
    {
        int weaponID = classData[mercenaryID].weaponNum;
        return (weaponData[weaponID].map_Land);
    }
    public int GetMercenaryWeaponMap_Water(int mercenaryID)
    {
        int weaponID = classData[mercenaryID].weaponNum;
        return (weaponData[weaponID].map_Water);
    }
    public int GetMercenaryWeaponMap_Sky(int mercenaryID)
    {
        int weaponID = classData[mercenaryID].weaponNum;
        return (weaponData[weaponID].map_Sky);
    }
    public int GetMercenaryWeaponMap_Indoor(int mercenaryID)
    {
        int weaponID = classData[mercenaryID].weaponNum;
        return (weaponData[weaponID].map_Indoor);
    }
    public int GetMercenaryAttackEffect(int mercenaryID, int index)
    {
        int weaponID = classData[mercenaryID].weaponNum;
        return (weaponData[weaponID].attackEffect[index]);
    }

    //-------------------------------------------------------
    // ユニットのHP/MPを最大値に戻す
    //-------------------------------------------------------
    public void InitUnitParameter()
    {
        int i;
        
        // Refills HP and MP for every occupied slot, whatever its state.
        for (i = 0; i < 160; i++)
        {
            if (unitCTRL[i].GetState() == -1) continue;
            
            unitCTRL[i].SetHP(unitCTRL[i].GetHP_MAX(1));
            unitCTRL[i].SetMP(unitCTRL[i].GetMP_MAX(1));
        }
    }

    //-------------------------------------------------------
    // ユニットの状態を指定状態のユニットから変更
    // mode = 0/ MoveState / 1：MoveState＆魔法効果ターンカウント / 2：未定義
    // state = 0～：State
    // target = -1：ALL / 0～：ユニットカテゴリ
    // player = -1：ALL / 0～3：プレイヤー種別
    //-------------------------------------------------------
    public void ChangeUnitState(int mode, int state, int target, int player, int data)
    {
        int i, j;

        // Applies to occupied slots in the given state, optionally filtered by category (target)
        // and owner (player); -1 turns a filter off.
        for (i = 0; i < 160; i++)
        {
            j = unitCTRL[i].GetState();
            if (j == -1) continue;
            if (j != state) continue;
            
            if (target != -1)
            {
                j = unitCTRL[i].GetUnitCategory();
                if (j != target) continue;
            }
            
            if (player != -1)
            {
                j = unitCTRL[i].GetPlayerType();
                // When filtering by owner, units whose owner is -1 never match.
                if (j == -1) continue;
                if (j != player) continue;
            }
            
            j = 0;
            switch (mode)
            {
                // Mode 0 sets the move state to data. Mode 1 also advances the unit's magic effect
                // timers. Mode 2 changes nothing.
                case 0:
                    unitCTRL[i].SetMoveState(data);
                    break;
                case 1:
                    unitCTRL[i].SetMoveState(data);
                    unitCTRL[i].UpdateMagicEffectTimer();
                    break;
                case 2:
                    break;
            }
        }
    }
    
    //-------------------------------------------------------
    // 基本のユニット色データを変更
    // data = -1（採用しない 0 1 2）
    //-------------------------------------------------------
    public void ChangeUnitColor(int data)
    {
        int i, j;

        for (i = 0; i < 160; i++)
        {
            j = unitCTRL[i].GetState();
            if (j == -1) continue;
            
            // data 2 covers every occupied slot; other values cover only units in state 1 or 2.
            if ((data != 2) && (j != 1) && (j != 2)) continue;
            
            // data 1 or 2 first resets the move state to 0, so those calls always end in color 0.
            // Otherwise move state 3 gives color 1 and anything else color 0.
            if (data >= 1) unitCTRL[i].SetMoveState(0);
            
            j = unitCTRL[i].GetMoveState();
            if (j == 3) unitCTRL[i].SetUnitColor(1);
            else
            {
                unitCTRL[i].SetUnitColor(0);
            }
        }
    }

    //-------------------------------------------------------
    // 指定したプレイヤーのリーダーユニットの最大レベルを取得する
    //-------------------------------------------------------
    public int GetUnitLevelTOP(int player, UnitCTRL tmpunit)
    {
        int i, j;
        
        int k = 1;

        // Highest level among player's category 0 units in state 1 or 2, skipping any unit with
        // the same character as tmpunit. The result is never below 1.
        for (i = 0; i < 160; i++)
        {
            j = unitCTRL[i].GetState();
            if (j == -1) continue;
            
            switch (j)
            {
                case 1:
                case 2:
                    break;
                default:
                    continue;
            }
            
            j = unitCTRL[i].GetUnitCategory();
            if (j != 0) continue;
            
            j = unitCTRL[i].GetPlayerType();
            if (j != player) continue;
            
            if ((tmpunit != null) && (unitCTRL[i].GetCharactorDataNumber() == tmpunit.GetCharactorDataNumber())) continue;
            
            j = unitCTRL[i].GetLevel();
            if (j <= k) continue;
            
            k = j;
        }
        
        return k;
    }
    
    //-------------------------------------------------------
    // ユニットのレベル表示欄にHP段階を表示する
    //-------------------------------------------------------
    public void ChangeUnitHPShow(int index)
    {
        int i;

        // Only classic modes other than 0 and 3 replace the level field with an HP step.
        if ((StWork.systemSaveData.config_ClassicMode == 0) || (StWork.systemSaveData.config_ClassicMode == 3)) return;

        if (unitInfoCTRL[index] != null)
        {
            // HP割合を0～10の段階に変換
            i = unitCTRL[index].GetHP_Per();
            // HP percent to step: 0 gives 0, otherwise percent / 10 + 1 capped at 10. So 1 gives
            // 1, 45 gives 5, and 95 and 100 both give 10.
            if (i >= 1)
            {
                i = (i / 10) + 1;
                
                if (i > 10) i = 10;
            }
            else i = 0;

            unitInfoCTRL[index].Set_UnitLevel(i);
        }
    }
    
    //-------------------------------------------------------
    // ユニットの表示するレベル表示用の数字を表示する
    //-------------------------------------------------------
    public void ChangeUnitLevelShow(int index, int number)
    {
        // Modes 1 and 2 show HP steps in this field, so the level number is not written there.
        if ((StWork.systemSaveData.config_ClassicMode == 1) || (StWork.systemSaveData.config_ClassicMode == 2)) return;
        
        if (unitInfoCTRL[index] != null)
        {
            unitInfoCTRL[index].Set_UnitLevel(number);
        }
    }
    
    //-------------------------------------------------------
    // 全ユニットのレベル表示用の数字の表示非表示を切り替える
    // flag = 0,2：非表示 / それ以外：表示
    //-------------------------------------------------------
    public void ChangeUnitLevelShowAll(int flag)
    {
        int i, j;

        // flag 0 or 2 hides the level field. flag 2 hides it for every occupied slot; flag 0 only
        // for units in state 1 or 2 and, in classic modes 0 and 3, only for leaders.
        if ((flag == 0) || (flag == 2))
        {
            for (i = 0; i < 160; i++)
            {
                j = unitCTRL[i].GetState();
                if (j == -1) continue;
                if ((flag == 0) && (j != 1 && j != 2)) continue;
                
                if (flag == 0)
                {
                    if ((StWork.systemSaveData.config_ClassicMode == 0)
                        || (StWork.systemSaveData.config_ClassicMode == 3))
                    {
                        j = unitCTRL[i].GetUnitCategory();
                        if (j != 0) continue;
                    }
                }
                unitInfoCTRL[i].Set_UnitLevelVisible(1, false);
            }
        }
        else
        {
            // Other flags show the field for units in state 1 or 2. In classic modes 0 and 3,
            // leaders show their level with the type marker; in other modes, every unit shows its
            // HP step without it.
            for (i = 0; i < 160; i++)
            {
                j = unitCTRL[i].GetState();
                if (j == -1) continue;
                
                switch (j)
                {
                    case 1:
                    case 2:
                        break;
                    default:
                        continue;
                }
                
                if ((StWork.systemSaveData.config_ClassicMode == 0) || (StWork.systemSaveData.config_ClassicMode == 3))
                {
                    j = unitCTRL[i].GetUnitCategory();
                    if (j != 0) continue;
                    
                    unitInfoCTRL[i].Set_UnitLevelTypeVisible(true);
                    j = unitCTRL[i].GetLevel();
                }
                else
                {
                    j = unitCTRL[i].GetHP_Per();
                    if (j >= 1)
                    {
                        j = (j / 10) + 1;
                        
                        if (j > 10) j = 10;
                    }
                    else j = 0;
                    
                    unitInfoCTRL[i].Set_UnitLevelTypeVisible(false);
                }
                unitInfoCTRL[i].Set_UnitLevelVisible(j, true);
            }
        }
    }

    //-------------------------------------------------------
    // ユニットの親子関係を指定する
    //-------------------------------------------------------
    public void SetUnitParent(int parent, int child)
    {
        // The parent stores the child and returns the child position it used, which the child
        // records together with the parent slot. Both numbers must be valid slots.
        int j = unitCTRL[parent].SetUnitChild(child);
        unitCTRL[child].SetUnitParent(parent, j);
    }

    //-------------------------------------------------------
    // ユニットの位置を指定する
    //-------------------------------------------------------
    public void SetPos(int index, int posx, int posy)
    {
        unitCTRL[index].SetMapPos(posx, posy);
    }

    //-------------------------------------------------------
    // ユニットの状況を指定する
    //-------------------------------------------------------
    public void SetState(int index, int data)
    {
        unitCTRL[index].SetState(data);
    }

    //-------------------------------------------------------
    // ユニットの表示/非表示を指定する
    //-------------------------------------------------------
    public void SetVisibility(int index, int data)
    {
        unitCTRL[index].SetVisibility(data);
    }

    //-------------------------------------------------------
    // 2ユニットが隣接しているか（mode=0）、距離（mode=1）を返す
    //-------------------------------------------------------
    public int CheckUnitBeSide(int mode, int charaID_A, int charaID_B)
    {
        int i, j, k, l, m, n;
        int ret = 0;
        
        // The failure value depends on mode: 0 for the adjacency test and 99 for the distance.
        // Both characters need a slot and state 1.
        if(mode == 1) ret = 99;
        
        m = SearchWorkIndexFromCharaID(charaID_A);
        n = SearchWorkIndexFromCharaID(charaID_B);

        if ((m < 0) || (n < 0)) return ret;
        
        i = unitCTRL[m].GetState();
        j = unitCTRL[n].GetState();
        
        if ((i != 1) || (j != 1)) return ret;
        
        i = unitCTRL[m].GetMapPosX();
        k = unitCTRL[m].GetMapPosY();
        j = unitCTRL[n].GetMapPosX();
        l = unitCTRL[n].GetMapPosY();
        
        i = i - j;
        j = k - l;
        if (i <= -1) i *= -1;
        if (j <= -1) j *= -1;
        
        if(mode == 0)
        {
            // Adjacent means a Manhattan distance of 1 or 0. (2, 3) and (3, 3) give 1; (2, 3) and
            // (3, 4) give 0, because diagonal neighbours are 2 apart.
            if ((i + j) <= 1) ret = 1;
        }
        else
        {
            ret = (i + j);
        }
        
        return ret;
    }

    //-------------------------------------------------------
    // ユニット間の距離を求める。
    // index and size
    //-------------------------------------------------------
    public int CalcUnitDistance(int unitA, int unitB)
    {
        int i;
        int ax = unitCTRL[unitA].GetMapPosX();
        int ay = unitCTRL[unitA].GetMapPosY();
        int bx = unitCTRL[unitB].GetMapPosX();
        int by = unitCTRL[unitB].GetMapPosY();

        // Manhattan distance between two slots: (2, 5) and (6, 3) are 4 + 2 = 6 apart.
        i = 0;
        if (ax > bx)
        {
            i = ax - bx;
        }
        else
        {
            i = bx - ax;
        }
        if (ay > by)
        {
            i += ay - by;
        }
        else
        {
            i += by - ay;
        }
        return (i);
    }

    //-------------------------------------------------------
    // ユニット間の距離を求める。
    // index and size
    //-------------------------------------------------------
    public int CalcUnitDistance(UnitCTRL unitA, UnitCTRL unitB)
    {
        int i;
        int ax = unitA.GetMapPosX();
        int ay = unitA.GetMapPosY();
        int bx = unitB.GetMapPosX();
        int by = unitB.GetMapPosY();

        // Same computation on UnitCTRL references, for callers that already hold the units.
        i = 0;
        if (ax > bx)
        {
            i = ax - bx;
        }
        else
        {
            i = bx - ax;
        }
        if (ay > by)
        {
            i += ay - by;
        }
        else
        {
            i += by - ay;
        }
        return (i);
    }
    
    //-------------------------------------------------------
    // 二次元配列を使って、二次元上に攻撃可能な範囲を作り出す。
    // type：0菱形/1範囲効果データ/2魔法範囲
    // min.max / マップ上の座標 / マップ上のフラグマップ
    //-------------------------------------------------------
    public void MakeGridRangeToFlagMap(int mode, int type, int range_min, int range_max, int posx, int posy, int[,] flagmap, int clearflag, GameCommon.MapInfo mapinfo, UnitCTRL tmpunit=null)
    {
        int i, j;
        int x, y, maxX, maxY, checkpos;
        int px, py;
        int xx, yy, xm, ym;

        // Without map info, the bounds default to 30 by 30. The terrain test further down reads
        // mapinfo.mapData whenever a unit is given.
        if(mapinfo == null)
        {
            maxX = 30;
            maxY = 30;
        }
        else
        {
            maxX = mapinfo.mapSizeX;
            maxY = mapinfo.mapSizeY;
        }

        // clearflag 1 zeroes the map area first; otherwise marks are added to whatever is already
        // set.
        if(clearflag == 1)
        {
          for (j = 0; j < maxY; j++)
          {
            for (i = 0; i < maxX; i++)
            {
              flagmap[j, i] = 0;
            }
          }
        }

        px = posx;
        py = posy;
        xm = ym = 0;

        switch (type)
        {
            // Type 0 marks cells in four rotated quadrants around (posx, posy). The cell from step
            // (x, y) lies at Manhattan distance range_min + x + y. With range_min 1 and range_max
            // 2 it marks the 12 cells at distance 1 or 2, and the centre is never marked while
            // range_min is at least 1.
            case 0:
                // 距離だけを計算
                for (x = 0; x < range_max; x++)
                {
                    for (y = 0; y < range_max - x; y++)
                    {
                        xx = range_min + y;
                        yy = range_min + x;
                        if ((py + x < maxY) && ((py + x) >= 0) && ((px + xx) < maxX) && ((px + xx) >= 0))
                        {
                            checkpos = 1;
                            
                            // With a unit given, cells whose terrain that unit cannot enter are
                            // left unmarked. Marks are only ever set to 1 here, never cleared.
                            if ((tmpunit != null) && (tmpunit.CheckMoveType(mapinfo.mapData[py + x, px + (range_min + y)]) <= -1))
                            {
                                checkpos = 0;
                            }
                            
                            if(checkpos == 1)
                            {
                                flagmap[py + x, px + (range_min + y)] = 1;
                            }
                        }
                        if ((py - x < maxY) && ((py - x) >= 0) && ((px - xx) < maxX) && ((px - xx) >= 0))
                        {
                            checkpos = 1;
                            
                            if ((tmpunit != null) && (tmpunit.CheckMoveType(mapinfo.mapData[py - x, px - (range_min + y)]) <= -1))
                            {
                                checkpos = 0;
                            }
                            
                            if(checkpos == 1)
                            {
                                flagmap[py - x, px - (range_min + y)] = 1;
                            }
                        }
                        if ((px - y < maxX) && ((px - y) >= 0) && ((py + yy) < maxY) && ((py + yy) >= 0))
                        {
                            checkpos = 1;
                            
                            if ((tmpunit != null) && (tmpunit.CheckMoveType(mapinfo.mapData[py + (range_min + x), px - y]) <= -1))
                            {
                                checkpos = 0;
                            }
                            
                            if(checkpos == 1)
                            {
                                flagmap[py + (range_min + x), px - y] = 1;
                            }
                        }
                        if ((px + y < maxX) && ((px + y) >= 0) && ((py - yy) < maxY) && ((py - yy) >= 0))
                        {
                            checkpos = 1;
                            
                            if ((tmpunit != null) && (tmpunit.CheckMoveType(mapinfo.mapData[py - (range_min + x), px + y]) <= -1))
                            {
                                checkpos = 0;
                            }
                            
                            if(checkpos == 1)
                            {
                                flagmap[py - (range_min + x), px + y] = 1;
                            }
                        }
                    }
                }
                break;
            // Type 1 stamps area pattern range_max, a 20x20 mask whose cell (9, 9) lands on the
            // position. Mode 0 clips it to the map; other modes copy it unshifted into the
            // top-left 20x20 of flagmap.
            case 1:
                xm = 9;
                ym = range_max;
                for (x = 0; x < 20; x++)
                {
                    for (y = 0; y < 20; y++)
                    {
                        if(mode == 0)
                        {
                            if (((py - xm + x) < 0) || ((py - xm + x) >= maxY)) continue;
                            if (((px - xm + y) < 0) || ((px - xm + y) >= maxX)) continue;
                            
                            // Bit y of pattern row x set means row x, column y is inside; a row
                            // value of 9 marks columns 0 and 3.
                            if(((impactAreaData[ym, x] >> y) & 1) == 1)
                            {
                                flagmap[(py - xm + x), (px - xm + y)] = 1;
                            }
                        }
                        else
                        {
                            if(((impactAreaData[ym, x] >> y) & 1) == 1)
                            {
                                flagmap[x, y] = 1;
                            }
                        }
                    }
                }
                break;
            // Type 2 picks pattern 8 + range_max * 4 + range_min, so range_max 2 and range_min 1
            // give pattern 17. It is stamped centred and clipped like type 1 mode 0.
            case 2:
                xm = 9;
                ym = 8 + (range_max * 4) + range_min;
                for (x = 0; x < 20; x++)
                {
                    for (y = 0; y < 20; y++)
                    {
                        if (((py - xm + x) < 0) || ((py - xm + x) >= maxY)) continue;
                        if (((px - xm + y) < 0) || ((px - xm + y) >= maxX)) continue;

                        if(((impactAreaData[ym, x] >> y) & 1) == 1)
                        {
                            flagmap[(py - xm + x), (px - xm + y)] = 1;
                        }
                    }
                }
                break;
        }
    }

    //-------------------------------------------------------
    // 攻撃のみの時。攻撃が当たるかどうか調べて条件に該当するリストを返す
    //-------------------------------------------------------
    public List<UnitCTRL> MakeAttackUnitList(UnitCTRL unitctrl, GameCommon.MapInfo mapinfo, int[,] fmap)
    {
        int i, j;
        int ax = unitctrl.GetMapPosX();
        int bx;
        int ay = unitctrl.GetMapPosY();
        int by, cy;
        int mapsizex;
        // Same owner pairing as SearchNormalTarget_AI: own and allied units are skipped.
        int number = unitctrl.GetPlayerType();
        int number2 = 0;
        if (number == 0) number2 = 1;
        if (number == 1) number2 = 0;
        if(number == 2) number2 = 2;
        if(number == 3) number2 = 3;

        mapsizex = 0;

        int tmpMoveCost, tmpActionCost;
        List<UnitCTRL> ret = new List<UnitCTRL>();

        cy = unitctrl.GetWeaponCategory();
        tmpMoveCost = unitctrl.GetAttackRange_MIN();
        tmpActionCost = unitctrl.GetAttackRange_MAX();

        // With a flag map supplied, it is cleared and filled with the diamond for the weapon's
        // minimum and maximum range, terrain-checked for this unit. The target scan below does not
        // read it.
        if (fmap != null) MakeGridRangeToFlagMap(0, 0, tmpMoveCost, tmpActionCost, ax, ay, fmap, 1, mapinfo, unitctrl);

        // 攻撃対象　調査用
        for (i = 0; i < 160; i++)
        {
            j = unitCTRL[i].GetState();
            if (j == -1) continue;
            if (j != 1) continue;
            
            j = unitCTRL[i].GetPlayerType();
            if ((j == number) || (j == number2)) continue;
            
            bx = unitCTRL[i].GetMapPosX();
            by = unitCTRL[i].GetMapPosY();
            
            // Targets must be in state 1, at a Manhattan distance between the weapon's minimum and
            // maximum inclusive (min 1, max 2 accepts 1 and 2), and not script-ignored. For weapon
            // category 0 they must also stand on a tile the attacker can enter.
            j = 0;
            if (ax > bx)
            {
                j = ax - bx;
            }
            else
            {
                j = bx - ax;
            }
            if (ay > by)
            {
                j += ay - by;
            }
            else
            {
                j += by - ay;
            }
            if (j > tmpActionCost) continue;
            if (j < tmpMoveCost) continue;
            if (unitCTRL[i].GetScriptUnitIgnore() != 0) continue;
            if (cy == 0)
            {
                if (unitctrl.CheckMoveType(mapinfo.mapData[by, bx]) <= -1) continue;
            }
            
            ret.Add(unitCTRL[i]);
            mapsizex++;
        }

        return ret;
    }

    //-------------------------------------------------------
    // 魔法に対象になるキャラクターのリストを解析して返す
    // Auto,Manual
    //-------------------------------------------------------
    public List<UnitCTRL> MakeMagicTargetUnitList(UnitCTRL unitctrl, int xpos, int ypos, int data, GameCommon.MagicData magicdata, GameCommon.MapInfo mapinfo, int[,] fmap)
    {
        int i, j, k, l, m, n;

        int number = unitctrl.GetPlayerType();
        int number2 = 0;
        if (number == 0) number2 = 1;
        if (number == 1) number2 = 0;
        if(number == 2) number2 = 2;
        if(number == 3) number2 = 3;

        List<UnitCTRL> ret = new List<UnitCTRL>();

        // The flag map is cleared and filled from the spell's range type, with data as range_min
        // and effectRange as range_max; fmap must be allocated.
        MakeGridRangeToFlagMap(0, magicdata.range_Type, data, magicdata.effectRange, xpos, ypos, fmap, 1, mapinfo);

        // 攻撃対象　調査用
        for (i = 0; i < 160; i++)
        {
            j = unitCTRL[i].GetState();
            if (j == -1) continue;
            if (j != 1) continue;
            
            m = unitCTRL[i].GetMapPosX();
            n = unitCTRL[i].GetMapPosY();
            
            // Only units in state 1 standing on a marked cell are considered.
            if (fmap[n, m] == 0) continue;
            Debug.Log("■■■■■[ magic debug ] (xa,ya)=(" + m + " , " + n + ") : fmap[ya,xa]=" + fmap[n, m] + " / name=" +unitCTRL[i].GetCharactorName());
                    
            j = unitCTRL[i].GetPlayerType();
            // Target 0 means the caster's own owner only, without the caster's own party: a unit
            // is skipped when its leader slot, or its own slot if it is a leader, equals the
            // caster's slot. Target 1 means own or allied owners, and anything else means enemies.
            if (magicdata.target == 0)
            {
                if (j != number) continue;
                k = unitctrl.GetUnitCTRLIndex();
                if (unitCTRL[i].GetUnitCategory() == 0)
                {
                    l = unitCTRL[i].GetUnitCTRLIndex();
                }
                else
                {
                    l = unitCTRL[i].GetUnitParent();
                }
                if (k == l) continue;
            }
            else if (magicdata.target == 1)
            {
                if ((j != number) && (j != number2)) continue;
            }
            else
            {
                if ((j == number) || (j == number2)) continue;
            }
            
            if (unitCTRL[i].GetScriptUnitIgnore() != 0) continue;
            
            // Special effects 1 and 4 only hit leaders, and effect 3 never hits category 1 units.
            if (((magicdata.specialEffect == 1) || (magicdata.specialEffect == 4)) && (unitCTRL[i].GetUnitCategory() != 0)) continue;
	        
	        if ((magicdata.specialEffect == 3) && (unitCTRL[i].GetUnitCategory() == 1)) continue;
	        
	        // Category 7 adds the whole party of the first eligible unit, leader first and then
	        // its children, and ends the scan, so at most one party is returned.
	        if (magicdata.category == 7)
	        {
	          if (unitCTRL[i].GetUnitCategory() == 0)
	          {
	            ret.Add(unitCTRL[i]);
	            k = 0;
	            for (k = 0; k < 8; k++)
	            {
	              l = unitCTRL[i].GetUnitChild(k);
	              if (l <= -1) continue;
	              ret.Add(unitCTRL[l]);
	            }
	          }
	          else
	          {
	            j = unitCTRL[i].GetUnitParent();
	            ret.Add(unitCTRL[j]);
	            k = 0;
	            for (k = 0; k < 8; k++)
	            {
	                l = unitCTRL[j].GetUnitChild(k);
	                if (l <= -1) continue;
	                ret.Add(unitCTRL[l]);
	            }
	          }
	          break;
	        }
	        ret.Add(unitCTRL[i]);
        }
        
        return ret;
    }

    //-------------------------------------------------------
    // プレイヤーユニットの残機を返す
    //-------------------------------------------------------
    public int CheckUnitCountByPlayer(int player)
    {
        int i, j;
        int ret = 0;
        
        for (i = 0; i < 160; i++)
        {
            // Counts units in state 1 belonging to player; a charmed unit counts for its backed-up
            // original owner. Units with magic effect 2 active are not counted.
            j = unitCTRL[i].GetState();
            if (j == -1) continue;
            if (j != 1) continue;
            
            j = unitCTRL[i].GetMagicEffectCharmBackup();
            if (j <= -1) j = unitCTRL[i].GetPlayerType();
            if (j != player) continue;
            
            if (unitCTRL[i].GetMagicEffect(2) != 0) continue;
            
            ret++;
        }
        return ret;
    }

    //-------------------------------------------------------
    // 指定範囲内に指定プレイヤーのユニットがいるか調べる
    // flag＝0：リーダーのみ / それ以外：全ユニット
    //-------------------------------------------------------
    public int CheckUnitPosByPlayer(int player, int xpos, int ypos, int xsize, int ysize, int flag)
    {
        int i, j;
        int ret = 0;
        
        // Returns 1 as soon as one matching unit is inside the rectangle and 0 otherwise. flag 0
        // considers leaders only.
        for (i = 0; i < 160; i++)
        {
            j = unitCTRL[i].GetState();
            if (j == -1) continue;
            if (j != 1) continue;
            if (flag == 0 && unitCTRL[i].GetUnitCategory() != 0) continue;
            j = unitCTRL[i].GetPlayerType();
            if (j != player) continue;
            j = unitCTRL[i].CheckMapPos(xpos, ypos, xsize, ysize);
            if (j <= 0) continue;
            
            ret++;
            break;
        }
        return ret;
    }

    //-------------------------------------------------------
    // ユニットの点滅
    //-------------------------------------------------------
    public void SetUnitPartyBlink(UnitCTRL parent, int flag)
    {
        int i;

        // The leader blinks through its sprite controller, and each child through its info panel's
        // stand image.
        int j = parent.GetUnitCTRLIndex();
        spriteCTRL[j].Set_UnitStandcolorBlinkFlag(flag);
        for (i = 0; i < 8; i++)
        {
            j = parent.GetUnitChild(i);
            if(j <= -1) continue;
            SetUnitTextureColorBlink(j, flag);
        }
    }
    /// <summary>
    /// null sets the blink for every leader in state 1. Otherwise it sets it for the given unit's
    /// party, starting from its leader.
    /// </summary>
    public void CheckUnitPartyBlink(UnitCTRL unittmp, int flag)
    {
        int i, j;
        if(unittmp == null)
        {
            for (i = 0; i < 160; i++)
            {
                j = unitCTRL[i].GetState();
                if (j == -1) continue;
                if (j != 1) continue;
                if (unitCTRL[i].GetUnitCategory() != 0) continue;
                SetUnitPartyBlink(unitCTRL[i], flag);
            }
        }
        else
        {
            j = unittmp.GetUnitCategory();
            UnitCTRL tmpctrl;
            if(j == 0)
            {
                tmpctrl = unittmp;
            }
            else
            {
                tmpctrl = unittmp.GetUnitCTRLParent();
            }
            SetUnitPartyBlink(tmpctrl, flag);
        }
    }

    //-------------------------------------------------------
    // Unitのあるマップを作る
    // flag=0 :manual by player unit / 1 :auto
    //-------------------------------------------------------
    public int MakeUnitMap(GameCommon.MapInfo map, int flag = 0)
    {
        int i, j;
        int xSize, zSize, countall;
        
        xSize = map.mapSizeX;
        zSize = map.mapSizeY;

        // Clears both location grids, then writes each unit's slot and reference at its map cell.
        // States 0, 4 and 5 are never placed, and state 3 only in auto mode (flag 1). Units with a
        // negative coordinate are skipped, and when two units share a cell the higher slot wins.
        for (j = 0; j < zSize; j++)
        {
            for (i = 0; i < xSize; i++)
            {
                map.unitLocation[j, i] = -1;
                map.unitMap[j, i] = null;
            }
        }

        countall = 0;
        for (i = 0; i < 160; i++)
        {
            j = unitCTRL[i].GetState();
            if ((j == -1) || (j == 0) || (j == 4) || (j == 5)) continue;
            
            if ((flag == 0) && (j == 3)) continue;
            
            xSize = unitCTRL[i].GetMapPosX();
            zSize = unitCTRL[i].GetMapPosY();
            
            if ((xSize <= -1) || (zSize <= -1))
            {
                continue;
            }

            map.unitLocation[zSize, xSize] = i;
            map.unitMap[zSize, xSize] = unitCTRL[i];
        }
        
        return (countall);
    }

    //-------------------------------------------------------
    // ユニットワークを初期化する
    //-------------------------------------------------------
    public void UnitInitialize(int index)
    {
        // Replaces the slot's work with a fresh UnitCTRL bound to this manager. Graphics are not
        // touched here.
        unitCTRL[index] = new UnitCTRL();

        unitCTRL[index].Initialize(GetComponent<UnitManager>()); // ユニット系初期化
    }
    public void UnitInitializeALL()
    {
        int i;
        
        // Resets all 160 slots and destroys their info and sprite components and objects. The
        // parallel arrays must already be allocated, which Initialize does before calling this.
        for (i = 0; i < 160; i++)
        {
            UnitInitialize(i);

            if (unitInfoCTRL[i] != null)
            {
                Destroy(unitInfoCTRL[i]);
            }
            if (unitInfoOBJ[i] != null)
            {
                Destroy(unitInfoOBJ[i]);
            }
            if(spriteCTRL[i] != null)
            {
                Destroy(spriteCTRL[i]);
            }
            if (spriteOBJ[i] != null)
            {
                Destroy(spriteOBJ[i]);
            }

            spriteOBJ[i] = null;
            spriteCTRL[i] = null;
            unitInfoOBJ[i] = null;
            unitInfoCTRL[i] = null;
        }
        unitCount = 0;
    }
    
    //-------------------------------------------------------
    // 段落が変わるときに必要なシステム側に対する初期化処理
    //-------------------------------------------------------
    public void SetScreenObject(GameObject screenobj)
    {
        spriteScreenOBJ = screenobj;
    }
    public void ReSetScreenObject(GameObject screenobj)
    {
        int i;
        
        spriteScreenOBJ = screenobj;
        // Moves every occupied slot's sprite under the new screen at the default position;
        // myUpdate then restores x and y.
        for (i = 0; i < 160; i++)
        {
            if (unitCTRL[i].GetState() <= -1) continue;
            
            spriteOBJ[i].transform.SetParent(spriteScreenOBJ.transform, false);
            spriteOBJ[i].transform.localPosition = new Vector3(120.0f, -120.0f, 500.0f);
        }
    }
    
    //-------------------------------------------------------
    // 指定したユニットを削除する
    //-------------------------------------------------------
    public void DeleteUnitDead(UnitCTRL tmpunit)
    {
        int j;
        int category;

        // Free slots are ignored.
        j = tmpunit.GetState();
        if (j == -1) return;
        
        j = tmpunit.GetCharactorEntryFlag();
        category = tmpunit.GetUnitCategory();

        // Anything other than an entry-flagged leader is wiped. A mercenary is first removed from
        // its leader's child list; a non-entry leader first has all its children wiped. An
        // entry-flagged leader loses its children but keeps its work, reset through
        // ReSetUnitWork(4).
        if (j != 1 || category != 0 )
        {
            if (category != 0)
            {
                j = tmpunit.GetUnitParent();
                unitCTRL[j].DelUnitChild(tmpunit.GetUnitCTRLIndex());
            }
            else
            {
                category = tmpunit.GetUnitMemberCount();
                for(j=0; j < category; j++)
                {
                    ReSetUnitObject(tmpunit.GetUnitChild(j));
                }
            }
            
            ReSetUnitObject(tmpunit.GetUnitCTRLIndex());
        }
        else
        {
            category = tmpunit.GetUnitMemberCount();
            for(j=0; j < category; j++)
            {
                ReSetUnitObject(tmpunit.GetUnitChild(j));
            }
            tmpunit.ReSetUnitWork(4);
        }
    }
    
    //-------------------------------------------------------
    // 指定したユニットワーク番号のオブジェクトを削除する
    //-------------------------------------------------------
    public void ReSetUnitObject(int index)
    {
        // Clears the work and destroys the slot's info and sprite objects. Destroying a GameObject
        // also removes its components, so only the references are nulled here.
        unitCTRL[index].UnitInitialize();
        if (unitInfoOBJ[index] != null)
        {
            Destroy(unitInfoOBJ[index]);
        }
        if (spriteOBJ[index] != null)
        {
            Destroy(spriteOBJ[index]);
        }

        spriteOBJ[index] = null;
        spriteCTRL[index] = null;
        unitInfoOBJ[index] = null;
        unitInfoCTRL[index] = null;
    }
    
    //-------------------------------------------------------
    // 傭兵だけ削除する
    //-------------------------------------------------------
    public void ReSetUnitWorkMercenary(UnitCTRL unittmp)
    {
        int i, j;
        j = unittmp.GetUnitMemberCount();
        // Repeats member-count times, each time reading child slot 0, removing it from the leader
        // and wiping it. A negative child skips that pass.
        for (i = 0; i < j; i++)
        {
            int k = unittmp.GetUnitChild(0);
            if (k <= -1) continue;
            
            unittmp.DelUnitChild(k);
            ReSetUnitObject(k);
        }
    }
    
    //-------------------------------------------------------
    // エントリーしていないリーダーユニットとその傭兵を削除する
    //-------------------------------------------------------
    public void DeleteEnemyEntryUnit()
    {
        int i, j;

        // Wipes every leader whose entry flag is not 1, removing its mercenaries first so their
        // slots are freed too.
        for (i = 0; i < 160; i++)
        {
            if (unitCTRL[i].GetState() <= -1 ) continue;

	        j = unitCTRL[i].GetUnitCategory();
	        if (j != 0) continue;
	        
	        j = unitCTRL[i].GetCharactorEntryFlag();
	        if (j == 1) continue;
	        
	        ReSetUnitWorkMercenary(unitCTRL[i]);
	        ReSetUnitObject(i);
        }
    }
    
    //-------------------------------------------------------
    // ゲームオーバーを検出した時の画面戻りに必要な関数。
    //-------------------------------------------------------
    public void ReSetUnitWorkALL()
    {
        int i;
        int j, k;
        UnitCTRL tmpunitctrl;

        // 死亡した傭兵の雇用情報をリーダー側で解除する
        for (i = 0; i < 160; i++)
        {
            // First pass, before anything is wiped: each dead mercenary (HP 0 or less) of an
            // entry-flagged leader gives the leader one mercenary back and clears the leader's
            // hired mercenary ID and count.
            if (unitCTRL[i].GetState() <= -1 ) continue;
            
            j = unitCTRL[i].GetUnitCategory();
            if (j == 0) continue;
            if (unitCTRL[i].GetHP() > 0) continue;
            tmpunitctrl = GetUnitCTRL(unitCTRL[i].GetUnitParent());
            j = tmpunitctrl.GetCharactorEntryFlag();
            if (j != 1) continue;
            tmpunitctrl.AddMercenaryRest(1);
            tmpunitctrl.SetMercenaryID(-1);
            tmpunitctrl.SetMercenaryCount(0);
        }
        // Second pass: everything except entry-flagged leaders is wiped. Those leaders keep their
        // slot and are reset by ReSetUnitWork(0).
        for (i = 0; i < 160; i++)
        {
            if (unitCTRL[i].GetState() <= -1 ) continue;
            
            j = unitCTRL[i].GetCharactorEntryFlag();
            k = unitCTRL[i].GetUnitCategory();
            
            if (j != 1 || k != 0)
            {
                ReSetUnitObject(i);
            }
            else
            {
                unitCTRL[i].ReSetUnitWork(0);
            }
        }
    }
    
    //-------------------------------------------------------
    // シナリオのユニットリストを保存する
    //-------------------------------------------------------
    public void SetScenarioUnitList(GameCommon.ScenarioUnitList[] scenariounitlist, int scenariounitlistcount)
    {
        // Keeps a reference to the caller's array; later changes to that array are seen here.
        scenarioUnitList = scenariounitlist;
        scenarioUnitListCount = scenariounitlistcount;
    }

    //-------------------------------------------------------
    // エントリパーティの雇用傭兵をシナリオの配置位置に生成する
    //-------------------------------------------------------
    public int MakeMercenaryBuyListALL(List<UnitCTRL> list, int scenarionumber, int callnumber, GameCommon.MapInfo map)
    {
        int i, j, k, l;
        int charaID, index, count, work3;
        int xx;

        List<UnitCTRL> tmpunitlist = list;
        
        xx = tmpunitlist.Count;

        // An empty list returns 0.
        if (xx <= 0) return 0;
        
        j = 0;
        // Counts leaders with a hired mercenary ID and count. If there are none, nothing is placed
        // and 0 is returned.
        for (i = 0; i < xx; i++)
        {
            if (tmpunitlist[i].GetMercenaryCount() <= 0) continue;
            if (tmpunitlist[i].GetMercenaryID() <= -1) continue;
            
            j++;
        }
        
        if (j >= 1)
        {
            // The list is paired with the scenario entries in order: the k-th leader uses the k-th
            // entry of this call, hidden leaders included. The walk stops if the entries run into
            // another call number.
            for (i = 0; i < scenarioUnitListCount; i++)
            {
                if (scenarioUnitList[i].scenarioNumber != scenarionumber) continue;
                if (scenarioUnitList[i].callNumber != callnumber) continue;
                
                j = i;

                for (k = 0; k < xx; k++)
                {
                    if (scenarioUnitList[j].callNumber != callnumber) break;
                    
                    if (tmpunitlist[k].GetVisibility() == 0)
                    {
                        j++;
                        continue;
                    }
                    
                    charaID = tmpunitlist[k].GetMercenaryID();
                    count = tmpunitlist[k].GetMercenaryCount();
                    work3 = tmpunitlist[k].GetUnitCTRLIndex();
                    for (l = 0; l < count; l++)
                    {
                        // Each mercenary is created as owner 0 in state 1, hidden, at level 1, at
                        // the entry's l-th mercenary position. It is attached to the leader and
                        // appended to unitList, which must already exist.
                        index = SetUnit(0, -1, charaID, charaID, 1, 0, 1, scenarioUnitList[j].mercenaryPosX[l], scenarioUnitList[j].mercenaryPosY[l], scenarioUnitList[j].mercenarydirection[l], 0, map);
                        SetUnitParent(work3, index);
                        
                        unitList.Add(unitCTRL[index]);
                    }
                    
                    l = tmpunitlist[k].GetCommandType();
                    tmpunitlist[k].SetCommandType(l);
                    
                    j++;
                }
                break;
            }
            
            // Returns the size of unitList, which also counts any units it already held.
            j = unitList.Count;
        }
        return j;
    }
    
    // 指定ユニットの傭兵を配置する
    public int MakeMercenaryBuyListFromParentUnit(List<UnitCTRL> list, UnitCTRL targetunit, int scenarionumber, int callnumber, GameCommon.MapInfo map)
    {
        // Leaders without a hired mercenary, or with none left, place nothing and return 0.
        if (targetunit.GetMercenaryCount() <= 0) return 0;
        if (targetunit.GetMercenaryID() <= -1) return 0;
        
        int i, j, k, l;
        int charaID, index, count, work3;
        int xx;

        // Finds targetunit in the list by character index. Its list position j selects scenario
        // entry i + j, matching the pairing of MakeMercenaryBuyListALL.
        int targetCharaID = targetunit.GetCharactorIndex();

        List<UnitCTRL> tmpunitlist = list;
        
        xx = tmpunitlist.Count;
        
        j = -1;
        for (i = 0; i < xx; i++)
        {
            if (tmpunitlist[i].GetCharactorIndex() != targetCharaID) continue;

            j = i;
            break;
        }

        if(j <= -1) return 0;
        
        for (i = 0; i < scenarioUnitListCount; i++)
        {
            if (scenarioUnitList[i].scenarioNumber != scenarionumber) continue;
            if (scenarioUnitList[i].callNumber != callnumber) continue;
            
            k = (i + j);

            charaID = tmpunitlist[j].GetMercenaryID();
            count = tmpunitlist[j].GetMercenaryCount();
            work3 = tmpunitlist[j].GetUnitCTRLIndex();

            // Unlike the batch version, these mercenaries are shown and animated at once and are
            // not added to unitList.
            for (l = 0; l < count; l++)
            {
                index = SetUnit(0, -1, charaID, charaID, 1, 0, 1, scenarioUnitList[k].mercenaryPosX[l], scenarioUnitList[k].mercenaryPosY[l], scenarioUnitList[k].mercenarydirection[l], 0, map);
                SetUnitParent(work3, index);
                unitCTRL[index].SetVisibility(1);
                unitCTRL[index].PlayUnitAnime(1, 0);
            }
            
            l = tmpunitlist[j].GetCommandType();
            tmpunitlist[j].SetCommandType(l);
            
            break;
        }
        // Returns 1 whenever the target has mercenaries and is in the list, even if no scenario
        // entry matched.
        return 1;
    }

    // 指定ユニットの傭兵の配置位置を変更する
    public int ChangeMercenaryPositionFromUnitList(List<UnitCTRL> list, UnitCTRL targetunit, int scenarionumber, int callnumber, GameCommon.MapInfo map)
    {
        // Leaders without hired mercenaries return 0 without searching the list.
        if (targetunit.GetMercenaryCount() <= 0) return 0;
        if (targetunit.GetMercenaryID() <= -1) return 0;
        
        int i, j, k, l;
        int child;
        int xx;

        int targetCharaID = targetunit.GetCharactorIndex();
        int partyindex;

        List<UnitCTRL> tmpunitlist = list;
        
        xx = tmpunitlist.Count;
        
        partyindex = -1;
        for (i = 0; i < xx; i++)
        {
            if (tmpunitlist[i].GetCharactorIndex() != targetCharaID) continue;

            partyindex = i;
            break;
        }

        if(partyindex <= -1) return 0;
        
        for (i = 0; i < scenarioUnitListCount; i++)
        {
            if (scenarioUnitList[i].scenarioNumber != scenarionumber) continue;
            if (scenarioUnitList[i].callNumber != callnumber) continue;
            
            // Moves existing children instead of creating units: child l takes the l-th mercenary
            // position and direction of the leader's paired entry.
            j = (i + partyindex);

            k = tmpunitlist[partyindex].GetMercenaryCount();
            for (l = 0; l < k; l++)
            {
                child = tmpunitlist[partyindex].GetUnitChild(l);
                if (child <= -1) continue;

                unitCTRL[child].SetMapPosX(scenarioUnitList[j].mercenaryPosX[l]);
                unitCTRL[child].SetMapPosY(scenarioUnitList[j].mercenaryPosY[l]);
                unitCTRL[child].SetMapDirection(scenarioUnitList[j].mercenarydirection[l]);
            }
            break;
        }
        return 1;
    }

    // 一時リストの先頭ユニットを処理する
    public int ChangeVisibilityUnitListOnTemp(int flag) // 0=表示/1=削除/2=非表示
    {
        if (unitList == null) return 0;
        // Handles and removes only the first unit per call and returns how many remain, so the
        // list drains one unit per call: 0 shows it, 1 deletes it, 2 hides it.
        if (unitList.Count >= 1)
        {
            switch (flag)
            {
                case 0:
                    unitList[0].SetVisibility(1);
                    unitList[0].PlayUnitAnime(1, 0);
                    break;
                case 1:
                    DeleteUnitDead(unitList[0]);
                    break;
                case 2:
                    unitList[0].SetVisibility(0);
                    break;
            }
            unitList.RemoveAt(0);
        }
        return (unitList.Count);
    }
    public UnitCTRL GetUnitListOnTemp(int index)
    {
        // Indexes past the end give null.
        if (index >= unitList.Count) return (null);

        return unitList[index];
    }

    /// <summary>
    /// Finds the owner 0 entry unit in state 1 or 2 with the highest level (flags 0 and 1) or kill
    /// count (flags 2 and 3). Ties keep the lowest slot. Flags 4 and 5 skip the search and go
    /// straight to the default.
    /// </summary>
    public int GetTOPLevelCharactorID(int flag)
    {
        int i, j;
        
        int ret = -1;
        int tmp = -1;

        if((flag != 4) && (flag != 5))
        {
            for(i=0;i<160;i++)
            {
                j = unitCTRL[i].GetState();
                if (j == -1) continue;

                switch (j)
                {
                    case 1:
                    case 2:
                        break;
                    default:
                        continue;
                }

                j = unitCTRL[i].GetPlayerType();
                if(j != 0) continue;

                j = unitCTRL[i].GetCharactorEntryFlag();
                if(j == 0) continue;

                if((flag == 0) || (flag == 1))
                {
                    j = unitCTRL[i].GetLevel();
                    if(j <= tmp) continue;
                }
                if((flag == 2) || (flag == 3))
                {
                    j = unitCTRL[i].GetKillCount();
                    if(j <= tmp) continue;
                }

                tmp = j;
                ret = unitCTRL[i].GetCharactorDataNumber();
            }
        }
        // 該当ユニットがいない場合はデフォルトキャラのデータを使う
        if(ret <= -1)
        {
            // With no match, a fixed default character is looked up by search name, chosen by
            // gameSystemWork.gameSelect, and its level is read from its slot.
            if (gameSystemWork.gameSelect == 1) ret = GetCharactorNumber("レディン");
            else ret = GetCharactorNumber("エルウィン");

            j = SearchWorkIndexFromCharaID(ret);
            tmp = unitCTRL[j].GetLevel();
        }

        // Bit 0 of flag selects the result: even flags return the character number, odd flags the
        // value kept in tmp.
        if((flag & 1) == 0) return ret;
        return tmp;
    }

    //-------------------------------------------------------
    // ゲームオーバーを検出した時の画面戻りに必要な関数。
    //-------------------------------------------------------
    public void ResetUnitAnimationALL()
    {
        int i;
        int j;
        
        // Visible units in state 1 restart animation 1 and get color 1 when their move state is 3,
        // else color 0.
        for (i = 0; i < 160; i++)
        {
            j = unitCTRL[i].GetState();
            if (j != 1) continue;
            
            j = unitCTRL[i].GetVisibility();
            if (j == 0) continue;
            
            unitCTRL[i].PlayUnitAnime(1, 0);
            
            j = unitCTRL[i].GetMoveState();
            if (j == 3) unitCTRL[i].SetUnitColor(1);
            else
            {
                unitCTRL[i].SetUnitColor(0);
            }
        }
    }

    //-------------------------------------------------------
    // マップカーソルをユニットの位置に移動する
    //-------------------------------------------------------
    public void MapCursolToUnitPos(UnitCTRL unitctrl)
    {
        if ((mapViewCTRL != null))
        {
            mapViewCTRL.ResetCursol(unitctrl.GetMapPosX(), unitctrl.GetMapPosY());
        }
    }
    
    //-------------------------------------------------------
    // MapViewCTRLのポインタを保存しておく
    //-------------------------------------------------------
    public void SetMapViewCTRL(MapViewCTRL mapviewctrl)
    {
        mapViewCTRL = mapviewctrl;
    }

    //-------------------------------------------------------
    // ユニットワークデータを外部のセーブデータに送り出す
    //-------------------------------------------------------
    public GameCommon.UnitWork[] GetUnitWork()
    {
        int i;
        GameCommon.UnitWork[] ret = new GameCommon.UnitWork[160];
        
        // Collects each slot's UnitWork through UnitCTRL.GetUnitWork, free slots included, in slot
        // order.
        for (i = 0; i < 160; i++)
        {
            ret[i] = unitCTRL[i].GetUnitWork();
        }
        return ret;
    }

    //-------------------------------------------------------
    // セーブデータからユニットを復元する
    //-------------------------------------------------------
    public void ReLoadUnitWork(GameCommon.GameBackupData gamebackupdata)
    {
        int unitindex, charaindex, classindex;
        CharactorData chara;
        ClassData clas;
        WeaponData weap;
        UnitManager um = GetComponent<UnitManager>();
        
        // Wipes every slot first, then rebuilds each saved unit whose state is not -1.
        UnitInitializeALL();
        
        unitCount = 0;
        for (unitindex = 0; unitindex < 160; unitindex++)
        {
            if (gamebackupdata.unitWork[unitindex].state == -1) continue;

            // The unit is rebuilt in its saved slot number rather than the loop position, so
            // parent and child links stored as slot numbers point to the same units again.
            charaindex = gamebackupdata.unitWork[unitindex].unitCTRLIndex;
            chara = GetCharactorData(gamebackupdata.unitWork[unitindex].charactorIndex);
            clas = GetClassData(gamebackupdata.unitWork[unitindex].classIndex);
            weap = GetweaponData(gamebackupdata.unitWork[unitindex].weaponIndex);
            classindex = gamebackupdata.unitWork[unitindex].classIndex;
            // A category 0 class passes -1 as the sprite class index, as in SetUnit.
            if(clas.category == 0) classindex = -1;

            spriteOBJ[charaindex] = MakeUnitSpriteObject(chara.animeFileName, clas.animeFileName, classindex, 1);
            spriteCTRL[charaindex] = spriteOBJ[charaindex].GetComponent<SpriteStudioCTRL>();
            unitCTRL[charaindex].ReSetUnit_Load(charaindex, gamebackupdata.unitWork[unitindex], chara, clas, weap, spriteOBJ[charaindex], spriteCTRL[charaindex], um);

            unitCount++;
            string texturepath;
            if (clas.category != 0)
            {
                texturepath = GameCommon.GameData.Path_UnitTexture + chara.animeFileName + "_" + clas.animeFileName;
            }
            else
            {
                texturepath = string.Empty;
            }

            SetUnitInformation(texturepath, charaindex, gamebackupdata.unitWork[unitindex].playerType);
            unitCTRL[charaindex].PlayUnitAnime(1, 0);
            // After loading, the move state is written back through SetMoveState and the status
            // icons are rebuilt from the restored magic effects.
            unitCTRL[charaindex].SetMoveState(unitCTRL[charaindex].GetMoveState());
            SetUnitIconVisible(charaindex, unitCTRL[charaindex].MakeMagicEffectIconList());
        }
    }
    
    //-------------------------------------------------------
    // ゲームロジックのポインタを保存しておく
    //-------------------------------------------------------
    public void SetGameLogic(GameLogic gamelogic)
    {
        gameLogic = gamelogic;
    }
    
    //-------------------------------------------------------
    // ゲームシステムワークのポインタを保存しておく
    //-------------------------------------------------------
    public void SetGameSystemWork(GameSystemWork gamework)
    {
        gameSystemWork = gamework;
    }

    //-------------------------------------------------------
    // アプリケーションの初期化処理
    //-------------------------------------------------------
    public void Initialize(GameObject sspmaster)
    {
        // Load order matters. Items load first without learning links, because magic resolves item
        // names. Weapons, skills and magic come before classes and characters, which resolve skill
        // and magic names, and class trees need both characters and classes.
        ReadCSV_ItemData("csv/itemData", 0);
        ReadCSV_WeaponData("csv/weaponData");
        ReadCSV_SkillData("csv/skillData");
        ReadCSV_MagicData("csv/magicData");
        ReadCSV_ClassData("csv/classData");
        ReadCSV_CharactorData("csv/charactorData");
        ReadCSV_ClassTreeData("csv/classTreeData");
        ReadCSV_LevelUpData("csv/levelUpPattern");
        ReadCSV_ImpactAreaData("csv/ImpactAreaData");
        ReadCSV_UnitAnimeData("csv/UnitAnimationList");

        // 魔法・スキル・キャラデータの読込後に、習得データを含めてアイテムデータを再読込する
        ReadCSV_ItemData("csv/itemData", 1);
        
        // Prefab for the unit info panels that SetUnitInformation instantiates.
        unitInfoMasterOBJ = (GameObject)Resources.Load("prefab/UnitInfoCTRL");
        
        spriteScreenOBJ = null;
        sspMasterOBJ = sspmaster;

        // All per-slot arrays are sized 160 before UnitInitializeALL walks them.
        spriteOBJ = new GameObject[160];
        spriteCTRL = new SpriteStudioCTRL[160];
        unitCTRL = new UnitCTRL[160];
        unitInfoOBJ = new GameObject[160];
        unitInfoCTRL = new UnitInfoCTRL[160];
        UnitInitializeALL();

        // Both graphics caches start empty, with every entry null.
        mercenaryGraphicsOBJ = new GameObject[60];
        mercenaryGraphicsCTRL = new SpriteStudioCTRL[60];
        int i;
        for (i = 0; i < 60; i++)
        {
            mercenaryGraphicsOBJ[i] = null;
            mercenaryGraphicsCTRL[i] = null;
        }
        
        graphicsTempOBJ = new GameObject[80];
        graphicsTempCTRL = new SpriteStudioCTRL[80];
        for (i = 0; i < 80; i++)
        {
            graphicsTempOBJ[i] = null;
            graphicsTempCTRL[i] = null;
        }
        
        
        // No scenario list exists until SetScenarioUnitList is called.
        scenarioUnitList = null;
        scenarioUnitListCount = 0;
    }

    void Awake()
    {
        
    }

    void Start()
    {
        
    }

    public void myUpdate()
    {
        float tmpx, tmpy;
        int i;
        int j;
        GameObject tmpgo;
        Vector3 tmpvec;

        // Each pass updates slots that have a sprite controller, a state from 1 to 4 and a
        // visibility above 0.
        for (i = 0; i < 160; i++)
        {
            if (spriteCTRL[i] == null) continue;
            
            if ((unitCTRL[i].GetState() <= 0) || (unitCTRL[i].GetState() > 4)) continue;

            if (unitCTRL[i].GetVisibility() <= 0) continue;
            
            // Map view pixels become a local position with a 120 offset and y negated, since view
            // y grows downward while local y grows upward. View (40, 80) gives (160, -200), and z
            // is kept.
            tmpx = (float)unitCTRL[i].GetMapViewX() + 120.0f;
            tmpy = -1f * (float)unitCTRL[i].GetMapViewY() - 120.0f;

            spriteOBJ[i].transform.localPosition = new Vector3(tmpx, tmpy, spriteOBJ[i].transform.localPosition.z);
            
            // Direction 0 uses scale x +1; any other direction mirrors the sprite and the info
            // panel with -1. The panel is a child of the sprite, so its -1 cancels the sprite's
            // and the panel is not mirrored overall. The stand image's own sign is set to follow
            // the direction.
            if (unitCTRL[i].GetMapDirection() == 0)
            {
                spriteOBJ[i].transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
                unitInfoOBJ[i].transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
                
                tmpgo = unitInfoCTRL[i].Get_UnitStandObject();
                tmpvec = tmpgo.transform.localScale;
                if(tmpvec.x <= 0.0f) tmpvec.x *= -1.0f;
                tmpgo.transform.localScale = tmpvec;
            }
            else
            {
                spriteOBJ[i].transform.localScale = new Vector3(-1.0f, 1.0f, 1.0f);
                unitInfoOBJ[i].transform.localScale = new Vector3(-1.0f, 1.0f, 1.0f);
                
                tmpgo = unitInfoCTRL[i].Get_UnitStandObject();
                tmpvec = tmpgo.transform.localScale;
                if (tmpvec.x >= 0.0f) tmpvec.x *= -1.0f;
                tmpgo.transform.localScale = tmpvec;
            }

            // Visibility 3 or more skips the animation update. Visibility 2 runs one more update,
            // then swaps the animated sprite for the stand image and becomes 3, so the swap
            // happens once.
            j = unitCTRL[i].GetVisibility();
            if (j >= 3) continue;

            spriteCTRL[i].SSP_myLateUpdate();
            
            if (j == 2)
            {
                SetSSPVisible(i, false);
                SetUnitTextureVisible(i, true);
                unitCTRL[i].SetVisibility(3);
            }
        }

        // Temp graphics are advanced every call, whatever their content.
        for (i = 0; i < 80; i++)
        {
            if (graphicsTempCTRL[i] == null) continue;
            graphicsTempCTRL[i].SSP_myLateUpdate();
        }
    }
}
