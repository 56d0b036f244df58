using UnityEngine;

/// <summary>
/// Helpers of the battle: what a defeated enemy gives, and the microphone.
/// </summary>
public static class BattleUtility
{
	//-Const------------------------------------------------------------------------------------
	/// <summary>The drop rates are in hundredths of a percent.</summary>
	private const int cDropRateMax = 10000;
	/// <summary>A blow into the microphone: the level of the latest samples.</summary>
	private const float cMicLevel = 0.5f;
	private const int cMicSamples = 256;
	private const int cMicFrequency = 44100;

	//-Member-----------------------------------------------------------------------------------
	private static AudioClip sMicClip;
	/// <summary>The sprites that a time stop holds.</summary>
	private static System.Collections.Generic.List<PackedSprite> sTimeStopSpriteList = new System.Collections.Generic.List<PackedSprite>();
	/// <summary>The bosses on the shared boss gauge.</summary>
	private static System.Collections.Generic.List<BattleMonster> sBossList = new System.Collections.Generic.List<BattleMonster>();

	public static System.Collections.Generic.List<BattleMonster> BossList
	{
		get { return sBossList; }
	}

	//-Method-----------------------------------------------------------------------------------
	/// <summary>
	/// A defeated enemy's EXP and BP go to the battle's result with the first of its drops that
	/// comes up, and its EXP pops up.
	/// </summary>
	public static void GainDeadEnemy(BattleMonster inMonster)
	{
		ResultShare.ResultTemporaryBattle result = BattleManager.GetBattleManager.Result;
		result.ResultExp += inMonster.Exp;
		result.ResultTotalBP += inMonster.BP;
		for (int i = 0; i < BattleMonster.cDropMax; i++)
		{
			if (Random.Range(0, cDropRateMax) < inMonster.DropRate[i])
			{
				result.ResultItem.Add(inMonster.DropItem[i]);
				break;
			}
		}
		BattleCommonUI.GetBattleCommonUI.EntryTechnicalExp(inMonster.Exp);
	}

	public static void AddTimeStopSprite(PackedSprite inSprite)
	{
		sTimeStopSpriteList.Add(inSprite);
	}

	public static void RemoveTimeStopSprite(PackedSprite inSprite)
	{
		sTimeStopSpriteList.Remove(inSprite);
	}

	/// <summary>
	/// A battle sound at a point of the world; none while the game is over.
	/// </summary>
	public static void BattlePlaySE3D(SoundManager.eSELabel inLabel, Vector3 inPosition)
	{
		if (!BattleManager.GetBattleManager.IsFlag(BattleManager.eFlag.ACTIVE_GAMEOVER))
		{
			SoundManager.PlaySE3D(inLabel, inPosition);
		}
	}

	/// <summary>
	/// A boss goes on the shared boss gauge (once).
	/// </summary>
	public static void AddBossList(BattleMonster inMonster)
	{
		if (!sBossList.Contains(inMonster))
		{
			sBossList.Add(inMonster);
		}
	}

	/// <summary>
	/// A boss is defeated: off the gauge; the last one off ends the boss battle.
	/// </summary>
	public static void DefeatBossList(BattleMonster inMonster)
	{
		sBossList.Remove(inMonster);
		if (sBossList.Count == 0)
		{
			BattleParam.GetBattleParam.IsBossBattle = false;
		}
	}

	/// <summary>
	/// The player blows into the microphone: the latest samples are loud. The microphone records
	/// from the first call on.
	/// </summary>
	public static bool GetIsMicInput()
	{
		if (sMicClip == null || !Microphone.IsRecording(null))
		{
			sMicClip = Microphone.Start(null, true, 1, cMicFrequency);
		}
		float[] samples = new float[cMicSamples];
		int position = Microphone.GetPosition(null) - cMicSamples;
		sMicClip.GetData(samples, position < 0 ? 0 : position);
		float level = 0.0f;
		foreach (float sample in samples)
		{
			level = Mathf.Max(level, Mathf.Abs(sample));
		}
		return level >= cMicLevel;
	}
}
