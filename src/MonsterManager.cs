using UnityEngine;

/// <summary>
/// The enemies of the battle: it brings on the enemies of an enemy set (Data/enemy_set: the BGM,
/// then up to four enemies as noise report records, -1 for none) on the right of the field.
/// </summary>
public class MonsterManager
{
	//-Const------------------------------------------------------------------------------------
	private const int cEnemyColumn = 1;
	private static readonly Vector2 cEntryPosition = new Vector2(600.0f, 320.0f);
	private static readonly Vector2 cEntryInterval = new Vector2(90.0f, 80.0f);

	//-Member-----------------------------------------------------------------------------------
	private static MonsterManager sInstance;

	public MonsterManager()
	{
		sInstance = this;
	}

	public static MonsterManager Instance
	{
		get { return sInstance; }
	}

	//-Method-----------------------------------------------------------------------------------
	/// <summary>
	/// Brings on the enemies of an enemy set into the battle's enemy list.
	/// </summary>
	public void EntryEnemySet(int inEnemySetID)
	{
		int[] row = Item.ItemParam.ReadTable("Data/enemy_set")[inEnemySetID];
		for (int i = cEnemyColumn; i < row.Length; i++)
		{
			if (row[i] < 0)
			{
				continue;
			}
			int n = i - cEnemyColumn;
			Vector2 pos = cEntryPosition + new Vector2(cEntryInterval.x * n, cEntryInterval.y * (n % 2 == 0 ? n / 2 : -(n + 1) / 2));
			BattleManager.GetBattleManager.EnemyList.Add(new BattleMonster(row[i], pos));
		}
	}
}
