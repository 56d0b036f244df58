using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The player on the battle field: HP, attack and defence from the player's data, moved by the
/// battle's touches: a tap on the ground walks there, a drag begun on the player carries it, a
/// slash hits the enemy it goes across (a slash across none misses). The psychics of its equipped
/// badges (PlayerParam's set badges) come first: the first not running whose badge has uses left
/// and whose gesture this frame's touch makes boots; a sword psychic then moves the player through
/// its attack (Psychics) until it ends.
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
		Pierce	= 5,
		Stab	= 6,
		Upper	= 7,
		Spin	= 8,
	}

	//-Class------------------------------------------------------------------------------------
	/// <summary>
	/// The command a psychic leaves for the player's sword move: 0 hold on, 1 success, 2 failed.
	/// </summary>
	public class PsychicsCommand
	{
		public const int cNone = -1;

		public PsychicsCommand()
		{
			Result = cNone;
		}

		public PsychicsBase Psychics { get; private set; }
		public int Result { get; private set; }

		public void EntryCommand(PsychicsBase inPsychics, BattlePlayer inPlayer, int inResult)
		{
			Psychics = inPsychics;
			Result = inResult;
		}

		public void ClearCommand()
		{
			Psychics = null;
			Result = cNone;
		}
	}

	//-Const------------------------------------------------------------------------------------
	private const float cThick = 40.0f;
	private const float cHeight = 120.0f;
	/// <summary>Walking speed in pixels a frame at ReviseMove 100.</summary>
	private const float cMoveSpeed = 6.0f;
	/// <summary>What a jump's upward speed loses a frame.</summary>
	private const float cGravityCof = 1.0f;
	/// <summary>Defence counts as that much resistance in percent, up to this.</summary>
	private const int cResistMax = 90;
	private static readonly Vector2 cStartPosition = new Vector2(240.0f, 480.0f);

	//-Member-----------------------------------------------------------------------------------
	private static BattlePlayer sBattlePlayer;
	private Vector2 mMoveTarget;
	private bool mIsMove;
	private List<BattleBadge> mBadgeList = new List<BattleBadge>();
	private List<int> mUseHandleList = new List<int>();
	private int mNextHandle;
	/// <summary>A spin of a sword move is going on.</summary>
	private bool mIsPhase;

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
		GravityCof = cGravityCof;
		ScreenPosition = cStartPosition;
		Dir = eBattleObjectDir.RIGHT;
		BattleTouch = new BattleTouch();
		CommandReserve = new PsychicsCommand();
		SwordEffectList = new List<SwordEffect>();

		SpritePrefab.PrefabInfo info = BattleManager.GetBattleManager.BattlePrefab.FindSpritePrefab("Player");
		ObjectSprite = new AnimSprite(info.CreateSprite(Vector3.zero));
		NekuSprite = ObjectSprite;
		ObjectSprite.PlayAnimation((int)eAnimID.Idle);
		UpdateSprite();

		foreach (PlayerParam.SetBadgeInfo badgeInfo in param.SetBadge.SetBadgeArray)
		{
			if (badgeInfo.ID != PlayerParam.cEmptyBadge)
			{
				mBadgeList.Add(new BattleBadge(badgeInfo));
			}
		}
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
	/// <summary>The sword psychic moving the player; null when none.</summary>
	public PsychicsBase Psychics { get; set; }
	public PsychicsCommand CommandReserve { get; private set; }
	public List<SwordEffect> SwordEffectList { get; private set; }
	/// <summary>Seconds in the sword move, and in its spin.</summary>
	public float StateFrame { get; private set; }
	public float PhaseTime { get; private set; }
	public List<BattleBadge> BadgeList
	{
		get { return mBadgeList; }
	}

	//-Method-----------------------------------------------------------------------------------
	public int GetResist()
	{
		return Mathf.Clamp(Defence, 0, cResistMax);
	}

	/// <summary>
	/// A handle for a psychic in use; a sword move lasts while its handle is held.
	/// </summary>
	public int SetUsePsychics()
	{
		mUseHandleList.Add(++mNextHandle);
		return mNextHandle;
	}

	public bool GetIsUsePsychics(int inHandle)
	{
		return mUseHandleList.Contains(inHandle);
	}

	public void UnSetUsePsychics(int inHandle)
	{
		mUseHandleList.Remove(inHandle);
	}

	/// <summary>
	/// Psychics stop when the player is hit, stunned or dead, or the battle is over.
	/// </summary>
	public bool GetIsCancelPsychics()
	{
		return IsDead || IsFlag(eFlag.DAMAGE) || AilmentsStatus == eAilmentsType.Stun || BattleManager.GetBattleManager.IsSetBattleEndResult();
	}

	/// <summary>
	/// The point inOffsetX ahead of the player, the way it faces.
	/// </summary>
	public Vector2 CalcAttackOffset(float inOffsetX)
	{
		return ScreenPosition + new Vector2(Dir == eBattleObjectDir.LEFT ? -inOffsetX : inOffsetX, 0.0f);
	}

	/// <summary>
	/// The shock wave of a sword dash.
	/// </summary>
	public void EntryDashEffect()
	{
		SwordBase sword = Psychics as SwordBase;
		if (sword != null)
		{
			SwordEffect.EntrySwordEffect(SwordEffect.eEffectType.ShockWaveSide, sword.GetEffectSprite());
		}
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
		foreach (BattleBadge badge in mBadgeList)
		{
			badge.UpdateBadge(this);
		}
		if (Psychics != null)
		{
			UpdatePsychics();
			return;
		}
		if (AilmentsStatus == eAilmentsType.Stun || BootPsychics())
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
			float z = slash != null ? slash.ZOffset : 0.0f;
			if (BattleDamage.LocateDamage(BattleDamage.eDamageSrc.PLAYER, DamageParam.eDamageID.PHYSICS_S, AttackParam, pos, z) == BattleDamage.eResult.MISS)
			{
				BattleCommonUI.GetBattleCommonUI.EntryPopMessage(PopMessageTask.eType.MISS, pos, z);
			}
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

	/// <summary>
	/// Boots the first psychic of the badges that is not running, whose badge has uses left and
	/// whose gesture the touch makes; a sword psychic starts its move.
	/// </summary>
	private bool BootPsychics()
	{
		foreach (BattleBadge badge in mBadgeList)
		{
			PsychicsBase psychics = badge.Psychics;
			if (psychics == null || badge.UseNow == 0 || psychics.IsAddTaskManager || !psychics.GetIsBootPsychic(false))
			{
				continue;
			}
			psychics.GetIsBootPsychic(true);
			psychics.BootInitPsychics();
			BattleManager.GetBattleManager.PsychicsTaskManager.AddTask(psychics);
			if (Psychics != null)
			{
				mIsMove = false;
				StartPsychics();
			}
			return true;
		}
		return false;
	}

	/// <summary>
	/// The start of a sword move: its animation and effect, a use of its badge; the spins wait
	/// for their command.
	/// </summary>
	private void StartPsychics()
	{
		StateFrame = 0.0f;
		PhaseTime = 0.0f;
		mIsPhase = false;
		SwordBase sword = (SwordBase)Psychics;
		switch (Psychics.PsychicAction)
		{
		case BattleBadge.eActionType.PSYCHICS_PIERCE:
			StartSwordMove(sword, eAnimID.Pierce, SwordEffect.eEffectType.Pierce);
			break;
		case BattleBadge.eActionType.PSYCHICS_STAB:
			StartSwordMove(sword, eAnimID.Stab, SwordEffect.eEffectType.Thrust);
			break;
		case BattleBadge.eActionType.PSYCHICS_UPPER:
			StartSwordMove(sword, eAnimID.Upper, SwordEffect.eEffectType.Upper);
			break;
		}
	}

	private void StartSwordMove(SwordBase inSword, eAnimID inAnim, SwordEffect.eEffectType inEffect)
	{
		ObjectSprite.PlayAnimation((int)inAnim, true);
		SwordEffect.EntrySwordEffect(inEffect, inSword.GetEffectSprite());
		inSword.ParentBadge.UseFlash();
		inSword.ParentBadge.UsePsychics();
	}

	/// <summary>
	/// One spin of a vortex saber.
	/// </summary>
	private void StartPhase(SwordBase inSword)
	{
		PhaseTime = 0.0f;
		mIsPhase = true;
		ObjectSprite.PlayAnimation((int)eAnimID.Spin, true);
		SwordEffect.EntrySwordEffect(SwordEffect.eEffectType.Spin, inSword.GetEffectSprite());
	}

	/// <summary>
	/// A frame of the sword move; it ends when the psychic says so, its handle is let go or it
	/// is cancelled.
	/// </summary>
	private void UpdatePsychics()
	{
		StateFrame += Time.deltaTime;
		PhaseTime += Time.deltaTime;
		SwordBase sword = (SwordBase)Psychics;
		bool isEnd = !GetIsUsePsychics(sword.PsychicsHandle) || GetIsCancelPsychics();
		if (!isEnd)
		{
			switch (sword.PsychicAction)
			{
			case BattleBadge.eActionType.PSYCHICS_PIERCE:
				((StrikeSpear)sword).UpdateMove();
				((StrikeSpear)sword).UpdateAttack();
				isEnd = sword.IsEndPsyschics();
				break;
			case BattleBadge.eActionType.PSYCHICS_STAB:
				sword.UpdateTargetCorrection(false);
				((ThrustLance)sword).UpdateAttack();
				isEnd = sword.IsEndPsyschics();
				break;
			case BattleBadge.eActionType.PSYCHICS_UPPER:
				((VolcanicUpper)sword).UpdateMove();
				((VolcanicUpper)sword).UpdateAttack();
				isEnd = sword.IsEndPsyschics();
				break;
			case BattleBadge.eActionType.PSYCHICS_SPIN:
				isEnd = UpdateSpin(sword, 1);
				break;
			case BattleBadge.eActionType.PSYCHICS_SPIRAL:
				isEnd = UpdateSpin(sword, 0);
				break;
			}
		}
		if (isEnd)
		{
			EndPsychics();
		}
	}

	/// <summary>
	/// The spins: a spin starts on the command inResult (a circle's success once, the shake or
	/// microphone's hold as long as it lasts, each a use of the badge); a failed circle ends it.
	/// </summary>
	private bool UpdateSpin(SwordBase inSword, int inResult)
	{
		if (mIsPhase)
		{
			if (inSword is VortexSaberCircle)
			{
				((VortexSaberCircle)inSword).UpdateAttack();
			}
			else
			{
				((VortexSaberMike)inSword).UpdateAttack();
			}
			if (!inSword.IsEndPsyschics())
			{
				return false;
			}
			mIsPhase = false;
			if (inResult == 1)
			{
				return true;
			}
		}
		if (CommandReserve.Psychics != inSword)
		{
			return false;
		}
		if (CommandReserve.Result == 2)
		{
			CommandReserve.ClearCommand();
			return true;
		}
		if (CommandReserve.Result == inResult)
		{
			if (inResult == 1)
			{
				CommandReserve.ClearCommand();
			}
			else
			{
				inSword.ParentBadge.UseFlash();
				inSword.ParentBadge.UsePsychics();
			}
			StartPhase(inSword);
		}
		return false;
	}

	private void EndPsychics()
	{
		UnSetUsePsychics(Psychics.PsychicsHandle);
		if (CommandReserve.Psychics == Psychics)
		{
			CommandReserve.ClearCommand();
		}
		if (CollisionInfo.IsSleep)
		{
			CollisionInfo.EnabelCollision();
		}
		Psychics = null;
		mIsPhase = false;
		ObjectSprite.PlayAnimation((int)eAnimID.Idle, true);
	}

	public override void ReleaseTexture()
	{
		foreach (BattleBadge badge in mBadgeList)
		{
			badge.ReleaseTexture();
		}
		base.ReleaseTexture();
	}
}
