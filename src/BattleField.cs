using UnityEngine;

/// <summary>
/// The battle field: the screen of the 960x640 layout (y down), whose ground the objects stand on
/// between its edges (ClipMoveField).
/// </summary>
public class BattleField
{
	/// <summary>
	/// The edges of the ground the objects move on.
	/// </summary>
	public class ClipMoveField
	{
		public float ClipLeft { get { return cClipLeft; } }
		public float ClipRight { get { return cClipRight; } }
		public float ClipDown { get { return cClipDown; } }

		/// <summary>The far edge of the ground at a point across the screen.</summary>
		public float ClipTop(float inX)
		{
			return cClipTop;
		}
	}

	//-Const------------------------------------------------------------------------------------
	private const float cClipLeft = 32.0f;
	private const float cClipRight = 928.0f;
	private const float cClipTop = 224.0f;
	private const float cClipDown = 608.0f;

	//-Member-----------------------------------------------------------------------------------
	private static BattleField sBattleField;
	private ClipMoveField mClipField = new ClipMoveField();

	public BattleField()
	{
		sBattleField = this;
	}

	public static BattleField GetBattleField
	{
		get { return sBattleField; }
	}

	//-Method-----------------------------------------------------------------------------------
	public ClipMoveField GetClipField()
	{
		return mClipField;
	}

	public Rect GetScreenRect()
	{
		return new Rect(0.0f, 0.0f, Screen.width, Screen.height);
	}

	/// <summary>
	/// A position kept on the ground, an object's half size inside its edges.
	/// </summary>
	public Vector2 ClipObjectPosition(Vector2 inPos, Vector2 inHalfSize)
	{
		Vector2 pos = inPos;
		pos.x = Mathf.Clamp(pos.x, mClipField.ClipLeft + inHalfSize.x, mClipField.ClipRight - inHalfSize.x);
		pos.y = Mathf.Clamp(pos.y, mClipField.ClipTop(pos.x) + inHalfSize.y, mClipField.ClipDown - inHalfSize.y);
		return pos;
	}
}
