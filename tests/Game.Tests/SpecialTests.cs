using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class SpecialTests
{
	private const int cReady = 62;

	// New player data in a new home; enemy set 0 (the green ball) loaded and run to the fight.
	private static BattleManager Start()
	{
		string home = Path.Combine(Path.GetTempPath(), "game-special-" + Path.GetRandomFileName());
		Directory.CreateDirectory(Path.Combine(home, "Documents"));
		Application.Home = home;
		Global.SetPlayerParam(new PlayerParam());
		Global.SetFieldParam(new FieldParam());
		Global.SetMiscParam(new MiscParam());
		BattleParam.ClearBattleFlag();
		ResultShare.BattleResult = null;
		BattleParam.GetBattleParam.EnemySet = new int[] { 0, -1, -1, -1 };
		Run.Boot("Battle");
		Run.Frames(cReady);
		return BattleManager.GetBattleManager;
	}

	private static int Shows(string what)
	{
		return EngineLoop.ScreenDump().Count(l => l.StartsWith(what));
	}

	// A tap on the badge slot (the sprite at layout (36, 604)).
	private static void TapSlot()
	{
		int f = EngineLoop.Frame + 1;
		Input.AddEvent(f, "down", 36, 36);
		Input.AddEvent(f + 2, "up", 36, 36);
	}

	[Fact]
	public void ATouchOnTheBadgeSlotStartsThePartnersSpecialItCatchesFreezesSplashesAndPutsTheEnemiesBack()
	{
		BattleManager manager = Start();
		BattleMonster enemy = Assert.Single(manager.EnemyList.Cast<BattleMonster>());
		Run.Frames(10);

		// Without a partner the slot does nothing; with Beat it starts his special.
		TapSlot();
		Run.Frames(4);
		Assert.Null(manager.BattleTaskManager.FindTask(SpecialBattleManager.cTaskName));
		Vector2 at = enemy.ScreenPosition;
		PlayerParam.GetPlayerParam.Neku.Partner = PlayerParam.ePartnerType.Beat;
		TapSlot();
		Run.Frames(2);
		Vector2 frozen = enemy.ScreenPosition;
		Assert.True(manager.IsFlag(BattleManager.eFlag.ACTIVE_SPECIAL));
		Assert.Equal(SpecialBattleManager.ePartnerType.BEAT, SpecialBattleManager.GetPartnerType);
		Assert.Equal(SPBattleFeatSub.BTLSPCL_NOISE_STAT.BTLSPL_NOISE_CATCH, SPBattleFeatSub.getInstance().GetSpclNoiseStat());
		Assert.Equal(0, Shows("sprite Prefabs/Battle/BattleTouch anim 14"));

		// The cut-in (with the voices), then the splashes on the enemy and around the screen.
		Run.Frames(100);
		Assert.True(Shows("sprite Prefabs/Battle/Special/SPSplash") > 0);
		Assert.Equal(frozen, enemy.ScreenPosition);
		for (int i = 0; i < 300 && manager.BattleTaskManager.FindTask(SpecialBattleManager.cTaskName) != null; i++) Run.Frames(1);

		// Over: the enemy where it was, the battle goes on.
		Assert.False(manager.IsFlag(BattleManager.eFlag.ACTIVE_SPECIAL));
		Assert.Null(manager.BattleTaskManager.FindTask(SpecialBattleManager.cTaskName));
		Assert.Equal(SPBattleFeatSub.BTLSPCL_NOISE_STAT.BTLSPL_NOISE_UNKNOWN, SPBattleFeatSub.getInstance().GetSpclNoiseStat());
		Assert.Equal(0, Shows("sprite Prefabs/Battle/Special/SPSplash"));
		Assert.Equal(1, Shows("sprite Prefabs/Battle/BattleTouch anim 14"));
		Assert.Equal(at, enemy.ScreenPosition);
	}

	[Fact]
	public void TheLevel3CutInShowsHeroPartnerAndBackgroundSetsTheCardGameAndEndsAfterASecondAndAHalf()
	{
		BattleManager manager = Start();
		SpecialBattleManager.EntrySpecial(SpecialBattleManager.ePartnerType.SHIKI, 3);
		Run.Frames(2);
		Assert.True(manager.IsFlag(BattleManager.eFlag.ACTIVE_CUTIN));
		Assert.Equal(1, Shows("sprite Prefabs/Battle/CutIn/NEKU_Lv3 anim 0"));
		Assert.Equal(1, Shows("sprite Prefabs/Battle/CutIn/SHIKI_Lv3 anim 0"));
		Assert.Equal(1, Shows("sprite Prefabs/Battle/CutIn/BG_SHIKI_Lv3 anim 0"));

		// The hero's table ends: both play the card game's set; the voices by partner and level.
		Run.Frames(72);
		Assert.Equal(1, Shows("sprite Prefabs/Battle/CutIn/NEKU_Lv3 anim 2"));
		Assert.Equal(1, Shows("sprite Prefabs/Battle/CutIn/SHIKI_Lv3 anim 2"));
		Assert.Contains(EngineLoop.Log, l => l.EndsWith("plays 110"));
		Assert.Contains(EngineLoop.Log, l => l.EndsWith("plays 38"));

		// 1.4 s (84 frames) in, it is over and gone.
		Run.Frames(12);
		Assert.False(manager.IsFlag(BattleManager.eFlag.ACTIVE_CUTIN));
		Assert.Equal(0, Shows("sprite Prefabs/Battle/CutIn/"));
	}

	[Fact]
	public void TheRadialDistortionRingsGrowOrShrinkOnTheBattleCameraAndRemoveThemselves()
	{
		Start();
		Camera camera = Camera.main;
		camera.targetTexture = new RenderTexture();

		// Growing: its radius widens each frame, drawn through its material; off screen it goes.
		RadialDistortion_Expansion expansion = camera.gameObject.AddComponent<RadialDistortion_Expansion>();
		Run.Frames(10);
		float radius = camera.targetTexture.BlitMaterial.GetFloat("mRadius");
		Assert.True(radius > 0f);
		Run.Frames(10);
		Assert.True(camera.targetTexture.BlitMaterial.GetFloat("mRadius") > radius);
		Run.Frames(50);
		Assert.Null(camera.gameObject.GetComponent<RadialDistortion_Expansion>());

		// Shrinking over its time from beyond the screen's corners, then gone.
		RadialDistortion_Reduction reduction = camera.gameObject.AddComponent<RadialDistortion_Reduction>();
		reduction.mReductionTime = 1.0f;
		reduction.Reset();
		Run.Frames(10);
		radius = camera.targetTexture.BlitMaterial.GetFloat("mRadius");
		Run.Frames(20);
		Assert.True(camera.targetTexture.BlitMaterial.GetFloat("mRadius") < radius);
		Run.Frames(40);
		Assert.Null(camera.gameObject.GetComponent<RadialDistortion_Reduction>());

		// The mesh ring over the screen's picture grows for 0.75 s, then its object goes.
		new GameObject("PostEffect").AddComponent<PostEffectMngr>();
		GameObject ring = new GameObject("Ring");
		ring.AddComponent<RadialDistortion_Mesh>();
		Run.Frames(5);
		Mesh mesh = ring.GetComponent<MeshFilter>().mesh;
		Assert.Same(PostEffectMngr.sInstance.RenderTex, ring.GetComponent<MeshRenderer>().material.GetTexture("_MainTex"));
		float r = mesh.vertices[0].magnitude;
		Run.Frames(10);
		Assert.True(mesh.vertices[0].magnitude > r);
		Run.Frames(40);
		Assert.DoesNotContain(ring, EngineLoop.AllObjects());
	}
}
