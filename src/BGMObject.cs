/*
 * Plays background music through a native sound library linked into the process. InitSound resets
 * the state and starts a coroutine. The coroutine downloads the track's bytes and copies them into
 * unmanaged memory. It then creates and starts a native sound and marks the object as playing.
 * Each frame, Update polls the native status through the handle id_, and once playback has
 * finished it frees the buffer in data_ and, if IsAutoDestroy is set, destroys the GameObject. The
 * static methods set up, suspend, resume and release the whole native sound system rather than one
 * track.
 */
using UnityEngine;
using System.Runtime.InteropServices;
using System.Collections;

public class BGMObject : SoundObject
{
	[DllImport ("__Internal")]
	private static extern  int SdSoundSystem_Initialize();

	[DllImport ("__Internal")]
	private static extern  int SdSoundSystem_Release();
	[DllImport ("__Internal")]
	private static extern  int SdSoundSystem_CreateUpdateTimer();
	[DllImport ("__Internal")]
	private static extern  int SdSoundSystem_Update();
	[DllImport ("__Internal")]
	private static extern  int SdSoundSystem_CreateSound(System.IntPtr pData);
	[DllImport ("__Internal")]
	private static extern  int SdSoundController_StartSound(int soundID);
	[DllImport ("__Internal")]
	private static extern int SdSoundController_StopSound(int soundID);
	[DllImport ("__Internal")]
	private static extern int SdSoundController_PauseOn(int soundID);
	[DllImport ("__Internal")]
	private static extern int SdSoundController_PauseOff(int soundID);
	[DllImport ("__Internal")]
	private static extern int SdSoundController_SetVolume(int soundID, float volume);
	[DllImport ("__Internal")]
	private static extern int SdSoundSystem_DestroySound(int soundID);
	[DllImport ("__Internal")]
	private static extern int SdSoundController_GetStatus(int soundID);
	[DllImport ("__Internal")]
	private static extern bool SdSoundSystem_IsExistSound(int soundID);
	[DllImport ("__Internal")]
	private static extern int SdSoundController_FadeStartSound(int soundID, int fadeTime);
	[DllImport ("__Internal")]
	private static extern int SdSoundController_FadeOutSound(int soundID, int fadeTime);
	[DllImport ("__Internal")]
	private static extern int SdSoundController_LoopPlaySound(int soundID);
	[DllImport ("__Internal")]
	private static extern int SdSoundSystem_Suspend();
	[DllImport ("__Internal")]
	private static extern int SdSoundSystem_Resume();
	
	/// <summary>
	/// Goes from None to LoadContinue when loading starts, then to LoadDone once Update sees data_
	/// set; fades are held off until LoadDone.
	/// </summary>
	enum eLoadState
	{
		None,
		LoadContinue,
		LoadDone
	}
	
	/// <summary>
	/// GetStatus returns -1 on error and 0 to 5 for the stages of a sound's life.
	/// </summary>
	const int DALTALOR_SD_OK = 0;
	const int DALTALOR_SD_ERROR = -1;
	const int DALTALOR_SD_STAUS_ERROR = -1;
	const int DALTALOR_SD_STATUS_NOSOUND = 0;	// サウンド未作成
	const int DALTALOR_SD_STATUS_PREPARING = 1;	// サウンド作成中
	const int DALTALOR_SD_STATUS_READY = 2;		// サウンド作成済み、再生待機中
	const int DALTALOR_SD_STATUS_PLAYING = 3;	// サウンド再生中
	const int DALTALOR_SD_STATUS_PAUSING = 4;	// 一時停止中
	const int DALTALOR_SD_STATUS_FINISHED = 5;	// サウンド作成済み、再生済み
	
	/// <summary>
	/// Native sound handle; every controller call below uses it.
	/// </summary>
	int id_;
	/// <summary>
	/// Unmanaged copy of the track bytes; non-zero means loaded and not yet released, and
	/// SetVolume, Update and IsEndCheckPlaying test it as the loaded flag.
	/// </summary>
	System.IntPtr data_ = System.IntPtr.Zero;
	/// <summary>
	/// Set when playback starts successfully; 0 means not started.
	/// </summary>
	private float StartTime { get; set; }
	private eLoadState LoadState { get; set; }
	
	// BGMモジュール初期化
	public static void InitBGMModule()
	{
		// The update timer is created only after the system is initialized.
		SdSoundSystem_Initialize();
		SdSoundSystem_CreateUpdateTimer();
	}
	
	// BGMモジュール終了
	public static void TermBGMModule()
	{
		SdSoundSystem_Release();
	}
	
	// BGM一時停止
	public static void SuspendBGM()
	{
		SdSoundSystem_Suspend();
	}
	
	// BGM再生再開
	public static void ResumeBGM()
	{
		SdSoundSystem_Resume();
	}
	
	IEnumerator LoadAssetBundleBGM()	// BGMロード
	{
		// The address is the base path plus "BGM/" plus the name plus ".bytes"; for example, the
		// name "Title" gives base + "BGM/Title.bytes".
		WWW downLoadObject = new WWW(Global.GetAssetBundleBasePath ()+"BGM/" +SoundInfo.Name+".bytes");
		
		// ダウンロード完了を待って
		yield return downLoadObject;
		
		// ダウンロード完了
		if(downLoadObject != null && string.IsNullOrEmpty(downLoadObject.error)) {
			// The native CreateSound takes a pointer, so the bytes are copied into unmanaged
			// memory that Update frees later.
			System.IntPtr bin = Marshal.AllocHGlobal(downLoadObject.bytes.Length);
			if (System.IntPtr.Zero != bin) {
				Marshal.Copy(downLoadObject.bytes, 0, bin, downLoadObject.bytes.Length);
				data_ = bin;
				id_ = SdSoundSystem_CreateSound (data_);
				int result = SdSoundController_StartSound (id_);
				if (result == DALTALOR_SD_OK) {
					StartTime = Time.realtimeSinceStartup;
					// The volume stored before loading finished takes effect here, because data_
					// is now non-zero.
					SetVolume (mBaseVolume);
				}
				// Set even if StartSound failed; IsEndCheckPlaying then depends on the native
				// status.
				IsPlayObject = true;
			}
		}
		StopCoroutine("LoadAssetBundleBGM");
	}
	
	void LoadBytesCoroutine()	
	{
		LoadState = eLoadState.LoadContinue;
		StartCoroutine ("LoadAssetBundleBGM");
	}
	
	//　Bytes読み込み
	bool LoadBytes()	
	{
		TextAsset asset =  Resources.Load("Sounds/BGM/"+ SoundInfo.Name) as TextAsset;
		if(asset != null)
		{
			System.IntPtr bin = Marshal.AllocHGlobal(asset.bytes.Length);
			if (System.IntPtr.Zero != bin) {
				Marshal.Copy(asset.bytes, 0, bin, asset.bytes.Length);
				data_ = bin;
			}
		}
		else
		{
			return false;
		}
		return true;
	}
	
	public override bool IsEndCheckPlaying()
	{
		bool ret = false;
		// Returns true only for a playing object whose native status is the error code, or whose
		// buffer Update has already released.
		if(IsPlayObject == true) {
			int status = SdSoundController_GetStatus (id_);
			switch (status) {
			case DALTALOR_SD_STAUS_ERROR:
				ret = true;
				break;
			}
			if (ret == false && data_ == System.IntPtr.Zero) {
				ret = true;
			}
		}
		return ret;
	}

	// 初期化
	public override void InitSound()
	{
		StartTime = 0.0f;
		LoadState = eLoadState.None;
		LoadBytesCoroutine();
	}
	
	void Update ()
	{
		// LoadContinue waits for the coroutine's buffer; LoadDone polls the native status every
		// frame.
		switch (LoadState) {
		case eLoadState.LoadContinue:
			if(data_ != System.IntPtr.Zero)
			{
				LoadState = eLoadState.LoadDone;
			}
			break;
		case eLoadState.LoadDone:
			int status = SdSoundController_GetStatus (id_);
			int result;
			switch (status) {
			case DALTALOR_SD_STATUS_PLAYING:
			case DALTALOR_SD_STATUS_PAUSING:
				break;
			case DALTALOR_SD_STATUS_FINISHED:
				// The buffer is freed only if the native side confirms the destroy.
				result = SdSoundSystem_DestroySound (id_);
				if (result == DALTALOR_SD_OK) {
					Marshal.FreeHGlobal(data_);
					data_ = System.IntPtr.Zero;
				}
				if(IsAutoDestroy)
					Destroy(this.gameObject);
				break;
			// The native side holds no sound for id_, so the buffer is freed without calling
			// DestroySound.
			case DALTALOR_SD_STATUS_NOSOUND:
				Marshal.FreeHGlobal (data_);
				data_ = System.IntPtr.Zero;
				if(IsAutoDestroy)
					Destroy(this.gameObject);
				break;
			default:
				break;
			}
			break;
		}
	}
	// BGMStop処理
	protected override void DoStop()
	{
		SdSoundController_StopSound (id_);
	}
	
	protected override bool DoFadeWaitCheck()	// フェード前のロードチェック
	{
		if(LoadState != eLoadState.LoadDone)
		{
			return false;
		}
		
		return true;
	}
	
	// BGMフェードコルーチン
	protected override void DoFadeCoroutine(float inSrcVolume,float  inDstVolume,float inFadetimer)
	{
		// Mathf.Lerp clamps the fraction to [0,1]; for example, 1 to 0 at 0.25 gives 0.75, which
		// is also stored as the base volume.
		float volume = Mathf.Lerp(inSrcVolume ,inDstVolume ,inFadetimer);
		mBaseVolume = volume;
		int result = SdSoundController_SetVolume (id_, volume);
	}   
	
	public override float PlayTime()
	{
		// PlayTime uses real time, so paused spans count; starting at 12.5 s and reading at 20.0 s
		// gives 7.5.
		if(StartTime == 0.0f)
		{
			return 0.0f;
		}
		return (Time.realtimeSinceStartup - StartTime);
	}
	
	protected override void DoPause(bool inIsPause)
	{
		if (inIsPause) {
			SdSoundController_PauseOn (id_);
		} else {
			SdSoundController_PauseOff (id_);
		}
	}
	
	// BGMの音ﾎﾞﾘｭｰﾑ設定
	public override void SetVolume(float inVolume)
	{
		// The volume is always stored, even before the sound exists, so the load coroutine can
		// apply it later.
		mBaseVolume = inVolume;
		if (data_ != System.IntPtr.Zero) {
			SdSoundController_SetVolume (id_, mBaseVolume);
		}
	}
}
