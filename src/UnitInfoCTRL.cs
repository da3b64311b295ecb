/*
 * Drives the information overlay of one map unit. Initialize finds the overlay parts by child name
 * and must run before any other call. The icon sheets are static: the first Initialize loads them
 * and every instance then shares them. Setters change the parts at once, while Update animates
 * only the blinking tint of the stand picture and the cycling of several status icons.
 */
using UnityEngine;
using TMPro;

// ----------------------------------------------
// マップユニットが持つ情報 (prefab/UnitInfoCTRL。UnitManager が各ユニットのスプライトオブジェクトの下に置く):
// 傭兵の切り抜き立ち絵、HP メーター、レベル / HP 段階の数字、ユニットタイプと状態のアイコン、
// 選択カーソル 2 つ、戦闘予測の HP メーターと相性アイコン。
// ----------------------------------------------
public class UnitInfoCTRL : MonoBehaviour
{
	static Sprite[] typeIconSprite;		// AnimationPartsCTRL.IconSpriteFilename[0]: ユニットタイプのアイコン
	static Sprite[] statusIconSprite;	// AnimationPartsCTRL.IconSpriteFilename[4]: 状態アイコン
	// メーターの色 (UnitManager.ConvertUnitColorToInfomationColor): 0 プレイヤー、1 敵、2 友軍
	static readonly Color[] meterColor = { new Color(0.3f, 0.5f, 1f, 1f), new Color(1f, 0.3f, 0.3f, 1f), new Color(0.3f, 0.9f, 0.3f, 1f) };

	GameObject standOBJ;
	SpriteRenderer standRenderer;
	SpriteRenderer meterBar;
	GameObject battleMeterOBJ;
	SpriteRenderer battleMeterBar;
	TextMeshPro levelText;
	GameObject levelTypeOBJ;
	SpriteRenderer statusIcon;
	GameObject[] cursolOBJ;
	GameObject[] matchIconOBJ;		// [1] 有利、[2] 不利 (UnitCTRL.CheckUnitTypeMatch)

	/// <summary>
	/// Starts at 1 and is set by Set_MeterBar. It also scales the battle preview meter, so
	/// Set_MeterBar must run before Set_BattleInfoMeter.
	/// </summary>
	int hpMax = 1;
	int standColor;
	int standBlinkFlag;
	float standBlinkTimer;
	int[] statusIconList = new int[0];
	int statusIconCount;
	int statusIconIndex;
	float statusIconTimer;

	// texturename: 傭兵の切り抜き画像 (指揮官は空。SpriteStudio のユニットだけで描く)
	public void Initialize(string texturename, int hp, int hpmax, int metercolor, int unittype)
	{
		Transform t = transform;
		standOBJ = t.Find("UnitStand").gameObject;
		standRenderer = standOBJ.GetComponent<SpriteRenderer>();
		meterBar = t.Find("HPMeter/Bar").GetComponent<SpriteRenderer>();
		battleMeterOBJ = t.Find("BattleMeter").gameObject;
		battleMeterBar = t.Find("BattleMeter/Bar").GetComponent<SpriteRenderer>();
		levelText = t.Find("Level").GetComponent<TextMeshPro>();
		levelTypeOBJ = t.Find("LevelType").gameObject;
		statusIcon = t.Find("StatusIcon").GetComponent<SpriteRenderer>();
		cursolOBJ = new GameObject[] { t.Find("Cursol0").gameObject, t.Find("Cursol1").gameObject };
		// Slot 0 stays null so that a match value of 1 or 2 indexes its icon directly.
		matchIconOBJ = new GameObject[] { null, t.Find("MatchIcon1").gameObject, t.Find("MatchIcon2").gameObject };
		if (typeIconSprite == null)
		{
			typeIconSprite = Resources.LoadAll<Sprite>(AnimationPartsCTRL.IconSpriteFilename[0]);
			statusIconSprite = Resources.LoadAll<Sprite>(AnimationPartsCTRL.IconSpriteFilename[4]);
		}
		t.Find("TypeIcon").GetComponent<SpriteRenderer>().sprite = Get_IconSprite(typeIconSprite, unittype);

		// An empty name means there is no cut-out picture: nothing is loaded and the stand object
		// is hidden.
		if (texturename != string.Empty)
		{
			standRenderer.sprite = Resources.Load<Sprite>(texturename);
		}
		Set_UnitStandVisible(texturename != string.Empty);
		Set_UnitStandColor(0);
		Set_MeterBar(hp, hpmax);
		Set_MeterColor(metercolor);
		Set_UnitLevelVisible(0, false);
		Set_UnitLevelTypeVisible(false);
		Set_UnitSelectedCursolVisible(0, false);
		Set_UnitSelectedCursolVisible(1, false);
		Clear_BattleInfoMeter();
		Clear_BattleInfoUnitMatchIcon();
		// On the first Initialize this list is the empty array, which hides the status icon.
		Set_UnitStatusIcon(statusIconList);
	}

	static Sprite Get_IconSprite(Sprite[] list, int number)
	{
		// A number out of range gives no sprite instead of throwing.
		return (number >= 0 && number < list.Length) ? list[number] : null;
	}

	//---------------------------------------------------------------
	// 立ち絵
	public GameObject Get_UnitStandObject()
	{
		return standOBJ;
	}

	public void Set_UnitStandVisible(bool flag)
	{
		standOBJ.SetActive(flag);
	}

	public void Set_UnitStandSortingOrder(int order)
	{
		standRenderer.sortingOrder = order;
	}

	// 色番号は SpriteStudioCTRL.SSP_SetSpriteColor のもの (UnitCTRL は両方に同じ番号を渡す)
	public void Set_UnitStandColor(int color)
	{
		standColor = color;
		Paint_UnitStand();
	}

	public void Set_UnitStandColorBlinkFlag(int flag)
	{
		standBlinkFlag = flag;
		standBlinkTimer = 0f;
		Paint_UnitStand();
	}

	void Paint_UnitStand()
	{
		// The blink timer runs from 0 to 2 seconds, and b is a triangle wave that rises from 0 to
		// 0.5 at 1 second and falls back: 0.5 seconds gives 0.25.
		float b = standBlinkTimer % 2f;
		b = (b < 1f) ? b / 2f : (2f - b) / 2f;
		float g = (standColor % 10 == 1) ? 0.2f : 0.5f;		// x1: 行動済み (灰色)
		// Colours 0 and 1 give grey 0.5 and 0.2, brightened by b. Colours 100 (blue), 110 (green),
		// 120 and 130 (red) replace that grey, and their components may go above 1.
		Color c = new Color(g + b, g + b, g + b, 1f);
		if (standColor == 100) c = new Color(0.4f + b, 0.4f + b, 1f + b, 1f);
		if (standColor == 110) c = new Color(b, 0.5f + b, b, 1f);
		if (standColor == 120 || standColor == 130) c = new Color(1f + b, 0.4f + b, 0.4f + b, 1f);
		standRenderer.color = c;
	}

	//---------------------------------------------------------------
	// HP メーター
	public void Set_MeterBar(int hp, int max)
	{
		hpMax = max;
		Set_Bar(meterBar, hp);
	}

	public void Set_MeterColor(int color)
	{
		meterBar.color = meterColor[color];
	}

	public void Set_BattleInfoMeter(int hp)
	{
		battleMeterOBJ.SetActive(true);
		Set_Bar(battleMeterBar, hp);
	}

	public void Clear_BattleInfoMeter()
	{
		battleMeterOBJ.SetActive(false);
	}

	void Set_Bar(SpriteRenderer bar, int hp)
	{
		// Scale x is hp divided by max, so 15 of 30 gives 0.5; a max of 0 or less gives an empty
		// bar.
		bar.transform.localScale = new Vector3((hpMax > 0) ? (float)hp / hpMax : 0f, 1f, 1f);
	}

	public void Set_BattleInfoUnitMatchIcon(int match)
	{
		// Any value other than 1 or 2, such as the 0 sent by Clear_BattleInfoUnitMatchIcon, hides
		// both icons.
		matchIconOBJ[1].SetActive(match == 1);
		matchIconOBJ[2].SetActive(match == 2);
	}

	public void Clear_BattleInfoUnitMatchIcon()
	{
		Set_BattleInfoUnitMatchIcon(0);
	}

	//---------------------------------------------------------------
	// レベル (または HP 段階 0-10) の数字。レベルのときは「Lv」マークを出す
	public void Set_UnitLevel(int number)
	{
		levelText.text = number.ToString();
	}

	public void Set_UnitLevelVisible(int number, bool flag)
	{
		Set_UnitLevel(number);
		levelText.gameObject.SetActive(flag);
	}

	public void Set_UnitLevelTypeVisible(bool flag)
	{
		levelTypeOBJ.SetActive(flag);
	}

	// num: 0 対象マーク、1 選択マーク
	public void Set_UnitSelectedCursolVisible(int num, bool flag)
	{
		cursolOBJ[num].SetActive(flag);
	}

	// iconlist: 状態アイコン番号 (UnitCTRL.MakeMagicEffectIconList)、-1 で終わり。複数なら 1 秒ごとに切り替える
	public void Set_UnitStatusIcon(int[] iconlist)
	{
		statusIconList = iconlist;
		statusIconCount = 0;
		while (statusIconCount < iconlist.Length && iconlist[statusIconCount] >= 0) statusIconCount++;
		statusIconIndex = 0;
		statusIconTimer = 0f;
		Paint_StatusIcon();
	}

	void Paint_StatusIcon()
	{
		statusIcon.gameObject.SetActive(statusIconCount > 0);
		if (statusIconCount > 0) statusIcon.sprite = Get_IconSprite(statusIconSprite, statusIconList[statusIconIndex]);
	}

	void Update()
	{
		if (standRenderer == null) return;		// Instantiate で作ったコピー (戦闘シーン) は初期化されない
		// Colour 200 freezes the blink at its current phase; a flag of 0 leaves the colour as it
		// was last painted.
		if (standBlinkFlag >= 1 && standColor != 200)
		{
			standBlinkTimer += Time.deltaTime;
			// Wraps the timer at the end of the 2-second blink cycle.
			if (standBlinkTimer >= 2f) standBlinkTimer = 0f;
			Paint_UnitStand();
		}
		if (statusIconCount >= 2)
		{
			statusIconTimer += Time.deltaTime;
			if (statusIconTimer >= 1f)
			{
				statusIconTimer = 0f;
				// Moves to the next counted icon once a second and wraps back to the first.
				statusIconIndex = (statusIconIndex + 1) % statusIconCount;
				Paint_StatusIcon();
			}
		}
	}
}
