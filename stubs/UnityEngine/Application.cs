// Stand-in for the Unity engine: Debug, Time, Input, Application, QualitySettings, LayerMask and the namespaces named only in `using` lines.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public static class Debug
	{
		public static void Log(object message) { if (EngineHost.LogEnabled) Console.Error.WriteLine(message); }
		public static void Break() { }
	}

	public static class Time
	{
		/// <summary>
		/// Fixed at 1/60 and not scaled by timeScale, unlike Unity, whose deltaTime is the measured
		/// frame time times timeScale.
		/// </summary>
		public static float deltaTime => 1f / 60f;
		public static int frameCount { get; internal set; }
		public static float realtimeSinceStartup => frameCount / 60f;
		public static float timeScale { get; set; } = 1f;
	}

	public enum KeyCode { F1 = 282 }

	// Virtual buttons and axes answer from the key words the host holds down this frame.
	public static class Input
	{
		internal static HashSet<string> held = new HashSet<string>(), prev = new HashSet<string>();
		internal static void Clear() { held.Clear(); prev.Clear(); positive.Clear(); negative.Clear(); }
		static readonly Dictionary<string, List<string>> positive = new Dictionary<string, List<string>>(), negative = new Dictionary<string, List<string>>();

		internal static void Map(string name, string key, bool isPositive)
		{
			var d = isPositive ? positive : negative;
			if (!d.TryGetValue(name, out var keys)) d[name] = keys = new List<string>();
			if (!keys.Contains(key)) keys.Add(key);
		}

		static bool Any(Dictionary<string, List<string>> d, string name, HashSet<string> set) => d.TryGetValue(name, out var keys) && keys.Exists(set.Contains);
		public static bool GetButton(string buttonName) => Any(positive, buttonName, held);
		public static bool GetButtonDown(string buttonName) => Any(positive, buttonName, held) && !Any(positive, buttonName, prev);
		public static bool GetButtonUp(string buttonName) => !Any(positive, buttonName, held) && Any(positive, buttonName, prev);
		/// <summary>
		/// Gives only -1, 0 or 1 at once, where Unity smooths key-driven axes over time.
		/// </summary>
		public static float GetAxis(string axisName) => (Any(positive, axisName, held) ? 1f : 0f) - (Any(negative, axisName, held) ? 1f : 0f);
		public static bool GetKeyDown(KeyCode key) => held.Contains(key.ToString()) && !prev.Contains(key.ToString());
		public static string[] GetJoystickNames() => EngineHost.JoystickName == null ? new string[0] : new[] { EngineHost.JoystickName };
	}

	public static class Application
	{
		public static int targetFrameRate { get; set; } = -1;
		public static string dataPath => Resources.Root == null ? Environment.CurrentDirectory : Path.GetDirectoryName(Resources.Root);
		public static string streamingAssetsPath => Path.Combine(dataPath, "StreamingAssets");
		public static void Quit() => EngineHost.QuitRequested = true;
	}

	public static class QualitySettings { public static int vSyncCount { get; set; } }

	public static class LayerMask
	{
		static readonly Dictionary<string, int> layers = new Dictionary<string, int> { { "Default", 0 }, { "TransparentFX", 1 }, { "Ignore Raycast", 2 }, { "Water", 4 }, { "UI", 5 } };
		public static int NameToLayer(string layerName)
		{
			// An unknown layer name gets the next number from 8 on, unlike Unity, which returns
			// -1.
			if (!layers.TryGetValue(layerName, out int n)) layers[layerName] = n = 8 + layers.Count - 5;
			return n;
		}
	}
}

// Namespaces the game only names in `using` lines (a namespace exists in an assembly only through a type in it).
namespace UnityEngine.UI { internal class NamespaceMarker { } }
namespace UnityEngine.SceneManagement { internal class NamespaceMarker { } }
namespace UnityEngine.EventSystems { internal class NamespaceMarker { } }
namespace UnityEngine.Profiling { internal class NamespaceMarker { } }
namespace UnityEngine.Experimental.Rendering { internal class NamespaceMarker { } }
