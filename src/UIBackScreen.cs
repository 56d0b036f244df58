/*
 * Runs a Unity immediate-mode GUI screen on a virtual 960×640 canvas. The screen holds a 400-entry
 * item list in one of three layouts, nine sort icons, a two-player store box with one slot 0 and
 * four equip slots, a three-page detail panel, and a back button that fades out and loads another
 * level. Update refreshes the shared UITouchControl first, then advances scrolling, holds, drags
 * and taps for the list, store box, sort strip and detail panel. OnGUI redraws everything from the
 * same fields each frame and also handles its own GUI.Button clicks. Global.GUIMoveH and IIMode
 * pick which list update and draw pair runs, and mMode steps from UIMODE_NORM through slide-in,
 * the item dialog and slide-out back to UIMODE_NORM.
 */
using UnityEngine;

public class UIBackScreen : MonoBehaviour {

	private const int cSetBoxOnDrug = 8;					// ドラッグと確定する移動回数
	private const int cItemOnDrug = 8;						// ドラッグと確定する移動回数
	private const float floatscale = 1.5f;					// 拡大率
	/// <summary>
	/// cItemH (110) plus this span gives the 140-unit row pitch that itemsdraw and itemlistupdate
	/// step by. cItemColums is the number of items per row in those methods, so 400 items make 66
	/// full rows by integer division.
	/// </summary>
	private const int cItemVSpan = 30;						// アバター
	private const int cItemColums = 6;						// アイテムリスト縦
	private const int cItemVOffset = 70;					// アイテムリスト縦
	private const int cItemHOffset = 40;					// アイテムリスト横
	private const int cItemHSpan = 42;						// アイテムリスト横

	// 情報ウィンドウ（横）=====
	private const float citem_w = 92f;					// アイテムボタン幅
	private const float citem_h = 92f;					// アイテムボタン高さ
	private const float citem_sw = 12f;					// アイテムスペース幅
	private const float citem_sh = 10f;					// アイテムスペース高さ
	private const float citeml_top = 272f;				// アイテムリスト上
	private const float citeml_left_r = 526f;			// アイテムリスト左(右)
	private const float citeml_left_l = 16f;			// アイテムリスト左(左)
	private const int citemcol = 4;						// アイテムリスト横
	private const int citemrow = 5;						// アイテムリスト縦
	private const int cItemW = 104;						// アイテムリスト横
	private const int cItemSpanW = 42;					// アイテムリスト横
	private const int cItemHCo = 6;						// アイテムリスト縦
	private const int cItemH = 110;						// アイテムリスト縦
	private const int sorticonH = 590;					// ソートアイコンY

	// 情報ウィンドウ（縦）=====
	// ストアボックスパラメータ
	private const float cStorebox_fx = 284f;				// 先頭配置X
	/// <summary>
	/// Equip slot i (1 to 4) has its left edge at cStorebox_ix + cStorebox_sx*(i-1); slot 3, for
	/// example, starts at 526 + 216 = 742. Slot 0 sits on its own at cStorebox_fx.
	/// </summary>
	private const float cStorebox_y = 86f;					// 配置Y
	private const float cStorebox_ix = 526f;				// 装備オブジェ基準X
	private const float cStorebox_sx = 108f;				// 配置(X移動)間隔
	// 矢印座標オフセット
	private const float cArrow_ox = 33f;					// 26(X) + 7
	private const float cArrow_oy = 82f;					// 38(Y) + 44
	public GUISkin CustomSkin;
	// 自分の画像
	public Texture player1;
	public Texture player2;
	// 情報ウィンドウ
	public Texture itm_base_b;
	public Texture itm_base_f;
	public Texture itm_base_fl;
	public Texture itm_plate_neku;
	public Texture itm_plate_shiki;
	// アイテム用ソートボタン画像
	public Texture itm_all_off;
	public Texture itm_head_off;
	public Texture itm_top_off;
	public Texture itm_btm_off;
	public Texture itm_over_off;
	public Texture itm_shoe_off;
	public Texture itm_acce_off;
	public Texture itm_food_off;
	public Texture itm_etc_off;
	// アイテム用ソートボタン画像
	public Texture itm_all_on;
	public Texture itm_head_on;
	public Texture itm_top_on;
	public Texture itm_btm_on;
	public Texture itm_over_on;
	public Texture itm_shoe_on;
	public Texture itm_acce_on;
	public Texture itm_food_on;
	public Texture itm_etc_on;
	// アイテム用ソートアイコン
	public Texture itm_sort_all;
	public Texture itm_sort_head;
	public Texture itm_sort_top;
	public Texture itm_sort_btm;
	public Texture itm_sort_over;
	public Texture itm_sort_shoe;
	public Texture itm_sort_acce;
	public Texture itm_sort_food;
	public Texture itm_sort_etc;
	// アイテム
	public Texture itm_000;
	public Texture itm_001;
	public Texture itm_002;
	public Texture itm_003;
	public Texture itm_004;
	public Texture itm_005;
	public Texture itm_006;
	public Texture itm_007;
	public Texture itm_008;
	public Texture itm_009;
	public Texture itm_010;
	public Texture itm_011;
	public Texture itm_012;
	public Texture itm_013;
	public Texture itm_014;
	public Texture itm_015;
	public Texture itm_016;
	public Texture itm_017;
	public Texture itm_win;
	// コモン
	public Texture com_close_off;
	public Texture com_close_on;
	public Texture com_brand_00;
	public Texture com_back_off;
	public Texture com_back_on;
	public Texture com_arrow_eq;
	public Texture com_eq_on;
	public Texture com_eq_off;
	public Texture itm_rm_on;
	public Texture itm_rm_off;
	public Texture com_arrow_rm;
	public Texture com_ng;
	public Texture com_scroll_base;
	public Texture itm_mesh;
	public Texture com_arrow_left_on;
	public Texture com_arrow_right_on;
	public Texture com_arrow_left_off;
	public Texture com_arrow_right_off;

	//
	public Texture itm_btn_chg_on;
	public Texture itm_win_sort;
	public Texture com_bl;
	public Texture itm_page_help;
	public Texture itm_win_detail_00;
	public Texture itm_win_detail_01;
	public Texture itm_win_detail_02;
	public Texture itm_win_detail_p00;
	public Texture itm_win_detail_p01;
	public Texture itm_win_detail_p02;

	// クラス内宣言
	private class cItembutton {
		/// <summary>
		/// Pairs a texture with a kind, a number and a rectangle. For list items, Awake sets Number
		/// to the 1-based item number and mItemID to the item's kind, which the store box same-kind
		/// checks compare.
		/// </summary>
		protected Texture mImg;
		protected ButtonKind mKind;
		protected int mNumber;
		protected Rect mPosition;
		public cItembutton(Texture inImg, ButtonKind inKind, int inNumber, Rect inPosition){
			mImg = inImg;
			mKind = inKind;
			mNumber = inNumber;
			mPosition = inPosition;
		}

		/// <summary>
		/// Leaves mPosition at the default Rect. The list items built in Awake use this overload
		/// and are placed by the draw methods, not by Position.
		/// </summary>
		public cItembutton(Texture inImg, ButtonKind inKind, int inNumber){
			mImg = inImg;
			mKind = inKind;
			mNumber = inNumber;
		}

		public cItembutton(Texture inImg, ButtonKind inKind){
			mImg = inImg;
			mKind = inKind;
			mNumber = 0;
		}

		public cItembutton(){
		}

		public ItemKind mItemID {get;set;}
		public Texture Img {
			get {return mImg;}
			set{mImg = value;}
		}
		public int Number {
			get {return mNumber;}
			set{mNumber = value;}
		}
		public Rect Position {
			get {return mPosition;}
			set{mPosition = value;}
		}
		public ButtonKind Kind {
			get {return mKind;}
			set{mKind = value;}
		}
	}

	/// <summary>
	/// Player toggle button. Number (0 or 1) picks which image is in front and which storebox
	/// column is in use, and a 32-frame swap animation moves between the two. mState decides
	/// whether AnimUpdate draws statically, animates or re-shows the button.
	/// </summary>
	private class cPlayerbutton : cItembutton {
		protected Texture mImg1;
		protected ButtonState mState;
		protected int mAnimCount;
		public cPlayerbutton(Texture inImg, Texture inImg2, ButtonKind inKind, int inNumber, Rect inPosition){
			mImg = inImg;
			mImg1 = inImg2;
			mKind = inKind;
			mNumber = inNumber;
			mPosition = inPosition;
		}

		public cPlayerbutton(){
		}

		public Texture Img2 {
			get {return mImg1;}
			set{mImg1 = value;}
		}
		/// <summary>
		/// Ignored while the swap animation runs, so a visibility change cannot cut the animation
		/// short.
		/// </summary>
		public void SetVisible(bool flg){
			if (mState != ButtonState.BTN_STATE_ANIM) {
				mState = flg?ButtonState.BTN_STATE_SHOW:ButtonState.BTN_STATE_HIDE;
			}
		}

		/// <summary>
		/// Any state other than hidden, including mid-animation, counts as visible.
		/// </summary>
		public bool GetVisible(){
			return mState == ButtonState.BTN_STATE_HIDE?false:true;
		}

		/// <summary>
		/// Starts only from the shown state, so a second tap or shake during the animation does not
		/// restart it. The frame counter is reset to 0.
		/// </summary>
		public void AnimStart(){
			if (mState == ButtonState.BTN_STATE_SHOW) {
				mState = ButtonState.BTN_STATE_ANIM;
				mAnimCount = 0;
			}
		}

		/// <summary>
		/// Both draws and advances the animation, so each call is one animation frame; OnGUI calls
		/// it once per pass.
		/// </summary>
		public void AnimUpdate(){
			if (mState == ButtonState.BTN_STATE_ANIM) {
				// t1 is the image currently used as the button (Img when Number is 0) and t2 the
				// one offset behind it. The roles swap only when the animation finishes.
				Texture t1 = mNumber == 0?Img:Img2;
				Texture t2 = mNumber == 0?Img2:Img;
				// First half: the back image slides left from x+30 by 4 per frame while the front
				// image slides right from x by 4. The y offsets use integer division, so at count
				// 15 the back image sits (32-15)*6/32 = 3 units down. The front image is drawn
				// last and stays on top.
				if (mAnimCount < 16) {
					Rect mr = new Rect(mPosition.x + 30f - (mAnimCount * 4), mPosition.y + ((32-mAnimCount) * 6 / 32), mPosition.width, mPosition.height);
					Rect cr = new Rect(mPosition.x + (mAnimCount * 4), mPosition.y + ((mAnimCount) * 6 / 32), mPosition.width, mPosition.height);
					GUI.Label(mr, t2);
					GUI.Label(cr, t1);
				}else{
					// Second half: the draw order flips so the former back image is on top, and
					// both move toward each other's resting spot.
					Rect tr = new Rect(mPosition.x + (cItemVSpan * (mAnimCount - 16) / 16) + (64 - ((mAnimCount - 16) * 4)), mPosition.y + ((mAnimCount) * 6 / 32), mPosition.width, mPosition.height);
					Rect ir = new Rect(mPosition.x + (cItemVSpan * (32 - mAnimCount) / 16) - (64 - ((mAnimCount - 16) * 4)), mPosition.y + ((32-mAnimCount) * 6 / 32), mPosition.width, mPosition.height);
					GUI.Label(tr, t1);
					GUI.Label(ir, t2);
				}
				mAnimCount++;
				// After 32 frames the state returns to shown and Number toggles. This also
				// switches the storebox column and the plate texture OnGUI draws.
				if (mAnimCount >= 32) {
					mAnimCount = 0;
					mState = ButtonState.BTN_STATE_SHOW;
					mNumber = mNumber == 0?1:0;
				}
			}else if(mState == ButtonState.BTN_STATE_SHOW){
				// Static display: when Number is 0, Img is the clickable button and Img2 a label
				// offset by (30, 6); when Number is 1 the roles reverse. Clicking the button
				// starts the swap.
				Rect pos = Position;
				pos.x += 30;
				pos.y += 6;
				if(mNumber != 0){
					GUI.Label(pos, Img);
					if(GUI.Button(Position, Img2)){
						AnimStart();
					}
				}else{
					GUI.Label(pos, Img2);
					if(GUI.Button(Position, Img)){
						AnimStart();
					}
				}
			}else{
				// Any other state is turned into shown here, so the button reappears on the next
				// frame.
				SetVisible(true);
			}
		}
	}

	// メンバー変数
	UIMode mMode;
	/// <summary>
	/// 1-based item number of the selected item, read as items[mSelItem-1]. It must stay within 1
	/// to 400 whenever those reads run.
	/// </summary>
	int mSelItem;
	/// <summary>
	/// mSortSel is the sort index shown (0 to 8) and mSortSelReq the requested one. Update turns a
	/// difference between them into a horizontal slide of the list.
	/// </summary>
	int mSortSel;
	int mSortSelReq;
	/// <summary>
	/// Rises by 25 per OnGUI frame during the dialog slide-in and slide-out, ending at 400.
	/// </summary>
	int mSlideAnimCount;
	// アイテムオブジェクト
	cItembutton[] items = new cItembutton[400];
	cItembutton[] sortsels = new cItembutton[9];
	/// <summary>
	/// Left x of each of the nine sort icons, 48 units apart. sortupdate and sortdraw index it with
	/// the same 0–8 sort number.
	/// </summary>
	int[] sorticonofs = new int[]{520, 568, 616, 664, 712, 760, 808, 856, 904};
	/// <summary>
	/// Scroll offset of the item list. The vertical layouts treat it as units scrolled, while
	/// itemlistupdateH treats each 876 as one page.
	/// </summary>
	float mItemsListtop;
	UITouchControl mUITouchControl;
	// ストアボックスに入っているアイテムの番号を記憶する
	int[,] storebox = new int[5, 2];
	/// <summary>
	/// Masked to 0–15 in Update and halved to index the eight-entry arrow animation tables in
	/// storeboxdraw.
	/// </summary>
	int mStoreAnimcount;
	// フリック処理
	bool mScrolling;
	bool mExitflag;
	/// <summary>
	/// Direction of the current scroll or snap: 1 toward a larger mItemsListtop, -1 toward a
	/// smaller one, 0 for none.
	/// </summary>
	int mScrollDir;
	float mCloseButtonPos;
	float mCloseButtonOfs;
	bool mCloseButtonActive;
	// 利き手モード（Ｈのときはなし）
	bool mLeftHandMode = false;
	// ストアボックスアイテム移動
	bool mSetBoxOnDrugging;
	/// <summary>
	/// Frames the touch has stayed on the same equip slot. Reaching cSetBoxOnDrug (8) turns the
	/// hold into a drag.
	/// </summary>
	int mSetBoxStaycount = 0;
	Rect mSetBoxMovingPosition;
	/// <summary>
	/// Distance from the slot's corner to the touch point when the drag began. It keeps the dragged
	/// image from jumping to the finger.
	/// </summary>
	Vector2 mSetBoxActiveOffset;
	/// <summary>
	/// Equip slot under the current hold or drag, 1 to 4, or 0 for none.
	/// </summary>
	int mSetBoxDrugNo;

	// アイテムリスト移動
	bool mItemOnDrugging;
	int mItemStaycount = 0;
	Rect mItemMovingPosition;
	Vector2 mItemActiveOffset;
	/// <summary>
	/// Cell index within the visible grid, counted from mItemTopOffset, that is held or dragged, or
	/// -1 for none.
	/// </summary>
	int mItemDrugNo;
	/// <summary>
	/// Absolute index into items of the item drawn with the focus mesh in the IIMode grid.
	/// </summary>
	int mItemFocusNo;
	/// <summary>
	/// Absolute index of the first item whose row starts at or below citeml_top. itemdrawc sets it
	/// each frame, and it turns grid cell numbers into item indices.
	/// </summary>
	int mItemTopOffset;

	// 作成形態
	bool IIMode;
	int mDetailAnimCount;
	int mSortSelected;
	/// <summary>
	/// Detail page shown, 0 to 2. Page changes wrap in both directions.
	/// </summary>
	int mDetailActivePage;
	/// <summary>
	/// 1 animates to the next detail page, -1 to the previous one, 0 for none; mDetailAnimCount
	/// runs to 16 frames.
	/// </summary>
	int mDetailAnimDir;
	/// <summary>
	/// Horizontal drag offset of the detail panel, positive when dragged right.
	/// </summary>
	float mDetailXofs;
	bool mDetailDrugf;
	float mDetailDrugOfs;
	/// <summary>
	/// Set when a flick pushed the IIMode list past either end. Further flicks are ignored until
	/// the list springs back.
	/// </summary>
	bool mItemslideover;
	/// <summary>
	/// Marks a finger drag of the IIMode list. mItemListDrugOfs is the starting touch y (0 meaning
	/// not yet recorded) and mItemsListTopBack the scroll offset at that moment.
	/// </summary>
	bool mItemListDrugf;
	float mItemListYofs;
	float mItemListDrugOfs;
	float mItemsListTopBack;

	cPlayerbutton playerbutton;

	/// <summary>
	/// Horizontal slide after a sort change: direction 1 or -1, plus the distance covered so far,
	/// which Update advances by 50 per frame.
	/// </summary>
	int mItemScrollDir;
	float mItemScrollPos;
	// 終了ボタンアクション
	void FadeOutDelegate(){
		// Registered as the fade-end callback by the back button in Update. It loads the next
		// level and then unregisters itself.
		Application.LoadLevel("Debug");
		Global.CameraFade.RemoveFadeEndFunction(FadeOutDelegate);
	}

	float abs(float num){
		if(num < 0){
			return -num;
		}
		return num;
	}

	// アイテムリストを描画する
	void itemsdraw(){
		// Vertical list: t is the screen y of the first drawn row. Rows that would start above 244
		// are skipped 140 units at a time, and each skip moves the first item index s on by one
		// row. For mItemsListtop 300, t starts at 154, one row is skipped, and drawing begins at t
		// 294 with item 6.
		float t = 454 - mItemsListtop;
		int s = 0;
		float x;
		float w = Screen.width;
		float h = Screen.height;
		
		while(t < 384-140){
			t += 140;
			s+=cItemColums;
		}
		// The area runs from the first row down to the 640-unit bottom of the virtual screen.
		GUILayout.BeginArea(new Rect(66, t, 894, (640-t)));
		GUILayout.BeginVertical();
		for(int i=s;i<400;i+=cItemColums){
			GUILayout.BeginHorizontal();
			x = 1;
			// Rows starting above 384 or below 500 are plain labels, indented more the farther
			// they are from y 454. Only rows from 384 to 500 are clickable; the others keep x at
			// 1.
			if(t < 384){
				GUILayout.Space(18+cItemHOffset*(454-t)/140);
			}else if(t > 500){
				GUILayout.Space(18+cItemHOffset*(t-454)/140);
			}else if(t <= 509){
				// For the clickable band, x widens the row horizontally through GUI.matrix: 1.1 at
				// t 454 and 1.05 at t 384.
				x = 1.1f+0.1f*(t-454)/140;
			}else{
				x = 1.1f-0.1f*(454-t)/140;
			}
			// Scales the 960-wide canvas by x horizontally. Spacing inside the row is divided by x
			// to compensate.
			GUI.matrix = Matrix4x4.TRS(Vector3.zero, Quaternion.identity, new Vector3(w/(960/x), h/640, 1));
			for(int j=0;j<cItemColums;j++){
				if((i+j) < 400){
					cItembutton tmpbtn = items[i+j];
					Texture img = tmpbtn.Img;
					if(t < 384){
						GUILayout.Label(img);
						GUILayout.Space((cItemSpanW-citeml_left_l*(454-t)/140)/(x*2));
					}else if(t > 500){
						GUILayout.Label(img);
						GUILayout.Space((cItemSpanW-citeml_left_l*(t-454)/140)/(x*2));
					}else{
						// Clicking an item opens the dialog only from normal mode, starting the
						// slide-in with that item selected.
						if(GUILayout.Button(img) && mMode == UIMode.UIMODE_NORM){
							mMode = UIMode.UIMODE_ITEMSEL_SLIDEIN;
							mSelItem = tmpbtn.Number;
							mSlideAnimCount = 0;
						}
						GUILayout.Space(cItemSpanW / (x*2));
					}
				}else{
					// Slots past the 400th item are padded with empty space so the row keeps its
					// width.
					GUILayout.Space(cItemW / x);
				}
			}
			// 横および縦方向のスケールをリセットする
			GUI.matrix = Matrix4x4.TRS(Vector3.zero, Quaternion.identity, new Vector3(w/960, h/640, 1));
			GUILayout.EndHorizontal();
			GUILayout.Space(cItemVSpan);
			t += (cItemH+cItemVSpan);
			// Setting i to 400 ends the loop once the next row would begin below the screen.
			if(t > 640){
				i = 400;
			}
		}
		GUILayout.EndVertical();
		GUILayout.EndArea();
		// When the list is at rest, the focus mesh is drawn over whichever of the six cells in the
		// row at 454 is touched, using the same 1.1 widening.
		if (mScrolling == false) {
			x = 1.1f;
			GUI.matrix = Matrix4x4.TRS(Vector3.zero, Quaternion.identity, new Vector3(w/(960/x), h/640, 1));
			for(int j=0;j<cItemColums;j++){
				if(mUITouchControl.isActiveRect(new Rect(71+138*j, 454, cItemW, cItemH))){
					
					GUI.DrawTexture(new Rect((26+(47+149/x*j))/x, 454, cItemW, cItemH), itm_mesh, ScaleMode.ScaleToFit, true);
				}
			}
			GUI.matrix = Matrix4x4.TRS(Vector3.zero, Quaternion.identity, new Vector3(w/960, h/640, 1));
		}
	}

	/// <summary>
	/// Draws two copies of the vertical list 960 units apart and shifts both by mItemScrollPos, so
	/// one slides out while the other slides in. mItemScrollDir sets the direction. Items are
	/// labels only, so nothing can be clicked during the slide.
	/// </summary>
	void itemscrolldraw(){
		float t;
		int s;
		if(mItemScrollDir == 1){
			t = 454 - mItemsListtop;
			s = 0;
			while(t < 384-140){
				t += 140;
				s+=cItemColums;
			}
			GUILayout.BeginArea(new Rect(66 - mItemScrollPos, t, 894, (640-t)));
			GUILayout.BeginVertical();
			for(int i=s;i<400;i+=cItemColums){
				GUILayout.BeginHorizontal();
				if(t < 384){
					GUILayout.Space(cItemHOffset*(454-t)/140);
				}else if(t > 500){
					GUILayout.Space(cItemHOffset*(t-454)/140);
				}
				for(int j=0;j<cItemColums;j++){
					if((i+j) < 400){
						cItembutton tmpbtn = items[i+j];
						Texture img = tmpbtn.Img;
						if(t < 384){
							GUILayout.Label(img);
							GUILayout.Space(cItemSpanW-citeml_left_l*(454-t)/140);
						}else if(t > 500){
							GUILayout.Label(img);
							GUILayout.Space(cItemSpanW-citeml_left_l*(t-454)/140);
						}else{
							GUILayout.Label(img);
							GUILayout.Space(cItemSpanW);
						}
					}else{
						GUILayout.Space(cItemW);
					}
				}
				GUILayout.EndHorizontal();
				GUILayout.Space(cItemVSpan);
				t += (cItemH+cItemVSpan);
				if(t > 640){
					i = 400;
				}
			}
			GUILayout.EndVertical();
			GUILayout.EndArea();
			t = 454 - mItemsListtop;
			s = 0;
			while(t < 384-140){
				t += 140;
				s+=cItemColums;
			}
			// Second copy, one screen width to the right, entering as the first copy leaves to the
			// left.
			GUILayout.BeginArea(new Rect(66 - mItemScrollPos + 960, t, 894, (640-t)));
			GUILayout.BeginVertical();
			for(int i=s;i<400;i+=cItemColums){
				GUILayout.BeginHorizontal();
				if(t < 384){
					GUILayout.Space(cItemHOffset*(454-t)/140);
				}else if(t > 500){
					GUILayout.Space(cItemHOffset*(t-454)/140);
				}
				for(int j=0;j<cItemColums;j++){
					if((i+j) < 400){
						cItembutton tmpbtn = items[i+j];
						Texture img = tmpbtn.Img;
						if(t < 384){
							GUILayout.Label(img);
							GUILayout.Space(cItemSpanW-citeml_left_l*(454-t)/140);
						}else if(t > 500){
							GUILayout.Label(img);
							GUILayout.Space(cItemSpanW-citeml_left_l*(t-454)/140);
						}else{
							GUILayout.Label(img);
							GUILayout.Space(cItemSpanW);
						}
					}else{
						GUILayout.Space(cItemW);
					}
				}
				GUILayout.EndHorizontal();
				GUILayout.Space(cItemVSpan);
				t += (cItemH+cItemVSpan);
				if(t > 640){
					i = 400;
				}
			}
			GUILayout.EndVertical();
			GUILayout.EndArea();
		}else if(mItemScrollDir == -1){
			t = 454 - mItemsListtop;
			s = 0;
			while(t < 384-140){
				t += 140;
				s+=cItemColums;
			}
			GUILayout.BeginArea(new Rect(66 + mItemScrollPos, t, 894, (640-t)));
			GUILayout.BeginVertical();
			for(int i=s;i<400;i+=cItemColums){
				GUILayout.BeginHorizontal();
				if(t < 384){
					GUILayout.Space(cItemHOffset*(454-t)/140);
				}else if(t > 500){
					GUILayout.Space(cItemHOffset*(t-454)/140);
				}
				for(int j=0;j<cItemColums;j++){
					if((i+j) < 400){
						cItembutton tmpbtn = items[i+j];
						Texture img = tmpbtn.Img;
						if(t < 384){
							GUILayout.Label(img);
							GUILayout.Space(cItemSpanW-citeml_left_l*(454-t)/140);
						}else if(t > 500){
							GUILayout.Label(img);
							GUILayout.Space(cItemSpanW-citeml_left_l*(t-454)/140);
						}else{
							GUILayout.Label(img);
							GUILayout.Space(cItemSpanW);
						}
					}else{
						GUILayout.Space(cItemW);
					}
				}
				GUILayout.EndHorizontal();
				GUILayout.Space(cItemVSpan);
				t += (cItemH+cItemVSpan);
				if(t > 640){
					i = 400;
				}
			}
			GUILayout.EndVertical();
			GUILayout.EndArea();
			t = 454 - mItemsListtop;
			s = 0;
			while(t < 384-140){
				t += 140;
				s+=cItemColums;
			}
			// Second copy, one screen width to the left, for the opposite direction.
			GUILayout.BeginArea(new Rect(66 + mItemScrollPos - 960, t, 894, (640-t)));
			GUILayout.BeginVertical();
			for(int i=s;i<400;i+=cItemColums){
				GUILayout.BeginHorizontal();
				if(t < 384){
					GUILayout.Space(cItemHOffset*(454-t)/140);
				}else if(t > 500){
					GUILayout.Space(cItemHOffset*(t-454)/140);
				}
				for(int j=0;j<cItemColums;j++){
					if((i+j) < 400){
						cItembutton tmpbtn = items[i+j];
						Texture img = tmpbtn.Img;
						if(t < 384){
							GUILayout.Label(img);
							GUILayout.Space(cItemSpanW-citeml_left_l*(454-t)/140);
						}else if(t > 500){
							GUILayout.Label(img);
							GUILayout.Space(cItemSpanW-citeml_left_l*(t-454)/140);
						}else{
							GUILayout.Label(img);
							GUILayout.Space(cItemSpanW);
						}
					}else{
						GUILayout.Space(cItemW);
					}
				}
				GUILayout.EndHorizontal();
				GUILayout.Space(cItemVSpan);
				t += (cItemH+cItemVSpan);
				if(t > 640){
					i = 400;
				}
			}
			GUILayout.EndVertical();
			GUILayout.EndArea();
		}
	}

	// アイテムリストを更新する
	void itemlistupdate(){
		// Previous offset, compared at the end to decide whether the list moved this frame.
		float befmem = mItemsListtop;
		// Flick処理
		if(mUITouchControl.State == UITouchControl.eTouchState.FLIC_UP){
			// A flick moves the list by the touch slide magnitude, clamped to 66 rows of 140, that
			// is 9240.
			mItemsListtop += mUITouchControl.SlideMag;
			if(mItemsListtop > (400/cItemColums)*(cItemH + cItemVSpan)){
				mItemsListtop = (400/cItemColums)*(cItemH + cItemVSpan);
			}
			mScrollDir = 1;
		}else if(mUITouchControl.State == UITouchControl.eTouchState.FLIC_DOWN){
			mItemsListtop -= mUITouchControl.SlideMag;
			if(mItemsListtop < 0){
				mItemsListtop = 0;
			}
			mScrollDir = -1;
		}else if(mItemsListtop % (cItemH+cItemVSpan) >= 1){
			switch(mScrollDir){
			case 1:
				// Between flicks, an offset off a 140 boundary eases by a quarter of the remaining
				// distance per frame. Direction 1 eases toward the next row and -1 toward the
				// previous one. From 300 moving up, the remainder is 20, so the first step adds 30
				// to give 330.
				mItemsListtop += (float)(cItemH+cItemVSpan - mItemsListtop % (cItemH+cItemVSpan))/4;
				if(mItemsListtop > (400/cItemColums)*(cItemH + cItemVSpan)){
					mItemsListtop = (400/cItemColums)*(cItemH + cItemVSpan);
				}
				break;
			case -1:
				mItemsListtop -= (float)(mItemsListtop % (cItemH+cItemVSpan))/4;
				if(mItemsListtop < 0){
					mItemsListtop = 0;
				}
				break;
			case 0:
				// With no direction, a remainder above 58 jumps straight to the next row in one
				// frame.
				if(mItemsListtop % (cItemH+cItemVSpan) > 58){
					mItemsListtop += (cItemH+cItemVSpan - mItemsListtop % (cItemH+cItemVSpan));
					if(mItemsListtop > (400/cItemColums)*(cItemH + cItemVSpan)){
						mItemsListtop = (400/cItemColums)*(cItemH + cItemVSpan);
					}
				}else{
					mItemsListtop -= (cItemH+cItemVSpan - mItemsListtop % (cItemH+cItemVSpan));
					if(mItemsListtop < 0){
						mItemsListtop = 0;
					}
				}
				break;
			}
		}else{
			// Once the offset sits on a row boundary, the direction is cleared.
			mScrollDir = 0;
		}
		// True only on frames where the offset changed; itemsdraw hides the focus mesh while it is
		// set.
		if(befmem != mItemsListtop){
			mScrolling = true;
		}else{
			mScrolling = false;
		}
	}

	/// <summary>
	/// IIMode grid of four 92-unit cells per row on a 104 by 102 pitch, drawn on the right or, in
	/// left-hand mode, on the left. t is the first drawn row's offset from citeml_top. Whole rows
	/// above -204 are skipped four items at a time, so up to two partly hidden rows are drawn above
	/// the visible ones.
	/// </summary>
	void itemdrawc(){
		// リストスライド位置
		float x = mLeftHandMode ? citeml_left_l : citeml_left_r;
		float y = citeml_top;
		float t = -mItemsListtop;
		int s = 0;
		int m;
		int i = 0;
		while(t < -204){
			t += 102;
			s += 4;
		}
		// i counts the items in rows that start above citeml_top. For mItemsListtop 250, t ends at
		// -148 with s 4; both tests pass, so i is 8 and mItemTopOffset is 12, the item whose row
		// starts 56 below the top.
		if(t < 0){
			i = 4;
		}else{
			i = 0;
		}
		if(t < -102){
			i += 4;
		}
		mItemTopOffset = s+i;
		if(mItemScrollDir == 0){
			for(m=0;m<24;m++){
				if(s+m < 400){
					// A held item is left out of the grid while it is dragged; its cell m, counted
					// from s, is mItemDrugNo plus i.
					if(mItemOnDrugging == false || mItemDrugNo < 0 || (m != mItemDrugNo + i)){
						GUI.DrawTexture(new Rect(x + (m%4) * (92 + 12) , y + t + (m/4) * (92 + 10), 92, 92), items[s+m].Img, ScaleMode.ScaleToFit, true);
					}
				}
			}
			// The focus mesh appears only when the focused item lies in the 20 items (five rows)
			// from mItemTopOffset.
			if(mItemFocusNo >= mItemTopOffset && mItemFocusNo < mItemTopOffset+20){
				if(mItemOnDrugging == false){
					GUI.DrawTexture(new Rect(x + ((mItemFocusNo-mItemTopOffset+i)%4) * (92 + 12) - 4, y + t + ((mItemFocusNo-mItemTopOffset+i)/4) * (92 + 10) - 6, 100, 100), itm_mesh, ScaleMode.ScaleToFit, true);
				}
			}
		}else{
			// During a sort slide the grid is drawn twice, once shifted by p and once by p ∓ 432
			// (two 216-unit widths), so the second copy enters from the opposite side.
			float p = (mItemScrollPos * mItemScrollDir);
			for(m=0;m<24;m++){
				if(s+m < 400){
					if(mItemOnDrugging == false || mItemDrugNo < 0 || (m != mItemDrugNo + i)){
						GUI.DrawTexture(new Rect(x + (m%4) * (92 + 12) + p, y + t + (m/4) * (92 + 10), 92, 92), items[s+m].Img, ScaleMode.ScaleToFit, true);
					}
				}
			}
			if(mItemFocusNo >= mItemTopOffset && mItemFocusNo < mItemTopOffset+20){
				if(mItemOnDrugging == false){
					GUI.DrawTexture(new Rect(x + ((mItemFocusNo-mItemTopOffset+i)%4) * (92 + 12) - 4 + p, y + t + ((mItemFocusNo-mItemTopOffset+i)/4) * (92 + 10) - 6, 100, 100), itm_mesh, ScaleMode.ScaleToFit, true);
				}
			}
			if(p < 0){
				p += 216+216;
			}else{
				p -= 216+216;
			}
			for(m=0;m<24;m++){
				if(s+m < 400){
					if(mItemOnDrugging == false || mItemDrugNo < 0 || (m != mItemDrugNo + i)){
						GUI.DrawTexture(new Rect(x + (m%4) * (92 + 12) + p, y + t + (m/4) * (92 + 10), 92, 92), items[s+m].Img, ScaleMode.ScaleToFit, true);
					}
				}
			}
			if(mItemFocusNo >= mItemTopOffset && mItemFocusNo < mItemTopOffset+20){
				if(mItemOnDrugging == false){
					GUI.DrawTexture(new Rect(x + ((mItemFocusNo-mItemTopOffset+i)%4) * (92 + 12) - 4 + p, y + t + ((mItemFocusNo-mItemTopOffset+i)/4) * (92 + 10) - 6, 100, 100), itm_mesh, ScaleMode.ScaleToFit, true);
				}
			}
		}
	}

	// アイテムリストを更新する
	void itemlistupdatec(){
		// Saved so mScrolling can be set at the end of the flick branch.
		float befmem = mItemsListtop;
		// Three rows of 102. The highest resting offset is 10200 (100 rows) less these three, that
		// is 9894.
		float y = 102*3;
		// Flicks and snapping run only when neither an item nor the list itself is being dragged
		// by finger.
		if(mItemOnDrugging == false && mItemListDrugf == false){
			// Flick処理
			if(mUITouchControl.State == UITouchControl.eTouchState.FLIC_UP && mItemslideover == false){
				// Only flicks that start and stay on the right half of the 960-wide canvas move
				// the list. Past 10200 the list is clamped and marked as overscrolled. Within
				// three rows of the end, no easing direction is kept.
				if(mUITouchControl.StartPosition.x > 480){
					if(mUITouchControl.Position.x > 480){
						mItemsListtop += mUITouchControl.SlideMag;
						if(mItemsListtop > (400/citemcol)*102){
							mItemsListtop = (400/citemcol)*102;
							mItemslideover = true;
							mScrollDir = 0;
						}else if(mItemsListtop > (400/citemcol)*102 - y){
							mScrollDir = 0;
						}else{
							mScrollDir = 1;
						}
					}
				}
			}else if(mUITouchControl.State == UITouchControl.eTouchState.FLIC_DOWN && mItemslideover == false){
				if(mUITouchControl.StartPosition.x > 480){
					if(mUITouchControl.Position.x > 480){
						mItemsListtop -= mUITouchControl.SlideMag;
						// Flicking down can overshoot to -306 at most, where the list is marked as
						// overscrolled. Below 46 the easing direction is forced to 1, so the list
						// settles forward.
						if(mItemsListtop < -y){
							mItemsListtop = -y;
							mScrollDir = 1;
							mItemslideover = true;
						}else if(mItemsListtop < 46){
							mScrollDir = 1;
						}else{
							mScrollDir = -1;
						}
					}
				}
			}else if(mItemsListtop % 102 >= 1){
				// C# % on a negative float is negative, so this branch only handles positive
				// offsets off a 102 boundary. Negative offsets fall through to the spring-back
				// below.
				switch(mScrollDir){
				case 1:
					mItemsListtop += (float)(102 - mItemsListtop % 102)/4;
					if(mItemsListtop > (400/citemcol)*102 - y){
						mScrollDir = 0;
					}
					break;
				case -1:
					mItemsListtop -= (float)(mItemsListtop % 102)/4;
					if(mItemsListtop < 46){
						mScrollDir = 0;
					}
					break;
				case 0:
					// With no direction, the offset snaps at once to the nearer row boundary,
					// split at 46, but only inside the normal range. Outside it, 12.75-unit steps
					// pull it back.
					if(mItemsListtop % 102 > 46){
						if(mItemsListtop < (400/citemcol)*102 - y && mItemsListtop > 0){
							mItemsListtop += (102 - mItemsListtop % 102);
						}
					}else{
						if(mItemsListtop < (400/citemcol)*102 - y && mItemsListtop > 0){
							mItemsListtop -= (mItemsListtop % 102);
						}
					}
					if(mItemsListtop < 0){
						mItemsListtop += 12.75f;
					}
					if(mItemsListtop > (400/citemcol)*102 - y){
						mItemsListtop -= 12.75f;
					}
					break;
				}
			}else if(mItemsListtop < 0){
				// Spring-back from a negative offset at 12.75 per frame, one 102-unit row in eight
				// frames. On reaching 0, the overscroll flag and touch state are cleared so a new
				// flick can start.
				mItemsListtop += 12.75f;
				if(mItemsListtop >= 0){
					mItemsListtop = 0;
					mItemslideover = false;
					mUITouchControl.ResetState();
				}
				mScrollDir = 0;
			}else if(mItemsListtop > (400/citemcol)*102 - y){
				// The same spring-back from past the last resting offset down to 9894.
				mItemsListtop -= 12.75f;
				if(mItemsListtop <= (400/citemcol)*102 - y){
					mItemsListtop = (400/citemcol)*102 - y;
					mItemslideover = false;
					mUITouchControl.ResetState();
				}
				mScrollDir = 0;
			}else{
				mScrollDir = 0;
				// With less than one unit off a boundary and within range, the remainder is
				// dropped. The overscroll flag clears once the touch is back to its default state.
				mItemsListtop -= (mItemsListtop % 102);
				if(mItemslideover && mUITouchControl.State == UITouchControl.eTouchState.DEFAULT){
					mItemslideover = false;
				}
			}
			if(befmem != mItemsListtop){
				mScrolling = true;
			}else{
				mScrolling = false;
			}
		}
		// Dropping a dragged item: the release (touch back at default) is acted on only if it
		// lands in the store box band, y 86 up to 196.
		if(mItemOnDrugging){
			if(mUITouchControl.State == UITouchControl.eTouchState.DEFAULT){
				bool anotherset = false;
				bool anothersame = false;
				if(mUITouchControl.Position.y < cStorebox_y || mUITouchControl.Position.y >= 196){
				}else{
					// anotherset means the dragged item is already in an equip slot. anothersame
					// means some equip slot holds an item of the same kind, which includes the
					// dragged item itself when anotherset is true.
					for(int i=1;i<5;i++){
						if(storebox[i, playerbutton.Number] > 0){
							if(storebox[i, playerbutton.Number] == items[mItemTopOffset+mItemDrugNo].Number){
								anotherset = true;
							}
							if(items[storebox[i, playerbutton.Number]-1].mItemID == items[mItemTopOffset+mItemDrugNo].mItemID){
								anothersame = true;
							}
						}
					}
					// Picks the equip slot whose 92-unit-wide column contains the release x.
					for(int i=1;i<5;i++){
						if(mUITouchControl.Position.x < (citeml_left_r+cStorebox_sx*(i-1)) || mUITouchControl.Position.x >= (citeml_left_r+cStorebox_sx*(i-1)+92)){
						}else{
							// An empty slot takes the item when no same-kind item is equipped. Any
							// copy of it in another slot is cleared first, so it appears once.
							if(storebox[i, playerbutton.Number] == 0){
								if(anothersame == false){
									// 同じアイテムを外す
									for(int j=1;j<5;j++){
										if(storebox[j, playerbutton.Number] == items[mItemTopOffset+mItemDrugNo].Number){
											storebox[j, playerbutton.Number] = 0;
										}
									}
									storebox[i, playerbutton.Number] = items[mItemTopOffset+mItemDrugNo].Number;
								}
							}else{
								// Outside IIMode, an occupied slot is replaced only when the new
								// item differs in number and kind from the slot's item and neither
								// flag is set.
								if(storebox[i, playerbutton.Number] != items[mItemTopOffset+mItemDrugNo].Number && items[storebox[i, playerbutton.Number]-1].mItemID != items[mItemTopOffset+mItemDrugNo].mItemID && anothersame == false && anotherset == false && IIMode == false){
									storebox[i, playerbutton.Number] = items[mItemTopOffset+mItemDrugNo].Number;
								}
							}
							// Outside IIMode, if the item sits in another slot, that slot and the
							// target slot swap contents, so dropping onto an occupied slot moves
							// the item there.
							if(IIMode == false){
								for(int j=1;j<5;j++){
									if(storebox[j, playerbutton.Number] == items[mItemTopOffset+mItemDrugNo].Number){
										storebox[j, playerbutton.Number] = storebox[i, playerbutton.Number];
										storebox[i, playerbutton.Number] = items[mItemTopOffset+mItemDrugNo].Number;
									}
								}
							}else{
								// In IIMode, an occupied slot is overwritten only when the item is
								// not already set and either no same-kind item is equipped or the
								// slot's own item is of that kind.
								if(anotherset == false && storebox[i, playerbutton.Number] > 0){
									if(anothersame == false || items[storebox[i, playerbutton.Number]-1].mItemID == items[mItemTopOffset+mItemDrugNo].mItemID){
										storebox[i, playerbutton.Number] = items[mItemTopOffset+mItemDrugNo].Number;
									}
								}
							}
						}
					}
				}
				// The drag ends on release, wherever the item landed.
				mItemOnDrugging = false;
				mItemDrugNo = -1;
				mUITouchControl.ResetState();
			}else{
				// While held, the floating image follows the touch minus the grab offset.
				mItemMovingPosition.x = mUITouchControl.Position.x - mItemActiveOffset.x;
				mItemMovingPosition.y = mUITouchControl.Position.y - mItemActiveOffset.y;
			}
		}else if(mItemListDrugf){
			// List finger-drag: once the touch leaves the list area, the offset is committed and a
			// snap direction is chosen from the drag's sign. Until then, the offset follows the
			// finger from the saved start.
			if(mUITouchControl.isInSideRect(new Rect(512, 246, 448, 344)) == false){
				mItemListYofs = mUITouchControl.Position.y - mItemListDrugOfs;
				mItemsListtop = mItemsListTopBack - mItemListYofs;
				if(mItemListYofs > 0){
					mScrollDir = -1;
				}else{
					mScrollDir = 1;
				}
				mItemListYofs = 0;
				mItemListDrugOfs = 0;
				mItemListDrugf = false;
				mUITouchControl.ResetState();
				mItemsListTopBack = 0;
			}else{
				mItemListYofs = mUITouchControl.Position.y - mItemListDrugOfs;
				mItemsListtop = mItemsListTopBack - mItemListYofs;
			}
		}else{
			// Hold detection for the top three rows of the grid area (12 cells). Staying on the
			// same cell for cItemOnDrug frames starts an item drag and moves the focus to that
			// item.
			float x = mLeftHandMode ? citeml_left_l : citeml_left_r;

			if(mSetBoxOnDrugging == false){
				for(int i=0;i<12;i+=citemcol){
					for(int j=0;j<citemcol;j++){
						if(mItemDrugNo == (i+j)){
							if(mUITouchControl.isActiveRect(new Rect(x+(92+12)*j, citeml_top+(102*(i/citemcol)), 92, 92))){
								if(mItemStaycount >= cItemOnDrug){
									mItemOnDrugging = true;
									mItemStaycount = 0;
									mItemMovingPosition = new Rect(x+(92+12)*j, citeml_top+(102*(i/citemcol)), 92, 92);
									mItemActiveOffset.x = mUITouchControl.Position.x - mItemMovingPosition.x;
									mItemActiveOffset.y = mUITouchControl.Position.y - mItemMovingPosition.y;
									mItemFocusNo = mItemTopOffset + mItemDrugNo;
									mSelItem = items[mItemFocusNo].Number;
								}else{
									mItemStaycount ++;
								}
							}else{
								// Sliding off the held cell cancels the hold.
								mItemDrugNo = -1;
								mItemStaycount = 0;
							}
						}else{
							if(mUITouchControl.isActiveRect(new Rect(x+(92+12)*j, citeml_top+(102*(i/citemcol)), 92, 92))){
								mItemDrugNo = i + j;
								mItemStaycount = 0;
							}
							// isClickRect true with isActiveRect false is the pattern used
							// throughout for a completed tap on a rectangle. Here it focuses and
							// selects the tapped item without dragging.
							if(mUITouchControl.isClickRect(new Rect(x+(92+12)*j, citeml_top+(102*(i/citemcol)), 92, 92)) && mUITouchControl.isActiveRect(new Rect(x+(92+12)*j, citeml_top+(102*(i/citemcol)), 92, 92)) == false){
								mItemFocusNo = mItemTopOffset + i + j;
								mSelItem = items[mItemFocusNo].Number;
							}
						}
					}
				}
				// Touching the list area without an item drag records the start y once. A list
				// drag then starts as soon as the finger has moved while the touch's slide
				// magnitude is under 1.
				if(mItemOnDrugging == false && mUITouchControl.isActiveRect(new Rect(512, 246, 448, 344)) == true){
					if(mItemListDrugOfs == 0){
						mItemsListTopBack = mItemsListtop;
						mItemListDrugOfs = mUITouchControl.Position.y;
						mItemListYofs = 0;
					}else if(mItemListDrugOfs != mUITouchControl.Position.y && mUITouchControl.SlideMag < 1){
						mItemListDrugf = true;
						mItemListYofs = mUITouchControl.Position.y - mItemListDrugOfs;
					}
				}
			}
		}
	}

	// アイテムリストを描画する
	void itemsdrawH(){
		// Horizontal layout: pages of 12 items (six columns of two) set 876 list units apart.
		float t;
		int s = 0;
		float w;

		// At rest, t is stepped past cItemHOffset by 146 per column, two items each. For
		// mItemsListtop 876, t starts at -836 and ends at 40 with s 12, the first item of page 1.
		t = cItemHOffset - mItemsListtop;
		while(t < -146){
			t += 146;
			s+=2;
		}
		if(mScrolling == false){
			while(t < cItemHOffset){
				t += 146;
				s+=2;
			}
		}
		// While sliding, the offset is rescaled so 876 list units span the 960-unit screen. The
		// current page and the next one are drawn 960 apart.
		if(mScrolling){
			t = mItemsListtop * 960 / 876;
			s = 0;
			while(t > 960){
				t -= 960;
				s += 12;
			}
			t = cItemHOffset - t;
			GUILayout.BeginArea(new Rect(t, 382, w=876, 232));
			GUILayout.BeginHorizontal();
			for(int i=s;i<400;i+=2){
				if(i >= s+12){
					i = 400;
				}else{
					GUILayout.BeginVertical();
					for(int j=0;j<2;j++){
						cItembutton tmpbtn = items[i+j];
						Texture img = tmpbtn.Img;
						GUILayout.Label(img);
						GUILayout.Space(6);
					}
					GUILayout.EndVertical();
					GUILayout.Space(cItemSpanW);
				}
			}
			GUILayout.EndHorizontal();
			GUILayout.EndArea();
			s += 12;
			GUILayout.BeginArea(new Rect(t+(960), 382, w=876, 232));
			GUILayout.BeginHorizontal();
			for(int i=s;i<400;i+=2){
				if(i >= s+12){
					i = 400;
				}else{
					GUILayout.BeginVertical();
					for(int j=0;j<2;j++){
						cItembutton tmpbtn = items[i+j];
						Texture img = tmpbtn.Img;
						GUILayout.Label(img);
						GUILayout.Space(6);
					}
					GUILayout.EndVertical();
					GUILayout.Space(cItemSpanW);
				}
			}
			GUILayout.EndHorizontal();
			GUILayout.EndArea();
		}else{
			GUILayout.BeginArea(new Rect(t, 382, w=876, 232));
			GUILayout.BeginHorizontal();
			for(int i=s;i<400;i+=2){
				if(i >= s+12){
					i = 400;
				}else{
					GUILayout.BeginVertical();
					for(int j=0;j<2;j++){
						cItembutton tmpbtn = items[i+j];
						Texture img = tmpbtn.Img;
						if(GUILayout.Button(img) && mMode == UIMode.UIMODE_NORM){
							mMode = UIMode.UIMODE_ITEMSEL_SLIDEIN;
							mSelItem = tmpbtn.Number;
							mSlideAnimCount = 0;
						}
						GUILayout.Space(6);
					}
					GUILayout.EndVertical();
					GUILayout.Space(cItemSpanW);
				}
			}
			GUILayout.EndHorizontal();
			GUILayout.EndArea();
			// Focus mesh over the touched cell of the 6×2 grid at rest, 146 units apart
			// horizontally and 116 vertically.
			for(int j=0;j<2;j++){
				for(int i=0;i<6;i++){
					if(mUITouchControl.isActiveRect(new Rect(t+146*i, 382+116*j, cItemW, cItemH))){
						GUI.DrawTexture(new Rect(t+146*i, 382+116*j, cItemW, cItemH), itm_mesh, ScaleMode.ScaleToFit, true);
					}
				}
			}
		}
	}

	// アイテムリストを更新する
	void itemlistupdateH(){
		float x = mUITouchControl.SlideMag;
		// Start of the page the offset is in; an offset of 1000, for example, gives 876.
		float s = mItemsListtop - (mItemsListtop % 876);
		// Flick処理
		if(mScrolling){
			// While sliding, the speed is held between 16 and 64 units per frame, with
			// citeml_left_l supplying the 16.
			if(x < citeml_left_l){
				x = citeml_left_l;
			}
			if(x > 64){
				x = 64;
			}
			mItemsListtop += mScrollDir * x;
			// When a step crosses into another page or reaches 0, the offset snaps to a page start
			// and the slide ends. Moving forward from 0 at 40 per step, the offset reaches 880 on
			// the 22nd step, then snaps back to 876.
			if(s != (mItemsListtop - mItemsListtop % 876) || mItemsListtop <= 0){
				if(mScrollDir == 1){
					mItemsListtop -= mItemsListtop % 876;
				}else{
					if(mItemsListtop <= 0){
						mItemsListtop = 0;
					}else{
						// Moving backward, a crossing leaves the offset in the lower page, so
						// adding the remaining distance lands it on the start of the page above.
						mItemsListtop += (876 - mItemsListtop % 876);
					}
				}
				mScrolling = false;
				mScrollDir = 0;
				mUITouchControl.ResetState2();
			}
		}else{
			// A left flick pages forward only while the offset is at most 31 pages; a right flick
			// pages back only from page 1 on. Each takes its first step at once.
			if(mUITouchControl.State == UITouchControl.eTouchState.FLIC_LEFT && mItemsListtop <= (31*876)){
				mScrolling = true;
				mScrollDir = 1;
				mItemsListtop += mScrollDir * x;
			}
			if(mUITouchControl.State == UITouchControl.eTouchState.FLIC_RIGHT && mItemsListtop >= 876){
				mScrolling = true;
				mScrollDir = -1;
				mItemsListtop += mScrollDir * x;
			}
		}
	}
	// ソートリストを描画する
	void sortdraw(){
		Texture[] sorticons = new Texture[]{
			itm_sort_all,
			itm_sort_head,
			itm_sort_top,
			itm_sort_btm,
			itm_sort_over,
			itm_sort_shoe,
			itm_sort_acce,
			itm_sort_food,
			itm_sort_etc,
		};
		// The icon under a held finger is drawn 1.7 times as large. It moves left by 24*0.7 = 16.8
		// and up by 50*0.7 = 35, so it stays centred horizontally and keeps its bottom edge.
		// Otherwise the current sort's icon is drawn at 48 by 50.
		float x = 1.7f;
		if(mSortSelected >= 0 && mSortSelected < 9){
			GUI.DrawTexture(new Rect(sorticonofs[mSortSelected] - (24 * x - 24), sorticonH - (50 * x - 50), (48 * x), (50 * x)), sorticons[mSortSelected],  ScaleMode.ScaleToFit, true);
		}else if(mSortSel >= 0 && mSortSel < 9){
			GUI.Label(new Rect(sorticonofs[mSortSel], sorticonH, 48, 50), sorticons[mSortSel]);
		}
	}
	
	// ソートリストを更新する
	void sortupdate(){
		// Flick処理
		if(mUITouchControl.isClickRect(new Rect(sorticonofs[0], sorticonH, sorticonofs[8] + 48 - sorticonofs[0], 50)) == false){
			// Without a click on the icon strip, no icon is pressed.
			mSortSelected = -1;
		}else if(mUITouchControl.isActiveRect(new Rect(sorticonofs[0], sorticonH, sorticonofs[8] + 48 - sorticonofs[0], 50)) == false){
			// A release after pressing inside the strip requests the last pressed icon as the new
			// sort.
			mSortSelReq = mSortSelected;
			mSortSelected = -1;
			mUITouchControl.ResetState();
		}else{
			// While the finger is down, the icon under it becomes the pressed one.
			for(int i=0;i<9;i++){
				if(mUITouchControl.isActiveRect(new Rect(sorticonofs[i], sorticonH, 48, 50))){
					mSortSelected = i;
					mUITouchControl.ResetState2();
				}
			}
		}
		// A left flick on the right half selects the next sort, wrapping from 8 to 0. A right
		// flick selects the previous one, wrapping from 0 to 8.
		if(mUITouchControl.State == UITouchControl.eTouchState.FLIC_LEFT){
			if(mUITouchControl.StartPosition.x > 480){
				if(mUITouchControl.Position.x > 480){
					mSortSelReq = mSortSel + 1;
					if(mSortSelReq > 8){
						mSortSelReq = 0;
					}
				}
			}
		}
		if(mUITouchControl.State == UITouchControl.eTouchState.FLIC_RIGHT){
			if(mUITouchControl.StartPosition.x > 480){
				if(mUITouchControl.Position.x > 480){
					mSortSelReq = mSortSel - 1;
					if(mSortSelReq < 0){
						mSortSelReq = 8;
					}
				}
			}
		}
	}

	/// <summary>
	/// Draws animated hint arrows over the store box slots for the selected item, using the same
	/// same-kind and already-equipped tests as storeboxcontrol.
	/// </summary>
	void storeboxdraw(){
		// Eight-step bob and grow tables indexed by mStoreAnimcount/2, so one cycle takes 16
		// frames.
		int[] arrowanimoffset = new int[]{0 ,-2, -4, -6, -6, -4, -2, 0};
		float[] arrowanimscale = new float[]{1, 1.1f, 1.2f, 1.3f, 1.3f, 1.2f, 1.1f, 1};
		bool equipood = false;
		bool equipsameood = false;
		// x and y are half the growth of the 26 by 38 arrow, so scaling keeps it centred; at scale
		// 1.3 the arrow moves 3.9 left and 5.7 up.
		float x = 13*arrowanimscale[mStoreAnimcount/2]-13;
		float y = 19*arrowanimscale[mStoreAnimcount/2]-19;
		// Slot 0 gets an arrow only when it is empty and the selected item is of kind IK_food.
		if(storebox[0, playerbutton.Number] == 0 && items[mSelItem-1].mItemID == ItemKind.IK_food){
			GUI.DrawTexture(new Rect(cStorebox_fx+33-x, cStorebox_y+82+arrowanimoffset[mStoreAnimcount/2]-y, 26*arrowanimscale[mStoreAnimcount/2], 38*arrowanimscale[mStoreAnimcount/2]), com_arrow_eq, ScaleMode.ScaleToFit, true);
		}
		// 同じアイテムを2つ着用することはできない
		for(int i=1;i<5;i++){
			// Here equipsameood counts the selection itself as a same-kind item, while equipood
			// means the selection itself is equipped.
			if(storebox[i, playerbutton.Number] > 0){
				if(items[storebox[i, playerbutton.Number]-1].mItemID == items[mSelItem-1].mItemID){
					equipsameood = true;
				}
				if(storebox[i, playerbutton.Number] == items[mSelItem-1].Number){
					equipood = true;
				}
			}
		}
		// With no same-kind item equipped, every empty slot and every slot holding another kind
		// gets an equip arrow.
		if(equipsameood == false){
			for(int i=1;i<5;i++){
				if(storebox[i, playerbutton.Number] == 0){
					GUI.DrawTexture(new Rect(cStorebox_ix+33+cStorebox_sx*(i-1)-x, cStorebox_y+82+arrowanimoffset[mStoreAnimcount/2]-y, 26*arrowanimscale[mStoreAnimcount/2], 38*arrowanimscale[mStoreAnimcount/2]), com_arrow_eq, ScaleMode.ScaleToFit, true);
				}else if(items[storebox[i, playerbutton.Number]-1].mItemID != items[mSelItem-1].mItemID){
					GUI.DrawTexture(new Rect(cStorebox_ix+33+cStorebox_sx*(i-1)-x, cStorebox_y+82+arrowanimoffset[mStoreAnimcount/2]-y, 26*arrowanimscale[mStoreAnimcount/2], 38*arrowanimscale[mStoreAnimcount/2]), com_arrow_eq, ScaleMode.ScaleToFit, true);
				}
			}
		}else{
			// Otherwise, in IIMode, empty slots show the NG mark. A slot of the same kind shows a
			// remove arrow if it holds the selection itself, or an equip arrow if it holds a
			// different item of that kind.
			for(int i=1;i<5;i++){
				if(storebox[i, playerbutton.Number] == 0){
					if(equipood && IIMode == false){
						GUI.DrawTexture(new Rect(cStorebox_ix+33+cStorebox_sx*(i-1)-x, cStorebox_y+82+arrowanimoffset[mStoreAnimcount/2]-y, 26*arrowanimscale[mStoreAnimcount/2], 38*arrowanimscale[mStoreAnimcount/2]), com_arrow_eq, ScaleMode.ScaleToFit, true);
					}
					if(IIMode){
						GUI.Label(new Rect((cStorebox_ix+30)+cStorebox_sx*(i-1), cStorebox_y+82, 32, 32), com_ng);
					}
				}else{
					if(IIMode){
						if(items[storebox[i, playerbutton.Number]-1].mItemID == items[mSelItem-1].mItemID){
							if(storebox[i, playerbutton.Number] == items[mSelItem-1].Number){
								GUI.DrawTexture(new Rect(cStorebox_ix+33+cStorebox_sx*(i-1)-x, cStorebox_y+82+arrowanimoffset[mStoreAnimcount/2]-y, 26*arrowanimscale[mStoreAnimcount/2], 38*arrowanimscale[mStoreAnimcount/2]), com_arrow_rm, ScaleMode.ScaleToFit, true);
							}else{
								GUI.DrawTexture(new Rect(cStorebox_ix+33+cStorebox_sx*(i-1)-x, cStorebox_y+82+arrowanimoffset[mStoreAnimcount/2]-y, 26*arrowanimscale[mStoreAnimcount/2], 38*arrowanimscale[mStoreAnimcount/2]), com_arrow_eq, ScaleMode.ScaleToFit, true);
							}
						}
					}else{
						if(storebox[i, playerbutton.Number] == items[mSelItem-1].Number){
							GUI.DrawTexture(new Rect(cStorebox_ix+33+cStorebox_sx*(i-1)-x, cStorebox_y+82+arrowanimoffset[mStoreAnimcount/2]-y, 26*arrowanimscale[mStoreAnimcount/2], 38*arrowanimscale[mStoreAnimcount/2]), com_arrow_eq, ScaleMode.ScaleToFit, true);
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// Draws the slot 0 item and the four equip slots for the current player, with the focus mesh
	/// on the slot holding mSelItem. The held slot is hidden while dragged and redrawn enlarged at
	/// the drag position.
	/// </summary>
	void storeboxitemdraw(){
		if(storebox[0, playerbutton.Number] != 0){
			GUI.Label(new Rect(cStorebox_fx, cStorebox_y, citem_w, citem_h), items[storebox[0, playerbutton.Number]-1].Img);
		}
		for(int i=1;i<5;i++){
			if(storebox[i, playerbutton.Number] != 0){
				if (mSetBoxDrugNo == i){
					if(!mSetBoxOnDrugging){
						GUI.DrawTexture(new Rect(cStorebox_ix+((i-1)*cStorebox_sx), cStorebox_y, citem_w, citem_h), items[storebox[i, playerbutton.Number]-1].Img,  ScaleMode.ScaleToFit, true);
					}
				}else{
					GUI.Label(new Rect(cStorebox_ix+cStorebox_sx*(i-1), cStorebox_y, citem_w, citem_h), items[storebox[i, playerbutton.Number]-1].Img);
					if(storebox[i, playerbutton.Number] == mSelItem){
						GUI.Label(new Rect(cStorebox_ix+cStorebox_sx*(i-1)-4, cStorebox_y-6, 100, 100), itm_mesh);
					}
				}
			}
		}
		// The dragged copy is 46 units larger and shifted 23 up and left, so it grows evenly
		// around the slot's rectangle.
		if (mSetBoxOnDrugging){
			GUI.DrawTexture(new Rect(mSetBoxMovingPosition.x -23, mSetBoxMovingPosition.y -23, citem_w+46, citem_h+46), items[storebox[mSetBoxDrugNo, playerbutton.Number]-1].Img,  ScaleMode.ScaleToFit, true);
		}
	}
	
	/// <summary>
	/// Applies taps, holds and drags on the store box to storebox. Outside IIMode, most slot
	/// changes also close the dialog by starting the slide-out. In IIMode, taps mostly move the
	/// selection to the tapped slot's item instead.
	/// </summary>
	void storeboxcontrol(){
		bool equipsameood = false;
		bool equipood = false;
		// Equip rules apply while the item dialog is open, or in normal mode when IIMode is on.
		if(mMode == UIMode.UIMODE_ITEMSEL || (IIMode && mMode == UIMode.UIMODE_NORM)){
			// ポーチボタン
			if(storebox[0, playerbutton.Number] == 0){
				// Slot 0 accepts only an item of kind IK_food, outside IIMode, on a completed tap.
				if(items[mSelItem-1].mItemID == ItemKind.IK_food && IIMode == false && mUITouchControl.isClickRect(new Rect(cStorebox_fx, cStorebox_y, citem_w, citem_h)) == true && mUITouchControl.isActiveRect(new Rect(cStorebox_fx, cStorebox_y, citem_w, citem_h)) == false){
					storebox[0, playerbutton.Number] = items[mSelItem-1].Number;
					mUITouchControl.ResetState();
					mMode = UIMode.UIMODE_ITEMSEL_SLIDEOUT;
					mSlideAnimCount = 0;
				}
			}else{
				// Tapping slot 0 when it already holds the selection empties it.
				if(storebox[0, playerbutton.Number] == items[mSelItem-1].Number){
					// 消去する場合は表示中であること
					if(IIMode == false && mUITouchControl.isClickRect(new Rect(cStorebox_fx, cStorebox_y, citem_w, citem_h)) == true && mUITouchControl.isActiveRect(new Rect(cStorebox_fx, cStorebox_y, citem_w, citem_h)) == false){
						storebox[0, playerbutton.Number] = 0;
						mUITouchControl.ResetState();
						mMode = UIMode.UIMODE_ITEMSEL_SLIDEOUT;
						mSlideAnimCount = 0;
					}
				}else if(IIMode == true && mUITouchControl.isClickRect(new Rect(cStorebox_fx, cStorebox_y, citem_w, citem_h)) == true && mUITouchControl.isActiveRect(new Rect(cStorebox_fx, cStorebox_y, citem_w, citem_h)) == false){
					// In IIMode, tapping slot 0 selects and focuses its item instead.
					mSelItem = storebox[0, playerbutton.Number];
					mItemFocusNo = mSelItem - 1;
					mUITouchControl.ResetState();
				}
			}
			// プレイヤーが装着しているアイテム数から同じアイテムを装着しているかを判定する（ストアボックス）
			for(int i=1;i<5;i++){
				// Unlike in storeboxdraw, equipsameood here excludes the selection itself: it
				// means a different item of the same kind is equipped.
				if(storebox[i, playerbutton.Number] > 0){
					if(storebox[i, playerbutton.Number] == items[mSelItem-1].Number){
						equipood = true;
					}else if(items[storebox[i, playerbutton.Number]-1].mItemID == items[mSelItem-1].mItemID){
						equipsameood = true;
					}
				}
			}
			// 空き部分のタッチをチェック（ストアボックス）
			for(int i=1;i<5;i++){
				if(storebox[i, playerbutton.Number] == 0){
					// A tap on an empty slot equips the selection there, unless another item of
					// its kind is equipped. Any other slot holding the selection is cleared first.
					if(IIMode == false && equipsameood == false && mUITouchControl.isClickRect(new Rect((cStorebox_ix)+cStorebox_sx*(i-1), cStorebox_y, citem_w, citem_h)) == true && mUITouchControl.isActiveRect(new Rect((cStorebox_ix)+cStorebox_sx*(i-1), cStorebox_y, citem_w, citem_h)) == false){
						for(int j=1;j<5;j++){
							if(storebox[j, playerbutton.Number] == items[mSelItem-1].Number){
								storebox[j, playerbutton.Number] = 0;
							}
						}
						storebox[i, playerbutton.Number] = items[mSelItem-1].Number;
						mUITouchControl.ResetState();
						mMode = UIMode.UIMODE_ITEMSEL_SLIDEOUT;
						mSlideAnimCount = 0;
					}
				}else{
					if(storebox[i, playerbutton.Number] == items[mSelItem-1].Number){
						if(IIMode == false && mUITouchControl.isClickRect(new Rect((cStorebox_ix)+cStorebox_sx*(i-1), cStorebox_y, citem_w, citem_h)) == true && mUITouchControl.isActiveRect(new Rect((cStorebox_ix)+cStorebox_sx*(i-1), cStorebox_y, citem_w, citem_h)) == false){
							storebox[i, playerbutton.Number] = 0;
							mUITouchControl.ResetState();
							mMode = UIMode.UIMODE_ITEMSEL_SLIDEOUT;
							mSlideAnimCount = 0;
						}
					}else{
						// Tapping a slot that holds another kind selects that item in IIMode.
						// Otherwise the slot is replaced when neither the selection nor its kind
						// is equipped; when the selection already sits in another slot, the two
						// slots swap.
						if(items[storebox[i, playerbutton.Number]-1].mItemID != items[mSelItem-1].mItemID){
							if(IIMode){
								if(mUITouchControl.isClickRect(new Rect((cStorebox_ix)+cStorebox_sx*(i-1), cStorebox_y, citem_w, citem_h)) == true && mUITouchControl.isActiveRect(new Rect((cStorebox_ix)+cStorebox_sx*(i-1), cStorebox_y, citem_w, citem_h)) == false){
									mSelItem = storebox[i, playerbutton.Number];
									mItemFocusNo = mSelItem - 1;
								}
							}else{
								if(equipsameood == false && equipood == false){
									if(mUITouchControl.isClickRect(new Rect((cStorebox_ix)+cStorebox_sx*(i-1), cStorebox_y, citem_w, citem_h)) == true && mUITouchControl.isActiveRect(new Rect((cStorebox_ix)+cStorebox_sx*(i-1), cStorebox_y, citem_w, citem_h)) == false){
										storebox[i, playerbutton.Number] = items[mSelItem-1].Number;
										mUITouchControl.ResetState();
										mMode = UIMode.UIMODE_ITEMSEL_SLIDEOUT;
										mSlideAnimCount = 0;
									}
								}else{
									if(mUITouchControl.isClickRect(new Rect((cStorebox_ix)+cStorebox_sx*(i-1), cStorebox_y, citem_w, citem_h)) == true && mUITouchControl.isActiveRect(new Rect((cStorebox_ix)+cStorebox_sx*(i-1), cStorebox_y, citem_w, citem_h)) == false){
										for(int j=1;j<5;j++){
											if(storebox[j, playerbutton.Number] == items[mSelItem-1].Number){
												storebox[j, playerbutton.Number] = storebox[i, playerbutton.Number];
												storebox[i, playerbutton.Number] = items[mSelItem-1].Number;
												mUITouchControl.ResetState();
											}
										}
									}
								}
							}
						}
					}
				}
			}
		}
		// In normal mode, outside IIMode, a tap on slot 0 opens the dialog for its item; equip
		// slots can be held and dragged.
		if(mMode == UIMode.UIMODE_NORM){
			// ストアボックスのタッチチェック
			if(storebox[0, playerbutton.Number] != 0 && mUITouchControl.isClickRect(new Rect(cStorebox_fx, cStorebox_y, citem_w, citem_h)) == true && mUITouchControl.isActiveRect(new Rect(cStorebox_fx, cStorebox_y, citem_w, citem_h)) == false){
				if(IIMode){
				}else{
					mMode = UIMode.UIMODE_ITEMSEL_SLIDEIN;
					mSelItem = storebox[0, playerbutton.Number];
					mSlideAnimCount = 0;
				}
				mUITouchControl.ResetState();
			}
			// ストアボックスドラッグチェック
			if (mSetBoxOnDrugging){
				// ドラッグ処理
				if(mUITouchControl.State == UITouchControl.eTouchState.DEFAULT){
					// タッチ終了時の処理
					if(mUITouchControl.Position.y > 246){
						// 削除する
						storebox[mSetBoxDrugNo, playerbutton.Number] = 0;
					}else if(mUITouchControl.Position.y >= cStorebox_y){
						// A release in the slot row, y 86 up to 178, swaps the dragged slot with
						// the one under x, and dropping on itself changes nothing. A release below
						// y 246 empties the slot instead.
						if(mUITouchControl.Position.y < 178){
							for(int i=1;i<5;i++){
								if(mUITouchControl.Position.x >= (cStorebox_ix+cStorebox_sx*(i-1)) && mUITouchControl.Position.x < (cStorebox_ix+cStorebox_sx*(i-1)+citem_w)){
									int tmp = storebox[i, playerbutton.Number];
									storebox[i, playerbutton.Number] = storebox[mSetBoxDrugNo, playerbutton.Number];
									storebox[mSetBoxDrugNo, playerbutton.Number] = tmp;
								}
							}
						}
					}
					// The drag ends on any release, wherever it lands.
					mSetBoxDrugNo = 0;
					mSetBoxOnDrugging = false;
					mUITouchControl.ResetState();
				}else{
					mSetBoxMovingPosition.x = mUITouchControl.Position.x - mSetBoxActiveOffset.x;
					mSetBoxMovingPosition.y = mUITouchControl.Position.y - mSetBoxActiveOffset.y;
				}
			}else if(mItemOnDrugging == false){
				// Holding an occupied slot for cSetBoxOnDrug frames turns into a drag. In IIMode
				// the first touch also selects that slot's item.
				for(int i=1;i<5;i++){
					if(storebox[i, playerbutton.Number] != 0){
						if(i == mSetBoxDrugNo){
							if(mUITouchControl.isActiveRect(new Rect(cStorebox_ix+cStorebox_sx*(i-1), cStorebox_y, citem_w, citem_h))){
								if(mSetBoxStaycount >= cSetBoxOnDrug){
									mSetBoxOnDrugging = true;
									mSetBoxStaycount = 0;
									mSetBoxMovingPosition = new Rect(cStorebox_ix+cStorebox_sx*(i-1), cStorebox_y, citem_w, citem_h);
									mSetBoxActiveOffset.x = mUITouchControl.Position.x - mSetBoxMovingPosition.x;
									mSetBoxActiveOffset.y = mUITouchControl.Position.y - mSetBoxMovingPosition.y;
								}else{
									mSetBoxStaycount ++;
								}
							}else{
								mSetBoxDrugNo = 0;
								mSetBoxStaycount = 0;
							}
						}else{
							if(mUITouchControl.isActiveRect(new Rect(cStorebox_ix+cStorebox_sx*(i-1), cStorebox_y, citem_w, citem_h))){
								mSetBoxDrugNo = i;
								mSetBoxStaycount = 0;
								if(IIMode){
									mSelItem = storebox[i, playerbutton.Number];
									mItemFocusNo = mSelItem - 1;
								}
							}
						}
						// Outside IIMode, a completed tap opens the dialog for the slot's item.
						if(mUITouchControl.isClickRect(new Rect(cStorebox_ix+cStorebox_sx*(i-1), cStorebox_y, citem_w, citem_h)) == true && mUITouchControl.isActiveRect(new Rect(cStorebox_ix+cStorebox_sx*(i-1), cStorebox_y, citem_w, citem_h)) == false){
							if(IIMode){
							}else{
								mMode = UIMode.UIMODE_ITEMSEL_SLIDEIN;
								mSelItem = storebox[i, playerbutton.Number];
								mSlideAnimCount = 0;
							}
							mUITouchControl.ResetState();
						}
					}
				}
			}
		}
	}

	//==============================
	// ゲーム展開処理
	//　Awake時
	//==============================
	void Awake () {
		// Off-state sort button textures, one per sort, in sort-index order.
		Texture[] sorticons = new Texture[]{
			itm_all_off,
			itm_head_off,
			itm_top_off,
			itm_btm_off,
			itm_over_off,
			itm_shoe_off,
			itm_acce_off,
			itm_food_off,
			itm_etc_off,
		};
		Texture[] equipicons = new Texture[]{
			itm_000,
			itm_001,
			itm_002,
			itm_003,
			itm_004,
			itm_005,
			itm_006,
			itm_007,
			itm_008,
			itm_009,
			itm_010,
			itm_011,
			itm_012,
			itm_013,
			itm_014,
			itm_015,
			itm_016,
			itm_017,
		};
		// Kinds for the 18 item textures, three textures for each of six kinds. Both tables are
		// cycled across the 400 items with i % 18.
		ItemKind[] itemid = new ItemKind[]{
			ItemKind.IK_head,ItemKind.IK_head,ItemKind.IK_head,
			ItemKind.IK_upper,ItemKind.IK_upper,ItemKind.IK_upper,
			ItemKind.IK_down,ItemKind.IK_down,ItemKind.IK_down,
			ItemKind.IK_set,ItemKind.IK_set,ItemKind.IK_set,
			ItemKind.IK_leg,ItemKind.IK_leg,ItemKind.IK_leg,
			ItemKind.IK_acce,ItemKind.IK_acce,ItemKind.IK_acce,
		};
		
		// プレイヤー情報ボタン
		playerbutton = new cPlayerbutton(
			player1, player2,
			ButtonKind.BTN_KIND_PLAYER,
			0,
			new Rect(44,78,144,112)
		);
		playerbutton.SetVisible(true);
		mMode = UIMode.UIMODE_NORM;
		// アイテムリスト
		for(int i=0;i<400;i++){
			// Item i gets Number i+1, the value that storebox and mSelItem store. Item 400, for
			// example, uses texture and kind 399 % 18 = 3.
			items[i] = new cItembutton(
				equipicons[i%18], 
				ButtonKind.BTN_KIND_ITEM,
				i+1
			);
			items[i].mItemID = itemid[i%18];
		}
		// ソートリスト
		for(int i=0;i<9;i++){
			sortsels[i] = new cItembutton(sorticons[i], ButtonKind.BTN_KIND_SELECT, i);
		}
		mSortSel = 0;
		mSortSelReq = 0;
		mUITouchControl = new UITouchControl();
		mItemsListtop = 0;
		// ストアボックス内のアイテムリスを０にする
		for(int j=0;j<2;j++){
			for(int i=0;i<5;i++){
				storebox[i, j] = 0;
			}
		}
		mStoreAnimcount = 0;
		mScrolling = false;
		mExitflag = false;
		mScrollDir = 0;
		mItemScrollDir = 0;
		mItemScrollPos = 0;
		mCloseButtonPos = 842;
		mCloseButtonActive = false;
		mSetBoxOnDrugging = false;
		mSetBoxStaycount = 0;
		mSetBoxDrugNo = 0;
		// With IIMode on, Update and OnGUI use the itemlistupdatec and itemdrawc grid unless
		// Global.GUIMoveH is set.
		IIMode = true;
		mLeftHandMode = false;
		mItemOnDrugging = false;
		mItemStaycount = 0;
		mItemDrugNo = -1;
		mItemFocusNo = 0;
		mItemTopOffset = 0;
		// In IIMode the first item (Number 1) starts selected, so the store box hints have a
		// selection to show.
		if(IIMode){
			mSelItem = items[mItemFocusNo].Number;
		}

		mDetailActivePage = 0;
		mDetailAnimDir = 0;
	}
	
	//=============================
	// ゲーム展開処理
	//　Start時
	//===============================
	// Use this for initialization
	void Start () {
		// フェードインを開始させる
		Global.CameraFade.StartFade(new Color(1, 1, 1, 0), floatscale);
		// タッチ操作
		mUITouchControl.Start();
	}

	//===============================
	// ゲーム展開処理
	//　Update時
	//===============================
	void Update () {
		// The touch state must be refreshed before anything below reads it this frame.
		mUITouchControl.Update();
		// List scrolling runs only in normal mode and while no store box slot is dragged.
		// Global.GUIMoveH takes priority over IIMode in choosing the layout.
		if(mMode == UIMode.UIMODE_NORM && mCloseButtonActive == false && mSetBoxOnDrugging == false){
			if(Global.GUIMoveH){
				itemlistupdateH();
			}else if(IIMode){
				itemlistupdatec();
			}else{
				itemlistupdate();
			}
		}
		storeboxcontrol();
		mStoreAnimcount++;
		// Keeps the counter in 0–15 for storeboxdraw's arrow tables.
		mStoreAnimcount = mStoreAnimcount & 15;
		// Flicking down closes the dialog. Touch input stays disabled until OnGUI's slide-out
		// re-enables it.
		if(mMode == UIMode.UIMODE_ITEMSEL && mUITouchControl.State == UITouchControl.eTouchState.FLIC_DOWN){
			mMode = UIMode.UIMODE_ITEMSEL_SLIDEOUT;
			mSlideAnimCount = 0;
			mUITouchControl.enable(false);
		}
		sortupdate();
		// A lower requested sort slides the list with direction 1, a higher one with -1.
		if(mSortSelReq != mSortSel){
			if(mSortSelReq < mSortSel){
				mItemScrollDir = 1;
			}else{
				mItemScrollDir = -1;
			}
			mSortSel = mSortSelReq;
		}
		if(mItemScrollDir != 0){
			// The slide ends on the frame the distance passes 432, after 9 steps of 50, and the
			// position resets to 0.
			mItemScrollPos += 50;
			if(mItemScrollPos > 432){
				mItemScrollDir = 0;
				mItemScrollPos = 0;
			}
		}
		// 戻るボタン
		if(mUITouchControl.isClickRect(new Rect(842, 0, cStorebox_sx, 66)) && mUITouchControl.isActiveRect(new Rect(842, 0, cStorebox_sx, 66)) == false && mExitflag == false){
			// The exit flag lets the fade and level load start only once.
			Global.CameraFade.StartFade(new Color(0, 0, 0, 1), floatscale, FadeOutDelegate);
			mExitflag = true;
		}
		// A shake starts the player swap unless a slot is being dragged.
		if(mSetBoxOnDrugging == false && mUITouchControl.GetShakeState()){
			playerbutton.AnimStart();
		}
		// 詳細ページ切り替え
		if(mDetailAnimDir != 0){
			// After 16 frames the page index moves one step, with wrap-around, and the animation
			// stops.
			mDetailAnimCount++;
			if(mDetailAnimCount >= 16){
				if(mDetailAnimDir == 1){
					mDetailActivePage++;
					if(mDetailActivePage > 2){
						mDetailActivePage = 0;
					}
				}else if(mDetailAnimDir == -1){
					mDetailActivePage--;
					if(mDetailActivePage < 0){
						mDetailActivePage = 2;
					}
				}
				mDetailAnimDir = 0;
				mDetailAnimCount = 0;
			}
		}else{
			// The three 43-wide buttons stand for pages 0, 1 and 2. With three pages, each other
			// page is one step forward or back, so a tap animates in the direction that reaches
			// it. Tapping the page already shown does nothing.
			if(mUITouchControl.isClickRect(new Rect(192, 592, 43, 48)) && mUITouchControl.isActiveRect(new Rect(192, 592, 43, 48)) == false){
				if(mDetailActivePage == 1){
					mDetailAnimDir = -1;
				}else if(mDetailActivePage == 2){
					mDetailAnimDir = 1;
				}
				mUITouchControl.ResetState();
			}
			if(mUITouchControl.isClickRect(new Rect(235, 592, 43, 48)) && mUITouchControl.isActiveRect(new Rect(235, 592, 43, 48)) == false){
				if(mDetailActivePage == 0){
					mDetailAnimDir = 1;
				}else if(mDetailActivePage == 2){
					mDetailAnimDir = -1;
				}
				mUITouchControl.ResetState();
			}
			if(mUITouchControl.isClickRect(new Rect(278, 592, 43, 48)) && mUITouchControl.isActiveRect(new Rect(278, 592, 43, 48)) == false){
				if(mDetailActivePage == 0){
					mDetailAnimDir = -1;
				}else if(mDetailActivePage == 1){
					mDetailAnimDir = 1;
				}
				mUITouchControl.ResetState();
			}
			// Finger drag on the detail panel: the x offset follows the touch. When the touch
			// leaves the panel, a positive offset animates to the previous page and any other
			// value, zero included, to the next.
			if(mDetailDrugf){
				if(mUITouchControl.isActiveRect(new Rect(0, 360, 512, 230))){
					mDetailXofs = mUITouchControl.Position.x - mDetailDrugOfs;
				}else{
					if(mDetailXofs > 0){
						mDetailAnimDir = -1;
					}else{
						mDetailAnimDir = 1;
					}
					mUITouchControl.ResetState();
					mDetailDrugf = false;
				}
			}else if(mUITouchControl.isActiveRect(new Rect(0, 360, 512, 230))){
				// A touch in the panel records its starting x.
				mDetailDrugOfs = mUITouchControl.Position.x;
				mDetailXofs = 0;
				mDetailDrugf = true;
			}
		}
	}
	
	//===============================
	// ゲーム展開処理
	//　OnGUI時
	//===============================
	void OnGUI () {
		// All drawing uses a 960 by 640 virtual canvas scaled to the real screen. itemsScale
		// enlarges by a further 1.7 for the dialog's text.
		float w = Screen.width;
		float h = Screen.height;
		float scale = 1.7f;
		Matrix4x4 defScale = new Matrix4x4();
		Matrix4x4 itemsScale = new Matrix4x4();
		
		defScale = Matrix4x4.TRS(Vector3.zero, Quaternion.identity, new Vector3(w/960, h/640, 1));
		itemsScale = Matrix4x4.TRS(Vector3.zero, Quaternion.identity, new Vector3(w/(960/scale), h/(640/scale), 1));
		
		// スキン設定
		GUI.matrix = defScale;
		GUI.skin = CustomSkin;
		// The list is hidden only while the dialog is fully open.
		if (mMode != UIMode.UIMODE_ITEMSEL) {
			GUI.Label(new Rect(mLeftHandMode?0:512, 246, 448, 344), itm_base_b);
			if(Global.GUIMoveH){
				itemsdrawH();
			}else if(IIMode){
				itemdrawc();
			}else{
				itemsdraw();
			}
		}
		// The plate texture follows the current player.
		GUI.Label(new Rect(0, 68, 960, 178), playerbutton.Number == 0?itm_plate_neku:itm_plate_shiki);

		GUI.Label(new Rect(0, 0, 960, 640), mLeftHandMode?itm_base_fl:itm_base_f);
		Texture[] details = new Texture[]{
			itm_win_detail_00,
			itm_win_detail_01,
			itm_win_detail_02
		};
		Texture[] pages = new Texture[]{
			itm_win_detail_p00,
			itm_win_detail_p01,
			itm_win_detail_p02
		};
		// While dragging, the neighbouring page is drawn beside the current one: the previous page
		// on the left for a positive offset, the next page on the right for a negative one.
		if(mDetailAnimDir == 0){
			if(mDetailDrugf){
				if(mDetailXofs >= 0){
					int p = mDetailActivePage-1;
					if(p < 0){
						p = 2;
					}
					GUI.Label(new Rect(-512+mDetailXofs, 360, 512, 230), details[p]);
					GUI.DrawTexture(new Rect(mDetailXofs, 360, 512-mDetailXofs, 230), details[mDetailActivePage], ScaleMode.ScaleAndCrop);
				}else{
					int p = mDetailActivePage+1;
					if(p > 2){
						p = 0;
					}
					GUI.Label(new Rect(mDetailXofs, 360, 512, 230), details[mDetailActivePage]);
					GUI.DrawTexture(new Rect(512+mDetailXofs, 360, -mDetailXofs, 230), details[p], ScaleMode.ScaleAndCrop);
				}
			}else{
				GUI.Label(new Rect(0, 360, 512, 230), details[mDetailActivePage]);
			}
		}else{
			float ofs,speed;
			// During the page animation, ofs is the distance left after the drag and speed covers
			// it over 16 frames. With no drag, ofs is 512 and each frame moves 32.
			ofs = (mDetailXofs < 0)?512+mDetailXofs:512-mDetailXofs;
			speed = mDetailAnimCount * ofs/16;
			if(mDetailAnimDir == 1){
				int p = mDetailActivePage+1;
				if(p > 2){
					p = 0;
				}
				GUI.Label(new Rect(mDetailXofs - speed, 360, 512, 230), details[mDetailActivePage]);
				GUI.DrawTexture(new Rect(512+mDetailXofs - speed, 360, 512-ofs+speed, 230), details[p], ScaleMode.ScaleAndCrop);
			}else if(mDetailAnimDir == -1){
				int p = mDetailActivePage-1;
				if(p < 0){
					p = 2;
				}
				GUI.Label(new Rect(-512+mDetailXofs + speed, 360, 512, 230), details[p]);
				GUI.DrawTexture(new Rect(mDetailXofs + speed, 360, 512-mDetailXofs - speed, 230), details[mDetailActivePage], ScaleMode.ScaleAndCrop);
			}
		}
		// Page indicator for the active page, laid across the three page buttons.
		GUI.Label(new Rect(192, 593, 128, 48), pages[mDetailActivePage]);
		
		// Back button highlight. Its rectangle x is cStorebox_fx + 558 = 842, the same as
		// mCloseButtonPos set in Awake.
		if(mUITouchControl.isActiveRect(new Rect(cStorebox_fx+558, 0, cStorebox_sx, 66))){
			GUI.Label(new Rect(mCloseButtonPos, 0, cStorebox_sx, 66), com_back_on);
		}else{
			GUI.Label(new Rect(mCloseButtonPos, 0, cStorebox_sx, 66), com_back_off);
		}
		playerbutton.AnimUpdate();
		storeboxitemdraw();
		// Hint arrows are drawn only in IIMode, in normal mode and with an item selected, since
		// storeboxdraw reads items[mSelItem-1].
		if(IIMode && mMode == UIMode.UIMODE_NORM && mSelItem > 0){
			storeboxdraw();
		}
		switch(mMode){
		case UIMode.UIMODE_ITEMSEL:
			
			// ダイアログ表示
			string selNoTxt = mSelItem.ToString();
			// Set when an equip slot already holds an item of the selection's kind, which blocks
			// equipping.
			bool btnactive = false;
			GUI.Label(new Rect(0, 240, 960, 400), itm_win);
			GUI.Label(new Rect(17, 252, cItemW, cItemH), items[mSelItem-1].Img);
			GUI.Label(new Rect(152, 282, 160, 70), com_brand_00);
			// Text is drawn under the 1.7 scale, so its positions are divided by scale to land at
			// the intended canvas coordinates.
			GUI.matrix = itemsScale;
			GUI.Label(new Rect(460f/scale, 258f/scale, 132, citem_sw), "ピュアハートペンダント");
			GUI.Label(new Rect(784f/scale, 258f/scale, 36, citem_sw), selNoTxt);
			GUI.matrix = defScale;

			// Close starts the slide-out. Only the highlighted variant also resets the touch
			// state.
			if(mUITouchControl.isActiveRect(new Rect(863, 261, 90, 90))){
				if(GUI.Button(new Rect(863, 261, 90, 90), com_close_on)){
					mMode = UIMode.UIMODE_ITEMSEL_SLIDEOUT;
					mUITouchControl.ResetState();
					mSlideAnimCount = 0;
				}
			}else if(GUI.Button(new Rect(863, 261, 90, 90), com_close_off)){
				mMode = UIMode.UIMODE_ITEMSEL_SLIDEOUT;
				mSlideAnimCount = 0;
			}
			if(mUITouchControl.isActiveRect(new Rect(2, 546, 120, 94))){
				if(GUI.Button(new Rect(2, 546, 120, 94), com_arrow_left_on)){
					mSelItem -= 1;
				}
			}else if(GUI.Button(new Rect(2, 546, 120, 94), com_arrow_left_off)){
				mSelItem -= 1;
			}
			// The arrows step the selection through all 400 items with wrap-around: 0 becomes 400
			// and 401 becomes 1.
			if(mSelItem <= 0){
				mSelItem = 400;
			}
			if(mUITouchControl.isActiveRect(new Rect(960-120-2, 546, 120, 94))){
				if(GUI.Button(new Rect(960-120-2, 546, 120, 94), com_arrow_right_on)){
					mSelItem += 1;
				}
			}else if(GUI.Button(new Rect(960-120-2, 546, 120, 94), com_arrow_right_off)){
				mSelItem += 1;
			}
			if(mSelItem >= 401){
				mSelItem = 1;
			}
			// ストアボックステスト
			// 同じアイテムを2つ着用することはできない
			int l = 1;
			// l stops at the first equip slot holding the selection, or at 5 when none does. That
			// choice decides between the remove and equip buttons.
			for(;l<5;l++){
				if(storebox[l, playerbutton.Number] == items[mSelItem-1].Number){
					break;
				}
			}
			if(l < 5){
				if(mUITouchControl.isActiveRect(new Rect(372, 540, citem_w+142, 100))){
					if(GUI.Button(new Rect(372, 540, citem_w+142, 100), itm_rm_on)){
						int k=1;
						for(;k<5;k++){
							if(storebox[k, playerbutton.Number] == items[mSelItem-1].Number){
								break;
							}
						}
						if(k < 5){
							storebox[k, playerbutton.Number] = 0;
							mMode = UIMode.UIMODE_ITEMSEL_SLIDEOUT;
							mSlideAnimCount = 0;
						}
					}
				}else if(GUI.Button(new Rect(372, 540, citem_w+142, 100), itm_rm_off)){
					int k=1;
					for(;k<5;k++){
						if(storebox[k, playerbutton.Number] == items[mSelItem-1].Number){
							break;
						}
					}
					if(k < 5){
						storebox[k, playerbutton.Number] = 0;
						mMode = UIMode.UIMODE_ITEMSEL_SLIDEOUT;
						mSlideAnimCount = 0;
					}
				}
			}else{
				if(mUITouchControl.isActiveRect(new Rect(372, 540, citem_w+142, 100))){
					if(GUI.Button(new Rect(372, 540, citem_w+142, 100), com_eq_on)){
						// Equip puts the selection in the first empty slot unless its kind is
						// already equipped. With all four slots full, nothing changes.
						for(int i=1;i<5;i++){
							if(storebox[i, playerbutton.Number] > 0 && items[storebox[i, playerbutton.Number]-1].mItemID == items[mSelItem-1].mItemID){
								btnactive = true;
							}
						}
						if(btnactive == false){
							int k=1;
							for(;k<5;k++){
								if(storebox[k, playerbutton.Number] == 0){
									break;
								}
							}
							if(k < 5){
								storebox[k, playerbutton.Number] = items[mSelItem-1].Number;
								mMode = UIMode.UIMODE_ITEMSEL_SLIDEOUT;
								mSlideAnimCount = 0;
							}
						}
					}
				}else if(GUI.Button(new Rect(372, 540, citem_w+142, 100), com_eq_off)){
					for(int i=1;i<5;i++){
						if(storebox[i, playerbutton.Number] > 0 && items[storebox[i, playerbutton.Number] -1].mItemID == items[mSelItem-1].mItemID){
							btnactive = true;
						}
					}
					if(btnactive == false){
						int k=1;
						for(;k<5;k++){
							if(storebox[k, playerbutton.Number] == 0){
								break;
							}
						}
						if(k < 5){
							storebox[k, playerbutton.Number] = items[mSelItem-1].Number;
							mMode = UIMode.UIMODE_ITEMSEL_SLIDEOUT;
							mSlideAnimCount = 0;
						}
					}
				}
			}
			break;
		case UIMode.UIMODE_ITEMSEL_SLIDEIN:
			// Slide-in: the window rises 25 per frame from y 640 and becomes the open dialog after
			// 16 frames, when it reaches 240.
			GUI.Label(new Rect(0, 640-mSlideAnimCount, 960, 400), itm_win);
			mSlideAnimCount += 25;
			if(mSlideAnimCount >= 400){
				mMode = UIMode.UIMODE_ITEMSEL;
				mSlideAnimCount = 0;
			}
			break;
		// Slide-out moves the window back down over 16 frames, re-enabling touch on each frame,
		// then returns to normal mode.
		case UIMode.UIMODE_ITEMSEL_SLIDEOUT:
			GUI.Label(new Rect(0, 240+mSlideAnimCount, 960, 400), itm_win);
			mSlideAnimCount += 25;
			if(mSlideAnimCount >= 400){
				mMode = UIMode.UIMODE_NORM;
				mSlideAnimCount = 0;
			}
			mUITouchControl.enable(true);
			break;
		default:
			break;
		}
		// The sort icon and the dragged list item are drawn last so they sit over everything else.
		sortdraw();
		if(mItemOnDrugging && mItemDrugNo != -1){
			// ドラッグ中
			GUI.DrawTexture(new Rect(mItemMovingPosition.x - 23, mItemMovingPosition.y - 23, citem_w+46, citem_h+46), items[mItemTopOffset+mItemDrugNo].Img,  ScaleMode.ScaleToFit, true);
		}
	}
}
