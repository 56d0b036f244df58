/*
 * Runs the shop screen: SHWORK holds the shop, the clerk and the sale list, and SH_LoadGlobalData
 * fills it from PlayerParam before SH_MakeSaleLst builds the list, because the list filter reads
 * shop.id and cast.lvNow. S_Init runs that load, resets the list and detail state in Sh_Work, and
 * shows the welcome line. Each frame detaildraw slides the detail pages using mDetailXofs and
 * mDetailAnimDir. The S_SeqMain_ handlers move between states through SeqSub_Chg and share
 * Sh_Work.mesID, modeTrg, lastPosID and lastLstID. The notice handlers clear mesID and modeTrg
 * before returning to Main_00.
 */
using UnityEngine;

/// <summary>
/// The part of the shop screen that the other pieces call but no piece holds: the work buffer
/// (SHWORK) with its sale entries, the enums, S_Init and Terminate, the detail page drawing, the
/// clerk's lines and the sequence handlers after Main_13.
/// </summary>
public partial class UIShopLayout : MonoBehaviour
{
	/// <summary>
	/// Parameterless void callback type; every sequence handler below has this signature.
	/// </summary>
	public delegate void subseq();

	//! 店員のセリフ種類 (MENU_SHOP_ のセリフ枠の並び)
	public enum SHOPMESS_
	{
		/// <summary>
		/// Each value is an offset inside one block of clerk lines, and MAX is the block length, so
		/// reordering or inserting members changes which line S_MessageTsk_Entry reads.
		/// </summary>
		WELCOME,
		IDLE,
		SEARCH_ABL,
		ITEM_BUY,
		EXIT,
		MAX
	}

	//! ショップからの戻り先
	public enum EXIT_
	{
		/// <summary>
		/// SH_LoadGlobalData stores DEPART in exit_mode when the shop sits in a department (depart
		/// not 65535) and FIELD otherwise.
		/// </summary>
		FIELD,
		DEPART,
		FRIENDLIST
	}

	//! 1ボタンのお知らせ (Sh_Work.mesID, 0はなし)
	public enum MESS_
	{
		/// <summary>
		/// Stored in Sh_Work.mesID as a ushort; the handlers set a value before opening a notice
		/// and reset it to 0 (NONE) when they return to Main_00.
		/// </summary>
		NONE,
		LVUP_INFO,
		GETABL_INFO,
		GETABL_INFO2,
		ITEM_NOGTET
	}

	// 店員のボイス種類 (SH_SetShopCastVoice: 0 いらっしゃいませ、2 アビリティ発見)
	private const int	SHOPVOICE_EXIT		= 1;
	// ブレイブの上限
	private const int	PARAM_BRV_MAX		= 999;

	// MENU_SHOP_ のブロック先頭
	private const int	SHOPMES_CASTNAME	= 94;
	/// <summary>
	/// Each clerk owns three consecutive blocks, one per friendship message level, and each block
	/// holds SHOPMESS_.MAX lines starting from this index.
	/// </summary>
	private const int	SHOPMES_CASTMESS	= 135;

	//! 一覧の1列の幅 (xbaund と同じ)
	private float		itemBaseDistance = xbaund;
	//! カーソルの伸縮周期(秒)
	private float		cursoranimdistance = 0.4f;

	// 詳細ページの横幅と送りの速さ
	private const float	DETAIL_PAGE_W		= 512.0f;
	/// <summary>
	/// Speed in units per second, which is 2560; at that rate a 512-wide page turn takes 0.2 s.
	/// </summary>
	private const float	DETAIL_PAGE_SPEED	= 160.0f * 16;
	// OKボタン、はい/いいえボタンの当たり
	private const float	WINBTN_W			= 260.0f;
	/// <summary>
	/// Hit size for the OK and yes/no buttons; S_OkButtonChk and S_SeqMain_51 combine it with a
	/// top-left corner and pass the result through calctouchoffset.
	/// </summary>
	private const float	WINBTN_H			= 68.0f;

	// 詳細テキスト24枠のページと位置。種類(バッヂ,装備,食べ物,宝物)ごとに {ページ, x, y}、
	// ページ -1 は使わない枠。最後のページは交換品(クエスト)の必要アイテム。
	private static readonly int[][,] detailtextpos = {
		new int[,] {	// Badge
			{0,24,380},{0,24,420},{0,24,460},{0,24,500},{0,24,540},{1,24,380},{2,24,380},{3,24,380},
			{3,0,430},{3,0,430},{3,0,430},{3,0,430},{3,0,430},{3,0,430},{3,0,430},
			{4,24,380},{4,24,444},{4,24,508},{4,48,412},{4,48,476},{4,48,540},{4,280,412},{4,280,476},{4,280,540}},
		new int[,] {	// Equip
			{0,24,380},{0,24,420},{0,24,460},{0,24,500},{0,24,540},{0,280,460},{2,24,380},{1,24,380},
			{2,24,420},{3,24,380},{3,24,444},{3,24,508},{3,48,412},{3,48,476},{3,48,540},{3,280,412},
			{3,280,476},{3,280,540},{-1,0,0},{-1,0,0},{-1,0,0},{-1,0,0},{-1,0,0},{-1,0,0}},
		new int[,] {	// Food
			{0,24,380},{0,24,420},{1,24,380},{1,24,420},{2,24,380},{2,24,444},{2,24,508},{2,48,412},
			{2,48,476},{2,48,540},{2,280,412},{2,280,476},{2,280,540},{-1,0,0},{-1,0,0},{-1,0,0},
			{-1,0,0},{-1,0,0},{-1,0,0},{-1,0,0},{-1,0,0},{-1,0,0},{-1,0,0},{-1,0,0}},
		new int[,] {	// Tresure
			{0,24,380},{0,24,420},{1,24,380},{1,24,444},{1,24,508},{1,48,412},{1,48,476},{1,48,540},
			{1,280,412},{1,280,476},{1,280,540},{-1,0,0},{-1,0,0},{-1,0,0},{-1,0,0},{-1,0,0},
			{-1,0,0},{-1,0,0},{-1,0,0},{-1,0,0},{-1,0,0},{-1,0,0},{-1,0,0},{-1,0,0}},
	};

	//! 販売アイテム
	public class MenuShopItem
	{
		/// <summary>
		/// 9999 marks an empty slot; SH_ItemDragEnableChk, SH_ItemAbilityOpenCheck2 and the
		/// constructor's SetNull fill all depend on it.
		/// </summary>
		public ushort	id;			// アイテムID (9999:空き)
		public ushort	type;		// Item.eItemType
		public bool		quest;		// 交換品
		public uint		price;
		public bool		abl;		// アビリティ判明済み
		/// <summary>
		/// For an exchange item whose stock is not SALE_STK_INFINITY, SH_ItemDragEnableChk refuses
		/// the drag once the quest flag for qID is set, so it can be traded only once.
		/// </summary>
		public ushort	stock;		// SALE_STK_INFINITY:何度でも
		/// <summary>
		/// Row index into ShopItemData.QuestData for exchange items; QUEST_NONE otherwise.
		/// </summary>
		public ushort	qID;		// 交換品番号
		public ushort	grpID;		// 絵 (バッヂはバッヂID、アイテムは 304+)
		public ushort	brand;		// 13以上はブランドなし
		/// <summary>
		/// Filled only for badges, from badgeparam columns that are scaled and then truncated to
		/// ushort.
		/// </summary>
		public ushort[]	mbsPrm	= new ushort[7];
		/// <summary>
		/// A slot with needNum 0 is skipped by SH_QuestNeedChk and SH_SaleItemGet, so unused
		/// requirement slots cost nothing.
		/// </summary>
		public ushort[]	needID	= new ushort[QUEST_NEED_ITEM_MAX];
		public ushort[]	needNum	= new ushort[QUEST_NEED_ITEM_MAX];

		/// <summary>
		/// Builds an empty entry: id 9999, brand 65535 (above 13, so no brand), and needID 9999
		/// with needNum left at 0, so SH_QuestNeedChk passes it trivially.
		/// </summary>
		public static MenuShopItem SetNull()
		{
			MenuShopItem item = new MenuShopItem();
			item.id = 9999;
			item.brand = 65535;
			for (int i = 0; i < QUEST_NEED_ITEM_MAX; i++) {
				item.needID[i] = 9999;
			}
			return item;
		}
	}

	//! ワークバッファ
	private class SHWORK
	{
		//! ショップ
		public class ShopInfo
		{
			public ushort	id;
			public ushort	bg;
			public ushort	board;
			/// <summary>
			/// Set in SH_LoadGlobalData to one of three consecutive BGM labels starting at
			/// MscDepart.
			/// </summary>
			public ushort	BGM;
			public ushort	depart;		// 入っているデパート (65535:なし)
		}

		//! 店員
		public class CastInfo
		{
			public ushort	id;
			public ushort	grpID;
			public ushort	anim;
			public ushort	lvNow;
			public ushort	lvMax;
			/// <summary>
			/// fsgNow is the current friendship, fsgTrg is the friendship needed for the next
			/// level, and fsgMax is the friendship needed for lvMax; the Per fields are these
			/// values scaled against fsgMax.
			/// </summary>
			public uint		fsgNow;
			public uint		fsgMax;
			public uint		fsgTrg;
			public uint		fsgPerNow;	// 千分率
			public uint		fsgPerTrg;	// 千分率
			/// <summary>
			/// One of SHOPCAST_MESLV_1..3, chosen by SH_FsgDataUpDate from the thirds of fsgPerNow;
			/// it selects the clerk's line block and whether the clerk reacts happily.
			/// </summary>
			public ushort	fsgMesLv;
			public ushort	voiceType;
			/// <summary>
			/// ablNow counts the abilities the player already knows among ablMax, the abilities
			/// this clerk can reveal at lvNow; SH_AbilityCount recomputes both.
			/// </summary>
			public ushort	ablNow;
			public ushort	ablMax;
		}

		/// <summary>
		/// Bit flags; S_SeqMain_50 tests FLG_CARTIN_AUTO, and SH_LoadGlobalData clears every bit
		/// when the shop opens.
		/// </summary>
		public ushort			flg;
		/// <summary>
		/// Countdown in 60ths of a second, set by S_SeqMain_40 and decreased by S_SeqMain_41.
		/// </summary>
		public float			wait;
		public int				mode;
		public int				modeTrg;
		public uint				money;
		/// <summary>
		/// Items at the displayed positions, read through lastPosID by the register handlers and
		/// through ipos by SH_ItemDragEnableChk.
		/// </summary>
		public MenuShopItem[]	pst		= new MenuShopItem[PSTPOS_MAX];
		/// <summary>
		/// Sized SELPOS_MAX + PSTPOS_MAX, but SH_MakeSaleLst fills at most SELPOS_MAX entries, so
		/// the tail stays as empty entries.
		/// </summary>
		public MenuShopItem[]	saleLst	= new MenuShopItem[SELPOS_MAX + PSTPOS_MAX];
		/// <summary>
		/// saleLstNum is the number of real entries; saleLstMax is the padded slot count from
		/// SH_Cal_saleLstMax.
		/// </summary>
		public ushort			saleLstNum;
		public ushort			saleLstMax;
		public ushort			scrID;
		public ushort			scrID_old;
		public ushort			dragID;
		public ushort			lastPosID;
		public ushort			lastLstID;
		public ushort			textTab;
		public ushort			mesID;
		public ushort			exit_mode;
		/// <summary>
		/// addItemID is the item newly stocked at a level-up and getAblItemID is the equipment
		/// whose ability was just revealed; both use 9999 for none.
		/// </summary>
		public ushort			addItemID	= 9999;
		public ushort			getAblItemID	= 9999;
		public ushort			ablOpenCnt;
		public uint				nowvoice;
		public bool				isclearflag;
		public Vector2			movPos;
		public CastInfo			cast	= new CastInfo();
		public ShopInfo			shop	= new ShopInfo();

		/// <summary>
		/// Fills every slot with an empty entry so no array element is ever null.
		/// </summary>
		public SHWORK()
		{
			for (int i = 0; i < pst.Length; i++) {
				pst[i] = MenuShopItem.SetNull();
			}
			for (int i = 0; i < saleLst.Length; i++) {
				saleLst[i] = MenuShopItem.SetNull();
			}
		}

		public void SetMovePos(Vector2 ipos)
		{
			movPos = ipos;
		}

		//! 一覧の枠数 (2段で最低4列、偶数に切り上げ)
		public ushort SH_Cal_saleLstMax(ushort inum)
		{
			// Counts below 4*LST_WIDTH get that minimum; larger counts round up to a multiple of
			// LST_WIDTH. For example, with LST_WIDTH 2, 3 items give 8 and 9 items give 10.
			if (inum < 4 * LST_WIDTH) {
				return 4 * LST_WIDTH;
			}
			return (ushort)((inum + LST_WIDTH - 1) / LST_WIDTH * LST_WIDTH);
		}

		//! 販売リスト作成 (店員のレベルまでの品)
		public void SH_MakeSaleLst()
		{
			// Every slot is reset first, so a shorter list leaves no stale items behind.
			saleLstNum = 0;
			for (int i = 0; i < saleLst.Length; i++) {
				saleLst[i] = MenuShopItem.SetNull();
			}
			// ShopData rows have four columns: shop id, item id, required clerk level and stock.
			// Matching rows are kept in table order until SELPOS_MAX entries exist.
			for (int i = 0; i < SHOP_ITEMDATA_MAX && saleLstNum < SELPOS_MAX; i++) {
				if (ShopItemData.ShopData[i * 4 + 0] != shop.id || ShopItemData.ShopData[i * 4 + 2] > cast.lvNow) {
					continue;
				}
				saleLst[saleLstNum++] = SH_MakeSaleItem(ShopItemData.ShopData[i * 4 + 1], ShopItemData.ShopData[i * 4 + 3]);
			}
			saleLstMax = SH_Cal_saleLstMax(saleLstNum);
		}

		private MenuShopItem SH_MakeSaleItem(ushort iid, ushort istock)
		{
			MenuShopItem item = MenuShopItem.SetNull();
			item.stock = istock;
			// QUEST_ID_START 以降は交換品: 交換品表の行からアイテムと必要アイテム
			if (iid >= QUEST_ID_START) {
				item.quest = true;
				item.qID = (ushort)(iid - QUEST_ID_START);
				iid = ShopItemData.QuestData[item.qID * 7 + 0];
				for (int i = 0; i < QUEST_NEED_ITEM_MAX; i++) {
					item.needID[i] = ShopItemData.QuestData[item.qID * 7 + 1 + i * 2];
					item.needNum[i] = ShopItemData.QuestData[item.qID * 7 + 2 + i * 2];
				}
			} else {
				item.qID = QUEST_NONE;
			}
			item.id = iid;
			item.type = (ushort)Item.ItemParam.GetItemType(iid);
			int idx = Item.ItemParam.GetTypeItemIndex(iid);
			// Badges take price, brand and battle values from badge data with the StockBadge price
			// flag. Equipment takes brand and its known-ability flag. Other types keep brand 65535
			// and abl false.
			switch (Item.ItemParam.GetItemType(iid)) {
			case Item.eItemType.Badge:
				item.price = (uint)ParameterUtility.GetItemPrice(iid, ParameterUtility.eItemGetFlag.StockBadge);
				item.grpID = iid;
				item.brand = (ushort)BadgeParam.GetBadgeData(idx).Brand;
				item.mbsPrm[0] = (ushort)(BeBadge_Parm.badgeparam[idx, 4] + 1f);
				item.mbsPrm[1] = (ushort)(BeBadge_Parm.badgeparam[idx, 5] / 409f);
				item.mbsPrm[2] = (ushort)(BeBadge_Parm.badgeparam[idx, 14] / 60f);
				item.mbsPrm[3] = (ushort)BeBadge_Parm.badgeparam[idx, 0];
				item.mbsPrm[4] = (ushort)BeBadge_Parm.badgeparam[idx, 1];
				item.mbsPrm[5] = (ushort)BeBadge_Parm.badgeparam[idx, 2];
				item.mbsPrm[6] = (ushort)BeBadge_Parm.badgeparam[idx, 3];
				break;
			case Item.eItemType.Equip:
				item.price = (uint)ParameterUtility.GetItemPrice(iid, ParameterUtility.eItemGetFlag.Default);
				item.grpID = iid;
				item.brand = (ushort)Item.ItemParam.GetEquipData(idx).Brand;
				// abl is true only when the equipment has an ability (AbilityID not 9999) and the
				// player's ability flag for that equipment index is set.
				item.abl = Item.ItemParam.GetEquipData(idx).AbilityID != 9999 && PlayerParam.GetPlayerParam.ItemGet.ItemGetArray[idx].IsAbilityFlag;
				break;
			default:
				item.price = (uint)ParameterUtility.GetItemPrice(iid, ParameterUtility.eItemGetFlag.Default);
				item.grpID = iid;
				break;
			}
			// 交換品は値段なし
			if (item.quest) {
				item.price = 0;
			}
			return item;
		}

		//! 所持数 (冒険バッヂとアイテムの数)
		public ushort SH_GetItemNum_MstBdgItmLst(ushort iid)
		{
			// Badges are found by a linear search of MasterBadgeArray and give 0 when absent. Type
			// None gives 0. Any other id indexes StockItemArray at iid - EQUIP_ID_START.
			PlayerParam param = PlayerParam.GetPlayerParam;
			if (Item.ItemParam.GetItemType(iid) == Item.eItemType.Badge) {
				for (int i = 0; i < PlayerParam.cMasterBadgeMax; i++) {
					if (param.MasterBadge.MasterBadgeArray[i].ID == iid) {
						return (ushort)param.MasterBadge.MasterBadgeArray[i].Num;
					}
				}
				return 0;
			}
			if (Item.ItemParam.GetItemType(iid) == Item.eItemType.None) {
				return 0;
			}
			return (ushort)param.StockItem.StockItemArray[iid - EQUIP_ID_START].Num;
		}

		//! 交換品の必要アイテムが揃っているか
		public bool SH_QuestNeedChk(MenuShopItem item)
		{
			// Returns false at the first requirement the player holds too few of; an item with no
			// requirements returns true.
			for (int i = 0; i < QUEST_NEED_ITEM_MAX; i++) {
				if (item.needNum[i] != 0 && SH_GetItemNum_MstBdgItmLst(item.needID[i]) < item.needNum[i]) {
					return false;
				}
			}
			return true;
		}

		//! 品物の入手 (交換品は必要アイテムを渡す)
		public void SH_SaleItemGet(MenuShopItem item)
		{
			// Deducts each needed item, from every MasterBadgeArray entry with a matching id for
			// badges, then grants the item. S_SeqMain_50 checks SH_QuestNeedChk before either buy
			// path reaches this method.
			PlayerParam param = PlayerParam.GetPlayerParam;
			if (item.quest) {
				for (int i = 0; i < QUEST_NEED_ITEM_MAX; i++) {
					if (item.needNum[i] == 0) {
						continue;
					}
					if (Item.ItemParam.GetItemType(item.needID[i]) == Item.eItemType.Badge) {
						for (int j = 0; j < PlayerParam.cMasterBadgeMax; j++) {
							if (param.MasterBadge.MasterBadgeArray[j].ID == item.needID[i]) {
								param.MasterBadge.MasterBadgeArray[j].Num -= item.needNum[i];
							}
						}
					} else {
						param.StockItem.StockItemArray[item.needID[i] - EQUIP_ID_START].Num -= item.needNum[i];
					}
				}
			}
			ParameterUtility.ItemGet(item.id, (item.type == (ushort)Item.eItemType.Badge) ? ParameterUtility.eItemGetFlag.StockBadge : ParameterUtility.eItemGetFlag.Default);
		}

		//! ドラッグして買えるか (売り切れの交換品、これ以上持てない品は不可)
		public bool SH_ItemDragEnableChk(short ipos)
		{
			// An empty slot gives false and a traded one-time exchange item gives false; otherwise
			// ParameterUtility.CheckItemGet decides, with the StockBadge flag for badges.
			MenuShopItem item = pst[ipos];
			if (item.id == 9999) {
				return false;
			}
			if (item.quest && item.stock != SALE_STK_INFINITY && Global_IsShopQuestFlag(item.qID)) {
				return false;
			}
			return ParameterUtility.CheckItemGet(item.id, (item.type == (ushort)Item.eItemType.Badge) ? ParameterUtility.eItemGetFlag.StockBadge : ParameterUtility.eItemGetFlag.Default);
		}

		public bool Global_IsShopQuestFlag(ushort iqID)
		{
			// Ids at or beyond cShopQuestMax read as not set, and Global_SetShopQuestFlag ignores
			// them.
			if (iqID >= PlayerParam.cShopQuestMax) {
				return false;
			}
			return PlayerParam.GetPlayerParam.ShopQuestFlag[iqID];
		}

		public void Global_SetShopQuestFlag(ushort iqID)
		{
			if (iqID < PlayerParam.cShopQuestMax) {
				PlayerParam.GetPlayerParam.ShopQuestFlag[iqID] = true;
			}
		}

		public void Global_EsperPointPlus(uint iadd)
		{
			ParameterUtility.EsperPointPlus((int)iadd);
		}

		//! レベル ilv になるのに要る仲良し度 (店員表の1レベル分 x (ilv-1))
		public uint SH_GetCastFsg(ushort ilv)
		{
			// Friendship grows linearly: with a per-level amount of 100, level 3 needs 200 and
			// level 1 needs 0.
			return (uint)ShopData.ShopCastArray[cast.id, 2] * (uint)(ilv - 1);
		}

		//! 次のレベルの仲良し度 (最大レベルでは最大値)
		public uint SH_GetCastFsgNext()
		{
			// At the top level the target is fsgMax, so fsgPerTrg becomes the full scale.
			if (cast.lvNow >= cast.lvMax) {
				return cast.fsgMax;
			}
			return SH_GetCastFsg((ushort)(cast.lvNow + 1));
		}

		//! 仲良し度の千分率とセリフの段階
		public void SH_FsgDataUpDate()
		{
			// A zero fsgMax would divide by zero, so both ratios are pinned to full instead.
			if (cast.fsgMax == 0) {
				cast.fsgPerNow = SHOPCAST_FSGPER_MAX;
				cast.fsgPerTrg = SHOPCAST_FSGPER_MAX;
			} else {
				// The multiplication is done in ulong so a large friendship value times
				// SHOPCAST_FSGPER_MAX cannot overflow uint. For example, fsgNow 250 and fsgMax
				// 1000 give a quarter of the full scale.
				cast.fsgPerNow = (uint)((ulong)cast.fsgNow * SHOPCAST_FSGPER_MAX / cast.fsgMax);
				cast.fsgPerTrg = (uint)((ulong)cast.fsgTrg * SHOPCAST_FSGPER_MAX / cast.fsgMax);
			}
			// The thirds use integer division: below MAX/3 is level 1, below MAX*2/3 is level 2,
			// and anything above is level 3.
			if (cast.fsgPerNow < SHOPCAST_FSGPER_MAX / 3) {
				cast.fsgMesLv = SHOPCAST_MESLV_1;
			} else if (cast.fsgPerNow < SHOPCAST_FSGPER_MAX * 2 / 3) {
				cast.fsgMesLv = SHOPCAST_MESLV_2;
			} else {
				cast.fsgMesLv = SHOPCAST_MESLV_3;
			}
		}

		//! 店員が喜ぶか (仲良しになってから)
		public bool SH_ShopCastAnimChk()
		{
			// True from the second message level on.
			return cast.fsgMesLv != SHOPCAST_MESLV_1;
		}

		public void SH_SetShopCastVoice(ushort ivoiceType, int ikind)
		{
			// A clerk's voices are consecutive stream labels starting at voiceType, so ikind picks
			// one of them, for example SHOPVOICE_EXIT (1) for the farewell.
			nowvoice = (uint)(ivoiceType + ikind);
			SoundManager.PlayStream((SoundManager.eStreamLabel)nowvoice);
		}

		//! 店員が見てくれるアビリティ (店員ID と判明レベルが合う装備)
		private bool SH_IsCastAbility(int iequipIdx, ushort ilv)
		{
			// Counts only equipment that has an ability, that is revealed by this clerk, and whose
			// reveal level is at or below ilv.
			Item.ItemParam.EquipData data = Item.ItemParam.GetEquipData(iequipIdx);
			return data.AbilityID != 9999 && data.OpenCastID == cast.id && data.OpenLevel <= ilv;
		}

		//! 店員のアビリティ数 (判明済み / 今のレベルで見られる数)
		public void SH_AbilityCount()
		{
			// Must be rerun after lvNow or any ability flag changes; S_SeqMain_30 and both reveal
			// checks do so.
			cast.ablNow = 0;
			cast.ablMax = 0;
			for (int i = 0; i < EQUIP_MAX; i++) {
				if (SH_IsCastAbility(i, cast.lvNow)) {
					cast.ablMax++;
					if (PlayerParam.GetPlayerParam.ItemGet.ItemGetArray[i].IsAbilityFlag) {
						cast.ablNow++;
					}
				}
			}
		}

		//! 持っている装備のアビリティを店員が見つける (1回で1つ)
		public bool SH_ItemAbilityOpenCheck(ushort icnt)
		{
			// ablOpenCnt caps reveals at ABLOPEN_ITEMMAX per visit. The search takes the first
			// unknown ability, in equipment index order, on equipment the player owns, and marks
			// it known. It then refreshes the counts and the abl flags in the sale list.
			if (icnt >= ABLOPEN_ITEMMAX) {
				return false;
			}
			PlayerParam param = PlayerParam.GetPlayerParam;
			for (int i = 0; i < EQUIP_MAX; i++) {
				if (SH_IsCastAbility(i, cast.lvNow) && !param.ItemGet.ItemGetArray[i].IsAbilityFlag
				 && ParameterUtility.GetItemNum(EQUIP_ID_START + i) > 0) {
					param.ItemGet.ItemGetArray[i].IsAbilityFlag = true;
					getAblItemID = (ushort)(EQUIP_ID_START + i);
					SH_AbilityCount();
					SH_SaleAblUpdate();
					return true;
				}
			}
			return false;
		}

		//! 選んだ売り物のアビリティを店員が教える
		public bool SH_ItemAbilityOpenCheck2()
		{
			// Works on the list item at lastLstID; it must be equipment whose ability this clerk
			// can reveal and which is still unknown.
			MenuShopItem item = saleLst[lastLstID];
			if (item.id == 9999 || Item.ItemParam.GetItemType(item.id) != Item.eItemType.Equip) {
				return false;
			}
			int idx = Item.ItemParam.GetTypeItemIndex(item.id);
			PlayerParam param = PlayerParam.GetPlayerParam;
			if (!SH_IsCastAbility(idx, cast.lvNow) || param.ItemGet.ItemGetArray[idx].IsAbilityFlag) {
				return false;
			}
			param.ItemGet.ItemGetArray[idx].IsAbilityFlag = true;
			getAblItemID = item.id;
			SH_AbilityCount();
			SH_SaleAblUpdate();
			return true;
		}

		private void SH_SaleAblUpdate()
		{
			// Only the first saleLstNum entries are real, so the padding entries are not touched.
			for (int i = 0; i < saleLstNum; i++) {
				if (saleLst[i].type == (ushort)Item.eItemType.Equip) {
					int idx = Item.ItemParam.GetTypeItemIndex(saleLst[i].id);
					saleLst[i].abl = Item.ItemParam.GetEquipData(idx).AbilityID != 9999 && PlayerParam.GetPlayerParam.ItemGet.ItemGetArray[idx].IsAbilityFlag;
				}
			}
		}

		//! レベルで並ぶ品 (なければ 9999)
		public ushort SH_GetLevelItem(ushort ilv)
		{
			// Returns the first row for this shop whose level equals ilv exactly; for an exchange
			// row it returns the reward id, the first column of its QuestData row.
			for (int i = 0; i < SHOP_ITEMDATA_MAX; i++) {
				if (ShopItemData.ShopData[i * 4 + 0] == shop.id && ShopItemData.ShopData[i * 4 + 2] == ilv) {
					ushort id = ShopItemData.ShopData[i * 4 + 1];
					return (id >= QUEST_ID_START) ? ShopItemData.QuestData[(id - QUEST_ID_START) * 7] : id;
				}
			}
			return 9999;
		}

		//! グローバルデータ読み込み
		public void SH_LoadGlobalData()
		{
			// The order matters: lvMax must be set before fsgMax, fsgNow and fsgTrg before
			// SH_FsgDataUpDate, and lvNow before SH_AbilityCount.
			PlayerParam param = PlayerParam.GetPlayerParam;
			shop.id = (ushort)param.ShopID;
			shop.bg = ShopData.ShopDataArray[shop.id, 1];
			shop.BGM = (ushort)((int)SoundManager.eBGMLabel.MscDepart + ShopData.ShopDataArray[shop.id, 2] % 3);
			shop.board = ShopData.ShopDataArray[shop.id, 3];
			shop.depart = ShopData.ShopDataArray[shop.id, 4];

			cast.id = ShopData.ShopDataArray[shop.id, 0];
			cast.grpID = ShopData.ShopCastArray[cast.id, 0];
			cast.voiceType = ShopData.ShopCastArray[cast.id, 1];
			cast.anim = SHOPCAST_ANIM_0;
			cast.lvMax = SHOPCAST_LVUPMAX;
			cast.lvNow = param.ShopCast[cast.id].Level;
			cast.fsgMax = SH_GetCastFsg(cast.lvMax);
			cast.fsgNow = param.ShopCast[cast.id].Friendship;
			cast.fsgTrg = SH_GetCastFsgNext();
			SH_FsgDataUpDate();
			SH_AbilityCount();

			money = param.Neku.Yen;
			flg = 0;
			exit_mode = (ushort)((shop.depart != 65535) ? EXIT_.DEPART : EXIT_.FIELD);
		}

		//! グローバルデータ書き込み
		public void SH_SaveGlobalData()
		{
			// Writes back only the money and this clerk's level and friendship; the sale list and
			// the other work fields are not written here.
			PlayerParam param = PlayerParam.GetPlayerParam;
			param.Neku.Yen = money;
			param.ShopCast[cast.id].Level = cast.lvNow;
			param.ShopCast[cast.id].Friendship = cast.fsgNow;
			// デパートの店からはそのデパートのフロアに戻る
			if (shop.depart != 65535) {
				param.ShopID = (PlayerParam.eShopType)shop.depart;
			}
		}
	}

	//! 初期化 (一覧の枠ができてから、詳細テキストより前)
	private void S_Init()
	{
		// Loading must come before SH_MakeSaleLst because the list filter uses shop.id and
		// cast.lvNow. The welcome line at the end uses the fsgMesLv computed by the load.
		Sh_Work.SH_LoadGlobalData();
		Sh_Work.SH_MakeSaleLst();
		Sh_Work.lastLstID = 0;
		Sh_Work.lastPosID = 2;
		Sh_Work.textTab = 0;
		Sh_Work.mesID = 0;
		Sh_Work.ablOpenCnt = 0;
		Sh_Work.scrID = 0;
		Sh_Work.scrID_old = 0;
		S_ListDataUpdate(Sh_Work.scrID);
		mItemListTop = 0;
		// いらっしゃいませ
		S_MessageTsk_Entry(Sh_Work.cast.id, Sh_Work.cast.fsgMesLv, SHOPMESS_.WELCOME);
	}

	//! 終了
	private void Terminate()
	{
		// Releases the message tables, so it must follow the last GetMessage call made by the
		// screen.
		MENU_SHOP_.Destroy();
		MENU_SYSTEM_.Destroy();
		MENU_BRAND_.Destroy();
		MENU_BDGNAME_.Destroy();
		MENU_BDGPSY_.Destroy();
		MENU_BDGHELP1_.Destroy();
		MENU_BDGHELP2_.Destroy();
		MENU_BDGHELPM_.Destroy();
		MENU_ITEMNAME_.Destroy();
		MENU_ITEMHELP_.Destroy();
		MENU_FOODNAME_.Destroy();
		MENU_FOODHELP_.Destroy();
		MENU_TREASURENAME_.Destroy();
		MENU_TREASUREHELP_.Destroy();
		MENU_TREASURETIPS_.Destroy();
		MENU_ABILITYNAME_.Destroy();
		MENU_ABILITYHELP_.Destroy();
	}

	//! 店員のセリフ (店員ごと、仲良し度の段階ごとの枠)
	private void S_MessageTsk_Entry(ushort icastID, ushort imesLv, SHOPMESS_ ikind)
	{
		// For example, clerk 2 at message level 1 asking for IDLE reads 135 + (2*3+1)*5 + 1 = 171.
		int num = SHOPMES_CASTMESS + (icastID * 3 + imesLv) * (int)SHOPMESS_.MAX + (int)ikind;
		string mes = MENU_SHOP_.GetMessage(num);
		// A line that does not already begin with a colour tag gets a black one prepended.
		if (mes.ToCharArray()[0] != '[') {
			mes = "[#000000]" + mes;
		}
		castcommenttext.Text = mes;
		castcommenttext.Hide(false);
	}

	//! ブレイブの上限 (レベル最大値ぶん上がる)
	private int getbravemax(ushort ibrave, ushort ilevelMax)
	{
		// For example, brave 995 with level maximum 10 gives 1004, which is clamped to 999.
		int brave = ibrave + ilevelMax - 1;
		if (brave > PARAM_BRV_MAX) {
			brave = PARAM_BRV_MAX;
		}
		return brave;
	}

	//! 詳細ページの描画とページ送り
	private void detaildraw()
	{
		// itemType stays 0 when lastLstID is past the real entries, and then every detail element
		// is hidden.
		ushort itemType = 0;
		if (Sh_Work.lastLstID < Sh_Work.saleLstNum) {
			itemType = Sh_Work.saleLst[Sh_Work.lastLstID].type;
		}
		if (itemType < 1 || itemType > 4) {
			for (int i = 0; i < bsize; i++) {
				detailtext[i].Hide(true);
			}
			detailwindow_spr[1].Hide(true);
			for (int i = 0; i < 4; i++) {
				braveicon_spr[i].Hide(true);
			}
			return;
		}

		// ページ送り: mDetailAnimDir の向きに 512 ずつ。ドラッグが短いときは 0 に戻す
		// (ドラッグ中のフリックは mDetailDrugf を残すので、送りはそれを待たない)
		if (mDetailAnimDir != 0 || (!mDetailDrugf && mDetailXofs != 0)) {
			// A forward turn, or a settling offset above zero, moves left. At 60 fps each frame
			// moves about 42.7, so a full page takes about 12 frames.
			if (mDetailAnimDir > 0 || (mDetailAnimDir == 0 && mDetailXofs > 0)) {
				mDetailXofs -= DETAIL_PAGE_SPEED * Time.deltaTime;
			} else {
				mDetailXofs += DETAIL_PAGE_SPEED * Time.deltaTime;
			}
			// Each completed page consumes one step of mDetailAnimDir, so a value of 2 turns two
			// pages. Going back from page 0 of 4 gives (0+4-1)%4 = 3.
			if (mDetailAnimDir > 0 && mDetailXofs <= -DETAIL_PAGE_W) {
				Sh_Work.textTab = (ushort)((Sh_Work.textTab + 1) % detailtotalpage);
				mDetailAnimDir--;
				mDetailXofs = 0;
			} else if (mDetailAnimDir < 0 && mDetailXofs >= DETAIL_PAGE_W) {
				Sh_Work.textTab = (ushort)((Sh_Work.textTab + detailtotalpage - 1) % detailtotalpage);
				mDetailAnimDir++;
				mDetailXofs = 0;
			} else if (mDetailAnimDir == 0 && Mathf.Abs(mDetailXofs) <= DETAIL_PAGE_SPEED * Time.deltaTime) {
				mDetailXofs = 0;
			}
			// Once settled, the flick and animation state is cleared and the page indicator is
			// updated to the current page.
			if (mDetailAnimDir == 0 && mDetailXofs == 0) {
				mOnAnimation = false;
				isflicked = false;
				mUITouch.ResetFlick();
				detrailindicatorupdate(Sh_Work.textTab);
			}
		}

		// となりのページ (送る向き、ドラッグの向き)
		int next = -1;
		// next stays -1 when there is no offset and no turn, and then only the current page is
		// drawn.
		if (mDetailAnimDir > 0 || (mDetailAnimDir == 0 && mDetailXofs < 0)) {
			next = (Sh_Work.textTab + 1) % detailtotalpage;
		} else if (mDetailAnimDir < 0 || mDetailXofs > 0) {
			next = (Sh_Work.textTab + detailtotalpage - 1) % detailtotalpage;
		}
		// The neighbour page sits one page width to the right while moving forward and to the left
		// otherwise.
		float nextofs = (mDetailAnimDir > 0 || (mDetailAnimDir == 0 && mDetailXofs < 0)) ? DETAIL_PAGE_W : -DETAIL_PAGE_W;

		detailwindow_spr[0].PlayAnim(detailwindowanim[itemType - 1, Sh_Work.textTab]);
		detailwindow_spr[0].transform.position = calcoffset(new Vector3(-6f + mDetailXofs, 362f, 17.049f));
		detailwindow_spr[0].Hide(false);
		// With a single page, next equals textTab, so the second window stays hidden.
		if (next >= 0 && next != Sh_Work.textTab) {
			detailwindow_spr[1].PlayAnim(detailwindowanim[itemType - 1, next]);
			detailwindow_spr[1].transform.position = calcoffset(new Vector3(-6f + mDetailXofs + nextofs, 362f, 17.049f));
			detailwindow_spr[1].Hide(false);
		} else {
			detailwindow_spr[1].Hide(true);
		}

		// Uses the detailtextpos row for the item type (1 to 4, so minus 1). Slots with page -1 or
		// empty text are hidden, and only the current and neighbour pages are placed.
		int[,] pos = detailtextpos[itemType - 1];
		for (int i = 0; i < bsize; i++) {
			int page = pos[i, 0];
			float x;
			if (page < 0 || detailtext[i].Text == string.Empty) {
				detailtext[i].Hide(true);
				continue;
			}
			if (page == Sh_Work.textTab) {
				x = mDetailXofs;
			} else if (page == next) {
				x = mDetailXofs + nextofs;
			} else {
				detailtext[i].Hide(true);
				continue;
			}
			x += pos[i, 1];
			float y = pos[i, 2];
			// バッヂの対戦パラメータは3段 (mbsxofs/mbsyofs)
			if (itemType == (ushort)Item.eItemType.Badge && i >= 8 && i < 15) {
				x += isJP ? mbsxofs[i - 8] : mbsxofse[i - 8];
				y += isJP ? mbsyofs[i - 8] : mbsyofse[i - 8];
			}
			detailtext[i].transform.position = calcoffset(new Vector3(x, y + langtextofsy, onframe_distance));
			detailtext[i].Hide(false);
		}

		// ブレイブアイコンは装備の1ページ目
		for (int i = 0; i < 4; i++) {
			// Brave icons appear only for equipment on page 0, or when page 0 is the sliding
			// neighbour; they are spaced 36 apart starting 200 right of the page, and x -1 hides
			// them.
			float x = -1;
			if (itemType == (ushort)Item.eItemType.Equip) {
				if (Sh_Work.textTab == 0) {
					x = mDetailXofs;
				} else if (next == 0) {
					x = mDetailXofs + nextofs;
				}
			}
			if (x == -1) {
				braveicon_spr[i].Hide(true);
			} else {
				braveicon_spr[i].transform.position = calcoffset(new Vector3(x + 200 + 36 * i, 416, onframe_distance));
				braveicon_spr[i].Hide(false);
			}
		}
	}

	// 1ボタンのお知らせ: OK が離されたら閉じる
	private bool S_OkButtonChk()
	{
		// Shows the pressed art while the touch is active in the rect. It returns true once the
		// touch in the rect is no longer active, after playing the close sound, resetting touch
		// state and closing the window.
		Rect rt = calctouchoffset(new Rect(350, 368, WINBTN_W, WINBTN_H));
		if (mUITouch.isClickRect(rt)) {
			if (!mUITouch.isActiveRect(rt)) {
				((AutoSpriteBase)regi_yes_spr).PlayAnim(isJP ? 44 : 60);
				SoundManager.PlaySE(SoundManager.eSELabel.SE_UI_windowclose);
				mUITouch.ResetState();
				messagewindowclose();
				return true;
			}
			((AutoSpriteBase)regi_yes_spr).PlayAnim(isJP ? 45 : 61);
		} else {
			((AutoSpriteBase)regi_yes_spr).PlayAnim(isJP ? 44 : 60);
		}
		return false;
	}

	// sequence: ability found (OK wait)
	private void S_SeqMain_14()
	{
		// Main_14 waits on the ability-found notice, then moves to Main_15.
		if (S_OkButtonChk()) {
			SeqSub_Chg(SeqID.Main_15);
		}
	}

	// sequence: ability found (closed, search again)
	private void S_SeqMain_15()
	{
		// ablOpenCnt is the counter that SH_ItemAbilityOpenCheck compares with ABLOPEN_ITEMMAX;
		// returning to Main_12 searches for the next ability.
		Sh_Work.ablOpenCnt++;
		castabltext.Text = "[#000000]" + Sh_Work.cast.ablNow + "/" + Sh_Work.cast.ablMax;
		SeqSub_Chg(SeqID.Main_12);
	}

	// sequence: ability of the tapped item (notice)
	private void S_SeqMain_20()
	{
		// Like every notice handler here, it sets mesID before calling messagewindowset.
		Sh_Work.mesID = (ushort)MESS_.GETABL_INFO2;
		SoundManager.PlaySE(SoundManager.eSELabel.SE_UI_windowopen);
		messagewindowset();
		SeqSub_Chg(SeqID.Main_21);
	}

	// sequence: ability of the tapped item (OK wait)
	private void S_SeqMain_21()
	{
		if (S_OkButtonChk()) {
			SeqSub_Chg(SeqID.Main_22);
		}
	}

	// sequence: ability of the tapped item (detail and list refresh)
	private void S_SeqMain_22()
	{
		// The list and detail are redrawn because SH_ItemAbilityOpenCheck2 changed the item's abl
		// flag and the clerk's counts.
		S_ItemInfoUpdate();
		S_ListDataUpdate(Sh_Work.scrID);
		castabltext.Text = "[#000000]" + Sh_Work.cast.ablNow + "/" + Sh_Work.cast.ablMax;
		SeqSub_Chg(SeqID.Main_23);
	}

	// sequence: ability of the tapped item (back to main)
	private void S_SeqMain_23()
	{
		// Clearing mesID and modeTrg returns the screen to its idle state in Main_00.
		Sh_Work.mesID = 0;
		Sh_Work.modeTrg = 0;
		SeqSub_Chg(SeqID.Main_00);
	}

	// sequence: clerk level up (notice)
	private void S_SeqMain_30()
	{
		// 新しく並ぶ品があればそれを、なければ見てくれるアビリティの数を知らせる
		Sh_Work.addItemID = Sh_Work.SH_GetLevelItem(Sh_Work.cast.lvNow);
		// The counts are redone for the new lvNow; the list is rebuilt only when a new item is
		// stocked at this level.
		Sh_Work.SH_AbilityCount();
		if (Sh_Work.addItemID != 9999) {
			Sh_Work.SH_MakeSaleLst();
			S_ListDataUpdate(Sh_Work.scrID);
		}
		castabltext.Text = "[#000000]" + Sh_Work.cast.ablNow + "/" + Sh_Work.cast.ablMax;
		Sh_Work.mesID = (ushort)MESS_.LVUP_INFO;
		SoundManager.PlaySE(SoundManager.eSELabel.SE_UI_windowopen);
		messagewindowset();
		SeqSub_Chg(SeqID.Main_31);
	}

	// sequence: clerk level up (OK wait)
	private void S_SeqMain_31()
	{
		if (S_OkButtonChk()) {
			Sh_Work.mesID = 0;
			Sh_Work.modeTrg = 0;
			SeqSub_Chg(SeqID.Main_00);
		}
	}

	// sequence: exit (farewell)
	private void S_SeqMain_40()
	{
		// Shows the farewell line, plays the exit voice and starts the wait before the fade.
		S_MessageTsk_Entry(Sh_Work.cast.id, Sh_Work.cast.fsgMesLv, SHOPMESS_.EXIT);
		Sh_Work.SH_SetShopCastVoice(Sh_Work.cast.voiceType, SHOPVOICE_EXIT);
		// S_SeqMain_41 subtracts 60 * deltaTime per frame, so the wait is measured in 60ths of a
		// second at any frame rate; a value of 30 lasts half a second.
		Sh_Work.wait = SHOPCAST_OUT_WAIT;
		SeqSub_Chg(SeqID.Main_41);
	}

	// sequence: exit (leave)
	private void S_SeqMain_41()
	{
		if (Sh_Work.wait > 0) {
			Sh_Work.wait -= 60.0f * Time.deltaTime;
			return;
		}
		// mExitFlg is set before the fade starts.
		mExitFlg = true;
		SeqSub_Chg(SeqID.FadeOut);
	}

	// sequence: dropped on the register
	private void S_SeqMain_50()
	{
		// There are three outcomes: a short exchange shows the cannot-get notice, the cart flag
		// buys at once, and otherwise the yes/no window opens.
		MenuShopItem item = Sh_Work.pst[Sh_Work.lastPosID];
		if (item.quest && !Sh_Work.SH_QuestNeedChk(item)) {
			// 交換に要るアイテムが足りない
			Sh_Work.mesID = (ushort)MESS_.ITEM_NOGTET;
			SoundManager.PlaySE(SoundManager.eSELabel.SE_UI_windowopen);
			messagewindowset();
			SeqSub_Chg(SeqID.Main_60);
		} else if ((Sh_Work.flg & FLG_CARTIN_AUTO) != 0) {
			// カート: 確認なしで買う
			Sh_Work.SH_SaleItemGet(item);
			// Same two buy steps as S_SeqMain_52: grant the item, then S_SaleItemBuy.
			S_SaleItemBuy();
		} else {
			SoundManager.PlaySE(SoundManager.eSELabel.SE_UI_windowopen);
			buywindowset();
			SeqSub_Chg(SeqID.Main_51);
		}
	}

	// sequence: buy window (yes / no)
	private void S_SeqMain_51()
	{
		// Yes is on the right and no is on the left; each plays its pressed animation (base + 1)
		// while its rect is held.
		Rect yes = calctouchoffset(new Rect(510, 404, WINBTN_W, WINBTN_H));
		Rect no = calctouchoffset(new Rect(190, 404, WINBTN_W, WINBTN_H));
		((AutoSpriteBase)regi_yes_spr).PlayAnim((isJP ? 44 : 60) + ((mUITouch.isClickRect(yes) && mUITouch.isActiveRect(yes)) ? 1 : 0));
		((AutoSpriteBase)regi_no_spr).PlayAnim((isJP ? 42 : 58) + ((mUITouch.isClickRect(no) && mUITouch.isActiveRect(no)) ? 1 : 0));
		// Releasing on yes closes the window and buys in Main_52; releasing on no closes it and
		// returns to Main_00 without buying.
		if (mUITouch.isClickRect(yes) && !mUITouch.isActiveRect(yes)) {
			SoundManager.PlaySE(SoundManager.eSELabel.Menu_Msystem_execute);
			mUITouch.ResetState();
			buywindowclose();
			SeqSub_Chg(SeqID.Main_52);
		} else if (mUITouch.isClickRect(no) && !mUITouch.isActiveRect(no)) {
			SoundManager.PlaySE(SoundManager.eSELabel.Menu_Msystem_return);
			mUITouch.ResetState();
			buywindowclose();
			Sh_Work.modeTrg = 0;
			SeqSub_Chg(SeqID.Main_00);
		}
	}

	// sequence: buy
	private void S_SeqMain_52()
	{
		// Reached only from the yes button, with lastPosID still pointing at the dropped item.
		Sh_Work.SH_SaleItemGet(Sh_Work.pst[Sh_Work.lastPosID]);
		S_SaleItemBuy();
	}

	// sequence: cannot get (OK wait)
	private void S_SeqMain_60()
	{
		if (S_OkButtonChk()) {
			SeqSub_Chg(SeqID.Main_61);
		}
	}

	// sequence: cannot get (back to main)
	private void S_SeqMain_61()
	{
		// Clears the notice and the mode target, then returns to Main_00.
		Sh_Work.mesID = 0;
		Sh_Work.modeTrg = 0;
		SeqSub_Chg(SeqID.Main_00);
	}

	// sequence: fade out (the scene changes at the end of the fade)
	private void S_SeqFadeOut()
	{
	}
}
