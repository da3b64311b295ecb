using System.Linq;
using GameCommon;
using UnityEngine;
using Xunit;

// The ending, driven through the player's scene from the debug boot selector.
[Collection("engine")]
public class EndingTests
{
	static EndingMain E(GameRun r) => r.Game.endingMainCTRL;
	/// <summary>
	/// Before the ending controller exists, the mode reads as 0.
	/// </summary>
	static int Mode(GameRun r) => E(r) ? E(r).gameTitleMode : 0;

	// the debug boot selector takes keys; down x4 = item 4, the ending
	static GameRun ToEnding(GameRun r)
	{
		r.Until(() => r.Game.gameMode == 200 && r.Game.gameModePhase == -1 && r.Game.waitFlame == 0);
		for (int i = 0; i < 4; i++) r.Press("down");
		// Item 4 leads to the ending, mode 5200.
		return r.Press("circle").Until(() => r.Game.gameMode == 5200);
	}

	/// <summary>
	/// The ending-number selector takes keys only once its wait has run out.
	/// </summary>
	static GameRun Selector(GameRun r) => r.Until(() => Mode(r) == (int)EndingMain.ENDING_ENUM.ENDING_SELECT_NUMBER_SET && E(r).waitFlame == 0);

	[Fact]
	public void DebugSelector_L2Ending_EpilogueStaffRoll_BackToSelector_59LeavesToTitleWithDataReset()
	{
		var r = ToEnding(new GameRun(-1));
		Selector(r);
		Assert.True(r.Shows("エンディング番号 : 0"));
		r.Press("down");	// +10: ending 10, Langrisser II
		Selector(r).Press("circle");
		r.Until(() => r.Shows("Elwin went on with his journey."));
		Assert.True(r.Shows("sound: bgm53"));	// the L2 epilogue BGM
		r.Until(() => r.Shows("Liana prayed in her village."));
		r.Until(() => Mode(r) == (int)EndingMain.ENDING_ENUM.ENDING_STAFFROLL_ANIME_END_CK);
		Assert.False(r.Shows("Liana prayed"));
		r.Until(() => r.Shows("sound: bgm54"), 300);	// staff roll
		Assert.Equal("talkBG_ending2", E(r).EndingPictureName);	// EndingData2: the final picture of ending 10 (no END line)
		Assert.Equal(21, E(r).staffRollCharaList[0]);	// the L2 staff-roll slots
		Selector(r);	// the debug ending comes back to the selector
		r.Press("up").Wait(10).Press("left");	// 0 -> 60 -> 59
		Selector(r).Press("circle");
		r.Until(() => r.Game.gameMode == 1200);
		// Leaving through ending 59 resets the ending number to -1 and gameSelect to 0 for the
		// title.
		Assert.Equal(-1, r.Game.gameSystemWork.endingNumber);
		Assert.Equal(0, r.Game.gameSystemWork.gameSelect);
		r.NoExceptions();
	}

	[Fact]
	public void WonFinalScenario_Ending0_EpilogueOfItsRowsOnly_ThenStaffRollAndSavePrompt_CancelGoesToTitle()
	{
		var r = DebugToolTests.ToMoveCursor(2);	// campaign 1's final scenario in the data
		Assert.Equal(2, r.Game.gameSystemWork.scenarioNumber);
		// the in-map debug menu: Yamada's menu -> unit cheats -> god's thunder at level 3: the enemy commanders fall
		DebugToolTests.Keys(r, "start", "rdown", "circle", "rdown", "circle", "rdown", "circle", "rdown", "rdown", "circle", "rleft", "circle");
		r.Until(() => r.Shows("Let us hurry on"), 400);	// event 21: all enemies down -> words, victory, ending 0
		// Waiting for the closing tag means the line has finished typing before circle is pressed.
		r.Until(() => r.Shows("Let us hurry on.</size>"), 30);	// the words type out to their last character
		// At most four presses are made, and only while Ledin's talk is on screen.
		for (int i = 0; i < 4 && r.Shows("TextMeshPro_name: Ledin"); i++) r.Wait(30).Press("circle");
		r.Until(() => r.Game.gameMode == 5200, 600);
		Assert.Equal(0, r.Game.gameSystemWork.endingNumber);
		// Reaching the ending by winning leaves debug mode off, unlike the debug selector.
		Assert.Equal(0, E(r).debugMode);
		Assert.Equal(2, E(r).charactorIDMax);	// the rows of ending 0 only: Ledin and Chris
		r.Until(() => r.Shows("Ledin rebuilt the kingdom."));
		Assert.True(r.Shows("sound: bgm17"));
		r.Until(() => r.Shows("Chris returned to the temple."));
		r.Until(() => Mode(r) == (int)EndingMain.ENDING_ENUM.ENDING_STAFFROLL_SAVE_CONF);
		r.Press("circle").Until(() => Mode(r) == (int)EndingMain.ENDING_ENUM.ENDING_STAFFROLL_SAVE_CONF1 && E(r).waitFlame == 0);
		r.Press("cross").Until(() => Mode(r) == (int)EndingMain.ENDING_ENUM.ENDING_STAFFROLL_SAVE_CANCEL);	// no save: "go on without saving?"
		r.Wait(5).Press("up").Wait(5).Press("circle");	// the yes/no starts on "no"
		r.Until(() => r.Game.gameMode == 1200, 1500);
		// Cancelling the save still clears the ending number on the way to the title.
		Assert.Equal(-1, r.Game.gameSystemWork.endingNumber);
		r.NoExceptions();
	}

	[Fact]
	public void KillAndRetreatColumns_ChooseTheTextOfEachCharacter()
	{
		var r = new GameRun(-1);
		r.Until(() => r.Game.gameMode == 200);
		EndingData[] rows = r.Game.endingData;
		int ledin = rows.First(d => d.endingNumber == 0).charactorID;
		// before Ledin's text, one shown only with 100 kills or more (killCount 1); his own needs fewer (0)
		var killer = rows.First(d => d.endingNumber == 0);
		var list = rows.ToList();
		killer.killCount = 0;
		var over = new EndingData { endingNumber = 0, charactorID = ledin, classID = killer.classID, bgNumber = killer.bgNumber, killCount = 1, withdraw = -1,
			endingText_Jp = killer.endingText_Jp, endingText_En = killer.endingText_En, endingText_Ch = killer.endingText_Ch, endingText_Ko = killer.endingText_Ko, textCount = killer.textCount };
		list.Insert(list.IndexOf(killer), over);
		// The data and the ending number are set before the ending starts, so the ending reads
		// them.
		r.Game.endingData = list.ToArray();
		r.Game.gameSystemWork.endingNumber = 0;
		ToEnding(r);
		// After the insert, Ledin's row sits one index later; the ending picks it and skips the
		// kill row.
		Assert.Equal(list.IndexOf(killer), E(r).charactorMessage[0]);	// level 1, no kills: the 100-kill row is passed over
		Assert.Equal(1, E(r).charaLv[0]);
		r.NoExceptions();
	}
}
