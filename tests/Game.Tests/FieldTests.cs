using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class FieldTests
{
	private const string cUIField = "sprite Prefabs/UI/UI_Field/UI_Field anim ";

	// New save data in a new home; the field entered as inMode on inMap, with the player at x, y.
	private static FieldParam Start(FieldParam.FLD_ENTERMODE inMode, FieldMap.eIdx inMap = FieldMap.eIdx.ce001, float x = 840f, float y = 560f)
	{
		string home = Path.Combine(Path.GetTempPath(), "game-field-" + Path.GetRandomFileName());
		Directory.CreateDirectory(Path.Combine(home, "Documents"));
		Application.Home = home;
		Global.SetPlayerParam(new PlayerParam());
		Global.SetFieldParam(new FieldParam());
		Global.SetMiscParam(new MiscParam());
		Global.LanguageType = Global.eLanguageType.JA;
		FieldParam param = Global.GetFieldParam();
		param.EnterMode = inMode;
		param.PlayerPos = new Vector2(x, y);
		param.FldMap = (int)inMap;
		FieldManager.StaticInit(inMap);
		Run.Boot(null);
		FieldManager.Enter();
		Run.Frames(3);
		return param;
	}

	// Holds a touch on field point x, y (through the field camera) for inFrames, then runs inAfter.
	private static void Touch(float x, float y, int inFrames, int inAfter = 0)
	{
		Vector3 s = Camera.main.WorldToScreenPoint(FieldManager.FieldToWorldPos(new Vector2(x, y), 0f));
		int f = EngineLoop.Frame + 1;
		Input.AddEvent(f, "down", s.x, s.y);
		Input.AddEvent(f + inFrames, "up", s.x, s.y);
		Run.Frames(inFrames + 1 + inAfter);
	}

	private static bool Shows(string what)
	{
		return EngineLoop.ScreenDump().Any(l => l.Contains(what));
	}

	[Fact]
	public void EachEnterModePlacesThePlayerAndStartsOrKeepsTheBgm()
	{
		// A new game and a continue start at the map's centre with a new track of the chapter.
		foreach (FieldParam.FLD_ENTERMODE mode in new[] { FieldParam.FLD_ENTERMODE.NORMAL, FieldParam.FLD_ENTERMODE.CONTINUE })
		{
			FieldParam param = Start(mode, FieldMap.eIdx.ce002, 300f, 300f);
			Assert.Equal((int)FieldMap.eIdx.ce002, param.FldMap);
			Assert.Equal(new Vector2(840f, 560f), param.PlayerPos);
			Assert.Contains(param.BgmOld, new[] { 39, 38 });
			Assert.Contains(EngineLoop.Log, l => l.EndsWith("plays BG_city_ambiL (loop)"));
		}

		// From the menu, a battle or the mini-game the player is where the field was left, and a
		// track that has just begun goes on.
		foreach (FieldParam.FLD_ENTERMODE mode in new[] { FieldParam.FLD_ENTERMODE.MENU, FieldParam.FLD_ENTERMODE.BATTLE, FieldParam.FLD_ENTERMODE.MARBLESLASH_WIN, FieldParam.FLD_ENTERMODE.MARBLESLASH_LOSE })
		{
			FieldParam param = Start(FieldParam.FLD_ENTERMODE.NORMAL);
			SoundObject bgm = SoundManager.GetSoundManager().CurrentBGM;
			Run.Frames(60);
			param.EnterMode = mode;
			param.PlayerPos = new Vector2(300f, 400f);
			FieldManager.Enter();
			Run.Frames(3);
			Assert.Equal(new Vector2(300f, 400f), param.PlayerPos);
			Assert.Same(bgm, SoundManager.GetSoundManager().CurrentBGM);
			Assert.Equal("LoadLevel Field", EngineLoop.Log.Last(l => l.Contains("LoadLevel")).Split(' ', 2)[1]);
		}
	}

	[Fact]
	public void ContinueFromTheTitleEntersTheSavedMap()
	{
		Start(FieldParam.FLD_ENTERMODE.MENU, FieldMap.eIdx.ce002);
		PlayerParam.GetPlayerParam.GameFlag |= PlayerParam.eGameFlag.BackupSave;
		SaveLoad.BackUpProcess.SaveProcess();
		Global.SetPlayerParam(new PlayerParam());
		Global.SetFieldParam(new FieldParam());
		Run.Boot("UI_Title");
		Run.Frames(800);
		Input.AddEvent(EngineLoop.Frame + 1, "down", 800f, 190f);
		Input.AddEvent(EngineLoop.Frame + 3, "up", 800f, 190f);
		Run.Frames(30);
		Assert.Equal((int)FieldMap.eIdx.ce002, Global.GetFieldParam().FldMap);
		Assert.True(Shows("sprite Prefabs/Field/ce002_bg "));
	}

	[Fact]
	public void ATapMovesThePlayerWithItsRunAnimationAndTheCameraFollowsInsideItsFrame()
	{
		FieldParam param = Start(FieldParam.FLD_ENTERMODE.MENU, FieldMap.eIdx.ce001, 840f, 560f);
		Touch(1040f, 560f, 20);
		Assert.True(param.PlayerPos.x > 900f && param.PlayerPos.y == 560f);
		Assert.Equal(FieldMapJump.eDir.R, param.PlayerDir);
		Assert.True(Shows("sprite Prefabs/Player/NEKU_Field anim 6 "));
		Assert.Contains(EngineLoop.Log, l => l.EndsWith("plays SE_foot01"));
		Assert.Equal(new Vector2(param.PlayerPos.x, param.PlayerPos.y + 130f), FieldCamera.instance.GetPos());

		// Up and left: the back-tilt run; the camera stops at its frame's left edge (x 420).
		param = Start(FieldParam.FLD_ENTERMODE.MENU, FieldMap.eIdx.ce001, 500f, 300f);
		Touch(100f, 700f, 2, 60);
		Assert.Equal(FieldMapJump.eDir.UL, param.PlayerDir);
		Assert.True(Shows("sprite Prefabs/Player/NEKU_Field anim 3 "));
		Assert.True(param.PlayerPos.x < 420f);
		Assert.Equal(420f, FieldCamera.instance.GetPos().x);
	}

	[Fact]
	public void AClosedRoadStopsThePlayerWithTheBumpAndTheMapEdgeStopsIt()
	{
		FieldParam param = Start(FieldParam.FLD_ENTERMODE.MENU, FieldMap.eIdx.ce001, 1500f, 560f);
		param.RoadStatus[(int)FieldMapJump.eRoad.Ce001toCe002] = FieldMapJump.FLD_PASSAGE.STOP;
		Touch(1700f, 560f, 30);
		Assert.Equal((int)FieldMap.eIdx.ce001, param.FldMap);
		Assert.True(param.PlayerPos.x < 1580f);
		Assert.True(Shows(cUIField + "4 "));
		Assert.Contains(EngineLoop.Log, l => l.EndsWith("plays SE_mapjump_guard"));

		// The ground ends at the map's edge: no bump there.
		Start(FieldParam.FLD_ENTERMODE.MENU, FieldMap.eIdx.ce003, 1600f, 800f);
		Touch(1800f, 800f, 30);
		Assert.True(Global.GetFieldParam().PlayerPos.x <= 1680f);
		Assert.DoesNotContain(EngineLoop.Log, l => l.EndsWith("plays SE_mapjump_guard"));

		// ex004 is 2240 wide: its ground goes on past 1680.
		Start(FieldParam.FLD_ENTERMODE.MENU, FieldMap.eIdx.ex004, 1600f, 800f);
		Touch(1900f, 800f, 40);
		Assert.True(Global.GetFieldParam().PlayerPos.x > 1700f);
	}

	[Fact]
	public void TheExitArrowsShowTheKnownAreaNamesAndWalkingOutJumpsToTheNextMap()
	{
		FieldParam param = Start(FieldParam.FLD_ENTERMODE.MENU, FieldMap.eIdx.ce001, 1400f, 560f);
		// Four arrows: left, right, up, down. ce002 is unknown yet: its label is the question mark.
		Assert.True(Shows(cUIField + "6 "));
		Assert.True(Shows("sprite Prefabs/UI/UI_Field/fname anim 0 "));

		Touch(1700f, 560f, 60);
		Assert.Equal((int)FieldMap.eIdx.ce002, param.FldMap);
		Assert.True(param.PlayerPos.x < 300f);
		Assert.True(Shows("sprite Prefabs/Field/ce002_bg "));
		Assert.Contains(EngineLoop.Log, l => l.EndsWith("save written Documents/game.dat"));
		Assert.True(Shows(cUIField + "52 "));
		// The arrow home (left) names ce001, which the player knows now.
		Assert.True(Shows(cUIField + "5 "));
		Assert.True(Shows("sprite Prefabs/UI/UI_Field/fname anim 1 "));

		Touch(-100f, 560f, 60);
		Assert.Equal((int)FieldMap.eIdx.ce001, param.FldMap);
		Assert.True(param.PlayerPos.x > 1000f);
	}

	[Fact]
	public void TheTopMenuShowsTheAreaWalkedInto()
	{
		Start(FieldParam.FLD_ENTERMODE.MENU, FieldMap.eIdx.ce001, 1400f, 560f);
		Touch(1700f, 560f, 60);
		ParameterUtility.ItemGet(705, ParameterUtility.eItemGetFlag.Default);
		Run.Frames(1);
		Vector2 cam = FieldCamera.instance.GetPos();
		Touch(cam.x + 420f - 55f, cam.y + 280f - 45f, 2, 60);
		Assert.Contains(EngineLoop.Log, l => l.EndsWith("LoadLevel UI_Top"));
		Assert.True(Shows(" ce002\""));
	}

	[Fact]
	public void AMapJumpRollsTheChaptersEncounterRatioForABattleAtTheNewMap()
	{
		// Every jump fights: enemy set 1 (ce002's map number), then the field again on ce002.
		FieldParam param = Start(FieldParam.FLD_ENTERMODE.MENU, FieldMap.eIdx.ce001, 1400f, 560f);
		ChapterStub.FldSetMapJumpEncountRatio(100);
		Touch(1700f, 560f, 60, 30);
		Assert.Contains(EngineLoop.Log, l => l.EndsWith("LoadLevel Battle"));
		Assert.Equal(new[] { 1, -1, -1, -1 }, BattleParam.GetBattleParam.EnemySet);
		Assert.Equal(FieldParam.FLD_ENTERMODE.BATTLE, param.EnterMode);
		Assert.Equal((int)FieldMap.eIdx.ce002, param.FldMap);
		FieldManager.Enter();
		Run.Frames(3);
		Assert.True(Shows("sprite Prefabs/Field/ce002_bg "));

		// A ratio of 0 never fights (off the entrance line first, then back across it).
		ChapterStub.FldSetMapJumpEncountRatio(0);
		Touch(400f, 560f, 30);
		Touch(-100f, 560f, 90, 30);
		Assert.Equal((int)FieldMap.eIdx.ce001, param.FldMap);
		Assert.Equal("LoadLevel Field", EngineLoop.Log.Last(l => l.Contains("LoadLevel")).Split(' ', 2)[1]);
		BattleParam.GetBattleParam.EnemySet = new int[] { 0, -1, -1, -1 };
	}

	[Fact]
	public void AShopsEntranceLeadsToItsFloorSelectOrShopAndBackToTheEntrance()
	{
		// ce004's right side is the department store's entrance (shop arrow right, its label).
		FieldParam param = Start(FieldParam.FLD_ENTERMODE.MENU, FieldMap.eIdx.ce004, 1400f, 560f);
		Assert.True(Shows(cUIField + "11 "));
		Assert.True(Shows("sprite Prefabs/UI/UI_Field/fname anim 44 "));
		Touch(1700f, 560f, 60, 30);
		Assert.Contains(EngineLoop.Log, l => l.EndsWith("LoadLevel UI_Depart"));
		Assert.Equal(PlayerParam.eShopType.CE004_D, PlayerParam.GetPlayerParam.ShopID);
		Assert.Equal((int)FieldMap.eIdx.ce004, param.FldMap);

		// Back on the floor select: the field again, at the entrance, on the line without jumping.
		int f = EngineLoop.Frame + 30;
		Input.AddEvent(f, "down", 896, 640 - 35);
		Input.AddEvent(f + 2, "up", 896, 640 - 35);
		Run.Frames(90);
		Assert.Equal("LoadLevel Field", EngineLoop.Log.Last(l => l.Contains("LoadLevel")).Split(' ', 2)[1]);
		Assert.Equal((int)FieldMap.eIdx.ce004, param.FldMap);
		Assert.Equal(FieldMap.GetEnterPos((int)FieldMap.eIdx.ce004, FieldMapJump.eRoad.Ce004toShop), param.PlayerPos);
		Assert.True(param.PlayerPos.x > 1550f);

		// A shop of its own (ea003's left one) opens the shop itself.
		Start(FieldParam.FLD_ENTERMODE.MENU, FieldMap.eIdx.ea003, 300f, 560f);
		Touch(-100f, 560f, 60, 30);
		Assert.Contains(EngineLoop.Log, l => l.EndsWith("LoadLevel UI_Shop"));
		Assert.Equal(PlayerParam.eShopType.EA003_S1, PlayerParam.GetPlayerParam.ShopID);
	}

	[Fact]
	public void TheHudShowsClockPigChainAndTalkIconAndThePhoneLeadsToTheTopMenu()
	{
		// Clock (4 digits), the pig of this map, and the phone dimmed without item 705.
		Start(FieldParam.FLD_ENTERMODE.MENU);
		Assert.Equal(4, EngineLoop.ScreenDump().Count(l => l.Contains(cUIField) && new[] { 41, 42, 43, 44, 45, 46, 47, 48, 49, 50 }.Any(a => l.Contains(cUIField + a + " "))));
		Assert.True(Shows(cUIField + "27 "));
		Assert.True(Shows(cUIField + (int)ANM_ID.Anm_Icon_Device_disable + " "));

		// The pig gone; back from a chain battle of three enemy sets.
		FieldParam param = Start(FieldParam.FLD_ENTERMODE.MENU);
		param.PigFlg[0] = 1u << (int)FieldMap.eIdx.ce001;
		BattleParam.GetBattleParam.EnemySet = new int[] { 5, 6, 7, -1 };
		BattleParam.GetBattleParam.CurrentEnemySetID = 7;
		param.EnterMode = FieldParam.FLD_ENTERMODE.BATTLE;
		FieldManager.Enter();
		Run.Frames(3);
		BattleParam.GetBattleParam.EnemySet = new int[] { 0, -1, -1, -1 };
		BattleParam.GetBattleParam.CurrentEnemySetID = 0;
		Assert.True(Shows(cUIField + "28 "));
		Assert.True(Shows("sprite Prefabs/UI/UI_Encount/UI_Encount_BG anim 21 "));
		Assert.True(Shows("sprite Prefabs/UI/UI_Encount/UI_Encount_BG anim 14 "));
		Assert.Contains(EngineLoop.Log, l => l.EndsWith("plays SN_se_Nz_chain"));

		// The partner's talk icon after a long idle; a step sends it away.
		param.PartnerTalk = 1;
		Run.Frames(300);
		Assert.True(Shows(cUIField + "15 "));
		Assert.Contains(EngineLoop.Log, l => l.EndsWith("plays SE_dialog_sign"));
		Touch(1000f, 560f, 5);
		Assert.False(Shows(cUIField + "15 "));

		Assert.DoesNotContain(EngineLoop.Log, l => l.Contains("Exception"));

		// With item 705 the phone lights and a tap on it leaves for the top menu.
		ParameterUtility.ItemGet(705, ParameterUtility.eItemGetFlag.Default);
		Run.Frames(1);
		Assert.True(Shows(cUIField + (int)ANM_ID.Anm_Icon_Device_enable + " "));
		Vector2 cam = FieldCamera.instance.GetPos();
		Touch(cam.x + 420f - 55f, cam.y + 280f - 45f, 2, 30);
		Assert.Contains(EngineLoop.Log, l => l.Contains("LoadLevel UI_Top"));
		Assert.Contains(EngineLoop.Log, l => l.EndsWith("plays Menu_Msystem_execute"));
	}

	[Fact]
	public void TheFieldBgmIsOneOfTheChaptersTracksAndTheAmbienceFollowsThePassersBy()
	{
		// Shiki's day 1 plays 39 or 38: after 39, 38.
		FieldParam param = Start(FieldParam.FLD_ENTERMODE.MENU);
		param.BgmOld = 39;
		param.EnterMode = FieldParam.FLD_ENTERMODE.NORMAL;
		FieldManager.Enter();
		Run.Frames(3);
		Assert.Equal(38, param.BgmOld);
		Assert.Equal(((SoundManager.eBGMLabel)38).ToString(), SoundManager.GetSoundManager().CurrentBGM.SoundInfo.Name);
		Assert.Contains(EngineLoop.Log, l => l.EndsWith("plays BG_city_ambiL (loop)"));

		// Down to ce004 (busy street) and on to so001, where few pass by.
		Touch(840f, -100f, 130);
		Assert.Equal((int)FieldMap.eIdx.ce004, param.FldMap);
		Touch(840f, -100f, 250);
		Assert.Equal((int)FieldMap.eIdx.so001, param.FldMap);
		Assert.Contains(EngineLoop.Log, l => l.EndsWith("plays BG_city_ambiS (loop)"));
	}

	[Fact]
	public void AnExitLineLeadsToItsRoadsOtherMapUnlessTheRoadIsClosed()
	{
		Global.SetFieldParam(new FieldParam());
		bool isWall, isHit;
		FieldMapJump.LineDst line = FieldMap.PlayerIsOut((int)FieldMap.eIdx.ce001, new Vector2(1650f, 600f), out isWall, out isHit, Vector2.zero);
		Assert.True(isHit && !isWall);
		Assert.Equal(FieldMap.eIdx.ce002, line.mDstMap);
		Assert.Equal(FieldMapJump.eRoad.Ce001toCe002, line.mRoad);

		// Each road's two ends lead to each other's map.
		for (int map = 0; map < FieldMapJump.cLineDstTbl.Length; map++)
		{
			if (FieldMapJump.cLineDstTbl[map] == null) continue;
			foreach (FieldMapJump.LineDst l in FieldMapJump.cLineDstTbl[map])
			{
				if ((int)l.mDstMap >= (int)FieldMap.eIdx.ShopCe002) continue;
				Assert.Contains(FieldMapJump.cLineDstTbl[(int)l.mDstMap], b => b.mRoad == l.mRoad && (int)b.mDstMap == map);
			}
		}

		Assert.Null(FieldMap.PlayerIsOut((int)FieldMap.eIdx.ce001, new Vector2(1500f, 600f), out isWall, out isHit, Vector2.zero));
		Assert.False(isHit);
		Assert.Null(FieldMap.PlayerIsOut((int)FieldMap.eIdx.no001, new Vector2(1650f, 600f), out isWall, out isHit, Vector2.zero));

		Global.GetFieldParam().RoadStatus[(int)FieldMapJump.eRoad.Ce001toCe002] = FieldMapJump.FLD_PASSAGE.STOPNAME;
		FieldMap.PlayerIsOut((int)FieldMap.eIdx.ce001, new Vector2(1650f, 600f), out isWall, out isHit, Vector2.zero);
		Assert.True(isHit && isWall);
	}

	[Fact]
	public void PriorityRunsFromMinusTenAtTheFrameBottomToZeroAtItsTopAndClamps()
	{
		Global.SetFieldParam(new FieldParam());
		Global.GetFieldParam().FldMap = (int)FieldMap.eIdx.ce001;
		FieldPri.Setup_Pri();
		Assert.Equal(-10f, FieldPri.GetPriority(0f));
		Assert.Equal(-5f, FieldPri.GetPriority(560f));
		Assert.Equal(0f, FieldPri.GetPriority(1120f));
		Assert.Equal(-10f, FieldPri.GetPriority(-50f));
		Assert.Equal(0f, FieldPri.GetPriority(2000f));
		// Higher on the map is farther: the shadow (32 higher) sorts behind the body.
		Assert.True(FieldPri.GetPriority(132f) > FieldPri.GetPriority(100f));
	}

	[Fact]
	public void TheBgmChoiceNeverRepeatsTheLastTrackAndSomeMapsHaveTheirOwn()
	{
		Global.SetFieldParam(new FieldParam());
		Run.Boot(null);
		FieldParam param = Global.GetFieldParam();
		PlayerParam.GetPlayerParam.ChapterID = PlayerParam.eChapterType.Shiki_Day1;
		for (int i = 0; i < 10; i++)
		{
			int last = param.BgmOld;
			FieldSound.FLDSOUND_StartBGM();
			Assert.NotEqual(last, param.BgmOld);
			Assert.Contains(param.BgmOld, new[] { 39, 38 });
		}

		// Chapters past 22 take the tables from the start again: 25 is Shiki's day 4.
		PlayerParam.GetPlayerParam.ChapterID = (PlayerParam.eChapterType)25;
		param.BgmOld = 38;
		FieldSound.FLDSOUND_StartBGM();
		Assert.Equal(46, param.BgmOld);

		param.FldMap = (int)FieldMap.eIdx.ex004;
		FieldSound.FLDSOUND_StartBGM();
		Assert.Equal(0, param.BgmOld);
		param.FldMap = (int)FieldMap.eIdx.ex006;
		FieldSound.FLDSOUND_RestartBGM();
		Assert.Equal(-1, param.BgmOld);
		Assert.Null(SoundManager.GetSoundManager().CurrentBGM);
	}
}
