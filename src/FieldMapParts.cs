/*
 * Holds a static table of map parts, indexed first by map and then by part within that map, and
 * exposes each part's data through static getters that take the same two indices. The table is a
 * jagged array of the private nested Parts type, so outside code can only reach it through these
 * getters. Each Parts record carries a name, a prefab number, a 2D position, a float priority, and
 * forty integer values. Those integers are grouped into horizontal and vertical "move" sets and
 * into horizontal and vertical "trans" sets for four corners, each with X0, X1, Y0 and Y1 values.
 * Callers size their loops with GetAllMapNum and GetPartsNum and then read single fields.
 */
using UnityEngine;

public partial class FieldMapParts
{
	/// <summary>
	/// Jagged table: the outer index is the map and the inner index is the part within that map.
	/// Inner arrays can have different lengths, so each map's part count must be read separately.
	/// It is static and readonly, so the reference is fixed once the type is initialized, although
	/// the Parts records it holds stay reachable through it.
	/// </summary>
	private static readonly Parts[][] cPartsArray;

	/// <summary>
	/// Returns the number of maps, which is the outer array length. Valid map indices run from 0 to
	/// this value minus one.
	/// </summary>
	public static int GetAllMapNum()
	{
		return cPartsArray.Length;
	}

	/// <summary>
	/// Returns how many parts the given map has. An index outside the outer array throws
	/// IndexOutOfRangeException, and a null inner entry throws NullReferenceException.
	/// </summary>
	public static int GetPartsNum(int inMapIdx)
	{
		return cPartsArray[inMapIdx].Length;
	}

	/// <summary>
	/// All the per-part getters below index cPartsArray[inMapIdx][inPartsIdx] directly and do no
	/// range checks. Callers must keep inMapIdx below GetAllMapNum() and inPartsIdx below
	/// GetPartsNum(inMapIdx), or the array access throws.
	/// </summary>
	public static string GetName(int inMapIdx, int inPartsIdx)
	{
		return cPartsArray[inMapIdx][inPartsIdx].name;
	}

	/// <summary>
	/// Returns the stored prefab number unchanged. This class does not look it up or validate it.
	/// </summary>
	public static int GetPrefabNo(int inMapIdx, int inPartsIdx)
	{
		return cPartsArray[inMapIdx][inPartsIdx].prefab_no;
	}

	/// <summary>
	/// Returns a Vector2 struct, so the caller gets a copy and changing it does not alter the
	/// stored part.
	/// </summary>
	public static Vector2 GetPos(int inMapIdx, int inPartsIdx)
	{
		return cPartsArray[inMapIdx][inPartsIdx].pos;
	}

	/// <summary>
	/// Returns the part's float priority exactly as it was passed to the Parts constructor.
	/// </summary>
	public static float GetPri(int inMapIdx, int inPartsIdx)
	{
		return cPartsArray[inMapIdx][inPartsIdx].pri;
	}

	/// <summary>
	/// The four horizontal "move" getters (X0, X1, Y0, Y1) each return one integer from the same
	/// part record. They are usually read together as two X values and two Y values.
	/// </summary>
	public static int GetHorizMoveX0(int inMapIdx, int inPartsIdx)
	{
		return cPartsArray[inMapIdx][inPartsIdx].horiz_move_X0;
	}

	public static int GetHorizMoveX1(int inMapIdx, int inPartsIdx)
	{
		return cPartsArray[inMapIdx][inPartsIdx].horiz_move_X1;
	}

	public static int GetHorizMoveY0(int inMapIdx, int inPartsIdx)
	{
		return cPartsArray[inMapIdx][inPartsIdx].horiz_move_Y0;
	}

	public static int GetHorizMoveY1(int inMapIdx, int inPartsIdx)
	{
		return cPartsArray[inMapIdx][inPartsIdx].horiz_move_Y1;
	}

	/// <summary>
	/// The four vertical "move" getters mirror the horizontal ones above but read the vert_move_*
	/// fields of the same record.
	/// </summary>
	public static int GetVertMoveX0(int inMapIdx, int inPartsIdx)
	{
		return cPartsArray[inMapIdx][inPartsIdx].vert_move_X0;
	}

	public static int GetVertMoveX1(int inMapIdx, int inPartsIdx)
	{
		return cPartsArray[inMapIdx][inPartsIdx].vert_move_X1;
	}

	public static int GetVertMoveY0(int inMapIdx, int inPartsIdx)
	{
		return cPartsArray[inMapIdx][inPartsIdx].vert_move_Y0;
	}

	public static int GetVertMoveY1(int inMapIdx, int inPartsIdx)
	{
		return cPartsArray[inMapIdx][inPartsIdx].vert_move_Y1;
	}

	/// <summary>
	/// The sixteen horizontal "trans" getters that start here cover four corners: top-left,
	/// top-right, bottom-left and bottom-right. Each corner has X0, X1, Y0 and Y1, and each getter
	/// returns exactly one of those fields for the chosen part.
	/// </summary>
	public static int GetHorizTransTopLeftX0(int inMapIdx, int inPartsIdx)
	{
		return cPartsArray[inMapIdx][inPartsIdx].horiz_trans_top_left_X0;
	}

	public static int GetHorizTransTopLeftX1(int inMapIdx, int inPartsIdx)
	{
		return cPartsArray[inMapIdx][inPartsIdx].horiz_trans_top_left_X1;
	}

	public static int GetHorizTransTopLeftY0(int inMapIdx, int inPartsIdx)
	{
		return cPartsArray[inMapIdx][inPartsIdx].horiz_trans_top_left_Y0;
	}

	public static int GetHorizTransTopLeftY1(int inMapIdx, int inPartsIdx)
	{
		return cPartsArray[inMapIdx][inPartsIdx].horiz_trans_top_left_Y1;
	}

	/// <summary>
	/// Top-right corner of the horizontal "trans" set; the layout matches the top-left group.
	/// </summary>
	public static int GetHorizTransTopRightX0(int inMapIdx, int inPartsIdx)
	{
		return cPartsArray[inMapIdx][inPartsIdx].horiz_trans_top_right_X0;
	}

	public static int GetHorizTransTopRightX1(int inMapIdx, int inPartsIdx)
	{
		return cPartsArray[inMapIdx][inPartsIdx].horiz_trans_top_right_X1;
	}

	public static int GetHorizTransTopRightY0(int inMapIdx, int inPartsIdx)
	{
		return cPartsArray[inMapIdx][inPartsIdx].horiz_trans_top_right_Y0;
	}

	public static int GetHorizTransTopRightY1(int inMapIdx, int inPartsIdx)
	{
		return cPartsArray[inMapIdx][inPartsIdx].horiz_trans_top_right_Y1;
	}

	/// <summary>
	/// Bottom-left corner of the horizontal "trans" set.
	/// </summary>
	public static int GetHorizTransBottomLeftX0(int inMapIdx, int inPartsIdx)
	{
		return cPartsArray[inMapIdx][inPartsIdx].horiz_trans_bottom_left_X0;
	}

	public static int GetHorizTransBottomLeftX1(int inMapIdx, int inPartsIdx)
	{
		return cPartsArray[inMapIdx][inPartsIdx].horiz_trans_bottom_left_X1;
	}

	public static int GetHorizTransBottomLeftY0(int inMapIdx, int inPartsIdx)
	{
		return cPartsArray[inMapIdx][inPartsIdx].horiz_trans_bottom_left_Y0;
	}

	public static int GetHorizTransBottomLeftY1(int inMapIdx, int inPartsIdx)
	{
		return cPartsArray[inMapIdx][inPartsIdx].horiz_trans_bottom_left_Y1;
	}

	/// <summary>
	/// Bottom-right corner of the horizontal "trans" set; this is the last of the horizontal
	/// "trans" getters.
	/// </summary>
	public static int GetHorizTransBottomRightX0(int inMapIdx, int inPartsIdx)
	{
		return cPartsArray[inMapIdx][inPartsIdx].horiz_trans_bottom_right_X0;
	}

	public static int GetHorizTransBottomRightX1(int inMapIdx, int inPartsIdx)
	{
		return cPartsArray[inMapIdx][inPartsIdx].horiz_trans_bottom_right_X1;
	}

	public static int GetHorizTransBottomRightY0(int inMapIdx, int inPartsIdx)
	{
		return cPartsArray[inMapIdx][inPartsIdx].horiz_trans_bottom_right_Y0;
	}

	public static int GetHorizTransBottomRightY1(int inMapIdx, int inPartsIdx)
	{
		return cPartsArray[inMapIdx][inPartsIdx].horiz_trans_bottom_right_Y1;
	}

	/// <summary>
	/// The sixteen vertical "trans" getters that start here repeat the corner and X0/X1/Y0/Y1
	/// layout of the horizontal ones, reading the vert_trans_* fields instead.
	/// </summary>
	public static int GetVertTransTopLeftX0(int inMapIdx, int inPartsIdx)
	{
		return cPartsArray[inMapIdx][inPartsIdx].vert_trans_top_left_X0;
	}

	public static int GetVertTransTopLeftX1(int inMapIdx, int inPartsIdx)
	{
		return cPartsArray[inMapIdx][inPartsIdx].vert_trans_top_left_X1;
	}

	public static int GetVertTransTopLeftY0(int inMapIdx, int inPartsIdx)
	{
		return cPartsArray[inMapIdx][inPartsIdx].vert_trans_top_left_Y0;
	}

	public static int GetVertTransTopLeftY1(int inMapIdx, int inPartsIdx)
	{
		return cPartsArray[inMapIdx][inPartsIdx].vert_trans_top_left_Y1;
	}

	/// <summary>
	/// Top-right corner of the vertical "trans" set.
	/// </summary>
	public static int GetVertTransTopRightX0(int inMapIdx, int inPartsIdx)
	{
		return cPartsArray[inMapIdx][inPartsIdx].vert_trans_top_right_X0;
	}

	public static int GetVertTransTopRightX1(int inMapIdx, int inPartsIdx)
	{
		return cPartsArray[inMapIdx][inPartsIdx].vert_trans_top_right_X1;
	}

	public static int GetVertTransTopRightY0(int inMapIdx, int inPartsIdx)
	{
		return cPartsArray[inMapIdx][inPartsIdx].vert_trans_top_right_Y0;
	}

	public static int GetVertTransTopRightY1(int inMapIdx, int inPartsIdx)
	{
		return cPartsArray[inMapIdx][inPartsIdx].vert_trans_top_right_Y1;
	}

	/// <summary>
	/// Bottom-left corner of the vertical "trans" set.
	/// </summary>
	public static int GetVertTransBottomLeftX0(int inMapIdx, int inPartsIdx)
	{
		return cPartsArray[inMapIdx][inPartsIdx].vert_trans_bottom_left_X0;
	}

	public static int GetVertTransBottomLeftX1(int inMapIdx, int inPartsIdx)
	{
		return cPartsArray[inMapIdx][inPartsIdx].vert_trans_bottom_left_X1;
	}

	public static int GetVertTransBottomLeftY0(int inMapIdx, int inPartsIdx)
	{
		return cPartsArray[inMapIdx][inPartsIdx].vert_trans_bottom_left_Y0;
	}

	public static int GetVertTransBottomLeftY1(int inMapIdx, int inPartsIdx)
	{
		return cPartsArray[inMapIdx][inPartsIdx].vert_trans_bottom_left_Y1;
	}

	/// <summary>
	/// Bottom-right corner of the vertical "trans" set; this is the last getter in the class.
	/// </summary>
	public static int GetVertTransBottomRightX0(int inMapIdx, int inPartsIdx)
	{
		return cPartsArray[inMapIdx][inPartsIdx].vert_trans_bottom_right_X0;
	}

	public static int GetVertTransBottomRightX1(int inMapIdx, int inPartsIdx)
	{
		return cPartsArray[inMapIdx][inPartsIdx].vert_trans_bottom_right_X1;
	}

	public static int GetVertTransBottomRightY0(int inMapIdx, int inPartsIdx)
	{
		return cPartsArray[inMapIdx][inPartsIdx].vert_trans_bottom_right_Y0;
	}

	public static int GetVertTransBottomRightY1(int inMapIdx, int inPartsIdx)
	{
		return cPartsArray[inMapIdx][inPartsIdx].vert_trans_bottom_right_Y1;
	}

	/// <summary>
	/// One record per map part. The type is private and nested, so only FieldMapParts can create or
	/// read it, and outside code sees it only through the static getters.
	/// </summary>
	private class Parts
	{
		/// <summary>
		/// All properties have private setters, and the constructor is the only code that assigns
		/// them, so a record does not change after it is built.
		/// </summary>
		public string name { get; private set; }

		public int prefab_no { get; private set; }

		public Vector2 pos { get; private set; }

		public float pri { get; private set; }

		public int horiz_move_X0 { get; private set; }

		public int horiz_move_X1 { get; private set; }

		public int horiz_move_Y0 { get; private set; }

		public int horiz_move_Y1 { get; private set; }

		public int vert_move_X0 { get; private set; }

		public int vert_move_X1 { get; private set; }

		public int vert_move_Y0 { get; private set; }

		public int vert_move_Y1 { get; private set; }

		public int horiz_trans_top_left_X0 { get; private set; }

		public int horiz_trans_top_left_X1 { get; private set; }

		public int horiz_trans_top_left_Y0 { get; private set; }

		public int horiz_trans_top_left_Y1 { get; private set; }

		public int horiz_trans_top_right_X0 { get; private set; }

		public int horiz_trans_top_right_X1 { get; private set; }

		public int horiz_trans_top_right_Y0 { get; private set; }

		public int horiz_trans_top_right_Y1 { get; private set; }

		public int horiz_trans_bottom_left_X0 { get; private set; }

		public int horiz_trans_bottom_left_X1 { get; private set; }

		public int horiz_trans_bottom_left_Y0 { get; private set; }

		public int horiz_trans_bottom_left_Y1 { get; private set; }

		public int horiz_trans_bottom_right_X0 { get; private set; }

		public int horiz_trans_bottom_right_X1 { get; private set; }

		public int horiz_trans_bottom_right_Y0 { get; private set; }

		public int horiz_trans_bottom_right_Y1 { get; private set; }

		public int vert_trans_top_left_X0 { get; private set; }

		public int vert_trans_top_left_X1 { get; private set; }

		public int vert_trans_top_left_Y0 { get; private set; }

		public int vert_trans_top_left_Y1 { get; private set; }

		public int vert_trans_top_right_X0 { get; private set; }

		public int vert_trans_top_right_X1 { get; private set; }

		public int vert_trans_top_right_Y0 { get; private set; }

		public int vert_trans_top_right_Y1 { get; private set; }

		public int vert_trans_bottom_left_X0 { get; private set; }

		public int vert_trans_bottom_left_X1 { get; private set; }

		public int vert_trans_bottom_left_Y0 { get; private set; }

		public int vert_trans_bottom_left_Y1 { get; private set; }

		public int vert_trans_bottom_right_X0 { get; private set; }

		public int vert_trans_bottom_right_X1 { get; private set; }

		public int vert_trans_bottom_right_Y0 { get; private set; }

		public int vert_trans_bottom_right_Y1 { get; private set; }

		/// <summary>
		/// Takes every field as a separate positional argument in the same order as the property
		/// declarations. Because all forty integers share one type, swapping two arguments still
		/// compiles but stores values in the wrong fields, so the call site must follow this
		/// parameter order exactly.
		/// </summary>
		public Parts(string inName, int inPrefabNo, Vector2 inPos, float inPri, int inHorizMoveX0, int inHorizMoveX1, int inHorizMoveY0, int inHorizMoveY1, int inVertMoveX0, int inVertMoveX1, int inVertMoveY0, int inVertMoveY1, int inHorizTransTopLeftX0, int inHorizTransTopLeftX1, int inHorizTransTopLeftY0, int inHorizTransTopLeftY1, int inHorizTransTopRightX0, int inHorizTransTopRightX1, int inHorizTransTopRightY0, int inHorizTransTopRightY1, int inHorizTransBottomLeftX0, int inHorizTransBottomLeftX1, int inHorizTransBottomLeftY0, int inHorizTransBottomLeftY1, int inHorizTransBottomRightX0, int inHorizTransBottomRightX1, int inHorizTransBottomRightY0, int inHorizTransBottomRightY1, int inVertTransTopLeftX0, int inVertTransTopLeftX1, int inVertTransTopLeftY0, int inVertTransTopLeftY1, int inVertTransTopRightX0, int inVertTransTopRightX1, int inVertTransTopRightY0, int inVertTransTopRightY1, int inVertTransBottomLeftX0, int inVertTransBottomLeftX1, int inVertTransBottomLeftY0, int inVertTransBottomLeftY1, int inVertTransBottomRightX0, int inVertTransBottomRightX1, int inVertTransBottomRightY0, int inVertTransBottomRightY1)
		{
			// Each assignment copies one argument into its matching property, with no validation
			// or conversion.
			name = inName;
			prefab_no = inPrefabNo;
			pos = inPos;
			pri = inPri;
			horiz_move_X0 = inHorizMoveX0;
			horiz_move_X1 = inHorizMoveX1;
			horiz_move_Y0 = inHorizMoveY0;
			horiz_move_Y1 = inHorizMoveY1;
			vert_move_X0 = inVertMoveX0;
			vert_move_X1 = inVertMoveX1;
			vert_move_Y0 = inVertMoveY0;
			vert_move_Y1 = inVertMoveY1;
			horiz_trans_top_left_X0 = inHorizTransTopLeftX0;
			horiz_trans_top_left_X1 = inHorizTransTopLeftX1;
			horiz_trans_top_left_Y0 = inHorizTransTopLeftY0;
			horiz_trans_top_left_Y1 = inHorizTransTopLeftY1;
			horiz_trans_top_right_X0 = inHorizTransTopRightX0;
			horiz_trans_top_right_X1 = inHorizTransTopRightX1;
			horiz_trans_top_right_Y0 = inHorizTransTopRightY0;
			horiz_trans_top_right_Y1 = inHorizTransTopRightY1;
			horiz_trans_bottom_left_X0 = inHorizTransBottomLeftX0;
			horiz_trans_bottom_left_X1 = inHorizTransBottomLeftX1;
			horiz_trans_bottom_left_Y0 = inHorizTransBottomLeftY0;
			horiz_trans_bottom_left_Y1 = inHorizTransBottomLeftY1;
			horiz_trans_bottom_right_X0 = inHorizTransBottomRightX0;
			horiz_trans_bottom_right_X1 = inHorizTransBottomRightX1;
			horiz_trans_bottom_right_Y0 = inHorizTransBottomRightY0;
			horiz_trans_bottom_right_Y1 = inHorizTransBottomRightY1;
			vert_trans_top_left_X0 = inVertTransTopLeftX0;
			vert_trans_top_left_X1 = inVertTransTopLeftX1;
			vert_trans_top_left_Y0 = inVertTransTopLeftY0;
			vert_trans_top_left_Y1 = inVertTransTopLeftY1;
			vert_trans_top_right_X0 = inVertTransTopRightX0;
			vert_trans_top_right_X1 = inVertTransTopRightX1;
			vert_trans_top_right_Y0 = inVertTransTopRightY0;
			vert_trans_top_right_Y1 = inVertTransTopRightY1;
			vert_trans_bottom_left_X0 = inVertTransBottomLeftX0;
			vert_trans_bottom_left_X1 = inVertTransBottomLeftX1;
			vert_trans_bottom_left_Y0 = inVertTransBottomLeftY0;
			vert_trans_bottom_left_Y1 = inVertTransBottomLeftY1;
			vert_trans_bottom_right_X0 = inVertTransBottomRightX0;
			vert_trans_bottom_right_X1 = inVertTransBottomRightX1;
			vert_trans_bottom_right_Y0 = inVertTransBottomRightY0;
			vert_trans_bottom_right_Y1 = inVertTransBottomRightY1;
		}
	}
}
