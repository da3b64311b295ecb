using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// Runs share the engine's static state, so tests in this collection never run in parallel.
/// </summary>
[CollectionDefinition("engine", DisableParallelization = true)]
public class EngineCollection { }

/// Starts the game through the player's scene, as the player does, and drives it with keys.
public sealed class GameRun
{
	public readonly GameMain Game;
	public readonly string SaveDir;

	public GameRun(int bootOption = 0, string saveDir = null)
	{
		// Each run gets its own save folder. USERPROFILE is pointed at it, so saves land under it
		// (see SavePath).
		SaveDir = saveDir ?? Path.Combine(Path.GetTempPath(), "lgr-tests", Guid.NewGuid().ToString("N"));
		Environment.SetEnvironmentVariable("USERPROFILE", SaveDir);
		// The boot option is static and is read when the scene is built, so it is set first.
		StDebug.bootOption = bootOption;
		EngineHost.LogEnabled = false;
		Game = GameScene.Build();
		EngineHost.Step();
	}

	public GameRun Wait(int frames) { GameScene.Frames(frames); return this; }
	public GameRun Press(params string[] keys) { GameScene.Frames(1, keys); return this; }

	/// Steps frames until the condition holds (fails the test after max frames).
	public GameRun Until(Func<bool> done, int max = 3000)
	{
		// done() is checked again after the loop, so a condition met on the last allowed frame
		// still passes.
		for (int i = 0; i < max && !done(); i++) GameScene.Frames(1);
		Assert.True(done(), "not reached; screen:\n" + Screen);
		return this;
	}

	public string Screen => string.Join("\n", EngineHost.ScreenLines());
	public bool Shows(string text) => EngineHost.ScreenLines().Any(l => l.Contains(text));
	public string SavePath(string name) => Path.Combine(SaveDir, "Saved Games", "Langrisser I & II", name + ".bin");
	public void NoExceptions() => Assert.Empty(EngineHost.Exceptions.Select(e => e.ToString()));
}
