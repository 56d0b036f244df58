/*
 * A psychic skill that marks an obstacle picked by drag-and-press and blows it away if an attack
 * check hits it in time. The obstacle is handed to the first idle one of three pooled child tasks.
 * That child runs on its own in the psychics task manager. The parent only holds the player's
 * psychics-use handle for a short delay and then removes itself. The child waits for the set
 * animation, then loops a mark over the target for a rank-based time; a hit throws the obstacle in
 * a random direction. GetIsBootPsychic(true) must store TargetObject before DoInitTask hands it
 * on.
 */
using UnityEngine;

/// <summary>
/// 圧力地雷
/// タップした障害物にマーカーを付け、一定時間内に攻撃判定がヒットすると障害物を吹き飛ばします
/// </summary>
public class PressurizeMine : PsychicsBase
{
	/// <summary>
	/// Size of the child pool; when all three are busy, a new cast starts no mine.
	/// </summary>
	private const int cChildTaskNum = 3;
	/// <summary>
	/// Seconds (8/60) the parent task lives before removing itself, counted down with
	/// Time.deltaTime in UpdateTask.
	/// </summary>
	private const float cSetDelayFrame = 0.13333334f;
	public PressurizeMine( BattleBadge inParentBadge )
		: base( "PressurizeMine", inParentBadge )
	{
		// アクション情報
		PsychicAction = BattleBadge.eActionType.PSYCHICS_FLOAT;

		// プレハブと連動してるので、この順で作る
		SpritePrefab Prefab = BattleManager.GetBattleManager.BattlePrefab;
		SpritePrefab.PrefabInfo BombPrefab = Prefab.AddSpritePrefab( "Bomb", "Player/psychics/BtlPsy_Bomb" );
		ParentBadge.CreateBadgeSprite( BombPrefab );

		// タスクリスト生成
		PressurizeMineChildTaskList = new PressurizeMineChildTask[cChildTaskNum];
		for( int i = 0; i < cChildTaskNum; ++i )
		{
			// Each child builds its own mark sprite from the shared Bomb prefab, so the three
			// mines animate independently.
			PressurizeMineChildTaskList[i] = new PressurizeMineChildTask( this, BombPrefab );
		}
	}
	/// <summary>
	/// Written only by GetIsBootPsychic when inIsBoot is true; DoInitTask passes on whatever value
	/// is held here.
	/// </summary>
	private BattleObject TargetObject
	{
		get; set;
	}
	private float DelayFrame
	{
		get; set;
	}
	private PressurizeMineChildTask[] PressurizeMineChildTaskList
	{
		get; set;
	}
	/// <summary>
	/// テクスチャを解放する
	/// </summary>
	public override void ReleaseTexture()
	{
		foreach( PressurizeMineChildTask l_Task in PressurizeMineChildTaskList )
		{
			l_Task.ReleaseTexture();
		}
		// The list is null afterwards, so this must be the last call; ReleaseTexture or DoInitTask
		// after it would throw on the foreach.
		PressurizeMineChildTaskList = null;
	}
	/// <summary>
	/// タスク更新
	/// </summary>
	public override void UpdateTask()
	{
		// Cancelling ends only the parent; a child already added to the psychics task manager is
		// not touched here and keeps running.
		if( GetIsCancelPsychics() == true )
		{
			RemoveTask();
			return;
		}
		// Despite the name, this counts seconds, not frames.
		DelayFrame -= Time.deltaTime;
		if( DelayFrame <= 0 )
		{
			RemoveTask();
			return;
		}
	}
	/// <summary>
	/// 初期化
	/// </summary>
	public override void DoInitTask()
	{
		// サイコキネシス使用中は他の行動が起こせない
		PsychicsHandle = PlayerObject.SetUsePsychics();

		// タップ位置取得
		Vector2 StartPos = PlayerObject.BattleTouch.TouchToScreenPos;

		DelayFrame = cSetDelayFrame;

		// 起動情報
		PlayerObject.SetLookDir( StartPos );
		ParentBadge.UseFlash();
		ParentBadge.UsePsychics();

		foreach( PressurizeMineChildTask l_ChildTask in PressurizeMineChildTaskList )
		{
			if( l_ChildTask.IsProcessIdle == false )
			{
				continue;
			}
			// ProcessStart sets the target, sprite and "Set" state before AddTask, so the child is
			// ready when it is first updated.
			l_ChildTask.ProcessStart( TargetObject );

			BattleManagerObject.PsychicsTaskManager.AddTask( l_ChildTask );
			// Only one child is started per cast; with no idle child the loop ends and nothing is
			// placed.
			break;
		}
	}
	/// <summary>
	/// 終了処理
	/// </summary>
	public override void DoFinishTask()
	{
		PlayerObject.UnSetUsePsychics( PsychicsHandle );
	}

	/// <summary>
	/// 起動するかどうか
	/// </summary>
	public override bool GetIsBootPsychic( bool inIsBoot )
	{
		// 障害物を選択したかどうか
		BattleObject TargetObj = PlayerObject.BattleTouch.GetDragObject( BattleObject.eBattleObjectType.OBSTACLE );
		// Boot needs an obstacle under the drag; without one the skill never fires.
		if( TargetObj == null )
		{
			return false;
		}

		// タッチ押下判定
		if( PsychicUtility.CheckTouchPush( PlayerObject ) == false )
		{
			return false;
		}

		// With inIsBoot false the check is only a probe and leaves the stored target unchanged.
		if( inIsBoot == true )
		{
			TargetObject = TargetObj;
		}
		return true;
	}

	// =======================================================================================

	/// <summary>
	/// 子タスク
	/// </summary>
	private class PressurizeMineChildTask : TaskBase
	{
		/// <summary>
		/// Length of the unit throw direction after scaling, so every throw has the same speed
		/// whatever angle is drawn.
		/// </summary>
		private const float cThrowSpeed = 21.0f;
		private const float cThrowGravity = -6.0f;
		/// <summary>
		/// Animation indices 0, 1 and 2 of the mark sprite, used for the set, looping mark and
		/// burst.
		/// </summary>
		enum eAnimID
		{
			Set,
			Loop,
			Burst,
		}
		public PressurizeMineChildTask( PsychicsBase inParentPsychics, SpritePrefab.PrefabInfo inPrefabInfo ) : base( "PressurizeMineChildTask" )
		{
			// Cleared by ProcessStart and set again by DoFinishTask; the parent uses it to find a
			// free child.
			IsProcessIdle = true;
			ParentPsychics = inParentPsychics;

			MarkSprite = new AnimSprite( inPrefabInfo.CreateSprite( Vector2.zero ) );
			MarkSprite.Hide( true );
			MarkSprite.SetActive( false );
			// Registered as a time-stop sprite; ReleaseTexture removes it before deleting the
			// sprite.
			BattleUtility.AddTimeStopSprite( MarkSprite.Sprite );

			// ステート
			State.Add( new StateFuncs.StateFuncBase( "Set", Func_Set ) );
			State.Add( new StateFuncs.StateFuncBase( "Wait", Func_Wait ) );
		}

		/// <summary>
		/// プロセス使用されていない場合はtrue
		/// </summary>
		public bool IsProcessIdle
		{
			get;
			set;
		}
		private PsychicsBase ParentPsychics
		{
			get; set;
		}
		private AnimSprite MarkSprite
		{
			get; set;
		}
		private float WaitFrame
		{
			get; set;
		}
		private BattleObject TargetObject
		{
			get; set;
		}

		/// <summary>
		/// テクスチャを解放する
		/// </summary>
		public void ReleaseTexture()
		{
			BattleUtility.RemoveTimeStopSprite( MarkSprite.Sprite );
			MarkSprite.DeleteSprite();
			MarkSprite = null;
		}

		/// <summary>
		/// 地雷起動待機
		/// </summary>
		private void Func_Set()
		{
			// Once IsAnimating is false, the charge sound plays and RankValue[0] is read as frames
			// at 60 per second (180 gives 3.0 seconds). The looping mark then starts and the state
			// moves to Wait.
			if( MarkSprite.IsAnimating() == false )
			{
				// 詠唱効果音
				BattleUtility.BattlePlaySE3D( 
					SoundManager.eSELabel.SE_psy_objbomb01_02, 
					CalcCamera.ScreenToGlobal( TargetObject.DrawPosition )
					);

				// フレーム加算
				WaitFrame = ParentPsychics.RankParam.RankValue[0] / 60.0f;

				MarkSprite.PlayAnimation( (int)eAnimID.Loop, true );
				State.SetState( "Wait" );
			}
		}

		/// <summary>
		/// 地雷反応待機
		/// </summary>
		private void Func_Wait()
		{
			// 時間経過、対象が無効になったら解除
			WaitFrame -= Time.deltaTime;
			// The mine expires when the time runs out or the target is dead or flagged IGNORE;
			// after that no hit check is made.
			if( WaitFrame <= 0 || TargetObject.IsDead || TargetObject.IsFlag( BattleObject.eFlag.IGNORE ) )
			{
				RemoveTask();
				return;
			}
			// Restarts the loop animation and its sound whenever the animation reports it has
			// stopped.
			if( MarkSprite.IsAnimating() == false )
			{
				MarkSprite.PlayAnimation( (int)eAnimID.Loop, true );
				BattleUtility.BattlePlaySE3D( 
					SoundManager.eSELabel.SE_psy_objbomb01_03, 
					CalcCamera.ScreenToGlobal( TargetObject.DrawPosition )
					);
			}

			// 起爆したら
			if( IsCheckHit() == true )
			{
				// 飛ばす角度を出す
				float l_AddAngle = Random.Range( 0.0f, 360.0f );
				// Maps the angle to a unit vector: 0 degrees gives (0, -1), which becomes (0, -21)
				// after scaling; 90 degrees gives (1, 0), which becomes (21, 0).
				Vector2 l_ThrowVec = new Vector2( Mathf.Sin( l_AddAngle * Mathf.Deg2Rad ), -Mathf.Cos( l_AddAngle * Mathf.Deg2Rad ) );
				l_ThrowVec *= cThrowSpeed;

				// 地形抜け中でも吹っ飛ぶように
				ParentPsychics.AttackParam.IsLossRessObject = false;

				// キャラを動かす
				PsychicUtility.ThrowCatchObject( ParentPsychics, TargetObject, PsychicUtility.ePsychicCatchPriority.MIN,
						DamageParam.eDamageID.PHYSICS_S, l_ThrowVec, cThrowGravity );

				// Burst is started before RemoveTask, and DoFinishTask leaves the sprite shown
				// while Burst is current, so the explosion stays visible.
				MarkSprite.PlayAnimation( (int)eAnimID.Burst );

				BattleUtility.BattlePlaySE3D( SoundManager.eSELabel.SE_psy_objbomb01_04, CalcCamera.ScreenToGlobal( TargetObject.DrawPosition ) );
				RemoveTask();
			}
		}

		/// <summary>
		/// 射程内か判定
		/// </summary>
		private bool IsCheckHit()
		{
			// 地形抜け中に爆発してもダメージを与えられる
			ParentPsychics.AttackParam.IsLossRessObject = true;

			// 特殊なので、オブジェクトサイズを動的に指定
			ParentPsychics.AttackParam.ReSizeAttack = new Vector3( TargetObject.Thick, TargetObject.Thick/2, TargetObject.Height );

			// Each call sets IsLossRessObject and resizes the attack box on the parent's shared
			// AttackParam. The box is Thick by Thick/2 by Height of the target. Func_Wait resets
			// the flag to false only after a hit.
			if( BattleDamage.eResult.HIT == PsychicUtility.DamageLocate( ParentPsychics,
				DamageParam.eDamageID.OBSBOMB_P, TargetObject.ScreenPosition, TargetObject.ZOffset ) )
			{
				return true;
			}
			return false;
		}
		private void UpdatePosition()
		{
			// 座標更新
			Vector2 l_BallPos = TargetObject.DrawPosition;
			l_BallPos.y += TargetObject.MarkOffset.y;
			// Kept just below the target's priority (0.0001 less) and recomputed each frame as the
			// target moves.
			MarkSprite.Priority = TargetObject.Priority - 0.0001f;
			MarkSprite.transform.position = CalcCamera.ScreenToGlobal( l_BallPos, MarkSprite.Priority );
		}
		public void ProcessStart( BattleObject inTargetObject )
		{
			IsProcessIdle = false;
			TargetObject = inTargetObject;
			MarkSprite.SetActive( true );
			MarkSprite.SetShow( true );
			MarkSprite.PlayAnimation( (int)eAnimID.Set, true);
			UpdatePosition();

			State.SetState( "Set" );
		}
		public override void UpdateTask()
		{
			State.Update();
			// The mark is moved after the state update, so it follows the target even on the frame
			// it is thrown.
			UpdatePosition();
		}
		public override void DoFinishTask()
		{
			IsProcessIdle = true;
			// Any end other than a burst hides and deactivates the mark at once.
			if( MarkSprite.CurAnimIndex != (int)eAnimID.Burst )
			{
				MarkSprite.SetShow( false );
				MarkSprite.SetActive( false );
			}
		}
	}
}
