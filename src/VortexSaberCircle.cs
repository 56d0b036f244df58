/*
 * A spin psychic that boots on a drag not started on the player and then runs a circle-drawing
 * check. DoInitTask starts the check and enters the CircleCheck state. Each UpdateTask, after the
 * cancel checks, ticks the state, which polls the check result. Success flashes the badge, spends
 * the psychic and enters command 1; failure or time-up enters command 2; either result ends the
 * task. DoFinishTask ends the check. UpdateAttack deals combo damage within a PhaseTime window.
 */
using UnityEngine;

/// <summary>
/// <sumamry>
/// <para>ヴォルテックスサーベル　球</description>
/// </summary>
public class VortexSaberCircle : SwordBase
{
	public VortexSaberCircle( BattleBadge inParentBadge )
		: base( "VortexSaberCircle", inParentBadge, cEffectNum )
	{
		PsychicAction = BattleBadge.eActionType.PSYCHICS_SPIN;
		
		// One check object is reused across activations and released with the textures.
		CircleCheckTask = new BattleCircleCheck.CircleCheck();
		
		State.Add( new StateFuncs.StateFuncBase( "CircleCheck", Func_CircleCheck ,null ) );
	}
	
	
	private const int cEffectNum = 2;
	private const float cAttackFrame = 0.05f;
	private const float cAttackEndFrame = ( 8.0f / 30.0f ) + 0.1f;
	private const float cAttackOffsetX = 0.0f;			//攻撃オフセットX
	private const float cAttackOffsetY = 96.0f;			//攻撃オフセットY
	
	
	private BattleCircleCheck.CircleCheck CircleCheckTask
	{
		get;
		set;
	}
	


	// テクスチャ解放
	public override void ReleaseTexture()
	{
		base.ReleaseTexture();
		CircleCheckTask.ReleaseTexture();
	}
	
	public override void UpdateTask()
	{
		// サイコ中断
		if( PlayerObject.GetIsUsePsychics( PsychicsHandle ) == false || PlayerObject.GetIsCancelPsychics() == true )
		{
			if( PlayerObject.GetIsCancelPsychics() == true )
			{
				// エフェクト終了
				EndEffect();
			}

			// サイコ終わり
			RemoveTask();
			return;
		}
		
		State.Update();
	}
	
	private void Func_CircleCheck()
	{
		// Any other result keeps the state waiting for the next update.
		switch( CircleCheckTask.Result )
		{
		case BattleCircleCheck.eResult.Success:	// 成功
			ParentBadge.UseFlash();		// ＢＧ点滅
			ParentBadge.UsePsychics();	// サイコ使用
			PlayerObject.CommandReserve.EntryCommand( this, PlayerObject ,1 );	// コマンド成功
			RemoveTask();
			break;
		case BattleCircleCheck.eResult.Failed:	// 失敗
		case BattleCircleCheck.eResult.TimeUp:	// タイムアウト
			PlayerObject.CommandReserve.EntryCommand( this, PlayerObject ,2 );	// コマンド失敗
			RemoveTask();
			break;
		}
	}

	// 処理中の攻撃
	public void UpdateAttack()
	{
		// 攻撃フレーム
		if( PlayerObject.PhaseTime > cAttackFrame && PlayerObject.PhaseTime <= cAttackEndFrame )
		{
			// コンボ分岐
			bool isfinish = GetIsComboFinish();

			if( isfinish == true )
			{
				AttackParam.IsAttackAura = true;
			}
			else
			{
				AttackParam.IsAttackAura = false;
			}
			
			BattleDamage.eResult result = ComboAttack( DamageParam.eDamageID.SWORD_06, DamageParam.eDamageID.SWORD_06 ,cAttackOffsetX ,cAttackOffsetY );
			if( result == BattleDamage.eResult.HIT )
			{
				SwordCombo++;
				
				if( isfinish == true )
				{
					SwordCombo = 0;
				}
			}
		}
	}
	
	// サイコ発動フラグ取得
	public override bool GetIsBootPsychic( bool inIsBoot )
	{
		// ドラッグのチェック
		if( PlayerObject.BattleTouch.TouchCommand != BattleTouch.eTouchCommand.DRAG )
		{
			return false;
		}
		
		 // タッチ位置がプレイヤーではない
		if( PlayerObject.BattleTouch.GetIsTouchPlayer() == true )
		{
			return false;
		}
		
		if( inIsBoot == true )
		{
			PlayerObject.Psychics = this;
		}
		
		return true;
	}

	public override void DoInitTask()
	{
		PsychicsHandle = PlayerObject.SetUsePsychics();	// サイコ使用　ハンドル
		
		// サークルチェック開始
		CircleCheckTask.ProcessStart();
		State.SetState( "CircleCheck" );
	}
	
	// サイコ終了時処理
	public override void DoFinishTask()
	{
		// サークルチェック終了
		CircleCheckTask.ProcessEnd();
	}
}
