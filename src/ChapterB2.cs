/// <summary>
/// Scripts one chapter's field flow through numbered story flags. Init closes every road, opens the
/// shop routes and the opening routes, and sets the starting map, first event and comic event.
/// PreMove and Move read the current map number, map-jump entries and flags to start one event,
/// setting that event's flag first so it fires only once, and return true only when they start an
/// event. EventEnd runs when an event finishes: it chains follow-up events, battles and comics,
/// opens roads, and grants rewards. The reward flags it sets (42, 43, 44) unlock the next PreMove
/// gate.
/// </summary>
public class ChapterB2
{
	public static void Init()
	{
		// Flag 0 is the ordinal of b_02_GameClear. It is set only when item treasure 712 is held,
		// and Move later needs it to start the box event on map 19.
		if (ChapterStub.CheickItemTreasureHave(712, 1))
		{
			ChapterStub.SetFlag(0);
		}
		// Every road is closed first, then the shop roads and the opening route are opened.
		ChapterStub.FldInitSetRoadAllSet(FieldMapJump.FLD_PASSAGE.STOP);
		ChapterStub.FldInitSetRoadStatus(FieldMapJump.eRoad.ShopStart, FieldMapJump.FLD_PASSAGE.ALLPASS);
		ChapterStub.FldInitSetRoadStatus(FieldMapJump.eRoad.Ce004toShop, FieldMapJump.FLD_PASSAGE.ALLPASS);
		ChapterStub.FldInitSetRoadStatus(FieldMapJump.eRoad.No001toShop, FieldMapJump.FLD_PASSAGE.ALLPASS);
		ChapterStub.FldInitSetRoadStatus(FieldMapJump.eRoad.No003toShop, FieldMapJump.FLD_PASSAGE.ALLPASS);
		ChapterStub.FldInitSetRoadStatus(FieldMapJump.eRoad.No004toShop, FieldMapJump.FLD_PASSAGE.ALLPASS);
		ChapterStub.FldInitSetRoadStatus(FieldMapJump.eRoad.No005toShop, FieldMapJump.FLD_PASSAGE.ALLPASS);
		ChapterStub.FldInitSetRoadStatus(FieldMapJump.eRoad.No006toShopUp, FieldMapJump.FLD_PASSAGE.ALLPASS);
		ChapterStub.FldInitSetRoadStatus(FieldMapJump.eRoad.No006toShopDown, FieldMapJump.FLD_PASSAGE.ALLPASS);
		ChapterStub.FldInitSetRoadStatus(FieldMapJump.eRoad.No008toShop, FieldMapJump.FLD_PASSAGE.ALLPASS);
		ChapterStub.FldInitSetRoadStatus(FieldMapJump.eRoad.No009toShop, FieldMapJump.FLD_PASSAGE.ALLPASS);
		ChapterStub.FldInitSetRoadStatus(FieldMapJump.eRoad.No010toShop, FieldMapJump.FLD_PASSAGE.ALLPASS);
		ChapterStub.FldInitSetRoadStatus(FieldMapJump.eRoad.Ea003toShopL, FieldMapJump.FLD_PASSAGE.ALLPASS);
		ChapterStub.FldInitSetRoadStatus(FieldMapJump.eRoad.Ea003toShopR, FieldMapJump.FLD_PASSAGE.ALLPASS);
		ChapterStub.FldCloseDarkRamen();
		ChapterStub.FldInitSetRoadStatus(FieldMapJump.eRoad.We001toShopM, FieldMapJump.FLD_PASSAGE.ALLPASS);
		ChapterStub.FldInitSetRoadStatus(FieldMapJump.eRoad.We001toShopR, FieldMapJump.FLD_PASSAGE.ALLPASS);
		ChapterStub.FldInitSetRoadStatus(FieldMapJump.eRoad.We003toShop, FieldMapJump.FLD_PASSAGE.ALLPASS);
		ChapterStub.FldInitSetRoadStatus(FieldMapJump.eRoad.We004toShop, FieldMapJump.FLD_PASSAGE.ALLPASS);
		// The chapter starts on map ce001 with event b_02_001, whose end EventEnd turns into the
		// first comic.
		ChapterStub.FldInitSetMap(FieldMap.eIdx.ce001);
		ChapterStub.FldInitSetEvent(EventList.FLD_EVENT.FLD_EVENT_b_02_001);
		// Ce002toWe001 stays closed here and is opened only when event 004 ends.
		ChapterStub.FldInitSetRoadStatus(FieldMapJump.eRoad.Ce001toCe002, FieldMapJump.FLD_PASSAGE.ALLPASS);
		ChapterStub.FldInitSetRoadStatus(FieldMapJump.eRoad.Ce001toCe004, FieldMapJump.FLD_PASSAGE.ALLPASS);
		ChapterStub.FldInitSetRoadStatus(FieldMapJump.eRoad.Ce004toSo001, FieldMapJump.FLD_PASSAGE.ALLPASS);
		ChapterStub.FldInitSetRoadStatus(FieldMapJump.eRoad.So001toSo002, FieldMapJump.FLD_PASSAGE.ALLPASS);
		ChapterStub.FldInitSetRoadStatus(FieldMapJump.eRoad.We001toWe003, FieldMapJump.FLD_PASSAGE.ALLPASS);
		ChapterStub.FldInitSetRoadStatus(FieldMapJump.eRoad.We003toWe004, FieldMapJump.FLD_PASSAGE.ALLPASS);
		ChapterStub.FldInitSetRoadStatus(FieldMapJump.eRoad.We003toWe005, FieldMapJump.FLD_PASSAGE.ALLPASS);
		ChapterStub.FldInitSetComicEvent(FlashDef.IDX.CATCH_B2);
	}

	/// <summary>
	/// Checks maps 19, 21 and 23 in that order. Each gate needs the reward flag from that map's
	/// battle item event (42, 43 or 44) and its own flag still off. For example, on map 19 with
	/// flag 42 on and 36 off, it sets 36 and starts event 007.
	/// </summary>
	public static bool PreMove()
	{
		if (Global.GetFieldParam().FldMap == 19 && ChapterStub.isFlagON(42) && ChapterStub.isFlagOFF(36))
		{
			ChapterStub.SetFlag(36);
			ChapterStub.MoveToEvent(EventList.FLD_EVENT.FLD_EVENT_b_02_007);
			return true;
		}
		if (Global.GetFieldParam().FldMap == 21 && ChapterStub.isFlagON(43) && ChapterStub.isFlagOFF(2))
		{
			ChapterStub.SetFlag(2);
			ChapterStub.MoveToEvent(EventList.FLD_EVENT.FLD_EVENT_b_02_010);
			return true;
		}
		if (Global.GetFieldParam().FldMap == 23 && ChapterStub.isFlagON(44) && ChapterStub.isFlagOFF(41))
		{
			ChapterStub.SetFlag(41);
			ChapterStub.MoveToEvent(EventList.FLD_EVENT.FLD_EVENT_b_02_012);
			return true;
		}
		return false;
	}

	/// <summary>
	/// Checks run top to bottom and the first match wins, so on one map an earlier trigger can hold
	/// back a later one until its flag is set.
	/// </summary>
	public static bool Move()
	{
		if (Global.GetFieldParam().FldMap == 0)
		{
			if (ChapterStub.isMapJumpEnter(FieldMapJump.eRoad.Ce001toCe003) || ChapterStub.isMapJumpEnter(FieldMapJump.eRoad.Ce001toNo008))
			{
				// Flag 32 marks event 003 as playing and flag 33 marks event 004 as done. Event
				// 003 can start only before event 004.
				if (ChapterStub.isFlagOFF(32) && ChapterStub.isFlagOFF(33))
				{
					ChapterStub.SetFlag(32);
					ChapterStub.MoveToEvent(EventList.FLD_EVENT.FLD_EVENT_b_02_003);
					return true;
				}
			}
			// Clearing flag 32 once the player is off both jumps lets event 003 play again on the
			// next entry. It keeps repeating until event 004 sets flag 33.
			if (!ChapterStub.isMapJumpEnter(FieldMapJump.eRoad.Ce001toCe003) && !ChapterStub.isMapJumpEnter(FieldMapJump.eRoad.Ce001toNo008) && ChapterStub.isFlagON(32) && ChapterStub.isFlagOFF(33))
			{
				ChapterStub.ResetFlag(32);
			}
			if (ChapterStub.isMapJumpEnter(FieldMapJump.eRoad.Ce001toCe002) && ChapterStub.isFlagOFF(34))
			{
				ChapterStub.SetFlag(34);
				ChapterStub.MoveToEvent(EventList.FLD_EVENT.FLD_EVENT_b_02_005);
				return true;
			}
		}
		// Event 004 starts on entering the Ce002toWe001 jump, which Init leaves closed; its
		// EventEnd case opens that road.
		if (Global.GetFieldParam().FldMap == 1 && ChapterStub.isMapJumpEnter(FieldMapJump.eRoad.Ce002toWe001) && ChapterStub.isFlagOFF(33))
		{
			ChapterStub.SetFlag(33);
			ChapterStub.MoveToEvent(EventList.FLD_EVENT.FLD_EVENT_b_02_004);
			return true;
		}
		if (Global.GetFieldParam().FldMap == 19)
		{
			// The first visit to map 19 always plays event 006 before any jump trigger there can
			// fire.
			if (ChapterStub.isFlagOFF(35))
			{
				ChapterStub.SetFlag(35);
				ChapterStub.MoveToEvent(EventList.FLD_EVENT.FLD_EVENT_b_02_006);
				return true;
			}
			// The box event needs flag 0 from Init and fires once, guarded by flag 1.
			if (ChapterStub.isMapJumpEnter(FieldMapJump.eRoad.We001toShopM) && ChapterStub.isFlagON(0) && ChapterStub.isFlagOFF(1))
			{
				ChapterStub.SetFlag(1);
				ChapterStub.MoveToEvent(EventList.FLD_EVENT.FLD_EVENT_b_02_box);
				return true;
			}
			if (ChapterStub.isMapJumpEnter(FieldMapJump.eRoad.We001toWe003) && ChapterStub.isFlagOFF(37))
			{
				ChapterStub.SetFlag(37);
				ChapterStub.MoveToEvent(EventList.FLD_EVENT.FLD_EVENT_b_02_008_i01);
				return true;
			}
		}
		if (Global.GetFieldParam().FldMap == 21)
		{
			if (ChapterStub.isFlagOFF(38))
			{
				ChapterStub.SetFlag(38);
				ChapterStub.MoveToEvent(EventList.FLD_EVENT.FLD_EVENT_b_02_008_i02);
				return true;
			}
			// Event 009 is skipped once flag 2 is set, and flag 2 is set when event 010 starts on
			// this map.
			if (ChapterStub.isMapJumpEnter(FieldMapJump.eRoad.We003toWe005) && ChapterStub.isFlagOFF(39) && ChapterStub.isFlagOFF(2))
			{
				ChapterStub.SetFlag(39);
				ChapterStub.MoveToEvent(EventList.FLD_EVENT.FLD_EVENT_b_02_009);
				return true;
			}
		}
		// Flag 40 guards event 011, the first entry into map 23.
		if (Global.GetFieldParam().FldMap == 23 && ChapterStub.isFlagOFF(40))
		{
			ChapterStub.SetFlag(40);
			ChapterStub.MoveToEvent(EventList.FLD_EVENT.FLD_EVENT_b_02_011);
			return true;
		}
		return false;
	}

	/// <summary>
	/// Switches on the event that just ended. Cases not listed do nothing. Every case returns false
	/// except event 007.
	/// </summary>
	public static bool EventEnd()
	{
		switch ((EventList.FLD_EVENT)Global.GetFieldParam().EventNum)
		{
		case EventList.FLD_EVENT.FLD_EVENT_b_02_001:
			ChapterStub.FldInitSetEvent(EventList.FLD_EVENT.FLD_EVENT_b_02_001_a);
			ChapterStub.EventToComicEvent(FlashDef.IDX.COMIC_B2_01);
			break;
		case EventList.FLD_EVENT.FLD_EVENT_b_02_004:
			ChapterStub.FldInitSetRoadStatus(FieldMapJump.eRoad.Ce002toWe001, FieldMapJump.FLD_PASSAGE.ALLPASS);
			break;
		case EventList.FLD_EVENT.FLD_EVENT_b_02_005:
			ChapterStub.SET_MAPJUMP(FieldMap.eIdx.ce002, 830, 80, true);
			break;
		case EventList.FLD_EVENT.FLD_EVENT_b_02_006:
			// The item event is queued before the battle, so it runs after battle B2_SPB_01. When
			// it ends, it sets flag 42, which opens the map 19 gate in PreMove.
			ChapterStub.FldInitSetEvent(EventList.FLD_EVENT.FLD_EVENT_b_02_itm01);
			ChapterStub.EventToBattle(BattleParam.eBattleID.B2_SPB_01);
			break;
		case EventList.FLD_EVENT.FLD_EVENT_b_02_007:
			// When EventObjectsLeave reports false, the map-jump encounter ratio is set to 20 and
			// control jumps to event 008. Both paths return true.
			if (!ChapterStub.EventObjectsLeave())
			{
				ChapterStub.FldSetMapJumpEncountRatio(20);
				ChapterStub.EventJump(EventList.FLD_EVENT.FLD_EVENT_b_02_008);
				return true;
			}
			return true;
		case EventList.FLD_EVENT.FLD_EVENT_b_02_009:
			ChapterStub.FldInitSetEvent(EventList.FLD_EVENT.FLD_EVENT_b_02_itm02);
			ChapterStub.EventToBattle(BattleParam.eBattleID.B2_SPB_02);
			break;
		case EventList.FLD_EVENT.FLD_EVENT_b_02_010:
			ChapterStub.FldEventNpcInit();
			break;
		case EventList.FLD_EVENT.FLD_EVENT_b_02_011_i01:
		{
			// Sets flag 3, then queues the third item event behind battle B2_SPB_03; that item
			// event sets flag 44 for the map 23 gate.
			ChapterStub.SetFlag(3);
			ChapterStub.FldInitSetEvent(EventList.FLD_EVENT.FLD_EVENT_b_02_itm03);
			ChapterStub.EventToBattle(BattleParam.eBattleID.B2_SPB_03);
			break;
		}
		case EventList.FLD_EVENT.FLD_EVENT_b_02_012:
			// Event 012 is the last gate, and it hands off to the chapter-end comic.
			ChapterStub.EventToComicEventChapterEnd(FlashDef.IDX.COMIC_B2_END);
			break;
		case EventList.FLD_EVENT.FLD_EVENT_b_02_itm01:
			ChapterStub.SetFlag(42);
			ChapterStub.SetMasterBadge(253);
			ChapterStub.SetStockBadge(196);
			ChapterStub.SetItemTreasure(732);
			break;
		case EventList.FLD_EVENT.FLD_EVENT_b_02_itm02:
			ChapterStub.SetFlag(43);
			ChapterStub.SetStockBadge(153);
			ChapterStub.SetItemTreasure(733);
			break;
		case EventList.FLD_EVENT.FLD_EVENT_b_02_itm03:
			ChapterStub.SetFlag(44);
			ChapterStub.SetMasterBadge(254);
			ChapterStub.SetStockBadge(201);
			ChapterStub.SetItemTreasure(735);
			break;
		case EventList.FLD_EVENT.FLD_EVENT_b_02_box:
			ChapterStub.SetFlag(1);
			// Gives equip item 581 if it is not held. If one is already held, master badge 250 is
			// given instead.
			if (ChapterStub.CheickItemEquipHave(581, 1))
			{
				ChapterStub.SetMasterBadge(250);
			}
			else
			{
				ChapterStub.SetItemEquip(581);
			}
			ChapterStub.FldEventNpcInit();
			break;
		}
		return false;
	}

	/// <summary>
	/// Member ordinals match the integers passed to the flag calls in this class: b_02_GameClear is
	/// 0, b_02_010 is 2, b_02_003 is 32, and b_02_itm03 is 44. The Bit_01 to Bit_28 members hold
	/// ordinals 4 to 31, which no call here uses.
	/// </summary>
	public enum FLG
	{
		b_02_GameClear,
		b_02_ChapterItem_01,
		b_02_010,
		b_02_011_i01,
		b_02_Bit_01,
		b_02_Bit_02,
		b_02_Bit_03,
		b_02_Bit_04,
		b_02_Bit_05,
		b_02_Bit_06,
		b_02_Bit_07,
		b_02_Bit_08,
		b_02_Bit_09,
		b_02_Bit_10,
		b_02_Bit_11,
		b_02_Bit_12,
		b_02_Bit_13,
		b_02_Bit_14,
		b_02_Bit_15,
		b_02_Bit_16,
		b_02_Bit_17,
		b_02_Bit_18,
		b_02_Bit_19,
		b_02_Bit_20,
		b_02_Bit_21,
		b_02_Bit_22,
		b_02_Bit_23,
		b_02_Bit_24,
		b_02_Bit_25,
		b_02_Bit_26,
		b_02_Bit_27,
		b_02_Bit_28,
		b_02_003,
		b_02_004,
		b_02_005,
		b_02_006,
		b_02_007,
		b_02_008_i01,
		b_02_008_i02,
		b_02_009,
		b_02_011,
		b_02_012,
		b_02_itm01,
		b_02_itm02,
		b_02_itm03
	}
}
