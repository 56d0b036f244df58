using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The status ailment an object has just been given, shown over its head while it lasts (at most
/// cLifeFrame frames): one sprite from the battle's pool, its animation cAilmentsAnim + ailment.
/// </summary>
public class PopStatusAilmentsTask : TaskBase
{
	//-Const------------------------------------------------------------------------------------
	private const int cAilmentsAnim = 60;
	private const int cLifeFrame = 60;

	//-Member-----------------------------------------------------------------------------------
	private List<AnimSprite> mSpriteList = new List<AnimSprite>();
	private BattleObject mTarget;

	public PopStatusAilmentsTask(AnimSprite inSprite, BattleObject inTarget) : base("PopStatusAilmentsTask")
	{
		mTarget = inTarget;
		inSprite.PlayAnimation(cAilmentsAnim + (int)inTarget.AilmentsStatus, true);
		inSprite.SetShow(true);
		mSpriteList.Add(inSprite);
		State.Add(new StateFuncs.StateFuncBase("Pop", Func_Pop));
		State.SetState("Pop");
		Place();
	}

	//-Method-----------------------------------------------------------------------------------
	private void Place()
	{
		PopNumberTask.PlaceSprites(mSpriteList, mTarget.DrawPosition + mTarget.MarkOffset);
	}

	public override void UpdateTask()
	{
		State.Update();
	}

	private void Func_Pop()
	{
		Place();
		if (State.Count >= cLifeFrame || mTarget.AilmentsStatus == BattleObject.eAilmentsType.None || mTarget.IsDead)
		{
			PopNumberTask.ReturnSprites(BattleCommonUI.GetBattleCommonUI, mSpriteList);
			RemoveTask();
		}
	}
}
