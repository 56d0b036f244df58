/*
 * Runs the badge layout screen's error and sort pop-ups, draws the deck slots each frame, and
 * handles the top-bar back, sort and help buttons. The setup methods place sprites, raise an open
 * flag and start a fade counter at 1. The per-frame handlers read touches through mUITouch and
 * close a window by clearing its flag and restarting the same counter. The draw methods step each
 * counter up to 8, fading the shared blackscreen_spr, then clear mOnAnimation. Layout positions go
 * through calcoffset and hit rectangles through calctouchoffset, and picking a sort mode saves it
 * in param.Neku.BadgeSortMode and re-sorts lists 0 and 1 of Mb_Work.
 */
using UnityEngine;
using System;

using TaskID = System.UInt16;

public partial class UIBadgeLayout : MonoBehaviour {
	//----------------------------------------------------------------
	//エラー時のウィンドウ表示
	void errwintextset() {
		// Starting at 1 rather than 0 is what makes errwindowdraw run the fade, since every draw
		// method animates only while its counter is above zero.
		errwindowanimcount = 1.0f;
		mIsErrWinOpen = true;
		mOnAnimation  = true;
		// Used as-is for any textMode not matched below; it already starts with a colour tag, so
		// the prefix check further down leaves it alone.
		string work = "[#1C1C1C]ERROR!!";
		switch (Mb_Work.textMode) {
		case TEXT_.ERROR_MONEY_MAX:		//おさいふが上限なので外せませんでした
			work = MENU_SYSTEM_.GetMessage(236);
			break;
		case TEXT_.ERROR_NOT_SELL:		//判別不可なため売れませんでした
			work = MENU_SYSTEM_.GetMessage(228);
			break;
		case TEXT_.ERROR_NOT_SETBDG_P: //エンジョイok以外のバッジが入ってるのにはめようとした
			work = MENU_SYSTEM_.GetMessage(231);
			break;
		case TEXT_.ERROR_NOT_SETBDG_S: // バッジサブセットokでないバッジがはめられたけどはめようとして怒られた
			work = MENU_SYSTEM_.GetMessage(232);
			break;
		case TEXT_.ERROR_NOT_SETBDG_A: // バッジいつもセットokでないバッジがはめられたけどはめようとして怒られた
			work = MENU_SYSTEM_.GetMessage(233);
			break;
		case TEXT_.ERROR_NOT_SETBDG_B: // バッジステージセットokでないバッジがはめられたけどはめようとして怒られた
			work = MENU_SYSTEM_.GetMessage(234);
			break;
		case TEXT_.ERROR_NOT_SETBDG_C: // バッジ装備ok以外のが入ってるのにはめようとした
			work = MENU_SYSTEM_.GetMessage(235);
			break;
		case TEXT_.ERROR_STKBDG_MAX: // バッジ上限を超えているので
			// Message 230 is used for exactly one excess badge and 229 for any other count, both
			// formatted with the count; for example overBdgNum 3 fills message 229 with 3.
			if (Mb_Work.overBdgNum == 1) {
				work = UITextControl.Sprintf(MENU_SYSTEM_.GetMessage(230), Mb_Work.overBdgNum);
			} else {
				work = UITextControl.Sprintf(MENU_SYSTEM_.GetMessage(229), Mb_Work.overBdgNum);
			}
			break;
		default:
			break;
		}
		// Any message not starting with '[' gets the same dark colour tag as the fallback text.
		if ( work.ToCharArray()[0] != '[' ) work = "[#1C1C1C]" + work;
		//文字の表示
		reginametext.Text = work;
		// The y value adds mTextYoffset, as the other text positions in this file do.
		reginametext.transform.position
			= calcoffset(new Vector3(480.0f, 224+mTextYoffset, 13.8f));
		//yesのスプライト
		regi_yes_spr.transform.position
			= calcoffset(new Vector3(350.0f, 360.0f, 13.8f));
		//ウィンドー背景のスプライト
		errwin_spr.transform.position
			= calcoffset(new Vector3(158.0f, 166.0f, 13.98f));
		errwin_spr.PlayAnim(3);
		//効果音
		SoundManager.PlaySE (SoundManager.eSELabel.SE_UI_windowopen);
	}
	//------------------
	//エラー時のウィンドウの挙動と描画
	void errwindowfunc() {

		// Button pattern used throughout the file: the action runs on a frame where isClickRect
		// holds but isActiveRect does not, while both holding shows the pressed frame (13, or 19
		// outside JP).
		if (  mUITouch.isClickRect(calctouchoffset(new Rect(350.0f, 360.0f, 260.0f, 68.0f))) ) {
			if (!mUITouch.isActiveRect (calctouchoffset(new Rect (350.0f, 360.0f, 260.0f, 68.0f)))) {
				SoundManager.PlaySE (SoundManager.eSELabel.Menu_Msystem_execute);
				mIsErrWinOpen = false;
				mOnAnimation = true;
				errwindowanimcount = 1.0f;
				// Touch state is reset right after the button acts, as every handler in this file
				// does.
				mUITouch.ResetState();
				regi_yes_spr.PlayAnim(isJP ? 12: 18);
			} else {
				regi_yes_spr.PlayAnim(isJP ? 13: 19);
			}
		} else {
			regi_yes_spr.PlayAnim(isJP ? 12: 18);
		}
		// Visibility follows the flag every frame, so on close the window sprites vanish at once
		// while errwindowdraw fades the black backdrop out.
		if (mIsErrWinOpen){
			regi_yes_spr.Hide(false);
			errwin_spr.Hide(false);
			reginametext.Hide(false);
		}else{
			regi_yes_spr.Hide(true);
			errwin_spr.Hide(true);
			reginametext.Hide(true);
		}
	}

	//------------------
	//ソート時のテキストウィンドウの初期設定
	void sortwintextset() {
		// Restarts the counter that sortwindowdraw advances; the same counter drives both opening
		// and closing.
		sortwindowanimcount = 1.0f;
		mIsSortWinOpen = true;
		mOnAnimation = true;
		sortwin_spr.PlayAnim(0);
		sortwin_spr.transform.position = calcoffset(new Vector3(222.0f, 68.0f, 13.98f));
		reginametext.Text = "[#FFFFFF]" + MENU_SYSTEM_.GetMessage( 250 );
		reginametext.transform.position
			= calcoffset(new Vector3(428.0f, 20+64+mTextYoffset, 13.8f));
		// One highlighted frame marks the current mode: Number lights sortnum (2, or 23 outside
		// JP), Psychic sortpsy (4/25), BattleCount sortuse (6/27) and None sortget (8/21); the
		// other three buttons keep their plain frames.
		switch (param.Neku.BadgeSortMode) {
			case PlayerParam.eBadgeSortType.Number:
				sortnum_spr.PlayAnim(isJP ? 2: 23);
				sortpsy_spr.PlayAnim(isJP ? 3: bsize);
				sortuse_spr.PlayAnim(isJP ? 5: lnofsx);
				sortget_spr.PlayAnim(isJP ? 7: 20);
				break;
			case PlayerParam.eBadgeSortType.Psychic:
				sortnum_spr.PlayAnim(isJP ? 1: 22);
				sortpsy_spr.PlayAnim(isJP ? 4: 25);
				sortuse_spr.PlayAnim(isJP ? 5: lnofsx);
				sortget_spr.PlayAnim(isJP ? 7: 20);
				break;
			case PlayerParam.eBadgeSortType.BattleCount:
				sortnum_spr.PlayAnim(isJP ? 1: 22);
				sortpsy_spr.PlayAnim(isJP ? 3: bsize);
				sortuse_spr.PlayAnim(isJP ? 6: 27);
				sortget_spr.PlayAnim(isJP ? 7: 20);
				break;
		// None and any value not listed here share the same frames.
		case PlayerParam.eBadgeSortType.None:
		default:
				sortnum_spr.PlayAnim(isJP ? 1: 22);
				sortpsy_spr.PlayAnim(isJP ? 3: bsize);
				sortuse_spr.PlayAnim(isJP ? 5: lnofsx);
				sortget_spr.PlayAnim(isJP ? 8: 21);
				break;
		}
		SoundManager.PlaySE (SoundManager.eSELabel.SE_UI_windowopen);
	}
	//------------------
	//ソート時のウィンドウの挙動と描画
	void sortwindowfunc() {
		// Four rows share x 234 and width 492 and are 104 tall, stacked 106 apart at y 136, 242,
		// 348 and 454. On touch, each row previews its highlight; on the action frame it saves the
		// mode, sorts both lists, closes the window and may reset the list cursor.
		if (mUITouch.isClickRect(calctouchoffset(new Rect(234.0f, 136.0f, 492.0f, 104.0f)))) {
			// The preview is skipped when this mode is already current, because sortwintextset has
			// already shown that highlight.
			if (param.Neku.BadgeSortMode != PlayerParam.eBadgeSortType.Number) {
				sortnum_spr.PlayAnim(isJP ? 2: 23);
				sortpsy_spr.PlayAnim(isJP ? 3: bsize);
				sortuse_spr.PlayAnim(isJP ? 5: lnofsx);
				sortget_spr.PlayAnim(isJP ? 7: 20);
			}
			if (!mUITouch.isActiveRect (calctouchoffset(new Rect (234.0f, 136.0f, 492.0f, 104.0f)))) {
				param.Neku.BadgeSortMode = PlayerParam.eBadgeSortType.Number;
				SoundManager.PlaySE (SoundManager.eSELabel.Menu_Msystem_execute);
				// Both lists 0 and 1 are re-sorted with the same mode, so they stay in the same
				// order whichever one Mb_Work.mode shows.
				Mb_Work.MB_BadgeDataSort(0, PlayerParam.eBadgeSortType.Number);
				Mb_Work.MB_BadgeDataSort(1, PlayerParam.eBadgeSortType.Number);
				mUITouch.ResetState();
				mIsSortWinOpen = false;
				mOnAnimation = true;
				sortwindowanimcount = 1.0f;
				// Unless isSetUseCursor is set, scroll and selection go back to the top and selBdg
				// copies the first entry of stkLst (mode 0) or of mstLst (any other mode), so the
				// selection matches the new order.
				if (!isSetUseCursor) {
					mItemListTop = 0.0f;
					mItemSelNo = 0;
					SetCursorMode = Mb_Work.mode;
					if (Mb_Work.mode==0) {
						Mb_Work.selBdg.Copy(Mb_Work.stkLst[0]);
					} else {
						Mb_Work.selBdg.Copy(Mb_Work.mstLst[0]);		//Mb_Workからとらなければ行けない
					}
				}
			}
		}
		// Psychic row; same steps as the Number row above.
		if (mUITouch.isClickRect(calctouchoffset(new Rect(234.0f, 242.0f, 492.0f, 104.0f)))) {
			if (param.Neku.BadgeSortMode != PlayerParam.eBadgeSortType.Psychic) {
				sortnum_spr.PlayAnim(isJP ? 1: 22);
				sortpsy_spr.PlayAnim(isJP ? 4: 25);
				sortuse_spr.PlayAnim(isJP ? 5: lnofsx);
				sortget_spr.PlayAnim(isJP ? 7: 20);
			}
			if (!mUITouch.isActiveRect (calctouchoffset(new Rect (234.0f, 242.0f, 492.0f, 104.0f)))) {
				param.Neku.BadgeSortMode = PlayerParam.eBadgeSortType.Psychic;
				SoundManager.PlaySE (SoundManager.eSELabel.Menu_Msystem_execute);
				Mb_Work.MB_BadgeDataSort(0, PlayerParam.eBadgeSortType.Psychic);
				Mb_Work.MB_BadgeDataSort(1, PlayerParam.eBadgeSortType.Psychic);
				mUITouch.ResetState();
				mIsSortWinOpen = false;
				mOnAnimation = true;
				sortwindowanimcount = 1.0f;
				if (!isSetUseCursor) {
					mItemListTop = 0.0f;
					mItemSelNo = 0;
					SetCursorMode = Mb_Work.mode;
					if (Mb_Work.mode==0) {
						Mb_Work.selBdg.Copy(Mb_Work.stkLst[0]);
					} else {
						Mb_Work.selBdg.Copy(Mb_Work.mstLst[0]);		//Mb_Workからとらなければ行けない
					}
				}
			}
		}
		// BattleCount row; same steps as the Number row above.
		if (mUITouch.isClickRect(calctouchoffset(new Rect(234.0f, 348.0f, 492.0f, 104.0f)))) {
			if (param.Neku.BadgeSortMode != PlayerParam.eBadgeSortType.BattleCount) {
				sortnum_spr.PlayAnim(isJP ? 1: 22);
				sortpsy_spr.PlayAnim(isJP ? 3: bsize);
				sortuse_spr.PlayAnim(isJP ? 6: 27);
				sortget_spr.PlayAnim(isJP ? 7: 20);
			}
			if (!mUITouch.isActiveRect (calctouchoffset(new Rect (234.0f, 348.0f, 492.0f, 104.0f)))) {
				param.Neku.BadgeSortMode = PlayerParam.eBadgeSortType.BattleCount;
				SoundManager.PlaySE (SoundManager.eSELabel.Menu_Msystem_execute);
				Mb_Work.MB_BadgeDataSort(0, PlayerParam.eBadgeSortType.BattleCount);
				Mb_Work.MB_BadgeDataSort(1, PlayerParam.eBadgeSortType.BattleCount);
				mUITouch.ResetState();
				mIsSortWinOpen = false;
				mOnAnimation = true;
				sortwindowanimcount = 1.0f;
				if (!isSetUseCursor) {
					mItemListTop = 0.0f;
					mItemSelNo = 0;
					SetCursorMode = Mb_Work.mode;
					if (Mb_Work.mode==0) {
						Mb_Work.selBdg.Copy(Mb_Work.stkLst[0]);
					} else {
						Mb_Work.selBdg.Copy(Mb_Work.mstLst[0]);		//Mb_Workからとらなければ行けない
					}
				}
			}
		}
		// None row; same steps as the Number row above.
		if (mUITouch.isClickRect(calctouchoffset(new Rect(234.0f, 454.0f, 492.0f, 104.0f)))) {
			if (param.Neku.BadgeSortMode != PlayerParam.eBadgeSortType.None) {
				sortnum_spr.PlayAnim(isJP ? 1: 22);
				sortpsy_spr.PlayAnim(isJP ? 3: bsize);
				sortuse_spr.PlayAnim(isJP ? 5: lnofsx);
				sortget_spr.PlayAnim(isJP ? 8: 21);
			}
			if (!mUITouch.isActiveRect (calctouchoffset(new Rect (234.0f, 454.0f, 492.0f, 104.0f)))) {
				param.Neku.BadgeSortMode = PlayerParam.eBadgeSortType.None;
				SoundManager.PlaySE (SoundManager.eSELabel.Menu_Msystem_execute);
				Mb_Work.MB_BadgeDataSort(0, PlayerParam.eBadgeSortType.None);
				Mb_Work.MB_BadgeDataSort(1, PlayerParam.eBadgeSortType.None);
				mUITouch.ResetState();
				mIsSortWinOpen = false;
				mOnAnimation = true;
				sortwindowanimcount = 1.0f;
				if (!isSetUseCursor) {
					mItemListTop = 0.0f;
					mItemSelNo = 0;
					SetCursorMode = Mb_Work.mode;
					if (Mb_Work.mode==0) {
						Mb_Work.selBdg.Copy(Mb_Work.stkLst[0]);
					} else {
						Mb_Work.selBdg.Copy(Mb_Work.mstLst[0]);		//Mb_Workからとらなければ行けない
					}
				}
			}
		}
		//バックボタン
		if (mUITouch.isClickRect(calctouchoffset(new Rect(636.0f, 76.0f, 92.0f, 52.0f)))) {
			// The back button closes the window with the close sound and does not change the mode
			// or sort anything.
			if (!mUITouch.isActiveRect (calctouchoffset(new Rect (636.0f, 76.0f, 92.0f, 52.0f)))) {
				sortback_spr.PlayAnim(14);
				SoundManager.PlaySE (SoundManager.eSELabel.SE_UI_windowclose);
				mIsSortWinOpen = false;
				mOnAnimation = true;
				sortwindowanimcount = 1.0f;
				mUITouch.ResetState();
			} else {
				sortback_spr.PlayAnim(15);
			}
		} else {
			sortback_spr.PlayAnim(14);
		}
		// The sort sprites share reginametext with the error window, so both windows toggle it.
		if (mIsSortWinOpen){
			sortwin_spr.Hide(false);
			reginametext.Hide(false);
			sortback_spr.Hide(false);
			sortnum_spr.Hide(false);
			sortpsy_spr.Hide(false);
			sortuse_spr.Hide(false);
			sortget_spr.Hide(false);
		}else{
			sortwin_spr.Hide(true);
			reginametext.Hide(true);
			sortback_spr.Hide(true);
			sortnum_spr.Hide(true);
			sortpsy_spr.Hide(true);
			sortuse_spr.Hide(true);
			sortget_spr.Hide(true);
		}
	}
	
	//----------------------------------------------------------------
	//装備可能バッジの矢印の表示
	void arrowdraw() {
		// An id of 65535 counts as no badge selected, and then all six arrows are hidden.
		if (Mb_Work.selBdg.id!=65535) {
			int i;
			// For slots below expMax, MB_BadgeClassLimitCheck decides visibility. arrowCursorspr
			// holds two sets of six (i and i+6) that turn on together, and only arrowicon_spr and
			// the second set get the pulsing alpha.
			for(i=0;i<Mb_Work.expMax;i++) {
				if (Mb_Work.MB_BadgeClassLimitCheck((TaskID)i)) {	//バッジクラスで装備可能か調べる
					arrowicon_spr[i].Hide(false);
					arrowicon_spr[i].SetColor(new Color(1.0f, 1.0f, 1.0f, animalpha));
					arrowCursorspr[i].gameObject.active = true;
					arrowCursorspr[i+6].gameObject.active = true;
					arrowCursorspr[i+6].SetColor(new Color(1.0f, 1.0f, 1.0f, animalpha));
				}
				else {
					arrowicon_spr[i].Hide(true);
					arrowCursorspr[i].gameObject.active = false;
					arrowCursorspr[i+6].gameObject.active = false;
				}
			}
			// i carries on from expMax, hiding the unused slots up to 6.
			for(;i<6;i++) {
				arrowicon_spr[i].Hide(true);
				arrowCursorspr[i].gameObject.active = false;
				arrowCursorspr[i+6].gameObject.active = false;
			}
		}
		else {
			for (int i=0;i<6;i++) {
				arrowicon_spr[i].Hide(true);
				arrowCursorspr[i].gameObject.active = false;
				arrowCursorspr[i+6].gameObject.active = false;
			}
		}

		// animcount wraps to 0 once a second, and the alpha follows half a sine wave: 0 at t 0,
		// alphamax at t 0.5, about 0.707×alphamax at t 0.25. The alpha is worked out after the
		// sprites are coloured, so they use last frame's value.
		animcount += Time.deltaTime;
		if (animcount >= 1.0f) {
			animcount = 0.0f;
		}

		animalpha = alphamax * Mathf.Sin(Mathf.PI * (animcount / 1.0f));


	}

	//----------------------------------------------------------------
	//echランプの表示
	void expnumdraw() {
		int i;
		// Each active slot shows lamp frame base+i (JP 10+i, so slot 2 gets 12) and a sub plate
		// whose frame depends on whether the set badge's slot type is Sub or Always; empty slots
		// or other types hide the plate.
		for(i=0;i<Mb_Work.expMax;i++) {		//デッキにセットされているバッジの数分ループ
			expnum_spr[i].transform.position = calcoffset(new Vector3(expnumposx[i], expnumposy, 14.1f));
			expnum_spr[i].PlayAnim((isJP ? 10: 19) + i);
			expnum_spr[i].Hide(false);
			if (Mb_Work.setLst[Mb_Work.deck,i].id!=65535) {	//バッジがセットされているかを判別
				if (Mb_Work.setLst[Mb_Work.deck,i].sc==PlayerParam.eBadgeSlotType.Sub){
					subplate_spr[i].transform.position = calcoffset(new Vector3(subplateposx[i], subplateposy, 14.1f));
					subplate_spr[i].PlayAnim(isJP ? 17: lnofsx);
					subplate_spr[i].Hide(false);
				} else if (Mb_Work.setLst[Mb_Work.deck,i].sc==PlayerParam.eBadgeSlotType.Always){
					subplate_spr[i].transform.position = calcoffset(new Vector3(subplateposx[i], subplateposy, 14.1f));
					subplate_spr[i].PlayAnim(isJP ? 18: 27);
					subplate_spr[i].Hide(false);
				}else{
					subplate_spr[i].Hide(true);
				}
			}else{
				subplate_spr[i].Hide(true);
			}
		}
		// Slots from expMax up to 6 show cover frame 4+deck at the cover positions and never show
		// a sub plate.
		for(;i<6;i++) {	//余りのスロットにデータを格納
			expnum_spr[i].transform.position = calcoffset(new Vector3(coverposx[i], coverposy, 14.1f));
			expnum_spr[i].PlayAnim(4+Mb_Work.deck);
			expnum_spr[i].Hide(false);
			subplate_spr[i].Hide(true);
		}
		//セレクトボタン
		if ((Mb_Work.flg&32)!=0) {
			selbtn_spr.PlayAnim(23);
		} else {
			selbtn_spr.PlayAnim(22);
		}
	}

	//----------------------------------------------------------------
	//セットしているバッジの描画
	void setbadgedraw() {
		int i;
		// A set badge shows frame grpID, and at maximum level the star replaces the level text;
		// empty slots (id 65535) and slots past expMax hide all five sprites.
		for(i=0;i<Mb_Work.expMax;i++) {		//デッキにセットされているバッジの数分ループ
			if (Mb_Work.setLst[Mb_Work.deck,i].id!=65535) {	//バッジがセットされているかを判別
				badgesel_spr[i].transform.position = calcoffset(
					new Vector3(setbadgeposx[i], setbadgeposy, onframe_distance));
				badgesel_spr[i].PlayAnim((int)Mb_Work.setLst[Mb_Work.deck,i].grpID);
				badgesel_spr[i].Hide(false);
				levelsel_spr[i].Hide(false);
				if (Mb_Work.setLst[Mb_Work.deck,i].nowLv == Mb_Work.setLst[Mb_Work.deck,i].maxLV) {
					selstar_spr[i].Hide(false);
					levelseltext[i].Hide(true);
				} else {
					selstar_spr[i].Hide(true);
					levelseltext[i].Hide(false);
				}
				expbarsel_spr[i].Hide(false);
			} else {
				badgesel_spr[i].Hide(true);
				levelsel_spr[i].Hide(true);
				selstar_spr[i].Hide(true);
				levelseltext[i].Hide(true);
				expbarsel_spr[i].Hide(true);
			}
		}
		for(;i<6;i++) {
			badgesel_spr[i].Hide(true);
			levelsel_spr[i].Hide(true);
			selstar_spr[i].Hide(true);
			levelseltext[i].Hide(true);
			expbarsel_spr[i].Hide(true);
		}
	}
	
	//----------------------------------------------------------------
	//デッキ選択画面の描画
	void deckseldraw() {
		// The clamp keeps the index (int)count-1 within 0..7 of the fade tables. The counter grows
		// 240 per second, so at 60 fps it goes 1, then 5, then 9, clamped to 8, finishing in about
		// three frames.
		if (deckselanimcount > 8.0f) {
			deckselanimcount = 8.0f;
		}
		if (deckselanimcount > 0.0f) {
			// Opening fades with fadeback; closing uses faderev and also fades the deck plates and
			// the covers of slots expMax..5 with panelfade.
			if (mIsDeckSel) {
				blackscreen_spr.SetColor(new Color(0.5f, 0.5f, 0.5f, fadeback[(int)deckselanimcount-1]));
				blackscreen_spr.Hide(false);
			} else {
				blackscreen_spr.SetColor(new Color(0.5f, 0.5f, 0.5f, faderev[(int)deckselanimcount-1]));
				blackscreen_spr.Hide(false);
				deck_plate_b_spr[0].SetColor(new Color(0.5f, 0.5f, 0.5f, panelfade[(int)deckselanimcount-1]));
				deck_plate_f_spr[0].SetColor(new Color(0.5f, 0.5f, 0.5f, panelfade[(int)deckselanimcount-1]));
				for(int i = Mb_Work.expMax; i < 6; i++) {
					cover_cover_spr[i].SetColor(new Color(0.5f, 0.5f, 0.5f, panelfade[(int)deckselanimcount-1]));
				}
			}
			// At step 8, closing hides the black screen and sets the plate frames to 8+2×deck and
			// 9+2×deck (deck 1 gives 10 and 11) at half alpha, while opening leaves the black at
			// full alpha. Resetting the counter to 0 stops the animation.
			if (deckselanimcount >= 8.0f) {
				if (!mIsDeckSel) {
					blackscreen_spr.Hide(true);
					deck_plate_b_spr[0].PlayAnim(8+Mb_Work.deck*2);
					deck_plate_f_spr[0].PlayAnim(9+Mb_Work.deck*2);
					deck_plate_b_spr[0].SetColor(new Color(0.5f, 0.5f, 0.5f, 0.5f));
					deck_plate_f_spr[0].SetColor(new Color(0.5f, 0.5f, 0.5f, 0.5f));
					for(int i = Mb_Work.expMax; i < 6; i++) {
						cover_cover_spr[i].Hide(true);
					}
				} else {
					blackscreen_spr.SetColor(new Color(0.5f, 0.5f, 0.5f, 1.0f));
				}
				deckselanimcount = 0.0f;
				mOnAnimation = false;
			} else {
				deckselanimcount += 240.0f * Time.deltaTime;
			}
		}
	}

	//----------------------------------------------------------------
	//調整選択画面の描画
	void selwindowdraw() {
		// Same fade as deckseldraw, driven by mIsSelWinOpen, with no plate or cover fading.
		if (selwindowanimcount > 8.0f) {
			selwindowanimcount = 8.0f;
		}
		if (selwindowanimcount > 0.0f) {
			if (mIsSelWinOpen) {
				blackscreen_spr.SetColor(new Color(0.5f, 0.5f, 0.5f, fadeback[(int)selwindowanimcount-1]));
				blackscreen_spr.Hide(false);
			} else {
				blackscreen_spr.SetColor(new Color(0.5f, 0.5f, 0.5f, faderev[(int)selwindowanimcount-1]));
				blackscreen_spr.Hide(false);
			}
			if (selwindowanimcount >= 8.0f) {
				if (!mIsSelWinOpen) {
					blackscreen_spr.Hide(true);
				} else {
					blackscreen_spr.SetColor(new Color(0.5f, 0.5f, 0.5f, 1.0f));
				}
				selwindowanimcount = 0.0f;
				mOnAnimation = false;
			} else {
				selwindowanimcount += 240.0f * Time.deltaTime;
			}
		}
	}
	//----------------------------------------------------------------
	//エラー時のウィンドウの描画
	void errwindowdraw() {
		// Same fade scheme, driven by errwindowanimcount and mIsErrWinOpen.
		if (errwindowanimcount > 8.0f) {
			errwindowanimcount = 8.0f;
		}
		if (errwindowanimcount > 0.0f) {
			if (mIsErrWinOpen) {
				blackscreen_spr.SetColor(new Color(0.5f, 0.5f, 0.5f, fadeback[(int)errwindowanimcount-1]));
				blackscreen_spr.Hide(false);
			} else {
				blackscreen_spr.SetColor(new Color(0.5f, 0.5f, 0.5f, faderev[(int)errwindowanimcount-1]));
				blackscreen_spr.Hide(false);
			}
			if (errwindowanimcount >= 8.0f) {
				if (!mIsErrWinOpen) {
					blackscreen_spr.Hide(true);
				} else {
					blackscreen_spr.SetColor(new Color(0.5f, 0.5f, 0.5f, 1.0f));
				}
				errwindowanimcount = 0.0f;
				mOnAnimation = false;
			} else {
				errwindowanimcount += 240.0f * Time.deltaTime;
			}
		}
	}
	//----------------------------------------------------------------
	//ソート画面の描画
	void sortwindowdraw() {
		if (sortwindowanimcount > 8.0f) {
			sortwindowanimcount = 8.0f;
		}
		if (sortwindowanimcount > 0.0f) {
			// An open help window counts as open too, so the help window shares this counter's
			// backdrop.
			if (mIsSortWinOpen || mIsHelpWinOpen) {
				blackscreen_spr.SetColor(new Color(0.5f, 0.5f, 0.5f, fadeback[(int)sortwindowanimcount-1]));
				blackscreen_spr.Hide(false);
			} else {
				blackscreen_spr.SetColor(new Color(0.5f, 0.5f, 0.5f, faderev[(int)sortwindowanimcount-1]));
				blackscreen_spr.Hide(false);
			}
			if (sortwindowanimcount >= 8.0f) {
				if (!mIsSortWinOpen && !mIsHelpWinOpen) {
					blackscreen_spr.Hide(true);
				} else {
					blackscreen_spr.SetColor(new Color(0.5f, 0.5f, 0.5f, 1.0f));
				}
				sortwindowanimcount = 0.0f;
				mOnAnimation = false;
			} else {
				sortwindowanimcount += 240.0f * Time.deltaTime;
			}
		}
	}
	//----------------------------------------------------------------
	//Vector3の座標からカメラ中心を減算した画面座標でのVector3を出す
	Vector3 calcoffset(Vector3 inpos) {
		// x is scaled and shifted left by half the base width, and y is flipped so layout y grows
		// downward while screen y grows upward, less mBaseOffsetY. For example, with mBaseScaleW 1
		// and mBasewidth 960, x 480 maps to 0. z passes through unchanged.
		return new Vector3( inpos.x * mBaseScaleW - mBasewidth / 2.0f,
							mBaseheight/2.0f-mBaseOffsetY-inpos.y * mBaseScaleH,
							inpos.z);
	}

	//----------------------------------------------------------------
	//Rectの補正
	Rect calctouchoffset(Rect inRect) {
		Rect outRect = new Rect();
		//補正係数と比較
		if( mYtouchscale == 1.0f) {
			outRect.x = inRect.x;
			outRect.y = inRect.y;
			outRect.width = inRect.width;
			outRect.height = inRect.height;
		}
		else {
			//所定の座標で問題が出ないように補正を加えます。
			float touch_width_scale = 0.9375f;	//縮小幅
			float touch_height_scale = 0.8333333f;	//縮小高さ
			// The rect shrinks about the point (480, 320): x 0 becomes 30 and x 960 becomes 930; y
			// 0 becomes about 53.3; a width of 260 becomes 243.75.
			outRect.x = ( inRect.x - 480.0f) * touch_width_scale   + 480.0f;//[0..960] -> [30..930]
			outRect.y = ( inRect.y - 320.0f) * touch_height_scale  + 320.0f;
			outRect.width  = inRect.width  * touch_width_scale;
			outRect.height = inRect.height * touch_height_scale;
		}
		return outRect;
	}
	//----------------------------------------------------------------
	//3桁ごとにカンマを入れた文字列にする関数
	public static string commatext(uint inum) {
		// Builds at most three groups, padding the lower ones to three digits. 1234567 gives
		// "1,234,567"; 1000005 takes the "000," branch and gives "1,000,005"; 999 stays "999". The
		// top group is not split further, so 4294967295 gives "4294,967,295".
		string workstr = string.Empty;
		uint work = inum;

		if (work >= 1000000) {
			workstr = (work / 1000000).ToString() + ",";
			work %= 1000000;
		}
		
		if (work >= 1000) {
			if (workstr != string.Empty) {		//workstrに値が入っている時
				workstr = workstr + (work / 1000).ToString("000") + ",";
			} else {							//workstrに値が入っていない時
				workstr = (work / 1000).ToString() + ",";
			}
			work %= 1000;
		} else if (workstr != string.Empty) {	//workstrに値が入っている時
			workstr += "000,";
		}

		if (workstr != string.Empty) {			//workstrに値が入っている時
			workstr += work.ToString("000");
		} else {								//workstrに値が入っていない時
			workstr = work.ToString();
		}
		return workstr;

	}
	//----------------------------------------------------------------
	//たまねずみの位置制御
	public void moneytextupdate() {
		// Uses commatext for the money, placed with the same mTextYoffset shift as the other text.
		moneytext.Text = commatext(Mb_Work.money);
		moneytext.transform.position = calcoffset(new Vector3(578.0f,
			FLG_BAR_DRAG2+mTextYoffset, 14.0010f));
	}
	//----------------------------------------------------------------
	void FadeinDelegate(){
		// Enables the main flag, clears touches and unregisters itself, so it runs for one fade-in
		// only.
		mMainFlg = true;
		mUITouch.ResetState();
		Global.CameraFade.RemoveFadeEndFunction(new CameraFade.FadeEndDelegate(FadeinDelegate));
	}
	void FadeOutDelegate() {
		// Tears down and saves the badge data before loading the UI_Top scene, then unregisters
		// this callback.
		Terminate();
		Mb_Work.MB_SaveGlobalBadgeData();
		Global.ClearTargetFPS();
		Application.LoadLevel ("UI_Top");
		Global.CameraFade.RemoveFadeEndFunction(new CameraFade.FadeEndDelegate(FadeOutDelegate));
	}
	//----------------------------------------------------------------
	//バックボタンの当たりとソートボタンの判定表示
	void backbuttonfuncanddraw() {
		// When MB_GetStkBdgNum is above STKBDG_HAVE_MAX, the back button opens the error window
		// with the excess instead of exiting; for example 105 against a maximum of 100 stores 5
		// and picks message 229.
		if (mUITouch.isClickRect(calctouchoffset(new Rect(838.0f, 4.0f, 94.0f, 64.0f))) ) {	//バックボタン
			if (!mUITouch.isActiveRect (calctouchoffset(new Rect (838.0f, 4.0f, 94.0f, 64.0f)))) {
				//バックボタン
				ushort subnum = Mb_Work.MB_GetStkBdgNum();
				if (subnum > UIBadgeLayout.STKBDG_HAVE_MAX) {
					//個数が越えているよ
					SoundManager.PlaySE (SoundManager.eSELabel.Menu_Msystem_kinshi);
					Mb_Work.overBdgNum = (ushort)(subnum - UIBadgeLayout.STKBDG_HAVE_MAX);
					Mb_Work.textMode = TEXT_.ERROR_STKBDG_MAX;
					errwintextset();
				} else {
					// mExitFlg is raised only once, so repeat presses don't replay the return
					// sound.
					if (!mExitFlg) {
						SoundManager.PlaySE (SoundManager.eSELabel.Menu_Msystem_return);
						mExitFlg = true;
					}
				}
				com_back_spr.PlayAnim(lpofsx);
				mUITouch.ResetState();
			} else {
				com_back_spr.PlayAnim(45);
			}
		} else {
			com_back_spr.PlayAnim(lpofsx);
		}
		// The sort button opens the sort window through sortwintextset, which also plays the open
		// sound.
		if (mUITouch.isClickRect(calctouchoffset(new Rect(618.0f, 4.0f, 94.0f, 62.0f))) ) {	//ソートボタン
			if (!mUITouch.isActiveRect (calctouchoffset(new Rect (618.0f, 4.0f, 94.0f, 62.0f)))) {
				//ソートボタン
				sortwintextset();
				mUITouch.ResetState();
				config_spr.PlayAnim(46);
			} else {
				config_spr.PlayAnim(47);
			}
		} else {
			config_spr.PlayAnim(46);
		}

		// The help rectangle is corrected once and reused for both touch checks.
		Rect r = calctouchoffset(new Rect(728.0f, 4.0f, 94.0f, 62.0f));
		if (mUITouch.isClickRect(r)) {	//ヘルプボタン
			if (!mUITouch.isActiveRect (r)) {
				SoundManager.PlaySE (SoundManager.eSELabel.SE_UI_windowopen);
				HelpWindowSet();
				helpbtn_spr.PlayAnim(isJP ? 48: 84);
				mUITouch.ResetState();
			} else {
				helpbtn_spr.PlayAnim(isJP? 49: 85);
			}
		} else {
			helpbtn_spr.PlayAnim(isJP ? 48: 84);
		}
	}
}
