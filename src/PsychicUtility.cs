using UnityEngine;

/// <summary>
/// Helpers of the player's psychics: the held touch, their damage, catching an object (a psychic
/// of a higher priority takes it over; a caught object is held where the psychic puts it), the
/// throw of a caught object, the screen's edge and the slash's direction.
/// </summary>
public static class PsychicUtility
{
	//-Enum-------------------------------------------------------------------------------------
	/// <summary>Who holds a caught object, lowest first.</summary>
	public enum ePsychicCatchPriority
	{
		MIN,
		ELEMENTBIND,
		BLACKHOLL,
		PSYCHOKINESIS,
	}

	public enum ePsychicsSlashDir
	{
		Side,
		Upper,
	}

	//-Class------------------------------------------------------------------------------------
	/// <summary>
	/// An object thrown by a psychic: it flies along its vector, hitting what it meets once, until
	/// it leaves the screen or its time is up.
	/// </summary>
	private class ThrowTask : TaskBase
	{
		private const int cThrowFrame = 30;
		private PsychicsBase mPsychics;
		private BattleObject mObject;
		private ePsychicCatchPriority mPriority;
		private DamageParam.eDamageID mDamageID;
		private Vector2 mVector;

		public ThrowTask(PsychicsBase inPsychics, BattleObject inObject, ePsychicCatchPriority inPriority, DamageParam.eDamageID inDamageID, Vector2 inVector, float inGravity)
			: base("ThrowTask")
		{
			mPsychics = inPsychics;
			mObject = inObject;
			mPriority = inPriority;
			mDamageID = inDamageID;
			mVector = inVector;
			mObject.Gravity = inGravity;
			mObject.SetFlag(BattleObject.eFlag.THROW | BattleObject.eFlag.CLIP_OFF);
			State.Add(new StateFuncs.StateFuncBase("Throw", Func_Throw));
			State.SetState("Throw");
		}

		private void Func_Throw()
		{
			mObject.ScreenPosition += mVector * 60.0f * Time.deltaTime;
			if (State.Count >= cThrowFrame || IsCheckDisplayOut(mObject.DrawPosition, 0.0f)
				|| BattleDamage.eResult.HIT == BattleDamage.LocateDamage(BattleDamage.eDamageSrc.PLAYER, mDamageID, mPsychics.AttackParam, mObject.ScreenPosition, mObject.ZOffset))
			{
				RemoveTask();
			}
		}

		public override void UpdateTask()
		{
			State.Update();
		}

		public override void DoFinishTask()
		{
			mObject.DeleteFlag(BattleObject.eFlag.THROW | BattleObject.eFlag.CLIP_OFF);
			ReleaseCatchObject(mObject, mPriority);
		}
	}

	//-Method-----------------------------------------------------------------------------------
	/// <summary>
	/// The player's touch is held down where it is (not moving this frame), not in the badge slot.
	/// </summary>
	public static bool CheckTouchPush(BattlePlayer inPlayer)
	{
		return inPlayer.BattleTouch.IsPush;
	}

	/// <summary>
	/// The psychic's damage at a point of the screen as drawn.
	/// </summary>
	public static BattleDamage.eResult DamageDisplay(PsychicsBase inPsychics, DamageParam.eDamageID inID, Vector2 inDisplayPos)
	{
		return BattleDamage.LocateDamage(BattleDamage.eDamageSrc.PLAYER, inID, inPsychics.AttackParam, inDisplayPos, 0.0f);
	}

	/// <summary>
	/// The psychic's damage at a point of the field and a height.
	/// </summary>
	public static BattleDamage.eResult DamageLocate(PsychicsBase inPsychics, DamageParam.eDamageID inID, Vector2 inPos, float inZ)
	{
		return BattleDamage.LocateDamage(BattleDamage.eDamageSrc.PLAYER, inID, inPsychics.AttackParam, inPos, inZ);
	}

	/// <summary>
	/// The psychic's damage on one object, where it stands.
	/// </summary>
	public static void DamagePhysics(PsychicsBase inPsychics, BattleObject inObject, DamageParam.eDamageID inID)
	{
		BattleDamage.LocateDamage(BattleDamage.eDamageSrc.PLAYER, inID, inPsychics.AttackParam, inObject.ScreenPosition, inObject.ZOffset);
	}

	/// <summary>
	/// The object is caught at exactly this priority.
	/// </summary>
	public static bool IsCatchObject(BattleObject inObject, ePsychicCatchPriority inPriority)
	{
		return inObject.IsFlag(BattleObject.eFlag.CATCH) && inObject.PsychicCatchPriority == inPriority;
	}

	/// <summary>
	/// Catches a living object unless a psychic of a higher priority holds it; an enemy hears that
	/// it is caught (OnCatch) when it was not held yet.
	/// </summary>
	public static void SetCatchObject(BattleObject inObject, ePsychicCatchPriority inPriority)
	{
		if (inObject.IsDead || (inObject.IsFlag(BattleObject.eFlag.CATCH) && inObject.PsychicCatchPriority > inPriority))
		{
			return;
		}
		bool isCaught = inObject.IsFlag(BattleObject.eFlag.CATCH);
		inObject.SetFlag(BattleObject.eFlag.CATCH);
		inObject.PsychicCatchPriority = inPriority;
		if (!isCaught && MonsterOf(inObject) != null)
		{
			MonsterOf(inObject).OnCatch();
		}
	}

	/// <summary>
	/// Lets the object go if that priority holds it; an enemy hears that it is let go (OnThrow).
	/// </summary>
	public static void ReleaseCatchObject(BattleObject inObject, ePsychicCatchPriority inPriority)
	{
		if (IsCatchObject(inObject, inPriority))
		{
			inObject.DeleteFlag(BattleObject.eFlag.CATCH);
			inObject.PsychicCatchPriority = ePsychicCatchPriority.MIN;
			if (MonsterOf(inObject) != null)
			{
				MonsterOf(inObject).OnThrow();
			}
		}
	}

	/// <summary>
	/// The enemy code's monster of an object (null for the player, an obstacle or a plain enemy).
	/// </summary>
	private static elledex.Monster MonsterOf(BattleObject inObject)
	{
		BattleMonster monster = inObject as BattleMonster;
		return monster != null ? monster.Monster : null;
	}

	/// <summary>
	/// Catches the object and throws it along inVector (pixels a frame) with the upward speed
	/// inGravity: the first object it flies into takes inID.
	/// </summary>
	public static void ThrowCatchObject(PsychicsBase inPsychics, BattleObject inObject, ePsychicCatchPriority inPriority, DamageParam.eDamageID inID, Vector2 inVector, float inGravity)
	{
		SetCatchObject(inObject, inPriority);
		inPsychics.BattleManagerObject.PsychicsTaskManager.AddTask(new ThrowTask(inPsychics, inObject, inPriority, inID, inVector, inGravity));
	}

	/// <summary>
	/// The point is farther than inMargin outside the battle's screen.
	/// </summary>
	public static bool IsCheckDisplayOut(Vector2 inScreenPos, float inMargin)
	{
		Rect rect = BattleCamera.GetBattleCamera.CameraDrawRect;
		return inScreenPos.x < rect.xMin - inMargin || inScreenPos.x > rect.xMax + inMargin
			|| inScreenPos.y < rect.yMin - inMargin || inScreenPos.y > rect.yMax + inMargin;
	}

	/// <summary>
	/// The slash goes that way: Side within 45 degrees of level, Upper within 45 degrees of
	/// straight up (the screen's y runs down).
	/// </summary>
	public static bool IsSlashDir(Vector2 inSlashVector, ePsychicsSlashDir inDir)
	{
		float x = Mathf.Abs(inSlashVector.x);
		if (inDir == ePsychicsSlashDir.Side)
		{
			return x >= Mathf.Abs(inSlashVector.y);
		}
		return -inSlashVector.y > x;
	}
}
