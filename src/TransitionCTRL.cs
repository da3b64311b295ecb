using UnityEngine;

/// <summary>
/// 画面切り替え (シーンオブジェクト "Transition"、StTransition.transitionCTRL に持つ): 画面のフェードと
/// 「ロード中 / セーブ中」のアニメ。フェードは FADE_TIME 秒 (同時に始まる BGM の 1 秒フェードと同じ)。
/// 時間は 0 から 1 へ進み、終わるとフェードインは画面を表示 (FADE_NONE)、フェードアウトは黒 (FADE_IDLE) にする。
/// </summary>
public class TransitionCTRL : MonoBehaviour
{
	public const int TRANSITION_MAX = 4;	// フェードのレイヤー数 (呼び出し側は 0 を使う)
	public const float FADE_TIME = 1.0f;
	public const string SIMPLE_SPRITE_FILE = "transition/loading";	// ロード中アニメのスプライトシート (+番号)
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

	/// <summary>mode: StTransition.FADE_IN / FADE_OUT でフェード開始、FADE_NONE (表示) / FADE_IDLE (黒) で画面を設定。</summary>
	public void SetTransitionAnime(int number, int mode)
	{
		transitionMode[number] = mode;
		transitionTime[number] = (mode == StTransition.FADE_IN || mode == StTransition.FADE_OUT) ? 0.0f : 1.0f;
	}

	public float GetTransitionAnimeTime(int number) { return transitionTime[number]; }
	public int GetTransitionAnimeMode(int number) { return transitionMode[number]; }

	/// <summary>ロード中アニメを出す (number: スプライトの組、-1 は通常)。文字は csv/GameWordList の wordNumber 番。</summary>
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
