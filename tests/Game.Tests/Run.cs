using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts the program as the host does: boot objects, then the scene, then frames.
/// </summary>
public static class Run
{
	/// <summary>A null scene runs the boot objects alone.</summary>
	public static void Boot(string scene)
	{
		EngineLoop.Reset();
		EngineLoop.TraceSink = null;
		// As in a new process, the native BGM player starts with no sounds (the tests' boots would
		// otherwise fill its 63 slots with the BGMs of earlier runs).
		BGMObject.InitBGMModule();
		// The enemies seed their random numbers from the clock; a test run takes one fixed seed.
		typeof(elledex.Monster).GetField("seed", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).SetValue(null, 1);
		Scenes.Boot();
		if (scene != null) EngineLoop.LoadScene(scene);
	}

	public static void Frames(int count)
	{
		for (int i = 0; i < count; i++) EngineLoop.RunFrame();
	}
}
