/*
 * End-to-end battle tests of the psychic badges. Each test writes new player data into a temporary
 * home, sets badges in the deck, boots the Battle scene and runs frames until the fight is ready.
 * It then queues touch or shake events frame by frame and checks damage, hit counts, catch flags,
 * logged sound effects and sprite dumps. Expected damage is recomputed with
 * BattleDamage.CalcDamage from the psychic's attack, the damage table power and the enemy's
 * resistance.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class PsychicTests
{
	/// <summary>
	/// The number of frames run after booting before a test starts sending input.
	/// </summary>
	private const int cReady = 62;

	// New player data with the badges of these psychics set, in a new home; a battle with enemy
	// set 3 (one enemy at 600,320 that stands: its class is not joined) run to the fight.
	private static BattleMonster Start(params BadgeParam.ePsychicsType[] inTypes)
	{
		return Start(3, inTypes);
	}

	// The same with the first enemy of that enemy set.
	private static BattleMonster Start(int inEnemySet, params BadgeParam.ePsychicsType[] inTypes)
	{
		// Each run gets a new random folder, so tests never share saved data.
		string home = Path.Combine(Path.GetTempPath(), "game-psy-" + Path.GetRandomFileName());
		Directory.CreateDirectory(Path.Combine(home, "Documents"));
		Application.Home = home;
		Global.SetPlayerParam(new PlayerParam());
		Global.SetFieldParam(new FieldParam());
		Global.SetMiscParam(new MiscParam());
		// Badges go into deck slots 0 onward in the order given, each at level 1.
		for (int i = 0; i < inTypes.Length; i++)
		{
			PlayerParam.GetPlayerParam.SetBadge.SetBadgeArray[i].ID = BadgeOf(inTypes[i]);
			PlayerParam.GetPlayerParam.SetBadge.SetBadgeArray[i].Level = 1;
		}
		BattleParam.ClearBattleFlag();
		// The other three enemy-set entries are -1, so only one enemy set is used.
		BattleParam.GetBattleParam.EnemySet = new int[] { inEnemySet, -1, -1, -1 };
		Run.Boot("Battle");
		Run.Frames(cReady);
		return (BattleMonster)BattleManager.GetBattleManager.EnemyList[0];
	}

	// The first badge of the table with that psychic.
	private static ushort BadgeOf(BadgeParam.ePsychicsType inType)
	{
		// The scan has no upper bound, so the table must hold a badge with the requested type.
		for (ushort i = 0; ; i++)
		{
			if (BadgeParam.GetBadgeData(i).PsychicsID == inType) return i;
		}
	}

	private static PsychicsBase Psychic(int inSlot = 0)
	{
		return BattlePlayer.GetBattlePlayer.BadgeList[inSlot].Psychics;
	}

	// A touch along points of the layout (y down), one a frame, held inHold frames at the last,
	// let go, then inAfter frames.
	private static void Stroke(Vector2[] inPoints, int inHold = 0, int inAfter = 2)
	{
		// Events start on the next frame. The y value becomes 640 - y because the points are in
		// layout coordinates with y pointing down.
		int f = EngineLoop.Frame + 1;
		Input.AddEvent(f, "down", inPoints[0].x, 640 - inPoints[0].y);
		for (int i = 1; i < inPoints.Length; i++) Input.AddEvent(f + i, "move", inPoints[i].x, 640 - inPoints[i].y);
		int up = f + inPoints.Length + inHold;
		// For 3 points with inHold 10 starting at frame 101, the up event lands on frame 114, and
		// 114-101+1+2 = 16 frames are run with the default inAfter.
		Input.AddEvent(up, "up", inPoints[inPoints.Length - 1].x, 640 - inPoints[inPoints.Length - 1].y);
		Run.Frames(up - f + 1 + inAfter);
	}

	private static void Tap(Vector2 inPos, int inAfter = 2)
	{
		// Two equal points give a down and a move in place, followed by the up on the next frame.
		Stroke(new[] { inPos, inPos }, 0, inAfter);
	}

	// A drag from a point by steps of inStep, then held.
	private static void Drag(Vector2 inFrom, Vector2 inStep, int inSteps, int inHold, int inAfter = 2)
	{
		// Makes inSteps+1 points, starting at inFrom and moving inStep each frame.
		Stroke(Enumerable.Range(0, inSteps + 1).Select(i => inFrom + inStep * i).ToArray(), inHold, inAfter);
	}

	// A circle of radius 80 around a point, drawn in 24 frames.
	private static void Circle(Vector2 inCenter, int inAfter = 2)
	{
		// 25 points at 15 degree steps, so the last point closes the circle on the first.
		Stroke(Enumerable.Range(0, 25).Select(i => inCenter + new Vector2(Mathf.Cos(i * Mathf.PI / 12), Mathf.Sin(i * Mathf.PI / 12)) * 80.0f).ToArray(), 0, inAfter);
	}

	private static Vector2 Above(BattleObject inObject, float inHeight = 40.0f)
	{
		return inObject.ScreenPosition - new Vector2(0, inHeight);
	}

	[Fact]
	public void FireworksChargeWhereTheTouchIsHeldAndTheirSparksHitOnce()
	{
		BattleMonster enemy = Start(BadgeParam.ePsychicsType.FIREWORKS_P);
		PsychicsBase psychic = Psychic();
		// A single point held for 70 frames charges the fireworks, and no damage lands before they
		// go off.
		Stroke(new[] { Above(enemy) }, 70);
		Assert.Equal(enemy.MaxHP, enemy.HP);
		// After the two rank waits the sparks have landed. Each hit deals the same damage, so the
		// HP loss is hit times damage.
		Run.Frames(psychic.RankParam.RankValue[0] + psychic.RankParam.RankValue[1]);
		int hit = BattleManager.GetBattleManager.Result.ResultHit;
		Assert.InRange(hit, 1, 32);
		int damage = BattleDamage.CalcDamage(psychic.AttackParam.Attack, DamageParam.GetDamageParam(DamageParam.eDamageID.FIREWORKS_P).Power, enemy.RegPsy);
		Assert.Equal(enemy.MaxHP - hit * damage, enemy.HP);
		Run.Frames(60);
		// Sixty more frames add no hits, which shows each spark hits only once.
		Assert.Equal(hit, BattleManager.GetBattleManager.Result.ResultHit);
	}

	[Fact]
	public void ATapSetsATimeBombThatTurnsThreeColoursAndBlasts()
	{
		BattleMonster enemy = Start(BadgeParam.ePsychicsType.PSYCHOBOMB_T);
		int wait = Psychic().RankParam.RankValue[0];
		Tap(Above(enemy));
		Assert.Contains(EngineLoop.Log, l => l.Contains("SE_psy_psycobomb_bomb01_bomb01_y"));
		// One wait after the tap the bomb changes colour; a blast comes by three waits.
		Run.Frames(wait);
		Assert.Contains(EngineLoop.Log, l => l.Contains("SE_psy_psycobomb_bomb01_bomb02"));
		Assert.Equal(enemy.MaxHP, enemy.HP);
		Run.Frames(2 * wait);
		Assert.Contains(EngineLoop.Log, l => l.Contains("SE_psy_psycobomb_bomb01_hit"));
		Assert.True(enemy.HP < enemy.MaxHP);
		Assert.Equal(BattleObject.eAilmentsType.Stun, enemy.AilmentsStatus);
	}

	[Fact]
	public void AnIceBindTakesAHeldDragOnAnEnemyWithSnowAndARockBindATapAndBothLetGo()
	{
		BattleMonster enemy = Start(BadgeParam.ePsychicsType.ICEBIND_P);
		// Four steps of 6 pixels across the enemy, then a 40 frame hold.
		Drag(Above(enemy), new Vector2(6, 0), 4, 40);
		Assert.True(PsychicUtility.IsCatchObject(enemy, PsychicUtility.ePsychicCatchPriority.ELEMENTBIND));
		Assert.Contains(EngineLoop.Log, l => l.Contains("SE_psy_icebind01"));
		// Once the rank's HOLD_TIME plus 30 frames have passed, the bind has let go and played its
		// end sound.
		Run.Frames(Psychic().RankParam.RankValue[(int)BadgeParam.ePsychicsRankValue.HOLD_TIME] + 30);
		Assert.False(enemy.IsFlag(BattleObject.eFlag.CATCH));
		Assert.Contains(EngineLoop.Log, l => l.Contains("SE_psy_icebind03"));

		// Start again with new data and a new battle, so nothing carries over from the ice bind.
		enemy = Start(BadgeParam.ePsychicsType.ROCKBIND_T);
		Tap(Above(enemy));
		Assert.True(PsychicUtility.IsCatchObject(enemy, PsychicUtility.ePsychicCatchPriority.ELEMENTBIND));
		Assert.Contains(EngineLoop.Log, l => l.Contains("SE_psy_rockbind01"));
	}

	[Fact]
	public void ACircleOpensABlackHoleThatSwallowsTheEnemyAndAHeldTouchASweeperThatOnlyPulls()
	{
		BattleMonster enemy = Start(BadgeParam.ePsychicsType.BLACKHOLE_C);
		// The circle is drawn 192 above the enemy, so its centre is away from the enemy's body.
		Circle(enemy.ScreenPosition - new Vector2(0, 192), 10);
		// The pull runs from the rank's minimum speed at its range to its maximum at the centre.
		Assert.False(enemy.IsDead);
		Run.Frames(40);
		Assert.True(enemy.IsDead);
		// The swallowed enemy's experience is credited to the battle result.
		Assert.Equal(enemy.Exp, BattleManager.GetBattleManager.Result.ResultExp);

		enemy = Start(BadgeParam.ePsychicsType.SWEEPER_P);
		Vector2 start = enemy.ScreenPosition;
		// A held touch at 400,250 moves the enemy without catching or killing it.
		Stroke(new[] { new Vector2(400, 250) }, 70, 10);
		Assert.NotEqual(start, enemy.ScreenPosition);
		Run.Frames(Psychic().RankParam.RankValue[0]);
		Assert.False(enemy.IsDead);
		Assert.False(enemy.IsFlag(BattleObject.eFlag.CATCH));
	}

	[Fact]
	public void APressureMineOnAnObstacleBlastsTheEnemyThatComesToItAndThrowsIt()
	{
		BattleMonster enemy = Start(BadgeParam.ePsychicsType.OBSBOMB_P);
		// The obstacle stands 70 to the left of the enemy at 600,320.
		BattleObs obs = BattleObs.EntryBattleObs(ObstacleData.eObstacleType.Obstacle10, new Vector3(530, 320, 0));
		Drag(Above(obs), new Vector2(-6, 0), 4, 10, 40);
		Assert.Contains(EngineLoop.Log, l => l.Contains("SE_psy_objbomb01_04"));
		Assert.NotEqual(new Vector2(530, 320), obs.ScreenPosition);
		int damage = BattleDamage.CalcDamage(Psychic().AttackParam.Attack, DamageParam.GetDamageParam(DamageParam.eDamageID.OBSBOMB_P).Power, enemy.RegPsy);
		// The check uses at least rather than equals, so further hits after the blast do not fail
		// the test.
		Assert.True(enemy.MaxHP - enemy.HP >= damage);
	}

	[Fact]
	public void AStrikeSpearDashesThroughTheEnemyAndItsComboHitsLand()
	{
		BattleMonster enemy = Start(BadgeParam.ePsychicsType.STRIKESPEAR_S);
		BattlePlayer player = BattlePlayer.GetBattlePlayer;
		// A tap sets the spear, then a level stroke at y 280 runs from x 220 to x 380.
		Tap(new Vector2(300, 320), 40);
		Stroke(Enumerable.Range(0, 5).Select(i => new Vector2(220 + 40 * i, 280)).ToArray(), 0, 40);
		int hit = BattleManager.GetBattleManager.Result.ResultHit;
		Assert.True(hit >= 2);
		int damage = BattleDamage.CalcDamage(Psychic().AttackParam.Attack, DamageParam.GetDamageParam(DamageParam.eDamageID.SWORD_03).Power, enemy.RegSla);
		Assert.Equal(enemy.MaxHP - hit * damage, enemy.HP);
		// The dash carries the player past x 500, and the psychic ends and leaves the task
		// manager.
		Assert.True(player.ScreenPosition.x > 500);
		Assert.Null(player.Psychics);
		Assert.False(Psychic().IsAddTaskManager);
	}

	[Fact]
	public void AVortexSaberSpinsOnceOnACircleAndKeepsSpinningWhileTheDeviceIsShaken()
	{
		BattleMonster enemy = Start(BadgeParam.ePsychicsType.VORTEXSABER_C);
		BattlePlayer player = BattlePlayer.GetBattlePlayer;
		Tap(new Vector2(590, 400), 70);
		Circle(new Vector2(400, 250), 60);
		int hit = BattleManager.GetBattleManager.Result.ResultHit;
		Assert.True(hit > 0);
		Assert.Null(player.Psychics);
		Assert.Equal(enemy.MaxHP - hit * BattleDamage.CalcDamage(Psychic().AttackParam.Attack, DamageParam.GetDamageParam(DamageParam.eDamageID.SWORD_06).Power, enemy.RegSla), enemy.HP);

		Start(BadgeParam.ePsychicsType.VORTEXSABER_M);
		player = BattlePlayer.GetBattlePlayer;
		int f = EngineLoop.Frame + 1;
		// Ninety frames of shaking keep the saber spinning at frame 80; it ends within 40 frames
		// after the shaking stops.
		for (int i = 0; i < 90; i++) Input.AddDeviceEvent(f + i, "shake");
		Run.Frames(80);
		Assert.Same(Psychic(), player.Psychics);
		Assert.Equal(0, player.CommandReserve.Result);
		Run.Frames(40);
		Assert.Null(player.Psychics);
		Assert.False(Psychic().IsAddTaskManager);
	}

	[Fact]
	public void AFireBarrierBurnsWhatTouchesThePlayerAndAWaterBarrierHeals()
	{
		BattleMonster enemy = Start(BadgeParam.ePsychicsType.FIREBARRIER_T);
		BattlePlayer player = BattlePlayer.GetBattlePlayer;
		Tap(Above(player), 40);
		Assert.Equal(enemy.MaxHP, enemy.HP);
		Drag(Above(player), (enemy.ScreenPosition - player.ScreenPosition) / 10, 10, 10);
		Assert.True(enemy.HP < enemy.MaxHP);

		Start(BadgeParam.ePsychicsType.WATERBARRIER_T);
		player = BattlePlayer.GetBattlePlayer;
		// Taking half the player's max HP as damage leaves room for the heals to show.
		BattleDamage.LocateDamage(BattleDamage.eDamageSrc.ENEMY, DamageParam.eDamageID.PHYSICS_S, new BattleObject.AttackParam { Attack = player.MaxHP / 2 }, player.ScreenPosition, 0f);
		int hp = player.HP;
		// Integer heal: MaxHP 300 with a BARRIER_VALUE of 10 gives 30.
		int heal = player.MaxHP * Psychic().RankParam.RankValue[(int)BadgeParam.ePsychicsRankValue.BARRIER_VALUE] / 100;
		Assert.True(heal > 0);
		Tap(Above(player));
		Assert.Equal(hp + heal, player.HP);
		Run.Frames(Psychic().RankParam.RankValue[(int)BadgeParam.ePsychicsRankValue.SIGN_UP]);
		// The barrier heals a second time after SIGN_UP frames.
		Assert.Equal(hp + 2 * heal, player.HP);
	}

	[Fact]
	public void APsychicBootsOnlyOnItsGestureWhileItsBadgeHasUsesAndOneHoleAtATime()
	{
		BattleMonster enemy = Start(BadgeParam.ePsychicsType.PSYCHOBOMB_T);
		BattleBadge badge = BattlePlayer.GetBattlePlayer.BadgeList[0];
		// A sideways drag is not the bomb's gesture, so no bomb is set.
		Drag(new Vector2(300, 300), new Vector2(10, 0), 4, 0);
		Assert.DoesNotContain(EngineLoop.Log, l => l.Contains("SE_psy_psycobomb_bomb01_bomb01_y"));
		int uses = badge.UseNow;
		// Every use is spent, the tap after that sets no bomb, and after ReBootBase frames all
		// uses are restored.
		for (int i = 0; i < uses; i++) Tap(new Vector2(300, 300), 10);
		Assert.Equal(0, badge.UseNow);
		int bombs = EngineLoop.Log.Count(l => l.Contains("SE_psy_psycobomb_bomb01_bomb01_y"));
		Tap(new Vector2(300, 300), 10);
		Assert.Equal(bombs, EngineLoop.Log.Count(l => l.Contains("SE_psy_psycobomb_bomb01_bomb01_y")));
		Run.Frames(BadgeParam.GetBadgeData(badge.ID).ReBootBase);
		Assert.Equal(uses, badge.UseNow);

		enemy = Start(BadgeParam.ePsychicsType.BLACKHOLE_C, BadgeParam.ePsychicsType.SWEEPER_P);
		Circle(new Vector2(300, 200), 3);
		// While the black hole's child task runs, the sweeper's held touch starts no Sweeper task.
		Assert.NotNull(BattleManager.GetBattleManager.PsychicsTaskManager.FindTask("BlackHoleChildTask"));
		Stroke(new[] { new Vector2(400, 250) }, 70, 0);
		Assert.Null(BattleManager.GetBattleManager.PsychicsTaskManager.FindTask("Sweeper"));
		Assert.Null(BattleManager.GetBattleManager.PsychicsTaskManager.FindTask("BlackHole"));
	}

	[Fact]
	public void ARockBindLiftsTheGreenBallAndLetsItGo()
	{
		// Enemy set 0 is used instead of the default 3, so the first enemy is ENM000.
		BattleMonster enemy = Start(0, BadgeParam.ePsychicsType.ROCKBIND_T);
		Tap(Above(enemy));
		Assert.True(PsychicUtility.IsCatchObject(enemy, PsychicUtility.ePsychicCatchPriority.ELEMENTBIND));
		// The screen dump lists drawn sprites with their animation name, which shows the lifted
		// animation is playing.
		Assert.Contains(EngineLoop.ScreenDump(), l => l.StartsWith("sprite Prefabs/Enemy/ENM000 anim ENM000_00_Lifted "));
		// The bind's own animation, its hold, then the let go: the ball's lifted end.
		Run.Frames(Psychic().RankParam.RankValue[(int)BadgeParam.ePsychicsRankValue.HOLD_TIME] + 50);
		Assert.False(enemy.IsFlag(BattleObject.eFlag.CATCH));
		Assert.Contains(EngineLoop.ScreenDump(), l => l.StartsWith("sprite Prefabs/Enemy/ENM000 anim ENM000_00_LiftedEnd "));
	}

	[Fact]
	public void TheFireworksHeldFromATouchDownLeaveItsTapToTheRockBind()
	{
		BattleMonster enemy = Start(BadgeParam.ePsychicsType.FIREWORKS_P, BadgeParam.ePsychicsType.ROCKBIND_T);
		// The fireworks in slot 0 need a held touch, so the tap goes to the rock bind in slot 1,
		// and the fireworks never join the task manager.
		Tap(Above(enemy));
		Assert.True(PsychicUtility.IsCatchObject(enemy, PsychicUtility.ePsychicCatchPriority.ELEMENTBIND));
		Assert.False(Psychic(0).IsAddTaskManager);
	}
}
