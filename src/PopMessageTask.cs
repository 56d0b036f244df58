using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A word that pops up on the field (a miss, a guard): one sprite from the battle's pool, rising
/// for a while, then back to the pool.
/// </summary>
public class PopMessageTask : TaskBase
{
	//-Enum-------------------------------------------------------------------------------------
	/// <summary>The word: its animation is cMessageAnim + type.</summary>
	public enum eType
	{
		MISS,
		GUARD,
		RESIST,
	}

	//-Const------------------------------------------------------------------------------------
	private const int cMessageAnim = 50;
	private const float cRiseSpeed = 1.0f;
	private const int cRiseFrame = 20;
	private const int cLifeFrame = 40;

	//-Member-----------------------------------------------------------------------------------
	private List<AnimSprite> mSpriteList = new List<AnimSprite>();
	private Vector2 mPosition;

	public PopMessageTask(AnimSprite inSprite, eType inType, Vector2 inScreenPosition, float inZOffset) : base("PopMessageTask")
	{
		inSprite.PlayAnimation(cMessageAnim + (int)inType, true);
		inSprite.SetShow(true);
		mSpriteList.Add(inSprite);
		mPosition = inScreenPosition - new Vector2(0.0f, inZOffset);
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
		if (PopNumberTask.UpdatePop(State.Count, mSpriteList, ref mPosition, BattleCommonUI.GetBattleCommonUI, cRiseFrame, cRiseSpeed, cLifeFrame))
		{
			RemoveTask();
		}
	}
}
