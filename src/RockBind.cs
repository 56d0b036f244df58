/*
 * Binds a tapped enemy. GetIsBootPsychic finds the enemy under the touch and, when called with
 * inIsBoot true, stores it for DoInitTask. DoInitTask starts the first idle child from a pool of
 * eight on that target with the ROCKBIND_T damage id. The task itself then lingers for 8/60 s
 * before removing itself, and DoFinishTask releases the psychic handle and clears the target.
 */
using UnityEngine;

public class RockBind : PsychicsBase
{
	//-------------------------------------------------------
	// PRIVATE CONSTANT METHOD.
	//-------------------------------------------------------
	private const int cBindChildTask = 8;
	/// <summary>
	/// 8/60 s, about 0.133 s, is how long this task stays alive after starting a child.
	/// </summary>
	private const float cSetDelayFrame = (float)8 / 60;
	
    //-------------------------------------------------------
    // PUBLIC CONSTRUCTOR.
    //-------------------------------------------------------
    public RockBind(BattleBadge inParentBadge) : base("RockBind", inParentBadge)
	{
		PsychicAction = BattleBadge.eActionType.PSYCHICS_FLOAT;
		
		SpritePrefab prefab							= BattleManager.GetBattleManager.BattlePrefab;
		SpritePrefab.PrefabInfo prefabInfo			= prefab.AddSpritePrefab("Bind",		"Player/psychics/BtlPsy_ElementBind" );
		ParentBadge.CreateBadgeSprite(prefabInfo);
		// Eight pooled children let binds on several enemies run at once.
		BindChildTaskList = new BindChildTask[cBindChildTask];
		for(int i=0;i<cBindChildTask;++i){
			BindChildTaskList[i] = new BindChildTask(this, prefabInfo);
		}
	}
	
	//-------------------------------------------------------
	// PRIVATE PROPERTY.
	//-------------------------------------------------------
	private BattleObject TargetObject		{get;set;}
	private float		DelayFrame			{get;set;}
	
	private BindChildTask[] BindChildTaskList	{get;set;}
	
	//-------------------------------------------------------
	// PUBLIC VIRTUAL METHOD.
	//-------------------------------------------------------
	/// <summary>
	/// テクスチャの解放.
	/// </summary>
	public override void ReleaseTexture()
	{
		foreach(BindChildTask task in BindChildTaskList){
			task.ReleaseTexture();
		}
		BindChildTaskList = null;
	}

	//-------------------------------------------------------------------------------
    /// <summary>
	/// Update Task.
	/// </summary>
	//-------------------------------------------------------------------------------
	public override void UpdateTask()
	{
		
		// キャンセルフラグ確認.
		if(GetIsCancelPsychics()==true){
			RemoveTask();
			return;
		}
		
		// 子供の発射時間.
		DelayFrame -= Time.deltaTime;
		// The delay only decides when this task removes itself. The child was already started in
		// DoInitTask.
		if(DelayFrame<=0.0f){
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
		DelayFrame		= cSetDelayFrame;

		// If every child is busy, nothing starts and the badge flash and use are skipped.
		foreach(BindChildTask task in BindChildTaskList){
			if(task.IsProcessIdle==false){
				continue;
			}
			// TargetObject is set only by GetIsBootPsychic called with inIsBoot true, so that call
			// must come before DoInitTask.
			task.ProcessStart( TargetObject ,DamageParam.eDamageID.ROCKBIND_T );
			ParentBadge.UseFlash();
			ParentBadge.UsePsychics();
			break;
		}
	}
	
	
	//-------------------------------------------------------------------------------
    /// <summary>
	/// Fainish Task.
	/// </summary>
	//-------------------------------------------------------------------------------
	public override void DoFinishTask()
	{
		PlayerObject.UnSetUsePsychics( PsychicsHandle );
		
		// 終了.
		TargetObject = null;
	}
	
	//-------------------------------------------------------------------------------
    /// <summary>
	/// サイコキネシスを起動可能かどうか.
	/// </summary>
	/// <param name="inIsBoot">起動フラグ</param>
	//-------------------------------------------------------------------------------
	public override bool GetIsBootPsychic(bool inIsBoot)
	{
		
		// 一本目のタップ対象を取得できるか確認.
		BattleObject touchObj = PlayerObject.BattleTouch.GetTouchObject( BattleObject.eBattleObjectType.ENEMY );
		// No enemy under the touch means no bind.
		if(touchObj==null){
			return false;
		}
		// 他のタスクが使用中ならだめ.
		if(PsychicUtility.IsCatchObject(touchObj,PsychicUtility.ePsychicCatchPriority.ELEMENTBIND)==true){
			// An enemy already caught under the element bind priority cannot be bound again.
			return false;
		}
		
		// With inIsBoot false this is only a test, and the stored target is left unchanged.
		if(inIsBoot==true){
			// 対象を決定.
			TargetObject = touchObj;
		}
		return true;
	}
}
