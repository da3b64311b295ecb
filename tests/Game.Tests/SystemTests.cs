/*
 * Checks two system services directly, not by keys: a transition layer's fade, timed by stepping
 * frames with GameScene.Frames, and the add-on content flags, which PlatformStore's test switch
 * feeds.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// The game's system parts as GameMain joins them: the fades, the add-on content check.
[Collection("engine")]
public class SystemTests
{
	[Fact]
	public void AFadeReachesOneAfterItsFrames()
	{
		// The run is built only so the engine is booted; it is not used afterwards.
		new GameRun();
		TransitionCTRL fade = StTransition.transitionCTRL;
		fade.SetTransitionAnime(3, StTransition.FADE_OUT);	// a layer the title leaves alone
		GameScene.Frames(30);
		Assert.InRange(fade.GetTransitionAnimeTime(3), 0.4f, 0.6f);
		GameScene.Frames(31);
		// With half done at 30 frames and the end by 61, the fade takes about 60 frames and then
		// goes idle.
		Assert.Equal(1.0f, fade.GetTransitionAnimeTime(3));
		Assert.Equal(StTransition.FADE_IDLE, fade.GetTransitionAnimeMode(3));
	}

	[Fact]
	public void AddOnContentIsNotOwnedUntilTheStoreSaysSo()
	{
		new GameRun();
		AddContentCheck dlc = StWork.addContentCTRL;
		Assert.All(Enumerable.Range(0, AddContentCheck.CONTENT_MAX), i => Assert.Equal(0, dlc.Get_ContentFlag(i)));
		// The ownership switch is turned off again in finally, so later tests in the collection
		// start with nothing owned.
		PlatformStore.SetOwnedForTest(StWork.ADDCONTENTS_NUM_2_URUSHI, true);
		try
		{
			dlc.Check_AddOnContent();
			Assert.Equal(1, dlc.Get_ContentFlag(StWork.ADDCONTENTS_NUM_2_URUSHI));
		}
		finally { PlatformStore.SetOwnedForTest(StWork.ADDCONTENTS_NUM_2_URUSHI, false); }
	}
}
