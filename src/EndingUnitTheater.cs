/*
 * Builds and runs one epilogue scene as children of this object. Set_Theater clears the previous
 * units, loads the battle backgrounds, creates the character units for the chosen pattern and
 * plays the voice. StartLoadEnemyUnit adds the enemy soldiers and must come after Set_Theater,
 * since it reads the pattern that Set_Theater stores. The owner then calls Update_Main every frame
 * to scroll the backgrounds and advance any fade-outs started by Unit_FadeOutStart.
 * Destroy_Theater removes units, enemies and backgrounds together.
 */
using UnityEngine;
using GameCommon;

// ----------------------------------------------
// エピローグのユニット場面 (melroro/prefab/EndingUnitTheater、EndingMain が動かす): 戦闘背景
// (battleBG/BGBack、BGFront。BattleSceneMain と同じ読み方) を移動量でスクロールし、その上を
// エピローグで語るキャラクターの SpriteStudio ユニットが行進する。
// パターン (EndingData.bgNumber[1]): 0 ユニットが一人で行進、1 敵兵と向き合う、
// 2 エンディングの全員で行進し、話が終わった者から去る。
// ----------------------------------------------
public class EndingUnitTheater : MonoBehaviour
{
	const int UNIT_MAX = 16;			// EndingMain のキャラクター枠
	const int ENEMY_MAX = 3;
	/// <summary>
	/// A fading unit takes 30 Update_Main calls: its alpha steps through 29/30, 28/30 and so on
	/// down to 0, and at 0 the unit is destroyed.
	/// </summary>
	const int FADE_FRAMES = 30;
	/// <summary>
	/// The scroll offset wraps at this width, so the front layer's x stays between 0 and -1920 and
	/// the back layer's x between 0 and -960.
	/// </summary>
	const float BG_WIDTH = 1920f;
	const float UNIT_Y = -200f;

	SoundPlayerCTRL soundCTRL;
	UnitManager unitManager;
	EndingData[] endingData;
	GameSystemWork gameSystemWork;
	GameObject sspMasterOBJ;

	GameObject bgBackOBJ;
	GameObject bgFrontOBJ;
	float bgMovePower = 8f;
	float bgScroll;
	int patternNumber;
	SpriteStudioCTRL[] unitSSP = new SpriteStudioCTRL[UNIT_MAX];
	/// <summary>
	/// Frames of fade left for each slot; 0 means the unit in that slot is not fading.
	/// </summary>
	int[] unitFadeCount = new int[UNIT_MAX];
	SpriteStudioCTRL[] enemySSP = new SpriteStudioCTRL[ENEMY_MAX];

	public void Initialize(_SystemCTRL _sys, SoundPlayerCTRL sound, TransitionCTRL transition, SystemBackupData save,
						   UnitManager unitmanager, WindowManager windowmanager, EndingData[] endingdata,
						   GameSystemWork gamesystemwork, int endingnumber)
	{
		soundCTRL = sound;
		unitManager = unitmanager;
		endingData = endingdata;
		gameSystemWork = gamesystemwork;
		// Make_Unit instantiates this template for every unit and enemy, so Initialize must run
		// before any unit is made.
		sspMasterOBJ = Resources.Load<GameObject>("prefab/SpriteStudioCTRL");
		patternNumber = 0;
	}

	//---------------------------------------------------------------
	// 背景: 奥 / 手前の戦闘背景番号、1 フレームのスクロール量
	public void Set_Bg(int back, int front, float movepower)
	{
		Destroy_Bg();
		bgBackOBJ = Load_Bg("battleBG/BGBack/B", back, 0f);
		bgFrontOBJ = Load_Bg("battleBG/BGFront/F", front, -1f);
		bgMovePower = movepower;
		// Restarting the scroll puts both new layers at x 0.
		bgScroll = 0f;
	}

	GameObject Load_Bg(string path, int number, float z)
	{
		// The number is written with three digits: back number 5 loads battleBG/BGBack/B005.
		GameObject prefab = Resources.Load<GameObject>(path + number.ToString("D3"));
		if (prefab == null)
		{
			prefab = Resources.Load<GameObject>(path + "001");	// BattleSceneMain の既定の背景
		}
		GameObject obj = Instantiate(prefab);
		obj.transform.SetParent(transform, false);
		obj.transform.localPosition = new Vector3(0f, 0f, z);
		return obj;
	}

	void Destroy_Bg()
	{
		if (bgBackOBJ != null) Destroy(bgBackOBJ);
		if (bgFrontOBJ != null) Destroy(bgFrontOBJ);
		bgBackOBJ = bgFrontOBJ = null;
	}

	//---------------------------------------------------------------
	// キャラクターの場面: ユニット (ゲーム終了時のクラス)、ボイス (-1 なし)、背景とパターン
	public void Set_Theater(int index, int charaID, int classID, int talkID, int voice, int bg, int pattern)
	{
		End_Theater();
		patternNumber = pattern;
		// Both layers use the same background number and keep the current scroll speed.
		Set_Bg(bg, bg, bgMovePower);
		if (pattern == 2)
		{
			// EndingMain の順の全員: 同じキャラクターが続く項目ごとに 1 枠
			int count = 0;
			int last = -1;
			// Only entries of the current ending are counted, and each entry is compared only with
			// the previous entry's character. A character who returns after someone else therefore
			// gets a second slot, and at most 16 slots are filled.
			for (int i = 0; i < endingData.Length && count < UNIT_MAX; i++)
			{
				if (endingData[i].endingNumber != gameSystemWork.endingNumber || endingData[i].charactorID == last)
				{
					continue;
				}
				last = endingData[i].charactorID;
				UnitCTRL unit = unitManager.SearchWorkFromCharaID(last, 0);
				// A unit that still exists shows its current class; otherwise the class stored in
				// the ending data is used.
				Set_Unit(count++, last, (unit != null) ? unit.GetClassIndex() : endingData[i].classID);
			}
			for (int i = 0; i < count; i++)
			{
				// Centres the row on x 0 with 150 between units, with the first entry rightmost:
				// for 3 units x is 150, 0 and -150.
				unitSSP[i].transform.localPosition = new Vector3(150f * ((count - 1) / 2f - i), UNIT_Y, -2f);
			}
		}
		else
		{
			// index must be a slot from 0 to 15; End_Theater above has already removed any unit in
			// that slot.
			Set_Unit(index, charaID, classID);
		}
		soundCTRL.Audio_PlaySystemVoice(talkID, voice, 0);
	}

	void Set_Unit(int slot, int charaID, int classID)
	{
		CharactorData chara = unitManager.GetCharactorData(charaID);
		ClassData clas = unitManager.GetClassData(classID);
		string name = GameData.Default_UnitSSP;
		if (chara != null && clas != null)
		{
			name = chara.animeFileName + "_" + clas.animeFileName;
		}
		unitSSP[slot] = Make_Unit(name, 0f, -1f);		// 行進する向き (右) を向く
		// Set_Unit reads patternNumber, so Set_Theater stores the pattern before it makes units.
		// In pattern 1 the units stand idle facing the enemies; in the other patterns they walk.
		unitSSP[slot].SSP_AnimePlay((patternNumber == 1) ? (int)GameData.SSP_UNIT_ANIME_ACTION.SSP_UNIT_ANIME_IDLE2
												 : (int)GameData.SSP_UNIT_ANIME_ACTION.SSP_UNIT_ANIME_MOVE, 1);
		unitFadeCount[slot] = 0;
	}

	SpriteStudioCTRL Make_Unit(string name, float x, float dir)
	{
		GameObject obj = Instantiate(sspMasterOBJ);
		obj.transform.SetParent(transform, false);
		obj.transform.localPosition = new Vector3(x, UNIT_Y, -2f);
		obj.transform.localScale = new Vector3(dir, 1f, 1f);
		SpriteStudioCTRL ssp = obj.GetComponent<SpriteStudioCTRL>();
		ssp.Initialize(GameData.Path_UnitSSP2 + "ps_unit" + name + "_Control", GameData.SSP_UnitAnime_NameList, 17, StWork.spriteStudioAnimeAB, 0);
		return ssp;
	}

	public int Get_PatternNumber()
	{
		return patternNumber;
	}

	// index 枠のユニットがフェードアウトして去る (話が終わった)
	public void Unit_FadeOutStart(int index)
	{
		if (unitSSP[index] != null)
		{
			unitFadeCount[index] = FADE_FRAMES;
		}
	}

	//---------------------------------------------------------------
	// パターン 1 の場面の敵兵 (ユニットの方を向く)
	public void StartLoadEnemyUnit()
	{
		EndLoadEnemyUnit();
		if (patternNumber != 1)
		{
			return;
		}
		for (int i = 0; i < ENEMY_MAX; i++)
		{
			// Three soldiers stand at x 240, 360 and 480. Their scale is not mirrored, so they
			// face the units, which are mirrored with -1.
			enemySSP[i] = Make_Unit(GameData.Default_UnitSSP, 240f + 120f * i, 1f);
			enemySSP[i].SSP_AnimePlay((int)GameData.SSP_UNIT_ANIME_ACTION.SSP_UNIT_ANIME_IDLE2, 1);
		}
	}

	public void EndLoadEnemyUnit()
	{
		for (int i = 0; i < ENEMY_MAX; i++)
		{
			if (enemySSP[i] != null) Destroy(enemySSP[i].gameObject);
			enemySSP[i] = null;
		}
	}

	//---------------------------------------------------------------
	public void Update_Main()
	{
		// The background stays still in pattern 1. The back layer moves at half the front's speed:
		// a scroll of 1000 puts the front at -1000 and the back at -500.
		if (bgFrontOBJ != null && patternNumber != 1)
		{
			bgScroll = (bgScroll + bgMovePower) % BG_WIDTH;
			bgBackOBJ.transform.localPosition = new Vector3(-bgScroll / 2f, 0f, 0f);		// 奥のレイヤーは半分の速さ
			bgFrontOBJ.transform.localPosition = new Vector3(-bgScroll, 0f, -1f);
		}
		for (int i = 0; i < UNIT_MAX; i++)
		{
			if (unitSSP[i] == null || unitFadeCount[i] <= 0)
			{
				continue;
			}
			unitFadeCount[i]--;
			unitSSP[i].SSP_Set_UnitStandColor_Infuence(new Color(1f, 1f, 1f, (float)unitFadeCount[i] / FADE_FRAMES));
			// After the last step the unit is destroyed and its slot freed, so a later
			// Unit_FadeOutStart on that slot does nothing.
			if (unitFadeCount[i] == 0)
			{
				Destroy(unitSSP[i].gameObject);
				unitSSP[i] = null;
			}
		}
	}

	// ユニットが舞台から去る
	public void End_Theater()
	{
		for (int i = 0; i < UNIT_MAX; i++)
		{
			if (unitSSP[i] != null) Destroy(unitSSP[i].gameObject);
			unitSSP[i] = null;
			// Resetting the counter stops a fade in progress from acting on the next unit placed
			// in this slot.
			unitFadeCount[i] = 0;
		}
	}

	// 舞台をすべて片付ける (ユニット、敵、背景)
	public void Destroy_Theater()
	{
		End_Theater();
		EndLoadEnemyUnit();
		Destroy_Bg();
	}
}
