using UnityEngine;

/// <summary>
/// A badge the player has equipped, in battle: its psychic (made here from the badge's
/// PsychicsID), its attack, its gauge of uses (none for gauge type 0 and PAIR) and the reboot
/// after the gauge runs out, and the flash of its sprite when its psychic works.
/// </summary>
public class BattleBadge
{
	//-Enum-------------------------------------------------------------------------------------
	/// <summary>
	/// What the player does while the psychic works: FLOAT its own tasks, the others a sword move
	/// of the player's.
	/// </summary>
	public enum eActionType
	{
		PSYCHICS_FLOAT,
		PSYCHICS_PIERCE,
		PSYCHICS_SPIN,
		PSYCHICS_SPIRAL,
		PSYCHICS_STAB,
		PSYCHICS_UPPER,
	}

	//-Const------------------------------------------------------------------------------------
	/// <summary>Frames the badge's sprite flashes when its psychic works.</summary>
	private const int cFlashFrame = 8;
	/// <summary>Where the flash shows over the player's foot.</summary>
	private const float cFlashHeight = 160.0f;

	//-Member-----------------------------------------------------------------------------------
	private bool mIsGauge;
	private int mGaugeMax;
	private int mReBootFrame;
	private int mReBootCount;
	private int mFlashCount;
	private AnimSprite mBadgeSprite;

	public BattleBadge(PlayerParam.SetBadgeInfo inInfo)
	{
		ID = inInfo.ID;
		int level = Mathf.Max(inInfo.Level, 1) - 1;
		BadgeParam.BadgeData data = BadgeParam.GetBadgeData(ID);
		Param = new BadgeParam { PsychicsID = (BadgeParam.ePsychicsType)data.PsychicsID, PsychicsRank = (BadgeParam.ePsychicsRank)data.PsychicsRank };
		Attack = data.AttackBase + data.AttackAdd * level;
		mIsGauge = data.GaugeType != 0 && data.GaugeType != BadgeParam.eBadgeGaugeType.PAIR;
		mGaugeMax = mIsGauge ? Mathf.Max(data.GaugeBase + data.GaugeAdd * level, 1) : 1;
		mReBootFrame = data.ReBootBase + data.ReBootAdd * level;
		UseNow = mGaugeMax;
		Psychics = CreatePsychics(this);
	}

	public int ID { get; private set; }
	public BadgeParam Param { get; private set; }
	public int Attack { get; private set; }
	/// <summary>Uses left; 0 while the badge reboots.</summary>
	public int UseNow { get; private set; }
	/// <summary>Its psychic; null for a psychic not in the battle.</summary>
	public PsychicsBase Psychics { get; private set; }

	//-Method-----------------------------------------------------------------------------------
	/// <summary>
	/// The psychic of a badge, by its PsychicsID.
	/// </summary>
	public static PsychicsBase CreatePsychics(BattleBadge inBadge)
	{
		switch (inBadge.Param.PsychicsID)
		{
		case BadgeParam.ePsychicsType.FIREWORKS_P:		return new Explosion(inBadge);
		case BadgeParam.ePsychicsType.PSYCHOBOMB_T:		return new TimeBomb(inBadge);
		case BadgeParam.ePsychicsType.ICEBIND_P:		return new Freeze(inBadge);
		case BadgeParam.ePsychicsType.ROCKBIND_T:		return new RockBind(inBadge);
		case BadgeParam.ePsychicsType.BLACKHOLE_C:		return new BlackHole(inBadge);
		case BadgeParam.ePsychicsType.SWEEPER_P:		return new Sweeper(inBadge);
		case BadgeParam.ePsychicsType.OBSBOMB_P:		return new PressurizeMine(inBadge);
		case BadgeParam.ePsychicsType.STRIKESPEAR_S:	return new StrikeSpear(inBadge);
		case BadgeParam.ePsychicsType.THRUSTLANCE_T:	return new ThrustLance(inBadge);
		case BadgeParam.ePsychicsType.VOLCANICUPPER_S:	return new VolcanicUpper(inBadge);
		case BadgeParam.ePsychicsType.VORTEXSABER_C:	return new VortexSaberCircle(inBadge);
		case BadgeParam.ePsychicsType.VORTEXSABER_M:	return new VortexSaberMike(inBadge);
		case BadgeParam.ePsychicsType.FIREBARRIER_T:	return new BarrierBase.PsychicsBarrier(inBadge, BarrierBase.eBarrierType.Fire);
		case BadgeParam.ePsychicsType.WATERBARRIER_T:	return new BarrierBase.PsychicsBarrier(inBadge, BarrierBase.eBarrierType.Water);
		case BadgeParam.ePsychicsType.DARKBARRIER_T:	return new BarrierBase.PsychicsBarrier(inBadge, BarrierBase.eBarrierType.Dark);
		}
		return null;
	}

	/// <summary>
	/// The badge's sprite, made from its psychic's prefab; hidden until it flashes.
	/// </summary>
	public void CreateBadgeSprite(SpritePrefab.PrefabInfo inPrefabInfo)
	{
		mBadgeSprite = new AnimSprite(inPrefabInfo.CreateSprite(Vector3.zero));
		mBadgeSprite.Hide(true);
	}

	/// <summary>
	/// The badge's sprite flashes over the player.
	/// </summary>
	public void UseFlash()
	{
		mFlashCount = cFlashFrame;
		if (mBadgeSprite != null)
		{
			mBadgeSprite.SetShow(true);
			mBadgeSprite.PlayAnimation(0, true);
		}
	}

	/// <summary>
	/// One use of the gauge; at the last the badge reboots.
	/// </summary>
	public void UsePsychics()
	{
		if (!mIsGauge || UseNow == 0)
		{
			return;
		}
		if (--UseNow == 0)
		{
			mReBootCount = Mathf.Max(mReBootFrame, 1);
		}
	}

	/// <summary>
	/// One frame: the reboot counts down to a full gauge, the flash follows the player.
	/// </summary>
	public void UpdateBadge(BattlePlayer inPlayer)
	{
		if (mReBootCount > 0 && --mReBootCount == 0)
		{
			UseNow = mGaugeMax;
		}
		if (mBadgeSprite == null || mFlashCount == 0)
		{
			return;
		}
		Vector2 pos = inPlayer.DrawPosition - BattleCamera.GetBattleCamera.CameraOffset;
		pos.y -= cFlashHeight;
		mBadgeSprite.Position = CalcCamera.ScreenToGlobal(pos, inPlayer.Priority - 0.001f);
		if (--mFlashCount == 0)
		{
			mBadgeSprite.Hide(true);
		}
	}

	public void ReleaseTexture()
	{
		if (Psychics != null)
		{
			Psychics.ReleaseTexture();
		}
		if (mBadgeSprite != null)
		{
			mBadgeSprite.DeleteSprite();
			mBadgeSprite = null;
		}
	}
}
