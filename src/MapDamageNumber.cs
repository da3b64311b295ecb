/*
 * Shows numbers as rows of digit sprites drawn from a fixed pool of 256 objects, each slot tracked
 * by parallel arrays indexed by slot number. Initialize must run first to build the pool.
 * SetNumberS splits a value into digits and calls SetNumber once per digit: the ones digit becomes
 * a positioned head slot, and each higher digit is parented to the previous one. MyUpdata must be
 * called once per frame; it animates head slots from the curves chosen by DropType, makes linked
 * digits copy their head's colour, and frees slots when their frame count reaches MaxFrame. AllEnd
 * returns every slot to the idle state.
 */
using UnityEngine;
//------------------------------------------
/// <summary>
/// ダメージ表示
/// </summary>
public class MapDamageNumber : MonoBehaviour
{
	public	int						number;

	public	Transform				ParentTrans;
	public	GameObject				ParentOBJ;

	public	int						Max;
	public	int						sortingOrder = 0;
	public	int[]					Used;
	public	int[]					delay;
	public	float[]					TIme;
	public	int[]					SpType;
	public	int[]					DropType;
	public	float[]					DropDir;
	public	int[]					Link;

	public	GameObject[]			NumberOBJ;

	public	Vector3[]				Pos;
	public	Vector3[]				Offset;
	public	Vector3[]				Scale;

	public	Color[]					SrColor;
	public	SpriteRenderer[]		Sr;
	[Header("テクスチャーを10個単位で登録します")]
	public	Sprite[]				Sp;
	public	int[]					FontWidth;

	[Header("数字の移動関連")]
	[Header("0 通常戦闘")]
	[Header("1 簡易戦闘 攻撃")]
	[Header("2 簡易戦闘 防御")]
	[Header("3 キャンセル戦闘 攻撃")]
	[Header("4 キャンセル戦闘 防御")]
	[Header("5 攻撃魔法")]
	[Header("6 回復魔法")]
	public	int[]					MaxFrame;
	public	AnimationCurve[]		DropTransY;
	public	AnimationCurve[]		DropTransX;
	public	AnimationCurve[]		DropScaleY;
	public	AnimationCurve[]		DropScaleX;
	public	AnimationCurve[]		DropColorA;
	
	


	/// <summary>
	/// Creates the parent object and the pool, names each slot with three digits (slot 7 becomes
	/// "Number007"), and ends with AllEnd so every slot starts hidden with scale one and white
	/// colour.
	/// </summary>
	public void Initialize( Transform _Parent )
	{
		//----------------------
		// 初期化
		Max			= 256;

		ParentOBJ = new GameObject();
		ParentOBJ.name	= "NumberParent";
		ParentTrans		= ParentOBJ.transform;

		if (_Parent != null)
		{
			ParentTrans.SetParent(_Parent);
		}

		Used		= new int		[Max];
		delay		= new int		[Max];
		TIme		= new float		[Max];
		SpType		= new int		[Max];
		DropType	= new int		[Max];
		DropDir		= new float		[Max];
		Link		= new int		[Max];
		NumberOBJ	= new GameObject[Max];
		
		Pos			= new Vector3[Max];
		Offset		= new Vector3[Max];
		Scale		= new Vector3[Max];
		SrColor		= new Color[Max];
		Sr			= new SpriteRenderer[Max];
		
		for (int i=0; i<Max; ++ i)
		{
			NumberOBJ[i] = new GameObject();
			if (i < 10)
			{
				NumberOBJ[i].name = "Number00" + i;
			}
			else if(i < 100)
			{
				NumberOBJ[i].name = "Number0" + i;
			}
			else
			{
				NumberOBJ[i].name = "Number" + i;
			}

			NumberOBJ[i].transform.SetParent(ParentTrans);
			Sr[i] = NumberOBJ[i].AddComponent<SpriteRenderer>();
			Sr[i].sortingLayerName = "BattleUI";
		}

		AllEnd();
	}

	public void MyUpdata()
	{
		for (int i=0; i<Max; ++ i)
		{
			// A slot with Used 0 is free and is skipped; SetNumber sets it to 1 and this loop sets
			// it back to 0 on timeout.
			if (Used[i] != 0)
			{
				//-----------------------------------------------
				// ディレイがかかってる時はそのままカウントダウンだけ
				if (delay[i] > 0)
				{
					--delay[i];
					// Head slots start hidden with delay 1, so they appear one update after
					// SetNumber, fully transparent, and start moving on the update after that.
					if (delay[i] == 0)
					{
						NumberOBJ[i].SetActive(true);
						SrColor[i].a = 0.0f;
						Sr[i].color = SrColor[i];
					}
				}
				else
				{
					TIme[i]++;
					// Link is -1 for a head slot and the index of its parent slot for a linked
					// digit; linked digits only copy colour because their position and scale
					// follow the parent transform.
					if(Link[i] < 0)
					{
						Offset[i].y = DropTransY[DropType[i]].Evaluate(TIme[i]);
						// DropDir scales the horizontal curve, so a negative value mirrors the
						// drift sideways.
						Offset[i].x = DropTransX[DropType[i]].Evaluate(TIme[i]) * DropDir[i];
						Scale[i].y	= DropScaleY[DropType[i]].Evaluate(TIme[i]);
						Scale[i].x	= DropScaleX[DropType[i]].Evaluate(TIme[i]);
	
						NumberOBJ[i].transform.localPosition = Pos[i] + Offset[i];
						NumberOBJ[i].transform.localScale = Scale[i];
						SrColor[i].a = DropColorA[DropType[i]].Evaluate(TIme[i]);
					}
					else
					{
						SrColor[i] = SrColor[Link[i]];
					}
					Sr[i].color = SrColor[i];

					if (TIme[i] >= MaxFrame[DropType[i]])
					{
						// Linked digits are moved back under the shared parent so a freed slot is
						// not left inside another slot's hierarchy.
						if(Link[i] >= 0)
						{
							NumberOBJ[i].transform.SetParent(ParentTrans);
						}
						NumberOBJ[i].SetActive(false);
						Used[i] = 0;
					}
				}
			}
		}
	}

	/// <summary>
	/// Takes the first free slot, so the result is that slot index, or -1 when all 256 are in use.
	/// A linked digit is active at once but stays unseen while its still-hidden head is inactive,
	/// since an inactive parent hides its children. Sprites are stored in groups of ten per type:
	/// digit 7 with type 2 uses Sp[27]; a number of 10 or more shows only its last digit.
	/// </summary>
	public int SetNumber(int number, Vector3 _Pos, int Index, int _DropDir, int _DropType, int _SpType)
	{
		int no = number;
		if(no < 0)
		{
			no = 0;
		}
		for (int i=0; i<Max; ++ i)
		{
			if (Used[i] == 0)
			{
				Used[i] = 1;
				Link[i] = Index;
				if(Index < 0)
				{
					Pos[i] = _Pos;
					delay[i] = 1;
					NumberOBJ[i].SetActive(false);
				}
				else
				{
					Pos[i] = Vector3.zero;
					Pos[i].x = -FontWidth[_SpType];
					delay[i] = 0;
					NumberOBJ[i].SetActive(true);
					NumberOBJ[i].transform.localPosition = Pos[i];
					NumberOBJ[i].transform.SetParent(NumberOBJ[Index].transform,false);

					NumberOBJ[i].transform.localScale = new Vector3(1.0f,1.0f,1.0f);
				}

				TIme[i] = 0.0f;
				SpType[i] = _SpType;
				DropType[i] = _DropType;
				DropDir[i] = _DropDir;
				Sr[i].sprite = Sp[(no%10)+(_SpType*10)];
				// Each new digit draws above earlier ones; the counter only goes back to 0 in
				// AllEnd.
				Sr[i].sortingOrder = sortingOrder; sortingOrder++;


				return i;
			}
		}

		return -1;
	}

	/// <summary>
	/// Clamps the value to 0..999, so one call uses at most three slots.
	/// </summary>
	public int SetNumberS(int number, Vector3 _Pos, int _DropDir, int _DropType, int _SpType)
	{
		int i, j, k;
		int ret				= 0;
		int Index			= -1;
		Vector3 _pos		= _Pos;

		k = number;
		if(k < 0)
		{
			k = 0;
		}
		if(k > 999)
		{
			k = 999;
		}

		i = k;

		int count = 0;
		//桁数計算
		while (true)
		{
			j = i % 10;
			i = i / 10;
			ret ++;
			if (i <= 0)
			{
				break;
			}
			count++;
		}
		// Shifts the head right so the row is centred on _Pos: for 123 with FontWidth 20, ret is 3
		// and x moves by 10*2=20, the tens digit then sits 20 to the left of it and the hundreds
		// 20 further left.
		_pos.x += (FontWidth[_SpType] / 2) * (ret - 1);
		i = k;
		count = 0;
		while (true)
		{
			j = i % 10;
			i = i / 10;
			ret ++;

			// Passing the returned slot back as Index chains each higher digit to the one before
			// it; if the pool runs out, -1 comes back and the following calls also find no free
			// slot.
			Index = SetNumber(j, _pos, Index, _DropDir, _DropType, _SpType);

			if (i <= 0)
			{
				break;
			}
			count++;
		}

		return ret;
	}


	public void AllEnd()
	{
		sortingOrder = 0;
		for (int i=0; i<Max; ++ i)
		{
			Used[i]			= 0;
			delay[i]		= 0;
			TIme[i]			= 0;
			SpType[i]		= 0;
			DropType[i]		= 0;
			DropDir[i]		= 0;
			Link[i]			= 0;

			Pos[i]			= Vector3.zero;
			Offset[i]		= Vector3.zero;
			Scale[i]		= Vector3.one;
			SrColor[i]		= Color.white;

			NumberOBJ[i].SetActive(false);
			NumberOBJ[i].transform.SetParent(ParentTrans);
		}
	}
}
