/*
 * Keeps two kinds of backup data in static fields, system settings and game progress, and writes
 * them to .bin files in a per-user folder. Each save serializes the data with BinaryFormatter and
 * encrypts the bytes with AES, using a key and IV derived from a password through PBKDF2.
 * Initialization must run first, because it builds the folder path, the cipher and fresh data
 * objects that carry the check number. Check_, Save_ and Load_ take a bare name, add the folder
 * and extension, and call the PC routine before the per-platform hooks. Updata, called each frame,
 * drives GameAllLoad, which checks and loads a run of game slots one per frame and reports each
 * one through a callback.
 */
using System;
using System.IO;
using System.Text;
using System.Security.Cryptography;
using UnityEngine;

/// <summary>
/// セーブ、ロードを制御する
/// セーブデータ管理
/// </summary>
public class BackUpDataFunction : MonoBehaviour
{
    /// <summary>
    /// Folder, with a trailing slash, that every file name is joined to; it is set only in
    /// Initialization.
    /// </summary>
    private string PC_Path;

    /// <summary>
    /// 実行状態を示すフラグ
    /// </summary>
    public static int m_nSaveRunFlag = 0;
    /// <summary>
    /// IsLoading treats 1 as running and IsLoad_Err treats 3 as an error; Updata's all-load scan
    /// waits while this is 1.
    /// </summary>
    public static int m_nLoadRunFlag = 0;

    /// <summary>
    /// Callback for GameAllLoad, given a slot index and whether that slot held valid data; Updata
    /// invokes it.
    /// </summary>
    private Action<int, bool> LoadEndEvent;
    /// <summary>
    /// Non-zero while a GameAllLoad run is active; Updata clears it after the last callback.
    /// </summary>
    private int m_GameAllLoadFlag;
    private int m_GameAllLoadMax;
    /// <summary>
    /// Offset of the next slot to check; it runs one ahead of the index passed to the callback.
    /// </summary>
    private int m_GameAllLoadCount;
    /// <summary>
    /// Result of the previous slot's check, reported on the following frame.
    /// </summary>
    private bool m_GameAllLoadYes;

    /// <summary>
    /// Value returned by IsOtherSaveData; CkOtherSaveData sets it to false.
    /// </summary>
    private bool m_bOtherSaveDataFlag;

    /* 暗号化や複合化に必要なsaltの文字列(何でもいいよ) */
    public const string _salt = "saltstring";

    /* 暗号化や複合化に必要なpass */
    public string _password;

    /// <summary>
    /// Static cipher shared by all instances; Rfc_Initialization must build it before any save,
    /// load or check.
    /// </summary>
    private static RijndaelManaged _rijindeal;

    /// <summary>
    /// Check number written into new data objects and compared by the Check_ routines; it is an
    /// instance field and stays 0 until BkupData_Initialization runs.
    /// </summary>
    private int majicnumber;

    /// <summary>
    /// Current system data: PC_Save_SystemData writes this object and PC_Load_SystemData replaces
    /// it.
    /// </summary>
    public static GameCommon.SystemBackupData MySystemBackupData;
    /// <summary>
    /// Current game data, written by PC_Save_GameData and replaced by PC_Load_GameData and the
    /// all-load scan.
    /// </summary>
    public static GameCommon.GameBackupData MyGameBackupData;
    public static GameCommon.GameBackupData MyStockGameBackupData;//コンティニュー時に使用するストック用ゲームバックアップデータ

	public BackUpDataFunction( ) { }

    /// <summary>
    /// Resets flags and the callback, then builds the cipher before the data objects. Calling it
    /// again replaces both static data objects with fresh ones and discards any loaded data.
    /// </summary>
    public void Initialization()
    {
        Debug.Log("+++++++++++++++++++++++++++BackUpDataCTRL::Initialization();");
        OnScreenLog.Add("BackUpDataCTRL::Initialization();");

        PC_Path = Application.dataPath + "/SaveData/";
        PC_Path = Environment.GetEnvironmentVariable("USERPROFILE") + "/Saved Games/Langrisser I & II/";
        // Creating the folder here means later FileMode.Create writes find their directory already
        // in place.
        if (Directory.Exists(PC_Path) == false)
        {
            Directory.CreateDirectory(PC_Path);
        }

        m_nSaveRunFlag = 0;
        m_nLoadRunFlag = 0;

        LoadEndEvent = null;
        m_GameAllLoadFlag = 0;
        m_GameAllLoadMax = 0;
        m_GameAllLoadCount = 0;

        m_bOtherSaveDataFlag = false;

        Rfc_Initialization();
        BkupData_Initialization();

        Switch_Initialization();


			PS4_Initialization( );
    }
    public void Term()
    {
        Debug.Log("+++++++++++++++++++++++++++BackUpDataCTRL::Term();");
        OnScreenLog.Add("BackUpDataCTRL::Term();");

        Switch_Term();

			PS4_Term( );
    }
    /// <summary>
    /// Each frame while a scan is active and no load is running, it reports the previous slot, then
    /// checks the next one. With _Max = 3: frame 1 checks slot 10; frame 2 reports 0 and checks 11;
    /// frame 3 reports 1 and checks 12; frame 4 reports 2 and ends.
    /// </summary>
    public void Updata()
    {

        PS4_Updata();

		if (m_GameAllLoadFlag != 0)
        {

            if (!IsLoading())
            {
                // On the first pass the count is 0, so this is -1 and no callback fires.
                int m_AllLoadCount = m_GameAllLoadCount - 1;
                if (m_AllLoadCount >= 0)
                {
                    LoadEndEvent(m_AllLoadCount, m_GameAllLoadYes);
                }
                // With _Max = 0 the first pass ends the scan without any callback.
                if (m_GameAllLoadMax <= m_GameAllLoadCount)
                {
                    m_GameAllLoadFlag = 0;
                }
                else
                {
                    // Game slots start at index 10 of savedataFileName. A slot is loaded only when
                    // its check returns 2, and the load replaces MyGameBackupData before the next
                    // frame's callback.
                    if (Check_Game(GameCommon.GameData.savedataFileName[10 + m_GameAllLoadCount]) == 2)
                    {
                        m_GameAllLoadYes = true;
                        Load_GameData(GameCommon.GameData.savedataFileName[10 + m_GameAllLoadCount]);
                    }
                    else
                    {
                        m_GameAllLoadYes = false;
                    }
                }
                m_GameAllLoadCount++;
            }
        }
    }

    /// <summary>
    /// Returns PC_Check_System's code for the named file: 2 when it holds valid data, 0 otherwise.
    /// </summary>
    public int Check_System(string _Name)
    {
        int ret = 0;
   
        Debug.Log("+++++++++++++++++++++++++++BackUpDataCTRL::Check(); _Name=" + _Name);
        OnScreenLog.Add("BackUpDataCTRL::Check(); _Name="+_Name);
        ret = PC_Check_System(PC_Path+_Name+".bin");
        return ret;

    }

    public int Check_Game(string _Name)
    {
        int ret = 0;
   
        Debug.Log("+++++++++++++++++++++++++++BackUpDataCTRL::Check(); _Name=" + _Name);
        OnScreenLog.Add("BackUpDataCTRL::Check(); _Name="+_Name); 
        ret = PC_Check_Game(PC_Path+_Name+".bin");
        return ret;

    }

    /// <summary>
    /// Writes the PC file first; if that write throws, the platform hooks are skipped.
    /// </summary>
    public void Save_SystemData(string _Name)
    {
        Debug.Log("+++++++++++++++++++++++++++BackUpDataCTRL::Save_SystemData(); _Name=" + _Name);
        OnScreenLog.Add("BackUpDataCTRL::Save_SystemData(); _Name="+_Name);
		
        PC_Save_SystemData(PC_Path+_Name+".bin");
        Switch_Save_SystemData(_Name);
        PS4_Save_SystemData( _Name );

    }

    public void Save_GameData( string _Name )
    {
        Debug.Log("+++++++++++++++++++++++++++BackUpDataCTRL::Save_GameData(int _Index); _Name=" + _Name);
        OnScreenLog.Add("BackUpDataCTRL::Save_GameData(int _Index); _Name="+_Name); 
		
        PC_Save_GameData(PC_Path+_Name+".bin");
		Switch_Save_GameData(_Name);
        PS4_Save_GameData( _Name, 0 );
    }

    /// <summary>
    /// If the file is missing or fails to decrypt or deserialize, the exception leaves before the
    /// hooks run, and the current data keeps its old value.
    /// </summary>
    public void Load_SystemData(string _Name)
    {
        Debug.Log("+++++++++++++++++++++++++++BackUpDataCTRL::Load(); _Name=" + _Name);
        OnScreenLog.Add("BackUpDataCTRL::Load(); _Name="+_Name); 
        PC_Load_SystemData(PC_Path+_Name+".bin");
        Switch_Load_SystemData(_Name);		
        PS4_Load_SystemData(_Name);
    }

	
    public void Load_GameData(string _Name)
    {
        Debug.Log("+++++++++++++++++++++++++++BackUpDataCTRL::Load(int _Index); _Name=" + _Name);
        OnScreenLog.Add("BackUpDataCTRL::Load(int _Index); _Name="+_Name); 
        PC_Load_GameData(PC_Path + _Name + ".bin");
        Switch_Load_GameData(_Name);
        PS4_Load_GameData(_Name);
	}

    /// <summary>
    /// Only the value 1 counts as running, so 0 and 3 both return false.
    /// </summary>
    public bool IsSaving()
    {
        if (m_nSaveRunFlag == 1) return true;
        return false;
    }

    public bool IsLoading()
    {
        if (m_nLoadRunFlag == 1) return true;
        return false;
    }

    /// <summary>
    /// Value 3 marks an error; IsSaving returns false in that state.
    /// </summary>
    public bool IsSave_Err()
    {
        if (m_nSaveRunFlag == 3) return true;
        return false;
    }

    public bool IsLoad_Err()
    {
        if (m_nLoadRunFlag == 3) return true;
        return false;
    }

    /// <summary>
    /// Only arms the scan; the first slot is examined on the next Updata. Calling it again mid-run
    /// restarts at slot 0 with the new callback.
    /// </summary>
    public void GameAllLoad(Action<int, bool> callback, int _Max)
    {
        LoadEndEvent = callback;
        m_GameAllLoadFlag = 1;
        m_GameAllLoadMax = _Max;
        m_GameAllLoadCount = 0;
    }

    public void CkOtherSaveData()
    {
        bool flag = false;

        m_bOtherSaveDataFlag = flag;
    }

    public bool IsOtherSaveData()
    {
        return m_bOtherSaveDataFlag;
    }

    /// <summary>
    /// Derives a 16-byte key and then a 16-byte IV as consecutive output of PBKDF2, run over the
    /// password and salt with 1000 iterations. The same inputs always give the same key and IV, so
    /// files written in one session decrypt in the next. Boot option 100 selects a different
    /// password, so files written in that mode fail the checks in a normal boot, and the reverse.
    /// </summary>
    private void Rfc_Initialization()
    {
        _rijindeal = new RijndaelManaged();
        _rijindeal.KeySize = 128;
        _rijindeal.BlockSize = 128;

        _password = "passwordstring";

        _password = "passwordlang";
        if(StDebug.bootOption == 100) _password = "passworddemo";

        byte[] saltBytes = Encoding.UTF8.GetBytes(_salt);

        Rfc2898DeriveBytes rfc = new Rfc2898DeriveBytes(_password, saltBytes);
        rfc.IterationCount = 1000;

        // KeySize and BlockSize are in bits: 128 / 8 = 16 bytes each.
        _rijindeal.Key = rfc.GetBytes(_rijindeal.KeySize / 8);
        _rijindeal.IV = rfc.GetBytes(_rijindeal.BlockSize / 8);
    }

    /// <summary>
    /// Uses RijndaelManaged's default CBC mode with PKCS7 padding, so the output rounds up to the
    /// next multiple of 16 bytes. For example, 100 bytes become 112, and 96 bytes also become 112
    /// because a full padding block is added.
    /// </summary>
    private byte[] Rfc_AESlize(byte[] data)
    {
        ICryptoTransform encryptor = _rijindeal.CreateEncryptor();
        byte[] encrypted = encryptor.TransformFinalBlock(data, 0, data.Length);

        Debug.Log("data.Length = " + data.Length);
        Debug.Log("encrypted.Length = " + encrypted.Length);

        encryptor.Dispose();

        return encrypted;
    }

    /// <summary>
    /// Reverses Rfc_AESlize. A wrong key, bad padding or a length that is not a multiple of 16
    /// throws CryptographicException; the Check_ routines swallow it and the Load_ routines pass it
    /// on.
    /// </summary>
    private byte[] Rfc_DeAESlize(byte[] data)
    {
        ICryptoTransform decryptor = _rijindeal.CreateDecryptor();
        byte[] plain = decryptor.TransformFinalBlock(data, 0, data.Length);

        Debug.Log("data.Length = " + data.Length);
        Debug.Log("plain.Length = " + plain.Length);

        return plain;
    }

    /// <summary>
    /// Gives both new data objects the check number, so anything saved from them passes the Check_
    /// comparison.
    /// </summary>
    private void BkupData_Initialization()
    {
        //ファイルの正当性を確認する番号
        majicnumber = 858;

        MySystemBackupData = new GameCommon.SystemBackupData();
        MyGameBackupData = new GameCommon.GameBackupData();

        MySystemBackupData.flag = majicnumber;
        MyGameBackupData.flag = majicnumber;
    }

    /// <summary>
    /// Returns the static field directly, whereas Output_SystemData goes through the serialization
    /// copy.
    /// </summary>
    public GameCommon.SystemBackupData GetSystemData()
    {
        return MySystemBackupData;
    }

    public GameCommon.GameBackupData GetGameData()
    {
        return MyGameBackupData;
    }

    /// <summary>
    /// Copy
    /// </summary>
    public void Copy_SystemData(GameCommon.SystemBackupData systemData0, ref  GameCommon.SystemBackupData systemData1)
    {
        // Makes a deep copy by serializing the source into memory, rewinding and deserializing
        // into the target, so the copy shares no object references with systemData0. The types
        // must be serializable.
        using (MemoryStream ms = new MemoryStream())
        {
            System.Runtime.Serialization.Formatters.Binary.BinaryFormatter bf =
                new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();

            //現在のインスタンスをシリアル化してストリームに書き込む
            bf.Serialize(ms, systemData0);
            //ストリームの位置を初期化する
            ms.Position = 0;

            //デシリアライズ
            systemData1 = (GameCommon.SystemBackupData)bf.Deserialize(ms);
        }
        return;
    }

    /// <summary>
    /// Copy
    /// </summary>
    public void Copy_GameData(GameCommon.GameBackupData gameData0, ref  GameCommon.GameBackupData gameData1)
    {
        // Same round-trip deep copy for game data.
        using (MemoryStream ms = new MemoryStream())
        {
            System.Runtime.Serialization.Formatters.Binary.BinaryFormatter bf =
                new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();

            //現在のインスタンスをシリアル化してストリームに書き込む
            bf.Serialize(ms, gameData0);
            //ストリームの位置を初期化する
            ms.Position = 0;

            //デシリアライズ
            gameData1 = (GameCommon.GameBackupData)bf.Deserialize(ms);
        }
        return;
    }

    /// <summary>
    /// Stores a deep copy, so later edits to the caller's object do not change what is saved.
    /// </summary>
    public void Input_SystemData(GameCommon.SystemBackupData systemData)
    {
        Copy_SystemData(systemData, ref MySystemBackupData);
    }

    /// <summary>
    /// システムバックアップ情報の取得
    /// </summary>
    /// <param name="systemData"></param>
    public void Output_SystemData(ref GameCommon.SystemBackupData systemData)
    {
        // Hands out a copy, so the caller's changes do not reach the stored data until
        // Input_SystemData.
        Copy_SystemData(MySystemBackupData, ref systemData);
    }

    /// <summary>
    /// ゲームバックアップ情報の設定
    /// </summary>
    /// <param name="gameData"></param>
    public void Input_GameData(GameCommon.GameBackupData gameData)
    {
        Copy_GameData(gameData, ref MyGameBackupData);
    }

    /// <summary>
    /// ゲームバックアップ情報の取得
    /// </summary>
    /// <param name="gameData"></param>
    public void Output_GameData(ref GameCommon.GameBackupData gameData)
    {
        Copy_GameData(MyGameBackupData, ref gameData);
    }

    /// <summary>
    /// データのストックと現在のデータのコピー
    /// </summary>
    public void StockGameData()
    {
				// Snapshot of the current game data; later changes to MyGameBackupData leave the
				// stock copy as it was.
				Copy_GameData( MyGameBackupData, ref MyStockGameBackupData );
    }

    
    /// ファイルを確認し、正当なデータなら2を戻す
    public int PC_Check_System(string _Name)
    {
        // Returns 0 on any failure: missing file, decryption error, rejected type, wrong cast, or
        // a flag that differs from majicnumber.
        int ret = 0;

        try
        {
            using (MemoryStream ms = new MemoryStream())
            {
                System.Runtime.Serialization.Formatters.Binary.BinaryFormatter bf =
                    new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
                // Restricts which types the file may produce, to the backup types listed in
                // BackupDataBinder.
                bf.Binder = new BackupDataBinder();

                byte[] write_buf1;

                //ファイルを開く
                using (FileStream fs = new FileStream(_Name, FileMode.Open, FileAccess.Read))
                {
                    //バイナリファイルを読み込む
                    write_buf1 = new byte[fs.Length];
                    fs.Read(write_buf1, 0, write_buf1.Length);
                }

                byte[] plain0 = Rfc_DeAESlize(write_buf1);
                ms.Write(plain0, 0, plain0.Length);
                // Rewinds so Deserialize reads from the start of the decrypted bytes.
                ms.Position = 0;

                //デシリアライズ
                GameCommon.SystemBackupData savedata = (GameCommon.SystemBackupData)bf.Deserialize(ms);

                // The file's flag must equal majicnumber; if Initialization has not run, that
                // comparison is against 0.
                if (savedata.flag == majicnumber)
                {
                    ret = 2;
                }
            }
        }
        catch
        {
        }
        return ret;
    }

    
    /// ファイルを確認し、正当なデータなら2を戻す
    public int PC_Check_Game(string _Name)
    {
        // Same checks as PC_Check_System, but for GameBackupData.
        int ret = 0;

        try
        {
            using (MemoryStream ms = new MemoryStream())
            {
                System.Runtime.Serialization.Formatters.Binary.BinaryFormatter bf =
                    new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
                bf.Binder = new BackupDataBinder();

                byte[] write_buf1;

                //ファイルを開く
                using (FileStream fs = new FileStream(_Name, FileMode.Open, FileAccess.Read))
                {
                    //バイナリファイルを読み込む
                    write_buf1 = new byte[fs.Length];
                    fs.Read(write_buf1, 0, write_buf1.Length);
                }

                byte[] plain0 = Rfc_DeAESlize(write_buf1);
                ms.Write(plain0, 0, plain0.Length);
                ms.Position = 0;

                //デシリアライズ
                GameCommon.GameBackupData savedata = (GameCommon.GameBackupData)bf.Deserialize(ms);

                if (savedata.flag == majicnumber)
                {
                    ret = 2;
                }
            }
        }
        catch
        {
        }
        return ret;
    }

    /// ファイルにバックアップする
    public void PC_Save_SystemData(string _Name)
    {

        // Serializes, encrypts and writes the data. FileMode.Create replaces any earlier file with
        // the same name, and IO errors reach the caller.
        using (MemoryStream ms = new MemoryStream())
        {
            System.Runtime.Serialization.Formatters.Binary.BinaryFormatter bf =
                new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();

            //現在のインスタンスをシリアル化してストリームに書き込む
            bf.Serialize(ms, MySystemBackupData);
            //ストリームの位置を初期化する
            ms.Position = 0;

            //バイト配列にストリームの値をコピー
            byte[] write_buf = ms.GetBuffer();

            write_buf = Rfc_AESlize(write_buf);

            // The encrypted length, a multiple of 16.
            int size = write_buf.Length;
            Debug.Log("PC_Save_SystemData ENCODING_ON_FLAG size="+ size);

            //ファイルを開く
            using (FileStream fs = new FileStream(_Name, FileMode.Create, FileAccess.Write))
            {
                //バイナリファイルにシリアル化した内容を書き込む
                fs.Write(write_buf, 0, size);
            }
        }

        return;
    }

    /// ファイルにバックアップする
    public void PC_Save_GameData(string _Name)
    {

        // Same pipeline as PC_Save_SystemData, applied to MyGameBackupData.
        using (MemoryStream ms = new MemoryStream())
        {
            System.Runtime.Serialization.Formatters.Binary.BinaryFormatter bf =
                new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();

            //現在のインスタンスをシリアル化してストリームに書き込む
            bf.Serialize(ms, MyGameBackupData);
            //ストリームの位置を初期化する
            ms.Position = 0;

            //バイト配列にストリームの値をコピー
            byte[] write_buf = ms.GetBuffer();

            write_buf = Rfc_AESlize(write_buf);

            int size = write_buf.Length;
            Debug.Log("PC_Save_GameData ENCODING_ON_FLAG size="+ size);

            //ファイルを開く
            using (FileStream fs = new FileStream(_Name, FileMode.Create, FileAccess.Write))
            {
                //バイナリファイルにシリアル化した内容を書き込む
                fs.Write(write_buf, 0, size);
            }
        }

        return;
    }

    /// ファイルからバックアップの情報を取り出す
    public void PC_Load_SystemData(string _Name)
    {
        using (MemoryStream ms = new MemoryStream())
        {
            System.Runtime.Serialization.Formatters.Binary.BinaryFormatter bf =
                new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
            bf.Binder = new BackupDataBinder();

            byte[] write_buf1;

            //ファイルを開く
            using (FileStream fs = new FileStream(_Name, FileMode.Open, FileAccess.Read))
            {
                //バイナリファイルを読み込む
                write_buf1 = new byte[fs.Length];
                fs.Read(write_buf1, 0, write_buf1.Length);
            }

            byte[] plain0 = Rfc_DeAESlize(write_buf1);
            ms.Write(plain0, 0, plain0.Length);
            // MySystemBackupData is replaced only after Deserialize succeeds, so a failed read
            // leaves the old data in place.
            ms.Position = 0;

            //デシリアライズ
            MySystemBackupData = (GameCommon.SystemBackupData)bf.Deserialize(ms);
        }
        return;
    }

    /// ファイルからバックアップの情報を取り出す
    public void PC_Load_GameData(string _Name)
    {
        // Same read, decrypt and deserialize steps as PC_Load_SystemData; the cast result replaces
        // MyGameBackupData.
        using (MemoryStream ms = new MemoryStream())
        {
            System.Runtime.Serialization.Formatters.Binary.BinaryFormatter bf =
                new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
            bf.Binder = new BackupDataBinder();

            byte[] write_buf1;

            //ファイルを開く
            using (FileStream fs = new FileStream(_Name, FileMode.Open, FileAccess.Read))
            {
                //バイナリファイルを読み込む
                write_buf1 = new byte[fs.Length];
                fs.Read(write_buf1, 0, write_buf1.Length);
            }

            byte[] plain0 = Rfc_DeAESlize(write_buf1);
            ms.Write(plain0, 0, plain0.Length);
            ms.Position = 0;

            //デシリアライズ
            MyGameBackupData = (GameCommon.GameBackupData)bf.Deserialize(ms);
        }
        return;
    }

    /// ファイルから読むのはバックアップデータの型だけ
    private class BackupDataBinder : System.Runtime.Serialization.SerializationBinder
    {
        /// <summary>
        /// Permitted types are matched by full name only; the assembly name is ignored.
        /// </summary>
        private static readonly Type[] types = { typeof(GameCommon.SystemBackupData), typeof(GameCommon.GameBackupHeadder),
            typeof(GameCommon.GameBackupData), typeof(GameCommon.GameSystemWork), typeof(GameCommon.UnitWork) };

        public override Type BindToType(string assemblyName, string typeName)
        {
            foreach (Type type in types)
            {
                if (type.FullName == typeName) return type;
            }
            // Any other type stops deserialization: Check_ then returns 0, and Load_ lets the
            // exception reach its caller.
            throw new System.Runtime.Serialization.SerializationException("not backup data: " + typeName);
        }
    }


    /// <summary>
    /// スイッチセーブ初期化
    /// </summary>
    private void Switch_Initialization()
    {
    }
    /// <summary>
    /// Called from Term; it has no body, as do the other Switch_ hooks, so the PC file is the only
    /// place data is written.
    /// </summary>
    private void Switch_Term()
    {

    }
    private int Switch_Check(string _Name)
    {
        int ret = 0;
        return ret;
    }
    private void Switch_Save_SystemData(string _Name)
    {

    }
    private void Switch_Save_GameData(string _Name)
    {

    }
    private void Switch_Load_SystemData(string _Name)
    {

    }
    private void Switch_Load_GameData(string _Name)
    {

    }
    /// <summary>
    /// PS4セーブ初期化
    /// </summary>
    private void PS4_Initialization()
    {

    }
    private void PS4_Term()
    {

    }
    /// <summary>
    /// Called at the start of every Updata, before the all-load step.
    /// </summary>
    public void PS4_Updata()
    {

    }
    private int PS4_Check(string _Name)
    {
        int ret = 0;
        return ret;
    }
    private void PS4_Save_SystemData(string _Name)
    {
            return;
    }
    /// <summary>
    /// Save_GameData passes 0 for _Stock, which is also the default.
    /// </summary>
    private void PS4_Save_GameData(string _Name, int _Stock = 0)
    {

    }
    
    private void PS4_Load_SystemData(string _Name)
    {

    }
    private void PS4_Load_GameData(string _Name)
    {

    }
}
