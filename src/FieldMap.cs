using UnityEngine;

/// <summary>
/// The field's maps.
/// </summary>
public class FieldMap
{
	/// <summary>
	/// Map index, as FieldParam.FldMap holds it: the areas in FieldMarker.cName order (10 is a
	/// second no001), then ex007; the shops from 70 in FieldShop.fld2shopTbl order.
	/// </summary>
	public enum eIdx
	{
		ce001, ce002, ce003, ce004,
		no001, no002, no003, no004, no005, no006, no007, no008, no009, no010,
		ea001, ea002, ea003,
		so001, so002,
		we001, we002, we003, we004, we005,
		mk001, mk002, mk003, mk004, mk005, mk006, mk007, mk008, mk009, mk010, mk011, mk012, mk013, mk014,
		ex001, ex002, ex003, ex004, ex005, ex006, ex007,

		ShopCe002 = 70, ShopCe004, ShopNo001, ShopNo002, ShopNo003, ShopNo004, ShopNo005,
		ShopNo006Up, ShopNo006Down, ShopNo008, ShopNo009, ShopNo010, ShopEa003L, ShopEa003R,
		ShopWe001L, ShopWe001M, ShopWe001R, ShopWe003, ShopWe004,
	}

	/// <summary>
	/// Depth of an exit line: a player this far inside the map edge at an arrow is on the line.
	/// </summary>
	private const float cLineDepth = 60f;

	/// <summary>
	/// Half the length of an exit line along the map edge.
	/// </summary>
	private const float cLineHalfLength = 80f;

	/// <summary>
	/// How far inside its line's arrow a player entering by a road stands.
	/// </summary>
	private const float cEnterStep = 30f;

	/// <summary>
	/// The table number of a map (FieldDef.eNo): the areas keep their index, the shops follow them.
	/// </summary>
	public static FieldDef.eNo IdxToNo(eIdx inIdx)
	{
		if ((int)inIdx >= (int)eIdx.ShopCe002)
		{
			return (FieldDef.eNo)((int)FieldDef.eNo.ShopCe002 + (int)inIdx - (int)eIdx.ShopCe002);
		}
		return (FieldDef.eNo)(int)inIdx;
	}

	/// <summary>
	/// The map of a table number (the reverse of IdxToNo).
	/// </summary>
	public static eIdx NoToIdx(FieldDef.eNo inNo)
	{
		if ((int)inNo >= (int)FieldDef.eNo.ShopCe002)
		{
			return (eIdx)((int)eIdx.ShopCe002 + (int)inNo - (int)FieldDef.eNo.ShopCe002);
		}
		return (eIdx)(int)inNo;
	}

	/// <summary>
	/// The exit line of map inMap that the player at inPos stands on (isHit), or null. isWall: the
	/// line's road is not open (FieldParam.RoadStatus), so it blocks instead of jumping. inMove is
	/// the step just taken (zero when the player is only placed).
	/// </summary>
	public static FieldMapJump.LineDst PlayerIsOut(int inMap, Vector2 inPos, out bool isWall, out bool isHit, Vector2 inMove)
	{
		isWall = false;
		isHit = false;
		FieldMapJump.LineDst[] row = FieldMapJump.cLineDstTbl[inMap];
		if (row == null)
		{
			return null;
		}
		foreach (FieldMapJump.LineDst lineDst in row)
		{
			if ((int)lineDst.mSrcLine < 12 || lineDst.mSrcLine == FieldMapJump.eLine.MapCenter || lineDst.mSrcLine == FieldMapJump.eLine.MapDstPos)
			{
				continue;
			}
			// The closed dark ramen shop has no entrance (FieldMarker shows no arrow for it).
			if (lineDst.mDstMap == eIdx.ShopWe001L && Global.GetFieldParam().GetGlobalFlg(FieldParam.FLD_GLOBAL_FLG.DARKRAMEN_CLOSE))
			{
				continue;
			}
			int line = (int)lineDst.mSrcLine - 12;
			Vector2 arrow = FieldMapLineDst.GetArrowPos(line);
			Vector2 inward = Inward(FieldMapLineDst.GetDir(line));
			Vector2 d = inPos - arrow;
			// Along the edge and into the map from the arrow.
			float depth = d.x * inward.x + d.y * inward.y;
			float side = d.x * inward.y - d.y * inward.x;
			if (depth > cLineDepth || Mathf.Abs(side) > cLineHalfLength)
			{
				continue;
			}
			isHit = true;
			isWall = Global.GetFieldParam().RoadStatus[(int)lineDst.mRoad] != FieldMapJump.FLD_PASSAGE.ALLPASS;
			return lineDst;
		}
		return null;
	}

	/// <summary>
	/// Where the player enters map inMap by road inRoad: one step inside that road's line of the
	/// map, so the player stands on it (FieldPlayerCol then waits for a step off the line before
	/// it may jump back). A map without that road is entered at its centre (eLine.MapCenter).
	/// </summary>
	public static Vector2 GetEnterPos(int inMap, FieldMapJump.eRoad inRoad)
	{
		FieldMapJump.LineDst[] row = FieldMapJump.cLineDstTbl[inMap];
		if (row != null)
		{
			foreach (FieldMapJump.LineDst lineDst in row)
			{
				if (lineDst.mRoad == inRoad && (int)lineDst.mSrcLine >= 12 && lineDst.mSrcLine != FieldMapJump.eLine.MapCenter && lineDst.mSrcLine != FieldMapJump.eLine.MapDstPos)
				{
					int line = (int)lineDst.mSrcLine - 12;
					return FieldMapLineDst.GetArrowPos(line) + Inward(FieldMapLineDst.GetDir(line)) * cEnterStep;
				}
			}
		}
		return GetCenterPos(inMap);
	}

	/// <summary>
	/// The centre of map inMap (of its priority frame, FieldDef).
	/// </summary>
	public static Vector2 GetCenterPos(int inMap)
	{
		Rect frame = FieldDef.GetPriFrame((int)IdxToNo((eIdx)inMap));
		return new Vector2(frame.x + frame.width / 2f, frame.y + frame.height / 2f);
	}

	/// <summary>
	/// Into the map, against the way an arrow of inDir points out of it.
	/// </summary>
	private static Vector2 Inward(FieldMapJump.eDir inDir)
	{
		switch (inDir)
		{
		case FieldMapJump.eDir.L:	return new Vector2(1f, 0f);
		case FieldMapJump.eDir.R:	return new Vector2(-1f, 0f);
		case FieldMapJump.eDir.U:	return new Vector2(0f, -1f);
		default:					return new Vector2(0f, 1f);
		}
	}
}
