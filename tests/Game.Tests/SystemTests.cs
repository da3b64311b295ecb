using System.Linq;
using GameCommon;
using UnityEngine;
using Xunit;

/// The game's system parts as GameMain joins them: save and load, the pad, the fades, the add-on content check.
[Collection("engine")]
public class SystemTests
{
	static _SystemCTRL SystemOf() => GameObject.Find("_SystemCTRL").GetComponent<_SystemCTRL>();

	[Fact]
	public void SystemAndGameDataSavedAreLoadedBackEqual()
	{
		var run = new GameRun();
		_SystemCTRL sys = SystemOf();
		StWork.systemSaveData.config_BGMVolume = 1;
		StWork.systemSaveData.L1_Headder[3].info_Money = 4321;
		sys.Save_SystemBackupData();
		run.Game.gameSystemWork.money = 777;
		run.Game.gameSystemWork.scenarioNumber = 2;
		sys.Save_GameBackupData(12, run.Game.unitManager.GetUnitWork(), run.Game.gameSystemWork);
		Assert.False(sys.CheckBackupDataSaveError());
		Assert.Equal(2, sys.Check_GameBackupData(12));

		var next = new GameRun(saveDir: run.SaveDir);	// a second start reads the system save
		Assert.Equal(1, StWork.systemSaveData.config_BGMVolume);
		Assert.Equal(4321, StWork.systemSaveData.L1_Headder[3].info_Money);
		GameBackupData loaded = SystemOf().Load_GameBackupData(12);
		Assert.False(SystemOf().CheckBackupDataLoadError());
		Assert.Equal(777, loaded.gameSystem.money);
		Assert.Equal(2, loaded.gameSystem.scenarioNumber);
		Assert.Equal(0, SystemOf().Check_GameBackupData(13));
		next.NoExceptions();
	}

	[Fact]
	public void AButtonCountsAsPressedOnItsFirstFrameOnly()
	{
		new GameRun();
		EngineHost.SetHeldKeys(new[] { "circle" });
		EngineHost.Step();
		Assert.Equal(1, SystemOf().Get_Button(0, PadInputCTRL.BUTTON_RKEY_R));
		EngineHost.Step();
		Assert.NotEqual(1, SystemOf().Get_Button(0, PadInputCTRL.BUTTON_RKEY_R));
		Assert.Equal(0, SystemOf().Get_Button(0, PadInputCTRL.BUTTON_RKEY_D));
	}

	[Fact]
	public void AFadeReachesOneAfterItsFrames()
	{
		new GameRun();
		TransitionCTRL fade = StTransition.transitionCTRL;
		fade.SetTransitionAnime(3, StTransition.FADE_OUT);	// a layer the title leaves alone
		GameScene.Frames(30);
		Assert.InRange(fade.GetTransitionAnimeTime(3), 0.4f, 0.6f);
		GameScene.Frames(31);
		Assert.Equal(1.0f, fade.GetTransitionAnimeTime(3));
		Assert.Equal(StTransition.FADE_IDLE, fade.GetTransitionAnimeMode(3));
	}

	[Fact]
	public void AddOnContentIsNotOwnedUntilTheStoreSaysSo()
	{
		new GameRun();
		AddContentCheck dlc = StWork.addContentCTRL;
		Assert.All(Enumerable.Range(0, AddContentCheck.CONTENT_MAX), i => Assert.Equal(0, dlc.Get_ContentFlag(i)));
		PlatformStore.SetOwnedForTest(StWork.ADDCONTENTS_NUM_2_URUSHI, true);
		try
		{
			dlc.Check_AddOnContent();
			Assert.Equal(1, dlc.Get_ContentFlag(StWork.ADDCONTENTS_NUM_2_URUSHI));
		}
		finally { PlatformStore.SetOwnedForTest(StWork.ADDCONTENTS_NUM_2_URUSHI, false); }
	}
}
