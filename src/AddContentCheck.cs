using UnityEngine;

/// <summary>
/// 追加コンテンツ確認 (scene object "AddContentCheck", StWork.addContentCTRL): asks the platform store whether
/// each add-on content StWork.ADDCONTENTS_NUM_0..8 is owned. Get_ContentFlag: 1 owned (CONTENT_FLAG.DOWNLOAD), 0 not.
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

	public int Get_ContentFlag(int index) { return contentFlag[index]; }
}
