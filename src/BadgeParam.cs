using System.Collections.Generic;

/// <summary>
/// Badge master data, read from the table Data/badge (one row per badge id 0..303 after a header
/// line: YenBase, YenAdd, MaxLevel, then the psychic, brand, level-up curve, class, attack, gauge,
/// boot and reboot values, ability and trigger of the badge screen, and the name id). A MaxLevel of
/// 1 marks a badge that is only an adventure badge. PsychicsID and AbilityID 9999 are none.
/// NameID - 1 is the badge's art (Prefabs/Bay/Bay_Badge animation); LevelUpType (0..7) is its BP
/// curve (ParameterUtility.CalcBadgeNextBP).
/// </summary>
public class BadgeParam
{
	/// <summary>
	/// Badge class D1..D5; the badge screen counts it from D1 (0..4).
	/// </summary>
	public enum eClass
	{
		D1 = 1,
	}

	/// <summary>
	/// Gauge kind: 0 and PAIR have no gauge, NORMAL and STOCK count uses, the others run on time.
	/// </summary>
	public enum eBadgeGaugeType
	{
		NORMAL	= 1,
		STOCK	= 2,
		PAIR	= 4,
	}

	/// <summary>
	/// The psychic a badge gives in battle (BadgeData.PsychicsID; None 9999). The letter says what
	/// boots it: P a held touch or drag, T a tap, S a slash, C a circle, M a shake or the microphone.
	/// Ids 7 and 15 (which no badge of the table has) are none.
	/// </summary>
	public enum ePsychicsType
	{
		FIREWORKS_P		= 0,
		PSYCHOBOMB_T	= 1,
		ICEBIND_P		= 2,
		ROCKBIND_T		= 3,
		BLACKHOLE_C		= 4,
		SWEEPER_P		= 5,
		OBSBOMB_P		= 6,
		STRIKESPEAR_S	= 8,
		THRUSTLANCE_T	= 9,
		VOLCANICUPPER_S	= 10,
		VORTEXSABER_C	= 11,
		VORTEXSABER_M	= 12,
		FIREBARRIER_T	= 13,
		WATERBARRIER_T	= 14,
		DARKBARRIER_T	= 16,
		None			= 9999,
	}

	/// <summary>
	/// The rank of a badge's psychic (BadgeData.PsychicsRank).
	/// </summary>
	public enum ePsychicsRank
	{
		B,
		A,
		S,
		X,
		MAX,
	}

	/// <summary>
	/// The columns of a psychic's rank values (Data/psychics_rank) where they have a meaning of
	/// their own; otherwise each psychic reads them by index.
	/// </summary>
	public enum ePsychicsRankValue
	{
		HOLD_TIME,
		SIGN_UP,
		BARRIER_VALUE,
	}

	public class BadgeData
	{
		public int		YenBase;
		public int		YenAdd;
		public int		MaxLevel;
		public ePsychicsType	PsychicsID;
		public int		PsychicsRank;
		public int		Brand;
		public int		LevelUpType;
		public eClass	Class;
		public int		AttackBase;
		public int		AttackAdd;
		public eBadgeGaugeType	GaugeType;
		public int		GaugeBase;
		public int		GaugeAdd;
		public int		BootType;
		public int		BootBase;
		public int		BootAdd;
		public int		ReBootType;
		public int		ReBootBase;
		public int		ReBootAdd;
		public int		AbilityID;
		public int		PsychicsTrigger;
		public int		NameID;
	}

	private static BadgeData[] sBadge;

	//-Member-----------------------------------------------------------------------------------
	/// <summary>The psychic of a badge in battle and its rank.</summary>
	public ePsychicsType	PsychicsID;
	public ePsychicsRank	PsychicsRank;

	public static BadgeData GetBadgeData(int inID)
	{
		if (sBadge == null)
		{
			List<int[]> rows = Item.ItemParam.ReadTable("Data/badge");
			sBadge = new BadgeData[rows.Count];
			for (int i = 0; i < rows.Count; i++)
			{
				int[] r = rows[i];
				sBadge[i] = new BadgeData { YenBase = r[0], YenAdd = r[1], MaxLevel = r[2],
					PsychicsID = (ePsychicsType)r[3], PsychicsRank = r[4], Brand = r[5], LevelUpType = r[6], Class = (eClass)r[7],
					AttackBase = r[8], AttackAdd = r[9], GaugeType = (eBadgeGaugeType)r[10], GaugeBase = r[11], GaugeAdd = r[12],
					BootType = r[13], BootBase = r[14], BootAdd = r[15], ReBootType = r[16], ReBootBase = r[17], ReBootAdd = r[18],
					AbilityID = r[19], PsychicsTrigger = r[20], NameID = r[21] };
			}
		}
		return sBadge[inID];
	}
}
