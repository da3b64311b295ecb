/*
 * Queues one bundle file name per slot (sprites, BGM, system voice), and the next Update loads
 * every queued slot and clears loadFlag; LoadAssetBundle runs that Update at once, so the sprite
 * bundle is there when it returns. A slot that already holds a bundle ignores new requests, so
 * switching the BGM type needs UnLoad_AssetBundle_Sound_BGM before LoadAssetBundleSoundBGM.
 */
using UnityEngine;

/// <summary>
/// アセットバンドル管理 (シーンオブジェクト "AssetBundlesCTRL"、StWork.assetBundlesCTRL): SpriteStudio 6 のアニメ、
/// 選んだ BGM タイプの BGM、システムボイスを StreamingAssets/AssetBundles/ から読む。
/// Load* の要求は次のフレームで読む。それまで GetLoadFlag() は 1、空きなら 0。
/// </summary>
public class AssetBundlesCTRL : MonoBehaviour
{
	private const int AB_SPRITESTUDIO = 0;
	private const int AB_SOUND_BGM = 1;
	private const int AB_SOUND_SYSTEMVOICE = 2;
	private static readonly string[] fileName = { "spritestudio", "sound_bgm", "sound_systemvoice" };	// BGM は + タイプ番号

	private AssetBundle[] assetBundle = new AssetBundle[3];
	private string[] loadRequest = new string[3];
	private int loadFlag;
	private int bgmType;

	public void Initialize()
	{
		loadFlag = 0;
		// The system save data must be loaded before this; the type picks the BGM file, e.g. type
		// 2 requests sound_bgm2.
		bgmType = StWork.systemSaveData.config_BGMtype;
	}

	public int GetLoadFlag() { return loadFlag; }

	public void SetAssetBundle_BGM_Type(int type) { bgmType = type; }

	/// <summary>SpriteStudio のバンドルをすぐ読む (デバッグビューアはその場で待つ)。</summary>
	public void LoadAssetBundle()
	{
		Request(AB_SPRITESTUDIO, fileName[AB_SPRITESTUDIO]);
		Update();
	}

	public void LoadAssetBundleSS6() { Request(AB_SPRITESTUDIO, fileName[AB_SPRITESTUDIO]); }
	public void LoadAssetBundleSoundBGM() { Request(AB_SOUND_BGM, fileName[AB_SOUND_BGM] + bgmType); }

	public void LoadAssetBundleSoundBGMSystemVoice()
	{
		LoadAssetBundleSoundBGM();
		Request(AB_SOUND_SYSTEMVOICE, fileName[AB_SOUND_SYSTEMVOICE]);
	}

	public void UnLoad_AssetBundle_Sound_BGM()
	{
		if (assetBundle[AB_SOUND_BGM] != null)
		{
			// Unload(false) frees the bundle but keeps assets already taken from it; clearing the
			// slot lets the next BGM request load again.
			assetBundle[AB_SOUND_BGM].Unload(false);
			assetBundle[AB_SOUND_BGM] = null;
		}
	}

	public AssetBundle GetAssetBundle_SpriteStudio() { return assetBundle[AB_SPRITESTUDIO]; }
	public AssetBundle GetAssetBundle_Sound_BGM() { return assetBundle[AB_SOUND_BGM]; }
	public AssetBundle GetAssetBundle_Sound_SystemVoice() { return assetBundle[AB_SOUND_SYSTEMVOICE]; }

	// 読み込み済みのバンドルはそのまま (Unity は同じバンドルを二度読めない)。
	private void Request(int index, string file)
	{
		if (assetBundle[index] != null) return;
		// A second request for a still empty slot before Update replaces the pending file name.
		loadRequest[index] = file;
		loadFlag = 1;
	}

	void Update()
	{
		if (loadFlag == 0) return;
		for (int i = 0; i < loadRequest.Length; i++)
		{
			if (loadRequest[i] == null) continue;
			assetBundle[i] = AssetBundle.LoadFromFile(Application.streamingAssetsPath + "/AssetBundles/" + loadRequest[i]);
			loadRequest[i] = null;
		}
		loadFlag = 0;
	}
}
