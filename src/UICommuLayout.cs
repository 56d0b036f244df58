/*
 * Runs the friend-exchange screen. Start builds the player's profile card from PlayerParam and
 * MiscParam: rank rows, the chosen character and the badge deck. After that, Update drives
 * everything through a flag-gated dispatcher. It routes input by isMainScreen, mIsHelpWinOpen and
 * winKind to one of these: the main buttons, the help pages, the profile edit window, message
 * windows, the native account-fetch windows, or the peer exchange state machine in
 * messagewinfunc2. A finished exchange goes through receivedataupdate, which stores the peer in
 * one of 99 friend slots, grants rewards and sets mExitFlg. Window switches start a short dim fade
 * in hidedraw that blocks input until it ends, and leaving starts a camera fade whose callback
 * loads the next scene.
 */
using UnityEngine;
using System;
using Process;
using System.Runtime.InteropServices;
using Bgm;

/// <summary>
/// Awake creates the native text objects before Start builds the sprites. Update dereferences
/// sprites created in Start, so it relies on Start having run.
/// </summary>
public class UICommuLayout : MonoBehaviour
{
    /// <summary>
    /// Extra y offset for text in non-Japanese layouts. Start copies it into langtextofsy, which
    /// every text placement adds to its y.
    /// </summary>
    const float enofsy = 2f;
    const float jpofsy = 0f;

    /// <summary>
    /// Character position on the main screen, in 960x640 layout coordinates that calcoffset
    /// converts to world space.
    /// </summary>
    const int charaposx = 828;                        //キャラの位置
    const int charaposy = 536;
	/// <summary>
	/// Character position inside the edit window, used when the arrow buttons swap the character.
	/// </summary>
	const int charawinposx = 728;                    //キャラの位置
    const int charawinposy = 420;

    /// <summary>
    /// A held arrow steps once immediately and waits this long before its first repeat. Later
    /// repeats add RepeatCount, so a hold steps at 0 s, at 0.5 s, then about every 0.08 s.
    /// </summary>
    const float FirstRepeatCount = 0.5f;            // キーを押し続けた時のカーソル移動のウェイト
    const float RepeatCount = 0.08f;                                // キーを押し続けた時のカーソル移動のウェイト

    /// <summary>
    /// Z depths for layering. The main screen uses 15 to 20 and the dimming sheet sits at
    /// floating_distance - 0.01. Pop-up windows use values just below floating_distance, and the
    /// account-fetch window uses the lower window2_distance with its texts at 9.8.
    /// </summary>
    const float base_distance = 20;                        //zの奥行き
    const float maskeditem_distance = 19;
    const float frame_distance = 18;
    const float item_distance = 17;
    const float mainframe_distance = 16;
    const float onframe_distance = 15;
    const float floating_distance = 14;
    const float window2_distance = 10;

    const int WINDOWSPRNUM = 8;        //使わん
    const int WINDOWTEXTNUM = 2;    //使わん

    const int HELP_PAGE_MAX = 4;    //使わん

	/// <summary>
	/// Animation indices in the UI_Mingle sprite atlas, cast to int for PlayAnim, so the order must
	/// match the atlas. Names ending in E are the non-Japanese variants chosen when isJP is false.
	/// </summary>
	enum ANIM_ {
		ChgOff = 0,		ChgOn,
		InputOff,		InputOn,
		LeftOff,		LeftOn,
		RightOff,		RightOn,
		TwiOff,			TwiOn,
		Win01,			Win04,
		ComRankA,		ComRankB,		ComRankC,		ComRankD,		ComRankE,		ComRankS,
		CmtOff,			CmtOn,
		DeckOff,		DeckOn,
		icoTwit,
		ComBackOff,     ComBackOn,
        ComHelpOff,     ComHelpOn,
        Star,

        WinCancelOff,    WinCancelOn,
        WinCloseOff,    WinCloseOn,
        WinOkOff,    WinOkOn,
        EditOff, EditOn,
        MinOkOff,   MinOkOn,
        FriendInfo,
		ChgOffE,		ChgOnE,
        EditOffE,       EditOnE,
        FriendInfoE,
		InputOffE,		InputOnE,
		MinOkOffE,		MinOkOnE,
		TwiOffE,		TwiOnE,
		Win01E,			WinCancelOffE,	WinCancelOnE,
		CmtOffE,		CmtOnE,
		DeckOffE,		DeckOnE,
		ComHelpOffE,    ComHelpOnE,
		WinOkOffE,    	WinOkOnE,
		ComRankAE,		ComRankBE,		ComRankCE,		ComRankDE,		ComRankEE,		ComRankSE,
	}
    /// <summary>
    /// Animation indices in the UI_MingleHelp atlas, in atlas order. HelpTopLckE through HelpTopOnE
    /// are the non-Japanese looks of the top-page button.
    /// </summary>
    enum ANIMHLP_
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
    /// Edit-window buttons. Each value indexes CBtnX/Y/W/H, the CBtnOff/On tables and
    /// windowbtn_spr, and MAX equals their eight entries.
    /// </summary>
    enum CBTN
    {
        CLOSE,
        TWEETIN,
        NAMEIN,
        COMMENTIN,
        CSELL,
        CSELR,
        CANCEL,
        OK,

        MAX,
    }
    /// <summary>
    /// Help-window parts. Each value indexes helpwin_spr and the hwinx, hwiny, hwina and hwind
    /// tables, and MAX (11) is their length.
    /// </summary>
    private enum HELPOBJ_
    {
        WINDOW,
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
    /// Help-window text slots indexing helpwintext. MAX (7) matches its length, and BTN2TITLE
    /// through BTN4TITLE are the three page-plate titles.
    /// </summary>
    private enum HELPTEXT_
    {
        TITLE,
        PAGE,
        COMMNENT,
        BTN2TITLE,
        BTN3TITLE,
        BTN4TITLE,
        BTN5TITLE,
        MAX
    }

	/// <summary>
	/// Animation indices in the badge-parts atlas. DeckAB–DeckDB (0–3) and CoverA–CoverD (4–7) line
	/// up with Start's animb and animn tables, and BarS is the 8 played by the BP bar.
	/// Count1–Count6 (10–15) and Count1E–Count6E (19–24) are the values in idlabel and idlabel2.
	/// </summary>
	public enum BadgeParts_ {
		DeckAB = 0,	DeckBB,	DeckCB,	DeckDB,
		CoverA,	CoverB,	CoverC,	CoverD,
		BarS,	BaseBarS,
		Count1,	Count2,	Count3,	Count4,	Count5,	Count6,
		PlateLV,	Sub,	Alw,
		Count1E,	Count2E,	Count3E,	Count4E,	Count5E,	Count6E,
		PlateLVE,	SubE,	AlwE
		}
    /// <summary>
    /// Selects the handler Update calls when the main screen is not showing. The 2 variants of the
    /// message kinds go to messagewinfunc2 rather than messagewinfunc, and COMPLETE is also
    /// honoured on the main screen.
    /// </summary>
    private enum WinKind_
    {
        SEARCH,
        COMPLETE,
        CONFIG,
        ACCOUNT,
        MESS_OK,
        MESS_CANCEL,
        MESS_OK2,
        MESS_CANCEL2,
        WAITGET,
        GETERR,
    }
    /// <summary>
    /// Names the field that receives the on-screen keyboard result when it closes; Update handles
    /// only MNAME and MCOMMENT.
    /// </summary>
    private enum KEYMODE_
    {
        NONE,
        TNAME,
        TPASS,
        MNAME,
        MCOMMENT,
    }
    /// <summary>
    /// Which arrow button currently owns the key repeat; NONE means the next press steps
    /// immediately.
    /// </summary>
    private enum REPKEY
    {
        NONE,
        LEFT,
        RIGHT,
    }

    /// <summary>
    /// Bond-point thresholds, each the inclusive lower bound of its band. They are shared by the
    /// eleven title ranks in Get_EspRankName and the six-grade bands in GetApp_EspRank and
    /// GetApp_EspPoint.
    /// </summary>
    public const int ESP_RANK_1_PT = 10000;
    public const int ESP_RANK_2_PT = 7000;
    public const int ESP_RANK_3_PT = 5000;
    public const int ESP_RANK_4_PT = 3000;
    public const int ESP_RANK_5_PT = 2000;
    public const int ESP_RANK_6_PT = 1000;
    public const int ESP_RANK_7_PT = 500;
    public const int ESP_RANK_8_PT = 300;
    public const int ESP_RANK_9_PT = 200;
    public const int ESP_RANL_10_PT = 100;
    public const int ESP_RANL_11_PT = 0;

    public const int ESP_POINT_S_PT = 10000;
    public const int ESP_POINT_A_PT = 5000;
    public const int ESP_POINT_B_PT = 3000;
    public const int ESP_POINT_C_PT = 2000;
    public const int ESP_POINT_D_PT = 1000;
    public const int ESP_POINT_E_PT = 0;

    /// <summary>
    /// Grade thresholds for completion ratios in tenths of a percent (1000 = 100%), used by
    /// GetApp_NoizeReport and GetApp_MasterBadge. A ratio of 1000 or more grades 0, which rankchar
    /// shows as S.
    /// </summary>
    public const int PER_POINT_S_PT = 1000;
    public const int PER_POINT_A_PT = 800;
    public const int PER_POINT_B_PT = 600;
    public const int PER_POINT_C_PT = 400;
    public const int PER_POINT_D_PT = 200;
    public const int PER_POINT_E_PT = 0;

    /// <summary>
    /// Equals 70800 in the seconds-based units that GetNum_timeAttack formats, so it reads as
    /// 19:40:00. GetApp_timeAttack grades a time by its ratio to this value.
    /// </summary>
    const int FINALTIMEATTACK_ENEMYTYME = (19 * 60 * 60) + (40 * 60);//最終決戦タイムだが決め打ち

    /// <summary>
    /// Touch tracker. Every button check here treats isClickRect true with isActiveRect false as a
    /// completed tap inside the rectangle, and both true as a press still held. Handlers call
    /// ResetState after acting so the same tap is not handled again.
    /// </summary>
    private UITouchControl mUITouch = new UITouchControl();

    //メイン画面表示用
    private PackedSprite[] rank_spr = new PackedSprite[6];
    /// <summary>
    /// One sprite per badge slot, where index i is slot i of the equipped set. Slots from 6 -
    /// badgecovernum upward show only a cover graphic.
    /// </summary>
    private PackedSprite[] badge_spr = new PackedSprite[6];
    private PackedSprite[] badgenum_spr = new PackedSprite[6];
    private PackedSprite[] badgelv_spr = new PackedSprite[6];
    private PackedSprite[] badgestar_spr = new PackedSprite[6];
    private PackedSprite[] badgesub_spr = new PackedSprite[6];
    private PackedSprite[] badgebp_spr = new PackedSprite[6];
    /// <summary>
    /// BP bar tints. Orange marks a badge at max level or with enough points for its next level;
    /// white is used otherwise.
    /// </summary>
    private Color Col_Orange = new Color(1.0f, 0.6f, 0.1f, 1.0f);
    private Color Col_White = new Color(1.0f, 1.0f, 1.0f, 1.0f);

    /// <summary>
    /// Eight edit-window buttons indexed by CBTN. Slot 0 is also reused as the single button of
    /// every message window.
    /// </summary>
    private PackedSprite[] windowbtn_spr = new PackedSprite[8];
    /// <summary>
    /// Title (0) and body (1) texts shared by every pop-up window; each window builder overwrites
    /// their text and position.
    /// </summary>
    private SpriteText[] windowtext = new SpriteText[2];
    /// <summary>
    /// Nine rank-row texts placed by textposx/textposy: 0 is the centred title and 1–8 are
    /// right-aligned values.
    /// </summary>
    private SpriteText[] rank_text = new SpriteText[9];
    private SpriteText[] badgelvtext = new SpriteText[6];
    private SpriteText[] detail_text = new SpriteText[2];

    /// <summary>
    /// Help-window sprites indexed by HELPOBJ_ and texts indexed by HELPTEXT_, created inactive in
    /// Start and activated by HelpWindowSet.
    /// </summary>
    private PackedSprite[] helpwin_spr = new PackedSprite[11];
    private SpriteText[] helpwintext = new SpriteText[7];

    /// <summary>
    /// Native font objects for the name (0) and comment (1). The main screen and the edit window
    /// use different text areas, so every print is preceded by area, line-feed and alignment setup.
    /// </summary>
    private GameObject[] connect_text = new GameObject[2];

    /// <summary>
    /// Character prefab path prefix; a three-digit prefab number derived from charID is appended to
    /// it.
    /// </summary>
    private string charaprefabfolder = "Prefabs/NPC/NPCza_";

    private const float offsety = 80f;	//ちょっと下げたいので

    private UICommuLayout.REPKEY repKeyKind;        //キーリピート用キー
    private float repeatwait;                        //リピートウェイトタイマー


    private const float debugwait = 3.0f;
    //一時防御壁
    private bool mMainFlg = false;	//trueになるまで操作を受け付けない
    /// <summary>
    /// Request to leave the scene. Update starts the fade-out once and clears the flag, and
    /// FadeOutDelegate picks the target scene from isBackbutton.
    /// </summary>
    private bool mExitFlg = false;

    /// <summary>
    /// Brave gained per exchange, indexed by the 0–5 grade that GetApp_EspRank gives the partner's
    /// bond points. Grade 5's value of 1 is the minimum any exchange grants.
    /// </summary>
    private int[] getbravenum = {
        6,5,4,3,2,1
    };
    /// <summary>
    /// Badge points awarded, indexed the same way; grade 5's value of 5 is the minimum.
    /// </summary>
    private int[] getBPnum = {
        100,80,60,40,20,5
    };

    /// <summary>
    /// While true, Update only polls the keyboard and skips all button handling.
    /// </summary>
    private bool mKeyboardFlg = false;//キーボード表示フラグ
    /// <summary>
    /// Also keeps hidedraw's dimming sheet up while the help window covers the main screen.
    /// </summary>
    private bool mIsHelpWinOpen = false;    //ヘルプ画面を開いているフラグ

    //画面サイズにより異なるパラメーター
    private bool isJP = false;
    /// <summary>
    /// Static; Start sets it to 0 for Japanese or enofsy otherwise, and every text position adds it
    /// to its y.
    /// </summary>
    private static float langtextofsy = 0f;         //言語別に用意した移動分

    /// <summary>
    /// Layout parameters filled in Start. calcoffset uses them to map 960x640 layout coordinates to
    /// world units.
    /// </summary>
    private float mBasewidth;
    private float mBaseheight;
    private float mBaseScaleW;
    private float mBaseScaleH;
    private float mBaseOffsetY;
    /// <summary>
    /// 1.0 selects the plain layout and an unchanged touch mapping, and 1.125 selects the
    /// wide-screen layout.
    /// </summary>
    public static float mYtouchscale;

    //TWITTTER APIを通してデータ取得する場合必要
    const string reqstr = "https://api.twitter.com/1/statuses/user_timeline.json?user_id=";
    const string reqstr2 = "&screen_name=";
    const string reqstr3 = "&count=1";

    //エンジンからの取得
    [DllImport("__Internal")]
    public static extern bool _requestAuth();//取得してないので連続呼びさせない
    /// <summary>
    /// Native entry points bound with __Internal, so they resolve to code linked into the app
    /// binary. _retryRequest tries to re-establish an earlier authorization and returns whether it
    /// holds. _getAccount returns the account name, and the polling code also calls it as a retry
    /// while _isComment reports pending.
    /// </summary>
    [DllImport("__Internal")]
    public static extern bool _retryRequest();
    [DllImport("__Internal")]
    public static extern string _getAccount();
    /// <summary>
    /// _isComment reports the profile fetch as the polling code reads it: 1 means ready (read with
    /// _getComment), -1 means failed, and any other value means still pending.
    /// </summary>
    [DllImport("__Internal")]
    public static extern int _isComment();
    [DllImport("__Internal")]
    public static extern string _getComment();
    /// <summary>
    /// _isFailed reports an authorization failure, which configwinfunc shows as the error window;
    /// it calls _resumeFailed right after showing it.
    /// </summary>
    [DllImport("__Internal")]
    public static extern bool _isFailed();
    [DllImport("__Internal")]
    public static extern void _resumeFailed();

    /// <summary>
    /// Background prefab paths; Start uses basestr for Japanese and basestrE otherwise.
    /// </summary>
    private const string basestr = "Prefabs/UI/UI_Mingle/MingleBase";
    private const string basestrE = "Prefabs/UI/UI_Mingle/MingleBaseE";
    private const string badgepartsstr = "Prefabs/UI/UI_Badge/BadgeParts";
    
    private PackedSprite bg_spr;
    private PackedSprite backbtnspr;
    private PackedSprite helpbtnspr;
    private PackedSprite combtnspr;
    private PackedSprite deckbtnspr;
    private PackedSprite configbtnspr;
    private PackedSprite exchangebtnspr;
    private PackedSprite deck_b_spr;
    private PackedSprite deck_f_spr;
    private PackedSprite chara_spr;
    /// <summary>
    /// Fetch window and its error button. makemessagewin3 and makegeterrwin create them on demand,
    /// and they are destroyed when those windows close.
    /// </summary>
    private PackedSprite window_spr2;
    private PackedSprite btn_spr2;
    /// <summary>
    /// Full-screen tinted sheet that hidedraw fades in behind pop-ups. makemessagewin3 pulls it
    /// forward by z -0.95 so it also covers the edit window, and the fetch-window close paths reset
    /// that offset.
    /// </summary>
    private PackedSprite blackscreen_spr;
    private PackedSprite window_spr;
    private PackedSprite tweticon_spr;

    /// <summary>
    /// sendData is this player's profile, filled in Start and updated by the edit window's OK.
    /// receiveData holds the peer's profile from the exchange and is read by receivedataupdate.
    /// </summary>
    private MiscParam.ExchangeData sendData,receiveData;       //送受信データ

    //表示内容
    private int mActivePage;
    /// <summary>
    /// Edit-window button rectangles in layout coordinates, indexed by CBTN. The same values feed
    /// calcoffset for drawing and calctouchoffset for touch.
    /// </summary>
    private int[] CBtnX = { 762, 662, 492, 492, 602, 728, 152, 548 };
    private int[] CBtnY = { 16, 82, 156, 258, 460, 460, 552, 552 };
    private int[] CBtnW = { 92, 184, 92, 92, 118, 118, 260, 260 };
    private int[] CBtnH = { 52, 58, 48, 48, 68, 68, 68, 68 };
    /// <summary>
    /// Idle and pressed animations per CBTN; the E tables swap in non-Japanese variants where one
    /// exists.
    /// </summary>
    private int[] CBtnOff = { (int)ANIM_.WinCloseOff, (int)ANIM_.TwiOff, (int)ANIM_.InputOff, (int)ANIM_.InputOff, (int)ANIM_.LeftOff, (int)ANIM_.RightOff, (int)ANIM_.WinCancelOff, (int)ANIM_.WinOkOff };
    private int[] CBtnOffE = { (int)ANIM_.WinCloseOff, (int)ANIM_.TwiOffE, (int)ANIM_.InputOffE, (int)ANIM_.InputOffE, (int)ANIM_.LeftOff, (int)ANIM_.RightOff, (int)ANIM_.WinCancelOffE, (int)ANIM_.WinOkOffE };
    private int[] CBtnOn = { (int)ANIM_.WinCloseOn, (int)ANIM_.TwiOn, (int)ANIM_.InputOn, (int)ANIM_.InputOn, (int)ANIM_.LeftOn, (int)ANIM_.RightOn, (int)ANIM_.WinCancelOn, (int)ANIM_.WinOkOn };
    private int[] CBtnOnE = { (int)ANIM_.WinCloseOn, (int)ANIM_.TwiOnE, (int)ANIM_.InputOnE, (int)ANIM_.InputOnE, (int)ANIM_.LeftOn, (int)ANIM_.RightOn, (int)ANIM_.WinCancelOnE, (int)ANIM_.WinOkOnE };

    //キーボード用
    private bool isMainScreen = true;
    private string keyboardstring;
    private TouchScreenKeyboard keyBoard;

    /// <summary>
    /// Values fetched from the native account layer. They become the saved profile only when the
    /// edit window's OK is pressed with the account option on.
    /// </summary>
    private string authaccount = string.Empty;
    private string authcomment = string.Empty;
	private string authtwitterid = string.Empty;
	private string authtwittername = string.Empty;
    private bool isBackbutton;
    /// <summary>
    /// isAuthed means native authorization is currently granted. isTwitterAccount decides whether
    /// the edit window shows and commits the fetched account instead of the typed fields.
    /// </summary>
    private bool isAuthed;
    private bool isTwitterAccount;
    private bool isCommentDownload;
    /// <summary>
    /// isIDDownload and isCommentDownload go true together once the native profile yields a
    /// non-empty id. Until then the polling blocks keep asking.
    /// </summary>
    private bool isIDDownload;          //idの取得までのフラグ

    //アカウント通信
    private WWW wwwrequest;

    private KEYMODE_ keyMode;                        //どの編集に対してキーが帰ってくるか
    /// <summary>
    /// Exchange steps: 0 searching, 1 waiting for peer data, 2 waiting for the peer's finish, 3
    /// closing countdown, 4 idle after an error until the button is tapped.
    /// </summary>
    private int commstep;                            //交換処理のステップ
    private WinKind_ winKind;                        //どの画面かの判定
	/// <summary>
	/// rankposx/rankposy place the six grade sprites two per row; textposx/textposy place the nine
	/// rank texts.
	/// </summary>
	private int[] rankposx = new int[]{ 432, 902, 432, 902, 432, 902 };
	private int[] rankposy = new int[]{ 124, 124, 176, 176, 228, 228 };
	private int[] textposx = new int[]{ 300, 856,  300,  398,  770, 868, 300,  398,  868 };
	private int[] textposy = new int[]{ 122, 122,  174,  174,  174, 174, 226,  226,  226 };
	/// <summary>
	/// Maps a grade 0–5 to its letter animation: 0 is S, then A, B, C, D and E.
	/// </summary>
	private int[] rankchar = new int[]{ (int)ANIM_.ComRankS, (int)ANIM_.ComRankA, (int)ANIM_.ComRankB, (int)ANIM_.ComRankC, (int)ANIM_.ComRankD, (int)ANIM_.ComRankE };
	private int[] rankcharE= new int[]{ (int)ANIM_.ComRankSE,(int)ANIM_.ComRankAE,(int)ANIM_.ComRankBE,(int)ANIM_.ComRankCE,(int)ANIM_.ComRankDE,(int)ANIM_.ComRankEE};

    /// <summary>
    /// The partner's previous bond points when they were already a friend, or -1 for a new friend.
    /// The reward calculation subtracts the old grade only when this is 0 or more.
    /// </summary>
    private int oldesperpoint;
    /// <summary>
    /// Pending name (0) and comment (1) typed in the edit window; only OK commits them.
    /// </summary>
    private string[] inputstr = new string[2];
    private float textsize = 48;

    /// <summary>
    /// Chooses the OK or Cancel look of the shared message button. In messagewinfunc it also
    /// decides whether the tap opens the edit window or returns to the main screen.
    /// </summary>
    private bool mesisOK;

    /// <summary>
    /// Seconds left before the fetch window gives up; makemessagewin3 sets it to 30.
    /// </summary>
    private float waitgettimeout = 0f;
    /// <summary>
    /// Frame counter for the blinking body text, which shows for 20 of every 30 frames.
    /// </summary>
    private int animcount = 0;
    /// <summary>
    /// waitcount counts frames in exchange step 3. retrycount is seconds since the last resend, and
    /// timeouttime is seconds spent in the current step.
    /// </summary>
    private int waitcount = 0;
    private float retrycount = 0f;
    private float timeouttime = 0f;
    /// <summary>
    /// Current help page, 0 to HELP_PAGE_MAX - 1. It is kept between openings, so the help window
    /// reopens on the page last shown.
    /// </summary>
    private int helpPage;

    /// <summary>
    /// Progress of the dim fade from 1 to 8. Setting it to 1 with mOnAnimation true starts a fade,
    /// and hidedraw clears both when it reaches 8.
    /// </summary>
    private float hidecount;

    private bool mOnAnimation;

    /// <summary>
    /// Help part positions (hwinx, hwiny) and idle animations (hwina), indexed by HELPOBJ_; entries
    /// 4–6 are the three page plates.
    /// </summary>
    private int[] hwinx = { 96, 760, 108, 720, 112, 482, 112, 106, 106, 106, 604 };
    private int[] hwiny = { 6, 16, 574, 574, 360, 360, 460, 348, 354, 556, 16 };
    private int[] hwina = { (int)ANIMHLP_.HelpBase, (int)ANIMHLP_.HelpCloseOff, (int)ANIMHLP_.HelpLeftLck, (int)ANIMHLP_.HelpRightOff, (int)ANIMHLP_.HelpPlateOff,
							(int)ANIMHLP_.HelpPlateOff, (int)ANIMHLP_.HelpPlateOff, (int)ANIMHLP_.HelpWinTop, (int)ANIMHLP_.HelpWinMid, (int)ANIMHLP_.HelpWinBtm, (int)ANIMHLP_.HelpTopLck};
    /// <summary>
    /// Per-part z nudges below the help base depth, so buttons, plates and frame pieces draw in
    /// front of the base.
    /// </summary>
    private float[] hwind = { 0.00f, -0.01f, -0.01f, -0.01f, -0.03f, -0.03f, -0.03f, -0.02f, -0.02f, -0.02f, -0.01f };
    /// <summary>
    /// Pages opened by the three plates shown on help page 0.
    /// </summary>
    private int[] jumppage = { 1, 2, 3 };

    /// <summary>
    /// Seconds since the last _getAccount retry while polling the native profile; every polling
    /// block shares it.
    /// </summary>
    private float retrycounter = 0.0f;
    /// <summary>
    /// Number of covered badge slots, 0–4, counted from the end of the six slots.
    /// </summary>
    short badgecovernum;
    /// <summary>
    /// Horizontal shift applied to every badge slot x position.
    /// </summary>
    const int deckxofs = -52;
    /// <summary>
    /// Set when the camera is at least 1024 pixels wide; TestFontSprite receives it when sizing
    /// text areas.
    /// </summary>
    private bool isiPad = false;

    //絆称号
    private ushort Get_EspRankName( uint espPoint ) {
        // Returns the title index 0–10, shown as message 135 + index. The top band also requires
        // espPoint ≤ 141421356; later branches have no upper bound, so 200000000 fails the first
        // test and returns 1. For example, 6500 returns 2 and 99 returns 10.
        if ((espPoint >= ESP_RANK_1_PT) && (espPoint <= 141421356)) {
            //絆値1万以上
            return 0;
        } else if (espPoint >= ESP_RANK_2_PT) {
            //絆値7千以上1万未満
            return 1;
        } else if (espPoint >= ESP_RANK_3_PT) {
            //絆値5千以上7千未満
            return 2;
        } else if (espPoint >= ESP_RANK_4_PT) {
            //絆値3千以上5千未満
            return 3;
        } else if (espPoint >= ESP_RANK_5_PT) {
            //絆値2千以上3千未満
            return 4;
        } else if (espPoint >= ESP_RANK_6_PT) {
            //絆値千以上2千未満
            return 5;
        } else if (espPoint >= ESP_RANK_7_PT) {
            //絆値500以上千未満
            return 6;
        } else if (espPoint >= ESP_RANK_8_PT) {
            //絆値300以上500未満
            return 7;
        } else if (espPoint >= ESP_RANK_9_PT) {
            //絆値200以上300未満
            return 8;
        } else if (espPoint >= ESP_RANL_10_PT) {
            //絆値100以上200未満
            return 9;
        } else {
            //絆値100未満
            return 10;
        }
    }
    //絆値
    private ushort GetApp_EspRank( uint espPoint ) {
        // Collapses the same bands into grades 0–5: 10000+ is 0, 3000–9999 is 1, 1000–2999 is 2,
        // 300–999 is 3, 200–299 is 4 and below 200 is 5. So 4000 gives 1 and 0 gives 5. The grade
        // indexes rankchar and the two reward tables.
        if ((espPoint >= ESP_RANK_1_PT) && (espPoint <= 141421356)) {
            //絆値1万以上
            return 0;
        } else if (espPoint >= ESP_RANK_2_PT) {
            //絆値7千以上1万未満
            return 1;
        } else if (espPoint >= ESP_RANK_3_PT) {
            //絆値5千以上7千未満
            return 1;
        } else if (espPoint >= ESP_RANK_4_PT) {
            //絆値3千以上5千未満
            return 1;
        } else if (espPoint >= ESP_RANK_5_PT) {
            //絆値2千以上3千未満
            return 2;
        } else if (espPoint >= ESP_RANK_6_PT) {
            //絆値千以上2千未満
            return 2;
        } else if (espPoint >= ESP_RANK_7_PT) {
            //絆値500以上千未満
            return 3;
        } else if (espPoint >= ESP_RANK_8_PT) {
            //絆値300以上500未満
            return 3;
        } else if (espPoint >= ESP_RANK_9_PT) {
            //絆値200以上300未満
            return 4;
        } else if (espPoint >= ESP_RANL_10_PT) {
            //絆値100以上200未満
            return 5;
        } else {
            //絆値100未満
            return 5;
        }
    }

    //絆評価
    private ushort GetApp_EspPoint( uint espPoint ) {
        // Coarser grade for the point row: 10000+ is 0, 5000–9999 is 1, 3000–4999 is 2, 2000–2999
        // is 3, 1000–1999 is 4 and below 1000 is 5. For example, 7000 gives 1.
        if ((espPoint >= ESP_RANK_1_PT) && (espPoint <= 141421356)) {
            //絆値1万以上
            return 0;
        } else if (espPoint >= ESP_RANK_3_PT) {
            //絆値5千以上1万未満
            return 1;
        } else if (espPoint >= ESP_RANK_4_PT) {
            //絆値3千以上5千未満
            return 2;
        } else if (espPoint >= ESP_RANK_5_PT) {
            //絆値2千以上3千未満
            return 3;
        } else if (espPoint >= ESP_RANK_6_PT) {
            //絆値千以上2千未満
            return 4;
        } else {
            //絆値千未満
            return 5;
        }
    }

    //噂報告
    private string GetPer_NoizeReport( uint noizeNum ) {
        // per is the ratio to 96 in tenths of a percent. Dividing by window2_distance (10) splits
        // it into whole and tenth digits. So 48 becomes 500 and prints "50.0", and 1 becomes 10.41
        // and prints "1.0".
        float per = (float)noizeNum * 1000 / 96;//枚数上限は32×3
        string perstr = ((int)(per / window2_distance)).ToString() + "." + ((int)(per % window2_distance)).ToString("0");
        return perstr;
    }
    /// <summary>
    /// Grades a per-mille ratio from 0 (1000 or more) down to 5 (below 200). Start passes noizeNum
    /// * 1000 / 96 in integer math, so 48 gives 500, which is grade 3.
    /// </summary>
    private ushort GetApp_NoizeReport( uint noizePer ) {
        if (noizePer >= PER_POINT_S_PT) {
            return 0;
        } else if (noizePer >= PER_POINT_A_PT) {
            return 1;
        } else if (noizePer >= PER_POINT_B_PT) {
            return 2;
        } else if (noizePer >= PER_POINT_C_PT) {
            return 3;
        } else if (noizePer >= PER_POINT_D_PT) {
            return 4;
        } else {
            return 5;
        }
    }

    //マスターバッジ
    private string GetPer_MasterBadge( uint mstBdgNum ) {
        // The integer division happens before the float conversion. So 100 badges give 100000 /
        // 304 = 328, printed "32.8", and 304 gives 1000, printed "100.0".
        float per = (mstBdgNum * 1000) / 304;//枚数上限は304
        string perstr = ((int)(per / window2_distance)).ToString() + "." + ((int)(per % window2_distance)).ToString("0");
        return perstr;
    }
    /// <summary>
    /// Same per-mille bands as GetApp_NoizeReport, applied to mstBdgNum * 1000 / 304.
    /// </summary>
    private ushort GetApp_MasterBadge( uint mstBdgPer ) {
        if (mstBdgPer >= PER_POINT_S_PT) {
            return 0;
        } else if (mstBdgPer >= PER_POINT_A_PT) {
            return 1;
        } else if (mstBdgPer >= PER_POINT_B_PT) {
            return 2;
        } else if (mstBdgPer >= PER_POINT_C_PT) {
            return 3;
        } else if (mstBdgPer >= PER_POINT_D_PT) {
            return 4;
        } else {
            return 5;
        }
    }
    //アイテム
    private string GetPer_ItemData( uint itemNum ) {
        // Ratio to Item.ItemParam.GetItemMax() in tenths of a percent. The integer quotient is
        // taken before it is stored as float, so fractions below a tenth of a percent are dropped;
        // it is formatted like the other percentage rows.
        float per = (long)(itemNum * 1000) / Item.ItemParam.GetItemMax();
        string perstr = ((int)(per / window2_distance)).ToString() + "." + ((int)(per % window2_distance)).ToString("0");
        return perstr;
    }
    /// <summary>
    /// Same per-mille bands, written as literals.
    /// </summary>
    private ushort GetApp_ItemData( uint itemNumPer ) {
        if (itemNumPer >= 1000) {
            return 0;
        } else if (itemNumPer >= 800) {
            return 1;
        } else if (itemNumPer >= 600) {
            return 2;
        } else if (itemNumPer >= 400) {
            return 3;
        } else if (itemNumPer >= 200) {
            return 4;
        } else {
            return 5;
        }
    }

    //他生存タイム
    private string GetNum_timeAttack( uint timeAttack ) {
        uint tmAttack_h, tmAttack_m, tmAttack_s;
        uint tmAttack_Tmp;
        tmAttack_Tmp = (timeAttack);
        // Times of 100 hours (360000) or more print as the fixed "99:59:99".
        if (tmAttack_Tmp >= (60 * 60) * 100) {
            //確実にオーバーフロー
            tmAttack_h = 99;
            tmAttack_m = 59;
            tmAttack_s = 99;
        } else {
            // Splits seconds into hours, minutes and a two-digit field that rescales the leftover
            // seconds to hundredths of a minute. For example, 3725 gives 1 h, 2 min and 5 s; 5 *
            // 100 / 60 = 8, so it prints "1:02:08".
            tmAttack_h = tmAttack_Tmp / (60 * 60);
            tmAttack_Tmp %= (60 * 60);
            tmAttack_m = tmAttack_Tmp / 60;
            tmAttack_Tmp %= 60;
            tmAttack_s = tmAttack_Tmp * 100 / 60;
        }
        if (tmAttack_h > 99) {
            tmAttack_h = 99;
        }
        string perstr = tmAttack_h.ToString() + ":" + tmAttack_m.ToString("00") + ":" + tmAttack_s.ToString("00");
        return perstr;
    }
    private short GetApp_timeAttack( uint timeAttack ) {
        // A time of 0 makes Start hide the grade sprite and show message 27 instead of a time.
        if (timeAttack == 0) {
            return -1;   //プレイヤーが他を滅ぼしていない
        }
        short rank;
        // Grades the ratio to FINALTIMEATTACK_ENEMYTYME (70800). Below 1.0 is grade 0, each
        // further quarter adds one grade, and 2.0 or more is 5. So 70800 gives ratio 1.0 and grade
        // 1, and 106200 gives 1.5 and grade 3.
        float point = (int)timeAttack;
        float TmptPoint = FINALTIMEATTACK_ENEMYTYME;
        float tmptTimeAttack_perple = point / TmptPoint;
        if (tmptTimeAttack_perple < 1.0) {
            rank = 0;
        } else if (tmptTimeAttack_perple < 1.25) {
            rank = 1;
        } else if (tmptTimeAttack_perple < 1.5) {
            rank = 2;
        } else if (tmptTimeAttack_perple < 1.75) {
            rank = 3;
        } else if (tmptTimeAttack_perple < 2.0) {
            rank = 4;
        } else {
            rank = 5;
        }
        return rank;
    }

    /// <summary>
    /// Chooses a friend slot among the 99. The first slot with an empty uniqueID is returned
    /// immediately. Otherwise, the oldest entry without notEraseFlag, compared by exchangeDate and
    /// then exchangeTime, is deleted and its index returned. Returns -1, touching nothing, when
    /// every slot is occupied and protected.
    /// </summary>
    private int GetEmptyFriendArea()
    {
        uint savedate = 99999999;
        uint savetime = 90000;
        int saveplace = -1;

        MiscParam.ExchangeData[] check = MiscParam.GetMiscParam.friendData;

        for (int i=0; i<99; i++)
        {
            //空き領域なので言うことなし
            if (check[i].uniqueID == string.Empty)
            {
                return i;
            }
            //かつ、お気に入りフレンド以外だったら
            if (!check[i].notEraseFlag)
            {
                // Only a strictly older stamp replaces the candidate, so among equal stamps the
                // lower index is kept.
                if (check[i].exchangeDate < savedate)
                {
                    savedate = check[i].exchangeDate;
                    savetime = check[i].exchangeTime;
                    saveplace = i;
                }
                else if (check[i].exchangeDate == savedate)
                {
                    if (check[i].exchangeTime < savetime)
                    {
                        savetime = check[i].exchangeTime;
                        saveplace = i;
                    }
                }
            }
        }
        //領域がなかったら最古の領域を消して返す
        if (saveplace != -1)
        {
            // The caller receives an already cleared slot to fill.
            check[saveplace].Delete();
        }
        return saveplace;
    }


    /// <summary>
    /// Opens the search window. makemessagewin2 builds it with a Cancel button and zeroes
    /// timeouttime. winKind is then overridden to SEARCH, which Update also sends to
    /// messagewinfunc2. Opening the peer session and resetting commstep to 0 starts the exchange
    /// state machine.
    /// </summary>
    private void makesearchwin()
    {
        //待ち受け画面生成
        makemessagewin2("[#FAFFFF]" + MENU_SYSTEM_.GetMessage(266), "[#FAFFFF]" + MENU_SYSTEM_.GetMessage(267), false);
        isMainScreen = false;
        winKind = WinKind_.SEARCH;
        hidecount = 1.0f;
        mOnAnimation = true;

        CommRaw.GameKitControl.CommOpenPeer();
        commstep = 0;
    }

    /// <summary>
    /// Rejects peer data whose badge arrays are null or shorter than six, whose charID is at or
    /// above FRIENDCHARAIDMAX, or whose cover count exceeds six. receivedataupdate copies six
    /// entries from each array without further checks.
    /// </summary>
    private bool IsValidExchangeData(MiscParam.ExchangeData data)
    {
        if (data.badgeID == null || data.badgeID.Length < 6) return false;
        if (data.badgeLV == null || data.badgeLV.Length < 6) return false;
        if (data.badgeSub == null || data.badgeSub.Length < 6) return false;
        if (data.bpScale == null || data.bpScale.Length < 6) return false;
        if (data.charID >= MiscParam.FRIENDCHARAIDMAX) return false;
        if (data.badgeCoverNum > 6) return false;
        return true;
    }

    /// <summary>
    /// Applies a completed exchange. An existing friend with the same uniqueID is updated in place
    /// and its exchangeCount raised; otherwise GetEmptyFriendArea supplies a slot for a new entry
    /// with count 1. Then Brave goes to the player and the active partner, the badge-point reward
    /// is stored, lastfriendname is recorded and mExitFlg is set. Nothing happens when receiveData
    /// has no uniqueID.
    /// </summary>
    private void receivedataupdate()
    {
        int oldfriendnum = MiscParam.GetMiscParam.GetFriendNum();

        // Cleared first so it stays 0 when no slot could be found for a new friend.
        MiscParam.GetMiscParam.lastfriendexchangecount = 0;

        //受信データ確認
        if (receiveData.uniqueID != string.Empty && receiveData.uniqueID != null)
        {
            // -1 marks a new friend; the update branch overwrites it with the stored points.
            oldesperpoint = -1;

            bool saveflg = false;
            for (int i = 0; i < 99; i++)
            {
                if (MiscParam.GetMiscParam.friendData[i].uniqueID == receiveData.uniqueID)
                {
                    //名前とコメントのみは毎回変更
                    MiscParam.GetMiscParam.friendData[i].name = receiveData.name;
                    MiscParam.GetMiscParam.friendData[i].isTwitter = receiveData.isTwitter;
                    MiscParam.GetMiscParam.friendData[i].comment = receiveData.comment;
                    MiscParam.GetMiscParam.friendData[i].twittername = receiveData.twittername;
                    MiscParam.GetMiscParam.friendData[i].twitterID = receiveData.twitterID; 	
                    oldesperpoint = (int)MiscParam.GetMiscParam.friendData[i].esperPoint;
                    MiscParam.GetMiscParam.friendData[i].esperPoint = receiveData.esperPoint;
                    // Points above 141421356 on either side are reset to 0 here. This changes only
                    // oldesperpoint and receiveData.esperPoint, which the reward lookups below
                    // read.
                    if ((oldesperpoint > 141421356L) || (receiveData.esperPoint > 141421356u)) {
                        oldesperpoint = 0;
                        receiveData.esperPoint = 0;
                    }
                    MiscParam.GetMiscParam.friendData[i].noizeNumber = receiveData.noizeNumber;
                    MiscParam.GetMiscParam.friendData[i].masterBadgeNumber = receiveData.masterBadgeNumber;
                    MiscParam.GetMiscParam.friendData[i].itemNumber = receiveData.itemNumber;
                    MiscParam.GetMiscParam.friendData[i].timeAttack = receiveData.timeAttack;
                    MiscParam.GetMiscParam.friendData[i].equipDeck = receiveData.equipDeck;
                    MiscParam.GetMiscParam.friendData[i].badgeCoverNum = receiveData.badgeCoverNum;
					MiscParam.GetMiscParam.friendData[i].charID = receiveData.charID;
                    for (int j = 0; j < 6; j++)
                    {
                        MiscParam.GetMiscParam.friendData[i].badgeID[j] = receiveData.badgeID[j];
                        MiscParam.GetMiscParam.friendData[i].badgeLV[j] = receiveData.badgeLV[j];
                        MiscParam.GetMiscParam.friendData[i].badgeSub[j] = receiveData.badgeSub[j];
                        MiscParam.GetMiscParam.friendData[i].bpScale[j] = receiveData.bpScale[j];
                    }
                    // The count is capped at 99999 before being copied into receiveData and
                    // lastfriendexchangecount.
                    MiscParam.GetMiscParam.friendData[i].exchangeCount++;
                    if (MiscParam.GetMiscParam.friendData[i].exchangeCount >= 99999)
                    {
                        MiscParam.GetMiscParam.friendData[i].exchangeCount = 99999;
                    }
                    receiveData.exchangeCount = MiscParam.GetMiscParam.friendData[i].exchangeCount;    //交換回数をコピーしておく

                    MiscParam.GetMiscParam.lastfriendexchangecount = receiveData.exchangeCount;

                    MiscParam.GetMiscParam.friendData[i].ExchangeDateSet();
                    saveflg = true;

                    MiscParam.GetMiscParam.nowfriendid = i;

                    //もっかい回す意味なし
                    i = 99;
                }
            }

            if (!saveflg)    //フレンドデータになかったので作成
            {
                // A new friend may evict the oldest unprotected friend, or get -1 when every slot
                // is protected.
                int emptyno = GetEmptyFriendArea();

                MiscParam.GetMiscParam.nowfriendid = emptyno;
                if (emptyno != -1)
                {

                    //初期登録
                    MiscParam.GetMiscParam.friendData[emptyno].uniqueID = receiveData.uniqueID;
                    MiscParam.GetMiscParam.friendData[emptyno].name = receiveData.name;
                    MiscParam.GetMiscParam.friendData[emptyno].isTwitter = receiveData.isTwitter;
                    MiscParam.GetMiscParam.friendData[emptyno].comment = receiveData.comment;
                    MiscParam.GetMiscParam.friendData[emptyno].twittername = receiveData.twittername;
                    MiscParam.GetMiscParam.friendData[emptyno].twitterID = receiveData.twitterID; 
                    MiscParam.GetMiscParam.friendData[emptyno].esperPoint = receiveData.esperPoint;
                    if (receiveData.esperPoint > 141421356u)
                    {
                        receiveData.esperPoint = 0;
                    }
                    MiscParam.GetMiscParam.friendData[emptyno].noizeNumber = receiveData.noizeNumber;
                    MiscParam.GetMiscParam.friendData[emptyno].masterBadgeNumber = receiveData.masterBadgeNumber;
                    MiscParam.GetMiscParam.friendData[emptyno].itemNumber = receiveData.itemNumber;
                    MiscParam.GetMiscParam.friendData[emptyno].timeAttack = receiveData.timeAttack;
                    MiscParam.GetMiscParam.friendData[emptyno].equipDeck = receiveData.equipDeck;
                    MiscParam.GetMiscParam.friendData[emptyno].badgeCoverNum = receiveData.badgeCoverNum;
					MiscParam.GetMiscParam.friendData[emptyno].charID = receiveData.charID;
                    for (int i = 0; i < 6; i++)
                    {
                        MiscParam.GetMiscParam.friendData[emptyno].badgeID[i] = receiveData.badgeID[i];
                        MiscParam.GetMiscParam.friendData[emptyno].badgeLV[i] = receiveData.badgeLV[i];
                        MiscParam.GetMiscParam.friendData[emptyno].badgeSub[i] = receiveData.badgeSub[i];
                        MiscParam.GetMiscParam.friendData[emptyno].bpScale[i] = receiveData.bpScale[i];
                    }
                    MiscParam.GetMiscParam.friendData[emptyno].exchangeCount = 1;
                    receiveData.exchangeCount = MiscParam.GetMiscParam.friendData[emptyno].exchangeCount;    //交換回数をコピーしておく

                    MiscParam.GetMiscParam.lastfriendexchangecount = 1;

                    // Account-linked new friends trigger UITextControl.RequestTwitterOne for their
                    // slot.
                    if (receiveData.isTwitter)
                    {
                        UITextControl.RequestTwitterOne(emptyno);
                    }
                    MiscParam.GetMiscParam.friendData[emptyno].ExchangeDateSet();
                }
                else
                {
                    //交換失敗
                    makemessagewin(MENU_SYSTEM_.GetMessage(296), MENU_SYSTEM_.GetMessage(297), true);
                    // The failure window is built with an OK button, but winKind becomes COMPLETE,
                    // so completewinfunc handles its tap. mExitFlg is still set below, and rewards
                    // are still granted.
                    winKind = WinKind_.COMPLETE;
                }
            }

            {
                // Brave reward is the grade value of the new points minus that of the old ones,
                // but at least getbravenum[5] = 1. A returning friend moving from 4000 (grade 1,
                // value 5) to 12000 (grade 0, value 6) gives 1; a new friend at 12000 gives 6.
                int espd = getbravenum[GetApp_EspRank(receiveData.esperPoint)];
                if (oldesperpoint >= 0)
                {
                    //全部差分をとれば要求は足りているが、交流回数無限定のため昔のがあれば達成しているようにする
                    espd -= getbravenum[GetApp_EspRank((uint)oldesperpoint)];
                }
                if (espd < getbravenum[GetApp_EspRank(0)])
                {
                    //下限は必ず通るようにする
                    espd = getbravenum[GetApp_EspRank(0)];
                }
                // Brave is capped at 999 for the player. When Neku.Partner is not 0,
                // PartnerArray[Partner - 1] gets the same amount and cap.
                PlayerParam.GetPlayerParam.Neku.Brave += (ushort)espd;
                if (PlayerParam.GetPlayerParam.Neku.Brave > 999)
                {
                    PlayerParam.GetPlayerParam.Neku.Brave = 999;
                }
                if (PlayerParam.GetPlayerParam.Neku.Partner != 0)
                {
                    PlayerParam.GetPlayerParam.Partner.PartnerArray[(int)PlayerParam.GetPlayerParam.Neku.Partner - 1].Brave += (ushort)espd;
                    if (PlayerParam.GetPlayerParam.Partner.PartnerArray[(int)PlayerParam.GetPlayerParam.Neku.Partner - 1].Brave > 999)
                    {
                        PlayerParam.GetPlayerParam.Partner.PartnerArray[(int)PlayerParam.GetPlayerParam.Neku.Partner - 1].Brave = 999;
                    }
                }
            }

            {
                // Badge-point reward works the same way from getBPnum, with a minimum of 5. Moving
                // from 4000 to 12000 gives 100 - 80 = 20, and a new friend at 12000 gives 100.
                int bp = getBPnum[GetApp_EspRank(receiveData.esperPoint)];
                if (oldesperpoint >= 0)
                {
                    //全部差分をとれば要求は足りているが、交流回数無限定のため昔のがあれば達成しているようにする
                    bp -= getBPnum[GetApp_EspRank((uint)oldesperpoint)];
                }
                if (bp < getBPnum[GetApp_EspRank(0)])
                {
                    //下限は必ず通るようにする
                    bp = getBPnum[GetApp_EspRank(0)];
                }

                MiscParam.GetMiscParam.getbadgepoint = bp;
            }

            // lastfriendname takes the account name for linked friends and the typed name
            // otherwise.
            if (receiveData.isTwitter)
            {
                MiscParam.GetMiscParam.lastfriendname = receiveData.twittername;
            }
            else
            {
                MiscParam.GetMiscParam.lastfriendname = receiveData.name;
            }

            // Flags the moment the friend list goes from empty to non-empty.
            if (oldfriendnum == 0 && MiscParam.GetMiscParam.GetFriendNum() > 0)
            {
                //フレンドが0から増えたとき
                MiscParam.GetMiscParam.IsFriendTweetView = true;
            }

            {
                mExitFlg = true;
            }

        }

    }
    /// <summary>
    /// Opens the edit window. It lays out the eight buttons from the CBtn tables and seeds inputstr
    /// from the saved profile. It prints the saved name (the account name when linked) and comment
    /// in the window's text areas, and moves the character into the window. isTwitterAccount
    /// restarts from the saved setting, so an earlier unsaved toggle is dropped.
    /// </summary>
    private void makeconfigwin()
    {
        window_spr.PlayAnim(isJP ? (int)ANIM_.Win01 : (int)ANIM_.Win01E);
        window_spr.transform.position = calcoffset(new Vector3(96, 8, floating_distance - 0.1f));
        window_spr.Hide(false);
       
        for (int i = 0; i < 8; i++)
        {
            windowbtn_spr[i].transform.position = calcoffset(new Vector3(CBtnX[i], CBtnY[i], floating_distance - 0.2f));
            windowbtn_spr[i].PlayAnim(isJP ? CBtnOff[i] : CBtnOffE[i]);
            windowbtn_spr[i].Hide(false);
        }
        tweticon_spr.transform.position = calcoffset(new Vector3(126, 94, floating_distance - 0.2f));

        isTwitterAccount = MiscParam.GetMiscParam.IsUseTwitter;
        windowtext[0].Text = "[#FAFFFF]" + MENU_SYSTEM_.GetMessage(272);
        windowtext[0].transform.position = calcoffset(new Vector3(126, 24+langtextofsy, floating_distance - 0.2f));
        windowtext[0].Hide(false);
        windowtext[1].Text = "[#FAFFFF]" + MENU_SYSTEM_.GetMessage(273);
        windowtext[1].transform.position = calcoffset(new Vector3(176, 78+langtextofsy, floating_distance - 0.2f));
        windowtext[1].Hide(false);

        isMainScreen = false;
        winKind = WinKind_.CONFIG;
        hidecount = 1.0f;
        mOnAnimation = true;

        inputstr[0] = MiscParam.GetMiscParam.MyAccount;
        inputstr[1] = MiscParam.GetMiscParam.MyComment;

		// The name area is single-line (auto line feed off) and the comment area wraps. The same
		// area settings are repeated wherever these texts are printed inside the window.
		TestFontSprite.iOSFontSetAreaUI(connect_text[0], 460, 256, isiPad);
		TestFontSprite.iOSFontSetAutoLF(connect_text[0], false);
		TestFontSprite.iOSFontSetAlignCenter(connect_text[0], false);
        if (MiscParam.GetMiscParam.IsUseTwitter)
        {
            authtwittername = MiscParam.GetMiscParam.MyTwitterName;
            authcomment = MiscParam.GetMiscParam.MyComment;
            TestFontSprite.iOSFontPrintForUI(connect_text[0], MiscParam.GetMiscParam.MyTwitterName, new Vector3(124, 216, floating_distance - 0.2f), Color.black);
        }
        else
        {
            TestFontSprite.iOSFontPrintForUI(connect_text[0], MiscParam.GetMiscParam.MyAccount, new Vector3(124, 216, floating_distance - 0.2f), Color.black);
		}

		TestFontSprite.iOSFontSetAreaUI(connect_text[1], 460, 134, isiPad);
		TestFontSprite.iOSFontSetAutoLF(connect_text[1], true);
		TestFontSprite.iOSFontSetAlignCenter(connect_text[1], false);
        TestFontSprite.iOSFontPrintForUI(connect_text[1], MiscParam.GetMiscParam.MyComment, new Vector3(124, 322, floating_distance - 0.2f), Color.black);

        chara_spr.transform.position = calcoffset(new Vector3(728, 420, floating_distance - 0.2f));
        chara_spr.Hide(false);
        tweticon_spr.Hide(!MiscParam.GetMiscParam.IsUseTwitter);
    }

    /// <summary>
    /// Shows a one-button message window. isOK picks the OK look and MESS_OK, or the Cancel look
    /// and MESS_CANCEL, and messagewinfunc later reads mesisOK to decide where the tap leads.
    /// </summary>
    private void makemessagewin(string titlemessage,string imessage,bool isOK)
    {
        window_spr.PlayAnim((int)ANIM_.Win04);
        window_spr.transform.position = calcoffset(new Vector3(158, 180, floating_distance - 0.1f));
        window_spr.Hide(false);

        windowbtn_spr[0].transform.position = calcoffset(new Vector3(350, 378, floating_distance - 0.2f));
        windowbtn_spr[0].Hide(false);
        mesisOK = isOK;
        if (isOK)
        {
            windowbtn_spr[0].PlayAnim(isJP ? (int)ANIM_.WinOkOff : (int)ANIM_.WinOkOffE);
            winKind = WinKind_.MESS_OK;
        }
        else
        {
            windowbtn_spr[0].PlayAnim(isJP ? (int)ANIM_.WinCancelOff : (int)ANIM_.WinCancelOffE);
            winKind = WinKind_.MESS_CANCEL;
        }
        windowtext[0].Text = "[#FAFFFF]" + titlemessage;
        windowtext[0].transform.position = calcoffset(new Vector3(188, 196+langtextofsy, floating_distance - 0.2f));
        windowtext[0].Hide(false);

        windowtext[1].Text = "[#1C1C1C]" + imessage;

        // Comparing lengths before and after removing "\n" detects a multi-line body. A multi-line
        // body starts at y 272 instead of 286.
        if (windowtext[1].Text.Length == windowtext[1].Text.Replace("\n",string.Empty).Length)
        {
            windowtext[1].transform.position = calcoffset(new Vector3(214, 286 + langtextofsy, floating_distance - 0.2f));
        }
        else
        {
            windowtext[1].transform.position = calcoffset(new Vector3(214, 272 + langtextofsy, floating_distance - 0.2f));
        }
        windowtext[1].Hide(false);
    }
    /// <summary>
    /// Same window as makemessagewin, but it sets the MESS_*2 kinds, handled by messagewinfunc2,
    /// and zeroes timeouttime, which the search step counts up.
    /// </summary>
    private void makemessagewin2( string titlemessage, string imessage, bool isOK )
    {
        window_spr.PlayAnim((int)ANIM_.Win04);
        window_spr.transform.position = calcoffset(new Vector3(158, 180, floating_distance - 0.1f));
        window_spr.Hide(false);

        windowbtn_spr[0].transform.position = calcoffset(new Vector3(350, 378, floating_distance - 0.2f));
        windowbtn_spr[0].Hide(false);
        mesisOK = isOK;
        if (isOK)
        {
            windowbtn_spr[0].PlayAnim(isJP ? (int)ANIM_.WinOkOff : (int)ANIM_.WinOkOffE);
            winKind = WinKind_.MESS_OK2;
        }
        else
        {
            windowbtn_spr[0].PlayAnim(isJP ? (int)ANIM_.WinCancelOff : (int)ANIM_.WinCancelOffE);
            winKind = WinKind_.MESS_CANCEL2;
        }
        windowtext[0].Text = "[#FAFFFF]" + titlemessage;
        windowtext[0].transform.position = calcoffset(new Vector3(188, 196 + langtextofsy, floating_distance - 0.2f));
        windowtext[0].Hide(false);

        windowtext[1].Text = "[#1C1C1C]" + imessage;

        if (windowtext[1].Text.Length == windowtext[1].Text.Replace("\n", string.Empty).Length)
        {
            windowtext[1].transform.position = calcoffset(new Vector3(214, 286 + langtextofsy, floating_distance - 0.2f));
        }
        else
        {
            windowtext[1].transform.position = calcoffset(new Vector3(214, 272 + langtextofsy, floating_distance - 0.2f));
        }
        windowtext[1].Hide(false);
        timeouttime = 0.0f;
    }

    /// <summary>
    /// Opens the account-fetch window in front of the edit window. It uses a separate window_spr2
    /// at window2_distance with texts at 9.8, sets winKind to WAITGET, a 30-second limit and a
    /// reset retry timer. The dimming sheet is pulled forward so it covers the edit window while
    /// waitgetfunc runs.
    /// </summary>
    private void makemessagewin3()
    {
		window_spr2 = PackedSprite.Instantiate( PackedSprite.LoadFromResource( "prefabs/UI/UI_Mingle/UI_Mingle" ) );
		window_spr2.CalcCamera = CalcCamera.GetCamera;
		window_spr2.transform.position = calcoffset( new Vector3( 158, 180, window2_distance ) );
		window_spr2.PlayAnim( (int)ANIM_.Win04 );
		window_spr2.Hide( false );

		windowtext[0].Text = "[#FAFFFF]" + MENU_SYSTEM_.GetMessage(283);
		windowtext[0].transform.position = calcoffset(new Vector3(188, 196+langtextofsy, 9.8f));
		windowtext[0].Hide(false);
		windowtext[1].Text = "[#1C1C1C]" + MENU_SYSTEM_.GetMessage(284);
		windowtext[1].transform.position = calcoffset(new Vector3(214, 286+langtextofsy, 9.8f));
		windowtext[1].Hide(false);
		winKind = WinKind_.WAITGET;
		waitgettimeout = 30.0f;	//30秒待つ
        retrycounter = 0.0f;
        blackscreen_spr.SetOffset( new Vector3( 0, 0, -0.95f ) );
	}


    /// <summary>
    /// Turns the fetch window into an error window by adding btn_spr2 and switching to GETERR. flag
    /// picks the body: true after a timeout or a reported failure, false after the native fetch
    /// returned -1. geterrfunc destroys window_spr2 together with btn_spr2, so makemessagewin3 must
    /// have run first, as configwinfunc does for a reported failure.
    /// </summary>
    private void makegeterrwin(bool flag)
    {
		btn_spr2 = PackedSprite.Instantiate( PackedSprite.LoadFromResource( "prefabs/UI/UI_Mingle/UI_Mingle" ) );
		btn_spr2.CalcCamera = CalcCamera.GetCamera;
		btn_spr2.transform.position = calcoffset( new Vector3( 350, 378, 9.8f ) );
		btn_spr2.Hide( false );
		btn_spr2.PlayAnim( isJP ? (int)ANIM_.WinOkOff : (int)ANIM_.WinOkOffE );


		windowtext[0].Text = "[#FAFFFF]" + MENU_SYSTEM_.GetMessage(287);
		windowtext[0].transform.position = calcoffset(new Vector3(188, 196+langtextofsy, 9.8f));
		windowtext[0].Hide(false);
		if( flag ){
			windowtext[1].Text = "[#1C1C1C]" + MENU_SYSTEM_.GetMessage(288);
		} else {
			windowtext[1].Text = "[#1C1C1C]" + MENU_SYSTEM_.GetMessage(299);
		}
		windowtext[1].transform.position = calcoffset(new Vector3(214, 286+langtextofsy, 9.8f));
		windowtext[1].Hide(false);
		winKind = WinKind_.GETERR;
	}

    /// <summary>
    /// Polls the native profile each frame while the fetch window is up. A result of 1 with a
    /// non-empty id stores the name and comment in MiscParam, redraws the edit texts and closes the
    /// window. A result of -1 switches to the error window, and anything else retries _getAccount
    /// every 5 seconds. Without authorization the window closes at once, and after 30 seconds
    /// without success it becomes the timeout error.
    /// </summary>
    private void waitgetfunc()
    {
        bool getsuccess = false;
        if (isAuthed)
        {
            if (!isCommentDownload || !isIDDownload)
            {
                if (!isIDDownload)
                {
                    //まだ取得してないなら
                    {
                        if (_isComment() == 1)
                        {
                            string authinfo = _getComment();
                            authtwitterid = UITextControl.GetUserIDFromEngine(authinfo);
                            // An empty id leaves the window polling until the 30-second limit.
                            if (authtwitterid != string.Empty && authtwitterid != null)
                            {
                                isIDDownload = true;
                                isCommentDownload = true;
                                authtwittername = UITextControl.GetUserNameFromEngine(authinfo);
                                authcomment = UITextControl.GetUserCommentFromEngine(authinfo);

                                isTwitterAccount = true;

                                MiscParam.GetMiscParam.MyTwitterName = authtwittername;
                                MiscParam.GetMiscParam.MyComment = authcomment;

								TestFontSprite.iOSFontSetAreaUI(connect_text[0], 460, 256, isiPad);
								TestFontSprite.iOSFontSetAutoLF(connect_text[0], false);
								TestFontSprite.iOSFontSetAlignCenter(connect_text[0], false);
								TestFontSprite.iOSFontPrintForUI(connect_text[0], authtwittername, new Vector3(124, 216, floating_distance - 0.2f), Color.black);

								TestFontSprite.iOSFontSetAreaUI(connect_text[1], 460, 134, isiPad);
								TestFontSprite.iOSFontSetAutoLF(connect_text[1], true);
								TestFontSprite.iOSFontSetAlignCenter(connect_text[1], false);
								TestFontSprite.iOSFontPrintForUI(connect_text[1], authcomment, new Vector3(124, 322, floating_distance - 0.2f), new Color(0.1f, 0.1f, 0.1f, 1.0f));
								tweticon_spr.Hide( false );
                                getsuccess = true;
                            }
                        }
                        else if (_isComment() == -1)
                        {
                            makegeterrwin( false );
                            isTwitterAccount = false;
                            isAuthed = false;
                            tweticon_spr.Hide(true);
                            return;
                        }
                        else
                        {
                            //リトライ
                            retrycounter += Time.deltaTime;
                            if (retrycounter >= 5.0f)
                            {
                                retrycounter = 0.0f;
                                _getAccount();
                            }
                        }
                    }
                }

            }
        }
        if(!isAuthed)
        {
            getsuccess = true;
        }

        waitgettimeout -= Time.deltaTime;
        if (waitgettimeout <= 0.0f)
        {
            makegeterrwin(true);
            isTwitterAccount = false;
            isAuthed = false;
            tweticon_spr.Hide(true);
            return;
        }
        animcount++;
        // The body text blinks: with animcount modulo 30, values 0–19 show it and 20–29 hide it.
        if (animcount % (2 * 15) < 20 && !isMainScreen)
        {
            windowtext[1].Hide(false);
        }
        else
        {
            windowtext[1].Hide(true);
        }
        // Success destroys only window_spr2, then restores the edit window's titles and the sheet
        // offset.
        if (getsuccess)
        {
            //ウィンドウ消して設定画面に戻す
            Destroy( window_spr2.gameObject );

            windowtext[0].Text = "[#FAFFFF]" + MENU_SYSTEM_.GetMessage(272);
            windowtext[0].transform.position = calcoffset(new Vector3(126, 24 + langtextofsy, floating_distance - 0.2f));
            windowtext[0].Hide(false);
            windowtext[1].Text = "[#FAFFFF]" + MENU_SYSTEM_.GetMessage(273);
            windowtext[1].transform.position = calcoffset(new Vector3(176, 78 + langtextofsy, floating_distance - 0.2f));
            windowtext[1].Hide(false);
            winKind = WinKind_.CONFIG;
            blackscreen_spr.SetOffset( Vector3.zero );
        }
    }

    /// <summary>
    /// Waits for the OK tap on the error window. The tap destroys both fetch sprites and returns to
    /// the edit window, restoring its titles and the sheet offset.
    /// </summary>
    private void geterrfunc()
    {
        UnityEngine.Rect buttonpos = new Rect(350f, 378f, 260, 68);
        if (mUITouch.isClickRect(calctouchoffset(buttonpos)))
        {
            if (!mUITouch.isActiveRect(calctouchoffset(buttonpos)))
            {
                //ボタン戻る
                SoundManager.PlaySE(SoundManager.eSELabel.SE_UI_windowclose);

                //ウィンドウ消して設定画面に戻す
                Destroy( window_spr2.gameObject );
                Destroy( btn_spr2.gameObject );

                windowtext[0].Text = "[#FAFFFF]" + MENU_SYSTEM_.GetMessage(272);
                windowtext[0].transform.position = calcoffset(new Vector3(126, 24 + langtextofsy, floating_distance - 0.2f));
                windowtext[0].Hide(false);
                windowtext[1].Text = "[#FAFFFF]" + MENU_SYSTEM_.GetMessage(273);
                windowtext[1].transform.position = calcoffset(new Vector3(176, 78 + langtextofsy, floating_distance - 0.2f));
                windowtext[1].Hide(false);
                winKind = WinKind_.CONFIG;
                blackscreen_spr.SetOffset( Vector3.zero );
            }
            else
            {
                //ボタンON
                btn_spr2.PlayAnim( isJP ? (int)ANIM_.WinOkOn : (int)ANIM_.WinOkOnE );
            }
        }
        else
        {
            //ボタンオフ
            btn_spr2.PlayAnim( isJP ? (int)ANIM_.WinOkOff : (int)ANIM_.WinOkOffE );
        }
    }

    private void completewinfunc()   //フレンド登録完了ウィンドウを操作するかどうかのみ
    {
        UnityEngine.Rect buttonpos = new Rect(350f, 378f, 260, 68);
        if (mUITouch.isClickRect(calctouchoffset(buttonpos)))
        {
            if (!mUITouch.isActiveRect(calctouchoffset(buttonpos)))
            {
                // Checking mExitFlg keeps the return sound to a single play if the tap repeats
                // before Update consumes the flag.
                if (!mExitFlg)
                {
                    mExitFlg = true;
                    SoundManager.PlaySE(SoundManager.eSELabel.Menu_Msystem_return);
                }
                mUITouch.ResetState();
            }
        }
    }

    /// <summary>
    /// Runs the edit window each frame in three parts. First it checks all eight CBTN rectangles
    /// for taps and holds. Then, while still on the edit window, it polls the native profile in the
    /// background. Finally it turns a reported authorization failure into the error window. CLOSE,
    /// CANCEL, TWEETIN and OK return immediately, skipping the later parts on that frame.
    /// </summary>
    private void configwinfunc()
    {
        for (int i = 0; i < 8; i++)
        {
            if (mUITouch.isClickRect(calctouchoffset(new Rect(CBtnX[i], CBtnY[i], CBtnW[i], CBtnH[i]))))
            {
                if (!mUITouch.isActiveRect(calctouchoffset(new Rect(CBtnX[i], CBtnY[i], CBtnW[i], CBtnH[i]))))
                {
                    // Reset before acting, so no later button in this loop sees the same tap.
                    mUITouch.ResetState();
                    switch ((CBTN)i)
                    {
                        case CBTN.CLOSE:
                        case CBTN.CANCEL:
                            // Close and Cancel drop a new character choice: the saved charID is
                            // restored and the sprite rebuilt at its main-screen size and
                            // position. Other unsaved edits live only in inputstr and the auth
                            // fields and are not committed.
                            sendData.charID = MiscParam.GetMiscParam.charID;
                            chara_spr.Delete();
                            Destroy( chara_spr.gameObject );
							// The prefab number is charID / FRIENDANIMMAX + 1, padded to three
							// digits, and the animation is the remainder. Consecutive charIDs
							// therefore step through the animations of one prefab before moving to
							// the next.
							chara_spr =PackedSprite.Instantiate( PackedSprite.LoadFromResource( charaprefabfolder + ((sendData.charID / MiscParam.FRIENDANIMMAX) + 1).ToString( "000" ) ) );
							chara_spr.CalcCamera = CalcCamera.GetCamera;
                            chara_spr.PlayAnim(sendData.charID % MiscParam.FRIENDANIMMAX);
                            chara_spr.transform.position = calcoffset(new Vector3(charaposx, charaposy, 18.8f));
                            chara_spr.transform.localScale = new Vector3( 1.5f, 1.5f, 1 );
                            chara_spr.Hide(false);

                            for (int j = 0; j < 8; j++)
                            {
                                windowbtn_spr[j].Hide(true);
                            }
                            window_spr.Hide(true);
                            windowtext[0].Hide(true);
            				windowtext[1].Hide(true);
							TestFontSprite.iOSFontHide(connect_text[0], true);
							TestFontSprite.iOSFontHide(connect_text[1], true);
                            tweticon_spr.Hide(true);

                            isMainScreen = true;
                            hidecount = 1;
                            mOnAnimation = true;
                            detailreset();
                            SoundManager.PlaySE(SoundManager.eSELabel.SE_UI_windowclose);
                            return;
                        case CBTN.TWEETIN:
                            // Without authorization, the tap asks the native layer for it. If
                            // granted, it stores the account name, clears the download flags and
                            // opens the fetch window. With authorization, the tap toggles between
                            // showing the fetched account and the typed fields.
                            if( !isAuthed ){
                                SoundManager.PlaySE(SoundManager.eSELabel.SE_UI_windowopen);
                                isAuthed = _requestAuth();
                                if( isAuthed ){
                                    string tmpstr = _getAccount();
                                    authaccount = tmpstr;
                                    authcomment = string.Empty;
                                    isCommentDownload = false;
                                    isIDDownload = false;
                                    makemessagewin3();
                                }
                            }else{
                                isTwitterAccount = isTwitterAccount == true ? false : true;
								TestFontSprite.iOSFontSetAreaUI(connect_text[0], 460, 256, isiPad);
								TestFontSprite.iOSFontSetAutoLF(connect_text[0], false);
								TestFontSprite.iOSFontSetAlignCenter(connect_text[0], false);
								TestFontSprite.iOSFontSetAreaUI(connect_text[1], 460, 134, isiPad);
								TestFontSprite.iOSFontSetAutoLF(connect_text[1], true);
								TestFontSprite.iOSFontSetAlignCenter(connect_text[1], false);

                                if (isTwitterAccount)
                                {
                                    //ツイッターアカウントを使用する際の図

                                    TestFontSprite.iOSFontPrintForUI(connect_text[0], authtwittername, new Vector3(124, 216, floating_distance - 0.2f), Color.black);
                                    TestFontSprite.iOSFontPrintForUI(connect_text[1], authcomment, new Vector3(124, 322, floating_distance - 0.2f), Color.black);
                                    tweticon_spr.Hide(false);
                                }
                                else
                                {
									TestFontSprite.iOSFontPrintForUI(connect_text[0], inputstr[0], new Vector3(124, 216, floating_distance - 0.2f), Color.black);
									TestFontSprite.iOSFontPrintForUI(connect_text[1], inputstr[1], new Vector3(124, 322, floating_distance - 0.2f), Color.black);
                                    tweticon_spr.Hide(true);
                                }
                            }
                            return;
                        case CBTN.NAMEIN:
                            // Typing is disabled while the fetched account is in use. Update
                            // applies the keyboard result according to keyMode.
                            if (!isTwitterAccount)
                            {
                                keyboardstring = inputstr[0];
                                keyBoard = TouchScreenKeyboard.Open(keyboardstring,TouchScreenKeyboardType.Default);
                                mKeyboardFlg = true;
                                keyMode = KEYMODE_.MNAME;
                                SoundManager.PlaySE(SoundManager.eSELabel.Menu_Msystem_execute);
                            }
                            break;
                        case CBTN.COMMENTIN:
                            if (!isTwitterAccount)
                            {
                                keyboardstring = inputstr[1];
                                keyBoard = TouchScreenKeyboard.Open(keyboardstring, TouchScreenKeyboardType.Default);
                                mKeyboardFlg = true;
                                keyMode = KEYMODE_.MCOMMENT;
                                SoundManager.PlaySE(SoundManager.eSELabel.Menu_Msystem_execute);
                            }
                            break;
                        case CBTN.CSELL:
                            // Releasing an arrow ends its key repeat; the step itself already
                            // happened on the press.
                            repKeyKind = REPKEY.NONE;
                            break;
                        case CBTN.CSELR:
                            repKeyKind = REPKEY.NONE;
                            break;
                        // OK commits either the fetched account fields or the typed fields to
                        // MiscParam. It then copies them and the chosen charID into sendData, so
                        // the next exchange sends them.
                        case CBTN.OK:
                            if (isTwitterAccount)
                            {
                                MiscParam.GetMiscParam.MyAccount = authaccount;
                                MiscParam.GetMiscParam.MyComment = authcomment;
                                MiscParam.GetMiscParam.IsUseTwitter = true;
                                MiscParam.GetMiscParam.MyTwitterID = authtwitterid;
                                MiscParam.GetMiscParam.MyTwitterName = authtwittername;
                            }
                            else
                            {
                                MiscParam.GetMiscParam.MyAccount = inputstr[0];
                                MiscParam.GetMiscParam.MyComment = inputstr[1];
                                MiscParam.GetMiscParam.IsUseTwitter = false;
                                MiscParam.GetMiscParam.MyTwitterID = string.Empty;
                                MiscParam.GetMiscParam.MyTwitterName = string.Empty;
                            }
                            sendData.name = MiscParam.GetMiscParam.MyAccount;
                            sendData.comment = MiscParam.GetMiscParam.MyComment;
                            sendData.isTwitter = MiscParam.GetMiscParam.IsUseTwitter;
                            sendData.twittername = MiscParam.GetMiscParam.MyTwitterName;
                            sendData.twitterID = MiscParam.GetMiscParam.MyTwitterID;
                            MiscParam.GetMiscParam.charID = sendData.charID;
                            chara_spr.transform.position = calcoffset(new Vector3(charaposx, charaposy, 18.8f));
                            for (int j = 0; j < 8; j++)
                            {
                                windowbtn_spr[j].Hide(true);
                            }
                            window_spr.Hide(true);
                            windowtext[0].Hide(true);
                            windowtext[1].Hide(true);
							TestFontSprite.iOSFontHide( connect_text[0], true );
							TestFontSprite.iOSFontHide( connect_text[1], true );
                            tweticon_spr.Hide(true);

                            isMainScreen = true;
                            hidecount = 1;
                            mOnAnimation = true;
                            detailreset();
                            SoundManager.PlaySE(SoundManager.eSELabel.Menu_Msystem_execute);
                            return;
                    }
                    // Buttons that broke out of the switch return to their idle look.
                    windowbtn_spr[i].PlayAnim(isJP ? CBtnOff[i] : CBtnOffE[i]);
                    mUITouch.ResetState();
                }
                else
                {
                    switch ((CBTN)i)
                    {
                        case CBTN.CSELL:
                            // On the first frame of a hold, repKeyKind is not yet LEFT, so the
                            // step happens at once and a 0.5 s wait is set. Later frames subtract
                            // deltaTime and step when the wait reaches 0, then add 0.08 s. Thanks
                            // to the short-circuit, the wait is only decremented once the kind
                            // already matches.
                            if (repKeyKind != REPKEY.LEFT || (repKeyKind == REPKEY.LEFT && (repeatwait -= Time.deltaTime) <= 0.0f))
                            {
                                SoundManager.PlaySE(SoundManager.eSELabel.Menu_Msystem_cursor);

                                // Wraps from 0 to FRIENDCHARAIDMAX - 1.
                                if (sendData.charID > 0)
                                {
                                    sendData.charID--;
                                }
                                else
                                {
                                    sendData.charID = (ushort)(MiscParam.FRIENDCHARAIDMAX - 1);
                                }
                                // The sprite is destroyed and recreated because a different charID
                                // can need a different prefab.
                                chara_spr.Delete();
                                Destroy( chara_spr.gameObject );
                                chara_spr = PackedSprite.Instantiate( PackedSprite.LoadFromResource( charaprefabfolder + ( ( sendData.charID / MiscParam.FRIENDANIMMAX ) + 1 ).ToString( "000" ) ) );
                                chara_spr.CalcCamera = CalcCamera.GetCamera;
                                chara_spr.PlayAnim( sendData.charID % MiscParam.FRIENDANIMMAX );
                                chara_spr.transform.position = calcoffset(new Vector3(charawinposx, charawinposy, floating_distance - 0.2f));
                                chara_spr.transform.localScale = new Vector3( 1.5f, 1.5f, 1 );
                                chara_spr.Hide(false);

                                if (repKeyKind != REPKEY.LEFT)
                                {
                                    repKeyKind = REPKEY.LEFT;
                                    repeatwait = FirstRepeatCount;
                                }
                                else
                                {
                                    repeatwait += RepeatCount;
                                }
                            }
                            break;
                        case CBTN.CSELR:
                            if (repKeyKind != REPKEY.RIGHT || (repKeyKind == REPKEY.RIGHT && (repeatwait -= Time.deltaTime) <= 0.0f))
                            {
                                SoundManager.PlaySE(SoundManager.eSELabel.Menu_Msystem_cursor);
                                sendData.charID++;
                                // Wraps from FRIENDCHARAIDMAX - 1 back to 0.
                                if (sendData.charID >= MiscParam.FRIENDCHARAIDMAX)
                                {
                                    sendData.charID = 0;
                                }
                                chara_spr.Delete();
                                Destroy( chara_spr.gameObject );
								chara_spr = PackedSprite.Instantiate( PackedSprite.LoadFromResource( charaprefabfolder + ( ( sendData.charID / MiscParam.FRIENDANIMMAX ) + 1 ).ToString( "000" ) ) );
								chara_spr.CalcCamera = CalcCamera.GetCamera;
                                chara_spr.PlayAnim( sendData.charID % MiscParam.FRIENDANIMMAX );
                                chara_spr.transform.position = calcoffset(new Vector3(charawinposx, charawinposy, floating_distance - 0.2f));
                                chara_spr.transform.localScale = new Vector3( 1.5f, 1.5f, 1 );
                                chara_spr.Hide(false);

                                if (repKeyKind != REPKEY.RIGHT)
                                {
                                    repKeyKind = REPKEY.RIGHT;
                                    repeatwait = FirstRepeatCount;
                                }
                                else
                                {
                                    repeatwait += RepeatCount;
                                }
                            }
                            break;
                    }
                    // The name and comment buttons show no pressed look while the fetched account
                    // is in use, matching their disabled taps.
                    if( ( i != (int)CBTN.NAMEIN && i != (int)CBTN.COMMENTIN ) || !isTwitterAccount )
                    {
                        windowbtn_spr[i].PlayAnim(isJP ? CBtnOn[i] : CBtnOnE[i]);
                    }
                }
            }
            else
            {
                if ((i == (int)CBTN.CSELL && repKeyKind == REPKEY.LEFT) || (i == (int)CBTN.CSELR && repKeyKind == REPKEY.RIGHT))
                {
                    //ボタンから離れていたらタップ終わり
                    repKeyKind = REPKEY.NONE;
                }
                windowbtn_spr[i].PlayAnim(isJP ? CBtnOff[i] : CBtnOffE[i]);
            }
        }

        if (isAuthed)
        {
            if (!isCommentDownload || !isIDDownload)
            {
                // Background fetch runs only while the edit window is active and help is closed.
                // It updates MiscParam and, when the account option is on, the texts in the
                // window's areas. Unlike waitgetfunc, a -1 here only clears isAuthed.
                if (!isMainScreen && winKind == WinKind_.CONFIG && !mIsHelpWinOpen)
                {       //設定画面でヘルプを開いていなかったら
                    if (!isIDDownload)
                    {
                        //まだ取得してないなら
                        {
                            if (_isComment() == 1)
                            {
                                string authinfo = _getComment();
                                authtwitterid = UITextControl.GetUserIDFromEngine(authinfo);
                                if (authtwitterid != string.Empty && authtwitterid != null)
                                {
                                    isIDDownload = true;
                                    isCommentDownload = true;
                                    authtwittername = UITextControl.GetUserNameFromEngine(authinfo);
                                    authcomment = UITextControl.GetUserCommentFromEngine(authinfo);

                                    MiscParam.GetMiscParam.MyTwitterName = authtwittername;
                                    MiscParam.GetMiscParam.MyComment = authcomment;

                                    if (isTwitterAccount)
                                    {
										TestFontSprite.iOSFontSetAreaUI(connect_text[0], 460, 256, isiPad);
										TestFontSprite.iOSFontSetAutoLF(connect_text[0], false);
										TestFontSprite.iOSFontSetAlignCenter(connect_text[0], false);
										TestFontSprite.iOSFontPrintForUI(connect_text[0], authtwittername, new Vector3(124, 216, floating_distance - 0.2f), Color.black);

										TestFontSprite.iOSFontSetAreaUI(connect_text[1], 460, 134, isiPad);
										TestFontSprite.iOSFontSetAutoLF(connect_text[1], true);
										TestFontSprite.iOSFontSetAlignCenter(connect_text[1], false);
										TestFontSprite.iOSFontPrintForUI(connect_text[1], authcomment, new Vector3(124, 322, floating_distance - 0.2f), new Color(0.1f, 0.1f, 0.1f, 1.0f));
                                        tweticon_spr.Hide(false);
                                    }
                                }
                            }
                            else if (_isComment() == -1)
                            {
                                isAuthed = false;
                            }
                            else
                            {
                                //リトライ
                                retrycounter += Time.deltaTime;
                                if (retrycounter >= 5.0f)
                                {
                                    retrycounter = 0.0f;
                                    _getAccount();
                                }
                            }
                        }
                    }
                }
            }
        }
        // A native failure while unauthorized opens the fetch window, at once replaces its body
        // with the error, then acknowledges the failure with _resumeFailed.
        if (!isAuthed && _isFailed())
        {
			makemessagewin3();
			makegeterrwin( true );
            _resumeFailed();
        }
    }

    /// <summary>
    /// Handles the one-button message windows. With OK the tap opens the edit window; with Cancel
    /// it returns to the main screen and refreshes the profile texts.
    /// </summary>
    private void messagewinfunc()
    {
        UnityEngine.Rect buttonpos = new Rect(350f, 378f, 260, 68);
        if (mUITouch.isClickRect(calctouchoffset(buttonpos)))
        {
            if (!mUITouch.isActiveRect(calctouchoffset(buttonpos)))
            {
                //ボタン動かない
                if (mesisOK)
                {
                    //ログウィンドウのOKだったらシーン移動
                    window_spr.Hide(true);
                    windowbtn_spr[0].Hide(true);
                    windowtext[0].Hide(true);
                    windowtext[1].Hide(true);
                    makeconfigwin();
                    SoundManager.PlaySE(SoundManager.eSELabel.Menu_Msystem_execute);
                }
                else
                {
                    window_spr.Hide(true);
                    windowbtn_spr[0].Hide(true);
                    windowtext[0].Hide(true);
                    windowtext[1].Hide(true);

                    isMainScreen = true;
                    mOnAnimation = true;
                    hidecount = 1;
                    detailreset();
                    SoundManager.PlaySE(SoundManager.eSELabel.SE_UI_windowclose);
                }
                mUITouch.ResetState();
            }
            else
            {
                //ボタンがONになってる
                if (mesisOK)
                {
                    windowbtn_spr[0].PlayAnim(isJP ? (int)ANIM_.WinOkOn : (int)ANIM_.WinOkOnE);
                }
                else
                {
                    windowbtn_spr[0].PlayAnim(isJP ? (int)ANIM_.WinCancelOn : (int)ANIM_.WinCancelOnE);
                }

            }
        }
        else
        {
            //ボタンがOFFになってる
            if (mesisOK)
            {
                windowbtn_spr[0].PlayAnim(isJP ? (int)ANIM_.WinOkOff : (int)ANIM_.WinOkOffE);
            }
            else
            {
                windowbtn_spr[0].PlayAnim(isJP ? (int)ANIM_.WinCancelOff : (int)ANIM_.WinCancelOffE);
            }
        }
    }

    /// <summary>
    /// Handles the search window. A tap on its button closes the peer session and returns to the
    /// main screen at any step; otherwise the commstep state machine runs the exchange. Each step
    /// advances, resends, or on failure closes the session and rewrites the texts to an error,
    /// moving to step 4 where only the button remains.
    /// </summary>
    private void messagewinfunc2()
    {
        //  通信受け取り　終了までのオブジェクトがアクティブのまま
        UnityEngine.Rect buttonpos = new Rect(350f, 378f, 260, 68);
        if (mUITouch.isClickRect(calctouchoffset(buttonpos)))
        {
            if (!mUITouch.isActiveRect(calctouchoffset(buttonpos)))
            {
                //ボタン動かない
                SoundManager.PlaySE(SoundManager.eSELabel.SE_UI_windowclose);
                window_spr.Hide(true);
                windowbtn_spr[0].Hide(true);
                windowtext[0].Hide(true);
                windowtext[1].Hide(true);
                isMainScreen = true;
                mOnAnimation = true;
                hidecount = 1;
                mUITouch.ResetState();
                detailreset();
                CommRaw.GameKitControl.CommClose();
            }
            else
            {
                //ボタンがONになってる
                if (mesisOK)
                {
                    windowbtn_spr[0].PlayAnim(isJP ? (int)ANIM_.WinOkOn : (int)ANIM_.WinOkOnE);
                }
                else
                {
                    windowbtn_spr[0].PlayAnim(isJP ? (int)ANIM_.WinCancelOn : (int)ANIM_.WinCancelOnE);
                }

            }
        }
        else
        {
            //ボタンがOFFになってる
            if (mesisOK)
            {
                windowbtn_spr[0].PlayAnim(isJP ? (int)ANIM_.WinOkOff : (int)ANIM_.WinOkOffE);
            }
            else
            {
                windowbtn_spr[0].PlayAnim(isJP ? (int)ANIM_.WinCancelOff : (int)ANIM_.WinCancelOffE);
            }
        }

        //交換する関数
        switch (commstep)
        {
            // Step 0 waits up to 60 seconds for a peer, counted in timeouttime, which
            // makemessagewin2 zeroed. On connection it sends the profile once and moves to step 1.
            case 0:
                //相手検索中
                if (CommRaw.GameKitControl.CommCheckPeer())
                {
                    //相手GET
                    CommRaw.GameKitControl.CommSendPeer(sendData);  //1回送っておく

                    windowtext[0].Text = "[#FAFFFF]" + MENU_SYSTEM_.GetMessage(278);
                    commstep = 1;
                    retrycount = 0.0f;
                    timeouttime = 0.0f;
                }
                else
                {
                    timeouttime += Time.deltaTime;
                    if (timeouttime >= 60.0f)
                    {
                        //1分検索して相手が見つからなかったら
                        CommRaw.GameKitControl.CommClose();
                        windowtext[0].Text = "[#FAFFFF]" + MENU_SYSTEM_.GetMessage(287);
                        windowtext[1].Text = "[#1C1C1C]" + MENU_SYSTEM_.GetMessage(300);
                        if (windowtext[1].Text.Length == windowtext[1].Text.Replace("\n", string.Empty).Length)
                        {
                            windowtext[1].transform.position = calcoffset(new Vector3(214, 286 + langtextofsy, floating_distance - 0.2f));
                        }
                        else
                        {
                            windowtext[1].transform.position = calcoffset(new Vector3(214, 272 + langtextofsy, floating_distance - 0.2f));
                        }
                        // Setting mesisOK here only switches the button to the OK look;
                        // messagewinfunc2 handles the tap the same way either way.
                        mesisOK = true;
                        commstep = 4;
                    }
                }
                break;
            case 1:
                //交換データ取得中
                int recieveflg = CommRaw.GameKitControl.CommCheckFriendData();
                switch (recieveflg)
                {
                    case 1:   //先にデータもらってる

                        receiveData = CommRaw.GameKitControl.CommGetExchangeData();
                        // Peer data is validated before anything is stored, and invalid data ends
                        // the exchange with the error text.
                        if (!IsValidExchangeData(receiveData))
                        {
                            CommRaw.GameKitControl.CommClose();
                            windowtext[0].Text = "[#FAFFFF]" + MENU_SYSTEM_.GetMessage(279);
                            windowtext[1].Text = "[#1C1C1C]" + MENU_SYSTEM_.GetMessage(280);
                            mesisOK = true;
                            commstep = 4;
                            break;
                        }

                        // Tells the peer this side has its data, then waits in step 2 for the
                        // peer's confirmation.
                        CommRaw.GameKitControl.CommStateSend(true);
                        commstep = 2;
                        retrycount = 0.0f;
                        timeouttime = 0.0f;
                        break;
                    case 2:   //先に終わらせてる
                        //受信データGET
                        receiveData = CommRaw.GameKitControl.CommGetExchangeData();
                        if (!IsValidExchangeData(receiveData))
                        {
                            CommRaw.GameKitControl.CommClose();
                            windowtext[0].Text = "[#FAFFFF]" + MENU_SYSTEM_.GetMessage(279);
                            windowtext[1].Text = "[#1C1C1C]" + MENU_SYSTEM_.GetMessage(280);
                            mesisOK = true;
                            commstep = 4;
                            break;
                        }

                        CommRaw.GameKitControl.CommStateSend(true);
                        // The peer already finished, so step 2 is skipped for the 30-frame closing
                        // countdown.
                        waitcount = 30;
                        commstep = 3;
                        break;
                    case -1:         //サーバー不正
                        CommRaw.GameKitControl.CommClose();
                        windowtext[0].Text = "[#FAFFFF]" + MENU_SYSTEM_.GetMessage(279);
                        windowtext[1].Text = "[#1C1C1C]" + MENU_SYSTEM_.GetMessage(280);
                        mesisOK = true;
                        commstep = 4;
                        break;
                    case -2:  //サーバーリトライ
                        CommRaw.GameKitControl.CommSendPeer(sendData);
                        break;
                    default:
                        retrycount += Time.deltaTime;
                        if (retrycount >= 1.0f)
                        {
                            retrycount = 0.0f;
                            CommRaw.GameKitControl.CommSendPeer(sendData);
                        }
                        timeouttime += Time.deltaTime;
                        if (timeouttime >= 30.0f)
                        {
                            //30秒経過で通信失敗
                            CommRaw.GameKitControl.CommClose();
                            windowtext[0].Text = "[#FAFFFF]" + MENU_SYSTEM_.GetMessage(279);
                            windowtext[1].Text = "[#1C1C1C]" + MENU_SYSTEM_.GetMessage(280);
                            mesisOK = true;
                            commstep = 4;
                        }
                        break;
                }
                break;
            case 2:
                //完了データ取得中
                int recieveflg2 = CommRaw.GameKitControl.CommCheckFriendData();
                switch (recieveflg2)
                {
                    case 2:   //受信終了
                        CommRaw.GameKitControl.CommStateSend(true);
                        waitcount = 30;
                        commstep = 3;
                        break;
                    case -1:         //サーバー不正
                        CommRaw.GameKitControl.CommClose();
                        windowtext[0].Text = "[#FAFFFF]" + MENU_SYSTEM_.GetMessage(279);
                        windowtext[1].Text = "[#1C1C1C]" + MENU_SYSTEM_.GetMessage(280);
                        mesisOK = true;
                        commstep = 4;
                        break;
                    case -2:  //サーバーリトライ
                        CommRaw.GameKitControl.CommSendPeer(sendData);
                        break;
                    case 0:
                        retrycount += Time.deltaTime;
                        if (retrycount >= 1.0f)
                        {
                            retrycount = 0.0f;
                            CommRaw.GameKitControl.CommStateSend(true);
                        }
                        timeouttime += Time.deltaTime;
                        if (timeouttime >= 30.0f)
                        {
                            //30秒経過で通信失敗
                            CommRaw.GameKitControl.CommClose();
                            windowtext[0].Text = "[#FAFFFF]" + MENU_SYSTEM_.GetMessage(279);
                            windowtext[1].Text = "[#1C1C1C]" + MENU_SYSTEM_.GetMessage(280);
                            mesisOK = true;
                            commstep = 4;
                        }
                        break;
                }
                break;
            case 3:
                //完了送信中ならカウントダウン
                if (waitcount > 0)
                {
                    waitcount--;
                    if (waitcount == 10)
                    {
                        //10フレームたったら再送
                        CommRaw.GameKitControl.CommStateSend(true);
                    }
                }
                else
                {
                    window_spr.Hide(true);
                    windowbtn_spr[0].Hide(true);
                    windowtext[0].Hide(true);
                    windowtext[1].Hide(true);

                    isMainScreen = true;
                    mOnAnimation = true;
                    hidecount = 1;
                    mUITouch.ResetState();
                    detailreset();
                    CommRaw.GameKitControl.CommClose();
                    receivedataupdate();
                }
                break;
            // Step 4 does nothing until the button is tapped.
            case 4:
                break;
        }

        // Same 20-of-30-frame blink as the fetch window.
        animcount++;
        if (animcount % (2 * 15) < 20 && !isMainScreen)
        {
            windowtext[1].Hide(false);
        }
        else
        {
            windowtext[1].Hide(true);
        }
    }
    /// <summary>
    /// Opens the help window. It activates and places the eleven help sprites from the hwin tables,
    /// stretches the middle frame, and sets the title, body and three plate titles. It then lets
    /// HelpWindowUpdate apply the current helpPage. Setting mIsHelpWinOpen also makes hidedraw dim
    /// the main screen behind it.
    /// </summary>
    private void HelpWindowSet()
    {
        mIsHelpWinOpen = true;

        hidecount = 1.0f;
        mOnAnimation = true;
        for (int i = 0; i < (int)HELPOBJ_.MAX; i++)
        {
            helpwin_spr[i].gameObject.active = true;
            helpwin_spr[i].transform.position = calcoffset(new Vector3(hwinx[i], hwiny[i], floating_distance - 0.03f + hwind[i]));
            // Index 10 is TOPBTN, whose idle animation has a non-Japanese variant.
            if (i == 10 && !isJP)
            {
                helpwin_spr[i].PlayAnim((int)ANIMHLP_.HelpTopLckE);
            }
            else
            {
                helpwin_spr[i].PlayAnim(hwina[i]);
            }
            helpwin_spr[i].Hide(false);

            if (i == (int)HELPOBJ_.FRAMEMID)
            {
                // The middle frame piece is stretched 102 times vertically between the top and
                // bottom pieces.
                helpwin_spr[i].transform.localScale = new Vector3(1, 102f, 1);
            }
        }
        helpwintext[(int)HELPTEXT_.TITLE].gameObject.active = true;
        helpwintext[(int)HELPTEXT_.TITLE].Text = "[#000000]" + MENU_HELPMESS_.GetMessage(63);
        helpwintext[(int)HELPTEXT_.TITLE].transform.position = calcoffset(new Vector3(128, 22+langtextofsy, floating_distance - 0.03f));
        helpwintext[(int)HELPTEXT_.TITLE].Hide(false);

        helpwintext[(int)HELPTEXT_.COMMNENT].gameObject.active = true;
        helpwintext[(int)HELPTEXT_.COMMNENT].Text = "[#000000]" + MENU_HELPMESS_.GetMessage(70);
        helpwintext[(int)HELPTEXT_.COMMNENT].transform.position = calcoffset(new Vector3(154, 74+langtextofsy, floating_distance - 0.03f));
        helpwintext[(int)HELPTEXT_.COMMNENT].Hide(false);

        if (!isJP)
        {
            // Non-Japanese body text wraps at 692 layout units, scaled to the screen width.
            helpwintext[(int)HELPTEXT_.COMMNENT].maxWidth = 692f * mBaseScaleW;
        }

        for (int i = 0; i < 3; i++)
        {
            helpwintext[(int)HELPTEXT_.BTN2TITLE + i].gameObject.active = true;
            helpwintext[(int)HELPTEXT_.BTN2TITLE + i].SetAnchor(SpriteText.Anchor_Pos.Upper_Center);
            helpwintext[(int)HELPTEXT_.BTN2TITLE + i].SetAlignment(SpriteText.Alignment_Type.Center);
            // Plate i takes its title from message 63 + jumppage[i], that is 64–66. Only the first
            // line is kept when the title contains "\n".
            string titlestr = MENU_HELPMESS_.GetMessage(63 + jumppage[i]);
            if (titlestr.Replace("\n", string.Empty).Length != titlestr.Length)
            {
                //改行予約文字が含まれていたら
                titlestr = titlestr.Split('\n')[0];  //文字列の前方一致部分だけ使う
            }
            helpwintext[(int)HELPTEXT_.BTN2TITLE + i].Text = "[#1C1C1C]" + titlestr;
			// x + 183 is the middle of a 366-wide plate, matching the upper-centre anchor set
			// above.
			helpwintext[(int)HELPTEXT_.BTN2TITLE + i].transform.position = calcoffset(new Vector3(hwinx[i + 4] + 183, hwiny[i + 4] + 33-8 + langtextofsy, floating_distance - 0.06f));
			helpwintext[(int)HELPTEXT_.BTN2TITLE + i].Hide(false);
        }
        HelpWindowUpdate();

    }

    /// <summary>
    /// Refreshes the title (message 63 + helpPage, line breaks removed) and the body (70 +
    /// helpPage) for the current page. It shows the plates and frame only on page 0 and locks
    /// whichever arrow cannot move further.
    /// </summary>
    private void HelpWindowUpdate()
    {
        {
            helpwintext[(int)HELPTEXT_.TITLE].Text = "[#000000]" + MENU_HELPMESS_.GetMessage( 63 + helpPage ).Replace("\n", string.Empty);
            string msg = MENU_HELPMESS_.GetMessage( 70 + helpPage );
            // A body that already starts with '[' carries its own colour tag, so the default dark
            // tag is prepended only otherwise.
            if( msg.ToCharArray()[0] == '[' ) {
                helpwintext[(int)HELPTEXT_.COMMNENT].Text = msg;
            } else {
                helpwintext[(int)HELPTEXT_.COMMNENT].Text = "[#1C1C1C]" + msg;
            }
        }

        if (helpPage == 0)
        {
            for (int i = 0; i < 3; i++)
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
            for (int i = 0; i < 3; i++)
            {
                helpwin_spr[(int)HELPOBJ_.PAGEBTN2 + i].gameObject.active = false;
                helpwintext[(int)HELPTEXT_.BTN2TITLE + i].gameObject.active = false;
            }
            helpwin_spr[(int)HELPOBJ_.FRAMETOP].gameObject.active = false;
            helpwin_spr[(int)HELPOBJ_.FRAMEMID].gameObject.active = false;
            helpwin_spr[(int)HELPOBJ_.FRAMEBTM].gameObject.active = false;
        }
        if (helpPage == 0)
        {
            helpwin_spr[(int)HELPOBJ_.LEFTBTN].PlayAnim((int)ANIMHLP_.HelpLeftLck);
        }
        // HELP_PAGE_MAX is 4, so page 3 is the last and locks the right arrow.
        if (helpPage == HELP_PAGE_MAX - 1)
        {
            helpwin_spr[(int)HELPOBJ_.RIGHTBTN].PlayAnim((int)ANIMHLP_.HelpRightLck);
        }
    }

    /// <summary>
    /// Deactivates every help sprite and text and starts the fade back to the main screen; helpPage
    /// is kept.
    /// </summary>
    private void HelpWindowClose()
    {
        mIsHelpWinOpen = false;
        hidecount = 1.0f;
        mOnAnimation = true;
        {
            for (int i = 0; i < (int)HELPOBJ_.MAX; i++)
            {
                helpwin_spr[i].gameObject.active = false;
            }
            for (int i = 0; i < (int)HELPTEXT_.MAX; i++)
            {
                helpwintext[i].gameObject.active = false;
            }
        }
    }

    /// <summary>
    /// Handles help input. The close button always works, the left arrow and top-page button only
    /// above page 0, the right arrow only below the last page, and the three plates only on page 0.
    /// </summary>
    private void helpwindowfunc()
    {
        UnityEngine.Rect buttonpos;     //判定範囲保持用
        buttonpos = new Rect(760, 16f, 92, 52);
        if (mUITouch.isClickRect(calctouchoffset(buttonpos)))
        {
            if (!mUITouch.isActiveRect(calctouchoffset(buttonpos)))
            {
                //ボタン戻る
                SoundManager.PlaySE(SoundManager.eSELabel.SE_UI_windowclose);
                HelpWindowClose();
                mUITouch.ResetState();
            }
            else
            {
                //ボタンON
                helpwin_spr[(int)HELPOBJ_.CLOSEBTN].PlayAnim((int)ANIMHLP_.HelpCloseOn);
            }
        }
        else
        {
            //ボタンオフ
            helpwin_spr[(int)HELPOBJ_.CLOSEBTN].PlayAnim((int)ANIMHLP_.HelpCloseOff);
        }

        if (helpPage > 0)
        {
            buttonpos = new Rect(108, 574f, 132, 48);
            if (mUITouch.isClickRect(calctouchoffset(buttonpos)))
            {
                if (!mUITouch.isActiveRect(calctouchoffset(buttonpos)))
                {
                    //ボタン戻る
                    SoundManager.PlaySE(SoundManager.eSELabel.SE_UI_pagechange);
                    helpPage--;
                    HelpWindowUpdate();
                    // Reaching page 0 locks both the left arrow and the top-page button.
                    if (helpPage == 0)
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
                    //ボタンON
                    helpwin_spr[(int)HELPOBJ_.LEFTBTN].PlayAnim((int)ANIMHLP_.HelpLeftOn);
                }
            }
            else
            {
                //ボタンオフ
                helpwin_spr[(int)HELPOBJ_.LEFTBTN].PlayAnim((int)ANIMHLP_.HelpLeftOff);
            }

            buttonpos = new Rect(604, 16f, 140, 52);
            if (mUITouch.isClickRect(calctouchoffset(buttonpos)))
            {
                if (!mUITouch.isActiveRect(calctouchoffset(buttonpos)))
                {
                    //ボタン戻る
                    SoundManager.PlaySE(SoundManager.eSELabel.Menu_Msystem_execute);
                    helpPage=0;
                    HelpWindowUpdate();
                    helpwin_spr[(int)HELPOBJ_.LEFTBTN].PlayAnim((int)ANIMHLP_.HelpLeftLck);
                    helpwin_spr[(int)HELPOBJ_.TOPBTN].PlayAnim(isJP ? (int)ANIMHLP_.HelpTopLck : (int)ANIMHLP_.HelpTopLckE);
                    mUITouch.ResetState();
                }
                else
                {
                    //ボタンON
                    helpwin_spr[(int)HELPOBJ_.TOPBTN].PlayAnim(isJP ? (int)ANIMHLP_.HelpTopOn : (int)ANIMHLP_.HelpTopOnE);
                }
            }
            else
            {
                //ボタンオフ
                if (helpPage == 0)
                {
                    helpwin_spr[(int)HELPOBJ_.TOPBTN].PlayAnim(isJP ? (int)ANIMHLP_.HelpTopLck : (int)ANIMHLP_.HelpTopLckE);
                }
                else
                {
                    helpwin_spr[(int)HELPOBJ_.TOPBTN].PlayAnim(isJP ? (int)ANIMHLP_.HelpTopOff : (int)ANIMHLP_.HelpTopOffE);
                }
            }


        }

        if (helpPage < HELP_PAGE_MAX - 1)
        {
            buttonpos = new Rect(720, 574f, 132, 48);
            if (mUITouch.isClickRect(calctouchoffset(buttonpos)))
            {
                if (!mUITouch.isActiveRect(calctouchoffset(buttonpos)))
                {
                    //ボタン戻る
                    SoundManager.PlaySE(SoundManager.eSELabel.SE_UI_pagechange);
                    helpPage++;
                    HelpWindowUpdate();
                    if (helpPage == HELP_PAGE_MAX - 1)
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
                    //ボタンON
                    helpwin_spr[(int)HELPOBJ_.RIGHTBTN].PlayAnim((int)ANIMHLP_.HelpRightOn);
                }
            }
            else
            {
                //ボタンオフ
                helpwin_spr[(int)HELPOBJ_.RIGHTBTN].PlayAnim((int)ANIMHLP_.HelpRightOff);
            }
        }

        if (helpPage == 0)
        {
            for (int i = 0; i < 3; i++)
            {
            	if( mUITouch.isClickRect( calctouchoffset( new Rect( hwinx[i + 4], hwiny[i + 4], 366, 92 ) ) ) ){
            		if( !mUITouch.isActiveRect( calctouchoffset( new Rect( hwinx[i+4], hwiny[i+4], 366, 92 ) ) ) ){
						SoundManager.PlaySE( SoundManager.eSELabel.Menu_Msystem_execute );
	                    // A plate jumps to its page from jumppage, which is 1, 2 or 3.
	                    helpPage = jumppage[i];
	                    helpwin_spr[(int)HELPOBJ_.PAGEBTN2 + i].PlayAnim((int)ANIMHLP_.HelpPlateOff);
	                    HelpWindowUpdate();
	                    mUITouch.ResetState();
	                } else {
	                	helpwin_spr[(int)HELPOBJ_.PAGEBTN2 + i].PlayAnim( (int)ANIMHLP_.HelpPlateOn );
						// While the plate is pressed, its title shifts 2 units right and down; the
						// branch below puts it back when the touch leaves.
						helpwintext[(int)HELPTEXT_.BTN2TITLE + i].transform.position = calcoffset( new Vector3( hwinx[i + 4] + 183 + 2, hwiny[i + 4] + 33 - 8 + 2 + langtextofsy, floating_distance - 0.06f ) );
	                }
                } else {
                    helpwin_spr[(int)HELPOBJ_.PAGEBTN2 + i].PlayAnim((int)ANIMHLP_.HelpPlateOff);
					helpwintext[(int)HELPTEXT_.BTN2TITLE + i].transform.position = calcoffset( new Vector3( hwinx[i + 4] + 183, hwiny[i + 4] + 33 - 8 + langtextofsy, floating_distance - 0.06f ) );
                }
            }
        }
    }


    /// <summary>
    /// Runs every frame to drive the dim fade. While hidecount is between 1 and 8, the sheet's
    /// alpha rises as hidecount / 8 when a window or help opens, or falls as (8 - hidecount) / 8
    /// when returning to the main screen. hidecount grows by 240 per second, so at 60 fps it goes
    /// 1, 5, 8 (clamped) over three frames. At 8 the sheet is hidden or left at alpha 1, hidecount
    /// returns to 0, and mOnAnimation clears so Update accepts input again.
    /// </summary>
    private void hidedraw()
    {
        if (hidecount > 8f)
        {
            hidecount = 8f;
        }

        if (hidecount > 0)
        {
            if (!isMainScreen || mIsHelpWinOpen)
            {
                blackscreen_spr.SetColor( new Color( 0.5f, 0.5f, 0.5f, hidecount / 8f ) );
            }
            else
            {
                blackscreen_spr.SetColor( new Color( 0.5f, 0.5f, 0.5f, ( 8f - hidecount ) / 8f ) );
            }
            blackscreen_spr.Hide(false);
            if (hidecount >= 8f)
            {
                if (isMainScreen && !mIsHelpWinOpen)
                {
                    blackscreen_spr.Hide(true);
                }
                else
                {
                    blackscreen_spr.SetColor( new Color( 0.5f, 0.5f, 0.5f, 1 ) );
                }
                hidecount = 0;
                mOnAnimation = false;
            }
            else
            {
                hidecount += 240f * Time.deltaTime;
            }
        }
    }

    /// <summary>
    /// Reprints the saved name (the account name when linked) and comment into the main screen's
    /// wider text areas and places the account icon. It then calls detailupdate for the active
    /// page. Every path back to the main screen calls it.
    /// </summary>
    private void detailreset()      //詳細情報を再取得
    {
		TestFontSprite.iOSFontSetAreaUI(connect_text[0], 532, 256, isiPad);
		TestFontSprite.iOSFontSetAutoLF(connect_text[0], false);
		TestFontSprite.iOSFontSetAlignCenter(connect_text[0], false);
		TestFontSprite.iOSFontSetAreaUI(connect_text[1], 652, 134, isiPad);
		TestFontSprite.iOSFontSetAutoLF(connect_text[1], true);
		TestFontSprite.iOSFontSetAlignCenter(connect_text[1], false);
        if (MiscParam.GetMiscParam.IsUseTwitter)
        {
			TestFontSprite.iOSFontPrintForUI(connect_text[0], MiscParam.GetMiscParam.MyTwitterName, new Vector3(166, 360, 18.95f), Color.black);
        }
        else
        {
			TestFontSprite.iOSFontPrintForUI(connect_text[0], MiscParam.GetMiscParam.MyAccount, new Vector3(166, 360, 18.95f), Color.black);
        }
		TestFontSprite.iOSFontPrintForUI(connect_text[1], MiscParam.GetMiscParam.MyComment, new Vector3(82, 400, 18.95f), Color.black);
        tweticon_spr.transform.position = calcoffset(new Vector3(698, 352, 18.95f));
        tweticon_spr.Hide(!MiscParam.GetMiscParam.IsUseTwitter);
        detailupdate();

    }

    /// <summary>
    /// Shows page 0 (character and comment) or page 1 (deck, slot labels and badges). Badge sprites
    /// are toggled only for the 6 - badgecovernum open slots, so covered slots never show them. All
    /// six slot labels are toggled, since covered slots use them for the cover graphic.
    /// </summary>
    private void detailupdate()  //詳細情報を現在の設定から切り替え
    {
		if( mActivePage == 0 ){
			TestFontSprite.iOSFontHide(connect_text[1], false);
			chara_spr.transform.position = calcoffset(new Vector3(charaposx, charaposy, 18.8f));
            chara_spr.Hide(false);
            deck_b_spr.Hide(true);
            deck_f_spr.Hide(true);
            for (int i = 0; i < 6; i++)
            {
            	badgenum_spr[i].Hide( true );
            }
			for( int i = 0 ; i < 6 - badgecovernum ; i ++ ){
				badge_spr[i].Hide( true );
				badgelv_spr[i].Hide( true );
            	badgestar_spr[ i ].Hide( true );
            	badgelvtext[i].Hide(true);
				badgesub_spr[i].Hide( true );
				badgebp_spr[i].Hide( true );
			}
		} else {
			TestFontSprite.iOSFontHide(connect_text[1], true);
			chara_spr.Hide( true );
            deck_b_spr.Hide(false);
            deck_f_spr.Hide(false);
            for (int i = 0; i < 6; i++)
            {
            	badgenum_spr[i].Hide( false );
            }
            for (int i = 0; i < 6 - badgecovernum; i++)
            {
                badge_spr[i].Hide(false);
                badgelv_spr[i].Hide(false);
                badgestar_spr[i].Hide(false);
                badgelvtext[i].Hide(false);
                badgesub_spr[i].Hide(false);
                badgebp_spr[i].Hide(false);
            }
		}
    }

    /// <summary>
    /// Main-screen input: the back, help, edit and exchange buttons, the two page tabs, then
    /// background polling of the native profile. The back button sets isBackbutton, so the fade-out
    /// returns to UI_Top.
    /// </summary>
    private void buttonfunc()
    {
        UnityEngine.Rect buttonpos = new Rect(838, 4, 94, 62);      //判定範囲保持用
        if (mUITouch.isClickRect(calctouchoffset(buttonpos)))
        {
            if (!mUITouch.isActiveRect(calctouchoffset(buttonpos)))
            {
                //ボタン戻る
                if ( !mExitFlg )
                {
                    mExitFlg = true;
                    isBackbutton = true;
                    SoundManager.PlaySE( SoundManager.eSELabel.Menu_Msystem_return );
                }
                backbtnspr.PlayAnim((int)ANIM_.ComBackOff);
                mUITouch.ResetState();
            }
            else
            {
                //ボタンON
                backbtnspr.PlayAnim((int)ANIM_.ComBackOn);
            }
        }
        else
        {
            //ボタンオフ
            backbtnspr.PlayAnim((int)ANIM_.ComBackOff);
        }

        // Help opens over the main screen without clearing isMainScreen; mIsHelpWinOpen alone
        // diverts Update.
        buttonpos = new Rect(728, 4, 94, 62);
        if (mUITouch.isClickRect(calctouchoffset(buttonpos)))
        {
            if (!mUITouch.isActiveRect(calctouchoffset(buttonpos)))
            {
                //ボタン戻る
                SoundManager.PlaySE(SoundManager.eSELabel.SE_UI_windowopen);
                HelpWindowSet();
                helpbtnspr.PlayAnim(isJP ? (int)ANIM_.ComHelpOff : (int)ANIM_.ComHelpOffE);
                mUITouch.ResetState();
            }
            else
            {
                //ボタンON
                helpbtnspr.PlayAnim(isJP ? (int)ANIM_.ComHelpOn : (int)ANIM_.ComHelpOnE);
            }
        }
        else
        {
            //ボタンオフ
            helpbtnspr.PlayAnim(isJP ? (int)ANIM_.ComHelpOff : (int)ANIM_.ComHelpOffE);
        }
        buttonpos = new Rect(0, 562, 256, 78);
        if (mUITouch.isClickRect(calctouchoffset(buttonpos)))
        {
            if (!mUITouch.isActiveRect(calctouchoffset(buttonpos)))
            {
                //ボタン戻る
                SoundManager.PlaySE(SoundManager.eSELabel.SE_UI_windowopen);
                makeconfigwin();
                configbtnspr.PlayAnim(isJP ? (int)ANIM_.EditOff : (int)ANIM_.EditOffE);
                mUITouch.ResetState();
            }
            else
            {
                //ボタンON
                configbtnspr.PlayAnim(isJP ? (int)ANIM_.EditOn : (int)ANIM_.EditOnE);
            }
        }
        else
        {
            //ボタンオフ
            configbtnspr.PlayAnim(isJP ? (int)ANIM_.EditOff : (int)ANIM_.EditOffE);
        }
        // The exchange button starts the peer search.
        buttonpos = new Rect(704, 562, 256, 78);
        if (mUITouch.isClickRect(calctouchoffset(buttonpos)))
        {
            if (!mUITouch.isActiveRect(calctouchoffset(buttonpos)))
            {
                //ボタン戻る
                SoundManager.PlaySE(SoundManager.eSELabel.SE_UI_windowopen);
                makesearchwin();
                exchangebtnspr.PlayAnim(isJP ? (int)ANIM_.ChgOff : (int)ANIM_.ChgOffE);
                mUITouch.ResetState();
            }
            else
            {
                //ボタンON
                exchangebtnspr.PlayAnim(isJP ? (int)ANIM_.ChgOn : (int)ANIM_.ChgOnE);
            }
        }
        else
        {
            //ボタンオフ
            exchangebtnspr.PlayAnim(isJP ? (int)ANIM_.ChgOff : (int)ANIM_.ChgOffE);
        }
        // Both tabs start each frame idle. The branch below then lights the tab being pressed or,
        // when untouched, the tab of the current page.
        combtnspr.PlayAnim(isJP ? (int)ANIM_.CmtOff : (int)ANIM_.CmtOffE);
        deckbtnspr.PlayAnim(isJP ? (int)ANIM_.DeckOff : (int)ANIM_.DeckOffE);

        // Only the tab for the other page is tappable: on page 1 the comment tab switches to 0,
        // and on page 0 the deck tab switches to 1.
        if (mActivePage == 1)
        {
            buttonpos = new Rect(606, 290, 164, 48);
            if (mUITouch.isClickRect(calctouchoffset(buttonpos)))
            {
                if (!mUITouch.isActiveRect(calctouchoffset(buttonpos)))
                {
                    //ボタン戻る
                    SoundManager.PlaySE(SoundManager.eSELabel.SE_UI_pagechange);
                    mActivePage = 0;
                    mUITouch.ResetState();
                    detailupdate();
                }
                combtnspr.PlayAnim(isJP ? (int)ANIM_.CmtOn : (int)ANIM_.CmtOnE);
            }
            else
            {
                //ボタンオフ
                deckbtnspr.PlayAnim(isJP ? (int)ANIM_.DeckOn : (int)ANIM_.DeckOnE);
            }
        }
        else
        {
            buttonpos = new Rect(782, 290, 164, 48);
            if (mUITouch.isClickRect(calctouchoffset(buttonpos)))
            {
                if (!mUITouch.isActiveRect(calctouchoffset(buttonpos)))
                {
                    //ボタン戻る
                    SoundManager.PlaySE(SoundManager.eSELabel.SE_UI_pagechange);
                    mActivePage = 1;
                    mUITouch.ResetState();
                    detailupdate();
                }
                deckbtnspr.PlayAnim(isJP ? (int)ANIM_.DeckOn : (int)ANIM_.DeckOnE);
            }
            else
            {
                //ボタンOn
                combtnspr.PlayAnim(isJP ? (int)ANIM_.CmtOn : (int)ANIM_.CmtOnE);
            }
        }

        if (isAuthed)
        {
            if (!isCommentDownload || !isIDDownload)
            {
                // Background fetch runs only while the main screen shows page 0. Results go to
                // MiscParam and, when the account option is on, to the main-screen text areas.
                if (isMainScreen && mActivePage == 0)
                {       //メイン画面でInfoだったら、でまだ認証してたら
                    if (!isIDDownload)
                    {
                        //まだ取得してないなら
                        {
                            if (_isComment() == 1)
                            {
                                string authinfo = _getComment();
                                authtwitterid = UITextControl.GetUserIDFromEngine(authinfo);
                                if (authtwitterid != string.Empty && authtwitterid != null)
                                {
                                    isIDDownload = true;
                                    isCommentDownload = true;
                                    authtwittername = UITextControl.GetUserNameFromEngine(authinfo);
                                    authcomment = UITextControl.GetUserCommentFromEngine(authinfo);

                                    MiscParam.GetMiscParam.MyTwitterName = authtwittername;
                                    MiscParam.GetMiscParam.MyComment = authcomment;

                                    if (isTwitterAccount)
                                    {
										TestFontSprite.iOSFontSetAreaUI(connect_text[0], 532, 256, isiPad);
										TestFontSprite.iOSFontSetAutoLF(connect_text[0], false);
										TestFontSprite.iOSFontSetAlignCenter(connect_text[0], false);
										TestFontSprite.iOSFontPrintForUI(connect_text[0], authtwittername, new Vector3(166, 360, 18.95f), Color.black);

										TestFontSprite.iOSFontSetAreaUI(connect_text[1], 652, 134, isiPad);
										TestFontSprite.iOSFontSetAutoLF(connect_text[1], true);
										TestFontSprite.iOSFontSetAlignCenter(connect_text[1], false);
										TestFontSprite.iOSFontPrintForUI(connect_text[1], authcomment, new Vector3(82, 400, 18.95f), new Color(0.1f, 0.1f, 0.1f, 1.0f));
                                        tweticon_spr.Hide(false);
                                    }
                                }
                            }
                            else if (_isComment() == -1)
                            {
                                isAuthed = false;
                            }
                            else
                            {
                                //リトライ
                                retrycounter += Time.deltaTime;
                                if (retrycounter >= 5.0f)
                                {
                                    retrycounter = 0.0f;
                                    _getAccount();
                                }
                            }
                        }
                    }
                }
            }
        }
    }
    /// <summary>
    /// Converts 960x640 layout coordinates, with the origin at top-left and y pointing down, into
    /// world coordinates centred on the screen, keeping z. In the plain layout (1440 wide, scale
    /// 1.5), layout (0,0) maps to (-720, 480) and (960,640) to (720, -480). In the wide-screen
    /// layout (1280 wide, scale 1.333, offset 53.33) they map to (-640, 426.67) and (640, -426.67).
    /// </summary>
    private Vector3 calcoffset(Vector3 inpos)
    {
		return new Vector3( inpos.x * mBaseScaleW - mBasewidth / 2f, mBaseheight / 2f - mBaseOffsetY - inpos.y * mBaseScaleH, inpos.z );
    }
    /// <summary>
    /// Adjusts a layout rectangle for touch. With mYtouchscale 1 it is returned unchanged.
    /// Otherwise it is shrunk about the layout centre (480, 320) by 0.9375 horizontally and 0.8333
    /// vertically, so the edit button (0, 562, 256, 78) becomes about (30, 521.7, 240, 65).
    /// </summary>
    private Rect calctouchoffset(Rect inRect)
    {
        Rect OutRect;

        OutRect = new Rect();
        if (mYtouchscale == 1.0)
        {
            OutRect.x = inRect.x;
            OutRect.y = inRect.y;
            OutRect.width = inRect.width;
            OutRect.height = inRect.height;
        }
        else
        {
            float mYouchWScale = 0.9375f;
            float mYouchHScale = 0.8333333f;
            OutRect.x = (inRect.x - 480) * mYouchWScale + 480;
            OutRect.y = (inRect.y - 320) * mYouchHScale + 320;
            OutRect.width = inRect.width * mYouchWScale;
            OutRect.height = inRect.height * mYouchHScale;
        }
        return OutRect;
    }


    /// <summary>
    /// Called when the opening fade ends: it enables input and unregisters itself. When authorized
    /// but no account name is saved, it stores the native account name and makes one attempt to
    /// read the profile. It then prints the saved name and comment on the main screen.
    /// isTwitterAccount is set only when authorization and the saved account option both hold.
    /// </summary>
    private void FadeinDelegate()
    {
        mMainFlg = true;
        mUITouch.ResetState();
        Global.CameraFade.RemoveFadeEndFunction(new CameraFade.FadeEndDelegate(FadeinDelegate));

        //最初に入って取得したImIDがなかったらImIDを入れておく
        if (isAuthed && MiscParam.GetMiscParam.MyAccount == string.Empty)
        {
            MiscParam.GetMiscParam.MyAccount = authaccount;
            
            if (isAuthed)
            {
                //最初の同期確認
                if (_isComment() == 1)
                {
                    string authinfo = _getComment();
                    authtwitterid = UITextControl.GetUserIDFromEngine(authinfo);
                    if (authtwitterid != string.Empty && authtwitterid != null)
                    {
                        isIDDownload = true;
                        isCommentDownload = true;
                        authtwittername = UITextControl.GetUserNameFromEngine(authinfo);
                        authcomment = UITextControl.GetUserCommentFromEngine(authinfo);

                        MiscParam.GetMiscParam.MyTwitterName = authtwittername;
                        MiscParam.GetMiscParam.MyComment = authcomment;
                    }
                }
                else if (_isComment() == -1)
                {
                    isAuthed = false;
                }
                else
                {
                    //初回取得中
                    retrycounter = 0.0f;
                }
            }

        }

		TestFontSprite.iOSFontSetAreaUI(connect_text[0], 532, 256, isiPad);
		TestFontSprite.iOSFontSetAutoLF(connect_text[0], false);
		TestFontSprite.iOSFontSetAlignCenter(connect_text[0], false);
		TestFontSprite.iOSFontSetAreaUI(connect_text[1], 652, 134, isiPad);
		TestFontSprite.iOSFontSetAutoLF(connect_text[1], true);
		TestFontSprite.iOSFontSetAlignCenter(connect_text[1], false);
        if (MiscParam.GetMiscParam.IsUseTwitter)
        {
			TestFontSprite.iOSFontPrintForUI(connect_text[0], MiscParam.GetMiscParam.MyTwitterName, new Vector3(166, 360, 18.95f), Color.black);
        }
        else
        {
			TestFontSprite.iOSFontPrintForUI(connect_text[0], MiscParam.GetMiscParam.MyAccount, new Vector3(166, 360, 18.95f), Color.black);
        }
		TestFontSprite.iOSFontPrintForUI(connect_text[1], MiscParam.GetMiscParam.MyComment, new Vector3(82, 400, 18.95f), Color.black);

        if (isAuthed && MiscParam.GetMiscParam.IsUseTwitter)
        {
            isTwitterAccount = true;
        }
        else
        {
            isTwitterAccount = false;
        }
    }

    /// <summary>
    /// Called when the closing fade ends. It releases the message tables through TextTerminate,
    /// then loads UI_Top after the back button, or BattleResult with ResultType FriendExchange
    /// after an exchange.
    /// </summary>
    private void FadeOutDelegate()
    {
		TextTerminate();

        if (isBackbutton)
        {
            UnityEngine.Application.LoadLevel("UI_Top");
        }
        else
        {
			MiscParam.GetMiscParam.ResultType = ResultShare.eResultType.FriendExchange;
			UnityEngine.Application.LoadLevel("BattleResult");
        }
        Global.CameraFade.RemoveFadeEndFunction(new CameraFade.FadeEndDelegate(FadeOutDelegate));
    }



    /// <summary>
    /// Input runs only after the fade-in (mMainFlg), outside a dim fade (mOnAnimation) and with no
    /// keyboard open; it routes to one handler per frame by isMainScreen, mIsHelpWinOpen and
    /// winKind. mExitFlg is checked every frame: it starts the fade-out once and stops input.
    /// hidedraw always runs last.
    /// </summary>
    void Update()
    {
        if (mMainFlg)
        {
            mUITouch.Update();
            
            if (!mOnAnimation)
            {
                if (!mKeyboardFlg)
                {
                    if (isMainScreen && !mIsHelpWinOpen)   //メイン画面
                    {
                        // A COMPLETE winKind left by receivedataupdate's failure window routes the
                        // main screen to completewinfunc instead of the main buttons.
                        if (winKind == WinKind_.COMPLETE)   //成功ウィンドウは特殊
                        {
                            completewinfunc();
                        }
                        else
                        {
                            buttonfunc();
                        }
                    }
                    else if (mIsHelpWinOpen)    //ヘルプ画面
                    {
                        helpwindowfunc();
                    }
                    else
                    {
                        switch (winKind)
                        {
                            case WinKind_.SEARCH:           //検索待ち受けウィンドウ
                                messagewinfunc2();
                                break;
                            case WinKind_.COMPLETE:         //完了ウィンドウ
                                completewinfunc();
                                break;
                            case WinKind_.CONFIG:           //設定ウィンドウ
                                configwinfunc();
                                break;
                            case WinKind_.MESS_OK:          //お知らせウィンドウ
                            case WinKind_.MESS_CANCEL:      //お知らせウィンドウ 
                                messagewinfunc();
                                break;
                            case WinKind_.MESS_OK2:         //お知らせウィンドウ その2
                            case WinKind_.MESS_CANCEL2:     //お知らせウィンドウ その2
                                messagewinfunc2();
                                break;
                            case WinKind_.WAITGET:          //名前入手ウィンドウ
                                waitgetfunc();
                                break;
                            case WinKind_.GETERR: // 名前入手エラーウィンドウ
                                geterrfunc();
                                break;
                        }
                    }
                }
                else
                {       //キーボード
                    // A finished keyboard writes its text to the field named by keyMode and
                    // redraws it in the edit window's area. A keyboard that closes without done
                    // just returns to button handling.
                    if (keyBoard.done)
                    {
                        {
                            switch (keyMode)
                            {
                                case KEYMODE_.MNAME:

									TestFontSprite.iOSFontSetAreaUI(connect_text[0], 460, 256, isiPad);
									TestFontSprite.iOSFontSetAutoLF(connect_text[0], false);
									TestFontSprite.iOSFontSetAlignCenter(connect_text[0], false);
									TestFontSprite.iOSFontPrintForUI(connect_text[0], keyBoard.text, new Vector3(124, 216, floating_distance - 0.2f), Color.black);
                                    inputstr[0] = keyBoard.text;
                                    break;
                                case KEYMODE_.MCOMMENT:

									TestFontSprite.iOSFontSetAreaUI(connect_text[1], 460, 134, isiPad);
									TestFontSprite.iOSFontSetAutoLF(connect_text[1], true);
									TestFontSprite.iOSFontSetAlignCenter(connect_text[1], false);
									TestFontSprite.iOSFontPrintForUI(connect_text[1], keyBoard.text, new Vector3(124, 322, floating_distance - 0.2f), Color.black);
                                    inputstr[1] = keyBoard.text;
                                    break;
                                default:
                                    break;
                            }

                            mKeyboardFlg = false;
                            mUITouch.ResetState();
                            TouchScreenKeyboard.hideInput = false;
                            keyMode = KEYMODE_.NONE;
                        }
                    }
                    else if (!keyBoard.active)
                    {
                        //強制キャンセル、メイン画面移行はタッチオーバーを取らんと
                        mKeyboardFlg = false;
                        mUITouch.ResetState();
                    }
                }
            }
        }
        if (mExitFlg)
        {
            // Fades to opaque white over 0.2 s. Clearing mMainFlg stops input during the fade, and
            // clearing mExitFlg keeps it from restarting.
            Global.CameraFade.StartFade(new Color(1f, 1f, 1f, 1.0f), 0.2f, new CameraFade.FadeEndDelegate(FadeOutDelegate));
            mExitFlg = false;
            mMainFlg = false;
        }

        hidedraw();         //非表示演出周り
    }

	/// <summary>
	/// Clones the Japanese or non-Japanese text template according to Global.LanguageType.
	/// </summary>
	SpriteText getInstantiate() {
		if( Global.LanguageType == Global.eLanguageType.JA) {
			return Instantiate( textbase ) as SpriteText;
		}
		return Instantiate( textbaseE ) as SpriteText;
	}

    public SpriteText textbase;
    public SpriteText textbaseE;

    /// <summary>
    /// Creates the two native font objects at size 32 before any method prints into them.
    /// </summary>
    void Awake()
    {
        for (int i = 0; i < 2; i++)
        {
			connect_text[i] = TestFontSprite.iOSFontInit(32);
        }
    }

    // Use this for initialization
    void Start()
    {
		// Builds the whole screen in order: layout parameters, sendData from the saved profile and
		// player report, all sprites and texts, then the fade-in whose end callback enables input.
		mUITouch.Start();

		UnityEngine.Camera camera = CalcCamera.GetCamera;
		// A camera at least 1024 pixels wide selects the wide-screen layout: mYtouchscale 1.125,
		// world width 1440 / 1.125 = 1280, both scales 1.333, and a vertical offset of (960 -
		// 853.33) / 2 = 53.33. Otherwise the layout is 1440x960 with scale 1.5.
		if( camera.pixelWidth >= 1024f ) {
			mYtouchscale = 1.125f;
			mBasewidth = 1440f / mYtouchscale;
			mBaseheight = 960f;
			mBaseScaleW = mBasewidth / 960f;
			mBaseScaleH = mBaseheight / 640f / mYtouchscale;
			mBaseOffsetY = ( 960 - ( 960 / mYtouchscale ) ) / 2;
			textsize = 42.5f;
			isiPad = true;
		} else {
			mYtouchscale = 1.0f;
			mBasewidth = 1440;
			mBaseheight = 960;
			mBaseScaleW = mBasewidth / 960f;
			mBaseScaleH = mBaseheight / 640f;
			mBaseOffsetY = 0f;
			isiPad = false;
		}

		isJP = Global.LanguageType == Global.eLanguageType.JA;
		langtextofsy = 0f;
		// Non-Japanese text is drawn smaller and shifted down by enofsy.
		if (!isJP)
		{
			if (camera.pixelWidth >= 1024f)
			{
				textsize = 33.75f;
			}
			else
			{
				textsize = 38f;
			}
			langtextofsy = enofsy;
		}

        if (mYtouchscale != 1f)
        {
            {
                // The wide-screen layout also sets the DebugCamera object's orthographic size to
                // 512.
                GameObject csso = GameObject.Find("DebugCamera");
                Camera csscamera = (Camera)csso.GetComponent("Camera");
                csscamera.orthographicSize = 512;
            }
        }

        sendData = new MiscParam.ExchangeData();
        receiveData = new MiscParam.ExchangeData();
        {
            // The device identifier is sent as this player's uniqueID, which receivedataupdate on
            // the receiving side matches against its friend slots.
            sendData.uniqueID = SystemInfo.deviceUniqueIdentifier;

            // A saved linked account tries to restore authorization; if that fails, the screen
            // falls back to typed fields. Without a linked account, _retryRequest is still called
            // and its result ignored.
            if( MiscParam.GetMiscParam.IsUseTwitter ){
                isAuthed = _retryRequest();
                if( isAuthed ){
                    //交換画面が開いたままで復帰した場合,Loginが遅くちゃんと動かないので
                    string tmpstr = _getAccount();
                    isCommentDownload = false;
                    isIDDownload = false;
                    authaccount = tmpstr;
                    isTwitterAccount = true;
                }else{
                    isTwitterAccount = false;
                }
            }else{
                isTwitterAccount = false;
                _retryRequest();
            }
        }
        sendData.name = MiscParam.GetMiscParam.MyAccount;
        sendData.comment = MiscParam.GetMiscParam.MyComment;
        sendData.twittername = MiscParam.GetMiscParam.MyTwitterName;
        sendData.twitterID = MiscParam.GetMiscParam.MyTwitterID;
        sendData.isTwitter = MiscParam.GetMiscParam.IsUseTwitter;

        if (sendData.isTwitter)
        {
            authcomment = sendData.comment;
            authtwittername = sendData.twittername;
        }


        sendData.charID = MiscParam.GetMiscParam.charID;

        uint espPoint = PlayerParam.GetPlayerParam.Report.EsperPoint;
        sendData.esperPoint = espPoint;
        ushort noizeNum = PlayerParam.GetPlayerParam.Report.NoizeNum;
        sendData.noizeNumber = noizeNum;
        ushort mstBdgNum = PlayerParam.GetPlayerParam.Report.MasterBudgeNum;
        sendData.masterBadgeNumber = mstBdgNum;
        ushort itemNum = PlayerParam.GetPlayerParam.Report.ItemNum;
        sendData.itemNumber = itemNum;
        // TimeAttack is multiplied by 60 to get the units that GetNum_timeAttack formats as
        // seconds.
        uint tmAttack = (uint)(PlayerParam.GetPlayerParam.Report.TimeAttack * 60);
        sendData.timeAttack = tmAttack;
        ushort equip = PlayerParam.GetPlayerParam.Neku.Deck;
        sendData.equipDeck = equip;

        // The cover count is 4 minus the stock count at index 402, floored at 0. Owning none
        // covers 4 of the 6 slots, owning 3 covers 1, and owning 4 or more covers none.
        badgecovernum = (short)(4 - PlayerParam.GetPlayerParam.StockItem.StockItemArray[402].Num);
        if (badgecovernum<0)
        {
            badgecovernum = 0;
        }
        sendData.badgeCoverNum = (ushort)badgecovernum;

		// Template sprites are loaded once and cloned. The references are cleared at the end so
		// UnloadUnusedAssets can release the templates.
		PackedSprite atlasSpr = PackedSprite.LoadFromResource("prefabs/UI/UI_Mingle/UI_Mingle");
		PackedSprite texSpr = PackedSprite.LoadFromResource("Prefabs/UI/UI_Item/UI_Plate");
		PackedSprite topScreenSpr = PackedSprite.LoadFromResource("Prefabs/Bay/Bay_Badge");
		PackedSprite helpSpr = PackedSprite.LoadFromResource("prefabs/UI/UI_Mingle/UI_MingleHelp");
		PackedSprite resultSpr = PackedSprite.LoadFromResource("prefabs/UI/UI_Result/UI_Result");
		PackedSprite badgePartsSpr = PackedSprite.LoadFromResource( badgepartsstr );

		bg_spr = PackedSprite.Instantiate( PackedSprite.LoadFromResource( isJP ? basestr : basestrE ) );
		bg_spr.CalcCamera = CalcCamera.GetCamera;
		bg_spr.anchor = SpriteRoot.ANCHOR_METHOD.TEXTURE_OFFSET;
		bg_spr.transform.position = new Vector3( 0, 0, base_distance );
		bg_spr.PlayAnim( 0 );
		bg_spr.Hide( false );

        backbtnspr = PackedSprite.Instantiate( atlasSpr );
        backbtnspr.CalcCamera = CalcCamera.GetCamera;
        backbtnspr.transform.position = calcoffset(new Vector3(838, 4, onframe_distance));
        backbtnspr.PlayAnim( (int)ANIM_.ComBackOff );
        backbtnspr.Hide( false );

		helpbtnspr = PackedSprite.Instantiate( atlasSpr );
		helpbtnspr.CalcCamera = CalcCamera.GetCamera;
		helpbtnspr.transform.position = calcoffset( new Vector3( 728, 4, onframe_distance ) );
        helpbtnspr.PlayAnim(isJP ? (int)ANIM_.ComHelpOff : (int)ANIM_.ComHelpOffE);
		helpbtnspr.Hide( false );

		combtnspr = PackedSprite.Instantiate( atlasSpr );
		combtnspr.CalcCamera = CalcCamera.GetCamera;
		combtnspr.transform.position = calcoffset( new Vector3( 606, 290, onframe_distance ) );
        combtnspr.PlayAnim((int)ANIM_.CmtOff);
		combtnspr.Hide( false );

		deckbtnspr = PackedSprite.Instantiate( atlasSpr );
		deckbtnspr.CalcCamera = CalcCamera.GetCamera;
		deckbtnspr.transform.position = calcoffset( new Vector3( 782, 290, onframe_distance ) );
        deckbtnspr.PlayAnim((int)ANIM_.DeckOff);
		deckbtnspr.Hide( false );

		configbtnspr = PackedSprite.Instantiate( atlasSpr );
		configbtnspr.CalcCamera = CalcCamera.GetCamera;
		configbtnspr.transform.position = calcoffset( new Vector3( 0, 562, onframe_distance ) );
        configbtnspr.PlayAnim(isJP ? (int)ANIM_.EditOff : (int)ANIM_.EditOffE);
		configbtnspr.Hide( false );

		exchangebtnspr = PackedSprite.Instantiate( atlasSpr );
		exchangebtnspr.CalcCamera = CalcCamera.GetCamera;
		exchangebtnspr.transform.position = calcoffset( new Vector3( 704, 562, onframe_distance ) );
        exchangebtnspr.PlayAnim(isJP ? (int)ANIM_.ChgOff : (int)ANIM_.ChgOffE);
		exchangebtnspr.Hide( false );

		blackscreen_spr = PackedSprite.Instantiate( texSpr );
		blackscreen_spr.CalcCamera = CalcCamera.GetCamera;
		blackscreen_spr.SetAnchor( SpriteRoot.ANCHOR_METHOD.TEXTURE_OFFSET );
		// Scaled to cover the whole screen; it starts hidden and grey, and hidedraw sets its
		// alpha.
		blackscreen_spr.transform.localScale = new Vector3( 42.6875f, 48.03125f, 1f );
		blackscreen_spr.transform.position = new Vector3( 0, 0, floating_distance - 0.01f );
		blackscreen_spr.SetColor( new Color( 0.5f, 0.5f, 0.5f, 1.0f ) );
		blackscreen_spr.PlayAnim( 20 );
		blackscreen_spr.Hide( true );

        // Character prefab and animation are split from charID as in configwinfunc.
        chara_spr = PackedSprite.Instantiate(PackedSprite.LoadFromResource(charaprefabfolder + ((sendData.charID / MiscParam.FRIENDANIMMAX) + 1).ToString( "000" ) ) );
		chara_spr.CalcCamera = CalcCamera.GetCamera;
        chara_spr.PlayAnim(sendData.charID % MiscParam.FRIENDANIMMAX);
        chara_spr.transform.position = calcoffset(new Vector3(charaposx,charaposy,18.8f));
        chara_spr.transform.localScale = new Vector3(1.5f, 1.5f, 1);

        //不定多数のオブジェクト
        for (int i = 0; i < 9; i++)
        {
			rank_text[i] = getInstantiate() as SpriteText;
			rank_text[i].CalcCamera = CalcCamera.GetCamera;
			rank_text[i].SetCharacterSize(textsize);
            // Text 0 is the centred title row; texts 1–8 are right-aligned values.
            if (i == 0)
            {
                rank_text[i].SetAnchor(SpriteText.Anchor_Pos.Upper_Center);
                rank_text[i].SetAlignment(SpriteText.Alignment_Type.Center);
            }
            else
            {
                rank_text[i].SetAnchor(SpriteText.Anchor_Pos.Upper_Right);
                rank_text[i].SetAlignment(SpriteText.Alignment_Type.Right);
            }
			rank_text[i].transform.position = calcoffset(new Vector3(textposx[i], textposy[i]+langtextofsy, onframe_distance));
			rank_text[i].Hide(false);
        }

        for (int i = 0; i < 6; i++)
        {
			rank_spr[i] = PackedSprite.Instantiate( atlasSpr );
			rank_spr[i].CalcCamera = CalcCamera.GetCamera;
			rank_spr[i].transform.position = calcoffset( new Vector3( rankposx[i], rankposy[i], onframe_distance ) );
			rank_spr[i].Hide(false);
            // Each case fills one row. Case 0 is the title and overall grade from bond points,
            // case 1 the point count, and cases 2–4 a count plus percentage with a per-mille
            // grade. Case 5 is the time with its grade, or a placeholder message.
            switch (i)
            {
                case 0:
                    {
                        ushort NameRank = Get_EspRankName(espPoint);
                        ushort ColRank = GetApp_EspRank(espPoint);
                        rank_text[0].Text = "[#1C1C1C]" + MENU_SYSTEM_.GetMessage(135 + NameRank);
                        rank_spr[i].PlayAnim(isJP ? rankchar[ColRank] : rankcharE[ColRank]);
                        break;
                    }
                case 1:
                    {
                        ushort ColRank = GetApp_EspPoint(espPoint);
                        if (espPoint == 1) {
                            //1単位だけ特殊
                            rank_text[1].Text = "[#1C1C1C]" + UITextControl.Sprintf(MENU_SYSTEM_.GetMessage(121), espPoint);
                        }
                        else
                        {
                            rank_text[1].Text = "[#1C1C1C]" + UITextControl.Sprintf(MENU_SYSTEM_.GetMessage(120), espPoint);
                        }
                        rank_spr[i].PlayAnim(isJP ? rankchar[ColRank] : rankcharE[ColRank]);
                        break;
                    }
                case 2:
                    {
                        string noizeRep = GetPer_NoizeReport(noizeNum);
                        // The grade uses the integer per-mille ratio to 96: 48 gives 500, which is
                        // grade 3.
                        ushort ColRank = GetApp_NoizeReport((uint)(noizeNum * PER_POINT_S_PT / 96));//96は上限値
                        if (noizeNum == 1)
                        {
                            //1単位だけ特殊
                            rank_text[2].Text = "[#1C1C1C]" + UITextControl.Sprintf(MENU_SYSTEM_.GetMessage(123), noizeNum);
                        }
                        else
                        {
                            rank_text[2].Text = "[#1C1C1C]" + UITextControl.Sprintf(MENU_SYSTEM_.GetMessage(122), noizeNum);
                        }
                        rank_text[3].Text = "[#1C1C1C]" + noizeRep + "%";
                        rank_spr[i].PlayAnim(isJP ? rankchar[ColRank] : rankcharE[ColRank]);
                        break;
                    }
                case 3:
                    {
                        string masterBdg = GetPer_MasterBadge(mstBdgNum);
                        // Same per-mille grading against 304: 152 gives 500 and grade 3.
                        ushort ColRank = GetApp_MasterBadge((uint)(mstBdgNum * PER_POINT_S_PT / 304));//304は上限値
                        if (mstBdgNum == 1)
                        {
                            //1単位だけ特殊
                            rank_text[4].Text = "[#1C1C1C]" + UITextControl.Sprintf(MENU_SYSTEM_.GetMessage(123), mstBdgNum);
                        }
                        else
                        {
                            rank_text[4].Text = "[#1C1C1C]" + UITextControl.Sprintf(MENU_SYSTEM_.GetMessage(122), mstBdgNum);
                        }
                        rank_text[5].Text = "[#1C1C1C]" + masterBdg + "%";
                        rank_spr[i].PlayAnim(isJP ? rankchar[ColRank] : rankcharE[ColRank]);
                        break;
                    }
                case 4:
                    {
                        string itemData = GetPer_ItemData(itemNum);
                        ushort ColRank = GetApp_ItemData((uint)(itemNum * PER_POINT_S_PT / Item.ItemParam.GetItemMax()));
                        if (itemNum == 1)
                        {
                            //1単位だけ特殊
                            rank_text[6].Text = "[#1C1C1C]" + UITextControl.Sprintf(MENU_SYSTEM_.GetMessage(123), itemNum);
                        }
                        else
                        {
                            rank_text[6].Text = "[#1C1C1C]" + UITextControl.Sprintf(MENU_SYSTEM_.GetMessage(122), itemNum);
                        }
                        rank_text[7].Text = "[#1C1C1C]" + itemData + "%";
                        rank_spr[i].PlayAnim(isJP ? rankchar[ColRank] : rankcharE[ColRank]);
                        break;
                    }
                case 5:
                    {
                        string timeAttack = GetNum_timeAttack(tmAttack);
                        short ColRank = GetApp_timeAttack(tmAttack);
                        if (ColRank == -1)
                        {
                            rank_text[8].Text = "[#1C1C1C]" + MENU_SYSTEM_.GetMessage(27);
                            rank_spr[i].Hide(true);
                        }
                        else
                        {
                            rank_text[8].Text = "[#1C1C1C]" + timeAttack;
                            rank_spr[i].PlayAnim(isJP ? rankchar[ColRank] : rankcharE[ColRank]);
                        }
                        break;
                    }
            }
        }

		// Tables indexed by equipDeck. animf picks the frame in the result atlas; animb
		// (DeckAB–DeckDB) and animn (CoverA–CoverD) pick from the badge-parts atlas. Each has four
		// entries, so equip must be 0–3.
		int[] animf = { 8, 9, 10, 11 };
		int[] animb = { 0, 1, 2, 3 };
		int[] animn = { 4, 5, 6, 7 };

		deck_f_spr = PackedSprite.Instantiate( resultSpr );
		deck_f_spr.CalcCamera = CalcCamera.GetCamera;
		deck_f_spr.PlayAnim( animf[equip] );
		deck_f_spr.transform.position = calcoffset( new Vector3( mainframe_distance, 400f, 18.96f ) );
		deck_f_spr.Hide( true );

		deck_b_spr = PackedSprite.Instantiate( badgePartsSpr );
		deck_b_spr.CalcCamera = CalcCamera.GetCamera;
		deck_b_spr.PlayAnim( animb[equip] );
		deck_b_spr.transform.position = calcoffset( new Vector3( mainframe_distance, 400f, 18.99f ) );
		deck_b_spr.Hide( true );

		int[] idlabel = { 10, 11, 12, 13, 14, 15 };
        int[] idlabel2 = { 19, 20, 21, 22, 23, 24 };

        // Sprites for all six slots are created first; the next two loops configure the open and
        // covered slots.
        for ( int i = 0 ; i < 6; i ++ ){
			badgenum_spr[i] = PackedSprite.Instantiate( badgePartsSpr );
			badgenum_spr[i].CalcCamera = CalcCamera.GetCamera;

            badge_spr[i] = PackedSprite.Instantiate( topScreenSpr );
            badge_spr[i].CalcCamera = CalcCamera.GetCamera;
            badge_spr[i].Anchor = SpriteRoot.ANCHOR_METHOD.UPPER_LEFT;
            badge_spr[i].pixelPerfect = true;
            badge_spr[i].transform.localScale = new Vector3( 1.75f, 1.75f, 1f);

			badgelv_spr[i] = PackedSprite.Instantiate( badgePartsSpr );
			badgelv_spr[i].CalcCamera = CalcCamera.GetCamera;
			badgestar_spr[i] = PackedSprite.Instantiate( atlasSpr );
			badgestar_spr[i].CalcCamera = CalcCamera.GetCamera;
            badgestar_spr[i].PlayAnim((int)ANIM_.Star);
            badgelvtext[i] = getInstantiate();
            badgelvtext[i].SetCharacterSize(textsize);
            badgelvtext[i].SetAnchor(SpriteText.Anchor_Pos.Upper_Right);
            badgelvtext[i].SetAlignment(SpriteText.Alignment_Type.Right);

            badgesub_spr[i] = PackedSprite.Instantiate( badgePartsSpr );
			badgesub_spr[i].CalcCamera = CalcCamera.GetCamera;
			badgebp_spr[i] = PackedSprite.Instantiate( badgePartsSpr );
			badgebp_spr[i].CalcCamera = CalcCamera.GetCamera;
			badgebp_spr[i].PlayAnim(8);

		}

		// Open slots get a label and a level plate. When a badge is set, they also get its sprite,
		// level number or max-level star, slot type and BP bar. Everything starts hidden until
		// detailupdate shows page 1.
		for (int i = 0; i < 6 - badgecovernum; i++){
			badgenum_spr[i].PlayAnim(isJP ? idlabel[i] : idlabel2[i]);
			badgenum_spr[i].transform.position = calcoffset(new Vector3(188 + 116 * i + deckxofs, 410, 18.95f));
			badgenum_spr[i].Hide(true);
			badgelv_spr[i].transform.position = calcoffset(new Vector3(230 + 116 * i + deckxofs, 486, 18.95f));
			badgelv_spr[i].PlayAnim(isJP ? (int)BadgeParts_.PlateLV : (int)BadgeParts_.PlateLVE);
			badgelv_spr[i].Hide(true);

			// ID 65535 marks an empty slot; it is sent as badgeID 65535 and the slot's badge
			// sprites are deactivated.
			if (PlayerParam.GetPlayerParam.SetBadge.SetBadgeArray[i].ID != 65535){
				sendData.badgeID[i] = (ushort)(BadgeParam.GetBadgeData(PlayerParam.GetPlayerParam.SetBadge.SetBadgeArray[i].ID).NameID - 1);
				badge_spr[i].PlayAnim(BadgeParam.GetBadgeData(PlayerParam.GetPlayerParam.SetBadge.SetBadgeArray[i].ID).NameID - 1);
				badge_spr[i].transform.position = calcoffset(new Vector3(186 + 116 * i + deckxofs + 12, 418, 18.97f));

				// At max level the badge is sent with level -1 and shows a star instead of the
				// number.
				if ( PlayerParam.GetPlayerParam.SetBadge.SetBadgeArray[i].Level == BadgeParam.GetBadgeData( PlayerParam.GetPlayerParam.SetBadge.SetBadgeArray[i].ID ).MaxLevel ){
					sendData.badgeLV[i] = -1;
					badgestar_spr[i].transform.position = calcoffset(new Vector3(220 + 116 * i + 42 + deckxofs, 488, 18.94f));
					badgestar_spr[i].Hide(true);
                    badgelvtext[i].gameObject.active = false;
                } else {
					sendData.badgeLV[i] = (short)PlayerParam.GetPlayerParam.SetBadge.SetBadgeArray[i].Level;
					badgestar_spr[i].gameObject.active = false;
                    badgelvtext[i].Text = "[#FFFFFF]" + PlayerParam.GetPlayerParam.SetBadge.SetBadgeArray[i].Level.ToString();
					badgelvtext[i].transform.position = calcoffset(new Vector3(210 + 116 * i + 70 + deckxofs, 480+langtextofsy, 18.94f));
					badgelvtext[i].Hide(true);
				}
				// The slot type is sent as a char. Sub and Always get a label sprite; any other
				// type has none.
				sendData.badgeSub[i] = (char)PlayerParam.GetPlayerParam.SetBadge.SetBadgeArray[i].Slot;
				if (PlayerParam.GetPlayerParam.SetBadge.SetBadgeArray[i].Slot == PlayerParam.eBadgeSlotType.Sub)
				{
					badgesub_spr[i].PlayAnim(isJP ? (int)BadgeParts_.Sub : (int)BadgeParts_.SubE);
					badgesub_spr[i].transform.position = calcoffset(new Vector3(234 + 116 * i + deckxofs, 406, 18.94f));
					badgesub_spr[i].Hide(true);
				}
				else if(PlayerParam.GetPlayerParam.SetBadge.SetBadgeArray[i].Slot == PlayerParam.eBadgeSlotType.Always)
				{
					badgesub_spr[i].PlayAnim(isJP ? (int)BadgeParts_.Alw : (int)BadgeParts_.AlwE);
					badgesub_spr[i].transform.position = calcoffset(new Vector3(234 + 116 * i + deckxofs, 406, 18.94f));
					badgesub_spr[i].Hide(true);
				} else {
					badgesub_spr[i].gameObject.active = false;
				}

				PlayerParam.SetBadgeInfo tmpbadgeinfo = PlayerParam.GetPlayerParam.SetBadge.SetBadgeArray[i];
				BadgeParam.BadgeData tmpbadgedata = BadgeParam.GetBadgeData(tmpbadgeinfo.ID);
				int tmplv = tmpbadgeinfo.Level;
				int tmpmaxlv = tmpbadgedata.MaxLevel;
				// The BP bar fill is progress from the current level's threshold to the next. With
				// thresholds 100 and 300 and 200 points, (200 - 100) / (300 - 100) = 0.5. Max
				// level, or points at or past the next threshold, fills it to 1 in orange.
				uint tmpnextpoint = ParameterUtility.CalcBadgeNextBP((ushort)tmplv, (ushort)tmpbadgedata.LevelUpType);
				uint tmpnextpoint2 = (uint)((tmplv == tmpmaxlv) ? 9999 : ParameterUtility.CalcBadgeNextBP((ushort)(tmplv + 1), (ushort)tmpbadgedata.LevelUpType));
				int tmpnowpoint = tmpbadgeinfo.BPAccess + tmpbadgeinfo.BPBattle + tmpbadgeinfo.BPSleep;
                if(( tmplv == tmpmaxlv ) || ( tmpnowpoint >= tmpnextpoint2 )){
					sendData.bpScale[i] = 1f;
					badgebp_spr[i].SetColor( Col_Orange );
				} else { 
					sendData.bpScale[i] = (tmpnowpoint - tmpnextpoint) * 1f / ( tmpnextpoint2 - tmpnextpoint );
					badgebp_spr[i].SetColor( Col_White );
				}
				badgebp_spr[i].transform.localScale = new Vector3( sendData.bpScale[i], 1, 1 );
				badgebp_spr[i].transform.position = calcoffset(new Vector3(194 + 116 * i + deckxofs, 520, 18.94f));
				badgebp_spr[i].Hide(true);
			}else{
				sendData.badgeID[i] = 65535;
				badge_spr[i].gameObject.active = false;
				badgelv_spr[i].gameObject.active = false;
				badgestar_spr[i].gameObject.active = false;
                badgelvtext[i].gameObject.active = false;
                badgesub_spr[i].gameObject.active = false;
                badgebp_spr[i].gameObject.active = false;
            }
			badge_spr [i].Hide (true);
		}

        // Covered slots show only the deck's cover graphic, and all their other sprites are
        // deactivated.
        for (int i = 6 - badgecovernum; i < 6; i++)
        {
			badgenum_spr[i].PlayAnim(animn[equip]);
			badgenum_spr[i].transform.position = calcoffset(new Vector3(186 + 116 * i + deckxofs, 414, 18.95f));
			badgenum_spr[i].Hide(true);
            badge_spr[i].gameObject.active = false;
            badgelv_spr[i].gameObject.active = false;
            badgestar_spr[i].gameObject.active = false;
            badgelvtext[i].gameObject.active = false;
            badgesub_spr[i].gameObject.active = false;
            badgebp_spr[i].gameObject.active = false;
        }

        // Pop-up sprites and texts start hidden; the window builders place and show them.
        window_spr = PackedSprite.Instantiate( atlasSpr );
		window_spr.CalcCamera = CalcCamera.GetCamera;
		window_spr.Hide(true);
        for (int i = 0; i < 8; i++)
        {
			windowbtn_spr[i] = PackedSprite.Instantiate( atlasSpr );
			windowbtn_spr[i].CalcCamera = CalcCamera.GetCamera;
			windowbtn_spr[i].Hide(true);
        }
		tweticon_spr = PackedSprite.Instantiate( atlasSpr );
		tweticon_spr.CalcCamera = CalcCamera.GetCamera;
        tweticon_spr.transform.position = calcoffset(new Vector3(698, 352, 18.95f));
        tweticon_spr.PlayAnim((int)ANIM_.icoTwit);
        tweticon_spr.Hide(!MiscParam.GetMiscParam.IsUseTwitter);

        for (int i = 0; i < 2; i++)
        {
            windowtext[i] = getInstantiate();
            windowtext[i].SetCharacterSize(textsize);
			windowtext[i].CalcCamera = CalcCamera.GetCamera;
            windowtext[i].Hide(true);
        }

        for (int i = 0; i < 2; i++)
        {
            detail_text[i] = getInstantiate();
            detail_text[i].SetCharacterSize(textsize);
			detail_text[i].CalcCamera = CalcCamera.GetCamera;
        }

        for (int i = 0; i < (int)HELPOBJ_.MAX; i++)
        {
			helpwin_spr[i] = PackedSprite.Instantiate( helpSpr );
			helpwin_spr[i].CalcCamera = CalcCamera.GetCamera;
            helpwin_spr[i].gameObject.active = false;
        }

        for (int i = 0; i < (int)HELPTEXT_.MAX; i++)
        {
            helpwintext[i] = getInstantiate();
            helpwintext[i].CalcCamera = CalcCamera.GetCamera;
            helpwintext[i].SetCharacterSize(textsize);
            helpwintext[i].gameObject.active = false;
        }

        // Fades from white to transparent; FadeinDelegate then enables input.
        Global.CameraFade.StartFade(new Color(1f, 1f, 1f, 0f), 0.2f, new CameraFade.FadeEndDelegate(FadeinDelegate));

		atlasSpr = null;
		texSpr = null;
		topScreenSpr = null;
		helpSpr = null;
		resultSpr = null;
		badgePartsSpr = null;
		Resources.UnloadUnusedAssets();
	}

	/// <summary>
	/// Releases the MENU_SYSTEM_ and MENU_HELPMESS_ tables just before FadeOutDelegate changes
	/// scene.
	/// </summary>
	private void TextTerminate()
	{
		MENU_SYSTEM_.Destroy();
		MENU_HELPMESS_.Destroy();
	}
}
