/*
 * Each test calls Start to give the battle a fresh temporary home and new player, field and misc
 * data, then boots the Battle scene and runs it forward. It then queues touch or device events for
 * coming frame numbers, runs frames, and checks the battle objects, the lines of the screen dump
 * and the engine log. Layout rows count down from the top while input rows count up from the
 * bottom, so helpers turn a layout y into 640 - y.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class BattleTests
{
	/// <summary>
	/// Prefix of the screen-dump lines for BattleTouch sprites. The number after "anim " is what
	/// the tests match, for example a damage digit d shows as anim d and an exp digit as anim 80 +
	/// d.
	/// </summary>
	private const string cTouch = "sprite Prefabs/Battle/BattleTouch anim ";
	/// <summary>
	/// Frames Start runs after booting before it hands the battle to the test.
	/// </summary>
	private const int cReady = 62;

	// New player data (attack inAttack) in a new home; the battle inID (null: enemy set 0 alone)
	// loaded and run to the fight.
	private static BattleManager Start(BattleParam.eBattleID? inID, int inAttack = 0)
	{
		// A random file name gives each Start a home directory of its own.
		string home = Path.Combine(Path.GetTempPath(), "game-battle-" + Path.GetRandomFileName());
		Directory.CreateDirectory(Path.Combine(home, "Documents"));
		Application.Home = home;
		Global.SetPlayerParam(new PlayerParam());
		Global.SetFieldParam(new FieldParam());
		Global.SetMiscParam(new MiscParam());
		// The ushort cast wraps in an unchecked context, so an inAttack of 100000 stores 34464.
		PlayerParam.GetPlayerParam.Neku.AtkBase = (ushort)inAttack;
		BattleParam.ClearBattleFlag();
		ResultShare.BattleResult = null;
		if (inID.HasValue)
		{
			BattleParam.GetBattleParam.ID = inID.Value;
		}
		else
		{
			// Only slot 0 holds an enemy set; -1 marks the other three slots as empty.
			BattleParam.GetBattleParam.EnemySet = new int[] { 0, -1, -1, -1 };
		}
		Run.Boot("Battle");
		Run.Frames(cReady);
		return BattleManager.GetBattleManager;
	}

	// A fast stroke from x0 to x1 along layout row y (y down), let go, then frames.
	private static void Slash(float x0, float x1, float y, int inAfter = 2)
	{
		// The down comes on frame f, then moves on f+1 to f+4 each a quarter of the way, then the
		// up on f+5. For x0 = 100 and x1 = 300 the moves land at 150, 200, 250 and 300. Running 6
		// + inAfter frames covers f to f+5 plus inAfter more.
		int f = EngineLoop.Frame + 1;
		Input.AddEvent(f, "down", x0, 640 - y);
		for (int i = 1; i <= 4; i++) Input.AddEvent(f + i, "move", x0 + (x1 - x0) * i / 4, 640 - y);
		Input.AddEvent(f + 5, "up", x1, 640 - y);
		Run.Frames(6 + inAfter);
	}

	private static void Tap(float x, float y, int inAfter = 2)
	{
		// The touch is held across two frames, from the down on f to the up on f+2.
		int f = EngineLoop.Frame + 1;
		Input.AddEvent(f, "down", x, 640 - y);
		Input.AddEvent(f + 2, "up", x, 640 - y);
		Run.Frames(3 + inAfter);
	}

	private static bool Shows(string what)
	{
		// This is a prefix match, so a check needs its trailing space: cTouch + "5 " does not
		// match anim 50.
		return EngineLoop.ScreenDump().Any(l => l.StartsWith(what));
	}

	[Fact]
	public void ABattleStartsTakesTouchesAndEndsInTheResultWithWhatWasWon()
	{
		BattleManager manager = Start(BattleParam.eBattleID.B1_SPB_03, 100000);
		Assert.Equal(3, BattleParam.GetBattleParam.CurrentEnemySetID);
		BattleMonster enemy = Assert.Single(manager.EnemyList.Cast<BattleMonster>());
		Assert.True(Shows("sprite Prefabs/Enemy/ENM009 anim 0"));
		BattlePlayer player = BattlePlayer.GetBattlePlayer;

		// The 60 trailing frames give the player time to reach the tapped point.
		Tap(400, 400, 60);
		Assert.Equal(new Vector2(400, 400), player.ScreenPosition);

		// A 160-pixel stroke centred on the enemy, along its own row.
		Slash(enemy.ScreenPosition.x - 80, enemy.ScreenPosition.x + 80, enemy.ScreenPosition.y);
		Assert.True(enemy.IsDead);
		Assert.Equal(0, enemy.HP);
		Run.Frames(120);
		Assert.Contains(EngineLoop.Log, l => l.EndsWith("LoadLevel BattleResult"));
		ResultShare.ResultTemporaryBattle result = ResultShare.BattleResult;
		Assert.True(result.IsWin);
		Assert.Equal(1, result.ResultHit);
		Assert.True(result.ResultTime > 0f);
		Assert.Equal(enemy.Exp, result.ResultExp);
		Assert.Equal(enemy.BP, result.ResultTotalBP);
		Assert.All(result.ResultItem, i => Assert.Contains(i, enemy.DropItem));
		Assert.Equal(result.ResultExp, BattleResult.TempBattle.ResultExp);
		Assert.Equal(ResultShare.eResultType.Battle, Global.GetMiscParam().ResultType);
		Assert.Equal(FieldParam.FLD_ENTERMODE.BATTLE, Global.GetFieldParam().EnterMode);
	}

	[Fact]
	public void DamageNumbersMessagesAilmentsAndTechnicalExpPopUpAndVanish()
	{
		BattleManager manager = Start(null, 50);
		BattleMonster enemy = (BattleMonster)manager.EnemyList[0];

		Slash(enemy.ScreenPosition.x - 80, enemy.ScreenPosition.x + 80, enemy.ScreenPosition.y);
		int damage = enemy.MaxHP - enemy.HP;
		Assert.Equal(BattleDamage.CalcDamage(50, 100, enemy.RegSla), damage);
		// Each decimal digit of the damage has its own sprite, so a damage of 37 must show anim 3
		// and anim 7.
		foreach (char c in damage.ToString()) Assert.True(Shows(cTouch + (c - '0') + " "));
		// The attribute sprite is 40 plus Weak when the slash resistance is negative, and 40 plus
		// Resist otherwise.
		Assert.True(Shows(cTouch + (40 + (int)(enemy.RegSla < 0 ? PopNumberTask.eAttribute.Weak : PopNumberTask.eAttribute.Resist)) + " "));

		// A stroke through empty space, well away from the enemy.
		Slash(100, 300, 300);
		Assert.True(Shows(cTouch + "50 "));

		BattleDamage.LocateDamage(BattleDamage.eDamageSrc.PLAYER, DamageParam.eDamageID.PSYCHOBOMB_T, new BattleObject.AttackParam { Attack = 1 }, enemy.ScreenPosition, 0f);
		Run.Frames(2);
		Assert.Equal(BattleObject.eAilmentsType.Stun, enemy.AilmentsStatus);
		Assert.True(Shows(cTouch + "61 "));

		BattleDamage.LocateDamage(BattleDamage.eDamageSrc.PLAYER, DamageParam.eDamageID.PHYSICS_S, new BattleObject.AttackParam { Attack = 100000 }, enemy.ScreenPosition, 0f);
		Run.Frames(2);
		Assert.True(Shows(cTouch + "70 "));
		foreach (char c in enemy.Exp.ToString()) Assert.True(Shows(cTouch + (80 + c - '0') + " "));

		// After 61 more frames, the only touch sprites left are those whose anim starts with 14,
		// such as the badge slot's 140 and 141.
		Run.Frames(61);
		Assert.DoesNotContain(EngineLoop.ScreenDump(), l => l.StartsWith(cTouch) && !l.StartsWith(cTouch + "14"));
	}

	[Fact]
	public void TheBadgeSlotShowsInTheCornerReactsToATouchThatTheBattleIgnores()
	{
		Start(null);
		BattlePlayer player = BattlePlayer.GetBattlePlayer;
		Vector2 start = player.ScreenPosition;
		Assert.True(Shows(cTouch + "140 frame 7 at (36, 604)"));

		int f = EngineLoop.Frame + 1;
		// The raw input row 30 is layout row 610, inside the badge slot shown at (36, 604).
		Input.AddEvent(f, "down", 30, 30);
		Run.Frames(2);
		Assert.True(Shows(cTouch + "141 "));
		Input.AddEvent(f + 2, "up", 30, 30);
		Run.Frames(30);
		// The player has not moved, so the battle took no move from the touch on the badge.
		Assert.Equal(start, player.ScreenPosition);
		Assert.True(Shows(cTouch + "140 "));

		Tap(300, 500, 30);
		Assert.Equal(new Vector2(300, 500), player.ScreenPosition);
	}

	[Fact]
	public void ACutInHoldsTheFightUntilItEnds()
	{
		BattleManager manager = Start(null);
		BattlePlayer player = BattlePlayer.GetBattlePlayer;
		Vector2 start = player.ScreenPosition;
		// One frame runs first, so the flag is in place before the tap arrives.
		manager.SetFlag(BattleManager.eFlag.ACTIVE_CUTIN);
		Run.Frames(1);
		Tap(300, 500, 30);
		Assert.Equal(start, player.ScreenPosition);

		manager.DeleteFlag(BattleManager.eFlag.ACTIVE_CUTIN);
		Run.Frames(1);
		Tap(300, 500, 30);
		Assert.Equal(new Vector2(300, 500), player.ScreenPosition);
	}

	[Fact]
	public void TheDamageRuleTakesThePowerAndTheResistanceAndLeavesAtLeastOne()
	{
		// The three asserts fix worked numbers for the rule: (100, 150, 20) gives 120, (100, 150,
		// -10) gives 165, and a power of 0 still gives 1.
		Assert.Equal(120, BattleDamage.CalcDamage(100, 150, 20));
		Assert.Equal(165, BattleDamage.CalcDamage(100, 150, -10));
		Assert.Equal(1, BattleDamage.CalcDamage(0, 100, 0));

		Start(null, 200);
		BattlePlayer player = BattlePlayer.GetBattlePlayer;
		int hp = player.HP;
		BattleDamage.eResult result = BattleDamage.LocateDamage(BattleDamage.eDamageSrc.ENEMY, DamageParam.eDamageID.OTAMA_UG_0, new BattleObject.AttackParam { Attack = 40 }, player.ScreenPosition, 0f);
		Assert.Equal(BattleDamage.eResult.HIT, result);
		Assert.Equal(hp - BattleDamage.CalcDamage(40, 50, player.GetResist()), player.HP);

		// The same hit placed 200 pixels to the right of the player misses.
		result = BattleDamage.LocateDamage(BattleDamage.eDamageSrc.ENEMY, DamageParam.eDamageID.OTAMA_UG_0, new BattleObject.AttackParam { Attack = 40 }, player.ScreenPosition + new Vector2(200, 0), 0f);
		Assert.Equal(BattleDamage.eResult.MISS, result);
	}

	[Fact]
	public void ThePlayersHPAtZeroLosesTheBattle()
	{
		BattleManager manager = Start(null);
		BattlePlayer player = BattlePlayer.GetBattlePlayer;
		BattleDamage.LocateDamage(BattleDamage.eDamageSrc.ENEMY, DamageParam.eDamageID.OTAMA_UG_0, new BattleObject.AttackParam { Attack = 1000000 }, player.ScreenPosition, 0f);
		Run.Frames(2);
		Assert.True(player.IsDead);
		Assert.True(manager.IsSetBattleEndResult());
		Assert.True(manager.IsFlag(BattleManager.eFlag.ACTIVE_GAMEOVER));
		Run.Frames(80);
		Assert.False(ResultShare.BattleResult.IsWin);
		Assert.Contains(EngineLoop.Log, l => l.EndsWith("LoadLevel BattleResult"));
	}

	[Fact]
	public void BeatsSecondBattleCanBeLostToVersionAInItsSecondRound()
	{
		BattleManager manager = Start(BattleParam.eBattleID.B1_SPB_02, 100000);
		// ToList takes a copy, so the loop does not walk the live enemy list while damage is
		// dealt.
		foreach (BattleMonster enemy in manager.EnemyList.Cast<BattleMonster>().ToList())
		{
			BattleDamage.LocateDamage(BattleDamage.eDamageSrc.PLAYER, DamageParam.eDamageID.PHYSICS_S, player(), enemy.ScreenPosition, 0f);
		}
		Run.Frames(40);
		Assert.Equal(40, BattleParam.GetBattleParam.CurrentEnemySetID);

		// The player left where it stands: the green ball clings and hurts it until its HP is 0.
		BattlePlayer target = BattlePlayer.GetBattlePlayer;
		// Runs at most 200 batches of 60 frames, 12000 frames in all, stopping once an end result
		// is set.
		for (int i = 0; i < 200 && !manager.IsSetBattleEndResult(); i++) Run.Frames(60);
		Assert.Equal(0, target.HP);
		Assert.True(manager.IsFlag(BattleManager.eFlag.ACTIVE_GAMEOVER));
		Run.Frames(80);
		Assert.Contains(EngineLoop.Log, l => l.EndsWith("LoadLevel BattleResult"));
		Assert.False(ResultShare.BattleResult.IsWin);
	}

	[Fact]
	public void EveryEnemyOfARoundDefeatedBringsOnTheNextRoundAndOnlyTheLastWins()
	{
		BattleManager manager = Start(BattleParam.eBattleID.B1_SPB_01, 100000);
		// Slots 1 and 20 are the two rounds; after the first round is cleared, CurrentEnemySetID
		// moves on to 20.
		Assert.Equal(new[] { 1, 20, -1, -1 }, BattleParam.GetBattleParam.EnemySet);
		foreach (BattleMonster enemy in manager.EnemyList.Cast<BattleMonster>().ToList())
		{
			BattleDamage.LocateDamage(BattleDamage.eDamageSrc.PLAYER, DamageParam.eDamageID.PHYSICS_S, player(), enemy.ScreenPosition, 0f);
		}
		Run.Frames(40);
		Assert.Equal(20, BattleParam.GetBattleParam.CurrentEnemySetID);
		Assert.False(manager.IsSetBattleEndResult());
		Assert.All(manager.EnemyList.Cast<BattleMonster>(), e => Assert.False(e.IsDead));

		foreach (BattleMonster enemy in manager.EnemyList.Cast<BattleMonster>().ToList())
		{
			BattleDamage.LocateDamage(BattleDamage.eDamageSrc.PLAYER, DamageParam.eDamageID.PHYSICS_S, player(), enemy.ScreenPosition, 0f);
		}
		Run.Frames(40);
		Assert.True(manager.IsSetBattleEndResult());
		Assert.True(manager.Result.IsWin);
	}

	/// <summary>
	/// The player's own attack parameters, so each hit uses the attack that Start set.
	/// </summary>
	private static BattleObject.AttackParam player()
	{
		return BattlePlayer.GetBattlePlayer.AttackParam;
	}

	[Fact]
	public void TheTouchTellsDragsCirclesShakesAndTheMicrophoneABlow()
	{
		Start(null);
		BattlePlayer player = BattlePlayer.GetBattlePlayer;
		BattleTouch touch = player.BattleTouch;

		int f = EngineLoop.Frame + 1;
		// The touch starts 20 layout pixels above the player. Each move goes 10 pixels further
		// right along layout row 400, so the player ends 100 pixels to the right at (340, 400).
		Input.AddEvent(f, "down", player.ScreenPosition.x, 640 - player.ScreenPosition.y + 20);
		for (int i = 1; i <= 10; i++) Input.AddEvent(f + i, "move", player.ScreenPosition.x + 10 * i, 640 - 400);
		Run.Frames(11);
		Assert.Equal(BattleTouch.eTouchCommand.DRAG, touch.TouchCommand);
		Assert.Equal(new Vector2(340, 400), player.ScreenPosition);
		// Input row 240 is layout row 400, where the drag ended.
		Input.AddEvent(f + 11, "up", 340, 240);
		Run.Frames(2);

		f = EngineLoop.Frame + 1;
		// Seventeen points around a radius-100 circle centred on input point (700, 320). Each of
		// the 16 steps turns a sixteenth of a full turn, so i = 16 comes back to the start.
		for (int i = 0; i <= 16; i++)
		{
			float a = Mathf.PI * 2 * i / 16;
			Input.AddEvent(f + i, i == 0 ? "down" : "move", 700 + 100 * Mathf.Cos(a), 320 + 100 * Mathf.Sin(a));
		}
		Input.AddEvent(f + 17, "up", 700 + 100, 320);
		Run.Frames(18);
		Assert.Equal(BattleTouch.eTouchCommand.CIRCLE, touch.TouchCommand);

		f = EngineLoop.Frame + 1;
		Input.AddDeviceEvent(f, "shake");
		Input.AddDeviceEvent(f + 1, "shake");
		Input.AddDeviceEvent(f + 1, "blow");
		// Only frame f runs here: it holds one shake, with shaking not yet enabled, and no blow.
		// The second shake and the blow both come on the next frame, after IsEnableShake is set.
		Run.Frames(1);
		Assert.Equal(BattleTouch.eTouchCommand.NONE, touch.TouchCommand);
		Assert.False(BattleUtility.GetIsMicInput());
		touch.IsEnableShake = true;
		Run.Frames(1);
		Assert.Equal(BattleTouch.eTouchCommand.SHAKE, touch.TouchCommand);
		Assert.True(BattleUtility.GetIsMicInput());
	}
}
