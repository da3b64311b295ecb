/*
 * Gathers the game's shared vocabulary as constants: table sizes and limits, index codes for
 * stats, skills, items, events and UI screens, and bit masks for commands, conditions and map
 * info. It also holds resource path prefixes, animation name tables keyed by enums, save file
 * names and a small multilingual label table. The static strings and arrays are not readonly, so
 * any code can reassign them. Several groups depend on each other's values, such as the save
 * offsets that line up with savedataFileName and the enum MAX members that size their name arrays,
 * so related values must change together.
 */
using UnityEngine;

namespace GameCommon {
	public static class GameData {
		public const int	_SYS_DEBUG_FLAG = 0x01;
		
		/// <summary>
		/// 0x32 is 50, the length of savedataFileName. The offsets line up with it: 0x00 is
		/// LRSYSTEM, 0x02 starts the four LR1INTR/LR1TEMP names, 0x06 starts the four LR2 ones,
		/// 0x0a (10) starts LR1000..LR1019, and 0x1e (30) starts LR2000..LR2019, which end at index
		/// 49.
		/// </summary>
		public const int	_BACKUP_SYSTEM_DATACOUNT = 0x32;
		public const int	_BACKUP_SYSTEM_DATA = 0x00;
		public const int	_BACKUP_LANG1_TEMP = 0x02;
		public const int	_BACKUP_LANG2_TEMP = 0x06;
		public const int	_BACKUP_LANG1_DATA = 0x0a;
		public const int	_BACKUP_LANG2_DATA = 0x1e;
		
		public const int	_GAME_SYSTEM_WAIT = 0x00;
		public const int	_GAME_SYSTEM_TRANSISION = 0x3e8;
		
		/// <summary>
		/// Each command is its own bit, so a set of commands fits in one int, e.g.
		/// MOVE|MAGIC|STATUS = 0x15. Test membership with &amp;.
		/// </summary>
		public const int	_COMMAND_MOVE = 0x01;
		public const int	_COMMAND_ATTACK = 0x02;
		public const int	_COMMAND_MAGIC = 0x04;
		public const int	_COMMAND_ORDER = 0x08;
		public const int	_COMMAND_STATUS = 0x10;
		public const int	_COMMAND_IDLE = 0x20;							// IDLE
		
		/// <summary>
		/// Sort key and sort order are separate selectors that both start at 0. _SORT_HP and
		/// _SORT_HIGH therefore share a value and have to be kept in different variables.
		/// </summary>
		public const int	_SORT_HP = 0x00;								// HP
		public const int	_SORT_MP = 0x01;								// MP

		public const int	_SORT_HIGH = 0x00;
		public const int	_SORT_LOW = 0x01;

		public const int	_RESULT_CHARAMAX = 0x08;
		public const int	_RESULT_ENEMYMAX = 0x200;
		
		/// <summary>
		/// 0x63 is 99. The ten stat codes from _LEVEL_ATK to _LEVEL_LUCK run contiguously from 0 to
		/// 9, so a ten-entry array covers them all.
		/// </summary>
		public const int	_LEVEL_MAX = 0x63;
		public const int	_LEVEL_PATTERN = 0x20;
		public const int	_LEVEL_ATK = 0x00;
		public const int	_LEVEL_DEF = 0x01;
		public const int	_LEVEL_MATK = 0x02;
		public const int	_LEVEL_MDEF = 0x03;
		public const int	_LEVEL_HPMAX = 0x04;
		public const int	_LEVEL_MPMAX = 0x05;
		public const int	_LEVEL_SPMAX = 0x06;
		public const int	_LEVEL_DEX = 0x07;
		public const int	_LEVEL_AGI = 0x08;
		public const int	_LEVEL_LUCK = 0x09;
		
		public const int	_IMPACT_AREA_MAX = 0x0a;
		public const int	_IMPACT_AREA_SIZE = 0x14;

		/// <summary>
		/// In decimal these are 100 backlog entries, 128 items and a stock of 9.
		/// </summary>
		public const int	_BACKUP_BACKLOG_MAX = 0x64;
		public const int	_BACKUP_ITEM_MAX = 0x80;
		public const int	_BACKUP_ITEMSTOCK_MAX = 0x09;
		
		/// <summary>
		/// In decimal these are 40 event flags, 80 scenario flags, 64 random entries, 32 routes,
		/// 128 skills, 64 magics and 64 mercenaries.
		/// </summary>
		public const int	_BACKUP_EVENTFLAG_MAX = 0x28;
		public const int	_BACKUP_SCENARIOFLAG_MAX = 0x50;
		public const int	_BACKUP_RANDOM_MAX = 0x40;
		public const int	_BACKUP_SCENARIOROUTE_MAX = 0x20;
		public const int	_BACKUP_SKILL_MAX = 0x80;
		public const int	_BACKUP_MAGIC_MAX = 0x40;
		public const int	_BACKUP_MERCENARY_MAX = 0x40;
		
		public const int	_BACKUP_CHARACTORNEW_MAX = 0x28;

		/// <summary>
		/// Each L1/L2 pair is equal, and SystemBackupData sizes its arrays from them: 128 scenario
		/// clear flags, 16 route flags, 4 continue headers and 20 save headers per language. The 4
		/// and 20 match the LR1INTR/LR1TEMP group and LR1000..LR1019 in savedataFileName.
		/// </summary>
		public const int	_BACKUP_L1_SCENARIOCLEARFLAG = 0x80;
		public const int	_BACKUP_L2_SCENARIOCLEARFLAG = 0x80;
		public const int	_BACKUP_L1_ROUTECLEARFLAG = 0x10;
		public const int	_BACKUP_L2_ROUTECLEARFLAG = 0x10;
		public const int	_BACKUP_L1_DATACONTINUEMAX = 0x04;
		public const int	_BACKUP_L2_DATACONTINUEMAX = 0x04;
		public const int	_BACKUP_L1_DATAHEADDERMAX = 0x14;
		public const int	_BACKUP_L2_DATAHEADDERMAX = 0x14;
		
		public const int	_CURSOL_WAIT = 0x0a;
		
		/// <summary>
		/// 0x1e is 30 on each axis, so a full-size map array holds 30 × 30 = 900 cells.
		/// </summary>
		public const int	_MAPSIZEX_MAX = 0x1e;
		public const int	_MAPSIZEY_MAX = 0x1e;
		
		public const int	_SCRIPTWORK_MAX = 0x08;
		
		/// <summary>
		/// 0xa0 is 160, and 0x3c and 0x50 below are 60 and 80.
		/// </summary>
		public const int	_UNITWORK_MAX = 0xa0;
		
		public const int	_MERCENARYGRAPHICS_MAX = 0x3c;
		public const int	_GRAPHICSTEMP_MAX = 0x50;
		
		public const int	_MEMBERLIST_MAX = 0x08;
		public const int	_MERCENARYLIST_MAX = 0x04;
		public const int	_MAGICLIST_MAX = 0x04;
		public const int	_SKILLLIST_MAX = 0x04;
		public const int	_SKILLSELECT_MAX = 0x02;
		
		public const int	_DEFAULT_MERCENARY_COUNT = 0x04;
		
		public const int	_ITEMEQUIP_MAX = 0x03;

		/// <summary>
		/// 0x10 equals _MAGICEFFECT_END, one past the last effect index 0x0f. A 16-entry array
		/// indexed by the _MAGICEFFECT_ codes therefore covers every one of them, reserved slots
		/// included.
		/// </summary>
		public const int	_MAGICBUFF_MAX = 0x10;

		/// <summary>
		/// These are contiguous indices 0x00..0x0f, not bits. RESERVED1 and RESERVED2 occupy 0x07
		/// and 0x0f, so no value in the range is left unnamed.
		/// </summary>
		public const int	_MAGICEFFECT_SLEEP = 0x00;
		public const int	_MAGICEFFECT_CHARM = 0x01;
		public const int	_MAGICEFFECT_STONE = 0x02;
		public const int	_MAGICEFFECT_SILENCE = 0x03;
		public const int	_MAGICEFFECT_CONFUSION = 0x04;

		public const int	_MAGICEFFECT_ISOLATION = 0x05;
		public const int	_MAGICEFFECT_RECOVERY = 0x06;
		public const int	_MAGICEFFECT_RESERVED1 = 0x07;
		
		public const int	_MAGICEFFECT_ATKEFF = 0x08;
		public const int	_MAGICEFFECT_DEFEFF = 0x09;
		public const int	_MAGICEFFECT_MAGEFF = 0x0a;
		public const int	_MAGICEFFECT_REGEFF = 0x0b;
		public const int	_MAGICEFFECT_HITEFF = 0x0c;
		public const int	_MAGICEFFECT_AVOIDEFF = 0x0d;
		public const int	_MAGICEFFECT_MOVEEFF = 0x0e;
		public const int	_MAGICEFFECT_RESERVED2 = 0x0f;

		public const int	_MAGICEFFECT_END = 0x10;
		
		public const int	_MAGICNUMBER_STONE = 0x29;
		
		public const int	_CLASSTYPE_MAX = 0x40;
		public const int	_MERCENARYTYPE_MAX = 0x40;
		public const int	_SKILLTYPE_MAX = 0x40;
		public const int	_ITEMSLOT_MAX = 0x04;
		public const int	_MAGICSLOT_MAX = 0x0a;
		public const int	_WEAPONSLOT_MAX = 0x04;
		public const int	_HEROSKILLSLOT_MAX = 0x04;
		public const int	_ABILITYSLOT_MAX = 0x04;
		public const int	_AFFINITYSLOT_MAX = 0x04;

		/// <summary>
		/// -1 lies outside the movement types 0..3, so it can mark "none" without clashing with a
		/// real type.
		/// </summary>
		public const int	_MAP_NOT = -1;
		public const int	_MOVE_GROUND = 0;
		public const int	_MOVE_CAVALRY = 1;
		public const int	_MOVE_WATER = 2;
		public const int	_MOVE_SKY = 3;

		/// <summary>
		/// 16 by 9 matches the 1920x1080 aspect in Define. If the view fills the screen, each cell
		/// is 120 pixels square (1920/16 = 1080/9 = 120).
		/// </summary>
		public const int	_MAPVIEWSIZE_X = 0x10;
		public const int	_MAPVIEWSIZE_Y = 0x09;

		public const int	_MOVE_V_EN = 512;
		public const int	_MOVE_V_MV = 32;
		
		/// <summary>
		/// Side codes run 0..3. PlayerType reuses the first two values, so casts between the enum
		/// and these ints keep the number.
		/// </summary>
		public const int	_PLAYER_USER = 0;
		public const int	_PLAYER_FRIENDNPC = 1;
		public const int	_PLAYER_ENEMY = 2;
		public const int	_PLAYER_ENEMYNPC = 3;
		
		public const int	_TYPE_COMMANDER = 0;
		public const int	_TYPE_MERCENARY = 1;
		public const int	_TYPE_SUMMONS = 2;
		public const int	_UNITTYPE_MAX = 0x14;

		/// <summary>
		/// 0x28 is 40 list entries, and 0x0c is 12 per side.
		/// </summary>
		public const int	_PLAYERCHARALIST_MAX = 0x28;
		public const int	_PLAYERCHARA_MAX = 0x0c;
		public const int	_ENEMYCHARA_MAX = 0x0c;
		public const int	_CHARALIST_OFFSET = 0x35;
		
		/// <summary>
		/// -1 sits below the live states 0..4, so any state &gt;= 0 is one of the named states.
		/// </summary>
		public const int	_UNITSTATE_NOTUSE = -1;
		public const int	_UNITSTATE_NOTONMAP = 0x00;
		public const int	_UNITSTATE_ONMAP = 0x01;
		public const int	_UNITSTATE_STANDBY = 0x02;
		public const int	_UNITSTATE_DEAD = 0x03;
		public const int	_UNITSTATE_OUTMAP = 0x04;

		/// <summary>
		/// _SKILL_CD_Allways is 0 with no bit set, and the rest are separate bits that combine,
		/// e.g. 3turn|HPHALF = 0x05. A zero mask equals _SKILL_CD_Allways.
		/// </summary>
		public const int	_SKILL_CD_Allways = 0x00;
		public const int	_SKILL_CD_3turn = 0x01;
		public const int	_SKILL_CD_5turn = 0x02;
		public const int	_SKILL_CD_HPHALF = 0x04;
		public const int	_SKILL_CD_HPMAX = 0x08;
		public const int	_SKILL_CD_VSSoldier = 0x10;
		
		/// <summary>
		/// Field indices for a skill record run from 0x00 to 0x10, 17 slots. The _ITEM_ set has no
		/// mercenary entry, so from HP onward the item codes are one lower (_SKILL_HP 0x0c against
		/// _ITEM_HP 0x0b). Never index one table with the other set's constants.
		/// </summary>
		public const int	_SKILL_conditions = 0x00;
		public const int	_SKILL_commandRange = 0x01;
		public const int	_SKILL_commandAT = 0x02;
		public const int	_SKILL_commandDF = 0x03;
		public const int	_SKILL_commandMAT = 0x04;
		public const int	_SKILL_commandMDF = 0x05;
		public const int	_SKILL_unitAT = 0x06;
		public const int	_SKILL_unitDF = 0x07;
		public const int	_SKILL_unitMAT = 0x08;
		public const int	_SKILL_unitMDF = 0x09;
		public const int	_SKILL_move = 0x0a;
		public const int	_SKILL_mercenary = 0x0b;
		public const int	_SKILL_HP = 0x0c;								// HP
		public const int	_SKILL_MP = 0x0d;								// MP
		public const int	_SKILL_dexterity = 0x0e;
		public const int	_SKILL_agility = 0x0f;
		public const int	_SKILL_specialEffects = 0x10;
		/// <summary>
		/// These special-effect bits are a different value space from the field indices above, even
		/// though _SKILL_SE_NONE is also 0. Ten bits up to 0x200 fit in an int, e.g.
		/// MONEY|HP_RECOVERL = 0x09.
		/// </summary>
		public const int	_SKILL_SE_NONE = 0x00;
		public const int	_SKILL_SE_MONEY = 0x01;
		public const int	_SKILL_SE_EXP = 0x02;
		public const int	_SKILL_SE_STONE = 0x04;
		public const int	_SKILL_SE_HP_RECOVERL = 0x08;
		public const int	_SKILL_SE_HP_RECOVERH = 0x10;
		public const int	_SKILL_SE_MP_RECOVERL = 0x20;
		public const int	_SKILL_SE_MP_RECOVERH = 0x40;
		public const int	_SKILL_SE_MP_COSTCUT = 0x80;
		public const int	_SKILL_SE_HP_ADDL = 0x100;
		public const int	_SKILL_SE_HP_ADDH = 0x200;

		/// <summary>
		/// 0x80 is 128 shop entries. The _ITEM_CD_ bits copy the _SKILL_CD_ values one for one, so
		/// a mask built from either set reads the same.
		/// </summary>
		public const int	_ITEM_SHOPLIST_MAX = 0x80;
		public const int	_ITEM_CD_Allways = 0x00;
		public const int	_ITEM_CD_3turn = 0x01;
		public const int	_ITEM_CD_5turn = 0x02;
		public const int	_ITEM_CD_HPHALF = 0x04;
		public const int	_ITEM_CD_HPMAX = 0x08;
		public const int	_ITEM_CD_VSSoldier = 0x10;
		
		public const int	_ITEM_conditions = 0x00;
		public const int	_ITEM_commandRange = 0x01;
		public const int	_ITEM_commandAT = 0x02;
		public const int	_ITEM_commandDF = 0x03;
		public const int	_ITEM_commandMAT = 0x04;
		public const int	_ITEM_commandMDF = 0x05;
		public const int	_ITEM_unitAT = 0x06;
		public const int	_ITEM_unitDF = 0x07;
		public const int	_ITEM_unitMAT = 0x08;
		public const int	_ITEM_unitMDF = 0x09;
		public const int	_ITEM_move = 0x0a;
		public const int	_ITEM_HP = 0x0b;								// HP
		public const int	_ITEM_MP = 0x0c;								// MP
		public const int	_ITEM_dexterity = 0x0d;
		public const int	_ITEM_agility = 0x0e;
		public const int	_ITEM_specialEffects = 0x0f;
		/// <summary>
		/// Only two item special-effect bits are defined, and they share values with
		/// _SKILL_SE_MONEY and _SKILL_SE_EXP.
		/// </summary>
		public const int	_ITEM_SE_NONE = 0x00;
		public const int	_ITEM_SE_MONEY = 0x01;
		public const int	_ITEM_SE_EXP = 0x02;

		/// <summary>
		/// Timing codes run 0x00..0x0e. _EV_TIMING_NOP and _EV_TIMING_PENDING are both -1, so a
		/// comparison against one also matches the other.
		/// </summary>
		public const int	_EV_TIMING_END = 0x00;
		public const int	_EV_TIMING_TURNSTART = 0x01;
		public const int	_EV_TIMING_COMMAND_ON = 0x02;
		public const int	_EV_TIMING_BATTLE_ON = 0x03;
		public const int	_EV_TIMING_COMMAND_END = 0x04;
		public const int	_EV_TIMING_BATTLE_END = 0x05;
		public const int	_EV_TIMING_CHARADEAD = 0x06;
		public const int	_EV_TIMING_AREAENTER = 0x07;
		public const int	_EV_TIMING_BESIDE = 0x08;
		public const int	_EV_TIMING_ENEMYZERO = 0x09;
		public const int	_EV_TIMING_ALLTIMES = 0x0a;
		public const int	_EV_TIMING_STAGECLEAR = 0x0b;
		public const int	_EV_TIMING_MAGIC_END = 0x0c;
		public const int	_EV_TIMING_PLAYERZERO = 0x0d;
		public const int	_EV_TIMING_PLAYERENTER = 0x0e;
		public const int	_EV_TIMING_NOP = -1;
		public const int	_EV_TIMING_PENDING = -1;
		
		/// <summary>
		/// Command codes form an unbroken run from 0x00 to 0x2e, 47 in all, so a table indexed by
		/// command needs 47 entries. _EV_COMMAND_END shares 0 with _EV_TIMING_END, but the two
		/// belong to separate value spaces.
		/// </summary>
		public const int	_EV_COMMAND_END = 0x00;
		public const int	_EV_COMMAND_BGMPLAY = 0x01;
		public const int	_EV_COMMAND_MESSAGE = 0x02;
		public const int	_EV_COMMAND_SET_CURSOL = 0x03;
		public const int	_EV_COMMAND_FLAG_ON = 0x04;
		public const int	_EV_COMMAND_FLAG_OFF = 0x05;
		public const int	_EV_COMMAND_MOVE_CHARA = 0x06;
		public const int	_EV_COMMAND_UNIT_PUT = 0x07;
		public const int	_EV_COMMAND_MAPSTARTMENU = 0x08;
		public const int	_EV_COMMAND_CLEAR = 0x09;
		public const int	_EV_COMMAND_RESULT = 0x0a;
		public const int	_EV_COMMAND_NEXTMAPSET = 0x0b;
		public const int	_EV_COMMAND_COM_AICHANGE = 0x0c;
		public const int	_EV_COMMAND_MER_AICHANGE = 0x0d;
		public const int	_EV_COMMAND_UNIT_DELETE = 0x0e;
		public const int	_EV_COMMAND_CHANGE_PLAYER = 0x0f;
		public const int	_EV_COMMAND_MAGIC_CHARGE = 0x10;
		public const int	_EV_COMMAND_GET_MAGIC = 0x11;
		public const int	_EV_COMMAND_GET_SKILL = 0x12;
		public const int	_EV_COMMAND_GET_MERCENARY = 0x13;
		public const int	_EV_COMMAND_GET_CP = 0x14;
		public const int	_EV_COMMAND_GET_ITEM = 0x15;
		public const int	_EV_COMMAND_GET_MONEY = 0x16;
		public const int	_EV_COMMAND_RECOVER = 0x17;
		public const int	_EV_COMMAND_SELECTOR2 = 0x18;
		public const int	_EV_COMMAND_SELECTOR3 = 0x19;
		public const int	_EV_COMMAND_SYSTEMMESSAGE = 0x1a;
		public const int	_EV_COMMAND_BGMSETTING = 0x1b;
		public const int	_EV_COMMAND_WINLOSE = 0x1c;
		public const int	_EV_COMMAND_STATUSTOFLAG = 0x1d;
		public const int	_EV_COMMAND_MAPEFFECT = 0x1e;
		public const int	_EV_COMMAND_FADEIN = 0x1f;
		public const int	_EV_COMMAND_FADEOUT = 0x20;
		public const int	_EV_COMMAND_DIR_CHARA = 0x21;
		public const int	_EV_COMMAND_ANIME_CHARA = 0x22;
		public const int	_EV_COMMAND_WAIT = 0x23;						// WAIT
		public const int	_EV_COMMAND_UNITCOLOR = 0x24;
		public const int	_EV_COMMAND_UNITIGNORE = 0x25;
		public const int	_EV_COMMAND_ENDING = 0x26;
		public const int	_EV_COMMAND_UNIT_ACTIVE = 0x27;
		public const int	_EV_COMMAND_UNIT_HIDE = 0x28;
		public const int	_EV_COMMAND_TROPHY = 0x29;
		public const int	_EV_COMMAND_BATTLECHANCEL = 0x2a;
		public const int	_EV_COMMAND_SEPLAY = 0x2b;
		public const int	_EV_COMMAND_LEVELADD = 0x2c;
		public const int	_EV_COMMAND_LEVELCOPY = 0x2d;
		public const int	_EV_COMMAND_EFFECTPLAY = 0x2e;

		/// <summary>
		/// Slot indices 0..3, a separate value space from the screen ids below.
		/// </summary>
		public const int	_UI_WORK_PAGE = 0x00;
		public const int	_UI_WORK_CURSOLPOS = 0x01;
		public const int	_UI_WORK_CURSOLINDEX = 0x02;
		public const int	_UI_WORK_LISTDATASELECT = 0x03;
		
		/// <summary>
		/// The screen ids are not contiguous: 0x2b, 0x2c, 0x3b and 0x3d..0x3f have no name. The
		/// highest id is 0x43, so a table indexed by these ids needs 0x44 (68) entries, some of
		/// them holes.
		/// </summary>
		public const int	_UI_MERCENARYCOMMAND = 0x00;
		public const int	_UI_UNITCOMMAND = 0x01;
		public const int	_UI_MAGICSELECT = 0x02;
		public const int	_UI_OVERALLCOMMAND = 0x03;
		public const int	_UI_UNITLIST = 0x04;
		public const int	_UI_STANDBYMENU = 0x05;
		public const int	_UI_STANDBYCOMMANDERLIST = 0x06;
		public const int	_UI_STANDBYCOMMANDERSWAP = 0x07;
		public const int	_UI_STANDBYMERCENARYLIST = 0x08;
		public const int	_UI_STANDBYMERCENARYBUY = 0x09;
		public const int	_UI_RESULTTOP = 0x0a;
		public const int	_UI_RESULTMVP = 0x0b;
		public const int	_UI_RESULTMVPINFO = 0x0c;
		public const int	_UI_MESSAGESELECT2 = 0x0d;
		public const int	_UI_MESSAGESELECT3 = 0x0e;
		public const int	_UI_MESSAGEWINDOW = 0x0f;
		public const int	_UI_BATTLEINFOMATION = 0x10;
		public const int	_UI_BACKLOG = 0x11;
		public const int	_UI_MAPATTRIBUTE = 0x12;
		public const int	_UI_WINLOSEWINDOW = 0x13;
		
		public const int	_UI_INTERMISSIONMAIN = 0x14;
		public const int	_UI_SCENARIOSELECT = 0x15;
		public const int	_UI_COMMANDERSELECT = 0x16;
		public const int	_UI_COMMANDERMENU = 0x17;
		public const int	_UI_CLASSTREE = 0x18;
		public const int	_UI_CLASSTREEDIALOG = 0x19;
		public const int	_UI_SKILLLISTMENU = 0x1a;
		public const int	_UI_MERCENARYLISTMENU = 0x1b;
		public const int	_UI_MAGICLISTMENU = 0x1c;
		public const int	_UI_ITEMLISTMENU = 0x1d;
		public const int	_UI_ITEMSHOPMENU = 0x1e;
		public const int	_UI_ITEMSHOPENTER = 0x1f;
		public const int	_UI_EXPGETWINDOW = 0x20;
		
		public const int	_UI_SAVELOADMENU = 0x21;
		public const int	_UI_SAVELOADENTER = 0x22;
		
		public const int	_UI_SCENARIOTREE = 0x23;
		public const int	_UI_INFOMATIONBAR = 0x24;
		public const int	_UI_MINIMAPINFOMATION = 0x25;
		public const int	_UI_COMMANDERCHANGE = 0x26;
		public const int	_UI_VICINITYMAP = 0x27;
		public const int	_UI_ENDING_EPILOGUE = 0x28;
		public const int	_UI_ENDING_STAFF = 0x29;
		public const int	_UI_MINISELECT = 0x2a;
		public const int	_UI_PRERESULT = 0x2d;
		public const int	_UI_COMMANDERINFO = 0x2e;
		public const int	_UI_ITEMSLOTMENU = 0x2f;
		public const int	_UI_SKILLSLOTMENU = 0x30;
		public const int	_UI_INGAMEMANUAL = 0x31;
		
		public const int	_UI_TITLE_LAUNGUAGE = 0x32;
		public const int	_UI_TITLE_LOGO = 0x33;
		public const int	_UI_TITLE_MAIN = 0x34;
		public const int	_UI_TITLE_GAMESELECT = 0x35;
		public const int	_UI_TITLE_LANG1SELECT = 0x36;
		public const int	_UI_TITLE_LANG2SELECT = 0x37;
		public const int	_UI_TITLE_LOAD = 0x38;
		public const int	_UI_TITLE_QUESTION = 0x39;
		public const int	_UI_CONFIG = 0x3a;
		public const int	_UI_DEBUG_BOOTSELECTOR = 0x3c;
		
		/// <summary>
		/// Each ...U id is its counterpart plus 0x0c: _UI_TITLE_MAIN 0x34 becomes 0x40, and
		/// _UI_TITLE_LANG2SELECT 0x37 becomes 0x43.
		/// </summary>
		public const int	_UI_TITLE_MAINU = 0x40;
		public const int	_UI_TITLE_GAMESELECTU = 0x41;
		public const int	_UI_TITLE_LANG1SELECTU = 0x42;
		public const int	_UI_TITLE_LANG2SELECTU = 0x43;

		/// <summary>
		/// This is a separate 0..2 sequence, not screen ids, so 0x00 here overlaps
		/// _UI_MERCENARYCOMMAND only by value.
		/// </summary>
		public const int	_UI_INFO_MAPIN_COMMANDER = 0x00;
		public const int	_UI_INFO_MAPIN_POSCHANGE = 0x01;
		public const int	_UI_INFO_MAPIN_END = 0x02;

		public const int	_MAPITEM_EFFECT_MAX = 0x04;

		/// <summary>
		/// Effect ids are declared out of numeric order (0x04 before 0x00), and several values such
		/// as 0x01..0x03 have no name.
		/// </summary>
		public const int	_EFFECT_ENTRY = 0x04;
		public const int	_EFFECT_EXPLOSION = 0x00;
		public const int	_EFFECT_ESCAPE = 0x08;
		public const int	_EFFECT_TELEPO_OUT = 0x0b;
		public const int	_EFFECT_TELEPO_IN = 0x0c;
		public const int	_EFFECT_PHASEPLAYER = 0x0f;
		public const int	_EFFECT_PHASEENEMY = 0x10;
		public const int	_EFFECT_PHASENPC = 0x11;
		public const int	_EFFECT_GAMEOVER = 0x12;
		public const int	_EFFECT_SCENARIOCLEAR = 0x13;

		/// <summary>
		/// Separate bits, so one int can carry several of them, e.g. TILEMAP|MINIMAP = 0x0a.
		/// </summary>
		public const int	_MAPINFO_UNITINFO = 0x01;
		public const int	_MAPINFO_TILEMAP = 0x02;
		public const int	_MAPINFO_MAPATTRIBUTE = 0x04;
		public const int	_MAPINFO_MINIMAP = 0x08;
		public const int	_MAPINFO_RESETMINIMAP = 0x10;
		public const int	_MAPINFO_DANGERMAP = 0x20;
		
		/// <summary>
		/// Each layer and cell constant equals its own index, 0..5 and 0..9.
		/// </summary>
		public const int	_TILEGRID_LAYER_0 = 0;
		public const int	_TILEGRID_LAYER_1 = 1;
		public const int	_TILEGRID_LAYER_2 = 2;
		public const int	_TILEGRID_LAYER_3 = 3;
		public const int	_TILEGRID_LAYER_4 = 4;
		public const int	_TILEGRID_LAYER_5 = 5;
		
		public const int	_TILECELL_CELL_0 = 0;
		public const int	_TILECELL_CELL_1 = 1;
		public const int	_TILECELL_CELL_2 = 2;
		public const int	_TILECELL_CELL_3 = 3;
		public const int	_TILECELL_CELL_4 = 4;
		public const int	_TILECELL_CELL_5 = 5;
		public const int	_TILECELL_CELL_6 = 6;
		public const int	_TILECELL_CELL_7 = 7;
		public const int	_TILECELL_CELL_8 = 8;
		public const int	_TILECELL_CELL_9 = 9;

		/// <summary>
		/// Prefixes that don't end in '/' stop part-way into a file name. The _U set differs only
		/// in its top folder, except Path_CharaSD_U, which holds the same text as Path_CharaSD.
		/// </summary>
		public static string Path_CharaFace = "charactor/face/face";
		public static string Path_CharaSD = "Unit/texture/unit";
		public static string Path_CharaBustUp = "charactor/bustup/bustup" ;
		public static string Path_CharaStand = "charactor/stand/stand";
		public static string Path_UIStand = "charactor/uistand/uistand";
		public static string Path_MVPStand = "charactor/mvp/mvp";
		public static string Path_CharaSelect = "charactor/CharaSelect/CharaSelect";
		
		public static string Path_CharaFace_U = "charactor_renrovik/face/face";
		public static string Path_CharaSD_U = "Unit/texture/unit";
		public static string Path_CharaBustUp_U = "charactor_renrovik/bustup/bustup" ;
		public static string Path_CharaStand_U = "charactor_renrovik/stand/stand";
		public static string Path_UIStand_U = "charactor_renrovik/uistand/uistand";
		public static string Path_MVPStand_U = "charactor_renrovik/mvp/mvp";
		public static string Path_CharaSelect_U = "charactor_renrovik/CharaSelect/CharaSelect";
		
		public static string Path_InGameManual = "UI/Manual/";
		
		
		/// <summary>
		/// The field named Path_CHN holds "TCH/".
		/// </summary>
		public static string Path_JPN = "JPN/";
		public static string Path_ENG = "ENG/";
		public static string Path_CHN = "TCH/";
		public static string Path_KOR = "KOR/";
		public static string Default_Chara = "999";

		public static string Path_TalkBG = "talk/BG/";
		public static string Path_TalkBG_U = "talk_renrovik/BG/";

		/// <summary>
		/// Path_UnitTexture holds the same text as Path_CharaSD and Path_CharaSD_U.
		/// </summary>
		public static string Path_UnitTexture = "Unit/texture/unit";
		public static string Path_UnitSSP = "Unit/anime/PrefabAnimation/unit";
		public static string Default_UnitSSP = "180_129";

		public static string Path_UnitSSP2 = "Unit/SS6Anime/";
		
		public static string Path_VoiceLang1 = "lang1_narration/lang1_";
		public static string Path_VoiceLang2 = "lang2_narration/lang2_";
		public static string Path_VoiceNarration = "_narration";
		
		/// <summary>
		/// The MAX member counts the names before it (1 here) and sizes the matching _NameList. C#
		/// rejects an array initializer whose length differs from the given size, so the enum and
		/// its list must change together.
		/// </summary>
		public enum SSP_MapEffect_001 {
			ANIME0=0,
			MAX
		};
		public static string			SSP_MapEffect_001_FileName	= "Spritestudio/mapeffect/effmap/PrefabAnimation/effmap_defeat";
		public static string[]			SSP_MapEffect_001_NameList	= new string[ (int) SSP_MapEffect_001.MAX ] {
			"effmap_defeat",
		};
		
		public enum SSP_MapEffect_002 {
			ANIME0=0,
			MAX
		};
		public static string			SSP_MapEffect_002_FileName	= "Spritestudio/mapeffect/effmap/PrefabAnimation/effmap_sally";
		public static string[]			SSP_MapEffect_002_NameList	= new string[ (int) SSP_MapEffect_002.MAX ] {
			"effmap_sally",
		};
		
		/// <summary>
		/// Each value indexes SSP_UnitAnime_NameList: RUN is 3 and gives "010", and
		/// BTL_ATTACK_COMMANDER is 16 and gives "044". The names are not in ascending order, and
		/// reordering either side changes the mapping without a compile error, because the length
		/// still matches.
		/// </summary>
		public enum SSP_UnitAnime {
			IDLE=0,
			STANDBY,
			STANDBY_IN,
			RUN,
			BTL_IDLE,
			BTL_STANDBY1,
			BTL_STANDBY2,
			BTL_ATTACK1,
			BTL_ATTACK2,
			BTL_DAMAGE,
			BTL_DEAD,
			BTL_FOWARD,
			FIELD_MAGIC_IN,
			FIELD_MAGIC_OUT,
			BTL_ATTACK2_IN,
			BTL_ATTACK2_OUT,
			BTL_ATTACK_COMMANDER,
			MAX,
		};
		public static string[]			SSP_UnitAnime_NameList	= new string[ (int) SSP_UnitAnime.MAX ] {
			"000",
			"001",
			"002",
			"010",
			"020",
			"030",
			"031",
			"040",
			"041",
			"050",
			"060",
			"070",
			"003",
			"004",
			"042",
			"043",
			"044",
		};
		
		// 戦闘シーンの動作を同じ表 (SSP_UnitAnime_NameList) の添字で
		public enum SSP_UNIT_ANIME_ACTION {
			/// <summary>
			/// For example, SSP_UNIT_ANIME_MOVE is BTL_FOWARD (11) and gives "070".
			/// </summary>
			SSP_UNIT_ANIME_IDLE = (int)SSP_UnitAnime.IDLE,
			SSP_UNIT_ANIME_IDLE2 = (int)SSP_UnitAnime.BTL_IDLE,
			SSP_UNIT_ANIME_MOVE = (int)SSP_UnitAnime.BTL_FOWARD,
			SSP_UNIT_ANIME_ATTACK0 = (int)SSP_UnitAnime.BTL_ATTACK1,
			SSP_UNIT_ANIME_ATTACK0_IDLE = (int)SSP_UnitAnime.BTL_STANDBY1,
			SSP_UNIT_ANIME_ATTACK1 = (int)SSP_UnitAnime.BTL_ATTACK2,
			SSP_UNIT_ANIME_ATTACK1_IDLE = (int)SSP_UnitAnime.BTL_STANDBY2,
		};
		/// <summary>
		/// Both enums take their values from the int constants above, so casting gives _PLAYER_USER
		/// (0), _PLAYER_FRIENDNPC (1) or _TYPE_COMMANDER (0).
		/// </summary>
		public enum PlayerType { PLAYERTYPE_PLAYER = _PLAYER_USER, PLAYERTYPE_NPC_LEFT = _PLAYER_FRIENDNPC };
		public enum UnitDataCategory { UDATA_CATEGORY_PLAYER = _TYPE_COMMANDER };
		public static class LOADTYPE { public const int NO_BUSY = 0; }		// AssetBundlesCTRL.GetLoadFlag: 0 = 空き

		/// <summary>
		/// Fifty names, matching _BACKUP_SYSTEM_DATACOUNT. Entries 0 and 1 are both LRSYSTEM. For
		/// example, _BACKUP_LANG1_DATA + 5 = 15 is LR1005, and _BACKUP_LANG2_DATA + 19 = 49 is
		/// LR2019, the last entry.
		/// </summary>
		public static string[]			savedataFileName = new string[]{
			"LRSYSTEM",
			"LRSYSTEM",
			"LR1INTR",
			"LR1TEMP1",
			"LR1TEMP2",
			"LR1TEMP3",
			"LR2INTR",
			"LR2TEMP1",
			"LR2TEMP2",
			"LR2TEMP3",
			"LR1000",
			"LR1001",
			"LR1002",
			"LR1003",
			"LR1004",
			"LR1005",
			"LR1006",
			"LR1007",
			"LR1008",
			"LR1009",
			"LR1010",
			"LR1011",
			"LR1012",
			"LR1013",
			"LR1014",
			"LR1015",
			"LR1016",
			"LR1017",
			"LR1018",
			"LR1019",
			
			"LR2000",
			"LR2001",
			"LR2002",
			"LR2003",
			"LR2004",
			"LR2005",
			"LR2006",
			"LR2007",
			"LR2008",
			"LR2009",
			"LR2010",
			"LR2011",
			"LR2012",
			"LR2013",
			"LR2014",
			"LR2015",
			"LR2016",
			"LR2017",
			"LR2018",
			"LR2019",
		};
		
		/// <summary>
		/// Each row has five columns: an id string, then the same label in Japanese, English,
		/// traditional Chinese and Korean, in the order of Path_JPN, Path_ENG, Path_CHN and
		/// Path_KOR. Ids are not unique ("1000" appears in four of the five rows), so rows cannot
		/// be told apart by id alone.
		/// </summary>
		public static string[,]			messagedataText = new string[,]{
			{ "1000", "一般兵","Soldier","步兵","보병"},
			{ "1000", "一般兵","Soldier","步兵","보병"},
			{ "1000", "一般兵","Soldier","步兵","보병"},
			{ "121", "リアナ＆ラーナ","Liana＆Lana","莉亞娜＆拉娜","리아나＆라나"},
			{ "1000", "一般兵","Soldier","步兵","보병"},
		};
	}
}
