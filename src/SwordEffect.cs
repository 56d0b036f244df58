/*
 * One reusable sword effect sprite owned by a SwordBase pool. EntrySwordEffect starts it: it picks
 * an animation by type, joins the player's SwordEffectList and is added to the psychics task
 * manager. UpdateTask keeps it on the player's draw position, facing and draw priority until its
 * animation ends, then removes the task. DoFinishTask then marks it idle, hides it and takes it
 * off the list. IsProcessIdle is what the pool checks to hand out a free effect, and hit stop
 * freezes it in place.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// <sumamry>
/// <para> 剣のサイコエフェクト </description>
/// </summary>
public class SwordEffect : TaskBase 
{
	public SwordEffect( BattlePlayer inPlayer, SpritePrefab.PrefabInfo inPrefabInfo )
		: base( "SwordEffect" )
	{
		IsProcessIdle = true;
		
		Player = inPlayer;
		
		// The sprite starts hidden and inactive, and is registered for time stop; ReleaseTexture
		// unregisters it.
		EffectSprite = new AnimSprite( inPrefabInfo.CreateSprite( Vector2.zero ) );
		EffectSprite.Hide( true );
		EffectSprite.SetActive( false );

		// タイムストップ設定
		BattleUtility.AddTimeStopSprite( EffectSprite.Sprite );
	}
	
	// スプライト
	private AnimSprite EffectSprite
	{
		get;
		set;
	}
	
	// プレイヤー
	private BattlePlayer Player
	{
		get;
		set;
	}
	
	// エフェクトタイプ
	private eEffectType Type
	{
		get;
		set;
	}

	// ヒットストップフラグ
	private bool IsHitStop
	{
		get;
		set;
	}

	// エフェクトの処理終了が出来るか取得 true:処理終了　false:処理中
	public bool IsProcessIdle
	{
		get;
		set;
	}


	// テクスチャ解放
	public void ReleaseTexture()
	{
		BattleUtility.RemoveTimeStopSprite( EffectSprite.Sprite );
		EffectSprite.DeleteSprite();
		EffectSprite = null;
	}
	
	// エフェクト開始
	public void StartProcess( eEffectType inType )
	{
		// The effect stays busy until DoFinishTask sets this back.
		IsProcessIdle = false;
		
		Type = inType;
		IsHitStop = false;
		
		Player.SwordEffectList.Add( this );

		// アニメ変更
		int animID = 0;
		switch( inType )
		{
		case eEffectType.ShockWaveSide:
			animID = 36;
			break;
		case eEffectType.ShockWaveDown:
			animID = 35;
			break;
		case eEffectType.ShockWaveUp:
			animID = 37;
			break;
		case eEffectType.Thrust:
			animID = 38;
			break;
		case eEffectType.Pierce:
			animID = 42;
			break;
		case eEffectType.Upper:
			animID = 45;
			break;
		case eEffectType.Rush:
			animID = 56;
			break;
		case eEffectType.Smash:
			animID = 47;
			break;
		case eEffectType.Fall:
			animID = 46;
			break;
		case eEffectType.Spin:
			animID = 54;
			break;
		}
		
		EffectSprite.SetActive( true );
		EffectSprite.SetShow( true );
		EffectSprite.PlayAnimation( animID, true );
		EffectSprite.Priority = 46.9f;		// エフェクト処理を停止できなかったが。手抜き・・・ごめんなさいやっつけ処理です。
		
		
		// The position is set at once so the first visible frame is already on the player.
		UpdatePosition();
	}
	
	// エフェクト停止
	public void EndProcess()
	{
		// Only a running effect is stopped; idle ones are left as they are.
		if( IsProcessIdle == false )
		{
			EffectSprite.Sprite.StopAnim();
		}
	}
	
	// アニメブロックの優先度
	private void UpdatePriority()
	{
		// The effect sits 0.0001 away from the player's priority. ShockWaveSide and Spin take the
		// opposite side during the first 0.3 s of the player's state.
		float priority = Player.Priority + 0.0001f;
		switch( Type )
		{
		case eEffectType.ShockWaveSide:
			if( Player.StateFrame < 0.3f )
			{
				priority = Player.Priority - 0.0001f;
			}
			break;
		case eEffectType.Spin:
			if( Player.StateFrame < 0.3f )
			{
				priority = Player.Priority - 0.0001f;
			}
			break;
		}
		EffectSprite.Priority = priority;
	}


	private void UpdatePosition()
	{
		// 位置
		Vector2 pos = Player.DrawPosition;
		EffectSprite.transform.position = CalcCamera.ScreenToGlobal( pos, EffectSprite.Priority );
		
		// 方向
		float angle = 0.0f;
		// Facing right spins the sprite 180 degrees about Y to mirror it.
		if( Player.Dir == BattleObject.eBattleObjectDir.RIGHT )
		{
			angle = 180.0f;
		}
		EffectSprite.transform.rotation = Quaternion.Euler( 0.0f, angle, 0.0f );
	}

	public override void UpdateTask()
	{
		// ヒットストップ中の処理
		if( IsHitStop == true )
		{
			return;
		}
		
		// アニメーションが終了したら自殺
		if( EffectSprite.IsAnimating() == false )
		{
			RemoveTask();	// 自殺
		}
		else
		{
			UpdatePriority();
			UpdatePosition();
		}
	}

	// エフェクトの処理が終了しているかどうか
	public override void DoFinishTask()
	{
		//終了フラグを有効にする
		IsProcessIdle = true;
		
		Player.SwordEffectList.Remove( this );
		EffectSprite.Hide( true );
		EffectSprite.SetActive( false );
	}
	
	// ヒットストップ
	public void SetHitStop( bool inIsHitStop )
	{
		if( inIsHitStop == true )
		{
			// Pausing only a running animation keeps a finished effect removable even while hit
			// stop is requested.
			if( EffectSprite.IsAnimating() == true )
			{
				EffectSprite.Sprite.SuperPauseAnim();
				IsHitStop = true;
			}
		}
		else
		{
			EffectSprite.Sprite.SuperUnpauseAnim();
			IsHitStop = false;
		}
	}
	
	public static void EntrySwordEffect( eEffectType inType, SwordEffect inEffect )
	{
		// The effect must be started before the task is queued, so it is busy and placed when
		// first updated.
		inEffect.StartProcess( inType );
		BattleManager.GetBattleManager.PsychicsTaskManager.AddTask( inEffect );
	}
	
	// エフェクトのタイプ
	public enum eEffectType : int
	{
		None = 0,
		ShockWaveDown,	// ショックウェーブ
		ShockWaveSide,	// ショックウェーブ
		ShockWaveUp,	// ショックウェーブ
		Thrust,			// ファントムスラスト
		Pierce,			// ヴェヌムピアス
		Upper,			// ヴォルカニックアッパー
		Rush,			// ブレイジングラッシュ
		Smash,			// ストライクルーン
		Fall,			// クレセントフォール
		Spin,			// ヴォルテックスサークル
		
	};
	
}
