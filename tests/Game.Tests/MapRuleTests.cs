using System.Linq;
using Xunit;

/// The map's rules: move range on mixed terrain, the AI's target, the win/lose judgement.
[Collection("engine")]
public class MapRuleTests
{
	/// <summary>
	/// Every rule test starts from the same board: the player's first turn on the free cursor.
	/// </summary>
	static GameRun ToFreeCursol() => MapTests.ToFreeCursol();

	// Ledin two tiles up to (14,23), next to the skeleton, and stands
	static void LedinStandsBesideTheSkeleton(GameRun run)
	{
		// The presses select Ledin and open the move cursor, go up two and confirm. The 90 frames
		// let the move finish before the command window takes keys.
		run.Wait(30).Press("circle").Wait(30).Press("circle").Wait(30).Press("up").Wait(20).Press("up").Wait(20).Press("circle").Wait(90);
		// This confirms the entry one below the command window's first. The tests then expect move
		// state 3.
		run.Press("down").Wait(10).Press("circle").Wait(60);
	}
	/// <summary>
	/// Only units in state 1 count. A character with no such unit gives null, so later member calls
	/// fail.
	/// </summary>
	static UnitCTRL Unit(GameRun run, int chara) => run.Game.unitManager.unitCTRL.FirstOrDefault(u => u != null && u.GetState() == 1 && u.GetCharactorDataNumber() == chara);

	[Fact]
	public void MoveRangeStopsAtWallsAndPaysForMountains()
	{
		var run = ToFreeCursol();
		MapMain map = run.Game.mapMainCTRL;
		var info = map.mapInfo;
		// Ledin (infantry, move 5 = 500) at (14,25): walls (mapAttribute 6, 9999) left, right and below; a mountain (300) above
		foreach (var (x, y) in new[] { (13, 25), (15, 25), (14, 26) }) info.mapData[y, x] = StWork.mapAttribute[6];
		info.mapData[24, 14] = StWork.mapAttribute[3];
		run.Wait(30).Press("circle").Wait(30).Press("circle").Until(() => map.freeCursolMode == 1200, 60);	// the move cursor: the game's range
		// This is every tile with a positive grid value, sorted as (x, y) tuples. Sorting is by x
		// first, so the expected array must keep that order.
		var reach = Enumerable.Range(0, info.mapSizeY).SelectMany(y => Enumerable.Range(0, info.mapSizeX).Select(x => (x, y)))
			.Where(p => map.gameLogic.GetFmapGridData(p.x, p.y) > 0).OrderBy(p => p).ToArray();
		// 300 onto the mountain, then 100 a road tile: 5 tiles in all; the skeleton at (14,22) blocks the way on
		Assert.Equal(new[] { (12, 24), (13, 23), (13, 24), (14, 23), (14, 24), (14, 25), (15, 23), (15, 24), (16, 24) }, reach);
		run.NoExceptions();
	}

	[Fact]
	public void EnemyInReachHoldsBackWhenTheCounterWouldKillIt()
	{
		var run = ToFreeCursol();
		MapMain map = run.Game.mapMainCTRL;
		UnitCTRL ledin = Unit(run, 4), skeleton = Unit(run, 14);
		LedinStandsBesideTheSkeleton(run);	// the skeleton: AIData row 4, waits, attacks what is in reach
		Assert.Equal((14, 23, 3), (ledin.GetMapPosX(), ledin.GetMapPosY(), ledin.GetMoveState()));
		// CheckAttackUnitAI: no attack when the target's counter would kill the attacker (AI rows other than 1)
		Assert.True(map.battleSceneManager.CalcDamageRate(ledin, skeleton, map.mapInfo) >= skeleton.GetHP());
		run.Press("triangle").Wait(30).Press("triangle").Wait(20).Press("circle");	// end turn
		run.Until(() => map.selectedUnitCTRL == skeleton && map.freeCursolMode == 3200, 1500);	// the skeleton's turn: no fight (3200 = done)
		Assert.Null(map.targetUnitCTRL);
		run.Until(() => StWork.gameSystemWork.gamePhase == 0 && map.freeCursolMode == 1000, 600);
		// Both HP values are unchanged, so no fight took place.
		Assert.Equal((100, 30), (ledin.GetHP(), skeleton.GetHP()));
		Assert.Equal((14, 22), (skeleton.GetMapPosX(), skeleton.GetMapPosY()));	// it waits where it stands
		run.NoExceptions();
	}

	[Fact]
	public void EnemyInReachAttacksWhenItOutlivesTheCounter()
	{
		var run = ToFreeCursol();
		MapMain map = run.Game.mapMainCTRL;
		UnitCTRL ledin = Unit(run, 4), skeleton = Unit(run, 14);
		LedinStandsBesideTheSkeleton(run);
		// a weak Ledin (his own copy of the character row, physical attack and defence down): his counter leaves the skeleton alive
		ledin.charactorData = (GameCommon.CharactorData)typeof(object).GetMethod("MemberwiseClone", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).Invoke(ledin.charactorData, null);
		ledin.charactorData.p_Attack -= 20;
		ledin.charactorData.p_Defense -= 20;
		// The range 1 to HP-1 means the counter hurts the skeleton but never kills it.
		Assert.InRange(map.battleSceneManager.CalcDamageRate(ledin, skeleton, map.mapInfo), 1, skeleton.GetHP() - 1);	// 12 of 30
		Assert.True(map.battleSceneManager.CalcDamageRate(skeleton, ledin, map.mapInfo) > 0);	// and, defence down, the skeleton hurts him (8)
		run.Press("triangle").Wait(30).Press("triangle").Wait(20).Press("circle");	// end turn
		run.Until(() => map.selectedUnitCTRL == skeleton && map.targetUnitCTRL == ledin, 1500);	// the skeleton picks Ledin
		run.Until(() => StWork.gameSystemWork.gamePhase == 0 && map.freeCursolMode == 1000, 1500);	// the fight played, turn 2
		Assert.True(ledin.GetHP() < 100, "Ledin took no damage");
		Assert.True(skeleton.GetHP() > 0 && skeleton.GetHP() < 30, "the counter");
		Assert.Equal((14, 22), (skeleton.GetMapPosX(), skeleton.GetMapPosY()));	// it attacked from where it stands
		run.NoExceptions();
	}

	[Fact]
	public void HurtTroopBesideItsCommanderRecoversAtItsPhaseStart()
	{
		var run = ToFreeCursol();
		var units = run.Game.unitManager;
		UnitCTRL digos = Unit(run, units.GetCharactorNumber("ディゴス"));
		// This takes the first of Digos's troops standing within one tile of him.
		UnitCTRL troop = Enumerable.Range(0, digos.GetUnitMemberCount()).Select(i => units.GetUnitCTRL(digos.GetUnitChild(i))).First(u => digos.CalcUnitDistance(u) <= 1);
		// He loses half his max HP. A 20% heal then stays under the max, so no cap bends the sum.
		troop.AddHP(-troop.GetHP_MAX(1) / 2);
		int hp = troop.GetHP();
		run.Wait(30).Press("triangle").Wait(30).Press("triangle").Wait(20).Press("circle");	// end turn: the enemy phase starts with magic 20
		run.Until(() => StWork.gameSystemWork.gamePhase == 2, 600);
		// Integer division rounds down. For example, with a max of 10 the troop regains 10 * 20 /
		// 100 = 2.
		Assert.Equal(hp + troop.GetHP_MAX(1) * 20 / 100, troop.GetHP());
		run.NoExceptions();
	}

	// the event the script starts, or -1
	static int Fired(MapMain map, int timing) => map.EventCheck(timing) == 10 ? map.eventData[StWork.gameSystemWork.scriptNumber - 1].eventNumber : -1;

	// as a fight ends: HP 0, state 3 (dead); the map deletes the unit after the event check
	static void Kill(GameRun run, UnitCTRL u, bool delete = true) { u.AddHP(-u.GetHP_MAX(1)); u.CheckUnitDead(3); if (delete) run.Game.unitManager.DeleteUnitDead(u); }

	[Fact]
	public void ScriptJudgesVictoryByTheCommanderAndDefeatByNoPlayerUnits()
	{
		var run = ToFreeCursol();
		MapMain map = run.Game.mapMainCTRL;
		Assert.Equal(-1, Fired(map, 5));	// after an action: nothing while the skeleton stands
		Assert.Equal(-1, Fired(map, 4));	// turn start: nothing while the player has units
		Kill(run, Unit(run, 4));	// the hero down alone: no game over in scenario 1's data
		Kill(run, Unit(run, 5));
		Assert.Equal(-1, Fired(map, 4));
		UnitCTRL skeleton = Unit(run, 14);
		// The skeleton is kept in the list, as a real fight leaves it until after the event check.
		Kill(run, skeleton, false);
		Assert.Equal(13, Fired(map, 5));	// the enemy commander defeated: victory event (words, cmd 9 victory, next scenario 2)
		// This is the last player unit still standing.
		Kill(run, run.Game.unitManager.unitCTRL.First(u => u != null && u.GetState() == 1 && u.GetPlayerType() == 0));
		Assert.Equal(12, Fired(map, 4));	// no player units: the game-over event (cmd 0, the result)
	}
}
