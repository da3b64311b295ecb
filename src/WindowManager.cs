/*
 * Manages the minimap and a few window-level links. SetMiniMap loads the background and sets
 * MiniMapPaint to 1. SetMiniMapUnitIcon then repaints a 30x30 texture with unit dots and the
 * cursor, and docks the minimap into one of two info-window slots. CloseMiniMap hides everything
 * and sets MiniMapPaint back to 0, so later repaint calls do nothing. The last cursor position is
 * cached in slot 37 of UISelect_MoveX/UISelect_MoveY, and ResetMiniMap sets it to -1 so the next
 * repaint is forced. Update separately eases the scenario tree toward a target position.
 */
using System.Collections.Generic;

using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public partial class WindowManager : MonoBehaviour {

	/**
	 * ミニマップの表示反映
	 * ミニマップで使用するテクスチャ：GameMiniMapPaint.cs
	 */
	public void SetMiniMapUnitIcon(int cursolX, int cursolY, int flag) {
		int i, ii, iy, y, x;
		int num, col;
		Color col0 = new Color(0.0f, 0.0f, 0.0f, 0.0f);
		Color col1 = new Color(1.0f, 1.0f, 0.0f, 0.8f);
		Texture2D texture;

		// おかしなタイミングでミニマップを描画しようとしたら中止
		if(MiniMapPaint == 0) {
			return;
		}

		// カーソル位置が前回と同じだったので、何もせずに終わる
		if((UISelect_MoveX[37] != -1) && (UISelect_MoveX[37] == cursolX) && (UISelect_MoveY[37] == cursolY)) {
			return;
		}

		// カーソル位置を保持する
		UISelect_MoveX[37] = cursolX;
		UISelect_MoveY[37] = cursolY;

		// テクスチャを1枚用意して、中身を書き換える
		texture = MiniMapCTRL.MapTex;

		x = 30;
		y = 30;
		// Clears the whole 30x30 grid to transparent before painting, so units that moved leave no
		// old dots.
		for(i=0; i<y; i++) {
			for(ii=0; ii<x; ii++) {
				texture.SetPixel(ii,i, col0);
			}
		}
			
		// ユニット情報取得
		num = unitManager.unitCTRL.Length;
		for(i=0; i<num; i++) {
			// ユニットが表示状態じゃない場合は以降の処理を行わずにループ先頭へ戻る
			if(unitManager.unitCTRL[i].GetState() != 1) {
				continue;
			}

			// ユニット位置を取得
			ii = unitManager.unitCTRL[i].GetMapPosX();
			iy = unitManager.unitCTRL[i].GetMapPosY();
			// Units outside the 30x30 grid are skipped, which keeps SetPixel inside the texture.
			if((ii < 0) || (iy < 0) || (ii >= x) || (iy >= y)) {
				continue;
			}

			// ユニットのカラー（ポリティクス）を取得
			col = unitManager.unitCTRL[i].GetUnitColor();

			// ユニットの種別を参照
			if(unitManager.unitCTRL[i].GetUnitCategory() != 0) {
				// Units with a non-zero category use a colour index 4 higher than their base
				// colour, e.g. colour 1 becomes entry 5 of p.
				col += 4;
			}

			// Texture row 0 is the bottom row, so map rows are flipped: iy 0 is written to row 29
			// and iy 29 to row 0.
			texture.SetPixel(ii, y-1-iy, p[col]);
		}

		// カーソル位置ペイント
		if((cursolX >= 0) && (cursolX < x) && (cursolY >= 0) && (cursolY < y)) {
			// The cursor is painted after the units, so it overwrites any unit dot on the same
			// cell.
			texture.SetPixel(cursolX, y-1-cursolY, col1);
		}

		MiniMapOBJ.transform.localPosition = new Vector3(0.0f, 0.0f, 0.0f);
		MiniMapOBJ.transform.localScale    = new Vector3(1.00f, 1.00f, 1.00f);

		// ミニマップ情報ウィンドウを出す位置指定
		GameObject tmp;
		// Flag 1 docks the minimap in the MiniMap slot, shows only part 7 and keeps MiniMapPaint
		// at 1. Any other flag uses the Map slot, shows parts 0 to 6 and sets MiniMapPaint to 2.
		if(flag == 1) {
			tmp = minimapInfomationOBJ.transform.Find("MapInfo/MiniMap/Map").gameObject;
	
			// 親子関係を設定
			MiniMapOBJ.transform.SetParent(tmp.transform, false);
			
			// ミニマップ情報カーソル切替
			minimapInfomationCTRL.SetActiveObjectParts(0, false);
			minimapInfomationCTRL.SetActiveObjectParts(1, false);
			minimapInfomationCTRL.SetActiveObjectParts(2, false);
			minimapInfomationCTRL.SetActiveObjectParts(3, false);
			minimapInfomationCTRL.SetActiveObjectParts(4, false);
			minimapInfomationCTRL.SetActiveObjectParts(5, false);
			minimapInfomationCTRL.SetActiveObjectParts(6, false);
			minimapInfomationCTRL.SetActiveObjectParts(7, true);
			MiniMapPaint = 1;

		}else{
			tmp = minimapInfomationOBJ.transform.Find("MapInfo/Map/Map").gameObject;

			// 親子関係を設定
			MiniMapOBJ.transform.SetParent(tmp.transform, false);

			// ミニマップ情報カーソル切替
			minimapInfomationCTRL.SetActiveObjectParts(0, true);
			minimapInfomationCTRL.SetActiveObjectParts(1, true);
			minimapInfomationCTRL.SetActiveObjectParts(2, true);
			minimapInfomationCTRL.SetActiveObjectParts(3, true);
			minimapInfomationCTRL.SetActiveObjectParts(4, true);
			minimapInfomationCTRL.SetActiveObjectParts(5, true);
			minimapInfomationCTRL.SetActiveObjectParts(6, true);
			minimapInfomationCTRL.SetActiveObjectParts(7, false);
			MiniMapPaint = 2;
		}
		MiniMapOBJ.SetActive(true);

		// MapNameをインフォメーションウィンドウに表示させる
		i = gameSystemWork.scenarioIndex;
		minimapInfomationCTRL.ChangeText(0, scenarioInfoData[i].mapName[0]);
		minimapInfomationOBJ.SetActive(true);
		Debug.Log("[ ★★★ ] SetMiniMapUnitIcon");

		// The SetPixel changes above are not shown until Apply uploads them.
		texture.Apply();
		return;
	}

	/**
	 * ミニマップの更新
	 * カーソルの位置が動いたときに、ミニマップを切り替える
	 */
	public void ResetMiniMap() {
		UISelect_MoveX[37] = -1;
		UISelect_MoveY[37] = -1;
	}

	/**
	 * ミニマップの表示開始処理
	 */
	public void SetMiniMap(int gameSelect, int scenarioNumber) {
		Debug.Log("[ ★★★ ] SetMiniMap");
		// Clearing the cached cursor means the first SetMiniMapUnitIcon call repaints even if the
		// cursor matches the last session.
		ResetMiniMap();
		MiniMapCTRL.LoadBG(gameSelect, scenarioNumber);		
		MiniMapCTRL.ResetPosition();
		MiniMapCTRL.SetActive(true);
		MiniMapPaint = 1;

		return;
	}

	/**
	 * ミニマップの表示状態参照
	 */
	public int GetMiniMapActive() {
		return(MiniMapPaint);
	}

	/**
	 * ミニマップの表示終了処理
	 */
	public void CloseMiniMap() {
		Debug.Log("[ ★★★ ] CloseMiniMap");

		MiniMapCTRL.SetActive(false);
		minimapInfomationOBJ.SetActive(false);
		CloseInfomationBar();	//インフォメーションバー

		// Detached here so the next SetMiniMapUnitIcon call can dock it into either slot.
		MiniMapOBJ.transform.SetParent(null, false);
		MiniMapOBJ.SetActive(false);

		// With 0, SetMiniMapUnitIcon returns at once until SetMiniMap is called again.
		MiniMapPaint = 0;

		return;
	}

	/**
	 * ユニットのリスト情報をセットする
	 */
	public void SetUnitList(List<UnitCTRL> unitctrl) {
		unitList = unitctrl;

		return;
	}


	/////////////////////////////////////////////////
	// 
	// サブフォームの設定
	// 
	/////////////////////////////////////////////////
	/**
	 * 自分のゲームオブジェクトを取得する
	 */
	public GameObject GetObject() {
		return this.gameObject;
	}

    public void SetMessageData() {
        messageDataCount = StData.eventMessageList.messageData.Count;

        // 表示中のトークウィンドウに反映する
        if(talkWindowSmallCTRL != null) {
            // Also passes the new messages to the small talk window if one exists.
            talkWindowSmallCTRL.SetMessageData();
        }

        return;
    }

    public void Initialize(
		_SystemCTRL _sys, GameObject sspmaster, SoundPlayerCTRL sound, UnitManager unitmanager,
		GameCommon.ScenarioInfoData[] scenarioinfodata, int scenarioinfodatacount,
        GameCommon.GameSystemWork gamesystemwork
	) {
		_sysCTRL    = _sys;				//メインのシステムCTRLをつなげる
		soundCTRL   = sound;
		unitManager = unitmanager;

        messageDataCount = 0;

        gameSystemWork = gamesystemwork;

        //  章テキスト
        scenarioInfoData = scenarioinfodata;
        scenarioInfoDataCount = scenarioinfodatacount;

        InitCursolWork(70);

        //  クラシックモード
        if ((StDebug.bootOption !=   100) && (StWork.addContentCTRL.Get_ContentFlag(StWork.ADDCONTENTS_NUM_2_URUSHI) != 1)) {
            StWork.systemSaveData.config_ClassicMode = 0;
        }

        // Modes 0 and 2 share graphic path 0; every other mode uses path 1.
        if ((StWork.systemSaveData.config_ClassicMode == 0) || (StWork.systemSaveData.config_ClassicMode == 2)) {
            SetCharactorGraphicPath(0);
        } else {
            SetCharactorGraphicPath(1);
        }

		magicmap1 = new int[30, 30];
		magicmap2 = new int[30, 30];
		for(int y=0; y<30; ++y) {
			for(int x=0; x<30; ++x) {
				magicmap1[y, x] = 0;
				magicmap2[y, x] = 0;
			}
		}

		initFlag    = 0;
		sceneMode   = 0;
		return;
	}

	void Awake() {
	}

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	public void Update () {
		if(treeMoveFlag > 0) {
			treeMoveTimerCount += Time.deltaTime;
			// When the timer runs out, the tree snaps to the exact destination and the flag
			// clears, which stops the animation.
			if(treeMoveTimerCount >= treeMoveTimer) {
				CheckScenarioTreePos(chapMoveDST, treeMoveDST);
				treeMoveFlag = 0;
			}else{
				Vector3 v1, v2;
				float a = treeMoveTimerCount / treeMoveTimer;

				// A sine ease-out: halfway through, a is sin(45°) ≈ 0.707, so motion slows near
				// the end.
				a = Mathf.Sin(a * 90.0f * Mathf.PI / 180.0f);

				v1 = chapMoveSRC + (chapMoveDST - chapMoveSRC) * a;
				v2 = treeMoveSRC + (treeMoveDST - treeMoveSRC) * a;

				CheckScenarioTreePos(v1, v2);
			}
		}
	}
}
