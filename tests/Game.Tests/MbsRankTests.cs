using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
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
		if (set != null) set();
		Run.Boot(null);
		Application.LoadLevel("UI_MbsRank");
		Run.Frames(30);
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
		return EngineLoop.Log.Any(l => l.EndsWith("LoadLevel " + scene) || l.Contains("LoadLevel " + scene + ":"));
	}

	private static void RunUntil(Func<bool> done, int frames)
	{
		for (int i = 0; i < frames && !done(); i++) Run.Frames(1);
	}

	// The explanation, the title intro and the title: a tap each.
	private static void ToRoleSelect()
	{
		Tap(480, 320, 60);
		Tap(480, 320, 80);
		Tap(480, 320, 100);
	}

	// The role buttons (layout centres).
	private const float cCloseX = 885, cCloseY = 45, cRoleX = 480, cHostY = 234, cJoinY = 374, cPracticeY = 514;

	private static Process StartOtherHost(string link, string[] script, int frames)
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
			Tap(cRoleX, cJoinY, 1);
			RunUntil(() => Loaded("Bay"), 4000);
			string otherTrace = other.StandardOutput.ReadToEnd();
			other.WaitForExit();
			Assert.Contains("LoadLevel Bay: not in the scene table", otherTrace);
			Assert.True(Loaded("Bay"));
			Assert.True(Misc.IS_TUSIN);
			Assert.Equal(3, Misc.TusinMenu_SelMap);
			Assert.Equal(1, Misc.TusinMenu_SelfPlayerNum);
			Assert.Equal(2, Misc.TusinMenu_Num_Player);
		}
	}
}
