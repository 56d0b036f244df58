using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Recognises the player drawing a circle: from its start it follows the touch; a stroke let go
/// as a circle (BattleTouch's CIRCLE) succeeds with the centre of the points drawn, a stroke let
/// go otherwise fails, and one drawn longer than the time limit runs out.
/// </summary>
public class BattleCircleCheck
{
	//-Enum-------------------------------------------------------------------------------------
	public enum eResult
	{
		Success,
		Failed,
		TimeUp,
		Check,
	}

	//-Class------------------------------------------------------------------------------------
	/// <summary>
	/// One check, a task of the battle's PsychicsTaskManager from ProcessStart to ProcessEnd.
	/// </summary>
	public class CircleCheck : TaskBase
	{
		/// <summary>Seconds a circle may take.</summary>
		private const float cTimeLimit = 3.0f;
		private List<Vector2> mPointList = new List<Vector2>();
		private float mTime;

		public CircleCheck() : base("CircleCheck")
		{
			Result = eResult.Check;
		}

		public eResult Result { get; private set; }
		public Vector2 CenterPosition { get; private set; }

		public void ProcessStart()
		{
			Result = eResult.Check;
			mPointList.Clear();
			mTime = 0.0f;
			if (!IsAddTaskManager)
			{
				BattleManager.GetBattleManager.PsychicsTaskManager.AddTask(this);
			}
		}

		public void ProcessEnd()
		{
			RemoveTask();
		}

		public void ReleaseTexture()
		{
			mPointList.Clear();
		}

		public override void UpdateTask()
		{
			if (Result != eResult.Check)
			{
				return;
			}
			BattleTouch touch = BattlePlayer.GetBattlePlayer.BattleTouch;
			mTime += Time.deltaTime;
			if (touch.IsTouch || touch.TouchCommand != BattleTouch.eTouchCommand.NONE)
			{
				mPointList.Add(touch.TouchToScreenPos);
			}
			if (touch.TouchCommand == BattleTouch.eTouchCommand.CIRCLE)
			{
				Vector2 center = Vector2.zero;
				foreach (Vector2 pos in mPointList)
				{
					center += pos;
				}
				CenterPosition = center / mPointList.Count;
				Result = eResult.Success;
			}
			else if (!touch.IsTouch)
			{
				Result = eResult.Failed;
			}
			else if (mTime >= cTimeLimit)
			{
				Result = eResult.TimeUp;
			}
		}
	}
}
