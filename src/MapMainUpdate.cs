using UnityEngine;

public partial class MapMain : MonoBehaviour
{
	// マップの毎フレーム処理。GameMain の mode 3300 から呼ぶ。まず待ち (waitFlame, gameMapModePhase)、その後:
	//  gameMapMode 0 / 100 (Initialize: 新しいマップ / 再開) -> フェードイン、gameMapMode 1000 (実行中)
	//  scriptScene 1000 (結果終了、cmd 38 エンディング)           -> ExitMapMain、1000 を返す: クリア、次のシナリオ
	//              2000 (敗北 cmd 0、START で中断、出撃準備から戻る) -> ExitMapMain、2000 を返す: 同じシナリオのインターミッション
	//              4000 (体験版 / TGS 版の終わり)                   -> ExitMapMain、4000 を返す: タイトル
	//              3 / 13 (FreeCursol、AI / スクリプト) -> カーソルを scriptMapCursol_X/Y までスクロール、その後 3 -> 0、13 -> 11
	//              10 / 11 (EventCheck 発生 / 実行中) -> Update_EventScript (scriptMode 9000 で 0 に戻る)。その中で
	//                   Update_ScriptMenu(eventWork[0]) も動く: 100 配置 (cmd 8)、3000 ユニット移動 (cmd 6)、20000 結果 (cmd 10)
	//              0   -> gamePhase 0 かつ gameMode 0: Update_FreeCursol (プレイヤーターン)。それ以外は Update_AI (フェーズ 1-3 と
	//                   gameMode 1: プレイヤーの部隊を AI に任せる)。FreeCursol の 10900 (ターン終了: gameMode 1) の後
	//                   -> 10 (AI、イベントなし)。AI の 9999 (フェーズ変更) の後 -> 100 (フェーズ開始: EventCheck(4)、その後 1000)
	//  その他のフレームは 0 を返す (続ける)
	public int Update_Main()
	{
		// Nothing runs until initFlag is set, not even the timer or the view and unit updates at
		// the end.
		if (initFlag == 0)
		{
			return 0;
		}

		totalTimer += Time.deltaTime;

		// While a wait or a transition is pending, no mode, script or cursor logic runs. The view
		// and unit managers below still update every frame.
		if (waitFlame != 0 || gameMapModePhase != -1)
		{
			if (waitFlame >= 1)
			{
				waitFlame--;
			}
			// The phase modulo 1000 picks the transition slot. The wait ends once that animation
			// reaches time 1.
			if (gameMapModePhase != -1 && transitionCTRL.GetTransitionAnimeTime(gameMapModePhase % 1000) >= 1.0f)
			{
				gameMapModePhase = -1;
			}
		}
		else if (gameMapMode < 1000)
		{
			// Setting the phase to 0 makes the next frames wait on this fade-in before mode 1000
			// logic starts.
			gameMapModePhase = 0;
			transitionCTRL.SetTransitionAnime(0, StTransition.FADE_IN);
			gameMapMode = 1000;
		}
		else if (gameSystemWork.scriptScene >= 1000)
		{
			// This returns before the view and unit updates at the bottom, so they do not run on
			// the exit frame.
			ExitMapMain();
			return gameSystemWork.scriptScene;
		}
		else if (gameSystemWork.scriptScene == 3 || gameSystemWork.scriptScene == 13)
		{
			if (mapViewCTRL.GetCursolMode() == 0)	// 一歩終わった: 次の一歩
			{
				mapViewCTRL.Set_CursolMove(System.Math.Sign(scriptMapCursol_X - mapViewCTRL.GetCursolPosX()), System.Math.Sign(scriptMapCursol_Y - mapViewCTRL.GetCursolPosY()), scriptMapCursol_SpeedDefault, 0);
			}
			if (mapViewCTRL.GetCursolMode() == 0)	// 動けなかった: 到着 (またはマップの端)
			{
				if (gameSystemWork.scriptScene == 13 && windowManager.GetMessageWindowState() == 10)
				{
					windowManager.SetMessageWindowState(1);	// スクロール待ちのメッセージを進める
				}
				gameSystemWork.scriptScene = (gameSystemWork.scriptScene == 13) ? 11 : 0;
			}
		}
		else if (gameSystemWork.scriptScene >= 10)
		{
			Update_EventScript();
		}
		else
		{
			// The mode is compared before and after one update, so a hand-off happens only when
			// the handler leaves 10900 or 9999 in place for a whole frame.
			int lastMode = freeCursolMode;
			if (gameSystemWork.gamePhase == 0 && gameSystemWork.gameMode == 0)
			{
				Update_FreeCursol();
			}
			else
			{
				Update_AI();
			}
			if (lastMode == 10900 && freeCursolMode == 10900)	// ターン終了済み: 動いていないプレイヤーの部隊は AI へ (ターン開始イベントなし)
			{
				freeCursolMode = 10;
			}
			else if (lastMode == 9999 && freeCursolMode == 9999)	// AI がフェーズを変えた: 次のフェーズを始める
			{
				freeCursolMode = 100;
			}
		}

		mapViewCTRL.myUpdate();
		unitManager.myUpdate();
		return 0;
	}
}
