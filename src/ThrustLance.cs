/*
 * A stab psychic that boots when an enemy is touched and stores it as the target. The base's
 * target correction runs for 7/30 s, the stab SE plays once at that point, and a single hit is
 * dealt once StateFrame reaches AttackCheckFrame. IsAttack and IsPlaySE are reset in DoInitTask,
 * so each activation hits and sounds once.
 */
using UnityEngine;

public class ThrustLance : SwordBase
{
	private const float cTargetCorrectionFrame = 7.0f / 30.0f;	// 槍の補正完了に使用するフレーム
	private const int cEffectNum = 2;
	
	public ThrustLance( BattleBadge inParentBadge )
		: base( "ThrustLance", inParentBadge, cEffectNum )
	{
		PsychicAction = BattleBadge.eActionType.PSYCHICS_STAB;
		TargetCorrectionFrame = cTargetCorrectionFrame;
		// 7/30 + 3/60 gives about 0.233 + 0.05 = 0.283 s.
		AttackCheckFrame = cTargetCorrectionFrame + ( 3.0f / 60.0f );
	}
	
	private float AttackCheckFrame
	{
		get;
		set;
	}
	
	private bool IsPlaySE
	{
		get;
		set;
	}

	// 攻撃到達
	public bool GetIsAttack()
	{
		if( IsAttack ==true && PlayerObject.StateFrame >= AttackCheckFrame )
		{
			return true;
		}
		return false;
	}
	
	// 攻撃処理更新
	public void UpdateAttack()
	{
		if( IsPlaySE == false && PlayerObject.StateFrame >= cTargetCorrectionFrame )
		{
			BattleUtility.BattlePlaySE3D( SoundManager.eSELabel.SE_psy_swordpierce01 , PlayerObject.NekuSprite.Position );
			IsPlaySE = true;
		}
		
		// 攻撃
		if( GetIsAttack() == true )
		{
			// オフセット計算
			Vector2 vec = PlayerObject.CalcAttackOffset( 180.0f );
			float offsetZ = PlayerObject.ZOffset + 72.0f;
			
			// Cleared before dealing damage, so only one hit lands per activation.
			IsAttack = false;
			
			// 単体攻撃
			BattleDamage.eResult result = BattleDamage.LocateDamage( BattleDamage.eDamageSrc.PLAYER, DamageParam.eDamageID.SWORD_01B, AttackParam, vec, offsetZ );
		}
	}


	// サイコ発動フラグ取得
	public override bool GetIsBootPsychic( bool inIsBoot )
	{
		BattleObject target = PlayerObject.BattleTouch.GetTouchObject( BattleObject.eBattleObjectType.ENEMY );
		if( target == null )
		{
			return false;
		}
		
		if( inIsBoot == true )
		{
			// サイコ発動
			PlayerObject.Psychics = this;
			TargetObject = target;
		}
		
		return true;
	}

	public override void DoInitTask()
	{
		PsychicsHandle = PlayerObject.SetUsePsychics();	// サイコ使用　ハンドル
		IsAttack = true;
		IsPlaySE = false;
		
		// Restarts the correction countdown for this activation.
		TargetProgressFrame = TargetCorrectionFrame;
	}

	// サイコ終了時処理
	public override void DoFinishTask()
	{
		TargetObject = null;
	}
}
