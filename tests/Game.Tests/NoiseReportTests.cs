using System;
using System.IO;
using System.Linq;
using SaveLoad;
using UnityEngine;
using Xunit;

public class NoiseReportTests
{
	// Enemy table row 12 (Data/noize_param): HP 800, Atk 68, RegSla 14, RegPsy 2, BP 29, EXP 70,
	// drop rates 3000, 1000, 300, 50 (hundredths of a percent).
	private const int cRecord = 12;

	// A new home and save data where the records the filter picks have been met; then the scene
	// and frames for its fade-in.
	private static void Start(Func<int, bool> met, int luck = 2)
	{
		string home = Path.Combine(Path.GetTempPath(), "game-nrep-" + Path.GetRandomFileName());
		Directory.CreateDirectory(Path.Combine(home, "Documents"));
		Application.Home = home;
		Global.LanguageType = Global.eLanguageType.JA;
		Global.SetPlayerParam(new PlayerParam());
		Global.SetFieldParam(new FieldParam());
		Global.SetMiscParam(new MiscParam());
		PlayerParam param = PlayerParam.GetPlayerParam;
		param.Neku.Luck = (ushort)luck;
		for (int i = 0; i < 96; i++)
		{
			if (!met(i)) continue;
			param.NoizeReport.Report[i].MinLevel = (ushort)(i + 1);
			param.NoizeReport.Report[i].Drop = (ushort)(i % 16);
			param.NoizeReport.Report[i].DefeatNum = (ushort)(i * 3 + 1);
			param.NoizeTime.BestTime[i] = 60f + i * 1.25f;
		}
		Run.Boot("UI_NRep");
		Run.Frames(20);
	}

	// A tap at a point of the 960x640 layout (y down).
	private static void Tap(float x, float y)
	{
		int f = EngineLoop.Frame + 1;
		Input.AddEvent(f, "down", x, 640 - y);
		Input.AddEvent(f + 2, "up", x, 640 - y);
		Run.Frames(30);
	}

	// A finger moved from one layout point to another in steps of one frame, then lifted unless hold.
	private static void Slide(float x0, float y0, float x1, float y1, int steps, bool hold = false)
	{
		int f = EngineLoop.Frame + 1;
		Input.AddEvent(f, "down", x0, 640 - y0);
		for (int i = 1; i <= steps; i++) Input.AddEvent(f + i, "move", x0 + (x1 - x0) * i / steps, 640 - (y0 + (y1 - y0) * i / steps));
		if (!hold) Input.AddEvent(f + steps + 1, "up", x1, 640 - y1);
		Run.Frames(steps + 2);
	}

	private static bool Shows(string what, string at = "")
	{
		return EngineLoop.ScreenDump().Any(l => l.Contains(what) && l.EndsWith(at));
	}

	private static bool ShowsText(string text, string at = "")
	{
		return Shows("text \"" + text + "\"", at);
	}

	private const string cIcon = "sprite Prefabs/UI/UI_NRep/NIcon anim ";
	private const string cStar = "sprite Prefabs/UI/UI_NRep/NRep anim 9 ";

	[Fact]
	public void TheGridShowsTheRecordsWithTheirStarsScrollsByFlickAndDragAndSelectsARecord()
	{
		Start(i => true);
		Assert.True(Shows(cIcon + "1 ", "at (658, 88)"));
		Assert.True(Shows(cStar, "at (724, 196)"));		// record 2 has found drop 1 (its right star)
		Assert.False(Shows(cStar, "at (628, 196)"));	// record 1 has found none
		Assert.True(ShowsText("1", "at (74, 76)"));		// the first record met is selected

		Tap(600, 280);
		Assert.True(ShowsText("5", "at (74, 76)"));
		Assert.Contains(EngineLoop.Log, l => l.EndsWith("Menu_Msystem_cursor"));

		Slide(700, 420, 700, 300, 7);
		Run.Frames(120);
		Assert.True(Shows(cIcon + "16 ", "at (562, 88)"));	// four rows on, snapped to a row

		Slide(700, 290, 700, 350, 6, true);
		Assert.True(Shows(cIcon + "16 ", "at (562, 148)"));	// the list follows the finger
	}

	[Fact]
	public void TheDetailShowsTheEnemyAndTogglesTheRatesAndItsSecondPageShowsInfoAndBestTime()
	{
		Start(i => true);
		Tap(600, 540);
		Assert.True(ShowsText("13", "at (74, 76)"));
		Assert.True(ShowsText("menu_noizeName_J L5110"));
		Assert.True(Shows("sprite Prefabs/Enemy/ENM012 anim 0 ", "at (170, 316)"));
		string[] values = { "800", "68", "86%", "98%", "29", "70", "13" };	// HP to minimum level
		for (int i = 0; i < values.Length; i++) Assert.True(ShowsText(values[i], "at (530, " + (112 + 34 * i) + ")"));
		Assert.True(ShowsText("37", "at (530, 352)"));
		Assert.True(ShowsText("menu_bdgName_J L052", "at (142, 458)"));	// drop found: item 1051 -> name 51
		Assert.True(ShowsText("menu_noizeVal_J DROP_QUESTION", "at (142, 554)"));
		Assert.True(ShowsText("1.00%", "at (542, 458)"));	// 50 x luck 2
		Assert.True(ShowsText("2", "at (228, 410)"));		// the player's luck

		Tap(460, 430);
		Assert.True(ShowsText("0.50%", "at (542, 458)"));
		Tap(300, 430);
		Assert.True(ShowsText("1.00%", "at (542, 458)"));

		Tap(500, 615);
		Run.Frames(20);
		Assert.True(ShowsText("menu_noizeHelp_J L5110", "at (14, 434)"));
		Assert.True(ShowsText("menu_noizeVal_J TIME_LABEL 01'15\"00", "at (526, 554)"));
		Assert.False(ShowsText("1.00%"));
	}

	[Fact]
	public void Records17And18HopAndRecord89Jitters()
	{
		Start(i => i == 17 || i == 89);
		string[] at = Enumerable.Range(0, 30).Select(n => { Run.Frames(1); return EngineLoop.ScreenDump().First(l => l.Contains("Prefabs/Enemy/ENM017")); }).Distinct().ToArray();
		Assert.True(at.Length > 10);
		Assert.Contains(at, l => !l.EndsWith(", 316)"));	// it leaves the ground

		Start(i => i == 89);
		at = Enumerable.Range(0, 30).Select(n => { Run.Frames(1); return EngineLoop.ScreenDump().First(l => l.Contains("Prefabs/Enemy/ENM089")); }).Distinct().ToArray();
		Assert.True(at.Length > 1);
		Assert.All(at, l => Assert.EndsWith(", 316)", l));	// sideways only
	}

	[Fact]
	public void HelpPagesThroughFourPagesAndBackLeavesForTheTopMenu()
	{
		Start(i => true);
		Tap(770, 30);
		Assert.True(ShowsText("menu_helpMess_J noize_s01", "at (128, 22)"));
		for (int i = 0; i < 3; i++) Tap(780, 600);
		Assert.True(ShowsText("menu_helpMess_J noize_s04"));
		Assert.True(ShowsText("menu_helpMess_J noize_04"));
		Assert.True(Shows("UI_MingleHelp anim 4 ", "at (720, 574)"));	// next is locked on the last page
		Tap(780, 600);
		Assert.True(ShowsText("menu_helpMess_J noize_s04"));
		Tap(670, 40);
		Assert.True(ShowsText("menu_helpMess_J noize_s01"));
		Tap(300, 300);
		Assert.True(ShowsText("menu_helpMess_J noize_s02"));
		Tap(800, 40);
		Assert.False(Shows("UI_MingleHelp"));

		Tap(880, 30);
		Run.Frames(30);
		Assert.Contains(EngineLoop.Log, l => l.EndsWith("LoadLevel UI_Top"));
	}

	[Fact]
	public void TheLuckRateIsTheBaseRateTimesLuckCappedAt100Percent()
	{
		Start(i => i == 0, 5);
		Assert.True(ShowsText("2.50%", "at (542, 458)"));		// 50 x 5
		Assert.True(ShowsText("100.00%", "at (542, 554)"));	// 3000 x 5, capped
		Tap(460, 430);
		Assert.True(ShowsText("0.50%", "at (542, 458)"));
		Assert.True(ShowsText("30.00%", "at (542, 554)"));
	}

	[Fact]
	public void ARecordNotMetShowsAnEmptyFrameAndCannotBeSelectedAndUnfoundDropsShowAsUnknown()
	{
		Start(i => i != 1);
		Assert.True(Shows("NRep anim 27 ", "at (658, 88)"));
		Assert.False(Shows(cIcon, "at (658, 88)"));
		Tap(700, 150);
		Assert.True(ShowsText("1", "at (74, 76)"));
		Assert.Equal(4, EngineLoop.ScreenDump().Count(l => l.Contains("menu_noizeVal_J DROP_QUESTION")));
	}

	[Fact]
	public void TheReportsLevelsAndDropsSurviveTheSave()
	{
		Start(i => i == 3);
		BackUpProcess.SaveProcess();
		Global.SetPlayerParam(new PlayerParam());
		Assert.Equal(eLoadResult.Success, BackUpProcess.LoadProcess());
		Run.Boot("UI_NRep");
		Run.Frames(20);
		Assert.True(ShowsText("4", "at (530, 316)"));
		Assert.True(Shows(cStar, "at (894, 196)"));	// record 4 has found drops 1 and 2
		Assert.True(Shows(cStar, "at (916, 196)"));
	}
}
