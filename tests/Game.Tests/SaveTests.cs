using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using Xunit;

// Saves across the map, the title and the intermission: the map's quick save is the continue slot
// that the title's Continue and the intermission's quick load resume; the mission window's suspend; a save file
// holding other types than the backup data's.
[Collection("engine")]
public class SaveTests
{
	static GameRun Keys(GameRun r, params string[] keys) { foreach (string k in keys) r.Wait(20).Press(k); return r; }
	static MapMain Map(GameRun r) => r.Game.mapMainCTRL;
	static UnitCTRL[] Units(GameRun r) => r.Game.unitManager.unitCTRL.Where(u => u != null && u.GetState() >= 0).ToArray();
	static (int, int, int)[] Places(GameRun r) => Units(r).Select(u => (u.unitWork.charactorIndex, u.GetMapPosX(), u.GetMapPosY())).ToArray();

	// --boot 1: sortie, deployment, the opening talk, the victory/defeat window -> the player's turn
	static GameRun ToMap(GameRun r)
	{
		r.Wait(240).Press("triangle").Wait(20).Press("circle").Wait(20).Press("circle");
		r.Until(() => r.Shows("TMP_MoneyNum: 5000"), 1000);
		Keys(r.Wait(10), "down", "down", "circle", "up", "circle");
		r.Until(() => r.Shows("TextMeshPro_name: Ledin"), 300);
		for (int i = 0; i < 10 && !r.Shows("TMP_WinText"); i++) r.Wait(20).Press("circle").Wait(20);
		r.Press("circle").Until(() => Map(r).freeCursolMode == 1000, 300);
		return r;
	}

	// map menu (triangle) item 2: Save -> "yes"
	static void QuickSave(GameRun r) { Keys(r, "triangle", "down", "down", "circle", "up", "circle"); r.Until(() => Map(r).freeCursolMode == 1000, 200); }

	// a suspended map (made once): Ledin moved two tiles up and stood, the turn ended (turn 2), then the quick save
	static string suspended;
	static (int, int, int)[] suspendedPlaces;
	static string Suspended()
	{
		if (suspended != null) return suspended;
		var r = ToMap(new GameRun(1));
		Keys(r, "circle", "circle", "up", "up", "circle").Until(() => Map(r).freeCursolMode == 2100, 300);
		Keys(r, "down", "circle", "triangle", "triangle", "circle");
		r.Until(() => r.Game.gameSystemWork.gameTurn == 2 && r.Game.gameSystemWork.gamePhase == 0 && Map(r).freeCursolMode == 1000, 1500);
		QuickSave(r);
		Assert.True(File.Exists(r.SavePath("LR1INTR")));	// the continue slot of Langrisser I
		Assert.Equal(1, StWork.systemSaveData.L1_Continue[0].flag);
		r.NoExceptions();
		suspendedPlaces = Places(r);
		return suspended = r.SaveDir;
	}

	static GameRun AtTitleMode(GameRun r, int mode) => r.Until(() => r.Game.gameMode == 1200 && r.Game.titleMainCTRL.gameTitleMode == mode
		&& r.Game.titleMainCTRL.gameTitleModePhase == -1 && r.Game.titleMainCTRL.waitFlame == 0);

	// title -> Play Langrisser I/II -> Continue
	static GameRun Continue(GameRun r, int campaign)
	{
		AtTitleMode(r, 2000).Press("circle");
		AtTitleMode(r, 2300);
		if (campaign == 2) r.Press("down");
		r.Press("circle");
		AtTitleMode(r, campaign == 1 ? 2400 : 2600).Press("down").Press("down").Press("circle");
		return r.Wait(20);
	}

	[Fact]
	public void QuickSaveOnTheMap_ContinueFromTheTitle_ResumesTheMapWithItsUnitsAndTurn()
	{
		string dir = Suspended();
		var r = Continue(new GameRun(0, dir), 1);
		Assert.True(r.Shows("Resume from the suspended data?"), r.Screen);
		r.Press("up").Press("circle").Until(() => r.Game.gameMode == 3300 && Map(r).freeCursolMode == 1000, 600);
		Assert.Equal(2, r.Game.gameSystemWork.gameTurn);
		Assert.Equal(suspendedPlaces, Places(r));
		Keys(r.Wait(60), "triangle").Until(() => r.Shows("TMP_TurnNum: 2"), 60);
		r.NoExceptions();
	}

	[Fact]
	public void Continue_IsPerCampaign_RefusedWithoutASuspendedMapOfThatCampaign()
	{
		var r = Continue(new GameRun(0, Suspended()), 2);
		Assert.False(r.Shows("Resume from the suspended data?"));
		Assert.Equal(2600, r.Game.titleMainCTRL.gameTitleMode);
		r.NoExceptions();
	}

	[Fact]
	public void QuickLoadFromTheIntermission_ResumesTheSuspendedMap()
	{
		var r = new GameRun(1, Suspended()).Wait(240);
		Keys(r, "down", "down", "down", "circle").Wait(110);
		Keys(r, "down", "down", "circle");
		Assert.Equal(40600, r.Game.interMissionMainCTRL.gameMapMode);	// "Resume from the suspended data?"
		Keys(r, "up", "circle").Until(() => r.Game.gameMode == 3300 && Map(r).freeCursolMode == 1000, 600);
		Assert.Equal(2, r.Game.gameSystemWork.gameTurn);
		Assert.Equal(suspendedPlaces, Places(r));
		r.NoExceptions();
	}

	[Fact]
	public void MissionWindowSuspend_NoIsTheDefault_YesReturnsToTheIntermission_TrialRefusesTheQuickSave()
	{
		var r = ToMap(new GameRun(1, Path.Combine(Path.GetTempPath(), "lgr-tests", Guid.NewGuid().ToString("N"))));
		StDebug.bootOption = 100;	// the trial build: the map menu's Save is refused
		Keys(r, "triangle", "down", "down", "circle").Wait(20);
		Assert.Equal(10010, Map(r).freeCursolMode);
		Assert.False(File.Exists(r.SavePath("LR1INTR")));
		StDebug.bootOption = 1;
		Keys(r, "circle", "cross").Until(() => Map(r).freeCursolMode == 1000, 100);
		Keys(r, "start", "down", "circle");
		Assert.True(r.Shows("Window0/Choice0/TMP_Choice: No") && r.Shows("Window0/Choice1/TMP_Choice: Yes"), r.Screen);
		Keys(r, "circle");	// the default, No: back on the map
		Assert.Equal(1000, Map(r).freeCursolMode);
		Keys(r, "start", "down", "circle", "down", "circle").Until(() => r.Game.gameMode == 2200 && r.Game.interMissionMainCTRL.gameMapMode == 1000, 600);
		Assert.Equal(1, r.Game.gameSystemWork.scenarioNumber);
		r.NoExceptions();
	}

	// a type that notes when a file builds it
	[Serializable]
	public class NotBackupData
	{
		public static bool built;
		[OnDeserialized] void Built(StreamingContext context) { built = true; }
	}

	[Fact]
	public void ASystemSaveHoldingOtherThanBackupData_IsNotBuilt_TheGameStartsAsOnAFirstRun()
	{
		string dir = Path.Combine(Path.GetTempPath(), "lgr-tests", Guid.NewGuid().ToString("N"));
		string folder = Directory.CreateDirectory(Path.Combine(dir, "Saved Games", "Langrisser I & II")).FullName;
		var ms = new MemoryStream();
		new BinaryFormatter().Serialize(ms, new NotBackupData());
		var backup = new BackUpDataFunction();
		MethodInfo Private(string name) => typeof(BackUpDataFunction).GetMethod(name, BindingFlags.NonPublic | BindingFlags.Instance);
		Private("Rfc_Initialization").Invoke(backup, null);	// the save files' cipher
		File.WriteAllBytes(Path.Combine(folder, "LRSYSTEM.bin"), (byte[])Private("Rfc_AESlize").Invoke(backup, new object[] { ms.ToArray() }));
		NotBackupData.built = false;
		var r = AtTitleMode(new GameRun(0, dir), 110);
		Assert.False(NotBackupData.built);
		Assert.True(r.Shows("Language Select"));
		r.NoExceptions();
	}
}
