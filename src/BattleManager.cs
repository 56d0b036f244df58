using System.Collections;
using UnityEngine;

/// <summary>
/// The battle scene: it starts the battle that BattleParam names (its enemy sets, one a round,
/// and its BGM), runs the battle's two task lists, the touches, the player, the enemies and the
/// camera each frame through its sequence (Start, Fight, Pause while a cut-in, special, level-up
/// or time stop is on, End), and ends it when every enemy of the last round is defeated or the
/// player's HP is 0: what was won goes to ResultShare and the BattleResult scene follows.
/// </summary>
public class BattleManager : MonoBehaviour
{
	//-Enum-------------------------------------------------------------------------------------
	[System.Flags]
	public enum eFlag
	{
		ACTIVE_SANDSTORM	= 1 << 0,
		ACTIVE_CUTIN		= 1 << 1,
		ACTIVE_MULTIPLE		= 1 << 2,
		ACTIVE_LVUP			= 1 << 3,
		ACTIVE_AUTO			= 1 << 4,
		ACTIVE_GAMEOVER		= 1 << 5,
		ACTIVE_TIMESTOP		= 1 << 6,
		ACTIVE_AURA			= 1 << 7,
		ACTIVE_HITSTOP		= 1 << 8,
		DISABLE_FIELD		= 1 << 9,
		DISABLE_SANDSTORM	= 1 << 10,
		DISABLE_CARD		= 1 << 11,
		DISABLE_REINFORCE	= 1 << 12,
		FORBID_PAUSE		= 1 << 13,
		FORBID_CUTIN		= 1 << 14,
		FORBID_LEVELUP		= 1 << 15,
		NODISP_READY		= 1 << 16,
		NODISP_WIN			= 1 << 17,
		FAST_READY			= 1 << 18,
		DIRECT_WIN			= 1 << 19,
		ONESIDE_BATTLE		= 1 << 20,
		CHAIN_BATTLE		= 1 << 21,
		ACTIVE_SPECIAL		= 1 << 22,
		EXIT_BATTLE			= 1 << 23,
	}

	//-Const------------------------------------------------------------------------------------
	public const string cSceneName = "Battle";
	private const string cResultSceneName = "BattleResult";
	private const string cTouchPrefab = "Prefabs/Battle/BattleTouch";
	private const string cPlayerPrefab = "Player/BtlNeku";
	/// <summary>Frames before the fight starts (FAST_READY: cFastReadyFrame).</summary>
	private const int cReadyFrame = 60;
	private const int cFastReadyFrame = 15;
	/// <summary>Frames from the end of the fight to the result.</summary>
	private const int cEndFrame = 60;
	/// <summary>The flags that hold the fight.</summary>
	private const eFlag cPauseFlag = eFlag.ACTIVE_CUTIN | eFlag.ACTIVE_SPECIAL | eFlag.ACTIVE_LVUP | eFlag.ACTIVE_TIMESTOP;

	//-Member-----------------------------------------------------------------------------------
	private static BattleManager sBattleManager;
	private eFlag mFlag;
	private StateFuncs mState = new StateFuncs();
	private int mRound;
	private BattleCommonUI mCommonUI;
	private BattlePlayer mPlayer;

	public static BattleManager GetBattleManager
	{
		get { return sBattleManager; }
	}

	public SpritePrefab BattlePrefab { get; private set; }
	public TaskManager BattleTaskManager { get; private set; }
	public TaskManager PsychicsTaskManager { get; private set; }
	/// <summary>The enemies of the round (BattleMonster).</summary>
	public ArrayList EnemyList { get; private set; }
	/// <summary>The obstacles on the field (BattleObs).</summary>
	public ArrayList ObstacleList { get; private set; }
	public BadgeSlotUI SlotUI { get; private set; }
	/// <summary>What the battle has won so far.</summary>
	public ResultShare.ResultTemporaryBattle Result { get; private set; }

	/// <summary>The battle is getting ready: the fight has not started.</summary>
	public bool IsPreparation
	{
		get { return mState.GetStateName() == "Start"; }
	}

	//-Method-----------------------------------------------------------------------------------
	public void SetFlag(eFlag inFlag)
	{
		mFlag |= inFlag;
	}

	public void DeleteFlag(eFlag inFlag)
	{
		mFlag &= ~inFlag;
	}

	public bool IsFlag(eFlag inFlag)
	{
		return (mFlag & inFlag) != 0;
	}

	/// <summary>
	/// The player gets HP back, up to its MaxHP.
	/// </summary>
	public void GainPlayerHP(int inValue)
	{
		mPlayer.HP = Mathf.Min(mPlayer.HP + inValue, mPlayer.MaxHP);
	}

	/// <summary>The field scrolls in at the start (the battle has no scroll).</summary>
	public bool IsStartScroll
	{
		get { return false; }
	}

	/// <summary>The battle is over and its result set.</summary>
	public bool IsSetBattleEndResult()
	{
		return mState.GetStateName() == "End";
	}

	private void Awake()
	{
		sBattleManager = this;
	}

	private void Start()
	{
		BattlePrefab = new SpritePrefab();
		BattlePrefab.AddSpritePrefab("Touch", cTouchPrefab);
		BattlePrefab.AddSpritePrefab("Player", cPlayerPrefab);
		BattleTaskManager = new TaskManager();
		PsychicsTaskManager = new TaskManager();
		EnemyList = new ArrayList();
		ObstacleList = new ArrayList();
		Result = new ResultShare.ResultTemporaryBattle();
		new BattleField();
		new BattleCamera();
		new MonsterManager();
		mCommonUI = new BattleCommonUI();
		SlotUI = new BadgeSlotUI();
		mPlayer = new BattlePlayer();

		BattleParam param = BattleParam.GetBattleParam;
		mRound = 0;
		param.CurrentEnemySetID = param.EnemySet[mRound];
		if (!BattleParam.IsBattleFlag(BattleParam.eBattleFlag.NOREPLAY_BGM))
		{
			BattleBGM.SetBattleBGM();
		}
		MonsterManager.Instance.EntryEnemySet(param.CurrentEnemySetID);

		mState.Add(new StateFuncs.StateFuncBase("Start", Func_Start));
		mState.Add(new StateFuncs.StateFuncBase("Fight", Func_Fight));
		mState.Add(new StateFuncs.StateFuncBase("Pause", Func_Pause));
		mState.Add(new StateFuncs.StateFuncBase("End", Func_End, Func_End_Init));
		mState.SetState("Start");
		Global.CameraFade.StartFade(new Color(1f, 1f, 1f, 0f), 0.2f);
	}

	private void Update()
	{
		mState.Update();
		BattleTaskManager.UpdateTask();
		PsychicsTaskManager.UpdateTask();
	}

	private void Func_Start()
	{
		UpdateObjects();
		if (mState.Count >= (IsFlag(eFlag.FAST_READY) ? cFastReadyFrame : cReadyFrame))
		{
			mState.SetState("Fight");
		}
	}

	/// <summary>
	/// The fight: the touch, the badge slot, the objects, its time; then the end conditions: the
	/// player's HP at 0 loses, every enemy gone wins (after the last round; before it the next
	/// round's enemies come on).
	/// </summary>
	private void Func_Fight()
	{
		mPlayer.BattleTouch.UpdateTouch();
		SlotUI.UpdateSlotUI();
		UpdateObjects();
		Result.ResultTime += Time.deltaTime;

		if (mPlayer.IsDead)
		{
			mState.SetState("End");
		}
		else if (IsEnemyAllLeave())
		{
			BattleParam param = BattleParam.GetBattleParam;
			if (mRound + 1 < BattleParam.cEnemySetMax && param.EnemySet[mRound + 1] >= 0)
			{
				mRound++;
				param.CurrentEnemySetID = param.EnemySet[mRound];
				foreach (BattleMonster monster in EnemyList)
				{
					monster.ReleaseTexture();
				}
				EnemyList.Clear();
				MonsterManager.Instance.EntryEnemySet(param.CurrentEnemySetID);
			}
			else
			{
				mState.SetState("End");
			}
		}
		else if (IsFlag(cPauseFlag))
		{
			mState.SetState("Pause");
		}
	}

	private void Func_Pause()
	{
		if (!IsFlag(cPauseFlag))
		{
			mState.SetState("Fight");
		}
	}

	private void Func_End_Init()
	{
		mPlayer.BattleTouch.ClearTouch();
		Result.IsWin = !mPlayer.IsDead;
		Result.ResultRound = mRound + 1;
		SetFlag(eFlag.EXIT_BATTLE);
		if (!Result.IsWin)
		{
			SetFlag(eFlag.ACTIVE_GAMEOVER);
		}
	}

	/// <summary>
	/// After the last frames of the fight the screen fades out.
	/// </summary>
	private void Func_End()
	{
		UpdateObjects();
		if (mState.Count == cEndFrame)
		{
			mState.SetState(null);
			Global.CameraFade.StartFade(new Color(1f, 1f, 1f, 1f), 0.2f, FadeOutDelegate);
		}
	}

	/// <summary>
	/// The result goes to ResultShare and the result scene follows.
	/// </summary>
	private void FadeOutDelegate()
	{
		Global.CameraFade.RemoveFadeEndFunction(FadeOutDelegate);
		ResultShare.BattleResult = Result;
		Global.GetMiscParam().ResultType = ResultShare.eResultType.Battle;
		Global.GetFieldParam().EnterMode = FieldParam.FLD_ENTERMODE.BATTLE;
		ReleaseTexture();
		Application.LoadLevel(cResultSceneName);
	}

	private void UpdateObjects()
	{
		mPlayer.UpdateObject();
		foreach (BattleMonster monster in EnemyList)
		{
			monster.UpdateObject();
		}
		foreach (BattleObs obs in ObstacleList)
		{
			obs.UpdateObject();
		}
		MonsterManager.Instance.UpdateFiber();
		BattleCamera.GetBattleCamera.UpdateCamera();
	}

	private bool IsEnemyAllLeave()
	{
		foreach (BattleMonster monster in EnemyList)
		{
			if (!monster.IsLeave)
			{
				return false;
			}
		}
		return true;
	}

	private void ReleaseTexture()
	{
		BattleTaskManager.DeleteAllTask();
		PsychicsTaskManager.DeleteAllTask();
		mCommonUI.ReleaseTexture();
		SlotUI.ReleaseTexture();
		mPlayer.ReleaseTexture();
		foreach (BattleMonster monster in EnemyList)
		{
			monster.ReleaseTexture();
		}
	}
}
