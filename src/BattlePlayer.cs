using UnityEngine;

/// <summary>
/// The player on the battle field: HP, attack and defence from the player's data, moved by the
/// battle's touches: a tap on the ground walks there, a drag begun on the player carries it, a
/// slash hits the enemy it goes across (a slash across none misses).
/// </summary>
public class BattlePlayer : BattleObject
{
	//-Enum-------------------------------------------------------------------------------------
	public enum eDirID
	{
		FRONT,
		BACK,
	}

	private enum eAnimID
	{
		Idle	= 0,
		Walk	= 1,
		Attack	= 2,
		Damage	= 3,
		Dead	= 4,
	}

	//-Const------------------------------------------------------------------------------------
	private const float cThick = 40.0f;
	private const float cHeight = 120.0f;
	/// <summary>Walking speed in pixels a frame at ReviseMove 100.</summary>
	private const float cMoveSpeed = 6.0f;
	/// <summary>Defence counts as that much resistance in percent, up to this.</summary>
	private const int cResistMax = 90;
	private static readonly Vector2 cStartPosition = new Vector2(240.0f, 480.0f);

	//-Member-----------------------------------------------------------------------------------
	private static BattlePlayer sBattlePlayer;
	private Vector2 mMoveTarget;
	private bool mIsMove;

	public BattlePlayer() : base(eBattleObjectType.PLAYER)
	{
		sBattlePlayer = this;
		PlayerParam param = PlayerParam.GetPlayerParam;
		MaxHP = HP = ParameterUtility.GetNekuBaseHP(param.Neku.Partner, param.Neku.LevelNow);
		AttackParam = new AttackParam { Attack = ParameterUtility.GetNekuBattleBaseParam(true) };
		Defence = ParameterUtility.GetNekuBattleBaseParam(false);
		ReviseMove = 100;
		Thick = cThick;
		Height = cHeight;
		ScreenPosition = cStartPosition;
		Dir = eBattleObjectDir.RIGHT;
		BattleTouch = new BattleTouch();

		SpritePrefab.PrefabInfo info = BattleManager.GetBattleManager.BattlePrefab.FindSpritePrefab("Player");
		ObjectSprite = new AnimSprite(info.CreateSprite(Vector3.zero));
		NekuSprite = ObjectSprite;
		ObjectSprite.PlayAnimation((int)eAnimID.Idle);
		UpdateSprite();
	}

	public static BattlePlayer GetBattlePlayer
	{
		get { return sBattlePlayer; }
	}

	public BattleTouch BattleTouch { get; private set; }
	public AttackParam AttackParam { get; private set; }
	public int Defence { get; private set; }
	public AnimSprite NekuSprite { get; private set; }
	/// <summary>Move speed in percent; 100 is normal.</summary>
	public int ReviseMove { get; set; }

	//-Method-----------------------------------------------------------------------------------
	public int GetResist()
	{
		return Mathf.Clamp(Defence, 0, cResistMax);
	}

	public void SetLookDir(Vector2 inScreenPos)
	{
		Dir = inScreenPos.x < ScreenPosition.x ? eBattleObjectDir.LEFT : eBattleObjectDir.RIGHT;
	}

	protected override void ProcessRequest(eRequestType inRequest)
	{
		base.ProcessRequest(inRequest);
		if (inRequest == eRequestType.DAMAGE)
		{
			ObjectSprite.PlayAnimation((int)eAnimID.Damage, true);
		}
		else if (inRequest == eRequestType.DEAD)
		{
			ObjectSprite.PlayAnimation((int)eAnimID.Dead, true);
		}
	}

	/// <summary>
	/// The touch of this frame; a stunned player does not move.
	/// </summary>
	protected override void UpdateMove()
	{
		if (AilmentsStatus == eAilmentsType.Stun)
		{
			return;
		}
		BattleTouch touch = BattleTouch;
		if (touch.TouchCommand == BattleTouch.eTouchCommand.SLASH)
		{
			// At the enemy it went across, else in the middle of the stroke: a miss.
			BattleObject slash = touch.GetSlashObject(eBattleObjectType.ENEMY);
			Vector2 pos = slash != null ? slash.ScreenPosition : touch.TouchToScreenPos - touch.SlashVector / 2;
			SetLookDir(pos);
			ObjectSprite.PlayAnimation((int)eAnimID.Attack, true);
			BattleDamage.LocateDamage(BattleDamage.eDamageSrc.PLAYER, DamageParam.eDamageID.PHYSICS_S, AttackParam, pos, slash != null ? slash.ZOffset : 0.0f);
			mIsMove = false;
		}
		else if (touch.GetDragObject(eBattleObjectType.PLAYER) == this)
		{
			ScreenPosition = touch.TouchToScreenPos;
			mIsMove = false;
		}
		else if (touch.TouchCommand == BattleTouch.eTouchCommand.CLICK && touch.TouchTriggerObject == null)
		{
			mMoveTarget = touch.TouchToScreenPos;
			mIsMove = true;
			SetLookDir(mMoveTarget);
		}
		if (mIsMove)
		{
			Vector2 vec = mMoveTarget - ScreenPosition;
			float speed = cMoveSpeed * ReviseMove / 100.0f;
			if (vec.magnitude <= speed)
			{
				ScreenPosition = mMoveTarget;
				mIsMove = false;
			}
			else
			{
				ScreenPosition = ScreenPosition + vec.normalized * speed;
			}
			ObjectSprite.PlayAnimation((int)eAnimID.Walk);
		}
		else if (!ObjectSprite.IsAnimating() || ObjectSprite.CurAnimIndex == (int)eAnimID.Walk)
		{
			ObjectSprite.PlayAnimation((int)eAnimID.Idle);
		}
	}
}
