/*
 * Holds special-battle state in one shared static instance: a noise status, an on-screen test
 * against the battle camera's draw rectangle, and timed voice playback. resetVoiceState sets the
 * partner and two delay thresholds and clears the played flags. PlayVoiceUpdate, called each
 * frame, then plays the Neku line once after the first threshold and the partner line once after
 * the second. Partner levels arrive 1-based and become 0-based table indexes.
 */
using UnityEngine;

public class SPBattleFeatSub
{
	/// <summary>
	/// The constructor is private, so the static instance is the only one.
	/// </summary>
	private SPBattleFeatSub()
	{
		this.s_spcl_noise_stat = SPBattleFeatSub.BTLSPCL_NOISE_STAT.BTLSPL_NOISE_UNKNOWN;
	}

	public static SPBattleFeatSub getInstance()
	{
		return SPBattleFeatSub.instance;
	}

	public void SetSpclNoiseStat(SPBattleFeatSub.BTLSPCL_NOISE_STAT stat)
	{
		this.s_spcl_noise_stat = stat;
	}

	public SPBattleFeatSub.BTLSPCL_NOISE_STAT GetSpclNoiseStat()
	{
		return this.s_spcl_noise_stat;
	}

	/// <summary>
	/// Edges count as inside: a position exactly on xMin or yMax returns true.
	/// </summary>
	public bool IsInScreen(BattleObject btlObj)
	{
		bool result = true;
		Rect cameraDrawRect = BattleCamera.GetBattleCamera.CameraDrawRect;
		if (btlObj.ScreenPosition.x < cameraDrawRect.xMin)
		{
			result = false;
		}
		if (btlObj.ScreenPosition.x > cameraDrawRect.xMax)
		{
			result = false;
		}
		if (btlObj.ScreenPosition.y < cameraDrawRect.yMin)
		{
			result = false;
		}
		if (btlObj.ScreenPosition.y > cameraDrawRect.yMax)
		{
			result = false;
		}
		return result;
	}

	public void resetVoiceState(SpecialBattleManager.ePartnerType type, int level)
	{
		this.mPartnerLv = level;
		this.mPartnerType = type;
		this.mNekuVoice = false;
		this.mPartnerVoice = false;
		this.cntVoice = 0f;
		// Delays in seconds: YASHIRO gets 0.5 and 1.2. JOSHUA gets 0.0 and 0.7, with the partner
		// delay raised to 1.53 at level 1. Every other type gets 0.0 and 0.7.
		if (type == SpecialBattleManager.ePartnerType.YASHIRO)
		{
			this.mCntVoiceUg = this.CNT_VOICE_UG;
			this.mCntVoidRg = this.CNT_VOICE_RG;
		}
		else if (type == SpecialBattleManager.ePartnerType.JOSHUA)
		{
			this.mCntVoiceUg = this.CNT_VOICE_UG - 0.5f;
			this.mCntVoidRg = this.CNT_VOICE_RG - 0.5f;
			if (this.mPartnerLv == 1)
			{
				this.mCntVoidRg = this.CNT_VOICE_RG + 0.33333334f;
			}
		}
		else
		{
			this.mCntVoiceUg = this.CNT_VOICE_UG - 0.5f;
			this.mCntVoidRg = this.CNT_VOICE_RG - 0.5f;
		}
	}

	public void PlayVoiceUpdate()
	{
		this.cntVoice += Time.deltaTime;
		// Because cntVoice starts at 0 and the comparison is strict, a 0.0 delay fires on the
		// first update with a positive deltaTime.
		if (this.cntVoice > this.mCntVoiceUg && !this.mNekuVoice)
		{
			this.PlaySE_Spcl_Neku(this.mPartnerType, this.mPartnerLv - 1);
			this.mNekuVoice = true;
		}
		if (this.cntVoice > this.mCntVoidRg && !this.mPartnerVoice)
		{
			this.Play_SE_Spcl_Part(this.mPartnerType, this.mPartnerLv - 1);
			this.mPartnerVoice = true;
		}
	}

	/// <summary>
	/// Table partners index a three-entry array, so lv must be 0 to 2 or the lookup throws. YASHIRO
	/// ignores lv, and types outside the switch play nothing. Play_SE_Spcl_Part follows the same
	/// rules.
	/// </summary>
	public void PlaySE_Spcl_Neku(SpecialBattleManager.ePartnerType chara, int lv)
	{
		switch (chara)
		{
		case SpecialBattleManager.ePartnerType.SHIKI:
		{
			int[] array = new int[]
			{
				108,
				109,
				110
			};
			SoundManager.PlayStream((SoundManager.eStreamLabel)array[lv]);
			break;
		}
		case SpecialBattleManager.ePartnerType.JOSHUA:
		{
			int[] array = new int[]
			{
				175,
				176,
				41
			};
			SoundManager.PlayStream((SoundManager.eStreamLabel)array[lv]);
			break;
		}
		case SpecialBattleManager.ePartnerType.BEAT:
		{
			int[] array = new int[]
			{
				238,
				239,
				44
			};
			SoundManager.PlayStream((SoundManager.eStreamLabel)array[lv]);
			break;
		}
		case SpecialBattleManager.ePartnerType.YASHIRO:
			SoundManager.PlayStream(SoundManager.eStreamLabel.STRM_yashiro_b_btl_atcM04);
			break;
		}
	}

	public void Play_SE_Spcl_Part(SpecialBattleManager.ePartnerType chara, int lv)
	{
		switch (chara)
		{
		case SpecialBattleManager.ePartnerType.SHIKI:
		{
			int[] array = new int[]
			{
				36,
				37,
				38
			};
			SoundManager.PlayStream((SoundManager.eStreamLabel)array[lv]);
			break;
		}
		case SpecialBattleManager.ePartnerType.JOSHUA:
		{
			int[] array = new int[]
			{
				39,
				40,
				177
			};
			SoundManager.PlayStream((SoundManager.eStreamLabel)array[lv]);
			break;
		}
		case SpecialBattleManager.ePartnerType.BEAT:
		{
			int[] array = new int[]
			{
				42,
				43,
				240
			};
			SoundManager.PlayStream((SoundManager.eStreamLabel)array[lv]);
			break;
		}
		case SpecialBattleManager.ePartnerType.YASHIRO:
			SoundManager.PlayStream(SoundManager.eStreamLabel.STRM_kariya_b_btl_atcS04);
			break;
		}
	}

	private static SPBattleFeatSub instance = new SPBattleFeatSub();

	private const float VoiceDiff = 0.5f;

	private const float VoiceDiffJoshuaLv1 = 0.33333334f;

	private float mCntVoiceUg;

	private float mCntVoidRg;

	private float cntVoice;

	private bool mNekuVoice;

	private bool mPartnerVoice;

	/// <summary>
	/// Base delays in seconds, from which resetVoiceState derives the per-partner thresholds.
	/// </summary>
	private float CNT_VOICE_UG = 0.5f;

	private float CNT_VOICE_RG = 1.2f;

	private SPBattleFeatSub.BTLSPCL_NOISE_STAT s_spcl_noise_stat;

	private SpecialBattleManager.ePartnerType mPartnerType;

	private int mPartnerLv;

	public enum BTLSPCL_NOISE_STAT
	{
		BTLSPL_NOISE_UNKNOWN,
		BTLSPL_NOISE_IDLE,
		BTLSPL_NOISE_CATCH
	}
}
