/*
 * Builds the whole shop screen once, when Unity calls Start. It sets flick thresholds, then picks
 * scale factors and text sizes from the camera pixel width and the language. Next it instantiates
 * every sprite and text object from a few loaded templates, most of them hidden. After S_Init is
 * called, it fills the objects that depend on the shop, cast, sale list and price slots from
 * Sh_Work. Finally it sets the cart button state, starts the shop BGM, drops the template
 * references, fades in and unloads unused assets. The scale fields must be set before any
 * localScale or calcoffset use below, so that block has to stay first.
 */
using UnityEngine;

public partial class UIShopLayout : UnityEngine.MonoBehaviour {
void Start() {

		// Touch handling starts before anything else; both flick thresholds use 0x30, which is 48,
		// for X and for Y alike.
		mUITouch.Start();	
		mUITouch.SetFlicLimitX(0x00000030);
		mUITouch.SetFlicLimitY(0x00000030);

	
	
		// This camera's pixelWidth is checked again for the text size and the price tag size, so
		// all three width decisions share the 1024 cutoff.
		Camera camera=CalcCamera.GetCamera;
			
		// Example of the wide branch: mBasewidth = 1440/1.125 = 1280, mBaseScaleW = 1280/960 ≈
		// 1.333, mBaseScaleH = 960/640/1.125 ≈ 1.333, and mBaseOffsetY = (960 - 853.33)/2 ≈ 53.33.
		if (camera.pixelWidth>=1024) {
			mYtouchscale=1.125f;
			mBasewidth=1440/mYtouchscale;
			mBaseheight=960f;
			mBaseScaleW = mBasewidth/960f;
			mBaseScaleH = mBaseheight/640f/mYtouchscale;
			// mItemBaseScaleW and mItemBaseScaleH are 1 in both branches, so the sprite localScale
			// products below come out as plain 1, 1.5 or 1.75.
			mItemBaseScaleW = 1;
			mItemBaseScaleH = 1;
			mBaseOffsetY = (960-960/mYtouchscale)/2;
			textsize	=42.5f;
			}
		else {
			// Narrow screens use no touch scaling, so both scales are 1440/960 = 960/640 = 1.5 and
			// there is no Y offset. textsize is not assigned here, so Japanese keeps the field's
			// prior value.
			mYtouchscale=1;
			mBasewidth=1440f;
			mBaseheight=960f;
			mBaseScaleW = mBasewidth/960;
			mBaseScaleH = mBaseheight/640;
			mItemBaseScaleW = 1;
			mItemBaseScaleH = 1;
			mBaseOffsetY = 0;
			}

	
		// isJP later picks prefabs, animation indices, line spacing and whether detail text wraps.
		isJP		=(Global.LanguageType == Global.eLanguageType.JA);
		langtextofsy	=0;
		
	// Non-Japanese text gets a smaller size, a 2-unit downward Y shift (langtextofsy is added to
	// each text position below) and a text area widened by mBaseScaleW. That is 1.333 on wide
	// screens and 1.5 on narrow ones.
	if (!isJP) {
		if (camera.pixelWidth>=1024) {
			textsize	=33.75f;
		}
		else {
			textsize	=38f;
		}
		
		langtextofsy	=2;
		mTextAreaWidth *= mBaseScaleW;
		}
	

	// These four templates are cloned many times below and released near the end before
	// UnloadUnusedAssets.
	PackedSprite initResource	=PackedSprite.LoadFromResource("Prefabs/Bay/Bay_Badge");
	PackedSprite initResource2	=PackedSprite.LoadFromResource("Prefabs/UI/ItemIcon");
	PackedSprite initResource3	=PackedSprite.LoadFromResource("Prefabs/UI/UI_Shop/UI_Shop");
	PackedSprite initResource5	=PackedSprite.LoadFromResource("Prefabs/UI/UI_Item/UI_Etc");

	// Only the wide branch sets mYtouchscale to a value other than 1. A scene object named
	// DebugCamera with a Camera component is required here, since the result of Find and
	// GetComponent is used without a check.
	if (mYtouchscale!=1) {
		GameObject camobj = GameObject.Find("DebugCamera");
		Camera component=(camobj.GetComponent("Camera")) as Camera;
		component.orthographicSize=512;
	}
		// The main frame prefab depends on the language. Unlike most sprites, it is placed
		// directly at (0, 0, mainframe_distance) without calcoffset.
		shop_base_f_spr 		=PackedSprite.Instantiate(PackedSprite.LoadFromResource((isJP)?"Prefabs/UI/UI_Shop/ShopBaseF":"Prefabs/UI/UI_Shop/ShopBaseFE"));
		shop_base_f_spr.CalcCamera= CalcCamera.GetCamera;
		shop_base_f_spr.anchor = SpriteRoot.ANCHOR_METHOD.TEXTURE_OFFSET;
		shop_base_f_spr.transform.position	=new Vector3(0f,0f,mainframe_distance);
		shop_base_f_spr.PlayAnim(0);
		shop_base_f_spr.transform.localScale	=new Vector3(mItemBaseScaleW,mItemBaseScaleH,1);

		shp_exit_spr		=PackedSprite.Instantiate(initResource3);
		shp_exit_spr.CalcCamera= CalcCamera.GetCamera;
		shp_exit_spr.transform.position		=calcoffset(new Vector3(834f,mainframe_distance,14.01f));
		shp_exit_spr.PlayAnim(9);
		shp_exit_spr.transform.localScale	=new Vector3(mItemBaseScaleW,mItemBaseScaleH,1);
	
	// Each of the PSTPOS_MAX slots gets its own item icon, badge, price plate, price text, ability
	// icon and two shadow plates. All start hidden, and the code that fills Sh_Work.pst decides
	// which slots to show.
	for (int pstpos=0;pstpos<PSTPOS_MAX;pstpos++) {
		item_spr[pstpos]				=PackedSprite.Instantiate(initResource2);
		item_spr[pstpos].CalcCamera= CalcCamera.GetCamera;
		item_spr[pstpos].Hide(true);
		// Item icons are drawn at 1.5 times and badges at 1.75 times. The same ratio is used for
		// the detail, register and drag copies below.
		item_spr[pstpos].transform.localScale =new Vector3(1.5f*mItemBaseScaleW,1.5f*mItemBaseScaleH,1);

		badge_spr[pstpos]				=PackedSprite.Instantiate(initResource);
		badge_spr[pstpos].CalcCamera= CalcCamera.GetCamera;
		badge_spr[pstpos].Anchor = SpriteRoot.ANCHOR_METHOD.UPPER_LEFT;
		badge_spr[pstpos].pixelPerfect=true;
		badge_spr[pstpos].transform.localScale	=new Vector3(1.75f*mItemBaseScaleW,1.75f*mItemBaseScaleH,1);
		badge_spr[pstpos].Hide(true);
		
		priceplate_spr[pstpos]			=PackedSprite.Instantiate(initResource3);
		priceplate_spr[pstpos].CalcCamera= CalcCamera.GetCamera;
		priceplate_spr[pstpos].PlayAnim(23);
		priceplate_spr[pstpos].Hide(true);
		priceplate_spr[pstpos].transform.localScale	=new Vector3(mItemBaseScaleW,mItemBaseScaleH,1);
		
		pricetagtext[pstpos]			=getInstantiate();
		// Price tag text size follows only the screen width and not the language: 38 on wide
		// screens, 44 on narrow ones.
		if (camera.pixelWidth>=1024) {
			pricetagtext[pstpos].SetCharacterSize(38.0f) ;
			}
		else {
			pricetagtext[pstpos].SetCharacterSize(44.0f) ;
			}
		pricetagtext[pstpos].SetAnchor(SpriteText.Anchor_Pos.Upper_Center);
		pricetagtext[pstpos].SetAlignment(SpriteText.Alignment_Type.Center);
		pricetagtext[pstpos].Hide(true);
		
		ablicon_spr[pstpos]				=PackedSprite.Instantiate(initResource3);
		ablicon_spr[pstpos].CalcCamera= CalcCamera.GetCamera;
		ablicon_spr[pstpos].PlayAnim(27);
		ablicon_spr[pstpos].Hide(true);
		ablicon_spr[pstpos].transform.localScale	=new Vector3(mItemBaseScaleW,mItemBaseScaleH,1);
		
		// Both shadow plates load UI_Plate again on each pass instead of reusing a template. They
		// are also deactivated, so Hide(false) alone will not show them until gameObject.active is
		// set back to true.
		shadow_spr[pstpos]				=PackedSprite.Instantiate(PackedSprite.LoadFromResource("Prefabs/UI/UI_Item/UI_Plate"));
		shadow_spr[pstpos].CalcCamera= CalcCamera.GetCamera;
		// The slot shadow is half-transparent grey, while the plate shadow below is opaque grey.
		shadow_spr[pstpos].SetColor(new	Color( 0.5f,0.5f,0.5f,0.5f));
		shadow_spr[pstpos].Hide(true);
		shadow_spr[pstpos].gameObject.active=false;
		
		plateshadow_spr[pstpos]			=PackedSprite.Instantiate(PackedSprite.LoadFromResource("Prefabs/UI/UI_Item/UI_Plate"));
		plateshadow_spr[pstpos].CalcCamera= CalcCamera.GetCamera;
		plateshadow_spr[pstpos].SetColor(new	Color( 0.5f,0.5f,0.5f,1f));
		plateshadow_spr[pstpos].PlayAnim(ANIM_PlateShadow);
		plateshadow_spr[pstpos].Hide(true);
		plateshadow_spr[pstpos].gameObject.active=false;
		}

	// The detail item and detail badge share the same position, so the badge is drawn over the
	// enlarged item in the detail area.
	detail_item_spr			=PackedSprite.Instantiate(initResource2);
	detail_item_spr.CalcCamera= CalcCamera.GetCamera;
	detail_item_spr.transform.position	 =calcoffset(new Vector3(floating_distance,256,onframe_distance));
	detail_item_spr.Hide(true);
	detail_item_spr.transform.localScale =new Vector3(1.5f*mItemBaseScaleW,1.5f*mItemBaseScaleH,1);

	detail_badge_spr		=PackedSprite.Instantiate(initResource);
	detail_badge_spr.CalcCamera= CalcCamera.GetCamera;
	detail_badge_spr.Anchor = SpriteRoot.ANCHOR_METHOD.UPPER_LEFT;
	detail_badge_spr.pixelPerfect=true;
	detail_badge_spr.transform.position	=calcoffset(new Vector3(floating_distance,256,onframe_distance));
	detail_badge_spr.transform.localScale	=new Vector3(1.75f*mItemBaseScaleW,1.75f*mItemBaseScaleH,1);
	detail_badge_spr.Hide(true);

	
		regi_item_spr		=PackedSprite.Instantiate(initResource2);
		regi_item_spr.CalcCamera= CalcCamera.GetCamera;
		regi_item_spr.transform.position	=calcoffset(new Vector3(434,212,13.8f));
		regi_item_spr.Hide(true);
		// The register copies use fixed 1.5 and 1.75 scales rather than multiplying by
		// mItemBaseScale; with that factor at 1 the result is the same.
		regi_item_spr.transform.localScale =new Vector3(1.5f,1.5f,1);


		regi_badge_spr		=PackedSprite.Instantiate(initResource);
		regi_badge_spr.CalcCamera= CalcCamera.GetCamera;
		regi_badge_spr.Anchor = SpriteRoot.ANCHOR_METHOD.UPPER_LEFT;
		regi_badge_spr.pixelPerfect=true;
		regi_badge_spr.transform.position	=calcoffset(new Vector3(434,212,13.8f));
		regi_badge_spr.transform.localScale	=new Vector3(1.75f,1.75f,1);
		regi_badge_spr.Hide(true);

		shop_icon_spr			=PackedSprite.Instantiate(initResource2);
		shop_icon_spr.CalcCamera= CalcCamera.GetCamera;
		shop_icon_spr.transform.position		=calcoffset(new Vector3(mainframe_distance,frame_distance,16.01f));
		shop_icon_spr.Hide(true);
		shop_icon_spr.transform.localScale	=new Vector3(1.5f*mItemBaseScaleW,1.5f*mItemBaseScaleH,1);

		// Anim 25 is only a starting frame; near the end the cart button is switched to 25 or 26
		// from a flag bit.
		cartbtn_spr				=PackedSprite.Instantiate(initResource3);
		cartbtn_spr.CalcCamera= CalcCamera.GetCamera;
		cartbtn_spr.transform.position		=calcoffset(new Vector3(824,222,onframe_distance));
		cartbtn_spr.PlayAnim(25);
		cartbtn_spr.Hide(false);
		cartbtn_spr.transform.localScale	=new Vector3(mItemBaseScaleW,mItemBaseScaleH,1);


	// The drag item and drag badge get no position here; they stay hidden until a drag places
	// them.
	drag_item_spr=PackedSprite.Instantiate(initResource2);
	drag_item_spr.CalcCamera= CalcCamera.GetCamera;
	drag_item_spr.Hide(true);
	drag_item_spr.transform.localScale =new Vector3(1.5f*mItemBaseScaleW,1.5f*mItemBaseScaleH,1);

	drag_badge_spr=PackedSprite.Instantiate(initResource);
	drag_badge_spr.CalcCamera= CalcCamera.GetCamera;
	drag_badge_spr.Anchor = SpriteRoot.ANCHOR_METHOD.UPPER_LEFT;
	drag_badge_spr.pixelPerfect=true;
	drag_badge_spr.Hide(true);
	drag_badge_spr.transform.localScale	=new Vector3(1.75f*mItemBaseScaleW,1.75f*mItemBaseScaleH,1);

		// The item plate and the detail plate are visible from the start and form the fixed
		// background of the list and detail areas.
		itemplate_spr				=PackedSprite.Instantiate(initResource3);
		itemplate_spr.CalcCamera= CalcCamera.GetCamera;
		itemplate_spr.transform.position		=calcoffset(new Vector3(512,408,17.999f));
		itemplate_spr.PlayAnim(7);
		itemplate_spr.Hide(false);
		itemplate_spr.transform.localScale	=new Vector3(mItemBaseScaleW,mItemBaseScaleH,1);

		detailplate_spr			=PackedSprite.Instantiate(initResource3);
		detailplate_spr.CalcCamera= CalcCamera.GetCamera;
		detailplate_spr.transform.position	=calcoffset(new Vector3(0f,360,17.05f));
		detailplate_spr.PlayAnim(8);
		detailplate_spr.Hide(false);
		detailplate_spr.transform.localScale	=new Vector3(mItemBaseScaleW,mItemBaseScaleH,1);

	castcommenttext				=getInstantiate();
	castcommenttext.CalcCamera= CalcCamera.GetCamera;
	castcommenttext.SetCharacterSize(textsize) ;
	castcommenttext.SetAnchor(SpriteText.Anchor_Pos.Middle_Center);
	castcommenttext.SetAlignment(SpriteText.Alignment_Type.Center);
	// Japanese uses a tighter 0.72 line spacing, and other languages use normal spacing.
	castcommenttext.SetLineSpacing((isJP)?0.72f:1.00f); 
	castcommenttext.transform.position		=calcoffset(new Vector3(502,116+langtextofsy,onframe_distance));
	castcommenttext.Hide(true);
	
		brandicon_spr				=PackedSprite.Instantiate(initResource5);
		brandicon_spr.CalcCamera= CalcCamera.GetCamera;
		brandicon_spr.transform.position		=calcoffset(new Vector3(302,250,onframe_distance));
		brandicon_spr.Hide(true);
		brandicon_spr.transform.localScale	=new Vector3(mItemBaseScaleW,mItemBaseScaleH,1);

	// Two detail windows and two gauge bars are built here. The bars use animations 28 and 29 and
	// have z values 0.001 apart so they do not sit at the same depth; their widths are set later
	// from the cast's current and target values.
	for (int dwpos=0;dwpos<2;dwpos++) {
		detailwindow_spr[dwpos]		=PackedSprite.Instantiate(PackedSprite.LoadFromResource((isJP)?DTLpname:DTLpnameE));
		detailwindow_spr[dwpos].CalcCamera= CalcCamera.GetCamera;
		detailwindow_spr[dwpos].Hide(true);
		detailwindow_spr[dwpos].transform.localScale	=new Vector3(mItemBaseScaleW,mItemBaseScaleH,1);
		fsgbar_spr[dwpos]			=PackedSprite.Instantiate(initResource3);
		fsgbar_spr[dwpos].CalcCamera= CalcCamera.GetCamera;
		fsgbar_spr[dwpos].transform.position	=calcoffset(new Vector3(104,178,onframe_distance+0.001f*dwpos));
		fsgbar_spr[dwpos].PlayAnim(28+dwpos);
		fsgbar_spr[dwpos].Hide(true);
		fsgbar_spr[dwpos].transform.localScale	=new Vector3(mItemBaseScaleW,mItemBaseScaleH,1);
		}
		
	detail_ind_spr				=PackedSprite.Instantiate(initResource3);
	detail_ind_spr.CalcCamera= CalcCamera.GetCamera;
	detail_ind_spr.transform.position		=calcoffset(new Vector3(160,600,onframe_distance));
	detail_ind_spr.transform.localScale	=new Vector3(mItemBaseScaleW,mItemBaseScaleH,1);
	detail_ind_spr.Hide(true);

	detail_left_spr				=PackedSprite.Instantiate(initResource3);
	detail_left_spr.CalcCamera= CalcCamera.GetCamera;
	detail_left_spr.transform.position		=calcoffset(new Vector3(0,592,onframe_distance));
	detail_left_spr.transform.localScale	=new Vector3(mItemBaseScaleW,mItemBaseScaleH,1);
	detail_left_spr.PlayAnim(0);
	detail_left_spr.Hide(false);

	detail_right_spr				=PackedSprite.Instantiate(initResource3);
	detail_right_spr.CalcCamera= CalcCamera.GetCamera;
	detail_right_spr.transform.position		=calcoffset(new Vector3(420,592,onframe_distance));
	detail_right_spr.transform.localScale	=new Vector3(mItemBaseScaleW,mItemBaseScaleH,1);
	detail_right_spr.PlayAnim(2);
	detail_right_spr.Hide(false);

	// The black screen is a UI_Plate stretched to an x scale of 1024/24 ≈ 42.67 and a y scale of
	// 48. Its z of 13.99 is below every other z set in this method except the error window's
	// 13.98.
	blackscreen_spr				=PackedSprite.Instantiate(PackedSprite.LoadFromResource("Prefabs/UI/UI_Item/UI_Plate"));
	blackscreen_spr.CalcCamera= CalcCamera.GetCamera;
	blackscreen_spr.transform.localScale	=new Vector3((1024f/24f),48f,1);
	blackscreen_spr.transform.position		=calcoffset(new Vector3(0,0,13.99f));
	blackscreen_spr.SetColor(new	Color( 0.5f,0.5f,0.5f,1f));
	blackscreen_spr.PlayAnim(20);
	blackscreen_spr.Hide(true);

	errwin_spr				=PackedSprite.Instantiate(initResource3);
	errwin_spr.CalcCamera= CalcCamera.GetCamera;
	errwin_spr.transform.position		=calcoffset(new Vector3(158,166,13.98f));
	errwin_spr.PlayAnim(35);
	errwin_spr.Hide(true);

		regi_yes_spr				=PackedSprite.Instantiate(initResource3);
		regi_yes_spr.CalcCamera= CalcCamera.GetCamera;
	// The yes and no buttons pick a language-specific animation: 44 and 42 for Japanese, 60 and 58
	// otherwise.
	regi_yes_spr.PlayAnim((isJP)?44:60);
		regi_yes_spr.transform.position		=calcoffset(new Vector3(510,404,13.8f));
		regi_yes_spr.Hide(true);

		regi_no_spr				=PackedSprite.Instantiate(initResource3);
		regi_no_spr.CalcCamera= CalcCamera.GetCamera;
	regi_no_spr.PlayAnim((isJP)?42:58);
		regi_no_spr.transform.position		=calcoffset(new Vector3(190,404,13.8f));
		regi_no_spr.Hide(true);
	
	// Creates bsize detail text lines. Only non-Japanese lines get maxWidth, taken from the
	// mTextAreaWidth that was scaled earlier, so only those lines wrap.
	for (int mx=0;mx<bsize;mx++) {
		detailtext[mx]					=getInstantiate();
		detailtext[mx].SetCharacterSize(textsize)  ;
		detailtext[mx].CalcCamera= CalcCamera.GetCamera;
		detailtext[mx].Hide(true);
		if (!isJP) {
			detailtext[mx].maxWidth = mTextAreaWidth;
		}
	}
	
		lefttouch_spr				=PackedSprite.Instantiate(initResource3);
		lefttouch_spr.CalcCamera= CalcCamera.GetCamera;
		lefttouch_spr.PlayAnim(4);
		lefttouch_spr.transform.position		=calcoffset(new Vector3(64,478,14.8f));
		lefttouch_spr.Hide(true);
		lefttouch_spr.transform.localScale	=new Vector3(mItemBaseScaleW,mItemBaseScaleH,1);

		righttouch_spr			=PackedSprite.Instantiate(initResource3);
		righttouch_spr.CalcCamera= CalcCamera.GetCamera;
		righttouch_spr.PlayAnim(5);
		righttouch_spr.transform.position		=calcoffset(new Vector3(402,478,14.8f));
		righttouch_spr.Hide(true);
		righttouch_spr.transform.localScale	=new Vector3(mItemBaseScaleW,mItemBaseScaleH,1);
	

	// Three separate message text lines, all sized with the language-dependent textsize and hidden
	// until a message is shown.
	meswintext[0]					=getInstantiate();
	meswintext[0].CalcCamera= CalcCamera.GetCamera;
	meswintext[0].SetCharacterSize(textsize) ;
	meswintext[0].Hide(true);
	meswintext[1]					=getInstantiate();
	meswintext[1].CalcCamera= CalcCamera.GetCamera;
	meswintext[1].SetCharacterSize(textsize) ;
	meswintext[1].Hide(true);
	meswintext[2]					=getInstantiate();
	meswintext[2].CalcCamera= CalcCamera.GetCamera;
	meswintext[2].SetCharacterSize(textsize) ;
	meswintext[2].Hide(true);
	

	// The scroll bar pieces take their frames from the ANIM_ItemShadow and ANIM_BadgeShadow
	// constants and from anim 50.
	scrbar_spr				=PackedSprite.Instantiate(initResource3);
	scrbar_spr.CalcCamera= CalcCamera.GetCamera;
	scrbar_spr.PlayAnim(ANIM_ItemShadow);
	scrbar_spr.Hide(true);

	scrtop_spr				=PackedSprite.Instantiate(initResource3);
	scrtop_spr.CalcCamera= CalcCamera.GetCamera;
	scrtop_spr.PlayAnim(ANIM_BadgeShadow);
	scrtop_spr.Hide(true);

	scrbtm_spr				=PackedSprite.Instantiate(initResource3);
	scrbtm_spr.CalcCamera= CalcCamera.GetCamera;
	scrbtm_spr.PlayAnim(50);
	scrbtm_spr.Hide(true);

	// Four cursor sprites, each playing the animation at the same index in anim, which is 46 to
	// 49.
	int[] anim={46,47,48,49};
	for (int i=0;i<4;i++) {
		CursorSpr[i]			=PackedSprite.Instantiate(initResource3);
		CursorSpr[i].CalcCamera= CalcCamera.GetCamera;
		CursorSpr[i].PlayAnim(anim[i]);
		CursorSpr[i].Hide(true);
		}

		regi_spr				=PackedSprite.Instantiate(initResource3);
		regi_spr.CalcCamera= CalcCamera.GetCamera;
		regi_spr.PlayAnim(52);
		regi_spr.transform.position		=calcoffset(new Vector3(776,264,15.01f));
		regi_spr.Hide(false);

		// The flash overlay has the same x and y as the register sprite with a z 0.005 larger. It
		// is left visible, but regiflashenable starts false.
		regi_flash_spr			=PackedSprite.Instantiate(initResource3);
		regi_flash_spr.CalcCamera= CalcCamera.GetCamera;
		regi_flash_spr.PlayAnim(57);
		regi_flash_spr.transform.position		=calcoffset(new Vector3(776,264,15.015f));
		regi_flash_spr.Hide(false);
		regiflashenable						=false;

	// Four brave icons are instantiated with no animation and deactivated, so other code must set
	// them up before use.
	for (int i=0;i<4;i++) {
		braveicon_spr[i] = PackedSprite.Instantiate(initResource3);
		braveicon_spr[i].CalcCamera= CalcCamera.GetCamera;
		braveicon_spr[i].gameObject.active = false;
	}
	
	// Sh_Work.isclearflag is true exactly when the player holds at least one of stock item 408. It
	// is set before S_Init runs.
	if (PlayerParam.GetPlayerParam.StockItem.StockItemArray[408].Num>0) {
		Sh_Work.isclearflag = true;
	}else {
		Sh_Work.isclearflag = false;
	}

	// Everything below reads Sh_Work.shop, Sh_Work.cast, saleLst or pst, and all of it comes after
	// this call.
	S_Init();


	
	
	// The background prefab is chosen by indexing shopbgprefab with shop.bg. It is hidden while
	// its animation and scale are set, then shown.
	shopbg_spr				=PackedSprite.Instantiate(PackedSprite.LoadFromResource(shopbgprefab[(int)Sh_Work.shop.bg]));
	shopbg_spr.CalcCamera = CalcCamera.GetCamera;
	shopbg_spr.transform.position			=calcoffset(new Vector3(512,8,(frame_distance)));
	shopbg_spr.Hide(true);
	shopbg_spr.transform.localScale	=new Vector3(mItemBaseScaleW,mItemBaseScaleH,1);
	shopbg_spr.PlayAnim(0);
	shopbg_spr.Hide(false);
	


	// Board values 304 to 801 map straight onto icon frames 0 to 497; for example, board 310 plays
	// anim 6. Any other value hides the icon.
	if (Sh_Work.shop.board>=304 && Sh_Work.shop.board<=801) {
		shop_icon_spr.PlayAnim(Sh_Work.shop.board-304);
		shop_icon_spr.Hide(false);
	}else{
		shop_icon_spr.Hide(true);
	}
	

	
	
	shopNametext = getInstantiate();
	shopNametext.CalcCamera = CalcCamera.GetCamera;
	shopNametext.SetCharacterSize(textsize) ;
	shopNametext.transform.position =calcoffset(new Vector3(124,26+langtextofsy,14.001f));
	

	shopTypeText = getInstantiate();
	shopTypeText.CalcCamera = CalcCamera.GetCamera;
	shopTypeText.SetCharacterSize(textsize);
	shopTypeText.transform.position =calcoffset(new Vector3(124,72+langtextofsy,14.001f));
	

	shopCastText = getInstantiate();
	shopCastText.CalcCamera = CalcCamera.GetCamera;
	shopCastText.SetCharacterSize(textsize);
	shopCastText.transform.position =calcoffset(new Vector3(104,128+langtextofsy,14.001f));

// Message indices are offset by category: the shop name uses 47 + shop.id, the shop type uses
// shop.id, and the cast name uses 94 + cast.id. For example, shop.id 3 gives name message 50 and
// type message 3. The [#000000] prefix is a black color tag.
shopNametext.Text =  "[#000000]"+MENU_SHOP_.GetMessage((int)(47+(int)Sh_Work.shop.id));
shopTypeText.Text =  "[#000000]"+MENU_SHOP_.GetMessage((int)(0+(int)Sh_Work.shop.id));
shopCastText.Text =  "[#000000]"+MENU_SHOP_.GetMessage((int)(94+(int)Sh_Work.cast.id));

	shopNametext.Hide(false);
	shopTypeText.Hide(false);
	shopCastText.Hide(false);

	detailownnumtext = getInstantiate();
	detailownnumtext.CalcCamera = CalcCamera.GetCamera;
	detailownnumtext.SetCharacterSize(textsize);
	detailownnumtext.transform.position =calcoffset(new Vector3(240,286+langtextofsy,onframe_distance));

	detailnametext = getInstantiate();
	detailnametext.CalcCamera = CalcCamera.GetCamera;
	detailnametext.SetCharacterSize(textsize);
	detailnametext.transform.position =calcoffset(new Vector3(222,322+langtextofsy,onframe_distance));

	detailpricetext = getInstantiate();
	detailpricetext.CalcCamera = CalcCamera.GetCamera;
	detailpricetext.SetCharacterSize(textsize);
	detailpricetext.SetAnchor(SpriteText.Anchor_Pos.Upper_Right);
	detailpricetext.SetAlignment(SpriteText.Alignment_Type.Right);

	// A sale list entry whose id is 9999 leaves the detail texts hidden. Any other id lets
	// S_ItemInfoUpdate fill them.
	if (Sh_Work.saleLst[Sh_Work.lastLstID].id!= 9999)	S_ItemInfoUpdate();
	else {
		detailownnumtext.Hide(true);
		detailnametext.Hide(true);
		detailpricetext.Hide(true);
	}
	
	// Quest slots get a price plate frame instead of a price. The base is 30 for Japanese or 62
	// otherwise, plus 2 when stock is 1, plus 1 when the quest flag is set, which gives 30–33 or
	// 62–65.
	for (int pstpos=0;pstpos<PSTPOS_MAX;pstpos++) {
		if (Sh_Work.pst[pstpos].quest) {
			//shop quest
			int stat = (isJP) ? 30 : 62;
			stat += (Sh_Work.pst[pstpos].stock==1) ? 2 : 0;
			stat += (Sh_Work.Global_IsShopQuestFlag(Sh_Work.pst[pstpos].qID)) ? 1 : 0;
			// Only the case with stock 1 and the flag set (33 or 65) is checked further. For
			// example, a Japanese slot whose drag check fails shows frame 51 instead of 33, and a
			// non-Japanese one shows 66.
			if ((stat == 33) || (stat == 65)) {//system limitation
				if (!Sh_Work.SH_ItemDragEnableChk((short)pstpos)) {
					stat=(isJP) ? 51 : 66;
				}
			}
			priceplate_spr[pstpos].PlayAnim(stat);
		}else{
			// Ordinary slots show their price as a plain number with no color tag, unlike the
			// other texts here.
			pricetagtext[pstpos].Text = Sh_Work.pst[pstpos].price.ToString(); 
		}
	}


	moneytext = getInstantiate();
	moneytext.CalcCamera = CalcCamera.GetCamera;
	moneytext.SetCharacterSize(textsize);
	moneytext.SetAnchor(SpriteText.Anchor_Pos.Upper_Right);
	moneytext.SetAlignment(SpriteText.Alignment_Type.Right);
	// moneytextupdate runs only after moneytext exists and its anchor is set, because it fills
	// this object.
	moneytextupdate();
	moneytext.Hide(false);
	
	// The gauge values are read as parts per thousand: 1000 gives an x scale of 50, and 500 gives
	// 25. Bar 0 shows fsgPerNow and bar 1 shows fsgPerTrg.
	fsgbar_spr[0].transform.localScale = new Vector3(50.0f*Sh_Work.cast.fsgPerNow/1000f*mItemBaseScaleW,mItemBaseScaleH,1);
	fsgbar_spr[1].transform.localScale = new Vector3(50.0f*Sh_Work.cast.fsgPerTrg/1000f*mItemBaseScaleW,mItemBaseScaleH,1);

	fsgbar_spr[0].Hide(false);
	fsgbar_spr[1].Hide(false);

	fsgpersenttext				=getInstantiate();
	fsgpersenttext.CalcCamera = CalcCamera.GetCamera;
	fsgpersenttext.SetCharacterSize(textsize);
	fsgpersenttext.SetAnchor(SpriteText.Anchor_Pos.Upper_Right);
	fsgpersenttext.SetAlignment(SpriteText.Alignment_Type.Right);
	// The percent text shows only the current value, fsgPerNow, formatted by persenttext.
	fsgpersenttext.Text =  "[#000000]"+persenttext(Sh_Work.cast.fsgPerNow);
	fsgpersenttext.transform.position =calcoffset(new Vector3(320,164+langtextofsy,onframe_distance));
	fsgpersenttext.Hide(false);

	castleveltext				=getInstantiate();
	castleveltext.CalcCamera = CalcCamera.GetCamera;
	castleveltext.SetCharacterSize(textsize);
	castleveltext.SetAnchor(SpriteText.Anchor_Pos.Upper_Center);
	castleveltext.SetAlignment(SpriteText.Alignment_Type.Center);
	castleveltext.Text =  "[#000000]"+Sh_Work.cast.lvNow;
	castleveltext.transform.position =calcoffset(new Vector3(84,200+langtextofsy,onframe_distance));
	castleveltext.Hide(false);

	castabltext				=getInstantiate();
	castabltext.CalcCamera = CalcCamera.GetCamera;
	castabltext.SetCharacterSize(textsize);
	castabltext.SetAnchor(SpriteText.Anchor_Pos.Upper_Center);
	castabltext.SetAlignment(SpriteText.Alignment_Type.Center);
	// The ability text reads as "now/max", for example "3/5".
	castabltext.Text =  "[#000000]"+Sh_Work.cast.ablNow+"/"+Sh_Work.cast.ablMax;
	castabltext.transform.position =calcoffset(new Vector3(266,200+langtextofsy,onframe_distance));
	castabltext.Hide(false);

	// The cast prefab is chosen by group ID and its animation by cast.anim. It keeps a fixed scale
	// of 1 regardless of screen width.
	cast_spr				=PackedSprite.Instantiate(PackedSprite.LoadFromResource(castprefab[(int)Sh_Work.cast.grpID]));
	cast_spr.CalcCamera = CalcCamera.GetCamera;
	cast_spr.PlayAnim(((int)Sh_Work.cast.anim));
	cast_spr.transform.position				=calcoffset(new Vector3(756,264,17.9999f));
	cast_spr.transform.localScale = new Vector3(1,1,1);
	cast_spr.Hide(false);
	

	// Bit value 4 of Sh_Work.flg selects cart button frame 26 instead of 25.
	cartbtn_spr.PlayAnim(25+(((Sh_Work.flg & 4) != 0) ? 1 : 0));

	// The BGM label is the shop's BGM value cast to the SoundManager enum.
	SoundManager.PlayBGM((SoundManager.eBGMLabel)Sh_Work.shop.BGM);

	// Clearing the template references before UnloadUnusedAssets leaves only the instantiated
	// objects holding these assets.
	initResource	=null;
	initResource2	=null;
	initResource3	=null;
	initResource5	=null;


	// Starts a 0.2 second camera fade with a white color whose alpha is 0, and calls
	// FadeinDelegate when the fade ends.
	Global.CameraFade.StartFade(new Color(1f,1f,1f,0f), 0.2f, new CameraFade.FadeEndDelegate(this.FadeinDelegate));

	Resources.UnloadUnusedAssets();
	

	}


}
