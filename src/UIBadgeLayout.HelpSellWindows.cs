/*
 * Runs the badge menu's frame loop and its modal windows: the paged help window with jump buttons,
 * the sell window with yes/no and repeating plus/minus buttons, and dragging a badge out of the
 * deck back into the list. Update reads touch input first. It passes that input only to the first
 * open window in a fixed order (help, error, sort, sell, deck select), or else to the list and
 * deck handlers. It then always runs every draw routine. Opening or closing a window sets
 * mOnAnimation and restarts that window's animation counter, and Update reads no input while
 * mOnAnimation is set. When a sale is confirmed, MBWORK.S_DeleteBadge removes the sold badges from
 * the stored lists, and then S_SellBadge updates the shown lists.
 */
using UnityEngine;

public partial class UIBadgeLayout : MonoBehaviour {

//--------------------定数--------------------
	// 売却ウィンドウを開いたリスト
	private enum SELLFROM {
		NONE,
		STOCK,
		MASTER,
	}
	// 売却ウィンドウの＋－ボタンのキーリピート
	private enum REPKEY {
		NONE,
		LEFTKEY,
		RIGHTKEY,
	}
	// UI_Badge のアニメーション番号（詳細ページ：0-3 日本語、4-7 その他の言語）
	private enum ANIM_ {
		/// <summary>
		/// Numbering starts at 36, so the eight members take the values 36 to 43 in order.
		/// </summary>
		BdgWinDetail00 = 36,
		BdgWinDetail01,
		BdgWinDetail02,
		BdgWinDetail03,
		BdgWinDetail04,
		BdgWinDetail05,
		BdgWinDetail06,
		BdgWinDetail07,
	}
	// エラーウィンドウのテキスト（クラス制限はバッジのクラス順：P,S,A,B,C）
	private enum TEXT_ {
		NONE,
		ERROR_MONEY_MAX,
		ERROR_NOT_SELL,
		ERROR_STKBDG_MAX,
		ERROR_CLASSLIMIT_MEN,
		/// <summary>
		/// Aliases ERROR_CLASSLIMIT_MEN, so the P-class text shares the value 4, and S, A, B and C
		/// follow as 5 to 8.
		/// </summary>
		ERROR_NOT_SETBDG_P = ERROR_CLASSLIMIT_MEN,
		ERROR_NOT_SETBDG_S,
		ERROR_NOT_SETBDG_A,
		ERROR_NOT_SETBDG_B,
		ERROR_NOT_SETBDG_C,
	}
	// BadgeBaseB のアニメーション番号（リスト切替のスライド）
	private enum BadgeBaseID {
		ANIM_SLIDELEFT = 4,
		ANIM_SLIDERIGHT = 5,
	}
	// デッキの枠数
	private enum ControlBadge {
		eBadgeMax = 6,
	}
	// リストのモード
	private enum ModeBadge {
		eHave = 0,
		eMaster = 1,
	}
	// MB_StkBdg_SetAll のモード 0: 通常  1: 図鑑  2: マスターリスト
	private enum ModeSetListAll {
		eDisp = 0,
		eZukan = 1,
		eMaster = 2,
	}
	private const ushort BADGE_LV_MIN = 1;

//--------------------関数--------------------
	private SpriteText getInstantiate()
	{
		// Clones the Japanese text template for JA and the other template for every other
		// language.
		if(Global.LanguageType == Global.eLanguageType.JA){
			return Instantiate(textsprbase) as SpriteText;
		}else{
			return Instantiate(textsprbaseE) as SpriteText;
		}
	}

	// カーソル４隅をバッジ１コマ（96x118）の周りに置く
	private void setcursorpos(Vector3 ipos){
		// Each corner sits 4 units up and left of a cell corner. For ipos (100,200), the top-left
		// corner goes to (96,196) and the bottom-right corner goes to (96+item_w, 196+item_h_t),
		// before calcoffset is applied.
		CursorSpr[0].gameObject.transform.position = calcoffset(new Vector3(ipos.x-4, ipos.y-4, ipos.z));
		CursorSpr[1].gameObject.transform.position = calcoffset(new Vector3(ipos.x+item_w-4, ipos.y-4, ipos.z));
		CursorSpr[2].gameObject.transform.position = calcoffset(new Vector3(ipos.x-4, ipos.y+item_h_t-4, ipos.z));
		CursorSpr[3].gameObject.transform.position = calcoffset(new Vector3(ipos.x+item_w-4, ipos.y+item_h_t-4, ipos.z));
		// Because the corners are shown here, any caller that places the cursor also makes it
		// visible.
		for(int i = 0; i < 4; i++)
			CursorSpr[i].Hide(false);
	}

	//ヘルプウィンドウ表示設定
	// helpwin_spr: 0 枠, 1 閉じる, 2 前へ, 3 次へ, 4-9 ジャンプ, 10-12 タイトル帯, 13 トップへ
	// helpwintext: 0 タイトル, 1 ページ, 2 説明文, 3-8 ジャンプ
	private void HelpWindowSet(){
		// Opening always starts at page 0, restarts the shared window animation counter, and
		// blocks input through mOnAnimation.
		mIsHelpWinOpen = true;
		sortwindowanimcount = 1.0f;
		mOnAnimation = true;
		Mb_Work.helpPage = 0;
		//ウィンドウ枠表示
		for(int i = 0; i < 14; i++){
			helpwin_spr[i].gameObject.active = true;
			// Position, depth offset and animation come from the parallel tables hwinx, hwiny,
			// hwind and hwina, all indexed by sprite number.
			helpwin_spr[i].gameObject.transform.position = calcoffset(new Vector3(hwinx[i], hwiny[i], 13.98f+hwind[i]));
			if(i == 13 && !isJP)
				helpwin_spr[i].PlayAnim(17);
			else
				helpwin_spr[i].PlayAnim(hwina[i]);
			helpwin_spr[i].Hide(false);
			//タイトル帯の場合Ｙスケール152
			if(i == 11){
				helpwin_spr[i].gameObject.transform.localScale = new Vector3(1, 152, 1);
			}
		}
		//説明文テキスト表示
		helpwintext[0].gameObject.active = true;
		// Message 23 is the title of page 0; HelpWindowUpdate reads later titles as 23 plus the
		// page number.
		helpwintext[0].Text = "[#000000]" + MENU_HELPMESS_.GetMessage(23);
		helpwintext[0].gameObject.transform.position = calcoffset(new Vector3(128, 22+langtextofsy, 13.97f));
		helpwintext[0].Hide(false);

		helpwintext[2].gameObject.active = true;
		helpwintext[2].Text = "[#000000]" + MENU_HELPMESS_.GetMessage(34);
		helpwintext[2].gameObject.transform.position = calcoffset(new Vector3(154, 74+langtextofsy, 13.97f));
		helpwintext[2].Hide(false);

		//英語の場合説明文に横幅上限設定
		if(!isJP) helpwintext[2].maxWidth = 692f*mBaseScaleW;

		// There is one label per jumppage entry, in text slots 3 onward, placed on jump sprites 4
		// onward. HelpWindowClose clears 9 text slots, so at most six entries fit.
		for(int i = 0; i < jumppage.Length; i++){
			helpwintext[3+i].gameObject.active = true;
			helpwintext[3+i].SetAnchor(SpriteText.Anchor_Pos.Upper_Center);
			helpwintext[3+i].SetAlignment(SpriteText.Alignment_Type.Center);
			// The label is the target page's title. If the title has a line break, only its first
			// line is kept, so "A\nB" shows as "A".
			string s = MENU_HELPMESS_.GetMessage(23+jumppage[i]);
			// The string gets shorter when line breaks are removed only if it contained one.
			if(s.Replace("\n", string.Empty).Length != s.Length)
				s = s.Split('\n')[0];
			helpwintext[3+i].Text = "[#1C1C1C]" + s;
			helpwintext[3+i].gameObject.transform.position = calcoffset(new Vector3(hwinx[i+4]+183, hwiny[i+4]+33-8+langtextofsy, 13.94f));
			helpwintext[3+i].Hide(false);
		}
		// Fills the title and body for page 0 and hides or shows the jump buttons and title band
		// to match.
		HelpWindowUpdate();
	}

	//ヘルプウィンドウ表示更新
	private void HelpWindowUpdate(){
		// Titles are messages 23 plus the page and bodies are messages 34 plus the page. Line
		// breaks are removed from the title, so it shows on one line.
		helpwintext[0].Text = "[#000000]" + MENU_HELPMESS_.GetMessage(23+Mb_Work.helpPage).Replace("\n", string.Empty);

		string s = MENU_HELPMESS_.GetMessage(34+Mb_Work.helpPage);
		// A body that begins with '[' already carries its own colour tag and is used as it is; any
		// other body gets the default dark colour tag added in front.
		if(s.ToCharArray()[0] == '[')
			helpwintext[2].Text = s;
		else
			helpwintext[2].Text = "[#1C1C1C]" + s;
		//1ページ目だけジャンプボタンとタイトル帯
		bool top = (Mb_Work.helpPage == 0);
		for(int i = 0; i < jumppage.Length; i++){
			helpwin_spr[4+i].gameObject.active = top;
			helpwintext[3+i].gameObject.active = top;
		}
		helpwin_spr[10].gameObject.active = top;
		helpwin_spr[11].gameObject.active = top;
		helpwin_spr[12].gameObject.active = top;
		// Only the end states of the arrows are set here. On middle pages, helpwindowfunc sets the
		// arrow animations every frame.
		if(Mb_Work.helpPage == 0){
			helpwin_spr[2].PlayAnim(1);
		}
		if(Mb_Work.helpPage == HELP_PAGE_MAX-1){
			helpwin_spr[3].PlayAnim(4);
		}
	}

	//ヘルプウィンドウ全削除
	private void HelpWindowClose(){
		// The page number is not reset here; HelpWindowSet sets it back to 0 on the next open.
		mIsHelpWinOpen = false;
		sortwindowanimcount = 1.0f;
		mOnAnimation = true;
		for(int i = 0; i < 14; i++)
			helpwin_spr[i].gameObject.active = false;
		for(int i = 0; i < 9; i++)
			helpwintext[i].gameObject.active = false;
	}

	/// <summary>
	/// Each button follows the same pattern. When isClickRect holds and isActiveRect no longer
	/// does, the action runs and the touch state is reset. While both hold, the button shows its
	/// pressed animation. Otherwise it shows its idle animation.
	/// </summary>
	private void helpwindowfunc(){
		//ウィンドウバツボタン
		if(mUITouch.isClickRect(calctouchoffset(new Rect(760, 16, 92, 52)))){
			if(!mUITouch.isActiveRect(calctouchoffset(new Rect(760, 16, 92, 52)))){
				SoundManager.PlaySE(SoundManager.eSELabel.SE_UI_windowclose);
				HelpWindowClose();
				mUITouch.ResetState();
				// Returning here keeps the remaining buttons from reacting on the frame the window
				// closes.
				return;
			}
			else
				helpwin_spr[1].PlayAnim(13);
		}else{
			helpwin_spr[1].PlayAnim(12);
		}
		//1ページ目以外の場合
		if(Mb_Work.helpPage > 0){
			//前へボタン
			if(mUITouch.isClickRect(calctouchoffset(new Rect(108, 574, 132, 48)))){
				if(!mUITouch.isActiveRect(calctouchoffset(new Rect(108, 574, 132, 48)))){
					SoundManager.PlaySE(SoundManager.eSELabel.SE_UI_pagechange);
					Mb_Work.helpPage--;
					HelpWindowUpdate();
					// Coming back to page 0 puts the back arrow and the top button into their
					// first-page states.
					if(Mb_Work.helpPage == 0){
						helpwin_spr[2].PlayAnim(1);
						helpwin_spr[13].PlayAnim(isJP?7:17);
					}
					else
						helpwin_spr[2].PlayAnim(2);
					mUITouch.ResetState();
				}
				else
					helpwin_spr[2].PlayAnim(3);
			}else{
				helpwin_spr[2].PlayAnim(2);
			}
			//トップへボタン
			if(mUITouch.isClickRect(calctouchoffset(new Rect(604, 16, 140, 52)))){
				if(!mUITouch.isActiveRect(calctouchoffset(new Rect(604, 16, 140, 52)))){
					SoundManager.PlaySE(SoundManager.eSELabel.Menu_Msystem_execute);
					Mb_Work.helpPage = 0;
					HelpWindowUpdate();
					helpwin_spr[2].PlayAnim(1);
					helpwin_spr[13].PlayAnim(isJP?7:17);
					mUITouch.ResetState();
				}
				else
					helpwin_spr[13].PlayAnim(isJP?9:19);
			}else{
				if(Mb_Work.helpPage == 0)
					helpwin_spr[13].PlayAnim(isJP?7:17);
				else
					helpwin_spr[13].PlayAnim(isJP?8:18);
			}
		}
		//最終ページ以外の場合
		if(Mb_Work.helpPage < HELP_PAGE_MAX-1){
			//次へボタン
			if(mUITouch.isClickRect(calctouchoffset(new Rect(720, 574, 132, 48)))){
				if(!mUITouch.isActiveRect(calctouchoffset(new Rect(720, 574, 132, 48)))){
					SoundManager.PlaySE(SoundManager.eSELabel.SE_UI_pagechange);
					Mb_Work.helpPage++;
					HelpWindowUpdate();
					// On reaching the last page the next arrow switches to its end state;
					// otherwise it returns to its idle animation.
					if(Mb_Work.helpPage == HELP_PAGE_MAX-1)
						helpwin_spr[3].PlayAnim(4);
					else
						helpwin_spr[3].PlayAnim(5);
					helpwin_spr[13].PlayAnim(isJP?8:18);
					mUITouch.ResetState();
				}
				else
					helpwin_spr[3].PlayAnim(6);
			}else{
				helpwin_spr[3].PlayAnim(5);
			}
		}
		//1ページ目の場合
		if(Mb_Work.helpPage == 0){
			//ページジャンプボタン
			for(int i = 0; i < jumppage.Length; i++){
				// Jump buttons are 366 by 92 rectangles placed at the same table positions as jump
				// sprites 4 onward.
				if(mUITouch.isClickRect(calctouchoffset(new Rect(hwinx[i+4], hwiny[i+4], 366, 92)))){
					if(!mUITouch.isActiveRect(calctouchoffset(new Rect(hwinx[i+4], hwiny[i+4], 366, 92)))){
						SoundManager.PlaySE(SoundManager.eSELabel.Menu_Msystem_execute);
						//ジャンプ先ページ
						Mb_Work.helpPage = (ushort)jumppage[i];
						helpwin_spr[i+4].PlayAnim(10);
						helpwin_spr[2].PlayAnim(2);
						helpwin_spr[13].PlayAnim(isJP?8:18);
						HelpWindowUpdate();
						mUITouch.ResetState();
						// The scan stops once a jump has run, because the page is no longer 0 and
						// these buttons are now hidden.
						break;
					}
					else{
						helpwin_spr[i+4].PlayAnim(11);
						// While the button is held, its label moves 2 right and 2 down with the
						// pressed button; the else branch moves it back.
						helpwintext[i+3].gameObject.transform.position = calcoffset(new Vector3(hwinx[i+4]+183+2, hwiny[i+4]+33-8+2+langtextofsy, 13.94f));
					}
				}else{
					helpwin_spr[i+4].PlayAnim(10);
					helpwintext[i+3].gameObject.transform.position = calcoffset(new Vector3(hwinx[i+4]+183, hwiny[i+4]+33-8+langtextofsy, 13.94f));
				}
			}
		}
	}

	void Awake () {
		Global.SetTargetFPS();
	}

	void Update () {
		// mMainFlg gates all input. It is cleared once the exit fade starts, so no input is read
		// after that.
		if(mMainFlg){
			mUITouch.Update();
			if(!mOnAnimation){
				// 開いているウィンドウだけが入力を受ける
				if(mIsHelpWinOpen){
					helpwindowfunc();
				}else if(mIsErrWinOpen){
					errwindowfunc();
				}else if(mIsSortWinOpen){
					sortwindowfunc();
				}else if(mIsSelWinOpen){
					selwindowfunc();
				}else if(mIsDeckSel){
					deckselfunc();
				}else{
					// A drag from the list and a drag from the deck exclude each other. The mode,
					// detail, deck-select, quick-sell and back handlers run only when neither drag
					// is active.
					if(!mSetBoxOnDrugging)	itemlistfunc();
					if(!mItemOnDrugging)	setboxfunc();
					if(!mItemOnDrugging && !mSetBoxOnDrugging){
						modefunc();
						detailfunc();
						deckselopenfunc();
						selbtnfunc();
						backbuttonfuncanddraw();
					}
				}
			}
		}

		//========================================
		//終了時処理
		if(mExitFlg){
			// Starts a 0.2 second fade to white once. FadeOutDelegate is passed as the callback
			// for the end of the fade.
			Global.CameraFade.StartFade(new Color(1,1,1,1), 0.2f, FadeOutDelegate);
			mExitFlg = false;
			mMainFlg = false;
		}

		//ここから描画
		badgelistdraw();
		// Drawing runs every frame, even while input is blocked by an animation or by the exit, so
		// windows keep moving.
		detaildrawoffset();
		arrowdraw();
		expnumdraw();
		setbadgedraw();
		deckseldraw();
		selwindowdraw();
		errwindowdraw();
		sortwindowdraw();
		touchiconanim();
		cursoranim();
	}

	//----------------------------------------------------------------
	//デッキのバッジを選択、ドラッグでリストに戻す
	void setboxfunc(){
		if(mSetBoxOnDrugging){
			// A touch state of NONE means the dragged badge has been released this frame.
			if(mUITouch.State == UITouchControl.eTouchState.NONE){
				bool touched = false;
				//バッジリストに落とした：デッキから外す
				if(mUITouch.OPosition.x >= 512f && mUITouch.OPosition.y >= 218f){
					bool ret;
					// A master badge goes back to the master list and any other badge to the stock
					// list. The slot is cleared only if that call returns true.
					if(Mb_Work.MB_ChkMstBdg((ushort)mSetBoxDrugNo)){
						ret = Mb_Work.S_MstLst_Set(Mb_Work.setLst[Mb_Work.deck,mSetBoxDrugNo]);
					}else{
						ret = Mb_Work.S_StkLst_SchBdgSet(Mb_Work.setLst[Mb_Work.deck,mSetBoxDrugNo]);
					}
					if(ret){
						SoundManager.PlaySE(SoundManager.eSELabel.SE_UI_iconset);
						touched = true;
						Mb_Work.setLst[Mb_Work.deck,mSetBoxDrugNo].SetNullData();
						// Both lists (0 and 1) are sorted again with the player's sort mode before
						// the cursor is placed.
						Mb_Work.MB_BadgeDataSort(0, param.Neku.BadgeSortMode);
						Mb_Work.MB_BadgeDataSort(1, param.Neku.BadgeSortMode);
						//カーソルはリストの表示先頭へ
						int top = (int)(mItemListTop / 120f) * 4;
						if(Mb_Work.mode == 0)	Mb_Work.selBdg.Copy(Mb_Work.stkLst[top]);
						else					Mb_Work.selBdg.Copy(Mb_Work.mstLst[top]);
						mItemSelNo		= top;
						SetCursorMode	= Mb_Work.mode;
						isSetUseCursor	= false;
						// 65535 is the same value that marks an empty deck slot, and the detail id
						// is set to it here.
						mDetailDrawID	= 65535;
					}
				}
				if(!touched){
					SoundManager.PlaySE(SoundManager.eSELabel.SE_UI_icondrop);
				}
				mSetBoxOnDrugging	= false;
				mSetBoxDrugNo		= -1;
				mSetBoxStaycount	= 0;
				mUITouch.ResetState();
			}else{
				// While the touch is held, the badge follows it and keeps the offset taken when
				// the drag began.
				mSetBoxMovingPosition.x = mUITouch.OPosition.x - mSetBoxActiveOffset.x;
				mSetBoxMovingPosition.y = mUITouch.OPosition.y - mSetBoxActiveOffset.y;
			}
			return;
		}
		for(int i = 0; i < Mb_Work.expMax; i++){
			Rect r = calctouchoffset(new Rect(setboxofsx[i], 70f, 96f, 104f));
			// Slots whose id is 65535 are empty and take no touch.
			if(Mb_Work.setLst[Mb_Work.deck,i].id == 65535) continue;
			// mSetBoxDrugNo holds the slot touched first. The stay count rises by one each frame
			// the touch stays inside that slot, and the drag starts once the count reaches
			// cSetBoxOnDrug; with 30, that is the 31st held frame. Leaving the rectangle cancels
			// the hold.
			if(mSetBoxDrugNo == i){
				if(mUITouch.isActiveRect(r)){
					//長押しでドラッグ開始
					if(mSetBoxStaycount >= cSetBoxOnDrug){
						mSetBoxOnDrugging		= true;
						mSetBoxStaycount		= 0;
						Mb_Work.selBdg.Copy(Mb_Work.setLst[Mb_Work.deck,i]);
						mDetailDrawID			= 65535;
						// The drag starts from the slot's drawn position, at the size of one
						// badge.
						mSetBoxMovingPosition	= new Rect(setbadgeposx[i], setbadgeposy, item_w, item_h);
						mSetBoxActiveOffset.x	= mUITouch.OPosition.x - mSetBoxMovingPosition.x;
						mSetBoxActiveOffset.y	= mUITouch.OPosition.y - mSetBoxMovingPosition.y;
						SoundManager.PlaySE(SoundManager.eSELabel.SE_UI_iconfit);
					}else{
						mSetBoxStaycount++;
					}
				}else{
					mSetBoxDrugNo = -1;
					mSetBoxStaycount = 0;
				}
			}else if(mUITouch.isTouchOnRect(r)){
				mSetBoxDrugNo = i;
				mSetBoxStaycount = 0;
			}
			//タップで選択
			if(mUITouch.isClickRect(r) && !mUITouch.isActiveRect(r)){
				Mb_Work.selBdg.Copy(Mb_Work.setLst[Mb_Work.deck,i]);
				isSetUseCursor	= true;
				SetCursorPos	= i;
				SetCursorBank	= Mb_Work.deck;
				mDetailDrawID	= 65535;
				// The cursor frame is placed 12 up and 12 left of the badge.
				setcursorpos(new Vector3(setbadgeposx[i]-12, setbadgeposy-12, 14.05f));
				SoundManager.PlaySE(SoundManager.eSELabel.Menu_Msystem_cursor);
				mSetBoxDrugNo = -1;
				mSetBoxStaycount = 0;
				mUITouch.ResetState();
			}
		}
	}

	//----------------------------------------------------------------
	//デッキ選択窓を開く（デッキ番号のプレート）
	void deckselopenfunc(){
		Rect r = calctouchoffset(new Rect(0f, 70f, 112f, 104f));
		if(mUITouch.isClickRect(r) && !mUITouch.isActiveRect(r)){
			mIsDeckSel = true;
			deckselanimcount = 1f;
			mOnAnimation = true;
			deck_sel_spr.transform.position = calcoffset(new Vector3(deckselx, decksely[0], 13.98f));
			deck_sel_spr.PlayAnim(9);
			deck_sel_spr.Hide(false);
			SoundManager.PlaySE(SoundManager.eSELabel.SE_UI_windowopen);
			mUITouch.ResetState();
		}
	}

	//----------------------------------------------------------------
	//クイック売却の切り替え
	void selbtnfunc(){
		Rect r = calctouchoffset(new Rect(824f, 72f, 112f, 48f));
		if(mUITouch.isClickRect(r) && !mUITouch.isActiveRect(r)){
			// XOR flips only the FLG_GBG_AUTO bit, so each tap turns quick sell on or off.
			Mb_Work.flg ^= FLG_GBG_AUTO;
			SoundManager.PlaySE(SoundManager.eSELabel.Menu_Msystem_execute);
			mUITouch.ResetState();
		}
	}

	//----------------------------------------------------------------
	//売却ウィンドウの挙動と描画
	void selwindowfunc(){
		// 売れる枚数：ストックは同じバッジの枚数、マスターはその束の枚数
		ushort max = (sellFrom == SELLFROM.STOCK) ? Mb_Work.stkBdgAve : Mb_Work.mstLst[sellfromnum].num;
		//はい：売却
		Rect ry = calctouchoffset(new Rect(510f, 460f, 260f, 68f));
		// The minus and plus buttons below keep sellNum between 1 and max.
		if(mUITouch.isClickRect(ry)){
			if(!mUITouch.isActiveRect(ry)){
				SoundManager.PlaySE(SoundManager.eSELabel.Menu_Msystem_execute);		//売却確定音
				// The stored (org) entry at sellfromorgnum is reduced first, and then the shown
				// entry at sellfromnum.
				if(sellFrom == SELLFROM.STOCK){
					Mb_Work.S_DeleteBadge(ref Mb_Work.orgStkLst[sellfromorgnum]);
					Mb_Work.S_SellBadge(ref Mb_Work.stkLst[sellfromnum]);
				}else{
					Mb_Work.S_DeleteBadge(ref Mb_Work.orgMstLst[sellfromorgnum]);
					Mb_Work.S_SellBadge(ref Mb_Work.mstLst[sellfromnum]);
				}
				moneytextupdate();
				selwinclose();
			}else{
				regi_yes_spr.PlayAnim(isJP ? 13: 19);
			}
		}else{
			regi_yes_spr.PlayAnim(isJP ? 12: 18);
		}
		//いいえ
		Rect rn = calctouchoffset(new Rect(190f, 460f, 260f, 68f));
		if(mUITouch.isClickRect(rn)){
			if(!mUITouch.isActiveRect(rn)){
				SoundManager.PlaySE(SoundManager.eSELabel.SE_UI_windowclose);
				selwinclose();
			}else{
				regi_no_spr.PlayAnim(isJP ? 11: 17);
			}
		}else{
			regi_no_spr.PlayAnim(isJP ? 10: FLG_BAR_DRAG2);
		}
		//－
		Rect rm = calctouchoffset(new Rect(262f, 298f, 92f, 72f));
		if(mUITouch.isClickRect(rm)){
			if(mUITouch.isActiveRect(rm)){
				// Key repeat works like this. The first pressed frame acts at once and sets the
				// wait to FirstRepeatCount. Each later frame subtracts deltaTime, and when the
				// wait runs out the button acts again and RepeatCount is added, so any leftover
				// time carries over. With 0.5 and 0.1, a held button steps at 0, 0.5, 0.6 and 0.7
				// seconds.
				if(repKeyKind != REPKEY.LEFTKEY || (repeatwait -= Time.deltaTime) <= 0f){
					if(Mb_Work.sellNum > 1){
						Mb_Work.sellNum--;
						SoundManager.PlaySE(SoundManager.eSELabel.Menu_Msystem_cursor);
						sellnumupdate();
					}
					regi_minus_spr.PlayAnim(58);
					if(repKeyKind != REPKEY.LEFTKEY){
						repKeyKind = REPKEY.LEFTKEY;
						repeatwait = FirstRepeatCount;
					}else{
						repeatwait += RepeatCount;
					}
				}
			}else{
				regi_minus_spr.PlayAnim(57);
				// Releasing the button clears the repeat, so the next press acts at once again.
				repKeyKind = REPKEY.NONE;
				mUITouch.ResetState();
			}
		}else{
			regi_minus_spr.PlayAnim(57);
			// The repeat is cleared only if it belongs to this key, which leaves the other key's
			// repeat alone.
			if(repKeyKind == REPKEY.LEFTKEY) repKeyKind = REPKEY.NONE;
		}
		//＋
		Rect rp = calctouchoffset(new Rect(606f, 298f, 92f, 72f));
		if(mUITouch.isClickRect(rp)){
			if(mUITouch.isActiveRect(rp)){
				if(repKeyKind != REPKEY.RIGHTKEY || (repeatwait -= Time.deltaTime) <= 0f){
					if(Mb_Work.sellNum < max){
						Mb_Work.sellNum++;
						SoundManager.PlaySE(SoundManager.eSELabel.Menu_Msystem_cursor);
						sellnumupdate();
					}
					regi_plus_spr.PlayAnim(60);
					if(repKeyKind != REPKEY.RIGHTKEY){
						repKeyKind = REPKEY.RIGHTKEY;
						repeatwait = FirstRepeatCount;
					}else{
						repeatwait += RepeatCount;
					}
				}
			}else{
				regi_plus_spr.PlayAnim(59);
				repKeyKind = REPKEY.NONE;
				mUITouch.ResetState();
			}
		}else{
			regi_plus_spr.PlayAnim(59);
			if(repKeyKind == REPKEY.RIGHTKEY) repKeyKind = REPKEY.NONE;
		}
		// This method runs only while the window is open, so hide is true only after selwinclose
		// ran this frame. A confirm or cancel therefore hides every part of the window in the same
		// frame.
		bool hide = !mIsSelWinOpen;
		if(!hide){
			//ウィンドー背景のスプライト
			errwin_spr.transform.position = calcoffset(new Vector3(158.0f, 80.0f, 13.98f));
			errwin_spr.PlayAnim(1);
		}
		errwin_spr.Hide(hide);
		regi_yes_spr.Hide(hide);
		regi_no_spr.Hide(hide);
		regi_plus_spr.Hide(hide);
		regi_minus_spr.Hide(hide);
		reginametext.Hide(hide);
		regicommenttext.Hide(hide);
		regimoneytext.Hide(hide);
		reginumtext.Hide(hide);
		badgefloat_spr.Hide(hide);
	}

	//売却枚数と金額の表示
	void sellnumupdate(){
		reginumtext.Text = "[#1C1C1C]" + Mb_Work.sellNum.ToString();
		// The total is the unit price from MB_GetBadgePrice for the selected badge's base,
		// addition and current level, times sellNum. A unit price of 1200 with 3 selected gives
		// 3600, formatted by commatext.
		regimoneytext.Text = "[#1C1C1C]" + commatext( Mb_Work.MB_GetBadgePrice(Mb_Work.selBdg.yenBase, Mb_Work.selBdg.yenAdd, Mb_Work.selBdg.nowLv) * Mb_Work.sellNum );
	}

	//売却ウィンドウを閉じる
	void selwinclose(){
		mIsSelWinOpen = false;
		mOnAnimation = true;
		selwindowanimcount = 1f;
		sellFrom = SELLFROM.NONE;
		// Clearing the repeat here means the window never reopens with a key already repeating.
		repKeyKind = REPKEY.NONE;
		mUITouch.ResetState();
	}

	//----------------------------------------------------------------
	//詳細ページのめくりガイド
	private void touchiconanim(){
		// The index runs from 0 to 9 at base_distance steps a second and wraps with % 10. The left
		// guide moves out to -20 and back, and the right guide mirrors it up to +20.
		int[] animdatal = {-4,-8,-12,-16,-20,-16,-12,-8,-4,0};
		int[] animdatar = {4,8,12,16,20,16,12,8,4,0};
		lefttouch_spr.SetOffset(new Vector3(animdatal[Mathf.FloorToInt(touchiconanimcount)], 0, 0));
		righttouch_spr.SetOffset(new Vector3(animdatar[Mathf.FloorToInt(touchiconanimcount)], 0, 0));
		touchiconanimcount += base_distance*Time.deltaTime;
		touchiconanimcount %= 10;
		lefttouch_spr.Hide(!mDetailDrugf);
		righttouch_spr.Hide(!mDetailDrugf);
	}

	//カーソルの伸縮
	private void cursoranim(){
		float wa;
		if(cursoranimcount >= 0.2f){
			// This is a 0.4 second triangle wave: wa rises from 0 to 8 over the first 0.2 seconds
			// and falls back. At 0.1 seconds wa is 4, and at 0.3 seconds it is 8*(0.1/0.2)=4. Each
			// corner moves diagonally by wa, with signs that differ per corner.
			wa = 8.0f*((0.2f - (cursoranimcount-0.2f))/0.2f);
		}else{
			wa = 8.0f*(cursoranimcount/0.2f);
		}
		CursorSpr[0].SetOffset(new Vector3(-wa, wa, 0));
		CursorSpr[1].SetOffset(new Vector3(wa, wa, 0));
		CursorSpr[2].SetOffset(new Vector3(-wa, -wa, 0));
		CursorSpr[3].SetOffset(new Vector3(wa, -wa, 0));
		cursoranimcount += Time.deltaTime;
		if(cursoranimcount > 0.4f){
			// Subtracting instead of setting the counter to zero keeps the phase when a frame runs
			// long.
			cursoranimcount -= 0.4f;
		}
	}

	private partial class MBWORK
	{
		// 売却するバッジを保管後データ（org）から消す。S_SellBadge が表示用データで行う減算と同じ
		public void S_DeleteBadge(ref UIBadgeLayout.MenuBadgeData iselBdg)
		{
			// When bit 32 of flg is set, exactly one badge is taken, whatever sellNum holds. A
			// badge below its max level is cleared from its slot. A max-level entry loses one from
			// its count and is cleared when the count reaches 0.
			if ((this.flg & 32) != 0)
			{
				if (iselBdg.nowLv != iselBdg.maxLV)
				{
					iselBdg.SetNullData();
				}
				else
				{
					iselBdg.num -= 1;
					if (iselBdg.num == 0)
					{
						iselBdg.SetNullData();
					}
				}
			}
			else if (iselBdg.nowLv != iselBdg.maxLV)
			{
				// Without that bit, when more than one badge below max level is sold, sellNum
				// matching entries are cleared. The scan goes down orgStkLst from index 255 and
				// compares each entry with a copy of the selected badge. The copy is needed
				// because the ref argument can itself be an orgStkLst entry, as in selwindowfunc,
				// and would change once it is cleared.
				if (this.sellNum > 1)
				{
					UIBadgeLayout.MenuBadgeData menuBadgeData = new UIBadgeLayout.MenuBadgeData();
					menuBadgeData.Copy(iselBdg);
					int num = 255;
					ushort sellNum = this.sellNum;
					while (sellNum > 0)
					{
						if (this.orgStkLst[num].isSame(menuBadgeData))
						{
							this.orgStkLst[num].SetNullData();
							sellNum -= 1;
						}
						num--;
					}
				}
				else
				{
					iselBdg.SetNullData();
				}
			}
			else
			{
				// Max-level badges sit in one entry with a count, so the whole sale comes off num.
				// With num 5 and sellNum 3, 2 remain; a count of exactly 0 clears the slot.
				iselBdg.num -= this.sellNum;
				if (iselBdg.num == 0)
				{
					iselBdg.SetNullData();
				}
			}
		}
	}
}
