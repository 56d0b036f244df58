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
	/// Why the linked mini-game ended, shown to the player as a number in the error window.
	/// </summary>
	public enum COMERR_
	{
		NONE,
		DISCONNECTED,
		DISCON_FROM_PARENT,
		KEY_DISCON_PARENT,
		KEY_DISCON_CHILD,
		TIMEOUT,
	}

	/// <summary>
	/// Players of the mini-game (OtosuGame_BP entries).
	/// </summary>
	public const int cOtosuPlayerMax	= 4;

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
	/// Avatars a profile can pick (charID 0..FRIENDCHARAIDMAX-1), FRIENDANIMMAX to a prefab file
	/// Prefabs/NPC/NPCza_NNN.
	/// </summary>
	public const int	FRIENDCHARAIDMAX	= 32;
	public const int	FRIENDANIMMAX		= 8;

	/// <summary>
	/// A friend met by exchange; an empty slot has an empty uniqueID. The same record is what a
	/// host sends of itself in the exchange (Serialize), and what the save keeps of each friend.
	/// </summary>
	public class ExchangeData
	{
		public string	uniqueID			= string.Empty;
		public string	name				= string.Empty;
		public string	comment				= string.Empty;
		public string	twittername			= string.Empty;
		public string	twitterID			= string.Empty;
		public bool		isTwitter;
		/// <summary>
		/// A locked friend, never overwritten when the list is full.
		/// </summary>
		public bool		notEraseFlag;
		public uint		esperPoint;
		/// <summary>
		/// Seconds.
		/// </summary>
		public uint		timeAttack;
		public ushort	noizeNumber;
		public ushort	masterBadgeNumber;
		public ushort	itemNumber;
		public ushort	equipDeck;
		public ushort	badgeCoverNum;
		public ushort	charID;
		/// <summary>
		/// Per deck slot: the badge art index (65535 empty), the level (-1 at the maximum), the
		/// slot type (a PlayerParam.eBadgeSlotType) and the BP bar (0..1).
		/// </summary>
		public ushort[]	badgeID				= new ushort[PlayerParam.cDeckSlotMax];
		public short[]	badgeLV				= new short[PlayerParam.cDeckSlotMax];
		public char[]	badgeSub			= new char[PlayerParam.cDeckSlotMax];
		public float[]	bpScale				= new float[PlayerParam.cDeckSlotMax];
		public int		exchangeCount;
		/// <summary>
		/// The last exchange: the local date as YYYYMMDD and the time as HHMMSS.
		/// </summary>
		public uint		exchangeDate;
		public uint		exchangeTime;

		/// <summary>
		/// Empties the slot: every field as a new record has it.
		/// </summary>
		public void Delete()
		{
			ExchangeData empty = new ExchangeData();
			foreach (System.Reflection.FieldInfo field in typeof(ExchangeData).GetFields())
			{
				field.SetValue(this, field.GetValue(empty));
			}
		}

		/// <summary>
		/// Stamps the exchange with the local date and time.
		/// </summary>
		public void ExchangeDateSet()
		{
			DateTime now = DateTime.Now;
			exchangeDate = ParameterUtility.EnterTimeCalc();
			exchangeTime = (uint)(now.Hour * 10000 + now.Minute * 100 + now.Second);
		}

		public void Serialize(BinaryWriter w)
		{
			w.Write(uniqueID ?? string.Empty);
			w.Write(name ?? string.Empty);
			w.Write(comment ?? string.Empty);
			w.Write(twittername ?? string.Empty);
			w.Write(twitterID ?? string.Empty);
			w.Write(isTwitter);
			w.Write(notEraseFlag);
			w.Write(esperPoint);
			w.Write(timeAttack);
			w.Write(noizeNumber);
			w.Write(masterBadgeNumber);
			w.Write(itemNumber);
			w.Write(equipDeck);
			w.Write(badgeCoverNum);
			w.Write(charID);
			for (int i = 0; i < PlayerParam.cDeckSlotMax; i++)
			{
				w.Write(badgeID[i]);
				w.Write(badgeLV[i]);
				w.Write((ushort)badgeSub[i]);
				w.Write(bpScale[i]);
			}
			w.Write(exchangeCount);
			w.Write(exchangeDate);
			w.Write(exchangeTime);
		}

		public void Deserialize(BinaryReader r)
		{
			uniqueID = r.ReadString();
			name = r.ReadString();
			comment = r.ReadString();
			twittername = r.ReadString();
			twitterID = r.ReadString();
			isTwitter = r.ReadBoolean();
			notEraseFlag = r.ReadBoolean();
			esperPoint = r.ReadUInt32();
			timeAttack = r.ReadUInt32();
			noizeNumber = r.ReadUInt16();
			masterBadgeNumber = r.ReadUInt16();
			itemNumber = r.ReadUInt16();
			equipDeck = r.ReadUInt16();
			badgeCoverNum = r.ReadUInt16();
			charID = r.ReadUInt16();
			for (int i = 0; i < PlayerParam.cDeckSlotMax; i++)
			{
				badgeID[i] = r.ReadUInt16();
				badgeLV[i] = r.ReadInt16();
				badgeSub[i] = (char)r.ReadUInt16();
				bpScale[i] = r.ReadSingle();
			}
			exchangeCount = r.ReadInt32();
			exchangeDate = r.ReadUInt32();
			exchangeTime = r.ReadUInt32();
		}
	}

	/// <summary>
	/// The IEEE CRC-32 of inLength bytes of inData from inStart.
	/// </summary>
	public static uint CalcCrc32(byte[] inData, int inStart, int inLength)
	{
		uint crc = 0xffffffff;
		for (int i = inStart; i < inStart + inLength; i++)
		{
			crc ^= inData[i];
			for (int bit = 0; bit < 8; bit++)
			{
				crc = ((crc & 1) != 0) ? (crc >> 1) ^ 0xedb88320 : crc >> 1;
			}
		}
		return ~crc;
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

	public static MiscParam SetMiscParam
	{
		set { sMiscParam = value; }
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
	/// <summary>
	/// The player's own profile card: name, comment, avatar, and the social account it may show
	/// instead of the name.
	/// </summary>
	public string					MyAccount		= string.Empty;
	public string					MyComment		= string.Empty;
	public ushort					charID;
	public bool						IsUseTwitter;
	public string					MyTwitterID		= string.Empty;
	public string					MyTwitterName	= string.Empty;
	/// <summary>
	/// The last friend exchange, for the result screen: the friend's name, the exchange count with
	/// that friend, the badge points earned, and the friend's index in friendData (-1 for none).
	/// </summary>
	public string					lastfriendname	= string.Empty;
	public int						lastfriendexchangecount;
	public int						getbadgepoint;
	public int						nowfriendid		= -1;
	/// <summary>
	/// The mini-game (UI_MbsRank and Bay): linked play or alone, the players, this host's number
	/// (0 the host), the stage the host chose, the round of single play (31 the practice), each
	/// player's points, the points and wins of the linked session, and the last link error.
	/// </summary>
	public bool						IS_TUSIN;
	public ushort					TusinMenu_Num_Player;
	public ushort					TusinMenu_SelfPlayerNum;
	public ushort					TusinMenu_SelMap;
	public ushort					OtosuGame_Single_RoundNum;
	public ushort[]					OtosuGame_BP	= new ushort[cOtosuPlayerMax];
	public ushort					TotalGetBP;
	public ushort					TotalWinCount;
	public COMERR_					CommErrCode;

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
			data.Serialize(w);
		}
		w.Write(menuBGM);
		foreach (string keyword in TwitterKeywords)
		{
			w.Write(keyword ?? string.Empty);
		}
		w.Write(IsHashHide);
		w.Write(IsFriendTweetView);
		w.Write(MyAccount ?? string.Empty);
		w.Write(MyComment ?? string.Empty);
		w.Write(charID);
		w.Write(IsUseTwitter);
		w.Write(MyTwitterID ?? string.Empty);
		w.Write(MyTwitterName ?? string.Empty);
	}

	public void Deserialize(BinaryReader r)
	{
		AchieveBackup = (eAchievement)r.ReadInt32();
		IsMbsWin = r.ReadBoolean();
		foreach (ExchangeData data in friendData)
		{
			data.Deserialize(r);
		}
		menuBGM = r.ReadUInt16();
		for (int i = 0; i < TwitterKeywords.Length; i++)
		{
			TwitterKeywords[i] = r.ReadString();
		}
		IsHashHide = r.ReadBoolean();
		IsFriendTweetView = r.ReadBoolean();
		MyAccount = r.ReadString();
		MyComment = r.ReadString();
		charID = r.ReadUInt16();
		IsUseTwitter = r.ReadBoolean();
		MyTwitterID = r.ReadString();
		MyTwitterName = r.ReadString();
	}
}
