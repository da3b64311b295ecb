/*
 * Caches store ownership per add-on index: Check_AddOnContent asks PlatformStore once for each of
 * the nine indices and stores 1 or 0, and Get_ContentFlag reads only that cache, so it reports 0
 * until a check has run.
 */
using UnityEngine;

/// <summary>
/// 追加コンテンツ確認 (シーンオブジェクト "AddContentCheck"、StWork.addContentCTRL): 追加コンテンツ
/// StWork.ADDCONTENTS_NUM_0..8 を持っているかプラットフォームのストアに聞く。Get_ContentFlag: 1 所持 (CONTENT_FLAG.DOWNLOAD)、0 なし。
/// </summary>
public class AddContentCheck : MonoBehaviour
{
	public const int CONTENT_MAX = 9;

	private int[] contentFlag = new int[CONTENT_MAX];

	public void Initialize()
	{
		for (int i = 0; i < CONTENT_MAX; i++) contentFlag[i] = 0;
	}

	public void Check_AddOnContent()
	{
		for (int i = 0; i < CONTENT_MAX; i++) contentFlag[i] = PlatformStore.IsAddOnContentOwned(i) ? 1 : 0;
	}

	/// <summary>
	/// An index outside 0-8 throws IndexOutOfRangeException.
	/// </summary>
	public int Get_ContentFlag(int index) { return contentFlag[index]; }
}
