/*
 * Drives the step procedures run by a UI_MiniGameResult.PrcMgr for three parts of the menu: parent
 * and child stage selection over the CommRaw.GameKitControl link, the save-data message windows
 * (delete, broken, first init, read and write errors), and the backup load or reset that follows
 * them. Each prc_ method is called repeatedly by the manager, returns PRC_CONTINUE, and moves on
 * with NextStep, SetProcsetCls or PushLayer. They share static counters between steps: an _i step
 * usually builds the window and seeds wkU16a, and the next step counts it down or waits for a tap.
 * In stage selection, sel_parent holds the chosen stage as a 0-based index.
 */
using UnityEngine;

public partial class UI_MiniGameResult : MonoBehaviour {

	private partial class OtosuMenuObj{

		/// <summary>
		/// Raises the member refresh flags and clears member_bitmap_change before redrawing the
		/// names, so the redraw sees the new state.
		/// </summary>
		public static void S_Parent_OnMemberChange_WaitStart(){
			memberinfo_change = true;
			member_data_change = true;
			member_bitmap_change = 0;
			OtosuMenu_DrawMemberName();
		}

		public static RETPRC prc_CHG_Parent_Sel_Picker(UI_MiniGameResult.PrcMgr imgr){
			// A picker state of 1 confirms and -1 cancels; any other value leaves the step
			// waiting, so this runs again on the next call.
			switch(CommRaw.GameKitControl.GetPickerState()){
			case 1:
				//決定
				SoundManager.PlaySE(SoundManager.eSELabel.SE_baybadge_menu_execute);
                // The member count is taken from the live player count just before stage select is
                // announced to the other players.
                memberinfo.member_count = (ushort)CommRaw.GameKitControl.GetPlayerNum();
				CommRaw.GameKitControl.SendStageSelectIn();
				imgr.NextStep();
				break;
			case -1:
				//キャンセル
				SoundManager.PlaySE(SoundManager.eSELabel.SE_baybadge_menu_cancel);
				// The two layers are pushed after the class switch, so the disconnect and fade-out
				// play before the role-select class takes over.
				imgr.SetProcsetCls(cls_OtosuMenu_SelRole, null);
				imgr.PushLayer(prcset_OtosuMenu_Parent_Disconnect);
				imgr.PushLayer(prcset_OtosuMenu_FadeOutNormal);
				break;
			default:
				break;
			}
			return RETPRC.PRC_CONTINUE;
		}

		public static RETPRC prc_CHG_Parent_Sel(UI_MiniGameResult.PrcMgr imgr){
			bool cutin;
			Rect Rect1 = calctouchoffset(new Rect(WSPBtnX[0], WSPBtnY[0], 94, 62));
			Rect Rect2 = calctouchoffset(new Rect(WSPBtnX[1], WSPBtnY[1], 260, 68));
			// A button acts once isClickRect holds but isActiveRect no longer does; while both
			// hold, only the pressed frame is shown.
			if(mUITouch.isClickRect(Rect1)){
				if(!mUITouch.isActiveRect(Rect1)){
					wkU16a = 0;
					CommRaw.GameKitControl.SendBackButton();
					SoundManager.PlaySE(SoundManager.eSELabel.SE_baybadge_menu_cancel);
					imgr.SetProcsetCls(cls_OtosuMenu_SelRole, null);
					imgr.PushLayer(prcset_OtosuMenu_Parent_Disconnect);
					imgr.PushLayer(prcset_OtosuMenu_FadeOutNormal);
					mUITouch.ResetState();
					return RETPRC.PRC_CONTINUE;
				}else{
					button_spr[0].PlayAnim(WSPBtnPO[0]);
				}
			}else{
				button_spr[0].PlayAnim(WSPBtnP[0]);
			}
			// With one player or none, the start button keeps a fixed frame and its touches are
			// ignored, so stage select can only begin with at least two players.
			if(CommRaw.GameKitControl.GetPlayerNum() <= 1){
				button_spr[1].PlayAnim(isJP?2:7);
			}else{
				if(mUITouch.isClickRect(Rect2)){
					if(!mUITouch.isActiveRect(Rect2)){
						wkU16a = 1;
						SoundManager.PlaySE(SoundManager.eSELabel.SE_baybadge_menu_execute);
                        memberinfo.member_count = (ushort)CommRaw.GameKitControl.GetPlayerNum();
						CommRaw.GameKitControl.SendStageSelectIn();
						imgr.NextStep();
						button_spr[1].PlayAnim(isJP?WSPBtnP[1]:WSPBtnPE[1]);
						mUITouch.ResetState();
					}else{
						button_spr[1].PlayAnim(isJP?WSPBtnPO[1]:WSPBtnPOE[1]);
					}
				}else{
					button_spr[1].PlayAnim(isJP?WSPBtnP[1]:WSPBtnPE[1]);
				}
			}
			// When the parent reports it is waiting, the member list is sent again (only if others
			// are connected) and the names are redrawn.
			cutin = CommRaw.GameKitControl.CommParentWaiting();
			if(cutin){
				if(CommRaw.GameKitControl.GetPlayerNum() > 1){
					CommRaw.GameKitControl.CommParentSendList();
				}
				OtosuMenu_DrawMemberName();
			}
			return RETPRC.PRC_CONTINUE;
		}

		public static RETPRC prc_LOOP_EntryBaybadge(UI_MiniGameResult.PrcMgr imgr){
			req_next = OTOSUMENU_REQ_.BAYBADGE;
			wh_need_bankreset = false;
			return RETPRC.PRC_CONTINUE;
		}

		public static RETPRC prc_NRM_Parent_Sel_i_SelStage(UI_MiniGameResult.PrcMgr imgr){
			sel_parent = 0;
			wkU16a = 0;
			// wkU16b keeps a snapshot of member_bitmap for the steps that follow.
			wkU16b = member_bitmap;
			wkU16c = 0;
			resendcounter = 0;
			imgr.NextStep();
			return RETPRC.PRC_CONTINUE;
		}

		/// <summary>
		/// Fills the parent member packet's command; STAGESEL also writes the selected stage, and
		/// STAGESEL_E advances the manager instead.
		/// </summary>
		private static void S_SendData(UI_MiniGameResult.PrcMgr imgr){
			OM_MemberDataPacketParent packet = member_data_packet_parent;
			packet.command = member_data_command;

			switch((OM_MEMBER_CMD)member_data_command){
			case OM_MEMBER_CMD.STAGESEL:
				packet.sel_parent = sel_parent;
				break;
			case OM_MEMBER_CMD.STAGESEL_E:
				imgr.NextStep();
				break;
			default:
				break;
			}
		}
		
		public static RETPRC prc_CHG_Parent_Sel_SelStage(UI_MiniGameResult.PrcMgr imgr){
			// If the parent retry check fails, the link is closed and the child-disconnect error
			// flow is queued, the same way a lost connection is handled.
			if(!CommRaw.GameKitControl.ParentCheckRetry()){
				CommRaw.GameKitControl.CommClose();
				MiscParam.GetMiscParam.CommErrCode = MiscParam.COMERR_.DISCONNECTED;
				imgr.SetProcsetCls(cls_OtosuMenu_Error2, null);
				imgr.PushLayer(prcset_OtosuMenu_Child_Disconnect);
				imgr.PushLayer(prcset_OtosuMenu_FadeOutNormal);
				return RETPRC.PRC_CONTINUE;
			}
			// Loops over the nine stage buttons, indices 0 to 8. Tapping the highlighted stage
			// again starts the game; tapping another one only moves the selection.
			for(int i=0;i<=8;i++){
				Rect Rect1 = calctouchoffset(new Rect(SSPBtnX[i], SSPBtnY[i], 132, 120));
				if(mUITouch.isClickRect(Rect1) && mUITouch.isActiveRect(Rect1)){
					if(sel_parent == (ushort)i){
						SoundManager.PlaySE(SoundManager.eSELabel.SE_baybadge_menu_execute);
						CommRaw.GameKitControl.SendGameStart((int)sel_parent);
						resendcounter = 0;
						prcmgr.NextStep();
					}else{
						SoundManager.PlaySE(SoundManager.eSELabel.SE_baybadge_menu_cursor);
						sel_parent = (ushort)i;
						// Stages go over the link 1-based (index 3 is sent as 4); the child
						// subtracts 1 again in prc_NRM_Child_Wait_SelStage.
						CommRaw.GameKitControl.SendStageSelStage((int)sel_parent+1);
						resendcounter = 0;
						// The ninth button uses buttonbase_spr[3] instead of the stage preview in
						// buttonbase_spr[1], which is hidden for it.
						if(i==8){
							buttonbase_spr[3].Hide(false);
							buttonbase_spr[1].Hide(true);
						}else{
							buttonbase_spr[3].Hide(true);
							buttonbase_spr[1].Hide(false);
							buttonbase_spr[1].PlayAnim((int)SSStgP[(int)sel_parent]);
						}
						buttonbase_spr[2].transform.position = calcoffset(new Vector3(SSPBtnX[i],SSPBtnY[i],15.7f));
						// Resetting the blink counter keeps the cursor visible right after it
						// moves.
						wkU16c = 0;
					}
					mUITouch.ResetState();
				}
			}
			wkU16c++;
			// Cursor blink over a 30-call cycle: it is hidden when the remainder is 21 to 29, so
			// it shows for 21 calls and hides for 9.
			if( (wkU16c % 30) > 20){
				buttonbase_spr[2].Hide(true);
			}else{
				buttonbase_spr[2].Hide(false);
			}
			resendcounter++;
			// The current selection is resent every 60 calls so a child that missed a packet
			// catches up.
			if(resendcounter >= 60){
				resendcounter = 0;
				CommRaw.GameKitControl.SendStageSelStage((int)sel_parent+1);
			}
			return RETPRC.PRC_CONTINUE;
		}

		public static RETPRC prc_NRM_Child_Wait_i_SelStage(UI_MiniGameResult.PrcMgr imgr){
			SetMenuScreen(OtosuMenuObj.MENUSCRKIND.SelStageC);
			wkU16a = 600;
			sel_parent = 0;
			wkU16a = 0;
			wkU16b = member_bitmap;
			wkU16c = 0;
			timeoutframe = 0;
			// Announces entry to the child's stage select; the wait step repeats this every 30
			// calls.
			CommRaw.GameKitControl.SendChildStageSelectIn();
			imgr.NextStep();
			return RETPRC.PRC_CONTINUE;
		}

		public static RETPRC prc_NRM_Child_Wait_SelStage(UI_MiniGameResult.PrcMgr imgr){
			// The parent's reply is coded: 1 to 9 is the stage under its cursor (1-based), -1 is a
			// lost link, -2 means the parent backed out, and 10 or more is a confirmed stage plus
			// 10. Any other value changes nothing.
			int parent_res = CommRaw.GameKitControl.ChildStageSelectWait();
			if(parent_res >= 1 && parent_res <= 9){
				//親がステージセレクト中
				if(parent_res != (sel_parent+1)){
					SoundManager.PlaySE(SoundManager.eSELabel.SE_baybadge_menu_cursor);
					sel_parent = (ushort)(parent_res-1);
					if(parent_res == 9){
						buttonbase_spr[3].Hide(false);
						buttonbase_spr[1].Hide(true);
					}else{
						buttonbase_spr[3].Hide(true);
						buttonbase_spr[1].Hide(false);
						buttonbase_spr[1].PlayAnim((int)SSStgP[(int)sel_parent]);
					}
					buttonbase_spr[2].transform.position = calcoffset(new Vector3(
						SSPBtnX[parent_res-1],
						SSPBtnY[parent_res-1],
						15.7f));
					wkU16c = 0;
				}
				//切断カウンタ初期化
				timeoutframe = 0f;
			}else{
				switch(parent_res){
				case -1:
					//切断された
					CommRaw.GameKitControl.CommClose();
					MiscParam.GetMiscParam.CommErrCode = MiscParam.COMERR_.DISCONNECTED;
					imgr.SetProcsetCls(cls_OtosuMenu_Error2, null);
					imgr.PushLayer(prcset_OtosuMenu_Child_Disconnect);
					imgr.PushLayer(prcset_OtosuMenu_FadeOutNormal);
					return RETPRC.PRC_CONTINUE;
				case -2:
					//親からの戻る
					CommRaw.GameKitControl.CommClose();
					MiscParam.GetMiscParam.CommErrCode = MiscParam.COMERR_.DISCON_FROM_PARENT;
					imgr.SetProcsetCls(cls_OtosuMenu_Error2, null);
					imgr.PushLayer(prcset_OtosuMenu_Child_Disconnect);
					imgr.PushLayer(prcset_OtosuMenu_FadeOutNormal);
					return RETPRC.PRC_CONTINUE;
				default:
					// Example: a reply of 13 sets sel_parent to 3 and advances the step. The blink
					// and timeout code below still runs on this call.
					if(parent_res >= 10){
						//親が決定した
						if((ushort)(parent_res - 10) != sel_parent){
							sel_parent = (ushort)(parent_res - 10);
						}
						SoundManager.PlaySE(SoundManager.eSELabel.SE_baybadge_menu_execute);
						imgr.NextStep();
						timeoutframe = 0f;
					}
					break;
				}
			}

			wkU16c++;
			if( (wkU16c % 30) > 20){
				buttonbase_spr[2].Hide(true);
			}else{
				buttonbase_spr[2].Hide(false);
			}
			// The counter starts at 0 and is incremented first, so the first resend is on the 30th
			// call and then every 30 calls after that.
			if((wkU16c % 30) == 0){
				CommRaw.GameKitControl.SendChildStageSelectIn();
			}
			// timeoutframe sums Time.deltaTime, so the limit is 30 seconds without a usable reply,
			// not 30 calls.
			timeoutframe += Time.deltaTime;
			if(timeoutframe >= 30f){
				CommRaw.GameKitControl.CommClose();
				MiscParam.GetMiscParam.CommErrCode = MiscParam.COMERR_.DISCONNECTED;
				imgr.SetProcsetCls(cls_OtosuMenu_Error2, null);
				imgr.PushLayer(prcset_OtosuMenu_Child_Disconnect);
				imgr.PushLayer(prcset_OtosuMenu_FadeOutNormal);
			}
			return RETPRC.PRC_CONTINUE;
		}

		public static RETPRC prc_NRM_Parent_DisconnectChild_i(UI_MiniGameResult.PrcMgr imgr){
			wkU16a = 0;
			imgr.NextStep();
			return RETPRC.PRC_CONTINUE;
		}
		
		/// <summary>
		/// Builds the message window for one window kind: the background, a single text sprite with
		/// its message and position, and for kinds whose numeric value is 6 to 8, two confirm
		/// buttons that prc_ETC_MainConfirm later reads.
		/// </summary>
		public static void SetMenuScreenDelData(OtosuMenuObj.DELWIN_ winKind){
			// This pack is loaded up front only to create the confirm buttons.
			PackedSprite sprpac = PackedSprite.LoadFromResource("prefabs/UI/UI_Mbs/MbsRanking");
			bg_spr = PackedSprite.Instantiate(
				PackedSprite.LoadFromResource("prefabs/UI/UI_Mbs/MbsErrWindow"));
			bg_spr.CalcCamera = CalcCamera.GetCamera;
			bg_spr.transform.position = new Vector3(0, 0, 20);
			bg_spr.PlayAnim(0);
			bg_spr.Hide(false);
			
			mestext = new SpriteText[1];
			mestext[0] = getInstantiate();
			// Kinds with a numeric value below 6, except FIRSTEND, get the larger 1.5x text. The
			// others get 4/3 size with tighter line spacing.
			if((int)winKind < 6 && winKind != OtosuMenuObj.DELWIN_.FIRSTEND){
				mestext[0].SetCharacterSize(textsize*1.5f);
			}else{
				mestext[0].SetCharacterSize(textsize*4f/3f);
				mestext[0].SetLineSpacing(0.72f);
			}
			mestext[0].CalcCamera = CalcCamera.GetCamera;
			mestext[0].SetAnchor( SpriteText.Anchor_Pos.Upper_Center );
			mestext[0].SetAlignment( SpriteText.Alignment_Type.Left );
			switch(winKind){
			case OtosuMenuObj.DELWIN_.BROKEN:
				mestext[0].Text = MENU_DELDATA_.GetMessage((int)MENU_DELDATA_.SVFLD_BROKENMSG_.MSG_MAIN_START);
				break;
			case OtosuMenuObj.DELWIN_.BROKENEND:
				mestext[0].Text = MENU_DELDATA_.GetMessage((int)MENU_DELDATA_.SVFLD_BROKENMSG_.MSG_MAIN_END);
				break;
			case OtosuMenuObj.DELWIN_.FIRST:
				mestext[0].Text = "[#000000]"+MENU_SYSTEM_.GetMessage((int)MENU_SYSTEM_.SYSTEMMSG_.SAVEDATA_INIT_123);
				break;
			case OtosuMenuObj.DELWIN_.FIRSTEND:
				mestext[0].Text = "[#000000]"+MENU_SYSTEM_.GetMessage((int)MENU_SYSTEM_.SYSTEMMSG_.SAVEDATA_INIT_FINISH);
				break;
			case OtosuMenuObj.DELWIN_.READERR:
				mestext[0].Text = MENU_DELDATA_.GetMessage((int)MENU_DELDATA_.SVFLD_BROKENMSG_.MSG_READERR);
				break;
			case OtosuMenuObj.DELWIN_.WRITEERR:
				mestext[0].Text = MENU_DELDATA_.GetMessage((int)MENU_DELDATA_.SVFLD_BROKENMSG_.MSG_WRITERR);
				break;
			case OtosuMenuObj.DELWIN_.DELMAIN0:
				mestext[0].Text = MENU_DELDATA_.GetMessage((int)MENU_DELDATA_.SVFLD_DELMSG_.MSG_MAIN0);
				break;
			case OtosuMenuObj.DELWIN_.DELMAIN1:
				mestext[0].Text = MENU_DELDATA_.GetMessage((int)MENU_DELDATA_.SVFLD_DELMSG_.MSG_MAIN1);
				break;
			case OtosuMenuObj.DELWIN_.DELMAIN2:
				mestext[0].Text = MENU_DELDATA_.GetMessage((int)MENU_DELDATA_.SVFLD_DELMSG_.MSG_MAIN2);
				break;
			case OtosuMenuObj.DELWIN_.DELMAIN3:
				mestext[0].Text = MENU_DELDATA_.GetMessage((int)MENU_DELDATA_.SVFLD_DELMSG_.MSG_MAIN3);
				break;
			case OtosuMenuObj.DELWIN_.DELMAIN4:
				mestext[0].Text = MENU_DELDATA_.GetMessage((int)MENU_DELDATA_.SVFLD_DELMSG_.MSG_MAIN4);
				break;
			case OtosuMenuObj.DELWIN_.ERROR_2:
				// ERROR_2 adds the numeric communication error code on a second line.
				mestext[0].Text = "[#000000]"+MENU_BAYBADGE_.GetMessage((int)MENU_BAYBADGE_.ERRINFO_.ERR2) + 
					"\n Code:" +((int)MiscParam.GetMiscParam.CommErrCode).ToString();
				break;
			}
			
			// These four kinds place the text at y 244 instead of 264.
			if(winKind == OtosuMenuObj.DELWIN_.DELMAIN0 ||
				winKind == OtosuMenuObj.DELWIN_.DELMAIN4 || 
				winKind == OtosuMenuObj.DELWIN_.ERROR_2 || 
				winKind == OtosuMenuObj.DELWIN_.FIRSTEND){
				mestext[0].transform.position = calcoffset(new Vector3(480, 244, 15.9f));
			}else{
				mestext[0].transform.position = calcoffset(new Vector3(480, 264, 15.9f));
			}
			
			mestext[0].Hide(false);
			
			if((int)winKind >= 6 && (int)winKind < 9){
				button_spr = new PackedSprite[2];
				for(int i=0;i<2;i++){
					button_spr[i] = PackedSprite.Instantiate(
						sprpac);
					button_spr[i].CalcCamera = CalcCamera.GetCamera;
					button_spr[i].transform.position = calcoffset(new Vector3(confbtnx[i], 462, 15.9f));
					if(isJP){
						button_spr[i].PlayAnim(confbtnp[i]);
					}else{
						button_spr[i].PlayAnim(confbtnpE[i]);
					}
					button_spr[i].Hide(false);
				}
			}
			mUITouch.ResetState();
			// The local reference is dropped before UnloadUnusedAssets so that assets nothing else
			// references can be released.
			sprpac = null;
			Resources.UnloadUnusedAssets();
		}


		/// <summary>
		/// Expects the two button_spr entries made by SetMenuScreenDelData for a kind valued 6 to
		/// 8. The loop index is read as a CNFBTN_ value.
		/// </summary>
		public static RETPRC prc_ETC_MainConfirm(UI_MiniGameResult.PrcMgr imgr){
			
			for(int i=0;i<2;i++){
				Rect Rect1 = calctouchoffset(new Rect(confbtnx[i], 462, 260, 68));
				if(mUITouch.isClickRect(Rect1)){
					if(!mUITouch.isActiveRect(Rect1)){
						SoundManager.PlaySE(SoundManager.eSELabel.Menu_Msystem_execute);
						mUITouch.ResetState();
						switch( (OtosuMenuObj.CNFBTN_)i ){
						case OtosuMenuObj.CNFBTN_.CANCEL:
							// Cancel leaves for title file select behind a black fade. OK
							// continues to the next step.
							imgr.SetProcset(prcset_ReqTitleFileSel);
							imgr.PushLayer(prcset_OtosuMenu_FadeOutBlack);
							return RETPRC.PRC_CONTINUE;
						case OtosuMenuObj.CNFBTN_.OK:
							imgr.NextStep();
							return RETPRC.PRC_CONTINUE;
						default:
							break;
						}
					}else{
						if(isJP){
							button_spr[i].PlayAnim(confbtnpo[i]);
						}else{
							button_spr[i].PlayAnim(confbtnpoE[i]);
						}
					}
				}else{
					if(isJP){
						button_spr[i].PlayAnim(confbtnp[i]);
					}else{
						button_spr[i].PlayAnim(confbtnpE[i]);
					}
				}
			}
			return RETPRC.PRC_CONTINUE;
		}


		public static RETPRC prc_NRM_BackupInit(UI_MiniGameResult.PrcMgr imgr){
			// The step is advanced first; everything below still runs in this same call.
			imgr.NextStep();
			
			// Fresh parameter objects replace the current ones in both the static setters and
			// Global. This must happen before FieldManager.StaticInit, which reads the map from
			// the new FieldParam.
			PlayerParam playerParam = new PlayerParam();
			FieldParam fieldParam = new FieldParam();
			MiscParam miscParam = new MiscParam();
			
			PlayerParam.SetPlayerParam = playerParam;
			FieldParam.SetFieldParam = fieldParam;
			MiscParam.SetMiscParam = miscParam;

			Global.SetPlayerParam(playerParam);
			Global.SetFieldParam(fieldParam);
			Global.SetMiscParam(miscParam);
			
			//ここでステージを再構築します。
			FieldManager.StaticInit((FieldMap.eIdx)Global.GetFieldParam().FldMap);
			ChapterInit.Init();
			
			Global.GetFieldParam().FromDebug = false;
			Global.GetFieldParam().isFromField = true;
			Global.GetFieldParam().isEnableMapChange = false;
			// After the stage is rebuilt and the field flags are set, an auto save writes the
			// reset state.
			SaveLoad.BackUpProcess.AutoSaveProcess();
			
			return RETPRC.PRC_CONTINUE;
		}
		
		public static RETPRC prc_NRM_Main0_i(UI_MiniGameResult.PrcMgr imgr){
			FreeMenuScreen();
			SetMenuScreenDelData(OtosuMenuObj.DELWIN_.DELMAIN0);
			// 65535 is the sentinel that prc_NRM_BackUpDel reads as "wait for a tap". Smaller
			// values are countdowns.
			wkU16a = 65535;
			imgr.NextStep();
			return RETPRC.PRC_CONTINUE;
		}
		
		public static RETPRC prc_NRM_Main1_i_DelMenu(UI_MiniGameResult.PrcMgr imgr){
			FreeMenuScreen();
			SetMenuScreenDelData(OtosuMenuObj.DELWIN_.DELMAIN1);
			wkU16a = 65535;
			imgr.NextStep();
			return RETPRC.PRC_CONTINUE;
		}
		
		
		public static RETPRC prc_NRM_Main2_i_DelMenu(UI_MiniGameResult.PrcMgr imgr){
			FreeMenuScreen();
			SetMenuScreenDelData(OtosuMenuObj.DELWIN_.DELMAIN2);
			wkU16a = 65535;
			imgr.NextStep();
			return RETPRC.PRC_CONTINUE;
		}
		
		public static RETPRC prc_NRM_Main3_i(UI_MiniGameResult.PrcMgr imgr){
			FreeMenuScreen();
			SetMenuScreenDelData(OtosuMenuObj.DELWIN_.DELMAIN3);
			wkU16a = 120;
			imgr.NextStep();
			return RETPRC.PRC_CONTINUE;
		}
		
		public static RETPRC prc_NRM_BackUpDel_i(UI_MiniGameResult.PrcMgr imgr){
			wkU16a = 120;
			imgr.NextStep();
			
			return RETPRC.PRC_CONTINUE;
		}
		/// <summary>
		/// Counts wkU16a down to 0, then restores the 65535 sentinel and advances; a start value of
		/// 120 takes 121 calls.
		/// </summary>
		public static RETPRC prc_NRM_TimerWait(UI_MiniGameResult.PrcMgr imgr){
			if(wkU16a != 0){
				wkU16a--;
			}else{
				wkU16a = 65535;
				imgr.NextStep();
			}
			return RETPRC.PRC_CONTINUE;
		}
		
		public static RETPRC prc_NRM_BackUpDel(UI_MiniGameResult.PrcMgr imgr){
			// Values from 1 to 65534 only count down. At 0 or 65535, LoadProcess is called, and at
			// 65535 it is called again on every call until the screen is touched.
			if(wkU16a != 0 && wkU16a != 65535){
				wkU16a--;
			}else{
				SaveLoad.eLoadResult loadResult = SaveLoad.BackUpProcess.LoadProcess();
				switch(loadResult){
				case SaveLoad.eLoadResult.Success:
					if(wkU16a == 65535){
						// This whole-screen rect is not passed through calctouchoffset, unlike the
						// other tap checks.
						Rect Rect1 = new Rect(1,1,960, 640);
						if(mUITouch.isActiveRect(Rect1)){
							mUITouch.ResetState();
							SoundManager.PlaySE(SoundManager.eSELabel.Menu_save);
							imgr.NextStep();
						}
					}else{
						SoundManager.PlaySE(SoundManager.eSELabel.Menu_save);
						imgr.NextStep();
					}
					break;
				case SaveLoad.eLoadResult.Failure:
					// Failure goes to the read-fail menu and FileBroken to the write-fail menu,
					// both through the shared prcmgr.
					prcmgr.SetProcsetCls(cls_ReadFailMenu , null);
					break;
				case SaveLoad.eLoadResult.FileBroken:
					prcmgr.SetProcsetCls(cls_WriteFailMenu , null);
					break;
				}
			}
			return RETPRC.PRC_CONTINUE;
		}

		public static RETPRC prc_NRM_Main4_i(UI_MiniGameResult.PrcMgr imgr){
			FreeMenuScreen();
			SetMenuScreenDelData(OtosuMenuObj.DELWIN_.DELMAIN4);
			wkU16a = 240;
			imgr.NextStep();
			
			return RETPRC.PRC_CONTINUE;
		}
		
		/// <summary>
		/// Moves on either on a completed tap anywhere or when the 240 count seeded by
		/// prc_NRM_Main4_i runs out (241 calls).
		/// </summary>
		public static RETPRC prc_NRM_Main4(UI_MiniGameResult.PrcMgr imgr){
			
			Rect Rect1 = calctouchoffset(new Rect(1, 1, 960, 640));
			if(mUITouch.isClickRect(Rect1)){
				if(!mUITouch.isActiveRect(Rect1)){
					mUITouch.ResetState();
					SoundManager.PlaySE(SoundManager.eSELabel.Menu_Msystem_execute);
					imgr.NextStep();
					return RETPRC.PRC_CONTINUE;
				}
			}
			if(wkU16a == 0){
				imgr.NextStep();
			}else{
				wkU16a--;
			}
			return RETPRC.PRC_CONTINUE;
		}

		public static RETPRC prc_NRM_BrokenDataMain0_i(UI_MiniGameResult.PrcMgr imgr){
			FreeMenuScreen();
			SetMenuScreenDelData(OtosuMenuObj.DELWIN_.BROKEN);
			wkU16a = 65535;
			imgr.NextStep();
			return RETPRC.PRC_CONTINUE;
		}
		
		public static RETPRC prc_NRM_FirstDataInitMain0_i(UI_MiniGameResult.PrcMgr imgr){
			FreeMenuScreen();
			SetMenuScreenDelData(OtosuMenuObj.DELWIN_.FIRST);
			wkU16a = 65535;
			imgr.NextStep();
			return RETPRC.PRC_CONTINUE;
		}
		
		public static RETPRC prc_NRM_BrokenDataMain1_i(UI_MiniGameResult.PrcMgr imgr){
			FreeMenuScreen();
			SetMenuScreenDelData(OtosuMenuObj.DELWIN_.BROKENEND);
			wkU16a = 60;
			imgr.NextStep();
			return RETPRC.PRC_CONTINUE;
		}
		
		public static RETPRC prc_NRM_FirstDataInitMain1_i(UI_MiniGameResult.PrcMgr imgr){
			FreeMenuScreen();
			SetMenuScreenDelData(OtosuMenuObj.DELWIN_.FIRSTEND);
			wkU16a = 60;
			imgr.NextStep();
			return RETPRC.PRC_CONTINUE;
		}
		
		public static RETPRC prc_NRM_BrokenDataMain1(UI_MiniGameResult.PrcMgr imgr){
			// Taps are ignored until the count from the _i step (60) reaches 0, so the message
			// cannot be dismissed at once.
			if(wkU16a != 0){
				wkU16a--;
			}else{
				Rect Rect1 = calctouchoffset(new Rect(1, 1, 960, 640));
				if(mUITouch.isClickRect(Rect1)){
					if(!mUITouch.isActiveRect(Rect1)){
						SoundManager.PlaySE(SoundManager.eSELabel.Menu_Msystem_execute);
						imgr.NextStep();
						mUITouch.ResetState();
						return RETPRC.PRC_CONTINUE;
					}
				}
			}
			return RETPRC.PRC_CONTINUE;
		}
		
		public static RETPRC prc_NRM_WriteFail_i(UI_MiniGameResult.PrcMgr imgr){
			FreeMenuScreen();
			SetMenuScreenDelData(OtosuMenuObj.DELWIN_.WRITEERR);
			wkU16a = 65535;
			imgr.NextStep();
			return RETPRC.PRC_CONTINUE;
		}

		public static RETPRC prc_NRM_ReadFail_i(UI_MiniGameResult.PrcMgr imgr){
			FreeMenuScreen();
			SetMenuScreenDelData(OtosuMenuObj.DELWIN_.READERR);
			wkU16a = 65535;
			imgr.NextStep();
			return RETPRC.PRC_CONTINUE;
		}
		
		public static RETPRC prc_END_ReadFail(UI_MiniGameResult.PrcMgr imgr){
			Rect Rect1 = calctouchoffset(new Rect(1, 1, 960, 640));
			if(mUITouch.isClickRect(Rect1)){
				if(!mUITouch.isActiveRect(Rect1)){
					SoundManager.PlaySE(SoundManager.eSELabel.Menu_Msystem_execute);
					mUITouch.ResetState();
					imgr.NextStep();
					return RETPRC.PRC_CONTINUE;
				}
			}

			return RETPRC.PRC_CONTINUE;
		}

		public static RETPRC prc_END_WriteFail(UI_MiniGameResult.PrcMgr imgr){
			Rect Rect1 = calctouchoffset(new Rect(1, 1, 960, 640));
			if(mUITouch.isClickRect(Rect1)){
				if(!mUITouch.isActiveRect(Rect1)){
					SoundManager.PlaySE(SoundManager.eSELabel.Menu_Msystem_execute);
					mUITouch.ResetState();
					imgr.NextStep();
					return RETPRC.PRC_CONTINUE;
				}
			}
			return RETPRC.PRC_CONTINUE;
		}


		public static RETPRC prc_LOOP_ReqTitleFileSel(UI_MiniGameResult.PrcMgr imgr){
			//もどる
			prcmaster.KillIfExist_Hdl(wkPrcMgrA);
			FreeMenuScreen();
			req_next = OTOSUMENU_REQ_.TITLE_FILESEL;
			return RETPRC.PRC_CONTINUE;
		}
		
		public static RETPRC prc_CHG_Parent_StageSel(UI_MiniGameResult.PrcMgr imgr){
			// Swaps in the parent stage-select class; the child version below does the same for
			// the child class.
			imgr.SetProcsetCls(cls_OtosuMenu_Parent_SelStage, null);
			return RETPRC.PRC_CONTINUE;
		}
		public static RETPRC prc_CHG_Child_StageSel(UI_MiniGameResult.PrcMgr imgr){
			imgr.SetProcsetCls(cls_OtosuMenu_Child_SelStage, null);
			return RETPRC.PRC_CONTINUE;
		}
		
	}
}
