/*
 * Exercises the chapter select and records screens and the quest, report and achievement
 * bookkeeping behind them. Each test starts from fresh params in a new temporary home with
 * Japanese text, so dumped strings carry _J keys. The tests then drive taps, swipes and drags
 * through the engine loop and read back screen-dump lines and log entries. With a null scene,
 * Start only installs the params, so UIChapterLayout and BackUpProcess can be called directly.
 * ListTop reconstructs the list's scroll offset from where a plate is drawn, which lets the
 * scrolling tests measure overshoot and snapping.
 */
using System;
using System.IO;
using System.Linq;
using SaveLoad;
using UnityEngine;
using Xunit;

public class ChapterTests
{
	// A new game state, changed by setup, then the scene and frames for its fade-in.
	private static PlayerParam Start(string scene, Action<PlayerParam> setup = null)
	{
		string home = Path.Combine(Path.GetTempPath(), "game-chapter-" + Path.GetRandomFileName());
		Directory.CreateDirectory(Path.Combine(home, "Documents"));
		Application.Home = home;
		// Japanese is chosen so the dumped text keys end in _J, which the assertions match
		// literally.
		Global.LanguageType = Global.eLanguageType.JA;
		Global.SetPlayerParam(new PlayerParam());
		Global.SetFieldParam(new FieldParam());
		Global.SetMiscParam(new MiscParam());
		// setup gets the new PlayerParam before the boot, so the scene's first frame already sees
		// the changes.
		if (setup != null) setup(PlayerParam.GetPlayerParam);
		// A null scene skips the boot for tests that only call the data methods.
		if (scene != null)
		{
			Run.Boot(scene);
			Run.Frames(30);
		}
		return PlayerParam.GetPlayerParam;
	}

	// A tap at a point of the 960x640 layout (y down); hold keeps the finger down that many frames.
	private static void Tap(float x, float y, int hold = 2)
	{
		int f = EngineLoop.Frame + 1;
		Input.AddEvent(f, "down", x, 640 - y);
		Input.AddEvent(f + hold, "up", x, 640 - y);
		// The 20 extra frames let the tap's response finish before the caller asserts.
		Run.Frames(hold + 20);
	}

	// A finger moved from y0 to y1 on the list in the given frames, then let go.
	private static void Swipe(float y0, float y1, int frames)
	{
		int f = EngineLoop.Frame + 1;
		Input.AddEvent(f, "down", 780, 640 - y0);
		// Moves are interpolated once per frame. Swipe(540, 390, 3) moves at layout y 490 and 440
		// and releases at 390; each value is flipped to y-up.
		for (int i = 1; i < frames; i++) Input.AddEvent(f + i, "move", 780, 640 - (y0 + (y1 - y0) * i / frames));
		Input.AddEvent(f + frames, "up", 780, 640 - y1);
		// frames + 1 frames run, through the release frame.
		Run.Frames(frames + 1);
	}

	private static bool Shows(string what, string at = "")
	{
		// The default at is empty, and every string ends with it, so only what is tested.
		return EngineLoop.ScreenDump().Any(l => l.Contains(what) && l.EndsWith(at));
	}

	// The list's scroll offset, from a plate on the screen (JA plates: chapters 0..20, Secret 23).
	private static int ListTop()
	{
		const string plate = "sprite Prefabs/UI/UI_Chapter/UI_Chapter anim ";
		foreach (string line in EngineLoop.ScreenDump().Where(l => l.StartsWith(plate) && l.Contains(" at (634, ")))
		{
			int anim = int.Parse(line.Substring(plate.Length).Split(' ')[0]);
			// Only plates 0..20 and 23 have a row position; 21, 22 and anything past 23 are
			// skipped.
			if (anim > 23 || anim == 21 || anim == 22) continue;
			int y = int.Parse(line.Substring(line.LastIndexOf(", ") + 2).TrimEnd(')'));
			// Row n sits at y = 98 + 104 * n at offset 0, and the Secret plate takes row 21. Plate
			// 3 drawn at y 202 gives 410 - 202 = 208, two rows scrolled.
			return 98 + 104 * (anim == 23 ? 21 : anim) - y;
		}
		// No plate at x 634 means the list is not on screen.
		throw new InvalidOperationException("no plate on the screen");
	}

	[Fact]
	public void ATapMovesTheCursorAndATapOnTheSelectedRowReplaysThatChapter()
	{
		PlayerParam player = Start("UI_Chapter");
		Assert.True(Shows("text \"menu_bdgSys_J CHAPTER menu_bdgSys_J SHIKI 1\""));

		// The first tap on a row only moves the cursor, so no Field load is logged yet.
		Tap(780, 356);
		Assert.True(Shows("text \"menu_bdgSys_J CHAPTER menu_bdgSys_J SHIKI 3\""));
		Assert.True(Shows("text \"menu_reportQuest_J S3_TITLE\""));
		Assert.DoesNotContain(EngineLoop.Log, l => l.Contains("LoadLevel Field"));

		// A second tap on the row already selected starts that chapter.
		Tap(780, 356);
		Assert.Equal(PlayerParam.eChapterType.Shiki_Day3, player.ChapterID);
		Assert.Equal(PlayerParam.eMenuFlag.BGMStart, player.MenuFlag & PlayerParam.eMenuFlag.BGMStart);
		Assert.True(Global.GetFieldParam().isFromField);
		Assert.Contains(EngineLoop.Log, l => l.EndsWith("LoadLevel Field"));
		Assert.DoesNotContain(EngineLoop.Log, l => l.Contains("Exception"));
	}

	[Fact]
	public void TheListFlicksSnapsToARowAndPullsBackFromPastItsEnd()
	{
		Start("UI_Chapter");
		Swipe(540, 390, 3);
		Run.Frames(150);
		Assert.True(ListTop() > 0);
		// 104 is the row height, so a remainder of 0 means the list rests on a row.
		Assert.Equal(0, ListTop() % 104);

		// A hard flick runs past the last row (top 1768); the list comes back to rest there.
		Swipe(600, 100, 3);
		// Tracks the peak, because the overshoot lasts only a few frames before the pull-back.
		int most = 0;
		for (int i = 0; i < 200; i++)
		{
			Run.Frames(1);
			most = Math.Max(most, ListTop());
		}
		Assert.True(most > 1768);
		// 1768 = 17 × 104, the offset of the last row.
		Assert.Equal(1768, ListTop());

		// A hard flick the other way stops short of the first row by at most half a window, then pulls back.
		Swipe(100, 600, 3);
		int least = 0;
		for (int i = 0; i < 200; i++)
		{
			Run.Frames(1);
			// least starts at 0 and only falls, so it records how far the list went above the
			// first row.
			least = Math.Min(least, ListTop());
		}
		Assert.True(least < 0 && least >= -260);
		Assert.Equal(0, ListTop());

		// A drag follows the finger; let go, the list snaps to a row.
		int f = EngineLoop.Frame + 1;
		Input.AddEvent(f, "down", 780, 100);
		Input.AddEvent(f + 10, "move", 780, 200);
		Input.AddEvent(f + 20, "move", 780, 250);
		Input.AddEvent(f + 60, "up", 780, 250);
		Run.Frames(40);
		// Raw y 100 to 250 is layout 540 to 390, a finger moving 150 up the screen, and the list
		// follows it exactly.
		Assert.Equal(150, ListTop());
		Run.Frames(200);
		Assert.Equal(0, ListTop() % 104);
	}

	[Fact]
	public void AReportOpensOnlyForAChapterWithEveryQuestAndTurnsItsPages()
	{
		Start("UI_Chapter");
		Assert.False(Shows("UI_Chapter anim 22 "));
		Tap(84, 183);
		// Without the quest item the report plate is absent, and a tap on its spot opens no
		// window.
		Assert.DoesNotContain(EngineLoop.Log, l => l.Contains("SE_UI_windowopen"));

		// Start runs again with the setup giving item 562, and everything before it is replaced.
		Start("UI_Chapter", p => ParameterUtility.ItemGet(562, ParameterUtility.eItemGetFlag.Default));
		Assert.True(Shows("UI_Chapter anim 22 ", "at (30, 122)"));
		Assert.True(Shows("UI_Chapter anim 24 ", "at (24, 344)"));
		Tap(84, 183);
		Assert.True(Shows("text \"menu_report_J S1_TITLE\""));
		Assert.True(Shows("text \"menu_bdgSys_J PAGE 1/6\""));
		Tap(786, 598);
		Assert.True(Shows("text \"menu_bdgSys_J PAGE 2/6\""));
		Tap(798, 42);
		// Ten frames let the closing window leave the screen.
		Run.Frames(10);
		Assert.False(Shows("menu_report_J"));
	}

	[Fact]
	public void QuestsAndReportsFollowItemsPigsBestTimesAndEarlierReports()
	{
		PlayerParam player = Start(null);
		FieldParam field = Global.GetFieldParam();

		// Field noise flags: 0..31 PigFlg[0], 32..63 PigFlg[1], 64..127 BossFlg[0], 128.. BossFlg[1].
		field.PigFlg[1] = 1u << 8;
		field.BossFlg[0] = 1u << 6;
		field.BossFlg[1] = 1u << 2;
		// 40 is bit 8 of PigFlg[1] (40 - 32).
		Assert.True(UIChapterLayout.Seq_Fld_GetPigFlg(40));
		// 70 is bit 6 of BossFlg[0] (70 - 64).
		Assert.True(UIChapterLayout.Seq_Fld_GetPigFlg(70));
		// 130 is bit 2 of BossFlg[1] (130 - 128).
		Assert.True(UIChapterLayout.Seq_Fld_GetPigFlg(130));
		// 8 reads bit 8 of PigFlg[0], which is clear.
		Assert.False(UIChapterLayout.Seq_Fld_GetPigFlg(8));

		// Chapter 1 has field noises 35 and 36; chapter 13 has 9 and 45 and a boss that is not counted.
		Assert.Equal(2, UIChapterLayout.Global_GetPigLive(1));
		Assert.Equal(2, UIChapterLayout.Global_GetPigLive(13));
		field.PigFlg[1] |= 1u << 3;
		// Noises 35 and 36 are PigFlg[1] bits 3 and 4, so setting bit 3 drops the live count to 1.
		Assert.Equal(1, UIChapterLayout.Global_GetPigLive(1));

		// Chapter 0 cleared (its one quest item), chapter 1's pigs defeated, chapter 1's item missing.
		field.PigFlg[1] |= 1u << 4;
		ParameterUtility.ItemGet(562, ParameterUtility.eItemGetFlag.Default);
		player.NoizeTime.BestTime[87] = 12.5f;
		UIChapterLayout.MSWORK work = new UIChapterLayout.MSWORK();
		work.MS_LoadGlobalData();
		Assert.Equal(1, work.sceData[0].nowStar);
		Assert.Equal(1, work.sceData[0].report);
		Assert.Equal(3, work.sceData[1].nowStar);
		Assert.Equal(0, work.sceData[1].report);
		Assert.Equal(8, work.sceData[2].nowStar);
		Assert.True(player.ChapterQuest.Flags[1].IsClear[1]);

		// With the missing item the chapter is complete, and chapter 2's report quest follows.
		ParameterUtility.ItemGet(554, ParameterUtility.eItemGetFlag.Default);
		work = new UIChapterLayout.MSWORK();
		work.MS_LoadGlobalData();
		Assert.Equal(1, work.sceData[1].report);
		Assert.Equal(9, work.sceData[2].nowStar);
	}

	[Fact]
	public void TheFieldNoiseAchievementIsReportedOnlyWithNoNoiseLeftInAnyChapter()
	{
		Start(null);
		// The texts are made and sign-in is set before Boot, so the save can report an
		// achievement.
		MiscParam.GetMiscParam.makeGameCenterText();
		MiscParam.GetMiscParam.IsSocialAuthed = true;
		Run.Boot(null);
		BackUpProcess.AutoSaveProcess();
		Assert.DoesNotContain(EngineLoop.Log, l => l.Contains("achievement_PigComp"));

		Global.GetFieldParam().PigFlg[0] = uint.MaxValue;
		Global.GetFieldParam().PigFlg[1] = uint.MaxValue;
		// With every PigFlg bit set, the same save call now reports it.
		BackUpProcess.AutoSaveProcess();
		Assert.Contains(EngineLoop.Log, l => l.Contains("Game Center achievement achievement_PigComp"));
	}

	[Fact]
	public void TheRecordsShowRanksAndPercentagesPortraitsAndPlayTime()
	{
		Start("UI_Record", p =>
		{
			p.Report.EsperPoint = 7000;
			p.Report.NoizeNum = 48;
			p.Report.MasterBudgeNum = 1;
			p.Report.ItemNum = 236;
			p.Report.TimeAttack = 100f;
			p.PastReport.Chapter = PlayerParam.eChapterType.Joshua_Day2;
			// 3725 s is 1 h 2 min 5 s, which shows as 1:02.
			p.TotalPlayTime = 3725f;
		});
		Assert.True(Shows("text \"menu_bdgSys_J PSY_RANK_1\""));
		Assert.True(Shows("UI_Record anim 12 ", "at (432, 124)"));
		Assert.True(Shows("text \"menu_bdgSys_J POINT 7000\""));
		Assert.True(Shows("UI_Record anim 12 ", "at (902, 124)"));
		Assert.True(Shows("text \"50.0%\"", "at (398, 174)"));
		Assert.True(Shows("UI_Record anim 14 ", "at (432, 176)"));
		Assert.True(Shows("text \"menu_bdgSys_J KIND_1 1\""));
		Assert.True(Shows("text \"0.3%\"", "at (868, 174)"));
		Assert.True(Shows("UI_Record anim 16 ", "at (902, 176)"));
		Assert.True(Shows("text \"50.0%\"", "at (398, 226)"));
		Assert.True(Shows("UI_Record anim 14 ", "at (432, 228)"));
		// TimeAttack 100 is 1 min 40 s.
		Assert.True(Shows("text \"1:40:00\""));
		Assert.True(Shows("UI_Record anim 17 ", "at (902, 228)"));

		// Neku, Shiki and Joshua (chapter 8 reached); not Beat, nor the rest.
		Assert.True(Shows("UI_Record anim 2 ", "at (226, 320)"));
		Assert.False(Shows("UI_Record anim 3 "));
		Assert.False(Shows("UI_Record anim 4 "));

		Assert.False(Shows("TOTAL_TIME"));
		int f = EngineLoop.Frame + 1;
		Input.AddEvent(f, "down", 560, 150);
		Input.AddEvent(f + 20, "up", 560, 150);
		// The finger is held until f + 20, so after 10 frames the total-time popup is up.
		Run.Frames(10);
		Assert.True(Shows("text \"menu_bdgSys_J TOTAL_TIME 1:02\""));
		Run.Frames(20);
		// After the release the popup is gone.
		Assert.False(Shows("TOTAL_TIME"));

		// Item 712 shows Joshua and Beat before their chapters.
		Start("UI_Record", p => ParameterUtility.ItemGet(712, ParameterUtility.eItemGetFlag.Default));
		Assert.True(Shows("UI_Record anim 3 ", "at (622, 320)"));
	}

	[Fact]
	public void TheRecordsShowTheGameCenterButtonsOnlyWhenSignedIn()
	{
		Start("UI_Record");
		Assert.False(Shows("UI_Record anim 18 "));
		Tap(909, 419);
		Assert.DoesNotContain(EngineLoop.Log, l => l.Contains("Game Center"));

		MiscParam.GetMiscParam.IsSocialAuthed = true;
		// One frame lets the screen pick up the sign-in.
		Run.Frames(1);
		Assert.True(Shows("UI_Record anim 18 ", "at (870, 380)"));
		Tap(909, 419);
		Assert.Contains(EngineLoop.Log, l => l.EndsWith("Game Center leaderboard"));
		Tap(909, 335);
		Assert.Contains(EngineLoop.Log, l => l.EndsWith("Game Center achievements"));
	}

	[Fact]
	public void TheHelpPagesTurnJumpAndStopAtTheLastPage()
	{
		Start("UI_Chapter");
		Tap(775, 35);
		Assert.True(Shows("text \"menu_helpMess_J chapter_s01\""));
		for (int i = 0; i < 3; i++) Tap(786, 598);
		Assert.True(Shows("text \"menu_helpMess_J chapter_s04\""));
		Assert.True(Shows("UI_MingleHelp anim 4 ", "at (720, 574)"));
		Tap(786, 598);
		// The fourth tap was on the last page: no fourth page-change sound.
		Assert.Equal(3, EngineLoop.Log.Count(l => l.Contains("SE_UI_pagechange")));
		// The previous-page button moves back from the fourth page to the third.
		Tap(174, 598);
		Assert.True(Shows("text \"menu_helpMess_J chapter_s03\""));

		Start("UI_Record");
		Tap(775, 35);
		Assert.True(Shows("text \"menu_helpMess_J save_s01\""));
		// This point jumps straight to the second record help page.
		Tap(295, 306);
		Assert.True(Shows("text \"menu_helpMess_J save_s02\""));
		Tap(674, 42);
		Assert.True(Shows("text \"menu_helpMess_J save_s01\""));
		Tap(806, 42);
		Run.Frames(10);
		Assert.False(Shows("menu_helpMess_J"));
	}

	[Fact]
	public void BackFromEitherScreenLoadsTheTopMenu()
	{
		// The same back-button point serves both screens.
		foreach (string scene in new[] { "UI_Chapter", "UI_Record" })
		{
			Start(scene);
			Tap(885, 35);
			Run.Frames(20);
			Assert.Contains(EngineLoop.Log, l => l.Contains("LoadLevel UI_Top"));
			Assert.DoesNotContain(EngineLoop.Log, l => l.Contains("LoadLevel Field"));
		}
	}
}
