/*
 * Drives WindowManager's title-screen panels, language picker, battle info panel and system
 * message boards. Most Set methods activate a panel GameObject and fill its text and parts through
 * that panel's controller. Selectable panels also register a cursor slot with InitCursolSelect,
 * give it a sound with SetCursolSENumber and finish with SetCursolSelect on the same slot; the
 * Close methods deactivate the panels again. Shared state picks the variant shown:
 * StWork.systemSaveData.config_ClassicMode chooses the classic or U-suffixed objects,
 * StData.APP_LOCATION the regional object set, and StWork.selectLanguage the text column. Language
 * choice runs as SetLanguageSelect, then ChangeLanguageConfig on left or right input, then
 * ChangeLanguageConfigWindow to redraw.
 */
using UnityEngine;

public partial class WindowManager : MonoBehaviour
{
    //---------------------------------------------------------------
    public void SetTitleSelect(int select)
    {
        //---
        if ((StWork.systemSaveData.config_ClassicMode == StDefines.CLASSIC_SELECT_USE_CLASSIC) ||
            (StWork.systemSaveData.config_ClassicMode == StDefines.CLASSIC_SELECT_USE_CLASSIC_WIDTH))
        {
            // Classic mode uses titleSelectorOBJ with titleSelectorCTRL, and the other branch does
            // the same with the U-suffixed object and controller. Each branch hides the other
            // variant first, so only one selector is visible, and it shows part 0 while hiding
            // parts 1 and 2.
            titleSelectorUOBJ.SetActive(false);
            titleSelectorOBJ.SetActive(true);
            titleSelectorCTRL.SetActiveObjectParts(0, true);
            titleSelectorCTRL.SetActiveObjectParts(1, false);
            titleSelectorCTRL.SetActiveObjectParts(2, false);
        }
        else
        {
            titleSelectorOBJ.SetActive(false);
            titleSelectorUOBJ.SetActive(true);
            titleSelectorUCTRL.SetActiveObjectParts(0, true);
            titleSelectorUCTRL.SetActiveObjectParts(1, false);
            titleSelectorUCTRL.SetActiveObjectParts(2, false);
        }

        //---
        int key = 4;
        key = 5;

        // The selector is registered as cursor slot 53, and the same number goes to
        // SetCursolSENumber and SetCursolSelect below, so the three calls must agree. key holds 5
        // when passed here and fills three of the arguments; the caller's select is passed through
        // as the fourth.
        InitCursolSelect
            (53,
             0,
             key,
             select,
             0,
             key,
             0,
             1,
             key,
             0,
             1,
             0,
             null,
             -1,
             0);

        //---
        SetCursolSENumber(53, StSound.SE_CURSOL_L);

        //---
        SetCursolSelect(0, 53);
    }

    //---------------------------------------------------------------
    public void CloseTitleSelect()
    {
        //---
        titleSelectorOBJ.SetActive(false);
        // Both the classic and the U variant are hidden whichever one SetTitleSelect showed, and
        // then the information bar is closed as well.
        titleSelectorUOBJ.SetActive(false);

        //---
        CloseInfomationBar();
    }

    //---------------------------------------------------------------
    public void SetTitleMenu(int select)
    {
        // ctrl ends up as the controller of whichever menu variant is shown. Every switch branch
        // assigns it, and default shares the Japan case, so it is never null when the version and
        // debug parts are set below.
        AnimationPartsCTRL ctrl = null;

        //---
        if ((StWork.systemSaveData.config_ClassicMode == StDefines.CLASSIC_SELECT_USE_CLASSIC) ||
            (StWork.systemSaveData.config_ClassicMode == StDefines.CLASSIC_SELECT_USE_CLASSIC_WIDTH))
        {
            // In classic mode the region picks the object set: Japan and any unlisted location use
            // the plain set, NA the _EN set, Taiwan the _KR set and Hong Kong the _CH set. Only
            // the chosen region's classic object is shown and its own U object hidden; other
            // regions' objects are left as they are, and CloseTitleMenu hides them all later.
            switch (StData.APP_LOCATION)
            {
                default:
                case StDefines.APP_DISPLAY_AREA_JAPAN:
                    titleMenuUOBJ.SetActive(false);
                    titleMenuOBJ.SetActive(true);
                    ctrl = titleMenuCTRL;
                    break;

                case StDefines.APP_DISPLAY_AREA_NA:
                    titleMenuUOBJ_EN.SetActive(false);
                    titleMenuOBJ_EN.SetActive(true);
                    ctrl = titleMenuCTRL_EN;
                    break;

                case StDefines.APP_DISPLAY_AREA_CHINESE_HONGKONG:
                case StDefines.APP_DISPLAY_AREA_CHINESE_TW:
                    // select is reused to hold the location, so the value passed by the caller is
                    // discarded in this branch before Taiwan and Hong Kong are told apart.
                    select = StData.APP_LOCATION;

                    if (select == StDefines.APP_DISPLAY_AREA_CHINESE_TW)
                    {
                        titleMenuUOBJ_KR.SetActive(false);
                        titleMenuOBJ_KR.SetActive(true);
                        ctrl = titleMenuCTRL_KR;
                    }
                    else
                    {
                        titleMenuUOBJ_CH.SetActive(false);
                        titleMenuOBJ_CH.SetActive(true);
                        ctrl = titleMenuCTRL_CH;
                    }
                    break;
            }
        }
        else
        {
            // Non-classic mode repeats the same regional choice with the roles reversed: the
            // classic object is hidden and the U-suffixed object and controller are used.
            switch (StData.APP_LOCATION)
            {
                default:
                case StDefines.APP_DISPLAY_AREA_JAPAN:
                    titleMenuOBJ.SetActive(false);
                    titleMenuUOBJ.SetActive(true);
                    ctrl = titleMenuUCTRL;
                    break;

                case StDefines.APP_DISPLAY_AREA_NA:
                    titleMenuOBJ_EN.SetActive(false);
                    titleMenuUOBJ_EN.SetActive(true);
                    ctrl = titleMenuUCTRL_EN;
                    break;

                case StDefines.APP_DISPLAY_AREA_CHINESE_HONGKONG:
                case StDefines.APP_DISPLAY_AREA_CHINESE_TW:
                    select = StData.APP_LOCATION;
                    if (select == StDefines.APP_DISPLAY_AREA_CHINESE_TW)
                    {
                        titleMenuOBJ_KR.SetActive(false);
                        titleMenuUOBJ_KR.SetActive(true);
                        ctrl = titleMenuUCTRL_KR;
                    }
                    else
                    {
                        titleMenuOBJ_CH.SetActive(false);
                        titleMenuUOBJ_CH.SetActive(true);
                        ctrl = titleMenuUCTRL_CH;
                    }
                    break;
            }
        }

        //---
        if (StData.APP_VERSION_SHOW == true)
        {
            //---
            ctrl.SetActiveObjectParts(0, true);
            // Part 0 of the chosen menu shows the version string in text slot 0 only when
            // StData.APP_VERSION_SHOW is set; otherwise the part is hidden.
            ctrl.ChangeText(0, StData.APP_VERSION_NUMBER);
        }
        else
        {
            //---
            ctrl.SetActiveObjectParts(0, false);
        }

        //---
        if (StDebug.bootOption == 100)
        {
            // Part 1 is visible only when StDebug.bootOption equals 100; any other boot option
            // hides it.
            ctrl.SetActiveObjectParts(1, true);
        }
        else
        {
            ctrl.SetActiveObjectParts(1, false);
        }


        // The In animation on index 0 starts after all parts are set, so it plays with the final
        // visibility.
        ctrl.ChangeAnimation(0, "In");
    }

    //---------------------------------------------------------------
    public void CloseTitleMenu()
    {
        // All eight title menu objects are hidden, classic and U variants for the four regional
        // sets. Any that are null are skipped, so the method runs even when not every variant is
        // assigned.
        if (titleMenuOBJ != null)
        {
            titleMenuOBJ.SetActive(false);
        }

        //---
        if (titleMenuOBJ_EN != null)
        {
            titleMenuOBJ_EN.SetActive(false);
        }

        //---
        if (titleMenuOBJ_CH != null)
        {
            titleMenuOBJ_CH.SetActive(false);
        }

        //---
        if (titleMenuOBJ_KR != null)
        {
            titleMenuOBJ_KR.SetActive(false);
        }

        //---
        if (titleMenuUOBJ != null)
        {
            titleMenuUOBJ.SetActive(false);
        }

        if (titleMenuUOBJ_EN != null)
        {
            titleMenuUOBJ_EN.SetActive(false);
        }

        //---
        if (titleMenuUOBJ_CH != null)
        {
            titleMenuUOBJ_CH.SetActive(false);
        }

        //---
        if (titleMenuUOBJ_KR != null)
        {
            titleMenuUOBJ_KR.SetActive(false);
        }
    }

    //---------------------------------------------------------------
    public void ChangeMakerLogoSpeed(int select)
    {
        // select indexes the logo controller directly: 0 is the plain one, 1 _EN, 2 _CH and 3 _KR,
        // and any other value changes nothing. Speed 4 replaces the speed 1 set by SetMakerLogo,
        // and unlike the other logo methods this one does not consult StData.APP_LOCATION.
        switch (select)
        {
            case 0:
                makerLogoCTRL.SetAnimationSpeed(0, 4f);
                break;
            case 1:
                makerLogoCTRL_EN.SetAnimationSpeed(0, 4f);
                break;
            case 2:
                makerLogoCTRL_CH.SetAnimationSpeed(0, 4f);
                break;
            case 3:
                makerLogoCTRL_KR.SetAnimationSpeed(0, 4f);
                break;
        }
    }

    //---------------------------------------------------------------
    public float CheckMakerLogoTimer(int select)
    {
        // Returns the time of animation 0 on the logo for the current StData.APP_LOCATION, using
        // the same regional mapping as SetMakerLogo, so the select argument does not affect the
        // result. Every branch assigns res, so the initial 0 is never returned.
        float res = 0f;

        switch (StData.APP_LOCATION)
        {
            default:
            case StDefines.APP_DISPLAY_AREA_JAPAN:
                res = makerLogoCTRL.GetAnimationTime(0);
                break;

            case StDefines.APP_DISPLAY_AREA_NA:
                res = makerLogoCTRL_EN.GetAnimationTime(0);
                break;

            case StDefines.APP_DISPLAY_AREA_CHINESE_HONGKONG:
            case StDefines.APP_DISPLAY_AREA_CHINESE_TW:
                select = StData.APP_LOCATION;
                if (select == StDefines.APP_DISPLAY_AREA_CHINESE_TW)
                {
                    res = makerLogoCTRL_KR.GetAnimationTime(0);
                }
                else
                {
                    res = makerLogoCTRL_CH.GetAnimationTime(0);
                }
                break;

        }

        return res;
    }

    //---------------------------------------------------------------
    public void SetMakerLogo(int select)
    {
        // Activates one regional logo, sets its speed back to 1 so that an earlier
        // ChangeMakerLogoSpeed does not carry over, and restarts its In animation. Unlisted
        // locations fall through to the Japan logo.
        switch (StData.APP_LOCATION)
        {
            default:
            case StDefines.APP_DISPLAY_AREA_JAPAN:
                makerLogoOBJ.SetActive(true);
                makerLogoCTRL.SetAnimationSpeed(0, 1f);
                makerLogoCTRL.ChangeAnimation(0, "In");
                break;

            case StDefines.APP_DISPLAY_AREA_NA:
                makerLogoOBJ_EN.SetActive(true);
                makerLogoCTRL_EN.SetAnimationSpeed(0, 1f);
                makerLogoCTRL_EN.ChangeAnimation(0, "In");
                break;

            case StDefines.APP_DISPLAY_AREA_CHINESE_HONGKONG:
            case StDefines.APP_DISPLAY_AREA_CHINESE_TW:
                select = StData.APP_LOCATION;
                if (select == StDefines.APP_DISPLAY_AREA_CHINESE_TW)
                {
                    Debug.Log("[ ★★★★ SetMakerLogo ] SetMakerLogo LANGUAGE_KOREAN");

                    makerLogoOBJ_KR.SetActive(true);
                    makerLogoCTRL_KR.SetAnimationSpeed(0, 1f);
                    makerLogoCTRL_KR.ChangeAnimation(0, "In");
                }
                else
                {
                    Debug.Log("[ ★★★★ SetMakerLogo ] SetMakerLogo LANGUAGE_CHINESETRADITIONAL");
                    makerLogoOBJ_CH.SetActive(true);
                    makerLogoCTRL_CH.SetAnimationSpeed(0, 1f);
                    makerLogoCTRL_CH.ChangeAnimation(0, "In");
                }
                break;
        }
    }

    //---------------------------------------------------------------
    public void CloseMakerLogo()
    {
        // Hides each of the four regional logos that is assigned, whichever one SetMakerLogo
        // showed.
        if (makerLogoOBJ != null)
        {
            makerLogoOBJ.SetActive(false);
        }

        //---
        if (makerLogoOBJ_EN != null)
        {
            makerLogoOBJ_EN.SetActive(false);
        }

        if (makerLogoOBJ_CH != null)
        {
            makerLogoOBJ_CH.SetActive(false);
        }

        if (makerLogoOBJ_KR != null)
        {
            makerLogoOBJ_KR.SetActive(false);
        }
    }

    //---------------------------------------------------------------
    public int GetLanguageSelect(int data)
    {
        // Maps a row of the language list, data 0 to 3, to a language by rotating the fixed cycle
        // Japanese, English, Chinese traditional, Korean so that row 0 is the current
        // StWork.selectLanguage. For example, with English current, row 2 gives Korean and row 3
        // wraps to Japanese. A data value outside 0 to 3, or a current language not among the
        // four, leaves res at 0.
        int res = 0;

        // The four blocks are separate ifs, not else-ifs, but none of them changes
        // StWork.selectLanguage, so at most one block runs.
        if (StWork.selectLanguage == StDefines.LANGUAGE_JAPANESE)
        {
            switch (data)
            {
                case 0:
                    res = StDefines.LANGUAGE_JAPANESE;
                    break;
                case 1:
                    res = StDefines.LANGUAGE_ENGLISH;
                    break;
                case 2:
                    res = StDefines.LANGUAGE_CHINESETRADITIONAL;
                    break;
                case 3:
                    res = StDefines.LANGUAGE_KOREAN;
                    break;
            }
        }
        if (StWork.selectLanguage == StDefines.LANGUAGE_ENGLISH)
        {
            switch (data)
            {
                case 0:
                    res = StDefines.LANGUAGE_ENGLISH;
                    break;
                case 1:
                    res = StDefines.LANGUAGE_CHINESETRADITIONAL;
                    break;
                case 2:
                    res = StDefines.LANGUAGE_KOREAN;
                    break;
                case 3:
                    res = StDefines.LANGUAGE_JAPANESE;
                    break;
            }
        }
        if (StWork.selectLanguage == StDefines.LANGUAGE_CHINESETRADITIONAL)
        {
            switch (data)
            {
                case 0:
                    res = StDefines.LANGUAGE_CHINESETRADITIONAL;//台湾・香港共用
                    break;
                case 1:
                    res = StDefines.LANGUAGE_KOREAN;
                    break;
                case 2:
                    res = StDefines.LANGUAGE_JAPANESE;
                    break;
                case 3:
                    res = StDefines.LANGUAGE_ENGLISH;
                    break;
            }
        }
        if (StWork.selectLanguage == StDefines.LANGUAGE_KOREAN)
        {
            switch (data)
            {
                case 0:
                    res = StDefines.LANGUAGE_KOREAN;
                    break;
                case 1:
                    res = StDefines.LANGUAGE_JAPANESE;
                    break;
                case 2:
                    res = StDefines.LANGUAGE_ENGLISH;
                    break;
                case 3:
                    res = StDefines.LANGUAGE_CHINESETRADITIONAL;//台湾・香港共用
                    break;
            }
        }
        return res;
    }

    //---------------------------------------------------------------
    //ポジションとStWork.selectLanguageの参照対象が違うので変換する
    public int MakeLanguageSelectCursolPos()
    {
        // Each of the four known language values maps to itself and any other value yields 0.
        // ChangeLanguageConfigWindow uses the result as the index of the part to highlight.
        int res = 0;
        switch (StWork.selectLanguage)
        {
            case StDefines.LANGUAGE_JAPANESE:
                res = StDefines.LANGUAGE_JAPANESE;
                break;
            case StDefines.LANGUAGE_ENGLISH:
                res = StDefines.LANGUAGE_ENGLISH;
                break;
            case StDefines.LANGUAGE_CHINESETRADITIONAL:
                res = StDefines.LANGUAGE_CHINESETRADITIONAL;//台湾・香港共用
                break;
            case StDefines.LANGUAGE_KOREAN:
                res = StDefines.LANGUAGE_KOREAN;
                break;
        }
        return res;
    }

    //---------------------------------------------------------------
    public void ChangeLanguageConfig(int animeIndex, int key)
    {
        Debug.Log("□[ ★★★★★★ ChangeLanguageConfigWindow ] UISelect_cursolPos[animeIndex] = " + UISelect_cursolPos[animeIndex] + " / key = " + key + " / StWork.selectLanguage = " + StWork.selectLanguage);
        // The language changes only while the cursor of slot animeIndex is on row 0; other rows
        // and other keys do nothing. Nothing is redrawn here, so ChangeLanguageConfigWindow must
        // be called afterwards to show the new language.
        if (UISelect_cursolPos[animeIndex] == 0)
        {
            if (key == StDefines.INPUT_KEY_CHANGE_LEFT)//PrevLanguageList
            {
                // Left steps the raw integer down; going below 0 wraps to Korean, so from 0 the
                // next value is Korean instead of -1. The move sound plays whether or not the
                // value wrapped.
                StWork.selectLanguage--;
                if (StWork.selectLanguage <= -1)
                {
                    StWork.selectLanguage = StDefines.LANGUAGE_KOREAN;
                }
                soundCTRL.Audio_PlaySE(StSound.SE_CURSOL_M);
            }
            if (key == StDefines.INPUT_KEY_CHANGE_RIGHT)//NextLanguageList
            {
                // Right steps the raw integer up, and a result of 4 or more wraps to Japanese. For
                // example, stepping right from 3 gives 4, which is replaced by Japanese.
                StWork.selectLanguage++;
                if (StWork.selectLanguage >= 4)
                {
                    StWork.selectLanguage = StDefines.LANGUAGE_JAPANESE;
                }
                soundCTRL.Audio_PlaySE(StSound.SE_CURSOL_M);
            }
        }
    }

    //---------------------------------------------------------------
    public void ChangeLanguageConfigWindow(int animeIndex)
    {
        int i;

        // d is the part to highlight. The loop runs over every value from Japanese to Korean and
        // leaves only part d active, so the previous highlight is switched off; if d falls outside
        // that range, no part stays on.
        int d = MakeLanguageSelectCursolPos();

        Debug.Log("□[ ★★★★★★ ChangeLanguageConfigWindow ] d = " + d + " / StWork.selectLanguage = " + StWork.selectLanguage);

        for (i = StDefines.LANGUAGE_JAPANESE; i <= StDefines.LANGUAGE_KOREAN; i++)
        {
            if (d == i)
            {
                languageSelectCTRL.SetActiveObjectParts(i, true);
            }
            else
            {
                languageSelectCTRL.SetActiveObjectParts(i, false);
            }
        }
    }

    //---------------------------------------------------------------
    public void SetLanguageSelect()
    {
        // The panel is made visible first. Then cursor slot 50 is registered with the small cursor
        // sound, the current language is drawn, and the cursor is placed on row 0 last.
        languageSelectOBJ.SetActive(true);

        // Slot 50 must match the index passed to ChangeLanguageConfigWindow and SetCursolSelect
        // below. ChangeLanguageConfig reads UISelect_cursolPos for whatever animeIndex its caller
        // supplies.
        InitCursolSelect
                 (50,
                  8,
                  StDefines.INPUT_KEY_COMMON_CURSOLHOLD,
                  0,
                  0,
                StDefines.INPUT_KEY_COMMON_CURSOLHOLD,
                  1,
                  1,
                StDefines.INPUT_KEY_COMMON_CURSOLHOLD,
                  0,
                  1,
                  0,
                  null,
                  InputCTRL.CURSOL_UNUSED,
                  0);

        //--
        SetCursolSENumber(50, StSound.SE_CURSOL_S);

        //--
        ChangeLanguageConfigWindow(50);

        SetCursolSelect(0, 50);
    }

    //---------------------------------------------------------------
    public void CloseLanguageSelect()
    {
        languageSelectOBJ.SetActive(false);
    }

    //---------------------------------------------------------------
    public Animator ChangeTitleQuestionAnime(int index)
    {
        // Only fetches the Animator at index from the question controller; this overload changes
        // no animation.
        return titleQuestionCTRL.GetAnimation(index);
    }

    //---------------------------------------------------------------
    public void ChangeTitleQuestionAnime(string animename)
    {
        // Plays animename on animation index 3 of the question controller; SetTitleQuestion uses
        // it to start In.
        titleQuestionCTRL.ChangeAnimation(3, animename);
    }

    //---------------------------------------------------------------
    public float CheckTitleQuestionAnimeTimer(int number)
    {
        return titleQuestionCTRL.GetAnimationTime(number);
    }

    //---------------------------------------------------------------
    public void ChangeTitleQuestionText(int mode, string text)
    {
        // Modes 0 to 3 write text into the matching text slot. Modes 4 and 5 hide or show part 0,
        // modes 10 and 11 hide or show parts 0 to 2 together, and any other mode is ignored.
        switch (mode)
        {
            case 0:
                titleQuestionCTRL.ChangeText(0, text);
                break;
            case 1:
                titleQuestionCTRL.ChangeText(1, text);
                break;
            case 2:
                titleQuestionCTRL.ChangeText(2, text);
                break;
            case 3:
                titleQuestionCTRL.ChangeText(3, text);
                break;
            case 4:
                titleQuestionCTRL.SetActiveObjectParts(0, false);
                break;
            case 5:
                titleQuestionCTRL.SetActiveObjectParts(0, true);
                // Showing part 0 also resets cursor slot 57 to row 0 and selects it, so the choice
                // starts on the first entry each time it reappears.
                UISelect_cursolPos[57] = 0;
                SetCursolSelect(0, 57);
                break;
            case 10:
                titleQuestionCTRL.SetActiveObjectParts(0, false);
                titleQuestionCTRL.SetActiveObjectParts(1, false);
                titleQuestionCTRL.SetActiveObjectParts(2, false);
                break;
            case 11:
                titleQuestionCTRL.SetActiveObjectParts(0, true);
                titleQuestionCTRL.SetActiveObjectParts(1, true);
                titleQuestionCTRL.SetActiveObjectParts(2, true);
                break;
        }
    }

    //---------------------------------------------------------------
    public void SetTitleQuestion()
    {

        // Opens the question panel with part 0 hidden and parts 1 and 2 visible. All four text
        // slots are emptied, so text from an earlier question stays hidden until
        // ChangeTitleQuestionText fills them.
        titleQuestionOBJ.SetActive(true);

        titleQuestionCTRL.SetActiveObjectParts(0, false);

        titleQuestionCTRL.ChangeText(0, string.Empty);
        titleQuestionCTRL.ChangeText(1, string.Empty);
        titleQuestionCTRL.ChangeText(2, string.Empty);
        titleQuestionCTRL.ChangeText(3, string.Empty);

        titleQuestionCTRL.SetActiveObjectParts(0, false);
        titleQuestionCTRL.SetActiveObjectParts(1, true);
        titleQuestionCTRL.SetActiveObjectParts(2, true);
        // Classic mode shows part 3 and hides part 4, and the other modes do the reverse, using
        // the same mode test as the title selector and menu.
        if ((StWork.systemSaveData.config_ClassicMode == StDefines.CLASSIC_SELECT_USE_CLASSIC) ||
            (StWork.systemSaveData.config_ClassicMode == StDefines.CLASSIC_SELECT_USE_CLASSIC_WIDTH))
        {
            titleQuestionCTRL.SetActiveObjectParts(3, true);
            titleQuestionCTRL.SetActiveObjectParts(4, false);
        }
        else
        {
            titleQuestionCTRL.SetActiveObjectParts(3, false);
            titleQuestionCTRL.SetActiveObjectParts(4, true);
        }
        ChangeTitleQuestionAnime("In");

        // Cursor slot 57 is the slot that ChangeTitleQuestionText mode 5 later resets to row 0, so
        // both places must use the same number.
        InitCursolSelect
            (57,
             0,
              3,
              0,
              0,
              3,
              0,
              1,
              3,
              0,
              1,
              0,
              null,
              InputCTRL.CURSOL_UNUSED,
              0);

        //---
        SetCursolSENumber(57, StSound.SE_CURSOL_S);

        //---
        SetCursolSelect(0, 57);
    }

    //---------------------------------------------------------------
    public void CloseTitleQuestion()
    {
        // Only hides the panel; texts and part states stay as they were until the next
        // SetTitleQuestion.
        titleQuestionOBJ.SetActive(false);
    }

    //---------------------------------------------------------------
    public void CallBattleInfomationMeterAnime()
    {
        // Forwards to the battle info controller's meter animation. The meters are first set by
        // SetBattleInfomation and moved by SetBattleInfomationMeterAnime.
        battleInfomationCTRL.CallMeterAnime();
    }

    //---------------------------------------------------------------
    public void SetBattleInfomationMeterAnime(UnitCTRL unitL, UnitCTRL unitR, int damageL, int damageR, int timer)
    {
        int i, n;
        // Moves both HP meters to a new value over timer. Each side's value is the unit's GetHP,
        // not the GetHPDisplay used by SetBattleInfomation, plus that side's damage argument,
        // clamped to 0 through 990.
        int unittypeL = unitL.GetPlayerType();
        int unittypeR = unitR.GetPlayerType();

        // The loop visits each side from SIDE_TYPE_LEFT to SIDE_TYPE_RIGHT; the first branch
        // handles the left unit and any other value the right unit.
        for (i = StDefines.SIDE_TYPE_LEFT; i <= StDefines.SIDE_TYPE_RIGHT; i++)
        {
            if (i == StDefines.SIDE_TYPE_LEFT)
            {
                // Example: HP 120 with damage -150 gives -30, which is clamped to 0; HP 980 with
                // damage 30 gives 1010, which is clamped to 990. Negative damage therefore lowers
                // the meter.
                n = unitL.GetHP() + damageL;
                if (n <= -1)
                {
                    n = 0;
                }
                if (n >= 990)
                {
                    n = 990;
                }

                // The left meter is chosen by unit type: either enemy type uses the enemy meter,
                // the player type uses player L, and any other type uses player R.
                if ((unittypeL == StDefines.UNIT_PLAYER_TYPE_ENEMY) || (unittypeL == StDefines.UNIT_PLAYER_TYPE_ENEMY_B))
                {
                    battleInfomationCTRL.UpdateMeterAnime(StDefines.BATTLE_INFOMATION_METER_ANIMATION_ENEMY, n, timer);
                }
                else
                {
                    if (unittypeL == StDefines.UNIT_PLAYER_TYPE_PLAYER)
                    {
                        battleInfomationCTRL.UpdateMeterAnime(StDefines.BATTLE_INFOMATION_METER_ANIMATION_PLAYER_L, n, timer);
                    }
                    else
                    {
                        battleInfomationCTRL.UpdateMeterAnime(StDefines.BATTLE_INFOMATION_METER_ANIMATION_PLAYER_R, n, timer);
                    }
                }
            }
            else
            {
                n = unitR.GetHP() + damageR;
                if (n <= -1)
                {
                    n = 0;
                }
                if (n >= 990)
                {
                    n = 990;
                }
                if ((unittypeR == StDefines.UNIT_PLAYER_TYPE_ENEMY) || (unittypeR == StDefines.UNIT_PLAYER_TYPE_ENEMY_B))
                {
                    // The right meter uses index 3 for both enemy types and 4 for all others, the
                    // same indices SetBattleInfomation uses for the right side.
                    battleInfomationCTRL.UpdateMeterAnime(3, n, timer);
                }
                else
                {
                    battleInfomationCTRL.UpdateMeterAnime(4, n, timer);
                }
            }
        }
    }

    //---------------------------------------------------------------
    public void SetBattleInfomation(UnitCTRL unitL, UnitCTRL unitR, int damageL, int damageR, GameCommon.BattleSceneInfo sceneInfo)
    {
        //---
        battleInfomationOBJ.SetActive(true);

        //---
        int i, n, m, l;

        // Fills both halves of the battle info panel: frame parts chosen by unit type, then for
        // each side an icon, a portrait, an HP meter and its text slots.
        int unittypeL = unitL.GetPlayerType();
        int unittypeR = unitR.GetPlayerType();

        int animationTypeL = unitL.GetUnitCategory();
        int animationTypeR = unitR.GetUnitCategory();

        // Left frame parts come in pairs: 0 and 1 for a player, 2 and 3 for player B, and 4 and 5
        // for any other type. Exactly one pair stays visible.
        if (unittypeL == StDefines.UNIT_PLAYER_TYPE_PLAYER)
        {
            battleInfomationCTRL.SetActiveObjectParts(0, true);
            battleInfomationCTRL.SetActiveObjectParts(1, true);
            battleInfomationCTRL.SetActiveObjectParts(2, false);
            battleInfomationCTRL.SetActiveObjectParts(3, false);
            battleInfomationCTRL.SetActiveObjectParts(4, false);
            battleInfomationCTRL.SetActiveObjectParts(5, false);
        }
        else if (unittypeL == StDefines.UNIT_PLAYER_TYPE_PLAYER_B)
        {
            battleInfomationCTRL.SetActiveObjectParts(0, false);
            battleInfomationCTRL.SetActiveObjectParts(1, false);
            battleInfomationCTRL.SetActiveObjectParts(2, true);
            battleInfomationCTRL.SetActiveObjectParts(3, true);
            battleInfomationCTRL.SetActiveObjectParts(4, false);
            battleInfomationCTRL.SetActiveObjectParts(5, false);
        }
        else
        {
            battleInfomationCTRL.SetActiveObjectParts(0, false);
            battleInfomationCTRL.SetActiveObjectParts(1, false);
            battleInfomationCTRL.SetActiveObjectParts(2, false);
            battleInfomationCTRL.SetActiveObjectParts(3, false);
            battleInfomationCTRL.SetActiveObjectParts(4, true);
            battleInfomationCTRL.SetActiveObjectParts(5, true);
        }

        // Right frame parts 6 and 7 show for either enemy type, and 8 and 9 for every other type.
        if ((unittypeR == StDefines.UNIT_PLAYER_TYPE_ENEMY) || (unittypeR == StDefines.UNIT_PLAYER_TYPE_ENEMY_B))
        {
            battleInfomationCTRL.SetActiveObjectParts(6, true);
            battleInfomationCTRL.SetActiveObjectParts(7, true);
            battleInfomationCTRL.SetActiveObjectParts(8, false);
            battleInfomationCTRL.SetActiveObjectParts(9, false);
        }
        else
        {
            battleInfomationCTRL.SetActiveObjectParts(6, false);
            battleInfomationCTRL.SetActiveObjectParts(7, false);
            battleInfomationCTRL.SetActiveObjectParts(8, true);
            battleInfomationCTRL.SetActiveObjectParts(9, true);
        }


        UnitCTRL unit;
        UnitCTRL unit_main;

        for (i=StDefines.SIDE_TYPE_LEFT;i<= StDefines.SIDE_TYPE_RIGHT; i++)
        {
            if (i==StDefines.SIDE_TYPE_LEFT)
            {
                // l is the side's base text slot: 0 on the left and 11 on the right. The left side
                // therefore uses slots 0 to 10 and the right side 11 to 19, with no overlap.
                l = 0;
                unit = unitL;
                battleInfomationCTRL.ChangeIconImages(4, 0, unit.GetUnitType());
                // A unit whose category is not parent shows the portrait of its parent unit,
                // looked up through unitManager, and hides part 12. A parent unit shows its own
                // portrait and part 12.
                if (animationTypeL!= StDefines.UNIT_CATEGORY_PARENT)
                {
                    n = unit.GetUnitParent();
                    unit_main = unitManager.GetUnitCTRL(n);
                    battleInfomationCTRL.ChangeSpriteImageObject(0, Path_CharaBustUp+unit_main.GetCharactorAnimeFileName(),0,string.Empty);
                    battleInfomationCTRL.SetActiveObjectParts(12, false);
                }
                else
                {
                    battleInfomationCTRL.ChangeSpriteImageObject(0, Path_CharaBustUp+unit.GetCharactorAnimeFileName(),0, string.Empty);
                    battleInfomationCTRL.SetActiveObjectParts(12, true);
                }

                // n is the displayed maximum HP and m the displayed current HP. The meter runs
                // from m toward m plus damageL out of n, and its seventh argument is the HP text
                // slot for that meter: 5 for player, 7 for player B and 9 for other types.
                n = unit.GetHP_MAXDisplay(1);
                m = unit.GetHPDisplay();

                if (unittypeL == StDefines.UNIT_PLAYER_TYPE_PLAYER)
                {
                    battleInfomationCTRL.SetMeterAnime(StDefines.BATTLE_INFOMATION_METER_ANIMATION_PLAYER_L, 0, m, (m+damageL), n, 30, l+5, 1);
                }
                else
                {
                    if (unittypeL == StDefines.UNIT_PLAYER_TYPE_PLAYER_B)
                    {
                        battleInfomationCTRL.SetMeterAnime(StDefines.BATTLE_INFOMATION_METER_ANIMATION_PLAYER_R, 0, m, (m + damageL), n, 30, l + 7, 1);
                    }
                    else
                    {
                        battleInfomationCTRL.SetMeterAnime(StDefines.BATTLE_INFOMATION_METER_ANIMATION_ENEMY, 0, m, (m + damageL), n, 30, l + 9, 1);
                    }
                }

                // m is reused for the terrain figure in slot 2. It stays 0 for movers; otherwise
                // it is the left side's hitCorrect when the scene order is first attack, and its
                // defence in any other order.
                m = 0;
                if (unit.GetMoveType()!=StDefines.MOVE_TYPE_MOVER)
                {
                    if (sceneInfo.attackOrder ==StDefines.SCENE_ORDER_FIRST_ATTACK)
                    {
                        m = sceneInfo.mapAttribute[i].hitCorrect;
                    }
                    else
                    {
                        m = sceneInfo.mapAttribute[i].defence;
                    }
                }

                battleInfomationCTRL.ChangeText(l + 2, m.ToString());

            }
            else
            {
                // The right side mirrors the left with icon 5, sprite 2 and part 13, but swaps the
                // terrain figure: defence on a first attack and hitCorrect otherwise.
                l = 11;
                unit = unitR;
                battleInfomationCTRL.ChangeIconImages(5, 0, unit.GetUnitType());
                if (animationTypeR!=StDefines.UNIT_CATEGORY_PARENT)
                {
                    n = unit.GetUnitParent();
                    unit_main = unitManager.GetUnitCTRL(n);
                    battleInfomationCTRL.ChangeSpriteImageObject(2, Path_CharaBustUp + unit_main.GetCharactorAnimeFileName(),0, string.Empty);
                    battleInfomationCTRL.SetActiveObjectParts(13, false);
                }
                else
                {
                    battleInfomationCTRL.ChangeSpriteImageObject(2, Path_CharaBustUp + unit.GetCharactorAnimeFileName(),0, string.Empty);
                    battleInfomationCTRL.SetActiveObjectParts(13, true);
                }

                n = unit.GetHP_MAXDisplay(1);
                m = unit.GetHPDisplay();

                if ((unittypeR == StDefines.UNIT_PLAYER_TYPE_ENEMY) || (unittypeR == StDefines.UNIT_PLAYER_TYPE_ENEMY_B))
                {
                    // Right meters take HP text slot 16 for enemy types and 18 for all others.
                    battleInfomationCTRL.SetMeterAnime(3, 0, m, (m + damageR), n, 30, l + 5, 1);
                }
                else
                {
                    battleInfomationCTRL.SetMeterAnime(4, 0, m, (m + damageR), n, 30, l + 7, 1);
                }

                m = 0;
                if (unit.GetMoveType() != StDefines.MOVE_TYPE_MOVER)
                {
                    if (sceneInfo.attackOrder == StDefines.SCENE_ORDER_FIRST_ATTACK)
                    {
                        m = sceneInfo.mapAttribute[i].defence;
                    }
                    else
                    {
                        m = sceneInfo.mapAttribute[i].hitCorrect;
                    }
                }

                battleInfomationCTRL.ChangeText(l + 2, m.ToString());
            }


            // Slots filled for both sides: l is attack, l+1 defence, l+3 name and l+4 level, and
            // l+5 to l+8 hold the displayed current and maximum HP as two pairs.
            battleInfomationCTRL.ChangeText(l, unit.GetP_Attack(1).ToString());
            battleInfomationCTRL.ChangeText(l + 1, unit.GetP_Defense(1).ToString());

            if (StWork.selectLanguage == StDefines.LANGUAGE_ENGLISH)//キャラネーム全角のため英語の場合は80%で収める
            {
                battleInfomationCTRL.ChangeText(l + 3, "<size=80%>" + unit.GetCharactorName() + "</size>");
            }
            else
            {
                battleInfomationCTRL.ChangeText(l + 3, unit.GetCharactorName());
            }

            //---
            battleInfomationCTRL.ChangeText(l + 4, unit.GetLevel().ToString());
            battleInfomationCTRL.ChangeText(l + 5, unit.GetHPDisplay().ToString());
            battleInfomationCTRL.ChangeText(l + 6, unit.GetHP_MAXDisplay(1).ToString());
            battleInfomationCTRL.ChangeText(l + 7, unit.GetHPDisplay().ToString());
            battleInfomationCTRL.ChangeText(l + 8, unit.GetHP_MAXDisplay(1).ToString());
            // Only the left side, where i is 0, fills a third HP pair in slots 9 and 10, the slot
            // the left enemy meter refers to. The right side stops at slot 19.
            if (i==0)
            {
                battleInfomationCTRL.ChangeText(l + 9, unit.GetHPDisplay().ToString());
                battleInfomationCTRL.ChangeText(l + 10, unit.GetHP_MAXDisplay(1).ToString());
            }
        }

    }

    //---------------------------------------------------------------
    public void CloseBattleInfomation()
    {
        // Hides the panel and removes the sprite image object at SIDE_TYPE_BACK from the battle
        // info controller.
        battleInfomationOBJ.SetActive(false);
        battleInfomationCTRL.DeleteSpriteImageObject(StDefines.SIDE_TYPE_BACK);
    }

    //---------------------------------------------------------------
    public void SetMiniMessageSelect2(int select, int number)
    {
        //---
        if (StWork.selectLanguage == StDefines.LANGUAGE_ENGLISH)//引継ぎ確認文を半角にしているため文字間調整
        {
            //---
            miniSelectCTRL.ChangeText(0, "<size=80%><cspace=2em>" + StData.infomationMessageData[number].messageText[StWork.selectLanguage, 0] + "</size></cspace>");
        }
        else
        {
            //---
            miniSelectCTRL.ChangeText(0, StData.infomationMessageData[number].messageText[StWork.selectLanguage, 0]);
        }

        miniSelectCTRL.ChangeText(1, StData.infomationMessageData[number].messageText[StWork.selectLanguage, 1]);
        miniSelectCTRL.ChangeText(2, StData.infomationMessageData[number].messageText[StWork.selectLanguage, 2]);

        //---
        InitCursolSelect
            (42,
             0,
              StDefines.INPUT_KEY_COMMON_CURSOLHOLD,
              select,
              0,
              StDefines.INPUT_KEY_COMMON_CURSOLHOLD,
              1,
              1,
              StDefines.INPUT_KEY_COMMON_CURSOLDEC,
              0,
              1,
              0,
              null,
              InputCTRL.CURSOL_UNUSED,
              0);

        //---
        SetCursolSENumber(42, StSound.SE_CURSOL_S);

        // The window is shown after cursor slot 42 is set up and before the cursor is placed on
        // select; the same select is also passed to InitCursolSelect.
        miniSelectOBJ.SetActive(true);

        //---
        SetCursolSelect(select, 42);
    }

    //---------------------------------------------------------------
    public void CloseMiniMessageWindow()
    {
        miniSelectOBJ.SetActive(false);
        // Resets the window to its parent's origin, so a position applied while it was open does
        // not carry over to the next opening.
        miniSelectOBJ.transform.localPosition = new Vector3(0f, 0f, 0f);

    }

    //---------------------------------------------------------------
    public void SetSystemMessageWindow(int infonumber, int linecount, Vector3 windowpos)
    {
        int i;
        string msg = string.Empty;
        for (i=0;i<linecount;i++)
        {
            msg = msg+StData.infomationMessageData[infonumber].messageText[StWork.selectLanguage, i];
            if (i!=linecount-1)
            {
                msg = msg + "\r\n";
            }
        }

        // Only part 2 of the system message board is shown. This window registers no cursor,
        // unlike the select variants, which show part 0, 1 or 3.
        systemMessageCTRL.SetActiveObjectParts(0, false);
        systemMessageCTRL.SetActiveObjectParts(1, false);
        systemMessageCTRL.SetActiveObjectParts(2, true);
        systemMessageCTRL.SetActiveObjectParts(3, false);

        systemMessageCTRL.ChangeText(7, msg);

        systemMessageOBJ.SetActive(true);
        // windowpos is applied as the local position after the board is activated.
        systemMessageOBJ.transform.localPosition = windowpos;
    }

    //---------------------------------------------------------------
    public void SetSystemMessageSelectL2(int number, int message, string instr, int data, int select = 0)
    {
        //システムメッセージボード
        int i;
        string msg = string.Empty;

        // Messages 143, 145 and 175 use a layout built from this message and the one after it,
        // message + 1. Every other message uses a layout built from message alone, with an
        // optional name inserted.
        if ((message == StDefines.INFOMATION_MESSAGE_143) ||
            (message == StDefines.INFOMATION_MESSAGE_145) ||
            (message == StDefines.INFOMATION_MESSAGE_175))
        {
            if (message == StDefines.INFOMATION_MESSAGE_143)
            {
                i = scenarioInfoData[number].storyNumber;

                //チャプター場面以外
                if ((i >= GameStoryCreate.STORY_NUMBER_PROLOGUE) &&
                    (i <= GameStoryCreate.STORY_NUMBER_EPILOGUE_9))
                {
                    msg = scenarioInfoData[number].storyNumber.ToString();

                    //---
                    if (StWork.selectLanguage == StDefines.LANGUAGE_ENGLISH)
                    {
                        // English puts the number after the label and other languages put it
                        // before. For story 5 that gives the label then 5 in English, and 5 then
                        // the label otherwise, each followed by a space.
                        msg = StData.infomationMessageData[message].messageText[StWork.selectLanguage, 0] + msg + " ";
                    }
                    else
                    {
                        msg = msg + StData.infomationMessageData[message].messageText[StWork.selectLanguage, 0] + " ";
                    }
                }
                else
                {
                    msg = msg + StData.gameSystemWordData[27].worddata[StWork.selectLanguage] + " ";
                }

                //---
                msg = msg + scenarioInfoData[number].scenarioName[StWork.selectLanguage] + " " + "\n";
            }
            else
            {
                msg = StData.infomationMessageData[message].messageText[StWork.selectLanguage, 0] + "\n";
            }
            msg = msg + StData.infomationMessageData[message].messageText[StWork.selectLanguage, 1] + "\n";
            msg = msg + StData.infomationMessageData[message].messageText[StWork.selectLanguage, 2] + "\n";
            msg = msg + StData.infomationMessageData[message].messageText[StWork.selectLanguage, 3] + "\n";

            //---
            i = 8;
            systemMessageCTRL.ChangeText(i + 0, msg + StData.infomationMessageData[message + 1].messageText[StWork.selectLanguage, 0]);
            systemMessageCTRL.ChangeText(i + 1, StData.infomationMessageData[message + 1].messageText[StWork.selectLanguage, 1]);
            systemMessageCTRL.ChangeText(i + 2, StData.infomationMessageData[message + 1].messageText[StWork.selectLanguage, 2]);
        }
        else
        {
            msg = StData.infomationMessageData[message].messageText[StWork.selectLanguage, 0] + "\n";
            msg = msg + StData.infomationMessageData[message].messageText[StWork.selectLanguage, 1];
            if (message == StDefines.INFOMATION_MESSAGE_147)
            {
                msg = msg + unitManager.GetMagicData(data).name[StWork.selectLanguage];
            }
            //使用停止した項目です念のためエラー出ないようにだけしておく
            if (message == StDefines.INFOMATION_MESSAGE_148)
            {
                msg = msg + unitManager.GetSkillData(data).name[StWork.selectLanguage];
            }
            //---
            if (message == StDefines.INFOMATION_MESSAGE_149)
            {
                msg = msg + unitManager.GetClassData(data).name[StWork.selectLanguage];
            }
            msg = msg + instr + "\n";
            msg = msg + StData.infomationMessageData[message].messageText[StWork.selectLanguage, 2] + "\n";

            i = 8;
            systemMessageCTRL.ChangeText(i + 0, msg);
            systemMessageCTRL.ChangeText(i + 1, StData.infomationMessageData[message].messageText[StWork.selectLanguage, 3]);
            systemMessageCTRL.ChangeText(i + 2, StData.infomationMessageData[message].messageText[StWork.selectLanguage, 4]);
        }

        //---
        InitCursolSelect
            (13,
            0,
            StDefines.INPUT_KEY_COMMON_CURSOLHOLD,
                select,
            0,
                StDefines.INPUT_KEY_COMMON_CURSOLHOLD,
                1,
                1,
                StDefines.INPUT_KEY_COMMON_CURSOLDEC,
                0,
                1,
            0,
            null,
            InputCTRL.CURSOL_UNUSED,
                StDefines.SYSTEM_MESSAGE_REINPUT);

        //---
        SetCursolSENumber(13, StSound.SE_CURSOL_S);

        // Only board part 3 is shown for this layout. Cursor slot 13 is shared with
        // SetSystemMessageSelect2, which passes 0 where this method passes SYSTEM_MESSAGE_REINPUT.
        systemMessageCTRL.SetActiveObjectParts(0, false);
        systemMessageCTRL.SetActiveObjectParts(1, false);
        systemMessageCTRL.SetActiveObjectParts(2, false);
        systemMessageCTRL.SetActiveObjectParts(3, true);

        systemMessageOBJ.SetActive(true);

        //---
        SetCursolSelect(select, 13);
    }

    //---------------------------------------------------------------
    public void SetSystemMessageSelect3(int number, int select = 0)
    {
        //システムメッセージボード
        int i = 3;

        //---
        systemMessageCTRL.ChangeText(i + 0, StData.infomationMessageData[number].messageText[StWork.selectLanguage, 0]);
        systemMessageCTRL.ChangeText(i + 1, StData.infomationMessageData[number].messageText[StWork.selectLanguage, 1]);
        systemMessageCTRL.ChangeText(i + 2, StData.infomationMessageData[number].messageText[StWork.selectLanguage, 2]);
        systemMessageCTRL.ChangeText(i + 3, StData.infomationMessageData[number].messageText[StWork.selectLanguage, 3]);



        //---
        InitCursolSelect
            (14,
             0,
              3,
              select,
              0,
              3,
              1,
              1,
              StDefines.INPUT_KEY_COMMON_CURSOLDEC,
              0,
              1,
              0,
              null,
              InputCTRL.CURSOL_UNUSED,
              StDefines.SYSTEM_MESSAGE_NORETURN);

        //---
        SetCursolSENumber(14, StSound.SE_CURSOL_S);

        systemMessageCTRL.SetActiveObjectParts(0, false);
        systemMessageCTRL.SetActiveObjectParts(1, true);
        systemMessageCTRL.SetActiveObjectParts(2, false);
        systemMessageCTRL.SetActiveObjectParts(3, false);

        systemMessageOBJ.SetActive(true);

        //---
        SetCursolSelect(select, 14);
    }

    //---------------------------------------------------------------
    public void SetSystemMessageSelect2(int number, int select=0)
    {
        //システムメッセージボード
        int i = 0;

        //---
        systemMessageCTRL.ChangeText(i + 0, StData.infomationMessageData[number].messageText[StWork.selectLanguage, 0]);
        systemMessageCTRL.ChangeText(i + 1, StData.infomationMessageData[number].messageText[StWork.selectLanguage, 1]);
        systemMessageCTRL.ChangeText(i + 2, StData.infomationMessageData[number].messageText[StWork.selectLanguage, 2]);


        //---
        InitCursolSelect
            (13,
             0,
              StDefines.INPUT_KEY_COMMON_CURSOLHOLD,
              select,
              0,
              StDefines.INPUT_KEY_COMMON_CURSOLHOLD,
              1,
              1,
              StDefines.INPUT_KEY_COMMON_CURSOLDEC,
              0,
              1,
              0,
              null,
              InputCTRL.CURSOL_UNUSED,
              0);

        //---
        SetCursolSENumber(13, StSound.SE_CURSOL_S);

        // The three-line layout uses text slots 0 to 2 and only board part 0, with cursor slot 13
        // and 0 as the last argument.
        systemMessageCTRL.SetActiveObjectParts(0, true);
        systemMessageCTRL.SetActiveObjectParts(1, false);
        systemMessageCTRL.SetActiveObjectParts(2, false);
        systemMessageCTRL.SetActiveObjectParts(3, false);

        systemMessageOBJ.SetActive(true);

        //---
        SetCursolSelect(select, 13);
    }

    //---------------------------------------------------------------
    public void SetScenarioMessageSelect3(int category, int scenarioNumber, int playNumber)
    {
        int d;
        int i;
        //システムメッセージボード
        string msg = string.Empty;

        // Scans the first messageDataCount event messages for the first one whose category,
        // scenario number and play number all match. d stays -1 until a match is found, and the
        // search stops at the first match.
        d = -1;
        for(i = 0; i < messageDataCount; i++)
        {
            if(StData.eventMessageList.messageData[i].category != category)
            {
                continue;
            }
            if(StData.eventMessageList.messageData[i].scenarioNumber != scenarioNumber)
            {
                continue;
            }
            if(StData.eventMessageList.messageData[i].playNumber != playNumber)
            {
                continue;
            }

            d = i;
            break;
        }

        string[] data = StData.eventMessageList.messageData[d].message[StWork.selectLanguage].Split('\n');
        
        //---
        i = 3;
        systemMessageCTRL.ChangeText(i + 0, data[0]);
        systemMessageCTRL.ChangeText(i + 1, data[1]);
        systemMessageCTRL.ChangeText(i + 2, data[2]);
        systemMessageCTRL.ChangeText(i + 3, data[3]);



        //---
        InitCursolSelect
            (14,
             0,
              3,
              0,
              0,
              3,
              1,
              1,
              StDefines.INPUT_KEY_COMMON_CURSOLDEC,
              0,
              1,
              0,
              null,
              InputCTRL.CURSOL_UNUSED,
              StDefines.SYSTEM_MESSAGE_NORETURN);

        //---
        SetCursolSENumber(14, StSound.SE_CURSOL_S);

        // Board part 1 and cursor slot 14 with SYSTEM_MESSAGE_NORETURN match
        // SetSystemMessageSelect3, but here the cursor always starts at 0.
        systemMessageCTRL.SetActiveObjectParts(0, false);
        systemMessageCTRL.SetActiveObjectParts(1, true);
        systemMessageCTRL.SetActiveObjectParts(2, false);
        systemMessageCTRL.SetActiveObjectParts(3, false);

        systemMessageOBJ.SetActive(true);

        //---
        SetCursolSelect(0, 14);
    }

}
