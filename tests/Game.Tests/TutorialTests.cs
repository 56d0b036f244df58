/*
 * Boots the tutorial scene in a fresh home, either as the battle tutorial or as help, and presses
 * NEXT/OK page by page. The checks are which scene loads and when, the tutorial count written for
 * the battle, and the help flag cleared on leaving.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class TutorialTests
{
	private static void Start(bool help)
	{
		Application.Home = Path.Combine(Path.GetTempPath(), "game-tutorial-" + Path.GetRandomFileName());
		Directory.CreateDirectory(Path.Combine(Application.Home, "Documents"));
		// The flag is set before boot so the scene starts in the chosen mode.
		TutorialManager.IsHelpTutorial = help;
		Run.Boot("TutorialScene");
		Run.Frames(60);
	}

	// NEXT or OK (layout 842,570), then the frames of its page turn.
	private static void Next()
	{
		int f = EngineLoop.Frame + 1;
		// Layout y 570 is screen y 70.
		Input.AddEvent(f, "down", 842, 70);
		Input.AddEvent(f + 2, "up", 842, 70);
		Run.Frames(100);
	}

	private static bool Loaded(string scene)
	{
		return EngineLoop.Log.Any(l => l.EndsWith("LoadLevel " + scene));
	}

	[Fact]
	public void TheBattleTutorialShowsThisBattlesPagesThenTheBattle()
	{
		Global.SetPlayerParam(new PlayerParam());
		BattleParam.GetBattleParam.ID = BattleParam.eBattleID.E3_SPB_01;
		Start(false);
		// For E3_SPB_01 the first press turns a page and the second loads the battle, leaving
		// TutorialCount at 10.
		Next();
		Assert.False(Loaded("Battle"));
		Next();
		Assert.True(Loaded("Battle"));
		Assert.Equal(10, PlayerParam.GetPlayerParam.TutorialCount);
	}

	[Fact]
	public void ATapOnTheCentreOfNextTurnsThePage()
	{
		Global.SetPlayerParam(new PlayerParam());
		BattleParam.GetBattleParam.ID = BattleParam.eBattleID.E3_SPB_01;
		Start(false);
		int f = EngineLoop.Frame + 1;
		// Screen (889, 38) is layout (889, 602); the press sounds the execute effect.
		Input.AddEvent(f, "down", 889, 38);
		Input.AddEvent(f + 2, "up", 889, 38);
		Run.Frames(10);
		Assert.Contains(EngineLoop.Log, l => l.EndsWith("plays Menu_Msystem_execute"));
	}

	[Fact]
	public void TheHelpTutorialShowsEveryPageSoFarThenTheTopMenu()
	{
		Global.SetPlayerParam(new PlayerParam());
		// With a count of 3, four pages turn without leaving; the fifth press goes to the top menu
		// and clears the help flag.
		PlayerParam.GetPlayerParam.TutorialCount = 3;
		Start(true);
		for (int i = 0; i < 4; i++) Next();
		Assert.False(Loaded("UI_Top"));
		Next();
		Assert.True(Loaded("UI_Top"));
		Assert.False(TutorialManager.IsHelpTutorial);
	}
}
