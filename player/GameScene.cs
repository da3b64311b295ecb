using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

/// The scene that Unity would load: the objects the game finds by name, with their components,
/// and GameMain with its inspector links. The player and the tests start the game through it.
public static class GameScene
{
	static readonly string[] Cameras = { "Main Camera", "BattleCameraLeft", "BattleCameraRight", "BattleCameraMain", "MapUICamera" };

	/// Reads the Input Manager settings (InputManager.txt beside the program) into the engine's input.
	public static void LoadInputSettings(string path = null)
	{
		path = path ?? Path.Combine(AppContext.BaseDirectory, "InputManager.txt");
		foreach (string raw in File.ReadAllLines(path))
		{
			string line = raw.Trim();
			if (line.Length == 0 || line.StartsWith("#")) continue;
			string[] w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
			if (w[0] == "pad") EngineHost.JoystickName = line.Substring(4).Trim();
			else if (w[0] == "button") EngineHost.MapButton(w[1], w[2]);
			else if (w[0] == "axis") EngineHost.MapAxis(w[1], w[2], w[3]);
		}
	}

	/// Runs n frames with the keys held; a key press (keys given) is then released for one frame.
	public static void Frames(int n, IEnumerable<string> keys = null)
	{
		EngineHost.SetHeldKeys(keys ?? Array.Empty<string>());
		for (int i = 0; i < n && !EngineHost.QuitRequested; i++) EngineHost.Step();
		if (keys == null || EngineHost.QuitRequested) return;
		EngineHost.SetHeldKeys(Array.Empty<string>());
		EngineHost.Step();
	}

	/// Builds the scene and adds GameMain (its Start runs on the first frame).
	public static GameMain Build()
	{
		EngineHost.Reset();
		LoadInputSettings();
		EngineHost.SetLinkArrayLength(typeof(MapViewCTRL), "mapEffectOBJ", 32);	// prefab/MapViewCTRL: unLoadMap walks 32 before Initialize
		EngineHost.SetLinkArrayLength(typeof(MapViewCTRL), "mapItemOBJ", 4);
		EngineHost.SetLinkArrayLength(typeof(TileMapCTRL), "grid", 6);	// map layers 0-5 (ranges, magic area), tiles 0-9
		EngineHost.SetLinkArrayLength(typeof(TileMapCTRL), "tile", 10);	// tile 9: the enemy range marks on the unit (MapMain.ChangeUnitMoveRange)
		EngineHost.SetLinkArrayLength(typeof(MapDamageNumber), "Sp", 70);	// prefab battle numbers: 10 digits per sprite type, 7 drop types (its header)
		foreach (string f in new[] { "FontWidth", "MaxFrame", "DropTransY", "DropTransX", "DropScaleY", "DropScaleX", "DropColorA" }) EngineHost.SetLinkArrayLength(typeof(MapDamageNumber), f, 7);
		EngineHost.SetClipLength("result_lose", 6f);	// the game-over clip outlasts the 1 s fade that starts at 80% of it; the map waits for both
		EngineHost.SetClipLength("Logo_EN(Clone)", 2f);	// メーカーロゴは1秒のフェードインより長く、その間の決定でタイトルへ進める
		EngineHost.SetLinkEmpty(typeof(AnimationPartsCTRL), "animationOBJ");	// prefab/AnimationPartsCTRL: set by its Initialize
		if (string.IsNullOrEmpty(Environment.GetEnvironmentVariable("USERPROFILE")))
			Environment.SetEnvironmentVariable("USERPROFILE", Path.GetFullPath("save"));
		EngineHost.CreateSceneObject("_SystemCTRL").AddComponent<_SystemCTRL>();
		GameObject ps4 = EngineHost.CreateSceneObject("PS4");
		ps4.AddComponent<PS4_NetworkSub>();
		ps4.AddComponent<PS4_Trophy>();
		EngineHost.CreateSceneObject("AddContentCheck").AddComponent<AddContentCheck>();
		EngineHost.CreateSceneObject("GameSound").AddComponent<SoundPlayerCTRL>();
		EngineHost.CreateSceneObject("AssetBundlesCTRL").AddComponent<AssetBundlesCTRL>();
		EngineHost.CreateSceneObject("Transition").AddComponent<TransitionCTRL>();
		EngineHost.CreateSceneObject("TextMeshProMes").AddComponent<TMPro.TextMeshPro>();
		EngineHost.CreateSceneObject("TextMeshProVer").AddComponent<TMPro.TextMeshPro>();
		EngineHost.CreateSceneObject("BravirexLog");
		EngineHost.CreateSceneObject("MelroroLog");
		EngineHost.CreateSceneObject("OnScreenLog").AddComponent<OnScreenLog>();	// writes the on-screen log texts each frame
		foreach (string name in Cameras) EngineHost.CreateSceneObject(name).AddComponent<Camera>();
		GameMain game = new GameObject("GameMain").AddComponent<GameMain>();
		// the managers' inspector links are filled by the game at run time
		game.unitManager = new GameObject("UnitManager").AddComponent<UnitManager>();
		game.windowManager = new GameObject("WindowManager").AddComponent<WindowManager>();
		game.effectManager = new GameObject("EffectManager").AddComponent<EffectManager>();
		return game;
	}
}
