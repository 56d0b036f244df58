using UnityEngine;

/// <summary>
/// Shaded ground of the field maps: where it lies and the tint a character takes in it, per map.
/// The maps of the field (each one lit rectangle, FieldDef) have no shaded ground.
/// </summary>
public class FieldShadow
{
	/// <summary>
	/// Indexed by map (FieldMap.eIdx, shops included).
	/// </summary>
	public static Color[] DarkColor = NewDarkColor();

	public static bool IsShadow(Vector2 inFieldPos)
	{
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
