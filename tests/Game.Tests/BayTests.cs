/*
 * Exercises the Bay badge-flicking scene through the headless engine loop. Each test resets the
 * global params into a fresh temporary home, adjusts them, boots and loads a scene, and feeds
 * frame-stamped touches. It then checks the log, the screen dump and the values left in MiscParam
 * and FieldParam. The params, EngineLoop.LinkChannel and Application.Home are static, so every
 * test must set them again before Run.Boot. The helpers only schedule input and advance frames,
 * and the asserts come after them.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class BayTests
{
	/// <summary>
	/// A property rather than a field, so it is read again at each use and picks up the MiscParam
	/// that Start installs with Global.SetMiscParam.
	/// </summary>
	private static MiscParam Misc { get { return MiscParam.GetMiscParam; } }

	// A new home and fresh params; set prepares them as the menu leaves them, then Bay loads after
	// the boot objects and its fade-in runs.
	private static void Start(Action set, string link = null)
	{
		// A random name gives each test its own home, so saved data from one run cannot leak into
		// the next.
		string home = Path.Combine(Path.GetTempPath(), "game-bay-" + Path.GetRandomFileName());
		Directory.CreateDirectory(Path.Combine(home, "Documents"));
		Application.Home = home;
		Global.SetPlayerParam(new PlayerParam());
		Global.SetFieldParam(new FieldParam());
		Global.SetMiscParam(new MiscParam());
		// This is set before set runs, so a set callback can still change the channel; the default
		// null leaves the game unlinked.
		EngineLoop.LinkChannel = link;
		// This runs after the fresh params are installed and before the boot, so Bay reads these
		// values when it loads.
		if (set != null) set();
		Run.Boot(null);
		Application.LoadLevel("Bay");
		Run.Frames(30);
	}

	// A flick in the 960x640 layout (y down): press, slide, release.
	private static void Flick(float x0, float y0, float x1, float y1, int hold = 2)
	{
		int f = EngineLoop.Frame + 1;
		// The input is y-up, so layout y is flipped: y0 = 300 becomes 340.
		Input.AddEvent(f, "down", x0, 640 - y0);
		Input.AddEvent(f + hold, "move", x1, 640 - y1);
		Input.AddEvent(f + 2 * hold, "up", x1, 640 - y1);
		// With hold = 2 the events land at f, f + 2 and f + 4, and 2 * 2 + 1 = 5 frames run
		// through the release.
		Run.Frames(2 * hold + 1);
	}

	private static bool BackInMbsRank()
	{
		return EngineLoop.Log.Count(l => l.EndsWith("LoadLevel UI_MbsRank")) > 0;
	}

	private static void RunUntil(Func<bool> done, int frames)
	{
		// Checks done before each frame and stops on the first true or after frames frames; it
		// never fails by itself, so callers assert afterwards.
		for (int i = 0; i < frames && !done(); i++) Run.Frames(1);
	}

	private static TSK_Badge Player(int i)
	{
		// Reads the game buffer of the loaded Bay scene, so it is only meaningful after Start.
		return BeBadge_Scene_Game.SceneGameBuf.BadgePlayer[i];
	}

	[Fact]
	public void ASinglePlayFlickKnocksTheComputerOffAndTheWinGoesToTheRankingWithThePoints()
	{
		// Round 2: the small board, this player at panel (7, 7), the computer at (14, 12).
		Start(() => Misc.OtosuGame_Single_RoundNum = 2);
		Assert.Equal(2, BeBadge_Scene_Game.SceneGameBuf.member_num);
		Assert.Contains(EngineLoop.ScreenDump(), l => l.Contains("Prefabs/Bay/Bay_Badge anim 229 "));
		Flick(400, 300, 610, 450);
		RunUntil(BackInMbsRank, 600);
		Assert.True(BackInMbsRank());
		Assert.Equal(MiscParam.MBSMENU_.RESULT1P, Misc.mbsMenuKind);
		Assert.Equal(FieldParam.FLD_ENTERMODE.MARBLESLASH_WIN, Global.GetFieldParam().EnterMode);
		// The winner gets both awards and the loser gets nothing.
		Assert.Equal(TSK_Badge.KNOCK_BP + TSK_Badge.SURVIVE_BP, Misc.OtosuGame_BP[0]);
		Assert.Equal(0, Misc.OtosuGame_BP[1]);
	}

	[Fact]
	public void APracticeFlickOffTheFloorLosesAndGoesBackToTheRoleSelect()
	{
		Start(() => Misc.OtosuGame_Single_RoundNum = 31);
		Flick(600, 300, 400, 300);
		RunUntil(BackInMbsRank, 600);
		Assert.Equal(MiscParam.MBSMENU_.SELROLE, Misc.mbsMenuKind);
		Assert.Equal(FieldParam.FLD_ENTERMODE.MARBLESLASH_LOSE, Global.GetFieldParam().EnterMode);
		Assert.Equal(0, Misc.OtosuGame_BP[0]);
		// Here the computer at index 1 survives and this player at index 0 scores 0.
		Assert.Equal(TSK_Badge.SURVIVE_BP, Misc.OtosuGame_BP[1]);
	}

	[Fact]
	public void TwoLinkedHostsPlayInLockstepAndBothGoToTheLinkedRanking()
	{
		string link = Path.Combine(Path.GetTempPath(), "link-" + Path.GetRandomFileName());
		// The other host: the menus, Host, stage 0 (a tap to start it, it is already chosen);
		// then its badge stays where it entered.
		string[] script = { "60 down 480 320", "62 up 480 320", "150 down 480 320", "152 up 480 320",
			"240 down 480 320", "242 up 480 320", "340 down 480 406", "342 up 480 406",
			"700 down 568 372", "702 up 568 372" };
		// The using block disposes the other host's process when the test ends.
		using (Process other = MbsRankTests.StartOtherHost(link, script, 2200))
		{
			string home = Path.Combine(Path.GetTempPath(), "game-bay-" + Path.GetRandomFileName());
			Directory.CreateDirectory(Path.Combine(home, "Documents"));
			Application.Home = home;
			Global.SetPlayerParam(new PlayerParam());
			Global.SetFieldParam(new FieldParam());
			Global.SetMiscParam(new MiscParam());
			EngineLoop.LinkChannel = link;
			// MULTIENTER makes UI_MbsRank open on the linked entry menu instead of Bay.
			Misc.mbsMenuKind = MiscParam.MBSMENU_.MULTIENTER;
			Run.Boot(null);
			Application.LoadLevel("UI_MbsRank");
			Run.Frames(30);
			// These y values go to Input unflipped; 320 is mid-height, so flipping would give the
			// same point.
			foreach (float y in new float[] { 320, 320, 320 })
			{
				int f = EngineLoop.Frame + 1;
				Input.AddEvent(f, "down", 480, y);
				Input.AddEvent(f + 2, "up", 480, y);
				Run.Frames(95);
			}
			// A raw y-up 266 is layout y 374.
			Input.AddEvent(EngineLoop.Frame + 1, "down", 480, 266);
			Input.AddEvent(EngineLoop.Frame + 3, "up", 480, 266);
			RunUntil(() => EngineLoop.Log.Any(l => l.EndsWith("LoadLevel Bay")), 4000);
			// Confirms the menus switched the game into linked play before the flick.
			Assert.True(Misc.IS_TUSIN);
			Run.Frames(60);

			// This side is player 1 at panel (16, 12) of the board: a flick right, held long enough
			// for the lockstep to carry the press and the release, takes its badge off the floor.
			Flick(400, 300, 600, 300, 60);
			RunUntil(() => Misc.mbsMenuKind == MiscParam.MBSMENU_.RESULTMLT, 3000);
			// The output is read to its end before WaitForExit, so a full pipe cannot stall the
			// child while this side waits.
			string otherTrace = other.StandardOutput.ReadToEnd();
			other.WaitForExit();

			Assert.Equal(MiscParam.MBSMENU_.RESULTMLT, Misc.mbsMenuKind);
			// This side (player 1) fell, so only index 0 gets the survive award; unlike single
			// play, EnterMode stays NORMAL.
			Assert.Equal(TSK_Badge.SURVIVE_BP, Misc.OtosuGame_BP[0]);
			Assert.Equal(0, Misc.OtosuGame_BP[1]);
			Assert.Equal(FieldParam.FLD_ENTERMODE.NORMAL, Global.GetFieldParam().EnterMode);
			// TrimEnd drops a trailing '\r', so the EndsWith checks work on either line ending.
			string[] lines = otherTrace.Split('\n').Select(l => l.TrimEnd()).ToArray();
			int bay = Array.FindIndex(lines, l => l.EndsWith("LoadLevel Bay"));
			Assert.True(bay >= 0);
			// Only lines after the other host's Bay load count, so an earlier menu load cannot
			// satisfy the check.
			Assert.Contains(lines.Skip(bay), l => l.EndsWith("LoadLevel UI_MbsRank"));
		}
	}

	[Fact]
	public void ABrokenLinkInPlayGoesToTheCommErrorWindow()
	{
		string link = Path.Combine(Path.GetTempPath(), "link-" + Path.GetRandomFileName());
		// The fake peer and CommSearchParent both use this channel directory, so it must exist
		// before Start.
		Directory.CreateDirectory(link);
		Start(() =>
		{
			Misc.IS_TUSIN = true;
			Misc.TusinMenu_Num_Player = 2;
			Misc.TusinMenu_SelfPlayerNum = 1;
			EngineLoop.LinkChannel = link;
			// Starts the link search before Boot, so Bay loads with a link already under way.
			CommRaw.GameKitControl.CommSearchParent();
		}, link);
		using (MbsRankTests.FakePeer peer = new MbsRankTests.FakePeer(link))
		{
			Run.Frames(10);
			// The peer's goodbye after 10 frames of play breaks the link mid-game.
			peer.Bye();
			RunUntil(BackInMbsRank, 120);
		}
		Assert.Equal(MiscParam.MBSMENU_.ERROR2, Misc.mbsMenuKind);
		Assert.Equal(MiscParam.COMERR_.KEY_DISCON_CHILD, Misc.CommErrCode);
	}

	[Fact]
	public void TheMapQueriesAnswerFromTheFloorsTables()
	{
		Start(() => Misc.OtosuGame_Single_RoundNum = 4);
		Assert.Equal(4, BayBg.mapnumber);
		Assert.Equal(1, BayBg.GetFloorType(5, 5));
		Assert.Equal(1, BayBg.GetFloorType(11, 14));
		Assert.Equal(0, BayBg.GetFloorType(12, 9));
		// A panel outside the map reads as type 0.
		Assert.Equal(0, BayBg.GetFloorType(-1, 9));
		Assert.Equal(16, BayBg.GetFloorScr(12, 9));
		Assert.Equal(16, BayBg.GetMapWidth());
		Assert.Equal(10, BayBg.GetMapHeight());
		Assert.Equal(new Vector2(8, 7), BayBg.GetEntryPos(0));
		Assert.Equal(2, BayBg.GetObstacleNum());
		Assert.Equal(new Vector2(900, 1000), BayBg.GetObstaclePos(0));
		Assert.Equal(48.0f, BayBg.GetObstacleRadius(1));
		// An index past the obstacle count, 2 here, returns (-1, -1).
		Assert.Equal(new Vector2(-1, -1), BayBg.GetObstaclePos(2));
		Assert.Equal(2, BayBg.GetWarpNum());
		Assert.Equal(new Vector2(16, 9), BayBg.GetWarpTargetPos(new Vector2(11, 9)));
		// A panel that is not a warp answers (-1, -1).
		Assert.Equal(new Vector2(-1, -1), BayBg.GetWarpTargetPos(new Vector2(10, 9)));

		// setfloor swaps the tables in place, and every query after it reads floor 0.
		BayBg.instance.setfloor(0);
		Assert.Equal(0, BayBg.GetObstacleNum());
		Assert.Equal(0, BayBg.GetWarpNum());
		Assert.Equal(new Vector2(-1, -1), BayBg.GetWarpTargetPos(new Vector2(11, 9)));
		Assert.Equal(14, BayBg.GetMapWidth());
	}

	[Fact]
	public void AKnockPassesTheSpeedOnAFallScoresForTheKnockerAndTheNextBadgeEnters()
	{
		Start(() =>
		{
			Misc.OtosuGame_Single_RoundNum = 0;
			PlayerParam.GetPlayerParam.SetBadge.SetBadgeArray[0].ID = 10;
			PlayerParam.GetPlayerParam.SetBadge.SetBadgeArray[1].ID = 20;
		});
		TSK_Badge me = Player(0), cpu = Player(1);
		// The first two IDs come from the set written in Start; the third is already in the
		// player's badges.
		Assert.Equal(new[] { 10, 20, 304 }, me.badges.Take(3).ToArray());

		// Head-on: the moving badge stops, the still one takes its speed.
		cpu.pos = me.pos + new Vector2(79, 0);
		cpu.vel = Vector2.zero;
		me.vel = new Vector2(10, 0);
		me.Knock(cpu);
		Assert.Equal(Vector2.zero, me.vel);
		Assert.Equal(new Vector2(10, 0), cpu.vel);
		// lastHit 0 records player 0 as the knocker, which is what credits the fall.
		Assert.Equal(0, cpu.lastHit);

		cpu.Fall();
		Assert.Equal(1, me.knockCount);
		Assert.False(cpu.isAlive);

		// This player's first badge falls by itself: nobody scores, the second badge enters at the
		// entry panel.
		me.pos = new Vector2(450, 750);
		// lastHit -1 means no knocker, so this fall scores for nobody.
		me.lastHit = -1;
		me.vel = new Vector2(-1, 0);
		Run.Frames(1);
		Assert.True(me.isAlive);
		Assert.Equal(1, me.badgeIndex);
		Assert.Equal(TSK_Badge.PanelCentre(BayBg.GetEntryPos(0)), me.pos);
		// Still 1: the self-fall added no knock.
		Assert.Equal(1, me.knockCount);
	}

	[Fact]
	public void AnObstacleTurnsABadgeBackAndAWarpPanelSendsItToItsTarget()
	{
		Start(() => Misc.OtosuGame_Single_RoundNum = 31);
		TSK_Badge me = Player(0);
		// Obstacle 0 of the islands' floor 4: (900, 1000), radius 48.
		me.pos = new Vector2(900, 1000 - 48 - 40 - 2);
		me.vel = new Vector2(0, 5);
		Run.Frames(1);
		Assert.True(me.vel.y < 0);

		// Onto panel (11, 9), the warp to (15, 9).
		me.pos = new Vector2(1190, 950);
		me.vel = new Vector2(20, 0);
		Run.Frames(1);
		Assert.True(me.isAlive);
		// The target (15, 9) is the panel the badge stands on after that one frame.
		Assert.Equal(15, TSK_Badge.PanelX(me.pos));
		Assert.Equal(9, TSK_Badge.PanelY(me.pos));
	}
}
