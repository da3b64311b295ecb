/*
 * Gives the unit code stable names for effect columns, magic buffer slots and move types; every
 * one is a const alias of a GameData value except the two attack slots, which are the literals 6
 * and 7. Renumbering in GameData moves the aliases with it, but the literal slots must stay clear
 * of the GameData magic-effect slots, which the buffer note puts at 8-14.
 */
using GameCommon;

// UnitCTRL が GetSkillEffect / GetItemEffect / GetMagicEffect に渡す番号と、moveType と比べる番号。
internal static class TinyRPGData
{
	// GetSkillEffect(flag): GameData._SKILL_* の列
	public const int SKILL_STRING_COMMAND = GameData._SKILL_commandRange;
	public const int SKILL_STRING_COMMAND_ATK = GameData._SKILL_commandAT;
	public const int SKILL_STRING_COMMAND_DEF = GameData._SKILL_commandDF;
	public const int SKILL_STRING_COMMAND_MAG = GameData._SKILL_commandMAT;
	public const int SKILL_STRING_COMMAND_MGR = GameData._SKILL_commandMDF;
	public const int SKILL_STRING_ATK = GameData._SKILL_unitAT;
	public const int SKILL_STRING_DEF = GameData._SKILL_unitDF;
	public const int SKILL_STRING_MAT = GameData._SKILL_unitMAT;
	public const int SKILL_STRING_MDF = GameData._SKILL_unitMDF;
	public const int SKILL_STRING_MOVE = GameData._SKILL_move;
	public const int SKILL_STRING_UNIT = GameData._SKILL_mercenary;
	public const int SKILL_STRING_HP = GameData._SKILL_HP;
	public const int SKILL_STRING_MP = GameData._SKILL_MP;
	public const int SKILL_STRING_DEXTERITY = GameData._SKILL_dexterity;
	public const int SKILL_STRING_AGILITY = GameData._SKILL_agility;

	// GetItemEffect(flag): GameData._ITEM_* の列
	public const int ITEM_STRING_COMMAND = GameData._ITEM_commandRange;
	/// <summary>
	/// These index GameData._ITEM_* columns for GetItemEffect; they are not interchangeable with
	/// the SKILL_ values even where the names line up.
	/// </summary>
	public const int ITEM_STRING_COMMAND_ATK = GameData._ITEM_commandAT;
	public const int ITEM_STRING_COMMAND_DEF = GameData._ITEM_commandDF;
	public const int ITEM_STRING_COMMAND_MAG = GameData._ITEM_commandMAT;
	public const int ITEM_STRING_COMMAND_MGR = GameData._ITEM_commandMDF;
	public const int ITEM_STRING_ATK = GameData._ITEM_unitAT;
	public const int ITEM_STRING_DEF = GameData._ITEM_unitDF;
	public const int ITEM_STRING_MAT = GameData._ITEM_unitMAT;
	public const int ITEM_STRING_MDF = GameData._ITEM_unitMDF;
	public const int ITEM_STRING_MOVE = GameData._ITEM_move;
	public const int ITEM_STRING_HP = GameData._ITEM_HP;
	public const int ITEM_STRING_MP = GameData._ITEM_MP;
	public const int ITEM_STRING_DEXTERITY = GameData._ITEM_dexterity;
	public const int ITEM_STRING_AGILITY = GameData._ITEM_agility;

	// 魔法バッファの枠 (unitWork.magicBuf[16]): 0-5 状態、6/7 攻撃、8-14 GameData._MAGICEFFECT_*EFF の枠
	public const int MAGIC_EFFECT_DATA_ATTACK = 6;
	public const int MAGIC_EFFECT_DATA_ATTACK_TYPE = 7;
	/// <summary>
	/// MAT and MDF map to the _MAGEFF and _REGEFF slots; the GameData names differ from these.
	/// </summary>
	public const int MAGIC_EFFECT_DATA_AT = GameData._MAGICEFFECT_ATKEFF;
	public const int MAGIC_EFFECT_DATA_DF = GameData._MAGICEFFECT_DEFEFF;
	public const int MAGIC_EFFECT_DATA_MAT = GameData._MAGICEFFECT_MAGEFF;
	public const int MAGIC_EFFECT_DATA_MDF = GameData._MAGICEFFECT_REGEFF;
	public const int MAGIC_EFFECT_DATA_HIT = GameData._MAGICEFFECT_HITEFF;
	public const int MAGIC_EFFECT_DATA_AVO = GameData._MAGICEFFECT_AVOIDEFF;
	public const int MAGIC_EFFECT_DATA_MOVE = GameData._MAGICEFFECT_MOVEEFF;
	/// <summary>
	/// NOTHING names the reserved slot _RESERVED2, not an empty value.
	/// </summary>
	public const int MAGIC_EFFECT_DATA_NOTHING = GameData._MAGICEFFECT_RESERVED2;
	public const int MAGIC_EFFECT_DATA_MAX = GameData._MAGICEFFECT_END;
	/// <summary>
	/// The MAGIC_EFFECT_* names below are second names for the same slots, so either spelling
	/// indexes the same magicBuf entry; MDF and NOTHING have no short name.
	/// </summary>
	public const int MAGIC_EFFECT_ATTACK = MAGIC_EFFECT_DATA_AT;
	public const int MAGIC_EFFECT_DEFENCE = MAGIC_EFFECT_DATA_DF;
	public const int MAGIC_EFFECT_MAT = MAGIC_EFFECT_DATA_MAT;
	public const int MAGIC_EFFECT_HIT = MAGIC_EFFECT_DATA_HIT;
	public const int MAGIC_EFFECT_AVO = MAGIC_EFFECT_DATA_AVO;
	public const int MAGIC_EFFECT_MOVE = MAGIC_EFFECT_DATA_MOVE;

	// ClassData.moveType
	public const int MOVE_TYPE_LAND = GameData._MOVE_GROUND;
	public const int MOVE_TYPE_CAVALRY = GameData._MOVE_CAVALRY;
	public const int MOVE_TYPE_WATER = GameData._MOVE_WATER;
	public const int MOVE_TYPE_SKY = GameData._MOVE_SKY;
}
