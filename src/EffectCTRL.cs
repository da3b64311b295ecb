/*
 * Spawns an effect prefab as a child, tracks its Animator or ParticleSystem, and plays up to two
 * sound effects at set times. Initialize instantiates the prefab and finds the parts by name.
 * Update plays each sound once when its time has passed, then destroys the whole object when the
 * animation reaches its end or the particles stop.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using TMPro;

/// <summary>
/// エフェクト制御クラス
/// </summary>
public class EffectCTRL : MonoBehaviour
{
    /// <summary>サウンド制御クラス</summary>
    private SoundPlayerCTRL soundCTRL;
    /// <summary>アニメーター</summary>
    private Animator animator;
    /// <summary>パーティクル</summary>
    private ParticleSystem particle;
    /// <summary>SE番号</summary>
    private int[] seNumber;
    /// <summary>SE再生タイミング時間</summary>
    private float[] seTiming;
    /// <summary>サウンドタイマー</summary>
    private float soundTimer;

    /// <summary>
    /// テキストメッシュのテキスト変更
    /// </summary>
    /// <param name="objectname">ゲームオブジェクト名</param>
    /// <param name="text">表示テキスト</param>
    public void SetTextMesh(string objectname, string text)
    {
        // transform.Find returns null when no child matches, so a wrong name fails at .gameObject.
        GameObject obj = gameObject.transform.Find(objectname).gameObject;
        obj.GetComponent<TextMeshPro>().SetText(text);
    }

    /// <summary>
    /// アニメーションが終わっているかを判定する
    /// </summary>
    /// <returns>0:終了 1:実行中</returns>
    public int GetAnimeState()
    {
        // Only layer 0 is checked. normalizedTime reaching 1.0 means one full play of the current
        // state, and a looping state also passes 1.0 after its first loop.
        bool b = animator.GetCurrentAnimatorStateInfo(0).normalizedTime >= 1.0f;
        if (b == true) { return 0; }
        return 1;
    }

    /// <summary>
    /// アニメーションの実行時間を返す
    /// </summary>
    /// <returns>アニメーション時間</returns>
    public float GetAnimeTime()
    {
        float time = animator.GetCurrentAnimatorStateInfo(0).normalizedTime;
        return time;
    }

    /// <summary>
    /// 初期化を行う
    /// </summary>
    /// <param name="soundctrl">サウンド制御クラス</param>
    /// <param name="animeprefab">実行するアニメーションのプレハブ</param>
    /// <param name="animatorname">実行するアニメーション名</param>
    /// <param name="particlename">実行するパーティクル名</param>
    /// <param name="se1">再生するSE</param>
    /// <param name="se2">再生する２つ目のSE</param>
    /// <param name="time1">再生するSEのタイミングを示す時間</param>
    /// <param name="time2">再生する２つ目のSEのタイミングを示す時間</param>
    public void Initialize(SoundPlayerCTRL soundctrl, GameObject animeprefab, string animatorname, string particlename, int se1, int se2, float time1, float time2)
    {
        // SetParent with worldPositionStays false keeps the prefab's local transform under this
        // object. Renaming drops the "(Clone)" suffix, so name paths starting with the prefab name
        // resolve in the Find calls below.
        GameObject obj = (GameObject)Instantiate(animeprefab);
        obj.transform.SetParent(gameObject.transform, false);
        obj.SetActive(true);
        obj.name = animeprefab.name;

        if (animatorname != string.Empty)
        {
            animator = transform.Find(animatorname).gameObject.GetComponent<Animator>();
        }
        else
        {
            animator = null;
        }
        if (particlename != string.Empty)
        {
            particle = transform.Find(particlename).gameObject.GetComponent<ParticleSystem>();
        }
        else
        {
            particle = null;
        }
        // Without either part, nothing could end the effect, so it is destroyed at once. Returning
        // early leaves soundCTRL null, and Update then skips sound.
        if (animator == null && particle == null)
        {
            Destroy(gameObject);
            return;
        }

        soundCTRL = soundctrl;
        // An SE number of -1 means nothing to play, or already played.
        seNumber = new int[2];
        seTiming = new float[2];
        seNumber[0] = se1;
        seTiming[0] = time1;
        seNumber[1] = se2;
        seTiming[1] = time2;
        soundTimer = 0.0f;
    }

    /// <summary>
    /// 更新処理
    /// </summary>
    public void Update()
    {
        if (soundCTRL != null)
        {
            soundTimer = soundTimer + Time.deltaTime;
            for (int i = 0; i < 2; i++)
            {
                if (seNumber[i] == -1) { continue; }
                // A sound plays on the first frame where the timer has passed its time, strictly.
                // A time of 0.5 plays on the first frame after half a second, and the number is
                // then set to -1 so it never repeats.
                if (seTiming[i] >= soundTimer) { continue; }
                soundCTRL.Audio_PlaySE(seNumber[i]);
                seNumber[i] = -1;
            }
        }

        // Either end condition destroys the whole object, together with the instantiated prefab
        // child.
        if (animator != null && GetAnimeState() == 0)
        {
            Destroy(gameObject);
            Debug.Log("■■■■■[ effect debug ] destroy by end animation !!");
        }
        if (particle != null && particle.IsAlive() == false)
        {
            Destroy(gameObject);
            Debug.Log("■■■■■[ effect debug ] destroy by end particle !!");
        }

    }
}
