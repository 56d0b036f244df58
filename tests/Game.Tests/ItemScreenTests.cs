/*
 * Exercises the item and equipment screen of the "UI" scene. Start builds fresh params with Neku,
 * Shiki as partner, fixed stats, and the given items, then Boot loads the scene over those params.
 * Tap and Drag queue input against frame numbers. A drag from a list cell to a gear or food slot
 * equips, eats, plays, or fails with an error window. Assertions read icons and numbers drawn at
 * layout positions, or read the params back after the screen saves them.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// This class has no teardown, because every test calls Start, which resets the home, the language
/// and all three params.
/// </summary>
public class ItemScreenTests
{
	// Item ids of the tables in src/Resources/Data: equipment 304.. (head 304 and 310, top 305),
	// food 584.., the music item 645, the game-clear item 712, Shiki's defence seal 717 and the
	// stomach item 741.
	private static PlayerParam Start(params int[] items)
	{
		string home = Path.Combine(Path.GetTempPath(), "game-item-" + Path.GetRandomFileName());
		Directory.CreateDirectory(Path.Combine(home, "Documents"));
		Application.Home = home;
		// The layout below is the Japanese one.
		Global.LanguageType = Global.eLanguageType.JA;
		Global.SetPlayerParam(new PlayerParam());
		Global.SetFieldParam(new FieldParam());
		Global.SetMiscParam(new MiscParam());
		PlayerParam p = PlayerParam.GetPlayerParam;
		// The fixed stats give the gain checks known inputs. For example, Neku's AtkBase of 10 is
		// drawn as "10" at (674, 200).
		p.Neku.Partner = PlayerParam.ePartnerType.Shiki;
		p.Neku.Brave = 4;
		p.Neku.LevelMax = 3;
		p.Neku.AtkBase = 10;
		p.Neku.DefBase = 8;
		p.Partner.PartnerArray[0].AtkBase = 7;
		p.Partner.PartnerArray[0].DefBase = 6;
		p.Partner.PartnerArray[0].Brave = 3;
		p.Partner.PartnerArray[0].Sync = 20;
		// The items are added after the params are replaced, in argument order, so repeated ids
		// such as 304, 304 give two of that item.
		foreach (int id in items) ParameterUtility.ItemGet(id, ParameterUtility.eItemGetFlag.Default);
		return p;
	}

	private static void Boot()
	{
		// The scene is booted over the current params, so a test can change p between boots and
		// boot again.
		Run.Boot("UI");
		Run.Frames(20);
	}

	// Screen points are given in the 960x640 layout (y down).
	private static void Tap(float x, float y)
	{
		int f = EngineLoop.Frame + 1;
		Input.AddEvent(f, "down", x, 640 - y);
		Input.AddEvent(f + 2, "up", x, 640 - y);
		Run.Frames(30);
	}

	// Rests on the item, then carries it to the point and lets go.
	private static void Drag(float x, float y, float tox, float toy)
	{
		int f = EngineLoop.Frame + 1;
		Input.AddEvent(f, "down", x, 640 - y);
		// The finger stays on the item for 12 frames, moves to the midpoint, reaches the target
		// two frames later, and lifts at f+16. The call then runs 40 frames in all.
		Input.AddEvent(f + 12, "move", (x + tox) / 2, 640 - (y + toy) / 2);
		Input.AddEvent(f + 14, "move", tox, 640 - toy);
		Input.AddEvent(f + 16, "up", tox, 640 - toy);
		Run.Frames(40);
	}

	/// <summary>
	/// Column 0 is centred at 524 + 48 = 572, and each further column adds 104. Row 0 is centred at
	/// 240 + 50 = 290.
	/// </summary>
	private static float CellX(int col) { return 524 + 104 * col + 48; }
	private static float CellY(int row) { return 240 + 102 * row + 50; }
	/// <summary>
	/// The array holds slots 0 to 4. The tests use slot 4 for food and the music item.
	/// </summary>
	private static float SlotX(int slot) { return new float[] { 196, 296, 396, 496, 608 }[slot]; }
	private const float cSlotY = 144;
	private const float cSortY = 612;

	private static bool Shows(string what, string at = "")
	{
		return EngineLoop.ScreenDump().Any(l => l.Contains(what) && l.EndsWith(at));
	}

	[Fact]
	public void TheListSortsByCategoryAndAnItemDraggedOntoAGearSlotIsWornWithItsGains()
	{
		// The first cell holds item 304. Dragging it onto slot 0 wears one, and the drawn count
		// and the +10 and +1 gains are checked at their positions.
		Start(304, 304, 305, 584);
		Boot();
		Assert.True(Shows("ItemIcon anim 1 ", "at (636, 244)"));
		Drag(CellX(0), CellY(0), SlotX(0), cSlotY);
		Assert.True(Shows("ItemIcon anim 0 ", "at (148, 96)"));
		Assert.True(Shows("text \"1\"", "at (616, 322)"));
		Assert.True(Shows("text \"+10\"", "at (172, 200)"));
		Assert.True(Shows("text \"+1\"", "at (425, 200)"));

		// The sort button at (822, 612) reorders the list, so a different icon takes the first
		// cell.
		Tap(800 + 22, cSortY);
		Assert.True(Shows("ItemIcon anim 280 ", "at (532, 244)"));
		Assert.False(Shows("ItemIcon anim 1 ", "at (636, 244)"));
		// The selected food lights only the food slot.
		Assert.True(Shows("UI_Etc anim 71 ", "at (556, 92)"));
		Assert.False(Shows("UI_Etc anim 71 ", "at (144, 92)"));
	}

	[Fact]
	public void AfterTheGameClearThePartnerButtonsSwitchThePartnerAndTheIconSwapsTheView()
	{
		PlayerParam p = Start(304);
		// Item 712 is not held in this first run, so the partner button at (451, 35) leaves Shiki
		// in place.
		Boot();
		Tap(451, 35);
		Assert.Equal(PlayerParam.ePartnerType.Shiki, p.Neku.Partner);

		p = Start(304, 712);
		Boot();
		Assert.True(Shows("text \"10\"", "at (674, 200)"));
		// The icon at (75, 148) swaps the stats area to the partner view.
		Tap(75, 148);
		Run.Frames(20);
		// Shiki's attack in the partner view.
		Assert.True(Shows("text \"7\"", "at (674, 200)"));
		Tap(451, 35);
		Assert.Equal(PlayerParam.ePartnerType.Joshua, p.Neku.Partner);
		// Joshua has no AtkBase set in Start, so his view draws 0.
		Assert.True(Shows("text \"0\"", "at (674, 200)"));
	}

	[Fact]
	public void TheDetailTurnsThroughThreePagesTheHelpThroughNineAndAFailedMealShowsTheError()
	{
		Start(304, 584, 584);
		Boot();
		// Each tap on (466, 616) turns the detail to its next page. The three checks read the
		// first, second and third pages.
		Tap(466, 616);
		Run.Frames(20);
		Assert.True(Shows("itemHelp_"));
		Tap(466, 616);
		Run.Frames(20);
		Assert.True(Shows("ABILITY_NOT"));
		Tap(466, 616);
		Run.Frames(20);
		Assert.True(Shows("EQUIP_HEAD"));

		Tap(778, 35);
		Assert.True(Shows("soubi_s01"));
		// Eight page turns go from s01 to s09.
		for (int i = 0; i < 8; i++) Tap(786, 598);
		Assert.True(Shows("soubi_s09"));
		Assert.True(Shows("soubi_09"));
		Tap(806, 42);
		Assert.False(Shows("soubi_"));

		// Both drags take the food in cell 1 to slot 4. The second drag is refused with the error
		// window, which the button at (480, 394) closes.
		Drag(CellX(1), CellY(0), SlotX(4), cSlotY);
		Drag(CellX(1), CellY(0), SlotX(4), cSlotY);
		Assert.True(Shows("ERROR_NO_EAT_s"));
		Tap(480, 394);
		Assert.False(Shows("ERROR_NO_EAT_s"));
	}

	[Fact]
	public void EatingRaisesThePartnersSyncWithATasteVoiceAndTheStomachRefillsOnANewDay()
	{
		PlayerParam p = Start(585, 585);
		Boot();
		Drag(CellX(0), CellY(0), SlotX(4), cSlotY);
		// 585: base sync 3, Neku's taste 1 (multiplier 75): 3 * 75 / 10 = 22 more.
		Assert.True(Shows("STAT_SYNC 42"));
		Assert.Contains(EngineLoop.Log, l => l.EndsWith("plays STRM_neku_fld_notgoot_S01"));
		// The back button stores the screen's changes into p, which is read below.
		Tap(897, 35);
		Assert.Equal(42, p.Partner.PartnerArray[0].Sync);
		Assert.Equal(4, p.Neku.Equip.StomackMax);

		// The same day: no refill, and food 585 fills two of the stomach's marks.
		p.Neku.Equip.Food = PlayerParam.cEmptyItem;
		p.Neku.Equip.StomackMax = 1;
		Boot();
		Drag(CellX(0), CellY(0), SlotX(4), cSlotY);
		Assert.True(Shows("ERROR_NO_EAT_TODAY_s"));

		// Another day, or holding item 741, refills it.
		p.equipEnterTime = 1;
		Boot();
		Drag(CellX(0), CellY(0), SlotX(4), cSlotY);
		Assert.False(Shows("ERROR_NO_EAT_TODAY_s"));
		ParameterUtility.ItemGet(741, ParameterUtility.eItemGetFlag.Default);
		// With today's value restored, only holding item 741 allows the meal.
		p.equipEnterTime = ParameterUtility.EnterTimeCalc();
		Boot();
		Drag(CellX(0), CellY(0), SlotX(4), cSlotY);
		Assert.False(Shows("ERROR_NO_EAT_TODAY_s"));
	}

	[Fact]
	public void AMusicItemChangesTheMenuBGM()
	{
		Start(645);
		Boot();
		Assert.DoesNotContain(EngineLoop.Log, l => l.EndsWith(" starts"));
		Drag(CellX(0), CellY(0), SlotX(4), cSlotY);
		// The music item, dropped on slot 4, sets menuBGM.
		Assert.Equal((ushort)SoundManager.eBGMLabel.F01, MiscParam.GetMiscParam.menuBGM);
		// No BGM plays, so Update starts the new one at once.
		Assert.Contains(EngineLoop.Log, l => l.EndsWith(" starts"));
	}

	[Fact]
	public void BackSavesTheListsIntoThePlayerParamsAndLoadsTheTopMenu()
	{
		PlayerParam p = Start(304, 304);
		Boot();
		Drag(CellX(0), CellY(0), SlotX(0), cSlotY);
		// A drag alone does not change the params. Only Back, below, writes the worn and stocked
		// lists.
		Assert.Equal(PlayerParam.cEmptyItem, p.Neku.Equip.Item[0]);
		Tap(897, 35);
		Assert.Contains(EngineLoop.Log, l => l.Contains("LoadLevel UI_Top"));
		Assert.Equal(304, p.Neku.Equip.Item[0]);
		// One of the two 304 items remains in stock slot 0.
		Assert.Equal(1, p.StockItem.StockItemArray[0].Num);
	}

	[Fact]
	public void TheBraveMaximumIsCappedAndGainsAddOpenAbilitiesAndSeals()
	{
		PlayerParam p = Start(717, 717);
		// Brave 200 is checked against the displayed maximum of 99. The two 717 items added in
		// Start are the two seals.
		p.Neku.Brave = 200;
		p.Neku.Equip.Item[0] = 318;
		p.Partner.PartnerArray[0].Equip.Item[0] = 321;
		p.ItemGet.ItemGetArray[14].IsAbilityFlag = true;
		p.ItemGet.ItemGetArray[17].IsAbilityFlag = true;
		Boot();
		Assert.True(Shows("text \"99\"", "at (931, 200)"));
		// Defence: Neku's item 1 and ability 5500 (+1 for Neku); Shiki's item 1, ability 5503
		// (+1 for Shiki) and two defence seals.
		Assert.True(Shows("text \"+6\"", "at (425, 200)"));
	}

	[Fact]
	public void WithoutAPartnerTheHeroHPGainCountsHisGearOnce()
	{
		PlayerParam p = Start();
		// With no partner, gear is placed in Neku's slot directly, and its HP gain of +10 is
		// counted once.
		p.Neku.Partner = PlayerParam.ePartnerType.None;
		p.Neku.Equip.Item[0] = 304;
		Boot();
		Assert.True(Shows("text \"+10\"", "at (172, 200)"));
	}

	[Fact]
	public void AFailedEquipShowsItsReason()
	{
		PlayerParam p = Start(304, 310, 305, 584);
		// Brave and LevelMax of 1 make each drag in the loop fail.
		p.Neku.Brave = 1;
		p.Neku.LevelMax = 1;
		Boot();
		Drag(CellX(0), CellY(0), SlotX(0), cSlotY);
		string[] errors = { "ERROR_NO_PATURN_s", "ERROR_NO_BRAVE_s", "ERROR_NO_EQUIP_s", "ERROR_NO_FOOD_s" };
		// Each row is a source column and a target slot paired with the error at the same index.
		// For example, {2, 1} drags column 2 to slot 1 and expects ERROR_NO_PATURN_s.
		float[,] drags = { { 2, 1 }, { 1, 1 }, { 3, 1 }, { 1, 4 } };
		for (int i = 0; i < errors.Length; i++)
		{
			Drag(CellX((int)drags[i, 0]), CellY(0), SlotX((int)drags[i, 1]), cSlotY);
			Assert.True(Shows(errors[i]), errors[i]);
			Tap(480, 394);
		}
		// Slot icons are drawn 48 pixels left of and above the slot centre: slot 0 at (196, 144)
		// draws at (148, 96), and slot 1 at (248, 96). This check shows that no failed drag left
		// an icon in slot 1.
		Assert.False(Shows("ItemIcon", "at (248, 96)"));
	}
}

