using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// One paint splash of the special attack at a point of the screen (layout pixels): its paint
/// balls fly out from the point while the splash of the partner's colour plays there (and a hit
/// mark with it when asked); when the splash has played, it is gone.
/// </summary>
public class SPEffectOneSplash
{
	//-Enum-------------------------------------------------------------------------------------
	public enum eEffType
	{
		NEKU,
		SHIKI,
		BEAT,
		JOSHUA,
	}

	//-Const------------------------------------------------------------------------------------
	private const string cPrefab = "Prefabs/Battle/Special/SPSplash";
	/// <summary>Animations: the splash of each type from 0, the paint ball of each type from 4, the hit mark 8.</summary>
	private const int cBallAnim = 4;
	private const int cHitMarkAnim = 8;
	/// <summary>Pixels a frame a paint ball flies.</summary>
	private const float cBallSpeed = 6.0f;

	//-Member-----------------------------------------------------------------------------------
	private AnimSprite mSplash;
	private AnimSprite mHitMark;
	private List<AnimSprite> mBallList = new List<AnimSprite>();
	private List<Vector2> mBallVector = new List<Vector2>();
	private Vector2 mPosition;
	private float mZOffset;
	private int mSplashFrame;

	public SPEffectOneSplash(int ballNum, eEffType type, float zOffset, Vector2 pos, bool isHitMark)
	{
		mPosition = pos;
		mZOffset = zOffset;
		SpritePrefab.PrefabInfo info = BattleManager.GetBattleManager.BattlePrefab.AddSpritePrefab("SPSplash", cPrefab);
		mSplash = new AnimSprite(info.CreateSprite(CalcCamera.ScreenToGlobal(pos, zOffset)));
		mSplash.PlayAnimation((int)type, true);
		for (int i = 0; i < ballNum; i++)
		{
			AnimSprite ball = new AnimSprite(info.CreateSprite(CalcCamera.ScreenToGlobal(pos, zOffset)));
			ball.PlayAnimation(cBallAnim + (int)type, true);
			float rad = Mathf.PI * 2.0f * i / ballNum;
			mBallList.Add(ball);
			mBallVector.Add(new Vector2(Mathf.Cos(rad), Mathf.Sin(rad)) * cBallSpeed);
		}
		if (isHitMark)
		{
			mHitMark = new AnimSprite(info.CreateSprite(CalcCamera.ScreenToGlobal(pos, zOffset)));
			mHitMark.PlayAnimation(cHitMarkAnim, true);
		}
	}

	public SPEffectOneSplash(int ballNum, eEffType type, float zOffset, Vector2 pos) : this(ballNum, type, zOffset, pos, false)
	{
	}

	public bool IsDestoryed { get; private set; }

	//-Method-----------------------------------------------------------------------------------
	/// <summary>
	/// A frame: the balls fly on; once the splash has played, everything goes.
	/// </summary>
	public void update()
	{
		if (IsDestoryed)
		{
			return;
		}
		for (int i = 0; i < mBallList.Count; i++)
		{
			Vector2 pos = mPosition + mBallVector[i] * (mSplashFrame + 1);
			mBallList[i].Position = CalcCamera.ScreenToGlobal(pos, mZOffset);
		}
		mSplashFrame++;
		if (!mSplash.IsAnimating())
		{
			ForseDestroy();
		}
	}

	public void ForseDestroy()
	{
		if (IsDestoryed)
		{
			return;
		}
		mSplash.DeleteSprite();
		foreach (AnimSprite ball in mBallList)
		{
			ball.DeleteSprite();
		}
		mBallList.Clear();
		if (mHitMark != null)
		{
			mHitMark.DeleteSprite();
		}
		IsDestoryed = true;
	}
}
