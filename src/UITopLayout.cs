/*
 * Drives the top menu screen. Start builds every sprite and text from prefabs, loads the player's
 * values into an MTWORK copy, may autosave, and fades in; after that, Update polls touch once per
 * frame. Unless an overlay holds input, Update runs the SeqID state machine and then the popup
 * named by winKind; otherwise it serves the help window or the on-screen keyboard. Mt_Work.mode,
 * mOnAnimation and mHideAnimCount are shared by all of these: opening or closing an overlay sets
 * mode and starts the HideAnimation dimming fade, and input is skipped while that fade runs.
 * Choosing a menu button or the back button writes level, difficulty, money and luck back to
 * PlayerParam, fades to white, and lets FadeOutDelegate load the scene picked by exit_mode. Layout
 * numbers live in a 960x640 space with a top-left origin, which calcoffset and calctouchoffset
 * convert for the actual screen.
 */
using System;

/// <summary>
/// トップ画面.
/// </summary>
public class UITopLayout : UnityEngine.MonoBehaviour
{
	private const float enofsy = 5f;
	private const float jpofsy = 0f;
	/// <summary>
	/// Z depths for the layers. Overlay windows use values around 13.x–14, the dimming plate sits
	/// at 14.99, and the base screen items sit at 15–20.
	/// </summary>
	private const float base_distance = 20f;
	private const float maskeditem_distance = 19f;
	private const float frame_distance = 18f;
	private const float item_distance = 17f;
	private const float mainframe_distance = 16f;
	private const float onframe_distance = 15f;
	private const float floating_distance = 14f;
	/// <summary>
	/// Cap applied to luck in MT_SaveGlobalData before it is stored.
	/// </summary>
	public const int MENUTOP_LUCK_MAX = 999;
	/// <summary>
	/// Bits of Mt_Work.flg. BAR_DRAG and LVG_DRAG are set together while the level gauge is
	/// dragged, BTLLV_DRAG while the difficulty list is open, and SEQ_END once an exit is chosen.
	/// </summary>
	public const ushort FLG_BAR_DRAG = 1;
	public const ushort FLG_TEXT_UPDATE_U = 2;
	public const ushort FLG_LVG_DRAG = 4;
	public const ushort FLG_BTLLV_DRAG = 8;
	public const ushort FLG_SEQ_END = 4096;
	public const int FLASH_WAIT = 40;
	/// <summary>
	/// Level cap. At this maximum level, exp loads as 0 and Leveltextdraw shows a star sprite in
	/// place of the number.
	/// </summary>
	public const int PARAM_NEKULV_MAX = 100;
	/// <summary>
	/// Number of brand ranking slots; sets the length of MTWORK.brdRank.
	/// </summary>
	public const int BRAND_E_MAX = 13;
	/// <summary>
	/// Help pages are numbered 0 to HELP_PAGE_MAX - 1. The right arrow locks on the last page.
	/// </summary>
	public const int HELP_PAGE_MAX = 7;
	private const int WINDOWSPRNUM = 6;
	private const int WINDOWTEXTNUM = 2;
	/// <summary>
	/// Seconds a held level arrow waits before it starts repeating.
	/// </summary>
	private const float FirstRepeatCount = 0.5f;
	/// <summary>
	/// Seconds added per repeat step once repeating has started.
	/// </summary>
	private const float RepeatCount = 0.1f;
	/// <summary>
	/// Seconds the saving sprite stays visible after the fade-in, counted down in Update.
	/// </summary>
	private const float savingdraw = 1.5f;
	private const int diffselx = 234;
	private const int diffwinX = 222;
	/// <summary>
	/// Level gauge width in layout units. The cursor x runs from gaugex (216) to 216 + 600 = 816.
	/// </summary>
	private const float GAUGEWIDTH = 600f;
	private const int gaugex = 216;
	private const int gaugey = 590;
	private const int twinposy = 66;
	private const int star_w = 22;
	private const int mtopx = 252;
	private const int mtopy = 108;
	private const int btnw = 130;
	private const int btnh = 116;
	private const int brandxofs = 126;

	/// <summary>
	/// True while the on-screen keyboard is open. Update then only polls KeyBoard and runs nothing
	/// else.
	/// </summary>
	private bool mKeyboardFlg;
	/// <summary>
	/// True while the help window is open. Update then routes input only to helpwindowfunc.
	/// </summary>
	private bool mIsHelpWinOpen;
	/// <summary>
	/// Screen scale values set in Start. calcoffset uses them to turn layout coordinates into world
	/// positions.
	/// </summary>
	private float mBasewidth;
	private float mBaseheight;
	private float mBaseScaleW;
	private float mBaseScaleH;
	private float mItemBaseScaleW;
	private float mItemBaseScaleH;
	private float mBaseOffsetY;
	/// <summary>
	/// 1 on screens narrower than 1024 pixels and 1.125 otherwise. Any value other than 1 makes
	/// calctouchoffset shrink touch rects toward the screen centre.
	/// </summary>
	private float mYtouchscale;
	private PackedSprite topbase_spr;
	private PackedSprite backbtn_spr;
	private PackedSprite cover_spr;
	private PackedSprite diffbtn_spr;
	private PackedSprite helpbtn_spr;
	private PackedSprite hide_spr;
	private PackedSprite selwin_spr;
	private PackedSprite selplate_spr;
	private PackedSprite selclose_spr;
	private PackedSprite lvgbar_spr;
	private PackedSprite lvgcur_spr;
	private PackedSprite lvgbtnl_spr;
	private PackedSprite lvgbtnr_spr;
	private PackedSprite brand_spr;
	private PackedSprite nekuiconspr;
	private PackedSprite[] exiconspr;
	private PackedSprite nowsavingspr;
	private PackedSprite switchcoverspr1;
	private PackedSprite switchcoverspr2;
	private PackedSprite window_spr;
	private PackedSprite tweeticon_spr;
	/// <summary>
	/// Keyword text being edited in the keyword window. It is written to TwitterKeywords[0] only
	/// when OK is pressed.
	/// </summary>
	private string inputstr;
	/// <summary>
	/// Which popup owns input after the sequence step: the keyword window, the updating wait, or a
	/// report window.
	/// </summary>
	private UITopLayout.WINKIND_ winKind;
	private PackedSprite rankmask_spr;
	private PackedSprite rankmask_spr2;
	public SpriteText basetext;
	public SpriteText basetextE;
	private SpriteText Chaptertext;
	private SpriteText Maptext;
	private SpriteText Moneytext;
	private SpriteText Leveltext;
	private SpriteText lucktext;
	private SpriteText hptext;
	private SpriteText nexttext;
	private SpriteText[] rankingtext;
	private SpriteText cautionmessage;
	/// <summary>
	/// Keyboard opened by the INPUT button. Update reads it only while mKeyboardFlg is set.
	/// </summary>
	private UnityEngine.TouchScreenKeyboard KeyBoard;
	/// <summary>
	/// Which level arrow is being held, so repeating only continues on the same arrow.
	/// </summary>
	private UITopLayout.REPKEY repKeyKind;
	/// <summary>
	/// Time left before the next auto-repeat of the held arrow.
	/// </summary>
	private float repeatwait;
	/// <summary>
	/// Time left to show the saving sprite; 0 means it is not shown.
	/// </summary>
	private float savingcounter;
	/// <summary>
	/// Drag state for the two slide switches. The Ofsx value keeps the finger's grab point relative
	/// to the knob.
	/// </summary>
	private bool isSlideSwitchDrugging;
	private float SlideSwitchActX;
	private float SlideSwitchOfsx;
	private bool isSlideSwitchDrugging2;
	private float SlideSwitchActX2;
	private float SlideSwitchOfsx2;
	/// <summary>
	/// A slide switch can only be grabbed while its Enable flag is true; a cover sprite is shown
	/// over it otherwise.
	/// </summary>
	private bool isHashSwitchEnable;
	private bool isFriendSwitchEnable;

	/// <summary>
	/// One sprite per map area (21 in all); eight menu buttons; four difficulty slots.
	/// </summary>
	private PackedSprite[] maptip_spr = new PackedSprite[21];
	private PackedSprite[] mapplate_spr = new PackedSprite[21];
	private PackedSprite[] button_spr = new PackedSprite[8];
	private PackedSprite[] selpar_spr = new PackedSprite[3];
	private PackedSprite[] selbtn_spr = new PackedSprite[4];
	private PackedSprite[] levelstar_spr = new PackedSprite[2];
	private PackedSprite[] windowbtn_spr = new PackedSprite[6];
	private SpriteText[] windowtext = new SpriteText[2];
	private PackedSprite[] helpwin_spr = new PackedSprite[14];
	private SpriteText[] helpwintext = new SpriteText[9];
	/// <summary>
	/// Working copy of the player values that this screen reads and edits.
	/// </summary>
	private UITopLayout.MTWORK Mt_Work = new UITopLayout.MTWORK();

	/// <summary>
	/// Frame indices in the UI_Top prefab. The code computes on them, for example top_dif_03_off -
	/// diff*2, brand01 + rank and top_map_00 + i, so the order of entries must follow the prefab
	/// and must not be changed.
	/// </summary>
	private enum ANIM_ : int
	{
		com_back_off,
		com_back_on,
		com_help_off,
		com_help_on,
		com_star,
		top_btn_bdg_off,
		top_btn_bdg_on,
		top_btn_chp_off,
		top_btn_chp_on,
		top_btn_itm_off,
		top_btn_itm_on,
		top_btn_lck_off,
		top_btn_lck_on,
		top_btn_mbs_off,
		top_btn_mbs_on,
		top_btn_noi_off,
		top_btn_noi_on,
		top_btn_sve_off,
		top_btn_sve_on,
		top_dif_00_off,
		top_dif_00_on,
		top_dif_01_off,
		top_dif_01_on,
		top_dif_02_off,
		top_dif_02_on,
		top_dif_03_off,
		top_dif_03_on,
		top_dif_sel_00_off,
		top_dif_sel_00_on,
		top_dif_sel_01_off,
		top_dif_sel_01_on,
		top_dis_sel_02_off,
		top_dif_sel_02_on,
		top_dif_sel_03_off,
		top_dif_sel_03_on,
		top_lvg_bar,
		top_lvg_knob,
		top_lvg_left_lck,
		top_lvg_left_off,
		top_lvg_left_on,
		top_lvg_right_lck,
		top_lvg_right_off,
		top_lvg_right_on,
		top_map_00,
		top_map_01,
		top_map_02,
		top_map_03,
		top_map_04,
		top_map_05,
		top_map_06,
		top_map_07,
		top_map_08,
		top_map_09,
		top_map_10,
		top_map_11,
		top_map_12,
		top_map_13,
		top_map_14,
		top_map_15,
		top_map_16,
		top_map_17,
		top_map_18,
		top_map_19,
		top_map_20,
		top_map_brd_00,
		top_map_brd_01,
		top_map_brd_02,
		top_map_brd_03,
		top_map_brd_04,
		top_map_brd_05,
		top_map_brd_06,
		top_map_brd_07,
		top_map_brd_08,
		top_map_brd_09,
		top_map_brd_10,
		top_map_brd_11,
		top_map_brd_12,
		top_map_cover,
		top_map_ico_00,
		top_map_ico_01,
		BlackMask,
		top_btn_fri_off,
		top_btn_fri_on,
		top_btn_mgl_off,
		top_btn_mgl_on,
		brand01,
		brand02,
		brand03,
		brand04,
		brand05,
		brand06,
		brand07,
		brand08,
		brand09,
		brand10,
		brand11,
		brand12,
		brand13,
		WinDif00,
		WinDif01,
		WinDif02,
		MinWin03,
		MinSwitch,
		MinInputOff,
		MinInputOn,
		ComCancelOff,
		ComCancelOn,
		ComCloseOff,
		ComCloseOn,
		ComIcoTwit,
		MinWin04,
		ComOkOff,
		ComOkOn,
		rankmask,
		rankmask2,
		Tweeton,
		nowsaving,
		SwCover,
		top_btn_bdg_offE,
		top_btn_bdg_onE,
		top_btn_chp_offE,
		top_btn_chp_onE,
		top_btn_fri_offE,
		top_btn_fri_onE,
		top_btn_itm_offE,
		top_btn_itm_onE,
		top_btn_mbs_offE,
		top_btn_mbs_onE,
		top_btn_mgl_offE,
		top_btn_mgl_onE,
		top_btn_noi_offE,
		top_btn_noi_onE,
		top_btn_sve_offE,
		top_btn_sve_onE,
		WinDif00E,
		top_dif_00_offE,
		top_dif_00_onE,
		top_dif_01_offE,
		top_dif_01_onE,
		top_dif_02_offE,
		top_dif_02_onE,
		top_dif_03_offE,
		top_dif_03_onE,
		top_dif_sel_00_offE,
		top_dif_sel_00_onE,
		top_dif_sel_01_offE,
		top_dif_sel_01_onE,
		top_dis_sel_02_offE,
		top_dif_sel_02_onE,
		top_dif_sel_03_offE,
		top_dif_sel_03_onE,
		ComCancelOffE,
		ComCancelOnE,
		com_help_offE,
		com_help_onE,
		ComOkOffE,
		ComOkOnE,
		MinInputOffE,
		MinInputOnE,
		MinWin03E,
	}
	/// <summary>
	/// Frame indices in the help prefab. hwina stores these same values as plain ints.
	/// </summary>
	private enum ANIMHLP_ : int
	{
		HelpBase,
		HelpLeftLck,
		HelpLeftOff,
		HelpLeftOn,
		HelpRightLck,
		HelpRightOff,
		HelpRightOn,
		HelpTopLck,
		HelpTopOff,
		HelpTopOn,
		HelpPlateOff,
		HelpPlateOn,
		HelpCloseOff,
		HelpCloseOn,
		HelpWinBtm,
		HelpWinMid,
		HelpWinTop,
		HelpTopLckE,
		HelpTopOffE,
		HelpTopOnE,
	}

	/// <summary>
	/// Slots of windowtext. In popups, BRAND_RANKING holds the title and LOCAL_RANKING the body.
	/// HELP is used as the count, so Start creates two texts.
	/// </summary>
	public enum TEXT_ : int
	{
		BRAND_RANKING,
		LOCAL_RANKING,
		HELP,
	}

	/// <summary>
	/// Slots of helpwintext. BTN2TITLE to BTN6TITLE must stay consecutive, because the jump-label
	/// loops add the jumppage index to BTN2TITLE.
	/// </summary>
	private enum HELPTEXT_ : int
	{
		TITLE,
		PAGE,
		COMMNENT,
		BTN2TITLE,
		BTN3TITLE,
		BTN4TITLE,
		BTN5TITLE,
		BTN6TITLE,
		BTNTUTTITLE,
		MAX,
	}

	/// <summary>
	/// Row of the MT_GetDecideDiff table, chosen from owned items in MT_LoadGlobalData.
	/// </summary>
	public enum DIFFMAP_ : int
	{
		MAP_0,
		MAP_1,
		MAP_2,
		MAP_3,
		NONE = 0xFF,
	}

	/// <summary>
	/// Slots of helpwin_spr. The order must match hwinx, hwiny, hwina and hwind. PAGEBTN2 equals 4,
	/// which helpwindowfunc uses as a literal offset.
	/// </summary>
	private enum HELPOBJ_ : int
	{
		WINDOW,
		CLOSEBTN,
		LEFTBTN,
		RIGHTBTN,
		PAGEBTN2,
		PAGEBTN3,
		PAGEBTN4,
		PAGEBTN5,
		PAGEBTN6,
		PAGEBTNT,
		FRAMETOP,
		FRAMEMID,
		FRAMEBTM,
		TOPBTN,
		MAX,
	}

	public enum WALLET_ : int
	{
		NONE,
		CHILD,
		PEOPLE,
		CELEBRITY,
	}

	/// <summary>
	/// Same numbering as DS_BTNID. FadeOutDelegate casts exit_mode, which is stored as a DS_BTNID,
	/// to this enum.
	/// </summary>
	public enum EXIT_ : int
	{
		FRIEND,
		NOIZE,
		EQUIP,
		BADGE,
		SCENA,
		MAB_S,
		COMM,
		SAVE,
		DEBUG,
		FIELD,
	}

	public enum DS_BTNID : int
	{
		FRIEND,
		NOIZE,
		EQUIP,
		BADGE,
		SCENA,
		MAB_S,
		COMM,
		SAVE,
		DEBUG,
		FIELD,
	}

	/// <summary>
	/// On-screen button index 0–7. It indexes btnx/btny, button_spr and the animation arrays in
	/// S_SeqMain and Start.
	/// </summary>
	public enum IOS_BTNID : int
	{
		NOISEREP,
		ITEM,
		BADGE,
		CHAPTER,
		MINIGAME,
		SAVEDATA,
		FRIENDMODE,
		COMMMODE,
		MAX,
	}

	/// <summary>
	/// Converts a screen button index into an exit id. For example, index 0 (NOISEREP) gives NOIZE,
	/// which FadeOutDelegate turns into loading "UI_NRep".
	/// </summary>
	public UITopLayout.DS_BTNID[] IOS2DS_ = new UITopLayout.DS_BTNID[]
	{
		UITopLayout.DS_BTNID.NOIZE,
		UITopLayout.DS_BTNID.EQUIP,
		UITopLayout.DS_BTNID.BADGE,
		UITopLayout.DS_BTNID.SCENA,
		UITopLayout.DS_BTNID.MAB_S,
		UITopLayout.DS_BTNID.SAVE,
		UITopLayout.DS_BTNID.FRIEND,
		UITopLayout.DS_BTNID.COMM,
	};

	/// <summary>
	/// RANK13 is index 12, the last place, used by the fourth ranking line in Start.
	/// </summary>
	public enum BRANDRANKING_ : int
	{
		RANK1,
		RANK2,
		RANK3,
		RANK4,
		RANK5,
		RANK6,
		RANK7,
		RANK8,
		RANK9,
		RANK10,
		RANK11,
		RANK12,
		RANK13,
	}

	/// <summary>
	/// Numeric values drive the difficulty animation offsets and are stored as
	/// PlayerParam.eDifficultyType.
	/// </summary>
	public enum DIFFICULTY_ : int
	{
		EASY,
		NORMAL,
		HARD,
		ULTIMATE,
		NONE = 0xFF,
	}

	/// <summary>
	/// Order must match the delegate array in SeqSub_Exec, which is indexed by this value.
	/// </summary>
	private enum SeqID : int
	{
		FadeIn,
		Wait,
		Main,
		Help_00,
		Help_01,
		FadeOut,
	}

	/// <summary>
	/// Slots of windowbtn_spr and of the updatewin tables. The CLOSE slot is reused as the single
	/// button of the updating and report windows.
	/// </summary>
	private enum WINDOWBTN_ : int
	{
		CLOSE,
		OK,
		SLIDE,
		INPUT,
		CANCEL,
		SLIDE2,
	}

	private enum WINKIND_ : int
	{
		NONE,
		WMAIN,
		UPDATING,
		COMPLETE,
		ERROR,
	}

	private enum REPKEY : int
	{
		NONE,
		LEFTKEY,
		RIGHTKEY,
	}

	public enum MENUTOPMODE_ : int
	{
		NORMAL,
		BLACK,
		NORMAL2,
	}

	/// <summary>
	/// Tests one bit of the flag word stored for map area imap. Start uses bit 1 to decide whether
	/// the area name or a fallback message is shown.
	/// </summary>
	public static bool Global_IsSetMenuMapFlg(ushort imap, ushort iflag)
	{
		PlayerParam param = PlayerParam.GetPlayerParam;
		if (((ushort)param.MenuMapFlags.MenuMapFlagArray[imap] & iflag) != 0) return true;
		return false;
	}

	/// <summary>
	/// Holds the values the screen edits. MT_LoadGlobalData fills it from PlayerParam, and only
	/// MT_SaveGlobalData writes level, difficulty, money and luck back.
	/// </summary>
	private class MTWORK
	{
		private const int BTL_PLY_HP_BASE = 200;
		private const int BTL_PLY_HP_COE = 50;

		/// <summary>
		/// The PlayerParam reference is read once, when the instance is created as a field of
		/// UITopLayout.
		/// </summary>
		private PlayerParam param = PlayerParam.GetPlayerParam;

		public MTWORK()
		{
			// Array sizes: two icons, BRAND_E_MAX brand ranks, 21 areas in brdMap, three help
			// buttons.
			icon = new ushort[2];
			brdRank = new ushort[BRAND_E_MAX];
			brdEff = new ushort[4];
			brdMap = new ushort[21];
			mapBtn = new ushort[2];
			helpBtn = new ushort[3];
		}

		/// <summary>
		/// Bitmask built from the FLG_ constants.
		/// </summary>
		public ushort flg { get; set; }
		public ushort[] icon { get; set; }
		public ushort iconCnt { get; set; }
		public ushort exit_mode { get; set; }
		public ushort lvNow { get; set; }
		public ushort lvMax { get; set; }
		public uint exp { get; set; }
		public ushort hpMax { get; set; }
		public ushort diff { get; set; }
		public ushort ptrAI { get; set; }
		public ushort cardFlg { get; set; }
		public uint money { get; set; }
		public uint luck { get; set; }
		public ushort[] brdRank { get; set; }
		public ushort[] brdEff { get; set; }
		public ushort[] brdMap { get; set; }
		/// <summary>
		/// 0 = main screen takes input; 1 = an overlay is open and the screen behind is dimmed; 2 =
		/// an overlay is closing. HideAnimation sets it back to 0 once the fade ends.
		/// </summary>
		public ushort mode { get; set; }
		public ushort field { get; set; }
		public ushort selMap { get; set; }
		/// <summary>
		/// Layout position of the level gauge cursor. x is kept between 216 and 816; y is gaugey.
		/// </summary>
		public UnityEngine.Vector2 lvgcur { get; set; }
		public ushort textU { get; set; }
		public ushort diffMap { get; set; }
		public ushort[] mapBtn { get; set; }
		public ushort wallet { get; set; }

		public ushort[] helpBtn { get; set; }
		public ushort helpPage { get; set; }

		public short fwait { get; set; }
		public short fmode { get; set; }
		public short fdraw { get; set; }

		public void setlvgcur(UnityEngine.Vector2 ivec)
		{
			lvgcur = ivec;
		}

		/// <summary>
		/// Base HP for a level. Level 1 gives 200 and level 10 gives 200 + 50*9 = 650.
		/// </summary>
		public short Battle_GetPlyHp(short ilevel)
		{
			return (short)(BTL_PLY_HP_BASE + BTL_PLY_HP_COE * (ilevel - 1));
		}

		// ネクのレベルとラックの最大値から、変換後のラック値を求める
		public uint MT_GetLuckNum(ushort ilvNow, ushort ilvMax)
		{
			uint lc = (uint)(65536 / (ilvNow * (99)) * ilvMax);
			return lc;
		}

		// ネクの所持金が財布の所持可能金額をオーバーしているかチェック
		public bool MT_NekuMoneyMaxCheck(ushort iwallet)
		{
			if (iwallet == (ushort)WALLET_.CELEBRITY)
			{
				if (money >= 9999999)
				{
					money = 9999999;
					return true;
				}
			}
			else if (iwallet == (ushort)WALLET_.PEOPLE)
			{
				if (money >= 999999)
				{
					money = 999999;
					return true;
				}
			}
			else if (iwallet == (ushort)WALLET_.CHILD)
			{
				if (money >= 99999)
				{
					money = 99999;
					return true;
				}
			}
			else /* iwallet == WALLET_NONE */
			{
				if (money >= 99999)
				{
					money = 99999;
					return true;
				}
			}
			return false;
		}

		public ushort MT_GetNekuWalletNum()
		{
			ushort ww;
			// Item ids are checked from the largest wallet down, so the first one the player owns
			// decides the result.
			if (ParameterUtility.GetItemNum(644) > 0)
			{
				ww = (ushort)WALLET_.CELEBRITY;
			}
			else if (ParameterUtility.GetItemNum(643) > 0)
			{
				ww = (ushort)WALLET_.PEOPLE;
			}
			else if (ParameterUtility.GetItemNum(642) > 0)
			{
				ww = (ushort)WALLET_.CHILD;
			}
			else
			{
				ww = (ushort)WALLET_.NONE;
			}
			return ww;
		}
		
		// セーブデータのロード
		public void MT_LoadGlobalData()
		{
			lvNow = param.Neku.LevelNow;
			lvMax = param.Neku.LevelMax;
			
			// At the level cap the next-level value is shown as 0.
			if(lvMax == PARAM_NEKULV_MAX)
			{
				exp = 0;
			}
			else
			{
				exp = param.Neku.Exp;
			}

			// Displayed max HP is the stored HP bonus plus the level base from Battle_GetPlyHp.
			hpMax = (ushort)(param.Neku.HPMax + Battle_GetPlyHp((short)lvNow));
			
			diff = (ushort)param.Neku.Difficulty;
			
			ptrAI = 0;
			cardFlg = 0;

			money = param.Neku.Yen;
			luck = param.Neku.Luck;

			field = (ushort)param.MenuMap;
			selMap = field;

			// Only areas 0–20 have their own ranking row. For any other area all BRAND_E_MAX ranks
			// are set to 0.
			if(field < 21)
			{
				for(int i = 0; i < BRAND_E_MAX; i++)
				{
					brdRank[i] = (ushort)param.Trend.TrendInfoArray[field].Ranking[i];
				}
			}
			else
			{
				for(int i = 0; i < BRAND_E_MAX; i++)
				{
					brdRank[i] = 0;
				}
			}
			for(int i = 0; i < 4; i++)
			{
				brdEff[i] = 0;
			}
			// First-place brand of each of the 21 areas. Start uses it to colour the map tiles and
			// their plates.
			for(int i = 0; i < 21; i++)
			{
				brdMap[i] = (ushort)param.Trend.TrendInfoArray[i].Ranking[0];
			}

			// The first owned item in this order sets the difficulty row. With none owned, row
			// MAP_0 allows only NORMAL.
			if(ParameterUtility.GetItemNum(742) > 0)
			{
				diffMap = (ushort)DIFFMAP_.MAP_3;
			}
			else if(ParameterUtility.GetItemNum(740) > 0)
			{
				diffMap = (ushort)DIFFMAP_.MAP_2;
			}
			else if(ParameterUtility.GetItemNum(743) > 0)
			{
				diffMap = (ushort)DIFFMAP_.MAP_1;
			}
			else
			{
				diffMap = (ushort)DIFFMAP_.MAP_0;
			}

			wallet = MT_GetNekuWalletNum();
		}

		// セーブデータへの書き込み
		public void MT_SaveGlobalData()
		{
			param.Neku.LevelNow = lvNow;
			param.Neku.Difficulty = (PlayerParam.eDifficultyType)diff;
			param.Neku.Yen = money;
			param.Neku.Luck = (ushort)luck;
			// The stored luck is cut down to 999.
			if(param.Neku.Luck > MENUTOP_LUCK_MAX)
			{
				param.Neku.Luck = MENUTOP_LUCK_MAX;
			}
		}

		// フラグ未取得かつ特定の地域にいる時は遷移させない
		public bool MT_SeqJumpChk_Batu()
		{
			if((ParameterUtility.GetItemNum(712) == 0) && 
				((int)param.MenuMap >= 37) && ((int)param.MenuMap <= 40))
			{
				return true;
			}
			return false;
		}

		/// <summary>
		/// Decides whether screen button isel (an IOS_BTNID) can be used. Four buttons each need an
		/// item; COMMMODE also fails when MT_SeqJumpChk_Batu is true. ITEM, BADGE and SAVEDATA
		/// always pass.
		/// </summary>
		public bool MT_SeqJumpChk(short isel)
		{
			if(isel == (short)IOS_BTNID.FRIENDMODE)
			{
				if(ParameterUtility.GetItemNum(746) == 0)
				{
					return false;
				}
			}
			else if(isel == (short)IOS_BTNID.NOISEREP)
			{
				if(ParameterUtility.GetItemNum(744) == 0)
				{
					return false;
				}
			}
			else if(isel == (short)IOS_BTNID.CHAPTER)
			{
				if(ParameterUtility.GetItemNum(712) == 0)
				{
					return false;
				}
			}
			else if(isel == (short)IOS_BTNID.MINIGAME)
			{
				if(ParameterUtility.GetItemNum(745) == 0)
				{
					return false;
				}
			}
			else if(isel == (short)IOS_BTNID.COMMMODE)
			{
				if(ParameterUtility.GetItemNum(746) == 0)
				{
					return false;
				}
				if(MT_SeqJumpChk_Batu())
				{
					return false;
				}
			}
			return true;
		}

		/// <summary>
		/// Looks up the difficulty shown in list slot idiff for row idiffMap. Row MAP_2 gives HARD,
		/// NORMAL, EASY, NONE, so three slots appear and slot 0 selects HARD. NONE slots are
		/// hidden.
		/// </summary>
		public DIFFICULTY_ MT_GetDecideDiff(ushort idiff, ushort idiffMap)
		{
			DIFFICULTY_[,] difftbl = new DIFFICULTY_[ , ]
			{
				{ (DIFFICULTY_.NORMAL),		(DIFFICULTY_.NONE),		(DIFFICULTY_.NONE),		(DIFFICULTY_.NONE)},
				{ (DIFFICULTY_.NORMAL),		(DIFFICULTY_.EASY),		(DIFFICULTY_.NONE),		(DIFFICULTY_.NONE)},
				{ (DIFFICULTY_.HARD),		(DIFFICULTY_.NORMAL),	(DIFFICULTY_.EASY),		(DIFFICULTY_.NONE)},
				{ (DIFFICULTY_.ULTIMATE),	(DIFFICULTY_.HARD),		(DIFFICULTY_.NORMAL),	(DIFFICULTY_.EASY)}
			};
			return difftbl[idiffMap, idiff];
		}
	}

	/// <summary>
	/// Extra y offset for every text: 0 for Japanese and 5 for other languages, set in Start.
	/// </summary>
	private static float langtextofsy = 0;

	/// <summary>
	/// Clears the per-screen work state, then loads the player values. Start calls it before it
	/// builds the map tiles, buttons and difficulty button, because those read brdMap, diff and the
	/// item checks.
	/// </summary>
	public void S_Init()
	{
		isExit = false;
		wait = 0;
		Mt_Work.flg = 0;
		Mt_Work.icon[0] = 0;
		Mt_Work.icon[1] = 0;
		Mt_Work.iconCnt = 0;
		Mt_Work.exit_mode = 0;
		Mt_Work.mode = 0;
		Mt_Work.textU = 0;
		Mt_Work.mapBtn[0] = 0;
		Mt_Work.mapBtn[1] = 0;
		Mt_Work.fwait = 0;
		Mt_Work.fmode = 0;
		Mt_Work.fdraw = 0;
		for(int i = 0; i < 3; i++)
		{
			Mt_Work.helpBtn[i] = 0;
		}
		Mt_Work.helpPage = 0;

		// ロードしたデータをワークにセット
		Mt_Work.MT_LoadGlobalData();
	}

	private void SeqSub_Chg(UITopLayout.SeqID iSeq)
	{
		SubSeq = iSeq;
	}

	public delegate void subseq();
	/// <summary>
	/// Runs the handler for SubSeq. The array is rebuilt on every call and indexed by the enum
	/// value, so its order must follow SeqID.
	/// </summary>
	private void SeqSub_Exec()
	{
		UITopLayout.subseq[] state = new UITopLayout.subseq[]
		{
			S_SeqFadeIn,
			S_SeqWait,
			S_SeqMain,
			S_SeqHelp_00,
			S_SeqHelp_01,
			S_SeqFadeOut
		};

		state[(int)SubSeq]();
	}

	/// <summary>
	/// Starts at FadeIn (0). S_SeqFadeIn switches to Main on its first run.
	/// </summary>
	private UITopLayout.SeqID SubSeq;

	public void S_SeqFadeIn()
	{
		SeqSub_Chg(UITopLayout.SeqID.Main);
	}

	public void S_SeqWait()
	{
		// Counts the public wait field down one step per frame. At zero it asks for the help text
		// and moves to Help_00, which goes back to Main.
		if(wait > 0)
		{
			wait--;
		}
		else
		{
			Mt_Work.textU = (ushort)UITopLayout.TEXT_.HELP;
			Mt_Work.flg |= UITopLayout.FLG_TEXT_UPDATE_U;
			SeqSub_Chg(UITopLayout.SeqID.Help_00);
		}
	}

	/// <summary>
	/// メイン処理.
	/// </summary>
	public void S_SeqMain()
	{

		// The four arrays follow IOS_BTNID order: off and pressed frames, Japanese and E versions.
		UITopLayout.ANIM_[] lyMenuAnim = new UITopLayout.ANIM_[]
		{
			ANIM_.top_btn_noi_off,
			ANIM_.top_btn_itm_off,
			ANIM_.top_btn_bdg_off,
			ANIM_.top_btn_chp_off,
			ANIM_.top_btn_mbs_off,
			ANIM_.top_btn_sve_off,
			ANIM_.top_btn_fri_off,
			ANIM_.top_btn_mgl_off,
		};
		UITopLayout.ANIM_[] lyMenuAnimE = new UITopLayout.ANIM_[]
		{
			ANIM_.top_btn_noi_offE,
			ANIM_.top_btn_itm_offE,
			ANIM_.top_btn_bdg_offE,
			ANIM_.top_btn_chp_offE,
			ANIM_.top_btn_mbs_offE,
			ANIM_.top_btn_sve_offE,
			ANIM_.top_btn_fri_offE,
			ANIM_.top_btn_mgl_offE,
		};
		UITopLayout.ANIM_[] lyMenuSelAnim = new UITopLayout.ANIM_[]
		{
			ANIM_.top_btn_noi_on,
			ANIM_.top_btn_itm_on,
			ANIM_.top_btn_bdg_on,
			ANIM_.top_btn_chp_on,
			ANIM_.top_btn_mbs_on,
			ANIM_.top_btn_sve_on,
			ANIM_.top_btn_fri_on,
			ANIM_.top_btn_mgl_on,
		};
		UITopLayout.ANIM_[] lyMenuSelAnimE = new UITopLayout.ANIM_[]
		{
			ANIM_.top_btn_noi_onE,
			ANIM_.top_btn_itm_onE,
			ANIM_.top_btn_bdg_onE,
			ANIM_.top_btn_chp_onE,
			ANIM_.top_btn_mbs_onE,
			ANIM_.top_btn_sve_onE,
			ANIM_.top_btn_fri_onE,
			ANIM_.top_btn_mgl_onE,
		};

		// After an exit is chosen, input stops until the fade-out loads the next scene.
		if((Mt_Work.flg & FLG_SEQ_END) != 0) return;

		if(Mt_Work.mode == 0)
		{
			if((Mt_Work.flg & FLG_BAR_DRAG) != 0)
			{
				// The drag continues while the touch is active anywhere on the 960x640 screen. It
				// ends on the first frame the touch is not active.
				if(mUITouch.isActiveRect(new UnityEngine.Rect(1f, 1f, 960f, 640f)))
				{
					UnityEngine.Vector2 mpos = mUITouch.OPosition;
					// On the larger layout this undoes calctouchoffset's x inset (1 / 0.9375 ≈
					// 1.0667), so the cursor follows the finger. Example: touch at 700 gives (220
					// * 1.0667) + 480 ≈ 714.7.
					float gpos = ((mpos.x - 480f) * (mYtouchscale == 1f ? 1f : 1.0666667f) + 480f);
					Mt_Work.setlvgcur(new UnityEngine.Vector2(gpos, gaugey));
					if(Mt_Work.lvgcur.x > 816f)
					{
						Mt_Work.setlvgcur(new UnityEngine.Vector2(816f, gaugey));
					}
					else if(Mt_Work.lvgcur.x < gaugex)
					{
						Mt_Work.setlvgcur(new UnityEngine.Vector2(gaugex, gaugey));
					}
					// PosSet works out the level from the raw cursor x, while the cursor itself
					// keeps following the finger. It only snaps to the level's position when the
					// drag ends.
					S_lvGauge_PosSet();

					S_lvGauge_GetBarScale((short)Mt_Work.lvgcur.x);
				}
				else
				{
					// On release the cursor snaps to the exact position of the chosen level, and
					// both drag bits are cleared.
					S_lvGauge_lv2pos();
					S_lvGauge_GetBarScale((short)Mt_Work.lvgcur.x);
					Mt_Work.flg = (ushort)(Mt_Work.flg & ~(FLG_BAR_DRAG | FLG_LVG_DRAG));
				}
			}
			else
			{
				// 難易度ボタン
				const UInt16 eNekuNameSelectRectX = 824;
				const UInt16 eNekuNameSelectRectY = 358;
				const UInt16 eNekuNameSelectRectW = 128;
				const UInt16 eNekuNameSelectRectH = 80;

				// As with every button on this screen, a click-rect hit whose rect is no longer
				// active fires the action, and a hit that is still active shows the pressed frame.
				if(mUITouch.isClickRect(calctouchoffset(new UnityEngine.Rect(eNekuNameSelectRectX, eNekuNameSelectRectY, eNekuNameSelectRectW, eNekuNameSelectRectH))))
				{
					if(!mUITouch.isActiveRect(calctouchoffset(new UnityEngine.Rect(eNekuNameSelectRectX, eNekuNameSelectRectY, eNekuNameSelectRectW, eNekuNameSelectRectH))))
					{
						SoundManager.PlaySE(SoundManager.eSELabel.SE_UI_windowopen);
						// Difficulty frames are laid out 00..03 in off/on pairs. diff 0 gives
						// top_dif_03_off and diff 1 gives two frames earlier, top_dif_02_off.
						diffbtn_spr.PlayAnim((isJP ? (int)ANIM_.top_dif_03_off : (int)ANIM_.top_dif_03_offE) - Mt_Work.diff * 2);
						// Opens the difficulty list. The dim fade starts in mode 1 and diffwin_set
						// places the list for the current row.
						Mt_Work.flg |= FLG_BTLLV_DRAG;
						Mt_Work.mode = 1;
						mOnAnimation = true;
						mHideAnimCount = 1f;
						diffwin_set();
						mUITouch.ResetState();
						return;
					}
					diffbtn_spr.PlayAnim((isJP ? (int)ANIM_.top_dif_03_on : (int)ANIM_.top_dif_03_onE) - Mt_Work.diff * 2);
				}
				else
				{
					diffbtn_spr.PlayAnim((isJP ? (int)ANIM_.top_dif_03_off : (int)ANIM_.top_dif_03_offE) - Mt_Work.diff * 2);
				}
				// The eight menu buttons are 130x116 rects at btnx/btny.
				for (int i = 0; i < 8; i++)
				{
					if(mUITouch.isClickRect(calctouchoffset(new UnityEngine.Rect(btnx[i], btny[i], 130f, 116f))))
					{
						if(!mUITouch.isActiveRect(calctouchoffset(new UnityEngine.Rect(btnx[i], btny[i], 130f, 116f))))
						{
							mUITouch.ResetState();
							// A locked button only shows the locked frame when tapped.
							if(Mt_Work.MT_SeqJumpChk((short)i))
							{
								SoundManager.PlaySE(SoundManager.eSELabel.Menu_Mscratch);
								button_spr[i].PlayAnim((int)(isJP ? lyMenuAnim[i] : lyMenuAnimE[i]));
								// Stores the exit target. MT_SaveGlobalData is called before the
								// fade so that edited level and difficulty are kept.
								Mt_Work.exit_mode = (ushort)IOS2DS_[i];
								if (Mt_Work.exit_mode == (ushort)DS_BTNID.MAB_S) SoundManager.PlaySE(SoundManager.eSELabel.Menu_Mexit);
								Mt_Work.flg |= FLG_SEQ_END;
								mExitFlg = true;
								Mt_Work.MT_SaveGlobalData();
								return;
							}
							button_spr[i].PlayAnim((int)ANIM_.top_btn_lck_off);
						}
						else if(Mt_Work.MT_SeqJumpChk((short)i))
						{
							button_spr[i].PlayAnim((int)(isJP ? lyMenuSelAnim[i] : lyMenuSelAnimE[i]));
						}
						else
						{
							button_spr[i].PlayAnim((int)ANIM_.top_btn_lck_off);
						}
					}
					else if(Mt_Work.MT_SeqJumpChk((short)i))
					{
						button_spr[i].PlayAnim((int)(isJP ? lyMenuAnim[i] : lyMenuAnimE[i]));
					}
					else
					{
						button_spr[i].PlayAnim((int)ANIM_.top_btn_lck_off);
					}
				}
				const UInt16 eTagHelpBtnRectX = 728;
				const UInt16 eTagHelpBtnRectY = 4;
				const UInt16 eTagHelpBtnRectW = 94;
				const UInt16 eTagHelpBtnRectH = 62;
				// ヘルプボタン
				if(mUITouch.isClickRect(calctouchoffset(new UnityEngine.Rect(eTagHelpBtnRectX, eTagHelpBtnRectY, eTagHelpBtnRectW, eTagHelpBtnRectH))))
				{
					if(!mUITouch.isActiveRect(calctouchoffset(new UnityEngine.Rect(eTagHelpBtnRectX, eTagHelpBtnRectY, eTagHelpBtnRectW, eTagHelpBtnRectH))))
					{
						helpbtn_spr.PlayAnim(isJP ? (int)ANIM_.com_help_off : (int)ANIM_.com_help_offE);
						SoundManager.PlaySE(SoundManager.eSELabel.SE_UI_windowopen);
						HelpWindowSet();
						mUITouch.ResetState();
					}
					else
					{
						helpbtn_spr.PlayAnim(isJP ? (int)ANIM_.com_help_on : (int)ANIM_.com_help_onE);
					}
				}
				else
				{
					helpbtn_spr.PlayAnim(isJP ? (int)ANIM_.com_help_off : (int)ANIM_.com_help_offE);
				}

				// Also handles the tweet button, which opens the keyword window.
				backbtnfunc();

				const UInt16 eCotrollLifeBarTouchRectX = 216;
				const UInt16 eCotrollLifeBarTouchRectY = 572;
				const UInt16 eCotrollLifeBarTouchRectW = 600;
				const UInt16 eCotrollLifeBarTouchRectH = 68;

				// Touching anywhere on the gauge strip starts a drag. The arrow buttons are only
				// checked when the strip is not touched.
				if(mUITouch.isActiveRect(calctouchoffset(new UnityEngine.Rect(eCotrollLifeBarTouchRectX, eCotrollLifeBarTouchRectY, eCotrollLifeBarTouchRectW, eCotrollLifeBarTouchRectH))))
				{
					Mt_Work.flg |= (FLG_BAR_DRAG | FLG_LVG_DRAG);
				}
				else
				{
					const UInt16 eCotrollLifeBarValueDownConstraintTouchRectX = 76;
					const UInt16 eCotrollLifeBarValueDownConstraintTouchRectY = 572;
					const UInt16 eCotrollLifeBarValueDownConstraintTouchRectW = 120;
					const UInt16 eCotrollLifeBarValueDownConstraintTouchRectH = 62;

					// レベルゲージ 減少タッチ
					if(Mt_Work.lvNow > 1)
					{
						if(mUITouch.isClickRect(calctouchoffset(new UnityEngine.Rect(eCotrollLifeBarValueDownConstraintTouchRectX, eCotrollLifeBarValueDownConstraintTouchRectY, eCotrollLifeBarValueDownConstraintTouchRectW, eCotrollLifeBarValueDownConstraintTouchRectH))))
						{
							if(mUITouch.isActiveRect(calctouchoffset(new UnityEngine.Rect(eCotrollLifeBarValueDownConstraintTouchRectX, eCotrollLifeBarValueDownConstraintTouchRectY, eCotrollLifeBarValueDownConstraintTouchRectW, eCotrollLifeBarValueDownConstraintTouchRectH))))
							{
								// The first press acts at once and arms a 0.5 s delay. While the
								// arrow stays held, repeatwait drops by the frame time, and each
								// firing adds 0.1 s. This gives one step after 0.5 s and then
								// about ten steps per second.
								if(repKeyKind != REPKEY.LEFTKEY || 
									(repKeyKind == REPKEY.LEFTKEY &&
									((repeatwait -= UnityEngine.Time.deltaTime) <= 0f)))
								{
									SoundManager.PlaySE(SoundManager.eSELabel.SE_UI_gageslide);
									Mt_Work.lvNow--;
									S_lvGauge_lv2pos();
									S_lvGauge_GetBarScale((short)Mt_Work.lvgcur.x);
									Leveltextdraw();
									lvgbtnl_spr.PlayAnim((int)ANIM_.top_lvg_left_on);
									if(repKeyKind != REPKEY.LEFTKEY)
									{
										repKeyKind = REPKEY.LEFTKEY;
										repeatwait = FirstRepeatCount;
									}
									else
									{
										repeatwait += RepeatCount;
									}
								}
							}
							else
							{
								lvgbtnl_spr.PlayAnim((int)ANIM_.top_lvg_left_off);
								repKeyKind = REPKEY.NONE;
								mUITouch.ResetState();
							}
						}
						else
						{
							lvgbtnl_spr.PlayAnim((int)ANIM_.top_lvg_left_off);
							if(repKeyKind == REPKEY.LEFTKEY)
							{
								repKeyKind = REPKEY.NONE;
								mUITouch.ResetState();
							}
						}
					}
					else
					{
						lvgbtnl_spr.PlayAnim((int)ANIM_.top_lvg_left_lck);
						if(repKeyKind == REPKEY.LEFTKEY)
						{
							repKeyKind = REPKEY.NONE;
							mUITouch.ResetState();
						}
					}

					const UInt16 eCotrollLifeBarValueUpConstraintTouchRectX = 832;
					const UInt16 eCotrollLifeBarValueUpConstraintTouchRectY = 572;
					const UInt16 eCotrollLifeBarValueUpConstraintTouchRectW = 120;
					const UInt16 eCotrollLifeBarValueUpConstraintTouchRectH = 62;

					// レベルゲージ 加算タッチ
					if(Mt_Work.lvNow < Mt_Work.lvMax)
					{
						if(mUITouch.isClickRect(calctouchoffset(new UnityEngine.Rect(eCotrollLifeBarValueUpConstraintTouchRectX, eCotrollLifeBarValueUpConstraintTouchRectY, eCotrollLifeBarValueUpConstraintTouchRectW, eCotrollLifeBarValueUpConstraintTouchRectH))))
						{
							if(mUITouch.isActiveRect(calctouchoffset(new UnityEngine.Rect(eCotrollLifeBarValueUpConstraintTouchRectX, eCotrollLifeBarValueUpConstraintTouchRectY, eCotrollLifeBarValueUpConstraintTouchRectW, eCotrollLifeBarValueUpConstraintTouchRectH))))
							{
								if(repKeyKind != REPKEY.RIGHTKEY || 
									(repKeyKind == REPKEY.RIGHTKEY &&
									((repeatwait -= UnityEngine.Time.deltaTime) <= 0f)))
								{
									SoundManager.PlaySE(SoundManager.eSELabel.SE_UI_gageslide);
									Mt_Work.lvNow++;
									S_lvGauge_lv2pos();
									S_lvGauge_GetBarScale((short)Mt_Work.lvgcur.x);
									Leveltextdraw();
									lvgbtnr_spr.PlayAnim((int)ANIM_.top_lvg_right_on);
									if(repKeyKind != REPKEY.RIGHTKEY)
									{
										repKeyKind = REPKEY.RIGHTKEY;
										repeatwait = FirstRepeatCount;
									}
									else
									{
										repeatwait += RepeatCount;
									}
								}
							}
							else
							{
								lvgbtnr_spr.PlayAnim((int)ANIM_.top_lvg_right_off);
								repKeyKind = REPKEY.NONE;
								mUITouch.ResetState();
							}
						}
						else
						{
							lvgbtnr_spr.PlayAnim((int)ANIM_.top_lvg_right_off);
							if(repKeyKind == REPKEY.RIGHTKEY)
							{
								repKeyKind = REPKEY.NONE;
								mUITouch.ResetState();
							}
						}
					}
					else
					{
						lvgbtnr_spr.PlayAnim((int)ANIM_.top_lvg_right_lck);
						if(repKeyKind == REPKEY.RIGHTKEY)
						{
							repKeyKind = REPKEY.NONE;
							mUITouch.ResetState();
						}
					}
				}
			}
		}
		// 切り替え選択画面内
		else if(winKind == WINKIND_.NONE)
		{
			for(int i = 0; i < 4; i++)
			{
				// First pass: draw each visible slot with the current difficulty highlighted.
				DIFFICULTY_ workdiff = Mt_Work.MT_GetDecideDiff((ushort)i, Mt_Work.diffMap);
				if(workdiff != DIFFICULTY_.NONE)
				{
					if((ushort)workdiff == Mt_Work.diff)
					{
						selbtn_spr[i].PlayAnim((isJP ? (int)ANIM_.top_dif_sel_03_on : (int)ANIM_.top_dif_sel_03_onE) - (int)workdiff * 2);
					}
					else
					{
						selbtn_spr[i].PlayAnim((isJP ? (int)ANIM_.top_dif_sel_03_off : (int)ANIM_.top_dif_sel_03_offE) - (int)workdiff * 2);
					}
				}
			}
			for(int i = 0; i < 4; i++)
			{
				DIFFICULTY_ workdiff = Mt_Work.MT_GetDecideDiff((ushort)i, Mt_Work.diffMap);
				if(workdiff == DIFFICULTY_.NONE)
				{
					selbtn_spr[i].Hide(true);
				}
				else
				{
					selbtn_spr[i].Hide(false);
					// Slot rects are 492x104 and stacked from the window's top. For example, with
					// three slots the window top is basey[2] = 122, so slot 0 starts at y 190.
					if(mUITouch.isClickRect(calctouchoffset(new UnityEngine.Rect(234f, (float)(basey[selbtnnum] + diffsely[i]), 492f, 104f))))
					{
						if(!mUITouch.isActiveRect(calctouchoffset(new UnityEngine.Rect(234f, (float)(basey[selbtnnum] + diffsely[i]), 492f, 104f))))
						{
							SoundManager.PlaySE(SoundManager.eSELabel.Menu_Msystem_execute);
							selbtn_spr[i].PlayAnim((isJP ? (int)ANIM_.top_dif_sel_03_off : (int)ANIM_.top_dif_sel_03_offE) - (int)workdiff * 2);
							// Clears only FLG_BTLLV_DRAG, using an xor mask.
							Mt_Work.flg = (ushort)(Mt_Work.flg & (FLG_BTLLV_DRAG ^ 0xFFFF));
							// The choice takes effect at once. Mode 0 starts the closing fade, and
							// at the end of it HideAnimation hides the list and redraws
							// diffbtn_spr.
							Mt_Work.diff = (ushort)workdiff;
							Mt_Work.mode = 0;
							mOnAnimation = true;
							mHideAnimCount = 1f;
							mUITouch.ResetState();
						}
						else
						{
							selbtn_spr[i].PlayAnim((isJP ? (int)ANIM_.top_dif_sel_03_on : (int)ANIM_.top_dif_sel_03_onE) - (int)workdiff * 2);
							// While one slot is held down, the other visible slots are shown
							// unpressed.
							for (int k = 0; k < 4; k++)
							{
								if(k != i)
								{
									DIFFICULTY_ workdiff2 = Mt_Work.MT_GetDecideDiff((ushort)k, Mt_Work.diffMap);
									if(workdiff2 != DIFFICULTY_.NONE)
									{
										selbtn_spr[k].PlayAnim((isJP ? (int)ANIM_.top_dif_sel_03_off : (int)ANIM_.top_dif_sel_03_offE) - (int)workdiff2 * 2);
									}
								}
							}
						}
					}
				}
			}
			// The close button leaves the difficulty unchanged.
			if(mUITouch.isClickRect(calctouchoffset(new UnityEngine.Rect(636f, (float)(basey[selbtnnum] + 8), 92f, 52f))))
			{
				if(!mUITouch.isActiveRect(calctouchoffset(new UnityEngine.Rect(636f, (float)(basey[selbtnnum] + 8), 92f, 52f))))
				{
					SoundManager.PlaySE(SoundManager.eSELabel.SE_UI_windowclose);
					Mt_Work.flg = (ushort)(Mt_Work.flg & (FLG_BTLLV_DRAG ^ 0xFFFF));
					Mt_Work.mode = 0;
					mOnAnimation = true;
					mHideAnimCount = 1f;
					mUITouch.ResetState();
					selclose_spr.PlayAnim((int)ANIM_.ComCloseOff);
					return;
				}
				selclose_spr.PlayAnim((int)ANIM_.ComCloseOn);
			}
			else
			{
				selclose_spr.PlayAnim((int)ANIM_.ComCloseOff);
			}
		}
	}

	/// <summary>
	/// 難易度リストウィンドウのセットアップ
	/// </summary>
	private void diffwin_set()
	{
		selbtnnum = -1;
		for (int i = 0; i < 4; i++)
		{
			if(Mt_Work.MT_GetDecideDiff((ushort)i, Mt_Work.diffMap) != DIFFICULTY_.NONE)
			{
				selbtnnum++;
			}
		}
		// If no slot were visible, the list is abandoned and the screen goes straight back to mode
		// 0 with no fade.
		if(selbtnnum < 0)
		{
			Mt_Work.flg = (ushort)(Mt_Work.flg & (FLG_BTLLV_DRAG ^ 0xFFFF));
			Mt_Work.mode = 0;
			mOnAnimation = false;
			mHideAnimCount = 0f;
		}
		else
		{
			const float eCursorFloatingPositionZ	= 14f;
			// The window, its bottom plate and selbtnnum separator bars are positioned from
			// basey[selbtnnum]. For row MAP_3 that is y 68, with bars at 68 + 72, 178 and 284.
			selwin_spr.transform.position = calcoffset(new UnityEngine.Vector3(222f, (float)(basey[selbtnnum] + 0.5f), eCursorFloatingPositionZ));
			selwin_spr.Hide(false);
			selplate_spr.transform.position = calcoffset(new UnityEngine.Vector3(222f, (float)(basey[selbtnnum] + d3ofsy[selbtnnum] + 0.5f), eCursorFloatingPositionZ));
			selplate_spr.Hide(false);
			for (int k = 0; k < selbtnnum; k++)
			{
				selpar_spr[k].transform.position = calcoffset(new UnityEngine.Vector3(222f, (float)(basey[selbtnnum] + d3ofsy[k] + 0.5f), eCursorFloatingPositionZ));
				selpar_spr[k].Hide(false);
			}
			const float eDFCPTableOutsideWindowClose = 13.9f;
			selclose_spr.transform.position = calcoffset(new UnityEngine.Vector3(636f, (float)(basey[selbtnnum] + 8), eDFCPTableOutsideWindowClose));
			selclose_spr.Hide(false);

			const float eDFCPTableInsideWindowCursor = 13.9f;
			for (int j = 0; j < 4; j++)
			{
				selbtn_spr[j].transform.position = calcoffset(new UnityEngine.Vector3(234f, (float)(basey[selbtnnum] + diffsely[j]), eDFCPTableInsideWindowCursor));
			}
		}
	}

	public void S_SeqHelp_00()
	{
		SeqSub_Chg(UITopLayout.SeqID.Main);
	}

	public void S_SeqHelp_01()
	{
		SeqSub_Chg(UITopLayout.SeqID.Main);
	}

	public void S_SeqFadeOut()
	{
	}

	/// <summary>
	/// バー座標の計算.
	/// </summary>
	public void S_lvGauge_lv2pos()
	{
		ushort lv = Mt_Work.lvNow;
		ushort lvmax = Mt_Work.lvMax;
		ushort xmove;

		if(lv == lvmax)
		{
			xmove = 816;
		}
		else
		{
			float gw = GAUGEWIDTH / (lvmax - 1);
			xmove = (ushort)(216 + ((lv - 1) * gw));
		}
		Mt_Work.setlvgcur(new UnityEngine.Vector2(xmove, gaugey));
	}

	/// <summary>
	/// ドラッグ先でのレベル計算とバー配置変更.
	/// </summary>
	public void S_lvGauge_PosSet()
	{
		ushort lvmax = Mt_Work.lvMax;
		ushort poslv = (ushort)Mt_Work.lvgcur.x;

		if(lvmax == 1)
		{
			// With a single level, Leveltextdraw runs before lvNow is set to 1 and the cursor is
			// pinned at the right end.
			if(Mt_Work.lvNow != 1)
			{
				Leveltextdraw();
			}
			Mt_Work.lvNow = 1;
			Mt_Work.setlvgcur(new UnityEngine.Vector2(816f, gaugey));
		}
		else
		{
			float gw = GAUGEWIDTH / (lvmax - 1);
			float wk;
			int sitei = (int)((poslv - gaugex) / gw);
			wk = (poslv - gaugex) - (gw * sitei);

			ushort workLevel;
			if(wk > (gw / 2.0f))
			{
				workLevel = (ushort)(sitei + 2);
			}
			else
			{
				workLevel = (ushort)(sitei + 1);
			}

			// Keeps the result within 1..lvMax.
			if(workLevel > Mt_Work.lvMax)
			{
				workLevel = (ushort)Mt_Work.lvMax;
			}
			else if(workLevel < 1)
			{
				workLevel = 1;
			}

			if(workLevel != Mt_Work.lvNow)
			{
				Mt_Work.lvNow = workLevel;
				Leveltextdraw();
			}
		}
	}

	/// <summary>
	/// バー配置変更.
	/// </summary>
	/// <returns>The bar scale.</returns>
	/// <param name="ix">buf.x</param>
	public float S_lvGauge_GetBarScale(short ix)
	{
		float xxof = ix;
		float lvgwscale;
		
		if(xxof <= 216)
		{
			lvgbar_spr.Hide(true);
			lvgwscale = 0;
		}
		else
		{
			if(ix == 816)
			{
				lvgwscale = 300f;
			}
			else
			{
				lvgwscale = (300f * (((float)xxof - 216f) / GAUGEWIDTH));
			}
			lvgbar_spr.transform.localScale = new UnityEngine.Vector3(lvgwscale, mItemBaseScaleH, 1f);
			lvgbar_spr.Hide(false);
		}

		const float eCurPosZ	= 15.9f;
		// The knob is drawn 18 units left of the cursor x.
		lvgcur_spr.transform.position = calcoffset(new UnityEngine.Vector3(ix - 18, 572, eCurPosZ));

		return lvgwscale;
	}

	/// <summary>
	/// Runs when the fade-in ends. It enables per-frame input, shows the saving sprite if the
	/// autosave left a counter, and unregisters itself so that it runs only once.
	/// </summary>
	private void FadeinDelegate()
	{
		mMainFlg = true;
		mUITouch.ResetState();
		if(savingcounter > 0)
		{
			nowsavingspr.gameObject.active = true;
		}
		Global.CameraFade.RemoveFadeEndFunction(FadeinDelegate);
	}
	
	/// <summary>
	/// Runs when the fade to white ends. It frees the message tables, then leaves the screen
	/// according to exit_mode.
	/// </summary>
	private void FadeOutDelegate()
	{
		Terminate();

		switch((EXIT_)Mt_Work.exit_mode)
		{
		// These two exits stop the menu music and set BGMStart, which Start checks to restart the
		// menu BGM when this screen is entered again.
		case EXIT_.MAB_S:
		case EXIT_.FIELD:
			// フィールドに飛ぶのと特殊すぎるので、BGMストップを外部へ設定
			// ミニゲーム 予防線
			SoundManager.StopBGM(0.2f);
			PlayerParam.GetPlayerParam.MenuFlag |= PlayerParam.eMenuFlag.BGMStart;
			break;
		}

		// Each exit loads its own scene. FIELD returns to the field through FieldManager, and
		// DEBUG or any other value loads "Debug".
		switch((EXIT_)Mt_Work.exit_mode)
		{
		case EXIT_.BADGE: UnityEngine.Application.LoadLevel("UI_Badge"); break;
		case EXIT_.EQUIP: UnityEngine.Application.LoadLevel("UI"); break;
		case EXIT_.FIELD:
			Global.GetFieldParam().EnterMode = FieldParam.FLD_ENTERMODE.MENU;
			FieldManager.Enter();
			break;
		case EXIT_.MAB_S: 
			MiscParam.GetMiscParam.mbsMenuKind = MiscParam.MBSMENU_.MULTIENTER;
			UnityEngine.Application.LoadLevel("UI_MbsRank");
			break;  
		case EXIT_.NOIZE: UnityEngine.Application.LoadLevel("UI_NRep"); break;
		case EXIT_.SAVE: UnityEngine.Application.LoadLevel("UI_Record"); break;
		case EXIT_.SCENA: UnityEngine.Application.LoadLevel("UI_Chapter"); break;
		case EXIT_.FRIEND: UnityEngine.Application.LoadLevel("UI_FriendList"); break;
		case EXIT_.COMM: UnityEngine.Application.LoadLevel("UI_Commu"); break;
		default: UnityEngine.Application.LoadLevel("Debug"); break;
		}

		Global.CameraFade.RemoveFadeEndFunction(FadeOutDelegate);
	}

	/// <summary>
	/// Maps a layout point (top-left origin, y down) to world space centred on the screen. On the
	/// 1440-wide setup the scale is 1.5, so layout (480, 320) becomes (0, 0). z passes through
	/// unchanged.
	/// </summary>
	private UnityEngine.Vector3 calcoffset(UnityEngine.Vector3 inpos)
	{
		UnityEngine.Vector3 temp;
		
		temp.x = (inpos.x * mBaseScaleW) - (mBasewidth / 2f);
		temp.y = (mBaseheight / 2f) - mBaseOffsetY - (inpos.y * mBaseScaleH);
		temp.z = inpos.z;
		
		return temp;
	}

	private bool mMainFlg = false;
	private bool mExitFlg = false;
	public bool mOnAnimation = false;
	/// <summary>
	/// mOnAnimation blocks input while mHideAnimCount steps the dimming fade in HideAnimation.
	/// </summary>
	public float mHideAnimCount = 0f;
	
	private UITouchControl mUITouch = new UITouchControl();
	
	/// <summary>
	/// Frame counter used by S_SeqWait.
	/// </summary>
	public short wait;
	public bool isExit = false;
	
	/// <summary>
	/// Converts a layout rect into the rect that touch tests use. With mYtouchscale 1 it is
	/// unchanged. Otherwise it shrinks toward (480, 320): x 838 becomes (838 - 480) * 0.9375 + 480
	/// = 815.6, and heights are scaled by 0.8333.
	/// </summary>
	private UnityEngine.Rect calctouchoffset(UnityEngine.Rect inRect)
	{
		UnityEngine.Rect out1 = new UnityEngine.Rect();
		if(mYtouchscale == 1f)
		{
			out1.x = inRect.x;
			out1.y = inRect.y;
			out1.width = inRect.width;
			out1.height = inRect.height;
			
		}
		else
		{
			const float eAxisXInset		= 0.9375f;
			const float eAxisYInset		= 0.8333333f;
			const float eNewHalfWidth	= 480f;
			const float eNewHalfHeight	= 320f;

			out1.x = (inRect.x - eNewHalfWidth) * eAxisXInset + eNewHalfWidth;
			out1.y = (inRect.y - eNewHalfHeight) * eAxisYInset + eNewHalfHeight;
			out1.width = inRect.width * eAxisXInset;
			out1.height = inRect.height * eAxisYInset;
		}
		return out1;
	}
	
	/// <summary>
	/// The x-only form of calctouchoffset's conversion, for a single position.
	/// </summary>
	private float gettouchpositionx(float ipos)
	{
		float x;

		const float eAxisXInset		= 0.9375f;
		const float eNewHalfWidth	= 480f;
		
		x = ipos;
		if(mYtouchscale != 1f)
		{
			x = (ipos - eNewHalfWidth) * eAxisXInset + eNewHalfWidth;
		}
		return x;
	}

	/// <summary>
	/// Handles the back button and the tweet button, which sit in the top bar beside help.
	/// </summary>
	private void backbtnfunc()
	{
		const float eBackButtonWindowRectX	= 838;
		const float eBackButtonWindowRectY	= 4;
		const float eBackButtonWindowRectW	= 94;
		const float eBackButtonWindowRectH	= 62;

		if(mUITouch.isClickRect(calctouchoffset(new UnityEngine.Rect(eBackButtonWindowRectX, eBackButtonWindowRectY, eBackButtonWindowRectW, eBackButtonWindowRectH))))
		{
			if(!mUITouch.isActiveRect(calctouchoffset(new UnityEngine.Rect(eBackButtonWindowRectX, eBackButtonWindowRectY, eBackButtonWindowRectW, eBackButtonWindowRectH))))
			{
				// mExitFlg stops a second exit from starting. The exit target is FIELD, or DEBUG
				// when mDebugMenuflag is set. Values are saved before the fade.
				if(!mExitFlg)
				{
					mExitFlg = true;
					Mt_Work.flg |= FLG_SEQ_END;
					Mt_Work.exit_mode = (ushort)(mDebugMenuflag ? DS_BTNID.DEBUG : DS_BTNID.FIELD);
					SoundManager.PlaySE(SoundManager.eSELabel.Menu_Msystem_return);
					SoundManager.PlaySE(SoundManager.eSELabel.Menu_Mexit);
					Mt_Work.MT_SaveGlobalData();
				}
				backbtn_spr.PlayAnim((int)ANIM_.com_back_off);
				mUITouch.ResetState();
			}
			else
			{
				backbtn_spr.PlayAnim((int)ANIM_.com_back_on);
			}
		}
		else
		{
			backbtn_spr.PlayAnim((int)ANIM_.com_back_off);
		}

		// ツイートボタン
		const float eTweetButtonWindowRectX	= 618;
		const float eTweetButtonWindowRectY	= 4;
		const float eTweetButtonWindowRectW	= 94;
		const float eTweetButtonWindowRectH	= 62;

		// The tweet button opens the keyword window in mode 1.
		if(mUITouch.isClickRect(calctouchoffset(new UnityEngine.Rect(eTweetButtonWindowRectX, eTweetButtonWindowRectY, eTweetButtonWindowRectW, eTweetButtonWindowRectH))))
		{
			if(!mUITouch.isActiveRect(calctouchoffset(new UnityEngine.Rect(eTweetButtonWindowRectX, eTweetButtonWindowRectY, eTweetButtonWindowRectW, eTweetButtonWindowRectH))))
			{
				SoundManager.PlaySE(SoundManager.eSELabel.SE_UI_windowopen);
				makeupdatewin();
				tweeticon_spr.PlayAnim((int)ANIM_.ComIcoTwit);
			}
			else
			{
				tweeticon_spr.PlayAnim((int)ANIM_.Tweeton);
			}
		}
		else
		{
			tweeticon_spr.PlayAnim((int)ANIM_.ComIcoTwit);
		}
	}

	/// <summary>
	/// Opens the help window in mode 1 with a dim fade. It places all HELPOBJ_ sprites from the hw
	/// tables, fills the title, comment and jump labels, then applies the current page.
	/// </summary>
	private void HelpWindowSet()
	{
		mIsHelpWinOpen = true;
		mHideAnimCount = 1f;
		mOnAnimation = true;
		Mt_Work.mode = 1;

		const float eHelpBaseLayer	= 13.98f;
		const float eHelpButtonLayer	= 13.97f;
		const float eHelpJumpTextLayer	= 13.94f;
		for(int i = 0; i < (int)HELPOBJ_.MAX; i++)
		{
			helpwin_spr[i].gameObject.active = true;
			// Each part is offset from a shared base depth by hwind so that frame, plates and text
			// stack in a fixed order.
			helpwin_spr[i].transform.position = calcoffset(new UnityEngine.Vector3(hwinx[i], hwiny[i], eHelpBaseLayer + hwind[i]));
			// The top-page button uses its E frame outside Japanese.
			if(i == (int)HELPOBJ_.TOPBTN && !isJP)
			{
				helpwin_spr[i].PlayAnim((int)ANIMHLP_.HelpTopLckE);
			}
			else
			{
				helpwin_spr[i].PlayAnim(hwina[i]);
			}
			helpwin_spr[i].Hide(false);
			// The middle frame piece is stretched 152 times vertically to join the top and bottom
			// pieces.
			if(i == (int)HELPOBJ_.FRAMEMID)
			{
				helpwin_spr[i].transform.localScale = new UnityEngine.Vector3(1f, 152f, 1f);
			}
			if(i == (int)HELPOBJ_.PAGEBTNT)
			{
				helpwin_spr[i].SetColor(new UnityEngine.Color(0.7f, 0.8f, 1f, 1f));
			}
		}
		helpwintext[(int)HELPTEXT_.TITLE].gameObject.active = true;
		helpwintext[(int)HELPTEXT_.TITLE].Text = "[#000000]" + MENU_HELPMESS_.GetMessage(0);
		helpwintext[(int)HELPTEXT_.TITLE].transform.position = calcoffset(new UnityEngine.Vector3(128f, 22f + langtextofsy, eHelpButtonLayer));
		helpwintext[(int)HELPTEXT_.TITLE].Hide(false);
		helpwintext[(int)HELPTEXT_.COMMNENT].gameObject.active = true;
		helpwintext[(int)HELPTEXT_.COMMNENT].Text = "[#000000]" + MENU_HELPMESS_.GetMessage(8);
		helpwintext[(int)HELPTEXT_.COMMNENT].transform.position = calcoffset(new UnityEngine.Vector3(154f, 74f + langtextofsy, eHelpButtonLayer));
		helpwintext[(int)HELPTEXT_.COMMNENT].Hide(false);
		const float eHelpCommentCorrectW	= 692f;
		// Non-Japanese comment text is given a wrap width scaled to the screen.
		if(!isJP) helpwintext[(int)HELPTEXT_.COMMNENT].maxWidth = eHelpCommentCorrectW * mBaseScaleW;
		helpwintext[(int)HELPTEXT_.BTNTUTTITLE].gameObject.active = true;
		helpwintext[(int)HELPTEXT_.BTNTUTTITLE].SetAnchor(SpriteText.Anchor_Pos.Upper_Center);
		helpwintext[(int)HELPTEXT_.BTNTUTTITLE].SetAlignment(SpriteText.Alignment_Type.Center);
		helpwintext[(int)HELPTEXT_.BTNTUTTITLE].Text = "[#000000]" + MENU_HELPMESS_.GetMessage(7);
		helpwintext[(int)HELPTEXT_.BTNTUTTITLE].Hide(false);
		const float eHelpButtonTitlesOffsetX	= 183f;
		const float eHelpButtonTitlesOffsetY	= 8f;
		helpwintext[(int)HELPTEXT_.BTNTUTTITLE].transform.position = calcoffset(new UnityEngine.Vector3(hwinx[(int)HELPOBJ_.PAGEBTNT] + eHelpButtonTitlesOffsetX, hwiny[(int)HELPOBJ_.PAGEBTNT] + 33 - eHelpButtonTitlesOffsetY + langtextofsy, eHelpJumpTextLayer));
		
		// Each of the five jump plates (PAGEBTN2..6) is labelled with the title of the page it
		// jumps to.
		for (int i = 0; i < jumppage.Length; i++)
		{
			helpwintext[(int)HELPTEXT_.BTN2TITLE + i].gameObject.active = true;
			helpwintext[(int)HELPTEXT_.BTN2TITLE + i].SetAnchor(SpriteText.Anchor_Pos.Upper_Center);
			helpwintext[(int)HELPTEXT_.BTN2TITLE + i].SetAlignment(SpriteText.Alignment_Type.Center);
			string lb = MENU_HELPMESS_.GetMessage(0 + jumppage[i]);
			// Multi-line titles are cut to their first line so that the label fits on the plate.
			if(lb.Replace("\n", string.Empty).Length != lb.Length)
			{
				lb = lb.Split('\n')[0];
			}
			helpwintext[(int)HELPTEXT_.BTN2TITLE + i].Text = "[#1C1C1C]" + lb;
			helpwintext[(int)HELPTEXT_.BTN2TITLE + i].transform.position = calcoffset(new UnityEngine.Vector3(hwinx[i + (int)HELPOBJ_.PAGEBTN2] + eHelpButtonTitlesOffsetX, hwiny[i + (int)HELPOBJ_.PAGEBTN2] + 33 - eHelpButtonTitlesOffsetY + langtextofsy, eHelpJumpTextLayer));
			helpwintext[(int)HELPTEXT_.BTN2TITLE + i].Hide(false);
		}

		HelpWindowUpdate();
	}

	/// <summary>
	/// ヘルプ切り替え.
	/// </summary>
	private void HelpWindowUpdate()
	{
		helpwintext[(int)HELPTEXT_.TITLE].Text 		 = "[#000000]" + MENU_HELPMESS_.GetMessage(0 + Mt_Work.helpPage).Replace("\n", string.Empty);
		string wstr = MENU_HELPMESS_.GetMessage(8 + Mt_Work.helpPage);
		// A comment that starts with '[' already carries its own colour tag and is used unchanged.
		// Otherwise the dark grey tag is added in front.
		if(wstr.ToCharArray()[0] == '[')
		{
			helpwintext[(int)HELPTEXT_.COMMNENT].Text = wstr;
		}
		else
		{
			helpwintext[(int)HELPTEXT_.COMMNENT].Text = "[#1C1C1C]" + wstr;
		}

		if(Mt_Work.helpPage == 0)
		{
			for(int i = 0; i < jumppage.Length; i++)
			{
				helpwin_spr[i + (int)HELPOBJ_.PAGEBTN2].gameObject.active = true;
				helpwintext[i + (int)HELPTEXT_.BTN2TITLE].gameObject.active = true;
			}

			helpwin_spr[(int)HELPOBJ_.PAGEBTNT].gameObject.active = true;
			helpwintext[(int)HELPTEXT_.BTNTUTTITLE].gameObject.active = true;
			helpwin_spr[(int)HELPOBJ_.FRAMETOP].gameObject.active = true;
			helpwin_spr[(int)HELPOBJ_.FRAMEMID].gameObject.active = true;
			helpwin_spr[(int)HELPOBJ_.FRAMEBTM].gameObject.active = true;
		}
		else
		{
			for(int i = 0; i < jumppage.Length; i++)
			{
				helpwin_spr[i + (int)HELPOBJ_.PAGEBTN2].gameObject.active = false;
				helpwintext[i + (int)HELPTEXT_.BTN2TITLE].gameObject.active = false;
			}

			helpwin_spr[(int)HELPOBJ_.PAGEBTNT].gameObject.active = false;
			helpwintext[(int)HELPTEXT_.BTNTUTTITLE].gameObject.active = false;
			helpwin_spr[(int)HELPOBJ_.FRAMETOP].gameObject.active = false;
			helpwin_spr[(int)HELPOBJ_.FRAMEMID].gameObject.active = false;
			helpwin_spr[(int)HELPOBJ_.FRAMEBTM].gameObject.active = false;
		}
		// Only the locked frames are set here. helpwindowfunc replays the Off and On frames of the
		// arrows every frame.
		if(Mt_Work.helpPage == 0)
		{
			helpwin_spr[(int)HELPOBJ_.LEFTBTN].PlayAnim((int)ANIMHLP_.HelpLeftLck);
		}
		if(Mt_Work.helpPage == HELP_PAGE_MAX - 1)
		{
			helpwin_spr[(int)HELPOBJ_.RIGHTBTN].PlayAnim((int)ANIMHLP_.HelpRightLck);
		}
	}

	/// <summary>
	/// Hides every help sprite and text and sets mode 0, so the dim fades out.
	/// </summary>
	private void HelpWindowClose()
	{
		mIsHelpWinOpen = false;
		mHideAnimCount = 1f;
		mOnAnimation = true;
		Mt_Work.mode = 0;

		for (int i = 0; i < (int)HELPOBJ_.MAX; i++)
		{
			helpwin_spr[i].gameObject.active = false;
		}
		for (int i = 0; i < (int)HELPTEXT_.MAX; i++)
		{
			helpwintext[i].gameObject.active = false;
		}
	}

	/// <summary>
	/// Per-frame input for the help window: close, the left arrow and top button (only past page
	/// 0), the right arrow (before the last page), and on page 0 the jump plates and the tutorial
	/// plate.
	/// </summary>
	private void helpwindowfunc()
	{
		const float eHelpCloseButtonWindowRectX	= 760;
		const float eHelpCloseButtonWindowRectY	= 16;
		const float eHelpCloseButtonWindowRectW	= 92;
		const float eHelpCloseButtonWindowRectH	= 52;
		UnityEngine.Rect btn0 = calctouchoffset(new UnityEngine.Rect(eHelpCloseButtonWindowRectX, eHelpCloseButtonWindowRectY, eHelpCloseButtonWindowRectW, eHelpCloseButtonWindowRectH));
		if(mUITouch.isClickRect(btn0))
		{
			if(!mUITouch.isActiveRect(btn0))
			{
				SoundManager.PlaySE(SoundManager.eSELabel.SE_UI_windowclose);
				HelpWindowClose();
				mUITouch.ResetState();
			}
			else
			{
				helpwin_spr[(int)HELPOBJ_.CLOSEBTN].PlayAnim((int)ANIMHLP_.HelpCloseOn);
			}
		}
		else
		{
			helpwin_spr[(int)HELPOBJ_.CLOSEBTN].PlayAnim((int)ANIMHLP_.HelpCloseOff);
		}

		const float eHelpPageLeftButtonWindowRectX	= 108;
		const float eHelpPageLeftButtonWindowRectY	= 574;
		const float eHelpPageLeftButtonWindowRectW	= 132;
		const float eHelpPageLeftButtonWindowRectH	= 48;
		if(Mt_Work.helpPage > 0)
		{
			UnityEngine.Rect btn1 = calctouchoffset(new UnityEngine.Rect(eHelpPageLeftButtonWindowRectX, eHelpPageLeftButtonWindowRectY, eHelpPageLeftButtonWindowRectW, eHelpPageLeftButtonWindowRectH));
			if(mUITouch.isClickRect(btn1))
			{
				if(!mUITouch.isActiveRect(btn1))
				{
					SoundManager.PlaySE(SoundManager.eSELabel.SE_UI_pagechange);
					// Going back to page 0 locks the left arrow and the top button at once.
					Mt_Work.helpPage--;
					HelpWindowUpdate();
					if(Mt_Work.helpPage == 0)
					{
						helpwin_spr[(int)HELPOBJ_.LEFTBTN].PlayAnim((int)ANIMHLP_.HelpLeftLck);
						helpwin_spr[(int)HELPOBJ_.TOPBTN].PlayAnim(isJP ? (int)ANIMHLP_.HelpTopLck : (int)ANIMHLP_.HelpTopLckE);
					}
					else
					{
						helpwin_spr[(int)HELPOBJ_.LEFTBTN].PlayAnim((int)ANIMHLP_.HelpLeftOff);
					}
					mUITouch.ResetState();
				}
				else
				{
					helpwin_spr[(int)HELPOBJ_.LEFTBTN].PlayAnim((int)ANIMHLP_.HelpLeftOn);
				}
			}
			else
			{
				helpwin_spr[(int)HELPOBJ_.LEFTBTN].PlayAnim((int)ANIMHLP_.HelpLeftOff);
			}
			const float eHelpPageTopButtonWindowRectX	= 604;
			const float eHelpPageTopButtonWindowRectY	= 16;
			const float eHelpPageTopButtonWindowRectW	= 140;
			const float eHelpPageTopButtonWindowRectH	= 52;
			UnityEngine.Rect btn12 = calctouchoffset(new UnityEngine.Rect(eHelpPageTopButtonWindowRectX, eHelpPageTopButtonWindowRectY, eHelpPageTopButtonWindowRectW, eHelpPageTopButtonWindowRectH));
			if(mUITouch.isClickRect(btn12))
			{
				if(!mUITouch.isActiveRect(btn12))
				{
					SoundManager.PlaySE(SoundManager.eSELabel.Menu_Msystem_execute);
					Mt_Work.helpPage = 0;
					HelpWindowUpdate();
					helpwin_spr[(int)HELPOBJ_.LEFTBTN].PlayAnim((int)ANIMHLP_.HelpLeftLck);
					helpwin_spr[(int)HELPOBJ_.TOPBTN].PlayAnim(isJP ? (int)ANIMHLP_.HelpTopLck : (int)ANIMHLP_.HelpTopLckE);
					mUITouch.ResetState();
				}
				else
				{
					helpwin_spr[(int)HELPOBJ_.TOPBTN].PlayAnim(isJP ? (int)ANIMHLP_.HelpTopOn : (int)ANIMHLP_.HelpTopOnE);
				}
			}
			else
			{
				if(Mt_Work.helpPage == 0)
				{
					helpwin_spr[(int)HELPOBJ_.TOPBTN].PlayAnim(isJP ? (int)ANIMHLP_.HelpTopLck : (int)ANIMHLP_.HelpTopLckE);
				}
				else
				{
					helpwin_spr[(int)HELPOBJ_.TOPBTN].PlayAnim(isJP ? (int)ANIMHLP_.HelpTopOff : (int)ANIMHLP_.HelpTopOffE);
				}
			}
		}
		const float eHelpPageRightButtonWindowRectX	= 720;
		const float eHelpPageRightButtonWindowRectY	= 574;
		const float eHelpPageRightButtonWindowRectW	= 132;
		const float eHelpPageRightButtonWindowRectH	= 48;
		if(Mt_Work.helpPage < HELP_PAGE_MAX - 1)
		{
			UnityEngine.Rect btn2 = calctouchoffset(new UnityEngine.Rect(eHelpPageRightButtonWindowRectX, eHelpPageRightButtonWindowRectY, eHelpPageRightButtonWindowRectW, eHelpPageRightButtonWindowRectH));
			if(mUITouch.isClickRect(btn2))
			{
				if(!mUITouch.isActiveRect(btn2))
				{
					SoundManager.PlaySE(SoundManager.eSELabel.SE_UI_pagechange);
					Mt_Work.helpPage++;
					HelpWindowUpdate();
					if(Mt_Work.helpPage == HELP_PAGE_MAX - 1)
					{
						helpwin_spr[(int)HELPOBJ_.RIGHTBTN].PlayAnim((int)ANIMHLP_.HelpRightLck);
					}
					else
					{
						helpwin_spr[(int)HELPOBJ_.RIGHTBTN].PlayAnim((int)ANIMHLP_.HelpRightOff);
					}
					mUITouch.ResetState();
				}
				else
				{
					helpwin_spr[(int)HELPOBJ_.RIGHTBTN].PlayAnim((int)ANIMHLP_.HelpRightOn);
				}
			}
			else
			{
				helpwin_spr[(int)HELPOBJ_.RIGHTBTN].PlayAnim((int)ANIMHLP_.HelpRightOff);
			}
		}
		if(Mt_Work.helpPage == 0)
		{
			const float eHelpJumpTextLayer	= 13.94f;
			for (int i = 0; i < jumppage.Length; i++)
			{
				const float eHelpJumpPageButtonWindowRectW	= 366;
				const float eHelpJumpPageButtonWindowRectH	= 92;
				UnityEngine.Rect btn3 = calctouchoffset(new UnityEngine.Rect(hwinx[i + 4], hwiny[i + 4], eHelpJumpPageButtonWindowRectW, eHelpJumpPageButtonWindowRectH));
				const float eHelpJumpPageButtonCharacterOffsetX	= 183;
				const float eHelpJumpPageButtonCharacterOffsetY	= 33;
				if(mUITouch.isClickRect(btn3))
				{
					if(!mUITouch.isActiveRect(btn3))
					{
						SoundManager.PlaySE(SoundManager.eSELabel.Menu_Msystem_execute);
						// Jumps to the page in jumppage; for example, the second plate opens page
						// 3.
						Mt_Work.helpPage = (ushort)jumppage[i];
						helpwin_spr[i + 4].PlayAnim((int)ANIMHLP_.HelpPlateOff);
						HelpWindowUpdate();
						mUITouch.ResetState();
					}
					else
					{
						helpwin_spr[i + 4].PlayAnim((int)ANIMHLP_.HelpPlateOn);
						const float eHelpJumpPageButtonCharacterCorrectX	= 2;
						const float eHelpJumpPageButtonCharacterCorrectY	= 2;
						// While pressed, the plate's label moves 2 units right and down to follow
						// the pressed frame. It returns when released.
						helpwintext[(int)HELPTEXT_.BTN2TITLE + i].transform.position = calcoffset(new UnityEngine.Vector3(hwinx[i + 4] + eHelpJumpPageButtonCharacterOffsetX + eHelpJumpPageButtonCharacterCorrectX, hwiny[i + 4] + eHelpJumpPageButtonCharacterOffsetY - 8 + eHelpJumpPageButtonCharacterCorrectY + langtextofsy, eHelpJumpTextLayer));
					}
				}
				else
				{
					helpwin_spr[i + 4].PlayAnim((int)ANIMHLP_.HelpPlateOff);
					helpwintext[(int)HELPTEXT_.BTN2TITLE + i].transform.position = calcoffset(new UnityEngine.Vector3(hwinx[i + 4] + eHelpJumpPageButtonCharacterOffsetX, hwiny[i + 4] + eHelpJumpPageButtonCharacterOffsetY - 8 + langtextofsy, eHelpJumpTextLayer));
				}
			}
			const float eHelpTuttialButtonWindowRectW	= 366;
			const float eHelpTuttialButtonWindowRectH	= 92;
			UnityEngine.Rect btnif = calctouchoffset(new UnityEngine.Rect(hwinx[(int)HELPOBJ_.PAGEBTNT], hwiny[(int)HELPOBJ_.PAGEBTNT], eHelpTuttialButtonWindowRectW, eHelpTuttialButtonWindowRectH));
			if(mUITouch.isClickRect(btnif))
			{
				if(!mUITouch.isActiveRect(btnif))
				{
					SoundManager.PlaySE(SoundManager.eSELabel.Menu_Msystem_execute);
					// Marks the tutorial as opened from help, then loads the tutorial scene
					// directly, with no fade.
					TutorialManager.IsHelpTutorial = true;
					UnityEngine.Application.LoadLevel("TutorialScene");
				}
				else
				{
					helpwin_spr[(int)HELPOBJ_.PAGEBTNT].PlayAnim((int)ANIMHLP_.HelpPlateOn);
					const float eHelpTuttialButtonCharacterOffsetX	= 183;
					const float eHelpTuttialButtonCharacterOffsetY	= 33;
					const float eHelpTuttialButtonCharacterCorrectX	= 2;
					const float eHelpTuttialButtonCharacterCorrectY	= 2;
					helpwintext[(int)HELPTEXT_.BTNTUTTITLE].transform.position = calcoffset(new UnityEngine.Vector3(hwinx[(int)HELPOBJ_.PAGEBTNT] + eHelpTuttialButtonCharacterOffsetX + eHelpTuttialButtonCharacterCorrectX, hwiny[(int)HELPOBJ_.PAGEBTNT] + eHelpTuttialButtonCharacterOffsetY - 8 + eHelpTuttialButtonCharacterCorrectY + langtextofsy, eHelpJumpTextLayer));
				}
			}
			else
			{
				helpwin_spr[(int)HELPOBJ_.PAGEBTNT].PlayAnim((int)ANIMHLP_.HelpPlateOff);
				const float eHelpTuttialButtonCharacterOffsetX	= 183;
				const float eHelpTuttialButtonCharacterOffsetY	= 33;
				helpwintext[(int)HELPTEXT_.BTNTUTTITLE].transform.position = calcoffset(new UnityEngine.Vector3(hwinx[(int)HELPOBJ_.PAGEBTNT] + eHelpTuttialButtonCharacterOffsetX, hwiny[(int)HELPOBJ_.PAGEBTNT] + eHelpTuttialButtonCharacterOffsetY - 8 + langtextofsy, eHelpJumpTextLayer));
			}
		}
	}

	// スライドスイッチ
	private bool slideswitchstate = false;
	private bool slideswitchstate2 = false;

	/// <summary>
	/// Moves the keyword switch knob to match slideswitchstate. Off sits 88 units left of the on
	/// position at x 682.
	/// </summary>
	private void slideswitchupdate()
	{
		const float eWindowButtonLayer	= 13.8f;
		windowbtn_spr[(int)WINDOWBTN_.SLIDE].transform.position = calcoffset(new UnityEngine.Vector3(updatewinx[(int)WINDOWBTN_.SLIDE] - (!slideswitchstate ? 88 : 0), updatewiny[(int)WINDOWBTN_.SLIDE], eWindowButtonLayer));
	}

	/// <summary>
	/// Opens the keyword window. It shows the switches from MiscParam, the first keyword as the tag
	/// text, covers on switches that cannot be used, and the caution text, then enters mode 1 with
	/// winKind WMAIN.
	/// </summary>
	private void makeupdatewin()
	{
		const float eWindowButtonLayer	= 13.8f;

		window_spr.gameObject.active = true;
		window_spr.transform.position = calcoffset(new UnityEngine.Vector3(158f, 66f, 13.9f));
		window_spr.PlayAnim(isJP ? (int)ANIM_.MinWin03 : (int)ANIM_.MinWin03E);
		window_spr.Hide(false);
		slideswitchstate = (!MiscParam.GetMiscParam.IsHashHide);
		slideswitchstate2 = MiscParam.GetMiscParam.IsFriendTweetView;
		for (int i = 0; i < (int)WINDOWBTN_.SLIDE2 + 1; i++)
		{
			windowbtn_spr[i].gameObject.active = true;
			windowbtn_spr[i].transform.position = calcoffset(new UnityEngine.Vector3(updatewinx[i], updatewiny[i], eWindowButtonLayer));
			if(i == (int)WINDOWBTN_.SLIDE)
			{
				if(!slideswitchstate)
				{
					windowbtn_spr[i].transform.position = calcoffset(new UnityEngine.Vector3(updatewinx[i] - 88, updatewiny[i], eWindowButtonLayer));
				}
			}
			else if(i == (int)WINDOWBTN_.SLIDE2)
			{
				if(!slideswitchstate2)
				{
					windowbtn_spr[i].transform.position = calcoffset(new UnityEngine.Vector3(updatewinx[i] - 88, updatewiny[i], eWindowButtonLayer));
				}
			}
			windowbtn_spr[i].PlayAnim(isJP ? updatewina[i] : updatewinaE[i]);
			windowbtn_spr[i].Hide(false);
		}

		windowtext[(int)TEXT_.BRAND_RANKING].gameObject.active = true;
		windowtext[(int)TEXT_.BRAND_RANKING].Text = "[#FAFFFF]" + MENU_SYSTEM_.GetMessage(282);
		const float eWindowTitleCharacterOffsetX	= 188;
		const float eWindowTitleCharacterOffsetY	= 82;
		windowtext[(int)TEXT_.BRAND_RANKING].transform.position = calcoffset(new UnityEngine.Vector3(eWindowTitleCharacterOffsetX, eWindowTitleCharacterOffsetY + langtextofsy, eWindowButtonLayer));
		windowtext[(int)TEXT_.BRAND_RANKING].Hide(false);

		// Only the first keyword is edited here.
		inputstr = MiscParam.GetMiscParam.TwitterKeywords[0];

		tagtext.gameObject.active = true;
		const float eTagAreaWidth	= 574;
		const float eTagAreaHeight	= 64;
		TestFontSprite.iOSFontSetAreaUI(tagtext, (int)eTagAreaWidth, (int)eTagAreaHeight, isiPad);
		TestFontSprite.iOSFontSetAutoLF(tagtext, false);
		const float eTagCharacterOffsetX	= 196;
		const float eTagCharacterOffsetY	= 436;
		TestFontSprite.iOSFontPrintForUI(tagtext, inputstr, new UnityEngine.Vector3(eTagCharacterOffsetX, eTagCharacterOffsetY, eWindowButtonLayer), UnityEngine.Color.black);

		// With no keyword, the keyword switch cannot be grabbed and its cover is shown.
		if(MiscParam.GetMiscParam.TwitterKeywords[0] == null ||
			MiscParam.GetMiscParam.TwitterKeywords[0] == string.Empty)
		{
			isHashSwitchEnable = false;
			switchcoverspr1.gameObject.active = true;
		}
		else
		{
			isHashSwitchEnable = true;
			switchcoverspr1.gameObject.active = false;
		}
		// With no friends, the friend switch cannot be grabbed.
		if(MiscParam.GetMiscParam.GetFriendNum() == 0)
		{
			isFriendSwitchEnable = false;
			switchcoverspr2.gameObject.active = true;
		}
		else
		{
			isFriendSwitchEnable = true;
			switchcoverspr2.gameObject.active = false;
		}
		cautionmessage.gameObject.active = true;

		mHideAnimCount = 1f;
		mOnAnimation = true;
		Mt_Work.mode = 1;
		winKind = WINKIND_.WMAIN;
	}


	/// <summary>
	/// Hides everything makeupdatewin showed. The caller sets mode and winKind itself.
	/// </summary>
	private void termupdatewin()
	{
		window_spr.Hide(true);
		window_spr.gameObject.active = false;
		for (int i = 0; i < (int)WINDOWBTN_.SLIDE2 + 1; i++)
		{
			windowbtn_spr[i].Hide(true);
			windowbtn_spr[i].gameObject.active = false;
		}
		windowtext[(int)TEXT_.BRAND_RANKING].Hide(true);
		windowtext[(int)TEXT_.BRAND_RANKING].gameObject.active = false;

		tagtext.gameObject.active = false;
		
		switchcoverspr1.gameObject.active = false;
		switchcoverspr2.gameObject.active = false;
		cautionmessage.gameObject.active = false;
	}

	/// <summary>
	/// Per-frame input for the keyword window. While a switch is dragged, only that knob moves.
	/// Otherwise the four plain buttons are tested, and a touch on a switch knob starts a drag.
	/// </summary>
	private void updatewinfunc()
	{
		if(isSlideSwitchDrugging)
		{
			// When the touch ends, the knob snaps to whichever end is nearer. 638 is the midpoint
			// of 594 and 682.
			if(mUITouch.State == UITouchControl.eTouchState.NONE)
			{
				SlideSwitchActX = mUITouch.OPosition.x - SlideSwitchOfsx;

				if(SlideSwitchActX <= 638)
				{
					windowbtn_spr[(int)WINDOWBTN_.SLIDE].transform.position = calcoffset(new UnityEngine.Vector3(594f, updatewiny[(int)WINDOWBTN_.SLIDE], 13.8f));
					slideswitchstate = false;
					SoundManager.PlaySE(SoundManager.eSELabel.Menu_Msystem_cursor);
				}
				else
				{
					windowbtn_spr[(int)WINDOWBTN_.SLIDE].transform.position = calcoffset(new UnityEngine.Vector3(682f, updatewiny[(int)WINDOWBTN_.SLIDE], 13.8f));
					slideswitchstate = true;
					SoundManager.PlaySE(SoundManager.eSELabel.Menu_Msystem_cursor);
				}
				isSlideSwitchDrugging = false;
				mUITouch.ResetState();
				return;
			}
			// While dragging, the knob stays between the off (594) and on (682) positions.
			SlideSwitchActX = mUITouch.OPosition.x - SlideSwitchOfsx;
			if(SlideSwitchActX <= 594)
			{
				SlideSwitchActX = 594;
			}
			else if(SlideSwitchActX >= 682)
			{
				SlideSwitchActX = 682;
			}
			windowbtn_spr[(int)WINDOWBTN_.SLIDE].transform.position = calcoffset(new UnityEngine.Vector3(SlideSwitchActX, updatewiny[(int)WINDOWBTN_.SLIDE], 13.8f));
		}
		else if(isSlideSwitchDrugging2)
		{
			if(mUITouch.State == UITouchControl.eTouchState.NONE)
			{
				SlideSwitchActX2 = mUITouch.OPosition.x - SlideSwitchOfsx2;
				
				if(SlideSwitchActX2 <= 638)
				{
					windowbtn_spr[(int)WINDOWBTN_.SLIDE2].transform.position = calcoffset(new UnityEngine.Vector3(594f, updatewiny[(int)WINDOWBTN_.SLIDE2], 13.8f));
					slideswitchstate2 = false;
					SoundManager.PlaySE(SoundManager.eSELabel.Menu_Msystem_cursor);
				}
				else
				{
					windowbtn_spr[(int)WINDOWBTN_.SLIDE2].transform.position = calcoffset(new UnityEngine.Vector3(682f, updatewiny[(int)WINDOWBTN_.SLIDE2], 13.8f));
					slideswitchstate2 = true;
					SoundManager.PlaySE(SoundManager.eSELabel.Menu_Msystem_cursor);
				}
				isSlideSwitchDrugging2 = false;
				mUITouch.ResetState();
				return;
			}
			SlideSwitchActX2 = mUITouch.OPosition.x - SlideSwitchOfsx2;
			if(SlideSwitchActX2 <= 594)
			{
				SlideSwitchActX2 = 594;
			}
			else if(SlideSwitchActX2 >= 682)
			{
				SlideSwitchActX2 = 682;
			}
			windowbtn_spr[(int)WINDOWBTN_.SLIDE2].transform.position = calcoffset(new UnityEngine.Vector3(SlideSwitchActX2, updatewiny[(int)WINDOWBTN_.SLIDE2], 13.8f));
		}
		else
		{
			for(int i = 0; i < (int)WINDOWBTN_.SLIDE2 + 1; i++)
			{
				if(i != (int)WINDOWBTN_.SLIDE && i != (int)WINDOWBTN_.SLIDE2)
				{
					if(mUITouch.isClickRect(calctouchoffset(new UnityEngine.Rect(updatewinx[i], updatewiny[i], updatewinw[i], updatewinh[i]))))
					{
						if(!mUITouch.isActiveRect(calctouchoffset(new UnityEngine.Rect(updatewinx[i], updatewiny[i], updatewinw[i], updatewinh[i]))))
						{
							switch((WINDOWBTN_)i)
							{
							case WINDOWBTN_.OK:
								termupdatewin();
								mOnAnimation = true;
								mHideAnimCount = 1f;
								Mt_Work.mode = 2;
								winKind = WINKIND_.NONE;
								SoundManager.PlaySE(SoundManager.eSELabel.Menu_Msystem_execute);
								
								// The settings are only committed to MiscParam when OK is pressed.
								MiscParam.GetMiscParam.IsHashHide = (!slideswitchstate);
								MiscParam.GetMiscParam.IsFriendTweetView = slideswitchstate2;
								MiscParam.GetMiscParam.TwitterKeywords[0] = inputstr;

								// With a keyword, the updating window opens straight away in mode
								// 1. The fade flags are cleared so that it takes input at once.
								// Without one, the window closes with the mode 2 fade.
								if(inputstr != string.Empty && inputstr != null)
								{
									makeupdatingwin();
									mOnAnimation = false;
									mHideAnimCount = 0f;
								}
								else
								{
									mOnAnimation = true;
									mHideAnimCount = 1f;
									Mt_Work.mode = 2;
									winKind = WINKIND_.NONE;
								}
								mUITouch.ResetState();
								return;

							case WINDOWBTN_.CLOSE:
							case WINDOWBTN_.CANCEL:
								termupdatewin();
								mOnAnimation = true;
								mHideAnimCount = 1f;
								Mt_Work.mode = 2;
								winKind = WINKIND_.NONE;
								SoundManager.PlaySE(SoundManager.eSELabel.SE_UI_windowclose);
								mUITouch.ResetState();
								return;

							// Opens the system keyboard on the current text. Update then only
							// polls it until it is done or closed.
							case WINDOWBTN_.INPUT:
								KeyBoard = UnityEngine.TouchScreenKeyboard.Open(inputstr, UnityEngine.TouchScreenKeyboardType.Default);
								SoundManager.PlaySE(SoundManager.eSELabel.Menu_Msystem_execute);
								mKeyboardFlg = true;
								break;
							}
							windowbtn_spr[i].PlayAnim(isJP ? updatewina[i] : updatewinaE[i]);
							mUITouch.ResetState();
						}
						else
						{
							windowbtn_spr[i].PlayAnim(isJP ? updatewinaon[i] : updatewinaonE[i]);
						}
					}
					else
					{
						windowbtn_spr[i].PlayAnim(isJP ? updatewina[i] : updatewinaE[i]);
					}
				}
				else
				{
					// A drag can only start on the knob at its current end, on the right when on
					// and 88 units to the left when off.
					if(isHashSwitchEnable && i == (int)WINDOWBTN_.SLIDE)
					{
						if(slideswitchstate)
						{
							if(mUITouch.isTouchOnRect(calctouchoffset(new UnityEngine.Rect(updatewinx[i], updatewiny[i], updatewinw[i], updatewinh[i]))))
							{
								isSlideSwitchDrugging = true;
								// Remembers where in the knob the finger landed, so the knob does
								// not jump.
								SlideSwitchOfsx = mUITouch.OPosition.x - updatewinx[i];
							}
						}
						else
						{
							if(mUITouch.isTouchOnRect(calctouchoffset(new UnityEngine.Rect(updatewinx[i] - 88, updatewiny[i], updatewinw[i], updatewinh[i]))))
							{
								isSlideSwitchDrugging = true;
								SlideSwitchOfsx = mUITouch.OPosition.x - (updatewinx[i] - 88);
							}
						}
					}
					if(isFriendSwitchEnable && i == (int)WINDOWBTN_.SLIDE2)
					{
						if(slideswitchstate2)
						{
							if(mUITouch.isTouchOnRect(calctouchoffset(new UnityEngine.Rect(updatewinx[i], updatewiny[i], updatewinw[i], updatewinh[i]))))
							{
								isSlideSwitchDrugging2 = true;
								SlideSwitchOfsx2 = mUITouch.OPosition.x - updatewinx[i];
							}
						}
						else
						{
							if(mUITouch.isTouchOnRect(calctouchoffset(new UnityEngine.Rect(updatewinx[i] - 88, updatewiny[i], updatewinw[i], updatewinh[i]))))
							{
								isSlideSwitchDrugging2 = true;
								SlideSwitchOfsx2 = mUITouch.OPosition.x - (updatewinx[i] - 88);
							}
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// Shows the waiting window with a cancel button in the CLOSE slot and sets ishashwaiting, so
	/// the request is sent on the next poll.
	/// </summary>
	private void makeupdatingwin()
	{
		const float eWindowButtonLayer	= 13.8f;
		
		window_spr.gameObject.active = true;
		window_spr.transform.position = calcoffset(new UnityEngine.Vector3(158f, 180f, 13.9f));
		window_spr.PlayAnim((int)ANIM_.MinWin04);
		window_spr.Hide(false);

		windowbtn_spr[(int)WINDOWBTN_.CLOSE].gameObject.active = true;
		windowbtn_spr[(int)WINDOWBTN_.CLOSE].transform.position = calcoffset(new UnityEngine.Vector3(messbtnx, messbtny, 13.8f));
		windowbtn_spr[(int)WINDOWBTN_.CLOSE].PlayAnim(isJP ? (int)ANIM_.ComCancelOff : (int)ANIM_.ComCancelOffE);
		windowbtn_spr[(int)WINDOWBTN_.CLOSE].Hide(false);

		windowtext[(int)TEXT_.BRAND_RANKING].gameObject.active = true;
		windowtext[(int)TEXT_.BRAND_RANKING].Text = "[#FAFFFF]" + MENU_SYSTEM_.GetMessage(283);
		const float eWindowTitleCharacterOffsetX	= 188;
		const float eWindowTitleCharacterOffsetY	= 196;
		windowtext[(int)TEXT_.BRAND_RANKING].transform.position = calcoffset(new UnityEngine.Vector3(eWindowTitleCharacterOffsetX, eWindowTitleCharacterOffsetY + langtextofsy, eWindowButtonLayer));
		windowtext[(int)TEXT_.BRAND_RANKING].Hide(false);

		windowtext[(int)TEXT_.LOCAL_RANKING].gameObject.active = true;
		windowtext[(int)TEXT_.LOCAL_RANKING].Text = "[#1C1C1C]" + MENU_SYSTEM_.GetMessage(284);
		const float eWindowCommentCharacterOffsetX	= 214;
		const float eWindowCommentCharacterOffsetY	= 286;
		windowtext[(int)TEXT_.LOCAL_RANKING].transform.position = calcoffset(new UnityEngine.Vector3(eWindowCommentCharacterOffsetX, eWindowCommentCharacterOffsetY + langtextofsy, eWindowButtonLayer));
		windowtext[(int)TEXT_.LOCAL_RANKING].Hide(false);

		mHideAnimCount = 1f;
		mOnAnimation = true;
		Mt_Work.mode = 1;
		winKind = WINKIND_.UPDATING;
		ishashwaiting = true;
	}

	private void termupdatingwin()
	{
		window_spr.Hide(true);
		window_spr.gameObject.active = false;
		windowbtn_spr[(int)WINDOWBTN_.CLOSE].Hide(true);
		windowbtn_spr[(int)WINDOWBTN_.CLOSE].gameObject.active = false;
		windowtext[(int)TEXT_.BRAND_RANKING].Hide(true);
		windowtext[(int)TEXT_.BRAND_RANKING].gameObject.active = false;
		windowtext[(int)TEXT_.LOCAL_RANKING].Hide(true);
		windowtext[(int)TEXT_.LOCAL_RANKING].gameObject.active = false;
	}

	/// <summary>
	/// Polls request slot 99 and swaps to a report window once it leaves WAIT. The local wait flag
	/// is separate from the wait field.
	/// </summary>
	private void updatingwinfunc()
	{
		bool wait = false;
		bool complete = false;
		bool error = false;

		// The refresh is requested only once, on the first poll where slot 99 is not already
		// waiting.
		if(ishashwaiting && UITextControl.GetCommentStatus(99) != UITextControl.RSTATE_.WAIT)
		{
			ishashwaiting = false;
			UITextControl.RequestHashFlush();
			UITextControl.RequestTwitterOne(99);
		}

		UITextControl.RSTATE_ state = UITextControl.GetCommentStatus(99);
		if(state == UITextControl.RSTATE_.WAIT)
		{
			wait = true;
		}
		else if(state == UITextControl.RSTATE_.READY)
		{
			complete = true;
		}
		else if(state == UITextControl.RSTATE_.ERROR)
		{
			error = true;
		}

		// Any state other than WAIT ends the wait. READY and ERROR have their own messages, and
		// any other state uses a third pair.
		if(!wait)
		{
			termupdatingwin();
			SoundManager.PlaySE(SoundManager.eSELabel.SE_UI_windowopen);
			if(complete)
			{
				makereportwindow(MENU_SYSTEM_.GetMessage(285), MENU_SYSTEM_.GetMessage(286));
			}
			else if(error)
			{
				makereportwindow(MENU_SYSTEM_.GetMessage(287), MENU_SYSTEM_.GetMessage(288));
			}
			else
			{
				makereportwindow(MENU_SYSTEM_.GetMessage(289), MENU_SYSTEM_.GetMessage(290));
			}
			mHideAnimCount = 0f;
			mOnAnimation = false;
			return;
		}
		// 更新中の待ちウィンドウ
		if(mUITouch.isClickRect(calctouchoffset(new UnityEngine.Rect(messbtnx, messbtny, messbtnw, messbtnh))))
		{
			if(!mUITouch.isActiveRect(calctouchoffset(new UnityEngine.Rect(messbtnx, messbtny, messbtnw, messbtnh))))
			{
				windowbtn_spr[(int)WINDOWBTN_.CLOSE].PlayAnim(isJP ? (int)ANIM_.ComCancelOff : (int)ANIM_.ComCancelOffE);
				termupdatingwin();
				SoundManager.PlaySE(SoundManager.eSELabel.SE_UI_windowopen);
				makereportwindow(MENU_SYSTEM_.GetMessage(291), MENU_SYSTEM_.GetMessage(292));
				mUITouch.ResetState();
				mHideAnimCount = 0f;
				mOnAnimation = false;
				return;
			}
			windowbtn_spr[(int)WINDOWBTN_.CLOSE].PlayAnim(isJP ? (int)ANIM_.ComCancelOn : (int)ANIM_.ComCancelOnE);
		}
		else
		{
			windowbtn_spr[(int)WINDOWBTN_.CLOSE].PlayAnim(isJP ? (int)ANIM_.ComCancelOff : (int)ANIM_.ComCancelOffE);
		}
	}

	/// <summary>
	/// Shows a one-button message window: the title goes in the BRAND_RANKING text, the body in
	/// LOCAL_RANKING, and an OK frame in the CLOSE slot at the messbtn rect. winKind is COMPLETE
	/// for every outcome.
	/// </summary>
	private void makereportwindow(string ititle, string icomment)
	{
		const float eWindowButtonLayer	= 13.8f;
		
		window_spr.gameObject.active = true;
		window_spr.transform.position = calcoffset(new UnityEngine.Vector3(158f, 180f, 13.9f));
		window_spr.PlayAnim((int)ANIM_.MinWin04);
		window_spr.Hide(false);
		
		windowbtn_spr[(int)WINDOWBTN_.CLOSE].gameObject.active = true;
		windowbtn_spr[(int)WINDOWBTN_.CLOSE].transform.position = calcoffset(new UnityEngine.Vector3(messbtnx, messbtny, eWindowButtonLayer));
		windowbtn_spr[(int)WINDOWBTN_.CLOSE].PlayAnim(isJP ? (int)ANIM_.ComOkOff : (int)ANIM_.ComOkOffE);
		windowbtn_spr[(int)WINDOWBTN_.CLOSE].Hide(false);
		
		windowtext[(int)TEXT_.BRAND_RANKING].gameObject.active = true;
		windowtext[(int)TEXT_.BRAND_RANKING].Text = "[#FAFFFF]" + ititle;
		const float eWindowTitleCharacterOffsetX	= 188;
		const float eWindowTitleCharacterOffsetY	= 196;
		windowtext[(int)TEXT_.BRAND_RANKING].transform.position = calcoffset(new UnityEngine.Vector3(eWindowTitleCharacterOffsetX, eWindowTitleCharacterOffsetY + langtextofsy, eWindowButtonLayer));
		windowtext[(int)TEXT_.BRAND_RANKING].Hide(false);
		
		windowtext[(int)TEXT_.LOCAL_RANKING].gameObject.active = true;
		windowtext[(int)TEXT_.LOCAL_RANKING].Text = "[#1C1C1C]" + icomment;
		const float eWindowCommentCharacterOffsetX	= 214;
		const float eWindowCommentCharacterOffsetY	= 286;
		windowtext[(int)TEXT_.LOCAL_RANKING].transform.position = calcoffset(new UnityEngine.Vector3(eWindowCommentCharacterOffsetX, eWindowCommentCharacterOffsetY + langtextofsy, eWindowButtonLayer));
		windowtext[(int)TEXT_.LOCAL_RANKING].Hide(false);

		mHideAnimCount = 1f;
		mOnAnimation = true;
		Mt_Work.mode = 1;
		winKind = WINKIND_.COMPLETE;
	}
	
	private void termreportwindow()
	{
		window_spr.Hide(true);
		window_spr.gameObject.active = false;
		windowbtn_spr[(int)WINDOWBTN_.CLOSE].Hide(true);
		windowbtn_spr[(int)WINDOWBTN_.CLOSE].gameObject.active = false;
		windowtext[(int)TEXT_.BRAND_RANKING].Hide(true);
		windowtext[(int)TEXT_.BRAND_RANKING].gameObject.active = false;
		windowtext[(int)TEXT_.LOCAL_RANKING].Hide(true);
		windowtext[(int)TEXT_.LOCAL_RANKING].gameObject.active = false;
	}
	
	/// <summary>
	/// OK closes the report with the mode 2 fade, which returns the screen to mode 0.
	/// </summary>
	private void reportwindowfunc()
	{
		if(mUITouch.isClickRect(calctouchoffset(new UnityEngine.Rect(messbtnx, messbtny, messbtnw, messbtnh))))
		{
			if(!mUITouch.isActiveRect(calctouchoffset(new UnityEngine.Rect(messbtnx, messbtny, messbtnw, messbtnh))))
			{
				windowbtn_spr[(int)WINDOWBTN_.CLOSE].PlayAnim((int)ANIM_.ComOkOff);
				SoundManager.PlaySE(SoundManager.eSELabel.SE_UI_windowclose);
				termreportwindow();
				mHideAnimCount = 1f;
				mOnAnimation = true;
				Mt_Work.mode = 2;
				winKind = WINKIND_.NONE;
				mUITouch.ResetState();
			}
			else
			{
				windowbtn_spr[(int)WINDOWBTN_.CLOSE].PlayAnim(isJP ? (int)ANIM_.ComOkOn : (int)ANIM_.ComOkOnE);
			}
		}
		else
		{
			windowbtn_spr[(int)WINDOWBTN_.CLOSE].PlayAnim(isJP ? (int)ANIM_.ComOkOff : (int)ANIM_.ComOkOffE);
		}
	}
	
	/// <summary>
	/// Steps the grey dimming plate. mHideAnimCount starts at 1 and rises by 240 per second, which
	/// is 4 per frame at 60 fps. (int)count - 1 picks the alpha: mode 1 fades in through fadeback,
	/// and other modes fade out through faderev.
	/// </summary>
	private void HideAnimation()
	{
		// Keeps the index within the eight-entry tables.
		if(mHideAnimCount >= 8f) mHideAnimCount = 8f;
		if(mHideAnimCount > 0f)
		{
			if(Mt_Work.mode == 1)
			{
				hide_spr.SetColor(new UnityEngine.Color(0.5f, 0.5f, 0.5f, fadeback[(int)mHideAnimCount - 1]));
				hide_spr.Hide(false);
			}
			else
			{
				hide_spr.SetColor(new UnityEngine.Color(0.5f, 0.5f, 0.5f, faderev[(int)mHideAnimCount - 1]));
				hide_spr.Hide(false);
			}
			// At the end of the fade: mode 0 hides the plate and the difficulty list, mode 2 hides
			// the plate and returns to mode 0, and mode 1 leaves the plate fully opaque behind the
			// overlay.
			if(mHideAnimCount >= 8f)
			{
				if(Mt_Work.mode == 0)
				{
					hide_spr.Hide(true);
					selwin_spr.Hide(true);
					selclose_spr.Hide(true);
					for (int i = 0; i < selpar_spr.Length; i++)
					{
						selpar_spr[i].Hide(true);
					}
					selplate_spr.Hide(true);
					for (int i = 0; i < 4; i++)
					{
						selbtn_spr[i].Hide(true);
					}
					diffbtn_spr.PlayAnim((isJP ? (int)ANIM_.top_dif_03_off : (int)ANIM_.top_dif_03_offE) - Mt_Work.diff * 2);
				}
				else if(Mt_Work.mode == 2)
				{
					hide_spr.Hide(true);
					Mt_Work.mode = 0;
				}
				else if(Mt_Work.mode == 1)
				{
					hide_spr.SetColor(new UnityEngine.Color(0.5f, 0.5f, 0.5f, 1f));
				}
				mHideAnimCount = 0;
				mOnAnimation = false;
				return;
			}
			mHideAnimCount += 240f * UnityEngine.Time.deltaTime;
		}
	}

	/// <summary>
	/// Redraws the "now / max" level text. A value at PARAM_NEKULV_MAX is shown as a star sprite
	/// instead of a number, and the anchor changes so the text lines up with the stars. Luck and
	/// max HP are also redrawn, because both depend on the level.
	/// </summary>
	private void Leveltextdraw()
	{
		string levetstext = "[#000000]";
		if(Mt_Work.lvNow < PARAM_NEKULV_MAX)
		{
			levelstar_spr[0].Hide(true);
			levetstext = levetstext + Mt_Work.lvNow.ToString() + " / ";
			if(Mt_Work.lvMax < PARAM_NEKULV_MAX)
			{
				levelstar_spr[1].Hide(true);
				levetstext += Mt_Work.lvMax.ToString();
				Leveltext.SetAnchor(SpriteText.Anchor_Pos.Upper_Center);
				Leveltext.SetAlignment(SpriteText.Alignment_Type.Center);
				Leveltext.Text = levetstext;
				Leveltext.transform.position = calcoffset(new UnityEngine.Vector3(430f, 518f + langtextofsy, onframe_distance));
			}
			else
			{
				const float eNekuStarIconOffsetY	= 524;
				levelstar_spr[1].transform.position = calcoffset(new UnityEngine.Vector3(442f, eNekuStarIconOffsetY, onframe_distance));
				levelstar_spr[1].Hide(false);
				Leveltext.SetAnchor(SpriteText.Anchor_Pos.Upper_Right);
				Leveltext.SetAlignment(SpriteText.Alignment_Type.Right);
				Leveltext.Text = levetstext;
				Leveltext.transform.position = calcoffset(new UnityEngine.Vector3(442f, 518f + langtextofsy, onframe_distance));
			}
		}
		else
		{
			const float eNekuStarIconOffsetY	= 524;
			levelstar_spr[0].transform.position = calcoffset(new UnityEngine.Vector3(396f, eNekuStarIconOffsetY, onframe_distance));
			levelstar_spr[0].Hide(false);
			levetstext += " / ";
			if(Mt_Work.lvMax < PARAM_NEKULV_MAX)
			{
				levelstar_spr[1].Hide(true);
				levetstext += Mt_Work.lvMax.ToString();
			}
			else
			{
				levelstar_spr[1].transform.position = calcoffset(new UnityEngine.Vector3(442f, eNekuStarIconOffsetY, onframe_distance));
				levelstar_spr[1].Hide(false);
			}
			Leveltext.SetAnchor(SpriteText.Anchor_Pos.Upper_Left);
			Leveltext.SetAlignment(SpriteText.Alignment_Type.Left);
			Leveltext.Text = levetstext;
			Leveltext.transform.position = calcoffset(new UnityEngine.Vector3(418f, 518f + langtextofsy, onframe_distance));
		}
		Leveltext.Hide(false);
		// Luck moves against the level change. Going from level 10 down to 8 adds 2 luck.
		// lvNow_old records the last value shown.
		if(lvNow_old != Mt_Work.lvNow)
		{
			Mt_Work.luck = (ushort)((int)Mt_Work.luck - (Mt_Work.lvNow - lvNow_old));
			lvNow_old = Mt_Work.lvNow;
			SoundManager.PlaySE(SoundManager.eSELabel.SE_UI_gageslide);
		}
		lucktext.Text = "[#FFFFFF]" + Mt_Work.luck.ToString();
		lucktext.transform.position = calcoffset(new UnityEngine.Vector3(934f, 456f + langtextofsy, onframe_distance));
		lucktext.Hide(false);
		Mt_Work.hpMax = (ushort)(PlayerParam.GetPlayerParam.Neku.HPMax + Mt_Work.Battle_GetPlyHp((short)Mt_Work.lvNow));
		ushort hpdisp = Mt_Work.hpMax;
		// HP above 9999 is shown as 9999; the stored value is not clamped.
		if(hpdisp > 9999) hpdisp = 9999;
		hptext.Text = "[#000000]" + hpdisp.ToString();
		hptext.transform.position = calcoffset(new UnityEngine.Vector3(700f, 518f + langtextofsy, onframe_distance));
		hptext.Hide(false);
	}

	private const float nekuiconblinkloop = 1.4f;
	private const float nekuiconhidetime = 0.7f;
	private float nekuiconcount = 0f;

	/// <summary>
	/// Blinks the current-location icon on a 1.4 s cycle: visible for the first 0.7 s, hidden for
	/// the rest.
	/// </summary>
	private void nekuiconanim()
	{
		nekuiconcount += UnityEngine.Time.deltaTime;
		if(nekuiconcount >= nekuiconblinkloop)
		{
			nekuiconcount -= nekuiconblinkloop;
		}

		if(nekuiconcount >= nekuiconhidetime)
		{
			nekuiconspr.Hide(true);
		}
		else
		{
			nekuiconspr.Hide(false);
		}
	}

	/// <summary>
	/// Per frame after the fade-in: update touch, run one input owner unless a fade is in progress,
	/// then step the dim fade, the blink and the saving counter. A pending exit starts the 0.2 s
	/// fade to white and stops input.
	/// </summary>
	private void Update()
	{
		if(mMainFlg)
		{
			mUITouch.Update();
			if(!mOnAnimation)
			{
				if(!mKeyboardFlg && !mIsHelpWinOpen)
				{
					SeqSub_Exec();
					switch(winKind)
					{
						case WINKIND_.WMAIN:    updatewinfunc(); break;
						case WINKIND_.UPDATING: updatingwinfunc(); break;
						case WINKIND_.COMPLETE:
						case WINKIND_.ERROR: 	reportwindowfunc(); break;
					}
				}
				else if(mIsHelpWinOpen)
				{
					helpwindowfunc();
				}
				else
				{
					// When typing finishes, the text becomes the keyword. An empty keyword also
					// turns the keyword switch off and covers it; a non-empty one turns it on.
					if(KeyBoard.done)
					{
						inputstr = KeyBoard.text;
						if(inputstr != string.Empty && inputstr != null)
						{
							isHashSwitchEnable = true;
							MiscParam.GetMiscParam.IsHashHide = false;
							slideswitchstate = true;
							switchcoverspr1.gameObject.active = false;
						}
						else
						{
							isHashSwitchEnable = false;
							MiscParam.GetMiscParam.IsHashHide = true;
							slideswitchstate = false;
							switchcoverspr1.gameObject.active = true;
						}
						slideswitchupdate();
						TestFontSprite.iOSFontPrintForUI(tagtext, inputstr, new UnityEngine.Vector3(196f, 436f, 13.8f), UnityEngine.Color.black);
						mKeyboardFlg = false;
						mUITouch.ResetState();
					}
					// A keyboard closed without finishing just returns control to the keyword
					// window.
					if(!KeyBoard.active)
					{
						mKeyboardFlg = false;
						mUITouch.ResetState();
					}
				}
			}
			HideAnimation();
			nekuiconanim();

			if(savingcounter > 0)
			{
				savingcounter -= UnityEngine.Time.deltaTime;
				if(savingcounter <= 0)
				{
					savingcounter = 0f;
					nowsavingspr.gameObject.active = false;
				}
			}
		}
		if(mExitFlg)
		{
			Global.CameraFade.StartFade(new UnityEngine.Color(1f, 1f, 1f, 1f), 0.2f, FadeOutDelegate);
			mExitFlg = false;
			// Clearing mMainFlg stops all input until the next scene is loaded.
			mMainFlg = false;
		}
	}

	private UnityEngine.GameObject tagtext;
	/// <summary>
	/// When set, the back button exits to the debug scene and Start skips the autosave.
	/// </summary>
	private static bool mDebugMenuflag = false;

	/// <summary>
	/// 一番最初に呼ばれる.
	/// </summary>
	private void Awake()
	{
		// Creates the text object used to show the keyword, before Start places it.
		tagtext = TestFontSprite.iOSFontInit(32);
	}

	/// <summary>
	/// Clones the Japanese or the other-language text template according to the global language.
	/// </summary>
	private SpriteText getInstantiate()
	{
		if(Global.LanguageType == Global.eLanguageType.JA)
		{
			return UnityEngine.Object.Instantiate(basetext) as SpriteText;
		}
		return UnityEngine.Object.Instantiate(basetextE) as SpriteText;
	}

	/// <summary>
	/// 開始処理.
	/// </summary>
	private void Start()
	{
		PlayerParam param = PlayerParam.GetPlayerParam;

		const Int32 eiPhoneHorizontalPixel	= 960;

		UnityEngine.Camera Cmr = CalcCamera.GetCamera;
		isiPad = false;
		// Screens 1024 pixels wide or more use a 1280-wide layout scaled by 1.333 in both axes. It
		// is raised by 53.3 units ((960 - 853.3) / 2) to stay centred, and touch rects are inset
		// to match.
		if(Cmr.pixelWidth >= 1024)
		{
			mYtouchscale = 1.125f;
			mBasewidth = 1440f / mYtouchscale;
			mBaseheight = 960f;
			mBaseScaleW = mBasewidth / eiPhoneHorizontalPixel;
			mBaseScaleH = (mBaseheight / 640f) / mYtouchscale;
			mItemBaseScaleW = 1.0f;
			mItemBaseScaleH = 1.0f;
			mBaseOffsetY = (960f - (960f / mYtouchscale)) / 2f;
			textsize = 42.5f;
			isiPad = true;
		}
		else
		{
			mYtouchscale = 1.0f;
			mBasewidth = 1440f;
			mBaseheight = 960f;
			mBaseScaleW = mBasewidth / eiPhoneHorizontalPixel;
			mBaseScaleH = (mBaseheight / 640f) / 1f;
			mItemBaseScaleW = 1.0f;
			mItemBaseScaleH = 1.0f;
			mBaseOffsetY = 0f;
		}
		isJP = (Global.LanguageType == Global.eLanguageType.JA);

		langtextofsy = 0;
		if(!isJP)
		{
			if(Cmr.pixelWidth >= 1024)
			{
				textsize = 33.75f;
			}
			else
			{
				textsize = 38f;
			}
			langtextofsy = 5;
		}

		// One colour per brand, indexed through neku_clut.
		UnityEngine.Color[] neku_color = new UnityEngine.Color[]
		{
			new UnityEngine.Color(235f/255f, 113f/255f, 227f/255f),
			new UnityEngine.Color(219f/255f, 40f/255f, 186f/255f),
			new UnityEngine.Color(89f/255f, 219f/255f, 154f/255f),
			new UnityEngine.Color(255f/255f, 90f/255f, 0f/255f),
			new UnityEngine.Color(146f/255f, 8f/255f, 1.0444444f),
			new UnityEngine.Color(138f/255f, 146f/255f, 243f/255f),
			new UnityEngine.Color(251f/255f, 121f/255f, 178f/255f),
			new UnityEngine.Color(235f/255f, 195f/255f, 48f/255f),
			new UnityEngine.Color(81f/255f, 162f/255f, 56f/255f),
			new UnityEngine.Color(178f/255f, 0f/255f, 211f/255f),
			new UnityEngine.Color(138f/255f, 138f/255f, 138f/255f),
			new UnityEngine.Color(227f/255f, 89f/255f, 89f/255f),
			new UnityEngine.Color(195f/255f, 178f/255f, 146f/255f)
		};

		// Maps a brand value from brdMap to an index into neku_color and into the top_map_brd
		// plate frames.
		int[] neku_clut = new int[] {3, 0, 7, 9, 8, 5, 10, 6, 4, 2, 1, 11, 12};
        

		UITopLayout.ANIM_[] lyMenuAnim = new UITopLayout.ANIM_[]
		{
			ANIM_.top_btn_noi_off,
			ANIM_.top_btn_itm_off,
			ANIM_.top_btn_bdg_off,
			ANIM_.top_btn_chp_off,
			ANIM_.top_btn_mbs_off,
			ANIM_.top_btn_sve_off,
			ANIM_.top_btn_fri_off,
			ANIM_.top_btn_mgl_off,
		};
		UITopLayout.ANIM_[] lyMenuAnimE = new UITopLayout.ANIM_[]
		{
			ANIM_.top_btn_noi_offE,
			ANIM_.top_btn_itm_offE,
			ANIM_.top_btn_bdg_offE,
			ANIM_.top_btn_chp_offE,
			ANIM_.top_btn_mbs_offE,
			ANIM_.top_btn_sve_offE,
			ANIM_.top_btn_fri_offE,
			ANIM_.top_btn_mgl_offE,
		};

		mUITouch.Start();

		PackedSprite work = PackedSprite.LoadFromResource("Prefabs/UI/UI_Top/UI_Top");
		PackedSprite help = PackedSprite.LoadFromResource("Prefabs/UI/UI_Mingle/UI_MingleHelp");
		
		// On the larger layout the "DebugCamera" is given a matching orthographic size.
		if(mYtouchscale != 1f)
		{
			UnityEngine.GameObject wkCamera = UnityEngine.GameObject.Find("DebugCamera");
			var wkcmr = wkCamera.GetComponent("Camera") as UnityEngine.Camera;
			wkcmr.orthographicSize = 512f;
		}

        // Top_Base
        topbase_spr = PackedSprite.Instantiate(PackedSprite.LoadFromResource(isJP ? "Prefabs/UI/UI_Top/Top_Base" : "Prefabs/UI/UI_Top/Top_BaseE"));
		topbase_spr.CalcCamera = CalcCamera.GetCamera;
		topbase_spr.anchor = SpriteRoot.ANCHOR_METHOD.TEXTURE_OFFSET;
		// The base image is placed directly in world space, not through calcoffset.
		topbase_spr.transform.position = new UnityEngine.Vector3(0f, 0.5f, base_distance);
        topbase_spr.PlayAnim(0);
		topbase_spr.Hide(false);
		topbase_spr.transform.localScale = new UnityEngine.Vector3(mItemBaseScaleW, mItemBaseScaleH, 1f);

		// com_back
		backbtn_spr = PackedSprite.Instantiate(work);
		backbtn_spr.CalcCamera = CalcCamera.GetCamera;
		backbtn_spr.transform.position = calcoffset(new UnityEngine.Vector3(838f, 4f, onframe_distance));
		backbtn_spr.PlayAnim((int)ANIM_.com_back_off);
		backbtn_spr.Hide(false);
		backbtn_spr.transform.localScale = new UnityEngine.Vector3(mItemBaseScaleW, mItemBaseScaleH, 1f);

		// top_map_cover
		cover_spr = PackedSprite.Instantiate(work);
		cover_spr.CalcCamera = CalcCamera.GetCamera;
		cover_spr.transform.position = calcoffset(new UnityEngine.Vector3(252f, 108f, 18.9f));
		cover_spr.PlayAnim((int)ANIM_.top_map_cover);
		cover_spr.Hide(false);
		cover_spr.transform.localScale = new UnityEngine.Vector3(mItemBaseScaleW, mItemBaseScaleH, 1f);

		// com_help
		helpbtn_spr = PackedSprite.Instantiate(work);
		helpbtn_spr.CalcCamera = CalcCamera.GetCamera;
		helpbtn_spr.transform.position = calcoffset(new UnityEngine.Vector3(728f, 4f, 15f));
		helpbtn_spr.PlayAnim(isJP ? (int)ANIM_.com_help_off : (int)ANIM_.com_help_offE);
		helpbtn_spr.Hide(false);
		helpbtn_spr.transform.localScale = new UnityEngine.Vector3(mItemBaseScaleW, mItemBaseScaleH, 1f);

		// plate
		hide_spr = PackedSprite.Instantiate(PackedSprite.LoadFromResource("Prefabs/UI/UI_Item/UI_Plate"));
		hide_spr.CalcCamera = CalcCamera.GetCamera;
		hide_spr.anchor = SpriteRoot.ANCHOR_METHOD.TEXTURE_OFFSET;
		// The dimming plate is scaled to cover the whole screen and starts hidden. HideAnimation
		// controls its alpha.
		hide_spr.transform.localScale = new UnityEngine.Vector3(42.6875f, 48.03125f, 1f);
		hide_spr.transform.position = new UnityEngine.Vector3(0f, 0f, 14.99f);
		hide_spr.PlayAnim(20);
		hide_spr.SetColor(new UnityEngine.Color(0.5f, 0.5f, 0.5f, 1f));
		hide_spr.Hide(true);

		// 選択画面用オブジェクト
		// top_dif_win
		selwin_spr = PackedSprite.Instantiate(work);
		selwin_spr.CalcCamera = CalcCamera.GetCamera;
		selwin_spr.PlayAnim(isJP ? (int)ANIM_.WinDif00 : (int)ANIM_.WinDif00E);
		selwin_spr.Hide(true);

		// ComClose
		selclose_spr = PackedSprite.Instantiate(work); 
		selclose_spr.CalcCamera = CalcCamera.GetCamera;
		selclose_spr.PlayAnim((int)ANIM_.ComCloseOff);
		selclose_spr.Hide(true);

		// top_dif_plate
		selplate_spr = PackedSprite.Instantiate(work); 
		selplate_spr.CalcCamera = CalcCamera.GetCamera;
		selplate_spr.PlayAnim((int)ANIM_.WinDif02);
		selplate_spr.Hide(true);

		// top_dif_bar
		for (int i = 0; i < selpar_spr.Length; i++)
		{
			selpar_spr[i] = PackedSprite.Instantiate(work);
			selpar_spr[i].CalcCamera = CalcCamera.GetCamera;
			selpar_spr[i].PlayAnim((int)ANIM_.WinDif01);
			selpar_spr[i].Hide(true);
		}

		// 選択カーソル
		for (int i = 0; i < 4; i++)
		{
			selbtn_spr[i] = PackedSprite.Instantiate(work);
			selbtn_spr[i].CalcCamera = CalcCamera.GetCamera;
			selbtn_spr[i].PlayAnim((isJP ? (int)ANIM_.top_dif_sel_00_off : (int)ANIM_.top_dif_sel_00_offE) + i * 2);
			selbtn_spr[i].transform.position = calcoffset(new UnityEngine.Vector3(234f, (float)diffsely[i], 14f));
			selbtn_spr[i].Hide(true);
			selbtn_spr[i].transform.localScale = new UnityEngine.Vector3(mItemBaseScaleW, mItemBaseScaleH, 1f);
		}
		
		// レベル星x2
		for (int i = 0; i < 2; i++)
		{
			levelstar_spr[i] = PackedSprite.Instantiate(work);
			levelstar_spr[i].CalcCamera = CalcCamera.GetCamera;
			levelstar_spr[i].PlayAnim((int)ANIM_.com_star);
			levelstar_spr[i].Hide(true);
			levelstar_spr[i].transform.localScale = new UnityEngine.Vector3(mItemBaseScaleW, mItemBaseScaleH, 1f);
		}

		// Must run before the map tiles, buttons, gauge and difficulty button below, because they
		// read the loaded values.
		S_Init();

		// top_map*21
		for(int i = 0; i < 21; i++)
		{
			maptip_spr[i] = PackedSprite.Instantiate(work);
			maptip_spr[i].CalcCamera = CalcCamera.GetCamera;
			maptip_spr[i].transform.position = calcoffset(new UnityEngine.Vector3(maptipx[i], maptipy[i], maskeditem_distance));
			maptip_spr[i].PlayAnim((int)ANIM_.top_map_00 + i);
			// Tile i shows area mappos[i]. It is tinted by the colour of that area's first-place
			// brand, and its plate plays the matching brand frame.
			maptip_spr[i].SetColor(neku_color[neku_clut[Mt_Work.brdMap[mappos[i]]]]);
			maptip_spr[i].Hide(false);

			mapplate_spr[i] = PackedSprite.Instantiate(work);
			mapplate_spr[i].CalcCamera = CalcCamera.GetCamera;
			mapplate_spr[i].transform.position = calcoffset(new UnityEngine.Vector3(pltx[i], plty[i], 18.8f));
			mapplate_spr[i].PlayAnim((int)ANIM_.top_map_brd_00 + neku_clut[Mt_Work.brdMap[mappos[i]]]);
			mapplate_spr[i].Hide(false);
		}

		for (int i = 0; i < 8; i++)
		{
			button_spr[i] = PackedSprite.Instantiate(work);
			button_spr[i].CalcCamera = CalcCamera.GetCamera;
			button_spr[i].transform.position = calcoffset(new UnityEngine.Vector3(btnx[i], btny[i], frame_distance));
			// Buttons that MT_SeqJumpChk rejects start in the locked frame.
			if(!Mt_Work.MT_SeqJumpChk((short)i))
			{
				button_spr[i].PlayAnim((int)ANIM_.top_btn_lck_off);
			}
			else
			{
				button_spr[i].PlayAnim((int)(isJP ? lyMenuAnim[i] : lyMenuAnimE[i]));
			}
			button_spr[i].Hide(false);
			button_spr[i].transform.localScale = new UnityEngine.Vector3(mItemBaseScaleW, mItemBaseScaleH, 1f);
		}

		diffbtn_spr = PackedSprite.Instantiate(work);
		diffbtn_spr.CalcCamera = CalcCamera.GetCamera;
		diffbtn_spr.transform.position = calcoffset(new UnityEngine.Vector3(824f, 358f, 15f));
		diffbtn_spr.PlayAnim((isJP ? (int)ANIM_.top_dif_03_off : (int)ANIM_.top_dif_03_offE) - Mt_Work.diff * 2);
		diffbtn_spr.Hide(false);
		diffbtn_spr.transform.localScale = new UnityEngine.Vector3(mItemBaseScaleW, mItemBaseScaleH, 1f);

		lvgbar_spr = PackedSprite.Instantiate(work);
		lvgbar_spr.CalcCamera = CalcCamera.GetCamera;
		lvgbar_spr.transform.position = calcoffset(new UnityEngine.Vector3(216f, gaugey, 16f));
		lvgbar_spr.PlayAnim((int)ANIM_.top_lvg_bar);
		lvgbar_spr.transform.localScale = new UnityEngine.Vector3(mItemBaseScaleW, mItemBaseScaleH, 1f);
		// The cursor position is computed from lvNow before the knob sprite is placed at it.
		S_lvGauge_lv2pos();
		lvgcur_spr = PackedSprite.Instantiate(work);
		lvgcur_spr.CalcCamera = CalcCamera.GetCamera;
		lvgcur_spr.transform.position = calcoffset(new UnityEngine.Vector3(Mt_Work.lvgcur.x - 18, Mt_Work.lvgcur.y - 18, 15.9f));
		lvgcur_spr.PlayAnim((int)ANIM_.top_lvg_knob);
		lvgcur_spr.transform.localScale = new UnityEngine.Vector3(mItemBaseScaleW, mItemBaseScaleH, 1f);
		// With only one level, no knob is shown.
		if(Mt_Work.lvMax <= 1)
		{
			lvgcur_spr.Hide(true);
		}
		else
		{
			lvgcur_spr.Hide(false);
		}
		S_lvGauge_GetBarScale((short)Mt_Work.lvgcur.x);
		
		lvgbtnl_spr = PackedSprite.Instantiate(work);
		lvgbtnl_spr.CalcCamera = CalcCamera.GetCamera;
		lvgbtnl_spr.transform.position = calcoffset(new UnityEngine.Vector3(76f, 572f, 16f));
		if(Mt_Work.lvNow <= 1)
		{
			lvgbtnl_spr.PlayAnim((int)ANIM_.top_lvg_left_lck);
		}
		else
		{
			lvgbtnl_spr.PlayAnim((int)ANIM_.top_lvg_left_off);
		}
		lvgbtnl_spr.Hide(false);
		lvgbtnl_spr.transform.localScale = new UnityEngine.Vector3(mItemBaseScaleW, mItemBaseScaleH, 1f);
		
		lvgbtnr_spr = PackedSprite.Instantiate(work);
		lvgbtnr_spr.CalcCamera = CalcCamera.GetCamera;
		lvgbtnr_spr.transform.position = calcoffset(new UnityEngine.Vector3(832f, 572f, 16f));
		if(Mt_Work.lvNow == Mt_Work.lvMax)
		{
			lvgbtnr_spr.PlayAnim((int)ANIM_.top_lvg_right_lck);
		}
		else
		{
			lvgbtnr_spr.PlayAnim((int)ANIM_.top_lvg_right_off);
		}
		lvgbtnr_spr.Hide(false);
		lvgbtnr_spr.transform.localScale = new UnityEngine.Vector3(mItemBaseScaleW, mItemBaseScaleH, 1f);

		// ranking mask
		if(Mt_Work.field >= 21)
		{
			rankmask_spr = PackedSprite.Instantiate(work);
			rankmask_spr.CalcCamera = CalcCamera.GetCamera;
			rankmask_spr.PlayAnim((int)ANIM_.rankmask);
			rankmask_spr.transform.position = calcoffset(new UnityEngine.Vector3(8f, 104f, 19.999f));
			rankmask_spr.Hide(false);

			rankmask_spr2 = PackedSprite.Instantiate(work);
			rankmask_spr2.CalcCamera = CalcCamera.GetCamera;
			rankmask_spr2.PlayAnim((int)ANIM_.rankmask2);
			rankmask_spr2.transform.position = calcoffset(new UnityEngine.Vector3(8f, 132f, 19.999f));
			rankmask_spr2.transform.localScale = new UnityEngine.Vector3(1f, 200f, 1f);
			rankmask_spr2.Hide(false);
		}

		// ブランドランキング部分の表示
		if(Mt_Work.field < 21)
		{
			// ブランドランキング 1st
			brand_spr = PackedSprite.Instantiate(work);
			brand_spr.CalcCamera = CalcCamera.GetCamera;
			brand_spr.transform.position = calcoffset(new UnityEngine.Vector3(26f, 144f, 15f));
			brand_spr.PlayAnim((int)ANIM_.brand01 + Mt_Work.brdRank[0]);
			brand_spr.Hide(false);

			rankingtext = new SpriteText[brandy.Length];
			// ランキングテキスト
			for (int i = 0; i < brandy.Length; i++)
			{
				rankingtext[i] = getInstantiate();
				rankingtext[i].CalcCamera = CalcCamera.GetCamera;
				rankingtext[i].SetCharacterSize(textsize);
				rankingtext[i].SetAnchor(SpriteText.Anchor_Pos.Upper_Center);
				rankingtext[i].SetAlignment(SpriteText.Alignment_Type.Center);
			}
			rankingtext[0].Text = "[#000000]" + MENU_BRAND_.GetMessage(0 + Mt_Work.brdRank[0]);
			rankingtext[1].Text = "[#000000]" + MENU_BRAND_.GetMessage(0+15);
			rankingtext[2].Text = "[#000000]" + MENU_BRAND_.GetMessage(0 + Mt_Work.brdRank[1]);
			rankingtext[3].Text = "[#000000]" + MENU_BRAND_.GetMessage(0+16);
			rankingtext[4].Text = "[#000000]" + MENU_BRAND_.GetMessage(0 + Mt_Work.brdRank[2]);
			rankingtext[5].Text = "[#000000]" + MENU_BRAND_.GetMessage(0+17);
			rankingtext[6].Text = "[#000000]" + MENU_BRAND_.GetMessage(0 + Mt_Work.brdRank[(int)BRANDRANKING_.RANK13]);
			rankingtext[7].Text = "[#000000]" + MENU_BRAND_.GetMessage(0+18);
			for(int i = 0; i < brandy.Length; i++)
			{
				rankingtext[i].transform.position = calcoffset(new UnityEngine.Vector3(126f, brandy[i] + langtextofsy, onframe_distance));
				rankingtext[i].Hide(false);
			}
		}
		else if(Mt_Work.field >= 22 && Mt_Work.field <= 34)
		{
			rankingtext = new SpriteText[1];
			rankingtext[0] = getInstantiate();
			rankingtext[0].CalcCamera = CalcCamera.GetCamera;
			rankingtext[0].SetCharacterSize(textsize);
			rankingtext[0].SetAnchor(SpriteText.Anchor_Pos.Upper_Center);
			rankingtext[0].SetAlignment(SpriteText.Alignment_Type.Center);
			rankingtext[0].Text = "[#000000]" + UITextControl.Sprintf(MENU_SYSTEM_.GetMessage(256), MENU_BRAND_.GetMessage(0 + (int)PlayerParam.GetPorkCityEnableBrand((PlayerParam.eFieldType)Mt_Work.field)));
			rankingtext[0].transform.position = calcoffset(new UnityEngine.Vector3(126f, brandy[0] + langtextofsy, onframe_distance));
			rankingtext[0].Hide(false);
		}
		else
		{
			rankingtext = new SpriteText[1];
			rankingtext[0] = getInstantiate();
			rankingtext[0].CalcCamera = CalcCamera.GetCamera;
			rankingtext[0].SetCharacterSize(textsize);
			rankingtext[0].SetAnchor(SpriteText.Anchor_Pos.Upper_Center);
			rankingtext[0].SetAlignment(SpriteText.Alignment_Type.Center);
			rankingtext[0].Text = "[#000000]" + MENU_SYSTEM_.GetMessage(257);
			rankingtext[0].transform.position = calcoffset(new UnityEngine.Vector3(126f, brandy[0] + langtextofsy, onframe_distance));
			rankingtext[0].Hide(false);
		}

		// ウィンドウ関係
		window_spr = PackedSprite.Instantiate(work);
		window_spr.CalcCamera = CalcCamera.GetCamera;
		window_spr.gameObject.active = false;

		for (int i = 0; i < (int)WINDOWBTN_.SLIDE2 + 1; i++)
		{
			windowbtn_spr[i] = PackedSprite.Instantiate(work);
			windowbtn_spr[i].CalcCamera = CalcCamera.GetCamera;
			windowbtn_spr[i].gameObject.active = false;
		}

		tweeticon_spr = PackedSprite.Instantiate(work);
		tweeticon_spr.CalcCamera = CalcCamera.GetCamera;
		tweeticon_spr.PlayAnim((int)ANIM_.ComIcoTwit);
		tweeticon_spr.transform.position = calcoffset(new UnityEngine.Vector3(618f, 4f, 15f));
		tweeticon_spr.Hide(false);

		// Creates the two popup text slots, the title and the body.
		for (int i = 0; i < (int)TEXT_.HELP; i++)
		{
			windowtext[i] = getInstantiate();
			windowtext[i].CalcCamera = CalcCamera.GetCamera;
			windowtext[i].SetCharacterSize(textsize);
			windowtext[i].gameObject.active = false;
		}

		// ネク : チャプターネーム
		Chaptertext = getInstantiate();
		Chaptertext.CalcCamera = CalcCamera.GetCamera;
		Chaptertext.SetCharacterSize(textsize);
		int chno = (int)param.ChapterID;

		MENU_SYSTEM_.MENU_SYSTEM_L chname = MENU_SYSTEM_.MENU_SYSTEM_L.SHIKI;
		// Chapter ids 0–6 use SHIKI, 7–13 JOSHUA and 14–20 BEAT. The day shown is chno % 7 + 1, so
		// id 9 shows JOSHUA day 3. Ids above 20 show a single fixed message.
		if(chno <= 6)	chname = MENU_SYSTEM_.MENU_SYSTEM_L.SHIKI;
		else if(chno <= 13)	chname = MENU_SYSTEM_.MENU_SYSTEM_L.JOSHUA;
		else if(chno <= 20)	chname = MENU_SYSTEM_.MENU_SYSTEM_L.BEAT;

		if(chno <= 20)
		{
			Chaptertext.Text = "[#FFFFFC]" + UITextControl.Sprintf(MENU_SYSTEM_.GetMessage(83), MENU_SYSTEM_.GetMessage((int)chname), (uint)(chno % 7 + 1));
		}
		else
		{
			Chaptertext.Text = "[#FFFFFC]" + MENU_SYSTEM_.GetMessage(84);
		}
		Chaptertext.SetAnchor(SpriteText.Anchor_Pos.Upper_Center);
		Chaptertext.SetAlignment(SpriteText.Alignment_Type.Center);
		Chaptertext.transform.position = calcoffset(new UnityEngine.Vector3(394f, 16f + langtextofsy, 15f));
		Chaptertext.Hide(false);

		// 地域名
		Maptext = getInstantiate();
		Maptext.CalcCamera = CalcCamera.GetCamera;
		Maptext.SetCharacterSize(textsize);
		// The area name is shown only after bit 1 of that area's flags is set; before that, a
		// fallback name is shown.
		if(Global_IsSetMenuMapFlg(Mt_Work.field, 1))
		{
			Maptext.Text = "[#FFFFFC]" + MENU_MAP_.GetMessage(Mt_Work.field + 0);
		}
		else
		{
			Maptext.Text = "[#FFFFFC]" + MENU_MAP_.GetMessage(42);
		}
		Maptext.SetAnchor(SpriteText.Anchor_Pos.Upper_Center);
		Maptext.SetAlignment(SpriteText.Alignment_Type.Center);
		Maptext.transform.position = calcoffset(new UnityEngine.Vector3(398f, 70f + langtextofsy, 15f));
		Maptext.Hide(false);

		// ネク : 所持金
		Moneytext = getInstantiate();
		Moneytext.CalcCamera = CalcCamera.GetCamera;
		Moneytext.SetCharacterSize(textsize);
		Moneytext.SetAnchor(SpriteText.Anchor_Pos.Upper_Right);
		Moneytext.SetAlignment(SpriteText.Alignment_Type.Right);
		Moneytext.Text = "[#FFFFFF]" + UIShopLayout.commatext(Mt_Work.money);
		Moneytext.transform.position = calcoffset(new UnityEngine.Vector3(580f, 456f + langtextofsy, 15f));
		Moneytext.Hide(false);

		// ネク : レベル
		Leveltext = getInstantiate();
		Leveltext.CalcCamera = CalcCamera.GetCamera;
		Leveltext.SetCharacterSize(textsize);
		
		// ネク : ラック
		lucktext = getInstantiate();
		lucktext.CalcCamera = CalcCamera.GetCamera;
		lucktext.SetCharacterSize(textsize);
		lucktext.SetAnchor(SpriteText.Anchor_Pos.Upper_Right);
		lucktext.SetAlignment(SpriteText.Alignment_Type.Right);
		// Seeding lvNow_old before the first Leveltextdraw keeps that first draw from changing
		// luck.
		lvNow_old = Mt_Work.lvNow;
		
		// ネク : 最大HP
		hptext = getInstantiate();
		hptext.CalcCamera = CalcCamera.GetCamera;
		hptext.SetCharacterSize(textsize);
		hptext.SetAnchor(SpriteText.Anchor_Pos.Upper_Right);
		hptext.SetAlignment(SpriteText.Alignment_Type.Right);
		
		Leveltextdraw();
		
		// ネク ： 次のレベルに必要な経験値
		nexttext = getInstantiate();
		nexttext.CalcCamera = CalcCamera.GetCamera;
		nexttext.SetCharacterSize(textsize);
		nexttext.SetAnchor(SpriteText.Anchor_Pos.Upper_Right);
		nexttext.SetAlignment(SpriteText.Alignment_Type.Right);
		nexttext.Text = "[#000000]" + Mt_Work.exp.ToString();
		nexttext.transform.position = calcoffset(new UnityEngine.Vector3(932f, 518f + langtextofsy, 15f));
		nexttext.Hide(false);

		// 現在地アイコン
		nekuiconspr = PackedSprite.Instantiate(work);
		nekuiconspr.CalcCamera = CalcCamera.GetCamera;
		nekuiconspr.PlayAnim((int)ANIM_.top_map_ico_00);
		// The location icon is drawn above the area's plate, using nekupos to find the plate. It
		// is removed when the current area is 21 or above.
		if(Mt_Work.field < 21)
		{
			nekuiconspr.transform.position = calcoffset(new UnityEngine.Vector3((pltx[nekupos[(int)Mt_Work.field]] - 2), (plty[nekupos[(int)Mt_Work.field]] - 40), 15f));
			nekuiconspr.Hide(false);
		}
		else
		{
			nekuiconspr.Hide(true);
			nekuiconspr.gameObject.active = false;
		}
		
		// エクラメーション
		int wkexiconcnt = 0;
		for(int i = 0; i < 41; i++)
		{
			if((param.MenuMapFlags.MenuMapFlagArray[i] & PlayerParam.eMenuMapFlag.Exclamation) != 0)
			{
				wkexiconcnt++;
			}
		}
		if(wkexiconcnt > 0)
		{
			exiconspr = new PackedSprite[wkexiconcnt];
			for(int i = 0; i < wkexiconcnt; i++)
			{
				exiconspr[i] = PackedSprite.Instantiate(work);
				exiconspr[i].CalcCamera = CalcCamera.GetCamera;
				exiconspr[i].PlayAnim((int)ANIM_.top_map_ico_01);
			}

			wkexiconcnt = 0;
			for(int i = 0; i < 41; i++)
			{
				if((param.MenuMapFlags.MenuMapFlagArray[i] & PlayerParam.eMenuMapFlag.Exclamation) != 0)
				{
					if(i < 21)
					{
						exiconspr[wkexiconcnt].transform.position = calcoffset(new UnityEngine.Vector3((pltx[nekupos[i]] - 2), (plty[nekupos[i]] - 40), 15.01f));
						exiconspr[wkexiconcnt].Hide(false);
						wkexiconcnt += 1;
					}
					else if(i <= 34)
					{
						exiconspr[wkexiconcnt].transform.position = calcoffset(new UnityEngine.Vector3(310f, 218f, 15.01f));
						exiconspr[wkexiconcnt].Hide(false);
						wkexiconcnt += 1;
					}
					else
					{
						exiconspr[wkexiconcnt].transform.position = calcoffset(new UnityEngine.Vector3(456f, 328f, 15.01f));
						exiconspr[wkexiconcnt].Hide(false);
						wkexiconcnt += 1;
					}
				}
			}
		}
		
		// セーブ中...
		nowsavingspr = PackedSprite.Instantiate(work);
		nowsavingspr.CalcCamera = CalcCamera.GetCamera;
		nowsavingspr.PlayAnim((int)ANIM_.nowsaving);
		nowsavingspr.transform.position = calcoffset(new UnityEngine.Vector3(8f, 530f, floating_distance));
		nowsavingspr.Hide(false);
		nowsavingspr.gameObject.active = false;

		// Show the saving sprite for savingdraw seconds after the fade-in. The branch below sets
		// it to 0 when no save is made.
		savingcounter = savingdraw;

		// はい・いいえカバー
		// SwCover
		switchcoverspr1 = PackedSprite.Instantiate(work);
		switchcoverspr1.CalcCamera = CalcCamera.GetCamera;
		switchcoverspr1.PlayAnim((int)ANIM_.SwCover);
		switchcoverspr1.transform.position = calcoffset(new UnityEngine.Vector3(590f, 242f, 13f));
		switchcoverspr1.Hide(false);
		switchcoverspr1.SetColor(new UnityEngine.Color(0.8f, 0.8f, 0.8f, 0.8f));
		switchcoverspr1.gameObject.active = false;
		// SwCover
		switchcoverspr2 = PackedSprite.Instantiate(work);
		switchcoverspr2.CalcCamera = CalcCamera.GetCamera;
		switchcoverspr2.PlayAnim((int)ANIM_.SwCover);
		switchcoverspr2.transform.position = calcoffset(new UnityEngine.Vector3(590f, 310f, 13f));
		switchcoverspr2.Hide(false);
		switchcoverspr2.SetColor(new UnityEngine.Color(0.8f, 0.8f, 0.8f, 0.8f));
		switchcoverspr2.gameObject.active = false;

		cautionmessage = getInstantiate();
		cautionmessage.CalcCamera = CalcCamera.GetCamera;
		cautionmessage.SetCharacterSize(textsize);
		cautionmessage.SetAnchor(SpriteText.Anchor_Pos.Upper_Center);
		cautionmessage.SetAlignment(SpriteText.Alignment_Type.Left);
		cautionmessage.Text = "[#FA1E1E]" + MENU_SYSTEM_.GetMessage(298);
		cautionmessage.transform.position = calcoffset(new UnityEngine.Vector3(480f, 134f + langtextofsy, 13f));
		cautionmessage.Hide(false);
		cautionmessage.gameObject.active = false;

		// The autosave is skipped in two chapter and field-map cases. Otherwise the BackupSave
		// flag is set and the auto-save runs; its result is only printed.
		if(!mDebugMenuflag)
		{
			// 特定の地点ではオートセーブしない
			if ((param.ChapterID == PlayerParam.eChapterType.Beat_Day7 && 
			   	Global.GetFieldParam().FldMap >= 40 &&
			   	Global.GetFieldParam().FldMap <= 43)
				||
				(param.ChapterID == PlayerParam.eChapterType.Beat_Day5 &&
				 Global.GetFieldParam().FldMap == 9	&&
				 ChapterStub.isFlagON(4))
				)
			{
				savingcounter = 0f;
			}
			else
			{
				param.GameFlag |= PlayerParam.eGameFlag.BackupSave;
				SaveLoad.eSaveResult ret = SaveLoad.BackUpProcess.AutoSaveProcess();
				if(ret == SaveLoad.eSaveResult.Success)
				{
					UnityEngine.MonoBehaviour.print("Seve Success.");
				} 
				else if(ret == SaveLoad.eSaveResult.Failure)
				{
					UnityEngine.MonoBehaviour.print("Save Failure.");
				}
			}
		}

		// ヘルプウィンドウ
		for(int i = 0; i < (int)HELPOBJ_.MAX; i++)
		{
			helpwin_spr[i] = PackedSprite.Instantiate(help);
			helpwin_spr[i].CalcCamera = CalcCamera.GetCamera;
			helpwin_spr[i].gameObject.active = false;
		}
		
		// ヘルプウィンドウのテキスト
		for(int i = 0; i < (int)HELPTEXT_.MAX; i++)
		{
			helpwintext[i] = getInstantiate();
			helpwintext[i].CalcCamera = CalcCamera.GetCamera;
			helpwintext[i].SetCharacterSize(textsize);
			helpwintext[i].gameObject.active = false;
		}

		// BGMStart, set when the player left through MAB_S or FIELD, restarts the menu BGM once
		// and is then cleared.
		if((param.MenuFlag & PlayerParam.eMenuFlag.BGMStart) != 0)
		{
			SoundManager.PlayBGM((SoundManager.eBGMLabel)MiscParam.GetMiscParam.menuBGM);
			param.MenuFlag &= ~PlayerParam.eMenuFlag.BGMStart;
		}

		// The white fade in over 0.2 s calls FadeinDelegate, which enables input.
		Global.CameraFade.StartFade(new UnityEngine.Color(1f, 1f, 1f, 0f), 0.2f, FadeinDelegate);

		// プレハブの参照破棄
		work = null;
		help = null;
		UnityEngine.Resources.UnloadUnusedAssets();
	}
	
	/// <summary>
	/// Frees the four message tables this screen used. It is called just before another scene is
	/// loaded.
	/// </summary>
	private void Terminate()
	{
		MENU_HELPMESS_.Destroy();
		MENU_SYSTEM_.Destroy();
		MENU_BRAND_.Destroy();
		MENU_MAP_.Destroy();
	}

	/// <summary>
	/// Difficulty list geometry, indexed by slot (diffsely) or by selbtnnum (basey, d3ofsy). Fewer
	/// slots move the window lower: four slots start at y 68 and one at y 228.
	/// </summary>
	private int[] diffsely = new int[]{ 68, 174, 280, 386 };
	private int[] basey    = new int[]{ 228, 174, 122, 68 };
	private int[] d3ofsy   = new int[]{ 72, 178, 284, 390 };
	/// <summary>
	/// Index of the last visible difficulty slot, set by diffwin_set. It selects the basey entry.
	/// </summary>
	private int selbtnnum = -1;

	/// <summary>
	/// Help window layout per HELPOBJ_ slot: layout x and y, starting frame (an ANIMHLP_ value),
	/// and depth offset from the base layer.
	/// </summary>
	private int[] hwinx = new int[]{  96, 760, 108, 720, 112, 482, 112, 482, 112, 482, 106, 106, 106, 604 };
	private int[] hwiny = new int[]{   6,  16, 574, 574, 260, 260, 360, 360, 460, 460, 248, 254, 556,  16 };
	private int[] hwina = new int[]{   0,  12,   1,   5,  10,  10,  10,  10,  10,  10,  16,  15,  14,   7 };
	private float[] hwind = new float[]{ 0f, -0.01f, -0.01f, -0.01f, -0.03f, -0.03f, -0.03f, -0.03f, -0.03f, -0.03f, -0.02f, -0.02f, -0.02f, -0.01f };
	
	/// <summary>
	/// Target page for each of the five jump plates on help page 0.
	/// </summary>
	private int[] jumppage = new int[]{ 1, 3, 4, 5, 6 };
	
	/// <summary>
	/// Keyword window buttons per WINDOWBTN_ slot: rect, then off and pressed frames for Japanese
	/// and for E. The switch slots keep one frame, and their x is the "on" knob position.
	/// </summary>
	private int[] updatewinx = new int[]{ 700, 510, 682, 682, 190, 682};
	private int[] updatewiny = new int[]{  74, 494, 242, 378, 494, 310};
	private int[] updatewinw = new int[]{  92, 260,  92,  92, 260,  92};
	private int[] updatewinh = new int[]{  52,  68,  48,  48,  68,  48};
	private int[] updatewina = new int[]{ (int)ANIM_.ComCloseOff, (int)ANIM_.ComOkOff, (int)ANIM_.MinSwitch, (int)ANIM_.MinInputOff, (int)ANIM_.ComCancelOff, (int)ANIM_.MinSwitch};
	private int[] updatewinaE = new int[]{ (int)ANIM_.ComCloseOff, (int)ANIM_.ComOkOffE, (int)ANIM_.MinSwitch, (int)ANIM_.MinInputOffE, (int)ANIM_.ComCancelOffE, (int)ANIM_.MinSwitch};
	private int[] updatewinaon = new int[]{ (int)ANIM_.ComCloseOn, (int)ANIM_.ComOkOn, (int)ANIM_.MinSwitch, (int)ANIM_.MinInputOn, (int)ANIM_.ComCancelOn, (int)ANIM_.MinSwitch};
	private int[] updatewinaonE = new int[]{ (int)ANIM_.ComCloseOn, (int)ANIM_.ComOkOnE, (int)ANIM_.MinSwitch, (int)ANIM_.MinInputOnE, (int)ANIM_.ComCancelOnE, (int)ANIM_.MinSwitch};
	
	/// <summary>
	/// Rect of the single button in the updating and report windows.
	/// </summary>
	private int messbtnx = 350;
	private int messbtny = 378;
	private int messbtnw = 260;
	private int messbtnh =  68;

	/// <summary>
	/// Dim alphas picked by (int)mHideAnimCount - 1: fadeback while opening (mode 1), faderev while
	/// closing.
	/// </summary>
	private float[] fadeback = { 0.125f, 0.25f, 0.375f, 0.5f, 0.625f, 0.75f, 0.875f, 64f };
	private float[] faderev  = { 0.875f, 0.75f, 0.625f, 0.5f, 0.375f, 0.25f, 0.125f, 0f };

	/// <summary>
	/// Layout position of each of the 21 map tiles.
	/// </summary>
	private int[] maptipx = new int[]{ 508, 484, 474, 432, 442, 386, 410, 312, 310, 384, 366, 392, 414, 430, 458, 488, 258, 382, 402, 276, 294 };
	private int[] maptipy = new int[]{ 124, 136, 166, 160, 194, 156, 200, 146, 160, 194, 222, 230, 258, 274, 292, 334, 196, 258, 310, 272, 264 };

	/// <summary>
	/// Layout position of each of the 21 brand plates. The location and exclamation icons are drawn
	/// 2 left and 40 above a plate.
	/// </summary>
	private int[] pltx = new int[]{ 502, 494, 472, 434, 448, 394, 440, 322, 340, 380, 364, 402, 420, 434, 464, 492, 304, 388, 430, 276, 332 };
	private int[] plty = new int[]{ 146, 204, 172, 168, 202, 168, 234, 146, 180, 202, 228, 242, 262, 286, 308, 348, 226, 284, 338, 302, 304 };

	/// <summary>
	/// Eight menu buttons on a 136 x 122 grid: three per row, with two in the last row.
	/// </summary>
	private int[] btnx = new int[]{ 550, 686, 822, 550, 686, 822, 550, 686 };
	private int[] btny = new int[]{  80,  80,  80, 202, 202, 202, 324, 324 };

	/// <summary>
	/// Text size: 48 by default, 42.5 on the larger layout in Japanese, and 38 or 33.75 for other
	/// languages.
	/// </summary>
	private float textsize = 48;
	private bool isJP;
	private bool isiPad;

	/// <summary>
	/// Y of each ranking text line, in name and label pairs.
	/// </summary>
	private int[] brandy = new int[]{
		   212, 242,    306, 336,    400, 430,
		   494, 524, };

	/// <summary>
	/// True from makeupdatingwin until the refresh request has been sent.
	/// </summary>
	private bool ishashwaiting = false;

	/// <summary>
	/// Level last used to adjust luck in Leveltextdraw.
	/// </summary>
	private ushort lvNow_old;

	// 地図上の位置情報
	private int[] nekupos = new int[]{ 13, 17, 12, 14, 11, 10, 9, 8, 5, 7, 6, 4, 3, 1, 2, 0, 18, 15, 20, 19, 16 };
	private int[] mappos  = new int[]{ 15, 13, 14, 12, 11,  8, 10, 9, 7, 6, 5, 4,  2, 0, 3, 17, 20,  1, 16, 19, 18 };
}
