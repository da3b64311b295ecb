/*
 * Drives a pad-operated debug menu as one phase state machine. Each call to Update_Main reads the
 * face, shoulder and direction buttons, runs the single branch selected by Phase, then toggles and
 * refreshes the text overlay. Phase 1000 is the top menu, whose three rows lead to the sub-menus
 * at 2000, 3000 and 4000, and those enter test screens numbered in thousands. Many test screens
 * split into a step that loads or builds objects, a step that handles input on each call, and an
 * x900 step that destroys what was built and returns to the parent menu. All state lives in fields
 * of the partial class, so a test's objects, indexes and flags persist between calls and between
 * visits.
 */
using UnityEngine;
using System;
using System.Runtime.InteropServices;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.UI;
using TMPro;
using UnityEngine.Profiling;
using GameData = GameCommon.GameData;


public partial class MelroroDebugDisp : MonoBehaviour
{
	/// <summary>
	/// Advances the debug screen by one step and returns nRet, which stays 0 on every path shown.
	/// Face and shoulder buttons are sampled through _sysCTRL, while direction keys and the
	/// held-button check use PadInputCTRL. Inside a sub-menu the row switch runs before the up/down
	/// handling, so a decide press acts on the row that was highlighted when the call began.
	/// </summary>
	public int Update_Main()
	{
		int nRet = 0;

		// Buttons are read once here, so every branch below sees the same values during this call;
		// only a value of exactly 1 counts as a press.
		int nFacebuttonDown = _sysCTRL.Get_Button(PAD_NO, _sysCTRL.BTN_FACE_DOWN); // 〇ボタン
		int nFacebuttonRight = _sysCTRL.Get_Button(PAD_NO, _sysCTRL.BTN_FACE_RIGHT); // ×ボタン
		int nFacebuttonLeft = _sysCTRL.Get_Button(PAD_NO, _sysCTRL.BTN_FACE_LEFT); // □ボタン
		int nFacebuttonUp = _sysCTRL.Get_Button(PAD_NO, _sysCTRL.BTN_FACE_UP); // △ボタン
		int nL1 = _sysCTRL.Get_Button(PAD_NO, _sysCTRL.BTN_L1);
		int nL2 = _sysCTRL.Get_Button(PAD_NO, _sysCTRL.BTN_L2);
		// Scratch row index reused by many branches to map a menu row onto one element of a
		// per-side or per-slot array.
		int y;

		switch (Phase)
		{
			// Phase 0 is only an entry step that jumps straight to the top menu.
			case 0:
				Phase = 1000;
				break;
			// Top menu: ContentIndex 0, 1 and 2 open the sub-menus at 2000, 3000 and 4000, each
			// with the cursor reset to row 0 and its own row count stored in SubContentIndexMax.
			case 1000:
				switch (ContentIndex)
				{
					case 0:
						if (nFacebuttonDown == 1)
						{
							SubContentIndex = 0;
							// Nine rows, matching cases 0..8 of the 2000 menu; the shared wrap
							// code in that menu reads this value.
							SubContentIndexMax = 9;
							soundCTRL.Audio_PlaySE(SE_DECIDE);
							Phase = 2000;
						}
						break;
					case 1:
						if (nFacebuttonDown == 1)
						{
							SubContentIndex = 0;
							// Twelve rows, matching cases 0..11 of the 3000 menu.
							SubContentIndexMax = 12;
							soundCTRL.Audio_PlaySE(SE_DECIDE);
							Phase = 3000;
						}
						break;
					case 2:
						if (nFacebuttonDown == 1)
						{
							SubContentIndex = 0;
							// Six rows, matching cases 0..5 of the 4000 menu.
							SubContentIndexMax = 6;
							soundCTRL.Audio_PlaySE(SE_DECIDE);
							Phase = 4000;
						}
						break;
				}
				
				// Cursor movement runs after the row switch above, so a decide press in this call
				// used the row from before the move.
				if (PadInputCTRL.Get_ButtonRepeat2(PAD_NO, _PadInputCTRL.BTN_UP) != 0)
				{
					soundCTRL.Audio_PlaySE(SE_CHOICE);
					ContentIndex--;
				}
				else if (PadInputCTRL.Get_ButtonRepeat2(PAD_NO, _PadInputCTRL.BTN_DOWN) != 0)
				{
					soundCTRL.Audio_PlaySE(SE_CHOICE);
					ContentIndex++;
				}

				// Wraps the top cursor over its three rows: up from 0 goes to 2 and down from 2
				// goes to 0.
				if (ContentIndex < 0)
				{
					ContentIndex = 2;
				}
				if (ContentIndex >= 3)
				{
					ContentIndex = 0;
				}
				break;
			// Battle-test sub-menu. Row 1 edits a value in place; every other row arms a test
			// screen, usually resetting ThaadContentIndex and setting ThaadContentMax, before
			// switching Phase.
			case 2000:
				switch (SubContentIndex)
				{
					case 0:
						if (nFacebuttonDown == 1)
						{
							soundCTRL.Audio_PlaySE(SE_DECIDE);
							Phase = 5000;
						}
						break;
					case 1:
						// Row 1 picks a preset with left/right and applies it with decide through
						// StausPreSet, without leaving the menu.
						if (PadInputCTRL.Get_ButtonRepeat2(PAD_NO, _PadInputCTRL.BTN_LEFT) != 0)
						{
							soundCTRL.Audio_PlaySE(SE_CHOICE);
							m_nPreSetIndex--;
						}
						else if (PadInputCTRL.Get_ButtonRepeat2(PAD_NO, _PadInputCTRL.BTN_RIGHT) != 0)
						{
							soundCTRL.Audio_PlaySE(SE_CHOICE);
							m_nPreSetIndex++;
						}

						// Adding or subtracting m_nPreSetMax undoes a one-step overrun: with 5
						// presets, -1 becomes 4 and 5 becomes 0.
						if (m_nPreSetIndex < 0)
						{
							m_nPreSetIndex += m_nPreSetMax;
						}
						if (m_nPreSetIndex >= m_nPreSetMax)
						{
							m_nPreSetIndex -= m_nPreSetMax;
						}
						if (nFacebuttonDown == 1)
						{
							soundCTRL.Audio_PlaySE(SE_DIRECT);
							StausPreSet();
						}
						break;
					case 2:
						if (nFacebuttonDown == 1)
						{
							soundCTRL.Audio_PlaySE(SE_DECIDE);
							// Sixteen rows for the 6000 editor: four character slots followed by
							// six pairs of per-side values.
							ThaadContentIndex = 0;
							ThaadContentMax = 16;
							Phase = 6000;
						}
						break;
					case 3:
						if (nFacebuttonDown == 1)
						{
							soundCTRL.Audio_PlaySE(SE_DECIDE);
							ThaadContentIndex = 0;
							// Six rows for the 7000 editor: four background slots and two move
							// effect values.
							ThaadContentMax = 6;
							Phase = 7000;
						}
						break;
					case 4:
						if (nFacebuttonDown == 1)
						{
							soundCTRL.Audio_PlaySE(SE_DECIDE);
							ThaadContentIndex = 0;
							// Four rows for the 8000 cut-in editor.
							ThaadContentMax = 4;
							Phase = 8000;
						}
						break;
					case 5:
						if (nFacebuttonDown == 1)
						{
							soundCTRL.Audio_PlaySE(SE_DECIDE);
							Phase = 9000;
						}
						break;
						case 6:
						if (nFacebuttonDown == 1)
						{
							soundCTRL.Audio_PlaySE(SE_DECIDE);
							Phase = 10000;
						}
						break;
					case 7:
						if (nFacebuttonDown == 1)
						{
							soundCTRL.Audio_PlaySE(SE_DECIDE);
							Phase = 11000;
						}
						break;
					case 8:
						if (nFacebuttonDown == 1)
						{
							soundCTRL.Audio_PlaySE(SE_DECIDE);
							ThaadContentIndex = 0;
							// Three rows for the 12100 magic settings.
							ThaadContentMax = 3;
							Phase = 12000;
						}
						break;
				}

				if (PadInputCTRL.Get_ButtonRepeat2(PAD_NO, _PadInputCTRL.BTN_UP) != 0)
				{
					soundCTRL.Audio_PlaySE(SE_CHOICE);
					SubContentIndex--;
				}
				else if (PadInputCTRL.Get_ButtonRepeat2(PAD_NO, _PadInputCTRL.BTN_DOWN) != 0)
				{
					soundCTRL.Audio_PlaySE(SE_CHOICE);
					SubContentIndex++;
				}

				// This wrap reads SubContentIndexMax set on entry, so the same code serves any row
				// count; with 9 rows, up from 0 lands on 8.
				if (SubContentIndex < 0)
				{
					SubContentIndex = SubContentIndexMax - 1;
				}
				if (SubContentIndex >= SubContentIndexMax)
				{
					SubContentIndex = 0;
				}
				// If decide and cancel arrive in the same call, the later assignment here wins and
				// the menu returns to the top.
				if (nFacebuttonRight == 1)
				{
					soundCTRL.Audio_PlaySE(SE_CANCEL);
					Phase = 1000;
				}
				break;
			// Graphics sub-menu. Rows 6..11 copy the entry count of their CSV list into
			// commonGlaphicsMax and start at entry 0, because those six viewers share
			// commonGlaphicsIndex and commonGlaphicsMax.
			case 3000:
				switch (SubContentIndex)
				{
					case 0:
						if (nFacebuttonDown == 1)
						{
							soundCTRL.Audio_PlaySE(SE_DECIDE);
							// プレイヤーキャラ選択ステータス
							Phase = 13000;
						}
						break;
					case 1:
						if (nFacebuttonDown == 1)
						{
							soundCTRL.Audio_PlaySE(SE_DECIDE);
							Phase = 14000;
						}
						break;
					case 2:
						if (nFacebuttonDown == 1)
						{
							soundCTRL.Audio_PlaySE(SE_DECIDE);
							Phase = 15000;
						}
						break;
					case 3:
						if (nFacebuttonDown == 1)
						{
							soundCTRL.Audio_PlaySE(SE_DECIDE);
							Phase = 16000;
						}
						break;
					case 4:
						if (nFacebuttonDown == 1)
						{
							soundCTRL.Audio_PlaySE(SE_DECIDE);
							Phase = 17000;
						}
						break;
					case 5:
						if (nFacebuttonDown == 1)
						{
							soundCTRL.Audio_PlaySE(SE_DECIDE);
							Phase = 18000;
						}
						break;
					case 6:
						if (nFacebuttonDown == 1)
						{
							soundCTRL.Audio_PlaySE(SE_DECIDE);
							// Row count for the character select viewer comes from its CSV list,
							// so the viewer's wrap follows the data.
							commonGlaphicsMax = m_CharacterSelectCsvList.csvMax;
							commonGlaphicsIndex = 0;
							Phase = 19000;
						}
						break;
					case 7:
						if (nFacebuttonDown == 1)
						{

							soundCTRL.Audio_PlaySE(SE_DECIDE);
							commonGlaphicsMax = m_FaceCsvList.csvMax;
							commonGlaphicsIndex = 0;
							Phase = 20000;
						}
						break;
					case 8:
						if (nFacebuttonDown == 1)
						{
							soundCTRL.Audio_PlaySE(SE_DECIDE);
							commonGlaphicsMax = m_MVPCsvList.csvMax;
							commonGlaphicsIndex = 0;
							Phase = 21000;
						}
						break;
					case 9:
						if (nFacebuttonDown == 1)
						{

							soundCTRL.Audio_PlaySE(SE_DECIDE);
							commonGlaphicsMax = m_SdCharaCsvList.csvMax;
							commonGlaphicsIndex = 0;
							Phase = 22000;
						}
						break;
					case 10:
						if (nFacebuttonDown == 1)
						{
							soundCTRL.Audio_PlaySE(SE_DECIDE);
							commonGlaphicsMax = m_MapCsvList.csvMax;
							commonGlaphicsIndex = 0;
							Phase = 23000;
						}
						break;
					case 11:
						if (nFacebuttonDown == 1)
						{
							soundCTRL.Audio_PlaySE(SE_DECIDE);
							commonGlaphicsMax = m_MiniMapCsvList.csvMax;
							commonGlaphicsIndex = 0;
							Phase = 24000;
						}
						break;
				}

				if (PadInputCTRL.Get_ButtonRepeat2(PAD_NO, _PadInputCTRL.BTN_UP) != 0)
				{
					soundCTRL.Audio_PlaySE(SE_CHOICE);
					SubContentIndex--;
				}
				else if (PadInputCTRL.Get_ButtonRepeat2(PAD_NO, _PadInputCTRL.BTN_DOWN) != 0)
				{
					soundCTRL.Audio_PlaySE(SE_CHOICE);
					SubContentIndex++;
				}

				if (SubContentIndex < 0)
				{
					SubContentIndex = SubContentIndexMax - 1;
				}
				if (SubContentIndex >= SubContentIndexMax)
				{
					SubContentIndex = 0;
				}
				if (nFacebuttonRight == 1)
				{
					soundCTRL.Audio_PlaySE(SE_CANCEL);
					Phase = 1000;
				}
				break;
			case 4000:

				// Sound and system sub-menu; rows 0 and 2..5 reset the test cursor and set its row
				// count before switching.
				switch (SubContentIndex)
				{
					case 0:
						if (nFacebuttonDown == 1)
						{
							soundCTRL.Audio_PlaySE(SE_DECIDE);
							ThaadContentIndex = 0;
							ThaadContentMax = 9;
							// SoundDelay is cleared so no delayed effect left from an earlier
							// visit fires when the sound test opens.
							SoundDelay = 0;
							Phase = 25000;
						}
						break;
					case 1:
						if (nFacebuttonDown == 1)
						{
							soundCTRL.Audio_PlaySE(SE_DECIDE);
							Phase = 26000;
						}
						break;
					case 2:
						if (nFacebuttonDown == 1)
						{
							soundCTRL.Audio_PlaySE(SE_DECIDE);
							Phase = 27000;
							ThaadContentIndex = 0;
							ThaadContentMax = 1;
						}
						break;
					case 3:
						if (nFacebuttonDown == 1)
						{
							soundCTRL.Audio_PlaySE(SE_DECIDE);
							Phase = 28000;
							ThaadContentIndex = 0;
							ThaadContentMax = 1;
						}
						break;
					case 4:
						if (nFacebuttonDown == 1)
						{
							soundCTRL.Audio_PlaySE(SE_DECIDE);
							Phase = 29000;
							// nextBGMType is seeded from the saved setting so the editor starts on
							// the current type; the save data changes only when 29100 runs.
							nextBGMType = StWork.systemSaveData.config_BGMtype;
							ThaadContentIndex = 0;
							ThaadContentMax = 2;
						}
						break;
					case 5:
						if (nFacebuttonDown == 1)
						{
							soundCTRL.Audio_PlaySE(SE_DECIDE);
							Phase = 30000;
							ThaadContentIndex = 0;
							ThaadContentMax = 8;
						}
						break;
				}
				
				if (PadInputCTRL.Get_ButtonRepeat2(PAD_NO, _PadInputCTRL.BTN_UP) != 0)
				{
					soundCTRL.Audio_PlaySE(SE_CHOICE);
					SubContentIndex--;
				}
				else if (PadInputCTRL.Get_ButtonRepeat2(PAD_NO, _PadInputCTRL.BTN_DOWN) != 0)
				{
					soundCTRL.Audio_PlaySE(SE_CHOICE);
					SubContentIndex++;
				}

				if (SubContentIndex < 0)
				{
					SubContentIndex = SubContentIndexMax - 1;
				}
				if (SubContentIndex >= SubContentIndexMax)
				{
					SubContentIndex = 0;
				}
				if (nFacebuttonRight == 1)
				{
					soundCTRL.Audio_PlaySE(SE_CANCEL);
					Phase = 1000;
				}
				break;
			// Battle preview start: the current transition object is shown with its camera on and
			// its Battle_Off clip played from time 0, one step before the battle scene is built.
			case 5000:
				//バトル準備画面を試す
				//カメラのアクティブをON
				transitionOBJ[transitionIndex].SetActive(true);
				transitionAnime[transitionIndex].Play("Battle_Off", 0, 0.0f);
				transitionCamera[transitionIndex].enabled = true;
				Phase = 5100;
				break;
			case 5100:
				// Destroying and recreating CharacterParentOBJ hands SetDebug a new empty parent,
				// placed under this component's transform, for every preview.
				GameObject.Destroy(CharacterParentOBJ);
				CharacterParentOBJ = new GameObject();
				CharacterParentOBJ.name = "CharacterParent";
				CharacterParentOBJ.transform.SetParent(transform);

				// Each of the four slots reads its row of UnitCsvListData through CharacterIndex;
				// file name, unit id and class id of a slot all come from the same row.
				BattleUnitName[0]		= UnitCsvListData.Data[CharacterIndex[0]].UnitFileName;
				BattleUnitName[1]		= UnitCsvListData.Data[CharacterIndex[1]].UnitFileName;
				BattleUnitName[2]		= UnitCsvListData.Data[CharacterIndex[2]].UnitFileName;
				BattleUnitName[3]		= UnitCsvListData.Data[CharacterIndex[3]].UnitFileName;

				SampleUnitId[0]		= UnitCsvListData.Data[CharacterIndex[0]].UnitId;
				SampleUnitId[1]		= UnitCsvListData.Data[CharacterIndex[1]].UnitId;
				SampleUnitId[2]		= UnitCsvListData.Data[CharacterIndex[2]].UnitId;
				SampleUnitId[3]		= UnitCsvListData.Data[CharacterIndex[3]].UnitId;

				SampleClasID[0]		= UnitCsvListData.Data[CharacterIndex[0]].ClassId;
				SampleClasID[1]		= UnitCsvListData.Data[CharacterIndex[1]].ClassId;
				SampleClasID[2]		= UnitCsvListData.Data[CharacterIndex[2]].ClassId;
				SampleClasID[3]		= UnitCsvListData.Data[CharacterIndex[3]].ClassId;

				// Slots 0 and 2 take their background number from BG_B and slots 1 and 3 from
				// BG_F, each indexed by that slot's SampleBGIndex.
				SampleBGNumber[0]		= BG_B[SampleBGIndex[0]];
				SampleBGNumber[1]		= BG_F[SampleBGIndex[1]];
				SampleBGNumber[2]		= BG_B[SampleBGIndex[2]];
				SampleBGNumber[3]		= BG_F[SampleBGIndex[3]];

				// SetDebug receives every setting edited in the 6000, 7000 and 8000 screens in a
				// single call; the battle then runs from scenemode 0 in step 5200.
				battleScene.SetDebug(CharacterParentOBJ, BattleUnitName, escortFlag, battleCount, battleKill, SampleBGNumber, CutInFlag, CutInNumber, MoveSpeed, CutInType
										, ElementType, WeaponType, MoveEffectIndex, SampleUnitId, SampleClasID);
				PaintBattleStatus();
				CallMeterAnimeBattleStatus();
				scenemode = 0;
				ProMessage.text = String.Empty;
				// Once the battle is set up the transition drops to its idle clip and its camera
				// is turned off.
				transitionAnime[transitionIndex].Play("Battle_Idle", 0, 0.0f);
				transitionCamera[transitionIndex].enabled = false;
				Phase = 5200;
				break;
			case 5200:
				// PlayBattleAnime takes the current scenemode and returns the next one. A negative
				// result ends the preview, hides the status display and goes back to the 2000
				// menu; the value 3010 starts the transition's Battle_Out clip.
				scenemode = battleScene.PlayBattleAnime(scenemode);
				CallMeterAnimeBattleStatus();
				if (scenemode < 0)
				{
					Phase = 2000;
					PaintOffBattleStatus();
				}

				if (scenemode == 3010)
				{
					transitionAnime[transitionIndex].Play("Battle_Out");
				}

				break;
			// Character and battle value editor. Rows 0..3 pick the unit of each of the four
			// slots; rows 4..15 edit two-element arrays in pairs, where y is the row minus the
			// pair's first row and so selects element 0 or 1.
			case 6000:
				switch (ThaadContentIndex)
				{
					case 0:
					case 1:
					case 2:
					case 3:
						y = ThaadContentIndex;
						if (PadInputCTRL.Get_ButtonRepeat2(PAD_NO, _PadInputCTRL.BTN_LEFT) != 0)
						{
							soundCTRL.Audio_PlaySE(SE_CHOICE);
							CharacterIndex[y]--;
							// With BTN_FACE_RIGHT held on PadInputCTRL, the index keeps stepping
							// left, wrapping below 0 to the top, until it reaches a unit whose
							// UnitOriginalFlag is nonzero. Example with UnitMax 10: from 0, left
							// gives -1, which wraps to 9; if unit 9 has flag 0 the loop moves to 8
							// and checks again.
							if (PadInputCTRL.Get_Button(PAD_NO, _PadInputCTRL.BTN_FACE_RIGHT) != 0)
							{
								// ○ボタン押していたら、オリジナルでないキャラクタは選ばれない以外
								while (true)
								{
									if (CharacterIndex[y] < 0){ CharacterIndex[y] += (int)UnitCsvListData.UnitMax; }
									if (UnitCsvListData.Data[CharacterIndex[y]].UnitOriginalFlag == 0)
									{
										CharacterIndex[y]--;
									}
									else { break; }
								}
							}
							else
							{

							}
						}
						else if (PadInputCTRL.Get_ButtonRepeat2(PAD_NO, _PadInputCTRL.BTN_RIGHT) != 0)
						{
							soundCTRL.Audio_PlaySE(SE_CHOICE);
							CharacterIndex[y]++;
							// Same skip going right: stepping past UnitMax - 1 wraps to 0 before
							// the flag is read, so Data is read only at indexes 0..UnitMax - 1.
							if (PadInputCTRL.Get_Button(PAD_NO, _PadInputCTRL.BTN_FACE_RIGHT) != 0)
							{
								// ○ボタン押していたら、オリジナルでないキャラクタは選ばれない以外
								while (true)
								{
									if (CharacterIndex[y] >= UnitCsvListData.UnitMax) { CharacterIndex[y] -= (int)UnitCsvListData.UnitMax; }
									if (UnitCsvListData.Data[CharacterIndex[y]].UnitOriginalFlag == 0)
									{
										CharacterIndex[y]++;
									}
									else { break; }
								}
							}
							else
							{

							}
						}

						// Plain wrap for a move without the held button: one step past either end
						// lands on the opposite end.
						if (CharacterIndex[y] < 0)			{ CharacterIndex[y] += (int)UnitCsvListData.UnitMax; }
						if (CharacterIndex[y] >= UnitCsvListData.UnitMax)	{ CharacterIndex[y] -= (int)UnitCsvListData.UnitMax; }
						break;
					
					case 4:
					case 5:
						y = ThaadContentIndex - 4;
						if (PadInputCTRL.Get_ButtonRepeat2(PAD_NO, _PadInputCTRL.BTN_LEFT) != 0)
						{
							soundCTRL.Audio_PlaySE(SE_CHOICE);
							battleCount[y]--;
						}
						else if (PadInputCTRL.Get_ButtonRepeat2(PAD_NO, _PadInputCTRL.BTN_RIGHT) != 0)
						{
							soundCTRL.Audio_PlaySE(SE_CHOICE);
							battleCount[y]++;
						}

						// battleCount is clamped, not wrapped, to 1..10.
						if (battleCount[y] < 1) { battleCount[y] = 1; }
						if (battleCount[y] >= 10) { battleCount[y] = 10; }
						break;
					
					case 6:
					case 7:
						y = ThaadContentIndex - 6;
						if (PadInputCTRL.Get_ButtonRepeat2(PAD_NO, _PadInputCTRL.BTN_LEFT) != 0)
						{
							soundCTRL.Audio_PlaySE(SE_CHOICE);
							battleKill[y]--;
						}
						else if (PadInputCTRL.Get_ButtonRepeat2(PAD_NO, _PadInputCTRL.BTN_RIGHT) != 0)
						{
							soundCTRL.Audio_PlaySE(SE_CHOICE);
							battleKill[y]++;
						}

						// battleKill is clamped to 0..10.
						if (battleKill[y] < 0) { battleKill[y] = 0; }
						if (battleKill[y] >= 10) { battleKill[y] = 10; }
						break;

					case 8:
					case 9:
						y = ThaadContentIndex - 8;
						if (PadInputCTRL.Get_ButtonRepeat2(PAD_NO, _PadInputCTRL.BTN_LEFT) != 0)
						{
							soundCTRL.Audio_PlaySE(SE_CHOICE);
							escortFlag[y]--;
						}
						else if (PadInputCTRL.Get_ButtonRepeat2(PAD_NO, _PadInputCTRL.BTN_RIGHT) != 0)
						{
							soundCTRL.Audio_PlaySE(SE_CHOICE);
							escortFlag[y]++;
						}
						// escortFlag is clamped to 0 or 1, so left sets 0 and right sets 1.
						if (escortFlag[y] < 0) { escortFlag[y] = 0; }
						if (escortFlag[y] >= 1) { escortFlag[y] = 1; }
						break;

					case 10:
					case 11:
						y = ThaadContentIndex - 10;
						if (PadInputCTRL.Get_ButtonRepeat2(PAD_NO, _PadInputCTRL.BTN_LEFT) != 0)
						{
							soundCTRL.Audio_PlaySE(SE_CHOICE);
							MoveSpeed[y]--;
						}
						else if (PadInputCTRL.Get_ButtonRepeat2(PAD_NO, _PadInputCTRL.BTN_RIGHT) != 0)
						{
							soundCTRL.Audio_PlaySE(SE_CHOICE);
							MoveSpeed[y]++;
						}
						// MoveSpeed is clamped to 0..8.
						if (MoveSpeed[y] < 0) { MoveSpeed[y] = 0; }
						if (MoveSpeed[y] >= 8) { MoveSpeed[y] = 8; }
						break;
					
					case 12:
					case 13:
						y = ThaadContentIndex - 12;
						if (PadInputCTRL.Get_ButtonRepeat2(PAD_NO, _PadInputCTRL.BTN_LEFT) != 0)
						{
							soundCTRL.Audio_PlaySE(SE_CHOICE);
							ElementType[y]--;
						}
						else if (PadInputCTRL.Get_ButtonRepeat2(PAD_NO, _PadInputCTRL.BTN_RIGHT) != 0)
						{
							soundCTRL.Audio_PlaySE(SE_CHOICE);
							ElementType[y]++;
						}
						// ElementType is clamped to 0..3.
						if (ElementType[y] < 0) { ElementType[y] = 0; }
						if (ElementType[y] >= 3) { ElementType[y] = 3; }
						break;
					
					case 14:
					case 15:
						y = ThaadContentIndex - 14;
						if (PadInputCTRL.Get_ButtonRepeat2(PAD_NO, _PadInputCTRL.BTN_LEFT) != 0)
						{
							soundCTRL.Audio_PlaySE(SE_CHOICE);
							WeaponType[y]--;
						}
						else if (PadInputCTRL.Get_ButtonRepeat2(PAD_NO, _PadInputCTRL.BTN_RIGHT) != 0)
						{
							soundCTRL.Audio_PlaySE(SE_CHOICE);
							WeaponType[y]++;
						}
						// WeaponType wraps over 0..19, so left from 0 gives 19 and right from 19
						// gives 0.
						if (WeaponType[y] < 0) { WeaponType[y] = 19; }
						if (WeaponType[y] > 19) { WeaponType[y] = 0; }
						break;
				}

				if (PadInputCTRL.Get_ButtonRepeat2(PAD_NO, _PadInputCTRL.BTN_UP) != 0)
				{
					soundCTRL.Audio_PlaySE(SE_CHOICE);
					ThaadContentIndex--;
				}
				else if (PadInputCTRL.Get_ButtonRepeat2(PAD_NO, _PadInputCTRL.BTN_DOWN) != 0)
				{
					soundCTRL.Audio_PlaySE(SE_CHOICE);
					ThaadContentIndex++;
				}

				if (ThaadContentIndex < 0)
				{
					ThaadContentIndex = ThaadContentMax - 1;
				}
				if (ThaadContentIndex >= ThaadContentMax)
				{
					ThaadContentIndex = 0;
				}

				// Here decide and cancel both leave for the 2000 menu. The edits are already
				// stored in the fields and are used the next time 5100 builds a battle.
				if ((nFacebuttonDown == 1) || (nFacebuttonRight == 1))
				{
					soundCTRL.Audio_PlaySE(SE_CANCEL);
					Phase = 2000;
				}
				break;
			// Background and move effect editor. Rows 0..3 set SampleBGIndex for the four slots,
			// each wrapping at its own SampleBGMax[y]; rows 4 and 5 set MoveEffectIndex per side,
			// wrapping over 0..9.
			case 7000:
				switch (ThaadContentIndex)
				{
					case 0:
					case 1:
					case 2:
					case 3:
						y = ThaadContentIndex;
						if (PadInputCTRL.Get_ButtonRepeat2(PAD_NO, _PadInputCTRL.BTN_LEFT) != 0)
						{
							soundCTRL.Audio_PlaySE(SE_CHOICE);
							SampleBGIndex[y] -= 1;
						}
						else if (PadInputCTRL.Get_ButtonRepeat2(PAD_NO, _PadInputCTRL.BTN_RIGHT) != 0)
						{
							soundCTRL.Audio_PlaySE(SE_CHOICE);
							SampleBGIndex[y] += 1;
						}

						if (SampleBGIndex[y] < 0)				{ SampleBGIndex[y] = SampleBGMax[y]-1; }
						if (SampleBGIndex[y] >= SampleBGMax[y])	{ SampleBGIndex[y] = 0; }
						break;
					case 4:
					case 5:
						y = ThaadContentIndex - 4;
						if (PadInputCTRL.Get_ButtonRepeat2(PAD_NO, _PadInputCTRL.BTN_LEFT) != 0)
						{
							soundCTRL.Audio_PlaySE(SE_CHOICE);
							MoveEffectIndex[y]--;
						}
						else if (PadInputCTRL.Get_ButtonRepeat2(PAD_NO, _PadInputCTRL.BTN_RIGHT) != 0)
						{
							soundCTRL.Audio_PlaySE(SE_CHOICE);
							MoveEffectIndex[y]++;
						}
						if (MoveEffectIndex[y] < 0)			{ MoveEffectIndex[y] = 9; }
						if (MoveEffectIndex[y] >= 10)		{ MoveEffectIndex[y] = 0; }
						break;

				}
				
				if (PadInputCTRL.Get_ButtonRepeat2(PAD_NO, _PadInputCTRL.BTN_UP) != 0)
				{
					soundCTRL.Audio_PlaySE(SE_CHOICE);
					ThaadContentIndex--;
				}
				else if (PadInputCTRL.Get_ButtonRepeat2(PAD_NO, _PadInputCTRL.BTN_DOWN) != 0)
				{
					soundCTRL.Audio_PlaySE(SE_CHOICE);
					ThaadContentIndex++;
				}

				if (ThaadContentIndex < 0)
				{
					ThaadContentIndex = ThaadContentMax - 1;
				}
				if (ThaadContentIndex >= ThaadContentMax)
				{
					ThaadContentIndex = 0;
				}

				if ((nFacebuttonDown == 1) || (nFacebuttonRight == 1))
				{
					soundCTRL.Audio_PlaySE(SE_CANCEL);
					Phase = 2000;
				}
				break;
			case 8000:
				switch (ThaadContentIndex)
				{
					case 0:
						// Row 0 edits CutInFlag.
						if (PadInputCTRL.Get_ButtonRepeat2(PAD_NO, _PadInputCTRL.BTN_LEFT) != 0)
						{
							soundCTRL.Audio_PlaySE(SE_CHOICE);
							CutInFlag--;
						}
						else if (PadInputCTRL.Get_ButtonRepeat2(PAD_NO, _PadInputCTRL.BTN_RIGHT) != 0)
						{
							soundCTRL.Audio_PlaySE(SE_CHOICE);
							CutInFlag++;
						}
						// These two checks fold any value to 0 or 1: left from 1 gives 0, right
						// from 0 gives 1, and further presses stay at that end.
						if (CutInFlag < 1) { CutInFlag = 0; }
						if (CutInFlag >= 1) { CutInFlag = 1; }
						break;
					
					case 1:
					case 2:
						y = ThaadContentIndex - 1;
						if (PadInputCTRL.Get_ButtonRepeat2(PAD_NO, _PadInputCTRL.BTN_LEFT) != 0)
						{
							soundCTRL.Audio_PlaySE(SE_CHOICE);
							CutInNumber[y]-=1;
						}
						else if (PadInputCTRL.Get_ButtonRepeat2(PAD_NO, _PadInputCTRL.BTN_RIGHT) != 0)
						{
							soundCTRL.Audio_PlaySE(SE_CHOICE);
							CutInNumber[y]+=1;
						}
						// CutInNumber wraps over 60..190 inclusive: 60 minus 1 becomes 190 and 190
						// plus 1 becomes 60.
						if (CutInNumber[y] < 60) { CutInNumber[y] = 190; }
						if (CutInNumber[y] > 190) { CutInNumber[y] = 60; }
						break;
					
					case 3:
						if (PadInputCTRL.Get_ButtonRepeat2(PAD_NO, _PadInputCTRL.BTN_LEFT) != 0)
						{
							soundCTRL.Audio_PlaySE(SE_CHOICE);
							CutInType--;
						}
						else if (PadInputCTRL.Get_ButtonRepeat2(PAD_NO, _PadInputCTRL.BTN_RIGHT) != 0)
						{
							soundCTRL.Audio_PlaySE(SE_CHOICE);
							CutInType++;
						}
						// CutInType wraps over 0..3.
						if (CutInType < 0) { CutInType = 3; }
						if (CutInType >= 4) { CutInType = 0; }
						break;
				}

				if (PadInputCTRL.Get_ButtonRepeat2(PAD_NO, _PadInputCTRL.BTN_UP) != 0)
				{
					soundCTRL.Audio_PlaySE(SE_CHOICE);
					ThaadContentIndex--;
				}
				else if (PadInputCTRL.Get_ButtonRepeat2(PAD_NO, _PadInputCTRL.BTN_DOWN) != 0)
				{
					soundCTRL.Audio_PlaySE(SE_CHOICE);
					ThaadContentIndex++;
				}

				if (ThaadContentIndex < 0)
				{
					ThaadContentIndex = ThaadContentMax - 1;
				}
				if (ThaadContentIndex >= ThaadContentMax)
				{
					ThaadContentIndex = 0;
				}

				if ((nFacebuttonDown == 1) || (nFacebuttonRight == 1))
				{
					soundCTRL.Audio_PlaySE(SE_CANCEL);
					Phase = 2000;
				}
				break;
			case 9000:
				//キャラクターをいっぱい出してみよう
				ThaadContentIndex = 0;
				ThaadContentMax = 14;

				m_CharacterAnimeTest.AnimeIndex = 6;
				//ロードして、キャラを生成
				SampleAnimeController = Resources.Load("BattleEffect/CharacterAnime/CharacterAnimeControl");
				for (int i = 0; i < 2; i++)
				{
					LoadUnit(i);
					LoadReaderEffect(i);

					PaintCharacterIndex[i] = CharacterIndex[i];
					SampleAnime[i] = ss6CTRL[i].ssRootOBJ.AddComponent<Animator>();
					SampleAnime[i].runtimeAnimatorController = (RuntimeAnimatorController)Instantiate(SampleAnimeController);
				}

				for (int i = 0; i < 2; i++)
				{
					LoadBG(i);
					PaintSampleBGIndex[i] = SampleBGIndex[i];
				}

				m_CharacterAnimeTest.BgMovePower = 0;

				ContentIndex = 0;
				// The counter for the current transition starts at 0, so no Battle_Out fires until
				// row 11 arms it.
				transitionTestCount[transitionIndex] = 0;
				Phase = 9100;
				break;
			case 9100:
				// Each call advances both SpriteStudio controllers. When a body transform is
				// known, the shadow moves by root x minus body x, mirrored for side 1. Example:
				// root at 100 and body at 80 give 20, so shadow 0 sits at +20 and shadow 1 at -20
				// in local space.
				for (int i = 0; i < 2; i++)
				{
					ss6CTRL[i].SSP_myLateUpdate();
					if (ss6BodyTrans[i] != null)
					{
						// キャラの位置取る？
						float sabun = ss6OBJ[i].transform.position.x - ss6BodyTrans[i].position.x;
						if (i == 0)
						{
							ShadowOBj[i].transform.localPosition = new Vector3(sabun, 0.0f, 0.0f);
						}
						else
						{
							ShadowOBj[i].transform.localPosition = new Vector3(-sabun, 0.0f, 0.0f);
						}
					}
				}
				
				// The scroll position accumulates BgMovePower on every call before MoveBG applies
				// it, so the setup power of 0 keeps the background still.
				m_CharacterAnimeTest.BgMovePosX += m_CharacterAnimeTest.BgMovePower;
				MoveBG();

				switch (ThaadContentIndex)
				{
					case 0:
						if (PadInputCTRL.Get_ButtonRepeat2(PAD_NO, _PadInputCTRL.BTN_LEFT) != 0)
						{
							soundCTRL.Audio_PlaySE(SE_CHOICE);
							m_CharacterAnimeTest.AnimeIndex--;
						}
						else if (PadInputCTRL.Get_ButtonRepeat2(PAD_NO, _PadInputCTRL.BTN_RIGHT) != 0)
						{
							soundCTRL.Audio_PlaySE(SE_CHOICE);
							m_CharacterAnimeTest.AnimeIndex++;
						}

						// One-step wrap over AnimeMax.
						if (m_CharacterAnimeTest.AnimeIndex < 0) { m_CharacterAnimeTest.AnimeIndex += m_CharacterAnimeTest.AnimeMax; }
						if (m_CharacterAnimeTest.AnimeIndex >= m_CharacterAnimeTest.AnimeMax) { m_CharacterAnimeTest.AnimeIndex -= m_CharacterAnimeTest.AnimeMax; }

						// Decide restarts the chosen animation on both units from frame 0.
						// Animation 13 also plays slot 2 of each unit's HitSE and restarts every
						// one of the four extra effect objects, two per unit, that exists.
						if (nFacebuttonDown == 1)
						{
							soundCTRL.Audio_PlaySE(SE_DIRECT);
							for (int i = 0; i < 2; i++)
							{
								ss6CTRL[i].SSP_AnimePlayFrame0Start(m_CharacterAnimeTest.AnimeIndex);
							}

							if (m_CharacterAnimeTest.AnimeIndex == 13)
							{
								soundCTRL.Audio_PlaySE(m_CharacterAnimeTest.unitAnimeData[0].HitSE[2]);
								soundCTRL.Audio_PlaySE(m_CharacterAnimeTest.unitAnimeData[1].HitSE[2]);

								for (int i = 0; i < 2 * 2; i++)
								{
									if (m_CharacterAnimeTest.ss6ParentOBJ[i] != null)
									{
										m_CharacterAnimeTest.ss6ParentOBJ[i].SetActive(true);
										m_CharacterAnimeTest.ss6SSP[i].SSP_AnimePlayFrame0Start(0);
									}
								}
							}
						}
						break;
					
					case 1:
					case 2:
						// Rows 1 and 2 pick the unit for side 0 or 1 with the same held-button
						// skip as the 6000 editor. The change takes effect only on decide, which
						// destroys and reloads that side and gives its root a new Animator.
						y = ThaadContentIndex - 1;
						if (PadInputCTRL.Get_ButtonRepeat2(PAD_NO, _PadInputCTRL.BTN_LEFT) != 0)
						{
							soundCTRL.Audio_PlaySE(SE_CHOICE);
							CharacterIndex[y]--;
							if (PadInputCTRL.Get_Button(PAD_NO, _PadInputCTRL.BTN_FACE_RIGHT) != 0)
							{
								// ○ボタン押していたら、オリジナルでないキャラクタは選ばれない以外
								while (true)
								{
									if (CharacterIndex[y] < 0){ CharacterIndex[y] += (int)UnitCsvListData.UnitMax; }
									if (UnitCsvListData.Data[CharacterIndex[y]].UnitOriginalFlag == 0)
									{
										CharacterIndex[y]--;
									}
									else { break; }
								}
							}
							else
							{

							}
						}
						else if (PadInputCTRL.Get_ButtonRepeat2(PAD_NO, _PadInputCTRL.BTN_RIGHT) != 0)
						{
							soundCTRL.Audio_PlaySE(SE_CHOICE);
							CharacterIndex[y]++;
							if (PadInputCTRL.Get_Button(PAD_NO, _PadInputCTRL.BTN_FACE_RIGHT) != 0)
							{
								// ○ボタン押していたら、オリジナルでないキャラクタは選ばれない以外
								while (true)
								{
									if (CharacterIndex[y] >= UnitCsvListData.UnitMax) { CharacterIndex[y] -= (int)UnitCsvListData.UnitMax; }
									if (UnitCsvListData.Data[CharacterIndex[y]].UnitOriginalFlag == 0)
									{
										CharacterIndex[y]++;
									}
									else { break; }
								}
							}
							else
							{

							}
						}

						if (CharacterIndex[y] < 0) { CharacterIndex[y] += (int)UnitCsvListData.UnitMax; }
						if (CharacterIndex[y] >= UnitCsvListData.UnitMax) { CharacterIndex[y] -= (int)UnitCsvListData.UnitMax; }

						if (nFacebuttonDown == 1)
						{
							soundCTRL.Audio_PlaySE(SE_DIRECT);
							DestroyUnit(y);
							LoadUnit(y);
							LoadReaderEffect(y);

							PaintCharacterIndex[y] = CharacterIndex[y];
							SampleAnime[y] = ss6CTRL[y].ssRootOBJ.AddComponent<Animator>();
							SampleAnime[y].runtimeAnimatorController = (RuntimeAnimatorController)Instantiate(SampleAnimeController);


							// With animation 13 selected, only this side's two effect objects, at
							// y*2 and y*2+1, are restarted together with its HitSE.
							if (m_CharacterAnimeTest.AnimeIndex == 13)
							{
								soundCTRL.Audio_PlaySE(m_CharacterAnimeTest.unitAnimeData[y].HitSE[2]);
								for (int i = 0; i < 2; i++)
								{
									if (m_CharacterAnimeTest.ss6ParentOBJ[y * 2 + i] != null)
									{
										m_CharacterAnimeTest.ss6ParentOBJ[y * 2 + i].SetActive(true);
										m_CharacterAnimeTest.ss6SSP[y * 2 + i].SSP_AnimePlayFrame0Start(0);
									}
								}

							}

						}
						break;
					
					case 3:
						//背景足すために、３つ目以降を足す
					case 4:
						// Rows 3 and 4 map to background sides 0 and 1.
						y = ThaadContentIndex - 3;
						if (PadInputCTRL.Get_ButtonRepeat2(PAD_NO, _PadInputCTRL.BTN_LEFT) != 0)
						{
							soundCTRL.Audio_PlaySE(SE_CHOICE);
							SampleBGIndex[y] -= 1;
						}
						else if (PadInputCTRL.Get_ButtonRepeat2(PAD_NO, _PadInputCTRL.BTN_RIGHT) != 0)
						{
							soundCTRL.Audio_PlaySE(SE_CHOICE);
							SampleBGIndex[y] += 1;
						}

						if (SampleBGIndex[y] < 0) { SampleBGIndex[y] = SampleBGMax[y] - 1; }
						if (SampleBGIndex[y] >= SampleBGMax[y]) { SampleBGIndex[y] = 0; }

						//0か１をいじったら
						//2か3にも反映
						SampleBGIndex[y+2] = SampleBGIndex[y];
				
						// Only slot y is rebuilt on decide; the mirrored slot y+2 just keeps the
						// index for later use.
						if (nFacebuttonDown == 1)
						{
							soundCTRL.Audio_PlaySE(SE_DIRECT);
							DestroyBG(y);
							LoadBG(y);
							PaintSampleBGIndex[y] = SampleBGIndex[y];
						}
						break;
					
					case 5:
						y = ThaadContentIndex - 3;
						if (PadInputCTRL.Get_ButtonRepeat2(PAD_NO, _PadInputCTRL.BTN_LEFT) != 0)
						{
							soundCTRL.Audio_PlaySE(SE_CHOICE);
							m_CharacterAnimeTest.BgMovePower--;
						}
						else if (PadInputCTRL.Get_ButtonRepeat2(PAD_NO, _PadInputCTRL.BTN_RIGHT) != 0)
						{
							soundCTRL.Audio_PlaySE(SE_CHOICE);
							m_CharacterAnimeTest.BgMovePower++;
						}

						// BgMovePower is clamped to 0..16.
						if (m_CharacterAnimeTest.BgMovePower < 0) { m_CharacterAnimeTest.BgMovePower = 0; }
						if (m_CharacterAnimeTest.BgMovePower >= 16) { m_CharacterAnimeTest.BgMovePower = 16; }
						break;

					case 6:
					case 7:
						y = ThaadContentIndex - 6;
						if (PadInputCTRL.Get_ButtonRepeat2(PAD_NO, _PadInputCTRL.BTN_LEFT) != 0)
						{
							soundCTRL.Audio_PlaySE(SE_CHOICE);
							// Animation speed moves in steps of 0.1 within 0..4; the 0.1 and 3.9
							// thresholds snap the last step onto exactly 0 or 4.
							if (ss6CTRL[y].nativeAnime.speed > 0.1)
							{
								ss6CTRL[y].nativeAnime.speed -= 0.1f;
							}
							else
							{
								ss6CTRL[y].nativeAnime.speed = 0.0f;
							}
						}
						else if (PadInputCTRL.Get_ButtonRepeat2(PAD_NO, _PadInputCTRL.BTN_RIGHT) != 0)
						{
							soundCTRL.Audio_PlaySE(SE_CHOICE);
							if (ss6CTRL[y].nativeAnime.speed < 3.9)
							{
								ss6CTRL[y].nativeAnime.speed += 0.1f;
							}
							else
							{
								ss6CTRL[y].nativeAnime.speed = 4.0f;
							}
						}
						break;

					case 8:
						// Row 8 only hides both sample background objects on decide.
						if (nFacebuttonDown == 1)
						{
							SampleBgB.SetActive(false);
							SampleBgF.SetActive(false);
						}
						break;

					case 9:
						//キットイン手前までやってるので、
						//トランジション

						y = ThaadContentIndex - 9;
						// Row 9 maps to CutInNumber[0], since y is 0, with the same 60..190 wrap
						// as the 8000 editor; decide loads that cut-in with the current CutInType
						// and urushiFlag.
						if (PadInputCTRL.Get_ButtonRepeat2(PAD_NO, _PadInputCTRL.BTN_LEFT) != 0)
						{
							soundCTRL.Audio_PlaySE(SE_CHOICE);
							CutInNumber[y] -= 1;
						}
						else if (PadInputCTRL.Get_ButtonRepeat2(PAD_NO, _PadInputCTRL.BTN_RIGHT) != 0)
						{
							soundCTRL.Audio_PlaySE(SE_CHOICE);
							CutInNumber[y] += 1;
						}

						if (CutInNumber[y] < 60) { CutInNumber[y] = 190; }
						if (CutInNumber[y] > 190) { CutInNumber[y] = 60; }

						if (nFacebuttonDown == 1)
						{
							m_CutIn.Load(CutInNumber[y],CutInType, urushiFlag);

						}
						break;

					case 10:
						// Row 10 edits CutInType over 0..3 and, on decide, reloads the cut-in from
						// CutInNumber[0].
						if (PadInputCTRL.Get_ButtonRepeat2(PAD_NO, _PadInputCTRL.BTN_LEFT) != 0)
						{
							soundCTRL.Audio_PlaySE(SE_CHOICE);
							CutInType--;
						}
						else if (PadInputCTRL.Get_ButtonRepeat2(PAD_NO, _PadInputCTRL.BTN_RIGHT) != 0)
						{
							soundCTRL.Audio_PlaySE(SE_CHOICE);
							CutInType++;
						}
						if (CutInType < 0) { CutInType = 3; }
						if (CutInType >= 4) { CutInType = 0; }
						if (nFacebuttonDown == 1)
						{
							m_CutIn.Load(CutInNumber[0],CutInType, urushiFlag);
						}
						break;

					case 11:
						//トランジションが切りかわるのを試す
						if (PadInputCTRL.Get_ButtonRepeat2(PAD_NO, _PadInputCTRL.BTN_LEFT) != 0)
						{
							soundCTRL.Audio_PlaySE(SE_CHOICE);
							transitionOBJ[transitionIndex].SetActive(false);
							transitionCamera[transitionIndex].enabled = false;
							transitionIndex--;
						}
						else if (PadInputCTRL.Get_ButtonRepeat2(PAD_NO, _PadInputCTRL.BTN_RIGHT) != 0)
						{
							soundCTRL.Audio_PlaySE(SE_CHOICE);
							transitionOBJ[transitionIndex].SetActive(false);
							transitionCamera[transitionIndex].enabled = false;
							transitionIndex++;
						}
						if (transitionIndex < 0) { transitionIndex = transitionMax-1; }
						if (transitionIndex >= transitionMax) { transitionIndex = 0; }

						// Decide shows the transition in its idle clip with its camera on and arms
						// a countdown of 2, which is handled after the cursor code below.
						if (nFacebuttonDown == 1)
						{
							transitionOBJ[transitionIndex].SetActive(true);
							transitionAnime[transitionIndex].Play("Battle_Idle", 0, 0.0f);
							transitionCamera[transitionIndex].enabled = true;
							transitionTestCount[transitionIndex] = 2;
						}
						break;

					case 12:
						//表情！！
						//エスケープで抜ける
						if (nFacebuttonDown == 1)
						{
							// Rows 12 and 13 play the L/R or Idl state on the root Animators and
							// restart the current SpriteStudio animation on both units.
							SampleAnime[0].Play("L",0,0.0f);
							SampleAnime[1].Play("R",0,0.0f);
							ss6CTRL[0].SSP_AnimePlayFrame0Start(m_CharacterAnimeTest.AnimeIndex);
							ss6CTRL[1].SSP_AnimePlayFrame0Start(m_CharacterAnimeTest.AnimeIndex);
						}
						break;
					case 13:
						//表情！！
						//エスケープで抜ける
						if (nFacebuttonDown == 1)
						{
							SampleAnime[0].Play("Idl",0,0.0f);
							SampleAnime[1].Play("Idl",0,0.0f);
							ss6CTRL[0].SSP_AnimePlayFrame0Start(m_CharacterAnimeTest.AnimeIndex);
							ss6CTRL[1].SSP_AnimePlayFrame0Start(m_CharacterAnimeTest.AnimeIndex);
						}
						break;
				}

				if (PadInputCTRL.Get_ButtonRepeat2(PAD_NO, _PadInputCTRL.BTN_UP) != 0)
				{
					soundCTRL.Audio_PlaySE(SE_CHOICE);
					ThaadContentIndex--;
				}
				else if (PadInputCTRL.Get_ButtonRepeat2(PAD_NO, _PadInputCTRL.BTN_DOWN) != 0)
				{
					soundCTRL.Audio_PlaySE(SE_CHOICE);
					ThaadContentIndex++;
				}

				if (ThaadContentIndex < 0)
				{
					ThaadContentIndex = ThaadContentMax - 1;
				}
				if (ThaadContentIndex >= ThaadContentMax)
				{
					ThaadContentIndex = 0;
				}

				//バトルトランジションカウンド
				if (transitionTestCount[transitionIndex] > 0)
				{
					transitionTestCount[transitionIndex]--;
					if (transitionTestCount[transitionIndex] == 0)
					{
						transitionCamera[transitionIndex].enabled = false;
						transitionAnime[transitionIndex].Play("Battle_Out", 0, 0.0f);
					}
				}

				// Cancel goes through 9900 so that both units, both backgrounds and the cut-in are
				// released before returning to the menu.
				if (nFacebuttonRight == 1)
				{
					soundCTRL.Audio_PlaySE(SE_CANCEL);
					Phase = 9900;
				}
				break;
			case 9900:
				// Cleanup hides the current transition, destroys units and backgrounds on both
				// sides, then releases the cut-in.
				transitionOBJ[transitionIndex].SetActive(false);
				for (int i = 0; i < 2; i++)
				{
					DestroyUnit(i);
					DestroyBG(i);
				}
				m_CutIn.MyDestroy();
				Phase = 2000;
				break;
			case 10000:
				//エフェクト試して見ようかな？
				m_CharacterAnimeTest.AnimeIndex = 6;
				//ロードして、キャラを生成

				for (int i = 0; i < 2; i++)
				{
					// Effect test setup builds two units directly from sspMasterOBJ. Position x is
					// -200 + 400*i and scale x is -1 + 2*i, so side 0 sits at -200 with x scale -1
					// and side 1 at 200 with scale 1, both at y -400 on the BattleCharacter
					// sorting layer.
					ss6OBJ[i] = Instantiate(sspMasterOBJ) as GameObject;
					ss6CTRL[i] = ss6OBJ[i].GetComponent<SpriteStudioCTRL>();
					ss6CTRL[i].Initialize(GameData.Path_UnitSSP2 + UnitCsvListData.Data[CharacterIndex[i]].UnitFileControlName, SSP_UnitAnime_NameList2, SSP_UnitAnime_NameList2.Length, assetBundle, 1);
					ss6OBJ[i].name = ss6CTRL[i].SSP_GetName() + "_Root";
					ss6OBJ[i].transform.localPosition = new Vector3(-200.0f + 400.0f*i, -400.0f, 0.0f);
					ss6OBJ[i].transform.localScale = new Vector3(-1.0f + 2.0f * i, 1.0f, 1.0f);
					ss6CTRL[i].SSP_SetSortingLayer("BattleCharacter");
					ss6CTRL[i].SSP_AnimePlayFrame0Start(m_CharacterAnimeTest.AnimeIndex);
				}
				Phase = 10100;
				break;
			case 10100:

				for (int i = 0; i < 2; i++)
				{
					ss6CTRL[i].SSP_myLateUpdate();
				}

				// EffectIndex wraps over EffectMax only when it moves.
				if (PadInputCTRL.Get_ButtonRepeat2(PAD_NO, _PadInputCTRL.BTN_LEFT) != 0)
				{
					soundCTRL.Audio_PlaySE(SE_CHOICE);
					EffectIndex--;
					if (EffectIndex < 0) { EffectIndex += EffectMax; }
				}
				else if (PadInputCTRL.Get_ButtonRepeat2(PAD_NO, _PadInputCTRL.BTN_RIGHT) != 0)
				{
					soundCTRL.Audio_PlaySE(SE_CHOICE);
					EffectIndex++;
					if (EffectIndex >= EffectMax) { EffectIndex -= EffectMax; }
				}


				// Decide replaces the single effect: the old EffectOBJ is destroyed, EffectType[j]
				// picks the folder EffectFolderName[i] and the scale case below, and the prefab
				// EffectName[j] is loaded from Resources.
				if (nFacebuttonDown == 1)
				{
					soundCTRL.Audio_PlaySE(SE_DIRECT);
					GameObject.Destroy(EffectOBJ);
					EffectOBJ = null;
					int j = EffectIndex;
					int i = EffectType[j];
					Debug.Log("i" + i + "j" + j + " path = " + EffectFolderName[i] + EffectName[j]);
					GameObject ef = Resources.Load<GameObject>(EffectFolderName[i] + EffectName[j]);
					EffectOBJ = Instantiate(ef);
					// Scale depends on the folder type: 80 for type 1, 40 for type 5 and 200 for
					// every other type, each placed 100 units up.
					switch (i)
					{
						case 1:
							EffectOBJ.transform.localScale = new Vector3(80.0f, 80.0f, 80.0f);
							EffectOBJ.transform.localPosition = new Vector3(0, 100, 0.0f);
							break;
						case 5:
							EffectOBJ.transform.localScale = new Vector3(40.0f, 40.0f, 40.0f);
							EffectOBJ.transform.localPosition = new Vector3(0, 100, 0.0f);
							break;
						default:
							EffectOBJ.transform.localScale = new Vector3(200.0f, 200.0f, 200.0f);
							EffectOBJ.transform.localPosition = new Vector3(0, 100, 0.0f);
							break;
					}
					// SetParent with false keeps the local scale and position set above relative
					// to unit 0's root; the sorting layer is applied after parenting.
					EffectOBJ.transform.SetParent(ss6OBJ[0].transform, false);
					SetSortingLayer(EffectOBJ.transform);

				}
				else if (nFacebuttonLeft == 1)
				{
					// The left face button toggles the current effect's visibility, and only when
					// an effect exists.
					soundCTRL.Audio_PlaySE(SE_DIRECT);
					if (EffectOBJ != null)
					{
						if (EffectOBJ.activeSelf == true)
						{
							EffectOBJ.SetActive(false);
						}
						else
						{
							EffectOBJ.SetActive(true);
						}
					}
				}
				else if (nFacebuttonRight == 1)
				{
					soundCTRL.Audio_PlaySE(SE_CANCEL);
					Phase = 10900;
				}
				break;
			case 10900:
				
				// Cleanup destroys both unit roots and the effect and clears their references.
				for (int j = 0; j < 2; j++)
				{
					GameObject.Destroy(ss6OBJ[j]);
					ss6OBJ[j] = null;
					ss6CTRL[j] = null;
				}
				GameObject.Destroy(EffectOBJ);
				EffectOBJ = null;
				Phase = 2000;
				break;
			case 11000:
				//マップエフェクト試して見ようかな？
				m_CharacterAnimeTest.AnimeIndex = 6;
				for (int i = 0; i < 1; i++)
				{
					// Map effect test setup builds only unit 0, at the origin with x scale -1,
					// playing animation 1.
					ss6OBJ[i] = Instantiate(sspMasterOBJ) as GameObject;
					ss6CTRL[i] = ss6OBJ[i].GetComponent<SpriteStudioCTRL>();
					ss6CTRL[i].Initialize(GameData.Path_UnitSSP2 + UnitCsvListData.Data[CharacterIndex[i]].UnitFileControlName, SSP_UnitAnime_NameList2, SSP_UnitAnime_NameList2.Length, assetBundle, 1);
					ss6OBJ[i].name = ss6CTRL[i].SSP_GetName() + "_Root";
					ss6OBJ[i].transform.localPosition = new Vector3(0.0f, 0.0f, 0.0f);
					ss6OBJ[i].transform.localScale = new Vector3(-1.0f + 2.0f * i, 1.0f, 1.0f);
					ss6CTRL[i].SSP_AnimePlayFrame0Start(1);
				}
				Phase = 11100;
				break;
			case 11100:

				// Only unit 0 exists in this test, so only it is updated. Each map effect slot is
				// then updated if it is SpriteStudio-driven, or destroyed once its Animator's
				// normalizedTime reaches 1.0, after one full play of the current state.
				for (int i = 0; i < 1; i++)
				{
					ss6CTRL[i].SSP_myLateUpdate();
				}
				for (int i = 0; i < 2; i++)
				{
					if (MapEffectss6CTRL[i] != null)
					{
						MapEffectss6CTRL[i].SSP_myLateUpdate();
					}
					if (MapEffectAnime[i] != null)
					{
						if (MapEffectAnime[i].GetCurrentAnimatorStateInfo(0).normalizedTime >= 1.0f)
						{
							if (MapEffectObj[i] != null)
							{
								GameObject.Destroy(MapEffectObj[i]);
								MapEffectObj[i] = null;
								MapEffectss6CTRL[i] = null;
								MapEffectAnime[i] = null;
							}
						}
					}

				}

				if (PadInputCTRL.Get_ButtonRepeat2(PAD_NO, _PadInputCTRL.BTN_LEFT) != 0)
				{
					soundCTRL.Audio_PlaySE(SE_CHOICE);
					MapEffectIndex--;
					if (MapEffectIndex < 0) { MapEffectIndex += MapEffectMax; }
				}
				else if (PadInputCTRL.Get_ButtonRepeat2(PAD_NO, _PadInputCTRL.BTN_RIGHT) != 0)
				{
					soundCTRL.Audio_PlaySE(SE_CHOICE);
					MapEffectIndex++;
					if (MapEffectIndex >= MapEffectMax) { MapEffectIndex -= MapEffectMax; }
				}


				// Decide rebuilds both slots from the same MapEffectIndex. A non-null
				// MapEffectAnimeName selects a SpriteStudio effect built from sspMasterOBJ;
				// otherwise the prefab is loaded from Resources and driven by its Animator. Both
				// kinds are parented to unit 0's root.
				if (nFacebuttonDown == 1)
				{
					for (int i = 0; i < 2; i++)
					{
						if (MapEffectObj[i] != null)
						{
							GameObject.Destroy(MapEffectObj[i]);
							MapEffectObj[i] = null;
							MapEffectss6CTRL[i] = null;
							MapEffectAnime[i] = null;
						}

						if (MapEffectAnimeName[MapEffectIndex]!= null)
						{
							//スプライトスタジオの場合
							MapEffectObj[i] = Instantiate(sspMasterOBJ) as GameObject;
							MapEffectObj[i].transform.SetParent(ss6OBJ[0].transform, false);
							MapEffectss6CTRL[i] = MapEffectObj[i].GetComponent<SpriteStudioCTRL>();
							MapEffectss6CTRL[i].Initialize(MapEffectName[MapEffectIndex], MapEffectAnimeName[MapEffectIndex], 1, null, 1);
							MapEffectss6CTRL[i].SSP_SetActive(true);
							MapEffectss6CTRL[i].SSP_AnimePlay(0,1);
						}
						else
						{
							//アニメータの場合
							GameObject ef = Resources.Load<GameObject>(MapEffectName[MapEffectIndex]);
							MapEffectObj[i] = Instantiate(ef);
							MapEffectObj[i].transform.SetParent(ss6OBJ[0].transform, false);
							MapEffectObj[i].SetActive(true);
							MapEffectAnime[i] = MapEffectObj[i].GetComponent<Animator>();
						}
					}

					// Slot 1 sits 240 units right of slot 0, and SpriteStudio effects are raised
					// by 60.
					if (MapEffectAnimeName[MapEffectIndex] != null)
					{
						MapEffectObj[0].transform.localPosition	= new Vector3(  0	, 60.0f, 0.0f);
						MapEffectObj[1].transform.localPosition	= new Vector3(240	, 60.0f, 0.0f);
					}
					else
					{
						MapEffectObj[0].transform.localPosition	= new Vector3(  0	, 0.0f, 0.0f);
						MapEffectObj[1].transform.localPosition	= new Vector3(240	, 0.0f, 0.0f);
					}

					soundCTRL.Audio_PlaySE(SE_DIRECT);
				}
				else if (nFacebuttonRight == 1)
				{
					soundCTRL.Audio_PlaySE(SE_CANCEL);
					Phase = 11900;
				}
				break;
			case 11900:

				// Cleanup mirrors the setup: one unit and two effect slots.
				for (int i = 0; i < 1; i++)
				{
					GameObject.Destroy(ss6OBJ[i]);
					ss6OBJ[i] = null;
					ss6CTRL[i] = null;
				}
				for (int i = 0; i < 2; i++)
				{
					GameObject.Destroy(MapEffectObj[i]);
					MapEffectObj[i] = null;
					MapEffectss6CTRL[i] = null;
				}
				Phase = 2000;
				break;
			case 12000:
				//必殺行動試して見ようかな？
				scenemode = -1;
				// Magic test setup. scenemode -1 marks that no scene is running. Two units stand
				// at x -180 and 180 and y -300; this Initialize call passes 0 as its last argument
				// where the effect tests pass 1.
				for (int i = 0; i < 2; i++)
				{
					ss6OBJ[i] = Instantiate(sspMasterOBJ) as GameObject;
					ss6CTRL[i] = ss6OBJ[i].GetComponent<SpriteStudioCTRL>();
					ss6CTRL[i].Initialize(GameData.Path_UnitSSP2 + UnitCsvListData.Data[CharacterIndex[i]].UnitFileControlName, SSP_UnitAnime_NameList2, SSP_UnitAnime_NameList2.Length, assetBundle, 0);
					ss6OBJ[i].name = ss6CTRL[i].SSP_GetName() + "_Root";
					ss6OBJ[i].transform.localPosition = new Vector3( -180.0f + 360.0f*i, -300.0f, 0.0f);
					ss6OBJ[i].transform.localScale = new Vector3(-1.0f + 2.0f * i, 1.0f, 1.0f);
					ss6CTRL[i].SSP_AnimePlayFrame0Start(1);
				}

				// Unit 0 is registered as the attacker with its id, graphics and root, and unit
				// 1's root becomes target 0.
				mapMagicData.magicSceneInfo.attackUnit.charactorData.charactorID = UnitCsvListData.Data[CharacterIndex[0]].UnitId;
				mapMagicData.magicSceneInfo.attackUnit.SetUnitGraphics(ss6CTRL[0]);
				mapMagicData.magicSceneInfo.attackUnit.SetUnitGameObject(ss6OBJ[0]);
				mapMagicData.magicSceneInfo.targetUnit[0].SetUnitGameObject(ss6OBJ[1]);

				//マップのロードを隆起させる
				GameObject mp = Resources.Load<GameObject>("map/prefab/map101");
				// The map prefab is placed under this object, and the screen position starts at
				// the first of the two preset positions.
				mapMagicData.MagicMapOBJ = Instantiate(mp) as GameObject;
				mapMagicData.MagicMapOBJ.transform.SetParent(transform);
				mapMagicData.MagicMapOBJ.transform.localPosition = new Vector3(-1440, 1380, 0);

				mapMagicData.magicSceneInfo.mapScreenX = 900.0f;
				mapMagicData.magicSceneInfo.mapScreenY = -720.0f;
				Phase = 12100;
				break;
			case 12100:
				switch (ThaadContentIndex)
				{
					case 0:
						if (PadInputCTRL.Get_ButtonRepeat2(PAD_NO, _PadInputCTRL.BTN_LEFT) != 0)
						{
							soundCTRL.Audio_PlaySE(SE_CHOICE);
							// magicIndex wraps over magicMax.
							mapMagicData.magicIndex--;
							if (mapMagicData.magicIndex < 0) { mapMagicData.magicIndex = mapMagicData.magicMax-1; }
						}
						else if (PadInputCTRL.Get_ButtonRepeat2(PAD_NO, _PadInputCTRL.BTN_RIGHT) != 0)
						{
							soundCTRL.Audio_PlaySE(SE_CHOICE);
							mapMagicData.magicIndex++;
							if (mapMagicData.magicIndex >= mapMagicData.magicMax) {mapMagicData.magicIndex = 0; }
						}
						break;
					case 1:
						if ((PadInputCTRL.Get_ButtonRepeat2(PAD_NO, _PadInputCTRL.BTN_LEFT) != 0) ||
							(PadInputCTRL.Get_ButtonRepeat2(PAD_NO, _PadInputCTRL.BTN_RIGHT) != 0))
						{
							soundCTRL.Audio_PlaySE(SE_CHOICE);
							// Row 1 flips magicPosIndex between 0 and 1 on either direction, and
							// row 2 flips hitJudgment the same way.
							mapMagicData.magicPosIndex = (mapMagicData.magicPosIndex == 0) ? 1 : 0;
						}
						break;
					case 2:
						if ((PadInputCTRL.Get_ButtonRepeat2(PAD_NO, _PadInputCTRL.BTN_LEFT) != 0) ||
							(PadInputCTRL.Get_ButtonRepeat2(PAD_NO, _PadInputCTRL.BTN_RIGHT) != 0))
						{
							soundCTRL.Audio_PlaySE(SE_CHOICE);
							mapMagicData.hitJudgment = (mapMagicData.hitJudgment == 0) ? 1 : 0;
						}
						break;
				}
				
				if (PadInputCTRL.Get_ButtonRepeat2(PAD_NO, _PadInputCTRL.BTN_UP) != 0)
				{
					soundCTRL.Audio_PlaySE(SE_CHOICE);
					ThaadContentIndex--;
				}
				else if (PadInputCTRL.Get_ButtonRepeat2(PAD_NO, _PadInputCTRL.BTN_DOWN) != 0)
				{
					soundCTRL.Audio_PlaySE(SE_CHOICE);
					ThaadContentIndex++;
				}

				if (ThaadContentIndex < 0)
				{
					ThaadContentIndex = ThaadContentMax - 1;
				}

				if (ThaadContentIndex >= ThaadContentMax)
				{
					ThaadContentIndex = 0; 
				}

				// Decide copies every per-magic table entry at magicIndex into magicSceneInfo,
				// sets the hit result and the screen position of the chosen preset (x 900 or 1080,
				// y -720), then starts the scene from scenemode 1.
				if (nFacebuttonDown == 1)
				{
					soundCTRL.Audio_PlaySE(SE_DIRECT);
					scenemode = 1;
					mapMagicData.magicSceneInfo.magicnumber				= mapMagicData.magicIndex;
					mapMagicData.magicSceneInfo.magicdata.effectSelf	= mapMagicData.effectSelf[mapMagicData.magicIndex];
					mapMagicData.magicSceneInfo.magicdata.effectTargetPos = mapMagicData.effectTargetPos[mapMagicData.magicIndex];
					mapMagicData.magicSceneInfo.magicdata.effectTargetUnit = mapMagicData.effectTargetUnit[mapMagicData.magicIndex];
					mapMagicData.magicSceneInfo.magicdata.effectPAD		= mapMagicData.effectPAD[mapMagicData.magicIndex];
					mapMagicData.magicSceneInfo.magicdata.effectVoiceA	= mapMagicData.effectVoiceA[mapMagicData.magicIndex];
					mapMagicData.magicSceneInfo.magicdata.effectVoiceB	= mapMagicData.effectVoiceB[mapMagicData.magicIndex];
					mapMagicData.magicSceneInfo.magicdata.category		= mapMagicData.category[mapMagicData.magicIndex];
					mapMagicData.magicSceneInfo.magicdata.startSE		= mapMagicData.startSE[mapMagicData.magicIndex];
					mapMagicData.magicSceneInfo.magicdata.executionSE	= mapMagicData.executionSE[mapMagicData.magicIndex];
					mapMagicData.magicSceneInfo.magicdata.successSE		= mapMagicData.successSE[mapMagicData.magicIndex];
					mapMagicData.magicSceneInfo.magicdata.failSE		= mapMagicData.failSE[mapMagicData.magicIndex];
					mapMagicData.magicSceneInfo.hitJudgment[0]			= mapMagicData.hitJudgment;

					if (mapMagicData.magicPosIndex == 0)
					{
						mapMagicData.magicSceneInfo.mapScreenX = 900.0f;
						mapMagicData.magicSceneInfo.mapScreenY = -720.0f;
					}
					else
					{
						mapMagicData.magicSceneInfo.mapScreenX = 1080.0f;
						mapMagicData.magicSceneInfo.mapScreenY = -720.0f;
					}

					Phase = 12200;
				}
				else if (nFacebuttonRight == 1)
				{
					soundCTRL.Audio_PlaySE(SE_CANCEL);
					Phase = 12900;
				}
				break;
			case 12200:
				// PlayMagicAnime advances the scene. When it returns a negative value both unit
				// roots are activated again and control goes back to the settings at 12100.
				scenemode = magicScene.PlayMagicAnime(scenemode, mapMagicData.magicSceneInfo);
				if (scenemode < 0)
				{
					ss6OBJ[0].SetActive(true);
					ss6OBJ[1].SetActive(true);
					Phase = 12100;
				}
				break;
			case 12900:

				// Cleanup destroys both units and the map.
				for (int i = 0; i < 2; i++)
				{
					GameObject.Destroy(ss6OBJ[i]);
					ss6OBJ[i] = null;
					ss6CTRL[i] = null;
				}
				GameObject.Destroy(mapMagicData.MagicMapOBJ);
				Phase = 2000;
				break;
			case 13000:
				//キャラクター立ち絵を試して見ようかな？

				ThaadContentIndex = 0;
				// Stand picture test setup for two sides: faces off and face 0, picture A hidden
				// and B shown, animations 1 and 2, and no object yet.
				ThaadContentMax = 12;

				m_StandData[0].FaceFlag = false;
				m_StandData[1].FaceFlag = false;
				m_StandData[0].FaceIndex = 0;
				m_StandData[1].FaceIndex = 0;
				m_StandData[0].StandPaintFlag[0] = false;
				m_StandData[0].StandPaintFlag[1] = true;

				m_StandData[1].StandPaintFlag[0] = false;
				m_StandData[1].StandPaintFlag[1] = true;

				m_StandData[0].StandAnimeIndex = 1;
				m_StandData[1].StandAnimeIndex = 2;


				m_StandData[0].StandOBJ = null;
				m_StandData[1].StandOBJ = null;
				Phase = 13100;
				break;
			case 13100:
				//キャラクターをいっぱい出してみよう
				for (int i = 0; i < 2; i++)
				{
					// Rebuild step: for each side the old stand object is destroyed and the prefab
					// named by m_StandList[StandIndex] under CharacterFolder[urushiFlag]/stand/ is
					// instantiated, with its animator started on the side's clip from time 0. The
					// standA and standB children, the four faces under each body and their Eye and
					// Mouth Animators are looked up by path, so the prefab must contain all of
					// them.
					GameObject.Destroy(m_StandData[i].StandOBJ);
					GameObject se = Resources.Load<GameObject>(CharacterFolder[urushiFlag] + "/stand/" + m_StandList[m_StandData[i].StandIndex].Name);
					if (se == null)
					{
						Debug.Log(CharacterFolder[urushiFlag] + "/stand/" + m_StandList[m_StandData[i].StandIndex].Name);
					}
					m_StandData[i].StandOBJ = Instantiate(se);
					m_StandData[i].StandAnime = m_StandData[i].StandOBJ.GetComponent<Animator>();
					m_StandData[i].StandAnime.Play(StandAnimeName[m_StandData[i].StandAnimeIndex], 0, 0.0f);

					m_StandData[i].StandAB[0] = m_StandData[i].StandOBJ.transform.Find("standA").gameObject;
					m_StandData[i].StandAB[1] = m_StandData[i].StandOBJ.transform.Find("standB").gameObject;
					for (int j = 0; j < 4; j++)
					{
						m_StandData[i].StandFaceAOBJ[j] = m_StandData[i].StandOBJ.transform.Find("standA/body/" + FaceOBJName[j]).gameObject;
						m_StandData[i].StandFaceBOBJ[j] = m_StandData[i].StandOBJ.transform.Find("standB/body/" + FaceOBJName[j]).gameObject;
						Transform ts = m_StandData[i].StandFaceAOBJ[j].transform.Find("Eye");
						m_StandData[i].StandFaceAAnimeEye[j] = ts.GetComponent<Animator>();
						ts = m_StandData[i].StandFaceAOBJ[j].transform.Find("Mouth"); 
						m_StandData[i].StandFaceAAnimeMouth[j] = ts.GetComponent<Animator>();
						ts = m_StandData[i].StandFaceBOBJ[j].transform.Find("Eye");
						m_StandData[i].StandFaceBAnimeEye[j] = ts.GetComponent<Animator>();
						ts = m_StandData[i].StandFaceBOBJ[j].transform.Find("Mouth");
						m_StandData[i].StandFaceBAnimeMouth[j] = ts.GetComponent<Animator>();
					}

					// Pictures A and B follow StandPaintFlag, while all eight face objects start
					// hidden and FaceIndex resets to 0, so any face chosen before a rebuild has to
					// be shown again.
					for (int a = 0; a < 2; a++)
					{
						if (m_StandData[i].StandPaintFlag[a] == true)
						{
							m_StandData[i].StandAB[a].SetActive(true);
						}
						else
						{
							m_StandData[i].StandAB[a].SetActive(false);
						}
					}

					for (int j = 0; j < 4; j++)
					{
						m_StandData[i].StandFaceAOBJ[j].SetActive(false);
						m_StandData[i].StandFaceBOBJ[j].SetActive(false);
					}

					m_StandData[i].FaceIndex = 0;
				}

				Phase = 13200;
				break;
			case 13200:
				// L2 flips urushiFlag, which picks the CharacterFolder entry used by the next
				// rebuild.
				if (nL2 == 1)
				{
					urushiFlag = (urushiFlag == 0) ? 1 : 0;
				}

				// Rows 0..5 edit side 0, and rows 6..11 edit the same settings for side 1.
				switch (ThaadContentIndex)
				{
					case 0:
					case 6:
						y = 0;
						if (ThaadContentIndex == 6) { y = 1; }
						if (PadInputCTRL.Get_ButtonRepeat2(PAD_NO, _PadInputCTRL.BTN_LEFT) != 0)
						{
							soundCTRL.Audio_PlaySE(SE_CHOICE);
							// Changing the stand sends Phase back to 13100; the wrap below runs
							// first in this call, so the rebuild sees a valid index.
							m_StandData[y].StandIndex--;
							Phase = 13100;
						}
						else if (PadInputCTRL.Get_ButtonRepeat2(PAD_NO, _PadInputCTRL.BTN_RIGHT) != 0)
						{
							soundCTRL.Audio_PlaySE(SE_CHOICE);
							m_StandData[y].StandIndex++;
							Phase = 13100;
						}
						
						if (m_StandData[y].StandIndex < 0)			{ m_StandData[y].StandIndex = m_StandListMax-1; }
						if (m_StandData[y].StandIndex >= m_StandListMax)	{ m_StandData[y].StandIndex = 0; }

						if (nFacebuttonDown == 1)
						{
							soundCTRL.Audio_PlaySE(SE_DIRECT);
							Phase = 13100;
						}
						break;
					
					case 1:
					case 7:
						y = 0;
						if (ThaadContentIndex == 7) { y = 1; }
						if (PadInputCTRL.Get_ButtonRepeat2(PAD_NO, _PadInputCTRL.BTN_LEFT) != 0)
						{
							soundCTRL.Audio_PlaySE(SE_CHOICE);
							m_StandData[y].StandAnimeIndex--;
						}
						else if (PadInputCTRL.Get_ButtonRepeat2(PAD_NO, _PadInputCTRL.BTN_RIGHT) != 0)
						{
							soundCTRL.Audio_PlaySE(SE_CHOICE);
							m_StandData[y].StandAnimeIndex++;
						}
						// StandAnimeIndex wraps over the length of StandAnimeName.
						if (m_StandData[y].StandAnimeIndex < 0) { m_StandData[y].StandAnimeIndex = StandAnimeName.Length-1; }
						if (m_StandData[y].StandAnimeIndex >= StandAnimeName.Length) { m_StandData[y].StandAnimeIndex = 0; }

						if (nFacebuttonDown == 1)
						{
							soundCTRL.Audio_PlaySE(SE_DIRECT);
							//シーンチェンジするので、オブジェクトを作り直して
							//アニメーション状態も纏めてね
							m_StandData[y].FaceIndex = 0;
							for (int j = 0; j < 4; j++)
							{
								m_StandData[y].StandFaceAOBJ[j].SetActive(false);
								m_StandData[y].StandFaceBOBJ[j].SetActive(false);
							}
							Debug.Log("aa = " + m_StandData[y].StandAnime.GetCurrentAnimatorStateInfo(0).normalizedTime);
							// Play followed by Update(0) makes the Animator enter the new state at
							// once instead of waiting for its own update; all faces are hidden and
							// FaceIndex reset beforehand.
							m_StandData[y].StandAnime.Play(StandAnimeName[m_StandData[y].StandAnimeIndex], 0, 0.0f);
							m_StandData[y].StandAnime.Update(0.0f);
							//currentstateがなぜか0,0000000になる・・
							Debug.Log("bb = " + m_StandData[y].StandAnime.GetCurrentAnimatorStateInfo(0).normalizedTime);
							//アニメーションをプレイしたら
							//フェイスセットを参照して、再現
						}
						break;

					case 2:
					case 8:
						y = 0;
						if (ThaadContentIndex == 8) { y = 1; }
						if (PadInputCTRL.Get_ButtonRepeat2(PAD_NO, _PadInputCTRL.BTN_LEFT) != 0)
						{
							soundCTRL.Audio_PlaySE(SE_CHOICE);
							m_StandData[y].FaceIndex--;
						}
						else if (PadInputCTRL.Get_ButtonRepeat2(PAD_NO, _PadInputCTRL.BTN_RIGHT) != 0)
						{
							soundCTRL.Audio_PlaySE(SE_CHOICE);
							m_StandData[y].FaceIndex++;
						}
						// FaceIndex wraps over the four faces 0..3.
						if (m_StandData[y].FaceIndex < 0) { m_StandData[y].FaceIndex = 3; }
						if (m_StandData[y].FaceIndex >= 4) { m_StandData[y].FaceIndex = 0; }

						// Decide hides all four faces and then shows only the chosen one, on both
						// picture A and picture B.
						if (nFacebuttonDown == 1)
						{
							soundCTRL.Audio_PlaySE(SE_DIRECT);
							//シーンチェンジするので、オブジェクトを作り直して
							//アニメーション状態も纏めてね

							for (int j = 0; j < 4; j++)
							{
								m_StandData[y].StandFaceAOBJ[j].SetActive(false);
								m_StandData[y].StandFaceBOBJ[j].SetActive(false);
							}

							//アニメーションをプレイしたら
							//フェイスセットを参照して、再現
							m_StandData[y].StandFaceAOBJ[m_StandData[y].FaceIndex].SetActive(true);
							m_StandData[y].StandFaceBOBJ[m_StandData[y].FaceIndex].SetActive(true);
						}
						break;

					case 3:
					case 9:
						y = 0;
						if (ThaadContentIndex == 9) { y = 1; }
						if (nFacebuttonDown == 1)
						{
							soundCTRL.Audio_PlaySE(SE_DIRECT);
							//シーンチェンジするので、オブジェクトを作り直して
							//アニメーション状態も纏めてね

							//アニメーションをプレイしたら
							//フェイスセットを参照して、再現
							m_StandData[y].StandFaceAOBJ[m_StandData[y].FaceIndex].SetActive(true);
							m_StandData[y].StandFaceBOBJ[m_StandData[y].FaceIndex].SetActive(true);
							// The Eye clip on row 3, and the Mouth clip on row 4, restart only on
							// pictures whose paint flag is set, after the current face is shown.
							if (m_StandData[y].StandPaintFlag[0] == true)
							{
								m_StandData[y].StandFaceAAnimeEye[m_StandData[y].FaceIndex].Play("Eye", 0, 0.0f);
							}
							if (m_StandData[y].StandPaintFlag[1] == true)
							{
								m_StandData[y].StandFaceBAnimeEye[m_StandData[y].FaceIndex].Play("Eye", 0, 0.0f);
							}
						}
						break;

					case 4:
					case 10:
						y = 0;
						if (ThaadContentIndex == 10) { y = 1; }
						if (nFacebuttonDown == 1)
						{
							soundCTRL.Audio_PlaySE(SE_DIRECT);
							//シーンチェンジするので、オブジェクトを作り直して
							//アニメーション状態も纏めてね

							//アニメーションをプレイしたら
							//フェイスセットを参照して、再現
							m_StandData[y].StandFaceAOBJ[m_StandData[y].FaceIndex].SetActive(true);
							m_StandData[y].StandFaceBOBJ[m_StandData[y].FaceIndex].SetActive(true);
							if (m_StandData[y].StandPaintFlag[0] == true)
							{
								m_StandData[y].StandFaceAAnimeMouth[m_StandData[y].FaceIndex].Play("Mouth", 0, 0.0f);
							}
							if (m_StandData[y].StandPaintFlag[1] == true)
							{
								m_StandData[y].StandFaceBAnimeMouth[m_StandData[y].FaceIndex].Play("Mouth", 0, 0.0f);
							}
						}
						break;

					case 5:
					case 11:
						y = 0;
						if (ThaadContentIndex == 11) { y = 1; }
						if (nFacebuttonDown == 1)
						{
							soundCTRL.Audio_PlaySE(SE_DIRECT);
							for (int i = 0; i < 2; i++)
							{
								// Both paint flags flip together; from the setup state of A off
								// and B on, each press swaps which picture is visible.
								m_StandData[y].StandPaintFlag[i] = (m_StandData[y].StandPaintFlag[i] == true) ? false : true;
								if (m_StandData[y].StandPaintFlag[i] == true)
								{
									m_StandData[y].StandAB[i].SetActive(true);
								}
								else
								{
									m_StandData[y].StandAB[i].SetActive(false);
								}
							}
						}
						break;
				}
				
				if (PadInputCTRL.Get_ButtonRepeat2(PAD_NO, _PadInputCTRL.BTN_UP) != 0)
				{
					soundCTRL.Audio_PlaySE(SE_CHOICE);
					ThaadContentIndex--;
				}
				else if (PadInputCTRL.Get_ButtonRepeat2(PAD_NO, _PadInputCTRL.BTN_DOWN) != 0)
				{
					soundCTRL.Audio_PlaySE(SE_CHOICE);
					ThaadContentIndex++;
				}

				// Up/down wrap over the 12 rows.
				if (ThaadContentIndex >= ThaadContentMax)
				{
					ThaadContentIndex = 0;
				}
				if (ThaadContentIndex < 0)
				{
					ThaadContentIndex = ThaadContentMax-1;
				}

				if (nFacebuttonRight == 1)
				{
					soundCTRL.Audio_PlaySE(SE_CANCEL);
					Phase = 13900;
				}
				break;
			case 13900:
				// Cleanup destroys both stand objects and returns to the graphics menu.
				GameObject.Destroy(m_StandData[0].StandOBJ);
				GameObject.Destroy(m_StandData[1].StandOBJ);
				m_StandData[0].StandOBJ = null;
				m_StandData[1].StandOBJ = null;
				Phase = 3000;
				break;
			case 14000:
				//なかよし度立ち絵を試して見ようかな？
				GameObject.Destroy(UStandOBJ);
				// Loads the prefab named by m_UstandList[UStandIndex] from
				// CharacterFolder[urushiFlag]/uistand/ and places it at y -400; a null load logs
				// the path that was tried.
				GameObject us = Resources.Load<GameObject>(CharacterFolder[urushiFlag] + "/uistand/" + m_UstandList[UStandIndex].Name);
				if (us == null)
				{
					Debug.Log(CharacterFolder[urushiFlag] + "/uistand/" + m_UstandList[UStandIndex].Name);
				}
				UStandOBJ = Instantiate(us);
				UStandOBJ.transform.localPosition = new Vector3(0.0f, -400.0f, 0.0f);
				Phase = 14100;
				break;
			case 14100:
				if (nL2 == 1)
				{
					urushiFlag = (urushiFlag == 0) ? 1 : 0;
				}

				// Any index change or a decide goes back to 14000 to rebuild; the wrap below
				// corrects the index first in the same call.
				if (PadInputCTRL.Get_ButtonRepeat2(PAD_NO, _PadInputCTRL.BTN_LEFT) != 0)
				{
					soundCTRL.Audio_PlaySE(SE_CHOICE);
					UStandIndex--;
					Phase = 14000;
				}
				else if (PadInputCTRL.Get_ButtonRepeat2(PAD_NO, _PadInputCTRL.BTN_RIGHT) != 0)
				{
					soundCTRL.Audio_PlaySE(SE_CHOICE);
					UStandIndex++;
					Phase = 14000;
				}

				if (UStandIndex < 0) { UStandIndex = m_UstandListMax - 1; }
				if (UStandIndex >= m_UstandListMax) { UStandIndex = 0; }

				if (nFacebuttonDown == 1)
				{
					soundCTRL.Audio_PlaySE(SE_DIRECT);
					Phase = 14000;
				}

				if (nFacebuttonRight == 1)
				{
					soundCTRL.Audio_PlaySE(SE_CANCEL);
					Phase = 14900;
				}
				break;
			case 14900:
				GameObject.Destroy(UStandOBJ);
				UStandOBJ = null;
				Phase = 3000;
				break;
			case 15000:
				//バストアップを試して見ようかな？
				Phase = 15100;
				break;
			case 15100:
				//キャラクターをいっぱい出してみよう
				GameObject.Destroy(BustUpOBJ);
				// Each rebuild destroys the previous bust-up and loads m_BustupList[BustupIndex]
				// from the bustup folder of CharacterFolder[urushiFlag].
				GameObject bs = Resources.Load<GameObject>(CharacterFolder[urushiFlag] + "/bustup/" + m_BustupList[BustupIndex].Name);
				BustUpOBJ = Instantiate(bs);
				if (BustUpOBJ == null)
				{
					Debug.Log(CharacterFolder[urushiFlag] + "/stand/" + m_StandList[BustupIndex].Name);
				}
				Phase = 15200;
				break;
			case 15200:
				if (nL2 == 1)
				{
					urushiFlag = (urushiFlag == 0) ? 1 : 0;
				}

				// As in the other viewers, a step in either direction or a decide returns to
				// 15100, so the bust-up is rebuilt after the wrap below.
				if (PadInputCTRL.Get_ButtonRepeat2(PAD_NO, _PadInputCTRL.BTN_LEFT) != 0)
				{
					soundCTRL.Audio_PlaySE(SE_CHOICE);
					BustupIndex--;
					Phase = 15100;
				}
				else if (PadInputCTRL.Get_ButtonRepeat2(PAD_NO, _PadInputCTRL.BTN_RIGHT) != 0)
				{
					soundCTRL.Audio_PlaySE(SE_CHOICE);
					BustupIndex++;
					Phase = 15100;
				}
				
				if (BustupIndex < 0) { BustupIndex = m_BustupListMax - 1; }
				if (BustupIndex >= m_BustupListMax) { BustupIndex = 0; }

				if (nFacebuttonDown == 1)
				{
					soundCTRL.Audio_PlaySE(SE_DIRECT);
					Phase = 15100;
				}

				if (nFacebuttonRight == 1)
				{
					soundCTRL.Audio_PlaySE(SE_CANCEL);
					Phase = 15900;
				}
				break;
			case 15900:
				GameObject.Destroy(BustUpOBJ);
				BustUpOBJ = null;
				Phase = 3000;
				break;
			case 16000:
				GameObject.Destroy(EventBgObj);
				EventBgObj = null;
				// Event background viewer loads talk/BG/ plus EventBGName[EventBGIndex]; a null
				// load logs the path.
				GameObject eb = Resources.Load<GameObject>("talk/BG/" + EventBGName[EventBGIndex]);
				if (eb == null)
				{
					Debug.Log("talk/BG/" + EventBGName[EventBGIndex]);
				}
				EventBgObj = Instantiate(eb);
				Phase = 16100;
				break;
			case 16100:
				// Left, right or decide rebuild the background through 16000, after EventBGIndex
				// is wrapped over EventBGMax.
				if (PadInputCTRL.Get_ButtonRepeat2(PAD_NO, _PadInputCTRL.BTN_LEFT) != 0)
				{
					soundCTRL.Audio_PlaySE(SE_CHOICE);
					EventBGIndex--;
					Phase = 16000;
				}
				else if (PadInputCTRL.Get_ButtonRepeat2(PAD_NO, _PadInputCTRL.BTN_RIGHT) != 0)
				{
					soundCTRL.Audio_PlaySE(SE_CHOICE);
					EventBGIndex++;
					Phase = 16000;
				}

				if (EventBGIndex < 0) { EventBGIndex = EventBGMax - 1; }
				if (EventBGIndex >= EventBGMax) { EventBGIndex = 0; }

				if (nFacebuttonDown == 1)
				{
					soundCTRL.Audio_PlaySE(SE_DIRECT);
					Phase = 16000;
				}

				if (nFacebuttonRight == 1)
				{
					soundCTRL.Audio_PlaySE(SE_CANCEL);
					Phase = 16900;
				}
				break;
			case 16900:
				GameObject.Destroy(EventBgObj);
				EventBgObj = null;
				Phase = 3000;
				break;
			case 17000:
				//キットインを試して見ようかな？
				m_CutIn.Load(m_CutInCSVData.Index[m_CutInData.m_CutInNowNumber],m_CutInData.m_CutInBGNowType, urushiFlag);
				Phase = 17100;
				break;
			case 17100:
				if (nL2 == 1)
				{
					urushiFlag = (urushiFlag == 0) ? 1 : 0;
				}
				if (nL1 == 1)
				{
					// L1 cycles the background type over 0..3 by modulo; it takes effect on the
					// next load, which only left, right or decide trigger.
					m_CutInData.m_CutInBGNowType++;
					m_CutInData.m_CutInBGNowType = m_CutInData.m_CutInBGNowType%4;
				}
				if (PadInputCTRL.Get_ButtonRepeat2(PAD_NO, _PadInputCTRL.BTN_LEFT) != 0)
				{
					soundCTRL.Audio_PlaySE(SE_CHOICE);
					m_CutInData.m_CutInNowNumber--;
					Phase = 17000;
				}
				else if (PadInputCTRL.Get_ButtonRepeat2(PAD_NO, _PadInputCTRL.BTN_RIGHT) != 0)
				{
					soundCTRL.Audio_PlaySE(SE_CHOICE);
					m_CutInData.m_CutInNowNumber++;
					Phase = 17000;
				}
				// m_CutInNowNumber wraps over csvMax of the cut-in CSV.
				if (m_CutInData.m_CutInNowNumber < 0)				{ m_CutInData.m_CutInNowNumber = m_CutInCSVData.csvMax-1; }
				if (m_CutInData.m_CutInNowNumber >= m_CutInCSVData.csvMax)	{ m_CutInData.m_CutInNowNumber = 0; }

				if (nFacebuttonDown == 1)
				{
					soundCTRL.Audio_PlaySE(SE_DIRECT);
					Phase = 17000;
				}

				if (nFacebuttonRight == 1)
				{
					soundCTRL.Audio_PlaySE(SE_CANCEL);
					Phase = 17900;
				}
				break;
			case 17900:
				// Cut-in resources are released through MyDestroy.
				m_CutIn.MyDestroy();
				Phase = 3000;
				break;
			case 18000:
				//ミニアイコンを試して見ようかな？
				GameObject.Destroy(m_MiniIcon.Parent);
				m_MiniIcon.Parent = new GameObject();
				m_MiniIcon.Parent.name = "MiniIconParent";

				m_MiniIcon.One[0].Sp = Resources.LoadAll<Sprite>("UI/Common/Icon/ItemIcon0");
				m_MiniIcon.One[1].Sp = Resources.LoadAll<Sprite>("UI/Common/Icon/MagicIcon0");
				m_MiniIcon.One[2].Sp = Resources.LoadAll<Sprite>("UI/Common/Icon/SkillIcon0");
				m_MiniIcon.One[3].Sp = Resources.LoadAll<Sprite>("UI/Common/Icon/UnitTypeIcon0");

				float gx;
				float gy = 200;
				float dx = 0.0f;
				float dy = 0.0f;
				for (int j = 0; j < 4; j++)
				{
					int max = m_MiniIcon.One[j].Sp.Length;
					m_MiniIcon.One[j].Obj = new GameObject[max];
					m_MiniIcon.One[j].Sr = new SpriteRenderer[max];
					// Each sheet starts at x -800 and steps right by the width of its first
					// sprite; the row height is the height of its first sprite.
					gx = -800.0f;
					dy = m_MiniIcon.One[j].Sp[0].rect.size.y;

					for (int i = 0; i < max; i++)
					{
						// A new row starts when i % 24 is 23, so the first row holds icons 0..22
						// and later rows hold 24 icons (23..46, 47..70 and so on). Example with
						// 32-pixel icons: icon 23 goes to x -800 and y 168.
						if (i % 24 == 23)
						{
							gx = -800.0f;
							gy -= dy;
						}
						m_MiniIcon.One[j].Obj[i] = new GameObject();
						m_MiniIcon.One[j].Obj[i].name = "icon_" + j.ToString("D3") + "_" + i.ToString("D3");
						m_MiniIcon.One[j].Obj[i].transform.SetParent(m_MiniIcon.Parent.transform);
						m_MiniIcon.One[j].Obj[i].transform.localPosition = new Vector3(gx, gy, 0.0f);
						m_MiniIcon.One[j].Sr[i] = m_MiniIcon.One[j].Obj[i].AddComponent<SpriteRenderer>();
						m_MiniIcon.One[j].Sr[i].sprite = m_MiniIcon.One[j].Sp[i];
						dx = m_MiniIcon.One[j].Sp[0].rect.size.x;

						gx += dx;
					}
					// Each sheet begins on a new row below the last row used by the previous
					// sheet.
					gy -= dy;
				}
				Phase = 18100;
				break;
			case 18100:
				
				// Only cancel is handled; it leaves through 18900, which destroys the icon parent.
				if (nFacebuttonRight == 1)
				{
					soundCTRL.Audio_PlaySE(SE_CANCEL);
					Phase = 18900;
				}
				break;
			case 18900:
				GameObject.Destroy(m_MiniIcon.Parent);
				Phase = 3000;
				break;
			case 19000:

					//キャラクターをいっぱい出してみよう
				GameObject.Destroy(commonGlaphicsOBJ);
				commonGlaphicsOBJ = null;

				//先頭からはじめる
				Sprite fi = Resources.Load<Sprite>(CharacterFolder[urushiFlag]+"/CharaSelect/" + m_CharacterSelectCsvList.name[commonGlaphicsIndex]);
				// Character select viewer: the sprite named m_CharacterSelectCsvList.name at the
				// current index is loaded from CharacterFolder[urushiFlag]/CharaSelect/ and shown
				// on a new object with a SpriteRenderer, after the previous object is destroyed.
				commonGlaphicsOBJ = new GameObject();
				commonGlaphicsOBJ.name = "CharacterSelect";
				SpriteRenderer fi1 = commonGlaphicsOBJ.AddComponent<SpriteRenderer>();
				fi1.sprite = fi;
				Phase = 19100;
				break;
			case 19100:
				// Viewers 19100..24100 share this input pattern: L2 flips urushiFlag, left/right
				// step commonGlaphicsIndex with a wrap over commonGlaphicsMax, and any step or
				// decide returns to the build step to rebuild.
				if (nL2 == 1)
				{
					urushiFlag = (urushiFlag == 0) ? 1 : 0;
				}

				if (PadInputCTRL.Get_ButtonRepeat2(PAD_NO, _PadInputCTRL.BTN_LEFT) != 0)
				{
					soundCTRL.Audio_PlaySE(SE_CHOICE);
					commonGlaphicsIndex--;
					Phase = 19000;
				}
				else if (PadInputCTRL.Get_ButtonRepeat2(PAD_NO, _PadInputCTRL.BTN_RIGHT) != 0)
				{
					soundCTRL.Audio_PlaySE(SE_CHOICE);
					commonGlaphicsIndex++;
					Phase = 19000;
				}

				if (commonGlaphicsIndex < 0)  { commonGlaphicsIndex = commonGlaphicsMax - 1; }
				if (commonGlaphicsIndex >= commonGlaphicsMax) { commonGlaphicsIndex = 0; }

				if (nFacebuttonDown == 1)
				{
					soundCTRL.Audio_PlaySE(SE_CHOICE);
					Phase = 19000;
				}

				if (nFacebuttonRight == 1)
				{
					soundCTRL.Audio_PlaySE(SE_CANCEL);
					Phase = 19900;
				}
				break;
			case 19900:
				GameObject.Destroy(commonGlaphicsOBJ);
				commonGlaphicsOBJ = null;
				Phase = 3000;
				break;
			case 20000:
				//キャラクターをいっぱい出してみよう
				GameObject.Destroy(commonGlaphicsOBJ);
				commonGlaphicsOBJ = null;
				// The face viewer instantiates only when the prefab exists, leaving
				// commonGlaphicsOBJ null otherwise.
				GameObject fa = Resources.Load<GameObject>(CharacterFolder[urushiFlag] + "/face/" + m_FaceCsvList.name[commonGlaphicsIndex]);
				if (fa != null)
				{ 
					commonGlaphicsOBJ = Instantiate(fa);
				}
				Phase = 20100;
				break;
			case 20100:
				if (nL2 == 1)
				{
					urushiFlag = (urushiFlag == 0) ? 1 : 0;
				}
				if (PadInputCTRL.Get_ButtonRepeat2(PAD_NO, _PadInputCTRL.BTN_LEFT) != 0)
				{
					soundCTRL.Audio_PlaySE(SE_CHOICE);
					commonGlaphicsIndex--;
					Phase = 20000;
				}
				else if (PadInputCTRL.Get_ButtonRepeat2(PAD_NO, _PadInputCTRL.BTN_RIGHT) != 0)
				{
					soundCTRL.Audio_PlaySE(SE_CHOICE);
					commonGlaphicsIndex++;
					Phase = 20000;
				}

				if (commonGlaphicsIndex < 0) { commonGlaphicsIndex = commonGlaphicsMax - 1; }
				if (commonGlaphicsIndex >= commonGlaphicsMax) { commonGlaphicsIndex = 0; }

				if (nFacebuttonDown == 1)
				{
					soundCTRL.Audio_PlaySE(SE_CHOICE);
					Phase = 20000;
				}

				if (nFacebuttonRight == 1)
				{
					soundCTRL.Audio_PlaySE(SE_CANCEL);
					Phase = 20900;
				}
				break;
			case 20900:
				GameObject.Destroy(commonGlaphicsOBJ);
				commonGlaphicsOBJ = null;
				Phase = 3000;
				break;
			case 21000:
				//キャラクターをいっぱい出してみよう
				GameObject.Destroy(commonGlaphicsbgOBJ);
				// MVP viewer: commonGlaphicsbgOBJ holds the UI/Battle/Result prefab and the
				// character becomes its child, so destroying the background releases both, which
				// is why commonGlaphicsOBJ is only cleared here.
				commonGlaphicsbgOBJ = null;

				commonGlaphicsOBJ = null;

				GameObject rs = Resources.Load<GameObject>("UI/Battle/Result");
				if (rs != null) { commonGlaphicsbgOBJ = Instantiate(rs); }

				GameObject ca = Resources.Load<GameObject>(CharacterFolder[urushiFlag] + "/mvp/" + m_MVPCsvList.name[commonGlaphicsIndex]);
				if (ca != null)
				{ 
					commonGlaphicsOBJ = Instantiate(ca);
				}

				// Inside the result prefab the Result branch is hidden, the MVP branch shown, and
				// the character parented at MVP/Entry/Entry0/Chara/Chara with its local values
				// kept.
				Transform tr = commonGlaphicsbgOBJ.transform.Find("Result");
				tr.gameObject.SetActive(false);
				tr = commonGlaphicsbgOBJ.transform.Find("MVP");
				tr.gameObject.SetActive(true);
				tr = commonGlaphicsbgOBJ.transform.Find("MVP/Entry/Entry0/Chara/Chara");
				commonGlaphicsOBJ.transform.SetParent(tr, false);
				Phase = 21100;
				break;
			case 21100:
				if (nL2 == 1)
				{
					urushiFlag = (urushiFlag == 0) ? 1 : 0;
				}

				if (PadInputCTRL.Get_ButtonRepeat2(PAD_NO, _PadInputCTRL.BTN_LEFT) != 0)
				{
					soundCTRL.Audio_PlaySE(SE_CHOICE);
					commonGlaphicsIndex--;
					Phase = 21000;
				}
				else if (PadInputCTRL.Get_ButtonRepeat2(PAD_NO, _PadInputCTRL.BTN_RIGHT) != 0)
				{
					soundCTRL.Audio_PlaySE(SE_CHOICE);
					commonGlaphicsIndex++;
					Phase = 21000;
				}

				if (commonGlaphicsIndex < 0)  { commonGlaphicsIndex = commonGlaphicsMax - 1; }
				if (commonGlaphicsIndex >= commonGlaphicsMax) { commonGlaphicsIndex = 0; }

				if (nFacebuttonDown == 1)
				{
					soundCTRL.Audio_PlaySE(SE_CHOICE);
					Phase = 21000;
				}

				if (nFacebuttonRight == 1)
				{
					soundCTRL.Audio_PlaySE(SE_CANCEL);
					Phase = 21900;
				}
				
				break;
			case 21900:
				// Destroying the background also destroys the character under it, so only the
				// reference needs clearing.
				GameObject.Destroy(commonGlaphicsbgOBJ);
				commonGlaphicsbgOBJ = null;
				commonGlaphicsOBJ = null;
				Phase = 3000;
				break;
			case 22000:
				//sd立ち絵を出してみよう
				GameObject.Destroy(commonGlaphicsOBJ);
				commonGlaphicsOBJ = null;

				// The SD viewer reads sprites from Unit/texture/ without a urushiFlag folder, so
				// L2 here changes only the flag.
				Sprite sd = Resources.Load<Sprite>("Unit/texture/"+ m_SdCharaCsvList.name[commonGlaphicsIndex]);
				//先頭からはじめる
				if (sd != null)
				{
					commonGlaphicsOBJ = new GameObject();
					SpriteRenderer sds = commonGlaphicsOBJ.AddComponent<SpriteRenderer>();
					sds.sprite = sd;
				}
				Phase = 22100;
				break;
			case 22100:
				if (nL2 == 1)
				{
					urushiFlag = (urushiFlag == 0) ? 1 : 0;
				}

				if (PadInputCTRL.Get_ButtonRepeat2(PAD_NO, _PadInputCTRL.BTN_LEFT) != 0)
				{
					soundCTRL.Audio_PlaySE(SE_CHOICE);
					commonGlaphicsIndex--;
					Phase = 22000;
				}
				else if (PadInputCTRL.Get_ButtonRepeat2(PAD_NO, _PadInputCTRL.BTN_RIGHT) != 0)
				{
					soundCTRL.Audio_PlaySE(SE_CHOICE);
					commonGlaphicsIndex++;
					Phase = 22000;
				}

				if (commonGlaphicsIndex < 0)  { commonGlaphicsIndex = commonGlaphicsMax - 1; }
				if (commonGlaphicsIndex >= commonGlaphicsMax) { commonGlaphicsIndex = 0; }

				if (nFacebuttonDown == 1)
				{
					soundCTRL.Audio_PlaySE(SE_CHOICE);
					Phase = 22000;
				}

				if (nFacebuttonRight == 1)
				{
					soundCTRL.Audio_PlaySE(SE_CANCEL);
					Phase = 22900;
				}
				break;
			case 22900:
				GameObject.Destroy(commonGlaphicsOBJ);
				commonGlaphicsOBJ = null;
				Phase = 3000;
				break;
			case 23000:
				//マップを出してみよう
				GameObject.Destroy(commonGlaphicsOBJ);
				commonGlaphicsOBJ = null;

				// Map viewer loads from MapFolder[urushiFlag]/prefab/ and shows the map at 0.2
				// scale, placed at (-288, 288).
				GameObject ma = Resources.Load<GameObject>(MapFolder[urushiFlag] + "/prefab/" + m_MapCsvList.name[commonGlaphicsIndex]);
				if (ma != null)
				{ 
					commonGlaphicsOBJ = Instantiate(ma);
					commonGlaphicsOBJ.transform.localPosition = new Vector3( -288, 288, 0);
					commonGlaphicsOBJ.transform.localScale = new Vector3( 0.2f, 0.2f, 0.0f);
				}
				Phase = 23100;
				break;
			case 23100:
				if (nL2 == 1)
				{
					urushiFlag = (urushiFlag == 0) ? 1 : 0;
				}
				if (PadInputCTRL.Get_ButtonRepeat2(PAD_NO, _PadInputCTRL.BTN_LEFT) != 0)
				{
					soundCTRL.Audio_PlaySE(SE_CHOICE);
					commonGlaphicsIndex--;
					Phase = 23000;
				}
				else if (PadInputCTRL.Get_ButtonRepeat2(PAD_NO, _PadInputCTRL.BTN_RIGHT) != 0)
				{
					soundCTRL.Audio_PlaySE(SE_CHOICE);
					commonGlaphicsIndex++;
					Phase = 23000;
				}

				if (commonGlaphicsIndex < 0)  { commonGlaphicsIndex = commonGlaphicsMax - 1; }
				if (commonGlaphicsIndex >= commonGlaphicsMax) { commonGlaphicsIndex = 0; }

				if (nFacebuttonDown == 1)
				{
					soundCTRL.Audio_PlaySE(SE_CHOICE);
					Phase = 23000;
				}

				if (nFacebuttonRight == 1)
				{
					soundCTRL.Audio_PlaySE(SE_CANCEL);
					Phase = 23900;
				}
				break;
			case 23900:
				GameObject.Destroy(commonGlaphicsOBJ);
				commonGlaphicsOBJ = null;
				Phase = 3000;
				break;
			case 24000:
				//ミニマップを出してみよう
				GameObject.Destroy(commonGlaphicsOBJ);
				commonGlaphicsOBJ = null;

				// Mini map viewer loads from MiniMapFolder[urushiFlag]/prefab/ and doubles the
				// scale.
				GameObject mm = Resources.Load<GameObject>(MiniMapFolder[urushiFlag] + "/prefab/" + m_MiniMapCsvList.name[commonGlaphicsIndex]);
				if (mm != null)
				{ 
					commonGlaphicsOBJ = Instantiate(mm);
					commonGlaphicsOBJ.transform.localScale = new Vector3( 2, 2, 0.0f);
				}
				Phase = 24100;
				break;
			case 24100:
				if (nL2 == 1)
				{
					urushiFlag = (urushiFlag == 0) ? 1 : 0;
				}
				if (PadInputCTRL.Get_ButtonRepeat2(PAD_NO, _PadInputCTRL.BTN_LEFT) != 0)
				{
					soundCTRL.Audio_PlaySE(SE_CHOICE);
					commonGlaphicsIndex--;
					Phase = 24000;
				}
				else if (PadInputCTRL.Get_ButtonRepeat2(PAD_NO, _PadInputCTRL.BTN_RIGHT) != 0)
				{
					soundCTRL.Audio_PlaySE(SE_CHOICE);
					commonGlaphicsIndex++;
					Phase = 24000;
				}

				if (commonGlaphicsIndex < 0)  { commonGlaphicsIndex = commonGlaphicsMax - 1; }
				if (commonGlaphicsIndex >= commonGlaphicsMax) { commonGlaphicsIndex = 0; }

				if (nFacebuttonDown == 1)
				{
					soundCTRL.Audio_PlaySE(SE_CHOICE);
					Phase = 24000;
				}

				if (nFacebuttonRight == 1)
				{
					soundCTRL.Audio_PlaySE(SE_CANCEL);
					Phase = 24900;
				}
				break;
			case 24900:
				GameObject.Destroy(commonGlaphicsOBJ);
				commonGlaphicsOBJ = null;
				Phase = 3000;
				break;
			case 25000:
				//SEBGMテスト
				if (SoundDelay > 0)
				{
					SoundDelay--;
					if (SoundDelay <= 0)
					{
						soundCTRL.Audio_PlaySE(SoundNumberIndex[4]);
					}
				}

				// changeindex records whether row y moved in this call, so a volume is applied
				// only on a change.
				int changeindex = 0;
				y = ThaadContentIndex;
				if (PadInputCTRL.Get_ButtonRepeat2(PAD_NO, _PadInputCTRL.BTN_LEFT) != 0)
				{
					soundCTRL.Audio_PlaySE(SE_CHOICE);
					SoundNumberIndex[y]--;
					changeindex = 1;
				}
				else if (PadInputCTRL.Get_ButtonRepeat2(PAD_NO, _PadInputCTRL.BTN_RIGHT) != 0)
				{
					soundCTRL.Audio_PlaySE(SE_CHOICE);
					SoundNumberIndex[y]++;
					changeindex = 1;
				}

				// A value below SoundNumberMin[y] gets SoundNumberMax[y] added, and one at or
				// above the max resets to the min; with min 0 and max 100, -1 becomes 99 and 100
				// becomes 0.
				if (SoundNumberIndex[y] < SoundNumberMin[y]) { SoundNumberIndex[y] += SoundNumberMax[y]; }
				if (SoundNumberIndex[y] >= SoundNumberMax[y]) { SoundNumberIndex[y] = SoundNumberMin[y]; }
				// Rows 0, 2 and 6 hold the BGM, SE and voice volumes and apply as soon as they
				// change; other rows only store their value.
				if (changeindex != 0)
				{
					switch (y)
					{
					case 0:
						soundCTRL.Audio_VolumeBGM(SoundNumberIndex[y]);
						break;
						case 2:
						soundCTRL.Audio_VolumeSE(SoundNumberIndex[y]);
						break;
					case 6:
						soundCTRL.Audio_VolumeVOICE(SoundNumberIndex[y]);
						break;
					default:break;
					}
				}

				if (PadInputCTRL.Get_ButtonRepeat2(PAD_NO, _PadInputCTRL.BTN_UP) != 0)
				{
					soundCTRL.Audio_PlaySE(SE_CHOICE);
					ThaadContentIndex--;
				}
				else if (PadInputCTRL.Get_ButtonRepeat2(PAD_NO, _PadInputCTRL.BTN_DOWN) != 0)
				{
					soundCTRL.Audio_PlaySE(SE_CHOICE);
					ThaadContentIndex++;
				}

				if (ThaadContentIndex >= ThaadContentMax)
				{
					ThaadContentIndex = 0;
				}

				if (ThaadContentIndex < 0)
				{
					ThaadContentIndex = ThaadContentMax - 1;
				}

				// Decide plays from the values of a row group: rows 0/1 play the BGM chosen on row
				// 1, rows 2/3 the SE on row 3, row 4 the SE on row 4. Row 5 plays SE row 3, then
				// arms SoundDelay with row 5's value; 0 plays SE row 4 at once, otherwise the
				// countdown above does. Example: a delay of 30 plays it on the 30th later call.
				if (nFacebuttonDown == 1)
				{
					y = ThaadContentIndex;
					switch (y)
					{
					case 0:
					case 1:
						soundCTRL.Audio_PlayBGM(SoundNumberIndex[1], 0);
						break;
					case 2:
					case 3:
						soundCTRL.Audio_PlaySE(SoundNumberIndex[3]);
						break;
					case 4:
						soundCTRL.Audio_PlaySE(SoundNumberIndex[4]);
						break;
					case 5:
						soundCTRL.Audio_PlaySE(SoundNumberIndex[3]);
						SoundDelay = SoundNumberIndex[y];
						if (SoundDelay == 0)
						{
							soundCTRL.Audio_PlaySE(SoundNumberIndex[4]);
						}
						break;
						case 6:
					case 7:
					case 8:
						// Rows 6..8 play a system voice whose path joins the folder chosen on row
						// 7 and the name chosen on row 8.
						soundCTRL.Audio_PlayVoiceSystem(m_SystemVoiceFolder[SoundNumberIndex[7]].FolderName + "/" + m_SystemVoiceName[SoundNumberIndex[8]].Name, 0, 1);
						break;
					default:break;
					}
				}
				else if (nFacebuttonRight == 1)
				{
					soundCTRL.Audio_PlaySE(SE_CANCEL);
					Phase = 4000;
				}
				else if (nFacebuttonLeft == 1)
				{
					// The left face button stops BGM only when neither decide nor cancel was
					// pressed.
					soundCTRL.Audio_StopBGM();
				}
				break;
			case 26000:
				// This screen has no content of its own; cancel returns to the 4000 menu.
				if (nFacebuttonRight == 1)
				{
					soundCTRL.Audio_PlaySE(SE_CANCEL);
					Phase = 4000;
				}
				break;
			case 27000:
				// Trophy test: ThaadContentMax is 1, so only row 0 exists and the wraps below keep
				// the cursor there; left/right choose Torphy_Index over 0..Torphy_Max-1.
				switch (ThaadContentIndex)
				{
					case 0:
						if (PadInputCTRL.Get_ButtonRepeat2(PAD_NO, _PadInputCTRL.BTN_LEFT) != 0)
						{
							soundCTRL.Audio_PlaySE(SE_CHOICE);
							Torphy_Index--;
						}
						else if (PadInputCTRL.Get_ButtonRepeat2(PAD_NO, _PadInputCTRL.BTN_RIGHT) != 0)
						{
							soundCTRL.Audio_PlaySE(SE_CHOICE);
							Torphy_Index++;
						}

						if (Torphy_Index < 0) { Torphy_Index = Torphy_Max-1; }
						if (Torphy_Index >= Torphy_Max) { Torphy_Index = 0; }
						break;
				}

				if (ThaadContentIndex < 0)
				{
					ThaadContentIndex = ThaadContentMax - 1;
				}
				if (ThaadContentIndex >= ThaadContentMax)
				{
					ThaadContentIndex = 0;
				}

				if (nFacebuttonDown == 1)
				{
					soundCTRL.Audio_PlaySE(SE_DIRECT);
					// Decide unlocks the chosen trophy only when GetTrophy reports 0 for it.
					if (Ps4_trophy.GetTrophy(Torphy_Index) == 0)
					{
						Ps4_trophy.UnlockTrophy(Torphy_Index);
					}
				}

				if (nFacebuttonRight == 1)
				{
					soundCTRL.Audio_PlaySE(SE_CANCEL);
					Phase = 4000;
				}
				break;
			case 28000:
				if (ThaadContentIndex < 0)
				{
					ThaadContentIndex = ThaadContentMax - 1;
				}
				if (ThaadContentIndex >= ThaadContentMax)
				{
					ThaadContentIndex = 0;
				}

				if (nFacebuttonDown == 1)
				{
				}

				if (nFacebuttonRight == 1)
				{
					soundCTRL.Audio_PlaySE(SE_CANCEL);
					Phase = 4000;
				}
				break;
			// BGM type editor with two rows; row 0 chooses nextBGMType over 0..5 with a wrap, and
			// decide starts the switch at 29100. Unlike the other screens, the cursor here moves
			// before the row switch runs.
			case 29000: // BGM種類
				if (PadInputCTRL.Get_ButtonRepeat2(PAD_NO, _PadInputCTRL.BTN_UP) != 0)
				{
					soundCTRL.Audio_PlaySE(SE_CHOICE);
					ThaadContentIndex--;
				}
				else if (PadInputCTRL.Get_ButtonRepeat2(PAD_NO, _PadInputCTRL.BTN_DOWN) != 0)
				{
					soundCTRL.Audio_PlaySE(SE_CHOICE);
					ThaadContentIndex++;
				}

				if (ThaadContentIndex < 0)
				{
					ThaadContentIndex = ThaadContentMax - 1;
				}
				if (ThaadContentIndex >= ThaadContentMax)
				{
					ThaadContentIndex = 0;
				}

				switch (ThaadContentIndex)
				{
					case 0:
						if (PadInputCTRL.Get_ButtonRepeat2(PAD_NO, _PadInputCTRL.BTN_LEFT) != 0)
						{
							soundCTRL.Audio_PlaySE(SE_CHOICE);
							nextBGMType--;
						}
						else if (PadInputCTRL.Get_ButtonRepeat2(PAD_NO, _PadInputCTRL.BTN_RIGHT) != 0)
						{
							soundCTRL.Audio_PlaySE(SE_CHOICE);
							nextBGMType++;
						}

						if (nextBGMType < 0) { nextBGMType = 5; }
						if (nextBGMType > 5) { nextBGMType = 0; }

						if (nFacebuttonDown == 1)
						{
							soundCTRL.Audio_PlaySE(SE_DIRECT);
							Phase = 29100;
						}
						break;
				}

				if (nFacebuttonRight == 1)
				{
					soundCTRL.Audio_PlaySE(SE_CANCEL);
					Phase = 4000;
				}
				break;
			case 29100: // 次のBGMの種類ですぐロード⇒鳴らせまでやってしまおう
				//セーブデータ上書き
				StWork.systemSaveData.config_BGMtype = nextBGMType;
				assetBundlesCTRL.UnLoad_AssetBundle_Sound_BGM();
				assetBundlesCTRL.SetAssetBundle_BGM_Type(StWork.systemSaveData.config_BGMtype);
				assetBundlesCTRL.LoadAssetBundleSoundBGM();
				Phase = 29200;
				break;
			case 29200: // ロード終わった（ビジー状態じゃなくなった）
				// Polls on each call until the loader reports NO_BUSY, so the sound reload below
				// waits for the bundle load to finish.
				if (StWork.assetBundlesCTRL.GetLoadFlag() == GameData.LOADTYPE.NO_BUSY)
				{
					Phase = 29300;
				}
				break;
			case 29300: //  //　その後  サウンドロードやる（soundCTRLのグローバルパスの変更を反映させたい。以下でやっていることはサウンド周りの仕切り直し）
				// Reloads the BGM data from the new bundle, replays the BGM, then returns to the
				// editor.
				soundCTRL.Audio_BGM_Load();
				soundCTRL.Audio_RePlayBGM();
				Phase = 29000;
				break;
			case 30000:
				// Save test with eight rows; slot 10 is passed to every game save and load call.
				if (PadInputCTRL.Get_ButtonRepeat2(PAD_NO, _PadInputCTRL.BTN_UP) != 0){	soundCTRL.Audio_PlaySE(SE_CHOICE);	ThaadContentIndex--; }
				else if (PadInputCTRL.Get_ButtonRepeat2(PAD_NO, _PadInputCTRL.BTN_DOWN) != 0){	soundCTRL.Audio_PlaySE(SE_CHOICE);	ThaadContentIndex++; }
				if (ThaadContentIndex < 0) { ThaadContentIndex = ThaadContentMax - 1; }
				if (ThaadContentIndex >= ThaadContentMax) { ThaadContentIndex = 0; }

				switch (ThaadContentIndex)
				{
					// Rows 0 and 1 write both the game and the system save, in opposite orders;
					// rows 2 and 3 write only one of them.
					case 0:
						if (nFacebuttonDown == 1)
						{
							soundCTRL.Audio_PlaySE(SE_DIRECT);
							// システムセーブの作成;
							_sysCTRL.Save_GameBackupData(10, unitManager.GetUnitWork(), StWork.gameSystemWork);
							_sysCTRL.Save_SystemBackupData();
						}
						break;

					case 1:
						if (nFacebuttonDown == 1)
						{
							soundCTRL.Audio_PlaySE(SE_DIRECT);
							// ゲームセーブの作成;
							_sysCTRL.Save_SystemBackupData();
							_sysCTRL.Save_GameBackupData(10, unitManager.GetUnitWork(), StWork.gameSystemWork);
						}
						break;

					case 2:
						if (nFacebuttonDown == 1)
						{

							soundCTRL.Audio_PlaySE(SE_DIRECT);
							// システムバックアップの作成;
							_sysCTRL.Save_SystemBackupData();
						}
						break;

					case 3:
						if (nFacebuttonDown == 1)
						{

							soundCTRL.Audio_PlaySE(SE_DIRECT);
							// ゲームバックアップの作成;
							_sysCTRL.Save_GameBackupData(10, unitManager.GetUnitWork(), StWork.gameSystemWork);
						}
						break;

					// Rows 4 and 5 load both saves, again in opposite orders; rows 6 and 7 load
					// one each.
					case 4:
						if (nFacebuttonDown == 1)
						{

							soundCTRL.Audio_PlaySE(SE_DIRECT);
							// ゲームセーブの読み込み
							_sysCTRL.Load_GameBackupData(10);
							_sysCTRL.Load_SystemBackupData();
						}
						break;

					case 5:
						if (nFacebuttonDown == 1)
						{

							soundCTRL.Audio_PlaySE(SE_DIRECT);
							// システムセーブの読み込み
							_sysCTRL.Load_SystemBackupData();
							_sysCTRL.Load_GameBackupData(10);
						}
						break;
					
					case 6:
						if (nFacebuttonDown == 1)
						{

							soundCTRL.Audio_PlaySE(SE_DIRECT);
							// システムバックアップの読み込み
							_sysCTRL.Load_SystemBackupData();
						}
						break;

					case 7:
						if (nFacebuttonDown == 1)
						{

							soundCTRL.Audio_PlaySE(SE_DIRECT);
							// ゲームバックアップの読み込み;
							_sysCTRL.Load_GameBackupData(10);
						}
						break;
				}

				if (nFacebuttonRight == 1)
				{
					soundCTRL.Audio_PlaySE(SE_CANCEL);
					Phase = 4000;
				}
				break;
			case 30100:
				// Phases 30100..30300 each advance one step per call and land back in 30000 after
				// three calls.
				Phase = 30200;
				break;
			case 30200:
				Phase = 30300;
				break;
			case 30300:
				Phase = 30000;
				break;
		}

		// The up face button toggles the text overlay in every phase, checked after the phase
		// logic.
		if (nFacebuttonUp == 1)
		{
			if (TextPaintFlag == 0)
			{
				TextPaintFlag = 1;
				ProOBJ.SetActive(true);
			}
			else
			{
				TextPaintFlag = 0;
				ProOBJ.SetActive(false);
			}
		}

		// The text display is refreshed on every call, whatever the phase.
		SetText_Ver2();

		return nRet;
	}
}
