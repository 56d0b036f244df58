/// <summary>
/// What the shops sell, read from Data/shop_item and Data/shop_quest.
/// </summary>
public class ShopItemData
{
	/// <summary>
	/// Four values per sale entry: shop id, item id (800 and up: trade-in 800 + n of QuestData),
	/// the clerk level from which it is sold, stock (1: any number of times, 0: once).
	/// </summary>
	public static readonly ushort[] ShopData = Flat(ShopDataTable("Data/shop_item"));

	/// <summary>
	/// Seven values per trade-in: the item it gives, then three pairs of needed item id and count
	/// (a count of 0 is no need).
	/// </summary>
	public static readonly ushort[] QuestData = Flat(ShopDataTable("Data/shop_quest"));

	private static ushort[,] ShopDataTable(string inPath)
	{
		return global::ShopData.Load(inPath);
	}

	private static ushort[] Flat(ushort[,] inTable)
	{
		ushort[] data = new ushort[inTable.Length];
		int n = 0;
		foreach (ushort value in inTable)
		{
			data[n++] = value;
		}
		return data;
	}
}
