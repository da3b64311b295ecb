using System;
using System.IO;
using System.Linq;
using Xunit;

/// Fights on the map (issue 8): attack and magic from the player's start, the battle rules they rest on.
[Collection("engine")]
public class BattleTests
{
	static readonly string Examples = Path.Combine(AppContext.BaseDirectory, "../../../../../examples/battle/");

	// Plays a key script (player syntax) through the test driver; stops before the line starting with `until`.
	static GameRun Play(string file, string until = null)
	{
		var run = new GameRun(-1);
		foreach (string raw in File.ReadLines(Examples + file))
		{
			string line = raw.Split('#')[0].Trim();
			if (until != null && raw.Contains(until)) break;
			if (line.Length == 0 || line == "screen") continue;
			string[] w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
			if (w[0] == "wait") run.Wait(int.Parse(w[1])); else run.Press(w);
		}
		return run;
	}

	// the living unit of a character (charactorData row), or null
	static UnitCTRL Unit(GameRun run, int chara) => run.Game.unitManager.unitCTRL.FirstOrDefault(u => u != null && u.GetState() == 1 && u.GetCharactorDataNumber() == chara);

	[Fact]
	public void AttackKillsTheSkeletonAndLevelsLedinUp()
	{
		var run = Play("attack.txt");
		UnitCTRL ledin = Unit(run, 4);
		Assert.Null(Unit(run, 14));	// the skeleton is gone
		Assert.Equal(2, ledin.GetLevel());
		Assert.Equal(100, ledin.GetExp());
		Assert.Equal(1, ledin.GetKillCount());
		Assert.Equal(5000 + 300, StWork.gameSystemWork.money);	// class money of the skeleton
		run.NoExceptions();
	}

	[Fact]
	public void HealCostsMpAndGivesExp()
	{
		var run = Play("magic.txt");
		UnitCTRL chris = Unit(run, 5);
		Assert.Equal(70 - 8, chris.GetMP());
		Assert.Equal(22, chris.GetExp());
		Assert.Equal(3, chris.GetMoveState());	// acted
		run.NoExceptions();
	}

	[Fact]
	public void DamageHitTerrainAndMpRules()
	{
		var run = Play("attack.txt", "Ledin: command window");
		MapMain map = run.Game.mapMainCTRL;
		BattleSceneManager bm = map.battleSceneManager;
		UnitCTRL ledin = Unit(run, 4), skeleton = Unit(run, 14), chris = Unit(run, 5);
		ledin.SetMapPos(14, 23);
		var info = map.mapInfo;
		// attack = (pAtk*weaponP/100 + mAtk*weaponM/100) * 1.4; sword vs a monster: affinity from the weapon row
		int atk = (int)(((ledin.GetP_Attack(1) * ledin.GetWeaponP_Attack()) / 100 + (ledin.GetM_Attack(1) * ledin.GetWeaponM_Attack()) / 100) * 1.4f);
		atk = atk * ledin.GetAttackEffect(skeleton.GetUnitType()) / 100;
		Assert.Equal(atk, bm.CalcAttack(ledin, skeleton));
		// defence = pDef * 0.7 (+ terrain %): Ledin's DF 25 -> 17 on the road, 17 + 20% = 20 in the forest
		Assert.Equal(25, ledin.GetP_Defense(1));
		Assert.Equal(17, bm.CalcDefense(skeleton, ledin, info));
		var road = info.mapData[23, 14];
		info.mapData[23, 14] = StWork.mapAttribute[2];	// forest: defence +20, hit -10
		Assert.Equal(20, bm.CalcDefense(skeleton, ledin, info));
		// hit = (dex + 30) -10% in the forest - (agi * 0.9 - 30)
		int dex = ledin.GetDexterity(1) + 30, agi = (int)(skeleton.GetAgility(1) * 0.9f) - 30;
		Assert.Equal(dex + dex * -10 / 100 - agi, bm.CalcHitRate(ledin, skeleton, info));
		info.mapData[23, 14] = road;
		Assert.Equal(dex - agi, bm.CalcHitRate(ledin, skeleton, info));
		// the preview (mode 2, no random): the commander strikes 10 times at full HP, damage per strike / 10
		var scene = bm.MakeBattleSceneInfo(ledin, skeleton, info, 0, 0, 0, 2);
		int perStrike = bm.CalcAttack(ledin, skeleton) - bm.CalcDefense(ledin, skeleton, info);
		Assert.Equal(Math.Min(skeleton.GetHP(), perStrike * 10 / 10), Math.Min(skeleton.GetHP(), scene.totalDamage[0]));
		// MP: Heal costs 8; refused below that
		int heal = 1;	// magicData row 1
		Assert.Equal(8, run.Game.unitManager.GetMagicData(heal).MP);
		Assert.Equal(1, map.CheckMagicUse(chris, heal));
		chris.AddMP(-(chris.GetMP() - 7));
		Assert.Equal(7, chris.GetMP());
		Assert.NotEqual(1, map.CheckMagicUse(chris, heal));
		run.NoExceptions();
	}
}
