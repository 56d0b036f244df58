/*
 * Drives the title scene as a MonoBehaviour. Start picks a wide or narrow layout from the camera's
 * pixel width, checks the backup save, and then either leaves for the UI_MbsRank scene or builds
 * the title sprites and starts a staged opening: two logos, a background crossfade, the title
 * logo, the box and a button fade-in, which a tap can skip only when a backup save exists. After
 * the opening, Update routes input to the title buttons or to a paged link screen of six items per
 * page that wraps around and turns by arrows, page dots, flicks or drags. Switching screens goes
 * through camera fades whose callbacks call SprRelease and then TitleSprSet or LinkSprSet to
 * rebuild every sprite. Positions are written in a 960 × 640 layout space and pass through
 * calcoffset for sprites and calctouchoffset for hit rectangles, which need the static scale
 * fields and isJP that Start fills first.
 */
using System;
using UnityEngine;

public class UITitleLayout : MonoBehaviour
{
    /// <summary>
    /// mainframe_distance places the full-screen background and logo sprites, and floating_distance
    /// places the drag hint arrows; most other sprites use literal z values between 15.5 and 15.9,
    /// which lie between these two.
    /// </summary>
    private const float base_distance = 20.0f;
    private const float maskeditem_distance = 19.0f;
    private const float frame_distance = 18.0f;
    private const float item_distance = 17.0f;
    private const float mainframe_distance = 16.0f;
    private const float onframe_distance = 15.0f;
    private const float floating_distance = 14.0f;

    //---------------------------------------------------------------------------------------------
    //	Macro Define
    //---------------------------------------------------------------------------------------------
    private const string resstr = "prefabs/UI/UI_Title/UITitle";
    /// <summary>
    /// Background resource for titlebase; the E variant is loaded when isJP is false. Both
    /// titlebase layers load the same resource and differ only in the animation they play and their
    /// depth.
    /// </summary>
    private const string resstr2 = "prefabs/UI/UI_Title/UITitleBase";
    private const string resstr2E = "prefabs/UI/UI_Title/UITitleBaseE";
    /// <summary>
    /// Link-screen atlas: every link button, frame, shadow, icon, page dot and drag hint is
    /// instantiated from this one resource, and each picks its picture by an ANILK_ index.
    /// </summary>
    private const string reslinkstr = "Prefabs/UI/UI_Title/UILink";
    /// <summary>
    /// Background for the link screen, chosen by isJP in LinkSprSet and played with
    /// ANILB_.LinkBase.
    /// </summary>
    private const string reslinkbstr = "Prefabs/UI/UI_Title/TitleLinkBase";
    private const string reslinkbstrE = "Prefabs/UI/UI_Title/TitleLinkBaseE";
    private const int cWinSpan = 976;
    private const int cPerPageItems = 6;
    /// <summary>
    /// Opened by the SoundLink button on the title screen; the JP string is used when
    /// Global.LanguageType is JA, the EN one otherwise.
    /// </summary>
    private const string DALTALOR_SOUND_URL_JP = "http://itunes.apple.com/jp/artist/sample-composer/id000000000";
    private const string DALTALOR_SOUND_URL_EN = "http://itunes.apple.com/us/artist/sample-composer/id000000000";
    
    //スプライト
    private enum ANIM_ : int {			//UITitle.anim

        /// <summary>
        /// Values are animation indices in the title atlas and go straight to PlayAnim, so the
        /// order must match the atlas. BtnAnim, BtnAnimOn, SprPat, SprPatE and the
        /// BtnNewAnim/BtnContAnim tables hold these as raw numbers, e.g. 16 is LinkSndOff, 33 is
        /// RecRankOff and 12 is NewText.
        /// </summary>
        NewBtn0 = 0,        //新規・オフ
        NewBtn1,            //新規・ロールオン
        NewBtn2,            //新規・ロール
        NewBtn3,            //新規・オフ
        NewBtn4,            //新規・オン
        NewBtn5,            //新規・アウトパルス
        ContBtn0,           //再開・オフ
        ContBtn1,           //再開・ロールオン
        ContBtn2,           //再開・ロール
        ContBtn3,           //再開・オフ
        ContBtn4,           //再開・オン
        ContBtn5,           //再開・アウトパルス
        NewText,            //新規テキスト
        ContText,           //再開テキスト
        LinkOff,            //リンク・オフ
        LinkOn,             //リンク・オン
        LinkSndOff,         //リンク・オフ
        LinkSndOn,          //リンク・オン
        handlogo,
        sqexlogo,
        titlelogo,
        titlesolo, 
        titlesolobase,
        titletext,
        titletown,
        titlesublogo,
        ContTextE,          //Continue
        titlelogoE,
        NewTextE,
        titlesoloE,
        titlesolobaseE,
        titlesublogoE,
        titletownE,
        RecRankOff,
        RecRankOn,
        RecTrophyOff,
        RecTrophyOn
    };

    //スプライト
    private enum ANIMB_ : int { //UITitleBase.anim
        /// <summary>
        /// Chosen by titlebase: BaseF is the layer that fades in and is later faded out by
        /// SetExchange, and BaseF2 is the layer that remains.
        /// </summary>
        BaseF = 0,
        BaseF2
    };


    //スプライト
    private enum ANILB_ : int { //UITitleLink.anim

        /// <summary>
        /// Only entry, played by the link screen's background sprite.
        /// </summary>
        LinkBase = 0,
    };

    //スプライト
    private enum ANILK_ : int { //UITitleLink.anim
        /// <summary>
        /// Indices in the link atlas. The raw numbers in DaltalorBtnPat (7, 3, 5), DaltalorBtnPatO
        /// (8, 4, 6) and DaltalorSprPat (0, 11), and the 2 and 1 used for page dots in linkbtnfunc,
        /// refer to these entries, so inserting a value shifts all of them.
        /// </summary>
        LinkWin = 0,
        LinkIndOff,
        LinkIndOn,
        LinkLeftOff,
        LinkLeftOn,
        LinkRightOff,
        LinkRightOn,
        ComBackOff,
        ComBackOn,
        ComLeftTouch,
        ComRightTouch,
        LinkIconShadow,
        /// <summary>
        /// The explicit 12 pins the start of the icon block; DaltalorLink.iconAnimID values index
        /// this range, from 12 for LinkDaltalor01 up to 67 for LinkDaltalor00.
        /// </summary>
        LinkDaltalor01 = 12,
        LinkDaltalor02,
        LinkDaltalor03,
        LinkDaltalor04,
        LinkDaltalor05,
        LinkDaltalor06,
        LinkDaltalor07,
        LinkDaltalor08,
        LinkDaltalor09,
        LinkDaltalor10,
        LinkDaltalor11,
        LinkDaltalor12,
        LinkDaltalor13,
        LinkDaltalor14,
        LinkDaltalor15,
        LinkDaltalor16,
        LinkDaltalor17,
        LinkDaltalor18,
        LinkDaltalor19,
        LinkDaltalor20,
        LinkDaltalor21,
        LinkDaltalor22,
        LinkDaltalor23,
        LinkDaltalor24,
        LinkDaltalor25,
        LinkDaltalor26,
        LinkDaltalor27,
        LinkDaltalor28,
        LinkDaltalor29,
        LinkDaltalor30,
        LinkDaltalor31,
        LinkDaltalor32,
        LinkDaltalor33,
        LinkDaltalor34,
        LinkDaltalor35,
        LinkDaltalor36,
        LinkDaltalor37,
        LinkDaltalor38,
        LinkDaltalor39,
        LinkDaltalor40,
        LinkDaltalor41,
        LinkDaltalor42,
        LinkDaltalor43,
        LinkDaltalor44,
        LinkDaltalor45,
        LinkDaltalor46,
        LinkDaltalor47,
        LinkDaltalor48,
        LinkDaltalor49,
        LinkDaltalor50,
        LinkDaltalor51,
        LinkDaltalor52,
        LinkDaltalor53,
        LinkDaltalor54,
        LinkDaltalor55,
        LinkDaltalor00
    };


    //--------------------
    //ボタン
    //--------------------
    private enum BtnID : int
    {
        /// <summary>
        /// Index into BtnPosX, BtnPosY, BtnWidth, BtnHeight, BtnAnim, BtnAnimOn and button_spr
        /// while the title screen is built; titlebtnfunc casts the loop counter back to this enum
        /// to pick the action. GCRank and GCTrophy are indices 4 and 5, which the code toggles by
        /// number.
        /// </summary>
        New,
        Continue,
        SoundLink,
        DaltalorLink,
        GCRank,
        GCTrophy,
        MAX,
    };

    //--------------------
    //スプライト
    //--------------------
    private enum SprID : int
    {
        /// <summary>
        /// Index into SprPosX, SprPosY, SprPat, SprPatE and img_spr on the title screen, and MAX
        /// gives the count of three. The Continue entry's sprite is hidden when no backup save was
        /// found.
        /// </summary>
        New,
        Continue,
        Copy,
        MAX,
    };

    //--------------------
    //アプリ
    //--------------------
    private enum MORE_APP_ : int
    {
        /// <summary>
        /// Each value is an index into DaltalorLink, so the order here must follow that table entry
        /// for entry.
        /// </summary>
        SLIDING,
        FF,
        CHAOS,
        FF2,
        SONG,
        SANGA,
        DEFENDERS,
        VANGUARD,
        FF13_GALLERY,
        FF7_GALLERY,
        CHAOS_IPAD,
        CHOCOBO,
        FF13_GALLERY_IPAD,
        DEFENDERS_IPAD,
        FF7_GALLEY_IPAD,
        FULLMETAL_GALLERY,
        VOICE_FANTASY,
        MANA2,
        GANGAN,
        FFVII_WALL,
        SOULEATER_GALLERY,
        DD_FF_GALLERY,
        DISSIDIA_012_FF_AR,
        FF3,
        SUMMER_STORY,
        CHAOS_OMEGA,
        FFTACTICS,
        CHAOS2,
        IMAGINARY_RANGE,
        DALTALOR_MAIL,
        NATIVE_,
        CHRONO_TRIGGER,
        NANASHI,
        NANA_DEATHS,
        ITADAKI,
        CRYSTAL_DEFENDERS_LITE,
        DEUSEXS,
        SANGA_LITE,
        SONG_LITE,
        CHAOS2_IPAD,
        CHAOSO_IPAD,
        FF3_IPAD,
        IMAGINARY_RANGE_IPAD,
        FFTACTICS_IPAD,
        ANDMORE,
        GUARDIAN,
        LIBRARY,
        MILLION,
    };

    /************************************************************
     * setting parameters
     ************************************************************/

    // 起動時シーケンスアニメーション用タイマ
    float animcount = 120.0f;

    // ボタン定位置用配列（left,right,cont,image）
    private static readonly int[] BtnPosX =
    {
        38,     //新規
        770,    //再開
        876,    //Sound
        876,    //クウェア
        8,      //ランク
        8       //トロフィー
    };
    /// <summary>
    /// Coordinates are in the 960 × 640 layout space with y growing downward. calcoffset turns them
    /// into sprite positions and calctouchoffset into hit rectangles, so one pair of numbers drives
    /// both the picture and its touch area.
    /// </summary>
    private static readonly int[] BtnPosY =
    {
        396,    //新規
        396,    //再開
        100,    //Sound
        14,     //クウェア
        100,    //ランク
        14      //トロフィー
    };
    /// <summary>
    /// Width and height feed only the touch rectangles built in titlebtnfunc; the drawn size comes
    /// from the atlas, so changing these moves the hit area but not the picture.
    /// </summary>
    private static readonly int[] BtnWidth =
    {
        152,    //新規
        152,    //再開
        76,     //Sound
        76,     //クウェア
        78,     //ランク
        78      //トロフィー
    };
    private static readonly int[] BtnHeight =
    {
        152,    //新規
        152,    //再開
        76,     //Sound
        76,     //クウェア
        78,     //ランク
        78      //トロフィー
    };

    // ボタンのアニメ
    private static readonly int[,] BtnNewAnim =
        {
            { 120,0},
            {2,1},
            {2,2},
            {2,3},
            {2,4},
            {2,5},
            {-1,-1},
        };
    /// <summary>
    /// Rows are {duration, animation index}. buttonanim reads durations only from BtnNewAnim and
    /// uses the same row number here, so both tables must keep the same row count and the -1
    /// terminator on the same row.
    /// </summary>
    private static readonly int[,] BtnContAnim =
        {
            { 120,6},
            {2,7},
            {2,8},
            {2,9},
            {2,10},
            {2,11},
            {-1,-1},
        };

    /// <summary>
    /// Released picture for each BtnID. For New and Continue these are only the starting frames set
    /// by TitleSprSet, because buttonanim animates those two and titlebtnfunc shows their press by
    /// moving the sprite, not by changing the animation.
    /// </summary>
    private static readonly int[] BtnAnim = {
        0,      //ボタンオフ(NEW)
        6,      //ボタンオフ(CONT)
        16,     //シークレットオフ(NEW)
        14,     //リンクオフ
        33,     //ランクオフ
        35      //トロフィオフ
    };
    /// <summary>
    /// Pressed picture for each BtnID, shown while a touch stays on the button. Index 1 is played
    /// only for a Continue without backup save, and 6 equals its released frame, so the dimmed
    /// button shows no press.
    /// </summary>
    private static readonly int[] BtnAnimOn = {
        0,      //ボタンオフ(NEW)
        6,      //ボタンオフ(CONT)
        17,     //シークレットオン(NEW)
        15,     //リンクオン
        34,     //ランクオン
        36      //トロフィオン
    };

    //スプライト定位置用配列（LOGO,HAND,GAME,LINK）
    private static int[] SprPosX =
    {
        26,         //ロゴ
        758,        //HAND
        164         //インジ
    };
    private static int[] SprPosY =
    {
        484,        //ロゴ
        484,        //HAND
        580         //インジ
    };
    // スプライト定位置用配列（LOGO,HAND,GAME,LINK）
    private static int[] SprPat =
    {
        12,         //ロゴ
        13,        //HAND
        23         //インジ
    };
    /// <summary>
    /// English counterpart of SprPat, chosen in TitleSprSet when isJP is false: 28 and 26 are
    /// NewTextE and ContTextE in place of NewText (12) and ContText (13), while the third entry
    /// stays titletext (23) in both languages.
    /// </summary>
    private static int[] SprPatE =
    {
        28,         //ロゴ
        26,        //HAND
        23         //インジ
    };

    //リンク設定用定義・アイコン,メッセージ,リンク
    public class LinkList
    {
        /// <summary>
        /// Stores the four values unchanged; nothing is checked here.
        /// </summary>
        public LinkList(int iAnim, int iMes, string iLinkJ, string iLinkE)
        {
            iconAnimID = iAnim;
            messageID = iMes;
            linkJP = iLinkJ;
            linkEN = iLinkE;
        }

        public int iconAnimID { get; set; }
        public int messageID { get; set; }
        public string linkJP { get; set; }
        public string linkEN { get; set; }
    }

    //---------------------
    //リンク
    //---------------------
    private enum DaltalorBtnID : int
    {
        /// <summary>
        /// Close, Left and Right (0–2) are fixed buttons whose pictures come from DaltalorBtnPat
        /// and DaltalorBtnPatO; Item0–Item5 (3–8) are the six icon slots of the current page, so
        /// slot = id − 3 and the list position is mNowPage * 6 + slot.
        /// </summary>
        Close,
        Left,
        Right,
        Item0,
        Item1,
        Item2,
        Item3,
        Item4,
        Item5,
        MAX
    };

    /// <summary>
    /// Index into the DaltalorSprPos* tables and img_spr on the link screen. Win0, Winb and Winf
    /// draw the LinkWin frame at the current, left and right page positions; Sdw0–5 are the current
    /// page's slots, SdwB/ItmB belong to the page on the left and SdwF/ItmF to the page on the
    /// right. The current page's icons are button_spr[3..8], not entries here.
    /// </summary>
    private enum DaltalorSprID : int
    {
        Win0,
        Winb,
        Winf,
        Sdw0,
        Sdw1,
        Sdw2,
        Sdw3,
        Sdw4,
        Sdw5,
        SdwB0,
        SdwB1,
        SdwB2,
        SdwB3,
        SdwB4,
        SdwB5,
        SdwF0,
        SdwF1,
        SdwF2,
        SdwF3,
        SdwF4,
        SdwF5,
        ItmB0,
        ItmB1,
        ItmB2,
        ItmB3,
        ItmB4,
        ItmB5,
        ItmF0,
        ItmF1,
        ItmF2,
        ItmF3,
        ItmF4,
        ItmF5,
        MAX
    };

    /// <summary>
    /// Each entry holds the ANILK_ icon index, the id passed to LINK_MSG_ID.GetMessage, and the
    /// address per language. Entries are reached only through MORE_APP_ values, so an entry's
    /// position must match its MORE_APP_ value; linkbtnfunc takes linkJP when Global.LanguageType
    /// is JA and linkEN otherwise.
    /// </summary>
    public static readonly LinkList[] DaltalorLink =
        {
            //0:スライディングヒロインズ
            new LinkList(12, 1, 
               "http://itunes.apple.com/jp/app/sliding-heroes/id329996579?mt=8&ign-mpt=uo%3D4",
               "http://itunes.apple.com/us/app/sliding-heroes/id329996579?mt=8&ign-mpt=uo%3D4"),
            //1：ファイナルファンタジー
            new LinkList(13, 2, 
               "http://itunes.apple.com/jp/app/final-fantasy/id354972939?mt=8&ign-mpt=uo%3D4",
               "http://itunes.apple.com/us/app/final-fantasy/id354972939?mt=8&ign-mpt=uo%3D4"),
            //2：Chaos Rings
            new LinkList(14, 3,
               "http://itunes.apple.com/jp/app/chaos-rings/id365678365?mt=8&ign-mpt=uo%3D4",
               "http://itunes.apple.com/us/app/chaos-rings/id365678365?mt=8&ign-mpt=uo%3D4"),
            //3：ファイナルファンタジーII
            new LinkList(15, 4,
               "http://itunes.apple.com/jp/app/final-fantasy-ii/id354974729?mt=8&ign-mpt=uo%3D4",
               "http://itunes.apple.com/us/app/final-fantasy-ii/id354974729?mt=8&ign-mpt=uo%3D4"),
            //4：Song Summoner: The Unsung Heroes
            new LinkList(16, 5,
               "http://itunes.apple.com/jp/app/song-summoner-the-unsung-heroes/id340350697?mt=8&ign-mpt=uo%3D4",
               "http://itunes.apple.com/us/app/song-summoner-the-unsung-heroes/id340350697?mt=8&ign-mpt=uo%3D4"),
            //5：Hills and Rivers Remain
            new LinkList(17, 6,
               "http://itunes.apple.com/jp/app/hills-and-rivers-remain/id334825813?mt=8&ign-mpt=uo%3D4",
               "http://itunes.apple.com/us/app/hills-and-rivers-remain/id334825813?mt=8&ign-mpt=uo%3D4"),
            //6：Crystal Defenders
            new LinkList(18, 7,
               "http://itunes.apple.com/jp/app/crystal-defenders/id300186798?mt=8&ign-mpt=uo%3D4",
               "http://itunes.apple.com/us/app/crystal-defenders/id300186798?mt=8&ign-mpt=uo%3D4"),
            //7：VANGUARD STORM
            new LinkList(19, 8,
               "http://itunes.apple.com/jp/app/vanguard-storm/id313457759?mt=8&ign-mpt=uo%3D4",
               "http://itunes.apple.com/us/app/vanguard-storm/id313457759?mt=8&ign-mpt=uo%3D4"),
            //8：ファイナルファンタジーXIII Gallery
            new LinkList(20, 9,
               string.Empty,
               string.Empty),
            //9：ファイナルファンタジーVII Gallery
            new LinkList(21, 10,
               string.Empty,
               string.Empty),
            //10：Chaos Rings for iPad
            new LinkList(22, 11,
               string.Empty,
               string.Empty),
            //11：チョコボパニック
            new LinkList(23, 12,
               "http://itunes.apple.com/jp/app/chocobo-panic/id373052434?mt=8",
               "http://itunes.apple.com/us/app/chocobo-panic/id373052434?mt=8"),
            //12：ファイナルファンタジーXIII Gallery for Ipad
            new LinkList(24, 13,
               string.Empty,
               string.Empty),
            //13：Crystal Defenders for iPad
            new LinkList(25, 14,
               "http://itunes.apple.com/jp/app/crystal-defenders-for-ipad/id379052382?mt=8",
               "http://itunes.apple.com/us/app/crystal-defenders-for-ipad/id379052382?mt=8"),
            //14：ファイナルファンタジーVII Gallery for iPad
            new LinkList(26, 15,
               string.Empty,
               string.Empty),
            //15：Fullmetal Gallery
            new LinkList(27, 16,
               "http://itunes.apple.com/jp/app/id399746315?mt=8",
               "http://itunes.apple.com/us/app/id399746315?mt=8"),
            //16：Voice Fantasy
            new LinkList(28, 17,
               "http://itunes.apple.com/jp/app/voice-fantasy/id398443202?mt=8",
               "http://itunes.apple.com/us/app/voice-fantasy/id398443202?mt=8"),
            //17：Mana 2
            new LinkList(29, 18,
               "http://itunes.apple.com/jp/app/id407949800?mt=8",
               "http://itunes.apple.com/us/app/id407949800?mt=8"),
            //18：GANGAN ON STORE
            new LinkList(30, 19,
               "http://itunes.apple.com/jp/app/id414617249?mt=8",
               string.Empty),
            //19：FFVII WALL
            new LinkList(31, 20,
               "http://itunes.apple.com/jp/app/final-fantasy-vii-compilation/id414143656?mt=8",
               "http://itunes.apple.com/us/app/final-fantasy-vii-compilation/id414143656?mt=8"),
            //20：SOUL EATER Gallery
            new LinkList(32, 21,
               "http://itunes.apple.com/jp/app/id420364688?mt=8",
               "http://itunes.apple.com/us/app/soul-eater-gallery/id420364688?mt=8"),
            //21：DD FF Gallery
            new LinkList(33, 22,
               string.Empty,
               string.Empty),
            //22：Dissidia 012 [duodecim] Final Fantasy AR
            new LinkList(34, 23,
                   "http://itunes.apple.com/jp/app/dissidia-012-final-fantasy-ar/id427120410?mt=8",
                   "http://itunes.apple.com/us/app/dissidia-012-final-fantasy-ar/id427120410?mt=8"),
            //23：ファイナルファンタジーIII
            new LinkList(35, 24,
                  "http://itunes.apple.com/jp/app/final-fantasy-iii/id424591347?mt=8",
                  "http://itunes.apple.com/us/app/final-fantasy-iii/id424591347?mt=8"),
            //24："Summer Story"
            new LinkList(36, 25,
                  "http://itunes.apple.com/jp/app/summer-story/id432292560?mt=8",
                  "http://itunes.apple.com/us/app/summer-story/id432292560?mt=8"),
            //25：Chaos Rings Omega
            new LinkList(37, 26,
                  "http://itunes.apple.com/jp/app/id427167908?mt=8",
                  "http://itunes.apple.com/app/id424794827?mt=8"),
            //26：Final Fantasy Tactics
            new LinkList(38, 27,
                  "http://itunes.apple.com/jp/app/id446761242?mt=8",
                  "http://itunes.apple.com/app/id446760220?mt=8"),
            //27：Chaos Rings II
            new LinkList(39, 30,
                  "http://itunes.apple.com/jp/app/chaos-rings-ii/id495157460?mt=8",
                  "http://itunes.apple.com/us/app/chaos-rings-ii/id495153860?mt=8"),
            //28:Imaginary Range
            new LinkList(40,31,
					"http://itunes.apple.com/jp/app/id429362380?mt=8", 
					"http://itunes.apple.com/app/id429362380?mt=8"),
            //29:DALTALOR MAIL
            new LinkList(41,32,
					"http://itunes.apple.com/jp/app/id401803574?mt=8", 
					"http://itunes.apple.com/us/app/id401803574?mt=8"),
            //30:Native
            new LinkList(42,33,
					"http://itunes.apple.com/jp/app/id444910822?mt=8", 
					"http://itunes.apple.com/app/id444910822?mt=8"),
            //31:Chrono Trigger for Phone
            new LinkList(43,34,                
					"http://itunes.apple.com/jp/app/id479428095?mt=8",                
					"http://itunes.apple.com/us/app/chrono-trigger/id479431697?mt=8"),
            //32:Nanashi
            new LinkList(44,35,
					"http://itunes.apple.com/jp/app/id485556757?mt=8", 
					string.Empty),
            //33:774 [Deaths]
            new LinkList(45,36,
					"http://itunes.apple.com/jp/app/774-deaths/id501273179?mt=8", 
					"http://itunes.apple.com/us/app/774-deaths/id501247581?mt=8"),
            //34:Itadaki Street for Smartphone
            new LinkList(46,37,
					"http://itunes.apple.com/jp/app/itadakisutorito-for-smartphone/id485548636?mt=8", 
					string.Empty),
            //35:Crystal Defenders Lite
            new LinkList(47,38,
					string.Empty, 
					string.Empty),
            //36:Deus Ex
            new LinkList(48,39,
					string.Empty, 
					string.Empty),
            //37:Hills and Rivers Remain Lite
            new LinkList(49,40,
					string.Empty, 
					string.Empty),
            //38:Song Summoner Lite
            new LinkList(50,41,
					string.Empty, 
					string.Empty),
            //39:Chaos Rings II for iPad
            new LinkList(51,42,
					"http://itunes.apple.com/jp/app/chaos-rings-ii-for-ipad/id495158907?mt=8",
					"http://itunes.apple.com/us/app/chaos-rings-ii-for-ipad/id495155111?mt=8"),
            //40:Chaos Rings Omega for iPad
            new LinkList(52,29,
					"http://itunes.apple.com/jp/app/chaos-rings-o-for-ipad/id427445651?mt=8", 
					"http://itunes.apple.com/us/app/chaos-rings-o-for-ipad/id427445571?mt=8"),
            //41:ファイナルファンタジーIII for iPad
            new LinkList(53,28,
					"http://itunes.apple.com/jp/app/final-fantasy-iii-for-ipad/id430823968?mt=8", 
					"http://itunes.apple.com/us/app/final-fantasy-iii-for-ipad/id430823968?mt=8"),
			//42:Imaginary Range HD
			new LinkList(54,43,
					"http://itunes.apple.com/jp/app/imaginary-range-hd/id431226213?mt=8",
					"http://itunes.apple.com/us/app/imaginary-range-hd/id431226213?mt=8"),
            //43:ファイナルファンタジータクティクス獅子戦争
			new LinkList(63,44,
					"http://itunes.apple.com/jp/app/final-fantasy-tactics-shi/id503823298?mt=8", 
					"http://itunes.apple.com/us/app/final-fantasy-tactics-war/id500098096?mt=8"),
			//44:Square Zenvivel AppStore
			new LinkList(67,45,
					"http://itunes.apple.com/jp/artist/square-zenvivel/id300186801?mt=8", 
					"http://itunes.apple.com/us/artist/square-zenvivel/id300186801?mt=8"),
			//45:ガディアンクルス
			new LinkList(55,46,
					"http://itunes.apple.com/jp/app/gadiankurusu/id502462904?mt=8", 
					string.Empty),
			//46:あなたの図書館
			new LinkList(56,47,
					"http://itunes.apple.com/jp/app/anata-tu-shu-guan/id516851212?mt=8", 
					string.Empty),
			//47:拡散性ミリオンアーサー
			new LinkList(57,48,
					"http://itunes.apple.com/jp/app/kuo-san-xingmirionasa/id497936185?mt=8", 
					string.Empty),
        };
    /// <summary>
    /// Indexed by DaltalorBtnID. The two item columns at X 38 and 504 are the same as the
    /// current-page columns in DaltalorSprPosX.
    /// </summary>
    private static readonly int[] DaltalorBtnPosX =
    {
        838,    //クローズ
        14,     //らふと
        812,    //みぎ
        38,     //内容1st
        38,     //内容2st
        38,      //内容3st
        504,    //内容4st
        504,     //内容5st
        504      //内容6st
    };
    /// <summary>
    /// Paired with DaltalorBtnPosX; the item rows at 96, 256 and 416 match the shadow rows in
    /// DaltalorSprPosY and sit 2 layout units above the text rows in DaltalorTextPosY.
    /// </summary>
    private static readonly int[] DaltalorBtnPosY =
    {
        4,      //クローズ
        566,    //らふと
        566,    //みぎ
        96,     //内容1st
        256,    //内容2st
        416,     //内容3st
        96,     //内容4st
        256,    //内容5st
        416     //内容6st
    };
    /// <summary>
    /// Released pictures for Close, Left and Right only (ComBackOff, LinkLeftOff, LinkRightOff).
    /// Item buttons take icon animations from DaltalorLink instead, so this table has three entries
    /// and is never read for ids 3 and up.
    /// </summary>
    private static readonly int[] DaltalorBtnPat =
    {
        7,      //クローズ
        3,      //らふと
        5       //みぎ
    };
    /// <summary>
    /// Pressed counterparts (ComBackOn, LinkLeftOn, LinkRightOn), shown while a touch stays on
    /// Close, Left or Right.
    /// </summary>
    private static readonly int[] DaltalorBtnPatO =
    {
        8,      //クローズ
        4,      //らふと
        6       //みぎ
    };
    /// <summary>
    /// Hit sizes for the touch rectangles only, indexed by DaltalorBtnID.
    /// </summary>
    private static readonly int[] DaltalorBtnWidth =
    {
        94,     //クローズ
        132,    //らふと
        132,     //みぎ
        114,     //内容1st
        114,     //内容2st
        114,     //内容3st
        114,      //内容4st
        114,      //内容5st
        114      //内容6st
    };
    private static readonly int[] DaltalorBtnHeight =
    {
        62,     //クローズ
        68,     //らふと
        68,     //みぎ
        114,     //内容1st
        114,     //内容2st
        114,     //内容3st
        114,     //内容4st
        114,     //内容5st
        114      //内容6st
    };
    //---------------------
    //リンク
    //---------------------
    private static readonly int[] DaltalorSprPosX =
    {
        16,      //楯
        -960,    //左右
        992,     //左右
        38,    //内容1st
        38,    //内容2st
        38,      //内容3st
        504,    //内容1st
        504,      //内容2st
        504,     //内容3st
        -938,     //内容4st
        -938,       //内容5st
        -938,        //内容6st
        -472,      //内容1st
        -472,       //内容2st
        -472,        //内容3st
        1014,      //内容4st
        1014,       //内容5st
        1014,        //内容6st
        1480,      //内容7st
        1480,       //内容8st
        1480,        //内容9st
        -938,      //内容10st
        -938,       //内容11st
        -938,        //内容12st
        -472,      //内容10st
        -472,       //内容11st
        -472,        //内容12st
        1014,      //内容13st
        1014,       //内容14st
        1014,        //内容15st
        1480,      //内容16st
        1480,       //内容17st
        1480,        //内容18st
    };
    /// <summary>
    /// Indexed by DaltalorSprID. The neighbour pages are offset by one page width: 38 - 976 = -938
    /// on the left, and 38 + 976 = 1014 on the right.
    /// </summary>
    private static readonly int[] DaltalorSprPosY =
    {
        76,     //楯
        76,     //左右
        76,      //左右
        96,      //内容1st
        256,     //内容2st
        416,      //内容3st
        96,     //内容4st
        256,     //内容5st
        416,      //内容6st
        96,
        256,
        416,
        96,
        256,
        416,
        96,
        256,
        416,
        96,
        256,
        416,
        96,
        256,
        416,
        96,
        256,
        416,
        96,
        256,
        416,
        96,
        256,
        416
    };
    /// <summary>
    /// Depth per DaltalorSprID: frames at 15.9, all eighteen shadows at 15.8, and the
    /// neighbour-page icons at 15.7, the same depth pagedraw gives the current page's icon buttons.
    /// In DaltalorSprPosX the frame copies sit at 16 − 976 = −960 and 16 + 976 = 992.
    /// </summary>
    private static readonly float[] DaltalorSprPosZ =
    {
        15.9f,     //楯
        15.9f,     //左右
        15.9f,      //左右
        15.8f,      //内容1st
        15.8f,     //内容2st
        15.8f,      //内容3st
        15.8f,     //内容4st
        15.8f,     //内容5st
        15.8f,      //内容6st
        15.8f,
        15.8f,
        15.8f,
        15.8f,
        15.8f,
        15.8f,
        15.8f,
        15.8f,
        15.8f,
        15.8f,
        15.8f,
        15.8f,
        15.7f,
        15.7f,
        15.7f,
        15.7f,
        15.7f,
        15.7f,
        15.7f,
        15.7f,
        15.7f,
        15.7f,
        15.7f,
        15.7f
    };
    /// <summary>
    /// Only the entries below ItmB0 (21 of them) are read, by LinkSprSet: 0 is LinkWin for the
    /// three frames and 11 is LinkIconShadow for the eighteen shadows. The icon sprites get their
    /// animation from DaltalorLink in updatepageitems, which is why the table stops short of
    /// DaltalorSprID.MAX.
    /// </summary>
    private static readonly int[] DaltalorSprPat =
    {
        0,       //楯
        0,       //左右
        0,       //左右
        11,      //内容1st
        11,      //内容2st
        11,      //内容3st
        11,      //内容4st
        11,      //内容5st
        11,      //内容6st
        11,
        11,
        11,
        11,
        11,
        11,
        11,
        11,
        11,
        11,
        11,
        11,
    };
    /// <summary>
    /// Indexed by link_text slot: 0–5 the current page, 6–11 the page on the left, 12–17 the page
    /// on the right, as updatepageitems fills them. Each column is 144 right of its icon column
    /// (182 = 38 + 144, 648 = 504 + 144), and neighbour columns are shifted by the 976 page width,
    /// e.g. 182 − 976 = −794 and 648 + 976 = 1624.
    /// </summary>
    private static readonly int[] DaltalorTextPosX =
    {
        182,      //内容1st
        182,     //内容2st
        182,      //内容3st
        648,    //内容4st
        648,    //内容5st
        648,      //内容6st
        -794,      //内容7st
        -794,      //内容8st
        -794,      //内容9st
        -328,     //内容10st
        -328,       //内容11st
        -328,        //内容12st
        1158,      //内容1st
        1158,       //内容2st
        1158,        //内容3st
        1624,      //内容4st
        1624,       //内容5st
        1624        //内容6st
    };
    /// <summary>
    /// Rows are the item rows plus 2 (98 = 96 + 2), repeated for the three pages.
    /// </summary>
    private static readonly int[] DaltalorTextPosY =
    {
        98,      //内容1st
        258,     //内容2st
        418,      //内容3st
        98,     //内容4st
        258,    //内容5st
        418,      //内容6st
        98,     //内容7st
        258,    //内容8st
        418,      //内容9st
        98,     //内容10st
        258,       //内容11st
        418,        //内容12st
        98,      //内容1st
        258,       //内容2st
        418,        //内容3st
        98,      //内容4st
        258,       //内容5st
        418        //内容6st
    };

    //---------------------------------------------------------------------------------------------
    //	Private Event Function
    //---------------------------------------------------------------------------------------------
    //フェードイン
    void FadeinDelegate()
    {
        mMainFlg = true;
        mUITouch.ResetState();
        Global.CameraFade.RemoveFadeEndFunction(FadeinDelegate);
    }
    //フェードアウト
    void FadeOutDelegateSres()
    {
        TextTerminate();
        // Fade-end callback for Continue when GetItemNum(709) is positive. ResultType is written
        // before LoadLevel so it is already set when the next scene starts.
        MiscParam.GetMiscParam.ResultType = ResultShare.eResultType.Sleep;
        Application.LoadLevel("BattleResult");
        Global.CameraFade.RemoveFadeEndFunction(FadeOutDelegateSres);
    }
    /// <summary>
    /// Fade-end callback for New when a backup save exists: it sets DELMENU and loads UI_MbsRank.
    /// Every fade delegate here unregisters itself from CameraFade, so it runs once for the fade
    /// that passed it.
    /// </summary>
    void FadeOutDelegateDelsave()
    {
        TextTerminate();
        MiscParam.GetMiscParam.mbsMenuKind = MiscParam.MBSMENU_.DELMENU;
        Application.LoadLevel("UI_MbsRank");
        Global.CameraFade.RemoveFadeEndFunction(FadeOutDelegateDelsave);
    }
    /// <summary>
    /// Shared by New without a backup save and by Continue. Continue has already set EnterMode to
    /// CONTINUE before starting the fade, while these three field flags are written on every entry.
    /// </summary>
    void FadeOutDelegateField()
    {
        TextTerminate();
        Global.GetFieldParam().FromDebug = false;
        Global.GetFieldParam().isFromField = true;
        Global.GetFieldParam().isEnableMapChange = false;
        FieldManager.Enter();
        Global.CameraFade.RemoveFadeEndFunction(FadeOutDelegateField);
    }
    //リンクフェード
    void ScFadeInDelegate()
    {
        // Fade-in callback started at the end of TitleSprSet and LinkSprSet. It sets mMainFlg,
        // which Update needs before it does anything, and clears mOnAnimation so button handling
        // resumes once the new screen is shown.
        mMainFlg = true;
        mOnAnimation = false;
        mUITouch.ResetState();
        Global.CameraFade.RemoveFadeEndFunction(this.ScFadeInDelegate);
    }
    /// <summary>
    /// Swaps screens when the fade-out ends. mIsLinkScreen still names the screen being left, so
    /// true rebuilds the title screen and shows the opening's logo, base and box sprites again, and
    /// false builds the link screen and hides them. The builders flip mIsLinkScreen and start the
    /// fade back in.
    /// </summary>
    void ScFadeOutDelegate()
    {
        if (mIsLinkScreen)
        { 
            TitleSprSet();
            logoanim.Hide(false);
            baseanim.Hide(false);
            boxanim.Hide(false);
        }
        else
        {
            LinkSprSet();
            logoanim.Hide(true);
            baseanim.Hide(true);
            boxanim.Hide(true);
        }
        Global.CameraFade.RemoveFadeEndFunction(this.ScFadeOutDelegate);
    }
    /// <summary>
    /// Loads the backup once per component; later calls return at once because IsBackUp_AccessCheck
    /// stays true. The outcome sets at most one route flag for Start: IsBackUpSave, IsBackUpInit or
    /// IsBackUpError.
    /// </summary>
    private void S_BackUp_AccessCheck()
    {
        if (IsBackUp_AccessCheck)
        {
            return;
        }

        BackUp_AccessCheck = SaveLoad.BackUpProcess.LoadProcess();
        IsBackUp_AccessCheck = true;
        IsBackUpInit = false;

        switch (BackUp_AccessCheck)
        {
            case SaveLoad.eLoadResult.Success:			//!< (0)  成功.
                // A successful load alone is not enough: Continue and tap-to-skip are enabled only
                // when the loaded GameFlag carries BackupSave.
                if ((PlayerParam.GetPlayerParam.GameFlag & PlayerParam.eGameFlag.BackupSave) != 0)
                {
                    IsBackUpSave = true;
                }
                else
                {
                    print("GameFlag not BackupSave");
                }
                break;
            case SaveLoad.eLoadResult.Failure:			//!< (1)  失敗.
                IsBackUpError = true;
                break;
            case SaveLoad.eLoadResult.NotFileExists:	//!< (2)  ファイルが無い.
                // With no file an auto-save is written and the BackupSave flag cleared; Start then
                // sends the player to UI_MbsRank in FIRSTINIT mode.
                SaveLoad.BackUpProcess.AutoSaveProcess();
                PlayerParam.GetPlayerParam.GameFlag &= (~PlayerParam.eGameFlag.BackupSave);
                IsBackUpInit = true;
                break;
            case SaveLoad.eLoadResult.FileBroken:		//!< (3)  データが壊れている.
                IsBackUpError = true;
                break;
        }
    }

    /// <summary>
    /// Master gate for Update: false until a fade-in callback runs, so nothing in Update happens
    /// before Start has built the title sprites and started that fade.
    /// </summary>
    private bool mMainFlg = false;
    /// <summary>
    /// True while a screen fade, a page scroll or a spring-back is running. Update skips button
    /// handling while it is set, so one tap cannot start a second transition on top of the first.
    /// </summary>
    private bool mOnAnimation = false;
    /// <summary>
    /// False while the title buttons are built, true while the link pages are; set by TitleSprSet
    /// and LinkSprSet and read by ScFadeOutDelegate and Update to choose what to run.
    /// </summary>
    private bool mIsLinkScreen = false;
    private UITouchControl mUITouch = new UITouchControl();

    /// <summary>
    /// True from Start until the opening reaches READY; while set, Update runs the OpeningSeq
    /// stages instead of button handling and buttonanim.
    /// </summary>
    private bool mOnTitleAnim = false;

    //BG
    public SpriteText textbase;
    public SpriteText textbaseE;

    /// <summary>
    /// Set only by S_BackUp_AccessCheck. It enables Continue, the Continue text sprite, its idle
    /// animation and tap-to-skip in the opening, and it sends New through the delete menu.
    /// </summary>
    private bool IsBackUpSave = false;
    private SaveLoad.eLoadResult BackUp_AccessCheck;
    private bool IsBackUp_AccessCheck;
    private bool IsBackUpInit = false;
    private bool IsBackUpError = false;
    /// <summary>
    /// Static because the nested animator classes read it in their constructors; Start sets it
    /// before creating them and before TitleSprSet, so language-specific resources and animations
    /// are chosen from the right value.
    /// </summary>
    private static bool isJP = false;

    private ushort phase = 0;
    private int cntSnd = 0;                       //!< ディレイカウンタ
    private float buttonanimdelay = 0.0f;
    /// <summary>
    /// Layout-to-world scale, static so that calcoffset can be static and callable from the nested
    /// classes. All stay zero until Start fills them, and calcoffset would then map every point to
    /// (0, 0).
    /// </summary>
    private static float mBasewidth = 0.0f;
    private static float mBaseheight = 0.0f;
    private static float mBaseScaleW = 0.0f;
    private static float mBaseScaleH = 0.0f;
    private static float mBaseOffsetY = 0.0f;
    /// <summary>
    /// 1 when the camera is narrower than 1024 pixels, 1.125 otherwise; Start, calctouchoffset and
    /// the MORE_LIST choice all branch on whether it equals 1.
    /// </summary>
    private static float mYtouchscale = 0.0f;
    /// <summary>
    /// Opening timer: DELAY0 treats it as seconds (starting at 1.0 and lowered by deltaTime),
    /// DELAY1–DELAY3 as a count of Update calls (lowered by 1 per call).
    /// </summary>
    private float framecount;
    /// <summary>
    /// Row of BtnNewAnim and BtnContAnim currently shown by buttonanim.
    /// </summary>
    private int animpos = 0;
    /// <summary>
    /// Horizontal shift in layout units added to every link sprite and text by pagedraw; 0 means
    /// the current page is centred and ±976 means a whole page has slid past.
    /// </summary>
    private float mScrollOfs = 0f;
    /// <summary>
    /// Touch x where a possible drag began; 0 means none is recorded, which is the value
    /// linkbtnfunc checks before recording one.
    /// </summary>
    private float mScrollStartPos;
    /// <summary>
    /// Signed number of page steps still to scroll: positive moves to higher page numbers with the
    /// content sliding left, negative to lower ones. pagedraw consumes one step each time the
    /// offset passes a full page.
    /// </summary>
    private int mScrollDir = 0;
    private bool mIsDragging = false;
    /// <summary>
    /// Phase of the drag-hint wobble, kept in [0, 10) and truncated to index the offset tables in
    /// touchiconanim.
    /// </summary>
    private float touchiconanimcount = 0.0f;
    /// <summary>
    /// Character size for the link texts; Start sets 42.5 (wide) or keeps 48 (narrow) for JP, and
    /// 33.75 (wide) or 38 (narrow) otherwise.
    /// </summary>
    private float textsize = 48.0f;
    /// <summary>
    /// Length of MORE_LIST and the page count Start derives from it, numMaxPages = ceil(numOfItems
    /// / 6): 30 items give 5 pages, 7 items give 2.
    /// </summary>
    private int numOfItems = 0;
    private int numMaxPages = 0;

    /// <summary>
    /// Points at one of the four lists below, picked in Start by language and layout. Each value
    /// indexes DaltalorLink, and list position i is shown on page i / 6 in slot i % 6, e.g.
    /// position 13 is page 2, slot 1.
    /// </summary>
    private MORE_APP_[] MORE_LIST;
    private MORE_APP_[] MORE_IPAD_JP = new MORE_APP_[10]
    {
        MORE_APP_.GUARDIAN,
        MORE_APP_.LIBRARY,
        MORE_APP_.CHAOS2_IPAD,
        MORE_APP_.CHAOSO_IPAD,
        MORE_APP_.IMAGINARY_RANGE_IPAD,
        MORE_APP_.FF3_IPAD,
        MORE_APP_.GANGAN,
        MORE_APP_.DEFENDERS_IPAD,
        MORE_APP_.CHOCOBO,
        MORE_APP_.ANDMORE
    };
    private MORE_APP_[] MORE_IPHONE_JP = new MORE_APP_[30]
    {
        MORE_APP_.GUARDIAN,
        MORE_APP_.LIBRARY,
        MORE_APP_.MILLION,
        MORE_APP_.NANA_DEATHS,
        MORE_APP_.ITADAKI,
        MORE_APP_.CHAOS2,
        MORE_APP_.NANASHI,
        MORE_APP_.CHRONO_TRIGGER,
        MORE_APP_.FFTACTICS,
        MORE_APP_.NATIVE_,
        MORE_APP_.DALTALOR_MAIL,
        MORE_APP_.CHAOS_OMEGA,
        MORE_APP_.IMAGINARY_RANGE,
        MORE_APP_.SUMMER_STORY,
        MORE_APP_.DISSIDIA_012_FF_AR,
        MORE_APP_.FF3,
        MORE_APP_.SOULEATER_GALLERY,
        MORE_APP_.GANGAN,
        MORE_APP_.FFVII_WALL,
        MORE_APP_.MANA2,
        MORE_APP_.FULLMETAL_GALLERY,
        MORE_APP_.VOICE_FANTASY,
        MORE_APP_.CHAOS,
        MORE_APP_.FF,
        MORE_APP_.FF2,
        MORE_APP_.SONG,
        MORE_APP_.SANGA,
        MORE_APP_.SLIDING,
        MORE_APP_.VANGUARD,
        MORE_APP_.DEFENDERS
    };
    private MORE_APP_[] MORE_IPAD_EN = new MORE_APP_[7]
    {
        MORE_APP_.CHAOS2_IPAD,
        MORE_APP_.CHAOSO_IPAD,
        MORE_APP_.IMAGINARY_RANGE_IPAD,
        MORE_APP_.FF3_IPAD,
        MORE_APP_.DEFENDERS_IPAD,
        MORE_APP_.CHOCOBO,
        MORE_APP_.ANDMORE
    };
    private MORE_APP_[] MORE_IPHONE_EN = new MORE_APP_[24]
    {
        MORE_APP_.NANA_DEATHS,
        MORE_APP_.CHAOS2,
        MORE_APP_.CHRONO_TRIGGER,
        MORE_APP_.FFTACTICS,
        MORE_APP_.NATIVE_,
        MORE_APP_.DALTALOR_MAIL,
        MORE_APP_.CHAOS_OMEGA,
        MORE_APP_.IMAGINARY_RANGE,
        MORE_APP_.SUMMER_STORY,
        MORE_APP_.DISSIDIA_012_FF_AR,
        MORE_APP_.FF3,
        MORE_APP_.SOULEATER_GALLERY,
        MORE_APP_.FFVII_WALL,
        MORE_APP_.MANA2,
        MORE_APP_.FULLMETAL_GALLERY,
        MORE_APP_.VOICE_FANTASY,
        MORE_APP_.CHAOS,
        MORE_APP_.FF,
        MORE_APP_.FF2,
        MORE_APP_.SONG,
        MORE_APP_.SANGA,
        MORE_APP_.SLIDING,
        MORE_APP_.VANGUARD,
        MORE_APP_.DEFENDERS
    };

    /// <summary>
    /// Eighteen texts: six slots for each of the current, left and right pages. They are created
    /// once in Start and survive screen switches, because SprRelease leaves them alone and
    /// TitleSprSet only hides them.
    /// </summary>
    private SpriteText[] link_text = new SpriteText[18];
    private int mNowPage = 0;
    /// <summary>
    /// Layout x of the first page dot, computed in LinkSprSet and reused to build the dot hit
    /// rectangles in linkbtnfunc.
    /// </summary>
    private int mIndLeftSidePos = 0;
    private PackedSprite bg_spr = null;
    /// <summary>
    /// Reused by both screens: sized by BtnID on the title screen and by DaltalorBtnID on the link
    /// screen. Code indexing these arrays must match the screen that mIsLinkScreen reports.
    /// </summary>
    private PackedSprite[] button_spr = null;
    private PackedSprite[] img_spr = null;
    private PackedSprite[] ind_spr = null;
    /// <summary>
    /// Drag hints created once in Start from the link atlas; touchiconanim shows them only while
    /// mIsDragging is true.
    /// </summary>
    private PackedSprite lefttouch_spr = null;
    private PackedSprite righttouch_spr = null;
    //------------------------------------------------------------------
    // タイトルOPシーケンス用
    //------------------------------------------------------------------
    enum OpeningSeq : int {
        /// <summary>
        /// Stages run in this order, and the code advances with oState++, so a new stage must be
        /// inserted where it belongs in the sequence.
        /// </summary>
        DELAY0,
        SQEXLOGO,
        HANDLOGO,
        TITLEBASE,
        DELAY1,
        TITLELOGO,
        DELAY2,
        SOLOLOGO,
        DELAY3,
        BTNANIM,
        READY
    };
    /// <summary>
    /// Opening animators, created near the end of Start after the layout scale and isJP are known,
    /// since their constructors place sprites with calcoffset and pick language-specific
    /// animations.
    /// </summary>
    private titlelogo logoanim = null;
    private titlebase baseanim = null;
    private solobox boxanim = null;
    private btnalpha alphaanim = null;
    private makerlogo mlogoanim = null;
    private OpeningSeq oState = OpeningSeq.DELAY0;
    /// <summary>
    /// Fades one logo animation in, holds it and fades it out, timed by Time.deltaTime. The opening
    /// reuses the single instance for both logos by calling start again once isActive turns false.
    /// </summary>
    class makerlogo
    {
        private const float staytime = 1.0f;
        private const float fadetime = 1.0f;
        private const float canceltime = 0.16666667f;

        enum State_ : int
        {
            NONE,
            FADEIN,
            STAY,
            FADEOUT,
            CANCELFADE
        };

        private bool active;
        private float framecount;		// 汎用フレームカウンタ
        private PackedSprite logospr;	// スプライトポインタ
        private float alpha;			// α値
        private State_ state;			// シーケンス状態

        //constructor
        public makerlogo()
        {
            // The sprite starts inactive and transparent black, so nothing shows until start; the
            // anchor and the (0.5, 0.5) position match titlebase and the link background.
            logospr = PackedSprite.Instantiate(PackedSprite.LoadFromResource(resstr));
            logospr.CalcCamera = CalcCamera.GetCamera;
            logospr.anchor = SpriteRoot.ANCHOR_METHOD.TEXTURE_OFFSET;
            logospr.transform.position = new Vector3(0.5f, 0.5f, mainframe_distance);
            logospr.SetColor(new UnityEngine.Color(0, 0, 0, 0));
            logospr.gameObject.active = false;
            state = State_.NONE;
        }
        //region
        public void start(int animno, bool keycancel)
        {
            // start is ignored unless the last run has ended (state NONE). With keycancel the
            // fade-in is skipped and the logo begins fully opaque in STAY, which is how a skip
            // carries over from the first logo to the second.
            if (state == State_.NONE)
            {
                logospr.gameObject.active = true;
                logospr.PlayAnim(animno);
                framecount = 0.0f;
                alpha = 0.0f;
                active = true;
                state = State_.FADEIN;
                if (keycancel == true)
                {
                    alpha = 1.0f;
                    state = State_.STAY;
                    logospr.SetColor(new UnityEngine.Color(1.0f, 1.0f, 1.0f, 1.0f));
                }
            }
        }
        /// <summary>
        /// FADEIN raises alpha by deltaTime / fadetime, so it is full after 1 s; STAY waits
        /// staytime (1 s); FADEOUT lowers alpha over 1 s and then term makes the logo inactive,
        /// which the opening polls through isActive.
        /// </summary>
        public void update()
        {
            if (active)
            {
                switch (state)
                {
                    case State_.FADEIN:
                        alpha = alpha + Time.deltaTime * (1.0f / fadetime);
                        if (alpha >= 1.0f)
                        {
                            alpha = 1.0f;
                            state = State_.STAY;
                            framecount = 0.0f;
                        }
                        logospr.SetColor(new UnityEngine.Color(alpha, alpha, alpha, alpha));
                        break;
                    case State_.STAY:
                        framecount += Time.deltaTime;
                        if (framecount >= staytime)
                        {
                            framecount = 0.0f;
                            state = State_.FADEOUT;
                        }
                        break;
                    case State_.FADEOUT:
                        alpha = alpha - Time.deltaTime * (1.0f / fadetime);
                        if (alpha <= 0.0f)
                        {
                            term();
                        }
                        logospr.SetColor(new UnityEngine.Color(alpha, alpha, alpha, alpha));
                        break;
                    case State_.CANCELFADE:
                        alpha = alpha - Time.deltaTime * (1.0f / canceltime);
                        if (alpha <= 0.0f)
                        {
                            term();
                        }
                        logospr.SetColor(new UnityEngine.Color(alpha, alpha, alpha, alpha));
                        break;
                }
            }
        }
        public void term()
        {
            active = false;
            logospr.gameObject.active = false;
            state = State_.NONE;
        }
        /// <summary>
        /// A tap during fade-in jumps to full opacity and restarts the hold; a tap during hold or
        /// fade-out ends the logo at once. Calls while inactive do nothing.
        /// </summary>
        public void cancel()
        {
            if (active)
            {
                if (state == State_.FADEIN)
                {
                    alpha = 1.0f;
                    state = State_.STAY;
                    framecount = 0.0f;
                    logospr.SetColor(new UnityEngine.Color(1.0f, 1.0f, 1.0f, 1.0f));
                }
                else if (state == State_.FADEOUT || state == State_.STAY)
                {
                    term();
                }
            }
        }
        public bool isActive()
        {
            return active;
        }
    };

    /// <summary>
    /// Crossfades two background layers: spr fades in from black over 1 s, then spr2 is activated;
    /// later SetExchange fades spr out over 1.4666667 s, leaving spr2.
    /// </summary>
    class titlebase
    {
        //	Macro Define
        private const float fadetime = 1.0f;		//!< フェードインにかかるマクロ
        /// <summary>
        /// Used as a per-second rate in EXCHANGE, so the fade-out lasts 1.4666667 s, the same as
        /// titlelogo's animtime; both start together at the end of DELAY1 and end together.
        /// </summary>
        private const float fadeouttime = 1.0f / 1.4666667f;		//!< フェードインにかかるマクロ

        enum State_ : int
        {			// シーケンス状態
            NONE,						//!< 非アクティブ状態
            FADEIN,						//!< フェードイン開始状態
            EXCHANGE,						//!< 描画入れ替え
            STAY,						//!< 表示維持状態
            HOLD,						//!< 表示終わり
            CANCEL
        }		//!< スキップによる終わり

        private float alpha;		// α値
        private PackedSprite spr;			// スプライトポインタ
        private PackedSprite spr2;			// スプライトポインタ
        private State_ state;			// シーケンス状態

        //constructor
        public titlebase()
        {
            // Both layers load the same language-specific resource. spr starts transparent black,
            // while spr2 keeps its default colour, so spr2 appears fully drawn as soon as it is
            // activated.
            spr = PackedSprite.Instantiate(PackedSprite.LoadFromResource(isJP ? UITitleLayout.resstr2 : UITitleLayout.resstr2E));
            spr.CalcCamera = CalcCamera.GetCamera;
            spr.anchor = SpriteRoot.ANCHOR_METHOD.TEXTURE_OFFSET;
            spr.PlayAnim((int)ANIMB_.BaseF);
            spr.transform.position = new Vector3(0.5f, 0.5f, mainframe_distance);
            spr.SetColor(new UnityEngine.Color(0, 0, 0, 0));
            spr.Hide(false);
            spr.gameObject.active = false;
            spr2 = PackedSprite.Instantiate(PackedSprite.LoadFromResource(isJP ? UITitleLayout.resstr2 : UITitleLayout.resstr2E));
            spr2.CalcCamera = CalcCamera.GetCamera;
            spr2.anchor = SpriteRoot.ANCHOR_METHOD.TEXTURE_OFFSET;
            spr2.PlayAnim((int)ANIMB_.BaseF2);
            spr2.transform.position = new Vector3(0.5f, 0.5f, mainframe_distance + 0.01f);
            spr2.Hide(false);
            spr2.gameObject.active = false;
            state = State_.NONE;
        }
        //region
        public void start(bool keycancel)
        {
            // With keycancel, spr is skipped and spr2 shown directly in CANCEL, which isStay
            // accepts, so the opening can move on immediately.
            if (state == State_.NONE)
            {
                state = State_.FADEIN;
                alpha = 0.0f;
                spr.gameObject.active = true;
                if (keycancel == true)
                {
                    spr.gameObject.active = false;
                    spr2.gameObject.active = true;
                    state = State_.CANCEL;
                }

            }
        }
        /// <summary>
        /// Only FADEIN and EXCHANGE animate; STAY, HOLD and CANCEL hold still. spr2 is activated
        /// only once spr reaches full alpha, so the fade-in is seen on spr alone.
        /// </summary>
        public void update()
        {
            switch (state)
            {
                case State_.FADEIN:
                    alpha = alpha + Time.deltaTime * (1.0f / fadetime);
                    if (alpha >= 1.0f)
                    {
                        alpha = 1.0f;
                        state = State_.STAY;
                        spr2.gameObject.active = true;
                    }
                    spr.SetColor(new UnityEngine.Color(alpha, alpha, alpha, alpha));
                    break;
                case State_.EXCHANGE:
                    // EXCHANGE keeps rgb at 1 and lowers only alpha, unlike FADEIN, which fades
                    // from black. When alpha reaches 0, spr is deactivated and the state settles
                    // in HOLD.
                    alpha = alpha - Time.deltaTime * (fadeouttime);
                    if (alpha <= 0.0f)
                    {
                        alpha = 0.0f;
                        state = State_.HOLD;
                        spr.gameObject.active = false;
                    }

                    spr.SetColor(new UnityEngine.Color(1.0f, 1.0f, 1.0f, alpha));
                    break;
            }
        }
        /// <summary>
        /// CANCEL counts as finished so a skipped base lets TITLEBASE advance; HOLD does not, and
        /// no stage after DELAY1 asks baseanim.
        /// </summary>
        public bool isStay()
        {
            return state == State_.STAY || state == State_.CANCEL;
        }
        /// <summary>
        /// Called at the end of DELAY1; spr then fades out from its current alpha, which is 1 after
        /// a full fade-in.
        /// </summary>
        public void SetExchange()
        {
            state = State_.EXCHANGE;
        }
        public void Hide(bool flg)
        {
            spr.Hide(flg);
            spr2.Hide(flg);
        }

        //terminate
        public void term()
        {
            state = State_.NONE;
            spr.gameObject.active = false;
            spr2.gameObject.active = false;
        }
        /// <summary>
        /// Jumps straight to the final look, spr off and spr2 on. After it, update no longer
        /// changes the layers because CANCEL has no case there.
        /// </summary>
        public void cancel()
        {
            spr.gameObject.active = false;
            spr2.gameObject.active = true;
            state = State_.CANCEL;
        }
    };

    /// <summary>
    /// Animates three title sprites together over animtime seconds: spr1 and spr3 fade with an
    /// ease-in curve, while spr2 fades with an ease-out curve and rises moveheight layout units to
    /// its resting row at y 96.
    /// </summary>
    class titlelogo
    {
        //	Macro Define
        private const float animtime = 1.4666667f;		//!< 時間計算用マクロ
        private const float moveheight = 70.0f;		//!< 気球と煙が左下から出てくる距離

        enum State_ : int
        {			// シーケンス状態
            NONE,						//!< 非アクティブ状態
            FADE,						//!< フェードイン開始状態
            STAY,						//!< 表示維持状態
        }

        private float alpha1;			// α値
        private float alpha2;			// α値
        private PackedSprite spr1;			// スプライトポインタ
        private PackedSprite spr2;			// スプライトポインタ
        private PackedSprite spr3;			// スプライトポインタ
        private float pos;			// α値
        private float framecount;		// 汎用フレームカウンタ
        private State_ state;			// シーケンス状態

        //constructor
        public titlelogo()
        {
            spr1 = PackedSprite.Instantiate(PackedSprite.LoadFromResource(resstr));
            spr1.CalcCamera = CalcCamera.GetCamera;
            spr1.PlayAnim(isJP ? (int)ANIM_.titletown : (int)ANIM_.titletownE);
            // Positions are layout coordinates. spr2 starts at y 166, its resting row 96 plus
            // moveheight 70, so the first frame of the rise matches the placement here.
            spr1.transform.position = calcoffset(new Vector3(72.0f, 22.0f, 15.9f));
            spr1.SetColor(new UnityEngine.Color(0, 0, 0, 0));
            spr1.Hide(false);
            spr1.gameObject.active = false;
            spr2 = PackedSprite.Instantiate(PackedSprite.LoadFromResource(resstr));
            spr2.CalcCamera = CalcCamera.GetCamera;
            spr2.PlayAnim(isJP ? (int)ANIM_.titlelogo : (int)ANIM_.titlelogoE);
            spr2.transform.position = calcoffset(new Vector3(156.0f, 166.0f, 15.8f));
            spr2.SetColor(new UnityEngine.Color(0, 0, 0, 0));
            spr2.Hide(false);
            spr2.gameObject.active = false;
            spr3 = PackedSprite.Instantiate(PackedSprite.LoadFromResource(resstr));
            spr3.CalcCamera = CalcCamera.GetCamera;
            spr3.PlayAnim(isJP ? (int)ANIM_.titlesublogo : (int)ANIM_.titlesublogoE);
            spr3.transform.position = calcoffset(new Vector3(isJP ? 264 : 294, (isJP ? 270.0f : 222.0f), 15.5f));
            spr3.SetColor(new UnityEngine.Color(0, 0, 0, 0));
            spr3.Hide(false);
            spr3.gameObject.active = false;
            state = State_.NONE;
        }
        /// <summary>
        /// Ignored unless idle. keycancel shows all three sprites opaque, with spr2 already on its
        /// resting row, and goes straight to STAY.
        /// </summary>
        public void start(bool keycancel)
        {
            if (state == State_.NONE)
            {
                alpha1 = 0.0f;
                alpha2 = 0.0f;
                pos = moveheight;
                framecount = 0.0f;
                state = State_.FADE;
                spr1.gameObject.active = true;
                spr2.gameObject.active = true;
                spr3.gameObject.active = true;
                if (keycancel == true)
                {
                    spr1.SetColor(new UnityEngine.Color(1, 1, 1, 1));
                    spr2.SetColor(new UnityEngine.Color(1, 1, 1, 1));
                    spr3.SetColor(new UnityEngine.Color(1, 1, 1, 1));
                    spr2.transform.position = calcoffset(new Vector3(156.0f, 96.0f, 15.8f));
                    state = State_.STAY;
                }
            }
        }
        public void update()
        {
            switch (state)
            {
                case State_.FADE:
                    framecount = framecount + Time.deltaTime;
                    // Once framecount reaches animtime the values snap to their end points, so a
                    // long frame cannot overshoot the curve.
                    if (framecount >= animtime)
                    {
                        framecount = animtime;
                        state = State_.STAY;
                        alpha1 = 1.0f;
                        alpha2 = 1.0f;
                        pos = 0.0f;
                    }
                    else
                    {
                        // With t = framecount / animtime, alpha1 = 1 − cos(πt/2) and alpha2 =
                        // sin(πt/2). At t = 0.5 this gives alpha1 ≈ 0.293, alpha2 ≈ 0.707 and pos
                        // = 70 × (1 − 0.707) ≈ 20.5, so spr2 is drawn at y ≈ 116.5.
                        alpha1 = 1.0f - Mathf.Cos((float)(Math.PI / 2.0f) * framecount * (1.0f / animtime));
                        alpha2 = Mathf.Sin((float)(Math.PI / 2.0f) * framecount * (1.0f / animtime));
                        pos = moveheight - Mathf.Sin((float)(Math.PI / 2.0f) * framecount * (1.0f / animtime)) * moveheight;
                    }
                    spr1.SetColor(new UnityEngine.Color(alpha1, alpha1, alpha1, alpha1));
                    spr3.SetColor(new UnityEngine.Color(alpha1, alpha1, alpha1, alpha1));
                    spr2.SetColor(new UnityEngine.Color(alpha2, alpha2, alpha2, alpha2));
                    spr2.transform.position = calcoffset(new Vector3(156.0f, 96.0f + pos, 15.8f));
                    break;
            }
        }
        public void Hide(bool flg)
        {
            spr1.Hide(flg);
            spr2.Hide(flg);
            spr3.Hide(flg);
        }
        public bool isStay()
        {
            return state == State_.STAY;
        }

        public void term()
        {
            state = State_.NONE;
            spr1.gameObject.active = false;
            spr2.gameObject.active = false;
            spr3.gameObject.active = false;
        }
        /// <summary>
        /// Writes the same final colours and position as the end of FADE and enters STAY. It does
        /// not activate the sprites, so it relies on start having run.
        /// </summary>
        public void cancel()
        {
            spr1.SetColor(new UnityEngine.Color(1, 1, 1, 1));
            spr2.SetColor(new UnityEngine.Color(1, 1, 1, 1));
            spr3.SetColor(new UnityEngine.Color(1, 1, 1, 1));
            spr2.transform.position = calcoffset(new Vector3(156.0f, 96.0f, 15.8f));
            state = State_.STAY;
        }
    };

    /// <summary>
    /// Pops the box in over animtime (0.5 s): the base spr1 brightens within the first 0.25 s,
    /// while spr2 brightens linearly and shrinks from 1.5 × 1.35 to its natural 1 × 1 scale.
    /// </summary>
    class solobox
    {
        //	Macro Define
        private const float animtime = 0.5f;		//!< 時間計算用マクロ
        private const float animtime1 = 0.25f;		//!< 時間計算用マクロ
        private const float xmaxscale = 0.5f;		//!< 時間計算用マクロ
        private const float ymaxscale = 0.35f;		//!< 時間計算用マクロ

        enum State_ : int {			// シーケンス状態
            NONE,				//!< 非アクティブ状態
            FADE,				//!< フェードイン開始状態
            STAY,				//!< 表示維持状態
        };

        private float alpha1;			// α値
        private float alpha2;			// α値
        private PackedSprite spr1;			// スプライトポインタ
        private PackedSprite spr2;			// スプライトポインタ
        private float scalex;			// X拡大率
        private float scaley;			// Y拡大率
        private float framecount;		// 汎用フレームカウンタ
        private State_ state;			// シーケンス状態

        //constructor
        public solobox()
        {
            spr1 = PackedSprite.Instantiate(PackedSprite.LoadFromResource(resstr));
            spr1.CalcCamera = CalcCamera.GetCamera;
            spr1.PlayAnim(isJP ? (int)ANIM_.titlesolobase : (int)ANIM_.titlesolobaseE);
            spr1.transform.position = calcoffset(new Vector3(584.0f, 206.0f, 15.7f));
            spr1.SetColor(new UnityEngine.Color(0, 0, 0, 0));
            spr1.Hide(false);
            spr1.gameObject.active = false;
            spr2 = PackedSprite.Instantiate(PackedSprite.LoadFromResource(resstr));
            spr2.CalcCamera = CalcCamera.GetCamera;
            spr2.SetAnchor(SpriteRoot.ANCHOR_METHOD.TEXTURE_OFFSET);
            spr2.PlayAnim(isJP ? (int)ANIM_.titlesolo : (int)ANIM_.titlesoloE);
            spr2.transform.position = calcoffset(new Vector3(780.0f, 305.0f, 15.6f));
            // The starting scale equals 1 + xmaxscale and 1 + ymaxscale, the values update begins
            // from, so the first frame of the animation shows no jump.
            spr2.transform.localScale = new Vector3(1.5f, 1.35f, 1.0f);
            spr2.SetColor(new UnityEngine.Color(0, 0, 0, 0));
            spr2.Hide(false);
            spr2.gameObject.active = false;
            state = State_.NONE;
        }
        /// <summary>
        /// Ignored unless idle; keycancel jumps to full colour and natural scale in STAY.
        /// </summary>
        public void start(bool keycancel)
        {
            if (state == State_.NONE)
            {
                framecount = 0.0f;
                alpha1 = 0.0f;
                alpha2 = 0.0f;
                scalex = xmaxscale;
                scaley = ymaxscale;
                state = State_.FADE;
                spr1.gameObject.active = true;
                spr2.gameObject.active = true;
                if (keycancel == true)
                {
                    spr1.SetColor(new UnityEngine.Color(1, 1, 1, 1));
                    spr2.SetColor(new UnityEngine.Color(1, 1, 1, 1));
                    spr2.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
                    state = State_.STAY;
                }
            }
        }
        public void update()
        {
            switch (state)
            {
                case State_.FADE:
                    framecount = framecount + Time.deltaTime;
                    if (framecount >= animtime)
                    {
                        state = State_.STAY;
                        framecount = animtime;
                        alpha1 = 1.0f;
                        alpha2 = 1.0f;
                        scalex = 0.0f;
                        scaley = 0.0f;
                    }
                    else
                    {
                        // Example at framecount 0.25: alpha1 = 1 (clamped), alpha2 = 0.5, scalex =
                        // 0.5 − 0.25 × 2 × 0.5 = 0.25 and scaley = 0.175, so spr2 is drawn at 1.25
                        // × 1.175.
                        alpha1 = framecount * (1.0f / animtime1);
                        if (alpha1 >= 1.0f)
                        {
                            alpha1 = 1.0f;
                        }
                        alpha2 = framecount * (1.0f / animtime);
                        scalex = xmaxscale - framecount * (1.0f / animtime) * xmaxscale;
                        scaley = ymaxscale - framecount * (1.0f / animtime) * ymaxscale;
                    }
                    // The three-argument Color keeps alpha at 1, so during FADE these sprites
                    // brighten from black by tint rather than through transparency.
                    spr1.SetColor(new UnityEngine.Color(alpha1, alpha1, alpha1));
                    spr2.SetColor(new UnityEngine.Color(alpha2, alpha2, alpha2));
                    spr2.transform.localScale = new Vector3(1.0f + scalex, 1.0f + scaley, 1.0f);
                    break;
            }
        }
        public void Hide(bool flg)
        {
            spr1.Hide(flg);
            spr2.Hide(flg);
        }
        public bool isStay()
        {
            return state == State_.STAY;
        }

        //terminate
        public void term()
        {
            state = State_.NONE;
            spr1.gameObject.active = false;
            spr2.gameObject.active = false;
        }
        /// <summary>
        /// Writes the end state of FADE directly: full colour, natural scale, STAY.
        /// </summary>
        public void cancel()
        {
            spr1.SetColor(new UnityEngine.Color(1, 1, 1, 1));
            spr2.SetColor(new UnityEngine.Color(1, 1, 1, 1));
            spr2.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
            state = State_.STAY;
        }
    };

    /// <summary>
    /// Holds only a number: alpha rises from 0 to 1 in frame = 7/60 s, about 0.117 s. The BTNANIM
    /// stage reads it through Getalpha and applies it to the title sprites itself.
    /// </summary>
    class btnalpha
    {
        //	Macro Define
        private const float frame = 7.0f / 60.0f;		//!< 時間計算用マクロ
        private float alpha;		// α値
        enum State_ : int {			// シーケンス状態
            NONE,				//!< 非アクティブ状態
            FADE,				//!< フェードイン開始状態
            STAY,				//!< 表示維持状態
        }
        private State_ state;			// シーケンス状態

        //constructor
        public btnalpha()
        {
            state = State_.NONE;
            alpha = 0.0f;
        }
        public void start(bool keycancel)
        {
            if (state == State_.NONE)
            {
                state = State_.FADE;
                alpha = 0.0f;
                if (keycancel == true)
                {
                    alpha = 1.0f;
                    state = State_.STAY;
                }
            }
        }
        public void update()
        {
            switch (state)
            {
                case State_.FADE:
                    alpha = alpha + (Time.deltaTime / frame);
                    if (alpha >= 1.0f)
                    {
                        alpha = 1.0f;
                        state = State_.STAY;
                    }
                    break;
            }
        }

        public float Getalpha()
        {
            return alpha;
        }
        public bool isStay()
        {
            return state == State_.STAY;
        }

        //terminate
        public void term()
        {
            state = State_.NONE;
            alpha = 0.0f;
        }
        /// <summary>
        /// Jumps alpha to 1 and enters STAY; BTNANIM applies the value in the same frame, then sees
        /// isStay and ends the opening.
        /// </summary>
        public void cancel()
        {
            alpha = 1.0f;
            state = State_.STAY;
        }
    };
    
    //---------------------------------------------------------------------------------------------
    //	Private Function
    //---------------------------------------------------------------------------------------------
    //---------------------
    //シーケンス制御
    //---------------------
    private void BGMFunction()
    {
        switch (phase)
        {
            case 0:
                if (cntSnd > 648000)
                {
                    SoundManager.StopBGM(0.0f);
                    cntSnd = 0;
                    phase++;
                }
                else
                {
                    cntSnd++;
                }
                break;
            case 1:
                if (cntSnd > 10)
                {
                    SoundManager.PlayBGM(SoundManager.eBGMLabel.title);
                    phase = 0;
                    cntSnd = 0;
                }
                else
                {
                    cntSnd++;
                }
                break;
            default:
                phase = 0;
                cntSnd = 0;
                break;
        }
    }

    //---------------------------------------
    //制御ループ
    //---------------------------------------
    private void titlebtnfunc()
    {
        //---------------
        //ボタン
        //---------------
        for (int iloop = 0; iloop < (int)BtnID.MAX; iloop++)
        {
            // For each BtnID a layout rectangle becomes a touch rectangle. When isClickRect holds
            // but isActiveRect does not, the button's action runs; when both hold the pressed look
            // is drawn; with no touch the released look is restored.
            Rect l_Rect = calctouchoffset(new Rect(BtnPosX[iloop], BtnPosY[iloop], BtnWidth[iloop], BtnHeight[iloop]));
            if (mUITouch.isClickRect(l_Rect))
            {
                if (mUITouch.isActiveRect(l_Rect) == false)
                {
                    // New and Continue show press and release by moving the sprite 2 layout units
                    // down-right and back, because buttonanim owns their animation frames; the
                    // other buttons swap between BtnAnim and BtnAnimOn.
                    if (iloop == (int)BtnID.New || iloop == (int)BtnID.Continue)
                    {
                        button_spr[iloop].transform.position = calcoffset(new Vector3(BtnPosX[iloop], BtnPosY[iloop], 15.9f));
                    }
                    else
                    {
                        button_spr[iloop].PlayAnim(BtnAnim[iloop]);
                    }

                    switch ((BtnID)iloop)
                    {
                        case BtnID.New:
                            {
                                SoundManager.PlaySE(SoundManager.eSELabel.Menu_Msystem_execute);
                                // With a backup save, a new game first goes through the delete
                                // menu scene; without one it enters the field directly. The return
                                // skips ResetState, and mOnAnimation keeps input blocked until the
                                // scene changes.
                                if (IsBackUpSave == true)
                                {
                                    Global.CameraFade.StartFade(new UnityEngine.Color(1, 1, 1, 1), 0.2f, this.FadeOutDelegateDelsave);
                                }
                                else
                                {
                                    Global.CameraFade.StartFade(new UnityEngine.Color(1, 1, 1, 1), 0.2f, this.FadeOutDelegateField);
                                }
                                mOnAnimation = true;
                                return;
                            }
                        case BtnID.Continue:
                            {
                                // Without a backup save Continue is dimmed and this case does
                                // nothing beyond the touch reset below.
                                if (IsBackUpSave == true)
                                {
                                    SoundManager.PlaySE(SoundManager.eSELabel.Menu_Msystem_execute);
                                    // A positive count from GetItemNum(709) leads to the result
                                    // scene through FadeOutDelegateSres; otherwise the field is
                                    // entered in CONTINUE mode.
                                    if (ParameterUtility.GetItemNum(709) > 0)
                                    {
                                        Global.CameraFade.StartFade(new UnityEngine.Color(1, 1, 1, 1), 0.2f, this.FadeOutDelegateSres);
                                    }
                                    else
                                    {
                                        Global.GetFieldParam().EnterMode = FieldParam.FLD_ENTERMODE.CONTINUE;
                                        Global.CameraFade.StartFade(new UnityEngine.Color(1, 1, 1, 1), 0.2f, this.FadeOutDelegateField);
                                    }
                                    mOnAnimation = true;
                                    return;
                                }
                            }
                            break;
                        case BtnID.SoundLink:
                            {
                                SoundManager.PlaySE(SoundManager.eSELabel.Menu_Msystem_execute);
                                // Only the language picks the address; no fade starts and the
                                // title screen stays live.
                                if(Global.LanguageType == Global.eLanguageType.JA){
                                    Application.OpenURL(DALTALOR_SOUND_URL_JP);
                                }else{
                                    Application.OpenURL(DALTALOR_SOUND_URL_EN);
                                }
                            }
                            break;
                        case BtnID.DaltalorLink:
                            {
                                SoundManager.PlaySE(SoundManager.eSELabel.Menu_Msystem_execute);
                                // Switching to the link screen spans two callbacks:
                                // ScFadeOutDelegate, passed to StartFade here, rebuilds the
                                // sprites, and the ScFadeInDelegate it leads to clears
                                // mOnAnimation once the new screen has faded in.
                                Global.CameraFade.StartFade(new UnityEngine.Color(1, 1, 1, 1), 0.2f, this.ScFadeOutDelegate);
                                mOnAnimation = true;
                            }
                            break;
                        case BtnID.GCRank:
                            {
                                // The leaderboard and achievement buttons act only after social
                                // sign-in has succeeded; their sprites are also deactivated below
                                // while it has not.
                                if (MiscParam.GetMiscParam.IsSocialAuthed == true)
                                {
                                    SoundManager.PlaySE(SoundManager.eSELabel.Menu_Msystem_execute);
                                    Social.ShowLeaderboardUI();
                                }
                            }
                            break;
                        case BtnID.GCTrophy:
                            {
                                if (MiscParam.GetMiscParam.IsSocialAuthed == true)
                                {
                                    SoundManager.PlaySE(SoundManager.eSELabel.Menu_Msystem_execute);
                                    Social.ShowAchievementsUI();
                                }
                            }
                            break;
                    }
                    // ResetState runs after each handled release except the two scene-changing
                    // returns above.
                    mUITouch.ResetState();
                }
                else
                {
                    //処理
                    if (iloop == (int)BtnID.New ||
                        (iloop == (int)BtnID.Continue && IsBackUpSave == true))
                    {
                        // The pressed offset is applied to Continue only with a backup save; a
                        // dimmed Continue falls to the else branch and plays BtnAnimOn[1], its
                        // unchanged released frame.
                        button_spr[iloop].transform.position = calcoffset(new Vector3(BtnPosX[iloop] + 2, BtnPosY[iloop] + 2, 15.9f));
                    }
                    else
                    {
                        button_spr[iloop].PlayAnim(BtnAnimOn[iloop]);
                    }
                }
            }
            else
            {
                //処理
                if (iloop == (int)BtnID.New || iloop == (int)BtnID.Continue)
                {
                    button_spr[iloop].transform.position = calcoffset(new Vector3(BtnPosX[iloop], BtnPosY[iloop], 15.9f));
                }
                else
                {
                    button_spr[iloop].PlayAnim(BtnAnim[iloop]);
                }
            }
        }

        // Re-evaluated every frame because sign-in finishes in the callback registered by Start,
        // which may run later; indices 4 and 5 are GCRank and GCTrophy.
        if (MiscParam.GetMiscParam.IsSocialAuthed == true)
        {
            button_spr[4].gameObject.active = true;
            button_spr[5].gameObject.active = true;
        }
        else
        {
            button_spr[4].gameObject.active = false;
            button_spr[5].gameObject.active = false;
        }
    }
    /// <summary>
    /// Handles one frame of link-screen input in a fixed order: flicks, page-dot taps, the nine
    /// buttons, then drag tracking. While a drag is under way only the final else branch runs,
    /// following the finger and deciding on release whether to turn the page.
    /// </summary>
    private void linkbtnfunc()
    {
        //---------------
        //flick
        //---------------
        if (mUITouch.isFlickLeft())
        {
            // Flicks count only when OPosition.y lies in the page band 76–562; a left flick
            // advances one page (mScrollDir = 1) and a right flick goes back one.
            if (mUITouch.OPosition.y >= 76 && mUITouch.OPosition.y <= 562)
            {
                mScrollDir = 1;
                mOnAnimation = true;
                mUITouch.ResetFlick();
                SoundManager.PlaySE(SoundManager.eSELabel.SE_UI_flick);
            }
        }
        if (mUITouch.isFlickRight())
        {
            if (mUITouch.OPosition.y >= 76 && mUITouch.OPosition.y <= 562)
            {
                mScrollDir = -1;
                mOnAnimation = true;
                mUITouch.ResetFlick();
                SoundManager.PlaySE(SoundManager.eSELabel.SE_UI_flick);
            }
        }

        // Dots, buttons and the start of a drag are handled only when nothing is moving and no
        // drag is under way.
        if (mIsDragging == false && mOnAnimation == false)
        {
            //---------------
            //Ind
            //---------------
            for (int iloop = 0; iloop < numMaxPages; iloop++)
            {
                // Dot hit boxes are 28 × 28 at 40-unit spacing from mIndLeftSidePos, the same
                // positions LinkSprSet gave the dot sprites.
                Rect l_Rect = calctouchoffset(new Rect(mIndLeftSidePos + (40 * iloop), 586, 28, 28));
                if (mUITouch.isClickRect(l_Rect))
                {
                    if (mUITouch.isActiveRect(l_Rect) == false)
                    {
                        if (iloop != mNowPage)
                        {
                            SoundManager.PlaySE(SoundManager.eSELabel.SE_UI_pagechange);
                            int ml = 0;
                            int mr = 0;
                            // ml counts steps toward lower pages and mr steps toward higher pages,
                            // both wrapping. Example with 5 pages, on page 0, tapping dot 3: ml =
                            // 2 (0→4→3), mr = 3 (0→1→2→3), so mScrollDir = −2 and the shorter way
                            // round is taken.
                            for (int left = mNowPage; iloop != left; )
                            {
                                left--;
                                ml++;
                                if (left < 0)
                                {
                                    left = (numMaxPages - 1);
                                }
                            }
                            for (int right = mNowPage; iloop != right; )
                            {
                                right++;
                                mr++;
                                if (right >= numMaxPages)
                                {
                                    right = 0;
                                }
                            }
                            if (ml > mr)
                            {
                                mScrollDir = mr;
                            }
                            else if (ml < mr)
                            {
                                mScrollDir = -ml;
                            }
                            else
                            {
                                // On a tie the direction follows which side of the current page
                                // the dot lies on; with 4 pages, from page 0 to dot 2 both counts
                                // are 2 and mScrollDir becomes +2.
                                if (iloop < mNowPage)
                                {
                                    mScrollDir = -mr;
                                }
                                else
                                {
                                    mScrollDir = mr;
                                }
                            }
                            // The target dot lights now; updatepageitems leaves the dots alone
                            // while mOnAnimation is true, so they keep showing the target until
                            // the scroll ends.
                            for (int iloop2 = 0; iloop2 < numMaxPages; iloop2++)
                            {
                                ind_spr[iloop2].PlayAnim(((iloop == iloop2) ? (int)ANILK_.LinkIndOn : (int)ANILK_.LinkIndOff));
                            }
                            mOnAnimation = true;
                        }
                        mUITouch.ResetState();
                    }
                }
            }

            //---------------
            //ボタン
            //---------------
            for (int iloop = 0; iloop < (int)DaltalorBtnID.MAX; iloop++)
            {
                Rect l_Rect = calctouchoffset(new Rect(DaltalorBtnPosX[iloop], DaltalorBtnPosY[iloop], DaltalorBtnWidth[iloop], DaltalorBtnHeight[iloop]));
                // Close, Left and Right are always live; item slot k (id 3 + k) is live only if
                // mNowPage * 6 + k is inside MORE_LIST. Example with 7 items on page 1: only Item0
                // (position 6) responds.
                if (iloop < 3 || (iloop - 3 + mNowPage * 6 < numOfItems))
                {
                    if (mUITouch.isClickRect(l_Rect))
                    {
                        if (mUITouch.isActiveRect(l_Rect) == false)
                        {
                            if (iloop >= 3)
                            {
                                button_spr[iloop].transform.position = calcoffset(new Vector3(DaltalorBtnPosX[iloop], DaltalorBtnPosY[iloop], 15.7f));
                            }
                            else
                            {
                                button_spr[iloop].PlayAnim(DaltalorBtnPat[iloop]);
                            }

                            switch ((DaltalorBtnID)iloop)
                            {
                                case DaltalorBtnID.Close:
                                    SoundManager.PlaySE(SoundManager.eSELabel.Menu_Msystem_return);
                                    Global.CameraFade.StartFade(new UnityEngine.Color(1, 1, 1, 1), 0.2f, this.ScFadeOutDelegate);
                                    mOnAnimation = true;
                                    break;
                                // Left and Right scroll one page and light the dot of the page
                                // they will land on, wrapping at both ends; the raw 2 and 1 below
                                // are ANILK_.LinkIndOn and LinkIndOff.
                                case DaltalorBtnID.Left:
                                    SoundManager.PlaySE(SoundManager.eSELabel.SE_UI_pagechange);
                                    mScrollDir = -1;
                                    mOnAnimation = true;
                                    int l = mNowPage - 1;
                                    if (l < 0)
                                    {
                                        l = numMaxPages - 1;
                                    }
                                    for (int i = 0; i < numMaxPages; i++)
                                    {
                                        ind_spr[i].PlayAnim((l == i) ? 2 : 1);
                                    }
                                    break;
                                case DaltalorBtnID.Right:
                                    SoundManager.PlaySE(SoundManager.eSELabel.SE_UI_pagechange);
                                    mScrollDir = 1;
                                    mOnAnimation = true;
                                    int r = mNowPage + 1;
                                    if (r >= numMaxPages)
                                    {
                                        r = 0;
                                    }
                                    for (int i = 0; i < numMaxPages; i++)
                                    {
                                        ind_spr[i].PlayAnim((r == i) ? 2 : 1);
                                    }
                                    break;

                                case DaltalorBtnID.Item0:
                                case DaltalorBtnID.Item1:
                                case DaltalorBtnID.Item2:
                                case DaltalorBtnID.Item3:
                                case DaltalorBtnID.Item4:
                                case DaltalorBtnID.Item5:
                                    SoundManager.PlaySE(SoundManager.eSELabel.Menu_Msystem_execute);
                                    // The list position is page * 6 + slot, and the value found
                                    // there indexes DaltalorLink; e.g. on the 30-item JP list,
                                    // page 4 Item5 opens the entry named by MORE_LIST[29].
                                    if (Global.LanguageType == Global.eLanguageType.JA)
                                    {
                                        Application.OpenURL(DaltalorLink[(int)MORE_LIST[mNowPage * 6 + (iloop - 3)]].linkJP);
                                    }
                                    else
                                    {
                                        Application.OpenURL(DaltalorLink[(int)MORE_LIST[mNowPage * 6 + (iloop - 3)]].linkEN);
                                    }
                                    break;
                            }
                            mUITouch.ResetState();
                        }
                        else
                        {
                            //処理
                            if (iloop < 3)
                            {
                                button_spr[iloop].PlayAnim(DaltalorBtnPatO[iloop]);
                            }
                            else
                            {
                                // Pressed icons get a sprite offset of (2, −2); the untouched
                                // branch below sets it back to zero.
                                button_spr[iloop].SetOffset(new Vector3(2.0f, -2.0f, 0.0f));
                            }
                        }
                    }
                    else
                    {
                        //処理
                        if (iloop < 3)
                        {
                            button_spr[iloop].PlayAnim(DaltalorBtnPat[iloop]);
                        }
                        else
                        {
                            button_spr[iloop].SetOffset(new Vector3(0.0f, 0.0f, 0.0f));
                        }
                    }
                }
            }

            // Drag tracking: the first frame of a touch in the page band records its x, and once
            // the finger is 16 or more layout units away mIsDragging switches input to the branch
            // below. Leaving the band clears the recorded start.
            Rect l_rect2 = calctouchoffset(new Rect(1, 76, 960, 486));
            if (mOnAnimation == false)
            {
                if (mUITouch.isActiveRect(l_rect2))
                {
                    if (mScrollStartPos != 0)
                    {
                        if (Mathf.Abs(mScrollStartPos - mUITouch.OPosition.x) >= 16.0f)
                        {
                            mIsDragging = true;
                        }
                    }
                    else
                    {
                        mScrollStartPos = mUITouch.OPosition.x;
                    }
                }
                else
                {
                    mScrollStartPos = 0.0f;
                }
            }
        }
        else
        {
            // While dragging, the pages follow the finger exactly. On release a move of more than
            // 400 units turns the page, and the side the finger ends on picks the direction, x >
            // 480 going back a page; shorter drags leave mScrollDir at 0 and pagedraw springs the
            // offset back to 0.
            mScrollOfs = mUITouch.OPosition.x - mScrollStartPos;
            if (mUITouch.State == UITouchControl.eTouchState.NONE)
            {
                if (Mathf.Abs(mScrollStartPos - mUITouch.OPosition.x) > 400)
                {
                    if (mUITouch.OPosition.x > 480)
                    {
                        mScrollDir = -1;
                    }
                    else
                    {
                        mScrollDir = 1;
                    }
                    if (mScrollDir != 0)
                    {
                        SoundManager.PlaySE(SoundManager.eSELabel.SE_UI_pagechange);
                    }
                }
                mIsDragging = false;
                mScrollStartPos = 0.0f;
                mUITouch.ResetState();
            }
        }
    }

    /// <summary>
    /// Outside a drag it slides mScrollOfs at 1280 layout units per second, about 0.76 s per
    /// 976-unit page, toward the next page step or back to 0; then it writes each link sprite and
    /// text position from its table plus mScrollOfs.
    /// </summary>
    private void pagedraw()
    {
        if (mIsDragging == false)
        {
            if (mScrollDir != 0)
            {
                if (mScrollDir > 0)
                {
                    mScrollOfs = mScrollOfs - 1280.0f * Time.deltaTime;
                    // Passing −976 means the page on the right is now centred: mNowPage advances
                    // with wrap and one step is used; either the scroll stops at 0 or 976 is added
                    // so the next step continues from the same place on screen. Example with two
                    // steps: −980 becomes −4 and keeps sliding.
                    if (mScrollOfs <= -976.0f)
                    {
                        mNowPage++;
                        if (mNowPage >= numMaxPages)
                        {
                            mNowPage = 0;
                        }
                        mScrollDir--;
                        if (mScrollDir == 0)
                        {
                            mScrollOfs = 0.0f;
                            mOnAnimation = false;
                            mUITouch.ResetState();
                            mUITouch.ResetFlick();
                        }
                        else
                        {
                            mScrollOfs += 976.0f;
                        }
                        // Refilling after each step moves the new neighbour pages' content into
                        // the side slots, which is what hides the 976-unit jump in mScrollOfs.
                        updatepageitems();
                    }
                }
                else
                {
                    // Mirror of the forward case. Example: a drag released at +450 with mScrollDir
                    // −1 slides on to 976, then mNowPage goes back one and the offset returns to
                    // 0.
                    mScrollOfs = mScrollOfs + 1280.0f * Time.deltaTime;
                    if (mScrollOfs >= 976.0f)
                    {
                        mNowPage--;
                        if (mNowPage < 0)
                        {
                            mNowPage = numMaxPages - 1;
                        }
                        mScrollDir++;
                        if (mScrollDir == 0)
                        {
                            mScrollOfs = 0.0f;
                            mOnAnimation = false;
                            mUITouch.ResetState();
                            mUITouch.ResetFlick();
                        }
                        else
                        {
                            mScrollOfs -= 976.0f;
                        }
                        updatepageitems();
                    }
                }
            }
            else
            {
                // With no steps left, an offset left by a short drag springs back to 0, and
                // mOnAnimation stays true until it gets there, so taps are ignored meanwhile.
                if (mScrollOfs > 0.0f)
                {
                    mScrollOfs = mScrollOfs - 1280.0f * Time.deltaTime;
                    mOnAnimation = true;
                    if (mScrollOfs <= 0.0f)
                    {
                        mScrollOfs = 0.0f;
                        mOnAnimation = false;
                        mUITouch.ResetState();
                        mUITouch.ResetFlick();
                    }
                }
                else if (mScrollOfs < 0.0f)
                {
                    mScrollOfs = mScrollOfs + 1280.0f * Time.deltaTime;
                    mOnAnimation = true;
                    if (mScrollOfs >= 0.0f)
                    {
                        mScrollOfs = 0.0f;
                        mOnAnimation = false;
                        mUITouch.ResetState();
                        mUITouch.ResetFlick();
                    }
                }
                else
                {
                    if (mOnAnimation == true)
                    {
                        mOnAnimation = false;
                        mUITouch.ResetState();
                        mUITouch.ResetFlick();
                    }
                }
            }
        }
        // All 33 frame, shadow and neighbour-icon sprites, all 18 texts and the six current icon
        // buttons are placed again every frame, even when mScrollOfs is 0.
        for (int iloop = 0; iloop < (int)DaltalorSprID.MAX; iloop++)
        {
            img_spr[iloop].transform.position = calcoffset(new Vector3(DaltalorSprPosX[iloop] + mScrollOfs, DaltalorSprPosY[iloop], DaltalorSprPosZ[iloop]));
        }
        for (int iloop = 0; iloop < 18; iloop++)
        {
            link_text[iloop].transform.position = calcoffset(new Vector3(DaltalorTextPosX[iloop] + mScrollOfs, DaltalorTextPosY[iloop], 15.8f));
        }
        for (int iloop = 3; iloop <= (int)DaltalorBtnID.Item5; iloop++)
        {
            button_spr[iloop].transform.position = calcoffset(new Vector3(DaltalorBtnPosX[iloop] + mScrollOfs, DaltalorBtnPosY[iloop], 15.7f));
        }

    }
    /// <summary>
    /// Fills three strips from MORE_LIST: the current page into button_spr[3..8], img_spr[3..8] and
    /// link_text[0..5]; the page on the left into img_spr[21..26], img_spr[9..14] and
    /// link_text[6..11]; the page on the right into img_spr[27..32], img_spr[15..20] and
    /// link_text[12..17]. Slots past the end of the list are hidden.
    /// </summary>
    private void updatepageitems()
    {
        // Neighbour pages wrap: with 5 pages and mNowPage 0, lpage = 4 and rpage = 1. With 2 pages
        // both neighbours are the same page.
        int lpage = mNowPage - 1;
        if (lpage < 0)
        {
            lpage = (numMaxPages - 1);
        }
        int rpage = mNowPage + 1;
        if (rpage >= numMaxPages)
        {
            rpage = 0;
        }
        for (int iloop = 0; iloop < 6; iloop++)
        {
            // Example with 7 items on page 1: slot 0 (position 6) is filled and slots 1–5 are
            // hidden, along with their shadows and texts.
            if (iloop + mNowPage * 6 < numOfItems)
            {
                button_spr[3 + iloop].PlayAnim(DaltalorLink[(int)MORE_LIST[mNowPage * 6 + iloop]].iconAnimID);
                button_spr[3 + iloop].Hide(false);
                img_spr[3 + iloop].Hide(false);
                // The message is prefixed with a colour tag before it is set on the text.
                link_text[(iloop)].Text = "[#FFFFFA]" + LINK_MSG_ID.GetMessage(DaltalorLink[(int)MORE_LIST[mNowPage * 6 + iloop]].messageID);
                link_text[(iloop)].Hide(false);
            }
            else
            {
                button_spr[3 + iloop].Hide(true);
                img_spr[3 + iloop].Hide(true);
                link_text[(iloop)].Hide(true);
            }
            if (iloop + lpage * 6 < numOfItems)
            {
                img_spr[21 + iloop].PlayAnim(DaltalorLink[(int)MORE_LIST[lpage * 6 + iloop]].iconAnimID);
                img_spr[21 + iloop].Hide(false);
                img_spr[9 + iloop].Hide(false);
                link_text[(iloop + 6)].Text = "[#FFFFFA]" + LINK_MSG_ID.GetMessage(DaltalorLink[(int)MORE_LIST[lpage * 6 + iloop]].messageID);
                link_text[(iloop + 6)].Hide(false);
            }
            else
            {
                img_spr[21 + iloop].Hide(true);
                img_spr[9 + iloop].Hide(true);
                link_text[(iloop + 6)].Hide(true);
            }
            if (iloop + rpage * 6 < numOfItems)
            {
                img_spr[27 + iloop].PlayAnim(DaltalorLink[(int)MORE_LIST[rpage * 6 + iloop]].iconAnimID);
                img_spr[27 + iloop].Hide(false);
                img_spr[15 + iloop].Hide(false);
                link_text[(iloop + 12)].Text = "[#FFFFFA]" + LINK_MSG_ID.GetMessage(DaltalorLink[(int)MORE_LIST[rpage * 6 + iloop]].messageID);
                link_text[(iloop + 12)].Hide(false);
            }
            else
            {
                img_spr[27 + iloop].Hide(true);
                img_spr[15 + iloop].Hide(true);
                link_text[(iloop + 12)].Hide(true);
            }
        }
        // Dots are refreshed only when no scroll is running, so the middle steps of a multi-page
        // scroll keep the target dot that the tap set.
        if (mOnAnimation == false)
        {
            for (int iloop = 0; iloop < numMaxPages; iloop++)
            {
                ind_spr[iloop].PlayAnim((mNowPage == iloop) ? (int)ANILK_.LinkIndOn : (int)ANILK_.LinkIndOff);
            }
        }
    }
    /// <summary>
    /// Builds the title screen from one loaded template: six buttons and three text sprites at
    /// their table positions. Start calls it and then blanks the colours for the opening fade;
    /// ScFadeOutDelegate calls it on return from the link screen, where the sprites keep full
    /// colour.
    /// </summary>
    private void TitleSprSet()
    {
        //スプライト開放
        SprRelease();

        PackedSprite pTitle = PackedSprite.LoadFromResource(resstr);
        button_spr = new PackedSprite[(int)BtnID.MAX];
        for (int iloop = 0; iloop < (int)BtnID.MAX; iloop++)
        {
            button_spr[iloop] = PackedSprite.Instantiate(pTitle);
            button_spr[iloop].CalcCamera = CalcCamera.GetCamera;
            button_spr[iloop].transform.position = calcoffset(new Vector3(BtnPosX[iloop], BtnPosY[iloop], 15.9f));
            button_spr[iloop].PlayAnim(BtnAnim[iloop]);
            button_spr[iloop].Hide(false);
            // Without a backup save Continue is drawn at half colour and alpha, and its text
            // sprite (SprID.Continue) is hidden in the next loop.
            if (iloop == (int)BtnID.Continue && IsBackUpSave == false)
            {
                button_spr[iloop].SetColor(new Color(0.5f, 0.5f, 0.5f, 0.5f));
            }
            else
            {
                button_spr[iloop].SetColor(new Color(1.0f, 1.0f, 1.0f, 1.0f));
            }
        }
        if (MiscParam.GetMiscParam.IsSocialAuthed == true)
        {
            button_spr[4].gameObject.active = true;
            button_spr[5].gameObject.active = true;
        }
        else
        {
            button_spr[4].gameObject.active = false;
            button_spr[5].gameObject.active = false;
        }
        //イラスト
        img_spr = new PackedSprite[(int)SprID.MAX];
        for (int iloop = 0; iloop < (int)SprID.MAX; iloop++)
        {
            img_spr[iloop] = PackedSprite.Instantiate(pTitle);
            img_spr[iloop].CalcCamera = CalcCamera.GetCamera;
            img_spr[iloop].transform.position = calcoffset(new Vector3(SprPosX[iloop], SprPosY[iloop], 15.8f));
            img_spr[iloop].PlayAnim(isJP ? SprPat[iloop] : SprPatE[iloop]);
            if (iloop == (int)SprID.Continue && IsBackUpSave == false)
            {
                img_spr[iloop].Hide(true);
            }
            else
            {
                img_spr[iloop].Hide(false);
            }
        }
        for (int iloop = 0; iloop < 18; iloop++)
        {
            link_text[iloop].Hide(true);
        }
        mIsLinkScreen = false;
        // Restarts the idle button animation from row 0 with its full 120-unit hold.
        animcount = BtnNewAnim[0, 0];
        animpos = 0;
        // Dropping the local template reference before UnloadUnusedAssets leaves only the
        // instances referring to the loaded resource.
        pTitle = null;

        Resources.UnloadUnusedAssets();
        phase = 0;
        cntSnd = 0;
        // Fade to transparent; ScFadeInDelegate then sets mMainFlg and clears mOnAnimation.
        Global.CameraFade.StartFade(new UnityEngine.Color(0, 0, 0, 0), 0.2f, this.ScFadeInDelegate);
    }
    /// <summary>
    /// Builds the link screen: background, nine DaltalorBtnID buttons, 33 DaltalorSprID sprites and
    /// one dot per page, then fills the page content through updatepageitems. Item buttons (3–8)
    /// and the ItmB/ItmF icons get no animation here because updatepageitems picks it from
    /// MORE_LIST.
    /// </summary>
    private void LinkSprSet()
    {
        //スプライト開放
        SprRelease();

        PackedSprite pBase = PackedSprite.LoadFromResource(isJP ? reslinkbstr : reslinkbstrE);
        PackedSprite pLink = PackedSprite.LoadFromResource(reslinkstr);
        bg_spr = PackedSprite.Instantiate(pBase);
        bg_spr.CalcCamera = CalcCamera.GetCamera;
        bg_spr.anchor = SpriteRoot.ANCHOR_METHOD.TEXTURE_OFFSET;
        bg_spr.transform.position = new Vector3(0.5f, 0.5f, mainframe_distance);
        bg_spr.PlayAnim((int)ANILB_.LinkBase);
        bg_spr.Hide(false);
        button_spr = new PackedSprite[(int)DaltalorBtnID.MAX];
        for (int iloop = 0; iloop < (int)DaltalorBtnID.MAX; iloop++)
        {
            button_spr[iloop] = PackedSprite.Instantiate(pLink);
            button_spr[iloop].CalcCamera = CalcCamera.GetCamera;
            button_spr[iloop].transform.position = calcoffset(new Vector3(DaltalorBtnPosX[iloop], DaltalorBtnPosY[iloop], 15.7f));
            if (iloop < 3)
            {
                button_spr[iloop].PlayAnim(DaltalorBtnPat[iloop]);
                button_spr[iloop].Hide(false);
            }
        }
        img_spr = new PackedSprite[(int)DaltalorSprID.MAX];
        for (int iloop = 0; iloop < (int)DaltalorSprID.MAX; iloop++)
        {
            img_spr[iloop] = PackedSprite.Instantiate(pLink);
            img_spr[iloop].CalcCamera = CalcCamera.GetCamera;
            img_spr[iloop].transform.position = calcoffset(new Vector3(DaltalorSprPosX[iloop], DaltalorSprPosY[iloop], DaltalorSprPosZ[iloop]));
            if (iloop < (int)DaltalorSprID.ItmB0)
            {
                img_spr[iloop].PlayAnim(DaltalorSprPat[iloop]);
                img_spr[iloop].Hide(false);
            }
        }

        // Each visit to the link screen opens on page 0.
        mNowPage = 0;
        ind_spr = new PackedSprite[numMaxPages];
        // Dots are 40 units apart, starting at 486 − 40 × (pages / 2): 5 pages start at 406 (406,
        // 446, 486, 526, 566), 2 pages at 446 (446, 486).
        mIndLeftSidePos = 486 - (40 * (numMaxPages / 2));
        for (int iloop = 0; iloop < numMaxPages; iloop++)
        {
            ind_spr[iloop] = PackedSprite.Instantiate(pLink);
            ind_spr[iloop].CalcCamera = CalcCamera.GetCamera;
            ind_spr[iloop].transform.position = calcoffset(new Vector3(mIndLeftSidePos + (40 * iloop), 586, 15.9f));
            ind_spr[iloop].PlayAnim((iloop == mNowPage) ? (int)ANILK_.LinkIndOn : (int)ANILK_.LinkIndOff);
            ind_spr[iloop].Hide(false);
        }
        // Runs after button_spr, img_spr and ind_spr all exist, since it writes into the first two
        // and may write into the dots.
        updatepageitems();
        mIsLinkScreen = true;
        pBase = null;
        pLink = null;

        Resources.UnloadUnusedAssets();
        Global.CameraFade.StartFade(new UnityEngine.Color(1, 1, 1, 0), 0.2f, this.ScFadeInDelegate);
    }
    /// <summary>
    /// Destroys the sprites of whichever screen is built and nulls the arrays so the next builder
    /// starts fresh. link_text and the drag hints are left alone, so they survive every screen
    /// switch.
    /// </summary>
    private void SprRelease()
    {
        // Uses Unity's object truth test, which is false for null references and for destroyed
        // objects.
        if (bg_spr)
        {
            Destroy(bg_spr.gameObject);
        }
        if (button_spr != null)
        {
            for (int i = 0; i < button_spr.Length; i++)
            {
                if (button_spr[i])
                {
                    Destroy(button_spr[i].gameObject);
                }
            }
            button_spr = null;
        }

        if (img_spr != null)
        {
            for (int i = 0; i < img_spr.Length; i++)
            {
                if (img_spr[i])
                {
                    Destroy(img_spr[i].gameObject);
                }
            }
            img_spr = null;
        }
        if (ind_spr != null)
        {
            for (int i = 0; i < ind_spr.Length; i++)
            {
                if (ind_spr[i])
                {
                    Destroy(ind_spr[i].gameObject);
                }
            }
            ind_spr = null;
        }
    }

    //ボタンのアニメ
    private void buttonanim()
    {
        // After the opening, the 0.5 s set in BTNANIM holds the idle animation back; the frame
        // that uses up the delay returns without animating.
        if (buttonanimdelay > 0.0f)
        {
            buttonanimdelay -= Time.deltaTime;
            if (buttonanimdelay <= 0.0f)
            {
                buttonanimdelay = 0.0f;
            }
            return;
        }
        // animcount is in 1/60 s units, so row 0's 120 holds the first frame for 2 s and rows 1–5
        // last 2 units (1/30 s) each; reaching the −1 row wraps to row 0. The next duration is
        // added rather than assigned, so time left over from a long frame is carried.
        animcount -= Time.deltaTime * 60.0f;
        if (animcount <= 0)
        {
            animpos++;
            if (BtnNewAnim[animpos, 0] < 0)
            {
                animpos = 0;
            }
            animcount += BtnNewAnim[animpos, 0];
        }
        if (button_spr != null)
        {
            // Continue follows the same row of BtnContAnim only with a backup save; both tables
            // share animpos.
            button_spr[0].PlayAnim(BtnNewAnim[animpos, 1]);
            if (IsBackUpSave == true)
            {
                button_spr[1].PlayAnim(BtnContAnim[animpos, 1]);
            }
        }
    }

    private void touchiconanim()
    {
        // Ten-step wobble for the drag hints: the left hint moves out to −20 and back, the right
        // one to +20 and back. The counter advances 20 steps per second, so one cycle lasts 0.5 s.
        int[] xofset = { -4, -8, -12, -16, -20, -16, -12, -8, -4, 0 };
        int[] yofset = { 4, 8, 12, 16, 20, 16, 12, 8, 4, 0 };
        lefttouch_spr.SetOffset(new Vector3(xofset[(int)touchiconanimcount], 0, 0));
        righttouch_spr.SetOffset(new Vector3(yofset[(int)touchiconanimcount], 0, 0));
        touchiconanimcount = (touchiconanimcount + 20.0f * Time.deltaTime) % 10.0f;
        // Both hints are shown only while a drag is under way and deactivated otherwise.
        if (mIsDragging == true)
        {
            lefttouch_spr.gameObject.active = true;
            lefttouch_spr.Hide(false);
        }
        else
        {
            lefttouch_spr.gameObject.active = false;
        }

        if (mIsDragging == true)
        {
            righttouch_spr.gameObject.active = true;
            righttouch_spr.Hide(false);
        }
        else
        {
            righttouch_spr.gameObject.active = false;
        }
    }

    //-----------------------------
    //タッチ判定
    //-----------------------------
    private static Vector3 calcoffset(Vector3 inpos)
    {
        // Maps layout coordinates (960 × 640, y down) to world space centred on the screen. Narrow
        // layout scales by 1.5, so (38, 396) → (57 − 720, 480 − 594) = (−663, −114); wide layout
        // scales by 1.333 with offset 53.33, giving (−589.3, −101.3). The layout centre (480, 320)
        // maps to (0, 0) in both.
        Vector3 retpos = new Vector3();
        retpos.x = inpos.x * mBaseScaleW - (mBasewidth / 2);
        // Y is flipped here, so a larger layout y means lower on screen.
        retpos.y = mBaseheight / 2 - mBaseOffsetY - inpos.y * mBaseScaleH;
        retpos.z = inpos.z;
        return retpos;
    }
    private Rect calctouchoffset(Rect inRect)
    {
        Rect retRect = new Rect();
        // In the narrow layout touch rectangles equal layout rectangles. In the wide one they
        // shrink toward the centre (480, 320) by 960/1024 across and 640/768 down; e.g. the New
        // button (38, 396, 152, 152) becomes about (65.6, 383.3, 142.5, 126.7).
        if (mYtouchscale == 1)
        {
            retRect.x = inRect.x;
            retRect.y = inRect.y;
            retRect.width = inRect.width;
            retRect.height = inRect.height;
        }
        else
        {
            float touchX = 960.0f / 1024.0f;
            float touchY = 640.0f / 768.0f;
            retRect.x = (inRect.x - 480) * touchX + 480;
            retRect.y = (inRect.y - 320) * touchY + 320;
            retRect.width = inRect.width * touchX;
            retRect.height = inRect.height * touchY;
        }
        return retRect;
    }

    //-----------------------------
    //初期化
    //-----------------------------
    private SpriteText getInstantiate()
    {
        // Clones the JP or the English text template assigned on the component, so the field for
        // the language in use must be set.
        if (isJP)
        {
            return (SpriteText)Instantiate(textbase);
        }
        return (SpriteText)Instantiate(textbaseE);
    }

    /// <summary>
    /// Sets up in a fixed order: layout scale and isJP first, as calcoffset and the resource
    /// choices need them; then MORE_LIST and the page count, the 18 link texts and the drag hints,
    /// field and chapter init, and the backup check, whose result decides between leaving for
    /// UI_MbsRank and building the title screen and opening animators.
    /// </summary>
    void Start()
    {
        mUITouch.Start();
        mUITouch.SetFlicLimitX(48);
        Camera l_Camera = CalcCamera.GetCamera;
        // A camera 1024 or more pixels wide selects the wide layout: width 1440 / 1.125 = 1280,
        // vertical scale 960 / 640 / 1.125 = 1.333 and a y offset of (960 − 853.33) / 2 = 53.33
        // that recentres the shorter content.
        if (l_Camera.pixelWidth >= 1024)
        {
            mYtouchscale = 1.125f;
            mBasewidth = 1440.0f / mYtouchscale;
            mBaseheight = 960.0f;
            mBaseScaleW = mBasewidth / 960.0f;
            mBaseScaleH = mBaseheight / 640.0f / mYtouchscale;
            mBaseOffsetY = (960.0f - 960.0f / mYtouchscale) / 2.0f;

            textsize = 42.5f;
        }
        else
        {
            mYtouchscale = 1;
            mBasewidth = 1440.0f;
            mBaseheight = 960.0f;
            mBaseScaleW = mBasewidth / 960.0f;
            mBaseScaleH = mBaseheight / 640.0f;
            mBaseOffsetY = 0;
        }

        isJP = (Global.LanguageType == Global.eLanguageType.JA);
        if (!isJP)
        {
            if (l_Camera.pixelWidth >= 1024)
            {
                textsize = 33.75f;
            }
            else
            {
                textsize = 38.0f;
            }
        }

        if (mYtouchscale != 1)
        {
            // The wide layout expects a GameObject named DebugCamera with a Camera component and
            // sets its orthographic size to 512. Find returns null if none exists, and the next
            // line would then throw.
            GameObject l_Object = GameObject.Find("DebugCamera");
            Camera l_CameraDebug = (Camera)l_Object.GetComponent("Camera");
            l_CameraDebug.orthographicSize = 512.0f;
        }

        MiscParam.GetMiscParam.makeGameCenterText();


        // List sizes by branch: JP narrow 30 items (5 pages), JP wide 10 (2), other narrow 24 (4),
        // other wide 7 (2).
        if (isJP)
        {
            if (mYtouchscale == 1)
            {
                MORE_LIST = MORE_IPHONE_JP;
            }
            else
            {
                MORE_LIST = MORE_IPAD_JP;
            }
        }
        else
        {
            if (mYtouchscale == 1)
            {
                MORE_LIST = MORE_IPHONE_EN;
            }
            else
            {
                MORE_LIST = MORE_IPAD_EN;
            }
        }
        numOfItems = MORE_LIST.Length;
        // Ceiling division by six: 10 items give 1 full page plus 1 for the remainder, 2 pages.
        numMaxPages = numOfItems / 6;
        if (numOfItems % 6 != 0)
        {
            numMaxPages++;
        }

        // Created before either screen is built, because TitleSprSet hides these texts and
        // updatepageitems fills them.
        for (int iloop = 0; iloop < 18; iloop++)
        {
            link_text[iloop] = getInstantiate();
            link_text[iloop].CalcCamera = CalcCamera.GetCamera;
            link_text[iloop].SetCharacterSize(textsize);
            link_text[iloop].Hide(true);
        }

        PackedSprite pLink = PackedSprite.LoadFromResource(reslinkstr);
        lefttouch_spr = PackedSprite.Instantiate(pLink);
        lefttouch_spr.CalcCamera = CalcCamera.GetCamera;
        // Hint arrows at layout x 64 and 846, y 320, depth floating_distance; hidden and inactive
        // until touchiconanim shows them during a drag.
        lefttouch_spr.transform.position = calcoffset(new Vector3(64, 320, floating_distance));
        lefttouch_spr.PlayAnim((int)ANILK_.ComLeftTouch);
        lefttouch_spr.Hide(true);
        lefttouch_spr.gameObject.active = false;
        righttouch_spr = PackedSprite.Instantiate(pLink);
        righttouch_spr.CalcCamera = CalcCamera.GetCamera;
        righttouch_spr.transform.position = calcoffset(new Vector3(846, 320, floating_distance));
        righttouch_spr.PlayAnim((int)ANILK_.ComRightTouch);
        righttouch_spr.Hide(true);
        righttouch_spr.gameObject.active = false;
        pLink = null;

        Resources.UnloadUnusedAssets();

        FieldManager.StaticInit((FieldMap.eIdx)(Global.GetFieldParam().FldMap));
		ChapterInit.Init();
		// The backup check picks the route below: no file leads to the FIRSTINIT menu, a load
		// error to the BROKENDATA menu, anything else to the title screen.
		S_BackUp_AccessCheck();
        if (IsBackUpInit == true)
        {
            MiscParam.GetMiscParam.mbsMenuKind = MiscParam.MBSMENU_.FIRSTINIT;
            Application.LoadLevel("UI_MbsRank");
            // Returning here also skips creating the opening animators; Update stays idle because
            // mMainFlg is set only by the fade-in callback that TitleSprSet starts.
            return;
        }
        else if (IsBackUpError == true)
        {
            if (BackUp_AccessCheck == SaveLoad.eLoadResult.Failure)
            {
                MiscParam.GetMiscParam.mbsMenuKind = MiscParam.MBSMENU_.BROKENDATA;
                Application.LoadLevel("UI_MbsRank");
            }
            else
            {
                MiscParam.GetMiscParam.mbsMenuKind = MiscParam.MBSMENU_.BROKENDATA;
                Application.LoadLevel("UI_MbsRank");
            }
            return;
        }
        else
        {
            // TitleSprSet gives full colours; they are zeroed right after so that the BTNANIM
            // stage can fade them in.
            TitleSprSet();
            for (int iloop = 0; iloop < (int)SprID.MAX; iloop++)
            {
                img_spr[iloop].SetColor(new Color(0.0f, 0.0f, 0.0f, 0.0f));
            }
            for (int iloop = 0; iloop < (int)BtnID.MAX; iloop++)
            {
                button_spr[iloop].SetColor(new Color(0.0f, 0.0f, 0.0f, 0.0f));
            }
            mUITouch.ResetState();
            // Sign-in is requested only while IsSocialAuthed is false; on success the callback
            // sets it, updates achievements and turns on the completion banner.
            if (MiscParam.GetMiscParam.IsSocialAuthed == false)
            {
                Social.localUser.Authenticate((bool success) =>
                {
                    if (success)
                    {
                        MiscParam.GetMiscParam.IsSocialAuthed = true;
                        MiscParam.GetMiscParam.UpdateGetAchieve();
                        //バナーの表示
                        UnityEngine.SocialPlatforms.GameCenter.GameCenterPlatform.ShowDefaultAchievementCompletionBanner(true );
                    }
                });
            }
        }
        UITextControl.RequestTwitter();

        logoanim = new titlelogo();
        baseanim = new titlebase();
        boxanim = new solobox();
        alphaanim = new btnalpha();
        mlogoanim = new makerlogo();

        oState = OpeningSeq.DELAY0;
        // DELAY0 waits 1.0 s of real time before the first logo starts.
        framecount = 1.0f;
        mOnTitleAnim = true;
        keycancel = false;

        mUITouch.ResetState();
    }

    //---------------------------------------------------------------------------------------------
    //			毎Frame
    //---------------------------------------------------------------------------------------------
    private bool keyrelease = true;
    /// <summary>
    /// keycancel records a skip tap and is passed to the next animator's start so that it begins in
    /// its end state; keyrelease, declared just above, requires the touch to be released before the
    /// next logo can be cancelled.
    /// </summary>
    private bool keycancel = false;

    /// <summary>
    /// Each frame: update touch, then, once mMainFlg is set, either advance the opening or handle
    /// input for the current screen, and finally run that screen's continuous animation. pagedraw
    /// runs even while mOnAnimation is set, since it is what ends scrolls and clears the flag.
    /// </summary>
    void Update()
    {
        mUITouch.Update();
        if (mMainFlg == true)
        {
            if (mOnTitleAnim == true)
            {
                switch (oState)
                {
                    case OpeningSeq.DELAY0:
                        if (framecount > 0.0f)
                        {
                            framecount -= Time.deltaTime;
                            // Skipping is allowed only with a backup save, in every stage; a tap
                            // here ends the delay at once and makes the first logo start already
                            // opaque.
                            if (mUITouch.isActiveRect(new Rect(1, 1, 960, 640)) == true && IsBackUpSave == true)
                            {
                                framecount = 0;
                                keycancel = true;
                                keyrelease = false;
                            }
                            if (framecount <= 0.0f)
                            {
                                oState = OpeningSeq.SQEXLOGO;
                                framecount = 0;
                                mlogoanim.start((int)ANIM_.sqexlogo, keycancel);
                                keycancel = false;
                            }
                        }
                        break;

                    case OpeningSeq.SQEXLOGO:
                        mlogoanim.update();
                        if (mUITouch.isActiveRect(new Rect(1, 1, 960, 640)) == true && IsBackUpSave == true)
                        {
                            if (keyrelease == true)
                            {
                                // keyrelease is cleared so that a held touch cannot also cancel
                                // the next logo.
                                mlogoanim.cancel();
                                keycancel = true;
                                keyrelease = false;
                            }
                        }
                        else
                        {
                            keyrelease = true;
                        }
                        // When the first logo ends, the same makerlogo instance is restarted with
                        // the second animation and inherits the skip.
                        if (mlogoanim.isActive() == false)
                        {
                            mlogoanim.start((int)ANIM_.handlogo, keycancel);
                            oState++;
                            keycancel = false;
                        }
                        break;

                    case OpeningSeq.HANDLOGO:
                        mlogoanim.update();
                        if (mUITouch.isActiveRect(new Rect(1, 1, 960, 640)) == true && IsBackUpSave == true)
                        {
                            if (keyrelease == true)
                            {
                                mlogoanim.cancel();
                                keycancel = true;
                            }
                        }
                        else
                        {
                            keyrelease = true;
                        }
                        if (mlogoanim.isActive() == false)
                        {
                            // With a skip, all remaining animators start in their end states and
                            // the sequence jumps to BTNANIM; otherwise only the base starts fading
                            // in.
                            baseanim.start(keycancel);
                            oState++;
                            if (keycancel == true)
                            {
                                logoanim.start(keycancel);
                                boxanim.start(keycancel);
                                alphaanim.start(keycancel);
                                oState = OpeningSeq.BTNANIM;
                            }
                        }
                        break;

                    case OpeningSeq.TITLEBASE:
                        baseanim.update();
                        if (mUITouch.isActiveRect(new Rect(1, 1, 960, 640)) == true && IsBackUpSave == true)
                        {
                            baseanim.cancel();
                            keycancel = true;
                        }
                        if (baseanim.isStay() == true)
                        {
                            oState++;
                            if (keycancel == true)
                            {
                                framecount = 0;
                            }
                            else
                            {
                                // DELAY1–DELAY3 count Update calls, not seconds (62, 34 and 55
                                // calls), so their real length depends on the frame rate.
                                framecount = 62.0f;
                            }
                        }
                        break;
                    case OpeningSeq.DELAY1:
                        if (framecount <= 0.0f)
                        {
                            oState = OpeningSeq.TITLELOGO;
                            logoanim.start(keycancel);
                            // The title logo and the base exchange start together, and both run
                            // for 1.4666667 s.
                            baseanim.SetExchange();
                            if (keycancel == true)
                            {
                                boxanim.start(keycancel);
                                alphaanim.start(keycancel);
                                oState = OpeningSeq.BTNANIM;
                            }
                        }
                        else
                        {
                            framecount--;
                            if (mUITouch.isActiveRect(new Rect(1, 1, 960, 640)) == true && IsBackUpSave == true)
                            {
                                keycancel = true;
                                framecount = 0;
                                mUITouch.ResetState();
                            }
                        }
                        break;

                    case OpeningSeq.TITLELOGO:
                        if (mUITouch.isActiveRect(new Rect(1, 1, 960, 640)) == true && IsBackUpSave == true)
                        {
                            keycancel = true;
                            logoanim.cancel();
                            // A tap finishes both the logo and the base at once.
                            baseanim.cancel();
                        }
                        logoanim.update();
                        baseanim.update();
                        if (logoanim.isStay() == true)
                        {
                            oState++;
                            if (keycancel == true)
                            {
                                framecount = 0;
                            }
                            else
                            {
                                framecount = 34.0f;
                            }
                        }
                        break;

                    case OpeningSeq.DELAY2:
                        if (framecount <= 0.0f)
                        {
                            oState++;
                            boxanim.start(keycancel);
                            if (keycancel == true)
                            {
                                alphaanim.start(keycancel);
                                oState = OpeningSeq.BTNANIM;
                            }
                        }
                        else
                        {
                            framecount--;
                            if (mUITouch.isActiveRect(new Rect(1, 1, 960, 640)) == true && IsBackUpSave == true)
                            {
                                keycancel = true;
                                framecount = 0;
                                mUITouch.ResetState();
                            }
                        }
                        break;

                    case OpeningSeq.SOLOLOGO:
                        if (mUITouch.isActiveRect(new Rect(1, 1, 960, 640)) == true && IsBackUpSave == true)
                        {
                            keycancel = true;
                            boxanim.cancel();
                        }
                        boxanim.update();
                        if (boxanim.isStay() == true)
                        {
                            oState++;
                            if (keycancel == true)
                            {
                                framecount = 0;
                            }
                            else
                            {
                                framecount = 55.0f;
                            }
                        }
                        break;

                    case OpeningSeq.DELAY3:
                        if (framecount <= 0.0f)
                        {
                            oState = OpeningSeq.BTNANIM;
                            alphaanim.start(keycancel);
                        }
                        else
                        {
                            framecount--;
                            if (mUITouch.isActiveRect(new Rect(1, 1, 960, 640)) == true && IsBackUpSave == true)
                            {
                                keycancel = true;
                                framecount = 0;
                                mUITouch.ResetState();
                            }
                        }
                        break;

                    case OpeningSeq.BTNANIM:
                        if (mUITouch.isActiveRect(new Rect(1, 1, 960, 640)) == true && IsBackUpSave == true)
                        {
                            keycancel = true;
                            alphaanim.cancel();
                        }
                        alphaanim.update();
                        // The same alpha drives all title sprites; a dimmed Continue gets half of
                        // it and so ends at 0.5, matching the colour TitleSprSet gives it.
                        float alpha = alphaanim.Getalpha();
                        for (int iloop = 0; iloop < (int)SprID.MAX; iloop++)
                        {
                            img_spr[iloop].SetColor(new Color(alpha, alpha, alpha, alpha));
                        }
                        for (int iloop = 0; iloop < (int)BtnID.MAX; iloop++)
                        {
                            if (iloop == (int)BtnID.Continue && IsBackUpSave == false)
                            {
                                button_spr[iloop].SetColor(new Color(alpha / 2.0f, alpha / 2.0f, alpha / 2.0f, alpha / 2.0f));
                            }
                            else
                            {
                                button_spr[iloop].SetColor(new Color(alpha, alpha, alpha, alpha));
                            }
                        }

                        if (alphaanim.isStay() == true)
                        {
                            mOnTitleAnim = false;
                            oState = OpeningSeq.READY;
                            // The opening ends by starting the title BGM and delaying the idle
                            // button animation by 0.5 s; touch state is reset before the buttons
                            // begin taking input.
                            SoundManager.PlayBGM(SoundManager.eBGMLabel.title);
                            buttonanimdelay = 0.5f;
                            mUITouch.ResetState();
                        }
                        break;
                }
            }
            else
            {
                // Input is read only while no fade, scroll or spring-back is running.
                if (mOnAnimation == false)
                {
                    if (mIsLinkScreen == false)
                    {
                        titlebtnfunc();
                    }
                    else
                    {
                        linkbtnfunc();
                    }
                }
            }

            if (mIsLinkScreen == false)
            {
                if (mOnTitleAnim == false)
                {
                    buttonanim();
                }
            }
            else
            {
                pagedraw();
                touchiconanim();
            }
        }
    }

    private void TextTerminate()
    {
    }

}
