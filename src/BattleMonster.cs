using UnityEngine;

/// <summary>
/// An enemy on the battle field: its parameters from the enemy table (Data/noize_param) and its
/// sprite from the noise report's prefab (Data/noize_report). What it does is its monster's
/// (the enemy code); here it stands, takes damage and dies.
/// </summary>
public class BattleMonster : BattleObject
{
	//-Enum-------------------------------------------------------------------------------------
	private enum eAnimID
	{
		Idle	= 0,
		Damage	= 1,
		Dead	= 2,
	}

	//-Const------------------------------------------------------------------------------------
	private const float cThick = 48.0f;
	private const float cHeight = 96.0f;
	/// <summary>Frames from its death until it leaves the screen.</summary>
	private const int cDeadFrame = 30;
	public const int cDropMax = 4;

	//-Member-----------------------------------------------------------------------------------
	private int mDeadFrame;

	/// <summary>
	/// A monster of the noise report's record inMonsterId at a point of the field.
	/// </summary>
	public BattleMonster(int inMonsterId, Vector2 inScreenPos) : base(eBattleObjectType.ENEMY)
	{
		MonsterId = inMonsterId;
		string[] report = ReportRow(inMonsterId);
		int[] param = Item.ItemParam.ReadTable("Data/noize_param")[int.Parse(report[0])];
		BP = param[0];
		Exp = param[1];
		MaxHP = HP = param[2];
		Atk = new AttackParam { Attack = param[3] };
		RegSla = param[4];
		RegPsy = param[5];
		DropItem = new int[cDropMax];
		DropRate = new int[cDropMax];
		for (int i = 0; i < cDropMax; i++)
		{
			DropItem[i] = param[6 + i];
			DropRate[i] = param[6 + cDropMax + i];
		}
		Thick = cThick;
		Height = cHeight;
		ScreenPosition = inScreenPos;
		Dir = eBattleObjectDir.LEFT;

		SpritePrefab.PrefabInfo info = BattleManager.GetBattleManager.BattlePrefab.AddSpritePrefab(report[1], report[1]);
		ObjectSprite = new AnimSprite(info.CreateSprite(Vector3.zero));
		ObjectSprite.PlayAnimation((int)eAnimID.Idle);
		UpdateSprite();
	}

	/// <summary>Its enemy (null: it only stands, takes damage and dies).</summary>
	public elledex.Monster Monster { get; private set; }
	public int MonsterId { get; private set; }
	public int Exp { get; set; }
	public int BP { get; set; }
	public int RegSla { get; set; }
	public int RegPsy { get; set; }
	public AttackParam Atk { get; set; }
	public int[] DropItem { get; private set; }
	/// <summary>Chance of each drop in hundredths of a percent.</summary>
	public int[] DropRate { get; private set; }

	/// <summary>
	/// Gone from the battle: dead and its death over.
	/// </summary>
	public bool IsLeave
	{
		get { return IsDead && mDeadFrame == 0; }
	}

	//-Method-----------------------------------------------------------------------------------
	/// <summary>
	/// A noise report record: its enemy table row and its sprite prefab.
	/// </summary>
	private static string[] ReportRow(int inMonsterId)
	{
		TextAsset text = Resources.Load("Data/noize_report") as TextAsset;
		return text.text.Split('\n')[1 + inMonsterId].Trim().Split(',');
	}

	/// <summary>
	/// The resistance (percent) to a kind of damage.
	/// </summary>
	public int GetResist(DamageParam.eDamageKind inKind)
	{
		return inKind == DamageParam.eDamageKind.Slash ? RegSla : RegPsy;
	}

	protected override void ProcessRequest(eRequestType inRequest)
	{
		base.ProcessRequest(inRequest);
		if (inRequest == eRequestType.DAMAGE)
		{
			ObjectSprite.PlayAnimation((int)eAnimID.Damage, true);
		}
	}

	protected override void UpdateMove()
	{
		if (!IsFlag(eFlag.DAMAGE))
		{
			ObjectSprite.PlayAnimation((int)eAnimID.Idle);
		}
	}

	/// <summary>
	/// Dies: the battle gets what it leaves, and it leaves the screen after its death animation.
	/// </summary>
	protected override void DoDead()
	{
		ObjectSprite.PlayAnimation((int)eAnimID.Dead, true);
		mDeadFrame = cDeadFrame;
		BattleUtility.GainDeadEnemy(this);
	}

	protected override void UpdateDead()
	{
		if (mDeadFrame > 0 && --mDeadFrame == 0)
		{
			ObjectSprite.Hide(true);
		}
	}
}
