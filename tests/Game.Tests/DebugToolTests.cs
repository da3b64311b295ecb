using System.Reflection;
using UnityEngine;
using Xunit;

// Issue 10: the developer tools (jobs.md B3, B5, §2.6), driven through the player's scene with the debug boot option.
[Collection("engine")]
public class DebugToolTests
{
	static int Phase(GameRun r) => (int)typeof(MelroroDebugDisp).GetField("Phase", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Public).GetValue(r.Game.melroroDebugDisp);

	// the debug boot selector takes keys; item n by n presses of down
	static GameRun Item(GameRun r, int n)
	{
		r.Until(() => r.Game.gameMode == 200 && r.Game.gameModePhase == -1 && r.Game.waitFlame == 0);
		for (int i = 0; i < n; i++) r.Press("down");
		return r.Press("circle");
	}

	[Fact]
	public void BootSelector_ShowsVersionLine_Items0And1OpenTheCampaignIntermission_Item3TheTitle()
	{
		var r = new GameRun(-1);
		r.Until(() => r.Game.gameMode == 200 && r.Shows("TextMeshProVer: ver.2019/02/21-0"));	// B5: OnScreenLog's version line
		Item(r, 1).Until(() => r.Game.gameMode == 2200);
		Assert.Equal(2, r.Game.gameSystemWork.gameSelect);
		r.NoExceptions();
		r = new GameRun(-1);
		Item(r, 0).Until(() => r.Game.gameMode == 2200);
		Assert.Equal(1, r.Game.gameSystemWork.gameSelect);
		r = new GameRun(-1);
		Item(r, 3).Until(() => r.Game.gameMode == 1200);
		Assert.False(r.Shows("TextMeshProVer: ver."));	// only the selector shows it
	}

	[Fact]
	public void OnScreenLog_MessageGivenShowsInItsText()
	{
		var r = new GameRun(-1).Wait(5);
		OnScreenLog.SetMassage("flag test 12 ON");
		OnScreenLog.SetMassageFlag(true);
		r.Wait(1);
		Assert.True(r.Shows("TextMeshProMes: flag test 12 ON"));
		OnScreenLog.SetMassageFlag(false);
		r.Wait(1);
		Assert.False(r.Shows("flag test 12 ON"));
	}

	[Fact]
	public void Viewer_BattleTestPlaysAndReturns_GraphicsAndSoundMenus()
	{
		var r = new GameRun(-1);
		Item(r, 2).Until(() => r.Game.gameMode == 99991).Wait(20);
		Assert.True(r.Shows("「戦闘テスト画面トップ」"));
		r.Press("circle").Wait(3);	// D1: the battle test menu, its units from the unit list (debug_csv/unitPrefab)
		Assert.True(r.Shows("1Pレディン(unit1_2)"));
		Assert.True(r.Shows("2Pディゴス(unit13_6)"));
		r.Press("down").Press("right").Press("circle");	// preset 1
		Assert.True(r.Shows("Name Elwin_vs_Bozel"));
		r.Press("up").Press("circle").Until(() => Phase(r) == 5200);	// play the battle
		r.Until(() => r.Shows("StatusL/NamePlate/TMP_Name: エルウィン"));
		r.Until(() => Phase(r) == 2000, 1500);
		r.Press("cross").Press("down").Press("circle").Wait(3);	// D2: graphics viewer
		Assert.True(r.Shows("「グラフィック確認画面トップ」"));
		r.Press("circle").Wait(20);
		Assert.True(r.Shows("stand033(Clone)"));	// StandList row 33
		r.Press("cross").Wait(3).Press("cross").Press("down").Press("circle").Wait(3);	// D3: sound test
		Assert.True(r.Shows("「その他テスト画面」"));
		r.Press("circle").Wait(3).Press("down").Press("right").Wait(3).Press("circle").Wait(5);
		Assert.True(r.Shows("sound: bgm01"));
		r.NoExceptions();
	}
}
