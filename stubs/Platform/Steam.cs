// Stand-in for the Steam client (Steamworks): the achievements that the game unlocks through steam_
// (PS4_Trophy.UnlockTrophy on PC) are only recorded here, once the player's account is signed in (AccountData).
using System.Collections.Generic;

public static class steam_
{
	public static bool initialized;
	public static readonly List<int> unlockedAchievements = new List<int>();

	/// <summary>Starts the Steam client session (SteamAPI.Init); true when it runs.</summary>
	public static bool Init()
	{
		// This always reports success, unlike SteamAPI.Init, which returns false when the Steam
		// client is not running.
		initialized = true;
		return initialized;
	}

	public static void UnlockAchievement(int id)
	{
		if (initialized && !unlockedAchievements.Contains(id)) unlockedAchievements.Add(id);
	}
}
