/*
 * Loads effect definitions from a CSV text resource into parallel arrays indexed by effect number,
 * then spawns effect instances from them and tracks their playback. Initialize must run first,
 * because it parses the CSV, stores the sound controller, loads the shared container prefab and
 * creates the tracking list. PlayEffect instantiates that container and hands its EffectCTRL the
 * row's prefab, animator, particle and two sound settings. A spawned effect can join a blocking
 * list polled by CheckEffectPlay, fill a single non-blocking slot polled by
 * CheckEffectPlayNonBlock, or stay untracked. Magic effects use their own single slot, and each
 * new one destroys the previous one.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using GameCommon;

public class EffectManager : MonoBehaviour
{
	SoundPlayerCTRL soundCTRL;

	public GameObject parentPrefab;
	public GameObject[] effectPrefab;
	public string[] prefabNameList;
	public string[] prefabAnimatorList;
	public string[] prefabParticleList;
	/// <summary>
	/// Two sound entries per effect row: index 0 comes from CSV columns 5 and 6, index 1 from
	/// columns 7 and 8; seTiming is laid out the same way.
	/// </summary>
	public int[,] seNumber;
	public float[,] seTiming;
	public int effectDataCount;			// アニメーションの数
	
	/// <summary>
	/// Effects spawned with checkflag 1; destroyed entries become null and are pruned by
	/// CheckEffectPlay.
	/// </summary>
	public List<GameObject> effectOBJ;
	public GameObject magicEffectPrefab;
	public GameObject nonblockEffectOBJ;

	int effectStatus;

	/// <summary>
	/// Rows before START are header rows; the START row names the columns, and each following row
	/// up to END defines one effect. Returns the number of rows actually stored.
	/// </summary>
	public int ReadCSV_EffectData(string path){
		string[] reader_data, split_data;
		// Empty fields are dropped, so a blank CSV cell would shift every later column left; cells
		// must hold at least a placeholder character to keep column positions.
		var option = StringSplitOptions.RemoveEmptyEntries;
		TextAsset csv_file = Resources.Load<TextAsset>(path);
		reader_data = csv_file.text.Split(new char[] {'\r', '\n'}, option);
		char[] delimiter = new char[] {','};
        int totalRow = reader_data.Length;
        int i, ii, jj, started, totalItem, topItem, startItem, iii;
        List <string> itemName = new List<string>();
        List <string>[] itemList;
        int[] itemCount;
        effectDataCount = 0;

        started = 0;
        startItem = 0;
        totalItem = 0;
        for (i = 0; i < totalRow; i++){
        	split_data = reader_data[i].Split(delimiter, option);
        	if (split_data.Length == 0){
        		continue;
        	}
        	if (started == 0){
				if ((split_data[0] == "START")||(split_data[0] == "start")||(split_data[0] == "Start")){
					started = 1;
					startItem = i;
					// totalItem is the column count of the START row and sizes the per-column
					// lists below.
					totalItem = reader_data[i].Split(delimiter, option).Length;
				}
        	}
        	else{
				if ((split_data[0] == "END")||(split_data[0] == "end")||(split_data[0] == "End")){
					break;
				}
				effectDataCount++;
			}
		}

		// #ENUM,Encount,xxx,xxx,----
		// #SELFLIST,OrgName,xxx
		itemName = new List<string>();
		itemList = new List<string>[totalItem];
		itemCount = new int[totalItem];
		split_data = reader_data[startItem].Split(delimiter, option);
		for (i = 0; i < totalItem; i++){
        	itemName.Add(split_data[i]);
			itemList[i] = new List<string>();
			itemCount[i] = 0;
		}

		topItem = -1;
		for (i = 0; i < totalRow; i++){
			split_data = reader_data[i].Split(delimiter, option);
			if (split_data.Length == 0){
				continue;
			}
			if (split_data[0] != "ENUMTOP"){
				continue;
			}
			topItem = i;
			break;
		}
		// For each column, header rows between ENUMTOP and START are scanned: an ENUM row whose
		// second field names the column adds its remaining fields as values, a SELFLIST row copies
		// the named column from every data row, and a STRING row sets the count to -1. An ENUMTOP
		// on the first line gives 0 and skips this block.
		if (topItem > 0){
			for (i = 0; i < totalItem; i++){
				for (ii = topItem; ii < startItem; ii++){
					split_data = reader_data[ii].Split(delimiter, option);
					if (split_data.Length == 0){
						continue;
					}
					if ((split_data[0] == "START")||(split_data[0] == "start")||(split_data[0] == "Start")){
						break;
					}
					if ((split_data[0] != "ENUM")&&(split_data[0] != "SELFLIST")&&(split_data[0] != "STRING")){
						continue;
					}
					if (itemName[i] != split_data[1]){
						continue;
					}
					if (split_data[0] == "ENUM"){
						jj = reader_data[ii].Split(delimiter, option).Length - 2;
						for (iii = 0; iii < jj; iii++){
							itemList[i].Add(split_data[2 + iii]);
							itemCount[i] += 1;
						}
					}
					else if (split_data[0] == "SELFLIST"){
						int orgIndex = 0;
						for (iii = 0; iii < totalItem; iii++){
							if (itemName[iii] != split_data[2]){
								continue;
							}
							orgIndex = iii;
							break;
						}
						for (iii = 0; iii < effectDataCount; iii++){
							split_data = reader_data[startItem + iii + 1].Split(delimiter, option);
							if (split_data.Length == 0){
								continue;
							}
							itemList[i].Add(split_data[orgIndex]);
							itemCount[i] += 1;
						}
					}
					else{
						itemCount[i] = -1;
					}
				}
			}

		}

        prefabNameList = new string[effectDataCount];
        prefabAnimatorList = new string[effectDataCount];
        prefabParticleList = new string[effectDataCount];
        seNumber = new int[effectDataCount,2];
        seTiming = new float[effectDataCount,2];

		ii = 0;
        for (i = 0; i < effectDataCount; i++){
        	split_data = reader_data[(startItem + i + 1)].Split(delimiter, option);
			if (split_data.Length == 0){
				continue;
			}
			if ((split_data[0] == "END")||(split_data[0] == "end")||(split_data[0] == "End")){
				break;
			}
			// A value of one character or less is stored as empty, so a placeholder like "-" means
			// none. Example: "0,Hit,Effects/Hit,-,Spark,3,0.1,0,0" stores prefab "Effects/Hit",
			// animator empty, particle "Spark", seNumber[0,0]=3, seTiming[0,0]=0.1.
			if (split_data[2].Length <= 1){
				prefabNameList[ii] = string.Empty;
			}
			else{
				prefabNameList[ii] = split_data[2];
			}
			if (split_data[3].Length <= 1){
				prefabAnimatorList[ii] = string.Empty;
			}
			else{
				prefabAnimatorList[ii] = split_data[3];
			}
			if (split_data[4].Length <= 1){
				prefabParticleList[ii] = string.Empty;
			}
			else{
				prefabParticleList[ii] = split_data[4];
			}
			// A non-numeric value here throws and stops the whole load.
			seNumber[ii,0] = int.Parse(split_data[5]);
			seTiming[ii,0] = float.Parse(split_data[6]);
			seNumber[ii,1] = int.Parse(split_data[7]);
			seTiming[ii,1] = float.Parse(split_data[8]);
			ii++;

		}
		effectDataCount = ii;

		return effectDataCount;
	}

    /// <summary>
    /// Always removes index 0, so the loop runs over the original count and leaves the list empty;
    /// Unity destroys the objects at the end of the frame.
    /// </summary>
    public void DeleteEffect(){
		int effect_total = effectOBJ.Count;
		int i;
		for (i = 0; i < effect_total; i++){
			if (effectOBJ[0] != null){
				Destroy(effectOBJ[0]);
			}
			effectOBJ.RemoveAt(0);
		}
    }


    // return 0は再生完了
    public int CheckEffectPlay(){
    	int i;
    	int orgcount = 0;
		int effect_total = effectOBJ.Count;
		// orgcount advances only on kept entries because RemoveAt shifts the next entry into the
		// same index.
		for (i = 0; i < effect_total; i++){
			if (effectOBJ[orgcount] == null){
				effectOBJ.RemoveAt(orgcount);
				continue;
			}
			orgcount++;
		}
		return effectOBJ.Count;
    }

    /// <summary>
    /// Returns 1.0 when no non-blocking effect exists or it has been destroyed, otherwise the
    /// controller's animation time.
    /// </summary>
    public float CheckEffectPlayNonBlock(){
		if (nonblockEffectOBJ == null){
    		return 1.0f;
    	}

		EffectCTRL thisEffect = nonblockEffectOBJ.GetComponent<EffectCTRL>();
		return thisEffect.GetAnimeTime();
	}

    public int CheckMagicEffectPlay(){
    	// The slot reads as null once the instance is destroyed, so this gives 0 after the effect
    	// removes itself.
    	if (magicEffectPrefab == null){
    		return 0;
    	}
    	return 1;
    }

	public GameObject PlayMagicEffect(MagicData magicdata, int number, Vector3 pos, GameObject parentobj){
		if (magicEffectPrefab != null){
			Destroy(magicEffectPrefab);
		}
		GameObject thisMagicEffect;
		// 1 uses the target-position effect, 2 the target-unit effect, any other number the self
		// effect.
		switch (number){
			case 1:
				thisMagicEffect = (GameObject)Resources.Load( magicdata.effectTargetPos );
				break;
			case 2:
				thisMagicEffect = (GameObject)Resources.Load( magicdata.effectTargetUnit );
				break;
			default:
				thisMagicEffect = (GameObject)Resources.Load( magicdata.effectSelf );
				break;
		}
		magicEffectPrefab = GameObject.Instantiate(thisMagicEffect);

		if (parentobj != null){
			// Passing false keeps the prefab's local transform values, so pos below is relative to
			// the new parent.
			magicEffectPrefab.transform.SetParent(parentobj.transform, false);
		}
		else{
			magicEffectPrefab.transform.SetParent(this.transform, false);
		}
		magicEffectPrefab.transform.localPosition = pos;
		return magicEffectPrefab;
	}

	public GameObject PlayEffect(int animeNumber,Vector3 pos, GameObject parentobj, int checkflag, int number = 0){

		// Guards against indices past the parsed rows; the arrays are sized by the row count.
		if (animeNumber >= effectDataCount){
			return null;
		}
		GameObject prefabobj;
		EffectCTRL effectctrl;

		prefabobj = (GameObject)Resources.Load(prefabNameList[animeNumber]);
		GameObject effectPrefabCopy = GameObject.Instantiate(parentPrefab);

		if (parentobj != null){
			effectPrefabCopy.transform.SetParent(parentobj.transform, false);
		}
		else{
			effectPrefabCopy.transform.SetParent(this.transform, false);
		}
		effectPrefabCopy.transform.localPosition = pos;

		effectctrl = effectPrefabCopy.GetComponent<EffectCTRL>();
		effectctrl.Initialize(soundCTRL,prefabobj, prefabAnimatorList[animeNumber], prefabParticleList[animeNumber], 
								seNumber[animeNumber,0], seNumber[animeNumber,1], seTiming[animeNumber,0], seTiming[animeNumber,1]);
		// Pruning before adding keeps the blocking list free of finished effects.
		if (checkflag == 1){
			CheckEffectPlay();
			effectOBJ.Add(effectPrefabCopy);
		}
		if (checkflag == 2){
			// Overwrites any earlier non-blocking reference without destroying that object.
			nonblockEffectOBJ = effectPrefabCopy;
		}
		if (number > 0){
			if (animeNumber == 15){	// 16:TURNが入っている
				effectctrl.SetTextMesh("phase_player_pr/phase_player/TURNNumber", number.ToString());
			}
		}
		return effectPrefabCopy;
	}
	public GameObject PlayEffect(int animeNumber, GameObject parentobj, int checkflag){
		// Spawns at the parent's local origin and sets no number text.
		return PlayEffect(animeNumber, new Vector3(0,0,0), parentobj, checkflag, 0);
	}

	// Use this for initialization
	public void Initialize(string csvname, string filename, SoundPlayerCTRL soundctrl) {
		// Must run before the array allocation below, which is sized by the effectDataCount it
		// sets.
		ReadCSV_EffectData(csvname);
		soundCTRL = soundctrl;
		parentPrefab = (GameObject)Resources.Load(filename);
		effectPrefab = new GameObject[effectDataCount];
		effectOBJ = new List<GameObject>();
		magicEffectPrefab = null;
	}

	void Awake() {
	}

	void Start() {
	}

	public void myUpdate() {
	}
}
