/*
 * Fills the class tree panel for the unit at cursor slot 46, using that character's tree list from
 * unitManager. SetClassTree finds the row of the unit's current class, opens the panel, sets up
 * cursor group 24 and calls ChangeClassTree. ChangeClassTree labels up to 14 nodes, draws link
 * lines from classTreeOpenList and then calls ChangeClassTreeSelect. ChangeClassTreeSelect refills
 * the detail pane through ChangeClassTreeInfomation and highlights the cursor node. The pane
 * compares the current class with the highlighted one and lists up to six gained mercenaries,
 * skills and magic. CheckClassTreeOpen's result drives masking: 0 hides details behind question
 * marks, and 3 counts as opened for line drawing.
 */
using System.Collections.Generic;
using UnityEngine;
using GameCommon;

public partial class WindowManager : MonoBehaviour
{
	/// <summary>
	/// クラスツリー説明文変更
	/// </summary>
	/// <param name="animeIndex"></param>
	/// <param name="mode">0=左側,1=右側</param>
	public void ChangeClassTreeInfomation( int animeIndex , int mode )
	{
		List<ClassTreeData> cltreelist;
		ClassData clsdata;
		ClassData clsdata2;
		MagicData mgdata;
		SkillData skidata;
		int ix;
		int iy,cnt;
		int i,j,k;
		int charanum;
		int classtab;
		int clstreenum;
		// Cursor slot 46 holds the index into unitList of the unit whose tree is shown; every
		// method in this panel reads it the same way.
		int sel = UISelect_cursolPos[46];

		// iy is the tree row under the animeIndex cursor and indexes cltreelist directly, so it
		// must stay below the list count.
		iy = UISelect_cursolPos[animeIndex];
		charanum = unitList[sel].GetCharactorDataNumber();
		cltreelist = unitManager.GetClassTreeList( charanum );
		cnt = cltreelist.Count;
		clstreenum = cltreelist[iy].classID;
		clsdata = unitManager.GetClassData( clstreenum );
		// clsdata2 is the unit's current class and clsdata the highlighted row's class; the stat
		// preview swaps the first for the second.
		clsdata2 = unitManager.GetClassData( unitList[sel].GetClassDataNumber() );
		classtab = unitList[sel].CheckClassTreeOpen( cltreelist[iy].classID );

		// These displayed stats, read with argument 1, are the baseline for both columns; the
		// highlighted column is derived from them rather than recomputed.
		int ix1 = unitList[sel].GetHP_MAXDisplay( 1 );
		int ix2 = unitList[sel].GetMP_MAX(1);
		int ix3 = unitList[sel].GetP_Attack(1);
		int ix4 = unitList[sel].GetP_Defense(1);
		int ix5 = unitList[sel].GetMoveRange(1);
		int ix6 = unitList[sel].GetCommandRange(1);

		// Pass 0 fills the current-class column and pass 1 the highlighted-class column; mode
		// picks which text block receives them (bases 31 and 40 for mode 0, 55 and 64 otherwise)
		// and which sprite and icon slots are used.
		for( i=0;i<2;i++ )
		{
			if( i == 0 )
			{
				string spstr = "ps_unit" + unitManager.GetCharactorSpriteFileName( charanum ) + "_" + unitManager.GetClassSpriteFileName( unitList[sel].GetClassDataNumber() ) + "_Control";
				if( mode == 0 )
				{
					classTreeCTRL.ChangeSpriteImageObject( 0, spstr, 2, "" );
					classTreeCTRL.SetActiveObjectParts( 77 , false );
					ix = 31;
					classTreeCTRL.ChangeIconImages( 4, 0, clsdata2.unitType );
				}
				else
				{
					classTreeCTRL.ChangeSpriteImageObject( 2, spstr, 2, "" );
					classTreeCTRL.SetActiveObjectParts( 79 , false );
					ix = 55;
					classTreeCTRL.ChangeIconImages( 12, 0, clsdata2.unitType );
				}
				classTreeCTRL.ChangeText( ix+0, clsdata2.name[StWork.selectLanguage] );
				// The current class column shows zero in the slot where the other column shows the
				// row's classPoint.
				classTreeCTRL.ChangeText( ix+1, "0" );
				// For language 1 the unit type word is wrapped in a TextMeshPro cspace tag to
				// widen its letter spacing; other languages get the plain word.
				if( StWork.selectLanguage == 1 )
				{
					classTreeCTRL.ChangeText( ix+2, "<cspace=2em>" + StData.gameSystemWordData[clsdata2.unitType].worddata[StWork.selectLanguage] + "</cspace>" );
				}
				else
				{
					classTreeCTRL.ChangeText( ix+2, StData.gameSystemWordData[clsdata2.unitType].worddata[StWork.selectLanguage] );
				}
				classTreeCTRL.ChangeText( ix+3, ix1.ToString() );
				classTreeCTRL.ChangeText( ix+4, ix2.ToString() );
				classTreeCTRL.ChangeText( ix+5, ix3.ToString() );
				classTreeCTRL.ChangeText( ix+6, ix4.ToString() );
				classTreeCTRL.ChangeText( ix+7, ix5.ToString() );
				classTreeCTRL.ChangeText( ix+8, ix6.ToString() );
			}
			else
			{
				string spstr = "ps_unit" + unitManager.GetCharactorSpriteFileName( charanum ) + "_" + unitManager.GetClassSpriteFileName( clstreenum ) + "_Control";
				if( mode == 0 )
				{
					classTreeCTRL.ChangeSpriteImageObject( 1, spstr, 2, "" );
					classTreeCTRL.SetActiveObjectParts( 78 , false );
					ix = 40;
				}
				else
				{
					classTreeCTRL.ChangeSpriteImageObject( 3, spstr, 2, "" );
					classTreeCTRL.SetActiveObjectParts( 80 , false );
					ix = 64;
				}

				// State 0 means locked: the icon gets type -1, and every field plus the shared
				// texts 28 and 29 are masked with question marks.
				if( classtab == 0 )
				{
					#region[未開放]
					if( mode == 0 )
					{
						classTreeCTRL.ChangeIconImages( 5, 0, -1 );
					}
					else
					{
						classTreeCTRL.ChangeIconImages( 13, 0, -1 );
					}
					classTreeCTRL.ChangeText( ix+0, "？？？" );
					classTreeCTRL.ChangeText( ix+1, "？" );
					classTreeCTRL.ChangeText( ix+2, "？？？" );
					classTreeCTRL.ChangeText( ix+3, "？？" );
					classTreeCTRL.ChangeText( ix+4, "？？" );
					classTreeCTRL.ChangeText( ix+5, "？？" );
					classTreeCTRL.ChangeText( ix+6, "？？" );
					classTreeCTRL.ChangeText( ix+7, "？？" );
					classTreeCTRL.ChangeText( ix+8, "？？" );
					classTreeCTRL.ChangeText( 28, "？？？？？" );
					classTreeCTRL.ChangeText( 29, "？？？" );
					#endregion
				}
				else
				{
					#region[解除済]
					if( mode == 0 )
					{
						classTreeCTRL.ChangeIconImages( 5, 0, clsdata.unitType );
					}
					else
					{
						classTreeCTRL.ChangeIconImages( 13, 0, clsdata.unitType );
					}
					classTreeCTRL.ChangeText( ix+0, clsdata.name[StWork.selectLanguage] );
					classTreeCTRL.ChangeText( ix+1, cltreelist[iy].classPoint.ToString() );
					if( StWork.selectLanguage == 1 )
					{
						classTreeCTRL.ChangeText( ix+2, "<cspace=2em>" + StData.gameSystemWordData[clsdata.unitType].worddata[StWork.selectLanguage] + "</cspace>" );
					}
					else
					{
						classTreeCTRL.ChangeText( ix+2, StData.gameSystemWordData[clsdata.unitType].worddata[StWork.selectLanguage] );
					}
					// For each of six stats, work1 is the current value and work2 swaps the old
					// class base for the new one. Example: HP 120, current class HP_MAX 100,
					// target HP_MAX 110 gives work2 130, which prints as word 28, then 130, then
					// word 32. The prefix is chosen before negatives clamp to 0, but the suffix is
					// only added if the clamped value still differs.
					for( j=0;j<6;j++ )
					{
						int work1=0,work2=0;
						switch( j )
						{
							case 0:
								work1 = ix1;
								work2 = ix1 - clsdata2.HP_MAX + clsdata.HP_MAX;
								break;
							case 1:
								work1 = ix2;
								work2 = ix2 - clsdata2.MP_MAX + clsdata.MP_MAX;
								break;
							case 2:
								work1 = ix3;
								work2 = ix3 - clsdata2.p_Attack + clsdata.p_Attack;
								break;
							case 3:
								work1 = ix4;
								work2 = ix4 - clsdata2.p_Defense + clsdata.p_Defense;
								break;
							case 4:
								work1 = ix5;
								work2 = ix5 - clsdata2.moveRange + clsdata.moveRange;
								break;
							case 5:
								work1 = ix6;
								work2 = ix6 - clsdata2.commandRange + clsdata.commandRange;
								break;
						}
						string workstr="";
						if( work1 != work2 )
						{
							if( work1 < work2 )
							{
								workstr = StData.gameSystemWordData[28].worddata[StWork.selectLanguage];
							}
							else
							{
								workstr = StData.gameSystemWordData[29].worddata[StWork.selectLanguage];
							}
						}
						if( work2 <= -1 ){work2=0;}
						workstr = workstr + work2.ToString();
						if( work1 != work2 )
						{
							workstr = workstr + StData.gameSystemWordData[32].worddata[StWork.selectLanguage];
						}
						classTreeCTRL.ChangeText( ix+3+j, workstr );
					}
					// Texts 28 and 29 are shared by both modes and show the highlighted class's
					// description and name.
					classTreeCTRL.ChangeText( 28, clsdata.description[StWork.selectLanguage] );
					classTreeCTRL.ChangeText( 29, clsdata.name[StWork.selectLanguage] );
					#endregion
				}
			}
		}

		// The gain list reuses the highlighted column's base, filling texts ix+9 through ix+14.
		if( mode == 0 )
		{
			ix = 40;
		}
		else
		{
			ix = 64;
		}
		// k counts filled gain slots across three loops, capped at six. Mercenaries fill first,
		// then skills, then magic, and each list is scanned over four entries, with -1 marking an
		// empty one. Example: 2 mercenaries, 3 skills and 2 magic fill slots 0–1, 2–4 and 5, and
		// the second magic is dropped.
		k=0;
		for( j=0;j<4;j++ )
		{
			if( k>=6 ){continue;}
			if( cltreelist[iy].mercenaryList[j] == -1 ){continue;}
			ClassData cdata = unitManager.GetClassData( cltreelist[iy].mercenaryList[j] );
			// On a locked row the entry name is masked and its icon type is -1, but the slot is
			// still made visible.
			if( classtab == 0 )
			{
				classTreeCTRL.ChangeText( ix+9+k, "？？？" );
				if( mode == 0 )
				{
					classTreeCTRL.ChangeIconImages( 6+k, 0, -1 );
				}
				else
				{
					classTreeCTRL.ChangeIconImages( 14+k, 0, -1 );
				}
			}
			else
			{
				classTreeCTRL.ChangeText( ix+9+k, cdata.name[StWork.selectLanguage] );
				if( mode == 0 )
				{
					classTreeCTRL.ChangeIconImages( 6+k, 0, cdata.unitType );
				}
				else
				{
					classTreeCTRL.ChangeIconImages( 14+k, 0, cdata.unitType );
				}
			}
			if( mode == 0 )
			{
				classTreeCTRL.SetActiveObjectParts( _CLASSTREE_PARTS_GAIN+k , true );
			}
			else
			{
				classTreeCTRL.SetActiveObjectParts( _CLASSTREE_PARTS_UNLOCKGAIN+k , true );
			}
			k++;
		}
		for( j=0;j<4;j++ )
		{
			if( k>=6 ){continue;}
			if( cltreelist[iy].skillList[j] == -1 ){continue;}
			skidata = unitManager.GetSkillData( cltreelist[iy].skillList[j] );

			if( classtab == 0 )
			{
				classTreeCTRL.ChangeText( ix+9+k, "？？？" );
				if( mode == 0 )
				{
					// The second argument of ChangeIconImages is 0 for class types, 3 for skills
					// and 2 for magic.
					classTreeCTRL.ChangeIconImages( 6+k, 3, -1 );
				}
				else
				{
					classTreeCTRL.ChangeIconImages( 14+k, 3, -1 );
				}
			}
			else
			{
				classTreeCTRL.ChangeText( ix+9+k, skidata.name[StWork.selectLanguage] );
				if( mode == 0 )
				{
					classTreeCTRL.ChangeIconImages( 6+k, 3, skidata.iconType );
				}
				else
				{
					classTreeCTRL.ChangeIconImages( 14+k, 3, skidata.iconType );
				}
			}
			if( mode == 0 )
			{
				classTreeCTRL.SetActiveObjectParts( _CLASSTREE_PARTS_GAIN+k , true );
			}
			else
			{
				classTreeCTRL.SetActiveObjectParts( _CLASSTREE_PARTS_UNLOCKGAIN+k , true );
			}
			k++;
		}
		for( j=0;j<4;j++ )
		{
			if( k>=6 ){continue;}
			if( cltreelist[iy].magicList[j] == -1 ){continue;}
			mgdata = unitManager.GetMagicData( cltreelist[iy].magicList[j] );
			if( classtab == 0 )
			{
				classTreeCTRL.ChangeText( ix+9+k, "？？？" );
				if( mode == 0 )
				{
					classTreeCTRL.ChangeIconImages( 6+k, 2, -1 );
				}
				else
				{
					classTreeCTRL.ChangeIconImages( 14+k, 2, -1 );
				}
			}
			else
			{
				classTreeCTRL.ChangeText( ix+9+k, mgdata.name[StWork.selectLanguage] );
				if( mode == 0 )
				{
					classTreeCTRL.ChangeIconImages( 6+k, 2, mgdata.category );
				}
				else
				{
					classTreeCTRL.ChangeIconImages( 14+k, 2, mgdata.category );
				}
			}
			if( mode == 0 )
			{
				classTreeCTRL.SetActiveObjectParts( _CLASSTREE_PARTS_GAIN+k , true );
			}
			else
			{
				classTreeCTRL.SetActiveObjectParts( _CLASSTREE_PARTS_UNLOCKGAIN+k , true );
			}
			k++;
		}
		// Unused slots from k to 5 are hidden so entries left over from a previously viewed row
		// disappear.
		for( j=k;j<6;j++ )
		{
			if( mode == 0 )
			{
				classTreeCTRL.SetActiveObjectParts( _CLASSTREE_PARTS_GAIN+j , false );
			}
			else
			{
				classTreeCTRL.SetActiveObjectParts( _CLASSTREE_PARTS_UNLOCKGAIN+j , false );
			}
		}

		// Only mode 0 writes text 79, from GetClassTreeElement for the row.
		if( mode == 0 )
		{
			i = unitList[sel].GetClassTreeElement( iy , 1 );
			classTreeCTRL.ChangeText( 79, i.ToString() );
		}
	}

	/// <summary>
	/// クラスツリー選択状態更新
	/// </summary>
	/// <param name="animeIndex"></param>
	public void ChangeClassTreeSelect( int animeIndex )
	{
		// The detail pane is always rebuilt in mode 0 before the node animations change.
		ChangeClassTreeInfomation(animeIndex,0);

		List<ClassTreeData> cltreelist;
		int j;
		int charanum;
		int sel = UISelect_cursolPos[46];
		int cnt,cnt2;

		cnt = UISelect_cursolPos[animeIndex];
		charanum = unitList[sel].GetCharactorDataNumber();
		cltreelist = unitManager.GetClassTreeList( charanum );
		cnt2 = cltreelist.Count;
		// Of 14 node slots, the cursor row gets "Sel" and the others "Idle0". Rows past the list,
		// or with a negative classID, are skipped and keep their current animation.
		for( j=0;j<14;j++ )
		{
			if( j>=cnt2 ){continue;}
			if( cltreelist[j].classID<=-1 ){continue;}
			if( j == cnt )
			{
				classTreeCTRL.ChangeAnimation( j , "Sel" );
			}
			else
			{
				classTreeCTRL.ChangeAnimation( j , "Idle0" );
			}
		}
	}

	/// <summary>
	/// クラスツリー表示
	/// </summary>
	/// <param name="animeIndex"></param>
	public void ChangeClassTree( int animeIndex )
	{
		List<ClassTreeData> cltreelist;
		ClassData clsdata;
		int i,j;
		int tabcheck;
		int tabchecktop,tabcheckleft,tabcheckright;
		int sel = UISelect_cursolPos[46];

		// Text 30 shows the unit's class points.
		classTreeCTRL.ChangeText( 30, unitList[sel].GetClassPoint().ToString() );

		int clsnum = unitList[sel].GetClassDataNumber();
		int charanum = unitList[sel].GetCharactorDataNumber();
		cltreelist = unitManager.GetClassTreeList( charanum );

		int cnt;
		int clstreenum;
		string workstr;
		cnt = cltreelist.Count;
		// Node j uses part 22+j as its container, text j for its name, text 14+j for its element
		// value, part 50+j (shown unless the state is 3) and part 36+j (shown only for the current
		// class).
		for( j=0;j<14;j++ )
		{
			if( j>=cnt )
			{
				classTreeCTRL.SetActiveObjectParts( 22+j, false );
			}
			else
			{
				if( cltreelist[j].classID<=-1 )
				{
					classTreeCTRL.SetActiveObjectParts( 22+j, false );
					continue;
				}
				clstreenum = cltreelist[j].classID;
				clsdata = unitManager.GetClassData( clstreenum );
				classTreeCTRL.SetActiveObjectParts( 22+j, true );

				tabcheck = unitList[sel].CheckClassTreeOpen( clstreenum );

				// This first name assignment is always overwritten by the branch below.
				workstr = clsdata.name[StWork.selectLanguage];
				if( tabcheck == 0 )
				{
					workstr = "<color=#444444>？？？</color>";
				}
				else
				{
					workstr = clsdata.name[StWork.selectLanguage];
				}
				classTreeCTRL.ChangeText( j, workstr );

				i = unitList[sel].GetClassTreeElement( j , 1 );
				if( tabcheck == 0 )
				{
					workstr = "<color=#444444>？</color>";
				}
				else
				{
					workstr = i.ToString();
				}
				classTreeCTRL.ChangeText( 14+j, workstr );


				if( tabcheck == 3 )
				{
					classTreeCTRL.SetActiveObjectParts( 50+j, false );
				}
				else
				{
					classTreeCTRL.SetActiveObjectParts( 50+j, true );
				}

				if( clstreenum == clsnum )
				{
					classTreeCTRL.SetActiveObjectParts( 36+j, true );
				}
				else
				{
					classTreeCTRL.SetActiveObjectParts( 36+j, false );
				}

			}
		}
		classTreeCTRL.SetActiveObjectParts( 81 , true );
		// Each of ten classTreeOpenList rows gives top, left and right tree row indices, with -1
		// for none. Each index that is not -1 is replaced by that row's open state before drawing.
		for( i=0;i<10;i++)
		{
			tabchecktop   = classTreeOpenList[i,0];
			tabcheckleft  = classTreeOpenList[i,1];
			tabcheckright = classTreeOpenList[i,2];

			if( tabchecktop!=-1 ){tabchecktop  = unitList[sel].CheckClassTreeOpen( cltreelist[tabchecktop].classID );}
			if( tabcheckleft!=-1 ){tabcheckleft  = unitList[sel].CheckClassTreeOpen( cltreelist[tabcheckleft].classID );}
			if( tabcheckright!=-1 ){tabcheckright = unitList[sel].CheckClassTreeOpen( cltreelist[tabcheckright].classID );}

			// Links 0–5 own three line parts in each of two sets, and all six are cleared first.
			// The _CLASSTREE_PARTS_LINE0TOP set is drawn when the top exists, and the i*3 set only
			// when the top and children are at state 3. Offset 2 means both children, and offsets
			// 0 and 1 mean left or right alone.
			if( i>=0 && i<=5 )
			{
				classTreeCTRL.SetActiveObjectParts( _CLASSTREE_PARTS_LINE0TOP+i*3, false );
				classTreeCTRL.SetActiveObjectParts( _CLASSTREE_PARTS_LINE0TOP+i*3+1, false );
				classTreeCTRL.SetActiveObjectParts( _CLASSTREE_PARTS_LINE0TOP+i*3+2, false );
				classTreeCTRL.SetActiveObjectParts( i*3, false );
				classTreeCTRL.SetActiveObjectParts( i*3+1, false );
				classTreeCTRL.SetActiveObjectParts( i*3+2, false );
				if( tabchecktop == -1 ){continue;}
				if( tabcheckleft!=-1 && tabcheckright!=-1 )
				{
					classTreeCTRL.SetActiveObjectParts( _CLASSTREE_PARTS_LINE0TOP+i*3+2, true );
				}
				else
				{
					if( tabcheckleft!=-1 )
					{
						classTreeCTRL.SetActiveObjectParts( _CLASSTREE_PARTS_LINE0TOP+i*3+0, true );
					}
					if( tabcheckright!=-1 )
					{
						classTreeCTRL.SetActiveObjectParts( _CLASSTREE_PARTS_LINE0TOP+i*3+1, true );
					}
				}
				if( tabchecktop!=3 ){continue;}
				if( tabcheckleft==3 && tabcheckright==3 )
				{
					classTreeCTRL.SetActiveObjectParts( i*3+2, true );
				}
				else
				{
					if( tabcheckleft==3 )
					{
						classTreeCTRL.SetActiveObjectParts( i*3+0, true );
					}
					if( tabcheckright==3 )
					{
						classTreeCTRL.SetActiveObjectParts( i*3+1, true );
					}
				}
			}
			else
			{
				// Links 6–9 use only their left entry and a single part, 18 to 21, shown when that
				// child is at state 3.
				if( tabcheckleft == 3  )
				{
					classTreeCTRL.SetActiveObjectParts( 18+i-6, true );
				}
				else
				{
					classTreeCTRL.SetActiveObjectParts( 18+i-6, false );
				}
			}
		}
		// The selection refresh runs last so the highlight and the detail pane match the freshly
		// drawn tree.
		ChangeClassTreeSelect( animeIndex );
	}

	/// <summary>
	/// クラスツリー設定
	/// </summary>
	public void SetClassTree()
	{
		List<ClassTreeData> cltreelist;
		int i;
		int work=0;
		int num;
		int ix;
		int sel = UISelect_cursolPos[46];
		int tsel = unitList[sel].GetClassDataNumber();
		cltreelist = unitManager.GetClassTreeList( unitList[sel].GetCharactorDataNumber() );
		num = cltreelist.Count;
		// The loop finds the row holding the unit's current class as the starting cursor value; if
		// none matches, work stays 0.
		for( i=0;i<num;i++ )
		{
			if( cltreelist[i].classID<=-1 )
			{
				continue;
			}
			if( cltreelist[i].classID != tsel )
			{
				continue;
			}
			work = i;
			break;
		}

		classTreeOBJ.SetActive( true );
		ix = 24;
		// Cursor group 24 covers the 14 node slots with work passed as its starting value, and
		// ChangeClassTree runs after it so it reads that group.
		InitCursolSelect( ix , 4 , 14 , work , 0, 14 , 1 , 1 , 1 , 1 , 1 , 0 , null , -1 , 0 );
		SetCursolSENumber( ix , StSound.SE_CURSOL_M );

		i = 1004;//クラスツリー
		SetInfomationBar( i , 0 );
		ChangeClassTree( ix );
	}

	/// <summary>
	/// クラスツリー終了
	/// </summary>
	public void CloseClassTree()
	{
		classTreeOBJ.SetActive( false );
		// Sprite images are dropped with argument -1 when the panel closes.
		classTreeCTRL.DeleteSpriteImageObject(-1);
		CloseInfomationBar();
	}

}
