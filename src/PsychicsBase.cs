using UnityEngine;

/// <summary>
/// Base of the player's psychics: a task of the battle's PsychicsTaskManager made by an equipped
/// badge. The player tests it against the touch with GetIsBootPsychic(false), boots it with
/// (true) and adds it; the psychic then runs until it removes itself. Its rank values come from
/// the table Data/psychics_rank (one row per psychic and rank, BadgeParam.ePsychicsRank.MAX rows
/// a psychic), its attack from the player's and the badge's.
/// </summary>
public class PsychicsBase : TaskBase
{
	//-Class------------------------------------------------------------------------------------
	/// <summary>
	/// The values of a psychic at its rank; what each means is the psychic's own.
	/// </summary>
	public class PsychicsRankParam
	{
		public int[] RankValue;
	}

	//-Const------------------------------------------------------------------------------------
	private const string cRankTable = "Data/psychics_rank";
	/// <summary>Hits of a sword combo before its finishing hit.</summary>
	private const int cComboMax = 3;

	//-Member-----------------------------------------------------------------------------------
	private static System.Collections.Generic.List<int[]> sRankTable;

	public PsychicsBase(string inName, BattleBadge inParentBadge) : base(inName)
	{
		ParentBadge = inParentBadge;
		PlayerObject = BattlePlayer.GetBattlePlayer;
		BattleManagerObject = BattleManager.GetBattleManager;
		if (sRankTable == null)
		{
			sRankTable = Item.ItemParam.ReadTable(cRankTable);
		}
		int row = (int)ParentBadge.Param.PsychicsID * (int)BadgeParam.ePsychicsRank.MAX + (int)ParentBadge.Param.PsychicsRank;
		RankParam = new PsychicsRankParam { RankValue = sRankTable[row] };
		AttackParam = new BattleObject.AttackParam();
		BootInitPsychics();
	}

	public BattleBadge.eActionType PsychicAction { get; protected set; }
	public BattleBadge ParentBadge { get; private set; }
	public BattlePlayer PlayerObject { get; private set; }
	public BattleManager BattleManagerObject { get; private set; }
	/// <summary>The player's use handle while it runs (BattlePlayer.SetUsePsychics).</summary>
	public int PsychicsHandle { get; set; }
	public PsychicsRankParam RankParam { get; private set; }
	public BattleObject.AttackParam AttackParam { get; private set; }

	public int ComboMax
	{
		get { return cComboMax; }
	}

	//-Method-----------------------------------------------------------------------------------
	public bool GetIsCancelPsychics()
	{
		return PlayerObject.GetIsCancelPsychics();
	}

	public virtual void ReleaseTexture()
	{
	}

	/// <summary>
	/// Whether the touch of this frame boots it; with inIsBoot it takes its target.
	/// </summary>
	public virtual bool GetIsBootPsychic(bool inIsBoot)
	{
		return false;
	}

	/// <summary>
	/// Before a boot: the attack is the player's and the badge's.
	/// </summary>
	public virtual void BootInitPsychics()
	{
		AttackParam.Attack = PlayerObject.AttackParam.Attack + ParentBadge.Attack;
	}
}
