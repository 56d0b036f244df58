using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The technical EXP just won: "EXP" and its number low on the right of the screen, rising for a
/// while, then back to the battle's pool.
/// </summary>
public class PopTechnicalExpTask : TaskBase
{
	//-Const------------------------------------------------------------------------------------
	private const int cLabelAnim = 70;
	private const int cNumberAnim = 80;
	private static readonly Vector2 cPosition = new Vector2(840.0f, 560.0f);
	private const float cRiseSpeed = 0.5f;
	private const int cRiseFrame = 40;
	private const int cLifeFrame = 60;

	//-Member-----------------------------------------------------------------------------------
	private BattleCommonUI mUI;
	private List<AnimSprite> mSpriteList;
	private Vector2 mPosition = cPosition;

	public PopTechnicalExpTask(BattleCommonUI inUI, int inTechnicalValue) : base("PopTechnicalExpTask")
	{
		mUI = inUI;
		mSpriteList = PopNumberTask.BorrowDigits(inUI, inTechnicalValue, cNumberAnim, 1.0f);
		AnimSprite label = inUI.BorrowSprite();
		label.PlayAnimation(cLabelAnim, true);
		label.SetShow(true);
		mSpriteList.Insert(0, label);
		State.Add(new StateFuncs.StateFuncBase("Pop", Func_Pop));
		State.SetState("Pop");
		PopNumberTask.PlaceSprites(mSpriteList, mPosition);
	}

	//-Method-----------------------------------------------------------------------------------
	public override void UpdateTask()
	{
		State.Update();
	}

	private void Func_Pop()
	{
		if (PopNumberTask.UpdatePop(State.Count, mSpriteList, ref mPosition, mUI, cRiseFrame, cRiseSpeed, cLifeFrame))
		{
			RemoveTask();
		}
	}
}
