// Replacement for the third-party sprite/GUI library: animated sprites (AutoSpriteBase,
// PackedSprite, AnimationInstance). A template's art is a blank placeholder: any animation plays,
// each a fixed number of blank frames, advanced each frame.
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// One playing animation of blank frames.
/// </summary>
public class AnimationInstance
{
	public const int BlankFrames = 8;

	public const float FrameRate = 15f;

	internal readonly int index;

	internal readonly string name;

	internal float mTime;

	internal AnimationInstance(int index, string name)
	{
		this.index = index;
		this.name = name;
	}

	public float GetDuration()
	{
		return BlankFrames / FrameRate;
	}

	public int GetCurPosition()
	{
		return Mathf.Min((int)(mTime * FrameRate), BlankFrames - 1);
	}
}

public class AutoSpriteBase : SpriteBase
{
	protected AnimationInstance mCurAnim;

	protected bool mAnimating;

	protected bool mSuperPaused;

	public void PlayAnim(int index)
	{
		PlayAnim(index, 0);
	}

	public void PlayAnim(int index, int frame)
	{
		mCurAnim = new AnimationInstance(index, null);
		mCurAnim.mTime = frame / AnimationInstance.FrameRate;
		mAnimating = true;
	}

	public void PlayAnim(string name)
	{
		mCurAnim = new AnimationInstance(-1, name);
		mAnimating = true;
	}

	public void StopAnim()
	{
		mAnimating = false;
	}

	/// <summary>Holds the animation where it is until SuperUnpauseAnim.</summary>
	public void SuperPauseAnim()
	{
		mSuperPaused = true;
	}

	public void SuperUnpauseAnim()
	{
		mSuperPaused = false;
	}

	public bool IsAnimating()
	{
		return mAnimating;
	}

	public AnimationInstance GetCurAnim()
	{
		return mCurAnim;
	}

	/// <summary>The animation goes on by itself each frame (false: UpdateAnim drives it).</summary>
	public bool AutoAnimation { get; set; } = true;

	protected virtual void Update()
	{
		if (AutoAnimation) UpdateAnim(Time.deltaTime);
	}

	public void UpdateAnim(float time)
	{
		if (!mAnimating || mSuperPaused) return;
		mCurAnim.mTime += time;
		if (mCurAnim.mTime >= mCurAnim.GetDuration() - 1e-4f) mAnimating = false;
	}

	protected override string Describe()
	{
		if (mCurAnim == null) return base.Describe();
		return base.Describe() + " anim " + (mCurAnim.name ?? mCurAnim.index.ToString()) + " frame " + mCurAnim.GetCurPosition();
	}
}

public class PackedSprite : AutoSpriteBase
{
	private static readonly Dictionary<string, PackedSprite> sTemplates = new Dictionary<string, PackedSprite>();

	/// <summary>The template of a sprite prefab under Resources, not instantiated.</summary>
	public static PackedSprite LoadFromResource(string path)
	{
		PackedSprite template;
		if (!sTemplates.TryGetValue(path.ToLowerInvariant(), out template) || template == null)
		{
			template = (PackedSprite)Resources.Load(path, typeof(PackedSprite));
			template.mTemplatePath = path;
			sTemplates[path.ToLowerInvariant()] = template;
		}
		return template;
	}
}

/// <summary>
/// A sprite made in code over a material.
/// </summary>
public class Sprite : SpriteRoot
{
	public Material material;

	public static Sprite Create(string name, Vector3 position)
	{
		GameObject go = new GameObject(name);
		go.transform.position = position;
		return go.AddComponent<Sprite>();
	}

	public void Setup(float w, float h, Vector2 lowerLeftPixel, Vector2 pixelDimensions, Material mat)
	{
		width = w;
		height = h;
		material = mat;
	}

	// The screen names the texture that the sprite shows.
	protected override string Describe()
	{
		if (material == null || material.mainTexture == null) return base.Describe();
		return base.Describe() + " texture " + material.mainTexture.name;
	}
}
