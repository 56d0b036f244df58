/*
 * Runs the black hole psychic in two stages. A BlackHole task waits on a circle-drawing check.
 * When the check succeeds, it hands the circle's centre to a BlackHoleChildTask, registers that
 * child with the psychics task manager and removes itself. The child then runs on its own for a
 * rank-derived time: it emits converging rays, pulls each enemy it catches toward the centre every
 * frame, and kills enemies that come within a small distance. When the child finishes it hides its
 * sprites and releases its catch on every enemy, and its sprites and ray task are created once and
 * reused by each ProcessStart.
 */
using System;
using System.Collections;
using UnityEngine;

using BlackHoleChild;

/// <summary>
/// Each instance builds its child task once, up front, and reuses it. UpdateTask moves on only when
/// the circle check reports a final result.
/// </summary>
public class BlackHole : PsychicsBase
{

	//-------------------------------------------------------
	// PUBLIC CONSTRUCTOR.
	//-------------------------------------------------------
	public BlackHole(BattleBadge inParentBadge) : base("BlackHole",inParentBadge)
	{
		PsychicAction = BattleBadge.eActionType.PSYCHICS_FLOAT;
		
		SpritePrefab prefab							= BattleManager.GetBattleManager.BattlePrefab;
		// Registers the black hole sprite prefab under its key. The same PrefabInfo feeds the
		// badge sprite and every sprite the child creates.
		SpritePrefab.PrefabInfo prefabInfo			= prefab.AddSpritePrefab("BlackHole",	"Player/psychics/BtlPsy_BlackHoll" );
		ParentBadge.CreateBadgeSprite(prefabInfo);

		CircleCheckTask = new BattleCircleCheck.CircleCheck();
		
		// The child is built with the BlackHole type, which is the only type that kills enemies
		// near the centre. Sweeper builds the same child class with its own type.
		BlackHoleChild	= new BlackHoleChild.BlackHoleChildTask(this,prefabInfo,global::BlackHoleChild.eBlackHoleType.BlackHole);
	
	}
	
	//-------------------------------------------------------
	// PRIVATE PROPERTY.
	//-------------------------------------------------------
	private BattleCircleCheck.CircleCheck		CircleCheckTask {get;set;}
	private BlackHoleChild.BlackHoleChildTask	BlackHoleChild	{get;set;}

	//-------------------------------------------------------
	// PUBLIC METHOD.
	//-------------------------------------------------------
	public override void ReleaseTexture()
	{
		// Releases the circle check's sprites and the child's sprites and ray task, then drops the
		// reference to the child.
		CircleCheckTask.ReleaseTexture();
		
		BlackHoleChild.ReleaseTexture();
		BlackHoleChild = null;
	}
	
	//-------------------------------------------------------------------------------
    /// <summary>
	/// Update Task.
	/// </summary>
	//-------------------------------------------------------------------------------
	public override void UpdateTask()
	{
		// キャンセルフラグ確認.
		if(GetIsCancelPsychics()==true){
			RemoveTask();
			return;
		}
		
		// Any result other than the three handled below leaves this task running, so it is polled
		// again each frame until the check settles.
		switch(CircleCheckTask.Result)
		{
		case BattleCircleCheck.eResult.Success:
			// ProcessStart must run before AddTask so that the child's position, lifetime and
			// sprites are set when it first updates. Removing this task afterwards leaves the
			// child running by itself.
			BlackHoleChild.ProcessStart( CircleCheckTask.CenterPosition );
			BattleManagerObject.PsychicsTaskManager.AddTask( BlackHoleChild );
			RemoveTask();
			break;
		// A failed or timed-out circle ends the psychic without starting the child.
		case BattleCircleCheck.eResult.Failed:
		case BattleCircleCheck.eResult.TimeUp:
			RemoveTask();
			break;
		}
	}
	
	//-------------------------------------------------------------------------------
    /// <summary>
	/// Init Task.
	/// </summary>
	//-------------------------------------------------------------------------------
	public override void	DoInitTask()
	{
		// サイコキネシス使用.
		PsychicsHandle = PlayerObject.SetUsePsychics();
		// The circle check starts only after the player is marked as using a psychic. DoFinishTask
		// undoes both, ending the check and releasing the handle.
		CircleCheckTask.ProcessStart();
	}
	
	//-------------------------------------------------------------------------------
    /// <summary>
	/// Fainish Task.
	/// </summary>
	//-------------------------------------------------------------------------------
	public override void DoFinishTask()
	{
		// サイコキネシス終了.
		PlayerObject.UnSetUsePsychics( PsychicsHandle );
		// タスク終了.
		CircleCheckTask.ProcessEnd();
	}
	
	//-------------------------------------------------------------------------------
    /// <summary>
	/// サイコキネシスを起動可能かどうか.
	/// </summary>
	/// <param name="inIsBoot">起動フラグ</param>
	//-------------------------------------------------------------------------------
	public override bool GetIsBootPsychic(bool inIsBoot)
	{
		// スワイプ以外は禁止.
		if(PlayerObject.BattleTouch.TouchCommand!=BattleTouch.eTouchCommand.DRAG){
			return false;
		}
		
		// プレイヤーよりの場合は無効
		if(PlayerObject.BattleTouch.GetIsTouchPlayer()==true){
			return false;
		}
		
		// 他のタスクが使用中ならだめ.
		if(BattleManagerObject.PsychicsTaskManager.FindTask("Sweeper")!=null){
			return false;
		}
		
		// ブラックホールが使用中ならだめ.
		if(BattleManagerObject.PsychicsTaskManager.FindTask("BlackHole")!=null){
			return false;
		}
		
		// ブラックホールの子供がいたらだめ.
		if(BattleManagerObject.PsychicsTaskManager.FindTask("BlackHoleChildTask")!=null){
			return false;
		}
		
		// Reached only for a drag that does not start on the player, while no Sweeper, BlackHole
		// or BlackHoleChildTask task is registered. Sweeper's child has the same task name, so at
		// most one pulling effect exists at a time.
		return true;
	}


}

namespace BlackHoleChild
{
	//-------------------------------------------------------
	//!	@class		BlackHoleChildTask
	//! @brief		ブラックホールの子供の演出を行うクラス
	//-------------------------------------------------------
	public class BlackHoleChildTask : TaskBase
	{
		/// <summary>
		/// Animation indices in the shared prefab, for the rays, the charging centre and the
		/// looping ball.
		/// </summary>
		private enum eAnimID{
			ConvergentRay		= 0,
			CenterCharge		= 1,
			CenterBall			= 2
		}
		

		//-------------------------------------------------------
		// PRIVATE CONSTANT METHOD.
		//-------------------------------------------------------
		private const int	cConvergentEffectNum = 6;		// 吸収エフェクトの数
		/// <summary>
		/// 7/60 of a second between rays, about 0.117 s, which is roughly 8.6 rays per second.
		/// </summary>
		private const float	cConvergentIdleFrame = (float)7 / 60;	// 吸収エフェクトの感覚
		private const float	cConvergentRange = 192.0f;		// 吸収エフェクトの到達する値
		private const float	cConvergentSpeed = 4.5f;	// 吸収エフェクトの速度
		private const float	cConvergentAccel = 0.75f;	// 吸収エフェクトの加速度
		private const float	cZOffset = 192.0f;				// Ｚ座標オフセット値
		/// <summary>
		/// Besides being the kill distance, this value also scales the rank values into Range and
		/// the two speeds.
		/// </summary>
		private const float	cDeadLength = 3.0f;				// デッドとする値

		//-------------------------------------------------------
		// PUBLIC CONSTRUCTOR.
		//-------------------------------------------------------
		public BlackHoleChildTask( PsychicsBase inParentPsychics, SpritePrefab.PrefabInfo inPrefabInfo, eBlackHoleType inType ) : base("BlackHoleChildTask")
		{
			BattleManagerObject = BattleManager.GetBattleManager;
			// Stays true until ProcessStart and is set back to true in DoFinishTask.
			IsProcessIdle = true;
	
			ParentPsychics	= inParentPsychics;
			BlackHoleType	= inType;
			// サイコキネシスランクパラメータ設定
			SetTimeFrame	= ParentPsychics.RankParam.RankValue[0] / 60.0f;			// フレーム値に変換
			// Range and both speeds are rank values multiplied by cDeadLength (3); for example, a
			// RankValue[1] of 10 gives a Range of 30.
			Range			= ParentPsychics.RankParam.RankValue[1] * cDeadLength;			// 引力の影響範囲(最大)
			SpeedMin		= ParentPsychics.RankParam.RankValue[2] * cDeadLength;			// 飛び散る速度(引力の影響範囲の外端)
			SpeedMax		= ParentPsychics.RankParam.RankValue[3] * cDeadLength;			// 飛び散る速度(ブラックホールの中心)
			
			// Speed falls linearly from SpeedMax at the centre toward SpeedMin; e.g. SpeedMin 3,
			// SpeedMax 15, Range 30 give slope -0.4 and offset 15, so speed is 15 at distance 0.
			SlopeOfEquation		= (SpeedMax-SpeedMin) / -Range;					// 一次関数の傾き
			OffsetOfEquation	= SpeedMax;	// 一次関数のオフセット値
			
			// Both sprites start hidden and inactive and are registered as time-stop sprites.
			// ReleaseTexture removes them from that list before deleting them.
			CenterSprite = new AnimSprite( inPrefabInfo.CreateSprite(Vector2.zero) );
			CenterSprite.Hide(true);
			CenterSprite.SetActive(false);
			BattleUtility.AddTimeStopSprite( CenterSprite.Sprite );
			
			BallSprite = new AnimSprite( inPrefabInfo.CreateSprite(Vector2.zero) );
			BallSprite.Hide(true);
			BallSprite.SetActive(false);
			BattleUtility.AddTimeStopSprite( BallSprite.Sprite );
			
			
			// The ray task gets DelegateEntryFunc, so each new ray is rotated and repositioned as
			// it is entered.
			ConvergentTask = new ConvergentEffectTask( null, inPrefabInfo, cConvergentEffectNum, 16 );
			ConvergentTask.EntryDelegate = DelegateEntryFunc;
		}
	
		//-------------------------------------------------------
		// PUBLIC PROPERTY.
		//-------------------------------------------------------
		public bool IsProcessIdle			{get;set;}
		
		//-------------------------------------------------------
		// PRIVATE PROPERTY.
		//-------------------------------------------------------
		private PsychicsBase	ParentPsychics	{get;set;}

		private BattleManager	BattleManagerObject{get;set;}
		
		private eBlackHoleType	BlackHoleType	{get;set;}							// ブラックホールの種類
		
		private float	ConvergentIdleFrame		{get;set;}						// エフェクト終了感覚フレーム値
		
		private Vector2 	CenterPosition		{get;set;}						// ブラックホールの座標
		private float		ZOffset				{get;set;}						// ブラックホールのZオフセット座標
		/// <summary>
		/// The centre in a 3D space where x and y are screen coordinates and z is the height
		/// offset. The y value is raised by the same offset.
		/// </summary>
		private Vector3		BlackHolePosition	{get;set;}						// ブラックホールの座標
     	
		private float	SetTimeFrame			{get;set;}						// ブラックホールの寿命フレーム値設定する
		private float	SpeedMin				{get;set;}						// 動く速度の最低値
		private float	SpeedMax				{get;set;}						// 動く速度の最大値
		private float	Range					{get;set;}						// 動く速度の影響範囲
		private float	SlopeOfEquation			{get;set;}						// 一次関数の傾き
		private float	OffsetOfEquation		{get;set;}						// 一次関数のオフセット値
     	
		/// <summary>
		/// Remaining lifetime in seconds, counted down in UpdateTask.
		/// </summary>
		private float	TimeFrame				{get;set;}						// ブラックホールの現在寿命フレーム値
     	
		private AnimSprite CenterSprite			{get;set;}						// 中心スプライト
		private AnimSprite BallSprite			{get;set;}						// ボールスプライト
  		
		private ConvergentEffectTask ConvergentTask	{get;set;}	// 集中エフェクトタスク
		
		//-------------------------------------------------------
		// PUBLIC METHOD.
		//-------------------------------------------------------
		
		//-------------------------------------------------------------------------------
    	/// <summary>
		/// テクスチャ解放処理.
		/// </summary>
		//-------------------------------------------------------------------------------
		public void ReleaseTexture()
		{
			// 中心スプライト.
			BattleUtility.RemoveTimeStopSprite( CenterSprite.Sprite );
			CenterSprite.DeleteSprite();
			CenterSprite = null;
			// ボールスプライト.
			BattleUtility.RemoveTimeStopSprite( BallSprite.Sprite );
			BallSprite.DeleteSprite();
			BallSprite = null;
			
			ConvergentTask.ReleaseTexture();
			ConvergentTask = null;
		}
		
		//-------------------------------------------------------------------------------
    	/// <summary>
		/// ブラックホールの開始処理.
		/// </summary>
		/// <param name="inCenterPosition">スクリーン座標</param>
		//-------------------------------------------------------------------------------
		public void ProcessStart( Vector2 inCenterPosition )
		{
			// Clears the idle flag first. It stays false for the whole run, until DoFinishTask.
			IsProcessIdle = false;
			
			
			// 初期化.
			CenterPosition		= inCenterPosition;					// ブラックホールの中心位置を設定
			ZOffset				= cZOffset;							// Ｚオフセット値
			// For example, a centre of (400, 300) with the 192 offset gives (400, 492, 192).
			// Enemies are measured against this point in UpdateTask.
			BlackHolePosition	= new Vector3(CenterPosition.x,CenterPosition.y+ZOffset,ZOffset);
			
			// エフェクト系.
			ConvergentTask.EntryRequestTask();
			// Zeroing the ray timer makes the first UpdateTask emit a ray at once.
			ConvergentIdleFrame 	= 0.0f;

		   	// ブラックホールの寿命をセットする.
			TimeFrame = SetTimeFrame;
			
			// スプライトの表示.
			Vector2 screenPos = CenterPosition;
			Vector2 posLocation = screenPos;
			// posLocation only drives the draw priority, using the raised y. The sprites
			// themselves are placed at the unraised screen position.
			posLocation.y += ZOffset;
			
			// BlackHoleの中心をセット.
			CenterSprite.SetActive(true);
			CenterSprite.SetShow(true);
			CenterSprite.PlayAnimation((int)eAnimID.CenterCharge,true);
			// The two different offsets keep the centre and the ball in a fixed draw order
			// relative to each other at the same spot.
			CenterSprite.Priority		= BattleObject.CalcDrawPriority(posLocation) - 0.0002f;
			CenterSprite.transform.position	= CalcCamera.ScreenToGlobal( screenPos, CenterSprite.Priority );
	
			// BlackHoleのボールをセット.
			BallSprite.SetActive(true);
			BallSprite.SetShow(true);
			BallSprite.PlayAnimation((int)eAnimID.CenterBall,true);
			BallSprite.Priority			= BattleObject.CalcDrawPriority(posLocation) - 0.0001f;
			BallSprite.transform.position	= CalcCamera.ScreenToGlobal( screenPos, BallSprite.Priority );
	
			// ブラックホール成功.
			ParentPsychics.ParentBadge.UseFlash();
			ParentPsychics.ParentBadge.UsePsychics();
		}
		
		//-------------------------------------------------------------------------------
		/// <summary>
		/// Update Task.
		/// </summary>
		//-------------------------------------------------------------------------------
		public override void UpdateTask()
		{
	   
			// ブラックホールの寿命が0になった時に判定が終わった時はキャッチしている物を破棄.
			TimeFrame -= Time.deltaTime;
			// Lifetime is checked before anything else, so the frame it reaches zero moves no
			// enemies. Caught enemies are released in DoFinishTask.
			if( TimeFrame<=0 ){
				RemoveTask();
				return;
			}
	
			// エフェクト作成.
			ConvergentIdleFrame -= Time.deltaTime;
			if( ConvergentIdleFrame<=0 ){
				// Resetting to the constant, rather than adding it, drops any overshoot, so at
				// most one ray is emitted per frame.
				ConvergentIdleFrame = cConvergentIdleFrame;
				// オブジェクト生成
				Vector2 position = CenterPosition;
				// Every ray gets speed 4.5, acceleration 0.75 and reach 192.
				ConvergentTask.EntryConvergentEffect( (int)eAnimID.ConvergentRay, position, cConvergentSpeed, cConvergentAccel , cConvergentRange, CenterSprite.Priority - 46.9f);
			}
			
			// 敵を回す.
			ArrayList enemyList = BattleManagerObject.EnemyList;
			// foreach casts each ArrayList element to BattleMonster.
			foreach( BattleMonster objCheck in enemyList )
			{
				// An enemy not yet caught under the black hole priority is only marked on this
				// frame. It starts moving on the next frame.
				if( PsychicUtility.IsCatchObject( objCheck, PsychicUtility.ePsychicCatchPriority.BLACKHOLL ) == true ) 
				{
			   		// Builds the enemy's point in the same space, with z set to its ZOffset minus
			   		// MarkOffset.y.
			   		Vector3	subPos	= new Vector3( objCheck.ScreenPosition.x, objCheck.ScreenPosition.y, objCheck.ZOffset-objCheck.MarkOffset.y );
					// Gravity is zeroed every frame while the enemy is caught.
					objCheck.Gravity	= 0;
					// 仮注目点とのスクリーン座標系で距離を計算.
					float     dist  = Vector3.Distance( BlackHolePosition, subPos );
					// 仮注目点との距離が一定以下の場合は死亡.
					if(dist<=cDeadLength && BlackHoleType==eBlackHoleType.BlackHole){
						// Within 3 units only the BlackHole type kills. A Sweeper child keeps
						// pulling instead, and the speed cap below holds such enemies at the
						// centre.
						if(objCheck.Monster!=null){
							objCheck.Monster.BtlEnm_DeadEnd( objCheck );
						}else{
							objCheck.SetDead();
						}
					}else{
						// 仮注目点と自身の位置から向きベクトルを計算.
						Vector3 cVector = BlackHolePosition - subPos;
						// For an enemy exactly at the centre, Normalize yields a zero vector, so
						// the enemy stays where it is.
						cVector.Normalize();
						
						// 距離に応じて速度を計算.
						float speed = SlopeOfEquation * dist + OffsetOfEquation;
						// 60FPS基準.
						speed *= 60.0f * Time.deltaTime;
						
						// Example at 60 fps with slope -0.4 and offset 15: a dist of 10 gives 11
						// per frame. At 30 fps deltaTime is about 1/30, so the speed doubles to
						// 22. The SpeedMin floor applies to this already scaled speed.
						if(speed<SpeedMin){
							speed=SpeedMin;
						}
						// Capping the speed at the distance stops the enemy from landing beyond
						// the centre; for example, a speed of 11 with a dist of 6 moves it exactly
						// onto the centre.
						if(speed>dist){
							speed=dist;
						}
						
						cVector *= speed;
				  		// 足し引きして座標を更新.
						Vector2 dirPos = objCheck.ScreenPosition;
						dirPos.x += cVector.x;
						dirPos.y += cVector.y;
						objCheck.ScreenPosition = dirPos;
						// Z moves by the same vector, so the enemy's height converges on the
						// centre as well.
						objCheck.ZOffset += cVector.z;
					}
				}else{
					PsychicUtility.SetCatchObject( objCheck, PsychicUtility.ePsychicCatchPriority.BLACKHOLL );
				}
			}
			
			// Restarting the ball animation whenever it stops plays the pull sound once per cycle.
			if(BallSprite.IsAnimating()==false){
				BattleUtility.BattlePlaySE3D(SoundManager.eSELabel.SE_psy_blackhall_hall01_01, BallSprite.Position);
				BallSprite.PlayAnimation((int)eAnimID.CenterBall,true);
			}
			
		}
	
		//-------------------------------------------------------------------------------
    	/// <summary>
		/// 後始末.
		/// </summary>
		//-------------------------------------------------------------------------------
		public override void	DoFinishTask()
		{
			// ブラックホールフレームを非表示に.
			IsProcessIdle = true;
			// Sprites are hidden and deactivated, and the ray task is asked to remove itself. Then
			// every enemy in the list has its black hole catch released, whether or not this run
			// caught it.
			CenterSprite.SetShow( false );
			BallSprite.SetShow( false );
			CenterSprite.SetActive(false);
	  		BallSprite.SetActive(false);
			ConvergentTask.RemoveRequestTask();
			
			// ブラックホールに回転を解除.
			ArrayList enemyList = BattleManagerObject.EnemyList;
			foreach( BattleObject objCheck in enemyList )
			{
				PsychicUtility.ReleaseCatchObject( objCheck, PsychicUtility.ePsychicCatchPriority.BLACKHOLL );
			}
		}
		
		//-------------------------------------------------------
		// PRIVATE METHOD.
		//-------------------------------------------------------

		//-------------------------------------------------------------------------------
		/// <summary>
		/// 集中線エントリー時のデリゲート.
		/// </summary>
		//-------------------------------------------------------------------------------
		private void DelegateEntryFunc( ConvergentEffectTask.ConvergentRay inRay )
		{
			// Turns the ray sprite 90 degrees about z, moves the ray's start to LimitLength behind
			// its direction, and keeps the unit direction. For example, a Vector of (1,0) with a
			// LimitLength of 192 gives an offset of (-192,0) and a direction of (1,0).
			AnimSprite effect = inRay.EffectSprite;
			// 回転.
			Vector3 rot = effect.transform.rotation.eulerAngles;
			rot.z += 90.0f;
			effect.transform.rotation = Quaternion.Euler( rot );
			
			Vector2 convergentSubVec = inRay.Vector;
			convergentSubVec *= inRay.LimitLength;
			inRay.OffsetPosition = -convergentSubVec;
			inRay.Vector	= convergentSubVec.normalized;
		}
	}
}
