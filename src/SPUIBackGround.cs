/*
 * Builds a background sprite for the touch events and later removes it. The constructor picks one
 * of two textures by type, gives it its own material copy, then sizes, anchors and places the
 * sprite; Destroy hides and deletes it.
 */
using System;
using UnityEngine;

public class SPUIBackGround
{
    public enum eBGType
    {
        Hati = 0,
        Shinigami
    }

    
    private Texture		mBGTexture;
    private Material 	mBGMaterial;

    private Sprite mBGSprite;
    private float worldMaxZ;
    
    
    private eBGType mBGType;
    private SPBTexture spTex;

    public SPUIBackGround(float zOffset, eBGType inBGType )
    {
        mBGSprite = null;
        mBGType = inBGType;
        worldMaxZ = EventUtility.WgtToPri( EventDef.SORT.TOUCH_EVENT_MIN );

        // BGスプライト作成
        // マテリアル

        Material originalMaterial = (Material)Resources.Load("Materials/BG/BGAlphaMaterial", typeof(Material));
        // The loaded material is copied so that setting mainTexture below leaves the shared asset
        // unchanged.
        mBGMaterial = new Material(originalMaterial);


        string bgAdress;
        if( mBGType == eBGType.Hati )
        {
            bgAdress = "T_eve02";
        }
        else
        {
            bgAdress = "T_eve01";
        }
        mBGTexture = (Texture)Resources.Load("Textures/BG/" + bgAdress, typeof(Texture));
       
  		mBGMaterial.mainTexture = mBGTexture;

        mBGSprite = Sprite.Create("SPUI_BackGround", Vector3.zero);

        float bgW = 960.0f;
        float bgH = 720.0f;
        // Each side is the world size of the texture's pixels scaled by 960/width or 720/height; a
        // 1024-wide texture, for example, is scaled by 0.9375.
        float w = CalcCamera.PixelSizeToWorldSize(mBGTexture.width)*bgW/mBGTexture.width;
        float h = CalcCamera.PixelSizeToWorldSize( mBGTexture.height )*bgH/mBGTexture.height;
        MonoBehaviour.print("TEX width:" + mBGTexture.width);
        MonoBehaviour.print("TEX height: " + mBGTexture.height);
        MonoBehaviour.print("evWidth: " + bgW);
        MonoBehaviour.print("evHeight: " + bgH);
        mBGSprite.Setup(w, h, Vector2.zero, new Vector2(mBGTexture.width, mBGTexture.height), mBGMaterial);
        mBGSprite.CalcCamera = CalcCamera.GetCamera;
        mBGSprite.anchor = Sprite.ANCHOR_METHOD.UPPER_LEFT;

        // Placed at field x 0 and y -40 plus EventHati's offset, using the upper-left anchor set
        // just above.
        mBGSprite.transform.position = EventUtility.FieldToWorldPos(new Vector2(0.0f, -40.0f + EventHati.instance.mCalcOfset), zOffset);
        mBGSprite.Hide(false);

    }

    public void Destroy()
    {
        if( mBGSprite != null )
        {
            mBGSprite.Hide(true);
            mBGSprite.Delete();
            UnityEngine.Object.Destroy( mBGSprite.gameObject );
            mBGSprite = null;
        }
    }
}
