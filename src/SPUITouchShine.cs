/*
 * Creates an icon sprite from the SPUIIcon prefab, hidden and tied to the shared camera; Destroy
 * hides, deletes and frees it, and does nothing on a later call.
 */
using System;
using UnityEngine;

public class SPUITouchShine
{
    private PackedSprite mSprite;

    public SPUITouchShine(float zOffset)
    {
        mSprite = null;
        // スプライト作成
        mSprite = PackedSprite.Instantiate(PackedSprite.LoadFromResource("Prefabs/UI/SpecialUI/SPUIIcon"), Vector3.zero, Quaternion.identity);
        mSprite.CalcCamera = CalcCamera.GetCamera;
        mSprite.Hide(true);
    }

    public void Destroy()
    {
        if( mSprite != null )
        {
            mSprite.Hide( true );
            mSprite.Delete();
            UnityEngine.Object.Destroy( mSprite.gameObject );
            mSprite = null;
        }
    }

    
}
