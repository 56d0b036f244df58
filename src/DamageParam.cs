/// <summary>
/// The kinds of damage an attack deals, and their parameters from the damage table
/// (Data/damage_param: one row per eDamageID: power in percent of the attacker's attack, kind
/// 0 slash or 1 psych (the resistance that counts), the status ailment it gives or -1).
/// </summary>
public class DamageParam
{
	//-Enum-------------------------------------------------------------------------------------
	public enum eDamageID
	{
		PHYSICS_S,
		OTAMA_UG_0,
		FIREWORKS_P,
		PSYCHOBOMB_T,
		FREEZE_SET_FIRST,
		FREEZE_SET_1,
		FREEZE_SET_2,
		FREEZE_SET_3,
		OBSBOMB_P,
		ROCKBIND_T,
		SWORD_01B,
		SWORD_03,
		SWORD_05,
		SWORD_06,
		FIREBARRIER,
		DARKBARRIER,
		DARKBARRIER_BLACK,
		DARKBARRIER_BLACK_TRUE,
	}

	public enum eDamageKind
	{
		Slash,
		Psych,
	}

	//-Member-----------------------------------------------------------------------------------
	public int			Power;
	public eDamageKind	Kind;
	public BattleObject.eAilmentsType	Ailments;

	private static DamageParam[] sTable;

	//-Method-----------------------------------------------------------------------------------
	public static DamageParam GetDamageParam(eDamageID inID)
	{
		if (sTable == null)
		{
			System.Collections.Generic.List<int[]> rows = Item.ItemParam.ReadTable("Data/damage_param");
			sTable = new DamageParam[rows.Count];
			for (int i = 0; i < rows.Count; i++)
			{
				sTable[i] = new DamageParam { Power = rows[i][0], Kind = (eDamageKind)rows[i][1], Ailments = (BattleObject.eAilmentsType)(rows[i][2] + 1) };
			}
		}
		return sTable[(int)inID];
	}
}
