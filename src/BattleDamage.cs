using UnityEngine;

/// <summary>
/// Damage put down at a point of the field: it hits the objects of the other side standing there
/// (the player's attacks hit enemies, the enemies' the player), takes their HP by the damage rule,
/// gives the damage's status ailment, and pops up the numbers; where nothing stands, a miss.
/// </summary>
public static class BattleDamage
{
	//-Enum-------------------------------------------------------------------------------------
	public enum eResult
	{
		HIT,
		MISS,
	}

	public enum eDamageSrc
	{
		PLAYER,
		ENEMY,
	}

	//-Method-----------------------------------------------------------------------------------
	/// <summary>
	/// The damage rule: the attack times the damage's power (percent), less the target's
	/// resistance (percent; below 0 it adds), at least 1.
	/// </summary>
	public static int CalcDamage(int inAttack, int inPower, int inResist)
	{
		int value = inAttack * inPower / 100;
		value = value * (100 - inResist) / 100;
		return Mathf.Max(value, 1);
	}

	public static eResult LocateDamage(eDamageSrc inSrc, DamageParam.eDamageID inID, BattleObject.AttackParam inAttack, Vector2 inPos, float inZ)
	{
		BattleManager manager = BattleManager.GetBattleManager;
		eResult result = eResult.MISS;
		if (inSrc == eDamageSrc.PLAYER)
		{
			foreach (BattleMonster monster in manager.EnemyList)
			{
				if (IsHit(monster, inPos, inZ, inAttack))
				{
					Damage(monster, inID, inAttack, monster.GetResist(DamageParam.GetDamageParam(inID).Kind));
					manager.Result.ResultHit++;
					result = eResult.HIT;
				}
			}
		}
		else
		{
			BattlePlayer player = BattlePlayer.GetBattlePlayer;
			if (IsHit(player, inPos, inZ, inAttack))
			{
				manager.Result.ResultDamage += Damage(player, inID, inAttack, player.GetResist());
				result = eResult.HIT;
			}
		}
		if (result == eResult.MISS && inSrc == eDamageSrc.PLAYER)
		{
			BattleCommonUI.GetBattleCommonUI.EntryPopMessage(PopMessageTask.eType.MISS, inPos, inZ);
		}
		return result;
	}

	/// <summary>
	/// The attack (at its point, and over its size when it has one) reaches the target.
	/// </summary>
	private static bool IsHit(BattleObject inTarget, Vector2 inPos, float inZ, BattleObject.AttackParam inAttack)
	{
		if (inTarget.HP == 0 || inTarget.IsFlag(BattleObject.eFlag.IGNORE) || inTarget.CollisionInfo.IsSleep)
		{
			return false;
		}
		Vector2 size = new Vector2(inAttack.ReSizeAttack.x, inAttack.ReSizeAttack.y);
		return inTarget.IsHitPosition(inPos, size) && Mathf.Abs(inZ - inTarget.ZOffset) <= inTarget.Height;
	}

	/// <summary>
	/// Deals the damage and pops its number; returns the damage.
	/// </summary>
	private static int Damage(BattleObject inTarget, DamageParam.eDamageID inID, BattleObject.AttackParam inAttack, int inResist)
	{
		DamageParam param = DamageParam.GetDamageParam(inID);
		int value = CalcDamage(inAttack.Attack, param.Power, inResist);
		inTarget.ReceiveDamage(value);

		PopNumberTask.eColor color = inTarget.Type == BattleObject.eBattleObjectType.PLAYER ? PopNumberTask.eColor.Red : PopNumberTask.eColor.White;
		PopNumberTask.eAttribute attribute = inResist < 0 ? PopNumberTask.eAttribute.Weak : (inResist > 0 ? PopNumberTask.eAttribute.Resist : PopNumberTask.eAttribute.Normal);
		BattleCommonUI.GetBattleCommonUI.EntryPopNumber(inTarget, value, color, attribute, 1.0f);

		if (param.Ailments != BattleObject.eAilmentsType.None && inTarget.HP > 0 && inTarget.SetAilments(param.Ailments))
		{
			BattleCommonUI.GetBattleCommonUI.EntryPopStatusAilments(inTarget);
		}
		return value;
	}
}
