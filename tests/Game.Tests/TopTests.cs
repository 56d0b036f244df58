/*
 * Starts the top menu scene with new save data, which an optional callback may change before boot.
 * The tests check the values shown, which buttons load their scenes, the back button, the
 * difficulty and level gauge writing back, the help and hashtag panels, and whether entering
 * writes the save. Each Tap and Start runs frames on its own, so every assert sees the screen
 * after the fade.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class TopTests
{
	// A new home and new save data; set sets values before the top menu starts.
	private static string Start(System.Action<PlayerParam> set = null)
	{
		string home = Path.Combine(Path.GetTempPath(), "game-top-" + Path.GetRandomFileName());
		Directory.CreateDirectory(Path.Combine(home, "Documents"));
		Application.Home = home;
		Global.SetPlayerParam(new PlayerParam());
		Global.SetFieldParam(new FieldParam());
		Global.SetMiscParam(new MiscParam());
		// The callback runs after the new parameters are set and before boot, so the scene starts
		// with its values. It may also change FieldParam through Global.
		if (set != null) set(PlayerParam.GetPlayerParam);
		Run.Boot("UI_Top");
		Run.Frames(30);
		return Path.Combine(home, "Documents", "game.dat");
	}

	// A tap at a point of the 960x640 layout (y down); hold keeps the finger down for frames.
	private static void Tap(float x, float y, int hold = 2)
	{
		int f = EngineLoop.Frame + 1;
		Input.AddEvent(f, "down", x, 640 - y);
		Input.AddEvent(f + hold, "up", x, 640 - y);
		Run.Frames(hold + 30);
	}

	private static bool Shows(string what)
	{
		return EngineLoop.ScreenDump().Any(l => l.Contains(what));
	}

	private static bool Loaded(string scene)
	{
		// Matching the name at the end or just before a colon keeps one name from matching a
		// longer one. Loaded("UI") is false for "LoadLevel UI_NRep" and true for "LoadLevel UI".
		return EngineLoop.Log.Any(l => l.EndsWith("LoadLevel " + scene) || l.Contains("LoadLevel " + scene + ":"));
	}

	[Fact]
	public void TheMapAndTheStatusShowThePlayerParamValues()
	{
		Start(p =>
		{
			p.Neku.Yen = 1234567;
			p.Neku.Luck = 321;
			p.MenuMap = PlayerParam.eFieldType.ce004;
			// Raw bit 1 combined with Exclamation, set on ce004's slot, the same map chosen as
			// MenuMap.
			p.MenuMapFlags.MenuMapFlagArray[(int)PlayerParam.eFieldType.ce004] = (PlayerParam.eMenuMapFlag)1 | PlayerParam.eMenuMapFlag.Exclamation;
			p.Trend.TrendInfoArray[(int)PlayerParam.eFieldType.ce004].Ranking[0] = PlayerParam.eBrandType.Brand05;
		});
		// Yen 1234567 is shown with thousands separators.
		Assert.True(Shows("text \"1,234,567\""));
		Assert.True(Shows("text \"321\""));
		Assert.True(Shows(" ce004\""));
		Assert.True(Shows(" name_05\""));
		Assert.True(Shows("UI_Top anim 79 "));

		// On mk003 with no flags set, the map shows the question entry and no effect_01.
		Start(p => p.MenuMap = PlayerParam.eFieldType.mk003);
		Assert.True(Shows(" question\""));
		Assert.True(Shows("menu_bdgSys_"));
		Assert.False(Shows(" effect_01\""));
	}

	[Fact]
	public void AnUnlockedButtonLoadsItsSceneAndALockedOneDoesNothing()
	{
		Start();
		// Without item 744 this button is locked and loads nothing; the next Start gives the item
		// and the same tap loads UI_NRep.
		Tap(615, 138);
		Assert.False(Loaded("UI_NRep"));
		Tap(751, 138);
		Assert.True(Loaded("UI"));

		Start(p => ParameterUtility.ItemGet(744, ParameterUtility.eItemGetFlag.Default));
		Tap(615, 138);
		Assert.True(Loaded("UI_NRep"));

		Start(p =>
		{
			ParameterUtility.ItemGet(746, ParameterUtility.eItemGetFlag.Default);
			p.MenuMap = PlayerParam.eFieldType.ex003;
		});
		// With item 746 on map ex003, this spot loads nothing, while the one at x 615 loads the
		// friend list.
		Tap(751, 382);
		Assert.False(Loaded("UI_Commu"));
		Tap(615, 382);
		Assert.True(Loaded("UI_FriendList"));

		Start(p => ParameterUtility.ItemGet(745, ParameterUtility.eItemGetFlag.Default));
		Tap(751, 260);
		Assert.True(Loaded("UI_MbsRank"));
		// Through item 745's button, MbsRank opens in its multi-enter mode.
		Assert.Equal(MiscParam.MBSMENU_.MULTIENTER, MiscParam.GetMiscParam.mbsMenuKind);
	}

	[Fact]
	public void BackEntersTheFieldFromTheMenu()
	{
		Start();
		Tap(885, 35);
		Assert.True(Loaded("Field"));
		Assert.Equal(FieldParam.FLD_ENTERMODE.MENU, Global.GetFieldParam().EnterMode);
		// Going back also sets the BGMStart menu flag.
		Assert.NotEqual((PlayerParam.eMenuFlag)0, PlayerParam.GetPlayerParam.MenuFlag & PlayerParam.eMenuFlag.BGMStart);
	}

	[Fact]
	public void TheDifficultyAndTheLevelGaugeChangeTheirValuesAndWriteThemBack()
	{
		Start(p =>
		{
			p.Neku.LevelNow = 5;
			p.Neku.LevelMax = 20;
			p.Neku.Luck = 100;
			ParameterUtility.ItemGet(742, ParameterUtility.eItemGetFlag.Default);
		});
		// The test starts at level 5 of 20 with luck 100 and item 742, then opens the difficulty
		// and gauge panels. The display shows 99 and 450, and two taps at the left end make it
		// show 101.
		Tap(888, 398);
		Tap(480, 188);
		Tap(892, 603);
		Assert.True(Shows("text \"99\""));
		Assert.True(Shows("text \"450\""));
		Tap(136, 603);
		Tap(136, 603);
		Assert.True(Shows("text \"101\""));
		Tap(885, 35);
		// Back writes the panel's values into PlayerParam: level 4, luck 101 and the ULTIMATE
		// difficulty.
		Assert.Equal(4, PlayerParam.GetPlayerParam.Neku.LevelNow);
		Assert.Equal(101, PlayerParam.GetPlayerParam.Neku.Luck);
		Assert.Equal(PlayerParam.eDifficultyType.ULTIMATE, PlayerParam.GetPlayerParam.Neku.Difficulty);
	}

	[Fact]
	public void TheHelpTutorialPlateLoadsTheTutorialScene()
	{
		Start();
		Tap(775, 35);
		Tap(665, 506);
		Assert.True(Loaded("TutorialScene"));
		Assert.True(TutorialManager.IsHelpTutorial);
	}

	[Fact]
	public void TheHashtagOKStoresTheKeywordAndShowsTheAnswer()
	{
		Start();
		Tap(665, 35);
		Tap(728, 402);
		// The text arrives on the next frame; five frames pass before OK is tapped.
		Input.AddText(EngineLoop.Frame + 1, "#tag");
		Run.Frames(5);
		Tap(640, 528);
		Run.Frames(60);
		Assert.Equal("#tag", MiscParam.GetMiscParam.TwitterKeywords[0]);
		Assert.True(Shows("TUSIN_TWEET_UPDATE_OK_01"));
	}

	[Fact]
	public void EnteringWritesTheSaveExceptInTheTwoChapterCases()
	{
		// With default data, entering the menu writes the save.
		Assert.True(File.Exists(Start()));

		// Chapter Beat_Day7 on field map 41, and Beat_Day5 with chapter flag 4 on map 9, skip the
		// save.
		Assert.False(File.Exists(Start(p =>
		{
			p.ChapterID = PlayerParam.eChapterType.Beat_Day7;
			Global.GetFieldParam().FldMap = 41;
		})));

		Assert.False(File.Exists(Start(p =>
		{
			ChapterStub.SetFlag(4);
			p.ChapterID = PlayerParam.eChapterType.Beat_Day5;
			Global.GetFieldParam().FldMap = 9;
		})));
	}
}
