using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

// The developer tools, driven through the player's scene with the debug boot option.
[Collection("engine")]
public class DebugToolTests
{
	/// <summary>
	/// The flags reach the field whether it is private or public.
	/// </summary>
	static int Phase(GameRun r) => (int)typeof(MelroroDebugDisp).GetField("Phase", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Public).GetValue(r.Game.melroroDebugDisp);

	// the debug boot selector takes keys; item n by n presses of down
	static GameRun Item(GameRun r, int n)
	{
		// Waits until the selector is idle, with its phase at -1 and its wait run out, before the
		// presses go to it.
		r.Until(() => r.Game.gameMode == 200 && r.Game.gameModePhase == -1 && r.Game.waitFlame == 0);
		for (int i = 0; i < n; i++) r.Press("down");
		return r.Press("circle");
	}

	[Fact]
	public void BootSelector_ShowsVersionLine_Items0And1OpenTheCampaignIntermission_Item3TheTitle()
	{
		var r = new GameRun(-1);
		r.Until(() => r.Game.gameMode == 200 && r.Shows("TextMeshProVer: ver.2019/02/21-0"));	// OnScreenLog's version line
		// Item 1 sets gameSelect 2 and item 0 sets gameSelect 1; both lead to mode 2200.
		Item(r, 1).Until(() => r.Game.gameMode == 2200);
		Assert.Equal(2, r.Game.gameSystemWork.gameSelect);
		r.NoExceptions();
		r = new GameRun(-1);
		Item(r, 0).Until(() => r.Game.gameMode == 2200);
		Assert.Equal(1, r.Game.gameSystemWork.gameSelect);
		r = new GameRun(-1);
		// Item 3 goes to the title, mode 1200.
		Item(r, 3).Until(() => r.Game.gameMode == 1200);
		Assert.False(r.Shows("TextMeshProVer: ver."));	// only the selector shows it
	}

	[Fact]
	public void Viewer_BattleTestPlaysAndReturns_GraphicsAndSoundMenus()
	{
		var r = new GameRun(-1);
		// Item 2 opens the viewer, mode 99991; the 20 frames let its top page draw.
		Item(r, 2).Until(() => r.Game.gameMode == 99991).Wait(20);
		Assert.True(r.Shows("「戦闘テスト画面トップ」"));
		r.Press("circle").Wait(3);	// the battle test menu, its units from the unit list (debug_csv/unitPrefab)
		Assert.True(r.Shows("1Pレディン(unit1_2)"));
		Assert.True(r.Shows("2Pディゴス(unit13_6)"));
		r.Press("down").Press("right").Press("circle");	// preset 1
		Assert.True(r.Shows("Name Elwin_vs_Bozel"));
		// Up returns to the play item. Phase 5200 is the battle running.
		r.Press("up").Press("circle").Until(() => Phase(r) == 5200);	// play the battle
		r.Until(() => r.Shows("StatusL/NamePlate/TMP_Name: エルウィン"));
		// The battle plays out and returns to phase 2000 within 1500 frames.
		r.Until(() => Phase(r) == 2000, 1500);
		r.Press("cross").Press("down").Press("circle").Wait(3);	// graphics viewer
		Assert.True(r.Shows("「グラフィック確認画面トップ」"));
		r.Press("circle").Wait(20);
		Assert.True(r.Shows("stand033(Clone)"));	// StandList row 33
		r.Press("cross").Wait(3).Press("cross").Press("down").Press("circle").Wait(3);	// sound test
		Assert.True(r.Shows("「その他テスト画面」"));
		r.Press("circle").Wait(3).Press("down").Press("right").Wait(3).Press("circle").Wait(5);
		Assert.True(r.Shows("sound: bgm01"));
		r.NoExceptions();
	}

	[Fact]
	public void Viewer_BackgroundCheckPage_NamesItsCutInCharacter()
	{
		var r = new GameRun(-1);
		Item(r, 2).Until(() => r.Game.gameMode == 99991).Wait(20);
		r.Press("circle").Wait(3).Press("down").Press("down").Press("down").Press("down").Press("down").Press("circle").Wait(5);	// the battle test menu's item 5
		Assert.True(r.Shows("「背景確認」"));
		Assert.True(r.Shows("カットインするキャラクター　No.100 名 キャラ100"));	// charactorData row 100 (the cut-in picker runs 60-190)
		r.NoExceptions();
	}

	// debug selector -> L1 intermission (scenario 2: R3 = the debug scenario select, right x2) -> sortie -> deployment -> the map;
	// the free cursor starts on Ledin: circle, circle = his move cursor (freeCursolMode 1200)
	public static GameRun ToMoveCursor(int scenario)
	{
		// Most steps here wait a fixed number of frames, so slower loading or longer animations
		// would put presses on the wrong screen.
		var r = new GameRun(-1).Wait(60).Press("circle").Wait(300);
		if (scenario == 2) r.Press("R3").Wait(20).Press("right").Wait(5).Press("right").Wait(5).Press("circle").Wait(200);
		r.Press("triangle").Wait(10).Press("circle").Wait(30).Press("circle").Until(() => r.Shows("TMP_MoneyNum:"), 1500);
		r.Wait(10).Press("down").Wait(5).Press("down").Wait(5).Press("circle").Wait(20).Press("up").Wait(5).Press("circle");
		r.Until(() => r.Shows("TextMeshPro_name: Ledin"), 300);
		// Circle is pressed, up to ten times, until the win conditions show, however many talk
		// pages come first.
		for (int i = 0; i < 10 && !r.Shows("TMP_WinText:"); i++) r.Wait(20).Press("circle").Wait(20);
		r.Until(() => r.Shows("TMP_WinText:"), 300).Press("circle").Until(() => r.Game.mapMainCTRL.freeCursolMode == 1000, 300);
		// Free cursor mode 1000 is the map cursor; two circles then open the hero's move cursor,
		// mode 1200.
		return r.Wait(30).Press("circle").Wait(30).Press("circle").Until(() => r.Game.mapMainCTRL.freeCursolMode == 1200, 60);
	}

	/// <summary>
	/// Each key is followed by one idle frame.
	/// </summary>
	public static GameRun Keys(GameRun r, params string[] keys) { foreach (string k in keys) r.Press(k).Wait(1); return r; }

	[Fact]
	public void MapDebugMenu_StartOnTheMoveCursor_RightStickMenus_Level50_VoiceText_FlagOn_UnitList()
	{
		var r = ToMoveCursor(1);
		// The hero is the first live unit of player type 0.
		UnitCTRL hero = r.Game.unitManager.unitCTRL.First(u => u != null && u.GetState() >= 0 && u.GetPlayerType() == 0);
		// The cursor position is kept so the end of the test can show the debug menus left the map
		// untouched.
		int x = r.Game.mapMainCTRL.mapViewCTRL.mapCursol_X, y = r.Game.mapMainCTRL.mapViewCTRL.mapCursol_Y;
		Keys(r, "start");
		Assert.True(r.Shows("上記守れる方のみ「はい」を選び進みください。"));	// the notice, on "no"
		Keys(r, "rdown", "circle", "rdown", "circle");
		Assert.True(r.Shows("「マップメインデバック画面」"));
		Keys(r, "circle", "rdown", "rdown", "circle");	// open debug menu, item 2: the commanders out to level 50
		// The level cheat raises the commander to level 50.
		Assert.Equal(50, hero.GetLevel());
		Keys(r, "start", "start", "rdown", "circle", "rdown", "rdown", "rdown", "circle", "rright");	// reopened past the notices; Yamada's menu, item 3
		Assert.True(r.Shows("「ボイス確認画面」") && r.Shows("messageNumber = 1") && r.Shows("必ず切り抜けましょう。"));
		// Scenario flag 2 is still off before the flag test.
		Assert.Equal(0, StWork.GetScenarioFlag(2));
		Keys(r, "start", "start", "circle", "rdown", "rdown", "rdown", "rdown", "rdown", "rdown", "circle", "rright", "rright", "circle");
		Assert.Equal(1, StWork.GetScenarioFlag(2));	// the flag test turned scenario flag 2 on
		Assert.True(r.Shows("--X----"));
		Keys(r, "start", "start", "circle", "rdown", "rdown", "circle", "rdown", "rdown", "rdown", "rdown", "rdown", "rdown", "rdown", "circle", "rright");
		Assert.True(r.Shows("unitList[1/9].GetCharactorName = <cspace=0.5em>Chris</cspace>"));	// kamo no te: the map's units
		Keys(r, "start");
		Assert.False(r.Shows("「ユニット移動」"));
		Assert.Equal((x, y, 1200), (r.Game.mapMainCTRL.mapViewCTRL.mapCursol_X, r.Game.mapMainCTRL.mapViewCTRL.mapCursol_Y, r.Game.mapMainCTRL.freeCursolMode));	// the map held still
		r.NoExceptions();
	}
}
