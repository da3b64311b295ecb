/*
 * Exercises three scene components outside the game's own flow. Each test builds the component in
 * the engine host, sizes its inspector arrays, calls its public methods, steps frames, and then
 * checks object state and the host's screen lines. The three components are ScorePaint's digit
 * display, MenuCTRL's pad-driven cursor with its number row and background animation, and
 * WindowPartsCTRL's text parts and animation. Each test starts with EngineHost.Reset, so scene
 * objects and recorded exceptions from one test do not carry into the next.
 */
using System;
using System.IO;
using System.Linq;
using GameCommon;
using UnityEngine;
using Xunit;

// Components that a Unity scene or prefab held (no game code creates them), placed on scene objects and run frame by frame.
[Collection("engine")]
public class ComponentTests
{
	// the owner's Update that drove the component in Unity (its caller is not in the game's code)
	class Owner : MonoBehaviour { public Action tick; void Update() => tick(); }

	/// <summary>
	/// The keys are set once and then held for all n frames. Frames(1, "down") is a one-frame
	/// press, and a following Frames(n) with no keys passes an empty set for its frames.
	/// </summary>
	static void Frames(int n, params string[] keys) { EngineHost.SetHeldKeys(keys); for (int i = 0; i < n; i++) EngineHost.Step(); }

	[Fact]
	public void ScorePaint_ShowsScoreAndCountAsDigitSpritesAndPaintsOff()
	{
		EngineHost.Reset();
		// These lengths are set before CreateSceneObject below. They give five score digits and
		// two count digits, each with its own object and renderer, plus ten digit sprites per
		// display, indexed by digit value.
		foreach (var (field, n) in new[] { ("ScoreOBJ", 5), ("ScoreSr", 5), ("ScoreNumber", 10), ("CountOBJ", 2), ("CountSr", 2), ("CountNumber", 10) })
			EngineHost.SetLinkArrayLength(typeof(ScorePaint), field, n);
		var sp = EngineHost.CreateSceneObject("ScorePaint").GetComponent<ScorePaint>();
		sp.Initialize();
		// The number 305 has three digits and 7 has one, so the checks below expect three of the
		// five score objects and one of the two count objects to be active.
		sp.SetScore(305); sp.SetCount(7);
		Frames(1);
		Assert.Equal(new[] { true, true, true, false, false }, sp.ScoreOBJ.Select(o => o.activeSelf));
		// Digits are stored lowest first: 305 becomes 5, 0, 3 in slots 0 to 2. IndexOf maps each
		// renderer's sprite back to its digit value.
		Assert.Equal(new[] { 5, 0, 3 }, sp.ScoreSr.Take(3).Select(r => Array.IndexOf(sp.ScoreNumber, r.sprite)));
		Assert.Equal(new[] { true, false }, sp.CountOBJ.Select(o => o.activeSelf));
		Assert.Same(sp.CountNumber[7], sp.CountSr[0].sprite);
		sp.SetScore(0);
		// Zero still shows one digit, not an empty display.
		Assert.Equal(1, sp.ScoreOBJ.Count(o => o.activeSelf));
		sp.PaintOff();
		Assert.DoesNotContain(sp.ScoreOBJ.Concat(sp.CountOBJ), o => o.activeSelf);
	}

	[Fact]
	public void MenuCTRL_TakesPadMovesAndDecisions_ShowsNumber_AnimatesBackground()
	{
		EngineHost.Reset();
		// The player's input settings map the key words used below ("down", "circle", "cross") to
		// the pad input that _SystemCTRL reads.
		GameScene.LoadInputSettings(Path.Combine(EngineHost.ResourcesRoot, "../../../player/InputManager.txt"));
		EngineHost.SetLinkArrayLength(typeof(MenuCTRL), "menuItemOBJ", 3);
		EngineHost.SetLinkArrayLength(typeof(MenuCTRL), "menuNumberCTRL", 1);
		EngineHost.SetLinkArrayLength(typeof(NumberCTRL), "numImage", 10);
		EngineHost.SetLinkArrayLength(typeof(SpriteAnimeCTRL), "clip", 1);
		// StWork's static systemSaveData is set through reflection to a fresh SystemBackupData
		// before the system and sound controllers are made.
		typeof(GameMain).Assembly.GetType("StWork").GetField("systemSaveData").SetValue(null, new SystemBackupData());
		var sys = EngineHost.CreateSceneObject("_SystemCTRL").AddComponent<_SystemCTRL>();
		sys.Init_Joystick(2);
		var sound = EngineHost.CreateSceneObject("GameSound").AddComponent<SoundPlayerCTRL>();
		sound.Initialize(new SystemBackupData(), "csv/BGMList", "csv/SElist");
		var menu = EngineHost.CreateSceneObject("Menu").GetComponent<MenuCTRL>();
		// the scene's inspector values: three items in a column, the number sheet's first sprite, the help sprite
		var items = menu.menuItemOBJ.Select(o => o.GetComponent<MenuItemCTRL>()).ToArray();
		// The item numbers are 10, 11 and 12. In cursolMove, entry 0 is the item above (−1 for
		// item 0) and entry 1 is the item below, with −1 for item 2, so a down press there leaves
		// the cursor where it is.
		for (int i = 0; i < 3; i++) { items[i].itemNumber = 10 + i; items[i].subMenuFlag = -1; items[i].cursolMove = new[] { i - 1, i < 2 ? i + 1 : -1, -1, -1 }; }
		menu.menuNumberCTRL[0].numImage[0].sprite = Resources.LoadAll<Sprite>("number/num")[0];
		menu.targetOBJ.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("menulist/help0");
		menu.Initialize(sys, sound, 0, 0);
		int action = 0;
		// Each frame the owner updates the joystick and then the menu cursor. action keeps the
		// cursor call's return for the frame just run.
		new GameObject("Owner").AddComponent<Owner>().tick = () => { sys.Call_JoystickUpdate(1); action = menu.Call_MenuCursolCTRL(1f, 1); };
		bool Selected(int i) => items[i].selectedOBJ.GetComponent<SpriteRenderer>().enabled;

		Frames(32);	// the items slide in, then the cursor takes input
		Assert.True(Selected(0) && !Selected(1));
		Assert.True(menu.screenBGAnime.gameObject.activeSelf && menu.screenBGAnime.Get_AnimeState() == 1);
		Frames(1, "down");
		// The move sound is on screen after the one-frame press, but the cursor position is only
		// checked after 12 further frames.
		Assert.Contains("sound: se_008", EngineHost.ScreenLines());
		Frames(12);
		Assert.Equal(1, menu.Get_MenuCursolPos());
		Assert.True(Selected(1) && !Selected(0));
		Frames(1, "down"); Frames(12);
		Frames(1, "down"); Frames(12);	// item 2 has nothing below it
		Assert.Equal(2, menu.Get_MenuCursolPos());
		Frames(1, "circle");
		// Circle on item 2 returns its itemNumber, 12. The next frame without a key returns 0, and
		// cross returns −1.
		Assert.Equal(12, action);
		Frames(1);
		Assert.Equal(0, action);
		Frames(1, "cross");
		Assert.Equal(-1, action);

		menu.Set_MenuNumber(0, 123);
		var digits = menu.menuNumberCTRL[0].numImage;
		// The value 123 is shown lowest digit first, so renderers 0 to 2 get num_3, num_2 and
		// num_1, and the other seven stay disabled.
		Assert.Equal(new[] { "num_3", "num_2", "num_1" }, digits.Take(3).Select(r => r.sprite.name));
		Assert.True(digits.Take(3).All(r => r.enabled) && !digits.Skip(3).Any(r => r.enabled));
		Frames(30);
		// The background animation state was 1 after the slide-in and reads 0 after these 30
		// frames.
		Assert.Equal(0, menu.screenBGAnime.Get_AnimeState());
		Assert.Empty(EngineHost.Exceptions);
	}

	[Fact]
	public void WindowPartsCTRL_ShowsTextParts_PlaysItsOwnAnimation_Hides()
	{
		EngineHost.Reset();
		var screen = EngineHost.CreateSceneObject("SpriteScreen");
		var win = EngineHost.CreateSceneObject("WindowParts").GetComponent<WindowPartsCTRL>();
		// The SpriteStudioCTRL prefab is instanced under screen, which is why the test reads child
		// 0 below. The text part paths "/text0" and "/text1" show up under window(Clone) in the
		// screen lines.
		win.Initialize(null, -5, Resources.Load<GameObject>("prefab/SpriteStudioCTRL"), null, screen, 2, 2, "UI/Window/", "window",
			new[] { "open", "close" }, "window_cell", new[] { "frame" }, new[] { "cell0" }, new[] { "/text0", "/text1" });
		new GameObject("Owner").AddComponent<Owner>().tick = win.myUpdate;
		win.SetWindowActive(true);
		win.ChangeTextParts(0, "Officer"); win.ChangeTextParts(1, "Level 12");
		win.ChangeNumberParts(0, 3, 0, 120); win.SetPartsVisible(1, true);	// SpriteStudioCTRL's parts calls draw nothing (empty in the first commit)
		// Animation index 1 is "close" in the name list given to Initialize. GetAnimeStatus is
		// true while it plays and false after the 60 frames below.
		win.SetAnimation(1, 0);
		Frames(2);
		var anime = screen.transform.GetChild(0).GetComponent<SpriteStudioCTRL>().nativeAnime;
		Assert.True(anime.GetCurrentAnimatorStateInfo(0).IsName("close") && win.GetAnimeStatus());
		// A text object is placed as a child of the null part with the same index.
		Assert.Same(win.GetNullPartsObject(0).transform, win.textOBJ[0].transform.parent);
		Assert.Contains("SpriteScreen/window(Clone)_Root/window(Clone)/text0/textMeshOBJ(Clone): Officer", EngineHost.ScreenLines());
		Assert.Contains("SpriteScreen/window(Clone)_Root/window(Clone)/text1/textMeshOBJ(Clone): Level 12", EngineHost.ScreenLines());
		Frames(60);
		Assert.False(win.GetAnimeStatus());
		win.SetWindowActive(false);
		// Hiding the window also removes its text from the screen lines.
		Assert.DoesNotContain(EngineHost.ScreenLines(), l => l.Contains("Officer"));
		Assert.Empty(EngineHost.Exceptions);
	}
}
