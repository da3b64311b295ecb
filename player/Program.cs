using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

/// Starts the game as Unity would and drives it from a key script (a file, or standard input):
/// `--boot N` first sets StDebug.bootOption (-1 debug boot selector, 1/2 a campaign's intermission, 100 trial).
/// One step a line: key words pressed together for one frame, `wait N` frames, `screen` to print what is shown.
public static class Program
{
	public static int Main(string[] args)
	{
		int a = 0;
		if (args.Length > 1 && args[0] == "--boot")
		{
			StDebug.bootOption = int.Parse(args[1]);	// as the developers set it in the editor
			a = 2;
		}
		TextReader script = args.Length > a ? new StreamReader(args[a]) : Console.In;
		GameScene.Build();
		EngineHost.Step();
		string line;
		while (!EngineHost.QuitRequested && (line = script.ReadLine()) != null)
		{
			string[] words = line.Split('#')[0].Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);	// '#' starts a comment anywhere on the line
			if (words.Length == 0) continue;
			if (words[0] == "screen") PrintScreen();
			else if (words[0] == "wait") GameScene.Frames(words.Length > 1 ? int.Parse(words[1]) : 1, null);
			else GameScene.Frames(1, words);
		}
		PrintScreen();
		Console.WriteLine(EngineHost.QuitRequested ? "[quit]" : "[end of script]");
		return 0;
	}

	static void PrintScreen()
	{
		Console.WriteLine("---- screen (frame " + EngineHost.FrameCount + ") ----");
		foreach (string s in EngineHost.ScreenLines()) Console.WriteLine(s);
	}
}
