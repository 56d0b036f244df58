using UnityEngine;

/// <summary>
/// The item and equipment screen's field block and the routines Update, Start and PartnerSelFunc
/// call that no other piece holds: the item list and its sort buttons, the set box (four gear
/// slots and the food slot of the character in view), the back and help buttons, the item detail
/// pages and the sync text. Layout positions are in the 960x640 layout, y down.
/// </summary>
public partial class UIButtonLayout : MonoBehaviour
{
	private UITouchControl mUITouch;
	private MEWORK Me_Work = new MEWORK();
	/// <summary>
	/// The player parameters are fetched once, when the field is initialised.
	/// </summary>
	private PlayerParam param = PlayerParam.GetPlayerParam;
	public SpriteText texttexturebase;
	public SpriteText texttexturebaseE;
	private const float base_distance = 20f;
	private const float frame_distance = 18f;
	private const float item_distance = 17f;
	private const float mainframe_distance = 16f;
	private const float onframe_distance = 15f;
	private const float floating_distance = 14f;
	/// <summary>
	/// 40 entries, as in UIBadgeLayout; Start plays this number on the base plate (ItmBaseB).
	/// </summary>
	private const int cItemIconListNum = 40;
	/// <summary>
	/// Equipment, food and treasures: 280 + 42 + 150 items from id 304 on.
	/// </summary>
	private const int ITEM_MAX = 472;
	private const int PARAM_BRV_MAX = 99;
	private const int PARAM_SYNC_MAX = 100;
	/// <summary>
	/// Stomach marks a character can eat a day; also the number of food icons.
	/// </summary>
	private const int PARAM_STOMACH_MAX = 6;
	/// <summary>
	/// Part of an empty slot: none of the six equip parts 0..5.
	/// </summary>
	private const int ITEMCTGR_NONE = 6;
	private const string dtlpname = "Prefabs/UI/UI_Item/ItemDetailPlate";
	private const string dtlpnameE = "Prefabs/UI/UI_Item/ItemDetailPlateE";
	/// <summary>
	/// Frames a finger rests on a list item before the item is picked up for a drag.
	/// </summary>
	private const float cItemOnDrug = 8f;
	private const float alphamax = 0.65f;
	/// <summary>
	/// The item list: four columns xbaundary apart from xitemtop, rows ybaundary apart from
	/// yitemtop; three rows show at a time.
	/// </summary>
	private const int xitemtop = 524;
	private const int yitemtop = 240;
	private const int xbaundary = 104;
	private const int ybaundary = 102;
	private const int xcol = 4;
	private const int rowview = 3;
	private bool mMainFlag;
	private bool mExitFlag;
	private bool mOnAnimation;
	private bool mIsHelpWinOpen;
	private bool mIsErrWinopn;
	private bool mIsPartner;
	private bool isSetUseCursor;
	private bool mSetBoxOnDrugging;
	private bool mItemOnDrugging;
	private bool mItemListDrugf;
	private bool mDetailDrugf;
	private bool isflicked;
	private bool isJP;
	private bool GameClearFlag;
	private int mSortSelected = -1;
	/// <summary>
	/// Row of Me_Work.itmLstCtgr shown: 0..5 the equip parts, 6 food, 7 treasures, 8 all.
	/// </summary>
	private int mSortKind = 8;
	private int mDetailAnimDir;
	private int mDetailActivePage;
	private int SetCursorBank;
	private int SetCursorPos;
	private float mDetailXofs;
	private float mDetailDrugOfs;
	private float mItemListTop;
	private float mItemListTopBack;
	private float mItemListDrugOfs;
	private float mItemStaycount;
	private int mItemDrugNo;
	private int mSetBoxDrugNo;
	private float mPlAnimCount;
	private float helpwindowanimcount;
	private float touchiconanimcount;
	private float cursoranimcount;
	private float animcount;
	private float animalpha;
	private float mYtouchscale;
	private float mBasewidth;
	private float mBaseheight;
	private float mBaseScaleW;
	private float mBaseScaleH;
	private float mBaseOffsetY;
	private float charsize = 48f;
	private float mTextAreaWidth = 480f;
	private int mTextYOffset;
	/// <summary>
	/// y of the status row (HP, DEF, ATK, Brave).
	/// </summary>
	private int param_y = 200;
	private PackedSprite etcPrefab;
	private PackedSprite platePrefab;
	private PackedSprite iconPrefab;
	private PackedSprite baseplatespr;
	private PackedSprite baseplate2spr;
	private PackedSprite baseframespr;
	private PackedSprite playerplatespr1;
	private PackedSprite playerplatespr2;
	private PackedSprite playerplatebspr1;
	private PackedSprite playerplatebspr2;
	private PackedSprite playericonspr1;
	private PackedSprite playericonspr2;
	private PackedSprite playericonchgspr;
	private PackedSprite partnertextspr;
	private PackedSprite partnerselspr1;
	private PackedSprite partnerselspr2;
	private PackedSprite partnerselspr3;
	private PackedSprite itemdetailiconspr;
	private PackedSprite itemfloaticonspr;
	private PackedSprite sortbtnonspr;
	private PackedSprite sortbtnfloatspr;
	private PackedSprite brandiconspr;
	private PackedSprite backbuttonspr;
	private PackedSprite errwindowspr;
	private PackedSprite errwinbtnspr;
	private PackedSprite lefttouch_spr;
	private PackedSprite righttouch_spr;
	private PackedSprite scrbar_spr;
	private PackedSprite scrtop_spr;
	private PackedSprite scrbtm_spr;
	private PackedSprite blackscreen_spr;
	private PackedSprite helpbtn_spr;
	private PackedSprite[] PselCursorSpr = new PackedSprite[4];
	private PackedSprite[] CursorSpr = new PackedSprite[4];
	private PackedSprite[] abldetailspr = new PackedSprite[4];
	private PackedSprite[] itemiconspr = new PackedSprite[cItemIconListNum];
	/// <summary>
	/// One per list cell drawn (five rows of four).
	/// </summary>
	private PackedSprite[] itemnumplatespr = new PackedSprite[20];
	private PackedSprite[] abliconspr = new PackedSprite[20];
	private PackedSprite[] itemiconupspr = new PackedSprite[5];
	private PackedSprite[] arrowiconspr = new PackedSprite[5];
	/// <summary>
	/// 0..4 the slot cursors, 5..9 their pulsing overlays.
	/// </summary>
	private PackedSprite[] arrowcursorspr = new PackedSprite[10];
	private PackedSprite[] foodiconspr = new PackedSprite[PARAM_STOMACH_MAX];
	private PackedSprite[] detailplatespr = new PackedSprite[2];
	/// <summary>
	/// 0 the page indicator, 1 and 2 the page arrows.
	/// </summary>
	private PackedSprite[] detailbuttonsspr = new PackedSprite[3];
	private PackedSprite[] helpwin_spr = new PackedSprite[(int)HELPOBJ_.MAX];
	private PackedSprite[] SortPlateSpr = new PackedSprite[9];
	private SpriteText detailnumtextspr;
	private SpriteText itemnamespr;
	private SpriteText brandnametext;
	private SpriteText atkaddtext;
	private SpriteText defaddtext;
	private SpriteText hpaddtext;
	private SpriteText bravetext;
	private SpriteText categorytext;
	private SpriteText abilitytext;
	private SpriteText help1text;
	private SpriteText help2text;
	private SpriteText errmessage;
	/// <summary>
	/// 0 the sync text, 1..4 HP, DEF, ATK and Brave, 5..7 the HP, DEF and ATK gains.
	/// </summary>
	private SpriteText[] statusnumspr = new SpriteText[8];
	private SpriteText[] itemnumtextspr = new SpriteText[20];
	private SpriteText[] helpwintext = new SpriteText[(int)HELPTEXT_.MAX];
	private ushort[] mItemIconID = new ushort[20];
	/// <summary>
	/// Per character (0 Neku, 1 Shiki, 2 Joshua, 3 Beat): the front plate (JA, EN), the back plate
	/// on UI_Plate, and the icon on UI_Etc.
	/// </summary>
	private int[] platenumber = new int[] { (int)ANIMPL_.ItmPlateNekuF, (int)ANIMPL_.ItmPlateShikiF, (int)ANIMPL_.ItmPlateJoshuaF, (int)ANIMPL_.ItmPlateBeatF };
	private int[] platenumberE = new int[] { (int)ANIMPL_.ItmPlateNekuFE, (int)ANIMPL_.ItmPlateShikiFE, (int)ANIMPL_.ItmPlateJoshuaFE, (int)ANIMPL_.ItmPlateBeatFE };
	private int[] platebnumber = new int[] { (int)ANIMPL_.ItmPlateNekuB, (int)ANIMPL_.ItmPlateShikiB, (int)ANIMPL_.ItmPlateJoshuaB, (int)ANIMPL_.ItmPlateBeatB };
	private int[] playericonnumber = new int[] { (int)ANIM_.ComChrNeku, (int)ANIM_.ComChrShiki, (int)ANIM_.ComChrJoshua, (int)ANIM_.ComChrBeat };
	/// <summary>
	/// x of the partner buttons (PartnerSelFunc's rects), by partner; 0 is no partner.
	/// </summary>
	private float[] partnerselcurofs = new float[] { 314f, 314f, 410f, 506f };
	/// <summary>
	/// The set box: gear slots 0..3 and the food slot 4, each 96 wide.
	/// </summary>
	private float[] itemboxposx = new float[] { 148f, 248f, 348f, 448f, 560f };
	private float itemboxposy = 96f;
	private float[] arrowcurposx = new float[] { 144f, 244f, 344f, 444f, 556f };
	private float arrowcurposy = 92f;
	private float[] fposx = new float[] { 700f, 724f, 748f, 772f, 796f, 820f };
	private float[] fposy = new float[] { 150f, 150f, 150f, 150f, 150f, 150f };
	private float[] sortbtnx = new float[] { 524f, 570f, 616f, 662f, 708f, 754f, 800f, 846f, 892f };
	private ANIM_[] sortonanim = new ANIM_[] {
		ANIM_.ItmSortHeadOn, ANIM_.ItmSortTopOn, ANIM_.ItmSortBtmOn, ANIM_.ItmSortOverOn, ANIM_.ItmSortShoeOn,
		ANIM_.ItmSortAcceOn, ANIM_.ItmSortFoodOn, ANIM_.ItmSortEtcOn, ANIM_.ItmSortAllOn };
	/// <summary>
	/// hwinx, hwiny, hwina and hwind are parallel tables, one entry per HELPOBJ_ sprite.
	/// </summary>
	private float[] hwinx = new float[] { 96, 760, 108, 720, 112, 482, 112, 482, 112, 106, 106, 106, 604 };
	private float[] hwiny = new float[] { 6, 16, 574, 574, 260, 260, 360, 360, 460, 248, 254, 556, 16 };
	private int[] hwina = new int[] {
		(int)ANIMHLP_.HelpBase, (int)ANIMHLP_.HelpCloseOff, (int)ANIMHLP_.HelpLeftLck, (int)ANIMHLP_.HelpRightOff,
		(int)ANIMHLP_.HelpPlateOff, (int)ANIMHLP_.HelpPlateOff, (int)ANIMHLP_.HelpPlateOff, (int)ANIMHLP_.HelpPlateOff, (int)ANIMHLP_.HelpPlateOff,
		(int)ANIMHLP_.HelpWinTop, (int)ANIMHLP_.HelpWinMid, (int)ANIMHLP_.HelpWinBtm, (int)ANIMHLP_.HelpTopLck };
	private float[] hwind = new float[] { 0f, -0.01f, -0.01f, -0.01f, -0.03f, -0.03f, -0.03f, -0.03f, -0.03f, -0.02f, -0.02f, -0.02f, -0.01f };
	/// <summary>
	/// Help pages the five links of the first page open.
	/// </summary>
	private int[] jumppage = new int[] { 1, 2, 3, 4, 5 };

	private partial class MEWORK
	{
		/// <summary>
		/// Menu type codes of MenuEquipData.type: SET equipment, POWER food (4 is a treasure).
		/// </summary>
		public enum LstCard
		{
			SET		= 2,
			POWER	= 3,
		}
	}

	// Bank (setLst row) of the character in view: the partner's in the partner view, else Neku's.
	private int nowbank()
	{
		return mIsPartner ? (int)param.Neku.Partner : 0;
	}

	private float itemlisttopmax()
	{
		float max = (Me_Work.itemLstMax[mSortKind] / xcol - rowview) * ybaundary;
		return max < 0f ? 0f : max;
	}

	// List position (row * 4 + column) under a layout point, or -1 outside the list window.
	private int itemlistpos(Vector2 ipos)
	{
		if (ipos.x < xitemtop || ipos.x >= xitemtop + xcol * xbaundary || ipos.y < yitemtop || ipos.y >= yitemtop + rowview * ybaundary)
		{
			return -1;
		}
		int col = (int)((ipos.x - xitemtop) / xbaundary);
		int row = (int)((ipos.y - yitemtop + mItemListTop) / ybaundary);
		return row * xcol + col;
	}

	// itmLst index at a list position, or 9999 for an empty cell.
	private int itemlistentry(int ipos)
	{
		if (ipos < 0 || ipos >= ITEM_MAX)
		{
			return 9999;
		}
		return Me_Work.itmLstCtgr[mSortKind, ipos];
	}

	// The set-box slot under a layout point, or -1.
	private int setboxpos(Vector2 ipos)
	{
		for (int i = 0; i < 5; i++)
		{
			if (calctouchoffset(new Rect(itemboxposx[i], itemboxposy, 96f, 96f)).Contains(ipos))
			{
				return i;
			}
		}
		return -1;
	}

	// An item going back from a slot to the list: one more of it, or a new entry when the list
	// has none (the categories are then rebuilt).
	private void itemlistreturn(MenuEquipData iitem)
	{
		for (int i = 0; i < ITEM_MAX; i++)
		{
			if (Me_Work.itmLst[i].id == iitem.id)
			{
				Me_Work.itmLst[i].num++;
				return;
			}
		}
		for (int i = 0; i < ITEM_MAX; i++)
		{
			if (Me_Work.itmLst[i].id == 9999)
			{
				Me_Work.itmLst[i].Copy(iitem);
				Me_Work.itmLst[i].num = 1;
				Me_Work.ME_ItemDataSort();
				Me_Work.ME_InitItemLstPstData();
				return;
			}
		}
	}

	/**
	 *	アイテムをセットボックスに入れる(装備/食べる/音楽を変える)
	 *	@param		ichr	character (setLst row), islot	slot 0..4, ilst	itmLst index of the item
	 *	@return		CHANGE_ result
	 */
	private CHANGE_ itemsetbox(int ichr, int islot, int ilst)
	{
		MenuEquipData sel = Me_Work.itmLst[ilst];
		// 音楽アイテム: the menu BGM changes; the item stays in the list.
		if (Me_Work.ME_IsItemCD(sel.id))
		{
			Me_Work.ME_ChangeMenuBGM(sel.id);
			return CHANGE_.SUCCESS;
		}
		if (islot == (int)PartCard.ePartType.POW)
		{
			if (sel.type != (int)MEWORK.LstCard.POWER) return CHANGE_.NO_FOOD;
			// The food eaten before is still being digested.
			if (Me_Work.setLst[ichr, islot].id != 9999) return CHANGE_.NO_EAT;
			if (sel.stomach > Me_Work.status[ichr].stomachMax) return CHANGE_.NO_EAT_TODAY;

			Me_Work.setLst[ichr, islot].Copy(sel);
			Me_Work.setLst[ichr, islot].num = 1;
			Me_Work.status[ichr].stomachMax -= sel.stomach;
			sel.num--;
			Me_Work.selItem.Copy(sel);
			Me_Work.ME_PtrSyncAdd((short)ichr);
			Me_Work.ME_SetFoodTasteVoice((ushort)ichr, (ushort)Me_Work.setLst[ichr, islot].syncAdd[ichr]);
			SyncTextUpdate();
			return CHANGE_.SUCCESS;
		}
		if (sel.type != (int)MEWORK.LstCard.SET) return CHANGE_.NO_EQUIP;
		// A part already worn in another slot can only be swapped in its own slot.
		for (int i = 0; i < 4; i++)
		{
			if (i != islot && Me_Work.setLst[ichr, i].id != 9999 && Me_Work.setLst[ichr, i].part == sel.part) return CHANGE_.NO_PATURN;
		}
		// The brave of the four slots after the change must stay within the character's maximum.
		int brave = Me_Work.ME_GetBraveNow((ushort)ichr) - Me_Work.setLst[ichr, islot].brave + sel.brave;
		if (brave > Me_Work.status[ichr].braveMax) return CHANGE_.NO_BRAVE;

		if (Me_Work.setLst[ichr, islot].id != 9999)
		{
			itemlistreturn(Me_Work.setLst[ichr, islot]);
		}
		Me_Work.setLst[ichr, islot].Copy(sel);
		Me_Work.setLst[ichr, islot].num = 1;
		sel.num--;
		Me_Work.selItem.Copy(sel);
		Me_Work.ME_UpdateStatusData();
		StatusTextUpdate();
		return CHANGE_.SUCCESS;
	}

	/**
	 *	アイテムリスト操作: scroll by a vertical slide, select by a tap, pick up by resting on an
	 *	item or sliding it left, and drop it on the set box.
	 *	@param		なし
	 *	@return		なし
	 */
	private void itemlistfunc()
	{
		Rect listrect = calctouchoffset(new Rect(xitemtop, yitemtop, xcol * xbaundary, rowview * ybaundary));

		if (mItemOnDrugging)
		{
			if (mUITouch.State == UITouchControl.eTouchState.NONE)
			{
				mItemOnDrugging = false;
				int slot = setboxpos(mUITouch.OPosition);
				if (slot >= 0)
				{
					CHANGE_ ret = itemsetbox(nowbank(), slot, mItemDrugNo);
					if (ret == CHANGE_.SUCCESS)
					{
						SoundManager.PlaySE(SoundManager.eSELabel.SE_UI_iconfit);
						setboxdraw();
					}
					else
					{
						Me_Work.errText = (ushort)ret;
						errWindowOpen();
					}
				}
				else
				{
					SoundManager.PlaySE(SoundManager.eSELabel.SE_UI_icondrop);
				}
				// The carry that ends here is no flick of the list.
				mUITouch.ResetState();
				mUITouch.ResetFlick();
			}
			return;
		}

		if (mItemListDrugf)
		{
			if (mUITouch.State != UITouchControl.eTouchState.NONE)
			{
				// The list follows the finger, up to one row past either end.
				mItemListTop = mItemListTopBack - (mUITouch.OPosition.y - mItemListDrugOfs);
				mItemListTop = Mathf.Clamp(mItemListTop, -ybaundary, itemlisttopmax() + ybaundary);
			}
			else
			{
				mItemListDrugf = false;
				mUITouch.ResetState();
			}
			return;
		}

		if (mUITouch.isClickRect(listrect))
		{
			Vector2 move = mUITouch.OPosition - mUITouch.StartPosition;
			int entry = itemlistentry(itemlistpos(mUITouch.StartPosition));
			if (mUITouch.State != UITouchControl.eTouchState.NONE)
			{
				mItemStaycount += 60f * Time.deltaTime;
				if (Mathf.Abs(move.y) > mainframe_distance && Mathf.Abs(move.y) >= Mathf.Abs(move.x) && mItemStaycount < cItemOnDrug)
				{
					mItemListDrugf = true;
					mItemListDrugOfs = mUITouch.StartPosition.y;
					mItemListTopBack = mItemListTop;
				}
				else if (entry != 9999 && Me_Work.itmLst[entry].num > 0 && (mItemStaycount >= cItemOnDrug || -move.x > mainframe_distance))
				{
					mItemOnDrugging = true;
					mItemDrugNo = entry;
					isSetUseCursor = false;
					Me_Work.selItem.Copy(Me_Work.itmLst[entry]);
					mDetailActivePage = 0;
				}
			}
			else
			{
				// A tap selects the item for the detail pages.
				if (entry != 9999)
				{
					SoundManager.PlaySE(SoundManager.eSELabel.Menu_Msystem_cursor);
					isSetUseCursor = false;
					Me_Work.selItem.Copy(Me_Work.itmLst[entry]);
					mDetailActivePage = 0;
				}
				mUITouch.ResetState();
			}
		}
		else if ((mUITouch.isFlickUp() || mUITouch.isFlickDown()) && listrect.Contains(mUITouch.StartPosition))
		{
			// A flick carries the list on at its speed, which slows each frame; it stops one row
			// past either end, and the list then settles.
			mItemStaycount = 0f;
			mItemListTop += (mUITouch.isFlickUp() ? 1f : -1f) * mUITouch.GetFlickMagY() * 60f * Time.deltaTime;
			if (mItemListTop < -ybaundary || mItemListTop > itemlisttopmax() + ybaundary)
			{
				mItemListTop = Mathf.Clamp(mItemListTop, -ybaundary, itemlisttopmax() + ybaundary);
				mUITouch.ResetFlick();
			}
		}
		else
		{
			mItemStaycount = 0f;
			// Settles on the nearest whole row within the list.
			float dest = Mathf.Clamp(Mathf.Round(mItemListTop / ybaundary) * ybaundary, 0f, itemlisttopmax());
			float step = 900f * Time.deltaTime;
			if (Mathf.Abs(dest - mItemListTop) <= step)
			{
				mItemListTop = dest;
			}
			else
			{
				mItemListTop += (dest > mItemListTop) ? step : -step;
			}
		}
	}

	/**
	 *	アイテムリスト描画: icons, counts, open-ability marks, scroll bar, the dragged icon and the
	 *	list cursor.
	 *	@param		なし
	 *	@return		なし
	 */
	private void itemdraw()
	{
		int firstrow = (int)Mathf.Floor(mItemListTop / ybaundary);
		float yofs = mItemListTop - firstrow * ybaundary;
		bool curset = false;
		for (int i = 0; i < 20; i++)
		{
			int pos = (firstrow + i / xcol) * xcol + i % xcol;
			float x = xitemtop + (i % xcol) * xbaundary;
			float y = yitemtop + (i / xcol) * ybaundary - yofs;
			int entry = itemlistentry(pos);
			// Only cells whose middle is inside the list window are drawn.
			bool show = entry != 9999 && y + ybaundary / 2 >= yitemtop && y + ybaundary / 2 < yitemtop + rowview * ybaundary;
			mItemIconID[i] = (ushort)(show ? entry : 9999);
			if (show)
			{
				MenuEquipData d = Me_Work.itmLst[entry];
				itemiconspr[i].gameObject.active = true;
				itemiconspr[i].PlayAnim(d.grpID);
				itemiconspr[i].transform.position = calcoffset(new Vector3(x + 8f, y + 4f, item_distance));
				itemiconspr[i].Hide(false);
				itemnumplatespr[i].gameObject.active = true;
				itemnumplatespr[i].transform.position = calcoffset(new Vector3(x + 52f, y + 74f, 16.9f));
				itemnumplatespr[i].Hide(false);
				itemnumtextspr[i].gameObject.active = true;
				itemnumtextspr[i].Text = "[#FFFFFF]" + d.num;
				itemnumtextspr[i].SetAnchor(SpriteText.Anchor_Pos.Upper_Right);
				itemnumtextspr[i].SetAlignment(SpriteText.Alignment_Type.Right);
				itemnumtextspr[i].transform.position = calcoffset(new Vector3(x + 92f, y + 74f + mTextYOffset, 16.8f));
				itemnumtextspr[i].Hide(false);
				if (d.type == (int)MEWORK.LstCard.SET && d.abilityFlg == 1)
				{
					abliconspr[i].gameObject.active = true;
					abliconspr[i].transform.position = calcoffset(new Vector3(x + 4f, y + 4f, 16.9f));
					abliconspr[i].Hide(false);
				}
				else
				{
					abliconspr[i].gameObject.active = false;
				}
				if (!isSetUseCursor && Me_Work.selItem.id == d.id)
				{
					setcursorpos(new Vector3(x, y, 16.5f));
					curset = true;
				}
			}
			else
			{
				itemiconspr[i].gameObject.active = false;
				itemnumplatespr[i].gameObject.active = false;
				itemnumtextspr[i].gameObject.active = false;
				abliconspr[i].gameObject.active = false;
			}
		}
		if (!isSetUseCursor && !curset)
		{
			for (int i = 0; i < 4; i++)
			{
				CursorSpr[i].Hide(true);
			}
		}

		// スクロールバー: only for a list longer than the window.
		if (Me_Work.sbarType[mSortKind] == 0)
		{
			float max = itemlisttopmax();
			float rate = (max > 0f) ? Mathf.Clamp01(mItemListTop / max) : 0f;
			scrtop_spr.gameObject.active = true;
			scrtop_spr.transform.position = calcoffset(new Vector3(940f, yitemtop, onframe_distance));
			scrtop_spr.Hide(false);
			scrbtm_spr.gameObject.active = true;
			scrbtm_spr.transform.position = calcoffset(new Vector3(940f, yitemtop + rowview * ybaundary - 16f, onframe_distance));
			scrbtm_spr.Hide(false);
			scrbar_spr.gameObject.active = true;
			scrbar_spr.transform.position = calcoffset(new Vector3(940f, yitemtop + 16f + (rowview * ybaundary - 64f) * rate, 14.99f));
			scrbar_spr.Hide(false);
		}
		else
		{
			scrtop_spr.gameObject.active = false;
			scrbtm_spr.gameObject.active = false;
			scrbar_spr.gameObject.active = false;
		}

		// ドラッグ中のアイコン
		if (mItemOnDrugging || mSetBoxOnDrugging)
		{
			itemfloaticonspr.gameObject.active = true;
			itemfloaticonspr.PlayAnim(Me_Work.selItem.grpID);
			itemfloaticonspr.transform.localScale = new Vector3(1.5f, 1.5f, 1.0f);
			itemfloaticonspr.transform.position = calcoffset(new Vector3(mUITouch.OPosition.x - 48f, mUITouch.OPosition.y - 48f, floating_distance));
			itemfloaticonspr.Hide(false);
		}
		else
		{
			itemfloaticonspr.gameObject.active = false;
		}
	}

	/**
	 *	ソートボタン操作: a release on one of the nine plates shows that category.
	 *	@param		なし
	 *	@return		なし
	 */
	private void sortbtnfunc()
	{
		int pressed = -1;
		for (int n = 0; n < 9; n++)
		{
			Rect r = calctouchoffset(new Rect(sortbtnx[n], 590f, 44f, 44f));
			if (mUITouch.isClickRect(r))
			{
				if (!mUITouch.isActiveRect(r))
				{
					SoundManager.PlaySE(SoundManager.eSELabel.Menu_Msystem_execute);
					mSortKind = n;
					mItemListTop = 0f;
					isSetUseCursor = false;
					Me_Work.selItem.SetNullData();
					if (Me_Work.itmLstCtgr[mSortKind, 0] != 9999)
					{
						Me_Work.selItem.Copy(Me_Work.itmLst[Me_Work.itmLstCtgr[mSortKind, 0]]);
					}
					mDetailActivePage = 0;
					mUITouch.ResetState();
				}
				else
				{
					pressed = n;
				}
			}
		}
		mSortSelected = pressed;
	}

	private void sortbtndraw()
	{
		sortbtnonspr.gameObject.active = true;
		sortbtnonspr.PlayAnim((mSortKind == 8 && !isJP) ? (int)ANIM_.ItmSortAllOnE : (int)sortonanim[mSortKind]);
		sortbtnonspr.transform.position = calcoffset(new Vector3(sortbtnx[mSortKind], 590f, 15.0f));
		sortbtnonspr.Hide(false);
		if (mSortSelected != -1)
		{
			sortbtnfloatspr.gameObject.active = true;
			sortbtnfloatspr.PlayAnim((mSortSelected == 8 && !isJP) ? (int)ANIM_.ItmSortAllOnE : (int)sortonanim[mSortSelected]);
			sortbtnfloatspr.transform.position = calcoffset(new Vector3(sortbtnx[mSortSelected], 588f, 14.99f));
			sortbtnfloatspr.Hide(false);
		}
		else
		{
			sortbtnfloatspr.gameObject.active = false;
		}
	}

	/**
	 *	セットボックス操作: a tap selects the slot's item, a gear item slid out of its slot and
	 *	dropped on the list goes back to the list.
	 *	@param		なし
	 *	@return		なし
	 */
	private void setboxfunc()
	{
		int bank = nowbank();
		if (mSetBoxOnDrugging)
		{
			if (mUITouch.State == UITouchControl.eTouchState.NONE)
			{
				mSetBoxOnDrugging = false;
				if (calctouchoffset(new Rect(xitemtop - 8f, yitemtop, xcol * xbaundary + 32f, rowview * ybaundary)).Contains(mUITouch.OPosition))
				{
					SoundManager.PlaySE(SoundManager.eSELabel.SE_UI_icondrop);
					itemlistreturn(Me_Work.setLst[bank, mSetBoxDrugNo]);
					Me_Work.setLst[bank, mSetBoxDrugNo].SetNullData();
					isSetUseCursor = false;
					Me_Work.ME_UpdateStatusData();
					StatusTextUpdate();
					setboxdraw();
				}
				mUITouch.ResetState();
			}
			return;
		}
		for (int i = 0; i < 5; i++)
		{
			Rect r = calctouchoffset(new Rect(itemboxposx[i], itemboxposy, 96f, 96f));
			if (!mUITouch.isClickRect(r))
			{
				continue;
			}
			if (mUITouch.State == UITouchControl.eTouchState.NONE)
			{
				if (Me_Work.setLst[bank, i].id != 9999)
				{
					SoundManager.PlaySE(SoundManager.eSELabel.Menu_Msystem_cursor);
					Me_Work.selItem.Copy(Me_Work.setLst[bank, i]);
					isSetUseCursor = true;
					SetCursorBank = bank;
					SetCursorPos = i;
					mDetailActivePage = 0;
					setboxdraw();
				}
				mUITouch.ResetState();
			}
			else if (i < 4 && Me_Work.setLst[bank, i].id != 9999 && (mUITouch.OPosition - mUITouch.StartPosition).magnitude > mainframe_distance)
			{
				// The food slot holds what is eaten: it cannot be taken out.
				mSetBoxOnDrugging = true;
				mSetBoxDrugNo = i;
				Me_Work.selItem.Copy(Me_Work.setLst[bank, i]);
			}
		}
	}

	private void setboxdraw()
	{
		int bank = nowbank();
		for (int i = 0; i < 5; i++)
		{
			MenuEquipData d = Me_Work.setLst[bank, i];
			if (d.id != 9999)
			{
				itemiconupspr[i].gameObject.active = true;
				itemiconupspr[i].PlayAnim(d.grpID);
				itemiconupspr[i].Hide(false);
			}
			else
			{
				itemiconupspr[i].Hide(true);
				itemiconupspr[i].gameObject.active = false;
			}
			if (i < 4)
			{
				abldetailspr[i].gameObject.active = (d.id != 9999 && d.abilityFlg == 1);
				abldetailspr[i].Hide(!abldetailspr[i].gameObject.active);
			}
		}
		if (isSetUseCursor && SetCursorBank == bank)
		{
			setcursorpos(new Vector3(itemboxposx[SetCursorPos], itemboxposy, 14.05f));
		}
	}

	/**
	 *	戻るボタン/ヘルプボタン: the back button ends the screen, the help button opens the help
	 *	window. They take a touch only while the screen is idle.
	 *	@param		なし
	 *	@return		なし
	 */
	private void backbuttonfuncanddraw()
	{
		bool idle = mMainFlag && !mExitFlag && !mOnAnimation && !mIsHelpWinOpen && !mIsErrWinopn &&
			!mItemOnDrugging && !mSetBoxOnDrugging && !mItemListDrugf && mSortSelected == -1 && mDetailXofs == 0f;
		Rect back = calctouchoffset(new Rect(838f, 4f, 118f, 62f));
		Rect help = calctouchoffset(new Rect(728f, 4f, 100f, 62f));
		int helpoff = isJP ? (int)ANIM_.ComHelpOff : (int)ANIM_.ComHelpOffE;
		int helpon = isJP ? (int)ANIM_.ComHelpOn : (int)ANIM_.ComHelpOnE;

		if (idle && mUITouch.isClickRect(back))
		{
			if (!mUITouch.isActiveRect(back))
			{
				SoundManager.PlaySE(SoundManager.eSELabel.Menu_Msystem_return);
				mExitFlag = true;
				mUITouch.ResetState();
				backbuttonspr.PlayAnim((int)ANIM_.ComBackOff);
			}
			else
			{
				backbuttonspr.PlayAnim((int)ANIM_.ComBackOn);
			}
		}
		else
		{
			backbuttonspr.PlayAnim((int)ANIM_.ComBackOff);
		}

		if (idle && mUITouch.isClickRect(help))
		{
			if (!mUITouch.isActiveRect(help))
			{
				SoundManager.PlaySE(SoundManager.eSELabel.SE_UI_windowopen);
				Me_Work.helpPage = 0;
				HelpWindowSet();
				mUITouch.ResetState();
				helpbtn_spr.PlayAnim(helpoff);
			}
			else
			{
				helpbtn_spr.PlayAnim(helpon);
			}
		}
		else
		{
			helpbtn_spr.PlayAnim(helpoff);
		}
	}

	private void detailtext(SpriteText itext, string imsg, float ix, float iy)
	{
		itext.gameObject.active = true;
		itext.Text = (imsg.Length > 0 && imsg[0] == '[') ? imsg : "[#1C1C1C]" + imsg;
		itext.transform.position = calcoffset(new Vector3(ix + mDetailXofs, iy + mTextYOffset, onframe_distance - 0.02f));
		itext.Hide(false);
	}

	// "label +n" or "label -n" through the PLUS/MINUS lines' markers, as the shop's detail does.
	private string detailsign(string ilabel, int ival)
	{
		return UITextControl.Sprintf(MENU_SYSTEM_.GetMessage(ival < 0 ? 30 : 29), new object[] { ilabel, (uint)Mathf.Abs(ival) });
	}

	/**
	 *	アイテム詳細描画: three pages for the selected item (0 name, brand, part and gains; 1 its
	 *	help; 2 its ability, food effect or tip), sliding while a page turns.
	 *	@param		なし
	 *	@return		なし
	 */
	private void detaildraw()
	{
		// ページ送り: 32 layout pixels a frame; a whole turn is 512.
		float speed = 32f * 60f * Time.deltaTime;
		if (mDetailAnimDir != 0)
		{
			mDetailXofs -= mDetailAnimDir * speed;
			if (Mathf.Abs(mDetailXofs) >= 512f)
			{
				mDetailActivePage = (mDetailActivePage + mDetailAnimDir + 3) % 3;
				mDetailXofs = 0f;
				mDetailAnimDir = 0;
				mOnAnimation = false;
				isflicked = false;
			}
		}
		else if (!mDetailDrugf && mDetailXofs != 0f && isflicked)
		{
			// A short drag slides back.
			if (Mathf.Abs(mDetailXofs) <= speed)
			{
				mDetailXofs = 0f;
				mOnAnimation = false;
				isflicked = false;
			}
			else
			{
				mDetailXofs -= Mathf.Sign(mDetailXofs) * speed;
			}
		}

		SpriteText[] texts = { detailnumtextspr, itemnamespr, brandnametext, atkaddtext, defaddtext, hpaddtext, bravetext, categorytext, abilitytext, help1text, help2text };
		MenuEquipData sel = Me_Work.selItem;
		if (sel.id == 9999)
		{
			foreach (SpriteText t in texts)
			{
				t.gameObject.active = false;
			}
			itemdetailiconspr.gameObject.active = false;
			brandiconspr.gameObject.active = false;
			detailplatespr[0].gameObject.active = false;
			detailplatespr[1].gameObject.active = false;
			detailbuttonsspr[0].gameObject.active = false;
			return;
		}
		foreach (SpriteText t in texts)
		{
			t.gameObject.active = false;
		}

		int page = mDetailActivePage;
		int[] plate = { (int)ANIMDTL_.ItmWinDetail00, (int)ANIMDTL_.ItmWinDetail01,
			(sel.type == (int)MEWORK.LstCard.SET) ? (int)ANIMDTL_.ItmWinDetail02 : (sel.type == (int)MEWORK.LstCard.POWER) ? (int)ANIMDTL_.ItmWinDetail03 : (int)ANIMDTL_.ItmWinDetail04 };
		detailplatespr[0].gameObject.active = true;
		detailplatespr[0].PlayAnim(plate[page]);
		detailplatespr[0].transform.position = calcoffset(new Vector3(mDetailXofs, 240f, 15.05f));
		detailplatespr[0].Hide(false);
		if (mDetailXofs != 0f)
		{
			int next = (page + ((mDetailXofs < 0f) ? 1 : 2)) % 3;
			detailplatespr[1].gameObject.active = true;
			detailplatespr[1].PlayAnim(plate[next]);
			detailplatespr[1].transform.position = calcoffset(new Vector3(mDetailXofs + ((mDetailXofs < 0f) ? 512f : -512f), 240f, 15.05f));
			detailplatespr[1].Hide(false);
		}
		else
		{
			detailplatespr[1].gameObject.active = false;
		}
		detailbuttonsspr[0].gameObject.active = true;
		detailbuttonsspr[0].PlayAnim((int)ANIM_.ItmIndicatorP00 + page);
		detailbuttonsspr[0].transform.position = calcoffset(new Vector3(192f, 600f, onframe_distance));
		detailbuttonsspr[0].Hide(false);

		int idx = Item.ItemParam.GetTypeItemIndex(sel.id);
		string name;
		if (sel.type == (int)MEWORK.LstCard.SET) name = MENU_ITEMNAME_.GetMessage(idx);
		else if (sel.type == (int)MEWORK.LstCard.POWER) name = MENU_FOODNAME_.GetMessage(idx);
		else name = MENU_TREASURENAME_.GetMessage(idx);

		if (page == 0)
		{
			itemdetailiconspr.gameObject.active = true;
			itemdetailiconspr.PlayAnim(sel.grpID);
			itemdetailiconspr.transform.position = calcoffset(new Vector3(24f + mDetailXofs, 256f, 14.9f));
			itemdetailiconspr.Hide(false);
			detailtext(itemnamespr, name, 192f + 35f, 480f - 146f);
			detailtext(detailnumtextspr, "[#000000]" + sel.num, 166f, 480f - 224f);
			if (sel.type == (int)MEWORK.LstCard.SET)
			{
				brandiconspr.gameObject.active = true;
				brandiconspr.PlayAnim((int)ANIM_.ComBrand01 + sel.brand);
				brandiconspr.transform.position = calcoffset(new Vector3(24f + mDetailXofs, 360f, 14.9f));
				brandiconspr.Hide(false);
				detailtext(brandnametext, MENU_BRAND_.GetMessage(sel.brand), 256f, 368f);
				detailtext(categorytext, MENU_SYSTEM_.GetMessage(65) + " " + MENU_SYSTEM_.GetMessage(66 + sel.part), 256f, 414f);
				detailtext(atkaddtext, detailsign(MENU_SYSTEM_.GetMessage(4), sel.atkAdd), 96f, 470f);
				detailtext(defaddtext, detailsign(MENU_SYSTEM_.GetMessage(5), sel.defAdd), 256f, 470f);
				detailtext(hpaddtext, detailsign(MENU_SYSTEM_.GetMessage(6), sel.hpAdd), 416f, 470f);
				detailtext(bravetext, MENU_SYSTEM_.GetMessage(10) + " " + sel.brave, 96f, 520f);
			}
			else
			{
				brandiconspr.gameObject.active = false;
				detailtext(categorytext, MENU_SYSTEM_.GetMessage(65) + " " + MENU_SYSTEM_.GetMessage((sel.type == (int)MEWORK.LstCard.POWER) ? 72 : 73), 256f, 414f);
			}
		}
		else
		{
			itemdetailiconspr.gameObject.active = false;
			brandiconspr.gameObject.active = false;
			detailtext(itemnamespr, name, 192f + 35f, 480f - 146f);
		}

		if (page == 1)
		{
			string help;
			if (sel.type == (int)MEWORK.LstCard.SET) help = MENU_ITEMHELP_.GetMessage(idx);
			else if (sel.type == (int)MEWORK.LstCard.POWER) help = MENU_FOODHELP_.GetMessage(idx);
			else help = MENU_TREASUREHELP_.GetMessage(idx);
			detailtext(help1text, help, 24f, 380f);
		}

		if (page == 2)
		{
			if (sel.type == (int)MEWORK.LstCard.SET)
			{
				// An ability shows once it is open; before that only "not open".
				if (sel.abilityFlg == 1)
				{
					detailtext(abilitytext, MENU_ABILITYNAME_.GetMessage(sel.ablID), 256f, 380f);
					detailtext(help2text, MENU_ABILITYHELP_.GetMessage(sel.ablID), 24f, 430f);
				}
				else
				{
					detailtext(abilitytext, MENU_SYSTEM_.GetMessage(194), 256f, 380f);
					detailtext(help2text, MENU_SYSTEM_.GetMessage(195), 24f, 430f);
				}
			}
			else if (sel.type == (int)MEWORK.LstCard.POWER)
			{
				// The effect and stomach lines carry markers, filled as the shop's detail fills them.
				detailtext(abilitytext, UITextControl.Sprintf(MENU_SYSTEM_.GetMessage(206 + sel.paramID), new object[] { (uint)sel.syncBase, (uint)sel.paramAdd }), 256f, 380f);
				detailtext(help2text, UITextControl.Sprintf(MENU_SYSTEM_.GetMessage(sel.stomach == 1 ? 213 : 212), new object[] { (uint)sel.stomach }), 24f, 430f);
			}
			else
			{
				detailtext(help2text, MENU_TREASURETIPS_.GetMessage(idx), 24f, 430f);
			}
		}
	}

	/**
	 *	同調率と胃袋: the partner's sync and the food icons of the character in view. A food icon is
	 *	full (ItmFood02) for what is being digested, ready (ItmFood01) for what can still be eaten
	 *	today, and empty (ItmFood00) for the rest.
	 *	@param		なし
	 *	@return		なし
	 */
	private void SyncTextUpdate()
	{
		int bank = nowbank();
		if (param.Neku.Partner != PlayerParam.ePartnerType.None)
		{
			statusnumspr[0].gameObject.active = true;
			statusnumspr[0].Text = "[#000000]" + MENU_SYSTEM_.GetMessage(9) + " " + Me_Work.status[(int)param.Neku.Partner].sync;
			statusnumspr[0].SetAnchor(SpriteText.Anchor_Pos.Upper_Left);
			statusnumspr[0].SetAlignment(SpriteText.Alignment_Type.Left);
			statusnumspr[0].transform.position = calcoffset(new Vector3(700f, (float)(112 + mTextYOffset), 14.01f));
			statusnumspr[0].Hide(false);
		}
		else
		{
			statusnumspr[0].gameObject.active = false;
		}
		int stomach = (Me_Work.setLst[bank, 4].id != 9999) ? Me_Work.setLst[bank, 4].stomach : 0;
		int rest = Me_Work.status[bank].stomachMax;
		for (int i = 0; i < PARAM_STOMACH_MAX; i++)
		{
			foodiconspr[i].gameObject.active = true;
			if (i < stomach) foodiconspr[i].PlayAnim((int)ANIM_.ItmFood02);
			else if (i < stomach + rest) foodiconspr[i].PlayAnim((int)ANIM_.ItmFood01);
			else foodiconspr[i].PlayAnim((int)ANIM_.ItmFood00);
			foodiconspr[i].Hide(false);
		}
	}
}
