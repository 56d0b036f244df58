using UnityEngine;

/// <summary>
/// The Reaper of the touch event (Prefabs/UI/SpecialUI/Shinigami): animation 0 waiting, 1 with the
/// coin in the hand.
/// </summary>
public class ShinigamiOn
{
	public static readonly Vector2 cPos = new Vector2(480, 330);

	private PackedSprite mSprite;
	private int mAnim = -1;

	public ShinigamiOn(float zPriority)
	{
		mSprite = PackedSprite.Instantiate(PackedSprite.LoadFromResource("Prefabs/UI/SpecialUI/Shinigami"), EventUtility.FieldToWorldPos(cPos, zPriority), Quaternion.identity);
		mSprite.CalcCamera = CalcCamera.GetCamera;
		TaskFldShinigamiON_SetAnime(0);
	}

	public void TaskFldShinigamiON_SetAnime(int inCoin)
	{
		int anim = (inCoin != 0) ? 1 : 0;
		if (anim != mAnim)
		{
			mAnim = anim;
			mSprite.PlayAnim(anim);
		}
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
