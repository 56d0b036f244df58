using System.Collections.Generic;

/// <summary>
/// What the BattleResult scene shows, shared between the scenes.
/// </summary>
public class ResultShare
{
	public enum eResultType
	{
		Battle,
		Sleep,
		FriendExchange,
		MarbleSlash,
	}

	/// <summary>
	/// What a battle won: its BP, EXP and dropped items, and whether it was won.
	/// </summary>
	public class ResultTemporaryBattle
	{
		public int			ResultTotalBP;
		public int			ResultExp;
		public List<int>	ResultItem	= new List<int>();
		public bool			IsWin;
	}

	//-Member-----------------------------------------------------------------------------------
	/// <summary>The last battle's result, written by the battle as it ends.</summary>
	public static ResultTemporaryBattle BattleResult;

	private object mTemporary;

	public ResultShare(eResultType inType)
	{
		if (inType == eResultType.Battle)
		{
			mTemporary = BattleResult;
		}
	}

	public object Temporary
	{
		get { return mTemporary; }
	}
}
