/*
 * Shared transition controller and fade codes; FADE_IN is implicitly 0.
 */
using UnityEngine;

internal static class StTransition
{
	public static TransitionCTRL transitionCTRL;
	public static int FADE_IN;
	public static int FADE_NONE = -1;
	public static int FADE_IDLE = 1;
	public static int FADE_OUT = 2;
}
