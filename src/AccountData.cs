/// <summary>
/// The player's platform account (Steam on PC). GameMain signs in first thing at start-up, before the
/// trophies / achievements (PS4_Trophy over steam_) and the add-on contents are asked.
/// </summary>
public static class AccountData
{
	public static void Initialize()
	{
		steam_.Init();
	}
}
