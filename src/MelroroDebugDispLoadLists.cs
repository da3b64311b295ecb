/*
 * Loads a set of debug CSV tables from the debug_csv folder under the streaming-assets base path
 * into arrays held by this class and by holders such as UnitCsvListData, mapMagicData and the csv
 * list objects. Each loader reads the whole file, splits it into non-blank lines and comma fields,
 * sizes its arrays by the line count, then fills them row by row, so a loader must run before
 * anything reads its arrays, and calling it again replaces them. LoadBattleStatus builds a status
 * panel once and PaintBattleStatus fills it from UnitCsvListData and CharacterIndex, so
 * loadUnitNameData and LoadBattleStatus must both have run first. PaintOffBattleStatus hides the
 * panel and CallMeterAnimeBattleStatus forwards to its controller.
 */
using UnityEngine;
using System.IO;
using System;
using UnityEngine.SceneManagement;

public partial class MelroroDebugDisp : MonoBehaviour
{
    //csvからデータ読み込み
    public void loadUnitNameData()
    {
        UnityEngine.Debug.Log("loadUnitNameData start");

        // The path is the base returned by LoadPathName.MystreamingAssetsPath() plus /debug_csv/
        // and the file name; StreamReader throws if the file or folder is absent, so a missing CSV
        // stops the loader before any shared field is touched. The same open, read-all, close
        // sequence repeats in every loader below.
        StreamReader sr = new StreamReader(LoadPathName.MystreamingAssetsPath() + "/debug_csv/" + "unitPrefab.csv");
        string stBuffer = sr.ReadToEnd();
        // RemoveEmptyEntries is used for both splits: on lines it drops the empty pieces a CRLF
        // pair leaves, and on fields it drops empty columns, so "a,,b" becomes two fields and
        // every later column shifts one place left.
        StringSplitOptions op = StringSplitOptions.RemoveEmptyEntries;
        sr.Close();

        //改行で分解
        string[] stArray1 = null;   //[index,unitId,classId,unitFileControlName,unitFileName,name,indent,unitClassName,unitOriginalFlag,・・・
        // Example: "1,2\r\n\r\n3,4\r\n" gives two entries, so blank lines never count toward the
        // row total; a header line, if present, does count and is parsed like data.
        stArray1 = stBuffer.Split(new char[] {'\r', '\n' },op);
        //','で分解
        string[] stArray2 = null;
        char[] delimiter = new char[2];
        delimiter = new char[] { ',' };//デミリタを，にしておく

        int lineMax = 0;
        lineMax = stArray1.Length;
        // UnitMax and the array length both equal the non-blank line count, one PrefabCsvData per
        // line.
        UnitCsvListData.UnitMax = lineMax;
        UnitCsvListData.Data = new PrefabCsvData[lineMax];
        // Every slot is created up front so a row skipped below still leaves a non-null default
        // entry at its own index; rows keep their file position here, unlike the compacting
        // loaders further down.
        for (int cnt1 = 0; cnt1 < lineMax; cnt1++)
        {
            UnitCsvListData.Data[cnt1] = new PrefabCsvData();
        }
        for (int cnt1 = 0; cnt1 < lineMax; cnt1++)
        {
            stArray2 = stArray1[cnt1].Split(delimiter,op);
            // A line made only of commas splits into zero fields and is skipped, leaving that slot
            // at its defaults.
            if (stArray2.Length == 0)
            { continue; }
            // Columns read are 0 to 5, 7, 8 and 11; 6, 9 and 10 are ignored. A row needs at least
            // 12 fields or indexing throws, and the string columns are stored before the int.Parse
            // calls, so a non-numeric id aborts the whole load with this row half filled and later
            // rows untouched.
            int splitLeng = stArray2.Length;

            //プレハブ名
            UnitCsvListData.Data[cnt1].UnitFileControlName = stArray2[3];
            //プレハブ名
            UnitCsvListData.Data[cnt1].UnitFileName = stArray2[4];
            //表示名
            UnitCsvListData.Data[cnt1].UnitName = stArray2[5];
            //クラス名
            UnitCsvListData.Data[cnt1].UnitClassName = stArray2[7];
            //キャラ差し換え配列用
            UnitCsvListData.Data[cnt1].UnitIndex = int.Parse(stArray2[0]);
            //unitId
            UnitCsvListData.Data[cnt1].UnitId = int.Parse(stArray2[1]);
            //ClassId
            UnitCsvListData.Data[cnt1].ClassId = int.Parse(stArray2[2]);
            //unitOriginalFlag
            UnitCsvListData.Data[cnt1].UnitOriginalFlag = int.Parse(stArray2[8]);
            //モーション名
            UnitCsvListData.Data[cnt1].MotionName = stArray2[11];
        }

        UnityEngine.Debug.Log("loadUnitNameData end");
    }
    /// <summary>
    /// Reads BGF.csv as pairs of filter number and file name into BG_F and BG_Name_F, one slot per
    /// non-blank line.
    /// </summary>
    public void loadBGFData()
    {
        UnityEngine.Debug.Log("loadBGFData start");

        StreamReader sr = new StreamReader(LoadPathName.MystreamingAssetsPath() + "/debug_csv/" + "BGF.csv");
        string stBuffer = sr.ReadToEnd();
        StringSplitOptions op = StringSplitOptions.RemoveEmptyEntries;
        sr.Close();

        //改行で分解
        string[] stArray1 = null;
        stArray1 = stBuffer.Split(new char[] { '\r', '\n' }, op);
        //','で分解
        string[] stArray2 = null;
        char[] delimiter = new char[2];
        delimiter = new char[] { ',' };//デミリタを，にしておく

        int lineMax = 0;
        lineMax = stArray1.Length;
        // SampleBGMax must already hold at least four entries; this loader writes indices 1 and 3
        // and loadBGBData writes 0 and 2, so the two loaders together set all four counts.
        SampleBGMax[1] = lineMax;
        SampleBGMax[3] = lineMax;
        // Both arrays are replaced, not appended to; a skipped line leaves 0 in BG_F and null in
        // BG_Name_F at that index.
        BG_F = new int[lineMax];
        BG_Name_F = new string[lineMax];
        // Indices follow line positions; no compaction happens here, unlike the list loaders from
        // loadStandList on.
        for (int cnt1 = 0; cnt1 < lineMax; cnt1++)
        {
            //空行チェック
            stArray2 = stArray1[cnt1].Split(delimiter, op);
            if (stArray2.Length == 0)
            { continue; }
            // Only fields 0 and 1 are read; a one-field line throws IndexOutOfRangeException, and
            // a non-integer first field throws FormatException after the new arrays are already
            // assigned.
            int splitLeng = stArray2.Length;
            //filter番号
            BG_F[cnt1] = int.Parse(stArray2[0]);
            //ファイル名
            BG_Name_F[cnt1] = stArray2[1];
        }

        UnityEngine.Debug.Log("loadBGFData end");
    }
    //battleマネージャでctrlにセットするため編集
    public void loadBGBData()
    {
        UnityEngine.Debug.Log("loadBGBData start");

        // Same layout as BGF.csv: field 0 is the number stored in BG_B, field 1 the file name in
        // BG_Name_B.
        StreamReader sr = new StreamReader(LoadPathName.MystreamingAssetsPath() + "/debug_csv/" + "BGB.csv");
        string stBuffer = sr.ReadToEnd();
        StringSplitOptions op = StringSplitOptions.RemoveEmptyEntries;
        sr.Close();

        //改行で分解
        string[] stArray1 = null;
        stArray1 = stBuffer.Split(new char[] { '\r', '\n' }, op);
        //','で分解
        string[] stArray2 = null;
        char[] delimiter = new char[2];
        delimiter = new char[] { ',' };//デミリタを，にしておく

        int lineMax = 0;
        lineMax = stArray1.Length;
        // Writes the other two SampleBGMax slots, 0 and 2, so running only one of the BG loaders
        // leaves the other pair at whatever value it already held.
        SampleBGMax[0] = lineMax;
        SampleBGMax[2] = lineMax;
        BG_B = new int[lineMax];
        BG_Name_B = new string[lineMax];
        for (int cnt1 = 0; cnt1 < lineMax; cnt1++)
        {
            //空行チェック
            stArray2 = stArray1[cnt1].Split(delimiter, op);
            if (stArray2.Length == 0)
            { continue; }
            int splitLeng = stArray2.Length;
            //BG番号
            BG_B[cnt1] = int.Parse(stArray2[0]);
            //ファイル名
            BG_Name_B[cnt1] = stArray2[1];
        }

        UnityEngine.Debug.Log("loadBGBData end");
    }

    //エフェクトCSV読み込み
    public void loadEffectData()
    {
        UnityEngine.Debug.Log("loadEffectData start");

        // Effect table: field 0 goes to EffectType as an integer and field 1 to EffectName, at the
        // line's own index.
        StreamReader sr = new StreamReader(LoadPathName.MystreamingAssetsPath() + "/debug_csv/" + "effect.csv");
        string stBuffer = sr.ReadToEnd();
        StringSplitOptions op = StringSplitOptions.RemoveEmptyEntries;
        sr.Close();

        //改行で分解
        string[] stArray1 = null;
        stArray1 = stBuffer.Split(new char[] { '\r', '\n' }, op);
        //','で分解
        string[] stArray2 = null;
        char[] delimiter = new char[2];
        delimiter = new char[] { ',' };//デミリタを，にしておく

        int lineMax = 0;
        lineMax = stArray1.Length;
        // EffectMax counts lines, including any skipped below, so an entry at a skipped index
        // keeps type 0 and a null name.
        EffectMax = lineMax;
        EffectType = new int[lineMax];
        EffectName = new string[lineMax];
        for (int cnt1 = 0; cnt1 < lineMax; cnt1++)
        {
            //空行チェック
            stArray2 = stArray1[cnt1].Split(delimiter, op);
            if (stArray2.Length == 0)
            { continue; }
            int splitLeng = stArray2.Length;
            //EffectType
            EffectType[cnt1] = int.Parse(stArray2[0]);
            //EffectName
            EffectName[cnt1] = stArray2[1];
        }

        UnityEngine.Debug.Log("loadEffectData end");
    }


    //プレセットCSV読み込み
    public void loadPreSetData()
    {
        UnityEngine.Debug.Log("loadPreSetData start");

        StreamReader sr = new StreamReader(LoadPathName.MystreamingAssetsPath() + "/debug_csv/" + "preset.csv");
        string stBuffer = sr.ReadToEnd();
        StringSplitOptions op = StringSplitOptions.RemoveEmptyEntries;
        sr.Close();

        //改行で分解
        string[] stArray1 = null;
        stArray1 = stBuffer.Split(new char[] { '\r', '\n' }, op);
        //','で分解
        string[] stArray2 = null;
        char[] delimiter = new char[2];
        delimiter = new char[] { ',' };//デミリタを，にしておく

        int lineMax = 0;
        lineMax = stArray1.Length;
        // The first two lines are treated as headers and not stored, so the array has lineMax - 2
        // slots; a file with fewer than two non-blank lines gives a negative size and the
        // allocation throws OverflowException.
        m_nPreSetMax = lineMax -2;
        m_PreSet = new PreSet[m_nPreSetMax];
        // cnt2 is the write position: it only advances on a stored row, so valid presets are
        // packed at the front with no gaps.
        int cnt2 = 0;

        for (int cnt1 = 2; cnt1 < lineMax; cnt1++)
        {
            // A fresh PreSet is placed at the write slot on every pass, so a skipped row's object
            // is replaced by the next row's; if the final rows are skipped, slot cnt2 holds an
            // empty PreSet and the slots after it stay null, while m_nPreSetMax still counts them.
            m_PreSet[cnt2] = new PreSet();
            //','で分解
            stArray2 = stArray1[cnt1].Split(delimiter, op);
            if (stArray2.Length == 0)
            { continue; }
            // Rows with fewer than 22 fields are logged together with the raw line and skipped
            // without advancing cnt2.
            if(stArray2.Length<22)
            {
                UnityEngine.Debug.Log("Length err = " + stArray2.Length + " "+ stArray1[cnt1] );
                continue;
            }
            // Field 0 is the text label; the following fields become the integer settings.
            m_PreSet[cnt2].Label = stArray2[0];
            for (int cnt3 = 0; cnt3 < 22; cnt3++)
            {
                // Dat[cnt3] takes field cnt3 + 1, so Dat[0] is field 1 and Dat[21] is field 22;
                // Dat must have at least 22 entries, and a non-integer field throws and ends the
                // load mid-row.
                m_PreSet[cnt2].Dat[cnt3] = int.Parse(stArray2[cnt3+1]);
            }

            cnt2++;
        }

        UnityEngine.Debug.Log("loadPreSetData end");
    }
    /// <summary>
    /// Collects the name column of StandList.csv into m_StandList, packed by cnt2 like the preset
    /// loader but with no header lines skipped.
    /// </summary>
    public void loadStandList()
    {
        UnityEngine.Debug.Log("StandList start");

        StreamReader sr = new StreamReader(LoadPathName.MystreamingAssetsPath() + "/debug_csv/" + "StandList.csv");
        string stBuffer = sr.ReadToEnd();
        StringSplitOptions op = StringSplitOptions.RemoveEmptyEntries;
        sr.Close();

        //改行で分解
        string[] stArray1 = null;
        stArray1 = stBuffer.Split(new char[] { '\r', '\n' }, op);
        //','で分解
        string[] stArray2 = null;
        char[] delimiter = new char[2];
        delimiter = new char[] { ',' };//デミリタを，にしておく

        int lineMax = 0;
        lineMax = stArray1.Length;
        // m_StandListMax is the line count, not the number stored; when rows are skipped the tail
        // slots are unfilled or null.
        m_StandListMax = lineMax ;
        m_StandList = new StandList[m_StandListMax];
        int cnt2 = 0;

        for (int cnt1 = 0; cnt1 < lineMax; cnt1++)
        {
            m_StandList[cnt2] = new StandList();
            //','で分解
            stArray2 = stArray1[cnt1].Split(delimiter, op);
            if (stArray2.Length == 0)
            { continue; }
            // Needs at least two fields because the name comes from field 1; field 0 is not read.
            if (stArray2.Length < 2)
            {
                UnityEngine.Debug.Log("Length err = " + stArray2.Length + " " + stArray1[cnt1]);
                continue;
            }
            m_StandList[cnt2].Name = stArray2[1];
            
            cnt2++;
        }

        UnityEngine.Debug.Log("loadPreSetData end");
    }

    /// <summary>
    /// Same packing scheme as loadStandList for UstandList.csv, but the name is field 0, so each
    /// non-empty line is stored up to its first comma.
    /// </summary>
    public void loadUstandList()
    {
        UnityEngine.Debug.Log("UstandList start");

        StreamReader sr = new StreamReader(LoadPathName.MystreamingAssetsPath() + "/debug_csv/" + "UstandList.csv");
        string stBuffer = sr.ReadToEnd();
        StringSplitOptions op = StringSplitOptions.RemoveEmptyEntries;
        sr.Close();

        //改行で分解
        string[] stArray1 = null;
        stArray1 = stBuffer.Split(new char[] { '\r', '\n' }, op);
        //','で分解
        string[] stArray2 = null;
        char[] delimiter = new char[2];
        delimiter = new char[] { ',' };//デミリタを，にしておく

        int lineMax = 0;
        lineMax = stArray1.Length;
        m_UstandListMax = lineMax;
        m_UstandList = new UstandList[m_UstandListMax];
        int cnt2 = 0;

        for (int cnt1 = 0; cnt1 < lineMax; cnt1++)
        {
            // The slot at cnt2 is recreated on every pass, so a skipped line's object is
            // overwritten by the next stored one.
            m_UstandList[cnt2] = new UstandList();
            //','で分解
            stArray2 = stArray1[cnt1].Split(delimiter, op);
            if (stArray2.Length == 0)
            { continue; }
            if (stArray2.Length < 1)
            {
                UnityEngine.Debug.Log("Length err = " + stArray2.Length + " " + stArray1[cnt1]);
                continue;
            }
            m_UstandList[cnt2].Name = stArray2[0];

            cnt2++;
        }

        UnityEngine.Debug.Log("loadPreSetData end");
    }

    /// <summary>
    /// Same as loadStandList for BustupList.csv: the name is field 1 and one-field rows are logged
    /// and skipped.
    /// </summary>
    public void loadBustupList()
    {
        UnityEngine.Debug.Log("BustupList start");

        StreamReader sr = new StreamReader(LoadPathName.MystreamingAssetsPath() + "/debug_csv/" + "BustupList.csv");
        string stBuffer = sr.ReadToEnd();
        StringSplitOptions op = StringSplitOptions.RemoveEmptyEntries;
        sr.Close();

        //改行で分解
        string[] stArray1 = null;
        stArray1 = stBuffer.Split(new char[] { '\r', '\n' }, op);
        //','で分解
        string[] stArray2 = null;
        char[] delimiter = new char[2];
        delimiter = new char[] { ',' };//デミリタを，にしておく

        int lineMax = 0;
        lineMax = stArray1.Length;
        m_BustupListMax = lineMax;
        m_BustupList = new BustupList[m_BustupListMax];
        int cnt2 = 0;

        for (int cnt1 = 0; cnt1 < lineMax; cnt1++)
        {
            m_BustupList[cnt2] = new BustupList();
            //','で分解
            stArray2 = stArray1[cnt1].Split(delimiter, op);
            if (stArray2.Length == 0)
            { continue; }
            if (stArray2.Length < 2)
            {
                UnityEngine.Debug.Log("Length err = " + stArray2.Length + " " + stArray1[cnt1]);
                continue;
            }
            m_BustupList[cnt2].Name = stArray2[1];

            cnt2++;
        }

        UnityEngine.Debug.Log("loadPreSetData end");
    }

    /// <summary>
    /// Stores field 0 of each line of SystemVoiceNameList.csv as a SystemVoiceName, packed from
    /// index 0; SystemVoiceNameMax holds the line count.
    /// </summary>
    public void loadSystemVoiceNameList()
    {
        UnityEngine.Debug.Log("loadSystemVoiceNameList start");

        StreamReader sr = new StreamReader(LoadPathName.MystreamingAssetsPath() + "/debug_csv/" + "SystemVoiceNameList.csv");
        string stBuffer = sr.ReadToEnd();
        StringSplitOptions op = StringSplitOptions.RemoveEmptyEntries;
        sr.Close();

        //改行で分解
        string[] stArray1 = null;
        stArray1 = stBuffer.Split(new char[] { '\r', '\n' }, op);
        //','で分解
        string[] stArray2 = null;
        char[] delimiter = new char[2];
        delimiter = new char[] { ',' };//デミリタを，にしておく

        int lineMax = 0;
        lineMax = stArray1.Length;
        SystemVoiceNameMax = lineMax;
        m_SystemVoiceName = new SystemVoiceName[SystemVoiceNameMax];
        int cnt2 = 0;

        for (int cnt1 = 0; cnt1 < lineMax; cnt1++)
        {
            m_SystemVoiceName[cnt2] = new SystemVoiceName();
            //','で分解
            stArray2 = stArray1[cnt1].Split(delimiter, op);
            if (stArray2.Length == 0)
            { continue; }
            if (stArray2.Length < 1)
            {
                UnityEngine.Debug.Log("Length err = " + stArray2.Length + " " + stArray1[cnt1]);
                continue;
            }
            m_SystemVoiceName[cnt2].Name = stArray2[0];

            cnt2++;
        }

        UnityEngine.Debug.Log("loadSystemVoiceNameList end");
    }

    /// <summary>
    /// Reads SystemVoiceFolder.csv into m_SystemVoiceFolder entries pairing a character name with a
    /// zero-padded folder name.
    /// </summary>
    public void loadSystemVoiceFolderList()
    {
        UnityEngine.Debug.Log("loadSystemVoiceFolderList start");

        StreamReader sr = new StreamReader(LoadPathName.MystreamingAssetsPath() + "/debug_csv/" + "SystemVoiceFolder.csv");
        string stBuffer = sr.ReadToEnd();
        StringSplitOptions op = StringSplitOptions.RemoveEmptyEntries;
        sr.Close();

        //改行で分解
        string[] stArray1 = null;
        stArray1 = stBuffer.Split(new char[] { '\r', '\n' }, op);
        //','で分解
        string[] stArray2 = null;
        char[] delimiter = new char[2];
        delimiter = new char[] { ',' };//デミリタを，にしておく

        int lineMax = 0;
        lineMax = stArray1.Length;
        // VoiceFolderMax is the line count; stored folders are packed from index 0 and number cnt2
        // when the loop ends.
        VoiceFolderMax = lineMax;
        m_SystemVoiceFolder = new SystemVoiceFolder[VoiceFolderMax];
        int cnt2 = 0;

        for (int cnt1 = 0; cnt1 < lineMax; cnt1++)
        {
            m_SystemVoiceFolder[cnt2] = new SystemVoiceFolder();
            //','で分解
            stArray2 = stArray1[cnt1].Split(delimiter, op);
            if (stArray2.Length == 0)
            { continue; }
            // Field 2 is the character name and field 1 the folder number, so three fields are
            // required; field 0 is not read.
            if (stArray2.Length < 3)
            {
                UnityEngine.Debug.Log("Length err = " + stArray2.Length + " " + stArray1[cnt1]);
                continue;
            }
            // The folder number below goes through int.Parse and ToString("D3"), which pads to at
            // least three digits: "7" gives "007", "42" gives "042", "1234" stays "1234", and "-5"
            // gives "-005". A non-numeric field 1 throws after CharacterName for this row is
            // already set.
            m_SystemVoiceFolder[cnt2].CharacterName = stArray2[2];
            //3桁になるフォームにしておく
            m_SystemVoiceFolder[cnt2].FolderName = int.Parse(stArray2[1]).ToString("D3");

            cnt2++;
        }

        UnityEngine.Debug.Log("loadSystemVoiceFolderList end");
    }
    /// <summary>
    /// Fills the EventBGName string array with field 0 of each line; nothing is allocated per row,
    /// so unfilled tail slots stay null.
    /// </summary>
    public void loadEventBGName()
    {
        UnityEngine.Debug.Log("loadEventBGName start");

        StreamReader sr = new StreamReader(LoadPathName.MystreamingAssetsPath() + "/debug_csv/" + "EventBGName.csv");
        string stBuffer = sr.ReadToEnd();
        StringSplitOptions op = StringSplitOptions.RemoveEmptyEntries;
        sr.Close();

        //改行で分解
        string[] stArray1 = null;
        stArray1 = stBuffer.Split(new char[] { '\r', '\n' }, op);
        //','で分解
        string[] stArray2 = null;
        char[] delimiter = new char[2];
        delimiter = new char[] { ',' };//デミリタを，にしておく

        int lineMax = 0;
        lineMax = stArray1.Length;
        // EventBGMax is the line count; the number of names actually stored is cnt2, which matches
        // it only when no line was skipped.
        EventBGMax = lineMax;
        EventBGName = new string[EventBGMax];
        int cnt2 = 0;

        for (int cnt1 = 0; cnt1 < lineMax; cnt1++)
        {
            //','で分解
            stArray2 = stArray1[cnt1].Split(delimiter,op);
            if (stArray2.Length == 0)
            { continue; }
            if (stArray2.Length < 1)
            {
                UnityEngine.Debug.Log("Length err = " + stArray2.Length + " " + stArray1[cnt1]);
                continue;
            }
            EventBGName[cnt2] = stArray2[0];

            cnt2++;
        }

        UnityEngine.Debug.Log("loadEventBGName end");
    }
    public void loadMagicData()
    {
        UnityEngine.Debug.Log("loadMagicData start");

        // Loads MagicEffectName.csv into the parallel arrays of mapMagicData; the same index
        // across all thirteen arrays describes one entry.
        StreamReader sr = new StreamReader(LoadPathName.MystreamingAssetsPath() + "/debug_csv/" + "MagicEffectName.csv");
        string stBuffer = sr.ReadToEnd();
        StringSplitOptions op = StringSplitOptions.RemoveEmptyEntries;
        sr.Close();

        //改行で分解
        string[] stArray1 = null;
        stArray1 = stBuffer.Split(new char[] { '\r', '\n' }, op);
        //','で分解
        string[] stArray2 = null;
        char[] delimiter = new char[2];
        delimiter = new char[] { ',' };//デミリタを，にしておく

        int lineMax = 0;
        lineMax = stArray1.Length;
        // All thirteen arrays are sized to the line count before parsing, so they always share one
        // length even when rows are skipped.
        mapMagicData.csvMax = lineMax;
        mapMagicData.name = new string[mapMagicData.csvMax];
        mapMagicData.effectSelf = new string[mapMagicData.csvMax];
        mapMagicData.effectTargetPos = new string[mapMagicData.csvMax];
        mapMagicData.effectTargetUnit = new string[mapMagicData.csvMax];
        mapMagicData.effectPAD = new string[mapMagicData.csvMax];
        mapMagicData.effectVoiceA = new string[mapMagicData.csvMax];
        mapMagicData.effectVoiceB = new string[mapMagicData.csvMax];
        mapMagicData.categoryName = new string[mapMagicData.csvMax];
        mapMagicData.category = new int[mapMagicData.csvMax];
        mapMagicData.startSE = new int[mapMagicData.csvMax];
        mapMagicData.executionSE = new int[mapMagicData.csvMax];
        mapMagicData.successSE = new int[mapMagicData.csvMax];
        mapMagicData.failSE = new int[mapMagicData.csvMax];
        int cnt2 = 0;

        for (int cnt1 = 0; cnt1 < lineMax; cnt1++)
        {
            //','で分解
            stArray2 = stArray1[cnt1].Split(delimiter,op);
            if (stArray2.Length == 0)
            { continue; }
            if (stArray2.Length < 1)
            {
                UnityEngine.Debug.Log("Length err = " + stArray2.Length + " " + stArray1[cnt1]);
                continue;
            }
            // Field 0 is not read; fields 1 to 8 are strings and 9 to 13 integers, so a row needs
            // 14 fields. Because the split drops empty fields, a blank column in the CSV shifts
            // every later value one array over or leaves the row too short.
            mapMagicData.name       [cnt2] = stArray2[1];
            mapMagicData.effectSelf [cnt2] = stArray2[2];
            mapMagicData.effectTargetPos[cnt2] = stArray2[3];
            mapMagicData.effectTargetUnit[cnt2] = stArray2[4];
            mapMagicData.effectPAD  [cnt2] = stArray2[5];
            mapMagicData.effectVoiceA[cnt2] = stArray2[6];
            mapMagicData.effectVoiceB[cnt2] = stArray2[7];
            mapMagicData.categoryName[cnt2] = stArray2[8];
            // The five integer columns are parsed after the strings, so a bad number leaves this
            // row's strings stored but cnt2 not advanced.
            mapMagicData.category[cnt2] = int.Parse(stArray2[9]);
            mapMagicData.startSE[cnt2] = int.Parse(stArray2[10]);
            mapMagicData.executionSE[cnt2] = int.Parse(stArray2[11]);
            mapMagicData.successSE[cnt2] = int.Parse(stArray2[12]);
            mapMagicData.failSE[cnt2] = int.Parse(stArray2[13]);

            cnt2++;
        }

        UnityEngine.Debug.Log("loadMagicData end");
    }
    public void loadCutInData()
    {
        UnityEngine.Debug.Log("loadCutInData start");

        // Reads CutInData.csv into m_CutInCSVData as index and name pairs held at the same
        // position.
        StreamReader sr = new StreamReader(LoadPathName.MystreamingAssetsPath() + "/debug_csv/" + "CutInData.csv");
        string stBuffer = sr.ReadToEnd();
        StringSplitOptions op = StringSplitOptions.RemoveEmptyEntries;
        sr.Close();

        //改行で分解
        string[] stArray1 = null;
        stArray1 = stBuffer.Split(new char[] { '\r', '\n' }, op);
        //','で分解
        string[] stArray2 = null;
        char[] delimiter = new char[2];
        delimiter = new char[] { ',' };//デミリタを，にしておく

        int lineMax = 0;
        lineMax = stArray1.Length;
        m_CutInCSVData.csvMax = lineMax;
        m_CutInCSVData.name      = new string[m_CutInCSVData.csvMax];
        m_CutInCSVData.Index     = new int[m_CutInCSVData.csvMax];
        int cnt2 = 0;

        for (int cnt1 = 0; cnt1 < lineMax; cnt1++)
        {
            //','で分解
            stArray2 = stArray1[cnt1].Split(delimiter, op);
            if (stArray2.Length == 0)
            { continue; }
            if (stArray2.Length < 1)
            {
                UnityEngine.Debug.Log("Length err = " + stArray2.Length + " " + stArray1[cnt1]);
                continue;
            }
            // Field 0 is parsed as the integer Index and field 1 is the name, so each row needs
            // two fields; Index is the value from the file, not the row position.
            m_CutInCSVData.Index[cnt2]          = int.Parse(stArray2[0]);
            m_CutInCSVData.name[cnt2]           = stArray2[1];
            cnt2++;
        }

        UnityEngine.Debug.Log("loadCutInData end");
    }
    /// <summary>
    /// Loads field 0 of each line of CharacterSelect.csv into m_CharacterSelectCsvList.name, packed
    /// by cnt2, with csvMax set to the line count.
    /// </summary>
    public void loadCharacterSelectData()
    {
        UnityEngine.Debug.Log("loadCharacterSelectData start");

        StreamReader sr = new StreamReader(LoadPathName.MystreamingAssetsPath() + "/debug_csv/" + "CharacterSelect.csv");
        string stBuffer = sr.ReadToEnd();
        StringSplitOptions op = StringSplitOptions.RemoveEmptyEntries;
        sr.Close();

        //改行で分解
        string[] stArray1 = null;
        stArray1 = stBuffer.Split(new char[] { '\r', '\n' }, op);
        //','で分解
        string[] stArray2 = null;
        char[] delimiter = new char[2];
        delimiter = new char[] { ',' };//デミリタを，にしておく

        int lineMax = 0;
        lineMax = stArray1.Length;
        m_CharacterSelectCsvList.csvMax = lineMax;
        m_CharacterSelectCsvList.name = new string[m_CharacterSelectCsvList.csvMax];
        int cnt2 = 0;

        for (int cnt1 = 0; cnt1 < lineMax; cnt1++)
        {
            //','で分解
            stArray2 = stArray1[cnt1].Split(delimiter, op);
            if (stArray2.Length == 0)
            { continue; }
            if (stArray2.Length < 1)
            {
                UnityEngine.Debug.Log("Length err = " + stArray2.Length + " " + stArray1[cnt1]);
                continue;
            }
            m_CharacterSelectCsvList.name[cnt2] = stArray2[0];
            cnt2++;
        }

        UnityEngine.Debug.Log("loadCharacterSelectData end");
    }
    /// <summary>
    /// Same single-column loader as loadCharacterSelectData, reading FaceList.csv into
    /// m_FaceCsvList.
    /// </summary>
    public void loadFaceData()
    {
        UnityEngine.Debug.Log("loadFaceData start");

        StreamReader sr = new StreamReader(LoadPathName.MystreamingAssetsPath() + "/debug_csv/" + "FaceList.csv");
        string stBuffer = sr.ReadToEnd();
        StringSplitOptions op = StringSplitOptions.RemoveEmptyEntries;
        sr.Close();

        //改行で分解
        string[] stArray1 = null;
        stArray1 = stBuffer.Split(new char[] { '\r', '\n' }, op);
        //','で分解
        string[] stArray2 = null;
        char[] delimiter = new char[2];
        delimiter = new char[] { ',' };//デミリタを，にしておく

        int lineMax = 0;
        lineMax = stArray1.Length;
        m_FaceCsvList.csvMax = lineMax;
        m_FaceCsvList.name = new string[m_FaceCsvList.csvMax];
        int cnt2 = 0;

        for (int cnt1 = 0; cnt1 < lineMax; cnt1++)
        {
            //','で分解
            stArray2 = stArray1[cnt1].Split(delimiter, op);
            if (stArray2.Length == 0)
            { continue; }
            if (stArray2.Length < 1)
            {
                UnityEngine.Debug.Log("Length err = " + stArray2.Length + " " + stArray1[cnt1]);
                continue;
            }
            m_FaceCsvList.name[cnt2] = stArray2[0];
            cnt2++;
        }

        UnityEngine.Debug.Log("loadFaceData end");
    }
    /// <summary>
    /// Same single-column loader, reading MVPList.csv into m_MVPCsvList.
    /// </summary>
    public void loadMVPData()
    {
        UnityEngine.Debug.Log("loadMVPData start");

        StreamReader sr = new StreamReader(LoadPathName.MystreamingAssetsPath() + "/debug_csv/" + "MVPList.csv");
        string stBuffer = sr.ReadToEnd();
        StringSplitOptions op = StringSplitOptions.RemoveEmptyEntries;
        sr.Close();

        //改行で分解
        string[] stArray1 = null;
        stArray1 = stBuffer.Split(new char[] { '\r', '\n' }, op);
        //','で分解
        string[] stArray2 = null;
        char[] delimiter = new char[2];
        delimiter = new char[] { ',' };//デミリタを，にしておく

        int lineMax = 0;
        lineMax = stArray1.Length;
        m_MVPCsvList.csvMax = lineMax;
        m_MVPCsvList.name = new string[m_MVPCsvList.csvMax];
        int cnt2 = 0;

        for (int cnt1 = 0; cnt1 < lineMax; cnt1++)
        {
            //','で分解
            stArray2 = stArray1[cnt1].Split(delimiter, op);
            if (stArray2.Length == 0)
            { continue; }
            if (stArray2.Length < 1)
            {
                UnityEngine.Debug.Log("Length err = " + stArray2.Length + " " + stArray1[cnt1]);
                continue;
            }
            m_MVPCsvList.name[cnt2] = stArray2[0];
            cnt2++;
        }

        UnityEngine.Debug.Log("loadMVPData end");
    }
    /// <summary>
    /// Same single-column loader, reading sdcharaList.csv into m_SdCharaCsvList.
    /// </summary>
    public void loadSdCharaData()
    {
        UnityEngine.Debug.Log("loadSdCharaData start");

        StreamReader sr = new StreamReader(LoadPathName.MystreamingAssetsPath() + "/debug_csv/" + "sdcharaList.csv");
        string stBuffer = sr.ReadToEnd();
        StringSplitOptions op = StringSplitOptions.RemoveEmptyEntries;
        sr.Close();

        //改行で分解
        string[] stArray1 = null;
        stArray1 = stBuffer.Split(new char[] { '\r', '\n' }, op);
        //','で分解
        string[] stArray2 = null;
        char[] delimiter = new char[2];
        delimiter = new char[] { ',' };//デミリタを，にしておく

        int lineMax = 0;
        lineMax = stArray1.Length;
        m_SdCharaCsvList.csvMax = lineMax;
        m_SdCharaCsvList.name = new string[m_SdCharaCsvList.csvMax];
        int cnt2 = 0;

        for (int cnt1 = 0; cnt1 < lineMax; cnt1++)
        {
            //','で分解
            stArray2 = stArray1[cnt1].Split(delimiter, op);
            if (stArray2.Length == 0)
            { continue; }
            if (stArray2.Length < 1)
            {
                UnityEngine.Debug.Log("Length err = " + stArray2.Length + " " + stArray1[cnt1]);
                continue;
            }
            m_SdCharaCsvList.name[cnt2] = stArray2[0];
            cnt2++;
        }

        UnityEngine.Debug.Log("loadSdCharaData end");
    }
    /// <summary>
    /// Same single-column loader, reading MapList.csv into m_MapCsvList.
    /// </summary>
    public void loadMapData()
    {
        UnityEngine.Debug.Log("loadMapData start");

        StreamReader sr = new StreamReader(LoadPathName.MystreamingAssetsPath() + "/debug_csv/" + "MapList.csv");
        string stBuffer = sr.ReadToEnd();
        StringSplitOptions op = StringSplitOptions.RemoveEmptyEntries;
        sr.Close();

        //改行で分解
        string[] stArray1 = null;
        stArray1 = stBuffer.Split(new char[] { '\r', '\n' }, op);
        //','で分解
        string[] stArray2 = null;
        char[] delimiter = new char[2];
        delimiter = new char[] { ',' };//デミリタを，にしておく

        int lineMax = 0;
        lineMax = stArray1.Length;
        m_MapCsvList.csvMax = lineMax;
        m_MapCsvList.name = new string[m_MapCsvList.csvMax];
        int cnt2 = 0;

        for (int cnt1 = 0; cnt1 < lineMax; cnt1++)
        {
            //','で分解
            stArray2 = stArray1[cnt1].Split(delimiter, op);
            if (stArray2.Length == 0)
            { continue; }
            if (stArray2.Length < 1)
            {
                UnityEngine.Debug.Log("Length err = " + stArray2.Length + " " + stArray1[cnt1]);
                continue;
            }
            m_MapCsvList.name[cnt2] = stArray2[0];
            cnt2++;
        }

        UnityEngine.Debug.Log("loadMapData end");
    }
    /// <summary>
    /// Same single-column loader, reading MiniMapList.csv into m_MiniMapCsvList; tail slots stay
    /// null when lines are skipped.
    /// </summary>
    public void loadMiniMapData()
    {
        UnityEngine.Debug.Log("loadMiniMapData start");

        StreamReader sr = new StreamReader(LoadPathName.MystreamingAssetsPath() + "/debug_csv/" + "MiniMapList.csv");
        string stBuffer = sr.ReadToEnd();
        StringSplitOptions op = StringSplitOptions.RemoveEmptyEntries;
        sr.Close();

        //改行で分解
        string[] stArray1 = null;
        stArray1 = stBuffer.Split(new char[] { '\r', '\n' }, op);
        //','で分解
        string[] stArray2 = null;
        char[] delimiter = new char[2];
        delimiter = new char[] { ',' };//デミリタを，にしておく

        int lineMax = 0;
        lineMax = stArray1.Length;
        m_MiniMapCsvList.csvMax = lineMax;
        m_MiniMapCsvList.name = new string[m_MiniMapCsvList.csvMax];
        int cnt2 = 0;

        for (int cnt1 = 0; cnt1 < lineMax; cnt1++)
        {
            //','で分解
            stArray2 = stArray1[cnt1].Split(delimiter, op);
            if (stArray2.Length == 0)
            { continue; }
            if (stArray2.Length < 1)
            {
                UnityEngine.Debug.Log("Length err = " + stArray2.Length + " " + stArray1[cnt1]);
                continue;
            }
            m_MiniMapCsvList.name[cnt2] = stArray2[0];
            cnt2++;
        }

        UnityEngine.Debug.Log("loadMiniMapData end");
    }
    /// <summary>
    /// Creates the battle status panel once from the AnimationPartsCTRL prefab; later calls leave
    /// it alone while battleInfomationOBJ is set.
    /// </summary>
    public void LoadBattleStatus()
    {
        // The prefab is loaded from Resources on every call, even when the panel already exists.
        GameObject prefab = (GameObject)Resources.Load("prefab/AnimationPartsCTRL");
        if (battleInfomationOBJ == null)
        {
            battleInfomationOBJ = Instantiate(prefab);
            // SetParent with worldPositionStays false keeps the prefab's local position, rotation
            // and scale under this object rather than its world placement.
            battleInfomationOBJ.transform.SetParent(transform, false);
            battleInfomationCTRL = battleInfomationOBJ.GetComponent<AnimationPartsCTRL>();
            // Passes the UI/Battle/BattleStatus path and this class's meter, text, image and
            // object part lists to the controller.
            battleInfomationCTRL.Initialize(null, "UI/Battle/BattleStatus", string.Empty, 0, battleInfomationOBJ, battleInfomation_meterPartsList, battleInfomation_textPartsList, null, battleInfomation_imagePartsList, battleInfomation_objectPartsList);
            // The panel starts hidden; PaintBattleStatus shows it and PaintOffBattleStatus hides
            // it again.
            battleInfomationOBJ.SetActive(false);
            battleInfomationOBJ.name = "BattleInfomation";
        }
    }
    /// <summary>
    /// Shows the panel and fills two columns, i = 0 for the left unit and i = 1 for the right, from
    /// the UnitCsvListData rows chosen by CharacterIndex[0] and CharacterIndex[1]. It needs
    /// LoadBattleStatus and loadUnitNameData to have run, or battleInfomationOBJ or the unit rows
    /// are null.
    /// </summary>
    public void PaintBattleStatus()
    {
        int i;
        int row;        //左か右か（left == 0,right == 1)
        int iconIndex;        //アイコン置き換え場所(左は0,右は9)
        int side;           //サブならより深く減る 0は左←0が上 　1は右
        int i2;
        string i2str;
        // row and side are fixed at 0 and 2 here, so only the first branch of each test below
        // runs.
        row = 0;
        side = 2;
        battleInfomationOBJ.SetActive(true);

        // row 0 shows object parts 0 and 1 and hides 2 and 3; the else branch is the mirror.
        if (row == 0)
        {
            battleInfomationCTRL.SetActiveObjectParts(0, true);
            battleInfomationCTRL.SetActiveObjectParts(1, true);
            battleInfomationCTRL.SetActiveObjectParts(2, false);
            battleInfomationCTRL.SetActiveObjectParts(3, false);
        }
        else
        {
            battleInfomationCTRL.SetActiveObjectParts(0, false);
            battleInfomationCTRL.SetActiveObjectParts(1, false);
            battleInfomationCTRL.SetActiveObjectParts(2, true);
            battleInfomationCTRL.SetActiveObjectParts(3, true);
        }
        // Either branch turns object parts 4 and 5 on and 6 and 7 off, so side does not change
        // which of these parts are visible.
        if (side == 2 || side == 3)
        {
            battleInfomationCTRL.SetActiveObjectParts(4, true);
            battleInfomationCTRL.SetActiveObjectParts(5, true);
            battleInfomationCTRL.SetActiveObjectParts(6, false);
            battleInfomationCTRL.SetActiveObjectParts(7, false);
        }
        else
        {
            battleInfomationCTRL.SetActiveObjectParts(4, true);
            battleInfomationCTRL.SetActiveObjectParts(5, true);
            battleInfomationCTRL.SetActiveObjectParts(6, false);
            battleInfomationCTRL.SetActiveObjectParts(7, false);
        }

        for (i = 0; i < 2; i++)
        {
            // Both values start at 100 and the multiplications by 1 below leave them at 100.
            int meterPartsDist = 100;
            int meterSpeed = 100;
            // CharacterIndex[i] picks a row of the unit CSV, and that row's UnitIndex column, not
            // the row number, is the key passed to unitManager.
            GameCommon.CharactorData unitData = unitManager.GetCharactorData(UnitCsvListData.Data[CharacterIndex[i]].UnitIndex);
            if (i == 0)
            {
                iconIndex = 0;
                i2 = UnitCsvListData.Data[CharacterIndex[i]].UnitIndex;
                // Zero-pads the unit index to three digits for the bust-up sprite name: 7 gives
                // "007", 42 gives "042", 123 stays "123"; larger values are used as is.
                if (i2 < 10)
                { i2str = "00" + i2; }
                else if (i2 < 100)
                { i2str = "0" + i2; }
                else
                { i2str = string.Empty + i2; }
                // Image part 0 takes the left bust-up; the right unit uses image part 2.
                battleInfomationCTRL.ChangeSpriteImage(0, GameCommon.GameData.Path_CharaBustUp+ i2str);

                battleInfomationCTRL.SetActiveObjectParts(8, true);
                meterPartsDist *= 1;
                meterSpeed *= 1;
                // With row fixed at 0, meter 0 is set up and passed iconIndex + 5, which is 5
                // here, the same index the text updates below set to "100".
                if (row == 0)
                {
                    battleInfomationCTRL.SetMeterAnime(0, 0, meterSpeed, meterSpeed, meterPartsDist, 30, iconIndex + 5, 1);
                }else
                {
                    battleInfomationCTRL.SetMeterAnime(1, 0, meterSpeed, meterSpeed, meterPartsDist, 30, iconIndex + 7, 1);
                }
            }else
            {
                // The right column starts at index 9, so its nine text slots are 9 to 17,
                // following the left column's 0 to 8.
                iconIndex = 9;
                i2 = UnitCsvListData.Data[CharacterIndex[i]].UnitIndex;
                if (i2 < 10)
                { i2str = "00" + i2; }
                else if (i2 < 100)
                { i2str = "0" + i2; }
                else
                { i2str = string.Empty + i2; }
                battleInfomationCTRL.ChangeSpriteImage(2, GameCommon.GameData.Path_CharaBustUp + i2str);

                battleInfomationCTRL.SetActiveObjectParts(9, true);
                meterPartsDist *= 1;
                meterSpeed *= 1;
                // side is 2, so meter 2 is used and passed iconIndex + 5, which is 14.
                if (side == 2 || side == 3)
                {
                    battleInfomationCTRL.SetMeterAnime(2, 0, meterSpeed, meterSpeed, meterPartsDist, 30, iconIndex + 5, 1);
                }
                else
                {
                    battleInfomationCTRL.SetMeterAnime(3, 0, meterSpeed, meterSpeed, meterPartsDist, 30, iconIndex + 7, 1);
                }
            }
            // Nine text slots per column from iconIndex: all fixed strings except slot 3, which
            // shows the first element of the unit's name array; if unitData is null this line
            // throws.
            battleInfomationCTRL.ChangeText(iconIndex + 0, "40");
            battleInfomationCTRL.ChangeText(iconIndex + 1, "25");
            battleInfomationCTRL.ChangeText(iconIndex + 2, "0");
            battleInfomationCTRL.ChangeText(iconIndex + 3, unitData.name[0]);
            battleInfomationCTRL.ChangeText(iconIndex + 4, "1");
            battleInfomationCTRL.ChangeText(iconIndex + 5, "100");
            battleInfomationCTRL.ChangeText(iconIndex + 6, "100");
            battleInfomationCTRL.ChangeText(iconIndex + 7, "100");
            battleInfomationCTRL.ChangeText(iconIndex + 8, "100");

        }
    }
    /// <summary>
    /// Hides the panel without destroying it, so a later PaintBattleStatus reuses it; it throws if
    /// LoadBattleStatus never ran.
    /// </summary>
    public void PaintOffBattleStatus()
    {
        battleInfomationOBJ.SetActive(false);
    }
    public void CallMeterAnimeBattleStatus()
    {
        // Forwards to the controller's CallMeterAnime; battleInfomationCTRL is only set once
        // LoadBattleStatus has run.
        battleInfomationCTRL.CallMeterAnime();
    }

}
