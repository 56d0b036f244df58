/*
 * Drives the result scenes end to end. Each test builds a fresh home and fresh params, sets the
 * deck badges and the result type, and boots a scene. It then feeds taps and reads the screen
 * dump, the engine log and the params written back. Battle, sleep, mini-game and friend-exchange
 * results are checked for their BP sums, the scene each leaves to and the badge fields each fills;
 * the staff roll and ending picture are checked for their timing and save. The last two tests
 * build ResultShare directly, without a scene, to check the BP multipliers and badge levelling.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class ResultTests
{
	// A new home with fresh params; deck badges as (id, level, battle BP), and the result type.
	private static string Start(ResultShare.eResultType type, params int[] badges)
	{
		// Each call gets its own temporary home, so one test never finds another test's save file
		// there.
		string home = Path.Combine(Path.GetTempPath(), "game-result-" + Path.GetRandomFileName());
		Directory.CreateDirectory(Path.Combine(home, "Documents"));
		Application.Home = home;
		Global.SetPlayerParam(new PlayerParam());
		Global.SetFieldParam(new FieldParam());
		Global.SetMiscParam(new MiscParam());
		PlayerParam p = PlayerParam.GetPlayerParam;
		// Badges are read as triples, so the count must be a multiple of three. For example 0, 4,
		// 100, 1, 1, 0 gives slot 0 badge 0 at level 4 with 100 battle BP, and slot 1 badge 1 at
		// level 1 with none.
		for (int i = 0; i * 3 < badges.Length; i++)
		{
			p.SetBadge.SetBadgeArray[i].ID = (ushort)badges[i * 3];
			p.SetBadge.SetBadgeArray[i].Level = (ushort)badges[i * 3 + 1];
			p.SetBadge.SetBadgeArray[i].BPBattle = (ushort)badges[i * 3 + 2];
		}
		MiscParam.GetMiscParam.ResultType = type;
		return home;
	}

	// A tap at a point of the 960x640 layout (y down).
	private static void Tap(float x, float y, int after = 30)
	{
		int f = EngineLoop.Frame + 1;
		Input.AddEvent(f, "down", x, 640 - y);
		Input.AddEvent(f + 2, "up", x, 640 - y);
		Run.Frames(after);
	}

	private static bool Shows(string what, string at = "")
	{
		return EngineLoop.ScreenDump().Any(l => l.Contains(what) && l.EndsWith(at));
	}

	/// <summary>
	/// Layout points of the OK button on the battle result and of the close button on the other
	/// result types.
	/// </summary>
	private const float cOkX = 860, cOkY = 560, cCloseX = 898, cCloseY = 566;

	[Fact]
	public void ABattleResultCountsShowsTheBeltScrollsGainsBadgeBPAndWritesTheGainsOnOk()
	{
		Start(ResultShare.eResultType.Battle, 0, 4, 100, 1, 1, 0);
		// Twelve hits, 45 seconds, round 2, four items and one special; ResultDamage is left at
		// zero, so the no-damage multiplier applies.
		ResultShare.BattleResult = new ResultShare.ResultTemporaryBattle
		{
			ResultTotalBP = 40, ResultExp = 50, ResultHit = 12, ResultTime = 45, ResultRound = 2,
			ResultItem = { 3, 4, 6, 584 }, ResultSpecial = { 0 },
		};
		Run.Boot("BattleResult");
		// The 600 frames give the screen time to finish its count-up before any value is read.
		Run.Frames(600);

		// 40 BP x1.2 (round 2) x1.2 (45 s: time rank 2) x1.5 (no damage) x1.1 (a special) = 95.
		foreach (string t in new[] { "\"12\" at (676", "\"0:45\"", "\"40\" at (896", "\"x1.2\" at (846, 271)", "\"2\" at (732, 305)", "\"x1.5\" at (846, 339)", "\"x1.1\"", "\"95\" at (896, 423)" })
		{
			Assert.True(Shows(t), t);
		}
		// The newest three of the five entries show; a drag down brings the first back.
		Assert.True(Shows("menu_result_J get_special_01"));
		Assert.False(Shows("menu_bdgName_J L004"));
		// A hand-built drag, 180 points downward over 15 frames, scrolls the belt back to its
		// first entry.
		int f = EngineLoop.Frame + 1;
		Input.AddEvent(f, "down", 200, 640 - 150);
		Input.AddEvent(f + 5, "move", 200, 640 - 250);
		Input.AddEvent(f + 10, "move", 200, 640 - 330);
		Input.AddEvent(f + 15, "up", 200, 640 - 330);
		Run.Frames(20);
		Assert.True(Shows("menu_bdgName_J L004"));
		Assert.False(Shows("menu_result_J get_special_01"));
		// Badge 0 reached level 5 and evolved into badge 1 (art 1); badge 1 rose to level 2.
		Assert.True(Shows("Prefabs/Bay/Bay_Badge anim 1 frame", "at (108, 574)"));
		Assert.True(Shows("\"Lv2\" at (212, 522)"));

		// OK waits 120 frames so the Field load is logged before the params are checked.
		Tap(cOkX, cOkY, 120);
		Assert.Contains(EngineLoop.Log, l => l.EndsWith("LoadLevel Field"));
		PlayerParam p = PlayerParam.GetPlayerParam;
		// Badge 0 passed level 5 and was replaced by badge 1 at level 1. Slot 1 took the 95 BP and
		// a battle count of one, and its deck copy got the same BP.
		Assert.Equal(1, p.SetBadge.SetBadgeArray[0].ID);
		Assert.Equal(1, p.SetBadge.SetBadgeArray[0].Level);
		Assert.Equal(95, p.SetBadge.SetBadgeArray[1].BPBattle);
		Assert.Equal(2, p.SetBadge.SetBadgeArray[1].Level);
		Assert.Equal(1u, p.SetBadge.SetBadgeArray[1].BattleCount);
		Assert.Equal(95, p.DeckBadge.DeckBadgeArray[0, 1].BPBattle);
		// The 50 EXP and the items 3 and 584 from the result are added to the player.
		Assert.Equal(50u, p.Neku.Exp);
		Assert.Equal(1, ParameterUtility.GetItemNum(584));
		Assert.Equal(1, ParameterUtility.GetItemNum(3));
	}

	[Fact]
	public void TheSleepMiniGameAndFriendExchangeResultsGiveTheirBPAndLeaveToTheirScenes()
	{
		// Three days since the save: 10 + 20 + 30 sleep BP, then the field to continue.
		string home = Start(ResultShare.eResultType.Sleep, 1, 1, 0);
		// A one-byte save file dated three days back gives the three days counted by the sleep
		// result.
		string save = Path.Combine(home, "Documents", "game.dat");
		File.WriteAllBytes(save, new byte[1]);
		File.SetLastWriteTime(save, DateTime.Now.AddDays(-3));
		Run.Boot("BattleResult");
		Run.Frames(600);
		// The last day's +30 shows beside the count, and the total shows as 10 + 20 + 30 = 60.
		Assert.True(Shows("\"3  +30\""));
		Assert.True(Shows("\"60\" at (632"));
		Tap(cCloseX, cCloseY, 120);
		Assert.Contains(EngineLoop.Log, l => l.EndsWith("LoadLevel Field"));
		// Closing the sleep result enters the field in continue mode and stores the 60 as the
		// badge's sleep BP.
		Assert.Equal(FieldParam.FLD_ENTERMODE.CONTINUE, Global.GetFieldParam().EnterMode);
		Assert.Equal(60, PlayerParam.GetPlayerParam.SetBadge.SetBadgeArray[0].BPSleep);

		// The mini-game entered from the top menu goes back there; from the field, to the field.
		foreach (bool menu in new[] { true, false })
		{
			// Each pass calls Start again, so the EnterMode set in the previous pass does not
			// carry over to this one.
			Start(ResultShare.eResultType.MarbleSlash, 1, 1, 0);
			MiscParam.GetMiscParam.TotalGetBP = 30;
			MiscParam.GetMiscParam.TotalWinCount = 2;
			Global.GetFieldParam().EnterMode = menu ? FieldParam.FLD_ENTERMODE.MENU : FieldParam.FLD_ENTERMODE.BATTLE;
			Run.Boot("BattleResult");
			Run.Frames(600);
			Assert.True(Shows("\"2\" at (402, 190)"));
			Tap(cCloseX, cCloseY, 120);
			Assert.Contains(EngineLoop.Log, l => l.EndsWith(menu ? "LoadLevel UI_Top" : "LoadLevel Field"));
			// The mini-game's 30 BP is stored as the badge's access BP.
			Assert.Equal(30, PlayerParam.GetPlayerParam.SetBadge.SetBadgeArray[0].BPAccess);
		}

		// The friend exchange: the friend's name, its BP, then the top menu.
		Start(ResultShare.eResultType.FriendExchange, 1, 1, 0);
		// The friend exchange also writes to access BP, here 5.
		MiscParam.GetMiscParam.getbadgepoint = 5;
		MiscParam.GetMiscParam.lastfriendname = "Bob";
		Run.Boot("BattleResult");
		Run.Frames(600);
		Assert.True(Shows("text \"Bob\""));
		Assert.True(Shows("\"5\" at (276"));
		Tap(cCloseX, cCloseY, 120);
		Assert.Contains(EngineLoop.Log, l => l.EndsWith("LoadLevel UI_Top"));
		Assert.Equal(5, PlayerParam.GetPlayerParam.SetBadge.SetBadgeArray[0].BPAccess);
	}

	[Fact]
	public void TheStaffRollRunsItsTimelineOfPicturesAndCreditsThenEntersTheField()
	{
		Start(ResultShare.eResultType.Battle);
		Run.Boot("Staff");
		// After 3000 frames the roll is showing its pictures and credits but has not left yet;
		// 15200 more frames bring the Field load.
		Run.Frames(3000);
		Assert.True(Shows("Prefabs/Staff/B_part/Staff_B_00"));
		Assert.True(Shows("menu_result_J get_special_01"));
		Assert.DoesNotContain(EngineLoop.Log, l => l.Contains("LoadLevel Field"));
		Run.Frames(15200);
		Assert.Contains(EngineLoop.Log, l => l.EndsWith("LoadLevel Field"));
	}

	[Fact]
	public void TheEndingPictureWaitsFiveSecondsForATouchThenSavesTheSecretChapterAndGoesToTheTitle()
	{
		string home = Start(ResultShare.eResultType.Battle);
		Run.Boot("EndPictureMain");
		Run.Frames(280);
		Tap(480, 320, 60);
		Assert.True(Shows("sprite EndPicture"));
		Run.Frames(300);
		// The second tap comes 300 frames after the picture appears. It starts the save, which
		// writes game.dat and sets the chapter to Secret; the title scene loads 120 frames later.
		Tap(480, 320, 440);
		Assert.Contains(EngineLoop.Log, l => l.EndsWith("save written Documents/game.dat"));
		Assert.True(Shows("Prefabs/UI/UI_Field/UI_Field anim 52"));
		Assert.Equal(PlayerParam.eChapterType.Secret, PlayerParam.GetPlayerParam.ChapterID);
		Assert.True(File.Exists(Path.Combine(home, "Documents", "game.dat")));
		Run.Frames(120);
		Assert.Contains(EngineLoop.Log, l => l.EndsWith("LoadLevel UI_Title"));
	}

	[Fact]
	public void TheBPMultipliersClampTheRoundAndFallWithTimeAndDamage()
	{
		Start(ResultShare.eResultType.Battle);
		PlayerParam.GetPlayerParam.Neku.HPMax = 100;
		ResultShare.BattleResult = new ResultShare.ResultTemporaryBattle { ResultTotalBP = 50, ResultRound = 9, ResultTime = 200, ResultDamage = 26 };
		// Builds the result without a scene. The multipliers are applied to the copy held in
		// Temporary, while BattleResult keeps its raw 50 BP, as the final assertion shows.
		ResultShare.ResultTemporaryBattle t = (ResultShare.ResultTemporaryBattle)new ResultShare(ResultShare.eResultType.Battle).Temporary;
		// x2.0 (round 4 at the most) x0.8 (slowest rank) x1.0 (over a quarter of the HP) = 80.
		Assert.Equal(4, t.ResultRound);
		Assert.Equal(3, t.ResultTimeRank);
		Assert.Equal(80, t.ResultTotalBP);

		// With 25 damage out of 100 HP the damage is within a quarter of the HP, giving 50 x 2.0 x
		// 0.8 x 1.2 = 96.
		ResultShare.BattleResult.ResultDamage = 25;
		t = (ResultShare.ResultTemporaryBattle)new ResultShare(ResultShare.eResultType.Battle).Temporary;
		Assert.Equal(96, t.ResultTotalBP);
		Assert.Equal(50, ResultShare.BattleResult.ResultTotalBP);
	}

	[Fact]
	public void ABadgeLevelsThroughEachThresholdStopsAtItsMaximumBPAndNeverDropsALevel()
	{
		// Badge 1 (curve 1): level 2 at 58 BP, level 3 at 191, level 4 at 381; badge 2 holds a
		// level above what its BP gives; badge 0 (curve 0) is full at 117 BP.
		Start(ResultShare.eResultType.MarbleSlash, 1, 1, 0, 2, 4, 0, 0, 5, 117);
		// Badge 1 at 300 BP passes the 58 and 191 thresholds but not 381, so it reaches level 3.
		// Badge 2 keeps level 4 although its BP gives less. Badge 0 stays at its 117 maximum, with
		// EvoID -1.
		MiscParam.GetMiscParam.TotalGetBP = 300;
		ResultShare share = new ResultShare(ResultShare.eResultType.MarbleSlash);
		ResultShare.BadgeGain g = share.GetBadgeGain(0);
		Assert.Equal(3, g.LevelNew);
		Assert.Equal(300, g.BPNew);
		Assert.Equal(4, share.GetBadgeGain(1).LevelNew);
		g = share.GetBadgeGain(2);
		Assert.Equal(117, g.BPNew);
		Assert.Equal(-1, g.EvoID);
		// Slot 3 is empty and reports ID 65535.
		Assert.Equal(65535, share.GetBadgeGain(3).ID);

		// ReflectionResult writes the gains back to the deck; badge 0 in slot 2 gained nothing, so
		// its access BP stays 0.
		share.ReflectionResult();
		PlayerParam.SetBadgeInfo b = PlayerParam.GetPlayerParam.SetBadge.SetBadgeArray[0];
		Assert.Equal(3, b.Level);
		Assert.Equal(300, b.BPAccess);
		Assert.Equal(0, PlayerParam.GetPlayerParam.SetBadge.SetBadgeArray[2].BPAccess);
	}
}
