/*
 * Builds the whole item-screen UI once when the component starts, by creating every sprite and
 * text object it will later show, hide or move. It first picks a layout scale from the camera's
 * pixel width and reads the language, and these values feed every position, text size and
 * language-specific animation that follows. Most objects start hidden and inactive. A fixed set is
 * shown at once: the frame, the plates, the back, help and sort buttons, and the use and throw
 * buttons. The item list is then built from the work data, the text and box display are refreshed,
 * a fade is started, and the loaded prefab references are dropped so unused assets can be
 * unloaded.
 */
using UnityEngine;

public partial class UIButtonLayout : MonoBehaviour
{
	// Use this for initialization
    private void Start()
    {
        //フリック間隔制限を取得
        mUITouch = new UITouchControl();
        mUITouch.Start();
		// The flick limits are set only after Start on the new touch controller, so they apply to
		// the freshly started instance.
		mUITouch.SetFlicLimitX(49.0f);
		mUITouch.SetFlicLimitY(49.0f);
		
		// The same camera is read again by every sprite below through CalcCamera.GetCamera. The
		// local copy here is used only for the width tests.
		Camera cam = CalcCamera.GetCamera;
		
		// A width of 1024 pixels or more chooses the larger layout. That branch also sets a touch
		// scale other than 1, which later turns on the debug camera adjustment.
		if(cam.pixelWidth >= 1024.0f)
		{
			// HD
			mYtouchscale= 1.125f;
		
			// Worked numbers for this branch: width = 960*1.5/1.125 = 1280, so mBaseScaleW =
			// 1280/960 ≈ 1.333. mBaseScaleH = 960/640/1.125 ≈ 1.333, so both axes end up scaled
			// equally.
			mBasewidth= 960.0f*1.5f/mYtouchscale;
			mBaseheight= 960.0f;
			
			mBaseScaleW = mBasewidth/960.0f;
			mBaseScaleH = mBaseheight/640.0f/mYtouchscale;
			
			// With a touch scale of 1.125 the offset is (960 - 853.33)/2 ≈ 53.33. This centres the
			// shrunken height inside 960.
			mBaseOffsetY = (960.0f-960.0f/mYtouchscale)/2.0f;
			
			// Only this branch sets charsize for Japanese. On the narrower layout with Japanese
			// text, charsize keeps whatever value the field already held.
			charsize = 42.5f;
		}
		else
		{
			// On the narrower layout the width is 1440 and both scales are 1.5, with no vertical
			// offset.
			mYtouchscale = 1.0f;
				
			mBasewidth= 960.0f*1.5f;
			mBaseheight= 960.0f;
			
			mBaseScaleW = mBasewidth/960.0f;
			mBaseScaleH = mBaseheight/640.0f;
			
			mBaseOffsetY = 0.0f;
		}
		
		// mTextYOffset is added to the text y values below, as in 480-(224+offset). It is 8 for
		// Japanese and 2 otherwise.
		mTextYOffset = 8;
		isJP = Global.LanguageType == Global.eLanguageType.JA;
		
		if(isJP == false)
		{
			if(cam.pixelWidth >= 1024.0f)
				charsize = 33.75f;
			else
				charsize = 38.00f;
			
			mTextYOffset = 2;
			
			// The text area width is multiplied in place, only for non-Japanese text. For example,
			// it grows by 1.5 on the narrower layout. help1text and help2text later use it as
			// their maxWidth.
			mTextAreaWidth *= mBaseScaleW;
		}
		
		// The flag is true only when the stock item at index 408 has a count above zero. It gates
		// the partner-select sprites further down.
		GameClearFlag = (param.StockItem.StockItemArray[408].Num > 0) ? true : false;
		
		etcPrefab		= PackedSprite.LoadFromResource("Prefabs/UI/UI_Item/UI_Etc");
		platePrefab		= PackedSprite.LoadFromResource("Prefabs/UI/UI_Item/UI_Plate");
		iconPrefab		= PackedSprite.LoadFromResource("Prefabs/UI/ItemIcon");
		
		// This is true only in the wide branch. That branch needs a scene object named
		// "DebugCamera" with a Camera component, whose orthographic size is then set to 512.
		if(mYtouchscale != 1.0f)
		{
			GameObject dc = GameObject.Find("DebugCamera");
			Camera dcon = dc.GetComponent("Camera") as Camera;
			dcon.orthographicSize = 512.0f;
		}
		
		// These four cursor animation indices are shared by the partner-select cursors and the
		// item-window cursors. Both loops index this array with i from 0 to 3.
		int[] cursorlist = {	(int)ANIM_.ItmCursor1+5,
								(int)ANIM_.ItmCursor2+5,
								(int)ANIM_.ItmCursor3+5,
								(int)ANIM_.ItmCursor4+5,
							};
		
		baseplatespr = ChangeMat(PackedSprite.Instantiate(etcPrefab));
		baseplatespr.CalcCamera	= CalcCamera.GetCamera;
		// Positions throughout are passed through calcoffset with y written as 480 minus a value.
		// The two exceptions are baseframespr and blackscreen_spr, which are placed directly and
		// use a TEXTURE_OFFSET anchor.
		baseplatespr.transform.position = calcoffset(new Vector3(512, 480-232,	frame_distance));
		baseplatespr.PlayAnim(cItemIconListNum);
		
		baseplate2spr = ChangeMat(PackedSprite.Instantiate(etcPrefab));
		baseplate2spr.CalcCamera = CalcCamera.GetCamera;
		baseplate2spr.transform.position = calcoffset(new Vector3(0,  480-120,	frame_distance));
		baseplate2spr.PlayAnim((int)ANIM_.BasePlate2);		

		// The frame prefab is loaded inline and chosen by language. Its reference is not kept,
		// unlike the three shared prefabs that are cleared at the end.
		baseframespr = ChangeMat(PackedSprite.Instantiate(PackedSprite.LoadFromResource(((isJP == true) ? "Prefabs/UI/UI_Item/ItemBaseF" : "Prefabs/UI/UI_Item/ItemBaseFE"))));
		baseframespr.CalcCamera	= CalcCamera.GetCamera;
		baseframespr.anchor = SpriteRoot.ANCHOR_METHOD.TEXTURE_OFFSET;
		baseframespr.transform.position = new Vector3(0, 0,	mainframe_distance);
		baseframespr.PlayAnim(0);
		
		playerplatespr1 = ChangeMat(PackedSprite.Instantiate(platePrefab));
		playerplatespr1.CalcCamera	= CalcCamera.GetCamera;
		playerplatespr1.transform.position = calcoffset(new Vector3(0, 480-408,	14.7f));
		// Non-Japanese text uses animation 41 instead of 5 for the first player plate.
		playerplatespr1.PlayAnim((isJP == true) ? 5 : 41);
		playerplatespr1.SetColor(new Color(0.5f, 0.5f, 0.5f, 1.0f));


		playerplatebspr1 = ChangeMat(PackedSprite.Instantiate(platePrefab));
		playerplatebspr1.CalcCamera	= CalcCamera.GetCamera;
		playerplatebspr1.transform.position = calcoffset(new Vector3(0, 480-408,	14.8f));
		playerplatebspr1.PlayAnim((int)ANIM_.BaseParts5);
		playerplatebspr1.SetColor(new Color(0.5f, 0.5f, 0.5f, 1.0f));

		// idx indexes platenumber, platenumberE and platebnumber even when the partner is None.
		// Those tables therefore need an entry at None's index.
		int idx = (int)param.Neku.Partner;
		playerplatespr2 = ChangeMat(PackedSprite.Instantiate(platePrefab));
		playerplatespr2.CalcCamera	= CalcCamera.GetCamera;
		// The second plate pair sits at the same x, y and z as the first pair. It is created with
		// alpha 0, so only the first pair is visible at start.
		playerplatespr2.transform.position = calcoffset(new Vector3(0, 480-408,	14.7f));
		playerplatespr2.PlayAnim((isJP == true) ? platenumber[idx] : platenumberE[idx]);
		playerplatespr2.SetColor(new Color(0.5f, 0.5f, 0.5f, 0.0f));

		playerplatebspr2 = ChangeMat(PackedSprite.Instantiate(platePrefab));
		playerplatebspr2.CalcCamera	= CalcCamera.GetCamera;
		playerplatebspr2.transform.position = calcoffset(new Vector3(0, 480-408,	14.8f));
		playerplatebspr2.PlayAnim(platebnumber[idx]);
		playerplatebspr2.SetColor(new Color(0.5f, 0.5f, 0.5f, 0.0f));
		
		playericonspr1 = ChangeMat(PackedSprite.Instantiate(etcPrefab));
		playericonspr1.CalcCamera	= CalcCamera.GetCamera;
		playericonspr1.transform.position = calcoffset(new Vector3(192, 480-368,	14.5f));
		playericonspr1.PlayAnim((int)ANIM_.StusPlayer);

		// Partner icon and change marker are created only for partners other than None;
		// these fields stay unset otherwise, so later code must check them.
		if(param.Neku.Partner != PlayerParam.ePartnerType.None)
		{
			playericonspr2 = ChangeMat(PackedSprite.Instantiate(etcPrefab));
			playericonspr2.CalcCamera	= CalcCamera.GetCamera;
			playericonspr2.transform.position = calcoffset(new Vector3(32.0f, 480.0f-358, 14.6f));
			playericonspr2.PlayAnim(playericonnumber[(int)param.Neku.Partner]);

			playericonchgspr = ChangeMat(PackedSprite.Instantiate(etcPrefab));
			playericonchgspr.CalcCamera	= CalcCamera.GetCamera;
			playericonchgspr.transform.position = calcoffset(new Vector3(6.0f, 480.0f-342, 14.4f));
			playericonchgspr.PlayAnim((int)ANIM_.StusPlayerChangePartner2);
		}
		
		// Partner selection needs both a cleared game and a partner other than None.
		if((GameClearFlag == true) && (param.Neku.Partner != PlayerParam.ePartnerType.None))
		{
			partnertextspr = ChangeMat(PackedSprite.Instantiate(etcPrefab));
			partnertextspr.CalcCamera = CalcCamera.GetCamera;
			partnertextspr.transform.position = calcoffset(new Vector3(220.0f, 480.0f-436, 	onframe_distance));
			partnertextspr.PlayAnim((isJP == true) ? (int)ANIM_.ItmPartnerSelectText : 79);
			
			partnerselspr1 = ChangeMat(PackedSprite.Instantiate(etcPrefab));
			partnerselspr1.CalcCamera = CalcCamera.GetCamera;
			partnerselspr1.transform.position = calcoffset(new Vector3(314.0f, 480.0f-476, 	onframe_distance));
			partnerselspr1.PlayAnim((int)ANIM_.ItmPartnerSelect01);
			
			partnerselspr2 = ChangeMat(PackedSprite.Instantiate(etcPrefab));
			partnerselspr2.CalcCamera = CalcCamera.GetCamera;
			partnerselspr2.transform.position = calcoffset(new Vector3(410.0f, 480.0f-476, 	onframe_distance));
			partnerselspr2.PlayAnim((int)ANIM_.ItmPartnerSelect02);

			partnerselspr3 = ChangeMat(PackedSprite.Instantiate(etcPrefab));
			partnerselspr3.CalcCamera = CalcCamera.GetCamera;
			partnerselspr3.transform.position = calcoffset(new Vector3(506.0f, 480.0f-476, 	onframe_distance));
			partnerselspr3.PlayAnim((int)ANIM_.ItmPartnerSelect03);

			// The four cursors form the corners of a box around the selected partner button.
			// Columns are at partnerselcurofs[partner] and 64 to its right, and rows are at y
			// 480-478 = 2 and 480-434 = 46. Unlike most sprites here, they are shown immediately.
			for(var i = 0; i < 4; i++)
			{
				PselCursorSpr[i] = PackedSprite.Instantiate(etcPrefab);
				PselCursorSpr[i].CalcCamera = CalcCamera.GetCamera;
				PselCursorSpr[i].PlayAnim(cursorlist[i]);
				PselCursorSpr[i].Hide(false);
			}
			PselCursorSpr[0].transform.position = calcoffset(new Vector3(partnerselcurofs[(int)param.Neku.Partner], 		480-478,	14.9f));
			PselCursorSpr[1].transform.position = calcoffset(new Vector3(partnerselcurofs[(int)param.Neku.Partner]+(32*2), 	480-478,	14.9f));
			PselCursorSpr[2].transform.position = calcoffset(new Vector3(partnerselcurofs[(int)param.Neku.Partner], 		480-434,	14.9f));
			PselCursorSpr[3].transform.position = calcoffset(new Vector3(partnerselcurofs[(int)param.Neku.Partner]+(32*2), 	480-434,	14.9f));
		}
		
		//アイテムアイコン
		for(var i = 0; i < cItemIconListNum; i++)
		{
			itemiconspr[i] = ChangeMat(PackedSprite.Instantiate(iconPrefab));
			itemiconspr[i].CalcCamera = CalcCamera.GetCamera;
			itemiconspr[i].Hide(true);
			itemiconspr[i].transform.localScale = new Vector3(1.5f, 1.5f,1.0f);
			itemiconspr[i].gameObject.active = false;
		}
		
		//アイテム数表示
		for(var i = 0; i < 20; i++)
		{
			// Twenty slots are created for the count text, count plate and ability frame. Each
			// starts hidden and inactive, and its icon ID is set to 9999, the same value that
			// marks an empty category entry further down.
			itemnumtextspr[i] = getInstantiate();
			itemnumtextspr[i].CalcCamera = CalcCamera.GetCamera;
			itemnumtextspr[i].SetCharacterSize(charsize);
			itemnumtextspr[i].Hide(true);
			itemnumtextspr[i].gameObject.active = false;
			mItemIconID[i] = 9999;
			
			itemnumplatespr[i] = ChangeMat(PackedSprite.Instantiate(etcPrefab));
			itemnumplatespr[i].CalcCamera = CalcCamera.GetCamera;
			itemnumplatespr[i].PlayAnim((int)ANIM_.ItmNumPlate);
			itemnumplatespr[i].Hide(true);
			itemnumplatespr[i].gameObject.active = false;
			
			
			// 能力アイコン(白枠)
			abliconspr[i] = ChangeMat(PackedSprite.Instantiate(etcPrefab));
			abliconspr[i].CalcCamera = CalcCamera.GetCamera;
			abliconspr[i].PlayAnim((int)ANIM_.ItmAbl_00_Plate);
			abliconspr[i].Hide(true);
			abliconspr[i].gameObject.active = false;
		}
		
		//アイテムウインドウ
		for(var i = 0; i < 5; i++)
		{
			itemiconupspr[i] = ChangeMat(PackedSprite.Instantiate(iconPrefab));
			itemiconupspr[i].CalcCamera = CalcCamera.GetCamera;
			itemiconupspr[i].transform.position = calcoffset(new Vector3(itemboxposx[i], itemboxposy,	14.75f));
			itemiconupspr[i].Hide(true);
			itemiconupspr[i].transform.localScale = new Vector3(1.5f, 1.5f,1.0f);
			itemiconupspr[i].gameObject.active = false;


			arrowiconspr[i] = ChangeMat(PackedSprite.Instantiate(etcPrefab));
			arrowiconspr[i].CalcCamera = CalcCamera.GetCamera;
			arrowiconspr[i].Hide(true);
			arrowiconspr[i].PlayAnim((int)ANIM_.ItmArrow_Left);
			arrowiconspr[i].transform.position = calcoffset(new Vector3(arrowcurposx[i], arrowcurposy, 14.799f));
			arrowiconspr[i].gameObject.active = false;
			
			arrowcursorspr[i] = ChangeMat(PackedSprite.Instantiate(etcPrefab));
			arrowcursorspr[i].CalcCamera = CalcCamera.GetCamera;
			arrowcursorspr[i].Hide(true);
			arrowcursorspr[i].PlayAnim((int)ANIM_.ItmArrowCursor_Left);
			arrowcursorspr[i].transform.position = calcoffset(new Vector3(arrowcurposx[i], arrowcurposy, 14.600f));
			arrowcursorspr[i].gameObject.active = false;

			// arrowcursorspr holds ten sprites in all: slots 0–4 for the cursors and slots 5–9 for
			// the direction arrows of the matching window slot.
			arrowcursorspr[i+5] = PackedSprite.Instantiate(etcPrefab);
			arrowcursorspr[i+5].CalcCamera = CalcCamera.GetCamera;
			arrowcursorspr[i+5].Hide(true);
			arrowcursorspr[i+5].PlayAnim((int)ANIM_.ItmDirArrow);
			arrowcursorspr[i+5].transform.position = calcoffset(new Vector3(arrowcurposx[i], arrowcurposy, 14.5950f));
			arrowcursorspr[i+5].gameObject.active = false;
		}
		
		//アイテム詳細
		itemdetailiconspr = ChangeMat(PackedSprite.Instantiate(iconPrefab));
		itemdetailiconspr.CalcCamera = CalcCamera.GetCamera;
		itemdetailiconspr.Hide(true);
		itemdetailiconspr.transform.localScale = new Vector3(1.5f, 1.5f,1.0f);
		itemdetailiconspr.gameObject.active = false;
		
		itemfloaticonspr = ChangeMat(PackedSprite.Instantiate(iconPrefab));
		itemfloaticonspr.CalcCamera = CalcCamera.GetCamera;
		itemfloaticonspr.Hide(true);
		itemfloaticonspr.gameObject.active = false;
		
		//ソートボタン
		sortbtnonspr = ChangeMat(PackedSprite.Instantiate(etcPrefab));
		sortbtnonspr.CalcCamera = CalcCamera.GetCamera;
		
		sortbtnfloatspr = ChangeMat(PackedSprite.Instantiate(etcPrefab));
		sortbtnfloatspr.CalcCamera = CalcCamera.GetCamera;
		sortbtnfloatspr.Hide(true);
		sortbtnfloatspr.gameObject.active = false;
		
		//サムネイル
		for(var i = 0; i < PARAM_STOMACH_MAX; i++)
		{
			foodiconspr[i] = ChangeMat(PackedSprite.Instantiate(etcPrefab));
			foodiconspr[i].CalcCamera = CalcCamera.GetCamera;
			foodiconspr[i].transform.position = calcoffset(new Vector3(fposx[i], fposy[i],	14.6f));
			foodiconspr[i].Hide(true);
			foodiconspr[i].gameObject.active = false;
		}
		
		//アイテム詳細プレート
		for(var i = 0; i < 2; i++)
		{
			// Both detail plates come from a prefab whose name is chosen by language. A new load
			// call is made on each pass of the loop.
			detailplatespr[i] = ChangeMat(PackedSprite.Instantiate(PackedSprite.LoadFromResource(((isJP == true) ? dtlpname : dtlpnameE))));
			detailplatespr[i].CalcCamera = CalcCamera.GetCamera;

			detailplatespr[i].Hide(true);
			detailplatespr[i].gameObject.active = false;
		}

		//ブランド名アイコン
		brandiconspr = ChangeMat(PackedSprite.Instantiate(etcPrefab));
		brandiconspr.CalcCamera = CalcCamera.GetCamera;
		brandiconspr.Hide(true);
		brandiconspr.gameObject.active = false;
		
		// アイテムボタン
		for(var i = 0; i < 3; i++)
		{
			detailbuttonsspr[i] = ChangeMat(PackedSprite.Instantiate(etcPrefab));
			detailbuttonsspr[i].CalcCamera = CalcCamera.GetCamera;
			detailbuttonsspr[i].Hide(true);
			detailbuttonsspr[i].gameObject.active = false;
		}
		detailbuttonsspr[1].gameObject.active = true;
		detailbuttonsspr[1].PlayAnim((int)ANIM_.ItmItemUse);
		detailbuttonsspr[1].transform.position = calcoffset(new Vector3(000, 592,	onframe_distance));
		detailbuttonsspr[1].Hide(false);
		detailbuttonsspr[2].gameObject.active = true;
		detailbuttonsspr[2].PlayAnim((int)ANIM_.ItmItemThrow);
		detailbuttonsspr[2].transform.position = calcoffset(new Vector3(420, 592,	onframe_distance));
		detailbuttonsspr[2].Hide(false);
		
		// アイテムボタン(戻る)
		backbuttonspr = ChangeMat(PackedSprite.Instantiate(etcPrefab));
		backbuttonspr.CalcCamera = CalcCamera.GetCamera;
		backbuttonspr.PlayAnim((int)ANIM_.CommonAllBackBtn);
		backbuttonspr.transform.position = calcoffset(new Vector3(838, 4+0,	onframe_distance));
		backbuttonspr.Hide(false);
		
		// アイテムウインドウ選択カーソル
		for(var i = 0; i < 4; i++)
		{
			CursorSpr[i] = PackedSprite.Instantiate(etcPrefab);
			CursorSpr[i].CalcCamera = CalcCamera.GetCamera;
			CursorSpr[i].PlayAnim(cursorlist[i]); // Item
			CursorSpr[i].Hide(true);
			
			abldetailspr[i] = PackedSprite.Instantiate(etcPrefab);
			abldetailspr[i].CalcCamera = CalcCamera.GetCamera;
			abldetailspr[i].PlayAnim((int)ANIM_.ItmAbl_00_Plate);
			// Each ability detail plate sits 4 to the right of and 12 above one of the first four
			// item-window boxes. It reuses itemboxposx and itemboxposy.
			abldetailspr[i].transform.position = calcoffset(new Vector3(itemboxposx[i]+4, itemboxposy+12,	14.74f));
			abldetailspr[i].Hide(true);
			abldetailspr[i].gameObject.active = false;
		}
		
		// エラーウインドウ
		errwindowspr = PackedSprite.Instantiate(etcPrefab);
		errwindowspr.CalcCamera = CalcCamera.GetCamera;
		errwindowspr.PlayAnim((int)ANIM_.ItmErrWindow);
		// The error window and its button use z values near 13.8–13.98, set apart from the 14.x
		// range that most of the screen uses.
		errwindowspr.transform.position = calcoffset(new Vector3(192-34,  480-314,	13.98f));
		errwindowspr.Hide(true);
		errwindowspr.gameObject.active = false;
		
		errwinbtnspr = PackedSprite.Instantiate(etcPrefab);
		errwinbtnspr.CalcCamera = CalcCamera.GetCamera;
		errwinbtnspr.PlayAnim((int)ANIM_.ItmErrWindowBtn);
		errwinbtnspr.transform.position = calcoffset(new Vector3(384-34, 480-120,	13.80f));
		errwinbtnspr.Hide(true);
		errwinbtnspr.gameObject.active = false;
		
		//数字
		detailnumtextspr = getInstantiate();
		detailnumtextspr.CalcCamera = CalcCamera.GetCamera;
		detailnumtextspr.SetCharacterSize(charsize);
		// The detail number, item name and error message fold mTextYOffset into their y values, so
		// the language setting shifts them vertically.
		detailnumtextspr.transform.position = calcoffset(new Vector3(166, 480-(224+mTextYOffset),	onframe_distance));
		detailnumtextspr.Hide(true);
		detailnumtextspr.gameObject.active = false;
		
		// The eight status number texts are neither hidden nor placed here. StatusTextUpdate
		// further down is the first call made after they exist.
		for(var i = 0; i < 8; i++)
		{
			statusnumspr[i] = getInstantiate();
			statusnumspr[i].CalcCamera = CalcCamera.GetCamera;
			statusnumspr[i].SetCharacterSize(charsize);
		}
		
		itemnamespr = getInstantiate();
		itemnamespr.CalcCamera = CalcCamera.GetCamera;
		itemnamespr.SetCharacterSize(charsize);
		itemnamespr.transform.position = calcoffset(new Vector3(192+35, 480-(146+mTextYOffset),	onframe_distance));
		itemnamespr.Hide(true);
		itemnamespr.gameObject.active = false;
		
		//スクロール左右タッチ
		lefttouch_spr = ChangeMat(PackedSprite.Instantiate(etcPrefab));
		lefttouch_spr.CalcCamera = CalcCamera.GetCamera;
		// The left and right scroll touch areas share y 480-52 and floating_distance. They differ
		// only in x (64 and 402) and animation.
		lefttouch_spr.transform.position = calcoffset(new Vector3(64, (float)480-52, floating_distance));
		lefttouch_spr.PlayAnim((int)ANIM_.ItmTouchButtonLeft);
		lefttouch_spr.Hide(true);
		lefttouch_spr.gameObject.active = false;
		
		righttouch_spr = ChangeMat(PackedSprite.Instantiate(etcPrefab));
		righttouch_spr.CalcCamera = CalcCamera.GetCamera;
		righttouch_spr.transform.position = calcoffset(new Vector3(402, (float)480-52, floating_distance));
		righttouch_spr.PlayAnim((int)ANIM_.ItmTouchButtonRight);
		righttouch_spr.Hide(true);
		righttouch_spr.gameObject.active = false;
		
		// テキスト
		brandnametext = getInstantiate();
		brandnametext.CalcCamera = CalcCamera.GetCamera;
		brandnametext.SetCharacterSize(charsize);
		brandnametext.SetAnchor( SpriteText.Anchor_Pos.Upper_Center );
		brandnametext.SetAlignment( SpriteText.Alignment_Type.Center );
		brandnametext.Hide(true);
		brandnametext.gameObject.active = false;
		
		// 追加ダメージ(テキスト)
		atkaddtext = getInstantiate();
		atkaddtext.CalcCamera = CalcCamera.GetCamera;
		atkaddtext.SetCharacterSize(charsize);
		atkaddtext.SetAnchor( SpriteText.Anchor_Pos.Upper_Center );
		atkaddtext.SetAlignment( SpriteText.Alignment_Type.Center );
		atkaddtext.Hide(true);
		atkaddtext.gameObject.active = false;
		
		// 追加ガード(テキスト)
		defaddtext = getInstantiate();
		defaddtext.CalcCamera = CalcCamera.GetCamera;
		defaddtext.SetCharacterSize(charsize);
		defaddtext.SetAnchor( SpriteText.Anchor_Pos.Upper_Center );
		defaddtext.SetAlignment( SpriteText.Alignment_Type.Center );
		defaddtext.Hide(true);
		defaddtext.gameObject.active = false;
		
		// HP回復(テキスト)
		hpaddtext = getInstantiate();
		hpaddtext.CalcCamera = CalcCamera.GetCamera;
		hpaddtext.SetCharacterSize(charsize);
		hpaddtext.SetAnchor( SpriteText.Anchor_Pos.Upper_Center );
		hpaddtext.SetAlignment( SpriteText.Alignment_Type.Center );
		hpaddtext.Hide(true);
		hpaddtext.gameObject.active = false;

		// 勇敢ポイント(テキスト)
		bravetext = getInstantiate();
		bravetext.CalcCamera = CalcCamera.GetCamera;
		bravetext.SetCharacterSize(charsize);
		bravetext.SetAnchor( SpriteText.Anchor_Pos.Upper_Center );
		bravetext.SetAlignment( SpriteText.Alignment_Type.Center );
		bravetext.Hide(true);
		bravetext.gameObject.active = false;
		
		// ▲カテゴリ
		categorytext = getInstantiate();
		categorytext.CalcCamera = CalcCamera.GetCamera;
		categorytext.SetCharacterSize(charsize);
		categorytext.SetAnchor( SpriteText.Anchor_Pos.Upper_Center );
		categorytext.SetAlignment( SpriteText.Alignment_Type.Center );
		categorytext.Hide(true);
		categorytext.gameObject.active = false;
		
		// ▲特性
		abilitytext = getInstantiate();
		abilitytext.CalcCamera = CalcCamera.GetCamera;
		abilitytext.SetCharacterSize(charsize);
		abilitytext.SetAnchor( SpriteText.Anchor_Pos.Upper_Center );
		abilitytext.SetAlignment( SpriteText.Alignment_Type.Center );
		abilitytext.Hide(true);
		abilitytext.gameObject.active = false;
		
		// 説明
		help1text = getInstantiate();
		help1text.CalcCamera = CalcCamera.GetCamera;
		help1text.SetCharacterSize(charsize);
		// The same language test as isJP is written out here. Only non-Japanese help text gets a
		// maxWidth, taken from the already scaled mTextAreaWidth.
		if(Global.LanguageType != Global.eLanguageType.JA)
		{
			help1text.maxWidth = mTextAreaWidth;
		}
		help1text.Hide(true);
		help1text.gameObject.active = false;
		
		// 説明2
		help2text = getInstantiate();
		help2text.CalcCamera = CalcCamera.GetCamera;
		help2text.SetCharacterSize(charsize);
		if(Global.LanguageType != Global.eLanguageType.JA)
		{
			help2text.maxWidth = mTextAreaWidth;
		}
		help2text.Hide(true);
		help2text.gameObject.active = false;
		
		// エラーメッセージ
		errmessage = getInstantiate();
		errmessage.CalcCamera = CalcCamera.GetCamera;
		errmessage.SetCharacterSize(charsize);
		// The error message is anchored and aligned to the centre, at x 480 and just in front of
		// the error window's z of 13.98.
		errmessage.SetAnchor( SpriteText.Anchor_Pos.Middle_Center );
		errmessage.SetAlignment( SpriteText.Alignment_Type.Center );
		errmessage.transform.position = calcoffset(new Vector3(480, 480-(216+mTextYOffset),	13.97f));
		errmessage.Hide(true);
		errmessage.gameObject.active = false;
		
		scrbar_spr = ChangeMat(PackedSprite.Instantiate(etcPrefab));
		scrbar_spr.CalcCamera = CalcCamera.GetCamera;
		scrbar_spr.PlayAnim((int)ANIM_.ItmScrBarCenter);
		scrbar_spr.Hide(true);
		scrbar_spr.gameObject.active = false;
		
		scrtop_spr = ChangeMat(PackedSprite.Instantiate(etcPrefab));
		scrtop_spr.CalcCamera = CalcCamera.GetCamera;
		scrtop_spr.PlayAnim((int)ANIM_.ItmScrBarTop);
		scrtop_spr.Hide(true);
		scrtop_spr.gameObject.active = false;
		
		scrbtm_spr = PackedSprite.Instantiate(etcPrefab);
		scrbtm_spr.CalcCamera = CalcCamera.GetCamera;
		scrbtm_spr.PlayAnim((int)ANIM_.ItmScrBarBottom);
		scrbtm_spr.Hide(true);
		scrbtm_spr.gameObject.active = false;

		// The black screen uses the plate prefab stretched by a fixed non-uniform scale. It is
		// placed directly, not through calcoffset, with a TEXTURE_OFFSET anchor like the main
		// frame.
		blackscreen_spr = ChangeMat(PackedSprite.Instantiate(platePrefab));
		blackscreen_spr.CalcCamera = CalcCamera.GetCamera;
		blackscreen_spr.transform.localScale = new Vector3(85.375f, 96.0625f, 1.0f);
		blackscreen_spr.anchor = SpriteRoot.ANCHOR_METHOD.TEXTURE_OFFSET;
		blackscreen_spr.transform.position = new Vector3(0.5f, 0.5f, 13.990f);
		
		blackscreen_spr.SetColor( new Color( 0.5f, 0.5f, 0.5f, 1.0f ) );
		blackscreen_spr.PlayAnim((int)ANIM_.ItmBackscreen);
		blackscreen_spr.Hide(true);
		blackscreen_spr.gameObject.active = false;

		// ヘルプボタンスプライト
		helpbtn_spr = ChangeMat(PackedSprite.Instantiate(etcPrefab));
		helpbtn_spr.CalcCamera = CalcCamera.GetCamera;
		helpbtn_spr.transform.position = calcoffset(new Vector3(728, 4+0,	onframe_distance));
		
		// Non-Japanese text uses animation 72 in place of the named help-button animation.
		helpbtn_spr.PlayAnim((isJP == true) ? (int)ANIM_.CommonAllHelpBtn : 72);
		helpbtn_spr.Hide(false);

		// ヘルプ用スプライト
		PackedSprite helpwin_ppref = (PackedSprite)PackedSprite.LoadFromResource("Prefabs/UI/UI_Mingle/UI_MingleHelp");
		for(int i = 0; i < 13; i++)
		{
			helpwin_spr[i] = ChangeMat(PackedSprite.Instantiate((PackedSprite)helpwin_ppref));
			helpwin_spr[i].CalcCamera = CalcCamera.GetCamera;
			helpwin_spr[i].gameObject.active = false;
		}
		helpwin_ppref = null;
		
		for(int i = 0; i < 8; i++)
		{
			helpwintext[i] = getInstantiate();
			helpwintext[i].CalcCamera = CalcCamera.GetCamera;
			helpwintext[i].SetCharacterSize(charsize);
			helpwintext[i].gameObject.active = false;
		}
		
		ANIM_[] sortanimlist = {
			ANIM_.ItmSortHeadOff,
			ANIM_.ItmSortTopOff,
			ANIM_.ItmSortBtmOff,
			ANIM_.ItmSortOverOff,
			ANIM_.ItmSortShoeOff,
			ANIM_.ItmSortAccrOff,
			ANIM_.ItmSortFoodOff,
			ANIM_.ItmSortEtcOff,
			ANIM_.ITmSortAllOff,
		};
		// Nine sort plates are created at y 590, with x taken from sortbtnx. Only the last plate
		// (n == 8), the "all" sort, changes with language: non-Japanese uses animation 77.
		for(int n = 0; n < 9; n++)
		{
			SortPlateSpr[n] = PackedSprite.Instantiate(etcPrefab);
			SortPlateSpr[n].CalcCamera = CalcCamera.GetCamera;
			SortPlateSpr[n].transform.position = calcoffset(new Vector3(sortbtnx[n], 590.0f, 15.01f));
			if(n == 8)
			{
				if(isJP)
				{
					SortPlateSpr[n].PlayAnim((int)sortanimlist[n]);
				}
				else
				{
					SortPlateSpr[n].PlayAnim(77);
				}
			}
			else
			{
				SortPlateSpr[n].PlayAnim((int)sortanimlist[n]);
			}
			SortPlateSpr[n].Hide(false);
		}
		
		// The item lists are built here, after every sprite exists, because the text and box
		// updates that follow read them. The flag is reset first, and the two init calls run in
		// the order shown.
		Me_Work.flg = 0;
		Me_Work.ME_InitItemPstLst();//アイテム名位置リストを作る
		Me_Work.ME_InitItemLstPstData();//インデックス付きリストを作る	
		
		// Both update calls depend on the text objects created above, so they cannot move earlier
		// in this method.
		SyncTextUpdate();
		StatusTextUpdate();
		
		// The first entry of the current sort category is 9999 when that category has nothing.
		// Only otherwise is the selected item copied from the item list at that index.
		if(Me_Work.itmLstCtgr[(int)mSortKind, 0] != 9999)
		{
			Me_Work.selItem.Copy(Me_Work.itmLst[Me_Work.itmLstCtgr[(int)mSortKind, 0]]);
		}
		
		// setboxdraw runs after the selected item is chosen, so the boxes are drawn with it.
		setboxdraw();
		
		
		// フェードイン
		Global.CameraFade.StartFade(new Color(1.0f, 1.0f, 1.0f, 0.0f), 0.2f, FadeinDelegate );
		
		
		// All Instantiate calls that use these prefabs are done by now. Clearing the three fields
		// leaves no reference in them, so the following unload call can release these assets.
		etcPrefab = null;
		platePrefab = null;
		iconPrefab = null;
        Resources.UnloadUnusedAssets();
    }
}
