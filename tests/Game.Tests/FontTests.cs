/*
 * Tests font drawing by reading the engine's screen dump, where each text mesh is reported as a
 * line with its text and height. Text is printed through TestFontSprite calls or through a
 * SystemFontRenderer on a booted scene object, and assertions follow each frame that is run.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class FontTests
{
	/// <summary>
	/// Single throws unless exactly one mesh line carries the name, so each test expects one mesh
	/// of that name on screen.
	/// </summary>
	private static string MeshLine(string name)
	{
		return EngineLoop.ScreenDump().Single(l => l.StartsWith("mesh " + name + " "));
	}

	[Fact]
	public void TestFontSpritePrintsTextAndReportsTheMeasuredHeightByDevice()
	{
		Run.Boot(null);
		GameObject font = TestFontSprite.iOSFontInit(32);
		TestFontSprite.iOSFontSetAreaUI(font, 200, 300, false);
		TestFontSprite.iOSFontPrint(font, "ab\ncd", new Vector2(100, 100), Color.white);
		Run.Frames(1);
		// Two lines of 32 with a line space of 1: 65 pixels, divided by the phone's 1.5.
		Assert.Contains("text \"ab\\ncd\" height 65", MeshLine("TestFontDraw"));
		// 65 divided by 1.5 is about 43.3, reported as 43.
		Assert.Equal(43, TestFontSprite.iOSFontGetHeight(font, false));
		Assert.Equal(48, TestFontSprite.iOSFontGetHeight(font, true));

		// Hiding empties the text and zeroes the height; showing again brings back the printed
		// text without printing it anew.
		TestFontSprite.iOSFontHide(font, true);
		Run.Frames(1);
		Assert.Contains("text \"\" height 0", MeshLine("TestFontDraw"));
		TestFontSprite.iOSFontHide(font, false);
		Run.Frames(1);
		Assert.Contains("text \"ab\\ncd\"", MeshLine("TestFontDraw"));
	}

	[Fact]
	public void SystemFontRendererRendersAgainOnlyWhenTheTextOrTheAreaChanges()
	{
		Run.Boot("TestCube");
		Run.Frames(1);
		SystemFontRenderer renderer = GameObject.Find("TestCube").GetComponent<SystemFontRenderer>();
		renderer.text = "abcdefgh";
		renderer.textureWidth = 32;
		Run.Frames(1);
		Assert.Contains("text \"abcdefgh\" height 33", MeshLine("TestCube"));

		// Without automatic line feeds the text is one line, but only a new render shows it.
		renderer.autolf = false;
		// A colour change alone renders nothing new, so the height stays 33.
		renderer.textureColor = Color.black;
		Run.Frames(1);
		Assert.Contains("text \"abcdefgh\" height 33", MeshLine("TestCube"));
		// The area change forces a new render, which shows the single line at 16.
		renderer.textureHeight = 100;
		Run.Frames(1);
		Assert.Contains("text \"abcdefgh\" height 16", MeshLine("TestCube"));
		Assert.Equal(16, renderer.GetHeight());
	}
}
