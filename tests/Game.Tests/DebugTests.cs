using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class DebugTests
{
	// A new home, the layout switch as the Bay screen leaves it (moveH) or not, then the scene.
	private static void Start(string scene, bool moveH)
	{
		string home = Path.Combine(Path.GetTempPath(), "game-debug-" + Path.GetRandomFileName());
		Directory.CreateDirectory(Path.Combine(home, "Documents"));
		Application.Home = home;
		Global.SetPlayerParam(new PlayerParam());
		Global.SetFieldParam(new FieldParam());
		Global.SetMiscParam(new MiscParam());
		Global.GUIMoveH = moveH;
		Run.Boot(scene);
		Run.Frames(100);
	}

	// A tap at a point of the 960x640 layout (y down).
	private static void Tap(float x, float y, int frames = 30)
	{
		int f = EngineLoop.Frame + 1;
		Input.AddEvent(f, "down", x, 640 - y);
		Input.AddEvent(f + 2, "up", x, 640 - y);
		Run.Frames(frames);
	}

	// A press held for 14 frames (a long press starts a drag), then a move and the release.
	private static void Drag(float x, float y, float toX, float toY)
	{
		int f = EngineLoop.Frame + 1;
		Input.AddEvent(f, "down", x, 640 - y);
		Input.AddEvent(f + 14, "move", toX, 640 - toY);
		Input.AddEvent(f + 16, "up", toX, 640 - toY);
		Run.Frames(30);
	}

	private static bool Shows(string what)
	{
		return EngineLoop.ScreenDump().Any(l => l.EndsWith(what));
	}

	// The four slots of the slot row (left x 526, 634, 742, 850; top 86), their centres.
	private const float cSlotY = 132;

	private static float Slot(int i) { return 572 + 108 * (i - 1); }

	[Fact]
	public void TheImmediateModePrototypeEquipsByDragSwapsRemovesSortsPagesSwapsPlayersAndGoesBack()
	{
		Start("UIBackScreen", false);
		// The 4-column list of the 400 items: rows of 4 from the list's top (526, 272).
		Assert.True(Shows("(x:526, y:272, width:92, height:92) texture itm_000"));
		Assert.True(Shows("(x:838, y:578, width:92, height:92) texture itm_015"));

		Drag(676, 318, Slot(1), cSlotY);
		Drag(884, 318, Slot(2), cSlotY);
		Assert.True(Shows("(x:526, y:86, width:92, height:92) texture itm_001"));
		Assert.True(Shows("(x:634, y:86, width:92, height:92) texture itm_003"));
		// The held item (item 4) sits in slot 2: its arrow removes, the other slots are NG.
		Assert.True(Shows("(x:772, y:168, width:32, height:32) texture com_ng"));

		Drag(Slot(1), cSlotY, Slot(2), cSlotY);
		Assert.True(Shows("(x:526, y:86, width:92, height:92) texture itm_003"));
		Assert.True(Shows("(x:634, y:86, width:92, height:92) texture itm_001"));
		Drag(Slot(2), cSlotY, Slot(2), 400);
		Assert.DoesNotContain(EngineLoop.ScreenDump(), l => l.Contains("(x:634, y:86,"));

		Tap(592, 615);
		Assert.True(Shows("(x:568, y:590, width:48, height:50) texture itm_sort_head"));
		Tap(256, 615);
		Assert.True(Shows("texture itm_win_detail_p01"));

		Tap(116, 134, 60);
		Assert.True(Shows("texture itm_plate_shiki"));
		Assert.DoesNotContain(EngineLoop.ScreenDump(), l => l.Contains("y:86, width:92"));
		Input.AddDeviceEvent(EngineLoop.Frame + 1, "shake");
		Run.Frames(40);
		Assert.True(Shows("texture itm_plate_neku"));

		Tap(890, 33, 120);
		Assert.Contains(EngineLoop.Log, l => l.EndsWith("LoadLevel Debug"));
	}

	[Fact]
	public void InTheHorizontalLayoutATapOpensTheItemDialogWhichEquipsAndRemoves()
	{
		Start("UIBackScreen", true);
		// Pages of 6 columns of 2 items, 146 apart from x 40.
		Assert.True(Shows("GUI.Button (x:624, y:382, width:104, height:110) texture itm_008"));

		Tap(676, 437);
		Assert.True(Shows("GUI.Label (x:17, y:252, width:104, height:110) texture itm_008"));
		Tap(898, 593);
		Assert.True(Shows("\"10\""));
		Tap(489, 600);
		Assert.True(Shows("GUI.Label (x:526, y:86, width:92, height:92) texture itm_009"));

		Tap(676, 553);
		Assert.True(Shows("texture itm_rm_off"));
		Tap(489, 600);
		Assert.DoesNotContain(EngineLoop.ScreenDump(), l => l.Contains("y:86, width:92"));

		// A flick to the left turns the page: it starts with item 13.
		int f = EngineLoop.Frame + 1;
		Input.AddEvent(f, "down", 800, 150);
		Input.AddEvent(f + 2, "move", 700, 150);
		Input.AddEvent(f + 4, "move", 600, 150);
		Input.AddEvent(f + 6, "up", 600, 150);
		Run.Frames(90);
		Assert.True(Shows("GUI.Button (x:40, y:382, width:104, height:110) texture itm_012"));
	}

	[Fact]
	public void TheSpriteButtonPrototypeFlipsItsBackgroundAtTheCorners()
	{
		Start("UIShowOnly", false);
		Assert.True(Shows("GUI.DrawTexture (x:0, y:0, width:960, height:640) texture dummytexture"));
		Tap(952, 8);
		Assert.True(Shows("texture dummytexture_2"));
		Tap(8, 632);
		Assert.True(Shows("texture dummytexture"));
		// The list and the slots are not in view in this mode.
		Assert.DoesNotContain(EngineLoop.ScreenDump(), l => l.Contains("sprite itm_"));
	}

	[Fact]
	public void WithGUIMoveHTheSpriteButtonPrototypeEquipsSwapsSortsPagesAndSwapsPlayers()
	{
		Start("UIShowOnly", true);
		Assert.True(Shows("sprite itm_000 at (572, 318)"));
		Assert.True(Shows("sprite itm_015 at (884, 624)"));
		Assert.True(Shows("text \"001\" at (400, 400)"));

		Drag(676, 318, Slot(1), cSlotY);
		Assert.True(Shows("sprite bitm_001 at (572, 132)"));
		Assert.True(Shows("text \"002\" at (400, 400)"));
		Assert.Contains(EngineLoop.ScreenDump(), l => l.Contains("sprite com_arr_rm_1 at (572,"));
		Assert.True(Shows("sprite com_arr_ng_2 at (680, 187)"));

		Drag(Slot(1), cSlotY, Slot(2), cSlotY);
		Assert.True(Shows("sprite bitm_001 at (680, 132)"));
		Drag(Slot(2), cSlotY, Slot(2), 400);
		Assert.DoesNotContain(EngineLoop.ScreenDump(), l => l.Contains("sprite bitm_0"));

		// A flick to the left on the list: the next sort.
		int f = EngineLoop.Frame + 1;
		Input.AddEvent(f, "down", 800, 300);
		Input.AddEvent(f + 2, "move", 700, 300);
		Input.AddEvent(f + 4, "up", 700, 300);
		Run.Frames(30);
		Assert.True(Shows("sprite sortbtn_head at (592, 615)"));

		Tap(256, 615);
		Assert.True(Shows("sprite panel_002 at (256, 475)"));

		Tap(116, 134);
		Assert.True(Shows("sprite playerbtn_neku at (146, 146)"));
		Assert.True(Shows("sprite playerbtn_shiki at (116, 134)"));
	}

	[Fact]
	public void EachPrototypesBackButtonReachesTheDebugSceneOfTheBootObjectsAlone()
	{
		Start("UIBackScreen", false);
		Tap(890, 33, 120);
		Assert.Contains(EngineLoop.Log, l => l.EndsWith("LoadLevel Debug"));
		Assert.Equal(new[] { "CameraFade", "Main Camera" }, EngineLoop.AllObjects().Select(o => o.name).OrderBy(n => n));

		// Without GUIMoveH, UIShowOnly has no back button; with it, the sprite button goes back.
		Start("UIShowOnly", true);
		Tap(896, 33, 120);
		Assert.Contains(EngineLoop.Log, l => l.EndsWith("LoadLevel Debug"));
	}

	[Fact]
	public void CloneHelperCopiesThroughTheRestoredBinaryFormatter()
	{
		CommRaw.GameKitControl.TouchState touch = new CommRaw.GameKitControl.TouchState();
		touch.PosX = 100;
		CommRaw.GameKitControl.TouchState copy = CloneHelper.Clone(touch);
		touch.PosX = 5;
		Assert.Equal(100, copy.PosX);
	}
}
