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
		{ "UI_Top", () => new GameObject("UITopLayout", typeof(UITopLayout)) },
		{ "TutorialScene", () =>
			{
				new GameObject("TutorialCamera", typeof(Camera), typeof(TutorialCamera));
				new GameObject("TutorialManager", typeof(TutorialManager));
			} },
		{ "UI_Badge", () => new GameObject("UIBadgeLayout", typeof(UIBadgeLayout)) },
		{ "UI_Chapter", () => new GameObject("UIChapterLayout", typeof(UIChapterLayout)) },
		{ "UI_Record", () => new GameObject("UIRecordLayout", typeof(UIRecordLayout)) },
		{ "UI_NRep", () => new GameObject("UINRepLayout", typeof(UINRepLayout)) },
		{ "UI_Depart", () => new GameObject("UIDepartLayout", typeof(UIDepartLayout)) },
		{ "UI_Shop", () => new GameObject("UIShopLayout", typeof(UIShopLayout)) },
		// The item and equipment screen (UITopLayout's EQUIP).
		{ "UI", () => new GameObject("UIButtonLayout", typeof(UIButtonLayout)) },
		{ "UI_Commu", () => new GameObject("UICommuLayout", typeof(UICommuLayout)) },
		{ "UI_FriendList", () => new GameObject("UIFriendListLayout", typeof(UIFriendListLayout)) },
		// The mini-game menus and the save-data screens, as MiscParam.mbsMenuKind says; a run that
		// starts here (frame 0) enters as the top menu's mini-game button does.
		{ "UI_MbsRank", () =>
			{
				if (EngineLoop.Frame == 0) MiscParam.GetMiscParam.mbsMenuKind = MiscParam.MBSMENU_.MULTIENTER;
				new GameObject("UI_MiniGameResult", typeof(UI_MiniGameResult));
			} },
		// The badge mini-game: its camera (DebugCamera, which BayBg sizes) and BayBg, alone or
		// linked as MiscParam.IS_TUSIN says.
		{ "Bay", () =>
			{
				new GameObject("DebugCamera", typeof(Camera));
				new GameObject("BayBg", typeof(BayBg));
			} },
		// The field scene (FieldManager.Enter): the field's components in the order the data flows
		// (cursor, player body, player, camera (the scene's main camera), markers, HUD), the
		// ground under every map (each map is the rectangle 0..1680 x 0..1120, FieldDef; the
		// player's body walks the XZ plane) and FieldManager last.
		{ FieldManager.cSceneName, () =>
			{
				new GameObject("FieldCursor", typeof(FieldCursor));
				new GameObject("FieldPlayerCol", typeof(CharacterController), typeof(FieldPlayerCol));
				new GameObject("FieldPlayer", typeof(FieldPlayer), typeof(FieldPartner));
				GameObject camera = new GameObject("FieldCamera", typeof(Camera), typeof(FieldCamera));
				camera.tag = "MainCamera";
				new GameObject("FieldMarker", typeof(FieldMarker));
				new GameObject("FieldWall", typeof(FieldWall));
				new GameObject("FieldUI", typeof(FieldChain), typeof(FieldCockpit), typeof(FieldPhone), typeof(FieldSave), typeof(FieldTalkIcon), typeof(FieldBadge), typeof(FieldScan));
				BoxCollider ground = new GameObject("FieldGround", typeof(BoxCollider)).GetComponent<BoxCollider>();
				ground.center = new Vector3(840f, 0f, 560f);
				ground.size = new Vector3(1680f, 1f, 1120f);
				new GameObject("FieldManager", typeof(FieldManager));
			} },
		// The battle scene: BattleManager runs the battle that BattleParam names.
		{ BattleManager.cSceneName, () => new GameObject("BattleManager", typeof(BattleManager)) },
		// The result after a battle, a sleep, the mini-game or a friend exchange
		// (MiscParam.ResultType).
		{ "BattleResult", () => new GameObject("BattleResult", typeof(BattleResult)) },
		// The staff roll (Staff) and the ending picture (EndPictureMain, shown through the tutorial's
		// camera); no file names their scenes, so they are named after their classes.
		{ "Staff", () => new GameObject("Staff", typeof(Staff)) },
		{ "EndPictureMain", () =>
			{
				new GameObject("TutorialCamera", typeof(Camera), typeof(TutorialCamera));
				new GameObject("EndPictureMain", typeof(EndPictureMain));
			} },
		// The event scene: the event camera (its main camera, top left at the world origin), the
		// portraits, the background, the touch events and the talk-event player last.
		{ "Event", () =>
			{
				GameObject camera = new GameObject("EventCamera", typeof(Camera), typeof(EventCamera));
				camera.tag = "MainCamera";
				new GameObject("EventBustShot", typeof(EventBustShot));
				new GameObject("EventBG", typeof(EventBG));
				new GameObject("EventTouch", typeof(EventHati), typeof(EventShinigami));
				new GameObject("EventManager", typeof(EventManager));
			} },
		{ "Movie", () => new GameObject("FlashPlayer", typeof(FlashPlayer)) },
		// The special-UI test scene: the touch events over the event camera (and the background a
		// clean Hachi turns to the white wall) and their test menu.
		{ "SPUIDebugManager", () =>
			{
				GameObject camera = new GameObject("EventCamera", typeof(Camera), typeof(EventCamera));
				camera.tag = "MainCamera";
				new GameObject("EventBG", typeof(EventBG));
				new GameObject("EventTouch", typeof(EventHati), typeof(EventShinigami));
				new GameObject("SPUIDebugManager", typeof(SPUIDebugManager));
			} },
		{ "DebugEventLayout", () => new GameObject("DebugEventLayout", typeof(DebugEventLayout)) },
		{ "DebugFlashLayout", () => new GameObject("DebugFlashLayout", typeof(DebugFlashLayout)) },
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
	/// The prefabs whose components the code looks up: the event's text (Prefabs/Event/Mess, _E
	/// for English) holds a SpriteText.
	/// </summary>
	public static GameObject Prefab(string path)
	{
		if (path == "Prefabs/Event/Mess" || path == "Prefabs/Event/Mess_E")
		{
			return new GameObject(path.Substring(path.LastIndexOf('/') + 1), typeof(SpriteText));
		}
		return null;
	}

	/// <summary>
	/// The objects of the boot scene, kept across loads: the camera with CalcCamera and UICamera,
	/// and CameraFade.
	/// </summary>
	public static void Boot()
	{
		EngineLoop.SceneTable = Find;
		EngineLoop.PrefabTable = Prefab;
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
