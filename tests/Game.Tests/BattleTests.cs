using System;
using System.IO;
using System.Linq;
using Xunit;

/// Fights on the map: attack and magic from the player's start, the battle rules they rest on.
[Collection("engine")]
public class BattleTests
{
	/// <summary>
	/// Five levels up from the bin/&lt;configuration&gt;/&lt;framework&gt; output below
	/// tests/Game.Tests. Another build depth breaks every test here.
	/// </summary>
	static readonly string Examples = Path.Combine(AppContext.BaseDirectory, "../../../../../examples/battle/");

	// Plays a key script (player syntax) through the test driver; stops before the line starting with `until`.
	static GameRun Play(string file, string until = null)
	{
		var run = new GameRun(-1);
		foreach (string raw in File.ReadLines(Examples + file))
		{
			string line = raw.Split('#')[0].Trim();
			// This is matched against the raw line, comment included, and before blank lines are
			// skipped. A `#` comment alone can therefore mark the stop.
			if (until != null && raw.Contains(until)) break;
			if (line.Length == 0 || line == "screen") continue;
			string[] w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
			// A "wait" line needs a number as its second word. Any other line is pressed as it
			// stands.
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
	public void DamageHitAndTerrainRules()
	{
		var run = Play("attack.txt", "Ledin: command window");
		MapMain map = run.Game.mapMainCTRL;
		BattleSceneManager bm = map.battleSceneManager;
		UnitCTRL ledin = Unit(run, 4), skeleton = Unit(run, 14);
		ledin.SetMapPos(14, 23);
		var info = map.mapInfo;
		// attack = (pAtk*weaponP/100 + mAtk*weaponM/100) * 1.4; sword vs a monster: affinity from the weapon row
		int atk = (int)(((ledin.GetP_Attack(1) * ledin.GetWeaponP_Attack()) / 100 + (ledin.GetM_Attack(1) * ledin.GetWeaponM_Attack()) / 100) * 1.4f);
		// Integer steps truncate in order: each term /100, then ×1.4, then the affinity
		// percentage.
		atk = atk * ledin.GetAttackEffect(skeleton.GetUnitType()) / 100;
		Assert.Equal(atk, bm.CalcAttack(ledin, skeleton));
		// defence = pDef * 0.7 (+ terrain %): Ledin's DF 25 -> 17 on the road, 17 + 20% = 20 in the forest
		Assert.Equal(25, ledin.GetP_Defense(1));
		Assert.Equal(17, bm.CalcDefense(skeleton, ledin, info));
		// mapData is indexed [y, x], so map position (14, 23) is mapData[23, 14].
		var road = info.mapData[23, 14];
		info.mapData[23, 14] = StWork.mapAttribute[2];	// forest: defence +20, hit -10
		Assert.Equal(20, bm.CalcDefense(skeleton, ledin, info));
		// hit = (dex + 30) -10% in the forest - (agi * 0.9 - 30)
		int dex = ledin.GetDexterity(1) + 30, agi = (int)(skeleton.GetAgility(1) * 0.9f) - 30;
		// C# division truncates toward zero. For example, dex 45 gives 45 * -10 / 100 = -4.
		Assert.Equal(dex + dex * -10 / 100 - agi, bm.CalcHitRate(ledin, skeleton, info));
		// The road tile is restored so that later checks and the run see the original map.
		info.mapData[23, 14] = road;
		Assert.Equal(dex - agi, bm.CalcHitRate(ledin, skeleton, info));
		// the preview (mode 2, no random): the commander strikes 10 times at full HP, damage per strike / 10
		var scene = bm.MakeBattleSceneInfo(ledin, skeleton, info, 0, 0, 0, 2);
		int perStrike = bm.CalcAttack(ledin, skeleton) - bm.CalcDefense(ledin, skeleton, info);
		// The preview total can exceed the skeleton's HP, so both sides are clipped to it.
		Assert.Equal(Math.Min(skeleton.GetHP(), perStrike * 10 / 10), Math.Min(skeleton.GetHP(), scene.totalDamage[0]));
		run.NoExceptions();
	}

	// frames from the fight's confirm until the EXP window (4200), with the key pressed at `skipAt` frames (-1: none)
	static int FightFrames(GameRun run, int skipAt = -1)
	{
		MapMain map = run.Game.mapMainCTRL;
		run.Press("circle");
		int n = 2;
		// This gives up at 1200 frames, which fails the InRange checks of the callers.
		for (; n < 1200 && map.freeCursolMode < 4100; n++) { if (n == skipAt) run.Press("cross"); else run.Wait(1); }
		return n;
	}

	static void AssertSkeletonBeaten(GameRun run)
	{
		run.Until(() => run.Game.mapMainCTRL.freeCursolMode == 4200, 200).Wait(60).Press("circle").Wait(60).Press("circle").Wait(60);
		Assert.Null(Unit(run, 14));
		Assert.Equal(2, Unit(run, 4).GetLevel());
		Assert.Equal(5000 + 300, StWork.gameSystemWork.money);
	}

	[Fact]
	public void BattleSkipOptionAndSkipButtonGiveTheSameResultQuickly()
	{
		var run = Play("skip.txt", "fight: skipped");
		Assert.Equal(1, StWork.systemSaveData.config_BattleSkip);	// set in the map's options and saved
		Assert.True(File.Exists(run.SavePath("LRSYSTEM")));
		Assert.InRange(FightFrames(run), 1, 120);				// no fight scene: the damage numbers over the units only
		AssertSkeletonBeaten(run);
		run.NoExceptions();

		run = Play("attack.txt", "fight");
		Assert.Equal(0, StWork.systemSaveData.config_BattleSkip);
		// Pressing at frame 80 makes 80 the smallest possible count.
		Assert.InRange(FightFrames(run, 80), 80, 200);			// cross during the fight ends it (a full fight takes ~500 frames)
		AssertSkeletonBeaten(run);
		run.NoExceptions();
	}

	[Fact]
	public void VictoryGivesClearRewardAndMvpThenScenarioTwo()
	{
		var run = Play("victory.txt", "MVP window");
		Assert.Equal(1, run.Game.gameSystemWork.scenarioClear);
		Assert.Equal(2, run.Game.gameSystemWork.nextScenario);
		Assert.Equal(5000 + 300 + 1000, StWork.gameSystemWork.money);	// kill money + clear reward of scenario 1
		// State >= 0 rather than 1, so Ledin is found whatever his state is after the victory.
		UnitCTRL ledin = run.Game.unitManager.unitCTRL.First(u => u != null && u.GetState() >= 0 && u.GetCharactorDataNumber() == 4);
		Assert.True(run.Shows("TMP_Info0: 5 CP") && run.Shows("MVP/Entry/Entry0/TMP_Name: <cspace=0.5em>Ledin"), run.Screen);
		Assert.Equal(5 + 5, ledin.GetClassPoint());				// 5 for the level up, 5 the MVP reward (scenario 1: CP 5)
		run.Press("circle").Until(() => run.Shows("TMP_ScenarioName: 　<cspace=2em>Defense of Salras"), 600);	// intermission of scenario 2
		Assert.Equal(2, run.Game.gameSystemWork.scenarioNumber);
		// 6300 = 5000 + 300 + 1000, so the money carries over into the intermission unchanged.
		Assert.Equal(6300, StWork.gameSystemWork.money);
		run.NoExceptions();
	}

	[Fact]
	public void CommanderBonusInRangeOnly()
	{
		var run = Play("attack.txt", "Ledin: command window");
		MapMain map = run.Game.mapMainCTRL;
		BattleSceneManager bm = map.battleSceneManager;
		UnitCTRL ledin = Unit(run, 4), digos = Unit(run, run.Game.unitManager.GetCharactorNumber("ディゴス"));
		UnitCTRL soldier = run.Game.unitManager.unitCTRL.First(u => u != null && u.GetState() == 1 && u.GetUnitCategory() != 0 && u.GetMapPosX() == 14 && u.GetMapPosY() == 6);
		Assert.Equal(digos.GetUnitCTRLIndex(), soldier.GetUnitParent());
		ledin.SetMapPos(14, 7);
		digos.SetCommandType(1);	// assault: Dark Knight's command AT/DF +3%, assault +10% AT, -10% DF
		// soldier AT 22, DF 17 without the commander
		(int at, int df, int dealt, int taken) Stats()
		{
			var hit = bm.MakeBattleSceneInfo(soldier, ledin, map.mapInfo, 0, 0, 0, 2);	// soldier strikes first: attackUnit[1]
			int dealt = hit.totalDamage[1];
			int taken = bm.MakeBattleSceneInfo(ledin, soldier, map.mapInfo, 0, 0, 0, 2).totalDamage[0];
			return (soldier.GetP_Attack(1), soldier.GetP_Defense(1), dealt, taken);
		}
		var near = Stats();		// Digos at (14,4): distance 2, his command range 3
		// Command +3% and assault +10% gives +13%: 22 + 2 = 24. DF changes by 3% − 10% = −7%: 17 *
		// -7 / 100 truncates to -1, giving 16.
		Assert.Equal((22 + 22 * 13 / 100, 17 + 17 * -7 / 100), (near.at, near.df));
		digos.SetCommandType(2);	// defend: -10% AT, +10% DF
		var guarded = Stats();
		// Defend gives AT −7%: 22 − 1 = 21. DF gets +13%: 17 + 2 = 19.
		Assert.Equal((22 + 22 * -7 / 100, 17 + 17 * 13 / 100), (guarded.at, guarded.df));
		digos.SetMapPos(14, 12);	// distance 6: out of range
		var far = Stats();
		Assert.Equal((22, 17), (far.at, far.df));
		Assert.True(near.dealt > far.dealt && guarded.taken < far.taken, $"{near} {guarded} {far}");
		run.NoExceptions();
	}

	[Fact]
	public void FireballDamagesAndIsRefusedForWantOfMp()
	{
		var run = Play("fireball.txt", "Fireball: its range shows");	// Ledin's spell list, cursor on Fireball (10 MP)
		MapMain map = run.Game.mapMainCTRL;
		UnitCTRL ledin = Unit(run, 4), skeleton = Unit(run, 14);
		Assert.Equal(5100, map.freeCursolMode);
		// This leaves 9 MP, one below Fireball's cost.
		ledin.AddMP(-11);		// 20 -> 9
		run.Press("circle").Wait(30);
		Assert.Equal(5100, map.freeCursolMode);	// refused by the menu's MP check: the list stays
		Assert.Equal(9, ledin.GetMP());
		// MP goes back to 20 so that the real cast can pay its 10.
		ledin.AddMP(11);
		int damage = map.battleSceneManager.CalcMagicDamageRate(ledin, skeleton, run.Game.unitManager.GetMagicData(0), map.mapInfo);
		Assert.Equal(17, damage);	// Fireball 10 power: the skeleton's 30 HP -> 13
		run.Press("circle").Wait(60).Press("up").Wait(10).Press("up").Wait(10).Press("up").Wait(10).Press("circle");
		run.Until(() => skeleton.GetHP() != 30, 900).Wait(300);
		Assert.Equal(30 - damage, skeleton.GetHP());
		Assert.Equal(20 - 10, ledin.GetMP());
		run.NoExceptions();
	}
}

