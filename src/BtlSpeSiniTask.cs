/// <summary>
/// The special sequence of the boss pair 15/16 (every fifth ball pass while red): the battle
/// runs under the aura (ACTIVE_AURA) for its frames, then the pause the aura forbade is allowed
/// again and the task ends.
/// </summary>
public class BtlSpeSiniTask : TaskBase
{
	//-Const------------------------------------------------------------------------------------
	private const int cSequenceFrame = 120;

	//-Member-----------------------------------------------------------------------------------
	private int mFrame;

	public BtlSpeSiniTask() : base("BtlSpeSiniTask")
	{
	}

	//-Method-----------------------------------------------------------------------------------
	public override void DoInitTask()
	{
		mFrame = 0;
		BattleManager.GetBattleManager.SetFlag(BattleManager.eFlag.ACTIVE_AURA);
	}

	public override void UpdateTask()
	{
		if (++mFrame >= cSequenceFrame)
		{
			BattleManager.GetBattleManager.DeleteFlag(BattleManager.eFlag.ACTIVE_AURA);
			BattleManager.GetBattleManager.DeleteFlag(BattleManager.eFlag.FORBID_PAUSE);
			RemoveTask();
		}
	}
}
