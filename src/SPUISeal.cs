using UnityEngine;

/// <summary>
/// A sticker of the touch events on the right edge of the screen: × (exit), search, the brush
/// (LICH) and stroke. Hachi's stickers come before STROKE (the Reaper's), which its clean-up
/// loop stops short of. Its sprite (Prefabs/UI/SpecialUI/SPUISeal) plays animation type * 2, plus 1
/// while it is the chosen one.
/// </summary>
public class SPUISeal : TouchSeal
{
	public enum eSealType
	{
		EXIT,
		SEARCH,
		LICH,
		STROKE,
		NUM,
		NO_SEAL,
	}

	const string cAdress = "Prefabs/UI/SpecialUI/SPUISeal";
	const float cSize = 100f;

	/// <summary>
	/// Centres by type (event units), before the screen-shape offset.
	/// </summary>
	static readonly Vector2[] cPos = new Vector2[]
	{
		new Vector2(890, 70),	// EXIT
		new Vector2(890, 190),	// SEARCH
		new Vector2(890, 310),	// LICH
		new Vector2(890, 310),	// STROKE
	};

	private PackedSprite mSprite;
	private eSealType mType;

	public eSealType GetSealType
	{
		get { return mType; }
	}

	public SPUISeal(float zPriority, eSealType inType, float inCalcOffset)
	{
		mType = inType;
		ScreenPosition = cPos[(int)inType] + new Vector2(0, inCalcOffset);
		TouchWidth = cSize;
		TouchHeight = cSize;
		mSprite = PackedSprite.Instantiate(PackedSprite.LoadFromResource(cAdress), Vector3.zero, Quaternion.identity);
		mSprite.CalcCamera = CalcCamera.GetCamera;
		mSprite.transform.position = EventUtility.FieldToWorldPos(ScreenPosition, zPriority);
		TaskFldTouchSeal_SetAnime(false);
	}

	public Vector3 getGlobalPosition()
	{
		return mSprite.transform.position;
	}

	public void TaskFldTouchSeal_SetAnime(bool inIsOn)
	{
		mSprite.PlayAnim((int)mType * 2 + (inIsOn ? 1 : 0));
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
