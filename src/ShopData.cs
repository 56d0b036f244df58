/// <summary>
/// Shop master data, read from Data/shop (one row per shop id, PlayerParam.eShopType order) and
/// Data/shop_cast (one row per clerk id).
/// </summary>
public class ShopData
{
	/// <summary>
	/// By shop id: 0 clerk id (65535 for a department store), 1 background (a department store's
	/// background code, else the shop's background 0..13), 2 BGM (added to MscDepart, modulo 3),
	/// 3 board icon (an item id), 4 the department store the shop stands in (65535 for none).
	/// </summary>
	public static readonly ushort[,] ShopDataArray = Load("Data/shop");

	/// <summary>
	/// By clerk id: 0 portrait (0..31), 1 first voice number (the greeting; the others follow),
	/// 2 friendship for one level.
	/// </summary>
	public static readonly ushort[,] ShopCastArray = Load("Data/shop_cast");

	public static ushort[,] Load(string inPath)
	{
		System.Collections.Generic.List<int[]> rows = Item.ItemParam.ReadTable(inPath);
		ushort[,] table = new ushort[rows.Count, rows[0].Length];
		for (int i = 0; i < rows.Count; i++)
		{
			for (int j = 0; j < rows[i].Length; j++)
			{
				table[i, j] = (ushort)rows[i][j];
			}
		}
		return table;
	}
}
