/*
 * Plays a spell's cast presentation on the map as a state machine that advances one step per call.
 * The caller passes in the mode that PlayMagicAnime returned last time, and the method runs one
 * step and returns the next mode, ending with -1. Mode 0 or 1 stores the spell info. 10000 loads
 * the effect prefabs, creates them hidden and picks a route. 10100 to 10120 run the chant and the
 * central effect, and 10200 and 10210 show the per-target effects and damage numbers. 10300 to
 * 10900 finish the motion and destroy what was created, and all steps share the MagicData in
 * m_MagicData.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

//----------------------------------------------------------
// 魔法詠唱、効果アニメ表示

public class MagicSceneMain : MonoBehaviour
{
	//----------------------

	[System.Serializable]
	public class MagicData
	{
		/// <summary>
		/// Set to 0 when the cast starts with mode 0 and to 1 with mode 1. While it is 1, the unit
		/// manager visibility changes for summons and exchanges are not made.
		/// </summary>
		public int debugFlag;       // 動作テスト用フラグ
		/// <summary>
		/// Set to 1 when the cast is skipped by a button, when the skip button is already held, or
		/// when the caster has no graphics. It sends 10210 straight to 10900, and in 10900 it lets
		/// an exchange target be restored.
		/// </summary>
		public int skipFlag;        // スキップフラグ
		/// <summary>
		/// Holds the mode each PlayMagicAnime call received; sceneModeEndBkup holds the mode it
		/// returned.
		/// </summary>
		public int sceneModeStartBkup;
		public int sceneModeEndBkup;

		public int Count;               // カウンタ
		public int Wait;                // ウエイト
		
		/// <summary>
		/// Set to -1 in 10000 when attackUnit is null or has no graphics. Every later step that
		/// touches the attacking unit checks that this is &gt;= 0.
		/// </summary>
		public int AttackUnitUnknown;   // 0:通常ユニット -1:召喚 

		// 汎用効果セットデータ
		public int MagicNumber;                 // 下の内容が記載された魔法テーブルの番号

		/// <summary>
		/// Parsed from the unit's animation file name, then replaced by GetTalkID when that is
		/// &gt;= 0. It is passed to Audio_PlaySystemVoice as the voice owner.
		/// </summary>
		public int AttackUnitNumber;            // 魔法を発動させたユニットのユニット番号 1:ラモン 2:ジョシュア 等
		public int UnitIsGeneralPurpose;        // 汎用処理するユニットフラグ

		public int SummonFlag;                  // 召喚フラグ
		public int DirectionSpecificationType;  // 0:指定なし 1:↑ 2:→ 3:↓ 4:←　

		/// <summary>
		/// Counted down once per call of 10120. At zero the central effect is moved above the chant
		/// effect. Set to 79 for category 8.
		/// </summary>
		public int EffectPointChangeCount;      // エフェクト位置変更ステップ数

		/// <summary>
		/// Counted down in 10120 from 156 for exchange spells; at zero the texture of target 0 is
		/// shown again.
		/// </summary>
		public int SummmonsPaintCount;          // 召喚を行ったユニットのパレットの表示変更ステップ数

		/// <summary>
		/// When 1, a target whose hitJudgment is 0 gets the miss effect instead of the spell
		/// effect.
		/// </summary>
		public int MissCkFlag;                  // 対象毎の魔法判定ミスの可能性があるか

		// 以下は詠唱時用
		public int EtcEffectFlag;                   // エフェクトを二種類想定

		/// <summary>
		/// Caster's animation player: chant motion 12 in 10100, motion 13 in 10300, motion 1 in
		/// 10900.
		/// </summary>
		public SpriteStudioCTRL ss6Ctrl;            // 詠唱を行うユニットのSSPLayerのスクリプト --->SSP

		// 当たり判定ありのターゲット用
		public int TagetCount;                      // 魔法効果対象数（０も有効） --->SSP
		/// <summary>
		/// One entry per targetUnit, using the same index as hitJudgment and totalDamage.
		/// </summary>
		public GameObject[] TargetObj;              // ターゲットユニットGameObj --->SSP
		//   エフェクト読み込み済みデータ
		public GameObject loadTargetOKEffectObj;    // 対象のエフェクト(魔法発動成功)ロードしたデータGameObj 魔法名 = 魔法名　
		public GameObject loadTargetNGEffectObj;    // 対象のエフェクト(魔法発動失敗)ロードしたデータGameObj "magic_miss"
		public GameObject loadTargetEtcEffectObj;   // 対象のエフェクト(魔法発動成功)追加型
		//   シーン作成エフェクトデータ
		public GameObject[] TargetEffectObj;        // エフェクトGameObj
		public Animator[] TargetEffectAnime;        // エフェクトのアニメ制御Animator
		/// <summary>
		/// Index of the first target whose effect was activated in 10200, or -1. In 10210 only this
		/// target's Animator is waited on, along with the extra-effect one at TargetEffectEtcIndex.
		/// </summary>
		public int TargetEffectIndex;               // 利用するエフェクトの要素番号
		public GameObject[] TargetEffectEtcObj;     // 対象のエフェクト(魔法発動成功)追加型のデータGameObj
		public Animator[] TargetEffectEtcAnime;     // 対象のエフェクトの追加型のアニメ制御Animator
		public int TargetEffectEtcIndex;            // 利用するエフェクト追加の要素番号
		/// <summary>
		/// Calls of 10120 left before each target is made visible; 18 for category 7, otherwise 0.
		/// </summary>
		public int[] TeleportDelay;					// エフェクト発生から転移までのディレイ

		// ターゲットの使用上の問題でクリックイベント用オブジェクトの初期化では実行しません。
		public Vector3 MainPos;                     // エフェクトの座標、原点の0はキャンバスの中心
		/// <summary>
		/// The loaded prefab is only kept as a reference; MainEffectObj is the instance that is
		/// shown and destroyed.
		/// </summary>
		public GameObject loadMainEffectObj;        // エフェクトデータGameObj
		public GameObject MainEffectObj;            // エフェクトのGameObj
		public Animator MainEffectAnime;            // エフェクトのアニメ制御Animator

		// 詠唱、エフェクトの設置座標　effectSelf
		public GameObject ChantObj;                 // 詠唱を行うユニットのGameObj
		public GameObject loadChantEffectObj;       // エフェクトデータGameObj
		public GameObject ChantEffectObj;           // エフェクトのローカル位置をGameObjがおかれている場所※変わる可能性有り
		public Animator ChantEffectAnime;			// エフェクトのアニメ制御Animator

		// 汎用処理2
		public GameObject m_NumberCtrlObj;          // 打撃値表示用GameObjデータ
		/// <summary>
		/// Created once in Initialize and reused across casts. PlayMagicAnime calls its MyUpdata on
		/// every call and its AllEnd in 10900.
		/// </summary>
		public MapDamageNumber m_NumberCtrl;        // 打撃値表示用のスクリプトMapDamageNumber

		//----------------------

		public MagicData()
		{
			// Only clears references; the per-target arrays are allocated in step 10000 once the
			// target count is known.
			AttackUnitUnknown = 0;                // 0:通常ユニット -1:召喚 

			TargetObj = null;
			loadTargetOKEffectObj = null;
			loadTargetNGEffectObj = null;
			loadTargetEtcEffectObj = null;
			TargetEffectObj = null;
			MainEffectObj = null;
			ChantEffectObj = null;
		}

	} // End of public class MagicData

	//----------------------

	// ゲーム中の魔法エフェクト読み込みアドレス
	static string EffectRoot = "BattleEffect/Magic/";

	//----------------------

	// 外部クラス用カウンタ

	SoundPlayerCTRL			soundCTRL;
	/// <summary>
	/// Button reads: Get_Button(0,1) == 1 skips during the chant steps, Get_Button(0,7) != 0 skips
	/// before the chant, and Get_Button(0,2) ends the voice wait.
	/// </summary>
	_SystemCTRL             _sysCTRL;
	UnitManager				unitManager;                // ユニットディレクター

	//----------------------

	//---------

	public GameCommon.MagicSceneInfo magicSceneInfo;    // 魔法情報

	//---------
	// 魔法演出の一時データ　セーブロードの対象外
	public MagicData m_MagicData;

	//----------------------

	public int PlayMagicAnime(int scenemode, GameCommon.MagicSceneInfo sceneInfo)
	{
		// Recorded before the switch, so it holds the mode passed in, including 0 or 1.
		m_MagicData.sceneModeStartBkup = scenemode;
		switch ( scenemode )
		{
		// 通常動作
		case 0:
			Debug.Log("PlayMagicAnime Start");
			magicSceneInfo = sceneInfo;
			m_MagicData.debugFlag = 0;      // 0:Game用 1:汎用

			m_MagicData.skipFlag = 0;
			// Setup runs on the next call, not on this one, because each call runs only one case.
			scenemode = 10000;
			break;

    // テスト動作
    case 1:
        Debug.Log("PlayMagicAnime Debug Start");
        magicSceneInfo = sceneInfo;
        m_MagicData.debugFlag = 1;
        scenemode = 10000;
        break;

      //------------------------

      case 10000:
			m_MagicData.MagicNumber = magicSceneInfo.magicnumber;

			m_MagicData.AttackUnitUnknown = 0;		// 0:通常ユニット -1:召喚 
			// A spell with no attacking unit, or with one that has no graphics controller, is
			// handled as a summoned cast.
			if ( magicSceneInfo.attackUnit == null )
			{
				m_MagicData.AttackUnitUnknown = -1;     // 0:通常ユニット -1:召喚 
			}
			else if ( magicSceneInfo.attackUnit.GetUnitGraphics() == null )
			{
				m_MagicData.AttackUnitUnknown = -1;     // 0:通常ユニット -1:召喚 
			}

      // Guarded because the parse below dereferences attackUnit. int.Parse throws if the file name
      // is not a plain integer.
      if(m_MagicData.AttackUnitUnknown >= 0)
			{
				// 設定 m_MagicData.AttackUnitNumber           スプレッドシート数値　78：オリヴィエ
				m_MagicData.AttackUnitNumber = int.Parse(magicSceneInfo.attackUnit.GetCharactorAnimeFileName());
			}

			//--------

			// 事前設定
			m_MagicData.UnitIsGeneralPurpose = 0;
			// Reset each cast because later steps count these down only while they are positive.
			m_MagicData.DirectionSpecificationType = 0;
			m_MagicData.EffectPointChangeCount = 0;
			m_MagicData.SummmonsPaintCount = 0;

			m_MagicData.MissCkFlag = 0;

			// 処理

			if ( m_MagicData.AttackUnitUnknown >= 0 )
			{
				// 通常パターン

				int idno = -1;
				// A TalkID of 0 or more overrides the parsed number and sends the voice through
				// the else branch in 10100.
				idno = magicSceneInfo.attackUnit.GetTalkID();
				if( idno >= 0 )
				{
					m_MagicData.AttackUnitNumber = idno;            // 指定がある場合は置き換え
					m_MagicData.UnitIsGeneralPurpose = 1;           // ID指定の音声で再生
				}
			}

			 
			// 召喚準備パターン
			m_MagicData.SummonFlag = 0;					// 召喚では無い
			if ( m_MagicData.AttackUnitUnknown >= 0 )
			{
				// ss6Ctrl is set only for a real caster; summoned casts never reach 10100 or
				// 10300, which use it.
				m_MagicData.ss6Ctrl = magicSceneInfo.attackUnit.GetUnitGraphics();	// 変更有り

				if ( m_MagicData.debugFlag == 0 )
				{
					// Unit category 2 is treated as a summon: its sprite player is shown and its
					// texture hidden for the chant, and 10900 reverses this.
					if( magicSceneInfo.attackUnit.GetUnitCategory() == 2 )
					{
						unitManager.SetSSPVisible( magicSceneInfo.attackUnit.unitWork.unitCTRLIndex, true );
						unitManager.SetUnitTextureVisible( magicSceneInfo.attackUnit.unitWork.unitCTRLIndex, false );

						m_MagicData.SummonFlag = 1;						// 召喚である
					}
				}
			}

			// パレット表示変更　設定
			if ( m_MagicData.debugFlag == 0 )
			{
				// Category 9 hides target 0 until the exchange plays. 12 * 13 = 156 calls of 10120
				// pass before its texture is shown again.
				if( magicSceneInfo.magicdata.category == 9 )   // 交換
				{
					// よって、範囲魔法ではないので単体固定
					int i = 0;
					magicSceneInfo.targetUnit[i].SetVisibility( 1 );

					unitManager.SetSSPVisible( magicSceneInfo.targetUnit[i].unitWork.unitCTRLIndex, false );
					unitManager.SetUnitTextureVisible( magicSceneInfo.targetUnit[i].unitWork.unitCTRLIndex, false );

					m_MagicData.SummmonsPaintCount = 12 * 13;       // アニメでの待機フレーム数
				}
			}

			// エフェクトの表示変更　基準座標の変更　ローカル位置の変更
			if ( magicSceneInfo.magicdata.category == 8 )   // 使用者に使うコマンドだが対象がサーチでの範囲指定のみ
			{
				m_MagicData.EffectPointChangeCount = 79;       // アニメ状況での表示制御のフレーム数
			}


			// char 数値
			if ( magicSceneInfo.magicdata.category == 2 )   // 攻撃
			{
				// Only these specialEffect values of category 2 turn on MissCkFlag; with any other
				// value every target gets the success effect.
				switch ( magicSceneInfo.magicdata.specialEffect )
				{
				case 0:     // 剣方面
				case 1:     // 弓方面
				case 3:     // 火魔法側
				case 4:     // 水魔法側
					m_MagicData.MissCkFlag = 1; // 属性関連の攻撃魔法
					break;
				}
			}


			// 演出に関するログ
			string log = "m_MagicData Paint\n";

			log += "*************************************************************\n";
			log += "AttackUnitNumber     =" + m_MagicData.AttackUnitNumber + "\n";		// 78 => オリヴィエ				
			log += "UnitIsGeneralPurpose =" + m_MagicData.UnitIsGeneralPurpose + "\n";

			log += "effectSelf           =" + magicSceneInfo.magicdata.effectSelf + "\n";				// 音声アニメ単発 	ハベル			unknown_0003
			log += "effectTargetPos      =" + magicSceneInfo.magicdata.effectTargetPos + "\n";			// 中央アニメ 		マグマプリズン	MAGMAPRISON
			log += "effectTargetUnit     =" + magicSceneInfo.magicdata.effectTargetUnit + "\n";			// パターン1 		ハベル			unknown_0003
			log += "effectPAD            =" + magicSceneInfo.magicdata.effectPAD + "\n";				// パターン2		ミス			maigc_miss 
			log += "effectVoiceA         =" + magicSceneInfo.magicdata.effectVoiceA + "\n";				// 音声			ハベル	 		voice_3_011

			log += "effectVoiceB         =" + magicSceneInfo.magicdata.effectVoiceB + "\n";				// 音声			ハベル	 		
			log += "effectTime           =" + magicSceneInfo.magicdata.effectTime + "\n";

			log += "startSE              =" + magicSceneInfo.magicdata.startSE + "\n";			// 詠唱SE			10
			log += "executionSE          =" + magicSceneInfo.magicdata.executionSE + "\n";		// 効果SE			12
			log += "successSE            =" + magicSceneInfo.magicdata.successSE + "\n";			// 効果成功			21
			log += "failSE               =" + magicSceneInfo.magicdata.failSE + "\n";			// 効果失敗			22

			log += "*************************************************************\n";

			Debug.Log(log);


			// Prefabデータ読み込み


			// パターン1 	再生アニメーションは対象毎にフレーム、座標の計算が必要、最小限の分類
			m_MagicData.loadTargetOKEffectObj = Resources.Load<GameObject>(EffectRoot + magicSceneInfo.magicdata.effectTargetUnit );

			// パターン2	再生アニメーションは対象毎にフレーム、座標の計算が不要、フレーム数に合わせて動作を追加可能

			// 魔法失敗用、再生アニメーションは対象毎にフレーム、座標の計算が必要、最小限の分類
			m_MagicData.loadTargetNGEffectObj = Resources.Load<GameObject>(EffectRoot + "magic_miss" );

			// パターン2
			// 再生アニメーションは対象毎にフレーム、  
			// 再生アニメーションの上書きを行う（上書きを行わない場合だけ使われる。）
			m_MagicData.loadTargetEtcEffectObj = null;
			m_MagicData.EtcEffectFlag = 0;
			if ( m_MagicData.AttackUnitUnknown < 0 )    // 召喚時 （説得系）
			{
				// For summoned casts the effectPAD prefab becomes the extra per-target effect.
				// EtcEffectFlag is set only if the prefab loaded, so a missing resource falls back
				// to the plain path in 10200.
				m_MagicData.loadTargetEtcEffectObj = Resources.Load<GameObject>(EffectRoot + magicSceneInfo.magicdata.effectPAD );
				if ( m_MagicData.loadTargetEtcEffectObj != null )
				{
					m_MagicData.EtcEffectFlag = 1;  // 説得エフェクトあり
				}
			}


			// 対象データ、シーン作成データ
			m_MagicData.TagetCount = magicSceneInfo.targetUnit.Count;
			// Every array gets one slot per target. A count of 0 gives empty arrays, and the loops
			// below then do nothing.
			m_MagicData.TargetObj = new GameObject[m_MagicData.TagetCount];
			m_MagicData.TargetEffectObj = new GameObject[m_MagicData.TagetCount];
			m_MagicData.TargetEffectAnime = new Animator[m_MagicData.TagetCount];
			m_MagicData.TargetEffectEtcObj = new GameObject[m_MagicData.TagetCount];
			m_MagicData.TargetEffectEtcAnime = new Animator[m_MagicData.TagetCount];
			
			for ( int i = 0 ; i < m_MagicData.TagetCount ; i++ )
			{
				m_MagicData.TargetObj[i] = magicSceneInfo.targetUnit[i].GetUnitGameObject();

				m_MagicData.TargetEffectObj[i] = null;
				m_MagicData.TargetEffectAnime[i] = null;
				m_MagicData.TargetEffectEtcObj[i] = null;
				m_MagicData.TargetEffectEtcAnime[i] = null;
			}

			// 正常動作のターゲットの作成準備
			if ( m_MagicData.loadTargetOKEffectObj != null )
			{
				// If the success prefab did not load, every TargetEffectObj stays null and no
				// per-target effect is shown later.
				for ( int j = 0 ; j < m_MagicData.TagetCount ; j++ )
				{
					// 条件で分岐
					if( m_MagicData.MissCkFlag == 0 ) // 判定をしてはいけない魔法
					{
						m_MagicData.TargetEffectObj[j] = (GameObject)GameObject.Instantiate( m_MagicData.loadTargetOKEffectObj );
					}
					else                        // 属性etc判定してよい魔法
					{
						if ( magicSceneInfo.hitJudgment[j] == 0 )  // 魔法が当たっていない判定
						{
							m_MagicData.TargetEffectObj[j] = (GameObject)GameObject.Instantiate( m_MagicData.loadTargetNGEffectObj );
						}
						else
						{
							m_MagicData.TargetEffectObj[j] = (GameObject)GameObject.Instantiate( m_MagicData.loadTargetOKEffectObj );
						}
					}

					// 一律設定
					m_MagicData.TargetEffectObj[j].transform.localScale = new Vector3(1, 1, 1);
					// Parented with worldPositionStays false, so the localPosition below is in
					// this object's space. It is set to the target's world position raised by 12 *
					// 5 = 60 on y.
					m_MagicData.TargetEffectObj[j].transform.SetParent(this.transform, false);
					Vector3 Add_y1 = m_MagicData.TargetObj[j].transform.position;
					Add_y1.y += (12 * 5);
					m_MagicData.TargetEffectObj[j].transform.localPosition = Add_y1;

					// Kept hidden until 10200 activates it, which starts its Animator on the
					// default state.
					m_MagicData.TargetEffectObj[j].SetActive(false);   

					m_MagicData.TargetEffectAnime[j] = m_MagicData.TargetEffectObj[j].GetComponent<Animator>();


					// 汎用追加又は上書きエフェクト処理　システム演出等での対象毎の変化状態を記載されている。
					if ( m_MagicData.EtcEffectFlag != 0 )       // 追加パターンであることが条件
					{
						// The extra effect is placed at the same raised point as the main target
						// effect.
						m_MagicData.TargetEffectEtcObj[j] = (GameObject)GameObject.Instantiate( m_MagicData.loadTargetEtcEffectObj );
						m_MagicData.TargetEffectEtcObj[j].transform.localScale = new Vector3(1, 1, 1);
						m_MagicData.TargetEffectEtcObj[j].transform.SetParent(this.transform, false);
						m_MagicData.TargetEffectEtcObj[j].transform.localPosition = Add_y1;
						m_MagicData.TargetEffectEtcObj[j].SetActive(false);   

						m_MagicData.TargetEffectEtcAnime[j] = m_MagicData.TargetEffectEtcObj[j].GetComponent<Animator>();
					}
				}
			}
			else
			{
			} // データがない状態のエラー落ち回避

			// 各グループのSE再生プログラム
			// イベントで魔法演出をキャンセルしてもSEとボイスは再生される。



			//---------------------

			// 追加エフェクトの下地　使用する座標の取得　Unit配置座標ベース

			// パターン2	再生アニメーションは対象毎にフレーム、  ディレイ対応。
			m_MagicData.TeleportDelay = new int[m_MagicData.TagetCount];
			for ( int j = 0 ; j < m_MagicData.TagetCount ; j++ )
			{
				m_MagicData.TeleportDelay[j] = 0;

				// 転送の場合、ディレイを入れる。
				if ( magicSceneInfo.magicdata.category == 7 )   // 転送エフェクト
				{
					// A delay of 18 shows each teleported target on the 18th call of 10120.
					m_MagicData.TeleportDelay[j] = 18;
				}
			}

			// 魔法座標位置は設定を変えて対応、基本は画面中心に置き、アタックユニットがいれば対象に置く
			
			m_MagicData.MainPos = new Vector3( magicSceneInfo.mapScreenX - 960f + 120/2, 540f + magicSceneInfo.mapScreenY - 120/2 , 0 );	// 中央
			// MainPos starts from the map screen position: x - 960 + 60 and 540 + y - 60. For
			// example, mapScreenX 960 and mapScreenY 0 give (60, 480, 0). For range_Type 2 it
			// becomes the caster's position raised by 60, or (0, 60, 0) for a summoned cast.
			if ( magicSceneInfo.magicdata.range_Type == 2 )   // 指定方向
			{
				Vector3 ChantPos = Vector3.zero;
				if ( m_MagicData.AttackUnitUnknown >= 0 )
				{
					ChantPos = magicSceneInfo.attackUnit.GetUnitGameObject().transform.position;
				}

				ChantPos.y += (12 * 5);

				m_MagicData.DirectionSpecificationType = magicSceneInfo.direction;  // 0 => 1:↑ 2:→ 3:↓ 4:←　別のデータ

				m_MagicData.MainPos = ChantPos;                                     // 発動者の座標
			}


			// パターン1、パターン2兼用
			// エフェクトの設置
			m_MagicData.loadMainEffectObj = Resources.Load<GameObject>(EffectRoot + magicSceneInfo.magicdata.effectTargetPos);
			// A failed load leaves MainEffectObj and MainEffectAnime null. 10110 then shows no
			// central effect and 10120 does not wait for one.
			if ( m_MagicData.loadMainEffectObj != null )    // 範囲マジック
			{
				m_MagicData.MainEffectObj = (GameObject)GameObject.Instantiate( m_MagicData.loadMainEffectObj );
				m_MagicData.MainEffectObj.transform.localScale = new Vector3(1, 1, 1);
				m_MagicData.MainEffectObj.transform.SetParent(this.transform, false);
				m_MagicData.MainEffectObj.transform.localPosition = m_MagicData.MainPos;
				m_MagicData.MainEffectObj.SetActive(false);   

				m_MagicData.MainEffectAnime = m_MagicData.MainEffectObj.GetComponent<Animator>();
				// 再生は再生タイミングで行う。
			}
			else
			{
				m_MagicData.MainEffectObj = null;
				m_MagicData.MainEffectAnime = null;
			}


			//---------
			// 詠唱
			m_MagicData.ChantObj = null;
			m_MagicData.loadChantEffectObj = null;
			m_MagicData.ChantEffectObj = null;
			m_MagicData.ChantEffectAnime = null;

			if ( m_MagicData.AttackUnitUnknown >= 0 )     // attackUnit が有効な形
			{
				m_MagicData.ChantObj = magicSceneInfo.attackUnit.GetUnitGameObject();
				m_MagicData.loadChantEffectObj = Resources.Load<GameObject>( EffectRoot + magicSceneInfo.magicdata.effectSelf );
				// The chant effect is created only for a real caster and only if effectSelf loads,
				// and it stays hidden until 10100.
				if ( m_MagicData.loadChantEffectObj != null )                                   // 本体での詠唱
				{
					m_MagicData.ChantEffectObj = (GameObject)GameObject.Instantiate( m_MagicData.loadChantEffectObj );
					m_MagicData.ChantEffectObj.transform.SetParent(this.transform, false);
					Vector3 Add_y1 = m_MagicData.ChantObj.transform.position;
					Add_y1.y += (12 * 5);
					m_MagicData.ChantEffectObj.transform.localPosition = Add_y1;
					m_MagicData.ChantEffectObj.SetActive(false);   // 満を持しての表示

					m_MagicData.ChantEffectAnime = m_MagicData.ChantEffectObj.GetComponent<Animator>();
				}
				else
				{
					m_MagicData.ChantEffectObj = null;
					m_MagicData.ChantEffectAnime = null;
				}
			}



			if ( m_MagicData.AttackUnitUnknown >= 0 && magicSceneInfo.magicdata.range_Type == 2 )  // 攻撃者の方向設定が必要
			{
				// Only direction values 3 and 1 turn the caster, to map directions 0 and 1; any
				// other value leaves its facing as it was.
				switch ( m_MagicData.DirectionSpecificationType )
				{
				case 3:     // 上
					magicSceneInfo.attackUnit.SetMapDirection( 0 );
					break;
				case 1:     // 右
					magicSceneInfo.attackUnit.SetMapDirection( 1 );
					break;
				// 下と左は未対応の　画像がない、考え中	この場面で同時に2方向の　魔法方向を指定できないのがネック
				}
			}

			//---------
			// 召喚に応じて、ウエイトを入れないと対象ユニットの転送が詠唱モーションの前に見えないように隠蔽しています

			// データ値
			m_MagicData.Wait = 0;               // ウエイト値

			// 召喚か
			if ( m_MagicData.SummonFlag != 0 )
			{
				m_MagicData.Wait = 1;
			}

			//---------
			// 演出
			scenemode = 10100;

			//---------
			// 隠蔽状態は選択しても詠唱を表示しない	※バグ吸収
			if ( m_MagicData.AttackUnitUnknown < 0 )	// 召喚の場合は全体魔法があるので詠唱を表示させる
			{
				// A summoned cast goes straight to 10200 and skips the chant and central-effect
				// steps.
				m_MagicData.skipFlag = 1;
				scenemode = 10200;
			}

			// The skip button already being held skips the same way.
			if ( _sysCTRL.Get_Button(0,7) != 0 )    // スキップボタンがすでにONになっている場合の処理
			{
				m_MagicData.skipFlag = 1;
				scenemode = 10200;
			}

			break;
      //------------------------
  
		case 10100:     // 詠唱エフェクト表示
			// 操作
			if ( _sysCTRL.Get_Button(0,1) == 1 )   // [enter] 
			{
				// Enter in any of the three chant and effect steps jumps to 10200 with skipFlag
				// set. Target effects and damage numbers still play, but the end motion does not.
				m_MagicData.skipFlag = 1;
				scenemode = 10200;
				break;
			}

			// The decrement comes first: a Wait of 0 or 1 passes on the first call, and a Wait of
			// 60 passes on the 60th.
			if( --m_MagicData.Wait > 0 )    // ウエイト消化
			{
				break;
			}


			m_MagicData.ss6Ctrl.SSP_AnimePlayFrame0StartAndSpeed1( 12 );	// 普通に詠唱

			if ( m_MagicData.ChantEffectObj != null )
			{
				m_MagicData.ChantEffectObj.SetActive(true);                     // エフェクトの表示  Chantは詠唱と言う意味
				// The start SE plays only together with a chant effect and only when startSE is
				// positive.
				if( magicSceneInfo.magicdata.startSE > 0 )
				{
					soundCTRL.Audio_PlaySE( magicSceneInfo.magicdata.startSE );	// エフェクトと同時にSE発生
				}
			}


			// 通常ユニット
			if (  m_MagicData.UnitIsGeneralPurpose == 0 && m_MagicData.SummonFlag == 0 )
			{
				// Taken together, the two branches play the voice with the same arguments for
				// every caster with AttackUnitUnknown >= 0. Summons and TalkID units take the else
				// branch.
				if( m_MagicData.AttackUnitUnknown >= 0 )
				{
					soundCTRL.Audio_PlaySystemVoice( m_MagicData.AttackUnitNumber,  magicSceneInfo.magicnumber, 0 );    // [2] 普通の詠唱
				}
			}
			else if( m_MagicData.AttackUnitUnknown >= 0 )       // 音声ボイス番号が指定がある場合
			{
				soundCTRL.Audio_PlaySystemVoice( m_MagicData.AttackUnitNumber,  magicSceneInfo.magicnumber , 0 );   // [3] 
			}


			// 設定 ウエイトフレーム
			// 振る舞い
			m_MagicData.Wait = 60;	// 詠唱待機フレーム数

			// With Wait 60, 10110 shows the central effect on its 60th call.
			scenemode = 10110;

			break;

		case 10110:     // 魔法効果
			// 操作
			if ( _sysCTRL.Get_Button(0,1) == 1 )   // [enter] 
			{
				m_MagicData.skipFlag = 1;
				scenemode = 10200;
				break;
			}

			if( --m_MagicData.Wait > 0 )    // ウエイト消化
			{
				break;
			}

			// 勢い発射直前、状態変更
			if( m_MagicData.MainEffectObj != null )
			{
				m_MagicData.MainEffectObj.SetActive(true);                          // 魔法の効果を表示　取り出しても問題無い箇所
				if( magicSceneInfo.magicdata.executionSE > 0 )
				{
					soundCTRL.Audio_PlaySE( magicSceneInfo.magicdata.executionSE );		// エフェクトと同時にSE発生
				}

				// Direction values 0, 2, 3 and 1 play the magic_U, magic_D, magic_L and magic_R
				// states from time 0. Any other value leaves the Animator on its default state.
				if ( magicSceneInfo.magicdata.range_Type == 2 )   // 指定方向
				{
					switch ( m_MagicData.DirectionSpecificationType )
					{
					case 0:
						m_MagicData.MainEffectAnime.Play("magic_U", 0, 0f);		// 上
						break;
					case 2:
						m_MagicData.MainEffectAnime.Play("magic_D", 0, 0f);		// 下
						break;
					case 3:
						m_MagicData.MainEffectAnime.Play("magic_L", 0, 0f);		// 左
						break;
					case 1:
						m_MagicData.MainEffectAnime.Play("magic_R", 0, 0f);		// 右
						break;
					}
				}
			}
			// 10120 follows even when there is no central effect; its Animator wait is then
			// skipped.
			scenemode = 10120;
			break;

		case 10120:     // 魔法効果演出
			// 操作
			if ( _sysCTRL.Get_Button(0,1) == 1 )   // [enter] 
			{
				// On skip the central effect is only hidden here; 10900 destroys it.
				if ( m_MagicData.MainEffectObj != null )
				{
					m_MagicData.MainEffectObj.SetActive(false);
				}
				m_MagicData.skipFlag = 1;
				scenemode = 10200;
				break;
			}

			// For category 8 the count reaches zero on the 79th call of 10120. The central effect
			// is then moved 60 above the chant effect's local position.
			if ( m_MagicData.EffectPointChangeCount > 0 )
			{
				m_MagicData.EffectPointChangeCount--;
				if ( m_MagicData.EffectPointChangeCount == 0 )  // ゼロでは無い
				{
					Vector3 ChangePoint = m_MagicData.ChantEffectObj.transform.localPosition;
					ChangePoint.y += (12 * 5);
					m_MagicData.MainEffectObj.transform.localPosition = ChangePoint;
				}
			}

			// パレット表示関連
			if ( m_MagicData.SummmonsPaintCount > 0 )
			{
				m_MagicData.SummmonsPaintCount--;
				// If the cast is skipped out of 10120 before this count ends, the texture is
				// instead restored by the skipFlag branch of 10900.
				if ( m_MagicData.SummmonsPaintCount <= 0 && m_MagicData.debugFlag == 0 )    // スキップを考慮しない
				{
					int i = 0;	// 交換は単体魔法で固定
					unitManager.SetUnitTextureVisible( magicSceneInfo.targetUnit[i].unitWork.unitCTRLIndex, true );
				}
			}


			// ディレイ表示　パターン2から追加
			for ( int j = 0 ; j < m_MagicData.TagetCount ; j++ )
			{
				// Each target counts down on its own; only delays that start above 0 cause a
				// visibility change.
				if( m_MagicData.TeleportDelay[j] > 0 )
				{
					m_MagicData.TeleportDelay[j]--;
					if ( m_MagicData.TeleportDelay[j] == 0 )
					{
						magicSceneInfo.targetUnit[j].SetVisibility(0);          // 可視
					}
				}
			}


			// 演出終了判定
			if ( m_MagicData.MainEffectAnime != null )
			{
				// normalizedTime reaches 1 once the current state has played through, so this step
				// repeats each call until then.
				AnimatorStateInfo info = m_MagicData.MainEffectAnime.GetCurrentAnimatorStateInfo(0);
				if ( info.normalizedTime < 1 )
				{
					break;  // 演出終了していないので終了させない
				}
			}

			// ボイス再生終了待ち
			if( soundCTRL.Audio_CheckVoicePlaying() && _sysCTRL.Get_Button(0,2) == 0 )
			{
				break;  // ボタン押下がない場合は終了させない
			}

			scenemode = 10200;
			break;


		case 10200:     // ターゲットに対して、エフェクト発動

			// パターン1とパターン2
			m_MagicData.TargetEffectIndex = -1;
			m_MagicData.TargetEffectEtcIndex = -1;
			// The exchange path re-places target 0's effect at that target's current position plus
			// 60, shows it and plays successSE, with no damage numbers.
			if ( magicSceneInfo.magicdata.category == 9 )   // 交換
			{
				// よって、範囲魔法ではないので単体固定
				int i = 0;

				// アニメは状態
				Vector3 subviewCenter = m_MagicData.TargetObj[i].transform.position;
				subviewCenter.y += (12 * 5);

				if ( m_MagicData.TargetEffectObj[i] != null )
				{
					m_MagicData.TargetEffectObj[i].transform.localPosition = subviewCenter;     // 召喚の座標が間違っている
					m_MagicData.TargetEffectObj[i].SetActive(true);
					m_MagicData.TargetEffectIndex = i;          // 待機用
					// 再生は再生タイミングで行う。
				}

				if( magicSceneInfo.magicdata.successSE > 0 )
				{
					soundCTRL.Audio_PlaySE( magicSceneInfo.magicdata.successSE );
				}
			}
			else
			{

				bool ckflag = true;
				for ( int j = 0 ; j < m_MagicData.TagetCount ; j++ )
				{
					int idno = 0;
					// Without the extra effect, every target shows its effect and gets damage
					// handling. With it, hitJudgment bit 0 shows the main effect and, if one
					// exists, permits damage, and bit 1 shows the extra effect. For example, 3
					// shows both, and 2 shows only the extra one, with no damage number.
					if ( m_MagicData.EtcEffectFlag == 0 )   // ダメージを受けないタイプであって、説得、ミスでは無い
					{
						if ( m_MagicData.TargetEffectObj[j] != null )
						{
							m_MagicData.TargetEffectObj[j].SetActive(true);
							if ( m_MagicData.TargetEffectIndex < 0 )
							{
								// 待機用
								m_MagicData.TargetEffectIndex = j;
							}
						}
						idno = 1;   // ダメージ処理を許可
					}
					else
					{
						if ( (magicSceneInfo.hitJudgment[j] & 1) != 0 )   // ビット0が立っている、HITON
						{
							if ( m_MagicData.TargetEffectObj[j] != null )
							{
								m_MagicData.TargetEffectObj[j].SetActive(true);
								if ( m_MagicData.TargetEffectIndex < 0 )
								{
									// 待機用
									m_MagicData.TargetEffectIndex = j;
								}
								idno = 1;   // ダメージ処理を許可
							}
						}
						if ( (magicSceneInfo.hitJudgment[j] & 2) != 0 )   // ビット1が立っている、HITOFF
						{
							if ( m_MagicData.TargetEffectEtcObj[j] != null )
							{
								m_MagicData.TargetEffectEtcObj[j].SetActive(true);
								if ( m_MagicData.TargetEffectEtcIndex < 0 )
								{
									// 待機用
									m_MagicData.TargetEffectEtcIndex = j;
								}
							}
						}
					}

					// Categories 0 and 1 show the absolute totalDamage above the target, category
					// 1 only when damage was permitted. Category 8 shows numbers twice, and the
					// other listed categories show only their effects.
					switch ( magicSceneInfo.magicdata.category )   // サイズ
					{
					case 0:     // 回復
						if ( magicSceneInfo.totalDamage[j] < 0 )
						{
							// A negative total is negated before display, so -30 is passed as 30.
							m_MagicData.m_NumberCtrl.SetNumberS( -magicSceneInfo.totalDamage[j], m_MagicData.TargetObj[j].transform.position, 0, 5, 1);
						}
						else
						{
							m_MagicData.m_NumberCtrl.SetNumberS(  magicSceneInfo.totalDamage[j], m_MagicData.TargetObj[j].transform.position, 0, 5, 1);
						}
						break;
					case 1:
					if ( idno != 0 )
						{
							// 攻撃魔法の集計
							if ( magicSceneInfo.magicdata.effectTime == 0 )     // 瞬間値
							{
								if ( magicSceneInfo.totalDamage[j] < 0 )
								{
									m_MagicData.m_NumberCtrl.SetNumberS( -magicSceneInfo.totalDamage[j], m_MagicData.TargetObj[j].transform.position, 0, 6, 2);
								}
								else
								{
									m_MagicData.m_NumberCtrl.SetNumberS(  magicSceneInfo.totalDamage[j], m_MagicData.TargetObj[j].transform.position, 0, 6, 2);
								}

							}
							else    // 攻撃力が0よりも大きい場合は付き値としてみなされる。
							{
								if ( magicSceneInfo.totalDamage[j] < 0 )
								{
									m_MagicData.m_NumberCtrl.SetNumberS( -magicSceneInfo.totalDamage[j], m_MagicData.TargetObj[j].transform.position, 0, 6, 2);
								}
								else
								{
									m_MagicData.m_NumberCtrl.SetNumberS(  magicSceneInfo.totalDamage[j], m_MagicData.TargetObj[j].transform.position, 0, 6, 2);
								}
							}
						}
						break;
					case 2:
						// エフェクトで終了
						break; // 空振り
					case 3:
						// エフェクトで終了
						break; // 空振り
					case 4:
						// エフェクトで終了
						break; // 空振り
					case 5:
						// エフェクトで終了
						break; // 空振り
					case 6:
						// エフェクトで終了
						break; // 空振り
					case 7:
						// エフェクトで終了
						break; // 空振り
					case 8:     // ステータス変化、対象は使用者、全体
						// Category 8 passes the same total twice: above the caster with arguments
						// 6, 2 and above the target with 5, 1.
						m_MagicData.m_NumberCtrl.SetNumberS(    magicSceneInfo.totalDamage[j], m_MagicData.ChantObj.transform.position, 0, 6, 2);
						m_MagicData.m_NumberCtrl.SetNumberS(    magicSceneInfo.totalDamage[j], m_MagicData.TargetObj[j].transform.position, 0, 5, 1);
						break;
					case 9:
						// エフェクトで終了
						break; // 交換はエフェクトで表示、弓兵からランスに変化する。
					}
				}
				// 攻撃魔法の集計
				// +50 ...  +50 を一行で表示する。

				if( m_MagicData.TagetCount > 0 && m_MagicData.TargetEffectObj[0] != null )    // (すでに処理は進んでいるが、プログラムは状態変更してないはず
				{
					// One SE for the whole group, played only when there is a target and target 0
					// received an effect object. ckflag is true here, so successSE is the one
					// chosen.
					if ( ckflag )
					{
						if ( magicSceneInfo.magicdata.successSE > 0 )
						{
							soundCTRL.Audio_PlaySE( magicSceneInfo.magicdata.successSE );
						}
					}
					else
					{
						if ( magicSceneInfo.magicdata.failSE > 0 )
						{
							soundCTRL.Audio_PlaySE( magicSceneInfo.magicdata.failSE );
						}
					}
				}
			}

			scenemode = 10210;
			break;

		case 10210:     // ターゲットに対して、エフェクト結果待ち

			// 演出終了判定
			if ( m_MagicData.TargetEffectIndex >= 0 )	// データがあって、対象がnullではない
			{
				// Waits on one representative Animator per kind: the first activated target effect
				// and the first activated extra effect.
				if ( m_MagicData.TargetEffectAnime[m_MagicData.TargetEffectIndex] != null )
				{
					AnimatorStateInfo info = m_MagicData.TargetEffectAnime[m_MagicData.TargetEffectIndex].GetCurrentAnimatorStateInfo(0);
					if ( info.normalizedTime < 1 )
					{
						break;
					}
				}
			}
			if ( m_MagicData.TargetEffectEtcIndex >= 0 )
			{
				if ( m_MagicData.TargetEffectEtcAnime[m_MagicData.TargetEffectEtcIndex] != null )
				{
					AnimatorStateInfo info = m_MagicData.TargetEffectEtcAnime[m_MagicData.TargetEffectEtcIndex].GetCurrentAnimatorStateInfo(0);
					if ( info.normalizedTime < 1 )
					{
						break;
					}
				}
			}


			scenemode = 10300;
			// A skipped cast leaves out the end motion in 10300 and 10310.
			if ( m_MagicData.skipFlag != 0 )
			{
				scenemode = 10900;
			}
			break;

		//---------

		case 10300:     // 詠唱モーション終了
			// Motion 13 plays from frame 0, and 10310 holds it for 12 * 2 + 4 = 28 calls.
			m_MagicData.ss6Ctrl.SSP_AnimePlayFrame0Start(13);

			// 床に置いてあるマジックポイントの光を消す
			// エフェクトで行う!!

			m_MagicData.Wait = 12 * 2 + 4;  // 2.333秒は13のアニメが継続で、コマ送りの間隔が熟考した値
			scenemode = 10310;
			break;

		case 10310:     // 詠唱モーション終了待ち
			if( --m_MagicData.Wait > 0 )    // ウエイト消化
			{
				break;
			}
			scenemode = 10900;
			break;

		case 10900:     // 魔法演出終了
			// 召喚ユニットの詠唱を終了させる。

			// 詠唱モーション、特殊効果終了

			if ( m_MagicData.AttackUnitUnknown >= 0 )
			{
				// Returns the caster to motion 1; summoned casts have no ss6Ctrl and are excluded.
				m_MagicData.ss6Ctrl.SSP_AnimePlayFrame0Start(1);    // ss6Ctrl 攻撃モーションから魔法モーションに用いられている。
			}


			// 召喚時の隠れ
			if ( m_MagicData.debugFlag == 0 )
			{
				// Reverses the summon setup from 10000: the sprite player is hidden and the
				// texture shown again.
				if ( m_MagicData.SummonFlag != 0 && m_MagicData.AttackUnitUnknown >= 0 )
				{
					unitManager.SetSSPVisible( magicSceneInfo.attackUnit.unitWork.unitCTRLIndex, false );
					unitManager.SetUnitTextureVisible( magicSceneInfo.attackUnit.unitWork.unitCTRLIndex, true );
				}
			}

			// 交換表示対象
			if ( m_MagicData.skipFlag != 0 && m_MagicData.debugFlag == 0 )    // スキップ中の場合で交換魔法
			{
				// A skipped exchange can leave its 156-call texture countdown unfinished, so the
				// target's texture is restored here.
				if( magicSceneInfo.magicdata.category == 9 )   // 交換
				{
					// よって、範囲魔法ではないので単体固定
					int i = 0;

					magicSceneInfo.targetUnit[i].SetVisibility( 1 );                // wait
					unitManager.SetSSPVisible( magicSceneInfo.targetUnit[i].unitWork.unitCTRLIndex, false );
					unitManager.SetUnitTextureVisible( magicSceneInfo.targetUnit[i].unitWork.unitCTRLIndex, true );
				}
			}

			// 汎用エフェクト削除
			m_MagicData.TargetObj = null;			// AddCTRLで配置されているので、destroy()しない
			// TargetObj is dropped without Destroy because those are the units' own objects; only
			// the effect instances created here are destroyed.
			for ( int i = 0 ; i < m_MagicData.TagetCount ; i++ )
			{
				Destroy(m_MagicData.TargetEffectObj[i]);
				m_MagicData.TargetEffectObj[i] = null;
				Destroy(m_MagicData.TargetEffectEtcObj[i]);
				m_MagicData.TargetEffectEtcObj[i] = null;
			}
			// 上記以外のエフェクト削除
			m_MagicData.TargetEffectObj = null;
			// The prefab references from Resources.Load are only cleared, because they are assets
			// rather than scene instances.
			Destroy(m_MagicData.MainEffectObj);
			m_MagicData.MainEffectObj = null;
			m_MagicData.loadMainEffectObj = null;
			Destroy(m_MagicData.ChantEffectObj);
			m_MagicData.ChantEffectObj = null;
			m_MagicData.loadChantEffectObj = null;
			
			m_MagicData.loadTargetOKEffectObj = null;
			m_MagicData.loadTargetNGEffectObj = null;
			m_MagicData.loadTargetEtcEffectObj = null;

			// 表示中のダメージ値の打撃値を停止
			m_MagicData.m_NumberCtrl.AllEnd();

			// AllEnd above stops any damage numbers still showing; 99999 logs the end on the next
			// call.
			scenemode = 99999;
			break;

		//---------

		case 99000:         // 強制終了ルート（未使用）
			// Restores an exchange target's visibility as the skip branch of 10900 does, without
			// destroying effects, then ends.
			if ( m_MagicData.debugFlag == 0 )    // スキップ中の場合
			{
				if( magicSceneInfo.magicdata.category == 9 )   // 交換
				{
					// よって、範囲魔法ではないので単体固定
					int i = 0;
					magicSceneInfo.targetUnit[i].SetVisibility( 1 );
					unitManager.SetSSPVisible( magicSceneInfo.targetUnit[i].unitWork.unitCTRLIndex, false );
					unitManager.SetUnitTextureVisible( magicSceneInfo.targetUnit[i].unitWork.unitCTRLIndex, true );
				}
			}

			scenemode = 99999;
			break;

		//---------

		case 99999:
			Debug.Log("PlayMagicAnime End");
			// -1 marks the end; a further call with it matches no case and only updates damage
			// numbers.
			scenemode = -1;
			break;
		}


		// ダメージ演出の更新
		m_MagicData.m_NumberCtrl.MyUpdata();

		//-------
		m_MagicData.sceneModeEndBkup = scenemode;

		// MyUpdata above runs on every call, whichever case ran, so numbers keep animating during
		// waits. The value returned here is the mode to pass in on the next call.
		return scenemode;
	}


	//----------------------

	// 各座標調整用のコード、座標調整後に削除+参照する.csファイルの変更で対応
	public void SetSortingLayer( Transform _Transform )
	{
		// パーティクルのレンダー
		ParticleSystem ps = _Transform.gameObject.GetComponent<ParticleSystem>();
		// Every node of the hierarchy is visited. Only nodes with both a ParticleSystem and a
		// Renderer are moved to the MapEffectFront layer, and their sortingOrder is kept.
		if( ps != null )	// nullチェック
		{
			Renderer renderer = ps.GetComponent<Renderer>();
			if( renderer != null )	// nullチェック
			{
				renderer.sortingLayerName = "MapEffectFront";	// sortingOrderは変更しない
			}
		}

		// 子オブジェクトのTransformを再帰で取得
		foreach( Transform child in _Transform )
		{
			// Depth-first recursion, so all descendants are reached, not just direct children.
			SetSortingLayer( child );
		}
	}

	// 各座標調整用のコード、座標調整後に削除+参照する.csファイルの変更で対応
	// 含まれるオブジェクトのLayer変更を外部から取得できるプログラム
	public void SetObjLayer( Transform _Trans , int _Layer , List<GameObject> _List = null)
	{
		// The root and all descendants get the layer. The list, if given, receives the descendants
		// only, in depth-first pre-order, and never the root.
		_Trans.gameObject.layer = _Layer;

		// 含まれるオブジェクトを再帰で変更、配列でレイヤーデータ修正対象を返す
		foreach ( Transform child in _Trans)
		{
			if( _List != null )
			{
				_List.Add(child.gameObject) ;   // 外部から受け渡されているListに追加
			}
			SetObjLayer( child , _Layer , _List);
		}
	} // End of public void SetObjLayer()

	//----------------------

	public void Initialize( 
		_SystemCTRL _sys,
		SoundPlayerCTRL sound,
		TransitionCTRL transition,
		GameObject sspobj,
		GameObject screenobj,
		UnitManager unitmanager,
		WindowManager windowmanager,
		EffectManager effectmanager )
	{
		//---------
		// 初期化処理

		_sysCTRL = _sys;

		// Only the system, sound and unit manager references are kept from the arguments.
		soundCTRL = sound;
		unitManager = unitmanager;

		// A fresh MagicData replaces any earlier one. PlayMagicAnime uses it from its first line,
		// so Initialize must run before any cast.
		m_MagicData = new MagicData();

		//---------
		// 汎用処理エフェクト

		// システム演出
		// マップ攻撃ダメージ数値 MapDamageNumber.cs
		GameObject m_Info = Resources.Load<GameObject>( "melroro/prefab/MapDamageNumber" );
		m_MagicData.m_NumberCtrlObj = (GameObject)GameObject.Instantiate( m_Info );
		// SetParent without false keeps the world position, unlike the effect objects that
		// PlayMagicAnime places.
		m_MagicData.m_NumberCtrlObj.transform.SetParent(this.transform);
		m_MagicData.m_NumberCtrl = m_MagicData.m_NumberCtrlObj.GetComponent<MapDamageNumber>();	// プログラム取得
		// This damage number controller is shared by every cast and is cleared with AllEnd at the
		// end of each.
		m_MagicData.m_NumberCtrl.Initialize( this.transform );	// 親を設定する
	}	// End of public void Initialize()

} // End of public class MagicSceneMain
