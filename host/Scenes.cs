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
		// ground under the map (FieldManager fits it to each map's rectangle, FieldDef; the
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
				new GameObject("FieldGround", typeof(BoxCollider));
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
		// The developers' debug scene that the debug screens go back to: no file holds its own
		// class, so it holds only the boot objects.
		{ "Debug", () => { } },
		// The equipment prototype drawn with the immediate-mode GUI; its 18 item icons are the
		// size of a list cell (cItemW x cItemH), which the GUI layout of the list places.
		{ "UIBackScreen", () =>
			{
				UIBackScreen screen = new GameObject("UIBackScreen", typeof(UIBackScreen)).GetComponent<UIBackScreen>();
				for (int i = 0; i < 18; i++)
				{
					string name = string.Format("itm_{0:000}", i);
					typeof(UIBackScreen).GetField(name).SetValue(screen, new Texture { name = name, width = 104, height = 110 });
				}
			} },
		{ "UIShowOnly", UIShowOnlyScene },
		// The test scene of TestCube: a cube that shows SystemFontRenderer text and spins.
		{ "TestCube", () => new GameObject("TestCube", typeof(MeshFilter), typeof(MeshRenderer), typeof(SystemFontRenderer), typeof(TestCube)) },
		// A scene that runs TestFontSprite's demo entry.
		{ "TestFontSprite", () => EngineLoop.RunCode(TestFontSprite.EntryTestFontSprite) },
		// The screen effects, each on a camera as the editor adds it (Reset first), named after its
		// class; the mesh ring draws for the main camera, which holds the post effects' manager.
		{ "RadialDistortion_Expansion", () => new GameObject("Camera", typeof(Camera), typeof(RadialDistortion_Expansion)) },
		{ "RadialDistortion_Reduction", () => new GameObject("Camera", typeof(Camera), typeof(RadialDistortion_Reduction)).GetComponent<RadialDistortion_Reduction>().Reset() },
		{ "RadialDistortion_Mesh", () =>
			{
				GameObject camera = new GameObject("Camera", typeof(Camera), typeof(PostEffectMngr));
				camera.tag = "MainCamera";
				new GameObject("RadialDistortion_Mesh", typeof(RadialDistortion_Mesh));
			} },
	};

	/// <summary>
	/// The equipment prototype drawn with sprite buttons. Its camera sees the 960x640 layout one
	/// unit a pixel with the screen's centre at the origin; a button whose offset is zero lies on
	/// the camera's plane, nearer than its near plane, and is not drawn (the screen hides a button
	/// so). The list, the mesh and the slot buttons stand at the origin and their offsets place
	/// them; the others stand at their place in the layout (centre, y down) and an offset with a
	/// depth shows them. The back button, the portraits and their plates are always in view. The
	/// detail panel's pictures, brands and the item number stand in the panel (where their art
	/// puts them is not known).
	/// </summary>
	private static void UIShowOnlyScene()
	{
		GameObject camera = new GameObject("UIShowOnlyCamera", typeof(Camera));
		camera.tag = "MainCamera";
		camera.GetComponent<Camera>().orthographicSize = 320f;
		UIShowOnly screen = new GameObject("UIShowOnly", typeof(UIShowOnly)).GetComponent<UIShowOnly>();
		Action<string, float, float, float, float, float> place = (name, x, y, z, w, h) =>
		{
			System.Reflection.FieldInfo field = typeof(UIShowOnly).GetField(name);
			SpriteRoot b = (SpriteRoot)new GameObject(name, field.FieldType).GetComponent(field.FieldType);
			b.transform.position = new Vector3(x - 480f, 320f - y, z);
			b.width = w;
			b.height = h;
			field.SetValue(screen, b);
		};
		place("backbutton", 896, 33, 10, 108, 66);
		place("playerbtn_neku", 116, 134, 10, 144, 112);
		place("playerbtn_shiki", 116, 134, 10, 144, 112);
		place("plate_neku", 480, 157, 11, 960, 178);
		place("plate_shiki", 480, 157, 11, 960, 178);
		for (int i = 0; i < 36; i++) place(string.Format("itm_{0:000}", i), 480, 320, 0, 92, 92);
		place("itm_mesh", 480, 320, 0, 100, 100);
		for (int i = 0; i < 18; i++) place(string.Format("bitm_{0:000}", i), 480, 320, 0, 92, 92);
		place("bitm_mesh", 480, 320, 0, 100, 100);
		string[] sorts = { "all", "head", "top", "btm", "over", "shoe", "acce", "food", "etc" };
		for (int i = 0; i < 9; i++) place("sortbtn_" + sorts[i], 544 + 48 * i, 615, 0, 48, 50);
		foreach (string arrow in new[] { "eq", "rm", "ng" })
		{
			place("com_arr_" + arrow + "_f", 330, 187, 0, 26, 38);
			for (int i = 1; i <= 4; i++) place("com_arr_" + arrow + "_" + i, 572 + 108 * (i - 1), 187, 0, 26, 38);
		}
		for (int i = 0; i < 18; i++) place(string.Format("pitm_{0:000}", i), 256, 475, 0, 92, 92);
		for (int i = 0; i < 13; i++) place(string.Format("brand_{0:000}", i), 256, 475, 0, 160, 70);
		for (int i = 1; i <= 3; i++) place("panel_00" + i, 256, 475, 0, 512, 230);
		for (int i = 1; i <= 3; i++) place("panelb_00" + i, 256, 617, 0, 128, 48);
		place("ItemNumber", 400, 400, 10, 0, 0);
	}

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
			camera.transform.position = new Vector3(0f, 0f, -1000f);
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
