/*
 * Turns raw pad input into repeat pulses for held keys. InitKeyRepaet must run first to build one
 * StInputData per pad. UpdateKeyRepaet is then called once per frame with the elapsed time, and
 * the Repeat getters read the pulses it leaves in status. Each pad has 20 slots: 0 to 3 are the
 * digital stick bits and 4 to 19 are buttons 0 to 15.
 */
using UnityEngine;

internal static class StInput
{
	public class StInputData
	{
		public int flag;
		public int pad1;
		public int pad2;
		public float[,] interval;
		public float[] timer;
		public int[] count;
		public int[] status;

		public StInputData()
		{
			flag = 0;
			pad1 = 0;
			pad2 = 0;
			interval = new float[20, 2];
			timer = new float[20];
			count = new int[20];
			status = new int[20];
		}
	}

	public static float keyRepeatIntervalA = 0.5f;
	public static float keyRepeatIntervalB = 0.1f;
	public static StInputData[] inputData;

	public static void InitKeyRepaet(int inputcount, float data1, float data2)
	{
		inputData = new StInputData[inputcount];
		for (int i = 0; i < inputcount; i++)
		{
			inputData[i] = new StInputData();
			inputData[i].flag = 1;
			inputData[i].pad1 = 0;
			inputData[i].pad2 = 0;
			inputData[i].interval = new float[20, 2];
			inputData[i].timer = new float[20];
			inputData[i].count = new int[20];
			inputData[i].status = new int[20];
			// Every slot gets the same two waits: data1 before the first repeat and data2 between
			// later repeats.
			for (int j = 0; j < 20; j++)
			{
				inputData[i].interval[j, 0] = data1;
				inputData[i].interval[j, 1] = data2;
				inputData[i].timer[j] = 0f;
				inputData[i].count[j] = 0;
				inputData[i].status[j] = 0;
			}
		}
	}

	public static void UpdateKeyRepaet(float timer)
	{
		int num = 20;
		int num2 = inputData.Length;
		for (int i = 0; i < num2; i++)
		{
			for (int j = 0; j < num; j++)
			{
				int num3;
				if (j <= 3)
				{
					num3 = Get_DigitalStick(i);
					num3 = (num3 >> j) & 1;
				}
				else
				{
					num3 = Get_Button(i, j - 4);
				}
				// An input value of 1 or 2 counts as held. A fresh press pulses at once, and later
				// frames pulse only when the timer reaches the current wait.
				if (num3 == 1 || num3 == 2)
				{
					if (inputData[i].status[j] == 0 && inputData[i].count[j] == 0)
					{
						inputData[i].timer[j] = 0f;
						inputData[i].count[j] = 1;
						inputData[i].status[j] = 1;
						continue;
					}
					inputData[i].timer[j] += timer;
					int num4 = 0;
					// The first wait uses interval 0. After a repeat fires, count is set to 10000,
					// so every later wait uses interval 1. With 0.5 and 0.1, a held key pulses at
					// once, again after about 0.5 s, then about every 0.1 s.
					if (inputData[i].count[j] >= 2)
					{
						num4 = 1;
					}
					if (inputData[i].interval[j, num4] > inputData[i].timer[j])
					{
						inputData[i].status[j] = 0;
						continue;
					}
					inputData[i].timer[j] = 0f;
					inputData[i].status[j] = 1;
					inputData[i].count[j]++;
					if (inputData[i].count[j] <= 100000)
					{
						inputData[i].count[j] = 10000;
					}
				}
				else
				{
					// Release clears the slot, so the next press pulses immediately again.
					inputData[i].timer[j] = 0f;
					inputData[i].count[j] = 0;
					inputData[i].status[j] = 0;
				}
			}
		}
	}

	public static int Get_DigitalStick(int padNumber)
	{
		return PadInputCTRL.Get_DigitalStick(padNumber);
	}

	public static Vector3 Get_AnalogStick(int padNumber)
	{
		return PadInputCTRL.Get_AnalogStick(padNumber);
	}

	public static int Get_Button(int padNumber, int buttonNumber)
	{
		return PadInputCTRL.Get_Button(padNumber, buttonNumber);
	}

	public static int Get_ButtonRepeat(int padNumber, int buttonNumber)
	{
		return inputData[padNumber].status[4 + buttonNumber];
	}

	/// <summary>
	/// Packs the four direction pulses into the same bit layout as Get_DigitalStick, with bit j
	/// taken from slot j.
	/// </summary>
	public static int Get_DigitalStickRepeat(int padNumber)
	{
		int num = 0;
		num += inputData[padNumber].status[0] << 0;
		num += inputData[padNumber].status[1] << 1;
		num += inputData[padNumber].status[2] << 2;
		return num + (inputData[padNumber].status[3] << 3);
	}
}
