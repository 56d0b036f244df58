using UnityEngine;

/// <summary>
/// The game's animated sprite: one PackedSprite made from a SpritePrefab, with its animation by
/// index, its draw priority (the z of its position), shown or hidden, and in use or not (pools hand
/// out the sprites that are not).
/// </summary>
public class AnimSprite
{
	//-Member-----------------------------------------------------------------------------------
	private PackedSprite mSprite;
	private int mCurAnimIndex = -1;
	private string mCurAnimName;
	private bool mIsActive = true;

	public AnimSprite(PackedSprite inSprite)
	{
		mSprite = inSprite;
	}

	public PackedSprite Sprite
	{
		get { return mSprite; }
	}

	public Transform transform
	{
		get { return mSprite.transform; }
	}

	public int CurAnimIndex
	{
		get { return mCurAnimIndex; }
	}

	public Vector3 Position
	{
		get { return mSprite.transform.position; }
		set { mSprite.transform.position = value; }
	}

	/// <summary>
	/// The draw priority: the z of the sprite's position.
	/// </summary>
	public float Priority
	{
		get { return mSprite.transform.position.z; }
		set
		{
			Vector3 pos = mSprite.transform.position;
			pos.z = value;
			mSprite.transform.position = pos;
		}
	}

	public Color Color
	{
		get { return mSprite.Color; }
		set { mSprite.SetColor(value); }
	}

	//-Method-----------------------------------------------------------------------------------
	public void Hide(bool inIsHide)
	{
		mSprite.Hide(inIsHide);
	}

	public void SetShow(bool inIsShow)
	{
		mSprite.Hide(!inIsShow);
	}

	public void SetActive(bool inIsActive)
	{
		mIsActive = inIsActive;
	}

	public bool IsActive()
	{
		return mIsActive;
	}

	/// <summary>
	/// Plays an animation; the one already playing goes on unless inIsForce restarts it.
	/// </summary>
	public void PlayAnimation(int inIndex, bool inIsForce)
	{
		if (!inIsForce && inIndex == mCurAnimIndex && mSprite.IsAnimating())
		{
			return;
		}
		mCurAnimIndex = inIndex;
		mCurAnimName = null;
		mSprite.PlayAnim(inIndex);
	}

	public void PlayAnimation(int inIndex)
	{
		PlayAnimation(inIndex, false);
	}

	/// <summary>
	/// Plays an animation by its name; as by index.
	/// </summary>
	public void PlayAnimation(string inName, bool inIsForce)
	{
		if (!inIsForce && inName == mCurAnimName)
		{
			return;
		}
		mCurAnimName = inName;
		mCurAnimIndex = -1;
		mSprite.PlayAnim(inName);
	}

	public void PlayAnimation(string inName)
	{
		PlayAnimation(inName, false);
	}

	public bool IsAnimating()
	{
		return mSprite.IsAnimating();
	}

	public void DeleteSprite()
	{
		mSprite.Delete();
		mSprite = null;
	}
}
