/*
 * Opens, refreshes and closes the game's UI panels: the magic selection list, the commander menu
 * and commander picker, the commander status screen, the small unit info panel, the command window
 * and the minimap, and it forwards talk-window calls to talkWindowSmallCTRL. Menu openers register
 * a window number with InitCursolSelect and a cursor sound, then fill in texts, icons, meters and
 * parts through their panel controllers. The shared unitList and the UISelect_cursolPos array tie
 * the commander screens together: SetCommanderInfo assigns unitList and sets up window 46 before
 * ChangeCommanderInfo reads the cursor to choose a unit. Close methods deactivate the panel
 * objects and delete loaded sprite images.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Debug = UnityEngine.Debug;

//----------------
//　ウィンドウ管理クラス
public partial class WindowManager : MonoBehaviour {

	//魔法選択メニューを開く
	public void SetMagicSelectMenu(UnitCTRL unitctrl,int bgmode){
		List<int>		magicnumberlist;
		int				listcount, pagecount;
		int				pagenumber, cursolnumber;

		// The unit is kept in the shared selectedUnitCTRL field, and the magic list is read back
		// from that field.
		selectedUnitCTRL = unitctrl;
		//魔法一覧取得
		magicnumberlist = selectedUnitCTRL.GetMagicList();
		// Mode 0 reopens window 28 at the page and cursor it last had. Every other mode starts at
		// page 0, cursor 0.
		if(bgmode==0){
			pagenumber		= UISelect_page[28];
			cursolnumber	= UISelect_cursolPos[28];
		}else{
			pagenumber		= 0;
			cursolnumber	= 0;
		}
		listcount			= magicnumberlist.Count;
		// Rounds up to whole pages of 10. For example, 23 magics gives 23/10 = 2 with remainder 3,
		// so 3 pages; 20 gives exactly 2; an empty list gives 0.
		pagecount			= listcount/10;
		if((listcount%10)!=0){
			pagecount++;
		}
		// Window 28 has one column and ten rows per page, and it carries the magic number list as
		// its per-row values.
		InitCursolSelect(
			28,				    //ウインドウ番号
			1,				    //列数
			listcount,			//カーソル位置数
			cursolnumber,		//カーソル位置
			pagenumber,	        //ページ数
			10,				    //１ページ内のカーソル位置数
			pagecount,			//ページ数
			1,				    //ページ内１行当の列表示
			10,				    //ページ内の表示カーソル位置
			0,				    //カーソル種類（0:標準、1:２分割）
			1,				    //カーソルID
			0,				    //行動済みフラグ
			magicnumberlist,	//個別数値リスト
			-1,					//個別ウインドウID
			0					//入力切替フラグ（0:無効、1:有効）
		);
		//カーソルSET
		SetCursolSENumber(28,StSound.SE_CURSOL_S);
		//魔法メニュー
		if(bgmode==1 || bgmode==2){
			// Only modes 1 and 2 show part 0, each with its own info-bar message. Mode 0, or any
			// other value, hides that part and shows message 1010.
			magicSelectCTRL.SetActiveObjectParts(0,true);
			if(bgmode==1){
				//戦闘キャンセルメッセージ
				SetInfomationBar(1009,0);
			}else{
				//予約行動メッセージ
				SetInfomationBar(1015,0);
			}
		}else{
			magicSelectCTRL.SetActiveObjectParts(0,false);
			//魔法画面メッセージ
			SetInfomationBar(1010,0);
		}
		// The panel is made active before ChangeMagicSelectMenu is called for window 28.
		magicSelectOBJ.SetActive(true);
		ChangeMagicSelectMenu(28);
	}

	//魔法選択メニューを閉じる
	public void CloseMagicSelectMenu(){
		magicSelectOBJ.SetActive(false);
		// CloseCommanderInfo also closes the information bar, so the magic menu's message goes
		// away with it.
		CloseCommanderInfo();
		magicSelectCTRL.DeleteSpriteImageObject(-1);
		magicTilePreviewOBJ.SetActive(false);
	}

	//指揮官メニューを開く
	public void SetCommanderMenu(int cursol){
		commanderMenuOBJ.SetActive(true);
		// Window 23 is a single page of five cursor positions, with no per-row value list.
		InitCursolSelect(
			23,				//ウインドウ番号
			0,				//列数
			5,				//カーソル位置数
			cursol,			//カーソル位置
			0,	            //ページ数
			5,				//１ページ内のカーソル位置数
			1,				//ページ数
			1,				//ページ内１行当の列表示
			5,				//ページ内の表示カーソル位置
			0,				//カーソル種類（0:標準、1:２分割）
			1,				//カーソルID
			0,				//行動済みフラグ
			null,			//個別数値リスト
			-1,				//個別ウインドウID
			0				//入力切替フラグ（0:無効、1:有効）
		);
		//カーソルSET
		SetCursolSENumber(23,StSound.SE_CURSOL_M);
		// Puts the requested cursor into effect once the window has been initialised.
		SetCursolSelect(cursol,23);
	}

	//指揮官メニューを閉じる
	public void CloseCommanderMenu(){
		commanderMenuOBJ.SetActive(false);
		// Closes the commander info panel and the information bar along with the menu.
		CloseCommanderInfo();
	}

	//指揮官選択を更新する
	public void ChangeCommanderSelect(int animeIndex){
		int		index;
		int		count;
		int		cursol;

		count	= unitList.Count;
		cursol	= UISelect_cursolPos[animeIndex];

		// The list animation is picked by the unit count: with 3 units it plays "Count3".
		commanderListCTRL.ChangeAnimation(12,"Count"+count.ToString());
		for(index=0;index<count;index++){
			// Each unit has two sprite slots, 2*index and 2*index+1, and both get the same
			// character-select image.
			commanderListCTRL.ChangeSpriteImage(index*2,
				Path_CharaSelect+unitList[index].GetCharactorAnimeFileName()
			);
			commanderListCTRL.ChangeSpriteImage(index*2+1,
				Path_CharaSelect+unitList[index].GetCharactorAnimeFileName()
			);
			// Only the unit under the window's saved cursor plays "Sel". The rest play "Idle0".
			if(index==cursol){
				commanderListCTRL.ChangeAnimation(index,"Sel");
			}else{
				commanderListCTRL.ChangeAnimation(index,"Idle0");
			}
		}
		// The cursor must index a unit in unitList; a position past the end throws from the List
		// indexer.
		commanderListCTRL.ChangeText(0,unitList[cursol].GetCharactorName());
	}

	//指揮官選択を開く
	public void SetCommanderSelect(int animeIndex){
		commanderListOBJ.SetActive(true);
		ChangeCommanderSelect(animeIndex);
	}

	//指揮官選択を閉じる
	public void CloseCommanderSelect(){
		commanderListOBJ.SetActive(false);
	}

	//指揮官情報を更新	(common ... 0:出撃画面以外 1:出撃画面 unittmp ... テロップ画面用)
	public void ChangeCommanderInfo(int animeIndex, int mode=0){
		// Refreshing is skipped while the panel is hidden, so SetCommanderInfo must activate it
		// before calling this.
		if(commanderInformationOBJ.activeSelf==false){
			//非アクティブの場合処理を抜ける
			return;
		}

		int			data;
		int			basevalue, updownvalue;
		int			index;
		int			count, cursol;
		int			parentFlag, childFlag;
		int			point, maxpoint;

		float		a, b;

		string		str;

		GameCommon.SkillData	skillData;
		GameCommon.ItemData		magicData;

		// The window's saved cursor position is the index into the shared unitList.
		cursol		= UISelect_cursolPos[animeIndex];

		//ユニットCTRL取得
		UnitCTRL unitCTRL = unitList[cursol];

		//ユニット数取得
		count	= unitList.Count;
		if(UISelect_Total[animeIndex]<=1){
			count	= 1;
		}

		// Mode 1 passes -1 and 0 as the base-value arguments to the stat getters; any other mode
		// passes 0 and 1. The second value of each pair (value 1) is always requested with 1.
		parentFlag	= 0;
		childFlag	= 1;
		if(mode==1){
			parentFlag	= -1;
			childFlag	= 0;
		}
		
		//キャラクター名
		commanderInformationCTRL.DeleteSpriteImageObject(0);
		commanderInformationCTRL.ChangeSpriteImageObject(0,
			Path_UIStand+unitCTRL.GetCharactorAnimeFileName(),0,string.Empty);
		commanderInformationOBJ.SetActive(true);
		//クラス名取得
		commanderInformationCTRL.ChangeText(0,unitCTRL.GetCharactorName());
		
		commanderInformationCTRL.ChangeText(1,unitCTRL.GetClassName());
		//アイコンID取得
		data	= unitCTRL.GetUnitType();
		//クラスタイプ変更
		if(StWork.selectLanguage==1){
			//英語の場合[cspace]タグ使用
			commanderInformationCTRL.ChangeText(2,"<cspace=2em>"+StData.gameSystemWordData[data].worddata[StWork.selectLanguage]+"</cspace>");
		}else{
			commanderInformationCTRL.ChangeText(2,StData.gameSystemWordData[data].worddata[StWork.selectLanguage]);
		}
		// The unit type is used both as an index into the system word table and as the class icon
		// number.
		commanderInformationCTRL.ChangeIconImages(8,0,data);
		//コスト
		commanderInformationCTRL.ChangeText(3,unitCTRL.GetLevel().ToString());
		commanderInformationCTRL.ChangeText(43,unitCTRL.GetClassPoint().ToString());
		commanderInformationCTRL.ChangeText(41,unitCTRL.GetKillCount().ToString());
		commanderInformationCTRL.ChangeText(42,unitCTRL.GetWithdraw().ToString());

		//経験値
		point	= unitCTRL.GetExp();
		basevalue	= unitCTRL.GetLevelUpExp(0);
		updownvalue = unitCTRL.GetLevelUpExp(1);
		
		// The raw experience is shown, with negative values shown as 0.
		index	= point;
		if(index<=-1){
			index	= 0;
		}
		commanderInformationCTRL.ChangeText(4,index.ToString());

		// Progress into the current level is exp minus the level's base amount, clamped at 0.
		index	= point-basevalue;
		if(index<=-1){
			index	= 0;
		}
		commanderInformationCTRL.ChangeText(5,index.ToString());

		// Size of the current level's span, from the base amount to the next-level amount, clamped
		// at 0.
		index	= updownvalue-basevalue;
		if(index<=-1){
			index	= 0;
		}
		commanderInformationCTRL.ChangeText(6,index.ToString());
		
		// Works out the meter percentage as 100*b/a. Example: base 200, next 300, exp 250 gives a
		// = 10000 and b = 5000, so 100/(10000/5000) = 50. A span of zero or less sets both a and b
		// to 100, giving a full 100.
		a = (updownvalue -basevalue) *100f;
		b = (point		 -basevalue) *100f;
		if(a<=0.0f){
			a	= b = 100.0f;
        }
		maxpoint = (int)((100.0f)/(a/b));
		// Any progress above zero shows at least 1. Example: 1 out of a 1000 span gives 100/1000 =
		// 0.1, which truncates to 0 and is raised to 1. With zero progress, a/b is infinite and
		// the result is 0.
		if(b>0.0f && maxpoint<=0){
			maxpoint = 1;
		}
		commanderInformationCTRL.ChangeMeter(0,maxpoint);

        // There are 14 status rows. Base values go to texts 7 to 20 and change strings to texts 21
        // to 34. Rows 10 to 13 are command effects and get a "％" suffix.
        for (index = 0; index < 14; index++)
		{
			basevalue	= updownvalue=0;

			switch(index){
				case 0:		//HP_MAX
					// HP and MP get their base value with childFlag; the other stats use
					// parentFlag. Each compared value is fetched with argument 1.
					basevalue	= unitCTRL.GetHP_MAXDisplay(childFlag);
					updownvalue	= unitCTRL.GetHP_MAXDisplay(1);
					break;
				case 1:		//MP_MAX
					basevalue	= unitCTRL.GetMP_MAX(childFlag);
					updownvalue	= unitCTRL.GetMP_MAX(1);
					break;
				case 2:		//MOV
					basevalue	= unitCTRL.GetMoveRange(parentFlag);
					updownvalue	= unitCTRL.GetMoveRange(1);
					break;
				case 3:		//P_ATK
					basevalue	= unitCTRL.GetP_Attack(parentFlag);
					updownvalue	= unitCTRL.GetP_Attack(1);
					break;
				case 4:		//P_DEF
					basevalue	= unitCTRL.GetP_Defense(parentFlag);
					updownvalue	= unitCTRL.GetP_Defense(1);
					break;
				case 5:		//M_ATK
					basevalue	= unitCTRL.GetM_Attack(parentFlag);
					updownvalue	= unitCTRL.GetM_Attack(1);
					break;
				case 6:		//M_DEF
					basevalue	= unitCTRL.GetM_Defense(parentFlag);
					updownvalue	= unitCTRL.GetM_Defense(1);
					break;
				case 7:		//AGI
					basevalue	= unitCTRL.GetAgility(parentFlag);
					updownvalue	= unitCTRL.GetAgility(1);
					break;
				case 8:		//DEX
					basevalue	= unitCTRL.GetDexterity(parentFlag);
					updownvalue	= unitCTRL.GetDexterity(1);
					break;
				case 9:		//W_RANGE
					basevalue	= unitCTRL.GetCommandRange(parentFlag);
					updownvalue	= unitCTRL.GetCommandRange(1);
					break;
				case 10:		//W_RPOW
					// Each command effect kind, 0 to 3, is read once with 0 as the base value and
					// once with 1 as the compared value.
					basevalue	= unitCTRL.GetCommandEffect(0,0);
					updownvalue	= unitCTRL.GetCommandEffect(0,1);
					break;
				case 11:		//W_ATKSUP
					basevalue	= unitCTRL.GetCommandEffect(1,0);
					updownvalue	= unitCTRL.GetCommandEffect(1,1);
					break;
				case 12:		//W_HEAL
					basevalue	= unitCTRL.GetCommandEffect(2,0);
					updownvalue	= unitCTRL.GetCommandEffect(2,1);
					break;
				case 13:		//W_PREC
					basevalue	= unitCTRL.GetCommandEffect(3,0);
					updownvalue	= unitCTRL.GetCommandEffect(3,1);
					break;
			}
			if(index<10){
				commanderInformationCTRL.ChangeText(7+index,basevalue.ToString());
			}else{
				commanderInformationCTRL.ChangeText(7+index,basevalue.ToString()+"％");
			}
			// When the two values differ, parts 45+index and the status-after part for that row
			// are shown. The text is the up or down word, the compared value clamped at 0, and
			// word 32. Example: base 12, compared 15 gives word 28 + "15" + word 32.
			if(basevalue!=updownvalue){
				commanderInformationCTRL.SetActiveObjectParts(45+index,true);
				commanderInformationCTRL.SetActiveObjectParts(_COMMANDERINFO_PARTS_STATUSAFTER_TOP+index,true);
				
				if(basevalue<updownvalue){
					str	= StData.gameSystemWordData[28].worddata[StWork.selectLanguage];
				}else{
					str	= StData.gameSystemWordData[29].worddata[StWork.selectLanguage];
				}
				if(updownvalue<=-1){
					updownvalue	= 0;
				}
				str	= str+updownvalue.ToString()+StData.gameSystemWordData[32].worddata[StWork.selectLanguage];
				if(index<10){
					commanderInformationCTRL.ChangeText(21+index,str);
				}else{
					commanderInformationCTRL.ChangeText(21+index,str+"％");
				}
			}else{
				commanderInformationCTRL.SetActiveObjectParts(45+index,false);
				commanderInformationCTRL.SetActiveObjectParts(_COMMANDERINFO_PARTS_STATUSAFTER_TOP+index,false);
			}
		}

		//スキルチェンジ
		data	= unitCTRL.GetSkillSelect(0);
		// A negative skill number means the slot is empty. The icon is then cleared with -1 and
		// word 35 is shown.
		if(data>=0){
			skillData = unitManager.GetSkillData(data);
			commanderInformationCTRL.ChangeIconImages(2,3,skillData.iconType);
			commanderInformationCTRL.ChangeText(35,skillData.name[StWork.selectLanguage]);
		}else{
			commanderInformationCTRL.ChangeIconImages(2,3,-1);
			commanderInformationCTRL.ChangeText(35,StData.gameSystemWordData[35].worddata[StWork.selectLanguage]);//なし
		}
		data	= unitCTRL.GetSkillSelect(1);
		if(data>=0){
			skillData = unitManager.GetSkillData(data);
			commanderInformationCTRL.ChangeIconImages(3,3,skillData.iconType);
			commanderInformationCTRL.ChangeText(36,skillData.name[StWork.selectLanguage]);
		}else{
			commanderInformationCTRL.ChangeIconImages(3,3,-1);
			commanderInformationCTRL.ChangeText(36,StData.gameSystemWordData[35].worddata[StWork.selectLanguage]);//なし
		}

		//アイテムチェンジ
		commanderInformationCTRL.SetActiveObjectParts(39,false);
		// Three equipment slots fill icons 5 to 7 and texts 38 to 40. A negative item number is
		// shown the same way as an empty skill slot.
		for(index=0;index<3;index++){
			data	= unitCTRL.GetEquipItemNumber(index);
			if(data>=0){
				magicData = unitManager.GetItemData(data);
				commanderInformationCTRL.ChangeIconImages(5+index,1,magicData.slotType);
				commanderInformationCTRL.ChangeText(38+index,magicData.name[StWork.selectLanguage]);
			}else{
				commanderInformationCTRL.ChangeIconImages(5+index,1,-1);
				commanderInformationCTRL.ChangeText(38+index,StData.gameSystemWordData[35].worddata[StWork.selectLanguage]);//なし
			}
		}
		// Parts 0 and 40 are hidden after every refresh.
		commanderInformationCTRL.SetActiveObjectParts(0,false);
		commanderInformationCTRL.SetActiveObjectParts(40,false);
	}

	//指揮官情報を開く(23 commanderList 2 InformationBar)
	public void SetCommanderInfo(List<UnitCTRL> unitctrl, int charaindex, int flag, UnitCTRL unittmp=null){
		int		unitCount;
		int		commonFlag;

		// Without a single unit, the given list becomes unitList. Flag 0 limits the window to one
		// cursor position, so the cursor cannot move to other units.
		if(unittmp==null){
			unitList	= unitctrl;
			unitCount	= unitList.Count;
			commonFlag	= 0;
			if(flag==0){
				unitCount	= 1;
				//ステータス画面メッセージ
				SetInfomationBar(1014,0);
			}else{
				//指揮官メッセージ
				SetInfomationBar(1003,0);
			}

			//カーソル変更
			commanderInformationCTRL.SetActiveObjectParts(42,true);
			commanderInformationCTRL.SetActiveObjectParts(43,true);
			// Part 44 is shown only for units whose player type is 0.
			if(unitList[charaindex].GetPlayerType()==0){
				commanderInformationCTRL.SetActiveObjectParts(44,true);
			}else{
				commanderInformationCTRL.SetActiveObjectParts(44,false);
			}

		}else{
			// A single unit gets its own one-element list, which replaces unitList. commonFlag 1
			// makes ChangeCommanderInfo use its mode-1 flags, and the cursor parts 42 to 44 are
			// hidden.
			List<UnitCTRL>		newunitlist;

			//テロップ情報画面用
			newunitlist	= new List<UnitCTRL>();
			newunitlist.Add(unittmp);
			unitList	= newunitlist;
			unitCount	= 1;
			commonFlag	= 1;
			//カーソル変更
			commanderInformationCTRL.SetActiveObjectParts(42,false);
			commanderInformationCTRL.SetActiveObjectParts(43,false);
			commanderInformationCTRL.SetActiveObjectParts(44,false);
		}
		// The panel is activated before ChangeCommanderInfo, which returns without drawing while
		// the panel is inactive.
		commanderInformationOBJ.SetActive(true);
		// Window 46 uses cursor type 1 and lays out every position on one page.
		InitCursolSelect(
			46,				//ウインドウ番号
			16,				//列数
			unitCount,		//カーソル位置数
			charaindex,		//カーソル位置
			0,	            //ページ数
			unitCount,		//１ページ内のカーソル位置数
			1,				//ページ数
			unitCount,		//ページ内１行当の列表示
			1,				//ページ内の表示カーソル位置
			1,				//カーソル種類（0:標準、1:２分割）
			1,				//カーソルID
			0,				//行動済みフラグ
			null,			//個別数値リスト
			-1,				//個別ウインドウID
			0				//入力切替フラグ（0:無効、1:有効）
		);
		//カーソルSE
		SetCursolSENumber(46,StSound.SE_CURSOL_L);
		//指揮官情報更新
		ChangeCommanderInfo(46,commonFlag);
	}

	//指揮官情報を閉じる
	public void CloseCommanderInfo(){
		// Hides the panel, deletes its sprite images and closes the information bar. The magic and
		// commander menu close paths both go through here.
		commanderInformationOBJ.SetActive(false);
		commanderInformationCTRL.DeleteSpriteImageObject(-1);
		CloseInfomationBar();
	}

	//ユニット簡易情報(direction 0:右/1:左)
	public void SetUnitSimpleInfo(UnitCTRL unitctrl, int direction)
	{
		int				partsindex;
		int				unitcategory;
		int				unitcolor;

		int				index, data;
		int				basevalue, updownvalue;
		int				side;

		int				BASE_TOP, BASE_L0_MP, BASE_HP_METER;
		int				BASE_INFO, BASE_BG0, BASE_BG1;

		string			str;

		int[]			tmpMagicEffectIconData;
		
		//ユニットカテゴリーと所属カラーを取得する
		unitcategory	= unitctrl.GetUnitCategory();
		unitcolor		= unitctrl.GetUnitColor();

		//unit Type	unitcategory
		if(unitcategory==0){
			BASE_HP_METER	= 0;
			BASE_INFO		= 0;
			BASE_BG0		= 0;
			BASE_TOP		= 0;
			BASE_L0_MP		= 0;
			BASE_BG1		= 0;
		}else{
			BASE_HP_METER	= 2;
			BASE_INFO		= 13;
			BASE_BG0		= 1;
			BASE_TOP		= 1;
			BASE_L0_MP		= 3;
			BASE_BG1		= 0;
		}
		side	= 0;

		//本体カラー
		switch(unitcolor){
		case 0:
			if(direction==0 || direction==1){		//右or左判定
				BASE_BG1		+=4;
				side			= 0;
			}else{
				BASE_HP_METER	+=4;
				BASE_INFO		+=26;
				BASE_BG0		+=2;
				BASE_TOP		+=2;
				BASE_BG1		+=5;
				BASE_L0_MP		+=6;
				side			= 1;
			}
			break;

		case 1:
			BASE_L0_MP		+=2;
			if(direction==0 || direction==1){	//右or左判定
				BASE_BG1		+=4;
				side			= 0;
			}else{
				BASE_HP_METER	+=4;
				BASE_INFO		+=26;
				BASE_BG0		+=2;
				BASE_TOP		+=2;
				BASE_BG1		+=5;
				BASE_L0_MP		+=6;
				side			= 1;
			}
			break;

		case 2:
			BASE_L0_MP		+=1;
			if(direction==1){
				BASE_BG1		+=4;
				side			= 0;
			}else{
				BASE_HP_METER	+=4;
				BASE_INFO		+=26;
				BASE_BG0		+=2;
				BASE_TOP		+=2;
				BASE_BG1		+=5;
				BASE_L0_MP		+=6;
				side			= 1;
			}
			break;

		case 3:
			BASE_L0_MP		+=1;
			if(direction==1){
				BASE_BG1		+=4;
				side			= 0;
			}else{
				BASE_HP_METER	+=4;
				BASE_INFO		+=26;
				BASE_BG0		+=2;
				BASE_TOP		+=2;
				BASE_BG1		+=5;
				BASE_L0_MP		+=6;
				side			= 1;
			}
			break;
		}

		//魔法効果アイコンを配列に入れる
		tmpMagicEffectIconData	= unitctrl.MakeMagicEffectIconList();
		// The nine magic-effect icon slots start at 10 on side 0 or 28 on side 1, plus 9 for a
		// category other than 0. Example: category 1 on side 1 uses parts 37 to 45.
		if(side==0){
			index = 10;
		}else{
			index = 28;
		}
		if(unitcategory!=0){
			index += 9;
		}
		//魔法効果アイコン処理
		for(partsindex=0;partsindex<9;partsindex++){
			// Any value of -1 or below is passed as -1. The list is read for indexes 0 to 8, so it
			// must hold at least nine entries.
			if(tmpMagicEffectIconData[partsindex]<=-1){
				unitInformationCTRL.ChangeIconImages(index+partsindex,4,-1);
			}else{
				unitInformationCTRL.ChangeIconImages(index+partsindex,4,tmpMagicEffectIconData[partsindex]);
			}
		}

		//パーツON
		unitInformationCTRL.SetActiveObjectParts(BASE_TOP,true);
		// Only parts are switched on here, so SetUnitSimpleInfo_PartsClose must run first to clear
		// any parts left on from the other side or category.
		unitInformationCTRL.SetActiveObjectParts(4+BASE_L0_MP,true);
  
		//HPゲージ
		unitInformationCTRL.ChangeMeter(
			BASE_HP_METER,
			unitctrl.GetHP_Per()	//HPゲージ計算
		);

		//HP
		unitInformationCTRL.ChangeText(2+BASE_INFO,unitctrl.GetHPDisplay().ToString());
		unitInformationCTRL.ChangeText(3+BASE_INFO,unitctrl.GetHP_MAXDisplay(1).ToString());

		//職名
		unitInformationCTRL.ChangeText(6+BASE_INFO,unitctrl.GetClassName());

		//移動力
		unitInformationCTRL.ChangeText(8+BASE_INFO,unitctrl.GetMoveRange(1).ToString());

		//ステータス
		if(side==0){
			// The change-marker parts are at 26 for side 0 or 30 for side 1, plus 2 for a category
			// other than 0. Physical attack uses index and defence uses index+1.
			index = 26;
		}else{
			index = 30;
		}
		if(unitcategory!=0){
			index+=2;
		}

		//物理攻撃
		basevalue	= unitctrl.GetP_Attack(0);
		updownvalue = unitctrl.GetP_Attack(1);
		// When the current value equals the base value, the marker is hidden and the change text
		// is blanked. Otherwise it shows the up or down word and the current value, clamped at 0.
		if(basevalue==updownvalue){
			unitInformationCTRL.SetActiveObjectParts(index,false);
			unitInformationCTRL.ChangeText(11+BASE_INFO,string.Empty);
		}else{
			if(basevalue<updownvalue){
				str	= StData.gameSystemWordData[28].worddata[StWork.selectLanguage];//↑
			}else{
				str	= StData.gameSystemWordData[29].worddata[StWork.selectLanguage];//↓
			}
			if(updownvalue<=-1){
				updownvalue	= 0;
			}
			str	= str+updownvalue.ToString()+StData.gameSystemWordData[32].worddata[StWork.selectLanguage];
			unitInformationCTRL.SetActiveObjectParts(index,true);
			unitInformationCTRL.ChangeText(11+BASE_INFO,str);
		}
		unitInformationCTRL.ChangeText(9+BASE_INFO,basevalue.ToString());

		//物理防御
		basevalue	= unitctrl.GetP_Defense(0);
		updownvalue = unitctrl.GetP_Defense(1);
		if(basevalue==updownvalue){
			unitInformationCTRL.SetActiveObjectParts(index+1,false);
			unitInformationCTRL.ChangeText(12+BASE_INFO,string.Empty);
		}else{
			if(basevalue<updownvalue){
				str	= StData.gameSystemWordData[28].worddata[StWork.selectLanguage];//↑
			}else{
				str	= StData.gameSystemWordData[29].worddata[StWork.selectLanguage];//↓
			}
			if(updownvalue<=-1){
				updownvalue	= 0;
			}
			str	= str+updownvalue.ToString()+StData.gameSystemWordData[32].worddata[StWork.selectLanguage];
			unitInformationCTRL.SetActiveObjectParts(index+1,true);
			unitInformationCTRL.ChangeText(12+BASE_INFO,str);
		}
		unitInformationCTRL.ChangeText(10+BASE_INFO,basevalue.ToString());

		// Category 1 hides the five magic parts 16+side*5 to 20+side*5. Any other category shows
		// them, along with level, name, MP and the MP meter.
		if(unitcategory!=1){
			//使用可能魔法
			unitInformationCTRL.SetActiveObjectParts(16+side*5+0,true);
			unitInformationCTRL.SetActiveObjectParts(16+side*5+1,true);
			unitInformationCTRL.SetActiveObjectParts(16+side*5+2,true);
			unitInformationCTRL.SetActiveObjectParts(16+side*5+3,true);
			unitInformationCTRL.SetActiveObjectParts(16+side*5+4,true);
			unitInformationCTRL.ChangeText(1+BASE_INFO,unitctrl.GetLevel().ToString());
			unitInformationCTRL.ChangeText(0+BASE_INFO,unitctrl.GetCharactorName());
			unitInformationCTRL.ChangeText(4+BASE_INFO,unitctrl.GetMP().ToString());
			unitInformationCTRL.ChangeText(5+BASE_INFO,unitctrl.GetMP_MAX(1).ToString());
			unitInformationCTRL.ChangeMeter(
				BASE_HP_METER+1,
				unitctrl.GetMP_Per()	//MPゲージ計算
			);
		}else{
			//使用可能魔法
			unitInformationCTRL.SetActiveObjectParts(16+side*5+0,false);
			unitInformationCTRL.SetActiveObjectParts(16+side*5+1,false);
			unitInformationCTRL.SetActiveObjectParts(16+side*5+2,false);
			unitInformationCTRL.SetActiveObjectParts(16+side*5+3,false);
			unitInformationCTRL.SetActiveObjectParts(16+side*5+4,false);
		}
		//キャラ顔画像
		if(unitcategory!=0){

			//クラスアイコン
			if(side==0){
				unitInformationCTRL.ChangeIconImages(7,0,unitctrl.GetUnitType());
			}else{
				unitInformationCTRL.ChangeIconImages(9,0,unitctrl.GetUnitType());
			}

			//SD画像
			str	= Path_CharaSD
				+ unitctrl.GetCharactorAnimeFileName()
				+ "_" + unitctrl.GetCharactorAnimeFileName();
			unitInformationCTRL.ChangeSpriteImageList(BASE_BG0,str,0);

			//同行者
			index	= unitctrl.GetUnitParent();
			if(index>=0){
				str	= unitManager.GetUnitCTRL(index).GetCharactorName();
				unitInformationCTRL.ChangeText(BASE_INFO,str+StData.gameSystemWordData[36].worddata[StWork.selectLanguage]);
				str	= unitManager.GetUnitCTRL(index).GetCharactorAnimeFileName();
				unitInformationCTRL.ChangeSpriteImageObject(BASE_BG1,Path_CharaFace+str,0,string.Empty);
			}
		}else{
			//クラスアイコン
			if(side==0){
				unitInformationCTRL.ChangeIconImages(6,0,unitctrl.GetUnitType());
			}else{
				unitInformationCTRL.ChangeIconImages(8,0,unitctrl.GetUnitType());
			}

			//建造物顔画像
			unitInformationCTRL.ChangeSpriteImageObject(BASE_BG0,
				Path_CharaBustUp+unitctrl.GetCharactorAnimeFileName(),0,string.Empty
			);	
		}

		data		= unitctrl.GetUnitType();
		//クラスタイプ変更
		if(StWork.selectLanguage==1){
			//英語の場合[cspace]タグ使用
			unitInformationCTRL.ChangeText(7+BASE_INFO,"<cspace=2em>"+StData.gameSystemWordData[data].worddata[StWork.selectLanguage]+"</cspace>");
		}else{
			unitInformationCTRL.ChangeText(7+BASE_INFO,StData.gameSystemWordData[data].worddata[StWork.selectLanguage]);
		}
	}

	//ユニット簡易情報(パーツのクローズ)
	public void SetUnitSimpleInfo_PartsClose(){
		// Hides every part from 0 to 15 so each open starts from a blank panel.
		unitInformationCTRL.SetActiveObjectParts(0,false);	//エリア
		unitInformationCTRL.SetActiveObjectParts(4,false);	//魔法MPエリア

		unitInformationCTRL.SetActiveObjectParts(6,false);	//ゲージプレート

		unitInformationCTRL.SetActiveObjectParts(5,false);	//MPエリア
		unitInformationCTRL.SetActiveObjectParts(2,false);	//能力値エリア
		unitInformationCTRL.SetActiveObjectParts(10,false);	//ステータスエリア
		unitInformationCTRL.SetActiveObjectParts(12,false);	//同行者顔絵エリア

		unitInformationCTRL.SetActiveObjectParts(11,false);	//ユニット情報エリア
		unitInformationCTRL.SetActiveObjectParts(1,false);	//レベル表示エリア

		unitInformationCTRL.SetActiveObjectParts(7,false);	//パーツ1
		unitInformationCTRL.SetActiveObjectParts(9,false);  //クラスアイコン
		unitInformationCTRL.SetActiveObjectParts(8,false);	//顔グラ
		unitInformationCTRL.SetActiveObjectParts(3,false);	//ユニット情報

		unitInformationCTRL.SetActiveObjectParts(13,false);	//ダメージエフェクト
		unitInformationCTRL.SetActiveObjectParts(15,false);	//パーツ2
		unitInformationCTRL.SetActiveObjectParts(14,false);	//背景
	}

	//ユニット簡易情報を開く(フィールド)
	public void SetUnitInfoMenu_FieldInfo(UnitCTRL unitctrl){
		// Order matters: clear the parts, activate the panel, then fill it.
		SetUnitSimpleInfo_PartsClose();			//パーツクローズ
		unitInformationOBJ.SetActive(true);
		SetUnitSimpleInfo(unitctrl,0);
	}

	//ユニット簡易情報を開く(戦闘開始)
	public void SetUnitInfoMenu_BattleInfo(UnitCTRL unitctrlA, UnitCTRL unitctrlB){
		SetUnitSimpleInfo_PartsClose();			//パーツクローズ
		unitInformationOBJ.SetActive(true);
		// Both units are drawn with direction 0, so each unit's colour decides which side it
		// takes.
		SetUnitSimpleInfo(unitctrlA,0);
		SetUnitSimpleInfo(unitctrlB,0);
	}

	//ユニット簡易情報を開く(配置交換時)
	public void SetUnitInfoMenu_SwapInfo(UnitCTRL unitctrlA, UnitCTRL unitctrlB){
		SetUnitSimpleInfo_PartsClose();			//パーツクローズ
		unitInformationOBJ.SetActive(true);
		// Direction 1 always gives side 0 and direction 2 always gives side 1, so the two units
		// always land on opposite sides.
		SetUnitSimpleInfo(unitctrlA,1);
		SetUnitSimpleInfo(unitctrlB,2);
	}

	//ユニット簡易情報を閉じる
	public void CloseUnitInfo(){
		unitInformationOBJ.SetActive(false);
		unitInformationCTRL.DeleteSpriteImageObject(-1);
	}

	//会話ウインドウを呼び出す
	public int SetMessageWindow(int category,int scenarioNumber,int playNumber,int fadeFlag){
		// Passes all arguments to talkWindowSmallCTRL and returns its result unchanged. The
		// message-window methods below forward the same way.
		return(talkWindowSmallCTRL.SetMessageWindow(category,scenarioNumber,playNumber,fadeFlag));
	}

	//メッセージ送り設定
	public int ToggleMessageWindowSkipMode(){
		return(talkWindowSmallCTRL.ToggleMessageWindowSkipMode());
	}

	//メッセージ送り設定(ウインドウ初期化中の再設定)
	public void ReSetMessageWindowSkipMode(){
		talkWindowSmallCTRL.ReSetMessageWindowSkipMode();
	}

	//会話ウインドウをリセットする
	public void ResetMessageWindow(){
		talkWindowSmallCTRL.ResetMessageWindow();
	}

	//会話ウインドウのアニメーション指定
	public void SetMessageWindowActive(int data){
		talkWindowSmallCTRL.SetMessageWindowActive(data);
	}

	//会話ウインドウの状態取得
	public int GetMessageWindowState(){
		return(talkWindowSmallCTRL.GetMessageWindowState());
	}

	//会話ウインドウの状態設定
	public void SetMessageWindowState(int state){
		talkWindowSmallCTRL.SetMessageWindowState(state);
	}

	//会話ウインドウの文字位置を取得する(カーソル用)
	public int GetMessageCursolPosX(){
		return(talkWindowSmallCTRL.GetMessageCursolPosX());
	}

	//会話ウインドウの文字位置を取得する(カーソル用)
	public int GetMessageCursolPosY(){
		return(talkWindowSmallCTRL.GetMessageCursolPosY());
	}

	//コマンド表示
	public void SetCommandWindow(float xpos,float ypos, int data, int cursol, UnitCTRL unittmp){
		int		side, total, count, index;
		float	x, y;

		// Moves the position by -900 in x and +500 in y. Positions with x at 60 or more use side 0
		// and move 300 left; the rest use side 1 and move 60 right. A y below 20 is raised by 200.
		// Example: (1200, -100) gives x = 300, so side 0, and lands at (0, 400).
		x	= xpos-900.0f;
		y	= ypos+500.0f;
		if(x>=60.0f){
			side	= 0;//右
			x		-= 300.0f;
		}else{
			side	= 1;//左
			x		+= 60.0f;
		}
		if(y<20.0f){
			y		+= 200.0f;
		}
		unitCommandOBJ.transform.localPosition = new Vector3(x,y,0);

		// The key type picks the message column 1+index, with 0 for keys and 1 for pad.
		index	= StWork.systemSaveData.config_KeyType;//0=キー/1=パッド

		// Bit 3 of data turns on a caption that names the unit's command type (word 70+type). Side
		// 0 uses part 0 and texts 0 and 1; side 1 uses part 1 and texts 2 and 3. For language 1
		// the caption is shrunk to 80%.
		if( (data & (1 << 3)) != 0){
			count	= unittmp.GetCommandType();
			if(side==0){
				unitCommandCTRL.SetActiveObjectParts(0,true);
				unitCommandCTRL.SetActiveObjectParts(1,false);
				unitCommandCTRL.ChangeText(0,StData.infomationMessageData[173].messageText[StWork.selectLanguage,1+index]);
				if(StWork.selectLanguage==1){
					unitCommandCTRL.ChangeText(1,"   <size=80%>"+StData.gameSystemWordData[70+count].worddata[StWork.selectLanguage]+"</size>");
					unitCommandCTRL.SetActiveObjectParts(2,false);
					unitCommandCTRL.SetActiveObjectParts(3,true);
				}else{
					unitCommandCTRL.ChangeText(1,StData.gameSystemWordData[70+count].worddata[StWork.selectLanguage]);
					unitCommandCTRL.SetActiveObjectParts(2,true);
					unitCommandCTRL.SetActiveObjectParts(3,false);
				}
			}else{
				unitCommandCTRL.SetActiveObjectParts(0,false);
				unitCommandCTRL.SetActiveObjectParts(1,true);
				unitCommandCTRL.ChangeText(2,StData.infomationMessageData[173].messageText[StWork.selectLanguage,1+index]);
				if(StWork.selectLanguage==1){
					unitCommandCTRL.ChangeText(3,"   <size=80%>"+StData.gameSystemWordData[70+count].worddata[StWork.selectLanguage]+"</size>");
					unitCommandCTRL.SetActiveObjectParts(4,false);
					unitCommandCTRL.SetActiveObjectParts(5,true);
				}else{
					unitCommandCTRL.ChangeText(3,StData.gameSystemWordData[70+count].worddata[StWork.selectLanguage]);
					unitCommandCTRL.SetActiveObjectParts(4,false);
					unitCommandCTRL.SetActiveObjectParts(5,true);
				}
			}
		}else{
			unitCommandCTRL.SetActiveObjectParts(0,false);
			unitCommandCTRL.SetActiveObjectParts(1,false);
		}

		// Counts the set bits among bits 0 to 5. Example: data 43 (binary 101011) gives 4
		// commands.
		count=0;
		for(index=0;index<6;index++){
			if( ((data >> index) & 1) == 0 ){
				continue;
			}
			count++;
		}
		unitCommandOBJ.SetActive(true);

		total	= 0;
		// Enabled commands are packed into consecutive slots by SwapAnimationParent. The cursor is
		// matched against this packed position, not the bit number. Example: data 43 with cursor 2
		// selects the bit-3 command.
		for(index=0;index<6;index++){
			if( ((data >> index) & 1) == 0 ){
				unitCommandCTRL.SetActiveSpriteAnime(index,false);
			}else{
				unitCommandCTRL.SetActiveSpriteAnime(index,true);
				//アニメーション指定
				unitCommandCTRL.SwapAnimationParent(index,total);
				if(total==cursol){
					 unitCommandCTRL.ChangeAnimation(index,"Idle1");
					 unitCommandCTRL.ChangeAnimation(index,"Sel");
				}else{
					unitCommandCTRL.ChangeAnimation(index,"Idle0");
				}
				total++;
			}
		}
		//カーソル更新
		InitCursolSelect(
			1,				//ウインドウ番号
			0,				//列数
			count,			//カーソル位置数
			cursol,			//カーソル位置
			0,	            //ページ数
			count,			//１ページ内のカーソル位置数
			1,				//ページ数
			1,				//ページ内１行当の列表示
			count,			//ページ内の表示カーソル位置
			0,				//カーソル種類（0:標準、1:２分割）
			1,				//カーソルID
			data,			//行動済みフラグ
			null,			//個別数値リスト
			-1,				//個別ウインドウID
			0				//入力切替フラグ（0:無効、1:有効）
		);
		//カーソルSET
		SetCursolSENumber(1,StSound.SE_CURSOL_M);
	}

	//コマンドウインドウSET
	public void SetCommandWindowActive(bool flag){
		unitCommandOBJ.SetActive(flag);
	}

	//コマンドウインドウのアニメーション状態を取得
	public bool GetCommandWindowAnimeStatus(){
		// Always returns false, whatever the window is doing.
		return(false);
	}

	//ミニマップ用ユニット情報を登録する
	public void SetMiniMapUnitList(GameCommon.ScenarioUnitList[] scenarioUnitList){
		int		i, j, x, y, callnumber;
		int		page,teamnumber;

		Texture2D	tex;
		// Fully transparent colour, used to erase the 30x30 minimap texture.
		Color		ma = new Color(0f, 0f, 0f, 0f);

		tex		= MiniMapCTRL.MapTex;

		for(y=0;y<30;y++){
			for(x=0;x<30;x++){tex.SetPixel(x, y, ma);}
		}
		//マップにチップを配置
		teamnumber	= scenarioUnitList.Length;
		for(i=0;i<teamnumber;i++){
			// Only entries for the current scenario number are drawn.
			if(scenarioUnitList[i].scenarioNumber!=gameSystemWork.scenarioNumber){
				continue;
			}
			callnumber	= scenarioUnitList[i].callNumber;
			// Kept call numbers are 10, 500 and 200 to 499. Example: 350 is drawn and 150 is
			// skipped.
			if(	callnumber !=  10 &&
				callnumber != 500 &&
				(callnumber < 200 || callnumber > 299) &&
				(callnumber < 300 || callnumber > 399) &&
				(callnumber < 400 || callnumber > 499)){
				continue;
			}
			x	= scenarioUnitList[i].posX;
			y	= scenarioUnitList[i].posY;
			// Positions outside the 30x30 grid are skipped rather than written.
			if(x<0 || y<0 || x>=30 || y>=30){
				continue;
			}
			// Players 0, 5, 7 and 8 share colour 0, and players 2, 3, 4 and 6 share colour 2. Any
			// other value, such as 1, keeps its own colour index.
			page	= scenarioUnitList[i].player;
			if(page==0 || page==5 || page==7 || page==8){
				page	= 0;
			}
			if(page==2 || page==3 || page==4 || page==6){
				page	= 2;
			}
			// Unity textures count rows from the bottom, so y is flipped: y=0 is drawn on row 29.
			tex.SetPixel(x, 30-1-y, p[page]);			//上下反転

			// Each of the six mercenary slots is drawn in colour page+4, but only when it lies on
			// the grid and its chara, class and direction ids are all 0 or more.
			for(j=0;j<6;j++){
				x	= scenarioUnitList[i].mercenaryPosX[j];
				y	= scenarioUnitList[i].mercenaryPosY[j];
				if(x<0 || y<0 || x>=30 || y>=30){
					continue;
				}
				if(scenarioUnitList[i].mercenarycharaID[j]<=-1){
					continue;
				}
				if(scenarioUnitList[i].mercenaryclassID[j]<=-1){
					continue;
				}
				if(scenarioUnitList[i].mercenarydirection[j]<=-1){
					continue;
				}
				tex.SetPixel(x, 30-1-y, p[page+4]);				//上下反転
			}
		}
		// The transform is reset, then the minimap is reparented with worldPositionStays false so
		// the zero position and unit scale are kept as local values under the found Map node.
		MiniMapOBJ.transform.localPosition	= new Vector3(0f, 0f, 0f);
		MiniMapOBJ.transform.localScale		= new Vector3(1f, 1f, 1f);
		GameObject	minimapInfo	= minimapInfomationOBJ.transform.Find("MapInfo/Map/Map").gameObject;
		MiniMapOBJ.transform.SetParent(minimapInfo.transform, false);
		MiniMapOBJ.SetActive(true);

		//マップ情報
		page	= gameSystemWork.scenarioIndex;
		// The map name is always taken from entry 0 of mapName, whatever the selected language.
		minimapInfomationCTRL.ChangeText(0,scenarioInfoData[page].mapName[0]);
		minimapInfomationCTRL.SetActiveObjectParts(0,true);
		minimapInfomationCTRL.SetActiveObjectParts(1,true);
		minimapInfomationCTRL.SetActiveObjectParts(2,true);
		minimapInfomationCTRL.SetActiveObjectParts(3,true);
		minimapInfomationCTRL.SetActiveObjectParts(4,true);
		minimapInfomationCTRL.SetActiveObjectParts(5,true);
		minimapInfomationCTRL.SetActiveObjectParts(6,true);
		minimapInfomationCTRL.SetActiveObjectParts(7,false);

		minimapInfomationOBJ.SetActive(true);

		//マップ情報欄メッセージ
		SetInfomationBar(1000,0);
		MiniMapPaint	= 2;
		// Apply uploads the SetPixel changes; without it none of the edits above would show.
		tex.Apply();
	}
}
