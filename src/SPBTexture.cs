using UnityEngine;

/// <summary>
/// A sprite showing one texture from Resources, made in code.
/// </summary>
public class SPBTexture
{
	private Sprite mSprite;

	/// <summary>
	/// Places a width x height sprite of the texture at the offset, at depth z.
	/// </summary>
	public SPBTexture(string inName, string inTexturePath, float inWidth, float inHeight, Vector2 inOffset, float inZ, SpriteRoot.ANCHOR_METHOD inAnchor)
		: this(inName, inTexturePath, inOffset, inZ, inAnchor, inWidth, inHeight)
	{
	}

	/// <summary>
	/// Places a sprite of the texture at its own size.
	/// </summary>
	public SPBTexture(string inName, string inTexturePath, Vector2 inOffset, float inZ, SpriteRoot.ANCHOR_METHOD inAnchor)
		: this(inName, inTexturePath, inOffset, inZ, inAnchor, -1f, -1f)
	{
	}

	private SPBTexture(string inName, string inTexturePath, Vector2 inOffset, float inZ, SpriteRoot.ANCHOR_METHOD inAnchor, float inWidth, float inHeight)
	{
		Texture texture = (Texture)Resources.Load(inTexturePath, typeof(Texture));
		if (inWidth < 0f)
		{
			inWidth = texture.width;
			inHeight = texture.height;
		}
		Material material = new Material();
		material.mainTexture = texture;
		mSprite = Sprite.Create(inName, new Vector3(inOffset.x, inOffset.y, inZ));
		mSprite.CalcCamera = CalcCamera.GetCamera;
		mSprite.anchor = inAnchor;
		mSprite.Setup(inWidth, inHeight, Vector2.zero, new Vector2(texture.width, texture.height), material);
	}

	public void Hide(bool inHide)
	{
		mSprite.Hide(inHide);
	}

	public SpriteRoot getSprite()
	{
		return mSprite;
	}

	public void Destroy()
	{
		mSprite.Delete();
	}
}
