/*
 * Static math helpers with no shared state: clamped linear interpolation, a 2D segment crossing
 * test, a 2D cross product, and rotation about the origin.
 */
using UnityEngine;
using System.Linq;

/// <summary>
/// Utility
/// </summary>
public class Utility
{
    /// <summary>
    /// 値を移動する
    /// </summary>
    public static float Smooth(float inTarget,float inPrev, float inLeap)
    {
		float ans = inTarget - inPrev;
		// Leap is clamped to the 0 to 1 range, so the result never overshoots; for example, target
		// 10, prev 2 and leap 0.25 give 8*0.25+2 = 4.
		inLeap = Mathf.Clamp01(inLeap);
		ans = ans * inLeap;
		ans = ans + inPrev;

		return ans;
    }

    /// <summary>
    /// 二つの線が交差をしているかどうかを判定する(SrcとDstとで交差をしているかどうかを判別する)
    /// </summary>
    public static bool IsCrossLine(Vector2 inSrcLineStart,
                                   Vector2 inSrcLineEnd,
                                   Vector2 inDstLineStart,
                                   Vector2 inDstLineEnd)
    {
        // Four early range checks on x and then y return false before any cross product is taken.
        if(Mathf.Max(inSrcLineStart.x, inDstLineStart.x) < Mathf.Min(inDstLineStart.x,inDstLineEnd.x))
        {
            return false;
        }
        else if(Mathf.Min(inSrcLineStart.x, inDstLineStart.x) > Mathf.Max(inDstLineStart.x, inDstLineEnd.x))
        {
            return false;
        }
        else if(Mathf.Max(inSrcLineStart.y, inDstLineStart.y) < Mathf.Min(inDstLineStart.y,inDstLineEnd.y))
        {
            return false;
        }
        else if(Mathf.Min(inSrcLineStart.y, inDstLineStart.y) > Mathf.Max(inDstLineStart.y, inDstLineEnd.y))
        {
            return false;
        }

        // Src is the cross product of the two direction vectors; when it is zero the lines are
        // parallel or collinear, and the method reports no crossing even if the segments overlap.
        float src = (inSrcLineEnd.x - inSrcLineStart.x) * (inDstLineEnd.y - inDstLineStart.y) - (inSrcLineEnd.y - inSrcLineStart.y) * (inDstLineEnd.x - inDstLineStart.x);
        if(src == 0.0f)
        {
            return false;
        }

        // Dst1/src is the crossing parameter along the src segment, and dst2/src is the parameter
        // along the dst segment.
        float dst1 = (inSrcLineStart.y - inDstLineStart.y)*(inDstLineEnd.x - inDstLineStart.x)-(inSrcLineStart.x - inDstLineStart.x)*(inDstLineEnd.y - inDstLineStart.y);
        float dst2 = (inSrcLineStart.y - inDstLineStart.y)*(inSrcLineEnd.x - inSrcLineStart.x)-(inSrcLineStart.x - inDstLineStart.x)*(inSrcLineEnd.y - inSrcLineStart.y);

        // The sign-matched range test checks that both parameters lie in 0..1 without dividing,
        // with the ends included. For example, (0,0)-(2,2) against (0,2)-(2,0) gives src -8 and
        // dst1 = dst2 = -4, so the result is true.
        if((src > 0.0f && 0.0f <= dst1 && dst1 <= src) || (src < 0.0f && src <= dst1 && dst1 <= 0.0f))
        {
            if((src > 0.0f && 0.0f <= dst2 && dst2 <= src) || (src < 0.0f && src <= dst2 && dst2 <= 0.0f))
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Vector2の外積を求める
    /// </summary>
    public static float Vector2ClossProduct(Vector2 inSrcVector, Vector2 inDstVector)
    {
        // Returns the z of the 3D cross product; (1,0) with (0,1) gives 1.
        return inSrcVector.x * inDstVector.y - inSrcVector.y * inDstVector.x;
    }

    /// <summary>
    /// Vector2を回転させる
    /// </summary>
	public static Vector2 Vector2AddRotate(Vector2 inVector, float inAddDeg)
    {
        Vector2 ans = inVector;

        // Angles are in degrees, and positive values turn counterclockwise; (1,0) at 90 becomes
        // about (0,1).
        float cosAdd = Mathf.Cos(inAddDeg * Mathf.Deg2Rad);
        float sinAdd = Mathf.Sin(inAddDeg * Mathf.Deg2Rad);

        ans.x = inVector.x * cosAdd - inVector.y * sinAdd;
        ans.y = inVector.x * sinAdd + inVector.y * cosAdd;

        return ans;
    }
	
	public static Vector3 Vector3AddRotate(Vector3 inVector, float inAddDeg)
    {
        // Copying inVector keeps z, so only x and y turn about the z axis.
        Vector3 ans = inVector;

        float cosAdd = Mathf.Cos(inAddDeg * Mathf.Deg2Rad);
        float sinAdd = Mathf.Sin(inAddDeg * Mathf.Deg2Rad);

        ans.x = inVector.x * cosAdd - inVector.y * sinAdd;
        ans.y = inVector.x * sinAdd + inVector.y * cosAdd;

        return ans;
    }
}
