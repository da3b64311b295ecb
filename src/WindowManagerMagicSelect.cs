/*
 * Builds the battle magic UI: a four-entry command popup placed relative to a screen point, and a
 * ten-per-page magic list for selectedUnitCTRL. ChangeMagicSelectMenu reads the page, total and
 * magic ids from the UISelect arrays of a cursor group and marks rows by MP, level or summon
 * check. It fills the cursored spell's name and description and calls ChangeMagicPreview.
 * ChangeMagicPreview clears two 30×30 flag maps, marks cast reach and effect area around cell 6,6
 * and paints them on preview tile layers.
 */
using UnityEngine;
using GameCommon;

public partial class WindowManager : MonoBehaviour
{
	/// <summary>
	/// マジック実行コマンドの魔法選択カーソル更新
	/// </summary>
	public void SetMercenaryCommandCursol( int select )
	{
		// The entry equal to select plays "Idle1" and the other three play "Idle0".
		for( int i=0;i<4;i++ )
		{
			if( i == select )
			{
				mercenaryCommandCTRL.ChangeAnimation( i , "Idle1" );
			}
			else
			{
				mercenaryCommandCTRL.ChangeAnimation( i , "Idle0" );
			}
		}
	}

	/// <summary>
	/// マジック実行コマンド
	/// </summary>
	/// <param name="xpos"></param>
	/// <param name="ypos"></param>
	/// <param name="select"></param>
	public void SetMercenaryCommandMenu( float xpos , float ypos , int select , int offset )
	{
		float xw,yw;
		// Example: xpos 1000 and ypos -300 give xw 100 and yw 200. Since xw is at least 60 it
		// becomes -410, yw stays 200, and offset 2 lowers it by 144 to 56.
		xw = xpos - 900;
		yw = ypos + 500;
		if( xw >= 60 )
		{
			xw = xw - 510;
		}
		else
		{
			xw = xw + 290;
		}
		if( yw >= 20 ){}
		else
		{
			yw = yw + 200;
		}
		yw = yw - offset * 72;

		mercenaryCommandOBJ.transform.localPosition = new Vector3( xw,yw,0);
		mercenaryCommandOBJ.SetActive( true );
		SetMercenaryCommandCursol( select );
		int wkcnt;
		wkcnt = 4;
		// Cursor group 0 is set up over the four command entries, starting from select.
		InitCursolSelect( 0 , 1 , wkcnt , select , 0 , wkcnt , 1 , 1 , wkcnt , 0 , 1 , 0 , null , -1 , 0 );
		SetCursolSENumber( 0 , StSound.SE_CURSOL_S );
	}

	/// <summary>
	/// マジック実行コマンド終了
	/// </summary>
	public void CloseMercenaryCommandMenu()
	{
		mercenaryCommandOBJ.SetActive( false );
	}

	/// <summary>
	/// マジック魔法範囲プレビュー表示
	/// </summary>
	/// <param name="unitctrl"></param>
	public void ChangeMagicPreview( UnitCTRL unitctrl , MagicData selectedMagic )
	{
		int i,j,flag,range;
		int mx=30;
		int my=30;

		// Both maps are cleared on each call because MakeGridRangeToFlagMap writes into them.
		for(j=0;j<my;j++)
		{
			for(i=0;i<mx;i++)
			{
				magicmap1[j,i]=0;
				magicmap2[j,i]=0;
			}
		}

		flag = 0;
		// The cast reach is marked with range_MAX+1 and painted on layer 2 with tile 4.
		range = selectedMagic.range_MAX+1;
		unitManager.MakeGridRangeToFlagMap( 0 , 0 , flag , range , 6 , 6 , magicmap1 , 1 , null , null );
		magicTilePreviewCTRL.SetTileFromFlagMap( 2 , 4 , mx , my , magicmap1 , 1 );


		flag = 0;
		range = selectedMagic.effectRange;
		// Range type 0 passes 1 as the first argument, types 1 and 2 pass 0, and any other type
		// leaves magicmap2 empty.
		switch( selectedMagic.range_Type )
		{
			case 0:
				unitManager.MakeGridRangeToFlagMap( 1 , selectedMagic.range_Type , flag , range , 6 , 6 , magicmap2 , 1 , null , null );
				break;
			case 1:
				unitManager.MakeGridRangeToFlagMap( 0 , selectedMagic.range_Type , flag , range , 6 , 6 , magicmap2 , 1 , null , null );
				break;
			case 2:
				unitManager.MakeGridRangeToFlagMap( 0 , selectedMagic.range_Type , flag , range , 6 , 6 , magicmap2 , 1 , null , null );
				break;
		}
		// Magic with target 2 paints its area with tile 7; all others use tile 5.
		if( selectedMagic.target==2 )
		{	
			magicTilePreviewCTRL.SetTileFromFlagMap( 3 , 7 , mx , my , magicmap2 , 1 );
		}
		else
		{
			magicTilePreviewCTRL.SetTileFromFlagMap( 3 , 5 , mx , my , magicmap2 , 1 );
		}
	}

	/// <summary>
	/// マジック選択更新
	/// </summary>
	/// <param name="work"></param>
	public void ChangeMagicSelectMenu( int work )
	{
		int i,flag;
		int level,initmp,magiccnt,magictotal,pagemax,magicuselimit,showcurrentpage,showtotalpage;
		MagicData magicdata;

		UnitCTRL unitctrl = selectedUnitCTRL;
		level = unitctrl.GetLevel();
		initmp = unitctrl.GetMP();
		magictotal = UISelect_Total[work];
		// magiccnt is the list offset of the page, ten entries per page; pagemax is floored to 1
		// so the page count never shows 0.
		magiccnt = UISelect_page[work] * 10;
		pagemax = UISelect_pageMax[work];
		if( pagemax <= 0){pagemax = 1;}

		for( i=0;i<10;i++ )
		{
			// Rows past the total are blanked and their sprite animation is turned off.
			if( magiccnt+i >= magictotal )
			{
				magicSelectCTRL.ChangeText( 0+i , "" );
				magicSelectCTRL.ChangeText( 10+i , "" );
				magicSelectCTRL.SetActiveSpriteAnime( i, false );
			}
			else
			{
				magicdata = unitManager.GetMagicData( UISelect_ListData[work][magiccnt+i] );
				magicSelectCTRL.ChangeIconImages( 1+i , 2 , magicdata.category );
				flag = 0;
				// Category 9 magic runs the summon member check, and a nonzero result marks the
				// name like an under-level spell.
				if( magicdata.category == 9 )
				{
					flag = unitctrl.CheckSummonUnitMemberList();
				}

				magicuselimit = magicdata.MP;
				// Bit 128 of skill effect 16 halves the MP cost with a floor of 1, so MP 5 becomes
				// 2 and MP 1 becomes 1.
				if( ( unitctrl.GetSkillEffect( 16 ) & 128 ) != 0 )
				{
					magicuselimit = magicuselimit / 2;
					if( magicuselimit <= 0 ){ magicuselimit = 1; }
				}

				// A cost above the unit's current MP is wrapped in words 30 and 32.
				if( magicuselimit <= initmp )
				{
					magicSelectCTRL.ChangeText( 10+i , magicuselimit.ToString() );
				}
				else
				{
					magicSelectCTRL.ChangeText( 10+i , StData.gameSystemWordData[30].worddata[StWork.selectLanguage] + magicuselimit.ToString() + StData.gameSystemWordData[32].worddata[StWork.selectLanguage] );
				}

				if( magicdata.level <= level && flag == 0 )
				{
					magicSelectCTRL.ChangeText( 0+i , magicdata.name[StWork.selectLanguage] );
				}
				else
				{
					magicSelectCTRL.ChangeText( 0+i , StData.gameSystemWordData[30].worddata[StWork.selectLanguage] + magicdata.name[StWork.selectLanguage] + StData.gameSystemWordData[31].worddata[StWork.selectLanguage]);
				}

				magicSelectCTRL.SetActiveSpriteAnime( i, true );
				if( UISelect_cursolPos[work] == i )
				{
					magicSelectCTRL.ChangeAnimation( i , "Idle1" );
				}
				else
				{
					magicSelectCTRL.ChangeAnimation( i , "Idle0" );
				}
			}
		}

		magicSelectCTRL.ChangeText( 24 , unitctrl.GetMP().ToString() );
		magicSelectCTRL.ChangeText( 25 , unitctrl.GetMP_MAX(1).ToString() );
		magicSelectCTRL.ChangeMeter( 0 , unitctrl.GetMP_Per() );

		showcurrentpage = UISelect_page[work]+1;
		showtotalpage = pagemax;

		magicSelectCTRL.ChangeText( 20 , showcurrentpage.ToString( ) );
		magicSelectCTRL.ChangeText( 21 , showtotalpage.ToString( ) );

		// The detail pane uses the cursor row plus the page offset to pick the spell.
		if( magictotal >= 1 )
		{
			i = UISelect_cursolPos[work];
			magicdata = unitManager.GetMagicData( UISelect_ListData[work][magiccnt+i] );

			magicSelectCTRL.SetActiveObjectParts( 1 , true );
			if (StWork.selectLanguage == 1)
			{
				magicSelectCTRL.ChangeText(23, "<line-height=96%><size=80%>" + magicdata.description[StWork.selectLanguage] + "</size></line-height>");
			}
			else
			{
				magicSelectCTRL.ChangeText(23, magicdata.description[StWork.selectLanguage]);
			}
			ChangeMagicPreview( null , magicdata );
			magicTilePreviewOBJ.SetActive( true );

			string workstr;
			workstr = magicdata.name[StWork.selectLanguage];
			// When the spell's level exceeds the unit's, the required level is appended between
			// words 20 and 21.
			if( magicdata.level > level )
			{
				workstr = workstr + StData.gameSystemWordData[20].worddata[StWork.selectLanguage] + magicdata.level.ToString();
				workstr = workstr + StData.gameSystemWordData[21].worddata[StWork.selectLanguage];
			}

			if (StWork.selectLanguage == 1)
			{
				magicSelectCTRL.ChangeText(22, "<voffset=0.5em>" + workstr + "</voffset>");
			}
			else
			{
				magicSelectCTRL.ChangeText(22, workstr);
			}
		}
		else
		{
			// An empty list hides the preview part and shows dashes and word 22.
			magicSelectCTRL.SetActiveObjectParts( 1 , false );
			magicSelectCTRL.ChangeText( 22 , "－－－－－" );
			magicSelectCTRL.ChangeText( 23 , StData.gameSystemWordData[22].worddata[StWork.selectLanguage] );
		}
	}
}
