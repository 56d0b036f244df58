/*
 * An uppercut psychic that boots on an upward slash over an enemy. UpdateMove corrects toward the
 * target with wall handling and aims the camera. At 7/30 s it applies counted gravity once for the
 * jump. From that time on, UpdateAttack deals combo damage on every call. The psychic may end at
 * 23/60 s of the state whatever the animation is doing.
 */
using UnityEngine;

public class VolcanicUpper : SwordBase
{
	private const float cEndPsychicsFrame = 23.0f / 60.0f;	// アニメが終了するフレーム
	
	private const float cTargetCorrectionFrame = 7.0f / 30.0f;	// ターゲットに対して補正完了するフレーム
	private const float cJumpFrame = 7.0f / 30.0f;	// ジャンプ開始フレーム
	
	private const float cAttackFrame = 7.0f / 30.0f;	// 攻撃フレーム
	private const float cAttackOffsetX = 72.0f;		//攻撃オフセットX
	private const float cAttackOffsetZ = 192.0f;	//攻撃オフセットZ
	private const int cEffectNum = 2;
	private const int cGravityCount = 38;			// 重力キャンセル時間
	
	public VolcanicUpper( BattleBadge inParentBadge )
		: base( "VolcanicUpper", inParentBadge, cEffectNum )
	{
		PsychicAction = BattleBadge.eActionType.PSYCHICS_UPPER;
		// Also set here, but DoInitTask resets the countdown on every activation.
		TargetProgressFrame = TargetCorrectionFrame = cTargetCorrectionFrame;
	}

	private bool IsUpper
	{
		get;
		set;
	}

	// サイコを終了できるかどうか
	public override bool IsEndPsyschics()
	{
		// Ends at about 0.383 s instead of waiting for the animation.
		if( PlayerObject.StateFrame >= cEndPsychicsFrame )
		{
			return true;
		}
		return false;
	}
	
	public void UpdateAttack()
	{
		float frame = PlayerObject.StateFrame;
		
		bool isfinish = GetIsComboFinish();
		
		// 攻撃
		if( frame < cAttackFrame )
		{
			return;
		}
		
		if( isfinish == true )
		{
			AttackParam.IsAttackAura = true;
		}
		else
		{
			AttackParam.IsAttackAura = false;
		}

		BattleDamage.eResult result = ComboAttack( DamageParam.eDamageID.SWORD_05, DamageParam.eDamageID.SWORD_05 ,cAttackOffsetX, cAttackOffsetZ );
		if( result == BattleDamage.eResult.HIT )
		{
			SwordCombo++;
			
			if( isfinish == true )
			{
				SwordCombo = 0;
			}
		}
	}
	
	public void UpdateMove()
	{
		// カメラ位置調整
		UpdateTargetCorrection( true );
		
		// This runs after the correction's own camera aim and overrides it. Until correction ends,
		// the camera follows the position raised by ZOffset.
		if( PlayerObject.StateFrame < TargetCorrectionFrame )
		{
			Vector2 pos = PlayerObject.ScreenPosition;
			pos.y -= PlayerObject.ZOffset;
			BattleCamera.GetBattleCamera.AimCamera( pos );
		}
		
		
		// ジャンプ
		if( IsUpper == false && PlayerObject.StateFrame >= cJumpFrame )
		{
			// The jump gravity uses count 38 with the player's gravity coefficient; IsUpper makes
			// it happen once per activation.
			PlayerObject.Gravity = BattleObject.SetCountGravity(cGravityCount, PlayerObject.GravityCof);
			IsUpper = true;
		}
	}

	// サイコ発動フラグ取得
	public override bool GetIsBootPsychic( bool inIsBoot )
	{
		BattleObject target = PlayerObject.BattleTouch.GetSlashObject( BattleObject.eBattleObjectType.ENEMY );
		if( target == null )
		{
			return false;
		}
		if( PsychicUtility.IsSlashDir( PlayerObject.BattleTouch.SlashVector, PsychicUtility.ePsychicsSlashDir.Upper ) == false )
		{
			return false;
		}
		if( inIsBoot == true )
		{
			PlayerObject.Psychics = this;
			TargetObject = target;
		}
		return true;
	}

	public override void DoInitTask()
	{
		IsAttack = true;
		IsUpper = false;
		PsychicsHandle = PlayerObject.SetUsePsychics();	// サイコ使用　ハンドル
		TargetProgressFrame = TargetCorrectionFrame;
	}

	public override void DoFinishTask()
	{
		TargetObject = null;
	}
	
	
}
