/*
 * Keeps a fixed pool of 196 sprites made from the battle "Touch" prefab and queues popup tasks
 * (numbers, messages, status lists, technical experience) on the battle manager's task manager.
 * Constructing it registers the instance as the one GetBattleCommonUI returns, so a later
 * construction replaces it. Popups take a sprite from BorrowSprite and hand it back with
 * ReturnSprite. ReleaseTexture deletes every sprite and drops the array, after which BorrowSprite
 * cannot run.
 */
using UnityEngine;

public class BattleCommonUI
{
	/// <summary>
	/// Pool size; BorrowSprite never creates sprites beyond it.
	/// </summary>
	const int cCommonSpriteMax = 196;

	private BattleManager BattleManagerObject { get; set; }
    private static BattleCommonUI sBattleCommonUI = null;
    AnimSprite[] CommonSpriteList;
    
    public BattleCommonUI()
    {
        sBattleCommonUI = this;

        BattleManagerObject = BattleManager.GetBattleManager;

        SpritePrefab prefab = BattleManager.GetBattleManager.BattlePrefab;
		SpritePrefab.PrefabInfo info = prefab.FindSpritePrefab( "Touch" );

        CommonSpriteList = new AnimSprite[cCommonSpriteMax];

        for ( int i = 0 ; i < cCommonSpriteMax ; ++i )
        {
            CommonSpriteList[i] = new AnimSprite( info.CreateSprite( Vector3.zero ) );
            // Each pooled sprite starts hidden and inactive; the active flag is what marks a
            // sprite as lent.
            CommonSpriteList[i].Hide( true );
            CommonSpriteList[i].SetActive( false );
        }
    }

    // プロパティ
    public static BattleCommonUI GetBattleCommonUI { get { return sBattleCommonUI; } }



    /// <summary>
    /// シーン終了時のUI解放処理
    /// </summary>
    public void ReleaseTexture()
    {
        foreach ( AnimSprite animSprite in CommonSpriteList )
        {
            animSprite.DeleteSprite();
        }

        CommonSpriteList = null;
    }

    public AnimSprite BorrowSprite()
    {
        AnimSprite InstanceSprite = null;

        foreach ( AnimSprite animSprite in CommonSpriteList )
        {
            // Takes the first sprite not marked active and marks it, so a free sprite is not
            // handed out twice.
            if ( true == animSprite.IsActive() ) continue;

            animSprite.SetActive( true );
            InstanceSprite = animSprite;

            break;
        }

        // もしも、未使用スプライトがなかった場合。
        if ( InstanceSprite == null )
        {
            // With every sprite lent, an already active sprite is reused, chosen by comparing the
            // durations of the sprites' current animations.
            float nearDuration = float.MinValue;

            foreach ( AnimSprite animSprite in CommonSpriteList )
            {
                var runningAnim = animSprite.Sprite.GetCurAnim();
                var duration = runningAnim.GetDuration();
                if ( duration > nearDuration )
                {
                    InstanceSprite = animSprite;
                }
            }
        }

        // Scale and rotation are reset on each borrow because ReturnSprite leaves the transform as
        // the last user set it.
        InstanceSprite.Sprite.transform.localScale = new Vector3( 1.5f, 1.5f, 1.0f );
        InstanceSprite.Sprite.transform.rotation = Quaternion.Euler( 0f, 0f, 0f );

        return InstanceSprite;
    }

    /// <summary>
    /// このインスタンスは、BattleCommonUIのプールへ戻されます。
    /// </summary>
    public void ReturnSprite( AnimSprite inSprite )
    {
        // Only hides and deactivates; the sprite stays in the array for the next BorrowSprite.
        inSprite.SetShow( false );
        inSprite.SetActive( false );
    }

	/// ダメージ値などの数字を表示するリクエストを送信する。
	/// 攻撃対象のスクリーン座標が必要。
	public void EntryPopNumber(BattleObject inObject , int inNumber , PopNumberTask.eColor inColor , PopNumberTask.eAttribute inAttrbute , float inScale)
	{
        // Reads position, depth and mark offset from the target when the request is made, and
        // passes this pool rather than a borrowed sprite.
        PopNumberTask task = new PopNumberTask( this , inNumber , inObject.ScreenPosition , inObject.ZOffset , inObject.MarkOffset , inColor , inAttrbute , inScale );
		BattleManagerObject.BattleTaskManager.AddTask(task);
	}

	/// ミスなどの意味を示す文字列を表示。
	public void EntryPopMessage(  PopMessageTask.eType inType , Vector2 inScreenPosition , float inZOffset  )
	{
        PopMessageTask task = new PopMessageTask( BorrowSprite() , inType , inScreenPosition , inZOffset );
		BattleManagerObject.BattleTaskManager.AddTask(task);
	}
	
	/// 状態異常一覧を表示する。
	public void EntryPopStatusAilments( BattleObject inTargetObject )
	{
        PopStatusAilmentsTask task = new PopStatusAilmentsTask( BorrowSprite() , inTargetObject );
		BattleManagerObject.BattleTaskManager.AddTask(task);
	}

	/// 技術経験値を取得したことを示す。
	public void EntryTechnicalExp( int inTechnicalValue )
	{
        // Like EntryPopNumber, the task gets this pool instead of a borrowed sprite.
        PopTechnicalExpTask task = new PopTechnicalExpTask( this , inTechnicalValue );
		BattleManagerObject.BattleTaskManager.AddTask(task);
	}
}
