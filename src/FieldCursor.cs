/*
 * Turns a mouse press or new touch on the field into a cursor sprite and a target in field
 * coordinates. Presses on badge or phone UI, or on an event character, are ignored. Setup's init
 * creates the hidden sprite and Setup moves to Ready, after which DoStart enters Wait. Wait
 * samples input each frame; an accepted press records mPos, sets isValid and enters Touch. Touch
 * follows held input, shows the sprite unless the player is in its wait animation, and falls back
 * to Wait when input stops. Lock and PlayerTouch both reset to Wait and clear isValid.
 */
using UnityEngine;

public class FieldCursor : MonoBehaviour
{
    /// <summary>
    /// Set true by an accepted press and cleared by DoStart, Lock or PlayerTouch. Returning to Wait
    /// on release leaves it set.
    /// </summary>
    public bool isValid
    { 
        get; 
        private set; 
    }

    private PackedSprite mSprite;
    private Vector2 mPos;
    private StateFuncs mStateFunc;
    /// <summary>
    /// While this is true, Wait ignores all input.
    /// </summary>
    private bool mIsLock;

	//-----------------------------

    // static
    private static FieldCursor mFieldCursor = null;

    // シングルトン
    public static FieldCursor instance
    {
        get
        {
            return mFieldCursor;
        }
    }

    public Vector2 GetPos()
    {
        return mPos;
    }
   	// Unity標準 MonoBehaviourの起動時メソッド
    private void Awake()
    {
        mFieldCursor = this;
        mStateFunc = new StateFuncs();
        mStateFunc.Add(new StateFuncs.StateFuncBase("Setup", State_Setup, State_Setup_Init));
        mStateFunc.Add(new StateFuncs.StateFuncBase("Ready", State_Ready, null));
        mStateFunc.Add(new StateFuncs.StateFuncBase("Wait", State_Wait, State_Wait_Init));
        mStateFunc.Add(new StateFuncs.StateFuncBase("Touch", State_Touch, State_Touch_Init ));
    }
    private void Start()
    {
        mStateFunc.SetState("Setup");
    }
    private void Update()
    {
        mStateFunc.Update();
    }
	public bool IsSetupEnd()
	{
		return mStateFunc.GetStateName() == "Ready";
	}
    public void DoStart()
    {
        isValid = false;
        mStateFunc.SetState("Wait");
    }
    public void Term()
    {
        if (mSprite != null)
        {
            Destroy(mSprite.gameObject);
            mSprite = null;
        }
    }

    //---

    private void State_Setup_Init()
    {
        mPos = Vector2.zero;
        mSprite = PackedSprite.Instantiate(PackedSprite.LoadFromResource("Prefabs/UI/UI_Field/UI_Field"), Vector2.zero, Quaternion.identity);
        mSprite.Hide(true);
        mSprite.CalcCamera = CalcCamera.GetCamera;
        isValid = false;
    }
    private void State_Setup()
    {
        mStateFunc.SetState("Ready");
    }
    private void State_Ready()
    {
    }

    private void State_Wait_Init()
    {
    }
    private void State_Wait()
    {
        if( mIsLock )
        {
            return;
        }
       
        Vector3 lScrPos = Vector3.zero;
        // A held mouse button takes priority. Otherwise only the newest touch counts, and only in
        // its Began phase.
        if (Input.GetButton("Fire1"))
        {
            lScrPos = Input.mousePosition;
        }
        else
        {
	        // Spec : 1.10 Core : 1.1.1 android / ＰＣ両対応プラットフォーム
	        if( Input.touchCount > 0 && Input.GetTouch( Input.touchCount-1 ).phase == TouchPhase.Began )
	        {
				lScrPos.x = Input.GetTouch( Input.touchCount-1 ).position.x;
				lScrPos.y = Input.GetTouch( Input.touchCount-1 ).position.y;
			}
			else
			{
				// With no press, the state stays in Wait for the next frame.
				return;
			}
        }

        // Any of these checks returns early, leaving the state at Wait and mPos unchanged.
        if (FieldBadge.instance.posInBadge(lScrPos))        // バッジをタッチした場合は処理しない
        {
            return;
        }
        if (FieldBadge.instance.IsCheck())      // バッジチェック中は処理しない
        {
            return;
        }

        if (FieldPhone.instance.posInPhone(lScrPos))        // みんなへの伝言をタッチした場合は処理しない
        {
            return;
        }
        if (FieldPhone.instance.IsCheck())   // みんなへの伝言のチェック中は処理しない
        {
            return;
        }
        // A non-negative result means an event character was hit at this point.
        if (ChapterStub.FldEventNpcAt(lScrPos) >= 0)    // An event character: the field starts its event.
        {
            return;
        }

        lScrPos = Camera.main.ScreenToWorldPoint(lScrPos);

        // スクリーン座標をマップ座標にする
        Vector2 lPos = FieldManager.WorldToFieldPos( lScrPos );
        mPos = lPos;

        // The depth sets the cursor's draw order, as the existing comment explains.
        lScrPos.z = -88;		// カーソルは壁より手前、オブジェクトより奥(DepthTestにより自動連続処理)
        mSprite.transform.position = lScrPos;

        isValid = true;
        mStateFunc.SetState("Touch");
    }

    private void State_Touch_Init()
    {
    }
    private void State_Touch()
    {
        // プレイヤーが移動を開始したら表示を終える
        if (FieldPlayer.instance.IsWaitAnim())
        {
            if (mSprite.IsHidden() == false)
            {
                mSprite.Hide(true);
            }
        }
        else
        {
            if (mSprite.IsHidden())
            {
                mSprite.Hide(false);
                mSprite.PlayAnim(0);
            }
        }

        Vector3 lScrPos = Vector3.zero;
        if (Input.GetButton("Fire1"))
        {
            lScrPos = Input.mousePosition;
        }
        else
        {
	        // Spec : 1.10 Core : 1.1.1 android / ＰＣ両対応プラットフォーム
	        if( Input.touchCount > 0 && Input.GetTouch( Input.touchCount-1 ).phase == TouchPhase.Began )
	        {
				lScrPos.x = Input.GetTouch( Input.touchCount-1 ).position.x;
				lScrPos.y = Input.GetTouch( Input.touchCount-1 ).position.y;
			}
			else
			{
		        mStateFunc.SetState("Wait");
		        return;
			}
        }

        // While dragging, no UI or event-character checks apply; the target simply follows input.
        lScrPos = Camera.main.ScreenToWorldPoint(lScrPos);
        lScrPos.z = -88;		// カーソルは壁より手前、オブジェクトより奥(DepthTestにより自動連続処理)
        mPos = FieldManager.WorldToFieldPos(lScrPos);
        mSprite.transform.position = lScrPos;
    }
    public void Lock(bool inIsLock)
    {
        // Setting the same value again does nothing. Any change, including unlocking, hides the
        // cursor and resets to Wait.
        if (inIsLock == mIsLock )
        {
            return;
        }

        mSprite.Hide(true);
        isValid = false;
        mStateFunc.SetState("Wait");
        mIsLock = inIsLock;
    }
    public void PlayerTouch()
    {
        mSprite.Hide( true );
        mStateFunc.SetState("Wait");
        isValid = false;
    }
    public bool IsTouch()
    {
        return mStateFunc.GetStateName() == "Touch";
    }
}
