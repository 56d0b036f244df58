/*
 * Per-frame step procedures for a menu state machine run by PrcMgr: a title intro that slides
 * character sprites into place, a title screen with a blinking prompt, a role menu, and a network
 * handshake in which two peers settle who is parent and who is child. Each method either advances
 * within its procedure set with imgr.NextStep or switches to another set with SetProcsetCls,
 * sometimes pushing fade or disconnect layers on top. State moves between steps only through
 * shared static work fields: wkU16a, wkU16b, wkU16c, wkFX32a, wkFX32b, retrycount and
 * timeoutpickercount. Each _i method seeds these for the method that follows it. The choice
 * prc_NRM_Sel stores in wkU16a is read by prc_CHG_Sel and prc_CHG_Sel_Wait, so the selection step
 * must run before them.
 */
using UnityEngine;

public partial class UI_MiniGameResult : MonoBehaviour
{
	private partial class OtosuMenuObj
	{
		

        /// <summary>
        /// Closes the comm link before recording the DISCONNECTED error code, so a later error
        /// screen reads a code that matches a closed link. Then it advances within the current set.
        /// </summary>
        public static UI_MiniGameResult.RETPRC prc_NRM_Parent_Disconnect(UI_MiniGameResult.PrcMgr imgr)
        {
            CommRaw.GameKitControl.CommClose();
            MiscParam.GetMiscParam.CommErrCode = MiscParam.COMERR_.DISCONNECTED;
            imgr.NextStep();
            return UI_MiniGameResult.RETPRC.PRC_CONTINUE;
        }
        /// <summary>
        /// Variant that leaves the link open and the error code unchanged. It only advances.
        /// </summary>
        public static UI_MiniGameResult.RETPRC prc_NRM_Parent_Disconnect_NoEnd(UI_MiniGameResult.PrcMgr imgr)
        {
            imgr.NextStep();
            return UI_MiniGameResult.RETPRC.PRC_CONTINUE;
        }

        /// <summary>
        /// Sets up the tutorial screen once, then advances so this setup is not repeated next
        /// frame.
        /// </summary>
        public static UI_MiniGameResult.RETPRC prc_NRM_Main_i(UI_MiniGameResult.PrcMgr imgr)
        {
            SetMenuScreenTutorial();
            imgr.NextStep();
            return UI_MiniGameResult.RETPRC.PRC_CONTINUE;
        }
		/// <summary>
		/// The 960x640 rect from (1,1) makes the whole screen the tap target. The
		/// clicked-but-not-active test is the tap check every touch step here uses. ResetState
		/// clears the tap so the Title set does not see it again.
		/// </summary>
		public static UI_MiniGameResult.RETPRC prc_NRM_Main_multi(UI_MiniGameResult.PrcMgr imgr)
		{
			Rect rect = new Rect(1f, 1f, 960f, 640f);
			if (UI_MiniGameResult.mUITouch.isClickRect(rect) && !UI_MiniGameResult.mUITouch.isActiveRect(rect))
			{
				SoundManager.PlaySE(SoundManager.eSELabel.Menu_Msystem_execute);
				imgr.SetProcsetCls(cls_OtosuMenu_Title, null);
				imgr.PushLayer(prcset_OtosuMenu_FadeOutNormal);
				UI_MiniGameResult.mUITouch.ResetState();
			}
			return UI_MiniGameResult.RETPRC.PRC_CONTINUE;
		}

        /// <summary>
        /// Seeds a 30-frame countdown for prc_NRM_Main1_Wait. This is the only step here that
        /// returns PRC_RETRY instead of PRC_CONTINUE.
        /// </summary>
        public static UI_MiniGameResult.RETPRC prc_NRM_Main1_Wait_i(UI_MiniGameResult.PrcMgr imgr)
        {
            wkU16c = 30;
            imgr.NextStep();
            return UI_MiniGameResult.RETPRC.PRC_RETRY;
        }
        /// <summary>
        /// A tap skips the rest of the intro and jumps straight to the Title2 set. Otherwise wkU16c
        /// is tested before it is decremented, so from 30 the step advances on the 31st call, when
        /// it reads 0.
        /// </summary>
        public static UI_MiniGameResult.RETPRC prc_NRM_Main1_Wait(UI_MiniGameResult.PrcMgr imgr)
        {
			Rect rect = new Rect(1f, 1f, 960f, 640f);
			if (UI_MiniGameResult.mUITouch.isClickRect(rect) && !UI_MiniGameResult.mUITouch.isActiveRect(rect))
			{
				imgr.SetProcsetCls(cls_OtosuMenu_Title2, null);
				UI_MiniGameResult.mUITouch.ResetState();
				return UI_MiniGameResult.RETPRC.PRC_CONTINUE;
			}
            if (wkU16c == 0)
            {
                imgr.NextStep();
            }
            wkU16c--;
            return UI_MiniGameResult.RETPRC.PRC_CONTINUE;
        }

		/// <summary>
		/// Builds one sprite per entry of TitleCharaAn. TitleCharapb, tcharasposx, tcharasposy and
		/// tcharaposz are indexed by the same i, so each must be at least as long. Depth is
		/// mainframe_distance minus the character's own z, and calcoffset maps the screen
		/// coordinates to a world position. Assets are unloaded after each character, once the
		/// local prefab reference is dropped.
		/// </summary>
		public static UI_MiniGameResult.RETPRC prc_NRM_Main1_i(UI_MiniGameResult.PrcMgr imgr)
		{
			OtosuMenuObj.SetMenuScreenTitle();
			buttonbase_spr = new PackedSprite[OtosuMenuObj.TitleCharaAn.Length];
			for (int i = 0; i < OtosuMenuObj.TitleCharaAn.Length; i++)
			{
				PackedSprite cpack = PackedSprite.LoadFromResource(OtosuMenuObj.prefabbase + OtosuMenuObj.TitleCharapb[i]);
				buttonbase_spr[i] = PackedSprite.Instantiate(cpack);
				buttonbase_spr[i].CalcCamera = CalcCamera.GetCamera;
				buttonbase_spr[i].PlayAnim(OtosuMenuObj.TitleCharaAn[i]);
				buttonbase_spr[i].transform.position = UI_MiniGameResult.calcoffset(new Vector3((float)OtosuMenuObj.tcharasposx[i], (float)OtosuMenuObj.tcharasposy[i], OtosuMenuObj.mainframe_distance - OtosuMenuObj.tcharaposz[i]));
				buttonbase_spr[i].Hide(false);
				cpack = null;
				Resources.UnloadUnusedAssets();
			}
			// All three title buttons come from one MbsTitle prefab and differ only in animation
			// index and position. Buttons 0 and 2 pick their animation by isJP. They start hidden,
			// and prc_NRM_MainTitle_i reveals them.
			PackedSprite packedSprite = PackedSprite.LoadFromResource("prefabs/UI/UI_Mbs/MbsTitle");
			OtosuMenuObj.button_spr = new PackedSprite[3];
			OtosuMenuObj.button_spr[0] = PackedSprite.Instantiate(packedSprite);
			OtosuMenuObj.button_spr[0].CalcCamera = CalcCamera.GetCamera;
			OtosuMenuObj.button_spr[0].PlayAnim((!UI_MiniGameResult.isJP) ? 4 : 1);
			OtosuMenuObj.button_spr[0].transform.position = UI_MiniGameResult.calcoffset(new Vector3(346f, 522f, 15.7f));
			OtosuMenuObj.button_spr[0].Hide(true);
			OtosuMenuObj.button_spr[1] = PackedSprite.Instantiate(packedSprite);
			OtosuMenuObj.button_spr[1].CalcCamera = CalcCamera.GetCamera;
			OtosuMenuObj.button_spr[1].PlayAnim(0);
			OtosuMenuObj.button_spr[1].transform.position = UI_MiniGameResult.calcoffset(new Vector3(126f, 506f, 15.8f));
			OtosuMenuObj.button_spr[1].Hide(true);
			OtosuMenuObj.button_spr[2] = PackedSprite.Instantiate(packedSprite);
			OtosuMenuObj.button_spr[2].CalcCamera = CalcCamera.GetCamera;
			OtosuMenuObj.button_spr[2].PlayAnim((!UI_MiniGameResult.isJP) ? 3 : 2);
			OtosuMenuObj.button_spr[2].transform.position = UI_MiniGameResult.calcoffset(new Vector3(206f, 42f, 15.85f));
			OtosuMenuObj.button_spr[2].Hide(true);
			packedSprite = null;
			Resources.UnloadUnusedAssets();
			// wkFX32a is the vertical offset prc_NRM_MainTitle_i adds if it has to create the
			// buttons itself. wkFX32b is the intro frame counter that prc_NRM_Main1 counts down
			// from FRAME_UNTIL_UP.
			wkFX32a = -512f;
			wkFX32b = OtosuMenuObj.FRAME_UNTIL_UP;
			imgr.NextStep();
			return UI_MiniGameResult.RETPRC.PRC_CONTINUE;
		}
		/// <summary>
		/// Runs the intro slide each frame. A tap skips to Title2 before anything moves.
		/// </summary>
		public static UI_MiniGameResult.RETPRC prc_NRM_Main1(UI_MiniGameResult.PrcMgr imgr)
		{
			Rect rect = new Rect(1f, 1f, 960f, 640f);
			if (UI_MiniGameResult.mUITouch.isClickRect(rect) && !UI_MiniGameResult.mUITouch.isActiveRect(rect))
			{
				imgr.SetProcsetCls(cls_OtosuMenu_Title2, null);
				UI_MiniGameResult.mUITouch.ResetState();
				return UI_MiniGameResult.RETPRC.PRC_CONTINUE;
			}
            // The counter is clamped at 0 before positions are computed. On the last frame the
            // easing therefore lands exactly on its end value instead of overshooting.
            if (wkFX32b < 0f)
            {
                wkFX32b = 0f;
            }
			for (int i = 0; i < OtosuMenuObj.TitleCharaAn.Length; i++)
			{
				// The first two characters slide horizontally and the rest slide vertically. Each
				// group has its own time window within the countdown.
				if (i < 2)
				{
                    // x = sposx + distx * sin((FRAME_UNTIL_SHUJINKO - b) * pi/2 /
                    // FRAME_UNTIL_SHUJINKO). As b falls from FRAME_UNTIL_SHUJINKO to 0, the sine
                    // rises from 0 to 1, easing out toward sposx + distx. At the halfway point the
                    // sprite has covered sin(pi/4), about 70.7%, of distx.
                    if (wkFX32b < (float)OtosuMenuObj.FRAME_UNTIL_SHUJINKO)
                    {
                        float num = (float)OtosuMenuObj.tcharasposx[i] + (float)OtosuMenuObj.tcharadistx[i] * Mathf.Sin((float)((float)OtosuMenuObj.FRAME_UNTIL_SHUJINKO - wkFX32b) * 1.57079637f / OtosuMenuObj.FRAME_UNTIL_SHUJINKO);
                        buttonbase_spr[i].transform.position = UI_MiniGameResult.calcoffset(new Vector3(num, (float)OtosuMenuObj.tcharasposy[i], OtosuMenuObj.mainframe_distance - OtosuMenuObj.tcharaposz[i]));
                    }
				}
                else
                {
                    // y = sposy + disty * sin((90 - (b - FRAME_ENEMY_STOP)) * pi/2 / 90). This is
                    // a 90-frame ease that reaches sposy + disty when b reaches FRAME_ENEMY_STOP.
                    // While b is above FRAME_ENEMY_STOP + 90 the angle is negative, so the sprite
                    // sits on the opposite side of sposy. Once b is at or below FRAME_ENEMY_STOP,
                    // these sprites stop updating.
                    if (wkFX32b > (float)OtosuMenuObj.FRAME_ENEMY_STOP)
                    {
                        float num2 = (float)OtosuMenuObj.tcharasposy[i] + (float)OtosuMenuObj.tcharadisty[i] * Mathf.Sin((90f - (wkFX32b - (float)OtosuMenuObj.FRAME_ENEMY_STOP)) * 1.57079637f / 90f);
                        buttonbase_spr[i].transform.position = UI_MiniGameResult.calcoffset(new Vector3((float)OtosuMenuObj.tcharasposx[i], num2, OtosuMenuObj.mainframe_distance - OtosuMenuObj.tcharaposz[i]));
                    }
                }
			}
            // The test comes before the decrement, so the frame that reaches 0 still draws the
            // final positions before the step advances.
            if (wkFX32b <= 0f)
            {
                imgr.NextStep();
            }
            // Subtracting 60 * deltaTime keeps the counter in 60 fps frame units at any real frame
            // rate. For example, at 30 fps it drops by 2 per call.
            wkFX32b -= 60f * Time.deltaTime;
			return UI_MiniGameResult.RETPRC.PRC_CONTINUE;
		}
        /// <summary>
        /// wkFX32a = 256 becomes the button offset if prc_NRM_MainTitle_i later has to create the
        /// buttons.
        /// </summary>
        public static UI_MiniGameResult.RETPRC prc_NRM_Main2_i(UI_MiniGameResult.PrcMgr imgr)
        {
            wkU16a = 5;
            wkFX32a = 256f;
            wkFX32b = 2f;
            imgr.NextStep();
            return UI_MiniGameResult.RETPRC.PRC_CONTINUE;
        }
		/// <summary>
		/// The white overlay is set on every call. Both branches advance, so this step lasts one
		/// frame. The tap branch differs only in clearing the touch, so the tap does not carry into
		/// the next step.
		/// </summary>
		public static UI_MiniGameResult.RETPRC prc_NRM_Main2(UI_MiniGameResult.PrcMgr imgr)
		{
			Rect rect = new Rect(1f, 1f, 960f, 640f);
            Global.CameraFade.SetScreenOverlayColor(new Color(1f, 1f, 1f, 1f));
			if (UI_MiniGameResult.mUITouch.isClickRect(rect) && !UI_MiniGameResult.mUITouch.isActiveRect(rect))
			{
				UI_MiniGameResult.mUITouch.ResetState();
				imgr.NextStep();
				return UI_MiniGameResult.RETPRC.PRC_CONTINUE;
			}
			imgr.NextStep();
			return UI_MiniGameResult.RETPRC.PRC_CONTINUE;
		}

		/// <summary>
		/// Jumps to the Title2 set without changing any work field.
		/// </summary>
		public static UI_MiniGameResult.RETPRC prc_CHG_Title2(UI_MiniGameResult.PrcMgr imgr)
        {
            imgr.SetProcsetCls(cls_OtosuMenu_Title2, null);
            return UI_MiniGameResult.RETPRC.PRC_CONTINUE;
        }

		/// <summary>
		/// Places every character at the end position of the intro easing (full distx or disty).
		/// The title layout is therefore the same whether the intro ran to the end or was skipped
		/// by a tap.
		/// </summary>
		public static UI_MiniGameResult.RETPRC prc_NRM_MainTitle_i(UI_MiniGameResult.PrcMgr imgr)
		{
			for (int i = 0; i < OtosuMenuObj.TitleCharaAn.Length; i++)
			{
				if (i < 2)
				{
					float num = (float)OtosuMenuObj.tcharasposx[i] + (float)OtosuMenuObj.tcharadistx[i];
					buttonbase_spr[i].transform.position = UI_MiniGameResult.calcoffset(new Vector3(num, (float)OtosuMenuObj.tcharasposy[i], OtosuMenuObj.mainframe_distance - OtosuMenuObj.tcharaposz[i]));
				}
				else
				{
					float num2 = (float)OtosuMenuObj.tcharasposy[i] + (float)OtosuMenuObj.tcharadisty[i];
					buttonbase_spr[i].transform.position = UI_MiniGameResult.calcoffset(new Vector3((float)OtosuMenuObj.tcharasposx[i], num2, OtosuMenuObj.mainframe_distance - OtosuMenuObj.tcharaposz[i]));
				}
			}
			// g_bSkipTitle is set here. wkU16a = 220 starts the blink counter read by
			// prc_NRM_MainTitle.
			Global.CameraFade.SetScreenOverlayColor(new Color(1f, 1f, 1f, 1f));
			g_bSkipTitle = true;
			wkU16a = 220;
			// button_spr is null if prc_NRM_Main1_i never ran, so the buttons are created here.
			// Buttons 0 and 1 are first placed with the wkFX32a offset, and those positions are
			// overwritten below.
			if (OtosuMenuObj.button_spr == null)
			{
				PackedSprite packedSprite = PackedSprite.LoadFromResource("prefabs/UI/UI_Mbs/MbsTitle");
				OtosuMenuObj.button_spr = new PackedSprite[3];
				OtosuMenuObj.button_spr[0] = PackedSprite.Instantiate(packedSprite);
				OtosuMenuObj.button_spr[0].CalcCamera = CalcCamera.GetCamera;
				OtosuMenuObj.button_spr[0].PlayAnim((!UI_MiniGameResult.isJP) ? 4 : 1);
				OtosuMenuObj.button_spr[0].transform.position = UI_MiniGameResult.calcoffset(new Vector3(346f, 522f + wkFX32a, 15.7f));
				OtosuMenuObj.button_spr[0].Hide(false);
				OtosuMenuObj.button_spr[1] = PackedSprite.Instantiate(packedSprite);
				OtosuMenuObj.button_spr[1].CalcCamera = CalcCamera.GetCamera;
				OtosuMenuObj.button_spr[1].PlayAnim(0);
				OtosuMenuObj.button_spr[1].transform.position = UI_MiniGameResult.calcoffset(new Vector3(126f, 506f + wkFX32a, 15.8f));
				OtosuMenuObj.button_spr[1].Hide(false);
				OtosuMenuObj.button_spr[2] = PackedSprite.Instantiate(packedSprite);
				OtosuMenuObj.button_spr[2].CalcCamera = CalcCamera.GetCamera;
				OtosuMenuObj.button_spr[2].PlayAnim((!UI_MiniGameResult.isJP) ? 3 : 2);
				OtosuMenuObj.button_spr[2].transform.position = UI_MiniGameResult.calcoffset(new Vector3(206f, 42f, 15.85f));
				OtosuMenuObj.button_spr[2].Hide(false);
				packedSprite = null;
				Resources.UnloadUnusedAssets();
			}
			else
			{
				OtosuMenuObj.button_spr[0].Hide(false);
				OtosuMenuObj.button_spr[1].Hide(false);
				OtosuMenuObj.button_spr[2].Hide(false);
			}
			// Both paths end with buttons 0 and 1 at fixed positions, which overrides any wkFX32a
			// offset used during creation. Button 2 keeps the position it was given when created.
			OtosuMenuObj.button_spr[0].transform.position = UI_MiniGameResult.calcoffset(new Vector3(346f, 522f, 15.7f));
			OtosuMenuObj.button_spr[1].transform.position = UI_MiniGameResult.calcoffset(new Vector3(126f, 506f, 15.8f));
			SoundManager.PlayStream(SoundManager.eStreamLabel.STRM_MC_01);
			imgr.NextStep();
			return UI_MiniGameResult.RETPRC.PRC_CONTINUE;
		}
		/// <summary>
		/// Blinks button 0 while waiting for a tap.
		/// </summary>
		public static UI_MiniGameResult.RETPRC prc_NRM_MainTitle(UI_MiniGameResult.PrcMgr imgr)
		{
			Rect rect = new Rect(1f, 1f, 960f, 640f);
			// Button 0 stays steady while wkU16a is 210 or more, which is about the first 10
			// frames from 220. After that it is hidden whenever wkU16a % 30 is 21 to 29. That is 9
			// of every 30 frames, for example hidden at 209, shown at 200.
			if (wkU16a < 210)
			{
				if (wkU16a % 30 > 20)
				{
					OtosuMenuObj.button_spr[0].Hide(true);
				}
				else
				{
					OtosuMenuObj.button_spr[0].Hide(false);
				}
			}
			// The counter moves before the tap check, so a frame that ends in a tap still advances
			// the blink.
			wkU16a--;
			if (UI_MiniGameResult.mUITouch.isClickRect(rect) && !UI_MiniGameResult.mUITouch.isActiveRect(rect))
			{
				SoundManager.PlaySE(SoundManager.eSELabel.SE_baybadge_menu_execute);
				UI_MiniGameResult.mUITouch.ResetState();
				imgr.NextStep();
				return UI_MiniGameResult.RETPRC.PRC_CONTINUE;
			}
			// When the counter reaches 0 it is reloaded with PARENT_LIFE_TIME, so the blink keeps
			// cycling for as long as no tap comes.
			if (wkU16a == 0)
			{
				wkU16a = PARENT_LIFE_TIME;
			}
			return UI_MiniGameResult.RETPRC.PRC_CONTINUE;
		}

		/// <summary>
		/// Enters the role-selection set.
		/// </summary>
		public static UI_MiniGameResult.RETPRC prc_CHG_SelRole(UI_MiniGameResult.PrcMgr imgr)
		{
			imgr.SetProcsetCls(cls_OtosuMenu_SelRole, null);
			return UI_MiniGameResult.RETPRC.PRC_CONTINUE;
		}
		public static UI_MiniGameResult.RETPRC prc_NRM_Sel_i(UI_MiniGameResult.PrcMgr imgr)
		{
			OtosuMenuObj.SetMenuScreen(UI_MiniGameResult.OtosuMenuObj.MENUSCRKIND.SelRole);
			SoundManager.PlayBGM(SoundManager.eBGMLabel.B11);
			// ushort.MaxValue marks that no role is chosen yet. prc_CHG_Sel has no case for this
			// value, so it does nothing until prc_NRM_Sel stores a real code.
			wkU16a = ushort.MaxValue;
			imgr.NextStep();
			return UI_MiniGameResult.RETPRC.PRC_CONTINUE;
		}
		/// <summary>
		/// Polls the four role buttons, where index 0 is the small 94x62 button and 1 to 3 are
		/// 612x104. The loop index is cast to SELROLEBTNKIND and also indexes button_spr and the
		/// SelRoleBtn tables, so button_spr needs at least four entries when this runs.
		/// </summary>
		public static UI_MiniGameResult.RETPRC prc_NRM_Sel(UI_MiniGameResult.PrcMgr imgr)
		{
			for (int i = 0; i < 4; i++)
			{
				int width = (i == 0) ? 94 : 612;
				int height = (i == 0) ? 62 : 104;
				Rect rect = UI_MiniGameResult.calctouchoffset(new Rect((float)UI_MiniGameResult.OtosuMenuObj.SelRoleBtnX[i], (float)UI_MiniGameResult.OtosuMenuObj.SelRoleBtnY[i], (float)width, (float)height));
				if (UI_MiniGameResult.mUITouch.isClickRect(rect))
				{
					if (!UI_MiniGameResult.mUITouch.isActiveRect(rect))
					{
						// Stores a code in wkU16a for prc_CHG_Sel: Close gives 10, Parent 1, Child
						// 2, Practice 3. Each code also picks its sound effect: cancel for Close,
						// execute for the others.
						UI_MiniGameResult.OtosuMenuObj.SELROLEBTNKIND selrolebtnkind = (UI_MiniGameResult.OtosuMenuObj.SELROLEBTNKIND)i;
						switch (selrolebtnkind)
						{
						case UI_MiniGameResult.OtosuMenuObj.SELROLEBTNKIND.Close:
							wkU16a = 10;
							SoundManager.PlaySE(SoundManager.eSELabel.SE_baybadge_menu_cancel);
							break;
						case UI_MiniGameResult.OtosuMenuObj.SELROLEBTNKIND.Parent:
							wkU16a = 1;
							SoundManager.PlaySE(SoundManager.eSELabel.SE_baybadge_menu_execute);
							break;
						case UI_MiniGameResult.OtosuMenuObj.SELROLEBTNKIND.Child:
							wkU16a = 2;
							SoundManager.PlaySE(SoundManager.eSELabel.SE_baybadge_menu_execute);
							break;
						case UI_MiniGameResult.OtosuMenuObj.SELROLEBTNKIND.Practice:
							wkU16a = 3;
							SoundManager.PlaySE(SoundManager.eSELabel.SE_baybadge_menu_execute);
							break;
						default:
							break;
                        }
						// After a tap the button goes back to its normal animation. The step
						// returns at once, so later buttons are not processed on that frame.
						UI_MiniGameResult.OtosuMenuObj.button_spr[i].PlayAnim(UI_MiniGameResult.isJP ? UI_MiniGameResult.OtosuMenuObj.SelRoleBtnP[i] : UI_MiniGameResult.OtosuMenuObj.SelRoleBtnPE[i]);
						UI_MiniGameResult.mUITouch.ResetState();
						imgr.NextStep();
						return UI_MiniGameResult.RETPRC.PRC_CONTINUE;
					}
					// While the rect is clicked and still active, the PO/POE animation is shown.
					// Otherwise the plain P/PE animation is shown. Japanese or English tables are
					// chosen by isJP.
					UI_MiniGameResult.OtosuMenuObj.button_spr[i].PlayAnim(UI_MiniGameResult.isJP ? UI_MiniGameResult.OtosuMenuObj.SelRoleBtnPO[i] : UI_MiniGameResult.OtosuMenuObj.SelRoleBtnPOE[i]);
				}
				else
				{
					UI_MiniGameResult.OtosuMenuObj.button_spr[i].PlayAnim(UI_MiniGameResult.isJP ? UI_MiniGameResult.OtosuMenuObj.SelRoleBtnP[i] : UI_MiniGameResult.OtosuMenuObj.SelRoleBtnPE[i]);
				}
			}
			return UI_MiniGameResult.RETPRC.PRC_CONTINUE;
		}

		/// <summary>
		/// Acts on the code in wkU16a. Codes 1 and 2 open or search for a room and reset the
		/// handshake sub-state and the timeout before advancing to the wait step.
		/// </summary>
		public static UI_MiniGameResult.RETPRC prc_CHG_Sel(UI_MiniGameResult.PrcMgr imgr)
		{
			switch (wkU16a)
			{
			// Reached from Close through the 10 then 11 fade states. It sets req_next to MAINMENU
			// and does not advance.
			case 0:
				req_next = UI_MiniGameResult.OTOSUMENU_REQ_.MAINMENU;
				UI_MiniGameResult.mUITouch.ResetState();
				return UI_MiniGameResult.RETPRC.PRC_CONTINUE;
			case 1:
				CommRaw.GameKitControl.CommOpenRoom();
				wkU16b = 0;
				OtosuMenuObj.timeoutpickercount = 0f;
				imgr.NextStep();
				break;
			case 2:
				CommRaw.GameKitControl.CommSearchParent();
				wkU16b = 0;
				OtosuMenuObj.timeoutpickercount = 0f;
				imgr.NextStep();
				break;
			// Practice skips networking entirely. It sets ID_PRACTICE as the round number, 3 as
			// the player count, and requests BAYBADGE1P.
			case 3:
				MiscParam.GetMiscParam.OtosuGame_Single_RoundNum = (ushort)OtosuMenuObj.ID_PRACTICE;
				MiscParam.GetMiscParam.TusinMenu_Num_Player = 3;
				req_next = UI_MiniGameResult.OTOSUMENU_REQ_.BAYBADGE1P;
				break;
			// Starts a 0.2 s white fade with FadeoutDelegate as its end callback, then waits in
			// state 11. Close therefore takes at least three calls: 10, then 11 until isFadeing is
			// false, then 0.
			case 10:
				isFadeing = true;
				Global.CameraFade.StartFade(new Color(1f, 1f, 1f, 1f), 0.2f, new CameraFade.FadeEndDelegate(OtosuMenuObj.FadeoutDelegate));
				wkU16a = 11;
				break;
			case 11:
				if (!isFadeing)
				{
					wkU16a = 0;
				}
				break;
			}
			return UI_MiniGameResult.RETPRC.PRC_CONTINUE;
		}
		/// <summary>
		/// Handshake driven by wkU16b. State 0 waits for the picker. States 10 to 12 run the parent
		/// side and 20 to 22 the child side. A peer can cross between 10 and 20 as roles are
		/// settled.
		/// </summary>
		public static UI_MiniGameResult.RETPRC prc_CHG_Sel_Wait(UI_MiniGameResult.PrcMgr imgr)
		{
			switch (wkU16b)
			{
			case 0:
				switch (CommRaw.GameKitControl.GetPickerState())
				{
				// Picker state 1 means a connection. The player count is recorded and isStateGet
				// is cleared. Code 1 from the menu starts on the parent side in state 10, and any
				// other code starts on the child side in state 20.
				case 1:
					SoundManager.PlaySE(SoundManager.eSELabel.SE_baybadge_menu_execute);
					OtosuMenuObj.memberinfo.member_count = (ushort)CommRaw.GameKitControl.GetPlayerNum();
					isStateGet = false;
					if (wkU16a == 1)
					{
						wkU16b = 10;
                        OtosuMenuObj.retrycount = 0f;
						CommRaw.GameKitControl.SendPickerKindParent();
                        OtosuMenuObj.timeoutpickercount = 0f;
					}
					else
					{
						wkU16b = 20;
                        OtosuMenuObj.retrycount = 0f;
                        CommRaw.GameKitControl.SendPickerKindChild();
                        OtosuMenuObj.timeoutpickercount = 0f;
                    }
					break;
				// Picker state -1 returns to role selection with disconnect and fade layers
				// pushed. Any other picker value keeps waiting, and state 0 has no timeout of its
				// own.
				case -1:
                    SoundManager.PlaySE(SoundManager.eSELabel.SE_baybadge_menu_cancel);
                    imgr.SetProcsetCls(cls_OtosuMenu_SelRole, null);
					imgr.PushLayer(prcset_OtosuMenu_Parent_Disconnect);
					imgr.PushLayer(prcset_OtosuMenu_FadeOutNormal);
					break;
				}
				return UI_MiniGameResult.RETPRC.PRC_CONTINUE;
			case 10:
			{
				CommRaw.GameKitControl.PlayerKind playerKind = CommRaw.GameKitControl.CheckPickerKindParent();
				switch (playerKind)
				{
				// The other peer also reports a parent request. This side sends its data and moves
				// to 11 to wait for PARENT.
				case CommRaw.GameKitControl.PlayerKind.PARENTREQ:
					OtosuMenuObj.retrycount = 0f;
					CommRaw.GameKitControl.PickerSendMyData();
					wkU16b = 11;
					break;
				case CommRaw.GameKitControl.PlayerKind.CHILDREQ:
					OtosuMenuObj.retrycount = 0f;
                    CommRaw.GameKitControl.SendPickerKindChild();
                    wkU16b = 20;
					break;
				// On CONCLUTION each peer flips a coin independently, and a flip moves it to the
				// child side. The sides differ after one round with probability 1/2, since both
				// peers flipping together just swaps them and meets CONCLUTION again.
				case CommRaw.GameKitControl.PlayerKind.CONCLUTION:
					if (Random.Range(0, 2) == 0)
					{
						OtosuMenuObj.retrycount = 0f;
						wkU16b = 20;
                        CommRaw.GameKitControl.SendPickerKindChild();
                    }
                    break;
				// Sending the comm state and setting isStateGet here lets state 11 or 12 accept
				// PARENTFIX later.
				case CommRaw.GameKitControl.PlayerKind.PARENT:
					OtosuMenuObj.retrycount = 0f;
					wkU16b = 12;
					CommRaw.GameKitControl.CommStateSend(true);
					isStateGet = true;
					break;
				// A disconnect ends the handshake. It closes the link, records DISCONNECTED, and
				// goes to the Error2 set with the child-disconnect and fade layers.
				case CommRaw.GameKitControl.PlayerKind.DISCONNECTED:
					CommRaw.GameKitControl.CommClose();
					MiscParam.GetMiscParam.CommErrCode = MiscParam.COMERR_.DISCONNECTED;
					imgr.SetProcsetCls(cls_OtosuMenu_Error2, null);
					imgr.PushLayer(prcset_OtosuMenu_Child_Disconnect);
					imgr.PushLayer(prcset_OtosuMenu_FadeOutNormal);
					return UI_MiniGameResult.RETPRC.PRC_CONTINUE;
                case CommRaw.GameKitControl.PlayerKind.NOTMATCH:
                    break;
                case CommRaw.GameKitControl.PlayerKind.OTHERPACKET:
                    SoundManager.PlaySE(SoundManager.eSELabel.SE_baybadge_menu_cancel);
                    imgr.SetProcsetCls(cls_OtosuMenu_SelRole, null);
                    imgr.PushLayer(prcset_OtosuMenu_Parent_Disconnect);
                    imgr.PushLayer(prcset_OtosuMenu_FadeOutNormal);
                    break;
                }
						// These lines also run after most switch cases above, including ones that
						// changed wkU16b. The parent claim is resent every 2 s of accumulated
						// deltaTime.
						OtosuMenuObj.retrycount += Time.deltaTime;
				if (OtosuMenuObj.retrycount >= 2f)
				{
					CommRaw.GameKitControl.SendPickerKindParent();
					OtosuMenuObj.retrycount = 0f;
				}
				// timeoutpickercount is not reset when moving from 20 to 10, so one 20 s budget
				// covers all role flips. Only states 10 and 20 advance it.
				OtosuMenuObj.timeoutpickercount += Time.deltaTime;
				if (OtosuMenuObj.timeoutpickercount >= 20f)
				{
					CommRaw.GameKitControl.CommClose();
					MiscParam.GetMiscParam.CommErrCode = MiscParam.COMERR_.DISCONNECTED;
					imgr.SetProcsetCls(cls_OtosuMenu_Error2, null);
					imgr.PushLayer(prcset_OtosuMenu_Child_Disconnect);
					imgr.PushLayer(prcset_OtosuMenu_FadeOutNormal);
					return UI_MiniGameResult.RETPRC.PRC_CONTINUE;
				}
				break;
			}
			case 11:
			{
				// Waits for PARENT and then PARENTFIX. PARENTFIX is ignored unless PARENT was seen
				// first and set isStateGet.
				CommRaw.GameKitControl.PlayerKind playerKind = CommRaw.GameKitControl.CheckPickerKindParent();
				switch (playerKind)
				{
				case CommRaw.GameKitControl.PlayerKind.PARENT:
					OtosuMenuObj.retrycount = 0f;
					wkU16b = 12;
					CommRaw.GameKitControl.CommStateSend(true);
					isStateGet = true;
					break;
				case CommRaw.GameKitControl.PlayerKind.DISCONNECTED:
					CommRaw.GameKitControl.CommClose();
					MiscParam.GetMiscParam.CommErrCode = MiscParam.COMERR_.DISCONNECTED;
					imgr.SetProcsetCls(cls_OtosuMenu_Error2, null);
					imgr.PushLayer(prcset_OtosuMenu_Child_Disconnect);
					imgr.PushLayer(prcset_OtosuMenu_FadeOutNormal);
					return UI_MiniGameResult.RETPRC.PRC_CONTINUE;
				case CommRaw.GameKitControl.PlayerKind.PARENTFIX:
					if (isStateGet)
					{
						imgr.SetProcsetCls(cls_OtosuMenu_Parent_WaitStart, null);
					}
					break;
                case CommRaw.GameKitControl.PlayerKind.NOTMATCH:
                    break;
                case CommRaw.GameKitControl.PlayerKind.OTHERPACKET:
                    SoundManager.PlaySE(SoundManager.eSELabel.SE_baybadge_menu_cancel);
                    imgr.SetProcsetCls(cls_OtosuMenu_SelRole, null);
                    imgr.PushLayer(prcset_OtosuMenu_Parent_Disconnect);
                    imgr.PushLayer(prcset_OtosuMenu_FadeOutNormal);
                    break;
                }
						// Resends this side's data every 2 s while waiting. States 11 and 12 have
						// no 20 s timeout.
						OtosuMenuObj.retrycount += Time.deltaTime;
				if (OtosuMenuObj.retrycount >= 2f)
				{
					OtosuMenuObj.retrycount = 0f;
					CommRaw.GameKitControl.PickerSendMyData();
				}
				break;
			}
			case 12:
			{
				// After sending the state, a fresh PARENT sends the handshake back to 11 to resend
				// data. PARENTFIX moves on to the Parent_WaitStart set without checking
				// isStateGet.
				CommRaw.GameKitControl.PlayerKind playerKind = CommRaw.GameKitControl.CheckPickerKindParent();
				switch (playerKind)
				{
				case CommRaw.GameKitControl.PlayerKind.PARENT:
					OtosuMenuObj.retrycount = 0f;
					wkU16b = 11;
					CommRaw.GameKitControl.PickerSendMyData();
					break;
				case CommRaw.GameKitControl.PlayerKind.PARENTFIX:
					imgr.SetProcsetCls(cls_OtosuMenu_Parent_WaitStart, null);
					break;
				case CommRaw.GameKitControl.PlayerKind.DISCONNECTED:
					CommRaw.GameKitControl.CommClose();
					MiscParam.GetMiscParam.CommErrCode = MiscParam.COMERR_.DISCONNECTED;
					imgr.SetProcsetCls(cls_OtosuMenu_Error2, null);
					imgr.PushLayer(prcset_OtosuMenu_Child_Disconnect);
					imgr.PushLayer(prcset_OtosuMenu_FadeOutNormal);
					return UI_MiniGameResult.RETPRC.PRC_CONTINUE;
                case CommRaw.GameKitControl.PlayerKind.NOTMATCH:
                    break;
                }
						// Resends the comm state every 2 s until PARENTFIX or a disconnect
						// arrives.
						OtosuMenuObj.retrycount += Time.deltaTime;
				if (OtosuMenuObj.retrycount >= 2f)
				{
					OtosuMenuObj.retrycount = 0f;
					CommRaw.GameKitControl.CommStateSend(true);
				}
				break;
			}
			case 20:
			{
				// Mirror of state 10 for the child side. Unlike state 10, it has no case for
				// OTHERPACKET.
				CommRaw.GameKitControl.PlayerKind playerKind = CommRaw.GameKitControl.CheckPickerKindChild();
				switch (playerKind)
				{
				case CommRaw.GameKitControl.PlayerKind.CHILDREQ:
					OtosuMenuObj.retrycount = 0f;
					CommRaw.GameKitControl.PickerSendMyData();
					wkU16b = 21;
					break;
				case CommRaw.GameKitControl.PlayerKind.PARENTREQ:
					OtosuMenuObj.retrycount = 0f;
					CommRaw.GameKitControl.SendPickerKindParent();
					wkU16b = 10;
                    break;
                // A coin flip moves this peer to the parent side, with the same 1/2 chance per
                // round as in state 10.
                case CommRaw.GameKitControl.PlayerKind.CONCLUTION:
                    if (Random.Range(0, 2) == 0)
                    {
                        OtosuMenuObj.retrycount = 0f;
                        wkU16b = 10;
                        CommRaw.GameKitControl.SendPickerKindParent();
                    }
                    break;
                case CommRaw.GameKitControl.PlayerKind.CHILD:
					OtosuMenuObj.retrycount = 0f;
					wkU16b = 22;
					CommRaw.GameKitControl.CommStateSend(true);
					isStateGet = true;
					break;
				case CommRaw.GameKitControl.PlayerKind.DISCONNECTED:
					CommRaw.GameKitControl.CommClose();
					MiscParam.GetMiscParam.CommErrCode = MiscParam.COMERR_.DISCONNECTED;
					imgr.SetProcsetCls(cls_OtosuMenu_Error2, null);
					imgr.PushLayer(prcset_OtosuMenu_Child_Disconnect);
					imgr.PushLayer(prcset_OtosuMenu_FadeOutNormal);
					return UI_MiniGameResult.RETPRC.PRC_CONTINUE;
                case CommRaw.GameKitControl.PlayerKind.NOTMATCH:
                    break;
                }
						// Resends the child claim every 2 s and shares the single 20 s budget with
						// state 10.
						OtosuMenuObj.retrycount += Time.deltaTime;
				if (OtosuMenuObj.retrycount >= 2f)
				{
					CommRaw.GameKitControl.SendPickerKindChild();
					OtosuMenuObj.retrycount = 0f;
				}
				OtosuMenuObj.timeoutpickercount += Time.deltaTime;
				if (OtosuMenuObj.timeoutpickercount >= 20f)
				{
					CommRaw.GameKitControl.CommClose();
					MiscParam.GetMiscParam.CommErrCode = MiscParam.COMERR_.DISCONNECTED;
					imgr.SetProcsetCls(cls_OtosuMenu_Error2, null);
					imgr.PushLayer(prcset_OtosuMenu_Child_Disconnect);
					imgr.PushLayer(prcset_OtosuMenu_FadeOutNormal);
					return UI_MiniGameResult.RETPRC.PRC_CONTINUE;
				}
				break;
			}
			case 21:
			{
				// Mirror of state 11. CHILDFIX leads to the Child_WaitStart set only once CHILD
				// has set isStateGet.
				CommRaw.GameKitControl.PlayerKind playerKind = CommRaw.GameKitControl.CheckPickerKindChild();
				switch (playerKind)
				{
				case CommRaw.GameKitControl.PlayerKind.CHILD:
					OtosuMenuObj.retrycount = 0f;
					wkU16b = 22;
					CommRaw.GameKitControl.CommStateSend(true);
					isStateGet = true;
					break;
				case CommRaw.GameKitControl.PlayerKind.CHILDFIX:
					if (isStateGet)
					{
						imgr.SetProcsetCls(cls_OtosuMenu_Child_WaitStart, null);
					}
					break;
				case CommRaw.GameKitControl.PlayerKind.DISCONNECTED:
					CommRaw.GameKitControl.CommClose();
					MiscParam.GetMiscParam.CommErrCode = MiscParam.COMERR_.DISCONNECTED;
					imgr.SetProcsetCls(cls_OtosuMenu_Error2, null);
					imgr.PushLayer(prcset_OtosuMenu_Child_Disconnect);
					imgr.PushLayer(prcset_OtosuMenu_FadeOutNormal);
					return UI_MiniGameResult.RETPRC.PRC_CONTINUE;
                case CommRaw.GameKitControl.PlayerKind.NOTMATCH:
                    break;
                }
						OtosuMenuObj.retrycount += Time.deltaTime;
				if (OtosuMenuObj.retrycount >= 2f)
				{
					OtosuMenuObj.retrycount = 0f;
					CommRaw.GameKitControl.PickerSendMyData();
				}
				break;
			}
			case 22:
			{
				// Mirror of state 12. CHILD goes back to 21 to resend data, and CHILDFIX goes on
				// to the Child_WaitStart set.
				CommRaw.GameKitControl.PlayerKind playerKind = CommRaw.GameKitControl.CheckPickerKindChild();
				switch (playerKind)
				{
				case CommRaw.GameKitControl.PlayerKind.CHILD:
					OtosuMenuObj.retrycount = 0f;
					wkU16b = 21;
					CommRaw.GameKitControl.PickerSendMyData();
					break;
				case CommRaw.GameKitControl.PlayerKind.CHILDFIX:
					imgr.SetProcsetCls(cls_OtosuMenu_Child_WaitStart, null);
					break;
				case CommRaw.GameKitControl.PlayerKind.DISCONNECTED:
					CommRaw.GameKitControl.CommClose();
					MiscParam.GetMiscParam.CommErrCode = MiscParam.COMERR_.DISCONNECTED;
					imgr.SetProcsetCls(cls_OtosuMenu_Error2, null);
					imgr.PushLayer(prcset_OtosuMenu_Child_Disconnect);
					imgr.PushLayer(prcset_OtosuMenu_FadeOutNormal);
					return UI_MiniGameResult.RETPRC.PRC_CONTINUE;
                case CommRaw.GameKitControl.PlayerKind.NOTMATCH:
                    break;
                }
						OtosuMenuObj.retrycount += Time.deltaTime;
				if (OtosuMenuObj.retrycount >= 2f)
				{
					OtosuMenuObj.retrycount = 0f;
					CommRaw.GameKitControl.CommStateSend(true);
				}
				break;
			}
			}
			return UI_MiniGameResult.RETPRC.PRC_CONTINUE;
		}

        /// <summary>
        /// Counts the set bits among the 16 low bits of ix by testing each one with a shifted mask.
        /// For example, 0x00F1 gives 5 and 0 gives 0.
        /// </summary>
        private static int MATH_CountPopulation(ushort ix)
        {
            int num = 0;
            for (int i = 0; i < 16; i++)
            {
                if ((ix & 1 << i) != 0)
                {
                    num++;
                }
            }
            return num;
        }
	}
}
