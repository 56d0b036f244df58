/*
 * Snapshots the living enemies at construction and walks them in order. Reset rewinds without
 * rescanning, so enemies that die later stay in the set.
 */
using System.Collections;
using System.Collections.Generic;

public class SPMonsterIterator
{
	public SPMonsterIterator()
	{
		this.mEnemyList = new List<BattleObject>();
		ArrayList enemyList = BattleManager.GetBattleManager.EnemyList;
		for (int i = 0; i < enemyList.Count; i++)
		{
			BattleObject battleObject = enemyList[i] as BattleObject;
			if (!battleObject.IsFlag(BattleObject.eFlag.DEAD))
			{
				this.mEnemyList.Add(battleObject);
			}
		}
		this.mIndex = 0;
		this.mMax = this.mEnemyList.Count;
	}

	public int Max
	{
		get
		{
			return this.mMax;
		}
	}

	/// <summary>
	/// Reading GetNext advances the cursor, so read it once per item after checking HasNext; past
	/// the end it returns null.
	/// </summary>
	public BattleObject GetNext
	{
		get
		{
			BattleObject result = null;
			if (this.mIndex < this.mMax)
			{
				result = this.mEnemyList[this.mIndex];
				this.mIndex++;
			}
			return result;
		}
	}

	public bool HasNext
	{
		get
		{
			return this.mIndex < this.mMax;
		}
	}

	public void Reset()
	{
		this.mIndex = 0;
	}

	private List<BattleObject> mEnemyList;

	private int mIndex;

	private int mMax;
}
