// Stand-in for the console/PC platform store (Steam DLC ownership, PlayStation Store / Nintendo eShop add-ons)
// that AddContentCheck asks. It answers "not owned" for every add-on content: the DLC checks stay in force.
// Only a test may mark a content owned, through SetOwnedForTest.
using System.Collections.Generic;

public static class PlatformStore
{
	/// <summary>
	/// The set starts empty in every process and is shared by all tests that run in it.
	/// </summary>
	private static readonly HashSet<int> owned = new HashSet<int>();

	/// <summary>Whether the player owns the add-on content (StWork.ADDCONTENTS_NUM_*).</summary>
	public static bool IsAddOnContentOwned(int contentIndex) { return owned.Contains(contentIndex); }

	/// <summary>For tests only: mark a content owned or not owned.</summary>
	public static void SetOwnedForTest(int contentIndex, bool isOwned)
	{
		if (isOwned) owned.Add(contentIndex); else owned.Remove(contentIndex);
	}
}
