using System;

/// <summary>
/// The battle about to be fought: its id, its enemy sets and the flags the battle reads.
/// </summary>
public class BattleParam
{
	//-Enum-------------------------------------------------------------------------------------
	public enum eBattleID
	{
		B1_SPB_01, B1_SPB_02, B1_SPB_03,
		B2_SPB_01, B2_SPB_02, B2_SPB_03,
		B7_SPB_01, B7_SPB_02,
		E1_SPB_01, E1_SPB_02, E1_SPB_03, E1_SPB_04, E1_SPB_05,
		E3_SPB_01,
		R1_SPB_03,
		TUTORIAL_02, TUTORIAL_06, TUTORIAL_07, TUTORIAL_08,
	}

	[Flags]
	public enum eBattleFlag
	{
		NOREPLAY_BGM	= 1 << 0,	// the battle does not start its BGM again
		NOSTOP_BGM		= 1 << 1,	// the BGM playing before the battle goes on
	}

	//-Const------------------------------------------------------------------------------------
	public const int cEnemySetMax = 4;

	//-Member-----------------------------------------------------------------------------------
	private eBattleID	mID;
	public int[]		EnemySet			= { 0, -1, -1, -1 };	// until an ID is set: enemy set 0 alone
	public int			CurrentEnemySetID;
	public bool			IsBossBattle;								// the bosses share one HP gauge
	public int			BossMaxHP;
	public int			BossNowHP;

	private static BattleParam sBattleParam = new BattleParam();
	private static eBattleFlag sBattleFlag;

	public static BattleParam GetBattleParam
	{
		get { return sBattleParam; }
	}

	/// <summary>
	/// The battle about to be fought; setting it takes its enemy sets from the battle table
	/// (Data/battle: one row per eBattleID, the enemy set of each round, -1 for none).
	/// </summary>
	public eBattleID ID
	{
		get { return mID; }
		set
		{
			mID = value;
			int[] row = Item.ItemParam.ReadTable("Data/battle")[(int)value];
			for (int i = 0; i < cEnemySetMax; i++)
			{
				EnemySet[i] = row[i];
			}
		}
	}

	/// <summary>
	/// The player has all six badges set and each is a black one: a dark barrier of rank B.
	/// </summary>
	public bool IsBadgeBlackSix
	{
		get
		{
			foreach (PlayerParam.SetBadgeInfo info in PlayerParam.GetPlayerParam.SetBadge.SetBadgeArray)
			{
				if (info.ID == PlayerParam.cEmptyBadge)
				{
					return false;
				}
				BadgeParam.BadgeData data = BadgeParam.GetBadgeData(info.ID);
				if (data.PsychicsID != BadgeParam.ePsychicsType.DARKBARRIER_T || data.PsychicsRank != (int)BadgeParam.ePsychicsRank.B)
				{
					return false;
				}
			}
			return true;
		}
	}

	//-Method-----------------------------------------------------------------------------------
	public static void SetBattleFlag(eBattleFlag inFlag)
	{
		sBattleFlag |= inFlag;
	}

	public static bool IsBattleFlag(eBattleFlag inFlag)
	{
		return (sBattleFlag & inFlag) != 0;
	}

	/// <summary>
	/// The flags last one battle: the result screen clears them.
	/// </summary>
	public static void ClearBattleFlag()
	{
		sBattleFlag = 0;
	}
}
