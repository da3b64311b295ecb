/*
 * Boots the title and drives it by keys, syncing on gameTitleMode numbers through At, which waits
 * until gameMode is 1200 and the mode's phase and wait counter are idle. NewGame walks the
 * character questions, answering each by a count of downs, and reads TitleMain's private
 * messageIndex by reflection to tell question pages from talk pages. Several tests start a second
 * GameRun on the first one's save directory, so the second run reads what the first saved:
 * language, options or a slot save. Static game state (StWork) is read directly, and the engine
 * collection keeps these tests from running side by side.
 */
using System;
using System.IO;
using System.Reflection;
using GameCommon;
using UnityEngine;
using Xunit;

// The start and the title's jobs, driven by keys through the player's scene.
[Collection("engine")]
public class TitleTests
{
	/// <summary>
	/// messageIndex is private on TitleMain, so it is fetched once by reflection and read for each
	/// question page.
	/// </summary>
	static readonly FieldInfo MessageIndex = typeof(TitleMain).GetField("messageIndex", BindingFlags.NonPublic | BindingFlags.Instance);
	static TitleMain T(GameRun r) => r.Game.titleMainCTRL;

	// steps until the title is in the mode and takes keys (no fade, no wait)
	static GameRun At(GameRun r, int mode) => r.Until(() => r.Game.gameMode == 1200 && T(r).gameTitleMode == mode && T(r).gameTitleModePhase == -1 && T(r).waitFlame == 0);
	/// <summary>
	/// At is checked only before the first key; the later keys are pressed with no mode check
	/// between them.
	/// </summary>
	static GameRun Keys(GameRun r, int mode, params string[] keys) { At(r, mode); foreach (string k in keys) r.Press(k); return r; }

	// a first run: English in the language select, past the logo and the title to the game select
	static GameRun ToGameSelect(GameRun r, bool firstRun = true)
	{
		// Only a first run shows language select (mode 110); down moves to the confirm row and
		// keeps the default language.
		if (firstRun) Keys(r, 110, "down", "circle");
		// Mode 2000 is the title; circle leads to game select, 2300.
		return At(Keys(r, 2000, "circle"), 2300);
	}

	// new game of a campaign; answers[i] = cursor moves down at question i; atEnd runs after the last answer
	static UnitCTRL NewGame(GameRun r, int campaign, int[] answers, Action<TitleMain> atEnd = null)
	{
		ToGameSelect(r);
		// Campaign 2 is one row below campaign 1; 2400 and 2600 are the two campaigns' menus,
		// where circle on the first row starts a new game.
		if (campaign == 2) r.Press("down");
		r.Press("circle");
		Keys(r, campaign == 1 ? 2400 : 2600, "circle");
		// q counts answered questions; answers needs an entry for each question page, since one
		// more page would index past its end.
		for (int q = 0; ;)
		{
			r.Until(() => T(r).gameTitleMode == 5300 || T(r).gameTitleMode == 5400 || T(r).gameTitleMode >= 5500);
			// Modes from 5500 up end the questions.
			if (T(r).gameTitleMode >= 5500) break;
			// A page whose titleQuestionData dataType is 3 is a question; every other page in 5300
			// or 5400 only needs circle.
			if (T(r).gameTitleMode == 5400 && T(r).titleQuestionData[(int)MessageIndex.GetValue(T(r))].dataType == 3)
			{
				r.Wait(70);	// the answers come in
				for (int i = 0; i < answers[q]; i++) r.Press("down");
				r.Press("circle");
				// atEnd runs right after the last answer, before the points are turned into
				// results, so a test can set the points here.
				if (++q == answers.Length) atEnd?.Invoke(T(r));
			}
			else r.Press("circle");
		}
		At(r, 5600);
		// Mode 5600 is the result page; playerCharaCTRL is the hero just built.
		return T(r).playerCharaCTRL;
	}

	/// <summary>
	/// IDs are looked up by name, so the asserts do not depend on table order.
	/// </summary>
	static int Skill(GameRun r, string name) => r.Game.unitManager.GetSkillNumber(name);
	static int Item(GameRun r, string name) => r.Game.unitManager.GetItemID(name);

	[Fact]
	public void Start_FirstRunAsksLanguage_LogoTitleGameSelect_DpadMoves_QuitEnds()
	{
		var r = new GameRun();
		At(r, 110);
		Assert.True(r.Shows("Language Select"));
		Keys(r, 110, "down", "circle");
		// Expected value 1 here is the default language, English.
		Assert.Equal(1, StWork.selectLanguage);	// 決定の行：既定の英語
		// Mode 1100 is the logo between language select and the title.
		At(r, 1100);
		Keys(r, 2000, "circle");
		Assert.True(r.Shows("sound: bgm55"));
		At(r, 2300);
		Assert.True(r.Shows("Options") && r.Shows("Quit Game") && r.Shows("Play Langrisser I"));
		r.Press("down");
		Assert.True(r.Shows("Play Langrisser II"));
		// Game select rows run campaign 1, campaign 2, options, language, quit, so four downs from
		// the top reach quit.
		r.Press("down").Press("down").Press("down").Press("circle");
		// Quit is seen as the host's QuitRequested flag.
		Assert.True(EngineHost.QuitRequested);
		r.NoExceptions();
	}

	[Fact]
	public void FirstRunLanguage_JapanesePicked_TitleMenusInJapanese_NextRunStartsInIt()
	{
		var r = new GameRun();
		Keys(r, 110, "left", "down", "circle");	// 英語→日本語にして、決定の行で決定
		ToGameSelect(r, firstRun: false);
		Assert.True(r.Shows("オプション") && r.Shows("ラングリッサーIをプレイします"));

		// The second run shares the first one's save directory, so it reads the saved language.
		var r2 = new GameRun(0, r.SaveDir);
		ToGameSelect(r2, firstRun: false);	// 言語選択なしで始まる
		Assert.True(r2.Shows("オプション") && r2.Shows("ラングリッサーIをプレイします"));
		r2.NoExceptions();
	}

	[Fact]
	public void ShowBuild_TitleStartGoesToScenario60sIntermission()
	{
		// GameRun(99) boots the show build, where the title's start leads straight into an
		// intermission (gameMode 2200).
		var r = new GameRun(99);
		Keys(r, 110, "down", "circle");
		Keys(r, 2000, "circle");	// タイトル → GameMain -99 → シナリオ60のインターミッション
		r.Until(() => r.Game.gameMode == 2200, 600).Wait(60);
		Assert.True(r.Shows("Intercepting the Empire"));
		r.NoExceptions();
	}

	[Fact]
	public void ModFile_ReplacesAnItem()
	{
		string dir = Path.Combine(Path.GetTempPath(), "lgr-tests", Guid.NewGuid().ToString("N")), cwd = Environment.CurrentDirectory;
		// The engine looks for mods relative to the current directory, which the test points at
		// this temp folder and restores in finally.
		Directory.CreateDirectory(Path.Combine(dir, "mods/item_data"));
		// The file name starts with item index 0, the item it replaces.
		File.WriteAllText(Path.Combine(dir, "mods/item_data/0_Short Sword.json"), "{\"name\":[\"魔剣\",\"Mod Sword\",\"Mod Sword\",\"Mod Sword\"],\"price\":4321}");
		try
		{
			Environment.CurrentDirectory = dir;
			var r = new GameRun();
			// name[1] is the English name, matching the default language.
			Assert.Equal("Mod Sword", r.Game.unitManager.itemData[0].name[1]);
			Assert.Equal(4321, r.Game.unitManager.itemData[0].price);
			// Item 1 keeps its own name, so only the file's item changed.
			Assert.Equal("Long Sword", r.Game.unitManager.itemData[1].name[1]);
			r.NoExceptions();
		}
		finally { Environment.CurrentDirectory = cwd; }
	}

	[Fact]
	public void NewGame_Campaign2_QuestionsGivePointsMagicAndRewards_ThenIntermission()
	{
		var r = new GameRun();
		UnitCTRL hero = NewGame(r, 2, new[] { 0, 0 });
		Assert.Equal(2, r.Game.gameSystemWork.gameSelect);
		Assert.Equal(r.Game.unitManager.GetCharactorNumber("エルウィン"), hero.unitWork.charactorIndex);
		// Her non-negative work index shows the campaign's party was built.
		Assert.True(r.Game.unitManager.SearchWorkIndexFromCharaID(r.Game.unitManager.GetCharactorNumber("リアナ")) >= 0);	// unitList2 1000/0
		// The point totals the two default answers gave.
		Assert.Equal(new[] { 2, 0, 2, 0, 1, 1, 0, 1, 0, 0 }, new[] { T(r).questionSkillPointA, T(r).questionSkillPointB, T(r).questionSkillPointC, T(r).questionSkillPointD,
			T(r).questionItemPointA, T(r).questionItemPointB, T(r).questionItemPointC, T(r).questionItemPointD, T(r).questionItemPointE, T(r).questionItemPointF });
		int heal = r.Game.unitManager.GetMagicNumber("ヒール");
		Assert.NotEqual(0UL, hero.GetMagicFlag(0) & (1UL << heal));	// the second answer teaches Heal
		Assert.Equal(new[] { Skill(r, "防御術"), Skill(r, "強行軍") }, new[] { hero.GetSkillSelect(0), hero.GetSkillSelect(1) });
		Assert.Equal(new[] { Item(r, "ショートソード"), Item(r, "レザーアーマー"), Item(r, "アミュレット") },
			new[] { hero.GetEquipItemNumber(0), hero.GetEquipItemNumber(1), hero.GetEquipItemNumber(2) });
		r.Press("circle");
		Assert.True(r.Shows("Begin with this result?"));
		Keys(r, 5700, "circle");	// "Begin" is the default
		// Declining the starting bonus leaves 5000; taking it gives 15000, as the slot-save test
		// shows.
		Keys(r, 5900, "down", "circle");	// decline the starting bonus
		r.Until(() => r.Game.gameMode == 2000);
		Assert.Equal(5000, r.Game.gameSystemWork.money);
		r.NoExceptions();
	}

	[Fact]
	public void Questions_ClampPointsTo0To3_AndRewardsIndexedByPointPairs()
	{
		var r = new GameRun();
		UnitCTRL hero = NewGame(r, 1, new[] { 0, 0 }, t =>
		{
			// Out-of-range points set after the last answer test how they are clamped.
			t.questionSkillPointA = 7; t.questionSkillPointB = -4; t.questionSkillPointC = -1; t.questionSkillPointD = 9;
			t.questionItemPointA = 5; t.questionItemPointB = -2; t.questionItemPointC = 0; t.questionItemPointD = 4; t.questionItemPointE = -9; t.questionItemPointF = 3;
		});
		// Clamped to 0..3: 7 becomes 3, −4 and −1 become 0, 9 becomes 3; the item points likewise
		// give 3, 0, 0, 3, 0, 3.
		Assert.Equal(new[] { 3, 0, 0, 3 }, new[] { T(r).questionSkillPointA, T(r).questionSkillPointB, T(r).questionSkillPointC, T(r).questionSkillPointD });
		// skill A = table[A,B], skill B = table[C,D], items = table[A,B], [C,D], [E,F] (questionReward rows = first point)
		Assert.Equal(new[] { Skill(r, "指揮"), Skill(r, "強行軍") }, new[] { hero.GetSkillSelect(0), hero.GetSkillSelect(1) });
		Assert.Equal(new[] { Item(r, "ハルバード"), Item(r, "チェインメイル"), Item(r, "ブーツ") },
			new[] { hero.GetEquipItemNumber(0), hero.GetEquipItemNumber(1), hero.GetEquipItemNumber(2) });
		r.NoExceptions();
	}

	[Fact]
	public void ConfirmMenu_RedoStartsTheQuestionsAgainOnResetData_BackToTitleResetsTheGame()
	{
		var r = new GameRun();
		UnitCTRL hero = NewGame(r, 1, new[] { 0, 0 });
		r.Press("circle");
		Keys(r, 5700, "up", "circle");	// redo
		r.Until(() => T(r).gameTitleMode == 5200);
		// The party is rebuilt, so the hero controller is fetched again.
		hero = T(r).playerCharaCTRL;
		Assert.NotEqual(Skill(r, "強行軍"), hero.GetSkillSelect(1));	// the data were reset (GameMain 9000) and the party made again
		Assert.Equal(0UL, hero.GetMagicFlag(0) & (1UL << r.Game.unitManager.GetMagicNumber("ヒール")));
		Assert.Equal(1, r.Game.gameSystemWork.gameSelect);
		r.Until(() => T(r).gameTitleMode == 5400);
		At(r, 5400);
		// answer again and go back to the title
		for (int q = 0; T(r).gameTitleMode < 5500;)
		{
			r.Until(() => T(r).gameTitleMode == 5300 || T(r).gameTitleMode == 5400 || T(r).gameTitleMode >= 5500);
			if (T(r).gameTitleMode == 5400 && T(r).titleQuestionData[(int)MessageIndex.GetValue(T(r))].dataType == 3) { r.Wait(70); q++; }
			if (T(r).gameTitleMode < 5500) r.Press("circle");
		}
		// Circle on the result page leads to the confirm menu, 5700, where down picks back to the
		// title.
		Keys(r, 5600, "circle");
		Keys(r, 5700, "down", "circle");	// back to the title
		At(r, 2000);
		Assert.Equal(0, r.Game.gameSystemWork.gameSelect);
		// −1 means Ledin is gone from the work list: the party was cleared.
		Assert.Equal(-1, r.Game.unitManager.SearchWorkIndexFromCharaID(r.Game.unitManager.GetCharactorNumber("レディン")));
		r.NoExceptions();
	}

	// the intermission's slot save (InterMission 41100-41300): header into the system save, then the game save
	static void SaveToSlot(GameRun r, int slot)
	{
		var sys = GameObject.Find("_SystemCTRL").GetComponent<_SystemCTRL>();
		GameSystemWork w = r.Game.gameSystemWork;
		// The header array is chosen by campaign, and slot indexes it.
		GameBackupHeadder h = (w.gameSelect == 1 ? StWork.systemSaveData.L1_Headder : StWork.systemSaveData.L2_Headder)[slot];
		// flag takes the campaign number, so a used slot's flag is non-zero.
		h.flag = h.gameSelect = w.gameSelect;
		h.info_ScenarioNumber = w.scenarioNumber;
		h.info_Money = w.money;
		sys.Save_SystemBackupData();
		// The game save number is 10 plus slot for campaign 1 and 30 plus slot for campaign 2;
		// slot 3 of campaign 1 is 13, and the test expects the file LR1003.
		sys.Save_GameBackupData((w.gameSelect == 1 ? 10 : 30) + slot, r.Game.unitManager.GetUnitWork(), w);
	}

	[Fact]
	public void LoadFromSlot_RefusesAnEmptySlot_LoadsTheSavedGameIntoTheIntermission()
	{
		var r = new GameRun();
		NewGame(r, 1, new[] { 1, 2 });
		r.Press("circle");
		Keys(r, 5700, "circle");
		Keys(r, 5900, "circle");	// take the starting bonus: money 15000
		r.Until(() => r.Game.gameMode == 2000);
		SaveToSlot(r, 3);
		Assert.True(File.Exists(r.SavePath("LR1003")));	// slot 3 of Langrisser I
		// The equipment is cloned so the later compare is against the values as they were at save
		// time.
		short[] equip = (short[])r.Game.unitManager.GetUnitWork()[0].itemEquip.Clone();

		var r2 = new GameRun(0, r.SaveDir);
		ToGameSelect(r2, firstRun: false);	// the language was saved: no language select
		r2.Press("circle");
		Keys(r2, 2400, "down", "circle");	// Load
		// The first slot is empty, so circle leaves the title in mode 2500.
		Keys(r2, 2500, "circle");	// slot 1 is empty
		r2.Wait(20);
		Assert.Equal(2500, T(r2).gameTitleMode);
		// Three downs from the first row reach index 3, the slot saved above.
		Keys(r2, 2500, "down", "down", "down", "circle");
		// Mode 3600 is the load confirm, where up moves to yes.
		Keys(r2, 3600, "up", "circle");	// "Yes"
		r2.Until(() => r2.Game.gameMode == 2000);
		Assert.Equal(15000, r2.Game.gameSystemWork.money);
		Assert.Equal(equip, r2.Game.unitManager.GetUnitWork()[0].itemEquip);
		r2.NoExceptions();
	}

	[Fact]
	public void Options_ChangedAndSaved_NextRunStartsWithThem_LockedMusicTypesStayLocked()
	{
		var r = new GameRun();
		ToGameSelect(r);
		r.Press("down").Press("down").Press("circle");
		At(r, 4100);
		r.Press("left");	// sound effects 3 -> 2
		r.Press("down").Press("right");	// music 3 -> 4
		// Right on music type changes nothing, since the other types are not owned, so it stays 0.
		r.Press("down").Press("down").Press("right");	// music type: the other types are add-on content, not owned
		r.Press("down").Press("right");	// message speed: auto
		r.Press("down").Press("right");	// battle scenes: skip
		r.Press("down").Press("right");	// key type B
		// The two downs above skip the voice row, which keeps 3; three downs from key type reach
		// save.
		r.Press("down").Press("down").Press("down").Press("circle");	// save
		At(r, 2300);
		Assert.True(File.Exists(r.SavePath("LRSYSTEM")));

		var r2 = new GameRun(0, r.SaveDir);
		ToGameSelect(r2, firstRun: false);
		SystemBackupData s = StWork.systemSaveData;
		// In the order SE, music, voice, music type, message speed, battle skip and key type.
		Assert.Equal(new[] { 2, 4, 3, 0, 1, 1, 1 }, new[] { s.config_SEVolume, s.config_BGMVolume, s.config_VoiceVolume, s.config_BGMtype, s.config_MessageSpeed, s.config_BattleSkip, s.config_KeyType });
		r2.NoExceptions();
	}

	[Fact]
	public void LanguageChange_FromGameSelect_IsSavedAndUsedOnTheNextRun()
	{
		var r = new GameRun();
		ToGameSelect(r);
		// Three downs from the top reach the language row, mode 2800.
		r.Press("down").Press("down").Press("down").Press("circle");
		At(r, 2800);
		r.Press("left");	// English -> Japanese
		// Down then circle confirms the choice and returns to game select.
		r.Press("down").Press("circle");
		At(r, 2300);
		Assert.True(r.Shows("表示する言語を変更します"));

		var r2 = new GameRun(0, r.SaveDir);
		ToGameSelect(r2, firstRun: false);
		Assert.Equal(0, StWork.selectLanguage);
		Assert.True(r2.Shows("オプション") && r2.Shows("ラングリッサーIをプレイします"));
		r2.NoExceptions();
	}
}
