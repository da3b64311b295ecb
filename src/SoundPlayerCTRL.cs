/*
 * Loads the BGM, SE and system-voice tables from CSV text assets, then plays, stops, fades and
 * ducks audio through a set of AudioSources that feed one AudioMixer. Initialize must run first:
 * it reads the three CSVs, sizes the clip caches and the per-SE throttle arrays from the row
 * counts, and puts the fade state to idle. Playback methods use the row number as an index into
 * bgmData, seData and systemVoiceData. BGM clips are kept in audioClip_BGM, with slot 2n for the
 * intro and slot 2n+1 for the loop. Update runs each frame to count down SE intervals, restore the
 * BGM level when ducking ends, and step fades, starting any BGM held in fadeReservedBGM once a
 * fade-out finishes.
 */
using UnityEngine;
using UnityEngine.Audio;
using System.Collections.Generic;
using System.Linq;
using System;

/// <summary>
/// BGM再生用コントローラークラス.
/// </summary>
/// <remarks>
/// 宣言位置と初期化位置、破棄位置を共通化すること
/// </remarks>
#pragma warning disable 0108
public class SoundPlayerCTRL : MonoBehaviour
{
    //宣言位置の変更不可

    #region #0 自動生成エリア …自動生成領域
    [SerializeField]
    /// <summary>ミキサー</summary>
    public AudioMixer audioMixer;
    /// <summary>音源制御用</summary>
    public AudioSource audioPlayer_BGM;
    /// <summary>
    /// Plays the non-looping intro clip. audioPlayer_BGM is scheduled to start where this clip
    /// ends, so fades, pause and stop always act on both sources together.
    /// </summary>
    public AudioSource audioPlayer_BGMIntro;
    /// <summary>
    /// Track 0 and track 1 SEs share this source. Track 0 layers one-shots on top of what is
    /// playing, while track 1 replaces the clip.
    /// </summary>
    public AudioSource audioPlayer_SE01;
    public AudioSource audioPlayer_SE02;
    /// <summary>
    /// Track 3 SE source. Ducking of the BGM lasts while this source is still playing after
    /// Audio_PlaySE started it.
    /// </summary>
    public AudioSource audioPlayer_SE03;
    public AudioSource audioPlayer_VOICE;
    /// <summary>
    /// Chosen by sourceType in Audio_PlayVoiceSystem (1 = left, 2 = right, 3 = echo) or by the
    /// sourceType column of a systemVoiceData row.
    /// </summary>
    public AudioSource audioPlayer_VOICEBATTLELEFT;
    public AudioSource audioPlayer_VOICEBATTLERIGHT;
    public AudioSource audioPlayer_ECHO;
    [SerializeField]
    /// <summary>音源画像ファイル</summary>
    public AudioClip[] audioClip_BGM;
    /// <summary>
    /// Cache of SE clips indexed by SE row number. Initialize fills it, and Audio_PlaySE reloads
    /// any slot that is still null.
    /// </summary>
    public AudioClip[] audioClip_SE;
    /// <summary>
    /// Shared by every voice method, so each voice call overwrites the clip loaded by the previous
    /// one.
    /// </summary>
    public AudioClip audioClip_VOICE;
    /// <summary>BGMデータ管理配列</summary>
    public GameCommon.BGMData[] bgmData;
    public GameCommon.SEData[] seData;
    public GameCommon.SystemVoiceData[] systemVoiceData;
    /// <summary>
    /// Number of rows actually stored by the matching ReadCSVData method. It bounds every loop over
    /// the table.
    /// </summary>
    public int bgmDataCount;
    public int seDataCount;
    public int systemVoiceDataCount;
    #endregion
    #region #1 プログラム作成エリア …手動作成領域

    //再生中の番号
    public int bgmNumber;
    public int seNumber;
    public int voiceNumber;

    // ボリューム（減衰値）
    public float volumeValueBGM;
    public float volumeValueSE;
    public float volumeValueVOICE;

    // SE演出管理用
    public float[] se_timer;
    /// <summary>
    /// Set to false when an SE plays and back to true at the start of the next Update. An SE
    /// therefore plays at most once per frame, even when its interval is zero.
    /// </summary>
    public bool[] se_flag;
    /// <summary>
    /// Holds 1 while a track 3 SE keeps the BGM ducked. Update clears it and restores the BGM level
    /// once audioPlayer_SE03 stops.
    /// </summary>
    public int duckingFlagSE = 0;

    // FADE演出管理用
    public float fadeTime;
    public float fadeTimeCount;
    /// <summary>
    /// BGM source volume captured when a fade starts. Fades scale toward or from this value and
    /// write it back when they end, so after a fade-out the sources are back at their starting
    /// volume.
    /// </summary>
    public float fadeVolume;
    public int fadeMode;        // 0=nofade 1=fadein 2=fadeout
    /// <summary>
    /// BGM number to start when a fade-out ends, or -1 for none.
    /// </summary>
    public int fadeReservedBGM;

    // 解析データ格納管理用
    public float[] waveData;

    /// <summary>
    /// When non-zero, Audio_PlaySE logs the SE number and pauses the editor through Debug.Break.
    /// </summary>
    public int Se_DebugBreak_Flag;
    #endregion

    #region #2 csv_Remake_付属ｸﾗｽ
    //読み込み関連関数一覧.
    public int CheckCSVParam(string param, List<string> enumdata)
    {
        // Returns the index of param in enumdata, taking the first match when a value appears
        // twice. It returns -1 for an empty string, a single dash-like or space placeholder, or no
        // match. For example, "ON" in [OFF, ON] gives 1. A null param throws at the Length check.
        int i, end;
        int ret = -1;

        if (param.Length <= 0)
        {
            return ret;
        }

        //除外条件
        if (param == "-" || param == "－" || param == "―" || param == "‐" || param == "ー" || param == " " || param == "　")
        {
            return ret;
        }

        end = enumdata.Count;
        for (i = 0; i < end; i++)
        {
            if (enumdata[i] != param)
            {
                continue;
            }
            ret = i;
            break;
        }
        return ret;
    }

    /// <summary>
    /// Loads the text asset at path from Resources, fills bgmData from the rows between a START
    /// header line and an END line, and returns the number of rows stored. An optional section
    /// starting at an ENUMTOP line, before START, defines per-column value lists. Each data row
    /// holds the name in column 1, the loop word in column 2, and then six intro/loop filename
    /// pairs in columns 3 to 14, one pair per BGM type.
    /// </summary>
    public int ReadCSVDataBGM(string path)
    {
        int i, index, message_count, index_alljoin_start, count_param, count_enumlist, count_selflist;
        int count_line;
        int enummagic;

        List<string> param_name;

        // RemoveEmptyEntries drops blank lines and empty cells, so an empty cell shifts every
        // later cell one column left. Each row therefore needs every cell filled.
        var options = StringSplitOptions.RemoveEmptyEntries;
        // Resources.Load gives null for a missing asset, and the as-cast gives null for a non-text
        // asset. In either case csvFile.text throws.
        TextAsset csvFile = Resources.Load(path) as TextAsset;
        string[] csvLines = csvFile.text.Split(new Char[] { '\r', '\n' }, options);
        char[] delimiter = new char[] { ',' };

        List<string>[] param_enum;
        int[] param_enum_count;

        count_line = csvLines.Length;

        //CSVを読み込んで、START～ENDの行数(csv_file_line)を求めて、保持する.
        count_param = 0;
        bgmDataCount = 0;

        message_count = 0;
        index_alljoin_start = 0;
        // First pass: finds the first START line (START, start or Start) and records its index and
        // cell count. It then counts each following line with at least one cell as a data row, up
        // to END or the end of the file.
        for (i = 0; i < count_line; ++i)
        {
            List<string> components = csvLines[i].Split(delimiter, options).ToList();

            if (components.Count == 0)
            {
                continue;
            }

            if (message_count == 0)
            {
                if (components[0] == "START" || components[0] == "start" || components[0] == "Start")
                {
                    message_count = 1;
                    index_alljoin_start = i;
                    // count_param is the number of cells on the START line, and it sizes the
                    // per-column enum lists.
                    count_param = csvLines[i].Split(delimiter, options).Length;
                }
                else
                {
                }
            }
            else
            {
                if (components[0] == "END" || components[0] == "end" || components[0] == "End")
                {
                    break;
                }
                bgmDataCount++;
            }
        }
        // Array sized from the counted rows. The filling loop below lowers bgmDataCount to the
        // rows it actually stores.
        bgmData = new GameCommon.BGMData[bgmDataCount];

        //ENUM解析準備
        param_name = new List<string>();
        param_enum = new List<string>[count_param];
        param_enum_count = new int[count_param];

        //param_txtの一行目の全項目を取得する（パラメータ名を代入）
        string[] firstLine = csvLines[index_alljoin_start].Split(delimiter, options);

        // param_name[i] holds the i-th header cell, and param_enum[i] will hold the allowed values
        // for column i, in order.
        for (i = 0; i < count_param; i++)
        {
            string content = firstLine[i];
            param_name.Add(content);
            param_enum[i] = new List<string>();
            param_enum_count[i] = 0;
        }

        //enumlist作成
        enummagic = -1;
        // Finds the first ENUMTOP line. The enum section runs from that line up to the START line.
        for (i = 0; i < count_line; ++i)
        {
            string[] content = csvLines[i].Split(delimiter, options);
            List<string> components = content.ToList();

            if (components.Count == 0)
            {
                continue;
            }
            if (components[0] != "ENUMTOP")
            {
                continue;
            }
            enummagic = i;
            break;
        }

        // An ENUMTOP on the very first line (index 0) is treated here the same as having no
        // ENUMTOP, and no enum lists are built.
        if (enummagic > 0)
        {
            for (i = 0; i < count_param; i++)
            {
                // For each column, scans the whole enum section and appends values from every ENUM
                // or SELFLIST line whose second cell names that column. Several matching lines add
                // up into one list.
                for (index = enummagic; index < index_alljoin_start; index++)
                {
                    string[] content = csvLines[index].Split(delimiter, options);
                    List<string> components = content.ToList();

                    if (components.Count == 0)
                    {
                        continue;
                    }
                    if (components[0] == "START" || components[0] == "start" || components[0] == "Start")
                    {
                        break;
                    }
                    if (components[0] != "ENUM" && components[0] != "SELFLIST" && components[0] != "STRING")
                    {
                        continue;
                    }

                    if (param_name[i] != components[1])
                    {
                        continue;
                    }

                    // An ENUM line, written as ENUM,<column>,v0,v1,..., appends v0, v1 and so on
                    // in order. A value's position becomes the number CheckCSVParam returns, so
                    // ENUM,<column>,OFF,ON makes OFF 0 and ON 1.
                    if (components[0] == "ENUM")
                    {
                        count_enumlist = csvLines[index].Split(delimiter, options).Length;
                        // The two leading cells (the keyword and the column name) are not values.
                        count_enumlist -= 2;

                        for (count_selflist = 0; count_selflist < count_enumlist; count_selflist++)
                        {
                            param_enum[i].Add(components[2 + count_selflist]);
                            param_enum_count[i]++;
                        }
                    }
                    else if (components[0] == "SELFLIST")
                    {
                        // 指定されたカラム名と一致するカラムを探す
                        int column_index = 0;
                        // A SELFLIST line, written as SELFLIST,<column>,<source>, takes its values
                        // from column <source> of each data row, so a value maps to its row
                        // position. If <source> names no header cell, column 0 is used.
                        for (count_selflist = 0; count_selflist < count_param; count_selflist++)
                        {
                            if (param_name[count_selflist] != components[2])
                            {
                                continue;
                            }
                            column_index = count_selflist;
                            break;
                        }

                        for (count_selflist = 0; count_selflist < bgmDataCount; count_selflist++)
                        {
                            content = csvLines[index_alljoin_start + count_selflist + 1].Split(delimiter, options);
                            components = content.ToList();

                            if (components.Count == 0)
                            {
                                continue;
                            }

                            param_enum[i].Add(components[column_index]);
                            param_enum_count[i]++;
                        }
                    }
                    else
                    {
                        // A STRING line sets the column's counter to -1 and adds no values, so
                        // CheckCSVParam on that column returns -1.
                        param_enum_count[i] = -1;
                    }
                }
            }
        }

        int ptr = 0;
        for (index = 0; index < bgmDataCount; index++)
        {
            //1行分をコンポーネントにセットする（カンマ区切り）
            string[] content = csvLines[index_alljoin_start + index + 1].Split(delimiter, options);
            List<string> components = content.ToList();

            if (components.Count == 0)
            {
                continue;
            }

            // Stops early at an END line.
            if (components[0] == "END" || components[0] == "end" || components[0] == "End")
            {
                break;
            }

            bgmData[ptr] = new GameCommon.BGMData();
            // Column 2 is looked up in its enum list. A result of 0 turns looping off in
            // Audio_PlayBGM; any other value, including -1 for an unlisted word, turns looping on.
            bgmData[ptr].loopFlag = CheckCSVParam(components[2], param_enum[2]);

            for (i = 0; i < 6; i++)
            {
                // Column 3+2i is the intro file for BGM type i, and column 4+2i is the loop file.
                // For example, type 2 reads columns 7 and 8. A dash, "なし" or "無し" stores an empty
                // intro, and Audio_PlayBGM then plays the loop alone.
                if (components[3 + i * 2] == "-" || components[3 + i * 2] == "－" || components[3 + i * 2] == "なし" || components[3 + i * 2] == "無し")
                { bgmData[ptr].filename_intro[i] = string.Empty; }
                else
                { bgmData[ptr].filename_intro[i] = components[3 + i * 2]; }

                bgmData[ptr].filename_loop[i] = components[4 + i * 2];
            }
            // Column 1 of the same line becomes the name; the line is split again here.
            bgmData[ptr].name = csvLines[index_alljoin_start + index + 1].Split(delimiter, options)[1];
            ptr++;
        }
        // Lowered to the rows actually stored. Playback code uses this count as the bound for
        // bgmData.
        bgmDataCount = ptr;

        return bgmDataCount;
    }

    /// <summary>
    /// Runs the same passes as ReadCSVDataBGM over the file at path and fills seData, returning the
    /// rows stored. Each row gives the filename in column 2, the volume in column 3, a track word
    /// in column 4 (matched against that column's enum list) and the repeat interval in seconds in
    /// column 5.
    /// </summary>
    public int ReadCSVDataSE(string path)
    {
        int i, index, message_count, index_alljoin_start, count_param, count_enumlist, count_selflist;
        int count_line;
        int enummagic;

        List<string> param_name;

        var options = StringSplitOptions.RemoveEmptyEntries;
        TextAsset csvFile = Resources.Load(path) as TextAsset;
        string[] csvLines = csvFile.text.Split(new Char[] { '\r', '\n' }, options);
        char[] delimiter = new char[] { ',' };

        List<string>[] param_enum;
        int[] param_enum_count;

        count_line = csvLines.Length;

        //CSVを読み込んで、START～ENDの行数(csv_file_line)を求めて、保持する.
        count_param = 0;
        seDataCount = 0;

        message_count = 0;
        index_alljoin_start = 0;
        for (i = 0; i < count_line; ++i)
        {
            List<string> components = csvLines[i].Split(delimiter, options).ToList();

            if (components.Count == 0)
            {
                continue;
            }

            if (message_count == 0)
            {
                if (components[0] == "START" || components[0] == "start" || components[0] == "Start")
                {
                    message_count = 1;
                    index_alljoin_start = i;
                    count_param = csvLines[i].Split(delimiter, options).Length;
                }
                else
                {
                }
            }
            else
            {
                if (components[0] == "END" || components[0] == "end" || components[0] == "End")
                {
                    break;
                }
                seDataCount++;
            }
        }
        seData = new GameCommon.SEData[seDataCount];

        //ENUM解析準備
        param_name = new List<string>();
        param_enum = new List<string>[count_param];
        param_enum_count = new int[count_param];

        //param_txtの一行目の全項目を取得する（パラメータ名を代入）
        string[] firstLine = csvLines[index_alljoin_start].Split(delimiter, options);

        for (i = 0; i < count_param; i++)
        {
            string content = firstLine[i];
            param_name.Add(content);
            param_enum[i] = new List<string>();
            param_enum_count[i] = 0;
        }

        //enumlist作成
        enummagic = -1;
        for (i = 0; i < count_line; ++i)
        {
            string[] content = csvLines[i].Split(delimiter, options);
            List<string> components = content.ToList();

            if (components.Count == 0)
            {
                continue;
            }
            if (components[0] != "ENUMTOP")
            {
                continue;
            }
            enummagic = i;
            break;
        }

        // As in the BGM reader, an ENUMTOP on the first line is treated as absent.
        if (enummagic > 0)
        {
            for (i = 0; i < count_param; i++)
            {
                for (index = enummagic; index < index_alljoin_start; index++)
                {
                    string[] content = csvLines[index].Split(delimiter, options);
                    List<string> components = content.ToList();

                    if (components.Count == 0)
                    {
                        continue;
                    }
                    if (components[0] == "START" || components[0] == "start" || components[0] == "Start")
                    {
                        break;
                    }
                    if (components[0] != "ENUM" && components[0] != "SELFLIST" && components[0] != "STRING")
                    {
                        continue;
                    }

                    if (param_name[i] != components[1])
                    {
                        continue;
                    }

                    if (components[0] == "ENUM")
                    {
                        count_enumlist = csvLines[index].Split(delimiter, options).Length;
                        count_enumlist -= 2;

                        for (count_selflist = 0; count_selflist < count_enumlist; count_selflist++)
                        {
                            param_enum[i].Add(components[2 + count_selflist]);
                            param_enum_count[i]++;
                        }
                    }
                    else if (components[0] == "SELFLIST")
                    {
                        // 指定されたカラム名と一致するカラムを探す
                        int column_index = 0;
                        for (count_selflist = 0; count_selflist < count_param; count_selflist++)
                        {
                            if (param_name[count_selflist] != components[2])
                            {
                                continue;
                            }
                            column_index = count_selflist;
                            break;
                        }

                        for (count_selflist = 0; count_selflist < seDataCount; count_selflist++)
                        {
                            content = csvLines[index_alljoin_start + count_selflist + 1].Split(delimiter, options);
                            components = content.ToList();

                            if (components.Count == 0)
                            {
                                continue;
                            }

                            param_enum[i].Add(components[column_index]);
                            param_enum_count[i]++;
                        }
                    }
                    else
                    {
                        param_enum_count[i] = -1;
                    }
                }
            }
        }

        int ptr = 0;
        for (index = 0; index < seDataCount; index++)
        {
            //1行分をコンポーネントにセットする（カンマ区切り）
            string[] content = csvLines[index_alljoin_start + index + 1].Split(delimiter, options);
            List<string> components = content.ToList();

            if (components.Count == 0)
            {
                continue;
            }

            if (components[0] == "END" || components[0] == "end" || components[0] == "End")
            {
                break;
            }

            seData[ptr] = new GameCommon.SEData();
            // trackNumber selects the output source in Audio_PlaySE. An unlisted word gives -1,
            // which matches no track there, so the SE is silent but still starts its interval.
            seData[ptr].trackNumber = CheckCSVParam(components[4], param_enum[4]);
            // float.Parse follows the current culture and throws on text that is not a number,
            // which stops the whole load.
            seData[ptr].volume = float.Parse(components[3]);
            seData[ptr].interval = float.Parse(components[5]);
            seData[ptr].filename = components[2];
            ptr++;
        }
        seDataCount = ptr;

        return seDataCount;
    }


    /// <summary>
    /// Runs the same passes again over the file at path and fills systemVoiceData, returning the
    /// rows stored. Columns 2 to 5 are four candidate filenames that Audio_PlaySystemVoice tries in
    /// order. Column 6 is a word from that column's enum list that names the output source.
    /// </summary>
    public int ReadCSVDataSystemVoice(string path)
    {
        int i, index, message_count, index_alljoin_start, count_param, count_enumlist, count_selflist;
        int count_line;
        int enummagic;

        List<string> param_name;

        var options = StringSplitOptions.RemoveEmptyEntries;
        TextAsset csvFile = Resources.Load(path) as TextAsset;
        string[] csvLines = csvFile.text.Split(new Char[] { '\r', '\n' }, options);
        char[] delimiter = new char[] { ',' };

        List<string>[] param_enum;
        int[] param_enum_count;

        count_line = csvLines.Length;

        //CSVを読み込んで、START～ENDの行数(csv_file_line)を求めて、保持する.
        count_param = 0;
        systemVoiceDataCount = 0;

        message_count = 0;
        index_alljoin_start = 0;
        for (i = 0; i < count_line; ++i)
        {
            List<string> components = csvLines[i].Split(delimiter, options).ToList();

            if (components.Count == 0)
            {
                continue;
            }

            if (message_count == 0)
            {
                if (components[0] == "START" || components[0] == "start" || components[0] == "Start")
                {
                    message_count = 1;
                    index_alljoin_start = i;
                    count_param = csvLines[i].Split(delimiter, options).Length;
                }
                else
                {
                }
            }
            else
            {
                if (components[0] == "END" || components[0] == "end" || components[0] == "End")
                {
                    break;
                }
                systemVoiceDataCount++;
            }
        }
        systemVoiceData = new GameCommon.SystemVoiceData[systemVoiceDataCount];

        //ENUM解析準備
        param_name = new List<string>();
        param_enum = new List<string>[count_param];
        param_enum_count = new int[count_param];

        //param_txtの一行目の全項目を取得する（パラメータ名を代入）
        string[] firstLine = csvLines[index_alljoin_start].Split(delimiter, options);

        for (i = 0; i < count_param; i++)
        {
            string content = firstLine[i];
            param_name.Add(content);
            param_enum[i] = new List<string>();
            param_enum_count[i] = 0;
        }

        //enumlist作成
        enummagic = -1;
        for (i = 0; i < count_line; ++i)
        {
            string[] content = csvLines[i].Split(delimiter, options);
            List<string> components = content.ToList();

            if (components.Count == 0)
            {
                continue;
            }
            if (components[0] != "ENUMTOP")
            {
                continue;
            }
            enummagic = i;
            break;
        }

        // Unlike the BGM and SE readers, this check accepts an ENUMTOP found on the first line.
        if (enummagic >= 0)
        {
            for (i = 0; i < count_param; i++)
            {
                for (index = enummagic; index < index_alljoin_start; index++)
                {
                    string[] content = csvLines[index].Split(delimiter, options);
                    List<string> components = content.ToList();

                    if (components.Count == 0)
                    {
                        continue;
                    }
                    if (components[0] == "START" || components[0] == "start" || components[0] == "Start")
                    {
                        break;
                    }
                    if (components[0] != "ENUM" && components[0] != "SELFLIST" && components[0] != "STRING")
                    {
                        continue;
                    }

                    if (param_name[i] != components[1])
                    {
                        continue;
                    }

                    if (components[0] == "ENUM")
                    {
                        // Logs the ENUMTOP line index each time an ENUM line matches a column.
                        Debug.Log("ENUM" + enummagic);
                        count_enumlist = csvLines[index].Split(delimiter, options).Length;
                        count_enumlist -= 2;

                        for (count_selflist = 0; count_selflist < count_enumlist; count_selflist++)
                        {
                            param_enum[i].Add(components[2 + count_selflist]);
                            param_enum_count[i]++;
                        }
                    }
                    else if (components[0] == "SELFLIST")
                    {
                        // 指定されたカラム名と一致するカラムを探す
                        int column_index = 0;
                        for (count_selflist = 0; count_selflist < count_param; count_selflist++)
                        {
                            if (param_name[count_selflist] != components[2])
                            {
                                continue;
                            }
                            column_index = count_selflist;
                            break;
                        }

                        for (count_selflist = 0; count_selflist < systemVoiceDataCount; count_selflist++)
                        {
                            content = csvLines[index_alljoin_start + count_selflist + 1].Split(delimiter, options);
                            components = content.ToList();

                            if (components.Count == 0)
                            {
                                continue;
                            }

                            param_enum[i].Add(components[column_index]);
                            param_enum_count[i]++;
                        }
                    }
                    else
                    {
                        param_enum_count[i] = -1;
                    }
                }
            }
        }

        int ptr = 0;
        for (index = 0; index < systemVoiceDataCount; index++)
        {
            //1行分をコンポーネントにセットする（カンマ区切り）
            string[] content = csvLines[index_alljoin_start + index + 1].Split(delimiter, options);
            List<string> components = content.ToList();

            if (components.Count == 0)
            {
                continue;
            }

            if (components[0] == "END" || components[0] == "end" || components[0] == "End")
            {
                break;
            }
            systemVoiceData[ptr] = new GameCommon.SystemVoiceData();
            // Index into column 6's enum list. Audio_PlaySystemVoice maps 0 to 4 to sources and
            // keeps the main voice source for -1 or any other value.
            systemVoiceData[ptr].sourceType = CheckCSVParam(components[6], param_enum[6]);
            // All four filename cells must be present; because empty cells are dropped by the
            // split, a missing one shifts the columns.
            systemVoiceData[ptr].filename[0] = components[2];
            systemVoiceData[ptr].filename[1] = components[3];
            systemVoiceData[ptr].filename[2] = components[4];
            systemVoiceData[ptr].filename[3] = components[5];
            ptr++;
        }
        systemVoiceDataCount = ptr;

        return systemVoiceDataCount;
    }
    #endregion

    #region #3 再生関連メソッド
    //メソッド（マスター音量 data=0～5）
    public void Audio_VolumeMaster(int data)
    {
        // Maps level 0 to 5 onto decibels: 0 gives -80 (mute), then -24, -18, -12, -6 and 0. Any
        // other level leaves value at +1.
        float value = 1.0f;

        if (data == 0) { value = -80; }
        if (data == 1) { value = -24.0f; }
        if (data == 2) { value = -18.0f; }
        if (data == 3) { value = -12.0f; }
        if (data == 4) { value = -6.0f; }
        if (data == 5) { value = 0.0f; }

        volumeValueBGM = value;
        // MasterVolume must be an exposed parameter on audioMixer. If it is not, SetFloat returns
        // false and nothing changes.
        audioMixer.SetFloat("MasterVolume", value);
    }

    //メソッド（BGM音量 data=0～5）
    public void Audio_VolumeBGM(int data)
    {
        // The BGM scale sits one step lower than the SE and voice scales. Level 5 is -6 dB and
        // level 1 is -40 dB.
        float value = 1.0f;

        if (data == 0) { value = -80; }
        if (data == 1) { value = -40.0f; }
        if (data == 2) { value = -24.0f; }
        if (data == 3) { value = -18.0f; }
        if (data == 4) { value = -12.0f; }
        if (data == 5) { value = -6.0f; }

        volumeValueBGM = value;
        audioMixer.SetFloat("BGMVolume", value);
    }

    //メソッド（BGMフェードアウト再生,単位秒）
    public void Audio_FadeOutBGM(float time)
    {
        // Returns without change while any fade is running, so the running fade keeps its length
        // and start volume.
        if (fadeMode != 0) { return; }

        Debug.Log("[ ■■■■■ Audio_FadeOutBGM ] time = " + time);

        // Update adds frame time to fadeTimeCount and lowers both BGM sources from fadeVolume to 0
        // over time seconds. It then writes fadeVolume back and starts fadeReservedBGM if that is
        // set.
        fadeTime = time;
        fadeTimeCount = 0;
        fadeVolume = audioPlayer_BGM.volume;
        fadeMode = 2;
    }

    //メソッド（BGMフェードイン再生,単位秒）
    public void Audio_FadeInBGM(float time)
    {
        // Ignored while another fade is running, as with the fade-out.
        if (fadeMode != 0) { return; }

        Debug.Log("[ ■■■■■ Audio_FadeInBGM ] time = " + time);

        fadeTime = time;
        fadeTimeCount = 0;
        // Update raises both BGM sources from 0 to the volume captured here, so the caller starts
        // playback first and then calls this method.
        fadeVolume = audioPlayer_BGM.volume;
        fadeMode = 1;
    }

    //メソッド（BGMダッキング用 SEの為に音量下制御 data=0～5）
    public void Audio_VolumeBGM_Ducking(int data)
    {
        // Uses the same steps as Audio_VolumeBGM, but 6 dB lower. For example, level 3 gives -24
        // instead of -18, while level 0 stays at -80. Out-of-range levels give +1.
        float value = 1.0f;
        float adjust = 6.0f;

        if (data == 0) { value = -80; }
        if (data == 1) { value = -40.0f - adjust; }
        if (data == 2) { value = -24.0f - adjust; }
        if (data == 3) { value = -18.0f - adjust; }
        if (data == 4) { value = -12.0f - adjust; }
        if (data == 5) { value = -6.0f - adjust; }

        volumeValueBGM = value;
        audioMixer.SetFloat("BGMVolume", value);
    }

    //メソッド（SE音量 data=0～5）
    public void Audio_VolumeSE(int data)
    {
        // SE scale, the same as the master scale: 0 = -80, then -24 up to 0 dB at level 5.
        float value = 1.0f;

        if (data == 0) { value = -80; }
        if (data == 1) { value = -24.0f; }
        if (data == 2) { value = -18.0f; }
        if (data == 3) { value = -12.0f; }
        if (data == 4) { value = -6.0f; }
        if (data == 5) { value = 0.0f; }

        volumeValueSE = value;
        audioMixer.SetFloat("SEVolume", value);
    }

    //メソッド（VOICE音量 data=0～5）
    public void Audio_VolumeVOICE(int data)
    {
        // Voice scale, also -80 and then -24 up to 0 dB.
        float value = 1.0f;

        if (data == 0) { value = -80; }
        if (data == 1) { value = -24.0f; }
        if (data == 2) { value = -18.0f; }
        if (data == 3) { value = -12.0f; }
        if (data == 4) { value = -6.0f; }
        if (data == 5) { value = 0.0f; }

        volumeValueVOICE = value;
        audioMixer.SetFloat("VOICEVolume", value);
    }

    //メソッド（ボイス再生）
    public void Audio_PlayVoice(string voicename, int flag = 0)
    {
        // Stops the current voice first, so a single plain voice at a time plays on
        // audioPlayer_VOICE.
        Audio_StopVoice();
        string directory_path = "voice/";

        // With flag 0, the subfolder is the first nine characters of voicename, and Substring
        // throws if the name is shorter. Flag 1 uses the lusiris_question folder. Any other flag
        // loads directly from voice/.
        if (flag == 0) { directory_path += voicename.Substring(0, 9) + "/"; }
        if (flag == 1) { directory_path += "lusiris_question/"; }

        audioClip_VOICE = Resources.Load(directory_path + voicename) as AudioClip;

        if (audioClip_VOICE != null)
        {
            audioPlayer_VOICE.clip = audioClip_VOICE;
            // Scheduling at the current DSP time starts playback at once. A missing clip leaves
            // the voice stopped without any message.
            audioPlayer_VOICE.PlayScheduled(AudioSettings.dspTime);
        }
    }
    //メソッド（ボイス停止）
    public void Audio_StopVoice()
    {
        audioPlayer_VOICE.Stop();
    }
    //メソッド（同ボイス再生中か）
    public bool Audio_CheckVoicePlaying()
    {
        return (Is_Audio_PlayVoice());
    }
    public bool Is_Audio_PlayVoice()
    {
        return (audioPlayer_VOICE.isPlaying);
    }

    /// <summary>
    /// Looks in Resources under voicesys/ first, then in the system-voice asset bundle at
    /// assets/voicesys/&lt;name&gt;.ogg.
    /// </summary>
    public void Audio_PlayVoiceSystem(string voicename, int sourceType = 0, int oneShot = 0)
    {
        string directory_path;
        AudioSource audio = audioPlayer_VOICE;
        directory_path = "voicesys/";

        // sourceType 0, or any value other than 1 to 3, keeps the main voice source.
        switch (sourceType)
        {
            case 1: audio = audioPlayer_VOICEBATTLELEFT; break;
            case 2: audio = audioPlayer_VOICEBATTLERIGHT; break;
            case 3: audio = audioPlayer_ECHO; break;
        }

        audioClip_VOICE = Resources.Load(directory_path + voicename) as AudioClip;
        if (audioClip_VOICE == null)
        {
            AssetBundle assetbundle = StWork.assetBundlesCTRL.GetAssetBundle_Sound_SystemVoice();
            if (assetbundle != null)
            {
                audioClip_VOICE = assetbundle.LoadAsset<AudioClip>("assets/" + "voicesys/" + voicename + ".ogg");
            }
            if (audioClip_VOICE != null)
            {
                Debug.Log("ok voicename = " + voicename);
            }
            else
            {
                Debug.Log("ng voicename = " + voicename);
            }
        }

        if (audioClip_VOICE != null)
        {
            // A non-zero oneShot layers the clip without replacing the source's clip. Zero sets
            // the clip and restarts the source, which cuts off what it was playing.
            if (oneShot != 0)
            {
                audio.PlayOneShot(audioClip_VOICE);
            }
            else
            {
                audio.clip = audioClip_VOICE;
                audio.PlayScheduled(AudioSettings.dspTime);
            }
        }
    }

    //メソッド（システムボイスを再生）
    public void Audio_PlaySystemVoice(int characterID, int voiceIndex, int sourceType = 0)
    {
        AssetBundle assetbundle;
        string directory_path, character_path;
        AudioSource audio = audioPlayer_VOICE;
        int i;

        // voiceIndex must be a row read by ReadCSVDataSystemVoice; values out of range return
        // without sound.
        if (voiceIndex < 0) { return; }
        if (voiceIndex >= systemVoiceDataCount) { return; }

        // A row with sourceType 1 lets the caller's sourceType choose the left (1) or right (2)
        // battle source, and otherwise uses the main source. Row types 2, 3 and 4 force left,
        // right and echo.
        switch (systemVoiceData[voiceIndex].sourceType)
        {
            case 0: audio = audioPlayer_VOICE; break;
            case 1:
                switch (sourceType)
                {
                    case 1:
                        audio = audioPlayer_VOICEBATTLELEFT;
                        break;
                    case 2:
                        audio = audioPlayer_VOICEBATTLERIGHT;
                        break;
                }
                break;
            case 2: audio = audioPlayer_VOICEBATTLELEFT; break;
            case 3: audio = audioPlayer_VOICEBATTLERIGHT; break;
            case 4: audio = audioPlayer_ECHO; break;
            default: break;
        }

        assetbundle = StWork.assetBundlesCTRL.GetAssetBundle_Sound_SystemVoice();
        directory_path = "voicesys/";
        // The character folder is the id padded to three digits, so 7 gives "007".
        character_path = characterID.ToString("D" + 3);
        if (characterID < 0) { return; }
        audioClip_VOICE = null;
        // Tries the row's four filenames in order, each first from Resources and then from the
        // bundle, and stops at the first clip found. For example, if only filename[2] exists, both
        // places are tried for filenames 0 and 1 first.
        for (i = 0; i < 4; i++)
        {
            if (audioClip_VOICE == null)
            {
                audioClip_VOICE = Resources.Load(directory_path + character_path + "/" + systemVoiceData[voiceIndex].filename[i]) as AudioClip;
            }
            if (audioClip_VOICE == null && assetbundle != null)
            {
                audioClip_VOICE = assetbundle.LoadAsset<AudioClip>("assets/" + directory_path + character_path + "/" + systemVoiceData[voiceIndex].filename[i] + ".ogg");
            }
            if (audioClip_VOICE != null)
            {
                break;
            }
        }

        if (audioClip_VOICE != null)
        {
            // Always played as a one-shot, so system voices on the same source overlap instead of
            // replacing each other.
            audio.PlayOneShot(audioClip_VOICE);
        }
        else
        {
            Debug.Log("err audioClip_VOICE = null characterID=" + characterID + " systemVoiceData[" + voiceIndex + "].filename[0]=" + systemVoiceData[voiceIndex].filename[0]);
        }
    }



    //メソッド（SE再生 0～）
    public void Audio_PlaySE(int num)
    {
        if (Se_DebugBreak_Flag != 0)
        {
            Debug.Log("Audio_PlaySE num=" + num);
            Debug.Break();
        }
        //再生間隔をあける為に間隔チェックを追加
        if (se_flag[num] == false) { return; }
        // The SE is refused when it already played this frame (se_flag is false) or its interval
        // timer is still running. num must be a valid seData index, or these array reads throw.
        if (se_timer[num] > 0) { return; }

        // Reloads from Resources when the cached slot is null, for example after a failed preload
        // in Initialize.
        if (audioClip_SE[num] == null)
        {
            audioClip_SE[num] = Resources.Load("sound/SE/" + seData[num].filename) as AudioClip;
        }

        //一定間隔中はSEの再生を抑止
        se_timer[num] = seData[num].interval;
        // The timer and flag are set before the track switch, so the interval applies even when
        // the track matches no case.
        se_flag[num] = false;


        switch (seData[num].trackNumber)
        {
            // Track 0 layers a one-shot at the row's volume on SE01. The CSV volume is applied
            // only on tracks 0 and 3.
            case 0:
                //BGM（ミキサに出力されない）
                audioPlayer_SE01.PlayOneShot(audioClip_SE[num], seData[num].volume);
                break;
            // Tracks 1 and 2 replace the source's clip, so a new SE on the same track cuts off the
            // previous one.
            case 1:
                //SE_01
                audioPlayer_SE01.clip = audioClip_SE[num];
                audioPlayer_SE01.PlayScheduled(AudioSettings.dspTime);
                break;
            case 2:
                //SE_02
                audioPlayer_SE02.clip = audioClip_SE[num];
                audioPlayer_SE02.PlayScheduled(AudioSettings.dspTime);
                break;
            // Track 3 plays on SE03 and ducks the BGM. The six BGM_BGMTYPE_SAMPLE numbers mute the
            // BGM (level 0); any other SE drops it 6 dB below the saved BGM level. Update restores
            // the level once SE03 stops.
            case 3:
                //SE_ドラム(ミキサに出力されない)
                audioPlayer_SE03.PlayOneShot(audioClip_SE[num], seData[num].volume);
                //SEの再生に割り込んでBGMの音量制御
                duckingFlagSE = 1;

                //視聴専用部屋ＳＥ関連はダッキング制御無し
                if (num == StSound.BGM_BGMTYPE_SAMPLE00)
                { Audio_VolumeBGM_Ducking(0); }
                else if (num == StSound.BGM_BGMTYPE_SAMPLE01)
                { Audio_VolumeBGM_Ducking(0); }
                else if (num == StSound.BGM_BGMTYPE_SAMPLE02)
                { Audio_VolumeBGM_Ducking(0); }
                else if (num == StSound.BGM_BGMTYPE_SAMPLE03)
                { Audio_VolumeBGM_Ducking(0); }
                else if (num == StSound.BGM_BGMTYPE_SAMPLE04)
                { Audio_VolumeBGM_Ducking(0); }
                else if (num == StSound.BGM_BGMTYPE_SAMPLE05)
                { Audio_VolumeBGM_Ducking(0); }
                else
                { Audio_VolumeBGM_Ducking(StWork.systemSaveData.config_BGMVolume); }
                break;
            default: break;
        }
    }

    //メソッド（SE停止）
    public void Audio_StopSE(int track)
    {
        // Tracks 0 and 1 share SE01, so stopping either one stops both. Other track numbers do
        // nothing.
        if (track == 0)
        {
            audioPlayer_SE01.Stop();
        }
        if (track == 1)
        {
            audioPlayer_SE01.Stop();
        }
        if (track == 2)
        {
            audioPlayer_SE02.Stop();
        }
        if (track == 3)
        {
            audioPlayer_SE03.Stop();
        }
    }

    //メソッド（BGM再生）
    public void Audio_PlayBGM(int num)
    {
        if (bgmNumber == num) { return; }

        // The default call uses fade mode 2: fade out what is playing, or start at once if nothing
        // is playing.
        Audio_PlayBGM(num, 2);
    }
    public void Audio_PlayBGM(int num, int fade)
    {
        if (bgmNumber == num) { return; }
        int flag = 0;
        if (audioPlayer_BGM.isPlaying)
        {
            flag = 1;
        }
        if (audioPlayer_BGMIntro.isPlaying)
        {
            flag = 1;
        }


        // Fade 0, or fade 2 with nothing playing, starts num after a 0.3 s delay. Fade 2 with BGM
        // playing fades out over 1 s and leaves num for Update to start. Fade 1 restores the saved
        // BGM level, starts num and fades it in over 1 s. Any other value does nothing.
        if (fade == 0 || (fade == 2 && flag == 0))
        {
            Audio_PlayBGM(num, 0.3f);
        }
        else if (fade == 2)
        {
            duckingFlagSE = 0;
            Audio_FadeOutBGM(1.0f);
            // Set even when Audio_FadeOutBGM ignored the call because a fade was running. The next
            // fade-out to finish will then start this number.
            fadeReservedBGM = num;
        }
        else if (fade == 1)
        {
            duckingFlagSE = 0;
            Audio_VolumeBGM(StWork.systemSaveData.config_BGMVolume);
            Audio_PlayBGM(num, 0.3f);
            Audio_FadeInBGM(1.0f);
        }
        return;
    }
    public void Audio_PlayBGM(int num, float delay)
    {
        if (bgmNumber == num) { return; }

        // offsetflag 1 is passed on; the four-argument overload does not read it.
        Audio_PlayBGM(num, delay, 1);
    }

    public void Audio_PlayBGM(int num, float delay, int offsetflag)
    {
        string directory_path = "sound/Test_bgm/";


        if (bgmNumber == num) { return; }

        // -1 or below stops all BGM. Otherwise num must be below the number of bgmData rows.
        if (num <= -1)
        {
            Audio_StopBGM();
            return;
        }

        // The current BGM type, config_BGMtype, selects one of the row's six filename pairs. An
        // empty intro name chooses loop-only playback.
        if (bgmData[num].filename_intro[StWork.systemSaveData.config_BGMtype] == string.Empty)
        {
            //intro無し
            bgmNumber = num;
            // The loop clip is cached at slot 2n+1. In this branch it is loaded from Resources
            // only, with no bundle fallback.
            if (audioClip_BGM[bgmNumber * 2 + 1] == null)
            {
                audioClip_BGM[bgmNumber * 2 + 1] = (AudioClip)Resources.Load(directory_path + bgmData[bgmNumber].filename_loop[StWork.systemSaveData.config_BGMtype]);
            }
            audioPlayer_BGM.playOnAwake = false;
            audioPlayer_BGM.clip = audioClip_BGM[bgmNumber * 2 + 1];
            // Starts at once; delay is used only in the intro branch.
            audioPlayer_BGM.PlayScheduled(AudioSettings.dspTime);

            if (bgmData[bgmNumber].loopFlag == 0)
            {
                audioPlayer_BGM.loop = false;
            }
            else
            {
                audioPlayer_BGM.loop = true;
            }

            // Stops any intro left over from the previous BGM.
            audioPlayer_BGMIntro.Stop();
        }
        else
        {

            bgmNumber = num;
            // Clips are looked up in the bundle by bare filename only after Resources fails.
            AssetBundle assetbundle = StWork.assetBundlesCTRL.GetAssetBundle_Sound_BGM();

            if (audioClip_BGM[bgmNumber * 2] == null)
            {
                audioClip_BGM[bgmNumber * 2] = (AudioClip)Resources.Load(directory_path + bgmData[bgmNumber].filename_intro[StWork.systemSaveData.config_BGMtype]);
                if (audioClip_BGM[bgmNumber * 2] == null && assetbundle != null)
                {
                    audioClip_BGM[bgmNumber * 2] = assetbundle.LoadAsset<AudioClip>(bgmData[bgmNumber].filename_intro[StWork.systemSaveData.config_BGMtype]);
                }
            }
            if (audioClip_BGM[bgmNumber * 2 + 1] == null)
            {
                audioClip_BGM[bgmNumber * 2 + 1] = (AudioClip)Resources.Load(directory_path + bgmData[bgmNumber].filename_loop[StWork.systemSaveData.config_BGMtype]);
                if (audioClip_BGM[bgmNumber * 2 + 1] == null && assetbundle != null)
                {
                    audioClip_BGM[bgmNumber * 2 + 1] = assetbundle.LoadAsset<AudioClip>(bgmData[bgmNumber].filename_loop[StWork.systemSaveData.config_BGMtype]);
                }
            }

            audioPlayer_BGMIntro.playOnAwake = false;
            audioPlayer_BGMIntro.loop = false;
            audioPlayer_BGMIntro.clip = audioClip_BGM[bgmNumber * 2];
            // The intro starts delay seconds from now on the DSP clock, and the loop is scheduled
            // for the moment it ends. For example, delay 0.3 with a 12 s intro starts the loop
            // 12.3 s from now, with no gap.
            audioPlayer_BGMIntro.PlayScheduled(AudioSettings.dspTime + delay);

            audioPlayer_BGM.playOnAwake = false;
            audioPlayer_BGM.clip = audioClip_BGM[bgmNumber * 2 + 1];
            // If the intro clip failed to load, intro_length stays 0 and the loop starts after the
            // delay alone.
            float intro_length = 0.0f;
            if (audioClip_BGM[bgmNumber * 2] != null)
            {
                intro_length = audioClip_BGM[bgmNumber * 2].length;
            }

            audioPlayer_BGM.PlayScheduled(AudioSettings.dspTime + delay + intro_length);

            if (bgmData[bgmNumber].loopFlag == 0)
            {
                audioPlayer_BGM.loop = false;
            }
            else
            {
                audioPlayer_BGM.loop = true;
            }
        }
    }

    //メソッド（BGM停止）
    public void Audio_StopBGM()
    {
        // Also clears any BGM reserved for after a fade-out. Setting bgmNumber to -1 lets the next
        // Audio_PlayBGM call go through for any number.
        audioPlayer_BGMIntro.Stop();
        audioPlayer_BGM.Stop();

        bgmNumber = -1;
        fadeReservedBGM = -1;
    }

    //メソッド（BGM一時停止）
    public void Audio_PauseBGM()
    {
        // Pauses both sources so a scheduled loop keeps its place relative to the intro.
        audioPlayer_BGMIntro.Pause();
        audioPlayer_BGM.Pause();
    }

    //メソッド（BGM一時停止解除）
    public void Audio_UnPauseBGM()
    {
        audioPlayer_BGMIntro.UnPause();
        audioPlayer_BGM.UnPause();
    }

    //メソッド（BGM再演奏）
    public void Audio_RePlayBGM()
    {
        // Clearing bgmNumber first gets past the same-number check. The call goes through the
        // default fade mode, so a playing BGM fades out and then restarts from Update.
        int num = bgmNumber;

        bgmNumber = -1;
        Audio_PlayBGM(num);
    }

    //メソッド（BGMDLCフラグ確認）
    public int Audio_CheckBGMDLCFlag(int nowBGMType)
    {
        // Returns the BGM type to use: nowBGMType when it is allowed, otherwise 0. With bootOption
        // 100, only types 0 and 1 pass. Otherwise type 0 always passes, and types 1 to 5 each need
        // their add-content flag to equal 1. Any other value gives 0.
        int nextBGMType = nowBGMType;
        if (StDebug.bootOption == 100)
        {
            switch (nowBGMType)
            {
                case 0: break;
                case 1: break;
                case 2: nextBGMType = 0; break;
                case 3: nextBGMType = 0; break;
                case 4: nextBGMType = 0; break;
                case 5: nextBGMType = 0; break;
                default: nextBGMType = 0; break;
            }
        }
        else
        {
            switch (nowBGMType)
            {
                case 0: break;
                case 1:
                    if (StWork.addContentCTRL.Get_ContentFlag(StWork.ADDCONTENTS_NUM_3_BGM_SFC) != 1)
                    {
                        nextBGMType = 0;
                    }
                    break;
                case 2:
                    if (StWork.addContentCTRL.Get_ContentFlag(StWork.ADDCONTENTS_NUM_4_BGM_SS) != 1)
                    {
                        nextBGMType = 0;
                    }
                    break;
                case 3:
                    if (StWork.addContentCTRL.Get_ContentFlag(StWork.ADDCONTENTS_NUM_5_BGM_PS) != 1)
                    {
                        nextBGMType = 0;
                    }
                    break;
                case 4:
                    if (StWork.addContentCTRL.Get_ContentFlag(StWork.ADDCONTENTS_NUM_6_BGM_MD) != 1)
                    {
                        nextBGMType = 0;
                    }
                    break;
                case 5:
                    if (StWork.addContentCTRL.Get_ContentFlag(StWork.ADDCONTENTS_NUM_7_BGM_PCE) != 1)
                    {
                        nextBGMType = 0;
                    }
                    break;
                default: nextBGMType = 0; break;
            }
        }

        return nextBGMType;
    }

    //メソッド（BGMロード）
    public void Audio_BGM_Load()
    {
        // Reloads every intro and loop clip for the current BGM type from Resources under
        // sound/Test_bgm/, falling back to the BGM bundle by bare name. audioClip_BGM must already
        // be sized by Initialize.
        int i, type;
        string directory_path = "sound/Test_bgm/";

        //BGMDLCが非対応だったら通常の１に
        StWork.systemSaveData.config_BGMtype = Audio_CheckBGMDLCFlag(StWork.systemSaveData.config_BGMtype);

        AssetBundle assetbundle = StWork.assetBundlesCTRL.GetAssetBundle_Sound_BGM();

        // Clears every slot first, so a clip from the previous type is not kept when the new type
        // fails to load.
        for (i = 0; i < bgmDataCount; i++)
        {
            audioClip_BGM[i * 2] = null;
            audioClip_BGM[i * 2 + 1] = null;
        }

        type = StWork.systemSaveData.config_BGMtype;
        for (i = 0; i < bgmDataCount; i++)
        {
            // Audio_PlayBGM decides on loop-only playback from the intro name, not from whether
            // this slot is null.
            audioClip_BGM[i * 2] = (AudioClip)Resources.Load(directory_path + bgmData[i].filename_intro[type]);
            if (audioClip_BGM[i * 2] == null && assetbundle != null)
            {
                audioClip_BGM[i * 2] = assetbundle.LoadAsset<AudioClip>(bgmData[i].filename_intro[type]);
            }
            audioClip_BGM[i * 2 + 1] = (AudioClip)Resources.Load(directory_path + bgmData[i].filename_loop[type]);
            if (audioClip_BGM[i * 2 + 1] == null && assetbundle != null)
            {
                audioClip_BGM[i * 2 + 1] = assetbundle.LoadAsset<AudioClip>(bgmData[i].filename_loop[type]);
            }
        }
    }

    //サウンドテスト波形取得処理
    public float Audio_CheckVoiceVolume()
    {
        int i;
        float value = 0.0f;


        // Returns 0 when no voice is playing.
        if (Audio_CheckVoicePlaying() == false) { return value; }

        // Reads as many of the latest output samples of channel 0 as waveData holds (512, set in
        // Initialize).
        audioPlayer_VOICE.GetOutputData(waveData, 0);

        // Sums absolute sample values as a rough loudness. For example, 512 samples of ±0.5 give
        // 256.
        for (i = 0; i < waveData.Length; i++)
        {
            value += Mathf.Abs(waveData[i]);
        }
        return value;
    }
    #endregion

    #region #4 initialize(基本的に触らない)
    /// <summary>
    /// Must run before the other methods. It reads the three CSV tables, taking the system voice
    /// list from a fixed path, then sizes the SE timers, flags and clip caches from the row counts.
    /// It also resets the fade and ducking state.
    /// </summary>
    public void Initialize(GameCommon.SystemBackupData save, string BGMfilename, string SEfilename)
    {
        // Level 5 puts the master volume at 0 dB.
        Audio_VolumeMaster(5);
        ReadCSVDataBGM(BGMfilename);
        ReadCSVDataSE(SEfilename);
        ReadCSVDataSystemVoice("csv/SystemVoiceList");

        bgmNumber = 0;
        seNumber = 0;
        voiceNumber = 0;
        // Sized after the SE table is read, because seDataCount is only known then.
        se_timer = new float[seDataCount];
        se_flag = new bool[seDataCount];

        audioPlayer_SE01.playOnAwake = false;
        audioPlayer_SE01.loop = false;
        audioPlayer_SE02.playOnAwake = false;
        audioPlayer_SE02.loop = false;
        audioPlayer_SE03.playOnAwake = false;
        audioPlayer_SE03.loop = false;

        //BGMDLCが非対応だったら通常の１に
        StWork.systemSaveData.config_BGMtype = Audio_CheckBGMDLCFlag(StWork.systemSaveData.config_BGMtype);

        // Two slots per BGM row: 2n for the intro and 2n+1 for the loop. They start null and are
        // filled by Audio_PlayBGM or Audio_BGM_Load.
        audioClip_BGM = new AudioClip[bgmDataCount * 2];
        audioClip_SE = new AudioClip[seDataCount];

        // Preloads every SE and makes all of them playable at once. Slots that fail to load stay
        // null, and Audio_PlaySE retries them.
        for (int i = 0; i < seDataCount; i++)
        {
            audioClip_SE[i] = Resources.Load("sound/SE/" + seData[i].filename) as AudioClip;
            se_timer[i] = 0;
            se_flag[i] = true;
        }
        duckingFlagSE = 0;

        fadeTime = 1;
        fadeTimeCount = 0;
        // Idle fade state: mode 0 and no reserved BGM.
        fadeMode = 0;
        fadeReservedBGM = -1;

        waveData = new float[512];

        Se_DebugBreak_Flag = 0;
    }

    // Use this for initialization
    void Awake()
    {

    }
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        int i;

        //SEの再生間隔チェック
        for (i = 0; i < seDataCount; i++)
        {
            // Re-enables every SE each frame, then lowers each running interval timer by the frame
            // time and clamps it at 0. For example, an interval of 0.1 at 60 fps blocks repeats
            // for about six frames.
            se_flag[i] = true;

            if (se_timer[i] <= 0) { continue; }

            se_timer[i] -= Time.deltaTime;

            if (se_timer[i] < 0)
            {
                se_timer[i] = 0;
            }
        }

        //SEの再生に割り込んでいるBGMのダッキング制御
        if (duckingFlagSE == 1)
        {
            // Ducking ends when SE03 has stopped, and the BGM returns to the saved level.
            if (!audioPlayer_SE03.isPlaying)
            {
                duckingFlagSE = 0;
                Audio_VolumeBGM(StWork.systemSaveData.config_BGMVolume);
            }
        }

        //BGMフェード制御
        if (fadeMode != 0)
        {
            fadeTimeCount += Time.deltaTime;
            // per is elapsed time over fade length. For example, 0.25 s into a 1 s fade-out from
            // volume 0.8 gives 0.8 - 0.8 * 0.25 = 0.6.
            float per = fadeTimeCount / fadeTime;

            if (fadeMode == 1)
            {
                // Finishes by writing the exact captured volume, so the last frame's rounding is
                // not left behind.
                if (per >= 1)
                {
                    fadeMode = 0;
                    audioPlayer_BGM.volume = fadeVolume;
                    audioPlayer_BGMIntro.volume = fadeVolume;
                }
                else
                {
                    audioPlayer_BGM.volume = (fadeVolume * per);
                    audioPlayer_BGMIntro.volume = (fadeVolume * per);
                }
            }
            else
            {
                if (per >= 1)
                {
                    // Restores the captured volume so the next BGM is not silent, then starts the
                    // reserved BGM. fadeReservedBGM stays set afterwards and is cleared only by
                    // Audio_StopBGM.
                    fadeMode = 0;
                    audioPlayer_BGM.volume = fadeVolume;
                    audioPlayer_BGMIntro.volume = fadeVolume;

                    if (fadeReservedBGM >= 0)
                    {
                        // Fade mode 0 starts the reserved BGM at once after the 0.3 s delay.
                        Audio_PlayBGM(fadeReservedBGM, 0);
                    }
                }
                else
                {
                    audioPlayer_BGM.volume = (fadeVolume - fadeVolume * per);
                    audioPlayer_BGMIntro.volume = (fadeVolume - fadeVolume * per);
                }
            }
        }
    }
    #endregion
}
