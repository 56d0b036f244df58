/*
 * Runs a shop screen as a per-frame state machine: SubSeq picks one handler from the table in
 * SubSeq_Exec, and handlers move to another state through SeqSub_Chg. On entry the idle timer is
 * set, the shop cast's voice plays and is waited for (or timed out), the ability-open check runs,
 * and control settles in S_SeqMain_00. That handler reads the single shared UITouchControl each
 * frame. From it, an item can be selected by tap or picked up by long press and dropped on the
 * cart area, or the two-row item list can be scrolled by drag and flick, with rubber-band
 * overshoot and snapping to columns. Money, flags, slot and list indexes, and cast data are shared
 * through Sh_Work; scroll state lives in this class's own fields.
 */
using UnityEngine;

public partial class UIShopLayout : MonoBehaviour
{
	/// <summary>
	/// Counts the entries of ShopItemData.ShopData in groups of four; integer division drops any
	/// remainder.
	/// </summary>
	public static int SHOP_ITEMDATA_MAX = ShopItemData.ShopData.Length/4;
	
	// values
	private const float enofsy              = 2.0f;
	private const float jpofsy              = 0.0f;

	// position
	private const float base_distance		= 20.0f;
	private const float maskeditem_distance	= 19.0f;
	private const float frame_distance		= 18.0f;
	private const float item_distance		= 17.0f;
	private const float mainframe_distance	= 16.0f;
	private const float onframe_distance	= 15.0f;
	private const float floating_distance	= 14.0f;
	
	// define
	private const int QUEST_NEED_ITEM_MAX	=   3;
	private const int SELPOS_MAX			=  42;
	private const int	PSTPOS_MAX			=  14;
	private const int	ABLOPEN_ITEMMAX  	=  30;
	private const int SHOPCAST_FSGPER_MAX	=1000;
	private const int SHOPCAST_LVUPMAX		=  9;
	private const int	SHOPCAST_MESLV_1		=  0;
	private const int	SHOPCAST_MESLV_2		=  1;
	private const int	SHOPCAST_MESLV_3		=  2;
	private const int SHOP_OPENABILITY_1	=980;
	
	private const int	QUEST_ID_START		=800;
	public	const int	EQUIP_MAX				=280;
	public	const int	FOOD_MAX				= 42;
	public	const int	TRESURE_MAX				=150;
	public	const int	ITEM_MAX				=472;	// equip + food + tresure
	public	const int	BADGE_MAX				=304;
	public	const int	SALE_STK_INFINITY		=  1;
	public	const int	QUEST_NONE				=65535;
	public	const int	LST_WIDTH				=  2;
	public	const int	SBAR_MIN_ID				=  0;
	public	const int	EQUIP_ID_START		=304;

	/// <summary>
	/// Bits of Sh_Work.flg. FLG_DRAG_START marks an item held under the finger: it is set on a long
	/// press and cleared on release in S_SeqMain_00.
	/// </summary>
	public const ushort		FLG_DRAG_START		=0x0001;
	public const ushort		FLG_DROP_ENABLE	    =0x0002;
	public const ushort		FLG_CARTIN_AUTO	    =0x0004;
	public const ushort		FLG_ITEM_BUY	    =0x0008;
	public const ushort		FLG_BAR_DRAG1	    =0x0010;
	public const ushort		FLG_BAR_DRAG2	    =0x0020;
	public const ushort		FLG_TEXT_UPDATE	    =0x0040;
	public const ushort 	FLG_SEQ_END		    =0x1000;

	// detail anim
	public const int SHOPCAST_ANIM_0		=0;
	public const int SHOPCAST_ANIM_1		=1;
	// Achievement Badge type
	public const int	ITEMGET_NOTBADGE		= 0;
	public const int	ITEMGET_STKBADGE		= 1;
	public const int	ITEMGET_MSTBADGE		= 2;
	/// <summary>
	/// Each _OLD value is the matching badge type above plus 4096, which is bit 0x1000.
	/// </summary>
	public const int	ITEMGET_NOTBADGE_OLD	=4096;
	public const int	ITEMGET_STKBADGE_OLD	=4097;
	public const int	ITEMGET_MSTBADGE_OLD	=4098;
	
	// Item Old or New
	public const int	ITEMGET_OLD				=0;
	public const int	ITEMGET_NEW				=1;
	
	// Badge num
	public const int	DECKBADGE_MAX			=  4;
	public const int	SETBADGE_MAX			=  6;		// DECK + MASTER
	public const int	STKBADGE_MAX			=256;
	public const int	MSTBADGE_MAX			=304;
	public const int	BADGE_NUM_MAX			= 99;
	public const int	ITEM_NUM_MAX			= 9;
	
	// sequence wait time 
	public const int	SHOPCAST_IDLE_WAIT		=5*60;
	public const int	SHOPCAST_MESS_WAIT		=10;
	public const int	SHOPCAST_OUT_WAIT		=0;
	public const int	MENUWINDOW_CLOSE_WAIT	=0;
	
	// anim index
	const int ANIM_BadgeShadow = 36;
	const int ANIM_ItemShadow = 37;
	const int ANIM_PlateShadow = 38;
	
	private const string DTLpname   ="Prefabs/UI/UI_Shop/ShopDetailPlate";
	private const string DTLpnameE  ="Prefabs/UI/UI_Shop/ShopDetailPlateE";

	// cart
	private const int			cartposx=824;
	/// <summary>
	/// Drop area for a dragged item. A release counts as a cart drop when x is in [824, 952) and y
	/// is in [222, 410).
	/// </summary>
	private const int			cartposy=222;
	private const int			cart_w=128;
	private const int			cart_h=188;

	private string[]	castprefab  = {	"Prefabs/Event/EVE_SPC01",
										"Prefabs/Event/EVE_SPC02",
										"Prefabs/Event/EVE_SPC03",
										"Prefabs/Event/EVE_SPC04",
										"Prefabs/Event/EVE_SPC05",
										"Prefabs/Event/EVE_SPC06",
										"Prefabs/Event/EVE_SPC07",
										"Prefabs/Event/EVE_SPC08",
										"Prefabs/Event/EVE_SPC09",
										"Prefabs/Event/EVE_SPC10",
										"Prefabs/Event/EVE_SPC11",
										"Prefabs/Event/EVE_SPC12",
										"Prefabs/Event/EVE_SPC13",
										"Prefabs/Event/EVE_SPC14",
										"Prefabs/Event/EVE_SPC15",
										"Prefabs/Event/EVE_SPC16",
										"Prefabs/Event/EVE_SPC17",
										"Prefabs/Event/EVE_SPC18",
										"Prefabs/Event/EVE_SPC19",
										"Prefabs/Event/EVE_SPC20",
										"Prefabs/Event/EVE_SPC21",
										"Prefabs/Event/EVE_SPC22",
										"Prefabs/Event/EVE_SPC23",
										"Prefabs/Event/EVE_SPC24",
										"Prefabs/Event/EVE_SPC25",
										"Prefabs/Event/EVE_SPC26",
										"Prefabs/Event/EVE_SPC27",
										"Prefabs/Event/EVE_SPC28",
										"Prefabs/Event/EVE_SPC29",
										"Prefabs/Event/EVE_SPC30",
										"Prefabs/Event/EVE_SPC31",
										"Prefabs/Event/EVE_SPC32",			};
	private string[]	shopbgprefab= { "Prefabs/UI/UI_Shop/ShopBG/ShopBG00",
										"Prefabs/UI/UI_Shop/ShopBG/ShopBG01",
										"Prefabs/UI/UI_Shop/ShopBG/ShopBG02",
										"Prefabs/UI/UI_Shop/ShopBG/ShopBG03",
										"Prefabs/UI/UI_Shop/ShopBG/ShopBG04",
										"Prefabs/UI/UI_Shop/ShopBG/ShopBG05",
										"Prefabs/UI/UI_Shop/ShopBG/ShopBG06",
										"Prefabs/UI/UI_Shop/ShopBG/ShopBG07",
										"Prefabs/UI/UI_Shop/ShopBG/ShopBG08",
										"Prefabs/UI/UI_Shop/ShopBG/ShopBG09",
										"Prefabs/UI/UI_Shop/ShopBG/ShopBG10",
										"Prefabs/UI/UI_Shop/ShopBG/ShopBG11",
										"Prefabs/UI/UI_Shop/ShopBG/ShopBG12",
										"Prefabs/UI/UI_Shop/ShopBG/ShopBG13"};
	
	private bool		mMainFlg;
	private bool		mExitFlg;
    private bool		mIsMessageWin;
	private bool        mOnAnimation;
	private bool		isJP;
	private static float langtextofsy;

	/// <summary>
	/// Declaration order is the index into seqtbl in SubSeq_Exec, so any new state needs its
	/// handler at the same position there.
	/// </summary>
	private enum SeqID
	{
		FadeIn,
		Main_00,
		Main_10, 	// CharVoice Check
		Main_11, 	// CharVoice wait
		Main_12,	// Search ability
		Main_13,
	 	Main_14,
		Main_15,	
		Main_20,
		Main_21,
		Main_22,
		Main_23,
		Main_30,
		Main_31,
		Main_40,
		Main_41,
		Main_50,
		Main_51,
		Main_52,
		Main_60,
	 	Main_61,
		FadeOut,
	};
	/// <summary>
	/// Current sub-state. It is read once per SubSeq_Exec call.
	/// </summary>
	private SeqID	SubSeq;
	
	private PackedSprite			shop_base_f_spr;
	private PackedSprite			shp_exit_spr;
	private PackedSprite[]			item_spr = new PackedSprite[14];
	private PackedSprite[]			badge_spr = new PackedSprite[14];
	private PackedSprite[]			priceplate_spr = new PackedSprite[14];
	private PackedSprite			detail_item_spr;
	private PackedSprite			detail_badge_spr;
	private PackedSprite[]			detailwindow_spr = new PackedSprite[2];
	private PackedSprite[]			fsgbar_spr = new PackedSprite[2];
	private PackedSprite			shop_icon_spr;
	private PackedSprite			regi_item_spr;
	private PackedSprite			regi_badge_spr;
	private PackedSprite[]			ablicon_spr = new PackedSprite[14];
	private PackedSprite			cartbtn_spr;
	private PackedSprite			drag_item_spr;
	private PackedSprite			drag_badge_spr;
	private PackedSprite[]			CursorSpr = new PackedSprite[4];
	private PackedSprite[]			shadow_spr = new PackedSprite[14];
	private PackedSprite[]			plateshadow_spr = new PackedSprite[14];
	private PackedSprite			itemplate_spr;
	private PackedSprite			detailplate_spr;
	private PackedSprite			shopbg_spr;
	private PackedSprite			brandicon_spr;
	private PackedSprite[]			braveicon_spr = new PackedSprite[4];
	private	PackedSprite			cast_spr;
	private	PackedSprite			blackscreen_spr;
	private	PackedSprite			errwin_spr;
	private	PackedSprite			regi_yes_spr;
	private	PackedSprite			regi_no_spr;
	private PackedSprite			detail_ind_spr;
	private PackedSprite			detail_left_spr;
	private PackedSprite			detail_right_spr;
	private PackedSprite			lefttouch_spr;
	private PackedSprite			righttouch_spr;
	private PackedSprite			scrtop_spr;
	private PackedSprite			scrbar_spr;
	private PackedSprite			scrbtm_spr;
	private PackedSprite			regi_spr;
	private PackedSprite			regi_flash_spr;
	private	bool					regiflashenable;
	
	public SpriteText				textbase;
	public SpriteText				textbaseE;
	private SpriteText				shopNametext;
	private SpriteText				shopTypeText;
	private SpriteText				shopCastText;
	private SpriteText				moneytext;
	private SpriteText				castcommenttext;
	private SpriteText				fsgpersenttext;
	private SpriteText				castleveltext;
	private SpriteText				castabltext;
	private SpriteText				detailownnumtext;
	private SpriteText				detailpricetext;
	private SpriteText				detailnametext;
	private SpriteText[]			pricetagtext = new SpriteText[14];
	private SpriteText[]			detailtext = new SpriteText[24];
	private SpriteText[]			meswintext = new SpriteText[3];
	
	// touch
	private UITouchControl mUITouch = new UITouchControl();

	// config
	private int[]					mbsxofs={136,280,424,192,360,192,360};
	private int[]					mbsxofse={144,288,456,288,456,288,456};
	private int[]					mbsyofs={0,0,0,30,30,60,60};
	private int[]					mbsyofse={0,0,0,52,52,78,78};

	// common
	private float							seqWait=0.0f;
	private ushort							repCnt;
	private PlayerParam						param = PlayerParam.GetPlayerParam;
	private SHWORK							Sh_Work = new SHWORK();


	private ushort[,] detailwindowanim={
		{ 1, 6, 7, 4, 5 },
		{ 0, 2, 3, 5, 0 },
		{ 2, 8, 5, 0, 0 },
		{ 2, 5, 0, 0, 0 },
	};
	private ushort[] detailwindownum = { 4, 3, 2, 1 };
	
	// standard item
	private int[]					itemx  = {406,514,622,730,838,946,1054};
	private int[]					itemy  = {406,508};
	
	// dragging
	private UnityEngine.Vector2		ItemListTouchPos = new UnityEngine.Vector2(0.0f,0.0f);
	private float					mTextAreaWidth=480.0f;
	private float					textsize=48.0f;
	/// <summary>
	/// Long-press thresholds in 60 Hz frame units, as ItemDragCount grows by 60*deltaTime. At 8, a
	/// hold lasts about 0.133 s; the lower value 6 is used when Global.IsGetLowFPSTarget() is true.
	/// </summary>
	private const float 			cItemDragCount=8.0f;
	private const float 			cItemDragCount4=6.0f;
	private float					ItemDragCount;
	/// <summary>
	/// Slot number (2 to 9) of the item currently pressed, or -1 when no slot is held.
	/// </summary>
	private int						mItemDragNo=-1;
	
	// item list moving
	private bool	isItemListDragging;
	/// <summary>
	/// mItemListTop is the list scroll in pixels, where 0 shows the first column. mItemListDragOfs
	/// is the finger x at which a list drag was anchored, and 0 means no anchor. mItemListTopBack
	/// is the scroll value saved at that anchor, so a drag gives top = TopBack - (finger x -
	/// anchor).
	/// </summary>
	private float	mItemListXOfs;
	private float	mItemListDragOfs;
	private float	mItemListTop;
	private float	mItemListTopBack;
	private bool	flickseenable=true;
	/// <summary>
	/// 1 scrolls forward, -1 scrolls back and 0 is idle. The column-snap code uses it to choose
	/// which way to settle.
	/// </summary>
	private int		mScrollDir;
	private bool	mItemslideover;
	private bool	drugreleaseflg;
	private bool	isflicked;
	
	// config
	private ushort	detaillasttype=65535;
	private float 	scrollbar_time=0.1f;
	private float	scrollbar_alpha;
	private float	scrollbar_dest;
	private float[]	fadeback={0.125f,0.250f,0.375f,0.500f,0.625f,0.750f,0.875f,64.000f};
	private float[]	faderev={0.875f,0.750f,0.625f,0.500f,0.375f,0.250f,0.125f,0.000f};
	
	private float	mBasewidth;
	private float	mBaseheight;
	private	float	mBaseScaleW;
	private	float	mBaseScaleH;
	private	float	mItemBaseScaleW;
	private	float	mItemBaseScaleH;
	private	float	mBaseOffsetY;
	private float	mYtouchscale;
	private	float			messagewindowanimcount;
	
	// detail
	private int			mDetailAnimDir;
	private float		mDetailXofs;
	private bool		mDetailDrugf;
	private float		mDetailDrugOfs;
	private int			detailtotalpage;
	
	// anim
	private float		touchiconanimcount;
	private float		cursoranimcount;
	private float		animcount;
	
	private float		itemlisttopold;
	private const int	bsize=24;
	private const int	hsize=30;
	
	// common
	private float	voicetimeoutcount;
	/// <summary>
	/// Grid constants for the touch rectangles: 96x96 cells whose origins step 108 across and 102
	/// down from (406, 406).
	/// </summary>
	private const int			itemxtop=406;
	private const int			xbaund=108;
	private const int			xcol=6;
	private const int			itemytop=406;
	private const int			ybaund=102;
	private const int			ycol=2;
	private const int			bdgofsx=12;
	private const int			bdgofsy=12;
	private const int			itemofsx=8;
	private const int			itemofsy=8;
	private const int			item_h=96;
	private const int			item_w=96;
	private const int			questofs0=-16;
	private const int			questofs1=244;
	private const int			questofs2=312;
	
	// work
	private bool				detaillastisQuest;
	
	// define
	private const float VOICE_TIMEOUT=5.0f;

	// sequence control
	private void SeqSub_Chg(SeqID iSeq)
	{
		// Only records the new state; its handler runs on the next SubSeq_Exec call.
		SubSeq = iSeq;
	}

	private void SubSeq_Exec()
	{
		// Entries must stay in the same order as SeqID, because the enum value is used directly as
		// the index.
		subseq[] seqtbl = {
			S_SeqFadeIn,
			S_SeqMain_00,
			S_SeqMain_10,
			S_SeqMain_11,
			S_SeqMain_12,
			S_SeqMain_13,
			S_SeqMain_14,
			S_SeqMain_15,
			S_SeqMain_20,
			S_SeqMain_21,
			S_SeqMain_22,
			S_SeqMain_23,
			S_SeqMain_30,
			S_SeqMain_31,
			S_SeqMain_40,
			S_SeqMain_41,
			S_SeqMain_50,
			S_SeqMain_51,
			S_SeqMain_52,
			S_SeqMain_60,
			S_SeqMain_61,
			S_SeqFadeOut,
		};
		// An out-of-range SubSeq would throw here, since no bounds check is made.
		seqtbl[(int)SubSeq]();
	}

	// sequence: fade in
	private void S_SeqFadeIn()
	{
		// Starts the idle countdown that S_SeqMain_00 decrements, then goes on to play the cast
		// voice.
		Sh_Work.wait=SHOPCAST_IDLE_WAIT;
		SeqSub_Chg(SeqID.Main_10);
	}

	// sequence: main
	private void S_SeqMain_00()
	{
		// touch
		if ((Sh_Work.flg & FLG_DRAG_START)!=0) {
			// The finger has been lifted while an item was held, so this frame resolves the drop.
			if (mUITouch.State == UITouchControl.eTouchState.NONE) {
				Sh_Work.flg = (ushort)(Sh_Work.flg & ~FLG_DRAG_START);
				regiflashenable=false;
				// Uses the cart rectangle from cartposx/cartposy/cart_w/cart_h. The right and
				// bottom edges are excluded.
				if ((mUITouch.OPosition.x>=cartposx)
				 && (mUITouch.OPosition.x<(cartposx+cart_w))
				 && (mUITouch.OPosition.y>=cartposy)
				 && (mUITouch.OPosition.y<(cartposy+cart_h))) {
					SoundManager.PlaySE( SoundManager.eSELabel.SE_UI_icondrop );
				    // Enters the purchase state only when money covers the price of the slot
				    // picked up. If it doesn't, the drop sound plays and nothing else changes.
				    if (Sh_Work.money>=Sh_Work.pst[Sh_Work.lastPosID].price)
					{
						Sh_Work.modeTrg=1;
						SeqSub_Chg(SeqID.Main_50);
					}
				} else {
					SoundManager.PlaySE( SoundManager.eSELabel.SE_UI_icondrop );
					// Marks a drop outside the cart, so the next tap selection in this handler
					// skips its cursor sound once and clears this flag.
					drugreleaseflg = true;
				}
			} else {
				// While held, the item follows the finger minus the grab offset stored when the
				// hold began, so it doesn't jump to the touch point.
				Sh_Work.SetMovePos(new UnityEngine.Vector2((mUITouch.OPosition.x-ItemListTouchPos.x),(mUITouch.OPosition.y-ItemListTouchPos.y)));
			}
		} else {
			// 432 is the visible list width, four columns of 108. mIL_xm is the full list width,
			// half of SH_Cal_saleLstMax's result times 108. The highest valid scroll is mIL_xm -
			// mIL_xw. For example, mIL_xm = 1080 gives a limit of 648.
			float mIL_xw=432;
			float mIL_xm=((Sh_Work.SH_Cal_saleLstMax(Sh_Work.saleLstNum)/2)*xbaund);
			
			// itemlist
			if (isItemListDragging) {

				// A finger leaving the touch area ends the list drag. The scroll is updated one
				// last time and the anchor fields are reset.
				if (!mUITouch.isInSideRect( calctouchoffset( new UnityEngine.Rect(1,1,1280-320,800-160)))) {
					mItemListXOfs= mUITouch.OPosition.x-mItemListDragOfs;
					mItemListTop= mItemListTopBack-mItemListXOfs;

					// Overshoot beyond either end is halved, which gives a rubber-band feel. With
					// a limit of 648, a raw value of 700 becomes 648 + 26 = 674.
					if (mItemListTop<0) {
						mItemListTop=mItemListTop/2.0f;
					} else if (mItemListTop>(mIL_xm-mIL_xw)) {
						mItemListTop=(mIL_xm-mIL_xw)+((mItemListTop-(mIL_xm-mIL_xw))/2.0f);
					}
					
					// finish
					if ((mItemListTop<0)||(mItemListTop>(mIL_xm-mIL_xw))) {
						mItemslideover=true;
						mUITouch.ResetFlick();
	
					}
					
					mItemListXOfs=0;
					mItemListDragOfs=0;
					isItemListDragging=false;
					mItemListTopBack=0;
				} else {
					mItemListXOfs= mUITouch.OPosition.x-mItemListDragOfs;
					mItemListTop= mItemListTopBack-mItemListXOfs;
					
					if (mItemListTop<0.0f) {
						mItemListTop=mItemListTop/2.0f;
					} else if (mItemListTop>(mIL_xm-mIL_xw)) {
						mItemListTop=(mIL_xm-mIL_xw)+((mItemListTop-(mIL_xm-mIL_xw))/2.0f);
					}
				}
			} else if (mScrollDir==0 && mDetailDrugf==false) {
				backbuttonfuncanddraw();
				
				// skip
				if ((Sh_Work.flg & ITEMGET_NOTBADGE_OLD)!=0) { // skip
					// While bit 0x1000 of Sh_Work.flg is set, the frame ends here. That also skips
					// the flick handling, the scrollbar fade and the idle countdown below.
					return;
				}
				float cp=406;
				
				// item drag
				for (int j1=2;j1<SHOPCAST_MESS_WAIT;j1+=2) {
					for (int j2=0;j2<2;j2++) {
						// A release (or a slide off) of the held slot ends the hold first, so that
						// the tap check below selects the item in this frame.
						if (mItemDragNo==j1+j2 && !mUITouch.isActiveRect( calctouchoffset( new UnityEngine.Rect((itemxtop+(xbaund*(j1/2))),(cp+(ybaund*j2)),96.0f,96.0f)))) {
							mItemDragNo=-1;
							ItemDragCount=0.0f;
						}
						if (mItemDragNo==j1+j2) {
							if (mUITouch.isActiveRect( calctouchoffset( new UnityEngine.Rect((itemxtop+(xbaund*(j1/2))),(cp+(ybaund*j2)),96.0f,96.0f)))) {
								// Once the hold reaches the threshold, the slot becomes the
								// dragged and last-selected slot, and the item info is refreshed
								// before a drag is allowed.
								if (ItemDragCount>=((Global.IsGetLowFPSTarget())? cItemDragCount4:cItemDragCount)) {
									Sh_Work.dragID = (ushort)mItemDragNo;
									Sh_Work.lastPosID = Sh_Work.dragID;
									// Subtracts 2 because slot ids start at 2. For example, scrID
									// = 4 and slot 5 give list entry 7.
									Sh_Work.lastLstID=(ushort)(Sh_Work.scrID + Sh_Work.lastPosID-2);
									
									S_ItemInfoUpdate();
									// When SH_ItemAbilityOpenCheck2 is true, the long press opens
									// the ability path in Main_20 instead of starting a drag.
									if (Sh_Work.SH_ItemAbilityOpenCheck2()) {
										Sh_Work.modeTrg=1;
										SeqSub_Chg(SeqID.Main_20);
									} else {
										// Starts a drag only when SH_ItemDragEnableChk allows it
										// for this slot. If it doesn't, the press stays held and
										// nothing moves.
										if (Sh_Work.SH_ItemDragEnableChk((short)Sh_Work.dragID)) {
											SoundManager.PlaySE( SoundManager.eSELabel.SE_UI_iconfit );
											Sh_Work.SetMovePos(new UnityEngine.Vector2((itemxtop+(xbaund*(j1/2))),(cp+(ybaund*j2))));
											ItemDragCount=0.0f;
											// Saves the finger's offset from the item's top-left
											// corner, which the held-item update applies each
											// frame.
											ItemListTouchPos.x=mUITouch.OPosition.x-Sh_Work.movPos.x;
											ItemListTouchPos.y=mUITouch.OPosition.y-Sh_Work.movPos.y;
											Sh_Work.flg |= FLG_DRAG_START;
											regiflashenable=true;
											animcount = 0;
										}
									}
								} else {
									// Counts in 60 Hz frames regardless of the actual frame rate.
									ItemDragCount+=60.0f*Time.deltaTime;
								}
							} else {
								mItemDragNo=-1;
								ItemDragCount=0.0f;
							}
						} else if (ItemDragCount==0.0f) {
							// Slots past the end of the sale list can't be pressed or tapped.
							if (mUITouch.isTouchOnRect( calctouchoffset( new UnityEngine.Rect((itemxtop+(xbaund*(j1/2))),(cp+(ybaund*j2)),96.0f,96.0f)))) {
								if ((Sh_Work.scrID+(j1+j2)-2)<Sh_Work.saleLstNum) {
									mItemDragNo=j1+j2;
									ItemDragCount=0.0f;
								}
							}
							
							if (mUITouch.isClickRect( calctouchoffset( new UnityEngine.Rect((itemxtop+(xbaund*(j1/2))),(cp+(ybaund*j2)),96.0f,96.0f)))) {
								// A click selects the item only after the finger has left the
								// slot, so selection happens on release, not on touch-down.
								if (mUITouch.isActiveRect( calctouchoffset( new UnityEngine.Rect((itemxtop+(xbaund*(j1/2))),(cp+(ybaund*j2)),96.0f,96.0f)))==false) {
									if ((Sh_Work.scrID+(j1+j2)-2)<Sh_Work.saleLstNum) {
										// Skips the cursor sound once after a drop outside the
										// cart, then clears the flag.
										if (drugreleaseflg == false) {
											SoundManager.PlaySE( SoundManager.eSELabel.Menu_Msystem_cursor );
										} else {
											drugreleaseflg = false;
										}
										Sh_Work.dragID = (ushort)(j1+j2);
										Sh_Work.lastPosID = Sh_Work.dragID;
										Sh_Work.lastLstID=(ushort)(Sh_Work.scrID + Sh_Work.lastPosID-2);
										S_ItemInfoUpdate();
										if (Sh_Work.SH_ItemAbilityOpenCheck2()) {
											Sh_Work.modeTrg=1;
											SeqSub_Chg(SeqID.Main_20);
										}
										ItemDragCount=0.0f;
										mUITouch.ResetState();
										mItemDragNo=-1;
									}
								}
							}
						}
					}
				}
				
				// item list dragging
				if ((Sh_Work.flg&FLG_DRAG_START)==0) {
					// The first frame inside the list area records the anchor and shows the
					// scrollbar. Moving more than 8 px from the anchor turns the touch into a list
					// drag.
					if (mUITouch.isActiveRect( calctouchoffset( new UnityEngine.Rect(406,406,1296-648,608-404)))) {
						if (mItemListDragOfs==0.0f) {
							mItemListDragOfs=mUITouch.OPosition.x;
							mItemListTopBack=mItemListTop;
							mItemListXOfs=0;
							scrollbar_dest = 1.0f;
						} else if (Mathf.Abs(mItemListDragOfs-mUITouch.OPosition.x)>8.0) {
							isItemListDragging=true;
							mItemListXOfs= mUITouch.OPosition.x-mItemListDragOfs;
						}
					} else {
						mItemListDragOfs=0;
						mItemListXOfs=0;
						mItemListTopBack=0;
					}
				} else {
					mItemListDragOfs=0;
				}
			} else { // drag
				mItemListDragOfs=0;
			}

			// flick judge
			if ((Sh_Work.flg&FLG_DRAG_START)==0 && mDetailDrugf==false) {
				if (mUITouch.isFlickLeft() && !mItemslideover) {
					// A flick counts only when it starts and ends inside the list region, with x
					// and y at or above (480, 408).
					if (mUITouch.StartPosition.x>=480) {
						if (mUITouch.OPosition.x>=480) {
							if (mUITouch.StartPosition.y>=408) {
								if (mUITouch.OPosition.y>=408) {
									if (isItemListDragging==true) {
										mItemListXOfs= mUITouch.OPosition.x-mItemListDragOfs;
										mItemListTop= mItemListTopBack-mItemListXOfs;
										
										if ((mItemListTop<0) || (mItemListTop>(mIL_xm-mIL_xw))) {
											mItemslideover=true;
										}
										isItemListDragging=false;
										mItemListTopBack=0;
									}
									mItemListXOfs=0;
									mItemListDragOfs=0;
									// The flick magnitude, scaled to px/s, is added each frame
									// while the flick state lasts. Past the limit plus half the
									// visible width (648 + 216 with the example figures), the list
									// is clamped and the flick is cancelled. Near the end it is
									// rubber-banded.
									mItemListTop += (mUITouch.GetFlickMagX() * 60.0f) * Time.deltaTime;
									if (mItemListTop>(mIL_xm-mIL_xw/2.0f)) {
										mItemListTop=mIL_xm-mIL_xw/2.0f;
										mItemslideover=true;
										mScrollDir=-1;
										mUITouch.ResetFlick();
									} else if (mItemListTop>((mIL_xm-mIL_xw)-108.0f)) {
										mItemListTop=(mIL_xm-mIL_xw)+((mItemListTop-(mIL_xm-mIL_xw))/2.0f);
										mScrollDir=1;
										mUITouch.ResetFlick();
									} else {
										mScrollDir=1;
									}
									if (flickseenable==true) {
										flickseenable=false;
									}
								}
							}
						}
					}

					// If the finger is still in the list area after a flick, the drag anchor is
					// set again at the current position, so the next move continues smoothly from
					// there.
					if (mUITouch.isActiveRect( calctouchoffset( new UnityEngine.Rect(512,408,448,224)))) {
						mUITouch.ResetFlick();
						mItemListDragOfs=mUITouch.OPosition.x;
						mItemListTopBack=mItemListTop;
						mItemListXOfs=0;
					}
				} else if (mUITouch.isFlickRight() && !mItemslideover) {
					if (mUITouch.StartPosition.x>=480) {
						if (mUITouch.OPosition.x>=480) {
							if (mUITouch.StartPosition.y>=408) {
								if (mUITouch.OPosition.y>=408) {
									if (isItemListDragging==true) {
										mItemListXOfs= mUITouch.OPosition.x-mItemListDragOfs;
										mItemListTop= mItemListTopBack-mItemListXOfs;
										
										if ((mItemListTop<0.0f) || (mItemListTop>(mIL_xm-mIL_xw))) {
											mItemslideover=true;
										}
										isItemListDragging=false;
										mItemListTopBack=0;
									}
									mItemListXOfs=0;
									mItemListDragOfs=0;
									// The mirror of the left flick. Below -216 (half of 432) the
									// list is clamped. Below 54 the flick is cancelled, and any
									// negative part of the scroll is halved.
									mItemListTop -= (mUITouch.GetFlickMagX() * 60.0f) * Time.deltaTime;
									if (mItemListTop<(-mIL_xw/2)) {
										mItemListTop=(-mIL_xw/2);
										mScrollDir=1;
										mItemslideover=true;
										mUITouch.ResetFlick();
									} else if (mItemListTop<54) {
										if (mItemListTop<0) {
											mItemListTop = mItemListTop/2;
										}
										mScrollDir=-1;
										mUITouch.ResetFlick();
									} else {
										mScrollDir=-1;
									}
									if (flickseenable==true) {
										flickseenable=false;
									}
								}
							}
						}
					}

					if (mUITouch.isActiveRect( calctouchoffset( new UnityEngine.Rect(512,408,448,224)))) {
						mUITouch.ResetFlick();
						mItemListDragOfs=mUITouch.OPosition.x;
						mItemListTopBack=mItemListTop;
						mItemListXOfs=0;
					}
				} else if ((mItemListTop%xbaund)>=1.0f && !mItemslideover) {
					// Reached only when the scroll is positive and not on a column boundary: C#
					// float % keeps the sign of the dividend, so negative scrolls go to the branch
					// below.
					flickseenable=true;

					if ((Sh_Work.flg&FLG_DRAG_START)==0 && isItemListDragging==false && mUITouch.isActiveRect( calctouchoffset( new UnityEngine.Rect(512,408,448,224)))) {
							if (mItemListDragOfs==0) {
								mScrollDir=0;
								mItemListDragOfs=mUITouch.OPosition.x;
								mItemListTopBack=mItemListTop;
								// The saved scroll is clamped to [-432, mIL_xm] before a new drag
								// starts from it.
								if (mItemListTopBack<-mIL_xw) mItemListTopBack=-mIL_xw;
								if (mItemListTopBack>mIL_xm) mItemListTopBack=mIL_xm;
								mItemListXOfs=0;
								scrollbar_dest = 1.0f;
							} else if (Mathf.Abs(mItemListDragOfs-mUITouch.OPosition.x)>16.0) {
								isItemListDragging=true;
								mItemListXOfs= mUITouch.OPosition.x-mItemListDragOfs;
							}
					}
					if (isItemListDragging==false) {
						// Settles at 240 px/s onto the nearest column, using 54 (half of 108) as
						// the midpoint. When moving forward from 214 (remainder 106), the step
						// that passes 216 gives a remainder below 54, so the scroll is floored to
						// 216.
						float sc_v=(mItemListTop%xbaund);
						switch(mScrollDir) {
							case 1:
								mItemListTop+= 240.0f * Time.deltaTime;
								// A snap happens only on the frame the remainder wraps past a
								// column boundary. Each frame moves about 4 px at 60 fps.
								if (sc_v>54 && (mItemListTop%xbaund)<54) {
									mItemListTop=(int)(mItemListTop/xbaund)*xbaund;
									mScrollDir=0;
								}
								break;
							case -1:
								mItemListTop-= 240.0f * Time.deltaTime;
								// When moving back, the previous frame's value is used for the
								// floor, so the scroll snaps to the boundary that was just crossed
								// rather than the one below it.
								if (sc_v<54 && (mItemListTop%xbaund)>54) {
									mItemListTop=(int)((mItemListTop+240.0f * Time.deltaTime)/xbaund)*xbaund;
									mScrollDir=0;
								}
								break;
							default:
								// With no direction set, the scroll goes forward if the remainder
								// is past 54 and back otherwise.
								if (sc_v>54) {
									mItemListTop+= 240.0f * Time.deltaTime;
									if ((mItemListTop%xbaund)<54) {
										mItemListTop=(int)(mItemListTop/xbaund)*xbaund;
									}
								} else {
									mItemListTop-= 240.0f * Time.deltaTime;
									if ((mItemListTop%xbaund)>54) {
										mItemListTop=(int)((mItemListTop+240.0f * Time.deltaTime)/xbaund)*xbaund;
									}
								}
								break;
						}
					}
				} else {
					// Runs when the scroll is aligned, negative, or over-slid. It starts drags
					// with a 16 px threshold and pulls out-of-range scrolls back inside the
					// limits.
					flickseenable=true;
					
					if ((Sh_Work.flg&FLG_DRAG_START)==0 && isItemListDragging==false) {
						if (mUITouch.isActiveRect( calctouchoffset( new UnityEngine.Rect(512,408,448,224)))) {
							if (mItemListDragOfs==0) {
								mScrollDir=0;
								mItemListDragOfs=mUITouch.OPosition.x;
								mItemListTopBack=mItemListTop;
								if (mItemListTopBack<-mIL_xw) mItemListTopBack=-mIL_xw;
								if (mItemListTopBack>mIL_xm) mItemListTopBack=mIL_xm;
								mItemListXOfs=0;
								scrollbar_dest = 1.0f;
							} else if (Mathf.Abs(mItemListDragOfs-mUITouch.OPosition.x)>16.0) {
								isItemListDragging=true;
								mItemListXOfs= mUITouch.OPosition.x-mItemListDragOfs;
							}
						} else {
							mItemListDragOfs=0;
							mItemListTopBack=0;
						}
					}
					if (isItemListDragging==false) {
						// Out-of-range scrolls return at 780 px/s. The over-slide flag is cleared
						// only when the limit is reached, and the touch state is reset there.
						if (mItemListTop<0) {
							mItemListTop=mItemListTop+780.0f*Time.deltaTime;
							mItemslideover=true;
							if (mItemListTop>=0) {
								mItemListTop =0;
								mItemslideover=false;
								mUITouch.ResetState();
							}
							mScrollDir = 0;
						} else if (mItemListTop>(mIL_xm-mIL_xw)) {
							mItemListTop=mItemListTop-780.0f*Time.deltaTime;
							mItemslideover=true;
							if (mItemListTop<=(mIL_xm-mIL_xw)) {
								mItemListTop = mIL_xm-mIL_xw;
								mItemslideover=false;
								mUITouch.ResetState();
							}
							mScrollDir=0;
						} else {
							mScrollDir=0;
							// Inside the limits, the scroll is floored to a multiple of 108 so it
							// stays on a column.
							mItemListTop = (int)(mItemListTop/xbaund)*xbaund;
							
							// Over-slide ends only when the finger is up and no flick is pending,
							// so a flick already in progress can't resume after the rebound.
							if (mItemslideover && mUITouch.State == UITouchControl.eTouchState.NONE && !mUITouch.isFlickRight()
							 && !mUITouch.isFlickLeft()) {
								mItemslideover=false;
							}
						}
					}
				}
			}
		}
		
		// scrollbar
		if (!mUITouch.isActiveRect(calctouchoffset( new UnityEngine.Rect(512,408,448,224)))) {
			// The scrollbar fades out once the finger is outside the list area and the scroll
			// hasn't changed since the last frame.
			if (mItemListTop==itemlisttopold) {
				scrollbar_dest = 0.0f;
			} else {
				itemlisttopold=mItemListTop;
			}
		} else {
			itemlisttopold=mItemListTop;
		}
		
		// wait
		if (Sh_Work.wait>0) {
			// Counts down the idle timer from S_SeqFadeIn in 60 Hz units.
			Sh_Work.wait-=60.0f*Time.deltaTime;
			// The idle message is entered on the frame the count reaches zero. It isn't decreased
			// again until something sets it positive.
			if (Sh_Work.wait<=0) {				
				S_MessageTsk_Entry(Sh_Work.cast.id,Sh_Work.cast.fsgMesLv,UIShopLayout.SHOPMESS_.IDLE);		
			}
		}
	}

	private bool checkvoiceplaying() {
		SoundManager Manager = SoundManager.GetSoundManager();
		// Looks up the stream for Sh_Work.nowvoice in the sound manager's play list. A non-null
		// result means that voice is still playing.
		SoundObject src2 = Manager.GetPlaySE( (int)Sh_Work.nowvoice, Manager.PlayStreamList );
		
		if ( src2 != null )
		{
			return true;
		}
		return false;
	}
	/// <summary>
	/// Starts the cast voice with argument 0, then clears the timeout counter used by Main_11.
	/// </summary>
	private void S_SeqMain_10()
	{
		// play
		Sh_Work.SH_SetShopCastVoice(Sh_Work.cast.voiceType,0);

		SeqSub_Chg(SeqID.Main_11);
		voicetimeoutcount=0;
	}
	
	private void S_SeqMain_11()
	{
		// Goes on to the ability check as soon as the voice has finished.
		if (checkvoiceplaying()==false) {
			SeqSub_Chg(SeqID.Main_12);
		} else {
			voicetimeoutcount+= Time.deltaTime;
			// Seconds accumulate from deltaTime, so a voice still playing after 5 s no longer
			// holds the sequence.
			if (voicetimeoutcount>=VOICE_TIMEOUT) SeqSub_Chg(SeqID.Main_12);
		}
	}
	
	private void S_SeqMain_12()
	{
		// When an ability opens, the search message and voice 2 play only for the first one
		// (ablOpenCnt 0). Every opening sets message 2 and goes to Main_14.
		if (Sh_Work.SH_ItemAbilityOpenCheck(Sh_Work.ablOpenCnt)) {
			if (Sh_Work.ablOpenCnt == 0) {
				S_MessageTsk_Entry(Sh_Work.cast.id,Sh_Work.cast.fsgMesLv,UIShopLayout.SHOPMESS_.SEARCH_ABL);
				Sh_Work.SH_SetShopCastVoice(Sh_Work.cast.voiceType,2);
			}
			
			Sh_Work.mesID=2;
			messagewindowset();
			
			SeqSub_Chg(SeqID.Main_14);
		} else {
			// If no ability opens but some opened earlier, the message is reset to 0 and a text
			// refresh is flagged before returning to the main loop.
			if (Sh_Work.ablOpenCnt>0) {
				Sh_Work.mesID = 0;
				Sh_Work.flg|= FLG_TEXT_UPDATE;
			}
			Sh_Work.modeTrg=0;
			SeqSub_Chg(SeqID.Main_00);
		}
	}

	private void S_SeqMain_13()
	{
	}
}
