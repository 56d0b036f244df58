using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// An object on the battle field (the player, an enemy): its place on the field in screen pixels
/// of the 960x640 layout (y down; ScreenPosition is the foot on the ground, ZOffset the height
/// above it), HP, flags, requests sent to it (handled at its next update), status ailments, and
/// its sprite.
/// </summary>
public class BattleObject
{
	//-Enum-------------------------------------------------------------------------------------
	public enum eBattleObjectType
	{
		ENEMY,
		OBSTACLE,
		PLAYER,
	}

	public enum eBattleObjectDir
	{
		LEFT,
		RIGHT,
	}

	[System.Flags]
	public enum eFlag
	{
		TOUCH			= 1 << 0,
		DAMAGE			= 1 << 1,
		DEAD			= 1 << 2,
		GUARD			= 1 << 3,
		IGNORE			= 1 << 4,
		TARGET_OFF		= 1 << 5,
		DODGE			= 1 << 6,
		CATCH			= 1 << 7,
		THROW			= 1 << 8,
		DMG_FLASH		= 1 << 9,
		DMG_FATAL		= 1 << 10,
		DMG_BLOW		= 1 << 11,
		ATK_THROW		= 1 << 12,
		ATK_FAIL		= 1 << 13,
		SURE_BLOW		= 1 << 14,
		WAIT_DOLL		= 1 << 15,
		NEKUIGNORE		= 1 << 16,
		PARTNERIGNORE	= 1 << 17,
		GAUGE_BS		= 1 << 18,
		CLIP_OFF		= 1 << 19,
		HITEFF_OFF		= 1 << 20,
		HITBACK_OFF		= 1 << 21,
		SHADOW_OFF		= 1 << 22,
		ACCEPT_ONEHIT	= 1 << 23,
	}

	public enum eAilmentsType
	{
		None,
		Stun,
		AtkDown,
		DefDown,
	}

	public enum eRequestType
	{
		DAMAGE,
		DEAD,
		SPECIAL,
	}

	//-Class------------------------------------------------------------------------------------
	/// <summary>
	/// What an attack carries: the attack value of its attacker, raised and lowered by its
	/// status, the size of its hit (ReSizeAttack: half width and half height), whether it also hits
	/// an object passing through the field's edge (IsLossRessObject) and is a finishing hit with an
	/// aura (IsAttackAura).
	/// </summary>
	public class AttackParam
	{
		public int Attack;
		public int AttackUp;
		public int AttackDown;
		public bool IsLossRessObject;
		public Vector3 ReSizeAttack;
		public bool IsAttackAura;
	}

	/// <summary>
	/// Whether it can be hit: asleep, no attack reaches it.
	/// </summary>
	public class Collision
	{
		public bool IsSleep { get; private set; }

		public void DisableCollision()
		{
			IsSleep = true;
		}

		public void EnabelCollision()
		{
			IsSleep = false;
		}
	}

	//-Const------------------------------------------------------------------------------------
	/// <summary>Frames a status ailment lasts.</summary>
	public const int cAilmentsFrame = 180;
	/// <summary>Frames the damage flash lasts.</summary>
	public const int cDamageFrame = 20;
	/// <summary>Draw priority (z) at the top of the screen; lower objects are drawn nearer.</summary>
	private const float cPriorityTop = 50.0f;
	private const float cPriorityPerPixel = 0.005f;

	//-Member-----------------------------------------------------------------------------------
	private eFlag mFlag;
	private List<eRequestType> mRequestList = new List<eRequestType>();
	private int mAilmentsFrame;
	private int mDamageFrame;

	public BattleObject(eBattleObjectType inType)
	{
		Type = inType;
		CollisionInfo = new Collision();
	}

	public eBattleObjectType Type { get; private set; }
	public Vector2 ScreenPosition { get; set; }
	public float ZOffset { get; set; }
	public eBattleObjectDir Dir { get; set; }
	public float Thick { get; protected set; }
	public float Height { get; protected set; }
	/// <summary>Falling speed in pixels a frame (below 0 it rises); GravityCof adds to it each frame.</summary>
	public float Gravity { get; set; }
	public float GravityCof { get; set; }
	public int HP { get; set; }
	public int MaxHP { get; set; }
	public eAilmentsType AilmentsStatus { get; private set; }
	public AnimSprite ObjectSprite { get; protected set; }
	/// <summary>Which psychic holds it while CATCH is set.</summary>
	public PsychicUtility.ePsychicCatchPriority PsychicCatchPriority { get; set; }
	public Collision CollisionInfo { get; private set; }

	/// <summary>Where its sprite stands: the foot lifted by its height above the ground.</summary>
	public Vector2 DrawPosition
	{
		get { return new Vector2(ScreenPosition.x, ScreenPosition.y - ZOffset); }
	}

	/// <summary>Where pop-ups over it start, from its foot.</summary>
	public Vector2 MarkOffset
	{
		get { return new Vector2(0f, -Height); }
	}

	public float Priority
	{
		get { return CalcDrawPriority(ScreenPosition); }
	}

	public bool IsDead
	{
		get { return IsFlag(eFlag.DEAD); }
	}

	//-Method-----------------------------------------------------------------------------------
	public static float CalcDrawPriority(Vector2 inScreenPos)
	{
		return cPriorityTop - inScreenPos.y * cPriorityPerPixel;
	}

	/// <summary>
	/// The speed (rising: below 0) that lands a jump after inFrames frames under inGravityCof.
	/// </summary>
	public static float SetCountGravity(int inFrames, float inGravityCof)
	{
		return -inGravityCof * inFrames / 2.0f;
	}

	public bool IsFlag(eFlag inFlag)
	{
		return (mFlag & inFlag) != 0;
	}

	public void SetFlag(eFlag inFlag)
	{
		mFlag |= inFlag;
	}

	public void DeleteFlag(eFlag inFlag)
	{
		mFlag &= ~inFlag;
	}

	public void SetRequest(eRequestType inRequest)
	{
		mRequestList.Add(inRequest);
	}

	/// <summary>
	/// Whether a point of the screen touches it: within its thickness to each side of its sprite,
	/// from its foot up to its height.
	/// </summary>
	public bool IsHitPosition(Vector2 inPos)
	{
		return IsHitPosition(inPos, Vector2.zero);
	}

	/// <summary>
	/// Whether an area of the screen (a point and its half size) touches it.
	/// </summary>
	public bool IsHitPosition(Vector2 inPos, Vector2 inHalfSize)
	{
		Vector2 draw = DrawPosition;
		return Mathf.Abs(inPos.x - draw.x) <= Thick + inHalfSize.x && inPos.y - inHalfSize.y <= draw.y + Thick / 2 && inPos.y + inHalfSize.y >= draw.y - Height;
	}

	/// <summary>
	/// Takes damage: HP goes down to 0 at least, the damage flash starts, and at 0 it dies.
	/// </summary>
	public void ReceiveDamage(int inDamage)
	{
		HP = Mathf.Max(HP - inDamage, 0);
		if (IsFlag(eFlag.GAUGE_BS))
		{
			// On the boss gauge: the bosses share its HP.
			BattleParam param = BattleParam.GetBattleParam;
			param.BossNowHP = Mathf.Max(param.BossNowHP - inDamage, 0);
			HP = param.BossNowHP;
		}
		SetRequest(HP == 0 ? eRequestType.DEAD : eRequestType.DAMAGE);
	}

	/// <summary>
	/// Gives a status ailment; false if one is already on.
	/// </summary>
	public bool SetAilments(eAilmentsType inType)
	{
		if (AilmentsStatus != eAilmentsType.None)
		{
			return false;
		}
		AilmentsStatus = inType;
		mAilmentsFrame = cAilmentsFrame;
		return true;
	}

	public void ClearStatusAilments()
	{
		AilmentsStatus = eAilmentsType.None;
		mAilmentsFrame = 0;
	}

	/// <summary>
	/// One frame: the requests sent since the last one, the ailment and damage timers, the jump,
	/// the field's edges, then the sprite.
	/// </summary>
	public void UpdateObject()
	{
		List<eRequestType> requests = new List<eRequestType>(mRequestList);
		mRequestList.Clear();
		foreach (eRequestType request in requests)
		{
			ProcessRequest(request);
		}
		if (mAilmentsFrame > 0 && --mAilmentsFrame == 0)
		{
			ClearStatusAilments();
		}
		if (mDamageFrame > 0 && --mDamageFrame == 0)
		{
			DeleteFlag(eFlag.DAMAGE | eFlag.DMG_FLASH);
		}
		if (!IsDead)
		{
			UpdateMove();
		}
		else
		{
			UpdateDead();
		}
		UpdatePhysics();
		UpdateSprite();
	}

	protected virtual void ProcessRequest(eRequestType inRequest)
	{
		switch (inRequest)
		{
		case eRequestType.DAMAGE:
			SetFlag(eFlag.DAMAGE | eFlag.DMG_FLASH);
			mDamageFrame = cDamageFrame;
			break;
		case eRequestType.DEAD:
			SetDead();
			break;
		}
	}

	protected virtual void UpdateMove()
	{
	}

	/// <summary>
	/// Dies, once: the DEAD flag, then what its kind does at its death.
	/// </summary>
	public void SetDead()
	{
		if (!IsDead)
		{
			SetFlag(eFlag.DEAD);
			DoDead();
		}
	}

	protected virtual void DoDead()
	{
	}

	protected virtual void UpdateDead()
	{
	}

	/// <summary>
	/// The jump under gravity, and the field's edges unless CLIP_OFF.
	/// </summary>
	public void UpdatePhysics()
	{
		if (ZOffset > 0f || Gravity < 0f)
		{
			ZOffset -= Gravity;
			Gravity += GravityCof;
			if (ZOffset <= 0f)
			{
				ZOffset = 0f;
				Gravity = 0f;
			}
		}
		if (!IsFlag(eFlag.CLIP_OFF))
		{
			ScreenPosition = BattleField.GetBattleField.ClipObjectPosition(ScreenPosition, new Vector2(Thick, 0f));
		}
	}

	protected void UpdateSprite()
	{
		if (ObjectSprite == null)
		{
			return;
		}
		Vector2 pos = DrawPosition - BattleCamera.GetBattleCamera.CameraOffset;
		ObjectSprite.Position = CalcCamera.ScreenToGlobal(pos, Priority);
	}

	public virtual void ReleaseTexture()
	{
		if (ObjectSprite != null)
		{
			ObjectSprite.DeleteSprite();
			ObjectSprite = null;
		}
	}
}
