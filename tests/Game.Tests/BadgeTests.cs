/*
 * Drives the badge screen end to end and checks its badge rules directly. Each screen test builds
 * a fixed player with Player and installs it through Start, which gives a fresh home folder and
 * boots the scene. It then feeds timed touches through Tap and Drag and checks the screen dump,
 * the engine log and the player record, which Back writes. The rule tests reach the nested MBWORK
 * type by reflection: Work installs a player and runs MB_InitBdgPstLst, while Call, Get and Item
 * invoke its methods and read its properties and list entries by name.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

public class BadgeTests
{
	// A player with badge 0 (Human class) set in slot 1 of deck 1, four open slots (two of item
	// 402), 5000 yen, 13 stock badges (ids 5, 1, 2, 3, 3, 3, 10..16; ids 10..16 with battle counts)
	// and two master stacks (id 20 x3, id 280 x2). Class is 1 + id % 5 in Data/badge.
	private static readonly ushort[] cStock = { 5, 1, 2, 3, 3, 3, 10, 11, 12, 13, 14, 15, 16 };

	/// <summary>
	/// Each call builds a new record, so a test that edits its player leaves the others untouched.
	/// </summary>
	private static PlayerParam Player()
	{
		PlayerParam p = new PlayerParam();
		p.Neku.Yen = 5000;
		p.StockItem.StockItemArray[402].Num = 2;
		p.SetBadge.SetBadgeArray[0].ID = 0;
		p.SetBadge.SetBadgeArray[0].Level = 2;
		for (int i = 0; i < cStock.Length; i++)
		{
			p.StockBadge.StockBadgeArray[i].ID = cStock[i];
			p.StockBadge.StockBadgeArray[i].Level = 1;
			// Only entries 6 and up get counts, i * 7 % 5: ids 10 to 16 get 2, 4, 1, 3, 0, 2 and
			// 4, so the battle-count sort puts 11 and 16 first, then 13.
			p.StockBadge.StockBadgeArray[i].BattleCount = (uint)(i >= 6 ? i * 7 % 5 : 0);
		}
		p.MasterBadge.MasterBadgeArray[0].ID = 20;
		p.MasterBadge.MasterBadgeArray[0].Num = 3;
		p.MasterBadge.MasterBadgeArray[1].ID = 280;
		p.MasterBadge.MasterBadgeArray[1].Num = 2;
		return p;
	}

	private static PlayerParam Start(Action<PlayerParam> change = null)
	{
		// A random folder per test keeps files saved by one test out of the next.
		Application.Home = Path.Combine(Path.GetTempPath(), "game-badge-" + Path.GetRandomFileName());
		Directory.CreateDirectory(Path.Combine(Application.Home, "Documents"));
		PlayerParam p = Player();
		// The change runs before the record is installed, so the scene boots with it.
		if (change != null) change(p);
		Global.SetPlayerParam(p);
		Global.SetMiscParam(new MiscParam());
		Run.Boot("UI_Badge");
		Run.Frames(20);
		return p;
	}

	// Points of the 960x640 layout (y down); the input takes screen pixels (y up).
	private static void Tap(float x, float y)
	{
		int f = EngineLoop.Frame + 1;
		// Layout y is flipped for the input: a point at y 120 is sent as 520.
		Input.AddEvent(f, "down", x, 640 - y);
		Input.AddEvent(f + 2, "up", x, 640 - y);
		// The release comes two frames after the press; the 20 frames let the tap's result reach
		// the screen.
		Run.Frames(20);
	}

	// Press and hold (12 frames, past the 8-frame hold), move, release; then frames for the
	// release flick to die out.
	private static void Drag(float x0, float y0, float x1, float y1)
	{
		int f = EngineLoop.Frame + 1;
		Input.AddEvent(f, "down", x0, 640 - y0);
		// The first move waits 12 frames so the press counts as a hold; the midpoint move gives
		// the drag a path rather than a jump.
		Input.AddEvent(f + 12, "move", (x0 + x1) / 2, 640 - (y0 + y1) / 2);
		Input.AddEvent(f + 14, "move", x1, 640 - y1);
		Input.AddEvent(f + 16, "up", x1, 640 - y1);
		Run.Frames(110);
	}

	private static bool Shows(string what, string at = "")
	{
		// The default at is empty, and every line ends with the empty string, so it then matches
		// anywhere.
		return EngineLoop.ScreenDump().Any(l => l.Contains(what) && l.EndsWith(at));
	}

	private static string Grid(int row, int col)
	{
		// Columns step 104 and rows 120 from (532, 230): Grid(1, 0) gives "at (532, 350)".
		return "at (" + (532 + 104 * col) + ", " + (230 + 120 * row) + ")";
	}

	private static string Slot(int slot)
	{
		// Slot(1) gives "at (246, 88)".
		return "at (" + (130 + 116 * slot) + ", 88)";
	}

	private const string cBadge = "Bay/Bay_Badge anim ";

	[Fact]
	public void TheGridSelectsABadgeForTheDetailPagesScrollsAndSwitchesToTheMasterTab()
	{
		Start();
		Assert.True(Shows(cBadge + "5 frame 0", Grid(0, 0)));
		Tap(776, 400);
		Assert.True(Shows("text \"011\""));
		Assert.True(Shows("menu_bdgName_J L011"));
		Tap(460, 610);
		Run.Frames(20);
		Assert.True(Shows("UI_Badge anim 25 ", "at (176, 600)"));
		Assert.True(Shows("menu_bdgHelp1_J L011"));

		int f = EngineLoop.Frame + 1;
		// These events are raw screen pixels with no flip: y rises from 140 to 290 in six 25-pixel
		// steps two frames apart, released at once with no hold, so the grid scrolls instead of
		// picking a badge up.
		Input.AddEvent(f, "down", 700, 140);
		for (int i = 1; i <= 6; i++) Input.AddEvent(f + 2 * i, "move", 700, 140 + 25 * i);
		Input.AddEvent(f + 14, "up", 700, 290);
		Run.Frames(60);
		Assert.True(Shows(cBadge + "12 frame 0", Grid(1, 0)));

		Tap(800, 615);
		Run.Frames(20);
		Assert.True(Shows("UI_Badge anim 32 "));
		Assert.True(Shows(cBadge + "20 frame 0", Grid(0, 0)));
		Assert.True(Shows(cBadge + "280 frame 0", Grid(0, 1)));
	}

	[Fact]
	public void ABadgeIsSetByDragWithinTheClassLimitTakenOffAndTheDeckChosen()
	{
		PlayerParam p = Start();
		// Stock index 1, badge 1, goes onto slot 1.
		Drag(672, 270, 280, 120);
		Assert.True(Shows(cBadge + "1 frame 0", Slot(1)));

		// Badge 5 is class 1 + 5 % 5 = 1, the same Human class as badge 0 already set, so the
		// class limit refuses it.
		Drag(568, 270, 400, 120);
		Assert.True(Shows("menu_bdgSys_J ERROR_NO_SETBADGE_P"));
		Assert.False(Shows(cBadge + "5 frame 0", Slot(2)));
		Tap(480, 394);
		// The error window is closed and given 90 frames to go before the next drag.
		Run.Frames(90);

		// Dragging the set badge 0 back onto the grid takes it off; it then shows first in the
		// grid.
		Drag(160, 120, 700, 400);
		Assert.False(Shows(cBadge + "0 frame 0", Slot(0)));
		Assert.True(Shows(cBadge + "0 frame 0", Grid(0, 0)));

		Tap(50, 120);
		Assert.True(Shows("UI_Badge_Plate anim 9 ", "at (12, 182)"));
		Tap(50, 410);
		Assert.True(Shows("UI_Item/UI_Plate anim 12 ", "at (0, 70)"));
		Assert.True(Shows("UI_Badge anim 5 ", "at (8, 94)"));

		Tap(885, 36);
		Run.Frames(30);
		// After Back the chosen deck is 2, deck 1's saved row keeps slot 0 empty and badge 1 in
		// slot 1, and the set list no longer holds badge 1.
		Assert.Equal(2, p.Neku.Deck);
		Assert.Equal(65535, p.DeckBadge.DeckBadgeArray[0, 0].ID);
		Assert.Equal(1, p.DeckBadge.DeckBadgeArray[0, 1].ID);
		Assert.Equal(65535, p.SetBadge.SetBadgeArray[1].ID);
	}

	[Fact]
	public void ABadgeDroppedOnTheExchangeIsSoldThroughTheWindowOrAtOnceAndTheSaleIsSaved()
	{
		PlayerParam p = Start();
		// Column 3 of row 0 is stock index 3, one of the three badge 3s, which opens the sale
		// window at 50 for one.
		Drag(880, 270, 880, 140);
		Assert.True(Shows("menu_bdgSys_J BADGE_SELL"));
		Assert.True(Shows("text \"50\"", "at (566, 402)"));
		Tap(652, 334);
		// Three taps on the count button raise it to 3, and the price to 3 x 50 = 150; confirming
		// gives 5,000 + 150 = 5,150.
		Tap(652, 334);
		Tap(652, 334);
		Assert.True(Shows("text \"3\"", "at (510, 322)"));
		Assert.True(Shows("text \"150\"", "at (566, 402)"));
		Tap(640, 494);
		Run.Frames(20);
		Assert.True(Shows("text \"5,150\""));

		// This switches to selling at once: badge 2 is sold with no window, and 5,150 + 50 =
		// 5,200.
		Tap(880, 96);
		Assert.True(Shows("UI_Badge anim 23 ", "at (824, 72)"));
		Drag(776, 270, 880, 140);
		Assert.False(Shows("menu_bdgSys_J BADGE_SELL"));
		Assert.True(Shows("text \"5,200\""));

		Tap(885, 36);
		Run.Frames(30);
		Assert.Equal(5200u, p.Neku.Yen);
		Assert.True(p.Neku.IsCheckBadge);
		Assert.DoesNotContain(p.StockBadge.StockBadgeArray, b => b.ID == 3 || b.ID == 2);
		// 13 stock badges less three 3s and one 2 leave 9.
		Assert.Equal(9, p.StockBadge.StockBadgeArray.Count(b => b.ID != 65535));
	}

	[Fact]
	public void AFullWalletShowsTheErrorOnceAndTheNextSaleStaysAtTheCap()
	{
		// At 99,999 yen the first sale shows MONEY_FULL.
		PlayerParam p = Start(q => q.Neku.Yen = 99999);
		Drag(776, 270, 880, 140);
		Assert.True(Shows("menu_bdgSys_J MONEY_FULL"));
		Tap(480, 394);
		Run.Frames(90);
		Tap(880, 96);
		Drag(776, 270, 880, 140);
		// With the window closed and the at-once mode on, the next drop leaves the money at 99,999
		// while badge 2 is gone from stock.
		Assert.True(Shows("text \"99,999\""));
		Tap(885, 36);
		Run.Frames(30);
		Assert.Equal(99999u, p.Neku.Yen);
		Assert.DoesNotContain(p.StockBadge.StockBadgeArray, b => b.ID == 2);
	}

	[Fact]
	public void TheSortWindowOrdersBothListsAndStoresTheChoice()
	{
		PlayerParam p = Start();
		Assert.Equal(PlayerParam.eBadgeSortType.None, p.Neku.BadgeSortMode);
		Tap(665, 35);
		Assert.True(Shows("menu_bdgSys_J BADGE_SORT"));
		Tap(480, 400);
		Run.Frames(20);
		// Battle counts are the ones traced in Player: 4 for ids 11 and 16, then 3 for id 13.
		Assert.Equal(PlayerParam.eBadgeSortType.BattleCount, p.Neku.BadgeSortMode);
		Assert.True(Shows(cBadge + "11 frame 0", Grid(0, 0)));
		Assert.True(Shows(cBadge + "16 frame 0", Grid(0, 1)));
		Assert.True(Shows(cBadge + "13 frame 0", Grid(0, 2)));

		Tap(665, 35);
		Tap(480, 188);
		Run.Frames(20);
		Assert.Equal(PlayerParam.eBadgeSortType.Number, p.Neku.BadgeSortMode);
		Assert.True(Shows(cBadge + "1 frame 0", Grid(0, 0)));
		Assert.True(Shows(cBadge + "2 frame 0", Grid(0, 1)));
		Assert.True(Shows(cBadge + "3 frame 0", Grid(0, 2)));
	}

	[Fact]
	public void HelpTurnsItsPagesAndBackSavesAndLoadsTheTopMenu()
	{
		PlayerParam p = Start();
		Tap(775, 35);
		Assert.True(Shows("menu_helpMess_J badge_s01"));
		Assert.True(Shows("menu_helpMess_J badge_s08"));
		Tap(786, 598);
		Assert.True(Shows("menu_helpMess_J badge_02"));
		Tap(674, 42);
		Tap(295, 406);
		Assert.True(Shows("menu_helpMess_J badge_06"));
		Tap(806, 42);
		Run.Frames(20);
		Assert.False(Shows("UI_MingleHelp"));

		// The record is edited after boot; Back writes the screen's own list, so slot 0 comes back
		// as badge 0 at level 2.
		p.SetBadge.SetBadgeArray[0].ID = 65535;
		Tap(885, 36);
		Run.Frames(30);
		Assert.Contains(EngineLoop.Log, l => l.EndsWith("LoadLevel UI_Top"));
		Assert.Equal(0, p.SetBadge.SetBadgeArray[0].ID);
		Assert.Equal(2, p.SetBadge.SetBadgeArray[0].Level);
		Assert.True(p.Neku.IsBadgeAutoSort);
	}

	[Fact]
	public void BackIsRefusedWithMoreThan200BadgesHeld()
	{
		Start(q =>
		{
			// 200 in stock and the set badge: one over the limit.
			for (int i = 0; i < 200; i++)
			{
				// Ids 0 to 199, one each; with the set badge 0 that is 201 held, one over 200,
				// which the error text reports.
				q.StockBadge.StockBadgeArray[i].ID = (ushort)(i % 280);
				q.StockBadge.StockBadgeArray[i].Level = 1;
			}
		});
		Tap(885, 36);
		Run.Frames(30);
		Assert.True(Shows("menu_bdgSys_J ERROR_OVER_BADGE_1 1"));
		Assert.Contains(EngineLoop.Log, l => l.EndsWith("Menu_Msystem_kinshi"));
		// A refused Back must not leave the screen.
		Assert.DoesNotContain(EngineLoop.Log, l => l.Contains("LoadLevel UI_Top"));
	}

	//-The badge rules, through MBWORK----------------------------------------------------------

	private static object Work(PlayerParam p)
	{
		// The player is installed first so the new work object's lists are built from it.
		Global.SetPlayerParam(p);
		Type t = typeof(UIBadgeLayout).GetNestedType("MBWORK", BindingFlags.NonPublic);
		// True allows a non-public constructor.
		object w = Activator.CreateInstance(t, true);
		Call(w, "MB_InitBdgPstLst");
		return w;
	}

	private static object Call(object o, string name, params object[] args)
	{
		// The method is found by name among instance methods of any access; the tests cast each
		// argument to its parameter type, such as (ushort)1.
		return o.GetType().GetMethod(name, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance).Invoke(o, args);
	}

	private static object Get(object o, string name)
	{
		// Only public properties are found this way.
		return o.GetType().GetProperty(name).GetValue(o);
	}

	private static object Item(object w, string list, int i)
	{
		return ((Array)Get(w, list)).GetValue(i);
	}

	[Fact]
	public void AMasterBadgeStacksOnItsEntryUpTo99AndANewOneGoesFirst()
	{
		PlayerParam p = Player();
		// Badge 280's stack starts at 98, so one more reaches 99 and a further add leaves it
		// there.
		p.MasterBadge.MasterBadgeArray[1].Num = 98;
		object w = Work(p);
		object b = Item(w, "mstLst", 1);
		Assert.True((bool)Call(w, "S_MstLst_Set", b));
		Assert.Equal((ushort)99, Get(Item(w, "mstLst", 1), "num"));
		Call(w, "S_MstLst_Set", Item(w, "mstLst", 1));
		Assert.Equal((ushort)99, Get(Item(w, "orgMstLst", 1), "num"));

		// Stock index 6 is badge 10, not yet a master; it takes entry 0 and pushes 20 down to 1.
		object n = Item(w, "stkLst", 6);
		Assert.True((bool)Call(w, "S_MstLst_Set", n));
		Assert.Equal((ushort)10, Get(Item(w, "mstLst", 0), "id"));
		Assert.Equal((ushort)20, Get(Item(w, "mstLst", 1), "id"));
	}

	[Fact]
	public void ALoadPacksTheSavedBadgesAndClearsWhatTheLastLoadLeft()
	{
		PlayerParam p = Player();
		object w = Work(p);
		// These edits come after Work built its lists, so only the load sees them: badge 1 drops
		// out of stock, the freed entry ends it as 65535, and 280 moves up in the master list.
		p.StockBadge.StockBadgeArray[1].ID = 65535;
		p.MasterBadge.MasterBadgeArray[0].ID = 65535;
		Call(w, "MB_LoadGlobalBadgeData");
		ushort[] stock = { 5, 2, 3, 3, 3, 10, 11, 12, 13, 14, 15, 16, 65535 };
		for (int i = 0; i < stock.Length; i++)
		{
			Assert.Equal(stock[i], Get(Item(w, "orgStkLst", i), "id"));
		}
		Assert.Equal((ushort)280, Get(Item(w, "orgMstLst", 0), "id"));
		Assert.Equal((ushort)65535, Get(Item(w, "orgMstLst", 1), "id"));
	}

	[Fact]
	public void TheClassLimitAllowsOneHumanAndCountsMatchingPsychicsForTwoAndThreeCountBadges()
	{
		PlayerParam p = Player();
		// Slot 1: badge 0 (Human); slot 2: badge 64 and slot 3: badge 128, both with psychic 0.
		p.SetBadge.SetBadgeArray[1].ID = 64;
		p.SetBadge.SetBadgeArray[2].ID = 128;
		object w = Work(p);
		object sel = Get(w, "selBdg");
		sel.GetType().GetMethod("Copy").Invoke(sel, new[] { Item(w, "stkLst", 0) });
		// The argument is a zero-based slot index: the selected badge 5, a Human, is refused at
		// index 1 beside badge 0 but allowed at index 0, where it replaces it.
		Assert.False((bool)Call(w, "MB_BadgeClassLimitCheck", (ushort)1));
		Assert.True((bool)Call(w, "MB_BadgeClassLimitCheck", (ushort)0));

		// A TwoCount badge with psychic 0: refused with both matches set, allowed onto slot 3
		// (one match left); a ThreeCount one is allowed with both.
		sel.GetType().GetProperty("id").SetValue(sel, (ushort)192);
		sel.GetType().GetProperty("bdgclass").SetValue(sel, (ushort)PlayerParam.eBadgeClass.TwoCount);
		sel.GetType().GetProperty("psyID").SetValue(sel, (ushort)0);
		// Index 3 is empty, so both psychic-0 badges would stay and TwoCount refuses; index 2
		// replaces badge 128, leaving one match.
		Assert.False((bool)Call(w, "MB_BadgeClassLimitCheck", (ushort)3));
		Assert.True((bool)Call(w, "MB_BadgeClassLimitCheck", (ushort)2));
		sel.GetType().GetProperty("bdgclass").SetValue(sel, (ushort)PlayerParam.eBadgeClass.ThreeCount);
		Assert.True((bool)Call(w, "MB_BadgeClassLimitCheck", (ushort)3));
	}

	[Fact]
	public void TheWalletTierComesFromItems338To340AndCapsTheMoney()
	{
		PlayerParam p = Player();
		object w = Work(p);
		Assert.Equal((ushort)0, Call(w, "MB_GetNekuWalletNum"));
		p.StockItem.StockItemArray[339].Num = 1;
		// Item 339 alone gives tier 2, and item 340 raises it to 3.
		Assert.Equal((ushort)2, Call(w, "MB_GetNekuWalletNum"));
		p.StockItem.StockItemArray[340].Num = 1;
		Assert.Equal((ushort)3, Call(w, "MB_GetNekuWalletNum"));

		w.GetType().GetProperty("money").SetValue(w, 1000000u);
		// 1,000,000 is within the tier 3 cap, so nothing changes and false comes back; tiers 2 and
		// 1 return true and lower the money to 999,999 and 99,999.
		Assert.False((bool)Call(w, "MB_NekuMoneyMaxCheck", (ushort)3));
		Assert.True((bool)Call(w, "MB_NekuMoneyMaxCheck", (ushort)2));
		Assert.Equal(999999u, Get(w, "money"));
		Assert.True((bool)Call(w, "MB_NekuMoneyMaxCheck", (ushort)1));
		Assert.Equal(99999u, Get(w, "money"));
	}

	[Fact]
	public void TheSellPriceIsHalfOfBasePlusTheLevelStepsAndZeroForAnUnsellableBadge()
	{
		object w = Work(Player());
		// Price is (base + step x (level - 1)) / 2: (100 + 20 x 2) / 2 = 70 at level 3, and (100 -
		// 15 x 2) / 2 = 35 with a negative step.
		Assert.Equal(50u, Call(w, "MB_GetBadgePrice", 100u, (short)20, (ushort)1));
		Assert.Equal(70u, Call(w, "MB_GetBadgePrice", 100u, (short)20, (ushort)3));
		Assert.Equal(35u, Call(w, "MB_GetBadgePrice", 100u, (short)-15, (ushort)3));
		Assert.Equal(0u, Call(w, "MB_GetBadgePrice", 10000000u, (short)20, (ushort)3));
	}

	[Fact]
	public void TheSortOrdersGoByNumberThenLevelByPsychicTableAndBackToTheStoredOrder()
	{
		PlayerParam p = Player();
		// Making stock index 4 (a badge 3) level 3 puts it first among the three 3s in number
		// order, as nowLv at index 2 shows.
		p.StockBadge.StockBadgeArray[4].Level = 3;
		object w = Work(p);
		Func<int, ushort> id = i => (ushort)Get(Item(w, "stkLst", i), "id");
		Call(w, "MB_BadgeDataSort", (ushort)0, PlayerParam.eBadgeSortType.Number);
		Assert.Equal(new ushort[] { 1, 2, 3, 3, 3, 5, 10 }, Enumerable.Range(0, 7).Select(id));
		Assert.Equal((ushort)3, Get(Item(w, "stkLst", 2), "nowLv"));
		// Empty entries stay after the 13 badges.
		Assert.Equal((ushort)65535, id(13));

		// Psychic order: the sort table rank of the psychic (id % 64 in Data/badge); badges 3, 5,
		// 1, 2 and 12 rank 14, 16, 24, 25 and 30, and badge 15 (an ability badge) comes last.
		Call(w, "MB_BadgeDataSort", (ushort)0, PlayerParam.eBadgeSortType.Psychic);
		Assert.Equal(new ushort[] { 3, 3, 3, 5, 1, 2, 12 }, Enumerable.Range(0, 7).Select(id));
		Assert.Equal((ushort)15, id(12));

		Call(w, "MB_BadgeDataSort", (ushort)0, PlayerParam.eBadgeSortType.None);
		Assert.Equal(cStock, Enumerable.Range(0, 13).Select(id));
	}
}
