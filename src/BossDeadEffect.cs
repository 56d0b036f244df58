using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A boss's exit explosion: the boss's death animation played once from its prefab at points
/// beside the boss (one, or two for the bosses that fight as a pair); it runs until every
/// animation has ended, then its sprites are gone.
/// </summary>
public class BossDeadEffect
{
	//-Enum-------------------------------------------------------------------------------------
	public enum eDeadDirectionType
	{
		SELF,	// at the boss's own place
	}

	//-Class------------------------------------------------------------------------------------
	/// <summary>
	/// One explosion: its prefab, its death animation, its offset from the boss.
	/// </summary>
	public class BossExp1Arg
	{
		public string mPrefabPath;
		public int mDeadAnimID;
		public Vector2 mOffset;
		public eDeadDirectionType mDeadDirType = eDeadDirectionType.SELF;
		public bool mIsFlip;

		public BossExp1Arg(string inPrefabPath, int inDeadAnimID, Vector2 inOffset)
		{
			mPrefabPath = inPrefabPath;
			mDeadAnimID = inDeadAnimID;
			mOffset = inOffset;
		}
	}

	//-Member-----------------------------------------------------------------------------------
	private List<AnimSprite> mSpriteList = new List<AnimSprite>();

	/// <summary>
	/// The explosions start at the boss's draw position (screen pixels) and priority.
	/// </summary>
	public BossDeadEffect(BossExp1Arg[] inArgs, Vector2 inDrawPos, float inPriority)
	{
		foreach (BossExp1Arg arg in inArgs)
		{
			SpritePrefab.PrefabInfo info = BattleManager.GetBattleManager.BattlePrefab.AddSpritePrefab(arg.mPrefabPath, arg.mPrefabPath);
			AnimSprite sprite = new AnimSprite(info.CreateSprite(Vector3.zero));
			Vector2 offset = arg.mIsFlip ? new Vector2(-arg.mOffset.x, arg.mOffset.y) : arg.mOffset;
			Vector2 pos = inDrawPos + offset - BattleCamera.GetBattleCamera.CameraOffset;
			sprite.Position = CalcCamera.ScreenToGlobal(pos, inPriority);
			sprite.PlayAnimation(arg.mDeadAnimID, true);
			mSpriteList.Add(sprite);
		}
	}

	/// <summary>An explosion is still playing.</summary>
	public bool IsActive
	{
		get { return mSpriteList.Count > 0; }
	}

	//-Method-----------------------------------------------------------------------------------
	/// <summary>
	/// One frame: the explosions that have ended go; true while any plays.
	/// </summary>
	public bool UpdateEffect()
	{
		for (int i = mSpriteList.Count - 1; i >= 0; i--)
		{
			if (!mSpriteList[i].IsAnimating())
			{
				mSpriteList[i].DeleteSprite();
				mSpriteList.RemoveAt(i);
			}
		}
		return IsActive;
	}
}
