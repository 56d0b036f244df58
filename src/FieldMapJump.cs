using UnityEngine;

/// <summary>
/// The roads between the field's maps and, per map, its exit lines and where they lead.
/// </summary>
public class FieldMapJump
{
	/// <summary>
	/// A road joins two maps; FieldParam.RoadStatus holds whether each is open.
	/// </summary>
	public enum eRoad
	{
		ShopStart,
		Ce004toShop, No001toShop, No003toShop, No004toShop, No005toShop, No006toShopUp, No006toShopDown,
		No008toShop, No009toShop, No010toShop, Ea003toShopL, Ea003toShopR, We001toShopL, We001toShopM,
		We001toShopR, We003toShop, We004toShop,
		Ce001toCe002, Ce001toCe003, Ce001toCe004, Ce001toNo008, Ce002toWe001, Ce004toSo001, So001toSo002,
		So002toEx001, We001toWe003, We003toWe004, We003toWe005, We001toMk001, Ex002toEx003, Ex003toEx004,
		Ex004toEx005, Ex005toEx006, Ex001toEx002, Ce003toEa003, Ex006toEx007,
	}

	/// <summary>
	/// A road's state: open, or closed in one of the ways FieldMarker and FieldPlayerCol tell apart
	/// (STOPNO: no arrow; STOPNONAMENOWALL: no arrow and no bump).
	/// </summary>
	public enum FLD_PASSAGE
	{
		ALLPASS,
		STOP,
		STOPNAME,
		STOPNO,
		STOPNONAMENOWALL,
	}

	/// <summary>
	/// The eight directions, clockwise from up.
	/// </summary>
	public enum eDir
	{
		U, UR, R, DR, D, DL, L, UL,
	}

	/// <summary>
	/// The exit lines. Arrow lines start at 12: minus 12 they index FieldMapLineDst. MapCenter and
	/// MapDstPos are the landing rules of a jump that has no line of its own.
	/// </summary>
	public enum eLine
	{
		Ce001_L = 12,
		Ce001_R,
		Ce001_U,
		Ce001_D,
		Ce002_L,
		Ce002_R,
		Ce003_D,
		Ce003_R,
		Ce004_U,
		Ce004_D,
		No008_R,
		Ea003_D,
		So001_U,
		So001_D,
		So002_U,
		So002_D,
		We001_L,
		We001_R,
		We001_U,
		We003_L,
		We003_U,
		We003_D,
		We004_D,
		We005_U,
		Mk001_D,
		Ex001_U,
		Ex001_D,
		Ex002_L,
		Ex002_R,
		Ex003_L,
		Ex003_R,
		Ex004_L,
		Ex004_R,
		Ex005_L,
		Ex005_R,
		Ex006_L,
		Ex006_R,
		Ex007_L,
		Ce002_Shop,
		Ce004_Shop,
		No001_Shop,
		No003_Shop,
		No004_Shop,
		No005_Shop,
		No006_ShopUp,
		No006_ShopDown,
		No008_Shop,
		No009_Shop,
		No010_Shop,
		Ea003_ShopL,
		Ea003_ShopR,
		We001_ShopL,
		We001_ShopM,
		We001_ShopR,
		We003_Shop,
		We004_Shop,
		MapCenter,
		MapDstPos,
	}

	/// <summary>
	/// One exit of a map: its road, the line the player crosses and the map it leads to.
	/// </summary>
	public class LineDst
	{
		public eRoad		mRoad;
		public eLine		mSrcLine;
		public FieldMap.eIdx	mDstMap;

		public LineDst(eRoad inRoad, eLine inSrcLine, FieldMap.eIdx inDstMap)
		{
			mRoad = inRoad;
			mSrcLine = inSrcLine;
			mDstMap = inDstMap;
		}
	}

	/// <summary>
	/// Indexed by map (FieldMap.eIdx); a map with no exits has null. Each map is one rectangle with
	/// an exit on each side that has a road; a road's two ends are the lines of its two maps. A shop's
	/// entrance is a line on a free side of its area (the shops of one area share a side) leading to
	/// the shop's map (70 and up, FieldShop); ShopStart is ce002's department store. ShopNo002 has
	/// no road.
	/// </summary>
	public static readonly LineDst[][] cLineDstTbl = new LineDst[][]
	{
		/*  0 ce001 */ new LineDst[] { new LineDst(eRoad.Ce001toNo008, eLine.Ce001_L, FieldMap.eIdx.no008), new LineDst(eRoad.Ce001toCe002, eLine.Ce001_R, FieldMap.eIdx.ce002), new LineDst(eRoad.Ce001toCe003, eLine.Ce001_U, FieldMap.eIdx.ce003), new LineDst(eRoad.Ce001toCe004, eLine.Ce001_D, FieldMap.eIdx.ce004) },
		/*  1 ce002 */ new LineDst[] { new LineDst(eRoad.Ce001toCe002, eLine.Ce002_L, FieldMap.eIdx.ce001), new LineDst(eRoad.Ce002toWe001, eLine.Ce002_R, FieldMap.eIdx.we001), new LineDst(eRoad.ShopStart, eLine.Ce002_Shop, FieldMap.eIdx.ShopCe002) },
		/*  2 ce003 */ new LineDst[] { new LineDst(eRoad.Ce001toCe003, eLine.Ce003_D, FieldMap.eIdx.ce001), new LineDst(eRoad.Ce003toEa003, eLine.Ce003_R, FieldMap.eIdx.ea003) },
		/*  3 ce004 */ new LineDst[] { new LineDst(eRoad.Ce001toCe004, eLine.Ce004_U, FieldMap.eIdx.ce001), new LineDst(eRoad.Ce004toSo001, eLine.Ce004_D, FieldMap.eIdx.so001), new LineDst(eRoad.Ce004toShop, eLine.Ce004_Shop, FieldMap.eIdx.ShopCe004) },
		/*  4 no001 */ new LineDst[] { new LineDst(eRoad.No001toShop, eLine.No001_Shop, FieldMap.eIdx.ShopNo001) },
		/*  5 no002 */ null,
		/*  6 no003 */ new LineDst[] { new LineDst(eRoad.No003toShop, eLine.No003_Shop, FieldMap.eIdx.ShopNo003) },
		/*  7 no004 */ new LineDst[] { new LineDst(eRoad.No004toShop, eLine.No004_Shop, FieldMap.eIdx.ShopNo004) },
		/*  8 no005 */ new LineDst[] { new LineDst(eRoad.No005toShop, eLine.No005_Shop, FieldMap.eIdx.ShopNo005) },
		/*  9 no006 */ new LineDst[] { new LineDst(eRoad.No006toShopUp, eLine.No006_ShopUp, FieldMap.eIdx.ShopNo006Up), new LineDst(eRoad.No006toShopDown, eLine.No006_ShopDown, FieldMap.eIdx.ShopNo006Down) },
		/* 10 no007 */ null,
		/* 11 no008 */ new LineDst[] { new LineDst(eRoad.Ce001toNo008, eLine.No008_R, FieldMap.eIdx.ce001), new LineDst(eRoad.No008toShop, eLine.No008_Shop, FieldMap.eIdx.ShopNo008) },
		/* 12 no009 */ new LineDst[] { new LineDst(eRoad.No009toShop, eLine.No009_Shop, FieldMap.eIdx.ShopNo009) },
		/* 13 no010 */ new LineDst[] { new LineDst(eRoad.No010toShop, eLine.No010_Shop, FieldMap.eIdx.ShopNo010) },
		/* 14 ea001 */ null,
		/* 15 ea002 */ null,
		/* 16 ea003 */ new LineDst[] { new LineDst(eRoad.Ce003toEa003, eLine.Ea003_D, FieldMap.eIdx.ce003), new LineDst(eRoad.Ea003toShopL, eLine.Ea003_ShopL, FieldMap.eIdx.ShopEa003L), new LineDst(eRoad.Ea003toShopR, eLine.Ea003_ShopR, FieldMap.eIdx.ShopEa003R) },
		/* 17 so001 */ new LineDst[] { new LineDst(eRoad.Ce004toSo001, eLine.So001_U, FieldMap.eIdx.ce004), new LineDst(eRoad.So001toSo002, eLine.So001_D, FieldMap.eIdx.so002) },
		/* 18 so002 */ new LineDst[] { new LineDst(eRoad.So001toSo002, eLine.So002_U, FieldMap.eIdx.so001), new LineDst(eRoad.So002toEx001, eLine.So002_D, FieldMap.eIdx.ex001) },
		/* 19 we001 */ new LineDst[] { new LineDst(eRoad.Ce002toWe001, eLine.We001_L, FieldMap.eIdx.ce002), new LineDst(eRoad.We001toWe003, eLine.We001_R, FieldMap.eIdx.we003), new LineDst(eRoad.We001toMk001, eLine.We001_U, FieldMap.eIdx.mk001), new LineDst(eRoad.We001toShopL, eLine.We001_ShopL, FieldMap.eIdx.ShopWe001L), new LineDst(eRoad.We001toShopM, eLine.We001_ShopM, FieldMap.eIdx.ShopWe001M), new LineDst(eRoad.We001toShopR, eLine.We001_ShopR, FieldMap.eIdx.ShopWe001R) },
		/* 20 we002 */ null,
		/* 21 we003 */ new LineDst[] { new LineDst(eRoad.We001toWe003, eLine.We003_L, FieldMap.eIdx.we001), new LineDst(eRoad.We003toWe004, eLine.We003_U, FieldMap.eIdx.we004), new LineDst(eRoad.We003toWe005, eLine.We003_D, FieldMap.eIdx.we005), new LineDst(eRoad.We003toShop, eLine.We003_Shop, FieldMap.eIdx.ShopWe003) },
		/* 22 we004 */ new LineDst[] { new LineDst(eRoad.We003toWe004, eLine.We004_D, FieldMap.eIdx.we003), new LineDst(eRoad.We004toShop, eLine.We004_Shop, FieldMap.eIdx.ShopWe004) },
		/* 23 we005 */ new LineDst[] { new LineDst(eRoad.We003toWe005, eLine.We005_U, FieldMap.eIdx.we003) },
		/* 24 mk001 */ new LineDst[] { new LineDst(eRoad.We001toMk001, eLine.Mk001_D, FieldMap.eIdx.we001) },
		/* 25 mk002 */ null,
		/* 26 mk003 */ null,
		/* 27 mk004 */ null,
		/* 28 mk005 */ null,
		/* 29 mk006 */ null,
		/* 30 mk007 */ null,
		/* 31 mk008 */ null,
		/* 32 mk009 */ null,
		/* 33 mk010 */ null,
		/* 34 mk011 */ null,
		/* 35 mk012 */ null,
		/* 36 mk013 */ null,
		/* 37 mk014 */ null,
		/* 38 ex001 */ new LineDst[] { new LineDst(eRoad.So002toEx001, eLine.Ex001_U, FieldMap.eIdx.so002), new LineDst(eRoad.Ex001toEx002, eLine.Ex001_D, FieldMap.eIdx.ex002) },
		/* 39 ex002 */ new LineDst[] { new LineDst(eRoad.Ex001toEx002, eLine.Ex002_L, FieldMap.eIdx.ex001), new LineDst(eRoad.Ex002toEx003, eLine.Ex002_R, FieldMap.eIdx.ex003) },
		/* 40 ex003 */ new LineDst[] { new LineDst(eRoad.Ex002toEx003, eLine.Ex003_L, FieldMap.eIdx.ex002), new LineDst(eRoad.Ex003toEx004, eLine.Ex003_R, FieldMap.eIdx.ex004) },
		/* 41 ex004 */ new LineDst[] { new LineDst(eRoad.Ex003toEx004, eLine.Ex004_L, FieldMap.eIdx.ex003), new LineDst(eRoad.Ex004toEx005, eLine.Ex004_R, FieldMap.eIdx.ex005) },
		/* 42 ex005 */ new LineDst[] { new LineDst(eRoad.Ex004toEx005, eLine.Ex005_L, FieldMap.eIdx.ex004), new LineDst(eRoad.Ex005toEx006, eLine.Ex005_R, FieldMap.eIdx.ex006) },
		/* 43 ex006 */ new LineDst[] { new LineDst(eRoad.Ex005toEx006, eLine.Ex006_L, FieldMap.eIdx.ex005), new LineDst(eRoad.Ex006toEx007, eLine.Ex006_R, FieldMap.eIdx.ex007) },
		/* 44 ex007 */ new LineDst[] { new LineDst(eRoad.Ex006toEx007, eLine.Ex007_L, FieldMap.eIdx.ex006) },
		/* 45       */ null,
		/* 46       */ null,
		/* 47       */ null,
		/* 48       */ null,
		/* 49       */ null,
		/* 50       */ null,
		/* 51       */ null,
		/* 52       */ null,
		/* 53       */ null,
		/* 54       */ null,
		/* 55       */ null,
		/* 56       */ null,
		/* 57       */ null,
		/* 58       */ null,
		/* 59       */ null,
		/* 60       */ null,
		/* 61       */ null,
		/* 62       */ null,
		/* 63       */ null,
		/* 64       */ null,
		/* 65       */ null,
		/* 66       */ null,
		/* 67       */ null,
		/* 68       */ null,
		/* 69       */ null,
		/* 70 ShopCe002 */ null,
		/* 71 ShopCe004 */ null,
		/* 72 ShopNo001 */ null,
		/* 73 ShopNo002 */ null,
		/* 74 ShopNo003 */ null,
		/* 75 ShopNo004 */ null,
		/* 76 ShopNo005 */ null,
		/* 77 ShopNo006Up */ null,
		/* 78 ShopNo006Down */ null,
		/* 79 ShopNo008 */ null,
		/* 80 ShopNo009 */ null,
		/* 81 ShopNo010 */ null,
		/* 82 ShopEa003L */ null,
		/* 83 ShopEa003R */ null,
		/* 84 ShopWe001L */ null,
		/* 85 ShopWe001M */ null,
		/* 86 ShopWe001R */ null,
		/* 87 ShopWe003 */ null,
		/* 88 ShopWe004 */ null,
	};
}
