using System;
using System.IO;

/// <summary>
/// The player's save data: progress, Neku and the partners, badges, items and records. The save
/// file holds it through Serialize and Deserialize, in the order the fields are written there.
/// </summary>
public class PlayerParam
{
	//-Enum-------------------------------------------------------------------------------------

	/// <summary>
	/// Chapters 0..21: seven days each for Shiki, Joshua and Beat, then the secret chapter.
	/// </summary>
	public enum eChapterType
	{
		Shiki_Day1, Shiki_Day2, Shiki_Day3, Shiki_Day4, Shiki_Day5, Shiki_Day6, Shiki_Day7,
		Joshua_Day1, Joshua_Day2, Joshua_Day3, Joshua_Day4, Joshua_Day5, Joshua_Day6, Joshua_Day7,
		Beat_Day1, Beat_Day2, Beat_Day3, Beat_Day4, Beat_Day5, Beat_Day6, Beat_Day7,
		Secret,
		None,
	}

	[Flags]
	public enum eGameFlag
	{
		BackupSave	= 1 << 0,
	}

	[Flags]
	public enum eMenuFlag
	{
		BGMStart	= 1 << 0,
	}

	/// <summary>
	/// None is 0: the screens test Partner != 0 for "has a partner" and index their per-character
	/// tables by it (0 Neku, then Shiki, Joshua, Beat).
	/// </summary>
	public enum ePartnerType
	{
		None,
		Shiki,
		Joshua,
		Beat,
	}

	/// <summary>
	/// Shops by id. A department store (_D) is followed by the shops on its floors (_S1..), which
	/// UIDepartLayout reaches as the department's id + 1, + 2 and so on.
	/// </summary>
	public enum eShopType
	{
		CE002_D, CE002_S1, CE002_S2, CE002_S3, CE002_S4,
		CE004_D, CE004_S1, CE004_S2, CE004_S3,
		NO001_S1, NO002_S1, NO003_S1,
		NO004_D, NO004_S1, NO004_S2, NO004_S3, NO004_S4,
		NO005_D, NO005_S1, NO005_S2, NO005_S3, NO005_S4,
		NO006_S1, NO006_S2,
		NO008_D, NO008_S1, NO008_S2, NO008_S3,
		NO009_D, NO009_S1, NO009_S2, NO009_S3,
		NO010_S1, EA003_S1, EA003_S2, WE001_S3, WE001_S2, WE001_S1, WE003_S1,
		WE004_D, WE004_S1, WE004_S2, WE004_S3,
		MAX,
	}

	/// <summary>
	/// The fifteen brands, in the order of the brand name table.
	/// </summary>
	public enum eBrandType
	{
		Brand01, Brand02, Brand03, Brand04, Brand05, Brand06, Brand07, Brand08,
		Brand09, Brand10, Brand11, Brand12, Brand13, Brand14, Brand15,
		MAX,
	}

	/// <summary>
	/// Same order as UITopLayout.DIFFICULTY_.
	/// </summary>
	public enum eDifficultyType
	{
		EASY,
		NORMAL,
		HARD,
		ULTIMATE,
	}

	/// <summary>
	/// The areas, in the order of the area name table (MENU_MAP_): 0..20 have brand trends,
	/// mk001..mk013 are the special-brand areas.
	/// </summary>
	public enum eFieldType
	{
		ce001, ce002, ce003, ce004, no001, no002, no003, no004, no005, no006,
		no008, no009, no010, ea001, ea002, ea003, so001, so002, we001, we003,
		we004, we005, mk001, mk002, mk003, mk004, mk005, mk006, mk007, mk008,
		mk009, mk010, mk011, mk012, mk013, ex001, ex002, ex003, ex004, ex005,
		ex006, mk000,
		MAX,
	}

	/// <summary>
	/// Per-area menu map flags. Bit 0 marks an area whose name is known.
	/// </summary>
	[Flags]
	public enum eMenuMapFlag
	{
		HelpEnable	= 1 << 0,
		Exclamation	= 1 << 1,
	}

	/// <summary>
	/// Order of the badge lists on the badge screen.
	/// </summary>
	public enum eBadgeSortType
	{
		None,
		Number,
		Psychic,
		BattleCount,
	}

	/// <summary>
	/// The slot a set badge works in.
	/// </summary>
	public enum eBadgeSlotType
	{
		Main,
		Sub,
		Always,
	}

	/// <summary>
	/// Badge classes counted from BadgeParam.eClass.D1: one Human and one InnerSpirit per deck, an
	/// Ability badge once, TwoCount and ThreeCount badges up to two and three times.
	/// </summary>
	public enum eBadgeClass
	{
		Human,
		InnerSpirit,
		Ability,
		TwoCount,
		ThreeCount,
	}

	/// <summary>
	/// What sets off a badge's psychic in battle; None and Always work all the time.
	/// </summary>
	public enum eButtleTrgType
	{
		None,
		Always,
	}

	//-Const------------------------------------------------------------------------------------
	public const ushort	cEmptyBadge		= 65535;	// 空きバッヂ
	public const ushort	cEmptyItem		= 9999;		// 空きアイテム
	public const int	cDeckMax		= 4;
	public const int	cDeckSlotMax	= 6;
	public const int	cStockBadgeMax	= 256;
	public const int	cMasterBadgeMax	= 304;
	public const int	cEquipMax		= 4;
	public const int	cChapterMax		= 22;
	public const int	cQuestMax		= 4;
	public const int	cNoizeMax		= 96;
	public const int	cAbilityMax		= 280;
	public const int	cTrendMapMax	= 21;
	public const int	cTrendBrandMax	= 13;
	public const int	cShopCastMax	= 35;
	public const int	cShopQuestMax	= 64;

	//-Class------------------------------------------------------------------------------------

	/// <summary>
	/// Equipped item ids; cEmptyItem is an empty slot. Food is the food eaten (the item screen's
	/// food slot), Stomack what is left of it to digest and StomackMax what can still be eaten today.
	/// </summary>
	public class EquipInfo
	{
		public ushort[] Item = { cEmptyItem, cEmptyItem, cEmptyItem, cEmptyItem };
		public ushort	Food		= cEmptyItem;
		public ushort	Stomack;
		public ushort	StomackMax;
	}

	public class NekuInfo
	{
		public ushort	LevelNow	= 1;
		public ushort	LevelMax	= 1;
		public uint		Exp;
		public int		HPMax;
		public ushort	AtkBase;
		public ushort	DefBase;
		public eDifficultyType	Difficulty	= eDifficultyType.NORMAL;
		public uint		Yen;
		public ushort	Luck;
		public EquipInfo	Equip	= new EquipInfo();
		public ePartnerType	Partner	= ePartnerType.None;
		public ushort	Brave;
		public eBadgeSortType	BadgeSortMode;
		public bool		IsBadgeAutoSort;
		public bool		IsCheckBadge;		// バッジのクイック売却
		public ushort	Deck;				// 使用中のデッキ 0..3
	}

	public class PartnerInfo
	{
		public ushort	AtkBase;
		public ushort	DefBase;
		public EquipInfo	Equip	= new EquipInfo();
		public ushort	Brave;
		public ushort	Sync;
	}

	public class PartnerData
	{
		public PartnerInfo[] PartnerArray = { new PartnerInfo(), new PartnerInfo(), new PartnerInfo() };
	}

	/// <summary>
	/// A badge set in a deck slot.
	/// </summary>
	public struct SetBadgeInfo
	{
		public ushort	ID;
		public ushort	Level;
		public ushort	BPBattle;
		public ushort	BPAccess;
		public ushort	BPSleep;
		public eBadgeSlotType	Slot;
		public bool		IsNowGet;
		public uint		BattleCount;
	}

	public class DeckBadgeData
	{
		public SetBadgeInfo[,] DeckBadgeArray = new SetBadgeInfo[cDeckMax, cDeckSlotMax];

		public DeckBadgeData()
		{
			for (int i = 0; i < cDeckMax; i++)
			{
				for (int j = 0; j < cDeckSlotMax; j++)
				{
					DeckBadgeArray[i, j].ID = cEmptyBadge;
				}
			}
		}
	}

	public struct StockBadgeInfo
	{
		public ushort	ID;
		public ushort	Level;
		public bool		IsNowGet;
		public ushort	BPAccess;
		public ushort	BPBattle;
		public ushort	BPSleep;
		public uint		BattleCount;
	}

	/// <summary>
	/// The badges set now: a copy of the current deck's row.
	/// </summary>
	public class SetBadgeData
	{
		public SetBadgeInfo[] SetBadgeArray = new SetBadgeInfo[cDeckSlotMax];

		public SetBadgeData()
		{
			for (int i = 0; i < cDeckSlotMax; i++)
			{
				SetBadgeArray[i].ID = cEmptyBadge;
			}
		}
	}

	public class StockBadgeData
	{
		public StockBadgeInfo[] StockBadgeArray = new StockBadgeInfo[cStockBadgeMax];

		public StockBadgeData()
		{
			for (int i = 0; i < cStockBadgeMax; i++)
			{
				StockBadgeArray[i].ID = cEmptyBadge;
			}
		}
	}

	/// <summary>
	/// An adventure badge: one entry per badge id, stacking up to 99.
	/// </summary>
	public struct MasterBadgeInfo
	{
		public ushort	ID;
		public ushort	Level;
		public bool		IsNowGet;
		public ushort	Num;
		public uint		BattleCount;
	}

	public class MasterBadgeData
	{
		public MasterBadgeInfo[] MasterBadgeArray = new MasterBadgeInfo[cMasterBadgeMax];

		public MasterBadgeData()
		{
			for (int i = 0; i < cMasterBadgeMax; i++)
			{
				MasterBadgeArray[i].ID = cEmptyBadge;
				MasterBadgeArray[i].Level = 1;
			}
		}
	}

	/// <summary>
	/// A stocked item: ID is its index (item id - 304) once held, cEmptyItem before.
	/// </summary>
	public class StockItemInfo
	{
		public ushort	ID	= cEmptyItem;
		public ushort	Num;
		public bool		IsNowGet;
	}

	public class StockItemData
	{
		public StockItemInfo[] StockItemArray = new StockItemInfo[Item.ItemParam.GetItemMax()];

		public StockItemData()
		{
			for (int i = 0; i < StockItemArray.Length; i++)
			{
				StockItemArray[i] = new StockItemInfo();
			}
		}
	}

	public struct ItemGetInfo
	{
		public bool		IsAbilityFlag;
	}

	public class ItemGetData
	{
		public ItemGetInfo[] ItemGetArray = new ItemGetInfo[cAbilityMax];
	}

	public struct NoizeReportInfo
	{
		public ushort	MinLevel;
		public ushort	Drop;
		public ushort	DefeatNum;
	}

	public class NoizeReportData
	{
		public NoizeReportInfo[] Report = new NoizeReportInfo[cNoizeMax];
	}

	public class NoizeTimeData
	{
		public float[] BestTime = new float[cNoizeMax];
	}

	/// <summary>
	/// The records shown to friends and sent to the leaderboard.
	/// </summary>
	public class ReportData
	{
		public uint		EsperPoint;
		public ushort	NoizeNum;
		public ushort	MasterBudgeNum;
		public ushort	ItemNum;
		public float	TimeAttack;
	}

	public class PastReportData
	{
		public eChapterType	Chapter;
	}

	public class ChapterQuestInfo
	{
		public bool[] IsClear = new bool[cQuestMax];
	}

	public class ChapterQuestData
	{
		public ChapterQuestInfo[] Flags = new ChapterQuestInfo[cChapterMax];

		public ChapterQuestData()
		{
			for (int i = 0; i < cChapterMax; i++)
			{
				Flags[i] = new ChapterQuestInfo();
			}
		}
	}

	/// <summary>
	/// An area's brand ranking, first place first.
	/// </summary>
	public class TrendInfo
	{
		public eBrandType[] Ranking = new eBrandType[cTrendBrandMax];

		public TrendInfo()
		{
			for (int i = 0; i < cTrendBrandMax; i++)
			{
				Ranking[i] = (eBrandType)i;
			}
		}
	}

	public class TrendData
	{
		public TrendInfo[] TrendInfoArray = new TrendInfo[cTrendMapMax];

		public TrendData()
		{
			for (int i = 0; i < cTrendMapMax; i++)
			{
				TrendInfoArray[i] = new TrendInfo();
			}
		}
	}

	public class MenuMapFlagData
	{
		public eMenuMapFlag[] MenuMapFlagArray = new eMenuMapFlag[(int)eFieldType.MAX];
	}

	/// <summary>
	/// Which shops are open, by shop id. The chapters that open shops one by one have not joined:
	/// a new game has every shop open.
	/// </summary>
	public class ShopOpenFlagData
	{
		public bool[] OpenArray = new bool[(int)eShopType.MAX];

		public ShopOpenFlagData()
		{
			for (int i = 0; i < OpenArray.Length; i++)
			{
				OpenArray[i] = true;
			}
		}

		public bool Get(int inShop)
		{
			return OpenArray[inShop];
		}
	}

	/// <summary>
	/// A shop clerk's level (from 1) and friendship.
	/// </summary>
	public class ShopCastInfo
	{
		public ushort	Level	= 1;
		public uint		Friendship;
	}

	//-Member-----------------------------------------------------------------------------------
	public eChapterType		ChapterID;
	public eGameFlag		GameFlag;
	public eMenuFlag		MenuFlag;
	public NekuInfo			Neku			= new NekuInfo();
	public PartnerData		Partner			= new PartnerData();
	public DeckBadgeData	DeckBadge		= new DeckBadgeData();
	public SetBadgeData		SetBadge		= new SetBadgeData();
	public StockBadgeData	StockBadge		= new StockBadgeData();
	public MasterBadgeData	MasterBadge		= new MasterBadgeData();
	public StockItemData	StockItem		= new StockItemData();
	public ItemGetData		ItemGet			= new ItemGetData();
	public NoizeReportData	NoizeReport		= new NoizeReportData();
	public NoizeTimeData	NoizeTime		= new NoizeTimeData();
	public ReportData		Report			= new ReportData();
	public PastReportData	PastReport		= new PastReportData();
	public ChapterQuestData	ChapterQuest	= new ChapterQuestData();
	public eFieldType		MenuMap;
	public ushort			TutorialCount;			// tutorial scenes seen so far
	public bool[]			ChapterFlag		= new bool[ChapterStub.cFlagMax];	// the current chapter's story flags
	public MenuMapFlagData	MenuMapFlags	= new MenuMapFlagData();
	public TrendData		Trend			= new TrendData();
	public float			TotalPlayTime;
	public eShopType		ShopID;
	public eShopType		ShopIDDP;
	public ShopOpenFlagData	ShopOpenFlag	= new ShopOpenFlagData();
	public ShopCastInfo[]	ShopCast		= NewShopCast();
	public bool[]			ShopQuestFlag	= new bool[cShopQuestMax];
	public uint				equipEnterTime;

	private static PlayerParam sPlayerParam = new PlayerParam();

	public static PlayerParam GetPlayerParam
	{
		get { return sPlayerParam; }
	}

	/// <summary>
	/// Replaces the save data with a new one (Global.SetPlayerParam).
	/// </summary>
	internal static void Set(PlayerParam inParam)
	{
		sPlayerParam = inParam;
	}

	public static PlayerParam SetPlayerParam
	{
		set { sPlayerParam = value; }
	}

	//-Method-----------------------------------------------------------------------------------

	private static ShopCastInfo[] NewShopCast()
	{
		ShopCastInfo[] casts = new ShopCastInfo[cShopCastMax];
		for (int i = 0; i < cShopCastMax; i++)
		{
			casts[i] = new ShopCastInfo();
		}
		return casts;
	}

	/// <summary>
	/// The partner's data, or null for a type that has none.
	/// </summary>
	public PartnerInfo GetPartnerInfo(ePartnerType inPartner)
	{
		if (inPartner < ePartnerType.Shiki || inPartner > ePartnerType.Beat)
		{
			return null;
		}
		return Partner.PartnerArray[(int)inPartner - 1];
	}

	/// <summary>
	/// Brings the report up to date before a save: the farthest chapter reached (the given one, or
	/// the current one for None), and the noise, master badge and item counts, which never drop
	/// below what was recorded.
	/// </summary>
	public void SavePastReportDataMake(eChapterType inChapter)
	{
		eChapterType chapter = (inChapter == eChapterType.None) ? ChapterID : inChapter;
		if (chapter != eChapterType.None && chapter > PastReport.Chapter)
		{
			PastReport.Chapter = chapter;
		}
		Report.NoizeNum = (ushort)ParameterUtility.GetNoizeReportFillNum();
		Report.MasterBudgeNum = (ushort)ParameterUtility.GetMasterBadgeFillNum();
		Report.ItemNum = (ushort)ParameterUtility.GetItemListFillNum();
	}

	/// <summary>
	/// The one brand that a special-brand area (mk001..mk013) sells, in area order.
	/// </summary>
	public static eBrandType GetPorkCityEnableBrand(eFieldType inField)
	{
		return (eBrandType)(inField - eFieldType.mk001);
	}

	public void Serialize(BinaryWriter w)
	{
		w.Write((int)ChapterID);
		w.Write((int)GameFlag);
		w.Write((int)MenuFlag);
		WriteNeku(w);
		foreach (PartnerInfo partner in Partner.PartnerArray)
		{
			w.Write(partner.AtkBase);
			w.Write(partner.DefBase);
			WriteEquip(w, partner.Equip);
			w.Write(partner.Brave);
			w.Write(partner.Sync);
		}
		foreach (SetBadgeInfo info in DeckBadge.DeckBadgeArray)
		{
			WriteSetBadge(w, info);
		}
		foreach (SetBadgeInfo info in SetBadge.SetBadgeArray)
		{
			WriteSetBadge(w, info);
		}
		foreach (StockBadgeInfo info in StockBadge.StockBadgeArray)
		{
			w.Write(info.ID);
			w.Write(info.Level);
			w.Write(info.IsNowGet);
			w.Write(info.BPAccess);
			w.Write(info.BPBattle);
			w.Write(info.BPSleep);
			w.Write(info.BattleCount);
		}
		foreach (MasterBadgeInfo info in MasterBadge.MasterBadgeArray)
		{
			w.Write(info.ID);
			w.Write(info.Level);
			w.Write(info.IsNowGet);
			w.Write(info.Num);
			w.Write(info.BattleCount);
		}
		foreach (StockItemInfo info in StockItem.StockItemArray)
		{
			w.Write(info.ID);
			w.Write(info.Num);
			w.Write(info.IsNowGet);
		}
		foreach (ItemGetInfo info in ItemGet.ItemGetArray)
		{
			w.Write(info.IsAbilityFlag);
		}
		foreach (NoizeReportInfo info in NoizeReport.Report)
		{
			w.Write(info.MinLevel);
			w.Write(info.Drop);
			w.Write(info.DefeatNum);
		}
		foreach (float time in NoizeTime.BestTime)
		{
			w.Write(time);
		}
		w.Write(Report.EsperPoint);
		w.Write(Report.NoizeNum);
		w.Write(Report.MasterBudgeNum);
		w.Write(Report.ItemNum);
		w.Write(Report.TimeAttack);
		w.Write(TotalPlayTime);
		w.Write((int)PastReport.Chapter);
		foreach (ChapterQuestInfo info in ChapterQuest.Flags)
		{
			foreach (bool clear in info.IsClear)
			{
				w.Write(clear);
			}
		}
		w.Write((int)MenuMap);
		w.Write(TutorialCount);
		foreach (bool flag in ChapterFlag)
		{
			w.Write(flag);
		}
		foreach (eMenuMapFlag flag in MenuMapFlags.MenuMapFlagArray)
		{
			w.Write((int)flag);
		}
		foreach (TrendInfo info in Trend.TrendInfoArray)
		{
			foreach (eBrandType brand in info.Ranking)
			{
				w.Write((int)brand);
			}
		}
		w.Write((int)ShopID);
		w.Write((int)ShopIDDP);
		foreach (bool open in ShopOpenFlag.OpenArray)
		{
			w.Write(open);
		}
		foreach (ShopCastInfo cast in ShopCast)
		{
			w.Write(cast.Level);
			w.Write(cast.Friendship);
		}
		foreach (bool flag in ShopQuestFlag)
		{
			w.Write(flag);
		}
		w.Write(equipEnterTime);
	}

	public void Deserialize(BinaryReader r)
	{
		ChapterID = (eChapterType)r.ReadInt32();
		GameFlag = (eGameFlag)r.ReadInt32();
		MenuFlag = (eMenuFlag)r.ReadInt32();
		ReadNeku(r);
		foreach (PartnerInfo partner in Partner.PartnerArray)
		{
			partner.AtkBase = r.ReadUInt16();
			partner.DefBase = r.ReadUInt16();
			ReadEquip(r, partner.Equip);
			partner.Brave = r.ReadUInt16();
			partner.Sync = r.ReadUInt16();
		}
		for (int i = 0; i < cDeckMax; i++)
		{
			for (int j = 0; j < cDeckSlotMax; j++)
			{
				DeckBadge.DeckBadgeArray[i, j] = ReadSetBadge(r);
			}
		}
		for (int i = 0; i < cDeckSlotMax; i++)
		{
			SetBadge.SetBadgeArray[i] = ReadSetBadge(r);
		}
		for (int i = 0; i < cStockBadgeMax; i++)
		{
			StockBadge.StockBadgeArray[i].ID = r.ReadUInt16();
			StockBadge.StockBadgeArray[i].Level = r.ReadUInt16();
			StockBadge.StockBadgeArray[i].IsNowGet = r.ReadBoolean();
			StockBadge.StockBadgeArray[i].BPAccess = r.ReadUInt16();
			StockBadge.StockBadgeArray[i].BPBattle = r.ReadUInt16();
			StockBadge.StockBadgeArray[i].BPSleep = r.ReadUInt16();
			StockBadge.StockBadgeArray[i].BattleCount = r.ReadUInt32();
		}
		for (int i = 0; i < cMasterBadgeMax; i++)
		{
			MasterBadge.MasterBadgeArray[i].ID = r.ReadUInt16();
			MasterBadge.MasterBadgeArray[i].Level = r.ReadUInt16();
			MasterBadge.MasterBadgeArray[i].IsNowGet = r.ReadBoolean();
			MasterBadge.MasterBadgeArray[i].Num = r.ReadUInt16();
			MasterBadge.MasterBadgeArray[i].BattleCount = r.ReadUInt32();
		}
		foreach (StockItemInfo info in StockItem.StockItemArray)
		{
			info.ID = r.ReadUInt16();
			info.Num = r.ReadUInt16();
			info.IsNowGet = r.ReadBoolean();
		}
		for (int i = 0; i < cAbilityMax; i++)
		{
			ItemGet.ItemGetArray[i].IsAbilityFlag = r.ReadBoolean();
		}
		for (int i = 0; i < cNoizeMax; i++)
		{
			NoizeReport.Report[i].MinLevel = r.ReadUInt16();
			NoizeReport.Report[i].Drop = r.ReadUInt16();
			NoizeReport.Report[i].DefeatNum = r.ReadUInt16();
		}
		for (int i = 0; i < cNoizeMax; i++)
		{
			NoizeTime.BestTime[i] = r.ReadSingle();
		}
		Report.EsperPoint = r.ReadUInt32();
		Report.NoizeNum = r.ReadUInt16();
		Report.MasterBudgeNum = r.ReadUInt16();
		Report.ItemNum = r.ReadUInt16();
		Report.TimeAttack = r.ReadSingle();
		TotalPlayTime = r.ReadSingle();
		PastReport.Chapter = (eChapterType)r.ReadInt32();
		foreach (ChapterQuestInfo info in ChapterQuest.Flags)
		{
			for (int j = 0; j < cQuestMax; j++)
			{
				info.IsClear[j] = r.ReadBoolean();
			}
		}
		MenuMap = (eFieldType)r.ReadInt32();
		TutorialCount = r.ReadUInt16();
		for (int i = 0; i < ChapterStub.cFlagMax; i++)
		{
			ChapterFlag[i] = r.ReadBoolean();
		}
		for (int i = 0; i < (int)eFieldType.MAX; i++)
		{
			MenuMapFlags.MenuMapFlagArray[i] = (eMenuMapFlag)r.ReadInt32();
		}
		foreach (TrendInfo info in Trend.TrendInfoArray)
		{
			for (int j = 0; j < cTrendBrandMax; j++)
			{
				info.Ranking[j] = (eBrandType)r.ReadInt32();
			}
		}
		ShopID = (eShopType)r.ReadInt32();
		ShopIDDP = (eShopType)r.ReadInt32();
		for (int i = 0; i < ShopOpenFlag.OpenArray.Length; i++)
		{
			ShopOpenFlag.OpenArray[i] = r.ReadBoolean();
		}
		foreach (ShopCastInfo cast in ShopCast)
		{
			cast.Level = r.ReadUInt16();
			cast.Friendship = r.ReadUInt32();
		}
		for (int i = 0; i < cShopQuestMax; i++)
		{
			ShopQuestFlag[i] = r.ReadBoolean();
		}
		equipEnterTime = r.ReadUInt32();
	}

	private void WriteNeku(BinaryWriter w)
	{
		w.Write(Neku.LevelNow);
		w.Write(Neku.LevelMax);
		w.Write(Neku.Exp);
		w.Write(Neku.HPMax);
		w.Write(Neku.AtkBase);
		w.Write(Neku.DefBase);
		w.Write((int)Neku.Difficulty);
		w.Write(Neku.Yen);
		w.Write(Neku.Luck);
		WriteEquip(w, Neku.Equip);
		w.Write((int)Neku.Partner);
		w.Write(Neku.Brave);
		w.Write((int)Neku.BadgeSortMode);
		w.Write(Neku.IsBadgeAutoSort);
		w.Write(Neku.IsCheckBadge);
		w.Write(Neku.Deck);
	}

	private void ReadNeku(BinaryReader r)
	{
		Neku.LevelNow = r.ReadUInt16();
		Neku.LevelMax = r.ReadUInt16();
		Neku.Exp = r.ReadUInt32();
		Neku.HPMax = r.ReadInt32();
		Neku.AtkBase = r.ReadUInt16();
		Neku.DefBase = r.ReadUInt16();
		Neku.Difficulty = (eDifficultyType)r.ReadInt32();
		Neku.Yen = r.ReadUInt32();
		Neku.Luck = r.ReadUInt16();
		ReadEquip(r, Neku.Equip);
		Neku.Partner = (ePartnerType)r.ReadInt32();
		Neku.Brave = r.ReadUInt16();
		Neku.BadgeSortMode = (eBadgeSortType)r.ReadInt32();
		Neku.IsBadgeAutoSort = r.ReadBoolean();
		Neku.IsCheckBadge = r.ReadBoolean();
		Neku.Deck = r.ReadUInt16();
	}

	private static void WriteSetBadge(BinaryWriter w, SetBadgeInfo inInfo)
	{
		w.Write(inInfo.ID);
		w.Write(inInfo.Level);
		w.Write(inInfo.BPBattle);
		w.Write(inInfo.BPAccess);
		w.Write(inInfo.BPSleep);
		w.Write((int)inInfo.Slot);
		w.Write(inInfo.IsNowGet);
		w.Write(inInfo.BattleCount);
	}

	private static SetBadgeInfo ReadSetBadge(BinaryReader r)
	{
		SetBadgeInfo info = new SetBadgeInfo();
		info.ID = r.ReadUInt16();
		info.Level = r.ReadUInt16();
		info.BPBattle = r.ReadUInt16();
		info.BPAccess = r.ReadUInt16();
		info.BPSleep = r.ReadUInt16();
		info.Slot = (eBadgeSlotType)r.ReadInt32();
		info.IsNowGet = r.ReadBoolean();
		info.BattleCount = r.ReadUInt32();
		return info;
	}

	private static void WriteEquip(BinaryWriter w, EquipInfo inEquip)
	{
		foreach (ushort id in inEquip.Item)
		{
			w.Write(id);
		}
		w.Write(inEquip.Food);
		w.Write(inEquip.Stomack);
		w.Write(inEquip.StomackMax);
	}

	private static void ReadEquip(BinaryReader r, EquipInfo inEquip)
	{
		for (int i = 0; i < cEquipMax; i++)
		{
			inEquip.Item[i] = r.ReadUInt16();
		}
		inEquip.Food = r.ReadUInt16();
		inEquip.Stomack = r.ReadUInt16();
		inEquip.StomackMax = r.ReadUInt16();
	}
}
