/*
 * Sets up a development-only debug display: Initialize takes the system, sound, transition, unit
 * and asset bundle controllers and finds the scene objects named PS4 and AddContentCheck. If no
 * asset bundle controller was passed, it builds and loads one itself before reading the
 * SpriteStudio bundle. It then instantiates the battle and magic scene prefabs under this object
 * and builds a placeholder map magic setup. Next it allocates the per-slot test arrays, runs a
 * chain of table loaders, and sets starting indices and limits for the sound, effect, map effect
 * and transition tests. The order matters: the bundle controller must exist before the battle
 * scene is initialized, and the voice loaders must run before their counts are copied into the
 * sound limits.
 */
using UnityEngine;
using System.Collections.Generic;
using TMPro;
using System;

public partial class MelroroDebugDisp : MonoBehaviour
{

	public TextMeshPro ProMessage;
	public GameObject ProOBJ;
	public GameObject CharacterParentOBJ;

	/// <summary>
	/// Resource paths of the five map effects; Initialize sets MapEffectMax to 5, matching this
	/// length.
	/// </summary>
	public string[] MapEffectName = { "effect/ef_esc",
		"effect/ef_ko",
		"effect/ef_start",
		"effect/ef_tel_out",
		"effect/ef_tel_in" };

	/// <summary>
	/// Jagged array with five rows, one per MapEffectName entry; each row starts null and
	/// Initialize fills none of them.
	/// </summary>
	public string[][] MapEffectAnimeName = new string[5][];

	/// <summary>
	/// Null until Initialize copies them from its arguments; assetBundlesCTRL may then be replaced
	/// by a self-created controller.
	/// </summary>
	_SystemCTRL _sysCTRL;
	SoundPlayerCTRL soundCTRL;
	AssetBundlesCTRL assetBundlesCTRL;

	public GameObject battleSceneOBJ;
	public BattleSceneMain battleScene;
	public UnitManager unitManager;

	public GameObject magicSceneOBJ;
	public MagicSceneMain magicScene;

	/// <summary>
	/// Initialize resets Phase, SubPhase, ContentIndex, SubContentIndex and scenemode to 0 near its
	/// end.
	/// </summary>
	public int Phase;
	public int SubPhase;
	public int ContentIndex;
	public int SubContentIndex;
	public int SubContentIndexMax;

	public int ThaadContentIndex;
	public int ThaadContentMax;

	public int scenemode;
	public int urushiFlag;

	public PreSet[] m_PreSet;
	public int m_nPreSetIndex;
	public int m_nPreSetMax;

	/// <summary>
	/// Initialize gives CharacterIndex and PaintCharacterIndex four slots, and the per-side arrays
	/// below (battleCount, battleKill, escortFlag, WeaponType) two.
	/// </summary>
	public int[] CharacterIndex;
	public int[] PaintCharacterIndex;
	public int[] battleCount;
	public int[] battleKill;
	public int[] escortFlag;
	public int[] WeaponType;
	public int Torphy_Index;
	public int Torphy_Max;


	public PrefabCsvList UnitCsvListData;

	public int[] SampleBGIndex;
	public int[] PaintSampleBGIndex;
	public int[] SampleBGNumber;
	public int[] SampleUnitId;
	public int[] SampleClasID;

	public int[] SampleBGMax;
	public int[] MoveEffectIndex;

	public string[] BattleUnitName;
	public int CutInFlag;
	public int[] CutInNumber;
	public int CutInType;
	public int[] MoveSpeed;
	public int[] ElementType;

	public CharacterAnimeTest m_CharacterAnimeTest;

	public BG[] m_bg;
	public CutIn m_CutIn;
	public StandList[] m_StandList;
	public int m_StandListMax;
	public StandData[] m_StandData;
	public UstandList[] m_UstandList;
	public int m_UstandListMax;
	public int UStandIndex;
	public GameObject UStandOBJ;

	public BustupList[] m_BustupList;
	public int m_BustupListMax;
	public int BustupIndex;
	public GameObject BustUpOBJ;

	public GameObject sspMasterOBJ;
	public GameObject SampleBgB;
	public GameObject SampleBgF;
	public GameObject[] ss6OBJ;
	public SpriteStudioCTRL[] ss6CTRL;
	public GameObject[] ShadowOBj;
	public Transform[] ss6BodyTrans;
	public UnityEngine.Object SampleAnimeController;
	public Animator[] SampleAnime;


	// ADD Start ルシ戦前暗転参照（テスト用）
	public int MapEffectIndex;
	public int MapEffectMax;

	public GameObject[] MapEffectObj;
	public SpriteStudioCTRL[] MapEffectss6CTRL;
	public Animator[] MapEffectAnime;
	// ADD End

	// ADD エフェクト確認
	public int EffectFolderMax;
	public string[] EffectFolderName;
	public string[] EffectName;
	public int[] EffectType;
	public int EffectMax;
	public int EffectIndex;
	public GameObject EffectOBJ;
	// ADD End

	// ADD Start サウンド参照
	public int[] SoundNumberIndex;
	public int[] SoundNumberMin;
	public int[] SoundNumberMax;

	public int SoundDelay;
	public int nextBGMType;
	// ADD End

	public int SystemVoiceNameMax;

	public SystemVoiceName[] m_SystemVoiceName;

	public int VoiceFolderMax;
	public SystemVoiceFolder[] m_SystemVoiceFolder;

	// ADD 背景テーブル、絵参照（テスト用）
	public static int[] BG_F = { 0, 1, 3, 4, 9, 10, 11, 13, 14, 15, 20, 21, 100, 101, 102 };
	/// <summary>
	/// BG_F and BG_Name_F both hold 15 entries; for example, position 12 holds 100 and
	/// "BG_common_night_t01".
	/// </summary>
	public static string[] BG_Name_F =  { "BG26_plain_t01" ,
										  "BG26_plain_f01" ,
										  "BG26_plain_r01" ,
										  "BG26_plain_l01" ,
										  "BG26_desert_t01" ,
										  "BG26_desert_f01" ,
										  "BG26_desert_r01" ,
										  "BG26_desert_l01" ,
										  "BG26_mifu_t01" ,
										  "BG26_mifu_f01" ,
										  "BG26_mifu_r01" ,
										  "BG26_mifu_l01" ,
										  "BG_common_night_t01" ,
										  "BG_common_night_r01" ,
										  "BG_common_night_l01" };

	/// <summary>
	/// BG_B and BG_Name_B both hold 14 entries; position 5 holds 0 and "BG0".
	/// </summary>
	public static int[] BG_B = { 2, 5, 6, 7, 8, 0, 18, 22, 23, 24, 25, 100, 101, 102 };
	public static string[] BG_Name_B = {"BG26_plain_s02" ,
										"BG26_desert_s02" ,
										"BG26_mifu_i01" ,
										"BG26_mifu_i02" ,
										"BG26_mifu_i03" ,
										 "BG0",
										"BG_ctc_grownplant_i01" ,
										"BG_ctc_graveyard_i01" ,
										"BG_ctc_graveyard_i02" ,
										"BG_ctc_graveyard_i03" ,
										"BG_ctc_graveyard_i04" ,
										"BG_common_night_i01" ,
										"BG_common_night_i02" ,
										"BG_common_night_i03"  };

	// ADD Start 戦闘前ルシ暗転 トランジション
	public GameObject[] transitionOBJ;
	/// <summary>
	/// Initialize sizes these four arrays to transitionMax, which it sets to 3.
	/// </summary>
	public Animator[] transitionAnime;
	public Camera[] transitionCamera;
	public int[] transitionTestCount;
	public int transitionIndex;
	public int transitionMax;
	// ADD End

	// ADD Start イベント背景参照（テスト用）
	public int EventBGIndex;
	public int EventBGMax;
	public String[] EventBGName;
	public GameObject EventBgObj;
	// ADD End

	public int TextPaintFlag;

	// ADD Start 魔法参照
	public MapMagicData mapMagicData;
	// ADD End
	// ADD Start ミニアイコン参照（テスト用）
	public MiniIconS m_MiniIcon;
	// ADD End
	public CutInData m_CutInData;

	// ADD Start CutInデータ参照
	public CutInCSVData m_CutInCSVData;
	// ADD End

	// ADD Start CSVデータ参照
	public CharacterSelectCsvList m_CharacterSelectCsvList;
	public FaceCsvList m_FaceCsvList;
	public MVPCsvList m_MVPCsvList;
	public SdCharaCsvList m_SdCharaCsvList;
	public MapCsvList m_MapCsvList;
	public MiniMapCsvList m_MiniMapCsvList;
	// ADD End

	// ADD Start 共通グラフィック参照（テスト用）
	public GameObject commonGlaphicsOBJ;
	public GameObject commonGlaphicsbgOBJ;
	public int commonGlaphicsIndex;
	public int commonGlaphicsMax;
	// ADD End

	public UnityEngine.AssetBundle assetBundle;

	// ADD Start ps4Trophy
	public GameObject Ps4Obj;
	public PS4_Trophy Ps4_trophy;
	// ADD End

	// ADD Start
	public GameObject AddContentCheckOBJ;
	public AddContentCheck AddContentCheckScript;
	// ADD End

	public const int _BATTLEINFO_METER_L_PLAYERHP = 0;
	/// <summary>
	/// Meter ids run 0 to 3: left player and NPC, then right enemy and NPC.
	/// </summary>
	public const int _BATTLEINFO_METER_L_NPCHP = 1;
	public const int _BATTLEINFO_METER_R_ENEMYHP = 2;
	public const int _BATTLEINFO_METER_R_NPCHP = 3;

	/// <summary>
	/// The nine per-field text constants below run 0 to 8, so the right-hand start value of 9 sits
	/// just past them.
	/// </summary>
	public const int _BATTLEINFO_TEXT_L_TOP = 0;
	public const int _BATTLEINFO_TEXT_R_TOP = 9;

	public const int _BATTLEINFO_TEXT_ATK = 0;
	public const int _BATTLEINFO_TEXT_DEF = 1;
	public const int _BATTLEINFO_TEXT_LAND = 2;
	public const int _BATTLEINFO_TEXT_NAME = 3;
	public const int _BATTLEINFO_TEXT_LEVEL = 4;
	public const int _BATTLEINFO_TEXT_PL_HP = 5;
	public const int _BATTLEINFO_TEXT_PL_HPMAX = 6;
	public const int _BATTLEINFO_TEXT_NP_HP = 7;
	public const int _BATTLEINFO_TEXT_NP_HPMAX = 8;

	/// <summary>
	/// Image slots 0 to 3: a bust-up and a unit image for each side.
	/// </summary>
	public const int _BATTLEINFO_IMAGE_L_BUSTUP = 0;
	public const int _BATTLEINFO_IMAGE_L_UNIT = 1;
	public const int _BATTLEINFO_IMAGE_R_BUSTUP = 2;
	public const int _BATTLEINFO_IMAGE_R_UNIT = 3;

	/// <summary>
	/// Part ids 0 to 9: HP and plate pairs for the left player and NPC, then for the right enemy
	/// and NPC, then the left and right level parts.
	/// </summary>
	public const int _BATTLEINFO_PARTS_L_PL_HP = 0;
	public const int _BATTLEINFO_PARTS_L_PL_PLATE = 1;
	public const int _BATTLEINFO_PARTS_L_NP_HP = 2;
	public const int _BATTLEINFO_PARTS_L_NP_PLATE = 3;
	public const int _BATTLEINFO_PARTS_R_EN_HP = 4;
	public const int _BATTLEINFO_PARTS_R_EN_PLATE = 5;
	public const int _BATTLEINFO_PARTS_R_NP_HP = 6;
	public const int _BATTLEINFO_PARTS_R_NP_PLATE = 7;
	public const int _BATTLEINFO_PARTS_L_LEVEL = 8;
	public const int _BATTLEINFO_PARTS_R_LEVEL = 9;

	private GameObject battleInfomationOBJ;
	private AnimationPartsCTRL battleInfomationCTRL;

	/// <summary>
	/// 初期化処理
	/// !!!!!!!!注意!!!!!!!!!
	///Development簡易呼び出し専用なので、通常利用下では行わないでください。
	/// </summary>
	/// <param name="_SysCTRL"></param>
	/// <param name="sound"></param>
	public void Initialize(_SystemCTRL _SysCTRL, SoundPlayerCTRL sound, TransitionCTRL transition, UnitManager unitmanager, AssetBundlesCTRL assetBundlesctrl )
	{

		_sysCTRL = _SysCTRL;
		soundCTRL = sound;
		unitManager = unitmanager;
		assetBundlesCTRL = assetBundlesctrl;

		// Add Start
		Ps4Obj = null;
		// Ps4Obj is set to null just before this check, so the lookup runs on every call.
		// GameObject.Find returns null when no active object has this name, and the .gameObject
		// access would then throw, so the scene must contain it.
		if (Ps4Obj == null)
		{
			Ps4Obj = GameObject.Find("PS4").gameObject;
			Ps4_trophy = Ps4Obj.GetComponent<PS4_Trophy>();
		}
		// Add End

		// Add Start
		AddContentCheckOBJ = null;
		if (AddContentCheckOBJ == null)
		{
			// Same rule as the PS4 lookup: an active AddContentCheck object is required.
			AddContentCheckOBJ = GameObject.Find("AddContentCheck").gameObject;
			AddContentCheckScript = AddContentCheckOBJ.GetComponent<AddContentCheck>();
		}

		// assetbundlesが渡されていなかった時に自分で読む
		if( assetBundlesCTRL == null ){
			GameObject assetObj = null;
			// Fallback path: load the prefab, instantiate it, then call Initialize before
			// LoadAssetBundle.
			assetObj = (GameObject)Resources.Load("melroro/prefab/AssetBundlesCTRL");
			assetObj = (GameObject)MonoBehaviour.Instantiate(assetObj);
			assetBundlesCTRL = assetObj.GetComponent<AssetBundlesCTRL>();
			assetBundlesCTRL.Initialize();
			assetBundlesCTRL.LoadAssetBundle();

			// Spins on the calling thread until GetLoadFlag returns 0, so the bundle read below
			// happens only after loading reports done.
			while( assetBundlesCTRL.GetLoadFlag() != 0 ){
			}
		}
		// Reads the bundle from whichever controller is set, passed in or self-created.
		assetBundle = assetBundlesCTRL.GetAssetBundle_SpriteStudio();

		// SpriteStudioCTRLマスター
		sspMasterOBJ = (GameObject)Resources.Load("prefab/SpriteStudioCTRL");

		// 戦闘画面
		GameObject obj;
		obj = (GameObject)Resources.Load("prefab/battle/BattleSceneMain");
		battleSceneOBJ = MonoBehaviour.Instantiate(obj);
		battleScene = battleSceneOBJ.GetComponent<BattleSceneMain>();
		// Passes the field assetBundlesCTRL, possibly the self-created one, rather than the
		// parameter, and null for four other slots.
		battleScene.Initialize(_SysCTRL, sound, transition, null, null, unitmanager, null, null, assetBundlesCTRL);
		battleScene.SetbattleInfomationSetParent(this.transform);
		battleSceneOBJ.name = "BattleScene";
		// Parented under this object, so destroying this object also destroys the battle scene.
		battleSceneOBJ.transform.SetParent(this.transform);


		// 魔法画面
		obj = (GameObject)Resources.Load("melroro/prefab/MagicSceneMain");
		magicSceneOBJ = MonoBehaviour.Instantiate(obj);
		magicScene = magicSceneOBJ.GetComponent<MagicSceneMain>();
		// The magic scene gets the same controllers but no asset bundle controller.
		magicScene.Initialize(_SysCTRL, sound, transition, null, null, unitmanager, null, null);
		magicSceneOBJ.name = "MagicScene";
		magicSceneOBJ.transform.SetParent(this.transform);


		//マップ上魔法データ生成
		mapMagicData = new MapMagicData();
		mapMagicData.magicSceneInfo.magicnumber = 0;
		mapMagicData.magicSceneInfo.magicdata = new GameCommon.MagicData();

		// Placeholder attacker: Initialize(unitmanager) runs before UnitInitialize. A fresh
		// CharactorData with charactorID 100 is attached, and graphics are set to null.
		mapMagicData.magicSceneInfo.attackUnit = new UnitCTRL();
		mapMagicData.magicSceneInfo.attackUnit.Initialize( unitmanager );
		mapMagicData.magicSceneInfo.attackUnit.UnitInitialize();
		mapMagicData.magicSceneInfo.attackUnit.charactorData = new GameCommon.CharactorData();
		mapMagicData.magicSceneInfo.attackUnit.charactorData.charactorID = 100;
		mapMagicData.magicSceneInfo.attackUnit.SetUnitGraphics( null );
		// A single placeholder target goes through the same Initialize then UnitInitialize order,
		// with a null game object.
		mapMagicData.magicSceneInfo.targetUnit = new List<UnitCTRL>();
		mapMagicData.magicSceneInfo.targetUnit.Add( new UnitCTRL() );
		mapMagicData.magicSceneInfo.targetUnit[0].Initialize( unitmanager );
		mapMagicData.magicSceneInfo.targetUnit[0].UnitInitialize();
		mapMagicData.magicSceneInfo.targetUnit[0].SetUnitGameObject( null );
		


		mapMagicData.magicIndex = 0;
		// The magic selection starts at index 0 with an upper value of 63.
		mapMagicData.magicMax = 63;
		mapMagicData.magicPosIndex = 0;

		UnitCsvListData = new PrefabCsvList();

		m_nPreSetIndex = 0;

		CharacterIndex = new int[4];
		PaintCharacterIndex = new int[4];

		battleCount = new int[2];

		battleKill = new int[2];

		escortFlag = new int[2];

		WeaponType = new int[2];
		
		SampleBGIndex = new int[4];
		PaintSampleBGIndex = new int[4];
		SampleBGNumber = new int[4];
		SampleUnitId = new int[4];
		SampleClasID = new int[4];

		CutInNumber = new int[2];

		MoveSpeed = new int[2];

		ElementType = new int[4];

		SampleBgB = null;
		SampleBgF = null;

		CharacterParentOBJ = null;

		ss6OBJ = new GameObject[2];
		ss6CTRL = new SpriteStudioCTRL[2];
		ShadowOBj = new GameObject[2];
		ss6BodyTrans = new Transform[2];
		SampleAnime = new Animator[2];

		for( int i = 0; i < 2; i ++)
		{
			ss6OBJ[i] = null;
			ss6CTRL[i] = null;
			ShadowOBj[i] = null;
			ss6BodyTrans[i] = null;
			SampleAnime[i] = null;
		}

		BattleUnitName = new string[4];
		for(int i = 0; i < 4; i ++)
		{
			// Every one of the four slots starts with the same unit name.
			BattleUnitName[i] = "unit180_129";
		}

		// Runs after the per-slot arrays above exist and before the table loaders.
		StausReSet();

		// Add Start Unitの処刑者データベンチデーデータ読み込み
		loadUnitNameData();
		// Add End

		SampleBGMax = new int[4];

		MoveEffectIndex = new int[2];

		m_CutInData = new CutInData();
		// Add Start
		m_CutInData = new CutInData();
		m_CutInCSVData = new CutInCSVData();
		// Add End

		// Add Start 瘴気関連テスト用
		urushiFlag = 0;
		// Add End

		// Add Start 共通グラフィック関連参照（テスト用）
		commonGlaphicsOBJ = null;
		commonGlaphicsbgOBJ = null;
		// Table loaders run one after another; each fills the list or data field of the same name
		// declared above.
		loadBGFData();
		loadBGBData();
		loadPreSetData();
		loadStandList();
		// Add End
		loadUstandList();
		loadBustupList();
		// Add Start 音声まとめ
		loadSystemVoiceNameList();
		loadSystemVoiceFolderList();
		loadEventBGName();
		loadMagicData();
		loadCutInData();
		loadCharacterSelectData();
		loadFaceData();
		loadMVPData();
		loadSdCharaData();
		loadMapData();
		loadMiniMapData();
		// Add End

		m_StandData = new StandData[2];

		m_StandData[0] = new StandData();
		m_StandData[1] = new StandData();

		m_StandData[0].StandAnimeIndex = 0;
		m_StandData[0].StandIndex = 33;

		m_StandData[1].StandAnimeIndex = 0;
		m_StandData[1].StandIndex = 33;

		// Add Start
		EffectFolderMax = 6;
		EffectFolderName = new string[EffectFolderMax];
		EffectIndex = 0;
		
		EffectFolderName[0] = "BattleEffect/Hit3DVol1/Prefabs/";
		EffectFolderName[1] = "BattleEffect/HitVol1/Prefabs/";
		EffectFolderName[2] = "BattleEffect/HitVol2/Prefabs/";
		EffectFolderName[3] = "BattleEffect/HitVol3/Prefabs/";
		EffectFolderName[4] = "BattleEffect/Shot3D/Prefabs/";
		EffectFolderName[5] = "BattleEffect/SpPack/Prefabs/";

		loadEffectData();

		// Element types alternate 0, 1, 0, 1 across the four slots.
		ElementType[0] = 0;
		ElementType[1] = 1;
		ElementType[2] = 0;
		ElementType[3] = 1;

		EffectOBJ = null;
		// Add End

		// Add Start サウンドテスト
		SoundNumberIndex = new int[9];
		SoundNumberMin = new int[9];

		for(int i = 0; i < 9; i ++ ){
			SoundNumberMin[i] = 0;
		}

		SoundNumberMax = new int[9];
		SoundNumberMax[1] = 110;
		SoundNumberMax[3] = 279;
		SoundNumberMax[4] = 279;
		SoundNumberMax[5] = 30;
		// Slots 7 and 8 copy the counts as they stand at this point. Moving the voice loaders
		// below this line would change the copied values.
		SoundNumberMax[7] = VoiceFolderMax;
		SoundNumberMax[8] = SystemVoiceNameMax;
		// Slots 0, 2 and 6 cap at 6 and are then set to start at 3.
		SoundNumberMax[0] = 6;
		SoundNumberMax[2] = 6;
		SoundNumberMax[6] = 6;

		// Copies each minimum (0) into its index, after which slots 0, 2, 6 and 7 are overridden.
		for(int i = 0; i < 9; i ++ ){
			SoundNumberIndex[i] = SoundNumberMin[i];
		}

		SoundNumberIndex[0] = 3;
		SoundNumberIndex[2] = 3;
		SoundNumberIndex[6] = 3;
		SoundNumberIndex[7] = 9;

		// Slots 0, 2 and 6 are the BGM, SE and voice volumes, so each volume starts at 3.
		soundCTRL.Audio_VolumeBGM(SoundNumberIndex[0]);
		soundCTRL.Audio_VolumeSE(SoundNumberIndex[2]);
		soundCTRL.Audio_VolumeVOICE(SoundNumberIndex[6]);

		// Add End

		Phase = 0;
		SubPhase = 0;
		ContentIndex = 0;
		SubContentIndex = 0;
		scenemode = 0;

		// Runs after the sound setup and the Phase reset.
		LoadBattleStatus();


		// Add Start
		m_CharacterAnimeTest = new CharacterAnimeTest();
		// Add End

		m_bg = new BG[2];

		m_bg[0] = new BG();
		m_bg[1] = new BG();

		EventBGIndex = 0;

		TextPaintFlag = 1;

		Torphy_Index = 0;
		// The trophy index starts at 0 with a maximum of 24.
		Torphy_Max = 24;

		// Add Start ルシ戦前暗転参照（テスト用）
		MapEffectIndex = 0;
		// MapEffectMax equals the MapEffectName length (5). Each of the two effect object,
		// controller and animator slots starts null.
		MapEffectMax = 5;
		MapEffectObj = new GameObject[2];
		MapEffectss6CTRL = new SpriteStudioCTRL[2];
		MapEffectAnime = new Animator[2];

		for(int i = 0; i < 2; i++ ){
			MapEffectObj[i] = null;
			MapEffectss6CTRL[i] = null;
			MapEffectAnime[i] = null;
		}
		// Add End

		// ミニアイコン
		m_MiniIcon = new MiniIconS();

		// Add Start 戦闘前ルシ暗転
		transitionIndex = 0;
		// The load loop below uses a literal 3 that equals transitionMax. Changing one without the
		// other would leave array slots unfilled or index past the arrays.
		transitionMax = 3;
		transitionOBJ = new GameObject[transitionMax];
		transitionAnime = new Animator[transitionMax];
		transitionCamera = new Camera[transitionMax];
		transitionTestCount = new int[transitionMax];

		for(int i = 0; i < 3; i++ ){
			// Loads TransitionBattle0 to TransitionBattle2 and instantiates each inactive under
			// this object. Each prefab must have children named Battle (with an Animator) and
			// RTex_Camera (with a Camera), or Find returns null and the .gameObject access throws.
			obj = Resources.Load<GameObject>("transition/TransitionBattle"+i);
			transitionOBJ[i] = MonoBehaviour.Instantiate(obj);
			transitionOBJ[i].SetActive(false);
			transitionOBJ[i].transform.SetParent(this.transform);

			obj = transitionOBJ[i].transform.Find( "Battle" ).gameObject;
			transitionAnime[i] = obj.GetComponent<Animator>();

			obj = transitionOBJ[i].transform.Find( "RTex_Camera" ).gameObject;
			transitionCamera[i] = obj.GetComponent<Camera>();
		}

		// Add End

		GameObject obj2 = GameObject.Find("MapUICamera");
		Camera cam = obj2.GetComponent<Camera>();
		cam.nearClipPlane = -2000.0f;
	}
}
