/*
 * Builds and tears down the ranking result window, and runs the sequence steps that set up and
 * drive a process manager for each result, error and data menu. SetMenuScreenRanking instantiates
 * every sprite from one loaded template into static arrays, and FreeMenuScreen later destroys
 * those sprites and nulls the arrays, so the two calls must be paired. Each public Seq_ dispatcher
 * reads seqMain's step and runs one of three steps. The steps are an init that builds prcmaster
 * and prcmgr and advances the step, the shared Seq_OtosuMenu_Main loop, and Seq_Term. The loop
 * leaves the scene when req_next holds a request after prcmgr.Main returns true.
 */
using UnityEngine;
using CommRaw;

public partial class UI_MiniGameResult : MonoBehaviour
{
    private partial class OtosuMenuObj
    {
        /// <summary>
        /// Members take the implicit values 0 through 9 in the order declared.
        /// </summary>
        private enum ANIMIVJN_
        {
            CloseOff,
            CloseOn,
            StartLck,
            StartOff,
            StartOn,
            GroupOff,
            GroupOn,
            StartLckE,
            StartOffE,
            StartOnE,
        }

        /// <summary>
        /// Lays out one row per entry of iplayer_name_tbl, with row i showing the player at
        /// result_pos2ply_tbl[i]. Positions, patterns and name text slots come from per-row tables
        /// indexed by i, so the name table must not be longer than those tables. After the rows,
        /// ikindid chooses between buttons and a waiting message.
        /// </summary>
        public static void SetMenuScreenRanking(SCRKIND_ ikindid, string[] iplayer_name_tbl, string[] iug_string_tbl)
        {
            // pk1 is only a template: every sprite below is an instance of it, and each picks its
            // look through PlayAnim.
            PackedSprite pk1 = PackedSprite.LoadFromResource("prefabs/UI/UI_Mbs/MbsRanking");
            bg_spr = PackedSprite.Instantiate(PackedSprite.LoadFromResource("prefabs/UI/UI_Mbs/MbsRankingWindow"));
            bg_spr.CalcCamera = CalcCamera.GetCamera;
            bg_spr.transform.position = new Vector3(0.5f, 0.5f, mainframe_distance);
            bg_spr.PlayAnim(0);
            bg_spr.Hide(false);

			// There are two rank icons per row, so this array is twice the row count; row i uses
			// slots i*2 and i*2+1, placed at rankposx[0] and rankposx[1].
			rankicon_spr = new PackedSprite[iplayer_name_tbl.Length * 2];
			rankplate_spr = new PackedSprite[iplayer_name_tbl.Length];
			playernum_spr = new PackedSprite[iplayer_name_tbl.Length];
            for (int i = 0; i < iplayer_name_tbl.Length; i++)
            {
				// Only the first row can get the winner look, and only when winner_is_exist is
				// set; the flag picks the plate pattern, the number colour set and the first row's
				// BP sprites.
				bool is_winer= (i == 0) && winner_is_exist;	//勝者スター

                rankicon_spr[i * 2] = PackedSprite.Instantiate(pk1);
                rankicon_spr[i * 2].CalcCamera = CalcCamera.GetCamera;
                rankicon_spr[i * 2].transform.position = calcoffset(new Vector3(rankposx[0], rankposy[i], 15.8f));
                rankicon_spr[i * 2].PlayAnim(rankpat[i]);
                rankicon_spr[i * 2].Hide(false);

                rankicon_spr[i * 2 + 1] = PackedSprite.Instantiate(pk1);
                rankicon_spr[i * 2 + 1].CalcCamera = CalcCamera.GetCamera;
                rankicon_spr[i * 2 + 1].transform.position = calcoffset(new Vector3(rankposx[1], rankposy[i], 15.8f));
                rankicon_spr[i * 2 + 1].PlayAnim(rankpat[i]);
                rankicon_spr[i * 2 + 1].Hide(false);

                rankplate_spr[i] = PackedSprite.Instantiate(pk1);
                rankplate_spr[i].CalcCamera = CalcCamera.GetCamera;
                rankplate_spr[i].transform.position = calcoffset(new Vector3(310, plateposy[i], 15.9f));
				if( is_winer )
				{
					rankplate_spr[i].PlayAnim(platepat[0]);
				}
				else
				{
					rankplate_spr[i].PlayAnim(platepat[1]);
				}
                rankplate_spr[i].Hide(false);

                playernum_spr[i] = PackedSprite.Instantiate(pk1);
                playernum_spr[i].CalcCamera = CalcCamera.GetCamera;
                playernum_spr[i].transform.position = calcoffset(new Vector3(424, playernumposy[i], 15.8f));
				if( is_winer )
				{
					// The player number index is result_pos2ply_tbl[i]+1, so player index 2 plays
					// entry 3; numpatY is used for the winner and numpatB for everyone else.
					playernum_spr[i].PlayAnim(numpatY[result_pos2ply_tbl[i]+1]);
				}
				else
				{
					playernum_spr[i].PlayAnim(numpatB[result_pos2ply_tbl[i]+1]);
				}
                playernum_spr[i].Hide(false);

				// Counts the decimal digits of the BP value: 305 divides to 30, 3 and then 0,
				// giving dn = 3. A value of 0 skips the loop, and dn is then forced to 1 so a
				// single 0 digit is still drawn.
				int dn=0;
				int bp_b=MiscParam.GetMiscParam.OtosuGame_BP[result_pos2ply_tbl[i]];
				while(bp_b!=0)
				{
					bp_b/= 10;
					dn++;
				}
				if( dn==0 )
				{
					dn = 1;
				}
                // Rows 0 to 3 each have their own BP sprite array of dn+1 slots: slot 0 is a label
                // and slots 1..dn are digits. Any row beyond the fourth only prints an error and
                // gets no BP sprites.
                switch (i) {
				case 0:
					player1bp_spr= new PackedSprite[dn+1];
					// The digit count consumed bp_b, so the value is reloaded before the digits
					// are drawn.
					bp_b=MiscParam.GetMiscParam.OtosuGame_BP[result_pos2ply_tbl[i]];
					for(int j1=0;j1<dn+1;j1++)
					{
						player1bp_spr[j1] = PackedSprite.Instantiate(pk1);
						player1bp_spr[j1].CalcCamera = CalcCamera.GetCamera;
						// Slot 0 is a label at x 606 whose animation depends on the language and,
						// in this row only, on the winner flag.
						if(j1==0)
						{
							player1bp_spr[j1].transform.position = calcoffset(new Vector3(606, numposy[i], 15.8f));
							if(Global.LanguageType==Global.eLanguageType.JA)
							{
								player1bp_spr[j1].PlayAnim(is_winer?33:32);
							}
							else
							{
								player1bp_spr[j1].PlayAnim(is_winer?35:34);
							}
						}
						else
						{
							// Digits are taken least significant first. For 305, slot 1 shows 5 at
							// numposx, slot 2 shows 0 at numposx+numspan, and slot 3 shows 3 at
							// numposx+2*numspan.
							player1bp_spr[j1].transform.position = calcoffset(new Vector3(numposx+ (numspan*(j1-1)), numposy[i], 15.8f));
							if( is_winer )
							{
								player1bp_spr[j1].PlayAnim(numpatY[bp_b%10]);
							}
							else
							{
								player1bp_spr[j1].PlayAnim(numpatB[bp_b%10]);
							}
							bp_b/= 10;
						}
						player1bp_spr[j1].Hide(false);
					}
					break;
				case 1:
					// Rows 1 to 3 repeat row 0's layout but always use the non-winner label and
					// numpatB digits, since is_winer is false for any i above 0.
					player2bp_spr= new PackedSprite[dn+1];
					bp_b=MiscParam.GetMiscParam.OtosuGame_BP[result_pos2ply_tbl[i]];
					for(int j1=0;j1<dn+1;j1++)
					{
						player2bp_spr[j1] = PackedSprite.Instantiate(pk1);
						player2bp_spr[j1].CalcCamera = CalcCamera.GetCamera;
						if(j1==0)
						{
							player2bp_spr[j1].transform.position = calcoffset(new Vector3(606, numposy[i], 15.8f));
							if (Global.LanguageType == Global.eLanguageType.JA)
                            {
                                player2bp_spr[j1].PlayAnim(32);
                            }
                            else
                            {
                                player2bp_spr[j1].PlayAnim(34);
                            }
						}
						else
						{
							player2bp_spr[j1].transform.position = calcoffset(new Vector3(numposx+ (numspan*(j1-1)), numposy[i], 15.8f));
							player2bp_spr[j1].PlayAnim(numpatB[bp_b%10]);
							bp_b/= 10;
						}
						player2bp_spr[j1].Hide(false);
					}
					break;
				case 2:
					player3bp_spr= new PackedSprite[dn+1];
					bp_b=MiscParam.GetMiscParam.OtosuGame_BP[result_pos2ply_tbl[i]];
					for(int j1=0;j1<dn+1;j1++)
					{
						player3bp_spr[j1] = PackedSprite.Instantiate(pk1);
						player3bp_spr[j1].CalcCamera = CalcCamera.GetCamera;
						if(j1==0)
						{
							player3bp_spr[j1].transform.position = calcoffset(new Vector3(606, numposy[i], 15.8f));
							if (Global.LanguageType == Global.eLanguageType.JA)
                            {
                                player3bp_spr[j1].PlayAnim(32);
                            }
                            else
                            {
                                player3bp_spr[j1].PlayAnim(34);
                            }
						}
						else
						{
							player3bp_spr[j1].transform.position = calcoffset(new Vector3(numposx+ (numspan*(j1-1)), numposy[i], 15.8f));
							player3bp_spr[j1].PlayAnim(numpatB[bp_b%10]);
							bp_b/= 10;
						}
						player3bp_spr[j1].Hide(false);
					}
					break;
				case 3:
					player4bp_spr= new PackedSprite[dn+1];
					bp_b=MiscParam.GetMiscParam.OtosuGame_BP[result_pos2ply_tbl[i]];
					for(int j1=0;j1<dn+1;j1++)
					{
						player4bp_spr[j1] = PackedSprite.Instantiate(pk1);
						player4bp_spr[j1].CalcCamera = CalcCamera.GetCamera;
						if(j1==0)
						{
							player4bp_spr[j1].transform.position = calcoffset(new Vector3(606, numposy[i], 15.8f));
							if (Global.LanguageType == Global.eLanguageType.JA)
                            {
                                player4bp_spr[j1].PlayAnim(32);
                            }
                            else
                            {
                                player4bp_spr[j1].PlayAnim(34);
                            }
						}
						else
						{
							player4bp_spr[j1].transform.position = calcoffset(new Vector3(numposx+ (numspan*(j1-1)), numposy[i], 15.8f));
							player4bp_spr[j1].PlayAnim(numpatB[bp_b%10]);
							bp_b/= 10;
						}
						player4bp_spr[j1].Hide(false);
					}
					break;
                default:
                    print("Err: Over Player number.");
                    break;
                }
                
				// Name text slots are indexed by row, while the online name is looked up by the
				// player index that this row maps to.
				int plyidno= result_pos2ply_tbl[i];
                TestFontSprite.iOSFontSetAreaUI(playername_text[i], 324, 32, UI_MiniGameResult.isiPad);
                TestFontSprite.iOSFontSetAutoLF(playername_text[i], false);
                TestFontSprite.iOSFontSetAlignCenter(playername_text[i], true);
				// In single play the caller's name table is shown in row order; otherwise
				// GameKitControl supplies the name for the mapped player.
				if (ikindid == SCRKIND_.MONOPLAY)
				{
					TestFontSprite.iOSFontPrintForUI(playername_text[i], iplayer_name_tbl[i], new Vector3(318, nameposy[i], 15.8f), Color.white);
				}else{
					TestFontSprite.iOSFontPrintForUI(playername_text[i], GameKitControl.GetPlayerName(plyidno), new Vector3(318, nameposy[i], 15.8f), Color.white);
				}


            }
            var _instid = ikindid;

            // PARENT_RETRY gets two buttons from table entries 0 and 1, MONOPLAY gets one button
            // from entry 2, and CHILD_WAIT gets a centered message instead. Any other kind adds
            // nothing here. Each button is paired with a base sprite at y 518 and depth 15.85.
            switch (_instid)
            {
                case SCRKIND_.PARENT_RETRY:
                    button_spr = new PackedSprite[2];
					buttonbase_spr=new PackedSprite[2];
                    for (int i = 0; i < 2; i++)
                    {
                        button_spr[i] = PackedSprite.Instantiate(pk1);
                        button_spr[i].CalcCamera = CalcCamera.GetCamera;
                        button_spr[i].transform.position = calcoffset(new Vector3(btnposx[i], 528, 15.8f));
                        // isJP picks between the btnpat and btnpatE animation tables; the same
                        // choice is made for the single-play button.
                        button_spr[i].PlayAnim(isJP?btnpat[i]:btnpatE[i]);
                        button_spr[i].Hide(false);
						buttonbase_spr[i] = PackedSprite.Instantiate(pk1);
						buttonbase_spr[i].CalcCamera = CalcCamera.GetCamera;
						buttonbase_spr[i].transform.position = calcoffset(new Vector3(btnbasex[i], 518, 15.85f));
						buttonbase_spr[i].PlayAnim(btnbasepat);
						buttonbase_spr[i].Hide(false);
                    }
                    break;
				case SCRKIND_.CHILD_WAIT:
                    mestext = new SpriteText[1];
					mestext[0] = getInstantiate();
					mestext[0].SetCharacterSize(textsize);
                    mestext[0].CalcCamera = CalcCamera.GetCamera;
                    mestext[0].SetAnchor(SpriteText.Anchor_Pos.Upper_Center);
                    mestext[0].SetAlignment(SpriteText.Alignment_Type.Center);
					// A colour tag is prefixed to the message before it is shown.
					mestext[0].Text="[#FFFFFA]"+MENU_BAYBADGE_.GetMessage(30);
					mestext[0].transform.position = calcoffset(new Vector3(480, 528, 15.8f));
					mestext[0].Hide(false);
					break;
				case SCRKIND_.MONOPLAY:
                    button_spr = new PackedSprite[1];
					button_spr[0] = PackedSprite.Instantiate(pk1);
					button_spr[0].CalcCamera = CalcCamera.GetCamera;
					button_spr[0].transform.position = calcoffset(new Vector3(btnposx[2], 528, 15.8f));
					button_spr[0].PlayAnim(isJP?btnpat[2]:btnpatE[2]);
					button_spr[0].Hide(false);
					buttonbase_spr = new PackedSprite[1];
					buttonbase_spr[0] = PackedSprite.Instantiate(pk1);
					buttonbase_spr[0].CalcCamera = CalcCamera.GetCamera;
					buttonbase_spr[0].transform.position = calcoffset(new Vector3(btnbasex[2], 518, 15.85f));
					buttonbase_spr[0].PlayAnim(btnbasepat);
					buttonbase_spr[0].Hide(false);
					break;
            }
            // The local template reference is dropped first, so it no longer holds the loaded
            // resource when unused assets are unloaded; the instantiated sprites stay alive.
            pk1 = null;
            Resources.UnloadUnusedAssets();
        }

        /// <summary>
        /// Destroys every sprite made by SetMenuScreenRanking and nulls each array, so a repeated
        /// call, or one made before any setup, only skips null arrays and elements. The background
        /// test uses Unity's object bool conversion, which turns false once the object is
        /// destroyed.
        /// </summary>
        public static void FreeMenuScreen()
        {
            if (bg_spr)
                Destroy(bg_spr.gameObject);
			if (rankicon_spr != null)
			{
				for (int i = 0; i < rankicon_spr.Length; i++)
				{
					if (rankicon_spr[i] != null)
					{
						Destroy(rankicon_spr[i].gameObject);
					}
				}
				rankicon_spr = null;
			}
			if (rankplate_spr != null)
			{
				for (int i = 0; i < rankplate_spr.Length; i++)
				{
					if (rankplate_spr[i] != null)
					{
						Destroy(rankplate_spr[i].gameObject);
					}
				}
				rankplate_spr = null;
			}
			if (player1bp_spr != null)
			{
				for (int i = 0; i < player1bp_spr.Length; i++)
				{
					if (player1bp_spr[i] != null)
					{
						Destroy(player1bp_spr[i].gameObject);
					}
				}
				player1bp_spr = null;
			}
			if (player2bp_spr != null)
			{
				for (int i = 0; i < player2bp_spr.Length; i++)
				{
					if (player2bp_spr[i] != null)
					{
						Destroy(player2bp_spr[i].gameObject);
					}
				}
				player2bp_spr = null;
			}
			if (player3bp_spr != null)
			{
				for (int i = 0; i < player3bp_spr.Length; i++)
				{
					if (player3bp_spr[i] != null)
					{
						Destroy(player3bp_spr[i].gameObject);
					}
				}
				player3bp_spr = null;
			}
			if (player4bp_spr != null)
			{
				for (int i = 0; i < player4bp_spr.Length; i++)
				{
					if (player4bp_spr[i] != null)
					{
						Destroy(player4bp_spr[i].gameObject);
					}
				}
				player4bp_spr = null;
			}
            if (button_spr != null)
            {
                for (int i = 0; i < button_spr.Length; i++)
                {
                    if (button_spr[i] != null)
                    {
                        Destroy(button_spr[i].gameObject);
                    }
                }
                button_spr = null;
            }
			if (buttonbase_spr != null)
			{
				for (int i = 0; i < buttonbase_spr.Length; i++)
				{
					if (buttonbase_spr[i] != null)
					{
						Destroy(buttonbase_spr[i].gameObject);
					}
				}
				buttonbase_spr = null;
			}
			if (playernum_spr != null)
			{
				for (int i = 0; i < playernum_spr.Length; i++)
				{
					if (playernum_spr[i] != null)
					{
						Destroy(playernum_spr[i].gameObject);
					}
				}
				playernum_spr = null;
			}
			if( mestext != null)
			{
				for (int i=0;i<mestext.Length;i++)
				{
					if(mestext[i] !=null)
					{
						Destroy(mestext[i].gameObject);
					}
				}
				mestext=null;
			}
			// Four name slots are always hidden, whatever the number of rows that were set up;
			// they are hidden, not destroyed.
			for(int i=0;i<4;i++)
			{
				TestFontSprite.iOSFontHide(playername_text[i], true);
			}
		}

    /// <summary>
    /// Creates a fresh PrcMaster and clears both flags; callers that need wh_need_bankreset set use
    /// S_InitCommon instead.
    /// </summary>
    public static void S_InitCommonNoWH()
    {
		prcmaster= new UI_MiniGameResult.PrcMaster();
        prcmaster.Init(30);
		wh_need_bankreset=false;
		bUseTusin=false;
	}

	/// <summary>
	/// Same as S_InitCommonNoWH, but leaves wh_need_bankreset true.
	/// </summary>
	public static void S_InitCommon()
	{
		S_InitCommonNoWH();
		wh_need_bankreset=true;
	}

    /// <summary>
    /// 通信マルチからの送信
    /// </summary>
    public static void Seq_OtosuMenuMulti1_Init()
    {
		// The common init clears bUseTusin, so this networked path sets it again afterward.
		S_InitCommon();
		bUseTusin=true;
		// Every init step builds a new PrcMgr and calls Init and then SetBuf before it selects its
		// process class. It ends with IncStat, so the dispatcher runs Seq_OtosuMenu_Main on its
		// next call.
		prcmgr= new UI_MiniGameResult.PrcMgr();
        prcmgr.Init();
        prcmgr.SetBuf();
        is1Pmode = false;
        prcmgr.SetProcsetCls(cls_OtosuMenu_Tutorial_multi, null);
        err_typ = 0;
        seqMain.IncStat();
    }
    public static void Seq_OtosuMenuMulti2_Init()
    {
		// This ends in the same flag state as S_InitCommon followed by setting bUseTusin.
		S_InitCommonNoWH();
		wh_need_bankreset=true;
		bUseTusin=true;
		prcmgr= new UI_MiniGameResult.PrcMgr();
        prcmgr.Init();
        prcmgr.SetBuf();
        is1Pmode = false;
        // Self player number 0 takes the parent result flow; any other number takes the child
        // result flow.
        if (MiscParam.GetMiscParam.TusinMenu_SelfPlayerNum == 0)
        {
			prcmgr.SetProcsetCls(cls_OtosuMenu_Parent_Result, null);
		}
		else
        {
			prcmgr.SetProcsetCls(cls_OtosuMenu_Child_Result, null);
		}
        SoundManager.PlayBGM(SoundManager.eBGMLabel.B11);
        seqMain.IncStat();
    }
    /// <summary>
    /// bUseTusin stays false from the common init, and is1Pmode is set, which changes how a
    /// RESULTMENU request is handled later.
    /// </summary>
    public static void Seq_OtosuMenuMulti2_1p_Init()
    {
		S_InitCommon();
		prcmgr= new UI_MiniGameResult.PrcMgr();
        prcmgr.Init();
        prcmgr.SetBuf();
        is1Pmode = true;
        prcmgr.SetProcsetCls(cls_OtosuMenu_1p_Result, null);
        SoundManager.PlayBGM(SoundManager.eBGMLabel.B11);
        seqMain.IncStat();
    }
    /// <summary>
    /// is1Pmode is not touched here and keeps whatever value it last held; the BGM is stopped with
    /// a 0.2 argument.
    /// </summary>
    public static void Seq_OtosuMenuErr_Init()
    {
		S_InitCommon();
		prcmgr= new UI_MiniGameResult.PrcMgr();
        prcmgr.Init();
        prcmgr.SetBuf();
        prcmgr.SetProcsetCls(cls_OtosuMenu_Error2, null);
        SoundManager.StopBGM(0.2f);
        seqMain.IncStat();
    }
	/// <summary>
	/// The role selection is networked, so bUseTusin is set after the common init clears it.
	/// </summary>
	public static void Seq_SelRole_Init()
	{
		S_InitCommon();
		bUseTusin=true;
		prcmgr= new UI_MiniGameResult.PrcMgr();
        prcmgr.Init();
        prcmgr.SetBuf();
        is1Pmode = false;
        prcmgr.SetProcsetCls(cls_OtosuMenu_SelRole, null);
		seqMain.IncStat();
	}
	/// <summary>
	/// The data menus below share this layout and differ only in the process class they select.
	/// </summary>
	public static void Seq_DelData_Init()
	{
		S_InitCommon();
		prcmgr= new UI_MiniGameResult.PrcMgr();
		prcmgr.Init();
		prcmgr.SetBuf();
		prcmgr.SetProcsetCls(cls_DataDelMenu, null);
        seqMain.IncStat();
	}
	public static void Seq_BrokenData_Init()
	{
		S_InitCommon();
		prcmgr= new UI_MiniGameResult.PrcMgr();
		prcmgr.Init();
		prcmgr.SetBuf();
		prcmgr.SetProcsetCls(cls_BrokenDataMenu, null);
		seqMain.IncStat();
	}
	public static void Seq_FirstDataInit_Init()
	{
		S_InitCommon();
		prcmgr= new UI_MiniGameResult.PrcMgr();
		prcmgr.Init();
		prcmgr.SetBuf();
		prcmgr.SetProcsetCls(cls_FirstDataInitMenu, null);
		seqMain.IncStat();
	}
	public static void Seq_ReadFail_Init()
	{
		S_InitCommon();
		prcmgr= new UI_MiniGameResult.PrcMgr();
		prcmgr.Init();
		prcmgr.SetBuf();
		prcmgr.SetProcsetCls(cls_ReadFailMenu, null);
		seqMain.IncStat();
	}

    /// <summary>
    /// Runs prcmaster and then prcmgr on each call; while prcmgr.Main returns false nothing else
    /// happens, not even drawing. Once it returns true, both Regr calls run and req_next is
    /// checked. Every scene request returns before Draw, so only NONE or an unlisted value reaches
    /// the draw calls.
    /// </summary>
    public static void Seq_OtosuMenu_Main()
    {
        prcmaster.Main();
        if (!prcmgr.Main())
        {
            return;
        }
        prcmaster.Regr();
        prcmgr.Regr();
        switch (req_next)
        {
            case OTOSUMENU_REQ_.NONE:
                break;
            case OTOSUMENU_REQ_.BAYBADGE1P:
				// BAYBADGE1P clears IS_TUSIN and BAYBADGE sets it; both call TextTerminate and
				// then load the Bay scene.
				MiscParam.GetMiscParam.IS_TUSIN=false;
                TextTerminate();
                Application.LoadLevel("Bay");
				return;
            case OTOSUMENU_REQ_.BAYBADGE:
				MiscParam.GetMiscParam.IS_TUSIN=true;
                TextTerminate();
                Application.LoadLevel("Bay");
				return;
			case OTOSUMENU_REQ_.MAINMENU:
				MiscParam.GetMiscParam.IS_TUSIN=false;
                TextTerminate();
				Global.GetFieldParam().EnterMode=FieldParam.FLD_ENTERMODE.MENU;
				Application.LoadLevel("UI_Top");
				return;
            // FIELD and FIELD_FORCE take the same path here.
            case OTOSUMENU_REQ_.FIELD:
				MiscParam.GetMiscParam.IS_TUSIN=false;
                TextTerminate();
                FieldManager.Enter();
				return;
            case OTOSUMENU_REQ_.FIELD_FORCE:
				MiscParam.GetMiscParam.IS_TUSIN=false;
                TextTerminate();
                FieldManager.Enter();
				return;
            case OTOSUMENU_REQ_.RESULTMENU:
				// Only the non-single mode sets the field enter mode to MENU; both modes then load
				// BattleResult with ResultType set to MarbleSlash.
				if(is1Pmode)
				{
				}else{
					Global.GetFieldParam().EnterMode=FieldParam.FLD_ENTERMODE.MENU;
				}
				TextTerminate();
				MiscParam.GetMiscParam.ResultType=ResultShare.eResultType.MarbleSlash;
				Application.LoadLevel("BattleResult");
				return;
            // Unlike the other requests, this one leaves IS_TUSIN untouched.
            case OTOSUMENU_REQ_.TITLE_FILESEL:
                TextTerminate();
                Application.LoadLevel("UI_Title");
                return;

        }
        prcmaster.Draw();
        prcmgr.Draw();
    }
    /// <summary>
    /// Stops the BGM and terminates prcmgr before prcmaster. It does not advance seqMain, so it
    /// runs again on each call while the step stays on it.
    /// </summary>
    private static void Seq_Term()
    {
        SoundManager.StopBGM(0.2f);
		prcmgr.Term();
		prcmaster.Term();
    }


    public void Seq_OtosuMenuMulti1()
    {
        // Steps are indexed by seqMain's stat: 0 is the init (which advances itself), 1 is the
        // main loop and 2 is termination. Any stat outside 0..2 also runs Seq_Term, so a stray
        // value terminates instead of indexing out of range.
        SeqMgrFunc[] SEQ = {
			Seq_OtosuMenuMulti1_Init,
			Seq_OtosuMenu_Main,
			Seq_Term,
		};

        int stat = seqMain.GetStat();
        if (stat < 0 || stat >= SEQ.Length)
        {
			Seq_Term();
		}
		else
        {
			SEQ[stat]();
		}
	}

    public void Seq_OtosuMenu2()
    {
        // Same dispatch as Seq_OtosuMenuMulti1, starting with the parent or child result init.
        SeqMgrFunc[] SEQ = {
			Seq_OtosuMenuMulti2_Init,
			Seq_OtosuMenu_Main,
			Seq_Term,
		};

        int stat = seqMain.GetStat();
        if (stat < 0 || stat >= SEQ.Length)
        {
			Seq_Term();
		}
		else
        {
			SEQ[stat]();
		}
	}

    public void Seq_OtosuMenu2_1p()
    {
        // Same dispatch, starting with the single-player result init.
        SeqMgrFunc[] SEQ = {
			Seq_OtosuMenuMulti2_1p_Init,
			Seq_OtosuMenu_Main,
			Seq_Term,
		};

        int stat = seqMain.GetStat();
        if (stat < 0 || stat >= SEQ.Length)
        {
			Seq_Term();
		}
		else
        {
			SEQ[stat]();
		}
	}

    public void Seq_OtosuMenuErr()
    {
        // Same dispatch, starting with the error init, which also stops the BGM.
        SeqMgrFunc[] SEQ = {
			Seq_OtosuMenuErr_Init,
			Seq_OtosuMenu_Main,
			Seq_Term,
		};

        int stat = seqMain.GetStat();
        if (stat < 0 || stat >= SEQ.Length)
        {
			Seq_Term();
		}
		else
        {
			SEQ[stat]();
		}
	}
	public void Seq_OtosuMenuSelRole()
	{
        // Same dispatch, starting with the networked role selection init.
        SeqMgrFunc[] SEQ = {
			Seq_SelRole_Init,
			Seq_OtosuMenu_Main,
			Seq_Term,
		};

        int stat = seqMain.GetStat();
        if (stat < 0 || stat >= SEQ.Length)
        {
			Seq_Term();
		}
		else
        {
			SEQ[stat]();
		}
	}
	public void Seq_DelMenu()
	{
        // Same dispatch, starting with the data delete menu init.
        SeqMgrFunc[] SEQ = {
			Seq_DelData_Init,
			Seq_OtosuMenu_Main,
			Seq_Term,
		};

        int stat = seqMain.GetStat();
        if (stat < 0 || stat >= SEQ.Length)
        {
			Seq_Term();
		}
		else
        {
			SEQ[stat]();
		}
	}
	public void Seq_BrokenDatMenu()
	{
        // Same dispatch, starting with the broken data menu init.
        SeqMgrFunc[] SEQ = {
			Seq_BrokenData_Init,
			Seq_OtosuMenu_Main,
			Seq_Term,
		};

        int stat = seqMain.GetStat();
        if (stat < 0 || stat >= SEQ.Length)
        {
			Seq_Term();
		}
		else
        {
			SEQ[stat]();
		}
	}
    public void Seq_FirstDataInitMenu()
    {
        // Same dispatch, starting with the first data init menu.
        SeqMgrFunc[] SEQ = {
			Seq_FirstDataInit_Init,
			Seq_OtosuMenu_Main,
			Seq_Term,
		};

        int stat = seqMain.GetStat();
        if (stat < 0 || stat >= SEQ.Length)
        {
			Seq_Term();
		}
		else
        {
			SEQ[stat]();
		}
    }

    public void Seq_ReadFailMenu()
    {
        // Same dispatch, starting with the read failure menu init.
        SeqMgrFunc[] SEQ = {
			Seq_ReadFail_Init,
			Seq_OtosuMenu_Main,
			Seq_Term,
		};

        int stat = seqMain.GetStat();
        if (stat < 0 || stat >= SEQ.Length)
        {
			Seq_Term();
		}
		else
        {
			SEQ[stat]();
		}
    }
    }
}
