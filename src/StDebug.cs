/*
 * Global debug switches, all integers that start at zero.
 */
using UnityEngine;

internal static class StDebug
{
	public static int speedUp;
	public static int bgmAssetBundleLoad;
	public static int systemVoiceAssetBundleLoad;
	public static int bootOption = 0;
}
