/*
 * Switches the language of the window manager's UI and holds a few UI helpers. ChangeLanguage
 * walks a fixed list of windows, each paired with an array of child names. ChangeLanguageText
 * fills each named child's TextMeshPro from the shared word table and returns the advanced index,
 * so each window continues where the previous one stopped. Other members recursively relayer a
 * hierarchy, pick character graphic path sets by mode and pass the mode to the talk window, and
 * hold cursor tables and a color palette.
 */
using GameCommon;
using UnityEngine;
using TMPro;

public partial class WindowManager : MonoBehaviour
{
  	/// <summary>
  	/// Depth-first over the hierarchy below obj; obj itself is left unchanged. Every descendant
  	/// gets the fixed layer 5, while layerstr is used only as the SpriteRenderer sorting layer
  	/// name.
  	/// </summary>
  	public void ChangeAllChildrenLayer(GameObject obj, string layerstr)
    {
        SpriteRenderer renderer;
        Transform objchild = obj.GetComponentInChildren<Transform>();
        if (objchild.childCount <= 0)
        {
            return;
        }
        foreach (Transform child in objchild)
        {
            child.gameObject.layer = 5;
            renderer = child.gameObject.GetComponent<SpriteRenderer>();
            if (renderer != null)
            {
                renderer.sortingLayerName = layerstr;
            }
            ChangeAllChildrenLayer(child.gameObject, layerstr);
        }
    }
    
    public int ChangeLanguageText(GameObject go, string[] textobject, int index)
    {
    	int i, len = textobject.Length;
    	
    	if(go != null)
    	{
    		Debug.Log("[ ★■■■■■■ ChangeLanguageText ] go.name=" + go.name + " / index=" + index);
			GameObject setGameObject, contents = go.transform.GetChild(0).gameObject;
			// The index advances once per name whether or not the child is found, so each name
			// stays tied to its own word entry. Example: index 79 with three names returns 82.
			for(i = 0; i < len; i++)
			{
				Debug.Log("[ ★■■■■■■ textobject[i] ] textobject[i]=" + textobject[i] + " / index=" + i);
				// Names are looked up only under the first child of go, not under go itself.
				Transform found = contents.transform.Find(textobject[i]);
				setGameObject = found != null ? found.gameObject : null;
				if(setGameObject == null)
				{
					index++;
					continue;
				}
				TextMeshPro tmpro;
				tmpro = setGameObject.GetComponent<TextMeshPro>();
				tmpro.SetText(StData.gameSystemWordData[index].worddata[StWork.selectLanguage]);
				
				index++;
			}
		}
		else
		{
			// A missing window still uses up its share of entries, so later windows keep their
			// positions in the word table.
			index += len;
		}
		return index;
	}

    public void ChangeLanguage()
    {
    	// The order of these calls and the length of each array set the layout of
    	// gameSystemWordData from entry 79 onward. Inserting, removing or reordering a call shifts
    	// every later window's words.
    	int index = 0;
    	
    	index = ChangeLanguageText(titleSelectorOBJ, titleSelector_translation, 79);
    	// Both title selectors start at 79 with the same names, so they get identical words. Only
    	// this second call's result carries on to the config menu.
    	index = ChangeLanguageText(titleSelectorUOBJ, titleSelector_translation, 79);
    	index = ChangeLanguageText(configMenuOBJ, configMenu_translation, index);
    	index = ChangeLanguageText(vicinityMapOBJ, vicinityMap_translation, index);
    	index = ChangeLanguageText(minimapInfomationOBJ, minimapInfomation_translation, index);
    	index = ChangeLanguageText(commanderChangeOBJ, commanderChange_translation, index);
    	index = ChangeLanguageText(overallCommandOBJ, overAllCommand_translation, index);
    	index = ChangeLanguageText(unitListOBJ, unitList_translation,index);
    	index = ChangeLanguageText(preResultWindowOBJ, preResult_translation, index);
    	index = ChangeLanguageText(commanderInformationOBJ, commanderInfo_translation, index);
    	index = ChangeLanguageText(commanderMenuOBJ, commanderMenu_translation, index);
    	index = ChangeLanguageText(magicSelectOBJ, magicSelect_translation, index);
    	index = ChangeLanguageText(mercenaryCommandOBJ, mercenaryCommand_translation, index);
    	index = ChangeLanguageText(unitCommandOBJ, unitCommand_translation, index);
    	index = ChangeLanguageText(standbyMenuOBJ, standbyMenu_translation, index);
    	index = ChangeLanguageText(epilogueMessageOBJ, epilogue_translation, index);
    	index = ChangeLanguageText(winLoseWindowOBJ, winLoseWindow_translation, index);
    	index = ChangeLanguageText(standbyCommanderListOBJ, standbyCommanderList_translation, index);
    	index = ChangeLanguageText(standbyMercenaryBuyOBJ, standbyMercenaryBuy_translation, index);
    	index = ChangeLanguageText(stageResultOBJ, stageResult_translation, index);
    	index = ChangeLanguageText(battleInfomationOBJ, battleInfomation_translation, index);
    	index = ChangeLanguageText(backLogWindowOBJ, backlog_translation,index);
    	index = ChangeLanguageText(mainMenuOBJ, mainMenu_translation,index);
    	index = ChangeLanguageText(classTreeOBJ, classTree_translation,index);
    	index = ChangeLanguageText(skillMenuOBJ, skillList_translation,index);
    	index = ChangeLanguageText(standbyMercenaryListOBJ, mercenaryList_translation,index);
    	index = ChangeLanguageText(itemListOBJ, itemList_translation,index);
    	index = ChangeLanguageText(itemShopOBJ, itemShop_translation,index);
    	index = ChangeLanguageText(expGetWindowOBJ, expGetWindow_translation, index);
    	index = ChangeLanguageText(saveLoadMenuOBJ, saveLoad_translation,index);
    	index = ChangeLanguageText(scenarioTreeOBJ, scenarioTree_translation,index);
    	index = ChangeLanguageText(languageSelectOBJ, languageSelect_translation, index);
    }
    
    public void SetCharactorGraphicPath(int mode)
    {
  		// Modes 0 and 2 select the base path set, and any other mode selects the _U set.
  		// Path_CharaSD and Path_InGameManual are the same in both branches.
  		if(mode == 0 || mode == 2)
  		{
  			Path_CharaFace = GameData.Path_CharaFace;
	        Path_CharaSD = GameData.Path_CharaSD;
	        Path_CharaBustUp = GameData.Path_CharaBustUp;
	        Path_CharaStand = GameData.Path_CharaStand;
	        Path_UIStand = GameData.Path_UIStand;
	        Path_MVPStand = GameData.Path_MVPStand;
	        Path_CharaSelect = GameData.Path_CharaSelect;
			Path_InGameManual = GameData.Path_InGameManual;
		}
		else
		{
			Path_CharaFace = GameData.Path_CharaFace_U;
	        Path_CharaSD = GameData.Path_CharaSD;
	        Path_CharaBustUp = GameData.Path_CharaBustUp_U;
	        Path_CharaStand = GameData.Path_CharaStand_U;
	        Path_UIStand = GameData.Path_UIStand_U;
	        Path_MVPStand = GameData.Path_MVPStand_U;
	        Path_CharaSelect = GameData.Path_CharaSelect_U;
			Path_InGameManual = GameData.Path_InGameManual;
		}
		
		SetCharactorGraphicPath_TalkWindow(mode);
    }
    
    public void SetCharactorGraphicPath_TalkWindow(int mode)
    {
    	// The talk window is optional, so when it is absent only this manager's paths change.
    	if(talkWindowSmallCTRL == null)
    	{
    		return;
    	}
    	talkWindowSmallCTRL.SetCharactorGraphicPath(mode);
    }
    
    /// <summary>
    /// One row per cursor position, with four entries each. Every entry is either a row index into
    /// this same table (0–13) or -1.
    /// </summary>
    public int[,] classtreeCursolData = new int[14, 4]
    {
        {-1,-1,-1, 1},
        {-1, 2, 0, 3},
        { 1,-1,-1, 4},
        {-1, 4, 1, 6},
        { 3, 5, 2, 7},
        { 4,-1,-1, 8},
        {-1, 7, 3,10},
        { 6, 8, 4,11},
        { 7, 9, 5,12},
        { 8,-1,-1,13},
        {-1,11, 6,-1},
        {10,12, 7,-1},
        {11,13, 8,-1},
        {12,-1, 9,-1},
    };
    
    /// <summary>
    /// Same shape as the class tree table, with 15 rows whose entries are row indices 0–14 or -1.
    /// </summary>
    public int[,] unitFormationCursolData = new int[15, 4]
    {
    	{-1, 2, 12,  1},
    	{-1, 3,  0, -1},
    	{ 0, 4, 13,  3},
    	{ 1, 5,  2, -1},
    	{ 2, 6, 14,  5},
    	{ 3, 7,  4, -1},
    	{ 4, 8, -1,  7},
    	{ 5,10,  6, -1},
    	{ 6,-1, -1,  9},
    	{ 6,-1,  8, 10},
    	{ 7,-1,  9, 11},
    	{ 7,-1, 10, -1},
    	{14,13, -1,  0},
    	{12,14, -1,  2},
    	{13,12, -1,  4},
    };
    
    private int MakeScenarioInfoIndex(int scenarioNumber)
    {
    	// Returns the first row matching both the current game selection and the scenario number.
    	// When nothing matches it returns 0, which cannot be told apart from a real match at row
    	// 0.
    	int i, index = 0;
    	
        for(i = 0; i < scenarioInfoDataCount; i++)
        {
        	if(scenarioInfoData[i].category != gameSystemWork.gameSelect)
			{
				continue;
			}
			if(scenarioInfoData[i].scenarioNumber != scenarioNumber)
			{
				continue;
			}
        	index = i;
        	break;
        }
        
    	return index;
    }
    
    public string[] animationState = { "Idle0", "sel", "on" };
    
    /// <summary>
    /// Eight colors at 0.8 alpha; the last four are the first four with the lit channels lowered to
    /// 0.6.
    /// </summary>
    private Color[] p = new Color[]
    {
        new Color(0f, 0f, 1f, 0.8f),
        new Color(0f, 1f, 0f, 0.8f),
        new Color(1f, 0f, 0f, 0.8f),
        new Color(1f, 0f, 1f, 0.8f),
        new Color(0f, 0f, 0.6f, 0.8f),
        new Color(0f, 0.6f, 0f, 0.8f),
        new Color(0.6f, 0f, 0f, 0.8f),
        new Color(0.6f, 0f, 0.6f, 0.8f)
    };
};
