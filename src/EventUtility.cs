/// <summary>
/// Helpers of the event and field scripts.
/// </summary>
public class EventUtility
{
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
