using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class EnemyTests
{
	private const int cReady = 62;

	// New player data in a new home; the enemy sets of the rounds loaded and run to the fight.
	private static BattleManager Start(params int[] inEnemySet)
	{
		string home = Path.Combine(Path.GetTempPath(), "game-enemy-" + Path.GetRandomFileName());
		Directory.CreateDirectory(Path.Combine(home, "Documents"));
		Application.Home = home;
		Global.SetPlayerParam(new PlayerParam());
		Global.SetFieldParam(new FieldParam());
		Global.SetMiscParam(new MiscParam());
		BattleParam.ClearBattleFlag();
		ResultShare.BattleResult = null;
		BattleParam.GetBattleParam.EnemySet = inEnemySet.Concat(new[] { -1, -1, -1 }).Take(4).ToArray();
		Run.Boot("Battle");
		Run.Frames(cReady);
		return BattleManager.GetBattleManager;
	}

	// A drag from one layout point (y down) to another, let go, then frames.
	private static void Drag(Vector2 from, Vector2 to, int inAfter)
	{
		int f = EngineLoop.Frame + 1;
		Input.AddEvent(f, "down", from.x, 640 - from.y);
		for (int i = 1; i <= 4; i++) Input.AddEvent(f + i, "move", from.x + (to.x - from.x) * i / 4, 640 - (from.y + (to.y - from.y) * i / 4));
		Input.AddEvent(f + 5, "up", to.x, 640 - to.y);
		Run.Frames(6 + inAfter);
	}

	private static int Plays(string inLabel)
	{
		return EngineLoop.Log.Count(l => l.EndsWith("plays " + inLabel));
	}

	[Fact]
	public void TheGreenBallAppearsJumpsAtThePlayerClingsSlowsItIsShakenOffHurtAndDies()
	{
		BattleManager manager = Start(0);
		BattleMonster enemy = Assert.Single(manager.EnemyList.Cast<BattleMonster>());
		Assert.IsType<elledex.ENM000>(enemy.Monster);
		BattlePlayer player = BattlePlayer.GetBattlePlayer;

		// The player is carried beside it: it swells, jumps, clings and circles, and slows the player.
		// (Its jumps are random: a jump that falls short sends it back to wandering.)
		Drag(new Vector2(240, 460), new Vector2(540, 320), 60);
		for (int i = 0; i < 60 && player.ReviseMove == 100; i++) Run.Frames(50);
		Run.Frames(100);
		Assert.True(Plays("SE_otama_redeye") >= 1);
		Assert.True(Plays("SE_otama_rollingaround") >= 2);
		Assert.Equal(90, player.ReviseMove);

		// Blowing into the microphone shakes it off (20 % a frame): the player's speed comes back.
		for (int i = 0; i < 60 && player.ReviseMove != 100; i++)
		{
			Input.AddEvent(EngineLoop.Frame + 1, "blow", 0, 0);
			Run.Frames(1);
		}
		Assert.Equal(100, player.ReviseMove);

		// Hurt on its last HP point while it wanders: its damage, then its death and the noise.
		Run.Frames(2);
		enemy.HP = 1;
		for (int i = 0; i < 5 && !enemy.IsDead; i++)
		{
			int f = EngineLoop.Frame + 1;
			Vector2 at = enemy.ScreenPosition;
			Input.AddEvent(f, "down", at.x - 80, 640 - at.y + 20);
			for (int j = 1; j <= 4; j++) Input.AddEvent(f + j, "move", at.x - 80 + 40 * j, 640 - at.y + 20);
			Input.AddEvent(f + 5, "up", at.x + 80, 640 - at.y + 20);
			Run.Frames(10);
		}
		Assert.True(enemy.IsDead);
		Run.Frames(5);
		Assert.Equal(1, Plays("SE_otama_voc_dying"));
		Run.Frames(200);
		Assert.True(enemy.IsLeave);
		Assert.Contains(EngineLoop.Log, l => l.EndsWith("LoadLevel BattleResult"));
		Assert.True(ResultShare.BattleResult.IsWin);
		Assert.Equal(10, ResultShare.BattleResult.ResultExp);
	}

	[Fact]
	public void VersionAHurtsThePlayerDirectlyWhileItCircles()
	{
		BattleManager manager = Start(40);
		BattleMonster[] enemies = manager.EnemyList.Cast<BattleMonster>().ToArray();
		Assert.Equal(2, enemies.Length);
		BattlePlayer player = BattlePlayer.GetBattlePlayer;
		int hp = player.HP;

		Drag(new Vector2(240, 460), new Vector2(560, 330), 60);
		for (int i = 0; i < 60 && player.ReviseMove == 100; i++) Run.Frames(50);
		Run.Frames(400);
		Assert.True(Plays("SE_otama_rollingaround") >= 1);
		Assert.True(player.HP < hp);
		Assert.True(manager.Result.ResultDamage > 0);
	}
}
