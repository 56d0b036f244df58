using UnityEngine;

/// <summary>
/// The partner's special attack in battle, a task of the battle's task list: the battle holds
/// (ACTIVE_SPECIAL, and ACTIVE_CUTIN while the cut-in plays) and the badge slot is hidden; every
/// living enemy is caught (its place kept, a SPECIAL request sent, the noise state CATCH); the
/// level-3 cut-in plays with the hero's and the partner's voices; then the paint splashes on each
/// enemy and at random points of the screen; at the end the enemies are put back where they were
/// and the battle goes on.
/// </summary>
public class SpecialBattleManager : TaskBase
{
	//-Enum-------------------------------------------------------------------------------------
	public enum ePartnerType
	{
		SHIKI,
		JOSHUA,
		BEAT,
		YASHIRO,
	}

	//-Const------------------------------------------------------------------------------------
	public const string cTaskName = "SpecialBattleManager";
	/// <summary>Splashes: one on an enemy every cSplashInterval frames, cSplashMax at most, cSplashLoop rounds.</summary>
	private const int cSplashInterval = 6;
	private const int cSplashMax = 8;
	private const int cSplashLoop = 4;
	/// <summary>Frames the splashes run.</summary>
	private const int cSplashFrame = 90;
	private const float cSplashZ = 10.0f;

	//-Member-----------------------------------------------------------------------------------
	private static ePartnerType sPartnerType;
	private int mLevel;
	private CutIn mCutIn;
	private SPBattleFeat_Enm mFeatEnm;
	private SPEffUsefulSplashEnm mSplashEnm;
	private SPEffUsefulSplashEnm mSplashRand;

	private SpecialBattleManager(ePartnerType inPartnerType, int inLevel) : base(cTaskName)
	{
		sPartnerType = inPartnerType;
		mLevel = inLevel;
		State.Add(new StateFuncs.StateFuncBase("CutIn", Func_CutIn, Func_CutIn_Init));
		State.Add(new StateFuncs.StateFuncBase("Splash", Func_Splash, Func_Splash_Init));
	}

	/// <summary>The partner of the special attack running (or last run).</summary>
	public static ePartnerType GetPartnerType
	{
		get { return sPartnerType; }
	}

	//-Method-----------------------------------------------------------------------------------
	/// <summary>
	/// Starts the special attack of a partner at a level (1 to 3); false while one runs.
	/// </summary>
	public static bool EntrySpecial(ePartnerType inPartnerType, int inLevel)
	{
		TaskManager tasks = BattleManager.GetBattleManager.BattleTaskManager;
		if (tasks.FindTask(cTaskName) != null)
		{
			return false;
		}
		tasks.AddTask(new SpecialBattleManager(inPartnerType, inLevel));
		return true;
	}

	public override void DoInitTask()
	{
		BattleManager manager = BattleManager.GetBattleManager;
		manager.SetFlag(BattleManager.eFlag.ACTIVE_SPECIAL);
		manager.SlotUI.SetSpecial(true);
		SPBattleFeatSub.getInstance().SetSpclNoiseStat(SPBattleFeatSub.BTLSPCL_NOISE_STAT.BTLSPL_NOISE_CATCH);
		mFeatEnm = new SPBattleFeat_Enm();
		mFeatEnm.FeatEnm_CatchAll();
		State.SetState("CutIn");
	}

	public override void UpdateTask()
	{
		State.Update();
	}

	private void Func_CutIn_Init()
	{
		BattleManager.GetBattleManager.SetFlag(BattleManager.eFlag.ACTIVE_CUTIN);
		SPBattleFeatSub.getInstance().resetVoiceState(sPartnerType, mLevel);
		mCutIn = new CutIn_Lv3(sPartnerType, mLevel);
		mCutIn.setup();
	}

	/// <summary>
	/// The cut-in and the voices, until the cut-in is over.
	/// </summary>
	private void Func_CutIn()
	{
		SPBattleFeatSub.getInstance().PlayVoiceUpdate();
		if (!mCutIn.updateCutIn())
		{
			mCutIn.Destroy();
			mCutIn = null;
			BattleManager.GetBattleManager.DeleteFlag(BattleManager.eFlag.ACTIVE_CUTIN);
			State.SetState("Splash");
		}
	}

	private void Func_Splash_Init()
	{
		mSplashEnm = new SPEffUsefulSplashEnm();
		mSplashEnm.SplashEnmEntry(cSplashInterval, cSplashMax, cSplashLoop, cSplashZ);
		mSplashRand = new SPEffUsefulSplashEnm();
		mSplashRand.SplashRandEntry(cSplashInterval, cSplashMax, SoundManager.eSELabel.BG_city_ambiL, cSplashZ);
	}

	/// <summary>
	/// The splashes for their frames; then the enemies go back and the battle goes on.
	/// </summary>
	private void Func_Splash()
	{
		mSplashEnm.update();
		mSplashRand.update();
		if (State.Count < cSplashFrame)
		{
			return;
		}
		mSplashEnm.Destroy();
		mSplashRand.Destroy();
		mFeatEnm.FeatEnm_End();
		SPBattleFeatSub.getInstance().SetSpclNoiseStat(SPBattleFeatSub.BTLSPCL_NOISE_STAT.BTLSPL_NOISE_UNKNOWN);
		BattleManager manager = BattleManager.GetBattleManager;
		manager.SlotUI.SetSpecial(false);
		manager.DeleteFlag(BattleManager.eFlag.ACTIVE_SPECIAL);
		State.SetState(null);
		RemoveTask();
	}
}
