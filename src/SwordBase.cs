/*
 * A base for sword psychics. The constructor registers the shared "Sword" attack sprite and a
 * fixed pool of SwordEffect objects. It keeps the target, the combo count and a target-correction
 * countdown. Subclasses set TargetCorrectionFrame, reset TargetProgressFrame in DoInitTask, and
 * call UpdateTargetCorrection, ComboAttack and GetEffectSprite from their own updates. UpdateTask
 * ends the psychic once its handle is no longer in use or a cancel is requested.
 */
using UnityEngine;

/// <summary>
/// <sumamry>
/// <para> 剣のサイコの基底 </description>
/// </summary>
public class SwordBase : PsychicsBase 
{
	private const float cScreenLimit = 324.0f;	// これ以上目標に近づけない限界	
	private const float cTargetOffset = 99.0f;	// ターゲット位置からのオフセット
	
	public SwordBase( string inName, BattleBadge inParentBadge, int inEffectNum )
		: base( inName, inParentBadge )
	{

		// 攻撃判定生成
		SpritePrefab prefab = BattleManager.GetBattleManager.BattlePrefab;
		// Every effect in the pool shares this prefab info.
		SpritePrefab.PrefabInfo info = prefab.AddSpritePrefab( "Sword" , "Player/psychics/BtlPsy_P0_Slush");
		ParentBadge.CreateBadgeSprite( info );

		
		// The pool is sized once here; GetEffectSprite chooses from it.
		mEffectList = new SwordEffect[ inEffectNum ];
		for( int i = 0 ; i < inEffectNum ; i++ )
		{
			mEffectList[ i ] = new SwordEffect( PlayerObject, info );
		}
	}
	
	
	protected SwordEffect[] mEffectList;


	public BattleObject TargetObject
	{
		get;
		set;
	}

	// 攻撃が決まったかどうか
	protected bool IsAttack
	{
		get;
		set;
	}

	// ターゲットへの補正完了フレーム
	protected float TargetCorrectionFrame
	{
		get;
		set;
	}
	
	// ターゲットへの補正カウンタ
	protected float TargetProgressFrame
	{
		get;
		set;
	}
	
	protected int SwordCombo
	{
		get;
		set;
	}
	

    // テクスチャ解放
    public override void ReleaseTexture() 
	{
		foreach( SwordEffect effect in mEffectList )
		{
			 effect.ReleaseTexture();
		}
		// The list is null after release, so EndEffect and GetEffectSprite rely on being called
		// before this.
		mEffectList = null;
    }

	// サイコ発動前処理
	// - サイコごとに設定が違うためOverrideで記述。主に攻撃力の変化。
	public override void BootInitPsychics()
	{
		base.BootInitPsychics();
		SwordCombo = 0;
	}
	
	// サイコ終了できるか
	public virtual bool IsEndPsyschics()
	{
		// By default the psychic may end once the player's sprite animation has stopped.
		if( PlayerObject.NekuSprite.IsAnimating() == false )
		{
			return true;
		}
		return false;
	}
	
	// エフェクト終了
	public void EndEffect()
	{
		foreach( SwordEffect effect in mEffectList )
		{
			effect.EndProcess();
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

	}
	
	
	// ターゲットの方向に向ける　inEdgeProcess : 端に行ったとき逆向いてしまうのを防止するためのフラグ
	public void UpdateTargetCorrection( bool inIsEdgeProcess )
	{
		// Progress counts in seconds. If less than one frame remains, the step is clamped: 0.01
		// left at dt 0.0167 steps by 0.01 and lands exactly on 0.
		float updateFrame = Time.deltaTime; 
		if ((TargetProgressFrame > 0) && (TargetProgressFrame < updateFrame))
		{
			//フレーム短縮モードによる変化値でのUpdateについてなど、
			//タイマーが 0 より大きく、updateFrame を下回っている場合は 残り値を updateFrame に適応させる
			updateFrame = TargetProgressFrame;
		}
		
		// Once a correction time is set and the countdown is exactly 0, correction is over and the
		// player is left alone.
		if( TargetCorrectionFrame > 0 && TargetProgressFrame == 0 )
		{
			return;
		}
		
		Vector2 targetPos = TargetObject.ScreenPosition;
		
		PlayerObject.SetLookDir( targetPos );
		
		// 端にきたら逆向いてしまうので逆に合わせる
		bool isWallOverride = inIsEdgeProcess;
		// Near a wall (within 324 px of a clip edge), the stand point is placed 99 px to the wall
		// side of the target. The player then keeps facing the target instead of turning around.
		if( isWallOverride == true )
		{
			BattleField.ClipMoveField clip = BattleField.GetBattleField.GetClipField();
			if( PlayerObject.ScreenPosition.x < clip.ClipLeft + cScreenLimit )
			{
				targetPos.x -= cTargetOffset;
			}
			else if( PlayerObject.ScreenPosition.x > clip.ClipRight - cScreenLimit )
			{
				targetPos.x += cTargetOffset;
			}
			else
			{
				isWallOverride = false;
			}
		}
		
		// Away from walls, the stand point is 99 px behind the target relative to facing: to its
		// left when the player faces right.
		if( isWallOverride == false )
		{
			if( PlayerObject.Dir != BattleObject.eBattleObjectDir.LEFT )
			{
				targetPos.x -= cTargetOffset;
			}
			else
			{
				targetPos.x += cTargetOffset;
			}
		}
		
		// サイコ最中でもタッチを反映させる
		int revise = PlayerObject.ReviseMove;
		// Movement applies only when ReviseMove is at least 100. It covers 1/8 of the remaining
		// gap per 60 fps frame, at least one frame's worth: a 200 px gap at 60 fps moves 25 px.
		if( revise >= 100 )
		{
			Vector2 moveVec = targetPos - PlayerObject.ScreenPosition;
			float progress = updateFrame * 60.0f;	// 60fpsが標準のため
			if( progress < 1.0f ) progress = 1.0f;
			PlayerObject.ScreenPosition += ( moveVec * 0.125f ) * progress;
		}
		
		TargetProgressFrame -= updateFrame;
		
		// カメラ合わせ
		BattleCamera.GetBattleCamera.AimCamera( PlayerObject.ScreenPosition );
	}

	// コンボ終わりかどうか
	public bool GetIsComboFinish()
	{
		// The finishing attack is the one made once the combo has reached ComboMax.
		return SwordCombo >= ComboMax;
	}

	// 剣のサイコの攻撃
	public BattleDamage.eResult ComboAttack( DamageParam.eDamageID inDamageID, DamageParam.eDamageID inFinishID ,float inOffsetX, float inOffsetZ )
	{
		// オフセット計算
		Vector2 vec = PlayerObject.CalcAttackOffset( inOffsetX );
		float offsetZ = PlayerObject.ZOffset + inOffsetZ;
		
		// コンボ分岐
		BattleDamage.eResult result;
		if( GetIsComboFinish() == false )
		{
			// 通常攻撃
			result = BattleDamage.LocateDamage( BattleDamage.eDamageSrc.PLAYER, inDamageID, AttackParam, vec, offsetZ );
		}
		else
		{
			// 最終攻撃
			result = BattleDamage.LocateDamage( BattleDamage.eDamageSrc.PLAYER, inFinishID, AttackParam, vec, offsetZ );
		}
		
		return result;
	}

	public SwordEffect GetEffectSprite()
	{
		SwordEffect ret = null;
		// The first effect is the fallback when none is idle; an empty pool returns null.
		if( mEffectList.Length > 0 )
		{
			ret = mEffectList[ 0 ];
		}

		foreach( SwordEffect effect in mEffectList )
		{
			if( effect.IsProcessIdle == true )
			{
				ret = effect;
				break;
			}
		}
		return ret;
	}
}
