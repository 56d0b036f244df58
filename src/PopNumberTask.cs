using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A number that pops up over an object (damage, recovery): one digit sprite from the battle's
/// pool each, rising for a while, then back to the pool.
/// </summary>
public class PopNumberTask : TaskBase
{
	//-Enum-------------------------------------------------------------------------------------
	/// <summary>The colour: the digits' animations are cNumberAnim + colour * 10 + digit.</summary>
	public enum eColor
	{
		White,
		Red,
		Green,
		Yellow,
	}

	/// <summary>How the hit went in: a weak point or a resisted hit shows its mark.</summary>
	public enum eAttribute
	{
		Normal,
		Weak,
		Resist,
	}

	//-Const------------------------------------------------------------------------------------
	private const int cNumberAnim = 0;
	private const int cAttributeAnim = 40;
	public const float cDigitWidth = 20.0f;
	public const float cPopPriority = 20.0f;
	private const float cRiseSpeed = 1.0f;
	private const int cRiseFrame = 30;
	private const int cLifeFrame = 45;

	//-Member-----------------------------------------------------------------------------------
	private BattleCommonUI mUI;
	private List<AnimSprite> mSpriteList = new List<AnimSprite>();
	private Vector2 mPosition;

	public PopNumberTask(BattleCommonUI inUI, int inNumber, Vector2 inScreenPosition, float inZOffset, Vector2 inMarkOffset, eColor inColor, eAttribute inAttribute, float inScale)
		: base("PopNumberTask")
	{
		mUI = inUI;
		mPosition = inScreenPosition + inMarkOffset - new Vector2(0.0f, inZOffset);
		mSpriteList = BorrowDigits(inUI, inNumber, cNumberAnim + (int)inColor * 10, inScale);
		if (inAttribute != eAttribute.Normal)
		{
			AnimSprite mark = inUI.BorrowSprite();
			mark.PlayAnimation(cAttributeAnim + (int)inAttribute, true);
			mark.SetShow(true);
			mSpriteList.Add(mark);
		}
		State.Add(new StateFuncs.StateFuncBase("Pop", Func_Pop));
		State.SetState("Pop");
		PlaceSprites(mSpriteList, mPosition);
	}

	//-Method-----------------------------------------------------------------------------------
	/// <summary>
	/// The player's HP coming back: a green number over the player.
	/// </summary>
	public static void EntryPlayerRecovery(BattlePlayer inPlayer, int inValue)
	{
		BattleCommonUI.GetBattleCommonUI.EntryPopNumber(inPlayer, inValue, eColor.Green, eAttribute.Normal, 1.0f);
	}

	/// <summary>
	/// Digit sprites of a number from the pool, shown, playing baseAnim + digit.
	/// </summary>
	public static List<AnimSprite> BorrowDigits(BattleCommonUI inUI, int inNumber, int inBaseAnim, float inScale)
	{
		List<AnimSprite> list = new List<AnimSprite>();
		foreach (char c in inNumber.ToString())
		{
			AnimSprite sprite = inUI.BorrowSprite();
			sprite.Sprite.transform.localScale = sprite.Sprite.transform.localScale * inScale;
			sprite.PlayAnimation(inBaseAnim + (c - '0'), true);
			sprite.SetShow(true);
			list.Add(sprite);
		}
		return list;
	}

	/// <summary>
	/// The sprites side by side, centred on a point of the screen.
	/// </summary>
	public static void PlaceSprites(List<AnimSprite> inList, Vector2 inPosition)
	{
		float left = inPosition.x - cDigitWidth * (inList.Count - 1) / 2.0f;
		for (int i = 0; i < inList.Count; i++)
		{
			Vector2 pos = new Vector2(left + cDigitWidth * i, inPosition.y) - BattleCamera.GetBattleCamera.CameraOffset;
			inList[i].Position = CalcCamera.ScreenToGlobal(pos, cPopPriority);
		}
	}

	public static void ReturnSprites(BattleCommonUI inUI, List<AnimSprite> inList)
	{
		foreach (AnimSprite sprite in inList)
		{
			inUI.ReturnSprite(sprite);
		}
		inList.Clear();
	}

	/// <summary>
	/// A pop's frame: its sprites rise for inRiseFrame frames, then at inLifeFrame go back to the
	/// pool; true once they have.
	/// </summary>
	public static bool UpdatePop(int inCount, List<AnimSprite> inList, ref Vector2 ioPosition, BattleCommonUI inUI, int inRiseFrame, float inRiseSpeed, int inLifeFrame)
	{
		if (inCount < inRiseFrame)
		{
			ioPosition.y -= inRiseSpeed;
			PlaceSprites(inList, ioPosition);
		}
		if (inCount >= inLifeFrame)
		{
			ReturnSprites(inUI, inList);
			return true;
		}
		return false;
	}

	public override void UpdateTask()
	{
		State.Update();
	}

	private void Func_Pop()
	{
		if (UpdatePop(State.Count, mSpriteList, ref mPosition, mUI, cRiseFrame, cRiseSpeed, cLifeFrame))
		{
			RemoveTask();
		}
	}
}
