/*
 * Maps shop field map numbers 70 to 88 to a shop menu layout, a player-side shop type and a
 * department flag. The three Seq_Fld lookups index the table directly by map number minus 70,
 * while IsDepartment searches it by shop type. Only two menu layouts are used: rows flagged as
 * departments use ce002_D and the rest use no001_S1.
 */
using UnityEngine;

public class FieldShop
{
	/// <summary>
	/// One row of fld2shopTbl, pairing a menu layout, a shop type and whether that shop is a
	/// department.
	/// </summary>
	public class FLD_SHOP
	{
		public MENU_SHOP_.MENU_SHOP_L shop_str;
		public PlayerParam.eShopType map_shop;
		public bool isDepartment;

		public FLD_SHOP(
			MENU_SHOP_.MENU_SHOP_L inShopStr,
			PlayerParam.eShopType inMapShop,
			bool inIsDepartment )
		{
			shop_str = inShopStr;
			map_shop = inMapShop;
			isDepartment = inIsDepartment;
		}
	}

	/// <summary>
	/// Row order matters: the row for map N sits at index N - 70, as the leading comments show, so
	/// inserting or removing a row shifts every later map.
	/// </summary>
	public static readonly FLD_SHOP[] fld2shopTbl = new FLD_SHOP[]
	{
		/* 70 CE002_D  */ new FLD_SHOP( MENU_SHOP_.MENU_SHOP_L.ce002_D , PlayerParam.eShopType.CE002_D, true  ),
		/* 71 CE004_D  */ new FLD_SHOP( MENU_SHOP_.MENU_SHOP_L.ce002_D , PlayerParam.eShopType.CE004_D, true  ),
		/* 72 NO001_S1 */ new FLD_SHOP( MENU_SHOP_.MENU_SHOP_L.no001_S1, PlayerParam.eShopType.NO001_S1, false ),
		/* 73 NO002_S1 */ new FLD_SHOP( MENU_SHOP_.MENU_SHOP_L.no001_S1, PlayerParam.eShopType.NO002_S1, false ),
		/* 74 NO003_S1 */ new FLD_SHOP( MENU_SHOP_.MENU_SHOP_L.no001_S1, PlayerParam.eShopType.NO003_S1, false ),
		/* 75 NO004_D  */ new FLD_SHOP( MENU_SHOP_.MENU_SHOP_L.ce002_D , PlayerParam.eShopType.NO004_D, true  ),
		/* 76 NO005_D  */ new FLD_SHOP( MENU_SHOP_.MENU_SHOP_L.ce002_D , PlayerParam.eShopType.NO005_D, true  ),
		/* 77 NO006_S1 */ new FLD_SHOP( MENU_SHOP_.MENU_SHOP_L.no001_S1, PlayerParam.eShopType.NO006_S1, false ),
		/* 78 NO006_S2 */ new FLD_SHOP( MENU_SHOP_.MENU_SHOP_L.no001_S1, PlayerParam.eShopType.NO006_S2, false ),
		/* 79 NO008_D  */ new FLD_SHOP( MENU_SHOP_.MENU_SHOP_L.ce002_D , PlayerParam.eShopType.NO008_D, true  ),
		/* 80 NO009_D  */ new FLD_SHOP( MENU_SHOP_.MENU_SHOP_L.ce002_D , PlayerParam.eShopType.NO009_D, true  ),
		/* 81 NO010_S1 */ new FLD_SHOP( MENU_SHOP_.MENU_SHOP_L.no001_S1, PlayerParam.eShopType.NO010_S1, false ),
		/* 82 EA003_S1 */ new FLD_SHOP( MENU_SHOP_.MENU_SHOP_L.no001_S1, PlayerParam.eShopType.EA003_S1, false ),
		/* 83 EA003_S2 */ new FLD_SHOP( MENU_SHOP_.MENU_SHOP_L.no001_S1, PlayerParam.eShopType.EA003_S2, false ),
		/* 84 WE001_S3 */ new FLD_SHOP( MENU_SHOP_.MENU_SHOP_L.no001_S1, PlayerParam.eShopType.WE001_S3, false ),
		/* 85 WE001_S2 */ new FLD_SHOP( MENU_SHOP_.MENU_SHOP_L.no001_S1, PlayerParam.eShopType.WE001_S2, false ),
		/* 86 WE001_S1 */ new FLD_SHOP( MENU_SHOP_.MENU_SHOP_L.no001_S1, PlayerParam.eShopType.WE001_S1, false ),
		/* 87 WE003_S1 */ new FLD_SHOP( MENU_SHOP_.MENU_SHOP_L.no001_S1, PlayerParam.eShopType.WE003_S1, false ),
		/* 88 WE004_D  */ new FLD_SHOP( MENU_SHOP_.MENU_SHOP_L.ce002_D , PlayerParam.eShopType.WE004_D, true  ),
	};

	public static bool IsDepartment( PlayerParam.eShopType inType )
	{
		// Linear scan over the 19 rows; the first row with a matching shop type decides, and a
		// type missing from the table counts as not a department.
		for( int i = 0; i < fld2shopTbl.Length; i++ )
		{
			if( fld2shopTbl[i].map_shop == inType )
			{
				return fld2shopTbl[i].isDepartment;
			}
		}
		return false;
	}

	/*
	 * フィールド => ショップマップ変換
	 */
	public static PlayerParam.eShopType Seq_Fld_GetShopNum( int inMapNum )
	{
		// Map 75 gives index 5 and returns NO004_D; a map number below 70 or above 88 falls
		// outside the array and throws IndexOutOfRangeException.
		return fld2shopTbl[ inMapNum - 70 ].map_shop;
	}

	public static MENU_SHOP_.MENU_SHOP_L Seq_Fld_GetShopStr( int inMapNum )
	{
		return fld2shopTbl[ inMapNum - 70 ].shop_str;
	}

	public static bool Seq_Fld_isDepartment( int inMapNum )
	{
		return fld2shopTbl[ inMapNum - 70 ].isDepartment;
	}
}
