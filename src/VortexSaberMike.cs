/*
 * A spin psychic sustained by shaking or microphone input; either one boots it. While input
 * continues, each UpdateTask re-registers command 0 and refills a 4/30 s grace timer. When the
 * timer runs out, the command is cleared and the psychic handle released. The cancel check at the
 * top then ends the task once the handle reports it unused. An empty badge gauge clears the
 * command without releasing the handle.
 */
using UnityEngine;

/// <summary>
/// <sumamry>
/// <para>ヴォルテックスサーベル　カオ</description>
/// </summary>
public class VortexSaberMike : SwordBase
{
	public VortexSaberMike( BattleBadge inParentBadge )
		: base( "VortexSaberMike", inParentBadge, cEffectNum )
	{
		PsychicAction = BattleBadge.eActionType.PSYCHICS_SPIRAL;
		
		// Shake detection on the touch handler is switched on when the psychic is built.
		PlayerObject.BattleTouch.IsEnableShake = true;	// シェイク情報取得
	}
	
	private const int cEffectNum = 2;
	private const float cAttackFrame = 0.05f;
	private const float cAttackEndFrame = ( 8.0f / 30.0f ) + 0.1f;
	private const float cAttackOffsetX = 0.0f;			//攻撃オフセットX
	private const float cAttackOffsetY = 96.0f;			//攻撃オフセットY
	
	private const float cSetMikeFrame = 4.0f / 30.0f ;	// マイク入力チェック維持フレーム
	
	
	private float MikeFrame
	{
		get;
		set;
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
		
		// ゲージが無い
		if( ParentBadge.UseNow == 0 )
		{
			// 維持できないのでクリア
			PlayerObject.CommandReserve.ClearCommand();
			return;
		}
		
		// シェイクかマイクの入力
		bool isSet = false;
		if( PlayerObject.BattleTouch.TouchCommand == BattleTouch.eTouchCommand.SHAKE )
		{
			isSet = true;
		}
		else if( BattleUtility.GetIsMicInput() == true )	// マイク入力
		{
			isSet = true;
		}
		
		if( isSet == true )
		{
			// 維持情報設定
			PlayerObject.CommandReserve.ClearCommand();
			PlayerObject.CommandReserve.EntryCommand( this, PlayerObject,0 );
			
			MikeFrame = cSetMikeFrame;
		}
		else
		{
			// The timer counts down in seconds: 4/30 s is about 8 frames at 60 fps without input.
			MikeFrame -= Time.deltaTime;
			
			// 一定時間入力がなかったら解除
			if( MikeFrame <= 0 )
			{
				PlayerObject.CommandReserve.ClearCommand();
				PlayerObject.UnSetUsePsychics( PsychicsHandle );
			}
		}
		
	}

	public override void DoInitTask()
	{
		PsychicsHandle = PlayerObject.SetUsePsychics();	// サイコ使用　ハンドル
	}
	
	// サイコ発動フラグ取得
	public override bool GetIsBootPsychic( bool inIsBoot )
	{
		if( BattleUtility.GetIsMicInput() == false && PlayerObject.BattleTouch.TouchCommand != BattleTouch.eTouchCommand.SHAKE )
		{
			return false;
		}
		if( inIsBoot == true )
		{
			PlayerObject.Psychics = this;
		}
		return true;
	}
}
