using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The game's sounds. Sound effects and voice streams play through the engine's audio, one
/// AudioSource each; BGM plays through a BGMObject on the native streaming player, one at a time.
/// Callers use the statics; the one instance holds the playing objects under a GameObject that
/// survives scene loads.
/// </summary>
public class SoundManager
{
	/// <summary>
	/// Sound effects, by data name. Labels starting with BG_ are ambience loops that play until
	/// stopped.
	/// </summary>
	public enum eSELabel
	{
		BG_city_ambiL,
		BG_city_ambiM,
		BG_city_ambiS,
		BG_city_train,
		BG_city_water_room,
		Menu_Mexit,
		Menu_Mscratch,
		Menu_Msystem_cursor,
		Menu_Msystem_execute,
		Menu_Msystem_kinshi,
		Menu_Msystem_return,
		Menu_save,
		SE_006_appear,
		SE_006_voc_damage,
		SE_006_voc_dying,
		SE_010_appear,
		SE_010_voc_damage,
		SE_010_voc_dying,
		SE_011_appear,
		SE_011_voc_damage,
		SE_011_voc_dying,
		SE_012_appear,
		SE_012_voc_damage,
		SE_012_voc_dying,
		SE_013_appear,
		SE_013_voc_damage,
		SE_013_voc_dying,
		SE_014_appear,
		SE_014_voc_damage,
		SE_014_voc_dying,
		SE_015_appear,
		SE_015_voc_damage,
		SE_015_voc_dying,
		SE_019_appear,
		SE_019_voc_damage,
		SE_019_voc_dying,
		SE_021_appear,
		SE_021_voc_damage,
		SE_021_voc_dying,
		SE_022_voc_damage,
		SE_022_voc_dying,
		SE_023_appear,
		SE_023_voc_damage,
		SE_023_voc_dying,
		SE_024_appear,
		SE_024_voc_damage,
		SE_024_voc_dying,
		SE_026_appear,
		SE_026_voc_damage,
		SE_026_voc_dying,
		SE_044_appear,
		SE_044_voc_damage,
		SE_044_voc_dying,
		SE_B000_appear,
		SE_B001_appear,
		SE_B002_appear,
		SE_B003_appear,
		SE_B004_voc_dying,
		SE_B005_appear,
		SE_B006_appear,
		SE_B007_appear,
		SE_B008_appear,
		SE_B009_appear,
		SE_UI_flick,
		SE_UI_gageslide,
		SE_UI_icondrop,
		SE_UI_iconfit,
		SE_UI_iconset,
		SE_UI_pagechange,
		SE_UI_windowclose,
		SE_UI_windowopen,
		SE_battle_in,
		SE_battle_out,
		SE_baybadge_menu_cancel,
		SE_baybadge_menu_cursor,
		SE_baybadge_menu_execute,
		SE_bear_appear,
		SE_bear_voc_damage,
		SE_bear_voc_dying,
		SE_boy_recover_drink,
		SE_dialog_sign,
		SE_foot01,
		SE_foot02,
		SE_frog_appear,
		SE_frog_voc_damage,
		SE_frog_voc_dying,
		SE_girl_appear,
		SE_hachikou_touch,
		SE_keyword_switch,
		SE_lbat_voc_damage,
		SE_lbat_voc_dying,
		SE_mapjump_guard,
		SE_otama_jump01,
		SE_otama_jump02,
		SE_otama_redeye,
		SE_otama_rollingaround,
		SE_otama_rollingdamage,
		SE_otama_voc_dying,
		SE_psy_blackhall_hall01_01,
		SE_psy_darkseald_boot01_01,
		SE_psy_darkseald_dark01_01,
		SE_psy_firebarrier_boot01,
		SE_psy_firebarrier_fx01,
		SE_psy_fireworks01_02,
		SE_psy_fireworks01_03,
		SE_psy_fireworks01_hit,
		SE_psy_icebind01,
		SE_psy_icebind02,
		SE_psy_icebind03,
		SE_psy_objbomb01_02,
		SE_psy_objbomb01_03,
		SE_psy_objbomb01_04,
		SE_psy_piercestab_stab01_01,
		// TimeBomb plays the colour sounds as this label + 0, 1 and 2.
		SE_psy_psycobomb_bomb01_bomb01_y,
		SE_psy_psycobomb_bomb01_bomb02,
		SE_psy_psycobomb_bomb01_bomb03,
		SE_psy_psycobomb_bomb01_hit,
		SE_psy_rockbind01,
		SE_psy_rockbind02,
		SE_psy_rockbind03,
		SE_psy_swordpierce01,
		SE_psy_waterbarrier_boot01,
		SE_psy_waterbarrier_fx01,
		SE_sbat_appear02,
		SE_sbat_voc_damage,
		SE_sbat_voc_dying,
		SE_wolf_appear,
		SE_wolf_voc_damage,
		SE_wolf_voc_dying,
		SG_shinigamisan_kettei,
		SN_se_Nz_chain,
		// Not a sound: the count, used as "no sound".
		SE_Max,
	}

	/// <summary>
	/// BGM, by data name. In name order, as FieldSound's track numbers need (B01 = 0, Bz03_R = 21,
	/// the F tracks 38 to 51), then the three department BGMs, which UIDepartLayout picks as
	/// MscDepart + 0, 1 or 2. MscDepart is 60, the number FieldSound takes as "a random field track".
	/// </summary>
	public enum eBGMLabel
	{
		B01,
		B01E,
		B02,
		B02E,
		B02_R,
		B03,
		B03_R,
		B04,
		B04E_R,
		B04_R,
		B05,
		B06,
		B06_R,
		B08,
		B09,
		B10,
		B11,
		Bz01,
		Bz01_R,
		Bz02,
		Bz03,
		Bz03_R,
		Bz04,
		Bz04E,
		Bz05,
		Bz05E,
		Bz05E_R,
		Bz06,
		Bz06_R,
		Bz07,
		Bz07E,
		Bz07E_R,
		Bz08N,
		E01,
		E02,
		E04,
		E05,
		E06,
		F01,
		F02,
		F02_R,
		F03,
		F03E,
		F03E_L,
		F04,
		F04_R,
		F05,
		F06,
		F07,
		F07E,
		F07E_R,
		F08N,
		Kh01,
		Kh02,
		Kh03,
		S01,
		S02,
		S03,
		ending,
		title,
		MscDepart,
		MscDepart2,
		MscDepart3,
	}

	/// <summary>
	/// Voice streams, by data name. Other voices are played by number (cast from int); their data
	/// name is the number.
	/// </summary>
	public enum eStreamLabel
	{
		STRM_MC_01,
		STRM_biito_fld_average01,
		STRM_biito_fld_goot_L01,
		STRM_biito_fld_goot_S01,
		STRM_biito_fld_notgoot_L01,
		STRM_biito_fld_notgoot_S01,
		STRM_kariya_b_btl_atcS04,
		STRM_neku_fld_average01,
		STRM_neku_fld_goot_L01,
		STRM_neku_fld_goot_S01,
		STRM_neku_fld_notgoot_L01,
		STRM_neku_fld_notgoot_S01,
		STRM_shiki_fld_average01,
		STRM_shiki_fld_goot_L01,
		STRM_shiki_fld_goot_S01,
		STRM_shiki_fld_notgoot_L01,
		STRM_shiki_fld_notgoot_S01,
		STRM_yashiro_b_btl_atcM04,
		STRM_yoshua_fld_average01,
		STRM_yoshua_fld_goot_L01,
		STRM_yoshua_fld_goot_S01,
		STRM_yoshua_fld_notgoot_L01,
		STRM_yoshua_fld_notgoot_S01,
	}

	private const string SEFolder = "Sounds/SE/";
	private const string StreamFolder = "Sounds/Stream/";

	private static SoundManager sInstance;

	// Parent of the sound objects; it survives scene loads, so BGM goes on across screens.
	private GameObject mRoot;
	private readonly List<SoundObject> mPlaySEList = new List<SoundObject>();

	/// <summary>
	/// The BGM playing now; null once it is stopped or has finished.
	/// </summary>
	public SoundObject CurrentBGM { get; private set; }

	/// <summary>
	/// The voice streams started and not yet stopped; finished ones are skipped by GetPlaySE.
	/// </summary>
	public List<SoundObject> PlayStreamList { get; private set; }

	private SoundManager()
	{
		PlayStreamList = new List<SoundObject>();
	}

	/// <summary>
	/// The one instance; the first call sets up the native BGM player.
	/// </summary>
	public static SoundManager GetSoundManager()
	{
		if (sInstance == null)
		{
			sInstance = new SoundManager();
			BGMObject.InitBGMModule();
		}
		return sInstance;
	}

	public static SoundObject PlaySE(eSELabel inLabel)
	{
		return PlaySE(inLabel, true);
	}

	/// <summary>
	/// With inIsOverlap false, a copy of the same effect still playing is stopped first, so the
	/// effect starts again instead of sounding twice.
	/// </summary>
	public static SoundObject PlaySE(eSELabel inLabel, bool inIsOverlap)
	{
		SoundManager manager = GetSoundManager();
		if (!inIsOverlap)
		{
			SoundObject playing = manager.GetPlaySE((int)inLabel, manager.mPlaySEList);
			if (playing != null)
			{
				playing.Stop();
			}
		}
		return manager.Play(SEFolder, (int)inLabel, inLabel.ToString(), Vector3.zero, manager.mPlaySEList);
	}

	/// <summary>
	/// A sound effect placed at a point of the world.
	/// </summary>
	public static SoundObject PlaySE3D(eSELabel inLabel, Vector3 inPosition)
	{
		SoundManager manager = GetSoundManager();
		return manager.Play(SEFolder, (int)inLabel, inLabel.ToString(), inPosition, manager.mPlaySEList);
	}

	/// <summary>
	/// The effect of this label that is still playing, or null.
	/// </summary>
	public static SoundObject CheckPlaySE(eSELabel inLabel)
	{
		SoundManager manager = GetSoundManager();
		return manager.GetPlaySE((int)inLabel, manager.mPlaySEList);
	}

	public static SoundObject PlayStream(eStreamLabel inLabel)
	{
		SoundManager manager = GetSoundManager();
		return manager.Play(StreamFolder, (int)inLabel, inLabel.ToString(), Vector3.zero, manager.PlayStreamList);
	}

	public static void StopAllStream()
	{
		SoundManager manager = GetSoundManager();
		foreach (SoundObject stream in manager.PlayStreamList)
		{
			if (stream != null)
			{
				stream.Stop();
			}
		}
		manager.PlayStreamList.Clear();
	}

	/// <summary>
	/// Stops the BGM playing now and starts this one.
	/// </summary>
	public static void PlayBGM(eBGMLabel inLabel)
	{
		SoundManager manager = GetSoundManager();
		StopBGM(0.0f);
		GameObject go = manager.NewSoundObject("BGM " + inLabel, Vector3.zero);
		BGMObject bgm = go.AddComponent<BGMObject>();
		manager.CurrentBGM = bgm;
		manager.Init(bgm, (int)inLabel, inLabel.ToString());
	}

	/// <summary>
	/// Fades the BGM out over inFadeTime seconds (0: at once) and stops it; from now on no BGM
	/// counts as playing.
	/// </summary>
	public static void StopBGM(float inFadeTime)
	{
		SoundManager manager = GetSoundManager();
		if (manager.CurrentBGM != null)
		{
			manager.CurrentBGM.Stop(inFadeTime);
		}
		manager.CurrentBGM = null;
	}

	public static bool IsPlayBGM()
	{
		SoundObject bgm = GetSoundManager().CurrentBGM;
		return bgm != null && !bgm.IsEndCheckPlaying();
	}

	/// <summary>
	/// Seconds the BGM has played; 0 when none plays.
	/// </summary>
	public static float GetPlayBGMTime()
	{
		SoundObject bgm = GetSoundManager().CurrentBGM;
		return bgm == null ? 0.0f : bgm.PlayTime();
	}

	/// <summary>
	/// The sound of this label number in the list that is still playing, or null.
	/// </summary>
	public SoundObject GetPlaySE(int inID, List<SoundObject> inList)
	{
		inList.RemoveAll(sound => sound == null);
		foreach (SoundObject sound in inList)
		{
			if (sound.SoundInfo.SoundID == inID && !sound.IsEndCheckPlaying())
			{
				return sound;
			}
		}
		return null;
	}

	private SoundObject Play(string inFolder, int inID, string inName, Vector3 inPosition, List<SoundObject> inList)
	{
		GameObject go = NewSoundObject(inName, inPosition);
		SEObject se = go.AddComponent<SEObject>();
		se.Folder = inFolder;
		// Destroyed objects leave the list here, so it holds only live ones.
		inList.RemoveAll(sound => sound == null);
		inList.Add(se);
		Init(se, inID, inName);
		return se;
	}

	private GameObject NewSoundObject(string inName, Vector3 inPosition)
	{
		if (mRoot == null)
		{
			mRoot = new GameObject("SoundManager");
			Object.DontDestroyOnLoad(mRoot);
		}
		GameObject go = new GameObject(inName);
		go.transform.parent = mRoot.transform;
		go.transform.position = inPosition;
		return go;
	}

	private void Init(SoundObject inSound, int inID, string inName)
	{
		inSound.SoundInfo = new SoundObject.SoundData { SoundID = inID, Name = inName };
		inSound.IsAutoDestroy = true;
		inSound.SetVolume(1.0f);
		inSound.InitSound();
	}

	/// <summary>
	/// A sound effect or voice stream: an engine AudioSource playing the label's clip.
	/// </summary>
	private class SEObject : SoundObject
	{
		private AudioSource mSource;
		private bool mIsPause;
		private float mStartTime;

		/// <summary>
		/// Resources folder of the clip.
		/// </summary>
		public string Folder { get; set; }

		public override void InitSound()
		{
			mSource = gameObject.AddComponent<AudioSource>();
			mSource.clip = Resources.Load(Folder + SoundInfo.Name, typeof(AudioClip)) as AudioClip;
			mSource.loop = SoundInfo.Name.StartsWith("BG_");
			mSource.volume = mBaseVolume;
			mSource.Play();
			mStartTime = Time.realtimeSinceStartup;
			IsPlayObject = true;
		}

		public override bool IsEndCheckPlaying()
		{
			return IsPlayObject && !mIsPause && !mSource.isPlaying;
		}

		void Update()
		{
			if (IsAutoDestroy && IsEndCheckPlaying())
			{
				Destroy(gameObject);
			}
		}

		protected override void DoStop()
		{
			mSource.Stop();
		}

		protected override bool DoFadeWaitCheck()
		{
			return true;
		}

		protected override void DoFadeCoroutine(float inSrcVolume, float inDstVolume, float inFadetimer)
		{
			SetVolume(Mathf.Lerp(inSrcVolume, inDstVolume, inFadetimer));
		}

		public override float PlayTime()
		{
			return Time.realtimeSinceStartup - mStartTime;
		}

		protected override void DoPause(bool inIsPause)
		{
			mIsPause = inIsPause;
			if (inIsPause)
			{
				mSource.Pause();
			}
			else
			{
				mSource.UnPause();
			}
		}

		public override void SetVolume(float inVolume)
		{
			mBaseVolume = inVolume;
			if (mSource != null)
			{
				mSource.volume = inVolume;
			}
		}
	}
}
