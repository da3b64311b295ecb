using System.Linq;
using Xunit;

/// The map (issue 7), driven through the player's scene from the intermission's sortie.
[Collection("engine")]
public class MapTests
{
	// debug boot selector item 0 -> Langrisser I intermission -> sortie -> map; deployment's standby menu -> sortie -> yes
	static GameRun ToFreeCursol()
	{
		var run = new GameRun(-1).Wait(60).Press("circle").Wait(200).Press("triangle").Wait(10).Press("circle").Wait(30).Press("circle");
		run.Until(() => run.Shows("TMP_MoneyNum: 5000"), 1500);				// standby menu (M2)
		run.Wait(10).Press("down").Wait(5).Press("down").Wait(5).Press("circle").Wait(20).Press("up").Wait(5).Press("circle");
		run.Until(() => run.Shows("TextMeshPro_name: Ledin"), 300);			// the opening talk (M1)
		for (int i = 0; i < 6 && !run.Shows("TMP_WinText: Defeat all enemies"); i++) run.Wait(20).Press("circle").Wait(20);
		run.Until(() => run.Shows("TMP_WinText: Defeat all enemies"), 300);	// victory / defeat window (cmd 28)
		run.Press("circle").Until(() => run.Game.mapMainCTRL.freeCursolMode == 1000, 300);
		return run;
	}

	static UnitCTRL Hero(GameRun run) => run.Game.unitManager.unitCTRL.First(u => u != null && u.GetState() >= 0 && u.GetPlayerType() == 0);

	[Fact]
	public void MoveUnitTwoTilesUp()
	{
		var run = ToFreeCursol();
		UnitCTRL hero = Hero(run);
		int x = hero.GetMapPosX(), y = hero.GetMapPosY();
		run.Wait(30).Press("circle").Wait(30).Press("circle").Wait(30).Press("up").Wait(20).Press("up").Wait(20).Press("circle");
		run.Until(() => run.Shows("UnitCommand/CommandList(Clone)/Command0/") && hero.GetMoveState() == 2, 300);	// the command window back, unit moved
		Assert.Equal((x, y - 2), (hero.GetMapPosX(), hero.GetMapPosY()));
		run.NoExceptions();
	}

	[Fact]
	public void EndTurnRunsTheEnemyPhaseAndStartsTurnTwo()
	{
		var run = ToFreeCursol();
		var enemies = run.Game.unitManager.unitCTRL.Where(u => u != null && u.GetState() >= 0 && u.GetPlayerType() == 2).Select(u => (u, u.GetMapPosY())).ToList();
		run.Wait(30).Press("triangle").Wait(30).Press("triangle").Wait(20).Press("circle");		// map menu, item 4: end turn
		run.Until(() => run.Game.gameSystemWork.gamePhase == 2, 300);
		run.Until(() => run.Game.gameSystemWork.gamePhase == 0 && run.Game.mapMainCTRL.freeCursolMode == 1000, 1000);
		Assert.Equal(2, run.Game.gameSystemWork.gameTurn);
		Assert.Contains(enemies, e => e.u.GetMapPosY() != e.Item2);		// the AI moved toward the player
		run.Wait(30).Press("triangle").Until(() => run.Shows("TMP_TurnNum: 2"), 100);
		run.NoExceptions();
	}
}
