/*
 * Builds the badge screen's full set of sprites and texts once, when the component starts. It
 * first derives layout scale, vertical offset, text size and text offsets from the camera's pixel
 * width and the game language, and every text and sprite made afterwards uses these values. Seven
 * prefab templates are loaded, and each on-screen element is instantiated from one of them, bound
 * to the shared calculation camera and positioned; most start hidden or inactive for later code to
 * reveal. It then resets sort settings and cursor state, initialises Mb_Work, fills the per-slot
 * level texts and bars and the deck plates from its data, and starts a fade. Finally it drops the
 * template references and unloads unused assets.
 */
using UnityEngine;

public partial class UIBadgeLayout : MonoBehaviour {

    /// <summary>
    /// Unity calls Start once on the enabled component, so every sprite array below is filled once
    /// per screen instance. The steps are order-dependent: the scale and size fields must be
    /// settled before any text is created, and Mb_Work.S_Init must run before stkLst and setLst are
    /// read.
    /// </summary>
    void Start () {
		// The touch helper is started explicitly here, and the flick threshold is set to 48 on
		// both axes immediately after it.
		mUITouch.Start();
		mUITouch.SetFlicLimitX(48f);
		mUITouch.SetFlicLimitY(48f);
		// Wide displays (1024 pixels or more) get a compressed layout. Worked through: mBasewidth
		// = 1440/1.125 = 1280, mBaseScaleW = 1280/960 ≈ 1.333, mBaseScaleH = 960/640/1.125 ≈
		// 1.333, and mBaseOffsetY = (960 − 853.33)/2 ≈ 53.33.
		if (CalcCamera.GetCamera.pixelWidth >= 1024f) {
			mYtouchscale = 1.125f;
			mBasewidth = 1440f/mYtouchscale;
			mBaseheight = 960f;
			mBaseScaleW = mBasewidth/960f;
			mBaseScaleH = mBaseheight/640f/mYtouchscale;
			mBaseOffsetY = (960f-(960f/mYtouchscale))/2;
			mCharaSize = 42.5f;
		}
		else {
			// This evaluates to exactly 1f, which the `mYtouchscale != 1f` test further down
			// depends on. In this branch the scales are 1440/960 = 1.5 and 960/640 = 1.5 with no Y
			// offset, and mCharaSize keeps its field value for Japanese.
			mYtouchscale = 100f/100f;
			mBasewidth = 1440f;
			mBaseheight = 960f;
			mBaseScaleW = mBasewidth/960f;
			mBaseScaleH = mBaseheight/640f;
			mBaseOffsetY = 0;
		}
		// isJP is computed once and then decides the prefab variants, animation numbers, text size
		// and text offsets throughout the rest of Start.
		isJP = Global.LanguageType == Global.eLanguageType.JA;
		if(isJP == false){
			if (CalcCamera.GetCamera.pixelWidth >= 1024f) {
				// For non-Japanese text, both branches overwrite the character size picked above,
				// so 42.5 only remains in effect for Japanese on wide displays.
				mCharaSize = 33.75f;
			}
			else {
				mCharaSize = 38f;
			}
			// The text area width is scaled in place by mBaseScaleW, which is about 1.333 on wide
			// displays and 1.5 otherwise. Only help1text and help2text use the result, as their
			// maxWidth.
			mTextAreaWidth *= mBaseScaleW;
			// This 6-unit shift is added to the Y position of the detail number, badge name,
			// registration comment and slot level texts.
			mTextYoffset = 6;
		}
		

		PackedSprite prs_badge;
		PackedSprite prs_bay_badge;
		PackedSprite prs_badge_plate;
		PackedSprite prs_uiitem_plate;
		PackedSprite prs_bdgbase;
		PackedSprite prs_parts;
		PackedSprite prs_mingle;

		// These are templates only and are never shown themselves. Each one is instantiated below
		// and released at the end of Start.
		prs_badge		= PackedSprite.LoadFromResource("Prefabs/UI/UI_Badge/UI_Badge");
		prs_bay_badge	= PackedSprite.LoadFromResource("Prefabs/Bay/Bay_Badge");
		prs_badge_plate	= PackedSprite.LoadFromResource("Prefabs/UI/UI_Badge/UI_Badge_Plate");
		prs_uiitem_plate= PackedSprite.LoadFromResource("Prefabs/UI/UI_Item/UI_Plate");
		prs_bdgbase		= PackedSprite.LoadFromResource("Prefabs/UI/UI_Badge/BadgeBaseB");
		prs_parts		= PackedSprite.LoadFromResource("Prefabs/UI/UI_Badge/BadgeParts");
		prs_mingle		= PackedSprite.LoadFromResource("Prefabs/UI/UI_Mingle/UI_MingleHelp");
		
		// This is only true in the wide-display branch. It requires a scene object named
		// DebugCamera that carries a Camera component, whose orthographic size is then set to 512.
		if (mYtouchscale != 1f) {
			GameObject o = GameObject.Find("DebugCamera");
			Camera c = o.GetComponent(typeof(Camera))as Camera;
			c.orthographicSize = 512f;
		}
		
		if(isJP == true){
			// These two animation numbers feed the two overlapping badge frames created further
			// down, and they differ by language.
			stockanimno		= 34;
			masteranimno	= 32;
		} else {
			stockanimno		= 35;
			masteranimno	= 33;
		}
		
		// The base frame prefab is chosen by language. It is placed at a raw position without
		// calcoffset and anchored by texture offset, the same way as blackscreen_spr.
		bdg_base_f_spr		= PackedSprite.Instantiate( PackedSprite.LoadFromResource(isJP?"Prefabs/UI/UI_Badge/BadgeBaseF":"Prefabs/UI/UI_Badge/BadgeBaseFE") );
		bdg_base_f_spr.CalcCamera						= CalcCamera.GetCamera;
		bdg_base_f_spr.anchor							= SpriteRoot.ANCHOR_METHOD.TEXTURE_OFFSET;
		bdg_base_f_spr.transform.position				= new Vector3(    0.0f,   0.0f, mainframe_distance);
		bdg_base_f_spr.PlayAnim(0);

		com_back_spr		= PackedSprite.Instantiate( prs_badge );
		com_back_spr.CalcCamera							= CalcCamera.GetCamera;
		com_back_spr.transform.position					= calcoffset (new Vector3(  838.0f,   4.0f, 14.010f));
		// The initial frame of the back button comes from lpofsx.
		com_back_spr.PlayAnim(lpofsx);

		// Five parallel arrays share index i, one entry per list icon, and all of them start
		// hidden. No positions are set for them here.
		for (int i = 0; i < cItemIconListNum; i++) {
			badgelist_spr[i]	= PackedSprite.Instantiate( prs_bay_badge );
			badgelist_spr[i].CalcCamera						= CalcCamera.GetCamera;
			badgelist_spr[i].Anchor							= SpriteRoot.ANCHOR_METHOD.UPPER_LEFT;
			badgelist_spr[i].pixelPerfect					= true;
			badgelist_spr[i].transform.localScale			= new Vector3(1.75f,1.75f,1f);
			badgelist_spr[i].Hide(true);
			levellist_spr[i]	= PackedSprite.Instantiate( prs_parts );
			levellist_spr[i].CalcCamera						= CalcCamera.GetCamera;
			// The level plate animation depends on language: FLG_BAR_DRAG2 for Japanese, 25
			// otherwise.
			levellist_spr[i].PlayAnim(isJP?FLG_BAR_DRAG2:25);
			levellist_spr[i].Hide(true);
			expplate_spr[i]	= PackedSprite.Instantiate( prs_parts );
			expplate_spr[i].CalcCamera						= CalcCamera.GetCamera;
			expplate_spr[i].Hide(true);
			expbar_spr[i]	= PackedSprite.Instantiate( prs_parts );
			expbar_spr[i].CalcCamera						= CalcCamera.GetCamera;
			expbar_spr[i].PlayAnim(8);
			expbar_spr[i].Hide(true);
			// Every text element in this method comes from getInstantiate. The returned object is
			// then bound to the camera and sized with mCharaSize.
			leveltext[i]				= getInstantiate();
			leveltext[i].CalcCamera							= CalcCamera.GetCamera;
			leveltext[i].SetCharacterSize(mCharaSize);
			leveltext[i].SetAnchor( SpriteText.Anchor_Pos.Upper_Right );
			leveltext[i].SetAlignment( SpriteText.Alignment_Type.Right );
			leveltext[i].Hide(true);
		}
		
		// There are six selection slots, spaced 116 units apart starting at x = 162, so slot 5
		// sits at 742. The star is offset a further 32 units.
		for (int i = 0; i < 6; i++) {
			badgesel_spr[i]	= PackedSprite.Instantiate( prs_bay_badge );
			badgesel_spr[i].CalcCamera						= CalcCamera.GetCamera;
			badgesel_spr[i].Anchor							= SpriteRoot.ANCHOR_METHOD.UPPER_LEFT;
			badgesel_spr[i].pixelPerfect					= true;
			badgesel_spr[i].transform.localScale			= new Vector3(1.75f,1.75f,1f);
			badgesel_spr[i].Hide(true);
			levelsel_spr[i]	= PackedSprite.Instantiate( prs_parts );
			levelsel_spr[i].CalcCamera						= CalcCamera.GetCamera;
			// The level plates share a Y position; slight differences in Z keep each element of a
			// slot at its own depth.
			levelsel_spr[i].transform.position				= calcoffset (new Vector3( 162.0f + 116.0f * i,   162.0f, 14.98990f));
			levelsel_spr[i].PlayAnim(isJP?FLG_BAR_DRAG2:25);
			levelsel_spr[i].Hide(true);
			selstar_spr[i]	= PackedSprite.Instantiate( prs_badge );
			selstar_spr[i].CalcCamera						= CalcCamera.GetCamera;
			selstar_spr[i].transform.position				= calcoffset (new Vector3( 162.0f + 116.0f * i + 32.0f,   162.0f, 14.98980f));
			selstar_spr[i].PlayAnim(54);
			selstar_spr[i].Hide(true);
			levelseltext[i]				= getInstantiate();
			levelseltext[i].CalcCamera						= CalcCamera.GetCamera;
			levelseltext[i].SetAnchor( SpriteText.Anchor_Pos.Upper_Right );
			levelseltext[i].SetAlignment( SpriteText.Alignment_Type.Right );
			levelseltext[i].SetCharacterSize(mCharaSize);
			levelseltext[i].Hide(true);
			expbarsel_spr[i]	= PackedSprite.Instantiate( prs_parts );
			expbarsel_spr[i].CalcCamera						= CalcCamera.GetCamera;
			expbarsel_spr[i].PlayAnim(8);
			// The experience bar's X position is based on ybaundary rather than 162 and is shifted
			// by +6 (−4 + 10). Its width is rescaled per slot later in Start.
			expbarsel_spr[i].transform.position				= calcoffset (new Vector3( ybaundary + 116.0f * i - 4 + 10,  188.0f, 14.98980f));
			expbarsel_spr[i].Hide(true);
		}
		
		badgedetail_spr		= PackedSprite.Instantiate( prs_bay_badge );
		badgedetail_spr.CalcCamera						= CalcCamera.GetCamera;
		badgedetail_spr.Anchor							= SpriteRoot.ANCHOR_METHOD.UPPER_LEFT;
		badgedetail_spr.pixelPerfect					= true;
		badgedetail_spr.transform.localScale			= new Vector3(1.75f,1.75f,1f);
		// The detail badge is positioned once here, while the floating badge below is left
		// unpositioned.
		badgedetail_spr.transform.position				= calcoffset (new Vector3( frame_distance,  228.0f, onframe_distance));
		badgedetail_spr.Hide(true);
		badgefloat_spr		= PackedSprite.Instantiate( prs_bay_badge );
		badgefloat_spr.CalcCamera						= CalcCamera.GetCamera;
		badgefloat_spr.Anchor							= SpriteRoot.ANCHOR_METHOD.UPPER_LEFT;
		badgefloat_spr.pixelPerfect						= true;
		badgefloat_spr.transform.localScale				= new Vector3(1.75f,1.75f,1f);
		badgefloat_spr.Hide(true);
		badgebase_spr		= PackedSprite.Instantiate( prs_bdgbase );
		badgebase_spr.CalcCamera						= CalcCamera.GetCamera;
		badgebase_spr.transform.position				= calcoffset (new Vector3( 512.0f, 224.0f, frame_distance));
		badgebase_spr.PlayAnim(2);
		badgebase_spr.Hide(false);
		// The two badge frames sit at the same position with different animations.
		badgeframe_spr[0]	= PackedSprite.Instantiate( prs_badge );
		badgeframe_spr[0].CalcCamera					= CalcCamera.GetCamera;
		badgeframe_spr[0].transform.position			= calcoffset (new Vector3( 512.0f, 212.0f, 14.00100f));
		badgeframe_spr[0].PlayAnim(stockanimno);
		badgeframe_spr[0].Hide(false);
		badgeframe_spr[1]	= PackedSprite.Instantiate( prs_badge );
		badgeframe_spr[1].CalcCamera					= CalcCamera.GetCamera;
		badgeframe_spr[1].transform.position			= calcoffset (new Vector3( 512.0f, 212.0f, 14.00100f));
		badgeframe_spr[1].PlayAnim(masteranimno);
		badgeframe_spr[1].Hide(false);
		// Only frame 0 starts active, so exactly one of the two overlapping frames is visible at
		// first.
		badgeframe_spr[1].gameObject.SetActive(false);
		
		// Two copies of each deck plate are made, with Z stepped by 0.005 per index. Their
		// animations are replaced below once the current deck is known.
		for(int i = 0; i < 2; i++)
		{
			deck_plate_b_spr[i]= PackedSprite.Instantiate( prs_uiitem_plate );
			deck_plate_b_spr[i].CalcCamera					= CalcCamera.GetCamera;
			deck_plate_b_spr[i].transform.position			= calcoffset (new Vector3(   0.0f,  70.0f, 15.990f + 0.005f * i));
			deck_plate_b_spr[i].SetColor(new Color( 0.5f, 0.5f, 0.5f, 1.0f));
			deck_plate_b_spr[i].PlayAnim(8);
			deck_plate_b_spr[i].Hide(false);
			deck_plate_f_spr[i]= PackedSprite.Instantiate( prs_uiitem_plate );
			deck_plate_f_spr[i].CalcCamera					= CalcCamera.GetCamera;
			deck_plate_f_spr[i].transform.position			= calcoffset (new Vector3(   0.0f,  70.0f, 14.990f + 0.005f * i));
			deck_plate_f_spr[i].SetColor(new Color( 0.5f, 0.5f, 0.5f, 1.0f));
			deck_plate_f_spr[i].PlayAnim(9);
			deck_plate_f_spr[i].Hide(false);
		}
		detailplate_spr		= PackedSprite.Instantiate( prs_bdgbase );
		detailplate_spr.CalcCamera						= CalcCamera.GetCamera;
		detailplate_spr.transform.position				= calcoffset (new Vector3(   0.0f, 330.0f, frame_distance));
		detailplate_spr.PlayAnim(0);
		detailplate_spr.Hide(false);
		deck_num_spr	= PackedSprite.Instantiate( prs_badge );
		deck_num_spr.CalcCamera							= CalcCamera.GetCamera;
		deck_num_spr.transform.position					= calcoffset (new Vector3(   8.0f,  94.0f, 14.980f));
		// This is a placeholder frame that is overwritten after Mb_Work.S_Init, with an offset
		// based on the deck.
		deck_num_spr.PlayAnim(isJP?1:87);
		deck_num_spr.Hide(false);

		deck_sel_spr		= PackedSprite.Instantiate( prs_badge_plate );
		deck_sel_spr.CalcCamera							= CalcCamera.GetCamera;
		deck_sel_spr.Hide(true);
		deck_sel_num_spr	= PackedSprite.Instantiate( prs_badge );
		deck_sel_num_spr.CalcCamera						= CalcCamera.GetCamera;
		deck_sel_num_spr.Hide(true);
		// Each of the six arrow positions gets one icon and two cursors. The cursors are stored at
		// i and i + 6 in a twelve-entry array and use animations 80 and 81 respectively.
		for(int i = 0; i < 6; i++) {
			arrowicon_spr[i]	= PackedSprite.Instantiate( prs_badge );
			arrowicon_spr[i].CalcCamera					= CalcCamera.GetCamera;
			arrowicon_spr[i].PlayAnim(82);
			arrowicon_spr[i].transform.position			= calcoffset (new Vector3( (float)arrowposx[i], (float)arrowposy, 15.98500f));
			arrowicon_spr[i].Hide(true);
			arrowCursorspr[i]	= PackedSprite.Instantiate( prs_badge );
			arrowCursorspr[i].CalcCamera				= CalcCamera.GetCamera;
			arrowCursorspr[i].PlayAnim(80);
			arrowCursorspr[i].transform.position		= calcoffset (new Vector3( (float)arrowposx[i], (float)arrowposy, 14.98999f));
			// The cursors are unhidden but deactivated, so calling SetActive(true) alone is enough
			// to show them.
			arrowCursorspr[i].Hide(false);
			arrowCursorspr[i].gameObject.SetActive(false);
			arrowCursorspr[i + 6]	= PackedSprite.Instantiate( prs_badge );
			arrowCursorspr[i + 6].CalcCamera			= CalcCamera.GetCamera;
			arrowCursorspr[i + 6].PlayAnim(81);
			arrowCursorspr[i + 6].transform.position	= calcoffset (new Vector3( (float)arrowposx[i], (float)arrowposy, 14.98998f));
			arrowCursorspr[i + 6].Hide(false);
			arrowCursorspr[i + 6].gameObject.SetActive(false);
			expnum_spr[i]	= PackedSprite.Instantiate( prs_parts );
			expnum_spr[i].CalcCamera					= CalcCamera.GetCamera;
			expnum_spr[i].Hide(true);
			subplate_spr[i]	= PackedSprite.Instantiate( prs_parts );
			subplate_spr[i].CalcCamera					= CalcCamera.GetCamera;
			subplate_spr[i].Hide(true);
			cover_cover_spr[i]	= PackedSprite.Instantiate( prs_uiitem_plate );
			cover_cover_spr[i].CalcCamera				= CalcCamera.GetCamera;
			cover_cover_spr[i].Hide(true);
		}

		selbtn_spr		= PackedSprite.Instantiate( prs_badge );
		selbtn_spr.CalcCamera							= CalcCamera.GetCamera;
		selbtn_spr.transform.position					= calcoffset (new Vector3(  824.0f,   72.0f, onframe_distance));
		selbtn_spr.PlayAnim(22);
		selbtn_spr.Hide(false);
		dustbox_spr		= PackedSprite.Instantiate( prs_badge );
		dustbox_spr.CalcCamera							= CalcCamera.GetCamera;
		dustbox_spr.transform.position					= calcoffset (new Vector3(  800.0f,   56.0f, 15.001f));
		dustbox_spr.PlayAnim(83);
		dustbox_spr.Hide(false);
		// The full-screen cover uses a raw position and a large scale instead of calcoffset,
		// tinted to mid grey, and starts hidden.
		blackscreen_spr		= PackedSprite.Instantiate( prs_uiitem_plate );
		blackscreen_spr.CalcCamera						= CalcCamera.GetCamera;
		blackscreen_spr.SetAnchor( SpriteRoot.ANCHOR_METHOD.TEXTURE_OFFSET );
		blackscreen_spr.transform.position				= new Vector3(   0.0f,    0.0f, 13.99f);
		blackscreen_spr.transform.localScale			= new Vector3(42.6875f, 48.03125f, 1f);
		blackscreen_spr.SetColor(new Color( 0.5f, 0.5f, 0.5f, 1.0f));
		blackscreen_spr.PlayAnim(20);
		blackscreen_spr.Hide(true);

		brand_spr		= PackedSprite.Instantiate( prs_badge );
		brand_spr.CalcCamera							= CalcCamera.GetCamera;
		brand_spr.transform.position					= calcoffset (new Vector3(  300.0f,  218.0f, onframe_distance));
		// No animation is set for the brand sprite here, so its frame is chosen later when it is
		// shown.
		brand_spr.Hide(true);

		detailnumtxt	= getInstantiate();
		detailnumtxt.CalcCamera							= CalcCamera.GetCamera;
		detailnumtxt.SetCharacterSize(mCharaSize);
		// The Y position includes mTextYoffset, so non-Japanese text sits 6 units lower.
		detailnumtxt.transform.position					= calcoffset (new Vector3(  164.0f,  220.0f + mTextYoffset, onframe_distance));
		detailnumtxt.Hide(true);

		// Row 0 of detailwinanim holds the Japanese animation numbers and row 1 holds the others,
		// indexed by window 0 to 3.
		for(int i = 0; i < 4; i++) {
			detailwin_spr[i]	= PackedSprite.Instantiate( prs_badge );
			detailwin_spr[i].CalcCamera					= CalcCamera.GetCamera;
			if( isJP == true ){
				detailwin_spr[i].PlayAnim((int)detailwinanim[0, i]);
			} else {
				detailwin_spr[i].PlayAnim((int)detailwinanim[1, i]);
			}
			detailwin_spr[i].Hide(true);
		}

		detail_ind_spr	= PackedSprite.Instantiate( prs_badge );
		detail_ind_spr.CalcCamera						= CalcCamera.GetCamera;
		// The indicator and right-arrow frames come from the fields bsize and hsize, while the
		// left arrow uses a fixed 28.
		detail_ind_spr.PlayAnim(bsize);
		detail_ind_spr.transform.position				= calcoffset (new Vector3(  176.0f,  600.0f, onframe_distance));
		detail_ind_spr.Hide(false);
		detail_arleft_spr= PackedSprite.Instantiate( prs_badge );
		detail_arleft_spr.CalcCamera					= CalcCamera.GetCamera;
		detail_arleft_spr.PlayAnim(28);
		detail_arleft_spr.transform.position			= calcoffset (new Vector3(    0.0f,  592.0f, onframe_distance));
		detail_arleft_spr.Hide(false);
		detail_arright_spr= PackedSprite.Instantiate( prs_badge );
		detail_arright_spr.CalcCamera					= CalcCamera.GetCamera;
		detail_arright_spr.PlayAnim(hsize);
		detail_arright_spr.transform.position			= calcoffset (new Vector3(  420.0f,  592.0f, onframe_distance));
		detail_arright_spr.Hide(false);

		lefttouch_spr	= PackedSprite.Instantiate( prs_badge );
		lefttouch_spr.CalcCamera						= CalcCamera.GetCamera;
		lefttouch_spr.PlayAnim(50);
		lefttouch_spr.transform.position				= calcoffset (new Vector3(   64.0f,  478.0f, 14.80000f));
		lefttouch_spr.Hide(true);
		righttouch_spr	= PackedSprite.Instantiate( prs_badge );
		righttouch_spr.CalcCamera						= CalcCamera.GetCamera;
		righttouch_spr.PlayAnim(51);
		righttouch_spr.transform.position				= calcoffset (new Vector3(  402.0f,  478.0f, 14.80000f));
		righttouch_spr.Hide(true);
		// This local table gives each of the four cursors its own animation, from 75 to 78 in
		// index order.
		int[] _ANIM = new int[]{75,76,77,78};
		for (int i = 0; i < 4; i++) {
			CursorSpr[i]	= PackedSprite.Instantiate( prs_badge );
			CursorSpr[i].CalcCamera						= CalcCamera.GetCamera;
			CursorSpr[i].PlayAnim(_ANIM[i]);
			CursorSpr[i].Hide(true);
		}
		lvtext			= getInstantiate();
		lvtext.CalcCamera								= CalcCamera.GetCamera;
		lvtext.SetCharacterSize(mCharaSize);
		lvtext.Hide(true);
		detailstar_spr	= PackedSprite.Instantiate( prs_badge );
		detailstar_spr.CalcCamera						= CalcCamera.GetCamera;
		detailstar_spr.transform.position				= calcoffset (new Vector3(  220.0f,  226.0f, onframe_distance));
		detailstar_spr.PlayAnim(54);
		detailstar_spr.Hide(true);

		badgenametext	= getInstantiate();
		badgenametext.CalcCamera						= CalcCamera.GetCamera;
		badgenametext.SetCharacterSize(mCharaSize);
		badgenametext.transform.position				= calcoffset (new Vector3(  212.0f,   290.0f + mTextYoffset, onframe_distance));
		badgenametext.Hide(true);
		brandnametext	= getInstantiate();
		brandnametext.CalcCamera						= CalcCamera.GetCamera;
		brandnametext.SetCharacterSize(mCharaSize);
		brandnametext.SetAnchor( SpriteText.Anchor_Pos.Upper_Center );
		brandnametext.SetAlignment( SpriteText.Alignment_Type.Center );
		brandnametext.Hide(true);
		psynametext		= getInstantiate();
		psynametext.CalcCamera							= CalcCamera.GetCamera;
		psynametext.SetCharacterSize(mCharaSize);
		psynametext.SetAnchor( SpriteText.Anchor_Pos.Upper_Center );
		psynametext.SetAlignment( SpriteText.Alignment_Type.Center );
		psynametext.Hide(true);
		nextleveltext	= getInstantiate();
		nextleveltext.CalcCamera						= CalcCamera.GetCamera;
		nextleveltext.SetCharacterSize(mCharaSize);
		nextleveltext.SetAnchor( SpriteText.Anchor_Pos.Upper_Center );
		nextleveltext.SetAlignment( SpriteText.Alignment_Type.Center );
		nextleveltext.Hide(true);
		// The three detail bars all start on animation 0, and a later step sets the frame each one
		// needs.
		for(int i = 0; i < 3; i++) {
			detailbar_spr[i] = PackedSprite.Instantiate( prs_badge );
			detailbar_spr[i].CalcCamera					= CalcCamera.GetCamera;
			detailbar_spr[i].PlayAnim(0);
			detailbar_spr[i].Hide(true);
		}
		spectext		= getInstantiate();
		spectext.CalcCamera								= CalcCamera.GetCamera;
		spectext.SetCharacterSize(mCharaSize);
		spectext.SetAnchor( SpriteText.Anchor_Pos.Upper_Center );
		spectext.SetAlignment( SpriteText.Alignment_Type.Center );
		spectext.Hide(true);
		classtext		= getInstantiate();
		classtext.CalcCamera							= CalcCamera.GetCamera;
		classtext.SetCharacterSize(mCharaSize);
		classtext.SetAnchor( SpriteText.Anchor_Pos.Upper_Center );
		classtext.SetAlignment( SpriteText.Alignment_Type.Center );
		classtext.Hide(true);
		limittext		= getInstantiate();
		limittext.CalcCamera							= CalcCamera.GetCamera;
		limittext.SetCharacterSize(mCharaSize);
		limittext.SetAnchor( SpriteText.Anchor_Pos.Upper_Center );
		limittext.SetAlignment( SpriteText.Alignment_Type.Center );
		limittext.Hide(true);
		pricetext		= getInstantiate();
		pricetext.CalcCamera							= CalcCamera.GetCamera;
		pricetext.SetCharacterSize(mCharaSize);
		pricetext.SetAnchor( SpriteText.Anchor_Pos.Upper_Center );
		pricetext.SetAlignment( SpriteText.Alignment_Type.Center );
		pricetext.Hide(true);
		boottext		= getInstantiate();
		boottext.CalcCamera								= CalcCamera.GetCamera;
		boottext.SetCharacterSize(mCharaSize);
		boottext.SetAnchor( SpriteText.Anchor_Pos.Upper_Center );
		boottext.SetAlignment( SpriteText.Alignment_Type.Center );
		boottext.Hide(true);
		reboottext		= getInstantiate();
		reboottext.CalcCamera							= CalcCamera.GetCamera;
		reboottext.SetCharacterSize(mCharaSize);
		reboottext.SetAnchor( SpriteText.Anchor_Pos.Upper_Center );
		reboottext.SetAlignment( SpriteText.Alignment_Type.Center );
		reboottext.Hide(true);
		trgtypetext		= getInstantiate();
		trgtypetext.CalcCamera							= CalcCamera.GetCamera;
		trgtypetext.SetCharacterSize(mCharaSize);
		trgtypetext.SetAnchor( SpriteText.Anchor_Pos.Upper_Center );
		trgtypetext.SetAlignment( SpriteText.Alignment_Type.Center );
		trgtypetext.Hide(true);
		
		help1text		= getInstantiate();
		help1text.CalcCamera							= CalcCamera.GetCamera;
		help1text.SetCharacterSize(mCharaSize);
		// A wrap width is applied only for non-Japanese text, using the width scaled at the top of
		// Start. Japanese help text keeps the default width.
		if(Global.LanguageType != Global.eLanguageType.JA) {
			help1text.maxWidth = mTextAreaWidth;
		}
		help1text.Hide(true);
		help2text		= getInstantiate();
		help2text.CalcCamera							= CalcCamera.GetCamera;
		help2text.SetCharacterSize(mCharaSize);
		if(Global.LanguageType != Global.eLanguageType.JA) {
			help2text.maxWidth = mTextAreaWidth;
		}
		help2text.Hide(true);
		mbsbasetext	= getInstantiate();
		mbsbasetext.CalcCamera							= CalcCamera.GetCamera;
		mbsbasetext.SetCharacterSize(mCharaSize);
		// The "[#RRGGBB]" prefix is a colour tag in the text markup; black is used here, and the
		// rest of the text is message 0 from MENU_BDGHELPM_.
		mbsbasetext.Text				= "[#000000]" + MENU_BDGHELPM_.GetMessage(0);
		mbsbasetext.Hide(true);
		// Seven right-anchored text lines are made here. They are only created and hidden; their
		// content is set elsewhere.
		for(int i = 0; i < 7; i++) {
			mbstext[i]		= getInstantiate();
			mbstext[i].CalcCamera						= CalcCamera.GetCamera;
			mbstext[i].SetCharacterSize(mCharaSize);
			mbstext[i].SetAnchor( SpriteText.Anchor_Pos.Upper_Right );
			mbstext[i].SetAlignment( SpriteText.Alignment_Type.Right );
			mbstext[i].Hide(true);
		}

		errwin_spr		= PackedSprite.Instantiate( prs_bdgbase );
		errwin_spr.CalcCamera							= CalcCamera.GetCamera;
		errwin_spr.transform.position					= calcoffset (new Vector3(  158.0f,  166.0f, 13.98000f));
		errwin_spr.PlayAnim(3);
		errwin_spr.Hide(true);

		sortwin_spr		= PackedSprite.Instantiate( prs_badge_plate );
		sortwin_spr.CalcCamera							= CalcCamera.GetCamera;
		sortwin_spr.transform.position					= calcoffset (new Vector3(  222.0f,   68.0f, 13.98000f));
		sortwin_spr.PlayAnim(0);
		sortwin_spr.Hide(true);

		regi_yes_spr	= PackedSprite.Instantiate( prs_badge_plate );
		regi_yes_spr.CalcCamera							= CalcCamera.GetCamera;
		// The yes and no button frames depend on language; the English "no" frame uses
		// FLG_BAR_DRAG2.
		regi_yes_spr.PlayAnim(isJP?12:18);
		regi_yes_spr.transform.position					= calcoffset (new Vector3(  510.0f,  460.0f, 13.80000f));
		regi_yes_spr.Hide(true);
		regi_no_spr		= PackedSprite.Instantiate( prs_badge_plate );
		regi_no_spr.CalcCamera							= CalcCamera.GetCamera;
		regi_no_spr.PlayAnim(isJP?10:FLG_BAR_DRAG2);
		regi_no_spr.transform.position					= calcoffset (new Vector3(  190.0f,  460.0f, 13.80000f));
		regi_no_spr.Hide(true);
		regi_plus_spr	= PackedSprite.Instantiate( prs_badge );
		regi_plus_spr.CalcCamera						= CalcCamera.GetCamera;
		regi_plus_spr.PlayAnim(59);
		regi_plus_spr.transform.position				= calcoffset (new Vector3(  606.0f,  298.0f, 13.80000f));
		regi_plus_spr.Hide(true);
		regi_minus_spr	= PackedSprite.Instantiate( prs_badge );
		regi_minus_spr.CalcCamera						= CalcCamera.GetCamera;
		regi_minus_spr.PlayAnim(57);
		regi_minus_spr.transform.position				= calcoffset (new Vector3(  262.0f,  298.0f, 13.80000f));
		regi_minus_spr.Hide(true);
		reginametext	= getInstantiate();
		reginametext.CalcCamera							= CalcCamera.GetCamera;
		reginametext.SetCharacterSize(mCharaSize);
		reginametext.SetAnchor( SpriteText.Anchor_Pos.Upper_Center );
		reginametext.SetAlignment( SpriteText.Alignment_Type.Center );
		reginametext.Hide(true);
		regicommenttext	= getInstantiate();
		regicommenttext.CalcCamera						= CalcCamera.GetCamera;
		regicommenttext.SetCharacterSize(mCharaSize);
		regicommenttext.SetAnchor( SpriteText.Anchor_Pos.Upper_Center );
		regicommenttext.SetAlignment( SpriteText.Alignment_Type.Center );
		// This is the only registration text whose content is fixed at setup: message 249 from
		// MENU_SYSTEM_, in a dark grey colour tag.
		regicommenttext.Text			= "[#1C1C1C]" + MENU_SYSTEM_.GetMessage(249);
		regicommenttext.transform.position				= calcoffset (new Vector3(  480.0f,  102.0f + mTextYoffset, 13.80000f));
		regicommenttext.Hide(true);
		regimoneytext	= getInstantiate();
		regimoneytext.CalcCamera						= CalcCamera.GetCamera;
		regimoneytext.SetCharacterSize(mCharaSize);
		regimoneytext.SetAnchor( SpriteText.Anchor_Pos.Upper_Right );
		regimoneytext.SetAlignment( SpriteText.Alignment_Type.Right );
		regimoneytext.Hide(true);
		reginumtext	= getInstantiate();
		reginumtext.CalcCamera							= CalcCamera.GetCamera;
		reginumtext.SetCharacterSize(mCharaSize);
		reginumtext.SetAnchor( SpriteText.Anchor_Pos.Upper_Right );
		reginumtext.SetAlignment( SpriteText.Alignment_Type.Right );
		reginumtext.Hide(true);

		config_spr		= PackedSprite.Instantiate( prs_badge );
		config_spr.CalcCamera							= CalcCamera.GetCamera;
		config_spr.PlayAnim(46);
		config_spr.transform.position					= calcoffset (new Vector3(  618.0f,    4.0f, 14.01000f));
		config_spr.Hide(false);
		helpbtn_spr		= PackedSprite.Instantiate( prs_badge );
		helpbtn_spr.CalcCamera							= CalcCamera.GetCamera;
		// Of the two header buttons created here, only the help button's frame depends on
		// language; the config button uses 46 either way.
		helpbtn_spr.PlayAnim(isJP?48:84);
		helpbtn_spr.transform.position					= calcoffset (new Vector3(  728.0f,    4.0f, 14.01000f));
		helpbtn_spr.Hide(false);
		sortback_spr	= PackedSprite.Instantiate( prs_badge_plate );
		sortback_spr.CalcCamera							= CalcCamera.GetCamera;
		sortback_spr.PlayAnim(14);
		sortback_spr.transform.position					= calcoffset (new Vector3(  636.0f,  76.0f, 13.80000f));
		sortback_spr.Hide(true);
		sortnum_spr		= PackedSprite.Instantiate( prs_badge_plate );
		sortnum_spr.CalcCamera							= CalcCamera.GetCamera;
		sortnum_spr.PlayAnim(isJP?1:22);
		sortnum_spr.transform.position					= calcoffset (new Vector3(  234.0f,  136.0f, 13.80000f));
		sortnum_spr.Hide(true);
		sortpsy_spr		= PackedSprite.Instantiate( prs_badge_plate );
		sortpsy_spr.CalcCamera							= CalcCamera.GetCamera;
		// The sort option frames are chosen by language, and the non-Japanese ones come from bsize
		// and lnofsx.
		sortpsy_spr.PlayAnim(isJP?3:bsize);
		sortpsy_spr.transform.position					= calcoffset (new Vector3(  234.0f,  242.0f, 13.80000f));
		sortpsy_spr.Hide(true);
		sortuse_spr		= PackedSprite.Instantiate( prs_badge_plate );
		sortuse_spr.CalcCamera							= CalcCamera.GetCamera;
		sortuse_spr.PlayAnim(isJP?5:lnofsx);
		sortuse_spr.transform.position					= calcoffset (new Vector3(  234.0f,  348.0f, 13.80000f));
		sortuse_spr.Hide(true);
		sortget_spr		= PackedSprite.Instantiate( prs_badge_plate );
		sortget_spr.CalcCamera							= CalcCamera.GetCamera;
		sortget_spr.PlayAnim(isJP?7:20);
		sortget_spr.transform.position					= calcoffset (new Vector3(  234.0f,  454.0f, 13.80000f));
		sortget_spr.Hide(true);
		// The scrollbar's three parts are created hidden and without a position; later code places
		// them.
		scrbar_spr		= PackedSprite.Instantiate( prs_badge );
		scrbar_spr.CalcCamera							= CalcCamera.GetCamera;
		scrbar_spr.PlayAnim(53);
		scrbar_spr.Hide(true);
		scrtop_spr		= PackedSprite.Instantiate( prs_badge );
		scrtop_spr.CalcCamera							= CalcCamera.GetCamera;
		scrtop_spr.PlayAnim(52);
		scrtop_spr.Hide(true);
		scrbtm_spr		= PackedSprite.Instantiate( prs_badge );
		scrbtm_spr.CalcCamera							= CalcCamera.GetCamera;
		scrbtm_spr.PlayAnim(79);
		scrbtm_spr.Hide(true);
		
		// The 14 help windows and 9 help text lines are turned off by deactivation instead of
		// Hide, so showing them requires SetActive(true).
		for(int i = 0; i < 14; i++) {
			helpwin_spr[i]	= PackedSprite.Instantiate( prs_mingle );
			helpwin_spr[i].CalcCamera							= CalcCamera.GetCamera;
			helpwin_spr[i].gameObject.SetActive(false);
		}
		for(int i = 0; i < 9; i++) {
			helpwintext[i]	= getInstantiate();
			helpwintext[i].CalcCamera						= CalcCamera.GetCamera;
			helpwintext[i].SetCharacterSize(mCharaSize);
			helpwintext[i].gameObject.SetActive(false);
		}
		
		// This writes to persistent player data. If auto-sort is off, the sort mode is cleared to
		// None and auto-sort is switched on, so afterwards IsBadgeAutoSort is always true.
		if( PlayerParam.GetPlayerParam.Neku.IsBadgeAutoSort == false ) {
			PlayerParam.GetPlayerParam.Neku.BadgeSortMode = PlayerParam.eBadgeSortType.None;
			PlayerParam.GetPlayerParam.Neku.IsBadgeAutoSort = true;
		}

		// The list scroll position, selected item and cursor mode are reset so the screen opens at
		// the top with nothing set in use.
		mItemListTop	= 0;
		mItemSelNo		= 0;
		SetCursorMode	= 0;
		isSetUseCursor	= false;

		// S_Init must run before anything here reads Mb_Work. The selected badge is then copied
		// from the first stock entry, which assumes stkLst has at least one element.
		Mb_Work.S_Init();
		Mb_Work.selBdg.Copy(Mb_Work.stkLst[0]);
		// These two fields are assigned 0 again after S_Init, so they hold 0 when the rest of
		// Start runs.
		mItemSelNo		= 0;
		SetCursorMode	= 0;

		moneytext		= getInstantiate();
		moneytext.CalcCamera							= CalcCamera.GetCamera;
		moneytext.SetCharacterSize(mCharaSize);
		moneytext.SetAnchor( SpriteText.Anchor_Pos.Upper_Right );
		moneytext.SetAlignment( SpriteText.Alignment_Type.Right );
		// moneytextupdate is called only after moneytext exists and has its size, anchor and
		// alignment set.
		moneytextupdate();
		moneytext.Hide(false);
		
		// This loop indexes levelseltext and expbarsel_spr, which have six entries each, so
		// Mb_Work.expMax has to stay at six or less. An id of 65535 leaves that slot's level text
		// unset, but its bar is still scaled.
		for(int i = 0; i < Mb_Work.expMax; i++){
			if( Mb_Work.setLst[(int)Mb_Work.deck,i].id != 65535 ) {
				levelseltext[i].Text = "[#FFFFFF]" + Mb_Work.setLst[(int)Mb_Work.deck,i].nowLv.ToString();
				// With FLG_UPTAB_CHANGE added, slot i's level text sits at x = 152 + 116·i +
				// FLG_UPTAB_CHANGE. For example, slot 2 is at 384 plus that value.
				levelseltext[i].transform.position		= calcoffset (new Vector3((float)152 + 116*i + FLG_UPTAB_CHANGE, 156.0f + mTextYoffset, 14.98980f));
			}
			// A slot at its maximum level, or with bpNow at or above bpConst, gets a full-width
			// orange bar.
			if(Mb_Work.setLst[(int)Mb_Work.deck,i].nowLv == Mb_Work.setLst[(int)Mb_Work.deck,i].maxLV || Mb_Work.setLst[(int)Mb_Work.deck,i].bpNow >= Mb_Work.setLst[(int)Mb_Work.deck,i].bpConst){
				expbarsel_spr[i].transform.localScale		= new Vector3(1.0f, 1.0f, 1f);
				expbarsel_spr[i].SetColor(Col_Orange);
			} else {
				// Otherwise the bar's X scale is the fraction of the way from bpMin to bpMax. For
				// example, with bpMin 100, bpMax 300 and bpNow 150 the scale is 50/200 = 0.25,
				// drawn in white.
				expbarsel_spr[i].transform.localScale		= new Vector3(((float)Mb_Work.setLst[(int)Mb_Work.deck,i].bpNow - (float)Mb_Work.setLst[(int)Mb_Work.deck,i].bpMin)/((float)Mb_Work.setLst[(int)Mb_Work.deck,i].bpMax - (float)Mb_Work.setLst[(int)Mb_Work.deck,i].bpMin), 1.0f, 1f);
				expbarsel_spr[i].SetColor(Col_White);
			}
		}

		// Each deck uses two consecutive plate frames, so deck 1 gets back frame 10 and front
		// frame 11. This replaces the 8 and 9 set at creation, and both copies get the same
		// frames.
		deck_plate_b_spr[0].PlayAnim(8 + (int)Mb_Work.deck*2);
		deck_plate_f_spr[0].PlayAnim(9 + (int)Mb_Work.deck*2);
		deck_plate_b_spr[1].PlayAnim(8 + (int)Mb_Work.deck*2);
		deck_plate_f_spr[1].PlayAnim(9 + (int)Mb_Work.deck*2);
		// The deck number frame advances by 2 per deck from a language base: deck 2 becomes 5 in
		// Japanese and 91 otherwise.
		deck_num_spr.PlayAnim((isJP?1:87)  + (int)Mb_Work.deck  * 2);

		inmessage		= getInstantiate();
		inmessage.CalcCamera							= CalcCamera.GetCamera;
		inmessage.SetCharacterSize(mCharaSize);
		inmessage.SetAnchor( SpriteText.Anchor_Pos.Middle_Center );
		inmessage.SetAlignment( SpriteText.Alignment_Type.Center );
		inmessage.Hide(true);
		// The two centred message texts are both hidden and deactivated, so they need
		// SetActive(true) as well as Hide(false) to appear.
		inmessage.gameObject.SetActive(false);
		
		inmessages		= getInstantiate();
		inmessages.CalcCamera							= CalcCamera.GetCamera;
		inmessages.SetCharacterSize(mCharaSize);
		inmessages.SetAnchor( SpriteText.Anchor_Pos.Middle_Center );
		inmessages.SetAlignment( SpriteText.Alignment_Type.Center );
		inmessages.Hide(true);
		inmessages.gameObject.SetActive(false);
		// The fade runs over 0.2 toward fully transparent white and calls FadeinDelegate when it
		// completes.
		Global.CameraFade.StartFade(new Color(1.0f,1.0f,1.0f,0.0f),0.2f,FadeinDelegate);

		// Clearing the template locals drops this method's references to them, so
		// UnloadUnusedAssets can release the prefabs. The instances created from them remain.
		prs_badge		= null;
		prs_bay_badge	= null;
		prs_badge_plate	= null;
		prs_uiitem_plate	= null;
		prs_bdgbase		= null;
		prs_parts		= null;
		prs_mingle		= null;
		Resources.UnloadUnusedAssets();
    }
}
