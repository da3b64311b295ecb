/*
 * Drives the between-mission screens: a numeric scenario or ending picker whose cursor value is
 * echoed as text, and the intermission main menu. SetInterMissionMain stores the cursor and can
 * reset the minimap and side panels. It then fills the menu from the scenarioInfoData record at
 * gameSystemWork.scenarioIndex, sets cursor group 20 over five entries and shows the info bar.
 * Story and enemy-info views are toggled by ChangeInterMissionStoryWindow and
 * SetInterMissionInfomation. CloseInterMissionMain hides the menu, closes the bar, drops sprites
 * and detaches MiniMapOBJ.
 */
using System.Collections.Generic;
using UnityEngine;
using GameCommon;

public partial class WindowManager : MonoBehaviour
{
	/// <summary>
	/// エンディング選択状態更新
	/// </summary>
	/// <param name="work"></param>
	public void ChangeEndingSelect( int work )
	{
		int cnt = UISelect_cursolPos[work];

		scenarioSelectCTRL.ChangeText( 0, cnt.ToString() );
		scenarioSelectCTRL.ChangeText( 1, "エンディング番号 : " + cnt );
	}

	/// <summary>
	/// シナリオ選択表示更新
	/// </summary>
	/// <param name="work"></param>
	public void ChangeScenarioSelect( int work )
	{
		// The raw cursor value is mapped through MakeScenarioInfoIndex to a record index, while
		// text 0 shows the raw value itself.
		int scenarioindex = MakeScenarioInfoIndex( UISelect_cursolPos[work] );

		scenarioSelectCTRL.ChangeText( 0, UISelect_cursolPos[work].ToString() );
		scenarioSelectCTRL.ChangeText( 1,  
			scenarioInfoData[scenarioindex].scenarioNumber + StData.gameSystemWordData[26].worddata[StWork.selectLanguage] + "\n" +
			scenarioInfoData[scenarioindex].scenarioName[StWork.selectLanguage] );
	}

	/// <summary>
	/// シナリオ選択
	/// </summary>
	public void SetScenarioSelect()
	{
		// The picker offers 61 values (0–60), or 100 values (0–99) when gameSelect is 2, on cursor
		// group 21.
		int cnt = 60;
		if( gameSystemWork.gameSelect == 2 )
		{
			cnt = 99;
		}

		scenarioSelectOBJ.SetActive( true );

		InitCursolSelect( 21 , 3 , cnt+1 , 0 , 0 , cnt+1 , 1 , 1 , 1 , 1 , 10 , 0 , null , -1 , 0 );
		SetCursolSENumber( 21 , StSound.SE_NUMBER_CHANGE );
		ChangeScenarioSelect( 21 );
	}

	// シナリオ選択終了
	public void CloseScenarioSelect()
	{
		scenarioSelectOBJ.SetActive( false );
	}



	/// <summary>
	/// 中間メニューストーリーウィンドウ切り替え
	/// </summary>
	/// <param name="flag">0=ストーリー,1=敵情報</param>
	public void ChangeInterMissionStoryWindow( int flag )
	{
		// Flag 0 shows parts 30–32 and hides 28; any other flag reverses this and opens info bar
		// entry 1001.
		if( flag == 0 )
		{
			mainMenuCTRL.SetActiveObjectParts( 30, true );
			mainMenuCTRL.SetActiveObjectParts( 31, true );
			mainMenuCTRL.SetActiveObjectParts( 32, true );
			mainMenuCTRL.SetActiveObjectParts( 28, false );
		}
		else
		{
			mainMenuCTRL.SetActiveObjectParts( 30, false );
			mainMenuCTRL.SetActiveObjectParts( 31, false );
			mainMenuCTRL.SetActiveObjectParts( 32, false );
			mainMenuCTRL.SetActiveObjectParts( 28, true );
			SetInfomationBar( 1001 , 0 );
		}
	}

	/// <summary>
	/// 中間メニュー左右表示状態切り替え
	/// </summary>
	/// <param name="LRflag"></param>
	public void ChangeInterMissionLeftRight( int LRflag )
	{
		// Activate
		if( LRflag == 0 )
		{
			// Both sides hide part 33.
			mainMenuCTRL.SetActiveObjectParts( 0, true );
			mainMenuCTRL.SetActiveObjectParts( 1, true );
			mainMenuCTRL.SetActiveObjectParts( 2, false );
			mainMenuCTRL.SetActiveObjectParts( 3, false );
			mainMenuCTRL.SetActiveObjectParts( 33, false );
		}
		else
		{
			mainMenuCTRL.SetActiveObjectParts( 0, false );
			mainMenuCTRL.SetActiveObjectParts( 1, false );
			mainMenuCTRL.SetActiveObjectParts( 2, true );
			mainMenuCTRL.SetActiveObjectParts( 3, true );
			mainMenuCTRL.SetActiveObjectParts( 33, false );
		}
	}
	
	/// <summary>
	/// 中間メニュー情報更新
	/// </summary>
	/// <param name="unitctrl"></param>
	public void ChangeInterMissionMain( List<UnitCTRL> unitctrl )
	{
		int i,j,k;
		int index = gameSystemWork.scenarioIndex;

		// Set Unit
		SetUnitList( unitctrl );
		
        // Story numbers 1–30 show the number with word 26, placed before the number for language 1
        // and after it otherwise; any other number shows word 27.
        if(scenarioInfoData[index].storyNumber >= 1 && scenarioInfoData[index].storyNumber <= 30)
        {
            if (StWork.selectLanguage == 1)
            {
                mainMenuCTRL.ChangeText(0, StData.gameSystemWordData[26].worddata[StWork.selectLanguage] + scenarioInfoData[index].storyNumber.ToString());
            }
            else
            {
                mainMenuCTRL.ChangeText(0, scenarioInfoData[index].storyNumber.ToString() + StData.gameSystemWordData[26].worddata[StWork.selectLanguage]);
            }
        }
        else
        {
            mainMenuCTRL.ChangeText(0, StData.gameSystemWordData[27].worddata[StWork.selectLanguage]);
        }

        if (StWork.selectLanguage == 1)
        {
            mainMenuCTRL.ChangeText(1, "　<cspace=2em>" + scenarioInfoData[index].scenarioName[StWork.selectLanguage] + "</cspace>");
        }
        else
        {
            mainMenuCTRL.ChangeText(1, scenarioInfoData[index].scenarioName[StWork.selectLanguage]);
        }
        mainMenuCTRL.ChangeText(2, scenarioInfoData[index].scenarioSummarySub[StWork.selectLanguage]);
		mainMenuCTRL.ChangeText(7, scenarioInfoData[index].scenarioSummary[StWork.selectLanguage]);
		mainMenuCTRL.ChangeText(6, scenarioInfoData[index].mapName[StWork.selectLanguage]);
		mainMenuCTRL.ChangeText(3, scenarioInfoData[index].playerName[StWork.selectLanguage]);
		mainMenuCTRL.ChangeText(4, scenarioInfoData[index].enemyName[StWork.selectLanguage]);
		mainMenuCTRL.ChangeText(5, scenarioInfoData[index].mapEnemyInfo[StWork.selectLanguage]);

		// All twelve player portrait parts (4–15) and enemy parts (16–27) are hidden first so only
		// this scenario's entries show.
		for( j=0;j<12;j++ )
		{
			mainMenuCTRL.SetActiveObjectParts( 4 + j, false );
			mainMenuCTRL.SetActiveObjectParts(16 + j, false);
		}

		// j counts only filled entries, so sprite images pack from 0, while the shown part stays
		// 4+i by list position. Example: entries 5, -1, 7 load images 0 and 1 and show parts 4 and
		// 6.
		for( j=0,i=0;i<12;i++ )
		{
			if( scenarioInfoData[index].playerCharactor[i] == -1 ){continue;}
			k = scenarioInfoData[index].playerCharactor[i];
			mainMenuCTRL.ChangeSpriteImageObject( j , Path_CharaBustUp + unitManager.GetCharactorFileName( k ) , 0 , "" );
			mainMenuCTRL.SetActiveObjectParts( 4 + i , true );
			j++;
		}

		for( j=0,i=0;i<12;i++ )
		{
			if( scenarioInfoData[index].enemyeCharactor[i] == -1 ){continue;}
			k = scenarioInfoData[index].enemyeCharactor[i];
			// In gameSelect 2, scenario 10, with scenario flag 1052 set, the first enemy slot
			// shows the character from entry 3 instead.
			if( i==0 && gameSystemWork.gameSelect == 2 && gameSystemWork.scenarioNumber == 10 && StWork.GetScenarioFlag(1052) != 0 )
			{
				k = scenarioInfoData[index].enemyeCharactor[3];
			}
			// Enemy sprites use images 12 and up.
			mainMenuCTRL.ChangeSpriteImageObject( 12 + j , Path_CharaBustUp + unitManager.GetCharactorFileName( k ) , 0 , "" );
			mainMenuCTRL.SetActiveObjectParts( 16 + i , true );
			j++;
		}
	}

	/// <summary>
	/// 中間メニュー右下ミニマップ
	/// </summary>
	public void SetInterMissionMiniMap()
	{
		// Only an existing minimap object is destroyed here, and the field is cleared; nothing new
		// is created.
		if (mainMenuMinimapOBJ != null)
		{
			GameObject.Destroy(mainMenuMinimapOBJ);
			mainMenuMinimapOBJ = null;
		}
	}

	/// <summary>
	/// 中間メニュー情報セット
	/// </summary>
	/// <param name="mode">0=ストーリー,1=敵情報</param>
	public void SetInterMissionInfomation( int mode )
	{
		if( mode == 0 )
		{
			// Mode 1 shifts the info bar entry by five, one step past the five cursor entries of
			// mode 0.
			SetInfomationBar( 20 , UISelect_cursolPos[20] ); 
		}
		else
		{
			SetInfomationBar( 20 , UISelect_cursolPos[20] + 5 ); 
		}
	}
	
	/// <summary>
	/// 中間メニュー設定
	/// </summary>
	public void SetInterMissionMain( int cursolpos , int flag , int mainWindowStatus , List<UnitCTRL> unitctrl )
	{
		// The cursor is stored before the menu is rebuilt and before cursor group 20 is set up
		// with it.
		UISelect_cursolPos[20] = cursolpos;
		if( flag == 1 )
		{
			SetInterMissionMiniMap();
			ChangeInterMissionLeftRight( 0 );
		}
		mainMenuOBJ.SetActive( true );
		ChangeInterMissionMain( unitctrl );

		InitCursolSelect( 20 , 0 , 5 , cursolpos , 0 , 5 , 1 , 1 , 5 , 0 , 1 , 0 , null , -1 , 0 );
		SetCursolSENumber( 20 , StSound.SE_CURSOL_L );
		SetCursolSelect( cursolpos , 20 );
		SetInterMissionInfomation( mainWindowStatus );
	}

	/// <summary>
	/// 中間メニュー終了
	/// </summary>
	public void CloseInterMissionMain()
	{
		mainMenuOBJ.SetActive( false );
		CloseInfomationBar();
		mainMenuCTRL.DeleteSpriteImageObject(-1);
		// MiniMapOBJ is detached from its parent with worldPositionStays false, so it keeps its
		// local transform values.
		MiniMapOBJ.transform.SetParent( null , false );
	}
}
