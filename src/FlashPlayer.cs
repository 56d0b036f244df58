using UnityEngine;

/// <summary>
/// The movie player of the scene Movie: it plays FlashDef.FlashTable[FieldParam.FlashMovie] (a
/// blank picture, Prefabs/Flash/NAME, the art is not in the project) for its length, or until a
/// tap when FieldParam.isEnableTouchSkip, then fades out and returns as FieldParam.FlashReturnMode
/// says: to the field (the movie is done: FlashMovie -1) or to the debug movie launcher.
/// </summary>
public class FlashPlayer : MonoBehaviour
{
	const float cFadeTime = 0.3f;

	private PackedSprite mSprite;
	private int mFrames;
	private bool mIsEnd;

	void Start()
	{
		FlashDef.FlashData movie = FlashDef.FlashTable[Global.GetFieldParam().FlashMovie];
		mFrames = movie.frames;
		mSprite = PackedSprite.Instantiate(PackedSprite.LoadFromResource("Prefabs/Flash/" + movie.name), Vector3.zero, Quaternion.identity);
		mSprite.CalcCamera = CalcCamera.GetCamera;
		Debug.Log("movie " + movie.name);
		Global.CameraFade.StartFade(new Color(0f, 0f, 0f, 0f), cFadeTime);
	}

	void Update()
	{
		if (mIsEnd)
		{
			return;
		}
		mFrames--;
		bool isSkip = Global.GetFieldParam().isEnableTouchSkip && Input.GetButtonUp("Fire1");
		if (mFrames <= 0 || isSkip)
		{
			mIsEnd = true;
			Global.CameraFade.StartFade(new Color(0f, 0f, 0f, 1f), cFadeTime, FadeOutDelegate);
		}
	}

	private void FadeOutDelegate()
	{
		Global.CameraFade.RemoveFadeEndFunction(FadeOutDelegate);
		Destroy(mSprite.gameObject);
		if (Global.GetFieldParam().FlashReturnMode == FieldParam.FLASH_RETURNMODE.FLASHSEL)
		{
			Application.LoadLevel("DebugFlashLayout");
		}
		else
		{
			Global.GetFieldParam().FlashMovie = -1;
			FieldManager.Enter();
		}
	}
}
