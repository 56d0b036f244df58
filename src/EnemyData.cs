/// <summary>
/// The enemies by their monster parameter ids (rows of Data/monster_param): the bosses follow the
/// 96 noise records.
/// </summary>
public class EnemyData
{
	//-Enum-------------------------------------------------------------------------------------
	public enum EnemyKind
	{
		GKO_RYG = 96,
		BOS_ARO,
		BOS_DSM,
		BOS_FLY,
		BOS_ICE,
		BOS_KKR,
		BOS_LSP,
		BOS_MAZ,
		BOS_MK1,
		BOS_MK2,
		BOS_MK3,
		BOS_MK4,
		BOS_MK5,
		BOS_MK6,
		BOS_N01,
		BON_NOR,
		BOS_N02,
		BOS_N03,
		BOS_N04,
		BOS_N05,
		BOS_N06,
		BOS_N07,
		BOS_N08,
		BOS_N09,
		BOS_N10,
		BOS_N11,
		BOS_N12,
		BOS_N13,
		BOS_N14,
		BOS_N15,
		BOS_N16,
		BOS_PLA,
		BOS_REX,
		BOS_RYG,
		BOS_MOX,
		BOS_MOX2,
		BOS_15_16,
		BOS_15_16_3,
		BOS_SBS,
		BOS_N06_2,
		BOS_MAZ_2,
	}
}

/// <summary>
/// The enemy sets that fight as one (two bosses together).
/// </summary>
public enum EMonsterSet
{
	NONE,
	BOS_15_16,
	BOS_15_16_2,
	BOS_SEC,
}
