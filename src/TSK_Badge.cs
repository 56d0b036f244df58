using UnityEngine;

/// <summary>
/// One player of the badge mini-game (BeBadge_Scene_Game.SceneGameBuf.BadgePlayer[n]): a badge
/// on the panel floor of BayBg, in game units (PANEL_W x PANEL_H a panel, x right, y down; the
/// panel under a point is x / PANEL_W - 1, y / PANEL_H, as BayBg's entry and warp positions are
/// one panel right of their panel index). A flick (press, drag, release) launches it; it slides,
/// slows, knocks the other badges and bounces off obstacles; over a panel of floor type 0 it falls
/// and the player's next badge enters at the player's entry position, until the list ends (304).
/// A warp panel sends it on to its target panel. A human player's touches come from the linked
/// lockstep (GameKitControl.gettouch) in linked play, else from this device; a computer player
/// flicks at the nearest other badge when it has stopped.
/// </summary>
public class TSK_Badge
{
	public static int PANEL_W;
	public static int PANEL_H;

	public const int	BADGE_NONE		= 304;
	public const float	RADIUS			= 40.0f;
	public const float	FRICTION		= 0.96f;
	public const float	STOP_SPEED		= 0.3f;
	public const float	MAX_SPEED		= 48.0f;
	/// <summary>
	/// Speed per layout pixel of a flick.
	/// </summary>
	public const float	FLICK_POWER		= 0.25f;
	/// <summary>
	/// Points for each badge this player knocked off the floor, and for being on the floor at the
	/// end.
	/// </summary>
	public const int	KNOCK_BP		= 100;
	public const int	SURVIVE_BP		= 100;

	public PackedSprite	badgesprite;
	public int			player;
	public bool			isHuman;
	public bool			isLocal;
	public bool			isLinked;
	public int			cpuLevel;
	public int[]		badges;
	public int			badgeIndex;
	public Vector2		pos;
	public Vector2		vel;
	public bool			isAlive;
	/// <summary>
	/// The player whose badge last hit this one while it is still moving, -1 for none.
	/// </summary>
	public int			lastHit;
	public int			knockCount;

	private MGTouchControl	mTouch;
	private bool			mWasTouched;
	private Vector2			mFlickStart;
	private int				mCpuWait;
	private int				mPanelX;
	private int				mPanelY;

	/// <summary>
	/// Enters a player: its number (its entry position), whether a person plays it, the floor,
	/// its badges in play order (304 ends the list), whether it is this device's own player (the
	/// view follows it) and, for a computer player, its level (1 the slowest).
	/// </summary>
	public void Tsk_OtosuGame_badge_Entry(int iplayer, bool ihuman, int imapno, int[] ibadges, bool ilocal, int ilevel)
	{
		player = iplayer;
		isHuman = ihuman;
		isLocal = ilocal;
		isLinked = MiscParam.GetMiscParam.IS_TUSIN;
		cpuLevel = ilevel;
		badges = (int[])ibadges.Clone();
	}

	public void S_FuncInit()
	{
		badgeIndex = 0;
		knockCount = 0;
		isAlive = badges != null && badges.Length > 0 && badges[0] != BADGE_NONE;
		mTouch = new MGTouchControl();
		mWasTouched = false;
		mCpuWait = 0;
		badgesprite = PackedSprite.Instantiate(BayBg.badgePrefab);
		badgesprite.CalcCamera = CalcCamera.GetCamera;
		EnterBadge();
	}

	/// <summary>
	/// Puts the current badge on the player's entry panel, still.
	/// </summary>
	private void EnterBadge()
	{
		pos = PanelCentre(BayBg.GetEntryPos(player));
		vel = Vector2.zero;
		lastHit = -1;
		mPanelX = PanelX(pos);
		mPanelY = PanelY(pos);
		if (isAlive)
		{
			badgesprite.PlayAnim(BadgeParam.GetBadgeData(badges[badgeIndex]).NameID - 1);
		}
	}

	public static Vector2 PanelCentre(Vector2 ipanel)
	{
		return new Vector2(ipanel.x * PANEL_W + PANEL_W / 2, ipanel.y * PANEL_H + PANEL_H / 2);
	}

	public static int PanelX(Vector2 ipos)
	{
		return Mathf.FloorToInt(ipos.x / PANEL_W) - 1;
	}

	public static int PanelY(Vector2 ipos)
	{
		return Mathf.FloorToInt(ipos.y / PANEL_H);
	}

	public void S_FuncMain()
	{
		if (!isAlive)
		{
			return;
		}
		if (isHuman)
		{
			HumanInput();
		}
		else
		{
			CpuInput();
		}
		Move();
	}

	/// <summary>
	/// A flick: the drag from the press to the release, in layout pixels, launches the badge.
	/// </summary>
	private void HumanInput()
	{
		bool touched;
		Vector2 at;
		if (isLinked)
		{
			CommRaw.GameKitControl.TouchState ts = CommRaw.GameKitControl.gettouch(player);
			touched = ts.isTouched;
			at = new Vector2(ts.PosX, ts.PosY);
		}
		else
		{
			mTouch.Update();
			touched = mTouch.State != MGTouchControl.eState.IDLE;
			at = mTouch.Position;
		}
		if (touched && !mWasTouched)
		{
			mFlickStart = at;
		}
		else if (!touched && mWasTouched)
		{
			Launch((at - mFlickStart) * FLICK_POWER);
		}
		mWasTouched = touched;
	}

	/// <summary>
	/// A computer player waits until its badge has stopped, then for a while (shorter at higher
	/// levels), then flicks at the nearest other badge.
	/// </summary>
	private void CpuInput()
	{
		if (vel != Vector2.zero)
		{
			return;
		}
		mCpuWait++;
		if (mCpuWait < 120 / Mathf.Max(1, cpuLevel))
		{
			return;
		}
		mCpuWait = 0;
		TSK_Badge target = null;
		float best = float.MaxValue;
		foreach (TSK_Badge other in BeBadge_Scene_Game.SceneGameBuf.BadgePlayer)
		{
			if (other == this || !other.isAlive)
			{
				continue;
			}
			float d = (other.pos - pos).sqrMagnitude;
			if (d < best)
			{
				best = d;
				target = other;
			}
		}
		if (target != null)
		{
			Vector2 dir = target.pos - pos;
			Launch(dir.normalized * Mathf.Min(MAX_SPEED, 14.0f + 6.0f * cpuLevel + Random.Range(0, 8)));
		}
	}

	public void Launch(Vector2 ivel)
	{
		vel = ivel;
		if (vel.magnitude > MAX_SPEED)
		{
			vel = vel.normalized * MAX_SPEED;
		}
	}

	/// <summary>
	/// One frame of movement: slide and slow down, knock the badges of higher player numbers (each
	/// pair once a frame), bounce off obstacles, warp, fall.
	/// </summary>
	private void Move()
	{
		pos += vel;
		vel *= FRICTION;
		if (vel.magnitude < STOP_SPEED)
		{
			vel = Vector2.zero;
			lastHit = -1;
		}

		TSK_Badge[] players = BeBadge_Scene_Game.SceneGameBuf.BadgePlayer;
		for (int i = player + 1; i < BeBadge_Scene_Game.SceneGameBuf.member_num; i++)
		{
			if (players[i].isAlive)
			{
				Knock(players[i]);
			}
		}

		for (int i = 0; i < BayBg.GetObstacleNum(); i++)
		{
			Vector2 centre = BayBg.GetObstaclePos(i);
			float reach = RADIUS + BayBg.GetObstacleRadius(i);
			Vector2 d = pos - centre;
			if (d.sqrMagnitude < reach * reach && d != Vector2.zero)
			{
				Vector2 n = d.normalized;
				pos = centre + n * reach;
				float vn = Vector2.Dot(vel, n);
				if (vn < 0)
				{
					vel -= 2 * vn * n;
				}
			}
		}

		int px = PanelX(pos);
		int py = PanelY(pos);
		if (px != mPanelX || py != mPanelY)
		{
			mPanelX = px;
			mPanelY = py;
			Vector2 target = BayBg.GetWarpTargetPos(new Vector2(px, py));
			if (target.x >= 0)
			{
				pos = PanelCentre(target);
				mPanelX = PanelX(pos);
				mPanelY = PanelY(pos);
			}
		}

		if (BayBg.GetFloorType(mPanelX, mPanelY) == 0)
		{
			Fall();
		}
	}

	/// <summary>
	/// Two badges that touch push apart and swap the speeds along the line between them (equal
	/// badges, an elastic knock); each remembers the other as the last to hit it.
	/// </summary>
	public void Knock(TSK_Badge other)
	{
		Vector2 d = other.pos - pos;
		float dist = d.magnitude;
		if (dist >= RADIUS * 2 || dist == 0)
		{
			return;
		}
		Vector2 n = d / dist;
		float overlap = RADIUS * 2 - dist;
		pos -= n * (overlap / 2);
		other.pos += n * (overlap / 2);
		float approach = Vector2.Dot(vel - other.vel, n);
		if (approach > 0)
		{
			vel -= approach * n;
			other.vel += approach * n;
		}
		lastHit = other.player;
		other.lastHit = player;
	}

	/// <summary>
	/// The badge leaves the floor: the last badge to hit it scores, and the player's next badge
	/// enters, or the player is out.
	/// </summary>
	public void Fall()
	{
		if (lastHit >= 0 && lastHit != player)
		{
			BeBadge_Scene_Game.SceneGameBuf.BadgePlayer[lastHit].knockCount++;
		}
		badgeIndex++;
		isAlive = badgeIndex < badges.Length && badges[badgeIndex] != BADGE_NONE;
		EnterBadge();
	}

	public void S_FuncDraw()
	{
		if (!isAlive)
		{
			badgesprite.Hide(true);
			return;
		}
		Vector2 floorpos = BeBadge_Scene_Game.SceneGameBuf.scene.floorpos;
		badgesprite.transform.position = BayBg.calcoffset(new Vector3(pos.x - floorpos.x, pos.y - floorpos.y, 15.0f - player * 0.01f));
		badgesprite.Hide(false);
	}

	public void S_FuncTerm()
	{
	}

	/// <summary>
	/// The points of the round: the knocks, and the bonus for a badge still on the floor.
	/// </summary>
	public int GetPoint()
	{
		return knockCount * KNOCK_BP + (isAlive ? SURVIVE_BP : 0);
	}
}
