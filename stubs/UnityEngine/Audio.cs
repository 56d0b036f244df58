// Stand-in for the Unity engine's audio (AudioClip, AudioSource) and its WWW download: no sound is
// heard. A clip is a blank placeholder of fixed length, a source that starts playing prints one
// trace line, and a download reads a file:// URL at once; sound data is missing art, so a missing
// file (or any other URL: there is no network) gives blank placeholder bytes.
using System;
using System.IO;

namespace UnityEngine
{
	public class AudioClip : Object
	{
		/// <summary>Seconds; a blank placeholder clip lasts one second.</summary>
		public float length = 1f;

		public int samples;

		internal bool recording;

		// A recording clip (Microphone) holds this frame's sound: full scale while the script blows, else silence.
		public bool GetData(float[] data, int offsetSamples)
		{
			float level = recording && Input.IsBlowing ? 1f : 0f;
			for (int i = 0; i < data.Length; i++) data[i] = level;
			return true;
		}
	}

	/// <summary>
	/// Plays its clip from Play until the clip's length has passed (for ever when it loops), Stop or
	/// Pause; isPlaying is false while paused, as in Unity.
	/// </summary>
	public class AudioSource : Behaviour
	{
		private bool mPlaying;
		private bool mPaused;
		private float mPlayed;
		private float mResumeTime;

		public AudioClip clip;
		public float volume = 1f;
		public bool loop;

		public void Play()
		{
			mPlaying = true;
			mPaused = false;
			mPlayed = 0;
			mResumeTime = Time.time;
			EngineLoop.Trace("AudioSource plays " + (clip == null ? "nothing" : clip.name) + (loop ? " (loop)" : ""));
		}

		public void Stop() { mPlaying = mPaused = false; }

		public void Pause()
		{
			if (!isPlaying) return;
			mPlayed += Time.time - mResumeTime;
			mPaused = true;
		}

		public void UnPause()
		{
			if (!mPaused) return;
			mPaused = false;
			mResumeTime = Time.time;
		}

		public bool isPlaying
		{
			get { return mPlaying && !mPaused && clip != null && (loop || mPlayed + Time.time - mResumeTime < clip.length); }
		}
	}

	/// <summary>
	/// A download, done at once: yield return of it resumes the coroutine on the next frame.
	/// </summary>
	public class WWW : YieldInstruction
	{
		private const string FileScheme = "file://";

		/// <summary>What a missing file gives: a short run of zero bytes.</summary>
		private const int BlankLength = 16;

		public WWW(string url)
		{
			string path = url.StartsWith(FileScheme, StringComparison.OrdinalIgnoreCase) ? url.Substring(FileScheme.Length) : null;
			bytes = path != null && File.Exists(path) ? File.ReadAllBytes(path) : new byte[BlankLength];
		}

		public byte[] bytes { get; private set; }

		/// <summary>Null: a download here gives bytes in every case (see above), so none fails.</summary>
		public string error { get { return null; } }
	}
}
