using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The scene table: each scene name that the game loads gives the root objects its scene holds and
/// the values the scene sets. No scene files exist; scenes join as their screens join the build.
/// </summary>
public static class Scenes
{
	public static readonly Dictionary<string, Action> Table = new Dictionary<string, Action>
	{
		{ "UI_Title", () => new GameObject("UITitleLayout", typeof(UITitleLayout)) },
		{ "UI_Commu", () => new GameObject("UICommuLayout", typeof(UICommuLayout)) },
		{ "UI_FriendList", () => new GameObject("UIFriendListLayout", typeof(UIFriendListLayout)) },
		// The field scene (FieldManager.Enter) has not joined yet: it holds no roots.
		{ FieldManager.cSceneName, () => { } },
		// The test scene of TestCube: a cube that shows SystemFontRenderer text and spins.
		{ "TestCube", () => new GameObject("TestCube", typeof(MeshFilter), typeof(MeshRenderer), typeof(SystemFontRenderer), typeof(TestCube)) },
		// A scene that runs TestFontSprite's demo entry.
		{ "TestFontSprite", () => EngineLoop.RunCode(TestFontSprite.EntryTestFontSprite) },
	};

	public static Action Find(string name)
	{
		Action build;
		return Table.TryGetValue(name, out build) ? build : null;
	}

	/// <summary>
	/// The objects of the boot scene, kept across loads: the camera with CalcCamera and UICamera,
	/// and CameraFade.
	/// </summary>
	public static void Boot()
	{
		EngineLoop.SceneTable = Find;
		EngineLoop.BuildObjects(() =>
		{
			GameObject camera = new GameObject("Main Camera", typeof(Camera), typeof(CalcCamera), typeof(UICamera));
			camera.tag = "MainCamera";
			GameObject fade = new GameObject("CameraFade", typeof(CameraFade));
			UnityEngine.Object.DontDestroyOnLoad(camera);
			UnityEngine.Object.DontDestroyOnLoad(fade);
		});
		foreach (GameObject go in EngineLoop.AllObjects())
		{
			List<string> names = new List<string>();
			foreach (Component c in go.GetComponents<Component>()) names.Add(c.GetType().Name);
			EngineLoop.Trace("boot " + go.name + ": " + string.Join(", ", names));
		}
	}
}
