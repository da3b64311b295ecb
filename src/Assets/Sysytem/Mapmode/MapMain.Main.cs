using UnityEngine;

public partial class MapMain : MonoBehaviour
{
	// Map per-frame dispatcher, called by GameMain in mode 3300. Waits first (waitFlame, gameMapModePhase), then:
	//  gameMapMode 0 / 100 (Initialize: new map / resume) -> fade in, gameMapMode 1000 (running)
	//  scriptScene 1000 (result over, cmd 38 ending)                 -> ExitMapMain, return 1000: clear, next scenario
	//              2000 (defeat cmd 0, START suspend, standby return) -> ExitMapMain, return 2000: intermission, same scenario
	//              4000 (trial / TGS build end)                      -> ExitMapMain, return 4000: title
	//              3 / 13 (FreeCursol, AI / script)  -> scroll the cursor to scriptMapCursol_X/Y, then 3 -> 0, 13 -> 11
	//              10 / 11 (EventCheck fired / running) -> Update_EventScript (back to 0 at scriptMode 9000); it runs
	//                   Update_ScriptMenu(eventWork[0]) itself: 100 deployment (cmd 8), 3000 unit move (cmd 6), 20000 result (cmd 10)
	//              0   -> gamePhase 0 and gameMode 0: Update_FreeCursol (player turn); else Update_AI (phases 1-3, and
	//                   gameMode 1: the player's troops left to the AI); once FreeCursol's 10900 (end turn: gameMode 1) has run
	//                   -> 10 (AI, no event); once the AI's 9999 (phase changed) has run -> 100 (phase start: EventCheck(4), then 1000)
	//  any other frame returns 0 (keep going)
	public int Update_Main()
	{
		if (initFlag == 0)
		{
			return 0;
		}

		totalTimer += Time.deltaTime;

		if (waitFlame != 0 || gameMapModePhase != -1)
		{
			if (waitFlame >= 1)
			{
				waitFlame--;
			}
			if (gameMapModePhase != -1 && transitionCTRL.GetTransitionAnimeTime(gameMapModePhase % 1000) >= 1.0f)
			{
				gameMapModePhase = -1;
			}
		}
		else if (gameMapMode < 1000)
		{
			gameMapModePhase = 0;
			transitionCTRL.SetTransitionAnime(0, 0);
			gameMapMode = 1000;
		}
		else if (gameSystemWork.scriptScene >= 1000)
		{
			ExitMapMain();
			return gameSystemWork.scriptScene;
		}
		else if (gameSystemWork.scriptScene == 3 || gameSystemWork.scriptScene == 13)
		{
			if (mapViewCTRL.GetCursolMode() == 0)	// a step done: the next one
			{
				mapViewCTRL.Set_CursolMove(System.Math.Sign(scriptMapCursol_X - mapViewCTRL.GetCursolPosX()), System.Math.Sign(scriptMapCursol_Y - mapViewCTRL.GetCursolPosY()), scriptMapCursol_SpeedDefault, 0);
			}
			if (mapViewCTRL.GetCursolMode() == 0)	// no step made: arrived (or at the map edge)
			{
				if (gameSystemWork.scriptScene == 13 && windowManager.GetMessageWindowState() == 10)
				{
					windowManager.SetMessageWindowState(1);	// the message waiting for the scroll goes on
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
			int lastMode = freeCursolMode;
			if (gameSystemWork.gamePhase == 0 && gameSystemWork.gameMode == 0)
			{
				Update_FreeCursol();
			}
			else
			{
				Update_AI();
			}
			if (lastMode == 10900 && freeCursolMode == 10900)	// end turn done: the player's unmoved troops go to the AI (no turn-start event)
			{
				freeCursolMode = 10;
			}
			else if (lastMode == 9999 && freeCursolMode == 9999)	// the AI changed the phase: the next phase starts
			{
				freeCursolMode = 100;
			}
		}

		mapViewCTRL.myUpdate();
		unitManager.myUpdate();
		return 0;
	}
}
