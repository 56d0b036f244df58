/*
 * Gives fixed depth constants for field layers and turns a screen y into a character depth between
 * -10 and 0 within the current map's frame. Setup_Pri loads that frame for the current map and
 * must run before GetPriority. Until then the unit default frame is used.
 */
using UnityEngine;

public class FieldPri
{
	public const float PRI_CAMERA = -100f;

	public const float PRI_BADGE = -90f;

	public const float PRI_UI = -90f;

	public const float PRI_UI_BASE = -89f;

	public const float PRI_UI_MAPNAME = -90f;

	public const float PRI_DETAIL = -90f;

	public const float PRI_LOCATITLE = -89f;

	public const float PRI_LOCATITLE_TEXT = -90f;

	public const float PRI_CHAIN = -89f;

	public const float PRI_CURSOR = -88f;

	public const float PRI_MARKER = -87f;

	public const float PRI_NSYMBOL = -85f;

	public const float PRI_NSYMBOL_EFFECT = -84f;

	public const float PRI_FUKIDASI_ADD = -70f;

	public const float PRI_FUKIDASI_FRONT = -81f;

	public const float PRI_SCAN_SCAN = -25f;

	public const float PRI_SCAN_NEKU = -47f;

	public const float PRI_CIRCLE = -45f;

	public const float PRI_MANPU_ADD = -20f;

	public const float PRI_MANPU_ADD_WE005 = -45f;

	public const float PRI_WE005_LIGHT = -40f;

	public const float PRI_MAP_FRONT_FRONT = -20f;

	public const float PRI_MAP_FRONT_BACK = -10f;

	public const float PRI_NSYMBOL_DOOR = -3.9f;

	public const float PRI_CHR_FRONT = -10f;

	public const float PRI_CHR_BACK = 0f;

	public const float PRI_WALL_ADD = 0.1f;

	public const float PRI_KIRAKIRA_ADD = -46f;

	public const float PRI_MAP_BACK_FRONT = 0f;

	public const float PRI_MAP_BACK_BACK = 10f;

	public const float PRI_SCAN_SYMBOL = 0f;

	public const float PRI_SCAN_FLARE = 1f;

	public const float PRI_SCAN_FLARE2 = 1.2f;

	public const float PRI_SCAN_BACK = 2f;

	public const float PRI_BACK = 100f;

	/// <summary>
	/// Defaults to a unit rect, so the height is nonzero before Setup_Pri runs.
	/// </summary>
	private static Rect mFrame = new Rect(0f, 0f, 1f, 1f);

	public static void Setup_Pri()
	{
		FieldPri.mFrame = FieldDef.GetPriFrame((int)FieldMap.IdxToNo((FieldMap.eIdx)Global.GetFieldParam().FldMap));
	}

	/// <summary>
	/// The y offset is clamped into the frame height, then inverted, so the frame top gives -10 and
	/// the bottom gives 0. With frame y 100, height 200 and inY 150, the offset is 50, giving 1 -
	/// 0.25 = 0.75 and a result of -7.5.
	/// </summary>
	public static float GetPriority(float inY)
	{
		float num = inY - FieldPri.mFrame.y;
		if (num < 0f)
		{
			num = 0f;
		}
		else if (num > FieldPri.mFrame.height)
		{
			num = FieldPri.mFrame.height;
		}
		num = 1f - num / FieldPri.mFrame.height;
		return -10f * num;
	}
}
