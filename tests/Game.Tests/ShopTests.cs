/*
 * Plays the department floor and the shop scenes through taps and drags. The tests cover choosing
 * a shop, the clerk's messages, scrolling the item list, buying by a drop on the register or
 * through the cart, and leaving. They also cover clerk friendship level-ups, trade-ins and esper
 * points. Start builds fresh params with the money, shop and items held, and clears the menu text
 * holders before a scene boots; Open adds the boot and the 360 frames of greeting. Results are
 * read from the screen dump, the engine log and PlayerParam.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class ShopTests
{
	// CE002_S1 sells 304 (slot 2, its ability opens with this clerk), 305 (slot 3, 1000 yen), ...;
	// its trade-in 800 (item 701 for one 584 and two 628) is the 11th entry.
	private const PlayerParam.eShopType cShop = PlayerParam.eShopType.CE002_S1;
	/// <summary>
	/// Layout point of the register, the drop target for a purchase.
	/// </summary>
	private const float cRegiX = 880, cRegiY = 300;

	private static PlayerParam Param { get { return PlayerParam.GetPlayerParam; } }

	// New save data with the money, the shop and the items held, then the scene.
	private static void Start(string scene, uint yen = 0, PlayerParam.eShopType shop = cShop, params int[] items)
	{
		string home = Path.Combine(Path.GetTempPath(), "game-shop-" + Path.GetRandomFileName());
		Directory.CreateDirectory(Path.Combine(home, "Documents"));
		Application.Home = home;
		Global.SetPlayerParam(new PlayerParam());
		Global.SetFieldParam(new FieldParam());
		Global.SetMiscParam(new MiscParam());
		Global.LanguageType = Global.eLanguageType.JA;
		// Clears the menu text holders left by an earlier test before the next boot.
		MENU_SHOP_.Destroy();
		MENU_SYSTEM_.Destroy();
		MENU_ITEMNAME_.Destroy();
		MENU_ITEMHELP_.Destroy();
		Param.Neku.Yen = yen;
		Param.ShopID = shop;
		// Items are given through ItemGet, so their counts follow the same stacking rules as in
		// play.
		foreach (int id in items) ParameterUtility.ItemGet(id, ParameterUtility.eItemGetFlag.Default);
	}

	// The shop after its greeting, taking touches.
	private static void Open(uint yen = 0, PlayerParam.eShopType shop = cShop, params int[] items)
	{
		Start("UI_Shop", yen, shop, items);
		Run.Boot("UI_Shop");
		Run.Frames(360);
	}

	// A tap at a point of the 960x640 layout (y down).
	private static void Tap(float x, float y)
	{
		int f = EngineLoop.Frame + 1;
		Input.AddEvent(f, "down", x, 640 - y);
		Input.AddEvent(f + 2, "up", x, 640 - y);
		Run.Frames(30);
	}

	// Press, hold for the given frames, move in four steps, release.
	private static void Drag(float x0, float y0, float x1, float y1, int hold = 12)
	{
		int f = EngineLoop.Frame + 1;
		Input.AddEvent(f, "down", x0, 640 - y0);
		// The four moves begin after the hold, one frame apart; the release comes two frames after
		// the last move.
		for (int i = 1; i <= 4; i++) Input.AddEvent(f + hold + i, "move", x0 + (x1 - x0) * i / 4, 640 - (y0 + (y1 - y0) * i / 4));
		Input.AddEvent(f + hold + 6, "up", x1, 640 - y1);
		Run.Frames(hold + 40);
	}

	private static bool Shows(string what, string at = "")
	{
		return EngineLoop.ScreenDump().Any(l => l.Contains(what) && l.EndsWith(at));
	}

	[Fact]
	public void TheFloorShowsItsOpenShopsATapMovesTheCursorASecondEntersAndBackGoesToTheField()
	{
		Start("UI_Depart", shop: PlayerParam.eShopType.CE002_D);
		// With shop S2 closed, only three shop entries show and S2's name is absent.
		Param.ShopOpenFlag.OpenArray[(int)PlayerParam.eShopType.CE002_S2] = false;
		Run.Boot("UI_Depart");
		Run.Frames(30);
		Assert.Equal(3, EngineLoop.ScreenDump().Count(l => l.Contains("ShopList anim 1 ")));
		Assert.True(Shows("name_ce002_S3"));
		Assert.False(Shows("name_ce002_S2"));

		// The first tap only moves the cursor to the shop; a second tap on the same spot enters it
		// and records the shop chosen.
		Tap(450, 316);
		Assert.True(Shows("ShopList anim 2 ", "at (232, 254)"));
		Assert.DoesNotContain(EngineLoop.Log, l => l.Contains("LoadLevel UI_Shop"));
		Tap(450, 316);
		Assert.Contains(EngineLoop.Log, l => l.EndsWith("LoadLevel UI_Shop"));
		Assert.Equal(PlayerParam.eShopType.CE002_S3, Param.ShopID);
		Assert.Equal((PlayerParam.eShopType)1, Param.ShopIDDP);

		Start("UI_Depart", shop: PlayerParam.eShopType.CE002_D);
		Run.Boot("UI_Depart");
		Run.Frames(30);
		// The back button at the top right leads to the field.
		Tap(896, 35);
		Assert.Contains(EngineLoop.Log, l => l.EndsWith("LoadLevel Field"));
	}

	[Fact]
	public void TheClerkGreetsFindsAnAbilityOnAnItemHeldAndSpeaksWhenIdle()
	{
		Start("UI_Shop", items: 304);
		Run.Boot("UI_Shop");
		Run.Frames(20);
		Assert.True(Shows("mess_00_1_welcome"));
		Assert.Contains(EngineLoop.Log, l => l.EndsWith("plays 1000"));
		Run.Frames(340);
		Assert.True(Shows("abl_title"));
		Assert.True(Shows("mess_00_1_search_abl"));
		// Finding the ability sets the flag on item 304's entry, the first in the list.
		Assert.True(Param.ItemGet.ItemGetArray[0].IsAbilityFlag);

		Tap(480, 400);
		Assert.False(Shows("abl_title"));
		Assert.True(Shows("\"1/1\""));
		Run.Frames(300);
		Assert.True(Shows("mess_00_1_idle"));
	}

	[Fact]
	public void TheListDragsFlicksAndSnapsAndTheDetailTurnsItsPages()
	{
		Open();
		// A leftward drag with a one-frame hold flicks the list past its end.
		Drag(700, 450, 450, 450, 1);
		Run.Frames(30);
		// Flicked past the end, the list springs back to its last two columns: badge 0 moves
		// from the third column to the first.
		Assert.True(Shows("Bay_Badge anim 0 ", "at (418, 418)"));

		// A long rightward drag brings badge 0 back to the third column.
		Drag(450, 450, 950, 450, 1);
		Run.Frames(120);
		Assert.True(Shows("Bay_Badge anim 0 ", "at (634, 418)"));

		// 305's detail: three pages (dots 11..13); the right arrow, then a drag to the left.
		Tap(560, 556);
		Assert.True(Shows("itemName_J L002"));
		Assert.True(Shows("UI_Shop anim 11 ", "at (160, 600)"));
		// The right arrow turns the detail to its second page.
		Tap(466, 616);
		Run.Frames(20);
		Assert.True(Shows("UI_Shop anim 12 ", "at (160, 600)"));
		Assert.True(Shows("itemHelp_J L002", "at (24, 380)"));
		Drag(400, 450, 100, 450, 1);
		Run.Frames(20);
		Assert.True(Shows("UI_Shop anim 13 ", "at (160, 600)"));
		Assert.True(Shows("ABILITY_NOT", "at (24, 380)"));
	}

	[Fact]
	public void DroppingOnTheRegisterAsksAndBuysOrTheCartBuysAtOnce()
	{
		Open(5000);
		// Dropping item 305 on the register brings up a confirmation, and the tap at (640, 438)
		// confirms it; the 1000-yen price takes 5000 to 4000.
		Drag(560, 556, cRegiX, cRegiY);
		Assert.True(Shows("UI_Shop anim 41 "));
		Tap(640, 438);
		Assert.Equal(1, ParameterUtility.GetItemNum(305));
		Assert.True(Shows("mess_00_1_item_buy"));
		Assert.True(Shows("\"4,000\""));

		// Tapping the register switches it to the cart; after that a drop buys at once, taking
		// 4000 to 3000.
		Tap(cRegiX, cRegiY);
		Assert.True(Shows("UI_Shop anim 26 "));
		Drag(560, 556, cRegiX, cRegiY);
		Assert.False(Shows("UI_Shop anim 41 "));
		Assert.Equal(2, ParameterUtility.GetItemNum(305));
		Assert.True(Shows("\"3,000\""));
	}

	[Fact]
	public void ExitSaysFarewellSavesAndGoesBackToTheFloorOrTheField()
	{
		Open(5000);
		Drag(560, 556, cRegiX, cRegiY);
		Tap(640, 438);
		// The exit tap is built by hand, so the farewell can be checked 5 frames in, before the
		// scene changes.
		int f = EngineLoop.Frame + 1;
		Input.AddEvent(f, "down", 890, 640 - 47);
		Input.AddEvent(f + 2, "up", 890, 640 - 47);
		Run.Frames(5);
		Assert.True(Shows("mess_00_1_exit"));
		Run.Frames(30);
		Assert.Contains(EngineLoop.Log, l => l.EndsWith("LoadLevel UI_Depart"));
		Assert.Equal(PlayerParam.eShopType.CE002_D, Param.ShopID);
		// The one purchase took 1000 yen and added 1000 friendship to the clerk.
		Assert.Equal(4000u, Param.Neku.Yen);
		Assert.Equal(1000u, Param.ShopCast[0].Friendship);

		// A shop opened as NO001_S1 leaves straight to the field instead of a floor.
		Open(shop: PlayerParam.eShopType.NO001_S1);
		Tap(890, 47);
		Run.Frames(30);
		Assert.Contains(EngineLoop.Log, l => l.EndsWith("LoadLevel Field"));
	}

	[Fact]
	public void WithoutEnoughMoneyTheDropBuysNothing()
	{
		// 999 yen is one short of item 305's price, so the drop neither asks nor buys.
		Open(999);
		Drag(560, 556, cRegiX, cRegiY);
		Assert.False(Shows("UI_Shop anim 41 "));
		Assert.True(Shows("\"999\""));
		Assert.Equal(0, ParameterUtility.GetItemNum(305));
	}

	[Fact]
	public void FriendshipReachingTheTriggerLevelsTheClerkUpAndPutsHerNextItemOnSale()
	{
		Start("UI_Shop", 5000);
		// Starting at 999, each purchase adds 1000 friendship; the first purchase does not level
		// the clerk up, the second does.
		Param.ShopCast[0].Friendship = 999;
		Run.Boot("UI_Shop");
		Run.Frames(360);
		Drag(560, 556, cRegiX, cRegiY);
		Tap(640, 438);
		Assert.True(Shows("\"12.4%\""));
		Assert.False(Shows("lvup_title"));

		Drag(560, 556, cRegiX, cRegiY);
		Tap(640, 438);
		Assert.True(Shows("lvup_title"));
		// The level-2 item, 307, is on sale now.
		Assert.True(Shows("lvup_item menu_itemName_J L004"));
		Assert.True(Shows("\"2\"", "at (84, 200)"));
		Tap(480, 400);
		Assert.False(Shows("lvup_title"));
	}

	[Fact]
	public void ATradeInNeedsItsItemsAndTakesThemWhenMet()
	{
		Open();
		// Scrolls to the end of the list, where the trade-in entry sits.
		Drag(700, 450, 450, 450, 1);
		Run.Frames(30);
		// Without the items it needs, the trade-in shows a message and leaves the quest flag
		// unset.
		Drag(884, 450, cRegiX, cRegiY);
		Assert.True(Shows("ITEM_FULL_s"));
		Tap(480, 400);
		Assert.False(Param.ShopQuestFlag[0]);

		// Holding one 584 and two 628, the trade asks for confirmation, then swaps them for one
		// 701 and sets the quest flag.
		Open(0, cShop, 584, 628, 628);
		Drag(700, 450, 450, 450, 1);
		Run.Frames(30);
		Drag(884, 450, cRegiX, cRegiY);
		Assert.True(Shows("CHANGE_QUEST"));
		Tap(640, 438);
		Assert.True(Param.ShopQuestFlag[0]);
		Assert.Equal(1, ParameterUtility.GetItemNum(701));
		Assert.Equal(0, ParameterUtility.GetItemNum(584));
		Assert.Equal(0, ParameterUtility.GetItemNum(628));
	}

	[Fact]
	public void APriceOfTenThousandOrMoreGivesAnEsperPoint()
	{
		Start("UI_Shop", 20000, PlayerParam.eShopType.CE002_S4);
		// Marks the tenth item's ability as found before the boot.
		Param.ItemGet.ItemGetArray[9].IsAbilityFlag = true;
		Run.Boot("UI_Shop");
		Run.Frames(360);
		// The first purchase takes 20000 to 8000, a 12,000-yen price, and gives one esper point;
		// the second costs 1,000 yen and gives none.
		Drag(560, 454, cRegiX, cRegiY);
		Tap(640, 438);
		Assert.True(Shows("\"8,000\""));
		Assert.Equal(1u, Param.Report.EsperPoint);
		Tap(480, 400);

		Drag(560, 556, cRegiX, cRegiY);
		Tap(640, 438);
		Assert.True(Shows("\"7,000\""));
		Assert.Equal(1u, Param.Report.EsperPoint);
	}
}
