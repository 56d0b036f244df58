/*
 * Drives an item equipment screen. Each frame, Update polls a UITouchControl, runs the update
 * methods (list scrolling and item drag, sort changes, store-box arrows, store-box taps and drags,
 * detail panel paging) and then the draw methods, which place each UIButton with SetOffset and
 * park unshown ones at a zero offset. The methods share state: storebox holds, per slot and per
 * mPlayer, an entry index plus one (0 for empty), and mSelItem is the one-based selection that the
 * arrows, box frame, number text and panel pictures all read. Awake must run first to build the
 * 400 list entries and the touch controller. Start then begins a fade whose end callback clears
 * mStartFlag. When Global.GUIMoveH is false, Update only handles corner taps that flip mPage, and
 * OnGUI draws the matching background.
 */
using UnityEngine;

public class UIShowOnly : MonoBehaviour
{
	/// <summary>
	/// Pairs a list button with the kind used for same-kind checks on store-box slots; Awake fills
	/// one per list entry.
	/// </summary>
	private class cItemBtn
	{
		public UIButton mBtn;
		public ItemKind mKind;
	}

	// public
	public Texture		dummytexture;
	/// <summary>
	/// OnGUI draws dummytexture for mPage 0 and this texture for mPage 1.
	/// </summary>
	public Texture		dummytexture_2;

	// private
	private UITouchControl mUITouchControl;
	/// <summary>
	/// Set once the back button starts the fade-out, so further taps cannot start a second fade and
	/// level load.
	/// </summary>
	private bool mExitFlag;
	/// <summary>
	/// True from Start until the fade-in callback runs; while it is set, the corner page taps in
	/// Update are ignored.
	/// </summary>
	private bool mStartFlag;

	/// <summary>
	/// Background page shown by OnGUI; the corner taps in Update keep it at 0 or 1.
	/// </summary>
	private int				mPage;
	private const int		page_max = 2;

	/// <summary>
	/// One-based selected item number; the code reads items[mSelItem - 1] and compares mSelItem
	/// with storebox values, which use the same plus-one encoding.
	/// </summary>
	private int mSelItem = 1;

	/// <summary>
	/// List cell size and gaps in 960x640 screen units; one row step is 92 + 10 = 102 and one
	/// column step is 92 + 12 = 104.
	/// </summary>
	const float citem_w = 92;
	const float citem_h = 92;
	const float citem_sw = 12;
	const float citem_sh = 10;
	/// <summary>
	/// Screen position of the first touchable list cell; the rect for row r and column c starts at
	/// (526 + 104c, 272 + 102r).
	/// </summary>
	const float citeml_top = 272;
	const float citeml_left_r = 526;
	/// <summary>
	/// Update also uses this value as the 16-unit size of the corner tap squares.
	/// </summary>
	const float citeml_left_l = 16;
	/// <summary>
	/// Number of frames a press must stay on a list cell before it turns into an item drag.
	/// </summary>
	const int cItemOnDrug = 8;
	const int citemcol = 4;
	const int citemrow = 5;
	/// <summary>
	/// Per-frame step of the sideways list slide after a sort change; the slide runs until its
	/// position passes 432.
	/// </summary>
	const float cItemScrollSpeed = 50f;

	/// <summary>
	/// Store-box row: slot 0 at x 284, slots 1 to 4 at 526 + 108 * (slot - 1), all at y 86 and 92
	/// wide.
	/// </summary>
	const float cStorebox_fx = 284f;
	const float cStorebox_y = 86f;
	const float cStorebox_ix = 526f;
	const float cStorebox_sx = 108f;
	/// <summary>
	/// Number of frames a press must stay on an occupied slot 1 to 4 before it starts a slot drag.
	/// </summary>
	const int cSetBoxOnDrug = 8;

	const float cArrow_ox = 33f;
	const float cArrow_oy = 82f;

	// Inspector
	public GUISkin	cskin;
	public UIManager mUIManager;

	public UIActionBtn playerbtn_neku;
	public UIActionBtn playerbtn_shiki;
	public UIActionBtn plate_neku;
	public UIActionBtn plate_shiki;

	public UIButton backbutton;

	// Item
	public UIButton itm_000;
	public UIButton itm_001;
	public UIButton itm_002;
	public UIButton itm_003;
	public UIButton itm_004;
	public UIButton itm_005;
	public UIButton itm_006;
	public UIButton itm_007;
	public UIButton itm_008;
	public UIButton itm_009;
	public UIButton itm_010;
	public UIButton itm_011;
	public UIButton itm_012;
	public UIButton itm_013;
	public UIButton itm_014;
	public UIButton itm_015;
	public UIButton itm_016;
	public UIButton itm_017;
	public UIButton itm_018;
	public UIButton itm_019;
	public UIButton itm_020;
	public UIButton itm_021;
	public UIButton itm_022;
	public UIButton itm_023;
	public UIButton itm_024;
	public UIButton itm_025;
	public UIButton itm_026;
	public UIButton itm_027;
	public UIButton itm_028;
	public UIButton itm_029;
	public UIButton itm_030;
	public UIButton itm_031;
	public UIButton itm_032;
	public UIButton itm_033;
	public UIButton itm_034;
	public UIButton itm_035;
	public UIButton itm_mesh;

	/// <summary>
	/// The 400 list entries built in Awake. Entry i uses button i % 36 and kind i % 18. At most 24
	/// consecutive entries are laid out at once, so no two placed entries share a button.
	/// </summary>
	private cItemBtn[] items = new cItemBtn[10 * 40];

	/// <summary>
	/// Screen y of the sort icon bar: 720 - 130 = 590.
	/// </summary>
	private const int sorticonH = 720 - 130;
	/// <summary>
	/// Evaluates to 86, the same y as cStorebox_y; itemboxdraw uses it for the store-box row.
	/// </summary>
	private const int		itemboxH = 720 - 720 + 806 - 720;

	/// <summary>
	/// Left x of the nine 48-wide sort icons, in the same order as the sort button array in Update.
	/// </summary>
	int[] sorticonofs = {520, 568, 616, 664, 712, 760, 808, 856, 904};
	/// <summary>
	/// Left x of store-box slots 0 to 4, matching cStorebox_fx and cStorebox_ix + k * cStorebox_sx.
	/// </summary>
	int[] itemboxofs = {284, 526, 634, 742, 850};

	public UIButton sortbtn_all;
	public UIButton sortbtn_head;
	public UIButton sortbtn_top;
	public UIButton sortbtn_btm;
	public UIButton sortbtn_over;
	public UIButton sortbtn_shoe;
	public UIButton sortbtn_acce;
	public UIButton sortbtn_food;
	public UIButton sortbtn_etc;

	public UIButton com_arr_eq_1;
	public UIButton com_arr_eq_2;
	public UIButton com_arr_eq_3;
	public UIButton com_arr_eq_4;
	public UIButton com_arr_eq_f;
	public UIButton com_arr_rm_1;
	public UIButton com_arr_rm_2;
	public UIButton com_arr_rm_3;
	public UIButton com_arr_rm_4;
	public UIButton com_arr_rm_f;
	public UIButton com_arr_ng_1;
	public UIButton com_arr_ng_2;
	public UIButton com_arr_ng_3;
	public UIButton com_arr_ng_4;
	public UIButton com_arr_ng_f;

	public UIButton pitm_000;
	public UIButton pitm_001;
	public UIButton pitm_002;
	public UIButton pitm_003;
	public UIButton pitm_004;
	public UIButton pitm_005;
	public UIButton pitm_006;
	public UIButton pitm_007;
	public UIButton pitm_008;
	public UIButton pitm_009;
	public UIButton pitm_010;
	public UIButton pitm_011;
	public UIButton pitm_012;
	public UIButton pitm_013;
	public UIButton pitm_014;
	public UIButton pitm_015;
	public UIButton pitm_016;
	public UIButton pitm_017;

	public UIButton bitm_000;
	public UIButton bitm_001;
	public UIButton bitm_002;
	public UIButton bitm_003;
	public UIButton bitm_004;
	public UIButton bitm_005;
	public UIButton bitm_006;
	public UIButton bitm_007;
	public UIButton bitm_008;
	public UIButton bitm_009;
	public UIButton bitm_010;
	public UIButton bitm_011;
	public UIButton bitm_012;
	public UIButton bitm_013;
	public UIButton bitm_014;
	public UIButton bitm_015;
	public UIButton bitm_016;
	public UIButton bitm_017;
	public UIButton bitm_mesh;

	public UIButton brand_000;
	public UIButton brand_001;
	public UIButton brand_002;
	public UIButton brand_003;
	public UIButton brand_004;
	public UIButton brand_005;
	public UIButton brand_006;
	public UIButton brand_007;
	public UIButton brand_008;
	public UIButton brand_009;
	public UIButton brand_010;
	public UIButton brand_011;
	public UIButton brand_012;

	public UIButton panel_001;
	public UIButton panel_002;
	public UIButton panel_003;
	public UIButton panelb_001;
	public UIButton panelb_002;
	public UIButton panelb_003;

	/// <summary>
	/// Selects column 0 or 1 of storebox; Update flips it at the end of the swap animation.
	/// </summary>
	public int	mPlayer;
	/// <summary>
	/// 0 when idle and 1 to 15 while the swap animation runs; reaching 16 finishes the swap.
	/// </summary>
	public int	mPlayerAnmCount;

	// Sort
	private int				mScrollDir;

	// ItemList
	private float       mItemsListtop;

	// Item On Drugging
	private bool				mItemOnDrugging;
	/// <summary>
	/// Frames the current press has stayed on the candidate cell; compared with cItemOnDrug.
	/// </summary>
	private int					mItemStaycount;
	/// <summary>
	/// Top-left screen rect of the dragged item, kept as the finger position minus
	/// mItemActiveOffset.
	/// </summary>
	private Rect				mItemMovingPosition;
	private Vector2				mItemActiveOffset;
	/// <summary>
	/// Cell 0 to 11 (row * 4 + column in the three touchable rows) under the press, or -1 for none;
	/// the entry index is mItemTopOffset + mItemDrugNo.
	/// </summary>
	private int					mItemDrugNo;
	/// <summary>
	/// Entry index that gets the focus frame; list and slot selections keep it at mSelItem - 1.
	/// </summary>
	private int					mItemFocusNo;
	
	/// <summary>
	/// Entry index shown in the top touchable row, recomputed from mItemsListtop in itemlistupdatec
	/// and itemdraw.
	/// </summary>
	private int					mItemTopOffset;

	// for SetBox
	private bool				mItemslideover;
	/// <summary>
	/// True while the list follows the finger directly. mItemListDrugOfs holds the y where that
	/// press began, and 0 means no start has been recorded yet.
	/// </summary>
	private bool				mItemListDrugf;
	private float				mItemListYofs;
	private float				mItemListDrugOfs;
	/// <summary>
	/// List top saved when a direct list drag begins; the drag sets mItemsListtop to this value
	/// minus the finger's y travel.
	/// </summary>
	private float				mItemsListTopBack;

	// SetBox States
	private ItemBoxState[] iBoxState = new ItemBoxState[5];

	// Set Box
	private bool			mSetBoxOnDrugging;
	/// <summary>
	/// 0 when not sliding, otherwise +1 or -1 from sortupdate; itemdraw multiplies it into
	/// mItemScrollPos to get the list's horizontal offset.
	/// </summary>
	private int         	mItemScrollDir;
	private float			mItemScrollPos;
	/// <summary>
	/// Sort icon under a held press, or -1 for none.
	/// </summary>
	private int				mSortSelected;
	private int				mSortSel;
	/// <summary>
	/// Sort requested by a tap or a flick; sortupdate copies it into mSortSel and starts a slide
	/// when the two differ.
	/// </summary>
	private int				mSortSelReq;
	private int				mItemBoxAnimCount;
	/// <summary>
	/// Slot 0 is the box at cStorebox_fx and slots 1 to 4 form the row at cStorebox_ix. Each value
	/// is an entry index plus one, and 0 means empty.
	/// </summary>
	private int[,]			storebox = new int[5, 2];	// 0-4, pc01,pc02
	/// <summary>
	/// Slot 1 to 4 being pressed or dragged; 0 is the idle value because slot 0 is never picked up.
	/// </summary>
	private int				mSetBoxDrugNo;
	private Vector2			mSetBoxActiveOffset;
	private Rect			mSetBoxMovingPosition;
	private int				mSetBoxStaycount;

	// Detail Panel
	private int			mDetailAnimDir;
	/// <summary>
	/// True while the detail panel follows the finger; mDetailDrugOfs holds the x where the drag
	/// started.
	/// </summary>
	private bool		mDetailDrugf;
	/// <summary>
	/// Horizontal offset of the active detail page, in the same units as the 512 page width.
	/// </summary>
	private float		mDetailXofs;
	private int			mDetailActivePage;
	private int			mDetailAnimCount;

	private float		mDetailDrugOfs;

	/// <summary>
	/// Shows mSelItem zero-padded to three digits.
	/// </summary>
	public SpriteText	ItemNumber;


	/// <summary>
	/// Fade-out callback from the back button: loads the Debug level and then unregisters itself.
	/// </summary>
	private void FadeOutDelegate()
	{
		Application.LoadLevel("Debug");
		Global.CameraFade.RemoveFadeEndFunction(FadeOutDelegate);
	}

	/// <summary>
	/// Fade-in callback: clears mStartFlag and resets the touch state so input made during the fade
	/// is dropped, then unregisters itself.
	/// </summary>
	private void FadeinDelegate()
	{
		mStartFlag = false;
		mUITouchControl.ResetState();

		Global.CameraFade.RemoveFadeEndFunction(FadeinDelegate);
	}

	/// <summary>
	/// A tap on either player button starts the swap animation; the tap is ignored while an
	/// animation is already running.
	/// </summary>
	void	playerbtndelegate(ref POINTER_INFO ptr)
	{
		if (ptr.evt == POINTER_INFO.INPUT_EVENT.TAP && mPlayerAnmCount == 0)
		{
			mPlayerAnmCount = 1;
		}
	}

	/// <summary>
	/// The first tap fades to black over 1.5 seconds with FadeOutDelegate as the end callback;
	/// mExitFlag blocks repeats.
	/// </summary>
	void	backbuttondelegate(ref POINTER_INFO ptr)
	{
		if (ptr.evt == POINTER_INFO.INPUT_EVENT.TAP && !mExitFlag)
		{
			Global.CameraFade.StartFade(new Color(0f, 0f, 0f, 1f), 1.5f, FadeOutDelegate);
			mExitFlag = true;
		}
	}

	/// <summary>
	/// Lays out the list. It converts mItemsListtop into the first drawn entry and a vertical
	/// shift, resets all 400 entries, then places 24 entries (six rows) in four columns starting at
	/// x 92. The dragged cell is drawn under the finger, and itm_mesh frames the focused entry.
	/// uy_inv is -102 because offsets grow upward.
	/// </summary>
	void	itemdraw()
	{
		float ux_min = 92f;
		float ux_inv = citem_w + citem_sw;
		float uy_inv = -(citem_h + citem_sh);

		float yofs = 2.0f;

		// Example: mItemsListtop 306 gives uyofs -306. The loop runs once, to -204 with topofs 4.
		// listadd is 4 + 4 = 8, so mItemTopOffset is 12. Row 2 of the drawn block (entries 12 to
		// 15) lands at y 2 + 204 - 204 = 2, the top touchable row.
		float uyofs = -mItemsListtop;

		int topofs = 0;
		while (uyofs < -(-uy_inv * 2))
		{
			uyofs -= uy_inv;
			topofs += citemcol;
		}
		// listadd counts the drawn entries above the top touchable row (0, 4 or 8); it turns a
		// visible cell number into a drawn slot n.
		int listadd = (uyofs < 0) ? citemcol : 0;
		listadd += (uyofs < uy_inv) ? citemcol : 0;
		mItemTopOffset = topofs + listadd;

		// Every entry is reset first, because entries that scrolled out of the drawn block would
		// otherwise keep their old offsets.
		for (int i = 0; i < 10 * 40; i++)
		{
			items[i].mBtn.SetOffset(Vector3.zero);
		}

		int ax = 0;
		if (mItemScrollDir == 0)
		{
			for (int n = 0; n < 6 * citemcol && topofs + n < 10 * 40; n++)
			{
				// The dragged cell is skipped here and drawn under the finger instead.
				if (!mItemOnDrugging || mItemDrugNo < 0 || n != mItemDrugNo + listadd)
				{
					items[topofs + n].mBtn.SetOffset(new Vector3(ux_min + ax * ux_inv, yofs - uyofs + (n / citemcol) * uy_inv, (float)19.5));
					items[topofs + n].mBtn.transform.localScale = new Vector3(1f, 1f, 1f);
				}
				else if (mItemOnDrugging && mItemDrugNo >= 0 && n == mItemDrugNo + listadd)
				{
					// Converts the top-left-origin screen rect to a centred, y-up offset. At (526,
					// 272), the first touchable cell, px = 526 - 480 + 46 = 92 and py = 320 - 272
					// - 46 = 2, the same as that cell's resting offset. The result is divided by
					// 1.5 alongside the 1.5 scale.
					float px = mItemMovingPosition.x - (float)960 / 2 + ux_min / 2;
					float py = (float)640 / 2 - mItemMovingPosition.y - ux_min / 2;
					items[topofs + n].mBtn.SetOffset(new Vector3(px / 1.5f, py / 1.5f, (float)18));
					items[topofs + n].mBtn.transform.localScale = new Vector3(1.5f, 1.5f, 1f);
				}

				ax++;
				if (ax >= 4) ax = 0;
			}

			// The focus frame is shown only when the focused entry is within 20 of mItemTopOffset,
			// and it is hidden while an item is dragged.
			if (mItemFocusNo >= mItemTopOffset && mItemFocusNo < mItemTopOffset + 20 && !mItemOnDrugging)
			{
				itm_mesh.SetOffset(new Vector3(ux_min + ((mItemFocusNo - mItemTopOffset + listadd)%4) * ux_inv, yofs - uyofs + (((mItemFocusNo - mItemTopOffset + listadd) / citemcol)) * uy_inv, (float)19.4));
			}
			else
			{
				itm_mesh.SetOffset(Vector3.zero);
			}
		}
		else
		{
			// During a sort slide mItemScrollPos grows by 50 up to 400, so rollofs runs to ±400.
			// In this branch the dragged cell gets no position and stays at the zero offset from
			// the reset.
			float rollofs = mItemScrollPos * mItemScrollDir;
			for (int n = 0; n < 6 * citemcol && topofs + n < 10 * 40; n++)
			{
				if (!mItemOnDrugging || mItemDrugNo < 0 || n != mItemDrugNo + listadd)
				{
					items[topofs + n].mBtn.SetOffset(new Vector3(ux_min + ax * ux_inv + rollofs, yofs - uyofs + (n / citemcol) * uy_inv, (float)19.5));
					items[topofs + n].mBtn.transform.localScale = new Vector3(1f, 1f, 1f);
				}

				ax++;
				if (ax >= 4) ax = 0;
			}

			if (mItemFocusNo >= mItemTopOffset && mItemFocusNo < mItemTopOffset + 20 && !mItemOnDrugging)
			{
				itm_mesh.SetOffset(new Vector3(ux_min + ((mItemFocusNo - mItemTopOffset + listadd)%4) * ux_inv + rollofs, yofs - uyofs + (((mItemFocusNo - mItemTopOffset + listadd) / citemcol)) * uy_inv, (float)19.4));
			}
			else
			{
				itm_mesh.SetOffset(Vector3.zero);
			}

			// rollofs is moved 432 toward the other side, for example -100 becomes 332. The same
			// drawn range is then placed again at that shift, and those are the positions the
			// entries keep for the frame.
			if (rollofs < 0)
			{
				rollofs += 432f;
			}
			else
			{
				rollofs -= 432f;
			}
			ax = 0;
			for (int n = 0; n < 6 * citemcol && topofs + n < 10 * 40; n++)
			{
				if (!mItemOnDrugging || mItemDrugNo < 0 || n != mItemDrugNo + listadd)
				{
					items[topofs + n].mBtn.SetOffset(new Vector3(ux_min + ax * ux_inv + rollofs, yofs - uyofs + (n / citemcol) * uy_inv, (float)19.5));
					items[topofs + n].mBtn.transform.localScale = new Vector3(1f, 1f, 1f);
				}

				ax++;
				if (ax >= 4) ax = 0;
			}

			if (mItemFocusNo >= mItemTopOffset && mItemFocusNo < mItemTopOffset + 20 && !mItemOnDrugging)
			{
				itm_mesh.SetOffset(new Vector3(ux_min + ((mItemFocusNo - mItemTopOffset + listadd)%4) * ux_inv + rollofs, yofs - uyofs + (((mItemFocusNo - mItemTopOffset + listadd) / citemcol)) * uy_inv, (float)19.4));
			}
			else
			{
				itm_mesh.SetOffset(Vector3.zero);
			}
		}
	}

	/// <summary>
	/// Per-frame list input. It recomputes mItemTopOffset, then, when nothing is being dragged,
	/// applies flicks and the row-snapping glide. Afterwards it handles an item drag in progress, a
	/// direct list drag in progress, or new presses on the 12 touchable cells and the list area.
	/// The list top can reach -306 to 10200 while overscrolled and rests between 0 and 9894.
	/// </summary>
	void	itemlistupdatec()
	{
		float uyofs = -mItemsListtop;

		// Same mapping as in itemdraw, done with positive steps; it uses the list top from before
		// this frame's changes.
		mItemTopOffset = 0;
		while (uyofs < -(citem_sh + citem_h) * 2)
		{
			uyofs += (citem_sh + citem_h);
			mItemTopOffset += citemcol;
		}
		int listadd = (uyofs < 0) ? citemcol : 0;
		listadd += (uyofs < -(citem_sh + citem_h)) ? citemcol : 0;
		mItemTopOffset += listadd;

		// Three rows, 306: the overscroll allowed before 0 and the gap kept below the 10200
		// maximum.
		float itemytop = (citem_h + citem_sh) * 3;
		// item list position
		if (!mItemOnDrugging && !mSetBoxOnDrugging && !mItemListDrugf)
		{
			// Flicks count only when they start and end right of x 480. The added SlideMag is
			// clamped at 10200, which sets mItemslideover so further flicks are ignored until the
			// list settles back. mScrollDir picks the direction the snap glide will continue in.
			if (mUITouchControl.State == UITouchControl.eTouchState.FLIC_UP && !mItemslideover)
			{
				if (mUITouchControl.StartPosition.x > 480)
				{
					if (mUITouchControl.Position.x > 480)
					{
						mItemsListtop += mUITouchControl.SlideMag;
						if (mItemsListtop > (100 * citem_h + 100 * citem_sh))
						{
							mItemsListtop = (100 * citem_h + 100 * citem_sh);
							mItemslideover = true;
							mScrollDir = 0;
						}
						else if (mItemsListtop > (100 * citem_h + 100 * citem_sh) - itemytop)
						{
							mScrollDir = 0;
						}
						else
						{
							mScrollDir = 1;
						}
					}
				}
			}
			else if (mUITouchControl.State == UITouchControl.eTouchState.FLIC_DOWN && !mItemslideover)
			{
				// Downward flicks mirror this. The top clamps at -306, and below 46 the glide
				// points forward (1), toward the first row.
				if (mUITouchControl.StartPosition.x > 480)
				{
					if (mUITouchControl.Position.x > 480)
					{
						mItemsListtop -= mUITouchControl.SlideMag;
						if (mItemsListtop < -itemytop)
						{
							mItemsListtop = -itemytop;
							mScrollDir = 1;
							mItemslideover = true;
						}
						else if (mItemsListtop < 46)
						{
							mScrollDir = 1;
						}
						else
						{
							mScrollDir = -1;
						}
					}
				}
			}
			else	
			{
				if (mItemsListtop % (citem_sh+citem_h) >= 1)
				{
					// Runs only when the list is off a row boundary. C# % keeps the sign, so a
					// negative list top never enters here and is handled by the bounce-back below.
					float scrollsp = 0;

					switch (mScrollDir)
					{
					// Glides forward a quarter of the distance to the next boundary each frame. A
					// top of 150 has remainder 48, so it moves (102 - 48) / 4 = 13.5, to 163.5.
					case 1:
						scrollsp = (citem_sh + citem_h - mItemsListtop % (citem_sh + citem_h)) / 4;
						mItemsListtop = mItemsListtop + scrollsp;
						if (mItemsListtop > (100 * citem_h + 100 * citem_sh) - itemytop)
						{
							mScrollDir = 0;
						}
						break;
					// Glides back a quarter of the remainder, so 150 moves 12, to 138. Below 46
					// the direction drops to 0, so a later frame snaps.
					case -1:
						scrollsp = mItemsListtop % (citem_sh + citem_h) / 4;
						mItemsListtop = mItemsListtop - scrollsp;
						if (mItemsListtop < 46)
						{
							mScrollDir = 0;
						}
						break;
					// With no direction, the list snaps at once to the nearer boundary inside the
					// resting range, rounding up only when the remainder passes 46. Overscroll is
					// nudged back by 102 / 8 = 12.75.
					case 0:
						if (mItemsListtop % (citem_sh + citem_h) > 46)
						{
							if (mItemsListtop < (100 * citem_h + 100 * citem_sh) - itemytop && mItemsListtop > 0)
							{
								scrollsp = (citem_sh + citem_h - mItemsListtop % (citem_sh + citem_h));
								mItemsListtop = mItemsListtop + scrollsp;
							}
						}
						else
						{
							if (mItemsListtop < (100 * citem_h + 100 * citem_sh) - itemytop && mItemsListtop > 0)
							{
								scrollsp = mItemsListtop % (citem_sh + citem_h);
								mItemsListtop = mItemsListtop - scrollsp;
							}
						}
						if (mItemsListtop < 0) mItemsListtop = mItemsListtop + (citem_sh + citem_h) / 8;
						if (mItemsListtop > (100 * citem_h + 100 * citem_sh) - itemytop) mItemsListtop = mItemsListtop - (citem_sh + citem_h) / 8;
						break;
					}
				}
				else
				{
					// Overscrolled before the start: the list moves back 12.75 per frame. On
					// reaching 0 it clears mItemslideover and the touch state, so flicks work
					// again.
					if (mItemsListtop < 0)
					{
						mItemsListtop = mItemsListtop + (citem_sh + citem_h) / 8;
						if (mItemsListtop >= 0)
						{
							mItemsListtop = 0;
							mItemslideover = false;
							mUITouchControl.ResetState();
						}
						mScrollDir = 0;
					}
					else if (mItemsListtop > (100 * citem_h + 100 * citem_sh) - itemytop)
					{
						// Past the end, the same bounce-back runs toward 9894.
						mItemsListtop = mItemsListtop - (citem_sh + citem_h) / 8;
						if (mItemsListtop <= (100 * citem_h + 100 * citem_sh) - itemytop)
						{
							mItemsListtop = (100 * citem_h + 100 * citem_sh) - itemytop;
							mItemslideover = false;
							mUITouchControl.ResetState();
						}
						mScrollDir = 0;
					}
					else
					{
						// On a boundary within range, the sub-pixel remainder is dropped, and
						// mItemslideover is cleared only once the finger is up.
						mScrollDir = 0;
						mItemsListtop = mItemsListtop - mItemsListtop % (citem_sh + citem_h);
						if (mItemslideover && mUITouchControl.State == UITouchControl.eTouchState.NONE)
							mItemslideover = false;
					}
				}
			}
		}

		// Item drag: a release drops the item; otherwise the dragged rect follows the finger.
		if (mItemOnDrugging)
		{
			if (mUITouchControl.State == UITouchControl.eTouchState.NONE)
			{
				// slip into storebox ?
				bool rmflag = false;
				// rmflag means the dragged entry already sits in a slot 1 to 4. exflag means some
				// slot holds an entry of the same kind; it is always true when rmflag is.
				bool exflag = false;
				// A drop counts only for y 86 to 196 and x ranges of 92 starting at 526 + 108 *
				// (slot - 1). Slot 0 is never changed here.
				if (mUITouchControl.Position.y >= cStorebox_y)
				{
					if (mUITouchControl.Position.y < cStorebox_y + 110)
					{
						for (int i = 1; i < 5; i++)
						{
							if (storebox[i, mPlayer] > 0)
							{
								if (storebox[i, mPlayer] - 1 == mItemTopOffset + mItemDrugNo)
								{
									rmflag = true;
								}
								if (items[storebox[i, mPlayer] - 1].mKind == items[mItemTopOffset + mItemDrugNo].mKind)
								{
									exflag = true;
								}
							}
						}

						for (int i = 1; i < 5; i++)
						{
							if (mUITouchControl.Position.x >= 526 + cStorebox_sx * (i - 1))
							{
								if (mUITouchControl.Position.x < 526 + cStorebox_sx * (i - 1) + 92)
								{
									// An empty slot is filled only when no slot holds that kind,
									// and any other slot holding the same entry is cleared first.
									if (storebox[i, mPlayer] == 0)
									{
										if (!exflag)
										{
											for (int j = 1; j < 5; j++)
											{
												if (storebox[j, mPlayer] - 1 == mItemTopOffset + mItemDrugNo)
												{
													storebox[j, mPlayer] = 0;
												}
											}
											storebox[i, mPlayer] = mItemTopOffset + mItemDrugNo + 1;
										}
									}
									// An occupied slot is overwritten only when the entry is not
									// already set and either no slot holds its kind or this slot
									// holds the same kind. Example: slot 1 holds an entry of the
									// same kind as entry 7. Dropping entry 7 on empty slot 2
									// changes nothing, but dropping it on slot 1 sets slot 1 to 8.
									if (!rmflag && storebox[i, mPlayer] > 0)
									{
										if (!exflag || items[storebox[i, mPlayer] - 1].mKind == items[mItemTopOffset + mItemDrugNo].mKind)
										{
											storebox[i, mPlayer] = mItemTopOffset + mItemDrugNo + 1;
										}
									}
								}
							}
						}
					}
				}
				// Runs after every release, including drops outside the row, which leave storebox
				// unchanged.
				mItemOnDrugging = false;
				mItemDrugNo = -1;
				mUITouchControl.ResetState();
			}
			else
			{
				mItemMovingPosition.x = mUITouchControl.Position.x - mItemActiveOffset.x;
				mItemMovingPosition.y = mUITouchControl.Position.y - mItemActiveOffset.y;
			}
		}
		else if (mItemListDrugf)
		{
			// Once the finger is no longer inside the list area, the drag is committed and the
			// glide follows its direction. Moving the finger down (positive y) lowers the list top
			// and points the glide back.
			if (!mUITouchControl.isInSideRect(new Rect(512, 246, 960 - 512, 590 - 246)))
			{
				mItemListYofs = mUITouchControl.Position.y - mItemListDrugOfs;
				mItemsListtop = mItemsListTopBack - mItemListYofs;
				if (mItemListYofs > 0)
				{
					mScrollDir = -1;
				}
				else
				{
					mScrollDir = 1;
				}
				mItemListYofs = 0;
				mItemListDrugOfs = 0;
				mItemListDrugf = false;
				mUITouchControl.ResetState();
				mItemsListTopBack = 0;
			}
			else
			{
				mItemListYofs = mUITouchControl.Position.y - mItemListDrugOfs;
				mItemsListtop = mItemsListTopBack - mItemListYofs;
			}
		}
		else
		{
			// detect Item Touch
			const float citemx_top = citeml_left_r;

			// New presses: each of the 12 cells in the three touchable rows is tested against its
			// screen rect.
			if (!mSetBoxOnDrugging)
			{
				for (int n = 0; n < 3 * citemcol; n += citemcol)
				{
					for (int i = 0; i < citemcol; i++)
					{
						// The candidate cell becomes a drag once mItemStaycount reaches
						// cItemOnDrug while the press stays on it, and starting the drag also
						// selects the entry. Leaving the cell first cancels it.
						if (mItemDrugNo == n + i)
						{
							if (mUITouchControl.isActiveRect(new Rect(citemx_top + (citem_w + citem_sw) * i, citeml_top + (citem_h + citem_sh) * (n / citemcol), citem_w, citem_h)))
							{
								if (mItemStaycount >= cItemOnDrug)
								{
									mItemOnDrugging = true;
									mItemStaycount = 0;
									mItemMovingPosition = new Rect(citemx_top + (citem_w + citem_sw) * i, citeml_top + (citem_h + citem_sh) * (n / citemcol), citem_w, citem_h);
									mItemActiveOffset.x = mUITouchControl.Position.x - mItemMovingPosition.x;
									mItemActiveOffset.y = mUITouchControl.Position.y - mItemMovingPosition.y;
									mItemFocusNo = mItemTopOffset + mItemDrugNo;		// select item
									mSelItem = mItemFocusNo + 1;
								}
								else
								{
									mItemStaycount++;
								}
							}
							else
							{
								mItemDrugNo = -1;
								mItemStaycount = 0;
							}
						}
						else
						{
							// A new press on a cell makes it the candidate. The pair isClickRect
							// and not isActiveRect, used as the tap test throughout this class,
							// selects the entry as mSelItem.
							if (mUITouchControl.isTouchOnRect(new Rect(citemx_top + (citem_w + citem_sw) * i, citeml_top + (citem_h + citem_sh) * (n / citemcol), citem_w, citem_h)))
							{
								mItemDrugNo = n + i;
								mItemStaycount = 0;
							}

							if (mUITouchControl.isClickRect(new Rect(citemx_top + (citem_w + citem_sw) * i, citeml_top + (citem_h + citem_sh) * (n / citemcol), citem_w, citem_h))
								&& !mUITouchControl.isActiveRect(new Rect(citemx_top + (citem_w + citem_sw) * i, citeml_top + (citem_h + citem_sh) * (n / citemcol), citem_w, citem_h)))
							{
								mItemFocusNo = mItemTopOffset + n + i;
								mSelItem = mItemFocusNo + 1;
								mUITouchControl.ResetState();
							}
						}
					}
				}

				// A press inside the list area (x 512 to 960, y 246 to 590) records its start y
				// and the list top on the first frame. A later frame with a changed y and a
				// SlideMag below 2 turns on the direct list drag. 0 marks no recorded start, a y
				// the area never contains.
				if (!mItemOnDrugging)
				{
					if (mUITouchControl.isActiveRect(new Rect(512, 246, 960 - 512, 590 - 246)))
					{
						if (mItemListDrugOfs == 0)
						{
							mItemsListTopBack = mItemsListtop;
							mItemListDrugOfs = mUITouchControl.Position.y;
							mItemListYofs = 0;
						}
						else if (mItemListDrugOfs != mUITouchControl.Position.y && mUITouchControl.SlideMag < 2)
						{
							mItemListDrugf = true;
							mItemListYofs = mUITouchControl.Position.y - mItemListDrugOfs;
						}
					}
					else
					{
						mItemListDrugOfs = 0f;
					}
				}
			}
		}
	}

	/// <summary>
	/// Handles the sort bar and sideways flicks, turns a changed sort into a horizontal slide of
	/// the list, and advances that slide. Sorts 0 to 8 wrap at both ends.
	/// </summary>
	void	sortupdate()
	{
		// detect sort element Touch
		if (!mUITouchControl.isClickRect(new Rect(sorticonofs[0], sorticonH, sorticonofs[8] + 48 - sorticonofs[0], 50)))
		{
			// With no press on the bar (x 520 to 952, y 590 to 640), the held highlight is cleared
			// every frame.
			mSortSelected = -1;
		}
		else if (!mUITouchControl.isActiveRect(new Rect(sorticonofs[0], sorticonH, sorticonofs[8] + 48 - sorticonofs[0], 50)))
		{
			// On release after pressing the bar, the icon last held under the finger becomes the
			// requested sort.
			mSortSelReq = mSortSelected;
			mSortSelected = -1;
			mUITouchControl.ResetState();
		}
		else
		{
			for (int i = 0; i < 9; i++)
			{
				if (mUITouchControl.isActiveRect(new Rect(sorticonofs[i], sorticonH, 48, 50)))
				{
					mSortSelected = i;
					mUITouchControl.ResetState2();
				}
			}
		}

		// flic test
		if (!mItemOnDrugging && !mItemListDrugf && !mSetBoxOnDrugging)
		{
			// Flicks left or right that start and end in the list half (x over 480, y under 590)
			// step the sort forward or back, wrapping 8 to 0 and 0 to 8.
			if (mUITouchControl.State == UITouchControl.eTouchState.FLIC_LEFT)
			{
				if (mUITouchControl.StartPosition.x > 480)
				{
					if (mUITouchControl.Position.x > 480)
					{
						if (mUITouchControl.StartPosition.y < 590)
						{
							if (mUITouchControl.Position.y < 590)
							{		// next sort
								mSortSelReq = mSortSel + 1;
								if (mSortSelReq > 8)
								{
									mSortSelReq = 0;
								}
								mUITouchControl.ResetState();
							}
						}
					}
				}
			}
			if (mUITouchControl.State == UITouchControl.eTouchState.FLIC_RIGHT)
			{
				if (mUITouchControl.StartPosition.x > 480)
				{
					if (mUITouchControl.Position.x > 480)
					{
						if (mUITouchControl.StartPosition.y < 590)
						{
							if (mUITouchControl.Position.y < 590)
							{		// previous sort
								mSortSelReq = mSortSel - 1;
								if (mSortSelReq < 0)
								{
									mSortSelReq = 8;
								}
								mUITouchControl.ResetState();
							}
						}
					}
				}
			}
		}

		// Changing to a lower sort slides the list with direction 1; a higher sort uses -1.
		if (mSortSelReq != mSortSel)
		{

			if (mSortSelReq < mSortSel)
			{
				mItemScrollDir = 1;
			}
			else
			{
				mItemScrollDir = -1;
			}
			mSortSel = mSortSelReq;
		}
		// The slide grows by 50 per frame. After 400, the next step reaches 450, passes 432 and
		// ends the slide, so itemdraw sees positions 50 to 400.
		if (mItemScrollDir != 0)
		{
			mItemScrollPos += cItemScrollSpeed;

			if (mItemScrollPos > 432f)
			{
				mItemScrollDir = 0;
				mItemScrollPos = 0;
			}
		}
	}

	/// <summary>
	/// Sets iBoxState for slots 0 to 4 from the selected entry's kind. Slot 0 accepts only IK_food
	/// and only while empty. For slots 1 to 4, when any slot already holds the selected kind, the
	/// slot holding the selected entry is REMOVABLE, other same-kind slots are EQUIPABLE and the
	/// rest NOTACCESS; otherwise every slot is EQUIPABLE.
	/// </summary>
	void	itemboxarrowupdate()
	{
		bool flag = false;
		if (storebox[0, mPlayer] == 0 && items[mSelItem - 1].mKind == ItemKind.IK_food)
		{
			iBoxState[0] = ItemBoxState.EQUIPABLE;
		}
		else if (items[mSelItem - 1].mKind != ItemKind.IK_food)
		{
			iBoxState[0] = ItemBoxState.NOTACCESS;
		}
		else
		{
			iBoxState[0] = ItemBoxState.NONE;
		}
		for (int i = 1; i < 5; i++)
		{
			if (storebox[i, mPlayer] > 0)
			{
				if (items[storebox[i, mPlayer] - 1].mKind == items[mSelItem - 1].mKind)
				{
					flag = true;
				}
			}
		}
		if (flag)
		{
			for (int i = 1; i < 5; i++)
			{
				if (storebox[i, mPlayer] == 0) iBoxState[i] = ItemBoxState.NOTACCESS;
				else if (storebox[i, mPlayer] == mSelItem) iBoxState[i] = ItemBoxState.REMOVABLE;
				else if (items[storebox[i, mPlayer] - 1].mKind == items[mSelItem - 1].mKind) iBoxState[i] = ItemBoxState.EQUIPABLE;
				else iBoxState[i] = ItemBoxState.NOTACCESS;
			}
		}
		else
		{
			for (int i = 1; i < 5; i++)
			{
				iBoxState[i] = ItemBoxState.EQUIPABLE;
			}
		}
	}

	/// <summary>
	/// Shows one of three arrow buttons per slot according to its iBoxState and parks the other two
	/// at a zero offset. Each array lists slot 0's button first, so the index matches the slot.
	/// </summary>
	void itemboxarrowdraw()
	{
		UIButton[] itm_arr_eq = {com_arr_eq_f, com_arr_eq_1, com_arr_eq_2, com_arr_eq_3, com_arr_eq_4};
		UIButton[] itm_arr_ng = {com_arr_ng_f, com_arr_ng_1, com_arr_ng_2, com_arr_ng_3, com_arr_ng_4};
		UIButton[] itm_arr_rm = {com_arr_rm_f, com_arr_rm_1, com_arr_rm_2, com_arr_rm_3, com_arr_rm_4};

		// mItemBoxAnimCount % 16 / 2 picks one of 8 phases, each held for two frames; the arrow
		// rises up to 6 units and grows to 1.3 times its size, then returns.
		int[] arrowdata = {0, -2, -4, -6, -6, -4, -2, 0};
		float[] arrowsize = {1.0f, 1.1f, 1.2f, 1.3f, 1.3f, 1.2f, 1.1f, 1.0f};

		int    arrAnmC = mItemBoxAnimCount % 16;
		for (int i = 0; i < 5; i++)
		{
			switch (iBoxState[i])
			{
			case ItemBoxState.EQUIPABLE:
				itm_arr_eq[i].SetOffset(new Vector3(0, -arrowdata[arrAnmC / 2], 18.8f));
				itm_arr_eq[i].transform.localScale = new Vector3(arrowsize[arrAnmC / 2], arrowsize[arrAnmC / 2], 1);
				itm_arr_ng[i].SetOffset(Vector3.zero);
				itm_arr_rm[i].SetOffset(Vector3.zero);
				break;
			case ItemBoxState.REMOVABLE:
				itm_arr_eq[i].SetOffset(Vector3.zero);
				itm_arr_ng[i].SetOffset(Vector3.zero);
				itm_arr_rm[i].SetOffset(new Vector3(0, -arrowdata[arrAnmC / 2], 18.8f));
				itm_arr_rm[i].transform.localScale = new Vector3(arrowsize[arrAnmC / 2], arrowsize[arrAnmC / 2], 1);
				break;
			// Blocked slots show the ng arrow without the bobbing.
			case ItemBoxState.NOTACCESS:
				itm_arr_eq[i].SetOffset(Vector3.zero);
				itm_arr_ng[i].SetOffset(new Vector3(0, 0, 18.8f));
				itm_arr_rm[i].SetOffset(Vector3.zero);
				break;
			default:
				itm_arr_eq[i].SetOffset(Vector3.zero);
				itm_arr_ng[i].SetOffset(Vector3.zero);
				itm_arr_rm[i].SetOffset(Vector3.zero);
				break;
			}
		}

		mItemBoxAnimCount++;
	}

	/// <summary>
	/// Draws stored entries on the store-box row using one of 18 box buttons, chosen by entry index
	/// % 18. The slot being dragged follows the finger at 1.5 times size, and bitm_mesh frames the
	/// slot holding mSelItem.
	/// </summary>
	void	itemboxdraw()
	{
		UIButton[] itm_bx = {bitm_000, bitm_001, bitm_002, bitm_003, bitm_004, bitm_005, bitm_006, bitm_007, bitm_008, bitm_009, 
		                     bitm_010, bitm_011, bitm_012, bitm_013, bitm_014, bitm_015, bitm_016, bitm_017};

		// all hide
		for (int i = 0; i < 18; i++)
		{
			itm_bx[i].SetOffset(Vector3.zero);
			itm_bx[i].transform.localScale = new Vector3(1, 1, 1);
		}
		bitm_mesh.SetOffset(Vector3.zero);

		for (int i = 0; i < 5; i++)
		{
			if (storebox[i, mPlayer] != 0)
			{
				int idx = (storebox[i, mPlayer] - 1) % 18;
				if (mSetBoxOnDrugging && mSetBoxDrugNo == i)
				{
					float px = mSetBoxMovingPosition.x - (float)960 / 2 + citem_w / 2;
					float py = (float)640 / 2 - mSetBoxMovingPosition.y - citem_w / 2;
					itm_bx[idx].SetOffset(new Vector3(px / 1.5f, py / 1.5f, (float)18));
					itm_bx[idx].transform.localScale = new Vector3(1.5f, 1.5f, 1);
				}
				else
				{
					// Slot position in centred, y-up offset units: slot 1 gets x 526 - 480 + 46 =
					// 92, and every slot gets y 320 - 86 - 46 = 188.
					itm_bx[idx].SetOffset(new Vector3(itemboxofs[i] - (float)960 / 2 + citem_w / 2, (float)640 / 2 - itemboxH - citem_h / 2, 19));
					if (storebox[i, mPlayer] == mSelItem) bitm_mesh.SetOffset(new Vector3(itemboxofs[i] - (float)960 / 2 + citem_w / 2, (float)640 / 2 - itemboxH - citem_h / 2, 18.9f));
				}
			}
		}
	}

	/// <summary>
	/// Store-box input. Taps on occupied slots select their entry, and slots 1 to 4 can be held to
	/// pick up, then dropped to remove or swap. New slot presses are not detected while a list item
	/// is being dragged.
	/// </summary>
	void	itemboxupdate()
	{
		if (storebox[0, mPlayer] != 0)
		{
			// A tap on slot 0 makes its entry the selection and the focus.
			if (storebox[0, mPlayer] != mSelItem - 1)	// if storebox first do not drag for remove
			{
				if (mUITouchControl.isClickRect(new Rect(cStorebox_fx, cStorebox_y, 92, 92)) && !mUITouchControl.isActiveRect(new Rect(cStorebox_fx, cStorebox_y, 92, 92)))
				{
					mSelItem = storebox[0, mPlayer];
					mItemFocusNo = mSelItem - 1;
					mUITouchControl.ResetState();
				}
			}
		}
		for (int i = 1; i < 5; i++)
		{
			if (storebox[i, mPlayer] != 0)
			{
				if (storebox[i, mPlayer] != mSelItem - 1)
				{
					// A tap on a slot 1 to 4 selects its entry only when that entry's kind differs
					// from the current selection's.
					if (items[storebox[i, mPlayer] - 1].mKind != items[mSelItem - 1].mKind && mUITouchControl.isClickRect(new Rect(cStorebox_ix + cStorebox_sx * (i - 1), cStorebox_y, 92, 92)) && !mUITouchControl.isActiveRect(new Rect(cStorebox_ix + cStorebox_sx * (i - 1), cStorebox_y, 92, 92)))
					{
						mSelItem = storebox[i, mPlayer];
						mItemFocusNo = mSelItem - 1;
					}
				}
			}
		}
		// Taps on slot 0 reset the touch state even when the selection did not change.
		if (storebox[0, mPlayer] != 0 && mUITouchControl.isClickRect(new Rect(cStorebox_fx, cStorebox_y, 92, 92)) && !mUITouchControl.isActiveRect(new Rect(cStorebox_fx, cStorebox_y, 92, 92)))
		{
			mUITouchControl.ResetState();
		}

		// on Drug
		if (mSetBoxOnDrugging)
		{
			// On release, a drop below y 246 (the list area) empties the picked slot. A drop
			// within the row over a slot 1 to 4 swaps the two values, so dropping on an empty slot
			// moves the entry and dropping on the same slot changes nothing. Anywhere else,
			// nothing changes.
			if (mUITouchControl.State == UITouchControl.eTouchState.NONE)
			{
				if (mUITouchControl.Position.y > 246)
				{
					storebox[mSetBoxDrugNo, mPlayer] = 0;
				}
				else if (mUITouchControl.Position.y >= cStorebox_y)
				{
					if (mUITouchControl.Position.y < cStorebox_y + 92)
					{
						for (int i = 1; i < 5; i++)
						{
							if (mUITouchControl.Position.x >= cStorebox_ix + cStorebox_sx * (i - 1))
							{
								if (mUITouchControl.Position.x < cStorebox_ix + cStorebox_sx * (i - 1) + 92)
								{
									int tmp = storebox[i, mPlayer];
									storebox[i, mPlayer] = storebox[mSetBoxDrugNo, mPlayer];
									storebox[mSetBoxDrugNo, mPlayer] = tmp;
								}
							}
						}
					}
				}
				mSetBoxDrugNo = 0;
				mSetBoxOnDrugging = false;
				mUITouchControl.ResetState();
			}
			else
			{
				mSetBoxMovingPosition.x = mUITouchControl.Position.x - mSetBoxActiveOffset.x;
				mSetBoxMovingPosition.y = mUITouchControl.Position.y - mSetBoxActiveOffset.y;
			}
		}
		else if (!mItemOnDrugging)
		{
			for (int i = 1; i < 5; i++)
			{
				if (storebox[i, mPlayer] != 0)
				{
					// Same hold-to-drag rule as the list, counted against cSetBoxOnDrug. A press
					// on another occupied slot makes it the candidate and selects its entry
					// straight away.
					if (i == mSetBoxDrugNo)
					{
						if (mUITouchControl.isActiveRect(new Rect(cStorebox_ix + cStorebox_sx * (i - 1), cStorebox_y, 92, 92)))
						{
							if (mSetBoxStaycount >= cSetBoxOnDrug)
							{
								mSetBoxOnDrugging = true;
								mSetBoxStaycount = 0;
								mSetBoxMovingPosition = new Rect(cStorebox_ix + cStorebox_sx * (i - 1), cStorebox_y, 92, 92);
								mSetBoxActiveOffset.x = mUITouchControl.Position.x - mSetBoxMovingPosition.x;
								mSetBoxActiveOffset.y = mUITouchControl.Position.y - mSetBoxMovingPosition.y;
							}
							else
							{
								mSetBoxStaycount++;
							}
						}
						else
						{
							mSetBoxDrugNo = 0;
							mSetBoxStaycount = 0;
						}
					}
					else
					{
						if (mUITouchControl.isActiveRect(new Rect(cStorebox_ix + cStorebox_sx * (i - 1), cStorebox_y, 92, 92)))
						{
							mSetBoxDrugNo = i;
							mSetBoxStaycount = 0;
							mSelItem = storebox[i, mPlayer];
							mItemFocusNo = mSelItem - 1;
						}
					}
					if (mUITouchControl.isClickRect(new Rect(cStorebox_ix + cStorebox_sx * (i - 1), cStorebox_y, 92, 92)) && !mUITouchControl.isActiveRect(new Rect(cStorebox_ix + cStorebox_sx * (i - 1), cStorebox_y, 92, 92)))
					{
						mUITouchControl.ResetState();
					}
				}
			}
		}
	}

	/// <summary>
	/// Places the three 512-wide detail pages, which wrap from 2 to 0. During a finger drag, the
	/// active page and the neighbour on the revealed side follow mDetailXofs. During an animation,
	/// both slide by a 16-frame fraction of the distance left. The active page's pnlb button is
	/// always shown.
	/// </summary>
	void detailpaneldraw()
	{
		UIButton[] pnl = {panel_001, panel_002, panel_003};
		UIButton[] pnlb = {panelb_001, panelb_002, panelb_003};

		for (int i = 0; i < 3; i++)
		{
			pnl[i].SetOffset(Vector3.zero);
			pnlb[i].SetOffset(Vector3.zero);
		}

		if (mDetailAnimDir == 0)
		{
			if (mDetailDrugf)
			{
				if (mDetailXofs >= 0)
				{
					int tmpl = mDetailActivePage - 1;
					if (tmpl < 0) tmpl = 2;
					pnl[tmpl].SetOffset(new Vector3(mDetailXofs - 512, 0, (float)18));
					pnl[mDetailActivePage].SetOffset(new Vector3(mDetailXofs, 0, (float)18));
				}
				else
				{
					int tmpr = mDetailActivePage + 1;
					if (tmpr > 2) tmpr = 0;
					pnl[mDetailActivePage].SetOffset(new Vector3(mDetailXofs, 0, (float)18));
					pnl[tmpr].SetOffset(new Vector3(512 + mDetailXofs, 0, (float)18));
				}
			}
			else
			{
				pnl[mDetailActivePage].SetOffset(new Vector3(0, 0, (float)18));
			}
		}
		else
		{
			// Example: released at mDetailXofs -100 with direction 1, ofs is 412. At count 8, a is
			// 206, so the active page sits at -306 and the next at 206. They reach -512 and 0 at
			// count 16, when detailpanelupdate switches the page.
			float ofs = (mDetailXofs < 0) ? 512 + mDetailXofs : 512 - mDetailXofs;
			float a = ((float)mDetailAnimCount * ofs / 16);
			if (mDetailAnimDir == 1)
			{
				int tmpr = mDetailActivePage + 1;
				if (tmpr > 2) tmpr = 0;
				pnl[mDetailActivePage].SetOffset(new Vector3(mDetailXofs - a, 0, (float)18));
				pnl[tmpr].SetOffset(new Vector3(512 + mDetailXofs - a, 0, (float)18));
			}
			else if (mDetailAnimDir == -1)
			{
				int tmpl = mDetailActivePage - 1;
				if (tmpl < 0) tmpl = 2;
				pnl[tmpl].SetOffset(new Vector3(-512 + mDetailXofs + a, 0, (float)18));
				pnl[mDetailActivePage].SetOffset(new Vector3(mDetailXofs + a, 0, (float)18));
			}
		}
		pnlb[mDetailActivePage].SetOffset(new Vector3(0, 0, (float)18));
	}

	/// <summary>
	/// Runs a page animation for 16 frames and then moves mDetailActivePage one step. When idle, it
	/// reads the three page tabs and drags on the panel area.
	/// </summary>
	void detailpanelupdate()
	{
		if (mDetailAnimDir != 0)
		{
			mDetailAnimCount++;
			if (mDetailAnimCount >= 16)
			{
				if (mDetailAnimDir == 1)
				{
					mDetailActivePage++;
					if (mDetailActivePage > 2) mDetailActivePage = 0;
				}
				else if (mDetailAnimDir == -1)
				{
					mDetailActivePage--;
					if (mDetailActivePage < 0) mDetailActivePage = 2;
				}
				mDetailAnimDir = 0;
				mDetailAnimCount = 0;
			}
		}
		else
		{
			// hit Panel sel
			if (mUITouchControl.isClickRect(new Rect(192, 592, 43, 48)) && !mUITouchControl.isActiveRect(new Rect(192, 592, 43, 48)))
			{
				// Each tab at y 592 (x 192, 235 and 278 for pages 0, 1 and 2) starts the one-step
				// move, wrapping, that reaches its page. Tapping the current page's tab only
				// resets the touch state.
				if (mDetailActivePage == 1)
				{
					mDetailAnimDir = -1;
				}
				else if (mDetailActivePage == 2)
				{
					mDetailAnimDir = 1;
				}
				mUITouchControl.ResetState();
			}
			if (mUITouchControl.isClickRect(new Rect(235, 592, 43, 48)) && !mUITouchControl.isActiveRect(new Rect(235, 592, 43, 48)))
			{
				if (mDetailActivePage == 0)
				{
					mDetailAnimDir = 1;
				}
				else if (mDetailActivePage == 2)
				{
					mDetailAnimDir = -1;
				}
				mUITouchControl.ResetState();
			}
			if (mUITouchControl.isClickRect(new Rect(278, 592, 43, 48)) && !mUITouchControl.isActiveRect(new Rect(278, 592, 43, 48)))
			{
				if (mDetailActivePage == 0)
				{
					mDetailAnimDir = -1;
				}
				else if (mDetailActivePage == 1)
				{
					mDetailAnimDir = 1;
				}
				mUITouchControl.ResetState();
			}

			// drug panel
			if (mDetailDrugf)
			{
				// While the finger stays inside the panel area (0, 360, 512 by 230), the page
				// follows it. Once the finger is not inside, the panel animates to the previous
				// page if moved right and to the next page otherwise, so any drag turns a page.
				if (mUITouchControl.isInSideRect(new Rect(0, 360, 512, 230)))
				{
					mDetailXofs = mUITouchControl.Position.x - mDetailDrugOfs;
				}
				else
				{
					if (mDetailXofs > 0)
					{
						mDetailAnimDir = -1;
					}
					else
					{
						mDetailAnimDir = 1;
					}
					mUITouchControl.ResetState();
					mDetailDrugf = false;
				}
			}
			else
			{
				// A press in the panel area records its x and starts the drag.
				if (mUITouchControl.isActiveRect(new Rect(0, 360, 512, 230)))
				{
					mDetailDrugOfs = mUITouchControl.Position.x;
					mDetailXofs = 0;
					mDetailDrugf = true;
				}
			}
		}
	}

	// Use this for initialization
	void Awake()
	{
		// Builds the touch controller and the 400 list entries before Start and Update use them.
		// IKN holds three entries each for six kinds in a fixed order, repeated every 18 entries.
		UIButton[] itm = {itm_000, itm_001, itm_002, itm_003, itm_004, itm_005, itm_006, itm_007, itm_008, itm_009, 
		                  itm_010, itm_011, itm_012, itm_013, itm_014, itm_015, itm_016, itm_017, itm_018, itm_019, 
		                  itm_020, itm_021, itm_022, itm_023, itm_024, itm_025, itm_026, itm_027, itm_028, itm_029, 
		                  itm_030, itm_031, itm_032, itm_033, itm_034, itm_035};

		ItemKind[] IKN = {ItemKind.IK_head, ItemKind.IK_head, ItemKind.IK_head, ItemKind.IK_upper  , ItemKind.IK_upper, 
			ItemKind.IK_upper  , ItemKind.IK_down, ItemKind.IK_down, ItemKind.IK_down  , ItemKind.IK_set, 
			ItemKind.IK_set, ItemKind.IK_set, ItemKind.IK_leg, ItemKind.IK_leg, ItemKind.IK_leg  , 
			ItemKind.IK_acce, ItemKind.IK_acce, ItemKind.IK_acce};

		mUITouchControl = new UITouchControl();

		mPlayer = 0;
		mPlayerAnmCount = 0;

		for (int i = 0; i < 10 * 40; i++)
		{
			items[i] = new cItemBtn();
			items[i].mBtn = itm[i % 36];
			items[i].mKind = IKN[i % 18];
		}

		// Slot arrows start as NONE, which itemboxarrowdraw hides, until itemboxarrowupdate sets
		// them.
		for (int i = 0; i < 5; i++)
		{
			iBoxState[i] = ItemBoxState.NONE;
		}
	}

	// Use this for initialization
	void Start()
	{

		// Starts a 1.5 second fade with FadeinDelegate as its end callback. The player and back
		// button handlers are added only when Global.GUIMoveH is set.
		Global.CameraFade.StartFade(new Color(1f, 1f, 1f, 0f), 1.5f, FadeinDelegate);

		mUITouchControl.Start();

		mStartFlag = true;

		if (Global.GUIMoveH)
		{
			playerbtn_neku.AddInputDelegate(playerbtndelegate);
			playerbtn_shiki.AddInputDelegate(playerbtndelegate);
			backbutton.AddInputDelegate(backbuttondelegate);
		}
	}

	// Update is called once per frame
	void Update()
	{
		// The touch state is refreshed first, so every method below reads this frame's input.
		mUITouchControl.Update();

		// page switch
		if (!Global.GUIMoveH)
		{
			// Page mode: the four 16-unit corner squares flip mPage between 0 and 1 (with two
			// pages, stepping either way flips it), and nothing else in Update runs.
			if (!mStartFlag)
			{
				if (mUITouchControl.isClickRect(new Rect(1, 1, citeml_left_l, 16)) && !mUITouchControl.isActiveRect(new Rect(1, 1, citeml_left_l, 16)))
				{
					mPage--;
					if (mPage < 0) mPage = 1;
					mUITouchControl.ResetState();
				}
				if (mUITouchControl.isClickRect(new Rect(0, 640 - citeml_left_l, citeml_left_l, 16)) && !mUITouchControl.isActiveRect(new Rect(0, 640 - citeml_left_l, citeml_left_l, 16)))
				{
					mPage--;
					if (mPage < 0) mPage = 1;
					mUITouchControl.ResetState();
				}
				if (mUITouchControl.isClickRect(new Rect(960 - 16, 0, citeml_left_l, 16)) && !mUITouchControl.isActiveRect(new Rect(960 - 16, 0, citeml_left_l, 16)))
				{
					mPage++;
					if (mPage >= 2) mPage = 0;
					mUITouchControl.ResetState();
				}
				if (mUITouchControl.isClickRect(new Rect(960 - 16, 640 - citeml_left_l, citeml_left_l, 16)) && !mUITouchControl.isActiveRect(new Rect(960 - 16, 640 - citeml_left_l, citeml_left_l, 16)))
				{
					mPage++;
					if (mPage >= 2) mPage = 0;
					mUITouchControl.ResetState();
				}
			}

			return;
		}

		// Swap animation, frames 1 to 15: the front player button moves along tmpndofs and the
		// back one along tmpsdofs, their depth offsets move opposite ways, and the plates' alpha
		// cross-fades in steps of 1/16. At 16, mPlayer flips and the buttons and plates get their
		// resting poses, with the new back button at (30, -12, 1).
		if (mPlayerAnmCount > 0)
		{
			int[]	tmpndofs = {-3, -7, -11, -15, -18, -22, -26, -30, -22, -15, -7, 0, 8, 15, 23, 30};
			int[]	tmpsdofs = {33, 37, 41, 45, 48, 56, 60, 52, 45, 37, 30, 22, 15, 7, 0};
			int[]	tmpzofs = {0, 1, 2, 3, 3, 4, 5, 6, 6, 7, 8, 9, 9, 10, 11, 12};

			float[]	tmpscsh = {(1f - (float)1 / 16f), (1f - (float)2 / 16f), (1f - (float)3 / 16f), (1f - (float)4 / 16f), (1f - (float)5 / 16f), (1f - (float)6 / 16f), (1f - (float)7 / 16f), (1f - (float)8 / 16f), 
				(1f - (float)9 / 16f), (1f - (float)10 / 16f), (1f - (float)11 / 16f), (1f - (float)12 / 16f), (1f - (float)13 / 16f), (1f - (float)14 / 16f), (1f - (float)15 / 16f), (1f - (float)16 / 16f)};

			float[]	tmpscsk = {(0 + (float)1 / 16), (0 + (float)2 / 16), (0 + (float)3 / 16), (0 + (float)4 / 16), (0 + (float)5 / 16), (0 + (float)6 / 16), (0 + (float)7 / 16), (0 + (float)8 / 16), 
				(0 + (float)9 / 16), (0 + (float)10 / 16), (0 + (float)11 / 16), (0 + (float)12 / 16), (0 + (float)13 / 16), (0 + (float)14 / 16), (0 + (float)15 / 16), (0 + (float)16 / 16)};
			if (mPlayerAnmCount < 16)
			{
				if (mPlayer == 0)
				{
					playerbtn_neku.SetOffset(new Vector3(tmpndofs[mPlayerAnmCount - 1], tmpzofs[mPlayerAnmCount - 1], (float)1 * mPlayerAnmCount / 16));
					playerbtn_shiki.SetOffset(new Vector3(tmpsdofs[mPlayerAnmCount - 1], tmpzofs[16 - mPlayerAnmCount], (float)1 * (16 - mPlayerAnmCount) / 16));
					plate_neku.SetColor(new Color(0.5f, 0.5f, 0.5f, tmpscsh[mPlayerAnmCount - 1]));
					plate_shiki.SetColor(new Color(0.5f, 0.5f, 0.5f, tmpscsk[mPlayerAnmCount - 1]));
				}
				else
				{
					playerbtn_neku.SetOffset(new Vector3(tmpsdofs[mPlayerAnmCount - 1], tmpzofs[16 - mPlayerAnmCount], (float)1 * (16 - mPlayerAnmCount) / 16));
					playerbtn_shiki.SetOffset(new Vector3(tmpndofs[mPlayerAnmCount - 1], tmpzofs[mPlayerAnmCount - 1], (float)1 * mPlayerAnmCount / 16));
					plate_neku.SetColor(new Color(0.5f, 0.5f, 0.5f, tmpscsk[mPlayerAnmCount - 1]));
					plate_shiki.SetColor(new Color(0.5f, 0.5f, 0.5f, tmpscsh[mPlayerAnmCount - 1]));
				}
			}
			mPlayerAnmCount++;
			if (mPlayerAnmCount >= 16)
			{
				if (mPlayer == 0)
				{
					mPlayer = 1;
					playerbtn_neku.SetOffset(new Vector3(0 + 30, -12 - 0, (float)1));	// back
					playerbtn_shiki.SetOffset(new Vector3(0 + 0, 0 - 0, 0));
					plate_neku.SetOffset(new Vector3(0 + 0, 0 - 0, (float)0.5));
					plate_shiki.SetOffset(new Vector3(0 + 0, 0 - 0, 0));
					plate_neku.SetColor(new Color(0.5f, 0.5f, 0.5f, 1.0f));
					plate_shiki.SetColor(new Color(0.5f, 0.5f, 0.5f, 1.0f));
				}
				else
				{
					mPlayer = 0;
					playerbtn_neku.SetOffset(new Vector3(0 + 0, 0 - 0, 0));
					playerbtn_shiki.SetOffset(new Vector3(0 + 30, -12 - 0, (float)1));	// back
					plate_neku.SetOffset(new Vector3(0 + 0, 0 - 0, 0));
					plate_shiki.SetOffset(new Vector3(0 + 0, 0 - 0, (float)0.5));
					plate_neku.SetColor(new Color(0.5f, 0.5f, 0.5f, 1.0f));
					plate_shiki.SetColor(new Color(0.5f, 0.5f, 0.5f, 1.0f));
				}
				mPlayerAnmCount = 0;
			}
		}

		// Sort
		UIButton[] sort = {sortbtn_all, sortbtn_head, sortbtn_top, sortbtn_btm, sortbtn_over, sortbtn_shoe, sortbtn_acce, 
			sortbtn_food, sortbtn_etc};

		// All nine sort buttons are reset to a zero offset first. A held icon is then enlarged 1.7
		// times and raised by 50 * 1.7 / 2 - 50 / 1.7, about 13.1; otherwise the current sort is
		// shown at normal size.
		const float sortselsize = 1.7f;

		// reset
		for (int i = 0; i < 9; i++)
		{
			sort[i].SetOffset(Vector3.zero);
		}
		if (mSortSelected >= 0 && mSortSelected < 9)
		{
			sort[mSortSelected].transform.localScale = new Vector3(sortselsize, sortselsize, 1);
			sort[mSortSelected].SetOffset(new Vector3(0, cItemScrollSpeed * sortselsize / 2 - cItemScrollSpeed / sortselsize, (float)18));
		}
		else if (mSortSel >= 0 && mSortSel < 9)
		{
			sort[mSortSel].transform.localScale = new Vector3(1f, 1f, 1);
			sort[mSortSel].SetOffset(new Vector3(0, 0, (float)18));
		}

		// Every update runs before any draw, so each draw reflects this frame's input.
		// itemboxarrowupdate reads mSelItem before itemboxupdate can change it, so the slot arrows
		// follow a slot tap one frame later.
		itemlistupdatec();
		sortupdate();

		itemboxarrowupdate();
		itemboxupdate();
		detailpanelupdate();

		itemdraw();
		itemboxarrowdraw();
		itemboxdraw();
		detailpaneldraw();

		// Number
		if (mSelItem < 10)
		{
			// Pads to three digits: 7 shows as 007 and 42 as 042; from 100 on, a space takes the
			// padding's place.
			ItemNumber.Text = "[#000000]00" + mSelItem;
		}
		else if (mSelItem < 100)
		{
			ItemNumber.Text = "[#000000]0" + mSelItem;
		}
		else
		{
			ItemNumber.Text = "[#000000] " + mSelItem;
		}

		// Panel Pict
		UIButton[] pp = {pitm_000, pitm_001, pitm_002, pitm_003, pitm_004, pitm_005, pitm_006, pitm_007, pitm_008, pitm_009, 
		                 pitm_010, pitm_011, pitm_012, pitm_013, pitm_014, pitm_015, pitm_016, pitm_017};
		// Shows one picture and one brand button for the selection: picture (mSelItem - 1) % 18
		// and brand (mSelItem - 1) % 13, so item 20 shows picture 1 and brand 6.
		for (int i = 0; i < 18; i++)
		{
			if (mSelItem > 0 && i == (mSelItem - 1) % 18)
			{
				pp[i].SetOffset(new Vector3(0f, 0f, (float)17));
			}
			else
			{
				pp[i].SetOffset(Vector3.zero);
			}
		}

		// Panel Brand
		UIButton[] bn = {brand_000, brand_001, brand_002, brand_003, brand_004, brand_005, brand_006, brand_007, brand_008, 
			brand_009, brand_010, brand_011, brand_012};
		for (int i = 0; i < 13; i++)
		{
			if (mSelItem > 0 && i == (mSelItem - 1) % 13)
			{
				bn[i].SetOffset(new Vector3(0f, 0f, (float)17));
			}
			else
			{
				bn[i].SetOffset(Vector3.zero);
			}
		}
	}

	/// <summary>
	/// In page mode, scales a 960x640 GUI space to the screen and stretches the background for
	/// mPage over it; in the other mode nothing is drawn here.
	/// </summary>
	void OnGUI()
	{
		float width = Screen.width;
		float height = Screen.height;

		Vector3 v3Scale = new Vector3(width / 960, height / 640, 1);
		
		// background
		
		Texture[] backtex = {dummytexture, dummytexture_2};
		
		if (!Global.GUIMoveH)
		{
			GUI.matrix = Matrix4x4.TRS(Vector3.zero, Quaternion.identity, v3Scale);
			
			GUI.skin = cskin;
			
			GUI.DrawTexture(new Rect(0, 0, 960, 640), backtex[mPage], ScaleMode.StretchToFill, true);	// background
		}
		else
		{

		}

	}
}
