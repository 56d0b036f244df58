/*
 * Exercises the friend exchange, the profile card and editor, and the friend list by driving
 * scenes through the engine loop and checking its screen dump and log. Each test starts from a
 * fresh temporary home and new player and misc params, so the tests share only static Global
 * state, which Dispose resets. Tap and Drag queue input events against future frame numbers, and
 * Run.Frames advances the loop so that those events fire. Link tests work in one of two ways: they
 * launch a second Host.dll process on a shared link directory, or the test plays the peer itself
 * through a Unix datagram socket in that directory.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using UnityEngine;
using Xunit;

/// <summary>
/// xUnit builds a new instance for each test and calls Dispose after it, so every test ends with
/// the language and menu tables reset.
/// </summary>
public class FriendTests : IDisposable
{
	// The other tests run in the default language: leave it, and no English tables behind (those of
	// these screens and of the top menu the friend list goes back to).
	public void Dispose()
	{
		Global.LanguageType = Global.eLanguageType.JA;
		// Each table holder is destroyed so that the next scene to use it loads it again, in
		// whatever language is set by then.
		MENU_SYSTEM_.Destroy();
		MENU_HELPMESS_.Destroy();
		MENU_MAP_.Destroy();
		MENU_BRAND_.Destroy();
	}

	// A new home and fresh params; the scene in English.
	private static string Start(string scene, string link = null)
	{
		// A random folder name gives each test its own home, so a save written by one test is
		// never read by another.
		string home = Path.Combine(Path.GetTempPath(), "game-friend-" + Path.GetRandomFileName());
		Directory.CreateDirectory(Path.Combine(home, "Documents"));
		// The Documents folder is created before Home is pointed at the new folder.
		Application.Home = home;
		Global.SetPlayerParam(new PlayerParam());
		Global.SetMiscParam(new MiscParam());
		Global.LanguageType = Global.eLanguageType.EN;
		// The link is set before Boot so the scene sees it from its first frame. Tests without a
		// link pass null.
		EngineLoop.LinkChannel = link;
		// Passing null boots no scene. Tests that need their own params set them after this call
		// and then load the scene themselves.
		Run.Boot(scene);
		Run.Frames(30);
		return home;
	}

	// A tap at a point of the 960x640 layout (y down).
	private static void Tap(float x, float y, int after = 30)
	{
		// The press starts on the next frame and lifts two frames later. The y value is flipped,
		// so a tap at layout (832, 601) is posted as (832, 39).
		int f = EngineLoop.Frame + 1;
		Input.AddEvent(f, "down", x, 640 - y);
		Input.AddEvent(f + 2, "up", x, 640 - y);
		Run.Frames(after);
	}

	/// <summary>
	/// The finger first moves horizontally at f+10, then vertically at f+20, and lifts at f+30. The
	/// default of 60 frames therefore covers the 30-frame gesture and 30 frames after it.
	/// </summary>
	private static void Drag(float x0, float y0, float x1, float y1, int after = 60)
	{
		int f = EngineLoop.Frame + 1;
		Input.AddEvent(f, "down", x0, 640 - y0);
		Input.AddEvent(f + 10, "move", x1, 640 - y0);
		Input.AddEvent(f + 20, "move", x1, 640 - y1);
		Input.AddEvent(f + 30, "up", x1, 640 - y1);
		Run.Frames(after);
	}

	private static bool Shows(string what, string at = "")
	{
		// Each call takes a new dump, so the result reflects the current frame. The at argument
		// narrows the match to lines ending with a position or attribute, such as "at (636, 244)"
		// or "height 32".
		return EngineLoop.ScreenDump().Any(l => l.Contains(what) && l.EndsWith(at));
	}

	private static MiscParam Misc { get { return MiscParam.GetMiscParam; } }

	private static MiscParam.ExchangeData Friend(string id, uint date, uint esper = 0)
	{
		// The name and comment are built from the id, which lets list tests look for a drawn text
		// such as "name f0".
		MiscParam.ExchangeData d = new MiscParam.ExchangeData { uniqueID = id, name = "name " + id, comment = "comment " + id, esperPoint = esper, exchangeDate = date, exchangeTime = 120000, exchangeCount = 1 };
		for (int i = 0; i < 6; i++) d.badgeID[i] = 65535;
		return d;
	}

	// UI_Commu buttons (layout centres).
	private const float cExchangeX = 832, cExchangeY = 601, cConfigX = 128, cConfigY = 601;
	/// <summary>
	/// This is the centre of the single button on the message windows. The tests tap it to close an
	/// error or timeout window.
	/// </summary>
	private const float cWinButtonX = 480, cWinButtonY = 412;

	[Fact]
	public void TheProfileCardShowsTheSixRanksTheDeckAndTheHelpPages()
	{
		PlayerParam p = new PlayerParam();
		p.Report.EsperPoint = 12000;
		p.Report.NoizeNum = 48;
		p.Report.MasterBudgeNum = 304;
		p.Report.TimeAttack = 60;
		p.SetBadge.SetBadgeArray[0] = new PlayerParam.SetBadgeInfo { ID = 10, Level = 2, Slot = PlayerParam.eBadgeSlotType.Sub };
		p.StockItem.StockItemArray[402].Num = 1;
		Start(null);
		// This replaces the fresh param that Start installed, so UI_Commu, loaded next, reads the
		// report and badge values set above.
		Global.SetPlayerParam(p);
		EngineLoop.LoadScene("UI_Commu");
		Run.Frames(30);

		Assert.True(Shows("\"menu_bdgSys_E PSY_RANK_0\""));
		Assert.True(Shows("\"menu_bdgSys_E POINT 12000\""));
		Assert.True(Shows("\"50.0%\""));
		Assert.True(Shows("\"100.0%\""));
		Assert.True(Shows("\"1:00:00\""));
		// The badge set in slot 0 of the deck is drawn only after the tap below opens the deck
		// view.
		Assert.False(Shows("Bay/Bay_Badge anim 10 "));

		Tap(864, 314);
		Assert.True(Shows("Bay/Bay_Badge anim 10 "));
		// The "2" is the Level of the badge set above.
		Assert.True(Shows("\"2\""));
		// Slots 4..6 are covered (4 - one unlock item).
		Assert.Equal(3, EngineLoop.ScreenDump().Count(l => l.Contains("BadgeParts anim 4 ")));

		// The help opens on page s01, the tap at (786, 598) turns to s02, and the tap at (806, 42)
		// closes the help scene.
		Tap(775, 35);
		Assert.True(Shows("\"menu_helpMess_E tusinset_s01\""));
		Tap(786, 598);
		Assert.True(Shows("\"menu_helpMess_E tusinset_s02\""));
		Tap(806, 42);
		Assert.False(Shows("UI_MingleHelp"));
	}

	[Fact]
	public void TheProfileEditorStoresOnOkDropsOnCancelAndTheAccountIsRefused()
	{
		Start("UI_Commu");
		Tap(cConfigX, cConfigY);
		// This is a single step on the button at (787, 494). The events below then hold the same
		// button for 60 frames, and the resulting count is checked as charID.
		Tap(787, 494);
		Input.AddEvent(EngineLoop.Frame + 1, "down", 787, 640 - 494);
		Input.AddEvent(EngineLoop.Frame + 61, "up", 787, 640 - 494);
		Run.Frames(90);
		// The tap focuses the text field, and the text is delivered one frame later. The 10 frames
		// let it reach the field before the next tap.
		Tap(538, 180);
		Input.AddText(EngineLoop.Frame + 1, "Alice");
		Run.Frames(10);
		Tap(538, 282);
		Input.AddText(EngineLoop.Frame + 1, "Hello there");
		Run.Frames(10);

		// Without a signed-in account the attempt is logged and refused with an error window.
		// Nothing typed so far reaches MyAccount before OK.
		Tap(754, 111);
		Assert.Contains(EngineLoop.Log, l => l.EndsWith("account: not signed in"));
		Assert.True(Shows("\"menu_bdgSys_E TUSIN_TWEET_UPDATE_ER_01\""));
		Tap(cWinButtonX, cWinButtonY);
		Assert.False(Shows("TUSIN_TWEET_UPDATE_ER_01"));
		Assert.Equal(string.Empty, Misc.MyAccount);

		// OK at (678, 586) commits the name, comment and character in one step.
		Tap(678, 586);
		Assert.Equal("Alice", Misc.MyAccount);
		Assert.Equal("Hello there", Misc.MyComment);
		Assert.False(Misc.IsUseTwitter);
		// One step, then the hold: the first repeat after 0.5 s, then one every 0.08 s.
		Assert.Equal(9, Misc.charID);
		Assert.True(Shows("NPCza_002 anim 1 "));

		Tap(cConfigX, cConfigY);
		// This second pass makes a change and types "Bob", then leaves with the button at (282,
		// 586). Neither change is kept, and the label still draws the stored name.
		Tap(661, 494);
		Tap(538, 180);
		Input.AddText(EngineLoop.Frame + 1, "Bob");
		Run.Frames(10);
		Tap(282, 586);
		Assert.Equal("Alice", Misc.MyAccount);
		Assert.Equal(9, Misc.charID);
		Assert.True(Shows("mesh TestFontDraw", "text \"Alice\" height 32"));
	}

	// Another host beside this one: its own home, the same link, a script that names its profile
	// and starts the exchange.
	private static Process StartOtherHost(string link, string name, int frames)
	{
		string home = Path.Combine(Path.GetTempPath(), "game-friend-" + Path.GetRandomFileName());
		Directory.CreateDirectory(Path.Combine(home, "Documents"));
		string input = Path.Combine(home, "input.txt");
		// The script lines hold a frame, an event and a position whose y is already flipped. For
		// example, "30 down 128 39" is the config button at layout y 601, and "100 down 678 54" is
		// OK at layout y 586. The other host opens config, fills the name field, confirms, then
		// presses exchange.
		File.WriteAllLines(input, new[] {
			"30 down 128 39", "32 up 128 39", "60 down 538 460", "62 up 538 460", "70 text " + name,
			"100 down 678 54", "102 up 678 54", "130 down 832 39", "132 up 832 39" });
		// Redirecting output requires UseShellExecute to be false. The test reads the other host's
		// trace from this stream.
		ProcessStartInfo info = new ProcessStartInfo("dotnet") { RedirectStandardOutput = true, UseShellExecute = false };
		// ArgumentList passes each entry as its own argument, so temp paths need no quoting.
		foreach (string a in new[] { Path.Combine(AppContext.BaseDirectory, "Host.dll"), "UI_Commu", "--lang", "EN", "--home", home,
			"--frames", frames.ToString(), "--input", input, "--link", link })
		{
			info.ArgumentList.Add(a);
		}
		return Process.Start(info);
	}

	private static string NewLink()
	{
		// Only the path is made here. ExchangeWithFakePeer creates the directory when it plays the
		// peer.
		return Path.Combine(Path.GetTempPath(), "link-" + Path.GetRandomFileName());
	}

	[Fact]
	public void TwoHostsExchangeProfilesAndEachGoesToTheResultWithTheOtherAsFriend()
	{
		string link = NewLink();
		using (Process other = StartOtherHost(link, "Bob", 1500))
		{
			Start("UI_Commu", link);
			Misc.MyAccount = "Alice";
			// With one frame after the tap, this side starts searching at once, and the loop below
			// steps one frame at a time.
			Tap(cExchangeX, cExchangeY, 1);
			// The loop stops as soon as this side logs the result scene, or after 4000 frames.
			for (int i = 0; i < 4000 && !EngineLoop.Log.Any(l => l.Contains("LoadLevel BattleResult")); i++) Run.Frames(1);
			// ReadToEnd returns once the other process closes its output after its 1500 frames.
			// Reading before WaitForExit keeps a full pipe from stalling the child.
			string otherTrace = other.StandardOutput.ReadToEnd();
			other.WaitForExit();

			Assert.Contains(EngineLoop.Log, l => l.EndsWith("LoadLevel BattleResult"));
			Assert.Contains("LoadLevel BattleResult\n", otherTrace);
			Assert.Equal(ResultShare.eResultType.FriendExchange, Misc.ResultType);
			MiscParam.ExchangeData bob = Misc.friendData[0];
			Assert.Equal("Bob", bob.name);
			Assert.Equal(40, bob.uniqueID.Length);
			Assert.Equal(1, bob.exchangeCount);
			Assert.Equal(1, Misc.GetFriendNum());
			// Bob goes into the first free slot, 0, which becomes the current friend.
			Assert.Equal(0, Misc.nowfriendid);
			Assert.Equal("Bob", Misc.lastfriendname);
			Assert.Equal(1, Misc.lastfriendexchangecount);
			Assert.True(Misc.IsFriendTweetView);
			Assert.Equal(1, PlayerParam.GetPlayerParam.Neku.Brave);
			Assert.Equal(5, Misc.getbadgepoint);
		}
	}

	[Fact]
	public void ASearchThatFindsNobodyGivesUpAfterAMinute()
	{
		Start("UI_Commu", NewLink());
		// Nobody answers on this link, so the search runs until it gives up.
		Tap(cExchangeX, cExchangeY);
		Assert.Contains(EngineLoop.Log, l => l.Contains("link: searching on "));
		Assert.True(Shows("\"menu_bdgSys_E TUSIN_FRIEND_01\""));
		// With the 30 frames of the tap, 3620 frames pass before the timeout window is checked.
		Run.Frames(3590);
		Assert.True(Shows("\"menu_bdgSys_E TUSIN_NOT_BLUETOOTH\""));
		Assert.Contains(EngineLoop.Log, l => l.EndsWith("link: closed"));
		Tap(cWinButtonX, cWinButtonY);
		Assert.False(Shows("TUSIN_NOT_BLUETOOTH"));
		Assert.Equal(0, Misc.GetFriendNum());
	}

	// A peer played by the test on the link: it answers the game's greeting, then sends a profile
	// and its acknowledgement as GameKitControl frames them.
	private static void ExchangeWithFakePeer(string link, MiscParam.ExchangeData data)
	{
		// The directory must exist before a socket file can be bound inside it.
		Directory.CreateDirectory(link);
		using (Socket peer = new Socket(AddressFamily.Unix, SocketType.Dgram, ProtocolType.Unspecified))
		{
			peer.Bind(new UnixDomainSocketEndPoint(Path.Combine(link, "peer-test")));
			// A non-blocking socket lets the loop below poll Available while the game advances one
			// frame at a time.
			peer.Blocking = false;
			Tap(cExchangeX, cExchangeY, 1);
			// ReceiveFrom overwrites this endpoint with the sender's address, and both replies
			// below go to that address.
			EndPoint game = new UnixDomainSocketEndPoint(Path.Combine(link, "x"));
			byte[] buf = new byte[4096];
			// This waits up to 600 frames for the game's first datagram.
			for (int i = 0; i < 600 && peer.Available == 0; i++) Run.Frames(1);
			peer.ReceiveFrom(buf, ref game);
			peer.SendTo(new byte[] { (byte)'H', (byte)'t' }, game);

			MemoryStream ram = new MemoryStream();
			// The packet layout is four bytes for the CRC, then the header byte, then the
			// serialized profile. The CRC is computed over everything from offset 4 and written
			// into the first four bytes. Each datagram is prefixed with 'D'.
			ram.Write(new byte[] { 0, 0, 0, 0, (byte)CommRaw.GameKitControl.CommHeaderID.FRIENDDATA }, 0, 5);
			data.Serialize(new BinaryWriter(ram));
			foreach (byte[] packet in new[] { ram.ToArray(), new byte[] { 0, 0, 0, 0, (byte)CommRaw.GameKitControl.CommHeaderID.DATA_ACK } })
			{
				// For the 5-byte DATA_ACK packet, the CRC covers only the single header byte at
				// offset 4.
				BitConverter.GetBytes(MiscParam.CalcCrc32(packet, 4, packet.Length - 4)).CopyTo(packet, 0);
				peer.SendTo(new byte[] { (byte)'D' }.Concat(packet).ToArray(), game);
			}
			// These 120 frames give the game time to check and store the profile, or to refuse it.
			Run.Frames(120);
		}
	}

	[Fact]
	public void ReceivedDataWithAnAvatarOrCoverCountOutOfRangeIsRefused()
	{
		string link = NewLink();
		Start("UI_Commu", link);
		MiscParam.ExchangeData bad = Friend("bad", 0);
		// A charID of FRIENDCHARAIDMAX is outside the accepted range, so the profile is refused
		// with an error and no friend is stored.
		bad.charID = MiscParam.FRIENDCHARAIDMAX;
		ExchangeWithFakePeer(link, bad);
		Assert.True(Shows("\"menu_bdgSys_E TUSIN_EXCHANGE_ERR_00\""));
		Assert.Equal(0, Misc.GetFriendNum());
		Assert.DoesNotContain(EngineLoop.Log, l => l.Contains("LoadLevel BattleResult"));

		// A second Start gives a new home and new params while reusing the same link directory.
		Start("UI_Commu", link);
		bad = Friend("bad", 0);
		bad.badgeCoverNum = 7;
		ExchangeWithFakePeer(link, bad);
		Assert.Equal(0, Misc.GetFriendNum());
	}

	[Fact]
	public void WithAFullListTheOldestUnlockedFriendIsOverwritten()
	{
		string link = NewLink();
		Start("UI_Commu", link);
		// The exchangeDate values fall as i grows, so f98 has the smallest value. Its notEraseFlag
		// protects it, which leaves f97 as the oldest unlocked friend. f97 is overwritten in
		// place, and the count stays at 99.
		for (int i = 0; i < 99; i++) Misc.friendData[i] = Friend("f" + i, (uint)(20260301 - i));
		Misc.friendData[98].notEraseFlag = true;
		ExchangeWithFakePeer(link, Friend("new", 0));
		Assert.Equal("new", Misc.friendData[97].uniqueID);
		Assert.Equal("f98", Misc.friendData[98].uniqueID);
		Assert.Equal(97, Misc.nowfriendid);
		Assert.Equal(99, Misc.GetFriendNum());
	}

	[Fact]
	public void TheRewardIsTheRankTableDifferenceWithAFloorAndBraveStopsAt999()
	{
		string link = NewLink();
		Start("UI_Commu", link);
		// With Joshua as partner, the reward also goes to PartnerArray[1], which is checked below.
		PlayerParam.GetPlayerParam.Neku.Partner = PlayerParam.ePartnerType.Joshua;
		// For a friend not yet known, the full table values for 12000 points are given: 6 Brave
		// and 100 BP.
		ExchangeWithFakePeer(link, Friend("rich", 0, 12000));
		Assert.Equal(6, PlayerParam.GetPlayerParam.Neku.Brave);
		Assert.Equal(6, PlayerParam.GetPlayerParam.Partner.PartnerArray[1].Brave);
		Assert.Equal(100, Misc.getbadgepoint);

		// Known friend: from 4000 (5 Brave, 80 BP) to 12000 (6, 100) gives the floor 1 Brave and 20 BP.
		Start("UI_Commu", link);
		Misc.friendData[3] = Friend("rich", 20260101, 4000);
		// The one Brave from the floor takes this to 999.
		PlayerParam.GetPlayerParam.Neku.Brave = 998;
		ExchangeWithFakePeer(link, Friend("rich", 0, 12000));
		Assert.Equal(999, PlayerParam.GetPlayerParam.Neku.Brave);
		Assert.Equal(20, Misc.getbadgepoint);
		// The known friend is updated in its own slot: the count rises from 1 to 2, the points are
		// replaced, and the slot becomes the current friend.
		Assert.Equal(2, Misc.friendData[3].exchangeCount);
		Assert.Equal(12000u, Misc.friendData[3].esperPoint);
		Assert.Equal(3, Misc.nowfriendid);
	}

	[Fact]
	public void FriendCardsPageByButtonsFlickAndDragAndTheListJumpsAndDeletes()
	{
		// The filled param is kept aside because Start installs a fresh one. It is put back after
		// the boot and before the friend list loads.
		Global.SetMiscParam(new MiscParam());
		for (int i = 0; i < 3; i++) MiscParam.GetMiscParam.friendData[i] = Friend("f" + i, (uint)(20260101 + i));
		MiscParam keep = MiscParam.GetMiscParam;
		Start(null);
		Global.SetMiscParam(keep);
		EngineLoop.LoadScene("UI_FriendList");
		Run.Frames(30);
		Assert.True(Shows("text \"1/3\""));
		// The first card is f2, which has the largest exchangeDate (20260101 + 2).
		Assert.True(Shows("text \"name f2\" height 32"));

		// The button at (894, 616) moves to the next card, and the one at (66, 616) moves back.
		Tap(894, 616);
		Assert.True(Shows("text \"2/3\""));
		Tap(66, 616);
		Assert.True(Shows("text \"1/3\""));
		// A 200-pixel leftward drag inside the card band turns to the next card.
		Drag(700, 450, 500, 450, 60);
		Assert.True(Shows("text \"2/3\""));
		// A slow drag out of the card band: the card follows the finger and turns past half a page.
		Drag(100, 450, 700, 200, 90);
		Assert.True(Shows("text \"1/3\""));

		// The button at (480, 35) opens the list view. The two taps on the row at (476, 276) jump
		// to card 3/3, which is f0.
		Tap(480, 35);
		Assert.True(Shows("\"menu_bdgSys_E FRIENDLIST_TITLE\""));
		Tap(476, 276);
		Tap(476, 276);
		Assert.True(Shows("text \"3/3\""));
		Assert.True(Shows("text \"name f0\" height 32"));

		Tap(480, 35);
		// The delete button asks for confirmation. Cancel at (320, 412) keeps the friend, and OK
		// at (640, 412) removes it.
		Tap(162, 572);
		Assert.True(Shows("text \"menu_bdgSys_E FRIENDLIST_DELETE name f0\""));
		Tap(320, 412);
		Assert.Equal(3, Misc.GetFriendNum());
		Tap(162, 572);
		Tap(640, 412);
		Assert.Equal(2, Misc.GetFriendNum());
		// The deleted slot is cleared where it stands rather than filled by the others, and the
		// pager now counts two cards.
		Assert.Equal(string.Empty, Misc.friendData[0].uniqueID);
		Assert.True(Shows("text \"2/2\""));

		Tap(775, 35);
		Assert.True(Shows("\"menu_helpMess_E friend_s01\""));
		Tap(806, 42);
		// The button at (885, 35) leaves the friend list for the top menu.
		Tap(885, 35);
		Assert.Contains(EngineLoop.Log, l => l.EndsWith("LoadLevel UI_Top"));
	}
}
