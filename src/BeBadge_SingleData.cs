/// <summary>
/// The 44 rounds of single play of the badge mini-game (MiscParam.OtosuGame_Single_RoundNum; 31
/// is the practice), from Data/bebadge_single: per round the floor (0..8, a BayBg floor), the
/// players (this player and the computer players; as many as the round's names in the ranking),
/// the computer players' badge and their level.
/// </summary>
public class BeBadge_SingleData
{
	public const int STAGE_NUM = 44;

	public string[] stagename = new string[STAGE_NUM];
	public int[,] SingleData;

	public BeBadge_SingleData()
	{
		System.Collections.Generic.List<int[]> rows = Item.ItemParam.ReadTable("Data/bebadge_single");
		SingleData = new int[STAGE_NUM, rows[0].Length];
		for (int i = 0; i < STAGE_NUM; i++)
		{
			stagename[i] = "ROUND" + i.ToString("00");
			for (int j = 0; j < rows[i].Length; j++)
			{
				SingleData[i, j] = rows[i][j];
			}
		}
	}
}
