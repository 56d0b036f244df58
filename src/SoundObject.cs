using UnityEngine;
using System.Collections;

/// <summary>
/// One playing sound (BGM, sound effect or voice stream), created and owned by SoundManager. It
/// holds what it plays and its volume, and runs the stop, fade and pause flow; the subclass drives
/// the player behind it through the Do* methods.
/// </summary>
public abstract class SoundObject : MonoBehaviour
{
	/// <summary>
	/// What a sound object plays: the label's number and its data name.
	/// </summary>
	public class SoundData
	{
		/// <summary>
		/// The label as a number (eBGMLabel, eSELabel or eStreamLabel).
		/// </summary>
		public int SoundID;

		/// <summary>
		/// The data's file name, the label's name.
		/// </summary>
		public string Name;
	}

	public SoundData SoundInfo { get; set; }

	/// <summary>
	/// Set by the subclass once its player holds the sound; until then the sound counts as not ended.
	/// </summary>
	public bool IsPlayObject { get; protected set; }

	/// <summary>
	/// When true, the object destroys its GameObject once the sound has finished.
	/// </summary>
	public bool IsAutoDestroy { get; set; }

	protected float mBaseVolume = 1.0f;

	// Each fade or stop counts up, so an earlier fade still waiting or running gives way to it.
	private int mFadeSerial;

	/// <summary>
	/// True once the sound has ended (or its player reports an error).
	/// </summary>
	public abstract bool IsEndCheckPlaying();

	/// <summary>
	/// Loads the sound data and starts playing.
	/// </summary>
	public abstract void InitSound();

	protected abstract void DoStop();

	/// <summary>
	/// False while a fade must still wait, as long as the sound is loading.
	/// </summary>
	protected abstract bool DoFadeWaitCheck();

	/// <summary>
	/// One fade step: inFadetimer is the lerp fraction from inSrcVolume to inDstVolume, 0 to 1.
	/// </summary>
	protected abstract void DoFadeCoroutine(float inSrcVolume, float inDstVolume, float inFadetimer);

	/// <summary>
	/// Seconds since the sound started; 0 when it never started.
	/// </summary>
	public abstract float PlayTime();

	protected abstract void DoPause(bool inIsPause);

	public abstract void SetVolume(float inVolume);

	/// <summary>
	/// Stops the sound at once, or once it has loaded.
	/// </summary>
	public void Stop()
	{
		Stop(0.0f);
	}

	/// <summary>
	/// Fades the volume to 0 over inFadeTime seconds, then stops. A sound still loading waits for
	/// its data before the fade starts; a later Stop replaces this one.
	/// </summary>
	public void Stop(float inFadeTime)
	{
		StartCoroutine(FadeStop(++mFadeSerial, inFadeTime));
	}

	public void Pause(bool inIsPause)
	{
		DoPause(inIsPause);
	}

	private IEnumerator FadeStop(int inSerial, float inFadeTime)
	{
		while (!DoFadeWaitCheck())
		{
			yield return null;
			if (inSerial != mFadeSerial)
			{
				yield break;
			}
		}
		float srcVolume = mBaseVolume;
		// The first step runs at once; each frame then moves the fraction by deltaTime / inFadeTime.
		for (float timer = 0.0f; timer < inFadeTime; timer += Time.deltaTime)
		{
			DoFadeCoroutine(srcVolume, 0.0f, timer / inFadeTime);
			yield return null;
			if (inSerial != mFadeSerial)
			{
				yield break;
			}
		}
		if (inFadeTime > 0.0f)
		{
			DoFadeCoroutine(srcVolume, 0.0f, 1.0f);
		}
		DoStop();
	}
}
