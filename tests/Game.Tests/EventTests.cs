using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class EventTests
{
	// New save data in a new home, the chapter and Japanese text; no scene yet.
	private static FieldParam New(PlayerParam.eChapterType inChapter = PlayerParam.eChapterType.Shiki_Day1)
	{
		string home = Path.Combine(Path.GetTempPath(), "game-event-" + Path.GetRandomFileName());
		Directory.CreateDirectory(Path.Combine(home, "Documents"));
		Application.Home = home;
		Global.SetPlayerParam(new PlayerParam());
		Global.SetFieldParam(new FieldParam());
		Global.SetMiscParam(new MiscParam());
		Global.LanguageType = Global.eLanguageType.JA;
		PlayerParam.GetPlayerParam.ChapterID = inChapter;
		ChapterInit.Init();
		return Global.GetFieldParam();
	}

	// The scene Event playing inEvent, past its fade-in.
	private static FieldParam Event(EventList.FLD_EVENT inEvent, PlayerParam.eChapterType inChapter = PlayerParam.eChapterType.Shiki_Day1)
	{
		FieldParam param = New(inChapter);
		param.EventNum = (int)inEvent;
		Run.Boot("Event");
		Run.Frames(30);
		return param;
	}

	// A tap at event units (x right, y down on the 960-wide event screen; 1.5 units a pixel here).
	private static void Tap(float x, float y, int inAfter = 10)
	{
		int f = EngineLoop.Frame + 1;
		Input.AddEvent(f, "down", x / 1.5f, 640 - y / 1.5f);
		Input.AddEvent(f + 2, "up", x / 1.5f, 640 - y / 1.5f);
		Run.Frames(inAfter);
	}

	// A tap on a GUI control at layout x, y (origin top left).
	private static void TapGUI(float x, float y, int inAfter = 10)
	{
		int f = EngineLoop.Frame + 1;
		Input.AddEvent(f, "down", x, 640 - y);
		Input.AddEvent(f + 2, "up", x, 640 - y);
		Run.Frames(inAfter);
	}

	// Holds a touch on field point x, y (through the field camera).
	private static void Walk(float x, float y, int inFrames, int inAfter)
	{
		Vector3 s = Camera.main.WorldToScreenPoint(FieldManager.FieldToWorldPos(new Vector2(x, y), 0f));
		int f = EngineLoop.Frame + 1;
		Input.AddEvent(f, "down", s.x, s.y);
		Input.AddEvent(f + inFrames, "up", s.x, s.y);
		Run.Frames(inFrames + 1 + inAfter);
	}

	private static string LastLoad()
	{
		return EngineLoop.Log.Last(l => l.Contains("LoadLevel"));
	}

	private static bool Shows(string what)
	{
		return EngineLoop.ScreenDump().Any(l => l.Contains(what));
	}

	// The Hachi spots: a point of each spot's circle that no earlier circle holds.
	private static readonly Vector2[] cSpots = new Vector2[]
	{
		new Vector2(541, 229), new Vector2(600, 210), new Vector2(555, 275), new Vector2(624, 295), new Vector2(633, 330),
		new Vector2(560, 375), new Vector2(664, 378), new Vector2(555, 440), new Vector2(616, 460), new Vector2(678, 438),
		new Vector2(523, 509), new Vector2(620, 506), new Vector2(695, 509), new Vector2(748, 506),
	};

	private static void Rub()
	{
		int f = EngineLoop.Frame + 1;
		Input.AddEvent(f, "down", cSpots[0].x / 1.5f, 640 - cSpots[0].y / 1.5f);
		for (int i = 1; i < cSpots.Length; i++)
		{
			Input.AddEvent(f + i * 8, "move", cSpots[i].x / 1.5f, 640 - cSpots[i].y / 1.5f);
		}
		Input.AddEvent(f + cSpots.Length * 8, "up", cSpots[13].x / 1.5f, 640 - cSpots[13].y / 1.5f);
		Run.Frames(cSpots.Length * 8 + 10);
	}

	[Fact]
	public void BeatsFirstDayRunsItsOpeningEventsWalkAndBattleFromTheField()
	{
		// Init: ce001, the opening movie and event, the shops open, every other road closed but the way south.
		FieldParam param = New(PlayerParam.eChapterType.Beat_Day1);
		Assert.Equal((int)FieldMap.eIdx.ce001, param.FldMap);
		Assert.Equal(FieldMapJump.FLD_PASSAGE.ALLPASS, param.RoadStatus[(int)FieldMapJump.eRoad.Ce004toShop]);
		Assert.Equal(FieldMapJump.FLD_PASSAGE.STOP, param.RoadStatus[(int)FieldMapJump.eRoad.Ce001toCe002]);
		Assert.Equal(FieldMapJump.FLD_PASSAGE.ALLPASS, param.RoadStatus[(int)FieldMapJump.eRoad.Ce001toCe004]);
		Run.Boot(null);
		FieldManager.Enter();
		Run.Frames(20);
		Assert.EndsWith("LoadLevel Movie", LastLoad());
		Assert.Contains(EngineLoop.Log, l => l.EndsWith("Log movie CATCH_B1"));
		Run.Frames(240);
		// Back on the field its event plays; each line waits for a tap.
		Assert.Contains(EngineLoop.Log, l => l.EndsWith("Log event FLD_EVENT_b_01_001"));
		for (int i = 0; i < 5; i++) Tap(480, 300, 40);
		Run.Frames(40);
		// Then the mail it set (one line).
		Run.Frames(40);
		Tap(480, 300, 80);
		Assert.EndsWith("LoadLevel Field", LastLoad());
		Run.Frames(10);

		// Walking down into ce004 starts b_01_003 (Move), whose end leads to the first battle.
		Walk(840f, -200f, 150, 30);
		Assert.Equal((int)FieldMap.eIdx.ce004, param.FldMap);
		Assert.True(ChapterStub.isMapJumpEnter(FieldMapJump.eRoad.Ce001toCe004));
		Assert.Contains(EngineLoop.Log, l => l.EndsWith("Log event FLD_EVENT_b_01_003"));
		Tap(480, 300, 80);
		Assert.EndsWith("LoadLevel Battle", LastLoad());
		Assert.Equal(BattleParam.eBattleID.B1_SPB_01, BattleParam.GetBattleParam.ID);
		Assert.Equal(FieldParam.FLD_ENTERMODE.BATTLE, param.EnterMode);
		Assert.True(param.IsSetEvent);
		Assert.Equal((int)EventList.FLD_EVENT.FLD_EVENT_b_01_004, param.EventNum);
		Assert.True(ChapterStub.isFlagON((int)ChapterB1.FLG.b_01_003));
	}

	[Fact]
	public void BustShotsEnterMoveFlipShakeCrossFadeAndLeave()
	{
		Event(EventList.FLD_EVENT.FLD_EVENT_b_01_001);
		// The hero enters from the left (face 0), the line waits.
		Run.Frames(30);
		Assert.True(Shows("sprite Prefabs/Event/EVE_PC0 anim 0 "));
		Assert.True(Shows("text \"b_01_001 1\""));
		// The partner (face 9: its animation 1) enters from the right.
		Tap(480, 300, 30);
		Assert.True(Shows("sprite Prefabs/Event/EVE_PC1 anim 1 "));
		string before = EngineLoop.ScreenDump().First(l => l.Contains("EVE_PC1"));
		// It moves left and turns, the hero shakes; then it cross-fades to face 11 (animation 3).
		Tap(480, 300, 40);
		Assert.True(Shows("text \"b_01_001 3\""));
		Assert.NotEqual(before, EngineLoop.ScreenDump().First(l => l.Contains("EVE_PC1")));
		Tap(480, 300, 60);
		Assert.True(Shows("sprite Prefabs/Event/EVE_PC1 anim 3 "));
		Assert.True(Shows("text \"b_01_001 4\""));
		// It leaves; the last line ends the event, the hero leaves and the field follows.
		Tap(480, 300, 60);
		Assert.False(Shows("EVE_PC1"));
		Assert.True(Shows("EVE_PC0"));
		Tap(480, 300, 80);
		Assert.EndsWith("LoadLevel Field", LastLoad());
	}

	[Fact]
	public void HachiIsRubbedCleanOrLeftByTheCross()
	{
		// With the brush: the 14 spots rubbed off give SUCCESS, the white wall and HATI_NOISE.
		FieldParam param = New();
		param.SetGlobalFlg(FieldParam.FLD_GLOBAL_FLG.HATITOUCH_TOOL_STROKE);
		param.EventNum = (int)EventList.FLD_EVENT.FLD_EVENT_check_white;
		Run.Boot("Event");
		Run.Frames(100);
		Assert.Equal(14, EngineLoop.ScreenDump().Count(l => l.Contains("sprite Prefabs/UI/SpecialUI/Hachi anim")));
		Rub();
		Assert.Equal(14, EngineLoop.Log.Count(l => l.EndsWith("plays SE_hachikou_touch")));
		Run.Frames(60);
		Assert.Contains(EngineLoop.Log, l => l.EndsWith("Log touch SUCCESS"));
		Assert.True(param.GetGlobalFlg(FieldParam.FLD_GLOBAL_FLG.HATI_NOISE));
		Assert.True(Shows("sprite Prefabs/Event/EventBG anim 3 "));
		Assert.True(Shows("text \"check_white 1\""));

		// Only looking (no tool): rubbing does nothing, the cross leaves with CANCEL.
		param = Event(EventList.FLD_EVENT.FLD_EVENT_check_white);
		Run.Frames(70);
		Rub();
		Assert.DoesNotContain(EngineLoop.Log, l => l.EndsWith("plays SE_hachikou_touch"));
		Tap(890, 110, 80);
		Assert.Contains(EngineLoop.Log, l => l.EndsWith("Log touch CANCEL"));
		Assert.False(param.GetGlobalFlg(FieldParam.FLD_GLOBAL_FLG.HATI_NOISE));
	}

	[Fact]
	public void TheReaperTakesTheCoinAndTheSearchAnswersCheckOrTheCrossCancels()
	{
		Event(EventList.FLD_EVENT.FLD_EVENT_check_shrine);
		Run.Frames(60);
		Assert.True(Shows("text \"fukidashi 81\""));
		Assert.True(Shows("text \"touch_text_J d01_q01_question\""));
		// The coin dragged into the Reaper's hand.
		int f = EngineLoop.Frame + 1;
		Input.AddEvent(f, "down", 160 / 1.5f, 640 - 500 / 1.5f);
		Input.AddEvent(f + 4, "move", 480 / 1.5f, 640 - 330 / 1.5f);
		Input.AddEvent(f + 6, "up", 480 / 1.5f, 640 - 330 / 1.5f);
		Run.Frames(10);
		Assert.Contains(EngineLoop.Log, l => l.EndsWith("plays SG_shinigamisan_kettei"));
		Assert.True(Shows("sprite Prefabs/UI/SpecialUI/Shinigami anim 1 "));
		// Search: CHECK, and its event (FLD_EVENT_check) plays.
		Tap(890, 230, 100);
		Assert.Contains(EngineLoop.Log, l => l.EndsWith("Log touch CHECK"));
		Assert.Contains(EngineLoop.Log, l => l.EndsWith("Log event FLD_EVENT_check"));
		Assert.True(Shows("text \"check 1\""));

		// The cross: CANCEL, the event goes on with its next line.
		Event(EventList.FLD_EVENT.FLD_EVENT_check_shrine);
		Run.Frames(60);
		Tap(890, 110, 100);
		Assert.Contains(EngineLoop.Log, l => l.EndsWith("Log touch CANCEL"));
		Assert.True(Shows("text \"check_shrine 1\""));
	}

	[Fact]
	public void TheTestMenuAndTheDebugLaunchersStartTheirScenesAndComeBack()
	{
		// The special-UI menu: Hachi (just looking), the cross, the menu again; Back.
		New();
		Run.Boot("SPUIDebugManager");
		Run.Frames(5);
		TapGUI(200, 67, 100);
		Assert.False(Shows("GUI.Button"));
		Assert.True(Shows("sprite Prefabs/UI/SpecialUI/Hachi anim 0 "));
		Tap(890, 110, 100);
		Assert.True(Shows("GUI.Button (x:50, y:130, width:350, height:35) \"Reaper1(man)\""));
		TapGUI(200, 147, 100);
		Assert.True(Shows("sprite Prefabs/UI/SpecialUI/Shinigami anim 0 "));
		Tap(890, 110, 100);
		TapGUI(200, 347);
		Assert.EndsWith("LoadLevel Debug", LastLoad());

		// The event launcher: the last table (the checks), Start, the event, back.
		FieldParam param = New();
		Run.Boot("DebugEventLayout");
		Run.Frames(5);
		TapGUI(26, 65);
		Assert.True(Shows("GUI.Label (x:62, y:50, width:80, height:30) \"Check\""));
		TapGUI(528, 395, 80);
		Assert.EndsWith("LoadLevel Event", LastLoad());
		Assert.True(param.FromDebug);
		Assert.Equal((int)EventList.FLD_EVENT.FLD_EVENT_check, param.EventNum);
		Run.Frames(30);
		Tap(480, 300, 60);
		Assert.EndsWith("LoadLevel DebugEventLayout", LastLoad());

		// The movie launcher: the second movie, Start, the movie, back; Back.
		New();
		Run.Boot("DebugFlashLayout");
		Run.Frames(5);
		TapGUI(214, 65);
		Assert.True(Shows("\"CATCH_B2\""));
		TapGUI(528, 395, 80);
		Assert.EndsWith("LoadLevel Movie", LastLoad());
		Run.Frames(240);
		Assert.Contains(EngineLoop.Log, l => l.EndsWith("Log movie CATCH_B2"));
		Assert.EndsWith("LoadLevel DebugFlashLayout", LastLoad());
		Assert.True(Shows("\"CATCH_B2\""));
		TapGUI(430, 395);
		Assert.EndsWith("LoadLevel Debug", LastLoad());
	}

	[Fact]
	public void AReaperCancelledByTheCrossLetsTheNextReaperStart()
	{
		New();
		Run.Boot("SPUIDebugManager");
		Run.Frames(5);
		TapGUI(200, 147, 100);
		Tap(890, 110, 100);
		TapGUI(200, 227, 100);
		Assert.True(Shows("sprite Prefabs/UI/SpecialUI/Shinigami anim 0 "));
		Assert.True(Shows("text \"touch_text_J d02_q02_question\""));
	}

	[Fact]
	public void BeatsFirstDaysChoiceBranchesToABattleOrTheNextEvent()
	{
		Event(EventList.FLD_EVENT.FLD_EVENT_b_01_010_i01, PlayerParam.eChapterType.Beat_Day1);
		Run.Frames(20);
		Tap(480, 300, 20);
		Assert.True(Shows("text \"keyword_J B1_C01_00\""));
		Assert.True(Shows("text \"keyword_J B1_C01_01\""));
		Assert.True(Shows("text \"keyword_J B1_C01_02\""));
		// The second answer: the next event.
		Tap(480, 360, 20);
		Assert.Contains(EngineLoop.Log, l => l.EndsWith("Log choice B1_C01_02"));
		Assert.Contains(EngineLoop.Log, l => l.EndsWith("Log event FLD_EVENT_b_01_010_i03"));

		// The first answer: the battle, and its event after it.
		FieldParam param = Event(EventList.FLD_EVENT.FLD_EVENT_b_01_010_i01, PlayerParam.eChapterType.Beat_Day1);
		Run.Frames(20);
		Tap(480, 300, 20);
		Tap(480, 280, 20);
		Assert.Contains(EngineLoop.Log, l => l.EndsWith("Log event FLD_EVENT_b_01_010_i02"));
		Tap(480, 300, 80);
		Assert.Equal(BattleParam.eBattleID.B1_SPB_03, BattleParam.GetBattleParam.ID);
		Assert.Equal((int)EventList.FLD_EVENT.FLD_EVENT_b_01_010_i04, param.EventNum);
	}

	[Fact]
	public void AChapterBattleWithTutorialPicturesShowsThemFirst()
	{
		// B1_SPB_03 (the first answer of B1_C01): TutorialManager's scene 12, one picture, then OK.
		// Not the help's tutorial, which another test's top menu may have left asked for.
		TutorialManager.IsHelpTutorial = false;
		Event(EventList.FLD_EVENT.FLD_EVENT_b_01_010_i02, PlayerParam.eChapterType.Beat_Day1);
		Tap(480, 300, 80);
		Assert.EndsWith("LoadLevel TutorialScene", LastLoad());
		Run.Frames(60);
		Assert.True(Shows("sprite TutorialTex texture tutBG_00016 "));
		// OK at the centre of its icon (screen 889, 38).
		TapGUI(889, 640 - 38, 100);
		Assert.EndsWith("LoadLevel Battle", LastLoad());
		Assert.Equal(12, PlayerParam.GetPlayerParam.TutorialCount);
	}

	[Fact]
	public void ATapOnAnEventCharacterPlaysItsEventUntilItsFlagSendsItAway()
	{
		// Beat's day 1 on ce001: b_01_w01a's character (Data/field_event_npc, at 1100, 700).
		FieldParam param = New(PlayerParam.eChapterType.Beat_Day1);
		param.FlashMovie = -1;
		param.IsSetEvent = false;
		param.EnterMode = FieldParam.FLD_ENTERMODE.MENU;
		param.PlayerPos = new Vector2(840f, 560f);
		Run.Boot(null);
		FieldManager.Enter();
		Run.Frames(20);
		Assert.True(Shows("sprite Prefabs/Field/EventNpc "));
		Assert.True(Shows("sprite Prefabs/UI/UI_Field/UI_Field anim 15 "));
		// Beside it the tap walks; on it, its event plays, and the field is entered where it was left.
		Walk(1200f, 640f, 2, 120);
		Assert.EndsWith("LoadLevel Field", LastLoad());
		Vector2 left = param.PlayerPos;
		Assert.True(left.x > 1100f);
		Walk(1100f, 760f, 2, 20);
		Assert.EndsWith("LoadLevel Event", LastLoad());
		Assert.Contains(EngineLoop.Log, l => l.EndsWith("Log event FLD_EVENT_b_01_w01a"));
		Tap(480, 300, 80);
		Assert.EndsWith("LoadLevel Field", LastLoad());
		Assert.Equal(left, param.PlayerPos);
		Assert.True(Shows("sprite Prefabs/Field/EventNpc "));

		// w01c (after the battle it leads to) sets b_01_w01 and opens ce002: the character is gone.
		Assert.Equal(FieldMapJump.FLD_PASSAGE.STOP, param.RoadStatus[(int)FieldMapJump.eRoad.Ce001toCe002]);
		ChapterStub.FldInitSetEvent(EventList.FLD_EVENT.FLD_EVENT_b_01_w01c);
		Run.Frames(20);
		Tap(480, 300, 80);
		Assert.True(ChapterStub.isFlagON((int)ChapterB1.FLG.b_01_w01));
		Assert.Equal(FieldMapJump.FLD_PASSAGE.ALLPASS, param.RoadStatus[(int)FieldMapJump.eRoad.Ce001toCe002]);
		Assert.EndsWith("LoadLevel Field", LastLoad());
		Assert.False(Shows("sprite Prefabs/Field/EventNpc "));
		Assert.False(Shows("sprite Prefabs/UI/UI_Field/UI_Field anim 15 "));
	}

	[Fact]
	public void TheMailAChapterSetPlaysOnceWhenTheFieldIsNextFree()
	{
		// B1's 001 sets the first mail; the field plays it after 001, then forgets it.
		FieldParam param = Event(EventList.FLD_EVENT.FLD_EVENT_b_01_001, PlayerParam.eChapterType.Beat_Day1);
		param.FlashMovie = -1;
		param.IsSetEvent = false;
		for (int i = 0; i < 5; i++) Tap(480, 300, 40);
		Run.Frames(40);
		Assert.EndsWith("LoadLevel Event", LastLoad());
		Assert.Contains(EngineLoop.Log, l => l.EndsWith("Log event FLD_EVENT_b_01_mail01"));
		Tap(480, 300, 80);
		Assert.EndsWith("LoadLevel Field", LastLoad());
		Run.Frames(60);
		Assert.EndsWith("LoadLevel Field", LastLoad());
	}

	[Fact]
	public void AnEventsEndGivesItsRewardsOrLeadsToAComicOrAShop()
	{
		// B1's box: equip 556 (a badge instead if it is held), back to the field.
		Event(EventList.FLD_EVENT.FLD_EVENT_b_01_box, PlayerParam.eChapterType.Beat_Day1);
		Tap(480, 300, 80);
		Assert.Contains(EngineLoop.Log, l => l.EndsWith("Log item get 556"));
		Assert.True(ChapterStub.CheickItemEquipHave(556, 1));
		Assert.True(ChapterStub.isFlagON((int)ChapterB1.FLG.b_01_ChapterItem_01));
		Assert.Contains(EngineLoop.Log, l => l.EndsWith("LoadLevel Field"));

		// B1's 004: its comic, and the next event when the field is entered again.
		FieldParam param = Event(EventList.FLD_EVENT.FLD_EVENT_b_01_004, PlayerParam.eChapterType.Beat_Day1);
		Tap(480, 300, 80);
		Assert.EndsWith("LoadLevel Movie", LastLoad());
		Assert.Equal((int)FlashDef.IDX.COMIC_B1_01, param.FlashMovie);
		Assert.True(param.IsSetEvent);
		Assert.Equal((int)EventList.FLD_EVENT.FLD_EVENT_b_01_004_i01, param.EventNum);

		// B7's box02: the shop.
		Event(EventList.FLD_EVENT.FLD_EVENT_b_07_box02, PlayerParam.eChapterType.Beat_Day7);
		Tap(480, 300, 80);
		Assert.EndsWith("LoadLevel UI_Shop", LastLoad());
		Assert.Equal(PlayerParam.eShopType.WE001_S1, PlayerParam.GetPlayerParam.ShopID);

		// B7's 004 makes the bridge of ex002: the road to ex003 that Init closed opens.
		FieldParam b7 = Event(EventList.FLD_EVENT.FLD_EVENT_b_07_004, PlayerParam.eChapterType.Beat_Day7);
		Assert.Equal(FieldMapJump.FLD_PASSAGE.STOP, b7.RoadStatus[(int)FieldMapJump.eRoad.Ex002toEx003]);
		Tap(480, 300, 20);
		Assert.Equal(FieldMapJump.FLD_PASSAGE.ALLPASS, b7.RoadStatus[(int)FieldMapJump.eRoad.Ex002toEx003]);
		Assert.Contains(EngineLoop.Log, l => l.EndsWith("Log event FLD_EVENT_b_07_004_i01"));

		// B7's first choice: the second answer sets the flag of the later scene.
		Event(EventList.FLD_EVENT.FLD_EVENT_b_07_005_i01, PlayerParam.eChapterType.Beat_Day7);
		Tap(480, 300, 20);
		Assert.True(Shows("text \"keyword_J B7_C01_00\""));
		Tap(480, 360, 20);
		Assert.True(ChapterStub.isFlagON((int)ChapterB7.FLG.b_07_005_i03));
		Assert.Contains(EngineLoop.Log, l => l.EndsWith("Log event FLD_EVENT_b_07_005_i03"));
	}

	[Fact]
	public void ChapterFlagsAndItemsFollowTheScriptsRules()
	{
		// A chapter starts with its flags cleared.
		New();
		ChapterStub.SetFlag(5);
		Assert.True(ChapterStub.isFlagON(5));
		ChapterStub.ResetFlag(5);
		Assert.True(ChapterStub.isFlagOFF(5));
		ChapterStub.SetFlag(7);
		FieldParam param = New(PlayerParam.eChapterType.Beat_Day7);
		Assert.True(ChapterStub.isFlagOFF(7));

		// B7 without treasure 801 (beyond this build's treasure table) closes the dark ramen shop.
		Assert.True(param.GetGlobalFlg(FieldParam.FLD_GLOBAL_FLG.DARKRAMEN_CLOSE));
		bool isWall, isHit;
		Assert.Null(FieldMap.PlayerIsOut((int)FieldMap.eIdx.we001, new Vector2(420f, 60f), out isWall, out isHit, Vector2.zero));
		Assert.NotNull(FieldMap.PlayerIsOut((int)FieldMap.eIdx.we001, new Vector2(840f, 60f), out isWall, out isHit, Vector2.zero));
		Assert.Equal(FieldMapJump.FLD_PASSAGE.STOPNAME, param.RoadStatus[(int)FieldMapJump.eRoad.Ex003toEx004]);
		Assert.Equal(FieldMapJump.FLD_PASSAGE.ALLPASS, param.RoadStatus[(int)FieldMapJump.eRoad.Ea003toShopR]);
		// The clear treasure 712 marks the chapter cleared.
		Assert.True(ChapterStub.isFlagOFF((int)ChapterB7.FLG.b_07_GameClear));
		ChapterStub.SetItemTreasureNoEffect(712);
		Assert.True(ChapterStub.CheickItemTreasureHave(712, 1));
		Assert.False(ChapterStub.CheickItemTreasureHave(712, 2));
		ChapterB7.Init();
		Assert.True(ChapterStub.isFlagON((int)ChapterB7.FLG.b_07_GameClear));
		// B2 opens the shops and its route; the other roads stay closed.
		param = New(PlayerParam.eChapterType.Beat_Day2);
		Assert.Equal(FieldMapJump.FLD_PASSAGE.ALLPASS, param.RoadStatus[(int)FieldMapJump.eRoad.We001toShopM]);
		Assert.Equal(FieldMapJump.FLD_PASSAGE.STOP, param.RoadStatus[(int)FieldMapJump.eRoad.Ce002toWe001]);

		// Badges: a master badge to the adventure badges, a stock one to the stock.
		ChapterStub.SetMasterBadge(253);
		ChapterStub.SetStockBadge(108);
		Assert.Equal(1, ParameterUtility.GetItemNum(253));
		Assert.Equal(1, ParameterUtility.GetItemNum(108));
	}
}
