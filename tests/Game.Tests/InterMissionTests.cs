/*
 * Drives the intermission screens of the running game with key scripts. Each test starts a GameRun
 * with a boot option (1 or 2 for a campaign, −1 for the debug selector) and then checks
 * gameMapMode, money, item stock, unit state or screen text. Keys turns a ';'-separated script
 * into presses and frame waits. Start, Shop, Yes, Leave and Down are shared script pieces. Their
 * waits are fixed frame counts, so a screen that takes longer to open would receive its keys in
 * different frames.
 */
using System;
using System.IO;
using System.Linq;
using Xunit;

// The intermission: each job driven with keys from the player's start (--boot 1/2, -1 for the debug select).
[Collection("engine")]
public class InterMissionTests
{
	// key script: key words (one press), "wait N"; lines split by ';'
	static GameRun Keys(GameRun r, string script)
	{
		// Steps are trimmed and empty ones dropped, so the "; " joins between pieces are harmless.
		// "wait N" steps N frames. Any other step is split on spaces and pressed as one frame, so
		// "up; wait 5" is Press("up") and then Wait(5).
		foreach (string step in script.Split(';').Select(s => s.Trim()).Where(s => s.Length > 0))
			if (step.StartsWith("wait ")) r.Wait(int.Parse(step.Substring(5))); else r.Press(step.Split(' '));
		return r;
	}
	static int Mode(GameRun r) => r.Game.interMissionMainCTRL.gameMapMode;
	static GameCommon.GameSystemWork Work(GameRun r) => r.Game.gameSystemWork;
	/// <summary>
	/// The name is resolved to a character number first, and the unit is then looked up by that
	/// number.
	/// </summary>
	static UnitCTRL Unit(GameRun r, string name) => r.Game.unitManager.SearchWorkFromCharaID(r.Game.unitManager.GetCharactorNumber(name), 0);
	static int Item(GameRun r, string name) => r.Game.unitManager.GetItemID(name);

	const string Start = "wait 240";
	const string Shop = "down; wait 5; circle; wait 130; circle; wait 20";	// main menu item 1, shop item 0 (buy list)
	const string Yes = "up; wait 5; circle; wait 20";						// yes/no dialogs open on "no"
	const string Leave = "cross; wait 20; cross; wait 130";					// list -> shop menu -> main menu
	/// <summary>
	/// Down(3) gives "down; down; down; wait 5", three separate one-frame presses followed by five
	/// frames.
	/// </summary>
	static string Down(int n) => string.Concat(Enumerable.Repeat("down; ", n)) + "wait 5";

	[Fact]
	public void MainMenu_StoryWindowWithNarration_Minimap_ReturnToTitle()
	{
		var r = Keys(new GameRun(1), Start + "; square; wait 20");
		// Square on the main menu opens the story window (mode 1220). After R1, square opens the
		// minimap (mode 1320).
		Assert.Equal(1220, Mode(r));
		Assert.True(r.Shows("lang1_001_narration"), r.Screen);
		Keys(r, "cross; wait 20; R1; wait 5; square; wait 20");
		Assert.Equal(1320, Mode(r));
		Assert.True(r.Shows("Baldea Castle"), r.Screen);
		Keys(r, "cross; wait 20; start; wait 20");
		Assert.True(r.Shows("Return to the title screen?"), r.Screen);
		Keys(r, "down; wait 5; circle; wait 20; down; wait 5; circle");
		r.Until(() => r.Game.gameMode == 1200, 300);
		Assert.Equal(0, Work(r).gameSelect);	// data reset for the title
		r.NoExceptions();
	}

	[Fact]
	public void ClassChangeReminder_ThenClassOpenSpendsPointsAndTheNewClassIsInForce()
	{
		// debug select (-1): L1, scenario select with R3, R2 twice = +30 CP, confirm scenario 1 -> the reminder
		var r = Keys(new GameRun(-1), "wait 120; circle; wait 300; R3; wait 20; R2; wait 5; R2; wait 5; right; wait 5; circle; wait 200");
		// After the scenario is confirmed, mode 1010 is the class-change reminder, which is closed
		// with cross next.
		Assert.Equal(1010, Mode(r));
		Assert.True(r.Shows("A class change is available"), r.Screen);
		var ledin = Unit(r, "レディン");
		Keys(r, "cross; wait 20; circle; wait 130; circle; wait 20; circle; wait 20; right; wait 20; circle; wait 20");
		Assert.Equal(12200, Mode(r));	// open Lord for 20 CP?
		Keys(r, "left; wait 5; circle; wait 20");	// the dialog opens on "no"
		Assert.Equal("ロード", r.Game.unitManager.GetClassData(ledin.GetClassDataNumber()).searchName);
		// After the 20 CP are spent on Lord, 10 CP remain, and the tree flag for the new class
		// reads 1.
		Assert.Equal(10, ledin.GetClassPoint());
		Assert.Equal(1, ledin.GetClassTreeFlag(ledin.GetClassDataNumber()));
		Assert.True(r.Shows("UnitBefore/Class/TMP_Class: Lord"), r.Screen);	// the class tree shows the new class's stats
		r.NoExceptions();
	}

	[Fact]
	public void MagicAndStandbyMercenaryLists()
	{
		var r = Keys(new GameRun(1), Start + "; circle; wait 130; circle; wait 20; down; wait 5; circle; wait 20");
		Assert.Equal(13000, Mode(r));
		Assert.True(r.Shows("MagicList"), r.Screen);
		Keys(r, "cross; wait 20; down; wait 5; circle; wait 20");
		Assert.Equal(14000, Mode(r));
		Assert.True(r.Shows("Soldier") && r.Shows("Pikeman"), r.Screen);
		r.NoExceptions();
	}

	[Fact]
	public void LearningItemsAreUsedUp_SkillSlotsSet_ItemsEquippedAndRemoved()
	{
		// buy a Long Sword, a Fireball Tome and a Command Tome
		var r = Keys(new GameRun(1), Start + "; " + Shop + "; circle; wait 20; " + Yes + "; " + Down(5) + "; circle; wait 20; " + Yes
			+ "; down; wait 5; circle; wait 20; " + Yes + "; " + Leave);
		// The run starts with 5000 money and spends 300 + 500 + 800, leaving 3400.
		Assert.Equal(5000 - 300 - 500 - 800, Work(r).money);
		var ledin = Unit(r, "レディン");
		// commander -> Ledin -> item slots: weapon slot gets the Long Sword, then triangle takes it off
		Keys(r, "up; wait 5; circle; wait 130; circle; wait 20; " + Down(4) + "; circle; wait 20; circle; wait 20; circle; wait 20");
		Assert.Equal(Item(r, "ロングソード"), ledin.GetEquipItemNumber(0));
		// Equipping takes the sword out of stock (1 to 0), and triangle puts it back (0 to 1).
		Assert.Equal(0, r.Game.unitManager.GetItemStock(Item(r, "ロングソード")));
		Keys(r, "triangle; wait 20");
		Assert.Equal(-1, ledin.GetEquipItemNumber(0));
		Assert.Equal(1, r.Game.unitManager.GetItemStock(Item(r, "ロングソード")));
		// accessory slot: both tomes, used one after the other
		Keys(r, Down(2) + "; circle; wait 20; circle; wait 20; circle; wait 20; circle; wait 20; circle; wait 20; circle; wait 20");
		Assert.Equal(0, r.Game.unitManager.GetItemStock(Item(r, "ファイアボールの書")) + r.Game.unitManager.GetItemStock(Item(r, "指揮の書")));
		// Bit 0 of magicFlag1 is set by reading the Fireball Tome.
		Assert.Equal(1UL, ledin.GetUnitWork().magicFlag1 & 1);	// Fireball (magic 0)
		Assert.Equal(2, ledin.GetUnitWork().skillSelect[1]);	// the learned Command took the free slot
		// skills (commander menu 3): clear slot 1 with triangle, set it again from the list
		Keys(r, "cross; wait 20; up; wait 5; circle; wait 20; down; wait 5; triangle; wait 20");
		Assert.Equal(-1, ledin.GetUnitWork().skillSelect[1]);
		Keys(r, "circle; wait 20; down; wait 5; circle; wait 20");
		// Slot 1 goes from −1 back to skill 2, with slot 0 still holding skill 0.
		Assert.Equal(new short[] { 0, 2 }, ledin.GetUnitWork().skillSelect);
		r.NoExceptions();
	}

	[Fact]
	public void Shop_BuysAndSellsWithTheScenariosList()
	{
		var r = Keys(new GameRun(1), Start + "; " + Shop);
		Assert.True(r.Shows("Mithril Sword") && !r.Shows("TMP_Name: Langrisser"), r.Screen);	// shop 1_1 of csv/shopData
		Assert.True(r.Shows("TMP_StatusName: ATK") && r.Shows("TMP_AfterNum: <color=#40A0FF>↑38</color>"), r.Screen);	// Ledin's ATK 33 with a Long Sword
		Keys(r, "circle; wait 20; " + Yes);
		// Buying one Long Sword costs 300: 5000 − 300 = 4700. Selling it back gives 150.
		Assert.Equal(4700, Work(r).money);
		Assert.Equal(1, r.Game.unitManager.GetItemStock(Item(r, "ロングソード")));
		Keys(r, "cross; wait 20; down; wait 5; circle; wait 20; circle; wait 20; " + Yes);	// shop item 1: sell
		Assert.Equal(4700 + 150, Work(r).money);
		Assert.Equal(0, r.Game.unitManager.GetItemStock(Item(r, "ロングソード")));
		r.NoExceptions();
	}

	[Fact]
	public void Shop_RefusesAFullStock_TooLittleMoney_AndAnUnsellableItem()
	{
		var r = Keys(new GameRun(1), Start + "; " + Shop);
		for (int i = 0; i < 9; i++) Keys(r, "circle; wait 20; " + Yes);
		// Nine swords cost 2700, leaving 2300. With nine held, a tenth circle leaves the list in
		// mode 21000 without a dialog.
		Assert.Equal(5000 - 9 * 300, Work(r).money);
		Keys(r, "circle; wait 20");
		Assert.Equal(21000, Mode(r));	// 9 held: no yes/no dialog
		Keys(r, Down(8) + "; circle; wait 20");
		// Eight rows down is the Mithril Sword at 6000, more than the 2300 held, so the mode and
		// stock stay the same.
		Assert.Equal(21000, Mode(r));	// Mithril Sword 6000 > 2300
		Assert.Equal(9, r.Game.unitManager.GetItemStock(Item(r, "ロングソード")));
		r.Game.unitManager.AddItem(Item(r, "ラングリッサー"));	// as a story event gives it
		Keys(r, "cross; wait 20; down; wait 5; circle; wait 20; down; wait 5; circle; wait 20");
		// The sell list (mode 22000) refuses an item whose price is 0, so neither the stock nor
		// the money changes.
		Assert.Equal(22000, Mode(r));	// price 0: not sold
		Assert.Equal(1, r.Game.unitManager.GetItemStock(Item(r, "ラングリッサー")));
		Assert.Equal(2300, Work(r).money);
		r.NoExceptions();
	}

	[Fact]
	public void Langrisser_IsRefusedToACharacterItIsNotFor()
	{
		// With boot 2, Hein's weapon slot stays empty after the Langrisser is offered, while Elwin
		// takes it.
		var r = new GameRun(2);
		r.Game.unitManager.AddItem(Item(r, "ラングリッサー"));
		Keys(r, Start + "; circle; wait 130; down; down; wait 5; circle; wait 20; " + Down(4) + "; circle; wait 20; circle; wait 20; circle; wait 20");
		var hein = Unit(r, "ヘイン");
		Assert.Equal(-1, hein.GetEquipItemNumber(0));
		Keys(r, "cross; wait 20; cross; wait 20; cross; wait 20; up; up; wait 5; circle; wait 20; " + Down(4) + "; circle; wait 20; circle; wait 20; circle; wait 20");
		Assert.Equal(Item(r, "ラングリッサー"), Unit(r, "エルウィン").GetEquipItemNumber(0));
		r.NoExceptions();
	}

	[Fact]
	public void ScenarioTree_ReplaysAnEarlierScenario_NotInTheTrial()
	{
		// The debug select jumps to scenario 2, and cross closes the screen shown after the jump.
		var r = Keys(new GameRun(-1), "wait 120; circle; wait 300; R3; wait 20; right; right; wait 5; circle; wait 200; cross; wait 20");
		Assert.Equal(2, Work(r).scenarioNumber);
		Keys(r, Down(2) + "; circle; wait 130; up; wait 20; circle; wait 20");
		Assert.True(r.Shows("Replay from") && r.Shows("Window3/Choice0/TMP_Choice: Yes") && r.Shows("Window3/Choice1/TMP_Choice: No"), r.Screen);
		Keys(r, Yes + "; wait 200");
		// Replaying from the tree sets scenarioNumber back to 1 and returns to the main menu (mode
		// 1000).
		Assert.Equal(1, Work(r).scenarioNumber);
		Assert.Equal(1000, Mode(r));
		Keys(r, Down(2) + "; circle; wait 130; right; wait 20");	// tree cursor to the next scenario
		// With bootOption set to 100 partway through the run, stepping the tree to the next
		// scenario leaves scenarioNumber at 1.
		StDebug.bootOption = 100;
		Keys(r, "down; wait 20; up; wait 20; circle; wait 20");
		Assert.Equal(1, Work(r).scenarioNumber);
		r.NoExceptions();
	}

	[Fact]
	public void SaveToASlot_LoadItBack_QuickLoadRefusedWithoutASuspendedMap()
	{
		var r = Keys(new GameRun(1), Start + "; " + Shop + "; circle; wait 20; " + Yes + "; " + Leave
			+ "; " + Down(2) + "; circle; wait 130; circle; wait 20; circle; wait 20; " + Yes + "; wait 180");
		// Saving to the first slot writes LR1000.bin under the run's own SaveDir, and the slot
		// header then shows the 4700 held.
		Assert.True(File.Exists(r.SavePath("LR1000")));
		Assert.True(r.Shows("4700"), r.Screen);	// the slot's header
		Keys(r, "cross; wait 20; cross; wait 130; up; up; wait 5; circle; wait 130; circle; wait 20; circle; wait 20; " + Yes + "; " + Leave);
		// A second sword bought after saving leaves 4400. Loading the slot brings back 4700 and a
		// stock of one.
		Assert.Equal(4400, Work(r).money);
		Keys(r, Down(2) + "; circle; wait 130; down; wait 5; circle; wait 20; circle; wait 20; " + Yes + "; wait 180");
		Assert.Equal(4700, Work(r).money);
		Assert.Equal(1, r.Game.unitManager.GetItemStock(Item(r, "ロングソード")));
		Keys(r, Down(3) + "; circle; wait 130; down; down; wait 5; circle; wait 20");
		// The quick load gives mode 40500 here, since the run has no suspended map.
		Assert.Equal(40500, Mode(r));
		r.NoExceptions();
	}

	[Fact]
	public void DebugScenarioSelect_CheatsAndJump()
	{
		var r = Keys(new GameRun(-1), "wait 120; circle; wait 300; R3; wait 20; L2; wait 5; R2; wait 5");
		// The L2 and R2 cheats give 25000 money, one Langrisser, and Ledin at level 4 with 15 CP.
		Assert.Equal(25000, Work(r).money);
		Assert.Equal(1, r.Game.unitManager.GetItemStock(Item(r, "ラングリッサー")));
		Assert.Equal(4, Unit(r, "レディン").GetLevel());
		Assert.Equal(15, Unit(r, "レディン").GetClassPoint());
		Keys(r, "right; right; wait 5; circle; wait 200");
		Assert.Equal(2, Work(r).scenarioNumber);
		r.NoExceptions();
	}

	[Fact]
	public void DebugScenarioSelect_JumpBeyondTheTreeThenCommander()
	{
		// left from 0 wraps to 60, past the tree (scenarioInfoData row, the hero's unitList row)
		var r = Keys(new GameRun(-1), "wait 120; circle; wait 300; R3; wait 20; left; wait 5; circle; wait 200");
		Assert.Equal(60, Work(r).scenarioNumber);
		Assert.True(r.Shows("TMP_ScenarioName: 　<cspace=2em>Intercepting the Empire"), r.Screen);
		Keys(r, "circle; wait 130");
		Assert.True(r.Shows("OfficerList(Clone)/List/OfficerName/TMP_Name: <cspace=0.5em>Ledin"), r.Screen);
		r.NoExceptions();
	}

	[Fact]
	public void Sortie_HandsTheScenarioToTheMap()
	{
		var r = Keys(new GameRun(1), Start + "; triangle; wait 20; circle; wait 20; circle");	// the sortie dialog opens on "yes"
		// Confirming the sortie moves gameMode to 3000 or above within 300 frames, with scenario 1
		// handed over.
		r.Until(() => r.Game.gameMode >= 3000, 300);
		Assert.Equal(1, Work(r).scenarioNumber);
	}
}
