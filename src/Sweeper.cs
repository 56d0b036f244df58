/*
 * Places a black hole by holding the touch. While the touch stays pressed the player faces the
 * touch point, and after one second the BlackHoleChildTask starts at the current touch position
 * and is registered with the task manager. The child is built with the Sweeeper type, so it pulls
 * caught enemies to its centre without killing them. Releasing the touch or cancelling before the
 * second is up ends the task with no effect.
 */
using UnityEngine;

public class Sweeper : PsychicsBase
{
	//-------------------------------------------------------
	// PRIVATE CONSTANT METHOD.
	//-------------------------------------------------------
	private const float cCheckPushFrame = 1.0f;
	
    //-------------------------------------------------------
    // PUBLIC CONSTRUCTOR.
    //-------------------------------------------------------
    public Sweeper(BattleBadge inParentBadge) : base("Sweeper",inParentBadge)
	{
		PsychicAction = BattleBadge.eActionType.PSYCHICS_FLOAT;
		
		SpritePrefab prefab							= BattleManager.GetBattleManager.BattlePrefab;
		// Uses the same key and prefab as BlackHole.
		SpritePrefab.PrefabInfo prefabInfo			= prefab.AddSpritePrefab("BlackHole",	"Player/psychics/BtlPsy_BlackHoll" );
		ParentBadge.CreateBadgeSprite(prefabInfo);
		
		
		BlackHoleChild	= new BlackHoleChild.BlackHoleChildTask(this,prefabInfo,global::BlackHoleChild.eBlackHoleType.Sweeeper);
	
	}
	
	//-------------------------------------------------------
	// PRIVATE PROPERTY.
	//-------------------------------------------------------
	private BlackHoleChild.BlackHoleChildTask BlackHoleChild			{get;set;}
	
	private float						  PushFrame			{get;set;}
	
	//-------------------------------------------------------
	// PUBLIC VIRTUAL METHOD.
	//-------------------------------------------------------
	/// <summary>
	/// テクスチャの解放.
	/// </summary>
	public override void ReleaseTexture()
	{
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
		if( GetIsCancelPsychics()==true || PsychicUtility.CheckTouchPush(PlayerObject)==false){
			RemoveTask();
			return;
		}
		
		// 向きを判定.
		Vector2 target = PlayerObject.BattleTouch.TouchToScreenPos;
		// Facing is refreshed every frame, so the player follows a moving touch.
		PlayerObject.SetLookDir( target );	// 向き補正.
		
		// ブラックホールの発射時間.
		PushFrame -= Time.deltaTime;
		if(PushFrame<=0.0f){
			
			// ProcessStart runs before AddTask, so the child is set up by its first update. The
			// child then runs on after this task is removed.
			BlackHoleChild.ProcessStart( target );
			BattleManagerObject.PsychicsTaskManager.AddTask( BlackHoleChild );
			RemoveTask();
			return;
		}
	}
	
	//-------------------------------------------------------------------------------
    /// <summary>
	/// Init Task.
	/// </summary>
	//-------------------------------------------------------------------------------
	public override void	DoInitTask()
	{
		PsychicsHandle	= PlayerObject.SetUsePsychics();
		
		// 向きを判定.
		Vector2 target = PlayerObject.BattleTouch.TouchToScreenPos;
		PlayerObject.SetLookDir( target );	// 向き補正.
		
		// Hold time in seconds, counted down in UpdateTask.
		PushFrame		= cCheckPushFrame;
	}
	
	//-------------------------------------------------------------------------------
    /// <summary>
	/// Fainish Task.
	/// </summary>
	//-------------------------------------------------------------------------------
	public override void DoFinishTask()
	{
		PlayerObject.UnSetUsePsychics( PsychicsHandle );
	}
	
	//-------------------------------------------------------------------------------
    /// <summary>
	/// サイコキネシスを起動可能かどうか.
	/// </summary>
	/// <param name="inIsBoot">起動フラグ</param>
	//-------------------------------------------------------------------------------
	public override bool GetIsBootPsychic(bool inIsBoot)
	{
		
		// プレイヤーのWAITチェック.
		if( PsychicUtility.CheckTouchPush( PlayerObject )==false ){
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
		// Same exclusivity as BlackHole: any running BlackHole, Sweeper or child task blocks
		// another, since both register children named BlackHoleChildTask.
		return true;
	}
}
