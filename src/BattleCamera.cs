using UnityEngine;

/// <summary>
/// The battle's view of the field: it leans toward the point it is aimed at (at most cAimMax
/// pixels from the field's centre, a tenth of the way each frame) and back to the centre when
/// nothing aims it. The objects are drawn shifted by its offset.
/// </summary>
public class BattleCamera
{
	//-Const------------------------------------------------------------------------------------
	private const float cAimMax = 48.0f;
	private const float cAimRate = 0.1f;

	//-Member-----------------------------------------------------------------------------------
	private static BattleCamera sBattleCamera;
	private Vector2 mAim;
	private bool mIsAim;

	public BattleCamera()
	{
		sBattleCamera = this;
	}

	public static BattleCamera GetBattleCamera
	{
		get { return sBattleCamera; }
	}

	public Vector2 CameraOffset { get; private set; }

	/// <summary>The part of the field on the screen.</summary>
	public Rect CameraDrawRect
	{
		get
		{
			Rect rect = BattleField.GetBattleField.GetScreenRect();
			return new Rect(rect.x + CameraOffset.x, rect.y + CameraOffset.y, rect.width, rect.height);
		}
	}

	/// <summary>The centre of the view on the screen (of CameraDrawRect).</summary>
	public Vector2 ScreenPosition
	{
		get { return CameraDrawRect.center; }
	}

	//-Method-----------------------------------------------------------------------------------
	public void AimCamera(Vector2 inScreenPos)
	{
		mAim = inScreenPos;
		mIsAim = true;
	}

	public void AimCamera(Vector3 inScreenPos)
	{
		AimCamera(new Vector2(inScreenPos.x, inScreenPos.y));
	}

	public void UpdateCamera()
	{
		Vector2 target = Vector2.zero;
		if (mIsAim)
		{
			Rect rect = BattleField.GetBattleField.GetScreenRect();
			target = mAim - new Vector2(rect.center.x, rect.center.y);
			target.x = Mathf.Clamp(target.x, -cAimMax, cAimMax);
			target.y = Mathf.Clamp(target.y, -cAimMax, cAimMax);
		}
		CameraOffset = CameraOffset + (target - CameraOffset) * cAimRate;
		mIsAim = false;
	}
}
