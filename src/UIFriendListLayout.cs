/*
 * Shows the stored friend-exchange records from MiscParam.GetMiscParam.friendData one at a time,
 * with a comment tab and a deck/badge tab, a scrolling list window for jumping to or deleting a
 * record, and a three-page help window. Start sorts the records newest first through
 * makefriendlist and builds three copies of the detail panel (current, next, previous) so a
 * horizontal slide can show the neighbours; reportupdate refills them after each page change.
 * Update reads touches only after the fade-in and routes them to buttonfunc/detailfunc or to the
 * open modal window. Positions are written in a 960×640 layout and converted by calcoffset and
 * calctouchoffset.
 */
using UnityEngine;

public class UIFriendListLayout : MonoBehaviour
{
	/// <summary>
	/// Animation ordinals of the UI_Friend pack and the FriendBase prefabs; the trailing numbers
	/// give each entry's ordinal. Code relies on this order: listobjA stores raw ordinals from it,
	/// the list and popup buttons play listobjA[x]+1 for their pressed frame, so every ...On entry
	/// must directly follow its ...Off entry, and rankchar/rankcharE hold ComRankS followed by
	/// ComRankA to ComRankE.
	/// </summary>
	enum ANIM_ {
		BaseB,
		WinDetail,
		CmtOff,
		CmtOn,
		DeckOff,
		DeckOn,
		IcoTwit,
		
		ComRankA,//7
		ComRankB,
		ComRankC,
		ComRankD,
		ComRankE,
		ComRankS,

		LeftOff,//13
		LeftOn,
		RightOff,
		RightOn,

		ComBackOff,//17
		ComBackOn,
		ComHelpOff,
		ComHelpOn,

		Star,//21

		ComLeftTouch,//22
		ComRightTouch,

		HelpCloseOff,//24
		HelpCloseOn,// ~ 25
		
		FriListOff, // ~ 26
		FriListOn,// ~ 27	
		
		ListBaseF,// ~ 28
		ListBaseB,// ~ 29
		ListPlate,// ~ 30
		ListCur00,// ~ 31
		ListCur01,// ~ 32
		ListCur02,// ~ 33
		ListCur03,// ~ 34
		ListDelOff,// ~ 35
		ListDelOn,// ~ 36
		CancelOff,// ~ 37
		CancelOn,// ~ 38
		OkOff,// ~ 39
		OkOn,// ~ 40
		
		ListDelOffE,// ~ 41
		ListDelOnE,// ~ 42
		WinDetailE,// ~ 43
		CancelOffE,// ~ 44
		CancelOnE,// ~ 45

		CmtOffE,// ~ 46
		CmtOnE,// ~ 47
		DeckOffE,// ~ 48
		DeckOnE,// ~ 49

		ComHelpOffE,// ~ 50
		ComHelpOnE,// ~ 51
		OkOffE,// ~ 52
		OkOnE,// ~ 53

		ComRankAE,// ~ 54
		ComRankBE,// ~ 55
		ComRankCE,// ~ 56
		ComRankDE,// ~ 57
		ComRankEE,// ~ 58
		ComRankSE,// ~ 59

		ComScrollbar0,// ~ 60
		ComScrollbar1,// ~ 61
		ComScrollbar2,// ~ 62
	};

	/// <summary>
	/// Animation order of the UI_MingleHelp pack. The help code plays raw numbers, not these names:
	/// 1 to 3 are HelpLeftLck/Off/On, 4 to 6 the right arrow, 7 to 9 the top button, 10 and 11 the
	/// page plates, 12 and 13 the close button, and 17 to 19 the E top button, so reordering this
	/// enum means changing those literals as well.
	/// </summary>
	enum ANIMHLP_ {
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
	};

	/// <summary>
	/// Animation order of the BadgeParts pack. plateb picks DeckAB..DeckDB (0 to 3) and bdgcover
	/// picks CoverA..CoverD (4 to 7) by the record's equipDeck, Count1..Count6 label the six badge
	/// slots, and the E entries are the art used when the language is not Japanese.
	/// </summary>
	public enum BadgeParts_ {
		DeckAB,
		DeckBB,
		DeckCB,
		DeckDB,
		CoverA,
		CoverB,
		CoverC,
		CoverD,
		BarS,
		BaseBarS,
		Count1,
		Count2,
		Count3,
		Count4,
		Count5,
		Count6,
		PlateLV,
		Sub,
		Alw,
		Count1E,
		Count2E,
		Count3E,
		Count4E,
		Count5E,
		Count6E,
		PlateLVE,
		SubE,
		AlwE,
	};

	/// <summary>
	/// Slots of listwinspr and of the parallel tables listobjX, listobjY, listobjZ and listobjA;
	/// MAX (25) is their shared length. PLATE00..06 and TWET00..06 are the seven row plates and
	/// their icons, CURSOR00..03 the four cursor corners, and DELWIN onward the delete
	/// confirmation, which ListWindowSet keeps inactive until the delete button is released.
	/// </summary>
	enum LISTOBJ_ {
		WINDOWB,
		WINDOWF,
		CLOSEBTN,
		DELETEBTN,
		PLATE00,
		PLATE01,
		PLATE02,
		PLATE03,
		PLATE04,
		PLATE05,
		PLATE06,
		TWET00,
		TWET01,
		TWET02,
		TWET03,
		TWET04,
		TWET05,
		TWET06,
		CURSOR00,
		CURSOR01,
		CURSOR02,
		CURSOR03,
		DELWIN,
		CANCELBTN,
		OKBTN,
		MAX,
	};

	/// <summary>
	/// Slots of listwintext (16 entries): the window title, a number and a date for each of seven
	/// visible rows, and the delete popup title. ListWindowSet uses the NUM00..NUM06 range (1 to 7)
	/// to pick the right-aligned row numbers.
	/// </summary>
	enum LISTTEXT_ {
		TITLE,
		NUM00,
		NUM01,
		NUM02,
		NUM03,
		NUM04,
		NUM05,
		NUM06,
		DATE00,
		DATE01,
		DATE02,
		DATE03,
		DATE04,
		DATE05,
		DATE06,
		DELTITLE,
		MAX,
	};

	/// <summary>
	/// Slots of helpwin_spr and of hwinx, hwiny, hwina and hwind, which all use these values as
	/// index. PAGEBTN2 and PAGEBTN3 are the jump buttons shown only on help page 0, reached in the
	/// help code as 4+i.
	/// </summary>
	enum HELPOBJ_ {
		WINDOW,
		CLOSEBTN,
		LEFTBTN,
		RIGHTBTN,
		PAGEBTN2,
		PAGEBTN3,
		FRAMETOP,
		FRAMEMID,
		FRAMEBTM,
		TOPBTN,
		MAX,
	};

	/// <summary>
	/// Slots of helpwintext; BTN2TITLE and BTN3TITLE label the two jump buttons and are reached as
	/// BTN2TITLE+i.
	/// </summary>
	enum HELPTEXT_ {
		TITLE,
		PAGE,
		COMMNENT,
		BTN2TITLE,
		BTN3TITLE,
		MAX,
	};

	enum DT_ {
		Name1,
		Page
	};

	/// <summary>
	/// Per-panel slots of the detailtext font sprites. Each panel owns Page (3) consecutive
	/// entries, so panel k's name, second name and comment sit at k*3+Name1, k*3+Name2 and
	/// k*3+Comment; panel 0 is the current record, 1 the next and 2 the previous, which gives
	/// detailtext its nine entries.
	/// </summary>
	enum DTS_ {
		Name1,
		Name2,
		Comment,
		Page
	};

	/// <summary>
	/// mMainFlg turns on in FadeinDelegate and off when the exit fade starts, so Update reads
	/// touches only between the two fades; mExitFlg, set by the back button, is consumed by the
	/// next Update to start that exit fade.
	/// </summary>
	private	bool	mMainFlg;
	private	bool	mExitFlg;

	/// <summary>
	/// Extra downward text offset in layout units for non-Japanese fonts; Start copies enofsy into
	/// langtextofsy, which most text y positions add.
	/// </summary>
	private const float enofsy = 2.0f;
	private const float jpofsy = 0.0f;
	public  SpriteText	textbase;
	public  SpriteText	textbaseE;

	/// <summary>
	/// Layout-to-world factors set once in Start and read by calcoffset. On a camera at least 1024
	/// pixels wide mYtouchscale is 1.125, giving mBasewidth 1280, both scales 4/3 and mBaseOffsetY
	/// about 53.3; otherwise they are 1440, 1.5, 1.5 and 0. mYtouchscale is static and also
	/// switches calctouchoffset, offsetx and offsety.
	/// </summary>
	private float mBasewidth;
	private float mBaseheight;
	private float mBaseScaleW;
	private float mBaseScaleH;
	private float mBaseOffsetY;
	public static float mYtouchscale;
	
	/// <summary>
	/// Z depths used for layering the scene's layers. When the delete confirmation opens, hide_spr
	/// is moved from 14.85 to about 14.41, between the list plates (about 14.7) and the popup
	/// window and buttons (14.4 and 14.3), so these values and the small offsets added to them must
	/// keep that order.
	/// </summary>
	private const float base_distance = 20.0f;
	private const float maskeditem_distance = 19.0f;
	private const float frame_distance = 18.0f;
	private const float item_distance = 17.0f;
	private const float mainframe_distance = 16.0f;
	private const float onframe_distance = 15.0f;
	private const float floating_distance = 14.0f;

	/// <summary>
	/// Layout positions in 960×640 coordinates. platedis (70) is the row pitch of the list window
	/// and the unit of mItemListTop, where row r starts at r*70; deckxofs shifts the whole deck tab
	/// left by 52.
	/// </summary>
	private const int	lwinposX = 68;
	private const int	lwinposY = 24;
	private const int	platedis = 70;
	private const int	platetop = 106;
	private const int	platex = 100;
	private const int	tweetx = 804;
	private const int	tweety = 118;
	private const int	charaposx = 828;
	private const int	charaposy = 560;
	public const int	deckxofs = -52;

	private PackedSprite	bg_spr;
	private PackedSprite	bg_back_spr;
	/// <summary>
	/// Two background windows for the detail area; detaildraw places one under the current page and
	/// the other on the side the sliding page comes from.
	/// </summary>
	private PackedSprite[]	detail_win_spr = new PackedSprite[2];
	private PackedSprite	backbtnspr;
	private PackedSprite	helpbtnspr;
	private PackedSprite	combtnspr;
	private PackedSprite	deckbtnspr;
	private PackedSprite	listbtnspr;
	private PackedSprite	leftbtn_spr;
	private PackedSprite	rightbtn_spr;
	private PackedSprite[]	rank_spr = new PackedSprite[6];
	private PackedSprite	deck_b_spr;
	private PackedSprite	deck_f_spr;
	private PackedSprite	lefttouch_spr;
	private PackedSprite	righttouch_spr;
	private PackedSprite[]	tweet_spr = new PackedSprite[2];
	private PackedSprite	deck_b_spr2;
	private PackedSprite	deck_f_spr2;
	private PackedSprite	deck_b_spr3;
	private PackedSprite	deck_f_spr3;
	private PackedSprite	hide_spr;
	private PackedSprite	scrbar_spr;
	private PackedSprite	scrtop_spr;
	private PackedSprite	scrbtm_spr;
	/// <summary>
	/// Six badge slots per panel, index 0 to 5, each made of badge art, slot number or cover, level
	/// plate, star, level text, sub marker and bar sprite.
	/// </summary>
	private PackedSprite[]	badge_spr = new PackedSprite[6];
	private PackedSprite[]  badgenum_spr = new PackedSprite[6];
	private PackedSprite[]  badgelv_spr = new PackedSprite[6];
	private PackedSprite[]	badgestar_spr = new PackedSprite[6];
	private PackedSprite[]	badgesub_spr = new PackedSprite[6];
	private PackedSprite[]  badgebp_spr = new PackedSprite[6];
	
	private const string	basestr = "Prefabs/UI/UI_Friend/FriendBase";
	private const string	basestrE = "Prefabs/UI/UI_Friend/FriendBaseE";
	private const string	meswin = "Prefabs/UI/UI_Friend/FriendMesWin";
	private const string	badgepartsstr = "Prefabs/UI/UI_Badge/BadgeParts";
	
	private SpriteText[]	rank_text = new SpriteText[9];
	private SpriteText[] 	detail_text = new SpriteText[2];
	private SpriteText[]	badgelvtext = new SpriteText[6];
	/// <summary>
	/// Nine font sprites (three panels times DTS_.Page). The list window borrows entries 0 to 6 for
	/// row names, chosen by entry index modulo 7, and entry 7 for the delete message, so every use
	/// sets area and line-break mode again before printing.
	/// </summary>
	private GameObject[]	detailtext = new GameObject[(int)DTS_.Page * 3];
	
	/// <summary>
	/// The plain, 2 and 3 families (sprites, detail_text, badgelvtext) are three copies of the same
	/// panel: plain for the current record at slide offset 0, 2 for the next record at +960 and 3
	/// for the previous record at -960.
	/// </summary>
	private PackedSprite[]	chara_spr = new PackedSprite[3];
	private PackedSprite[]	tweet_spr2 = new PackedSprite[2];
	private PackedSprite[]	badge_spr2 = new PackedSprite[6];
	private PackedSprite[]  badgenum_spr2 = new PackedSprite[6];
	private PackedSprite[]  badgelv_spr2 = new PackedSprite[6];
	private PackedSprite[]	badgestar_spr2 = new PackedSprite[6];
	private PackedSprite[]	badgesub_spr2 = new PackedSprite[6];
	private PackedSprite[]  badgebp_spr2 = new PackedSprite[6];
	private SpriteText[] 	detail_text2 = new SpriteText[1];
	private SpriteText[]	badgelvtext2 = new SpriteText[6];
	
	private PackedSprite[]	tweet_spr3 = new PackedSprite[2];
	private PackedSprite[]	badge_spr3 = new PackedSprite[6];
	private PackedSprite[]  badgenum_spr3 = new PackedSprite[6];
	private PackedSprite[]  badgelv_spr3 = new PackedSprite[6];
	private PackedSprite[]	badgestar_spr3 = new PackedSprite[6];
	private PackedSprite[]	badgesub_spr3 = new PackedSprite[6];
	private PackedSprite[]  badgebp_spr3 = new PackedSprite[6];
	
	private PackedSprite[]  helpwin_spr = new PackedSprite[10];
	private SpriteText[] 	detail_text3 = new SpriteText[1];
	private SpriteText[]	badgelvtext3 = new SpriteText[6];
	private SpriteText[] 	helpwintext = new SpriteText[(int)HELPTEXT_.MAX];
	private PackedSprite[] 	listwinspr = new PackedSprite[25];
	private SpriteText[] 	listwintext = new SpriteText[16];

	/// <summary>
	/// Bar colours: orange marks a badge with badgeLV -1 (shown with a star), white one with a
	/// numeric level.
	/// </summary>
	private Color			Col_Orange=new Color(1.0f,0.6f,0.1f,1);
	private Color			Col_White=new Color(1,1,1,1);

	/// <summary>
	/// Layout x of each LISTOBJ_ slot. listobjY, listobjZ (added to 14.8) and listobjA follow the
	/// same index; plate rows step 70 in y from 106, tweet icons step 70 from 118, and
	/// listitemupdate subtracts the sub-row scroll from these y values.
	/// </summary>
	private int[]	listobjX = new int[25] {
		 86,//0
		 68,
		790,
		 98,
		100,//4
		100,
		100,
		100,
		100,
		100,
		100,// 10
		804,
		804,
		804,
		804,
		804,// 15
		804,
		804,
		 98,
		832,
		 98,// 20
		832,
		158,
		190,
		510,
	};

	private	int[]	listobjY = new int[25] {
		 70,//0
		 24,
		 32,
		544,
		106,//4
		176,
		246,
		316,
		386,
		456,
		526,// 10
		118,
		188,
		258,
		328,
		398,// 15
		468,
		538,
		104,
		104,
		146,// 20
		146,
		180,
		378,
		378,
	};

	private	float[]	listobjZ = new float[25] {
		  0.0f,//0
		 -0.2f,
		 -0.3f,
		 -0.3f,
		 -0.1f,//4
		 -0.1f,
		 -0.1f,
		 -0.1f,
		 -0.1f,
		 -0.1f,
		 -0.1f,// 10
		 -0.15f,
		 -0.15f,
		 -0.15f,
		 -0.15f,
		 -0.15f,// 15
		 -0.15f,
		 -0.15f,
		 -0.3f,
		 -0.3f,
		 -0.3f,// 20
		 -0.3f,
		 -0.4f,
		 -0.5f,
		 -0.5f,
	};

	/// <summary>
	/// Animation of each LISTOBJ_ slot as an ANIM_ ordinal: 29/28 list bases, 24 HelpCloseOff, 35
	/// ListDelOff, 30 ListPlate, 6 IcoTwit, 31 to 34 cursor corners, 37 CancelOff, 39 OkOff;
	/// DELWIN's 0 refers to the FriendMesWin pack it is cloned from.
	/// </summary>
	private	int[]	listobjA = new int[25] {
		29,//0
		28,
		24,
		35,
		30,//4
		30,
		30,
		30,
		30,
		30,
		30,//10
		 6,
		 6,
		 6,
		 6,
		 6,//15
		 6,
		 6,
		31,
		32,
		33,//20
		34,
		 0,
		37,
		39,
	};

	#region Esper_Get
	/// <summary>
	/// Point thresholds for the eleven ESP rank names; Get_EspRankName returns the index of the
	/// first threshold reached, counting down from ESP_RANK_1_PT.
	/// </summary>
	public const int	ESP_RANK_1_PT = 10000;
	public const int	ESP_RANK_2_PT = 7000;
	public const int	ESP_RANK_3_PT = 5000;
	public const int	ESP_RANK_4_PT = 3000;
	public const int	ESP_RANK_5_PT = 2000;
	public const int	ESP_RANK_6_PT = 1000;
	public const int	ESP_RANK_7_PT = 500;
	public const int	ESP_RANK_8_PT = 300;
	public const int	ESP_RANK_9_PT = 200;
	public const int	ESP_RANL_10_PT = 100;
	public const int	ESP_RANL_11_PT = 0;
	
	/// <summary>
	/// Thresholds read by GetApp_EspPoint, which uses A to D here and ESP_RANK_1_PT for its top
	/// band.
	/// </summary>
	public const int	ESP_POINT_S_PT = 10000;
	public const int	ESP_POINT_A_PT = 5000;
	public const int	ESP_POINT_B_PT = 3000;
	public const int	ESP_POINT_C_PT = 2000;
	public const int	ESP_POINT_D_PT = 1000;
	public const int	ESP_POINT_E_PT = 0;
	
	/// <summary>
	/// Per-mille thresholds (1000 means 100.0%) for the noise, master badge and item grades; each
	/// GetApp_ method returns 0 for S down to 5 for E.
	/// </summary>
	public const int	PER_POINT_S_PT = 1000;
	public const int	PER_POINT_A_PT = 800;
	public const int	PER_POINT_B_PT = 600;
	public const int	PER_POINT_C_PT = 400;
	public const int	PER_POINT_D_PT = 200;
	public const int	PER_POINT_E_PT = 0;
	
	/// <summary>
	/// Reference time in seconds, 19 h 40 min = 70800 s, that GetApp_timeAttack divides by.
	/// </summary>
	const int			FINALTIMEATTACK_ENEMYTYME = (19 * 3600 + 40 * 60);
	
	/// <summary>
	/// Espランク名を取得
	/// </summary>
	/// <returns>The esp rank name.</returns>
	/// <param name="espPoint">Esp point.</param>
	private ushort Get_EspRankName(uint espPoint)
	{
		// Example: 6000 points fails the 10000 and 7000 tests and meets 5000, giving 2; under 100
		// points gives 10. Rank 0 also needs the value to be at most 141421356, so anything larger
		// falls through to rank 1. The caller adds the result to message 135 to pick the rank
		// name.
		ushort rank;
		
		if( espPoint >= ESP_RANK_1_PT && espPoint <= 141421356 ) rank = 0;
		else if( espPoint >= ESP_RANK_2_PT ) rank = 1;
		else if( espPoint >= ESP_RANK_3_PT ) rank = 2;
		else if( espPoint >= ESP_RANK_4_PT ) rank = 3;
		else if( espPoint >= ESP_RANK_5_PT ) rank = 4;
		else if( espPoint >= ESP_RANK_6_PT ) rank = 5;
		else if( espPoint >= ESP_RANK_7_PT ) rank = 6;
		else if( espPoint >= ESP_RANK_8_PT ) rank = 7;
		else if( espPoint >= ESP_RANK_9_PT ) rank = 8;
		else if( espPoint >= ESP_RANL_10_PT ) rank = 9;
		else rank = 10;
		
		return rank;
	}
	
	/// <summary>
	/// アプリに表示するEspランク
	/// </summary>
	/// <returns>The app esp rank.</returns>
	/// <param name="espPoint">Esp point.</param>
	private ushort GetApp_EspRank(uint espPoint)
	{
		// Folds the same bands into six display grades: 10000 and up is 0 (S), 3000 to 9999 is 1,
		// 1000 to 2999 is 2, 300 to 999 is 3, 200 to 299 is 4 and below 200 is 5, so 6000 points
		// gives 1. The callers index the six-entry rankchar with it.
		ushort rank;
		
		if( espPoint >= ESP_RANK_1_PT && espPoint <= 141421356 ) rank = 0;
		else if( espPoint >= ESP_RANK_2_PT ) rank = 1;
		else if( espPoint >= ESP_RANK_3_PT ) rank = 1;
		else if( espPoint >= ESP_RANK_4_PT ) rank = 1;
		else if( espPoint >= ESP_RANK_5_PT ) rank = 2;
		else if( espPoint >= ESP_RANK_6_PT ) rank = 2;
		else if( espPoint >= ESP_RANK_7_PT ) rank = 3;
		else if( espPoint >= ESP_RANK_8_PT ) rank = 3;
		else if( espPoint >= ESP_RANK_9_PT ) rank = 4;
		else if( espPoint >= ESP_RANL_10_PT ) rank = 5;
		else rank = 5;
		
		return rank;
	}
	
	/// <summary>
	/// Espポイント ByアプリランクE 平均
	/// </summary>
	/// <returns>The app esp point.</returns>
	/// <param name="espPoint">Esp point.</param>
	private ushort GetApp_EspPoint(uint espPoint)
	{
		ushort rank;
		
		// Grades raw points: 10000 and up (with the same upper cap) is 0, 5000 is 1, 3000 is 2,
		// 2000 is 3, 1000 is 4 and anything lower 5; for example 2500 points gives 3.
		if( espPoint >= ESP_RANK_1_PT && espPoint <= 141421356 ) rank = 0;
		else if( espPoint >= ESP_POINT_A_PT ) rank = 1;
		else if( espPoint >= ESP_POINT_B_PT ) rank = 2;
		else if( espPoint >= ESP_POINT_C_PT ) rank = 3;
		else if( espPoint >= ESP_POINT_D_PT ) rank = 4;
		else rank = 5;
		
		return rank;
	}
	
	/// <summary>
	/// ノイズパーセント
	/// </summary>
	/// <returns>The per noize report.</returns>
	/// <param name="noizeNum">Noize number.</param>
	private string GetPer_NoizeReport(uint noizeNum)
	{
		// Works in tenths of a percent of noizeNum out of 96, then prints whole and tenths parts:
		// 48 gives per 500 and "50.0", while 1 gives about 10.42 and "1.0". The decimal is
		// truncated, not rounded.
		float per = (float)noizeNum * 1000 / 96;
		string perStr = ((int)(per / 10)).ToString() + "." + ((int)(per % 10)).ToString("0");
		return perStr;
	}
	
	/// <summary>
	/// Byランクアプリランク変換
	/// </summary>
	/// <returns>The pp noize report.</returns>
	/// <param name="noizePer">Noize per.</param>
	private ushort GetApp_NoizeReport(uint noizePer)
	{
		ushort rank;
		
		// Takes the per-mille value the caller computes as noizeNumber*1000/96; 77 reports give
		// 802 and grade 1, and 96 or more give 1000 or above and grade 0.
		if( noizePer >= PER_POINT_S_PT ) rank = 0;
		else if( noizePer >= PER_POINT_A_PT ) rank = 1;
		else if( noizePer >= PER_POINT_B_PT ) rank = 2;
		else if( noizePer >= PER_POINT_C_PT ) rank = 3;
		else if( noizePer >= PER_POINT_D_PT ) rank = 4;
		else rank = 5;
		
		return rank;
	}
	
	/// <summary>
	/// マスターバッジ獲得率
	/// </summary>
	/// <returns>The per master badge.</returns>
	/// <param name="mstBdgNum">Mst BDG number.</param>
	private string GetPer_MasterBadge(uint mstBdgNum)
	{
		// Same tenths-of-a-percent formatting as GetPer_NoizeReport but out of 304, and the
		// division happens in uint before the float cast, so per is already whole: 100 badges give
		// 100000/304 = 328 and "32.8".
		float per = (float)((mstBdgNum * 1000)/ 304);
		string perStr = ((int)(per / 10)).ToString() + "." + ((int)(per % 10)).ToString("0");
		return perStr;
	}
	
	/// <summary>
	/// アプリケーション マスターバッジ
	/// </summary>
	/// <returns>The app master badge.</returns>
	/// <param name="mstBdgPer">Mst BDG per.</param>
	private ushort GetApp_MasterBadge(uint mstBdgPer)
	{
		ushort rank;
		
		// Grades the per-mille value the caller computes as masterBadgeNumber*1000/304 against the
		// PER_POINT thresholds.
		if( mstBdgPer >= PER_POINT_S_PT ) rank = 0;
		else if( mstBdgPer >= PER_POINT_A_PT ) rank = 1;
		else if( mstBdgPer >= PER_POINT_B_PT ) rank = 2;
		else if( mstBdgPer >= PER_POINT_C_PT ) rank = 3;
		else if( mstBdgPer >= PER_POINT_D_PT ) rank = 4;
		else rank = 5;
		
		return rank;
	}
	
	/// <summary>
	/// アイテム獲得データ
	/// </summary>
	/// <returns>The per item data.</returns>
	/// <param name="itemNum">Item number.</param>
	private string GetPer_ItemData(uint itemNum)
	{
		// Same formatting with the denominator from Item.ItemParam.GetItemMax(); the multiply and
		// divide run in long, so the factor of 1000 cannot wrap a uint, and the quotient is whole
		// before it becomes float.
		float per = (float)(((long)itemNum * 1000)/ (long)Item.ItemParam.GetItemMax());
		string perStr = ((int)(per / 10)).ToString() + "." + ((int)(per % 10)).ToString("0");
		return perStr;
	}
	
	/// <summary>
	/// アプリケーションでアイテム獲得データ 
	/// </summary>
	/// <returns>The app item data.</returns>
	/// <param name="itemNumPer">Item number per.</param>
	private ushort GetApp_ItemData(uint itemNumPer)
	{
		ushort rank;
		
		// Grades the per-mille item value the caller computes with GetItemMax() as denominator,
		// using the PER_POINT thresholds.
		if( itemNumPer >= PER_POINT_S_PT ) rank = 0;
		else if( itemNumPer >= PER_POINT_A_PT ) rank = 1;
		else if( itemNumPer >= PER_POINT_B_PT ) rank = 2;
		else if( itemNumPer >= PER_POINT_C_PT ) rank = 3;
		else if( itemNumPer >= PER_POINT_D_PT ) rank = 4;
		else rank = 5;
		
		return rank;
	}
	#endregion
	
	/// <summary>
	/// タイムアタック
	/// </summary>
	/// <returns>The num time attack.</returns>
	/// <param name="timeAttack">Time attack.</param>
	private string GetNum_timeAttack(uint timeAttack)
	{
		// Formats seconds as hours:minutes:hundredths-of-a-minute. 3725 s gives h 1, leaves 125 s
		// for m 2, leaves 5 s and s = 500/60 = 8, so "1:02:08"; the last field runs 00 to 98 for 0
		// to 59 seconds.
		uint h,m,s;
		uint time = timeAttack;
		
		// At 100 hours or more the display saturates at "99:59:99".
		if(time >= 100 * 3600)
		{
			h = 99; m= 59; s = 99;
		} else {
			h = time / 3600; time %= 3600;
			m = time / 60; time %= 60;
			s = (time * 100) / 60;
		}
		
		if( h > 99 ) h = 99;
		string timeAtc = h.ToString() + ":" + m.ToString("00") + ":" + s.ToString("00");
		
		return timeAtc;
	}
	
	/// <summary>
	/// アプリタイムアタック
	/// </summary>
	/// <returns>The app time attack.</returns>
	/// <param name="timeAttack">Time attack.</param>
	private short GetApp_timeAttack(uint timeAttack)
	{
		// Zero means no recorded time; callers show message 27 and hide the grade icon when they
		// get -1.
		if( (uint)timeAttack == 0 ) return -1;
		
		short rank;
		
		float time = (int)timeAttack;
		float finalTime = FINALTIMEATTACK_ENEMYTYME;
		// Grades by the ratio to FINALTIMEATTACK_ENEMYTYME: under 1 is 0, then each further
		// quarter costs a grade. Example: 92040 s gives 92040/70800 = 1.3, under 1.5, so 2; twice
		// the reference or more gives 5.
		float tempTime = time / finalTime;
		
		if( tempTime < 1 ) rank = 0;
		else if( tempTime < 1.25d ) rank = 1;
		else if( tempTime < 1.50d ) rank = 2;
		else if( tempTime < 1.75d ) rank = 3;
		else if( tempTime < 2.00d ) rank = 4;
		else rank = 5;
		
		return rank;
	}

	/// <summary>
	/// Touch state for the scene. Update calls its Update once a frame before any handler reads it,
	/// and handlers call ResetState or ResetFlick after acting so one gesture does not trigger
	/// twice.
	/// </summary>
	private	UITouchControl	mUITouch = new UITouchControl();

	private	bool	mIsHelpWinOpen;
	/// <summary>
	/// Help window layout per HELPOBJ_ slot: hwinx and hwiny position, hwina the ANIMHLP_
	/// animation, hwind a z offset added to 13.98.
	/// </summary>
	private int[]	hwinx = new int[10] {	96,
											760,
											108,
											720,
											112,
											482,
											106,
											106,
											106,
											604,
	};

	private int[]	hwiny = new int[10] {	   6,
											  16,
											 574,
											 574,
											 260,
											 260,
											 248,
											 254,
											 556,
											  16,
	};

	private int[]	hwina = new int[10] {	0,
											12,
											1,
											5,
											10,
											10,
											16,
											15,
											14,
											7,
	};

	private float[]	hwind = new float[10] {	0.0f,
											 -0.01f,
											 -0.01f,
											 -0.01f,
											 -0.03f,
											 -0.03f,
											 -0.02f,
											 -0.02f,
											 -0.02f,
											 -0.01f,
	};

	/// <summary>
	/// Pages opened by the two jump buttons on help page 0; message 87 plus the page number is both
	/// the button title and that page's title.
	/// </summary>
	private	int[]	jumppage = new int[2] { 1, 2, };

	public const int	HELP_PAGE_MAX = 3;

	/// <summary>
	/// Per-step alpha of the dimming plate, indexed by (int)mHideAnimCount-1 in HideAnimation:
	/// fadeback while a window opens, faderev while it closes.
	/// </summary>
	private	float[]	fadeback = new float[8] { 0.125f, 0.25f, 0.375f, 0.5f, 0.625f, 0.75f, 0.875f, 64.0f };
	private	float[]	faderev = new float[8] { 0.875f, 0.75f, 0.625f, 0.5f, 0.375f, 0.25f, 0.125f, 0.0f };

	/// <summary>
	/// Help page shown, 0 to HELP_PAGE_MAX-1; it survives closing the help window, so reopening
	/// shows the last page viewed.
	/// </summary>
	private int		helpPage;
	public	float	mHideAnimCount = 0.0f;
	
	/// <summary>
	/// 0 shows the comment tab and 1 the deck/badge tab; buttonfunc switches it and detaildraw lays
	/// out the panels by it.
	/// </summary>
	private int	mActivePage=0;

	/// <summary>
	/// Positions of the six grade icons, two columns of three rows, matching the six switch cases
	/// in Start and reportupdate; textposx/textposy place the nine rank_text lines, 0 being the
	/// centred rank name and the rest right-aligned values.
	/// </summary>
	private	int[]	rankposx = new int[6] { 432, 902, 432, 902, 432, 902, };
	private	int[]	rankposy = new int[6] { 124, 124, 176, 176, 228, 228, };

	private	int[]	textposx = new int[9] {300,
											856,
											300,
											398,
											770,
											868,
											300,
											398,
											868,
	};

	private	int[]	textposy = new int[9] {122,
											122,
											174,
											174,
											174,
											174,
											226,
											226,
											226,
	};

	/// <summary>
	/// Grade 0 to 5 to ANIM_ ordinal: 12 is ComRankS and 7 to 11 are ComRankA to ComRankE;
	/// rankcharE holds the E variants 59 and 54 to 58 in the same order.
	/// </summary>
	private	int[]	rankchar = new int[6] { 12, 7, 8, 9, 10, 11 };
	private	int[]	rankcharE = new int[6] { 59, 54, 55, 56, 57, 58 };

	/// <summary>
	/// Indexed by equipDeck 0 to 3: platef names animations of the UI_Result pack for the deck
	/// front, plateb the DeckAB..DeckDB parts behind it and bdgcover the CoverA..CoverD parts for
	/// covered badge slots.
	/// </summary>
	private	int[]	platef = new int[4] { 8, 9, 10, 11 };
	private	int[]	plateb = new int[4] { 0, 1, 2, 3 };
	private	int[]	bdgcover = new int[4] { 4, 5, 6, 7 };

	/// <summary>
	/// friendData slot numbers of the shown record and its wrap-around neighbours, -1 until
	/// makefriendlist finds a record; mFriendPage is the 1-based position of the shown record in
	/// mFriendIndex and mFriendMax the number of stored records.
	/// </summary>
	private	int		mFriendNo=-1;
	private	int		mFriendNext=-1;
	private	int		mFriendPage=0;
	private	int		mFriendBefore=-1;
	private	int		mFriendMax=0;

	private float	textsize = 48.0f;

	/// <summary>
	/// scrollbar_alpha moves toward scrollbar_dest at 1/scrollbar_time per second, so a full fade
	/// in or out takes 0.2 s.
	/// </summary>
	private float	scrollbar_alpha = 0.0f;
	private float	scrollbar_dest = 0.0f;
	private float	scrollbar_time = 0.2f;

	/// <summary>
	/// Slide state: mDetailAnimDir is 1 toward the next record, -1 toward the previous and 0 for a
	/// return to rest; mDetailXOfs is the horizontal slide in layout units; mDetailDrugf marks a
	/// drag that began at x mDetailDrugOfs; isflicked asks detaildraw to play the page sound when
	/// the slide ends.
	/// </summary>
	private int		mDetailAnimDir=0;
	private bool	mOnAnimation=false;
	private float	mDetailXOfs=0;
	private bool	mDetailDrugf=false;
	private float	mDetailDrugOfs=0;
	private bool	isflicked=false;

	/// <summary>
	/// friendData slots sorted newest first by makefriendlist; only the first mFriendMax entries
	/// hold current data.
	/// </summary>
	private	int[]	mFriendIndex = new int[99];
	/// <summary>
	/// List scroll state: mItemListTop is the scroll position (row r at r*70, negative or past the
	/// end while overscrolled), listcursor the first visible entry, mItemListTopBack and
	/// mItemListDrugOfs the position and touch y when a drag began, mScrollDir the snap direction.
	/// </summary>
	private int		listcursor=0;
	private float	mItemListTop=0.0f;
	private float	mItemListTopBack=0.0f;
	private float	mItemListDrugOfs=0;
	private int		mScrollDir=0;
	private bool	mItemListDrugF=false;
	private bool	flicksoundenable=true;

	/// <summary>
	/// cursorpos is the highlighted row as an index into mFriendIndex; onDeletewin makes
	/// listwindowfunc handle only the confirmation popup; listmoving blocks taps while the list is
	/// between rows.
	/// </summary>
	private int		cursorpos=0;
	private bool	onDeletewin=false;
	private bool	listmoving=false;

	/// <summary>
	/// mItemslideover marks an overscroll past either end; flicks are ignored while it is set,
	/// until the list springs back.
	/// </summary>
	private bool	mIsListWinOpen=false;
	private bool	mItemslideover=false;

	private float	mItemListYofs;
	private float	itemlistbackpos=0.0f;
	
	private float 	cursoranimcount=0;
	private float 	touchiconanimcount=0;

	/// <summary>
	/// Seconds Update waits after Start before detaildraw first runs.
	/// </summary>
	private float	delaycount=0.0f;


	/// <summary>
	/// Character prefabs are loaded from this prefix plus a three-digit number.
	/// </summary>
	private	string	charaprefabfolder = "Prefabs/NPC/NPCza_";

	private bool	isJP;
	private bool	isiPad;
	/// <summary>
	/// Static, so it holds the value set by the most recent Start.
	/// </summary>
	private static float langtextofsy;
	
	private void Awake() {
		// Applies the scene's frame-rate target; FadeOutDelegate clears it again before leaving.
		Global.SetTargetFPS();
	}

	private SpriteText getInstantiate()
	{
		// Clones the Japanese or the other text prototype by language, so every label gets the
		// matching font.
		if (Global.LanguageType == Global.eLanguageType.JA) {
			return Instantiate(textbase) as SpriteText;
		} else {
			return Instantiate(textbaseE) as SpriteText;
		}
	}

	private int GetFriendLockNum()
	{
		// Counts occupied slots (non-empty uniqueID) with notEraseFlag set across all 99 slots.
		int num = 0;
		MiscParam.ExchangeData[] datas = MiscParam.GetMiscParam.friendData;
		for (int i=0;i<99;i++) {
			if (datas[i].uniqueID != string.Empty && datas[i].notEraseFlag) {
				num++;
			}
		}
		return num;
	}

	private bool SetFriendLock(int iindex, bool iflag)
	{
		// Returns false for an index outside 0..98 or an empty slot. Locking an already locked
		// slot returns true without checking the count, and a new lock fails once 20 slots are
		// locked; unlocking an occupied slot always returns true.
		int locknum = GetFriendLockNum();
		if (iindex < 0 || iindex >= 99) {
			return false;
		}
		MiscParam.ExchangeData data = MiscParam.GetMiscParam.friendData[iindex];
		if (data.uniqueID == string.Empty) {
			return false;
		}
		if (iflag) {
			if (data.notEraseFlag) {
				return true;
			}
			if (locknum >= 20) {
				return false;
			}
			data.notEraseFlag = true;
			return true;
		}
		data.notEraseFlag = false;
		return true;
	}

	private void makefriendlist()
	{
		// Clears navigation first, so with no occupied slot mFriendNo stays -1, which Start checks
		// before building the panels.
		mFriendNo = -1;
		mFriendNext = -1;
		mFriendBefore = -1;
		mFriendMax = 0;
		MiscParam.ExchangeData[] datas = MiscParam.GetMiscParam.friendData;
		// Insertion sort by exchangeDate then exchangeTime, newest first. Scanning from slot 98
		// down means equal timestamps keep the higher slot ahead, because the inner loop shifts
		// only strictly older entries. Example: slots 3, 7 and 10 with dates 5, 9 and 7 end up as
		// mFriendIndex 7, 10, 3.
		for (int i=98;i>=0;i--) {
			if (datas[i].uniqueID != string.Empty) {
				int j = mFriendMax - 1;
				bool found = false;
				while (j >= 0 && !found) {
					if ((datas[mFriendIndex[j]].exchangeDate < datas[i].exchangeDate) ||
					    ((datas[mFriendIndex[j]].exchangeDate == datas[i].exchangeDate) && (datas[mFriendIndex[j]].exchangeTime < datas[i].exchangeTime))) {
						mFriendIndex[j+1] = mFriendIndex[j];
						j--;
					} else {
						found = true;
					}
				}
				mFriendIndex[j+1] = i;
				mFriendMax++;
			}
		}
		// Starts on page 1 at the newest record; previous wraps to the oldest, and with one record
		// next and previous both point at it.
		if (mFriendMax > 0) {
			mFriendPage = 1;
			mFriendNo = mFriendIndex[0];
			mFriendBefore = mFriendIndex[mFriendMax-1];
			if (mFriendMax == 1) {
				mFriendNext = mFriendIndex[0];
			} else {
				mFriendNext = mFriendIndex[1];
			}
		}
	}

	// Use this for initialization
	private	void Start()
	{
		// Entries 0 to 2 belong to the current record, 3 to 5 to the next and 6 to 8 to the
		// previous.
		for (int i=0;i<(int)DTS_.Page;i++) {
			detailtext[i] = TestFontSprite.iOSFontInit(32);
			detailtext[i+(int)DTS_.Page] = TestFontSprite.iOSFontInit(32);
			detailtext[i+(int)DTS_.Page*2] = TestFontSprite.iOSFontInit(32);
		}

		delaycount = 0.1f;
		mUITouch.Start();
		mUITouch.SetFlicLimitY(70.0f);

		Camera tempcamera = CalcCamera.GetCamera;
		isiPad = false;
		// A camera at least 1024 pixels wide selects the squeezed layout: there layout (0,0) maps
		// to world (-640, 426.7) and (960,640) to (640, -426.7), against ±720 and ±480 otherwise.
		// isiPad records the choice for the font sprites.
		if (tempcamera.pixelWidth >= 1024.0f)
		{
			mYtouchscale = 1.125f;
			mBasewidth = 1440.0f / mYtouchscale;
			mBaseheight = 960.0f;
			mBaseScaleW = mBasewidth / 960.0f;
			mBaseScaleH = (mBaseheight / 640) / mYtouchscale;
			mBaseOffsetY = (960.0f - (960.0f/mYtouchscale))/2.0f;
			textsize = 42.5f;
			isiPad = true;
		}
		else
		{
			mYtouchscale = 1.0f;
			mBasewidth = 1440.0f;
			mBaseheight = 960.0f;
			mBaseScaleW = mBasewidth / 960.0f;
			mBaseScaleH = mBaseheight / 640.0f;
			mBaseOffsetY = 0.0f;
		}
		
		isJP = Global.LanguageType == Global.eLanguageType.JA;
		langtextofsy = 0.0f;
		// Non-Japanese text is smaller and moved down by enofsy.
		if (!isJP) {
			if (tempcamera.pixelWidth >= 1024.0f)
			{
				textsize = 33.75f;
			} else {
				textsize = 38.0f;
			}
			langtextofsy = enofsy;
		}

		// In the squeezed layout the scene object named DebugCamera must exist; its orthographic
		// size is set to 512.
		if (mYtouchscale != 1.0f) {
			GameObject	gobj = GameObject.Find("DebugCamera");
			Camera		cameraObject = gobj.GetComponent("Camera") as Camera;
			cameraObject.orthographicSize = 512.0f;
		}

		// Source packs; each sprite below is an Instantiate clone of one of them. Start drops
		// these references at the end and calls Resources.UnloadUnusedAssets.
		PackedSprite	syspack = PackedSprite.LoadFromResource("prefabs/UI/UI_Friend/UI_Friend");
		PackedSprite	badgebase = PackedSprite.LoadFromResource("Prefabs/Bay/Bay_Badge");
		PackedSprite	syspack2 = PackedSprite.LoadFromResource("Prefabs/UI/UI_Result/UI_Result");
		PackedSprite   	badgeparts = PackedSprite.LoadFromResource(badgepartsstr);
		
		// bg_spr is anchored by texture offset and placed at the world origin directly, not
		// through calcoffset.
		bg_spr = PackedSprite.Instantiate(PackedSprite.LoadFromResource(isJP ? basestr : basestrE));
		bg_spr.CalcCamera = CalcCamera.GetCamera;
		bg_spr.anchor = SpriteRoot.ANCHOR_METHOD.TEXTURE_OFFSET;
		bg_spr.gameObject.transform.position = new Vector3(0.0f, 0.0f, mainframe_distance);
		bg_spr.PlayAnim((int)ANIM_.BaseB);
		bg_spr.Hide(false);
		
		bg_back_spr = PackedSprite.Instantiate(syspack);
		bg_back_spr.CalcCamera = CalcCamera.GetCamera;
		bg_back_spr.gameObject.transform.position = calcoffset(new Vector3(0,346,base_distance));
		bg_back_spr.PlayAnim((int)ANIM_.BaseB);
		bg_back_spr.Hide(false);
		
		backbtnspr = PackedSprite.Instantiate(syspack);
		backbtnspr.CalcCamera = CalcCamera.GetCamera;
		backbtnspr.gameObject.transform.position = calcoffset(new Vector3(838,4,onframe_distance));
		backbtnspr.PlayAnim((int)ANIM_.ComBackOff);
		backbtnspr.Hide(false);
		
		helpbtnspr = PackedSprite.Instantiate(syspack);
		helpbtnspr.CalcCamera = CalcCamera.GetCamera;
		helpbtnspr.gameObject.transform.position = calcoffset(new Vector3(728,4,onframe_distance));
		helpbtnspr.PlayAnim(isJP ? (int)ANIM_.ComHelpOff : (int)ANIM_.ComHelpOffE);
		helpbtnspr.Hide(false);

		listbtnspr = PackedSprite.Instantiate(syspack);
		listbtnspr.CalcCamera = CalcCamera.GetCamera;
		listbtnspr.gameObject.transform.position = calcoffset(new Vector3(418,4,onframe_distance));
		listbtnspr.PlayAnim((int)ANIM_.FriListOff);
		listbtnspr.Hide(false);

		combtnspr = PackedSprite.Instantiate(syspack);
		combtnspr.CalcCamera = CalcCamera.GetCamera;
		combtnspr.gameObject.transform.position = calcoffset(new Vector3(606,290,onframe_distance));
		combtnspr.PlayAnim(isJP ? (int)ANIM_.CmtOff : (int)ANIM_.CmtOffE);
		combtnspr.Hide(false);
		
		deckbtnspr = PackedSprite.Instantiate(syspack);
		deckbtnspr.CalcCamera = CalcCamera.GetCamera;
		deckbtnspr.gameObject.transform.position = calcoffset(new Vector3(782,290,onframe_distance));
		deckbtnspr.PlayAnim(isJP ? (int)ANIM_.DeckOff : (int)ANIM_.DeckOffE);
		deckbtnspr.Hide(false);

		leftbtn_spr = PackedSprite.Instantiate(syspack);
		leftbtn_spr.CalcCamera = CalcCamera.GetCamera;
		leftbtn_spr.gameObject.transform.position = calcoffset(new Vector3(0,592,onframe_distance));
		leftbtn_spr.PlayAnim((int)ANIM_.LeftOff);
		leftbtn_spr.Hide(false);
		
		rightbtn_spr = PackedSprite.Instantiate(syspack);
		rightbtn_spr.CalcCamera = CalcCamera.GetCamera;
		rightbtn_spr.gameObject.transform.position = calcoffset(new Vector3(828,592,onframe_distance));
		rightbtn_spr.PlayAnim((int)ANIM_.RightOff);
		rightbtn_spr.Hide(false);

		// Both windows start at layout x -6, the 0.375*16 offset detaildraw keeps, and are moved
		// every frame by detaildraw.
		for (int i=0;i<2;i++) {
			detail_win_spr[i] = PackedSprite.Instantiate(syspack);
			detail_win_spr[i].CalcCamera = CalcCamera.GetCamera;
			detail_win_spr[i].PlayAnim(isJP ? (int)ANIM_.WinDetail : (int)ANIM_.WinDetailE);
			detail_win_spr[i].gameObject.transform.position = calcoffset(new Vector3(-6,346,maskeditem_distance));
			if (i==0) {
				detail_win_spr[i].Hide(false);
			} else {
				detail_win_spr[i].Hide(false);
			}
		}

		// The swipe hint arrows stay inactive until touchiconanim sees a drag.
		lefttouch_spr = PackedSprite.Instantiate(syspack);
		lefttouch_spr.CalcCamera = CalcCamera.GetCamera;
		lefttouch_spr.gameObject.transform.position = calcoffset(new Vector3(64,432,floating_distance));
		lefttouch_spr.PlayAnim((int)ANIM_.ComLeftTouch);
		lefttouch_spr.Hide(true);
		lefttouch_spr.gameObject.active = false;

		righttouch_spr = PackedSprite.Instantiate(syspack);
		righttouch_spr.CalcCamera = CalcCamera.GetCamera;
		righttouch_spr.gameObject.transform.position = calcoffset(new Vector3(850,432,floating_distance));
		righttouch_spr.PlayAnim((int)ANIM_.ComRightTouch);
		righttouch_spr.Hide(true);
		righttouch_spr.gameObject.active = false;

		// Each panel has two tweet icons, index 0 for the comment tab and 1 for the deck tab; the
		// panel setup activates them from the record's isTwitter flag and detaildraw shows the one
		// for the active tab.
		for (int i=0;i<2;i++) {
			tweet_spr[i] = PackedSprite.Instantiate(syspack);
			tweet_spr[i].CalcCamera = CalcCamera.GetCamera;
			tweet_spr[i].gameObject.transform.position = calcoffset(new Vector3(698+i*960,372,14.99f));
			tweet_spr[i].PlayAnim((int)ANIM_.IcoTwit);
			tweet_spr[i].Hide(true);

			tweet_spr2[i] = PackedSprite.Instantiate(syspack);
			tweet_spr2[i].CalcCamera = CalcCamera.GetCamera;
			tweet_spr2[i].gameObject.transform.position = calcoffset(new Vector3(698+i*960,372,14.99f));
			tweet_spr2[i].PlayAnim((int)ANIM_.IcoTwit);
			tweet_spr2[i].Hide(true);
			
			tweet_spr3[i] = PackedSprite.Instantiate(syspack);
			tweet_spr3[i].CalcCamera = CalcCamera.GetCamera;
			tweet_spr3[i].gameObject.transform.position = calcoffset(new Vector3(698+i*960,372,14.99f));
			tweet_spr3[i].PlayAnim((int)ANIM_.IcoTwit);
			tweet_spr3[i].Hide(true);
		}

		// Scroll bar top, middle and bottom stay inactive until ListWindowSet turns them on.
		scrbar_spr = PackedSprite.Instantiate(syspack);
		scrbar_spr.CalcCamera = CalcCamera.GetCamera;
		scrbar_spr.PlayAnim((int)ANIM_.ComScrollbar1);
		scrbar_spr.gameObject.active = false;
		
		scrtop_spr = PackedSprite.Instantiate(syspack);
		scrtop_spr.CalcCamera = CalcCamera.GetCamera;
		scrtop_spr.PlayAnim((int)ANIM_.ComScrollbar0);
		scrtop_spr.gameObject.active = false;
		
		scrbtm_spr = PackedSprite.Instantiate(syspack);
		scrbtm_spr.CalcCamera = CalcCamera.GetCamera;
		scrbtm_spr.PlayAnim((int)ANIM_.ComScrollbar2);
		scrbtm_spr.gameObject.active = false;

		// Must run before the block below, which reads mFriendNo, mFriendNext and mFriendBefore.
		makefriendlist();
		
		for (int i=0;i<9;i++) {
			rank_text[i] = getInstantiate();
			rank_text[i].CalcCamera = CalcCamera.GetCamera;
			rank_text[i].SetCharacterSize(textsize);
			if (i==0) {
				rank_text[i].SetAnchor(SpriteText.Anchor_Pos.Upper_Center);
				rank_text[i].SetAlignment(SpriteText.Alignment_Type.Center);
			} else {
				rank_text[i].SetAnchor(SpriteText.Anchor_Pos.Upper_Right);
				rank_text[i].SetAlignment(SpriteText.Alignment_Type.Right);
			}
			rank_text[i].gameObject.transform.position = calcoffset(new Vector3(textposx[i],textposy[i]+langtextofsy,onframe_distance));
			rank_text[i].Hide(false);
		}

		// detail_text[0] is the current record's date and detail_text[1] the centred page counter;
		// detail_text2[0] and detail_text3[0] hold the dates of the next and previous records.
		for (int i=0;i<2;i++) {
			detail_text[i] = getInstantiate();
			detail_text[i].CalcCamera = CalcCamera.GetCamera;
			detail_text[i].SetCharacterSize(textsize);
			if (i==1) {
				detail_text[i].SetAnchor(SpriteText.Anchor_Pos.Upper_Center);
				detail_text[i].SetAlignment(SpriteText.Alignment_Type.Center);
			} else if (i==0) {
				detail_text[i].SetAnchor(SpriteText.Anchor_Pos.Upper_Right);
				detail_text[i].SetAlignment(SpriteText.Alignment_Type.Right);
			}
			detail_text[i].Hide(false);

			if (i==0) {
				detail_text2[i] = getInstantiate();
				detail_text2[i].CalcCamera = CalcCamera.GetCamera;
				detail_text2[i].SetCharacterSize(textsize);
				if (i==1) {
					detail_text2[i].SetAnchor(SpriteText.Anchor_Pos.Upper_Center);
					detail_text2[i].SetAlignment(SpriteText.Alignment_Type.Center);
				} else if (i==0) {
					detail_text2[i].SetAnchor(SpriteText.Anchor_Pos.Upper_Right);
					detail_text2[i].SetAlignment(SpriteText.Alignment_Type.Right);
				}
				detail_text2[i].Hide(false);

				detail_text3[i] = getInstantiate();
				detail_text3[i].CalcCamera = CalcCamera.GetCamera;
				detail_text3[i].SetCharacterSize(textsize);
				if (i==1) {
					detail_text3[i].SetAnchor(SpriteText.Anchor_Pos.Upper_Center);
					detail_text3[i].SetAlignment(SpriteText.Alignment_Type.Center);
				} else if (i==0) {
					detail_text3[i].SetAnchor(SpriteText.Anchor_Pos.Upper_Right);
					detail_text3[i].SetAlignment(SpriteText.Alignment_Type.Right);
				}
				detail_text3[i].Hide(false);
			}
		}

		// Everything in this block needs at least one record; with none, only the list button is
		// switched off.
		if (mFriendNo != -1)
		{
			MiscParam.ExchangeData data = MiscParam.GetMiscParam.friendData[mFriendNo];
			MiscParam.ExchangeData data2 = MiscParam.GetMiscParam.friendData[mFriendNext];
			MiscParam.ExchangeData data3 = MiscParam.GetMiscParam.friendData[mFriendBefore];
			
			// Only the current record feeds the grade rows; the neighbour panels carry name,
			// comment, date, deck and badges.
			uint espPoint = data.esperPoint;
			ushort noizeNumber = data.noizeNumber;
			ushort masterBadgeNumber = data.masterBadgeNumber;
			ushort itemNumber = data.itemNumber;
			uint timeAttack = data.timeAttack;

			for (int i = 0; i < 6; i++) {
				rank_spr[i] = PackedSprite.Instantiate(syspack);
				rank_spr[i].CalcCamera = CalcCamera.GetCamera;
				rank_spr[i].gameObject.transform.position = calcoffset(new Vector3(rankposx[i],rankposy[i],onframe_distance));
				rank_spr[i].Hide(false);
				// Case order fixes the rows: 0 rank name and grade, 1 raw points, 2 noise count
				// and percent, 3 master badges, 4 items, 5 time attack. Messages 121 and 123 are
				// used when the count is exactly 1, 120 and 122 otherwise.
				switch (i) {
				case 0:
					ushort espRank_name = Get_EspRankName(espPoint);
					ushort espRank = GetApp_EspRank(espPoint);
					rank_text[0].Text = "[#1C1C1C]" + MENU_SYSTEM_.GetMessage(135 + espRank_name);
					rank_spr[i].PlayAnim(isJP ? rankchar[espRank] : rankcharE[espRank]);
					break;
				case 1:
					ushort espPoint_temp = GetApp_EspPoint(espPoint);
					if( espPoint == 1 ) rank_text[1].Text = "[#1C1C1C]" + UITextControl.Sprintf(MENU_SYSTEM_.GetMessage(121), espPoint);
					else rank_text[1].Text = "[#1C1C1C]" + UITextControl.Sprintf(MENU_SYSTEM_.GetMessage(120), espPoint);
					rank_spr[i].PlayAnim(isJP ? rankchar[espPoint_temp] : rankcharE[espPoint_temp]);
					break;
				case 2:
					string noizeNumberStr = GetPer_NoizeReport(noizeNumber);
					// noizeNumber is a ushort, so the product is computed in int; 48 reports give
					// 500 per mille, which meets 400 and gives grade 3.
					ushort noizeRank = GetApp_NoizeReport ((uint)(noizeNumber * 1000 / 96));
					if( noizeNumber == 1 ) rank_text[2].Text = "[#1C1C1C]" + UITextControl.Sprintf(MENU_SYSTEM_.GetMessage(123), noizeNumber);
					else rank_text[2].Text = "[#1C1C1C]" + UITextControl.Sprintf(MENU_SYSTEM_.GetMessage(122), noizeNumber);
					rank_text[3].Text = "[#1C1C1C]" + noizeNumberStr + "%";
					rank_spr[i].PlayAnim(isJP ? rankchar[noizeRank] : rankcharE[noizeRank]);
					break;
				case 3:
					string mstBdgNum = GetPer_MasterBadge(masterBadgeNumber);
					ushort mstBdgRank = GetApp_MasterBadge((uint)(masterBadgeNumber * 1000 / 304));
					if( masterBadgeNumber == 1 ) rank_text[4].Text = "[#1C1C1C]" + UITextControl.Sprintf(MENU_SYSTEM_.GetMessage(123), masterBadgeNumber);
					else rank_text[4].Text = "[#1C1C1C]" + UITextControl.Sprintf(MENU_SYSTEM_.GetMessage(122), masterBadgeNumber);
					rank_text[5].Text = "[#1C1C1C]" + mstBdgNum + "%";
					rank_spr[i].PlayAnim(isJP ? rankchar[mstBdgRank] : rankcharE[mstBdgRank]);
					break;
				case 4:
					string itemNum = GetPer_ItemData(itemNumber);
					ushort itemRank = GetApp_ItemData((uint)(itemNumber * 1000 / Item.ItemParam.GetItemMax()));
					if( itemNumber == 1 ) rank_text[6].Text = "[#1C1C1C]" + UITextControl.Sprintf(MENU_SYSTEM_.GetMessage(123), itemNumber);
					else rank_text[6].Text = "[#1C1C1C]" + UITextControl.Sprintf(MENU_SYSTEM_.GetMessage(122), itemNumber);
					rank_text[7].Text = "[#1C1C1C]" + itemNum + "%";
					rank_spr[i].PlayAnim(isJP ? rankchar[itemRank] : rankcharE[itemRank]);
					break;
				case 5:
					string timeatakStr = GetNum_timeAttack(timeAttack);
					short timeAtackRank = GetApp_timeAttack(timeAttack);
					// No recorded time: the row shows message 27 and its icon is hidden.
					if (timeAtackRank == -1) {
						rank_text[8].Text = "[#1C1C1C]" + MENU_SYSTEM_.GetMessage(27);
						rank_spr[i].Hide(true);
					} else {
						rank_text[8].Text = "[#1C1C1C]" + timeatakStr;
						rank_spr[i].PlayAnim(isJP ? rankchar[timeAtackRank] : rankcharE[timeAtackRank]);
					}
					break;
				default:
					break;
				}
			}
			
			// Page counter such as "2/5", centred under the panel.
			detail_text[1].gameObject.transform.position = calcoffset(new Vector3(480,596+langtextofsy,14.9f));
			detail_text[1].Text = "[#1C1C1C]" + mFriendPage.ToString() + "/" + mFriendMax.ToString();
			
			for (int i=0;i<2;i++) {
				tweet_spr[i].gameObject.active = data.isTwitter;
			}
			for (int i=0;i<2;i++) {
				tweet_spr2[i].gameObject.active = data2.isTwitter;
			}
			for (int i=0;i<2;i++) {
				tweet_spr3[i].gameObject.active = data3.isTwitter;
			}

			detail_text[0].Text = "[#1C1C1C]" + MakeDateString(data.exchangeDate,data.exchangeTime);
			detail_text2[0].Text = "[#1C1C1C]" + MakeDateString(data2.exchangeDate,data2.exchangeTime);
			detail_text3[0].Text = "[#1C1C1C]" + MakeDateString(data3.exchangeDate,data3.exchangeTime);
			// The three date texts start 960 apart; detaildraw moves them with the slide.
			detail_text[0].gameObject.transform.position = calcoffset(new Vector3(894,538+langtextofsy,18.99f));
			detail_text2[0].gameObject.transform.position = calcoffset(new Vector3(1854,538+langtextofsy,18.99f));
			detail_text3[0].gameObject.transform.position = calcoffset(new Vector3(-66,538+langtextofsy,18.99f));
			
			// equipDeck indexes four-entry tables, so it must be 0 to 3.
			ushort eqdeck = data.equipDeck;
			ushort eqdeck2 = data2.equipDeck;
			ushort eqdeck3 = data3.equipDeck;
			
			// Deck front and back for all three panels start at the same spot; detaildraw spreads
			// them by ±960 when the deck tab is shown.
			deck_f_spr = PackedSprite.Instantiate(syspack2);
			deck_f_spr.CalcCamera = CalcCamera.GetCamera;
			deck_f_spr.PlayAnim(platef[eqdeck]);
			deck_f_spr.gameObject.transform.position = calcoffset(new Vector3(1050-74,420,18.96f));
			deck_f_spr.Hide(false);
			
			deck_b_spr = PackedSprite.Instantiate(badgeparts);
			deck_b_spr.CalcCamera = CalcCamera.GetCamera;
			deck_b_spr.PlayAnim(plateb[eqdeck]);
			deck_b_spr.gameObject.transform.position = calcoffset(new Vector3(1050-74,420,18.99f));
			deck_b_spr.Hide(false);
			
			deck_f_spr2 = PackedSprite.Instantiate(syspack2);
			deck_f_spr2.CalcCamera = CalcCamera.GetCamera;
			deck_f_spr2.PlayAnim(platef[eqdeck2]);
			deck_f_spr2.gameObject.transform.position = calcoffset(new Vector3(1050-74,420,18.96f));
			deck_f_spr2.Hide(false);
			
			deck_b_spr2 = PackedSprite.Instantiate(badgeparts);
			deck_b_spr2.CalcCamera = CalcCamera.GetCamera;
			deck_b_spr2.PlayAnim(plateb[eqdeck2]);
			deck_b_spr2.gameObject.transform.position = calcoffset(new Vector3(1050-74,420,18.99f));
			deck_b_spr2.Hide(false);
			
			deck_f_spr3 = PackedSprite.Instantiate(syspack2);
			deck_f_spr3.CalcCamera = CalcCamera.GetCamera;
			deck_f_spr3.PlayAnim(platef[eqdeck3]);
			deck_f_spr3.gameObject.transform.position = calcoffset(new Vector3(1050-74,420,18.96f));
			deck_f_spr3.Hide(false);
			
			deck_b_spr3 = PackedSprite.Instantiate(badgeparts);
			deck_b_spr3.CalcCamera = CalcCamera.GetCamera;
			deck_b_spr3.PlayAnim(plateb[eqdeck3]);
			deck_b_spr3.gameObject.transform.position = calcoffset(new Vector3(1050-74,420,18.99f));
			deck_b_spr3.Hide(false);
			
			// Slot-number labels for the six badge slots, Japanese and other art.
			int[]	cngsetnumjp = new int[6]{(int)BadgeParts_.Count1,
				(int)BadgeParts_.Count2,
				(int)BadgeParts_.Count3,
				(int)BadgeParts_.Count4,
				(int)BadgeParts_.Count5,
				(int)BadgeParts_.Count6};

			int[]	cngsetnumeu = new int[6]{(int)BadgeParts_.Count1E,
				(int)BadgeParts_.Count2E,
				(int)BadgeParts_.Count3E,
				(int)BadgeParts_.Count4E,
				(int)BadgeParts_.Count5E,
				(int)BadgeParts_.Count6E};

			// Creates every badge part for all three panels up front, whether or not a slot is
			// used; badge art is drawn at 1.75 scale.
			for (int i = 0; i < 6; i++) {
				badgenum_spr[i] = PackedSprite.Instantiate(badgeparts);
				badgenum_spr[i].CalcCamera = CalcCamera.GetCamera;
				badge_spr[i] = PackedSprite.Instantiate(badgebase);
				badge_spr[i].CalcCamera = CalcCamera.GetCamera;
				badge_spr[i].Anchor = SpriteRoot.ANCHOR_METHOD.UPPER_LEFT;
				badge_spr[i].pixelPerfect = true;
				badge_spr[i].gameObject.transform.localScale = new Vector3(1.75f, 1.75f, 1.0f);
				badgelv_spr[i] = PackedSprite.Instantiate(badgeparts);
				badgelv_spr[i].CalcCamera = CalcCamera.GetCamera;
				badgelv_spr[i].PlayAnim(isJP ? (int)BadgeParts_.PlateLV : (int)BadgeParts_.PlateLVE);
				badgestar_spr[i] = PackedSprite.Instantiate(syspack);
				badgestar_spr[i].CalcCamera = CalcCamera.GetCamera;
				badgestar_spr[i].PlayAnim((int)ANIM_.Star);
				badgelvtext[i] = getInstantiate();
				badgelvtext[i].SetCharacterSize(textsize);
				badgelvtext[i].SetAnchor(SpriteText.Anchor_Pos.Upper_Right);
				badgelvtext[i].SetAlignment(SpriteText.Alignment_Type.Right);
				badgesub_spr[i] = PackedSprite.Instantiate(badgeparts);
				badgesub_spr[i].CalcCamera = CalcCamera.GetCamera;
				badgebp_spr[i] = PackedSprite.Instantiate(badgeparts);
				badgebp_spr[i].CalcCamera = CalcCamera.GetCamera;
				badgebp_spr[i].PlayAnim((int)BadgeParts_.BarS);

				badgenum_spr2[i] = PackedSprite.Instantiate(badgeparts);
				badgenum_spr2[i].CalcCamera = CalcCamera.GetCamera;
				badge_spr2[i] = PackedSprite.Instantiate(badgebase);
				badge_spr2[i].CalcCamera = CalcCamera.GetCamera;
				badge_spr2[i].Anchor = SpriteRoot.ANCHOR_METHOD.UPPER_LEFT;
				badge_spr2[i].pixelPerfect = true;
				badge_spr2[i].gameObject.transform.localScale = new Vector3(1.75f, 1.75f, 1.0f);
				badgelv_spr2[i] = PackedSprite.Instantiate(badgeparts);
				badgelv_spr2[i].CalcCamera = CalcCamera.GetCamera;
				badgelv_spr2[i].PlayAnim(isJP ? (int)BadgeParts_.PlateLV : (int)BadgeParts_.PlateLVE);
				badgestar_spr2[i] = PackedSprite.Instantiate(syspack);
				badgestar_spr2[i].CalcCamera = CalcCamera.GetCamera;
				badgestar_spr2[i].PlayAnim((int)ANIM_.Star);
				badgelvtext2[i] = getInstantiate();
				badgelvtext2[i].SetCharacterSize(textsize);
				badgelvtext2[i].SetAnchor(SpriteText.Anchor_Pos.Upper_Right);
				badgelvtext2[i].SetAlignment(SpriteText.Alignment_Type.Right);
				badgesub_spr2[i] = PackedSprite.Instantiate(badgeparts);
				badgesub_spr2[i].CalcCamera = CalcCamera.GetCamera;
				badgebp_spr2[i] = PackedSprite.Instantiate(badgeparts);
				badgebp_spr2[i].CalcCamera = CalcCamera.GetCamera;
				badgebp_spr2[i].PlayAnim((int)BadgeParts_.BarS);

				badgenum_spr3[i] = PackedSprite.Instantiate(badgeparts);
				badgenum_spr3[i].CalcCamera = CalcCamera.GetCamera;
				badge_spr3[i] = PackedSprite.Instantiate(badgebase);
				badge_spr3[i].CalcCamera = CalcCamera.GetCamera;
				badge_spr3[i].Anchor = SpriteRoot.ANCHOR_METHOD.UPPER_LEFT;
				badge_spr3[i].pixelPerfect = true;
				badge_spr3[i].gameObject.transform.localScale = new Vector3(1.75f, 1.75f, 1.0f);
				badgelv_spr3[i] = PackedSprite.Instantiate(badgeparts);
				badgelv_spr3[i].CalcCamera = CalcCamera.GetCamera;
				badgelv_spr3[i].PlayAnim(isJP ? (int)BadgeParts_.PlateLV : (int)BadgeParts_.PlateLVE);
				badgestar_spr3[i] = PackedSprite.Instantiate(syspack);
				badgestar_spr3[i].CalcCamera = CalcCamera.GetCamera;
				badgestar_spr3[i].PlayAnim((int)ANIM_.Star);
				badgelvtext3[i] = getInstantiate();
				badgelvtext3[i].SetCharacterSize(textsize);
				badgelvtext3[i].SetAnchor(SpriteText.Anchor_Pos.Upper_Right);
				badgelvtext3[i].SetAlignment(SpriteText.Alignment_Type.Right);
				badgesub_spr3[i] = PackedSprite.Instantiate(badgeparts);
				badgesub_spr3[i].CalcCamera = CalcCamera.GetCamera;
				badgebp_spr3[i] = PackedSprite.Instantiate(badgeparts);
				badgebp_spr3[i].CalcCamera = CalcCamera.GetCamera;
				badgebp_spr3[i].PlayAnim((int)BadgeParts_.BarS);
			}

			// The first 6-badgeCoverNum slots are usable; badgeCoverNum 2 gives slots 0 to 3 here
			// and covers on 4 and 5. A slot with badgeID 65535 is empty; otherwise it shows the
			// badge, then a star and orange bar for badgeLV -1 or the level text and white bar, an
			// optional Sub (1) or Alw (2) marker and a bar stretched by bpScale. All parts start
			// hidden until the deck tab shows them.
			for (int i = 0; i < 6 - data.badgeCoverNum; i++) {
				badgenum_spr[i].PlayAnim(isJP ? cngsetnumjp[i] : cngsetnumeu[i]);
				badgenum_spr[i].gameObject.transform.position = calcoffset(new Vector3(188 + 116 * i + deckxofs, 410, 18.95f));
				badgenum_spr[i].Hide(true);

				badgelv_spr[i].gameObject.transform.position = calcoffset(new Vector3(230 + 116 * i + deckxofs, 486, 18.95f));
				badgelv_spr[i].Hide(true);

				if (data.badgeID[i] != 65535) {
					badge_spr[i].PlayAnim(data.badgeID[i]);
					badge_spr[i].gameObject.transform.position = calcoffset(new Vector3(186 + 116 * i + deckxofs, 406, 18.97f));
					
					if (data.badgeLV[i] == -1) {
						badgestar_spr[i].gameObject.transform.position = calcoffset(new Vector3(220 + 116 * i + 42 + deckxofs, 488, 18.94f));
						badgestar_spr[i].Hide(true);
						badgelvtext[i].gameObject.active = false;
						badgebp_spr[i].SetColor(Col_Orange);
					} else {
						badgestar_spr[i].gameObject.active = false;
						
						badgelvtext[i].Text = "[#FFFFFF]" + data.badgeLV[i].ToString();
						badgelvtext[i].gameObject.transform.position = calcoffset(new Vector3(210 + 116 * i + platedis + deckxofs, 480, 18.94f));
						badgelvtext[i].Hide(true);
						
						badgebp_spr[i].SetColor(Col_White);
					}
					if (data.badgeSub[i] == 1) {
						badgesub_spr[i].PlayAnim((int)BadgeParts_.Sub);
						badgesub_spr[i].gameObject.transform.position = calcoffset(new Vector3(234 + 116 * i + deckxofs, 406, 18.94f));
						badgesub_spr[i].Hide(true);
					} else if (data.badgeSub[i] == 2) {
						badgesub_spr[i].PlayAnim(isJP ? (int)BadgeParts_.Alw : (int)BadgeParts_.AlwE);
						badgesub_spr[i].gameObject.transform.position = calcoffset(new Vector3(234 + 116 * i + deckxofs, 406, 18.94f));
						badgesub_spr[i].Hide(true);
					} else {
						badgesub_spr[i].gameObject.active = false;
					}
					
					badgebp_spr[i].gameObject.transform.position = calcoffset(new Vector3(194 + 116 * i + deckxofs, 520, 18.94f));
					badgebp_spr[i].gameObject.transform.localScale = new Vector3(data.bpScale[i],1,1);
					badgebp_spr[i].Hide(true);
				} else {
					badge_spr[i].gameObject.active = false;
					badgelv_spr[i].gameObject.active = false;
					badgestar_spr[i].gameObject.active = false;
					badgelvtext[i].gameObject.active = false;
					badgesub_spr[i].gameObject.active = false;
					badgebp_spr[i].gameObject.active = false;
				}
				badge_spr[i].Hide(true);
			}

			// Covered slots show only the cover picked by equipDeck; every other part is switched
			// off.
			for (int i = 6 - data.badgeCoverNum; i < 6; i++) {
				badgenum_spr[i].PlayAnim(bdgcover[eqdeck]);
				badgenum_spr[i].gameObject.transform.position = calcoffset(new Vector3(186 + 116 * i + deckxofs, 414, 18.95f));
				badgenum_spr[i].Hide(true);

				badge_spr[i].gameObject.active = false;
				badgelv_spr[i].gameObject.active = false;
				badgestar_spr[i].gameObject.active = false;
				badgelvtext[i].gameObject.active = false;
				badgesub_spr[i].gameObject.active = false;
				badgebp_spr[i].gameObject.active = false;
			}

			// Same setup for the next record's panel.
			for (int i = 0; i < 6 - data2.badgeCoverNum; i++) {
				badgenum_spr2[i].PlayAnim(isJP ? cngsetnumjp[i] : cngsetnumeu[i]);
				badgenum_spr2[i].gameObject.transform.position = calcoffset(new Vector3(188 + 116 * i + deckxofs, 410, 18.95f));
				badgenum_spr2[i].Hide(true);

				badgelv_spr2[i].gameObject.transform.position = calcoffset(new Vector3(230 + 116 * i + deckxofs, 486, 18.95f));
				badgelv_spr2[i].Hide(true);

				if (data2.badgeID[i] != 65535) {
					badge_spr2[i].PlayAnim(data2.badgeID[i]);
					badge_spr2[i].gameObject.transform.position = calcoffset(new Vector3(186 + 116 * i + deckxofs, 406, 18.97f));
					
					if (data2.badgeLV[i] == -1) {
						badgestar_spr2[i].gameObject.transform.position = calcoffset(new Vector3(220 + 116 * i + 42 + deckxofs, 488, 18.94f));
						badgestar_spr2[i].Hide(true);
						badgelvtext2[i].gameObject.active = false;

						badgebp_spr2[i].SetColor(Col_Orange);
					} else {
						badgestar_spr2[i].gameObject.active = false;
						
						badgelvtext2[i].Text = "[#FFFFFF]" + data2.badgeLV[i].ToString();
						badgelvtext2[i].gameObject.transform.position = calcoffset(new Vector3(210 + 116 * i + platedis + deckxofs, 480 + langtextofsy, 18.94f));
						badgelvtext2[i].Hide(true);

						badgebp_spr2[i].SetColor(Col_White);
					}
					if (data2.badgeSub[i] == 1) {
						badgesub_spr2[i].PlayAnim(isJP ? (int)BadgeParts_.Sub : (int)BadgeParts_.SubE);
						badgesub_spr2[i].gameObject.transform.position = calcoffset(new Vector3(234 + 116 * i + deckxofs, 406, 18.94f));
						badgesub_spr2[i].Hide(true);
					} else if (data2.badgeSub[i] == 2) {
						badgesub_spr2[i].PlayAnim(isJP ? (int)BadgeParts_.Alw : (int)BadgeParts_.AlwE);
						badgesub_spr2[i].gameObject.transform.position = calcoffset(new Vector3(234 + 116 * i + deckxofs, 406, 18.94f));
						badgesub_spr2[i].Hide(true);
					} else {
						badgesub_spr2[i].gameObject.active = false;
					}
					
					badgebp_spr2[i].gameObject.transform.position = calcoffset(new Vector3(194 + 116 * i + deckxofs, 520, 18.94f));
					badgebp_spr2[i].gameObject.transform.localScale = new Vector3(data2.bpScale[i],1,1);
					badgebp_spr2[i].Hide(true);
				} else {
					badge_spr2[i].gameObject.active = false;
					badgelv_spr2[i].gameObject.active = false;
					badgestar_spr2[i].gameObject.active = false;
					badgelvtext2[i].gameObject.active = false;
					badgesub_spr2[i].gameObject.active = false;
					badgebp_spr2[i].gameObject.active = false;
				}
				badge_spr2[i].Hide(true);
			}
			for (int i = 6 - data2.badgeCoverNum; i < 6; i++) {
				badgenum_spr2[i].PlayAnim(bdgcover[eqdeck2]);
				badgenum_spr2[i].gameObject.transform.position = calcoffset(new Vector3(186 + 116 * i + deckxofs, 414, 18.95f));
				badgenum_spr2[i].Hide(true);

				badge_spr2[i].gameObject.active = false;
				badgelv_spr2[i].gameObject.active = false;
				badgestar_spr2[i].gameObject.active = false;
				badgelvtext2[i].gameObject.active = false;
				badgesub_spr2[i].gameObject.active = false;
				badgebp_spr2[i].gameObject.active = false;
			}

			// Same setup for the previous record's panel.
			for (int i = 0; i < 6 - data3.badgeCoverNum; i++) {
				badgenum_spr3[i].PlayAnim(isJP ? cngsetnumjp[i] : cngsetnumeu[i]);
				badgenum_spr3[i].gameObject.transform.position = calcoffset(new Vector3(188 + 116 * i + deckxofs, 410, 18.95f));
				badgenum_spr3[i].Hide(true);

				badgelv_spr3[i].gameObject.transform.position = calcoffset(new Vector3(230 + 116 * i + deckxofs, 486, 18.95f));
				badgelv_spr3[i].Hide(true);

				if (data3.badgeID[i] != 65535) {
					badge_spr3[i].PlayAnim(data3.badgeID[i]);
					badge_spr3[i].gameObject.transform.position = calcoffset(new Vector3(186 + 116 * i + deckxofs, 406, 18.97f));
					
					if (data3.badgeLV[i] == -1) {
						badgestar_spr3[i].gameObject.transform.position = calcoffset(new Vector3(220 + 116 * i + 42 + deckxofs, 488, 18.94f));
						badgestar_spr3[i].Hide(true);
						badgelvtext3[i].gameObject.active = false;
						badgebp_spr3[i].SetColor(Col_Orange);
					} else {
						badgestar_spr3[i].gameObject.active = false;
						
						badgelvtext3[i].Text = "[#FFFFFF]" + data3.badgeLV[i].ToString();
						badgelvtext3[i].gameObject.transform.position = calcoffset(new Vector3(210 + 116 * i + platedis + deckxofs, 480, 18.94f));
						badgelvtext3[i].Hide(true);
						
						badgebp_spr3[i].SetColor(Col_White);
					}
					if (data3.badgeSub[i] == 1) {
						badgesub_spr3[i].PlayAnim(isJP ? (int)BadgeParts_.Sub : (int)BadgeParts_.SubE);
						badgesub_spr3[i].gameObject.transform.position = calcoffset(new Vector3(234 + 116 * i + deckxofs, 406, 18.94f));
						badgesub_spr3[i].Hide(true);
					} else if (data3.badgeSub[i] == 2) {
						badgesub_spr3[i].PlayAnim(isJP ? (int)BadgeParts_.Alw : (int)BadgeParts_.AlwE);
						badgesub_spr3[i].gameObject.transform.position = calcoffset(new Vector3(234 + 116 * i + deckxofs, 406, 18.94f));
						badgesub_spr3[i].Hide(true);
					} else {
						badgesub_spr3[i].gameObject.active = false;
					}
					
					badgebp_spr3[i].gameObject.transform.position = calcoffset(new Vector3(194 + 116 * i + deckxofs, 520, 18.94f));
					badgebp_spr3[i].gameObject.transform.localScale = new Vector3(data3.bpScale[i],1,1);
					badgebp_spr3[i].Hide(true);
				} else {
					badge_spr3[i].gameObject.active = false;
					badgelv_spr3[i].gameObject.active = false;
					badgestar_spr3[i].gameObject.active = false;
					badgelvtext3[i].gameObject.active = false;
					badgesub_spr3[i].gameObject.active = false;
					badgebp_spr3[i].gameObject.active = false;
				}
				badge_spr3[i].Hide(true);
			}
			for (int i = 6 - data3.badgeCoverNum; i < 6; i++) {
				badgenum_spr3[i].PlayAnim(bdgcover[eqdeck3]);
				badgenum_spr3[i].gameObject.transform.position = calcoffset(new Vector3(186 + 116 * i + deckxofs, 414, 18.95f));
				badgenum_spr3[i].Hide(true);

				badge_spr3[i].gameObject.active = false;
				badgelv_spr3[i].gameObject.active = false;
				badgestar_spr3[i].gameObject.active = false;
				badgelvtext3[i].gameObject.active = false;
				badgesub_spr3[i].gameObject.active = false;
				badgebp_spr3[i].gameObject.active = false;
			}

			// Loads the prefab numbered charID/FRIENDANIMMAX+1 (three digits) and plays animation
			// charID%FRIENDANIMMAX; with a divisor of 4, charID 9 loads file 003 and plays
			// animation 1. An ID at or above FRIENDCHARAIDMAX leaves the slot null, which the
			// later checks skip.
			if (data.charID < MiscParam.FRIENDCHARAIDMAX) {
				chara_spr[0] = PackedSprite.Instantiate(PackedSprite.LoadFromResource(charaprefabfolder+((data.charID/MiscParam.FRIENDANIMMAX)+1).ToString("000")));
				chara_spr[0].CalcCamera = CalcCamera.GetCamera;
				chara_spr[0].PlayAnim(data.charID%MiscParam.FRIENDANIMMAX);
				chara_spr[0].gameObject.transform.localScale = new Vector3(1.5f,1.5f,1);
			}
			if (data2.charID < MiscParam.FRIENDCHARAIDMAX) {
				chara_spr[1] = PackedSprite.Instantiate(PackedSprite.LoadFromResource(charaprefabfolder+((data2.charID/MiscParam.FRIENDANIMMAX)+1).ToString("000")));
				chara_spr[1].CalcCamera = CalcCamera.GetCamera;
				chara_spr[1].PlayAnim(data2.charID%MiscParam.FRIENDANIMMAX);
				chara_spr[1].gameObject.transform.localScale = new Vector3(1.5f,1.5f,1);
			}
			if (data3.charID < MiscParam.FRIENDCHARAIDMAX) {
				chara_spr[2] = PackedSprite.Instantiate(PackedSprite.LoadFromResource(charaprefabfolder+((data3.charID/MiscParam.FRIENDANIMMAX)+1).ToString("000")));
				chara_spr[2].CalcCamera = CalcCamera.GetCamera;
				chara_spr[2].PlayAnim(data3.charID%MiscParam.FRIENDANIMMAX);
				chara_spr[2].gameObject.transform.localScale = new Vector3(1.5f,1.5f,1);
			}

		} else {
			// With no records there is nothing for the list window to show.
			listbtnspr.gameObject.active = false;
		}
		
		// Full-screen dimming plate, scaled to cover the layout and hidden until HideAnimation
		// fades it in behind a modal window.
		hide_spr = PackedSprite.Instantiate(PackedSprite.LoadFromResource("Prefabs/UI/UI_Item/UI_Plate"));
		hide_spr.CalcCamera = CalcCamera.GetCamera;
		hide_spr.anchor = SpriteRoot.ANCHOR_METHOD.TEXTURE_OFFSET;
		hide_spr.gameObject.transform.localScale = new Vector3(85.375f,96.0625f,1);
		hide_spr.gameObject.transform.position = new Vector3(0.0f, 0.0f, 14.85f);
		hide_spr.PlayAnim(20);
		hide_spr.SetColor(new Color(0.5f, 0.5f, 0.5f, 1));
		hide_spr.Hide(true);

		// Help window parts stay inactive until HelpWindowSet.
		for (int i = 0; i < 10; i++) {
			helpwin_spr[i] = PackedSprite.Instantiate(PackedSprite.LoadFromResource("Prefabs/UI/UI_Mingle/UI_MingleHelp"));
			helpwin_spr[i].CalcCamera = CalcCamera.GetCamera;
			helpwin_spr[i].gameObject.active = false;
		}

		for (int i = 0; i < (int)HELPTEXT_.MAX; i++) {
			helpwintext[i] = getInstantiate();
			helpwintext[i].CalcCamera = CalcCamera.GetCamera;
			helpwintext[i].SetCharacterSize(textsize);
			helpwintext[i].gameObject.active = false;
		}

		// DELWIN is cloned from the FriendMesWin pack and every other list slot from UI_Friend;
		// all start inactive.
		for (int i=0;i<(int)LISTOBJ_.MAX;i++) {
			if (i==(int)LISTOBJ_.DELWIN) {
				listwinspr[i] = PackedSprite.Instantiate(PackedSprite.LoadFromResource(meswin));
			} else {
				listwinspr[i] = PackedSprite.Instantiate(syspack);
			}
			listwinspr[i].CalcCamera = CalcCamera.GetCamera;
			listwinspr[i].PlayAnim(listobjA[i]);
			listwinspr[i].Hide(false);
			listwinspr[i].gameObject.active = false;
		}

		for (int i=0;i<(int)LISTTEXT_.MAX;i++) {
			listwintext[i] = getInstantiate();
			listwintext[i].CalcCamera = CalcCamera.GetCamera;
			listwintext[i].SetCharacterSize(textsize);
			listwintext[i].Hide(false);
			listwintext[i].gameObject.active = false;
		}

		// Fades in from white over 0.2 s; FadeinDelegate enables input when it ends.
		Global.CameraFade.StartFade(new Color(1, 1, 1, 0), 0.2f, FadeinDelegate);
		syspack = null;
		badgebase = null;
		syspack2 = null;
		badgeparts = null;
		Resources.UnloadUnusedAssets ();
	}

	private void TextTerminate()
	{
		// Called from FadeOutDelegate just before the scene change.
		MENU_SYSTEM_.Destroy();
		MENU_HELPMESS_.Destroy();
	}

	// Update is called once per frame
	private	void Update()
	{
		// Input runs only after the fade-in and never while a slide or dim fade runs. The help and
		// list windows are modal, so each frame goes to buttonfunc/detailfunc or to exactly one
		// window handler.
		if (mMainFlg) {	
			mUITouch.Update();
			
			if (!mOnAnimation) {
				if (!mIsHelpWinOpen&&!mIsListWinOpen) {
					buttonfunc();
					
					if (mFriendMax>0) {
						detailfunc();
					}
				} else if (mIsHelpWinOpen) {
					helpwindowfunc();
				} else if (mIsListWinOpen) {
					listwindowfunc();
				}
			}
		}

		// The detail panels are drawn only after delaycount has run out and never while a window
		// is open, which leaves the font sprites to the list window.
		if (mFriendMax>0) {
			if (delaycount>0.0f) {
				delaycount-=Time.deltaTime;
				if (delaycount<=0.0f) {
					delaycount=0.0f;
				}
			} else {
				if (!mIsHelpWinOpen&&!mIsListWinOpen) {
					detaildraw();
				}
			}
			
			if (!mIsHelpWinOpen&&!mIsListWinOpen) {
				touchiconanim();
			}
		}

		// Fades to white; FadeOutDelegate switches scenes when it ends, and clearing mMainFlg
		// stops input meanwhile.
		if (mExitFlg) {
			Global.CameraFade.StartFade(new Color(1, 1, 1, 1), 0.2f, FadeOutDelegate);
			mExitFlg = false;
			mMainFlg = false;
		}
		// Runs every frame; it does nothing while mHideAnimCount is 0.
		HideAnimation();
	}

	private void FadeinDelegate()
	{
		// ResetState drops touches made during the fade; the delegate removes itself so it runs
		// once.
		mMainFlg = true;
		mUITouch.ResetState ();
		Global.CameraFade.RemoveFadeEndFunction(FadeinDelegate);
	}

	private void FadeOutDelegate()
	{
		// Releases the message tables and the frame-rate target, then loads UI_Top.
		TextTerminate();
		Global.ClearTargetFPS();

		Application.LoadLevel("UI_Top");
		Global.CameraFade.RemoveFadeEndFunction(FadeOutDelegate);
	}

	private void HideAnimation()
	{
		// mHideAnimCount starts at 1 when a window opens or closes and grows by 240 per second
		// (base_distance*12), so the steps pass in about 30 ms. At 8 it clamps, sets the final
		// state and clears mOnAnimation, which lets Update read input again.
		if( mHideAnimCount >= 8f) mHideAnimCount = 8;
		if( mHideAnimCount > 0 ) {
			// The caller has already switched the window flags, so they tell whether this is an
			// opening (fade up) or a closing (fade down).
			if( mIsHelpWinOpen || mIsListWinOpen ) {
				hide_spr.SetColor(new Color(0.5f, 0.5f, 0.5f, fadeback[((int)mHideAnimCount - 1)]));
				hide_spr.Hide(false);
			} else {
				hide_spr.SetColor(new Color(0.5f, 0.5f, 0.5f, faderev[((int)mHideAnimCount - 1)]));
				hide_spr.Hide(false);
			}
			if( mHideAnimCount >= 8f) {
				// A closing ends with the plate hidden, an opening with it gray at full alpha.
				if( !mIsHelpWinOpen && !mIsListWinOpen ) {
					hide_spr.Hide(true);
				} else {
					hide_spr.SetColor(new Color(0.5f, 0.5f, 0.5f, 1));
				}
				mHideAnimCount = 0;
				mOnAnimation = false;
			} else {
				mHideAnimCount += base_distance * 12 * Time.deltaTime;
			}
		}
	}

	private void touchiconanim()
	{
		// touchiconanimcount runs 0 to 10 at 20 steps per second, so the arrows swing out by up to
		// 20 units and back every half second.
		int[]	wavearray = new int[10] { -4,-8,-12,-16,-20,-16,-12, -8, -4, 0 };
		int[]	wavearray2 = new int[10] {4,8,12,16,20,16,12, 8, 4, 0 };
		
		lefttouch_spr.SetOffset(new Vector3(wavearray[(int)touchiconanimcount],0,0));
		righttouch_spr.SetOffset(new Vector3(wavearray2[(int)touchiconanimcount],0,0));

		touchiconanimcount = (touchiconanimcount + (base_distance * Time.deltaTime)) % 10;
		// The arrows show only while a drag of the detail area is in progress.
		if (mDetailDrugf) {
			lefttouch_spr.gameObject.active = true;
			lefttouch_spr.Hide(false);
		} else {
			lefttouch_spr.gameObject.active = false;
		}
		
		if (mDetailDrugf) {
			righttouch_spr.gameObject.active = true;
			righttouch_spr.Hide(false);
		} else {
			righttouch_spr.gameObject.active = false;
		}
	}

	private	Vector3 calcoffset(Vector3 inpos)
	{
		Vector3	retpos;
		
		// Maps layout coordinates (960×640, origin top-left, y down) to world coordinates centred
		// on the screen with y up. On the normal layout x = inx*1.5-720 and y = 480-iny*1.5, so
		// (480,320) becomes (0,0); z passes through unchanged.
		retpos.x = inpos.x * mBaseScaleW - mBasewidth / 2;
		retpos.y = (mBaseheight / 2) - mBaseOffsetY - ((inpos.y * mBaseScaleH));
		retpos.z = inpos.z;
		
		return retpos;
	}

	private Rect calctouchoffset(Rect inRect)
	{
		// Turns a layout rectangle into the one the touch controller tests. On the squeezed layout
		// it scales about (480,320): the back button at x 838 becomes (838-480)*0.9375+480 = 815.6
		// and its width 94 becomes 88.1.
		Rect	retRect;
		float	ofsx=480.0f;
		float	ofsy=320.0f;

		retRect = new Rect();

		if (mYtouchscale==1.0f) {
			retRect.x = inRect.x;
			retRect.y = inRect.y;
			retRect.width = inRect.width;
			retRect.height = inRect.height;
		} else {
			float	basex = 0.9375f; // 720 / 768
			float	basey = 0.8333333f;	// 480 / 576

			retRect.x = (inRect.x - ofsx) * basex + ofsx;
			retRect.y = (inRect.y - ofsy) * basey + ofsy;
			retRect.width = inRect.width * basex;
			retRect.height = inRect.height * basey;
		}

		return retRect;
	}

	private float offsetx(float inx)
	{
		// Same centre scaling as calctouchoffset for a single x coordinate.
		if (mYtouchscale==1.0f) return inx;

		return (inx-480.0f) * (720.0f/768.0f) + 480.0f;
	}

	private float offsety(float iny)
	{
		// Same centre scaling for y: offsety(346) on the squeezed layout is (346-320)*480/576+320
		// ≈ 341.7.
		if (mYtouchscale==1.0f) return iny;

		return (iny-320.0f) * (480.0f/576.0f) + 320.0f;
	}

	private void buttonfunc()
	{
		// Every button here follows one pattern: while isClickRect and isActiveRect both hold, the
		// pressed frame plays; once isClickRect holds and isActiveRect no longer does, the action
		// fires, the idle frame returns and ResetState clears the touch. The back action only sets
		// mExitFlg, and Update starts the fade.
		if (mUITouch.isClickRect(calctouchoffset(new Rect(838,4,94,62)))) {	// back
			if (!mUITouch.isActiveRect(calctouchoffset(new Rect(838,4,94,62)))) {
				if (!mExitFlg) {
					mExitFlg = true;
					SoundManager.PlaySE(SoundManager.eSELabel.Menu_Msystem_return);
				}
				backbtnspr.PlayAnim((int)ANIM_.ComBackOff);
				mUITouch.ResetState();
			} else {
				backbtnspr.PlayAnim((int)ANIM_.ComBackOn);
			}
		} else {
			backbtnspr.PlayAnim((int)ANIM_.ComBackOff);
		}

		if (mUITouch.isClickRect(calctouchoffset(new Rect(728,4,94,62)))) {		// help
			if (!mUITouch.isActiveRect(calctouchoffset(new Rect(728,4,94,62)))) {
				SoundManager.PlaySE(SoundManager.eSELabel.SE_UI_windowopen);
				HelpWindowSet();
				helpbtnspr.PlayAnim(isJP ? (int)ANIM_.ComHelpOff : (int)ANIM_.ComHelpOffE);
				mUITouch.ResetState();
			} else {
				helpbtnspr.PlayAnim(isJP ? (int)ANIM_.ComHelpOn : (int)ANIM_.ComHelpOnE);
			}
		} else {
			helpbtnspr.PlayAnim(isJP ? (int)ANIM_.ComHelpOff : (int)ANIM_.ComHelpOffE);
		}

		// The list button responds only when there is at least one record.
		if (mFriendMax>0) {
			if (mUITouch.isClickRect(calctouchoffset(new Rect(418,4,124,62)))) {		// list
				if (!mUITouch.isActiveRect(calctouchoffset(new Rect(418,4,124,62)))) {
					SoundManager.PlaySE(SoundManager.eSELabel.SE_UI_windowopen);
					ListWindowSet();
					listbtnspr.PlayAnim((int)ANIM_.FriListOff);
					mUITouch.ResetState();
				} else {
					listbtnspr.PlayAnim((int)ANIM_.FriListOn);
				}
			} else {
				listbtnspr.PlayAnim((int)ANIM_.FriListOff);
			}
		}

		// Both tabs go idle first, then the one matching mActivePage is lit. Only the other tab's
		// rectangle is tested, so tapping the active tab does nothing.
		if (mFriendMax>0) {
			combtnspr.PlayAnim(isJP ? (int)ANIM_.CmtOff : (int)ANIM_.CmtOffE);
			deckbtnspr.PlayAnim(isJP ? (int)ANIM_.DeckOff : (int)ANIM_.DeckOffE);
			if (mActivePage == 1) {
				if (mUITouch.isClickRect(calctouchoffset(new Rect(606,290,164,48)))) {	// com
					if (!mUITouch.isActiveRect(calctouchoffset(new Rect(606,290,164,48)))) {
						mActivePage = 0;
						SoundManager.PlaySE(SoundManager.eSELabel.Menu_Msystem_cursor);
						mUITouch.ResetState();
					}
					combtnspr.PlayAnim(isJP ? (int)ANIM_.CmtOn : (int)ANIM_.CmtOnE);
				} else {
					deckbtnspr.PlayAnim(isJP ? (int)ANIM_.DeckOn : (int)ANIM_.DeckOnE);
				}
			} else {
				if (mUITouch.isClickRect(calctouchoffset(new Rect(782,290,164,48)))) {	// deck
					if (!mUITouch.isActiveRect(calctouchoffset(new Rect(782,290,164,48)))) {
						mActivePage = 1;
						SoundManager.PlaySE(SoundManager.eSELabel.Menu_Msystem_cursor);
						mUITouch.ResetState();
					}
					deckbtnspr.PlayAnim(isJP ? (int)ANIM_.DeckOn : (int)ANIM_.DeckOnE);
				} else {
					combtnspr.PlayAnim(isJP ? (int)ANIM_.CmtOn : (int)ANIM_.CmtOnE);
				}
			}
		}
		
		// Page arrows need two records; they only start the slide, and detaildraw calls
		// pagemove_next or pagemove_before when it ends.
		if (mFriendMax>1) {
			if (mUITouch.isClickRect(calctouchoffset(new Rect(0,592,132,48)))) {	// left
				if (!mUITouch.isActiveRect(calctouchoffset(new Rect(0,592,132,48)))) {
					SoundManager.PlaySE(SoundManager.eSELabel.SE_UI_pagechange);
					mDetailAnimDir = -1;
					mOnAnimation = true;
					leftbtn_spr.PlayAnim((int)ANIM_.LeftOff);
					mUITouch.ResetState();
				} else {
					leftbtn_spr.PlayAnim((int)ANIM_.LeftOn);
				}
			} else {
				leftbtn_spr.PlayAnim((int)ANIM_.LeftOff);
			}
		
			if (mUITouch.isClickRect(calctouchoffset(new Rect(828,592,132,48)))) {	// right
				if (!mUITouch.isActiveRect(calctouchoffset(new Rect(828,592,132,48)))) {
					SoundManager.PlaySE(SoundManager.eSELabel.SE_UI_pagechange);
					mDetailAnimDir = 1;
					mOnAnimation = true;
					rightbtn_spr.PlayAnim((int)ANIM_.RightOff);
					mUITouch.ResetState();
				} else {
					rightbtn_spr.PlayAnim((int)ANIM_.RightOn);
				}
			} else {
				rightbtn_spr.PlayAnim((int)ANIM_.RightOff);
			}
		}
	}
	
	private void detailfunc()
	{
		// A left flick goes to the next record and a right flick to the previous, but only when
		// the touch y lies in the band 346 to 590 (through offsety). Each handled flick returns so
		// the drag code below does not see the same touch.
		if (mFriendMax>1) {
			if (mUITouch.isFlickLeft()) {
				if (mUITouch.OPosition.y >= offsety(346)) {
					if (mUITouch.OPosition.y <= offsety(346 + 244)) {
						mDetailAnimDir = 1;
						mOnAnimation = true;
						mDetailDrugf = false;
						mUITouch.ResetFlick();
						SoundManager.PlaySE(SoundManager.eSELabel.SE_UI_flick);
						isflicked = true;
						return;
					}
				}
			}

			if (mUITouch.isFlickRight()) {
				if (mUITouch.OPosition.y >= offsety(346)) {
					if (mUITouch.OPosition.y <= offsety(346 + 244)) {
						mDetailAnimDir = -1;
						mOnAnimation = true;
						mDetailDrugf = false;
						mUITouch.ResetFlick();
						SoundManager.PlaySE(SoundManager.eSELabel.SE_UI_flick);
						isflicked = true;
						return;
					}
				}
			}

			// While the touch stays in the band the panels follow its x. When it leaves or lifts,
			// a drag past half the width commits to a page change and a shorter one keeps
			// direction 0, which detaildraw animates back to rest; a 500-unit drag right sets -1
			// and shows the previous record.
			if (mDetailDrugf) {
				if (mUITouch.isInSideRect(calctouchoffset(new Rect(0,346,960,244)))) {
					mDetailXOfs = mUITouch.OPosition.x - mDetailDrugOfs;
				} else {
					if (mDetailXOfs > 0.0f) {
						if (mDetailXOfs > (960.0f/2)) {
							mDetailAnimDir = -1;
						}
					} else if (mDetailXOfs < 0.0f) {
						if (mDetailXOfs < -(960.0f/2)) {
							mDetailAnimDir = 1;
						}
					}
					if (mDetailXOfs != 0.0f) {
						mOnAnimation = true;
						isflicked = true;
					}
					
					mUITouch.ResetState();
					mDetailDrugf = false;
				}
			} else {
				// A touch in the band starts a drag from its current x.
				if (mUITouch.isActiveRect(calctouchoffset(new Rect(0,346,960,244)))) {
					mDetailDrugOfs = mUITouch.OPosition.x;
					mDetailXOfs = 0;
					mDetailDrugf = true;
				}
			}
		}
	}

	private void detaildraw()
	{
		// a and b are the x positions of the two background windows, both carrying the constant -6
		// (0.375*16). The second window goes on the side the content comes from: -960 when dragged
		// right or sliding back, +960 otherwise; on the deck tab the two windows swap roles.
		float a, b;

		if ((mDetailXOfs > 0.0f)||(mDetailAnimDir==-1)) {
			if (mActivePage == 0) {
				a = mDetailXOfs-(0.375f*16.0f);
				b = mDetailXOfs-960.0f-(0.375f*16.0f);
			} else {
				a = mDetailXOfs-960.0f-(0.375f*16.0f);
				b = mDetailXOfs-(0.375f*16.0f);
			}
		} else {
			if (mActivePage == 0) {
				a = mDetailXOfs-(0.375f*16.0f);
				b = mDetailXOfs+960.0f-(0.375f*16.0f);
			} else {
				a = mDetailXOfs+960.0f-(0.375f*16.0f);
				b = mDetailXOfs-(0.375f*16.0f);
			}
		}
		detail_win_spr[0].gameObject.transform.position = calcoffset(new Vector3(a,346,maskeditem_distance));
		detail_win_spr[1].gameObject.transform.position = calcoffset(new Vector3(b,346,maskeditem_distance));

		// Slides at 2560 units per second (160*16), so 960 units take 0.375 s. At the end,
		// direction 1 or -1 calls pagemove_next or pagemove_before and the offset returns to 0, so
		// the new current record appears where the neighbour panel was; with direction 0 it only
		// returns to rest.
		if (!mDetailDrugf) {
			if ((mDetailAnimDir == 1)||((mDetailAnimDir==0)&&(mDetailXOfs > 0.0f))) {
				mDetailXOfs -= 160.0f * 16 * Time.deltaTime;
				if ((mDetailAnimDir == 1 && mDetailXOfs <= -960.0f)||((mDetailAnimDir==0)&&(mDetailXOfs <= 0.0f))) {
					if (mDetailAnimDir != 0) {
						pagemove_next();
					}
					mDetailXOfs = 0;
					mDetailAnimDir = 0;
					mOnAnimation = false;
					mUITouch.ResetFlick();
					if (isflicked) {
						isflicked = false;
						SoundManager.PlaySE(SoundManager.eSELabel.SE_UI_pagechange);
					}
				}
			} else if ((mDetailAnimDir == -1)||((mDetailAnimDir==0)&&(mDetailXOfs < 0.0f))) {
				mDetailXOfs += 160.0f * 16 * Time.deltaTime;
				if ((mDetailAnimDir == -1 && mDetailXOfs >= 960.0f)||((mDetailAnimDir==0)&&(mDetailXOfs >= 0.0f))) {
					if (mDetailAnimDir != 0) {
						pagemove_before();
					}
					mDetailXOfs = 0;
					mDetailAnimDir = 0;
					mOnAnimation = false;
					mUITouch.ResetFlick();
					if (isflicked) {
						isflicked = false;
						SoundManager.PlaySE(SoundManager.eSELabel.SE_UI_pagechange);
					}
				}
			}
		}
		
		// Read every frame so the three panels follow mFriendNo, mFriendNext and mFriendBefore
		// after a page change.
		MiscParam.ExchangeData data = MiscParam.GetMiscParam.friendData[mFriendNo];
		MiscParam.ExchangeData data2 = MiscParam.GetMiscParam.friendData[mFriendNext];
		MiscParam.ExchangeData data3 = MiscParam.GetMiscParam.friendData[mFriendBefore];

		// Comment tab: dates, names, comments, tweet icon 0 and characters show; decks and badges
		// hide.
		if (mActivePage==0) {
			deck_f_spr.Hide(true);
			deck_f_spr2.Hide(true);
			deck_f_spr3.Hide(true);
			deck_b_spr.Hide(true);
			deck_b_spr2.Hide(true);
			deck_b_spr3.Hide(true);
			
			detail_text[0].gameObject.transform.position = calcoffset(new Vector3(mDetailXOfs+900-200,538,18.99f));
			detail_text[0].Hide(false);
			detail_text2[0].gameObject.transform.position = calcoffset(new Vector3(mDetailXOfs+960+900-200,538,18.99f));
			detail_text2[0].Hide(false);
			detail_text3[0].gameObject.transform.position = calcoffset(new Vector3(mDetailXOfs-960+900-200,538,18.99f));
			detail_text3[0].Hide(false);

			if (!mIsListWinOpen) {
				for (int i=0;i<3;i++) {
					// The list window sets these sprites to a 400-wide area with no line breaks,
					// so each panel's name and comment areas are applied again before printing.
					TestFontSprite.iOSFontSetAreaUI(detailtext[(int)DTS_.Name1+i*(int)DTS_.Page],532,64,isiPad);
					TestFontSprite.iOSFontSetAutoLF(detailtext[(int)DTS_.Name1+i*(int)DTS_.Page],false);

					TestFontSprite.iOSFontSetAreaUI(detailtext[(int)DTS_.Name2+i*(int)DTS_.Page],532,64,isiPad);
					TestFontSprite.iOSFontSetAutoLF(detailtext[(int)DTS_.Name2+i*(int)DTS_.Page],false);
					
					TestFontSprite.iOSFontSetAreaUI(detailtext[(int)DTS_.Comment+i*(int)DTS_.Page],650,159,isiPad);
					TestFontSprite.iOSFontSetAutoLF(detailtext[(int)DTS_.Comment+i*(int)DTS_.Page],true);
				}

				if (data.isTwitter) {
					TestFontSprite.iOSFontPrintForUI(detailtext[0],data.twittername,new Vector3(mDetailXOfs+172,380,18.99f),new Color(0.1f,0.1f,0.1f,1));
				} else {
					TestFontSprite.iOSFontPrintForUI(detailtext[0],data.name,new Vector3(mDetailXOfs+172,380,18.99f),new Color(0.1f,0.1f,0.1f,1));
				}
				// This tab prints the name into Name1 and clears Name2; the deck tab does the
				// reverse, so switching tabs blanks the other slot.
				TestFontSprite.iOSFontPrintForUI(detailtext[1],"",new Vector3(mDetailXOfs+172,380,18.99f),new Color(0.1f,0.1f,0.1f,1));
				TestFontSprite.iOSFontPrintForUI(detailtext[2],data.comment,new Vector3(mDetailXOfs+88,420,18.99f),new Color(0.1f,0.1f,0.1f,1));

				if (data2.isTwitter) {
					TestFontSprite.iOSFontPrintForUI(detailtext[3],data2.twittername,new Vector3(mDetailXOfs+960+172,380,18.99f),new Color(0.1f,0.1f,0.1f,1));
				} else {
					TestFontSprite.iOSFontPrintForUI(detailtext[3],data2.name,new Vector3(mDetailXOfs+960+172,380,18.99f),new Color(0.1f,0.1f,0.1f,1));
				}
				TestFontSprite.iOSFontPrintForUI(detailtext[4],"",new Vector3(mDetailXOfs+960+172,380,18.99f),new Color(0.1f,0.1f,0.1f,1));
				TestFontSprite.iOSFontPrintForUI(detailtext[5],data2.comment,new Vector3(mDetailXOfs+960+88,420,18.99f),new Color(0.1f,0.1f,0.1f,1));

				if (data3.isTwitter) {
					TestFontSprite.iOSFontPrintForUI(detailtext[6],data3.twittername,new Vector3(mDetailXOfs-960+172,380,18.99f),new Color(0.1f,0.1f,0.1f,1));
				} else {
					TestFontSprite.iOSFontPrintForUI(detailtext[6],data3.name,new Vector3(mDetailXOfs-960+172,380,18.99f),new Color(0.1f,0.1f,0.1f,1));
				}
				TestFontSprite.iOSFontPrintForUI(detailtext[7],"",new Vector3(mDetailXOfs-960+172,380,18.99f),new Color(0.1f,0.1f,0.1f,1));
				TestFontSprite.iOSFontPrintForUI(detailtext[8],data3.comment,new Vector3(mDetailXOfs-960+88,420,18.99f),new Color(0.1f,0.1f,0.1f,1));
			}

			tweet_spr[0].gameObject.transform.position = calcoffset(new Vector3(mDetailXOfs+704,372,18.99f));
			tweet_spr[0].Hide(false);
			tweet_spr2[0].gameObject.transform.position = calcoffset(new Vector3(mDetailXOfs+960+704,372,18.99f));
			tweet_spr2[0].Hide(false);
			tweet_spr3[0].gameObject.transform.position = calcoffset(new Vector3(mDetailXOfs-960+704,372,18.99f));
			tweet_spr3[0].Hide(false);

			tweet_spr[1].Hide(true);
			tweet_spr2[1].Hide(true);
			tweet_spr3[1].Hide(true);

			// No badge part is visible on the comment tab.
			for (int i = 0; i < 6; i++) {
				badgenum_spr[i].Hide(true);
				badgenum_spr2[i].Hide(true);
				badgenum_spr3[i].Hide(true);

				badgelv_spr[i].Hide(true);
				badgelv_spr2[i].Hide(true);
				badgelv_spr3[i].Hide(true);

				badge_spr[i].Hide(true);
				badge_spr2[i].Hide(true);
				badge_spr3[i].Hide(true);

				badgestar_spr[i].Hide(true);
				badgestar_spr2[i].Hide(true);
				badgestar_spr3[i].Hide(true);
				
				badgelvtext[i].Hide(true);
				badgelvtext2[i].Hide(true);
				badgelvtext3[i].Hide(true);

				badgesub_spr[i].Hide(true);
				badgesub_spr2[i].Hide(true);
				badgesub_spr3[i].Hide(true);

				badgebp_spr[i].Hide(true);
				badgebp_spr2[i].Hide(true);
				badgebp_spr3[i].Hide(true);
			}
			
			// Character slots are null when charID is out of range, so each one is checked before
			// use.
			if (chara_spr[0]) {
				chara_spr[0].gameObject.transform.position = calcoffset(new Vector3(mDetailXOfs+charaposx,charaposy,18.99f));
				chara_spr[0].Hide(false);
			}
			if (chara_spr[1]) {
				chara_spr[1].gameObject.transform.position = calcoffset(new Vector3(mDetailXOfs+960+charaposx,charaposy,18.99f));
				chara_spr[1].Hide(false);
			}
			if (chara_spr[2]) {
				chara_spr[2].gameObject.transform.position = calcoffset(new Vector3(mDetailXOfs-960+charaposx,charaposy,18.99f));
				chara_spr[2].Hide(false);
			}
		} else {
			// Deck tab: deck art and badges follow the slide at 0, +960 and -960, while dates and
			// characters hide.
			deck_f_spr.gameObject.transform.position = calcoffset(new Vector3(mDetailXOfs+74+deckxofs,420,18.96f));
			deck_f_spr.Hide(false);
			deck_f_spr2.gameObject.transform.position = calcoffset(new Vector3(mDetailXOfs+960+74+deckxofs,420,18.96f));
			deck_f_spr2.Hide(false);
			deck_f_spr3.gameObject.transform.position = calcoffset(new Vector3(mDetailXOfs-960+74+deckxofs,420,18.96f));
			deck_f_spr3.Hide(false);
			
			deck_b_spr.gameObject.transform.position = calcoffset(new Vector3(mDetailXOfs+74+deckxofs,420,18.99f));
			deck_b_spr.Hide(false);
			deck_b_spr2.gameObject.transform.position = calcoffset(new Vector3(mDetailXOfs+960+74+deckxofs,420,18.99f));
			deck_b_spr2.Hide(false);
			deck_b_spr3.gameObject.transform.position = calcoffset(new Vector3(mDetailXOfs-960+74+deckxofs,420,18.99f));
			deck_b_spr3.Hide(false);

			detail_text[0].Hide(true);
			detail_text2[0].Hide(true);
			detail_text3[0].Hide(true);

			if (!mIsListWinOpen) {
				for (int i=0;i<3;i++) {
					TestFontSprite.iOSFontSetAreaUI(detailtext[(int)DTS_.Name1+i*(int)DTS_.Page],532,64,isiPad);
					TestFontSprite.iOSFontSetAutoLF(detailtext[(int)DTS_.Name1+i*(int)DTS_.Page],false);

					TestFontSprite.iOSFontSetAreaUI(detailtext[(int)DTS_.Name2+i*(int)DTS_.Page],532,64,isiPad);
					TestFontSprite.iOSFontSetAutoLF(detailtext[(int)DTS_.Name2+i*(int)DTS_.Page],false);
					
					TestFontSprite.iOSFontSetAreaUI(detailtext[(int)DTS_.Comment+i*(int)DTS_.Page],650,159,isiPad);
					TestFontSprite.iOSFontSetAutoLF(detailtext[(int)DTS_.Comment+i*(int)DTS_.Page],true);
				}
				TestFontSprite.iOSFontPrintForUI(detailtext[0],"",new Vector3(mDetailXOfs+172,380,18.99f),new Color(0.1f,0.1f,0.1f,1));
				if (data.isTwitter) {
					TestFontSprite.iOSFontPrintForUI(detailtext[1],data.twittername,new Vector3(mDetailXOfs+172,380,18.99f),new Color(0.1f,0.1f,0.1f,1));
				} else {
					TestFontSprite.iOSFontPrintForUI(detailtext[1],data.name,new Vector3(mDetailXOfs+172,380,18.99f),new Color(0.1f,0.1f,0.1f,1));
				}
				TestFontSprite.iOSFontPrintForUI(detailtext[2],"",new Vector3(mDetailXOfs+88,420,18.99f),new Color(0.1f,0.1f,0.1f,1));
				
				TestFontSprite.iOSFontPrintForUI(detailtext[3],"",new Vector3(mDetailXOfs+960+172,380,18.99f),new Color(0.1f,0.1f,0.1f,1));
				if (data2.isTwitter) {
					TestFontSprite.iOSFontPrintForUI(detailtext[4],data2.twittername,new Vector3(mDetailXOfs+960+172,380,18.99f),new Color(0.1f,0.1f,0.1f,1));
				} else {
					TestFontSprite.iOSFontPrintForUI(detailtext[4],data2.name,new Vector3(mDetailXOfs+960+172,380,18.99f),new Color(0.1f,0.1f,0.1f,1));
				}
				TestFontSprite.iOSFontPrintForUI(detailtext[5],"",new Vector3(mDetailXOfs+960+88,420,18.99f),new Color(0.1f,0.1f,0.1f,1));
				
				TestFontSprite.iOSFontPrintForUI(detailtext[6],"",new Vector3(mDetailXOfs-960+172,380,18.99f),new Color(0.1f,0.1f,0.1f,1));
				if (data3.isTwitter) {
					TestFontSprite.iOSFontPrintForUI(detailtext[7],data3.twittername,new Vector3(mDetailXOfs-960+172,380,18.99f),new Color(0.1f,0.1f,0.1f,1));
				} else {
					TestFontSprite.iOSFontPrintForUI(detailtext[7],data3.name,new Vector3(mDetailXOfs-960+172,380,18.99f),new Color(0.1f,0.1f,0.1f,1));
				}
				TestFontSprite.iOSFontPrintForUI(detailtext[8],"",new Vector3(mDetailXOfs-960+88,420,18.99f),new Color(0.1f,0.1f,0.1f,1));
			}
			
			tweet_spr[0].Hide(true);
			tweet_spr2[0].Hide(true);
			tweet_spr3[0].Hide(true);

			tweet_spr[1].gameObject.transform.position = calcoffset(new Vector3(mDetailXOfs+704,372,18.99f));
			tweet_spr[1].Hide(false);
			tweet_spr2[1].gameObject.transform.position = calcoffset(new Vector3(mDetailXOfs+960+704,372,18.99f));
			tweet_spr2[1].Hide(false);
			tweet_spr3[1].gameObject.transform.position = calcoffset(new Vector3(mDetailXOfs-960+704,372,18.99f));
			tweet_spr3[1].Hide(false);
			
			// Usable slots get every part; a part switched off in the panel setup stays invisible
			// because Hide does not reactivate its object.
			for (int i = 0; i < 6 - data.badgeCoverNum; i++) {
				badgenum_spr[i].gameObject.transform.position = calcoffset(new Vector3(mDetailXOfs+74+120+116*i+deckxofs,430,18.95f));
				badgenum_spr[i].Hide(false);

				badgelv_spr[i].gameObject.transform.position = calcoffset(new Vector3(mDetailXOfs+74+162+116*i+deckxofs,506,18.95f));
				badgelv_spr[i].Hide(false);

				badge_spr[i].gameObject.transform.position = calcoffset(new Vector3(mDetailXOfs+74+118+116*i+deckxofs+12,438,18.97f));
				badge_spr[i].Hide(false);

				badgestar_spr[i].gameObject.transform.position = calcoffset(new Vector3(mDetailXOfs+74+152+116*i+42+deckxofs,508,18.94f));
				badgestar_spr[i].Hide(false);
				
				badgelvtext[i].gameObject.transform.position = calcoffset(new Vector3(mDetailXOfs+74+142+116*i+70+deckxofs,500,18.94f));
				badgelvtext[i].Hide(false);
				
				badgesub_spr[i].gameObject.transform.position = calcoffset(new Vector3(mDetailXOfs+74+166+116*i+deckxofs,426,18.94f));
				badgesub_spr[i].Hide(false);
				
				badgebp_spr[i].gameObject.transform.position = calcoffset(new Vector3(mDetailXOfs+74+126+116*i+deckxofs,540,18.94f));
				badgebp_spr[i].Hide(false);
			}

			// Covered slots show only their cover sprite.
			for (int i = 6 - data.badgeCoverNum; i < 6; i++) {
				badgenum_spr[i].gameObject.transform.position = calcoffset(new Vector3(mDetailXOfs+74+118+116*i+deckxofs,434,18.95f));
				badgenum_spr[i].Hide(false);
			}

			for (int i = 0; i < 6 - data2.badgeCoverNum; i++) {
				badgenum_spr2[i].gameObject.transform.position = calcoffset(new Vector3(mDetailXOfs+960+74+120+116*i+deckxofs,430,18.95f));
				badgenum_spr2[i].Hide(false);

				badgelv_spr2[i].gameObject.transform.position = calcoffset(new Vector3(mDetailXOfs+960+74+162+116*i+deckxofs,506,18.95f));
				badgelv_spr2[i].Hide(false);

				badge_spr2[i].gameObject.transform.position = calcoffset(new Vector3(mDetailXOfs+960+74+118+116*i+deckxofs+12,438,18.97f));
				badge_spr2[i].Hide(false);

				badgestar_spr2[i].gameObject.transform.position = calcoffset(new Vector3(mDetailXOfs+960+74+152+116*i+42+deckxofs,508,18.94f));
				badgestar_spr2[i].Hide(false);
				
				badgelvtext2[i].gameObject.transform.position = calcoffset(new Vector3(mDetailXOfs+960+74+142+116*i+70+deckxofs,500,18.94f));
				badgelvtext2[i].Hide(false);
				
				badgesub_spr2[i].gameObject.transform.position = calcoffset(new Vector3(mDetailXOfs+960+74+166+116*i+deckxofs,426,18.94f));
				badgesub_spr2[i].Hide(false);
				
				badgebp_spr2[i].gameObject.transform.position = calcoffset(new Vector3(mDetailXOfs+960+74+126+116*i+deckxofs,540,18.94f));
				badgebp_spr2[i].Hide(false);
			}
			for (int i = 6 - data2.badgeCoverNum; i < 6; i++) {
				badgenum_spr2[i].gameObject.transform.position = calcoffset(new Vector3(mDetailXOfs+960+74+118+116*i+deckxofs,434,18.95f));
				badgenum_spr2[i].Hide(false);
			}

			for (int i = 0; i < 6 - data3.badgeCoverNum; i++) {
				badgenum_spr3[i].gameObject.transform.position = calcoffset(new Vector3(mDetailXOfs-960+74+120+116*i+deckxofs,430,18.95f));
				badgenum_spr3[i].Hide(false);

				badgelv_spr3[i].gameObject.transform.position = calcoffset(new Vector3(mDetailXOfs-960+74+162+116*i+deckxofs,506,18.95f));
				badgelv_spr3[i].Hide(false);

				badge_spr3[i].gameObject.transform.position = calcoffset(new Vector3(mDetailXOfs-960+74+118+116*i+deckxofs+12,438,18.97f));
				badge_spr3[i].Hide(false);

				badgestar_spr3[i].gameObject.transform.position = calcoffset(new Vector3(mDetailXOfs-960+74+152+116*i+42+deckxofs,508,18.94f));
				badgestar_spr3[i].Hide(false);
				
				badgelvtext3[i].gameObject.transform.position = calcoffset(new Vector3(mDetailXOfs-960+74+142+116*i+70+deckxofs,500,18.94f));
				badgelvtext3[i].Hide(false);
				
				badgesub_spr3[i].gameObject.transform.position = calcoffset(new Vector3(mDetailXOfs-960+74+166+116*i+deckxofs,426,18.94f));
				badgesub_spr3[i].Hide(false);
				
				badgebp_spr3[i].gameObject.transform.position = calcoffset(new Vector3(mDetailXOfs-960+74+126+116*i+deckxofs,540,18.94f));
				badgebp_spr3[i].Hide(false);
			}
			for (int i = 6 - data3.badgeCoverNum; i < 6; i++) {
				badgenum_spr3[i].gameObject.transform.position = calcoffset(new Vector3(mDetailXOfs-960+74+118+116*i+deckxofs,434,18.95f));
				badgenum_spr3[i].Hide(false);
			}
			
			// Characters are hidden on the deck tab.
			for (int i=0;i<3;i++) {
				if (chara_spr[i]) chara_spr[i].Hide(true);
			}
		}
	}

	private	void pagemove_before()
	{
		// Steps back one record with wrap-around. With 3 records on page 1, the old current
		// becomes next, the page wraps to 3, current is mFriendIndex[2] and previous
		// mFriendIndex[1]; reportupdate then refreshes all panels.
		mFriendNext = mFriendNo;
		mFriendPage--;
		if (mFriendPage == 0) {
			mFriendPage = mFriendMax;
		}
		mFriendNo = mFriendIndex[mFriendPage-1];
		if (mFriendPage == 1) {
			mFriendBefore = mFriendIndex[mFriendMax-1];
		} else {
			mFriendBefore = mFriendIndex[mFriendPage-2];
		}
		reportupdate();
	}
	
	private	void pagemove_next()
	{
		// Mirror of pagemove_before: on page 3 of 3 the old current becomes previous, the page
		// wraps to 1 and next becomes mFriendIndex[1]; with one record all three point at the same
		// slot.
		mFriendBefore = mFriendNo;
		if (mFriendPage == mFriendMax) {
			mFriendPage = 1;
			mFriendNo = mFriendIndex[0];
		} else {
			mFriendPage++;
			mFriendNo = mFriendIndex[mFriendPage-1];
		}
		if (mFriendPage == mFriendMax) {
			mFriendNext = mFriendIndex[0];
		} else {
			mFriendNext = mFriendIndex[mFriendPage];
		}
		reportupdate();
	}

	private string MakeDateString(uint idate,uint itime)
	{
		// idate holds the date as decimal digits YYYYMMDD, so 10203 splits into y 1, m 2, d 3.
		// Message 281 is the format in both languages, filled year-month-day in Japanese and
		// month-abbreviation, day, year otherwise; m must be 1 to 12 to index the month table.
		uint	y = idate / (100 * 100);
		uint	m = (idate % (100 * 100)) / 100;
		uint	d = idate % 100;
		string	retstr = "";
		if (isJP) {
			retstr = UITextControl.Sprintf(MENU_SYSTEM_.GetMessage(281), y.ToString("0000"), m.ToString("00"), d.ToString("00"));
		} else {
			string[] mstr = new string[12] { "JAN", "FEB", "MAR", "APR", "MAY", "JUN", "JUL", "AUG", "SEP", "OCT", "NOV", "DEC", };
			retstr = UITextControl.Sprintf(MENU_SYSTEM_.GetMessage(281), mstr[m-1], d.ToString("00"), y.ToString("0000"));
		}

		return retstr;
	}

	private string MakeLockString(int iindex)
	{
		// Returns "[L] " for an occupied slot with notEraseFlag set and an empty string otherwise.
		MiscParam.ExchangeData data = MiscParam.GetMiscParam.friendData[iindex];

		if (data.uniqueID != string.Empty) {
			if (data.notEraseFlag) {
				return "[L] ";
			} else {
				return "";
			}
		} else {
			return "";
		}
	}

	private void reportupdate()
	{
		// Refreshes every panel object after mFriendNo, mFriendNext or mFriendBefore change: grade
		// rows, page counter, tweet icons, dates, deck art and badge slots for all three records,
		// plus the character sprites. Positions are left to detaildraw.
		if (mFriendMax > 0) {
			MiscParam.ExchangeData data = MiscParam.GetMiscParam.friendData[mFriendNo];
			MiscParam.ExchangeData data2 = MiscParam.GetMiscParam.friendData[mFriendNext];
			MiscParam.ExchangeData data3 = MiscParam.GetMiscParam.friendData[mFriendBefore];

			uint espPoint = data.esperPoint;
			ushort noizeNumber = data.noizeNumber;
			ushort masterBadgeNumber = data.masterBadgeNumber;
			ushort itemNumber = data.itemNumber;
			uint timeAttack = data.timeAttack;
			
			// Same six rows as in Start, for the current record only.
			for (int i = 0; i < 6; i++) {
				switch ( i ) {
				case 0:
					ushort espRank_name = Get_EspRankName(espPoint);
					ushort espRank = GetApp_EspRank(espPoint);
					rank_text[0].Text = "[#1C1C1C]" + MENU_SYSTEM_.GetMessage(135 + espRank_name);
					rank_spr[i].PlayAnim(isJP ? rankchar[espRank] : rankcharE[espRank]);
					break;
				case 1:
					ushort espPoint_temp = GetApp_EspPoint(espPoint);
					if( espPoint == 1 ) rank_text[1].Text = "[#1C1C1C]" + UITextControl.Sprintf(MENU_SYSTEM_.GetMessage(121), espPoint);
					else rank_text[1].Text = "[#1C1C1C]" + UITextControl.Sprintf(MENU_SYSTEM_.GetMessage(120), espPoint);
					rank_spr[i].PlayAnim(isJP ? rankchar[espPoint_temp] : rankcharE[espPoint_temp]);
					break;
				case 2:
					string noizeNumberStr = GetPer_NoizeReport(noizeNumber);
					ushort noizeRank = GetApp_NoizeReport ((uint)(noizeNumber * 1000 / 96));
					if( noizeNumber == 1 ) rank_text[2].Text = "[#1C1C1C]" + UITextControl.Sprintf(MENU_SYSTEM_.GetMessage(123), noizeNumber);
					else rank_text[2].Text = "[#1C1C1C]" + UITextControl.Sprintf(MENU_SYSTEM_.GetMessage(122), noizeNumber);
					rank_text[3].Text = "[#1C1C1C]" + noizeNumberStr + "%";
					rank_spr[i].PlayAnim(isJP ? rankchar[noizeRank] : rankcharE[noizeRank]);
					break;
				case 3:
					string mstBdgNum = GetPer_MasterBadge (masterBadgeNumber);
					ushort mstBdgRank = GetApp_MasterBadge((uint)(masterBadgeNumber * 1000 / 304));
					if( masterBadgeNumber == 1 ) rank_text[4].Text = "[#1C1C1C]" + UITextControl.Sprintf(MENU_SYSTEM_.GetMessage(123), masterBadgeNumber);
					else rank_text[4].Text = "[#1C1C1C]" + UITextControl.Sprintf(MENU_SYSTEM_.GetMessage(122), masterBadgeNumber);
					rank_text[5].Text = "[#1C1C1C]" + mstBdgNum + "%";
					rank_spr[i].PlayAnim(isJP ? rankchar[mstBdgRank] : rankcharE[mstBdgRank]);
					break;
				case 4:
					string itemNum = GetPer_ItemData(itemNumber);
					ushort itemRank = GetApp_ItemData((uint)(itemNumber * 1000 / Item.ItemParam.GetItemMax()));
					if( itemNumber == 1 ) rank_text[6].Text = "[#1C1C1C]" + UITextControl.Sprintf(MENU_SYSTEM_.GetMessage(123), itemNumber);
					else rank_text[6].Text = "[#1C1C1C]" + UITextControl.Sprintf(MENU_SYSTEM_.GetMessage(122), itemNumber);
					rank_text[7].Text = "[#1C1C1C]" + itemNum + "%";
					rank_spr[i].PlayAnim(isJP ? rankchar[itemRank] : rankcharE[itemRank]);
					break;
				case 5:
					string timeatakStr = GetNum_timeAttack(timeAttack);
					short timeAtackRank = GetApp_timeAttack(timeAttack);
					if (timeAtackRank == -1) {
						rank_text[8].Text = "[#1C1C1C]" + MENU_SYSTEM_.GetMessage(27);
						rank_spr[i].Hide(true);
					} else {
						rank_text[8].Text = "[#1C1C1C]" + timeatakStr;
						rank_spr[i].PlayAnim(isJP ? rankchar[timeAtackRank] : rankcharE[timeAtackRank]);
						// Unhides the icon in case an earlier record without a time had hidden it.
						rank_spr[i].Hide(false);
					}
					break;
				default:
					break;
				}
			}

			detail_text[1].Text = "[#1C1C1C]" + mFriendPage.ToString() + "/" + mFriendMax.ToString();
			
			for (int i=0;i<2;i++) {
				tweet_spr[i].gameObject.active = data.isTwitter;
			}
			for (int i=0;i<2;i++) {
				tweet_spr2[i].gameObject.active = data2.isTwitter;
			}
			for (int i=0;i<2;i++) {
				tweet_spr3[i].gameObject.active = data3.isTwitter;
			}
			
			detail_text[0].Text = "[#1C1C1C]" + MakeDateString(data.exchangeDate,data.exchangeTime);
			detail_text2[0].Text = "[#1C1C1C]" + MakeDateString(data2.exchangeDate,data2.exchangeTime);
			detail_text3[0].Text = "[#1C1C1C]" + MakeDateString(data3.exchangeDate,data3.exchangeTime);

			ushort eqdeck = data.equipDeck;
			ushort eqdeck2 = data2.equipDeck;
			ushort eqdeck3 = data3.equipDeck;

			deck_f_spr.PlayAnim(platef[eqdeck]);
			deck_b_spr.PlayAnim(plateb[eqdeck]);

			deck_f_spr2.PlayAnim(platef[eqdeck2]);
			deck_b_spr2.PlayAnim(plateb[eqdeck2]);

			deck_f_spr3.PlayAnim(platef[eqdeck3]);
			deck_b_spr3.PlayAnim(plateb[eqdeck3]);

			int[]	cngsetnumjp = new int[6]{(int)BadgeParts_.Count1,
				(int)BadgeParts_.Count2,
				(int)BadgeParts_.Count3,
				(int)BadgeParts_.Count4,
				(int)BadgeParts_.Count5,
				(int)BadgeParts_.Count6};

			int[]	cngsetnumeu = new int[6]{(int)BadgeParts_.Count1E,
				(int)BadgeParts_.Count2E,
				(int)BadgeParts_.Count3E,
				(int)BadgeParts_.Count4E,
				(int)BadgeParts_.Count5E,
				(int)BadgeParts_.Count6E};

			// This pass switches gameObject.active to match the new record instead of
			// repositioning; a slot emptied for one record must be turned back on here for the
			// next.
			for (int i = 0; i < 6 - data.badgeCoverNum; i++) {
				badgenum_spr[i].PlayAnim(isJP ? cngsetnumjp[i] : cngsetnumeu[i]);
				badgelv_spr[i].gameObject.active = true;

				if (data.badgeID[i] != 65535) {
					badge_spr[i].gameObject.active = true;
					badge_spr[i].PlayAnim(data.badgeID[i]);

					if (data.badgeLV[i] == -1) {
						badgestar_spr[i].gameObject.active = true;
						badgelvtext[i].gameObject.active = false;
						badgebp_spr[i].SetColor(Col_Orange);
					} else {
						badgestar_spr[i].gameObject.active = false;
						badgelvtext[i].gameObject.active = true;
						
						badgelvtext[i].Text = "[#FFFFFF]" + data.badgeLV[i].ToString();
						
						badgebp_spr[i].SetColor(Col_White);
					}
					if (data.badgeSub[i] == 1) {
						badgesub_spr[i].gameObject.active = true;
						badgesub_spr[i].PlayAnim((int)BadgeParts_.Sub);
					} else if (data.badgeSub[i] == 2) {
						badgesub_spr[i].gameObject.active = true;
						badgesub_spr[i].PlayAnim((int)BadgeParts_.Alw);
					} else {
						badgesub_spr[i].gameObject.active = false;
					}

					badgebp_spr[i].gameObject.active = true;
					badgebp_spr[i].gameObject.transform.localScale = new Vector3(data.bpScale[i],1,1);
				} else {
					badge_spr[i].gameObject.active = false;
					badgelv_spr[i].gameObject.active = false;
					badgestar_spr[i].gameObject.active = false;
					badgelvtext[i].gameObject.active = false;
					badgesub_spr[i].gameObject.active = false;
					badgebp_spr[i].gameObject.active = false;
				}
			}

			for (int i = 6 - data.badgeCoverNum; i < 6; i++) {
				badgenum_spr[i].PlayAnim(bdgcover[eqdeck]);

				badge_spr[i].gameObject.active = false;
				badgelv_spr[i].gameObject.active = false;
				badgestar_spr[i].gameObject.active = false;
				badgelvtext[i].gameObject.active = false;
				badgesub_spr[i].gameObject.active = false;
				badgebp_spr[i].gameObject.active = false;
			}
			
			for (int i = 0; i < 6 - data2.badgeCoverNum; i++) {
				badgenum_spr2[i].PlayAnim(isJP ? cngsetnumjp[i] : cngsetnumeu[i]);
				badgelv_spr2[i].gameObject.active = true;

				if (data2.badgeID[i] != 65535) {
					badge_spr2[i].gameObject.active = true;
					badge_spr2[i].PlayAnim(data2.badgeID[i]);
					
					if (data2.badgeLV[i] == -1) {
						badgestar_spr2[i].gameObject.active = true;
						badgelvtext2[i].gameObject.active = false;

						badgebp_spr2[i].SetColor(Col_Orange);
					} else {
						badgestar_spr2[i].gameObject.active = false;
						badgelvtext2[i].gameObject.active = true;
						
						badgelvtext2[i].Text = "[#FFFFFF]" + data2.badgeLV[i].ToString();
						
						badgebp_spr2[i].SetColor(Col_White);
					}
					if (data2.badgeSub[i] == 1) {
						badgesub_spr2[i].gameObject.active = true;
						badgesub_spr2[i].PlayAnim((int)BadgeParts_.Sub);
					} else if (data2.badgeSub[i] == 2) {
						badgesub_spr2[i].gameObject.active = true;
						badgesub_spr2[i].PlayAnim((int)BadgeParts_.Alw);
					} else {
						badgesub_spr2[i].gameObject.active = false;
					}
					
					badgebp_spr2[i].gameObject.active = true;
					badgebp_spr2[i].gameObject.transform.localScale = new Vector3(data2.bpScale[i],1,1);
				} else {
					badge_spr2[i].gameObject.active = false;
					badgelv_spr2[i].gameObject.active = false;
					badgestar_spr2[i].gameObject.active = false;
					badgelvtext2[i].gameObject.active = false;
					badgesub_spr2[i].gameObject.active = false;
					badgebp_spr2[i].gameObject.active = false;
				}
			}
			for (int i = 6 - data2.badgeCoverNum; i < 6; i++) {
				badgenum_spr2[i].PlayAnim(bdgcover[eqdeck2]);

				badge_spr2[i].gameObject.active = false;
				badgelv_spr2[i].gameObject.active = false;
				badgestar_spr2[i].gameObject.active = false;
				badgelvtext2[i].gameObject.active = false;
				badgesub_spr2[i].gameObject.active = false;
				badgebp_spr2[i].gameObject.active = false;
			}
			
			for (int i = 0; i < 6 - data3.badgeCoverNum; i++) {
				badgenum_spr3[i].PlayAnim(isJP ? cngsetnumjp[i] : cngsetnumeu[i]);
				badgelv_spr3[i].gameObject.active = true;

				if (data3.badgeID[i] != 65535) {
					badge_spr3[i].gameObject.active = true;
					badge_spr3[i].PlayAnim(data3.badgeID[i]);
					
					if (data3.badgeLV[i] == -1) {
						badgestar_spr3[i].gameObject.active = true;
						badgelvtext3[i].gameObject.active = false;
						badgebp_spr3[i].SetColor(Col_Orange);
					} else {
						badgestar_spr3[i].gameObject.active = false;
						badgelvtext3[i].gameObject.active = true;
						
						badgelvtext3[i].Text = "[#FFFFFF]" + data3.badgeLV[i].ToString();
						
						badgebp_spr3[i].SetColor(Col_White);
					}
					if (data3.badgeSub[i] == 1) {
						badgesub_spr3[i].gameObject.active = true;
						badgesub_spr3[i].PlayAnim((int)BadgeParts_.Sub);
					} else if (data3.badgeSub[i] == 2) {
						badgesub_spr3[i].gameObject.active = true;
						badgesub_spr3[i].PlayAnim((int)BadgeParts_.Alw);
					} else {
						badgesub_spr3[i].gameObject.active = false;
					}
					
					badgebp_spr3[i].gameObject.active = true;
					badgebp_spr3[i].gameObject.transform.localScale = new Vector3(data3.bpScale[i],1,1);
				} else {
					badge_spr3[i].gameObject.active = false;
					badgelv_spr3[i].gameObject.active = false;
					badgestar_spr3[i].gameObject.active = false;
					badgelvtext3[i].gameObject.active = false;
					badgesub_spr3[i].gameObject.active = false;
					badgebp_spr3[i].gameObject.active = false;
				}
			}
			for (int i = 6 - data3.badgeCoverNum; i < 6; i++) {
				badgenum_spr3[i].PlayAnim(bdgcover[eqdeck3]);

				badge_spr3[i].gameObject.active = false;
				badgelv_spr3[i].gameObject.active = false;
				badgestar_spr3[i].gameObject.active = false;
				badgelvtext3[i].gameObject.active = false;
				badgesub_spr3[i].gameObject.active = false;
				badgebp_spr3[i].gameObject.active = false;
			}
			
			// The character prefab differs per record, so the old sprite is deleted and a new one
			// loaded for the record's charID.
			if (chara_spr[0]) { chara_spr[0].Delete();GameObject.Destroy(chara_spr[0].gameObject); }
			if (data.charID < MiscParam.FRIENDCHARAIDMAX) {
				chara_spr[0] = PackedSprite.Instantiate(PackedSprite.LoadFromResource(charaprefabfolder+((data.charID/MiscParam.FRIENDANIMMAX)+1).ToString("000")));
				chara_spr[0].CalcCamera = CalcCamera.GetCamera;
				chara_spr[0].PlayAnim(data.charID%MiscParam.FRIENDANIMMAX);
				chara_spr[0].gameObject.transform.localScale = new Vector3(1.5f,1.5f,1);
			}
			
			if (chara_spr[1]) { chara_spr[1].Delete();GameObject.Destroy(chara_spr[1].gameObject); }
			if (data2.charID < MiscParam.FRIENDCHARAIDMAX) {
				chara_spr[1] = PackedSprite.Instantiate(PackedSprite.LoadFromResource(charaprefabfolder+((data2.charID/MiscParam.FRIENDANIMMAX)+1).ToString("000")));
				chara_spr[1].CalcCamera = CalcCamera.GetCamera;
				chara_spr[1].PlayAnim(data2.charID%MiscParam.FRIENDANIMMAX);
				chara_spr[1].gameObject.transform.localScale = new Vector3(1.5f,1.5f,1);
			}
			
			if (chara_spr[2]) { chara_spr[2].Delete();GameObject.Destroy(chara_spr[2].gameObject); }
			if (data3.charID < MiscParam.FRIENDCHARAIDMAX) {
				chara_spr[2] = PackedSprite.Instantiate(PackedSprite.LoadFromResource(charaprefabfolder+((data3.charID/MiscParam.FRIENDANIMMAX)+1).ToString("000")));
				chara_spr[2].CalcCamera = CalcCamera.GetCamera;
				chara_spr[2].PlayAnim(data3.charID%MiscParam.FRIENDANIMMAX);
				chara_spr[2].gameObject.transform.localScale = new Vector3(1.5f,1.5f,1);
			}

		} else {
			// No records left: hides the grade rows, the current panel's date, counter, tweet
			// icons, deck and badges, the list and tab buttons and the first panel's font sprites,
			// and clears MiscParam's IsFriendTweetView flag.
			for (int i = 0; i < 6; i++) {
				rank_spr[i].Hide(true);
			}
			for (int i = 0; i < 9; i++) {
				rank_text[i].Hide(true);
			}
			if (chara_spr[0]) chara_spr[0].Hide(true);
			detail_text[1].Hide(true);
			tweet_spr[0].Hide(true);
			tweet_spr[1].Hide(true);
			detail_text[0].Hide(true);
			deck_f_spr.Hide(true);
			deck_b_spr.Hide(true);

			listbtnspr.Hide(true);
			combtnspr.Hide(true);
			deckbtnspr.Hide(true);

			for (int i = 0; i < 6; i++) {
				badgenum_spr[i].Hide(true);
				badgelv_spr[i].Hide(true);
				badge_spr[i].Hide(true);
				badgestar_spr[i].Hide(true);
				badgelvtext[i].Hide(true);
				badgebp_spr[i].Hide(true);
				badgesub_spr[i].Hide(true);
			}

			for (int i = 0; i < (int)DTS_.Page; i++) {
				TestFontSprite.iOSFontHide(detailtext[i],true);
			}

			// Flag kept in MiscParam, cleared once the last record is gone.
			MiscParam.GetMiscParam.IsFriendTweetView = false;
		}
	}

	private void ListWindowSet()
	{
		// Opens the list modal and starts the dim fade, which blocks input until it finishes.
		mIsListWinOpen=true;
		mHideAnimCount = 1.0f;
		mOnAnimation = true;

		for (int i=0;i<(int)LISTOBJ_.MAX;i++) {
			listwinspr[i].gameObject.active = true;
			// Every slot gets its table position and animation; z values add listobjZ to 14.8.
			listwinspr[i].gameObject.transform.position = calcoffset(new Vector3(listobjX[i],listobjY[i],14.8f+listobjZ[i]));
			listwinspr[i].PlayAnim(listobjA[i]);
			if (i==(int)LISTOBJ_.WINDOWB) {
				// The back window is a thin sprite stretched 240 times in y.
				listwinspr[i].gameObject.transform.localScale = new Vector3(1,240,1);
			}
			if (i>=(int)LISTOBJ_.DELWIN) {
				listwinspr[i].gameObject.active = false;
			}
			// Indexes 1 to 7 of this object loop are the row-number texts, which get right
			// alignment.
			if (i>=(int)LISTTEXT_.NUM00&&i<=(int)LISTTEXT_.NUM06) {
				listwintext[i].SetAnchor(SpriteText.Anchor_Pos.Upper_Right);
				listwintext[i].SetAlignment(SpriteText.Alignment_Type.Right);
			}
		}
		listwintext[(int)LISTTEXT_.TITLE].gameObject.active = true;
		listwintext[(int)LISTTEXT_.TITLE].Text = "[#FCFFFF]" + MENU_SYSTEM_.GetMessage(293);
		listwintext[(int)LISTTEXT_.TITLE].gameObject.transform.position = calcoffset(new Vector3(98,40,14.5f));

		// Font sprites 0 to 6 are hidden because listitemupdate reuses them for row names.
		for (int i=0;i<7;i++) {
			TestFontSprite.iOSFontHide(detailtext[i],true);
		}

		// Scrolls so the shown record carries the cursor and up to six rows are filled. With 10
		// records on page 9, cursorpos is 8 and listcursor backs up from 8 to 4, so entries 4 to 9
		// show and mItemListTop becomes 280.
		listcursor = 0;
		cursorpos = (mFriendPage - 1);
		listcursor = cursorpos;
		while (((listcursor + 6) > mFriendMax) && (listcursor > 0))
		{
			listcursor--;
		}
		mItemListTop = listcursor * platedis;
		listtextupdate();
		listitemupdate();
		
		// The scroll bar starts transparent and fades in once the list is touched or moves.
		scrbar_spr.gameObject.active = true;
		scrtop_spr.gameObject.active = true;
		scrbtm_spr.gameObject.active = true;
		scrollbar_alpha = 0;
		scrollbar_dest = 0;
		scrbar_spr.Hide(true);
		scrtop_spr.Hide(true);
		scrbtm_spr.Hide(true);

		// Hides the detail view's objects while the list covers them.
		for (int i = 0; i < 9; i++) {
			rank_text[i].gameObject.active = false;
		}
		for (int i = 0; i < 3; i++) {
			if (chara_spr[i]) chara_spr[i].gameObject.active = false;
		}
		for (int i = 0; i < 6; i++) {
			rank_spr[i].gameObject.active = false;
		}
		detail_win_spr[0].gameObject.active = false;
		detail_win_spr[1].gameObject.active = false;
	}

	private	void listtextupdate()
	{
		// Rewrites the row numbers (1-based, two digits) and dates of up to seven rows from
		// listcursor; listwindowfunc calls it only when the top entry changes.
		for (int i=0;(i<7)&&(mFriendMax > (listcursor+i));i++) {
			if ((listcursor+i)>=0) {
				listwintext[(int)LISTTEXT_.NUM00+i].Text = "[#1C1C1C]" + (listcursor+i+1).ToString("00");
				listwintext[(int)LISTTEXT_.DATE00+i].Text = "[#1C1C1C]" + MakeDateString(MiscParam.GetMiscParam.friendData[mFriendIndex[(listcursor+i)]].exchangeDate,
				                                                                         MiscParam.GetMiscParam.friendData[mFriendIndex[(listcursor+i)]].exchangeTime);
			}
		}
	}

	private	void listitemupdate()
	{
		int		i=0;
		// listcursor is the whole number of rows scrolled and count the remainder, which shifts
		// all rows up. mItemListTop 175 gives listcursor 2 and count 35, so row 0's number sits at
		// y 124+0-35-8 = 81. A negative top gives count below 0 and moves rows down.
		listcursor = (int)(mItemListTop / platedis);
		float	count = mItemListTop%platedis;

		for (;(i<7)&&(mFriendMax > (listcursor+i));i++) {
			// Slots 0 to 5 show for entries at index 0 or above; the seventh slot appears only
			// while a row is partly scrolled in (count above 0).
			if (((i!=6)&&((listcursor+i)>=0))||((i==6)&&(count>0))) {
				listwintext[(int)LISTTEXT_.NUM00+i].gameObject.active = true;
				listwintext[(int)LISTTEXT_.NUM00+i].gameObject.transform.position = calcoffset(new Vector3(146,124+platedis*i-count-8,14.69f));
				
				// Name sprites are picked by entry index modulo 7, so an entry keeps its font
				// sprite as it moves between screen rows.
				int	pri = ((listcursor+i)%7);

				if ((listcursor+i)>=0&&((listcursor+i)<mFriendMax)) {
					string	str;
					MiscParam.ExchangeData data = MiscParam.GetMiscParam.friendData[mFriendIndex[(listcursor+i)]];
					if (data.isTwitter) {
						str = data.twittername;
					} else {
						str = data.name;
					}
					TestFontSprite.iOSFontSetAreaUI(detailtext[pri],400,64,isiPad);
					TestFontSprite.iOSFontSetAutoLF(detailtext[pri],false);
					TestFontSprite.iOSFontPrintForUI(detailtext[pri],str,new Vector3(164,120+platedis*i-count,14.6f),Color.black);
				} else {
					TestFontSprite.iOSFontHide(detailtext[pri],true);
				}

				listwintext[(int)LISTTEXT_.DATE00+i].gameObject.active = true;
				listwintext[(int)LISTTEXT_.DATE00+i].gameObject.transform.position = calcoffset(new Vector3(598,124+platedis*i-count-8,14.69f));

				listwinspr[(int)LISTOBJ_.PLATE00+i].gameObject.active = true;
				listwinspr[(int)LISTOBJ_.PLATE00+i].gameObject.transform.position = calcoffset(new Vector3(listobjX[(int)LISTOBJ_.PLATE00+i],listobjY[(int)LISTOBJ_.PLATE00+i]-count,14.8f+listobjZ[(int)LISTOBJ_.PLATE00+i]));

				if ((listcursor+i)>=0&&((listcursor+i)<mFriendMax)) {
					if (MiscParam.GetMiscParam.friendData[mFriendIndex[(listcursor+i)]].isTwitter) {
						listwinspr[(int)LISTOBJ_.TWET00+i].gameObject.active = true;
						listwinspr[(int)LISTOBJ_.TWET00+i].gameObject.transform.position = calcoffset(new Vector3(listobjX[(int)LISTOBJ_.TWET00+i],listobjY[(int)LISTOBJ_.TWET00+i]-count,14.8f+listobjZ[(int)LISTOBJ_.TWET00+i]));
					} else {
						listwinspr[(int)LISTOBJ_.TWET00+i].gameObject.active = false;
					}
				} else {
					listwinspr[(int)LISTOBJ_.TWET00+i].gameObject.active = false;
				}
			} else {
				listwintext[(int)LISTTEXT_.NUM00+i].gameObject.active = false;
				listwintext[(int)LISTTEXT_.DATE00+i].gameObject.active = false;
				
				listwinspr[(int)LISTOBJ_.PLATE00+i].gameObject.active = false;
				listwinspr[(int)LISTOBJ_.TWET00+i].gameObject.active = false;

				if ((listcursor+i)>=0) {
					TestFontSprite.iOSFontHide(detailtext[(listcursor+i)%7],true);
				}
			}
		}
		// Slots past the last record are switched off.
		for (;i<7;i++) {
			listwintext[(int)LISTTEXT_.NUM00+i].gameObject.active = false;
			if ((listcursor+i)>=0) {
				TestFontSprite.iOSFontHide(detailtext[(listcursor+i)%7],true);
			}
			listwintext[(int)LISTTEXT_.DATE00+i].gameObject.active = false;
			
			listwinspr[(int)LISTOBJ_.PLATE00+i].gameObject.active = false;
			listwinspr[(int)LISTOBJ_.TWET00+i].gameObject.active = false;
		}

		// The four cursor corners follow cursorpos when it is one of the six visible rows; the top
		// row loses the cursor while it is partly scrolled off (count above 0).
		if ((cursorpos >= listcursor)&&(cursorpos < (listcursor + 6))&&(cursorpos != (listcursor + 6)||(count >= 0))) {
			if ((cursorpos != listcursor)||(count <= 0.0f)) {
				for (i=0;i<4;i++) {
					listwinspr[(int)LISTOBJ_.CURSOR00+i].gameObject.active = true;
					listwinspr[(int)LISTOBJ_.CURSOR00+i].gameObject.transform.position = calcoffset(new Vector3(listobjX[(int)LISTOBJ_.CURSOR00+i],listobjY[(int)LISTOBJ_.CURSOR00+i] + ((cursorpos - listcursor) * platedis)-count,14.8f+listobjZ[(int)LISTOBJ_.CURSOR00+i]));
				}
				return;
			}
		}
		for (i=0;i<4;i++) {
			listwinspr[(int)LISTOBJ_.CURSOR00+i].gameObject.active = false;
		}
	}

	private	void listwindowfunc()
	{
		// With the delete popup open only its Cancel and OK buttons are handled (the else branch).
		if (!onDeletewin) {
			// Scrolling exists only with more than six records. range is the list height at 70 per
			// record, so the resting top runs from 0 to range-420.
			if (mFriendMax > 6) {
				float bf = mItemListTop;
				float range = (mFriendMax * 70.0f);
				
				// A flick up keeps scrolling by GetFlickMagY*60 per second. Past range-490 the top
				// is pulled halfway toward range-420, and at range-210 it stops hard and sets
				// mItemslideover so the spring-back below takes over.
				if (mUITouch.isFlickUp()&&!mItemslideover) {
					if (mUITouch.StartPosition.x >= 68) {
						if (mUITouch.StartPosition.x <= 898) {
							if (mItemListDrugF) {
								mItemListYofs = mUITouch.OPosition.y - mItemListDrugOfs;
								mItemListTop = mItemListTopBack - mItemListYofs;
								// A drag in progress is first turned into a final position, and an
								// overscroll there marks mItemslideover.
								if ((mItemListTop < 0) || (mItemListTop > range-(70.0f*6.0f))) {
									mItemslideover = true;
									mUITouch.ResetFlick();
								}
								mItemListDrugF = false;
								mItemListTopBack = 0;
							}
							
							mItemListYofs = 0;
							mItemListDrugOfs = 0;
							
							mItemListTop += (mUITouch.GetFlickMagY() * 60.0f * Time.deltaTime);
							if (mItemListTop > (range - (70 * 3.0f))) {
								mItemListTop = (range - (70 * 3.0f));
								mItemslideover = true;
								mScrollDir = -1;
								mUITouch.ResetFlick();
							} else if (mItemListTop > (range - ((70*6.0f) + 70.0f))) {
								mItemListTop = (range - (70*6.0f)) + ((mItemListTop - (range - (70*6.0f))) / 2.0f);
								mScrollDir = 1;
								mUITouch.ResetFlick();
							} else {
								mScrollDir = 1;
							}

							if (flicksoundenable) {
								flicksoundenable = false;
							}
							scrollbar_dest = 1.0f;
						}
					}
					// A touch landing on the list during a flick stops it and begins a new drag
					// from the current position.
					if (mUITouch.isActiveRect(calctouchoffset(new Rect(100,98+8,766,438)))) {
						mUITouch.ResetFlick();
						mItemListDrugOfs = mUITouch.OPosition.y;
						mItemListTopBack = mItemListTop;
						mItemListYofs = 0;
						scrollbar_dest = 1.0f;
					}
				} else if (mUITouch.isFlickDown()&&!mItemslideover) {
					if (mUITouch.StartPosition.x >= 68) {
						if (mUITouch.StartPosition.x <= 898) {
							if (mItemListDrugF) {
								mItemListYofs = mUITouch.OPosition.y - mItemListDrugOfs;
								mItemListTop = mItemListTopBack - mItemListYofs;
								if ((mItemListTop < 0) || (mItemListTop > range-(70.0f*6.0f))) {
									mItemslideover = true;
									mUITouch.ResetFlick();
								}
								mItemListDrugF = false;
								mItemListTopBack = 0;
							}
							
							mItemListYofs = 0;
							mItemListDrugOfs = 0;

							mItemListTop -= (mUITouch.GetFlickMagY() * 60.0f * Time.deltaTime);
							if (mItemListTop < -(70.0f*3.0f)) {
								mItemListTop = -(70.0f*3.0f);
								mScrollDir = 1;
								mItemslideover = true;
								mUITouch.ResetFlick();
							} else if (mItemListTop < 35.0f) {
								if (mItemListTop < 0) {
									mItemListTop = mItemListTop / 2.0f;
								}
								mScrollDir = -1;
								mUITouch.ResetFlick();
							} else {
								mScrollDir = -1;
							}

							if (flicksoundenable) {
								flicksoundenable = false;
							}
							scrollbar_dest = 1;
						}
					}
					if (mUITouch.isActiveRect(calctouchoffset(new Rect(100,98+8,766,438)))) {
						mUITouch.ResetFlick();
						mItemListDrugOfs = mUITouch.OPosition.y;
						mItemListTopBack = mItemListTop;
						mItemListYofs = 0;
						scrollbar_dest = 1.0f;
					}
				} else if ((mItemListTop % 70) >= 1&&!mItemslideover) {
					flicksoundenable = true;
					
					// A new touch on the list during the snap begins a drag once it moves more
					// than 16 units.
					if (!mItemListDrugF && mUITouch.isActiveRect(calctouchoffset(new Rect(100,98+8,752,420)))) {
						if (mItemListDrugOfs == 0) {
							mScrollDir = 0;
							mItemListDrugOfs = mUITouch.OPosition.y;
							mItemListTopBack = mItemListTop;
							if (mItemListTopBack < -(70*6.0f)) {
								mItemListTopBack = -(70*6.0f);
							}
							if (mItemListTopBack > range) {
								mItemListTopBack = range;
							}
							mItemListYofs = 0;
						} else {
							if (System.Math.Abs(mItemListDrugOfs - mUITouch.OPosition.y) > 16.0f) {
								mItemListDrugF = true;
								mItemListYofs = mUITouch.OPosition.y - mItemListDrugOfs ;
							}
						}
						scrollbar_dest = 1.0f;
					}
					// drugofs is the remainder before this frame's move, so comparing it with the
					// new remainder detects the crossing of the half-row point.
					float drugofs = (mItemListTop % 70);
					switch (mScrollDir) {
					case 1:
						mItemListTop+=240.0f * Time.deltaTime;
						if ((drugofs > (70.0f/2))&&((mItemListTop % 70) < (70.0f/2))) {
							mItemListTop = (int)(mItemListTop / 70) * platedis;
							mScrollDir = 0;
						}
						break;
					case -1:
						mItemListTop-=240.0f * Time.deltaTime;
						if ((drugofs < (70.0f/2))&&((mItemListTop % 70) > (70.0f/2))) {
							mItemListTop = ((int)(mItemListTop / 70) + 1) * platedis;
							mScrollDir = 0;
						}
						break;
					default:
						if (drugofs > (70.0f/2)) {
							mItemListTop+=240.0f * Time.deltaTime;
							if ((mItemListTop % 70) < (70.0f/2)) {
								mItemListTop = (int)(mItemListTop / 70) * platedis;
							}
						} else {
							mItemListTop-=240.0f * Time.deltaTime;
							if ((mItemListTop % 70) > (70.0f/2)) {
								mItemListTop = ((int)(mItemListTop / 70) + 1) * platedis;
							}
						}
						break;
					}
				} else {
					flicksoundenable = true;
					
					if (!mItemListDrugF) {
						if (mUITouch.isActiveRect(calctouchoffset(new Rect(100,98+8,752,420)))) {
							if (mItemListDrugOfs == 0) {
								mScrollDir = 0;
								mItemListDrugOfs = mUITouch.OPosition.y;
								mItemListTopBack = mItemListTop;
								if (mItemListTopBack < -(70*6.0f)) {
									mItemListTopBack = -(70*6.0f);
								}
								if (mItemListTopBack > range) {
									mItemListTopBack = range;
								}
								mItemListYofs = 0;
							} else {
								if (System.Math.Abs(mItemListDrugOfs - mUITouch.OPosition.y) > 16.0f) {
									mItemListDrugF = true;
									mItemListYofs = mUITouch.OPosition.y - mItemListDrugOfs ;
								}
							}
							scrollbar_dest = 1.0f;
						}
						if (mItemListTop < 0) {
							mItemListTop = mItemListTop + 480.0f * Time.deltaTime;
							mItemslideover = true;
							if (mItemListTop >= 0) {
								mItemListTop = 0;
								mItemslideover = false;
								mUITouch.ResetState();
							}
							mScrollDir = 0;
						} else if (mItemListTop > (range - (70*6.0f))) {
							mItemListTop = mItemListTop - 480.0f * Time.deltaTime;
							mItemslideover = true;
							if (mItemListTop <= (range - (70*6.0f))) {
								mItemListTop = (range - (70*6.0f));
								mItemslideover = false;
								mUITouch.ResetState();
							}
							mScrollDir = 0;
						} else {
							// mItemslideover clears only after the touch is released with no flick
							// pending.
							mScrollDir = 0;
							mItemListTop = (int)(mItemListTop / 70) * platedis;
							if (mItemslideover) {
								if ((mUITouch.State == UITouchControl.eTouchState.NONE)&&!mUITouch.isFlickDown()&&!mUITouch.isFlickUp()) {
									mItemslideover = false;
								}
							}
						}
					}
				}

				// While dragging, the list follows the finger with the same halving past either
				// end; leaving the 960×640 area ends the drag and marks an overscroll if the list
				// is past an end.
				if (mItemListDrugF) {
					if (!mUITouch.isInSideRect(calctouchoffset(new Rect(1,1,960,640)))) {
						mItemListYofs = mUITouch.OPosition.y - mItemListDrugOfs;
						mItemListTop = mItemListTopBack - mItemListYofs;
						if (mItemListTop < 0) {
							mItemListTop = mItemListTop / 2;
						} else if (mItemListTop > (range - (70*6.0f))) {
							mItemListTop = (range - (70*6.0f)) + ((mItemListTop - (range - (70*6.0f))) / 2);
						}
						if ((mItemListTop < 0) || (mItemListTop > range-(70*6.0f))) {
							mItemslideover = true;
							mUITouch.ResetFlick();
						}
						mItemListYofs = 0;
						mItemListDrugOfs = 0;
						mItemListDrugF = false;
						mItemListTopBack = 0;
						mUITouch.ResetState();
					} else {
						mItemListYofs = mUITouch.OPosition.y - mItemListDrugOfs;
						mItemListTop = mItemListTopBack - mItemListYofs;
						if (mItemListTop < 0) {
							mItemListTop = mItemListTop / 2;
						} else if (mItemListTop > (range - (70*6.0f))) {
							mItemListTop = (range - (70*6.0f)) + ((mItemListTop - (range - (70*6.0f))) / 2);
						}
					}
				} else if (mUITouch.isActiveRect(calctouchoffset(new Rect(100,98+8,752,420)))) {
					if (mItemListDrugOfs == 0) {
						mItemListDrugOfs = mUITouch.OPosition.y;
						mItemListTopBack = mItemListTop;
						mItemListYofs = 0;
					} else {
						// Outside the earlier branches a smaller move of 8 units already starts a
						// drag.
						if (System.Math.Abs(mItemListDrugOfs - mUITouch.OPosition.y) > 8.0f) {
							mItemListDrugF = true;
							mItemListYofs = mUITouch.OPosition.y - mItemListDrugOfs;
						}
					}
					scrollbar_dest = 1.0f;
				} else {
					mItemListDrugOfs = 0;
					mItemListYofs = 0;
				}

				// Rows are redrawn only when the position moved, and their texts only when the top
				// entry index changed.
				if (bf != mItemListTop) {
					listitemupdate();
					if (((int)(bf / platedis)) != ((int)(mItemListTop / platedis))) {
						listtextupdate();
					}
				}
			}

			// The list counts as settled within 1 unit of a row boundary; buttons and rows ignore
			// taps while it moves.
			listmoving = false;

			if (mItemListDrugF) {
				listmoving = true;
			} else if (((mItemListTop%70)<=1)||((mItemListTop%70)>=69)) {
				listmoving = false;
			} else {
				listmoving = true;
			}
	
			int	pri;
			
			if (!listmoving) {
				Rect touchrect;
				
				// Close button: restores the detail view objects and turns the scroll bar off.
				touchrect = calctouchoffset(new Rect(listobjX[(int)LISTOBJ_.CLOSEBTN],listobjY[(int)LISTOBJ_.CLOSEBTN],92,52));
				if (mUITouch.isClickRect(touchrect)) {	// wincls
					if (!mUITouch.isActiveRect(touchrect)) {
						SoundManager.PlaySE(SoundManager.eSELabel.SE_UI_windowclose);
						mIsListWinOpen = false;
						mHideAnimCount = 1.0f;
						mOnAnimation = true;
						
						listwinspr[(int)LISTOBJ_.CLOSEBTN].PlayAnim(listobjA[(int)LISTOBJ_.CLOSEBTN]);
						
						for (int i=0;i<(int)LISTOBJ_.MAX;i++) {
							listwinspr[i].gameObject.active = false;
						}
						for (int i=0;i<(int)LISTTEXT_.MAX;i++) {
							listwintext[i].gameObject.active = false;
						}

						for (int i = 0; i < 9; i++) {
							rank_text[i].gameObject.active = true;
						}
						for (int i = 0; i < 3; i++) {
							if (chara_spr[i]) chara_spr[i].gameObject.active = true;
						}
						for (int i = 0; i < 6; i++) {
							rank_spr[i].gameObject.active = true;
						}
						detail_win_spr[0].gameObject.active = true;
						detail_win_spr[1].gameObject.active = true;
		
						mUITouch.ResetState();
						
						scrbar_spr.gameObject.active = false;
						scrtop_spr.gameObject.active = false;
						scrbtm_spr.gameObject.active = false;
						
					} else {
						listwinspr[(int)LISTOBJ_.CLOSEBTN].PlayAnim(listobjA[(int)LISTOBJ_.CLOSEBTN]+1);
					}
				} else {
					listwinspr[(int)LISTOBJ_.CLOSEBTN].PlayAnim(listobjA[(int)LISTOBJ_.CLOSEBTN]);
				}
				touchrect = calctouchoffset(new Rect(listobjX[(int)LISTOBJ_.DELETEBTN],listobjY[(int)LISTOBJ_.DELETEBTN],128,56));
				// Delete button: opens the confirmation for the cursor row.
				if (mUITouch.isClickRect(touchrect)) {	// delete
					if (!mUITouch.isActiveRect(touchrect)) {
						SoundManager.PlaySE(SoundManager.eSELabel.Menu_Msystem_execute);
						mUITouch.ResetState();

						// Moves the dimming plate between the list and the popup so only the popup
						// stays bright.
						hide_spr.SetOffset(new Vector3(0.0f, 0.0f, -0.44f));
						onDeletewin = true;

						listwinspr[(int)LISTOBJ_.DELWIN].gameObject.active = true;
						listwinspr[(int)LISTOBJ_.CANCELBTN].gameObject.active = true;
						listwinspr[(int)LISTOBJ_.OKBTN].gameObject.active = true;
						listwintext[(int)LISTTEXT_.DELTITLE].gameObject.active = true;
						listwintext[(int)LISTTEXT_.DELTITLE].Text = "[#FCFFFF]" + MENU_SYSTEM_.GetMessage(294);
						listwintext[(int)LISTTEXT_.DELTITLE].gameObject.transform.position = calcoffset(new Vector3(188,196,14.1f));
						listwinspr[(int)LISTOBJ_.DELETEBTN].PlayAnim(listobjA[(int)LISTOBJ_.DELETEBTN]);

						// The confirmation text, message 295, names the cursor row's record.
						MiscParam.ExchangeData data = MiscParam.GetMiscParam.friendData[mFriendIndex[cursorpos]];
						string str;
						if (data.isTwitter) {
							str = MiscParam.GetMiscParam.friendData[mFriendIndex[cursorpos]].twittername;
						} else {
							str = MiscParam.GetMiscParam.friendData[mFriendIndex[cursorpos]].name;
						}
						// Names longer than BattleResult._SubstringString keeps for 19 get "..."
						// after the shortened form.
						string str2 = BattleResult._SubstringString(str, 19);
						if (str2!=null && str2!=string.Empty && str2!=str) {
							str = str2 + "...";
						}

						string	wstr = UITextControl.Sprintf(MENU_SYSTEM_.GetMessage(295),str);

						TestFontSprite.iOSFontSetAreaUI(detailtext[7],538,95,isiPad);
						TestFontSprite.iOSFontSetAutoLF(detailtext[7],true);
						TestFontSprite.iOSFontPrintForUI(detailtext[7],wstr,new Vector3(214,280,floating_distance),Color.black);

						scrbar_spr.gameObject.active = false;
						scrtop_spr.gameObject.active = false;
						scrbtm_spr.gameObject.active = false;
					} else {
						listwinspr[(int)LISTOBJ_.DELETEBTN].PlayAnim(listobjA[(int)LISTOBJ_.DELETEBTN]+1);
					}
				} else {
					listwinspr[(int)LISTOBJ_.DELETEBTN].PlayAnim(listobjA[(int)LISTOBJ_.DELETEBTN]);
				}
				// Only the six visible rows are tested. The first tap on a row moves the cursor
				// there; tapping the row already under the cursor opens that record in the detail
				// view and closes the list.
				for (pri=0;(pri<6)&&((pri+listcursor)<mFriendMax);pri++) {
					touchrect = calctouchoffset(new Rect(listobjX[(int)LISTOBJ_.PLATE00+pri],listobjY[(int)LISTOBJ_.PLATE00+pri],752,60));
					if (mUITouch.isClickRect(touchrect)) {
						if (!mUITouch.isActiveRect(touchrect)) {
							// Neighbours wrap: the last of 5 records gets next mFriendIndex[0],
							// the first gets previous mFriendIndex[4].
							if (cursorpos == listcursor + pri) {
								for (int i = 0; i < 9; i++) {
									rank_text[i].gameObject.active = true;
								}
								for (int i = 0; i < 3; i++) {
									if (chara_spr[i]) chara_spr[i].gameObject.active = true;
								}
								for (int i = 0; i < 6; i++) {
									rank_spr[i].gameObject.active = true;
								}
								detail_win_spr[0].gameObject.active = true;
								detail_win_spr[1].gameObject.active = true;
								
								mFriendPage = cursorpos+1;
								mFriendNo = mFriendIndex[cursorpos];
								if (mFriendPage < mFriendMax) {
									mFriendNext = mFriendIndex[cursorpos+1];
								} else {
									mFriendNext = mFriendIndex[0];
								}
								if (mFriendPage > 1) {
									mFriendBefore = mFriendIndex[cursorpos-1];
								} else {
									mFriendBefore = mFriendIndex[mFriendMax-1];
								}
								reportupdate();
								SoundManager.PlaySE (SoundManager.eSELabel.Menu_Msystem_execute);
								mIsListWinOpen = false;
								mHideAnimCount = 1.0f;
								mOnAnimation = true;

								for (int i=0;i<(int)LISTOBJ_.MAX;i++) {
									listwinspr[i].gameObject.active = false;
								}
								for (int i=0;i<(int)LISTTEXT_.MAX;i++) {
									listwintext[i].gameObject.active = false;
								}

								scrbar_spr.gameObject.active = false;
								scrtop_spr.gameObject.active = false;
								scrbtm_spr.gameObject.active = false;
							} else {
								SoundManager.PlaySE (SoundManager.eSELabel.Menu_Msystem_cursor);
								cursorpos = listcursor + pri;
								listitemupdate();
							}
							mUITouch.ResetState();
						}
					}
				}
			}

			// Cursor corners pulse every frame, whether or not the cursor is visible.
			cursoranim();
			
			// The bar fades in while the list is touched or still moving and fades out once
			// neither holds.
			if ((mUITouch.isActiveRect(calctouchoffset(new Rect(100,98+8,752,420))) == false) && (mItemListTop == itemlistbackpos)) {
				scrollbar_dest = 0;
			} else {
				if (mUITouch.isActiveRect(calctouchoffset(new Rect(100,98+8,752,420)))) {
					scrollbar_dest = 1.0f;
				}
				itemlistbackpos = mItemListTop;
			}
			
			// scrrange is the scrollable height with five rows of slack. The thumb top maps ofs
			// onto a 400-unit track from y 100, and the bar scale is its length in tens of units.
			// With 10 records scrrange is 350, the scale 420/700*39 = 23.4, and at ofs 280 the top
			// is 280/700*400+100 = 260.
			float scrrange = ((mFriendMax - (7-2)) * 70.0f);
			float ofs = mItemListTop;
			if (ofs < 0) {
				ofs = 0;
			} else if (ofs > (scrrange-(70.0f))) {
				ofs = scrrange - (70.0f);
			}
			
			// With six or fewer records the thumb fills the track.
			if (scrrange <= (70.0f)) {
				scrtop_spr.gameObject.transform.position = calcoffset (new Vector3 (856, 100, 13.95f));
				scrbar_spr.gameObject.transform.position = calcoffset (new Vector3 (856, 100 + 10 - 0.5f, 13.95f));
				scrbtm_spr.gameObject.transform.position = calcoffset (new Vector3 (856, 100 + 10 + 400 - 0.5f, 13.95f));
				scrbar_spr.gameObject.transform.localScale = new Vector3 (1, 40, 1);
			} else {
				float ofsy = (int)(ofs / (scrrange + 350.0f) * 400.0f + 100.0f) + 0.5f;
				float scalebar = 420.0f / (scrrange + 350.0f) * 390.0f / 10.0f;
				float ofsbtm = ofsy + scalebar*10 + 10 - 1;
				
				// Long lists would give a bar under 16 units; it is held at 1.6 and the track
				// shortened to 384 so the thumb still fits.
				if (scalebar < 1.6f) {
					scrrange = ((mFriendMax - (7-2)) * 70.0f) - 70.0f;
					ofsy = (int)(ofs / (scrrange + 350.0f) * 384.0f + 100.0f) + 0.5f;
					scalebar = 1.6f;
					ofsbtm = ofsy + scalebar*10 + 10 - 1;
				}
				
				scrtop_spr.gameObject.transform.position = calcoffset (new Vector3 (856, ofsy, 13.95f));
				scrbar_spr.gameObject.transform.position = calcoffset (new Vector3 (856, ofsy + 10 - 0.5f, 13.95f));
				scrbtm_spr.gameObject.transform.position = calcoffset (new Vector3 (856, ofsbtm, 13.95f));
				
				scrbar_spr.gameObject.transform.localScale = new Vector3 (1, scalebar, 1);
			}
			if (scrollbar_alpha == 0) {
				scrtop_spr.Hide(true);
				scrbar_spr.Hide(true);
				scrbtm_spr.Hide(true);
			} else {
				scrtop_spr.Hide(false);
				scrbar_spr.Hide(false);
				scrbtm_spr.Hide(false);
			}
			// Eases the alpha toward scrollbar_dest at 1/scrollbar_time per second and stops
			// exactly on it.
			if(scrollbar_alpha != scrollbar_dest)
			{
				if(scrollbar_alpha > scrollbar_dest) {
					scrollbar_alpha -= Time.deltaTime / scrollbar_time;
					if(scrollbar_alpha <= scrollbar_dest) {
						scrollbar_alpha = scrollbar_dest;
					}
				} else {
					scrollbar_alpha += Time.deltaTime / scrollbar_time;
					if(scrollbar_alpha >= scrollbar_dest) {
						scrollbar_alpha = scrollbar_dest;
					}
				}
			}
			scrtop_spr.SetColor(new Color(1,1,1,scrollbar_alpha));
			scrbar_spr.SetColor(new Color(1,1,1,scrollbar_alpha));
			scrbtm_spr.SetColor(new Color(1,1,1,scrollbar_alpha));
			
		} else {
			// Cancel closes the popup, puts the dimming plate back and returns to the list.
			Rect touchrect = calctouchoffset(new Rect(listobjX[(int)LISTOBJ_.CANCELBTN],listobjY[(int)LISTOBJ_.CANCELBTN],260,68));
			if (mUITouch.isClickRect(touchrect)) {
				if (!mUITouch.isActiveRect(touchrect)) {
					SoundManager.PlaySE(SoundManager.eSELabel.SE_UI_windowclose);
					mUITouch.ResetState();
					hide_spr.SetOffset(Vector3.zero);
					listwinspr[(int)LISTOBJ_.CANCELBTN].PlayAnim(listobjA[(int)LISTOBJ_.CANCELBTN]);
					listwinspr[(int)LISTOBJ_.DELWIN].gameObject.active = false;
					listwinspr[(int)LISTOBJ_.CANCELBTN].gameObject.active = false;
					listwinspr[(int)LISTOBJ_.OKBTN].gameObject.active = false;
					listwintext[(int)LISTTEXT_.DELTITLE].gameObject.active = false;

					TestFontSprite.iOSFontHide(detailtext[7],true);
					onDeletewin = false;

					scrbar_spr.gameObject.active = true;
					scrbtm_spr.gameObject.active = true;
					scrtop_spr.gameObject.active = true;
				} else {
					listwinspr[(int)LISTOBJ_.CANCELBTN].PlayAnim(listobjA[(int)LISTOBJ_.CANCELBTN]+1);
				}
			} else {
				listwinspr[(int)LISTOBJ_.CANCELBTN].PlayAnim(listobjA[(int)LISTOBJ_.CANCELBTN]);
			}
			// OK deletes the cursor row's record and closes the list window.
			touchrect = calctouchoffset(new Rect(listobjX[(int)LISTOBJ_.OKBTN],listobjY[(int)LISTOBJ_.OKBTN],260,68));
			if (mUITouch.isClickRect(touchrect)) {
				if (!mUITouch.isActiveRect(touchrect)) {
					SoundManager.PlaySE(SoundManager.eSELabel.Menu_Msystem_execute);
					mUITouch.ResetState();
					hide_spr.SetOffset(Vector3.zero);
					listwinspr[(int)LISTOBJ_.OKBTN].PlayAnim(listobjA[(int)LISTOBJ_.OKBTN]);
					listwinspr[(int)LISTOBJ_.DELWIN].gameObject.active = false;
					listwinspr[(int)LISTOBJ_.CANCELBTN].gameObject.active = false;
					listwinspr[(int)LISTOBJ_.OKBTN].gameObject.active = false;
					listwintext[(int)LISTTEXT_.DELTITLE].gameObject.active = false;

					TestFontSprite.iOSFontHide(detailtext[7],true);
					onDeletewin = false;

					// makefriendlist rebuilds the order after the deletion and resets to page 1.
					MiscParam.GetMiscParam.friendData[mFriendIndex[cursorpos]].Delete();
					makefriendlist();

					if (mFriendMax>0) {

						// Clamps the cursor if the last row was deleted, then steps forward with
						// the pagemove_next logic until the page equals cursorpos+1, so the detail
						// view shows the record that now occupies that row. Deleting row 4 of 6
						// leaves cursorpos 3 and takes three steps from page 1 to page 4.
						if (cursorpos>=mFriendMax) {
							cursorpos = mFriendMax-1;
						}
						while (cursorpos > (mFriendPage-1)) {
							mFriendBefore = mFriendNo;
							if (mFriendPage == mFriendMax) {
								mFriendPage = 1;
								mFriendNo = mFriendIndex[0];
							} else {
								mFriendPage++;
								mFriendNo = mFriendIndex[mFriendPage-1];
							}
							if (mFriendPage == mFriendMax) {
								mFriendNext = mFriendIndex[0];
							} else {
								mFriendNext = mFriendIndex[mFriendPage];
							}
						}
						reportupdate();
					}

					// Closes the list and starts the dim fade-out.
					mIsListWinOpen = false;
					mHideAnimCount = 1.0f;
					mOnAnimation = true;

					for (int i=0;i<(int)LISTOBJ_.MAX;i++) {
						listwinspr[i].gameObject.active = false;
					}
					for (int i=0;i<(int)LISTTEXT_.MAX;i++) {
						listwintext[i].gameObject.active = false;
					}

					for (int i = 0; i < 9; i++) {
						rank_text[i].gameObject.active = true;
					}
					for (int i = 0; i < 3; i++) {
						if (chara_spr[i]) chara_spr[i].gameObject.active = true;
					}
					for (int i = 0; i < 6; i++) {
						rank_spr[i].gameObject.active = true;
					}
					detail_win_spr[0].gameObject.active = true;
					detail_win_spr[1].gameObject.active = true;
					
					// Runs reportupdate again after the detail objects are reactivated; with no
					// records left it hides them.
					reportupdate();
				} else {
					listwinspr[(int)LISTOBJ_.OKBTN].PlayAnim(listobjA[(int)LISTOBJ_.OKBTN]+1);
				}
			} else {
				listwinspr[(int)LISTOBJ_.OKBTN].PlayAnim(listobjA[(int)LISTOBJ_.OKBTN]);
			}
		}
	}

	private void cursoranim()
	{
		// Triangle wave: ofs rises from 0 to 8 over 0.2 s and falls back over the next 0.2 s, and
		// each corner moves diagonally outward by ofs.
		float ofs;
		if (cursoranimcount >= 0.2f) {
			float temp = 0.2f - (cursoranimcount - 0.2f);
			ofs = 8 * (temp / 0.2f);
		} else {
			ofs = 8 * (cursoranimcount / 0.2f);
		}

		listwinspr[(int)LISTOBJ_.CURSOR00].SetOffset(new Vector3(-ofs, ofs,0));
		listwinspr[(int)LISTOBJ_.CURSOR01].SetOffset(new Vector3( ofs, ofs,0));
		listwinspr[(int)LISTOBJ_.CURSOR02].SetOffset(new Vector3(-ofs,-ofs,0));
		listwinspr[(int)LISTOBJ_.CURSOR03].SetOffset(new Vector3( ofs,-ofs,0));
		
		// The count wraps at 0.4 s, one full pulse.
		cursoranimcount += Time.deltaTime;
		if (cursoranimcount > 0.4f) cursoranimcount -= 0.4f;
	}

	private void HelpWindowSet()
	{
		// Opens the help modal and starts the dim fade.
		mIsHelpWinOpen=true;
		mHideAnimCount = 1.0f;
		mOnAnimation = true;

		for (int i = 0; i < 10; i++) {
			helpwin_spr[i].gameObject.active = true;
			helpwin_spr[i].gameObject.transform.position = calcoffset(new Vector3(hwinx[i],hwiny[i],13.98f+hwind[i]));
			// Slot 9 is the top button; non-Japanese plays 17, HelpTopLckE.
			if (i==9&&!isJP) {
				helpwin_spr[i].PlayAnim(17);
			} else {
				helpwin_spr[i].PlayAnim(hwina[i]);
			}
			helpwin_spr[i].Hide(false);
			// The middle frame is a thin sprite stretched 152 times in y.
			if (i==(int)HELPOBJ_.FRAMEMID) {
				helpwin_spr[i].gameObject.transform.localScale = new Vector3(1.0f,152.0f,1);
			}
		}

		helpwintext[(int)HELPTEXT_.TITLE].gameObject.active = true;
		helpwintext[(int)HELPTEXT_.TITLE].Text = "[#000000]" + MENU_HELPMESS_.GetMessage(87);
		helpwintext[(int)HELPTEXT_.TITLE].gameObject.transform.position = calcoffset(new Vector3(23+105,22+langtextofsy,13.97f));
		helpwintext[(int)HELPTEXT_.TITLE].Hide(false);

		helpwintext[(int)HELPTEXT_.COMMNENT].gameObject.active = true;
		helpwintext[(int)HELPTEXT_.COMMNENT].Text = "[#000000]" + MENU_HELPMESS_.GetMessage(90);
		helpwintext[(int)HELPTEXT_.COMMNENT].gameObject.transform.position = calcoffset(new Vector3(30+124,74+langtextofsy,13.97f));
		helpwintext[(int)HELPTEXT_.COMMNENT].Hide(false);

		// English comments wrap at the window width converted to world units.
		if (!isJP) {
			helpwintext[(int)HELPTEXT_.COMMNENT].maxWidth = 692 * mBaseScaleW;
		}

		for (int i = 0; i < jumppage.Length; i++) {
			helpwintext[(int)HELPTEXT_.BTN2TITLE+i].gameObject.active = true;
			helpwintext[(int)HELPTEXT_.BTN2TITLE+i].SetAnchor(SpriteText.Anchor_Pos.Upper_Center);
			helpwintext[(int)HELPTEXT_.BTN2TITLE+i].SetAlignment(SpriteText.Alignment_Type.Center);
			// Jump button titles use only the first line of the target page's title message.
			string strtemp = MENU_HELPMESS_.GetMessage(87+jumppage[i]);
			if (strtemp.Replace("\n",string.Empty).Length != strtemp.Length) {
				strtemp = strtemp.Split(new char[1]{'\n'})[0];
			}
			helpwintext[(int)HELPTEXT_.BTN2TITLE+i].Text = "[#1C1C1C]" + strtemp;
			helpwintext[(int)HELPTEXT_.BTN2TITLE+i].gameObject.transform.position = calcoffset(new Vector3(hwinx[4+i]+183,hwiny[4+i]+33-8+langtextofsy,13.94f));
			helpwintext[(int)HELPTEXT_.BTN2TITLE+i].Hide(false);
		}

		// Fills in the current page's title, comment and button states.
		HelpWindowUpdate();
	}

	private void HelpWindowUpdate()
	{
		// Title and comment are messages 87 and 90 plus the page number. A comment starting with
		// '[' carries its own colour tag and is used as is; the rest get the dark colour.
		helpwintext[(int)HELPTEXT_.TITLE].Text = "[#000000]" + MENU_HELPMESS_.GetMessage(87+helpPage).Replace("\n",string.Empty);
		string strtemp = MENU_HELPMESS_.GetMessage(90+helpPage);
		if (strtemp.ToCharArray()[0] == '[') {
			helpwintext[(int)HELPTEXT_.COMMNENT].Text = strtemp;
		} else {
			helpwintext[(int)HELPTEXT_.COMMNENT].Text = "[#1C1C1C]" + strtemp;
		}

		// Jump buttons and the framed box appear only on page 0.
		if (helpPage == 0) {
			for (int i = 0; i < jumppage.Length; i++) {
				helpwin_spr[i+(int)HELPOBJ_.PAGEBTN2].gameObject.active = true;
				helpwintext[(int)HELPTEXT_.BTN2TITLE+i].gameObject.active = true;
			}
			helpwin_spr[(int)HELPOBJ_.FRAMETOP].gameObject.active = true;
			helpwin_spr[(int)HELPOBJ_.FRAMEMID].gameObject.active = true;
			helpwin_spr[(int)HELPOBJ_.FRAMEBTM].gameObject.active = true;
		} else {
			for (int i = 0; i < jumppage.Length; i++) {
				helpwin_spr[i+(int)HELPOBJ_.PAGEBTN2].gameObject.active = false;
				helpwintext[(int)HELPTEXT_.BTN2TITLE+i].gameObject.active = false;
			}
			helpwin_spr[(int)HELPOBJ_.FRAMETOP].gameObject.active = false;
			helpwin_spr[(int)HELPOBJ_.FRAMEMID].gameObject.active = false;
			helpwin_spr[(int)HELPOBJ_.FRAMEBTM].gameObject.active = false;
		}

		// Locks the arrow that cannot move further: 1 is HelpLeftLck, 4 HelpRightLck.
		if (helpPage == 0) {
			helpwin_spr[(int)HELPOBJ_.LEFTBTN].PlayAnim(1);
		}
		if (helpPage == (HELP_PAGE_MAX-1)) {
			helpwin_spr[(int)HELPOBJ_.RIGHTBTN].PlayAnim(4);
		}
	}

	private void HelpWindowClose()
	{
		// Hides all help parts and starts the dim fade-out; helpPage is kept.
		mIsHelpWinOpen = false;
		mHideAnimCount = 1.0f;
		mOnAnimation = true;
		for (int i = 0; i < 10; i++) {
			helpwin_spr[i].gameObject.active = false;
		}
		for (int i = 0; i < (int)HELPTEXT_.MAX; i++) {
			helpwintext[i].gameObject.active = false;
		}
	}

	private void helpwindowfunc()
	{
		// Close button: 12 and 13 are HelpCloseOff and HelpCloseOn.
		Rect	touchrect = calctouchoffset(new Rect(hwinx[(int)HELPOBJ_.CLOSEBTN],hwiny[(int)HELPOBJ_.CLOSEBTN],92,52));

		if (mUITouch.isClickRect(touchrect)) {
			if (!mUITouch.isActiveRect(touchrect)) {
				SoundManager.PlaySE(SoundManager.eSELabel.SE_UI_windowclose);
				HelpWindowClose();
				mUITouch.ResetState();
			} else {
				helpwin_spr[(int)HELPOBJ_.CLOSEBTN].PlayAnim(10+2+1);
			}
		} else {
			helpwin_spr[(int)HELPOBJ_.CLOSEBTN].PlayAnim(10+2);
		}
		
		// The left and top buttons respond only from page 1 on; both can bring the view back to
		// page 0.
		if (helpPage>0) {
			touchrect = calctouchoffset(new Rect(hwinx[(int)HELPOBJ_.LEFTBTN],hwiny[(int)HELPOBJ_.LEFTBTN],132,48));
			if (mUITouch.isClickRect(touchrect)) {
				if (!mUITouch.isActiveRect(touchrect)) {
					SoundManager.PlaySE(SoundManager.eSELabel.SE_UI_pagechange);
					helpPage--;
					HelpWindowUpdate();
					if (helpPage == 0) {
						helpwin_spr[(int)HELPOBJ_.LEFTBTN].PlayAnim(1);
						helpwin_spr[(int)HELPOBJ_.TOPBTN].PlayAnim(isJP ? 7 : 17);
					} else {
						helpwin_spr[(int)HELPOBJ_.LEFTBTN].PlayAnim(2);
					}	
					mUITouch.ResetState();
				} else {
					helpwin_spr[(int)HELPOBJ_.LEFTBTN].PlayAnim(2+1);
				}
			} else {
				helpwin_spr[(int)HELPOBJ_.LEFTBTN].PlayAnim(2);
			}
				
			// Top button: 7, 8 and 9 are HelpTopLck, Off and On, and 17 to 19 their E variants.
			touchrect = calctouchoffset(new Rect(hwinx[(int)HELPOBJ_.TOPBTN],hwiny[(int)HELPOBJ_.TOPBTN],140,52));
			if (mUITouch.isClickRect(touchrect)) {
				if (!mUITouch.isActiveRect(touchrect)) {
					SoundManager.PlaySE(SoundManager.eSELabel.Menu_Msystem_execute);
					helpPage = 0;
					HelpWindowUpdate();
					helpwin_spr[(int)HELPOBJ_.LEFTBTN].PlayAnim(1);
					helpwin_spr[(int)HELPOBJ_.TOPBTN].PlayAnim(isJP ? 7 : 17);
					mUITouch.ResetState();
				} else {
					helpwin_spr[(int)HELPOBJ_.TOPBTN].PlayAnim(isJP ? 9 : 19);
				}
			} else {
				if (helpPage == 0) {
					helpwin_spr[(int)HELPOBJ_.TOPBTN].PlayAnim(isJP ? 7 : 17);
				} else {
					helpwin_spr[(int)HELPOBJ_.TOPBTN].PlayAnim(isJP ? 8 : 18);
				}
			}
		}
		
		// The right arrow responds until the last page, HELP_PAGE_MAX-1 = 2.
		if (helpPage<(HELP_PAGE_MAX-1)) {
			touchrect = calctouchoffset(new Rect(hwinx[(int)HELPOBJ_.RIGHTBTN],hwiny[(int)HELPOBJ_.RIGHTBTN],132,48));
			if (mUITouch.isClickRect(touchrect)) {
				if (!mUITouch.isActiveRect(touchrect)) {
					SoundManager.PlaySE(SoundManager.eSELabel.SE_UI_pagechange);
					helpPage++;
					HelpWindowUpdate();
					if (helpPage == (HELP_PAGE_MAX-1)) {
						helpwin_spr[(int)HELPOBJ_.RIGHTBTN].PlayAnim(4);
					} else {
						helpwin_spr[(int)HELPOBJ_.RIGHTBTN].PlayAnim(4+1);
					}	
					mUITouch.ResetState();
				} else {
					helpwin_spr[(int)HELPOBJ_.RIGHTBTN].PlayAnim(4+2);
				}
			} else {
				helpwin_spr[(int)HELPOBJ_.RIGHTBTN].PlayAnim(4+1);
			}
		}

		// Jump buttons on page 0 open pages 1 and 2 from jumppage; 10 and 11 are HelpPlateOff and
		// HelpPlateOn.
		if (helpPage == 0) {
			for (int i = 0; i < jumppage.Length; i++) {
				touchrect = calctouchoffset(new Rect(hwinx[4+i],hwiny[4+i],366,92));
				if (mUITouch.isClickRect(touchrect)) {
					if (!mUITouch.isActiveRect(touchrect)) {
						SoundManager.PlaySE(SoundManager.eSELabel.Menu_Msystem_execute);
						helpPage = (ushort)jumppage[i];
						helpwin_spr[4+i].PlayAnim(7+3);
						HelpWindowUpdate();
						mUITouch.ResetState();
					} else {
						helpwin_spr[4+i].PlayAnim(7+3+1);
						// While held, the title shifts 2 units right and down to follow the
						// pressed plate.
						helpwintext[(int)HELPTEXT_.BTN2TITLE+i].gameObject.transform.position = calcoffset(new Vector3(hwinx[4+i]+183+2,hwiny[4+i]+33-8+2+langtextofsy,13.94f));
					}
				} else {
					helpwin_spr[4+i].PlayAnim(7+3);
					helpwintext[(int)HELPTEXT_.BTN2TITLE+i].gameObject.transform.position = calcoffset(new Vector3(hwinx[4+i]+183,hwiny[4+i]+33-8+langtextofsy,13.94f));
				}
			}
		}
	}
}
