/*
 * Map-screen helpers for one partial of MapMain: they play and expire map effects, build
 * command-window flag sets, ordered unit lists and a cycling unit cursor, show or clear
 * battle-preview info on units, and compute EXP and money rewards. CheckPhaseRecover prepares a
 * recovery magic scene that SetMagicEffectToUnit later applies; the per-unit move-range grids in
 * enemyTileWork are merged, drawn, deleted or rebuilt. Shared state includes unitList,
 * selectedUnitCTRL, battleSceneInfo, magicSceneInfo, playerShortCutSortIndex and the 160-slot
 * enemyTileWork array, which is indexed by unit CTRL index. Some methods read fields that earlier
 * calls set, so call order matters.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public partial class MapMain : MonoBehaviour
{
	public void SetMapEffect(int animeNumber, int posx, int posy, int posz)
	{
		// Converts map coordinates to a position under mapScreenOBJ by shifting x by +60 and
		// negating y with an extra -180; for example, (100, 40) becomes (160, -220).
		this.effectManager.PlayEffect(animeNumber, new Vector3((float)(posx + 60), (float)(-posy - 180), (float)posz), this.mapScreenOBJ, 0, 0);
	}

	/// <summary>
	/// Advances every live effect, then drops finished ones, and returns how many effects remain.
	/// mapEffectOBJList and mapEffectSSPList are parallel lists and must always be changed
	/// together.
	/// </summary>
	public int PlayMapEffect()
	{
		// count is taken before any removal. Each pass removes at most one item, so index 0 can
		// never run past the end.
		int count = this.mapEffectSSPList.Count;
		for (int i = 0; i < count; i++)
		{
			this.mapEffectSSPList[i].SSP_myLateUpdate();
		}
		for (int i = 0; i < count; i++)
		{
			// Only element 0 is checked on each pass. A finished effect behind one that is still
			// playing stays in the list until everything ahead of it has finished.
			if (!this.mapEffectSSPList[0].SSP_GetStatePlay())
			{
				UnityEngine.Object.Destroy(this.mapEffectOBJList[0]);
				this.mapEffectOBJList.RemoveAt(0);
				this.mapEffectSSPList.RemoveAt(0);
			}
		}
		return this.mapEffectOBJList.Count;
	}

	/// <summary>
	/// Returns a bit set built from 1, 2, 4, 8, 16 and 32. It returns 0 for a unit whose state is
	/// not 1 or which is not visible. For example, move state 0 with attack targets, magic,
	/// members, category 0 and bootOption not 99 gives 33+2+4+8+16 = 63.
	/// </summary>
	public int MakeCommandWindowFlag(int player, UnitCTRL unitctrl, GameCommon.MapInfo mapInfo)
	{
		int num = 0;
		if (unitctrl.GetState() != 1)
		{
			return num;
		}
		if (unitctrl.GetVisibility() <= 0)
		{
			return num;
		}
		int num2 = unitctrl.GetMoveState();
		int playerType = unitctrl.GetPlayerType();
		// A non-zero player type or an active magic effect 0 or 2 forces the state-3 branch,
		// whatever the actual move state is.
		if (playerType != 0)
		{
			num2 = 3;
		}
		int num3 = 0;
		num3 += unitctrl.GetMagicEffect(0);
		num3 += unitctrl.GetMagicEffect(2);
		if (num3 != 0)
		{
			num2 = 3;
		}
		if (num2 != 0)
		{
			if (num2 != 1)
			{
				if (num2 != 2)
				{
					if (num2 == 3)
					{
						int unitCategory = unitctrl.GetUnitCategory();
						if (unitCategory == 0)
						{
							if (StDebug.bootOption != 99)
							{
								num += 16;
							}
							if (num3 == 0)
							{
								// Adds 8 only when the unit has no effect 0/2, has at least one
								// member, and has player type 0.
								unitCategory = unitctrl.GetUnitMemberCount();
								if (unitCategory >= 1)
								{
									if (playerType == 0)
									{
										num += 8;
									}
								}
							}
						}
					}
					else if (num2 == 4)
					{
						int unitCategory = unitctrl.GetUnitCategory();
						if (unitCategory == 0 && StDebug.bootOption != 99)
						{
							num += 16;
						}
					}
				}
				else
				{
					// Move state 2 sets 32, and adds 2 if at least one attack target exists.
					num = 32;
					List<UnitCTRL> list = this.unitManager.MakeAttackUnitList(unitctrl, mapInfo, this.gameLogic.GetFmap());
					Debug.Log(string.Concat(new object[]
					{
					"[ ★★★ MakeCommandWindowFlag : state 2 : count=",
					list.Count,
					" / min=",
					unitctrl.GetAttackRange_MIN(),
					" / max=",
					unitctrl.GetAttackRange_MAX()
					}));
					if (list.Count >= 1)
					{
						num += 2;
					}
				}
			}
			else
			{
				// Move state 1 gives exactly 32, with no extra bits.
				num = 32;
			}
		}
		else
		{
			// Move state 0 starts from 33. It adds 2 for attack targets, 4 for known magic, 8 for
			// members, and 16 for category 0; the 4 and 16 bits are withheld when bootOption is
			// 99.
			num = 33;
			List<UnitCTRL> list = this.unitManager.MakeAttackUnitList(unitctrl, mapInfo, this.gameLogic.GetFmap());
			if (list.Count >= 1)
			{
				num += 2;
			}
			if (StDebug.bootOption != 99)
			{
				int magicCount = unitctrl.GetMagicCount();
				if (magicCount >= 1)
				{
					num += 4;
				}
			}
			int unitCategory = unitctrl.GetUnitCategory();
			if (unitCategory == 0)
			{
				num3 = unitctrl.GetUnitMemberCount();
				if (num3 >= 1)
				{
					num += 8;
				}
				if (StDebug.bootOption != 99)
				{
					num += 16;
				}
			}
			Debug.Log(string.Concat(new object[]
			{
				"[ ★★★ MakeCommandWindowFlag : state 0 / count=",
				list.Count,
				" / min=",
				unitctrl.GetAttackRange_MIN(),
				" / max=",
				unitctrl.GetAttackRange_MAX()
			}));
		}
		Debug.Log("[MakeCommandWindowFlag] flag = " + num);
		return num;
	}

	/// <summary>
	/// Collects visible units of category 0. Modes 4 and 5 filter by player type and keep unitList
	/// order. Modes 0 to 3 insertion-sort the units in descending order of HP, move range, physical
	/// attack or level.
	/// </summary>
	public List<UnitCTRL> MakeUnitSearchList(int mode)
	{
		List<UnitCTRL> list = new List<UnitCTRL>();
		for (int i = 0; i < this.unitList.Count; i++)
		{
			int visibility = this.unitList[i].GetVisibility();
			if (visibility != 0)
			{
				visibility = this.unitList[i].GetUnitCategory();
				if (visibility == 0)
				{
					// The default insertion point is the end of the list, so modes 4 and 5 simply
					// append.
					int num = list.Count;
					if (mode == 4 || mode == 5)
					{
						visibility = this.unitList[i].GetPlayerType();
						if (mode == 4 && (visibility == 2 || visibility == 3))
						{
							continue;
						}
						if (mode == 5 && (visibility == 0 || visibility == 1))
						{
							continue;
						}
					}
					else
					{
						visibility = 0;
						if (mode == 0)
						{
							visibility = this.unitList[i].GetHP();
						}
						if (mode == 1)
						{
							visibility = this.unitList[i].GetMoveRange(1);
						}
						if (mode == 2)
						{
							visibility = this.unitList[i].GetP_Attack(1);
						}
						if (mode == 3)
						{
							visibility = this.unitList[i].GetLevel();
						}
						// Finds the first entry whose key is smaller than the new key and inserts
						// before it. Equal keys keep their arrival order: HPs 50a, 80, 50c give
						// [80, 50a, 50c]. Any mode above 5 matches no test here, so each unit goes
						// to index 0 and the list ends up reversed.
						for (int j = 0; j < list.Count; j++)
						{
							if (mode == 0 && list[j].GetHP() >= visibility)
							{
								continue;
							}
							if (mode == 1 && list[j].GetMoveRange(1) >= visibility)
							{
								continue;
							}
							if (mode == 2 && list[j].GetP_Attack(1) >= visibility)
							{
								continue;
							}
							if (mode == 3 && list[j].GetLevel() >= visibility)
							{
								continue;
							}
							num = j;
							break;
						}
					}
					list.Insert(num, this.unitList[i]);
				}
			}
		}
		return list;
	}

	/// <summary>
	/// Steps a shared cursor through candidate units and returns the chosen unit's index in
	/// unitList, or -1 when there is no candidate. keydata 1 moves backward; any other value moves
	/// forward.
	/// </summary>
	public int MakeUnitSkipList(int mode, int keydata)
	{
		int result = -1;
		List<int> list = new List<int>();
		// Pass 0 lists units whose player type is not 2 or 3, and pass 1 lists those whose type is
		// not 0 or 1. A type outside 0 to 3 passes both filters and is listed twice.
		for (int i = 0; i < 2; i++)
		{
			for (int j = 0; j < this.unitList.Count; j++)
			{
				int visibility = this.unitList[j].GetVisibility();
				if (visibility == 0)
				{
					continue;
				}
				// Mode 0 also limits the candidates to category-0 units with move state 0.
				if (mode == 0)
				{
					visibility = this.unitList[j].GetUnitCategory();
					if (visibility != 0)
					{
						continue;
					}
					visibility = this.unitList[j].GetMoveState();
					if (visibility != 0)
					{
						continue;
					}
				}
				visibility = this.unitList[j].GetPlayerType();
				if (i == 0)
				{
					if (visibility == 2 || visibility == 3)
					{
						continue;
					}
				}
				else if (visibility == 0 || visibility == 1)
				{
					continue;
				}
				list.Add(j);
			}
		}
		if (list.Count <= 0)
		{
			return result;
		}
		int count = list.Count;
		// A negative cursor is first reset to 0 and then stepped. Starting from -1 with count 3, a
		// forward step returns list[1] and a backward step wraps to list[2].
		if (this.playerShortCutSortIndex <= -1)
		{
			this.playerShortCutSortIndex = 0;
		}
		if (keydata == 1)
		{
			this.playerShortCutSortIndex--;
		}
		else
		{
			this.playerShortCutSortIndex++;
		}
		if (this.playerShortCutSortIndex <= -1)
		{
			this.playerShortCutSortIndex = count - 1;
		}
		// Also catches a cursor left too large after the list shrank. For example, cursor 5 with
		// count 3 goes to 6 or 4, and both reset to 0.
		if (this.playerShortCutSortIndex >= count)
		{
			this.playerShortCutSortIndex = 0;
		}
		result = list[this.playerShortCutSortIndex];
		return result;
	}

	/// <summary>
	/// Scans map cells where the grid data is positive. unitLocation is indexed [y, x] while
	/// GetCmapGridData takes (x, y). Each unit found whose CheckPlayerType result against
	/// selectunit is not 1 gets a match icon for selectunit's type.
	/// </summary>
	public void SetUnitMatchIconToUnitInfo(UnitCTRL selectunit)
	{
		for (int i = 0; i < this.mapInfo.mapSizeY; i++)
		{
			for (int j = 0; j < this.mapInfo.mapSizeX; j++)
			{
				if (this.gameLogic.GetCmapGridData(j, i) > 0)
				{
					int num = this.mapInfo.unitLocation[i, j];
					if (num > -1)
					{
						UnitCTRL unitCTRL = this.unitManager.GetUnitCTRL(num);
						if (selectunit.CheckPlayerType(unitCTRL) != 1)
						{
							unitCTRL.SetBattleInfoUnitMatchIcon(selectunit.GetUnitType(), 1);
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// Repeats the same scan as SetUnitMatchIconToUnitInfo, so it clears the same units only if the
	/// grid data and unit locations have not changed between the two calls.
	/// </summary>
	public void ClearUnitMatchIconToUnitInfo(UnitCTRL selectunit)
	{
		for (int i = 0; i < this.mapInfo.mapSizeY; i++)
		{
			for (int j = 0; j < this.mapInfo.mapSizeX; j++)
			{
				if (this.gameLogic.GetCmapGridData(j, i) > 0)
				{
					int num = this.mapInfo.unitLocation[i, j];
					if (num > -1)
					{
						UnitCTRL unitCTRL = this.unitManager.GetUnitCTRL(num);
						if (selectunit.CheckPlayerType(unitCTRL) != 1)
						{
							unitCTRL.ClearBattleInfoUnitMatchIcon();
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// With no argument, computes a battle preview for every unit against selectedUnitCTRL and sets
	/// each HP bar to HP minus totalDamage[0]; for example, 30 HP and 12 damage shows 18. The
	/// battleSceneInfo field keeps the last unit's result.
	/// </summary>
	public void SetBattleInfoToUnitInfo(UnitCTRL targetunit = null)
	{
		int mapViewPosX = this.mapViewCTRL.GetMapViewPosX();
		int mapViewPosY = this.mapViewCTRL.GetMapViewPosY();
		if (targetunit == null)
		{
			for (int i = 0; i < this.unitList.Count; i++)
			{
				this.battleSceneInfo = this.battleSceneManager.MakeBattleSceneInfo(this.selectedUnitCTRL, this.unitList[i], this.mapInfo, 0, mapViewPosX, mapViewPosY, 2);
				int hpvalue = this.unitList[i].GetHP() - this.battleSceneInfo.totalDamage[0];
				this.unitList[i].SetBattleInfoHPBar(hpvalue);
				this.unitList[i].SetBattleInfoUnitMatchIcon(this.selectedUnitCTRL.GetUnitType(), 1);
			}
		}
		else
		{
			// This branch does not use targetunit's own data. It reads totalDamage[1] from
			// whatever battleSceneInfo an earlier preview left behind, so that preview must have
			// run first.
			int hpvalue = this.selectedUnitCTRL.GetHP() - this.battleSceneInfo.totalDamage[1];
			this.selectedUnitCTRL.SetBattleInfoHPBar(hpvalue);
		}
	}

	public void ClearBattleInfoToUnitInfo(int mode = 0)
	{
		// Mode 0 clears every unit and dereferences selectedUnitCTRL without a null check. Other
		// modes clear only the selected unit's bar, and only if it exists.
		if (mode == 0)
		{
			for (int i = 0; i < this.unitList.Count; i++)
			{
				this.unitList[i].ClearBattleInfoHPBar();
				this.unitList[i].ClearBattleInfoUnitMatchIcon();
			}
			this.selectedUnitCTRL.ClearBattleInfoHPBar();
		}
		else if (this.selectedUnitCTRL != null)
		{
			this.selectedUnitCTRL.ClearBattleInfoHPBar();
		}
	}

	/// <summary>
	/// flag 0 returns EXP and any other flag returns money. A leader (category 0) adds half of each
	/// child's value, using integer division. For example, EXPSet 40 with children 30 and 25 gives
	/// 40+15+12 = 67.
	/// </summary>
	public int CheckUnitEXP(UnitCTRL playerunit, UnitCTRL unittmp, int flag)
	{
		int num;
		if (flag == 0)
		{
			num = unittmp.GetEXPSet();
			int unitCategory = unittmp.GetUnitCategory();
			int level;
			if (unitCategory == 0)
			{
				int unitMemberCount = unittmp.GetUnitMemberCount();
				for (unitCategory = 0; unitCategory < unitMemberCount; unitCategory++)
				{
					int unitChild = unittmp.GetUnitChild(unitCategory);
					UnitCTRL unitCTRL = this.unitManager.GetUnitCTRL(unitChild);
					int eXPSet = unitCTRL.GetEXPSet();
					num += eXPSet / 2;
				}
				level = unittmp.GetLevel();
			}
			else
			{
				// A non-leader is judged by its parent's level, not its own.
				level = unittmp.GetUnitCTRLParent().GetLevel();
			}
			unitCategory = playerunit.GetLevel();
			// The difference is the player's level minus the target's level. Each level the target
			// is above the player adds 10%, up to 200% at -10. Each level it is below removes 10%,
			// down to 10% at 9 or more. Example: 67 EXP at difference -3 gives 67*130/100 = 87.
			int num2 = unitCategory - level;
			if (num2 != 0)
			{
				int num3 = 100;
				if (num2 == -1)
				{
					num3 = 110;
				}
				if (num2 == -2)
				{
					num3 = 120;
				}
				if (num2 == -3)
				{
					num3 = 130;
				}
				if (num2 == -4)
				{
					num3 = 140;
				}
				if (num2 == -5)
				{
					num3 = 150;
				}
				if (num2 == -6)
				{
					num3 = 160;
				}
				if (num2 == -7)
				{
					num3 = 170;
				}
				if (num2 == -8)
				{
					num3 = 180;
				}
				if (num2 == -9)
				{
					num3 = 190;
				}
				if (num2 <= -10)
				{
					num3 = 200;
				}
				if (num2 == 1)
				{
					num3 = 90;
				}
				if (num2 == 2)
				{
					num3 = 80;
				}
				if (num2 == 3)
				{
					num3 = 70;
				}
				if (num2 == 4)
				{
					num3 = 60;
				}
				if (num2 == 5)
				{
					num3 = 50;
				}
				if (num2 == 6)
				{
					num3 = 40;
				}
				if (num2 == 7)
				{
					num3 = 30;
				}
				if (num2 == 8)
				{
					num3 = 20;
				}
				if (num2 == 9)
				{
					num3 = 10;
				}
				if (num2 >= 10)
				{
					num3 = 10;
				}
				num = num * num3 / 100;
				// The minimum of 1 applies only when levels differ; at equal levels the raw sum is
				// returned unchanged, even if it is 0.
				if (num <= 0)
				{
					num = 1;
				}
			}
		}
		else
		{
			num = unittmp.GetMoneySet();
			int unitCategory = unittmp.GetUnitCategory();
			if (unitCategory == 0)
			{
				int unitMemberCount = unittmp.GetUnitMemberCount();
				for (unitCategory = 0; unitCategory < unitMemberCount; unitCategory++)
				{
					int unitChild = unittmp.GetUnitChild(unitCategory);
					UnitCTRL unitCTRL = this.unitManager.GetUnitCTRL(unitChild);
					int moneySet = unitCTRL.GetMoneySet();
					num += moneySet / 2;
				}
				// Money is not level-scaled. A leader with skill-effect-16 bit 128 gains 20% more,
				// for example 50 becomes 60.
				if ((unittmp.GetSkillEffect(16) & 128) != 0)
				{
					num += num * 20 / 100;
				}
			}
		}
		return num;
	}

	/// <summary>
	/// Filters the given list in place and returns the same instance, keeping only category-0 units
	/// whose player type equals checkphase. It walks backward so that RemoveAt does not shift
	/// entries not yet visited.
	/// </summary>
	public List<UnitCTRL> MakePhaseRecover(int checkphase, List<UnitCTRL> tmplist)
	{
		int num = tmplist.Count - 1;
		while (num >= 0)
		{
			if (tmplist[num].GetPlayerType() != checkphase)
			{
				tmplist.RemoveAt(num);
				num--;
			}
			else if (tmplist[num].GetUnitCategory() != 0)
			{
				tmplist.RemoveAt(num);
				num--;
			}
			else
			{
				num--;
			}
		}
		return tmplist;
	}

	/// <summary>
	/// Works from the front of unittmplist and stops at the first leader that yields at least one
	/// unit to recover. Leaders that yield none are removed. The returned list starts with that
	/// leader, or is empty. The same call stores a magic-20 scene in magicSceneInfo.
	/// </summary>
	public List<UnitCTRL> CheckPhaseRecover(List<UnitCTRL> unittmplist, int mode)
	{
		List<UnitCTRL> list = new List<UnitCTRL>();
		int num = unittmplist.Count;
		int num2 = 1;
		int num3;
		Debug.Log("[ ★■■■■■■ CheckPhaseRecover ] Count=" + num);
		for (int i = 0; i < num; i++)
		{
			num3 = 0;
			if ((unittmplist[0].GetSkillEffect(16) & 8) != 0 || 
				(unittmplist[0].GetSkillEffect(16) & 16) != 0 || 
				(unittmplist[0].GetSkillEffect(16) & 32) != 0 || 
				(unittmplist[0].GetSkillEffect(16) & 64) != 0 || 
				unittmplist[0].GetMagicEffect(6) >= 1)
			{
				if ((unittmplist[0].GetSkillEffect(16) & 8) != 0 || 
					(unittmplist[0].GetSkillEffect(16) & 16) != 0 || 
					unittmplist[0].GetMagicEffect(6) >= 1)
				{
					if (unittmplist[0].GetHP() < unittmplist[0].GetHP_MAX(1))
					{
						num3++;
					}
				}
				// MP is restored here and now (20 for bit 64, otherwise 10), during the check
				// itself; the scene only marks MP with hitJudgment +2.
				if ((unittmplist[0].GetSkillEffect(16) & 32) != 0 || (unittmplist[0].GetSkillEffect(16) & 64) != 0)
				{
					if (unittmplist[0].GetMP() < unittmplist[0].GetMP_MAX(1))
					{
						if ((unittmplist[0].GetSkillEffect(16) & 64) != 0)
						{
							unittmplist[0].AddMP(20);
						}
						else
						{
							unittmplist[0].AddMP(10);
						}
						num3++;
					}
				}
				if (num3 != 0)
				{
					list.Add(unittmplist[0]);
				}
			}
			num3 = unittmplist[0].GetUnitMemberCount();
			for (int j = 0; j < num3; j++)
			{
				int num4 = unittmplist[0].GetUnitChild(j);
				int num5 = unittmplist[0].CalcUnitDistance(num4);
				UnitCTRL unitCTRL = this.unitManager.GetUnitCTRL(num4);
				int num6 = unitCTRL.GetMagicEffect(6);
				// A child qualifies if it is within distance num2 (1) of the leader or has magic
				// effect 6, and it is not at full HP.
				if (num5 > num2 && num6 <= 0)
				{
					continue;
				}
				Debug.Log(string.Concat(new object[]
				{
				"[ ★■■■■■■ CheckPhaseRecover ] unittmp.GetHP()=",
				unitCTRL.GetHP(),
				" / unittmp.GetHP_MAX()=",
				unitCTRL.GetHP_MAX(1)
				}));
				if (unitCTRL.GetHP() == unitCTRL.GetHP_MAX(1))
				{
					continue;
				}
				list.Add(unitCTRL);
			}
			if (list.Count >= 1)
			{
				break;
			}
			unittmplist.RemoveAt(0);
		}
		Debug.Log(string.Concat(new object[]
		{
		"[ ★■■■■■■ CheckPhaseRecover ] tmplist.Count=",
		list.Count,
		" / unittmplist.Count=",
		unittmplist.Count
		}));
		num3 = list.Count;
		if (num3 >= 1)
		{
			this.magicSceneInfo = this.battleSceneManager.MakeScenarioMagicSceneInfo(0, this.unitManager.GetMagicData(20), null, null);
			this.magicSceneInfo.targetUnit = list;
			this.magicSceneInfo.magicnumber = 20;
			this.magicSceneInfo.mapPosX = 0;
			this.magicSceneInfo.mapPosY = 0;
			this.magicSceneInfo.mapScreenX = 0f;
			this.magicSceneInfo.mapScreenY = 0f;
			for (int k = 0; k < num3; k++)
			{
				// totalDamage is negative for healing, and SetMagicEffectToUnit applies it as
				// AddHP(-damage). For example, a child with 80 max HP next to a parent with bit
				// 256 gets -(80*25)/100 = -20, which is +20 HP.
				this.magicSceneInfo.hitJudgment[k] = 0;
				this.magicSceneInfo.totalDamage[k] = 0;
				if (list[k].GetUnitCategory() != 0)
				{
					int num7 = unittmplist[0].CalcUnitDistance(list[k]);
					if (num7 <= num2)
					{
						this.magicSceneInfo.hitJudgment[k] = 1;
						int num8 = 20;
						if ((list[k].GetUnitCTRLParent().GetSkillEffect(16) & 256) != 0)
						{
							num8 += 5;
						}
						if ((list[k].GetUnitCTRLParent().GetSkillEffect(16) & 512) != 0)
						{
							num8 += 10;
						}
						this.magicSceneInfo.totalDamage[k] += -(list[k].GetHP_MAX(1) * num8) / 100;
					}
				}
				// The unit's own bits add more healing on top: bit 16 heals 30% of max HP, and bit
				// 8 alone heals 20%. Magic effect 6 then adds its own value as a percentage.
				if ((list[k].GetSkillEffect(16) & 8) != 0 || (list[k].GetSkillEffect(16) & 16) != 0)
				{
					if (list[k].GetHP() < list[k].GetHP_MAX(1))
					{
						this.magicSceneInfo.hitJudgment[k] = 1;
						if ((list[k].GetSkillEffect(16) & 16) != 0)
						{
							this.magicSceneInfo.totalDamage[k] += -(list[k].GetHP_MAX(1) * 30) / 100;
						}
						else
						{
							this.magicSceneInfo.totalDamage[k] += -(list[k].GetHP_MAX(1) * 20) / 100;
						}
					}
				}
				if (list[k].GetMagicEffect(6) >= 1 && list[k].GetHP() < list[k].GetHP_MAX(1))
				{
					int num9 = list[k].GetMagicEffect(6);
					if (num9 >= 1)
					{
						this.magicSceneInfo.hitJudgment[k] = 1;
						this.magicSceneInfo.totalDamage[k] += -(list[k].GetHP_MAX(1) * num9) / 100;
					}
				}
				if ((list[k].GetSkillEffect(16) & 32) != 0 || (list[k].GetSkillEffect(16) & 64) != 0)
				{
					if (list[k].GetMP() < list[k].GetMP_MAX(1))
					{
						this.magicSceneInfo.hitJudgment[k] += 2;
					}
				}
			}
		}
		return unittmplist;
	}

	/// <summary>
	/// flag picks the phase. 0 applies HP/MP changes and returns EXP, 1 returns money for defeated
	/// targets, 2 rolls hitJudgment for special effects, and 3 applies the effect with its duration
	/// to targets that were hit. Categories outside 0 to 8 change nothing in the switch.
	/// </summary>
	public int SetMagicEffectToUnit(GameCommon.MagicSceneInfo magicScene, int flag)
	{
		int result = 0;
		int count = magicScene.targetUnit.Count;
		switch (magicScene.magicdata.category)
		{
		case 0:
			if (flag == 0)
			{
				int i = 0;
				while (i < count)
				{
					magicScene.targetUnit[i].AddHP(-(magicScene.totalDamage[i]));
					magicScene.targetUnit[i].CheckUnitDead(0);
					i++;
				}
			}
			if (flag == 0 || flag == 1)
			{
				int j = 0;
				while (j < count)
				{
                    int stateMode = magicScene.targetUnit[j].GetState();
                    // Only targets in state 3 or 4 give a reward. A child is counted at its full
                    // value only while its parent is not also in state 3 or 4; the parent's
                    // CheckUnitEXP total already includes half of every child's value.
                    if (stateMode == 3 || stateMode == 4)
                    {
                        if (magicScene.targetUnit[j].GetUnitCategory() == 0)
                        {
                            result += this.CheckUnitEXP(magicScene.attackUnit, magicScene.targetUnit[j], flag);
                        }
                        else
                        {
                            stateMode = magicScene.targetUnit[j].GetUnitCTRLParent().GetState();
                            if (stateMode != 3 && stateMode != 4)
                            {
                                if (flag == 0)
                                {
                                    result += magicScene.targetUnit[j].GetEXPSet();
                                }
                                else
                                {
                                    result += magicScene.targetUnit[j].GetMoneySet();
                                }
                            }
                        }
                    }
                    j++;
				}
			}
			break;
		case 1:
			if (flag == 0)
			{
				for (int k = 0; k < count; k++)
				{
					magicScene.targetUnit[k].AddHP(-(magicScene.totalDamage[k]));
				}
				// Healing and support categories reward a fixed constant plus the spell's MP cost,
				// whatever happened to the targets.
				result = StData.MAGIC_EXP_CURE + magicScene.magicdata.MP;
			}
			break;
		case 2:
		case 3:
		case 4:
			if (flag == 0)
			{
				result = StData.MAGIC_EXP_BUFF + magicScene.magicdata.MP;
			}
			break;
		case 5:
			if (flag == 0)
			{
				for (int k = 0; k < count; k++)
				{
					magicScene.targetUnit[k].DeleteMagicEffectALL();
				}
				result = StData.MAGIC_EXP_BUFF + magicScene.magicdata.MP;
			}
			break;
		case 6:
			if (flag == 0)
			{
				for (int k = 0; k < count; k++)
				{
					magicScene.targetUnit[k].SetMoveState(0);
				}
				result = StData.MAGIC_EXP_BUFF + magicScene.magicdata.MP;
			}
			break;
		case 7:
			// Category 7 sets the reward for every flag, not only flag 0.
			result = StData.MAGIC_EXP_BUFF + magicScene.magicdata.MP;
			break;
		case 8:
			if (flag == 0)
			{
				int num = 0;
				// Drain: with attackPower 1 or more, HP moves from the targets to the attacker,
				// and a target is never left below 1 HP. Otherwise MP moves the same way. The
				// attacker gains the sum of totalDamage.
				if (magicScene.magicdata.attackPower >= 1)
				{
					for (int k = 0; k < count; k++)
					{
						if (magicScene.totalDamage[k] != 0)
						{
							num += magicScene.totalDamage[k];
							magicScene.targetUnit[k].AddHP(-(magicScene.totalDamage[k]));
							if (magicScene.targetUnit[k].GetHP() <= 0)
							{
								magicScene.targetUnit[k].SetHP(1);
							}
						}
					}
					magicScene.attackUnit.AddHP(num);
				}
				else
				{
					for (int k = 0; k < count; k++)
					{
						if (magicScene.totalDamage[k] != 0)
						{
							num += magicScene.totalDamage[k];
							magicScene.targetUnit[k].AddMP(-(magicScene.totalDamage[k]));
						}
					}
					magicScene.attackUnit.AddMP(num);
				}
				result = StData.MAGIC_EXP_CURE + magicScene.magicdata.MP;
			}
			break;
		case 9:
			break;
		}
		if (flag == 3 && magicScene.magicdata.specialEffect >= 0)
		{
			int num2 = magicScene.magicdata.effectTime;
			if (num2 == 0)
			{
				// An effectTime of 0 is stored as a duration of 99.
				num2 = 99;
			}
			for (int k = 0; k < count; k++)
			{
				if (magicScene.hitJudgment[k] > 0)
				{
					magicScene.targetUnit[k].SetMagicEffect(magicScene.magicnumber, num2);
				}
			}
		}
		if (flag == 2 && magicScene.magicdata.specialEffect >= 0)
		{
			int num3 = magicScene.attackUnit.GetM_Attack(1);
			for (int k = 0; k < count; k++)
			{
				magicScene.hitJudgment[k] = 0;
				int num4 = -1;
				int num5 = num4;
				int num6 = num4;
				int num7 = num4;
				int num8 = magicScene.targetUnit[k].GetM_Defense(1);
				int magicEffectProductionMode = magicScene.magicdata.specialEffect;
				switch (magicEffectProductionMode)
				{
				case 0:
				case 3:
					// Types 0 and 3 use a chance of 20 plus magic attack minus magic defense,
					// capped at 50; for example, 30 against 18 gives 32. A MagicRegist of 2 or
					// more drops the chance to 0.
					num6 = 20 + (num3 - num8);
					if (num6 > 50)
					{
						num6 = 50;
					}
					if (magicScene.targetUnit[k].GetMagicRegist() >= 2)
					{
						num6 = 0;
					}
					break;
				case 1:
				case 4:
					// Types 1 and 4 skip targets that already have magic effect 1 or 4 set to 1;
					// their hitJudgment stays 0 from the reset above. Otherwise the chance is 20,
					// moved by ±10 when the stat gap is at least 10, and it becomes 0 when
					// MagicRegist is 1 or more.
					num6 = magicScene.targetUnit[k].GetMagicEffect(1);
					if (num6 == 1)
					{
						continue;
					}
					num6 = magicScene.targetUnit[k].GetMagicEffect(4);
					if (num6 == 1)
					{
						continue;
					}
					num6 = 20;
					if (num3 - num8 >= 10)
					{
						num6 += 10;
					}
					if (num3 - num8 <= -10)
					{
						num6 -= 10;
					}
					if (magicScene.targetUnit[k].GetMagicRegist() >= 1)
					{
						num6 = 0;
					}
					break;
				default:
					num6 = 100;
					break;
				}
				if (num6 <= -1)
				{
					num6 = 0;
				}
				if (num6 >= 100)
				{
					num6 = 100;
				}
				// The chance is clamped to 0 to 100. A target is hit when chance plus the random
				// roll reaches 100; a chance of 0 never rolls.
				if (num6 >= 1)
				{
					num7 = StWork.GetRandom(-1);
					if (num6 + num7 >= 100)
					{
						num5 = 1;
					}
				}
				if (num5 > 0)
				{
					magicScene.hitJudgment[k] = 1;
				}
			}
		}
		if (flag == 0 && magicScene.attackUnit != null)
		{
			// Only player type 0 earns a reward. count is reused here to hold the level, and that
			// level is the parent's for a state-1 unit whose category is not 0.
			if (magicScene.attackUnit.GetPlayerType() != 0)
			{
				result = 0;
			}
			else
			{
				int state = magicScene.attackUnit.GetState();
				count = magicScene.attackUnit.GetUnitCategory();
				int level;
				if (state == 1 && count != 0)
				{
					UnitCTRL unitCTRL = this.unitManager.GetUnitCTRL(magicScene.attackUnit.GetUnitParent());
					count = unitCTRL.GetLevel();
				}
				else
				{
					count = magicScene.attackUnit.GetLevel();
				}
				// Non-attack magic is rescaled by the same level table as CheckUnitEXP, comparing
				// the caster's level with GetUnitLevelTOP. For example, 25 at a difference of -2
				// gives 30. Attack magic was already scaled for each target.
				if (magicScene.magicdata.category != 0)
				{
					state = this.unitManager.GetUnitLevelTOP(0, magicScene.attackUnit);
					int num9 = count - state;
					if (num9 != 0)
					{
						level = 100;
						if (num9 == -1)
						{
							level = 110;
						}
						if (num9 == -2)
						{
							level = 120;
						}
						if (num9 == -3)
						{
							level = 130;
						}
						if (num9 == -4)
						{
							level = 140;
						}
						if (num9 == -5)
						{
							level = 150;
						}
						if (num9 == -6)
						{
							level = 160;
						}
						if (num9 == -7)
						{
							level = 170;
						}
						if (num9 == -8)
						{
							level = 180;
						}
						if (num9 == -9)
						{
							level = 190;
						}
						if (num9 <= -10)
						{
							level = 200;
						}
						if (num9 == 1)
						{
							level = 90;
						}
						if (num9 == 2)
						{
							level = 80;
						}
						if (num9 == 3)
						{
							level = 70;
						}
						if (num9 == 4)
						{
							level = 60;
						}
						if (num9 == 5)
						{
							level = 50;
						}
						if (num9 == 6)
						{
							level = 40;
						}
						if (num9 == 7)
						{
							level = 30;
						}
						if (num9 == 8)
						{
							level = 20;
						}
						if (num9 == 9)
						{
							level = 10;
						}
						if (num9 >= 10)
						{
							level = 10;
						}
						result = result * level / 100;
						if (result <= 0)
						{
							result = 1;
						}
					}
				}
				// A caster at level 99 or higher earns nothing.
				if (count >= 99)
				{
					result = 0;
				}
			}
		}
		return result;
	}

	/// <summary>
	/// Looks at targets that still have a state above 0 but have HP below 1. flag 0 counts them.
	/// flag 2 counts only those whose character number equals charaID, or all of them when charaID
	/// is negative. Any other flag sums their money values.
	/// </summary>
	public int GetMagicDeadCount(GameCommon.MagicSceneInfo magicScene, int flag, int charaID)
	{
		int num = 0;
		int count = magicScene.targetUnit.Count;
		for (int i = 0; i < count; i++)
		{
			if (magicScene.targetUnit[i].GetState() > 0)
			{
				if (magicScene.targetUnit[i].GetHP() < 1)
				{
					if (flag == 0 || flag == 2)
					{
						if (flag == 2 && charaID >= 0)
						{
							int charactorDataNumber;
							// Children are identified by their parent's GetCharactorDataNumber,
							// and leaders by their own GetCharactorIndex.
							if (magicScene.targetUnit[i].GetUnitCategory() != 0)
							{
								int unitParent = magicScene.targetUnit[i].GetUnitParent();
								UnitCTRL unitCTRL = this.unitManager.GetUnitCTRL(unitParent);
								charactorDataNumber = unitCTRL.GetCharactorDataNumber();
							}
							else
							{
								charactorDataNumber = magicScene.targetUnit[i].GetCharactorIndex();
							}
							if (charaID != charactorDataNumber)
							{
								continue;
							}
						}
						num++;
					}
					else
					{
						num += magicScene.targetUnit[i].GetMoneySet();
					}
				}
			}
		}
		return num;
	}

	public int PlayBattleAnime(int scenemode, UnitCTRL attackUnit, UnitCTRL targetUnit, GameCommon.MapInfo mapInfo, GameCommon.BattleSceneInfo sceneInfo)
	{
		// Passes the call straight to battleScene and returns its status unchanged.
		int result = this.battleScene.PlayBattleAnime(scenemode, attackUnit, targetUnit, mapInfo, sceneInfo);
		return result;
	}

	public int PlayMagicAnime(int scenemode, GameCommon.MagicSceneInfo sceneInfo)
	{
		// Passes the call straight to magicScene and returns its status unchanged.
		int result = this.magicScene.PlayMagicAnime(scenemode, sceneInfo);
		return result;
	}

	/// <summary>
	/// Merges every stored range grid into one. The first non-null slot is copied whole, and later
	/// slots overwrite only their non-zero cells, so the higher slot wins where grids overlap. The
	/// merged grid is drawn, and then each stored unit's own cell is set.
	/// </summary>
	public void ChangeUnitMoveRange()
	{
		int[,] array = new int[this.mapInfo.mapSizeY, this.mapInfo.mapSizeX];
		int num = 0;
		for (int i = 0; i < 160; i++)
		{
			if (this.enemyTileWork[i] != null)
			{
				if (num == 0)
				{
					// Array.Copy on two-dimensional arrays copies element by element in row-major
					// order, so each stored grid must match the current map size.
					Array.Copy(this.enemyTileWork[i], array, this.enemyTileWork[i].Length);
					num++;
				}
				else
				{
					int[,] array2 = this.enemyTileWork[i];
					for (int j = 0; j < this.mapInfo.mapSizeY; j++)
					{
						for (int k = 0; k < this.mapInfo.mapSizeX; k++)
						{
							if (array2[j, k] != 0)
							{
								array[j, k] = array2[j, k];
							}
						}
					}
				}
			}
		}
		this.mapViewCTRL.SetTileFromFlagMap(5, 6, this.mapInfo.mapSizeX, this.mapInfo.mapSizeY, array, 1);
		for (int i = 0; i < 160; i++)
		{
			if (this.enemyTileWork[i] != null)
			{
				int mappx = this.unitManager.GetUnitCTRL(i).GetMapPosX();
				int mappy = this.unitManager.GetUnitCTRL(i).GetMapPosY();
				this.mapViewCTRL.SetTileMap(5, 9, mappx, mappy);
			}
		}
	}

	/// <summary>
	/// Returns 1 only if the unit's own slot held a grid. A null unit or an index outside 0 to 159
	/// returns 0 and changes nothing. Bit 2 of flag also clears the slots of a leader's children,
	/// and bit 1 redraws the merged range.
	/// </summary>
	public int DeleteUnitMoveRange(UnitCTRL tmpunit, int flag = 0)
	{
		if (tmpunit == null)
		{
			return 0;
		}
		int unitCTRLIndex = tmpunit.GetUnitCTRLIndex();
		int result;
		if (unitCTRLIndex <= -1 || unitCTRLIndex >= 160)
		{
			result = 0;
		}
		else
		{
			if (this.enemyTileWork[unitCTRLIndex] != null)
			{
				this.enemyTileWork[unitCTRLIndex] = null;
				result = 1;
			}
			else
			{
				result = 0;
			}
			if ((flag & 2) != 0 && tmpunit.GetUnitCategory() == 0)
			{
				int unitMemberCount = tmpunit.GetUnitMemberCount();
				for (int i = 0; i < unitMemberCount; i++)
				{
					unitCTRLIndex = tmpunit.GetUnitChild(i);
					if (unitCTRLIndex <= -1 || unitCTRLIndex >= 160)
					{
						continue;
					}
					this.enemyTileWork[unitCTRLIndex] = null;
				}
			}
			if ((flag & 1) != 0)
			{
				this.ChangeUnitMoveRange();
			}
		}
		return result;
	}

	/// <summary>
	/// Counts how many of the 160 slots currently hold a grid.
	/// </summary>
	public int GetUnitMoveRangeCount()
	{
		int num = 0;
		for (int i = 0; i < 160; i++)
		{
			if (this.enemyTileWork[i] != null)
			{
				num++;
			}
		}
		return num;
	}

	/// <summary>
	/// For each stored grid, drops it if its unit is no longer in state 1, and otherwise rebuilds
	/// it by deleting the grid without a redraw and calling SetUnitMoveRange.
	/// </summary>
	public void ReSetUnitMoveRange(UnitCTRL tmpunit)
	{
		for (int i = 0; i < 160; i++)
		{
			if (this.enemyTileWork[i] != null)
			{
				if (this.unitManager.GetUnitCTRL(i).GetState() != 1)
				{
					this.enemyTileWork[i] = null;
				}
				else
				{
					this.DeleteUnitMoveRange(this.unitManager.GetUnitCTRL(i), 0);
					this.SetUnitMoveRange(this.unitManager.GetUnitCTRL(i), 0, 2);
				}
			}
		}
	}
}
