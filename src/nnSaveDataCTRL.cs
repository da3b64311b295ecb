/*
 * Static save and add-on entry points that do nothing here: the save, load and lifecycle calls
 * return at once, and the queries report nothing found.
 */
using UnityEngine;

public class nnSaveDataCTRL : MonoBehaviour
{
	private void Start()
	{
	}

	private void Update()
	{
		
	}

	public static void SaveDataInitialized()
	{
	}

	public static void SaveDataTarm()
	{
	}

	public static void SaveDataSave(byte[] data, int size)
	{
		
	}

	public static void SaveDataLoad(byte[] data, int size)
	{
	}

	public static void My_ShowShopSubScriptionList(long Id)
	{
		Debug.Log("My_ShowShopSubScriptionList start");
		Debug.Log("My_ShowShopSubScriptionList end");
	}

	public static bool My_QueryMountCacheSize(ref long pOutValue, int targetIndex)
	{
		// Reports a cache size of 0 and failure.
		pOutValue = 0L;
		return false;
	}

	public static bool My_Mount(char[] name, int targetIndex, byte[] pCacheBuffer, long cacheBufferSize)
	{
		return false;
	}

	public static int My_CountAddOnContent()
	{
		// Always returns 0, so no add-on content is counted or listed.
		return 0;
	}

	public static int My_ListAddOnContent(int[] outIndices, int offset, int count)
	{
		return 0;
	}
}
