/*
 * A sword psychic that charges sideways: a horizontal slash starting from the player boots it.
 * While the player's state runs, it then dashes in the facing direction, turns back near the field
 * edges and deals combo damage within a time window. The player's state code calls UpdateMove and
 * UpdateAttack each frame, with StateFrame as the clock. Collision is switched off during the dash
 * and on again afterwards. The combo count comes from SwordBase and carries over between
 * activations until a finishing hit resets it.
 */
using UnityEngine;

public class StrikeSpear : SwordBase
{
	/// <summary>
	/// The base creates 2 sword effects for this psychic.
	/// </summary>
	public StrikeSpear( BattleBadge inParentBadge )
		: base( "StrikeSpear", inParentBadge, 2 )
	{
		PsychicAction = BattleBadge.eActionType.PSYCHICS_PIERCE;
	}

	/// <summary>
	/// Frame constants are seconds of StateFrame: 3/18 is about 0.167 s and 17/30 is about 0.567 s.
	/// </summary>
	private const float cDashFrame = 3.0f / 18.0f;		// エフェクトタイミング
	private const float cMoveStartFrame = 3.0f / 18.0f;	// 移動開始フレーム
	private const float cMoveEndFrame = 17.0f / 30.0f;	// 終了フレーム

	private const float cLimitPosition = 48.0f;			// 移動制限位置

	private const float cAttackOffsetX = 180.0f;		//攻撃オフセットX
	private const float cAttackOffsetY = 72.0f;			//攻撃オフセットY
	private const int cEffectNum = 2;

	public Vector2 TargetPosition
	{
		get;
		set;
	}

	private bool IsDashEffect
	{
		get;
		set;
	}

	// サイコ発動フラグ取得
	public override bool GetIsBootPsychic( bool inIsBoot )
	{
		// スラッシュ可能な のチェック
		if( PlayerObject.BattleTouch.GetSlashObject( BattleObject.eBattleObjectType.PLAYER ) == null )
		{
			return false;
		}
		// 横払いのスラッシュになるか
		if( PsychicUtility.IsSlashDir( PlayerObject.BattleTouch.SlashVector, PsychicUtility.ePsychicsSlashDir.Side ) == false )
		{
			return false;
		}
		
		// With inIsBoot false this only reports whether the slash would boot it.
		if( inIsBoot == true )
		{
			// タッチ座標をターゲットにする
			TargetPosition = PlayerObject.BattleTouch.TouchToScreenPos;
			// サイコ発動
			PlayerObject.Psychics = this;
		}
		
		return true;
	}
	
	
	// 急速接近をしている時の処理
	public void UpdateMove()
	{
		float frame = PlayerObject.StateFrame;
		// ダッシュエフェクトの生成
		if( IsDashEffect == false && frame >= cDashFrame )
		{
			PlayerObject.EntryDashEffect();
			IsDashEffect = true;
		}
		
		// 移動処理
		if( frame >= cMoveStartFrame && frame <= cMoveEndFrame )
		{
			Vector2 vec = Vector2.zero;
			if( PlayerObject.Dir == BattleObject.eBattleObjectDir.LEFT )
			{
				vec.x = -1.0f;
			}
			else
			{
				vec.x = 1.0f;
			}
			
			// サイコ専用のスピード
			float speed = RankParam.RankValue[ 0 ] * 3.0f;
			float updateFrame = 60.0f * Time.deltaTime;	// 標準60f基準
			PlayerObject.ScreenPosition += vec * speed * updateFrame;
			
			
			// 当たり判定
			if( PlayerObject.CollisionInfo.IsSleep == false )
			{
				PlayerObject.CollisionInfo.DisableCollision();
			}
			
			BattleCamera.GetBattleCamera.AimCamera( PlayerObject.ScreenPosition );
		}
		else if( frame > cMoveEndFrame )
		{
			if( PlayerObject.CollisionInfo.IsSleep == true )
			{
				PlayerObject.CollisionInfo.EnabelCollision();
			}
		}

		
		// 方向反転
		BattleObject.eBattleObjectDir oldDir = PlayerObject.Dir;
		BattleField field = BattleField.GetBattleField;
		BattleField.ClipMoveField clip = field.GetClipField();
		// Within 48 px of a clip edge the player is turned to face inward, and a direction change
		// plays the stab SE.
		if( clip.ClipLeft + cLimitPosition > PlayerObject.ScreenPosition.x )
		{
			PlayerObject.Dir = BattleObject.eBattleObjectDir.RIGHT;	// 画像が反対だった
		}
		else if( clip.ClipRight - cLimitPosition < PlayerObject.ScreenPosition.x )
		{
			PlayerObject.Dir = BattleObject.eBattleObjectDir.LEFT;
		}
		if( oldDir != PlayerObject.Dir )
		{
			// 方向転換のＳＥ
			BattleUtility.BattlePlaySE3D( SoundManager.eSELabel.SE_psy_piercestab_stab01_01 , PlayerObject.NekuSprite.Position );
		}
	}
	
	// 急速接近中の攻撃
	public void UpdateAttack()
	{
		float frame = PlayerObject.StateFrame;
		// Damage is dealt only between 3/18 s and 17/30 s of the state.
		if( frame < cDashFrame || frame > cMoveEndFrame )
		{
			return;
		}
		
		// コンボ分岐
		bool isfinish = GetIsComboFinish();
		
		// The aura flag marks the finishing hit of the combo.
		if( isfinish == true )
		{
			AttackParam.IsAttackAura = true;
		}
		else
		{
			AttackParam.IsAttackAura = false;
		}

		BattleDamage.eResult result = ComboAttack( DamageParam.eDamageID.SWORD_03 , DamageParam.eDamageID.SWORD_03 ,cAttackOffsetX ,cAttackOffsetY );
		if( result == BattleDamage.eResult.HIT )
		{
			// A hit raises the combo. If the hit was already the finisher, the combo restarts at
			// 0.
			SwordCombo++;
			
			if( isfinish == true )
			{
				SwordCombo = 0;
			}
		}
		
	}

	public override void DoInitTask()
	{
		PsychicsHandle = PlayerObject.SetUsePsychics();	// サイコ使用　ハンドル
		
		IsDashEffect = false;
	}
}
