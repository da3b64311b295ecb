/*
 * Instantiates an animation prefab from Resources under a root object, then finds named child
 * parts and caches them in parallel arrays, each indexed by its position in the list passed in:
 * meters, text meshes, animated sprites with their parents, image slots and plain objects. It also
 * loads the icon sprite sheets. Initialize must run before any other method, since they all index
 * those arrays. A meter animation is armed by SetMeterAnime or UpdateMeterAnime, and each later
 * CallMeterAnime call advances every armed meter by one step, sets its frozen Animator to a
 * normalized time and refreshes its linked text.
 */
using System.Collections.Generic;
using UnityEngine;
using TMPro;

public class AnimationPartsCTRL : MonoBehaviour {
	/// <summary>
	/// Initialize joins fileDir and animeName with no separator to form the Resources path, so
	/// fileDir must end with its own separator.
	/// </summary>
	public string fileDir;
	public string animeName;
	public GameObject animationOBJ;
	public GameObject[] parentOBJ;
	public GameObject[] spriteOBJ;
	/// <summary>
	/// spriteOBJ, parentOBJ and spriteAnime share one index, taken from the position in
	/// spritepartslist.
	/// </summary>
	public Animator[] spriteAnime;

	public GameObject[] meterOBJ;
	public Animator[] meterAnime;
	/// <summary>
	/// meterAnimeTime holds the total step count of a meter animation, and -1 marks the meter idle
	/// so CallMeterAnime skips it; meterAnimeCount is the current step.
	/// </summary>
	public int[] meterAnimeTime;
	public int[] meterAnimeCount;
	public int[] meterAnimeFlag;	// ★０＝減少／１＝増加 ２＝変化..
	public int[] meterNumberBefore;
	public int[] meterNumberAfter;
	public int[] meterNumberMAX;
	/// <summary>
	/// meterNumberBase is added to the displayed number when the meter flag is non-zero.
	/// </summary>
	public int[] meterNumberBase=null;	// ゲージ[1=>1]

	/// <summary>
	/// For each meter, this holds an index into textOBJ, and a negative value means no text is
	/// updated.
	/// </summary>
	public int[] textObjectIndex;	// []=textOBJ[]Index

	public GameObject[] textOBJ;
	public TextMeshPro[] textMesh;

	public GameObject[] spriteImageOBJ;
	/// <summary>
	/// These hold the instances created by ChangeSpriteImageObject. Each instance is renamed to its
	/// load path so that path can be compared later to detect an unchanged request.
	/// </summary>
	public GameObject[] spriteImageOBJPrefab;
	public SpriteRenderer[] spriteImageRenderer;
	public GameObject[] animationPartsOBJ;

	// Icon 画像リスト
	public List<Sprite[]>	iconSprite;
	/// <summary>
	/// Initialize loads these sheets in this order, so the icon argument of ChangeIconImages is an
	/// index into this array.
	/// </summary>
	public static string[] IconSpriteFilename=new string[]{
		"UI/Common/Icon/UnitTypeIcon0",				//  4 ユニット タイプ アイコン
		"UI/Common/Icon/ItemIcon0",					//  4 アイテム アイコン
		"UI/Common/Icon/MagicIcon0",				//  2 魔法 アイコン
		"UI/Common/Icon/SkillIcon0",				//  9 スキル アイコン
		"UI/Common/Icon/StatusIcon1",				// 10 状態異常 アイコン
		"UI/Common/Icon/ChallengeModeIcon0",		//  9 チャレンジ モード アイコン
		"UI/Common/Icon/ChallengeModeIcon1",		//  2 チャレンジ モード アイコン
	};

	// 画像の差し替え
	public void ChangeIconImages(int index, int icon, int number)
	{
        // Image slots whose object has no SpriteRenderer are ignored.
        if(spriteImageRenderer[index]==null)	return;		// [PARENT/NULL]

		// A negative icon set or frame number hides the slot instead of changing it.
		if(icon <=-1 || number <=-1) {
			spriteImageOBJ[index].SetActive(false);
			return;
		}
		spriteImageOBJ[index].SetActive(true);
		Sprite[]	sp=iconSprite[icon];
		// In icon set 2, numbers 5 to 8 all show frame 2. In sets 5 and 6, any number from 9 up
		// shows frame 9, so ChangeIconImages(0,6,12) displays sp[9].
		if(icon == 2) {
			if(number==5) { number=2; }
			if(number==6) { number=2; }
			if(number==7) { number=2; }
			if(number==8) { number=2; }
		}
		if(icon==5 || icon==6) {
			if(number>= 9) { number=9;}
		}
		spriteImageRenderer[index].sprite= sp[number];
	}


	// アニメーションパーツ の on / off
	public void SetActiveObjectParts(int index,bool flag)
	{
		if(flag == true) {
			animationPartsOBJ[index].SetActive(true);
		}else{
			animationPartsOBJ[index].SetActive(false);
		}
	}
	public GameObject GetActiveObjectParts(int index)
	{
		return(animationPartsOBJ[index]);
	}




	// 画像アニメーションパーツ の on / off
	public void SetActiveSpriteImage(int index,bool flag)
	{
		if(flag == true) {
			spriteImageOBJ[index].SetActive(true);
			// Showing a slot re-enables its own renderer, which ChangeSpriteImageObject disables;
			// hiding leaves the renderer as it is.
			if(spriteImageRenderer[index] != null) {	// ★
				spriteImageRenderer[index].enabled = true;
			}
		}else{
			spriteImageOBJ[index].SetActive(false);
		}
	}

	public void DeleteSpriteImageObject(int index)
	{
		// An index of -1 or below destroys every instance, while any other index destroys only
		// that slot. Clearing the entry to null lets ChangeSpriteImageObject treat the slot as
		// empty.
		if(index <= -1) {
			for(int no=0;no<spriteImageOBJPrefab.Length; no++) {
				if(spriteImageOBJPrefab[no] == null)	continue;
				Destroy(spriteImageOBJPrefab[no]);
				spriteImageOBJPrefab[no]=null;
			}
		}else{
			if(spriteImageOBJPrefab[index] != null) {
				Destroy(spriteImageOBJPrefab[index]);
				spriteImageOBJPrefab[index]=null;
			}
		}
	}

	public void ChangeAllChildrenLayer(GameObject obj,string layerstr)
	{
		// GetComponentInChildren searches the object itself first, so this is obj's own Transform.
		// The loop then recurses through the whole subtree, putting each descendant on layer 5
		// (Unity's built-in UI layer) and giving each SpriteRenderer the named sorting layer.
		Transform childrenTf = obj.GetComponentInChildren<Transform>();
		if(childrenTf.childCount <= 0) {
			return;
		}
		foreach (Transform child in childrenTf) {
			child.gameObject.layer=5;
			SpriteRenderer renderer=child.gameObject.GetComponent<SpriteRenderer>();
			if(renderer != null) {
				renderer.sortingLayerName=layerstr;
			}
			ChangeAllChildrenLayer(child.gameObject,layerstr);
		}
	}

	// 画像アニメーションパーツ の変更 バトル用
	public void ChangeSpriteImageObject(int index,string animename,int flag,string objectname)
	{
		// The slot's own renderer is hidden so that only the instance shows, and this also happens
		// on the early return below.
		if(spriteImageRenderer[index] != null) {
			spriteImageRenderer[index].enabled = false;
		}
		// An instance whose name equals the requested path is already the right asset, so it is
		// kept.
		if(spriteImageOBJPrefab[index]!=null && animename == spriteImageOBJPrefab[index].name) {
			return;		// ★　変更無し では抜ける
		}
		DeleteSpriteImageObject(index);
		GameObject	obj;
		// Flag bit 2 loads the asset through StWork.spriteStudioAnimeAB, moves every child to the
		// UI1 sorting layer and offsets it 60 units down. Without that bit, the asset comes from
		// Resources.
		if((flag&2)!=0) {
		obj=StWork.spriteStudioAnimeAB.LoadAsset<GameObject>(animename);
		spriteImageOBJPrefab[index]=Instantiate(obj)as GameObject;
		spriteImageOBJPrefab[index].transform.SetParent(spriteImageOBJ[index].transform, false);
		ChangeAllChildrenLayer(spriteImageOBJPrefab[index],"UI1");

		spriteImageOBJPrefab[index].transform.localPosition = new Vector3(0f, -60.0f, 0f);

		// Instantiate appends "(Clone)" to the name, so renaming is what makes the comparison
		// above match next time.
		spriteImageOBJPrefab[index].name = animename;			// ★

		}else{
	        obj=Resources.Load<GameObject>(animename);
     		spriteImageOBJPrefab[index] = Instantiate(obj) as GameObject;
			spriteImageOBJPrefab[index].transform.SetParent(spriteImageOBJ[index].transform, false);

			// Copying the slot renderer's order, layer, mask mode, flips and colour makes the
			// instance draw exactly where the placeholder sprite drew.
			if(spriteImageRenderer[index] != null) {
				SpriteRenderer			renderer;
				renderer=spriteImageOBJPrefab[index].GetComponent<SpriteRenderer>();
				if(renderer != null) {
					renderer.sortingOrder	= spriteImageRenderer[index].sortingOrder;
					renderer.sortingLayerName	= spriteImageRenderer[index].sortingLayerName;
					renderer.maskInteraction	= spriteImageRenderer[index].maskInteraction;
					renderer.flipX				= spriteImageRenderer[index].flipX;
					renderer.flipY				= spriteImageRenderer[index].flipY;
					renderer.color				= spriteImageRenderer[index].color;
				}
			}

			spriteImageOBJPrefab[index].name = animename;			// ★
		}

		// Flag bit 1 resets the named child of the instance to the local origin and unit scale.
		if((flag&1)!=0) {
			GameObject obj2=spriteImageOBJPrefab[index].transform.Find(objectname).gameObject;
			obj2.transform.localPosition = new Vector3(00f, 00f, 00f);
			obj2.transform.localScale = new Vector3(1f, 1f, 1f);
		}
	}
	// 画像アニメーションパーツ の変更
	public void ChangeSpriteImage(int index,string animename)
	{
		if(spriteImageRenderer[index] != null) {
			spriteImageRenderer[index].sprite = Resources.Load<Sprite>(animename);
Debug.Log("[ ★★★★ ChangeSpriteImage ] animename = "+animename);
		}
	}
	public void ChangeSpriteImageList(int index,string animename,int number)
	{
		if(spriteImageRenderer[index] != null) {
			Sprite[]	sp;
			// LoadAll returns every sprite in the sheet at that path, and number picks one of
			// them.
			sp = Resources.LoadAll<Sprite>(animename);
			spriteImageRenderer[index].sprite = sp[number];
Debug.Log("[ ★★★★ ChangeSpriteImageList ] animename = "+animename);
		}
	}

	// スプライトアニメーションパーツ
	public GameObject GetActiveSpriteAnimeObject(int index)
	{
		return spriteOBJ[index];
	}
	public void SetActiveSpriteAnime(int index,bool flag)
	{
		if(flag == true) {
			spriteOBJ[index].SetActive(true);
		}else{
			spriteOBJ[index].SetActive(false);
		}
	}
	public Animator GetAnimation(int index)
    {
		return spriteAnime[index];
	}
	public void ChangeAnimation(int index,string animename)
    {
		// Animator calls act only while the part itself is active; otherwise they do nothing, and
		// GetAnimationTime returns 0. Play on layer -1 at time 0 restarts the state from its
		// start.
		if(spriteOBJ[index].activeSelf == true) {
			spriteAnime[index].Play(animename , -1, 0f);
		}
	}

	public void SetAnimationTime(int index,string animename,float time)
    {
		if(spriteOBJ[index].activeSelf == true) {
			// Unlike ChangeAnimation, the start point here is given in seconds rather than
			// normalized time.
			spriteAnime[index].PlayInFixedTime(animename, -1, time);
		}
	}
	public void SetAnimationSpeed(int index,float speed)
    {
		if(spriteOBJ[index].activeSelf == true) {
			spriteAnime[index].speed=speed;
		}
	}
	public float GetAnimationTime(int index)
	{
		if(spriteOBJ[index].activeSelf == true) {
			// For a looping state, the integer part of normalizedTime counts completed loops.
			return spriteAnime[index].GetCurrentAnimatorStateInfo(0).normalizedTime;
		}
		return 00f;
	}

	//★アニメーションのParent物変更
	public void SwapAnimationParent(int index1,int index2)
	{
		// SwapAnimationParent and SetAnimationParent do the same thing: they reparent sprite
		// index1 under the recorded parent of sprite index2, keeping local position, rotation and
		// scale.
		spriteOBJ[index1].transform.SetParent(parentOBJ[index2].transform, false);
	}
	//★アニメーションのParent物変更
	public void SetAnimationParent(int index1,int index2)
	{
		spriteOBJ[index1].transform.SetParent(parentOBJ[index2].transform, false);
	}


	// Text
	public void SetActiveTextMesh(int index,bool flag)
	{
		if(flag == true) {
			textOBJ[index].SetActive(true);
		}else{
			textOBJ[index].SetActive(false);
		}
	}
	public void ChangeText(int index,string txt)
	{
		textMesh[index].SetText(txt);
	}



	// メーター
	public void SetActiveMeter(int index,bool flag)
	{
		if(flag == true) {
			meterOBJ[index].SetActive(true);
			// Speed 0 freezes the meter, so its pose comes only from the normalized time given in
			// ChangeMeter.
			meterAnime[index].speed = 0.0f;
		}else{
			meterOBJ[index].SetActive(false);
		}
	}
	public void ChangeMeter(int index,int number)
	{
		// number is a percentage, so 40 plays layer 0 at normalized time 0.4.
		float	 per=(float)number;
		float	per2=per/100.0f;
		meterAnime[index].Play(string.Empty, 0, per2);
	}

	// ★メーター計算
	public int CalcMeterPer(int _max,int _now)
	{
		float	per;
		float	nowtime;
		int		now;

		// The two factors of 100 cancel, so the result is 100*_now/_max truncated. For example,
		// max 200 and now 50 give 25, while max 250 and now 1 give 0.4, truncated to 0 and raised
		// to 1 so a non-zero value never shows empty.
		per=(float)_max * 100.0f;
		nowtime=(float)_now * 100.0f;
		if(nowtime <= 0 || per <= 0) {
			now=0;
		}else{
			now=(int)(100.0f / (per/nowtime));
			if(nowtime > 0 && now==0)	now=1;
		}
		return now;
	}
	// ★メーター開始
	public void SetMeterAnime(int index,int before,int after,int max,int time,int textindex,int flag)
	{
		// This overload uses a base of 0.
		SetMeterAnime(index,0,before,after,max,time,textindex,flag);
	}
	public void SetMeterAnime(int index,int basenumber,int before,int after,int max,int time,int textindex,int flag)
	{
		// The counter restarts at 0 and the meter jumps at once to the before value.
		meterAnimeTime[index] =time;
		meterAnimeCount[index]=0;
		meterAnimeFlag[index] =flag;	// ★０＝減少／１＝増加 ２＝変化...
		meterNumberBefore[index]=before;
		meterNumberAfter[index] =after;
		meterNumberMAX[index]=max;
		meterNumberBase[index]=basenumber;
		textObjectIndex[index]=textindex;

		float	per=CalcMeterPer(meterNumberMAX[index],meterNumberBefore[index]);
		float	per2=per/100.0f;
		meterAnime[index].Play(string.Empty, 0, per2);
	}

	// ★メーター変更
	public void UpdateMeterAnime(int index,int after,int time)
	{
		meterAnimeTime[index] =time;
		meterAnimeCount[index]=0;
		// The new run starts from the previous target and keeps the max, base, flag and text link.
		meterNumberBefore[index]=meterNumberAfter[index];
		meterNumberAfter[index] =after;

		float	per=CalcMeterPer(meterNumberMAX[index],meterNumberBefore[index]);
		float	per2=per/100.0f;
		meterAnime[index].Play(string.Empty, 0, per2);
	}

	// ★メーター呼び出し
	public int CallMeterAnime()
	{
		int		i;
		int		allcount=0;
		int		now;
		int		count=meterOBJ.Length;
		float	nowtime;
		float	gosa;
		for(i=0; i<count; i++) {
			if(meterAnimeTime[i] <=-1)		continue;
			// This is a linear step: before - (before-after)*count/time. For example, before 100,
			// after 40, time 6 and count 3 give 100 - 10*3 = 70.
			gosa= (float)meterNumberBefore[i]-(float)meterNumberAfter[i];
			nowtime=meterNumberBefore[i]-gosa /meterAnimeTime[i] * meterAnimeCount[i];
			now=(int)nowtime;
			ChangeMeter(i,CalcMeterPer(meterNumberMAX[i],now));

			if(textObjectIndex[i] >= 0) {
				// Flag 0 shows max minus the current value; any other flag shows the value plus
				// the base.
				if(meterAnimeFlag[i] == 0) {	// [1]減少
					// ダメージ用
					// meterAnimeFlag は０＝減少／１＝増加で利用する
					ChangeText(textObjectIndex[i],(meterNumberMAX[i]-now).ToString());
				}else{							// [1]増加
					ChangeText(textObjectIndex[i],(now+meterNumberBase[i]).ToString());
				}
			}
			// Count runs from 0 to time inclusive, so a run draws time+1 frames, and the last one
			// shows the after value before the meter goes idle. The return value counts meters
			// still running, and reaches 0 once all are done.
			if(meterAnimeCount[i] < meterAnimeTime[i]) {
				meterAnimeCount[i]++;
				allcount++;
			}else{
				meterAnimeCount[i]			=-1;
				meterAnimeTime[i]			=-1;
			}
		}
		return allcount;
	}


	// ★オブジェクト名変更
	public void ChangeObjectName(string name)
	{
		animationOBJ.name = name;
	}

	//★アニメーションオブジェクト作成＆objpartsにデータ登録
	public void Initialize(GameObject screen,string animename,string filepath,int zpos,GameObject rootobject,
								string[] meterpartslist,string[] textpartslist,string[] spritepartslist,
								string[] imagepartslist,string[] objectpartslist)
	{
		fileDir=filepath;
		animeName=animename;

		// ★アニメーションオブジェクト作成

		int 		i,n;
		GameObject	resobj;
		// ★オブジェクトロード
		resobj = (GameObject)Resources.Load( fileDir+animeName);
		animationOBJ = Instantiate(resobj)as GameObject;
		animationOBJ.transform.SetParent(rootobject.transform, false);

		if(meterpartslist != null) {
			n=meterpartslist.Length;
			meterOBJ=new GameObject[n];
			meterAnime=new Animator[n];
			meterAnimeTime=new int[n];
			meterAnimeCount=new int[n];
			meterAnimeFlag=new int[n];
			meterNumberBefore=new int[n];
			meterNumberAfter=new int[n];
			meterNumberMAX=new int[n];
			meterNumberBase=new int[n];
			textObjectIndex=new int[n];
			for(i=0; i<n; i++) {
				meterOBJ[i]			= animationOBJ.transform.Find(meterpartslist[i]).gameObject;
				meterAnime[i]		= meterOBJ[i].GetComponent<Animator>();
				// Every meter starts visible, frozen and full.
				SetActiveMeter(i,true);
				ChangeMeter(i,100);
				meterAnimeTime[i]		=-1;
				meterAnimeCount[i]		=-1;
				meterAnimeFlag[i]		= 0;
				meterNumberBefore[i]	= 0;
				meterNumberAfter[i]		= 0;
				meterNumberMAX[i]		= 0;
				meterNumberBase[i]		= 0;
				textObjectIndex[i]		= 0;
			}
		}

		if(textpartslist != null) {
			n=textpartslist.Length;
			textOBJ=new GameObject[n];
			textMesh=new TextMeshPro[n];
			for(i=0; i<n; i++) {
    Debug.Log("[ ★★★ AnimationPartsCTRL text count="+n+" : textpartslist["+i+"]="+textpartslist[i]);
				textOBJ[i]= animationOBJ.transform.Find(textpartslist[i]).gameObject;
				textMesh[i]=textOBJ[i].GetComponent<TextMeshPro>();
			}
		}

		if(spritepartslist != null) {
			n=spritepartslist.Length;
			parentOBJ=new GameObject[n];
			spriteOBJ=new GameObject[n];
			spriteAnime=new Animator[n];
			for(i=0; i<n; i++) {
				// An empty name makes the instantiated root itself the sprite part, so its
				// recorded parent is rootobject.
				if(spritepartslist[i] == string.Empty) {
					spriteOBJ[i]=animationOBJ;
				}else{
					spriteOBJ[i]= animationOBJ.transform.Find(spritepartslist[i]).gameObject;
				}
				// The original parent is recorded so SetAnimationParent can move other sprites
				// under it later.
				parentOBJ[i]=spriteOBJ[i].transform.parent.gameObject;
				spriteAnime[i]=spriteOBJ[i].GetComponent<Animator>();
			}
		}

		if(imagepartslist != null) {
			n=imagepartslist.Length;
			spriteImageOBJ=new GameObject[n];
			spriteImageOBJPrefab=new GameObject[n];
			spriteImageRenderer=new SpriteRenderer[n];
			for(i=0; i<n; i++) {
				spriteImageOBJ[i]= animationOBJ.transform.Find(imagepartslist[i]).gameObject;
				spriteImageOBJPrefab[i]=null;
				spriteImageRenderer[i]=spriteImageOBJ[i].GetComponent<SpriteRenderer>();
			}
		}

		if(objectpartslist != null) {
			n=objectpartslist.Length;
			animationPartsOBJ=new GameObject[n];
			for(i=0; i<n; i++) {
	    Debug.Log("[ ★★★ AnimationPartsCTRL count="+n+" : objectpartslist["+i+"]="+objectpartslist[i]);
				animationPartsOBJ[i]= animationOBJ.transform.Find(objectpartslist[i]).gameObject;
			}
		}

		// Icon画像
		iconSprite=new List<Sprite[]>();
		for(i=0; i<IconSpriteFilename.Length;i++) {
			Sprite[]	sp;
			sp = Resources.LoadAll<Sprite>(IconSpriteFilename[i]);
			iconSprite.Add(sp);
		}
	}



	void Awake () {
	}

	void Start () {
	}

	/// <summary>
	/// This is empty; meter steps advance only when a caller invokes CallMeterAnime.
	/// </summary>
	public void myUpdate () {
	}

}
