/*
 * Drives an instantiated sprite-animation prefab through Unity's Animator. Initialize loads a
 * prefab from an AssetBundle or Resources, falling back to a default unit prefab, and instantiates
 * it under this object. It takes the root's last child as the animated object and records every
 * descendant's SpriteRenderer. Play, stop and pause calls map table indices to Animator state
 * names and set Animator.speed. Tint calls build one color from colorWork and a blink timer that
 * Update advances, then apply that color, and a Main or Gray material, to every recorded renderer;
 * Initialize must run first, since most members use what it sets.
 */
using System.Collections.Generic;
using GameCommon;
using UnityEngine;

public class SpriteStudioCTRL : MonoBehaviour
{
	[System.Serializable]
	public class PartsUnityNative
	{
		public string NameLabel;

		public GameObject OBJ;

		public SpriteRenderer Sr;

		/// <summary>
		/// 0 when the object has no SpriteRenderer and 1 for any other renderer; 2 when the
		/// material name contains the additive entry of SSP_UnitMaterial_NameList, 5 for the mix
		/// entry. SSP_SetSpriteMaterial keeps type-2 parts on AddMain.
		/// </summary>
		public int MaterialType;

		public PartsUnityNative()
		{
			OBJ = null;
			Sr = null;
			MaterialType = 0;
		}
	}

	private GameObject _systemOBJ;

	private _SystemCTRL _sysCTRL;

	public GameObject ssRootOBJ;

	public int[] TableIndexAnimation;

	public bool FlagActive;

	private bool FlagInitialized;

	public int cellMapIndex;

	public int[] partsID;

	public int partsIDcount;

	public int[] cellIndex;

	public int cellIndexCount;

	public GameObject nativeObj;

	public Animator nativeAnime;

	public string[] TableAnimationName;

	public UnityEngine.Rendering.SortingGroup MySortingGroup;

	/// <summary>
	/// Initialize sets this true; while it is false, every play, pause, sorting and state call does
	/// nothing or returns a fixed answer.
	/// </summary>
	public bool NativeFlag;

	/// <summary>
	/// When false, the tint is forced to white and materials are left as loaded; Initialize clears
	/// it when no animation name list is given.
	/// </summary>
	public bool MaterialFlag;

	public List<PartsUnityNative> myPartsUnityNativeS;

	public Material Main;

	public Material AddMain;

	public Material Gray;

	public Material AddGray;

	/// <summary>
	/// Tint mode read by SSP_Set_UnitStandColor_Infuence; the value 200 also stops Update from
	/// advancing the blink.
	/// </summary>
	public int colorWork;

	public int colorBlinkFlag;

	/// <summary>
	/// Seconds in [0, 2), wrapped by Update and shaped into a triangle-wave brightness offset.
	/// </summary>
	public float colorBlinkTimer;

	private int initFlag;

	public static string[] SSP_UnitAnime_NameList1 = new string[13]
	{
		"000", "001", "002", "010", "020", "030", "031", "040", "041", "050",
		"060", "070", "080"
	};

	/// <summary>
	/// Default animation state names; with animeNameType 0, Initialize copies all 18 into
	/// TableAnimationName whatever list is passed in.
	/// </summary>
	public static string[] SSP_UnitAnime_NameList2 = new string[18]
	{
		"000", "001", "002", "010", "020", "030", "031", "040", "041", "050",
		"060", "070", "003", "004", "042", "043", "044", "100"
	};

	/// <summary>
	/// Indices match MaterialType values; SSP_SetParts only tests entries 2 and 5, as substrings of
	/// material names.
	/// </summary>
	public static string[] SSP_UnitMaterial_NameList = new string[10]
	{
		"NONE", "UNKNOWN", "Sprite_UnityNative_ADD", "Sprite_UnityNative_EXC", "Sprite_UnityNative_INV", "Sprite_UnityNative_MIX", "Sprite_UnityNative_MUL", "Sprite_UnityNative_MUL_NA", "Sprite_UnityNative_SCR", "Sprite_UnityNative_SUB"
	};

	public void SSP_AnimationDataCache(string map, string[] parts, string[] cell)
	{
	}

	public void SSP_SetPartsVisible(int partsindex, bool flag)
	{
	}

	public void SSP_ChangeNumberParts(int partsindex, int partscount, int cellindex, int num)
	{
	}

	public void SSP_AnimePlay(int animeindex)
	{
		if (!NativeFlag)
		{
			return;
		}
		nativeAnime.Play(TableAnimationName[animeindex]);
		nativeAnime.speed = 1f;
	}

	/// <summary>
	/// Overload used by Initialize: it skips Play while nativeObj is inactive in the hierarchy, but
	/// still restores speed 1.
	/// </summary>
	public void SSP_AnimePlay(int animeindex, int loop)
	{
		if (NativeFlag)
		{
			if (nativeObj.activeInHierarchy)
			{
				nativeAnime.Play(TableAnimationName[animeindex]);
			}
			nativeAnime.speed = 1f;
		}
	}

	public void SSP_AnimePlay(int animeindex, int loop, int frameoffset, float ratetime)
	{
		if (!NativeFlag)
		{
			return;
		}
		nativeAnime.Play(TableAnimationName[animeindex]);
		nativeAnime.speed = 1f;
	}

	/// <summary>
	/// Restarts the state from normalized time 0 on layer 0 but leaves speed unchanged, so a
	/// stopped animator stays frozen on the first frame.
	/// </summary>
	public void SSP_AnimePlayFrame0Start(int animeindex)
	{
		if (NativeFlag)
		{
			nativeAnime.Play(TableAnimationName[animeindex], 0, 0f);
		}
	}

	public void SSP_AnimePlayFrame0StartAndSpeed1(int animeindex)
	{
		if (NativeFlag)
		{
			nativeAnime.Play(TableAnimationName[animeindex], 0, 0f);
			nativeAnime.speed = 1f;
		}
	}

	/// <summary>
	/// Stopping only zeros speed; the current state and time are kept, so SSP_AnimePause(false) or
	/// a play call resumes from there.
	/// </summary>
	public void SSP_AnimeStop(bool flamejump)
	{
		if (NativeFlag)
		{
			nativeAnime.speed = 0f;
		}
	}

	public void SSP_AnimePause(bool flameswitch)
	{
		if (!NativeFlag)
		{
			return;
		}
		if (flameswitch)
		{
			nativeAnime.speed = 0f;
		}
		else
		{
			nativeAnime.speed = 1f;
		}
	}

	public bool SSP_GetStatePlay()
	{
		if (!NativeFlag)
		{
			return false;
		}
		// normalizedTime holds completed loops plus a fraction, e.g. 1.2 after one loop and a
		// fifth, so this reports false once the current state has played through once.
		if (nativeAnime.GetCurrentAnimatorStateInfo(0).normalizedTime >= 1f)
		{
			return false;
		}
		return true;
	}

	/// <summary>
	/// Without a native animator this reports paused, just as SSP_GetStatePlay reports not playing.
	/// </summary>
	public bool SSP_GetStatePause()
	{
		if (!NativeFlag)
		{
			return true;
		}
		if (nativeAnime.speed == 0f)
		{
			return true;
		}
		return false;
	}

	public string SSP_GetName()
	{
		return ssRootOBJ.name;
	}

	public void SSP_SetActive(bool flag)
	{
		FlagActive = flag;
	}

	public void SSP_SetVisible(bool flag)
	{
		// Visibility toggles the instantiated root itself, whereas SSP_SetActive only records a
		// flag.
		ssRootOBJ.SetActive(flag);
	}

	public void SSP_myLateUpdate()
	{
	}

	/// <summary>
	/// The SortingGroup added in Initialize makes all child renderers sort together by this layer
	/// and order.
	/// </summary>
	public void SSP_SetSortingLayer(string _layer)
	{
		if (NativeFlag)
		{
			MySortingGroup.sortingLayerName = _layer;
		}
	}

	public void SSP_SetSortingOrder(int _sortingOrder)
	{
		if (NativeFlag)
		{
			MySortingGroup.sortingOrder = _sortingOrder;
		}
	}

	/// <summary>
	/// Walks the hierarchy depth-first, adding each descendant before its own children (pre-order);
	/// the transform passed in is not itself added. Objects without a SpriteRenderer are still
	/// listed, with a null Sr.
	/// </summary>
	public void SSP_SetParts(Transform _trans)
	{
		foreach (Transform item in _trans)
		{
			PartsUnityNative partsUnityNative = new PartsUnityNative();
			partsUnityNative.OBJ = item.gameObject;
			SpriteRenderer component = item.gameObject.GetComponent<SpriteRenderer>();
			if ((bool)component)
			{
				partsUnityNative.Sr = component;
				Material material = component.material;
				partsUnityNative.MaterialType = 1;
				if (material.name.Contains(SSP_UnitMaterial_NameList[2]))
				{
					partsUnityNative.MaterialType = 2;
				}
				else if (material.name.Contains(SSP_UnitMaterial_NameList[5]))
				{
					partsUnityNative.MaterialType = 5;
				}
			}
			partsUnityNative.NameLabel = partsUnityNative.OBJ.name;
			myPartsUnityNativeS.Add(partsUnityNative);
			SSP_SetParts(item);
		}
	}

	public void SSP_SetSpriteColor(int ColorIndex)
	{
		colorWork = ColorIndex;
		SSP_Set_UnitStandColor_Infuence();
	}

	public void SSP_Set_UnitStandColorBlink()
	{
		SSP_Set_UnitStandColor_Infuence();
	}

	/// <summary>
	/// Builds the tint as a base value plus a blink offset. The offset is a triangle wave of the
	/// timer: 0.6 s gives 0.6/2 = 0.3, 1.5 s gives (2 - 1.5)/2 = 0.25, and it peaks at 0.5 at 1 s.
	/// With no blink the timer stays 0, so the default mode gives grey 0.5.
	/// </summary>
	public void SSP_Set_UnitStandColor_Infuence()
	{
		Color _Color = new Color(1f, 1f, 1f, 1f);
		int num = 0;
		float num2 = colorBlinkTimer % 2f;
		if (num2 < 1f)
		{
			num2 /= 2f;
		}
		else
		{
			num2 = (2f - num2) / 2f;
		}
		// Modes that set num to 1 (1, 101, 111, 121, 131 and 200) also switch non-additive parts
		// to the Gray material; the others use Main. Unlisted values fall to the default grey.
		switch (colorWork)
		{
		default:
			_Color = new Color(0.5f + num2, 0.5f + num2, 0.5f + num2, 1f);
			break;
		case 1:
			_Color = new Color(0.2f + num2, 0.2f + num2, 0.2f + num2, 1f);
			num = 1;
			break;
		case 2:
			_Color = new Color(0.5f + num2, 0.5f + num2, 0.5f + num2, 1f);
			break;
		case 100:
			_Color = new Color(0.4f + num2, 0.4f + num2, 1f + num2, 1f);
			break;
		case 110:
			_Color = new Color(num2, 0.5f + num2, num2, 1f);
			break;
		case 120:
			_Color = new Color(1f + num2, 0.4f + num2, 0.4f + num2, 1f);
			break;
		case 130:
			_Color = new Color(1f + num2, 0.4f + num2, 0.4f + num2, 1f);
			break;
		case 101:
			_Color = new Color(0.2f + num2, 0.2f + num2, 0.2f + num2, 1f);
			num = 1;
			break;
		case 111:
			_Color = new Color(0.2f + num2, 0.2f + num2, 0.2f + num2, 1f);
			num = 1;
			break;
		case 121:
			_Color = new Color(0.2f + num2, 0.2f + num2, 0.2f + num2, 1f);
			num = 1;
			break;
		case 131:
			_Color = new Color(0.2f + num2, 0.2f + num2, 0.2f + num2, 1f);
			num = 1;
			break;
		case 200:
			_Color = new Color(0.5f + num2, 0.5f + num2, 0.5f + num2, 1f);
			num = 1;
			break;
		}
		if (MaterialFlag)
		{
			if (num == 0)
			{
				SSP_SetSpriteMaterial(0);
			}
			else
			{
				SSP_SetSpriteMaterial(1);
			}
		}
		else
		{
			// Without MaterialFlag all parts are shown untinted white, and their materials are not
			// replaced.
			_Color = new Color(1f, 1f, 1f, 1f);
		}
		SSP_Set_UnitStandColor_Infuence(_Color);
	}

	/// <summary>
	/// Parts without a SpriteRenderer are skipped; every renderer receives the same color.
	/// </summary>
	public void SSP_Set_UnitStandColor_Infuence(Color _Color)
	{
		for (int i = 0; i < myPartsUnityNativeS.Count; i++)
		{
			if ((bool)myPartsUnityNativeS[i].Sr)
			{
				myPartsUnityNativeS[i].Sr.color = _Color;
			}
		}
	}

	/// <summary>
	/// Type 0 gives non-additive parts Main and type 1 gives them Gray; additive parts
	/// (MaterialType 2) get AddMain in both cases, and any other type value changes nothing.
	/// </summary>
	public void SSP_SetSpriteMaterial(int type)
	{
		for (int i = 0; i < myPartsUnityNativeS.Count; i++)
		{
			if (!myPartsUnityNativeS[i].Sr)
			{
				continue;
			}
			switch (type)
			{
			case 0:
				if (myPartsUnityNativeS[i].MaterialType == 2)
				{
					myPartsUnityNativeS[i].Sr.material = AddMain;
				}
				else
				{
					myPartsUnityNativeS[i].Sr.material = Main;
				}
				break;
			case 1:
				if (myPartsUnityNativeS[i].MaterialType == 2)
				{
					myPartsUnityNativeS[i].Sr.material = AddMain;
				}
				else
				{
					myPartsUnityNativeS[i].Sr.material = Gray;
				}
				break;
			}
		}
	}

	/// <summary>
	/// Resetting the timer to 0 also applies the tint at once, so the blink starts from its darkest
	/// point.
	/// </summary>
	public void Set_UnitStandcolorBlinkFlag(int flag)
	{
		colorBlinkFlag = flag;
		colorBlinkTimer = 0f;
		SSP_Set_UnitStandColor_Infuence();
	}

	public void Initialize(string sspname, string[] animenamelist, int animecount, int animeNameType = 0)
	{
		Initialize(sspname, animenamelist, animecount, null, animeNameType);
	}

	/// <summary>
	/// With a bundle, the GameData.Path_UnitSSP2 prefix is stripped so the bundle is queried by
	/// bare asset name. If the load fails, both branches fall back to the default unit control
	/// prefab.
	/// </summary>
	public void Initialize(string sspname, string[] animenamelist, int animecount, AssetBundle _assetBundle, int animeNameType = 0)
	{
		colorWork = 0;
		colorBlinkFlag = 0;
		colorBlinkTimer = 0f;
		GameObject gameObject;
		if ((bool)_assetBundle)
		{
			string text = sspname.Replace(GameData.Path_UnitSSP2, string.Empty);
			Debug.Log("SpriteStudioCTRL::Initialize " + text);
			gameObject = _assetBundle.LoadAsset<GameObject>(text);
		}
		else
		{
			gameObject = (GameObject)Resources.Load(sspname);
		}
		if (gameObject == null)
		{
			if ((bool)_assetBundle)
			{
				gameObject = _assetBundle.LoadAsset<GameObject>("ps_unit" + GameData.Default_UnitSSP + "_Control");
			}
			else
			{
				gameObject = (GameObject)Resources.Load(GameData.Path_UnitSSP2 + "ps_unit" + GameData.Default_UnitSSP + "_Control");
			}
			sspname = GameData.Default_UnitSSP;
		}
		ssRootOBJ = Object.Instantiate(gameObject);
		ssRootOBJ.transform.SetParent(base.transform, false);
		MaterialFlag = false;
		NativeFlag = true;
		if (NativeFlag)
		{
			// Each pass of the loop overwrites nativeObj, so it ends as the root's last direct
			// child.
			foreach (Transform item in ssRootOBJ.transform)
			{
				nativeObj = item.gameObject;
			}
			nativeAnime = nativeObj.GetComponent<Animator>();
			myPartsUnityNativeS = new List<PartsUnityNative>();
			SSP_SetParts(nativeObj.transform);
		}
		if (NativeFlag)
		{
			MaterialFlag = true;
			// A null list yields empty names and turns tinting off. Otherwise, type 0 ignores
			// animecount and the given names and uses all 18 defaults. Any other type copies the
			// first animecount names, so the list must hold at least that many.
			if (animeNameType == 0)
			{
				animecount = SSP_UnitAnime_NameList2.Length;
			}
			TableAnimationName = new string[animecount];
			if (animenamelist == null)
			{
				MaterialFlag = false;
				for (int i = 0; i < animecount; i++)
				{
					TableAnimationName[i] = string.Empty;
				}
			}
			else if (animeNameType != 0)
			{
				for (int j = 0; j < animecount; j++)
				{
					TableAnimationName[j] = animenamelist[j];
				}
			}
			else
			{
				for (int k = 0; k < animecount; k++)
				{
					TableAnimationName[k] = SSP_UnitAnime_NameList2[k];
				}
			}
			// The sorting layer is set only after the SortingGroup exists, and
			// SSP_SetSpriteColor(0) applies mode 0 with the MaterialFlag just decided.
			MySortingGroup = ssRootOBJ.AddComponent<UnityEngine.Rendering.SortingGroup>();
			SSP_SetSortingLayer("MapCharacter");
			SSP_SetSpriteColor(0);
		}
		// Table entry 0 starts at once; FlagInitialized is set only afterwards, and it gates the
		// blink in Update.
		SSP_AnimePlay(0, 0);
		FlagInitialized = true;
		FlagActive = true;
	}

	// エフェクトのプレハブ: アニメの表がなく、自分の既定のアニメを再生する
	public void Initialize(GameObject sspobj)
	{
		Initialize(sspobj, null, 0);
	}

	public void Initialize(GameObject sspobj, string[] animenamelist, int animecount, int animeNameType = 0)
	{
		Initialize(sspobj, animenamelist, animecount, null, animeNameType);
	}

	/// <summary>
	/// Same setup as the name-based overload, but it instantiates the given prefab; a null prefab
	/// falls back to the default unit control prefab from the bundle or Resources.
	/// </summary>
	public void Initialize(GameObject sspobj, string[] animenamelist, int animecount, AssetBundle _assetBundle, int animeNameType = 0)
	{
		colorWork = 0;
		colorBlinkFlag = 0;
		colorBlinkTimer = 0f;
		if (sspobj == null)
		{
			sspobj = ((!_assetBundle) ? ((GameObject)Resources.Load(GameData.Path_UnitSSP2 + "ps_unit" + GameData.Default_UnitSSP + "_Control")) : _assetBundle.LoadAsset<GameObject>("ps_unit" + GameData.Default_UnitSSP + "_Control"));
		}
		ssRootOBJ = Object.Instantiate(sspobj);
		ssRootOBJ.transform.SetParent(base.transform, false);
		MaterialFlag = false;
		NativeFlag = true;
		if (NativeFlag)
		{
			foreach (Transform item in ssRootOBJ.transform)
			{
				nativeObj = item.gameObject;
			}
			nativeAnime = nativeObj.GetComponent<Animator>();
			myPartsUnityNativeS = new List<PartsUnityNative>();
			SSP_SetParts(nativeObj.transform);
		}
		if (NativeFlag)
		{
			MaterialFlag = true;
			if (animeNameType == 0)
			{
				animecount = SSP_UnitAnime_NameList2.Length;
			}
			TableAnimationName = new string[animecount];
			if (animenamelist == null)
			{
				MaterialFlag = false;
				for (int i = 0; i < animecount; i++)
				{
					TableAnimationName[i] = string.Empty;
				}
			}
			else if (animeNameType != 0)
			{
				for (int j = 0; j < animecount; j++)
				{
					TableAnimationName[j] = animenamelist[j];
				}
			}
			else
			{
				for (int k = 0; k < animecount; k++)
				{
					TableAnimationName[k] = SSP_UnitAnime_NameList2[k];
				}
			}
			MySortingGroup = ssRootOBJ.AddComponent<UnityEngine.Rendering.SortingGroup>();
			SSP_SetSortingLayer("MapCharacter");
			SSP_SetSpriteColor(0);
		}
		SSP_AnimePlay(0, 0);
		FlagInitialized = true;
		FlagActive = true;
	}

	private void Awake()
	{
	}

	private void Start()
	{
	}

	/// <summary>
	/// The blink runs each frame only after initialization, while colorBlinkFlag is at least 1 and
	/// colorWork is not 200. The timer wraps to 0 at 2 s, one full dark-bright-dark cycle.
	/// </summary>
	private void Update()
	{
		if (FlagInitialized && colorWork != 200 && colorBlinkFlag >= 1)
		{
			colorBlinkTimer += Time.deltaTime;
			if (colorBlinkTimer >= 2f)
			{
				colorBlinkTimer = 0f;
			}
			SSP_Set_UnitStandColorBlink();
		}
	}
}
