/*
 * Keeps global game state in static fields: map data, save data, add-on content ids, the current
 * GameSystemWork and the helpers built on it. Money, the 64-entry random pool and the scenario and
 * event flag bitsets all live in gameSystemWork, so SetGameSystemWork must have supplied it before
 * those methods run.
 */
using UnityEngine;

internal static class StWork
{
	public static int ADDCONTENTS_NUM_0_DUMMY;
	public static int ADDCONTENTS_NUM_1_FAST = 1;
	public static int ADDCONTENTS_NUM_2_URUSHI = 2;
	public static int ADDCONTENTS_NUM_2_RENROVIK = ADDCONTENTS_NUM_2_URUSHI;	// 同じ追加コンテンツ (絵は charactor_renrovik/ にある)
	public static int ADDCONTENTS_NUM_3_BGM_SFC = 3;
	public static int ADDCONTENTS_NUM_4_BGM_SS = 4;
	public static int ADDCONTENTS_NUM_5_BGM_PS = 5;
	public static int ADDCONTENTS_NUM_6_BGM_MD = 6;
	public static int ADDCONTENTS_NUM_7_BGM_PCE = 7;
	public static int ADDCONTENTS_NUM_8_TAIKEN = 8;

	public static int selectLanguage;
	public static short[,] mapTerrainData;
	public static byte[,] mapHeightData;
	public static byte[,] mapBGData;
	public static int mapTerrainDataCount;
	public static GameCommon.MapAttribute[] mapAttribute;
	public static int mapAttributeCount;
	public static AssetBundlesCTRL assetBundlesCTRL;
	public static AssetBundle spriteStudioAnimeAB;
	public static GameCommon.SystemBackupData systemSaveData;
	public static GameCommon.GameSystemWork gameSystemWork;
	public static PS4_NetworkSub Ps4_netsub;
	public static PS4_Trophy Ps4_trophy;
	public static AddContentCheck addContentCTRL;

	/// <summary>
	/// Returns 1 unless the chosen slot's flag is 0. gameSelect 1 reads the L1 tables and any other
	/// value reads the L2 tables; a negative index checks Continue slot 0 instead of a Headder
	/// slot.
	/// </summary>
	public static int CheckSaveDataLoad(int index)
	{
		int result = 1;
		if (gameSystemWork.gameSelect == 1)
		{
			if (index <= -1)
			{
				if (systemSaveData.L1_Continue[0].flag == 0)
				{
					result = 0;
				}
			}
			else if (systemSaveData.L1_Headder[index].flag == 0)
			{
				result = 0;
			}
		}
		else if (index <= -1)
		{
			if (systemSaveData.L2_Continue[0].flag == 0)
			{
				result = 0;
			}
		}
		else if (systemSaveData.L2_Headder[index].flag == 0)
		{
			result = 0;
		}
		return result;
	}

	public static void SetGameSystemWork(GameCommon.GameSystemWork work)
	{
		gameSystemWork = work;
	}

	public static void AddMoney(int data)
	{
		// Clamps money to the range 0 to 9,999,999: 9,999,000 plus 5,000 gives 9,999,999.
		gameSystemWork.money += data;
		if (gameSystemWork.money >= 10000000)
		{
			gameSystemWork.money = 9999999;
		}
		if (gameSystemWork.money < 0)
		{
			gameSystemWork.money = 0;
		}
	}

	/// <summary>
	/// A flag of 0 or more peeks ahead without consuming: index 62 with flag 5 reads slot 67 mod 64
	/// = 3. A negative flag returns the current slot, refills it with a new value from 0 to 99, and
	/// advances the index, wrapping at 64.
	/// </summary>
	public static int GetRandom(int flag)
	{
		int result;
		if (flag >= 0)
		{
			int num = gameSystemWork.randomIndex + flag;
			if (num >= 64)
			{
				num %= 64;
			}
			result = gameSystemWork.randomPattern[num];
		}
		else
		{
			result = gameSystemWork.randomPattern[gameSystemWork.randomIndex];
			gameSystemWork.randomPattern[gameSystemWork.randomIndex] = (short)Random.Range(0, 100);
			gameSystemWork.randomIndex++;
			if (gameSystemWork.randomIndex >= 64)
			{
				gameSystemWork.randomIndex = 0;
			}
		}
		return result;
	}

	public static void ResetRandom()
	{
		gameSystemWork.randomIndex = 0;
		for (int i = 0; i < 64; i++)
		{
			gameSystemWork.randomPattern[i] = (short)Random.Range(0, 100);
		}
	}

	public static void ClearStageStartFlag()
	{
		// The loops zero event words 0 to 39 and scenario words 0 to 31. Flags 992 to 999 sit in
		// scenario word 32 (992 / 31 = 32), so they need the explicit clears, and scenarioFlag
		// must have at least 33 words.
		for (int i = 0; i < 40; i++)
		{
			gameSystemWork.eventFlag[i] = 0;
		}
		for (int i = 0; i < 32; i++)
		{
			gameSystemWork.scenarioFlag[i] = 0;
		}
		for (int i = 0; i < 10; i++)
		{
			DelScenarioFlag(990 + i);
		}
	}

	/// <summary>
	/// Each int holds 31 flags, so the sign bit is never used: flag 100 is word 3, bit 7.
	/// </summary>
	public static int GetScenarioFlag(int flagnumber)
	{
		int num;
		int num2 = flagnumber % 31;
		int num3 = flagnumber / 31;
		num = (gameSystemWork.scenarioFlag[num3] >> num2) & 1;
		return num;
	}

	public static void SetScenarioFlag(int flagnumber)
	{
		int num;
		int num2 = flagnumber % 31;
		int num3 = flagnumber / 31;
		num = gameSystemWork.scenarioFlag[num3] | (1 << num2);
		gameSystemWork.scenarioFlag[num3] = num;
	}

	public static void DelScenarioFlag(int flagnumber)
	{
		int num;
		int num2 = flagnumber % 31;
		int num3 = flagnumber / 31;
		// The mask clears the flag's bit and also bit 31, which SetScenarioFlag never sets.
		num = int.MaxValue ^ (1 << num2);
		int num4 = gameSystemWork.scenarioFlag[num3] & num;
		gameSystemWork.scenarioFlag[num3] = num4;
	}

	/// <summary>
	/// Event flags use the same 31-per-word layout as scenario flags.
	/// </summary>
	public static int GetEventFlag(int flagnumber)
	{
		int num;
		int num2 = flagnumber % 31;
		int num3 = flagnumber / 31;
		num = (gameSystemWork.eventFlag[num3] >> num2) & 1;
		return num;
	}

	public static void SetEventFlag(int flagnumber)
	{
		int num;
		int num2 = flagnumber % 31;
		int num3 = flagnumber / 31;
		num = gameSystemWork.eventFlag[num3] | (1 << num2);
		gameSystemWork.eventFlag[num3] = num;
	}

	public static void DelEventFlag(int flagnumber)
	{
		int num;
		int num2 = flagnumber % 31;
		int num3 = flagnumber / 31;
		num = int.MaxValue ^ (1 << num2);
		int num4 = gameSystemWork.eventFlag[num3] & num;
		gameSystemWork.eventFlag[num3] = num4;
	}
}
