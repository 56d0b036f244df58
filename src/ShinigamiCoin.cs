using UnityEngine;

/// <summary>
/// The 10-yen coin of the Reaper touch event (Prefabs/UI/SpecialUI/Coin): once set (SetCoin), it
/// is dragged with the touch (EventShinigami's); dropped on the Reaper it stays in the hand
/// (OnCoin 1), dropped elsewhere it slides back home, during which the event takes no input
/// (CoinIsHalt).
/// </summary>
public class ShinigamiCoin
{
	static readonly Vector2 cHome = new Vector2(160, 500);
	const float cGrip = 60f;			// how near the coin a touch takes it
	const float cHandRange = 150f;		// how near the Reaper a drop is in its hand
	const int cBackFrames = 10;

	private PackedSprite mSprite;
	private float mZ;
	private bool mIsSet;
	private bool mIsHeld;
	private int mOn;
	private int mBackCnt;
	private Vector2 mPos;

	public ShinigamiCoin(float zPriority)
	{
		mZ = zPriority;
		mPos = cHome;
		mSprite = PackedSprite.Instantiate(PackedSprite.LoadFromResource("Prefabs/UI/SpecialUI/Coin"), EventUtility.FieldToWorldPos(mPos, mZ), Quaternion.identity);
		mSprite.CalcCamera = CalcCamera.GetCamera;
		mSprite.Hide(true);
	}

	public void Update()
	{
		if (!mIsSet)
		{
			return;
		}
		if (mBackCnt > 0)
		{
			mPos.x = EventUtility.SMOOTH_cnt2(mPos.x, cHome.x, mBackCnt);
			mPos.y = EventUtility.SMOOTH_cnt2(mPos.y, cHome.y, mBackCnt);
			mBackCnt--;
		}
		else
		{
			SPUITouchCheck touch = EventShinigami.instance.mMouse;
			if (touch != null && touch.IsTouch && (mIsHeld || (touch.getEventTouch() - mPos).magnitude < cGrip))
			{
				mIsHeld = true;
				mOn = 0;
				mPos = touch.getEventTouch();
			}
			else if (mIsHeld)
			{
				mIsHeld = false;
				if ((mPos - ShinigamiOn.cPos).magnitude < cHandRange)
				{
					mOn = 1;
				}
				else
				{
					mBackCnt = cBackFrames;
				}
			}
		}
		mSprite.transform.position = EventUtility.FieldToWorldPos(mPos, mZ);
	}

	/// <summary>
	/// Coins in the Reaper's hand (0 or 1).
	/// </summary>
	public int TaskFldShinigami_OnCoin()
	{
		return mOn;
	}

	public void TaskFldShinigami_SetCoin(bool inIsSet)
	{
		mIsSet = inIsSet;
		mSprite.Hide(!inIsSet);
	}

	public bool TaskFldShinigami_CoinIsHalt()
	{
		return mBackCnt > 0;
	}

	public void Destroy()
	{
		if (mSprite != null)
		{
			mSprite.Delete();
			Object.Destroy(mSprite.gameObject);
			mSprite = null;
		}
	}
}
