using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The battle's touch input, read once a frame from the engine's touches (screen pixels of the
/// 960x640 layout, y down): a tap (CLICK), a drag (DRAG, while held), a fast stroke let go
/// (SLASH), a stroke that turns a full circle (CIRCLE), and a shake of the device (SHAKE, while
/// IsEnableShake). A touch that begins in the badge slot is left to the slot (the partner's
/// special attack).
/// </summary>
public class BattleTouch
{
	//-Enum-------------------------------------------------------------------------------------
	public enum eTouchCommand
	{
		NONE,
		CLICK,
		DRAG,
		SLASH,
		CIRCLE,
		SHAKE,
	}

	//-Const------------------------------------------------------------------------------------
	/// <summary>A touch that moves no farther than this from where it began is a tap.</summary>
	private const float cDragLength = 16.0f;
	/// <summary>A tap is let go within this many frames.</summary>
	private const int cClickFrame = 20;
	/// <summary>A slash covers this length in its last cSlashFrame frames.</summary>
	private const float cSlashLength = 96.0f;
	private const int cSlashFrame = 6;
	/// <summary>A circle turns this far in degrees.</summary>
	private const float cCircleAngle = 330.0f;
	/// <summary>A shake: the device's acceleration, in g.</summary>
	private const float cShakeAcceleration = 2.0f;

	//-Member-----------------------------------------------------------------------------------
	private bool mIsTouch;
	private bool mIsIgnore;
	private int mTouchFrame;
	private Vector2 mStartPos;
	private bool mIsDrag;
	private List<Vector2> mTrail = new List<Vector2>();

	public eTouchCommand TouchCommand { get; private set; }
	public Vector2 TouchToScreenPos { get; private set; }
	/// <summary>The object under the touch where it began.</summary>
	public BattleObject TouchTriggerObject { get; private set; }
	/// <summary>The object under the touch now.</summary>
	public BattleObject TouchCurrentObject { get; private set; }
	public Vector2 SlashVector { get; private set; }
	public bool IsEnableShake { get; set; }

	/// <summary>A touch is down (not one left to the badge slot).</summary>
	public bool IsTouch
	{
		get { return mIsTouch; }
	}

	/// <summary>The touch is down and has not moved this frame.</summary>
	public bool IsPush { get; private set; }

	//-Method-----------------------------------------------------------------------------------
	/// <summary>
	/// Reads this frame's touch. A command lasts the frame it is made in (DRAG: while held).
	/// </summary>
	public void UpdateTouch()
	{
		TouchCommand = eTouchCommand.NONE;
		IsPush = false;
		if (IsEnableShake && Input.acceleration.magnitude >= cShakeAcceleration)
		{
			TouchCommand = eTouchCommand.SHAKE;
		}
		if (Input.touchCount == 0)
		{
			mIsTouch = false;
			mIsIgnore = false;
			return;
		}
		Touch touch = Input.GetTouch(0);
		if (touch.phase == TouchPhase.Began)
		{
			mIsIgnore = BadgeSlotUI.IsBadgeSlotScope(touch);
			if (mIsIgnore)
			{
				BattleManager.GetBattleManager.SlotUI.TouchSlot();
			}
			mIsTouch = !mIsIgnore;
			mIsDrag = false;
			mTouchFrame = 0;
			mTrail.Clear();
			mStartPos = CalcCamera.TouchToScreen(touch.position);
			TouchTriggerObject = FindObject(mStartPos);
		}
		if (mIsIgnore || !mIsTouch)
		{
			return;
		}
		TouchToScreenPos = CalcCamera.TouchToScreen(touch.position);
		TouchCurrentObject = FindObject(TouchToScreenPos);
		mTrail.Add(TouchToScreenPos);
		mTouchFrame++;
		if ((TouchToScreenPos - mStartPos).magnitude > cDragLength)
		{
			mIsDrag = true;
		}
		bool isEnd = touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled;
		if (isEnd)
		{
			mIsTouch = false;
			if (!mIsDrag)
			{
				if (mTouchFrame <= cClickFrame)
				{
					TouchCommand = eTouchCommand.CLICK;
				}
			}
			else if (IsCircle())
			{
				TouchCommand = eTouchCommand.CIRCLE;
			}
			else
			{
				Vector2 from = mTrail[Mathf.Max(mTrail.Count - 1 - cSlashFrame, 0)];
				if ((TouchToScreenPos - from).magnitude >= cSlashLength)
				{
					SlashVector = TouchToScreenPos - from;
					TouchCommand = eTouchCommand.SLASH;
				}
			}
		}
		else
		{
			IsPush = touch.phase != TouchPhase.Moved;
			if (mIsDrag)
			{
				TouchCommand = eTouchCommand.DRAG;
			}
		}
	}

	/// <summary>
	/// Drops the touch: no command until the next touch begins.
	/// </summary>
	public void ClearTouch()
	{
		TouchCommand = eTouchCommand.NONE;
		mIsTouch = false;
	}

	/// <summary>
	/// The stroke's direction turns through a full circle.
	/// </summary>
	private bool IsCircle()
	{
		float turn = 0.0f;
		Vector2 last = Vector2.zero;
		for (int i = 1; i < mTrail.Count; i++)
		{
			Vector2 vec = mTrail[i] - mTrail[i - 1];
			if (vec.magnitude < 1.0f)
			{
				continue;
			}
			if (last != Vector2.zero)
			{
				float angle = Mathf.Atan2(last.x * vec.y - last.y * vec.x, last.x * vec.x + last.y * vec.y) * Mathf.Rad2Deg;
				turn += angle;
			}
			last = vec;
		}
		return Mathf.Abs(turn) >= cCircleAngle;
	}

	/// <summary>
	/// The object at a point of the screen: a living enemy first, then an obstacle, then the player.
	/// </summary>
	private static BattleObject FindObject(Vector2 inPos)
	{
		BattleManager manager = BattleManager.GetBattleManager;
		foreach (BattleMonster monster in manager.EnemyList)
		{
			if (!monster.IsDead && monster.IsHitPosition(inPos))
			{
				return monster;
			}
		}
		foreach (BattleObs obs in manager.ObstacleList)
		{
			if (obs.IsHitPosition(inPos))
			{
				return obs;
			}
		}
		BattlePlayer player = BattlePlayer.GetBattlePlayer;
		if (player != null && player.IsHitPosition(inPos))
		{
			return player;
		}
		return null;
	}

	public bool GetIsTouchPlayer()
	{
		return mIsTouch && TouchTriggerObject == BattlePlayer.GetBattlePlayer;
	}

	/// <summary>The object of that type a tap of this frame is on.</summary>
	public BattleObject GetTouchObject(BattleObject.eBattleObjectType inType)
	{
		return TouchCommand == eTouchCommand.CLICK ? OfType(TouchTriggerObject, inType) : null;
	}

	/// <summary>The object of that type the drag began on.</summary>
	public BattleObject GetDragObject(BattleObject.eBattleObjectType inType)
	{
		return TouchCommand == eTouchCommand.DRAG ? OfType(TouchTriggerObject, inType) : null;
	}

	/// <summary>The first living object of that type the slash of this frame went across.</summary>
	public BattleObject GetSlashObject(BattleObject.eBattleObjectType inType)
	{
		if (TouchCommand != eTouchCommand.SLASH)
		{
			return null;
		}
		foreach (Vector2 pos in mTrail)
		{
			BattleObject obj = OfType(FindObject(pos), inType);
			if (obj != null)
			{
				return obj;
			}
		}
		return null;
	}

	private static BattleObject OfType(BattleObject inObject, BattleObject.eBattleObjectType inType)
	{
		return inObject != null && inObject.Type == inType ? inObject : null;
	}
}
