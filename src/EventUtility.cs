using UnityEngine;

/// <summary>
/// Helpers of the event and field scripts.
/// </summary>
public class EventUtility
{
	/// <summary>
	/// Event units (the 960-wide event screen, origin top left, y down; EventCamera puts the top
	/// left at the world origin with y up) to the world, at depth inPri.
	/// </summary>
	public static Vector3 FieldToWorldPos(Vector2 inPos, float inPri)
	{
		return new Vector3(inPos.x, -inPos.y, inPri);
	}

	/// <summary>
	/// The depth of a sort weight: a heavier weight is nearer the camera (smaller z).
	/// </summary>
	public static float WgtToPri(EventDef.SORT inWgt)
	{
		return -(float)inWgt;
	}

	/// <summary>
	/// One step of cur toward dst with inCnt frames left: an even share of the rest, so cur reaches
	/// dst on the frame the count is 1.
	/// </summary>
	public static float SMOOTH_cnt2(float inCur, float inDst, int inCnt)
	{
		if (inCnt <= 1)
		{
			return inDst;
		}
		return inCur + (inDst - inCur) / inCnt;
	}
}
