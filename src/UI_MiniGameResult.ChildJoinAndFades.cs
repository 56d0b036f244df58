/*
 * Step procedures for a PrcMgr-driven multiplayer menu, covering a child device finding and
 * joining a host, waiting for the game to start, error exits, saving and restoring session data,
 * and screen fades. Each step does its work and either calls imgr.NextStep to advance or returns
 * without advancing, so it runs again and polls. Steps share static state, mainly wkU16a as a
 * per-screen marker, the member lists and the isFadeing flag that the fade-end callback clears.
 * Every exit path picks the next procedure class with SetProcsetCls, then pushes a disconnect
 * layer and a fade-out layer.
 */
using UnityEngine;
using CommRaw;

public partial class UI_MiniGameResult : MonoBehaviour
{
	private partial class OtosuMenuObj
	{
		#region prc_NRM
		public static RETPRC prc_NRM_Child_ScanParent(PrcMgr imgr)
		{
			GameKitControl.CommSearchParent();
			imgr.NextStep();
			return RETPRC.PRC_CONTINUE;
		}

		public static RETPRC prc_NRM_Child_SelGame_i(PrcMgr imgr)
		{
			SetMenuScreen(MENUSCRKIND.WaitStartC);
			// 65535 marks that no row has been drawn as held yet, and parent_sel 65535 that no
			// host has been chosen.
			wkU16a = 65535;
			parent_sel = 65535;
			parent_bitmap = 0;
			imgr.NextStep();
			return RETPRC.PRC_CONTINUE;
		}

		public static RETPRC prc_ETC_Child_SelGame(PrcMgr imgr)
		{
			// The found-host count fixes how many rows are active this frame; rows from that count
			// up to 3 are hidden by the loop at the end.
			int dis_no = GameKitControl.CommChildFoundParentsNo();
			bool find_r = GameKitControl.CommSearchParents();
			// While the search reports hosts, the names are redrawn each frame with no row
			// highlighted.
			if (find_r)
			{
				OtosuMenu_DrawMenberName_Child(-1);
			}

			//キャンセル
			Rect trc0;
			trc0 = calctouchoffset(new Rect((float)WSCBtnX[0], (float)WSCBtnY[0], 94.0f, 62.0f));
			if (mUITouch.isClickRect(trc0) == true)
			{
				// A touch counts as a press only once the rect is clicked but no longer active;
				// while still active, only the held animation plays.
				if (mUITouch.isActiveRect(trc0) == false)
				{
					// The search is closed, and the menu returns to role select after the
					// disconnect and fade-out layers.
					wkU16a = 0;
					SoundManager.PlaySE(SoundManager.eSELabel.SE_baybadge_menu_cancel);
					imgr.SetProcsetCls(cls_OtosuMenu_SelRole, null);
					imgr.PushLayer(prcset_OtosuMenu_Child_Disconnect);
					imgr.PushLayer(prcset_OtosuMenu_FadeOutNormal);

					GameKitControl.CommClose();

					mUITouch.ResetState();

					return RETPRC.PRC_CONTINUE;
				}
				else
					((AutoSpriteBase)button_spr[0]).PlayAnim(WSCBtnPO[0]);
			}
			else
				((AutoSpriteBase)button_spr[0]).PlayAnim(WSCBtnP[0]);

			bool is_on = false;
			int i;
			int av_sw = 0;

			// Each row i uses button entry i + 1, because entry 0 is the cancel button.
			for (i = 0; i < dis_no + av_sw; i++)
			{

				Rect trc1;
				trc1 = calctouchoffset(new Rect((float)WSCBtnX[i + 1], (float)WSCBtnY[i + 1], 604.0f, 84.0f));

				if (mUITouch.isClickRect(trc1) == true)
				{
					if (mUITouch.isActiveRect(trc1) == false)
					{
						SoundManager.PlaySE(SoundManager.eSELabel.SE_baybadge_menu_execute);

						if (dis_no > 0)
							GameKitControl.CommConnectParent(i);
						parent_sel = i;
						((AutoSpriteBase)button_spr[i + 1]).PlayAnim(WSCBtnP[i + 1]);
						mUITouch.ResetState();

						imgr.NextStep();
						return RETPRC.PRC_CONTINUE;
					}
					else
						((AutoSpriteBase)button_spr[i + 1]).PlayAnim(WSCBtnPO[i + 1]);

					// Names are redrawn only when the held row changes, so holding one row does
					// not reprint them every frame.
					if (i != wkU16a)
					{
						OtosuMenu_DrawMenberName_Child(i);
						wkU16a = (ushort)i;
					}
					is_on = true;
				}
				else
				{
					// wkU16a holds the last highlighted row; the sentinels 65534 and 65535 fail
					// this test, so no button is touched.
					if (wkU16a < 3)
						((AutoSpriteBase)button_spr[1 + wkU16a]).PlayAnim(WSCBtnP[1 + wkU16a]);
				}
				((SpriteBase)button_spr[i + 1]).Hide(false);
			}
			// 65534 marks that names were already drawn with no selection, so this redraw happens
			// once after a release.
			if (!is_on && wkU16a != 65534)
			{
				OtosuMenu_DrawMenberName_Child(-1);
				wkU16a = 65534;
			}

			for (; i < 3; i++)
			{
				((SpriteBase)button_spr[i + 1]).Hide(true);
			}

			return RETPRC.PRC_CONTINUE;
		}

		public static RETPRC prc_NRM_Child_Connect_i_WaitStart(PrcMgr imgr)
		{
			FreeMenuScreen();
			SetMenuScreen(MENUSCRKIND.WaitStartCS);
			imgr.NextStep();
			// Resetting to 65535 makes the next step poll the connection result before anything
			// else.
			wkU16a = 65535;
			return RETPRC.PRC_CONTINUE;
		}

		public static RETPRC prc_NRM_Child_Connect_WaitStart_Picker(PrcMgr imgr)
		{
			// 1 starts the game with the current player count, -1 backs out to role select, and
			// any other value keeps waiting.
			int r = GameKitControl.GetPickerState();
			switch(r)
			{
			case 1:
				SoundManager.PlaySE(SoundManager.eSELabel.SE_baybadge_menu_execute);
				memberinfo.member_count = (ushort)CommRaw.GameKitControl.GetPlayerNum();
				imgr.NextStep();
				break;
			case -1:
				SoundManager.PlaySE(SoundManager.eSELabel.SE_baybadge_menu_cancel);
				imgr.SetProcsetCls(cls_OtosuMenu_SelRole, null);
				imgr.PushLayer(prcset_OtosuMenu_Parent_Disconnect);
				imgr.PushLayer(prcset_OtosuMenu_FadeOutNormal);
				break;
			}

			return RETPRC.PRC_CONTINUE;
		}

		public static RETPRC prc_NRM_Child_Connect_WaitStart(PrcMgr imgr)
		{
			// Connection polling stops once it succeeds, because wkU16a becomes 0; the child list
			// is still polled on every call, including calls before that.
			if (wkU16a == 65535)
			{
				int cb_r;

				cb_r = GameKitControl.CommCheckConnectParent();
				switch (cb_r)
				{
				case 1:
					wkU16a = 0;
					break;
				case - 1:
					//接続失敗
					GameKitControl.CommClose();
					MiscParam.GetMiscParam.CommErrCode = MiscParam.COMERR_.DISCONNECTED;
					imgr.SetProcsetCls(cls_OtosuMenu_Error2, null);
					imgr.PushLayer(prcset_OtosuMenu_Child_Disconnect);
					imgr.PushLayer(prcset_OtosuMenu_FadeOutNormal);
					return RETPRC.PRC_CONTINUE;
				}
			}

			int r = GameKitControl.GetChildList();
			switch (r)
			{
			case 1:
				OtosuMenu_DrawMemberName();
				break;
			// 2 means the member list is final, so the member count is captured before advancing.
			case 2:
				memberinfo.member_count = (ushort)CommRaw.GameKitControl.GetPlayerNum();
				imgr.NextStep();
				break;
			case - 1:
				GameKitControl.CommClose();

				MiscParam.GetMiscParam.CommErrCode = MiscParam.COMERR_.DISCONNECTED;

				imgr.SetProcsetCls(cls_OtosuMenu_Error2, null);
				imgr.PushLayer(prcset_OtosuMenu_Child_Disconnect);
				imgr.PushLayer(prcset_OtosuMenu_FadeOutNormal);
				return RETPRC.PRC_CONTINUE;
			// A host's disconnect request returns to role select rather than the error screen, but
			// still records its own error code.
			case - 2:
				//切断要求
				GameKitControl.CommClose();

				MiscParam.GetMiscParam.CommErrCode = MiscParam.COMERR_.DISCON_FROM_PARENT;

				imgr.SetProcsetCls(cls_OtosuMenu_SelRole, null);
				imgr.PushLayer(prcset_OtosuMenu_Child_Disconnect);
				imgr.PushLayer(prcset_OtosuMenu_FadeOutNormal);
				return RETPRC.PRC_CONTINUE;
			}

			return RETPRC.PRC_CONTINUE;
		}

		public static RETPRC prc_NRM_Parent_AnnounceChild(PrcMgr imgr)
		{
			// If announcing stage selection fails, the menu switches to the error class and pushes
			// the disconnect and fade-out layers.
			if (GameKitControl.SendStageSelectIn())
			{
				imgr.NextStep();
			}
			else
			{
				imgr.SetProcsetCls(cls_OtosuMenu_Error2, null);
				imgr.PushLayer(prcset_OtosuMenu_Child_Disconnect);
				imgr.PushLayer(prcset_OtosuMenu_FadeOutNormal);
			}
			return RETPRC.PRC_CONTINUE;
		}

		public static RETPRC prc_NRM_Parent_Disconnect_NoEnd_WaitStart(PrcMgr imgr)
		{
			imgr.NextStep();
			return RETPRC.PRC_CONTINUE;
		}

		public static RETPRC prc_NRM_KillTask(PrcMgr imgr)
		{
			// Each of the four work handles is killed only if it still exists.
			prcmaster.KillIfExist_Hdl(wkPrcMgrA);
			prcmaster.KillIfExist_Hdl(wkPrcMgrB);
			prcmaster.KillIfExist_Hdl(wkPrcMgrC);
			prcmaster.KillIfExist_Hdl(wkPrcMgrD);
			imgr.NextStep();
			return RETPRC.PRC_CONTINUE;
		}

		public static RETPRC prc_NRM_Disconnect(PrcMgr imgr)
		{
			GameKitControl.CommClose();
			
			imgr.NextStep();
			return RETPRC.PRC_CONTINUE;
		}

		public static RETPRC prc_NRM_Main2_i_Error1(PrcMgr imgr)
		{
			FreeMenuScreen();
			SoundManager.StopBGM(0.2f);
			// The current screen is freed before the error window is set, and BGM fades out over
			// 0.2 seconds.
			SetMenuScreenDelData(DELWIN_.ERROR_2);
			wkU16a = 65535;
			imgr.NextStep();
			return RETPRC.PRC_CONTINUE;
		}

		public static RETPRC prc_NRM_Main_BlackScr(PrcMgr imgr)
		{
			// The rect covers the whole 960 by 640 screen, so any tap that is released advances.
			Rect trect = calctouchoffset(new Rect(1, 1, 960, 640));

			if (mUITouch.isClickRect(trect) == true)
			{
				if (mUITouch.isActiveRect(trect) == false)
				{
					SoundManager.PlaySE(SoundManager.eSELabel.SE_baybadge_menu_cancel);
					imgr.NextStep();

					mUITouch.ResetState();
				}
			}

			return RETPRC.PRC_CONTINUE;
		}


		public static RETPRC prc_NRM_GetSelfNum(PrcMgr imgr)
		{
			MiscParam.GetMiscParam.TusinMenu_SelfPlayerNum = GetSelfMemNum();
			imgr.NextStep();
			// Returns PRC_RETRY rather than PRC_CONTINUE, like the other two data-copy steps.
			return RETPRC.PRC_RETRY;
		}

		public static RETPRC prc_NRM_SaveGlobalDat(PrcMgr imgr)
		{
			// Entry 0 of the temporary table gets this device's own address before compaction.
			child_mac_address_tmp[0] = member_list[0].mac_address;
			// The count and map choice go to MiscParam so that prc_NRM_LoadGlobalDat can restore
			// them later.
			SortMacAddr();
			MiscParam.GetMiscParam.TusinMenu_Num_Player = memberinfo.member_count;
			MiscParam.GetMiscParam.TusinMenu_SelMap = sel_parent;
			imgr.NextStep();
			return RETPRC.PRC_RETRY;
		}

		public static RETPRC prc_NRM_LoadGlobalDat(PrcMgr imgr)
		{
			memberinfo.member_count = MiscParam.GetMiscParam.TusinMenu_Num_Player;

			sel_parent = MiscParam.GetMiscParam.TusinMenu_SelMap;

			// All four nicknames are cleared; only the count and map choice are restored.
			for (int i = 0; i < 4; i++)
				member_list[i].nick_name = string.Empty;

			imgr.NextStep();
			return RETPRC.PRC_RETRY;
		}
		#endregion
		
		#region prc_OtosuMenu
		public static RETPRC prc_OtosuMenu_FadeOut_i(PrcMgr imgr)
		{
			isFadeing = true;
			// The fade takes 0.2 seconds to opaque white; the wait steps poll isFadeing until
			// FadeoutDelegate clears it.
			Global.CameraFade.StartFade(new Color(1, 1, 1, 1), 0.2f, FadeoutDelegate);
			imgr.NextStep();
			return RETPRC.PRC_CONTINUE;
		}

		/// <summary>
		/// Shared by every fade in this file, it clears the wait flag and unregisters itself from
		/// the camera fade.
		/// </summary>
		private static void FadeoutDelegate()
		{
			isFadeing = false;
			Global.CameraFade.RemoveFadeEndFunction(FadeoutDelegate);
		}

		public static RETPRC prc_OtosuMenu_BlackFadeOut_i(PrcMgr imgr)
		{
			isFadeing = true;
			Global.CameraFade.StartFade(new Color(0, 0, 0, 1), 0.2f, FadeoutDelegate);
			imgr.NextStep();
			return RETPRC.PRC_CONTINUE;
		}

		public static RETPRC prc_OtosuMenu_FadeOut(PrcMgr imgr)
		{
			// Touch state is reset after each fade, so taps made during it are not taken as
			// presses.
			if (isFadeing == false)
			{

				mUITouch.ResetState();
				
				imgr.NextStep();
			}
			return RETPRC.PRC_CONTINUE;
		}

		public static RETPRC prc_OtosuMenu_BlackFadeIn_i(PrcMgr imgr)
		{
			// Fading to alpha 0 clears the black overlay.
			Global.CameraFade.StartFade(new Color(0, 0, 0, 0), 0.2f, FadeoutDelegate);
			isFadeing = true;
			imgr.NextStep();
			return RETPRC.PRC_CONTINUE;
		}

		public static RETPRC prc_OtosuMenu_FadeIn_i(PrcMgr imgr)
		{
			isFadeing = true;
			Global.CameraFade.StartFade(new Color(1, 1, 1, 0), 0.2f, FadeoutDelegate);
			imgr.NextStep();
			return RETPRC.PRC_CONTINUE;
		}

		public static RETPRC prc_OtosuMenu_FadeIn(PrcMgr imgr)
		{
			if (isFadeing == false)
			{
				mUITouch.ResetState();
				
				imgr.NextStep();
			}
			return RETPRC.PRC_CONTINUE;
		}

		public static RETPRC prc_OtosuMenu_FadeInTitle_i(PrcMgr imgr)
		{
			isFadeing = true;
			// The title fade-in takes 1.0 seconds instead of 0.2.
			Global.CameraFade.StartFade(new Color(1, 1, 1, 0), 1.0f, FadeoutDelegate);
			imgr.NextStep();
			return RETPRC.PRC_CONTINUE;
		}

		public static RETPRC prc_OtosuMenu_FadeInTitle(PrcMgr imgr)
		{
			if (isFadeing == false)
			{
				mUITouch.ResetState();
				
				imgr.NextStep();
			}
			return RETPRC.PRC_CONTINUE;
		}
		#endregion

		public static void OtosuMenu_DrawMemberName()
		{
			int i;

			// The first three rows sit 72 units apart; row 3 uses playernumposx as its y value.
			int[] yp = {208, 280, 352, playernumposx};

			for (i = 0; i < CommRaw.GameKitControl.GetPlayerNum(); i++)
			{
				// A player whose name is null gets a hidden label instead of an empty one.
				if (CommRaw.GameKitControl.GetPlayerName(i) != null)
				{
					TestFontSprite.iOSFontSetAreaUI(playername_text[i], 324, 32, isiPad);
					TestFontSprite.iOSFontSetAutoLF(playername_text[i], false);
					TestFontSprite.iOSFontSetAlignCenter(playername_text[i], true);
					TestFontSprite.iOSFontPrintForUI(playername_text[i], CommRaw.GameKitControl.GetPlayerName(i), new Vector3(310.0f, yp[i], 15.8f), Color.white);
				}
				else
					TestFontSprite.iOSFontHide(playername_text[i], true);
			}
			for (; i < 4; i++)
				TestFontSprite.iOSFontHide(playername_text[i], true);
		}

		public static void OtosuMenu_DrawMenberName_Child(int selno)
		{
			int i;

			// Three host rows sit 140 units apart.
			int[] yp = {224, 364, 504};

			for (i = 0; i < CommRaw.GameKitControl.CommChildFoundParentsNo(); i++)
			{
				TestFontSprite.iOSFontSetAreaUI(playername_text[i], 324, 32, isiPad);
				TestFontSprite.iOSFontSetAutoLF(playername_text[i], false);
				TestFontSprite.iOSFontSetAlignCenter(playername_text[i], true);
				// The held row is drawn 2 units right and 2 units down, so it appears pressed.
				if (i == selno)
				{
					TestFontSprite.iOSFontPrintForUI(playername_text[i], CommRaw.GameKitControl.CommChildGetParentName(i), new Vector3(330.0f, yp[i] + 2.0f, 15.8f), Color.white);
				}
				else
				{
					TestFontSprite.iOSFontPrintForUI(playername_text[i], CommRaw.GameKitControl.CommChildGetParentName(i), new Vector3(328.0f, yp[i], 15.8f), Color.white);
				}
			}
			for (; i < 3; i++)
				TestFontSprite.iOSFontHide(playername_text[i], true);
		}

		public static ushort GetSelfMemNum()
		{
			// In 1P mode the player is always number 0, and no query is made.
			if (is1Pmode == true)
				return 0;

			ushort fmem;
			fmem = (ushort)GameKitControl.ChildCheckMyNumber();
			return fmem;
		}

		/// <summary>
		/// Compacts the addresses whose bits are set in member_bitmap to the front of member_list.
		/// For example, bitmap 0b1010 copies temporary entry 1 into member 0 and entry 3 into
		/// member 1, while members 2 and 3 keep their old addresses.
		/// </summary>
		public static void SortMacAddr()
		{
			ushort i;
			ushort wc;

			wc = 0;

			for (i = 0; i < 4; i++)
			{
				if ((member_bitmap & (0x1 << i)) != 0)
				{
					member_list[wc].mac_address = child_mac_address_tmp[i];
					wc++;
				}
			}
		}
	}
}
