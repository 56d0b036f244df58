/*
 * Runs a chapter-select screen in Unity: a scrollable list of 22 chapter plates with star marks, a
 * detail panel for the selected chapter, and modal report and help windows. Static tables describe
 * field-noise spawns and each chapter's four unlock conditions, and MSWORK turns the player's
 * progress into per-chapter star bitmasks and report flags. Start computes screen scaling, builds
 * every sprite, calls S_Init to load progress and starts a fade-in whose callback enables input.
 * Update then sends touches either to the list and buttons or to whichever window is open, and
 * redraws the list, overlay and cursor every frame. Picking a chapter or pressing back sets
 * mExitFlg, which fades out and leaves the scene in FadeOutDelegate.
 */
using System;
using UnityEngine;

// チャプター選択画面用のレイアウト
public class UIChapterLayout : MonoBehaviour
{
	// スプライトのオフセット値
	private const float enofsy = 2;		// 英語の場合
	private const float jpofsy = 0;		// 日本語の場合
	
	/// <summary>
	/// Help pages run from 0 to 3; helpwindowfunc and HelpWindowUpdate treat page 3 as the last
	/// page, which matches this count.
	/// </summary>
	public const int HELP_PAGE_MAX = 4;
	
	// レイアウトの奥行情報
	private const float base_distance		= 20.0f;
	/// <summary>
	/// Depth layers step down one unit each, from base 20 through 19, 18, 17, 16 and 15 to floating
	/// at 14; the report and help windows use values just below 14, and the dark overlay sits at
	/// 13.99 between the two groups.
	/// </summary>
	private const float maskeditem_distance	= base_distance - 1;
	private const float frame_distance		= maskeditem_distance - 1;
	private const float item_distance		= frame_distance - 1;
	private const float mainframe_distance	= item_distance - 1;
	private const float onframe_distance	= mainframe_distance - 1;
	private const float floating_distance	= onframe_distance - 1;
	
	// 章 
	public const int SCENA_SECRET = 21;
	/// <summary>
	/// Number of chapter rows: it sizes plate_spr, sceData and reportPageNum and is the first
	/// dimension of sceEvtData, so all of these must stay the same length.
	/// </summary>
	public const int SCENA_MAX = 22;
	/// <summary>
	/// Conditions per chapter: the second dimension of sceEvtData, the IsClear slots read per
	/// chapter, and the star bits 0 to 3 of ScenaData.nowStar.
	/// </summary>
	public const int LOCK_MAX = 4;
	
	/// <summary>
	/// Same value as the id stored in every PIG entry of sceEvtData; MS_ChapterLockUpdate ignores
	/// that id and tests the row's own chapter instead.
	/// </summary>
	public const ushort LOCK_PIG = 65535;
	
	// 再読み込みが必要なフラグ
	public const ushort FLG_UPTEXT_UPDATE = (1 << 0);
	/// <summary>
	/// Bit 12, value 4096; the flags are single bits so they can be ORed into one ushort.
	/// </summary>
	public const ushort FLG_SEQ_END = (1 << 12);
	
	/// <summary>
	/// Bit values stored in FIX_NOISE_OF_FLAG_KIND.flag; Global_GetPigLive skips the BOSS bit
	/// outright, and skips the CLEAR bit unless the item check passes.
	/// </summary>
	public const ushort SET_FIX_NOISE_OF_FLAG_CLEAR = (1 << 0);
	/// <summary>
	/// Every flagged entry in fixNoiseOfFlagKind holds 2 or 3, so each one carries this bit and
	/// Global_GetPigLive drops it before the CLEAR test is ever reached.
	/// </summary>
	public const ushort SET_FIX_NOISE_OF_FLAG_BOSS = (1 << 1);
	
	// リストの1行の高さと先頭位置
	private const int ybaundary = 104;
	/// <summary>
	/// Row pitch 104 and first-row y 98 in the 960x640 layout space: row i is drawn at 98 + 104*i -
	/// mItemListTop, and the full list is 22*104 = 2288 units tall.
	/// </summary>
	private const int ytop = 98;
	
	// フィールドNOISEの出現条件 
	public class FIX_NOISE_OF_FLAG_KIND
	{
		/// <summary>
		/// One field-noise spawn: an inclusive chapter range, a position, a map and a party number,
		/// plus an optional flag word; the position of the entry in fixNoiseOfFlagKind is also its
		/// defeat-flag bit number.
		/// </summary>
		public FIX_NOISE_OF_FLAG_KIND(short istart, short iend, short ix, short iy, short imap, ushort iparty, ushort iflag)
		{
			startChapter	= istart;
			endChapter		= iend;
			x	= ix;
			y	= iy;
			map = imap;
			party = iparty;
			flag = iflag;
		}
		/// <summary>
		/// Short form for ordinary spawns: flag is 0, so Global_GetPigLive counts the entry
		/// whenever its chapter matches and its defeat bit is clear.
		/// </summary>
		public FIX_NOISE_OF_FLAG_KIND(short istart, short iend, short ix, short iy, short imap, ushort iparty)
		{
			startChapter	= istart;
			endChapter		= iend;
			x	= ix;
			y	= iy;
			map = imap;
			party = iparty;
			flag = 0;
		}
		public short startChapter {
			get;
			set;
		}
		public short endChapter {
			get;
			set;
		}
		public short x {
			get;
			set;
		}
		public short y {
			get;
			set;
		}
		public short map {
			get;
			set;
		}
		public ushort party {
			get;
			set;
		}
		public ushort flag {
			get;
			set;
		}
	}
	
	/// <summary>
	/// Order matters: Seq_Fld_GetPigFlg(i) reads the defeat bit for entry i, so indices 0 to 31 map
	/// to PigFlg[0], 32 to 63 to PigFlg[1], and 64 onward to BossFlg[0]; inserting or reordering
	/// entries moves every later entry onto a different bit.
	/// </summary>
	public static readonly FIX_NOISE_OF_FLAG_KIND [] fixNoiseOfFlagKind = new FIX_NOISE_OF_FLAG_KIND[] {
		new FIX_NOISE_OF_FLAG_KIND(15,15,964,243,18,157),
		new FIX_NOISE_OF_FLAG_KIND(21,21,349,218,22,158),
		new FIX_NOISE_OF_FLAG_KIND(3 ,3 ,316,200, 0,159),
		new FIX_NOISE_OF_FLAG_KIND(19,19,204,195,17,160),
		new FIX_NOISE_OF_FLAG_KIND(21,21,349,218,23,161),
		new FIX_NOISE_OF_FLAG_KIND(12,12,245,151, 2,162),
		new FIX_NOISE_OF_FLAG_KIND(15,15,280,124, 3,163),
		new FIX_NOISE_OF_FLAG_KIND(21,21,349,218,25,164),
		new FIX_NOISE_OF_FLAG_KIND(5 ,5 ,405, 81,11,165),
		new FIX_NOISE_OF_FLAG_KIND(13,13,730,266,20,166),
		new FIX_NOISE_OF_FLAG_KIND(11,11, 50,600,16,167),
		new FIX_NOISE_OF_FLAG_KIND(18,18,173,135,12,168),
		new FIX_NOISE_OF_FLAG_KIND(18,18,243,237,16,169),
		new FIX_NOISE_OF_FLAG_KIND(21,21,349,218,33,170),
		new FIX_NOISE_OF_FLAG_KIND(21,21,732,176,15,171),
		new FIX_NOISE_OF_FLAG_KIND(21,21,349,218,24,172),
		new FIX_NOISE_OF_FLAG_KIND(21,21,349,218,27,173),
		new FIX_NOISE_OF_FLAG_KIND(21,21,349,218,30,174),
		new FIX_NOISE_OF_FLAG_KIND(8 ,8 ,428,468, 8,175),
		new FIX_NOISE_OF_FLAG_KIND(8 ,8 , 24,125, 5,176),
		new FIX_NOISE_OF_FLAG_KIND(12,12, 59,184, 7,177),
		new FIX_NOISE_OF_FLAG_KIND(18,18,252,152, 4,178),
		new FIX_NOISE_OF_FLAG_KIND( 8, 8,620, 72, 6,179),
		new FIX_NOISE_OF_FLAG_KIND(21,21,349,218,26,180),
		new FIX_NOISE_OF_FLAG_KIND(11,11,229,131,15,181),
		new FIX_NOISE_OF_FLAG_KIND(19,19,271,264, 9,182),
		new FIX_NOISE_OF_FLAG_KIND(21,21,349,218,28,183),
		new FIX_NOISE_OF_FLAG_KIND(21,21,349,218,29,184),
		new FIX_NOISE_OF_FLAG_KIND(10,10,555,235, 8,185),
		new FIX_NOISE_OF_FLAG_KIND(16,16, 40, 90, 1,186),
		new FIX_NOISE_OF_FLAG_KIND(21,21,349,218,31,187),
		new FIX_NOISE_OF_FLAG_KIND(16,16,524, 80, 1,188),
		new FIX_NOISE_OF_FLAG_KIND(21,21,349,218,32,189),
		new FIX_NOISE_OF_FLAG_KIND(21,21,100,200,34,190),
		new FIX_NOISE_OF_FLAG_KIND(21,21,600,200,34,191),
		new FIX_NOISE_OF_FLAG_KIND( 1, 1,590,437,16,192),
		new FIX_NOISE_OF_FLAG_KIND( 1, 1,356, 30, 3,193),
		new FIX_NOISE_OF_FLAG_KIND( 2, 2, 44,330,18,194),
		new FIX_NOISE_OF_FLAG_KIND( 2, 2, 86,340,20,195),
		new FIX_NOISE_OF_FLAG_KIND( 3, 3, 30,150, 1,196),
		new FIX_NOISE_OF_FLAG_KIND( 4, 5,192,145, 8,197),
		new FIX_NOISE_OF_FLAG_KIND( 4, 6,509,172, 4,198),
		new FIX_NOISE_OF_FLAG_KIND( 6, 6,316,157,12,199),
		new FIX_NOISE_OF_FLAG_KIND( 9,10,416,120,14,200),
		new FIX_NOISE_OF_FLAG_KIND( 9,10,266,163, 5,201),
		new FIX_NOISE_OF_FLAG_KIND(13,13,333,177,19,202),
		new FIX_NOISE_OF_FLAG_KIND(14,14,320,223,16,203),
		new FIX_NOISE_OF_FLAG_KIND(14,15, 52,220,17,204),
		new FIX_NOISE_OF_FLAG_KIND(18,20,179,172,10,205),
		new FIX_NOISE_OF_FLAG_KIND(20,20, 23,199,13,206),
		new FIX_NOISE_OF_FLAG_KIND(9 , 9 ,248,116,13, 73, 2),
		new FIX_NOISE_OF_FLAG_KIND(12,12,287,329, 4, 36, 2),
		new FIX_NOISE_OF_FLAG_KIND(15,15,315,305, 0, 48, 2),
		new FIX_NOISE_OF_FLAG_KIND(18,18,272,208,18, 49, 2),
		new FIX_NOISE_OF_FLAG_KIND( 2 , 2 , 10,300,21,  7, 3),
		new FIX_NOISE_OF_FLAG_KIND( 3 , 3 ,204, 68, 1, 26, 3),
		new FIX_NOISE_OF_FLAG_KIND( 3 , 3 ,316,230, 0, 27, 3),
		new FIX_NOISE_OF_FLAG_KIND( 4 , 4 , 70,466, 8,  9, 3),
		new FIX_NOISE_OF_FLAG_KIND( 6 , 6 ,311,145,17, 19, 3),
		new FIX_NOISE_OF_FLAG_KIND( 8 , 8 ,142,232, 5, 33, 3),
		new FIX_NOISE_OF_FLAG_KIND(11,11,514,406, 9, 31, 3),
		new FIX_NOISE_OF_FLAG_KIND(13,13,377,356,20, 15, 3),
		new FIX_NOISE_OF_FLAG_KIND(14,14,215,225,16, 29, 3),
		new FIX_NOISE_OF_FLAG_KIND(14,14,252,225,16, 28, 3),
		new FIX_NOISE_OF_FLAG_KIND(16,16, 40, 40,21,  8, 3),
		new FIX_NOISE_OF_FLAG_KIND(19,19,280, 97, 3, 10, 3),
		new FIX_NOISE_OF_FLAG_KIND(20,20,655,205,36, 20, 3),
	};

	/// <summary>
	/// LOCK_, SCENA_STAR_ and SCENA_REPORT_ name small state values; ScenaData.report is set to 1
	/// (ENABLE) by MS_ChapterLockUpdate and tested against 0 and 1 elsewhere.
	/// </summary>
	public enum LOCK_ {
		OFF,
		ON,
	}
	public enum SCENA_STAR_ {
		GET,			// 取得済
		NOGET_S,
		NOGET_Y,
		NOGET_B,
	}
	public enum SCENA_REPORT_ {
		DISABLE,
		ENABLE,
	}
	
	// レポートが出現する場合に必須なクエストのID
	public class SceEvtData
	{
		/// <summary>
		/// One unlock condition. How id is read depends on type: ITEM is an item id checked with
		/// GetItemNum, ENEMY indexes NoizeTime.BestTime, REPORT is a chapter whose quests must all
		/// be cleared, and PIG ignores id.
		/// </summary>
		public SceEvtData(ushort iid, LOCKTYPE_ itype, ushort inum)
		{
			id		= iid;		type	= itype;	num		= inum;
		}
		public SceEvtData(ushort iid, LOCKTYPE_ itype)
		{
			id		= iid;		type	= itype;	num		= 0;
		}
		public ushort id {
			get;
			set;
		}
		public LOCKTYPE_ type {
			get;
			set;
		}
		public ushort num {
			get;
			set;
		}
	}
	/// <summary>
	/// NONE marks an empty slot and is skipped by both lock passes; the other four values pick the
	/// test used in MS_ChapterLockUpdate.
	/// </summary>
	public enum LOCKTYPE_ {
		NONE,
		ITEM,			// アイテム
		ENEMY,			// 敵ノイズ
		REPORT,			// レポート
		PIG,			// フィールドノイズ
	}
	
	/// <summary>
	/// Row i is chapter i and column j is quest slot j, which is also star bit j. In each row the
	/// number of non-NONE columns equals Global_GetChapterQuestMax(i), for example 1 for rows 0 and
	/// 7 and 3 for rows 1 and 17. Row 2 needs chapter 1's quests cleared, no live field noise in
	/// chapter 2, item 559 held and enemy 87 beaten.
	/// </summary>
	public static readonly SceEvtData [,] sceEvtData = new SceEvtData[,] {
		{ new SceEvtData( 562, LOCKTYPE_.ITEM ), new SceEvtData(   0, LOCKTYPE_.NONE ), new SceEvtData(   0, LOCKTYPE_.NONE ), new SceEvtData(   0, LOCKTYPE_.NONE ), },	// 0
		{ new SceEvtData(   0, LOCKTYPE_.REPORT ), new SceEvtData( 65535, LOCKTYPE_.PIG ), new SceEvtData( 554, LOCKTYPE_.ITEM ), new SceEvtData(   0, LOCKTYPE_.NONE ), },	// 1
		{ new SceEvtData(   1, LOCKTYPE_.REPORT ), new SceEvtData( 65535, LOCKTYPE_.PIG ), new SceEvtData( 559, LOCKTYPE_.ITEM ), new SceEvtData(  87, LOCKTYPE_.ENEMY ), },	// 2
		{ new SceEvtData( 65535, LOCKTYPE_.PIG ), new SceEvtData( 569, LOCKTYPE_.ITEM ), new SceEvtData(  86, LOCKTYPE_.ENEMY ), new SceEvtData(  79, LOCKTYPE_.ENEMY ), },	// 3
		{ new SceEvtData(   3, LOCKTYPE_.REPORT ), new SceEvtData( 65535, LOCKTYPE_.PIG ), new SceEvtData( 583, LOCKTYPE_.ITEM ), new SceEvtData(  89, LOCKTYPE_.ENEMY ), },	// 4
		{ new SceEvtData(   4, LOCKTYPE_.REPORT ), new SceEvtData(   2, LOCKTYPE_.REPORT ), new SceEvtData( 65535, LOCKTYPE_.PIG ), new SceEvtData( 580, LOCKTYPE_.ITEM ), },	// 5
		{ new SceEvtData(   5, LOCKTYPE_.REPORT ), new SceEvtData( 65535, LOCKTYPE_.PIG ), new SceEvtData( 564, LOCKTYPE_.ITEM ), new SceEvtData(  90, LOCKTYPE_.ENEMY ), },	// 6
		{ new SceEvtData( 567, LOCKTYPE_.ITEM ), new SceEvtData(   0, LOCKTYPE_.NONE ), new SceEvtData(   0, LOCKTYPE_.NONE ), new SceEvtData(   0, LOCKTYPE_.NONE ), },	// 7
		{ new SceEvtData(   7, LOCKTYPE_.REPORT ), new SceEvtData( 65535, LOCKTYPE_.PIG ), new SceEvtData( 574, LOCKTYPE_.ITEM ), new SceEvtData(  85, LOCKTYPE_.ENEMY ), },	// 8
		{ new SceEvtData(   8, LOCKTYPE_.REPORT ), new SceEvtData( 65535, LOCKTYPE_.PIG ), new SceEvtData( 566, LOCKTYPE_.ITEM ), new SceEvtData(  43, LOCKTYPE_.ENEMY ), },	// 9
		{ new SceEvtData(   9, LOCKTYPE_.REPORT ), new SceEvtData(   6, LOCKTYPE_.REPORT ), new SceEvtData( 65535, LOCKTYPE_.PIG ), new SceEvtData( 563, LOCKTYPE_.ITEM ), },	// 10
		{ new SceEvtData(  10, LOCKTYPE_.REPORT ), new SceEvtData( 65535, LOCKTYPE_.PIG ), new SceEvtData( 572, LOCKTYPE_.ITEM ), new SceEvtData(  83, LOCKTYPE_.ENEMY ), },	// 11
		{ new SceEvtData(  11, LOCKTYPE_.REPORT ), new SceEvtData( 65535, LOCKTYPE_.PIG ), new SceEvtData( 575, LOCKTYPE_.ITEM ), new SceEvtData(  21, LOCKTYPE_.ENEMY ), },	// 12
		{ new SceEvtData(  12, LOCKTYPE_.REPORT ), new SceEvtData( 65535, LOCKTYPE_.PIG ), new SceEvtData( 555, LOCKTYPE_.ITEM ), new SceEvtData(  91, LOCKTYPE_.ENEMY ), },	// 13
		{ new SceEvtData( 65535, LOCKTYPE_.PIG ), new SceEvtData( 556, LOCKTYPE_.ITEM ), new SceEvtData(  80, LOCKTYPE_.ENEMY ), new SceEvtData(  82, LOCKTYPE_.ENEMY ), },	// 14
		{ new SceEvtData(  14, LOCKTYPE_.REPORT ), new SceEvtData( 65535, LOCKTYPE_.PIG ), new SceEvtData( 581, LOCKTYPE_.ITEM ), new SceEvtData(  65, LOCKTYPE_.ENEMY ), },	// 15
		{ new SceEvtData(  15, LOCKTYPE_.REPORT ), new SceEvtData( 65535, LOCKTYPE_.PIG ), new SceEvtData( 570, LOCKTYPE_.ITEM ), new SceEvtData(  88, LOCKTYPE_.ENEMY ), },	// 16
		{ new SceEvtData(  16, LOCKTYPE_.REPORT ), new SceEvtData(  13, LOCKTYPE_.REPORT ), new SceEvtData( 553, LOCKTYPE_.ITEM ), new SceEvtData(   0, LOCKTYPE_.NONE ), },	// 17
		{ new SceEvtData(  17, LOCKTYPE_.REPORT ), new SceEvtData( 65535, LOCKTYPE_.PIG ), new SceEvtData( 558, LOCKTYPE_.ITEM ), new SceEvtData(  46, LOCKTYPE_.ENEMY ), },	// 18
		{ new SceEvtData(  18, LOCKTYPE_.REPORT ), new SceEvtData( 65535, LOCKTYPE_.PIG ), new SceEvtData( 582, LOCKTYPE_.ITEM ), new SceEvtData(  92, LOCKTYPE_.ENEMY ), },	// 19
		{ new SceEvtData(  19, LOCKTYPE_.REPORT ), new SceEvtData( 65535, LOCKTYPE_.PIG ), new SceEvtData( 576, LOCKTYPE_.ITEM ), new SceEvtData(  93, LOCKTYPE_.ENEMY ), },	// 20
		{ new SceEvtData(  20, LOCKTYPE_.REPORT ), new SceEvtData( 65535, LOCKTYPE_.PIG ), new SceEvtData( 557, LOCKTYPE_.ITEM ), new SceEvtData( 549, LOCKTYPE_.ITEM ), },	// 21
	};

	// フィールドノイズの撃破フラグを求める
	public static bool Seq_Fld_GetPigFlg(int iflg)
	{
		// Splits the flag number into a 32-bit word index and a bit: flag 40 gives index 1 and bit
		// 8, so the result is bit 8 of PigFlg[1].
		int index = iflg / 32;
		int bit = iflg % 32;
		uint flags = 0;
		
		// Word index 0 reads PigFlg[0], 1 reads PigFlg[1], 2 and 3 read BossFlg[0], and 4 or more
		// read BossFlg[1].
		if( index > 1 )
		{
			if( index > 3 )
			{
				flags = Global.GetFieldParam().BossFlg[1];
			}
			else
			{
				flags = Global.GetFieldParam().BossFlg[0];
			}
		}
		else if( index > 0 )
		{
			flags = Global.GetFieldParam().PigFlg[1];
		}
		else
		{
			flags = Global.GetFieldParam().PigFlg[0];
		}
		
		// bit is 0 to 31 here for any non-negative flag number, so the unsigned shift stays inside
		// the 32-bit word.
		return (flags & (1u << bit)) != 0;
	}
	
	// 章に残っているフィールドノイズの数を求める
	public static short Global_GetPigLive(short ichapter)
	{
		// Counts spawns still alive in the chapter; MS_IsClearPig treats a result of 0 as cleared,
		// so a chapter with no matching entries counts as cleared.
		short count = 0;
		
		for( int i = 0; i < fixNoiseOfFlagKind.Length; i++ )
		{
			// Entries carrying the boss bit never count toward the chapter's live total.
			if( (fixNoiseOfFlagKind[i].flag & SET_FIX_NOISE_OF_FLAG_BOSS) != 0 ) continue;
			// Entries carrying only the clear bit count only when
			// ParameterUtility.CheckItemHave(712, 1, 0) returns true.
			if( (fixNoiseOfFlagKind[i].flag & SET_FIX_NOISE_OF_FLAG_CLEAR) != 0 && !ParameterUtility.CheckItemHave(712, 1, 0) ) continue;
			
			// The range is inclusive, and i doubles as the defeat-flag number: for chapter 21,
			// entry 1 (range 21..21) counts while its bit in PigFlg[0] is 0.
			if( fixNoiseOfFlagKind[i].startChapter <= ichapter && ichapter <= fixNoiseOfFlagKind[i].endChapter && !Seq_Fld_GetPigFlg(i) )
			{
				count++;
			}
		}
		
		return count;
	}
	
	// 章ごとのクエスト数
	public static ushort Global_GetChapterQuestMax(ushort ichapter)
	{
		// Stars a chapter can earn. The array is rebuilt on each call, and a chapter of 22 or more
		// throws IndexOutOfRangeException. The values sum to 80, which is the size of star_spr, so
		// every earnable star has a sprite slot.
		ushort[] questMax = new ushort[] { 1, 3, 4, 4, 4, 4, 4, 1, 4, 4, 4, 4, 4, 4, 4, 4, 4, 3, 4, 4, 4, 4 };
		return questMax[ichapter];
	}

	/// <summary>
	/// Per-chapter list record. nowStar is a bitmask of cleared quest slots, maxStar is the slot
	/// count from Global_GetChapterQuestMax, report becomes 1 when every slot is cleared, and chr
	/// is the group number set in MS_LoadGlobalData.
	/// </summary>
	public class ScenaData
	{
		public ScenaData()
		{
		}
		public ushort id {
			get;
			set;
		}
		public ushort chr {
			get;
			set;
		}
		public ushort score {
			get;
			set;
		}
		/// <summary>
		/// Bit j is set when ChapterQuest.Flags[chapter].IsClear[j] is true; bits are only ORed in,
		/// so MS_LoadGlobalData zeroes this before each rebuild.
		/// </summary>
		public ushort nowStar {
			get;
			set;
		}
		public ushort maxStar {
			get;
			set;
		}
		public ushort report {
			get;
			set;
		}
	}

	/// <summary>
	/// Screen work data: chapter records, cursor, exit mode and report-window paging. param is
	/// captured once when the instance is built, which happens when the component is created.
	/// </summary>
	public class MSWORK
	{
		PlayerParam param = PlayerParam.GetPlayerParam;
		public MSWORK()
		{
			// Allocates all 22 records up front so MS_LoadGlobalData and the drawing code can
			// index any chapter without null checks.
			sceData = new ScenaData[SCENA_MAX];
			for(int i=0; i<SCENA_MAX; ++i)
			{
				sceData[i] = new ScenaData();
			}
			icon = new ushort[2] { 0, 0 };
			helpBtn = new ushort[3];
		}
		// リストデータ
		public ScenaData [] sceData{
			get;
			set;
		}
		// フラグ
		public ushort flg {
			// None of the bits defined as FLG_ constants are set in the code here; S_Init zeroes
			// this word.
			get;
			set;
		}
		// アイコンデータ
		public ushort [] icon {
			get;
			set;
		}
		// アイコンカウンタ
		public ushort iconCnt {
			get;
			set;
		}
		// 終了モード(0=戻る,1=決定)
		public ushort exit_mode {
			// Compared against EXIT_ in FadeOutDelegate: 0 (MENUTOP) loads the top menu scene and
			// 1 (FLD) enters the field.
			get;
			set;
		}
		// リストカーソルポジション
		public ushort curPos {
			// Index of the selected chapter, 0 to 21; it is set from the player's current
			// ChapterID on load and changed by tapping a list row.
			get;
			set;
		}
		// 操作の説明データ
		public ushort [] helpBtn {
			get;
			set;
		}
		// 操作の説明ページデータ
		public ushort helpPage {
			// Paging for the report window only: helpPage is the current page from 0 and
			// helpPageMax is copied from reportPageNum when the window opens; the help window
			// keeps its own page in the outer helpPage field.
			get;
			set;
		}
		// 操作の説明ページデータMAX
		public ushort helpPageMax {
			get;
			set;
		}
		// 再起動必要フラグ
		public ushort textU {
			get;
			set;
		}

		// フィールドノイズをクリアしたかどうか求める
		public bool MS_IsClearPig(ushort iid)
		{
			// A chapter is cleared when its live count is exactly 0.
			if( Global_GetPigLive( (short)iid ) == 0 ) return true;
			
			return false;
		}

		/// <summary>
		/// MS_IsGetReport is true only when every quest slot of chapter iid is cleared, for example
		/// chapter 1 needs IsClear[0], [1] and [2].
		/// </summary>
		public bool MS_IsGetReport( ushort iid )
		{
			// Only the first cnt slots are checked, so unused slots above a chapter's quest count
			// do not affect the result.
			ushort	cnt = Global_GetChapterQuestMax((ushort)iid);
			ushort	getf = 0;
			
			for( int i = 0; i < cnt; i++ )
			{
				if( param.ChapterQuest.Flags[(int)iid].IsClear[i] )
				{
					getf++;
				}
			}
			
			if( getf == cnt )
			{
				return true;
			}
			else
			{
				return false;
			}
		}

		/// <summary>
		/// MS_ChapterLockClearAll forces every condition. ITEM grants the item and ENEMY writes a
		/// best time of 1000, which changes the source data but not IsClear; a later
		/// MS_ChapterLockUpdate turns those into cleared flags. PIG sets IsClear directly, and
		/// REPORT sets it only if the referenced chapter is already complete at that moment.
		/// </summary>
		public void MS_ChapterLockClearAll() {
			for (int i = 0; i < SCENA_MAX; ++i) {
				for (int j = 0; j < LOCK_MAX; ++j) {
					ushort id = sceEvtData[i, j].id;
					LOCKTYPE_ type = sceEvtData[i, j].type;
					if (type == LOCKTYPE_.NONE) continue;
					if (type == LOCKTYPE_.ITEM) {
						ParameterUtility.ItemGet(id, ParameterUtility.eItemGetFlag.Default, false);
					}
					else if (type == LOCKTYPE_.ENEMY) {
						// Any positive best time passes the ENEMY test in MS_ChapterLockUpdate, so
						// 1000 is enough to mark the enemy as beaten.
						param.NoizeTime.BestTime[id] = 1000.0f;	// 倒したことにする
					}
					else if (type == LOCKTYPE_.REPORT) {
						if (MS_IsGetReport(id)) {
							param.ChapterQuest.Flags[i].IsClear[j] = true;
						}
					}
					else if (type == LOCKTYPE_.PIG) {
						param.ChapterQuest.Flags[i].IsClear[j] = true;
					}
					else {
						param.ChapterQuest.Flags[i].IsClear[j] = true;
					}
				}
			}
		}

		/// <summary>
		/// True when bits 0 to maxStar-1 of nowStar are all set: with maxStar 3, nowStar 7 (binary
		/// 111) passes and 5 (binary 101) does not.
		/// </summary>
		public bool MS_IsChapterReportOpen(ushort iid) {
			ushort getf = 0;
			ushort cnt = sceData[iid].maxStar;
			for (int i = 0; i < cnt; ++i) {
				if ((sceData[iid].nowStar & (1 << i)) != 0) ++getf;
			}
			
			if(getf == cnt) {
				return true;
			}
			
			return false;
		}
		
		/// <summary>
		/// Three passes, in order. First, each satisfied condition sets IsClear; flags are never
		/// cleared. Second, IsClear flags are ORed into nowStar. Third, report is set to 1 for
		/// every chapter whose stars are complete. Rows run from 0 upward and every REPORT id in
		/// sceEvtData names a lower chapter, so a row's REPORT test sees flags already updated in
		/// the same pass.
		/// </summary>
		public void MS_ChapterLockUpdate() {
			for (int i = 0; i < SCENA_MAX; ++i) {
				for (int j = 0; j < LOCK_MAX; ++j) {
					ushort id = sceEvtData[i, j].id;
					LOCKTYPE_ type = sceEvtData[i, j].type;
					if (type == LOCKTYPE_.NONE) continue;
					if (type == LOCKTYPE_.ITEM) {
						// The ITEM slot clears as soon as at least one of the item is held.
						if (ParameterUtility.GetItemNum(id) > 0) {
							param.ChapterQuest.Flags[i].IsClear[j] = true;
						}
					}
					else if (type == LOCKTYPE_.ENEMY) {
						// BestTime[id] above 0 means the enemy has been beaten at least once.
						if (param.NoizeTime.BestTime[id] > 0) {
							param.ChapterQuest.Flags[i].IsClear[j] = true;
						}
					}
					else if (type == LOCKTYPE_.REPORT) {
						if (MS_IsGetReport(id)) {
							param.ChapterQuest.Flags[i].IsClear[j] = true;
						}
					}
					else if (type == LOCKTYPE_.PIG) {
						// PIG tests this row's own chapter index i, not the stored id.
						if (MS_IsClearPig((ushort)i)) {
							param.ChapterQuest.Flags[i].IsClear[j] = true;
						}
					}
				}
			}
			
			// Copies every one of the four IsClear flags into the star bitmask, including slots
			// beyond maxStar.
			for (int i = 0; i < SCENA_MAX; ++i) {
				for (int j = 0; j < LOCK_MAX; ++j) {
					if (param.ChapterQuest.Flags[i].IsClear[j]) {
						sceData[i].nowStar |= (ushort)(1 << j);
					}
				}
			}
			
			// A chapter whose stars are all set gets report = 1, which shows the report icon in
			// detailupdate and enables the report tap in backbtnfunc.
			for (int i = 0; i < SCENA_MAX; ++i) {
				for (int j = 0; j < LOCK_MAX; ++j) {
					if (MS_IsChapterReportOpen((ushort)i)) 
					{
						sceData[i].report = 1;
					}
				}
			}
			
		}
		
		/// <summary>
		/// Resets every chapter record, selects the player's current chapter, then rebuilds stars
		/// and report flags. The reset must come first because MS_ChapterLockUpdate only ORs bits
		/// into nowStar.
		/// </summary>
		public void MS_LoadGlobalData() {
			for (int i = 0; i < SCENA_MAX; ++i) {
				sceData[i].id = 0;
				// Groups of seven: chapters 0 to 6 get 1, 7 to 13 get 2, 14 to 20 get 3, and
				// chapter 21 gets 4.
				sceData[i].chr = (ushort)(i / 7 + 1);
				sceData[i].nowStar = 0;
				sceData[i].maxStar = UIChapterLayout.Global_GetChapterQuestMax((ushort)i);
				sceData[i].report = 0;
			}
			
			// The cursor starts on the chapter the player is in, so that row is highlighted when
			// the list first draws.
			curPos = (ushort)param.ChapterID;
			MS_ChapterLockUpdate();
		}
		public void MS_SaveGlovalData() {
		}
	}

	/// <summary>
	/// Each ANIM_ number is passed to PlayAnim on sprites cloned from the UI_Chapter prefab, so
	/// each value must match that animation's index in the prefab; names ending in E are the
	/// non-Japanese variants chosen when isJP is false.
	/// </summary>
	private enum ANIMB_ : int	// ANIMATION_LIST:BaseF
	{
		BaseF = 0,
	}
	private enum ANIMB2_ : int	// ANIMATION_LIST:BaseB
	{
		BaseB = 0,
	}
	private enum ANIM_ : int	// ANIMATION_LIST:ComON
	{
		Shiki_D1 = 0,
		Shiki_D2 = 1,
		Shiki_D3 = 2,
		Shiki_D4 = 3,
		Shiki_D5 = 4,
		Shiki_D6 = 5,
		Shiki_D7 = 6,
		Joshua_D1 = 7,
		Joshua_D2 = 8,
		Joshua_D3 = 9,
		Joshua_D4 = 10,
		Joshua_D5 = 11,
		Joshua_D6 = 12,
		Joshua_D7 = 13,
		Beat_D1 = 14,
		Beat_D2 = 15,
		Beat_D3 = 16,
		Beat_D4 = 17,
		Beat_D5 = 18,
		Beat_D6 = 19,
		Beat_D7 = 20,
		Cover = 21,
		Report = 22,
		Secret = 23,
		Star = 24,
		Back_Off = 25,
		Back_On = 26,
		Help_Off = 27,
		Help_On = 28,
		BlackMask = 29,
		ScrBar0 = 30,
		ScrBar1 = 31,
		ScrBar2 = 32,
		ComCursor00 = 33,
		ComCursor01 = 34,
		ComCursor02 = 35,
		ComCursor03 = 36,
		/// <summary>
		/// Values 37 onward are the E variants, matched in order with plateAnimNoE in Start and
		/// with the help-button animations in backbtnfunc.
		/// </summary>
		Help_OffE = 37,
		Help_OnE = 38,
		Beat_D1E = 39,
		Beat_D2E = 40,
		Beat_D3E = 41,
		Beat_D4E = 42,
		Beat_D5E = 43,
		Beat_D6E = 44,
		Beat_D7E = 45,
		Joshua_D1E = 46,
		Joshua_D2E = 47,
		Joshua_D3E = 48,
		Joshua_D4E = 49,
		Joshua_D5E = 50,
		Joshua_D6E = 51,
		Joshua_D7E = 52,
		SecretE = 53,
		Shiki_D1E = 54,
		Shiki_D2E = 55,
		Shiki_D3E = 56,
		Shiki_D4E = 57,
		Shiki_D5E = 58,
		Shiki_D6E = 59,
		Shiki_D7E = 60,
	}
	public enum TEXT_ : int	// ANIMATION_LIST:TEXT
	{
		MAIN = 0,
		HELP,
		REPORT,
	}
	/// <summary>
	/// REPOBJ_ indexes repwin_spr and the rhwin* tables; MAX (4) is both the loop bound and the
	/// array size.
	/// </summary>
	private enum REPOBJ_ : int
	{
		WINDOW = 0,
		CLOSEBTN,
		LEFTBTN,
		RIGHTBTN,
		MAX,
	}
	private enum REPTEXT_ : int
	{
		TITLE = 0,
		PAGE,
		COMMENT,
		MAX,
	}
	/// <summary>
	/// HELPOBJ_ indexes helpwin_spr and the hwinx, hwiny, hwina and hwind tables; MAX is 11, the
	/// size of helpwin_spr.
	/// </summary>
	private enum HELPOBJ_ : int
	{
		WINDOW = 0,
		CLOSEBTN,
		LEFTBTN,
		RIGHTBTN,
		PAGEBTN2,
		PAGEBTN3,
		PAGEBTN4,
		FRAMETOP,
		FRAMEMID,
		FRAMEBTM,
		TOPBTN,
		MAX,
	}
	/// <summary>
	/// HELPTEXT_ indexes helpwintext; BTN2TITLE to BTN4TITLE are the labels for the three jump
	/// buttons on help page 0.
	/// </summary>
	private enum HELPTEXT_ : int
	{
		TITLE = 0,
		PAGE,
		COMMNENT,
		BTN2TITLE,
		BTN3TITLE,
		BTN4TITLE,
		MAX,
	}
	/// <summary>
	/// Animation numbers inside the UI_MingleHelp prefab. The hwina and rhwina tables hold these
	/// values, for example 12 HelpCloseOff for the close button, 1 HelpLeftLck, 5 HelpRightOff, 10
	/// HelpPlateOff for jump buttons and 16, 15, 14 for the frame pieces.
	/// </summary>
	private enum ANIMHLP_ : int	// ANIMATION_LIST:Help
	{
		HelpBase	= 0,
		HelpLeftLck	= 1,
		HelpLeftOff	= 2,
		HelpLeftOn	= 3,
		HelpRightLck	= 4,
		HelpRightOff	= 5,
		HelpRightOn	= 6,
		HelpTopLck	= 7,
		HelpTopOff	= 8,
		HelpTopOn	= 9,
		HelpPlateOff	= 10,
		HelpPlateOn		= 11,
		HelpCloseOff	= 12,
		HelpCloseOn		= 13,
		HelpWinBtm		= 14,
		HelpWinMid		= 15,
		HelpWinTop		= 16,
		HelpTopLckE		= 17,
		HelpTopOffE		= 18,
		HelpTopOnE		= 19,
	}
	/// <summary>
	/// Values stored in MSWORK.exit_mode and branched on in FadeOutDelegate.
	/// </summary>
	public enum EXIT_ : int
	{
		MENUTOP = 0,
		FLD,
	}

	/// <summary>
	/// mMainFlg becomes true in FadeinDelegate and false when an exit starts; Update reads input
	/// only while it is set.
	/// </summary>
	private bool mMainFlg = false;
	/// <summary>
	/// A one-frame trigger: set by a back tap or a chapter confirm, consumed in Update, which
	/// starts the fade-out and clears it.
	/// </summary>
	private bool mExitFlg = false;
	/// <summary>
	/// At most one window is open at a time, because the open paths run only from backbtnfunc,
	/// which Update calls only while both window flags are false.
	/// </summary>
	private bool mIsHelpWinOpen = false;
	private bool mIsRepWinOpen = false;
	/// <summary>
	/// Overlay fade progress: 0 when idle, and otherwise 1 up to 8, advanced at 60 per second by
	/// helpwindowdraw.
	/// </summary>
	private float helpwindowanimcount = 0;
	/// <summary>
	/// True while the overlay fades; Update skips all input handling until helpwindowdraw clears
	/// it.
	/// </summary>
	private bool mOnAnimation = false;
	/// <summary>
	/// Set once in Start from the language setting; it picks the E animation and text variants.
	/// </summary>
	private bool isJP;
	/// <summary>
	/// Extra downward y offset for every text line: 0 for Japanese, 2 for other languages.
	/// </summary>
	private static float langtextofsy;
	
	// UIの中での描画物
	private PackedSprite baseframe_spr;		// ベースのフレーム
	/// <summary>
	/// Sprites created in Start; their positions are rewritten every frame by platedraw or on
	/// events.
	/// </summary>
	private PackedSprite baseplate_spr;		// ベースの名前表示帯
	private PackedSprite backbtn_spr;		// 戻るボタン
	private PackedSprite helpbtn_spr;		// ヘルプボタン
	private PackedSprite scrbar_spr;		// スクしバー
	private PackedSprite scrtop_spr;		// スクロールバートップ
	private PackedSprite scrbtm_spr;		// スクロールバーボトム
	private PackedSprite blackscreen_spr;	// ブラックスクリーン
	
	/// <summary>
	/// One plate per chapter, repositioned every frame from mItemListTop.
	/// </summary>
	private PackedSprite[] plate_spr = new PackedSprite[SCENA_MAX];	// 一覧にある各画像
	/// <summary>
	/// Holds one sprite per earned star, filled in Start in chapter-then-slot order; platedraw
	/// walks the same order, so the count and order are fixed when the screen opens.
	/// </summary>
	private PackedSprite[] star_spr = new PackedSprite[80];	// 展開済み星マーク
	/// <summary>
	/// Index 0 is the report icon, and indices 1 to 4 are the star or cover marks for quest slots 0
	/// to 3.
	/// </summary>
	private PackedSprite[] detailspr = new PackedSprite[5];	// 右側の詳細に使っている画像
	private float cursoranimcount = 0;		// カーソルのアニメーション用
	/// <summary>
	/// The four cursor corners: top-left, top-right, bottom-left and bottom-right, offset outward
	/// by cursoranim.
	/// </summary>
	private PackedSprite[] CursorSpr = new PackedSprite[4];	// カーソル
	
	private PackedSprite[] repwin_spr = new PackedSprite[4];	// リポートの表示に使う画像
	private PackedSprite[] helpwin_spr = new PackedSprite[11];	// ヘルプの表示に使う画像
	/// <summary>
	/// Index 0 is the chapter title, 1 to 3 are heading lines, and 4 to 7 are the four quest lines
	/// of the selected chapter.
	/// </summary>
	private SpriteText[] reptext = new SpriteText[8];	// リポートの詳細を表示するテキストを表す
	private SpriteText[] repwintext = new SpriteText[3];	// リポートウィンドウのテキスト
	private SpriteText[] helpwintext = new SpriteText[6];	// ヘルプウィンドウのテキスト
	
	/// <summary>
	/// Templates cloned by getInstantiate: basetext for Japanese and basetextE otherwise.
	/// </summary>
	public SpriteText basetext;
	public SpriteText basetextE;
	
	/// <summary>
	/// Current help window page, 0 to 3. It is not reset when the window opens, so reopening shows
	/// the page last viewed.
	/// </summary>
	private int helpPage;
	
	// リストのスクロール状態
	private float mItemListTop;
	/// <summary>
	/// mItemListTop is the list's scroll offset in layout units, at rest between 0 and 1768 (2288 -
	/// 520, leaving five 104-unit rows visible). mItemListTopBack is its value when a drag began.
	/// </summary>
	private float mItemListTopBack;
	/// <summary>
	/// The touch y where a drag anchor was taken; 0 means no anchor yet, and the next in-list touch
	/// takes one.
	/// </summary>
	private float mItemListDrugOfs;
	/// <summary>
	/// Snap direction: 1 moves toward larger offsets, -1 toward smaller, and 0 means settled or
	/// snapping to the nearest row.
	/// </summary>
	private int mScrollDir;
	/// <summary>
	/// True while the list is past an edge or bouncing back; flick and snap handling are skipped
	/// until it clears.
	/// </summary>
	private bool mItemslideover;
	/// <summary>
	/// Becomes true once the finger has moved more than 16 units from the anchor, turning a touch
	/// into a drag.
	/// </summary>
	private bool mItemListDrugF;
	private float mItemListYofs;
	
	// 画面サイズ補正
	private float mBasewidth;
	/// <summary>
	/// Scaling values set in Start: mBaseScaleW and mBaseScaleH map layout units to world units,
	/// and mYtouchscale is 1 or 1.125 and selects the touch-rect remap.
	/// </summary>
	private float mBaseheight;
	private float mBaseScaleW;
	private float mBaseScaleH;
	private float mItemBaseScaleW;
	private float mItemBaseScaleH;
	private float mBaseOffsetY;
	private float mYtouchscale;
	
	/// <summary>
	/// Number of star sprites created in Start.
	/// </summary>
	private int mUsedStar;
	/// <summary>
	/// The scroll bar alpha moves toward scrollbar_dest (0 or 1) by deltaTime / scrollbar_time each
	/// frame, so a full fade takes 0.2 seconds.
	/// </summary>
	private float scrollbar_alpha;
	private float scrollbar_dest;
	/// <summary>
	/// Last frame's mItemListTop; an unchanged value with no touch on the list lets the scroll bar
	/// fade out.
	/// </summary>
	private float itemlistbackpos;
	private float scrollbar_time = 0.2f;
	/// <summary>
	/// Cleared while a flick moves the list and set again on the other scroll paths.
	/// </summary>
	private bool flicksoundenable = true;
	
	/// <summary>
	/// Built as a field initializer, so MSWORK captures the player parameters when this component
	/// is created.
	/// </summary>
	private MSWORK Ms_Work = new MSWORK();		// データ格納用
	UITouchControl mUITouch = new UITouchControl();		// リスト上タッチ処理用
	
	/// <summary>
	/// Report page count per chapter, copied into Ms_Work.helpPageMax when the report opens. Report
	/// text is fetched at curPos*8 + page, so no chapter can have more than 8 pages.
	/// </summary>
	private ushort[] reportPageNum = new ushort[UIChapterLayout.SCENA_MAX] {
		6,
		4,
		5,
		5,
		6,
		5,
		6,
		4,
		3,
		4,
		6,
		4,
		4,
		3,
		5,
		3,
		5,
		5,
		5,
		2,
		5,
		5,
	};
	
	/// <summary>
	/// Report window layout, indexed by REPOBJ_: x and y in layout units, starting animation, and a
	/// depth change added to 13.98. For example the close button sits at (760, 16) with animation
	/// 12 and depth 13.97.
	/// </summary>
	private int[] rhwinx = new int[] {
		96,
		760,
		108,
		720
	};

	private int[] rhwiny = new int[] {
		6,
		16,
		574,
		574
	};

	private int[] rhwina = new int[] {
		0,
		12,
		1,
		5
	};

	private float[] rhwind = new float[] {
		0.0f,
		-0.01f,
		-0.01f,
		-0.01f
	};

	/// <summary>
	/// Help window layout, indexed by HELPOBJ_. The three jump buttons sit at (112, 360), (482,
	/// 360) and (112, 460); their tap rects are 366x92 from those corners, and their labels are
	/// centred 183 units in.
	/// </summary>
	private int[] hwinx = new int[] {
		96,
		760,
		108,
		720,
		112,
		482,
		112,
		106,
		106,
		106,
		604
	};

	private int[] hwiny = new int[] {
		6,
		16,
		574,
		574,
		360,
		360,
		460,
		348,
		354,
		556,
		16
	};
	
	private int[] hwina = new int[] {
		0,
		12,
		1,
		5,
		10,
		10,
		10,
		16,
		15,
		14,
		7
	};
	
	/// <summary>
	/// Depth changes added to 13.97 for each help sprite, so the frame and buttons sit slightly in
	/// front of the window base.
	/// </summary>
	private float[] hwind = new float[] {
		0.0f,
		-0.01f,
		-0.01f,
		-0.01f,
		-0.03f,
		-0.03f,
		-0.03f,
		-0.03f,
		-0.02f,
		-0.02f,
		-0.02f,
		-0.01f
	};
	
	/// <summary>
	/// Page reached by each of the three jump buttons on help page 0; the same values pick their
	/// label messages at 93 + page.
	/// </summary>
	private int[] jumppage = new int[] {
		1,
		2,
		3
	};

	/// <summary>
	/// Replaced in Start: 42.5 on wide screens, and 33.75 or 38 for non-Japanese text.
	/// </summary>
	private float textsize = 48f;			// テキストサイズ（Pretty定義）

	/// <summary>
	/// Resets screen state and loads progress; Start relies on this running before detailupdate and
	/// star creation, which read nowStar and report.
	/// </summary>
	public void S_Init()
	{
		Ms_Work.flg = 0;
		Ms_Work.iconCnt = 0;
		Ms_Work.exit_mode = 0;
		Ms_Work.helpPage = 0;
		Ms_Work.helpPageMax = 0;
		Ms_Work.textU = 0;
		
		// Fills sceData and curPos from saved progress.
		Ms_Work.MS_LoadGlobalData();
	}
	
	/// <summary>
	/// Rebuilds the right-hand detail panel for curPos: title, heading lines, up to four quest
	/// lines, the report icon and the star or cover marks.
	/// </summary>
	private void detailupdate()
	{
		// Chapters 0 to 20 get a title of group message plus number; chapter 21 gets message 84
		// alone.
		if( Ms_Work.curPos <= 20 )
		{
			if( Ms_Work.curPos <= 6 )
			{
				// The number is curPos % 7 + 1 within each group of seven: curPos 9 uses group
				// message 2 and number 3.
				reptext[0].Text = "[#FFFFF3]" + UITextControl.Sprintf(MENU_SYSTEM_.GetMessage(83),
					new object[]
					{
						MENU_SYSTEM_.GetMessage(1),
						(uint)(Ms_Work.curPos % 7 + 1)
					});
			}
			else if( Ms_Work.curPos <= 13 )
			{
				reptext[0].Text = "[#FFFFF3]" + UITextControl.Sprintf(MENU_SYSTEM_.GetMessage(83),
					new object[]
					{
						MENU_SYSTEM_.GetMessage(2),
						(uint)(Ms_Work.curPos % 7 + 1)
					});
			}
			else if( Ms_Work.curPos <= 20 )
			{
				reptext[0].Text = "[#FFFFF3]" + UITextControl.Sprintf(MENU_SYSTEM_.GetMessage(83),
					new object[]
					{
						MENU_SYSTEM_.GetMessage(3),
						(uint)(Ms_Work.curPos % 7 + 1)
					});
			}
		}
		else
		{
			reptext[0].Text = "[#FFFFF3]" + MENU_SYSTEM_.GetMessage(84);
		}
		// langtextofsy shifts the text down 2 units for non-Japanese text.
		reptext[0].transform.position = calcoffset(new Vector3(base_distance, 74+langtextofsy, onframe_distance));
		reptext[0].Hide (false);

		// Two heading messages per chapter at 88 + 2*curPos and the next index: chapter 3 uses 94
		// and 95.
		string msg = MENU_REPORTQUEST_.GetMessage(88 + Ms_Work.curPos * 2);
		
		// 各単語の最初に"[#1C1C1C]"を入れといて単語を色んなとこで使えるようにしたい
		if(msg.ToCharArray()[0] != '[') { 
			// Text that does not already start with a colour tag gets one, so every line renders
			// in a set colour.
			msg = "[#1C1C1C]" + msg;
		}
		reptext[1].Text = "[#1C1C1C]"+msg; 
		
		reptext[1].SetAnchor(SpriteText.Anchor_Pos.Upper_Center);
		reptext[1].SetAlignment(SpriteText.Alignment_Type.Center);
		reptext[1].transform.position = calcoffset(new Vector3(408, 74+langtextofsy, onframe_distance));
		reptext[1].Hide (false);
	
	
		msg = MENU_REPORTQUEST_.GetMessage(88 + Ms_Work.curPos * 2 +1);
		if(msg.ToCharArray()[0] != '[') {
			msg = "[#1C1C1C]" + msg;
		}
		reptext[2].Text = msg;
		reptext[2].transform.position = calcoffset(new Vector3(180, 120+langtextofsy, onframe_distance));
		reptext[2].Hide (false);
	
		// Message 132 is the same for every chapter.
		msg = MENU_REPORTQUEST_.GetMessage(132);
		if(msg.ToCharArray()[0] != '[') {
			msg = "[#FFFFF3]" + msg;
		}
		reptext[3].Text = msg;
		reptext[3].SetAnchor(SpriteText.Anchor_Pos.Upper_Center);
		reptext[3].SetAlignment(SpriteText.Alignment_Type.Center);
		reptext[3].transform.position = calcoffset(new Vector3(308, 270+langtextofsy, onframe_distance));
		reptext[3].Hide (false);
	
		// Four quest lines per chapter at curPos*4 + i: chapter 2 uses messages 8 to 11.
		for( int i=0; i<4; i++ )
		{
			msg = MENU_REPORTQUEST_.GetMessage(0 + Ms_Work.curPos * 4 + i);
			// An empty or null message hides that slot, which is how chapters with fewer than four
			// quests show fewer lines.
			if( msg != string.Empty && msg != null )
			{
				if(msg.ToCharArray()[0] != '[') {
					msg = "[#000000]" + msg;
				}
				reptext[4+i].Text = msg;
				
				// Counts newline characters by comparing lengths before and after removing them.
				int count = reptext[4+i].Text.Length - reptext[4+i].Text.Replace("\n",string.Empty).Length;
				// A single-line quest sits at 350 + 76*i - 8; a wrapped one starts 14 units higher
				// so both lines fit the slot, for example slot 2 at 494 or 480.
				if(count == 0) {
					reptext[4+i].transform.position = calcoffset(new Vector3(80, 350+76*i-8+langtextofsy, onframe_distance));
				}
				else {
					reptext[4+i].transform.position = calcoffset(new Vector3(80, 336+76*i-8+langtextofsy, onframe_distance));
				}
				
				reptext[4+i].Hide(false);
			}
			else
			{
				reptext[4+i].Hide(true);
			}
		}
		
		// 詳細画面のレポート部分を非表示にできるフラグ条件のまとめ
		if(Ms_Work.sceData [(int)Ms_Work.curPos].report == 0) {
			// The report icon appears only when report is non-zero, and backbtnfunc uses the same
			// (30, 122) area as its tap target.
			detailspr[0].Hide(true);
		}
		else {
			detailspr[0].PlayAnim((int)ANIM_.Report);
			detailspr[0].transform.position = calcoffset(new Vector3(30, 122, onframe_distance));
			detailspr[0].Hide(false);
		}
		
		// Slots below maxStar show a star if their bit is set and are hidden otherwise.
		for( int i=0; i<(int)Ms_Work.sceData[Ms_Work.curPos].maxStar; i++ )
		{
			if( (Ms_Work.sceData[Ms_Work.curPos].nowStar & (1 << i)) != 0 )
			{
				detailspr[1+i].PlayAnim((int)ANIM_.Star);
				detailspr[1+i].transform.position = calcoffset(new Vector3(24, 344+76*i, onframe_distance));
				detailspr[1+i].Hide(false);
			}
			else
			{
				detailspr[1+i].Hide(true);
			}

		}
		
		// Slots from maxStar to 3 get a cover: with maxStar 3 only slot 3 is covered.
		for( int i= (int)Ms_Work.sceData[Ms_Work.curPos].maxStar; i < 4; i++)
		{
			detailspr[1+i].PlayAnim((int)ANIM_.Cover);
			detailspr[1+i].transform.position = calcoffset(new Vector3(floating_distance, 324+76*i, onframe_distance));
			detailspr[1+i].Hide(false);
		}
	}

	/// <summary>
	/// Runs the list's touch handling each frame. It handles flick up, flick down, snapping to a
	/// row boundary, and the settled state, then live dragging, tap selection and scroll-bar
	/// visibility. It changes only mItemListTop and its helper fields; platedraw turns them into
	/// positions.
	/// </summary>
	public void platefunc()
	{
		// 22 rows * 104 = 2288; lasttabh - 520 = 1768 is the largest resting offset.
		float lasttabh = SCENA_MAX * ybaundary;
		
		// Flicks are ignored while overscrolled so the bounce-back can finish.
		if( mUITouch.isFlickUp() && !mItemslideover )
		{
			// Only flicks that start and stay on the right half (x ≥ 480), where the list is,
			// scroll it.
			if( mUITouch.StartPosition.x >= (480))
			{
				if( mUITouch.OPosition.x >= (480) )
				{
					// A drag in progress is committed first, so the flick continues from where the
					// finger left the list.
					if( mItemListDrugF )
					{
						mItemListYofs = mUITouch.OPosition.y - mItemListDrugOfs;
						mItemListTop = mItemListTopBack - mItemListYofs;
						
						if( mItemListTop < 0 || mItemListTop > ( lasttabh-520) )
						{
							mItemslideover = true;
						}
						mItemListDrugF = false;
						mItemListTopBack = 0;
					}
					
					mItemListDrugOfs = 0;
					mItemListYofs = 0;
					
					// Scaled by 60 * deltaTime, so at 60 frames per second one frame adds the
					// flick magnitude once, at any frame rate.
					mItemListTop += mUITouch.GetFlickMagY() * 60 * Time.deltaTime;
					
					// Past 2028 (half a screen beyond the end) the offset is clamped and marked
					// overscrolled, and the direction is set to -1 for the return.
					if( mItemListTop > (lasttabh-260) )
					{
						mItemListTop = (lasttabh-260);
						mItemslideover = true;
						mScrollDir = -1;
						mUITouch.ResetFlick();
					}
					else if( mItemListTop > (lasttabh-520-104) )
					{
						// Within one row of the end the distance from 1768 is halved, for example
						// 1800 becomes 1784.
						mItemListTop = (lasttabh-520) + (mItemListTop - ( lasttabh-520) ) / 2;
						mScrollDir = 1;
						mUITouch.ResetFlick();
					}
					else
					{
						mScrollDir = 1;
					}
					
					if( flicksoundenable )
					{
						flicksoundenable = false;
					}
				}

			}

			// A finger still on the list rect cancels the flick and re-anchors a drag at the
			// current offset.
			if( mUITouch.isActiveRect( calctouchoffset(new Rect(618, 80, 342, 552) ) ) )
			{
				mUITouch.ResetFlick();
				mItemListDrugOfs = mUITouch.OPosition.y;
				mItemListTopBack = mItemListTop;
				mItemListYofs = 0;
			}
		}
		else if( mUITouch.isFlickDown() && !mItemslideover )
		{
			if( mUITouch.StartPosition.x >= (480) )
			{
				if( mUITouch.OPosition.x >= (480) )
				{
					if( mItemListDrugF )
					{
						mItemListYofs = mUITouch.OPosition.y - mItemListDrugOfs;
						mItemListTop = mItemListTopBack - mItemListYofs;
						if( mItemListTop < 0 || mItemListTop > ( lasttabh-520) )
						{
							mItemslideover = true;
						}
						mItemListDrugF = false;
						mItemListTopBack = 0;
					}
					
					mItemListYofs = 0;
					mItemListDrugOfs = 0;
					
					// The downward flick mirrors the upward one: it subtracts the same
					// frame-scaled magnitude.
					mItemListTop -= (mUITouch.GetFlickMagY() * 60 * Time.deltaTime);
					
					// Clamped at -260, half a screen above the top.
					if( mItemListTop < -(520 / 2) )
					{
						mItemListTop = -(520 / 2);
						mScrollDir = 1;
						mItemslideover = true;
						mUITouch.ResetFlick();
					}else if( mItemListTop < (ybaundary / 2) )
					{
						// Near the top, negative offsets are halved, for example -40 becomes -20,
						// giving a rubber-band feel.
						if( mItemListTop < 0 )
						{
							mItemListTop = mItemListTop / 2;
						}
						mScrollDir = -1;
						mUITouch.ResetFlick();
					}
					else
					{
						mScrollDir = -1;
					}
					if( flicksoundenable )
					{
						flicksoundenable = false;
					}
				}
			}
			
			if( mUITouch.isActiveRect( calctouchoffset(new Rect(618, 80, 342, 552) ) ) )
			{
				mUITouch.ResetFlick();
				mItemListDrugOfs = mUITouch.OPosition.y;
				mItemListTopBack = mItemListTop;
				mItemListYofs = 0;
			}
		}
		else if( (mItemListTop % 104) >= 1 && !mItemslideover )
		{
			// This branch runs while the offset is between rows. A negative offset gives a
			// negative remainder in C#, so it falls to the final branch, which handles the top
			// bounce.
			flicksoundenable = true;
			
			if( !mItemListDrugF )
			{
				// First frame of a touch records the anchor; later frames start a drag once the
				// finger moves more than 16 units.
				if( mUITouch.isActiveRect(calctouchoffset(new Rect(618, 80, 342, 552))) )
				{
					if( mItemListDrugOfs == 0 )
					{
						mScrollDir = 0;
						mItemListDrugOfs = mUITouch.OPosition.y;
						mItemListTopBack = mItemListTop;
						// The stored start is clamped to -520..2288 so a drag never begins from a
						// wild offset.
						if( mItemListTopBack < -520 )
							mItemListTopBack = -520;
						if( mItemListTopBack > lasttabh )
							mItemListTopBack = lasttabh;
								
						mItemListYofs = 0;
					}
					else if( Mathf.Abs(mItemListDrugOfs - mUITouch.OPosition.y) > 16 )
					{
						mItemListDrugF = true;
						mItemListYofs = mUITouch.OPosition.y - mItemListDrugOfs;
					}
				}
				// Snapping and touches here keep the scroll bar visible.
				scrollbar_dest = 1;
			}
			// The remainder before this frame's move; comparing it with the remainder after the
			// move detects a crossed row boundary.
			float y = mItemListTop % 104;
			
			switch( mScrollDir )
			{
			// Moves up at 240 units per second; a remainder that drops from above 52 to below it
			// means a boundary was crossed, and the offset snaps to it, for example 1040 from
			// 1000.
			case 1:
				mItemListTop += 240 * Time.deltaTime;
				
				if( y > 52 && (mItemListTop % 104) < 52 )
				{
					mItemListTop = (int)(mItemListTop / 104) * 104;
					mScrollDir = 0;
				}
				break;
			case -1:
				mItemListTop -= 240 * Time.deltaTime;
				
				if( y < 52 && (mItemListTop % 104) > 52)
				{
					// Moving down, the crossed boundary lies above the new offset, so this frame's
					// step is added back before flooring: 726 gives (726 + 4) / 104 → 7 → 728.
					mItemListTop = (int)((mItemListTop + 240 * Time.deltaTime) / 104) * 104;
					mScrollDir = 0;
				}
				break;
				
			// With no direction it heads for the nearer boundary: a remainder above 52 rounds up,
			// otherwise down.
			default:
				if( y > 52 )
				{
					mItemListTop += 240 * Time.deltaTime;
					if( (mItemListTop % 104) < 52 )
					{
						mItemListTop = (int)(mItemListTop / 104) * 104;
					}
				}
				else
				{
					mItemListTop -= 240 * Time.deltaTime;
					if( (mItemListTop % 104) > 52 )
					{
						mItemListTop = (int)((mItemListTop + 240 * Time.deltaTime) / 104) * 104;
					}
				}
				break;
			}
		}
		else
		{
			// This branch runs when aligned to a row, when the offset is negative, or while
			// overscrolled.
			flicksoundenable = true;
			
			if( !mItemListDrugF && mUITouch.isActiveRect(calctouchoffset(new Rect(618, 80, 342, 552))) )
			{
				if( mItemListDrugOfs == 0 )
				{
					mScrollDir = 0;
					mItemListDrugOfs = mUITouch.OPosition.y;
					mItemListTopBack = mItemListTop;
					
					if( mItemListTopBack < -520 )
						mItemListTopBack = -520;
					if( mItemListTopBack > lasttabh )
						mItemListTopBack = lasttabh;
								
					mItemListYofs = 0;
				}
				else if( Mathf.Abs(mItemListDrugOfs - mUITouch.OPosition.y) > 16 )
				{
					mItemListDrugF = true;
					mItemListYofs = mUITouch.OPosition.y - mItemListDrugOfs;
				}
				scrollbar_dest = 1;
			}
			
			if( !mItemListDrugF )
			{
				// Above the top, the list returns at 780 units per second and stays marked
				// overscrolled until it reaches 0, then the touch state is reset.
				if( mItemListTop < 0 )
				{
					mItemListTop = mItemListTop + 780 * Time.deltaTime;
					mItemslideover = true;
					if( mItemListTop >= 0 )
					{
						mItemListTop = 0;
						mItemslideover = false;
						mUITouch.ResetState();
					}
					mScrollDir = 0;
				}
				else if( mItemListTop > (lasttabh-520) )
				{
					// Past the end, it returns to 1768 at the same speed.
					mItemListTop = mItemListTop - 780 * Time.deltaTime;
					mItemslideover = true;
					if( mItemListTop <= lasttabh - 520 )
					{
						mItemListTop = lasttabh - 520;
						mItemslideover = false;
						mUITouch.ResetState();
					}
					mScrollDir = 0;
				}
				else
				{
					mScrollDir = 0;
					
					// Within range it floors onto a row, and overscroll ends only once the touch
					// is idle and no flick is pending, so a still-held finger cannot restart
					// scrolling mid-bounce.
					mItemListTop = (int)(mItemListTop / 104) * 104;
					if( mItemslideover
					   && (int)mUITouch.State == (int)UITouchControl.eTouchState.NONE
					   && !mUITouch.isFlickDown() && !mUITouch.isFlickUp() )
					{
						mItemslideover = false;
					}
				}
			}
		}
		
		if( mItemListDrugF )
		{
			// With the whole-screen rect no longer active the finger has lifted: the last drag
			// position is applied with the edge halving, and all drag state is cleared.
			if( !mUITouch.isActiveRect(calctouchoffset(new Rect(1, 1, 960, 640))) )
			{
				mItemListYofs = mUITouch.OPosition.y - mItemListDrugOfs;
				mItemListTop = mItemListTopBack - mItemListYofs;
				if( mItemListTop < 0 ){
					mItemListTop = mItemListTop / 2;
				}else if( mItemListTop > lasttabh-520 ){
					mItemListTop = (lasttabh-520) + (mItemListTop - ( lasttabh-520) ) / 2;
				}
				
				if( mItemListTop < 0 || mItemListTop > lasttabh-520 )
				{
					mItemslideover = true;
					mUITouch.ResetFlick();
				}
				mItemListYofs = 0;
				mItemListDrugOfs = 0;
				mItemListDrugF = false;
				mItemListTopBack = 0;
				
				mUITouch.ResetState();
			}
			else
			{
				// While held, the offset follows the finger from the anchor, and movement past
				// either edge counts half, for example -80 becomes -40.
				mItemListYofs = mUITouch.OPosition.y - mItemListDrugOfs;
				mItemListTop = mItemListTopBack - mItemListYofs;
				if( mItemListTop < 0 ){
					mItemListTop = mItemListTop / 2;
				}else if( mItemListTop > lasttabh-520 ){
					mItemListTop = (lasttabh-520) + (mItemListTop - ( lasttabh-520) ) / 2;
				}
			}
		}
		else if ( mScrollDir == 0 )
		{
			// Index of the first visible row; the 0.5 offset keeps a value like 207.99 from
			// flooring to row 1 instead of 2.
			int num = (int)((mItemListTop + 0.5f) / 104);
			// The five visible rows are tested at their on-screen positions, so row i on screen is
			// chapter num + i: with offset 208 the third row is chapter 4.
			for( int i=0; i<5; i++ )
			{
				if( mUITouch.isClickRect( calctouchoffset(new Rect(634, ytop + i * ybaundary, 300, 100)) )
				   && !mUITouch.isActiveRect( calctouchoffset(new Rect(634, ytop + i * ybaundary, 300, 100)) ) )
				{
					// Tapping the already selected row confirms it: the chapter is stored,
					// exit_mode becomes 1, and mExitFlg starts the fade; the flag guard stops a
					// second tap repeating this.
					if( Ms_Work.curPos == num + i )
					{
						if( !mExitFlg )
						{
							PlayerParam.GetPlayerParam.ChapterID = (PlayerParam.eChapterType)Ms_Work.curPos;
							Ms_Work.exit_mode = 1;
							SoundManager.PlaySE( SoundManager.eSELabel.Menu_Msystem_execute );
							SoundManager.PlaySE( SoundManager.eSELabel.Menu_Mexit );
							PlayerParam.GetPlayerParam.MenuFlag |= PlayerParam.eMenuFlag.BGMStart;
							mExitFlg = true;
						}
					}
					else
					{
						// Tapping another row only moves the selection and refreshes the detail
						// panel.
						Ms_Work.curPos = (ushort)(num+i);
						
						SoundManager.PlaySE( SoundManager.eSELabel.Menu_Msystem_cursor );
						
						detailupdate();
					}
					mUITouch.ResetState();
				}
			}
			
			// Without a flick, a touch on the list takes a drag anchor, or becomes a drag after 16
			// units of movement; lifting off the list clears the anchor.
			if( !mUITouch.isFlickUp() && !mUITouch.isFlickDown() )
			{
				if( mUITouch.isActiveRect(calctouchoffset(new Rect(618, 80, 342, 552))) )
				{
					if( mItemListDrugOfs == 0 )
					{
						mItemListDrugOfs = mUITouch.OPosition.y;
						mItemListTopBack = mItemListTop;
						
						if( mItemListTopBack < -520 )
							mItemListTopBack = -520;
						if( mItemListTopBack > lasttabh )
							mItemListTopBack = lasttabh;
								
						mItemListYofs = 0;
					}
					else if( Mathf.Abs(mItemListDrugOfs - mUITouch.OPosition.y) > 16 )
					{
						mItemListDrugF = true;
						mItemListYofs = mUITouch.OPosition.y - mItemListDrugOfs;
					}
				}else{
					mItemListDrugOfs = 0;
					mItemListYofs = 0;
				}
			}

		}
		else
		{
			// While the list is still snapping, the anchor is dropped so a new touch starts fresh.
			mItemListDrugOfs = 0;
		}


		// The scroll bar fades out only once the finger is off the list and the offset did not
		// change since last frame.
		if ( !mUITouch.isActiveRect(calctouchoffset(new Rect(618, 80, 342, 552))) &&
			mItemListTop == itemlistbackpos ) {
			scrollbar_dest = 0;
		}
		else {
			itemlistbackpos = mItemListTop;
		}
	}

	/// <summary>
	/// Positions plates, stars, cursor and scroll bar from mItemListTop, and steps the scroll-bar
	/// fade; Update calls it every frame, including during fades.
	/// </summary>
	public void platedraw()
	{
		for( int i = 0; i < SCENA_MAX; i++ )
		{
			plate_spr[i].transform.position = calcoffset(new Vector3(634, ytop + ybaundary*i - mItemListTop, maskeditem_distance));
		}
		
		// star_i walks chapters, then slots, over set bits only, the same order Start used to
		// create star_spr.
		int star_i = 0;
		for( int i = 0; i < SCENA_MAX; i++)
		{
			// Stars are right-aligned on the plate: the last slot is always at 252 + 634, and four
			// slots start at 150, three at 184.
			int starpos = 252 - ( Global_GetChapterQuestMax((ushort)i) - 1 ) * 34;
			
			for( int j = 0; j < Global_GetChapterQuestMax((ushort)i); j++)
			{
				if( (Ms_Work.sceData[i].nowStar & (1 << j)) != 0 )
				{
					star_spr[star_i].transform.position = calcoffset(new Vector3(starpos + (j * 34) + 634, ytop + ybaundary*i + 56 - mItemListTop, 18.999f));
					star_i++;
				}
			}
		}
		
		// The cursor follows the selected row whether or not that row is on screen.
		setcursorpos(new Vector3(634, ytop + ybaundary*Ms_Work.curPos - mItemListTop, 18.99f));

		// The bar geometry uses a fixed height of 1872, and listtop is clamped to 0..1768 so the
		// bar stays inside its track.
		float listhigh = 1872f;
		float listtop = mItemListTop;
		if( listtop < 0 )
		{
			listtop = 0;
		}
		else if( listtop > listhigh-104)
		{
			listtop = listhigh-104;
		}
		
		if( listhigh <= 312 ){	//余っている中身が全部画面に入っている
			scrtop_spr.transform.position = calcoffset(new Vector3(942, 100.5f, 18.95f));
			scrbar_spr.transform.position = calcoffset(new Vector3(942, 110, 18.95f));
			scrbtm_spr.transform.position = calcoffset(new Vector3(942, 602.5f, 18.95f));
			scrbar_spr.transform.localScale = new Vector3(1, 49.25f, 1);
		}else{
			
			// Top cap y: for listtop 936 this is 936/1872*492.5 + 100.5 = 346.75, floored and
			// offset to 346.5.
			float barpos = ((int)((float)listtop/(float)listhigh*(602.5f-110f)+100.5f))+0.5f;
			// Middle-piece scale: 104/1872*482.5/10 ≈ 2.68.
			float barscale = (104f/(float)listhigh*482.5f)/10f;
			// Bottom cap y: barpos + 26.8 + 10, about 383.3 for that example.
			float barbtm = barpos + (104f/(float)listhigh*482.5f)+10f;
			// Below a scale of 1.6, a taller virtual list and a fixed scale are used so the bar
			// keeps a minimum length.
			if (barscale < 1.6f) {
				listhigh = 2080f;
				barpos = ((int)((float)listtop/(float)listhigh*476.5f+100.5f))+0.5f;
				barscale = 1.6f;
				barbtm = barpos + barscale*10f+10f;
			}
			
			scrtop_spr.transform.position = calcoffset(new Vector3(942, barpos, 18.95f));
			scrbar_spr.transform.position = calcoffset(new Vector3(942, barpos+10, 18.95f));
			scrbtm_spr.transform.position = calcoffset(new Vector3(942, barbtm, 18.95f));
			scrbar_spr.transform.localScale = new Vector3(1, barscale, 1);
		}
		
		// Visibility uses last frame's alpha; the sprites are hidden once fully transparent.
		if( scrollbar_alpha == 0 )
		{
			scrtop_spr.Hide(true);
			scrbar_spr.Hide(true);
			scrbtm_spr.Hide(true);
		}
		else
		{
			scrtop_spr.Hide(false);
			scrbar_spr.Hide(false);
			scrbtm_spr.Hide(false);
		}
		
		if( scrollbar_alpha != scrollbar_dest )
		{
			if( scrollbar_alpha > scrollbar_dest )
			{
				// The alpha stops exactly on the target so the equality test above can settle.
				scrollbar_alpha -= Time.deltaTime / scrollbar_time;
				
				if( scrollbar_alpha <= scrollbar_dest )
				{
					scrollbar_alpha = scrollbar_dest;
				}
			}
			else
			{
				scrollbar_alpha += Time.deltaTime / scrollbar_time;
				
				if( scrollbar_alpha >= scrollbar_dest )
				{
					scrollbar_alpha = scrollbar_dest;
				}
			}
		}
		
		scrtop_spr.SetColor(new Color(1.0f, 1.0f, 1.0f, scrollbar_alpha));
		scrbar_spr.SetColor(new Color(1.0f, 1.0f, 1.0f, scrollbar_alpha));
		scrbtm_spr.SetColor(new Color(1.0f, 1.0f, 1.0f, scrollbar_alpha));
	}

	// UIの情報上での最終的な位置を計算するための関数
	private Vector3 calcoffset(Vector3 inpos)
	{
		// Maps layout coordinates (origin top-left, y down, 960x640) to world space centred on the
		// screen. On narrow screens x 480 gives 480*1.5 - 720 = 0; on wide screens y 0 gives 480 -
		// 53.33 = 426.67 and y 640 gives -426.67.
		Vector3 pos = new Vector3
		{
			x = inpos.x * mBaseScaleW - mBasewidth/2,
			y = mBaseheight/2 - mBaseOffsetY - (inpos.y)*mBaseScaleH,
			z = inpos.z	
		};
		return pos;
	}
	
	// UIの情報上での最終的なあたり判定を計算するための関数
	private Rect calctouchoffset(Rect inRect) {
		Rect outRect = new Rect();
		// At scale 1 the layout rect is used as is; on wide screens it is shrunk about the centre
		// (480, 320) by 960/1024 and 640/768, so layout x 618 becomes 138*0.9375 + 480 = 609.375.
		if (mYtouchscale == 1) {
			outRect.x = inRect.x;
			outRect.y = inRect.y;
			outRect.width = inRect.width;
			outRect.height = inRect.height;
		}
		else {
			float td = 960f / 1024f;
			float ty = 640f / 768f;
			outRect.x = (inRect.x - 480) * td + 480;
			outRect.y = (inRect.y - 320) * ty + 320;
			outRect.width = inRect.width * td;
			outRect.height = inRect.height * ty;
		}
		return outRect;
	}

	/// <summary>
	/// Handles the back button, the report icon and the help button while no window is open; each
	/// shows its pressed look while held and acts on release.
	/// </summary>
	private void backbtnfunc()
	{
		// Action happens when isClickRect holds but isActiveRect no longer does; while both hold,
		// only the pressed animation plays.
		if( mUITouch.isClickRect(calctouchoffset(new Rect(838, 4, 94, 62))) )
		{
			if( !mUITouch.isActiveRect(calctouchoffset(new Rect(838, 4, 94, 62))) )
			{
				// The guard keeps a second tap during the fade from replaying sounds or
				// overwriting exit_mode.
				if( !mExitFlg )
				{
					SoundManager.PlaySE( SoundManager.eSELabel.Menu_Msystem_return );
					SoundManager.PlaySE( SoundManager.eSELabel.Menu_Mexit );
					
					Ms_Work.exit_mode = 0;
					mExitFlg = true;
				}
				
				backbtn_spr.PlayAnim((int)ANIM_.Back_Off);
				mUITouch.ResetState();
			}
			else
			{
				backbtn_spr.PlayAnim((int)ANIM_.Back_On);
			}
		}else{
			backbtn_spr.PlayAnim((int)ANIM_.Back_Off);
		}
		
		// The report icon is tappable only for chapters whose stars are all earned.
		if( Ms_Work.sceData[Ms_Work.curPos].report == 1 )
		{
			if( mUITouch.isClickRect(calctouchoffset(new Rect(30, 122, 108, 122))) )
			{
				if( !mUITouch.isActiveRect(calctouchoffset(new Rect(30, 122, 108, 122))) )
				{
					SoundManager.PlaySE( SoundManager.eSELabel.SE_UI_windowopen );
					Ms_Work.helpPage = 0;
					// The report opens on page 0 with this chapter's page count, before
					// RepWindowSet builds the page label from them.
					Ms_Work.helpPageMax = reportPageNum [Ms_Work.curPos];
					RepWindowSet();
					
					detailspr[0].transform.position = calcoffset(new Vector3(30, 122, onframe_distance));
					
					mUITouch.ResetState();
				}
				else
				{
					// The icon shifts 2 units right and down while pressed.
					detailspr[0].transform.position = calcoffset(new Vector3(32, 124, onframe_distance));
				}
			}
			else
			{
				detailspr[0].transform.position = calcoffset(new Vector3(30, 122, onframe_distance));
			}
		}
		
		if( mUITouch.isClickRect(calctouchoffset(new Rect(728, 4, 94, 62))) )
		{
			if( !mUITouch.isActiveRect(calctouchoffset(new Rect(728, 4, 94, 62))) )
			{
				// The help button picks the Japanese or E animation each frame.
				helpbtn_spr.PlayAnim(isJP ? (int)ANIM_.Help_Off : (int)ANIM_.Help_OffE);
				SoundManager.PlaySE( SoundManager.eSELabel.SE_UI_windowopen );
				HelpWindowSet();
				mUITouch.ResetState();
			}
			else
			{
				helpbtn_spr.PlayAnim(isJP ? (int)ANIM_.Help_On : (int)ANIM_.Help_OnE );
			}
		}else{
			helpbtn_spr.PlayAnim(isJP ? (int)ANIM_.Help_Off : (int)ANIM_.Help_OffE);
		}
	}
	
	/// <summary>
	/// Fades the dark overlay in or out from helpwindowanimcount and, at the end, clears
	/// mOnAnimation so input resumes.
	/// </summary>
	private void helpwindowdraw()
	{
		if( helpwindowanimcount > 8 )
		{
			helpwindowanimcount = 8;
		}
		// A count of 0 means idle; the open and close functions start it at 1.
		if( helpwindowanimcount > 0 )
		{
			blackscreen_spr.gameObject.active = true;
			if( mIsHelpWinOpen == true || mIsRepWinOpen == true )
			{
				// Opening raises alpha count/8, closing lowers it as (8 - count)/8, so both
				// directions take the same time.
				blackscreen_spr.SetColor(new Color(0.5f, 0.5f, 0.5f, (float)(helpwindowanimcount / 8) ));
			}
			else
			{
				blackscreen_spr.SetColor(new Color(0.5f, 0.5f, 0.5f,  (8-helpwindowanimcount) / 8));
			}
			blackscreen_spr.Hide(false);
			// At 8 the overlay is left fully opaque if a window is open, or hidden and deactivated
			// if not.
			if( helpwindowanimcount >= 8 )
			{
				if( mIsHelpWinOpen == false && mIsRepWinOpen == false )
				{
					blackscreen_spr.Hide(true);
					blackscreen_spr.gameObject.active = false;
				}
				else
				{
					blackscreen_spr.SetColor(new Color(0.5f, 0.5f, 0.5f,  1.0f ));
				}
				helpwindowanimcount = 0;
				mOnAnimation = false;
			}
			else
			{
				// 60 steps per second, so going from 1 to 8 takes about 0.12 seconds.
				helpwindowanimcount += (60 * Time.deltaTime);
			}
		}

	}
	
	/// <summary>
	/// Opens the report window for curPos on Ms_Work.helpPage and starts the overlay fade, which
	/// blocks input until it finishes.
	/// </summary>
	private void RepWindowSet()
	{
		mIsRepWinOpen = true;
		helpwindowanimcount = 1;
		mOnAnimation = true;
		for( int i=0; i < (int) REPOBJ_.MAX; i++)
		{
			repwin_spr[i].gameObject.active = true;
			// Depth is 13.98 plus the table value, putting window parts in front of the overlay at
			// 13.99.
			repwin_spr[i].transform.position = calcoffset(new Vector3(rhwinx[i], rhwiny[i], 13.98f + rhwind[i]));
			repwin_spr[i].PlayAnim(rhwina[i]);
			repwin_spr[i].Hide(false);
		}
		repwintext[(int)REPTEXT_.TITLE].gameObject.active = true;
		// Title message 176 + chapter, one per chapter.
		string msg = MENU_REPORT_.GetMessage((int)(176 + Ms_Work.curPos));
		if(msg.ToCharArray()[0] != '[') {
			msg = "[#000000]" + msg;
		}
		repwintext[(int)REPTEXT_.TITLE].Text = msg;
		repwintext[(int)REPTEXT_.TITLE].transform.position = calcoffset(new Vector3(128, 22+langtextofsy, 13.97f));
		repwintext[(int)REPTEXT_.TITLE].Hide(false);
		repwintext[(int)REPTEXT_.PAGE].gameObject.active = true;
		// Page label from system message 31 with the 1-based page and the total, for example page
		// 0 of 6 shows 1 and 6.
		repwintext[(int)REPTEXT_.PAGE].Text = "[#000000]" + UITextControl.Sprintf(MENU_SYSTEM_.GetMessage(31),
		              new object[] {
			(uint)(Ms_Work.helpPage + 1),
			(uint)Ms_Work.helpPageMax
		});
		repwintext[(int)REPTEXT_.PAGE].transform.position = calcoffset(new Vector3(644, 24+langtextofsy, 13.97f));
		repwintext[(int)REPTEXT_.PAGE].Hide(false);
		repwintext[(int)REPTEXT_.COMMENT].gameObject.active = true;
		// Body text is at chapter*8 + page: chapter 3, page 2 uses message 26.
		msg = MENU_REPORT_.GetMessage((int)(0 + Ms_Work.curPos * 8 + Ms_Work.helpPage));
		if(msg.ToCharArray()[0] != '[') {
			msg = "[#000000]" + msg;
		}
		repwintext[(int)REPTEXT_.COMMENT].Text = msg;
		repwintext[(int)REPTEXT_.COMMENT].transform.position = calcoffset(new Vector3(154, 74+langtextofsy, 13.97f));
		repwintext[(int)REPTEXT_.COMMENT].Hide(false);
		
	}
	/// <summary>
	/// Refreshes the title, page label and body after a page change without touching sprites or the
	/// fade.
	/// </summary>
	private void RepWindowUpdate()
	{
		string msg = MENU_REPORT_.GetMessage((int)(176 + Ms_Work.curPos));
		if(msg.ToCharArray()[0] != '[') {
			msg = "[#000000]" + msg;
		}
		repwintext[(int)REPTEXT_.TITLE].Text = msg;
		repwintext[(int)REPTEXT_.PAGE].Text = "[#000000]" + UITextControl.Sprintf(MENU_SYSTEM_.GetMessage(31),
		              new object[] {
			(uint)(Ms_Work.helpPage + 1),
			(uint)Ms_Work.helpPageMax
		});
		repwintext[(int)REPTEXT_.PAGE].transform.position = calcoffset(new Vector3(644, 24+langtextofsy, 13.97f));
		msg = MENU_REPORT_.GetMessage((int)(0 + Ms_Work.curPos * 8 + Ms_Work.helpPage));
		if(msg.ToCharArray()[0] != '[') {
			msg = "[#000000]" + msg;
		}
		repwintext[(int)REPTEXT_.COMMENT].Text = msg;
	}

	/// <summary>
	/// Starts the fade-out and deactivates the window at once; helpwindowdraw then finishes the
	/// overlay.
	/// </summary>
	private void RepWindowClose()
	{
		mIsRepWinOpen = false;
		helpwindowanimcount = 1;
		mOnAnimation = true;
		for( int i=0; i < (int) REPOBJ_.MAX; i++)
		{
			repwin_spr[i].gameObject.active = false;
		}
		for( int i=0; i < (int) REPTEXT_.MAX; i++)
		{
			repwintext[i].gameObject.active = false;
		}
		
	}
	
	/// <summary>
	/// Handles the close, previous and next buttons of the report window; the page buttons are
	/// handled only when a move in that direction is possible.
	/// </summary>
	private void repwindowfunc()
	{
		if( mUITouch.isClickRect( calctouchoffset(new Rect(744, 16, 108, 52)) ) )
		{
			if( !mUITouch.isActiveRect( calctouchoffset(new Rect(744, 16, 108, 52)) ) )
			{
				SoundManager.PlaySE( SoundManager.eSELabel.SE_UI_windowclose );
				RepWindowClose();
				mUITouch.ResetState();
			}
			else
			{
				repwin_spr[(int)REPOBJ_.CLOSEBTN].PlayAnim(13);
			}
		}
		else
		{
			repwin_spr[(int)REPOBJ_.CLOSEBTN].PlayAnim(12);
		}
		// Previous appears usable only after page 0; stepping back to 0 switches it to the locked
		// animation (1).
		if( Ms_Work.helpPage > 0 )
		{
			if( mUITouch.isClickRect( calctouchoffset(new Rect(108, 574, 132, 48)) ) )
			{
				if( !mUITouch.isActiveRect( calctouchoffset(new Rect(108, 574, 132, 48)) ) )
				{
					SoundManager.PlaySE( SoundManager.eSELabel.SE_UI_pagechange );
					Ms_Work.helpPage -= 1;
					RepWindowUpdate();
					if( Ms_Work.helpPage == 0)
					{
						repwin_spr[(int)REPOBJ_.LEFTBTN].PlayAnim(1);
					}
					else
					{
						repwin_spr[(int)REPOBJ_.LEFTBTN].PlayAnim(2);
					}
					mUITouch.ResetState();
				}
				else
				{
					repwin_spr[(int)REPOBJ_.LEFTBTN].PlayAnim(3);
				}
			}
			else if( Ms_Work.helpPage == 0)
			{
				repwin_spr[(int)REPOBJ_.LEFTBTN].PlayAnim(1);
			}
			else
			{
				repwin_spr[(int)REPOBJ_.LEFTBTN].PlayAnim(2);
			}
		}
		
		// helpPageMax - 1 is computed as int, so it cannot wrap. With 2 pages only page 0 offers
		// next, and reaching the last page locks it (4).
		if( Ms_Work.helpPage < Ms_Work.helpPageMax - 1)
		{
			if( mUITouch.isClickRect( calctouchoffset(new Rect(720, 574, 132, 48)) ) )
			{
				if( !mUITouch.isActiveRect( calctouchoffset(new Rect(720, 574, 132, 48)) ) )
				{
					SoundManager.PlaySE( SoundManager.eSELabel.SE_UI_pagechange );
					Ms_Work.helpPage += 1;
					RepWindowUpdate();
					if( Ms_Work.helpPage == (Ms_Work.helpPageMax - 1))
					{
						repwin_spr[(int)REPOBJ_.RIGHTBTN].PlayAnim(4);
					}
					else
					{
						repwin_spr[(int)REPOBJ_.RIGHTBTN].PlayAnim(5);
					}
					mUITouch.ResetState();
				}
				else
				{
					repwin_spr[(int)REPOBJ_.RIGHTBTN].PlayAnim(6);
				}
			}
			else if( Ms_Work.helpPage == (Ms_Work.helpPageMax - 1))
			{
				repwin_spr[(int)REPOBJ_.RIGHTBTN].PlayAnim(4);
			}
			else
			{
				repwin_spr[(int)REPOBJ_.RIGHTBTN].PlayAnim(5);
			}
		}
	}
	
	/// <summary>
	/// Opens the help window on the current helpPage. Page buttons start from the hwina animations,
	/// the English top button uses its E locked animation, and HelpWindowUpdate then applies the
	/// page state.
	/// </summary>
	private void HelpWindowSet()
	{
		mIsHelpWinOpen = true;
		helpwindowanimcount = 1;
		mOnAnimation = true;
		for( int i=0; i < (int) HELPOBJ_.MAX; i++)
		{
			helpwin_spr[i].gameObject.active = true;
			helpwin_spr[i].transform.position = calcoffset(new Vector3(hwinx[i], hwiny[i], 13.97f + hwind[i]));
			
			if( i == (int)HELPOBJ_.TOPBTN && !isJP )
			{
				helpwin_spr[i].PlayAnim((int)ANIMHLP_.HelpTopLckE);
			}
			else
			{
				helpwin_spr[i].PlayAnim(hwina[i]);
			}
			helpwin_spr[i].Hide(false);
			
			// The middle frame piece is stretched 102 times vertically to fill between the top and
			// bottom pieces.
			if( i == (int)HELPOBJ_.FRAMEMID )
			{
				helpwin_spr[i].transform.localScale = new Vector3(1, 102, 1);
			}
		}
		helpwintext[(int)HELPTEXT_.TITLE].gameObject.active = true;
		helpwintext[(int)HELPTEXT_.TITLE].Text = "[#000000]" + MENU_HELPMESS_.GetMessage(93);
		helpwintext[(int)HELPTEXT_.TITLE].transform.position = calcoffset(new Vector3(128, 22+langtextofsy, 13.97f));
		helpwintext[(int)HELPTEXT_.TITLE].Hide(false);
		helpwintext[(int)HELPTEXT_.COMMNENT].gameObject.active = true;
		helpwintext[(int)HELPTEXT_.COMMNENT].Text = "[#000000]" + MENU_HELPMESS_.GetMessage(97);
		helpwintext[(int)HELPTEXT_.COMMNENT].transform.position = calcoffset(new Vector3(154, 74+langtextofsy, 13.97f));
		helpwintext[(int)HELPTEXT_.COMMNENT].Hide(false);
		
		// Non-Japanese text gets a wrap width of 692 layout units, scaled to world units.
		if( !isJP ) {
			helpwintext[(int)HELPTEXT_.COMMNENT].maxWidth = 692 * mBaseScaleW;
		}
		
		for( int i=0; i < 3; i++)
		{
			helpwintext[(int)HELPTEXT_.BTN2TITLE + i].gameObject.active = true;
			helpwintext[(int)HELPTEXT_.BTN2TITLE + i].SetAnchor(SpriteText.Anchor_Pos.Upper_Center);
			helpwintext[(int)HELPTEXT_.BTN2TITLE + i].SetAlignment(SpriteText.Alignment_Type.Center);
			
			// Each jump button is labelled with the first line of its page's title message (93 +
			// target page).
			string msg1 = MENU_HELPMESS_.GetMessage(93 + jumppage[i]);
			int count = msg1.Replace("\n",string.Empty).Length;
			if( count != msg1.Length ) {
				msg1 = msg1.Split(new char[] {'\n'})[0];
			}
			helpwintext[(int)HELPTEXT_.BTN2TITLE + i].Text = "[#1C1C1C]" + msg1;
			// Labels are centred on their button: x + 183 is half of the 366-unit button width,
			// and y + 25 with the language offset.
			helpwintext[(int)HELPTEXT_.BTN2TITLE + i].transform.position = calcoffset(new Vector3(hwinx[i+(int)HELPOBJ_.PAGEBTN2] + 183, hwiny[i+(int)HELPOBJ_.PAGEBTN2] + 33-8+langtextofsy, 13.94f ));
			helpwintext[(int)HELPTEXT_.BTN2TITLE + i].Hide(false);
		}
		
		HelpWindowUpdate();
	}
	/// <summary>
	/// Applies helpPage: title 93 + page with newlines removed, comment 97 + page, and the jump
	/// buttons and frame shown only on page 0.
	/// </summary>
	private void HelpWindowUpdate()
	{
		helpwintext[(int)HELPTEXT_.TITLE].Text = "[#000000]" + MENU_HELPMESS_.GetMessage(93 + helpPage).Replace("\n", string.Empty);
		string msg = MENU_HELPMESS_.GetMessage(97 + helpPage);
		// A comment that starts with a colour tag keeps its own colour; otherwise it gets the dark
		// default.
		if(msg.ToCharArray()[0] == '[')	{
			helpwintext[(int)HELPTEXT_.COMMNENT].Text = msg;
		}
		else {
			helpwintext[(int)HELPTEXT_.COMMNENT].Text = "[#1C1C1C]" + msg;
		}
		
		if( helpPage == 0 )
		{
			for( int i=0; i < 3; i++)
			{
				helpwin_spr[(int)HELPOBJ_.PAGEBTN2 + i].gameObject.active = true;
				helpwintext[(int)HELPTEXT_.BTN2TITLE + i].gameObject.active = true;
			}
			helpwin_spr[(int)HELPOBJ_.FRAMETOP].gameObject.active = true;
			helpwin_spr[(int)HELPOBJ_.FRAMEMID].gameObject.active = true;
			helpwin_spr[(int)HELPOBJ_.FRAMEBTM].gameObject.active = true;
		}
		else
		{
			for( int i=0; i < 3; i++)
			{
				helpwin_spr[(int)HELPOBJ_.PAGEBTN2 + i].gameObject.active = false;
				helpwintext[(int)HELPTEXT_.BTN2TITLE + i].gameObject.active = false;
			}
			helpwin_spr[(int)HELPOBJ_.FRAMETOP].gameObject.active = false;
			helpwin_spr[(int)HELPOBJ_.FRAMEMID].gameObject.active = false;
			helpwin_spr[(int)HELPOBJ_.FRAMEBTM].gameObject.active = false;
		}
		
		// The left arrow locks on page 0 and the right arrow on page 3; leaving those pages
		// unlocks them in helpwindowfunc.
		if( helpPage == 0 )
		{
			helpwin_spr[(int)HELPOBJ_.LEFTBTN].PlayAnim((int)ANIMHLP_.HelpLeftLck);
		}
		
		if( helpPage == 3)
		{
			helpwin_spr[(int)HELPOBJ_.RIGHTBTN].PlayAnim((int)ANIMHLP_.HelpRightLck);
		}
	}
	
	private void HelpWindowClose()
	{
		mIsHelpWinOpen = false;
		helpwindowanimcount = 1;
		mOnAnimation = true;
		for( int i=0; i < (int) HELPOBJ_.MAX; i++)
		{
			helpwin_spr[i].gameObject.active = false;
		}
		for( int i=0; i < (int) HELPTEXT_.MAX; i++)
		{
			helpwintext[i].gameObject.active = false;
		}
		
	}
	
	/// <summary>
	/// Handles the help window's close, previous, top, next and jump buttons; each acts on release
	/// and shows its pressed animation while held.
	/// </summary>
	private void helpwindowfunc()
	{
		Rect closebtnpos = calctouchoffset(new Rect(760, 16, 92, 52));
		if( mUITouch.isClickRect( closebtnpos ) )
		{
			if( !mUITouch.isActiveRect( closebtnpos ) )
			{
				SoundManager.PlaySE( SoundManager.eSELabel.SE_UI_windowclose );
				HelpWindowClose();
				mUITouch.ResetState();
			}
			else
			{
				helpwin_spr[(int)HELPOBJ_.CLOSEBTN].PlayAnim(13);
			}
		}
		else
		{
			helpwin_spr[(int)HELPOBJ_.CLOSEBTN].PlayAnim(12);
		}
		// Previous and top work only after page 0; going back to 0 locks both.
		if( helpPage > 0 )
		{
			if( mUITouch.isClickRect(calctouchoffset(new Rect(108, 574, 132, 48))) )
			{
				if( !mUITouch.isActiveRect(calctouchoffset(new Rect(108, 574, 132, 48))) )
				{
					SoundManager.PlaySE( SoundManager.eSELabel.SE_UI_pagechange );
					helpPage -= 1;
					HelpWindowUpdate();
					if( helpPage == 0)
					{
						helpwin_spr[(int)HELPOBJ_.LEFTBTN].PlayAnim((int)ANIMHLP_.HelpLeftLck);
						helpwin_spr[(int)HELPOBJ_.TOPBTN].PlayAnim(isJP ? (int)ANIMHLP_.HelpTopLck : (int)ANIMHLP_.HelpTopLckE);
					}
					else
					{
						helpwin_spr[(int)HELPOBJ_.LEFTBTN].PlayAnim(2);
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
				helpwin_spr[(int)HELPOBJ_.LEFTBTN].PlayAnim(2);
			}
			// The top button jumps straight to page 0 from any later page.
			Rect topbtnpos = calctouchoffset(new Rect(604, 16, 140, 52));
			if( mUITouch.isClickRect(topbtnpos) )
			{
				if( !mUITouch.isActiveRect(topbtnpos) )
				{
					SoundManager.PlaySE( SoundManager.eSELabel.Menu_Msystem_execute );
					helpPage = 0;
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
			else if( helpPage == 0)
			{
				helpwin_spr[(int)HELPOBJ_.TOPBTN].PlayAnim(isJP ? (int)ANIMHLP_.HelpTopLck : (int)ANIMHLP_.HelpTopLckE);
			}
			else
			{
				helpwin_spr[(int)HELPOBJ_.TOPBTN].PlayAnim(isJP ? (int)ANIMHLP_.HelpTopOff : (int)ANIMHLP_.HelpTopOffE);
			}
		}
		// Next works below page 3; reaching 3 locks it.
		if( helpPage < 3)
		{
			if( mUITouch.isClickRect(calctouchoffset(new Rect(720, 574, 132, 48))) )
			{
				if( !mUITouch.isActiveRect(calctouchoffset(new Rect(720, 574, 132, 48))) )
				{
					SoundManager.PlaySE( SoundManager.eSELabel.SE_UI_pagechange );
					helpPage += 1;
					HelpWindowUpdate();
					if( helpPage == 3)
					{
						helpwin_spr[(int)HELPOBJ_.RIGHTBTN].PlayAnim((int)ANIMHLP_.HelpRightLck);
					}
					else
					{
						helpwin_spr[(int)HELPOBJ_.RIGHTBTN].PlayAnim(5);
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
				helpwin_spr[(int)HELPOBJ_.RIGHTBTN].PlayAnim(5);
			}
		}
		
		// Page 0's three jump buttons go to pages 1, 2 and 3; a pressed button shifts its label 2
		// units right and down.
		if( helpPage == 0 )
		{
			for( int i=0; i < (int) 3; i++)
			{
				if( mUITouch.isClickRect(calctouchoffset(new Rect(hwinx[i+(int)HELPOBJ_.PAGEBTN2], hwiny[i+(int)HELPOBJ_.PAGEBTN2], 366, 92))) )
				{
					if( !mUITouch.isActiveRect(calctouchoffset(new Rect(hwinx[i+(int)HELPOBJ_.PAGEBTN2], hwiny[i+(int)HELPOBJ_.PAGEBTN2], 366, 92))) )
					{
						SoundManager.PlaySE( SoundManager.eSELabel.Menu_Msystem_execute );
						helpPage = (ushort)jumppage[i];
						helpwin_spr[(int)HELPOBJ_.PAGEBTN2 + i].PlayAnim(10);
						HelpWindowUpdate();
						mUITouch.ResetState();
					}
					else
					{
						helpwin_spr[(int)HELPOBJ_.PAGEBTN2 + i].PlayAnim(11);
						helpwintext[(int)HELPTEXT_.BTN2TITLE + i].transform.position = calcoffset(new Vector3(hwinx[i+(int)HELPOBJ_.PAGEBTN2] + 183 + 2, hwiny[i+(int)HELPOBJ_.PAGEBTN2] + 33-8+2 + langtextofsy, 13.94f ));
						
					}
				}
				else
				{
					helpwin_spr[(int)HELPOBJ_.PAGEBTN2 + i].PlayAnim(10);
					helpwintext[(int)HELPTEXT_.BTN2TITLE + i].transform.position = calcoffset(new Vector3(hwinx[i+(int)HELPOBJ_.PAGEBTN2] + 183, hwiny[i+(int)HELPOBJ_.PAGEBTN2] + 33-8+langtextofsy, 13.94f ));
				}
			}
		}
	}
	
	/// <summary>
	/// Pulses the four cursor corners outward and back on a 0.4-second cycle.
	/// </summary>
	private void cursoranim()
	{
		float	rand_xa;
		float	rand_ya;
		
		float videosize = 8.0f;

		// The offset grows from 0 to 8 over the first 0.2 seconds and shrinks back over the next
		// 0.2: at count 0.3, t = 0.1 gives 4.
		if( cursoranimcount >= 0.2f )
		{
			float t = 0.2f - (cursoranimcount - 0.2f);
			
			rand_xa = videosize * (t / 0.2f);
			rand_ya = videosize * (t / 0.2f);
		}
		else
		{
			rand_xa = videosize * (cursoranimcount / 0.2f);
			rand_ya = videosize * (cursoranimcount / 0.2f);
		}
		
		// Each corner moves diagonally away from the centre, so the box grows and shrinks evenly.
		CursorSpr[0].SetOffset(new Vector3(-rand_xa, rand_ya, 0));
		CursorSpr[1].SetOffset(new Vector3(rand_xa, rand_ya, 0));
		CursorSpr[2].SetOffset(new Vector3(-rand_xa, -rand_ya, 0));
		CursorSpr[3].SetOffset(new Vector3(rand_xa, -rand_ya, 0));
		
		cursoranimcount += Time.deltaTime;
		
		// Subtracting the period rather than zeroing keeps the leftover time, so the pulse does
		// not drift.
		if( cursoranimcount > 0.4f)
		{
			cursoranimcount -= 0.4f;
		}
		
	}

	/// <summary>
	/// Places the four corners around a 270x70 box, inset 4 units from the given top-left.
	/// </summary>
	private void setcursorpos(Vector3 ipos)
	{
		CursorSpr[0].transform.position = calcoffset(new Vector3(ipos.x + 4, ipos.y + 4, ipos.z));
		CursorSpr[1].transform.position = calcoffset(new Vector3(ipos.x + 270 + 4, ipos.y + 4, ipos.z));
		CursorSpr[2].transform.position = calcoffset(new Vector3(ipos.x + 4, ipos.y + 70 + 4, ipos.z));
		CursorSpr[3].transform.position = calcoffset(new Vector3(ipos.x + 270 + 4, ipos.y + 70 + 4, ipos.z));
		
		for( int i=0; i<4; i++ )
		{
			CursorSpr[i].Hide(false);
		}
	}

	/// <summary>
	/// Per-frame driver: reads touch, routes input, starts an exit fade once, then always draws.
	/// </summary>
	private void Update()
	{
		// Touch state is refreshed first so every handler in this frame sees the same input.
		mUITouch.Update();
		
		// Input is handled only after the fade-in finishes and while no overlay animation runs.
		if( mMainFlg && !mOnAnimation )
		{
			// The list and buttons are live only with no window open; otherwise only the open
			// window reacts.
			if( mIsHelpWinOpen == false && mIsRepWinOpen == false )
			{
				backbtnfunc();
				platefunc();
			}
			else
			{
				if( mIsRepWinOpen == true )
				{
					repwindowfunc();
				}
				else if( mIsHelpWinOpen == true )
				{
					helpwindowfunc();
				}
			}
		}

		if( mExitFlg )
		{
			// Fades to opaque white over 0.2 seconds; FadeOutDelegate then leaves the scene.
			Global.CameraFade.StartFade(
				new Color( 1.0f, 1.0f, 1.0f, 1 ),
				0.2f, FadeOutDelegate );
			mExitFlg = false;
			// Clearing mMainFlg stops all input for the rest of the fade.
			mMainFlg = false;
		}
		
		// Drawing runs every frame, even during fades and while windows are open.
		platedraw();
		helpwindowdraw();
		cursoranim();
	}
	
	/// <summary>
	/// Clones the text template for the current language; every text object on the screen comes
	/// from here.
	/// </summary>
	private SpriteText getInstantiate() {
		if (Global.LanguageType == Global.eLanguageType.JA) {
			return Instantiate(basetext) as SpriteText;
		}
		else {
			return Instantiate(basetextE) as SpriteText;
		}
	}
	
	/// <summary>
	/// Sets up the screen in order: touch limits, scaling, language, prefabs and sprites, then
	/// progress (S_Init), stars, the detail panel, and finally the fade-in that enables input.
	/// </summary>
	private void Start()
	{
		mUITouch.Start();
		// Horizontal and vertical flick limits are 128 and 52; 52 is half a row.
		mUITouch.SetFlicLimitX(128);
		mUITouch.SetFlicLimitY(52);

		Camera cam = CalcCamera.GetCamera;
		// Cameras 1024 pixels or wider use scale 1.125: world width 1280, both axis scales 4/3,
		// and a vertical offset of 53.33 that keeps the 640-high layout centred in 960.
		if (cam.pixelWidth >= 1024) {
			mYtouchscale = 1.125f;
			mBasewidth = 1440 / mYtouchscale;
			mBaseheight = 960f;
			mBaseScaleW = mBasewidth / 960;
			mBaseScaleH = (mBaseheight / 640) / mYtouchscale;
			mItemBaseScaleW = 1f;
			mItemBaseScaleH = 1f;
			mBaseOffsetY = (960 - 960f/mYtouchscale) / 2;
			textsize = 42.5f;
		}
		else {
			mYtouchscale = 1f;
			mBasewidth = 1440;
			mBaseheight = 960f;
			mBaseScaleW = mBasewidth / 960;
			mBaseScaleH = (mBaseheight / 640);
			mItemBaseScaleW = 1f;
			mItemBaseScaleH = 1f;
			mBaseOffsetY = 0;
		}

		// Language-dependent text size and the 2-unit text offset are set here, before any text is
		// created.
		isJP = Global.LanguageType == Global.eLanguageType.JA;
		langtextofsy = 0;
		if (!isJP) {
			if (cam.pixelWidth >= 1024) {
				textsize = 33.75f;
			}
			else {
				textsize = 38f;
			}
			langtextofsy = 2f;
		}

		PackedSprite animobject = PackedSprite.LoadFromResource("Prefabs/UI/UI_Chapter/UI_Chapter");
		PackedSprite helpobj = PackedSprite.LoadFromResource("Prefabs/UI/UI_Mingle/UI_MingleHelp");

		// On wide screens the DebugCamera's orthographic size is set to 512.
		if (mYtouchscale != 1){
			GameObject gb = GameObject.Find("DebugCamera");
			Camera gc = gb.GetComponent("Camera") as Camera;
			gc.orthographicSize = 512;
		}

		// The base frame uses texture-offset anchoring at the world origin instead of calcoffset.
		baseframe_spr = PackedSprite.Instantiate( PackedSprite.LoadFromResource(isJP ? "Prefabs/UI/UI_Chapter/ChapterBase" : "Prefabs/UI/UI_Chapter/ChapterBaseE")) as PackedSprite;
		baseframe_spr.CalcCamera = CalcCamera.GetCamera;
		baseframe_spr.anchor = SpriteRoot.ANCHOR_METHOD.TEXTURE_OFFSET;
		baseframe_spr.transform.position = new Vector3(0, 0, frame_distance);
		baseframe_spr.PlayAnim( (int)ANIMB_.BaseF );
		baseframe_spr.Hide(false);
		
		baseplate_spr = PackedSprite.Instantiate( PackedSprite.LoadFromResource("Prefabs/UI/UI_Chapter/ChapterBaseB") )as PackedSprite;
		baseplate_spr.CalcCamera = CalcCamera.GetCamera;
		baseplate_spr.transform.position = calcoffset(new Vector3(618, 80, base_distance));
		baseplate_spr.PlayAnim( (int)ANIMB_.BaseF );
		baseplate_spr.Hide(false);

		backbtn_spr = PackedSprite.Instantiate(animobject) as PackedSprite;
		backbtn_spr.CalcCamera = CalcCamera.GetCamera;
		backbtn_spr.transform.position = calcoffset(new Vector3(838, 4, onframe_distance));
		backbtn_spr.PlayAnim((int)ANIM_.Back_Off);
		backbtn_spr.Hide(false);

		helpbtn_spr = PackedSprite.Instantiate(animobject) as PackedSprite;
		helpbtn_spr.CalcCamera = CalcCamera.GetCamera;
		helpbtn_spr.transform.position = calcoffset(new Vector3(728, 4, onframe_distance));
		helpbtn_spr.PlayAnim(isJP ? (int)ANIM_.Help_Off : (int)ANIM_.Help_OffE);
		helpbtn_spr.Hide(false);

		int[] cursoranimno = { (int)ANIM_.ComCursor00, (int)ANIM_.ComCursor01, (int)ANIM_.ComCursor02, (int)ANIM_.ComCursor03 };
		for( int i=0; i<4; i++ )
		{
			CursorSpr[i] = PackedSprite.Instantiate(animobject) as PackedSprite;
			CursorSpr[i].CalcCamera = CalcCamera.GetCamera;
			CursorSpr[i].PlayAnim(cursoranimno[i]);
			CursorSpr[i].Hide(true);
		}
		// Detail sprites start hidden; detailupdate picks their animations and shows them.
		for( int i=0; i<5; i++ )
		{
			detailspr[i] = PackedSprite.Instantiate(animobject) as PackedSprite;
			detailspr[i].CalcCamera = CalcCamera.GetCamera;
			detailspr[i].Hide(true);
		}
		
		scrbar_spr = PackedSprite.Instantiate(animobject) as PackedSprite;
		scrbar_spr.CalcCamera = CalcCamera.GetCamera;
		scrbar_spr.PlayAnim((int)ANIM_.ScrBar1);
		scrbar_spr.transform.localScale = new Vector3(mItemBaseScaleW, mItemBaseScaleH, 1);
		scrbar_spr.Hide(true);
		
		scrtop_spr = PackedSprite.Instantiate(animobject) as PackedSprite;
		scrtop_spr.CalcCamera = CalcCamera.GetCamera;
		scrtop_spr.PlayAnim((int)ANIM_.ScrBar0);
		scrtop_spr.transform.localScale = new Vector3(mItemBaseScaleW, mItemBaseScaleH, 1);
		scrtop_spr.Hide(true);
		
		scrbtm_spr = PackedSprite.Instantiate(animobject) as PackedSprite;
		scrbtm_spr.CalcCamera = CalcCamera.GetCamera;
		scrbtm_spr.PlayAnim((int)ANIM_.ScrBar2);
		scrbtm_spr.Hide(true);

		// Plate animations per chapter in three groups of seven plus the secret chapter;
		// plateAnimNoE lists the E variants in the same order.
		ANIM_[] plateAnimNo = new ANIM_[SCENA_MAX]{
			ANIM_.Shiki_D1,		ANIM_.Shiki_D2,		ANIM_.Shiki_D3,		ANIM_.Shiki_D4,		ANIM_.Shiki_D5,		ANIM_.Shiki_D6,		ANIM_.Shiki_D7,
			ANIM_.Joshua_D1,	ANIM_.Joshua_D2,	ANIM_.Joshua_D3,	ANIM_.Joshua_D4,	ANIM_.Joshua_D5,	ANIM_.Joshua_D6,	ANIM_.Joshua_D7,
			ANIM_.Beat_D1,		ANIM_.Beat_D2,		ANIM_.Beat_D3,		ANIM_.Beat_D4,		ANIM_.Beat_D5,		ANIM_.Beat_D6,		ANIM_.Beat_D7,
			ANIM_.Secret,
		}	;
		ANIM_[] plateAnimNoE = new ANIM_[SCENA_MAX]{
			ANIM_.Shiki_D1E,	ANIM_.Shiki_D2E,	ANIM_.Shiki_D3E,	ANIM_.Shiki_D4E,	ANIM_.Shiki_D5E,	ANIM_.Shiki_D6E,	ANIM_.Shiki_D7E,
			ANIM_.Joshua_D1E,	ANIM_.Joshua_D2E,	ANIM_.Joshua_D3E,	ANIM_.Joshua_D4E,	ANIM_.Joshua_D5E,	ANIM_.Joshua_D6E,	ANIM_.Joshua_D7E,
			ANIM_.Beat_D1E,		ANIM_.Beat_D2E,		ANIM_.Beat_D3E,		ANIM_.Beat_D4E,		ANIM_.Beat_D5E,		ANIM_.Beat_D6E,		ANIM_.Beat_D7E,
			ANIM_.SecretE,
		};
		for( int i=0; i < SCENA_MAX; i++ )
		{
			plate_spr[i] = PackedSprite.Instantiate(animobject) as PackedSprite;
			plate_spr[i].CalcCamera = CalcCamera.GetCamera;

			plate_spr[i].PlayAnim( (int)(isJP ? plateAnimNo[i] : plateAnimNoE[i]) );
			// Starting positions use 104*i + 150; platedraw moves every plate to its scrolled
			// position on the first Update.
			plate_spr[i].transform.position = calcoffset(new Vector3(634, ybaundary*i+150, maskeditem_distance));
			plate_spr[i].Hide(false);
		}
		
		for( int i=0; i < reptext.Length; ++i)
		{
			reptext[i] = getInstantiate();
			reptext[i].CalcCamera = CalcCamera.GetCamera;
			reptext[i].SetCharacterSize(textsize);
			reptext[i].Hide(true);
			
			// reptext[1] is centred here, and detailupdate sets the same anchor again.
			if(i == 1) {
				reptext[i].SetAnchor(SpriteText.Anchor_Pos.Upper_Center);
				reptext[i].SetAlignment(SpriteText.Alignment_Type.Center);
			}
		}
		// reptext[2] (the index REPTEXT_.COMMENT gives) wraps at 418 layout units for non-Japanese
		// text.
		if( !isJP ) {
			reptext[(int)REPTEXT_.COMMENT].maxWidth = 418 * mBaseScaleW;
		}
		
		// The full-screen dark overlay starts inactive; helpwindowdraw activates it and sets its
		// alpha during window fades.
		blackscreen_spr = PackedSprite.Instantiate( PackedSprite.LoadFromResource("Prefabs/UI/UI_Item/UI_Plate") ) as PackedSprite;
		blackscreen_spr.CalcCamera = CalcCamera.GetCamera;
		blackscreen_spr.transform.localScale = new Vector3(85.333336f, 96, 1);
		blackscreen_spr.anchor = SpriteRoot.ANCHOR_METHOD.TEXTURE_OFFSET;
		// Depth 13.99 puts the overlay between the list layers (14 and above) and the window
		// sprites (13.98 and below).
		blackscreen_spr.transform.position = new Vector3(0, 0, 13.99f);
		blackscreen_spr.SetColor(new Color(0.5f, 0.5f, 0.5f,  1.0f ));
		blackscreen_spr.PlayAnim(20);
		blackscreen_spr.Hide(true);
		blackscreen_spr.gameObject.active = false;
		
		// Window sprites and texts are created inactive and turned on by the open functions.
		for( int i=0; i < (int) REPOBJ_.MAX; i++)
		{
			repwin_spr[i] = PackedSprite.Instantiate(helpobj) as PackedSprite;
			repwin_spr[i].CalcCamera = CalcCamera.GetCamera;
			repwin_spr[i].gameObject.active = false;
		}
		for( int i=0; i < (int) REPTEXT_.MAX; i++)
		{
			repwintext[i] = getInstantiate();
			repwintext[i].CalcCamera = CalcCamera.GetCamera;
			repwintext[i].SetCharacterSize(textsize);
			repwintext[i].gameObject.active = false;
		}
		if( !isJP ) {
			repwintext[(int)REPTEXT_.COMMENT].maxWidth = 692 * mBaseScaleW;
		}
		for( int i=0; i < (int) HELPOBJ_.MAX; i++)
		{
			helpwin_spr[i] = PackedSprite.Instantiate(helpobj) as PackedSprite;
			helpwin_spr[i].CalcCamera = CalcCamera.GetCamera;
			helpwin_spr[i].gameObject.active = false;
		}
		for( int i=0; i < (int) HELPTEXT_.MAX; i++)
		{
			helpwintext[i] = getInstantiate();
			helpwintext[i].CalcCamera = CalcCamera.GetCamera;
			helpwintext[i].SetCharacterSize(textsize);
			helpwintext[i].gameObject.active = false;
		}
		
		// Progress must be loaded before the star loop below reads nowStar.
		S_Init();
		
		// Creates one star sprite per set bit, in chapter-then-slot order; the 80-slot array fits
		// the 80 stars possible across all chapters.
		for( int i=0; i<SCENA_MAX; i++ )
		{
			int starpos = 252 - ( Global_GetChapterQuestMax((ushort)i) - 1 ) * 34;
			
			
			for( int j = 0; j < Global_GetChapterQuestMax((ushort)i); j++)
			{
				if( (Ms_Work.sceData[i].nowStar & (1 << j)) != 0 )
				{
					star_spr[mUsedStar] = PackedSprite.Instantiate(animobject) as PackedSprite;
					star_spr[mUsedStar].CalcCamera = CalcCamera.GetCamera;
					star_spr[mUsedStar].PlayAnim((int)ANIM_.Star);
					star_spr[mUsedStar].transform.position = calcoffset(new Vector3(starpos + (j * 34) + 634, 150+ybaundary*i+56, 18.999f));
					star_spr[mUsedStar].Hide(false);
					mUsedStar++;
				}
			}
		}
		
		// Fills the detail panel for the starting chapter before the fade reveals the screen.
		detailupdate();
		// Fades to transparent over 0.2 seconds; FadeinDelegate then enables input.
		Global.CameraFade.StartFade(
			new Color( 1.0f, 1.0f, 1.0f, 0 ),
			0.2f, FadeinDelegate );

		// Drops the local prefab reference so UnloadUnusedAssets can free assets no longer
		// referenced.
		animobject = null;
		Resources.UnloadUnusedAssets();
		
	}
	
	/// <summary>
	/// Enables input, clears touches made during the fade, and removes itself so the fade-end
	/// callback runs once.
	/// </summary>
	private void FadeinDelegate()
	{
		mMainFlg = true;
		mUITouch.ResetState();
		Global.CameraFade.RemoveFadeEndFunction(FadeinDelegate);
	}
	/// <summary>
	/// Releases the four message tables and the frame-rate target set in Awake, then leaves
	/// according to exit_mode.
	/// </summary>
	private void FadeOutDelegate()
	{
		TextTerminate();
		Global.ClearTargetFPS();
		switch(Ms_Work.exit_mode)
		{
		// Field exit: initialise the field on the stored map, run chapter setup, mark the field as
		// entered from here, then enter it.
		case (int)EXIT_.FLD:
			FieldManager.StaticInit((FieldMap.eIdx)Global.GetFieldParam().FldMap);
			ChapterInit.Init();
			Global.GetFieldParam().isFromField = true;
			FieldManager.Enter();
			break;

		// Back exit loads the UI_Top scene.
		case (int)EXIT_.MENUTOP:
			Application.LoadLevel("UI_Top");
			break;
		}
		// Removes itself so a later fade does not call it again.
		Global.CameraFade.RemoveFadeEndFunction(FadeOutDelegate);
	}
	
	private void Awake()
	{
		// Sets the frame-rate target; FadeOutDelegate clears it when leaving.
		Global.SetTargetFPS();
	}
	
	/// <summary>
	/// Destroys the four message tables this screen reads text from; it runs only from
	/// FadeOutDelegate, after all text has been set.
	/// </summary>
	private void TextTerminate()
	{
		MENU_SYSTEM_.Destroy();
		MENU_REPORTQUEST_.Destroy();
		MENU_REPORT_.Destroy();
		MENU_HELPMESS_.Destroy();
	}
}
