using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

/// <summary>
/// What the BattleResult scene shows, shared between the scenes. The scene that leads to the
/// result sets MiscParam.ResultType (and the battle its BattleResult); the result makes a
/// ResultShare of that type, whose Temporary holds what it shows, and ReflectionResult writes the
/// gains into PlayerParam as it leaves.
/// </summary>
public class ResultShare
{
	//-Enum-------------------------------------------------------------------------------------
	public enum eResultType
	{
		Battle,
		Sleep,
		FriendExchange,
		MarbleSlash,
	}

	/// <summary>
	/// The kind of BP a result gives the deck badges: a badge's BP is the sum of the three, and
	/// the largest one decides what it evolves into.
	/// </summary>
	public enum eBPKind
	{
		Battle,
		Access,
		Sleep,
	}

	//-Const------------------------------------------------------------------------------------
	/// <summary>A sleep counts the days since the save was last written, 7 at the most.</summary>
	public const int cSleepDaysMax		= 7;
	/// <summary>BP a day of sleep gives: 10 on the first day, 10 more on each further day.</summary>
	public const int cSleepDayBP		= 10;
	/// <summary>Battle BP after the multipliers stops here.</summary>
	public const int cTotalBPMax		= 99999;
	/// <summary>
	/// The battle's multipliers: by round (the enemy sets fought in a row, 1..4), by time rank
	/// (0 the best: within cTimeRankSec[0] seconds, ...), by damage taken (none, up to a quarter
	/// of the HP, more) and per special won.
	/// </summary>
	public static readonly float[]	cRoundMag		= { 1.0f, 1.2f, 1.5f, 2.0f };
	public static readonly float[]	cTimeRankSec	= { 30.0f, 60.0f, 120.0f };
	public static readonly float[]	cTimeRankMag	= { 1.5f, 1.2f, 1.0f, 0.8f };
	public static readonly float[]	cDamageMag		= { 1.5f, 1.2f, 1.0f };
	public const float				cSpecialMag		= 0.1f;
	private const string			cEvoTable		= "Data/badge_evo";

	//-Class------------------------------------------------------------------------------------
	/// <summary>
	/// What a battle won: its BP, EXP and dropped items, and whether it was won; the hits, the time
	/// in seconds, the round, the damage taken and the specials (MENU_RESULT_ get_special_01 + n)
	/// for the multipliers. The result fills the rest: the BP before the multipliers, each
	/// multiplier and the time rank; ResultTotalBP becomes the BP after them.
	/// </summary>
	public class ResultTemporaryBattle
	{
		public int			ResultTotalBP;
		public int			ResultExp;
		public List<int>	ResultItem	= new List<int>();
		public bool			IsWin;
		public int			ResultHit;
		public float		ResultTime;
		public int			ResultRound	= 1;
		public int			ResultDamage;
		public List<int>	ResultSpecial	= new List<int>();
		public int			ResultGetBP;
		public int			ResultTimeRank;
		public float		ResultRoundMag	= 1.0f;
		public float		ResultTimeRankMag	= 1.0f;
		public float		ResultDamageMag	= 1.0f;
		public float		ResultSpecialMag	= 1.0f;
	}

	/// <summary>The days slept (0..cSleepDaysMax), the BP of each day and their sum.</summary>
	public class ResultTemporarySleep
	{
		public int			ResultTotalBP;
		public int			ResultDays;
		public int[]		ResultDayBP	= new int[cSleepDaysMax];
	}

	/// <summary>The linked mini-game: the points and wins of the session.</summary>
	public class ResultTemporaryMarbleSlash
	{
		public int			ResultTotalBP;
		public int			ResultWinCount;
	}

	/// <summary>The friend exchange: the friend's name, the exchanges with them and the BP.</summary>
	public class ResultTemporaryFriendExchange
	{
		public int			ResultTotalBP;
		public string		ResultFriendName	= string.Empty;
		public int			ResultExchangeCount;
	}

	/// <summary>
	/// A deck badge before and after the result's BP: its level and BP, and the badge it evolves
	/// into (-1 none).
	/// </summary>
	public struct BadgeGain
	{
		public ushort	ID;
		public ushort	LevelOld;
		public ushort	LevelNew;
		public int		BPOld;
		public int		BPNew;
		public int		BPMax;
		public int		EvoID;
	}

	//-Member-----------------------------------------------------------------------------------
	/// <summary>The last battle's result, written by the battle as it ends.</summary>
	public static ResultTemporaryBattle BattleResult;

	private static int[,] sEvoTable;

	private eResultType mType;
	private object mTemporary;

	public ResultShare(eResultType inType)
	{
		mType = inType;
		if (inType == eResultType.Battle)
		{
			mTemporary = MakeBattle(BattleResult ?? new ResultTemporaryBattle());
		}
		else if (inType == eResultType.Sleep)
		{
			mTemporary = MakeSleep();
		}
		else if (inType == eResultType.MarbleSlash)
		{
			ResultTemporaryMarbleSlash mbs = new ResultTemporaryMarbleSlash();
			mbs.ResultTotalBP = MiscParam.GetMiscParam.TotalGetBP;
			mbs.ResultWinCount = MiscParam.GetMiscParam.TotalWinCount;
			mTemporary = mbs;
		}
		else
		{
			ResultTemporaryFriendExchange fex = new ResultTemporaryFriendExchange();
			fex.ResultTotalBP = MiscParam.GetMiscParam.getbadgepoint;
			fex.ResultFriendName = MiscParam.GetMiscParam.lastfriendname;
			fex.ResultExchangeCount = MiscParam.GetMiscParam.lastfriendexchangecount;
			mTemporary = fex;
		}
	}

	public object Temporary
	{
		get { return mTemporary; }
	}

	//-Method-----------------------------------------------------------------------------------
	/// <summary>
	/// The battle's BP times the round, time-rank, damage and special multipliers.
	/// </summary>
	private static ResultTemporaryBattle MakeBattle(ResultTemporaryBattle inBattle)
	{
		ResultTemporaryBattle t = new ResultTemporaryBattle();
		t.ResultExp = inBattle.ResultExp;
		t.ResultItem = new List<int>(inBattle.ResultItem);
		t.IsWin = inBattle.IsWin;
		t.ResultHit = inBattle.ResultHit;
		t.ResultTime = inBattle.ResultTime;
		t.ResultRound = Mathf.Clamp(inBattle.ResultRound, 1, cRoundMag.Length);
		t.ResultDamage = inBattle.ResultDamage;
		t.ResultSpecial = new List<int>(inBattle.ResultSpecial);
		t.ResultGetBP = inBattle.ResultTotalBP;

		t.ResultTimeRank = cTimeRankSec.Length;
		for (int i = 0; i < cTimeRankSec.Length; i++)
		{
			if (t.ResultTime <= cTimeRankSec[i])
			{
				t.ResultTimeRank = i;
				break;
			}
		}
		int hp = PlayerParam.GetPlayerParam.Neku.HPMax;
		int damageRank = (t.ResultDamage <= 0) ? 0 : (t.ResultDamage * 4 <= hp) ? 1 : 2;

		t.ResultRoundMag = cRoundMag[t.ResultRound - 1];
		t.ResultTimeRankMag = cTimeRankMag[t.ResultTimeRank];
		t.ResultDamageMag = cDamageMag[damageRank];
		t.ResultSpecialMag = 1.0f + cSpecialMag * t.ResultSpecial.Count;
		float total = t.ResultGetBP * t.ResultRoundMag * t.ResultTimeRankMag * t.ResultDamageMag * t.ResultSpecialMag;
		t.ResultTotalBP = Mathf.Min((int)total, cTotalBPMax);
		return t;
	}

	/// <summary>
	/// The days since the save was last written, at most cSleepDaysMax, each giving its BP.
	/// </summary>
	private static ResultTemporarySleep MakeSleep()
	{
		ResultTemporarySleep t = new ResultTemporarySleep();
		string save = SaveLoad.BackUpProcess.GetSaveDataPath(SaveLoad.BackUpProcess.sFileName);
		if (File.Exists(save))
		{
			int days = (DateTime.Now.Date - File.GetLastWriteTime(save).Date).Days;
			t.ResultDays = Mathf.Clamp(days, 0, cSleepDaysMax);
		}
		for (int i = 0; i < t.ResultDays; i++)
		{
			t.ResultDayBP[i] = cSleepDayBP * (i + 1);
			t.ResultTotalBP += t.ResultDayBP[i];
		}
		return t;
	}

	/// <summary>The BP the result gives every deck badge, and its kind.</summary>
	private int GetTotalBP(out eBPKind outKind)
	{
		if (mType == eResultType.Battle)
		{
			outKind = eBPKind.Battle;
			return ((ResultTemporaryBattle)mTemporary).ResultTotalBP;
		}
		if (mType == eResultType.Sleep)
		{
			outKind = eBPKind.Sleep;
			return ((ResultTemporarySleep)mTemporary).ResultTotalBP;
		}
		outKind = eBPKind.Access;
		if (mType == eResultType.MarbleSlash)
		{
			return ((ResultTemporaryMarbleSlash)mTemporary).ResultTotalBP;
		}
		return ((ResultTemporaryFriendExchange)mTemporary).ResultTotalBP;
	}

	/// <summary>
	/// The level a badge stands at with inBP: each level past 1 takes CalcBadgeNextBP of that
	/// level, up to the badge's maximum level.
	/// </summary>
	public static ushort GetBadgeLevel(ushort inID, int inBP)
	{
		BadgeParam.BadgeData data = BadgeParam.GetBadgeData(inID);
		ushort level = 1;
		while (level < data.MaxLevel && inBP >= ParameterUtility.CalcBadgeNextBP((ushort)(level + 1), (ushort)data.LevelUpType))
		{
			level++;
		}
		return level;
	}

	/// <summary>
	/// Deck slot inSlot before and after the result's BP. A badge takes BP up to what its maximum
	/// level needs; one that reaches its maximum level with this result evolves as badge_evo says
	/// for the kind of BP it holds most of.
	/// </summary>
	public BadgeGain GetBadgeGain(int inSlot)
	{
		PlayerParam.SetBadgeInfo info = PlayerParam.GetPlayerParam.SetBadge.SetBadgeArray[inSlot];
		BadgeGain gain = new BadgeGain();
		gain.ID = info.ID;
		gain.EvoID = -1;
		if (info.ID == PlayerParam.cEmptyBadge)
		{
			return gain;
		}
		eBPKind kind;
		int add = GetTotalBP(out kind);
		BadgeParam.BadgeData data = BadgeParam.GetBadgeData(info.ID);
		gain.BPMax = Mathf.Min((int)ParameterUtility.CalcBadgeNextBP((ushort)data.MaxLevel, (ushort)data.LevelUpType), ushort.MaxValue);
		gain.BPOld = info.BPBattle + info.BPAccess + info.BPSleep;
		gain.BPNew = Mathf.Max(gain.BPOld, Mathf.Min(gain.BPOld + add, gain.BPMax));
		gain.LevelOld = info.Level;
		gain.LevelNew = (ushort)Mathf.Max(info.Level, GetBadgeLevel(info.ID, gain.BPNew));

		if (gain.LevelOld < data.MaxLevel && gain.LevelNew == data.MaxLevel)
		{
			int[] bp = { info.BPBattle, info.BPAccess, info.BPSleep };
			bp[(int)kind] += gain.BPNew - gain.BPOld;
			int most = 0;
			for (int i = 1; i < bp.Length; i++)
			{
				if (bp[i] > bp[most]) most = i;
			}
			gain.EvoID = GetEvoTable()[info.ID, most];
		}
		return gain;
	}

	private static int[,] GetEvoTable()
	{
		if (sEvoTable == null)
		{
			List<int[]> rows = Item.ItemParam.ReadTable(cEvoTable);
			sEvoTable = new int[PlayerParam.cMasterBadgeMax, 3];
			for (int i = 0; i < PlayerParam.cMasterBadgeMax; i++)
			{
				for (int k = 0; k < 3; k++)
				{
					sEvoTable[i, k] = (i < rows.Count) ? rows[i][k] : -1;
				}
			}
		}
		return sEvoTable;
	}

	/// <summary>
	/// Writes the gains into PlayerParam: each deck badge's BP, level and evolution (into the
	/// equipped set and the current deck); for a battle also the badges' battle count, the EXP and
	/// the dropped items.
	/// </summary>
	public void ReflectionResult()
	{
		PlayerParam param = PlayerParam.GetPlayerParam;
		eBPKind kind;
		GetTotalBP(out kind);
		for (int i = 0; i < PlayerParam.cDeckSlotMax; i++)
		{
			BadgeGain gain = GetBadgeGain(i);
			if (gain.ID == PlayerParam.cEmptyBadge)
			{
				continue;
			}
			PlayerParam.SetBadgeInfo info = param.SetBadge.SetBadgeArray[i];
			ushort add = (ushort)(gain.BPNew - gain.BPOld);
			if (kind == eBPKind.Battle)
			{
				info.BPBattle += add;
				info.BattleCount++;
			}
			else if (kind == eBPKind.Access)
			{
				info.BPAccess += add;
			}
			else
			{
				info.BPSleep += add;
			}
			info.Level = gain.LevelNew;
			if (gain.EvoID >= 0)
			{
				info.ID = (ushort)gain.EvoID;
				info.Level = 1;
				info.BPBattle = info.BPAccess = info.BPSleep = 0;
				info.IsNowGet = true;
			}
			param.SetBadge.SetBadgeArray[i] = info;
			param.DeckBadge.DeckBadgeArray[param.Neku.Deck, i] = info;
		}

		if (mType == eResultType.Battle)
		{
			ResultTemporaryBattle battle = (ResultTemporaryBattle)mTemporary;
			param.Neku.Exp += (uint)battle.ResultExp;
			foreach (int item in battle.ResultItem)
			{
				bool badge = Item.ItemParam.GetItemType(item) == Item.eItemType.Badge;
				ParameterUtility.ItemGet(item, badge ? ParameterUtility.eItemGetFlag.StockBadge : ParameterUtility.eItemGetFlag.Default);
			}
		}
	}
}
