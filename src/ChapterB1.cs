/// <summary>
/// B1章データ
/// </summary>
public class ChapterB1 {
	/// <summary>
	/// Flags are addressed by this enum's ordinal cast to int, so inserting or reordering members
	/// changes the index of every later flag. This class never references the b_01_Bit_ members.
	/// </summary>
	public enum FLG{
		b_01_GameClear,				// ゲームクリアフラグ
		b_01_w01,					// b1-02スペシャルバトル02　勝利後
		b_01_ChapterItem_01,		// ビーチチャプターアイテム回収後の章進行度進行確認
		b_01_Bit_01,
		b_01_Bit_02,
		b_01_Bit_03,
		b_01_Bit_04,
		b_01_Bit_05,
		b_01_Bit_06,
		b_01_Bit_07,
		b_01_Bit_08,
		b_01_Bit_09,
		b_01_Bit_10,
		b_01_Bit_11,
		b_01_Bit_12,
		b_01_Bit_13,
		b_01_Bit_14,
		b_01_Bit_15,
		b_01_Bit_16,
		b_01_Bit_17,
		b_01_Bit_18,
		b_01_Bit_19,
		b_01_Bit_20,
		b_01_Bit_21,
		b_01_Bit_22,
		b_01_Bit_23,
		b_01_Bit_24,
		b_01_Bit_25,
		b_01_Bit_26,
		b_01_Bit_27,
		b_01_Bit_28,
		b_01_Bit_29,
		b_01_002,
		b_01_003,
		b_01_005,
		b_01_006,
		b_01_006_i03,
		b_01_007,
		b_01_008,
		b_01_010,
		b_01_011,
		b_01_itm01,					// 共通フラグ：宝6枚目(進行度進行フラグ)
		tutrial_B_spec,				// 通常戦闘に戻った時点で、チュートリアル完了
	}

	/// <summary>
	/// 初期化処理
	/// </summary>
	public	static	void	Init()
	{
		// アイテム回収状況によるフラグ管理
		if ( ChapterStub.CheickItemTreasureHave( 712, 1 ) ) {
			// The clear flag is set at chapter start only when one of treasure item 712 is already
			// held.
			ChapterStub.SetFlag( (int)FLG.b_01_GameClear );
		}

		// 各道の状態初期化設定
		// Every road is closed first, then the shop roads and the opening route are opened.
		ChapterStub.FldInitSetRoadAllSet( FieldMapJump.FLD_PASSAGE.STOP );
		// The all-roads call must come first, because it would overwrite the single-road statuses
		// set after it.
		ChapterStub.FldInitSetRoadStatus(	FieldMapJump.eRoad.ShopStart,		FieldMapJump.FLD_PASSAGE.ALLPASS );
		ChapterStub.FldInitSetRoadStatus(	FieldMapJump.eRoad.Ce004toShop,		FieldMapJump.FLD_PASSAGE.ALLPASS );
		ChapterStub.FldInitSetRoadStatus(	FieldMapJump.eRoad.No001toShop,		FieldMapJump.FLD_PASSAGE.ALLPASS );
		ChapterStub.FldInitSetRoadStatus(	FieldMapJump.eRoad.No003toShop,		FieldMapJump.FLD_PASSAGE.ALLPASS );
		ChapterStub.FldInitSetRoadStatus(	FieldMapJump.eRoad.No004toShop,		FieldMapJump.FLD_PASSAGE.ALLPASS );
		ChapterStub.FldInitSetRoadStatus(	FieldMapJump.eRoad.No005toShop,		FieldMapJump.FLD_PASSAGE.ALLPASS );
		ChapterStub.FldInitSetRoadStatus(	FieldMapJump.eRoad.No006toShopUp,	FieldMapJump.FLD_PASSAGE.ALLPASS );
		ChapterStub.FldInitSetRoadStatus(	FieldMapJump.eRoad.No006toShopDown,	FieldMapJump.FLD_PASSAGE.ALLPASS );
		ChapterStub.FldInitSetRoadStatus(	FieldMapJump.eRoad.No008toShop,		FieldMapJump.FLD_PASSAGE.ALLPASS );
		ChapterStub.FldInitSetRoadStatus(	FieldMapJump.eRoad.No009toShop,		FieldMapJump.FLD_PASSAGE.ALLPASS );
		ChapterStub.FldInitSetRoadStatus(	FieldMapJump.eRoad.No010toShop,		FieldMapJump.FLD_PASSAGE.ALLPASS );

		ChapterStub.FldInitSetRoadStatus(	FieldMapJump.eRoad.Ea003toShopL,	FieldMapJump.FLD_PASSAGE.ALLPASS );
		ChapterStub.FldInitSetRoadStatus(	FieldMapJump.eRoad.Ea003toShopR,	FieldMapJump.FLD_PASSAGE.ALLPASS );
		ChapterStub.FldCloseDarkRamen();

		ChapterStub.FldInitSetRoadStatus(	FieldMapJump.eRoad.We001toShopM,	FieldMapJump.FLD_PASSAGE.ALLPASS );
		ChapterStub.FldInitSetRoadStatus(	FieldMapJump.eRoad.We001toShopR,	FieldMapJump.FLD_PASSAGE.ALLPASS );
		ChapterStub.FldInitSetRoadStatus(	FieldMapJump.eRoad.We003toShop,		FieldMapJump.FLD_PASSAGE.ALLPASS );
		ChapterStub.FldInitSetRoadStatus(	FieldMapJump.eRoad.We004toShop,		FieldMapJump.FLD_PASSAGE.ALLPASS );
		// The chapter starts on map ce001 with event b_01_001; when that event ends, EventEnd
		// queues the first mail event.
		ChapterStub.FldInitSetMap( FieldMap.eIdx.ce001 );
		ChapterStub.FldInitSetEvent( EventList.FLD_EVENT.FLD_EVENT_b_01_001 );

		// Opening Ce001 to Ce004 lets Move start b_01_002 the first time that road is entered.
		ChapterStub.FldInitSetRoadStatus(	FieldMapJump.eRoad.Ce001toCe004,	FieldMapJump.FLD_PASSAGE.ALLPASS );

		// This road starts open. EventEnd sets it to STOPNAME after b_01_006_i02 and back to
		// ALLPASS after b_01_008.
		ChapterStub.FldInitSetRoadStatus(	FieldMapJump.eRoad.Ce004toSo001,	FieldMapJump.FLD_PASSAGE.ALLPASS );
		ChapterStub.FldInitSetRoadStatus(	FieldMapJump.eRoad.So001toSo002,	FieldMapJump.FLD_PASSAGE.ALLPASS );

		ChapterStub.PARTNER_RESET();

		ChapterStub.FldInitSetComicEvent( FlashDef.IDX.CATCH_B1 );
	}

	/// <summary>
	/// 通る前処理　移動中でイベントなどを起こす
	/// </summary>
	public	static	bool	PreMove()
	{
		// Each trigger sets its flag before it starts the event, so it fires once. The method
		// returns as soon as one event has started, so each call starts at most one.
		if( Global.GetFieldParam().FldMap == (int)FieldMap.eIdx.ce004 ) {
			// b_01_itm01 is set by EventEnd when the b_01_itm01 event finishes, so the ce004 talk
			// can only follow that event.
			if( ChapterStub.isFlagON((int)FLG.b_01_itm01) ) {// 宝回収イベント後で、
				if( ChapterStub.isFlagOFF((int)FLG.b_01_005) ) {// まだここでした会話イベントを行っていないとするとき
					ChapterStub.SetFlag((int)FLG.b_01_005);
					ChapterStub.MoveToEvent(EventList.FLD_EVENT.FLD_EVENT_b_01_005);
					return true;
				}
			}
		}
		if( Global.GetFieldParam().FldMap == (int)FieldMap.eIdx.so001 ) {
			// b_01_006 is set by Move on the first arrival at so001, so the tutorial event can
			// only start on a later PreMove call on that map.
			if( ChapterStub.isFlagON((int)FLG.b_01_006) ) {
				if( ChapterStub.isFlagOFF((int)FLG.tutrial_B_spec) ) {// まだここでした会話イベントを行っていないとするとき
					ChapterStub.SetFlag((int)FLG.tutrial_B_spec);
					ChapterStub.MoveToEvent(EventList.FLD_EVENT.FLD_EVENT_tutrial_B_spec);
					return true;
				}
			}
		}
		return false;
	}

	/// <summary>
	/// 通った時の処理　上記の通る直前ではなく、通った後で行うなら
	/// </summary>
	public	static	bool	Move()
	{
		// Checks run in the order written and the first one that starts an event returns true, so
		// earlier checks take priority over later ones on the same map.
		if ( Global.GetFieldParam().FldMap == (int)FieldMap.eIdx.ce001 ) {
			if ( ChapterStub.isMapJumpEnter( FieldMapJump.eRoad.Ce001toCe004 ) ) {
				if ( ChapterStub.isFlagOFF( (int)FLG.b_01_002 ) ) {	// 通っていないなら
					ChapterStub.SetFlag( (int)FLG.b_01_002 );
					ChapterStub.MoveToEvent( EventList.FLD_EVENT.FLD_EVENT_b_01_002 );
					return true;
				}
			}
		}
		if ( Global.GetFieldParam().FldMap == (int)FieldMap.eIdx.ce002 ) {
			// b_01_010 is set by the so002 check below, so this ce002 event waits until that event
			// has run.
			if ( ChapterStub.isFlagON( (int)FLG.b_01_010 ) ) {
				if ( ChapterStub.isFlagOFF( (int)FLG.b_01_011 ) ) {	// 通っていないなら
					ChapterStub.SetFlag( (int)FLG.b_01_011 );
					ChapterStub.MoveToEvent( EventList.FLD_EVENT.FLD_EVENT_b_01_011 );
					return true;
				}
			}
		}
		// On ce004 the b_01_003 event fires on the first visit whatever road was used; when it
		// ends, EventEnd leads into the B1_SPB_01 battle.
		if ( Global.GetFieldParam().FldMap == (int)FieldMap.eIdx.ce004 ) {
			if ( ChapterStub.isFlagOFF( (int)FLG.b_01_003 ) ) {	// 通っていないなら
				ChapterStub.SetFlag( (int)FLG.b_01_003 );
				ChapterStub.MoveToEvent( EventList.FLD_EVENT.FLD_EVENT_b_01_003 );
				return true;
			}
		}
		if ( Global.GetFieldParam().FldMap == (int)FieldMap.eIdx.so001 ) {
			// The first arrival at so001 always plays b_01_006 and returns, so the road checks
			// below only run on later visits.
			if ( ChapterStub.isFlagOFF( (int)FLG.b_01_006 ) ) {	// 通っていないなら
				ChapterStub.SetFlag( (int)FLG.b_01_006 );
				ChapterStub.MoveToEvent( EventList.FLD_EVENT.FLD_EVENT_b_01_006 );
				return true;
			}

			// b_01_006_i03 works as a per-entry guard. It is set when the event fires on entering
			// from Ce004, and cleared whenever Move runs on so001 without that entry. The event
			// can therefore play again on each new entry by that road until b_01_008 is set.
			if( ChapterStub.isMapJumpEnter( FieldMapJump.eRoad.Ce004toSo001 ) ) {
				if( ChapterStub.isFlagOFF( (int)FLG.b_01_008 ) ) {
					if( ChapterStub.isFlagOFF( (int)FLG.b_01_006_i03 ) ) {	// 未判定状態
						ChapterStub.SetFlag( (int)FLG.b_01_006_i03 );
						ChapterStub.MoveToEvent( EventList.FLD_EVENT.FLD_EVENT_b_01_006_i03 );
						return true;
					}
				}
			}
			else
			{
				ChapterStub.ResetFlag( (int)FLG.b_01_006_i03 );
			}

			
			// b_01_007 fires the first time the player passes from So001 to So002.
			if ( ChapterStub.isMapJumpEnter( FieldMapJump.eRoad.So001toSo002 ) ) {
				if ( ChapterStub.isFlagOFF( (int)FLG.b_01_007 ) ) {	// 通っていないなら
					ChapterStub.SetFlag( (int)FLG.b_01_007 );
					ChapterStub.MoveToEvent( EventList.FLD_EVENT.FLD_EVENT_b_01_007 );
					return true;
				}
			}
		}
		if ( Global.GetFieldParam().FldMap == (int)FieldMap.eIdx.so002 ) {
			// b_01_008 is set here the first time the player leaves so002 by So002toEx001. That
			// ends the so001 entry event above, and when b_01_008 ends, EventEnd reopens
			// Ce004toSo001.
			if ( ChapterStub.isMapJumpEnter( FieldMapJump.eRoad.So002toEx001 ) ) {
				if ( ChapterStub.isFlagOFF( (int)FLG.b_01_008 ) ) {	// 通っていないなら
					ChapterStub.SetFlag( (int)FLG.b_01_008 );
					ChapterStub.MoveToEvent( EventList.FLD_EVENT.FLD_EVENT_b_01_008 );
					return true;
				}
			}
			// After b_01_008, entering so002 from So001 once starts b_01_010. When b_01_010 ends,
			// EventEnd jumps the player back to so001.
			if ( ChapterStub.isMapJumpEnter( FieldMapJump.eRoad.So001toSo002 ) ) {
				if ( ChapterStub.isFlagON( (int)FLG.b_01_008 ) ) {
					if ( ChapterStub.isFlagOFF( (int)FLG.b_01_010 ) ) {	// 通っていないなら
						ChapterStub.SetFlag( (int)FLG.b_01_010 );
						ChapterStub.MoveToEvent( EventList.FLD_EVENT.FLD_EVENT_b_01_010 );
						return true;
					}
				}
			}
		}
		// Returns false when no event was started on this call.
		return	false;
	}

	/// <summary>
	/// イベント終了判定時で、会話イベント番号判定する
	/// </summary>
	public	static	bool		EventChoiceB01_C01()
	{
		// choiceTbl maps the index of the picked option to its keyword. Each case jumps straight
		// to that option's event.
		switch( EventManager.instance.choiceTbl[EventManager.instance.choice] )
		{
		case KEYWORD_.KEYWORD_L.B1_C01_01:
			ChapterStub.EventJump( EventList.FLD_EVENT.FLD_EVENT_b_01_010_i02 );
			return true;
		case KEYWORD_.KEYWORD_L.B1_C01_02:
			ChapterStub.EventJump( EventList.FLD_EVENT.FLD_EVENT_b_01_010_i03 );
			return true;
		// Any other keyword returns false without jumping.
		default:
			return	false;
		}
	}

	/// <summary>
	/// イベント終了判定時で、会話イベント番号判定する
	/// </summary>
	public	static	bool		EventChoiceB01_C02()
	{
		switch( EventManager.instance.choiceTbl[EventManager.instance.choice] )
		{
		case KEYWORD_.KEYWORD_L.B1_C02_01:
			ChapterStub.EventJump( EventList.FLD_EVENT.FLD_EVENT_b_01_010_i05 );
			return true;
		case KEYWORD_.KEYWORD_L.B1_C02_02:
			ChapterStub.EventJump( EventList.FLD_EVENT.FLD_EVENT_b_01_010_i06 );
			return true;
		default:
			return	false;
		}
	}

	/// <summary>
	/// 会話イベント終了時の処理
	/// </summary>
	public	static	bool		EventEnd()
	{
		// EventNum is cast to the event enum; a case that breaks falls through to return false.
		// Cases that jump or wait return true instead.
		switch( (EventList.FLD_EVENT)Global.GetFieldParam().EventNum )
			{
			case EventList.FLD_EVENT.FLD_EVENT_b_01_001:
				ChapterStub.FldSetMailEvent( EventList.FLD_EVENT.FLD_EVENT_b_01_mail01 );
				break;
			case EventList.FLD_EVENT.FLD_EVENT_b_01_002:
				// After b_01_002 the player jumps to ce004, where Move then starts b_01_003 on the
				// first arrival.
				ChapterStub.SET_MAPJUMP( FieldMap.eIdx.ce004, 925, 120, true );
				break;
			case EventList.FLD_EVENT.FLD_EVENT_b_01_003:
				ChapterStub.FldSetMailEvent( EventList.FLD_EVENT.FLD_EVENT_b_01_mail02 );
				ChapterStub.FldInitSetEvent( EventList.FLD_EVENT.FLD_EVENT_b_01_004 );
				// The chain runs 003 to the B1_SPB_01 battle with 004 queued, 004 to a comic with
				// 004_i01 queued, and 004_i01 to the B1_SPB_02 battle with the first tutorial
				// queued, after the partner is set and chapter progress is raised.
				ChapterStub.EventToBattle( BattleParam.eBattleID.B1_SPB_01 );
				break;
			case EventList.FLD_EVENT.FLD_EVENT_b_01_004:
				ChapterStub.FldInitSetEvent( EventList.FLD_EVENT.FLD_EVENT_b_01_004_i01 );
				ChapterStub.EventToComicEvent( FlashDef.IDX.COMIC_B1_01 );
				break;
			case EventList.FLD_EVENT.FLD_EVENT_b_01_004_i01:
				ChapterStub.FldInitSetEvent( EventList.FLD_EVENT.FLD_EVENT_b_01_tutrial1 );

				ChapterStub.PARTNER_SET( PlayerParam.ePartnerType.Beat );

				ChapterStub.FldCapterProgressInc();

				ChapterStub.FldNoiseSymbolInit();

				ChapterStub.EventToBattle( BattleParam.eBattleID.B1_SPB_02 );
				break;
			case EventList.FLD_EVENT.FLD_EVENT_b_01_005:
				ChapterStub.SET_MAPJUMP( FieldMap.eIdx.so001, 190, 1405, true );
				ChapterStub.FldNoiseSymbolInit();
				break;

			case EventList.FLD_EVENT.FLD_EVENT_b_01_006:
				// While EventObjectsLeave returns true, the method returns true without jumping;
				// the jump to b_01_006_i01 happens only on a call where it returns false. The same
				// pattern repeats in the later cases.
				if( ChapterStub.EventObjectsLeave() ) {
					return true;
				}
				ChapterStub.EventJump( EventList.FLD_EVENT.FLD_EVENT_b_01_006_i01 );
				return true;

			case EventList.FLD_EVENT.FLD_EVENT_b_01_006_i01:
				if( ChapterStub.EventObjectsLeave() ) {
					return true;
				}
				ChapterStub.EventJump( EventList.FLD_EVENT.FLD_EVENT_b_01_006_i02 );
				return true;

			case EventList.FLD_EVENT.FLD_EVENT_b_01_006_i02:

				// Closing this road with STOPNAME after the b_01_006 chain keeps it closed until
				// the b_01_008 case below reopens it.
				ChapterStub.FldInitSetRoadStatus(	FieldMapJump.eRoad.Ce004toSo001,	FieldMapJump.FLD_PASSAGE.STOPNAME );
				break;

			case EventList.FLD_EVENT.FLD_EVENT_b_01_008:

				ChapterStub.FldInitSetRoadStatus(	FieldMapJump.eRoad.Ce004toSo001,	FieldMapJump.FLD_PASSAGE.ALLPASS );
				break;

			case EventList.FLD_EVENT.FLD_EVENT_b_01_010:
				ChapterStub.SET_MAPJUMP( FieldMap.eIdx.so001, 1660, 400, true );
				ChapterStub.FldNoiseSymbolInit();
				break;
			// w01a goes on to w01b only once b_01_010 is set; otherwise it breaks and returns
			// false.
			case EventList.FLD_EVENT.FLD_EVENT_b_01_w01a:
				if( ChapterStub.isFlagON( (int)FLG.b_01_010 ) ) {
					ChapterStub.EventJump( EventList.FLD_EVENT.FLD_EVENT_b_01_w01b );
					return true;
				}
				break;
			case EventList.FLD_EVENT.FLD_EVENT_b_01_w01b:
				if( ChapterStub.EventObjectsLeave() ) {
					return true;
				}
				ChapterStub.EventJump( EventList.FLD_EVENT.FLD_EVENT_b_01_010_i01 );
				return true;
			case EventList.FLD_EVENT.FLD_EVENT_b_01_010_i01:
				// Picking B1_C01_01 goes to i02 and B1_C01_02 goes to i03. The i03 event has no
				// case here, so its end returns false.
				return ChapterStub.EventChoice2( EventChoiceB01_C01, KEYWORD_.KEYWORD_L.B1_C01_00, KEYWORD_.KEYWORD_L.B1_C01_01, KEYWORD_.KEYWORD_L.B1_C01_02 );
			case EventList.FLD_EVENT.FLD_EVENT_b_01_010_i02:
				// Both i02 and i05 queue i04 and then start battle B1_SPB_03, so every battle ends
				// at choice C02. C02_01 leads to i05 and the same battle again; C02_02 leads
				// through i06 to w01c.
				ChapterStub.FldInitSetEvent( EventList.FLD_EVENT.FLD_EVENT_b_01_010_i04 );
				ChapterStub.EventToBattle( BattleParam.eBattleID.B1_SPB_03 );
				break;
			case EventList.FLD_EVENT.FLD_EVENT_b_01_010_i04:
				return	ChapterStub.EventChoice2( EventChoiceB01_C02, KEYWORD_.KEYWORD_L.B1_C02_00, KEYWORD_.KEYWORD_L.B1_C02_01, KEYWORD_.KEYWORD_L.B1_C02_02 );
			case EventList.FLD_EVENT.FLD_EVENT_b_01_010_i05:
				ChapterStub.FldInitSetEvent( EventList.FLD_EVENT.FLD_EVENT_b_01_010_i04 );
				ChapterStub.EventToBattle( BattleParam.eBattleID.B1_SPB_03 );
				break;
			case EventList.FLD_EVENT.FLD_EVENT_b_01_010_i06:
				if( ChapterStub.EventObjectsLeave() ) {
					return true;
				}
				ChapterStub.EventJump( EventList.FLD_EVENT.FLD_EVENT_b_01_w01c );
				return true;
			case EventList.FLD_EVENT.FLD_EVENT_b_01_w01c:
				// After w01c the road to ce002 opens. With b_01_010 already set, Move on ce002
				// then starts b_01_011, which jumps to b_01_012 and the chapter-end comic.
				ChapterStub.SetFlag( (int)FLG.b_01_w01 );
				ChapterStub.FldInitSetRoadStatus( FieldMapJump.eRoad.Ce001toCe002, FieldMapJump.FLD_PASSAGE.ALLPASS );
				ChapterStub.SetMasterBadge( 254 );
				ChapterStub.SetMasterBadge( 253 );
				ChapterStub.SetStockBadge( 108 );
				ChapterStub.FldEventNpcInit();
				break;
			case EventList.FLD_EVENT.FLD_EVENT_b_01_011:
				if( ChapterStub.EventObjectsLeave() ) {
					return true;
				}
				ChapterStub.EventJump( EventList.FLD_EVENT.FLD_EVENT_b_01_012 );
				return true;

			case EventList.FLD_EVENT.FLD_EVENT_b_01_012:
				ChapterStub.EventToComicEventChapterEnd( FlashDef.IDX.COMIC_B1_END );
				break;

			case EventList.FLD_EVENT.FLD_EVENT_b_01_itm01:
				ChapterStub.SetFlag( (int)FLG.b_01_itm01 );
				// Treasure 736 is granted without its effect only if it is not already held. Badge
				// 253 and treasures 729 and 730 are given in every case.
				if( ChapterStub.CheickItemTreasureHave( 736, 1 ) == false ) {
					ChapterStub.SetItemTreasureNoEffect( 736 );
				}
				ChapterStub.SetMasterBadge( 253 );
				ChapterStub.SetItemTreasure( 729 );
				ChapterStub.SetItemTreasure( 730 );
				break;

			case EventList.FLD_EVENT.FLD_EVENT_b_01_box:
				ChapterStub.SetFlag( (int)FLG.b_01_ChapterItem_01 );
				// If equipment 556 is already held, master badge 250 is given in its place.
				if( ChapterStub.CheickItemEquipHave( 556, 1 ) ) {
					ChapterStub.SetMasterBadge( 250 );
				}
				else {
					ChapterStub.SetItemEquip( 556 );
				}
				ChapterStub.FldEventNpcInit();
				break;
			}

		// Reached by every case that breaks and by any event number not listed.
		return	false;
	}
}
