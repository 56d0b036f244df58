using UnityEngine;

/// <summary>
/// An effect put on the player (the heal sparkle): its sprite plays once on the player, following
/// the player from inStart to inEnd seconds after it starts and staying where it is after that, so
/// a small move of the player does not carry it. A task of the battle's BattleTaskManager while
/// it plays.
/// </summary>
public class AttachEffect : TaskBase
{
	//-Member-----------------------------------------------------------------------------------
	private AnimSprite mSprite;
	private BattlePlayer mPlayer;
	private float mStart;
	private float mEnd;
	private float mTime;

	public AttachEffect(SpritePrefab.PrefabInfo inPrefabInfo) : base("AttachEffect")
	{
		mSprite = new AnimSprite(inPrefabInfo.CreateSprite(Vector2.zero));
		mSprite.Hide(true);
		mSprite.SetActive(false);
	}

	//-Method-----------------------------------------------------------------------------------
	public static void EntryAttachEffect(BattlePlayer inPlayer, AttachEffect inEffect, float inStart, float inEnd)
	{
		inEffect.mPlayer = inPlayer;
		inEffect.mStart = inStart;
		inEffect.mEnd = inEnd;
		inEffect.mTime = 0.0f;
		inEffect.mSprite.SetActive(true);
		inEffect.mSprite.SetShow(true);
		inEffect.mSprite.PlayAnimation(0, true);
		inEffect.UpdatePosition();
		if (!inEffect.IsAddTaskManager)
		{
			BattleManager.GetBattleManager.BattleTaskManager.AddTask(inEffect);
		}
	}

	public override void UpdateTask()
	{
		if (!mSprite.IsAnimating())
		{
			RemoveTask();
			return;
		}
		mTime += Time.deltaTime;
		if (mTime >= mStart && mTime <= mEnd)
		{
			UpdatePosition();
		}
	}

	public override void DoFinishTask()
	{
		mSprite.Hide(true);
		mSprite.SetActive(false);
	}

	private void UpdatePosition()
	{
		Vector2 pos = mPlayer.DrawPosition - BattleCamera.GetBattleCamera.CameraOffset;
		mSprite.Position = CalcCamera.ScreenToGlobal(pos, mPlayer.Priority - 0.0005f);
	}

	public void ReleaseTexture()
	{
		mSprite.DeleteSprite();
		mSprite = null;
	}
}
