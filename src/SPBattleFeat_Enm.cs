/*
 * Snapshots each living enemy's screen position, depth offset and direction when constructed, lets
 * callers run callbacks over those snapshot entries, and writes the saved values back when the
 * feat ends. The entry count is fixed at construction, so enemies that die later keep their
 * entries. FeatEnm_End or Destroy drops the array, after which the invoke methods must not run
 * while the count is above zero.
 */
using System;
using System.Collections;
using UnityEngine;

public class SPBattleFeat_Enm
{
	public SPBattleFeat_Enm()
	{
		this.mEnemyList = BattleManager.GetBattleManager.EnemyList;
		// S_FeatEnm_SaveObj both fills pfeatenm and returns its length.
		this.s_num_enm = this.S_FeatEnm_SaveObj();
	}

	public static void ScreenCovertWrap(BattleObject obj, Vector2 screenPosition)
	{
		obj.ScreenPosition = screenPosition;
	}

	private int S_FeatEnm_GetNum()
	{
		int num = 0;
		for (int i = 0; i < this.mEnemyList.Count; i++)
		{
			BattleObject battleObject = this.mEnemyList[i] as BattleObject;
			if (!battleObject.IsFlag(BattleObject.eFlag.DEAD))
			{
				num++;
			}
		}
		return num;
	}

	private void S_FeatEnm_SetCatch()
	{
		for (int i = 0; i < this.mEnemyList.Count; i++)
		{
			BattleObject battleObject = this.mEnemyList[i] as BattleObject;
			battleObject.SetFlag(BattleObject.eFlag.CATCH);
		}
	}

	private void S_FeatEnm_RstCatch()
	{
		for (int i = 0; i < this.mEnemyList.Count; i++)
		{
			BattleObject battleObject = this.mEnemyList[i] as BattleObject;
			battleObject.DeleteFlag(BattleObject.eFlag.CATCH);
		}
	}

	/// <summary>
	/// Counts first to size the array, then fills it in list order while skipping DEAD enemies; a
	/// list of 5 with 2 dead yields 3 entries.
	/// </summary>
	private int S_FeatEnm_SaveObj()
	{
		int num = this.S_FeatEnm_GetNum();
		this.pfeatenm = new SPBattleFeat_Enm.BtlFeat_Enm[num];
		int i = 0;
		int num2 = 0;
		while (i < this.mEnemyList.Count)
		{
			BattleObject battleObject = this.mEnemyList[i] as BattleObject;
			if (!battleObject.IsFlag(BattleObject.eFlag.DEAD))
			{
				this.pfeatenm[num2].enemyObje = battleObject;
				this.pfeatenm[num2].saveScreenX = battleObject.ScreenPosition.x;
				this.pfeatenm[num2].saveScreenY = battleObject.ScreenPosition.y;
				this.pfeatenm[num2].saveScreenZ = battleObject.ZOffset;
				this.pfeatenm[num2].saveDirection = battleObject.Dir;
				num2++;
			}
			i++;
		}
		return num;
	}

	private void S_FeatEnm_ReqObj(BattleObject.eRequestType req)
	{
		for (int i = 0; i < this.mEnemyList.Count; i++)
		{
			BattleObject battleObject = this.mEnemyList[i] as BattleObject;
			battleObject.SetRequest(req);
		}
	}

	/// <summary>
	/// Skips enemies that have died since the snapshot, whereas S_FeatEnm_RestoreObj writes back
	/// every entry.
	/// </summary>
	private void S_FeatEnm_ResetPos()
	{
		for (int i = 0; i < this.pfeatenm.Length; i++)
		{
			BattleObject battleObject = this.pfeatenm[i].enemyObje;
			if (!battleObject.IsFlag(BattleObject.eFlag.DEAD))
			{
				battleObject.ScreenPosition = new Vector2(this.pfeatenm[i].saveScreenX, this.pfeatenm[i].saveScreenY);
				battleObject.ZOffset = this.pfeatenm[i].saveScreenZ;
				battleObject.Dir = this.pfeatenm[i].saveDirection;
			}
		}
	}

	private void S_FeatEnm_RestoreObj()
	{
		for (int i = 0; i < this.pfeatenm.Length; i++)
		{
			// The struct is a copy, but enemyObje is a reference, so the writes below reach the
			// enemy object.
			SPBattleFeat_Enm.BtlFeat_Enm btlFeat_Enm = this.pfeatenm[i];
			SPBattleFeat_Enm.ScreenCovertWrap(btlFeat_Enm.enemyObje, new Vector2(btlFeat_Enm.saveScreenX, btlFeat_Enm.saveScreenY));
			btlFeat_Enm.enemyObje.Dir = btlFeat_Enm.saveDirection;
			btlFeat_Enm.enemyObje.ZOffset = btlFeat_Enm.saveScreenZ;
		}
	}

	public void FeatEnm_End()
	{
		this.S_FeatEnm_RestoreObj();
		this.pfeatenm = null;
	}

	public void Destroy()
	{
		this.pfeatenm = null;
	}

	/// <summary>
	/// Reaches every enemy in the list, dead ones included, not just the snapshot entries.
	/// </summary>
	public void FeatEnm_CatchAll()
	{
		this.S_FeatEnm_ReqObj(BattleObject.eRequestType.SPECIAL);
	}

	public void FeatEnm_ResetPos()
	{
		this.S_FeatEnm_ResetPos();
	}

	/// <summary>
	/// Each callback gets a copy of the entry, so changes to its work fields are lost; use
	/// FeatEnm_InvokeFuncRef to keep them in the array.
	/// </summary>
	public void FeatEnm_InvokeFunc(SPBattleFeat_Enm.InFunc func)
	{
		int num = this.s_num_enm;
		for (int i = 0; i < num; i++)
		{
			func(this.pfeatenm[i]);
		}
	}

	public void FeatEnm_InvokeFuncRef(SPBattleFeat_Enm.InRefFunc func)
	{
		int num = this.s_num_enm;
		for (int i = 0; i < num; i++)
		{
			func(ref this.pfeatenm[i]);
		}
	}

	public SPBattleFeat_Enm.BtlFeat_Enm[] GetFeatEnm()
	{
		return this.pfeatenm;
	}

	public int FeatEnm_GetNumEnm()
	{
		return this.s_num_enm;
	}

	private SPBattleFeat_Enm.BtlFeat_Enm[] pfeatenm;

	private ArrayList mEnemyList;

	private int s_num_enm;

	public delegate void InFunc(SPBattleFeat_Enm.BtlFeat_Enm featenm);

	public delegate void InRefFunc(ref SPBattleFeat_Enm.BtlFeat_Enm featenm);

	public struct BtlFeat_Enm
	{
		public BattleObject enemyObje;

		public float saveScreenX;

		public float saveScreenY;

		public float saveScreenZ;

		public BattleObject.eBattleObjectDir saveDirection;

		/// <summary>
		/// Work fields for callbacks to carry values between invocations; this class never reads
		/// them.
		/// </summary>
		public float wkU16a;

		public float wkU16b;

		public float wkU16c;

		public float wkS16a;

		public float wkS16b;

		public float wkS16c;

		public float wkFX32a;

		public float wkFX32b;

		public float wkFX32c;

		public float wkFX32d;
	}
}
