/*
 * Holds global game settings as static fields: display switches, region and location codes, shared
 * message tables, battle and magic tuning numbers, information ids, class tree discounts, and
 * character, bonus and preset lists kept per language set. Apart from LEVEL_MAX, which is a
 * compile-time copy of GameCommon.GameData._LEVEL_MAX, every field is static and non-const, so it
 * can be changed at runtime.
 */
using UnityEngine;

internal static class StData
{
	public static bool APP_VERSION_SHOW = false;
	public static string APP_VERSION_NUMBER = "Ver.1.03";
	public static int APP_LOCATION = 1;
	public static int APP_REGION = 0;
	public const int LEVEL_MAX = GameCommon.GameData._LEVEL_MAX;
	/// <summary>
	/// These three tables have no initializer here, so they start null.
	/// </summary>
	public static EventMessageList eventMessageList;
	public static GameCommon.InfomationMessageData[] infomationMessageData;
	public static GameCommon.GameSystemWordData[] gameSystemWordData;
	/// <summary>
	/// The tuning numbers come in multiply and plus pairs; the attack and defense hit rate pluses
	/// are +30 and -30.
	/// </summary>
	public static int BTL_CALC_DEFTYPE = 1;
	public static float BTL_DAMAGE_ATTACK_MULTIPLY_A = 1.4f;
	public static int BTL_DAMAGE_ATTACK_PLUS = 0;
	public static float BTL_DAMAGE_DEFENSE_MULTIPLY = 0.7f;
	public static int BTL_DAMAGE_DEFENSE_PLUS = 0;
	public static float BTL_HITRATE_ATTACK_MULTIPLY = 1f;
	public static int BTL_HITRATE_ATTACK_PLUS = 30;
	public static float BTL_HITRATE_DEFENSE_MULTIPLY = 0.9f;
	public static int BTL_HITRATE_DEFENSE_PLUS = -30;
	public static int MAGIC_CALC_DEFTYPE = 1;
	public static int MAGIC_EXP_CURE = 12;
	public static int MAGIC_EXP_BUFF = 12;
	public static float MAGIC_DAMAGE_ATTACK_MULTIPLY_A = 1f;
	public static float MAGIC_DAMAGE_DEFENSE_MULTIPLY = 1f;
	/// <summary>
	/// The command effects form a grid of three commands by three stats. The ATTACK row is all
	/// zero, DEFENSE gives -10, +10 and +10, and ASSULT gives +10, -10 and 0 to ATK, DEF and MGR.
	/// </summary>
	public static int COMMAND_EFFECT_ATTACK_TO_ATK = 0;
	public static int COMMAND_EFFECT_ATTACK_TO_DEF = 0;
	public static int COMMAND_EFFECT_ATTACK_TO_MGR = 0;
	public static int COMMAND_EFFECT_DEFENSE_TO_ATK = -10;
	public static int COMMAND_EFFECT_DEFENSE_TO_DEF = 10;
	public static int COMMAND_EFFECT_DEFENSE_TO_MGR = 10;
	public static int COMMAND_EFFECT_ASSULT_TO_ATK = 10;
	public static int COMMAND_EFFECT_ASSULT_TO_DEF = -10;
	public static int COMMAND_EFFECT_ASSULT_TO_MGR = 0;
	/// <summary>
	/// These are plain integer ids; each _RE id is one above its base id.
	/// </summary>
	public static int INFO_RETURNTO_TITLEMENU = 138;
	public static int INFO_RETURNTO_TITLEMENU_RE = 139;
	public static int INFO_RETURNTO_INTERMISSION = 140;
	public static int INFO_RETURNTO_INTERMISSION_RE = 141;
	/// <summary>
	/// The values rise from 10 at rank 2 to 50 at rank 5.
	/// </summary>
	public static int CLASSTREE_OPENDISCOUNT_RANK2 = 10;
	public static int CLASSTREE_OPENDISCOUNT_RANK3 = 15;
	public static int CLASSTREE_OPENDISCOUNT_RANK4 = 20;
	public static int CLASSTREE_OPENDISCOUNT_RANK5 = 50;
	/// <summary>
	/// The 1 and 2 lists, like the LANG1 and LANG2 fields below, are separate data sets; this pair
	/// holds 17 and 18 entries.
	/// </summary>
	public static string[] charactorBonusList1 = new string[17]
	{
		"レディン", "クリス", "テイラー", "ナーム", "ジェシカ", "ホーキング", "ソーン", "アルバート", "ランス", "ヴォルコフ",
		"ライアス", "レティシア", "ディゴス", "ボーゼル", "ナーギャ", "ニコリス", "ベティ"
	};
	public static string[] charactorBonusList2 = new string[18]
	{
		"エルウィン", "リアナ", "シェリー", "キース", "スコット", "レスター", "アーロン", "ヘイン", "ロウガ", "レオン",
		"イメルダ", "エグベルト", "バルガス", "ソニア", "ダークプリンセス", "ラーナ", "エスト", "オスト"
	};
	/// <summary>
	/// The LANG1 and LANG2 bonus sets have equal CP and money and differ only in ITEM5.
	/// </summary>
	public static int DLC_LANG1_BONUS_CP = 5;
	public static int DLC_LANG1_BONUS_MONEY = 10000;
	public static string DLC_LANG1_BONUS_ITEM1 = "ハルバード";
	public static string DLC_LANG1_BONUS_ITEM2 = "ブリガンダイン";
	public static string DLC_LANG1_BONUS_ITEM3 = "スピードブーツ";
	public static string DLC_LANG1_BONUS_ITEM4 = "バイタルリング";
	public static string DLC_LANG1_BONUS_ITEM5 = "ペンダント";
	public static int DLC_LANG2_BONUS_CP = 5;
	public static int DLC_LANG2_BONUS_MONEY = 10000;
	public static string DLC_LANG2_BONUS_ITEM1 = "ハルバード";
	public static string DLC_LANG2_BONUS_ITEM2 = "ブリガンダイン";
	public static string DLC_LANG2_BONUS_ITEM3 = "スピードブーツ";
	public static string DLC_LANG2_BONUS_ITEM4 = "バイタルリング";
	public static string DLC_LANG2_BONUS_ITEM5 = "ネックレス";
	public static int TAIKENSAVE_LANG1_BONUS_CP = 2;
	public static int TAIKENSAVE_LANG1_BONUS_MONEY = 5000;
	public static int TAIKENSAVE_LANG2_BONUS_CP = 2;
	public static int TAIKENSAVE_LANG2_BONUS_MONEY = 5000;
	/// <summary>
	/// Preset list 1 holds 8 strings and list 2 holds 24, both multiples of four;
	/// charactorPresetListLevel2 holds 12 integers.
	/// </summary>
	public static string[] charactorPresetList1 = new string[8] { "レディン", "ハルバード", "ブリガンダイン", "ペンダント", "ヴォルコフ", "グレートソード", "ブリガンダイン", "ペンダント" };
	public static string[] charactorPresetList2 = new string[24]
	{
		"エルウィン", "ハルバード", "ブリガンダイン", "ネックレス", "ヘイン", "ロッド", "ローブ", "サークレット", "スコット", "グレートソード",
		"スモールシールド", "フェザーリング", "リアナ", "ロッド", "ローブ", "クロス", "シェリー", "グレートソード", "レザーアーマー", "ペンダント",
		"ロウガ", "グレートソード", "ラージシールド", "鉄のガントレット"
	};
	public static int[] charactorPresetListLevel2 = new int[12]
	{
		8, 35, 8, 35, 8, 20, 8, 0, 8, 0,
		8, 0
	};
	/// <summary>
	/// The LANG2 preset gives twice the LANG1 money, 10000 against 5000, with the same CP.
	/// </summary>
	public static int TAIKEN_LANG1_PRESET_CP = 5;
	public static int TAIKEN_LANG1_PRESET_MONEY = 5000;
	public static int TAIKEN_LANG2_PRESET_CP = 5;
	public static int TAIKEN_LANG2_PRESET_MONEY = 10000;
}
