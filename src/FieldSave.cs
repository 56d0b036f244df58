/*
 * Shows a save indicator sprite for 1.5 seconds, held at a fixed inset from the field camera's
 * view edges. Start loads the sprite hidden and inactive. Save activates it, places it and enters
 * SHOW. Update then follows the camera each frame until the time runs out and the sprite is hidden
 * again. Term destroys the sprite.
 */
using System;
using UnityEngine;

public class FieldSave : MonoBehaviour
{
	private enum ESTATE
	{
		IDLE,
		SHOW
	}

	private const string cFilePath = "Prefabs/UI/UI_Field/UI_Field";

	private const int cAnmIdx = 52;

	private const float cShowTime = 1.5f;

	private const float cYOffset = 48f;

	private const float cXOffset = 86f;

	private PackedSprite mSprite;

	private float mTime;

	private FieldSave.ESTATE mState;

	private static FieldSave mFieldSave;

	public static FieldSave instance
	{
		get
		{
			return FieldSave.mFieldSave;
		}
	}

	private void Awake()
	{
		FieldSave.mFieldSave = this;
	}

	private void Start()
	{
		// Start must run before Save, which uses this sprite without a null check.
		this.mSprite = PackedSprite.Instantiate(PackedSprite.LoadFromResource("Prefabs/UI/UI_Field/UI_Field"), Vector3.zero, Quaternion.identity);
		this.mSprite.CalcCamera = CalcCamera.GetCamera;
		this.mSprite.Hide(true);
		this.mSprite.gameObject.active = false;
		this.mSprite.transform.localScale = new Vector3(1f, 1f, 1f);
		this.mSprite.PlayAnim(52);
		this.mTime = 0f;
		this.mState = FieldSave.ESTATE.IDLE;
	}

	private void Update()
	{
		if (this.mState == FieldSave.ESTATE.IDLE)
		{
			return;
		}
		float orthographicSize = FieldCamera.instance.cameraObject.orthographicSize;
		Rect pixelRect = FieldCamera.instance.cameraObject.pixelRect;
		// orthographicSize is used as the horizontal half-extent, so this is the vertical
		// half-extent. For 640x480 at size 320, num is 240, and the sprite sits 48 units in from
		// that edge and 86 in from the horizontal one.
		float num = pixelRect.height * orthographicSize / pixelRect.width;
		Vector2 pos = FieldCamera.instance.GetPos();
		pos.y -= num - 48f;
		pos.x -= orthographicSize - 86f;
		// A depth of -90 puts it on the same layer as the other UI priorities.
		this.mSprite.transform.position = FieldManager.FieldToWorldPos(pos, -90f);
		this.mTime += Time.deltaTime;
		if (this.mTime > 1.5f)
		{
			this.mSprite.Hide(true);
			this.mSprite.gameObject.active = false;
			this.mState = FieldSave.ESTATE.IDLE;
		}
	}

	public void Save()
	{
		this.mSprite.gameObject.active = true;
		this.mSprite.Hide(false);
		// The animation restarts on every save so repeated saves replay it from the start.
		this.mSprite.PlayAnim(52);
		float orthographicSize = FieldCamera.instance.cameraObject.orthographicSize;
		Rect pixelRect = FieldCamera.instance.cameraObject.pixelRect;
		float num = pixelRect.height * orthographicSize / pixelRect.width;
		Vector2 pos = FieldCamera.instance.GetPos();
		pos.y -= num - 48f;
		pos.x -= orthographicSize - 86f;
		this.mSprite.transform.position = FieldManager.FieldToWorldPos(pos, -90f);
		// Resetting the timer lets a save during SHOW extend the display to a full 1.5 seconds.
		this.mTime = 0f;
		this.mState = FieldSave.ESTATE.SHOW;
	}

	public void Term()
	{
		if (this.mSprite != null)
		{
			UnityEngine.Object.Destroy(this.mSprite.gameObject);
			this.mSprite = null;
		}
	}
}
