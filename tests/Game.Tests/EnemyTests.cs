/*
 * Runs battle tests against the game's Battle scene. Start resets the shared global state (home
 * folder, player, field and misc params, battle flags, last result), loads up to four enemy sets
 * and runs frames until the fight is up. Touch and blow input is queued as timed events on future
 * frame numbers, and Run.Frames plays them. Tests then check the engine log, the screen dump's
 * sprite lines and live battle objects. Gunner and Probe are Monster subclasses entered through
 * MonsterManager, so a test can drive enemy procedures (bullet patterns, guarding, walking, auras,
 * boss gauges) directly.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class EnemyTests
{
	/// <summary>
	/// Frames Start runs after booting Battle before it hands back the manager; every test assumes
	/// the fight is set up by then.
	/// </summary>
	private const int cReady = 62;

	// New player data in a new home; the enemy sets of the rounds loaded and run to the fight.
	private static BattleManager Start(params int[] inEnemySet)
	{
		// A fresh random folder under the temp path per call, so every test starts from empty save
		// data and runs cannot collide.
		string home = Path.Combine(Path.GetTempPath(), "game-enemy-" + Path.GetRandomFileName());
		Directory.CreateDirectory(Path.Combine(home, "Documents"));
		Application.Home = home;
		// These globals outlive a test, so each one is replaced or cleared before the scene boots.
		Global.SetPlayerParam(new PlayerParam());
		Global.SetFieldParam(new FieldParam());
		Global.SetMiscParam(new MiscParam());
		BattleParam.ClearBattleFlag();
		ResultShare.BattleResult = null;
		// Pads with -1 and keeps four: Start(0) gives {0,-1,-1,-1} and Start(40) gives
		// {40,-1,-1,-1}; any arguments past the fourth are dropped.
		BattleParam.GetBattleParam.EnemySet = inEnemySet.Concat(new[] { -1, -1, -1 }).Take(4).ToArray();
		Run.Boot("Battle");
		Run.Frames(cReady);
		return BattleManager.GetBattleManager;
	}

	// A drag from one layout point (y down) to another, let go, then frames.
	private static void Drag(Vector2 from, Vector2 to, int inAfter)
	{
		// Events are queued from the next frame, because the current one has already been
		// processed.
		int f = EngineLoop.Frame + 1;
		// Layout y runs down and input y runs up, so y is flipped against 640: from.y 460 becomes
		// 180.
		Input.AddEvent(f, "down", from.x, 640 - from.y);
		// Four moves at quarter steps. From (240,460) to (540,320), i=1 gives x 315 and layout y
		// 425, which is input y 215.
		for (int i = 1; i <= 4; i++) Input.AddEvent(f + i, "move", from.x + (to.x - from.x) * i / 4, 640 - (from.y + (to.y - from.y) * i / 4));
		Input.AddEvent(f + 5, "up", to.x, 640 - to.y);
		// Six frames cover the down on f through the up on f+5; inAfter frames follow.
		Run.Frames(6 + inAfter);
	}

	private static int Plays(string inLabel)
	{
		// Counts every log line so far that ends with "plays " plus the label, so a longer label
		// that merely contains this one is not counted.
		return EngineLoop.Log.Count(l => l.EndsWith("plays " + inLabel));
	}

	[Fact]
	public void TheGreenBallAppearsJumpsAtThePlayerClingsSlowsItIsShakenOffHurtAndDies()
	{
		BattleManager manager = Start(0);
		// Fails unless exactly one enemy is present; enemy set 0 alone gives one.
		BattleMonster enemy = Assert.Single(manager.EnemyList.Cast<BattleMonster>());
		Assert.IsType<elledex.ENM000>(enemy.Monster);
		BattlePlayer player = BattlePlayer.GetBattlePlayer;

		// The player is carried beside it: it swells, jumps, clings and circles, and slows the player.
		// (Its jumps are random: a jump that falls short sends it back to wandering.)
		Drag(new Vector2(240, 460), new Vector2(540, 320), 60);
		// (Its lap takes 22 to 66 frames: two laps are heard within 200.)
		for (int i = 0; i < 60 && player.ReviseMove == 100; i++) Run.Frames(50);
		// Extra frames after the player slows, so the clinging lap sound can repeat.
		Run.Frames(200);
		Assert.True(Plays("SE_otama_redeye") >= 1);
		Assert.True(Plays("SE_otama_rollingaround") >= 2);
		// The slowed speed factor is 90, against 100 when free.
		Assert.Equal(90, player.ReviseMove);

		// Blowing into the microphone shakes it off (20 % a frame): the player's speed comes back.
		for (int i = 0; i < 60 && player.ReviseMove != 100; i++)
		{
			// One blow per frame, at most 60, until the speed factor is back to 100.
			Input.AddEvent(EngineLoop.Frame + 1, "blow", 0, 0);
			Run.Frames(1);
		}
		Assert.Equal(100, player.ReviseMove);

		// Hurt on its last HP point while it wanders: its damage, then its death and the noise.
		Run.Frames(2);
		// With HP 1, any hit that lands kills it.
		enemy.HP = 1;
		// Up to five swipes, because a swipe can miss while the enemy is jumping or moving.
		for (int i = 0; i < 5 && !enemy.IsDead; i++)
		{
			int f = EngineLoop.Frame + 1;
			Vector2 at = enemy.ScreenPosition;
			// A left-to-right swipe 160 wide through the enemy's current position, offset 20 in
			// input y, in four moves of 40.
			Input.AddEvent(f, "down", at.x - 80, 640 - at.y + 20);
			for (int j = 1; j <= 4; j++) Input.AddEvent(f + j, "move", at.x - 80 + 40 * j, 640 - at.y + 20);
			Input.AddEvent(f + 5, "up", at.x + 80, 640 - at.y + 20);
			Run.Frames(10);
		}
		Assert.True(enemy.IsDead);
		Run.Frames(5);
		Assert.Equal(1, Plays("SE_otama_voc_dying"));
		// The camera offset is taken off so the position is in the same space the screen dump
		// prints.
		Vector2 draw = enemy.DrawPosition - BattleCamera.GetBattleCamera.CameraOffset;
		string noise = EngineLoop.ScreenDump().Single(l => l.StartsWith("sprite Prefabs/Enemy/ENM_Noise "));
		// Parses the last "(x,y)" pair on the noise sprite's line.
		float[] xy = noise.Substring(noise.LastIndexOf('(') + 1).TrimEnd(')').Split(',').Select(float.Parse).ToArray();
		// The noise must be drawn within one unit of the enemy on each axis.
		Assert.True(Mathf.Abs(xy[0] - draw.x) <= 1f && Mathf.Abs(xy[1] - draw.y) <= 1f);
		Run.Frames(200);
		Assert.True(enemy.IsLeave);
		Assert.Contains(EngineLoop.Log, l => l.EndsWith("LoadLevel BattleResult"));
		Assert.True(ResultShare.BattleResult.IsWin);
		Assert.Equal(10, ResultShare.BattleResult.ResultExp);
	}

	[Fact]
	public void VersionAHurtsThePlayerDirectlyWhileItCircles()
	{
		// Enemy set 40 gives the ENM000a version, checked by its idle animation sprite.
		BattleManager manager = Start(40);
		BattleMonster enemy = Assert.Single(manager.EnemyList.Cast<BattleMonster>());
		Assert.Contains(EngineLoop.ScreenDump(), l => l.StartsWith("sprite Prefabs/Enemy/ENM000a anim ENM000a_00_IdleMove "));
		BattlePlayer player = BattlePlayer.GetBattlePlayer;
		// Player HP before the fight, so any damage taken while circling shows as a drop.
		int hp = player.HP;

		Drag(new Vector2(240, 460), new Vector2(560, 330), 60);
		for (int i = 0; i < 60 && player.ReviseMove == 100; i++) Run.Frames(50);
		Run.Frames(400);
		Assert.True(Plays("SE_otama_rollingaround") >= 1);
		Assert.True(player.HP < hp);
		Assert.True(manager.Result.ResultDamage > 0);
	}

	// An enemy that fires one bullet pattern of each fiber kind at the player on its first frame.
	private class Gunner : elledex.Monster
	{
		/// <summary>
		/// Chooses the pattern in Fire; a kind that no case matches fires nothing.
		/// </summary>
		private readonly string mKind;
		/// <summary>
		/// Main calls so far; the post-increment makes only the first call see 0.
		/// </summary>
		private int mFrame;

		public Gunner(string inKind, float x, float y) : base(0, x, y)
		{
			mKind = inKind;
		}

		public override void OnStart()
		{
			base.OnStart("Prefabs/Enemy/ENM000");
		}

		protected override void boot()
		{
			// Init first, then Main on slot 0 and Draw on slot 1.
			BtlEnm_Init();
			BtlEnm_SetFlipH(false);
			Next(0, Main);
			Next(1, Draw);
		}

		private void Main()
		{
			if (mFrame++ == 0)
			{
				Fire();
			}
			BtlEnm_Main();
		}

		private void Draw()
		{
			BtlEnm_DrawEasy(mSprite, Vector3.zero);
		}

		private BTLENMSHOT Shot()
		{
			BTLENMSHOT shot = new BTLENMSHOT();
			// Each call builds a new shot description with the ENM_Shot prefab and one damage ID,
			// so every pattern fires the same kind of bullet.
			BtlEnmShot_Init(ref shot, "Prefabs/Enemy/ENM_Shot", 0, DamageParam.eDamageID.OTAMA_UG_0);
			return shot;
		}

		private void Fire()
		{
			// The player position is read once, so focus, split and burst all aim at where the
			// player stood when firing.
			Vector3 ply = _ply;
			switch (mKind)
			{
			case "single": BtlEnmShot_Single_Entry(Shot(), new Vector3(-8, 0, 0), false); break;
			case "shotgun": BtlEnmShot_ShotGun_Entry(Shot(), 180, 8, 10, 3); break;
			case "wave": BtlEnmShot_Wave_Entry(Shot(), 180, 8, 10, 10); break;
			case "machinegun": BtlEnmShot_MachineGun_Entry(Shot(), 8, 3, 10); break;
			case "option": BtlEnmShot_Option_EntryEx(Shot(), 8, 120, 240, 0, 0); break;
			case "focus": BtlEnmShot_Focus_Entry(Shot(), 180, 8, 0, 0, ply); break;
			case "charge":
				{
					BTLENMSHOT shot = Shot();
					// Only the first shot of the charge gets z 60; the second Shot() call keeps
					// its defaults.
					shot.pos.z = 60;
					BtlEnmShot_Charge_Entry(shot, Shot(), new Vector3(-8, 0, -2));
				}
				break;
			case "blossom": BtlEnmShot_Blossom_Entry(Shot(), 180, 8, 0, 0); break;
			case "blur": BtlEnmShot_Blur_Entry(Shot(), 1, 0.01f); break;
			case "homing": BtlEnmShot_Homing_Entry(Shot(), 180, 8, 8, 10, 60); break;
			case "windmill": BtlEnmShot_WindMill_Entry(Shot(), 8, 180, 0, 1, 10, 3, 1); break;
			case "generator":
				{
					BTLENMSHOT shot = Shot();
					// The end flag goes on the generator's own shot before the entry call takes
					// it.
					BtlEnmShot_SetEndFlg(ref shot, BTLENMSHOT_ENDFLG_CNT);
					BtlEnmShot_Generator_Entry(shot, 180, 4, 0.5f, Shot(), 180, 0, 8, 10, 60, 1);
				}
				break;
			case "rapidslow": BtlEnmShot_RapidSlow_Entry(Shot(), 8, 180, 10, 3, Shot(), 4, 180, 10, 3, 10); break;
			case "spiral": BtlEnmShot_Spiral_Entry(Shot(), 180, 8, 0, 0, 1); break;
			case "split":
				{
					// SHOT_SPLIT is declared without new, so C# requires every field to be
					// assigned before the call; a field added to it must also be set here.
					SHOT_SPLIT arg;
					arg.shotP = Shot(); arg.shotC = Shot(); arg.time = 20; arg.pos = ply + new Vector3(0, 0, 60);
					arg.flat = 1; arg.wait = 5; arg.num = 8; arg.adh = 2; arg.adv = 4; arg.dec = 0;
					BtlEnmShot_Split_EntryEx(arg);
				}
				break;
			case "burst":
				{
					SHOT_BURST arg = new SHOT_BURST();
					arg.shotP = Shot(); arg.shotC = Shot(); arg.time = 20; arg.pos = ply + new Vector3(0, 0, 60);
					arg.wait1 = 5; arg.num1 = 8; arg.adh1 = 2; arg.adv1 = 4; arg.wait2 = 10; arg.num2 = 8; arg.adh2 = 2; arg.adv2 = 4; arg.flat = 1;
					BtlEnmShot_Burst_EntryEx(arg);
				}
				break;
			case "rootlaser":
				{
					SHOT_ROOTLASER arg = new SHOT_ROOTLASER();
					arg.shot = Shot(); arg.shot_seq = 0; arg.root = Shot(); arg.root_seq = 0; arg.joint = 0; arg.size = 16;
					arg.min = new Vector2(2, 1); arg.max = new Vector2(4, 1); arg.speed = 16; arg.wait = 5; arg.lsrWait = 5;
					arg.rtMov = 0; arg.sndIdx1 = -1; arg.sndIdx2 = -1; arg.rtStart = -1;
					BtlEnmShot_RootLaser_EntryEx(arg);
				}
				break;
			}
		}
	}

	[Theory]
	[InlineData("single", true)]
	[InlineData("shotgun", true)]
	[InlineData("wave", true)]
	[InlineData("machinegun", true)]
	[InlineData("option", true)]
	[InlineData("focus", true)]
	[InlineData("charge", true)]
	[InlineData("blossom", true)]
	[InlineData("blur", false)]
	[InlineData("homing", true)]
	[InlineData("windmill", true)]
	[InlineData("generator", true)]
	[InlineData("rapidslow", true)]
	[InlineData("spiral", true)]
	[InlineData("split", true)]
	[InlineData("burst", true)]
	[InlineData("rootlaser", true)]
	public void EachBulletPatternFliesHitsThePlayerAndEnds(string inKind, bool inIsHit)
	{
		BattleManager manager = Start(0);
		BattlePlayer player = BattlePlayer.GetBattlePlayer;
		int hp = player.HP;
		// Fiber count before the gunner is entered; it is compared after 300 frames.
		int fibers = MonsterManager.Instance.FiberManager.Count;
		// Placed 240 right of the player at the same height, so aimed patterns cross a known gap.
		Gunner gunner = new Gunner(inKind, player.ScreenPosition.x + 240, player.ScreenPosition.y);
		MonsterManager.Instance.EntryMonster(gunner);

		// (The blur is a trail: it fades where it is and hits nothing.)
		Run.Frames(300);
		Assert.Equal(inIsHit, player.HP < hp);
		Assert.Equal(inIsHit, manager.Result.ResultDamage > 0);
		// The count must end exactly one above its start, so any extra fibers a pattern started
		// have to be finished by frame 300.
		Assert.Equal(fibers + 1, MonsterManager.Instance.FiberManager.Count);
	}

	// An enemy whose frames the test gives (Step: false ends it), with its common procedures at hand.
	private class Probe : elledex.Monster
	{
		/// <summary>
		/// Called on every Main frame before BtlEnm_Main; when it returns false the probe is
		/// killed.
		/// </summary>
		public System.Func<Probe, bool> Step;

		public Probe(int inParamID, float x, float y) : base(inParamID, x, y)
		{
		}

		public override void OnStart()
		{
			base.OnStart("Prefabs/Enemy/ENM000");
		}

		public override void OnDead()
		{
			// Death only switches the next state, so Step can watch IsDying and drive the death
			// itself.
			mNextState = StateDead;
		}

		public bool IsDying
		{
			get { return mNextState == StateDead; }
		}

		protected override void boot()
		{
			BtlEnm_Init();
			// Seven animation names; the count passed matches the array length.
			BtlAnm_SetTable(new[] { "Idle", "Damage", "Jump", "JumpLoop", "JumpFall", "Lifted", "LiftedEnd" }, 7);
			Next(0, () => { if (!Step(this)) Kill(); BtlEnm_Main(); });
			Next(1, () => BtlEnm_DrawEasy(mSprite, Vector3.zero));
		}

		protected override void settle()
		{
			// On settle the probe takes itself off the UG world list.
			global::BattleMonster.RemoveMonster(global::BattleMonster.WORLD_ID.UG, this);
		}

		/// <summary>
		/// Thin wrappers that let test lambdas call the enemy's protected procedures.
		/// </summary>
		public bool Guard(int inLimit) { return BtlEnm_ProcGuard(inLimit, 0); }
		public bool Walk(Vector3 inPos) { return BtlEnmHuman_ProcMove(0, inPos, 4.0f); }
		public bool DeadExp() { return BtlEnm_ProcDeadExp1(); }
		public void AuraEntry(elledex.Monster inUG) { BtlEnmAura_Entry(inUG, this); }
		public void AuraPass() { BtlEnmAura_Pass(); }
		public void SetBossBattle() { BtlMgr_SetBossBattle(); }
		public void AddBossBattle() { BtlMgr_AddBossBattle(); }
		public void GetBossBattleHP() { BtlMgr_GetBossBattleHP(); }
	}

	private static Probe Entry(int inParamID, Vector2 inPos, System.Func<Probe, bool> inStep)
	{
		Probe probe = new Probe(inParamID, inPos.x, inPos.y) { Step = inStep };
		MonsterManager.Instance.EntryMonster(probe);
		return probe;
	}

	[Fact]
	public void ADefeatedBossLeavesThroughItsExitExplosion()
	{
		BattleManager manager = Start(0);
		// Step is true until dying, then returns DeadExp's result, so the probe is killed on the
		// first frame DeadExp returns false.
		Probe boss = Entry((int)EnemyData.EnemyKind.GKO_RYG, new Vector2(500, 400), p => !p.IsDying || p.DeadExp());
		boss.BattleMonster.HP = 1;
		// The set-0 enemy from Start is killed, so only the boss stands between the fight and its
		// result.
		manager.EnemyList.Cast<BattleMonster>().First().HP = 0;
		manager.EnemyList.Cast<BattleMonster>().First().SetRequest(BattleObject.eRequestType.DEAD);
		Vector2 at = boss.BattleMonster.ScreenPosition;
		int f = EngineLoop.Frame + 1;
		Input.AddEvent(f, "down", at.x - 80, 640 - at.y + 20);
		for (int j = 1; j <= 4; j++) Input.AddEvent(f + j, "move", at.x - 80 + 40 * j, 640 - at.y + 20);
		Input.AddEvent(f + 5, "up", at.x + 80, 640 - at.y + 20);
		Run.Frames(8);
		Assert.True(boss.BattleMonster.IsDead);

		// The boss's death animation (row 0: ENM003a, animation 0) plays beside it, then it is gone.
		Assert.Contains(EngineLoop.ScreenDump(), l => l.StartsWith("sprite Prefabs/Enemy/ENM003a anim 0"));
		// Dead but still drawn with its exit animation, so it has not left yet.
		Assert.False(boss.BattleMonster.IsLeave);
		Run.Frames(60);
		Assert.DoesNotContain(EngineLoop.ScreenDump(), l => l.StartsWith("sprite Prefabs/Enemy/ENM003a"));
		Assert.True(boss.BattleMonster.IsLeave);
		// Once it has left, its collision is asleep as well.
		Assert.True(boss.BattleMonster.CollisionInfo.IsSleep);
		Run.Frames(120);
		Assert.Contains(EngineLoop.Log, l => l.EndsWith("LoadLevel BattleResult"));
	}

	[Fact]
	public void EveryFifthBallPassWhileTheUndergroundBossIsRedStartsItsSpecialSequence()
	{
		BattleManager manager = Start(0);
		elledex.Monster ug = MonsterManager.Instance.MonsterFactory((int)EnemyData.EnemyKind.BOS_15_16, new Vector2(700, 300));
		MonsterManager.Instance.EntryMonster(ug);
		// Step is always true, so this probe is never killed by Step.
		Probe rg = Entry((int)EnemyData.EnemyKind.BOS_RYG, new Vector2(700, 500), p => true);
		// Links the probe's aura to the underground boss; AuraPass then counts passes on it.
		rg.AuraEntry(ug);
		Run.Frames(2);

		// Four passes: not red (full HP), no sequence.
		for (int i = 0; i < 4; i++)
		{
			rg.AuraPass();
			Run.Frames(2);
			Assert.Equal(i + 1, rg._btlEnmAura.ballPass);
			Assert.True(rg._btlEnmAura.ballPassTime > 0f);
			while (rg._btlEnmAura.ballPassTime > 0f) Run.Frames(20);
		}
		// A pass while the pass time runs does not count.
		rg.AuraPass();
		Run.Frames(2);
		rg.AuraPass();
		Run.Frames(2);
		Assert.Equal(5, rg._btlEnmAura.ballPass);
		while (rg._btlEnmAura.ballPassTime > 0f) Run.Frames(20);
		// Five passes while not red start no sequence.
		Assert.Null(manager.BattleTaskManager.FindTask("BtlSpeSiniTask"));

		// Red (half HP or less): the tenth pass starts the sequence and the count starts again.
		ug.BattleMonster.HP = ug.BattleMonster.MaxHP / 2;
		// Five more passes reach 10; only the first four wait out the pass time, since the fifth
		// starts the sequence.
		for (int i = 0; i < 5; i++)
		{
			rg.AuraPass();
			Run.Frames(2);
			while (rg._btlEnmAura.ballPassTime > 0f && i < 4) Run.Frames(20);
		}
		// The count starts again from 0 once the sequence begins.
		Assert.Equal(0, rg._btlEnmAura.ballPass);
		Assert.NotNull(manager.BattleTaskManager.FindTask("BtlSpeSiniTask"));
		Assert.True(manager.IsFlag(BattleManager.eFlag.FORBID_CUTIN));
		Assert.True(manager.IsFlag(BattleManager.eFlag.ACTIVE_AURA));
		// After 130 frames the sequence has cleared the aura flag and the pause ban.
		Run.Frames(130);
		Assert.False(manager.IsFlag(BattleManager.eFlag.ACTIVE_AURA));
		Assert.False(manager.IsFlag(BattleManager.eFlag.FORBID_PAUSE));
	}

	[Fact]
	public void TheGreenBallIsStunnedByAStunningHitAndCaughtAndLetGo()
	{
		BattleManager manager = Start(0);
		BattleMonster enemy = Assert.Single(manager.EnemyList.Cast<BattleMonster>());
		// The player is dragged to a far corner so the enemy does not cling during the test.
		Drag(new Vector2(240, 460), new Vector2(40, 600), 40);

		// A hit while a stun is on: damage, then it stays stunned (no jump) until the stun ends.
		// (A slash while it jumps finds its collision asleep: then again.)
		for (int i = 0; i < 20 && Plays("SE_otama_rollingdamage") == 0; i++)
		{
			// Cleared then set again on each try, so the stun is fresh whenever a swipe lands.
			enemy.ClearStatusAilments();
			enemy.SetAilments(BattleObject.eAilmentsType.Stun);
			Vector2 at = enemy.ScreenPosition;
			int f = EngineLoop.Frame + 1;
			Input.AddEvent(f, "down", at.x - 80, 640 - at.y + 20);
			for (int j = 1; j <= 4; j++) Input.AddEvent(f + j, "move", at.x - 80 + 40 * j, 640 - at.y + 20);
			Input.AddEvent(f + 5, "up", at.x + 80, 640 - at.y + 20);
			Run.Frames(8);
		}
		Assert.Equal(1, Plays("SE_otama_rollingdamage"));
		Run.Frames(40);
		Vector2 stunned = enemy.ScreenPosition;
		Run.Frames(60);
		// The position is unchanged over 60 frames, so it neither jumps nor wanders while stunned.
		Assert.Equal(stunned, enemy.ScreenPosition);

		// Caught (as a psychic's hold does: CATCH and OnCatch): its lifted animation; let go
		// (OnThrow): its lifted end, then it wanders.
		enemy.SetFlag(BattleObject.eFlag.CATCH);
		enemy.Monster.OnCatch();
		Run.Frames(3);
		Assert.Contains(EngineLoop.ScreenDump(), l => l.StartsWith("sprite Prefabs/Enemy/ENM000 anim ENM000_00_Lifted "));
		enemy.DeleteFlag(BattleObject.eFlag.CATCH);
		enemy.Monster.OnThrow();
		Run.Frames(3);
		Assert.Contains(EngineLoop.ScreenDump(), l => l.StartsWith("sprite Prefabs/Enemy/ENM000 anim ENM000_00_LiftedEnd "));
		Run.Frames(60);
		Assert.Contains(EngineLoop.ScreenDump(), l => l.StartsWith("sprite Prefabs/Enemy/ENM000 anim ENM000_00_IdleMove "));
	}

	[Fact]
	public void AnEnemyGuardsWalksLikeAHumanAndBossesShareOneHPGauge()
	{
		BattleManager manager = Start(0);
		Drag(new Vector2(240, 460), new Vector2(40, 600), 2);
		bool guarded = false;
		// The OR keeps any single frame with GUARD set; the probe is killed once Guard(30) returns
		// false.
		Probe guard = Entry(0, new Vector2(500, 400), p => { guarded |= p.BattleMonster.IsFlag(BattleObject.eFlag.GUARD); return p.Guard(30); });
		Vector3 target = new Vector3(400, 500, 0);
		Probe walker = Entry(0, new Vector2(700, 400), p => p.Walk(target));
		Run.Frames(300);
		Assert.True(guarded);
		Assert.False(guard.BattleMonster.IsFlag(BattleObject.eFlag.GUARD));
		Assert.True(guard.BattleMonster.IsLeave);
		// The walker must end within 8 units of its target (400, 500).
		Assert.True((new Vector2(400, 500) - walker.BattleMonster.ScreenPosition).magnitude < 8f);
		// The hit test takes a box that meets the walker's 96-high body, not only one that holds all of it.
		Vector2 foot = walker.BattleMonster.ScreenPosition;
		// A small box at height 40 meets the walker's body and one at 200 does not, so a box only
		// has to meet it, not hold all of it.
		Assert.True(walker.BtlObj_IsHit(walker.BattleMonster, new Vector3(foot.x, foot.y, 40), 8, 8, 8));
		Assert.False(walker.BtlObj_IsHit(walker.BattleMonster, new Vector3(foot.x, foot.y, 200), 8, 8, 8));

		// Two bosses on one gauge: a hit on either takes it down for both.
		Probe a = Entry((int)EnemyData.EnemyKind.BOS_MK1, new Vector2(300, 300), p => true);
		// B reads the shared boss HP every frame, so its own HP follows the gauge.
		Probe b = Entry((int)EnemyData.EnemyKind.BOS_MK2, new Vector2(800, 550), p => { p.GetBossBattleHP(); return true; });
		Run.Frames(2);
		// A sets up the boss gauge first, then B joins it; the gauge maximum must equal A's MaxHP.
		a.SetBossBattle();
		b.AddBossBattle();
		int max = BattleParam.GetBattleParam.BossMaxHP;
		Assert.Equal(a.BattleMonster.MaxHP, max);
		Vector2 at = a.BattleMonster.ScreenPosition;
		int f = EngineLoop.Frame + 1;
		Input.AddEvent(f, "down", at.x - 80, 640 - at.y + 20);
		for (int j = 1; j <= 4; j++) Input.AddEvent(f + j, "move", at.x - 80 + 40 * j, 640 - at.y + 20);
		Input.AddEvent(f + 5, "up", at.x + 80, 640 - at.y + 20);
		Run.Frames(8);
		// One swipe on A takes one point off the gauge, and both bosses show the same HP.
		Assert.Equal(max - 1, BattleParam.GetBattleParam.BossNowHP);
		Assert.Equal(max - 1, a.BattleMonster.HP);
		Assert.Equal(max - 1, b.BattleMonster.HP);
	}
}
