/*
 * Covers the screen with a sprite whose material shows a 1×1 texture, so that one pixel's colour
 * is the whole overlay. StartFade either applies a colour at once or records a start colour,
 * target and duration, which update interpolates each frame. When the fade finishes, update runs
 * the registered end delegates. Destroy releases the sprite and drops the material and texture
 * references.
 */
using System;
using UnityEngine;

public class SPUIFadeTexture
{
	public SPUIFadeTexture(float inOffsetZ)
	{
		this.mOffsetZ = inOffsetZ;
		this.FadeEndDelegateFunction = null;
		this.LimitFrame = (this.FadeFrame = 0f);
		this.FadeTexture = new Texture2D(1, 1);
		this.FadeTexture.SetPixel(0, 0, new Color(1f, 1f, 1f, 0f));
		this.FadeTexture.Apply();
		Material material = Resources.Load("Materials/BG/BGAlphaMaterial", typeof(Material)) as Material;
		this.FadeMaterial = new Material(material);
		this.FadeMaterial.mainTexture = this.FadeTexture;
		this.rect = BattleCamera.GetBattleCamera.CameraDrawRect;
		float num = this.rect.xMax - this.rect.xMin;
		float num2 = this.rect.yMax - this.rect.yMin;
		// Centre of the camera draw rectangle, converted to world space at mOffsetZ to place the
		// sprite.
		this.mCenterPosition = new Vector2(this.rect.xMin + num / 2f, this.rect.yMax - num2 / 2f);
		this.FadeSprite = Sprite.Create("FadeSprite", CalcCamera.ScreenToGlobal(this.mCenterPosition, this.mOffsetZ));
		this.FadeSprite.CalcCamera = CalcCamera.GetCamera;
		this.FadeSprite.Setup(CalcCamera.PixelSizeToWorldSize(1024f), CalcCamera.PixelSizeToWorldSize(768f), Vector2.zero, new Vector2(1024f, this.rect.yMax - this.rect.yMin), this.FadeMaterial);
		this.FadeSprite.anchor = SpriteRoot.ANCHOR_METHOD.MIDDLE_CENTER;
		this.CurrentScreenOverlayColor = Color.clear;
		this.TargetScreenOverlayColor = Color.clear;
		this.StartScreenOverlayColor = Color.clear;
		this.SetScreenOverlayColor(this.CurrentScreenOverlayColor);
	}

	private Texture2D FadeTexture { get; set; }

	private Material FadeMaterial { get; set; }

	private Sprite FadeSprite { get; set; }

	private Color CurrentScreenOverlayColor { get; set; }

	private Color TargetScreenOverlayColor { get; set; }

	private Color StartScreenOverlayColor { get; set; }

	private float FadeFrame { get; set; }

	private float LimitFrame { get; set; }

	private SPUIFadeTexture.FadeEndDelegate FadeEndDelegateFunction { get; set; }

	public Color CurrentColor
	{
		get
		{
			return this.CurrentScreenOverlayColor;
		}
	}

	public float OffsetZ
	{
		set
		{
			if (this.FadeSprite != null)
			{
				// Only z changes; after Destroy the setter does nothing.
				this.FadeSprite.transform.position = new Vector3(this.FadeSprite.transform.position.x, this.FadeSprite.transform.position.y, value);
			}
		}
	}

	public void SetScreenOverlayColor(Color newScreenOverlayColor)
	{
		this.CurrentScreenOverlayColor = newScreenOverlayColor;
		this.FadeTexture.SetPixel(0, 0, this.CurrentScreenOverlayColor);
		this.FadeTexture.Apply();
		this.FadeMaterial.mainTexture = this.FadeTexture;
	}

	public void StartFade(Color newScreenOverlayColor, float fadeDuration, SPUIFadeTexture.FadeEndDelegate inFadeEndDelegate)
	{
		// Delegates stay registered after they run, so each one fires again at the end of every
		// later fade until RemoveFadeEndFunction removes it. This path runs the whole chain at
		// once.
		if (fadeDuration <= 0f || this.CurrentScreenOverlayColor == newScreenOverlayColor)
		{
			this.FadeFrame = 0f;
			this.LimitFrame = 0f;
			this.SetScreenOverlayColor(newScreenOverlayColor);
			if (inFadeEndDelegate != null)
			{
				this.FadeEndDelegateFunction += inFadeEndDelegate;
			}
			if (this.FadeEndDelegateFunction != null)
			{
				this.FadeEndDelegateFunction();
			}
		}
		else
		{
			// FadeFrame counts the remaining seconds down from the duration, while LimitFrame
			// keeps the total.
			this.FadeFrame = (this.LimitFrame = fadeDuration);
			this.TargetScreenOverlayColor = newScreenOverlayColor;
			this.StartScreenOverlayColor = this.CurrentScreenOverlayColor;
			if (inFadeEndDelegate != null)
			{
				this.FadeEndDelegateFunction += inFadeEndDelegate;
			}
		}
	}

	public void update()
	{
		if (this.LimitFrame > 0f)
		{
			// The fraction is elapsed time over total time, so a 0.5 s fade with 0.25 s left is at
			// 0.5. It is computed before the decrement, so the last update paints the target
			// exactly and then runs the delegates.
			Color newScreenOverlayColor = Color.Lerp(this.StartScreenOverlayColor, this.TargetScreenOverlayColor, (this.LimitFrame - this.FadeFrame) / this.LimitFrame);
			this.SetScreenOverlayColor(newScreenOverlayColor);
			if (this.FadeFrame <= 0f)
			{
				this.LimitFrame = 0f;
				if (this.FadeEndDelegateFunction != null)
				{
					this.FadeEndDelegateFunction();
				}
			}
			else
			{
				// Each step is capped at 1/60 s. A 0.1 s frame therefore advances the fade only
				// 0.0167 s, and a 0.5 s fade needs at least 30 steps plus one final update.
				float num = Time.deltaTime;
				if (num >= 0.016666668f)
				{
					num = 0.016666668f;
				}
				this.FadeFrame -= num;
			}
		}
	}

	public void updatePosition()
	{
		this.FadeSprite.transform.localPosition = CalcCamera.ScreenToGlobal(BattleCamera.GetBattleCamera.ScreenPosition);
	}

	public void RemoveFadeEndFunction(SPUIFadeTexture.FadeEndDelegate inFadeEndDelegate)
	{
		if (inFadeEndDelegate != null)
		{
			this.FadeEndDelegateFunction -= inFadeEndDelegate;
		}
	}

	/// <summary>
	/// After the first call FadeSprite is null, so a second call does nothing.
	/// </summary>
	public void Destroy()
	{
		if (this.FadeSprite != null)
		{
			this.FadeSprite.Delete();
			UnityEngine.Object.Destroy(this.FadeSprite.gameObject);
			this.FadeSprite = null;
			this.FadeTexture = null;
			this.FadeMaterial.mainTexture = null;
			this.FadeMaterial = null;
		}
	}

	private float mOffsetZ;

	private Rect rect;

	private Vector2 mCenterPosition;

	public delegate void FadeEndDelegate();
}
