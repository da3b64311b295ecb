/*
 * Static lookup tables and serializable data holders for a debug display: ordered name and path
 * lists, per-test state classes, and the DEBUGDISP state enum. Most string arrays are looked up by
 * position, so an entry's index is part of its meaning. Several lists use the same four-slot
 * order: player, left ally, enemy, right ally. The folder pairs hold a plain name at index 0 and
 * an "_urushi" name at index 1. The nested classes mostly hold arrays whose sizes their
 * constructors fix, and CutIn loads and destroys its own instantiated objects.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

//Transformなど標準コンポーネントの参照用
using _tm = UnityEngine.Transform;
using _go = UnityEngine.GameObject;

public partial class MelroroDebugDisp : MonoBehaviour
{
	//------------------------------------------
	//立ち絵用配置データ
	public static string[]              StandAnimeName =
	{
		"idol_UpDown",
		"In_Front_L",
		"In_Front_R",
		"Idol_Front_L",
		"Idol_Front_R",
		"Idle_Back_L",
		"Idle_Back_R",
		"Idle_ToBack_L",
		"Idle_ToBack_R",
		"Idle_ToFront_L",
		"Idle_ToFront_R",
		"Out_Front_L",
		"Out_Front_R",
		"Out_Back_L",
		"Out_Back_R",
	};
	//------------------------------------------
	//立ち絵用FaceOBJ名データ
	public static string[]              FaceOBJName =
	{
		"face_0",
		"face_1",
		"face_2",
		"face_3",
	};
	//立ち絵用CSV名データ
	public static string[]              CharacterFolder =
	{
		"charactor",
		"charactor_urushi",
	};
	//Map用CSV名データ
	public static string[]              MapFolder =
	{
		"map",
		"map_urushi",
	};
	//mini図用CSV名データ
	public static string[]              MiniMapFolder =
	{
		"minimap",
		"minimap_urushi",
	};
	//ss6 unit anime用SSPデータ
	public static string[]              SSP_UnitAnime_NameList2 =
	{
		"000",
		"001",
		"002",
		"003",
		"004",
		"010",
		"020",
		"030",
		"031",
		"040",
		"041",
		"042",
		"043",
		"044",
		"050",
		"060",
		"070",
		"100",
	};
	//ss6　karadaデータ名
	public static string[]              ss6_karada_name =
	{
		"rootcha/karada",
		"chararoot/karada",
	};
	//戦闘情報表示用パーツ名リスト
	public static string[] battleInfomation_meterPartsList =
	{
		"StatusL/PlayerHP/Meter0",	// プレイヤーHPメーター
		"StatusL/NPCHP/Meter0L",	// 左味方HPメーター
		"StatusR/EnemyHP/Meter0",	// 敵HPメーター
		"StatusR/NPCHP/Meter0",		// 右味方HPメーター
	};
	/// <summary>
	/// Eighteen paths in two mirrored halves. Entries 0–8 are the left side and 9–17 repeat the
	/// same fields in the same order for the right side, so index i+9 is the right counterpart of
	/// i. For example, 3 is the player name and 12 is the enemy name.
	/// </summary>
	public static string[] battleInfomation_textPartsList =
	{
		"OfficerL/ATK/TMP_ATKNum",			// プレイヤーATK
		"OfficerL/DEF/TMP_DEFNum",			// プレイヤーDEF
		"OfficerL/Land/TMP_LandRevNum",		// プレイヤー地形補正
		"StatusL/NamePlate/TMP_Name",		// プレイヤー名
		"StatusL/Level/TMP_LevelNum",		// プレイヤーレベル
		"StatusL/PlayerHP/HP/TMP_HPNum",	// プレイヤー現在HP
		"StatusL/PlayerHP/HP/TMP_HPMaxNum",	// プレイヤーMaxHP
		"StatusL/NPCHP/HP/TMP_HPNum",		// 左味方現在HP
		"StatusL/NPCHP/HP/TMP_HPMaxNum",	// 左味方MaxHP
		"OfficerR/ATK/TMP_ATKNum",			// 敵ATK
		"OfficerR/DEF/TMP_DEFNum",			// 敵DEF
		"OfficerR/Land/TMP_LandRevNum",		// 敵地形補正
		"StatusR/NamePlate/TMP_Name",		// 敵名
		"StatusR/Level/TMP_LevelNum",		// 敵レベル
		"StatusR/EnemyHP/HP/TMP_HPNum",		// 敵現在HP
		"StatusR/EnemyHP/HP/TMP_HPMaxNum",	// 敵MaxHP
		"StatusR/NPCHP/HP/TMP_HPNum",		// 右味方現在HP
		"StatusR/NPCHP/HP/TMP_HPMaxNum",	// 右味方MaxHP
	};
	/// <summary>
	/// Two entries per side, face then unit: indices 0 and 1 are the left side, 2 and 3 are the
	/// right side.
	/// </summary>
	public static string[] battleInfomation_imagePartsList =
	{
		"StatusL/Affiliation/Face",	// プレイヤー顔
		"StatusL/Soldier/Unit",		// プレイヤー兵種
		"StatusR/Affiliation/Face",	// 敵顔
		"StatusR/Soldier/Unit",		// 敵兵種
	};
	/// <summary>
	/// The first eight entries are pairs of a whole HP group and its number plate, in the player,
	/// left ally, enemy, right ally order that the meter list also uses. The last two are the level
	/// groups for the left and right sides.
	/// </summary>
	public static string[] battleInfomation_objectPartsList =
	{
		"StatusL/PlayerHP",			// プレイヤーHP全体
		"SubStatus/NumPlatePlayer",	// プレイヤーHP数値
		"StatusL/NPCHP",			// 左味方HP全体
		"SubStatus/NumPlateNPCL",	// 左味方HP数値
		"StatusR/EnemyHP",			// 敵HP全体
		"SubStatus/NumPlateEnemy",	// 敵HP数値
		"StatusR/NPCHP",			// 右味方HP全体
		"SubStatus/NumPlateNPCR",	// 右味方HP数値
		"StatusL/Level",			// プレイヤーLv全体
		"StatusR/Level",			// 敵Lv全体
	};

	//------------------------------------------
	//デバッグのキャラクター再生用
	[System.Serializable]
	public class CharacterAnimeTest
	{
		/// <summary>
		/// Starts at 0; the constructor does not bound it.
		/// </summary>
		public int              AnimeIndex;		//キャラアニメーションのインデックス
		/// <summary>
		/// Filled from SSP_UnitAnime_NameList2.Length (18) when the object is constructed. Later
		/// edits to that list do not change existing instances.
		/// </summary>
		public int              AnimeMax;                   //キャラアニメーションの最大
		/// <summary>
		/// Two slots, one per displayed character, indexed 0 and 1 like CharacterClass and
		/// unitAnimeData.
		/// </summary>
		public int[]            CharacterNumber;            //表示キャラNo
		public int[]            CharacterClass;             //表示キャラClass
		public GameCommon.UnitAnimeData[] unitAnimeData;    //兵科別アニメ倍率

		public float            BgMovePosX;					//Bg移動位置X
		public float            BgMovePower;				//Bg移動力
		//ss6関係
		public _go[]            ss6ParentOBJ;				//ss6親
		public SpriteStudioCTRL[] ss6SSP;					//ss6スティート

		/// <summary>
		/// Sizes the per-character arrays to 2 and the SpriteStudio arrays to 4. Both characters
		/// start with number 100 and class 129, and every object reference starts null.
		/// </summary>
		public CharacterAnimeTest()
		{
			AnimeIndex = 0;
			AnimeMax = SSP_UnitAnime_NameList2.Length;
			CharacterNumber = new int[2];
			CharacterClass = new int[2];

			// Slots stay null until SetCharacterNumbers fills them.
			unitAnimeData = new GameCommon.UnitAnimeData[2];
			BgMovePosX = 0.0f;
			BgMovePower = 0.0f;
			//ss6用
			ss6ParentOBJ = new _go[4];
			ss6SSP = new SpriteStudioCTRL[4];
			// Runs once per character. Character 1, for example, clears SpriteStudio slots 2 and
			// 3.
			for (int i = 0; i < 2; i++)
			{
				this.CharacterNumber[i]         = 100;
				this.CharacterClass[i]          = 129;
				this.unitAnimeData[i]           = null;
				//ss6用
				this.ss6ParentOBJ[i*2]          = null;
				this.ss6ParentOBJ[i*2+1]        = null;
				this.ss6SSP[i*2]                = null;
				this.ss6SSP[i*2+1]              = null;
			}
		}
		//キャラ番号と職業からアニメデータを設定する
		public void SetCharacterNumbers( UnitManager unitManager, int index, int unitNumber, int unitClass)
		{
			// index must be 0 or 1, because unitAnimeData has two slots. Any other value throws
			// IndexOutOfRangeException.
			int i = index;
			Debug.Log("unitNumber=" + unitNumber + " unitClass=" + unitClass);
			// Only unitAnimeData is written. CharacterNumber and CharacterClass are left as they
			// were, so callers keep them in step themselves.
			this.unitAnimeData[i] = unitManager.GetUnitAnimeData( unitNumber, unitClass);
		}
	}
	//------------------------------------------
	//BGアニメ用
	[System.Serializable]
	public class BG
	{
		/// <summary>
		/// The constructor creates only Child; max and Pos are not assigned by it.
		/// </summary>
		public int                          max;             //最大数
		public Vector3[]                    Pos;            //位置
		public System.Collections.Generic.List<GameObject> Child;

		public BG()
		{
			// Created up front so callers can add children without a null check.
			Child   = new System.Collections.Generic.List<GameObject>();
		}
	}
	//--------------------------------------------
	//戦闘カットイン表示用データ
	[System.Serializable]
	public	class		CutIn
	{
		//CutInのリソース名
		public	static	string[] CutInBgName =
			{
			"cutin/cutinBgPlayer",	//プレイヤー用CutIn背景
			"cutin/cutinBgNPCL",	//左味方用CutIn背景
			"cutin/cutinBgEnemy",	//敵用CutIn背景
			"cutin/cutinBgNPCR",	//右味方用CutIn背景
			};

		/// <summary>
		/// Kept private so that only Load creates these instances and only MyDestroy removes them.
		/// </summary>
		private		GameObject	OBJ;	//カットインのOBJ
		private		GameObject	BG;			//カットインのBG

		/// <summary>
		/// Starts with both references null, so the first Load's MyDestroy call receives nulls.
		/// </summary>
		public	CutIn()
		{
			Reset();
		}
		public	void	Reset()
		{
			this.OBJ    = null;
			this.BG     = null;
		}
		/// <summary>
		/// Destroys whatever this instance loaded before, so it holds at most one background and
		/// one cut-in at a time. BGType indexes CutInBgName and must be 0–3 in the player, left
		/// ally, enemy, right ally order. A non-zero urshi switches the cut-in folder.
		/// </summary>
		public	void	Load(int Number,int BGType,int urshi = 0)
		{
			MyDestroy();

			//カットインの背景の取得
			GameObject  obj = Resources.Load<GameObject>(CutInBgName[BGType]);
			// If the resource is missing, BG stays null because MyDestroy has just cleared it.
			if (obj != null)
			{
				BG = Instantiate( obj);
			}
			//カットインの内容を取得
			string  buff;
			buff = "cutin/cutin";
			if (urshi != 0)
			{
				buff = "cutin_urushi/cutin";
			}
			// Pads Number to three digits. For example, Number 7 gives "cutin/cutin007", or
			// "cutin_urushi/cutin007" when urshi is non-zero.
			buff = buff + Number.ToString("D3");
			obj = Resources.Load<GameObject>( buff);
			if (obj != null)
			{
				OBJ = Instantiate( obj);
			}

		}
		/// <summary>
		/// Destroys both instances and then clears the references.
		/// </summary>
		public	void	MyDestroy()
		{
			Object.Destroy( OBJ);
			Object.Destroy( BG);
			// Clearing here means later calls do not reach objects that have already been
			// destroyed.
			Reset();
		}
	}
	//------------------------------------------
	//スタンド用リスト
	[System.Serializable]
	public class StandList
	{
		public string       Name;		//スタンドのリソース名
	}

	//------------------------------------------
	//スタンド用データ
	[System.Serializable]
	public class StandData
	{
		public int              StandIndex;			//立ち絵のリストインデックス	//配置位置
		public GameObject       StandOBJ;			//立ち絵のOBJ
		public Animator         StandAnime;			//立ち絵の配置座標アニメ
		public int              StandAnimeIndex;	//立ち絵アニメのインデックス
		public int              FaceIndex;			//立ち絵の表情番号
		public bool             FaceFlag;			//表情のオンオフ

		//BodyPaint関係
		public bool[]           StandPaintFlag;		//座標自動修正用フラグ
		/// <summary>
		/// Two body parts, paired by index with the two StandPaintFlag entries.
		/// </summary>
		public GameObject[]     StandAB;			//Body部パーツ

		//FaceA関係
		public GameObject[]     StandFaceAOBJ;		//表情パーツのOBJ
		public Animator[]       StandFaceAAnimeEye;		//表情パーツの目
		public Animator[]       StandFaceAAnimeMouth;	//表情パーツの口
		//FaceB関係
		public GameObject[]     StandFaceBOBJ;		//表情パーツのOBJ
		public Animator[]       StandFaceBAnimeEye;		//表情パーツの目
		public Animator[]       StandFaceBAnimeMouth;	//表情パーツの口
		/// <summary>
		/// Allocates two body slots and four slots in each face array for sets A and B. StandOBJ
		/// and StandAnime are not assigned here.
		/// </summary>
		public StandData()
		{
			//BodyPaint関係
			StandPaintFlag              = new bool[2];
			StandAB	                    = new GameObject[2];
			//FaceA関係
			StandFaceAOBJ               = new GameObject[4];
			StandFaceAAnimeEye          = new Animator[4];
			StandFaceAAnimeMouth        = new Animator[4];
			//FaceB関係
			StandFaceBOBJ               = new GameObject[4];
			StandFaceBAnimeEye          = new Animator[4];
			StandFaceBAnimeMouth        = new Animator[4];
		}
	}
	//------------------------------------------
	//スタンド用リスト
	[System.Serializable]
	public class UstandList
	{
		public string       Name;		//スタンドのリソース名
	}
	//------------------------------------------
	//Bustup絵用リスト
	[System.Serializable]
	public	class	BustupList
	{
		public	string	Name;		//Bustup絵のリソース名
	}
	//--------------------------------------------
	[System.Serializable]
	public class SystemVoiceName
	{
		public string   Name;
	}
	//--------------------------------------------
	[System.Serializable]
	public class SystemVoiceFolder
	{
		public string   CharacterName;
		public string   FolderName;
	}
	//--------------------------------------------
	//戦闘魔法演出表示用データ
	[System.Serializable]
	public class MapMagicData
	{
		/// <summary>
		/// The only member the constructor allocates. The CSV arrays below are left unassigned.
		/// </summary>
		public GameCommon.MagicSceneInfo    magicSceneInfo;

		public GameObject                   MagicMapOBJ;		//FieldOBJ

		public int  	magicIndex;
		public int  	magicMax;
		public int  	magicPosIndex;
		/// <summary>
		/// Set to 0 in the constructor.
		/// </summary>
		public int      hitJudgment;				// 命中判定 (0:100%hit(ヒット判定基準)  1:必ず外す(ミス判定基準) 2:必ず当たる(ヒット判定基準))

		/// <summary>
		/// Unassigned by the constructor, like the arrays that follow.
		/// </summary>
		public int      csvMax;
		public string[] name;
		public string[] effectSelf;
		public string[] effectTargetPos;
		public string[] effectTargetUnit;
		public string[] effectPAD;
		public string[] effectVoiceA;
		public string[] effectVoiceB;
		public string[] categoryName;
		public int[]    category;
		public int[]	startSE;
		public int[]	executionSE;
		public int[]	successSE;
		public int[]	failSE;

		public MapMagicData()
		{
			magicSceneInfo              = new GameCommon.MagicSceneInfo();

			hitJudgment                 = 0;
		}
	}

	//--------------------------------------------
	//mini　Iconデータ
	[System.Serializable]
	public class MiniIcon
	{
		/// <summary>
		/// Starts at 0, and the constructor allocates none of Sp, Obj or Sr.
		/// </summary>
		public int          max;
		public Sprite[]     Sp;
		public GameObject[] Obj;
		public SpriteRenderer[] Sr;

		public MiniIcon()
		{
			max         = 0;
		}
	}

	[System.Serializable]
	public class MiniIconS
	{
		public int          max;
		public MiniIcon[]   One;
		public GameObject   Parent;

		public MiniIconS()
		{
			// Four icon sets, and each One[i] is created in the loop below. After construction
			// One[0] to One[3] are non-null, but their inner arrays are not.
			max         = 4;	//ディフォルトで4人：(自分、左NPC、右NPC、相手）

			One         = new MiniIcon[max];
			Parent      = null;
			for( int i=0; i<max; i++)
			{
				One[i] = new MiniIcon();
			}
		}
	}
	//------------------------------------------
	//カットイン用のインデックス保存
	[System.Serializable]
	public	class	CutInData
	{
		/// <summary>
		/// Both indices start at 0 in the constructor.
		/// </summary>
		public int               m_CutInNowNumber;
		public int               m_CutInBGNowType;

		public	CutInData()
		{
			 m_CutInNowNumber = 0;
			 m_CutInBGNowType = 0;
		}
	}
	//------------------------------------------
	//カットインCSVデータ
	[System.Serializable]
	public class CutInCSVData
	{
		/// <summary>
		/// Starts with a count of 0 and null arrays until something fills them.
		/// </summary>
		public int      csvMax;
		public int[]    Index;
		public string[] name;

		public CutInCSVData()
		{
			csvMax  = 0;
			Index   = null;
			name    = null;
		}
	}
	//------------------------------------------
	//キャラ選択CSVデータ
	[System.Serializable]
	public class CharacterSelectCsvList
	{
		public int      csvMax;
		public string[] name;
	}
	//------------------------------------------
	//表情CSVデータ
	[System.Serializable]
	public class FaceCsvList
	{
		public int      csvMax;
		public string[] name;
	}
	//------------------------------------------
	//MVPCSVデータ
	[System.Serializable]
	public class MVPCsvList
	{
		public int      csvMax;
		public string[] name;
	}
	//------------------------------------------
	//Sdキャラ選択CSVデータ
	[System.Serializable]
	public class SdCharaCsvList
	{
		public int      csvMax;
		public string[] name;
	}
	//------------------------------------------
	//map用CSVデータ
	[System.Serializable]
	public class MapCsvList
	{
		public int      csvMax;
		public string[] name;
	}
	//------------------------------------------
	//miniマップ用CSVデータ
	[System.Serializable]
	public class MiniMapCsvList
	{
		public int      csvMax;
		public string[] name;
	}

	//
	//--------------------------------------------
	public enum DEBUGDISP
	{
		/// <summary>
		/// Menu and test states start at IDLE = 0 and count upward one by one, ending at
		/// ETCETERA_SAVE_TEST = 30.
		/// </summary>
		IDLE = 0,                               //待機
		MAIN_MENU,                              //メニュー
		BATTLE_MENU,                            //バトル用メニュー
		GRAPHIC_MENU,                           //グラフィックメニュー
		ETCETERA_MENU,                          //その他メニュー
		BATTLE_TEST,                            //戦闘挙動テスト
		BATTLE_CHARACTER_SETTEING,    //キャラの設定,
		BATTLE_BG_SETTEING,           //戦闘BG設定,
		BATTLE_CUTIN_SETTEING,        //戦闘カットイン設定,
		BATTLE_BG_TEST,                         //戦闘背景用テスト
		BATTLE_EFFECT_TEST,                     //戦闘effectマテリアルテスト
		BATTLE_MAP_EFFECT_TEST,                 //戦闘MAPeffectテスト
		BATTLE_MAGIC_EFFECT_TEST,               //戦闘魔法演出用テスト
		GRAPHIC_STAND_TEST,                     //立ち絵テスト
		GRAPHIC_UISTAND_TEST,                   //立ち絵テスト
		GRAPHIC_BASTUP_TEST,                    //UIBustUp絵テスト
		GRAPHIC_BG_TEST,                        //戦闘画面 背景テスト
		GRAPHIC_CUT_IN_TEST,                    //戦闘画面 カットインテスト
		GRAPHIC_MINI_ICON_TEST,                 //miniアイコン表示テスト
		GRAPHIC_CHARACTER_SELECT_TEST,          //キャラ選択
		GRAPHIC_FACE_TEST,                      //顔テスト
		GRAPHIC_MVP_TEST,                       //MVPテスト
		GRAPHIC_SDCHARA_TEST,                   //SDキャラテスト
		GRAPHIC_MAP_TEST,                       //マップテスト
		GRAPHIC_MINIMAP_TEST,                   //miniマップテスト
		ETCETERA_SOUND_TEST,                    //サウンドテスト
		ETCETERA_KEYINPUT_TEST,                 //キーテスト
		ETCETERA_TROPHY_TEST,                   //トロフィー取得テスト
		ETCETERA_Add_CONTENT_TEST,              //追加コンテンツテスト
		ETCETERA_BGM_TYPE_TEST,                 //BGMタイプテスト
		ETCETERA_SAVE_TEST,                     //セーブテスト
		
		/// <summary>
		/// Numbering restarts at 0 here, so each sound-test index has the same value as a state
		/// above it. For example, SOUND_TEST_INDEX_SE_VOLUME equals BATTLE_MENU (2). C# rejects two
		/// case labels with equal values in one switch, and ToString on a shared value returns only
		/// one of the names.
		/// </summary>
		SOUND_TEST_INDEX_BGM_VOLUME = 0,
		SOUND_TEST_INDEX_BGM_SELECT,
		SOUND_TEST_INDEX_SE_VOLUME,
		SOUND_TEST_INDEX_SE0_SELECT,
		SOUND_TEST_INDEX_SE1_SELECT,
		SOUND_TEST_INDEX_SE_DOUBLE,
		SOUND_TEST_INDEX_VOICE_VOLUME,
		SOUND_TEST_INDEX_VOICE_FOLDER,
		SOUND_TEST_INDEX_VOICE_NAME,
	}

	//------------------------------------------
	//PrefabのたんCSV用
	[System.Serializable]
	public class PrefabCsvData
	{
		/// <summary>
		/// The constructor sets the numeric fields to 0 and every string field to string.Empty
		/// instead of null.
		/// </summary>
		public int      UnitIndex;              //ユニットのインデックス
		public int      UnitId;                 //ユニットId
		public int      ClassId;                //職業Id
		public string   UnitFileName;           //ユニット名
		public string   UnitFileControlName;    //6オリジナル名
		public string   UnitName;               //文章名
		public string   UnitClassName;          //文章職業名
		public int      UnitOriginalFlag;       //オリジナルの保証するフラグ
		public string   MotionName;             //モーション名

		public PrefabCsvData()
		{
			UnitIndex           = 0;
			UnitId              = 0;
			ClassId             = 0;
			UnitFileName        = string.Empty;
			UnitFileControlName = string.Empty;
			UnitName            = string.Empty;
			UnitClassName       = string.Empty;
			UnitOriginalFlag    = 0;
			MotionName          = string.Empty;
		}
	}
	/// <summary>
	/// UnitMax and Data are not assigned by any constructor in this class.
	/// </summary>
	[System.Serializable]
	public class PrefabCsvList
	{
		public int              UnitMax;
		public PrefabCsvData[]  Data;
	}
	//------------------------------------------
	//実験用のプリセット保存構造
	[System.Serializable]
	public	class	PreSet
	{
		/// <summary>
		/// Set to string.Empty by the constructor.
		/// </summary>
		public	string	Label;		//リストの種類を示すラベル
		public	int[]	Dat;		//リストの数値
		public PreSet()
		{
			Label		= string.Empty;
			// Always 22 entries, all zero after construction.
			Dat			=	new int[22];
		}
	}
	//-------------------------------------------------
}
