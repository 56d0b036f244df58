using UnityEngine;

/// <summary>
/// The background of the event scene: one picture of Prefabs/Event/EventBG (an animation each).
/// </summary>
public class EventBG : MonoBehaviour
{
	private static EventBG mEventBG = null;

	private PackedSprite mSprite;

	public static EventBG instance
	{
		get { return mEventBG; }
	}

	void Awake()
	{
		mEventBG = this;
	}

	/// <summary>
	/// Shows background inBG (3: the white wall); inX is its left edge in event units, -1 for the
	/// screen's left edge.
	/// </summary>
	public void Entry(int inBG, int inX)
	{
		if (mSprite == null)
		{
			mSprite = PackedSprite.Instantiate(PackedSprite.LoadFromResource("Prefabs/Event/EventBG"), Vector3.zero, Quaternion.identity);
			mSprite.CalcCamera = CalcCamera.GetCamera;
			mSprite.anchor = Sprite.ANCHOR_METHOD.UPPER_LEFT;
		}
		mSprite.transform.position = EventUtility.FieldToWorldPos(new Vector2(inX < 0 ? 0 : inX, 0), EventUtility.WgtToPri(EventDef.SORT.FLD_BUSTSHOT_NORMAL) + 10f);
		mSprite.PlayAnim(inBG);
		mSprite.Hide(false);
	}
}
