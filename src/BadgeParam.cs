using System.Collections.Generic;

/// <summary>
/// Badge master data, read from the table Data/badge (one row per badge id 0..303 after a header
/// line: YenBase, YenAdd, MaxLevel, NameID, LevelUpType). A MaxLevel of 1 marks a badge that is only
/// an adventure badge; NameID - 1 is the badge's art (Prefabs/Bay/Bay_Badge animation); LevelUpType
/// (0..7) is its BP curve (ParameterUtility.CalcBadgeNextBP).
/// </summary>
public class BadgeParam
{
	public class BadgeData
	{
		public int		YenBase;
		public int		YenAdd;
		public int		MaxLevel;
		public int		NameID;
		public int		LevelUpType;
	}

	private static BadgeData[] sBadge;

	public static BadgeData GetBadgeData(int inID)
	{
		if (sBadge == null)
		{
			List<int[]> rows = Item.ItemParam.ReadTable("Data/badge");
			sBadge = new BadgeData[rows.Count];
			for (int i = 0; i < rows.Count; i++)
			{
				sBadge[i] = new BadgeData { YenBase = rows[i][0], YenAdd = rows[i][1], MaxLevel = rows[i][2], NameID = rows[i][3], LevelUpType = rows[i][4] };
			}
		}
		return sBadge[inID];
	}
}
