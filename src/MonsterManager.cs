using UnityEngine;
using elledex;

/// <summary>
/// The enemies of the battle: it brings on the enemies of an enemy set (Data/enemy_set: the BGM,
/// then up to four enemies as monster parameter ids, -1 for none) on the right of the field, and
/// runs their fibers (the enemies and their shots) each frame. An enemy whose class is joined
/// (MonsterFactory) moves as its class says; any other stands as a plain BattleMonster of its
/// noise report record.
/// </summary>
public class MonsterManager
{
	//-Const------------------------------------------------------------------------------------
	private const int cEnemyColumn = 1;
	private static readonly Vector2 cEntryPosition = new Vector2(600.0f, 320.0f);
	private static readonly Vector2 cEntryInterval = new Vector2(90.0f, 80.0f);
	private const string cParamPath = "Data/monster_param";
	/// <summary>The monster parameter id of ENM000's version a.</summary>
	private const int cENM000a = 137;

	//-Member-----------------------------------------------------------------------------------
	private static MonsterManager sInstance;

	public MonsterManager()
	{
		sInstance = this;
		Param = Params.Load(cParamPath);
		FiberManager = new SceneDriver.FiberManager();
		ENM000.ResetENM000();
		BattleUtility.BossList.Clear();
	}

	/// <summary>The monster parameter table, by monster parameter id.</summary>
	public Params.Param[] Param { get; private set; }
	public SceneDriver.FiberManager FiberManager { get; private set; }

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
			Monster monster = MonsterFactory(row[i], pos);
			if (monster != null)
			{
				EntryMonster(monster);
			}
			else
			{
				BattleManager.GetBattleManager.EnemyList.Add(new BattleMonster(int.Parse(Param[row[i]][Params.Member.Report]), pos));
			}
		}
	}

	/// <summary>
	/// The enemy of a monster parameter id at a point of the field; null for one whose class is
	/// not joined.
	/// </summary>
	public Monster MonsterFactory(int inParamID, Vector2 inPos)
	{
		switch (inParamID)
		{
		case 0:
		case cENM000a:
			return new ENM000(inParamID, inPos.x, inPos.y);
		case (int)EnemyData.EnemyKind.BOS_15_16:
			return new BOSS15(inParamID, inPos.x, inPos.y);
		}
		return null;
	}

	/// <summary>
	/// Brings an enemy on: it starts (its sprite and battle object), its battle object joins the
	/// enemy list and its fiber runs from the next frame.
	/// </summary>
	public void EntryMonster(Monster inMonster)
	{
		inMonster.OnInitialize();
		inMonster.OnStart();
		BattleManager.GetBattleManager.EnemyList.Add(inMonster.BattleMonster);
		FiberManager.Attach(inMonster);
	}

	/// <summary>
	/// A frame of every fiber.
	/// </summary>
	public void UpdateFiber()
	{
		FiberManager.Update();
	}
}
