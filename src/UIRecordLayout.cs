/*
 * Builds and runs the player record screen: Start lays out the background, buttons, character
 * sprites, grade icons and texts from the player's report values, then fades the scene in. Once
 * FadeinDelegate sets mMainFlg, Update polls touch each frame and routes it either to the main
 * buttons (buttonfunc) or to the help window (helpwindowfunc), depending on mIsHelpWinOpen.
 * Opening or closing help restarts the dimmer fade that HideAnimation plays from mHideAnimCount.
 * The back button sets mExitFlg, and Update answers it by fading out. FadeOutDelegate then frees
 * the message tables and loads the top scene.
 */
using UnityEngine;

public class UIRecordLayout : MonoBehaviour
{
	/// <summary>
	/// Text prototype cloned by getInstantiate when the language is Japanese; textbaseE is the
	/// clone source for every other language.
	/// </summary>
	public SpriteText textbase;
	public SpriteText textbaseE;
	// オブジェクトの配置レイヤー
	private const float base_distance = 20.0f;
	private const float maskeditem_distance = 19.0f;
	private const float frame_distance = 18.0f;
	private const float item_distance = 17.0f;
	private const float mainframe_distance = 16.0f;
	private const float onframe_distance = 15.0f;
	private const float floating_distance = 14.0f;
	/// <summary>
	/// An empty identifier that nothing in this class reads.
	/// </summary>
	private const string LeaderBoardID = "";
	
	private enum ANIMB_
	{
		BASE = 0,
	}

	/// <summary>
	/// Frame indices in the shared record atlas. rankchar and rankcharE map grades 0 to 5 onto the
	/// S, A, B, C, D and E entries here.
	/// </summary>
	private enum ANIM_
	{
		CharaNeku = 0,
		CharaShiki = 1,
		CharaJoshua = 2,
		CharaBeat = 3,
		CharaLime = 4,
		CharaLimeNoize = 5,
		CharaSaruwatari = 6,
		CharaShikiNeko = 7,

		ComBackOff = 8,
		ComBackOn = 9,
		ComHelpOff = 10,
		ComHelpOn = 11,

		ComRankA = 12,
		ComRankB = 13,
		ComRankC = 14,
		ComRankD = 15,
		ComRankE = 16,
		ComRankS = 17,

		rankoff = 18,
		rankon = 19,
		torophyoff = 20,
		torophyon = 21,

		timewindow = 22,
		ComHelpOffE = 23,
		ComHelpOnE = 24,
		ComRankAE = 25,
		ComRankBE = 26,
		ComRankCE = 27,
		ComRankDE = 28,
		ComRankEE = 29,
		ComRankSE = 30,
	}

	//ヘルプ用画像
	private enum HELPOBJ_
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
	};

	//ヘルプ用テキスト
	private enum HELPTEXT_
	{
		TITLE = 0,
		PAGE,
		COMMNENT,
		BTN2TITLE,
		BTN3TITLE,
		BTN4TITLE,

		MAX,
	};

	//ヘルプ用画像
	private enum ANIMHLP_
	{
		HelpBase = 0,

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
	/// Help pages are numbered 0 to HELP_PAGE_MAX - 1. Page 0 is the index page with the jump
	/// plates, and the right button locks on the last page.
	/// </summary>
	public const int HELP_PAGE_MAX = 4;

	/// <summary>
	/// Lower bounds of the eleven rank-name bands, read from top to bottom by Get_EspRankName and
	/// GetApp_EspRank.
	/// </summary>
	public const int ESP_RANK_1_PT = 10000;
	public const int ESP_RANK_2_PT = 7000;
	public const int ESP_RANK_3_PT = 5000;
	public const int ESP_RANK_4_PT = 3000;
	public const int ESP_RANK_5_PT = 2000;
	public const int ESP_RANK_6_PT = 1000;
	public const int ESP_RANK_7_PT =  500;
	public const int ESP_RANK_8_PT =  300;
	public const int ESP_RANK_9_PT =  200;
	public const int ESP_RANL_10_PT =  100;
	public const int ESP_RANL_11_PT =    0;

	/// <summary>
	/// Lower bounds of the six esper-point grades S to E used by GetApp_EspPoint.
	/// </summary>
	public const int ESP_POINT_S_PT = 10000;
	public const int ESP_POINT_A_PT = 5000;
	public const int ESP_POINT_B_PT = 3000;
	public const int ESP_POINT_C_PT = 2000;
	public const int ESP_POINT_D_PT = 1000;
	public const int ESP_POINT_E_PT = 0;

	/// <summary>
	/// Per-mille grade bounds, so 1000 means 100.0%. They apply to noise reports, master badges and
	/// items alike.
	/// </summary>
	public const int PER_POINT_S_PT = 1000;
	public const int PER_POINT_A_PT = 800;
	public const int PER_POINT_B_PT = 600;
	public const int PER_POINT_C_PT = 400;
	public const int PER_POINT_D_PT = 200;
	public const int PER_POINT_E_PT = 0;

    /// <summary>
    /// GetApp_timeAttack grades a record by dividing its frame count by this value, so a smaller
    /// ratio is better.
    /// </summary>
    private const int FINALTIMEATTACK_ENEMYTYME = 70800;/// 敵のタイムアタックタイム

	/********************************/
	//キャラクターのY座標
	private const int charaposy = 320;
	/********************************/

	private UITouchControl mUITouch = new UITouchControl();
	/// <summary>メイン処理フラグ</summary>
	private bool mMainFlg = false;
	/// <summary>シーン遷移フラグ</summary>
	private bool mExitFlg = false;

	/// <summary> ヘルプ画面起動中</summary>
	private bool mIsHelpWinOpen = false;

	/// <summary>日本語かどうか</summary>
	private bool isJP = false;

	/// <summary>
	/// Eight character sprites. Index i is placed at charaposx[i] and plays frame charachara[i],
	/// and Start decides per index whether it is shown.
	/// </summary>
	private PackedSprite[] chara_spr = new PackedSprite[8];
	private int[] charaposx = new int[]
	{
		354,
		496,
		226,
		622,
		742,
		838,
		80,
		444,	//猫のキャラクターの時
	};

	private int[] charachara = new int[]
	{
		(int)ANIM_.CharaNeku, 		//ネクの画像
		(int)ANIM_.CharaShiki, 		//シキ・コードの画像
		(int)ANIM_.CharaJoshua,		//ジョシュアの画像
		(int)ANIM_.CharaBeat,		//ビートの画像
		(int)ANIM_.CharaLime,		//ライムの画像
		(int)ANIM_.CharaLimeNoize, 	//ライム騒音の画像
		(int)ANIM_.CharaSaruwatari, //更猿の画像
		(int)ANIM_.CharaShikiNeko,	//シキ子の画像
	};

	/// <summary>
	/// Six grade icons in two columns and three rows, placed from rankposx and rankposy. Index i is
	/// the icon for the i-th report value in Start.
	/// </summary>
	private PackedSprite[] rank_spr = new PackedSprite[6];
	private int[] rankposx = new int[]
	{
		432,
		902,
		432,
		902,
		432,
		902,
	};
	private int[] rankposy = new int[]
	{
		124,
		124,
		176,
		176,
		228,
		228,
	};

	/// <summary>
	/// Nine report texts. Index 0 is the rank name, 1 the point total, 2/3, 4/5 and 6/7 the
	/// count/percent pairs for noise, badges and items, and 8 the time.
	/// </summary>
	private SpriteText[] rank_text = new SpriteText[9];
	private int[] textposx = new int[]
	{
		300,
		856,
		300,
		398,
		770,
		868,
		300,
		398,
		868,
	};
	private int[] textposy = new int[]
	{
		122,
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
	/// Grade to frame: grade 0 gives 17 (S) and grade 5 gives 16 (E). The E-suffixed array holds
	/// the English frames in the same order.
	/// </summary>
	private int[] rankchar = new int[] { 17 , 12 , 13 , 14 , 15 , 16 }; 
	private int[] rankcharE= new int[] { 30 , 25 , 26 , 27 , 28 , 29 }; 

	//日本語か英語かで文字の大きさを変えるために格納
	private float textsize = 48.0f;

	//モバイル用UI同位置調整に使用
	private float mBasewidth;
	private float mBaseheight;
	private float mBaseScaleW;
	private float mBaseScaleH;
	private float mBaseOffsetY;
	/// <summary>
	/// Set to 1.0 for the small layout and 1.125 for the tablet layout. Any value other than 1.0
	/// makes calctouchoffset rescale the hit rectangles.
	/// </summary>
	public static float mYtouchscale;

	public bool mOnAnimation = false;	//アニメーション中フラグ
	/// <summary>
	/// Fade step counter. HelpWindowSet and HelpWindowClose set it to 1, HideAnimation advances it
	/// to 8, and 0 means idle.
	/// </summary>
	public float mHideAnimCount = 0.0f;	//アニメーションカウント
	
	private PackedSprite bg_spr;

	private PackedSprite backbtnspr;
	private PackedSprite helpbtnspr;
	private PackedSprite gcbtnspr;
	private PackedSprite achbtnspr;
	/// <summary>
	/// Full-screen dimmer sprite behind the help window, tinted by HideAnimation.
	/// </summary>
	private PackedSprite hide_spr;

	private PackedSprite meswin_spr;
	private SpriteText meswin_text;

	private PackedSprite[] helpwin_spr = new PackedSprite[11];
	private SpriteText[] helpwintext = new SpriteText[6];

	/// <summary>
	/// Parallel tables indexed by HELPOBJ_: design x, design y, animation frame and a small z
	/// offset added to 13.98 so the help parts stack in a fixed order.
	/// </summary>
	private int[] hwinx = new int[]{  96, 760, 108, 720, 112, 482, 112, 106, 106, 106, 604};
	private int[] hwiny = new int[]{   6,  16, 574, 574, 260, 260, 360, 248, 254, 556,  16};
	private int[] hwina = new int[]{   0,  12,   1,   5,  10,  10,  10,  16,  15,  14,   7};
	private float[] hwind = new float[]{0.0f,-0.01f,-0.01f,-0.01f,-0.03f,-0.03f,-0.03f,-0.02f,-0.02f,-0.02f,-0.01f};

	private int helpPage = 0;	//現在のヘルプページ
	/// <summary>
	/// Target pages of the three plates on page 0. Plate i jumps to jumppage[i], and its label is
	/// help message 15 + jumppage[i].
	/// </summary>
	private int[] jumppage = new int[]{ 1, 2, 3}; // 各ページに飛べる

	//背景フェードイン・アウト用テーブル
	private float[] fadeback = new float[]{0.125f,0.25f,0.375f,0.5f,0.625f,0.75f,0.875f,1.0f*64f};
	private float[] faderev = new float[]{0.875f,0.75f,0.625f,0.5f,0.375f,0.25f,0.125f,0.0f};

//プラットフォームごとの分岐処理--------------------------------------
	//プレイヤーのエスパーランクポイント取得
	private ushort Get_EspRankName(uint espPoint)
	{
		ushort Rname = 0;
        // Ten thousand or more gives the top rank name only up to this ceiling. Larger values fall
        // to the next branch and get name 1.
        if ((espPoint >= ESP_RANK_1_PT) && 
            (espPoint <= 141421356))
        {
            Rname = 0;
        }
        else if (espPoint >= ESP_RANK_2_PT)
		{
			Rname = 1;
		}
		else if (espPoint >= ESP_RANK_3_PT)
		{
			Rname = 2;
		}
		else if (espPoint >= ESP_RANK_4_PT)
		{
			Rname = 3;
		}
		else if (espPoint >= ESP_RANK_5_PT)
		{
			Rname = 4;
		}
		else if (espPoint >= ESP_RANK_6_PT)
		{
			Rname = 5;
		}
		else if (espPoint >= ESP_RANK_7_PT)
		{
			Rname = 6;
		}
		else if (espPoint >= ESP_RANK_8_PT)
		{
			Rname = 7;
		}
		else if (espPoint >= ESP_RANK_9_PT)
		{
			Rname = 8;
		}
		else if (espPoint >= ESP_RANL_10_PT)
		{
			Rname = 9;
		}
		else
		{
			Rname = 10;
		}
		return Rname;
	}

	//プレイヤーのエスパーランクアニメ取得
	private ushort GetApp_EspRank(uint espPoint)
	{
		ushort Rank = 0;
        if ((espPoint >= ESP_RANK_1_PT) &&
            (espPoint <= 141421356))
        {
            Rank = 0;
        }
		else if (espPoint >= ESP_RANK_2_PT)
		{
			Rank = 1;
		}
		else if (espPoint >= ESP_RANK_3_PT)
		{
			Rank = 1;
		}
		else if (espPoint >= ESP_RANK_4_PT)
		{
			Rank = 1;
		}
		else if (espPoint >= ESP_RANK_5_PT)
		{
			Rank = 2;
		}
		else if (espPoint >= ESP_RANK_6_PT)
		{
			Rank = 2;
		}
		else if (espPoint >= ESP_RANK_7_PT)
		{
			Rank = 3;
		}
		else if (espPoint >= ESP_RANK_8_PT)
		{
			Rank = 3;
		}
		else if (espPoint >= ESP_RANK_9_PT)
		{
			Rank = 4;
		}
		else if (espPoint >= ESP_RANL_10_PT)
		{
			Rank = 5;
		}
		else
		{
			Rank = 5;
		}
		return Rank;
	}

	//プレイヤーのエスパーランクアニメ取得
	private ushort GetApp_EspPoint(uint espPoint)
	{
		ushort Rank = 0;
        // The same ceiling as the rank name applies here. Points above it get grade 1.
        if ((espPoint >= ESP_POINT_S_PT) &&
            (espPoint <= 141421356))
        {
            Rank = 0;
        }
		else if (espPoint >= ESP_POINT_A_PT)
		{
			Rank = 1;
		}
		else if (espPoint >= ESP_POINT_B_PT)
		{
			Rank = 2;
		}
		else if (espPoint >= ESP_POINT_C_PT)
		{
			Rank = 3;
		}
		else if (espPoint >= ESP_POINT_D_PT)
		{
			Rank = 4;
		}
		else
		{
			Rank = 5;
		}
		return Rank;
	}

	//プレイヤーの進行度数値取得
	private string GetPer_NoizeReport(uint noizeNum)
	{
		float per = (float)noizeNum * 1000f / 96f;
		string perchar = ( (int)(per /10) ).ToString() + "." + ((int)( per %10)).ToString("0");
		return perchar;
	}

	//プレイヤーの進行度_騒音偏位
	private ushort GetApp_NoizeReport(uint noizePer)
	{
		ushort Rank = 0;
		if( noizePer >= PER_POINT_S_PT )
		{
			Rank = 0;
		}
		else if( noizePer >= PER_POINT_A_PT )
		{
			Rank = 1;
		}
		else if( noizePer >= PER_POINT_B_PT )
		{
			Rank = 2;
		}
		else if( noizePer >= PER_POINT_C_PT )
		{
			Rank = 3;
		}
		else if( noizePer >= PER_POINT_D_PT )
		{
			Rank = 4;
		}
		else
		{
			Rank = 5;
		}
		return Rank;
	}

	//プレイヤーのマスターバッジ偏位
	private string GetPer_MasterBadge(uint mstBdgNum)
	{
		// Scaling happens in integer arithmetic before the float conversion, so the fraction is
		// truncated. Example: 150 badges give 150000/304 = 493, shown as "49.3".
		float per = (float)(mstBdgNum * 1000 / 304);
		string perchar = ((int)(per / 10.0f)).ToString() + "." + ((int)(per % 10.0f)).ToString("0");
		return perchar;
	}

	//プレイヤーの進行度_マスターバッジ偏位
	private ushort GetApp_MasterBadge(uint mstBdgPer)
	{
		ushort Rank = 0;
		if( mstBdgPer >= PER_POINT_S_PT )
		{
			Rank = 0;
		}
		else if( mstBdgPer >= PER_POINT_A_PT )
		{
			Rank = 1;
		}
		else if( mstBdgPer >= PER_POINT_B_PT )
		{
			Rank = 2;
		}
		else if( mstBdgPer >= PER_POINT_C_PT )
		{
			Rank = 3;
		}
		else if( mstBdgPer >= PER_POINT_D_PT )
		{
			Rank = 4;
		}
		else
		{
			Rank = 5;
		}
		return Rank;
	}

	//プレイヤーのアイテム達成数値取得
	private string GetPer_ItemData(uint itemNum)
	{
		// Same per-mille-to-text split as the other percentage helpers, with the item total from
		// Item.ItemParam.GetItemMax() as the denominator.
		float per = (long)(itemNum * 1000) / Item.ItemParam.GetItemMax();
		string perchar = ( (int)(per /10) ).ToString() + "." + ((int)( per %10)).ToString("0");
		return perchar;
	}

	//プレイヤーのアイテム達成_アイテム偏位
	private ushort GetApp_ItemData(uint itemNumPer)
	{
		ushort Rank = 0;
		if( itemNumPer >= PER_POINT_S_PT )
		{
			Rank = 0;
		}
		else if( itemNumPer >= PER_POINT_A_PT )
		{
			Rank = 1;
		}
		else if( itemNumPer >= PER_POINT_B_PT )
		{
			Rank = 2;
		}
		else if( itemNumPer >= PER_POINT_C_PT )
		{
			Rank = 3;
		}
		else if( itemNumPer >= PER_POINT_D_PT )
		{
			Rank = 4;
		}
		else
		{
			Rank = 5;
		}
		return Rank;
	}

	//プレイヤーのタイム数値取得
	private string GetNum_timeAttack(uint timeAttack)
	{
		// The input is in frames at 60 per second, and the result is shown as
		// minutes:seconds:hundredths (hour holds the minutes, minute the seconds). Example: 4000
		// frames is 1 minute 6 seconds and 40 frames, so the frames become 40*100/60 = 66 and the
		// text is "1:06:66".
		uint tmpTimeAttack = timeAttack;
		// Anything at or past 360000 frames (100 minutes) is shown as the fixed maximum instead of
		// being formatted.
		if (tmpTimeAttack >= (60 * 60 * 100))
		{
			return "99:59:99";
		}

		uint hour = tmpTimeAttack / (60 * 60);
		tmpTimeAttack = tmpTimeAttack % (60 * 60);

		uint minute = tmpTimeAttack / 60;
		tmpTimeAttack = tmpTimeAttack % 60;

		// The leftover frames become hundredths of a second by scaling 0 to 59 frames into 0 to
		// 98.
		uint sec = (tmpTimeAttack * 100) / 60;

		if (hour > 99)
		{
			hour = 99;
		}
		
		string perchar = hour.ToString() + ":" + minute.ToString("00") + ":" + sec.ToString("00");
		return perchar;
	}

	//プレイヤーのタイム_タイムアタック偏位
	private short GetApp_timeAttack(uint timeAttack)
	{
		if (timeAttack <= 0)
		{
			return -1;
		}
        float time = (float)timeAttack;
        float timeper = time / (float)FINALTIMEATTACK_ENEMYTYME;
        if (timeper < 1.0f)
        {
            return 0;
        }
        else if (timeper < 1.25f)
        {
            return 1;
        }
        else if (timeper < 1.5f)
        {
            return 2;
        }
        else if (timeper < 1.75f)
        {
            return 3;
        }
        else if (timeper < 2.0f)
        {
            return 4;
        }
        return 5;
	}

	//戻るボタンの表示
	private void buttonfunc()
	{
		Rect touchRect;

		touchRect = calctouchoffset (new Rect(838, 4, 94, 62));
		if (mUITouch.isClickRect (touchRect)) {
			if (!mUITouch.isActiveRect (touchRect)) {
				// mExitFlg only asks Update to start the fade-out. The guard keeps the sound from
				// playing again while the flag is still set.
				if (!mExitFlg)
				{
					mExitFlg = true;
					SoundManager.PlaySE( SoundManager.eSELabel.Menu_Msystem_return );
				}
				backbtnspr.PlayAnim ((int)ANIM_.ComBackOff);
				mUITouch.ResetState ();
			} else {
				backbtnspr.PlayAnim ((int)ANIM_.ComBackOn);
			}
		} else {
			backbtnspr.PlayAnim((int)ANIM_.ComBackOff);
		}

		//ヘルプボタン
		touchRect = calctouchoffset (new Rect (728, 4, 94, 62));
		if (mUITouch.isClickRect (touchRect)) {
			if (!mUITouch.isActiveRect (touchRect)) {
                SoundManager.PlaySE(SoundManager.eSELabel.SE_UI_windowopen);
                // Opening help switches Update to helpwindowfunc from the next frame on, so this
                // pass is the last one through the main buttons.
                HelpWindowSet();
				helpbtnspr.PlayAnim (isJP ? (int)ANIM_.ComHelpOff : (int)ANIM_.ComHelpOffE);
				mUITouch.ResetState ();
			} else {
				helpbtnspr.PlayAnim (isJP ? (int)ANIM_.ComHelpOn : (int)ANIM_.ComHelpOnE);
			}
		} else {
			helpbtnspr.PlayAnim (isJP ? (int)ANIM_.ComHelpOff : (int)ANIM_.ComHelpOffE);
		}

		// The leaderboard and achievement buttons are enabled and polled only while the social
		// platform reports authentication. They go inactive again as soon as that stops.
		if (MiscParam.GetMiscParam.IsSocialAuthed == true)
		{
			gcbtnspr.gameObject.active = true;
			achbtnspr.gameObject.active = true;

			//ハイスコアボタン
			touchRect = calctouchoffset (new Rect (870, 380, 78, 78));
			if (mUITouch.isClickRect (touchRect)) {
				if (!mUITouch.isActiveRect (touchRect)) {
                    SoundManager.PlaySE(SoundManager.eSELabel.Menu_Msystem_execute);
                    // Opens the platform leaderboard UI through Unity's Social API.
                    Social.ShowLeaderboardUI();
					gcbtnspr.PlayAnim ((int)ANIM_.rankoff);
					mUITouch.ResetState ();
				} else {
					gcbtnspr.PlayAnim ((int)ANIM_.rankon);
				}
			} else {
				gcbtnspr.PlayAnim ((int)ANIM_.rankoff);
			}

			//トロフィーボタン
			touchRect = calctouchoffset (new Rect (870, 296, 78, 78));
			if (mUITouch.isClickRect (touchRect)) {
				if (!mUITouch.isActiveRect (touchRect)) {
                    SoundManager.PlaySE(SoundManager.eSELabel.Menu_Msystem_execute);
                    Social.ShowAchievementsUI();
					achbtnspr.PlayAnim ((int)ANIM_.torophyoff);
					mUITouch.ResetState ();
				} else {
					achbtnspr.PlayAnim ((int)ANIM_.torophyon);
				}
			} else {
				achbtnspr.PlayAnim ((int)ANIM_.torophyoff);
			}
		}
		else
		{
			gcbtnspr.gameObject.active = false;
			achbtnspr.gameObject.active = false;
		}

		//プレイ時間
		touchRect = calctouchoffset (new Rect (870 - 374, 616 - 296, 118, 282));
		// Uses isActiveRect alone, so the play-time window is visible only while a touch stays
		// inside this area and hides on release.
		if (mUITouch.isActiveRect (touchRect)) {
			int hh,mm;
			float playtime = PlayerParam.GetPlayerParam.TotalPlayTime;
			// Play time is treated as seconds by the divisions below and capped at 999 hours 59
			// minutes. Example: 5000 gives hh = 1 and mm = 1400/60 = 23.
			if(playtime >= 3600000f)
			{
				hh = 999;
				mm = 59;
			}
			else
			{
				hh = (int)(playtime / 3600f);
				mm = (int)((playtime % 3600f) / 60f);
				if(hh > 999)
				{
					hh = 999;
				}
				if(mm > 59)
				{
					mm = 59;
				}
			}
			// Message 85 is a format string that receives hours and minutes, with a dark colour
			// tag in front.
			meswin_text.Text = "[#1C1C1C]" + UITextControl.Sprintf( MENU_SYSTEM_.GetMessage( 85 ), hh, mm );
			meswin_spr.gameObject.active = true;
			meswin_text.gameObject.active = true;
		} else {
			meswin_spr.gameObject.active = false;
			meswin_text.gameObject.active = false;
		}
	}

	//ヘルプ画面用処理
    private void HelpWindowSet()
	{
		mIsHelpWinOpen = true;
		mHideAnimCount = 1.0f;
		mOnAnimation = true;
		
		for (int i = 0; i < 11; i++) {
            helpwin_spr[i].gameObject.active = true;
			// Parts are placed in design coordinates through calcoffset, with z 13.98 plus the
			// per-part offset from hwind.
			helpwin_spr[i].transform.position = calcoffset (new Vector3 (hwinx [i], hwiny [i], 13.98f + hwind[i]));
            // Index 10 is TOPBTN. In English it starts on the English locked frame instead of its
            // hwina entry.
            if (i == 10 && !isJP)
            {
                helpwin_spr[i].PlayAnim((int)ANIMHLP_.HelpTopLckE);
            }
            else
            {
                helpwin_spr[i].PlayAnim(hwina[i]);
            }
            helpwin_spr[i].Hide(false);

			// Index 8 is FRAMEMID, stretched vertically to fill the frame between the top and
			// bottom pieces.
			if(i == 8)
			{
				helpwin_spr[i].transform.localScale = new Vector3(1.0f,152.0f,1.0f);
			}
		}

		helpwintext [(int)HELPTEXT_.TITLE].gameObject.active = true;
		helpwintext [(int)HELPTEXT_.TITLE].Text = "[#000000]" + MENU_HELPMESS_.GetMessage (15);
		helpwintext [(int)HELPTEXT_.TITLE].transform.position = calcoffset (new Vector3 (128f, 22f, 13.97f));
		helpwintext [(int)HELPTEXT_.TITLE].Hide (false);

		helpwintext [(int)HELPTEXT_.COMMNENT].gameObject.active = true;
		helpwintext [(int)HELPTEXT_.COMMNENT].Text = "[#000000]" + MENU_HELPMESS_.GetMessage (19);
		helpwintext [(int)HELPTEXT_.COMMNENT].transform.position = calcoffset (new Vector3 (154f, 74f, 13.97f));

		helpwintext [(int)HELPTEXT_.COMMNENT].Hide (false);
		
		if(!isJP)
		{
			// The English comment text gets a wrap width scaled by the layout's horizontal factor.
			helpwintext [(int)HELPTEXT_.COMMNENT].maxWidth = 692*mBaseScaleW;
		}
		for (int i = 0; i < jumppage.Length; i++) {
			helpwintext [(int)HELPTEXT_.BTN2TITLE + i].gameObject.active = true;
			helpwintext [(int)HELPTEXT_.BTN2TITLE + i].SetAnchor(SpriteText.Anchor_Pos.Upper_Center);
			helpwintext [(int)HELPTEXT_.BTN2TITLE + i].SetAlignment(SpriteText.Alignment_Type.Center);
			string helptext = MENU_HELPMESS_.GetMessage (15 + jumppage [i]);
			// Checks for a line break by comparing lengths with and without newlines. When there
			// is one, only the first line is used as the plate label.
			if( helptext.Replace("\n",string.Empty).Length != helptext.Length )
			{
				helptext = helptext.Split('\n')[0];
			}
			helpwintext [(int)HELPTEXT_.BTN2TITLE + i].Text = "[#1C1C1C]" + helptext;
			// Labels are centred on their plate: the plate's design position plus 183 across and
			// 25 down.
			helpwintext [(int)HELPTEXT_.BTN2TITLE + i].transform.position = calcoffset (new Vector3 (hwinx [i+4] + 183, hwiny [i+4] + 33 - 8, 13.94f));
			helpwintext [(int)HELPTEXT_.BTN2TITLE + i].Hide (false);
		}

		HelpWindowUpdate ();
	}

	//ヘルプ文章アップデート
	private void HelpWindowUpdate()
	{
		//タイトル
		helpwintext [(int)HELPTEXT_.TITLE].Text = "[#000000]" + MENU_HELPMESS_.GetMessage (15 + helpPage).Replace("\n",string.Empty);
		
		//コメント
		string tmpStr = MENU_HELPMESS_.GetMessage(19 + helpPage);
		// A comment that already starts with a colour tag is used as is; any other comment gets
		// the default dark tag. The check reads the first character, so the message must not be
		// empty.
		if(tmpStr.ToCharArray()[0] == '[')
		{
			helpwintext [(int)HELPTEXT_.COMMNENT].Text = tmpStr;
		} else {
			helpwintext [(int)HELPTEXT_.COMMNENT].Text = "[#1C1C1C]" + tmpStr;
		}

		if(helpPage == 0)
		{
			for (int i = 0; i < jumppage.Length; i++) 
			{
				helpwin_spr[(int)HELPOBJ_.PAGEBTN2 + i].gameObject.active = true;
				helpwintext [(int)HELPTEXT_.BTN2TITLE + i].gameObject.active = true;
			}

			helpwin_spr[(int)HELPOBJ_.FRAMETOP].gameObject.active = true;
			helpwin_spr[(int)HELPOBJ_.FRAMEMID].gameObject.active = true;
			helpwin_spr[(int)HELPOBJ_.FRAMEBTM].gameObject.active = true;
		} else {
			for (int i = 0; i < jumppage.Length; i++) 
			{
				helpwin_spr[(int)HELPOBJ_.PAGEBTN2 + i].gameObject.active = false;
				helpwintext [(int)HELPTEXT_.BTN2TITLE + i].gameObject.active = false;
			}
			
			helpwin_spr[(int)HELPOBJ_.FRAMETOP].gameObject.active = false;
			helpwin_spr[(int)HELPOBJ_.FRAMEMID].gameObject.active = false;
			helpwin_spr[(int)HELPOBJ_.FRAMEBTM].gameObject.active = false;
		}

		// Only the locked frames are set here. Unlocked frames are replayed by helpwindowfunc
		// every frame.
		if (helpPage == 0) {
			// 左ボタンをロック
			helpwin_spr[(int)HELPOBJ_.LEFTBTN].PlayAnim((int)ANIMHLP_.HelpLeftLck);
		}
		if (helpPage == HELP_PAGE_MAX - 1) {
			// 右ボタンをロック
			helpwin_spr[(int)HELPOBJ_.RIGHTBTN].PlayAnim((int)ANIMHLP_.HelpRightLck);
		}
	}

	//ヘルプ文章クローズ
	private void HelpWindowClose()
	{
		mIsHelpWinOpen = false;
		mHideAnimCount = 1.0f;
		mOnAnimation = true;
		
		for (int i = 0; i < 11; i++) {
            helpwin_spr[i].gameObject.active = false;
		}

		for (int i = 0; i < 6; i++) {
			helpwintext[i].gameObject.active = false;
		}
	}

	//ヘルプボタンの表示
	private void helpwindowfunc()
	{
		Rect touchRect;
		//とじるボタン
		touchRect = calctouchoffset (new Rect (760, 16, 92, 52));
		if (mUITouch.isClickRect (touchRect)) {
			if (!mUITouch.isActiveRect (touchRect)) {
                SoundManager.PlaySE(SoundManager.eSELabel.SE_UI_windowclose);
                // Closing sets mIsHelpWinOpen to false, so Update goes back to buttonfunc on the
                // next frame.
                HelpWindowClose();
				mUITouch.ResetState ();
			} else {
				helpwin_spr [(int)HELPOBJ_.CLOSEBTN].PlayAnim ((int)ANIMHLP_.HelpCloseOn);
			}
		} else {
			helpwin_spr [(int)HELPOBJ_.CLOSEBTN].PlayAnim ((int)ANIMHLP_.HelpCloseOff);
		}

		if (helpPage > 0) {
			//もどるボタン
			touchRect = calctouchoffset (new Rect (108, 574, 132, 48));
			if (mUITouch.isClickRect (touchRect)) {
				if (!mUITouch.isActiveRect (touchRect)) {
                    SoundManager.PlaySE(SoundManager.eSELabel.SE_UI_pagechange);
                    helpPage--;
					HelpWindowUpdate ();
					if (helpPage == 0) {
						helpwin_spr[(int)HELPOBJ_.LEFTBTN].PlayAnim ((int)ANIMHLP_.HelpLeftLck);
						helpwin_spr [(int)HELPOBJ_.TOPBTN].PlayAnim (isJP ? (int)ANIMHLP_.HelpTopLck : (int)ANIMHLP_.HelpTopLckE);
					} else {
						helpwin_spr [(int)HELPOBJ_.LEFTBTN].PlayAnim ((int)ANIMHLP_.HelpLeftOff);
					}
					mUITouch.ResetState ();
				} else {
					helpwin_spr [(int)HELPOBJ_.LEFTBTN].PlayAnim ((int)ANIMHLP_.HelpLeftOn);
				}
			} else {
				helpwin_spr [(int)HELPOBJ_.LEFTBTN].PlayAnim ((int)ANIMHLP_.HelpLeftOff);
			}

			//トップボタン
			touchRect = calctouchoffset (new Rect (604, mainframe_distance, 140, 52));
			if (mUITouch.isClickRect (touchRect)) 
			{
				if (!mUITouch.isActiveRect (touchRect)) 
				{
                    SoundManager.PlaySE(SoundManager.eSELabel.Menu_Msystem_execute);
                    helpPage = 0;
					HelpWindowUpdate ();
					helpwin_spr [(int)HELPOBJ_.LEFTBTN].PlayAnim ((int)ANIMHLP_.HelpLeftLck);
					helpwin_spr [(int)HELPOBJ_.TOPBTN].PlayAnim (isJP ? (int)ANIMHLP_.HelpTopLck : (int)ANIMHLP_.HelpTopLckE);
					mUITouch.ResetState ();
				} 
				else 
				{
					helpwin_spr [(int)HELPOBJ_.TOPBTN].PlayAnim (isJP ? (int)ANIMHLP_.HelpTopOn : (int)ANIMHLP_.HelpTopOnE);
				}
			} 
			else if (helpPage == 0) 
			{
				helpwin_spr [(int)HELPOBJ_.TOPBTN].PlayAnim (isJP ? (int)ANIMHLP_.HelpTopLck : (int)ANIMHLP_.HelpTopLckE);
			} 
			else 
			{
				helpwin_spr [(int)HELPOBJ_.TOPBTN].PlayAnim (isJP ? (int)ANIMHLP_.HelpTopOff : (int)ANIMHLP_.HelpTopOffE);
			}
		}
		if (helpPage < HELP_PAGE_MAX - 1) {
			//すすむボタン
			touchRect = calctouchoffset (new Rect (720, 574, 132, 48));
			if (mUITouch.isClickRect (touchRect)) {
				if (!mUITouch.isActiveRect (touchRect)) {
                    SoundManager.PlaySE(SoundManager.eSELabel.SE_UI_pagechange);
                    helpPage++;
					HelpWindowUpdate ();
					// Reaching page 3 switches the right button to its locked frame, because this
					// block is skipped from then on and would no longer refresh it.
					if (helpPage == HELP_PAGE_MAX - 1) {
						helpwin_spr [(int)HELPOBJ_.RIGHTBTN].PlayAnim ((int)ANIMHLP_.HelpRightLck);
					} else {
						helpwin_spr [(int)HELPOBJ_.RIGHTBTN].PlayAnim ((int)ANIMHLP_.HelpRightOff);
					}
					mUITouch.ResetState ();
				} else {
					helpwin_spr [(int)HELPOBJ_.RIGHTBTN].PlayAnim ((int)ANIMHLP_.HelpRightOn);
				}
			} else {
				helpwin_spr [(int)HELPOBJ_.RIGHTBTN].PlayAnim ((int)ANIMHLP_.HelpRightOff);
			}
		}

		if (helpPage == 0) 
		{
			//ページ移動
			for (int i = 0; i < jumppage.Length; i++) 
			{
				touchRect = calctouchoffset (new Rect (hwinx [i + 4], hwiny [i + 4], 366, 92));
				
				if (mUITouch.isClickRect (touchRect)) {
					if (!mUITouch.isActiveRect (touchRect)) {
                        SoundManager.PlaySE(SoundManager.eSELabel.Menu_Msystem_execute);
                        // A plate press sets the page directly from jumppage. Because helpPage is
                        // no longer 0, HelpWindowUpdate hides the plates and the frame.
                        helpPage = jumppage [i];
						helpwin_spr [(int)HELPOBJ_.PAGEBTN2 + i].PlayAnim ((int)ANIMHLP_.HelpPlateOff);
						HelpWindowUpdate ();
						mUITouch.ResetState ();
					} else {
						helpwin_spr [(int)HELPOBJ_.PAGEBTN2 + i].PlayAnim ((int)ANIMHLP_.HelpPlateOn);
						// While a plate is held, its label moves 2 units right and down to follow
						// the pressed frame, and it returns on release.
						helpwintext [(int)HELPTEXT_.BTN2TITLE + i].transform.position = calcoffset (new Vector3 (hwinx [i+4] + 183 + 2, hwiny [i+4] + 33 - 8 + 2, 13.94f));
					}
				} else {
					helpwin_spr [(int)HELPOBJ_.PAGEBTN2 + i].PlayAnim ((int)ANIMHLP_.HelpPlateOff);
					helpwintext [(int)HELPTEXT_.BTN2TITLE + i].transform.position = calcoffset (new Vector3 (hwinx [i+4] + 183, hwiny [i+4] + 33 - 8, 13.94f));
				}
			}
		}
	}
	
	//フェードアニメーション
	private void HideAnimation(){

		// Plays the dimmer fade. The counter is clamped to 8 and read as a table index minus 1,
		// then advanced by 240 per second, which is 4 steps per frame at 60 fps. Example: 1 gives
		// alpha 0.125, 5 gives 0.625, and 9 is clamped to 8, which ends the fade.
		if (mHideAnimCount >= 8.0f) {
			mHideAnimCount = 8.0f;
		}

		if (mHideAnimCount > 0.0f) {
			if(mIsHelpWinOpen)
			{
				hide_spr.SetColor(new Color(0.5f, 0.5f, 0.5f, fadeback[(int)mHideAnimCount - 1]));
				hide_spr.Hide(false);
			}else{
				hide_spr.SetColor(new Color(0.5f, 0.5f, 0.5f, faderev[(int)mHideAnimCount - 1]));
				hide_spr.Hide(false);
			}

			// At the last step an opened window keeps the dimmer at full alpha and a closed one
			// hides it. The counter returns to 0 so later frames skip the fade.
			if (mHideAnimCount >= 8.0f) {
				if(mIsHelpWinOpen == false)
				{
					hide_spr.Hide(true);
				}else{
					hide_spr.SetColor(new Color(0.5f, 0.5f, 0.5f, 1.0f));
				}
				mHideAnimCount = 0.0f;
				mOnAnimation = false;

			} else {
				//アニメーション途中
				mHideAnimCount += 240.0f*Time.deltaTime;
			}
		}
	}

	//空白座標処理
	private Vector3 calcoffset(Vector3 inpos)
	{
		// Maps design coordinates (origin at top left, y down, 960x640 design units) to world
		// coordinates centred on the screen. Small layout: x 838 gives 838*1.5-720 = 537, and y 4
		// gives 480-4*1.5 = 474. Tablet layout: both scales are 1.333 and the y offset is 53.33,
		// so x 838 gives 477.3 and y 4 gives 421.3.
		Vector3 outpos = new Vector3(
			inpos.x * mBaseScaleW - mBasewidth / 2.0f,
			mBaseheight / 2.0f - mBaseOffsetY - inpos.y * mBaseScaleH,
			inpos.z);
		return outpos;
	}
	
	//タッチ位置調節処理
	private Rect calctouchoffset(Rect inRect)
	{
		const float touchBaseOffsetWScale = 1440.0f / 1536.0f;
		const float touchBaseOffsetHScale = 960.0f / 1152.0f;
		const float touchScreenOffset = 320.0f;

		Rect outRect = new Rect ();

		// The small layout keeps the rectangle unchanged. The tablet layout scales it around (480,
		// 320) by 0.9375 across and 0.8333 down. Example: x 838 gives 358*0.9375+480 = 815.6, and
		// y 4 gives -316*0.8333+320 = 56.7.
		if (mYtouchscale == 1.0f) {
			outRect.x = inRect.x;
			outRect.y = inRect.y;
			outRect.width = inRect.width;
			outRect.height = inRect.height;
		} else {
			outRect.x = (inRect.x - 480.0f) * touchBaseOffsetWScale + 480.0f;
			outRect.y = (inRect.y - touchScreenOffset) * touchBaseOffsetHScale + touchScreenOffset;
			outRect.width = inRect.width * touchBaseOffsetWScale;
			outRect.height = inRect.height * touchBaseOffsetHScale;
		}
		return outRect;
	}

	/**
     * @brief   フェードイン時に使用
     */
    private void FadeinDelegate()
    {
		// Input is enabled only once the fade-in has ended. Resetting touch state drops any touch
		// that began during the fade.
		mMainFlg = true;
		mUITouch.ResetState ();
        //フェードを解除する
        Global.CameraFade.RemoveFadeEndFunction( FadeinDelegate );
    }
    
    /**
     * @brief   シーンを遷移する前に呼ばれるデリゲート
     */
    private void FadeOutDelegate()
    {
		// The message tables are released before the top scene loads.
		TextTerminate ();
        Application.LoadLevel( "UI_Top" );
        //フェードを解除する
        Global.CameraFade.RemoveFadeEndFunction( FadeOutDelegate );
    }

	#region MonoBehaviour methodst

	void Update () 
	{
		// mMainFlg is false until the fade-in finishes and again after exit is requested, so input
		// is ignored during both fades. HideAnimation runs regardless.
		if( mMainFlg )
		{
			mUITouch.Update ();
			if(mIsHelpWinOpen == false)
			{
				buttonfunc ();
			}
			else
			{
				helpwindowfunc();
			}
		}
		HideAnimation ();

		//シーン遷移処理
		if( mExitFlg )
		{
			// Clearing both flags right after starting the fade means it is requested only once
			// and input stops until the scene changes.
			Global.CameraFade.StartFade( new Color( 1.0f, 1.0f, 1.0f, 1.0f ), 0.2f, FadeOutDelegate );
			mExitFlg = false;
			mMainFlg = false;
		}
	}

	private SpriteText getInstantiate()
	{
		// Clones the text prototype that matches the language, so every SpriteText here shares
		// that language's font setup.
		if( Global.LanguageType == Global.eLanguageType.JA )
			return Instantiate( textbase ) as SpriteText;
		else
			return Instantiate( textbaseE ) as SpriteText;
	}

	// 最初のフレームだけ実行される
	void Start() {
		// The touch controller is started first because Update calls it as soon as mMainFlg turns
		// true.
		mUITouch.Start ();
		// モバイルかそれ以外か判定する
		Camera camera = CalcCamera.GetCamera;
		// A camera 1024 pixels wide or more selects the tablet layout. With a 1.125 factor the
		// base width becomes 1280 and the y offset 53.33, which calcoffset then applies.
		if (camera.pixelWidth >= 1024.0f) {
			// iPadレイアウト
			mYtouchscale = 1.125f;
			mBasewidth = 1440.0f / mYtouchscale;
			mBaseheight = 960.0f;
			mBaseScaleW = mBasewidth / 960.0f;
			mBaseScaleH = mBaseheight / 640.0f / mYtouchscale;
			mBaseOffsetY = (960.0f -  960.0f / mYtouchscale)/2;
			textsize = 42.5f;
		} else {
			// iOS SDレイアウト
			mYtouchscale = 1.0f;
			mBasewidth = 1440.0f;
			mBaseheight = 960.0f;
			mBaseScaleW = mBasewidth / 960.0f;
			mBaseScaleH = mBaseheight / 640.0f;
			mBaseOffsetY = 0.0f;
		}

		/////////////////////////
		// 言語切り替え
		////////////////////////
		isJP = (Global.LanguageType == Global.eLanguageType.JA) ? true : false;

		if (isJP == false) {
			if (camera.pixelWidth >= 1024.0f) {
				textsize = 33.75f;
			} else {
				textsize = 43.0f-5.0f;
			}
		}
		
		//iPhonePad調節
		if (mYtouchscale != 1.0f) {
			// The tablet layout sets the "DebugCamera" camera's orthographic size to 512. The
			// lookup needs that object and its Camera component to exist in the scene.
			GameObject camobj =GameObject.Find ("DebugCamera");
			Camera camCamera = (Camera)camobj.GetComponent ("Camera");
			camCamera.orthographicSize = 512.0f;
		}

		// Shared atlas cloned for the buttons, characters, grade icons and message window.
		PackedSprite atlas = PackedSprite.LoadFromResource ("prefabs/UI/UI_Record/UI_Record");		

		////////////
		//背景フレーム(確定)
		bg_spr =
			PackedSprite.Instantiate (
				isJP ? PackedSprite.LoadFromResource ("Prefabs/UI/UI_Record/RecordBase") : PackedSprite.LoadFromResource ("Prefabs/UI/UI_Record/RecordBaseE"));
		bg_spr.CalcCamera = CalcCamera.GetCamera;
		bg_spr.anchor = SpriteRoot.ANCHOR_METHOD.TEXTURE_OFFSET;
		bg_spr.transform.position = new Vector3(0.0f,0.0f,base_distance);
		bg_spr.PlayAnim ((int)ANIMB_.BASE);
		bg_spr.Hide (false);
		
		////////////
		//戻るボタン
		backbtnspr = PackedSprite.Instantiate (atlas);
		backbtnspr.CalcCamera = CalcCamera.GetCamera;
		backbtnspr.transform.position = calcoffset(new Vector3(838, 4, onframe_distance));
		backbtnspr.PlayAnim ((int)ANIM_.ComBackOff);
		backbtnspr.Hide (false);
		
		//ヘルプ
		helpbtnspr = PackedSprite.Instantiate (atlas);
		helpbtnspr.CalcCamera = CalcCamera.GetCamera;
		helpbtnspr.transform.position = calcoffset(new Vector3(728, 4, onframe_distance));
		helpbtnspr.PlayAnim (isJP ? (int)ANIM_.ComHelpOff : (int)ANIM_.ComHelpOffE);
		helpbtnspr.Hide (false);
		
		//ハイスコア
		gcbtnspr = PackedSprite.Instantiate (atlas);
		gcbtnspr.CalcCamera = CalcCamera.GetCamera;
		gcbtnspr.transform.position = calcoffset(new Vector3(870, 380, onframe_distance));
		gcbtnspr.PlayAnim ((int)ANIM_.rankoff);
		gcbtnspr.Hide (false);
		// The social buttons start inactive; buttonfunc turns them on once authentication is
		// reported.
		gcbtnspr.gameObject.active = false;
		
		//アチーブメント
		achbtnspr = PackedSprite.Instantiate (atlas);
		achbtnspr.CalcCamera = CalcCamera.GetCamera;
		achbtnspr.transform.position = calcoffset(new Vector3(870, 296, onframe_distance));
		achbtnspr.PlayAnim ((int)ANIM_.torophyoff);
		achbtnspr.Hide (false);
		achbtnspr.gameObject.active = false;
		
		//キャラクター配置----------------------------------------------------------------
		bool isUseItem712 = ParameterUtility.GetItemNum(712) > 0;
		
		for(int i = 0; i < 8 ; i++){
			chara_spr[i] = PackedSprite.Instantiate (atlas);
			chara_spr[i].CalcCamera = CalcCamera.GetCamera;
			chara_spr [i].transform.position = calcoffset (new Vector3 (charaposx [i], charaposy, onframe_distance));
			chara_spr[i].PlayAnim ( charachara[i] );
			
			switch(i)
			{
				
			case 0:
			case 1:
			{
				// Characters 0 and 1 are always shown. Each of the others needs its own condition:
				// a chapter reached, a full item list, all 96 noise reports, a complete chapter
				// report or all 304 master badges.
				chara_spr[i].Hide(false);
			}
				break;
				
			case 2:
			{
				if (isUseItem712 == true || 
					(int)PlayerParam.GetPlayerParam.PastReport.Chapter >= 8)
				{
					chara_spr[i].Hide(false);
				}
				else
				{
					chara_spr[i].Hide(true);
				}
				break;
			}
				
			case 3:
			{
				if (isUseItem712 == true || 
					(int)PlayerParam.GetPlayerParam.PastReport.Chapter >= 15)
				{
					chara_spr[i].Hide(false);
				}
				else
				{
					chara_spr[i].Hide(true);
				}
				break;
			}
				
			case 4:
			{
				if(ParameterUtility.GetItemListFillNum() == Item.ItemParam.GetItemMax())
				{
					chara_spr[i].Hide(false);
				}else{
					chara_spr[i].Hide(true);
				}
				break;
			}
				
			case 5:
			{
				if(ParameterUtility.GetNoizeReportFillNum () == 96)
				{
					chara_spr[i].Hide(false);
				}else{
					chara_spr[i].Hide(true);
				}
				break;
			}
				
			case 6:
			{
                if (ParameterUtility.IsChapterReportComplete())
				{
					chara_spr[i].Hide(false);
				}else{
					chara_spr[i].Hide(true);
				}
				break;
			}
				
			case 7:
			{
				if(ParameterUtility.GetMasterBadgeFillNum() == 304)
				{
					chara_spr[i].Hide(false);
				}else{
					chara_spr[i].Hide(true);
				}
				break;
			}
			}
		}
		////////////////////////////////////////////////////////////////////////////////
		
		//文字テキスト
		for(int i = 0; i < 9; i++)
		{
			rank_text[i] = getInstantiate ();
			rank_text[i].CalcCamera = CalcCamera.GetCamera;
			rank_text[i].SetCharacterSize(textsize);
			// The rank-name text is centred; the other texts are right-aligned so the numbers end
			// at their x position.
			if(i == 0)
			{
				rank_text[i].SetAnchor(SpriteText.Anchor_Pos.Upper_Center);
				rank_text[i].SetAlignment(SpriteText.Alignment_Type.Center);
			}else{
				rank_text[i].SetAnchor(SpriteText.Anchor_Pos.Upper_Right);
				rank_text[i].SetAlignment(SpriteText.Alignment_Type.Right);
			}
			rank_text[i].transform.position = calcoffset(new Vector3(textposx[i],textposy[i],onframe_distance));
			rank_text[i].Hide (false);
		}

		//数値を入れて表示させる処理
		//・エスパーランク
		uint Espoint = PlayerParam.GetPlayerParam.Report.EsperPoint;
		ushort Noize = PlayerParam.GetPlayerParam.Report.NoizeNum;
		ushort MBadge = PlayerParam.GetPlayerParam.Report.MasterBudgeNum;
		ushort ItemNum = PlayerParam.GetPlayerParam.Report.ItemNum;
		// Example: 12.5 seconds become 750 frames. GetNum_timeAttack and GetApp_timeAttack both
		// expect frames.
		uint Time = (uint)(PlayerParam.GetPlayerParam.Report.TimeAttack * (float)(60));	//受け取った秒数をフレームへ変換

		//キャラランク配置----------------------------------------------------------------
		for(int i = 0; i < 6 ; i++)
		{
			rank_spr[i] = PackedSprite.Instantiate (atlas);
			rank_spr[i].CalcCamera = CalcCamera.GetCamera;
			rank_spr [i].transform.position = calcoffset (new Vector3 (rankposx [i], rankposy [i], onframe_distance));
			rank_spr[i].Hide (false);

			switch(i)
			{
				case 0:	//一番上
				{
					// The rank name and the icon grade come from the same point total through
					// different band tables.
					ushort rankName = Get_EspRankName(Espoint);ushort Rank = GetApp_EspRank(Espoint);
					{
						rank_text[0].Text = "[#1C1C1C]" + MENU_SYSTEM_.GetMessage( 135 + rankName );
						rank_spr[i].PlayAnim(isJP ? rankchar[Rank] : rankcharE[Rank]); 
					}
				}
				break;

				case 1:
				{                     //２つ目
					ushort Rank = GetApp_EspPoint(Espoint);
					//エスパーポイントの表記の文言が1pは仕様が特殊
					if( Espoint == 1 )
					{
						rank_text[1].Text = "[#1C1C1C]" + UITextControl.Sprintf ( MENU_SYSTEM_.GetMessage ( 121 ), Espoint );
                    }
                    else
                    {
						rank_text[1].Text = "[#1C1C1C]" + UITextControl.Sprintf ( MENU_SYSTEM_.GetMessage ( 120 ), Espoint );
                    }
                    rank_spr[i].PlayAnim( isJP ? rankchar[Rank] : rankcharE[Rank]);
                }
                break;

                case 2:
                {                     //３つ目
                    string perc = GetPer_NoizeReport (Noize);
                    // Grades from per-mille, e.g. 96 reports give 1000 and grade 0. The percentage
                    // text is built separately in float.
                    ushort Rank = GetApp_NoizeReport((uint)((Noize*1000)/96));
                    if( Noize == 1 )
                    {
                        rank_text[2].Text = "[#1C1C1C]" + UITextControl.Sprintf ( MENU_SYSTEM_.GetMessage ( 123 ), Noize );
                    }
                    else
                    {
                        rank_text[2].Text = "[#1C1C1C]" + UITextControl.Sprintf ( MENU_SYSTEM_.GetMessage ( 122 ), Noize );
                    }
                    rank_text[3].Text = "[#1C1C1C]" + perc + "%";
                    rank_spr[i].PlayAnim( isJP ? rankchar[Rank] : rankcharE[Rank]);
                }
                break;

				case 3:
				{                     //４つ目
					// Text and grade both come from truncated integer per-mille, so 150 badges
					// show 49.3% and get grade 3.
					string perc = GetPer_MasterBadge (MBadge);ushort Rank = GetApp_MasterBadge((uint)((MBadge*1000)/304));
					if( MBadge == 1 )
					{
						rank_text[4].Text = "[#1C1C1C]" + UITextControl.Sprintf ( MENU_SYSTEM_.GetMessage ( 123 ), MBadge );
					}
					else
					{
						rank_text[4].Text = "[#1C1C1C]" + UITextControl.Sprintf ( MENU_SYSTEM_.GetMessage ( 122 ), MBadge );
					}
					rank_text[5].Text = "[#1C1C1C]" + perc + "%";
					rank_spr[i].PlayAnim( isJP ? rankchar[Rank] : rankcharE[Rank]);
				}
                break;

                case 4:
                {                     //５つ目
                    string perc = GetPer_ItemData (ItemNum);ushort Rank = GetApp_ItemData((uint)((ItemNum*1000)/Item.ItemParam.GetItemMax()));
                    if( ItemNum == 1 )
                    {
                        rank_text[6].Text = "[#1C1C1C]" + UITextControl.Sprintf ( MENU_SYSTEM_.GetMessage ( 123 ), ItemNum );
                    }
                    else
                    {
                        rank_text[6].Text = "[#1C1C1C]" + UITextControl.Sprintf ( MENU_SYSTEM_.GetMessage ( 122 ), ItemNum );
                    }
                    rank_text[7].Text = "[#1C1C1C]" + perc + "%";
                    rank_spr[i].PlayAnim ( isJP ? rankchar[Rank] : rankcharE[Rank] );
                }
                break;

                case 5:
                {                     //６つ目
                    string perc = GetNum_timeAttack (Time);
                    short Rank = GetApp_timeAttack(Time);
                    //受け取った値が０以下の時スキップさせたい
                    if (Rank == -1)
                    {
                        rank_text[8].Text = "[#1C1C1C]" + MENU_SYSTEM_.GetMessage(27);
                        rank_spr[i].Hide(true);
                    }
                    else
                    {
                        rank_text[8].Text = "[#1C1C1C]" + perc;
                        rank_spr[i].PlayAnim(isJP ? rankchar[Rank] : rankcharE[Rank]);
                    }
                }
                break;
            }
        }
        ////////////////////////////////////////////////////////////////////////////////

        ///////////
        //メッセージウィンドウ
        meswin_spr = PackedSprite.Instantiate (atlas);
        meswin_spr.CalcCamera = CalcCamera.GetCamera;
        meswin_spr.transform.position = calcoffset(new Vector3(400, 290, floating_distance));
        meswin_spr.PlayAnim ((int)ANIM_.timewindow);
        meswin_spr.Hide (false);
        // The message window and its text start inactive; buttonfunc enables them only while the
        // play-time area is held.
        meswin_spr.gameObject.active = false;

        meswin_text = getInstantiate ();
        meswin_text.CalcCamera = CalcCamera.GetCamera;
        meswin_text.SetCharacterSize(textsize);
        meswin_text.SetAnchor(SpriteText.Anchor_Pos.Upper_Center);
        meswin_text.SetAlignment(SpriteText.Alignment_Type.Center);
        meswin_text.transform.position = calcoffset(new Vector3(562, 296, 13.9f));
        meswin_text.Hide (false);
        meswin_text.gameObject.active = false;
        
        ///////////
        //暗幕
        hide_spr = PackedSprite.Instantiate (PackedSprite.LoadFromResource ("Prefabs/UI/UI_Item/UI_Plate"));
        hide_spr.CalcCamera = CalcCamera.GetCamera;
        hide_spr.anchor = SpriteRoot.ANCHOR_METHOD.TEXTURE_OFFSET;
        // Scaled and placed at the origin to cover the screen at z 14.99, between the record layer
        // at 15 and the help parts around 13.9. It starts hidden.
        hide_spr.transform.localScale = new Vector3 (85.375f,96.0625f,1.0f);
        hide_spr.transform.position = new Vector3 (0.0f, 0.0f, 14.99f);
        hide_spr.PlayAnim (20);
        hide_spr.SetColor (new Color (0.5f, 0.5f, 0.5f, 1.0f));
        hide_spr.Hide (true);

        //ヘルプ表示
        for (int i = 0; i < (int)HELPOBJ_.MAX; i++)
        {
            // All eleven help parts are cloned from one prefab and start inactive. HelpWindowSet
            // later positions them and picks their frames.
            helpwin_spr[i] = PackedSprite.Instantiate(PackedSprite.LoadFromResource(
           		"Prefabs/UI/UI_Mingle/UI_MingleHelp"));
			helpwin_spr[i].CalcCamera = CalcCamera.GetCamera;
			helpwin_spr[i].gameObject.active = false;
        }
		
		for (int i = 0; i < (int)HELPTEXT_.MAX; i++) {
			helpwintext [i] = getInstantiate ();
			helpwintext [i].CalcCamera = CalcCamera.GetCamera;
			helpwintext [i].SetCharacterSize(textsize);
			helpwintext [i].gameObject.active = false;
		}
		
        // The fade-in calls FadeinDelegate on completion, which enables input.
        Global.CameraFade.StartFade(new Color( 1.0f, 1.0f, 1.0f, 0.0f ), 0.2f, FadeinDelegate );
        // Dropping the atlas reference before UnloadUnusedAssets lets that call release the loaded
        // template; the clones made from it are still in use.
        atlas = null;
        Resources.UnloadUnusedAssets();
    }
	#endregion

    /// <summary>
    /// Releases both message tables; FadeOutDelegate calls it right before leaving the scene.
    /// </summary>
    private void TextTerminate()
    {
		MENU_SYSTEM_.Destroy ();
		MENU_HELPMESS_.Destroy ();
    }

}
