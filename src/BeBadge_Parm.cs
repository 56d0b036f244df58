/// <summary>
/// The raw battle parameters of each badge (rows by badge id 0..303, 15 columns), read from the
/// table Data/badge_battle. The badge screen shows seven of them as its "MBS" values.
/// </summary>
public class BeBadge_Parm
{
	public static float[,] badgeparam = Load();

	private static float[,] Load()
	{
		System.Collections.Generic.List<int[]> rows = Item.ItemParam.ReadTable("Data/badge_battle");
		float[,] table = new float[rows.Count, 15];
		for (int i = 0; i < rows.Count; i++)
		{
			for (int j = 0; j < 15; j++)
			{
				table[i, j] = rows[i][j];
			}
		}
		return table;
	}
}
