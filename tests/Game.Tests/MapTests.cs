/*
 * Drives the map through simulated button presses: each test boots a fresh GameRun, steps frames
 * with Wait and Until, presses keys, then reads the engine's live objects (unit controllers, the
 * map controller, the system work) to check positions, turns, money and mode numbers. ToFreeCursol
 * is the shared path into the player's first free-cursor turn and is reused by the other map test
 * classes, while ToStandby stops earlier at the deployment menu. The mode values freeCursolMode
 * 1000 and gamePhase 0 or 2 are the sync points between key sequences. Each test ends with
 * NoExceptions, so an engine exception fails it even when every assert passes.
 */
using System.Linq;
using Xunit;

/// The map, driven through the player's scene from the intermission's sortie.
[Collection("engine")]
public class MapTests
{
	// debug boot selector item 0 -> Langrisser I intermission -> sortie -> map; deployment's standby menu -> sortie -> yes
	internal static GameRun ToFreeCursol()
	{
		// The Wait counts are frames; these presses take the selector's first boot item into the
		// intermission and its sortie.
		var run = new GameRun(-1).Wait(60).Press("circle").Wait(200).Press("triangle").Wait(10).Press("circle").Wait(30).Press("circle");
		// Waits up to 1500 frames; the money text only appears once the deployment standby menu is
		// drawn.
		run.Until(() => run.Shows("TMP_MoneyNum: 5000"), 1500);				// standby menu
		// From the standby menu's first row, two downs reach the sortie entry, and up then circle
		// moves the confirm cursor onto yes.
		run.Wait(10).Press("down").Wait(5).Press("down").Wait(5).Press("circle").Wait(20).Press("up").Wait(5).Press("circle");
		run.Until(() => run.Shows("TextMeshPro_name: Ledin"), 300);			// the opening talk
		// The talk's length in presses is not fixed: up to ten rounds of circle, stopping as soon
		// as the win text shows, so no extra press falls into the window that follows.
		for (int i = 0; i < 10 && !run.Shows("TMP_WinText: Defeat all enemies"); i++) run.Wait(20).Press("circle").Wait(20);
		// Still needed after the loop in case the window takes more frames than the ten rounds
		// gave.
		run.Until(() => run.Shows("TMP_WinText: Defeat all enemies"), 300);	// victory / defeat window (cmd 28)
		// Circle closes the victory and defeat window; mode 1000 is the free cursor that every map
		// test starts from.
		run.Press("circle").Until(() => run.Game.mapMainCTRL.freeCursolMode == 1000, 300);
		return run;
	}

	/// <summary>
	/// The first non-null unit with state 0 or more and player type 0; in this scenario that is
	/// Ledin at (14,25), as the undo test shows.
	/// </summary>
	static UnitCTRL Hero(GameRun run) => run.Game.unitManager.unitCTRL.First(u => u != null && u.GetState() >= 0 && u.GetPlayerType() == 0);

	[Fact]
	public void MoveUnitTwoTilesUp()
	{
		var run = ToFreeCursol();
		UnitCTRL hero = Hero(run);
		int x = hero.GetMapPosX(), y = hero.GetMapPosY();
		// Circle twice opens the command window and its move, two ups go to the target tile, and
		// circle commits the move.
		run.Wait(30).Press("circle").Wait(30).Press("circle").Wait(30).Press("up").Wait(20).Press("up").Wait(20).Press("circle");
		// Move state 2 means moved but not yet acted; waiting brings it to 3, as the undo test
		// checks.
		run.Until(() => run.Shows("UnitCommand/CommandList(Clone)/Command0/") && hero.GetMoveState() == 2, 300);	// the command window back, unit moved
		// Map y grows downward, so two ups from (14,25) leave the hero at (14,23).
		Assert.Equal((x, y - 2), (hero.GetMapPosX(), hero.GetMapPosY()));
		run.NoExceptions();
	}

	[Fact]
	public void EndTurnRunsTheEnemyPhaseAndStartsTurnTwo()
	{
		var run = ToFreeCursol();
		// Each enemy (player type 2) paired with its starting y before the turn ends; Item2 is
		// that y.
		var enemies = run.Game.unitManager.unitCTRL.Where(u => u != null && u.GetState() >= 0 && u.GetPlayerType() == 2).Select(u => (u, u.GetMapPosY())).ToList();
		run.Wait(30).Press("triangle").Wait(30).Press("triangle").Wait(20).Press("circle");		// map menu, item 4: end turn
		// Waiting for phase 2 first keeps the next Until from passing on the phase-0 state that
		// held before the enemy phase began.
		run.Until(() => run.Game.gameSystemWork.gamePhase == 2, 300);
		run.Until(() => run.Game.gameSystemWork.gamePhase == 0 && run.Game.mapMainCTRL.freeCursolMode == 1000, 1000);
		// The turn counter starts at 1, so one player phase plus one enemy phase make it 2.
		Assert.Equal(2, run.Game.gameSystemWork.gameTurn);
		// Needs just one enemy whose y changed.
		Assert.Contains(enemies, e => e.u.GetMapPosY() != e.Item2);		// the AI moved toward the player
		// Triangle opens the map menu, whose turn counter should now read 2.
		run.Wait(30).Press("triangle").Until(() => run.Shows("TMP_TurnNum: 2"), 100);
		run.NoExceptions();
	}

	/// <summary>
	/// ToFreeCursol's opening, cut off at the standby menu with 10 more frames before the first
	/// key.
	/// </summary>
	static GameRun ToStandby() { var run = new GameRun(-1).Wait(60).Press("circle").Wait(200).Press("triangle").Wait(10).Press("circle").Wait(30).Press("circle"); return run.Until(() => run.Shows("TMP_MoneyNum: 5000"), 1500).Wait(10); }
	static int Money(GameRun run) => run.Game.gameSystemWork.money;

	[Fact]
	public void DeploymentHiresRecommendsAndDismissesMercenaries()
	{
		var run = ToStandby();
		// The first three unit slots are the commanders; list[0] is Ledin.
		var list = run.Game.unitManager.unitCTRL.Take(3).ToList();
		run.Press("circle").Wait(20);
		// The hire dialog may need up to three more circles before it shows; the loop stops once
		// it does.
		for (int i = 0; i < 3 && !run.Shows("HireSoldirDialog"); i++) run.Press("circle").Wait(20);
		run.Press("right").Wait(10).Press("right").Wait(10).Press("circle").Wait(20);	// Ledin: two Soldiers
		// Each Soldier costs 60, so two cost 120 and leave 4880; mercenary ID 0 is the Soldier
		// type.
		Assert.Equal((5000 - 2 * 60, 2, 0), (Money(run), list[0].GetMercenaryCount(), list[0].GetMercenaryID()));
		Assert.True(run.Shows("TMP_UnitName: <cspace=0.5em>Soldier"));
		run.Press("left").Wait(10).Press("circle").Wait(30);					// item 12: recommended hire for every commander
		Assert.All(list, u => Assert.Equal(4, u.GetMercenaryCount()));
		// Each commander ends with 4 troops, and Ledin's earlier 2 are inside his 4 rather than
		// added: 4×60 for each of two commanders is 480, plus 4×70 for Taylor is 280, so 5000 −
		// 760 = 4240.
		Assert.Equal(5000 - 4 * 60 * 2 - 4 * 70, Money(run));				// Taylor gets Pikemen (cost 70)
		run.Press("down").Wait(10).Press("circle").Wait(30);					// item 13: dismiss all, money back
		// Dismissing refunds every hire at its full cost, so the money returns to exactly 5000.
		Assert.Equal(5000, Money(run));
		Assert.All(list, u => Assert.Equal(0, u.GetMercenaryCount()));
		run.NoExceptions();
	}

	[Fact]
	public void CampaignTwoHiresTroopsOntoTheirTiles()
	{
		// GameRun(2) boots straight into the second campaign, so the selector keys of ToFreeCursol
		// are replaced by a 240-frame wait.
		var run = new GameRun(2).Wait(240).Press("triangle").Wait(10).Press("circle").Wait(30).Press("circle");
		run.Until(() => run.Shows("TMP_MoneyNum: 5000"), 1500).Wait(10);
		UnitCTRL elwin = run.Game.unitManager.unitCTRL[0];
		run.Press("circle").Wait(20);
		for (int i = 0; i < 3 && !run.Shows("HireSoldirDialog"); i++) run.Press("circle").Wait(20);
		run.Press("right").Wait(10).Press("right").Wait(10).Press("circle").Wait(20);	// Elwin: two Soldiers
		Assert.Equal((5000 - 2 * 60, 2), (Money(run), elwin.GetMercenaryCount()));
		// GetUnitChild(0) gives the first troop's unit index, which GetUnitCTRL turns into its
		// controller.
		UnitCTRL troop = run.Game.unitManager.GetUnitCTRL(elwin.GetUnitChild(0));
		Assert.Equal((13, 25), (troop.GetMapPosX(), troop.GetMapPosY()));	// unitList2's m0 tile
		run.NoExceptions();
	}

	[Fact]
	public void FormationChangeSwapsTwoCommanders()
	{
		var run = ToStandby();
		// Slots 0 and 1 hold Ledin, who starts at (14,25), and Chris.
		UnitCTRL ledin = run.Game.unitManager.unitCTRL[0], chris = run.Game.unitManager.unitCTRL[1];
		run.Press("down").Wait(10).Press("circle").Wait(40).Press("circle").Wait(20).Press("left").Wait(20).Press("down").Wait(20).Press("circle").Wait(30);
		// After the swap, Chris holds Ledin's old tile (14,25) and Ledin holds Chris's (13,26).
		Assert.Equal(((13, 26), (14, 25)), ((ledin.GetMapPosX(), ledin.GetMapPosY()), (chris.GetMapPosX(), chris.GetMapPosY())));
		// The money text under Standby(Clone) shows the standby menu is back after cross.
		run.Press("cross").Until(() => run.Shows("Standby(Clone)/Text/TMP_MoneyNum"), 60);
		run.NoExceptions();
	}

	[Fact]
	public void UndoMoveThenOrdersInfoAndWait()
	{
		var run = ToFreeCursol();
		UnitCTRL hero = Hero(run);
		run.Wait(30).Press("circle").Wait(30).Press("circle").Wait(30).Press("up").Wait(20).Press("up").Wait(20).Press("circle").Wait(90);
		Assert.Equal((14, 23), (hero.GetMapPosX(), hero.GetMapPosY()));
		// Cross puts the unit back at (14,25) with move state 0, meaning it has not moved.
		run.Press("cross").Wait(60);											// cross puts the unit back, command window again
		Assert.Equal((14, 25, 0), (hero.GetMapPosX(), hero.GetMapPosY(), hero.GetMoveState()));
		run.Press("down").Wait(10).Press("circle").Until(() => run.Shows("TMP_Name: <cspace=0.5em>Ledin"), 60);	// commander info
		run.Press("cross").Wait(30).Press("down").Wait(10).Press("circle").Wait(60);	// wait
		// Move state 3 means the unit has acted, and mode 1000 shows the cursor is free again.
		Assert.Equal(3, hero.GetMoveState());
		Assert.Equal(1000, run.Game.mapMainCTRL.freeCursolMode);
		run.NoExceptions();
	}

	[Fact]
	public void MapViewsAndMenus()
	{
		var run = ToFreeCursol().Wait(30);
		var tm = run.Game.mapMainCTRL.mapViewCTRL.tileMapCTRL;
		// A tile counts as in range when tile-map layer 0 holds tile[0]; the tile map's y axis
		// points up, so map y is negated.
		bool Move(int x, int y) => tm.grid[0].GetTile(new UnityEngine.Vector3Int(x, -y, 0)) == tm.tile[0];
		run.Press("square").Wait(20);											// range display on Ledin (move 5): the skeleton at (14,22) blocks the way up
		Assert.True(Move(13, 21) && Move(14, 23));
		// (14,21) lies just past the skeleton at (14,22), and (14,19) is farther still; both stay
		// blank.
		Assert.False(Move(14, 21) || Move(14, 19));
		// Only a change is asserted, so the minimap may start either on or off.
		int mini = run.Game.windowManager.GetMiniMapActive();
		run.Press("L3").Wait(20);												// minimap toggles
		Assert.NotEqual(mini, run.Game.windowManager.GetMiniMapActive());
		run.Press("R3").Wait(30);												// whole-map view and back
		// 12100 is the whole-map view; a second R3 returns to 1000.
		Assert.Equal(12100, run.Game.mapMainCTRL.freeCursolMode);
		run.Press("R3").Until(() => run.Game.mapMainCTRL.freeCursolMode == 1000, 60).Wait(30).Press("start").Until(() => run.Game.mapMainCTRL.freeCursolMode == 11000, 60);	// mission window
		run.Wait(30).Press("cross").Until(() => run.Game.mapMainCTRL.freeCursolMode == 1000, 60).Wait(30).Press("triangle").Wait(30).Press("circle");
		// Mode 10100 is the unit list, opened by the map menu's first item; Ledin's row confirms
		// it.
		run.Until(() => run.Game.mapMainCTRL.freeCursolMode == 10100 && run.Shows("TMP_OfficerName: <size=80%><cspace=0.5em>Ledin"), 60);	// unit list
		run.Wait(20).Press("cross").Until(() => run.Game.mapMainCTRL.freeCursolMode == 10000, 60).Wait(20).Press("down").Wait(20).Press("circle");
		// 10250 is the backlog; the 90 frames let its lines fill in before they are read.
		run.Until(() => run.Game.mapMainCTRL.freeCursolMode == 10250, 120).Wait(90);	// backlog: the opening talk's 3 lines, the cursor on the newest
		Assert.True(run.Shows("Log0/TMP_Name: Ledin") && run.Shows("Log1/TMP_Name: Chris") && run.Shows("Log2/TMP_Main: Stay close, Chris!") && run.Shows("TMP_PageNum0: 3"), run.Screen);
		run.Press("up").Wait(10);
		// Up moves the cursor one line older, so the page numbers shift to 2 and 3.
		Assert.True(run.Shows("TMP_PageNum0: 2") && run.Shows("TMP_PageNum1: 3"), run.Screen);
		run.Press("cross").Until(() => run.Game.mapMainCTRL.freeCursolMode == 10000, 120);
		// Two downs from the menu's backlog row reach config, mode 10420.
		run.Wait(90).Press("down").Wait(10).Press("down").Wait(10).Press("circle").Until(() => run.Game.mapMainCTRL.freeCursolMode == 10420, 120).Wait(90);	// config
		// Five downs reach the battle-scene row.
		for (int i = 0; i < 5; i++) run.Press("down").Wait(5);
		run.Press("right").Wait(5);												// battle scenes: Show -> Skip
		// The change reaches the system save data at once, before any confirm.
		Assert.Equal(1, StWork.systemSaveData.config_BattleSkip);
		run.Press("cross").Wait(20).Press("up").Wait(5).Press("circle").Until(() => run.Game.mapMainCTRL.freeCursolMode == 10000, 200);	// "Discard the changes?" yes
		// Back at 0: discarding restores the earlier value instead of only closing the window.
		Assert.Equal(0, StWork.systemSaveData.config_BattleSkip);
		run.NoExceptions();
	}

	[Fact]
	public void TurnThreeEventGivesMoneyItemFlagBgmAndMessage()
	{
		var run = ToFreeCursol();
		// Item 0's stock before the event, so the event's gift can be checked as one more.
		int stock = run.Game.unitManager.GetItemStock(0);
		for (int turn = 2; turn <= 3; turn++)
		{
			run.Wait(30).Press("triangle").Wait(30).Press("triangle").Wait(20).Press("circle");
			run.Until(() => run.Game.gameSystemWork.gameTurn == turn, 1500);
			// Only after turn 2 does the test wait for the free cursor; in turn 3 it stops at the
			// turn change so the event's windows are still up for the loop below.
			if (turn == 2) run.Until(() => run.Game.gameSystemWork.gamePhase == 0 && run.Game.mapMainCTRL.freeCursolMode == 1000, 1000);
		}
		// Up to six circles step through the money and item windows until the event's message
		// shows.
		for (int i = 0; i < 6 && !run.Shows("Funds and medicine have arrived"); i++) run.Wait(40).Press("circle");	// money, item windows
		// The event added 500 to the starting 5000.
		Assert.Equal(5500, Money(run));
		Assert.Equal(stock + 1, run.Game.unitManager.GetItemStock(0));
		Assert.Equal(1, StWork.GetScenarioFlag(5));
		Assert.Equal(15, run.Game.gameSystemWork.BGMNumber);
		run.NoExceptions();
	}

	[Fact]
	public void LostScenarioPlaysTheGameOverAndOpensTheSameScenariosIntermission()
	{
		var run = DebugToolTests.ToMoveCursor(1);
		MapMain map = run.Game.mapMainCTRL;
		// The keys step past the two notices into the debug menu.
		DebugToolTests.Keys(run, "start", "rdown", "circle", "rdown", "circle", "rdown");	// past the two notices; Yamada's menu
		foreach (int n in new[] { 1, 1, 0 })	// its unit cheats, item 8 the single-unit screen: rright n, Unit Dead (Chris, Taylor, Ledin)
		{
			DebugToolTests.Keys(run, "circle", "rdown", "rdown", "circle", "rdown", "rdown", "rdown", "rdown", "rdown", "rdown", "rdown", "rdown", "circle");
			for (int i = 0; i < n; i++) DebugToolTests.Keys(run, "rright");
			// n counts the rright presses that choose the unit; 1, 1, 0 kill Chris, Taylor, then
			// Ledin.
			DebugToolTests.Keys(run, "rdown", "rdown", "rdown", "circle");
			// After the last kill the loop ends, so the turn-start check runs with no player unit
			// left.
			if (n == 0) break;
			// For the earlier kills, Ledin's move cursor is opened and start returns to the debug
			// menu for the next unit.
			run.Wait(30).Press("circle").Wait(30).Press("circle").Until(() => map.freeCursolMode == 1200, 60);	// Ledin's move cursor
			DebugToolTests.Keys(run, "start");
		}
		// The script is running (scriptMode 2000) with an effect on screen.
		run.Until(() => map.effectManager.nonblockEffectOBJ != null && StWork.gameSystemWork.scriptMode == 2000, 300);	// turn start, no player units:
		Assert.Equal(12, map.eventData[StWork.gameSystemWork.scriptNumber].eventNumber);	// event 12, cmd 0: the game over effect (18)
		run.Until(() => StWork.gameSystemWork.scriptScene == 2000, 800);	// defeat: back to the script (not 4000, the TGS build's title)
		run.Until(() => run.Game.gameMode == 2200 && run.Shows("Lead your army to victory."), 600);	// the intermission
		// A lost scenario replays scenario 1 rather than moving on.
		Assert.Equal(1, StWork.gameSystemWork.scenarioNumber);	// of the same scenario
		run.NoExceptions();
	}
}
