using UnityEngine;

/// <summary>
/// The end of a badge round: the win or lose plate (Prefabs/Bay/Bay_UI, animation by type) in the
/// middle of the screen for DISP_FRAME frames; then the scene may change.
/// </summary>
public class TSK_Gameover
{
	public enum GAMEOVER_TYPE
	{
		TYPE_LOSE,
		TYPE_WIN,
	}

	public const int DISP_FRAME = 120;

	private PackedSprite mPlate;
	private int mFrame;

	public TSK_Gameover(GAMEOVER_TYPE type)
	{
		mPlate = PackedSprite.Instantiate(BayBg.uiPrefab);
		mPlate.CalcCamera = CalcCamera.GetCamera;
		mPlate.transform.position = BayBg.calcoffset(new Vector3(0, 0, 5));
		mPlate.PlayAnim((int)type);
		mPlate.Hide(false);
		mFrame = 0;
	}

	/// <summary>
	/// One frame; true once the plate has been shown its time.
	/// </summary>
	public bool Main()
	{
		mFrame++;
		return mFrame >= DISP_FRAME;
	}

	public void Term()
	{
		if (mPlate)
		{
			Object.Destroy(mPlate.gameObject);
		}
	}
}
