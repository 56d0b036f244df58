using UnityEngine;

/// <summary>
/// The barriers around the player: a tap on the player raises its badge's barrier for its hold
/// time (rank value HOLD_TIME frames); the ring (PsychicsBarrierChildTask) burns what touches the
/// player (Fire), heals the player every SIGN_UP frames (Water) or burns and heals on a hit (Dark).
/// </summary>
public class BarrierBase
{
	//-Enum-------------------------------------------------------------------------------------
	public enum eBarrierType
	{
		Fire,
		Water,
		Dark,
	}

	//-Const------------------------------------------------------------------------------------
	private const string cBarrierKey = "Barrier";
	private const string cBarrierPrefab = "Player/psychics/BtlPsy_Barrier";

	//-Class------------------------------------------------------------------------------------
	public class PsychicsBarrier : PsychicsBase
	{
		public PsychicsBarrier(BattleBadge inParentBadge, eBarrierType inType) : base("PsychicsBarrier", inParentBadge)
		{
			PsychicAction = BattleBadge.eActionType.PSYCHICS_FLOAT;
			BarrierType = inType;
			SpritePrefab prefab = BattleManager.GetBattleManager.BattlePrefab;
			SpritePrefab.PrefabInfo info = prefab.AddSpritePrefab(cBarrierKey, cBarrierPrefab);
			ParentBadge.CreateBadgeSprite(info);
			ChildTask = new PsychicsBarrierChildTask(this, info);
			ChildTask.SetTypeParam(inType);
		}

		public eBarrierType BarrierType { get; private set; }
		private PsychicsBarrierChildTask ChildTask { get; set; }
		private float TimeFrame { get; set; }

		public override void ReleaseTexture()
		{
			ChildTask.ReleaseTexture();
			ChildTask = null;
		}

		public override void UpdateTask()
		{
			TimeFrame -= Time.deltaTime;
			if (TimeFrame <= 0.0f || PlayerObject.IsDead)
			{
				RemoveTask();
			}
		}

		public override void DoInitTask()
		{
			TimeFrame = RankParam.RankValue[(int)BadgeParam.ePsychicsRankValue.HOLD_TIME] / 60.0f;
			ParentBadge.UseFlash();
			ParentBadge.UsePsychics();
			ChildTask.ProcessStart();
			BattleManagerObject.PsychicsTaskManager.AddTask(ChildTask);
		}

		public override void DoFinishTask()
		{
			ChildTask.ProcessEnd();
		}

		/// <summary>
		/// A tap on the player.
		/// </summary>
		public override bool GetIsBootPsychic(bool inIsBoot)
		{
			return PlayerObject.BattleTouch.GetTouchObject(BattleObject.eBattleObjectType.PLAYER) == PlayerObject;
		}
	}
}
