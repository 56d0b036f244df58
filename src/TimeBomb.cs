/*
 * A psychic skill that, on a click, places a bomb at the tapped screen position. The bomb comes
 * from the first idle one of six pooled child tasks. As in the parent, the skill holds the
 * psychics-use handle only for a short delay before removing itself. The child shows the bomb and
 * a ground sprite, and steps through three colours, each lasting RankValue[0]/60 seconds with its
 * own sound. It then plays the explosion, shows a ground blast after a fixed delay and checks
 * damage every frame until the explosion animation ends.
 */
using UnityEngine;

/// <summary>
/// タイムボム
/// 指定の位置に起爆物を設置、３色が切り替わる様子を見せてから爆発
/// </summary>
public class TimeBomb : PsychicsBase
{
	/// <summary>
	/// Up to six bombs can count down at once; a click while all are busy places nothing.
	/// </summary>
	private const int cChildTaskNum = 6;
	private const float cSetDelayFrame = 0.13333334f;
	/// <summary>
	/// Subtracted from the tap's y for both drawing and the damage position, to make up for the
	/// ball sinking into the ground.
	/// </summary>
	private const float cSetZOffset = 3.0f;
	public TimeBomb( BattleBadge inParentBadge )
		: base( "TimeBomb", inParentBadge )
	{
		// アクション情報
		PsychicAction = BattleBadge.eActionType.PSYCHICS_FLOAT;

		// プレハブと連動してるので、この順で作る
		SpritePrefab Prefab = BattleManager.GetBattleManager.BattlePrefab;
		SpritePrefab.PrefabInfo BombPrefab = Prefab.AddSpritePrefab( "Bomb", "Player/psychics/BtlPsy_Bomb" );
		ParentBadge.CreateBadgeSprite( BombPrefab );

		// タスクリスト生成
		TimeBombChildTaskList = new TimeBombChildTask[cChildTaskNum];
		for( int i = 0; i < cChildTaskNum; ++i )
		{
			TimeBombChildTaskList[i] = new TimeBombChildTask( this, BombPrefab );
		}
	}
	private float DelayFrame
	{
		get; set;
	}
	private TimeBombChildTask[] TimeBombChildTaskList
	{
		get; set;
	}
	/// <summary>
	/// テクスチャを解放する
	/// </summary>
	public override void ReleaseTexture()
	{
		foreach( TimeBombChildTask l_Task in TimeBombChildTaskList )
		{
			l_Task.ReleaseTexture();
		}
		TimeBombChildTaskList = null;
	}
	/// <summary>
	/// タスク更新
	/// </summary>
	public override void UpdateTask()
	{
		if( GetIsCancelPsychics() == true )
		{
			RemoveTask();
			return;
		}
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

		foreach( TimeBombChildTask l_ChildTask in TimeBombChildTaskList )
		{
			if( l_ChildTask.IsProcessIdle == false )
			{
				continue;
			}

			float l_OffsetZ = cSetZOffset;
			// RankValue[0] is taken as frames at 60 per second, giving the seconds each colour
			// lasts (120 gives 2.0).
			l_ChildTask.ProcessStart( StartPos, l_OffsetZ, RankParam.RankValue[0]/60.0f );

			BattleManagerObject.PsychicsTaskManager.AddTask( l_ChildTask );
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
		// クリックしたかどうか
		if( PlayerObject.BattleTouch.TouchCommand != BattleTouch.eTouchCommand.CLICK )
		{
			// Boot needs only a click, no target object.
			return false;
		}
		return true;
	}

	// =======================================================================================

	/// <summary>
	/// 子タスク
	/// </summary>
	private class TimeBombChildTask : TaskBase
	{
		/// <summary>
		/// Explicit animation indices in the shared Bomb prefab; the values are not in order of
		/// use.
		/// </summary>
		enum eAnimID
		{
			BombB = 4,
			BombY = 21,
			BombR = 22,
			BombUnder = 20,
			BombExplode = 23,
			ExplodeEffect = 3,
		}
		/// <summary>
		/// Seconds between the bomb's explosion start and the ground blast.
		/// </summary>
		private const float cExplodeWaitFrame = 0.3f;
		public TimeBombChildTask( PsychicsBase inParentPsychics, SpritePrefab.PrefabInfo inPrefabInfo ) : base( "TimeBombChildTask" )
		{
			IsProcessIdle = true;
			ParentPsychics = inParentPsychics;

			BombSprite = new AnimSprite( inPrefabInfo.CreateSprite( Vector2.zero ) );
			BombSprite.Hide( true );
			BombSprite.SetActive( false );
			BattleUtility.AddTimeStopSprite( BombSprite.Sprite );

			UnderEffectSprite = new AnimSprite( inPrefabInfo.CreateSprite( Vector2.zero ) );
			UnderEffectSprite.Hide( true );
			UnderEffectSprite.SetActive( false );
			BattleUtility.AddTimeStopSprite( UnderEffectSprite.Sprite );

			// ステート
			State.Add( new StateFuncs.StateFuncBase( "CountDown", Func_CountDown ) );
			State.Add( new StateFuncs.StateFuncBase( "Explode", Func_Explode ) );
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
		private AnimSprite BombSprite
		{
			get; set;
		}
		private AnimSprite UnderEffectSprite
		{
			get; set;
		}
		private Vector2 ScreenPosition
		{
			get; set;
		}
		private float ZOffset
		{
			get; set;
		}
		private float WaitBaseFrame
		{
			get; set;
		}
		private float WaitFrame
		{
			get; set;
		}
		private int ColorCount
		{
			get; set;
		}
		private bool IsEffectHide
		{
			get; set;
		}

		/// <summary>
		/// テクスチャを解放する
		/// </summary>
		public void ReleaseTexture()
		{
			BattleUtility.RemoveTimeStopSprite( BombSprite.Sprite );
			BombSprite.DeleteSprite();
			BombSprite = null;

			BattleUtility.RemoveTimeStopSprite( UnderEffectSprite.Sprite );
			UnderEffectSprite.DeleteSprite();
			UnderEffectSprite = null;
		}
		public void ProcessStart( Vector2 inStartPosition, float inOffsetZ, float inWaitFrame )
		{
			IsProcessIdle = false;
			ScreenPosition = inStartPosition;
			ZOffset = inOffsetZ;
			ColorCount = 0;
			BombSprite.SetActive( true );
			BombSprite.SetShow( true );
			BombSprite.PlayAnimation( GetBombAnimID(), true );
			// 地面にめり込むので、見える球の位置を調整
			Vector2 l_BallPos = ScreenPosition;
			l_BallPos.y -= ZOffset;
			// The bomb and ground sprites get slightly different fixed priorities so their drawing
			// order stays fixed.
			BombSprite.Priority = 46.899902f;
			BombSprite.transform.position = CalcCamera.ScreenToGlobal( l_BallPos, BombSprite.Priority );

			UnderEffectSprite.SetActive( true );
			UnderEffectSprite.SetShow( true );
			UnderEffectSprite.PlayAnimation( (int)eAnimID.BombUnder, true );
			UnderEffectSprite.Priority = 46.9001f;
			UnderEffectSprite.transform.position = CalcCamera.ScreenToGlobal( l_BallPos, UnderEffectSprite.Priority );
			IsEffectHide = false;

			// WaitBaseFrame keeps the per-colour duration so each colour change can reset
			// WaitFrame to it.
			WaitBaseFrame = WaitFrame = inWaitFrame;
			// The sound label is offset by ColorCount from the yellow entry; here ColorCount is 0,
			// and later colours add 1 and 2, so this depends on the order of those enum entries.
			BattleUtility.BattlePlaySE3D( (SoundManager.eSELabel)( (int)SoundManager.eSELabel.SE_psy_psycobomb_bomb01_bomb01_y + ColorCount ), BombSprite.Position );
			State.SetState( "CountDown" );
		}

		/// <summary>
		/// 色に合わせて取得
		/// </summary>
		private int GetBombAnimID()
		{
			// Any count outside 0 to 2 falls back to the first colour.
			int l_AnimID = (int)eAnimID.BombB;
			switch( ColorCount )
			{
			case 0: l_AnimID = (int)eAnimID.BombB; break;
			case 1: l_AnimID = (int)eAnimID.BombY; break;
			case 2: l_AnimID = (int)eAnimID.BombR; break;
			}
			return l_AnimID;
		}
		/// <summary>
		/// 起爆判定
		/// </summary>
		private void Func_CountDown()
		{
			WaitFrame -= Time.deltaTime;
			if( WaitFrame > 0 )
			{
				return;
			}
			// Trace with a 1.0 s wait: after 1 s the count is 1 (yellow), after 2 s it is 2 (red),
			// and after 3 s it is 3, which explodes.
			++ColorCount;
			// 最終色に爆発
			if( ColorCount > 2 )
			{
				BattleUtility.BattlePlaySE3D( SoundManager.eSELabel.SE_psy_psycobomb_bomb01_hit, BombSprite.Position );
				BombSprite.PlayAnimation( (int)eAnimID.BombExplode );
				// The ground sprite stays hidden during the explosion delay, until Func_Explode
				// shows the blast.
				UnderEffectSprite.Hide( true );
				WaitFrame = cExplodeWaitFrame;
				State.SetState( "Explode" );
			}
			// まだ色が変わるだけ
			else
			{
				BattleUtility.BattlePlaySE3D( (SoundManager.eSELabel)( (int)SoundManager.eSELabel.SE_psy_psycobomb_bomb01_bomb01_y + ColorCount ), BombSprite.Position );
				WaitFrame = WaitBaseFrame;
				BombSprite.PlayAnimation( GetBombAnimID() );
			}
		}
		/// <summary>
		/// 爆発
		/// </summary>
		private void Func_Explode()
		{
			// 地面の方はちょっと遅らせて
			if( WaitFrame > 0.0f )
			{
				WaitFrame -= Time.deltaTime;
				if( WaitFrame <= 0.0f )
				{
					// Clamped to zero so the ground blast starts only once.
					WaitFrame = 0.0f;
					// 地面の爆発
					UnderEffectSprite.SetShow( true );
					UnderEffectSprite.PlayAnimation( (int)eAnimID.ExplodeEffect );
					// Marks that the ground blast is playing, so DoFinishTask leaves that sprite
					// visible.
					IsEffectHide = true;
				}
			}

			// 見える位置から計算
			Vector2 l_BallPos = ScreenPosition;
			// Damage is checked on every Explode frame at this shifted position, and the hit sound
			// plays each time the result is HIT.
			l_BallPos.y -= ZOffset;

			// ダメージ判定
			if( BattleDamage.eResult.HIT == PsychicUtility.DamageDisplay( ParentPsychics, DamageParam.eDamageID.PSYCHOBOMB_T, l_BallPos ) )
			{
				BattleUtility.BattlePlaySE3D( SoundManager.eSELabel.SE_psy_fireworks01_hit, BombSprite.Position );
			}
			// The task ends when the bomb's explosion animation stops, whether or not the ground
			// blast has started.
			if( BombSprite.IsAnimating() == false )
			{
				RemoveTask();
				return;
			}
		}
		public override void UpdateTask()
		{
			State.Update();
		}
		public override void DoFinishTask()
		{
			IsProcessIdle = true;
			// The bomb sprite is always hidden on finish; the ground sprite only if its blast
			// never began.
			BombSprite.SetShow( false );
			BombSprite.SetActive( false );
			if( IsEffectHide == false )
			{
				UnderEffectSprite.SetShow( false );
				UnderEffectSprite.SetActive( false );
			}
		}
	}
}
