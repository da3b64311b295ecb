/*
 * Drives several window panels through `SetActiveObjectParts`, `ChangeText` and `ChangeAnimation`
 * calls on their controllers: the scenario tree, the map attribute window, the config menu, the
 * back log, the staff roll, the epilogue screen and the two title selectors. Most panels follow
 * the same order: a `Set` method activates the root object, initialises a cursor group with
 * `InitCursolSelect`, then calls a `Change` method to redraw. A `Close` method deactivates the
 * panel again. Input handlers such as `ChangeConfig` and `ChangeBackLogCursol` edit state shared
 * with the redraw methods. That state is the per-group `UISelect_cursolPos` and `UISelect_page`
 * entries, `systemSaveData` and `gameSystemWork`. A caller therefore runs the handler and then the
 * matching `Change` method to show the result.
 */
using UnityEngine;
using UnityEngine.UI;
using GameCommon;
using TMPro;

public partial class WindowManager : MonoBehaviour
{
	/// <summary>
	/// Scales the input by 16 on each axis. The x part moves the chapter object at once. The y part
	/// only builds a candidate tree position, which this method never assigns; it passes both
	/// positions to `CheckScenarioTreePos`. Example: `vec` (1,-1) moves the chapter by +16 in x,
	/// and `pos2` is the tree position plus (16,-16).
	/// </summary>
	public void SetScenarioTreeViewPos(Vector3 vec)
	{
		Vector3 tmpVec = new Vector3(0.0f, 0.0f, 0.0f);
		Vector3 pos1;
		Vector3 pos2;
		
		if ( gameSystemWork.gameSelect == 1 )
		{
			tmpVec.x = vec.x * 16.0f;
			scenariotreeLang1ChapterOBJ.transform.localPosition = pos1 = scenariotreeLang1ChapterOBJ.transform.localPosition + tmpVec;
			
			// `tmpVec.x` still holds `vec.x*16` here, so `pos2` is offset on both axes, not on y
			// alone.
			tmpVec.y = vec.y * 16.0f;
			pos2 = scenariotreeLang1TreeOBJ.transform.localPosition + tmpVec;
			
			CheckScenarioTreePos(pos1, pos2);
		}
		else
		{
			tmpVec.x = vec.x * 16.0f;
			scenariotreeLang2ChapterOBJ.transform.localPosition = pos1 = scenariotreeLang2ChapterOBJ.transform.localPosition + tmpVec;
			
			tmpVec.y = vec.y * 16.0f;
			pos2 = scenariotreeLang2TreeOBJ.transform.localPosition + tmpVec;
			
			CheckScenarioTreePos(pos1, pos2);
		}
	}
	
	/// <summary>
	/// Rebuilds the whole scenario tree in two passes. The first pass resets every text to the
	/// placeholder and hides the flag and line parts. The second reveals the route taken, the
	/// current-scenario cursor and the flag names. Both flag loops must skip entries in exactly the
	/// same way, because they address the same packed flag slots.
	/// </summary>
	public void ChangeScenarioTree(int animeIndex)
	{
		int i;
		int j;
		
		int gameselect = gameSystemWork.gameSelect;
		int scenariomax = scenarioInfoData.Length;
		
		int treetop = 0;
		int texttop = 0;
		int flagtexttop = 0;
		int flagnumbertop = 0;
		int flagnumbertopsub = 0;
		
		int texttopsub = 0;
		int texttopsubtop = 0;
		int texttopcount = 0;
		
		//ツリーテキストのオブジェクト用
		{
			// Index bases differ between the two games. For any `gameSelect` other than 1 or 2
			// every base stays zero, and `treetop` zero makes both flag loops run no times.
			if ( gameSystemWork.gameSelect == 1 )
			{
				texttopsub = 0;
				treetop = 57;
				flagtexttop = 57;
				flagnumbertop = _SCENARIOTREE_PARTS_LANG1FLAGTOP;
				flagnumbertopsub = 0;
				texttopcount = 57;
				texttopsubtop = 0;

				scenarioTreeCTRL.SetActiveObjectParts(_SCENARIOTREE_PARTS_LANG1TREESELECT, true);
				scenarioTreeCTRL.SetActiveObjectParts(_SCENARIOTREE_PARTS_LANG2TREESELECT, false);
			}

			if ( gameSystemWork.gameSelect == 2 )
			{
				texttopsub = 64;
				treetop = _SCENARIOTREE_TEXT_LANG2COUNT;
				flagtexttop = _SCENARIOTREE_TEXT_LANG2FLAGTOP;
				flagnumbertop = _SCENARIOTREE_PARTS_LANG2FLAGTOP;
				texttopcount = _SCENARIOTREE_PARTS_LANG2LINECOUNT;
				texttopsubtop = 57;

				scenarioTreeCTRL.SetActiveObjectParts(_SCENARIOTREE_PARTS_LANG1TREESELECT, false);
				scenarioTreeCTRL.SetActiveObjectParts(_SCENARIOTREE_PARTS_LANG2TREESELECT, true);
			}
		}
		
		
		int scenariotop = 0;
		
		int k = 0;
		
		// Finds the first entry of the selected game's category whose `scenarioNumber` is 0. Route
		// and flag data are read relative to it. If no entry matches, `scenariotop` stays 0.
		for ( i = 0; i < scenariomax; i ++ )
		{
			if ( scenarioInfoData[i].category != gameselect )	continue;
			if ( scenarioInfoData[i].scenarioNumber != 0 )		continue;
			
			scenariotop = i;
			break;
		}
		
		string untext = "<color=#888888>？？？？？</color>";
		
		// Flag slots are packed. A scenario's flags are read in order until the first value of -1
		// or less, and each valid flag takes the next slot. Example: flags {5,7,-1} for scenario 0
		// and {9,-1} for scenario 1 fill slots 0, 1 and 2.
		for ( i = 0; i < treetop; i ++ )
		{
			scenarioTreeCTRL.ChangeText(texttopsub + i, untext);
			
			if ( scenarioInfoData[scenariotop + i].flagNumber[0] <= -1 )		continue;
			
			scenarioTreeCTRL.ChangeText(flagtexttop + flagnumbertopsub, untext);
			scenarioTreeCTRL.SetActiveObjectParts(flagnumbertop + flagnumbertopsub, false);
			
			flagnumbertopsub ++;
			
			if ( scenarioInfoData[scenariotop + i].flagNumber[1] <= -1 )		continue;
			
			scenarioTreeCTRL.ChangeText(flagtexttop + flagnumbertopsub, untext);
			scenarioTreeCTRL.SetActiveObjectParts(flagnumbertop + flagnumbertopsub, false);
			
			flagnumbertopsub ++;
			
			if ( scenarioInfoData[scenariotop + i].flagNumber[2] <= -1 )		continue;
			
			scenarioTreeCTRL.ChangeText(flagtexttop + flagnumbertopsub, untext);
			scenarioTreeCTRL.SetActiveObjectParts(flagnumbertop + flagnumbertopsub, false);
			
			flagnumbertopsub ++;
			
			if ( scenarioInfoData[scenariotop + i].flagNumber[3] <= -1 )		continue;
			
			scenarioTreeCTRL.ChangeText(flagtexttop + flagnumbertopsub, untext);
			scenarioTreeCTRL.SetActiveObjectParts(flagnumbertop + flagnumbertopsub, false);
			
			flagnumbertopsub ++;
		}
		
		// Hides every tree line part first, so that only parts the route loop turns back on stay
		// visible.
		for ( i = 0; i < texttopcount; i ++ )
		{
			scenarioTreeCTRL.SetActiveObjectParts(texttopsubtop + i, false);
		}
		
		{
			if ( gameSystemWork.gameSelect == 1 )
			{
				for ( i = 0; i < 32; i ++ )
				{
					// Route entries of 0 or less are empty. A value j is a 1-based scenario
					// number. It maps to text and part slot j-1, and to
					// `scenarioInfoData[scenariotop + j]`. Example: j=3 uses slot `texttopsub+2`
					// and entry `scenariotop+3`.
					if (gameSystemWork.scenarioRoute[i] <= 0)	continue;
					
					j = gameSystemWork.scenarioRoute[i];
					
					scenarioTreeCTRL.ChangeText(texttopsub + j - 1, scenarioInfoData[scenariotop + j].scenarioName[StWork.selectLanguage]);
					scenarioTreeCTRL.SetActiveObjectParts(texttopsubtop + j - 1, true);
				}
				
				// `scenarioNumber` is 1-based, so the cursor part and the animation index use
				// `scenarioNumber-1`.
				i = gameSystemWork.scenarioNumber - 1;
				
				scenarioTreeCTRL.SetActiveObjectParts(_SCENARIOTREE_PARTS_LANG1CURSOLTOP + i, true);
				scenarioTreeCTRL.ChangeAnimation(i, "Sel");
			}
			else
			{
				for ( i = 0; i < 32; i ++ )
				{
					if (gameSystemWork.scenarioRoute[i] <= 0)	continue;
					
					j = gameSystemWork.scenarioRoute[i];
					
					scenarioTreeCTRL.ChangeText(texttopsub + j - 1, scenarioInfoData[scenariotop + j].scenarioName[StWork.selectLanguage]);
					
					k = texttopsubtop + j - 1;
					
					// For these scenario numbers, the route entry just before decides whether an
					// alternate line part replaces the default slot. Example: reaching 9 straight
					// after 72 turns on `_SCENARIOTREE_CURSOL_CHAPTER2` instead of
					// `texttopsubtop+8`.
					switch(j)
					{
						case 7:
							if ( gameSystemWork.scenarioRoute[i-1] == _CLASSTREE_PARTS_UNLOCKGAIN )		k = 151;
						break;
						
						case 9:
							if ( gameSystemWork.scenarioRoute[i-1] == 72 )	k = _SCENARIOTREE_CURSOL_CHAPTER2;
						break;
						
						case 30:
							if ( gameSystemWork.scenarioRoute[i-1] == 29 )	k = 153;
						break;
						
						case 38:
							if ( gameSystemWork.scenarioRoute[i-1] == 73 )	k = 154;
						break;
					}
					
					scenarioTreeCTRL.SetActiveObjectParts(k, true);
				}
				
				i = gameSystemWork.scenarioNumber - 1;
				
				scenarioTreeCTRL.SetActiveObjectParts(_SCENARIOTREE_PARTS_LANG2CURSOLTOP + i, true);
				// Second-game tree animations sit after the first 57 indices, so the cursor
				// animation is offset by 57.
				scenarioTreeCTRL.ChangeAnimation(57 + i, "Sel");
			}
		}

		// Re-places the cursor, then applies a zero offset so the current object positions still
		// go through `CheckScenarioTreePos`.
		SetScenarioTreeCursolPos(gameSystemWork.scenarioNumber, 0);
		SetScenarioTreeViewPos(new Vector3(0.0f, 0.0f, 0.0f));

		// k becomes the story-number threshold taken from the current scenario. Story numbers
		// above 30 are mapped to 6 or 8 for the listed scenario numbers before comparing.
		i = gameSystemWork.scenarioIndex;
		k = scenarioInfoData[i].storyNumber;

		if ( k > 30 )
		{
			if ( scenarioInfoData[i].scenarioNumber == _CLASSTREE_PARTS_UNLOCKGAIN )	k = 6;
			if ( scenarioInfoData[i].scenarioNumber == 72 )	k = 8;
			if ( scenarioInfoData[i].scenarioNumber == 73 )	k = 8;
		}
		
		// `texttopcount` is reused here as the packed flag-slot counter, in step with
		// `flagnumbertopsub` in the reset pass.
		texttopcount = 0;
		
		int flag;
		
		for ( i = 0; i < treetop; i ++ )
		{
			if ( scenarioInfoData[scenariotop + i].flagNumber[0] <= -1 )		continue;
			
			flag = StWork.GetScenarioFlag(scenarioInfoData[scenariotop + i].flagNumber[0]);
			
			// A flag name is shown when its scenario's story number is below k, or when the flag
			// is already set. Set flags show the plain name, and unset ones are wrapped in a grey
			// TextMeshPro colour tag. Otherwise the placeholder from the reset pass stays.
			// Example: with k=8, story 5 and flag 0, the grey name shows and the part stays
			// hidden; with story 9 and flag 0, the placeholder remains.
			if ( scenarioInfoData[scenariotop + i].storyNumber < k || flag != 0 )
			{
				if ( StWork.GetScenarioFlag(scenarioInfoData[scenariotop + i].flagNumber[0]) != 0 )	scenarioTreeCTRL.ChangeText(flagtexttop + texttopcount, scenarioInfoData[scenariotop + i].flagName[StWork.selectLanguage,0]);
				else																				scenarioTreeCTRL.ChangeText(flagtexttop + texttopcount, "<color=#888888>" + scenarioInfoData[scenariotop + i].flagName[StWork.selectLanguage,0]  + "</color>");
			}
			// The flag's marker part is turned on only when the flag is set, whatever the story
			// number.
			if ( StWork.GetScenarioFlag(scenarioInfoData[scenariotop + i].flagNumber[0]) != 0 )		scenarioTreeCTRL.SetActiveObjectParts(flagnumbertop + texttopcount, true);
			
			texttopcount ++;
			
			if ( scenarioInfoData[scenariotop + i].flagNumber[1] <= -1 )		continue;
			
			flag = StWork.GetScenarioFlag(scenarioInfoData[scenariotop + i].flagNumber[1]);
			
			if ( scenarioInfoData[scenariotop + i].storyNumber < k || flag != 0 )
			{
				if ( StWork.GetScenarioFlag(scenarioInfoData[scenariotop + i].flagNumber[1]) != 0 )	scenarioTreeCTRL.ChangeText(flagtexttop + texttopcount, scenarioInfoData[scenariotop + i].flagName[StWork.selectLanguage,1]);
				else																				scenarioTreeCTRL.ChangeText(flagtexttop + texttopcount, "<color=#888888>" + scenarioInfoData[scenariotop + i].flagName[StWork.selectLanguage,1]  + "</color>");
			}
			if ( StWork.GetScenarioFlag(scenarioInfoData[scenariotop + i].flagNumber[1]) != 0 )		scenarioTreeCTRL.SetActiveObjectParts(flagnumbertop + texttopcount, true);
			
			texttopcount ++;
			
			if ( scenarioInfoData[scenariotop + i].flagNumber[2] <= -1 )		continue;
			
			flag = StWork.GetScenarioFlag(scenarioInfoData[scenariotop + i].flagNumber[2]);
			
			if ( scenarioInfoData[scenariotop + i].storyNumber < k || flag != 0 )
			{
				if ( StWork.GetScenarioFlag(scenarioInfoData[scenariotop + i].flagNumber[2]) != 0 )	scenarioTreeCTRL.ChangeText(flagtexttop + texttopcount, scenarioInfoData[scenariotop + i].flagName[StWork.selectLanguage,2]);
				else																				scenarioTreeCTRL.ChangeText(flagtexttop + texttopcount, "<color=#888888>" + scenarioInfoData[scenariotop + i].flagName[StWork.selectLanguage,2]  + "</color>");
			}
			if ( StWork.GetScenarioFlag(scenarioInfoData[scenariotop + i].flagNumber[2]) != 0 )		scenarioTreeCTRL.SetActiveObjectParts(flagnumbertop + texttopcount, true);
			
			texttopcount ++;
			
			if ( scenarioInfoData[scenariotop + i].flagNumber[3] <= -1 )		continue;
			
			flag = StWork.GetScenarioFlag(scenarioInfoData[scenariotop + i].flagNumber[3]);
			
			if ( scenarioInfoData[scenariotop + i].storyNumber < k || flag != 0 )
			{
				if ( StWork.GetScenarioFlag(scenarioInfoData[scenariotop + i].flagNumber[3]) != 0 )	scenarioTreeCTRL.ChangeText(flagtexttop + texttopcount, scenarioInfoData[scenariotop + i].flagName[StWork.selectLanguage,3]);
				else																				scenarioTreeCTRL.ChangeText(flagtexttop + texttopcount, "<color=#888888>" + scenarioInfoData[scenariotop + i].flagName[StWork.selectLanguage,3]  + "</color>");
			}
			if ( StWork.GetScenarioFlag(scenarioInfoData[scenariotop + i].flagNumber[3]) != 0 )		scenarioTreeCTRL.SetActiveObjectParts(flagnumbertop + texttopcount, true);
			
			texttopcount ++;
		}
	}
	
	/// <summary>
	/// Opens the tree: activates its root, sets up cursor group 35 starting from
	/// `scenarioRouteIndex` (with one less as the second position), redraws, then shows info bar
	/// 35.
	/// </summary>
	public void SetScenarioTree()
	{
		scenarioTreeOBJ.SetActive(true);

		int index = gameSystemWork.scenarioRouteIndex;
		int pos = gameSystemWork.scenarioRouteIndex;
		pos --;
		
		InitCursolSelect(35, 3, index, pos, 0, index, 1,1,1,1,1, 0, null, -1);
		SetCursolSENumber(35, StSound.SE_CURSOL_M);
		
		ChangeScenarioTree(24);
		
		SetInfomationBar(35, 0);
	}
	
	public void CloseScenarioTree()
	{
		scenarioTreeOBJ.SetActive(false);
		CloseInfomationBar();
	}
	
	/// <summary>
	/// Shows only the part whose index equals `attr_number` among 0 to
	/// `_CLASSTREE_PARTS_UNLOCKGAIN`-1, and writes the texts only for that part. If `attr_number`
	/// is out of range, every part is hidden and the texts keep their old values.
	/// </summary>
	public void SetMapAttributeWindow(int animeIndex, string attr_name, int attr_number, int attr_atk, int attr_def)
	{
		int i;
		
		for ( i = 0; i < _CLASSTREE_PARTS_UNLOCKGAIN; i ++ )
		{
			if ( attr_number != i )		mapAttributeWindowCTRL.SetActiveObjectParts(i, false);
			else
			{
				mapAttributeWindowCTRL.SetActiveObjectParts(i, true);
				
				// Only positive values get a leading "+". Example: atk 15 gives "+15%", def -10
				// gives "-10%", and 0 gives "0%".
				if ( attr_atk > 0 )	mapAttributeWindowCTRL.ChangeText(0, "+" + attr_atk.ToString() + "%");
				else				mapAttributeWindowCTRL.ChangeText(0, attr_atk.ToString() + "%");
				
				if ( attr_def > 0 )	mapAttributeWindowCTRL.ChangeText(1, "+" + attr_def.ToString() + "%");
				else				mapAttributeWindowCTRL.ChangeText(1, attr_def.ToString() + "%");
				
				mapAttributeWindowCTRL.ChangeText(2, attr_name);
			}
		}
		
		mapAttributeWindowOBJ.SetActive(true);
	}
	
	public bool CheckMapAttributeWindow()
	{
		// Uses `activeSelf`, so the result reflects this object's own flag even if a parent is
		// inactive.
		return(mapAttributeWindowOBJ.activeSelf);
	}
	
	public void CloseMapAttributeWindow()
	{
		mapAttributeWindowOBJ.SetActive(false);
	}

	/// <summary>
	/// Steps the setting on the focused row of cursor group `animeIndex` by one with key 3 or 4. It
	/// returns 1 when the value changed and 0 otherwise, including for any other key. A row outside
	/// 0 to 7 keeps value 0 with two choices.
	/// </summary>
	public int ChangeConfig(int animeIndex, int key)
	{
		if ( key != 3 && key != 4 )	return(0);
		
		int nowPageItem = 0;
		int maxPageItem = 2;
		
		switch(UISelect_cursolPos[animeIndex])
		{
			case 0:
				nowPageItem = systemSaveData.config_SEVolume;
				maxPageItem = 6;
			break;
			
			case 1:
				nowPageItem = systemSaveData.config_BGMVolume;
				maxPageItem = 6;
			break;
			
			case 2:
				nowPageItem = systemSaveData.config_VoiceVolume;
				maxPageItem = 6;
			break;
			
			case 3:
				nowPageItem = systemSaveData.config_BGMtype;
				maxPageItem = 6;
			break;
			
			case 4:
				nowPageItem = systemSaveData.config_MessageSpeed;
				maxPageItem = 2;
			break;
			
			case 5:
				nowPageItem = systemSaveData.config_BattleSkip;
				maxPageItem = 2;
			break;
			
			case 6:
				nowPageItem = systemSaveData.editor_Config_PAD1;
				maxPageItem = 4;
			break;
			
			case 7:
				nowPageItem = systemSaveData.config_ClassicMode;
				maxPageItem = 4;
			break;
		}
		
		int return_value = 0;
		int old = nowPageItem;
		int i;
		
		if ( key == 3 )	nowPageItem --; //十字キー
		if ( key == 4 )	nowPageItem ++; //十字キー
		
		// Values wrap around. Example: SE volume 5 with key 4 goes to 6, which reaches the maximum
		// 6, so it becomes 0. Key 3 from 0 becomes 5.
		if ( nowPageItem >= maxPageItem )	nowPageItem = 0;
		if ( nowPageItem <= -1 )			nowPageItem = maxPageItem-1;
		
		// On the BGM-type row, the loop keeps stepping in the same direction past values for which
		// `Audio_CheckBGMDLCFlag` returns 0. It takes at most `maxPageItem` steps and stops at 0,
		// which is never tested. Example: from 0, key 4 gives 1; if 1 fails and 2 passes, the
		// result is 2.
		if ( UISelect_cursolPos[animeIndex] == 3 && nowPageItem != 0 )
		{
			i = nowPageItem;
			
			for ( int mh = 0; mh < maxPageItem; mh ++ )
			{
				if ( soundCTRL.Audio_CheckBGMDLCFlag(i) != 0 ) break;
				
				if ( key == 3 )	i --; //十字キー
				if ( key == 4 )	i ++; //十字キー
				
				if ( i <= -1 )			i = maxPageItem-1;
				if ( i >= maxPageItem )	i = 0;
				
				if ( i == 0 )	break;
			}
			nowPageItem = i;
		}
		
		// Any non-zero value on row 7 falls back to 0 unless `bootOption` is 100 or the content
		// flag equals 1.
		if ( UISelect_cursolPos[animeIndex] == 7 && nowPageItem != 0 )
		{
			if ( StDebug.bootOption != 100 )
			{
				if (StWork.addContentCTRL.Get_ContentFlag(StWork.ADDCONTENTS_NUM_2_RENROVIK) != 1)
				{
					nowPageItem = 0;
				}
			}
		}

		// Values are saved, and the cursor sound played, only on change. The three volume rows
		// also push the new level to the sound controller at once, while the other rows are only
		// stored.
		if ( old != nowPageItem )	return_value = 1;
		
		if ( return_value == 1 )
		{
			if ( UISelect_cursolPos[animeIndex] >= 0 && UISelect_cursolPos[animeIndex] <= 7 )	soundCTRL.Audio_PlaySE(StSound.SE_CURSOL_M);

			switch(UISelect_cursolPos[animeIndex])
			{
				case 0:
					systemSaveData.config_SEVolume = nowPageItem;
					soundCTRL.Audio_VolumeSE(nowPageItem);
					break;
				
				case 1:
					systemSaveData.config_BGMVolume = nowPageItem;
					soundCTRL.Audio_VolumeBGM(nowPageItem);
					break;
				
				case 2:
					systemSaveData.config_VoiceVolume = nowPageItem;
					soundCTRL.Audio_VolumeVOICE(nowPageItem);
					break;
				
				case 3:
					systemSaveData.config_BGMtype = nowPageItem;
					break;
				
				case 4:
					systemSaveData.config_MessageSpeed = nowPageItem;
					break;
				
				case 5:
					systemSaveData.config_BattleSkip = nowPageItem;
					break;
					
				case 6:
					systemSaveData.editor_Config_PAD1 = nowPageItem;
					break;

				case 7:
					systemSaveData.config_ClassicMode = nowPageItem;
					break;
			}
		}
		
		return(return_value);
	}
	
	/// <summary>
	/// Redraws every config row from `systemSaveData`. `animeIndex` is not read.
	/// </summary>
	public void ChangeConfigWindow(int animeIndex)
	{
		int i;
		int j;
		int k;
		int h;

		for ( j = 0; j < 3; j ++ )
		{
			switch(j)
			{
				case 0:
				default:
					k = systemSaveData.config_SEVolume;
					h = 0;
				break;
					
				case 1:
					k = systemSaveData.config_BGMVolume;
					h = 5;
				break;
					
				case 2:
					k = systemSaveData.config_VoiceVolume;
					h = 10;
				break;
			}

			// Each volume row has five pip parts at h to h+4, with h set to 0, 5 or 10. Pip i is
			// lit when the value exceeds i. Example: value 3 lights pips 0 to 2, value 5 lights
			// all five and 0 lights none.
			for ( i = 0; i < 5; i ++ )
			{
				if ( k > i )	configMenuCTRL.SetActiveObjectParts(h + i, true);
				else			configMenuCTRL.SetActiveObjectParts(h + i, false);
			}
		}

		// The remaining rows are single-choice: only part h+value is active. The ranges are 21–22
		// for message speed, 15–20 for BGM type, 23–24 for battle skip, 25–28 for the pad setting
		// and 29–32 for row 7.
		k = systemSaveData.config_MessageSpeed;
		h = 21;

		for ( i = 0; i < 2; i ++ )
		{
			if ( k == i )	configMenuCTRL.SetActiveObjectParts(h + i, true);
			else			configMenuCTRL.SetActiveObjectParts(h + i, false);
		}

		k = systemSaveData.config_BGMtype;
		h = 15;

		for ( i = 0; i < 6; i ++ )
		{
			if ( k == i )	configMenuCTRL.SetActiveObjectParts(h + i, true);
			else			configMenuCTRL.SetActiveObjectParts(h + i, false);
		}

		k = systemSaveData.config_BattleSkip;
		h = 23;

		for ( i = 0; i < 2; i ++ )
		{
			if ( k == i )	configMenuCTRL.SetActiveObjectParts(h + i, true);
			else			configMenuCTRL.SetActiveObjectParts(h + i, false);
		}

		k = systemSaveData.editor_Config_PAD1;
		h = 25;

		for ( i = 0; i < 4; i ++ )
		{
			if ( k == i )
			{
				configMenuCTRL.SetActiveObjectParts(h + i, true);
				// The pad row also writes text 0 from info message 170, column 1+value, in the
				// selected language.
				configMenuCTRL.ChangeText(0, StData.infomationMessageData[170].messageText[StWork.selectLanguage, 1+k]);
			}
			else			configMenuCTRL.SetActiveObjectParts(h + i, false);
		}

		k = systemSaveData.config_ClassicMode;
		h = 29;

		for ( i = 0; i < 4; i ++ )
		{
			if ( k == i )	configMenuCTRL.SetActiveObjectParts(h + i, true);
			else			configMenuCTRL.SetActiveObjectParts(h + i, false);
		}
		
		// Toggles parts 33 to 40 by the `config_ClassicMode` value. For the pairs 34/35 and 38/39,
		// `gameSelect` 2 picks the second part of the pair. Parts that a case does not set keep
		// their previous state.
		switch(systemSaveData.config_ClassicMode)
		{
			case 0:
				{
					configMenuCTRL.SetActiveObjectParts(33, true);
					configMenuCTRL.SetActiveObjectParts(37, false);
					configMenuCTRL.SetActiveObjectParts(36, true);
					
					if ( gameSystemWork.gameSelect != 2 )
					{
						configMenuCTRL.SetActiveObjectParts(34, true);
						configMenuCTRL.SetActiveObjectParts(35, false);
					}
					else
					{
						configMenuCTRL.SetActiveObjectParts(34, false);
						configMenuCTRL.SetActiveObjectParts(35, true);
					}
				}
			break;
			
			case 1:
				{
					configMenuCTRL.SetActiveObjectParts(33, false);
					configMenuCTRL.SetActiveObjectParts(37, true);
					
					configMenuCTRL.SetActiveObjectParts(40, true);
					
					if ( gameSystemWork.gameSelect != 2 )
					{
						configMenuCTRL.SetActiveObjectParts(38, true);
						configMenuCTRL.SetActiveObjectParts(39, false);
					}
					else
					{
						configMenuCTRL.SetActiveObjectParts(38, false);
						configMenuCTRL.SetActiveObjectParts(39, true);
					}
				}
			break;
			
			case 2:
				{
					configMenuCTRL.SetActiveObjectParts(33, true);
					configMenuCTRL.SetActiveObjectParts(37, true);
					
					configMenuCTRL.SetActiveObjectParts(36, false);
					
					configMenuCTRL.SetActiveObjectParts(40, true);
					
					configMenuCTRL.SetActiveObjectParts(38, false);
					configMenuCTRL.SetActiveObjectParts(39, false);
					
					if ( gameSystemWork.gameSelect != 2 )
					{
						configMenuCTRL.SetActiveObjectParts(34, true);
						configMenuCTRL.SetActiveObjectParts(35, false);
					}
					else
					{
						configMenuCTRL.SetActiveObjectParts(34, false);
						configMenuCTRL.SetActiveObjectParts(35, true);
					}
				}
			break;

			case 3:
				{
					configMenuCTRL.SetActiveObjectParts(33, true);
					configMenuCTRL.SetActiveObjectParts(37, true);
					
					configMenuCTRL.SetActiveObjectParts(40, false);
					
					configMenuCTRL.SetActiveObjectParts(36, true);
					
					configMenuCTRL.SetActiveObjectParts(34, false);
					configMenuCTRL.SetActiveObjectParts(35, false);
					
					if ( gameSystemWork.gameSelect != 2 )
					{
						configMenuCTRL.SetActiveObjectParts(38, true);
						configMenuCTRL.SetActiveObjectParts(39, false);
					}
					else
					{
						configMenuCTRL.SetActiveObjectParts(38, false);
						configMenuCTRL.SetActiveObjectParts(39, true);
					}
				}
			break;
		}
	}
	
	/// <summary>
	/// Stores the given save data as the object that later `ChangeConfig` calls read and write. It
	/// then sets up cursor group 58 and draws every row before the cursor is placed.
	/// </summary>
	public void SetConfigWindow(SystemBackupData systemsavedata)
	{
		systemSaveData = systemsavedata;
		configMenuOBJ.SetActive(true);

		InitCursolSelect(58, 7, 10, 0, 0, 10, 1,1,10, 0,1, 0, null, -1);
		SetCursolSENumber(58, StSound.SE_CURSOL_M);
		
		ChangeConfigWindow(58);

		SetCursolSelect(0, 58);
	}
	
	public void CloseConfigWindow()
	{
		configMenuOBJ.SetActive(false);
		CloseInfomationBar();
	}
	
	/// <summary>
	/// The back log shows three rows; keys 1 and 2 move by one row and keys 3 and 4 by three. When
	/// the cursor leaves the top, `page` grows, up to `backLogCount`-3. When it leaves the bottom,
	/// `page` shrinks, down to 0. The cursor is then clamped to row 0 or row 2.
	/// </summary>
	public void ChangeBackLogCursol(int animeIndex, int key)
	{
		if ( key <= 0 && key >= 5 )	return;
		
		switch(key)
		{
			case 1:
				UISelect_cursolPos[animeIndex] --;
				
				if ( UISelect_cursolPos[animeIndex] <= -1 )
				{
					if ( UISelect_page[animeIndex] < gameSystemWork.backLogCount - 3 )		UISelect_page[animeIndex] ++;
					UISelect_cursolPos[animeIndex] = 0;
				}
			break;
			
			case 2:
				UISelect_cursolPos[animeIndex] ++;
				
				if ( UISelect_cursolPos[animeIndex] >= 3 )
				{
					if ( UISelect_page[animeIndex] > 0 )	UISelect_page[animeIndex] --;
					UISelect_cursolPos[animeIndex] = 3 - 1;
				}
			break;
			
			case 3:
				UISelect_cursolPos[animeIndex] -= 3;
				
				if ( UISelect_cursolPos[animeIndex] <= -1 )
				{
					// A jump upward is capped at the last page. Example: with count 10 and page 5,
					// adding 3 gives 8, which is above 7, so page becomes 7.
					if ( UISelect_page[animeIndex] < gameSystemWork.backLogCount - 3 )
					{
						UISelect_page[animeIndex] += 3;
						if ( UISelect_page[animeIndex] >= gameSystemWork.backLogCount - 3 )		UISelect_page[animeIndex] = gameSystemWork.backLogCount - 3;
					}
					UISelect_cursolPos[animeIndex] = 0;
				}
			break;
			
			case 4:
				UISelect_cursolPos[animeIndex] += 3;
				
				if ( UISelect_cursolPos[animeIndex] >= 3 )
				{
					if ( UISelect_page[animeIndex] > 0 )
					{
						UISelect_page[animeIndex] -= 3;
						if ( UISelect_page[animeIndex] < 0 )	UISelect_page[animeIndex] = 0;
					}
					UISelect_cursolPos[animeIndex] = 3 - 1;
				}
			break;
		}
	}
	
	/// <summary>
	/// `backLog` is a ring of 100 slots holding message indices. The slot is (top + count - page -
	/// 3 + row) % 100. Example: top 95, count 10, page 0, row 2 gives 104 % 100 = 4.
	/// </summary>
	public string GetBackLogVoiceFilename(int animeIndex)
	{
		int i, j;
		
		int nowPage = UISelect_page[animeIndex];
		int nowItem	= UISelect_cursolPos[animeIndex];
		int top = gameSystemWork.backLogTop;
		int count = gameSystemWork.backLogCount;
		
		i = (top + count - nowPage - 3 + nowItem) % 100;
		j = gameSystemWork.backLog[i];
		
		// A voice file name counts only if it is longer than four characters; otherwise the empty
		// string is returned.
		if ( StData.eventMessageList.messageData[j].voiceFileName.Length > 4) return(StData.eventMessageList.messageData[j].voiceFileName);
		return(string.Empty);
	}
	
	public void ChangeBackLog(int animeIndex)
	{
		int i, j, k;
		
		int nowPage = UISelect_page[animeIndex];
		
		int top = gameSystemWork.backLogTop;
		int count = gameSystemWork.backLogCount;
		
		// Fills the three rows, using text 2i for the speaker and 2i+1 for the message. Both are
		// cleared first, and the same ring formula as `GetBackLogVoiceFilename` picks each slot.
		for ( i = 0; i < 3; i ++ )
		{
			backLogWindowCTRL.ChangeText(i*2, string.Empty);
			backLogWindowCTRL.ChangeText(i*2 + 1, string.Empty);
			
			j = (top + count - nowPage - 3 + i) % 100;
			k = gameSystemWork.backLog[j];
			
			if ( StData.eventMessageList.messageData[k].charactorID >= 0 ) backLogWindowCTRL.ChangeText(i*2, unitManager.GetCharactorName(StData.eventMessageList.messageData[k].charactorID));
			else
			{
				// A negative `charactorID` is not a unit. Its negated value selects a row of
				// `messagedataText`, and column `selectLanguage+1` gives the name.
				j = StData.eventMessageList.messageData[k].charactorID * -1;
				backLogWindowCTRL.ChangeText(i*2, GameCommon.GameData.messagedataText[j,StWork.selectLanguage+1]);
			}
			
			backLogWindowCTRL.ChangeText(i*2 + 1, StData.eventMessageList.messageData[k].message[StWork.selectLanguage]);
		}
		
		i = UISelect_cursolPos[animeIndex];
		
		// The position counter is 1-based. Example: count 10, page 0, row 2 shows "10" of "10";
		// each page step lowers the number by one.
		j = 1 + (count - nowPage - 3 + i) % 100;
		backLogWindowCTRL.ChangeText(8, j.ToString());
		backLogWindowCTRL.ChangeText(9, count.ToString());
		
		// Only the cursor row's voice-hint slot, 10+row, is written here. The hint text comes from
		// info message 162 for the current key type.
		if ( GetBackLogVoiceFilename(animeIndex) == string.Empty )	backLogWindowCTRL.ChangeText(10 + i, string.Empty);
		else
		{
			k = StWork.systemSaveData.config_KeyType;
			backLogWindowCTRL.ChangeText(10 + i, StData.infomationMessageData[162].messageText[StWork.selectLanguage, 1+k]);
		}
	}
	
	public void SetbackLogWindow()
	{
		backLogWindowOBJ.SetActive(true);
		backLogWindowCTRL.SetActiveObjectParts(0, false);
		backLogWindowCTRL.SetActiveObjectParts(1, false);
		
		// Sets up cursor group 17, hides parts 0 and 1, and draws the log before `SetCursolSelect`
		// is called.
		InitCursolSelect(17, 6, 3, 2, 0, 3, 0,1,3, 0, 1, 0, null, -1);
		SetCursolSENumber(17, StSound.SE_CURSOL_M);
		
		ChangeBackLog(17);
		
		SetCursolSelect(2, 17);
	}
	
	public void ClosebackLogWindow()
	{
		backLogWindowOBJ.SetActive(false);
		CloseInfomationBar();
	}
	
	public void SetStaffRoll()
	{
		staffRollOBJ.SetActive(true);
	}
	
	/// <summary>
	/// Returns the time of animation track 0, for the caller to poll until the roll ends.
	/// </summary>
	public float CheckStaffRollTimer()
	{
		return(staffRollCTRL.GetAnimationTime(0));
	}
	
	public void CloseStaffRoll()
	{
		staffRollOBJ.SetActive(false);
	}
	
	/// <summary>
	/// `select` picks the step. 0 clears text 1 and plays "In", 1 only sets text 1, 2 sets text 0
	/// and plays "Epilogue0", and 10 clears text 1 and plays "Out". Any other value only activates
	/// the object.
	/// </summary>
	public void SetEpilogueScreen(int select, string textdata1, string textdata2)
	{
		epilogueMessageOBJ.SetActive(true);
		
		switch(select)
		{
			case 0:
				epilogueMessageCTRL.ChangeText(1, string.Empty);
				epilogueMessageCTRL.ChangeAnimation(0, "In");
			break;
			
			case 1:
				epilogueMessageCTRL.ChangeText(1, textdata1);
			break;
			
			case 2:
				epilogueMessageCTRL.ChangeText(0, textdata1);
				epilogueMessageCTRL.ChangeAnimation(0, "Epilogue0");
			break;
			
			case 10:
				epilogueMessageCTRL.ChangeText(1, string.Empty);
				epilogueMessageCTRL.ChangeAnimation(0, "Out");
			break;
		}
	}
	
	public float CheckEpilogueScreenTimer()
	{
		return(epilogueMessageCTRL.GetAnimationTime(0));
	}
	
	public void CloseEpilogueScreen()
	{
		epilogueMessageOBJ.SetActive(false);
	}
	
	public void SetLangrisser2Select(int select)
	{
		// `config_ClassicMode` 0 or 2 uses `titleSelectorCTRL` and hides every part of
		// `titleSelectorUCTRL`; other values do the reverse. Part 2 of the chosen controller is
		// shown for this menu.
		if ( StWork.systemSaveData.config_ClassicMode == 0 || StWork.systemSaveData.config_ClassicMode == 2 )
		{
			titleSelectorCTRL.SetActiveObjectParts(0, false);
	        titleSelectorCTRL.SetActiveObjectParts(1, false);
	        titleSelectorCTRL.SetActiveObjectParts(2, true);
		
			titleSelectorUCTRL.SetActiveObjectParts(0, false);
			titleSelectorUCTRL.SetActiveObjectParts(1, false);
			titleSelectorUCTRL.SetActiveObjectParts(2, false);
		}
		else
		{
			titleSelectorCTRL.SetActiveObjectParts(0, false);
	        titleSelectorCTRL.SetActiveObjectParts(1, false);
	        titleSelectorCTRL.SetActiveObjectParts(2, false);
		
			titleSelectorUCTRL.SetActiveObjectParts(0, false);
			titleSelectorUCTRL.SetActiveObjectParts(1, false);
			titleSelectorUCTRL.SetActiveObjectParts(2, true);
		}
		
		// Cursor group 55 starts at `select` and is given the extra argument 8; the first-game
		// menu uses group 54 and 5.
		InitCursolSelect(55, 0, 3, select, 0, 3, 0,1,3, 0,1, 0, null, -1, 8);
		SetCursolSENumber(55, StSound.SE_CURSOL_L);
		SetCursolSelect(0, 55);
	}
	
	public void CloseLangrisser2Select()
	{
		// Restores part 0 of whichever title controller matches the current `config_ClassicMode`,
		// hiding the others.
		if ( StWork.systemSaveData.config_ClassicMode == 0 || StWork.systemSaveData.config_ClassicMode == 2 )
		{
			titleSelectorCTRL.SetActiveObjectParts(0, true);
			titleSelectorCTRL.SetActiveObjectParts(1, false);
	        titleSelectorCTRL.SetActiveObjectParts(2, false);
		
			titleSelectorUCTRL.SetActiveObjectParts(0, false);
			titleSelectorUCTRL.SetActiveObjectParts(1, false);
			titleSelectorUCTRL.SetActiveObjectParts(2, false);
		}
		else
		{
			titleSelectorCTRL.SetActiveObjectParts(0, false);
			titleSelectorCTRL.SetActiveObjectParts(1, false);
	        titleSelectorCTRL.SetActiveObjectParts(2, false);
		
			titleSelectorUCTRL.SetActiveObjectParts(0, true);
			titleSelectorUCTRL.SetActiveObjectParts(1, false);
			titleSelectorUCTRL.SetActiveObjectParts(2, false);
		}
		
		CloseInfomationBar();
	}
	
	public void SetLangrisser1Select(int select)
	{
		// Same split by `config_ClassicMode` as the second-game menu, but shows part 1 of the
		// chosen controller.
		if ( StWork.systemSaveData.config_ClassicMode == 0 || StWork.systemSaveData.config_ClassicMode == 2 )
		{
			titleSelectorCTRL.SetActiveObjectParts(0, false);
	        titleSelectorCTRL.SetActiveObjectParts(1, true);
	        titleSelectorCTRL.SetActiveObjectParts(2, false);
		
			titleSelectorUCTRL.SetActiveObjectParts(0, false);
			titleSelectorUCTRL.SetActiveObjectParts(1, false);
			titleSelectorUCTRL.SetActiveObjectParts(2, false);
		}
		else
		{
			titleSelectorCTRL.SetActiveObjectParts(0, false);
	        titleSelectorCTRL.SetActiveObjectParts(1, false);
	        titleSelectorCTRL.SetActiveObjectParts(2, false);
		
			titleSelectorUCTRL.SetActiveObjectParts(0, false);
			titleSelectorUCTRL.SetActiveObjectParts(1, true);
			titleSelectorUCTRL.SetActiveObjectParts(2, false);
		}
		
		InitCursolSelect(54, 0, 3, select, 0, 3, 1,1,3, 0,1, 0, null, -1, 5);	// 元は 58 (コンフィグのカーソル)。TitleMain は 54 を読む
		SetCursolSENumber(54, StSound.SE_CURSOL_L);

		SetCursolSelect(0, 54);
	}

	public void CloseLangrisser1Select()
	{
		if ( StWork.systemSaveData.config_ClassicMode == 0 || StWork.systemSaveData.config_ClassicMode == 2 )
		{
			titleSelectorCTRL.SetActiveObjectParts(0, true);
			titleSelectorCTRL.SetActiveObjectParts(1, false);
	        titleSelectorCTRL.SetActiveObjectParts(2, false);
		
			titleSelectorUCTRL.SetActiveObjectParts(0, false);
			titleSelectorUCTRL.SetActiveObjectParts(1, false);
			titleSelectorUCTRL.SetActiveObjectParts(2, false);
		}
		else
		{
			titleSelectorCTRL.SetActiveObjectParts(0, false);
			titleSelectorCTRL.SetActiveObjectParts(1, false);
	        titleSelectorCTRL.SetActiveObjectParts(2, false);
		
			titleSelectorUCTRL.SetActiveObjectParts(0, true);
			titleSelectorUCTRL.SetActiveObjectParts(1, false);
			titleSelectorUCTRL.SetActiveObjectParts(2, false);
		}
		CloseInfomationBar();
	}
}
