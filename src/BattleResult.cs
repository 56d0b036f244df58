/*
 * Runs the results screen that follows a battle, sleep, marble-slash or friend-exchange session,
 * with Battle as the fallback for any other result type. Start reads the type from MiscParam and
 * builds a ResultShare for it, keeping its temporary data in a static field. It then sets up that
 * type's display parts and fades in through Seq_Init. Each frame, Update polls touch and runs the
 * main procedure while _MainFlag is set. When _ExitFlag is raised, Update starts a fade-out whose
 * callback tears the parts down, applies the results through ReflectionResult, and loads the next
 * scene. Layout scale values and several flags are static, so calcoffset and other classes can
 * read them without an instance.
 */
using UnityEngine;
using System;
using System.Runtime.InteropServices;
using CameraUtility;
using CommonDialog;

public partial class BattleResult : MonoBehaviour
{
	/// <summary>
	/// Exit modes held in _rep_exit_mode. FadeOutDelegate only checks EXIT_MENUTOP and EXIT_FIELD,
	/// and only on the MarbleSlash path.
	/// </summary>
	private const int EXIT_FIELD = 0;
	private const int EXIT_DEBUG = 1;
	private const int EXIT_BTLCHK = 2;
	private const int EXIT_TUSINSET = 3;
	private const int EXIT_MENUTOP = 4;
	private const int EXIT_START = 5;
	/// <summary>
	/// Equals the literal 6 used to size the per-slot badge arrays below; keep them in step.
	/// </summary>
	public const int SETPOS_MAX = 6;
	/// <summary>
	/// Equals the second dimension of _star, which is [6, 15].
	/// </summary>
	public const int BDGSTAR_MAX = 15;
	public const int RESULT_STAR_Y = 0;
	public const int RESULT_STAR_G = 1;
	private const int RESULT_GETBDG_MAX = 32;
	private const int RESULT_GETSP_MAX = 16;
	private const int RESULT_FOOD_MAX = 2;
	/// <summary>
	/// Equals the literal 50 used to size _belt and _beltEntryIndex.
	/// </summary>
	private const int RESULT_BELT_MAX = 50;
	public const int RESULT_BELT_BADGE = 0x00;
	public const int RESULT_BELT_FOOD = 0x01;
	public const int RESULT_BELT_SPECIAL = 0x02;
	/// <summary>
	/// Each flag is a separate bit, so several can be set in _rep_flg at once with | and tested
	/// with &amp;.
	/// </summary>
	public const uint RESULT_FLG_BELT_ENTRY = 0x00000001;
	public const uint RESULT_FLG_BELT_STOP = 0x00000002;
	public const uint RESULT_FLG_RANK_DRAW = 0x00000008;
	public const uint RESULT_FLG_SKIP = 0x00000010;
	public const uint RESULT_FLG_BELT_FOOD = 0x00000020;
	public const uint RESULT_FLG_BELT_UP = 0x00000040;
	private const int EVO_NONE = (-1);
	private const int EVO_WAIT_TIME = 30;
	private const int SLEEP_DAYS_MAX = 7;		// スリープの日数.
	public const int BELT_DRAW_MAX = 3;       //ラインナップを描画する個数
	/// <summary>
	/// 65535 is the largest value a 16-bit unsigned number can hold.
	/// </summary>
	public const int BADGE_SET_NONE = 65535;	// バッジがセットされていない

	/// <summary>
	/// Used for both the fade-in started in Seq_Init and the fade-out started in Update.
	/// </summary>
	private const float FadeDuration = 1.5f;
	public const float DELTA_SEC = 60.0f;

	/// <summary>
	/// Control flags combined from the RESULT_FLG_ bits. S_Init resets them to 0. Because the field
	/// is static, it keeps its value across scene loads until then.
	/// </summary>
	static public uint _rep_flg = 0;
	/// <summary>
	/// A single touch tracker shared by all instances. Start calls its Start, Update polls it every
	/// frame, and FadeinDelegate resets it once the screen is visible.
	/// </summary>
	static public UITouchControl mUITouch = new UITouchControl();
	/// <summary>
	/// Set to true in S_Init. While it is true, Update skips CloseButtonControl, so the close
	/// button cannot act during animations.
	/// </summary>
	public static bool mOnAnimation = false;
	public static bool _beltEntryEndFlag = false;
	public static bool _beltTouchScrollOkFlag = false;
	public static bool _drawEntryEndFlag = false;
	/// <summary>
	/// ScreenAdjustInit overwrites this: 42.5 on wide screens, and 33.75 or 38 for languages other
	/// than Japanese.
	/// </summary>
	public static float _textsize = 48.0f;

	const string PrefabNameBaseB = "Prefabs/UI/UI_Result/UI_Result_base_b";
	const string PrefabNameCharaBeat = "Prefabs/UI/UI_Result/UI_Result_chara_beat";
	const string PrefabNameCharaJoshua = "Prefabs/UI/UI_Result/UI_Result_chara_joshua";
	const string PrefabNameCharaNeku = "Prefabs/UI/UI_Result/UI_Result_chara_neku";
	const string PrefabNameCharaShiki = "Prefabs/UI/UI_Result/UI_Result_chara_shiki";
	public const string PrefabName = "Prefabs/UI/UI_Result/UI_Result";
	public const string DeckPrefabName = "Prefabs/UI/UI_Badge/BadgeParts";
	const string BadgePrefabName = "Prefabs/Bay/Bay_Badge";
	const string FoodPrefabName = "Prefabs/UI/ItemIcon";
	public const string PrefabAlphaDeckName = "Prefabs/UI/UI_Item/UI_Plate";
	public const string PrefabSlpName = "Prefabs/UI/UI_Result/Load_Base";
	public const string PrefabSlpNameE = "Prefabs/UI/UI_Result/Load_BaseE";
	public const string PrefabMbsName = "Prefabs/UI/UI_Mbs/MbsResultWindow";
	public const string PrefabMbsNameE = "Prefabs/UI/UI_Mbs/MbsResultWindowE";
	public const string PrefabFriendName = "Prefabs/UI/UI_Mingle/MingleResult";
	public const string PrefabFriendNameE = "Prefabs/UI/UI_Mingle/MingleResultE";

	/// <summary>
	/// calcoffset maps points given in a 960 by 640 space, with y growing downward, to centred
	/// world coordinates.
	/// </summary>
	private const float BackBgPosX = 0.0f;
	private const float BackBgPosY = 0.0f;
	private const float CharaBgPosX = 0.0f;
	private const float CharaBgPosY = 0.0f;
	private const float BgPosX = 0.0f;
	private const float BgPosY = 0.0f;
	private const float Battle_BgPosX = 530.0f;
	private const float Battle_BgPosY = 160.0f;
	private const float TitlePosX = 4.0f;
	private const float TitlePosY = -52.0f;
	private const float RankBasePosX = 638.0f;
	private const float RankBasePosY = 44.0f;
	private const float ClosePosX = 848.0f;
	private const float ClosePosY = 516.0f;
	private const float CloseW = 100.0f;
	private const float CloseH = 100.0f;
	private const float OkPosX = 808.0f;
	private const float OkPosY = 504.0f;
	private const float OkW = 108.0f;
	private const float OkH = 112.0f;

	private const float BarBasePosX = 498.0f;
	private const float BarBasePosY = 148.0f;
	private const float BarPartsW = 12.0f;
	private const float BarPartsH = 10.0f;
	private const float BAR_DRAW_X = 506.0f;
	private const float BAR_DRAW_Y = 164.0f;
	private const float BAR_RANGE_W = 12.0f;
	private const float BAR_RANGE_H = 302.0f;

	private const float DeckPlatePosX = 10.0f;
	private const float DeckPlatePosY = 490.0f;
	private const float DeckButtonPosX = 18.0f;
	private const float DeckButtonPosY = 514.0f;

	private const float Battle_DeckPlatePosX = -50.0f;
	private const float Battle_DeckPlatePosY = 490.0f;
	private const float Battle_DeckButtonPosX = -42.0f;
	private const float Battle_DeckButtonPosY = 514.0f;

	private const float BadgeScale = 1.75f;
	private const float TextHitPosX = 676.0f;
	private const float TextHitPosY = 173.0f;
	private const float TextTimePosX = 910.0f;
	private const float TextTimePosY = 173.0f;
	private const float TextGetBpPosX = 896.0f;
	private const float TextGetBpPosY = 223.0f;
	private const float TextRoundPosX = 732.0f;
	private const float TextRoundPosY = 271.0f;
	private const float TextRoundMagPosX = 846.0f;
	private const float TextRoundMagPosY = 271.0f;
	private const float TextTimeRankPosX = 732.0f;
	private const float TextTimeRankPosY = 305.0f;
	private const float TextTimeRankMagPosX = 846.0f;
	private const float TextTimeRankMagPosY = 305.0f;
	private const float TextDamagePosX = 732.0f;
	private const float TextDamagePosY = 339.0f;
	private const float TextDamageMagPosX = 846.0f;
	private const float TextDamageMagPosY = 339.0f;
	private const float TextSpecialPosX = 732.0f;
	private const float TextSpecialPosY = 373.0f;
	private const float TextSpecialMagPosX = 846.0f;
	private const float TextSpecialMagPosY = 373.0f;
	private const float TextTotalBpPosX = 896.0f;
	private const float TextTotalBpPosY = 423.0f;
	private const float TextSleepMesPosX = 332.0f;
	private const float TextSleepMesPosY = 150.0f;
	private const float TextSleepTimeMesPosX = 332.0f;
	private const float TextSleepTimeMesPosY = 228.0f;

	private const float BackBgPrio = 24.0f;
	private const float CharaBgPrio = 23.0f;
	private const float BarBasePrio = 22.0f;
	private const float BarPrio = 21.5f;
	public const float BeltPrio = 22.0f;
	public const float BeltObjPrio = 21.0f;
	public const float BeltTextPrio = 21.0f;
	private const float BgPrio = 20.0f;
	private const float TitlePrio = 20.0f;
	private const float RankBasePrio = 20.0f;
	private const float Battle_BgPrio = 20.0f;
	private const float HitTextPrio = 20.0f;
	private const float TimeTextPrio = 20.0f;
	private const float ParamTextPrio = 20.0f;
	private const float ClosePrio = 19.0f;
	private const float OkPrio = 19.0f;
	private const float Rank0Prio = 19.0f;
	private const float Rank1Prio = 18.9f;
	private const float Rank0EffPrio = 18.8f;
	private const float DeckPlateBackPrio = 19.0f;
	private const float DeckPlateFrontPrio = 18.0f;
	private const float Battle_DeckPlateFrontPrio = 18.0f;
	private const float Battle_DeckPlateBackPrio = 19.0f;
	private const float DeckButtonPrio = 17.0f;
	public const float BadgePrio = 17.0f;
	public const float FlashPrio = 16.5f;
	public const float DeckCoverPrio = 16.0f;
	public const float BdgBpPrio = 16.0f;
	public const float BdgBpWakuPrio = 16.0f;
	public const float BdgLvPrio = 16.0f;
	public const float BdgPriPrio = 16.0f;
	public const float BdgScPrio = 16.0f;
	public const float BdgLvTextPrio = 15.5f;
	public const float BdgLvStarPrio = 15.5f;
	public const float EvoPrio = 15.0f;
	public const float LvupPrio = 14.0f;
	public const float StarPrio = 13.0f;
	private const float SleepTextMesPrio = 19.0f;
	private const float SleepTextTimeMesPrio = 19.0f;
	private const float SleepTextBpPrio = 19.0f;
	private const float SleepTextTotalBpPrio = 19.0f;
	/// <summary>
	/// ScreenAdjustInit copies one of these two offsets into langtextofsy, choosing by language.
	/// </summary>
	private const float enofsy = 2.0f;
	private const float jpofsy = 0.0f;
	private const int fexbadgeposx = 276;
	private const int fexbadgeposy = 268;
	/// <summary>
	/// The four mbs arrays are parallel and have four entries each, the same count as _textMbs.
	/// </summary>
	private readonly static int[] mbsposx = new int[] { 402, 352, 352, 402 };
	private readonly static int[] mbsposy = new int[] { 190, 242, 276, 330 };
	private readonly static SpriteText.Anchor_Pos[] mbsanchor = new SpriteText.Anchor_Pos[] { SpriteText.Anchor_Pos.MiddleCenter, SpriteText.Anchor_Pos.UpLeft, SpriteText.Anchor_Pos.UpLeft, SpriteText.Anchor_Pos.MiddleCenter };
	private readonly static SpriteText.Alignment_Type[] mbsalign = new SpriteText.Alignment_Type[] { SpriteText.Alignment_Type.Center, SpriteText.Alignment_Type.Left, SpriteText.Alignment_Type.Left, SpriteText.Alignment_Type.Center };
	/// <summary>
	/// Single-entry counterparts of the mbs arrays.
	/// </summary>
	private readonly static int[] fexposx = new int[] { 440 };
	private readonly static int[] fexposy = new int[] { 382 };
	private readonly static SpriteText.Anchor_Pos[] fexanchor = new SpriteText.Anchor_Pos[] { SpriteText.Anchor_Pos.MiddleCenter };
	private readonly static SpriteText.Alignment_Type[] fexalign = new SpriteText.Alignment_Type[] { SpriteText.Alignment_Type.Center };
	private const float sleepofsx = 0.0f;
	private const float sleepofsy = 0.0f;
	private const float mbsofsx = 0.0f;
	private const float mbsofsy = 0.0f;
	private const float friendexofsx = 0.0f;
	private const float friendexofsy = 0.0f;

	private const float BeltScrollSpeed = 4.0f;
	public const int ybaundary = 112;
	/// <summary>
	/// 4 * 84 = 336.
	/// </summary>
	private const float slidemaxofs = (4 * 84);

	/// <summary>
	/// In decimal these are 19, 27 and 35, eight apart.
	/// </summary>
	private const int CNT_TITLE_START = 0x13;
	private const int CNT_BG_START = 0x1B;
	private const int CNT_PLATE_START = 0x23;


	/// <summary>
	/// Update consumes this once. It clears this flag and _MainFlag, then starts the fade-out, so
	/// the exit runs a single time.
	/// </summary>
	private bool _ExitFlag;
	static bool isJP;

	bool isNeku = false;
	static float langtextofsy = 0.0f;


	bool isiPad;

	/// <summary>
	/// Seq_Init sets this to 0 for Battle. FadeinDelegate sets it to 60 for the other result types.
	/// </summary>
	private Int32 _pobj_wait;
	private Int32 _pobj_cnt;
	private Int32 _pobj_modeU;
	private Int32 _rep_mode;
	private Int32 _rep_exit_mode;
	/// <summary>
	/// The total starts at 0 and the target comes from the temporary data's ResultTotalBP, chosen
	/// by result type.
	/// </summary>
	private Int32 _rep_totalBpNow;
	private Int32 _rep_totalBpTrg;
	private Int32 _rep_flashMode;
	private Int32 _rep_flashCnt;
	private Int32 _rep_flashWait;

	static public int _rep_flashAlpha;

	/// <summary>
	/// Read from MiscParam in Start. Any value other than Sleep, MarbleSlash or FriendExchange
	/// takes the Battle path.
	/// </summary>
	static public ResultShare.eResultType _resultType;
	private Int32 _main_mode;
	private Boolean _MainFlag;
	private SoundObject _bpCountSE;
	private SoundObject _stream;
	private ResultShare ResultShareObject;

	/// <summary>
	/// Start assigns only the Temp field that matches _resultType. Being static, the others keep
	/// whatever they held before.
	/// </summary>
	static public ResultShare.ResultTemporaryBattle TempBattle;

	static public ResultShare.ResultTemporarySleep TempSleep;

	static public ResultShare.ResultTemporaryMarbleSlash TempMarbleSlash;

	static public ResultShare.ResultTemporaryFriendExchange TempFriendExchange;

	private BattleResult.BattleResultRank _rank;
	/// <summary>
	/// One entry per badge slot; all the slot arrays are sized 6.
	/// </summary>
	private BattleResult.BattleResultBdg[] _bdg = new BattleResult.BattleResultBdg[6];
	private BattleResult.BattleResultBdgBp[] _bdgBp = new BattleResult.BattleResultBdgBp[6];
	private BattleResult.BattleResultBdgLv[] _bdgLv = new BattleResult.BattleResultBdgLv[6];
	private BattleResult.BattleResultBdgPri[] _bdgPri = new BattleResult.BattleResultBdgPri[6];
	private BattleResult.BattleResultBdgSc[] _bdgSc = new BattleResult.BattleResultBdgSc[6];
	private BattleResult.BattleResultBelt[] _belt = new BattleResult.BattleResultBelt[50];
	private int[] _beltEntryIndex = new int[50];
	public int _beltEntryCounter;
	private BattleResult.BattleResultFlash[] _flash = new BattleResult.BattleResultFlash[6];
	private BattleResult.BattleResultLvup[] _lvup = new BattleResult.BattleResultLvup[6];
	/// <summary>
	/// Six slots by fifteen stars each.
	/// </summary>
	private BattleResult.BattleResultStar[,] _star = new BattleResult.BattleResultStar[6, 15];
	private BattleResult.BattleResultEvo[] _evo = new BattleResult.BattleResultEvo[6];

	// sprite
	private PackedSprite _sprBackBg;
	private PackedSprite _sprCharaBg;
	private PackedSprite _sprBg;
	private PackedSprite _sprTitle;

	private PackedSprite _sprDeckPlateF;
	private PackedSprite _sprDeckPlateB;
	private PackedSprite _sprDeckButton;
	private PackedSprite[] _sprSlotCover = new PackedSprite[6];

	private PackedSprite _sprCloseButton;
	private PackedSprite _sprOkButton;

	private PackedSprite _sprBarTop;
	private PackedSprite _sprBarBody;
	private PackedSprite _sprBarBtm;

	public SpriteText textbase;
	public SpriteText textbaseE;

	private SpriteText _textHit;
	private SpriteText _textTime;
	private SpriteText _textGetBp;
	private SpriteText _textRound;
	private SpriteText _textRoundMag;
	private SpriteText _textTimeRank;
	private SpriteText _textTimeRankMag;
	private SpriteText _textDamage;
	private SpriteText _textDamageMag;
	private SpriteText _textSpecial;
	private SpriteText _textSpecialMag;
	private SpriteText _textTotalBp;
	private SpriteText _textSleepMes;
	private SpriteText _textSleepTimeMes;
	private SpriteText[] _textSleepBp = new SpriteText[7];
	private SpriteText _textSleepTotalBp;
	private SpriteText[] _textMbs = new SpriteText[4];

	PackedSprite _sprFriendEx;
	GameObject _textFrex;

	private float scrollbar_alpha;
	private float scrollbar_dest;
	private float scrollbar_time = 0.1f;

	/// <summary>
	/// Set by ScreenAdjustInit and read by the static calcoffset. Before ScreenAdjustInit runs,
	/// they hold 0 or values left from an earlier screen.
	/// </summary>
	static private float mBasewidth;
	static private float mBaseheight;
	static private float mBaseScaleW;
	static private float mBaseScaleH;
	static public float mItemBaseScaleW;
	static public float mItemBaseScaleH;
	static public float mBaseOffsetY;
	float mYtouchscale;

	private int _beltUpCounter;
	static public float _scrollY;

	private bool _flicksoundenable = true;
	static public float _mItemListTop;
	private float _mItemListTopBack;
	private float _mItemListDrugOfs;
	private int _mScrollDir;
	private bool _mItemslideover;
	private bool _mItemListDrugF;
	private float _mItemListYofs;
	private float itemlistbackpos;

	private float _barY;
	private bool _barBeltMoveFlag;

	private float _deltaCntFrameIn;
	private bool _allInFlag;
	private int _titleInFlag;
	private int _bgInFlag;
	private int _plateInFlag;
	private float _titleOfsX;
	private float _titleSpd;
	private float _bgOfsX;
	private float _bgSpd;
	static public int _okInFlag = 0;
	private float _okOfsY;
	private float _okSpd;
	static public float _plateOfsY;
	private float _plateSpd;
	private float _slotCoverY;
	private float[] _slotCoverX = new float[6];

	private bool _beltStartFlag;

	/// <summary>
	/// "__Internal" binds to native code linked into the application rather than to a separate
	/// library.
	/// </summary>
	[DllImport("__Internal", EntryPoint = "_SubstringString")]
	extern public static string _SubstringString(string text, int length);

	/// <summary>
	/// Picks the layout scale from the camera's pixel width. Wide case (1024 or more): mYtouchscale
	/// 1.125, mBasewidth = 1920 / 1.125 * 0.75 = 1280, mBaseScaleW = 1280 / 960 ≈ 1.333,
	/// mBaseScaleH = 960 / 640 / 1.125 ≈ 1.333, mBaseOffsetY = (960 - 853.33) / 2 ≈ 53.33.
	/// Otherwise: width 1440 and both scales 1.5, with no offset.
	/// </summary>
	private void ScreenAdjustInit()
	{
		Camera camera = CalcCamera.GetCamera;

		_textsize = 48.0f;
		isiPad = false;

		if (camera.pixelWidth >= 1024) {
			mYtouchscale = 1.125f;

			mBasewidth = (1920.0f / mYtouchscale) * 0.75f;
			mBaseheight = 960.0f;
			mBaseScaleW = mBasewidth / 960.0f;
			mBaseScaleH = mBaseheight / 640.0f / mYtouchscale;
			mItemBaseScaleW = 1.0f;
			mItemBaseScaleH = 1.0f;
			mBaseOffsetY = (960.0f - 960.0f / mYtouchscale) / 2.0f;

			_textsize = 42.5f;
			isiPad = true;
		} else {
			mYtouchscale = 1.0f;

			mBasewidth = 1440.0f;
			mBaseheight = 960.0f;
			mBaseScaleW = mBasewidth / 960.0f;
			mBaseScaleH = mBaseheight / 640.0f;
			mItemBaseScaleW = 1.0f;
			mItemBaseScaleH = 1.0f;
			mBaseOffsetY = 0.0f;
		}

		// Language is checked after the width branch so that its text size overrides the one set
		// there.
		isJP = Global.LanguageType == Global.eLanguageType.JA;
		langtextofsy = jpofsy;

		if (!isJP) {
			if (camera.pixelWidth >= 1024) {
				_textsize = 33.75f;
			} else {
				_textsize = 38.0f;
			}
			langtextofsy = enofsy;
		}


		// Runs only in the wide case. It finds the object named DebugCamera and sets its
		// orthographic size to 512, which gives a visible height of 1024 units.
		if (mYtouchscale != 1.0f) {
			// debug
			GameObject objcam = GameObject.Find("DebugCamera");
			Camera cam2d = objcam.GetComponent("Camera") as Camera;
			cam2d.orthographicSize = 512.0f;
		}

	}

	/// <summary>
	/// Scales x and y, centres x, and flips y about the screen middle, minus mBaseOffsetY; z passes
	/// through unchanged. For example, (480, 320) on a narrow screen gives x = 480 * 1.5 - 720 = 0
	/// and y = 480 - 0 - 320 * 1.5 = 0. On a wide screen it gives x = 640 - 640 = 0 and y = 480 -
	/// 53.33 - 426.67 = 0, so the centre maps to the origin either way.
	/// </summary>
	static public Vector3 calcoffset(Vector3 inpos)
	{
		return new Vector3(
			(inpos.x * mBaseScaleW) - (mBasewidth / 2.0f),
			(mBaseheight / 2.0f) - mBaseOffsetY - (inpos.y * mBaseScaleH),
			inpos.z
			);
	}

	/// <summary>
	/// At scale 1 the rect is copied as is. Otherwise x and y are shrunk toward the centre (480,
	/// 320), and width and height by the same factors. For example, x 848 becomes (848 - 480) *
	/// 0.9375 + 480 = 825, and y 516 becomes 196 * 0.8333 + 320 ≈ 483.3.
	/// </summary>
	private Rect calctouchoffset(Rect inRect)
	{
		Rect rct = new Rect();

		if (mYtouchscale == 1.0f) {
			rct.x = inRect.x; rct.y = inRect.y;
			rct.width = inRect.width; rct.height = inRect.height;
		} else {
			//下に広がっているので、任意の倍率に収まる
			const float sacleW = 1800.0f / 1920.0f;
			const float sacleH = 800.0f / 960.0f;
			rct.x = ((inRect.x - 480.0f) * sacleW) + 480.0f;
			rct.y = ((inRect.y - 320.0f) * sacleH) + 320.0f;
			rct.width = inRect.width * sacleW;
			// 0.8333333 is the same factor as sacleH (800 / 960).
			rct.height = inRect.height * 0.8333333f;
		}

		return rct;
	}

	/// <summary>
	/// Clones the Japanese text template when the language is Japanese, and the other template
	/// otherwise.
	/// </summary>
	private SpriteText getInstantiate()
	{
		if (Global.LanguageType == Global.eLanguageType.JA) {
			return  Instantiate(textbase) as SpriteText;
		}
		return Instantiate(textbaseE) as SpriteText;
	}

	/// <summary>
	/// Called when the fade-in ends. Sleep, MarbleSlash and FriendExchange start their main loop
	/// only here, after a 60-frame wait. Battle was already started in Seq_Init.
	/// </summary>
	void FadeinDelegate() {
		if (_resultType == ResultShare.eResultType.Sleep ||
			_resultType == ResultShare.eResultType.MarbleSlash || 
			_resultType == ResultShare.eResultType.FriendExchange) {
			_MainFlag = true;
			_pobj_wait = 60;
		}
		mUITouch.ResetState();
		// Unregisters itself so it runs only for this fade.
		Global.CameraFade.RemoveFadeEndFunction(FadeinDelegate);
	}

	/// <summary>
	/// Called when the fade-out ends. The three non-battle types skip EndRank and EndBelt, because
	/// Start never initialised rank or belt for them.
	/// </summary>
	void FadeOutDelegate()
	{
		if (_resultType == ResultShare.eResultType.Sleep) {
			EndBdg();
			EndBdgBp();
			EndBdgLv();
			EndBdgPri();
			EndBdgSc();
			EndFlash();
			EndLvup();
			EndStar();
			EndEvo();
		} else if (_resultType == ResultShare.eResultType.MarbleSlash) {
			EndBdg();
			EndBdgBp();
			EndBdgLv();
			EndBdgPri();
			EndBdgSc();
			EndFlash();
			EndLvup();
			EndStar();
			EndEvo();
		} else if (_resultType == ResultShare.eResultType.FriendExchange) {
			EndBdg();
			EndBdgBp();
			EndBdgLv();
			EndBdgPri();
			EndBdgSc();
			EndFlash();
			EndLvup();
			EndStar();
			EndEvo();
		} else {
			EndRank();
			EndBelt();
			EndBdg();
			EndBdgBp();
			EndBdgLv();
			EndBdgPri();
			EndBdgSc();
			EndFlash();
			EndLvup();
			EndStar();
			EndEvo();
		}

		// Sprites are ended after the parts above.
		EndSprite();

		//戦闘ボーナスの適用を選択していた場合、振り分けられたBpなどを反映させる
		//また、仲間外交の交換が成立した場合に、仲間を追加する
		ResultShareObject.ReflectionResult();

		// MarbleSlash loads the menu scene for EXIT_MENUTOP and enters the field for EXIT_FIELD.
		// Any other exit mode loads nothing here.
		if (_resultType == ResultShare.eResultType.MarbleSlash) {
			SoundManager.StopBGM(0.5f);
			// Sets the BGMStart bit and leaves the other menu flags as they were.
			PlayerParam.GetPlayerParam.MenuFlag |= PlayerParam.eMenuFlag.BGMStart;
			if (_rep_exit_mode == (int)EXIT_MENUTOP) {
				Global.GetFieldParam().EnterMode = FieldParam.FLD_ENTERMODE.MENU;
				Application.LoadLevel("UI_Top");
			} else if (_rep_exit_mode == (int)EXIT_FIELD) {
				FieldManager.Enter();
			}
		} else if (_resultType == ResultShare.eResultType.FriendExchange) {
			Application.LoadLevel("UI_Top");
		} else {
			// The NOSTOP_BGM check must come before ClearBattleFlag, which would otherwise clear
			// that flag before it is read.
			if (!BattleParam.IsBattleFlag(BattleParam.eBattleFlag.NOSTOP_BGM)) {
				SoundManager.StopBGM(0.5f);
			}

			BattleParam.ClearBattleFlag();

			// Sleep sets the enter mode to CONTINUE before FieldManager.Enter.
			if (_resultType == ResultShare.eResultType.Sleep) {
				Global.GetFieldParam().EnterMode = FieldParam.FLD_ENTERMODE.CONTINUE;
			}

			FieldManager.Enter();
		}

		// Unregisters itself so later fades do not call it again.
		Global.CameraFade.RemoveFadeEndFunction(FadeOutDelegate);
	}

	void Awake()
	{
		_MainFlag = false;
		_ExitFlag = false;
	}

	// Use this for initialization
	void Start()
	{
		// Runs first so the layout and language values are set before anything after it.
		ScreenAdjustInit();

		_resultType = MiscParam.GetMiscParam.ResultType;

		if (_resultType == ResultShare.eResultType.Sleep) {
			ResultShareObject = new ResultShare(ResultShare.eResultType.Sleep);
			TempSleep = ResultShareObject.Temporary as ResultShare.ResultTemporarySleep;		// シリアライズする奴

			InitFrameIn_Sleep();
			InitBdg();
			InitBdgBp();
			InitBdgLv();
			InitBdgPri();
			InitBdgSc();
			InitFlash();
			InitLvup();
			InitStar();
			InitEvo();
		} else if (_resultType == ResultShare.eResultType.MarbleSlash) {
			ResultShareObject = new ResultShare(ResultShare.eResultType.MarbleSlash);
			TempMarbleSlash = ResultShareObject.Temporary as ResultShare.ResultTemporaryMarbleSlash;		// シリアライズする奴

			InitFrameIn_MarbleSlash();
			InitBdg();
			InitBdgBp();
			InitBdgLv();
			InitBdgPri();
			InitBdgSc();
			InitFlash();
			InitLvup();
			InitStar();
			InitEvo();
		} else if (_resultType == ResultShare.eResultType.FriendExchange) {
			// FriendExchange prepares its text object before creating its ResultShare.
			_textFrex = TestFontSprite.iOSFontInit(RESULT_GETBDG_MAX);
			ResultShareObject = new ResultShare(ResultShare.eResultType.FriendExchange);
			TempFriendExchange = ResultShareObject.Temporary as ResultShare.ResultTemporaryFriendExchange;		// シリアライズする奴

			InitFrameIn_FriendExchange();
			InitBdg();
			InitBdgBp();
			InitBdgLv();
			InitBdgPri();
			InitBdgSc();
			InitFlash();
			InitLvup();
			InitStar();
			InitEvo();
		} else {
			// Only the Battle path also sets up rank, belt, belt touch scrolling and the bar.
			ResultShareObject = new ResultShare(ResultShare.eResultType.Battle);
			TempBattle = ResultShareObject.Temporary as ResultShare.ResultTemporaryBattle;		// シリアライズする奴

			InitFrameIn_Battle();
			InitFrameInOk_Battle();
			InitRank();
			InitBelt();
			InitBeltTouchScroll();
			InitDrawBar();
			InitBdg();
			InitBdgBp();
			InitBdgLv();
			InitBdgPri();
			InitBdgSc();
			InitFlash();
			InitLvup();
			InitStar();
			InitEvo();
		}

		// Resets every sprite and text reference to null after the parts are initialised.
		InitSprite();

		// Touch starts before Seq_Init begins the fade-in.
		mUITouch.Start();
		Seq_Init();
	}

	// Update is called once per frame
	void Update()
	{
		// Touch is polled before the main procedure, so the procedure sees this frame's input.
		mUITouch.Update();

		if (_MainFlag) {
			if (!mOnAnimation) {
				CloseButtonControl();
			}
			S_ProcMain();
		}

		if (_ExitFlag) {
			_MainFlag = false;
			_ExitFlag = false;

			// Streams are stopped only if a stream was started.
			if (_stream != null) {
				SoundManager.StopAllStream();
			}

			SoundManager.PlaySE(SoundManager.eSELabel.SE_battle_out);

			Global.CameraFade.StartFade(new Color(1.0f, 1.0f, 1.0f, 1.0f), FadeDuration, FadeOutDelegate);
		}
	}



	/**********************************/
	/* ---------- シーケンス		---------- */
	/**********************************/

	private void Seq_Init()
	{
		// S_Init resets the flags and loads the BP totals before the background and tasks are set
		// up.
		S_Init();
		Result_BG_Init();
		S_InitTask();

		if (_resultType == ResultShare.eResultType.Sleep ||
			_resultType == ResultShare.eResultType.MarbleSlash ||
			_resultType == ResultShare.eResultType.FriendExchange) {
		} else {
			// Battle runs its main loop right away, during the fade-in, with no wait.
			_MainFlag = true;
			_pobj_wait = 0;
		}

		Global.CameraFade.StartFade(new Color(1.0f, 1.0f, 1.0f, 0.0f), FadeDuration, FadeinDelegate);
	}

	private void S_Init()
	{
		_ExitFlag = false;
		_pobj_wait = 0;		// ポーズ解除までの時間
		_pobj_cnt = 0;		// ポーズ中解除中カウンター
		_pobj_modeU = 0;		// ポーズ終了時のフラグ
		_rep_flg = 0;		// 制御フラグ
		// Stays true until other code clears it; until then the close button is not checked.
		mOnAnimation = true;
		_main_mode = 0;

		if (_resultType == ResultShare.eResultType.Sleep) {
			RE_LoadGlobalData();
			RE_LoadGlobalData_sleep();
		} else if (_resultType == ResultShare.eResultType.MarbleSlash) {
			RE_LoadGlobalData();
			RE_LoadGlobalData_mabs();
		} else if (_resultType == ResultShare.eResultType.FriendExchange) {
			RE_LoadGlobalData();
			RE_LoadGlobalData_friendex();
		} else {
			RE_LoadGlobalData();
			RE_LoadGlobalData_btl();
		}
	}

	/// <summary>
	/// Resets the flash state shared by all result types. The flash starts after a wait of 20.
	/// </summary>
	private void RE_LoadGlobalData()
	{
		_rep_flashMode = 0;
		_rep_flashWait = 20;
		_rep_flashAlpha = 0;
	}

	private void RE_LoadGlobalData_btl()
	{
		_rep_totalBpNow = 0;
		_rep_totalBpTrg = TempBattle.ResultTotalBP;
	}
	private void RE_LoadGlobalData_sleep()
	{
		_rep_totalBpNow = 0;
		_rep_totalBpTrg = TempSleep.ResultTotalBP;
	}
	private void RE_LoadGlobalData_mabs()
	{
		_rep_totalBpNow = 0;
		_rep_totalBpTrg = TempMarbleSlash.ResultTotalBP;
	}
	private void RE_LoadGlobalData_friendex()
	{
		_rep_totalBpNow = 0;
		_rep_totalBpTrg = TempFriendExchange.ResultTotalBP;
	}

	/********************/
	/* スプライト関連	*/
	/********************/

	private void InitSprite()
	{
		_sprBackBg = null;
		_sprCharaBg = null;
		_sprBg = null;
		_sprTitle = null;
		_sprDeckPlateF = null;
		_sprDeckPlateB = null;
		_sprDeckButton = null;
		for (int i = 0; i < 6; i++) {
			_sprSlotCover[i] = null;
		}
		_sprCloseButton = null;
		_sprOkButton = null;
		_sprBarTop = null;
		_sprBarBody = null;
		_sprBarBtm = null;
		_textHit = null;
		_textTime = null;
		_textGetBp = null;
		_textRound = null;
		_textRoundMag = null;
		_textTimeRank = null;
		_textTimeRankMag = null;
		_textDamage = null;
		_textDamageMag = null;
		_textSpecial = null;
		_textSpecialMag = null;
		_textTotalBp = null;
		_textSleepMes = null;
		_textSleepTimeMes = null;
		for (int i = 0; i < 7; i++) {
			_textSleepBp[i] = null;
		}
		_textSleepTotalBp = null;
		for (int i = 0; i < 4; i++) {
			_textMbs[i] = null;
		}
		_sprFriendEx = null;
	}
}
