using UnityEngine;

/// <summary>
/// The arrow lines of the field (FieldMapJump.eLine minus 12): where each arrow stands, on the
/// edge of its map, and the way it points out of the map.
/// </summary>
public static class FieldMapLineDst
{
	private class LineInfo
	{
		public Vector2				mArrowPos;
		public FieldMapJump.eDir	mDir;

		public LineInfo(Vector2 inArrowPos, FieldMapJump.eDir inDir)
		{
			mArrowPos = inArrowPos;
			mDir = inDir;
		}
	}

	private static readonly LineInfo[] cLineTbl = new LineInfo[]
	{
		/* Ce001_L  */ new LineInfo(new Vector2(  40,  560), FieldMapJump.eDir.L),
		/* Ce001_R  */ new LineInfo(new Vector2(1640,  560), FieldMapJump.eDir.R),
		/* Ce001_U  */ new LineInfo(new Vector2( 840, 1080), FieldMapJump.eDir.U),
		/* Ce001_D  */ new LineInfo(new Vector2( 840,   40), FieldMapJump.eDir.D),
		/* Ce002_L  */ new LineInfo(new Vector2(  40,  560), FieldMapJump.eDir.L),
		/* Ce002_R  */ new LineInfo(new Vector2(1640,  560), FieldMapJump.eDir.R),
		/* Ce003_D  */ new LineInfo(new Vector2( 840,   40), FieldMapJump.eDir.D),
		/* Ce003_R  */ new LineInfo(new Vector2(1640,  560), FieldMapJump.eDir.R),
		/* Ce004_U  */ new LineInfo(new Vector2( 840, 1080), FieldMapJump.eDir.U),
		/* Ce004_D  */ new LineInfo(new Vector2( 840,   40), FieldMapJump.eDir.D),
		/* No008_R  */ new LineInfo(new Vector2(1640,  560), FieldMapJump.eDir.R),
		/* Ea003_D  */ new LineInfo(new Vector2( 840,   40), FieldMapJump.eDir.D),
		/* So001_U  */ new LineInfo(new Vector2( 840, 1080), FieldMapJump.eDir.U),
		/* So001_D  */ new LineInfo(new Vector2( 840,   40), FieldMapJump.eDir.D),
		/* So002_U  */ new LineInfo(new Vector2( 840, 1080), FieldMapJump.eDir.U),
		/* So002_D  */ new LineInfo(new Vector2( 840,   40), FieldMapJump.eDir.D),
		/* We001_L  */ new LineInfo(new Vector2(  40,  560), FieldMapJump.eDir.L),
		/* We001_R  */ new LineInfo(new Vector2(1640,  560), FieldMapJump.eDir.R),
		/* We001_U  */ new LineInfo(new Vector2( 840, 1080), FieldMapJump.eDir.U),
		/* We003_L  */ new LineInfo(new Vector2(  40,  560), FieldMapJump.eDir.L),
		/* We003_U  */ new LineInfo(new Vector2( 840, 1080), FieldMapJump.eDir.U),
		/* We003_D  */ new LineInfo(new Vector2( 840,   40), FieldMapJump.eDir.D),
		/* We004_D  */ new LineInfo(new Vector2( 840,   40), FieldMapJump.eDir.D),
		/* We005_U  */ new LineInfo(new Vector2( 840, 1080), FieldMapJump.eDir.U),
		/* Mk001_D  */ new LineInfo(new Vector2( 840,   40), FieldMapJump.eDir.D),
		/* Ex001_U  */ new LineInfo(new Vector2( 840, 1080), FieldMapJump.eDir.U),
		/* Ex001_D  */ new LineInfo(new Vector2( 840,   40), FieldMapJump.eDir.D),
		/* Ex002_L  */ new LineInfo(new Vector2(  40,  560), FieldMapJump.eDir.L),
		/* Ex002_R  */ new LineInfo(new Vector2(1640,  560), FieldMapJump.eDir.R),
		/* Ex003_L  */ new LineInfo(new Vector2(  40,  560), FieldMapJump.eDir.L),
		/* Ex003_R  */ new LineInfo(new Vector2(1640,  560), FieldMapJump.eDir.R),
		/* Ex004_L  */ new LineInfo(new Vector2(  40,  560), FieldMapJump.eDir.L),
		/* Ex004_R  */ new LineInfo(new Vector2(2200,  560), FieldMapJump.eDir.R),
		/* Ex005_L  */ new LineInfo(new Vector2(  40,  560), FieldMapJump.eDir.L),
		/* Ex005_R  */ new LineInfo(new Vector2(1640,  560), FieldMapJump.eDir.R),
		/* Ex006_L  */ new LineInfo(new Vector2(  40,  560), FieldMapJump.eDir.L),
		/* Ex006_R  */ new LineInfo(new Vector2(2200,  560), FieldMapJump.eDir.R),
		/* Ex007_L  */ new LineInfo(new Vector2(  40,  560), FieldMapJump.eDir.L),
		/* Ce002_Shop     */ new LineInfo(new Vector2( 840, 1080), FieldMapJump.eDir.U),
		/* Ce004_Shop     */ new LineInfo(new Vector2(1640,  560), FieldMapJump.eDir.R),
		/* No001_Shop     */ new LineInfo(new Vector2( 840, 1080), FieldMapJump.eDir.U),
		/* No003_Shop     */ new LineInfo(new Vector2( 840, 1080), FieldMapJump.eDir.U),
		/* No004_Shop     */ new LineInfo(new Vector2( 840, 1080), FieldMapJump.eDir.U),
		/* No005_Shop     */ new LineInfo(new Vector2( 840, 1080), FieldMapJump.eDir.U),
		/* No006_ShopUp   */ new LineInfo(new Vector2( 840, 1080), FieldMapJump.eDir.U),
		/* No006_ShopDown */ new LineInfo(new Vector2( 840,   40), FieldMapJump.eDir.D),
		/* No008_Shop     */ new LineInfo(new Vector2( 840, 1080), FieldMapJump.eDir.U),
		/* No009_Shop     */ new LineInfo(new Vector2( 840, 1080), FieldMapJump.eDir.U),
		/* No010_Shop     */ new LineInfo(new Vector2( 840, 1080), FieldMapJump.eDir.U),
		/* Ea003_ShopL    */ new LineInfo(new Vector2(  40,  560), FieldMapJump.eDir.L),
		/* Ea003_ShopR    */ new LineInfo(new Vector2(1640,  560), FieldMapJump.eDir.R),
		/* We001_ShopL    */ new LineInfo(new Vector2( 420,   40), FieldMapJump.eDir.D),
		/* We001_ShopM    */ new LineInfo(new Vector2( 840,   40), FieldMapJump.eDir.D),
		/* We001_ShopR    */ new LineInfo(new Vector2(1260,   40), FieldMapJump.eDir.D),
		/* We003_Shop     */ new LineInfo(new Vector2(1640,  560), FieldMapJump.eDir.R),
		/* We004_Shop     */ new LineInfo(new Vector2( 840, 1080), FieldMapJump.eDir.U),
	};

	public static Vector2 GetArrowPos(int inLine)
	{
		return cLineTbl[inLine].mArrowPos;
	}

	public static FieldMapJump.eDir GetDir(int inLine)
	{
		return cLineTbl[inLine].mDir;
	}
}
