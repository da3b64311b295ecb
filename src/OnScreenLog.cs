/*
 * Keeps a static list of coloured log lines, capped at maxLines with the oldest dropped first, and
 * drives two TextMeshPro texts once per frame. Init must be called before Update does anything; it
 * finds the text and log objects by name and sets InitFlag. Update then shows either the message
 * set through SetMassage or a version string, depending on messageflag and the calling game mode.
 * Adding is guarded by a lock because the list and counter are shared static state. The scroll
 * methods move the message object vertically within fixed limits.
 */
using UnityEngine;
using System.Collections.Generic;
using TMPro;
using UnityEngine.UI;

public class OnScreenLog : MonoBehaviour
{
	private struct Message
	{
		public string text;
		public Color color;
		public Message(string text, Color color)
		{
			this.text = text;
			this.color = color;
		}
	}

	private static int			msgCount		= 0;
	private static List<Message> log			= new List<Message>();
	private static int			maxLines		= 52;

	public static int			frameCount		= 0;
	private static float		scrollOffset	= 0f;
	private static int			year			= 2019;
	private static int			month			= 2;
	private static int			day				= 21;
	private static int			ver				= 0;
	private static int			InitFlag		= 0;
	//------------------------------------------
	public	int					FPS_Paint		= 1;
	public	int					VER_Paint		= 1;

	public static TextMeshPro	ProMessage;
	public static TextMeshPro	ProVer;
	public static GameObject	MessageObj;
	public static GameObject	VerObj;
	public static GameObject	BravirexOBJ;
	public static GameObject	MelroroOBJ;
	
	private static bool			messageflag;
	private static bool			Verflag;

	private static string		message;

	private static object		syncObject		= new object();

	public static GameMain		myGameMain		= null;
	//------------------------------------------
	public static int FrameCount
	{
		get
		{
			return frameCount;
		}
	}

	/// <summary>
	/// Only stores the text; Update copies it to the screen while the message flag is set.
	/// </summary>
	public static void SetMassage(string _Mes)
	{
		message = _Mes;
	}

	public static void SetMassageFlag(bool _flag)
	{
		messageflag = _flag;
	}

	public static void SetVerflagg(bool _flag)
	{
		Verflag = _flag;
	}

	//------------------------------------------
	public	static void Init(GameMain _gameMain)
	{
		myGameMain		= _gameMain;
		messageflag		= false;
		message			= string.Empty;

		MessageObj		= GameObject.Find("TextMeshProMes");
		ProMessage		= MessageObj.GetComponent<TextMeshPro>();
		VerObj			= GameObject.Find("TextMeshProVer");
		ProVer			= VerObj.GetComponent<TextMeshPro>();
		BravirexOBJ	= GameObject.Find("BravirexLog");
		MelroroOBJ		= GameObject.Find("MelroroLog");

		InitFlag = 1;
	}

	// Writes to screen.
	void Update()
	{
		// Counts every frame, even before Init, and the count is used as the prefix on log lines.
		frameCount ++;

		if(InitFlag == 0)
		{
			return;
		}
		if (messageflag)
		{
			ProMessage.text = message;
			string _Vermes = string.Empty;

			// The version string has the form "ver.year/MM/DD-ver", followed by two spaces and the
			// platform name, with month and day padded to two digits, for example month 2 becomes
			// "/02".
			if (Verflag)
			{
				_Vermes = _Vermes + "ver." + year;
				if (month < 10)
				{
					_Vermes = _Vermes + "/0" + month;
				}
				else
				{
					_Vermes = _Vermes + "/" + month;
				}
				if (day < 10)
				{
					_Vermes = _Vermes + "/0" + day;
				}
				else
				{
					_Vermes = _Vermes + "/" + day;
				}

				_Vermes = _Vermes + "-" + ver;
				_Vermes += "  ";
				_Vermes += PadInputCTRL.GetPlatformName();
			}
			ProVer.text = _Vermes;
		}
		else
		{
			string		_ProVerMes		= string.Empty;
			string		_ProMessage		= string.Empty;
			ProMessage.text				= _ProMessage;

			bool flg = false;
			// Without a message, the version and the two log objects are shown only in game mode
			// 200 with VER_Paint set; any other case clears the version text and hides both
			// objects.
			if (VER_Paint != 0 && myGameMain != null && myGameMain.gameMode == 200)
			{
				_ProVerMes = _ProVerMes + "ver." + year;
				if (month < 10)
				{
					_ProVerMes = _ProVerMes + "/0" + month;
				}
				else
				{
					_ProVerMes = _ProVerMes + "/" + month;
				}
				if (day < 10)
				{
					_ProVerMes = _ProVerMes + "/0" + day;
				}
				else
				{
					_ProVerMes = _ProVerMes + "/" + day;
				}
				_ProVerMes = _ProVerMes + "-" + ver;
				_ProVerMes += "  ";
				_ProVerMes += PadInputCTRL.GetPlatformName();

				if (BravirexOBJ != null)
				{
					BravirexOBJ.SetActive(true);
				}
				if (MelroroOBJ != null)
				{
					MelroroOBJ.SetActive(true);
				}
				flg = true;
			}

			if(!flg)
			{
				if (BravirexOBJ != null)
				{
					BravirexOBJ.SetActive(false);
				}
				if (MelroroOBJ != null)
				{
					MelroroOBJ.SetActive(false);
				}
			}
			ProVer.text = _ProVerMes;
		}
	}
	
	/// <summary>
	/// Moves up in 36-unit steps and clamps at 1080, which is thirty steps.
	/// </summary>
	public static void ScrollUp()
	{
		scrollOffset += 36f;
		if (scrollOffset > 10 * 108)
		{
			scrollOffset = 10 * 108;
		}
		MessageObj.transform.localPosition = new Vector3(0f, scrollOffset, 0f);
	}

	public static void ScrollDown()
	{
		scrollOffset -= 36f;
		if (scrollOffset < 0)
		{
			scrollOffset = 0f;
		}
		MessageObj.transform.localPosition = new Vector3(0f, scrollOffset, 0f);
	}

	/// <summary>
	/// Only resets the stored offset; the object stays where it is until the next ScrollUp or
	/// ScrollDown.
	/// </summary>
	public static void ScrollReset()
	{
		scrollOffset = 0f;
	}

	/// <summary>
	/// Without keepNewlines, the message gets a frame-count prefix and carriage returns and line
	/// feeds become spaces, giving one entry. With keepNewlines it is split into lines, empty lines
	/// are dropped, no prefix is added, and each line is one entry. Each time the count goes past
	/// maxLines, the first entry is removed, so the list holds at most 52.
	/// </summary>
	private static void Add(string msg, Color color, bool keepNewlines = false, bool outputToConsole = false)
	{
		lock (syncObject)
		{
			if (!keepNewlines)
			{
				msg = string.Empty + frameCount + " " + msg;
				string formatted = msg.Replace("\r", " ");
				formatted = formatted.Replace("\n", " ");
				log.Add(new Message(formatted, color));
				if (outputToConsole)
				{
					System.Console.WriteLine(formatted);
				}
				msgCount ++;

				if (msgCount > maxLines)
				{
					log.RemoveAt(0);
					msgCount --;
				}
			}
			else
			{
				string[] strings = msg.Split(new string[] { "\n", "\r\n" }, System.StringSplitOptions.RemoveEmptyEntries);
				if (strings != null)
				{
					for (int i = 0; i < strings.Length; ++ i)
					{
						log.Add(new Message(strings[i], color));
						if (outputToConsole)
						{
							System.Console.WriteLine(strings[i]);
						}
						msgCount ++;

						if (msgCount > maxLines)
						{
							log.RemoveAt(0);
							msgCount --;
						}
					}
				}
			}
		}
	}

	public static void Add(string msg, bool keepNewlines = false)
	{
		Add(msg, Color.white, keepNewlines, true);
	}

	public static void Add(string msg, Color color)
	{
		Add(msg, color, false, true);
	}

	/// <summary>
	/// The log entry is kept off standard output, and the raw message, without the frame prefix,
	/// goes to standard error.
	/// </summary>
	public static void AddWarning(string msg)
	{
		Add(msg, Color.yellow, false, false);
		System.Console.Error.WriteLine(msg);
	}

	public static void AddError(string msg)
	{
		Add(msg, Color.red, false, false);
		System.Console.Error.WriteLine(msg);
	}

	public static void AddNewLine()
	{
		// With keepNewlines false, the entry is the frame count and a space, not an empty line.
		Add(string.Empty, false);
	}

	/// <summary>
	/// Also sets the scroll offset to zero without moving the message object.
	/// </summary>
	public static void Clear()
	{
		lock (syncObject)
		{
			if (log!= null)
			{
				log.Clear();
				msgCount = 0;
				scrollOffset = 0f;
			}
		}
	}
}
