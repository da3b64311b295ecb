/*
 * Builds and removes the objects for a debug battle preview: SpriteStudio units with shadows and
 * two leader effects each, plus back and front background prefabs whose children scroll with
 * parallax. LoadUnit must run before LoadReaderEffect for the same index, because the effects are
 * parented under ss6OBJ. LoadBG records every child's starting local position in m_bg, and MoveBG
 * reads those records on each call, using z as a depth factor and m_CharacterAnimeTest.BgMovePosX
 * as the scroll input. The preset methods fill the shared CharacterIndex and SampleBGIndex arrays
 * that the loaders index by slot.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

using BattleUnitInfo;
using BattleUnitParam;
using BattleUnitDraw;
using EDComBattle;
using EBComBGList;
using GameCommon;
using SRPG;
using BattleCommon;
using EffectControlParam;
using EffectControlInfo;

public partial class MelroroDebugDisp : MonoBehaviour {

	/// <summary>
	/// Transformのリスト一覧を取得
	/// </summary>
	public void SetObjList(Transform _Trans, List<GameObject> _List=null)
	{

		// Depth-first walk: each child is added before its own descendants, and the root itself is
		// never added. With a null list it still recurses but collects nothing.
		foreach ( Transform t in _Trans )
		{
			if ( _List != null )
			{
				_List.Add(t.gameObject);
			}
			SetObjList (t, _List);
		}
	}

	/// <summary>
	/// Walks the whole hierarchy. Only objects that have a ParticleSystem get their renderer moved
	/// to the front effect layer; others keep their layer.
	/// </summary>
	void SetSortingLayer(Transform _Transform)
	{
		//------------------------------
		// パーティクルの場合は専用のレイヤーに
		ParticleSystem ps = _Transform.gameObject.GetComponent<ParticleSystem>();

		if(ps != null)
		{
			//Renderer
			var r = ps.GetComponent<Renderer>();

			if(r != null)
			{
				r.sortingLayerName = "BattleEffectFront";
			}
		}

		foreach(Transform t in _Transform.transform)
		{
			SetSortingLayer(t);
		}

	}

	public void LoadUnit(int _Index)
	{
		int            PosIndex = _Index;
		
		//----------------------------
		// ss6読み込みと再生準備
		ss6OBJ[PosIndex] = UnityEngine.Object.Instantiate(sspMasterOBJ) as GameObject;
		ss6CTRL[PosIndex] = ss6OBJ[PosIndex].GetComponent<SpriteStudioCTRL>();
		// The asset path is GameData.Path_UnitSSP2 plus the control file name of the CSV row
		// chosen by CharacterIndex for this slot.
		ss6CTRL[PosIndex].Initialize( GameData.Path_UnitSSP2+ UnitCsvListData.Data[CharacterIndex[PosIndex]].UnitFileControlName, SSP_UnitAnime_NameList2,SSP_UnitAnime_NameList2.Length,assetBundle, 1 );
		ss6OBJ[PosIndex].name = ss6CTRL[PosIndex].SSP_GetName() + "_Root";
		// Slot 0 sits at x=-200 and slot 1 at x=200. The x scale of -1+2*index flips slot 0 (-1)
		// so the two units face each other, while slot 1 stays at 1.
		ss6OBJ[PosIndex].transform.localPosition = new UnityEngine.Vector3(-200 + 400 * PosIndex,-200,0f );

		ss6OBJ[PosIndex].transform.localScale = new UnityEngine.Vector3(-1 + 2 * PosIndex,1f,1f  );
		
		ss6CTRL[PosIndex].SSP_SetSortingLayer("BattleCharacter");
		ss6CTRL[PosIndex].SSP_SetSortingOrder(20);	// ワールドの時は50 一単位の表示位置は20

		ss6CTRL[PosIndex].SSP_AnimePlayFrame0Start(m_CharacterAnimeTest.AnimeIndex); 

		GameObject ShadowTemp = UnityEngine.Resources.Load("charactor/UnitShade0") as GameObject;

		ShadowOBj[PosIndex] = UnityEngine.Object.Instantiate(ShadowTemp) as GameObject;
		// Passing false keeps the shadow's local offset, so it follows the unit root and is
		// destroyed along with it.
		ShadowOBj[PosIndex].transform.SetParent(ss6OBJ[PosIndex].transform, false);

		//------------------------
		// ss6の体のトランスを取得
		// ※ss6名称の違いを吸収したい
		for(int i = 0; i < 2 ; ++i)
		{
			// Tries each of the two body names in turn and stops at the first match. If neither
			// exists, the entry stays null and the log below fires.
			ss6BodyTrans[PosIndex] = ss6CTRL[PosIndex].nativeObj.transform.Find( ss6_karada_name[i] );

			if(ss6BodyTrans[PosIndex] != null)
			{
				break;
			}
		}

		if(ss6BodyTrans[PosIndex] == null)
		{
			Debug.Log( "ss6BodyTrans null" );
		}
	}

	/// <summary>
	/// Each unit owns two effect slots: PosIndex*2 for effect A and PosIndex*2+1 for effect B, so
	/// unit 1 uses slots 2 and 3. ss6OBJ[PosIndex] must already be loaded, since the effects are
	/// parented to it.
	/// </summary>
	public void LoadReaderEffect(int _Index)
	{
		int            PosIndex = _Index;
		
		// カットインセット
		m_CharacterAnimeTest.SetCharacterNumbers(unitManager,PosIndex ,UnitCsvListData.Data[CharacterIndex[PosIndex]].UnitId, UnitCsvListData.Data[CharacterIndex[PosIndex]].ClassId);
		
		GameObject micro = null;

		if(assetBundlesCTRL != null)
		{
			// Looks in the SpriteStudio asset bundle first. If that fails or no bundle controller
			// exists, it falls back to Resources under Unit/SS6Anime with the same name.
			micro = assetBundlesCTRL.GetAssetBundle_SpriteStudio().LoadAsset<GameObject>("ps_"+m_CharacterAnimeTest.unitAnimeData[PosIndex].effectAFileName + "_Control");

		}
		
		
		if( micro == null)
		{
			micro = UnityEngine.Resources.Load("Unit/SS6Anime/"+"ps_"+m_CharacterAnimeTest.unitAnimeData[PosIndex].effectAFileName + "_Control") as GameObject;
		}
		
		if(micro != null)
		{
			m_CharacterAnimeTest.ss6ParentOBJ[PosIndex *2] = UnityEngine.Object.Instantiate(sspMasterOBJ) as GameObject;
			m_CharacterAnimeTest.ss6SSP[PosIndex *2] = m_CharacterAnimeTest.ss6ParentOBJ[PosIndex *2].GetComponent<SpriteStudioCTRL>();
			m_CharacterAnimeTest.ss6SSP[PosIndex *2].Initialize(micro,null,1,1);
			m_CharacterAnimeTest.ss6SSP[PosIndex *2].SSP_SetSortingLayer("BattleEffectFront");
			m_CharacterAnimeTest.ss6ParentOBJ[PosIndex *2].transform.SetParent(ss6OBJ[PosIndex].transform, false);
		
			// Effects are created hidden; loading does not show them.
			m_CharacterAnimeTest.ss6ParentOBJ[PosIndex *2].SetActive(false);
		}else
		{
			// When neither source has the prefab, the slot is set to null so later checks can skip
			// it.
			m_CharacterAnimeTest.ss6ParentOBJ[PosIndex *2] = null;
			m_CharacterAnimeTest.ss6SSP[PosIndex *2] = null;
		}
		
		// Without this reset, a missing bundle controller would leave effect A's prefab in micro,
		// and the Resources fallback for B would be skipped.
		micro = null;

		if(assetBundlesCTRL != null)
		{
			micro = assetBundlesCTRL.GetAssetBundle_SpriteStudio().LoadAsset<GameObject>("ps_"+m_CharacterAnimeTest.unitAnimeData[PosIndex].effectBFileName + "_Control");

		}
		
		if( micro == null)
		{
			micro = UnityEngine.Resources.Load( "Unit/SS6Anime/"+"ps_"+m_CharacterAnimeTest.unitAnimeData[PosIndex].effectBFileName + "_Control") as GameObject;
		}
		
		if(micro != null)
		{
			m_CharacterAnimeTest.ss6ParentOBJ[PosIndex *2+1] = UnityEngine.Object.Instantiate(sspMasterOBJ) as GameObject;
			m_CharacterAnimeTest.ss6SSP[PosIndex *2+1] = m_CharacterAnimeTest.ss6ParentOBJ[PosIndex *2+1].GetComponent<SpriteStudioCTRL>();
			m_CharacterAnimeTest.ss6SSP[PosIndex *2+1].Initialize(micro,null,1 ,1);
			m_CharacterAnimeTest.ss6SSP[PosIndex *2+1].SSP_SetSortingLayer("BattleEffectFront");
			m_CharacterAnimeTest.ss6ParentOBJ[PosIndex *2+1].transform.SetParent(ss6OBJ[PosIndex].transform, false);
			
			m_CharacterAnimeTest.ss6ParentOBJ[PosIndex *2+1].SetActive(false);
		}	else
		{
			m_CharacterAnimeTest.ss6ParentOBJ[PosIndex *2+1] = null;
			m_CharacterAnimeTest.ss6SSP[PosIndex *2+1] = null;
		}
		
	}
	
	public void LoadBG(int _Index)
	{
		int            PosIndex = _Index;
		string num;
		// Slot 0 reads the BG_B table and any other slot reads BG_F, each padded to three digits.
		// For example, a table value of 7 gives the path battleBG/BGBack/B007.
		if(PosIndex==0) num = BG_B[SampleBGIndex[PosIndex ]].ToString("D3"); else num = BG_F[SampleBGIndex[PosIndex ]].ToString("D3");

        //----------
		// BG
		UnityEngine.GameObject micro;
		if(PosIndex==0)
		{
			micro = UnityEngine.Resources.Load("battleBG/BGBack/B" + num) as UnityEngine.GameObject; 
			SampleBgB = UnityEngine.Object.Instantiate( micro ) as UnityEngine.GameObject;
		
			// The list is cleared so that reloading does not pile up stale children. max and Pos
			// are sized to all descendants, not only direct children.
			m_bg[PosIndex].Child.Clear();
			this.SetObjList (SampleBgB.transform, m_bg[PosIndex].Child);
			
			m_bg[PosIndex].max = m_bg[PosIndex].Child.Count;
			m_bg[PosIndex].Pos = new Vector3[m_bg[PosIndex].Child.Count];
			
			for(int i= 0 ; i < m_bg[PosIndex].max; ++i){
				Vector3         _Vec3 = default(Vector3);
				_Vec3 = Vector3.zero;
				m_bg[PosIndex].Pos[i] = _Vec3;
				// Saves the starting local position. MoveBG later keeps its y and z and rewrites
				// only x.
				m_bg[PosIndex].Pos[i] = m_bg[PosIndex].Child[i].transform.localPosition;
			}
		}else
		{
			micro = UnityEngine.Resources.Load("battleBG/BGFront/F" + num) as UnityEngine.GameObject; 
			SampleBgF = UnityEngine.Object.Instantiate( micro ) as UnityEngine.GameObject;
			
			// Any index other than 0 writes to layer 1.
			m_bg[1].Child.Clear();
			this.SetObjList (SampleBgF.transform, m_bg[1].Child);
			
			m_bg[1].max = m_bg[1].Child.Count;
			m_bg[1].Pos = new Vector3[m_bg[1].Child.Count];
			
			for(int i= 0 ; i < m_bg[1].max; ++i){
				Vector3         _Vec3 = default(Vector3);
				_Vec3 = Vector3.zero;
				m_bg[1].Pos[i] = _Vec3;
				m_bg[1].Pos[i] = m_bg[1].Child[i].transform.localPosition;
			}
		}

		// Scrolling restarts from zero for the freshly loaded background.
		m_CharacterAnimeTest.BgMovePosX = 0f;

		
	}
    
	public void MoveBG()
	{
		int i,j;
		float MovePos;
		float Temp_X;
		float Temp_Z;
		float Temp_Val;
		MovePos = this.m_CharacterAnimeTest.BgMovePosX;

		// Layer 0 offsets the scroll by +480 and layer 1 by -480. A positive z divides and zero or
		// negative z multiplies by -z. Example with MovePos 0: back child with z=2 gives
		// 480/2=240, so x=-240; front child with z=-0.5 gives -480*0.5=-240, so x=240. C# % keeps
		// the sign, so x stays within (-1920, 1920), and z=0 pins the child at x=0.
		for(i = 0; i < 2 ; ++i){
			//---------
			// BGリスト
			for(j= 0 ; j < m_bg[i].max; ++j){

				Temp_Z = m_bg[i].Pos[j].z;
				if(Temp_Z > 0)
				{
					// ラグを発生させる
					// 0な移動値を1にすると1倍
					// 0.5なら2倍
					// 2なら0.5で2倍
					Temp_X = (MovePos+480-960*i) / Temp_Z;

				}else
				{
					Temp_X = (MovePos+480-960*i) *-Temp_Z;
				}

				Temp_Val = Temp_X%1920 ;

				m_bg[i].Pos[j].x = -Temp_Val;
				m_bg[i].Child[j].transform.localPosition = m_bg[i].Pos[j];
			}
		}	
	}

	public void DestroyUnit(int _Index)
	{
		int PosIndex = _Index;

		// Destroying the root also removes the shadow and effect objects parented under it.
		UnityEngine.Object.Destroy(ss6OBJ[PosIndex]);
		ss6OBJ[PosIndex] = null;
		ss6CTRL[PosIndex] = null;
	}

	public void DestroyBG(int _Index)
	{
		// Index 0 is the back background; any other value is the front one.
		if ( _Index == 0)
		{
			UnityEngine.Object.Destroy(SampleBgB);
			SampleBgB = null;
		}else
		{
			UnityEngine.Object.Destroy(SampleBgF);
			SampleBgF = null;
		}
	}

	/// <summary>
	/// Restores fixed default values, including UStandIndex and BustupIndex.
	/// </summary>
	void StausReSet()
	{
		CharacterIndex[0] = 0;
		CharacterIndex[1] = 34;

		CharacterIndex[2] = 452;
		CharacterIndex[3] = 452;

		WeaponType[0] = 0;
		WeaponType[1] = 0;

		battleCount[0]    = 10;
		battleCount[1]    = 10;
		battleKill[0]     = 5;
		battleKill[1]     = 5;
		escortFlag[0]     = 1;
		escortFlag[1]     = 1;

		CutInFlag = 1;
		CutInNumber[0]    = 100;
		CutInNumber[1]    = 103;
		CutInType = 0;

		MoveSpeed[0]      = 4;
		MoveSpeed[1]      = 4;

		SampleBGIndex[0]  = 14;
		SampleBGIndex[1]  = 8;
		SampleBGIndex[2]  = 14;
		SampleBGIndex[3]  = 8;

		UStandIndex = 15;
		BustupIndex = 33;
	}

	/// <summary>
	/// Copies Dat[0] through Dat[21] of the current preset in a fixed order, so Dat needs at least
	/// 22 entries. Unlike the reset, it leaves UStandIndex and BustupIndex unchanged.
	/// </summary>
	void StausPreSet()
	{
		CharacterIndex[0]     = m_PreSet[m_nPreSetIndex].Dat[0];
		CharacterIndex[1]     = m_PreSet[m_nPreSetIndex].Dat[1];
		CharacterIndex[2]     = m_PreSet[m_nPreSetIndex].Dat[2];
		CharacterIndex[3]     = m_PreSet[m_nPreSetIndex].Dat[3];
		
		WeaponType[0]          = m_PreSet[m_nPreSetIndex].Dat[4];
		WeaponType[1]          = m_PreSet[m_nPreSetIndex].Dat[5];

		battleCount[0]        = m_PreSet[m_nPreSetIndex].Dat[6];
		battleCount[1]        = m_PreSet[m_nPreSetIndex].Dat[7];
		battleKill[0]         = m_PreSet[m_nPreSetIndex].Dat[8];
		battleKill[1]         = m_PreSet[m_nPreSetIndex].Dat[9];
		
		escortFlag[0]         = m_PreSet[m_nPreSetIndex].Dat[10];
		escortFlag[1]         = m_PreSet[m_nPreSetIndex].Dat[11];
		
		CutInFlag = m_PreSet[m_nPreSetIndex].Dat[12];
		CutInNumber[0]        = m_PreSet[m_nPreSetIndex].Dat[13];
		CutInNumber[1]        = m_PreSet[m_nPreSetIndex].Dat[14];
		CutInType = m_PreSet[m_nPreSetIndex].Dat[15];
		
		MoveSpeed[0]          = m_PreSet[m_nPreSetIndex].Dat[16];
		MoveSpeed[1]          = m_PreSet[m_nPreSetIndex].Dat[17];
		
		SampleBGIndex[0]      = m_PreSet[m_nPreSetIndex].Dat[18];
		SampleBGIndex[1]      = m_PreSet[m_nPreSetIndex].Dat[19];
		SampleBGIndex[2]      = m_PreSet[m_nPreSetIndex].Dat[20];
		SampleBGIndex[3]      = m_PreSet[m_nPreSetIndex].Dat[21];
	}

    /// <summary>
    /// Gives a "+" marker for the selected row and "-" for every other row.
    /// </summary>
    public static string Select(int _Index, int _Select)
    {
        if (_Index == _Select)
            return "+";
        else
            return "-";
    }
    /// <summary>
    /// Returns a Unity rich-text opening tag only when index equals target. Color 0 or an unlisted
    /// code returns an empty string.
    /// </summary>
    public static string ColorStart(int _Color, int index, int target)
    {
        string retstr = string.Empty;
        if (index == target)
        {
            switch (_Color)
            {
                case 0:
                    break;
                case 1:
                    retstr = "<color=black>";
                    break;
                case 2:
                    retstr = "<color=white>";
                    break;
                case 3:
                    retstr = "<color=#ffcc44ff>";
                    break;
                case 4:
                    retstr = "<color=green>";
                    break;
                case 5:
                    retstr = "<color=blue>";
                    break;
                case 6:
                    retstr = "<color=yellow>";
                    break;
            }
        }
        return retstr;
    }
    public static string ColorEnd(int index, int target)
    {
        // The closing tag depends only on index and target, not on the color passed to ColorStart.
        string retstr = string.Empty;
        if (index == target)
        {
            retstr = "</color>";
        }
        return retstr;
    }

}
