/*
 * Shows a chain count above the player's head with three sprites, a label plus up to two digits,
 * that rise together after appearing. Entry lays them out from the player's head screen position,
 * picks the digit animations, plays a sound and sets mState to 1. Update then eases the shared y
 * every frame and places all three. Leave hides them and clears mState, and Term destroys them.
 * Start must run before Entry, since it creates the sprites.
 */
using UnityEngine;

public class FieldChain : MonoBehaviour
{
    /// <summary>
    /// Digit d plays ANM_IDX_0 + d, so 0..9 map to 11..20.
    /// </summary>
    private const int ANM_IDX_0 = 11;       // 0をあらわすアニメーションのインデックス( +9までが数字のアニメーション )
    private const int ANM_IDX_CHAIN = 21;   // chainをあらわすアニメーションのインデックス

    /// <summary>
    /// mNowY is the current shared y, mDstY the target y, and mCnt the easing frames still to run.
    /// </summary>
    private float mNowY;
    private float mDstY;
    private int mCnt;
    private int mLp;
    private int mChain;

    // Sprite
    private PackedSprite mChainSprite;
    private Vector2 mChainPos;

    // 数字(1桁め)
    private PackedSprite mNumSprite;
    private Vector2 mNumPos;

    // 数字(2桁め)
    private PackedSprite mNum10Sprite;
    private Vector2 mNum10Pos;

    // ステート
    private int mState;
    //------------------------------
    // 固定値
	private const int NUM_POS_Y_MIN = 8;        // 表示位置( プレイヤーからどのくらいの高度で表示するか )( 足元が100なので、あまり頭よりになってはいけない )
    private const int NUM_POS_SHIFT = 24;       // プレイヤーからどのくらいのオフセットで表示するか
    private const int NUM_Y_MOVE= 96;           // 移動先
    private const int NUM_Y_MOVE_TIME = 32;     // 移動にかかる時間
    //------------------------------

    // static
    public static FieldChain mFieldChain = null;

    // シングルトン
    public static FieldChain instance
    {
        get
        {
            return mFieldChain;
        }
    }
    private void Awake()
    {
        mFieldChain = this;     // シングルトンを設定
    }

    // 破棄
    public void Term()
    {
        if (mChainSprite != null)
        {
            Destroy(mChainSprite.gameObject);
            mChainSprite = null;
        }
        if (mNumSprite != null)
        {
            Destroy(mNumSprite.gameObject);
            mNumSprite = null;
        }
        if (mNum10Sprite != null)
        {
            Destroy(mNum10Sprite.gameObject);
            mNum10Sprite = null;
        }
    }
    // GameObject初期化
    private void Start()
    {
        mChainSprite = PackedSprite.Instantiate(PackedSprite.LoadFromResource("Prefabs/UI/UI_Encount/UI_Encount_BG"), Vector3.zero, Quaternion.identity);
        mChainSprite.CalcCamera = CalcCamera.GetCamera;
        mChainSprite.Hide( true );

        mNumSprite = PackedSprite.Instantiate(PackedSprite.LoadFromResource("Prefabs/UI/UI_Encount/UI_Encount_BG"), Vector3.zero, Quaternion.identity);
        mNumSprite.CalcCamera = CalcCamera.GetCamera;
        mNumSprite.Hide(true);

        mNum10Sprite = PackedSprite.Instantiate(PackedSprite.LoadFromResource("Prefabs/UI/UI_Encount/UI_Encount_BG"), Vector3.zero, Quaternion.identity);
        mNum10Sprite.CalcCamera = CalcCamera.GetCamera;
        mNum10Sprite.Hide(true);

        mCnt = 0;
        mState = 0;
    }
    // GameObject更新
    private void Update()
    {
        // This is null after Term, which stops Update for good.
        if (mChainSprite == null )
        {
            return;
        }

        if( mState == 0 )
        {
            return;
        }

        // EventUtility.SMOOTH_cnt2 is fed the remaining count, which falls from 32 to 0; after
        // that y stays where it is.
        if( mCnt != 0 )
        {
            mNowY = EventUtility.SMOOTH_cnt2(mNowY, mDstY, mCnt);
            mCnt--;
        }

        // Only y changes here, because each x was fixed in Entry.
        mChainPos.y = mNowY;
        mChainSprite.transform.position = FieldManager.FieldToWorldPos(mChainPos, -89);

        mNumPos.y = mNowY;
        mNumSprite.transform.position = FieldManager.FieldToWorldPos(mNumPos, -89);

        mNum10Pos.y = mNowY;
        mNum10Sprite.transform.position = FieldManager.FieldToWorldPos(mNum10Pos, -89);
    }
    // 登場
    public void Entry(int inChain)
    {
        mChain = inChain;
        // For example, 27 gives ones digit 7 and tens digit 2.
        int wNum1 = mChain % 10;
        int wNum10 = mChain / 10;

        // プレイヤーの頭上に表示する
        Vector2 lScrPos = FieldPlayer.Seq_Fld_GetPlayerHeadScrPos();
        // The label sits at head x+12, the ones digit 24 to its right, and the tens digit 22 left
        // of the ones. With head x 100 that gives 112, 136 and 114.
        lScrPos.x += 12;
        mChainPos = lScrPos;
        mChainSprite.Hide( false );
        mChainSprite.PlayAnim( ANM_IDX_CHAIN);
        lScrPos.x += NUM_POS_SHIFT;
        mNumPos = lScrPos;
        mNumSprite.Hide(false);
        mNumSprite.PlayAnim(ANM_IDX_0 + wNum1);

        // Single-digit counts leave the tens sprite hidden, since Start and Leave hide it.
        if(wNum10 != 0)
        {
            lScrPos.x -= 22;
            mNum10Pos = lScrPos;
            mNum10Sprite.Hide(false);
            mNum10Sprite.PlayAnim(ANM_IDX_0 + wNum10);
        }

        // Movement starts at head y and targets 96 higher over 32 frames.
        mCnt = NUM_Y_MOVE_TIME;
        mNowY = lScrPos.y;
        lScrPos.y += NUM_Y_MOVE;
        mDstY = lScrPos.y;

        SoundManager.PlaySE(SoundManager.eSELabel.SN_se_Nz_chain );
        mState = 1;
    }
    // 離脱
    public void Leave()
    {
        // Leave only hides the sprites, so a later Entry can reuse them.
        mChainSprite.Hide( true );
        mNumSprite.Hide(true);
        mNum10Sprite.Hide(true);
        mState = 0;
    }
}
