/*
 * Scripts one chapter of field play. Init sets the starting map, event, comic, encounter ratio and
 * which roads are open, stopped or name-stopped. PreMove and Move check the current map and flags,
 * and each starts at most one field event per call, returning true when it did. EventEnd runs when
 * an event finishes and chains to the next event, a choice prompt, a battle, a shop or a comic,
 * with the EventChoice methods acting as callbacks for the prompts. Progress is kept in the FLG
 * flags, which are set before an event starts so that one-shot events fire only once.
 */
using UnityEngine;

public class ChapterB7
{
	/// <summary>
	/// Sets up the chapter's field state before play starts. Road statuses are written one by one,
	/// then FldInitSetRoadAllSet runs, then four Ex/We roads are set again so their STOP or
	/// STOPNAME values are the last written for those roads.
	/// </summary>
	public static void Init()
	{
		// The GameClear flag depends only on holding item 712 at init, and Move reads it later to
		// allow the b_07_box event on map 19.
		if( ChapterStub.CheickItemTreasureHave( 712 , 1 ) )
		{
			ChapterStub.SetFlag( (int)FLG.b_07_GameClear );
		}

		// Shop roads are all opened except Ea003toShopR, which gets STOPNAME; Move watches entry
		// through that road on map 16.
		ChapterStub.FldInitSetRoadStatus( FieldMapJump.eRoad.ShopStart,   FieldMapJump.FLD_PASSAGE.ALLPASS );
		ChapterStub.FldInitSetRoadStatus( FieldMapJump.eRoad.Ce004toShop, FieldMapJump.FLD_PASSAGE.ALLPASS );
		ChapterStub.FldInitSetRoadStatus( FieldMapJump.eRoad.No001toShop, FieldMapJump.FLD_PASSAGE.ALLPASS );
		ChapterStub.FldInitSetRoadStatus( FieldMapJump.eRoad.No003toShop, FieldMapJump.FLD_PASSAGE.ALLPASS );
		ChapterStub.FldInitSetRoadStatus( FieldMapJump.eRoad.No004toShop, FieldMapJump.FLD_PASSAGE.ALLPASS );
		ChapterStub.FldInitSetRoadStatus( FieldMapJump.eRoad.No005toShop, FieldMapJump.FLD_PASSAGE.ALLPASS );
		ChapterStub.FldInitSetRoadStatus( FieldMapJump.eRoad.No006toShopUp, FieldMapJump.FLD_PASSAGE.ALLPASS );
		ChapterStub.FldInitSetRoadStatus( FieldMapJump.eRoad.No006toShopDown, FieldMapJump.FLD_PASSAGE.ALLPASS );
		ChapterStub.FldInitSetRoadStatus( FieldMapJump.eRoad.No008toShop, FieldMapJump.FLD_PASSAGE.ALLPASS );
		ChapterStub.FldInitSetRoadStatus( FieldMapJump.eRoad.No009toShop, FieldMapJump.FLD_PASSAGE.ALLPASS );
		ChapterStub.FldInitSetRoadStatus( FieldMapJump.eRoad.No010toShop, FieldMapJump.FLD_PASSAGE.ALLPASS );
		ChapterStub.FldInitSetRoadStatus( FieldMapJump.eRoad.Ea003toShopL, FieldMapJump.FLD_PASSAGE.ALLPASS );
		ChapterStub.FldInitSetRoadStatus( FieldMapJump.eRoad.Ea003toShopR, FieldMapJump.FLD_PASSAGE.STOPNAME );
		// Item 801 decides the We001toShopL road: with the item the road is opened, otherwise
		// FldCloseDarkRamen runs instead and the road is not set here.
		if( ChapterStub.CheickItemTreasureHave( 801 , 1 ) )
		{
			ChapterStub.FldInitSetRoadStatus( FieldMapJump.eRoad.We001toShopL, FieldMapJump.FLD_PASSAGE.ALLPASS );
		}
		else
		{
			ChapterStub.FldCloseDarkRamen();
		}
		ChapterStub.FldInitSetRoadStatus( FieldMapJump.eRoad.We001toShopM, FieldMapJump.FLD_PASSAGE.ALLPASS );
		ChapterStub.FldInitSetRoadStatus( FieldMapJump.eRoad.We001toShopR, FieldMapJump.FLD_PASSAGE.ALLPASS );
		ChapterStub.FldInitSetRoadStatus( FieldMapJump.eRoad.We003toShop, FieldMapJump.FLD_PASSAGE.ALLPASS );
		ChapterStub.FldInitSetRoadStatus( FieldMapJump.eRoad.We004toShop, FieldMapJump.FLD_PASSAGE.ALLPASS );

		ChapterStub.FldInitSetMap( FieldMap.eIdx.ce001 );
		ChapterStub.FldInitSetEvent( EventList.FLD_EVENT.FLD_EVENT_b_07 );
		ChapterStub.FldInitSetComicEvent( FlashDef.IDX.CATCH_B7 );
		ChapterStub.FldInitSetRoadAllSet( FieldMapJump.FLD_PASSAGE.ALLPASS );

		ChapterStub.FldBrakeSaruwataCafe();

		// These stops close the Ex chain at its start; EventEnd later reopens or recloses single
		// links (Ex003toEx004, Ex004toEx005, Ex005toEx006) as the story advances.
		ChapterStub.FldInitSetRoadStatus( FieldMapJump.eRoad.We001toMk001, FieldMapJump.FLD_PASSAGE.STOP );
		ChapterStub.FldInitSetRoadStatus( FieldMapJump.eRoad.Ex002toEx003, FieldMapJump.FLD_PASSAGE.STOP );
		ChapterStub.FldInitSetRoadStatus( FieldMapJump.eRoad.Ex003toEx004, FieldMapJump.FLD_PASSAGE.STOPNAME );
		ChapterStub.FldInitSetRoadStatus( FieldMapJump.eRoad.Ex004toEx005, FieldMapJump.FLD_PASSAGE.STOP );

		// Starts with a ratio of 20; Move overrides it with 20 on so002 and 0 on ex002, so the
		// ratio in effect is whichever of those maps was visited last.
		ChapterStub.FldSetMapJumpEncountRatio( 20 );
	}


	/// <summary>
	/// Runs the item-gated events; true means an event was started. The ex003 case is also checked
	/// in Move, and whichever runs first sets b_07_005 so the other then sees it ON and skips it.
	/// </summary>
	public static bool PreMove()
	{
		// Needs b_07_itm01, which is set only when the b_07_itm01 event ends.
		if( Global.GetFieldParam().FldMap == (int)FieldMap.eIdx.ex003 && ChapterStub.isFlagON( (int)FLG.b_07_itm01 ) && ChapterStub.isFlagOFF( (int)FLG.b_07_005 ) )
		{
			ChapterStub.SetFlag( (int)FLG.b_07_005 );
			ChapterStub.MoveToEvent( EventList.FLD_EVENT.FLD_EVENT_b_07_005 );
			return true;
		}

		// Needs b_07_itm02, set when the b_07_itm02 event ends; the started event b_07_009 reopens
		// the later Ex roads in EventEnd.
		if( Global.GetFieldParam().FldMap == (int)FieldMap.eIdx.ex005 && ChapterStub.isFlagON( (int)FLG.b_07_itm02 ) && ChapterStub.isFlagOFF( (int)FLG.b_07_009 ) )
		{
			ChapterStub.SetFlag( (int)FLG.b_07_009 );
			ChapterStub.MoveToEvent( EventList.FLD_EVENT.FLD_EVENT_b_07_009 );
			return true;
		}

		return false;
	}


	/// <summary>
	/// Checks map-specific triggers in a fixed order and returns true on the first event started.
	/// Flags are set before MoveToEvent, so a trigger that stays true does not restart its event on
	/// the next call.
	/// </summary>
	public static bool Move()
	{
		// 店左へちゃんと帰ったよイベント
		if( Global.GetFieldParam().FldMap == 16 )
		{
			// Fires each time the player enters through Ea003toShopR: the flag blocks a repeat
			// while still on that entry and is reset by the branch below once the player is no
			// longer entering, re-arming it.
			if( ChapterStub.isMapJumpEnter( FieldMapJump.eRoad.Ea003toShopR ) && ChapterStub.isFlagOFF( (int)FLG.b_07_001_i01 ) )
			{
				ChapterStub.SetFlag( (int)FLG.b_07_001_i01 );
				ChapterStub.MoveToEvent( EventList.FLD_EVENT.FLD_EVENT_b_07_004 );
				return true;
			}
			else if( !ChapterStub.isMapJumpEnter( FieldMapJump.eRoad.Ea003toShopR ) && ChapterStub.isFlagON( (int)FLG.b_07_001_i01 ) )
			{
				ChapterStub.ResetFlag( (int)FLG.b_07_001_i01 );
			}
		}

		// ギャロップ行ってきてよーイベント
		if( Global.GetFieldParam().FldMap == 19 )
		{
			// First entry through We001toShopR on map 19 starts b_07_box02, whose end opens shop
			// WE001_S1. After that, once GameClear is also ON, the b_07_box event runs once.
			if( ChapterStub.isMapJumpEnter( FieldMapJump.eRoad.We001toShopR ) && ChapterStub.isFlagOFF( (int)FLG.b_07_box02 ) )
			{
				ChapterStub.SetFlag( (int)FLG.b_07_box02 );
				ChapterStub.MoveToEvent( EventList.FLD_EVENT.FLD_EVENT_b_07_box02 );
				return true;
			}
			else if( ChapterStub.isFlagON( (int)FLG.b_07_box02 ) && ChapterStub.isFlagON( (int)FLG.b_07_GameClear ) && ChapterStub.isFlagOFF( (int)FLG.b_07_ChapterItem_01 ) )
			{
				ChapterStub.SetFlag( (int)FLG.b_07_ChapterItem_01 );
				ChapterStub.MoveToEvent( EventList.FLD_EVENT.FLD_EVENT_b_07_box );
				return true;
			}
		}

		// 写真とるまで帰れないイベント
		if( Global.GetFieldParam().FldMap == (int)FieldMap.eIdx.so002 )
		{
			// Set on every call while on so002, not just once.
			ChapterStub.FldSetMapJumpEncountRatio( 20 );

			// One-shot: b_07_002 stays set, so later entries from Ex001 start nothing.
			if( ChapterStub.isMapJumpEnter( FieldMapJump.eRoad.So002toEx001 ) && ChapterStub.isFlagOFF( (int)FLG.b_07_002 ) )
			{
				ChapterStub.SetFlag( (int)FLG.b_07_002 );

				ChapterStub.MoveToEvent( EventList.FLD_EVENT.FLD_EVENT_b_07_002 );
				return true;
			}
		}

		// ex002でいいノイズくるまでできないイベント
		if( Global.GetFieldParam().FldMap == (int)FieldMap.eIdx.ex002 )
		{
			// Zero ratio is applied on every call on ex002; leaving for so002 brings it back to
			// 20.
			ChapterStub.FldSetMapJumpEncountRatio( 0 );

			if( ChapterStub.isFlagOFF( (int)FLG.b_07_002_i01 ) )
			{
				ChapterStub.SetFlag( (int)FLG.b_07_002_i01 );
				ChapterStub.MoveToEvent( EventList.FLD_EVENT.FLD_EVENT_b_07_002_i01 );
				return true;
			}
		}

		// バトル前おやつル選んじゃうイベント
		if( Global.GetFieldParam().FldMap == (int)FieldMap.eIdx.ex003 )
		{
			// Same trigger as in PreMove, kept here as well; the shared b_07_005 flag ensures it
			// runs once.
			if( ChapterStub.isFlagON( (int)FLG.b_07_itm01 ) && ChapterStub.isFlagOFF( (int)FLG.b_07_005 ) )
			{
				ChapterStub.SetFlag( (int)FLG.b_07_005 );

				ChapterStub.MoveToEvent( EventList.FLD_EVENT.FLD_EVENT_b_07_005 );
				return true;
			}

			// First entry from Ex002 starts the choice prompt. Setting i04 with i01 keeps the next
			// branch from firing at once after the player picks B7_C01_02 while still on the
			// entry; i04 is cleared only after the player stops entering.
			if( ChapterStub.isMapJumpEnter( FieldMapJump.eRoad.Ex002toEx003 ) && ChapterStub.isFlagOFF( (int)FLG.b_07_005_i01 ) && ChapterStub.isFlagOFF( (int)FLG.b_07_005_i03 ) )
			{
				ChapterStub.SetFlag( (int)FLG.b_07_005_i01 );
				ChapterStub.SetFlag( (int)FLG.b_07_005_i04 );

				ChapterStub.MoveToEvent( EventList.FLD_EVENT.FLD_EVENT_b_07_005_i01 );
				return true;
			}
			else if( ChapterStub.isMapJumpEnter( FieldMapJump.eRoad.Ex002toEx003 ) && ChapterStub.isFlagON( (int)FLG.b_07_005_i03 ) && ChapterStub.isFlagOFF( (int)FLG.b_07_005_i04 ) )
			{
				// Once i03 is ON (B7_C01_02 was picked), every later entry from Ex002 repeats the
				// prompt through b_07_005_i04, re-armed by the reset below.
				ChapterStub.SetFlag( (int)FLG.b_07_005_i04 );
				ChapterStub.MoveToEvent( EventList.FLD_EVENT.FLD_EVENT_b_07_005_i04 );
				return true;
			}
			else if( !ChapterStub.isMapJumpEnter( FieldMapJump.eRoad.Ex002toEx003 ) && ChapterStub.isFlagON( (int)FLG.b_07_005_i03 ) && ChapterStub.isFlagON( (int)FLG.b_07_005_i04 ) )
			{
				ChapterStub.ResetFlag( (int)FLG.b_07_005_i04 );
			}
		}

		// おやつル吹き飛ぶ用イベント
		if( Global.GetFieldParam().FldMap == (int)FieldMap.eIdx.ex004 )
		{
			// The two isSquare areas are tested before the entry-road branches, and being inside
			// either takes precedence over them on that call.
			if( ChapterStub.isSquare( 900, 0, 1100, 350 ) && ChapterStub.isFlagOFF( (int)FLG.b_07_005_i05 ) )
			{
				ChapterStub.SetFlag( (int)FLG.b_07_005_i05 );
				ChapterStub.MoveToEvent( EventList.FLD_EVENT.FLD_EVENT_b_07_005_i05 );
				return true;
			}
			else if( ChapterStub.isSquare( 2035, 0, 2185, 350 ) && ChapterStub.isFlagOFF( (int)FLG.b_07_006 ) )
			{
				ChapterStub.SetFlag( (int)FLG.b_07_006 );
				ChapterStub.MoveToEvent( EventList.FLD_EVENT.FLD_EVENT_b_07_006 );
				return true;
			}
			else if( ChapterStub.isMapJumpEnter( FieldMapJump.eRoad.Ex003toEx004 ) && ChapterStub.isFlagOFF( (int)FLG.b_07_006_i01 ) && ChapterStub.isFlagOFF( (int)FLG.b_07_006_i02 ) )
			{
				// Before b_07_006_i01 is ON, each entry from Ex003 repeats b_07_006_i02, re-armed
				// by the reset below when not entering.
				ChapterStub.SetFlag( (int)FLG.b_07_006_i02 );
				ChapterStub.MoveToEvent( EventList.FLD_EVENT.FLD_EVENT_b_07_006_i02 );
				return true;
			}
			else if( !ChapterStub.isMapJumpEnter( FieldMapJump.eRoad.Ex003toEx004 ) && ChapterStub.isFlagOFF( (int)FLG.b_07_006_i01 ) && ChapterStub.isFlagON( (int)FLG.b_07_006_i02 ) )
			{
				ChapterStub.ResetFlag( (int)FLG.b_07_006_i02 );
			}
			else if( ChapterStub.isMapJumpEnter( FieldMapJump.eRoad.Ex003toEx004 ) && ChapterStub.isFlagON( (int)FLG.b_07_006_i01 ) && ChapterStub.isFlagOFF( (int)FLG.b_07_007 ) )
			{
				// After b_07_006_i01 is ON (set when that event ends and item 541 is equipped),
				// the next entry from Ex003 starts b_07_007 once; its end opens Ex003toEx004.
				ChapterStub.SetFlag( (int)FLG.b_07_007 );
				ChapterStub.MoveToEvent( EventList.FLD_EVENT.FLD_EVENT_b_07_007 );
				return true;
			}
		}

		// Arriving on ex005 starts b_07_008 once, and that event's end starts battle B7_SPB_02.
		if( Global.GetFieldParam().FldMap == (int)FieldMap.eIdx.ex005 && ChapterStub.isFlagOFF( (int)FLG.b_07_007_i01 ) )
		{
			ChapterStub.SetFlag( (int)FLG.b_07_007_i01 );
			ChapterStub.MoveToEvent( EventList.FLD_EVENT.FLD_EVENT_b_07_008 );
			return true;
		}

		if( Global.GetFieldParam().FldMap == (int)FieldMap.eIdx.ex006 )
		{
			// The area check comes first, so standing in that area while entering from Ex005
			// starts b_07_011, and b_07_012 waits for a later call.
			if( ChapterStub.isSquare( 2035, 0, 2185, 330 ) && ChapterStub.isFlagOFF( (int)FLG.b_07_011 ) )
			{
				ChapterStub.SetFlag( (int)FLG.b_07_011 );
				ChapterStub.MoveToEvent( EventList.FLD_EVENT.FLD_EVENT_b_07_011 );
				return true;
			}

			if( ChapterStub.isMapJumpEnter( FieldMapJump.eRoad.Ex005toEx006 ) && ChapterStub.isFlagOFF( (int)FLG.b_07_012 ) )
			{
				ChapterStub.SetFlag( (int)FLG.b_07_012 );
				ChapterStub.MoveToEvent( EventList.FLD_EVENT.FLD_EVENT_b_07_012 );
				return true;
			}
		}

		// Starts the b_07_013 chain of two prompts; its outcome is recorded in b_07_013_i04.
		if( Global.GetFieldParam().FldMap == (int)FieldMap.eIdx.ex007 && ChapterStub.isSquare( 0, 530, 930, 690 ) && ChapterStub.isFlagOFF( (int)FLG.b_07_013 ) )
		{
			ChapterStub.SetFlag( (int)FLG.b_07_013 );
			ChapterStub.MoveToEvent( EventList.FLD_EVENT.FLD_EVENT_b_07_013 );
			return true;
		}

		// No trigger matched, or every matching one had already fired.
		return false;
	}


	public static bool EventChoiceB07_C01()
	{
		// Reads the picked entry of the choice table. A keyword other than the two options returns
		// false without jumping anywhere.
		switch( EventManager.instance.choiceTbl[ EventManager.instance.choice ] )
		{
		// ちゃんと見る
		case KEYWORD_.KEYWORD_L.B7_C01_01:
			ChapterStub.EventJump( EventList.FLD_EVENT.FLD_EVENT_b_07_005_i02 );
			return true;

		// お菓子選んじゃう
		case KEYWORD_.KEYWORD_L.B7_C01_02:
			// b_07_005_i03 switches Move's ex003 entry handling to the repeating b_07_005_i04
			// prompt.
			ChapterStub.SetFlag( (int)FLG.b_07_005_i03 );
			ChapterStub.EventJump( EventList.FLD_EVENT.FLD_EVENT_b_07_005_i03 );
			return true;
		}

		// False reports that no option was handled.
		return false;
	}

	public static bool EventChoiceB07_C02()
	{
		switch( EventManager.instance.choiceTbl[ EventManager.instance.choice ] )
		{
		// 見る
		case KEYWORD_.KEYWORD_L.B7_C02_01:
			ChapterStub.EventJump( EventList.FLD_EVENT.FLD_EVENT_b_07_013_i01 );
			return true;

		// 舐める
		case KEYWORD_.KEYWORD_L.B7_C02_02:
			ChapterStub.EventJump( EventList.FLD_EVENT.FLD_EVENT_b_07_013_i02 );
			return true;
		}

		return false;
	}

	public static bool EventChoiceB07_C03()
	{
		switch( EventManager.instance.choiceTbl[ EventManager.instance.choice ] )
		{
		// 撮った
		case KEYWORD_.KEYWORD_L.B7_C03_01:
			// b_07_013_i04 is read in EventEnd at b_07_017 to pick b_07_018_i01 over b_07_018; the
			// other option leaves it OFF.
			ChapterStub.SetFlag( (int)FLG.b_07_013_i04 );
			ChapterStub.EventJump( EventList.FLD_EVENT.FLD_EVENT_b_07_013_i04 );
			return true;
		// 逃げた
		case KEYWORD_.KEYWORD_L.B7_C03_02:
			ChapterStub.EventJump( EventList.FLD_EVENT.FLD_EVENT_b_07_013_i05 );
			return true;
		}
		return false;
	}


	/// <summary>
	/// Dispatches on the event that just finished. Cases that return true have already chained into
	/// another event or a prompt; cases that break fall through to return false after queuing a
	/// mail, comic, battle, shop or road change.
	/// </summary>
	public static bool EventEnd()
	{
		switch( (EventList.FLD_EVENT)Global.GetFieldParam().EventNum )
		{
		case EventList.FLD_EVENT.FLD_EVENT_b_07_002_i01:
			// Queues mail b_07_mail01 after the one-shot ex002 arrival event.
			ChapterStub.FldSetMailEvent( EventList.FLD_EVENT.FLD_EVENT_b_07_mail01 );
			break;

		case EventList.FLD_EVENT.FLD_EVENT_b_07_003:
			ChapterStub.SetFlag( (int)FLG.b_07_003 );
			ChapterStub.FldInitSetEvent( EventList.FLD_EVENT.FLD_EVENT_b_07_001 );
			ChapterStub.EventToComicEvent( FlashDef.IDX.COMIC_B7_01 );
			break;

		case EventList.FLD_EVENT.FLD_EVENT_b_07_004:
			ChapterStub.SetFlag( (int)FLG.b_07_004 );
			// Builds the Ex002 bridge before jumping to b_07_004_i01, whose end sets b_07_003_i01
			// as the next event and shows comic B7_02.
			ChapterStub.FldEx002BridgeMake();
			ChapterStub.EventJump( EventList.FLD_EVENT.FLD_EVENT_b_07_004_i01 );
			return true;

		case EventList.FLD_EVENT.FLD_EVENT_b_07_004_i01:
			ChapterStub.FldInitSetEvent( EventList.FLD_EVENT.FLD_EVENT_b_07_003_i01 );
			ChapterStub.EventToComicEvent( FlashDef.IDX.COMIC_B7_02 );
			break;

		case EventList.FLD_EVENT.FLD_EVENT_b_07_003_w01:
			ChapterStub.FldInitSetEvent( EventList.FLD_EVENT.FLD_EVENT_b_07_w01 );
			ChapterStub.EventToBattle( BattleParam.eBattleID.B7_SPB_01 );
			break;

		case EventList.FLD_EVENT.FLD_EVENT_b_07_005:
			ChapterStub.FldSetMailEvent( EventList.FLD_EVENT.FLD_EVENT_b_07_mail02 );
			// Marks Ex002toEx003 as STOPNAME, closed by name, until the player picks B7_C01_01,
			// whose b_07_005_i02 end sets it back to STOP.
			ChapterStub.FldInitSetRoadStatus( FieldMapJump.eRoad.Ex002toEx003, FieldMapJump.FLD_PASSAGE.STOPNAME );
			ChapterStub.FldEventNpcInit();
			break;

		case EventList.FLD_EVENT.FLD_EVENT_b_07_005_i01:
		case EventList.FLD_EVENT.FLD_EVENT_b_07_005_i04:
			// Both the first prompt and its repeat use the same choice callback and keywords.
			return ChapterStub.EventChoice2(EventChoiceB07_C01, KEYWORD_.KEYWORD_L.B7_C01_00, KEYWORD_.KEYWORD_L.B7_C01_01, KEYWORD_.KEYWORD_L.B7_C01_02 );

		case EventList.FLD_EVENT.FLD_EVENT_b_07_005_i02:
			ChapterStub.FldInitSetRoadStatus( FieldMapJump.eRoad.Ex002toEx003, FieldMapJump.FLD_PASSAGE.STOP );
			// Moves the player to ex003 at 125, 185 after the road is stopped.
			ChapterStub.SET_MAPJUMP( FieldMap.eIdx.ex003, 125, 185, true );
			break;

		case EventList.FLD_EVENT.FLD_EVENT_b_07_006_i01:
			// Setting b_07_006_i01 here is what lets Move start b_07_007 on the next entry from
			// Ex003.
			ChapterStub.SetItemEquip( 541 );		// [ 地上げ屋いじめていいよ狸カード ]
			ChapterStub.SetFlag( (int)FLG.b_07_006_i01 );
			ChapterStub.FldEventNpcInit();
			break;
		// バトルの導入
		case EventList.FLD_EVENT.FLD_EVENT_b_07_007:
			ChapterStub.FldInitSetRoadStatus( FieldMapJump.eRoad.Ex003toEx004, FieldMapJump.FLD_PASSAGE.ALLPASS );
			break;

		case EventList.FLD_EVENT.FLD_EVENT_b_07_008:
			ChapterStub.SetFlag( (int)FLG.b_07_008 );

			ChapterStub.FldInitSetEvent( EventList.FLD_EVENT.FLD_EVENT_b_07_w02 );
			// b_07_w02 is set as the event to run next, before the battle begins.
			ChapterStub.EventToBattle( BattleParam.eBattleID.B7_SPB_02 );
			break;

		case EventList.FLD_EVENT.FLD_EVENT_b_07_009:
			ChapterStub.FldInitSetEvent( EventList.FLD_EVENT.FLD_EVENT_b_07_010 );
			// Closes the link back to Ex003 and opens the way forward through Ex005 to Ex006, then
			// resets the partner and noise symbols before comic B7_03.
			ChapterStub.FldInitSetRoadStatus( FieldMapJump.eRoad.Ex003toEx004, FieldMapJump.FLD_PASSAGE.STOP );
			ChapterStub.FldInitSetRoadStatus( FieldMapJump.eRoad.Ex004toEx005, FieldMapJump.FLD_PASSAGE.ALLPASS );
			ChapterStub.FldInitSetRoadStatus( FieldMapJump.eRoad.Ex005toEx006, FieldMapJump.FLD_PASSAGE.ALLPASS );
			ChapterStub.PARTNER_RESET();
			ChapterStub.FldNoiseSymbolInit();
			ChapterStub.EventToComicEvent( FlashDef.IDX.COMIC_B7_03 );
			break;

		case EventList.FLD_EVENT.FLD_EVENT_b_07_013:
			// Chain: b_07_013 prompt, then _i01 or _i02, then _i03 prompt, then _i04 or _i05, then
			// b_07_014 and comic B7_04.
			return ChapterStub.EventChoice2(EventChoiceB07_C02, KEYWORD_.KEYWORD_L.B7_C02_00, KEYWORD_.KEYWORD_L.B7_C02_01, KEYWORD_.KEYWORD_L.B7_C02_02 );

		case EventList.FLD_EVENT.FLD_EVENT_b_07_013_i01:
		case EventList.FLD_EVENT.FLD_EVENT_b_07_013_i02:
			ChapterStub.EventJump( EventList.FLD_EVENT.FLD_EVENT_b_07_013_i03 );
			return true;

		case EventList.FLD_EVENT.FLD_EVENT_b_07_013_i03:
			return ChapterStub.EventChoice2(EventChoiceB07_C03, KEYWORD_.KEYWORD_L.B7_C03_00, KEYWORD_.KEYWORD_L.B7_C03_01, KEYWORD_.KEYWORD_L.B7_C03_02 );

		case EventList.FLD_EVENT.FLD_EVENT_b_07_013_i04:
		case EventList.FLD_EVENT.FLD_EVENT_b_07_013_i05:
			// Both answers of the second prompt end in b_07_014; only the b_07_013_i04 flag
			// differs.
			ChapterStub.EventJump( EventList.FLD_EVENT.FLD_EVENT_b_07_014 );
			return true;

		case EventList.FLD_EVENT.FLD_EVENT_b_07_014:
			ChapterStub.EventToComicEvent( FlashDef.IDX.COMIC_B7_04 );
			break;

		case EventList.FLD_EVENT.FLD_EVENT_b_07_016:
			ChapterStub.EventJump( EventList.FLD_EVENT.FLD_EVENT_b_07_017 );
			return true;

		case EventList.FLD_EVENT.FLD_EVENT_b_07_017:
			// For example, picking B7_C03_01 earlier sets b_07_013_i04, so this jumps to
			// b_07_018_i01; otherwise b_07_018. Both go on to b_07_019.
			if( ChapterStub.isFlagON( (int)FLG.b_07_013_i04 ) )
			{
				ChapterStub.EventJump( EventList.FLD_EVENT.FLD_EVENT_b_07_018_i01 );
			}
			else
			{
				ChapterStub.EventJump( EventList.FLD_EVENT.FLD_EVENT_b_07_018 );
			}
			return true;

		case EventList.FLD_EVENT.FLD_EVENT_b_07_018:
		case EventList.FLD_EVENT.FLD_EVENT_b_07_018_i01:
			ChapterStub.EventJump( EventList.FLD_EVENT.FLD_EVENT_b_07_019 );
			return true;

		case EventList.FLD_EVENT.FLD_EVENT_b_07_019:
			// b_07_015 is set as the next event before comic B7_08 plays.
			ChapterStub.FldInitSetEvent( EventList.FLD_EVENT.FLD_EVENT_b_07_015 );
			ChapterStub.EventToComicEvent( FlashDef.IDX.COMIC_B7_08 );
			break;

		case EventList.FLD_EVENT.FLD_EVENT_b_07_020:
			// The chapter-end variant of the comic call, used only for b_07_020.
			ChapterStub.EventToComicEventChapterEnd( FlashDef.IDX.COMIC_B7_09 );
			break;

		case EventList.FLD_EVENT.FLD_EVENT_b_07_itm01:
			// This flag enables the b_07_005 event on ex003 checked in PreMove and Move.
			ChapterStub.SetFlag( (int)FLG.b_07_itm01 );

			// Badge 253 is granted by three separate calls, one per call.
			ChapterStub.SetMasterBadge( 254 );//愛護カード
			ChapterStub.SetMasterBadge( 253 );//おっと
			ChapterStub.SetMasterBadge( 253 );//おっと
			ChapterStub.SetMasterBadge( 253 );//おっと
			ChapterStub.SetItemTreasure( 733 );//おいしいもの第五弾ポッキー
			ChapterStub.SetItemTreasure( 732 );//おいしいもの第四弾チョコケーキ

			break;

		case EventList.FLD_EVENT.FLD_EVENT_b_07_itm02:
			ChapterStub.SetFlag( (int)FLG.b_07_itm02 );
			ChapterStub.SetStockBadge( 187 );//うろうろカード
			break;

		case EventList.FLD_EVENT.FLD_EVENT_b_07_box02:
			ChapterStub.EventToShop( PlayerParam.eShopType.WE001_S1 );
			break;

		case EventList.FLD_EVENT.FLD_EVENT_b_07_box:
			ChapterStub.SetFlag( (int)FLG.b_07_ChapterItem_01 );
			// If item 576 is already equipped-owned, badge 250 is given instead, so item 576 is
			// not given twice.
			if( ChapterStub.CheickItemEquipHave( 576, 1 ) )
			{
				ChapterStub.SetMasterBadge( 250 );//ベンチカード
			}
			else
			{
				ChapterStub.SetItemEquip( 576 );//フード付きパーカーのまーちゃん
			}
			ChapterStub.FldEventNpcInit();
			break;
		}

		// Reached by every case that breaks and by any event number not listed.
		return false;
	}

	/// <summary>
	/// Chapter flag indices, cast to int for SetFlag, ResetFlag, isFlagON and isFlagOFF. Every
	/// value from 0 to 50 is used once, so a new flag needs a value that is not yet taken.
	/// </summary>
	public enum FLG : int
	{
		b_07_GameClear				= 0,
		b_07_ChapterItem_01			= 1,
		b_07_003					= 2,
		b_07_004					= 3,

		b_07_005					= 4,
		b_07_006_i01				= 5,
		b_07_008					= 6,

		b_07_Bit_01					= 7,
		b_07_Bit_02					= 8,
		b_07_Bit_03					= 9,
		b_07_Bit_04					= 10,
		b_07_Bit_05					= 11,
		b_07_Bit_06					= 12,
		b_07_Bit_07					= 13,
		b_07_Bit_08					= 14,
		b_07_Bit_09					= 15,
		b_07_Bit_10					= 16,
		b_07_Bit_11					= 17,
		b_07_Bit_12					= 18,
		b_07_Bit_13					= 19,
		b_07_Bit_14					= 20,
		b_07_Bit_15					= 21,
		b_07_Bit_16					= 22,
		b_07_Bit_17					= 23,
		b_07_Bit_18					= 24,
		b_07_Bit_19					= 25,
		b_07_Bit_20					= 26,
		b_07_Bit_21					= 27,
		b_07_Bit_22					= 28,
		b_07_Bit_23					= 29,
		b_07_Bit_24					= 30,
		b_07_Bit_25					= 31,

		b_07_001_i01				= 32,
		b_07_002					= 33,
		b_07_005_i01				= 34,
		b_07_005_i03				= 35,
		b_07_005_i04				= 36,
		b_07_005_i05				= 37,
		b_07_006					= 38,
		b_07_006_i02				= 39,
		b_07_007					= 40,
		b_07_007_i01				= 41,
		b_07_009					= 42,
		b_07_011					= 43,
		b_07_012					= 44,
		b_07_013					= 45,
		b_07_013_i04				= 46,

		b_07_box02					= 47,

		b_07_itm01					= 48,
		b_07_itm02					= 49,

		b_07_002_i01				= 50,
	}
}
