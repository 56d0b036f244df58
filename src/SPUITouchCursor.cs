using UnityEngine;

/// <summary>
/// The touch events' cursor (Prefabs/UI/SpecialUI/SPUICursor, animation by kind): it follows the
/// touch while one is held. inIsShow: shown from the start (else from the first touch).
/// </summary>
public class SPUITouchCursor
{
	public enum TOUCHCURSOR
	{
		STROKE,
		ARROW,
	}

	private PackedSprite mSprite;
	private SPUITouchCheck mTouch;
	private float mZ;

	public SPUITouchCursor(float zPriority, TOUCHCURSOR inKind, bool inIsShow)
	{
		mZ = zPriority;
		mTouch = new SPUITouchCheck();
		mSprite = PackedSprite.Instantiate(PackedSprite.LoadFromResource("Prefabs/UI/SpecialUI/SPUICursor"), EventUtility.FieldToWorldPos(new Vector2(480, 320), mZ), Quaternion.identity);
		mSprite.CalcCamera = CalcCamera.GetCamera;
		TaskFldTouchCursor_SetAnime(inKind);
		mSprite.Hide(!inIsShow);
	}

	public void update()
	{
		mTouch.Update();
		if (mTouch.IsTouch)
		{
			mSprite.transform.position = EventUtility.FieldToWorldPos(mTouch.getEventTouch(), mZ);
			mSprite.Hide(false);
		}
	}

	public void TaskFldTouchCursor_SetAnime(TOUCHCURSOR inKind)
	{
		mSprite.PlayAnim((int)inKind);
	}

	public void Destroy()
	{
		if (mSprite != null)
		{
			mSprite.Hide(true);
			mSprite.Delete();
			Object.Destroy(mSprite.gameObject);
			mSprite = null;
		}
	}
}
