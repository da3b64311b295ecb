/*
 * Shows an integer as a row of ten digit sprites, with index 0 as the lowest digit. Initialize
 * loads the ten sprites from the name of the sprite already on numImage[0] and then draws the
 * stored number. mode picks plain digits (0), two base-60 pairs (1), or plain digits with
 * recentring (2).
 */
using UnityEngine;

public class NumberCTRL : MonoBehaviour
{
	private _SystemCTRL _SysCTRL;
	public int number;
	public int color;
	public int mode;
	private Vector3 defaultPosition;
	public SpriteRenderer[] numImage;
	public Sprite[] numberSprite;

	public void set_Mode(int data)
	{
		mode = data;
	}

	public void set_Number(int num)
	{
		int[] array = new int[10];
		int a = (number = num);
		// Only the absolute value is drawn, capped at 999,999,999. int.MinValue stays negative
		// after negation, so the check below turns it into 0.
		if (a <= -1)
		{
			a *= -1;
		}
		if (a >= 1000000000)
		{
			a = 999999999;
		}
		if (a < 0)
		{
			a = 0;
		}
		int b;
		int num2 = 1000000000;
		if (mode == 1)
		{
			// Drops the lowest base-60 place and keeps the next two as two-digit pairs: 7384
			// becomes 123, giving 3 in digits 0-1 and 2 in digits 2-3.
			a /= 60;
			num2 = a % 60;
			array[0] = num2 % 10;
			array[1] = num2 / 10;
			a /= 60;
			if (a >= 60)
			{
				a = 59;
			}
			num2 = a % 60;
			array[2] = num2 % 10;
			array[3] = num2 / 10;
			a /= 60;
		}
		else
		{
			for (b = 0; b < 10; b++)
			{
				array[9 - b] = a / num2;
				a %= num2;
				num2 /= 10;
			}
		}
		num2 = 0;
		numImage[0].enabled = true;
		numImage[0].sprite = numberSprite[array[0]];
		// Leading zeros are hidden from the top down until a non-zero digit appears, and digit 0
		// always shows. For 305, digits 9 to 3 are hidden and 3, 0, 5 show.
		for (b = 1; b < 10; b++)
		{
			numImage[10 - b].sprite = numberSprite[array[10 - b]];
			if (array[10 - b] == 0 && num2 == 0)
			{
				numImage[10 - b].enabled = false;
				continue;
			}
			numImage[10 - b].enabled = true;
			num2++;
		}
		if (mode == 1)
		{
			numImage[1].enabled = true;
			numImage[2].enabled = true;
		}
		if (mode == 2)
		{
			num2++;
			// Shifts the row by half the width of the digits shown: 305 shows three digits, so the
			// row moves 1.5 digit widths from its start.
			Vector3 vector = new Vector3(numImage[0].bounds.size.x * (float)num2 / 2f, 0f, 0f);
			base.gameObject.transform.localPosition = defaultPosition + vector;
		}
	}

	public void set_Enable(bool flag)
	{
		if (!flag)
		{
			for (int i = 0; i < numImage.Length; i++)
			{
				if (numImage[i] != null)
				{
					numImage[i].enabled = false;
				}
			}
		}
		else
		{
			set_Number(number);
		}
	}

	public void Initialize(_SystemCTRL _sys, int num, int col)
	{
		_SysCTRL = _sys;
		number = num;
		color = col;
		defaultPosition = base.gameObject.transform.localPosition;
		string name = numImage[0].sprite.name;
		int num2 = 0;
		int num3 = 1;
		// The sprite name must end in an underscore followed by one or two digits. "num_03" yields
		// the prefix "num_" and the start value 3, so sprites "num_3" to "num_12" are requested
		// from _SysCTRL.
		while (true)
		{
			if (num3 < 4)
			{
				if (name[name.Length - num3] != '_')
				{
					num3++;
					continue;
				}
				num2 = num3 - 1;
			}
			break;
		}
		num3 = name.Length - num2;
		string text = name.Substring(num3, name.Length - num3);
		name = name.Substring(0, num3);
		numberSprite = new Sprite[10];
		int num4 = int.Parse(text);
		for (num3 = 0; num3 < 10; num3++)
		{
			numberSprite[num3] = _SysCTRL.Load_MultipleSprite("number/", name + (num4 + num3));
		}
		set_Number(number);
	}

	private void Awake()
	{
	}

	private void Start()
	{
	}

	private void Update()
	{
	}
}
