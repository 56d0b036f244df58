/*
 * Boots the title scene in a fresh temporary home, optionally with a save written first, and
 * drives it with scripted taps. The checks are on the scene loads in the engine log, on what the
 * screen dump shows, and on the mode values left in MiscParam and FieldParam. Start writes the
 * save and then swaps in a new PlayerParam, so anything the title shows or decides must come from
 * the file.
 */
using System.IO;
using System.Linq;
using SaveLoad;
using UnityEngine;
using Xunit;

public class TitleTests
{
	/// <summary>
	/// Frames until the opening ends and the buttons show. The first test relies on this: ten taps
	/// of 30 frames each take 300 frames, and it then runs the remaining cOpening - 300.
	/// </summary>
	private const int cOpening = 800;

	// A new home folder; with a save, inProgress sets its BackupSave flag (a game in progress).
	private static string Start(bool save, bool inProgress = true, int item = 0)
	{
		// Each call uses a new random folder, so a save from an earlier test, or from an earlier
		// Start in the same test, is never read.
		string home = Path.Combine(Path.GetTempPath(), "game-title-" + Path.GetRandomFileName());
		Directory.CreateDirectory(Path.Combine(home, "Documents"));
		Application.Home = home;
		Global.SetPlayerParam(new PlayerParam());
		Global.SetFieldParam(new FieldParam());
		Global.SetMiscParam(new MiscParam());
		if (save)
		{
			if (item > 0) ParameterUtility.ItemGet(item, ParameterUtility.eItemGetFlag.Default);
			if (inProgress) PlayerParam.GetPlayerParam.GameFlag |= PlayerParam.eGameFlag.BackupSave;
			BackUpProcess.SaveProcess();
			// The parameters in memory are now blank, so the title has to load what SaveProcess
			// just wrote.
			Global.SetPlayerParam(new PlayerParam());
		}
		Run.Boot("UI_Title");
		// This is the save's path; with save false the file is not there until the title writes
		// it.
		return Path.Combine(home, "Documents", "game.dat");
	}

	// A tap at a point of the 960x640 layout (y down), then frames for its fade.
	private static void Tap(float x, float y)
	{
		int f = EngineLoop.Frame + 1;
		// Input events use screen pixels with y up. Layout y 450 becomes screen y 190.
		Input.AddEvent(f, "down", x, 640 - y);
		Input.AddEvent(f + 2, "up", x, 640 - y);
		Run.Frames(30);
	}

	private static bool Shows(string what, string at = "")
	{
		// Because EndsWith("") is true, leaving at empty matches what anywhere on any line.
		return EngineLoop.ScreenDump().Any(l => l.Contains(what) && l.EndsWith(at));
	}

	/// <summary>
	/// The dump position of the New button; seeing it means the opening is over and the buttons are
	/// up.
	/// </summary>
	private const string cNewButton = "at (38, 396)";

	[Fact]
	public void TheOpeningReachesTheButtonsAndATouchSkipsItOnlyWithAGameInProgress()
	{
		Start(true, false);
		for (int i = 0; i < 10; i++) Tap(480, 320);
		Assert.False(Shows(cNewButton));
		Run.Frames(cOpening - 300);
		Assert.True(Shows(cNewButton));
		// Once the opening has run its full length, a BGM has started.
		Assert.Contains(EngineLoop.Log, l => l.EndsWith(" starts"));

		Start(true);
		for (int i = 0; i < 10; i++) Tap(480, 320);
		Assert.True(Shows(cNewButton));
	}

	[Fact]
	public void WithoutASaveTheFirstSaveIsWrittenAndTheMbsRankSceneFollows()
	{
		string path = Start(false);
		// One frame is enough for the first save to be written and the MbsRank load to be logged.
		Run.Frames(1);
		Assert.True(File.Exists(path));
		Assert.Contains("F1 LoadLevel UI_MbsRank", EngineLoop.Log);
		Assert.Equal(MiscParam.MBSMENU_.FIRSTINIT, MiscParam.GetMiscParam.mbsMenuKind);
		Assert.Equal(eLoadResult.Success, BackUpProcess.LoadProcess());
		// The first save is written with the BackupSave flag clear.
		Assert.Equal((PlayerParam.eGameFlag)0, PlayerParam.GetPlayerParam.GameFlag & PlayerParam.eGameFlag.BackupSave);
	}

	[Fact]
	public void ABrokenSaveGoesToTheMbsRankSceneAsBrokenData()
	{
		string path = Start(true);
		// Three bytes replace the save so that loading it fails. The title is then booted again so
		// that it reads the broken file.
		File.WriteAllBytes(path, new byte[] { 1, 2, 3 });
		Run.Boot("UI_Title");
		Run.Frames(1);
		Assert.Contains("F1 LoadLevel UI_MbsRank", EngineLoop.Log);
		Assert.Equal(MiscParam.MBSMENU_.BROKENDATA, MiscParam.GetMiscParam.mbsMenuKind);
	}

	[Fact]
	public void NewEntersTheFieldWithoutAGameAndOffersToDeleteTheSaveWithOne()
	{
		Start(true, false);
		Run.Frames(cOpening);
		// Tapping Continue's spot with no game in progress loads nothing; New then loads the
		// field.
		Tap(800, 450);
		Assert.DoesNotContain(EngineLoop.Log, l => l.Contains("LoadLevel Field"));
		Tap(100, 450);
		Assert.Contains(EngineLoop.Log, l => l.EndsWith("LoadLevel Field"));

		Start(true);
		Run.Frames(cOpening);
		Tap(100, 450);
		Assert.Contains(EngineLoop.Log, l => l.Contains("LoadLevel UI_MbsRank"));
		Assert.Equal(MiscParam.MBSMENU_.DELMENU, MiscParam.GetMiscParam.mbsMenuKind);
	}

	[Fact]
	public void ContinueEntersTheFieldOrTheSleepResultWhenItem709IsHeld()
	{
		Start(true);
		Run.Frames(cOpening);
		Tap(800, 450);
		Assert.Contains(EngineLoop.Log, l => l.EndsWith("LoadLevel Field"));
		Assert.Equal(FieldParam.FLD_ENTERMODE.CONTINUE, Global.GetFieldParam().EnterMode);

		// Item 709 is given before the save, so it is in the file that Continue loads.
		Start(true, true, 709);
		Run.Frames(cOpening);
		Tap(800, 450);
		Assert.Contains(EngineLoop.Log, l => l.Contains("LoadLevel BattleResult"));
		Assert.Equal(ResultShare.eResultType.Sleep, MiscParam.GetMiscParam.ResultType);
	}

	[Fact]
	public void TheSoundLinkOpensTheArtistsPageAndGameCenterShowsOnlyWhenSignedIn()
	{
		Start(true);
		Run.Frames(cOpening);
		// The Game Center button is not shown while signed out, and tapping its spot does nothing.
		Assert.False(Shows("at (8, 100)"));
		Tap(910, 140);
		Assert.Contains(EngineLoop.Log, l => l.Contains("OpenURL http"));
		Tap(40, 140);
		Assert.DoesNotContain(EngineLoop.Log, l => l.Contains("Game Center leaderboard"));

		// SignedIn is static, so finally puts it back for the tests that run after this one.
		Social.SignedIn = true;
		try
		{
			Start(true);
			Run.Frames(cOpening);
			Assert.True(Shows("at (8, 100)"));
			Tap(40, 140);
			Assert.Contains(EngineLoop.Log, l => l.Contains("Game Center leaderboard"));
		}
		finally
		{
			Social.SignedIn = false;
		}
	}

	[Fact]
	public void TheMoreAppsPanelPagesByFlickOpensAnAppAndCloses()
	{
		Start(true);
		Run.Frames(cOpening);
		Tap(910, 50);
		// The panel's item shows at x 406; the flick below moves it to x 446.
		Assert.True(Shows("UILink anim 2 ", "at (406, 586)"));

		int f = EngineLoop.Frame + 1;
		Input.AddEvent(f, "down", 700, 320);
		Input.AddEvent(f + 2, "move", 600, 320);
		Input.AddEvent(f + 4, "move", 500, 320);
		Input.AddEvent(f + 5, "up", 500, 320);
		Run.Frames(60);
		Assert.True(Shows("UILink anim 2 ", "at (446, 586)"));

		Tap(90, 150);
		Assert.Contains(EngineLoop.Log, l => l.Contains("OpenURL http"));
		// The close button; after its fade, the New button is shown again.
		Tap(880, 30);
		Run.Frames(60);
		Assert.True(Shows(cNewButton));
	}
}
