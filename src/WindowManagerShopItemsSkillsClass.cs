/*
 * Builds the item shop, the equipment item list, the skill list and the class-tree cursor of
 * WindowManager by writing into the text, icon and part slots of their controllers. Lists are
 * paged ten rows at a time. Each Set* method works out the page count, sets up a cursor slot with
 * InitCursolSelect, shows the panel and then calls its Change* method. The Change* method reads
 * the list, page and cursor back from the shared UISelect_* arrays and redraws.
 * UISelect_cursolPos[46] holds the selected unit, and [47] and [48] hold the item slot and skill
 * slot. For the highlighted entry, each list previews stats as the current value minus what is now
 * equipped plus the candidate's bonus, clamped at zero and coloured with word-table entries 28, 29
 * and 32.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public partial class WindowManager : MonoBehaviour
{
    //アイテムショップ関係の処理______________________________________________________________________________________________
    public void ChangeItemShop(int animeIndex, int infoselect = -1)//アイテムショップの画像を更新
    {
        // Fills one page of the shop: ten rows of icon, name, stock, owned count and price. For
        // the highlighted row it also fills the description, a stat label and, for up to twelve
        // units, the current and would-be value of that stat. animeIndex picks the UISelect slot
        // that supplies the list, total, page and cursor. An infoselect of -1 defers the choice of
        // stat to GetItemShopInfoIndex.
        GameCommon.ItemData tItem;
        GameCommon.ItemData tItem2;

        List<int> itemnumlist;
        int i,num,total,page,fc,fc2,fc3,cw,fc4,m,k,unitnum,unitcount;

        // When unitnum is non-zero, rows with no stock or a zero price are greyed further down.
        unitnum = UISelect_UnitIndex[animeIndex];
        // Text 80 shows the current money on every refresh, so it stays in step after a purchase
        // or sale.
        itemShopCTRL.ChangeText(80, gameSystemWork.money.ToString());
        itemnumlist = UISelect_ListData[animeIndex];
        total = UISelect_Total[animeIndex];
        // page becomes the list index of the first row: page 2 gives 20, so the rows show entries
        // 20 to 29.
        page = UISelect_page[animeIndex] * 10;
        for (i = 0; i < 10; i++)
        {
            // Rows past the end of the list are blanked and their icon animation stopped; a last
            // page holding 3 items shows 7 empty rows.
            if(page + i >= total)
            {
                itemShopCTRL.ChangeText(i, string.Empty);
                itemShopCTRL.SetActiveSpriteAnime(i, false);
            }
            else
            {
                tItem = unitManager.GetItemData(itemnumlist[page + i]);
                itemShopCTRL.ChangeIconImages(i, 1, tItem.slotType);
                itemShopCTRL.SetActiveSpriteAnime(i, true);

                // Text 10+i is stock only. The equipped count is then added for text 20+i, so
                // stock 2 with 1 equipped shows 2 and 3.
                num = unitManager.GetItemStock(itemnumlist[page + i]);
                itemShopCTRL.ChangeText(10 + i, num.ToString());

                num += unitManager.GetItemEquip(itemnumlist[page + i]);
                itemShopCTRL.ChangeText(20 + i, num.ToString());

                num = tItem.price;
                // Only positive prices are scaled, as a percentage with truncating integer
                // division: price 150 at rate 80 gives 12000/100 = 120, and price 1 at rate 50
                // gives 0. UISelect_cursolPos[31] equal to 0 picks buyRate; any other value picks
                // sellRate.
                if (num >= 1)
                {
                    if (UISelect_cursolPos[31] == 0)
                    {
                        num = num * itemShopData.buyRate / 100;
                    }
                    else
                    {
                        num = num * itemShopData.sellRate / 100;
                    }
                }
                // Negative results display as 0. This same num is the zero-price test in the
                // greying check below.
                if (num <= 0)
                {
                    num = 0;
                }
                itemShopCTRL.ChangeText(30 + i, num.ToString());
                string sp = tItem.name[StWork.selectLanguage];
                // The name is wrapped in a grey TextMeshPro colour tag only when unitnum is
                // non-zero and either the stock is empty or the computed price is 0.
                if (unitnum != 0)
                {
                    if (unitManager.GetItemStock(itemnumlist[page + i]) <= 0 || num <= 0)
                    {
                        sp = "<color=#888888>" + tItem.name[StWork.selectLanguage] + "</color>";
                    }
                }
                itemShopCTRL.ChangeText(i, sp);

                // Only the row under the cursor (0 to 9 within the page) fills the detail panels,
                // so the unit comparison below runs at most once per refresh.
                if (UISelect_cursolPos[animeIndex] == i)
                {
                    //アイテムの説明を表示する、なおこちらは数値を計算しなくてOK
                    if(StWork.selectLanguage == 1)
                    {
                        // For language 1 the name is raised half an em and the description shrunk
                        // to 80% with tighter line height using TextMeshPro rich text. Other
                        // languages get plain text.
                        itemShopCTRL.ChangeText(78, "<voffset=0.5em>" + tItem.name[StWork.selectLanguage] + "</voffset>");
                        itemShopCTRL.ChangeText(79, "<line-height=96%><size=80%>" + tItem.description[StWork.selectLanguage] + "</size></line-height>");
                    }
                    else 
                    {
                        itemShopCTRL.ChangeText(78, tItem.name[StWork.selectLanguage]);
                        itemShopCTRL.ChangeText(79, tItem.description[StWork.selectLanguage]);
                    }

                     //選んだアイテムによって変える情報
                    fc = 0; fc2 = 0;
                    // infoselect is resolved only once the highlighted row is reached; the default
                    // -1 asks GetItemShopInfoIndex.
                    if (infoselect == -1)
                    {
                        infoselect = GetItemShopInfoIndex(animeIndex);
                    }
                    // Maps infoselect 0 to 13 onto fc, the stat compared for each unit: 0 to 8 are
                    // unit stats and 9 to 13 are command stats. Any other value leaves fc at 0, so
                    // HP is compared.
                    switch (infoselect)
                    {
                        //装備
                        case 0://キャラステータス
                            fc2 = tItem.HP;
                            fc = 0;
                            break;
                        case 1:
                            fc2 = tItem.MP;
                            fc = 1;
                            break;
                        case 2:
                            fc2 = tItem.unitAT;
                            fc = 2;
                            break;
                        case 3:
                            fc2 = tItem.unitDF;
                            fc = 3;
                            break;
                        case 4:
                            fc2 = tItem.agility;
                            fc = 4;
                            break;
                        case 5:
                            fc2 = tItem.dexterity;
                            fc = 5;
                            break;
                        case 6:
                            fc2 = tItem.unitMAT;
                            fc = 6;
                            break;
                        case 7:
                            fc2 = tItem.unitMDF;
                            fc = 7;
                            break;
                        case 8:
                            fc2 = tItem.move;
                            fc = 8;
                            break;
                        case 9://カリスマステータス
                            fc2 = tItem.commandRange;
                            fc = 9;
                            break;
                        case 10:
                            fc2 = tItem.commandAT;
                            fc = 10;
                            break;
                        case 11:
                            fc2 = tItem.commandDF;
                            fc = 11;
                            break;
                        case 12:
                            fc2 = tItem.commandMAT;
                            fc = 12;
                            break;
                        case 13:
                            fc2 = tItem.commandMDF;
                            fc = 13;
                            break;                            
                    }

                    //項目名の作成
                    itemShopCTRL.ChangeText(81, StData.gameSystemWordData[40 + fc].worddata[StWork.selectLanguage]);

                    // The label in text 81 is word-table entry 40+fc, so entries 40 to 53 must
                    // follow the same order as this switch. The panel has twelve unit rows; units
                    // past the twelfth are not drawn, and rows past unitcount are hidden.
                    unitcount = unitList.Count;
                    for (k = 0; k < 12; k++)
                    {
                        if (k >= unitcount)
                        {
                            //キャラ名表示部分
                            itemShopCTRL.SetActiveObjectParts(10 + k, false);
                        }
                        else
                        {
                            // For a shown unit, part 10+k (name) and part 22+k (change row) are
                            // turned on and part 34+k is turned off.
                            itemShopCTRL.SetActiveObjectParts(10 + k, true);

                            //装備変化項目
                            itemShopCTRL.SetActiveObjectParts(22 + k, true);
                            //装備数値表示の更新
                            itemShopCTRL.SetActiveObjectParts(34 + k, false);

                            // Looks up what the unit wears in the shop item's slot type; a
                            // negative number means nothing is equipped. If it is this very item,
                            // the name gets word-table entry 37 as a prefix.
                            num = unitList[k].GetEquipItemNumber(tItem.slotType);
                            sp = string.Empty;
                            if (itemnumlist[page + i] == num)
                            {
                                sp = StData.gameSystemWordData[37].worddata[StWork.selectLanguage];
                            }
                            itemShopCTRL.ChangeText(40 + k, sp + unitList[k].GetCharactorName());

                            //装備してるアイテムの情報を取得
                            tItem2 = null;
                            // tItem2 stays null for an empty slot, and fc4 then remains 0, so the
                            // preview becomes the current value plus the shop item's bonus.
                            if (num >= 0) { tItem2 = unitManager.GetItemData(num); }
                            fc4 = 0; fc3 = 0; cw = 0;
                            // cw is the unit's current value, fc3 the shop item's bonus and fc4
                            // the bonus of the item it would replace. Cases 10 to 13 map to
                            // GetCommandEffect indexes 0 to 3.
                            switch (fc)
                            {
                                //装備
                                case 0:
                                    cw = unitList[k].GetHP_MAXDisplay(1);
                                    fc3 = tItem.HP;
                                    if (tItem2 != null) { fc4 = tItem2.HP; }
                                    break;
                                case 1:
                                    cw = unitList[k].GetMP_MAX(1);
                                    fc3 = tItem.MP;
                                    if (tItem2 != null) { fc4 = tItem2.MP; }
                                    break;
                                case 2:
                                    cw = unitList[k].GetP_Attack(1);
                                    fc3 = tItem.unitAT;
                                    if (tItem2 != null) { fc4 = tItem2.unitAT; }
                                    break;
                                case 3:
                                    cw = unitList[k].GetP_Defense(1);
                                    fc3 = tItem.unitDF;
                                    if (tItem2 != null) { fc4 = tItem2.unitDF; }
                                    break;
                                case 4:
                                    cw = unitList[k].GetAgility(1);
                                    fc3 = tItem.agility;
                                    if (tItem2 != null) { fc4 = tItem2.agility; }
                                    break;
                                case 5:
                                    cw = unitList[k].GetDexterity(1);
                                    fc3 = tItem.dexterity;
                                    if (tItem2 != null) { fc4 = tItem2.dexterity; }
                                    break;
                                case 6:
                                    cw = unitList[k].GetM_Attack(1);
                                    fc3 = tItem.unitMAT;
                                    if (tItem2 != null) { fc4 = tItem2.unitMAT; }
                                    break;
                                case 7:
                                    cw = unitList[k].GetM_Defense(1);
                                    fc3 = tItem.unitMDF;
                                    if (tItem2 != null) { fc4 = tItem2.unitMDF; }
                                    break;
                                case 8:
                                    cw = unitList[k].GetMoveRange(1);
                                    fc3 = tItem.move;
                                    if (tItem2 != null) { fc4 = tItem2.move; }
                                    break;
                                case 9://カリスマステータス
                                    cw = unitList[k].GetCommandRange(1);
                                    fc3 = tItem.commandRange;
                                    if (tItem2 != null) { fc4 = tItem2.commandRange; }
                                    break;
                                case 10:
                                    cw = unitList[k].GetCommandEffect(0, 1);
                                    fc3 = tItem.commandAT;
                                    if (tItem2 != null) { fc4 = tItem2.commandAT; }
                                    break;
                                case 11:
                                    cw = unitList[k].GetCommandEffect(1, 1);
                                    fc3 = tItem.commandDF;
                                    if (tItem2 != null) { fc4 = tItem2.commandDF; }
                                    break;
                                case 12:
                                    cw = unitList[k].GetCommandEffect(2, 1);
                                    fc3 = tItem.commandMAT;
                                    if (tItem2 != null) { fc4 = tItem2.commandMAT; }
                                    break;
                                case 13:
                                    cw = unitList[k].GetCommandEffect(3, 1);
                                    fc3 = tItem.commandMDF;
                                    if (tItem2 != null) { fc4 = tItem2.commandMDF; }
                                    break;
                            }
                            //数値を格納
                            itemShopCTRL.ChangeText(52 + k, cw.ToString());
                            //増減値計算
                            m = cw - fc4 + fc3;
                            // m is the preview: current value minus the equipped bonus plus the
                            // shop item's bonus, clamped at 0. Example: attack 50 with a +10 item
                            // worn and a +15 row item gives 50 - 10 + 15 = 55. If the unit already
                            // wears this item, fc3 equals fc4 and m equals cw.
                            if (m <= -1) { m = 0; }
                            //増減による色変化
                            if (cw != m)
                            {
                                // A higher preview is opened with entry 28 and a lower one with
                                // entry 29; both are closed by entry 32. An unchanged value is
                                // written plain, so 55 becomes entry 28 + "55" + entry 32.
                                if (cw < m)
                                {
                                    sp = StData.gameSystemWordData[28].worddata[StWork.selectLanguage];//プラス値色変化
                                }
                                else
                                {
                                    sp = StData.gameSystemWordData[29].worddata[StWork.selectLanguage];//マイナス値色変化
                                }
                                sp += m.ToString();
                                sp += StData.gameSystemWordData[32].worddata[StWork.selectLanguage];//差分値色変化の終わり
                            }
                            else
                            {
                                sp = m.ToString();
                            }
                            // The preview goes to text 64+k, next to the current value already
                            // written to text 52+k.
                            itemShopCTRL.ChangeText(64 + k, sp);
                        }
                    }
                }
            }
        }
        // UISelect_page is zero-based, so one is added for display; the page count goes to text
        // 77.
        itemShopCTRL.ChangeText(_ITEMSHOP_TEXT_PAGE, (UISelect_page[animeIndex] + 1).ToString());
        itemShopCTRL.ChangeText(77, UISelect_pageMax[animeIndex].ToString());
    }
    /// <summary>
    /// Opens the shop on cursor slot 30 with itemlist. Per the branch comments below, flag 0 is
    /// purchase and any other value is sale. Flag 2 also keeps the previous cursor and page where
    /// they are still in range.
    /// </summary>
    public void SetItemShop(List<int> itemlist, int flag)//アイテムショップ画像の描画準備
    {
        int cp, total, fx, num;

        total = itemlist.Count;
        cp = 0;fx = 0;
        // Ceiling division into pages of ten: 23 items give 2 + 1 = 3 pages, and 20 items give
        // exactly 2.
        int pagenumber = total / 10;
        if (total % 10 != 0)
        {
            pagenumber++;//合計が10で割り切れなかった時、ページ数を＋１する
        }
        // Flag 2 reopens after the list has changed. It keeps slot 30's old page and row unless
        // the list index (page*10 + row) is now past the end, and in that case it jumps to the
        // last entry. Example: page 1 row 9 is index 19; if the list shrinks to 19 items, the
        // cursor moves to page 1 row 19%10-1 = 8.
        if (flag == 2)//足りなくなったかの判定を行い、カーソルを調整する
        {
            cp = UISelect_cursolPos[30];
            fx = UISelect_page[30];
            num = fx * 10;
            num += cp;
            if (num >= total)
            {
                fx = pagenumber - 1;
                cp = total % 10 - 1;
                // When the total is a multiple of ten, total%10-1 is -1, so the last entry is row
                // 9 of the last page: 20 items give page 1 row 9.
                if (cp <= -1)
                {
                    cp = 9;
                }
            }
        }
        // ChangeItemShop below reads the list, total, page and cursor from the UISelect arrays at
        // index 30, so this setup must run before it. cp and fx are 0 unless flag 2 changed them.
        InitCursolSelect(30, 1, total, cp, fx, 10, pagenumber,1, 10, 0, 1, 0, itemlist, flag, 0);
        SetCursolSENumber(30, StSound.SE_CURSOL_M);

        //オブジェクトを可視化
        itemShopOBJ.SetActive(true);

        // Part 46 is hidden and parts 47 to 51 are shown on every open, whatever the mode.
        itemShopCTRL.SetActiveObjectParts(46, false);//購入、売却変化部分12種非表示
        itemShopCTRL.SetActiveObjectParts(47, true);//(上)
        itemShopCTRL.SetActiveObjectParts(48, true);//(中)
        itemShopCTRL.SetActiveObjectParts(49, true);//(下)
        itemShopCTRL.SetActiveObjectParts(50, true);//(インフォメーション)
        itemShopCTRL.SetActiveObjectParts(51, true);

        // Purchase mode shows part 52 and sale mode shows part 53. In both modes the page arrow
        // appears only with two or more pages.
        if (flag == 0)//購入か売却か表示を切り替える
        {
            //商店(購入)
            itemShopCTRL.SetActiveObjectParts(52, true);//購入
            itemShopCTRL.SetActiveObjectParts(53, false);//売却
            //ページ矢印
            if (pagenumber >= 2){
                itemShopCTRL.SetActiveObjectParts(_ITEMSHOP_PARTS_ARROW, true);//ページ矢印
            }else{
                itemShopCTRL.SetActiveObjectParts(_ITEMSHOP_PARTS_ARROW, false);//ページ矢印
            }
            // Message 1022 goes with purchase and 1023 with sale.
            SetInfomationBar(1022, 0);//インフォメーション

            // Drawn with infoselect left at -1, so the compared stat comes from
            // GetItemShopInfoIndex.
            ChangeItemShop(30);

        }else{
            //道具屋(売却)
            itemShopCTRL.SetActiveObjectParts(52, false);//購入
            itemShopCTRL.SetActiveObjectParts(53, true);//売却
            //ページ矢印
            if (pagenumber >= 2){
                itemShopCTRL.SetActiveObjectParts(_ITEMSHOP_PARTS_ARROW, true);//ページ矢印
            }else{
                itemShopCTRL.SetActiveObjectParts(_ITEMSHOP_PARTS_ARROW, false);//ページ矢印
            }
            SetInfomationBar(1023, 0);//インフォメーション
            ChangeItemShop(30);
        }
        // The cursor is placed last, at the row adjusted for flag 2 or at row 0 otherwise.
        SetCursolSelect(cp, 30);
    }
    /// <summary>
    /// Hides only the shop object; unlike CloseItemList, it does not close the information bar.
    /// </summary>
    public void CloseItemShop()//アイテムショップ画像の非表示
    {
        itemShopOBJ.SetActive(false);
    }

    //アイテムリストの関数_____________________________________________________________________________________________________
    public void ChangeItemList(int animeIndex, int flag)//アイテムリストの画像を更新
    {
        // Redraws the equipment list for the unit under cursor 46 and the slot under cursor 47:
        // ten rows of name, stock and owned count, then seven stat previews and the description
        // for the highlighted row, then all three equipped items. A flag of 0 hides parts 10 and
        // 11.
        GameCommon.ItemData tItem;
        GameCommon.ItemData tItem2;

        List<int> itemnumlist;
        int i,num,cx, sc,tx,page,fc;
        int basestat, diff, textnum;

        int wstatus1, wstatus2, wstatus3, wstatus4, wstatus5, wstatus6, wstatus7;
        
        cx = UISelect_cursolPos[46];//ユニット選択位置
        sc = UISelect_cursolPos[47];//スロットナンバー

        page = UISelect_page[animeIndex] * 10;
        // Rows come straight from unitManager.GetItemList(sc), while page and cursor come from
        // UISelect slot animeIndex.
        itemnumlist = unitManager.GetItemList(sc);
        // A negative equipped number means the slot is empty; tItem2 is then null and the previews
        // use the candidate's bonus alone.
        num = unitList[cx].GetEquipItemNumber(sc);
        if (num <= -1)
        {
            tItem2 = null;
        }else{
            tItem2 = unitManager.GetItemData(num);
        }

        // Current stats are read once, before the loop. wstatus7 is move range and is displayed
        // third, between MP and attack.
        wstatus1 = unitList[cx].GetHP_MAXDisplay(1);
        wstatus2 = unitList[cx].GetMP_MAX(1);
        wstatus7 = unitList[cx].GetMoveRange(1);
        wstatus3 = unitList[cx].GetP_Attack(1);
        wstatus4 = unitList[cx].GetP_Defense(1);
        wstatus5 = unitList[cx].GetM_Attack(1);
        wstatus6 = unitList[cx].GetM_Defense(1);

        tx = itemnumlist.Count;
        // Parts 10 and 11 are shown only when the slot has items and flag is non-zero.
        if (tx <= 0 || flag == 0)
        {
            itemListCTRL.SetActiveObjectParts(10, false);
            itemListCTRL.SetActiveObjectParts(11, false);
        }else{
            itemListCTRL.SetActiveObjectParts(10, true);
            itemListCTRL.SetActiveObjectParts(11, true);
        }   

        for(i = 0; i < 10; i++)
        {    
            // Past-end rows also clear their stock and owned texts, since every row of this panel
            // carries them.
            if (page + i >= tx)
            {
                    itemListCTRL.ChangeText(i, string.Empty);
                    itemListCTRL.SetActiveSpriteAnime(i, false);
                    itemListCTRL.ChangeText(10 + i, string.Empty);
                    itemListCTRL.ChangeText(20 + i, string.Empty);
            }else{
                tItem = unitManager.GetItemData(itemnumlist[page + i]);
                itemListCTRL.ChangeIconImages(i, 1, tItem.slotType);
                itemListCTRL.ChangeText(i, tItem.name[StWork.selectLanguage]);
                itemListCTRL.SetActiveSpriteAnime(i, true);

                num = unitManager.GetItemStock(itemnumlist[page + i]);
                itemListCTRL.ChangeText(10 + i, num.ToString());

                // Owned count is stock plus equipped, in text 20+i.
                num = num + unitManager.GetItemEquip(itemnumlist[page + i]);
                itemListCTRL.ChangeText(20 + i, num.ToString());

                // Current values go to texts 40 to 46 and previews to texts 47 to 53, in the order
                // HP, MP, move, attack, defence, magic attack, magic defence.
                if (UISelect_cursolPos[animeIndex] == i)
                {
                    itemListCTRL.ChangeText(40, wstatus1.ToString());
                    itemListCTRL.ChangeText(41, wstatus2.ToString());
                    itemListCTRL.ChangeText(42, wstatus7.ToString());
                    itemListCTRL.ChangeText(43, wstatus3.ToString());
                    itemListCTRL.ChangeText(44, wstatus4.ToString());
                    itemListCTRL.ChangeText(45, wstatus5.ToString());
                    itemListCTRL.ChangeText(46, wstatus6.ToString());

                    // num is reused here as the stat index 0 to 6. textnum 47+num and parts 12+num
                    // and 19+num all follow the same order.
                    for(num = 0; num < 7; num++)
                    {
                        basestat = diff = textnum = 0;
                        // With an empty slot, diff is the candidate's own bonus; otherwise it is
                        // the candidate's bonus minus the equipped one. Example: +12 attack over a
                        // worn +8 gives diff 4.
                        if (tItem2 == null)
                        {
                            switch (num)
                            {
                                case 0:
                                    basestat = wstatus1;
                                    diff = tItem.HP;
                                    textnum = 47;
                                    break;
                                case 1:
                                    basestat = wstatus2;
                                    diff = tItem.MP;
                                    textnum = 48;
                                    break;
                                case 2:
                                    basestat = wstatus7;
                                    diff = tItem.move;
                                    textnum = 49;
                                    break;
                                case 3:
                                    basestat = wstatus3;
                                    diff = tItem.unitAT;
                                    textnum = 50;
                                    break;
                                case 4:
                                    basestat = wstatus4;
                                    diff = tItem.unitDF;
                                    textnum = 51;
                                    break;
                                case 5:
                                    basestat = wstatus5;
                                    diff = tItem.unitMAT;
                                    textnum = 52;
                                    break;
                                case 6:
                                    basestat = wstatus6;
                                    diff = tItem.unitMDF;
                                    textnum = 53;
                                    break;
                            }
                        }else{
                            switch (num)
                            {
                                case 0:
                                    basestat = wstatus1;
                                    diff = -tItem2.HP + tItem.HP;
                                    textnum = 47;
                                    break;
                                case 1:
                                    basestat = wstatus2;
                                    diff = -tItem2.MP + tItem.MP;
                                    textnum = 48;
                                    break;
                                case 2:
                                    basestat = wstatus7;
                                    diff = -tItem2.move + tItem.move;
                                    textnum = 49;
                                    break;
                                case 3:
                                    basestat = wstatus3;
                                    diff = -tItem2.unitAT + tItem.unitAT;
                                    textnum = 50;
                                    break;
                                case 4:
                                    basestat = wstatus4;
                                    diff = -tItem2.unitDF + tItem.unitDF;
                                    textnum = 51;
                                    break;
                                case 5:
                                    basestat = wstatus5;
                                    diff = -tItem2.unitMAT + tItem.unitMAT;
                                    textnum = 52;
                                    break;
                                case 6:
                                    basestat = wstatus6;
                                    diff = -tItem2.unitMDF + tItem.unitMDF;
                                    textnum = 53;
                                    break;
                            }
                        }
                        // A non-zero diff shows parts 12+num and 19+num and writes base+diff,
                        // opened by entry 28 when rising or 29 when falling and closed by entry
                        // 32. Attack 30 with diff 4 gives entry 28 + "34" + entry 32.
                        if (diff != 0)
                        {
                            itemListCTRL.SetActiveObjectParts(12 + num, true);
                            itemListCTRL.SetActiveObjectParts(19 + num, true);
                            fc = basestat + diff;
                            // The preview is clamped at zero: a base of 3 with diff -5 shows 0.
                            if(fc <= -1){fc = 0;}
                            string sp;
                            if (0 < diff)
                            {
                                //プラスの時のみ＋を着ける
                                sp = StData.gameSystemWordData[28].worddata[StWork.selectLanguage];
                            }else{
                                //マイナスの時はマイナスがついてる
                                sp = StData.gameSystemWordData[29].worddata[StWork.selectLanguage];
                            }
                            sp += fc.ToString();
                            if (diff != 0)
                            {
                                sp += StData.gameSystemWordData[32].worddata[StWork.selectLanguage];
                            }
                            itemListCTRL.ChangeText(textnum, sp);
                        }else{
                            // A zero diff hides both parts and does not rewrite text 47+num.
                            itemListCTRL.SetActiveObjectParts(12 + num, false);
                            itemListCTRL.SetActiveObjectParts(19 + num, false);
                        }
                    }
                    //付与能力
                    if (StWork.selectLanguage == 1)
                    {
                        // Language 1 gets the same raised name and shrunken description as the
                        // shop.
                        itemListCTRL.ChangeText(32, "<voffset=0.5em>" + tItem.name[StWork.selectLanguage] + "</voffset>");
                        itemListCTRL.ChangeText(33, "<line-height=96%><size=80%>" + tItem.description[StWork.selectLanguage] + "</size></line-height>");
                    }
                    else 
                    {
                        itemListCTRL.ChangeText(32, tItem.name[StWork.selectLanguage]);
                        itemListCTRL.ChangeText(33, tItem.description[StWork.selectLanguage]);
                    }
                }
            }
        }
        // The three equip slots fill texts 34/35, 36/37 and 38/39 with name and short description;
        // an empty slot shows dashes and a blank line.
        for (i = 0; i < 3; i++)//装備アイテム一覧
        {
            num = unitList[cx].GetEquipItemNumber(i);
            if(num <= -1)
            {
                itemListCTRL.ChangeText(34 + i * 2, "－－－－－");
                itemListCTRL.ChangeText(35 + i * 2, string.Empty);
            }else{
                tItem = unitManager.GetItemData(num);
                if (StWork.selectLanguage == 1)
                {
                    itemListCTRL.ChangeText(34 + i * 2, "<voffset=0.5em>" + tItem.name[StWork.selectLanguage] + "</voffset>");
                    itemListCTRL.ChangeText(35 + i * 2, "<line-height=96%><size=80%>" + tItem.descriptionShort[StWork.selectLanguage] + "</size></line-height>");
                }else{
                    itemListCTRL.ChangeText(34 + i * 2, tItem.name[StWork.selectLanguage]);
                    itemListCTRL.ChangeText(35 + i * 2, tItem.descriptionShort[StWork.selectLanguage]);
                }
            }
        }
        // Page is shown one-based in text 30, with the page count in text 31.
        itemListCTRL.ChangeText(30, (UISelect_page[animeIndex] + 1).ToString());
        itemListCTRL.ChangeText(31, UISelect_pageMax[animeIndex].ToString());
    }
    /// <summary>
    /// Hides all ten row icons. Flag 1 also sets cursor 47 over three slot entries starting at 0
    /// and shows the list object. Message 1005 is set for any flag.
    /// </summary>
    public void SetItemSlotMenu(int flag)//アイテムリストのスロットメニュー画像の描画準備
    {
        int i;
        for(i = 0; i < 10; i++)
        {
            itemListCTRL.SetActiveSpriteAnime(i, false);
        }
        
        if(flag == 1)
        {
            InitCursolSelect(47, 1, 3, 0, 0, 3, 1, 1, 3, 0, 1, 0, null, -1, 10);
            SetCursolSENumber(47, StSound.SE_CURSOL_M);

            itemListOBJ.SetActive(true);//オブジェクトを可視化
            SetCursolSelect(0, 47);
        }
        SetInfomationBar(1005, 0);
    }
    /// <summary>
    /// Sets cursor 29 over the items for slotnum. Flags 1 and 2 play the cursor sound, show the
    /// list and put the cursor on row 0. Flag 2 also draws with parts 10 and 11 visible and shows
    /// message 1006. Flag 0 only redraws the rows, with those parts hidden.
    /// </summary>
    public void SetItemList(int slotnum, int flag)//アイテムリストの画像の描画準備
    {
        List<int> itemnumlist;
        int total;

        itemnumlist = unitManager.GetItemList(slotnum);

        total = itemnumlist.Count;
        // Same ceiling division as the shop: 11 items give 2 pages.
        int pagenumber = total / 10;
        if (total % 10 != 0)
        {
            pagenumber++;//合計が10で割り切れなかった時、ページ数を＋１する
        }

        InitCursolSelect(29, 1, total, 0, 0, 10, pagenumber, 1, 10, 0, 1, 0, itemnumlist, -1, 0);
        if (flag == 1 || flag == 2)
        {
            SetCursolSENumber(29, StSound.SE_CURSOL_M);

            itemListOBJ.SetActive(true);//オブジェクトを可視化
            SetCursolSelect(0, 29);
        }
        if(flag == 2)
        {
            ChangeItemList(29, 1);
            SetInfomationBar(1006, 0);
        }else{
            ChangeItemList(29, 0);
        }
    }
    /// <summary>
    /// Hides the list and also closes the information bar.
    /// </summary>
    public void CloseItemList()//アイテムリストの画像を非表示
    {
        itemListOBJ.SetActive(false);
        CloseInfomationBar();
    }
   
    //スキルリストの関数_______________________________________________________________________________________________________
    public void ChangeSkillList(int animeIndex, int flag)//スキルリストの画像を更新
    {
        // Redraws the skill list for the unit under cursor 46, comparing against the slot under
        // cursor 48. The rest matches ChangeItemList, except that there are no stock columns,
        // there are two equipped slots, and the preview also accounts for the skill held in the
        // other slot.
        GameCommon.SkillData tItem;
        GameCommon.SkillData tItem2;
        GameCommon.SkillData tItem3;

        List<int> itemnumlist;
        int i;
        int num;
        int cx, sc, tx, ty, page;
        int basestat, diff, textnum;
        int wstatus1, wstatus2, wstatus3, wstatus4, wstatus5, wstatus6, wstatus7;
        
        cx = UISelect_cursolPos[46];//ユニット選択位置
        sc = UISelect_cursolPos[48];//スロットナンバー

        page = UISelect_page[animeIndex] * 10;
        // Rows are the unit's own skill list, not a shared inventory.
        itemnumlist = unitList[cx].GetSkillList();
        // sc&1 is the chosen slot and (sc+1)&1 the other one: sc 0 gives slots 0 and 1, and sc 1
        // gives 1 and 0. tItem2 is the skill in the chosen slot and tItem3 the skill in the other
        // slot; each is null when its slot is negative.
        num = unitList[cx].GetSkillSelect(sc & 1);
        ty = unitList[cx].GetSkillSelect((sc + 1) & 1);
        if (num <= -1)
        {
            tItem2 = null;
        }else{
            tItem2 = unitManager.GetSkillData(num);
        }
        if (ty <= -1)
        {
            tItem3 = null;
        }else{
            tItem3 = unitManager.GetSkillData(ty);
        }

        wstatus1 = unitList[cx].GetHP_MAXDisplay(1);
        wstatus2 = unitList[cx].GetMP_MAX(1);
        wstatus7 = unitList[cx].GetMoveRange(1);
        wstatus3 = unitList[cx].GetP_Attack(1);
        wstatus4 = unitList[cx].GetP_Defense(1);
        wstatus5 = unitList[cx].GetM_Attack(1);
        wstatus6 = unitList[cx].GetM_Defense(1);

        tx = itemnumlist.Count;
        // Parts 10 and 11 follow the same rule as the item list: shown only with a non-empty list
        // and a non-zero flag.
        if (tx <= 0 || flag == 0)
        {
            skillMenuCTRL.SetActiveObjectParts(10, false);
            skillMenuCTRL.SetActiveObjectParts(11, false);
        }else{
            skillMenuCTRL.SetActiveObjectParts(10, true);
            skillMenuCTRL.SetActiveObjectParts(11, true);
        }
        
        
        for(i = 0; i < 10; i++)
        {    
            if (page + i >= tx)
            {
                skillMenuCTRL.ChangeText(i, string.Empty);
                skillMenuCTRL.SetActiveSpriteAnime(i, false);
            }else{
                tItem = unitManager.GetSkillData(itemnumlist[page + i]);
                // Skill icons use category 3 with the skill's iconType.
                skillMenuCTRL.ChangeIconImages(i, 3, tItem.iconType);
                skillMenuCTRL.ChangeText(i, tItem.name[StWork.selectLanguage]);
                skillMenuCTRL.SetActiveSpriteAnime(i, true);

                if (UISelect_cursolPos[animeIndex] == i)
                {
                    // Current stats go to texts 18 to 24 and previews to 25 to 31, in the item
                    // list's stat order.
                    skillMenuCTRL.ChangeText(18, wstatus1.ToString());
                    skillMenuCTRL.ChangeText(19, wstatus2.ToString());
                    skillMenuCTRL.ChangeText(20, wstatus7.ToString());
                    skillMenuCTRL.ChangeText(21, wstatus3.ToString());
                    skillMenuCTRL.ChangeText(22, wstatus4.ToString());
                    skillMenuCTRL.ChangeText(23, wstatus5.ToString());
                    skillMenuCTRL.ChangeText(24, wstatus6.ToString());

                    for(num = 0; num < 7; num++)
                    {
                        basestat = diff = textnum = 0;
                        // Four cases. Chosen slot empty and the highlighted skill equal to the
                        // other slot's: every diff is 0. Chosen slot empty otherwise: diff is the
                        // highlighted skill's bonus. Chosen slot filled and the highlighted skill
                        // equal to the other slot's: diff is minus the chosen skill's bonus.
                        // Otherwise diff is highlighted minus chosen, so MP +2 over MP +5 gives
                        // -3.
                        if (tItem2 == null)
                        {
                            if(tItem3 == tItem)
                            {
                                switch (num)
                                {
                                    case 0:
                                        basestat = wstatus1;
                                        textnum = 25;
                                        break;
                                    case 1:
                                        basestat = wstatus2;
                                        textnum = 26;
                                        break;
                                    case 2:
                                        basestat = wstatus7;
                                        textnum = 27;
                                        break;
                                    case 3:
                                        basestat = wstatus3;
                                        textnum = 28;
                                        break;
                                    case 4:
                                        basestat = wstatus4;
                                        textnum = 29;
                                        break;
                                    case 5:
                                        basestat = wstatus5;
                                        textnum = 30;
                                        break;
                                    case 6:
                                        basestat = wstatus6;
                                        textnum = 31;
                                        break;
                                }
                            }else{
                                switch (num)
                                {
                                    case 0:
                                        basestat = wstatus1;
                                        diff = tItem.HP;
                                        textnum = 25;
                                        break;
                                    case 1:
                                        basestat = wstatus2;
                                        diff = tItem.MP;
                                        textnum = 26;
                                        break;
                                    case 2:
                                        basestat = wstatus7;
                                        diff = tItem.move;
                                        textnum = 27;
                                        break;
                                    case 3:
                                        basestat = wstatus3;
                                        diff = tItem.unitAT;
                                        textnum = 28;
                                        break;
                                    case 4:
                                        basestat = wstatus4;
                                        diff = tItem.unitDF;
                                        textnum = 29;
                                        break;
                                    case 5:
                                        basestat = wstatus5;
                                        diff = tItem.unitMAT;
                                        textnum = 30;
                                        break;
                                    case 6:
                                        basestat = wstatus6;
                                        diff = tItem.unitMDF;
                                        textnum = 31;
                                        break;
                                }    
                            }
                        }else if(tItem3 == tItem){
                            switch (num)
                            {
                                case 0:
                                    basestat = wstatus1;
                                    diff = -tItem2.HP;
                                    textnum = 25;
                                    break;
                                case 1:
                                    basestat = wstatus2;
                                    diff = -tItem2.MP;
                                    textnum = 26;
                                    break;
                                case 2:
                                    basestat = wstatus7;
                                    diff = -tItem2.move;
                                    textnum = 27;
                                    break;
                                case 3:
                                    basestat = wstatus3;
                                    diff = -tItem2.unitAT;
                                    textnum = 28;
                                    break;
                                case 4:
                                    basestat = wstatus4;
                                    diff = -tItem2.unitDF;
                                    textnum = 29;
                                    break;
                                case 5:
                                    basestat = wstatus5;
                                    diff = -tItem2.unitMAT;
                                    textnum = 30;
                                    break;
                                case 6:
                                    basestat = wstatus6;
                                    diff = -tItem2.unitMDF;
                                    textnum = 31;
                                    break;
                            }
                        }else{
                            switch (num)
                            {
                                case 0:
                                    basestat = wstatus1;
                                    diff = -tItem2.HP + tItem.HP;
                                    textnum = 25;
                                    break;
                                case 1:
                                    basestat = wstatus2;
                                    diff = -tItem2.MP + tItem.MP;
                                    textnum = 26;
                                    break;
                                case 2:
                                    basestat = wstatus7;
                                    diff = -tItem2.move + tItem.move;
                                    textnum = 27;
                                    break;
                                case 3:
                                    basestat = wstatus3;
                                    diff = -tItem2.unitAT + tItem.unitAT;
                                    textnum = 28;
                                    break;
                                case 4:
                                    basestat = wstatus4;
                                    diff = -tItem2.unitDF + tItem.unitDF;
                                    textnum = 29;
                                    break;
                                case 5:
                                    basestat = wstatus5;
                                    diff = -tItem2.unitMAT + tItem.unitMAT;
                                    textnum = 30;
                                    break;
                                case 6:
                                    basestat = wstatus6;
                                    diff = -tItem2.unitMDF + tItem.unitMDF;
                                    textnum = 31;
                                    break;
                            }
                        }
                        // Same display as the item list: parts 12+num and 19+num, entries 28 or 29
                        // then 32, and both parts hidden when diff is 0.
                        if (diff != 0)
                        {
                            skillMenuCTRL.SetActiveObjectParts(12 + num, true);
                            skillMenuCTRL.SetActiveObjectParts(19 + num, true);
                            // ty is reused for the preview value; this is safe only because tItem3
                            // was already fetched from the other slot before the loop. The value
                            // is clamped at zero.
                            ty = basestat + diff;
                            if(ty <= -1){ty = 0;}
                            string sp;
                            if (0 < diff)
                            {
                                //プラスの時のみ＋を着ける
                                sp = StData.gameSystemWordData[28].worddata[StWork.selectLanguage];
                            }else{
                                //マイナスの時はマイナスがついてる
                                sp = StData.gameSystemWordData[29].worddata[StWork.selectLanguage];
                            }
                            sp += ty.ToString();
                            if (diff != 0)
                            {
                                sp += StData.gameSystemWordData[32].worddata[StWork.selectLanguage];
                            }
                            skillMenuCTRL.ChangeText(textnum, sp);
                        }else{
                            skillMenuCTRL.SetActiveObjectParts(12 + num, false);
                            skillMenuCTRL.SetActiveObjectParts(19 + num, false);
                        }
                    }
                    //付与能力
                    if (StWork.selectLanguage == 1)
                    {
                        // Texts 12 and 13 are the name and description of the highlighted skill.
                        skillMenuCTRL.ChangeText(12, "<voffset=0.5em>" + tItem.name[StWork.selectLanguage] + "</voffset>");
                        skillMenuCTRL.ChangeText(13, "<line-height=96%><size=80%>" + tItem.description[StWork.selectLanguage] + "</size></line-height>");
                    }
                    else
                    {
                        skillMenuCTRL.ChangeText(12, tItem.name[StWork.selectLanguage]);
                        skillMenuCTRL.ChangeText(13, tItem.description[StWork.selectLanguage]);
                    }
                }
            }
        }
        // The two equipped skills fill texts 14/15 and 16/17 and icons 10 and 11. An empty slot
        // gets dashes and icon type -1.
        for (i = 0; i < 2; i++)//装備スキル一覧
        {
            num = unitList[cx].GetSkillSelect(i);
            if(num <= -1)
            {
                skillMenuCTRL.ChangeText(14 + i * 2, "－－－－－");
                skillMenuCTRL.ChangeText(15 + i * 2, string.Empty);
                skillMenuCTRL.ChangeIconImages(10 + i, 3, -1);
            }else{
                tItem = unitManager.GetSkillData(num);
                skillMenuCTRL.ChangeIconImages(10 + i, 3, tItem.iconType);
                if (StWork.selectLanguage == 1)
                {
                    skillMenuCTRL.ChangeText(14 + i * 2, "<voffset=0.5em>" + tItem.name[StWork.selectLanguage] + "</voffset>");
                    skillMenuCTRL.ChangeText(15 + i * 2, "<line-height=96%><size=80%>" + tItem.descriptionShort[StWork.selectLanguage] + "</size></line-height>");
                }else{
                    skillMenuCTRL.ChangeText(14 + i * 2, tItem.name[StWork.selectLanguage]);
                    skillMenuCTRL.ChangeText(15 + i * 2, tItem.descriptionShort[StWork.selectLanguage]);
                }
            }
        }
        // These are text indexes 10 and 11, a separate index space from object parts 10 and 11
        // toggled above.
        skillMenuCTRL.ChangeText(10, (UISelect_page[animeIndex] + 1).ToString());
        skillMenuCTRL.ChangeText(11, UISelect_pageMax[animeIndex].ToString());
    }
    /// <summary>
    /// Like SetItemSlotMenu, but cursor 48 has two entries, one per skill slot, and the message is
    /// 1007.
    /// </summary>
    public void SetSkillSlotMenu(int flag)//スキルリストのスロットメニュー画像の描画準備
    {
        int i;
        for(i = 0; i < 10; i++)
        {
            skillMenuCTRL.SetActiveSpriteAnime(i, false);
        }
        
        if(flag == 1)
        {
            InitCursolSelect(48, 1, 2, 0, 0, 2, 1, 1, 2, 0, 1, 0, null, -1, 10);
            SetCursolSENumber(48, StSound.SE_CURSOL_M);

            skillMenuOBJ.SetActive(true);//オブジェクトを可視化
            SetCursolSelect(0, 48);
        }
        SetInfomationBar(1007, 0);
    }
    /// <summary>
    /// Like SetItemList, but on cursor 26 over the skill list of the unit under cursor 46, with
    /// messages 1008 and the skill panel.
    /// </summary>
    public void SetSkillList(int slotnum, int flag)//スキルリストの画像の描画準備
    {
        List<int> itemnumlist;
        int cx;
        int total;

        cx = UISelect_cursolPos[46];//ユニット選択位置
        itemnumlist = unitList[cx].GetSkillList();

        total = itemnumlist.Count;
        int pagenumber = total / 10;
        if (total % 10 != 0)
        {
            pagenumber++;//合計が10で割り切れなかった時、ページ数を＋１する
        }

        InitCursolSelect(26, 1, total, 0, 0, 10, pagenumber, 1, 10, 0, 1, 0, itemnumlist, -1, 0);
        if (flag == 1 || flag == 2)
        {
            SetCursolSENumber(26, StSound.SE_CURSOL_M);
            skillMenuOBJ.SetActive(true);//オブジェクトを可視化
            SetCursolSelect(0, 26);
        }
        if(flag == 2)
        {
            ChangeSkillList(26, 1);
            SetInfomationBar(1008, 0);
        }else{
            ChangeSkillList(26, 0);
        }
    }
    public void CloseSkillList()//スキルリストの画像の非表示
    {
        skillMenuOBJ.SetActive(false);
        CloseInfomationBar();
    }

    //クラスデータ関係の処理___________________________________________________________________________________________________
    public void ChangeClassDialog(int animeIndex)//テキスト更新
    {
        // The dialog text is drawn by the class-tree info routine in mode 1.
        ChangeClassTreeInfomation(animeIndex, 1);
    }
    public void SetClassDialog()//テキスト枠の表示
    {
        // Part 64 is the dialog frame. Cursor 25 gets two entries and starts on entry 1 with the
        // small cursor sound.
        classTreeCTRL.SetActiveObjectParts(64, true);

        InitCursolSelect(25, 0, 2, 1, 0, 2, 1, 2, 0, 1, 0, 0, null, -1, 14);
        SetCursolSENumber(25, StSound.SE_CURSOL_S);
        SetCursolSelect(1, 25);
        ChangeClassDialog(24);
    }
    public void CloseClassDialog()//テキスト枠の非表示
    {
        // Hides part 64 only; cursor slot 25 is left as it was.
        classTreeCTRL.SetActiveObjectParts(64, false);
    }

    //職業ツリー関係の処理_____________________________________________________________________________________________________
    public void ChangeClassTreeCursol(int animeIndex, int key)//職業ツリーのカーソルを変えるための変数を変更する(メインカーソルは上下左右への移動)
    {
        // key is a direction from 1 to 4 and selects column key-1 of the move table; any other
        // value is ignored.
        if (key <= 0 || key >= 5)//移動の値が不正ならば戻る
        {
            return;
        }

        List<GameCommon.ClassTreeData> itemnumlist;
        int wstatus1, num, total;

        // The tree is looked up by the character data number of the unit under cursor 46.
        int cx = UISelect_cursolPos[46];
        num = UISelect_cursolPos[animeIndex];

        int tx = unitList[cx].GetCharactorDataNumber();
        itemnumlist = unitManager.GetClassTreeList(tx);
        total = itemnumlist.Count;

        // classtreeCursolData[position, direction] gives the target index. The move is dropped
        // when that target is negative, past the end of the tree, or an entry whose classID is
        // negative. Example: from 3 with key 2, classtreeCursolData[3,1] = 5 in an 8-entry tree
        // where entry 5 has classID 0 moves the cursor to 5.
        wstatus1 = classtreeCursolData[num, key - 1];
        if (wstatus1 <= -1)
        {
            return;
        }else{
            if (wstatus1 >= total) {
                return;
            }else{
                if (itemnumlist[wstatus1].classID <= -1)
                {
                    return;
                }
            }
        }
        // Only the cursor position is written; nothing is redrawn here.
        UISelect_cursolPos[animeIndex] = wstatus1;
    }
}
