/// <summary>
/// プレイヤーのプラットフォームアカウント (PC では Steam)。GameMain は起動の最初にサインインし、その後で
/// トロフィー / 実績 (steam_ を通す PS4_Trophy) と追加コンテンツを聞く。
/// </summary>
public static class AccountData
{
	public static void Initialize()
	{
		steam_.Init();
	}
}
