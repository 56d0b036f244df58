/*
 * Chooses and plays field background music and a looping ambient crowd sound. Music is picked at
 * random from a per-chapter table, avoiding the track recorded in FieldParam.BgmOld, except on
 * maps 39 to 43, which get fixed handling. FLDSOUND_RestartBGM keeps a track that has played for
 * up to 200 seconds instead of replacing it. The ambient label depends on the scaled NPC count and
 * the current map, and the last label and its SoundObject are cached in static fields so playback
 * changes only when the label does.
 */
using UnityEngine;

public class FieldSound
{
	#region シナリオ進行状況ごとのBGM
	private static readonly int[] _fld_bgm_shiki_01 = new int[]{
		39, 38 };

	private static readonly int[] _fld_bgm_shiki_02 = new int[]{
		39, 38 };

	private static readonly int[] _fld_bgm_shiki_03 = new int[]{
		39, 38, 46 };

	private static readonly int[] _fld_bgm_shiki_04 = new int[]{
		38, 46 };

	private static readonly int[] _fld_bgm_shiki_05 = new int[]{
		39, 46, 2 };

	private static readonly int[] _fld_bgm_shiki_06 = new int[]{
		38, 46, 2 };

	private static readonly int[] _fld_bgm_shiki_07 = new int[]{
		46, 2, 23 };

	private static readonly int[] _fld_bgm_joshua_01 = new int[]{
		41, 42 };

	private static readonly int[] _fld_bgm_joshua_02 = new int[]{
		42, 45 };

	private static readonly int[] _fld_bgm_joshua_03 = new int[]{
		41, 42, 45 };

	private static readonly int[] _fld_bgm_joshua_04 = new int[]{
		45, 49, 9, 57 };

	private static readonly int[] _fld_bgm_joshua_05 = new int[]{
		45, 49, 26, 58 };

	private static readonly int[] _fld_bgm_joshua_06 = new int[]{
		45, 49, 57 };

	private static readonly int[] _fld_bgm_joshua_07 = new int[]{
		45, 49, 40, 26 };

	private static readonly int[] _fld_bgm_beat_01 = new int[]{
		11, 44 };

	private static readonly int[] _fld_bgm_beat_02 = new int[]{
		11, 44, 28 };

	private static readonly int[] _fld_bgm_beat_03 = new int[]{
		23, 11, 44, 28 };

	private static readonly int[] _fld_bgm_beat_04 = new int[]{
		11, 44, 28 };

	private static readonly int[] _fld_bgm_beat_05 = new int[]{
		47, 43, 51, 26, 9, 57 };

	private static readonly int[] _fld_bgm_beat_06 = new int[]{
		40, 47, 43, 26, 57, 58 };

	private static readonly int[] _fld_bgm_beat_07 = new int[]{
		40, 47, 43, 21, 51, 9, 58 };

	private static readonly int[] _fld_bgm_beat_08 = new int[] {
		39, 38, 46, 2, 23, 41, 42, 45, 49, 40, 11, 44, 28, 47, 43, 21, 51, 26, 9, 57, 58};
	#endregion


	#region BGMテーブルの配列
	/// <summary>
	/// Indexed by chapter ID, which wraps after 21. Each inner table holds distinct values cast to
	/// SoundManager.eBGMLabel and has at least two entries, so the random picker can always find a
	/// track other than BgmOld.
	/// </summary>
	private static readonly int[][] _fld_bgm = new int[][]{
		_fld_bgm_shiki_01,					/* 0  */
		_fld_bgm_shiki_02,					/* 1  */
		_fld_bgm_shiki_03,					/* 2  */
		_fld_bgm_shiki_04,					/* 3  */
		_fld_bgm_shiki_05,					/* 4  */
		_fld_bgm_shiki_06,					/* 5  */
		_fld_bgm_shiki_07,					/* 6  */
		_fld_bgm_joshua_01,					/* 7  */
		_fld_bgm_joshua_02,					/* 8  */
		_fld_bgm_joshua_03,					/* 9  */
		_fld_bgm_joshua_04,					/* 10 */
		_fld_bgm_joshua_05,					/* 11 */
		_fld_bgm_joshua_06,					/* 12 */
		_fld_bgm_joshua_07,					/* 13 */
		_fld_bgm_beat_01,					/* 14 */
		_fld_bgm_beat_02,					/* 15 */
		_fld_bgm_beat_03,					/* 16 */
		_fld_bgm_beat_04,					/* 17 */
		_fld_bgm_beat_05,					/* 18 */
		_fld_bgm_beat_06,					/* 19 */
		_fld_bgm_beat_07,					/* 20 */
		_fld_bgm_beat_08,					/* 21 */
	};
	#endregion

	/// <summary>
	/// SE_Max doubles as "no ambient sound"; together with EnvironmentSoundObj this records what is
	/// playing now.
	/// </summary>
	static SoundManager.eSELabel		EnvironmentSoundNum = SoundManager.eSELabel.SE_Max;
	static SoundObject					EnvironmentSoundObj = null;

	public static SoundManager.eSELabel S_GetEnvironmentSound( int inNpcNum )
	{
		SoundManager.eSELabel result;
		int per = FieldHumanGrpMgr.Fld_InitNpc_GetNotScanRatio();

		// 通行人の数を、削らない確率分割る
		inNpcNum -= inNpcNum * per / 100;

		// With per 30, 50 NPCs lose 50*30/100 = 15 in integer arithmetic, leaving 35, which falls
		// in the BG_city_ambiM band; fewer than 5 means no ambient sound, and the map checks below
		// override the count-based choice.
		if( inNpcNum < 5 )
			result = SoundManager.eSELabel.SE_Max;
		else if( inNpcNum < 20 )
			result = SoundManager.eSELabel.BG_city_ambiS;
		else if( inNpcNum < 40 )
			result = SoundManager.eSELabel.BG_city_ambiM;
		else
			result = SoundManager.eSELabel.BG_city_ambiL;

		// 地下室、車窓の SE設定
		if( Global.GetFieldParam().FldMap == 15 || Global.GetFieldParam().FldMap == 18 )
			result = SoundManager.eSELabel.BG_city_train;
		else if( Global.GetFieldParam().FldMap == 41 )
			result = SoundManager.eSELabel.BG_city_water_room;

		return result;
	}

	public static void FLDSOUND_PlayEnvironmentSound( int inNpcNum )
	{
		SoundManager.eSELabel sound = S_GetEnvironmentSound( inNpcNum );

		// Only a change of label touches playback, so calling this every frame with a steady count
		// leaves the current loop running. Any held object is stopped before a new one starts, so
		// two ambient loops do not overlap.
		if( EnvironmentSoundNum != sound )
		{
			if( sound == SoundManager.eSELabel.SE_Max )
			{
				if( EnvironmentSoundObj != null )
				{
					EnvironmentSoundObj.Stop();
					EnvironmentSoundObj = null;
				}
			}
			else
			{
				if( EnvironmentSoundObj != null )
				{
					EnvironmentSoundObj.Stop();
					EnvironmentSoundObj = null;
				}

				EnvironmentSoundObj = SoundManager.PlaySE( sound );
			}
			EnvironmentSoundNum = sound;
		}
	}

	public static void FLDSOUND_StopEnvironmentSound()
	{
		// Stops the object only when a label is cached, whereas FLDSOUND_ResetEnvrironmentSound
		// stops any held object; both leave the cache at SE_Max so the next play call starts
		// fresh.
		if( EnvironmentSoundNum != SoundManager.eSELabel.SE_Max )
		{
			if( EnvironmentSoundObj != null )
			{
				EnvironmentSoundObj.Stop();
				EnvironmentSoundObj = null;
			}
		}
		EnvironmentSoundNum = SoundManager.eSELabel.SE_Max;
	}

	public static void FLDSOUND_ResetEnvrironmentSound()
	{
		if( EnvironmentSoundObj != null )
		{
			EnvironmentSoundObj.Stop();
			EnvironmentSoundObj = null;
		}
		EnvironmentSoundNum = SoundManager.eSELabel.SE_Max;
	}

	public static bool S_canBgmPlay()
	{
		if( Global.GetFieldParam().FldMap == 43 )
			return false;

		return true;
	}

	public static void FLDSOUND_RestartBGM( int inBgm = -1 )
	{
		// Play time is read before any check so that S_isRetuen can see how long the current track
		// has run.
		float time = SoundManager.GetPlayBGMTime();

		if( ! S_canBgmPlay() )
		{
			SoundManager.StopBGM( 0.2f );
			Global.GetFieldParam().BgmOld = -1;
			return;
		}

		if( S_isRetuen( time ) )
		{
			return;
		}

		FLDSOUND_StartBGM( inBgm );
	}

	public static void FLDSOUND_StartBGM( int inBgm = -1 )
	{
		if( ! S_canBgmPlay() )
		{
			return;
		}

		// シナリオ進行状況で、使用するBGMのテーブル番号を決定
		int iScenarioFlag = (int)PlayerParam.GetPlayerParam.ChapterID;
		// Chapters from 22 on reuse the tables from the start: chapter 25 uses table 3.
		if( iScenarioFlag >= 22 )
			iScenarioFlag %= 22;

		int[] BgmSet = _fld_bgm[ iScenarioFlag ];

		int sel = -1;

		// -1 means pick automatically; any other value is played as a BGM label and recorded in
		// BgmOld.
		if( inBgm == -1 )
		{
			if( Global.GetFieldParam().FldMap == 39 )
			{
				SoundManager.PlayBGM( SoundManager.eBGMLabel.Bz03_R );
				Global.GetFieldParam().BgmOld = 21;
			}
			else if( Global.GetFieldParam().FldMap == 40 )
			{
				SoundManager.PlayBGM( SoundManager.eBGMLabel.Bz03_R );
				Global.GetFieldParam().BgmOld = 21;
			}
			else if( Global.GetFieldParam().FldMap == 41 )
			{
				SoundManager.PlayBGM( SoundManager.eBGMLabel.B01 );
				Global.GetFieldParam().BgmOld = 0;
			}
			else if( Global.GetFieldParam().FldMap == 42 )
			{
				SoundManager.PlayBGM( SoundManager.eBGMLabel.Bz03_R );
				Global.GetFieldParam().BgmOld = 21;
			}
			else if( Global.GetFieldParam().FldMap == 43 )
			{
				SoundManager.StopBGM( 0f );
				Global.GetFieldParam().BgmOld = -1;
			}
			else
			{
				// BGMテーブルからランダムにBGMをセット
				while( true )
				{
					// Rerolls until the pick differs from BgmOld, so the same track is not chosen
					// twice in a row; with table 0 and BgmOld 39, only index 1 (38) is accepted.
					int num = Random.Range( 0, BgmSet.Length );

					if( BgmSet[ num ] != Global.GetFieldParam().BgmOld )
					{
						sel = num;
						break;
					}
				}

				SoundManager.PlayBGM( (SoundManager.eBGMLabel)BgmSet[ sel ] );
				Global.GetFieldParam().BgmOld = BgmSet[ sel ];
			}
		}
		else
		{
			SoundManager.PlayBGM( (SoundManager.eBGMLabel)inBgm );
			Global.GetFieldParam().BgmOld = inBgm;
		}
	}

	public static bool S_isRetuen( float inPlayTime )
	{
		// Maps 39 to 43 always restart. Elsewhere, a time above 200 seconds or of 0 or less also
		// restarts, so only a time in (0, 200] keeps the track.
		if( Global.GetFieldParam().FldMap >= 39
		 && Global.GetFieldParam().FldMap <= 43 )
			return false;

		if( inPlayTime > 200f )
			return false;

		if( inPlayTime > 0f )
			return true;

		return false;
	}

	public static void FLDSOUND_Req_EventBGM( int inBgm )
	{
		if( inBgm == BGM_FLD_RAND )
		{
			FLDSOUND_StartBGM();
		}
		else
		{
			SoundObject cur = SoundManager.GetSoundManager().CurrentBGM;

			// A request for the track already playing does not restart it; BGM_FLD_RAND (60) sends
			// the request to the random picker instead.
			if( cur == null || cur.SoundInfo.SoundID != inBgm )
			{
				SoundManager.PlayBGM( (SoundManager.eBGMLabel)inBgm );
				Global.GetFieldParam().BgmOld = inBgm;
			}
		}
	}

	public const int BGM_FLD_RAND = 60;
	public static void FLDSOUND_train( Vector2 inMapPos )
	{
	}
}
