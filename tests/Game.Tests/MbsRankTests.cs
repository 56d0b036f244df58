/*
 * Drives the UI_MbsRank scene in its different menu kinds: the entry sequence, practice, single
 * and linked rankings, the comm error window, and the delete, broken-save and first-start screens.
 * Start sets a fresh home and params, sets the kind, runs an optional setup, boots, then loads the
 * scene, and returns the save path. Linked tests use FakePeer, a datagram socket on the link
 * directory that greets the game's socket and sends and reads GameKitControl packets. Others
 * launch a second Host.dll process with a frame-numbered input script and step frames until a
 * scene load shows in the log.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using SaveLoad;
using UnityEngine;
using Xunit;

public class MbsRankTests
{
	private static MiscParam Misc { get { return MiscParam.GetMiscParam; } }

	// A new home and fresh params; set prepares them (the kind the leading scene sets, the points
	// of a round), then the scene loads after the boot objects, as a scene load does.
	private static string Start(MiscParam.MBSMENU_ kind, Action set = null, string link = null)
	{
		string home = Path.Combine(Path.GetTempPath(), "game-mbs-" + Path.GetRandomFileName());
		Directory.CreateDirectory(Path.Combine(home, "Documents"));
		Application.Home = home;
		Global.SetPlayerParam(new PlayerParam());
		Global.SetFieldParam(new FieldParam());
		Global.SetMiscParam(new MiscParam());
		EngineLoop.LinkChannel = link;
		Misc.mbsMenuKind = kind;
		// The setup runs before the boot and the scene load, so the scene reads its values when it
		// starts.
		if (set != null) set();
		Run.Boot(null);
		Application.LoadLevel("UI_MbsRank");
		Run.Frames(30);
		// This only returns the save path. The file exists only if the setup or the scene writes
		// it.
		return Path.Combine(home, "Documents", "game.dat");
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

	private static bool Loaded(string scene)
	{
		// A name is matched either at the end of a log line or followed by a colon. This keeps
		// "Bay" from matching a longer name that merely starts with it.
		return EngineLoop.Log.Any(l => l.EndsWith("LoadLevel " + scene) || l.Contains("LoadLevel " + scene + ":"));
	}

	private static void RunUntil(Func<bool> done, int frames)
	{
		// The loop stops on the first frame where done is true, after at most the given number of
		// frames.
		for (int i = 0; i < frames && !done(); i++) Run.Frames(1);
	}

	// The explanation, the title intro and the title: a tap each.
	private static void ToRoleSelect()
	{
		// The frame counts after each tap give every screen time to finish before the next tap.
		Tap(480, 320, 90);
		Tap(480, 320, 90);
		Tap(480, 320, 100);
	}

	// The role buttons (layout centres).
	private const float cCloseX = 885, cCloseY = 45, cRoleX = 480, cHostY = 234, cJoinY = 374, cPracticeY = 514;

	/// <summary>
	/// Internal so other test classes can start a second host. The child receives no language
	/// argument.
	/// </summary>
	internal static Process StartOtherHost(string link, string[] script, int frames)
	{
		string home = Path.Combine(Path.GetTempPath(), "game-mbs-" + Path.GetRandomFileName());
		Directory.CreateDirectory(Path.Combine(home, "Documents"));
		string input = Path.Combine(home, "input.txt");
		File.WriteAllLines(input, script);
		ProcessStartInfo info = new ProcessStartInfo("dotnet") { RedirectStandardOutput = true, UseShellExecute = false };
		foreach (string a in new[] { Path.Combine(AppContext.BaseDirectory, "Host.dll"), "UI_MbsRank", "--home", home,
			"--frames", frames.ToString(), "--input", input, "--link", link })
		{
			info.ArgumentList.Add(a);
		}
		return Process.Start(info);
	}


	// A linked partner played by the test on the link socket: it greets the game's socket (opened
	// by the menu before the round, as CommOpenRoom or CommSearchParent leave it), sends packets as
	// GameKitControl frames them, and reads the headers the game sends.
	internal sealed class FakePeer : IDisposable
	{
		/// <summary>
		/// The socket is bound as "peer-test" in the link directory, and the game's replies arrive
		/// there.
		/// </summary>
		private readonly Socket mSocket = new Socket(AddressFamily.Unix, SocketType.Dgram, ProtocolType.Unspecified);
		private readonly EndPoint mGame;

		public FakePeer(string link)
		{
			mSocket.Bind(new UnixDomainSocketEndPoint(Path.Combine(link, "peer-test")));
			mSocket.Blocking = false;
			// The game runs inside this test process, so its socket on the link is named after the
			// current process id.
			mGame = new UnixDomainSocketEndPoint(Path.Combine(link, "peer-" + Environment.ProcessId));
			// The greeting is sent on construction, so the scene must already have opened its
			// socket.
			mSocket.SendTo(new byte[] { (byte)'H', (byte)'t' }, mGame);
		}

		public void Send(CommRaw.GameKitControl.CommHeaderID id)
		{
			byte[] packet = { 0, 0, 0, 0, (byte)id };
			// The CRC covers only the header byte at offset 4 and fills the first four bytes. A
			// 'D' prefix then marks the datagram as data.
			BitConverter.GetBytes(MiscParam.CalcCrc32(packet, 4, 1)).CopyTo(packet, 0);
			mSocket.SendTo(new byte[] { (byte)'D' }.Concat(packet).ToArray(), mGame);
		}

		public void Bye()
		{
			// A lone 'B' datagram makes the game treat the partner as gone. The test that uses it
			// expects the comm error window with Code:1.
			mSocket.SendTo(new byte[] { (byte)'B' }, mGame);
		}

		// The headers of the data packets received so far.
		public CommRaw.GameKitControl.CommHeaderID[] Received()
		{
			var got = new System.Collections.Generic.List<CommRaw.GameKitControl.CommHeaderID>();
			byte[] buf = new byte[4096];
			// ReceiveFrom overwrites this endpoint with each sender's address, which is not used.
			EndPoint from = new UnixDomainSocketEndPoint(Path.Combine(Path.GetTempPath(), "x"));
			while (mSocket.Available > 0)
			{
				int n = mSocket.ReceiveFrom(buf, ref from);
				// Only 'D' datagrams longer than five bytes are counted. The header sits at index
				// 5, after the 'D' and the four CRC bytes.
				if (n > 5 && buf[0] == 'D') got.Add((CommRaw.GameKitControl.CommHeaderID)buf[5]);
			}
			return got.ToArray();
		}

		public void Dispose()
		{
			mSocket.Dispose();
		}
	}

	// A linked round's result: this host is player self of two, with the points given; the link
	// opened as the menu left it, and the partner greets it.
	private static FakePeer StartLinkedResult(ushort self, ushort bp0, ushort bp1)
	{
		string link = Path.Combine(Path.GetTempPath(), "link-" + Path.GetRandomFileName());
		// The setup sets two players, this host's index and the points. It then opens a room as
		// host (self 0) or searches for a parent as guest, as the menu would before a round.
		Start(MiscParam.MBSMENU_.RESULTMLT, () =>
		{
			Misc.TusinMenu_Num_Player = 2;
			Misc.TusinMenu_SelfPlayerNum = self;
			Misc.OtosuGame_BP[0] = bp0;
			Misc.OtosuGame_BP[1] = bp1;
			Misc.IS_TUSIN = true;
			EngineLoop.LinkChannel = link;
			if (self == 0) CommRaw.GameKitControl.CommOpenRoom();
			else CommRaw.GameKitControl.CommSearchParent();
		}, link);
		// The peer is created after the scene has loaded, so its greeting reaches an open socket.
		return new FakePeer(link);
	}

	[Fact]
	public void MultiEnterShowsTheExplanationTheIntroTheTitleAndTheRoleSelectWhoseCloseGoesToTheTopMenu()
	{
		Start(MiscParam.MBSMENU_.MULTIENTER);
		Assert.True(Shows("MbsTutorialWindow anim 0"));
		Tap(480, 320, 90);
		Assert.False(Shows("MbsTutorialWindow"));
		Assert.True(Shows("MbsChara03_05"));
		Tap(480, 320, 90);
		Assert.Contains(EngineLoop.Log, l => l.EndsWith("plays STRM_MC_01"));
		Assert.True(Shows("MbsTitle anim 1 "));
		Tap(480, 320, 100);
		// The role select draws four MbsTopMenu items.
		Assert.Equal(4, EngineLoop.ScreenDump().Count(l => l.Contains("MbsTopMenu")));
		Assert.True(Shows("menu_baybadge_J CAPTION"));
		Tap(cCloseX, cCloseY, 60);
		Assert.True(Loaded("UI_Top"));
		Assert.Equal(FieldParam.FLD_ENTERMODE.MENU, Global.GetFieldParam().EnterMode);
	}

	[Fact]
	public void PracticePlaysRound31AloneInBay()
	{
		Start(MiscParam.MBSMENU_.SELROLE, () => Misc.OtosuGame_BP[0] = 500);
		Run.Frames(30);
		// Entering the role select clears the 500 points set in the setup.
		Assert.Equal(0, Misc.OtosuGame_BP[0]);
		// Only five frames pass, so the check sees the Bay load as it is logged.
		Tap(cRoleX, cPracticeY, 5);
		Assert.True(Loaded("Bay"));
		Assert.False(Misc.IS_TUSIN);
		Assert.Equal(31, Misc.OtosuGame_Single_RoundNum);
		Assert.Equal(3, Misc.TusinMenu_Num_Player);
	}

	[Fact]
	public void TheSinglePlayRankingNamesTheRoundsPlayersAndOkAddsThePointsAndGoesToTheField()
	{
		Start(MiscParam.MBSMENU_.RESULT1P, () =>
		{
			Misc.OtosuGame_Single_RoundNum = 1;
			Misc.OtosuGame_BP[0] = 120;
			Misc.OtosuGame_BP[1] = 80;
		});
		Assert.True(Shows("text \"menu_baybadge_name_J CHARANAME_0\""));
		Assert.True(Shows("text \"menu_baybadge_name_J CHARANAME_23\""));
		Assert.Equal(2, Misc.TusinMenu_Num_Player);
		Tap(480, 562, 60);
		Assert.True(Loaded("Field"));
		// Only this player's 120 points are added, not the 80 of the other player.
		Assert.Equal(120, Misc.TotalGetBP);
		Assert.Equal(1, Misc.TotalWinCount);
		Assert.False(Misc.IsMbsWin);
	}

	[Fact]
	public void TheLinkedRankingsHostEndShowsTheSessionInTheMarbleSlashResultAndAGuestToldAgainGoesToTheStageSelect()
	{
		using (FakePeer peer = StartLinkedResult(0, 300, 100))
		{
			// The host's ranking appears once the partner's DATA_ACK arrives. End at (240, 562)
			// then sends GAMEEXIT.
			peer.Send(CommRaw.GameKitControl.CommHeaderID.DATA_ACK);
			Run.Frames(30);
			Assert.True(Shows("MbsRankingWindow"));
			Tap(240, 562, 90);
			Assert.Contains(CommRaw.GameKitControl.CommHeaderID.GAMEEXIT, peer.Received());
			Assert.True(Loaded("BattleResult"));
			Assert.Equal(ResultShare.eResultType.MarbleSlash, Misc.ResultType);
			Assert.Equal(FieldParam.FLD_ENTERMODE.MENU, Global.GetFieldParam().EnterMode);
			Assert.Equal(300, Misc.TotalGetBP);
			Assert.Equal(1, Misc.TotalWinCount);
			Assert.True(Misc.IsMbsWin);
			// These 400 frames let the result screen count up to the values checked below.
			Run.Frames(400);
			Assert.True(Shows("text \"1\"", "at (402, 190)"));
			Assert.True(Shows("text \"300\"", "at (352, 242)"));
		}

		using (FakePeer peer = StartLinkedResult(1, 300, 100))
		{
			// As guest with 100 points against 300, this side sends DATA_ACK within 70 frames,
			// adds its own 100 points, and does not win.
			Run.Frames(70);
			Assert.Contains(CommRaw.GameKitControl.CommHeaderID.DATA_ACK, peer.Received());
			Assert.Equal(0, Misc.TotalWinCount);
			Assert.Equal(100, Misc.TotalGetBP);
			// GAMECONTINUE from the host takes the guest to the stage select, and the guest
			// answers with STAGESEL_I.
			peer.Send(CommRaw.GameKitControl.CommHeaderID.GAMECONTINUE);
			Run.Frames(60);
			Assert.True(Shows("menu_baybadge_J SELSTAGE_CHILD_0"));
			Assert.Contains(CommRaw.GameKitControl.CommHeaderID.STAGESEL_I, peer.Received());
		}
	}

	[Fact]
	public void TheCommErrorWindowShowsTheCodeAndATapGoesToTheResult()
	{
		Start(MiscParam.MBSMENU_.ERROR2, () => Misc.CommErrCode = MiscParam.COMERR_.KEY_DISCON_PARENT);
		Run.Frames(30);
		Assert.True(Shows("menu_baybadge_J ERROR_2\\n Code:3\""));
		Tap(480, 320, 60);
		Assert.True(Loaded("BattleResult"));
		Assert.Equal(ResultShare.eResultType.MarbleSlash, Misc.ResultType);
	}

	[Fact]
	public void APartnerLeavingTheRankingShowsTheCommErrorWindow()
	{
		using (FakePeer peer = StartLinkedResult(1, 10, 20))
		{
			peer.Bye();
			Run.Frames(60);
			Assert.True(Shows("menu_baybadge_J ERROR_2\\n Code:1\""));
			Assert.Contains(EngineLoop.Log, l => l.EndsWith("link: closed"));
		}
	}

	// The confirmation buttons of the save-data windows (layout centres).
	private const float cCancelX = 320, cOkX = 640, cConfirmY = 496;

	// A save with a game in progress: 5000 yen.
	private static void SaveAGame()
	{
		// Saving with 5000 yen lets the later reload show whether the old save is gone.
		PlayerParam.GetPlayerParam.Neku.Yen = 5000;
		BackUpProcess.SaveProcess();
	}

	[Fact]
	public void DeletingTheSaveAsksThreeTimesWritesANewSaveAndEntersTheField()
	{
		string save = Start(MiscParam.MBSMENU_.DELMENU, SaveAGame);
		Assert.True(Shows("menu_deldata_J RG_0"));
		Tap(cOkX, cConfirmY, 60);
		Assert.True(Shows("menu_deldata_J RG_1"));
		Tap(cOkX, cConfirmY, 60);
		Assert.True(Shows("menu_deldata_J RG_2"));
		Tap(cOkX, cConfirmY, 200);
		Assert.Contains(EngineLoop.Log, l => l.EndsWith("plays Menu_save"));
		Assert.True(Shows("menu_deldata_J RG_4"));
		Tap(480, 320, 60);
		Assert.True(Loaded("Field"));

		Global.SetPlayerParam(new PlayerParam());
		// Setting yen to 1 before loading means the check sees the loaded value, which must equal
		// a new param's yen rather than 5000.
		PlayerParam.GetPlayerParam.Neku.Yen = 1;
		Assert.Equal(eLoadResult.Success, BackUpProcess.LoadProcess());
		Assert.Equal(new PlayerParam().Neku.Yen, PlayerParam.GetPlayerParam.Neku.Yen);
		Assert.True(File.Exists(save));
	}

	[Fact]
	public void CancelOnADeleteConfirmationKeepsTheSaveAndGoesToTheTitle()
	{
		string save = Start(MiscParam.MBSMENU_.DELMENU, SaveAGame);
		// The save's bytes are captured before the windows, so Cancel can be shown to leave the
		// file unchanged.
		byte[] before = File.ReadAllBytes(save);
		Tap(cOkX, cConfirmY, 60);
		Tap(cCancelX, cConfirmY, 60);
		Assert.True(Loaded("UI_Title"));
		Assert.Equal(before, File.ReadAllBytes(save));
	}

	[Fact]
	public void ABrokenSaveIsReplacedByANewOneAndATapGoesToTheTitle()
	{
		string save = Start(MiscParam.MBSMENU_.BROKENDATA, () =>
		{
			// A three-byte save is written before the boot, so the scene finds it broken.
			Directory.CreateDirectory(Path.GetDirectoryName(BackUpProcessPath()));
			File.WriteAllBytes(BackUpProcessPath(), new byte[] { 1, 2, 3 });
		});
		Assert.True(Shows("menu_deldata_J DESTROY_DATA_RG_0"));
		Run.Frames(150);
		Tap(480, 320, 60);
		Assert.True(Shows("menu_deldata_J DESTROY_DATA_RG_1"));
		Run.Frames(60);
		Assert.False(Loaded("UI_Title"));
		Tap(480, 320, 60);
		Assert.True(Loaded("UI_Title"));
		Assert.Equal(eLoadResult.Success, BackUpProcess.LoadProcess());
	}

	private static string BackUpProcessPath()
	{
		return Path.Combine(Application.Home, "Documents", "game.dat");
	}

	[Fact]
	public void TheFirstStartReloadsTheFirstSaveAndATapGoesToTheTitle()
	{
		string save = Start(MiscParam.MBSMENU_.FIRSTINIT, () => BackUpProcess.SaveProcess());
		byte[] before = File.ReadAllBytes(save);
		Assert.True(Shows("menu_bdgSys_J BACKUP_INIT01"));
		Run.Frames(150);
		Assert.True(Shows("menu_bdgSys_J BACKUP_INIT02"));
		Run.Frames(60);
		Tap(480, 320, 60);
		Assert.True(Loaded("UI_Title"));
		// The first-start reload leaves the file it read untouched.
		Assert.Equal(before, File.ReadAllBytes(save));
	}

	[Fact]
	public void ASaveThatCannotBeReadOrIsBrokenOnReloadShowsTheFailureScreens()
	{
		// An empty save leads to READ_FAIL. The three-byte save in the second part leads to
		// WRITE_FAIL instead.
		Start(MiscParam.MBSMENU_.FIRSTINIT, () => File.WriteAllBytes(BackUpProcessPath(), new byte[0]));
		Run.Frames(150);
		Assert.True(Shows("menu_deldata_J READ_FAIL"));
		Tap(480, 320, 60);
		Assert.True(Loaded("UI_Title"));

		Start(MiscParam.MBSMENU_.FIRSTINIT, () => File.WriteAllBytes(BackUpProcessPath(), new byte[] { 1, 2, 3 }));
		Run.Frames(150);
		Assert.True(Shows("menu_deldata_J WRITE_FAIL"));
		Tap(480, 320, 60);
		Assert.True(Loaded("UI_Title"));
	}

	[Fact]
	public void HostAndGuestPairChooseAStageAndBothLoadBay()
	{
		string link = Path.Combine(Path.GetTempPath(), "link-" + Path.GetRandomFileName());
		// The other host: explanation, intro, title, Host; then stage 3 (a tap to choose, a tap to
		// start) once this side has surely joined.
		string[] script = { "60 down 480 320", "62 up 480 320", "120 down 480 320", "122 up 480 320",
			"200 down 480 320", "202 up 480 320", "300 down 480 406", "302 up 480 406",
			"600 down 710 372", "602 up 710 372", "660 down 710 372", "662 up 710 372" };
		using (Process other = StartOtherHost(link, script, 800))
		{
			Start(MiscParam.MBSMENU_.MULTIENTER, null, link);
			ToRoleSelect();
			// Join is tapped with one frame after it, and the loop then steps frame by frame until
			// Bay loads, up to 4000 frames.
			Tap(cRoleX, cJoinY, 1);
			RunUntil(() => Loaded("Bay"), 4000);
			string otherTrace = other.StandardOutput.ReadToEnd();
			other.WaitForExit();
			// TrimEnd drops any carriage return left at the end of each line of the trace.
			Assert.Contains(otherTrace.Split('\n'), l => l.TrimEnd().EndsWith("LoadLevel Bay"));
			Assert.True(Loaded("Bay"));
			Assert.True(Misc.IS_TUSIN);
			// The other host chose stage 3. This side, as the joining guest, is player 1 of 2.
			Assert.Equal(3, Misc.TusinMenu_SelMap);
			Assert.Equal(1, Misc.TusinMenu_SelfPlayerNum);
			Assert.Equal(2, Misc.TusinMenu_Num_Player);
		}
	}

	[Fact]
	public void TheHostsEndAfterALinkedRoundReachesTheResultAsTheGuestLeaves()
	{
		string link = Path.Combine(Path.GetTempPath(), "link-" + Path.GetRandomFileName());
		// The other host: Host, stage 3, its badge flicked off the floor in Bay, End on the ranking.
		string[] script = { "60 down 480 320", "62 up 480 320", "120 down 480 320", "122 up 480 320",
			"200 down 480 320", "202 up 480 320", "300 down 480 406", "302 up 480 406",
			"600 down 710 372", "602 up 710 372", "660 down 710 372", "662 up 710 372",
			"900 down 600 340", "960 move 400 340", "1020 up 400 340", "1500 down 240 78", "1502 up 240 78" };
		using (Process other = StartOtherHost(link, script, 1600))
		{
			Start(MiscParam.MBSMENU_.MULTIENTER, null, link);
			ToRoleSelect();
			Tap(cRoleX, cJoinY, 1);
			// A whole linked round runs here, so the wait allows up to 20000 frames.
			RunUntil(() => Loaded("BattleResult"), 20000);
			string[] otherTrace = other.StandardOutput.ReadToEnd().Split('\n');
			other.WaitForExit();
			Assert.True(Loaded("BattleResult"));
			Assert.Contains(otherTrace, l => l.TrimEnd().EndsWith("LoadLevel BattleResult"));
			// The other host must reach its result without showing the comm error window.
			Assert.DoesNotContain(otherTrace, l => l.Contains("ERROR_2"));
		}
	}
}
