//---------------------------------------------------------------
// Unity 共通
using UnityEngine;
// Object関連
using UnityEngine.UI;

// TMPro（TextMeshPro）関連
using TMPro;
using System.Collections.Generic;

//---------------------------------------------------------------
public partial class WindowManager : MonoBehaviour
{
	/// <summary>
	/// Private fields like these are not serialized by Unity, so they start as null and hold a
	/// value only once something assigns them at runtime.
	/// </summary>
	private _SystemCTRL _sysCTRL;
	private SoundPlayerCTRL soundCTRL;
	/// <summary>
	/// With no access modifier these two fields are private, the C# default for class members.
	/// </summary>
	UnitManager unitManager;
	GameCommon.SystemBackupData systemSaveData;


	/// <summary>
	/// Unity serializes public fields of types it supports, so values set in the Inspector for such
	/// public fields are what the component starts with. Public int fields left unset start at 0.
	/// </summary>
	public GameCommon.GameSystemWork gameSystemWork;

	/// <summary>
	/// Both are plain ints with no range enforced here, and a fresh component starts with each at
	/// 0.
	/// </summary>
	public int sceneMode;
	public int initFlag;

	public int messageDataCount;

	/// <summary>
	/// The array and scenarioInfoDataCount are separate fields. Nothing here ties the count to the
	/// array's Length, so changing only one lets the two disagree.
	/// </summary>
	public GameCommon.ScenarioInfoData[] scenarioInfoData;
	public int scenarioInfoDataCount;

	public GameCommon.ItemShopData itemShopData;

	// ミニマップUIのオブジェクト
	public GameObject MiniMapOBJ;
	// ミニマップUIのスクリプト
	public GameMiniMapPaint MiniMapCTRL;
	public int MiniMapPaint;

	/// <summary>
	/// There are four font assets, one per suffix (JPN, ENG, CHA, KOR). The logo and title menu
	/// fields below come in the same count of four variants.
	/// </summary>
	public TMP_FontAsset fontJPN;
	public TMP_FontAsset fontENG;
	public TMP_FontAsset fontCHA;
	public TMP_FontAsset fontKOR;

	// パーツオブジェクトの定義-------------------------------------------------------------
	private GameObject debugBootSelectorOBJ;
	/// <summary>
	/// Most sections below are held as a pair: a GameObject and a controller component. The two are
	/// independent references, so nothing in these declarations ties a controller to the object
	/// beside it.
	/// </summary>
	private AnimationPartsCTRL debugBootSelectorCTRL;

	/// <summary>
	/// This fade object has no controller field, unlike most sections.
	/// </summary>
	private GameObject bg_BlackFadeOBJ;

	private GameObject languageSelectOBJ;
	private AnimationPartsCTRL languageSelectCTRL;

	/// <summary>
	/// The unsuffixed field plus the _EN, _CH and _KR fields give four logo pairs. The title menu
	/// sets below repeat the same four-way split.
	/// </summary>
	private GameObject makerLogoOBJ;
	private AnimationPartsCTRL makerLogoCTRL;
	private GameObject makerLogoOBJ_EN;
	private AnimationPartsCTRL makerLogoCTRL_EN;
	private GameObject makerLogoOBJ_CH;
	private AnimationPartsCTRL makerLogoCTRL_CH;
	private GameObject makerLogoOBJ_KR;
	private AnimationPartsCTRL makerLogoCTRL_KR;

	private GameObject titleMenuOBJ;
	private AnimationPartsCTRL titleMenuCTRL;
	private GameObject titleMenuOBJ_EN;
	private AnimationPartsCTRL titleMenuCTRL_EN;
	private GameObject titleMenuOBJ_CH;
	private AnimationPartsCTRL titleMenuCTRL_CH;
	private GameObject titleMenuOBJ_KR;
	private AnimationPartsCTRL titleMenuCTRL_KR;

	/// <summary>
	/// titleMenuU… is a second four-way set kept alongside titleMenu…, and it has its own selector
	/// pair (titleSelectorU…) below.
	/// </summary>
	private GameObject titleMenuUOBJ;
	private AnimationPartsCTRL titleMenuUCTRL;
	private GameObject titleMenuUOBJ_EN;
	private AnimationPartsCTRL titleMenuUCTRL_EN;
	private GameObject titleMenuUOBJ_CH;
	private AnimationPartsCTRL titleMenuUCTRL_CH;
	private GameObject titleMenuUOBJ_KR;
	private AnimationPartsCTRL titleMenuUCTRL_KR;

	private GameObject titleSelectorOBJ;
	private AnimationPartsCTRL titleSelectorCTRL;

	private GameObject titleSelectorUOBJ;
	private AnimationPartsCTRL titleSelectorUCTRL;

	private GameObject titleQuestionOBJ;
	private AnimationPartsCTRL titleQuestionCTRL;

	private GameObject configMenuOBJ;
	private AnimationPartsCTRL configMenuCTRL;

	private GameObject overallCommandOBJ;
	private AnimationPartsCTRL overallCommandCTRL;

	private GameObject unitListOBJ;
	private AnimationPartsCTRL unitListCTRL;

	private GameObject unitInformationOBJ;
	private AnimationPartsCTRL unitInformationCTRL;

	private GameObject commanderInformationOBJ;
	private AnimationPartsCTRL commanderInformationCTRL;

	private GameObject commanderMenuOBJ;
	private AnimationPartsCTRL commanderMenuCTRL;

	private GameObject commanderListOBJ;
	private AnimationPartsCTRL commanderListCTRL;

	private GameObject magicSelectOBJ;
	private AnimationPartsCTRL magicSelectCTRL;

	/// <summary>
	/// Unlike its neighbours, this pair's controller is typed TileMapCTRL rather than
	/// AnimationPartsCTRL. talkWindowSmallCTRL below is likewise typed TalkWindowCTRL.
	/// </summary>
	private GameObject magicTilePreviewOBJ;
	private TileMapCTRL magicTilePreviewCTRL;

	private GameObject mercenaryCommandOBJ;
	private AnimationPartsCTRL mercenaryCommandCTRL;

	private GameObject unitCommandOBJ;
	private AnimationPartsCTRL unitCommandCTRL;

	private GameObject talkWindowSmallOBJ;
	private TalkWindowCTRL talkWindowSmallCTRL;

	private GameObject expGetWindowOBJ;
	private AnimationPartsCTRL expGetWindowCTRL;

	private GameObject standbyMenuOBJ;
	private AnimationPartsCTRL standbyMenuCTRL;

	private GameObject standbyCommanderListOBJ;
	private AnimationPartsCTRL standbyCommanderListCTRL;

	private GameObject standbyMercenaryListOBJ;
	private AnimationPartsCTRL standbyMercenaryListCTRL;

	private GameObject standbyMercenaryBuyOBJ;
	private AnimationPartsCTRL standbyMercenaryBuyCTRL;

	private GameObject stageResultOBJ;
	private AnimationPartsCTRL stageResultCTRL;

	private GameObject systemMessageOBJ;
	private AnimationPartsCTRL systemMessageCTRL;

	private GameObject miniSelectOBJ;
	private AnimationPartsCTRL miniSelectCTRL;

	private GameObject battleInfomationOBJ;
	private AnimationPartsCTRL battleInfomationCTRL;

	private GameObject backLogWindowOBJ;
	private AnimationPartsCTRL backLogWindowCTRL;

	private GameObject mapAttributeWindowOBJ;
	private AnimationPartsCTRL mapAttributeWindowCTRL;

	private GameObject winLoseWindowOBJ;
	private AnimationPartsCTRL winLoseWindowCTRL;

	private GameObject preResultWindowOBJ;
	private AnimationPartsCTRL preResultWindowCTRL;

	private GameObject commanderChangeOBJ;
	private AnimationPartsCTRL commanderChangeCTRL;

	private GameObject vicinityMapOBJ;
	private AnimationPartsCTRL vicinityMapCTRL;

	private GameObject inGameManualOBJ;
	private AnimationPartsCTRL inGameManualCTRL;

	/// <summary>
	/// mainMenuMinimapOBJ is a lone GameObject with no controller, declared beside the main menu
	/// pair.
	/// </summary>
	private GameObject mainMenuMinimapOBJ;
	private GameObject mainMenuOBJ;
	private AnimationPartsCTRL mainMenuCTRL;

	private GameObject scenarioSelectOBJ;
	private AnimationPartsCTRL scenarioSelectCTRL;

	private GameObject classTreeOBJ;
	private AnimationPartsCTRL classTreeCTRL;

	private GameObject skillMenuOBJ;
	private AnimationPartsCTRL skillMenuCTRL;

	private GameObject mercenaryListOBJ;
	private AnimationPartsCTRL mercenaryListCTRL;

	private GameObject itemListOBJ;
	private AnimationPartsCTRL itemListCTRL;

	private GameObject itemShopOBJ;
	private AnimationPartsCTRL itemShopCTRL;

	private GameObject saveLoadMenuOBJ;
	private AnimationPartsCTRL saveLoadMenuCTRL;

	private GameObject minimapInfomationOBJ;
	private AnimationPartsCTRL minimapInfomationCTRL;

	private GameObject scenarioTreeOBJ;
	private AnimationPartsCTRL scenarioTreeCTRL;
	/// <summary>
	/// Besides its pair, the scenario tree keeps separate chapter and tree objects for LANG1 and
	/// LANG2. Each of those four objects has a matching Vector3 below.
	/// </summary>
	private GameObject scenariotreeLang1ChapterOBJ;
	private GameObject scenariotreeLang1TreeOBJ;
	private GameObject scenariotreeLang2ChapterOBJ;
	private GameObject scenariotreeLang2TreeOBJ;
	private Vector3 vecLang1Chapter;
	private Vector3 vecLang1Tree;
	private Vector3 vecLang2Chapter;
	private Vector3 vecLang2Tree;
	/// <summary>
	/// These fields hold source and destination positions for the tree and the chapter, plus a
	/// timer, a timer count and a flag. Vector3 is a struct, so each position starts as
	/// Vector3.zero and assigning one copies the value. The floats and treeMoveFlag start at 0.
	/// </summary>
	private Vector3 treeMoveSRC;
	private Vector3 chapMoveSRC;
	private Vector3 treeMoveDST;
	private Vector3 chapMoveDST;
	private float treeMoveTimer;
	private float treeMoveTimerCount;
	private int treeMoveFlag;

	private GameObject infomationBarOBJ;
	private AnimationPartsCTRL infomationBarCTRL;

	private GameObject epilogueMessageOBJ;
	private AnimationPartsCTRL epilogueMessageCTRL;

	
	
	private GameObject staffRollOBJ;
	private AnimationPartsCTRL staffRollCTRL;
	 
	//---------------------------------------------------------------
	private AnimationPartsCTRL[] windowUIList;

	/// <summary>
	/// The UISelect_ arrays are declared together with no initializers, so each is null until
	/// allocated. Allocating UISelect_ListData creates only the array; every element stays null
	/// until a List&lt;int&gt; is stored in it.
	/// </summary>
	private int[] UISelect_page;
	private int[] UISelect_pageMax;
	private int[] UISelect_cursolPos;
	private int[] UISelect_cursolOffset;
	private int[] UISelect_pageSize;
	private int[] UISelect_Mode;
	private int[] UISelect_CountX;
	private int[] UISelect_CountY;
	private int[] UISelect_MoveX;
	private int[] UISelect_MoveY;
	private int[] UISelect_Total;
	private int[] UISelect_ButtonFlag;
	// Listを使用するより選択リストの配列を作る、unsignでは負の値使えない
	private List<int>[] UISelect_ListData;
	/// <summary>
	/// These two complete the UISelect_ set. They are int arrays as well and are also null until
	/// allocated.
	/// </summary>
	private int[] UISelect_UnitIndex;
	private int[] UISelect_CursolSE;



	/// <summary>
	/// A List field with no initializer is null, not empty, so it has to be created before Add or
	/// Count is used on it.
	/// </summary>
	private List<UnitCTRL> unitList;

	/// <summary>
	/// Both are public UnitCTRL references that start null. Reading a member through either before
	/// assignment throws NullReferenceException.
	/// </summary>
	public UnitCTRL selectedUnitCTRL;
	public UnitCTRL targetUnitCTRL;

	/// <summary>
	/// These are rectangular int[,] arrays, null until allocated. Once created, their bounds are
	/// fixed and are read with GetLength(0) and GetLength(1).
	/// </summary>
	public int[,] magicmap1;
	public int[,] magicmap2;

	/// <summary>
	/// These public path strings are null until set, either in the Inspector through Unity
	/// serialization or by code.
	/// </summary>
	public string Path_CharaFace;
	public string Path_CharaSD;
	public string Path_CharaBustUp;
	public string Path_CharaStand;
	public string Path_UIStand;
	public string Path_MVPStand;
	public string Path_CharaSelect;

	public string Path_InGameManual;


	/// <summary>
	/// These are three distinct state values, 0 to 2. The constants from here down are compile-time
	/// const values, copied into every place that uses them. Numbers repeat across groups, so a
	/// value only has meaning within its own group.
	/// </summary>
	public const int _ANM_STATE_IDLE = 0x00; //通常
	public const int _ANM_STATE_SELECT = 0x01; //選択中
	public const int _ANM_STATE_ON = 0x02; //表示

	//---------------------------------------------------------------
	//Epilogueパーツのテキスト管理番号
	public const int _EPILOGUE_TEXT_STORY = 0x00;
	/// <summary>
	/// The epilogue text numbers run 0 to 3 in order, STORY through WITHDRAW.
	/// </summary>
	public const int _EPILOGUE_TEXT_NAME = 0x01;
	public const int _EPILOGUE_TEXT_KILLCOUNT = 0x02;
	public const int _EPILOGUE_TEXT_WITHDRAW = 0x03;

	//---------------------------------------------------------------

	//タイトル選択のカーソル管理番号
	public const int _TITLESELECTOR_CURSOL_TOP = 0x00;
	/// <summary>
	/// The title selector numbers are TOP 0, LR1 5 and LR2 8. That leaves five numbers from TOP up
	/// to LR1 and three from LR1 up to LR2.
	/// </summary>
	public const int _TITLESELECTOR_CURSOL_LR1 = 0x05;
	public const int _TITLESELECTOR_CURSOL_LR2 = 0x08;

	//---------------------------------------------------------------

	public const int _TITLEQUESTION_TEXT_CARD0 = 0x0;
	/// <summary>
	/// The title question texts occupy 0 to 3: three cards followed by the message.
	/// </summary>
	public const int _TITLEQUESTION_TEXT_CARD1 = 0x1;
	public const int _TITLEQUESTION_TEXT_CARD2 = 0x2;
	public const int _TITLEQUESTION_TEXT_MESSAGE = 0x3;

	//---------------------------------------------------------------
	//Questionパーツの定義ファイル

	public const int _QUESTION_PARTS_QUESTION = 0x0;
	/// <summary>
	/// The question part numbers run contiguously from 0 to 4.
	/// </summary>
	public const int _QUESTION_PARTS_MESSAGE = 0x1;
	public const int _QUESTION_PARTS_CHARA = 0x2;
	public const int _QUESTION_PARTS_LUSIRIS = 0x3;
	public const int _QUESTION_PARTS_LUSIRIS_U = 0x4;

	//---------------------------------------------------------------
	//コンフィグメニューのパーツ
	public const int _CONFIGMENU_PARTS_SE = 0x0;
	/// <summary>
	/// Each config range starts where the previous one ends: SE 0–4, BGM 5–9, VOICE 10–14, BGMSET
	/// 15–20, MSPEED 21–22, BTLSKIP 23–24, KEYCONF 25–28, LANGUAGE 29–32, then NAGI 33 and URUSHI
	/// 37. The values are literals, not derived from each other, so changing one _COUNT does not
	/// move the next range's start.
	/// </summary>
	public const int _CONFIGMENU_PARTS_SE_COUNT = 0x5;
	public const int _CONFIGMENU_PARTS_BGM = 0x5;
	public const int _CONFIGMENU_PARTS_BGM_COUNT = 0x5;
	public const int _CONFIGMENU_PARTS_VOICE = 0xa;
	public const int _CONFIGMENU_PARTS_VOICE_COUNT = 0x5;
	public const int _CONFIGMENU_PARTS_BGMSET = 0xf;
	public const int _CONFIGMENU_PARTS_BGMSET_COUNT = 0x6;
	public const int _CONFIGMENU_PARTS_MSPEED = 0x15;
	public const int _CONFIGMENU_PARTS_MSPEED_COUNT = 0x2;
	public const int _CONFIGMENU_PARTS_BTLSKIP = 0x17;
	public const int _CONFIGMENU_PARTS_BTLSKIP_COUNT = 0x2;
	public const int _CONFIGMENU_PARTS_KEYCONF = 0x19;
	public const int _CONFIGMENU_PARTS_KEYCONF_COUNT = 0x4;
	public const int _CONFIGMENU_PARTS_LANGUAGE = 0x1d;
	public const int _CONFIGMENU_PARTS_LANGUAGE_COUNT = 0x4;
	public const int _CONFIGMENU_PARTS_NAGI = 0x21;
	public const int _CONFIGMENU_PARTS_URUSHI = 0x25;

	// コンフィグメニューのテキスト管理番号
	public const int _CONFIGMENU_PARTS_LANG1 = 0x1;
	/// <summary>
	/// LANG1 and LANG2 are 1 and 2, and BG below is 3. These small values form their own set, apart
	/// from the part ranges above.
	/// </summary>
	public const int _CONFIGMENU_PARTS_LANG2 = 0x2;

	// コンフィグメニューのゲージ
	public const int _CONFIGMENU_PARTS_BG = 0x3;

	//---------------------------------------------------------------
	
	// ミニマップのイメージ
	public const int _MAPINFO_PARTS_MAP = 0x0;
	/// <summary>
	/// The map info part numbers run contiguously from 0 to 7, with MINIMAP last.
	/// </summary>
	public const int _MAPINFO_PARTS_MAPINFO = 0x1;
	public const int _MAPINFO_PARTS_MAPNAME = 0x2;
	public const int _MAPINFO_PARTS_PLAYER = 0x3;
	public const int _MAPINFO_PARTS_ENEMY = 0x4;
	public const int _MAPINFO_PARTS_NPC = 0x5;
	public const int _MAPINFO_PARTS_BLACK0 = 0x06;
	public const int _MAPINFO_PARTS_MINIMAP = 0x07;

	//-------------------------------------

	// 総合コマンドのテキスト管理番号
	public const int _OVACOMMAND_TEXT_WIN = 0x0;
	/// <summary>
	/// The overall command text numbers run 0 to 5, WIN through SCENARIONAME.
	/// </summary>
	public const int _OVACOMMAND_TEXT_LOSE = 0x1;
	public const int _OVACOMMAND_TEXT_TURN = 0x2;
	public const int _OVACOMMAND_TEXT_INFO = 0x3;
	public const int _OVACOMMAND_TEXT_SCENARIONUM = 0x4;
	public const int _OVACOMMAND_TEXT_SCENARIONAME = 0x5;

	//---------------------------------------------------------------

	// ユニットリストのテキスト管理番号
	public const int _UNITLIST_TEXT_Name = 0x0;
	/// <summary>
	/// The unit list per-entry texts occupy 0 to 10. The page and category numbers jump to
	/// 0x37–0x39 (55–57).
	/// </summary>
	public const int _UNITLIST_TEXT_Class = 0x1;
	public const int _UNITLIST_TEXT_Occupation = 0x2;
	public const int _UNITLIST_TEXT_Level = 0x3;
	public const int _UNITLIST_TEXT_HP = 0x4;
	public const int _UNITLIST_TEXT_HPMax = 0x5;
	public const int _UNITLIST_TEXT_MOV = 0x6;
	public const int _UNITLIST_TEXT_ATK = 0x7;
	public const int _UNITLIST_TEXT_DEF = 0x8;
	public const int _UNITLIST_TEXT_MER_NAME = 0x9;
	public const int _UNITLIST_TEXT_MER_OCCU = 0xa;

	public const int _UNITLIST_TEXT_PAGENOW = 0x37;
	public const int _UNITLIST_TEXT_PAGEMAX = 0x38;
	public const int _UNITLIST_TEXT_CATEGOLY = 0x39;

	// ユニットリストのAnimationのキーフレーム管理番号
	public const int _UNITLIST_ANIME_LIST_TOP = 0x0;
	/// <summary>
	/// LIST_TOP is 0 and MENU_TOP is 5, so five numbers belong to the list before the menu starts.
	/// </summary>
	public const int _UNITLIST_ANIME_MENU_TOP = 0x5;
	//---
	public const int _UNITLIST_IMAGE_ICON_TOP = 0x0;
	/// <summary>
	/// These tops are spaced five apart: icons 0–4, faces 5–9, mercenary icons 10–14, and mercenary
	/// units from 15.
	/// </summary>
	public const int _UNITLIST_ANIME_CHARAFACE_TOP = 0x5;
	public const int _UNITLIST_ANIME_MER_ICON_TOP = 0xa;
	public const int _UNITLIST_ANIME_MER_UNIT_TOP = 0xf;
	//---
	public const int _UNITLIST_PARTS_UNIT_TOP = 0x0;
	/// <summary>
	/// Units take 0–4, then ARROW_TOP 5, L 6 and R 7. MER_NONE takes 8–12 and MER_ICON takes 13–17,
	/// then the HP meter starts at 18 (0x12). Each block is five wide.
	/// </summary>
	public const int _UNITLIST_PARTS_ARROW_TOP = 0x5;
	public const int _UNITLIST_PARTS_ARROW_L = 0x6;
	public const int _UNITLIST_PARTS_ARROW_R = 0x7;
	public const int _UNITLIST_PARTS_MER_NONE_TOP = 0x8;
	public const int _UNITLIST_PARTS_MER_ICON_TOP = 0xd;
	public const int _UNITLIST_PARTS_HP_METER_TOP = 0x12;


	//---------------------------------------------------------------
	//ユニット簡易情報のテキスト管理番号

	// ユニットリストのAnimationのキーフレーム管理番号
	public const int _UNITSIMPLE_METER_HP = 0x0;
	/// <summary>
	/// The meter bases 0 and 1, the officer/soldier offsets 0 and 2, and the left/right offsets 0
	/// and 4 sum to distinct values 0–7. For example, MP + SOLDIER + RIGHT = 1 + 2 + 4 = 7.
	/// </summary>
	public const int _UNITSIMPLE_METER_MP = 0x1;
	// オフ・ソル
	public const int _METER_OFS_OFFICER = 0x0;
	public const int _METER_OFS_SOLDIER = 0x2;
	// 左・右
	public const int _METER_OFS_LEFT = 0x0;
	public const int _METER_OFS_RIGHT = 0x4;

	// ユニットリストのテキスト管理番号
	public const int _UNITSIMPLE_TEXT_NAME = 0x0;
	/// <summary>
	/// There are thirteen texts (0 to 0xc). The soldier offset 13 and the right offset 26 (2 × 13)
	/// keep every sum distinct in 0–51. For example, DFREV + SOLDIER + RIGHT = 12 + 13 + 26 = 51.
	/// </summary>
	public const int _UNITSIMPLE_TEXT_LEVEL = 0x1;
	public const int _UNITSIMPLE_TEXT_HP = 0x2;
	public const int _UNITSIMPLE_TEXT_HPMAX = 0x3;
	public const int _UNITSIMPLE_TEXT_MP = 0x4;
	public const int _UNITSIMPLE_TEXT_MPMAX = 0x5;
	public const int _UNITSIMPLE_TEXT_CLASS = 0x6;
	public const int _UNITSIMPLE_TEXT_OCCU = 0x7;
	public const int _UNITSIMPLE_TEXT_MOVE = 0x8;
	public const int _UNITSIMPLE_TEXT_AT = 0x9;
	public const int _UNITSIMPLE_TEXT_DF = 0xa;
	public const int _UNITSIMPLE_TEXT_ATREV = 0xb;
	public const int _UNITSIMPLE_TEXT_DFREV = 0xc;
	// オフ・ソル
	public const int _TEXT_OFS_OFFICER = 0x0;
	public const int _TEXT_OFS_SOLDIER = 0xd;
	// 左・右
	public const int _TEXT_OFS_LEFT = 0x0;
	public const int _TEXT_OFS_RIGHT = 0x1a;

	// ユニットリストのImage管理番号
	public const int _UNITSIMPLE_IMAGE = 0x0; // イメージ
	/// <summary>
	/// The officer/soldier offsets (0, 1) and the left/right offsets (0, 2) combine to 0–3, just
	/// below FACE_L 4. The icons then take 6–9, and the magic icons start at 10.
	/// </summary>
	public const int _IMAGE_OFS_OFFICER = 0x00;
	public const int _IMAGE_OFS_SOLDIER = 0x01;
	public const int _IMAGE_OFS_LEFT = 0x00;
	public const int _IMAGE_OFS_RIGHT = 0x02;
	public const int _IMAGE_OFS_FACE_L = 0x04;
	public const int _IMAGE_OFS_FACE_R = 0x05;
	public const int _UNITSIMPLE_IMAGE_OFFL_ICON = 0x06;
	public const int _UNITSIMPLE_IMAGE_SOLL_ICON = 0x07;
	public const int _UNITSIMPLE_IMAGE_OFFR_ICON = 0x08;
	public const int _UNITSIMPLE_IMAGE_SOLR_ICON = 0x09;
	public const int _UNITSIMPLE_IMAGE_MAGIC_ICONTOP = 0x0a; // 魔法アイコン


	//---
	public const int _UNITSIMPLE_PARTS = 0x0; // パーツ
	/// <summary>
	/// The part offsets follow the same pattern as the image offsets: officer/soldier 0 or 1 plus
	/// left/right 0 or 2, giving 0–3.
	/// </summary>
	public const int _PARTS_OFS_OFFICER = 0x0;
	public const int _PARTS_OFS_SOLDIER = 0x1;
	public const int _PARTS_OFS_LEFT = 0x0;
	public const int _PARTS_OFS_RIGHT = 0x2;
	//---
	public const int _UNITSIMPLE_COLORPARTS = 0x04; // パーツ
	/// <summary>
	/// The colour parts start at 4. Colour (0–2) + officer/soldier (0 or 3) + left/right (0 or 6)
	/// reaches at most 4 + 2 + 3 + 6 = 15, one below MPMERTER_SOL_L0 at 16.
	/// </summary>
	public const int _PARTS_OFS_COLORBLUE = 0x00;
	public const int _PARTS_OFS_COLORRED = 0x01;
	public const int _PARTS_OFS_COLORGREEN = 0x02;
	public const int _PARTS_OFS_COLOROFFICER =0x00;
	public const int _PARTS_OFS_COLORSOLDIER =0x03;
	public const int _PARTS_OFS_COLORLEFT =0x00;
	public const int _PARTS_OFS_COLORRIGHT =0x06;

	/// <summary>
	/// The two MP meter tops are 16 and 21, five apart. ARROW_BUFTOP at 26 follows on as 21 + 5.
	/// </summary>
	public const int _UNITSIMPLE_PARTS_MPMERTER_SOL_L0 =0x10;
	public const int _UNITSIMPLE_PARTS_MPMERTER_SOL_R0 = 0x15;
	//---
	public const int _UNITSIMPLE_PARTS_ARROW_BUFTOP = 0x1a;
	/// <summary>
	/// The buff arrows start at 26 with ATK/DEF offsets 0 and 1. The buff texts start at 34,
	/// leaving eight numbers (26–33) for arrows.
	/// </summary>
	public const int _UNITSIMPLE_PARTS_ARROW_BUFFARROWATK = 0x00;
	public const int _UNITSIMPLE_PARTS_ARROW_BUFFARROWDEF = 0x01;
	public const int _UNITSIMPLE_PARTS_TEXT_BUFFTOP = 0x22;
	public const int _UNITSIMPLE_PARTS_TEXT_ATRREV = 0x00;
	public const int _UNITSIMPLE_PARTS_TEXT_DEFREV = 0x01;

	//-------------------------------------
	//事前判定windowのテキスト管理番号
	public const int _PRERESULT_TEXT_PLAYER_HP_BEFORE = 0x0;
	/// <summary>
	/// The player texts take 0–4 and each enemy text is the matching player text + 5. For example,
	/// ENEMY_HITRATE 7 = PLAYER_HITRATE 2 + 5.
	/// </summary>
	public const int _PRERESULT_TEXT_PLAYER_HP_AFTER = 0x1;
	public const int _PRERESULT_TEXT_PLAYER_HITRATE = 0x2;
	public const int _PRERESULT_TEXT_PLAYER_MAP_HIT = 0x3;
	public const int _PRERESULT_TEXT_PLAYER_MAP_DEF = 0x4;
	public const int _PRERESULT_TEXT_ENEMY_HP_BEFORE = 0x5;
	public const int _PRERESULT_TEXT_ENEMY_HP_AFTER = 0x6;
	public const int _PRERESULT_TEXT_ENEMY_HITRATE = 0x7;
	public const int _PRERESULT_TEXT_ENEMY_MAP_HIT = 0x8;
	public const int _PRERESULT_TEXT_ENEMY_MAP_DEF = 0x9;

	//事前判定windowのIMAGE管理番号
	public const int _PRERESULT_IMAGE_PLAYER_UNITICON = 0x0;
	/// <summary>
	/// The image numbers alternate unit icon and state icon: player first (0, 1), then enemy (2,
	/// 3).
	/// </summary>
	public const int _PRERESULT_IMAGE_PLAYER_STATEICON = 0x1;
	public const int _PRERESULT_IMAGE_ENEMY_UNITICON = 0x2;
	public const int _PRERESULT_IMAGE_ENEMY_STATEICON = 0x3;

	/// <summary>
	/// The player land parts start at 0 and the enemy land parts at 0x33 (51).
	/// </summary>
	public const int _PRERESULT_PARTS_PLAYER_LANDTOP =0x0;
	public const int _PRERESULT_PARTS_ENEMY_LANDTOP =0x33;

	//---------------------------------------------------------------
	//--------------------------------------------------------------
	//コマンダー情報windowのテキスト管理番号
	public const int _COMMANDERINFO_TEXT_NAME = 0x0;
	/// <summary>
	/// The commander info texts fill 0 to 0x2b with no gaps. Each _COR entry is its base stat + 14.
	/// For example, HP 7 → HP_COR 21, and MDFREV 20 → MDFREV_COR 34.
	/// </summary>
	public const int _COMMANDERINFO_TEXT_CLASS = 0x1;
	public const int _COMMANDERINFO_TEXT_OCCU = 0x2;
	public const int _COMMANDERINFO_TEXT_LEVEL = 0x3;
	public const int _COMMANDERINFO_TEXT_EX = 0x4;
	public const int _COMMANDERINFO_TEXT_EXNEXT = 0x5;
	public const int _COMMANDERINFO_TEXT_EXNEXTMAX = 0x6;
	public const int _COMMANDERINFO_TEXT_HP = 0x7;
	public const int _COMMANDERINFO_TEXT_MP = 0x8;
	public const int _COMMANDERINFO_TEXT_MOVE = 0x9;
	public const int _COMMANDERINFO_TEXT_AT = 0xa;
	public const int _COMMANDERINFO_TEXT_DF = 0xb;
	public const int _COMMANDERINFO_TEXT_MAT = 0xc;
	public const int _COMMANDERINFO_TEXT_MDF = 0xd;
	public const int _COMMANDERINFO_TEXT_AGL = 0xe;
	public const int _COMMANDERINFO_TEXT_DEX = 0xf;
	public const int _COMMANDERINFO_TEXT_AREA = 0x10;
	public const int _COMMANDERINFO_TEXT_ATREV = 0x11;
	public const int _COMMANDERINFO_TEXT_DFREV = 0x12;
	public const int _COMMANDERINFO_TEXT_MATREV = 0x13;
	public const int _COMMANDERINFO_TEXT_MDFREV = 0x14;
	public const int _COMMANDERINFO_TEXT_HP_COR = 0x15;
	public const int _COMMANDERINFO_TEXT_MP_COR = 0x16;
	public const int _COMMANDERINFO_TEXT_MOVE_COR = 0x17;
	public const int _COMMANDERINFO_TEXT_AT_COR = 0x18;
	public const int _COMMANDERINFO_TEXT_DF_COR = 0x19;
	public const int _COMMANDERINFO_TEXT_MAT_COR = 0x1a;
	public const int _COMMANDERINFO_TEXT_MDF_COR = 0x1b;
	public const int _COMMANDERINFO_TEXT_AGL_COR = 0x1c;
	public const int _COMMANDERINFO_TEXT_DEX_COR = 0x1d;
	public const int _COMMANDERINFO_TEXT_AREA_COR = 0x1e;
	public const int _COMMANDERINFO_TEXT_ATREV_COR = 0x1f;
	public const int _COMMANDERINFO_TEXT_DFREV_COR = 0x20;
	public const int _COMMANDERINFO_TEXT_MATREV_COR = 0x21;
	public const int _COMMANDERINFO_TEXT_MDFREV_COR = 0x22;
	/// <summary>
	/// The three skill texts take 35–37, the three item texts take 38–40, and the summary texts
	/// follow at 41–43.
	/// </summary>
	public const int _COMMANDERINFO_TEXT_SKILL0 = 0x23;
	public const int _COMMANDERINFO_TEXT_SKILL1 = 0x24;
	public const int _COMMANDERINFO_TEXT_SKILL2 = 0x25;
	public const int _COMMANDERINFO_TEXT_ITEM0 = 0x26;
	public const int _COMMANDERINFO_TEXT_ITEM1 = 0x27;
	public const int _COMMANDERINFO_TEXT_ITEM2 = 0x28;
	public const int _COMMANDERINFO_TEXT_DEFEAT = 0x29;
	public const int _COMMANDERINFO_TEXT_WITHDRAW = 0x2a;
	public const int _COMMANDERINFO_TEXT_CP = 0x2b;

	//コマンダー情報windowのImage管理番号
	public const int _COMMANDERINFO_IMAGE = 0x0;
	/// <summary>
	/// Following the 3-kind notes, skill icons take 2–4, item icons take 5–7, and the unit type
	/// icon is 8.
	/// </summary>
	public const int _COMMANDERINFO_BGIMAGE = 0x1;
	public const int _COMMANDERINFO_IMAGE_SKILLICON = 0x2; //3種
	public const int _COMMANDERINFO_IMAGE_ITEMICON = 0x5;  //3種
	public const int _COMMANDERINFO_IMAGE_UNITTYPEICON = 0x8;

	//コマンダー情報windowのパーツ管理番号
	public const int _COMMANDERINFO_PARTS_ARROW = 0x0;  //3種
	/// <summary>
	/// The arrows are 0–2 and MEMBERTOP is 3. The MEMBER state values 0–2 are the same numbers as
	/// the arrow constants.
	/// </summary>
	public const int _COMMANDERINFO_PARTS_ARROWL = 0x1;
	public const int _COMMANDERINFO_PARTS_ARROWR = 0x2;
	public const int _COMMANDERINFO_PARTS_MEMBERTOP = 0x3;
	public const int _COMMANDERINFO_PARTS_MEMBERACTIVE = 0x0;
	public const int _COMMANDERINFO_PARTS_MEMBERNORMAL = 0x1;
	public const int _COMMANDERINFO_PARTS_MEMBERNONE = 0x2;
	/// <summary>
	/// MEMBERTOP 3 up to SKILL2 39 leaves 36 numbers. SKILL2 through DEFEAT then run 39–44 in
	/// order.
	/// </summary>
	public const int _COMMANDERINFO_PARTS_SKILL2 = 0x27;
	public const int _COMMANDERINFO_PARTS_MEMBER = 0x28;
	public const int _COMMANDERINFO_PARTS_ICONTOP = 0x29;
	public const int _COMMANDERINFO_PARTS_HEADER = 0x2a;
	public const int _COMMANDERINFO_PARTS_BG = 0x2b;
	public const int _COMMANDERINFO_PARTS_DEFEAT = 0x2c;

	/// <summary>
	/// STATUSARROW_TOP 45 to STATUSAFTER_TOP 59 spans 14 numbers, the same spacing as the
	/// base-to-_COR text offset.
	/// </summary>
	public const int _COMMANDERINFO_PARTS_STATUSARROW_TOP = 0x2d;
	public const int _COMMANDERINFO_PARTS_STATUSAFTER_TOP = 0x3b;

	//---------------------------------------------------------------
	//コマンダー選択windowのテキスト管理番号
	// ユニットリストのAnimationのキーフレーム管理番号
	public const int _commanderList_TEXT_NAME = 0x00;//12種	
	//---
	public const int _commanderList_ANIME_CURSOL = 0x00;
	/// <summary>
	/// LISTCOUNT 12 is a count rather than a position. It matches the 12 kinds noted on the name
	/// text.
	/// </summary>
	public const int _commanderList_ANIME_LISTCOUNT = 0x0c;
	//---
	//ユニットリストのKeyImage管理番号
	public const int _commanderList_IMAGE_CHARA = 0x0; // イメージ[14]

	//---------------------------------------------------------------
	//魔法選択windowのテキスト管理番号
	// ユニットリストのAnimationのキーフレーム管理番号
	public const int _MAGICSEL_TEXT_NAME0 = 0x00;//100種	
	/// <summary>
	/// The names take 0–9 and each MPNUM is its NAME + 10 (for example, MPNUM3 = 3 + 10 = 13). The
	/// page and info texts follow at 20–25.
	/// </summary>
	public const int _MAGICSEL_TEXT_NAME1 = 0x01;
	public const int _MAGICSEL_TEXT_NAME2 = 0x02;
	public const int _MAGICSEL_TEXT_NAME3 = 0x03;
	public const int _MAGICSEL_TEXT_NAME4 = 0x04;
	public const int _MAGICSEL_TEXT_NAME5 = 0x05;
	public const int _MAGICSEL_TEXT_NAME6 = 0x06;
	public const int _MAGICSEL_TEXT_NAME7 = 0x07;
	public const int _MAGICSEL_TEXT_NAME8 = 0x08;
	public const int _MAGICSEL_TEXT_NAME9 = 0x09;
	public const int _MAGICSEL_TEXT_MPNUM0 = 0x0a;
	public const int _MAGICSEL_TEXT_MPNUM1 = 0x0b;
	public const int _MAGICSEL_TEXT_MPNUM2 = 0x0c;
	public const int _MAGICSEL_TEXT_MPNUM3 = 0x0d;
	public const int _MAGICSEL_TEXT_MPNUM4 = 0x0e;
	public const int _MAGICSEL_TEXT_MPNUM5 = 0x0f;
	public const int _MAGICSEL_TEXT_MPNUM6 = 0x10;
	public const int _MAGICSEL_TEXT_MPNUM7 = 0x11;
	public const int _MAGICSEL_TEXT_MPNUM8 = 0x12;
	public const int _MAGICSEL_TEXT_MPNUM9 = 0x13;
	public const int _MAGICSEL_TEXT_PAGE = 0x14;
	public const int _MAGICSEL_TEXT_PAGEMAX = 0x15;
	public const int _MAGICSEL_TEXT_INFONAME = 0x16;
	public const int _MAGICSEL_TEXT_INFO = 0x17;
	public const int _MAGICSEL_TEXT_MP = 0x18;
	public const int _MAGICSEL_TEXT_MPMAX = 0x19;

	//---
	public const int _MAGICSEL_CURSOL_TOP = 0x0;

	//---
	//ユニットリストのKeyImage管理番号
	public const int _MAGICSEL_IMAGE_ICONTOP = 0x1; // アイコン[10]
	public const int _MAGICSEL_IMAGE_PREVIEW = 0x1; // プレビュー[1]

	//---------------------------------------------------------------
	//ユニットコマンドのテキスト管理番号
	public const int _UNITCOMMAND_TEXT_KEY_L = 0x00;
	/// <summary>
	/// The unit command texts come in key/command pairs: left at 0 and 1, right at 2 and 3.
	/// </summary>
	public const int _UNITCOMMAND_TEXT_COM_L = 0x01;
	public const int _UNITCOMMAND_TEXT_KEY_R = 0x02;
	public const int _UNITCOMMAND_TEXT_COM_R = 0x03;

	//---------------------------------------------------------------
	//待機部隊リストのテキスト管理番号
	// ユニットリストのテキスト管理番号
	public const int _STANDBYLIST_TEXT_COMMANDERNAME = 0;
	/// <summary>
	/// The standby list texts run 0 to 4: three commander texts, then two mercenary texts.
	/// </summary>
	public const int _STANDBYLIST_TEXT_COMMANDERLEVEL = 1;
	public const int _STANDBYLIST_TEXT_COMMANDERMOVE = 2;
	public const int _STANDBYLIST_TEXT_MERCENARYNAME = 3;
	public const int _STANDBYLIST_TEXT_MERCENARYCOST = 4;

	// ユニットリストのImage管理番号
	public const int _STANDBYLIST_IMAGE_COMMANDER = 0x0; // コマンダー画像
	/// <summary>
	/// The commander image is 0 and the unit images start at 0x0c (12).
	/// </summary>
	public const int _STANDBYLIST_IMAGE_UNITTOP = 0x0c; // ユニット画像

	//ユニットリストのパーツ管理番号
	public const int _STANDBYLIST_PARTS_COMMANDER = 0x0; // コマンダー部
	public const int _STANDBYLIST_PARTS_UNITNONE = 0x1; // ユニット準備なし
	public const int _STANDBYLIST_PARTS_UNITLIST = 0x2; // ユニット準備あり

	//---------------------------------------------------------------
	//傭兵購入のテキスト管理番号
	// ユニットリストのテキスト管理番号
	public const int _STANDBYMERCENARY_TEXT_COST = 0; // データ番号
	/// <summary>
	/// The mercenary texts take 0–6, and the page texts jump to 0x23 and 0x24 (35 and 36).
	/// </summary>
	public const int _STANDBYMERCENARY_TEXT_CLASS = 1; // 表示番号
	public const int _STANDBYMERCENARY_TEXT_OCCUPATION = 2;
	public const int _STANDBYMERCENARY_TEXT_HP = 3;
	public const int _STANDBYMERCENARY_TEXT_ATK = 4;
	public const int _STANDBYMERCENARY_TEXT_DEF = 5;
	public const int _STANDBYMERCENARY_TEXT_MOVE = 6;

	public const int _STANDBYMERCENARY_TEXT_PAGENOW = 0x23;
	public const int _STANDBYMERCENARY_TEXT_PAGEMAX = 0x24;

	//ユニットリストのカーソル管理番号
	public const int _STANDBYMERCENARY_CURSOL_ROOT = 0x5;

	// ユニットリストのImage管理番号
	public const int _STANDBYMERCENARY_IMAGE_ICONTOP = 0x5; // 傭兵アイコン

	//ユニットリストのパーツ管理番号
	public const int _STANDBYMERCENARY_PARTS_ARROWL = 0x5;
	/// <summary>
	/// ARROWL 5 shares its value with CURSOL_ROOT and IMAGE_ICONTOP above, but each belongs to a
	/// different group. ARROWR is 6.
	/// </summary>
	public const int _STANDBYMERCENARY_PARTS_ARROWR = 0x6;

	//---------------------------------------------------------------
	//傭兵購入のテキスト管理番号
	// ユニットリストのテキスト管理番号
	public const int _STANDBYMERCENARYBUY_TEXT_CLASS = 0; // 表示番号
	/// <summary>
	/// The mercenary buy texts run 0 to 5.
	/// </summary>
	public const int _STANDBYMERCENARYBUY_TEXT_COST = 1;
	public const int _STANDBYMERCENARYBUY_TEXT_TOTALCOST = 2;
	public const int _STANDBYMERCENARYBUY_TEXT_MONEY = 3;
	public const int _STANDBYMERCENARYBUY_TEXT_COUNT = 4;
	public const int _STANDBYMERCENARYBUY_TEXT_COUNTMAX = 5;

	//---------------------------------------------------------------
	public const int _INGAMEMANUAL_TEXT_PAGENOW = 0x0;
	public const int _INGAMEMANUAL_TEXT_PAGEMAX = 0x1;

	//---------------------------------------------------------------
	// リザルトヘッダーのテキスト管理番号
	public const int _RESULTHEADDER_TEXT_SCENARIONUM = 0x0;
	/// <summary>
	/// The result header texts are 0 and 1, and the MVP header texts are 5 and 6. Between them sit
	/// the money texts 2 and 3 and the MVP info text 4.
	/// </summary>
	public const int _RESULTHEADDER_TEXT_SCENARIONAME = 0x1;
	public const int _RESULTMVPHEADDER_TEXT_SCENARIONUM = 0x5;
	public const int _RESULTMVPHEADDER_TEXT_SCENARIONAME = 0x6;
	// リザルトのテキスト管理番号
	public const int _RESULT_TEXT_MONEY = 0x2;
	public const int _RESULT_TEXT_TOTALMONEY = 0x3;
	public const int _RESULTMVPINFO_TEXT_INFO = 0x4;

	/// <summary>
	/// RESULT_TEXT_TOP 7 pairs with the NAME (0) and DEFEATCOUNT (1) offsets. MVP_TEXT_TOP at 0x17
	/// (23) leaves 16 numbers after 7.
	/// </summary>
	public const int _RESULT_TEXT_TOP = 0x7;
	public const int _RESULT_TEXT_NAME = 0x0;
	public const int _RESULT_TEXT_DEFEATCOUNT = 0x1;
	//---
	public const int _RESULTMVP_TEXT_TOP = 0x17;

	// ユニットリストのImage管理番号
	public const int _RESULT_IMAGE_FACE = 0x0; // 6人分
	/// <summary>
	/// Faces start at 0, entry characters at 8 and MVP characters at 0x10 (16). The entry and MVP
	/// blocks are eight apart.
	/// </summary>
	public const int _RESULT_IMAGE_ENTRYCHARA = 0x8; // 8種
	public const int _RESULT_IMAGE_MVPCHARA = 0x10; // 8種

	//ユニットリストのパーツ管理番号
	public const int _RESULT_PARTS_RESULT = 0x0; // コマンダー部
	/// <summary>
	/// The four header parts (RESULT, MVP, MVPENTRY and MVPINFO) take 0–3.
	/// </summary>
	public const int _RESULT_PARTS_MVP = 0x1; // コマンダー部
	public const int _RESULT_PARTS_MVPENTRY = 0x2; // コマンダー部
	public const int _RESULT_PARTS_MVPINFO = 0x3; // コマンダー部

	/// <summary>
	/// Result members take 4–9 (six kinds) and MVP parts take 12–19 (eight kinds). BGTOP 20 is 12 +
	/// 8.
	/// </summary>
	public const int _RESULT_PARTS_RESULTMEMBER = 0x4; // ユニット準備あり6種
	public const int _RESULT_PARTS_RESULMVP = 0xC; // ユニット準備なし8種
	public const int _RESULT_PARTS_BGTOP = 0x14; // BG

	//---------------------------------------------------------------
	public const int _SYSTEMMESSAGE_TEXT_CHOICE2TOP = 0x00;
	/// <summary>
	/// The text tops are 0, 3, 7 and 8. Their spacing fits MAIN plus two choices (0–2) and MAIN
	/// plus three choices (3–6), with MAIN, CHOICE0, CHOICE1 and CHOICE2 (0–3) below as the offsets
	/// inside a group.
	/// </summary>
	public const int _SYSTEMMESSAGE_TEXT_CHOICE3TOP = 0x03;
	public const int _SYSTEMMESSAGE_TEXT_MESSAGETOP = 0x07;
	public const int _SYSTEMMESSAGE_TEXT_CHOICEL2TOP = 0x08;
	public const int _SYSTEMMESSAGE_TEXT_MAIN = 0x0;
	public const int _SYSTEMMESSAGE_TEXT_CHOICE0 = 0x1;
	public const int _SYSTEMMESSAGE_TEXT_CHOICE1 = 0x2;
	public const int _SYSTEMMESSAGE_TEXT_CHOICE2 = 0x3;
	public const int _SYSTEMMESSAGE_CHOICE2TOP = 0x00;
	/// <summary>
	/// These tops are 0, 2 and 5, spaced by the choice counts: two numbers for the two-choice set
	/// and three for the three-choice set.
	/// </summary>
	public const int _SYSTEMMESSAGE_CHOICE3TOP = 0x02;
	public const int _SYSTEMMESSAGE_CHOICEL2TOP = 0x05;

	//---------------------------------------------------------------
	// 戦闘風景のテキスト管理番号
	public const int _BATTLEINFO_METER_L_PLAYERHP = 0x0;
	/// <summary>
	/// The left meters take 0–2 and the right meters take 3–5, in the same order per side.
	/// </summary>
	public const int _BATTLEINFO_METER_L_NPCHP = 0x1;
	public const int _BATTLEINFO_METER_L_THERD = 0x2;
	public const int _BATTLEINFO_METER_R_ENEMYHP = 0x3;
	public const int _BATTLEINFO_METER_R_NPCHP = 0x4;
	public const int _BATTLEINFO_METER_R_THERD = 0x5;
	public const int _BATTLEINFO_TEXT_L_TOP = 0x0;
	/// <summary>
	/// The right side's text top is 11, the size of the per-side offsets 0 to 0xA below. For
	/// example, the right LEVEL text is 11 + 4 = 15.
	/// </summary>
	public const int _BATTLEINFO_TEXT_R_TOP = 0xB;
	//---
	public const int _BATTLEINFO_TEXT_ATK = 0;
	public const int _BATTLEINFO_TEXT_DEF = 1;
	public const int _BATTLEINFO_TEXT_LAND = 2;
	public const int _BATTLEINFO_TEXT_NAME = 3;
	public const int _BATTLEINFO_TEXT_LEVEL = 4;
	public const int _BATTLEINFO_TEXT_PL_HP = 5;
	public const int _BATTLEINFO_TEXT_PL_HPMAX = 6;
	public const int _BATTLEINFO_TEXT_NP_HP = 7;
	public const int _BATTLEINFO_TEXT_NP_HPMAX = 8;
	public const int _BATTLEINFO_TEXT_TH_HP = 9;
	public const int _BATTLEINFO_TEXT_TH_HPMAX = 0xA;
	//---
	public const int _BATTLEINFO_IMAGE_L_BUSTUP = 0x0; // 味方画像
	/// <summary>
	/// The image numbers run 0–5: bust-up and unit images per side, then the icon per side.
	/// </summary>
	public const int _BATTLEINFO_IMAGE_L_UNIT = 0x1; // ユニット
	public const int _BATTLEINFO_IMAGE_R_BUSTUP = 0x2; // 敵画像
	public const int _BATTLEINFO_IMAGE_R_UNIT = 0x3; // ユニット
	public const int _BATTLEINFO_IMAGE_L_ICON = 0x4; // 味方ICON
	public const int _BATTLEINFO_IMAGE_R_ICON = 0x5; // 敵ICON
	//---
	public const int _BATTLEINFO_PARTS_L_PL_HP = 0x0; // パーツ
	/// <summary>
	/// The left parts take 0–5 and each right part is its left counterpart + 6 (11 = 5 + 6). The
	/// level parts follow at 12 and 13.
	/// </summary>
	public const int _BATTLEINFO_PARTS_L_PL_PLATE = 0x1; // パーツ
	public const int _BATTLEINFO_PARTS_L_NP_HP = 0x2; // パーツ
	public const int _BATTLEINFO_PARTS_L_NP_PLATE = 0x3; // パーツ
	public const int _BATTLEINFO_PARTS_L_TH_HP = 0x4; // パーツ
	public const int _BATTLEINFO_PARTS_L_TH_PLATE = 0x5; // パーツ

	public const int _BATTLEINFO_PARTS_R_EN_HP = 0x6; // パーツ
	public const int _BATTLEINFO_PARTS_R_EN_PLATE = 0x7; // パーツ
	public const int _BATTLEINFO_PARTS_R_NP_HP = 0x8; // パーツ
	public const int _BATTLEINFO_PARTS_R_NP_PLATE = 0x9; // パーツ
	public const int _BATTLEINFO_PARTS_R_TH_HP = 0xA; // パーツ
	public const int _BATTLEINFO_PARTS_R_TH_PLATE = 0xB; // パーツ
	public const int _BATTLEINFO_PARTS_L_LEVEL = 0xC;
	public const int _BATTLEINFO_PARTS_R_LEVEL = 0xD;

	//---------------------------------------------------------------
	//ログ履歴のテキスト管理番号
	public const int _BACKLOG_TEXT_NAME = 0x0;
	/// <summary>
	/// NAME and MAIN are 0 and 1. _UI_BUCKLOG_LINECOUNT is a count of 3 sitting among the text
	/// numbers, and the page and voice texts jump to 8–10.
	/// </summary>
	public const int _BACKLOG_TEXT_MAIN = 0x1;
	public const int _UI_BUCKLOG_LINECOUNT = 0x3;

	public const int _BACKLOG_TEXT_PAGENOW = 0x8;
	public const int _BACKLOG_TEXT_PAGEMAX = 0x9;
	public const int _BACKLOG_TEXT_VOICEBUTTON = 0xa;

	//---------------------------------------------------------------
	//地形効果windowのテキスト管理番号
	public const int _MAPINFO_TEXT_ATK = 0x00;
	/// <summary>
	/// The terrain effect texts run 0 to 2.
	/// </summary>
	public const int _MAPINFO_TEXT_DEF = 0x01;
	public const int _MAPINFO_TEXT_NAME = 0x02;

	//---------------------------------------------------------------
	//メインメニューのテキスト管理番号
	public const int _MAINMENU_TEXT_SCENARIONUM = 0x0;
	/// <summary>
	/// The main menu texts run 0 to 7 with no gaps.
	/// </summary>
	public const int _MAINMENU_TEXT_SCENARIOTITLE = 0x1;
	public const int _MAINMENU_TEXT_STORY = 0x2;
	public const int _MAINMENU_TEXT_PLAYERNAME = 0x3;
	public const int _MAINMENU_TEXT_ENEMYNAME = 0x4;
	public const int _MAINMENU_TEXT_BATTLEINFO = 0x5;
	public const int _MAINMENU_TEXT_MAPNAME = 0x6;
	public const int _MAINMENU_TEXT_STORYLONG = 0x7;

	//ユニットリストのImage管理番号
	public const int _MAINMENU_IMAGE_PLAYERTOP = 0x0;
	/// <summary>
	/// The player images start at 0 and the enemy images at 0x0c, so each side has twelve.
	/// </summary>
	public const int _MAINMENU_IMAGE_ENEMYTOP = 0xc;

	//ユニットリストのパーツ管理番号
	public const int _MAINMENU_PARTS_LEFT = 0x0; // ユニット部
	/// <summary>
	/// The character parts start at 4. STORYLONG at 0x1c (28) leaves 24 numbers, twelve per side.
	/// The story and map parts follow contiguously at 28–33.
	/// </summary>
	public const int _MAINMENU_PARTS_LEFTARROW = 0x1; // 矢印
	public const int _MAINMENU_PARTS_RIGHT = 0x2; // ユニット部
	public const int _MAINMENU_PARTS_RIGHTARROW = 0x3; // 矢印
	public const int _MAINMENU_PARTS_CHARATOP = 0x4; // ユニット準備あり12種
	public const int _MAINMENU_PARTS_STORYLONG = 0x1c; // ストーリー部Long
	public const int _MAINMENU_PARTS_MAPINFO = 0x1d; // マップ情報部
	public const int _MAINMENU_PARTS_STORYSUB0 = 0x1e; // ストーリー部Sub0
	public const int _MAINMENU_PARTS_STORYSUB1 = 0x1f; // ストーリー部Sub1
	public const int _MAINMENU_PARTS_STORYSUB2 = 0x20; // ストーリー部Sub2
	public const int _MAINMENU_PARTS_STORYSHORT = 0x21; // ストーリー部Short

	//---------------------------------------------------------------
	//シナリオ選択のテキスト管理番号
	public const int _SCENARIOSEL_TEXT_SCENARIONUM = 0x0;
	public const int _SCENARIOSEL_TEXT_SCENARIOINFO = 0x1;

	//---------------------------------------------------------------
	//クラスツリーのテキスト管理番号
	public const int _CLASSTREE_TEXT_NAMEPLATE = 0x0;
	/// <summary>
	/// NAMEPLATE, CP and INFO are 14 apart (0, 14, 28). BFR 31 to AFT 40 fits the nine ST offsets
	/// 0–8. AFT 40 to UBFR 55 fits fifteen offsets (ST plus GET0–GET5, 0–14). UBFR 55 to UAFT 64
	/// fits nine again, and UAFT 64 + 15 = 79 = NEEDCP.
	/// </summary>
	public const int _CLASSTREE_TEXT_CP = 0xe;
	public const int _CLASSTREE_TEXT_INFO = 0x1c;
	public const int _CLASSTREE_TEXT_INFONAME = 0x1d;
	public const int _CLASSTREE_TEXT_CLASSPOINT = 0x1e;
	public const int _CLASSTREE_TEXT_BFR_TOP = 0x1f;
	public const int _CLASSTREE_TEXT_AFT_TOP = 0x28;
	public const int _CLASSTREE_TEXT_UBFR_TOP = 0x37;
	public const int _CLASSTREE_TEXT_UAFT_TOP = 0x40;
	public const int _CLASSTREE_TEXT_ST_NAME = 0x0;
	public const int _CLASSTREE_TEXT_ST_CP = 0x1;
	public const int _CLASSTREE_TEXT_ST_OCCUPATION = 0x2;
	public const int _CLASSTREE_TEXT_ST_HP = 0x3;
	public const int _CLASSTREE_TEXT_ST_MP = 0x4;
	public const int _CLASSTREE_TEXT_ST_ATK = 0x5;
	public const int _CLASSTREE_TEXT_ST_DEF = 0x6;
	public const int _CLASSTREE_TEXT_ST_MOV = 0x7;
	public const int _CLASSTREE_TEXT_ST_AREA = 0x8;
	/// <summary>
	/// GET0 to GET5 (9–14) extend the ST offsets to fifteen entries.
	/// </summary>
	public const int _CLASSTREE_TEXT_GET0 = 0x9;
	public const int _CLASSTREE_TEXT_GET1 = 0xa;
	public const int _CLASSTREE_TEXT_GET2 = 0xb;
	public const int _CLASSTREE_TEXT_GET3 = 0xc;
	public const int _CLASSTREE_TEXT_GET4 = 0xd;
	public const int _CLASSTREE_TEXT_GET5 = 0xe;
	public const int _CLASSTREE_TEXT_NEEDCP = 0x4f;
	//---
	public const int _CLASSTREE_CURSOL_TOP = 0x0;
	/// <summary>
	/// The dialog cursor is 14, after TOP at 0.
	/// </summary>
	public const int _CLASSTREE_CURSOL_DIALOG = 0xe;
	//--
	public const int _CLASSTREE_SPRITE_UNIT_BFR = 0x0;
	/// <summary>
	/// The sprites take 0–3 and the occupation icons take 4 and 5. The six after-gain icons take
	/// 6–11, the unlock occupation icons take 12 and 13, and the six unlock-gain icons take 14–19.
	/// </summary>
	public const int _CLASSTREE_SPRITE_UNIT_AFT = 0x1;
	public const int _CLASSTREE_SPRITE_UNLK_BFR = 0x2;
	public const int _CLASSTREE_SPRITE_UNLK_AFT = 0x3;
	public const int _CLASSTREE_IMAGE_BEFORE_OCCU_ICON = 0x4;
	public const int _CLASSTREE_IMAGE_AFTER_OCCU_ICON = 0x5;
	public const int _CLASSTREE_IMAGE_AFTER_GET_ICONTOP = 0x6; //６種
	public const int _CLASSTREE_IMAGE_UNLOCK_BEFORE_OCCU_ICON = 0xc;
	public const int _CLASSTREE_IMAGE_UNLOCK_OCCU_ICON = 0xd;
	public const int _CLASSTREE_IMAGE_UNLOCK_GET_ICONTOP = 0xe; //６種	
	//--
	public const int _CLASSTREE_PARTS_LINE = 0x0; //５１種
	public const int _CLASSTREE_PARTS_DIALOG = 0x40;
	public const int _CLASSTREE_PARTS_CLASS = 0x16; //２７種
	public const int _CLASSTREE_PARTS_NOW = 0x24; //２５種６種
	public const int _CLASSTREE_PARTS_CP = 0x32;
	public const int _CLASSTREE_PARTS_GAIN = 0x41; //２５種６種
	public const int _CLASSTREE_PARTS_UNLOCKGAIN = 0x47; //２５種６種
	public const int _CLASSTREE_PARTS_BEFORECP = 0x4d;
	public const int _CLASSTREE_PARTS_AFTERCP = 0x4e;
	public const int _CLASSTREE_PARTS_UNBEFORECP = 0x4f;
	public const int _CLASSTREE_PARTS_UNAFTERCP = 0x50;
	public const int _CLASSTREE_PARTS_LINE1 = 0x51;
	public const int _CLASSTREE_PARTS_LINE0TOP =0x52;
	//---------------------------------------------------------------
	public const int _SKILLLIST_TEXT_NAME = 0; // 名前
	/// <summary>
	/// The names take 0–9, and the page, info and slot texts follow at 10–17. The before-stat block
	/// starts at 0x12.
	/// </summary>
	public const int _SKILLLIST_TEXT_PAGE = 0xA; // ページ
	public const int _SKILLLIST_TEXT_PAGEMAX = 0xB; // ページ最大
	public const int _SKILLLIST_TEXT_INFO_NAME = 0xC; // アイテム名
	public const int _SKILLLIST_TEXT_INFO_TEXT = 0xD; // アイテム情報
	public const int _SKILLLIST_TEXT_SLOT0_NAME = 0xE; // スロット0名前
	public const int _SKILLLIST_TEXT_SLOT0_TEXT = 0xF; // スロット0情報
	public const int _SKILLLIST_TEXT_SLOT1_NAME = 0x10; // スロット1名前
	public const int _SKILLLIST_TEXT_SLOT1_TEXT = 0x11; // スロット1情報
	public const int _SKILLLIST_TEXT_BFR_HP = 0x12; // Before HP
	public const int _SKILLLIST_TEXT_BFR_MP = 0x13; // Before MP
	public const int _SKILLLIST_TEXT_BFR_MOV = 0x14; // Before MOV
	public const int _SKILLLIST_TEXT_BFR_ATK = 0x15; // Before ATK
	public const int _SKILLLIST_TEXT_BFR_DEF = 0x16; // Before DEF
	public const int _SKILLLIST_TEXT_BFR_mATK = 0x17; // Before mATK
	public const int _SKILLLIST_TEXT_BFR_mDEF = 0x18; // Before mDEF

	/// <summary>
	/// Each AFT value is its BFR value + 7, one per stat. For example, AFT_ATK 0x1C = BFR_ATK 0x15
	/// + 7.
	/// </summary>
	public const int _SKILLLIST_TEXT_AFT_HP = 0x19; // After HP
	public const int _SKILLLIST_TEXT_AFT_MP = 0x1A; // After MP
	public const int _SKILLLIST_TEXT_AFT_MOV = 0x1B; // After MOV
	public const int _SKILLLIST_TEXT_AFT_ATK = 0x1C; // After ATK
	public const int _SKILLLIST_TEXT_AFT_DEF = 0x1D; // After DEF
	public const int _SKILLLIST_TEXT_AFT_mATK = 0x1E; // After mATK
	public const int _SKILLLIST_TEXT_AFT_mDEF = 0x1F; // After mDEF
	//---
	public const int _SKILLLIST_CURSOL_SKILLSELTOP = 0x00; // アイテム選択カーソル
	/// <summary>
	/// The skill cursors take 0–9 and the slot cursors take 10 and 11 (two slots). The arrows
	/// follow at 12 and 13.
	/// </summary>
	public const int _SKILLLIST_CURSOL_SLOTSELTOP = 0x0A; // スロット選択カーソル
	public const int _SKILLLIST_CURSOL_ARROWL = 0x0C; // 矢印L
	public const int _SKILLLIST_CURSOL_ARROWR = 0x0D; // 矢印R
	//---
	public const int _SKILLLIST_IMAGE_LISTICONTOP = 0x00; // リスト用アイコン
	/// <summary>
	/// The list icons take 0–9 and the equipped icons start at 10.
	/// </summary>
	public const int _SKILLLIST_IMAGE_EQUIPICONTOP = 0x0A; // 装備中アイコン
	//---
	public const int _SKILLLIST_PARTS_ITEM = 0x0;
	/// <summary>
	/// Items take 0–9, then status 10 and info 11. The arrows start at 12 and the numbers at 19,
	/// leaving seven numbers, one per stat.
	/// </summary>
	public const int _SKILLLIST_PARTS_STATUS = 0xA;
	public const int _SKILLLIST_PARTS_INFO = 0xB;
	public const int _SKILLLIST_PARTS_STATUSARROW_TOP = 0xC;
	public const int _SKILLLIST_PARTS_STATUSNUMBER_TOP = 0x13;

	//---------------------------------------------------------------
	public const int _MERCENARYLIST_TEXT_NAME = 0;
	/// <summary>
	/// The names take 0–9, followed by PAGE 10, PAGEMAX 11 and INFO 12.
	/// </summary>
	public const int _MERCENARYLIST_TEXT_PAGE = 0xA;
	public const int _MERCENARYLIST_TEXT_PAGEMAX = 0xB;
	public const int _MERCENARYLIST_TEXT_INFO = 0xC;
	//---
	public const int _MERCENARYLIST_CURSOL_TOP = 0x00;
	/// <summary>
	/// The list cursors take 0–9 and the arrows take 10 and 11.
	/// </summary>
	public const int _MERCENARYLIST_CURSOL_ARROWL = 0x0A;
	public const int _MERCENARYLIST_CURSOL_ARROWR = 0x0B;
	//---
	public const int _MERCENARYLIST_PARTS_SKILL = 0x0;


	//---------------------------------------------------------------
	public const int _ITEMLIST_TEXT_NAME = 0; // 名前
	/// <summary>
	/// NAME, COUNT and MAX are blocks of ten (0, 10, 20). The page, info and three slot name/text
	/// pairs follow at 30–39, then the before stats begin at 0x28.
	/// </summary>
	public const int _ITEMLIST_TEXT_COUNT = 0xA; // 個数
	public const int _ITEMLIST_TEXT_MAX = 0x14; // 個数上限
	public const int _ITEMLIST_TEXT_PAGE = 0x1E; // ページ
	public const int _ITEMLIST_TEXT_PAGEMAX = 0x1F; // ページ最大
	public const int _ITEMLIST_TEXT_INFO_NAME = 0x20; // アイテム名
	public const int _ITEMLIST_TEXT_INFO_TEXT = 0x21; // アイテム情報
	public const int _ITEMLIST_TEXT_SLOT0_NAME = 0x22; // スロット0名前
	public const int _ITEMLIST_TEXT_SLOT0_TEXT = 0x23; // スロット0情報
	public const int _ITEMLIST_TEXT_SLOT1_NAME = 0x24; // スロット1名前
	public const int _ITEMLIST_TEXT_SLOT1_TEXT = 0x25; // スロット1情報
	public const int _ITEMLIST_TEXT_SLOT2_NAME = 0x26; // スロット2名前
	public const int _ITEMLIST_TEXT_SLOT2_TEXT = 0x27; // スロット2情報
	public const int _ITEMLIST_TEXT_BFR_HP = 0x28; // Before HP
	public const int _ITEMLIST_TEXT_BFR_MP = 0x29; // Before MP
	public const int _ITEMLIST_TEXT_BFR_MOV = 0x2A; // Before MOV
	public const int _ITEMLIST_TEXT_BFR_ATK = 0x2B; // Before ATK
	public const int _ITEMLIST_TEXT_BFR_DEF = 0x2C; // Before DEF
	public const int _ITEMLIST_TEXT_BFR_mATK = 0x2D; // Before mATK
	public const int _ITEMLIST_TEXT_BFR_mDEF = 0x2E; // Before mDEF

	/// <summary>
	/// Each AFT value is its BFR value + 7. For example, AFT_HP 0x2F = BFR_HP 0x28 + 7.
	/// </summary>
	public const int _ITEMLIST_TEXT_AFT_HP = 0x2F; // After HP
	public const int _ITEMLIST_TEXT_AFT_MP = 0x30; // After MP
	public const int _ITEMLIST_TEXT_AFT_MOV = 0x31; // After MOV
	public const int _ITEMLIST_TEXT_AFT_ATK = 0x32; // After ATK
	public const int _ITEMLIST_TEXT_AFT_DEF = 0x33; // After DEF
	public const int _ITEMLIST_TEXT_AFT_mATK = 0x34; // After mATK
	public const int _ITEMLIST_TEXT_AFT_mDEF = 0x35; // After mDEF
	//---
	public const int _ITEMLIST_CURSOL_ITEMSELTOP = 0x00; // アイテム選択カーソル
	/// <summary>
	/// The slot cursors take 10–12, three slots where the skill list has two, which moves the
	/// arrows to 13 and 14.
	/// </summary>
	public const int _ITEMLIST_CURSOL_SLOTSELTOP = 0x0A; // スロット選択カーソル
	public const int _ITEMLIST_CURSOL_ARROWL = 0x0D; // 矢印L
	public const int _ITEMLIST_CURSOL_ARROWR = 0x0E; // 矢印R
	//---
	public const int _ITEMLIST_IMAGE_ICONTOP = 0x00; // アイコン
	//---
	public const int _ITEMLIST_PARTS_ITEM = 0x0;
	/// <summary>
	/// The numbers start at 12 and the arrows at 19, leaving seven numbers. This is the reverse
	/// order of the skill list, where arrows come first.
	/// </summary>
	public const int _ITEMLIST_PARTS_STATUS = 0xA;
	public const int _ITEMLIST_PARTS_INFO = 0xB;
	public const int _ITEMLIST_PARTS_AFTERNUMBER_TOP = 0xC;
	public const int _ITEMLIST_PARTS_AFTERARROW_TOP = 0x13;

	//---------------------------------------------------------------
	public const int _ITEMSHOP_TEXT_NAME = 0; // 名前
	/// <summary>
	/// NAME, COUNT, MAX and PRICE are blocks of ten (0–39). CHARANAME, BEFORE and AFTER are blocks
	/// of twelve (40, 52, 64), and PAGE follows at 64 + 12 = 76.
	/// </summary>
	public const int _ITEMSHOP_TEXT_COUNT = 0xA; // 個数
	public const int _ITEMSHOP_TEXT_MAX = 0x14; // 個数上限
	public const int _ITEMSHOP_TEXT_PRICE = 0x1E; // 価格
	public const int _ITEMSHOP_TEXT_CHARANAME = 0x28;
	public const int _ITEMSHOP_TEXT_BEFORE = 0x34;
	public const int _ITEMSHOP_TEXT_AFTER = 0x40;
	public const int _ITEMSHOP_TEXT_PAGE = 0x4C; // ページ
	public const int _ITEMSHOP_TEXT_PAGEMAX = 0x4D; // ページ最大
	public const int _ITEMSHOP_TEXT_ITEMNAME = 0x4E; // アイテム名
	public const int _ITEMSHOP_TEXT_ITEMINFO = 0x4F; // アイテム情報
	public const int _ITEMSHOP_TEXT_MONEY = 0x50;
	public const int _ITEMSHOP_TEXT_STATUS = 0x51;
	//---
	public const int _ITEMSHOP_CURSOL_TOP = 0x00;
	/// <summary>
	/// The list cursors take 0–9, the arrows take 10 and 11, and BUY, SELL and EXIT take 12–14.
	/// </summary>
	public const int _ITEMSHOP_CURSOL_ARROWL = 0x0A; // 矢印L
	public const int _ITEMSHOP_CURSOL_ARROWR = 0x0B; // 矢印R
	public const int _ITEMSHOP_CURSOL_BUY = 0x0C;
	public const int _ITEMSHOP_CURSOL_SELL = 0x0D;
	public const int _ITEMSHOP_CURSOL_EXIT = 0x0E;
	//---
	public const int _ITEMSHOP_PARTS_ITEM = 0x0;
	/// <summary>
	/// ITEM takes 0–9. CHARA, CHARAOK and CHARANG are blocks of twelve (10, 22, 34). The single
	/// parts then run 46–54 in order.
	/// </summary>
	public const int _ITEMSHOP_PARTS_CHARA = 0xA;
	public const int _ITEMSHOP_PARTS_CHARAOK = 0x16;
	public const int _ITEMSHOP_PARTS_CHARANG = 0x22;
	public const int _ITEMSHOP_PARTS_MODESELECT = 0x2E;
	public const int _ITEMSHOP_PARTS_ITEMLIST = 0x2F;
	public const int _ITEMSHOP_PARTS_STATUS = 0x30;
	public const int _ITEMSHOP_PARTS_ITEMINFO = 0x31;
	public const int _ITEMSHOP_PARTS_BG = 0x32;
	public const int _ITEMSHOP_PARTS_HEADER = 0x33;
	public const int _ITEMSHOP_PARTS_HEADER_BUY = 0x34;
	public const int _ITEMSHOP_PARTS_HEADER_SELL = 0x35;
	public const int _ITEMSHOP_PARTS_ARROW = 0x36;

	//---------------------------------------------------------------
	public const int _EXPGET_TEXT_EX_NAME = 0;
	/// <summary>
	/// The EX texts take 0–7. From 10, each stat pairs an even AFT with the odd BFR after it, for
	/// example ATK 10/11 and LUK 26/27.
	/// </summary>
	public const int _EXPGET_TEXT_EX_LEVEL = 1;
	public const int _EXPGET_TEXT_EX_EXP = 2;
	public const int _EXPGET_TEXT_EX_TOTALEX = 3;
	public const int _EXPGET_TEXT_EX_NEXTEXP = 4;
	public const int _EXPGET_TEXT_EX_NEXTEXPMAX = 5;
	public const int _EXPGET_TEXT_EX_MONEY = 6;
	public const int _EXPGET_TEXT_EX_CP = 7;
	public const int _EXPGET_TEXT_LV_NAME = 8;
	public const int _EXPGET_TEXT_LV_LEVEL = 9;
	public const int _EXPGET_TEXT_LV_ATK_AFT = 10;
	public const int _EXPGET_TEXT_LV_ATK_BFR = 11;
	public const int _EXPGET_TEXT_LV_DEF_AFT = 12;
	public const int _EXPGET_TEXT_LV_DEF_BFR = 13;
	public const int _EXPGET_TEXT_LV_mATK_AFT = 14;
	public const int _EXPGET_TEXT_LV_mATK_BFR = 15;
	public const int _EXPGET_TEXT_LV_mDEF_AFT = 16;
	public const int _EXPGET_TEXT_LV_mDEF_BFR = 17;
	public const int _EXPGET_TEXT_LV_HP_AFT = 18;
	public const int _EXPGET_TEXT_LV_HP_BFR = 19;
	public const int _EXPGET_TEXT_LV_MP_AFT = 20;
	public const int _EXPGET_TEXT_LV_MP_BFR = 21;
	public const int _EXPGET_TEXT_LV_AGL_AFT = 22;
	public const int _EXPGET_TEXT_LV_AGL_BFR = 23;
	public const int _EXPGET_TEXT_LV_DEX_AFT = 24;
	public const int _EXPGET_TEXT_LV_DEX_BFR = 25;
	public const int _EXPGET_TEXT_LV_LUK_AFT = 26;
	public const int _EXPGET_TEXT_LV_LUK_BFR = 27;

	//経験値取得windowのIMAGE管理番号
	public const int _EXPGET_IMAGE_EXP = 0x00;
	/// <summary>
	/// The image numbers run 0–2: EXP, its shade, then LEVEL.
	/// </summary>
	public const int _EXPGET_IMAGE_EXP_SHADE = 0x01;
	public const int _EXPGET_IMAGE_LEVEL = 0x02;

	public const int _EXPGET_PARTS_EXP = 0x00;
	/// <summary>
	/// The single parts take 0–3. AFTERNUMBER_TOP 4 to AFTERARROW_TOP 12 leaves eight numbers.
	/// </summary>
	public const int _EXPGET_PARTS_LEVEL = 0x01;
	public const int _EXPGET_PARTS_EFFECT = 0x02;
	public const int _EXPGET_PARTS_CPINFO = 0x03;
	public const int _EXPGET_PARTS_AFTERNUMBER_TOP = 0x04;
	public const int _EXPGET_PARTS_AFTERARROW_TOP = 0x0C;

	//---------------------------------------------------------------
	public const int _SAVELOAD_TEXT_SCENARIONUM = 0x00;
	/// <summary>
	/// The five per-entry texts are 0–4. PAGE at 0x19 (25) leaves 25 numbers, five fields times the
	/// five-wide part blocks below.
	/// </summary>
	public const int _SAVELOAD_TEXT_SCENARIONAME = 0x01;
	public const int _SAVELOAD_TEXT_LEVEL = 0x02;
	public const int _SAVELOAD_TEXT_MONEY = 0x03;
	public const int _SAVELOAD_TEXT_TIME = 0x04;
	public const int _SAVELOAD_TEXT_PAGE = 0x19;
	public const int _SAVELOAD_TEXT_PAGEMAX = 0x1A;
	public const int _SAVELOAD_TEXT_NAME = 0x1B;
	//---
	public const int _SAVELOAD_CURSOL_TOP = 0x00;
	/// <summary>
	/// TOP is 0, the arrows are 3 and 4, and the list cursors start at 5.
	/// </summary>
	public const int _SAVELOAD_CURSOL_ARROWL = 0x03;
	public const int _SAVELOAD_CURSOL_ARROWR = 0x04;
	public const int _SAVELOAD_CURSOL_LISTTOP = 0x05;
	//---
	public const int _SAVELOAD_IMAGE_CHARA0 = 0x00;
	/// <summary>
	/// The image numbers run 0–4: two character images, one shade and two challenge icons.
	/// </summary>
	public const int _SAVELOAD_IMAGE_CHARA1 = 0x01;
	public const int _SAVELOAD_IMAGE_CHARA1SHADE = 0x02;
	public const int _SAVELOAD_IMAGE_CHALLENGEA_ICON = 0x03;
	public const int _SAVELOAD_IMAGE_CHALLENGEB_ICON = 0x04;
	//---
	public const int _SAVELOAD_PARTS_DATA_OK = 0x00;
	/// <summary>
	/// DATA_OK and DATA_NG are five apart, and the single parts follow at 10–19. The tops from 0x14
	/// step by five (20, 25, 30, 35, 40, 45).
	/// </summary>
	public const int _SAVELOAD_PARTS_DATA_NG = 0x05;
	public const int _SAVELOAD_PARTS_WINDOW = 0x0A;
	public const int _SAVELOAD_PARTS_SAVE = 0x0B;
	public const int _SAVELOAD_PARTS_LOAD = 0x0C;
	public const int _SAVELOAD_PARTS_CONTINUE = 0x0D;
	public const int _SAVELOAD_PARTS_ARROW = 0x0E;
	public const int _SAVELOAD_PARTS_CHARANAME = 0x0F;
	public const int _SAVELOAD_PARTS_CHARA0 = 0x10;
	public const int _SAVELOAD_PARTS_CHARA1 = 0x11;
	public const int _SAVELOAD_PARTS_TITLE_LANG1 = 0x12;
	public const int _SAVELOAD_PARTS_TITLE_LANG2 = 0x13;
	public const int _SAVELOAD_PARTS_CLEARICON_TOP = 0x14;
	public const int _SAVELOAD_PARTS_DLCICON_TOP = 0x19;
	public const int _SAVELOAD_PARTS_TITLE_TEXT0_TOP = 0x1E;
	public const int _SAVELOAD_PARTS_TITLE_TEXT1_TOP = 0x23;
	public const int _SAVELOAD_PARTS_CHALLENGE_TOP = 0x28;
	public const int _SAVELOAD_PARTS_CHALLENGE_EX_TOP = 0x2D;

	//---
	public const int _SCENARIOTREE_TEXT_LANG1TOP = 0;
	/// <summary>
	/// The LANG1 texts take 0–56, and LANG1 flags start at 57 (0x39) and take 57–63. LANG2
	/// therefore starts at 64 = 57 + 7, keeping the ranges back to back.
	/// </summary>
	public const int _SCENARIOTREE_TEXT_LANG1COUNT = 0x39;
	public const int _SCENARIOTREE_TEXT_LANG1FLAGTOP = 0x39;
	public const int _SCENARIOTREE_TEXT_LANG1FLAGCOUNT = 7;
	public const int _SCENARIOTREE_TEXT_LANG2TOP = 64;
	public const int _SCENARIOTREE_TEXT_LANG2COUNT = 0x5E;
	/// <summary>
	/// LANG2FLAGTOP = 94 + 64 = 158, so the 38 (0x26) LANG2 flags take 158–195. Changing LANG2COUNT
	/// or LANG2TOP moves this start automatically.
	/// </summary>
	public const int _SCENARIOTREE_TEXT_LANG2FLAGTOP = (_SCENARIOTREE_TEXT_LANG2COUNT+_SCENARIOTREE_TEXT_LANG2TOP);
	public const int _SCENARIOTREE_TEXT_LANG2FLAGCOUNT = 0x26;

	public const int _SCENARIOTREE_CURSOL_LANG1TOP = 0;
	/// <summary>
	/// The LANG2 cursors start at 57, right after the 57 LANG1 cursors.
	/// </summary>
	public const int _SCENARIOTREE_CURSOL_LANG2TOP = 57;
	/// <summary>
	/// CHAPTER1 = 57 + 94 = 151 and CHAPTER2 = 152, so both follow the 94 LANG2 cursors.
	/// </summary>
	public const int _SCENARIOTREE_CURSOL_CHAPTER1 = (_SCENARIOTREE_CURSOL_LANG2TOP+94);
	public const int _SCENARIOTREE_CURSOL_CHAPTER2 = (_SCENARIOTREE_CURSOL_CHAPTER1+1);

	public const int _SCENARIOTREE_PARTS_LANG1LINETOP = 0;
	/// <summary>
	/// The LANG1 lines take 0–56 and the LANG2 lines start at 57.
	/// </summary>
	public const int _SCENARIOTREE_PARTS_LANG1LINECOUNT = 57;
	public const int _SCENARIOTREE_PARTS_LANG2LINETOP = 57;
	/// <summary>
	/// LANG2LINECOUNT = 4 + 94 = 98, so the LANG2 lines take 57–154. LANG2LINESP = 57 + 94 = 151
	/// marks the last four of them.
	/// </summary>
	public const int _SCENARIOTREE_PARTS_LANG2LINECOUNT = 4+_SCENARIOTREE_TEXT_LANG2COUNT;
	public const int _SCENARIOTREE_PARTS_LANG2LINESP = (_SCENARIOTREE_PARTS_LANG2LINETOP + _SCENARIOTREE_TEXT_LANG2COUNT);
	/// <summary>
	/// LANG1TREESELECT = 151 + 4 = 155 and LANG2TREESELECT = 156, the first numbers after the LANG2
	/// lines.
	/// </summary>
	public const int _SCENARIOTREE_PARTS_LANG1TREESELECT = _SCENARIOTREE_PARTS_LANG2LINESP + 4;
	public const int _SCENARIOTREE_PARTS_LANG2TREESELECT = _SCENARIOTREE_PARTS_LANG1TREESELECT + 1;

	/// <summary>
	/// LANG1FLAGTOP is 157 and its count is 7, so LANG2FLAGTOP is 164. The part flag counts reuse
	/// the text flag counts, so changing a text count resizes these ranges too.
	/// </summary>
	public const int _SCENARIOTREE_PARTS_LANG1FLAGTOP = _SCENARIOTREE_PARTS_LANG2TREESELECT + 1;
	public const int _SCENARIOTREE_PARTS_LANG1FLAGCOUNT = _SCENARIOTREE_TEXT_LANG1FLAGCOUNT;
	public const int _SCENARIOTREE_PARTS_LANG2FLAGTOP = _SCENARIOTREE_PARTS_LANG1FLAGTOP + _SCENARIOTREE_PARTS_LANG1FLAGCOUNT;
	public const int _SCENARIOTREE_PARTS_LANG2FLAGCOUNT = _SCENARIOTREE_TEXT_LANG2FLAGCOUNT;

	/// <summary>
	/// LANG1CURSOLTOP = 164 + 38 = 202 and LANG2CURSOLTOP = 202 + 57 = 259. Every value in this
	/// chain shifts when any count or top it is built from changes.
	/// </summary>
	public const int _SCENARIOTREE_PARTS_LANG1CURSOLTOP = _SCENARIOTREE_PARTS_LANG2FLAGTOP + _SCENARIOTREE_PARTS_LANG2FLAGCOUNT;
	public const int _SCENARIOTREE_PARTS_LANG2CURSOLTOP = _SCENARIOTREE_PARTS_LANG1CURSOLTOP + 0x39;
}
