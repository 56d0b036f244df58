/*
 * Runs a screen's per-frame input and animation, including a paged help window. Update polls touch
 * input and, while no dimming animation runs, handles either the main screen's handlers or the
 * help window's buttons. Opening or closing help sets mHideAnimCount and mOnAnimation, which
 * HideAnimation steps each frame, so input pauses until the backdrop fade ends. The back button
 * sets mExitFlg, which Update turns into a white camera fade whose end callback tears down and
 * loads "UI_Top". Button handlers act when isClickRect is true but isActiveRect is not, and show a
 * pressed frame while both are true.
 */
using UnityEngine;

public partial class UINRepLayout : MonoBehaviour {

	/// <summary>
	/// Fade-in end callback: enables input handling in Update, clears touches made during the fade,
	/// and unregisters itself so it runs once.
	/// </summary>
	void FadeinDelegate()
	{
		mMainFlg = true;
		mUITouch.ResetState();
		Global.CameraFade.RemoveFadeEndFunction(FadeinDelegate);
	}

	void FadeOutDelegate()
	{
		// Runs when the exit fade ends; ClearTargetFPS undoes the SetTargetFPS call in Awake
		// before the scene changes.
		Terminate();
		TextTerminate();
		Global.ClearTargetFPS();
		Application.LoadLevel("UI_Top");
		Global.CameraFade.RemoveFadeEndFunction(FadeOutDelegate);
	}

	private void touchiconanim(){
		// touchiconanimcount cycles through 0 to under 10 at base_distance per second; its floor
		// indexes these tables, so the icons slide out to 20 units and back. Example: a count of
		// 4.7 gives index 4, left offset -20, right +20. The modulo keeps the index within 0..9.
		int[] animdatal = {-4,-8,-12,-16,-20,-16,-12,-8,-4,0};
		int[] animdatar = {4,8,12,16,20,16,12,8,4,0};
		ltouch_spr.SetOffset(new Vector3 (animdatal[Mathf.FloorToInt(touchiconanimcount)], 0, 0));
		rtouch_spr.SetOffset(new Vector3 (animdatar[Mathf.FloorToInt(touchiconanimcount)], 0, 0));
		touchiconanimcount+=base_distance*Time.deltaTime;
		touchiconanimcount %= 10;
		if(mDetailDrugf)
			ltouch_spr.Hide(false);
		else
			ltouch_spr.Hide(true);
		
		if(mDetailDrugf)
			rtouch_spr.Hide(false);
		else
			rtouch_spr.Hide(true);
	}
	
	private Vector3 calcoffset(Vector3 inpos){
		Vector3 rVect;
		rVect = new Vector3();
		// Maps layout coordinates to world offsets: x is scaled and shifted so layout 0 lands at
		// -mBasewidth/2, and y is flipped so layout y grows downward. z is passed through as
		// depth.
		rVect.x = inpos.x*mBaseScaleW-mBasewidth/2;
		rVect.y = mBaseheight/2-mBaseOffsetY-inpos.y*mBaseScaleH;
		rVect.z = inpos.z;
		return rVect;
	}
	
	//タッチコントロール用矩形オフセット加算
	private Rect calctouchoffset(Rect inRect){
		Rect rRect;
		rRect = new Rect();
		// When mYtouchscale is not exactly 1, the rect is scaled about point (480,320) by 15/16
		// and 5/6. Example: Rect(838,4,94,62) becomes x 815.625, y about 56.67, width 88.125,
		// height about 51.67.
		if(mYtouchscale==1.0f){
			rRect.x = inRect.x;
			rRect.y = inRect.y;
			rRect.width = inRect.width;
			rRect.height = inRect.height;
		}
		else{
			float xbase = 15.0f/16.0f;
			float ybase = 5.0f/6.0f;

			rRect.x = (inRect.x-480)*xbase+480;
			rRect.y = (inRect.y-320)*ybase+320;
			rRect.width = inRect.width*xbase;
			rRect.height = inRect.height*ybase;
		}
		return rRect;
	}

	
	private void backbtnfunc(){
		//戻るボタン
		//ヒットチェック
		if(mUITouch.isClickRect(calctouchoffset(new Rect(838,4,94,62)))){
			//初回ボタン押下フレーム
			if(!mUITouch.isActiveRect(calctouchoffset(new Rect(838,4,94,62)))){
				// The flag guard plays the return SE only once; Update consumes mExitFlg in the
				// same frame.
				if(!mExitFlg)
				{
					mExitFlg = true;
					SoundManager.PlaySE(SoundManager.eSELabel.Menu_Msystem_return);
				}
				backbtn_spr.PlayAnim(0);
				mUITouch.ResetState();
			}
			//押しっぱなし
			else
				backbtn_spr.PlayAnim(1);
		}else{
			backbtn_spr.PlayAnim(0);
		}
	}

	private void helpbtnfunc(){
		//HELPウィンドウボタン
		//ヒットチェック
		if(mUITouch.isClickRect(calctouchoffset(new Rect(728,4,94,62)))){
			//初回ボタン押下フレーム
			if(!mUITouch.isActiveRect(calctouchoffset(new Rect(728,4,94,62)))){
				//ウィンドウオープン
				HelpWindowSet();
				mUITouch.ResetState();

				//HELPボタンSE再生
				SoundManager.PlaySE(SoundManager.eSELabel.SE_UI_windowopen);

				// Animation ids depend on language: 2 (idle) and 3 (held) for Japanese, 32 and 33
				// otherwise.
				helpbtn_spr.PlayAnim(isJP?2:32);
			}
			//押しっぱなし
			else
				helpbtn_spr.PlayAnim(isJP?3:33);
		}else{
			helpbtn_spr.PlayAnim(isJP?2:32);
		}
	}

	//ヘルプウィンドウ表示設定
	private void HelpWindowSet(){
		// Starting the hide animation makes HideAnimation fade the backdrop in, and Update ignores
		// input until it ends.
		mIsHelpWinOpen = true;
		mHideAnimCount = 1;
		mOnAnimation = true;
		//ウィンドウ枠表示
		for(int i = 0; i<9;i++){
			// Places the nine frame sprites from the hwinx/hwiny/hwind/hwina tables; depth 13.98
			// plus hwind layers them. Sprite 8 uses animation 17 when not Japanese, and sprite 6
			// is stretched to Y scale 152.
			helpwin_spr[i].gameObject.active = true;
			helpwin_spr[i].gameObject.transform.position = calcoffset(new Vector3(hwinx[i],hwiny[i],13.98f+hwind[i]));
			if(i == 8 && !isJP)
				helpwin_spr[i].PlayAnim(17);
			else
				helpwin_spr[i].PlayAnim(hwina[i]);
			helpwin_spr[i].Hide(false);
			//タイトル帯の場合Ｙスケール152
			if(i==6){
				helpwin_spr[i].gameObject.transform.localScale = new Vector3(1,152,1);
			}
		}
		//説明文テキスト表示
		helpwintext[0].gameObject.active = true;
		helpwintext[0].Text = "[#000000]" + MENU_HELPMESS_.GetMessage(77);
		helpwintext[0].gameObject.transform.position = calcoffset(new Vector3(128,22+langtextofsy,13.97f));
		helpwintext[0].Hide(false);

		helpwintext[2].gameObject.active = true;
		helpwintext[2].Text = "[#000000]" + MENU_HELPMESS_.GetMessage(82);
		helpwintext[2].gameObject.transform.position = calcoffset(new Vector3(154,74+langtextofsy,13.97f));
		helpwintext[2].Hide(false);

		//英語の場合説明文に横幅上限設定
		if(!isJP)helpwintext[2].maxWidth = 692f*mBaseScaleW;

		// Each jump button gets a label from message 77+jumppage[i], cut to its first line when it
		// contains a newline. Label 3+i pairs with sprite 4+i and sits at +183,+25 from it.
		for(int i = 0; i < jumppage.Length;i++){
			helpwintext[3+i].gameObject.active = true;
			helpwintext[3+i].SetAnchor(SpriteText.Anchor_Pos.Upper_Center);
			helpwintext[3+i].SetAlignment(SpriteText.Alignment_Type.Center);
			string s = MENU_HELPMESS_.GetMessage(77+jumppage[i]);
			if(s.Replace("\n",string.Empty).Length != s.Length)
				s = s.Split('\n')[0];
			helpwintext[3+i].Text = "[#1C1C1C]" + s;
			helpwintext[3+i].gameObject.transform.position = calcoffset(new Vector3(hwinx[i+4]+183,hwiny[i+4]+33-8+langtextofsy,13.94f));
			helpwintext[3+i].Hide(false);
		}
		// helpPage is not reset here, so the window reopens on the last page shown.
		HelpWindowUpdate();
	}

	//ヘルプウィンドウ表示更新
	private void HelpWindowUpdate(){
		// Message 77+page is the title with newlines removed; message 82+page is the body, which
		// keeps its own colour tag when it starts with '['.
		helpwintext[0].Text = "[#000000]" + MENU_HELPMESS_.GetMessage(77+helpPage).Replace("\n",string.Empty);

		string s = MENU_HELPMESS_.GetMessage(82+helpPage);
		if(s.ToCharArray()[0]=='[')
			helpwintext[2].Text = s;
		else
			helpwintext[2].Text = "[#1C1C1C]" + s;
		//1ページ目の場合
		if(helpPage==0){
			// Jump buttons, their labels and sprites 5 to 7 are shown only on page 0.
			for(int i = 0; i < jumppage.Length;i++){
				helpwin_spr[4+i].gameObject.active = true;
				helpwintext[3+i].gameObject.active = true;
			}
			helpwin_spr[5].gameObject.active = true;
			helpwin_spr[6].gameObject.active = true;
			helpwin_spr[7].gameObject.active = true;
		}else{
			for(int i = 0; i < jumppage.Length;i++){
				helpwin_spr[4+i].gameObject.active = false;
				helpwintext[3+i].gameObject.active = false;
			}
			helpwin_spr[5].gameObject.active = false;
			helpwin_spr[6].gameObject.active = false;
			helpwin_spr[7].gameObject.active = false;
		}
		if(helpPage==0){
			helpwin_spr[2].PlayAnim(1);
		}
		if(helpPage==3){
			helpwin_spr[3].PlayAnim(4);
		}
	}

	//ヘルプウィンドウ全削除
	private void HelpWindowClose(){
		// With mIsHelpWinOpen false, HideAnimation uses faderev and hides the backdrop when it
		// finishes.
		mIsHelpWinOpen = false;
		mHideAnimCount = 1;
		mOnAnimation = true;
		for(int i = 0; i<9;i++)
			helpwin_spr[i].gameObject.active = false;
		for(int i = 0; i<4;i++)
			helpwintext[i].gameObject.active = false;
	}

	/// <summary>
	/// Pages run from 0 to 3. Previous and menu buttons exist only above page 0, next only below
	/// page 3, and jump buttons only on page 0.
	/// </summary>
	private void helpwindowfunc(){
		//ウィンドウバツボタン
		//ヒットチェック
		if(mUITouch.isClickRect(calctouchoffset(new Rect(760,mainframe_distance,92,52)))){
			//初回ボタン押下フレーム
			if(!mUITouch.isActiveRect(calctouchoffset(new Rect(760,mainframe_distance,92,52)))){
				//ウィンドウOFF
				//ウィンドウクローズSE再生
				SoundManager.PlaySE(SoundManager.eSELabel.SE_UI_windowclose);
				HelpWindowClose();
				mUITouch.ResetState();
			}
			//押しっぱなし
			else
				helpwin_spr[1].PlayAnim(13);
		}else{
			helpwin_spr[1].PlayAnim(12);
		}
		//1ページ目以外の場合
		if(helpPage>0){
			//前へボタン
			//ヒットチェック
			if(mUITouch.isClickRect(calctouchoffset(new Rect(108,574,132,48)))){
				//初回ボタン押下フレーム
				if(!mUITouch.isActiveRect(calctouchoffset(new Rect(108,574,132,48)))){
					//ページ切替SE再生
					SoundManager.PlaySE(SoundManager.eSELabel.SE_UI_pagechange);

					// On returning to page 0, the previous button (sprite 2) and the menu button
					// (sprite 8) switch to their page-0 animations.
					helpPage--;
					HelpWindowUpdate();
					if(helpPage == 0){
						helpwin_spr[2].PlayAnim(1);
						helpwin_spr[8].PlayAnim(isJP?7:17);
					}
					else
						helpwin_spr[2].PlayAnim(2);
					mUITouch.ResetState();
				}
				//押しっぱなし
				else
					helpwin_spr[2].PlayAnim(3);
			}else{
				helpwin_spr[2].PlayAnim(2);
			}
		
			//メニューに戻るボタン
			//ヒットチェック
			if(mUITouch.isClickRect(calctouchoffset(new Rect(604,mainframe_distance,140,52)))){
				//初回ボタン押下フレーム
				if(!mUITouch.isActiveRect(calctouchoffset(new Rect(604,mainframe_distance,140,52)))){
					//決定音再生
					SoundManager.PlaySE(SoundManager.eSELabel.Menu_Msystem_execute);

					// The menu button goes straight back to the first page.
					helpPage = 0;
					HelpWindowUpdate();
					helpwin_spr[2].PlayAnim(1);
					helpwin_spr[8].PlayAnim(isJP?7:17);
					mUITouch.ResetState();
				}
				//押しっぱなし
				else
					helpwin_spr[8].PlayAnim(isJP?9:19);
			}else{
				if(helpPage == 0)
					helpwin_spr[8].PlayAnim(isJP?7:17);
				else
					helpwin_spr[8].PlayAnim(isJP?8:18);

			}
		}
		//4ページ目以外の場合
		if(helpPage<3){	
			//次へボタン
			//ヒットチェック
			if(mUITouch.isClickRect(calctouchoffset(new Rect(720,574,132,48)))){
				//初回ボタン押下フレーム
				if(!mUITouch.isActiveRect(calctouchoffset(new Rect(720,574,132,48)))){
					//ページ切替SE再生
					SoundManager.PlaySE(SoundManager.eSELabel.SE_UI_pagechange);

					// On reaching the last page, the next button (sprite 3) switches to animation
					// 4.
					helpPage++;
					HelpWindowUpdate();
					if(helpPage==3)
						helpwin_spr[3].PlayAnim(4);
					else
						helpwin_spr[3].PlayAnim(5);
					mUITouch.ResetState();
				}
				//押しっぱなし
				else
					helpwin_spr[3].PlayAnim(6);
			}else{
				helpwin_spr[3].PlayAnim(5);
			}
		}
		//1ページ目の場合
		if(helpPage == 0){
			//ページジャンプボタン
			for(int i = 0; i<jumppage.Length;i++){
				//ヒットチェック
				if(mUITouch.isClickRect(calctouchoffset(new Rect(hwinx[i+4],hwiny[i+4],366,92)))){
					//初回ボタン押下フレーム
					if(!mUITouch.isActiveRect(calctouchoffset(new Rect(hwinx[i+4],hwiny[i+4],366,92)))){
						//決定音再生
						SoundManager.PlaySE(SoundManager.eSELabel.Menu_Msystem_execute);

						//ジャンプ先ページ
						helpPage = (ushort)jumppage[i];
						helpwin_spr[i+4].PlayAnim(10);
						HelpWindowUpdate();
						mUITouch.ResetState();
					}
					//押しっぱなし
					else{
						helpwin_spr[i+4].PlayAnim(11);
						// While a jump button is held, its label shifts 2 layout units right and
						// down to follow the pressed graphic; the release branch restores it.
						helpwintext[i+3].gameObject.transform.position = calcoffset(new Vector3(hwinx[i+4]+183+2,hwiny[i+4]+33-8+2+langtextofsy,13.94f));
					}
				}else{
					helpwin_spr[i+4].PlayAnim(10);
					helpwintext[i+3].gameObject.transform.position = calcoffset(new Vector3(hwinx[i+4]+183,hwiny[i+4]+33-8+langtextofsy,13.94f));
				}
			}
		}
	}

	// ウィンドウ開閉の際暗転
	private void HideAnimation(){
		// The count is clamped to 8 so floor(count)-1 indexes fadeback/faderev within 0..7. It
		// advances 240 per second; at 30 fps that is +8 per frame, so 1 becomes 9, is clamped to
		// 8, and the fade ends in two frames.
		if(mHideAnimCount>=8)
			mHideAnimCount = 8;
		if(mHideAnimCount>0){
			if(mIsHelpWinOpen){
				hide_spr.SetColor(new Color(0.5f,0.5f,0.5f,fadeback[Mathf.FloorToInt(mHideAnimCount)-1]));
				hide_spr.Hide(false);
			}else{
				hide_spr.SetColor(new Color(0.5f,0.5f,0.5f,faderev[Mathf.FloorToInt(mHideAnimCount)-1]));
				hide_spr.Hide(false);
			}
			// At the end, an open window leaves the backdrop fully opaque and a closed one hides
			// it. Clearing mOnAnimation re-enables input.
			if(mHideAnimCount >= 8){
				if(!mIsHelpWinOpen)
					hide_spr.Hide(true);
				else
					hide_spr.SetColor(new Color(0.5f,0.5f,0.5f,1));
				mHideAnimCount = 0;
				mOnAnimation = false;
			}
			else{
				mHideAnimCount += 8*30*Time.deltaTime;
			}
		}
	}

	private void cursoranim(){
		float wa,wb;
		// Triangle wave with a 0.4 s period: the offset rises from 0 to 8 over 0.2 s and falls
		// back. Example: count 0.3 gives inv 0.1 and offset 4. The four corners move diagonally
		// outward together.
		if(cursoranimcount >= 0.2f){
			float inv_cursoranimcount = 0.2f - (cursoranimcount-0.2f);
			wa = 8.0f*(inv_cursoranimcount/0.2f);
			wb = 8.0f*(inv_cursoranimcount/0.2f);

		}else{
			wa = 8.0f*(cursoranimcount/0.2f);
			wb = 8.0f*(cursoranimcount/0.2f);
		}
		CursorSpr[0].SetOffset(new Vector3((float)-wa, (float)wb, 0));
		CursorSpr[1].SetOffset(new Vector3((float)wa, (float)wb, 0));
		CursorSpr[2].SetOffset(new Vector3((float)-wa, (float)-wb, 0));
		CursorSpr[3].SetOffset(new Vector3((float)wa, (float)-wb, 0));
		cursoranimcount += Time.deltaTime;
		if(cursoranimcount > 0.4f){
			cursoranimcount -= 0.4f;
		}
	}

	private void setcursorpos(Vector3 ipos){
		// Corner sprites frame a 70 by 88 box whose top-left is ipos, each shifted by -4.
		CursorSpr[0].gameObject.transform.position = calcoffset(new Vector3(ipos.x-4,ipos.y-4,ipos.z));
		CursorSpr[1].gameObject.transform.position = calcoffset(new Vector3(ipos.x+70-4,ipos.y-4,ipos.z));
		CursorSpr[2].gameObject.transform.position = calcoffset(new Vector3(ipos.x-4,ipos.y+88-4,ipos.z));
		CursorSpr[3].gameObject.transform.position = calcoffset(new Vector3(ipos.x+70-4,ipos.y+88-4,ipos.z));
		for(int i =0;i<4;i++)
			CursorSpr[i].Hide(false);
	}

	/// <summary>
	/// Input is processed only while mMainFlg is set; the draw and animation calls at the end run
	/// every frame, including during fades.
	/// </summary>
	void Update () {
		if(mMainFlg){
			mUITouch.Update();
			if(!mOnAnimation){
				//ヘルプウィンドウ非表示の場合
				if(!mIsHelpWinOpen){
					noizelistfunc();
					detailfunc();
					backbtnfunc();
					helpbtnfunc();
				}else{
					helpwindowfunc();
				}
			}
			AnimTask.update();
		}

		//========================================
		//終了時処理
		if(mExitFlg)
		{
			// Clearing mMainFlg stops input for the rest of the fade-out; FadeOutDelegate then
			// changes the scene.
			Global.CameraFade.StartFade(new Color(1,1,1,1), 0.2f, FadeOutDelegate);
			mExitFlg = false;
			mMainFlg = false;
		}

		//ここまで描画
		noizelistdraw();
		detaildraw();
		touchiconanim();
		cursoranim();
		HideAnimation();
	}

	//初期化
	void Awake () {
		//説明リストのスライダを吸い付きOFFにする。
		Global.GUIMoveH = false;
		// Paired with ClearTargetFPS in FadeOutDelegate.
		Global.SetTargetFPS();
	}
	private SpriteText	getInstantiate()
	{
		// Clones the Japanese text template for Japanese and basetextE for every other language.
		if(Global.LanguageType == Global.eLanguageType.JA){
			return Instantiate(basetext) as SpriteText;
		}else{
			return Instantiate(basetextE) as SpriteText;
		}
	}
}
