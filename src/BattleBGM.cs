using UnityEngine;

/// <summary>
/// The battle's music: each enemy set names its BGM in the enemy set table.
/// </summary>
public static class BattleBGM
{
	/// <summary>
	/// Starts the BGM of the current enemy set.
	/// </summary>
	public static void SetBattleBGM()
	{
		int[] row = Item.ItemParam.ReadTable("Data/enemy_set")[BattleParam.GetBattleParam.CurrentEnemySetID];
		SoundManager.PlayBGM((SoundManager.eBGMLabel)row[0]);
	}
}
