/*
 * Spawns and updates splash effects through a named-state machine. SplashEnmEntry, SplashRandEntry
 * and SplashBGEntry set parameters and pick a state. Enm puts a splash on each living enemy in
 * turn. Rnd places splashes at random points, cycling over screen quadrants with a shrinking
 * delay. BG emits three splashes per looping cycle at fixed positions. update runs the current
 * state, then advances and prunes the splash list, and returns false once Destroy has run. COMPLEX
 * mode alternates NEKU and partner splashes; UNIFORM uses one type.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class SPEffUsefulSplashEnm
{
	public SPEffUsefulSplashEnm()
	{
		this.mSplashList = null;
		// A partner type outside these three leaves mPartnerType at the enum's zero value.
		switch (SpecialBattleManager.GetPartnerType)
		{
		case SpecialBattleManager.ePartnerType.SHIKI:
			this.mPartnerType = SPEffectOneSplash.eEffType.SHIKI;
			break;
		case SpecialBattleManager.ePartnerType.BEAT:
			this.mPartnerType = SPEffectOneSplash.eEffType.BEAT;
			break;
		case SpecialBattleManager.ePartnerType.JOSHUA:
			this.mPartnerType = SPEffectOneSplash.eEffType.JOSHUA;
			break;
		}
		this.mStateFunc = new StateFuncs();
		this.mStateFunc.Add(new StateFuncs.StateFuncBase("Enm", new StateFuncs.dStateFunc(this.State_Enm), null));
		this.mStateFunc.Add(new StateFuncs.StateFuncBase("Rnd", new StateFuncs.dStateFunc(this.State_Rnd), null));
		this.mStateFunc.Add(new StateFuncs.StateFuncBase("BG", new StateFuncs.dStateFunc(this.State_BG), null));
		// Only Reject has an init step, and that step calls Destroy, so entering Reject ends the
		// object.
		this.mStateFunc.Add(new StateFuncs.StateFuncBase("Reject", new StateFuncs.dStateFunc(this.State_Reject), new StateFuncs.dStateFunc(this.State_Reject_Init)));
		this.mSplashList = new List<SPEffectOneSplash>();
	}

	public void SplashEnmEntry(int inIntervalFrane, int inMaxCount, int inNumLoop, float mZOffset)
	{
		// Frames are converted at 60 per second, so 30 frames gives a 0.5 s delay.
		this.mInterval = (float)inIntervalFrane / 60f;
		this.mIntervalFrame_I = inIntervalFrane;
		this.mMaxCount = inMaxCount;
		this.mNumLoop = inNumLoop;
		this.mMonsterIterator = new SPMonsterIterator();
		this.mStateFunc.SetState("Enm");
	}

	public void SplashRandEntry(int inIntervalFrame, int inMaxCount, SoundManager.eSELabel inSeLabel, float inZOffset)
	{
		this.mIntervalFrame_I = inIntervalFrame;
		this.mIntervalFrame_E = inIntervalFrame;
		this.mInterval = 0f;
		this.mMaxCount = inMaxCount;
		this.mSeLabel = inSeLabel;
		this.mStateFunc.SetState("Rnd");
	}

	public void SplashRandEntry(int inIntervalFrame, int inMaxCount, SoundManager.eSELabel inSeLabel, float inZOffset, SPEffectOneSplash.eEffType inEffType)
	{
		this.mSplashType = SPEffUsefulSplashEnm.eSplashType.UNIFORM;
		this.mPartnerType = inEffType;
		this.SplashRandEntry(inIntervalFrame, inMaxCount, inSeLabel, inZOffset);
	}

	public void SimpleSplashEntry(Vector2 inPosition, float inZOffset, int inBollNum, SPEffectOneSplash.eEffType inType)
	{
		SPEffectOneSplash item = new SPEffectOneSplash(inBollNum, inType, inZOffset, inPosition, false);
		this.mSplashList.Add(item);
	}

	private void TypeSplashEntry(Vector2 inPosition, bool inIsHitMark)
	{
		SPEffectOneSplash.eEffType type;
		if (this.mSplashType == SPEffUsefulSplashEnm.eSplashType.COMPLEX)
		{
			// mNowPatnerSplash starts false, so the first splash is NEKU, the next is the partner,
			// and so on alternately.
			type = ((!this.mNowPatnerSplash) ? SPEffectOneSplash.eEffType.NEKU : this.mPartnerType);
			this.mNowPatnerSplash = !this.mNowPatnerSplash;
		}
		else
		{
			type = this.mPartnerType;
		}
		SPEffectOneSplash item = new SPEffectOneSplash(4, type, this.mZOffset, inPosition, inIsHitMark);
		this.mSplashList.Add(item);
	}

	public void SetZOffset(float inZOffset)
	{
		this.mZOffset = inZOffset;
	}

	public void SplashBGEntry()
	{
		this.mInterval = 18f;
		this.mSpeedPoint = 0.3f;
		this.mLightBoolIntervalTime = 0f;
		this.mLightBallCount = 0;
		this.mStateFunc.SetState("BG");
	}

	public void SplashBGEntry(SPEffectOneSplash.eEffType type)
	{
		this.mSplashType = SPEffUsefulSplashEnm.eSplashType.UNIFORM;
		this.mPartnerType = type;
		this.SplashBGEntry();
	}

	public bool update()
	{
		if (this.mIsDestroy)
		{
			return false;
		}
		this.mStateFunc.Update();
		this.Func_Draw();
		return true;
	}

	private void State_BG()
	{
		// The timer is a phase from 0 to 11 that moves at mInterval units per second. That rate is
		// 18 after SplashBGEntry, then 12, 18 or 24 as Random.Range(2, 5) yields 2 to 4. Each wrap
		// past 11 re-rolls both flips at even odds.
		this.mLightBoolIntervalTime += Time.deltaTime * this.mInterval;
		if (this.mLightBoolIntervalTime >= 11f)
		{
			this.mLightBoolIntervalTime -= 11f;
			this.mHFlip = (UnityEngine.Random.Range(0, 2) == 1);
			this.mVFlip = (UnityEngine.Random.Range(0, 2) == 1);
		}
		// Only the integer phase reached this frame is checked, so a frame that jumps from 0 to 2
		// skips the phase-1 splash.
		int num = (int)this.mLightBoolIntervalTime;
		if (this.mLightBallCount != num)
		{
			this.mLightBallCount = num;
			if (num == 1 || num == 3 || num == 6)
			{
				this.makeBGSplash(num, this.mHFlip, this.mVFlip);
			}
			this.mSpeedPoint = (float)UnityEngine.Random.Range(2, 5);
			this.mSpeedPoint /= 10f;
			this.mInterval = this.mSpeedPoint * 60f;
		}
	}

	private void makeBGSplash(int inScrState, bool inHFlip, bool inVFlip)
	{
		// Positions are fractions of the draw rectangle, shifted to be relative to its centre,
		// then mirrored and added back. On a 1024 by 768 rectangle, the offsets from the centre
		// before flipping are (-256, -256) for phase 1, (256, 0) for phase 3 and (-160, 216) for
		// phase 6.
		Rect cameraDrawRect = BattleCamera.GetBattleCamera.CameraDrawRect;
		Vector2 vector;
		switch (inScrState)
		{
		case 1:
			vector = new Vector2(cameraDrawRect.width * 1f / 4f, -cameraDrawRect.height * 5f / 6f);
			break;
		case 3:
			vector = new Vector2(cameraDrawRect.width * 3f / 4f, -cameraDrawRect.height * 1f / 2f);
			break;
		case 6:
			vector = new Vector2(cameraDrawRect.width * 11f / 32f, -cameraDrawRect.height * 7f / 32f);
			break;
		default:
			vector = Vector2.zero;
			break;
		}
		vector = new Vector2(vector.x - cameraDrawRect.width / 2f, vector.y + cameraDrawRect.height / 2f);
		Vector2 vector2 = new Vector2(1f, 1f);
		if (inHFlip)
		{
			vector2.x = -1f;
		}
		if (inVFlip)
		{
			vector2.y = -1f;
		}
		vector = new Vector2(vector.x * vector2.x, vector.y * vector2.y);
		Vector2 inPosition = vector + cameraDrawRect.center;
		this.TypeSplashEntry(inPosition, true);
	}

	private void State_Enm()
	{
		// A spawn happens on the update after the timer has dropped to zero or below, and the
		// timer then reloads with mInterval.
		if (this.mLightBoolIntervalTime <= 0f)
		{
			this.mLightBoolIntervalTime = this.mInterval;
		}
		else
		{
			this.mLightBoolIntervalTime -= Time.deltaTime;
			return;
		}
		// An exhausted iterator counts a loop and rewinds. With 3 living enemies and mNumLoop 2,
		// six splashes spawn before Reject. With no living enemies, Reject comes after mNumLoop
		// ticks with no splashes.
		if (!this.mMonsterIterator.HasNext)
		{
			this.mLoopCount++;
			this.mMonsterIterator.Reset();
		}
		// Going to Reject destroys the list: no splash is added after it.
		if (this.mLoopCount >= this.mNumLoop || this.mNoizeCount >= this.mMaxCount)
		{
			this.mStateFunc.SetState("Reject");
			return;
		}
		if (this.mMonsterIterator.HasNext)
		{
			BattleObject next = this.mMonsterIterator.GetNext;
			Vector2 screenPosition = next.ScreenPosition;
			SPEffectOneSplash item = new SPEffectOneSplash(4, this.mPartnerType, this.mZOffset, screenPosition);
			this.mSplashList.Add(item);
			this.mNoizeCount++;
			// mSeLabel keeps its default unless SplashRandEntry set it, and that default means no
			// sound.
			if (this.mSeLabel != SoundManager.eSELabel.BG_city_ambiL)
			{
				SoundManager.PlaySE3D(this.mSeLabel, CalcCamera.ScreenToGlobal(screenPosition, this.mZOffset));
			}
		}
	}

	private void State_Rnd()
	{
		// Here the timer reloads before the delay is recomputed, so each wait uses the delay from
		// the previous spawn. SplashRandEntry sets mInterval to 0, so when the timer is also zero,
		// the first two splashes come on consecutive updates.
		if (this.mLightBoolIntervalTime <= 0f)
		{
			this.mLightBoolIntervalTime = this.mInterval;
		}
		else
		{
			this.mLightBoolIntervalTime -= Time.deltaTime;
			return;
		}
		Rect cameraDrawRect = BattleCamera.GetBattleCamera.CameraDrawRect;
		Vector2 vector = new Vector2(UnityEngine.Random.Range(0f, cameraDrawRect.width / 2f), UnityEngine.Random.Range(0f, cameraDrawRect.height / 2f));
		// Bits 1 and 2 of mLightBallCount pick the quarter. Counts 0-1 stay in the quarter at xMin
		// and yMin, 2-3 shift by half the width, 4-5 by half the height, and 6-7 by both,
		// repeating every eight.
		Vector2 vector2 = new Vector2(cameraDrawRect.xMin + vector.x + (float)(this.mLightBallCount >> 1 & 1) * (cameraDrawRect.width / 2f), cameraDrawRect.yMin + vector.y + (float)(this.mLightBallCount >> 2 & 1) * (cameraDrawRect.height / 2f));
		this.TypeSplashEntry(vector2, false);
		if (this.mSeLabel != SoundManager.eSELabel.BG_city_ambiL)
		{
			SoundManager.PlaySE3D(this.mSeLabel, CalcCamera.ScreenToGlobal(vector2, this.mZOffset));
		}
		this.mLightBallCount++;
		// Both frame counts hold the same value, so the delay is 2 × I × (1 − n/max) / 60 s. With
		// I 30 and max 10, it is 0.9 s after the first splash and 0.1 s after the ninth.
		double d = (double)this.mIntervalFrame_I * (1.0 - (double)this.mLightBallCount / (double)this.mMaxCount);
		double d2 = (double)this.mIntervalFrame_E * (1.0 - (double)this.mLightBallCount / (double)this.mMaxCount);
		this.mInterval = (float)((d + d2) / 60.0);
		if (this.mLightBallCount >= this.mMaxCount)
		{
			this.mStateFunc.SetState("Reject");
		}
	}

	private void State_Reject_Init()
	{
		this.Destroy();
	}

	private void State_Reject()
	{
	}

	/// <summary>
	/// Stepping i back after RemoveAt keeps the loop from skipping the element that slid into the
	/// freed slot.
	/// </summary>
	private void Func_Draw()
	{
		if (this.mSplashList != null && this.mSplashList.Count > 0)
		{
			for (int i = 0; i < this.mSplashList.Count; i++)
			{
				SPEffectOneSplash spEffectOneSplash = this.mSplashList[i];
				if (spEffectOneSplash.IsDestoryed)
				{
					this.mSplashList.RemoveAt(i);
					i--;
				}
				else
				{
					spEffectOneSplash.update();
				}
			}
		}
	}

	/// <summary>
	/// Clearing the list means entry methods that add splashes must not run after Destroy.
	/// </summary>
	public void Destroy()
	{
		if (this.mSplashList != null && this.mSplashList.Count > 0)
		{
			for (int i = 0; i < this.mSplashList.Count; i++)
			{
				this.mSplashList[i].ForseDestroy();
			}
		}
		this.mSplashList = null;
		this.mIsDestroy = true;
	}

	private const float cBGSpeed = 0.3f;

	private const int cScrNum = 11;

	private StateFuncs mStateFunc;

	private float mInterval;

	private int mIntervalFrame_I;

	private int mIntervalFrame_E;

	private int mMaxCount;

	private int mNumLoop;

	private short mFlipStat;

	private bool mIsDestroy;

	private SPMonsterIterator mMonsterIterator;

	private float mZOffset = 30f;

	private SoundManager.eSELabel mSeLabel = SoundManager.eSELabel.BG_city_ambiL;

	private SPEffectOneSplash.eEffType mPartnerType;

	private SPEffUsefulSplashEnm.eSplashType mSplashType = SPEffUsefulSplashEnm.eSplashType.COMPLEX;

	private float mLightBoolIntervalTime;

	private int mNoizeCount;

	private int mLightBallCount;

	private int mLoopCount;

	private bool mNowPatnerSplash;

	private float mSpeedPoint;

	private List<SPEffectOneSplash> mSplashList;

	private bool mHFlip;

	private bool mVFlip;

	public enum SplashType
	{
		SPLASH_ENM,
		SPLASH_RND
	}

	public enum eSplashType
	{
		UNIFORM,
		COMPLEX
	}
}
