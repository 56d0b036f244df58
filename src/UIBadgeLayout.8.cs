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
		PLUSKEY,
		MINUSKEY,
	}
	// UI_Badge のアニメーション番号（詳細ページ：0-3 日本語、4-7 その他の言語）
	private enum ANIM_ {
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
		if(Global.LanguageType == Global.eLanguageType.JA){
			return Instantiate(textsprbase) as SpriteText;
		}else{
			return Instantiate(textsprbaseE) as SpriteText;
		}
	}

	// カーソル４隅をバッジ１コマ（96x118）の周りに置く
	private void setcursorpos(Vector3 ipos){
		CursorSpr[0].gameObject.transform.position = calcoffset(new Vector3(ipos.x-4, ipos.y-4, ipos.z));
		CursorSpr[1].gameObject.transform.position = calcoffset(new Vector3(ipos.x+item_w-4, ipos.y-4, ipos.z));
		CursorSpr[2].gameObject.transform.position = calcoffset(new Vector3(ipos.x-4, ipos.y+item_h_t-4, ipos.z));
		CursorSpr[3].gameObject.transform.position = calcoffset(new Vector3(ipos.x+item_w-4, ipos.y+item_h_t-4, ipos.z));
		for(int i = 0; i < 4; i++)
			CursorSpr[i].Hide(false);
	}

	//ヘルプウィンドウ表示設定
	// helpwin_spr: 0 枠, 1 閉じる, 2 前へ, 3 次へ, 4-9 ジャンプ, 10-12 タイトル帯, 13 トップへ
	// helpwintext: 0 タイトル, 1 ページ, 2 説明文, 3-8 ジャンプ
	private void HelpWindowSet(){
		mIsHelpWinOpen = true;
		sortwindowanimcount = 1.0f;
		mOnAnimation = true;
		Mb_Work.helpPage = 0;
		//ウィンドウ枠表示
		for(int i = 0; i < 14; i++){
			helpwin_spr[i].gameObject.active = true;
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
		helpwintext[0].Text = "[#000000]" + MENU_HELPMESS_.GetMessage(23);
		helpwintext[0].gameObject.transform.position = calcoffset(new Vector3(128, 22+langtextofsy, 13.97f));
		helpwintext[0].Hide(false);

		helpwintext[2].gameObject.active = true;
		helpwintext[2].Text = "[#000000]" + MENU_HELPMESS_.GetMessage(34);
		helpwintext[2].gameObject.transform.position = calcoffset(new Vector3(154, 74+langtextofsy, 13.97f));
		helpwintext[2].Hide(false);

		//英語の場合説明文に横幅上限設定
		if(!isJP) helpwintext[2].maxWidth = 692f*mBaseScaleW;

		for(int i = 0; i < jumppage.Length; i++){
			helpwintext[3+i].gameObject.active = true;
			helpwintext[3+i].SetAnchor(SpriteText.Anchor_Pos.Upper_Center);
			helpwintext[3+i].SetAlignment(SpriteText.Alignment_Type.Center);
			string s = MENU_HELPMESS_.GetMessage(23+jumppage[i]);
			if(s.Replace("\n", string.Empty).Length != s.Length)
				s = s.Split('\n')[0];
			helpwintext[3+i].Text = "[#1C1C1C]" + s;
			helpwintext[3+i].gameObject.transform.position = calcoffset(new Vector3(hwinx[i+4]+183, hwiny[i+4]+33-8+langtextofsy, 13.94f));
			helpwintext[3+i].Hide(false);
		}
		HelpWindowUpdate();
	}

	//ヘルプウィンドウ表示更新
	private void HelpWindowUpdate(){
		helpwintext[0].Text = "[#000000]" + MENU_HELPMESS_.GetMessage(23+Mb_Work.helpPage).Replace("\n", string.Empty);

		string s = MENU_HELPMESS_.GetMessage(34+Mb_Work.helpPage);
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
		if(Mb_Work.helpPage == 0){
			helpwin_spr[2].PlayAnim(1);
		}
		if(Mb_Work.helpPage == HELP_PAGE_MAX-1){
			helpwin_spr[3].PlayAnim(4);
		}
	}

	//ヘルプウィンドウ全削除
	private void HelpWindowClose(){
		mIsHelpWinOpen = false;
		sortwindowanimcount = 1.0f;
		mOnAnimation = true;
		for(int i = 0; i < 14; i++)
			helpwin_spr[i].gameObject.active = false;
		for(int i = 0; i < 9; i++)
			helpwintext[i].gameObject.active = false;
	}

	private void helpwindowfunc(){
		//ウィンドウバツボタン
		if(mUITouch.isClickRect(calctouchoffset(new Rect(760, 16, 92, 52)))){
			if(!mUITouch.isActiveRect(calctouchoffset(new Rect(760, 16, 92, 52)))){
				SoundManager.PlaySE(SoundManager.eSELabel.SE_UI_windowclose);
				HelpWindowClose();
				mUITouch.ResetState();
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
						break;
					}
					else{
						helpwin_spr[i+4].PlayAnim(11);
						helpwintext[i+3].gameObject.transform.position = calcoffset(new Vector3(hwinx[i+4]+183+2, hwiny[i+4]+33-8+2+langtextofsy, 13.94f));
					}
				}else{
					helpwin_spr[i+4].PlayAnim(10);
					helpwintext[i+3].gameObject.transform.position = calcoffset(new Vector3(hwinx[i+4]+183, hwiny[i+4]+33-8+langtextofsy, 13.94f));
				}
			}
		}
	}

	private partial class MBWORK
	{
		// 売却するバッジを保管後データ（org）から消す。S_SellBadge が表示用データで行う減算と同じ
		public void S_DeleteBadge(ref UIBadgeLayout.MenuBadgeData iselBdg)
		{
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
				iselBdg.num -= this.sellNum;
				if (iselBdg.num == 0)
				{
					iselBdg.SetNullData();
				}
			}
		}
	}
}
