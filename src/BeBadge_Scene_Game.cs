using UnityEngine;

/// <summary>
/// A round of the badge mini-game (scene Bay). MakeGameBuf_Single or MakeGameBuf_Multi sets up
/// the players (SceneGameBuf); BayBg then enters its own player, starts each player's task and
/// the scene task (mScene.SetGameTask), and runs mScene.GameMain once a frame before the players'
/// steps. The round ends when at most one badge is left on the floor, when this device's player
/// is out in single play, or after GAME_FRAME_MAX frames; each player's points go to
/// MiscParam.OtosuGame_BP, the win or lose plate shows, and then scene_no_change turns false.
/// </summary>
public class BeBadge_Scene_Game
{
	public const int GAME_FRAME_MAX = 60 * 60;
	/// <summary>
	/// The badges of each player in linked play, the same on every device (the link carries no
	/// decks).
	/// </summary>
	public static readonly int[] LINK_BADGES = { 229, TSK_Badge.BADGE_NONE };

	public class GameBuf
	{
		public TSK_Badge[]	BadgePlayer;
		public int			member_num;
		public SceneTask	scene;
	}

	public class SceneTask
	{
		/// <summary>
		/// The point of the floor in the middle of the screen: this device's badge, kept on the
		/// floor's rectangle.
		/// </summary>
		public Vector2						floorpos;
		public bool							scene_task_run;
		public bool							scene_no_change		= true;
		public TSK_Gameover.GAMEOVER_TYPE	result;

		private int				mFrame;
		private TSK_Gameover	mGameover;

		public void SetGameTask()
		{
			SceneGameBuf.scene = this;
			scene_task_run = true;
			scene_no_change = true;
			result = TSK_Gameover.GAMEOVER_TYPE.TYPE_WIN;
			mFrame = 0;
			mGameover = null;
		}

		public void GameMain()
		{
			if (!scene_task_run)
			{
				return;
			}
			TSK_Badge self = SceneGameBuf.BadgePlayer[0];
			int alive = 0;
			foreach (TSK_Badge badge in SceneGameBuf.BadgePlayer)
			{
				if (badge.isLocal)
				{
					self = badge;
				}
				if (badge.isAlive)
				{
					alive++;
				}
			}
			if (self.isAlive)
			{
				float left = (bebadge_mapdata.ORIGIN_X + 1) * TSK_Badge.PANEL_W;
				float top = bebadge_mapdata.ORIGIN_Y * TSK_Badge.PANEL_H;
				floorpos.x = Mathf.Clamp(self.pos.x, left, left + BayBg.GetMapWidth() * TSK_Badge.PANEL_W);
				floorpos.y = Mathf.Clamp(self.pos.y, top, top + BayBg.GetMapHeight() * TSK_Badge.PANEL_H);
			}

			if (mGameover == null)
			{
				mFrame++;
				if (mFrame >= GAME_FRAME_MAX || alive <= 1 || (!self.isLinked && !self.isAlive))
				{
					result = self.isAlive ? TSK_Gameover.GAMEOVER_TYPE.TYPE_WIN : TSK_Gameover.GAMEOVER_TYPE.TYPE_LOSE;
					MiscParam mp = MiscParam.GetMiscParam;
					for (int i = 0; i < mp.OtosuGame_BP.Length; i++)
					{
						mp.OtosuGame_BP[i] = (ushort)(i < SceneGameBuf.member_num ? Mathf.Min(UI_MiniGameResult.BP_MAX, SceneGameBuf.BadgePlayer[i].GetPoint()) : 0);
					}
					mGameover = new TSK_Gameover(result);
				}
			}
			else if (mGameover.Main())
			{
				scene_no_change = false;
			}
		}

		public void DelGameTask()
		{
			if (mGameover != null)
			{
				mGameover.Term();
				mGameover = null;
			}
			scene_task_run = false;
		}
	}

	public static GameBuf SceneGameBuf;

	public SceneTask mScene = new SceneTask();

	private BeBadge_SingleData mSingleData = new BeBadge_SingleData();

	/// <summary>
	/// Single play of a round: player 0 is this device's (entered by BayBg), the others are
	/// computer players with the round's badge and level.
	/// </summary>
	public void MakeGameBuf_Single(int stage)
	{
		NewGameBuf(mSingleData.SingleData[stage, 1]);
		for (int i = 1; i < SceneGameBuf.member_num; i++)
		{
			SceneGameBuf.BadgePlayer[i].Tsk_OtosuGame_badge_Entry(i, false, mSingleData.SingleData[stage, 0],
				new int[] { mSingleData.SingleData[stage, 2], TSK_Badge.BADGE_NONE }, false, mSingleData.SingleData[stage, 3]);
		}
	}

	/// <summary>
	/// Linked play: every player a person on one device of the link (this device's is
	/// TusinMenu_SelfPlayerNum), on the floor the host chose. In debug (no link) the other players
	/// are computer players.
	/// </summary>
	public void MakeGameBuf_Multi(bool debug)
	{
		MiscParam mp = MiscParam.GetMiscParam;
		NewGameBuf(mp.TusinMenu_Num_Player);
		for (int i = 0; i < SceneGameBuf.member_num; i++)
		{
			bool self = i == mp.TusinMenu_SelfPlayerNum;
			SceneGameBuf.BadgePlayer[i].Tsk_OtosuGame_badge_Entry(i, !debug || self, mp.TusinMenu_SelMap, LINK_BADGES, self, 1);
		}
	}

	private static void NewGameBuf(int members)
	{
		SceneGameBuf = new GameBuf();
		SceneGameBuf.member_num = members;
		SceneGameBuf.BadgePlayer = new TSK_Badge[members];
		for (int i = 0; i < members; i++)
		{
			SceneGameBuf.BadgePlayer[i] = new TSK_Badge();
		}
	}
}
