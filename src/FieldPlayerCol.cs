/*
 * Moves the field player toward the cursor each frame with a two-state machine, pushing a
 * CharacterController and copying the result into the shared field parameters PlayerPos, PlayerVec
 * and CharaVec. Awake builds the Idle and Move states, Start caches the controller and enters
 * Idle, and DoStart places the player and switches to Move. Field positions are 2D while world
 * movement uses x and z with y as height, so every conversion swaps y and z. A step that leaves
 * the ground or moves under one pixel is rolled back and reported to the cursor. Crossing a map
 * line either plays wall feedback or starts a map jump.
 */
using System;
using UnityEngine;

public class FieldPlayerCol : MonoBehaviour
{
	private StateFuncs mStateFunc;

	private CharacterController mController;

	private bool mIsMove;

	public bool mIsFirstMapEnter;

	private static FieldPlayerCol mFieldPlayerCol;

	public static FieldPlayerCol instance
	{
		get
		{
			return FieldPlayerCol.mFieldPlayerCol;
		}
	}

	public bool isLock { get; set; }

	private void Awake()
	{
		// The static instance is set in Awake, so the last component to wake is the one returned.
		FieldPlayerCol.mFieldPlayerCol = this;
		this.mStateFunc = new StateFuncs();
		this.mStateFunc.Add(new StateFuncs.StateFuncBase("Idle", new StateFuncs.dStateFunc(this.State_Idle), null));
		this.mStateFunc.Add(new StateFuncs.StateFuncBase("Move", new StateFuncs.dStateFunc(this.State_Move), null));
	}

	private void Start()
	{
		// State_Move calls Move on this controller, so DoStart has to come after Start.
		this.mController = (base.GetComponent("CharacterController") as CharacterController);
		this.isLock = false;
		this.mIsMove = false;
		this.mIsFirstMapEnter = false;
		this.mStateFunc.SetState("Idle");
	}

	private void Update()
	{
		this.mStateFunc.Update();
	}

	public bool IsSetupEnd()
	{
		return true;
	}

	public void DoStart()
	{
		// The field y goes into world z, and y is lifted to 50 so the player starts above the
		// ground.
		Vector3 a = FieldManager.FieldToWorldPos(Global.GetFieldParam().PlayerPos, 0f);
		this.mIsFirstMapEnter = false;
		a.z = a.y;
		a.y = 50f;
		base.transform.position = a;
		Global.GetFieldParam().PlayerVec = Vector2.zero;
		Global.GetFieldParam().CharaVec = Vector2.zero;
		bool flag;
		bool flag2;
		// If the spawn point already sits on a passable exit line, the flag stops State_Move from
		// jumping straight back out. It is cleared once the player stands on no line.
		FieldMapJump.LineDst lineDst = FieldMap.PlayerIsOut(Global.GetFieldParam().FldMap, Global.GetFieldParam().PlayerPos, out flag, out flag2, Vector2.zero);
		if (flag2 && lineDst != null && !flag)
		{
			this.mIsFirstMapEnter = true;
		}
		this.mStateFunc.SetState("Move");
	}

	private void State_Idle()
	{
	}

	private void State_Move()
	{
		// Reset each frame, so IsMove reports true only when this frame's step was kept.
		this.mIsMove = false;
		if (this.isLock)
		{
			return;
		}
		if (!FieldCursor.instance.isValid)
		{
			return;
		}
		this.mIsMove = true;
		Vector2 pos = FieldCursor.instance.GetPos();
		Vector2 playerPos = Global.GetFieldParam().PlayerPos;
		Vector2 vector = pos - playerPos;
		// A 5-unit dead zone stops the player jittering once it has reached the cursor.
		if (vector.magnitude < 5f)
		{
			vector = Vector2.zero;
		}
		// The speed is per 60 fps frame. At speed 2 and deltaTime 1/30, the step is 4 units, which
		// is then scaled by the depth scale at the player's y.
		float num = FieldPlayer.instance.GetSpeed() * 60f * Time.deltaTime;
		num *= FieldManager.instance.GetScale(playerPos.y);
		Vector2 vector2 = vector.normalized * num;
		// Holds the unclamped step. Only the kept-move path below replaces it with the clamped
		// step.
		Global.GetFieldParam().CharaVec = vector2;
		// Clamps so the player never overshoots. If the cursor is 3 units away and the step is 4,
		// the step becomes the 3-unit offset.
		if (vector.magnitude < vector2.magnitude)
		{
			vector2 = vector;
		}
		Vector3 a = FieldManager.FieldToWorldPos(vector2, 0f);
		a.z = a.y;
		// A zero y keeps the controller move horizontal.
		a.y = 0f;
		// Saved so any rejected move can restore the exact prior position.
		Vector3 position = base.transform.position;
		this.mController.Move(a);
		Vector3 position2 = base.transform.position;
		Vector3 a2 = position2;
		Vector3 a3 = new Vector3(0f, -1f, 0f);
		RaycastHit raycastHit;
		// The ray runs straight down for up to 100 units. No hit means the step left the walkable
		// ground, so position and PlayerPos revert.
		if (Global.GetFieldParam().isEnableCollision && !Physics.Raycast(a2, a3, out raycastHit, 100f))
		{
			this.mIsMove = false;
			Global.GetFieldParam().PlayerPos = playerPos;
			Global.GetFieldParam().PlayerVec = Vector2.zero;
			base.transform.position = position;
			FieldCursor.instance.PlayerTouch();
		}
		else
		{
			// World z is turned back into field y before converting to field coordinates.
			position2.y = position2.z;
			position2.z = 0f;
			Vector2 vector3 = FieldManager.WorldToFieldPos(position2);
			Global.GetFieldParam().PlayerVec = vector3 - Global.GetFieldParam().PlayerPos;
			Global.GetFieldParam().CharaVec = vector2;
			// A move shorter than one screen pixel counts as blocked and is rolled back like a
			// miss.
			float f = CalcCamera.PixelSizeToWorldSize(1f);
			if (Global.GetFieldParam().PlayerVec.magnitude < f)
			{
				this.mIsMove = false;
				Global.GetFieldParam().PlayerPos = playerPos;
				Global.GetFieldParam().PlayerVec = Vector2.zero;
				base.transform.position = position;
				FieldCursor.instance.PlayerTouch();
			}
			else
			{
				Global.GetFieldParam().PlayerPos = FieldManager.WorldToFieldPos(position2);
				bool flag;
				bool flag2;
				// flag2 reports that a line was crossed and flag reports a wall line, and the step
				// vector gives the crossing direction.
				FieldMapJump.LineDst lineDst = FieldMap.PlayerIsOut(Global.GetFieldParam().FldMap, Global.GetFieldParam().PlayerPos, out flag, out flag2, vector2);
				if (flag2 && lineDst != null)
				{
					if (flag)
					{
						// Destinations other than shops on a wall line block the player; shops
						// take no action here.
						if (lineDst.mDstMap < FieldMap.eIdx.ShopCe002)
						{
							Global.GetFieldParam().PlayerPos = playerPos;
							Global.GetFieldParam().PlayerVec = Vector2.zero;
							base.transform.position = position;
							this.mIsMove = false;
							// Wall feedback is skipped for STOPNONAMENOWALL roads. Source lines of
							// 12 and above, other than MapCenter and MapDstPos, are shifted down
							// by 12 to get the direction index.
							if (Global.GetFieldParam().RoadStatus[(int)lineDst.mRoad] != FieldMapJump.FLD_PASSAGE.STOPNONAMENOWALL)
							{
								FieldMapJump.eLine mSrcLine = lineDst.mSrcLine;
								if ((int)mSrcLine >= 12)
								{
									if (mSrcLine != FieldMapJump.eLine.MapCenter)
									{
										if (mSrcLine != FieldMapJump.eLine.MapDstPos)
										{
											mSrcLine = (FieldMapJump.eLine)((int)mSrcLine - 12);
											FieldMapJump.eDir dir = FieldMapLineDst.GetDir((int)mSrcLine);
											if (!FieldPlayer.instance.IsWaitAnim())
											{
												FieldWall.instance.Action(dir);
											}
										}
									}
								}
							}
						}
					}
					else
					{
						// These story gates return early while their flag is off, so the position
						// update stands but no jump happens.
						if (PlayerParam.GetPlayerParam.ChapterID == PlayerParam.eChapterType.Shiki_Day2 && Global.GetFieldParam().FldMap == 17 && lineDst.mDstMap == FieldMap.eIdx.ce004 && ChapterStub.isFlagOFF(44))
						{
							return;
						}
						if (PlayerParam.GetPlayerParam.ChapterID == PlayerParam.eChapterType.Joshua_Day1 && Global.GetFieldParam().FldMap == 3 && lineDst.mDstMap == FieldMap.eIdx.ce001 && ChapterStub.isFlagOFF(35))
						{
							return;
						}
						if (this.mIsFirstMapEnter)
						{
							return;
						}
						FieldManager.instance.MapJump(lineDst);
					}
				}
				else
				{
					this.mIsFirstMapEnter = false;
				}
			}
		}
	}

	/// <summary>
	/// True only if the last State_Move frame kept its step.
	/// </summary>
	public bool IsMove()
	{
		return this.mIsMove;
	}
}
