/*
 * Holds one fixed row per map, in the order of eNo, and hands out the row's fields by map number.
 * GetCamFrame, GetPriFrame and GetNpcNum all index the same array, so a map's number must equal
 * its eNo value, and the array and the enum must grow together. GetNumber turns the same number
 * back into the enum member's name. No member writes to the table after the type is initialised.
 */
using UnityEngine;

/// <summary>
/// Per map table number (FieldMap.IdxToNo): the camera's clamp frame, the frame that depth
/// priorities span, and the passers-by the map holds. Every map is the rectangle 0..1680 x
/// 0..1120 in field units (y up), but ex004 and ex006 are 0..2240 wide: the camera centre stays
/// half a view (420 x 280) inside it.
/// </summary>
public static class FieldDef
{
	public enum eNo
	{
		/// <summary>
		/// The field maps take numbers 0 to 44 in this order. For example, ce001 is 0, mk001 is 24,
		/// ex004 is 41 and ex006 is 43.
		/// </summary>
		ce001, ce002, ce003, ce004, no001, no002, no003, no004, no005, no006, no007, no008, no009, no010, ea001, ea002, ea003, so001, so002, we001, we002, we003, we004, we005, mk001, mk002, mk003, mk004, mk005, mk006, mk007, mk008, mk009, mk010, mk011, mk012, mk013, mk014, ex001, ex002, ex003, ex004, ex005, ex006, ex007,
		/// <summary>
		/// The shop interiors follow at numbers 45 to 63, so cMapDef needs 64 rows.
		/// </summary>
		ShopCe002, ShopCe004, ShopNo001, ShopNo002, ShopNo003, ShopNo004, ShopNo005, ShopNo006Up, ShopNo006Down, ShopNo008, ShopNo009, ShopNo010, ShopEa003L, ShopEa003R, ShopWe001L, ShopWe001M, ShopWe001R, ShopWe003, ShopWe004,
	}

	/// <summary>
	/// One map's row. The table builds it once, and only the static getters read it.
	/// </summary>
	private class MapDef
	{
		/// <summary>
		/// The range the camera centre may take. On a standard map x runs from 420 to 420+840=1260
		/// (1680-420) and y from 280 to 840 (1120-280). On ex004 and ex006 the width of 1400 moves
		/// the right limit to 1820, which is 2240-420.
		/// </summary>
		public Rect		mCamFrame;
		/// <summary>
		/// The area that depth priorities are scaled across. In every row it matches the map's
		/// whole size: 1680 by 1120, or 2240 by 1120 on the two wide maps.
		/// </summary>
		public Rect		mPriFrame;
		/// <summary>
		/// 40 on the ce maps, 25 on the no, ea and we maps, 10 on the so maps, and 0 on the mk, ex
		/// and shop maps.
		/// </summary>
		public int		mNpcNum;

		public MapDef(Rect inCamFrame, Rect inPriFrame, int inNpcNum)
		{
			mCamFrame = inCamFrame;
			mPriFrame = inPriFrame;
			mNpcNum = inNpcNum;
		}
	}

	/// <summary>
	/// Row i belongs to eNo value i. The labels are only reminders and the compiler does not check
	/// them, so inserting or dropping a row shifts every map after it onto the wrong frames and
	/// passer-by count.
	/// </summary>
	private static readonly MapDef[] cMapDef = new MapDef[]
	{
		/* ce001        */ new MapDef(new Rect(420, 280, 840, 560), new Rect(0, 0, 1680, 1120), 40),
		/* ce002        */ new MapDef(new Rect(420, 280, 840, 560), new Rect(0, 0, 1680, 1120), 40),
		/* ce003        */ new MapDef(new Rect(420, 280, 840, 560), new Rect(0, 0, 1680, 1120), 40),
		/* ce004        */ new MapDef(new Rect(420, 280, 840, 560), new Rect(0, 0, 1680, 1120), 40),
		/* no001        */ new MapDef(new Rect(420, 280, 840, 560), new Rect(0, 0, 1680, 1120), 25),
		/* no002        */ new MapDef(new Rect(420, 280, 840, 560), new Rect(0, 0, 1680, 1120), 25),
		/* no003        */ new MapDef(new Rect(420, 280, 840, 560), new Rect(0, 0, 1680, 1120), 25),
		/* no004        */ new MapDef(new Rect(420, 280, 840, 560), new Rect(0, 0, 1680, 1120), 25),
		/* no005        */ new MapDef(new Rect(420, 280, 840, 560), new Rect(0, 0, 1680, 1120), 25),
		/* no006        */ new MapDef(new Rect(420, 280, 840, 560), new Rect(0, 0, 1680, 1120), 25),
		/* no007        */ new MapDef(new Rect(420, 280, 840, 560), new Rect(0, 0, 1680, 1120), 25),
		/* no008        */ new MapDef(new Rect(420, 280, 840, 560), new Rect(0, 0, 1680, 1120), 25),
		/* no009        */ new MapDef(new Rect(420, 280, 840, 560), new Rect(0, 0, 1680, 1120), 25),
		/* no010        */ new MapDef(new Rect(420, 280, 840, 560), new Rect(0, 0, 1680, 1120), 25),
		/* ea001        */ new MapDef(new Rect(420, 280, 840, 560), new Rect(0, 0, 1680, 1120), 25),
		/* ea002        */ new MapDef(new Rect(420, 280, 840, 560), new Rect(0, 0, 1680, 1120), 25),
		/* ea003        */ new MapDef(new Rect(420, 280, 840, 560), new Rect(0, 0, 1680, 1120), 25),
		/* so001        */ new MapDef(new Rect(420, 280, 840, 560), new Rect(0, 0, 1680, 1120), 10),
		/* so002        */ new MapDef(new Rect(420, 280, 840, 560), new Rect(0, 0, 1680, 1120), 10),
		/* we001        */ new MapDef(new Rect(420, 280, 840, 560), new Rect(0, 0, 1680, 1120), 25),
		/* we002        */ new MapDef(new Rect(420, 280, 840, 560), new Rect(0, 0, 1680, 1120), 25),
		/* we003        */ new MapDef(new Rect(420, 280, 840, 560), new Rect(0, 0, 1680, 1120), 25),
		/* we004        */ new MapDef(new Rect(420, 280, 840, 560), new Rect(0, 0, 1680, 1120), 25),
		/* we005        */ new MapDef(new Rect(420, 280, 840, 560), new Rect(0, 0, 1680, 1120), 25),
		/* mk001        */ new MapDef(new Rect(420, 280, 840, 560), new Rect(0, 0, 1680, 1120),  0),
		/* mk002        */ new MapDef(new Rect(420, 280, 840, 560), new Rect(0, 0, 1680, 1120),  0),
		/* mk003        */ new MapDef(new Rect(420, 280, 840, 560), new Rect(0, 0, 1680, 1120),  0),
		/* mk004        */ new MapDef(new Rect(420, 280, 840, 560), new Rect(0, 0, 1680, 1120),  0),
		/* mk005        */ new MapDef(new Rect(420, 280, 840, 560), new Rect(0, 0, 1680, 1120),  0),
		/* mk006        */ new MapDef(new Rect(420, 280, 840, 560), new Rect(0, 0, 1680, 1120),  0),
		/* mk007        */ new MapDef(new Rect(420, 280, 840, 560), new Rect(0, 0, 1680, 1120),  0),
		/* mk008        */ new MapDef(new Rect(420, 280, 840, 560), new Rect(0, 0, 1680, 1120),  0),
		/* mk009        */ new MapDef(new Rect(420, 280, 840, 560), new Rect(0, 0, 1680, 1120),  0),
		/* mk010        */ new MapDef(new Rect(420, 280, 840, 560), new Rect(0, 0, 1680, 1120),  0),
		/* mk011        */ new MapDef(new Rect(420, 280, 840, 560), new Rect(0, 0, 1680, 1120),  0),
		/* mk012        */ new MapDef(new Rect(420, 280, 840, 560), new Rect(0, 0, 1680, 1120),  0),
		/* mk013        */ new MapDef(new Rect(420, 280, 840, 560), new Rect(0, 0, 1680, 1120),  0),
		/* mk014        */ new MapDef(new Rect(420, 280, 840, 560), new Rect(0, 0, 1680, 1120),  0),
		/* ex001        */ new MapDef(new Rect(420, 280, 840, 560), new Rect(0, 0, 1680, 1120),  0),
		/* ex002        */ new MapDef(new Rect(420, 280, 840, 560), new Rect(0, 0, 1680, 1120),  0),
		/* ex003        */ new MapDef(new Rect(420, 280, 840, 560), new Rect(0, 0, 1680, 1120),  0),
		/* ex004        */ new MapDef(new Rect(420, 280, 1400, 560), new Rect(0, 0, 2240, 1120),  0),
		/* ex005        */ new MapDef(new Rect(420, 280, 840, 560), new Rect(0, 0, 1680, 1120),  0),
		/* ex006        */ new MapDef(new Rect(420, 280, 1400, 560), new Rect(0, 0, 2240, 1120),  0),
		/* ex007        */ new MapDef(new Rect(420, 280, 840, 560), new Rect(0, 0, 1680, 1120),  0),
		/* ShopCe002    */ new MapDef(new Rect(420, 280, 840, 560), new Rect(0, 0, 1680, 1120),  0),
		/* ShopCe004    */ new MapDef(new Rect(420, 280, 840, 560), new Rect(0, 0, 1680, 1120),  0),
		/* ShopNo001    */ new MapDef(new Rect(420, 280, 840, 560), new Rect(0, 0, 1680, 1120),  0),
		/* ShopNo002    */ new MapDef(new Rect(420, 280, 840, 560), new Rect(0, 0, 1680, 1120),  0),
		/* ShopNo003    */ new MapDef(new Rect(420, 280, 840, 560), new Rect(0, 0, 1680, 1120),  0),
		/* ShopNo004    */ new MapDef(new Rect(420, 280, 840, 560), new Rect(0, 0, 1680, 1120),  0),
		/* ShopNo005    */ new MapDef(new Rect(420, 280, 840, 560), new Rect(0, 0, 1680, 1120),  0),
		/* ShopNo006Up  */ new MapDef(new Rect(420, 280, 840, 560), new Rect(0, 0, 1680, 1120),  0),
		/* ShopNo006Down*/ new MapDef(new Rect(420, 280, 840, 560), new Rect(0, 0, 1680, 1120),  0),
		/* ShopNo008    */ new MapDef(new Rect(420, 280, 840, 560), new Rect(0, 0, 1680, 1120),  0),
		/* ShopNo009    */ new MapDef(new Rect(420, 280, 840, 560), new Rect(0, 0, 1680, 1120),  0),
		/* ShopNo010    */ new MapDef(new Rect(420, 280, 840, 560), new Rect(0, 0, 1680, 1120),  0),
		/* ShopEa003L   */ new MapDef(new Rect(420, 280, 840, 560), new Rect(0, 0, 1680, 1120),  0),
		/* ShopEa003R   */ new MapDef(new Rect(420, 280, 840, 560), new Rect(0, 0, 1680, 1120),  0),
		/* ShopWe001L   */ new MapDef(new Rect(420, 280, 840, 560), new Rect(0, 0, 1680, 1120),  0),
		/* ShopWe001M   */ new MapDef(new Rect(420, 280, 840, 560), new Rect(0, 0, 1680, 1120),  0),
		/* ShopWe001R   */ new MapDef(new Rect(420, 280, 840, 560), new Rect(0, 0, 1680, 1120),  0),
		/* ShopWe003    */ new MapDef(new Rect(420, 280, 840, 560), new Rect(0, 0, 1680, 1120),  0),
		/* ShopWe004    */ new MapDef(new Rect(420, 280, 840, 560), new Rect(0, 0, 1680, 1120),  0),
	};

	/// <summary>
	/// inNo is a table number from 0 to 63. It is not checked against eNo here.
	/// </summary>
	public static Rect GetCamFrame(int inNo)
	{
		// There is no range check, so a number outside 0..63 throws IndexOutOfRangeException. Rect
		// is a struct, so the caller gets a copy and cannot change the table through it.
		return cMapDef[inNo].mCamFrame;
	}

	public static Rect GetPriFrame(int inNo)
	{
		// Indexes the same way and has the same range as GetCamFrame. For example, 43 (ex006)
		// gives 0,0 to 2240,1120.
		return cMapDef[inNo].mPriFrame;
	}

	/// <summary>
	/// Passers-by of the map, which choose its city ambience (FieldSound).
	/// </summary>
	public static int GetNpcNum(int inNo)
	{
		// Every map numbered 24 or above returns 0, so only the first 24 maps have passers-by.
		return cMapDef[inNo].mNpcNum;
	}

	/// <summary>
	/// The label of a map (its name) in the debug selectors.
	/// </summary>
	public static string GetNumber(int inNo)
	{
		// The cast itself never throws. A number with no eNo member gives its digits instead of a
		// name, for example 64 gives "64", and a negative number gives its digits with the minus
		// sign.
		return ((eNo)inNo).ToString();
	}
}
