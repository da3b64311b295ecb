/*
 * Drives one menu entry: it swaps a normal and a selected sprite, shows one information sprite at
 * a time, and animates the entry between its home pose and positionOBJ's pose. Initialize must run
 * first, since it caches the renderers, records the home pose and starts the slide-in for entries
 * of the active group. The owner then calls Call_MenuItemProcess once per step and reads its
 * result, which is 0 once the animation has ended.
 */
using UnityEngine;

public class MenuItemCTRL : MonoBehaviour
{
	public GameObject positionOBJ;
	public GameObject selectedOBJ;
	public GameObject[] infomationOBJ;
	private SpriteRenderer[] infomationSR;
	private SpriteRenderer selectedSR;
	private SpriteRenderer normalSR;
	private Vector3 defaultPosition;
	private Vector3 defaultScale;
	public int[] cursolMove;
	public int itemNumber;
	public int subMenuFlag;
	public int subMenuGroup;
	public int infomationWork;
	public int infomationCount;
	/// <summary>
	/// 0 is idle, 1 animates from positionOBJ toward the home pose, and 2 animates from the home
	/// pose toward positionOBJ.
	/// </summary>
	public int moveFlag;
	public float moveTimer;
	public float moveTimerCount;
	public int moveMode;
	public int moveRepeat;
	public int flameCount;
	public float flameTimer;
	public float totalTimer;
	private int initFlag;

	public void Set_SubMenuGroup(int data)
	{
		subMenuGroup = data;
	}

	public void Set_Active(bool data)
	{
		gameObject.SetActive(data);
	}

	public bool Get_Active()
	{
		return gameObject.activeSelf;
	}

	public int Set_InfomationWork(int num)
	{
		return Set_InfomationWork(num, 0);
	}

	/// <summary>
	/// Stores num even when it is out of range. Only for 0 &lt;= num &lt; infomationCount does it
	/// show entry num, hide the other counted entries and return 1; otherwise it returns 0 and
	/// toggles nothing. select 0 toggles the renderers only, select 1 also toggles the GameObjects,
	/// and any other value toggles nothing.
	/// </summary>
	public int Set_InfomationWork(int num, int select)
	{
		infomationWork = num;
		if (infomationWork >= 0 && infomationWork < infomationCount)
		{
			for (int i = 0; i < infomationCount; i++)
			{
				if (i == infomationWork)
				{
					if (select == 0)
					{
						infomationSR[i].enabled = true;
					}
					if (select == 1)
					{
						infomationOBJ[i].SetActive(true);
						infomationSR[i].enabled = true;
					}
					continue;
				}
				if (select == 0)
				{
					infomationSR[i].enabled = false;
				}
				if (select == 1)
				{
					infomationOBJ[i].SetActive(false);
					infomationSR[i].enabled = false;
				}
			}
			return 1;
		}
		return 0;
	}

	public void Set_InfomationCount(int num)
	{
		// Clamps num to the array length, then activates the first num objects and deactivates the
		// rest: with 5 objects and num 3, entries 0 to 2 show. A negative num hides them all and
		// makes every later Set_InfomationWork call return 0.
		if (num > infomationOBJ.Length)
		{
			num = infomationOBJ.Length;
		}
		int num2 = infomationOBJ.Length;
		infomationCount = num;
		for (int i = 0; i < num2; i++)
		{
			if (i < num)
			{
				infomationOBJ[i].SetActive(true);
			}
			else
			{
				infomationOBJ[i].SetActive(false);
			}
		}
	}

	public int Get_InfomationWork()
	{
		return infomationWork;
	}

	public int Get_InfomationCount()
	{
		return infomationCount;
	}

	public int Get_CursolMove(int num)
	{
		return cursolMove[num];
	}

	public int Get_ItemNumber()
	{
		return itemNumber;
	}

	public int Get_SubMenuFlag()
	{
		return subMenuFlag;
	}

	public int Get_SubMenuGroup()
	{
		return subMenuGroup;
	}

	public void Set_MenuItemSelected()
	{
		if (!(selectedSR == null) && !(normalSR == null))
		{
			if (selectedSR != null)
			{
				selectedSR.enabled = true;
			}
			if (normalSR != null)
			{
				normalSR.enabled = false;
			}
		}
	}

	public void Set_MenuItemDeSelected()
	{
		if (!(selectedSR == null) && !(normalSR == null))
		{
			if (selectedSR != null)
			{
				selectedSR.enabled = false;
			}
			if (normalSR != null)
			{
				normalSR.enabled = true;
			}
		}
	}

	public void Set_MenuItemPosition(int moveFlag)
	{
		Vector3 position;
		Vector3 scale;
		// Snaps without animating: flag 2 takes positionOBJ's local pose, or the home pose if
		// positionOBJ is unset, and any other flag takes the home pose.
		if (moveFlag == 2)
		{
			if (positionOBJ != null)
			{
				position = positionOBJ.transform.localPosition;
				scale = positionOBJ.transform.localScale;
			}
			else
			{
				position = defaultPosition;
				scale = defaultScale;
			}
		}
		else
		{
			position = defaultPosition;
			scale = defaultScale;
		}
		base.transform.localPosition = position;
		base.transform.localScale = scale;
	}

	public void Set_MenuItemMove(int flag, float time, int repeat)
	{
		// time uses the same unit as the timer passed to Call_MenuItemProcess; repeat is how many
		// direction reversals happen before the animation ends.
		gameObject.SetActive(true);
		moveFlag = flag;
		moveTimer = time;
		moveTimerCount = 0f;
		moveMode = 0;
		moveRepeat = repeat;
	}

	public void Set_MenuItemMoveReset()
	{
		gameObject.SetActive(false);
		moveFlag = 0;
		moveTimer = 0f;
		moveTimerCount = 0f;
		moveMode = 0;
		moveRepeat = 0;
	}

	public int Call_MenuItemProcess(float timer)
	{
		if (moveFlag == 0)
		{
		}
		else
		{
			Vector3 vector = default(Vector3);
			Vector3 vector2 = default(Vector3);
			Vector3 vector3 = default(Vector3);
			Vector3 vector4 = default(Vector3);
			float num = moveTimerCount / moveTimer;
			if (moveFlag == 2)
			{
				vector = defaultPosition;
				vector2 = defaultScale;
				if (positionOBJ != null)
				{
					vector3 = positionOBJ.transform.localPosition;
					vector4 = positionOBJ.transform.localScale;
				}
				else
				{
					vector3 = defaultPosition;
					vector4 = defaultScale;
				}
			}
			else
			{
				vector3 = defaultPosition;
				vector4 = defaultScale;
				if (positionOBJ != null)
				{
					vector = positionOBJ.transform.localPosition;
					vector2 = positionOBJ.transform.localScale;
				}
				else
				{
					vector = defaultPosition;
					vector2 = defaultScale;
				}
			}
			// Eases out with sin(progress x 90 degrees): halfway through, sin 45 degrees covers
			// about 0.707 of the distance.
			num = Mathf.Sin(90f * num * ((float)Mathf.PI / 180f));
			// With the z factor fixed at 1, only x and y are interpolated, and z takes the end
			// pose's z from the first call on.
			base.transform.localPosition = vector + Vector3.Scale(vector3 - vector, new Vector3(num, num, 1f));
			base.transform.localScale = vector2 + Vector3.Scale(vector4 - vector2, new Vector3(num, num, 1f));
			// The pose is set before the timer advances. So the first call draws the start pose,
			// the call that reaches moveTimer draws the end pose, and the next call ends or
			// reverses the leg.
			if (moveMode == 0)
			{
				moveTimerCount += timer;
				if (moveTimer <= moveTimerCount)
				{
					moveTimerCount = moveTimer;
					moveMode = 1;
				}
			}
			else
			{
				if (moveRepeat >= 1)
				{
					if (moveFlag == 1)
					{
						moveFlag = 2;
					}
					else
					{
						moveFlag = 1;
					}
					moveRepeat--;
				}
				else
				{
					// With no repeats left, an active object stays active after a leg ending at
					// home and is deactivated after a leg ending at positionOBJ; moveFlag then
					// becomes 0.
					if (Get_Active())
					{
						if (moveFlag == 1)
						{
							gameObject.SetActive(true);
						}
						else
						{
							gameObject.SetActive(false);
						}
					}
					moveFlag = 0;
					moveTimer = 0f;
				}
				moveMode = 0;
				moveTimerCount = 0f;
			}
		}
		return moveFlag;
	}

	public void Initialize(int selectGroup)
	{
		if (selectedOBJ != null)
		{
			selectedSR = selectedOBJ.GetComponent<SpriteRenderer>();
			if (selectedSR != null)
			{
				selectedSR.enabled = false;
			}
		}
		normalSR = GetComponent<SpriteRenderer>();
		if (normalSR != null)
		{
			normalSR.enabled = true;
		}
		// The home pose is recorded before snapping to positionOBJ. In the other order,
		// positionOBJ's pose would become home and the slide-in would not move.
		defaultPosition = base.transform.localPosition;
		defaultScale = base.transform.localScale;
		if (positionOBJ != null)
		{
			base.transform.localPosition = positionOBJ.transform.localPosition;
			base.transform.localScale = positionOBJ.transform.localScale;
		}
		moveFlag = 0;
		moveMode = 0;
		moveRepeat = 0;
		moveTimer = 0f;
		moveTimerCount = 0f;
		infomationSR = new SpriteRenderer[infomationOBJ.Length];
		for (int i = 0; i < infomationOBJ.Length; i++)
		{
			infomationSR[i] = infomationOBJ[i].GetComponent<SpriteRenderer>();
		}
		infomationCount = infomationOBJ.Length;
		Set_InfomationWork(0);
		// Only entries whose subMenuGroup equals selectGroup are shown, and they slide from
		// positionOBJ to home over 30 timer units with no reversal.
		if (subMenuGroup != selectGroup)
		{
			gameObject.SetActive(false);
		}
		else
		{
			gameObject.SetActive(true);
			Set_MenuItemMove(1, 30f, 0);
		}
		flameCount = 0;
		flameTimer = 0f;
		totalTimer = 0f;
		initFlag = 1;
	}

	private void Awake()
	{
	}

	private void Start()
	{
		if (initFlag == 0)
		{
		}
	}

	private void Update()
	{
		totalTimer += Time.deltaTime;
		flameCount++;
		flameTimer = 0f;
	}
}
