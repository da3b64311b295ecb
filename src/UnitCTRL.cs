/*
 * Holds one map unit's battle state and derives its numbers from it. UnitCTRL wraps a UnitWork
 * record of counters, bit flags and slot arrays, plus the class, character and weapon data and the
 * sprite objects that draw the unit. Stats such as HP, attack and move range are not stored: each
 * getter rebuilds them from class and character bases, the level table, the two selected skills,
 * three equipped items, active buff slots and, for mercenaries, their commander. A commander lists
 * up to eight child unit indices in memberList and passes side, color, ignore, state and command
 * changes down to them, while a mercenary reuses the first two entries for its parent index and
 * slot. Initialize must run first, and SetUnit or ReSetUnit_Load must bind the data and graphics
 * before any getter or display call.
 */
using System.Collections.Generic;
using UnityEngine;

using GameCommon;

[System.Serializable]
public class UnitCTRL {

	// デバッグとタイトルのコードが呼ぶ unitWork の値の名前
	public enum EQUIP_ITEM_SLOT { SLOT_0, SLOT_1, SLOT_2 }	// itemEquip[]
	public enum MoveState { START = 0 }	// moveState: 0 まだ動いていない
	/// <summary>
	/// These enum values are taken straight from GameData constants, so they compare directly with
	/// the ints held in unitWork.
	/// </summary>
	public enum StateFlag { ALIVE = GameData._UNITSTATE_ONMAP }	// GetState()
	public enum UnitCategory { CONTRACTOR = GameData._TYPE_COMMANDER, MERCENARY = GameData._TYPE_MERCENARY }
	public enum UnitFaction { FRIEND = GameData._PLAYER_USER, ENEMY = GameData._PLAYER_ENEMY, OTHER = GameData._PLAYER_ENEMYNPC }

	/// <summary>
	/// Every lookup of another unit by index, every data table, class tree list and HP bar, icon
	/// and texture update goes through this manager.
	/// </summary>
	public UnitManager unitManager;
	/// <summary>
	/// Every value saved or restored for this unit lives here; Initialize replaces it with a fresh
	/// record and ReSetUnit_Load with a loaded one.
	/// </summary>
	public UnitWork unitWork;
	public GameObject unitObject;
	public SpriteStudioCTRL unitGraphics;
	/// <summary>
	/// The class, character and weapon getters below read from these; UnitInitialize sets them to
	/// null, so those getters cannot be used until SetUnit or ReSetUnit_Load sets them again.
	/// </summary>
	public ClassData classData;
	public CharactorData charactorData;
	public WeaponData weaponData;

	public int selectLanguage;

	/// <summary>
	/// Pixel offsets that GetMapViewX and GetMapViewY add on top of the cell position; SetMapPos
	/// sets both back to zero.
	/// </summary>
	public int move_offsetx;
	public int move_offsety;

	/// <summary>
	/// Shared level table from the manager; GetLevelData, CalcLevel, SetLevel and AddLevel index
	/// it, so Initialize or ReSetUnit_Load must set it first.
	/// </summary>
	public LevelUpData leveldata;

	public UnitCTRL() {
	}

	public UnitWork GetUnitWork() {
		return unitWork;
	}

	/// <summary>
	/// Returns a unit to a fresh stage state without touching level, class, skills or items:
	/// hidden, unmoved, full HP and MP, no members, no buffs, side 0, no stage money or kills, and
	/// the given state value.
	/// </summary>
	public void ReSetUnitWork(int stateflag) {
		SetVisibility(0);
		SetMoveState(0);
		SetHP(GetHP_MAX(1));
		SetMP(GetMP_MAX(1));
		// Members are cleared before SetScriptUnitColor and SetScriptUnitIgnore run below, so
		// those calls do not pass the reset on to former children.
		ReSetUnitMemberList();
		SetMercenaryCount(0);
		SetMercenaryID(-1);
		// Clearing the buffs restores any side saved by effects 1 or 4; SetPlayerType(0) right
		// after then sets side 0 whatever was restored.
		DeleteMagicEffectALL();
		SetState(stateflag);
		SetPlayerType(0);
		SetStageMoney(0);
		SetStageKillCount(0);
		SetScriptUnitColor(-1);
		SetScriptUnitIgnore(0);
		unitWork.playerTypeBackup = -1;

		// Rebuilt once every buff slot is empty, so the map shows no effect icons for this unit.
		unitManager.SetUnitIconVisible(unitWork.unitCTRLIndex,MakeMagicEffectIconList());

	}

	/// <summary>
	/// Rebinds this controller to a unit restored from saved data: the UnitWork is used as it is,
	/// except that its index is overwritten with this controller's slot, and the level table is
	/// fetched again from the manager.
	/// </summary>
	public void ReSetUnit_Load(int index
								,UnitWork unitwork
								,CharactorData charadata
								,ClassData classdata
								,WeaponData weapondata
								,GameObject sprobj
								,SpriteStudioCTRL spritectrl
								,UnitManager unitmanager
							   ) {


		unitManager = unitmanager;
		leveldata = unitManager.GetLevelUpdata();

		unitObject = sprobj;
		unitGraphics = spritectrl;
		classData = classdata;
		charactorData = charadata;
		weaponData = weapondata;
		unitWork = unitwork;
		unitWork.unitCTRLIndex = index;

		// Visibility is re-applied so the GameObject's active state matches the loaded value; a
		// visible unit then plays animation 1.
		SetVisibility(unitWork.visibility);
		if ( unitWork.visibility != 0 ) {
			PlayUnitAnime(1,0);
		}

	}

	/// <summary>
	/// Creates a new unit in this slot. It resets every UnitWork field, sets the level, and for
	/// side 0 buys the class path with class points; for other sides it only teaches the fixed
	/// class and character magic and skills. It always returns 1.
	/// </summary>
	public int SetUnit(int index
						,int playertype
						,CharactorData charadata
						,ClassData classdata
						,WeaponData weapondata
						,GameObject sprobj
						,SpriteStudioCTRL spritectrl
						,int charaID
						,int classID
						,int weaponID
						,int level
					   ) {
		int i;

		unitObject = sprobj;
		unitGraphics = spritectrl;
		classData = classdata;
		charactorData = charadata;
		weaponData = weapondata;

		unitWork.state = 0;
		unitWork.playerType = playertype;
		unitWork.commandType = 0;
		unitWork.visibility = 0;
		unitWork.moveState = 0;
		unitWork.mapDirection = 0;
		unitWork.mapPosX = 0;
		unitWork.mapPosY = 0;
		unitWork.Level = 1;
		unitWork.exp = 0;
		// Level was set to 1 just above, so these are the level-1 maxima.
		unitWork.HP = GetHP_MAX(1);
		unitWork.MP = GetMP_MAX(1);
		unitWork.classPoint = 0;
		unitWork.killCount = 0;
		unitWork.withdraw = 0;
		unitWork.mercenaryRest = 0;
		unitWork.unitCTRLIndex = index;
		unitWork.classIndex = classID;
		unitWork.charactorIndex = charaID;
		unitWork.weaponIndex = weaponID;
		unitWork.stageKillCount = 0;
		unitWork.stageMoney = 0;
		unitWork.information = 0;
		unitWork.talkID = -1;
		unitWork.scriptColor = -1;
		unitWork.scriptIgnore = 0;
		unitWork.scriptPAD0 = 0;
		unitWork.playerTypeBackup = -1;
		unitWork.AI_number = 0;
		unitWork.AI_TargetUnit = 0;
		unitWork.AI_PosX = 0;
		unitWork.AI_PosY = 0;
		unitWork.AI_Turn = 0;
		unitWork.AI_Data0 = 0;
		unitWork.AI_Data1 = 0;
		unitWork.AI_Data2 = 0;
		unitWork.mercenaryCount = 0;
		unitWork.mercenaryID = -1;
		unitWork.mercenaryWork1 = 0;
		unitWork.mercenaryWork2 = 0;
		unitWork.classFlag = 0;
		unitWork.mercenaryFlag1 = 0;
		unitWork.mercenaryFlag2 = 0;
		unitWork.magicFlag1 = 0;
		unitWork.magicFlag2 = 0;
		unitWork.skillFlag1 = 0;
		unitWork.skillFlag2 = 0;
		// Each slot array is reallocated and filled with -1, which the loops below and elsewhere
		// treat as an empty slot.
		unitWork.magicBuf = new short[16];
		unitWork.magicBufTime = new short[16];
		unitWork.itemEquip = new short[3];
		unitWork.skillSelect = new short[2];
		unitWork.memberList = new short[8];

		for ( i = 0 ; i < 16 ; i++ ) {
			unitWork.magicBuf[i] = -1;
		}
		for ( i = 0 ; i < 16 ; i++ ) {
			unitWork.magicBufTime[i] = -1;
		}
		for ( i = 0 ; i < 3 ; i++ ) {
			unitWork.itemEquip[i] = -1;
		}
		for ( i = 0 ; i < 2 ; i++ ) {
			unitWork.skillSelect[i] = -1;
		}
		for ( i = 0 ; i < 8 ; i++ ) {
			unitWork.memberList[i] = -1;
		}

		// Category 1 units always start at level 1, whatever level was passed.
		if ( classdata.category == 1 ) {
			level = 1;
		}

		SetLevel(level);

		if ( playertype == 0 ) {
			if ( level >= 2 ) {
				// Side 0 units earn five class points per level above 1, e.g. level 10 gives 45,
				// and the class path costs below are paid from that pool.
				AddClassPoint((level-1) * 5);

			}

			int tree_res;
			int tree_ind;
			int wk1;
			int wk2;

			int getclass;

			// Walks back at most five steps along needClass1 from the starting class, stopping at
			// a negative prerequisite. Each prerequisite's cost is read before its flag is set and
			// then deducted, so a unit placed in an advanced class owns its whole chain;
			// AddClassPoint stops the pool at 0.
			getclass = classdata.classID;
			for ( wk1 = 0 ; wk1 < 5 ; wk1++ ) {
				tree_ind = GetClassTreeIndex(getclass);
				tree_res = GetClassTreeElement(tree_ind,3);

				if ( tree_res <= -1 ) {
					break;
				}
				tree_ind = GetClassTreeIndex(tree_res);
				wk2 = GetClassTreeElement(tree_ind,1);
				AddClassPoint(-wk2);
				SetClassTreeFlag(tree_res);
				getclass = tree_res;
			}

			// The starting class's cost is read before its own flag is set; for ranks 2 to 5,
			// setting it first would count it as an owned class of that rank and switch the cost
			// to the discount value.
			tree_res = GetClassTreeIndex(classdata.classID);
			getclass = GetClassTreeElement(tree_res,1);


			AddClassPoint(-getclass);
			SetClassTreeFlag(classdata.classID);
			// Mercenary types, skills and magic are all read from classFlag, so these calls must
			// follow the flag updates above.
			SetMercenaryTypeFlagFromClass(charactorData.charactorID);
			SetSkillFlagFromClass(charactorData.charactorID,classdata.classID);
			SetMagicFlagFromClass(charactorData.charactorID);

			// Category 2 units also learn the fixed magic and skills listed on their class and
			// character; negative entries mean none.
			if ( GetUnitCategory() == 2 ) {
				if ( classData.magicData1 >= 0 ) {
					LearnMagic(classData.magicData1);
				}
				if ( classData.magicData2 >= 0 ) {
					LearnMagic(classData.magicData2);
				}
				if ( classData.skillData1 >= 0 ) {
					LearnSkill(classData.skillData1);
				}
				if ( classData.skillData2 >= 0 ) {
					LearnSkill(classData.skillData2);
				}
				if ( charactorData.magicData1 >= 0 ) {
					LearnMagic(charactorData.magicData1);
				}
				if ( charactorData.magicData2 >= 0 ) {
					LearnMagic(charactorData.magicData2);
				}
				if ( charactorData.skillData1 >= 0 ) {
					LearnSkill(charactorData.skillData1);
				}
				if ( charactorData.skillData2 >= 0 ) {
					LearnSkill(charactorData.skillData2);
				}
			}

		}
		else {
			// Other sides get no class points or tree flags; they learn the fixed entries unless
			// they are category 1.
			if ( GetUnitCategory() != 1 ) {
				if ( classData.magicData1 >= 0 ) {
					LearnMagic(classData.magicData1);
				}
				if ( classData.magicData2 >= 0 ) {
					LearnMagic(classData.magicData2);
				}
				if ( classData.skillData1 >= 0 ) {
					LearnSkill(classData.skillData1);
				}
				if ( classData.skillData2 >= 0 ) {
					LearnSkill(classData.skillData2);
				}
				if ( charactorData.magicData1 >= 0 ) {
					LearnMagic(charactorData.magicData1);
				}
				if ( charactorData.magicData2 >= 0 ) {
					LearnMagic(charactorData.magicData2);
				}
				if ( charactorData.skillData1 >= 0 ) {
					LearnSkill(charactorData.skillData1);
				}
				if ( charactorData.skillData2 >= 0 ) {
					LearnSkill(charactorData.skillData2);
				}
			}
		}

		return 1;
	}

	/// <summary>
	/// Swaps class and weapon data and graphics, marks the new class owned and adds its mercenary
	/// types, skills and magic; level, exp and items are kept. flag 1 refills HP and MP, while any
	/// other value keeps the current values but clamps them to the new maxima and redraws the HP
	/// bar through SetHP.
	/// </summary>
	public int ClassChange(ClassData classdata
						,WeaponData weapondata
						,GameObject sprobj
						,SpriteStudioCTRL spritectrl
						,int    flag
						,int classID
						,int weaponID
					   ) {

		classData = classdata;
		weaponData = weapondata;
		unitObject = sprobj;
		unitGraphics = spritectrl;
		unitWork.classIndex = classID;
		unitWork.weaponIndex = weaponID;

		SetClassTreeFlag(classdata.classID);
		SetMercenaryTypeFlagFromClass(charactorData.charactorID);
		SetSkillFlagFromClass(charactorData.charactorID,classdata.classID);
		SetMagicFlagFromClass(charactorData.charactorID);

		if ( flag == 1 ) {
			SetHP(GetHP_MAX(1));
			SetMP(GetMP_MAX(1));
		}
		else {
			SetHP(unitWork.HP);
			SetMP(unitWork.MP);
		}
		return 1;
	}

	public int GetCharactorEntryFlag() {
		return charactorData.entryFlag;
	}

	public string GetCharactorAnimeFileName() {
		return charactorData.animeFileName;
	}

	/// <summary>
	/// In language 1 the name is wrapped in a cspace rich-text tag that widens letter spacing;
	/// other languages return the entry unchanged. The array is indexed by StWork.selectLanguage.
	/// </summary>
	public string GetCharactorName() {
		string name;

		if ( StWork.selectLanguage == 1 ) {
			name = "<cspace=0.5em>" + charactorData.name[StWork.selectLanguage] + "</cspace>";
		}
		else {
			name = charactorData.name[StWork.selectLanguage];
		}
		return name;
	}

	/// <summary>
	/// Class names get the wider 2em spacing in language 1.
	/// </summary>
	public string GetClassName() {
		string name;

		if ( StWork.selectLanguage == 1 ) {
			name = "<cspace=2em>" + classData.name[StWork.selectLanguage] + "</cspace>";
		}
		else {
			name = classData.name[StWork.selectLanguage];
		}
		return name;
	}

	public int GetCharactorDataNumber() {
		return charactorData.charactorID;
	}

	public int GetClassDataNumber() {
		return classData.classID;
	}

	/// <summary>
	/// Stores a script color override, where -1 means none, and re-runs SetPlayerType on the
	/// current side so the HP bar and sprite pick up GetUnitColor. A commander passes the same
	/// value to each listed child whose state is not negative.
	/// </summary>
	public void SetScriptUnitColor(int number) {
		unitWork.scriptColor = number;
		SetPlayerType(unitWork.playerType);

		if ( GetUnitCategory() == 0 ) {
			for ( int i = 0 ; i < 8 ; i++ ) {
				UnitCTRL childunit;

				if ( unitWork.memberList[i] <= -1 ) {
					continue;
				}
				childunit = unitManager.GetUnitCTRL(unitWork.memberList[i]);

				if ( childunit.GetState() <= -1 ) {
					continue;
				}
				childunit.SetScriptUnitColor(number);
			}
		}

	}

	public int GetScriptUnitColor() {
		return unitWork.scriptColor;
	}

	/// <summary>
	/// The side number is used unless a script color of 0 or more overrides it, e.g. side 1 with
	/// scriptColor 3 reads as 3.
	/// </summary>
	public int GetUnitColor() {
		int color = GetPlayerType();

		if ( unitWork.scriptColor >= 0 ) {
			color = unitWork.scriptColor;
		}


		return color;
	}


	/// <summary>
	/// Stores the flag and, for a commander, copies it to each listed child whose state is not
	/// negative, as SetScriptUnitColor does.
	/// </summary>
	public void SetScriptUnitIgnore(int flag) {
		unitWork.scriptIgnore = flag;

		if ( GetUnitCategory() == 0 ) {
			for ( int i = 0 ; i < 8 ; i++ ) {
				UnitCTRL childunit;

				if ( unitWork.memberList[i] <= -1 ) {
					continue;
				}
				childunit = unitManager.GetUnitCTRL(unitWork.memberList[i]);

				if ( childunit.GetState() <= -1 ) {
					continue;
				}
				childunit.SetScriptUnitIgnore(flag);
			}
		}
	}

	public int GetScriptUnitIgnore() {
		int ignore = unitWork.scriptIgnore;

		// While buff slot 2 is active the unit reads as ignored even if the stored flag is 0.
		if ( GetMagicEffect(2) != 0 ) {
			ignore = 1;
		}

		return ignore;
	}


	public void SetAINumber(int number) {
		unitWork.AI_number = number;
	}
	public int GetAINumber() {
		return unitWork.AI_number;
	}

	public void SetAITargetUnit(int number) {
		unitWork.AI_TargetUnit = number;
	}
	public int GetAITargetUnit() {
		return unitWork.AI_TargetUnit;
	}

	public UnitCTRL GetAITargetUnitCTRL() {
		// A negative target means none, and null is returned without asking the manager.
		if ( unitWork.AI_TargetUnit <= -1 ) {
			return null;
		}

		return unitManager.GetUnitCTRL(unitWork.AI_TargetUnit);
	}


	public void SetAIPosX(int number) {
		unitWork.AI_PosX = number;
	}
	public int GetAIPosX() {
		return unitWork.AI_PosX;
	}

	public void SetAIPosY(int number) {
		unitWork.AI_PosY = number;
	}
	public int GetAIPosY() {
		return unitWork.AI_PosY;
	}

	public void SetAITurnCount(int number) {
		unitWork.AI_Turn = number;
	}
	public int GetAITurnCount() {
		return unitWork.AI_Turn;
	}

	public void SetAILocalData(int number,int data) {

		// Only numbers 0 to 2 are stored; any other number is ignored.
		if ( number == 0 ) {
			unitWork.AI_Data0 = data;
		}
		if ( number == 1 ) {
			unitWork.AI_Data1 = data;
		}
		if ( number == 2 ) {
			unitWork.AI_Data2 = data;
		}
	}
	public int GetAILocalData(int number) {
		// Numbers other than 0 to 2 return AI_Data0.
		int c = unitWork.AI_Data0;

		if ( number == 0 ) {
			c = unitWork.AI_Data0;
		}
		if ( number == 1 ) {
			c = unitWork.AI_Data1;
		}
		if ( number == 2 ) {
			c = unitWork.AI_Data2;
		}
		return c;
	}

	/// <summary>
	/// Returns 1 when unitB is on this unit's side or on a side treated as allied, else 0. Sides 0
	/// and 1 count as allied with each other, while sides 2 and 3 each match only themselves: this
	/// side 0 against unitB side 1 gives 1, this side 2 against unitB side 3 gives 0.
	/// </summary>
	public int CheckPlayerType(UnitCTRL unitB) {
		int getType_A = unitB.GetPlayerType();
		int getType_B = 0;

		if ( unitWork.playerType == 0 ) {
			getType_B = 1;
		}
		if ( unitWork.playerType == 1 ) {
			getType_B = 0;
		}
		if ( unitWork.playerType == 2 ) {
			getType_B = 2;
		}
		if ( unitWork.playerType == 3 ) {
			getType_B = 3;
		}


		if ( getType_A == unitWork.playerType || getType_A == getType_B ) {
			getType_B = 1;
		}
		else {
			getType_B = 0;
		}

		return getType_B;
	}

	public int GetPlayerType() {
		return unitWork.playerType;
	}

	/// <summary>
	/// Changing side recolors the HP bar through GetUnitColor, so a script color still wins, and
	/// re-applies the sprite color, keeping color 1 while moveState is 3.
	/// </summary>
	public void SetPlayerType(int data) {

		unitWork.playerType = data;
		unitManager.SetHPBarColor(unitWork.unitCTRLIndex,GetUnitColor());

		int state = GetMoveState();

		if ( state == 3 ) {
			SetUnitColor(1);
		}
		else {
			SetUnitColor(0);
		}

	}

	/// <summary>
	/// Sets the side on this unit and, for a commander, on every listed child whatever its state;
	/// returns how many children were changed.
	/// </summary>
	public int SetPlayerWithMercenary(int flag) {
		int i;
		int ret = 0;

		SetPlayerType(flag);

		if ( GetUnitCategory() == 0 ) {
			for ( i = 0 ; i < 8 ; i++ ) {
				UnitCTRL childunit;

				if ( unitWork.memberList[i] <= -1 ) {
					continue;
				}
				childunit = unitManager.GetUnitCTRL(unitWork.memberList[i]);

				childunit.SetPlayerType(flag);
				ret++;
			}
		}
		return ret;
	}


	public int GetStageMoney() {
		return unitWork.stageMoney;
	}
	public void SetStageMoney(int data) {
		unitWork.stageMoney = data;
	}
	/// <summary>
	/// Stage money stays within 0 to 999999 after each addition.
	/// </summary>
	public void AddStageMoney(int data) {
		unitWork.stageMoney += data;
		if ( unitWork.stageMoney >= 1000000 ) {
			unitWork.stageMoney = 999999;
		}
		if ( unitWork.stageMoney <= -1 ) {
			unitWork.stageMoney = 0;
		}
	}

	public int GetMercenaryRest() {
		return unitWork.mercenaryRest;
	}
	public void SetMercenaryRest(int data) {
		unitWork.mercenaryRest = data;
	}
	/// <summary>
	/// The rest count stays within 0 to 9999 after each addition.
	/// </summary>
	public void AddMercenaryRest(int data) {
		unitWork.mercenaryRest += data;
		if ( unitWork.mercenaryRest >= 10000 ) {
			unitWork.mercenaryRest = 9999;
		}
		if ( unitWork.mercenaryRest <= -1 ) {
			unitWork.mercenaryRest = 0;
		}
	}


	public int GetClassPoint() {
		return unitWork.classPoint;
	}
	public void SetClassPoint(int data) {
		unitWork.classPoint = data;
	}
	/// <summary>
	/// Class points stay within 0 to 9999; deductions such as class costs stop at 0.
	/// </summary>
	public void AddClassPoint(int data) {
		unitWork.classPoint += data;
		if ( unitWork.classPoint >= 10000 ) {
			unitWork.classPoint = 9999;
		}
		if ( unitWork.classPoint <= -1 ) {
			unitWork.classPoint = 0;
		}
	}

	/// <summary>
	/// The kill count getters also write the clamped value back, so a stored value outside 0 to 999
	/// is corrected when read.
	/// </summary>
	public int GetKillCount() {
		if ( unitWork.killCount >= 1000 ) {
			unitWork.killCount = 999;
		}
		if ( unitWork.killCount <= -1 ) {
			unitWork.killCount = 0;
		}

		return unitWork.killCount;
	}
	public int GetStageKillCount() {
		if ( unitWork.stageKillCount >= 1000 ) {
			unitWork.stageKillCount = 999;
		}
		if ( unitWork.stageKillCount <= -1 ) {
			unitWork.stageKillCount = 0;
		}

		return unitWork.stageKillCount;
	}
	public void SetKillCount(int data) {
		unitWork.killCount = data;
		if ( unitWork.killCount >= 1000 ) {
			unitWork.killCount = 999;
		}
		if ( unitWork.killCount <= -1 ) {
			unitWork.killCount = 0;
		}

		// Setting the total kill count also clears the stage count.
		unitWork.stageKillCount = 0;
	}
	public void SetStageKillCount(int data) {
		unitWork.stageKillCount = data;
		if ( unitWork.stageKillCount >= 1000 ) {
			unitWork.stageKillCount = 999;
		}
		if ( unitWork.stageKillCount <= -1 ) {
			unitWork.stageKillCount = 0;
		}
	}
	/// <summary>
	/// Each addition goes to both the total and the stage count, each clamped on its own to 0 to
	/// 999.
	/// </summary>
	public void AddKillCount(int data) {
		unitWork.killCount += data;
		if ( unitWork.killCount >= 1000 ) {
			unitWork.killCount = 999;
		}
		if ( unitWork.killCount <= -1 ) {
			unitWork.killCount = 0;
		}
		unitWork.stageKillCount += data;
		if ( unitWork.stageKillCount >= 1000 ) {
			unitWork.stageKillCount = 999;
		}
		if ( unitWork.stageKillCount <= -1 ) {
			unitWork.stageKillCount = 0;
		}
	}

	public int GetWithdraw() {
		return unitWork.withdraw;
	}
	public void SetWithdraw(int data) {
		unitWork.withdraw = data;
	}
	public void AddWithdraw(int data) {
		unitWork.withdraw += data;
		// Withdraw stays within 0 to 99.
		if ( unitWork.withdraw >= 100 ) {
			unitWork.withdraw = 99;
		}
		if ( unitWork.withdraw <= -1 ) {
			unitWork.withdraw = 0;
		}
	}

	/// <summary>
	/// Reads one growth value from the level table at row levelUpType and column Level-1+offset;
	/// flag 0 to 8 picks the table as in the branches, and any other flag returns 0. For example
	/// Level 5 with offset 1 reads column 5, the next level's value.
	/// </summary>
	public int GetLevelData(int flag,int offset) {
		int data = 0;

		int worklevel = unitWork.Level-1 + offset;

		int paramindex = charactorData.levelUpType;

		if ( flag == 0 ) {
			data = leveldata.p_Attack[paramindex, worklevel];
		}
		if ( flag == 1 ) {
			data = leveldata.p_Defense[paramindex,worklevel];
		}
		if ( flag == 2 ) {
			data = leveldata.m_Attack[paramindex,worklevel];
		}
		if ( flag == 3 ) {
			data = leveldata.m_Defense[paramindex,worklevel];
		}
		if ( flag == 4 ) {
			data = leveldata.HP_MAX[paramindex,worklevel];
		}
		if ( flag == 5 ) {
			data = leveldata.MP_MAX[paramindex,worklevel];
		}
		if ( flag == 6 ) {
			data = leveldata.dexterity[paramindex,worklevel];
		}
		if ( flag == 7 ) {
			data = leveldata.agility[paramindex,worklevel];
		}
		if ( flag == 8 ) {
			data = leveldata.luck[paramindex,worklevel];
		}
		return data;
	}

	public int GetLevel() {
		return unitWork.Level;
	}

	/// <summary>
	/// Finds the level reached with exp plus data by counting the need_exp entries, in order, that
	/// do not exceed it, stopping at the first larger entry or after LEVEL_MAX-1 entries. If
	/// need_exp began 0, 10, 30, then 15 exp would count two entries and give level 2. flag 1
	/// stores that level and the new exp and updates the level shown on the map; any other flag
	/// only returns the level.
	/// </summary>
	public int CalcLevel(int flag, int data) {

		Debug.Log("[ ■■■■■■ CalcLevel ] flag = " + flag + " / data = "+ data + " / unitWork.exp = "+ unitWork.exp );

		int i;
		int expwork;
		int lvlwork;

		expwork = unitWork.exp + data;

		lvlwork = 0;
		for ( i = 0 ; i < StData.LEVEL_MAX-1 ; i++) {
			if ( leveldata.need_exp[i] > expwork ) {
				break;
			}
			lvlwork++;
		}
		if ( flag == 1 ) {
			unitWork.Level = lvlwork;
			unitWork.exp = expwork;
			unitManager.ChangeUnitLevelShow(unitWork.unitCTRLIndex,unitWork.Level);
		}

		return lvlwork;
	}

	/// <summary>
	/// Sets exp to the threshold of the wanted level, need_exp[data-1], and lets CalcLevel derive
	/// Level from it so Level and exp agree; data must be at least 1.
	/// </summary>
	public int SetLevel(int data) {

		unitWork.exp = leveldata.need_exp[data-1];

		CalcLevel(1,0);

		Debug.Log("[ ■■■■■■ SetLevel ] unitWork.Level = "+ unitWork.Level );

		return unitWork.Level;
	}

	/// <summary>
	/// Shifts the level by data, keeps it within 1 to LEVEL_MAX-1, then resets exp to that level's
	/// threshold, dropping any exp earned beyond it.
	/// </summary>
	public int AddLevel(int data) {

		unitWork.Level += data;

		if ( unitWork.Level <= 0 ) {
			unitWork.Level = 1;
		}
		if ( unitWork.Level >= StData.LEVEL_MAX ) {
			unitWork.Level = StData.LEVEL_MAX-1;
		}

		unitWork.exp = leveldata.need_exp[unitWork.Level-1];

		CalcLevel(1,0);


		Debug.Log("[ ■■■■■■ AddLevel ] unitWork.Level = "+ unitWork.Level );

		return unitWork.Level;
	}

	/// <summary>
	/// Returns the threshold Level-1+offset entries into need_exp, e.g. offset 1 gives the next
	/// level's threshold; at LEVEL_MAX-1 or beyond it returns 0.
	/// </summary>
	public int GetLevelUpExp(int offset) {
		if ( unitWork.Level-1+offset >= StData.LEVEL_MAX-1 ) {
			return 0;
		}
		return leveldata.need_exp[unitWork.Level-1+offset];
	}

	public int GetExp() {
		return unitWork.exp;
	}



	/// <summary>
	/// Exp is added through CalcLevel, which may raise Level and update the map display; the return
	/// value is the new exp total, not the level.
	/// </summary>
	public int AddExp(int data) {

		Debug.Log("[ ■■■■■■ AddExp ] AddExp = "+ data );

		CalcLevel(1,data);

		return unitWork.exp;
	}

	/// <summary>
	/// Returns 0 and changes nothing while HP is above 0. Otherwise it sets state 3 on the unit and
	/// all its listed children, hiding them all when mode is 1, and returns 1 plus the number of
	/// children, e.g. 4 for a commander with three members.
	/// </summary>
	public int CheckUnitDead(int mode) {
		int ret = 0;

		if ( unitWork.HP <= 0 ) {
			if ( mode == 1 ) {
				SetVisibility(0);
			}
			ret++;
			ret += SetStateWithMercenary(mode,3);
		}

		return ret;
	}

	/// <summary>
	/// Children get the new state whatever their current state; the return value is the number of
	/// listed children.
	/// </summary>
	public int SetStateWithMercenary(int mode,int flag) {
		int i;
		int ret = 0;

		SetState(flag);

		if ( GetUnitCategory() == 0 ) {
			for ( i = 0 ; i < 8 ; i++ ) {
				UnitCTRL childunit;

				if ( unitWork.memberList[i] <= -1 ) {
					continue;
				}
				childunit = unitManager.GetUnitCTRL(unitWork.memberList[i]);
				if ( mode == 1 ) {
					childunit.SetVisibility(0);
				}
				childunit.SetState(flag);
				ret++;
			}
		}
		return ret;
	}

	public void SetBattleInfoHPBar(int hp) {

		// A negative state marks an empty slot, so this and the display calls below do nothing for
		// it.
		if ( GetState() <= -1 ) {
			return;
		}

		// Only the value shown is clamped to 0 to GetHP_MAX(1); the unit's HP is not changed.
		if ( hp < 0 ) {
			hp = 0;
		}
		if ( hp > GetHP_MAX(1) ) {
			hp = GetHP_MAX(1);
		}

		unitManager.SetBattleInfoHPBar(unitWork.unitCTRLIndex,hp);
	}

	public void ClearBattleInfoHPBar() {
		if ( GetState() <= -1 ) {
			return;
		}
		unitManager.ClearBattleInfoHPBar(unitWork.unitCTRLIndex);
	}


	public void SetBattleInfoUnitMatchIcon(int unittype,int reverse) {
		int ret;
		if ( GetState() <= -1 ) {
			return;
		}

		ret = CheckUnitTypeMatch(unittype);

		// The match result is 1 when the attack effect is above 100 and 2 when below; reverse 1
		// swaps 1 and 2 and leaves 0 as it is.
		if ( reverse == 1 ) {
			if ( ret != 0 ) {
				if ( ret == 1 ) {
					ret = 2;
				}
				else {
					ret = 1;
				}
			}
		}

		unitManager.SetBattleInfoUnitMatchIcon(unitWork.unitCTRLIndex,ret);
	}
	public void ClearBattleInfoUnitMatchIcon() {
		if ( GetState() <= -1 ) {
			return;
		}
		unitManager.ClearBattleInfoUnitMatchIcon(unitWork.unitCTRLIndex);
	}

	public void SetHPBarVisible(int flag) {

		if ( GetState() <= -1 ) {
			return;
		}

		unitManager.SetHPBarVisible(unitWork.unitCTRLIndex,flag);
	}

	public int GetHPDisplay() {
		int hp = unitWork.HP;

		// The shown HP is capped at 990, the same cap GetHP_MAXDisplay uses.
		if ( hp >= 990 ) {
			hp = 990;
		}

		return hp;
	}

	public int GetHP() {
		return unitWork.HP;
	}
	/// <summary>
	/// HP is clamped to 0 to GetHP_MAX(1) and the HP bar is redrawn with that maximum; AddHP does
	/// the same after adding.
	/// </summary>
	public void SetHP(int hp) {
		int hp_MAX = GetHP_MAX(1);

		unitWork.HP = hp;
		if ( unitWork.HP <= -1 ) {
			unitWork.HP = 0;
		}
		if ( unitWork.HP > hp_MAX ) {
			unitWork.HP = hp_MAX;
		}

		unitManager.SetHPBar(unitWork.unitCTRLIndex,unitWork.HP,hp_MAX);
	}
	public void AddHP(int hp) {
		int hp_MAX = GetHP_MAX(1);

		unitWork.HP += hp;
		if ( unitWork.HP <= -1 ) {
			unitWork.HP = 0;
		}
		if ( unitWork.HP > hp_MAX ) {
			unitWork.HP = hp_MAX;
		}

		unitManager.SetHPBar(unitWork.unitCTRLIndex,unitWork.HP,hp_MAX);
	}

	/// <summary>
	/// Same steps as GetHP_MAX, but the result is capped at 990 instead of 1990.
	/// </summary>
	public int GetHP_MAXDisplay(int flag=1) {
		int data;

		data = classData.HP_MAX + charactorData.HP_MAX;

		// レベルの加算値
		data += GetLevelData(4,0);

		if ( flag == 1 ) {
			// スキルによるステータス加算
			data += GetSkillEffect(TinyRPGData.SKILL_STRING_HP);
			data += GetItemEffect(TinyRPGData.ITEM_STRING_HP);
		}

		if (GetPlayerType() == 2 || GetPlayerType() == 3) {
			if ( unitManager.gameSystemWork.sysData3 == 2 || unitManager.gameSystemWork.sysData3 == 3 ) {
				if ( unitManager.gameSystemWork.sysData2 >= 1 ) {
					int per = unitManager.gameSystemWork.sysData2 * 20;
					data += (data * per)/100;
				}
			}
		}


		data -= (data % 10);	// HP表示を10進数に


		if ( data <= 9 ) {
			data = 10;
		}
		if ( data >= 990 ) {
			data = 990;
		}

		return data;
	}

	/// <summary>
	/// Adds class and character base HP and level growth; flag 1 also adds the selected skills and
	/// equipped items, and any other flag leaves them out. Buffs are not included.
	/// </summary>
	public int GetHP_MAX(int flag = 1) {
		int data;

		data = classData.HP_MAX + charactorData.HP_MAX;

		// レベルの加算値
		data += GetLevelData(4,0);

		if ( flag == 1 ) {
			// スキルによるステータス加算
			data += GetSkillEffect(TinyRPGData.SKILL_STRING_HP);
			data += GetItemEffect(TinyRPGData.ITEM_STRING_HP);
		}

		// Units on sides 2 and 3 get 20 percent per sysData2 step when sysData3 is 2 or 3; e.g.
		// 250 with sysData2 = 2 gives 40 percent, so 250 + 100 = 350.
		if (GetPlayerType() == 2 || GetPlayerType() == 3) {
			if ( unitManager.gameSystemWork.sysData3 == 2 || unitManager.gameSystemWork.sysData3 == 3 ) {
				if ( unitManager.gameSystemWork.sysData2 >= 1 ) {
					int per = unitManager.gameSystemWork.sysData2 * 20;
					data += (data * per)/100;
				}
			}
		}

		data -= (data % 10);	// HP表示を10進数に


		// After rounding down to a multiple of 10, e.g. 357 to 350, the result is kept within 10
		// to 1990, so the maximum is never zero.
		if ( data <= 9 ) {
			data = 10;
		}
		if ( data >= 1990 ) {
			data = 1990;
		}

		return data;
	}

	/// <summary>
	/// now_float holds the maximum and max_float the current HP, both times 100, and the percent is
	/// 100 divided by their ratio: maximum 200 with HP 50 gives 100/4 = 25. Zero HP divides by zero
	/// in float, giving infinity and so 0, while a maximum of zero or less is replaced so the
	/// result is 100.
	/// </summary>
	public int GetHP_Per() {
		int per;
		float  now_float = GetHP_MAX(1)*100;
		float  max_float = GetHP()*100;
		if ( now_float <= 0 ) {
			now_float = max_float = 100;		// 無限ゼロ除算
		}

		if ( max_float > now_float ) {
			max_float = now_float;
		}

		per = (int)(100 / (now_float / max_float));

		// Any HP above zero shows at least 1 percent, e.g. 1 of 990 gives 0.1, which truncates to
		// 0 and is raised to 1.
		if ( max_float > 0 && per == 0 ) {
			per = 1;
		}
		if ( per >= 100 ) {
			per = 100;
		}
		if ( per <= -1 ) {
			per = 0;
		}

		return per;
	}

	public int GetMP() {
		return unitWork.MP;
	}
	/// <summary>
	/// MP is clamped to 0 to GetMP_MAX(1); unlike HP, no bar is redrawn. AddMP does the same after
	/// adding.
	/// </summary>
	public void SetMP(int mp) {
		int mp_MAX = GetMP_MAX(1);

		unitWork.MP = mp;
		if ( unitWork.MP <= -1 ) {
			unitWork.MP = 0;
		}
		if ( unitWork.MP > mp_MAX ) {
			unitWork.MP = mp_MAX;
		}
	}
	public void AddMP(int mp) {
		int mp_MAX = GetMP_MAX(1);

		unitWork.MP += mp;
		if ( unitWork.MP <= -1 ) {
			unitWork.MP = 0;
		}
		if ( unitWork.MP > mp_MAX ) {
			unitWork.MP = mp_MAX;
		}
	}

	/// <summary>
	/// Unlike HP, the MP maximum is not rounded to tens and gets no side bonus; it is kept within 0
	/// to 199.
	/// </summary>
	public int GetMP_MAX(int flag = 1) {
		int data;

		data = classData.MP_MAX + charactorData.MP_MAX;

		// レベルの加算値
		data += GetLevelData(5,0);

		if ( flag == 1 ) {
			// スキルによるステータス加算
			data += GetSkillEffect(TinyRPGData.SKILL_STRING_MP);
			data += GetItemEffect(TinyRPGData.ITEM_STRING_MP);
		}

		if ( data <= -1 ) {
			data = 0;
		}
		if ( data >= 200 ) {
			data = 199;
		}

		return data;
	}

	/// <summary>
	/// Same calculation as GetHP_Per using MP; a unit whose MP maximum is 0 reads 100 percent.
	/// </summary>
	public int GetMP_Per() {
		int per;
		float  now_float = GetMP_MAX(1)*100;
		float  max_float = GetMP()*100;
		if ( now_float <= 0 ) {
			now_float = max_float = 100;		// 無限ゼロ除算
		}

		if ( max_float > now_float ) {
			max_float = now_float;
		}

		per = (int)(100 / (now_float / max_float));

		if ( max_float > 0 && per == 0 ) {
			per = 1;
		}
		if ( per >= 100 ) {
			per = 100;
		}
		if ( per <= -1 ) {
			per = 0;
		}

		return per;
	}



	public int GetLevelUpType() {
		int data;

		data = charactorData.levelUpType;

		return data;
	}


	/// <summary>
	/// Returns the class's raw commander bonus for types 0 to 3; any other type gives 0.
	/// </summary>
	public int GetCommanderEffect(int type) {
		int ret = 0;

		switch (type) {
		case 0:
			ret = classData.commandATK;
			break;
		case 1:
			ret = classData.commandDEF;
			break;
		case 2:
			ret = classData.commandMAG;
			break;
		case 3:
			ret = classData.commandREG;
			break;
		}

		return ret;
	}

	/// <summary>
	/// Returns the percentage bonus a unit gets from command, or 0 while buff slot 5 is active. A
	/// non-commander finds its commander through memberList[0] and gets nothing without one or
	/// beyond the commander's command range. Otherwise it takes the commander's class bonus and,
	/// with flag 1, the commander's skill, item and command-type bonuses. A commander adds up the
	/// same for itself, but its command-type bonus counts only while it is visible.
	/// </summary>
	public int GetCommandEffect(int type,int flag = 1) {
		UnitCTRL childunit;
		int d,effectrange;
		int eff = 0;

		if ( GetMagicEffect(5) == 1 ) {
			return eff;
		}

		if ( GetUnitCategory() != 0 ) {
			if ( unitWork.memberList[0] <= -1 ) {
				return (0);
			}
			d = unitManager.CalcUnitDistance(unitWork.unitCTRLIndex,(int) (unitWork.memberList[0]) );

			childunit = unitManager.GetUnitCTRL(unitWork.memberList[0]);

			// The range includes the commander's own skills and items, since flag 1 is passed.
			effectrange = childunit.GetCommandRange(1);

			if ( d > effectrange ) {
				return (0);
			}

			eff = childunit.GetCommanderEffect(type);

			if ( flag == 1 ) {
				switch (type) {
				case 0:
					eff += childunit.GetSkillEffect(TinyRPGData.SKILL_STRING_COMMAND_ATK);
					eff += childunit.GetItemEffect(TinyRPGData.ITEM_STRING_COMMAND_ATK);

					if ( childunit.GetCommandType() == 0 ) {
						eff += StData.COMMAND_EFFECT_ATTACK_TO_ATK;
					}
					if ( childunit.GetCommandType() == 1 ) {
						eff += StData.COMMAND_EFFECT_ASSULT_TO_ATK;
					}
					if ( childunit.GetCommandType() == 2 ) {
						eff += StData.COMMAND_EFFECT_DEFENSE_TO_ATK;
					}

					break;
				case 1:
					eff += childunit.GetSkillEffect(TinyRPGData.SKILL_STRING_COMMAND_DEF);
					eff += childunit.GetItemEffect(TinyRPGData.ITEM_STRING_COMMAND_DEF);

					if ( childunit.GetCommandType() == 0 ) {
						eff += StData.COMMAND_EFFECT_ATTACK_TO_DEF;
					}
					if ( childunit.GetCommandType() == 1 ) {
						eff += StData.COMMAND_EFFECT_ASSULT_TO_DEF;
					}
					if ( childunit.GetCommandType() == 2 ) {
						eff += StData.COMMAND_EFFECT_DEFENSE_TO_DEF;
					}

					break;
				// Magic attack gets only skill and item bonuses, with no command-type bonus, in
				// both this branch and the commander's own branch.
				case 2:
					eff += childunit.GetSkillEffect(TinyRPGData.SKILL_STRING_COMMAND_MAG);
					eff += childunit.GetItemEffect(TinyRPGData.ITEM_STRING_COMMAND_MAG);

					break;
				case 3:
					eff += childunit.GetSkillEffect(TinyRPGData.SKILL_STRING_COMMAND_MGR);
					eff += childunit.GetItemEffect(TinyRPGData.ITEM_STRING_COMMAND_MGR);

					if ( childunit.GetCommandType() == 0 ) {
						eff += StData.COMMAND_EFFECT_ATTACK_TO_MGR;
					}
					if ( childunit.GetCommandType() == 1 ) {
						eff += StData.COMMAND_EFFECT_ASSULT_TO_MGR;
					}
					if ( childunit.GetCommandType() == 2 ) {
						eff += StData.COMMAND_EFFECT_DEFENSE_TO_MGR;
					}
					break;
				}
			}
		}
		else {

			eff = GetCommanderEffect(type);

			if ( flag == 1 ) {
				switch (type) {
				case 0:
					eff += GetSkillEffect(TinyRPGData.SKILL_STRING_COMMAND_ATK);
					eff += GetItemEffect(TinyRPGData.ITEM_STRING_COMMAND_ATK);

					if ( GetVisibility() != 0 ) {
						if ( GetCommandType() == 0 ) {
							eff += StData.COMMAND_EFFECT_ATTACK_TO_ATK;
						}
						if ( GetCommandType() == 1 ) {
							eff += StData.COMMAND_EFFECT_ASSULT_TO_ATK;
						}
						if ( GetCommandType() == 2 ) {
							eff += StData.COMMAND_EFFECT_DEFENSE_TO_ATK;
						}
					}


					break;
				case 1:
					eff += GetSkillEffect(TinyRPGData.SKILL_STRING_COMMAND_DEF);
					eff += GetItemEffect(TinyRPGData.ITEM_STRING_COMMAND_DEF);

					if ( GetVisibility() != 0 ) {
						if ( GetCommandType() == 0 ) {
							eff += StData.COMMAND_EFFECT_ATTACK_TO_DEF;
						}
						if ( GetCommandType() == 1 ) {
							eff += StData.COMMAND_EFFECT_ASSULT_TO_DEF;
						}
						if ( GetCommandType() == 2 ) {
							eff += StData.COMMAND_EFFECT_DEFENSE_TO_DEF;
						}
					}


					break;
				case 2:
					eff += GetSkillEffect(TinyRPGData.SKILL_STRING_COMMAND_MAG);
					eff += GetItemEffect(TinyRPGData.ITEM_STRING_COMMAND_MAG);

					break;
				case 3:
					eff += GetSkillEffect(TinyRPGData.SKILL_STRING_COMMAND_MGR);
					eff += GetItemEffect(TinyRPGData.ITEM_STRING_COMMAND_MGR);

					if ( GetVisibility() != 0 ) {
						if ( GetCommandType() == 0 ) {
							eff += StData.COMMAND_EFFECT_ATTACK_TO_MGR;
						}
						if ( GetCommandType() == 1 ) {
							eff += StData.COMMAND_EFFECT_ASSULT_TO_MGR;
						}
						if ( GetCommandType() == 2 ) {
							eff += StData.COMMAND_EFFECT_DEFENSE_TO_MGR;
						}
					}
					break;
				}
			}
		}

		return eff;
	}

	/// <summary>
	/// Starts from class and character bases plus level growth. flag 0 adds skills and items; flag
	/// 1 adds those, then for non-commanders scales by the command percentage, then adds the buff;
	/// any other flag stops at the base. The result is kept within 1 to 999, e.g. 100 with a 20
	/// percent command bonus becomes 120 before buffs.
	/// </summary>
	public int GetP_Attack(int flag) {
		int data;

		data = classData.p_Attack + charactorData.p_Attack;

		// レベルの加算値
		data += GetLevelData(0,0);

		if ( flag == 0 || flag == 1 ) {
			// スキルによるステータス加算
			data += GetSkillEffect(TinyRPGData.SKILL_STRING_ATK);
			data += GetItemEffect(TinyRPGData.ITEM_STRING_ATK);
		}
		if ( flag == 1 ) {
			// 指揮官からの影響
			int eff;
			if ( GetUnitCategory() != 0 ) {
				eff = GetCommandEffect(0,1);
				// The percentage is applied before the buff is added, so buffs are not scaled by
				// command.
				data += (data * eff)/100;
			}
			data += GetMagicEffect(TinyRPGData.MAGIC_EFFECT_ATTACK);
		}



		if ( data <= 0 ) {
			data = 1;
		}
		if ( data >= 1000 ) {
			data = 999;
		}

		return data;
	}

	/// <summary>
	/// Same steps as GetP_Attack, using defense values and command effect type 1.
	/// </summary>
	public int GetP_Defense(int flag) {
		int data;

		data = classData.p_Defense + charactorData.p_Defense;

		// レベルの加算値
		data += GetLevelData(1,0);

		if ( flag == 0 || flag == 1 ) {
			// スキルによるステータス加算
			data += GetSkillEffect(TinyRPGData.SKILL_STRING_DEF);
			data += GetItemEffect(TinyRPGData.ITEM_STRING_DEF);
		}
		if ( flag == 1 ) {
			int eff;
			// 指揮官からの影響
			if ( GetUnitCategory() != 0 ) {
				eff = GetCommandEffect(1,1);
				data += (data * eff)/100;
			}
			data += GetMagicEffect(TinyRPGData.MAGIC_EFFECT_DEFENCE);
		}


		if ( data <= 0 ) {
			data = 1;
		}
		if ( data >= 1000 ) {
			data = 999;
		}

		return data;
	}

	/// <summary>
	/// Same steps as GetP_Attack, using magic attack values and command effect type 2.
	/// </summary>
	public int GetM_Attack(int flag) {
		int data;

		data = classData.m_Attack + charactorData.m_Attack;

		// レベルの加算値
		data += GetLevelData(2,0);

		if ( flag == 0 || flag == 1 ) {
			// スキルによるステータス加算
			data += GetSkillEffect(TinyRPGData.SKILL_STRING_MAT);
			data += GetItemEffect(TinyRPGData.ITEM_STRING_MAT);
		}
		if ( flag == 1 ) {
			int eff;
			// 指揮官からの影響
			if ( GetUnitCategory() != 0 ) {
				eff = GetCommandEffect(2,1);
				data += (data * eff)/100;
			}
			data += GetMagicEffect(TinyRPGData.MAGIC_EFFECT_MAT);
		}


		if ( data <= 0 ) {
			data = 1;
		}
		if ( data >= 1000 ) {
			data = 999;
		}

		return data;
	}

	/// <summary>
	/// Same steps as GetP_Attack, using magic defense values and command effect type 3.
	/// </summary>
	public int GetM_Defense(int flag) {
		int data;

		data = classData.m_Defense + charactorData.m_Defense;

		// レベルの加算値
		data += GetLevelData(3,0);

		if ( flag == 0 || flag == 1 ) {
			// スキルによるステータス加算
			data += GetSkillEffect(TinyRPGData.SKILL_STRING_MDF);
			data += GetItemEffect(TinyRPGData.ITEM_STRING_MDF);
		}
		if ( flag == 1 ) {
			int eff;
			// 指揮官からの影響
			if ( GetUnitCategory() != 0 ) {
				eff = GetCommandEffect(3,1);
				data += (data * eff)/100;
			}
			data += GetMagicEffect(11);
		}


		if ( data <= 0 ) {
			data = 1;
		}
		if ( data >= 1000 ) {
			data = 999;
		}

		return data;
	}


	/// <summary>
	/// Uses only the character base and level growth, with no class value and no command bonus;
	/// flag 1, the default, also adds the hit buff, and the result is kept within 1 to 999.
	/// </summary>
	public int GetDexterity(int flag=1) {
		int data;

		data = charactorData.dexterity;

		// レベルの加算値
		data += GetLevelData(6,0);

		if ( flag == 0 || flag == 1 ) {
			// スキルによるステータス加算
			data += GetSkillEffect(TinyRPGData.SKILL_STRING_DEXTERITY);
			data += GetItemEffect(TinyRPGData.ITEM_STRING_DEXTERITY);
		}
		if ( flag == 1 ) {
			data += GetMagicEffect(TinyRPGData.MAGIC_EFFECT_HIT);

		}


		if ( data <= 0 ) {
			data = 1;
		}
		if ( data >= 1000 ) {
			data = 999;
		}

		return data;
	}

	/// <summary>
	/// Same steps as GetDexterity, using agility and the evasion buff.
	/// </summary>
	public int GetAgility(int flag=1) {
		int data;

		data = charactorData.agility;

		// レベルの加算値
		data += GetLevelData(7,0);

		if ( flag == 0 || flag == 1 ) {
			// スキルによるステータス加算
			data += GetSkillEffect(TinyRPGData.SKILL_STRING_AGILITY);
			data += GetItemEffect(TinyRPGData.ITEM_STRING_AGILITY);
		}
		if ( flag == 1 ) {
			data += GetMagicEffect(TinyRPGData.MAGIC_EFFECT_AVO);
		}


		if ( data <= 0 ) {
			data = 1;
		}
		if ( data >= 1000 ) {
			data = 999;
		}

		return data;
	}

	/// <summary>
	/// Luck comes from the character base and level growth only, with no skills, items or buffs,
	/// kept within 1 to 999.
	/// </summary>
	public int GetLuck() {
		int data;

		data = charactorData.luck;

		// レベルの加算値
		data += GetLevelData(8,0);


		if ( data <= 0 ) {
			data = 1;
		}
		if ( data >= 1000 ) {
			data = 999;
		}

		return data;
	}

	/// <summary>
	/// Returned as stored, with no clamping or bonuses.
	/// </summary>
	public int GetMagicRegist() {
		int data;

		data = charactorData.magicRegist;

		return data;
	}


	/// <summary>
	/// The class's terrain values are kept within 0 to 10; GetMap_Water and GetMap_Sky do the same.
	/// </summary>
	public int GetMap_Land() {
		int data;

		data = classData.map_Land;

		if ( data <= -1 ) {
			data = 0;
		}
		if ( data >= 11 ) {
			data = 10;
		}

		return data;
	}

	public int GetMap_Water() {
		int data;

		data = classData.map_Water;

		if ( data <= -1 ) {
			data = 0;
		}
		if ( data >= 11 ) {
			data = 10;
		}

		return data;
	}

	public int GetMap_Sky() {
		int data;

		data = classData.map_Sky;

		if ( data <= -1 ) {
			data = 0;
		}
		if ( data >= 11 ) {
			data = 10;
		}

		return data;
	}


	public int GetUnitCategory() {
		int data;

		data = classData.category;

		return data;
	}

	/// <summary>
	/// flag 0 adds skills and items, flag 1 also adds the move buff, and the result is kept within
	/// 0 to 30.
	/// </summary>
	public int GetMoveRange(int flag = 1) {
		int data;
		int work;

		data = classData.moveRange;

		if ( flag == 0 || flag == 1 ) {
			// スキルによるステータス加算
			data += GetSkillEffect(TinyRPGData.SKILL_STRING_MOVE);
			data += GetItemEffect(TinyRPGData.ITEM_STRING_MOVE);
		}
		if ( flag == 1 ) {
			work = GetMagicEffect(TinyRPGData.MAGIC_EFFECT_MOVE);
			data += work;
		}


		if ( data <= -1 ) {
			data = 0;
		}
		if ( data >= 31 ) {
			data = 30;
		}

		return data;
	}

	/// <summary>
	/// Only flag 1 adds skills and items; no buff applies, and the result is kept within 0 to 30.
	/// </summary>
	public int GetCommandRange(int flag = 1) {
		int data;

		data = classData.commandRange;

		if ( flag == 1 ) {
			// スキルによるステータス加算
			data += GetSkillEffect(TinyRPGData.SKILL_STRING_COMMAND);
			data += GetItemEffect(TinyRPGData.ITEM_STRING_COMMAND);
		}


		if ( data <= -1 ) {
			data = 0;
		}
		if ( data >= 31 ) {
			data = 30;
		}

		return data;
	}

	public int GetMoveType() {
		int data;

		data = classData.moveType;

		return data;
	}

	/// <summary>
	/// Returns -1 for a cell whose moveType is -1, 1 when the cost for this class's movement type
	/// is between 1 and 9998, and 0 otherwise, including a cost of 9999 or a movement type not
	/// listed here.
	/// </summary>
	public int CheckMoveType(MapAttribute attribute) {

		int ret = -1;

		if ( attribute.moveType == -1 ) {
			return ret;
		}

		ret = 0;

		switch (classData.moveType) {
		case TinyRPGData.MOVE_TYPE_LAND:
			if ( attribute.moveCost > 0 && attribute.moveCost < 9999 ) {
				ret = 1;
			}
			break;
		case TinyRPGData.MOVE_TYPE_CAVALRY:
			if ( attribute.cavalryCost > 0 && attribute.cavalryCost < 9999  ) {
				ret = 1;
			}
			break;
		case TinyRPGData.MOVE_TYPE_WATER:
			if ( attribute.waterCost > 0 && attribute.waterCost < 9999  ) {
				ret = 1;
			}
			break;
		case TinyRPGData.MOVE_TYPE_SKY:
			if ( attribute.skyCost > 0 && attribute.skyCost < 9999  ) {
				ret = 1;
			}
			break;
		}

		return ret;

	}

	public int GetUnitType() {
		int data;

		data = classData.unitType;

		return data;
	}

	/// <summary>
	/// The attack effect includes selected skills; e.g. 150 gives 1, 80 gives 2 and exactly 100
	/// gives 0.
	/// </summary>
	public int CheckUnitTypeMatch(int unittype) {
		int ret;
		int match = 0;

		ret = GetAttackEffect(unittype);

		if ( ret > 100 ) {
			match = 1;
		}
		if ( ret < 100 ) {
			match = 2;
		}

		return match;
	}

	public int GetBattleSpeed() {
		int data;

		data = classData.battleSpeed;

		return data;
	}


	public int GetGuardCharactor() {
		int data;

		data = classData.guardCharactor;

		return data;
	}

	public string GetGuardCharactorAnimeFileName() {
		int charaid;

		charaid = GetGuardCharactor();

		// A negative guard character means none, and null is returned.
		if ( charaid <= -1 ) {
			return null;
		}

		string filename;

		filename = unitManager.GetClassSpriteFileName(classData.guardCharactor);

		return filename;
	}

	public int GetSize() {
		int data;

		data = classData.unitSize;

		return data;
	}

	public int GetWeaponNumber() {
		int data;

		data = classData.weaponNum;

		return data;
	}

	public int GetEXPSet() {
		int data;

		data = classData.exp_set;

		return data;
	}

	public int GetMoneySet() {
		int data;

		data = classData.money_set;

		return data;
	}

	public int GetMercenaryCost() {
		int data;

		data = classData.cost;

		return data;
	}

	public int GetClassLevelMAX() {
		int data;

		data = classData.Level_MAX;

		return data;
	}


	/// <summary>
	/// classFlag is a bitmask whose bit i stands for entry i of this character's class tree list.
	/// Clearing the bit and then adding it sets it, so setting an owned class again changes
	/// nothing; every entry with the given ID gets its bit.
	/// </summary>
	public void SetClassTreeFlag(int classID) {

		var list = unitManager.GetClassTreeList(charactorData.charactorID);
		int listno = list.Count;
		int i;

		for ( i = 0 ; i < listno ; i++ ) {
			if ( list[i].classID != classID ) {
				continue;
			}
			ulong add_bit = ((ulong)1 << i);
			ulong add_not_bit = (~ add_bit);
			unitWork.classFlag = (unitWork.classFlag & add_not_bit) + add_bit;
		}
	}

	/// <summary>
	/// For a class ID of 0 or more, returns the bit of the first matching entry, or 0 if none
	/// matches. A negative ID asks whether the whole tree is owned: it returns 1 only when each
	/// entry is owned or has a negative class ID, e.g. six entries with five owned and one at -1
	/// give 1.
	/// </summary>
	public int GetClassTreeFlag(int classID) {
		var list = unitManager.GetClassTreeList(charactorData.charactorID);
		int listno = list.Count;
		int i;
		int ret = 0;

		if ( classID >= 0 ) {
			for ( i = 0 ; i < listno ; i++ ) {
				if ( list[i].classID != classID ) {
					continue;
				}

				ret = (int)((unitWork.classFlag >> i) & 1);
				break;
			}
		}
		else {
			for ( i = 0 ; i < listno ; i++ ) {

				if ( list[i].classID <= -1 ) {
					ret++;
					continue;
				}

				if ( ((unitWork.classFlag >> i) & 1) == 0 ) {
					continue;
				}
				ret++;
			}

			if ( listno == ret ) {
				ret = 1;
			}
			else {
				ret = 0;
			}

		}

		return ret;
	}

	/// <summary>
	/// Returns the list position of classID, or 0 when it is absent, so a missing class reads the
	/// same as the first entry.
	/// </summary>
	public int GetClassTreeIndex(int classID) {
		var list = unitManager.GetClassTreeList(charactorData.charactorID);
		int listno = list.Count;
		int i;
		int ret = 0;

		for ( i = 0 ; i < listno ; i++ ) {
			if ( list[i].classID != classID ) {
				continue;
			}
			ret = i;
			break;
		}

		return ret;
	}

	/// <summary>
	/// Returns one field of list entry index: 0 the class ID, 1 the cost, 2 the rank, 3 and 4 the
	/// two prerequisites. An index past the end or an unknown field code returns -1.
	/// </summary>
	public int GetClassTreeElement(int index,int data) {
		int stage;
		int i;
		int j;
		int ret = -1;

		var list = unitManager.GetClassTreeList(charactorData.charactorID);

		if ( list.Count > index ) {

			switch (data) {
			case 0:
				ret = list[index].classID;
				break;
			// The cost is the entry's listed classPoint unless an owned entry has the same rank;
			// then ranks 2 to 5 use the fixed StData discount for that rank, while rank 1 keeps
			// its listed cost.
			case 1:
				stage = 0;
				ret = list[index].classPoint;
				j = list.Count;
				for ( i = 0 ; i < j ; i++ ) {
					if ( ((unitWork.classFlag >> i) & 1) == 0 ) {
						continue;
					}
					if ( list[index].classLevel != list[i].classLevel ) {
						continue;
					}
					stage = list[i].classLevel;
				}
				if ( stage >= list[index].classLevel ) {
					if ( list[index].classLevel == 2 ) {
						ret = StData.CLASSTREE_OPENDISCOUNT_RANK2;
					}
					if ( list[index].classLevel == 3 ) {
						ret = StData.CLASSTREE_OPENDISCOUNT_RANK3;
					}
					if ( list[index].classLevel == 4 ) {
						ret = StData.CLASSTREE_OPENDISCOUNT_RANK4;
					}
					if ( list[index].classLevel == 5 ) {
						ret = StData.CLASSTREE_OPENDISCOUNT_RANK5;
					}
				}

				break;
			case 2:
				ret = list[index].classLevel;
				break;
			case 3:
				ret = list[index].needClass1;
				break;
			case 4:
				ret = list[index].needClass2;
				break;
			}
		}

		return ret;
	}

	/// <summary>
	/// Returns 3 if the class is already owned, 0 if it is not in the tree or no listed
	/// prerequisite is owned, 1 if a prerequisite is met but class points are below the cost, and 2
	/// if it can be taken. A class with no prerequisites returns 2 without checking points.
	/// </summary>
	public int CheckClassTreeOpen(int classID) {

		var list = unitManager.GetClassTreeList(charactorData.charactorID);
		int listno = list.Count;
		int j;
		int i;

		int index = -1;

		for ( i = 0 ; i < listno ; i++ ) {
			if ( list[i].classID != classID ) {
				continue;
			}

			if ( ((unitWork.classFlag >> i) & 1) == 0 ) {
				index = i;
			}
			else {
				index = -2;
			}
			break;
		}

		if ( index == -2 ) {
			return 3;
		}


		if ( index <= -1 ) {
			// クラス習得不可能なクラスオブジェクト
			return 0;
		}

		if ( list[index].needClass1 == -1 && list[index].needClass2 == -1 ) {
			return 2;
		}

		// Counts owned prerequisites; one is enough when two are listed.
		j = 0;
		for ( i = 0 ; i < listno ; i++ ) {
			if ( list[i].classID == list[index].needClass1 && ((unitWork.classFlag >> i) & 1) == 1 ) {
				j++;
			}
			if ( list[i].classID == list[index].needClass2 && ((unitWork.classFlag >> i) & 1) == 1 ) {
				j++;
			}
		}

		if ( j == 0 ) {
			return 0;
		}

		int getclasspoint;
		int needclasspoint;

		getclasspoint = GetClassPoint();
		needclasspoint = GetClassTreeElement(index,1);
		if ( needclasspoint > getclasspoint ) {
			return 1;
		}

		return 2;
	}


	public int GetMercenaryTypeCount() {
		int i;
		int ret = 0;

		// Counts set bits across both 64-bit words, up to 128 types.
		for ( i = 0 ; i < 64 ; i++ ) {
			if ( ((unitWork.mercenaryFlag1 >> i) & 1) != 0 ) {
				ret++;
			}
			if ( ((unitWork.mercenaryFlag2 >> i) & 1) != 0 ) {
				ret++;
			}
		}

		return ret;
	}

	public ulong GetMercenaryTypeFlag(int index) {
		ulong ret = 0;

		if ( index == 0 ) {
			ret = unitWork.mercenaryFlag1;
		}
		if ( index == 1 ) {
			ret = unitWork.mercenaryFlag2;
		}

		return ret;
	}

	public void SetMercenaryTypeFlag(int data) {
		ulong add_bit;
		ulong add_not_bit;

		// IDs 0 to 63 set that bit of mercenaryFlag1, higher IDs set bit ID-64 of mercenaryFlag2,
		// e.g. 70 sets bit 6 of the second word.
		if ( data < 64 ) {
			add_bit = ((ulong)1 << data);
			add_not_bit = (~ add_bit);
			unitWork.mercenaryFlag1 = (unitWork.mercenaryFlag1 & add_not_bit) + add_bit;
		}
		else {
			add_bit = ((ulong)1 << (data-64));
			add_not_bit = (~ add_bit);
			unitWork.mercenaryFlag2 = (unitWork.mercenaryFlag2 & add_not_bit) + add_bit;
		}
	}


	/// <summary>
	/// Adds the up to four mercenary types listed on each owned class tree entry; negative entries
	/// mean none. Bits are only ever added here, never cleared.
	/// </summary>
	public void SetMercenaryTypeFlagFromClass(int charactorID) {

		var list = unitManager.GetClassTreeList(charactorID);
		int listno = list.Count;
		int i,j;

		for ( i = 0 ; i < listno ; i++ ) {
			if ( ((unitWork.classFlag >> i) & 1) == 0 ) {
				continue;
			}

			for ( j = 0 ; j < 4 ; j++ ) {
				if ( list[i].mercenaryList[j] <= -1 ) {
					continue;
				}
				SetMercenaryTypeFlag(list[i].mercenaryList[j]);
			}
		}

	}

	/// <summary>
	/// Returns type IDs in ascending order, with the second word's bits offset by 64.
	/// </summary>
	public List<int> GetMercenaryList() {
		int i;
		List<int> list = new List<int>();

		for ( i = 0 ; i < 64 ; i++ ) {

			if ( ((unitWork.mercenaryFlag1 >> i) & 1) == 0 ) {
				continue;
			}
			list.Add(i);
		}

		for ( i = 0 ; i < 64 ; i++ ) {

			if ( ((unitWork.mercenaryFlag2 >> i) & 1) == 0 ) {
				continue;
			}
			list.Add(64 + i);
		}

		return list;
	}

	public int GetMagicCount() {
		int i;
		int ret = 0;

		for ( i = 0 ; i < 64 ; i++ ) {
			if ( ((unitWork.magicFlag1 >> i) & 1) != 0 ) {
				ret++;
			}
			if ( ((unitWork.magicFlag2 >> i) & 1) != 0 ) {
				ret++;
			}
		}

		return ret;
	}

	public ulong GetMagicFlag(int index) {
		ulong ret = 0;

		if ( index == 0 ) {
			ret = unitWork.magicFlag1;
		}
		if ( index == 1 ) {
			ret = unitWork.magicFlag2;
		}

		return ret;
	}

	public void SetMagicFlag(int data) {
		ulong add_bit;
		ulong add_not_bit;

		// Uses the same two-word split as SetMercenaryTypeFlag, with IDs 64 and up in magicFlag2.
		if ( data < 64 ) {
			add_bit = ((ulong)1 << data);
			add_not_bit = (~ add_bit);
			unitWork.magicFlag1 = (unitWork.magicFlag1 & add_not_bit) + add_bit;
		}
		else {
			add_bit = ((ulong)1 << (data-64));
			add_not_bit = (~ add_bit);
			unitWork.magicFlag2 = (unitWork.magicFlag2 & add_not_bit) + add_bit;
		}
	}

	public void LearnMagic(int magicnumber) {

		if ( magicnumber <= -1 ) {
			return;
		}

		SetMagicFlag(magicnumber);
	}


	/// <summary>
	/// Learns the up to four magic entries listed on each owned class tree entry; negative entries
	/// mean none.
	/// </summary>
	public void SetMagicFlagFromClass(int charactorID) {

		var list = unitManager.GetClassTreeList(charactorID);
		int listno = list.Count;
		int i,j;

		for ( i = 0 ; i < listno ; i++ ) {
			if ( ((unitWork.classFlag >> i) & 1) == 0 ) {
				continue;
			}

			for ( j = 0 ; j < 4 ; j++ ) {
				if ( list[i].magicList[j] <= -1 ) {
					continue;
				}
				LearnMagic(list[i].magicList[j]);
			}
		}
		
	}

	/// <summary>
	/// Sets a flag for every magic index from 0 up to the count the manager reports.
	/// </summary>
	public void SetMagicFlagAll() {

		int magicno = unitManager.GetMagicDataCount();
		int i;
		
		for ( i = 0 ; i < magicno ; i++ ) {
			SetMagicFlag(i);
		}
	}

	public List<int> GetMagicList() {
		int i;
		List<int> list = new List<int>();

		for ( i = 0 ; i < 64 ; i++ ) {

			if ( ((unitWork.magicFlag1 >> i) & 1) == 0 ) {
				continue;
			}
			list.Add(i);
		}

		for ( i = 0 ; i < 64 ; i++ ) {

			if ( ((unitWork.magicFlag2 >> i) & 1) == 0 ) {
				continue;
			}
			list.Add(64 + i);
		}

		return list;
	}

	public int GetSkillCount() {
		int i;
		int ret = 0;

		for ( i = 0 ; i < 64 ; i++ ) {
			if ( ((unitWork.skillFlag1 >> i) & 1) != 0 ) {
				ret++;
			}
			if ( ((unitWork.skillFlag2 >> i) & 1) != 0 ) {
				ret++;
			}
		}

		return ret;
	}

	public ulong GetSkillFlag(int index) {
		ulong ret = 0;

		if ( index == 0 ) {
			ret = unitWork.skillFlag1;
		}
		if ( index == 1 ) {
			ret = unitWork.skillFlag2;
		}

		return ret;
	}

	public void SetSkillFlag(int data) {
		ulong add_bit;
		ulong add_not_bit;

		if ( data < 64 ) {
			add_bit = ((ulong)1 << data);
			add_not_bit = (~ add_bit);
			unitWork.skillFlag1 = (unitWork.skillFlag1 & add_not_bit) + add_bit;
		}
		else {
			add_bit = ((ulong)1 << (data-64));
			add_not_bit = (~ add_bit);
			unitWork.skillFlag2 = (unitWork.skillFlag2 & add_not_bit) + add_bit;
		}
	}


	/// <summary>
	/// Marks the skill learned and, unless it is already selected, puts it in the first empty
	/// selection slot; with both slots full it is only learned. Negative numbers are ignored.
	/// </summary>
	public void LearnSkill(int skillnumber) {
		int i;

		if ( skillnumber <= -1 ) {
			return;
		}

		SetSkillFlag(skillnumber);

		int equipduplicate = 0;
		for ( i = 0 ; i < 2 ; i++ ) {
			if ( unitWork.skillSelect[i] != skillnumber ) {
				continue;
			}
			equipduplicate++;
			break;
		}

		if ( equipduplicate == 0 ) {
			for ( i = 0 ; i < 2 ; i++ ) {
				if ( unitWork.skillSelect[i] != -1 ) {
					continue;
				}
				unitWork.skillSelect[i] = (short)skillnumber;
				break;
			}
		}
	}

	/// <summary>
	/// Learns skills from owned tree entries in three passes: the given class first, then the last
	/// other owned class in list order, then every owned class. Because LearnSkill fills empty
	/// selection slots in call order, the current class's skills take the free slots first.
	/// </summary>
	public void SetSkillFlagFromClass(int charactorID,int classID) {
		
		var list = unitManager.GetClassTreeList(charactorID);
		int listno = list.Count;
		int i,j,superior;

		superior = -1;
		for ( i = 0 ; i < listno ; i++ ) {
			if ( ((unitWork.classFlag >> i) & 1) == 0 ) {
				continue;
			}

			if ( list[i].classID <= -1 ) {
				continue;
			}

			if ( list[i].classID != classID ) {
				superior = list[i].classID;
				continue;
			}

			for ( j = 0 ; j < 4 ; j++ ) {
				if ( list[i].skillList[j] <= -1 ) {
					continue;
				}
				LearnSkill(list[i].skillList[j]);
			}
		}

		if ( superior >= 0 ) {
			for ( i = 0 ; i < listno ; i++ ) {
				if ( ((unitWork.classFlag >> i) & 1) == 0 ) {
					continue;
				}

				if ( list[i].classID <= -1 ) {
					continue;
				}

				if ( list[i].classID != superior ) {
					continue;
				}

				for ( j = 0 ; j < 4 ; j++ ) {
					if ( list[i].skillList[j] <= -1 ) {
						continue;
					}
					LearnSkill(list[i].skillList[j]);
				}
			}
		}


		for ( i = 0 ; i < listno ; i++ ) {
			if ( ((unitWork.classFlag >> i) & 1) == 0 ) {
				continue;
			}

			if ( list[i].classID <= -1 ) {
				continue;
			}

			for ( j = 0 ; j < 4 ; j++ ) {
				if ( list[i].skillList[j] <= -1 ) {
					continue;
				}
				LearnSkill(list[i].skillList[j]);
			}
		}
	}


	/// <summary>
	/// Writes the slot directly; the skill is not checked against the learned flags.
	/// </summary>
	public void SetSkillSelect(int slotnum,int skillnumber) {
		unitWork.skillSelect[slotnum] = (short)skillnumber;
	}

	public void SetSkillSelect(int skillnumber) {
		SetSkillSelect(0,skillnumber);
	}

	public int GetSkillSelect(int slot) {
		return unitWork.skillSelect[slot];
	}


	public List<int> GetSkillList() {
		int i;
		List<int> list = new List<int>();

		for ( i = 0 ; i < 64 ; i++ ) {

			if ( ((unitWork.skillFlag1 >> i) & 1) == 0 ) {
				continue;
			}
			list.Add(i);
		}

		for ( i = 0 ; i < 64 ; i++ ) {

			if ( ((unitWork.skillFlag2 >> i) & 1) == 0 ) {
				continue;
			}
			list.Add(64 + i);
		}

		return list;
	}

	/// <summary>
	/// index counts into the ascending list of learned skills from GetSkillList.
	/// </summary>
	public void SetSkillFromSkillList(int slotnum, int index) {

		List<int> list = GetSkillList();

		SetSkillSelect(slotnum, list[index]);
	}


	/// <summary>
	/// Sums one field over the two selected skills, chosen by code; code 16 combines the
	/// specialEffects bits with OR, and an unknown code gives 0.
	/// </summary>
	public int GetSkillEffect(int flag) {
		SkillData skilldata;
		int i;
		int ret = 0;

		for ( i = 0 ; i < 2 ; i++ ) {
			if ( unitWork.skillSelect[i] <= -1 ) {
				continue;
			}

			skilldata = unitManager.GetSkillData(unitWork.skillSelect[i]);

			switch (flag) {
			case 1:
				ret += skilldata.commandRange;
				break;
			case 2:
				ret += skilldata.commandAT;
				break;
			case 3:
				ret += skilldata.commandDF;
				break;
			case 4:
				ret += skilldata.commandMAT;
				break;
			case 5:
				ret += skilldata.commandMDF;
				break;
			case 6:
				ret += skilldata.unitAT;
				break;
			case 7:
				ret += skilldata.unitDF;
				break;
			case 8:
				ret += skilldata.unitMAT;
				break;
			case 9:
				ret += skilldata.unitMDF;
				break;
			case 10:
				ret += skilldata.move;
				break;
			case 11:
				ret += skilldata.mercenary;
				break;
			case 12:
				ret += skilldata.HP;
				break;
			case 13:
				ret += skilldata.MP;
				break;
			case 14:
				ret += skilldata.dexterity;
				break;
			case 15:
				ret += skilldata.agility;
				break;
			case 16:
				if ( ret != skilldata.specialEffects ) {
					ret |= skilldata.specialEffects;
				}
				break;
			}
		}

		return ret;
	}


	/// <summary>
	/// Sums the selected skills' attackEffect entries for the given unit type.
	/// </summary>
	public int GetSkillAttackEffect(int unittype) {
		SkillData skilldata;
		int i;
		int ret = 0;

		for ( i = 0 ; i < 2 ; i++ ) {
			if ( unitWork.skillSelect[i] <= -1 ) {
				continue;
			}

			skilldata = unitManager.GetSkillData(unitWork.skillSelect[i]);
			ret += skilldata.attackEffect[unittype];
		}
		return ret;
	}

	/// <summary>
	/// Slots outside 0 to 2 return -1.
	/// </summary>
	public int GetEquipItemNumber(int slotnumber) {
		if ( slotnumber == 0 ) {
			return unitWork.itemEquip[0];
		}
		if ( slotnumber == 1 ) {
			return unitWork.itemEquip[1];
		}
		if ( slotnumber == 2 ) {
			return unitWork.itemEquip[2];
		}
		return -1;
	}

	/// <summary>
	/// The item already in the slot returns to stock and its equip count drops by one; the new item
	/// then leaves stock and its equip count rises by one.
	/// </summary>
	public void EquipItem(int slotnumber,int itemnumber) {
		int previtem;
		previtem = RemoveItem(slotnumber);

		if ( previtem >= 0 ) {
			unitManager.AddItemStock(previtem);
			unitManager.AddItemEquip(previtem,-1);
		}

		unitWork.itemEquip[slotnumber] = (short)itemnumber;
		unitManager.DecItemStock(itemnumber);
		unitManager.AddItemEquip(itemnumber,1);
	}

	/// <summary>
	/// Empties the slot and returns what was there, or -1 for an empty or invalid slot; stock
	/// counts are not changed here.
	/// </summary>
	public int RemoveItem(int slotnumber) {
		
		int itemnumber = -1;

		if ( slotnumber == 0 ) {
			itemnumber = unitWork.itemEquip[0];
			unitWork.itemEquip[0] = -1;
		}
		if ( slotnumber == 1 ) {
			itemnumber = unitWork.itemEquip[1];
			unitWork.itemEquip[1] = -1;
		}
		if ( slotnumber == 2 ) {
			itemnumber = unitWork.itemEquip[2];
			unitWork.itemEquip[2] = -1;
		}


		return itemnumber;

	}


	/// <summary>
	/// Sums one field over the three equipped items. Its codes differ from GetSkillEffect's, e.g.
	/// 11 is HP here but mercenary there, so callers use the ITEM_STRING constants; specialEffects
	/// values are added, not combined with OR.
	/// </summary>
	public int GetItemEffect(int flag) {
		ItemData itemdata;
		int i;
		int ret = 0;
		int number;

		for ( i = 0 ; i < 3 ; i++ ) {
			number = GetEquipItemNumber(i);

			if ( number <= -1 ) {
				continue;
			}

			itemdata = unitManager.GetItemData(number);

			switch (flag) {
			case 1:
				ret += itemdata.commandRange;
				break;
			case 2:
				ret += itemdata.commandAT;
				break;
			case 3:
				ret += itemdata.commandDF;
				break;
			case 4:
				ret += itemdata.commandMAT;
				break;
			case 5:
				ret += itemdata.commandMDF;
				break;
			case 6:
				ret += itemdata.unitAT;
				break;
			case 7:
				ret += itemdata.unitDF;
				break;
			case 8:
				ret += itemdata.unitMAT;
				break;
			case 9:
				ret += itemdata.unitMDF;
				break;
			case 10:
				ret += itemdata.move;
				break;
			case 11:
				ret += itemdata.HP;
				break;
			case 12:
				ret += itemdata.MP;
				break;
			case 13:
				ret += itemdata.dexterity;
				break;
			case 14:
				ret += itemdata.agility;
				break;
			case 15:
				ret += itemdata.specialEffects;
				break;
			}
		}

		return ret;
	}


	/// <summary>
	/// Bit i is set for each buff slot with time left, e.g. timers in slots 0 and 3 give 1 + 8 = 9.
	/// </summary>
	public int GetMagicEffectFlag() {
		int i;
		int ret = 0;

		for ( i = 0 ; i < 16 ; i++ ) {
			if ( unitWork.magicBufTime[i] <= 0 ) {
				continue;
			}
			ret += 1 << i;
		}

		return ret;
	}

	public int GetMagicEffectTimer(int effectnumber) {
		return unitWork.magicBufTime[effectnumber];
	}


	/// <summary>
	/// Returns the saved side while effect 1 or 4 is active, and -1 otherwise.
	/// </summary>
	public int GetMagicEffectCharmBackup() {
		int ret = -1;

		if ( unitWork.magicBuf[1] >= 0 && unitWork.magicBufTime[1] >= 1 ) {
			return unitWork.playerTypeBackup;
		}
		if ( unitWork.magicBuf[4] >= 0 && unitWork.magicBufTime[4] >= 1 ) {
			return unitWork.playerTypeBackup;
		}

		return ret;
	}

	/// <summary>
	/// Special effects 0 to 6 use the slot equal to their number. Any other magic writes its number
	/// and timer into each stat slot where it has a nonzero value, replacing what was there, and
	/// leaves the other slots untouched.
	/// </summary>
	public void SetMagicEffect(int magicnumber,int timer) {
		int i,work;
		
		MagicData magicdata;

		magicdata = unitManager.GetMagicData(magicnumber);

		if ( magicdata.specialEffect >= 0 && magicdata.specialEffect <= 6 ) {
			// Effects 1 and 4 change sides for the unit and its children. The original side is
			// saved only when no backup exists, so a second such effect keeps the first saved
			// side; effect 1 moves to side 1, effect 4 moves side 2 to side 3 and any other side
			// to side 2.
			if ( magicdata.specialEffect == 1 || magicdata.specialEffect == 4 ) {
				if ( unitWork.playerTypeBackup <= -1 ) {
					unitWork.playerTypeBackup = GetPlayerType();
					if ( magicdata.specialEffect == 1 ) {
						SetPlayerWithMercenary(1);
					}
					else {
						if ( unitWork.playerTypeBackup == 2 ) {
							SetPlayerWithMercenary(3);
						}
						else {
							SetPlayerWithMercenary(2);
						}
					}
				}
			}


			i = magicdata.specialEffect;
			unitWork.magicBuf[i] = (short)magicnumber;
			unitWork.magicBufTime[i] = (short)timer;
		}
		else {

			// それ以外のエフェクト
			for ( i = TinyRPGData.MAGIC_EFFECT_DATA_AT ; i < TinyRPGData.MAGIC_EFFECT_DATA_MAX ; i++ ) {

				work = 0;

				switch (i) {
				case TinyRPGData.MAGIC_EFFECT_DATA_AT:
					work = magicdata.ATEffect;
					break;
				case TinyRPGData.MAGIC_EFFECT_DATA_DF:
					work = magicdata.DFEffect;
					break;
				case TinyRPGData.MAGIC_EFFECT_DATA_MAT:
					work = magicdata.MAGEffect;
					break;
				case TinyRPGData.MAGIC_EFFECT_DATA_MDF:
					work = magicdata.REGEffect;
					break;
				case TinyRPGData.MAGIC_EFFECT_DATA_HIT:
					work = magicdata.HITEffect;
					break;
				case TinyRPGData.MAGIC_EFFECT_DATA_AVO:
					work = magicdata.AVOEffect;
					break;
				case TinyRPGData.MAGIC_EFFECT_DATA_MOVE:
					work = magicdata.MOVEffect;
					break;
				case TinyRPGData.MAGIC_EFFECT_DATA_NOTHING:
					break;
				}
				if ( work == 0 ) {
					continue;
				}
				unitWork.magicBuf[i] = (short)magicnumber;
				unitWork.magicBufTime[i] = (short)timer;
			}
		}

		// Effect 2 re-applies the sprite color so SetUnitColor can switch to color 200 and pause
		// the animation.
		if ( magicdata.specialEffect == 2 ) {
			int state = GetMoveState();

			if ( state == 3 ) {
				SetUnitColor(1);
			}
			else {
				SetUnitColor(0);
			}
		}


		unitManager.SetUnitIconVisible(unitWork.unitCTRLIndex,MakeMagicEffectIconList());
	}

	/// <summary>
	/// Clearing effect 1 or 4 restores the saved side on the unit and its children. The slot timer
	/// becomes 0, which counts as inactive just like -1.
	/// </summary>
	public void DeleteMagicEffect(int effectnumber) {

		if ( effectnumber == 1 || effectnumber == 4 ) {
			if ( unitWork.playerTypeBackup >= 0 ) {
				SetPlayerWithMercenary(unitWork.playerTypeBackup);
				unitWork.playerTypeBackup = -1;
			}
		}


		unitWork.magicBuf[effectnumber] = (-1);
		unitWork.magicBufTime[effectnumber] = (0);

		if ( effectnumber == 2 ) {
			int state = GetMoveState();
			if ( state == 3 ) {
				SetUnitColor(1);
			}
			else {
				SetUnitColor(0);
			}
		}


		unitManager.SetUnitIconVisible(unitWork.unitCTRLIndex,MakeMagicEffectIconList());
	}

	public void DeleteMagicEffectALL() {
		int i;

		for ( i = 0 ; i < 16 ; i++ ) {
			DeleteMagicEffect(i);
		}

	}

	/// <summary>
	/// Builds up to 16 icon codes with unused entries left at -1. Icon 7 appears once if any active
	/// magic has category 1 or 3, and icon 8 once if any has category 4 or is category 2 with
	/// special effect 5. Then each active category 2 magic adds its effect number for effects 0 to
	/// 4, while effect 14 adds 6 when its move effect is -99 or less and 5 otherwise.
	/// </summary>
	public int[] MakeMagicEffectIconList() {
		int i;
		int j,k;

		int[] magiclist = new int[16];
		int inc;

		MagicData magicdata;

		inc = 0;

		for ( i = 0 ; i < 16 ; i++ ) {
			magiclist[i] = -1;
		}

		j = k = 0;

		for ( i = 0 ; i < 16 ; i++ ) {
			if ( unitWork.magicBufTime[i] <= 0 ) {
				continue;
			}

			magicdata = unitManager.GetMagicData(unitWork.magicBuf[i]);
			if ( magicdata.category == 1 ) {
				j++;
			}
			if ( magicdata.category == 2 ) {
				if ( magicdata.specialEffect == 5 ) {
					k++;
				}
			}

			if ( magicdata.category != 3 && magicdata.category != 4 ) {
				continue;
			}

			if ( magicdata.category == 3 ) {
				j++;
			}
			if ( magicdata.category == 4 ) {
				k++;
			}
		}

		if ( j != 0 ) {
			magiclist[inc] = 7;
			inc++;
		}
		if ( k != 0 ) {
			magiclist[inc] = 8;
			inc++;
		}

		for ( i = 0 ; i < 16 ; i++ ) {
			if ( unitWork.magicBufTime[i] <= 0 ) {
				continue;
			}

			magicdata = unitManager.GetMagicData(unitWork.magicBuf[i]);
			if ( magicdata.category != 2 ) {
				continue;
			}

			if ( magicdata.specialEffect == 0 || magicdata.specialEffect == 1 || magicdata.specialEffect == 2 || magicdata.specialEffect == 3 || magicdata.specialEffect == 4 ) {
				magiclist[inc] = magicdata.specialEffect;
				inc++;
				continue;
			}


			if ( magicdata.specialEffect != 14 ) {
				continue;
			}

			if ( magicdata.MOVEffect <= -99 ) {
				magiclist[inc] = 6;
				inc++;
			}
			else {
				magiclist[inc] = 5;
				inc++;
			}
		}


		return  magiclist;
	}

	/// <summary>
	/// Returns 0 when the slot has no time left. Slots 0 to 5 report 1 as an on flag; stat slots
	/// return the stored magic's value for that stat.
	/// </summary>
	public int GetMagicEffect(int effectnumber) {

		MagicData magicdata;
		int ret = 0;

		if ( unitWork.magicBufTime[effectnumber] >= 1 ) {
			magicdata = unitManager.GetMagicData(unitWork.magicBuf[effectnumber]);

			switch (effectnumber) {
			case 0:
				ret = 1;
				break;
			case 1:
				ret = 1;
				break;
			case 2:
				ret = 1;
				break;
			case 3:
				ret = 1;
				break;
			case 4:
				ret = 1;
				break;
			case 5:
				ret = 1;
				break;
			case TinyRPGData.MAGIC_EFFECT_DATA_ATTACK:
				ret =  magicdata.attackPower;
				break;
			case TinyRPGData.MAGIC_EFFECT_DATA_ATTACK_TYPE:
				ret =  0;
				break;
			case TinyRPGData.MAGIC_EFFECT_DATA_AT:
				ret =  magicdata.ATEffect;
				break;
			case TinyRPGData.MAGIC_EFFECT_DATA_DF:
				ret =  magicdata.DFEffect;
				break;
			case TinyRPGData.MAGIC_EFFECT_DATA_MAT:
				ret =  magicdata.MAGEffect;
				break;
			case TinyRPGData.MAGIC_EFFECT_DATA_MDF:
				ret =  magicdata.REGEffect;
				break;
			case TinyRPGData.MAGIC_EFFECT_DATA_HIT:
				ret =  magicdata.HITEffect;
				break;
			case TinyRPGData.MAGIC_EFFECT_DATA_AVO:
				ret =  magicdata.AVOEffect;
				break;
			case TinyRPGData.MAGIC_EFFECT_DATA_MOVE:
				ret =  magicdata.MOVEffect;
				break;
			case TinyRPGData.MAGIC_EFFECT_DATA_NOTHING:
				ret =  0;
				break;
			}
		}
		return ret;
	}

	/// <summary>
	/// Counts each active timer down by one, except timers of 99 or more, which never count down. A
	/// timer reaching 0 removes its effect through DeleteMagicEffect, so a 2 becomes 1 and stays,
	/// and a 1 is removed.
	/// </summary>
	public void UpdateMagicEffectTimer() {
		int i;

		for ( i = 0 ; i < 16 ; i++ ) {
			if ( unitWork.magicBufTime[i] <= 0 ) {
				continue;
			}
			if ( unitWork.magicBufTime[i] >= 99 ) {
				continue;
			}
			unitWork.magicBufTime[i]--;
			if ( unitWork.magicBufTime[i] > 0 ) {
				continue;
			}
			DeleteMagicEffect(i);
		}
		unitManager.SetUnitIconVisible(unitWork.unitCTRLIndex,MakeMagicEffectIconList());
	}

	public int GetState() {
		return unitWork.state;
	}
	public void SetState(int data) {
		unitWork.state = data;
	}



	public int GetCommandType() {
		return unitWork.commandType;
	}
	/// <summary>
	/// A commander copies the command type to every listed child and also stores it as their AI
	/// number.
	/// </summary>
	public void SetCommandType(int data) {
		unitWork.commandType = data;

		if ( GetUnitCategory() == 0 ) {
			for ( int i = 0 ; i < 8 ; i++ ) {
				UnitCTRL childunit;

				if ( unitWork.memberList[i] <= -1 ) {
					continue;
				}
				childunit = unitManager.GetUnitCTRL(unitWork.memberList[i]);
				childunit.SetCommandType(data);
				childunit.SetAINumber(data);
			}
		}
	}

	public int GetMapDirection() {
		return unitWork.mapDirection;
	}
	public void SetMapDirection(int dir) {
		unitWork.mapDirection = dir;
	}

	public int CheckMapPos(int upX,int upY,int downX,int downY) {
		int posx = unitWork.mapPosX;
		int posy = unitWork.mapPosY;
		// Returns 1 when the cell lies inside the rectangle, edges included.
		if ( posx >= upX && posx <= downX && posy >= upY && posy <= downY ) {
			return 1;
		}
		return (0);
	}

	public int GetMapPosX() {
		return unitWork.mapPosX;
	}

	public int GetMapViewX() {
		// Each cell is 120 pixels wide; the Y view position is 60 pixels less than the cell
		// position.
		return unitWork.mapPosX * 120 + move_offsetx;
	}

	public void SetMapPosX(int pos) {
		unitWork.mapPosX = pos;
		// The sorting order is 100 + x*10 + y*320, e.g. cell (3,2) gives 770, so a larger y draws
		// over a smaller one, and within a row a larger x draws over a smaller one while x stays
		// below 32. The sprite and the unit texture get the same order.
		unitGraphics.SSP_SetSortingOrder(100 + unitWork.mapPosX*10 + unitWork.mapPosY*320);
		unitManager.SetUnitTextureSortingOrder(unitWork.unitCTRLIndex,100 + unitWork.mapPosX*10 + unitWork.mapPosY*320);
	}


	public int GetMapOffsetX() {
		return move_offsetx;
	}

	public void SetMapOffsetX(int ofs) {
		move_offsetx = ofs;
	}



	public int GetMapPosY() {
		return unitWork.mapPosY;
	}

	public int GetMapViewY() {
		return unitWork.mapPosY * 120 - 60 + move_offsety;
	}

	public void SetMapPosY(int pos) {
		unitWork.mapPosY = pos;
		unitGraphics.SSP_SetSortingOrder(100 + unitWork.mapPosX*10 + unitWork.mapPosY*320);
		unitManager.SetUnitTextureSortingOrder(unitWork.unitCTRLIndex,100 + unitWork.mapPosX*10 + unitWork.mapPosY*320);
	}

	public int GetMapOffsetY() {
		return move_offsety;
	}

	public void SetMapOffsetY(int ofs) {
		move_offsety = ofs;
	}



	public void SetMapPos(int x,int y) {
		// Moving to a cell also clears both pixel offsets.
		move_offsetx = 0;
		move_offsety = 0;
		unitWork.mapPosX = x;
		unitWork.mapPosY = y;
		unitGraphics.SSP_SetSortingOrder(100 + unitWork.mapPosX*10 + unitWork.mapPosY*320);
		unitManager.SetUnitTextureSortingOrder(unitWork.unitCTRLIndex,100 + unitWork.mapPosX*10 + unitWork.mapPosY*320);
	}

	public int GetMoveState() {
		return unitWork.moveState;
	}
	public void SetMoveState(int data) {
		unitWork.moveState = data;

		// Move state 3 uses color 1; every other state uses color 0.
		if ( data == 3 ) {
			SetUnitColor(1);
		}
		else {
			SetUnitColor(0);
		}

	}

	public int GetVisibility() {
		return unitWork.visibility;
	}
	public void SetVisibility(int data) {
		unitWork.visibility = data;

		// 0 deactivates the GameObject and any other value activates it; PlayUnitAnime switches
		// between 1 and 2.
		if ( data == 0 ) {
			unitObject.SetActive(false);
		}
		else {
			unitObject.SetActive(true);
		}
	}


	public int GetTalkID() {
		int id;

		id = unitWork.talkID;

		return id;
	}
	public void SetTalkID(int id) {
		unitWork.talkID = id;
	}


	public int GetUnitCTRLIndex() {
		return unitWork.unitCTRLIndex;
	}

	public int GetClassIndex() {
		return unitWork.classIndex;
	}

	public int GetCharactorIndex() {
		return unitWork.charactorIndex;
	}

	public int GetWeaponIndex() {
		return unitWork.weaponIndex;
	}


	public void SetMercenaryCount(int data) {
		unitWork.mercenaryCount = data;
	}
	public int GetMercenaryCount() {
		int data;

		data = unitWork.mercenaryCount;

		return data;
	}
	public int GetMercenaryID() {
		int data;

		data = unitWork.mercenaryID;

		return data;
	}
	public void SetMercenaryID(int data) {
		unitWork.mercenaryID = data;
	}
	/// <summary>
	/// The class maximum plus skill bonus, kept within 1 to 6.
	/// </summary>
	public int GetMercenaryMAX() {
		int data;

		data = classData.mercenaryMax;

		data += GetSkillEffect(TinyRPGData.SKILL_STRING_UNIT);

		if ( data > 6 ) {
			data = 6;
		}
		if ( data < 1 ) {
			data = 1;
		}

		return data;
	}


	public SpriteStudioCTRL GetUnitGraphics() {
		return unitGraphics;
	}
	public void SetUnitGraphics(SpriteStudioCTRL sspctrl) {
		unitGraphics = sspctrl;
	}

	/// <summary>
	/// Does nothing without graphics. For color 0 or 2 with the gameUnitColor setting on, the color
	/// becomes 100, 110, 120 or 130 for unit colors 0 to 3. Buff slot 2 overrides everything with
	/// 200, which pauses the sprite animation, while any other color resumes it; the unit texture
	/// gets the same color.
	/// </summary>
	public void SetUnitColor(int color) {

		if ( unitGraphics == null ) {
			return;
		}
		// color :0=基本,1=攻撃終了
		int setcolor,charaColor;

		charaColor = GetUnitColor();
		setcolor = color;
		if ( color == 0 || color == 2 ) {
			if ( unitManager.gameSystemWork.gameUnitColor != 0 ) {
				if ( charaColor == 0 ) {
					setcolor = 100;
				}
				if ( charaColor == 1 ) {
					setcolor = 110;
				}
				if ( charaColor == 2 ) {
					setcolor = 120;
				}
				if ( charaColor == 3 ) {
					setcolor = 130;
				}
			}
		}

		if ( GetMagicEffect(2) != 0 ) {
			setcolor = 200;
		}


		unitGraphics.SSP_SetSpriteColor(setcolor);

		if ( setcolor == 200 ) {
			unitGraphics.SSP_AnimePause(true);
		}
		else {
			unitGraphics.SSP_AnimePause(false);
		}

		unitManager.SetUnitTextureColor(unitWork.unitCTRLIndex,setcolor);

	}

	/// <summary>
	/// Commanders always play the animation on the sprite. For other units, animations 0 and 1 stop
	/// the sprite animation and move a visible unit to visibility 2; other numbers move visibility
	/// 2 back to 1, show the sprite, hide the unit texture and play.
	/// </summary>
	public void PlayUnitAnime(int animenumber,int loop) {

		if ( GetUnitCategory() == 0 ) {
			unitGraphics.SSP_AnimePlay(animenumber,0);
		}
		else {
			if ( animenumber == 0 || animenumber == 1 ) {
				GetUnitGraphics().SSP_AnimeStop(false);
				if ( GetVisibility() >= 1 ) {
					SetVisibility(2);
				}
			}
			else {
				if ( GetVisibility() >= 2 ) {
					SetVisibility(1);
				}
				unitManager.SetSSPVisible(unitWork.unitCTRLIndex,true);
				unitManager.SetUnitTextureVisible(unitWork.unitCTRLIndex,false);

				unitGraphics.SSP_AnimePlay(animenumber,0);
			}
		}

	}

	public GameObject GetUnitGameObject() {
		return unitObject;
	}
	public void SetUnitGameObject(GameObject obj) {
		unitObject = obj;
	}

	/// <summary>
	/// A non-commander keeps its parent index in memberList[0] and its slot in the parent in
	/// memberList[1]; commanders ignore this call.
	/// </summary>
	public void SetUnitParent(int parent,int index) {

		if ( GetUnitCategory() == 0 ) {
			return;
		}

		unitWork.memberList[0] = (short)parent;
		unitWork.memberList[1] = (short)index;
	}

	public int GetUnitParent() {
		if ( GetUnitCategory() == 0 ) {
			return -1;
		}
		return (int)unitWork.memberList[0];
	}

	/// <summary>
	/// Returns the stored slot in the parent, or -1 for a commander.
	/// </summary>
	public int GetUnitParentIndex(int parent,int index) {
		if ( GetUnitCategory() == 0 ) {
			return -1;
		}
		return (int)unitWork.memberList[1];
	}

	public void SetUnitParentIndex(int index) {
		if ( GetUnitCategory() == 0 ) {
			return;
		}
		unitWork.memberList[1] = (short)index;
	}

	public UnitCTRL GetUnitCTRLParent() {
		if ( GetUnitCategory() == 0 ) {
			return null;
		}
		return unitManager.GetUnitCTRL(unitWork.memberList[0]);
	}

	/// <summary>
	/// Puts the child in the first negative slot and returns that slot, or -1 when the list is full
	/// or this unit is not a commander.
	/// </summary>
	public int SetUnitChild(int child) {
		int i;
		int ret = -1;

		if ( GetUnitCategory() != 0 ) {
			return ret;
		}

		for ( i = 0 ; i < 8 ; i++ ) {
			if ( unitWork.memberList[i] >= 0 ) {
				continue;
			}
			unitWork.memberList[i] = (short)child;
			ret = i;
			break;
		}

		return ret;
	}

	/// <summary>
	/// Removes the first entry equal to child and shifts the entries after it one place left.
	/// </summary>
	public void DelUnitChild(int child) {
		int i,j;

		if ( GetUnitCategory() != 0 ) {
			return;
		}

		for ( i = 0 ; i < 8 ; i++ ) {
			if ( unitWork.memberList[i] != child ) {
				continue;
			}
			unitWork.memberList[i] = -1;
			for ( j = i ; j < 7 ; j++ ) {
				unitWork.memberList[j] = unitWork.memberList[j+1];
			}
			break;
		}

	}

	public int GetUnitChild(int index) {
		if ( GetUnitCategory() != 0 ) {
			return -1;
		}
		return unitWork.memberList[index];
	}

	public int GetUnitMemberCount() {
		int i;
		int ret = 0;

		if ( GetUnitCategory() != 0 ) {
			return ret;
		}

		for ( i = 0 ; i < 8 ; i++ ) {
			if ( unitWork.memberList[i] <= -1 ) {
				continue;
			}
			ret++;
		}

		return ret;
	}

	public void ReSetUnitMemberList() {
		int i;

		for ( i = 0 ; i < 8 ; i++ ) {
			unitWork.memberList[i] = -1;
		}
	}

	/// <summary>
	/// Returns 1 when any listed member is a category 2 unit, and 0 otherwise.
	/// </summary>
	public int CheckSummonUnitMemberList() {
		UnitCTRL childunit;
		int i;
		int ret = 0;

		for ( i = 0 ; i < 8 ; i++ ) {
			if ( unitWork.memberList[i] == -1 ) {
				continue;
			}

			childunit = unitManager.GetUnitCTRL(unitWork.memberList[i]);
			if ( childunit == null ) {
				continue;
			}

			if ( childunit.GetUnitCategory() != 2 ) {
				continue;
			}

			ret = 1;
			break;

		}

		return ret;
	}

	/// <summary>
	/// Returns the index of the first listed member at the cell, or -1; with flag 0 only members
	/// whose moveState is 0 count.
	/// </summary>
	public int CheckUnitMemberPos(int xpos,int ypos,int flag = 0) {

		UnitCTRL childunit;

		int i;
		int ret = -1;

		for ( i = 0 ; i < 8 ; i++ ) {
			if ( unitWork.memberList[i] == -1 ) {
				continue;
			}

			childunit = unitManager.GetUnitCTRL(unitWork.memberList[i]);
			if ( childunit == null ) {
				continue;
			}

			if ( flag == 0 ) {
				if ( childunit.GetMoveState() != 0 ) {
					continue;
				}
			}

			if ( childunit.GetMapPosX() != xpos ) {
				continue;
			}
			if ( childunit.GetMapPosY() != ypos ) {
				continue;
			}
			ret = unitWork.memberList[i];
			break;

		}

		return ret;
	}




	public int GetAttackRange_MIN() {
		int data;

		data = weaponData.range_MIN;

		return data;
	}

	public int GetAttackRange_MAX() {
		int data;

		data = weaponData.range_MAX;

		return data;
	}

	public int GetWeaponCategory() {
		int data;

		data = weaponData.category;

		return data;
	}

	public int GetWeaponHitrate() {
		int data;

		data = weaponData.hitrate;

		return data;
	}

	public int GetWeaponP_Attack() {
		int data;

		data = weaponData.p_Attack;

		return data;
	}

	public int GetWeaponM_Attack() {
		int data;

		data = weaponData.m_Attack;

		return data;
	}

	public int GetWeaponMap_Land() {
		int data;

		data = weaponData.map_Land;

		return data;
	}

	public int GetWeaponMap_Water() {
		int data;

		data = weaponData.map_Water;

		return data;
	}

	public int GetWeaponMap_Sky() {
		int data;

		data = weaponData.map_Sky;

		return data;
	}

	public int GetWeaponMap_Indoor() {
		int data;

		data = weaponData.map_Indoor;

		return data;
	}



	public string GetWeaponName() {
		return weaponData.name;
	}

	public string GetWeaponAnimeFileName() {
		return weaponData.animeFileName;
	}

	public int GetAttackEffect(int unittype) {
		int data;

		data = weaponData.attackEffect[unittype];

		// スキルによるステータス加算
		data += GetSkillAttackEffect(unittype);

		return data;
	}

	/// <summary>
	/// Returns 1 when battle speed is not negative and the distance lies within the weapon's range,
	/// ends included; range 1 to 2 gives 1 at distance 2 and 0 at distance 3.
	/// </summary>
	public int CalcUnitAttackReach(UnitCTRL unitB) {
		int ret;
		int d;
		int min,max;

		d = unitManager.CalcUnitDistance(unitManager.GetUnitCTRL(unitWork.unitCTRLIndex),unitB);

		min = GetAttackRange_MIN();
		max = GetAttackRange_MAX();

		ret = 0;
		if ( GetBattleSpeed() >= 0 && min <= d && max >= d ) {
			ret = 1;
		}
		return ret;
	}

	public int CalcUnitDistance(int unitB) {
		return unitManager.CalcUnitDistance(unitWork.unitCTRLIndex,unitB);
	}
	public int CalcUnitDistance(UnitCTRL unitB) {
		return unitManager.CalcUnitDistance(unitManager.GetUnitCTRL(unitWork.unitCTRLIndex),unitB);
	}
	/// <summary>
	/// Distance is the sum of the X and Y differences, e.g. from (3,4) to (6,2) it is 3 + 2 = 5.
	/// </summary>
	public int CalcMapDistance(int posx,int posy) {
		int ret;
		int my_x,my_y;
		int dx,dy;

		my_x = GetMapPosX();
		my_y = GetMapPosY();

		dx = posx;
		dy = posy;

		ret = 0;
		if ( my_x > dx ) {
			ret = my_x - dx;
		}
		else {
			ret = dx - my_x;
		}

		if ( my_y > dy ) {
			ret += my_y - dy;
		}
		else {
			ret += dy - my_y;
		}

		return ret;
	}

	/// <summary>
	/// Marks the slot empty with state -1 and clears every field and data reference; stat, name and
	/// display calls must wait for SetUnit or ReSetUnit_Load. Level is 0 here, while SetUnit starts
	/// from 1.
	/// </summary>
	public void UnitInitialize() {

		unitWork.state = -1;
		unitWork.playerType = 0;
		unitWork.commandType = 0;
		unitWork.visibility = 0;
		unitWork.moveState = 0;
		unitWork.mapDirection = 0;
		unitWork.mapPosX = 0;
		unitWork.mapPosY = 0;
		unitWork.Level = 0;
		unitWork.exp = 0;
		unitWork.HP = 0;
		unitWork.MP = 0;
		unitWork.classPoint = 0;
		unitWork.killCount = 0;
		unitWork.withdraw = 0;
		unitWork.mercenaryRest = 0;
		unitWork.unitCTRLIndex = 0;
		unitWork.classIndex = 0;
		unitWork.charactorIndex = 0;
		unitWork.weaponIndex = 0;
		unitWork.stageKillCount = 0;
		unitWork.stageMoney = 0;
		unitWork.information = 0;
		unitWork.talkID = -1;
		unitWork.scriptColor = -1;
		unitWork.scriptIgnore = 0;
		unitWork.scriptPAD0 = 0;
		unitWork.playerTypeBackup = -1;
		unitWork.AI_number = 0;
		unitWork.AI_TargetUnit = 0;
		unitWork.AI_PosX = 0;
		unitWork.AI_PosY = 0;
		unitWork.AI_Turn = 0;
		unitWork.AI_Data0 = 0;
		unitWork.AI_Data1 = 0;
		unitWork.AI_Data2 = 0;
		unitWork.mercenaryCount = 0;
		unitWork.mercenaryID = -1;
		unitWork.mercenaryWork1 = 0;
		unitWork.mercenaryWork2 = 0;
		unitWork.classFlag = 0;
		unitWork.mercenaryFlag1 = 0;
		unitWork.mercenaryFlag2 = 0;
		unitWork.magicFlag1 = 0;
		unitWork.magicFlag2 = 0;
		unitWork.skillFlag1 = 0;
		unitWork.skillFlag2 = 0;
		unitWork.magicBuf = new short[16];
		unitWork.magicBufTime = new short[16];
		unitWork.itemEquip = new short[3];
		unitWork.memberList = new short[8];
		unitWork.skillSelect = new short[2];

		unitObject = null;
		unitGraphics = null;
		classData = null;
		charactorData = null;
		weaponData = null;

		int i;

		for ( i = 0 ; i < 16 ; i++ ) {
			unitWork.magicBuf[i] = -1;
		}
		for ( i = 0 ; i < 16 ; i++ ) {
			unitWork.magicBufTime[i] = -1;
		}
		for ( i = 0 ; i < 3 ; i++ ) {
			unitWork.itemEquip[i] = -1;
		}
		for ( i = 0 ; i < 8 ; i++ ) {
			unitWork.memberList[i] = -1;
		}
		for ( i = 0 ; i < 2 ; i++ ) {
			unitWork.skillSelect[i] = -1;
		}
	}


	/// <summary>
	/// Must be called before anything else: it binds the manager, creates an empty UnitWork and
	/// fetches the level table.
	/// </summary>
	public void Initialize(UnitManager unitmanager) {

		unitManager = unitmanager;

		unitWork = new UnitWork();

		leveldata = unitManager.GetLevelUpdata();

		selectLanguage = 0;

	}


	void Awake () {
	}

	void Start () {
	}

	void myUpdate () {
	}
}
