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

	//-Class------------------------------------------------------------------------------------
	/// <summary>
	/// How it is being thrown: the throw's vector and damage.
	/// </summary>
	public class ThrowParam
	{
		public Vector2 Vector;
		public DamageParam.eDamageID DamageID;

		public void ClearParam()
		{
			Vector = Vector2.zero;
			DamageID = DamageParam.eDamageID.PHYSICS_S;
		}
	}

	public enum WORLD_ID
	{
		UG,		// the enemies' world
	}

	//-Const------------------------------------------------------------------------------------
	private const float cThick = 48.0f;
	private const float cHeight = 96.0f;
	/// <summary>Frames from its death until it leaves the screen.</summary>
	private const int cDeadFrame = 30;
	public const int cDropMax = 4;
	private const int cFrq = 60;
	private const int cFrqRnd = 60;

	//-Member-----------------------------------------------------------------------------------
	private int mDeadFrame;
	private bool mIsLeave;

	/// <summary>
	/// A monster of the noise report's record inMonsterId at a point of the field.
	/// </summary>
	public BattleMonster(int inMonsterId, Vector2 inScreenPos) : this(null, inMonsterId, inScreenPos, null)
	{
	}

	/// <summary>
	/// The battle object of an enemy (elledex.Monster), which moves it and draws its sprite.
	/// </summary>
	public BattleMonster(elledex.Monster inMonster, int inMonsterId, Vector2 inScreenPos, AnimSprite inSprite) : base(eBattleObjectType.ENEMY)
	{
		Monster = inMonster;
		MonsterId = inMonsterId;
		int[] param = Item.ItemParam.ReadTable("Data/noize_param")[GetParamRow(inMonsterId)];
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

		Frq = cFrq;
		FrqRnd = cFrqRnd;
		ThrowInfo = new ThrowParam();

		if (inSprite != null)
		{
			ObjectSprite = inSprite;
		}
		else
		{
			SpritePrefab.PrefabInfo info = BattleManager.GetBattleManager.BattlePrefab.AddSpritePrefab(UINRepLayout.NrepGbl_.PrefabList[inMonsterId], UINRepLayout.NrepGbl_.PrefabList[inMonsterId]);
			ObjectSprite = new AnimSprite(info.CreateSprite(Vector3.zero));
			ObjectSprite.PlayAnimation((int)eAnimID.Idle);
		}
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
	public bool RegCatch { get; set; }
	public bool RegBlow { get; set; }
	public bool RegSlip { get; set; }
	public bool RegStun { get; set; }
	public bool RegAtkdown { get; set; }
	public bool RegDefdown { get; set; }
	public bool RegForward { get; set; }
	public bool RegBack { get; set; }
	public bool RegBoss { get; set; }
	public bool RegTaboo { get; set; }
	public bool RegOneSide { get; set; }
	public bool RegBothSide { get; set; }
	/// <summary>Frames between its attacks, and up to FrqRnd more.</summary>
	public int Frq { get; set; }
	public int FrqRnd { get; set; }
	public int FrqAtk { get; set; }
	public int Agi { get; set; }
	public int AgiRnd { get; set; }
	public int AgiAtk { get; set; }
	public int AttackUp { get; set; }
	public int AttackDown { get; set; }
	/// <summary>The slowing of its sideways drift a frame.</summary>
	public float AirRes { get; set; }
	public Vector2 InertiaVector { get; set; }
	/// <summary>Frames no attack hurts it.</summary>
	public float InvalidFrame { get; set; }
	/// <summary>Where the last damage came from (x 0: from nowhere).</summary>
	public Vector2 DamageSrcPos { get; set; }
	public ThrowParam ThrowInfo { get; private set; }
	public int[] DropItem { get; private set; }
	/// <summary>Chance of each drop in hundredths of a percent.</summary>
	public int[] DropRate { get; private set; }

	/// <summary>
	/// Gone from the battle: dead and its death over.
	/// </summary>
	public bool IsLeave
	{
		get { return Monster == null ? IsDead && mDeadFrame == 0 : mIsLeave; }
	}

	/// <summary>The pair the round's enemies make (none: NONE).</summary>
	public static EMonsterSet MonsterSet
	{
		get { return EMonsterSet.NONE; }
	}

	//-Method-----------------------------------------------------------------------------------
	/// <summary>
	/// An enemy's end: it is released and its battle object leaves the battle.
	/// </summary>
	public static void RemoveMonster(WORLD_ID inWorld, elledex.Monster inMonster)
	{
		inMonster.OnRelease();
	}

	/// <summary>
	/// Gone from the battle (its enemy released).
	/// </summary>
	public void SetLeave()
	{
		mIsLeave = true;
		ObjectSprite.Hide(true);
	}

	/// <summary>
	/// The enemy table row of a noise report record.
	/// </summary>
	public static int GetParamRow(int inMonsterId)
	{
		return UINRepLayout.NrepGbl_.GetEnmParam(inMonsterId);
	}

	/// <summary>Its shadow is not drawn.</summary>
	public void HideShadow()
	{
		SetFlag(eFlag.SHADOW_OFF);
	}

	/// <summary>The status ailment's timer (its battle object's update runs it).</summary>
	public void UpdateStatus()
	{
	}

	/// <summary>
	/// The resistance (percent) to a kind of damage.
	/// </summary>
	public int GetResist(DamageParam.eDamageKind inKind)
	{
		return inKind == DamageParam.eDamageKind.Slash ? RegSla : RegPsy;
	}

	/// <summary>
	/// Its enemy, if any, takes the request (damage, death, special) and acts on it.
	/// </summary>
	protected override void ProcessRequest(eRequestType inRequest)
	{
		if (Monster != null)
		{
			base.ProcessRequest(inRequest);
			Monster.OnRequest(inRequest);
			return;
		}
		base.ProcessRequest(inRequest);
		if (inRequest == eRequestType.DAMAGE)
		{
			ObjectSprite.PlayAnimation((int)eAnimID.Damage, true);
		}
	}

	protected override void UpdateMove()
	{
		if (InvalidFrame > 0.0f)
		{
			InvalidFrame = Mathf.Max(InvalidFrame - 1.0f, 0.0f);
		}
		if (Monster != null)
		{
			return;
		}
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
		if (Monster != null)
		{
			return;
		}
		ObjectSprite.PlayAnimation((int)eAnimID.Dead, true);
		mDeadFrame = cDeadFrame;
		BattleUtility.GainDeadEnemy(this);
	}

	protected override void UpdateDead()
	{
		if (Monster != null)
		{
			return;
		}
		if (mDeadFrame > 0 && --mDeadFrame == 0)
		{
			ObjectSprite.Hide(true);
		}
	}
}
