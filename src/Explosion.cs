/*
 * Fires a firework-style explosion. After the touch is held for one second, Explosion starts the
 * first free child from a pool of six at the touch point and registers it with the task manager.
 * Each child runs a three-state machine, ChargeLv1 then ChargeLv2 then End, whose charge times
 * come from the rank values. ChargeLv1 emits converging rays, ChargeLv2 ends by scattering 32
 * sparks that deal damage where they hit, and End removes the child once the explosion animation
 * stops. A child is reused only when it is idle and neither of its effect tasks has a removal
 * pending.
 */
using UnityEngine;

public class Explosion : PsychicsBase
{
	/// <summary>
	/// Six pooled children let several explosions overlap.
	/// </summary>
	private const int	cChildTaskNum = 6;
	/// <summary>
	/// Seconds the touch must be held before an explosion starts.
	/// </summary>
	private const float cCheckPushFrame = 1.0f;
	/// <summary>
	/// Passed to each child as its offset. Sprites and rays are placed with screen y reduced by
	/// this amount.
	/// </summary>
	private const float cSetZOffset = 3.0f;
	
	private class ExplosionChildTask : TaskBase
	{
		/// <summary>
		/// Animation indices in the bomb prefab. The values are not listed in the order they are
		/// used.
		/// </summary>
		private enum eAnimID{
			ConvergionRay		= 7,
			ExplosionLv1		= 8,
			ExplosionLv2		= 9,
			ExplosionLv3		= 10,
			ExplosionEffect     = 11,
			Spark				= 5,
			SparkEnd			= 6,
		}

		
	    private const int				cConvergentEffectNum = 6;
	    /// <summary>
	    /// One ray every 5/60 s while charging, which is 12 per second.
	    /// </summary>
	    private const float				cConvergentFrame	= 5.0f/60.0f;
		private const int				cSparkEffectNum		= 32;
		/// <summary>
		/// Each spark takes a random speed between 15 and 27.
		/// </summary>
		private const float				cSparkSpeedMin		= 15.0f;
		private const float				cSparkSpeedMax		= 27.0f;
		
		public ExplosionChildTask( PsychicsBase inParentPsychics, SpritePrefab.PrefabInfo inPrefabInfo) : base("ExplosionChildTask")
		{
			IsProcessIdle = true;
			
			ParentPsychics = inParentPsychics;

			BattleCameraObject = BattleCamera.GetBattleCamera;
			
			// Sprites are built hidden and inactive and registered as time-stop sprites.
			// ReleaseTexture removes the registration before deleting them.
			ExprosionSprite = new AnimSprite( inPrefabInfo.CreateSprite(Vector2.zero) );
			ExprosionSprite.Hide(true);
			ExprosionSprite.SetActive(false);
			BattleUtility.AddTimeStopSprite( ExprosionSprite.Sprite );
			
			RingSprite = new AnimSprite( inPrefabInfo.CreateSprite(Vector2.zero) );
			RingSprite.Hide(true);
			RingSprite.SetActive(false);
			BattleUtility.AddTimeStopSprite( RingSprite.Sprite );
			
			
			ConvergentTask = new ConvergentEffectTask(null,inPrefabInfo,cConvergentEffectNum, 16 );
			ConvergentTask.EntryDelegate = DelegateConvergentEntryFunc;
			
			// The spark task holds all 32 sparks at once. Its update delegate runs the damage
			// check on each spark.
			FrameTask = new ConvergentEffectTask(null,inPrefabInfo,cSparkEffectNum, cSparkEffectNum );
			FrameTask.UpdateDelegate = DelegateSparkUpdateFunc;
			
			// 各Stateの登録.
			State.Add(new StateFuncs.StateFuncBase("ChargeLv1",	Func_ChargeLv1, null));
			State.Add(new StateFuncs.StateFuncBase("ChargeLv2",	Func_ChargeLv2, null));
			State.Add(new StateFuncs.StateFuncBase("End",		Func_End, null));
		}
		
		public bool IsProcessIdle{get;set;}
		
		private PsychicsBase ParentPsychics		{get;set;}
		
		private Vector2	 ScreenPosition			{get;set;}
		private float	 ZOffset				{get;set;}
		
		/// <summary>
		/// Seconds left in the current charge state. It is reloaded from the next rank value when
		/// Lv1 switches to Lv2.
		/// </summary>
		private float	ChargeFrame				{get;set;}
		private float	ConvergentFrame			{get;set;}
		
		private AnimSprite ExprosionSprite		{ get; set; }
		private AnimSprite RingSprite			{ get; set; }
		
		private float ConvergentDelay			{ get; set; }
		
		private ConvergentEffectTask	ConvergentTask	{get;set;}
		private ConvergentEffectTask	FrameTask		{get;set;}
		
		private BattleCamera BattleCameraObject 	{ get; set; }
		
		// テクスチャ解放処理.
		public void ReleaseTexture()
		{
			// 爆発スプライト.
			BattleUtility.RemoveTimeStopSprite( ExprosionSprite.Sprite );
			ExprosionSprite.DeleteSprite();
			ExprosionSprite = null;
			// リングスプライト.
			BattleUtility.RemoveTimeStopSprite( RingSprite.Sprite );
			RingSprite.DeleteSprite();
			RingSprite = null;

			ConvergentTask.ReleaseTexture();
			ConvergentTask = null;
			FrameTask.ReleaseTexture();
			FrameTask = null;
		}
		
		
		//-------------------------------------------------------------------------------
    	/// <summary>
		/// ステート１
		/// </summary>
		//-------------------------------------------------------------------------------
		private void Func_ChargeLv1()
		{
			// Restarts the Lv1 animation, with a sound, whenever it finishes, so the charge loops
			// audibly.
			if(ExprosionSprite.IsAnimating()==false){
				BattleUtility.BattlePlaySE3D(SoundManager.eSELabel.SE_psy_fireworks01_02, ExprosionSprite.Position);
				ExprosionSprite.PlayAnimation((int)eAnimID.ExplosionLv1,true);
			}
			
			// エフェクト作成.
			ConvergentFrame -= Time.deltaTime;
			// The first call emits a ray at once because ProcessStart zeroes the timer.
			if( ConvergentFrame<=0 ){
				ConvergentFrame = cConvergentFrame;
				// オブジェクト生成
				Vector2 position = ScreenPosition;
				position.y -= ZOffset;
				ConvergentTask.EntryConvergentEffect( (int)eAnimID.ConvergionRay, position, -0.0001f);
			}
			
			ChargeFrame -= Time.deltaTime;
			if(ChargeFrame<=0.0f){
				// For example, a RankValue[1] of 90 gives 1.5 s of ChargeLv2.
				ChargeFrame = ParentPsychics.RankParam.RankValue[1] / 60.0f;
				ExprosionSprite.PlayAnimation((int)eAnimID.ExplosionLv2);
				State.SetState("ChargeLv2");
			} 		
		}
		
		//-------------------------------------------------------------------------------
    	/// <summary>
		/// ステート２
		/// </summary>
		//-------------------------------------------------------------------------------
		private void Func_ChargeLv2()
		{
			if(ExprosionSprite.IsAnimating()==false){
				BattleUtility.BattlePlaySE3D(SoundManager.eSELabel.SE_psy_fireworks01_02, ExprosionSprite.Position);
				ExprosionSprite.PlayAnimation((int)eAnimID.ExplosionLv2,true);
			}
			ChargeFrame -= Time.deltaTime;
			if(ChargeFrame<=0.0f){
				// When the second charge ends, the final explosion plays, the ring appears, and
				// every spark starts from the same point before the state moves to End.
				BattleUtility.BattlePlaySE3D(SoundManager.eSELabel.SE_psy_fireworks01_03, ExprosionSprite.Position);
				ExprosionSprite.PlayAnimation((int)eAnimID.ExplosionLv3);
				RingSprite.SetShow(true);
				RingSprite.PlayAnimation((int)eAnimID.ExplosionEffect,true);
				
				Vector2 position = ScreenPosition;
				position.y -= ZOffset;
				
				for(int ii=0;ii<cSparkEffectNum;++ii){
					float speed = Random.Range(cSparkSpeedMin,cSparkSpeedMax);
					// Speed is random per spark, and zero is passed for the next two arguments.
					FrameTask.EntryConvergentEffect( (int)eAnimID.Spark, position, speed , 0, 0  ,-0.0001f);
				}
				State.SetState("End");
			} 		
		}
		
		private void Func_End()
		{
			// Waits only for the final explosion animation to stop. The sparks and the ring are
			// not waited on here.
			if(ExprosionSprite.IsAnimating()==false){
				RemoveTask();
			}
		}
		
		//-------------------------------------------------------------------------------
		/// <summary>
		/// 集中線エントリー時のデリゲート.
		/// </summary>
		//-------------------------------------------------------------------------------
		private void DelegateConvergentEntryFunc( ConvergentEffectTask.ConvergentRay inRay )
		{
			// Tints every entered ray a near-opaque white.
			AnimSprite effect = inRay.EffectSprite;
			// 白く輝くように.
			effect.Sprite.Color = new Color(1.0f,1.0f,1.0f, 0.9677419f );
		}
		
		//-------------------------------------------------------------------------------
		/// <summary>
		/// 花火スパーク更新時のデリゲート.
		/// </summary>
		//-------------------------------------------------------------------------------
		private void DelegateSparkUpdateFunc( ConvergentEffectTask.ConvergentRay inSpark )
		{
			AnimSprite effect = inSpark.EffectSprite;
			// スクリーン座標でスプライトの位置を見る.
			Vector2 screenPosition = CalcCamera.GlobalToScreen( effect.transform.position );
			// 画面外だと解除.
			if( PsychicUtility.IsCheckDisplayOut(screenPosition,96.0f)==true ){
				inSpark.RemoveRay();
				return;
			}
			// Only sparks still on the Spark animation deal damage. A hit stops the spark and
			// switches it to SparkEnd, so each spark hits at most once.
			if( effect.CurAnimIndex==(int)eAnimID.Spark ){
				// おまけでダメージ判定も同時に入れる.
				BattleDamage.eResult Result = PsychicUtility.DamageDisplay( ParentPsychics, DamageParam.eDamageID.FIREWORKS_P, screenPosition );
				if(Result==BattleDamage.eResult.HIT){
					BattleUtility.BattlePlaySE3D(SoundManager.eSELabel.SE_psy_fireworks01_hit, effect.Position);
					inSpark.Speed = 0;
					effect.PlayAnimation((int)eAnimID.SparkEnd);
				}
			}
		}

		
		//-------------------------------------------------------------------------------
    	/// <summary>
		/// 開始処理.
		/// </summary>
		//-------------------------------------------------------------------------------
		public void ProcessStart( Vector2 inStartPosition ,float inOffsetZ)
		{
			// Marks the child as busy before setting its state. Explosion skips busy children when
			// picking from the pool.
			IsProcessIdle = false;
			
			ScreenPosition = inStartPosition;
			ZOffset = inOffsetZ;
			
			ConvergentTask.EntryRequestTask();
			FrameTask.EntryRequestTask();
			
			// For example, a RankValue[0] of 60 gives one second of ChargeLv1.
			ChargeFrame = ParentPsychics.RankParam.RankValue[0] / 60.0f;
			ConvergentFrame = 0.0f;
			
			ExprosionSprite.SetActive(true);
			ExprosionSprite.SetShow(true);
			ExprosionSprite.PlayAnimation((int)eAnimID.ExplosionLv1,true);
			
			Vector2 position = ScreenPosition;
			position.y -= ZOffset;
			// The explosion sits just below, and the ring just above, the same fixed priority,
			// which fixes their order relative to each other. The ring stays hidden until
			// ChargeLv2 ends.
			ExprosionSprite.Priority 		= 46.9f - 0.0001f;
			ExprosionSprite.transform.position	= CalcCamera.ScreenToGlobal( position, ExprosionSprite.Priority );
	
			RingSprite.SetActive(true);
			RingSprite.Priority 			= 46.9f + 0.0001f;
			RingSprite.transform.position	= CalcCamera.ScreenToGlobal( position, RingSprite.Priority );

			State.SetState("ChargeLv1");
		}
		
		//-------------------------------------------------------------------------------
		/// <summary>
		/// Update Task.
		/// </summary>
		//-------------------------------------------------------------------------------
		public override void UpdateTask()
		{
			// All per-frame work happens in the current state's function.
			State.Update();
		}
	
		//-------------------------------------------------------------------------------
    	/// <summary>
		/// 後始末.
		/// </summary>
		//-------------------------------------------------------------------------------
		public override void	DoFinishTask()
		{
			// Hides and deactivates both sprites and asks both effect tasks to remove themselves.
			// IsProcessCheck keeps the child out of the pool until those removals are no longer
			// reserved.
			IsProcessIdle = true;
			ExprosionSprite.Hide(true);
			RingSprite.Hide(true);
			
			ExprosionSprite.SetActive(false);
			RingSprite.SetActive(false);
			
			ConvergentTask.RemoveRequestTask();
			FrameTask.RemoveRequestTask();
		}
		
		//-------------------------------------------------------
		// PUBLIC METHOD.
		//-------------------------------------------------------
		
		//-------------------------------------------------------------------------------
    	/// <summary>
		/// 開始チェック処理.
		/// </summary>
		//-------------------------------------------------------------------------------
		public bool IsProcessCheck()
		{
			if(IsProcessIdle == true && 
			   ConvergentTask.IsRemoveReserve == false &&
			   FrameTask.IsRemoveReserve == false
			)
			{
				return true;
			}
			return false;
			
		}
	}
	
    //-------------------------------------------------------
    // PUBLIC CONSTRUCTOR.
    //-------------------------------------------------------
    public Explosion(BattleBadge inParentBadge) : base("Explosion",inParentBadge)
	{
		PsychicAction = BattleBadge.eActionType.PSYCHICS_FLOAT;
		
		SpritePrefab prefab							= BattleManager.GetBattleManager.BattlePrefab;
		// Registers the bomb prefab. The badge and all six children share its PrefabInfo.
		SpritePrefab.PrefabInfo prefabInfo			= prefab.AddSpritePrefab("Bomb",		"Player/psychics/BtlPsy_Bomb" );
		ParentBadge.CreateBadgeSprite(prefabInfo);
		
		ExplosionChildTaskList = new ExplosionChildTask[cChildTaskNum];
		for(int i=0;i<cChildTaskNum;++i){
			ExplosionChildTaskList[i] = new ExplosionChildTask(this,prefabInfo);
		}
	}
	
	//-------------------------------------------------------
	// PRIVATE PROPERTY.
	//-------------------------------------------------------
	private float							PushFrame			{get;set;}
	private ExplosionChildTask[]			ExplosionChildTaskList{get;set;}
	
	//-------------------------------------------------------
	// PUBLIC VIRTUAL METHOD.
	//-------------------------------------------------------
	/// <summary>
	/// テクスチャの解放.
	/// </summary>
	public override void ReleaseTexture()
	{
		// Releases every child's sprites and effect tasks, then drops the pool.
		foreach(ExplosionChildTask task in ExplosionChildTaskList){
			task.ReleaseTexture();
		}
		ExplosionChildTaskList = null;
	}

	//-------------------------------------------------------------------------------
    /// <summary>
	/// Update Task.
	/// </summary>
	//-------------------------------------------------------------------------------
	public override void UpdateTask()
	{
		
		// キャンセルフラグ確認.
		if( GetIsCancelPsychics()==true || PsychicUtility.CheckTouchPush(PlayerObject)==false){
			// Letting go of the touch before the second is up cancels the psychic without an
			// explosion.
			RemoveTask();
			return;
		}
		
		PushFrame -= Time.deltaTime;
		if(PushFrame<=0.0f){
			// The explosion goes where the touch is when the timer runs out, not where the touch
			// began.
			Vector2 target = PlayerObject.BattleTouch.TouchToScreenPos;
			
			// バッバの準備ができるまで回す.
			foreach(ExplosionChildTask task in ExplosionChildTaskList){
				if(task.IsProcessCheck()==false){
					continue;
				}
				task.ProcessStart( target,cSetZOffset );
				BattleManagerObject.PsychicsTaskManager.AddTask( task );
				// Only the first ready child starts. If all six are busy nothing starts, but the
				// badge flash and use below still run.
				break;
			}
			ParentBadge.UseFlash();
			ParentBadge.UsePsychics();
			RemoveTask();
		}
	}
	
	//-------------------------------------------------------------------------------
    /// <summary>
	/// Init Task.
	/// </summary>
	//-------------------------------------------------------------------------------
	public override void	DoInitTask()
	{
		// DoFinishTask releases this handle.
		PsychicsHandle	= PlayerObject.SetUsePsychics();
		
		Vector2 target = PlayerObject.BattleTouch.TouchToScreenPos;
		// The one-second hold timer starts here. The target is used only to set the player's
		// facing.
		PushFrame  = cCheckPushFrame;
		
		// 向きを判定.
		PlayerObject.SetLookDir( target );	// 向き補正.
	}
	
	//-------------------------------------------------------------------------------
    /// <summary>
	/// Fainish Task.
	/// </summary>
	//-------------------------------------------------------------------------------
	public override void DoFinishTask()
	{
		PlayerObject.UnSetUsePsychics( PsychicsHandle );
	}
	
	//-------------------------------------------------------------------------------
    /// <summary>
	/// サイコキネシスを起動可能かどうか.
	/// </summary>
	/// <param name="inIsBoot">起動フラグ</param>
	//-------------------------------------------------------------------------------
	public override bool GetIsBootPsychic(bool inIsBoot)
	{
		
		// プレイヤーのWAITチェック.
		if( PsychicUtility.CheckTouchPush( PlayerObject )==false){
			return false;
		}
		// Requires only that the touch is held. Unlike BlackHole and Sweeper, no running task
		// blocks another explosion.
		return true;
	}
}
