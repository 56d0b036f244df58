using System.Linq;
using UnityEngine;
using Xunit;

public class SoundTests
{
	// The native trace line "sound N starts" of the BGM started last.
	private static string StartedSound()
	{
		return EngineLoop.Log.Last(l => l.Contains(" starts")).Split(' ')[2];
	}

	[Fact]
	public void PlayBGMLoadsPlaysTheBlankSoundForItsLengthAndDestroysTheObject()
	{
		Run.Boot(null);
		SoundManager.PlayBGM(SoundManager.eBGMLabel.title);
		SoundObject bgm = SoundManager.GetSoundManager().CurrentBGM;
		Assert.IsType<BGMObject>(bgm);
		Assert.Equal("title", bgm.SoundInfo.Name);

		// The download is waited for one frame, then the sound starts.
		Run.Frames(1);
		string id = StartedSound();
		Assert.Contains("F1 sound " + id + " starts", EngineLoop.Log);
		Assert.True(SoundManager.IsPlayBGM());

		// The blank sound lasts 300 frames of the native timer; the object then destroys itself.
		Run.Frames(299);
		Assert.True(bgm != null);
		Assert.Equal(299f / 60f, SoundManager.GetPlayBGMTime(), 3);
		Run.Frames(1);
		Assert.Contains("F301 sound " + id + " finished", EngineLoop.Log);
		Assert.True(bgm == null);
		Assert.False(SoundManager.IsPlayBGM());
	}

	[Fact]
	public void StopBGMStopsTheSoundAndPlaySETracesTheEffect()
	{
		Run.Boot(null);
		SoundManager.PlayBGM(SoundManager.eBGMLabel.MscDepart + 2);
		SoundObject bgm = SoundManager.GetSoundManager().CurrentBGM;
		Run.Frames(3);
		SoundManager.StopBGM(0.2f);
		Assert.False(SoundManager.IsPlayBGM());
		// A 0.2 s fade-out: 12 frames, then the stop.
		Run.Frames(11);
		Assert.DoesNotContain(EngineLoop.Log, l => l.Contains(" stops"));
		Run.Frames(1);
		Assert.Contains("F15 sound " + StartedSound() + " stops", EngineLoop.Log);
		Run.Frames(1);
		Assert.True(bgm == null);

		SoundObject se = SoundManager.PlaySE(SoundManager.eSELabel.Menu_Msystem_execute);
		Assert.Equal("F16 AudioSource plays Menu_Msystem_execute", EngineLoop.Log.Last());
		Assert.Same(se, SoundManager.CheckPlaySE(SoundManager.eSELabel.Menu_Msystem_execute));
	}
}
