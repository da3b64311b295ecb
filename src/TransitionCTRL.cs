using UnityEngine;

/// <summary>
/// 画面切り替え (scene object "Transition", kept in StTransition.transitionCTRL): the screen fades and the
/// "now loading / saving" animation. A fade runs FADE_TIME seconds (as the 1 second BGM fades that start with it);
/// its time goes 0 to 1, then a fade-in leaves the screen clear (FADE_NONE) and a fade-out black (FADE_IDLE).
/// </summary>
public class TransitionCTRL : MonoBehaviour
{
	public const int TRANSITION_MAX = 4;	// fade layers (callers use 0)
	public const float FADE_TIME = 1.0f;
	public const string SIMPLE_SPRITE_FILE = "transition/loading";	// sprite sheet of the loading animation (+number)
	public const float SIMPLE_SPRITE_TIME = 1.0f;

	public SimpleSpriteAnimeCTRL simpleSpriteAnimeCTRL;

	private int[] transitionMode = new int[TRANSITION_MAX];
	private float[] transitionTime = new float[TRANSITION_MAX];

	public void Initialize()
	{
		for (int i = 0; i < TRANSITION_MAX; i++)
		{
			SetTransitionAnime(i, StTransition.FADE_NONE);
		}
		DeleteSimpleSpriteAnime();
	}

	/// <summary>mode: StTransition.FADE_IN / FADE_OUT start a fade, FADE_NONE (clear) / FADE_IDLE (black) set the screen.</summary>
	public void SetTransitionAnime(int number, int mode)
	{
		transitionMode[number] = mode;
		transitionTime[number] = (mode == StTransition.FADE_IN || mode == StTransition.FADE_OUT) ? 0.0f : 1.0f;
	}

	public float GetTransitionAnimeTime(int number) { return transitionTime[number]; }
	public int GetTransitionAnimeMode(int number) { return transitionMode[number]; }

	/// <summary>Shows the loading animation (number: its sprite set, -1 the usual one) with the word wordNumber of csv/GameWordList.</summary>
	public void SetSimpleSpriteAnime(int number, int wordNumber)
	{
		simpleSpriteAnimeCTRL.gameObject.SetActive(true);
		simpleSpriteAnimeCTRL.Initialize(SIMPLE_SPRITE_FILE + (number < 0 ? "" : number.ToString()), SIMPLE_SPRITE_TIME);
		simpleSpriteAnimeCTRL.SetText(StData.gameSystemWordData[wordNumber].worddata[StWork.selectLanguage]);
	}

	public void DeleteSimpleSpriteAnime() { simpleSpriteAnimeCTRL.gameObject.SetActive(false); }

	void Update()
	{
		for (int i = 0; i < TRANSITION_MAX; i++)
		{
			if (transitionTime[i] >= 1.0f) continue;
			transitionTime[i] += Time.deltaTime / FADE_TIME;
			if (transitionTime[i] < 1.0f) continue;
			transitionTime[i] = 1.0f;
			transitionMode[i] = (transitionMode[i] == StTransition.FADE_IN) ? StTransition.FADE_NONE : StTransition.FADE_IDLE;
		}
	}
}
