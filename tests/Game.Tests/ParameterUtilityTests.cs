/*
 * Checks ParameterUtility's item bookkeeping against a fresh PlayerParam that each test installs
 * through Global. The tests cover how stock badges, master badges and stocked items are added,
 * counted and capped, and how a price depends on the kind of slot asked for. The utility writes
 * into the same PlayerParam instance that the test reads, so each assertion sees the utility's
 * side effects directly.
 */
using Xunit;

public class ParameterUtilityTests
{
	/// <summary>
	/// Installs a new PlayerParam as the global one and returns that instance, so every test starts
	/// from empty arrays and can inspect what ParameterUtility writes.
	/// </summary>
	private static PlayerParam NewPlayer()
	{
		Global.SetPlayerParam(new PlayerParam());
		return PlayerParam.GetPlayerParam;
	}

	[Fact]
	public void StockBadgesShiftBackAndTheNewestTakesTheFirstSlot()
	{
		PlayerParam player = NewPlayer();
		Assert.True(ParameterUtility.ItemGet(10, ParameterUtility.eItemGetFlag.StockBadge));
		// Raising the first badge to level 3 marks it, so the later checks can tell it was shifted
		// to slot 1 rather than overwritten.
		player.StockBadge.StockBadgeArray[0].Level = 3;
		Assert.True(ParameterUtility.ItemGet(11, ParameterUtility.eItemGetFlag.StockBadge));
		Assert.Equal(11, player.StockBadge.StockBadgeArray[0].ID);
		Assert.Equal(1, player.StockBadge.StockBadgeArray[0].Level);
		Assert.Equal(10, player.StockBadge.StockBadgeArray[1].ID);
		Assert.Equal(3, player.StockBadge.StockBadgeArray[1].Level);
		Assert.Equal(1, ParameterUtility.GetItemNum(10));
		Assert.Equal(254, ParameterUtility.GetStockBadgeSpaceNum());
		// The held copy of badge 10 is at level 3, so the check passes when asked with 3 as its
		// last argument and fails with 4.
		Assert.True(ParameterUtility.CheckItemHave(10, 1, 3));
		Assert.False(ParameterUtility.CheckItemHave(10, 1, 4));
	}

	[Fact]
	public void StockBadgesStopAtCapacityCountingDeckBadgesBelowMaxLevel()
	{
		PlayerParam player = NewPlayer();
		// Fills all 255 stock slots; the deck badge below at level 1 is then counted too, and no
		// space is left.
		for (int i = 0; i < 255; i++)
		{
			player.StockBadge.StockBadgeArray[i].ID = 1;
		}
		player.DeckBadge.DeckBadgeArray[0, 0].ID = 2;
		player.DeckBadge.DeckBadgeArray[0, 0].Level = 1;
		Assert.Equal(0, ParameterUtility.GetStockBadgeSpaceNum());
		// With zero space, both the check and the get refuse the new badge.
		Assert.False(ParameterUtility.CheckItemGet(3, ParameterUtility.eItemGetFlag.StockBadge));
		Assert.False(ParameterUtility.ItemGet(3, ParameterUtility.eItemGetFlag.StockBadge));

		// A deck badge at its maximum level takes no space.
		player.DeckBadge.DeckBadgeArray[0, 0].Level = 5;
		Assert.True(ParameterUtility.ItemGet(3, ParameterUtility.eItemGetFlag.StockBadge));
		Assert.Equal(3, player.StockBadge.StockBadgeArray[0].ID);
	}

	[Fact]
	public void MasterBadgesStackUpToNinetyNineAndMasterOnlyBadgesGoThere()
	{
		PlayerParam player = NewPlayer();
		// A hundred gets of the same master badge stop at 99 copies, all in one entry.
		for (int i = 0; i < 100; i++)
		{
			ParameterUtility.ItemGet(20, ParameterUtility.eItemGetFlag.MasterBadge);
		}
		Assert.Equal(20, player.MasterBadge.MasterBadgeArray[0].ID);
		Assert.Equal(99, ParameterUtility.GetItemNum(20));

		// Badge 290 has a maximum level of 1: asked for as a stock badge it becomes a master badge.
		ParameterUtility.ItemGet(290, ParameterUtility.eItemGetFlag.StockBadge);
		// The newest master badge takes slot 0 and pushes the stack of 20 back one slot, as stock
		// badges do.
		Assert.Equal(290, player.MasterBadge.MasterBadgeArray[0].ID);
		Assert.Equal(20, player.MasterBadge.MasterBadgeArray[1].ID);
		Assert.Equal(1, player.MasterBadge.MasterBadgeArray[0].Num);
		Assert.Equal(99, player.MasterBadge.MasterBadgeArray[1].Num);
		Assert.Equal(2, ParameterUtility.GetMasterBadgeFillNum());
	}

	[Fact]
	public void StockedItemsStackToNineAndEquippedCopiesCount()
	{
		PlayerParam player = NewPlayer();
		// Ten gets of item 709 cap at nine copies; after that CheckItemGet refuses it, and the
		// list still holds one entry.
		for (int i = 0; i < 10; i++)
		{
			ParameterUtility.ItemGet(709, ParameterUtility.eItemGetFlag.Default);
		}
		Assert.Equal(9, ParameterUtility.GetItemNum(709));
		Assert.False(ParameterUtility.CheckItemGet(709, ParameterUtility.eItemGetFlag.Default));
		Assert.Equal(1, ParameterUtility.GetItemListFillNum());

		// Copies equipped by Neku and by a partner are counted by GetItemNum even though neither
		// is in the item list.
		player.Neku.Equip.Item[0] = 400;
		player.Partner.PartnerArray[1].Equip.Item[2] = 400;
		Assert.Equal(2, ParameterUtility.GetItemNum(400));
		// An ID past the end of the item table reports zero copies instead of failing.
		Assert.Equal(0, ParameterUtility.GetItemNum(Item.ItemParam.GetItemMax() + 304));
	}

	[Fact]
	public void PricesFollowTheItemKindAndAMasterBadgeIsPricedAtMaximumLevel()
	{
		NewPlayer();
		// The same badge costs 100 as a stock badge and 100 + 4 x 20 = 180 as a master badge, the
		// price at its maximum level.
		Assert.Equal(100, ParameterUtility.GetItemPrice(10, ParameterUtility.eItemGetFlag.StockBadge));
		Assert.Equal(100 + 4 * 20, ParameterUtility.GetItemPrice(10, ParameterUtility.eItemGetFlag.MasterBadge));
		Assert.Equal(1000, ParameterUtility.GetItemPrice(400, ParameterUtility.eItemGetFlag.Default));
		Assert.Equal(500, ParameterUtility.GetItemPrice(600, ParameterUtility.eItemGetFlag.Default));
		Assert.Equal(2000, ParameterUtility.GetItemPrice(709, ParameterUtility.eItemGetFlag.Default));
	}
}
