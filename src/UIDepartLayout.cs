/*
 * Drives the department screen, where the player picks one of the open shops or goes back. Start
 * reads the player's department through DEWORK, then builds panels, icons, texts, cursor, back
 * button and background from that data. Update hands taps to cursormove and backbuttonfuncanddraw
 * only after the fade-in callback sets mMainFlg. A choice sets mExitFlg, which makes Update start
 * a fade-out; FadeOutDelegate then frees the text data and loads the scene named by exit_mode.
 */
using UnityEngine;

public class UIDepartLayout : MonoBehaviour
{
	public enum EXIT_
	{
		FIELD,
		SHOP,
		DEBUG
	};

	private enum ANIM_
	{
		Place=0,
	   	Plate,
	   	DepCursor,
	   	ExitOff,
	   	ExitOn 
	}

	private enum SHOPBG_
	{
		CE002,
		CE002A01,
		CE002A02,
		CE002A03,
		CE002A04,
		CE002A05,
		CE002A06,
		CE002A07,
		CE002A08,
		CE002A09,
		CE002A10,
		CE002A11,
		CE002A12,
		CE002A13,
		CE004,
		NO004,
		NO005,
		NO008,
		NO009,
		NO009A01,
		NO009A02,
		NO009A03,
		NO009A04,
		NO009A05,
		NO009A06,
		NO009A07,
		NO009A08,
		NO009A09,
		NO009A10,
		NO009A11,
		NO009A12,
		NO009A13,
		WE004,
		NO005E
	}
	
	private const float enofsy = 2f; // 英語の場合のY座標調整値。
	private const float jpofsy = 0f; // 日本語の場合のY座標調整値。 

	private bool mMainFlg = false;
	private bool mExitFlg = false;
	
	private const ushort SHOP_SET_NONE = 0xFFFF;

	public const ushort FLG_SEQ_END = 0x1000;

	private static bool mDebugMenuflag = false;

	// 描画優先順位
	private const float base_distance = 20.0f;
	private const float maskeditem_distance = 19.0f;
	private const float frame_distance = 18.0f;
	private const float item_distance = 17.0f;
	private const float mainframe_distance = 16.0f;
	private const float onframe_distance = 15.0f;
	private const float floating_distance = 14.0f;

	private float mBasewidth = 0f;
	private float mBaseheight = 0f;
	private float mBaseScaleW = 0f;
	private float mBaseScaleH = 0f;
	private float mItemBaseScaleW = 0f;
	private float mItemBaseScaleH = 0f;
	private float mBaseOffsetY = 0f;
	public static float mYtouchscale;
	private UITouchControl mUITouch = new UITouchControl();

	/// <summary>
	/// Only the first shopNum entries are created in Start; the remaining slots stay null.
	/// </summary>
	private PackedSprite[] panelspr = new PackedSprite[4];
	private PackedSprite[] paneliconspr = new PackedSprite[4];
	private PackedSprite backbtnspr;
	
	private PackedSprite cursorspr;
	private PackedSprite bg_spr;

	// 表示又はさなしの場所
	private int[ , ] panelofsx = new int[ , ]
		{ 
			{242, 0, 0, 0, },
			{232, 252, 0, 0, } ,
			{222, 242, 262, 0, },
			{212, 232, 252, 272, },
		};
	// 表示又はさなしの場所
	private int[ , ] panelofsy = new int[ , ]
		{ 
			{262, 0, 0, 0, },
			{162, 362, 0, 0, } ,
			{102, 262, 422, 0, },
			{ 82, 202, 322, 442, },
		};

	private int paneliconofsx = 36; 
	private int paneliconofsy = 8; 

	private SpriteText[] paneltext = new SpriteText[4];
	private SpriteText[] shopnametext = new SpriteText[4];
	private float textsize = 48f;
	public SpriteText textbase; 
	public SpriteText textbaseE;
	private SpriteText areanametext;
	
	private SpriteText tweettext;
	private GameObject iosText = null;

	/// <summary>
	/// Static so that DEWORK.ChangeBgNo can read it; Start sets it before DE_LoadGlobalData runs.
	/// </summary>
	private static bool isJP;	 //　日本語か
	private static float langtextofsy = 0f; // 英語の場合のY座標調整値。

	// BG画像用配列
	private string[] shopbglist = new string[]
		{ "ce002", 
			"ce002a01", 
			"ce002a02",
			"ce002a03",
			"ce002a04",
			"ce002a05",
			"ce002a06",
			"ce002a07",
			"ce002a08",
			"ce002a09",
			"ce002a10",
			"ce002a11",
			"ce002a12",
			"ce002a13",
			"ce004", 
			"no004", 
			"no005", 
			"no008", 
			"no009",
			"no009",
			"no009",
			"no009",
			"no009",
			"no009",
			"no009",
			"no009",
			"no009",
			"no009",
			"no009",
			"no009",
			"no009",
			"no009",
			"we004",
			"no005E"
		};

	private const string shopbgbase = "Prefabs/UI/UI_Shop/BG/DepBG";  //!< BG画像テクスチャベース名
	
	private DEWORK De_Work = new DEWORK();  //!< デバッグワークポインタ
	
	// ショップデータ
	public class ShopLst
	{
		public ushort id { get; set; }
		public ushort board { get; set; }
		public ushort flg { get; set; }
	}

	//! ワークバッファ
	public class DEWORK
	{
		public DEWORK()
		{
			shopLst = new ShopLst[5];
			for ( int ix=0; ix<5; ix++ )
			{
				shopLst[ix] = new ShopLst();
			}
			   
		}
		//! ﾌﾗｸﾞ
		public ushort flg{ get; set; }
		//! ﾓｰﾄﾞ
		public ushort mode{ get; set; }
		//! フロアからの戻り先フラグ
		public EXIT_ exit_mode{ get; set; }

		//! 選択位置
		public short curPos{ get; set; }
		//! 背景番号
		public ushort bgNum{ get; set; }
		//! BGM番号
		public ushort BGM{ get; set; }
		//! ショップID
		public ushort depID{ get; set; }	
		//! ショップ数
		public ushort shopNum{ get; set; }
		//! ショップリスト
		public ShopLst[] shopLst{ get; set; }
		
		//! SetGUIDraw用 ID
		public ushort id{ get; set; }
		//! SetGUIDraw用 グループID
		public ushort grpID{ get; set; }
		//! SetGUIDraw用 アイコン
		public ushort icon{ get; set; }
		//! SetGUIDraw用 アイコン個数
		public ushort iconCnt{ get; set; }

		//! ｼｮｯﾌﾟﾘｽﾄを作成(最大ｼｮｯﾌﾟ数を返す)
		/// @param idepID      ﾃﾞﾊﾟｰﾄID
		/// @return ushort ﾏｯﾋﾟﾝｸﾞ後の位置
		public ushort DE_GetShopLstMax( ushort idepID )
		{
        	ushort ret;
			ushort shopnum = 0;
			switch( ( PlayerParam.eShopType )idepID )
			{
			   	case PlayerParam.eShopType.CE002_D: {
					ret = 4;
					
					break;
				}
			  	case PlayerParam.eShopType.CE004_D: {
					ret = 3;
					
					break;
				}
			  	case PlayerParam.eShopType.NO004_D: {
					ret = 4;
					
					break;
				}
			  	case PlayerParam.eShopType.NO005_D: {
					ret = 4;

					break;
				}
			   	case PlayerParam.eShopType.NO008_D: {
					ret = 3;

					break;
				}
				case PlayerParam.eShopType.NO009_D: {
					ret = 3;

					break;
				}
				case PlayerParam.eShopType.WE004_D: {
					ret = 3;
					
					break;
				}
				default: {
					ret = 4;
					
					break;
				}
			}
			
			for( int ix = 1; ix <= ret; ix++ )
			{
	          	if( Global_IsShopOpen( ( ushort )( idepID + ix ) ) == true )
				{
					shopnum++;
				}
			}
			
			return shopnum;
		}		

		//! セルビア化プログラム情報をグラフィック番号に変換
		/// @param iprg ﾌﾟﾛｸﾞﾗﾑ番号
		/// @return int ﾏｯﾋﾟﾝｸﾞ後の位置
		public int S_changeBrand_prgrogram2grp( int iprg )
		{
			int[] bgTblp2g =  
			{
				11, 5, 12, 3, 6, 13, 9, 7, 2, 10, 8, 4, 1
			};  

	        int  igrp =bgTblp2g[ iprg ] - 1;  	
			return igrp;
		}
		
		// ２側壁番号のGrp番号への変換		
		private ushort ChangeBgNo( ushort ibgNo )
		{
			switch ( ibgNo )
			{
				case 3:		// バーガー
					return (ushort)SHOPBG_.CE002;
				case 155:	// ハーブ園
					return (ushort)SHOPBG_.CE004;
				case 18:	// 果樹園
					return (ushort)SHOPBG_.NO004;
				case 20:	// 牧場
  					if ( isJP == true )
	  				{
						return (ushort)SHOPBG_.NO005;
					}
					else
					{
						return (ushort)SHOPBG_.NO005E;
					}
				case 24:	// オリーブ畑
					return (ushort)SHOPBG_.NO008;
 
				case 26:	// 水田
					return (ushort)SHOPBG_.NO009;
 
				case 46:	// 養蜂
					return (ushort)SHOPBG_.WE004;
 
				default:	// バーガー
					return (ushort)SHOPBG_.CE002;
			}
		}	
		
		//! グローバルﾃﾞｰﾀ取得
		public void DE_LoadGlobalData()
		{
			ushort cnt = ( ushort )0;
         	PlayerParam gp_ =   PlayerParam.GetPlayerParam;
        
			depID = ( ushort )gp_.ShopID;
			curPos = ( short )gp_.ShopIDDP;
	
            // For background code 3, once the item count check or the chapter check passes, a
            // ranking-dependent variant is chosen: CE002 (0) + offset 10 + 1 gives index 11,
            // "ce002a11".
            if( ShopData.ShopDataArray[ depID, 1 ] == 3 )
            {
               	if( ( ParameterUtility.GetItemNum( ItemCategory.InfomationItemId.I712 ) >= 0 ) 
				 || ( gp_.ChapterID >= Chapter.CHAPTER2_ID )     
				)
				{
					bgNum = ( ushort )( ChangeBgNo( ShopData.ShopDataArray[ depID, 1 ] )  + S_changeBrand_prgrogram2grp( ( int )gp_.Trend.TrendInfoArray[1].Ranking[0] ) + 1 );
				}
				else
				{
					bgNum = ( ushort )ChangeBgNo( ShopData.ShopDataArray[ depID, 1 ] );
				}
			}
			else
			{
				bgNum = ( ushort )ChangeBgNo( ShopData.ShopDataArray[ depID, 1 ] );
			}
         	BGM = ( ushort )( (int)SoundManager.eBGMLabel.MscDepart + ShopData.ShopDataArray[ depID, 2 ] );
			
		 	shopNum = DE_GetShopLstMax( depID );
			
			// All five slots are cleared first, so slots beyond shopNum keep SHOP_SET_NONE.
			for( int ix=0; ix<5; ix++ )
			{
				shopLst[ix].id    = SHOP_SET_NONE;
				shopLst[ix].board = 0;
				shopLst[ix].flg   = 0;
			}
            // The loop ends as soon as cnt reaches shopNum; because shopNum counted the same open
            // flags from id depID+1 upward, the open shops are packed into slots 0 to shopNum-1 in
            // id order.
            for ( int ix = 0; cnt<shopNum; ix++ )
			{
	          	if( Global_IsShopOpen( ( ushort )( depID + ix + 1 ) ) == true )
				{
   			 		shopLst[cnt].id    = ( ushort )( depID + ix + 1 );
			   		shopLst[cnt].board = ShopData.ShopDataArray[ (int)shopLst[cnt].id, 3 ];
					shopLst[cnt].flg   = 0;
					cnt++;
				}
			}
		}
	} 

	//-------------------------------------
	//! 共通SetGlobalData
	public static bool Global_IsShopOpen( ushort ishopNum )
	{
		   	// The shop id is used directly as the bit index into the player's open-shop flags.
		   	PlayerParam gp_ = PlayerParam.GetPlayerParam;
		   	
		   	return gp_.ShopOpenFlag.Get( (int)ishopNum );
	}

	//! カーソル移動
	/// @param なし
	private void cursormove()
	{
		PlayerParam gp_ = PlayerParam.GetPlayerParam;
        int cntmax = De_Work.shopNum - 1;
		for( int ix = 0; ix < cntmax + 1; ix++ )
		{
			if( mUITouch.isClickRect( calctouchoffset( new Rect( panelofsx[cntmax,ix], panelofsy[cntmax,ix], 424, 108 ) ) ) &&
			    mUITouch.isActiveRect( calctouchoffset( new Rect( panelofsx[cntmax,ix], panelofsy[cntmax,ix], 424, 108 ) ) ) )
			{
				if( De_Work.curPos == ix )
				{
					SoundManager.PlaySE(SoundManager.eSELabel.Menu_Msystem_execute);
					
					gp_.ShopID = (PlayerParam.eShopType)De_Work.shopLst[ix].id;
					gp_.ShopIDDP = (PlayerParam.eShopType)ix;
					   	
					De_Work.exit_mode = EXIT_.SHOP;
					mExitFlg = true;
					mUITouch.ResetState();
				}
				else
				{
					SoundManager.PlaySE(SoundManager.eSELabel.Menu_Msystem_cursor);
					De_Work.curPos = (short)ix;

					mUITouch.ResetState();
				}
			}
		}
		// The cursor is placed again every frame, 10 units left of and 8 units above the selected
		// panel.
		cursorspr.transform.position = calcoffset( new Vector3( panelofsx[cntmax,(int)De_Work.curPos] - 10, panelofsy[cntmax,(int)De_Work.curPos] - 8, item_distance - 1.2f ) );

	}

	//! 戻るボタンとの当たり判定描画
	/// @param なし
	private void backbuttonfuncanddraw()
	{
		PlayerParam gp_ = PlayerParam.GetPlayerParam;
		if( mUITouch.isClickRect( calctouchoffset( new Rect( 838, 4, 116, 62 ) ) ) )
		{
			if( mUITouch.isActiveRect( calctouchoffset( new Rect( 838, 4, 116, 62 ) ) ) )
			{
				backbtnspr.PlayAnim( (int)ANIM_.ExitOn );   // BackButton push
			}
			else
			{
				if( mExitFlg == false )
				{
					mExitFlg = true;
					if( mDebugMenuflag )
					{
						De_Work.exit_mode = UIDepartLayout.EXIT_.DEBUG;
					}
					else
					{
				
						De_Work.exit_mode = UIDepartLayout.EXIT_.FIELD;
					}
					
					SoundManager.PlaySE(SoundManager.eSELabel.Menu_Msystem_return);
					
					
					// ひとつ前の場所に戻る
					gp_.ShopIDDP = PlayerParam.eShopType.CE002_D;
					
				}

				backbtnspr.PlayAnim( (int)ANIM_.ExitOff );  // Back
				mUITouch.ResetState();
			}
		} 
		else
		{
			backbtnspr.PlayAnim( (int)ANIM_.ExitOff );   // Back
		}
	}
	
	/// <summary>
	/// Maps 960x640 layout coordinates with y downward to world coordinates centered on the screen
	/// with y upward. On a narrow screen, x 242 gives 242*1.5-720 = -357, and y 262 gives
	/// 480-262*1.5 = 87.
	/// </summary>
	private Vector3 calcoffset( Vector3 inpos )
	{
		Vector3 outpos = new Vector3();
		outpos.x = inpos.x * mBaseScaleW - mBasewidth / 2;
		outpos.y = mBaseheight / 2 - mBaseOffsetY - inpos.y * mBaseScaleH;
		outpos.z = inpos.z;
		return outpos;
	}
	
	/// <summary>
	/// On the large-screen layout, the rect is scaled about the point (480,320), by 0.9375
	/// horizontally and 0.8333333 vertically. x 838 becomes 358*0.9375+480 = 815.625, and width 116
	/// becomes 108.75.
	/// </summary>
	private Rect calctouchoffset( Rect inRect )
	{
		Rect outRect = new Rect();
		if( mYtouchscale == 1.0f ) {
			outRect.x = inRect.x;
			outRect.y = inRect.y;
			outRect.width = inRect.width;
			outRect.height = inRect.height;
		}else {
			float  wscale = 0.9375f;
			float  hscale = 0.8333333f;
			outRect.x = (inRect.x - 480.0f) * wscale + 480.0f;
			outRect.y = (inRect.y - 320.0f) * hscale + 320.0f;
			outRect.width = inRect.width * wscale;
			outRect.height = inRect.height * hscale;
		}

		return outRect;
	}


	/// <summary>
	/// Enables input only after the fade-in ends and unregisters itself so it runs once.
	/// </summary>
	private void FadeinDelegate()
	{
		mMainFlg = true;
		mUITouch.ResetState();
		Global.CameraFade.RemoveFadeEndFunction( FadeinDelegate );
	}

	
	/// <summary>
	/// Runs when the fade-out ends; text data is destroyed before the scene changes, and any exit
	/// mode other than SHOP or FIELD loads the Debug scene.
	/// </summary>
	private void FadeOutDelegate()
	{
		TextTerminate();
		switch ( De_Work.exit_mode ) {
		case EXIT_.SHOP:
			Application.LoadLevel( "UI_Shop" );
			break;
			
		case EXIT_.FIELD:
			FieldManager.Enter();
			break;
			
		case EXIT_.DEBUG:
		default:
		   	Application.LoadLevel( "Debug" );
			break;
		}
		Global.CameraFade.RemoveFadeEndFunction( FadeOutDelegate );
	}
	
	void Update()
	{
		if ( mMainFlg )
		{
			mUITouch.Update();
			cursormove();
			
			// 戻るボタンとの当たり判定
    		backbuttonfuncanddraw();
		}
		
		// Both exit paths set mExitFlg in the same frame, so the fade starts here at once;
		// clearing both flags starts the fade only once and stops all input until the scene
		// changes.
		if ( mExitFlg )
		{
			Global.CameraFade.StartFade( new Color( 1, 1, 1, 1 ), 0.2f, FadeOutDelegate );
			mExitFlg = false;
			
			mMainFlg = false;
		}
	}
	
	private void Awake()
	{
		//Force GUI to not screen lock when KeyBoard visible.
		Global.GUIMoveH = false;
	}
	
	/// <summary>
	/// Picks the Japanese or the other text template from the current language.
	/// </summary>
	private SpriteText getInstantiate()
	{
		if ( Global.LanguageType == Global.eLanguageType.JA )
		{
		   	return Instantiate( textbase ) as SpriteText;
		}
		else
		{
			return Instantiate( textbaseE ) as SpriteText;
		}
	}

	/// <summary>
	/// Order matters: screen metrics come first because calcoffset reads them, isJP is set before
	/// DE_LoadGlobalData uses it in ChangeBgNo, and the shop data is loaded before any sprite is
	/// placed.
	/// </summary>
	void Start()
	{
		mUITouch.Start();

		Camera cam = CalcCamera.GetCamera;
		// ipad
		if( cam.pixelWidth >= 1024 ) {	 	
			mYtouchscale = 1.125f;

			mBasewidth = 1440 / mYtouchscale;
			mBaseheight = 960;
			mBaseScaleW = mBasewidth / 960;
			mBaseScaleH = mBaseheight / 640 / mYtouchscale;
			mItemBaseScaleW = 1.0f;
			mItemBaseScaleH = 1.0f;
			mBaseOffsetY = ( 960 - 960 / mYtouchscale ) / 2.0f ;
			textsize = 42.5f;
		}else {
			mYtouchscale = 1.0f;
			
			mBasewidth = 1440;
			mBaseheight = 960;
			mBaseScaleW = mBasewidth / 960;
			mBaseScaleH = mBaseheight / 640;
			mItemBaseScaleW = 1.0f;
			mItemBaseScaleH = 1.0f;
			mBaseOffsetY = 0;
		}

		isJP = ( Global.LanguageType == Global.eLanguageType.JA);
		langtextofsy = 0f;

		if ( !isJP ) {
			if( cam.pixelWidth >= 1024 ) {	 	
				textsize = 33.75f;
			}else {
				textsize = 38f;
			}
			
			langtextofsy = enofsy;
		}
		// In this mode, a ShopID outside the seven department types is replaced with CE002_D, so
		// the lookups that follow have valid data.
		if ( mDebugMenuflag )
		{
			PlayerParam gp_ = PlayerParam.GetPlayerParam;
			// デバックジャンプの場合対象の店舗データになくデフォルトになる。
			switch ( gp_.ShopID )
			{
				case PlayerParam.eShopType.CE002_D :
				break;
				
				case PlayerParam.eShopType.CE004_D :
				break;
				
				case PlayerParam.eShopType.NO004_D :
				break;
				
				case PlayerParam.eShopType.NO005_D :
				break;

				case PlayerParam.eShopType.NO008_D :
				break;
				
				case PlayerParam.eShopType.NO009_D :
				break;
 				
				case PlayerParam.eShopType.WE004_D :
				break;
				
				default :
				gp_.ShopID = PlayerParam.eShopType.CE002_D;
				break;
			}
		}
		De_Work.DE_LoadGlobalData();
		

		PackedSprite prefab = PackedSprite.LoadFromResource( "Prefabs/UI/UI_Shop/ShopList" );
		// Each panel uses row shopNum-1 of the layout tables; the icon, name and caption positions
		// are offsets from the panel's corner.
		for( int ix = 0; ix < De_Work.shopNum; ix++ )
		{
			panelspr[ix] = PackedSprite.Instantiate( prefab ) as PackedSprite;
			panelspr[ix].CalcCamera = CalcCamera.GetCamera;

			panelspr[ix].PlayAnim( (int)ANIM_.Plate );
			panelspr[ix].transform.position = calcoffset( new Vector3( panelofsx[De_Work.shopNum-1,ix], panelofsy[De_Work.shopNum-1,ix], mainframe_distance ) );
			panelspr[ix].transform.localScale = new Vector3( mItemBaseScaleW, mItemBaseScaleH, 1.0f );
			panelspr[ix].Hide( false );

			paneliconspr[ix] = PackedSprite.Instantiate( PackedSprite.LoadFromResource( "Prefabs/UI/ItemIcon" ) ) as PackedSprite;
			paneliconspr[ix].CalcCamera = CalcCamera.GetCamera;

			// The icon's animation index is taken from the shop's board value from ShopData, minus
			// 304.
			paneliconspr[ix].PlayAnim( De_Work.shopLst[ix].board - 304 );
			paneliconspr[ix].transform.position = calcoffset( new Vector3( panelofsx[De_Work.shopNum-1,ix] + paneliconofsx, panelofsy[De_Work.shopNum-1,ix] + paneliconofsy, mainframe_distance + 0.01f ) );
			paneliconspr[ix].transform.localScale = new Vector3( 1.5f * mItemBaseScaleW, 1.5f * mItemBaseScaleH, 1.0f );
			paneliconspr[ix].Hide( false );

			paneltext[ix] = getInstantiate();
			paneltext[ix].CalcCamera = CalcCamera.GetCamera;

			// The caption and the shop name are message lookups keyed by shop id, offset by 47 and
			// 0.
			paneltext[ix].Text = "[#1C1C1C]" + MENU_SHOP_.GetMessage( 47 + De_Work.shopLst[ix].id );
			paneltext[ix].SetCharacterSize( textsize );
			paneltext[ix].transform.position = calcoffset( new Vector3( panelofsx[De_Work.shopNum-1,ix] + 146, ( panelofsy[De_Work.shopNum-1,ix] + 22 - 8 ) + langtextofsy, onframe_distance ) );
			paneltext[ix].Hide( false );

			shopnametext[ix] = getInstantiate();
			shopnametext[ix].CalcCamera = CalcCamera.GetCamera;
			shopnametext[ix].SetCharacterSize( textsize );
			shopnametext[ix].Text = "[#1C1C1C]"+ MENU_SHOP_.GetMessage( 0 + De_Work.shopLst[ix].id );
			shopnametext[ix].transform.position = calcoffset( new Vector3( panelofsx[De_Work.shopNum-1,ix] + 146, ( panelofsy[De_Work.shopNum-1,ix] + 68 - 8 ) + langtextofsy, onframe_distance ) );
			shopnametext[ix].Hide( false );
		}

		backbtnspr = PackedSprite.Instantiate( prefab ) as PackedSprite;
		backbtnspr.CalcCamera = CalcCamera.GetCamera;

		backbtnspr.PlayAnim( (int)ANIM_.ExitOff ); // Back
		backbtnspr.transform.position = calcoffset( new Vector3( 838, 4, onframe_distance ) );
		backbtnspr.Hide( false );
		
		cursorspr = PackedSprite.Instantiate( prefab ) as PackedSprite;
		cursorspr.CalcCamera = CalcCamera.GetCamera;

		cursorspr.PlayAnim( (int)ANIM_.DepCursor );
		cursorspr.transform.position = calcoffset( new Vector3( panelofsx[De_Work.shopNum-1,(int)De_Work.curPos] - 10, panelofsy[De_Work.shopNum-1,(int)De_Work.curPos] - 8, item_distance - 1.2f ) );
		cursorspr.Hide( false );

		areanametext = getInstantiate();
		areanametext.CalcCamera = CalcCamera.GetCamera;

		areanametext.Text = "[#FFFFF3]"+ MENU_SHOP_.GetMessage( 0 + De_Work.depID );
		areanametext.SetCharacterSize( textsize );
		// The large-screen layout lifts the area name and sets the orthographic size of the camera
		// named "DebugCamera" to 512.
		if( mYtouchscale == 1.0f ) 
		{
			areanametext.transform.position = calcoffset( new Vector3( 22, 12 + langtextofsy, onframe_distance ) );
		}
		else 
		{
			areanametext.transform.position = calcoffset( new Vector3( 22, -4 + langtextofsy, onframe_distance ) );
			GameObject obj = GameObject.Find ("DebugCamera");
			Camera IDcam = obj.GetComponent<Camera>() as Camera;
			IDcam.orthographicSize = 512;
		}	
		areanametext.Hide( false );

		// bgNum is used directly as the index into shopbglist to build the resource path.
		bg_spr = PackedSprite.Instantiate( PackedSprite.LoadFromResource( shopbgbase + shopbglist[De_Work.bgNum] ) ) as PackedSprite;
		bg_spr.CalcCamera = CalcCamera.GetCamera;
		                                      
		bg_spr.transform.position = new Vector3( 0, 0, base_distance );
		if( mYtouchscale == 1.0f ) 
		{
			bg_spr.transform.localScale = new Vector3( 1.5f, 1.53f, 1.0f );
		}
		else 
		{
			bg_spr.transform.localScale = new Vector3( 1.6f, 1.6f, 1.0f );
		}

		bg_spr.PlayAnim( 0 );
		bg_spr.Hide( false );

		// ショップUIで決定した場所のBGMの再生。
		SoundManager.PlayBGM ((SoundManager.eBGMLabel)((int)SoundManager.eBGMLabel.MscDepart + De_Work.BGM % 3));
		// フェードイン
		Global.CameraFade.StartFade( new Color( 1, 1, 1, 0 ), 0.2f, FadeinDelegate );
		prefab = null;
		// Dropping the prefab reference first lets the unload free it.
		Resources.UnloadUnusedAssets();
	}
	

	private void TextTerminate()
	{
		E_TEXT_W.Destroy();
		MENU_SHOP_.Destroy();
	}
}
