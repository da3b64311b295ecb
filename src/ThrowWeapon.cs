/*
 * Pools thrown-weapon effects for battle. Initialize builds four groups of 40 instances under one
 * parent object, and each group loads its own prefab from name0 to name3, with fallbacks.
 * SetThrowWeapon launches the first idle instance of a group. Each MyUpdata call then steps every
 * instance's frame counters: a hidden delay, a straight flight to the target's launch-time
 * position, and hit effects through BattleEffectManager on arrival. Timing is counted in MyUpdata
 * calls, so MyUpdata must be called once per frame after Initialize.
 */
using static BattleSceneMain;
using UnityEngine;

[System.Serializable]
public class ThrowWeapon : MonoBehaviour
{
	[System.Serializable]
	public class ThrowWeaponOne
	{
		/// <summary>
		/// Nonzero while launched; the pool's SetThrowWeapon only reuses instances at 0.
		/// </summary>
		public int Used;

		public int Wait;

		public int Dir;

		public int Count;

		public GameObject SSOBJ;

		public SpriteStudioCTRL SSCtrl;

		public Vector3 NowPos;

		public Vector3 TargetPos;

		public Vector3 MoveOnePower;

		private BattleEffectManager m_BattleEffectManager;

		public BattleDataOne TargetData;

		public ThrowWeaponOne(BattleEffectManager _BattleEffectManager)
		{
			SSOBJ = null;
			SSCtrl = null;
			m_BattleEffectManager = _BattleEffectManager;
			Reset();
		}

		public void Reset()
		{
			Used = 0;
			Wait = 0;
			Count = 0;
			Dir = 0;
			NowPos = Vector3.zero;
			TargetPos = Vector3.zero;
			MoveOnePower = Vector3.zero;
			if ((bool)SSOBJ)
			{
				SSOBJ.SetActive(false);
			}
		}

		/// <summary>
		/// With a null name list and animeNameType 1, the controller keeps a one-entry table of
		/// empty names and turns tinting off, so sprites are set to plain white.
		/// </summary>
		public void ObjInstantiate(GameObject _SSOBJ, GameObject _OBJ)
		{
			SSOBJ = _SSOBJ;
			SSCtrl = SSOBJ.GetComponent<SpriteStudioCTRL>();
			SSCtrl.Initialize(_OBJ, null, 1, 1);
			SSCtrl.SSP_SetSortingLayer("BattleEffectFront");
			SSOBJ.SetActive(false);
		}

		/// <summary>
		/// The target position is read once, so the flight does not follow later moves. Each step
		/// is distance / 30: from (0,0,0) to (3,6,0), every frame adds (0.1,0.2,0). Dir 0 gives x
		/// scale -1 (mirrored), and Dir 1 gives 1.
		/// </summary>
		public void SetThrowWeapon(Vector3 _ShotPoint, int _Dir, BattleDataOne _TargetData)
		{
			Used = 1;
			Wait = 30;
			Count = 30;
			Dir = _Dir;
			NowPos = _ShotPoint;
			TargetPos = _TargetData.NowPos;
			MoveOnePower = (TargetPos - NowPos) / (float)Count;
			SSOBJ.transform.localPosition = NowPos;
			SSOBJ.transform.localScale = new Vector3(-1f + 2f * (float)_Dir, 1f, 1f);
			TargetData = _TargetData;
		}

		/// <summary>
		/// A launch lasts 61 calls: 30 hidden waiting calls, the last of which shows the object and
		/// restarts animation 0, then 30 moves, then one call that hides it and frees the slot.
		/// </summary>
		public void MyUpdata()
		{
			if ((bool)SSCtrl)
			{
				SSCtrl.SSP_myLateUpdate();
			}
			if (Used == 0)
			{
				return;
			}
			if (Wait > 0)
			{
				Wait--;
				if (Wait == 0)
				{
					SSOBJ.SetActive(true);
					SSCtrl.SSP_AnimePlayFrame0Start(0);
				}
			}
			else if (Count > 0)
			{
				Count--;
				NowPos += MoveOnePower;
				SSOBJ.transform.localPosition = NowPos;
			}
			else
			{
				SSOBJ.SetActive(false);
				// Hit effects 2 and 3 are spawned only if the target's DeathCount is positive or
				// its DeathType is 0; (Dir + 1) % 2 swaps 0 and 1.
				if (TargetData.DeathCount > 0 || TargetData.DeathType == 0)
				{
					m_BattleEffectManager.ObjActive(2, (Dir + 1) % 2, NowPos);
					m_BattleEffectManager.ObjActive(3, (Dir + 1) % 2, NowPos);
				}
				Used = 0;
			}
		}
	}

	[System.Serializable]
	public class ThrowWeaponOneS
	{
		public int Max;

		public ThrowWeaponOne[] One;

		public ThrowWeaponOneS(int _max, BattleEffectManager _BattleEffectManager)
		{
			Max = _max;
			One = new ThrowWeaponOne[Max];
			for (int i = 0; i < Max; i++)
			{
				One[i] = new ThrowWeaponOne(_BattleEffectManager);
			}
		}
	}

	public int Max;

	public Transform ParentTrans;

	public GameObject ParentOBJ;

	public GameObject LoadDefoOBJ;

	public GameObject LoadOBJ;

	public ThrowWeaponOneS[] Data;

	public int[] Used;

	private BattleEffectManager m_BattleEffectManager;

	/// <summary>
	/// Each prefab is looked up as ps_&lt;name&gt;_Control in the bundle, then under Unit/SS6Anime
	/// in Resources. If neither load succeeds, it is replaced by the shared default prefab, which
	/// is loaded the same two ways.
	/// </summary>
	public void Initialize(GameObject _sspMasterOBJ, BattleEffectManager _BattleEffectManager, AssetBundlesCTRL assetBundlesCTRL, BattleCntrol _battleCntrol, string name0, string name1, string name2, string name3)
	{
		string empty = string.Empty;
		ParentOBJ = new GameObject();
		ParentOBJ.name = "ThrowWeaponParent";
		ParentTrans = ParentOBJ.transform;
		ParentTrans.SetParent(base.transform);
		m_BattleEffectManager = _BattleEffectManager;
		Max = 4;
		Data = new ThrowWeaponOneS[Max];
		Used = new int[Max];
		LoadDefoOBJ = null;
		if ((bool)assetBundlesCTRL)
		{
			LoadDefoOBJ = assetBundlesCTRL.GetAssetBundle_SpriteStudio().LoadAsset<GameObject>("ps_eff_cane_b_attack_Control");
		}
		if (!LoadDefoOBJ)
		{
			LoadDefoOBJ = Resources.Load<GameObject>("Unit/SS6Anime/ps_eff_cane_b_attack_Control");
		}
		for (int i = 0; i < Max; i++)
		{
			Data[i] = new ThrowWeaponOneS(40, m_BattleEffectManager);
			Used[i] = 0;
			LoadOBJ = null;
			switch (i)
			{
			case 0:
				empty = name0;
				break;
			case 1:
				empty = name1;
				break;
			case 2:
				empty = name2;
				break;
			case 3:
				empty = name3;
				break;
			}
			if ((bool)assetBundlesCTRL)
			{
				LoadOBJ = assetBundlesCTRL.GetAssetBundle_SpriteStudio().LoadAsset<GameObject>("ps_" + empty + "_Control");
			}
			if (!LoadOBJ)
			{
				LoadOBJ = Resources.Load<GameObject>("Unit/SS6Anime/ps_" + empty + "_Control");
			}
			if (!LoadOBJ)
			{
				LoadOBJ = LoadDefoOBJ;
			}
			GameObject gameObject = new GameObject();
			Transform transform = gameObject.transform;
			transform.SetParent(ParentTrans);
			gameObject.name = "ThrowWeaponParent" + i;
			ObjInstantiate(i, _sspMasterOBJ, LoadOBJ, transform);
		}
	}

	public void MyUpdata()
	{
		for (int i = 0; i < Max; i++)
		{
			for (int j = 0; j < Data[i].Max; j++)
			{
				Data[i].One[j].MyUpdata();
			}
		}
	}

	public void Reset()
	{
		for (int i = 0; i < Max; i++)
		{
			for (int j = 0; j < Data[i].Max; j++)
			{
				Data[i].One[j].Reset();
			}
		}
	}

	public void ObjInstantiate(int _Index, GameObject _sspMasterOBJ, GameObject _LoadOBJ, Transform _ParentTrans)
	{
		int i = _Index;
		for (int j = 0; j < Data[i].Max; j++)
		{
			GameObject gameObject = Object.Instantiate(_sspMasterOBJ);
			gameObject.transform.SetParent(_ParentTrans);
			gameObject.name = "ThrowWeapon" + i + "_" + j;
			Data[i].One[j].ObjInstantiate(gameObject, _LoadOBJ);
		}
	}

	/// <summary>
	/// _Index picks a group from 0 to 3; if all 40 instances in it are busy, the request is
	/// dropped.
	/// </summary>
	public void SetThrowWeapon(int _Index, Vector3 _ShotPoint, int _Dir, BattleDataOne _TargetData)
	{
		int i = _Index;
		for (int j = 0; j < Data[i].Max; j++)
		{
			if (Data[i].One[j].Used == 0)
			{
				Debug.Log("SetThrowWeapon i=" + i + " j=" + j);
				Data[i].One[j].SetThrowWeapon(_ShotPoint, _Dir, _TargetData);
				break;
			}
		}
	}

	/// <summary>
	/// Destroying the parent removes every pooled instance under it.
	/// </summary>
	public void MyDestroy()
	{
		Object.Destroy(ParentOBJ);
	}
}
