using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Shaded ground of the field maps: where it lies and the tint a character takes in it, per map.
/// </summary>
public class FieldShadow
{
	/// <summary>
	/// Indexed by map (FieldMap.eIdx, shops included).
	/// </summary>
	public static Color[] DarkColor = NewDarkColor();

	/// <summary>
	/// The shaded rectangles (Data/field_shadow: the map as FieldMap.eIdx, then x0, y0, x1, y1 in
	/// field units, edges included).
	/// </summary>
	private static List<int[]> sShadowRect;

	/// <summary>
	/// True when inFieldPos lies in a shaded rectangle of the current map.
	/// </summary>
	public static bool IsShadow(Vector2 inFieldPos)
	{
		if (sShadowRect == null)
		{
			sShadowRect = Item.ItemParam.ReadTable("Data/field_shadow");
		}
		foreach (int[] rect in sShadowRect)
		{
			if (rect[0] == Global.GetFieldParam().FldMap && inFieldPos.x >= rect[1] && inFieldPos.y >= rect[2] && inFieldPos.x <= rect[3] && inFieldPos.y <= rect[4])
			{
				return true;
			}
		}
		return false;
	}

	private static Color[] NewDarkColor()
	{
		Color[] colors = new Color[(int)FieldMap.eIdx.ShopWe004 + 1];
		for (int i = 0; i < colors.Length; i++)
		{
			colors[i] = new Color(0.6f, 0.6f, 0.6f, 1f);
		}
		return colors;
	}
}
