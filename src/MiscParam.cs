using System;
using System.IO;

/// <summary>
/// Settings and online state kept in the save: achievements, friends, and the mode of the
/// UI_MbsRank scene.
/// </summary>
public class MiscParam
{
	/// <summary>
	/// What the UI_MbsRank scene shows. Value 0 is a kind whose win does not count.
	/// </summary>
	public enum MBSMENU_
	{
		RESULT1P,
		MULTIENTER,
		SELROLE,
		FIRSTINIT,
		READFAIL,
		BROKENDATA,
		DELMENU,
		RESULTMLT,
		ERROR2,
	}

	/// <summary>
	/// Game Center achievements, in the order of achievestr.
	/// </summary>
	[Flags]
	public enum eAchievement
	{
		FirstWin	= 1 << 0,
		ClearSiki	= 1 << 1,
		ClearJoshua	= 1 << 2,
		ClearBeat	= 1 << 3,
		MbsWin		= 1 << 4,
		FirstFriend	= 1 << 5,
		Friend20	= 1 << 6,
		ExItemGet	= 1 << 7,
		PigComp		= 1 << 8,
		AbilMax		= 1 << 9,
		LevelMax	= 1 << 10,
		TimeAtkClr	= 1 << 11,
		MbsMaster	= 1 << 12,
		NoizeComp	= 1 << 13,
		MstBdgComp	= 1 << 14,
		ItemComp	= 1 << 15,
		TmAtkRankS	= 1 << 16,
		EsperRankS	= 1 << 17,
		FinalEnd	= 1 << 18,
		FinalEnemy	= 1 << 19,
	}

	public const int cAchievementMax	= 20;
	public const int cFriendMax			= 99;

	/// <summary>
	/// A friend met by exchange; an empty slot has an empty uniqueID.
	/// </summary>
	public class ExchangeData
	{
		public string	uniqueID	= string.Empty;
	}

	private static MiscParam sMiscParam = new MiscParam();

	public static MiscParam GetMiscParam
	{
		get { return sMiscParam; }
	}

	/// <summary>
	/// Replaces the settings with new ones (Global.SetMiscParam).
	/// </summary>
	internal static void Set(MiscParam inParam)
	{
		sMiscParam = inParam;
	}

	/// <summary>
	/// Id of the esper point leaderboard; set by makeGameCenterText.
	/// </summary>
	public static string LeaderBoardID = string.Empty;

	public MBSMENU_					mbsMenuKind;
	public ResultShare.eResultType	ResultType;
	public bool						IsSocialAuthed;
	public bool						IsMbsWin;
	/// <summary>
	/// Achievements earned, kept in the save.
	/// </summary>
	public eAchievement				AchieveBackup;
	/// <summary>
	/// Achievements Game Center has been told of.
	/// </summary>
	public eAchievement				GetAchieve;
	public string[]					achievestr		= new string[cAchievementMax];
	public ExchangeData[]			friendData		= new ExchangeData[cFriendMax];
	/// <summary>
	/// The menu BGM (a SoundManager.eBGMLabel) chosen in the item screen.
	/// </summary>
	public ushort					menuBGM;
	/// <summary>
	/// The hashtag search: its keyword, whether the hashtag is hidden, whether friends' tweets show.
	/// </summary>
	public string[]					TwitterKeywords	= { string.Empty };
	public bool						IsHashHide;
	public bool						IsFriendTweetView;

	public MiscParam()
	{
		for (int i = 0; i < cFriendMax; i++)
		{
			friendData[i] = new ExchangeData();
		}
	}

	/// <summary>
	/// Sets the Game Center ids of the leaderboard and of each achievement.
	/// </summary>
	public void makeGameCenterText()
	{
		LeaderBoardID = "leaderboard_esperpoint";
		for (int i = 0; i < cAchievementMax; i++)
		{
			achievestr[i] = "achievement_" + ((eAchievement)(1 << i)).ToString();
		}
	}

	/// <summary>
	/// After the reports to Game Center, every earned achievement counts as told.
	/// </summary>
	public void UpdateGetAchieve()
	{
		GetAchieve = AchieveBackup;
	}

	/// <summary>
	/// The number of friends met by exchange.
	/// </summary>
	public int GetFriendNum()
	{
		int num = 0;
		foreach (ExchangeData data in friendData)
		{
			if (data.uniqueID != string.Empty) num++;
		}
		return num;
	}

	public void Serialize(BinaryWriter w)
	{
		w.Write((int)AchieveBackup);
		w.Write(IsMbsWin);
		foreach (ExchangeData data in friendData)
		{
			w.Write(data.uniqueID);
		}
		w.Write(menuBGM);
		foreach (string keyword in TwitterKeywords)
		{
			w.Write(keyword ?? string.Empty);
		}
		w.Write(IsHashHide);
		w.Write(IsFriendTweetView);
	}

	public void Deserialize(BinaryReader r)
	{
		AchieveBackup = (eAchievement)r.ReadInt32();
		IsMbsWin = r.ReadBoolean();
		foreach (ExchangeData data in friendData)
		{
			data.uniqueID = r.ReadString();
		}
		menuBGM = r.ReadUInt16();
		for (int i = 0; i < TwitterKeywords.Length; i++)
		{
			TwitterKeywords[i] = r.ReadString();
		}
		IsHashHide = r.ReadBoolean();
		IsFriendTweetView = r.ReadBoolean();
	}
}
