/*
 * Declares the state behind a drag-and-scroll badge layout built on a Unity MonoBehaviour: sprite
 * and text references, fixed position tables, animation counters, mode flags and layout constants
 * that the class's other parts read and update. It also provides a static lookup that turns a
 * badge ID into a recovery amount. The int overload forwards to the ushort overload, so both
 * return the same values for any ID that fits in 16 bits.
 */
using UnityEngine;

public partial class UIBadgeLayout : MonoBehaviour
{
	/// <summary>
	/// A separate touch-control object is created for each layout instance when the component is
	/// constructed.
	/// </summary>
	private UITouchControl mUITouch = new UITouchControl();
	private int mSortSelReq = 8;
	/// <summary>
	/// Holds 40 icon IDs, the same count as cItemIconListNum and the 40-element per-item arrays
	/// such as badgelist_spr, levellist_spr, expplate_spr, expbar_spr and leveltext.
	/// </summary>
	private ushort[] mItemIconID = new ushort[40];
	/// <summary>
	/// Starts at 65535, the same value as BADGE_NONE and BADGE_SET_NONE.
	/// </summary>
	private ushort mDetailDrawID = 65535;
	private UIBadgeLayout.SELLFROM sellFrom = UIBadgeLayout.SELLFROM.NONE;
	/// <summary>
	/// Read once from PlayerParam.GetPlayerParam when the field initializers run, not on every
	/// access.
	/// </summary>
	private PlayerParam param = PlayerParam.GetPlayerParam;
	private bool mMainFlg;
	private bool mExitFlg;
	private bool mIsDeckSel;
	private bool mIsSelWinOpen;
	private bool mIsErrWinOpen;
	private bool mIsSortWinOpen;
	private bool mIsHelpWinOpen;
	private bool isJP;
	/// <summary>
	/// Colors are RGBA in the 0 to 1 range, so the orange here is full red, 0.42 green and no blue.
	/// </summary>
	private Color Col_Orange = new Color(1f, 0.42f, 0f, 1f);
	private Color Col_White = new Color(1f, 1f, 1f, 1f);
	private Color Col_Blue = new Color(0f, 0.15f, 1f, 1f);
	private Color Col_Red = new Color(1f, 0.12f, 0.12f, 1f);
	private Color Col_Green = new Color(0.1f, 1f, 0.06f, 1f);
	/// <summary>
	/// The distance constants run from 20 down to 14 in steps of 1, so each name has its own value
	/// and the values keep a fixed order.
	/// </summary>
	private const float enofsy = 2f;
	private const float jpofsy = 0f;
	private const float base_distance = 20f;
	private const float maskeditem_distance = 19f;
	private const float frame_distance = 18f;
	private const float item_distance = 17f;
	private const float mainframe_distance = 16f;
	private const float onframe_distance = 15f;
	private const float floating_distance = 14f;
	private const int DECK_MAX = 4;
	private const int SETPOS_MAX = 6;
	public const int STKBDG_MAX = 256;
	public const int MSTBDG_MAX = 304;
	/// <summary>
	/// STKBDG_HAVE_MAX (200) is smaller than the STKBDG_MAX capacity of 256.
	/// </summary>
	private const int STKBDG_HAVE_MAX = 200;
	private const int LSTPOS_MAX = 32;
	private const int PSTPOS_MAX = 32;
	private const int MODE_STOCK = 0;
	private const int MODE_MASTER = 1;
	public const int BADGE_SET_NONE = 65535;
	public const int PSY_ID_NULL = 9999;
	private const int WALLET_NONE = 0;
	private const int WALLET_CHILD = 1;
	private const int WALLET_PEOPLE = 2;
	private const int WALLET_CELEBRITY = 3;
	/// <summary>
	/// Each wallet level has its own cap, and the first two share 99999.
	/// </summary>
	public const int WALLET_NONE_MAX = 99999;
	public const int WALLET_CHILD_MAX = 99999;
	public const int WALLET_PEOPLE_MAX = 999999;
	public const int WALLET_CELEBRITY_MAX = 9999999;
	private const int BDGCLS_ANGEL = 0;
	private const int BDGCLS_DEVIL = 1;
	private const int BDGCLS_A = 2;
	private const int BDGCLS_B = 3;
	private const int BDGCLS_C = 4;
	private const int BDGCLS_NONE = 5;
	private const int BADGESLOT_BASENUM = 2;
	public const int SETBADGE_MAX = 6;
	private const int ITEMGET_NEW = 1;
	/// <summary>
	/// Each flag is a distinct power of two from 1 to 4096. They can be combined with bitwise OR
	/// and tested with AND; for example, FLG_DRAG_START | FLG_DROP_ENABLE gives 3, and masking 3
	/// with 2 is nonzero.
	/// </summary>
	private const int FLG_DRAG_START = 1;
	private const int FLG_DROP_ENABLE = 2;
	private const int FLG_MODE_CHANGE = 4;
	private const int FLG_BAR_DRAG1 = 8;
	private const int FLG_BAR_DRAG2 = 16;
	private const int FLG_GBG_AUTO = 32;
	private const int FLG_UPTAB_CHANGE = 64;
	private const int FLG_UPTEXT_UPDATE = 128;
	private const int FLG_DOWNTEXT_UPDATE = 256;
	private const int FLG_BDGCUR_DRAW = 512;
	private const int FLG_BDGID_DRAW = 1024;
	private const int FLG_MAXMONEY_ERRORDRAW = 2048;
	private const int FLG_SEQ_END = 4096;
	private const int BADGE_NONE = 65535;
	public const int ABILITY_NULL = 9999;
	private const int ICON_OFF = 0;
	private const int BADGE_NUM_MAX = 99;
	private const int cItemIconListNum = 40;
	private const int HELP_PAGE_MAX = 11;
	private const float cItemOnDrug = 8f;
	private const float cItemOnDrug4 = 6f;
	private const float cItemScrollSpeed = 50f;
	private const float FirstRepeatCount = 0.5f;
	private const float RepeatCount = 0.1f;
	private const int cSetBoxOnDrug = 8;
	/// <summary>
	/// The item grid is defined by these constants: the columns start at xitemtop 520 and step by
	/// xbaundary 104, and the rows start at yitemtop 98 and step by ybaundary 120. This matches
	/// itemxpos and itemypos below.
	/// </summary>
	private const int xbaundary = 104;
	private const int xitemtop = 520;
	private const int ybaundary = 120;
	private const int yitemtop = 98;
	private const int item_w = 96;
	private const int item_h = 96;
	private const int item_h_t = 118;
	/// <summary>
	/// xcol (4) equals the number of entries in itemxpos.
	/// </summary>
	private const int xcol = 4;
	private const int lpofsx = 44;
	private const int lpofsy = 86;
	private const int lbofsx = 6;
	private const int lbofsy = 108;
	private const int lnofsx = 26;
	private const int lnofsy = 100;
	private const int lbarofsx = 8;
	private const int lbarofsy = 110;
	private const int bdgofsx = 12;
	private const int bdgofsy = 12;
	private const int sortwinx = 222;
	private const int sortwiny = 68;
	private const float alphamax = 0.65f;
	private const float arrowanimmax = 1f;
	private const int bsize = 24;
	private const int hsize = 30;
	private const float upstepframe = 0.15f;
	private const float totalanimframe = 0.5f;
	private const float upheight = 24f;
	private float mBasewidth;
	private float mBaseheight;
	private float mBaseScaleW;
	private float mBaseScaleH;
	private float mBaseOffsetY;
	private float mYtouchscale;
	/// <summary>
	/// This and the other static fields (mItemListTop, mItemSelNo, isSetUseCursor, SetCursorMode)
	/// are shared by every instance of the class rather than kept per object.
	/// </summary>
	private static float langtextofsy;
	private static float mItemListTop;
	private float mItemListTopBack;
	private bool mItemslideover;
	private int mScrollDir;
	private int mItemScrollDir;
	private float mItemScrollPos;
	private bool mItemOnDrugging;
	private float mItemStaycount;
	private Rect mItemMovingPosition;
	private Vector2 mItemActiveOffset;
	private int mItemDrugNo;
	private static int mItemSelNo;
	private bool mItemListDrugf;
	private float mItemListYofs;
	private float mItemListDrugOfs;
	private bool mOnAnimation;
	private bool mSetBoxOnDrugging;
	private Rect mSetBoxMovingPosition;
	private int mSetBoxDrugNo;
	private Vector2 mSetBoxActiveOffset;
	private int mSetBoxStaycount;
	private int mDetailAnimDir;
	private bool mDetailDrugf;
	private float mDetailXofs;
	private int mDetailActivePage;
	private float mDetailDrugOfs;
	private float touchiconanimcount;
	private float cursoranimcount;
	private float deckselanimcount;
	private float selwindowanimcount;
	private float errwindowanimcount;
	private float sortwindowanimcount;
	private static bool isSetUseCursor;
	private int SetCursorPos;
	private int SetCursorBank;
	private static int SetCursorMode;
	private int stockanimno;
	private int masteranimno;
	private UIBadgeLayout.REPKEY repKeyKind = UIBadgeLayout.REPKEY.NONE;
	private float repeatwait;
	private int sellfromnum;
	private int sellfromorgnum;
	public SpriteText textsprbase;
	public SpriteText textsprbaseE;
	private PackedSprite bdg_base_f_spr;
	private PackedSprite com_back_spr;
	private PackedSprite badgedetail_spr;
	private PackedSprite badgefloat_spr;
	private PackedSprite badgebase_spr;
	private PackedSprite detailplate_spr;
	private PackedSprite deck_num_spr;
	private PackedSprite deck_sel_spr;
	private PackedSprite deck_sel_num_spr;
	private PackedSprite selbtn_spr;
	private PackedSprite blackscreen_spr;
	private PackedSprite brand_spr;
	private PackedSprite detail_ind_spr;
	private PackedSprite detail_arleft_spr;
	private PackedSprite detail_arright_spr;
	private PackedSprite lefttouch_spr;
	private PackedSprite righttouch_spr;
	private PackedSprite detailstar_spr;
	private PackedSprite errwin_spr;
	private PackedSprite sortwin_spr;
	private PackedSprite regi_yes_spr;
	private PackedSprite regi_no_spr;
	private PackedSprite regi_plus_spr;
	private PackedSprite regi_minus_spr;
	private PackedSprite sortback_spr;
	private PackedSprite sortnum_spr;
	private PackedSprite sortpsy_spr;
	private PackedSprite sortuse_spr;
	private PackedSprite sortget_spr;
	private PackedSprite config_spr;
	private PackedSprite scrbar_spr;
	private PackedSprite scrtop_spr;
	private PackedSprite scrbtm_spr;
	private PackedSprite helpbtn_spr;
	private PackedSprite dustbox_spr;
	private SpriteText detailnumtxt;
	private SpriteText moneytext;
	private SpriteText lvtext;
	private SpriteText badgenametext;
	private SpriteText brandnametext;
	private SpriteText psynametext;
	private SpriteText nextleveltext;
	private SpriteText spectext;
	private SpriteText classtext;
	private SpriteText limittext;
	private SpriteText pricetext;
	private SpriteText boottext;
	private SpriteText reboottext;
	private SpriteText trgtypetext;
	private SpriteText help1text;
	private SpriteText help2text;
	private SpriteText mbsbasetext;
	private SpriteText reginametext;
	private SpriteText regicommenttext;
	private SpriteText regimoneytext;
	private SpriteText reginumtext;
	private SpriteText inmessage;
	private SpriteText inmessages;
	private float inMessageAnimCount;
	private PackedSprite[] badgelist_spr = new PackedSprite[40];
	/// <summary>
	/// The six-element arrays match SETPOS_MAX and SETBADGE_MAX, which are both 6.
	/// </summary>
	private PackedSprite[] badgesel_spr = new PackedSprite[6];
	private PackedSprite[] badgeframe_spr = new PackedSprite[2];
	private PackedSprite[] deck_plate_b_spr = new PackedSprite[2];
	private PackedSprite[] deck_plate_f_spr = new PackedSprite[2];
	private PackedSprite[] arrowicon_spr = new PackedSprite[6];
	private PackedSprite[] arrowCursorspr = new PackedSprite[12];
	private PackedSprite[] expnum_spr = new PackedSprite[6];
	private PackedSprite[] subplate_spr = new PackedSprite[6];
	private PackedSprite[] cover_cover_spr = new PackedSprite[6];
	private PackedSprite[] levellist_spr = new PackedSprite[40];
	private PackedSprite[] levelsel_spr = new PackedSprite[6];
	private PackedSprite[] selstar_spr = new PackedSprite[6];
	private PackedSprite[] expplate_spr = new PackedSprite[40];
	private PackedSprite[] expbar_spr = new PackedSprite[40];
	private PackedSprite[] expbarsel_spr = new PackedSprite[6];
	private PackedSprite[] detailwin_spr = new PackedSprite[4];
	private PackedSprite[] detailbar_spr = new PackedSprite[3];
	private PackedSprite[] CursorSpr = new PackedSprite[4];
	/// <summary>
	/// Fourteen entries, one for each position in the hwinx, hwiny, hwina and hwind tables.
	/// </summary>
	private PackedSprite[] helpwin_spr = new PackedSprite[14];
	private SpriteText[] leveltext = new SpriteText[40];
	private SpriteText[] levelseltext = new SpriteText[6];
	private SpriteText[] mbstext = new SpriteText[7];
	private SpriteText[] helpwintext = new SpriteText[9];
	private UIBadgeLayout.MBWORK Mb_Work = new UIBadgeLayout.MBWORK();
	private float scrollbar_alpha;
	private float scrollbar_dest;
	private float scrollbar_time = 0.1f;
	private float itemlistbackpos;
	private bool oneshot;
	private float animcount;
	private float animalpha;
	private bool isflicked;
	/// <summary>
	/// Column x positions: 520 + 104·n for n = 0..3, so the fourth column sits at 832.
	/// </summary>
	private int[] itemxpos = new int[] { 520, 624, 728, 832 };
	/// <summary>
	/// Row y positions: 98 + 120·n for n = 0..4, so the fifth row sits at 578.
	/// </summary>
	private int[] itemypos = new int[] { 98, 218, 338, 458, 578 };
	/// <summary>
	/// Six slot x offsets spaced 116 apart starting at 120. The arrow, cover, number, subplate and
	/// set-badge tables below use the same 116 spacing with different starting x values.
	/// </summary>
	private int[] setboxofsx = new int[] { 120, 236, 352, 468, 584, 700 };
	private bool flicksoundenable = true;
	private int deckselx = 12;
	/// <summary>
	/// Four entries in decksely and deckselh, matching DECK_MAX.
	/// </summary>
	private int[] decksely = new int[] { 182, 282, 370, 458 };
	private int[] deckselh = new int[] { 100, 88, 88, 88 };
	private int[] arrowposx = new int[] { 124, 240, 356, 472, 588, 704 };
	private int arrowposy = 82;
	private int[] coverposx = new int[] { 116, 232, 348, 464, 580, 696 };
	private int coverposy = 82;
	private int[] expnumposx = new int[] { 118, 234, 350, 466, 582, 698 };
	private int expnumposy = 78;
	private int[] subplateposx = new int[] { 164, 280, 396, 512, 628, 744 };
	private int subplateposy = 74;
	private int[] setbadgeposx = new int[] { 130, 246, 362, 478, 594, 710 };
	private int setbadgeposy = 88;
	private float[] fadeback = new float[] { 0.125f, 0.25f, 0.375f, 0.5f, 0.625f, 0.75f, 0.875f, 64f };
	/// <summary>
	/// faderev and panelfade hold the same eight values, stepping down from 0.875 to 0 by 0.125.
	/// </summary>
	private float[] faderev = new float[] { 0.875f, 0.75f, 0.625f, 0.5f, 0.375f, 0.25f, 0.125f, 0f };
	private float[] panelfade = new float[] { 0.875f, 0.75f, 0.625f, 0.5f, 0.375f, 0.25f, 0.125f, 0f };
	/// <summary>
	/// The four mbs offset tables each have seven entries, one per mbstext element. The tables
	/// ending in e hold a second set of values for the same seven positions.
	/// </summary>
	private int[] mbsxofs = new int[] { 136, 280, 424, 192, 360, 192, 360 };
	private int[] mbsxofse = new int[] { 144, 288, 456, 288, 456, 288, 456 };
	private int[] mbsyofs = new int[] { 0, 0, 0, 30, 30, 60, 60 };
	private int[] mbsyofse = new int[] { 0, 0, 0, 52, 52, 78, 78 };
	/// <summary>
	/// The hwin tables are parallel arrays of 14 entries, so index i in each describes the same
	/// helpwin_spr element.
	/// </summary>
	private int[] hwinx = new int[] { 96, 760, 108, 720, 112, 482, 112, 482, 112, 482, 106, 106, 106, 604 };
	private int[] hwiny = new int[] { 6, 16, 574, 574, 260, 260, 360, 360, 460, 460, 248, 254, 556, 16 };
	private int[] hwina = new int[] { 0, 12, 1, 5, 10, 10, 10, 10, 10, 10, 16, 15, 14, 7 };
	private float[] hwind = new float[] { 0f, -0.01f, -0.01f, -0.01f, -0.03f, -0.03f, -0.03f, -0.03f, -0.03f, -0.03f, -0.02f, -0.02f, -0.02f, -0.01f };
	/// <summary>
	/// Six entries, each between 1 and 8, all below HELP_PAGE_MAX of 11.
	/// </summary>
	private int[] jumppage = new int[] { 1, 4, 5, 6, 7, 8 };
	private float mCharaSize = 48f;
	private float mTextAreaWidth = 480f;
	private int mTextYoffset;
	/// <summary>
	/// A 2 by 4 table of animation IDs, where the second dimension matches the four detailwin_spr
	/// entries. For example, detailwinanim[1, 2] gives BdgWinDetail06.
	/// </summary>
	private UIBadgeLayout.ANIM_[,] detailwinanim = new UIBadgeLayout.ANIM_[,]
	{
		{
			UIBadgeLayout.ANIM_.BdgWinDetail00,
			UIBadgeLayout.ANIM_.BdgWinDetail01,
			UIBadgeLayout.ANIM_.BdgWinDetail02,
			UIBadgeLayout.ANIM_.BdgWinDetail03
		},
		{
			UIBadgeLayout.ANIM_.BdgWinDetail04,
			UIBadgeLayout.ANIM_.BdgWinDetail05,
			UIBadgeLayout.ANIM_.BdgWinDetail06,
			UIBadgeLayout.ANIM_.BdgWinDetail07
		}
	};
	
	/// <summary>
	/// The recovery amount for a badge ID given as an int (the shop's item index).
	/// </summary>
	public static ushort Global_GetBadgeRecoveryParam(int iid)
	{
		// The cast keeps only the low 16 bits in the default unchecked context. So 65545 becomes 9
		// and returns 70, and −1 becomes 65535 and returns 0.
		return Global_GetBadgeRecoveryParam((ushort)iid);
	}

	/// <summary>
	/// Maps a badge ID straight to a recovery amount of 10, 30, 50, 70 or 100, and returns 0 for
	/// any ID not listed. For example, 147 yields 30 and 226 yields 100.
	/// </summary>
	public static ushort Global_GetBadgeRecoveryParam(ushort iid)
	{
		// Starting at 0 means any ID that matches no case returns 0 without a default branch.
		ushort num = 0;
		// Grouped case labels fall into a shared assignment, so each group gives one amount to all
		// of its IDs.
		switch (iid)
		{
		case 9:
		case 53:
		case 129:
			num = 70;
			break;
		case 100:
		case 127:
		case 146:
		case 175:
		case 267:
			num = 50;
			break;
		case 101:
		case 128:
		case 130:
		case 131:
		case 132:
		case 147:
		case 176:
		case 272:
			num = 30;
			break;
		case 133:
			num = 10;
			break;
		case 226:
			num = 100;
			break;
		}
		return num;
	}
}
