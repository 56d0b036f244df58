/*
 * Runs the result and reconnect menu that follows a minigame as step functions driven by PrcMgr.
 * Each prc_ method does one step's work and then either calls NextStep on the manager it is given
 * or returns without advancing, so the same step runs again. Scores in MiscParam.OtosuGame_BP are
 * sorted into three shared rank tables, which the ranking screens, S_ShowRanking and
 * prc_NRM_CalcGlobalResult then read. The parent side opens a room, waits for a child and sends a
 * two-button choice through CommRaw.GameKitControl; the child side waits for that choice and
 * stores it in member_data_command. A -1 from a comm check, or a failed parent send or retry
 * check, closes the link and switches to the error class.
 */
using UnityEngine;
public partial class UI_MiniGameResult : MonoBehaviour
{
private partial class OtosuMenuObj
{
	/// <summary>
	/// Shared manager whose process class prc_CHG_EntryAgain replaces; this is separate from the
	/// imgr that each step receives.
	/// </summary>
	public static UI_MiniGameResult.PrcMgr prcmgr { get; set; }
	public static UI_MiniGameResult.PrcMaster prcmaster { get; set; }
	public bool exit { get; set; }
	public int next_stat { get; set; }
	public int play_mode { get; set; }
	public bool is_parent { get; set; }
	public static OM_MySsid ssid { get; set; }
	/// <summary>
	/// Bit set of connected members; prc_NRM_Parent_Connect_i sets it to 1, which leaves only bit 0
	/// for the parent.
	/// </summary>
	public static ushort member_bitmap { get; set; }
	public static ushort member_bitmap_change { get; set; }
	public static OM_MemberData[] member_list { get; set; }
	public string[] draw_nick_name { get; set; }
	public static bool member_data_busy { get; set; }
	public static bool member_data_change { get; set; }
	public static ushort member_data_packet_cnt { get; set; }
	public static ushort[] member_bitmap_recv { get; set; }
	public static ushort[] member_data_packet_cnt_recv { get; set; }
	/// <summary>
	/// Command value that prc_CHG_EntryAgain and prc_NRM_Child_WaitOtherConnect read;
	/// prc_NRM_Child_Wait writes 8 or 7 into it from the parent's choice.
	/// </summary>
	public static ushort member_data_command { get; set; }
	public static ushort sel_parent { get; set; }
	public static OM_MemberInfo memberinfo { get; set; }
	public static bool memberinfo_busy { get; set; }
	public static bool memberinfo_change { get; set; }
	public static bool memberinfo_entry { get; set; }
	public static ushort parent_bitmap { get; set; }
	public ushort parent_num { get; set; }
	public ushort parent_bitmap_change { get; set; }
	public OM_ParentData[] parent_list { get; set; }
	public OM_MemberInfo[] show_parent_list { get; set; }
	public static int parent_sel { get; set; }
	public string connect_mac_address { get; set; }
	public static string[] child_mac_address_tmp { get; set; }
	public static int member_num { get; set; }
	public ushort self_num { get; set; }
	/// <summary>
	/// Maps a display position (0 is the top) to a player index; both sort methods fill it.
	/// </summary>
	public static ushort[] result_pos2ply_tbl { get; set; }
	/// <summary>
	/// Maps a position to its rank. Ranks are dense: equal scores share a rank, and the next lower
	/// score gets that rank plus one, not the rank plus the number of tied players.
	/// </summary>
	public static ushort[] result_pos2rank_tbl { get; set; }
	/// <summary>
	/// Maps a player index to its rank; the code indexes it with TusinMenu_SelfPlayerNum to get the
	/// local player's rank.
	/// </summary>
	public static ushort[] result_ply2rank_tbl { get; set; }
	/// <summary>
	/// S_SortPlayerRank sets this true only when position 1 has a lower score than position 0, so a
	/// shared top score leaves it false; S_SortPlayerRank1p always sets it true.
	/// </summary>
	public static bool winner_is_exist { get; set; }
	/// <summary>
	/// Set by S_ShowRanking to 2, 1 or 0.
	/// </summary>
	public static ushort self_result { get; set; }
	/// <summary>
	/// Set to 0 by S_ClsInit_SelRole and to 1 by the result and stage-select init methods.
	/// </summary>
	public static ushort err_typ { get; set; }
	public bool child_disconnected { get; set; }
	public static bool wh_need_bankreset { get; set; }
	public static OTOSUMENU_REQ_ req_next { get; set; }
	public bool bShowCursor { get; set; }
	public static bool bUseTusin { get; set; }
	public PrcMgr prcmgr_linklevel { get; set; }
	public bool bShowLinkLevel { get; set; }
	public static bool is1Pmode { get; set; }
	public bool isPalAnim { get; set; }
	/// <summary>
	/// Frame counter shared by several steps; each *_i step seeds it before its partner step counts
	/// it.
	/// </summary>
	public static ushort wkU16a { get; set; }
	public static ushort wkU16b { get; set; }
	public static ushort wkU16c { get; set; }
	public ushort wkU16d { get; set; }
	public static ushort wkregU16a { get; set; }
	public ushort wkregU16b { get; set; }
	public ushort wkregU16c { get; set; }
	public static float wkFX32a { get; set; }
	public static float wkFX32b { get; set; }
	public float wkFX32c { get; set; }
	public float wkFX32d { get; set; }
	public static PrcMgr wkPrcMgrA { get; set; }
	public static PrcMgr wkPrcMgrB { get; set; }
	public static PrcMgr wkPrcMgrC { get; set; }
	public static PrcMgr wkPrcMgrD { get; set; }
	public static PrcMgr wkPrcMgrE { get; set; }
	public PrcMgr wkPrcMgrSftRst { get; set; }
	public static bool g_bSkipTitle { get; set; }
	public static void S_KillRankObj()
	{
		prcmaster.KillIfExist_Hdl(wkPrcMgrA);
		prcmaster.KillIfExist_Hdl(wkPrcMgrB);
		prcmaster.KillIfExist_Hdl(wkPrcMgrC);
		prcmaster.KillIfExist_Hdl(wkPrcMgrD);
		prcmaster.KillIfExist_Hdl(wkPrcMgrE);
	}
	public static RETPRC prc_NRM_DrawMember(PrcMgr imgr)
	{
		OtosuMenu_DrawMemberName();
		imgr.NextStep();
		return RETPRC.PRC_CONTINUE;
	}
	/// <summary>
	/// Selection sort in descending order of OtosuGame_BP over TusinMenu_Num_Player players,
	/// filling all three rank tables and winner_is_exist.
	/// </summary>
	public static void S_SortPlayerRank()
	{
		MiscParam getMiscParam = MiscParam.GetMiscParam;
		ushort num = 0;
		ushort num2 = 0;
		ushort num3 = ushort.MaxValue;
		winner_is_exist = false;
		// Each pass places the highest unplaced score. The ushort mask num marks the players
		// already placed, so only player indices 0 to 15 can be tracked.
		for (int i = 0; i < getMiscParam.TusinMenu_Num_Player; i++)
		{
			ushort num4 = ushort.MaxValue;
			ushort num5 = 0;
			for (int j = 0; j < getMiscParam.TusinMenu_Num_Player; j++)
			{
				// Because the test is <=, the later index wins among equal scores. num5 starts at
				// 0, so an unplaced player always qualifies and each pass places someone.
				if ((num & (1 << j)) == 0 && num5 <= getMiscParam.OtosuGame_BP[j])
				{
					num5 = getMiscParam.OtosuGame_BP[j];
					num4 = (ushort)j;
				}
			}
			// The rank goes up only when the score differs from the previously placed one; a num3
			// of MaxValue marks the first pass, which keeps rank 0.
			if (num3 != ushort.MaxValue && num5 != num3)
			{
				if (i == 1)
				{
					winner_is_exist = true;
				}
				num2++;
			}
			// Example: BP = [50, 80, 50, 20] gives pos2ply [1,2,0,3], pos2rank [0,1,1,2] and
			// ply2rank [1,0,1,2], and winner_is_exist is true because 50 differs from 80 at i ==
			// 1.
			result_pos2rank_tbl[i] = num2;
			result_ply2rank_tbl[num4] = num2;
			num3 = num5;
			result_pos2ply_tbl[i] = num4;
			num |= (ushort)(1 << (int)num4);
		}
	}
	/// <summary>
	/// Same sort as S_SortPlayerRank, except that winner_is_exist is forced true and player 0 gets
	/// special handling when it ties the top score.
	/// </summary>
	public static void S_SortPlayerRank1p()
	{
		MiscParam getMiscParam = MiscParam.GetMiscParam;
		ushort num = 0;
		ushort num2 = 0;
		ushort num3 = ushort.MaxValue;
		winner_is_exist = true;
		for (int i = 0; i < getMiscParam.TusinMenu_Num_Player; i++)
		{
			ushort num4 = ushort.MaxValue;
			ushort num5 = 0;
			for (int j = 0; j < getMiscParam.TusinMenu_Num_Player; j++)
			{
				if ((num & (1 << j)) == 0 && num5 <= getMiscParam.OtosuGame_BP[j])
				{
					num5 = getMiscParam.OtosuGame_BP[j];
					num4 = (ushort)j;
				}
			}
			if (num3 != ushort.MaxValue && num5 != num3)
			{
				num2++;
			}
			else if (i == 1 && num4 == 0)
			{
				num2++;
			}
			result_pos2rank_tbl[i] = num2;
			result_ply2rank_tbl[num4] = num2;
			num3 = num5;
			result_pos2ply_tbl[i] = num4;
			num |= (ushort)(1 << (int)num4);
		}
		// Swaps only the display order so that a tied player 0 shows first. The rank tables are
		// left as they are. Example: BP [40,40,10] gives pos2ply [0,1,2] with ply2rank [1,0,2].
		if (result_pos2ply_tbl[1] == 0 && getMiscParam.OtosuGame_BP[0] == getMiscParam.OtosuGame_BP[result_pos2ply_tbl[0]])
		{
			result_pos2ply_tbl[1] = result_pos2ply_tbl[0];
			result_pos2ply_tbl[0] = 0;
		}
	}
	/// <summary>
	/// ipos must be below the number of sorted positions; the position is mapped to a player and
	/// then to that member's nick_name.
	/// </summary>
	public static string S_Pos2Name(ushort ipos)
	{
		ushort num = result_pos2ply_tbl[ipos];
		return member_list[num].nick_name;
	}
	/// <summary>
	/// The result depends only on the local player's rank: 2 for a unique top, or for a tied top in
	/// 1P mode; 0 for a tied top otherwise; 1 for any lower rank. When there are zero players,
	/// self_result is not assigned.
	/// </summary>
	public static void S_ShowRanking()
	{
		for (int i = 0; i < MiscParam.GetMiscParam.TusinMenu_Num_Player; i++)
		{
			if (winner_is_exist && result_ply2rank_tbl[MiscParam.GetMiscParam.TusinMenu_SelfPlayerNum] == 0)
			{
				self_result = 2;
			}
			else if (result_ply2rank_tbl[MiscParam.GetMiscParam.TusinMenu_SelfPlayerNum] == 0)
			{
				if (is1Pmode)
				{
					self_result = 2;
				}
				else
				{
					self_result = 0;
				}
			}
			else
			{
				self_result = 1;
			}
		}
	}
	/// <summary>
	/// Clamps the first four scores to BP_MAX before the result screen; OtosuGame_BP needs at least
	/// four entries.
	/// </summary>
	public static void S_ClsInit_Result(params object[] args)
	{
		err_typ = 1;
		for (int i = 0; i < 4; i++)
		{
			if (MiscParam.GetMiscParam.OtosuGame_BP[i] > BP_MAX)
			{
                MiscParam.GetMiscParam.OtosuGame_BP[i] = BP_MAX;
			}
		}
	}
	public static void S_ClsInit(params object[] args)
	{
	}
	public static void S_ClsInit_Title(params object[] args)
	{
		g_bSkipTitle = false;
		FreeMenuScreen();
	}
	public static void S_ClsInitMainTitle(params object[] args)
	{
	}
	public static void S_ClsTerm_Title()
	{
		SoundManager.StopAllStream();
	}
	public static void S_ClsTermMainTitle()
	{
		SoundManager.StopAllStream();
		prcmaster.KillIfExist_Hdl(wkPrcMgrA);
		prcmaster.KillIfExist_Hdl(wkPrcMgrB);
		prcmaster.KillIfExist_Hdl(wkPrcMgrC);
		prcmaster.KillIfExist_Hdl(wkPrcMgrD);
		prcmaster.KillIfExist_Hdl(wkPrcMgrE);
		FreeMenuScreen();
	}
	/// <summary>
	/// Zeroes all four round scores and the running totals when role selection starts.
	/// </summary>
	public static void S_ClsInit_SelRole(params object[] args)
	{
		for (int i = 0; i < 4; i++)
		{
			MiscParam.GetMiscParam.OtosuGame_BP[i] = 0;
		}
		MiscParam.GetMiscParam.TotalGetBP = 0;
		MiscParam.GetMiscParam.TotalWinCount = 0;
		err_typ = 0;
	}
	public static void S_ClsTerm_SelRole()
	{
		FreeMenuScreen();
		prcmaster.KillIfExist_Hdl(wkPrcMgrA);
		prcmaster.KillIfExist_Hdl(wkPrcMgrB);
	}
	public static void S_ClsInit_SelStage(params object[] args)
	{
		err_typ = 1;
	}
	public static void S_ClsTerm_SelStage()
	{
		FreeMenuScreen();
		prcmaster.KillIfExist_Hdl(wkPrcMgrA);
		prcmaster.KillIfExist_Hdl(wkPrcMgrE);
	}
	public static void S_ClsInit_DataDel(params object[] args)
	{
	}
	public static void S_ClsTerm_DataDel()
	{
		prcmaster.KillIfExist_Hdl(wkPrcMgrA);
		prcmaster.KillIfExist_Hdl(wkPrcMgrB);
	}
	public static void S_ClsTerm_Result()
	{
		FreeMenuScreen();
	}
	public static void S_ClsRegr()
	{
	}
	public static void S_ClsDraw()
	{
	}
	/// <summary>
	/// Counts a win only when the local player alone holds rank 0, and then adds that player's
	/// round score to TotalGetBP, capped at BP_MAX.
	/// </summary>
	public static RETPRC prc_NRM_CalcGlobalResult(PrcMgr imgr)
	{
		if (winner_is_exist && result_ply2rank_tbl[MiscParam.GetMiscParam.TusinMenu_SelfPlayerNum] == 0)
		{
			MiscParam.GetMiscParam.TotalWinCount++;
			if (MiscParam.GetMiscParam.mbsMenuKind != 0)
			{
				MiscParam.GetMiscParam.IsMbsWin = true;
			}
		}
		MiscParam.GetMiscParam.TotalGetBP += MiscParam.GetMiscParam.OtosuGame_BP[(int)MiscParam.GetMiscParam.TusinMenu_SelfPlayerNum];
		if (MiscParam.GetMiscParam.TotalGetBP > BP_MAX)
		{
            MiscParam.GetMiscParam.TotalGetBP = BP_MAX;
		}
		imgr.NextStep();
		return RETPRC.PRC_RETRY;
	}
	/// <summary>
	/// Acts on the command received from the other side. GAMEAGAIN switches the shared prcmgr to
	/// stage select, GAMEQUIT advances, and any other value is logged.
	/// </summary>
	public static RETPRC prc_CHG_EntryAgain(PrcMgr imgr)
	{
		switch ((OM_MEMBER_CMD)member_data_command)
		{
		case OM_MEMBER_CMD.GAMEAGAIN:
			S_KillRankObj();
			// Self player number 0 takes the parent stage-select class; any other number takes the
			// child class.
			if (MiscParam.GetMiscParam.TusinMenu_SelfPlayerNum == 0)
			{
				prcmgr.SetProcsetCls(cls_OtosuMenu_Parent_SelStage, null);
			}
			else
			{
				prcmgr.SetProcsetCls(cls_OtosuMenu_Child_SelStage, null);
			}
			break;
		case OM_MEMBER_CMD.GAMEQUIT:
			imgr.NextStep();
			break;
		// On an unknown command the step does not call NextStep, so it keeps running and logging
		// until the command changes.
		default:
			UnityEngine.MonoBehaviour.print("CHG_ENTRYAGAIN::ErrCommand" + ((OM_MEMBER_CMD)member_data_command));
			break;
		}
		return RETPRC.PRC_CONTINUE;
	}
	public static RETPRC prc_NRM_SetReg(PrcMgr imgr)
	{
		imgr.NextStep();
		return RETPRC.PRC_CONTINUE;
	}
	/// <summary>
	/// Shows the closing message, registers wkPrcMgrE and seeds a 30-call countdown for
	/// prc_OtosuMenu_EndTusin.
	/// </summary>
	public static RETPRC prc_OtosuMenu_EndTusin_i(PrcMgr imgr)
	{
		S_KillRankObj();
		FreeMenuScreen();
		SetMenuScreenRankingWait(MENU_BAYBADGE_.GetMessage(32));
		wkPrcMgrE.Init();
		prcmaster.EntryMgr(wkPrcMgrE);
		wkU16a = 30;
		imgr.NextStep();
		return RETPRC.PRC_CONTINUE;
	}
	/// <summary>
	/// Must follow prc_OtosuMenu_EndTusin_i. After 30 calls wkU16a reaches 0, so the step kills
	/// wkPrcMgrE and advances.
	/// </summary>
	public static RETPRC prc_OtosuMenu_EndTusin(PrcMgr imgr)
	{
		wkU16a--;
		if (wkU16a == 0)
		{
			prcmaster.Kill_Hdl(wkPrcMgrE);
			imgr.NextStep();
		}
		return RETPRC.PRC_CONTINUE;
	}
	/// <summary>
	/// This and the two Req steps after it only set req_next and never call NextStep.
	/// </summary>
	public static RETPRC prc_OtosuMenu_ReqMenuResult(PrcMgr imgr)
	{
		req_next = OTOSUMENU_REQ_.RESULTMENU;
		return RETPRC.PRC_CONTINUE;
	}
	public static RETPRC prc_OtosuMenu_ReqField(PrcMgr imgr)
	{
		req_next = OTOSUMENU_REQ_.FIELD;
		return RETPRC.PRC_CONTINUE;
	}
	public static RETPRC prc_OtosuMenu_ReqField2(PrcMgr imgr)
	{
		req_next = OTOSUMENU_REQ_.FIELD_FORCE;
		return RETPRC.PRC_CONTINUE;
	}
	public static void S_Parent_OnMemberChange()
	{
		memberinfo_change = true;
		member_data_change = true;
		member_bitmap_change = 0;
	}
	/// <summary>
	/// Fetches the player count into memberinfo; memberinfo_busy is left false on return.
	/// </summary>
	public static void S_Parent_OnMemberChange_GetInf()
	{
		memberinfo_change = false;
		memberinfo.member_count = (ushort)CommRaw.GameKitControl.GetPlayerNum();
		memberinfo_busy = true;
		memberinfo_busy = false;
	}
	/// <summary>
	/// Clears all member and packet state for the first four receive slots, then counts the parent
	/// as the single member, with bitmap bit 0 set.
	/// </summary>
	public static RETPRC prc_NRM_Parent_Connect_i(PrcMgr imgr)
	{
		member_bitmap = 0;
		member_bitmap_change = 0;
		memberinfo_busy = false;
		memberinfo_change = false;
		memberinfo_entry = true;
		member_data_busy = false;
		member_data_change = false;
		member_data_packet_cnt = 0;
		for (int i = 0; i < 4; i++)
		{
			member_bitmap_recv[i] = 0;
			member_data_packet_cnt_recv[i] = 0;
		}
		member_data_command = 0;
		memberinfo.member_count = 1;
		member_bitmap = 1;
		imgr.NextStep();
		return RETPRC.PRC_CONTINUE;
	}
	/// <summary>
	/// Opens the room once and moves on at once, without waiting for a result.
	/// </summary>
	public static RETPRC prc_NRM_Parent_Connect_i_WaitStart(PrcMgr imgr)
	{
		CommRaw.GameKitControl.CommOpenRoom();
		imgr.NextStep();
		return RETPRC.PRC_CONTINUE;
	}
	public static RETPRC prc_NRM_Parent_Connect(PrcMgr imgr)
	{
		imgr.NextStep();
		return RETPRC.PRC_CONTINUE;
	}
	public static RETPRC prc_NRM_Parent_Connect_WaitStart(PrcMgr imgr)
	{
		imgr.NextStep();
		return RETPRC.PRC_CONTINUE;
	}
	public static RETPRC prc_NRM_Parent_Connect_SelStage(PrcMgr imgr)
	{
		imgr.NextStep();
		return RETPRC.PRC_CONTINUE;
	}
	public static RETPRC prc_NRM_Parent_WaitChildConnect_i(PrcMgr imgr)
	{
		SetMenuScreenRankingWait(MENU_BAYBADGE_.GetMessage(13));
		wkregU16a = 600;
		imgr.NextStep();
		return RETPRC.PRC_CONTINUE;
	}
	/// <summary>
	/// Polls CheckStageSelIn: 0 keeps waiting, -1 takes the disconnect path, and any other value
	/// shows the parent stage-select screen.
	/// </summary>
	public static RETPRC prc_NRM_Parent_WaitChildConnect_i_SelStage(PrcMgr imgr)
	{
		switch (CommRaw.GameKitControl.CheckStageSelIn())
		{
		case 0:
			return RETPRC.PRC_CONTINUE;
		case -1:
			CommRaw.GameKitControl.CommClose();
			MiscParam.GetMiscParam.CommErrCode = MiscParam.COMERR_.DISCONNECTED;
			// Disconnect path, repeated across these steps: close the link, record DISCONNECTED,
			// switch to the error class, then push the disconnect layer followed by the fade-out
			// layer.
			imgr.SetProcsetCls(cls_OtosuMenu_Error2, null);
			imgr.PushLayer(prcset_OtosuMenu_Child_Disconnect);
			imgr.PushLayer(prcset_OtosuMenu_FadeOutNormal);
			return RETPRC.PRC_CONTINUE;
		}
		SetMenuScreen(MENUSCRKIND.SelStageP);
		wkU16a = 600;
		imgr.NextStep();
		return RETPRC.PRC_CONTINUE;
	}
	/// <summary>
	/// Waits for CheckAck. Once it arrives, the step builds the two button labels, ranks players
	/// and shows the PARENT_RETRY ranking with names in position order.
	/// </summary>
	public static RETPRC prc_NRM_Parent_Sel_i(PrcMgr imgr)
	{
		switch (CommRaw.GameKitControl.CheckAck())
		{
		case 0:
			return RETPRC.PRC_CONTINUE;
		case -1:
			CommRaw.GameKitControl.CommClose();
			MiscParam.GetMiscParam.CommErrCode = MiscParam.COMERR_.DISCONNECTED;
			imgr.SetProcsetCls(cls_OtosuMenu_Error2, null);
			imgr.PushLayer(prcset_OtosuMenu_Child_Disconnect);
			imgr.PushLayer(prcset_OtosuMenu_FadeOutNormal);
			return RETPRC.PRC_CONTINUE;
		}
		string[] str = new string[2]
		{
			MENU_BAYBADGE_.GetMessage(28),
			MENU_BAYBADGE_.GetMessage(29)
		};
		prcmaster.KillIfExist_Hdl(wkPrcMgrE);
		S_SortPlayerRank();
		string[] array = new string[MiscParam.GetMiscParam.TusinMenu_Num_Player];
		for (int i = 0; i < MiscParam.GetMiscParam.TusinMenu_Num_Player; i++)
		{
			array[i] = S_Pos2Name((ushort)i);
		}
		SetMenuScreenRanking(SCRKIND_.PARENT_RETRY, array, str);
		S_ShowRanking();
		sel_parent = ushort.MaxValue;
		wkU16b = member_bitmap;
		imgr.NextStep();
		return RETPRC.PRC_CONTINUE;
	}
	public static RETPRC prc_NRM_Parent_Sel_i_WaitStart(PrcMgr imgr)
	{
		SetMenuScreen(MENUSCRKIND.WaitStartP);
		wkU16a = 65535;
		imgr.NextStep();
		return RETPRC.PRC_CONTINUE;
	}
	/// <summary>
	/// Polls the two buttons every call. Button 0 sends false and advances. Button 1 sends true
	/// and, if the send succeeds, switches to parent stage select with a fade-out.
	/// </summary>
	public static RETPRC prc_NRM_Parent_Sel(PrcMgr imgr)
	{
		Rect r = calctouchoffset(new Rect(btnposx[0], 528f, 260f, 68f));
		Rect r2 = calctouchoffset(new Rect(btnposx[1], 528f, 260f, 68f));
		// The action fires when the rect registers a click but is no longer active; while it is
		// still active, only the pressed animation plays.
		if (mUITouch.isClickRect(r))
		{
			if (!mUITouch.isActiveRect(r))
			{
				SoundManager.PlaySE(SoundManager.eSELabel.Menu_Msystem_execute);
				CommRaw.GameKitControl.ParentSendEndMenuSelect(false);
				imgr.NextStep();
				mUITouch.ResetState();
			}
			else
			{
				button_spr[0].PlayAnim(isJP ? btnpato[0] : btnpatoE[0]);
			}
		}
		else if (button_spr != null)
		{
			button_spr[0].PlayAnim(isJP ? btnpat[0] : btnpatE[0]);
		}
		if (mUITouch.isClickRect(r2))
		{
			if (!mUITouch.isActiveRect(r2))
			{
				SoundManager.PlaySE(SoundManager.eSELabel.Menu_Msystem_execute);
				// A failed send of the true choice takes the disconnect path instead of going to
				// stage select.
				if (!CommRaw.GameKitControl.ParentSendEndMenuSelect(true))
				{
					CommRaw.GameKitControl.CommClose();
					MiscParam.GetMiscParam.CommErrCode = MiscParam.COMERR_.DISCONNECTED;
					imgr.SetProcsetCls(cls_OtosuMenu_Error2, null);
					imgr.PushLayer(prcset_OtosuMenu_Child_Disconnect);
					imgr.PushLayer(prcset_OtosuMenu_FadeOutNormal);
					return RETPRC.PRC_CONTINUE;
				}
				imgr.SetProcsetCls(cls_OtosuMenu_Parent_SelStage, null);
				imgr.PushLayer(prcset_OtosuMenu_FadeOutNormal);
				mUITouch.ResetState();
			}
			else
			{
				button_spr[1].PlayAnim(isJP ? btnpato[1] : btnpatoE[1]);
			}
		}
		else if (button_spr != null)
		{
			button_spr[1].PlayAnim(isJP ? btnpat[1] : btnpatE[1]);
		}
		// Runs on every call, including one in which a button has just fired, so a failed retry
		// check still takes the disconnect path.
		if (!CommRaw.GameKitControl.ParentCheckRetry())
		{
			CommRaw.GameKitControl.CommClose();
			MiscParam.GetMiscParam.CommErrCode = MiscParam.COMERR_.DISCONNECTED;
			imgr.SetProcsetCls(cls_OtosuMenu_Error2, null);
			imgr.PushLayer(prcset_OtosuMenu_Child_Disconnect);
			imgr.PushLayer(prcset_OtosuMenu_FadeOutNormal);
			return RETPRC.PRC_CONTINUE;
		}
		return RETPRC.PRC_CONTINUE;
	}
	/// <summary>
	/// Shows the wait message, registers wkPrcMgrE and seeds wkU16a with 600.
	/// </summary>
	public static RETPRC prc_NRM_Child_Connect_i(PrcMgr imgr)
	{
		SetMenuScreenRankingWait(MENU_BAYBADGE_.GetMessage(13));
		wkPrcMgrE.Init();
		prcmaster.EntryMgr(wkPrcMgrE);
		wkU16a = 600;
		imgr.NextStep();
		return RETPRC.PRC_CONTINUE;
	}
	/// <summary>
	/// Only decrements wkU16a and never calls NextStep itself.
	/// </summary>
	public static RETPRC prc_NRM_Child_Connect(PrcMgr imgr)
	{
		wkU16a--;
		return RETPRC.PRC_CONTINUE;
	}
	public static RETPRC prc_NRM_Child_WaitOtherConnect_i(PrcMgr imgr)
	{
		wkU16a = 65535;
		wkU16b = 0;
		wkU16c = 0;
		imgr.NextStep();
		return RETPRC.PRC_CONTINUE;
	}
	public static RETPRC prc_NRM_Child_WaitOtherConnect(PrcMgr imgr)
	{
		// Latches a pending update in wkU16c so it survives calls made while member_data_busy is
		// set.
		if (member_bitmap_change != 0)
		{
			wkU16c = 1;
		}
		if (!member_data_busy && wkU16c != 0)
		{
			OM_MemberDataPacketChild oM_MemberDataPacketChild = member_data_packet_child;
			oM_MemberDataPacketChild.bitmap = member_bitmap;
			oM_MemberDataPacketChild.packet_cnt = member_data_packet_cnt;
			wkU16c = 0;
			member_data_busy = true;
			member_data_busy = false;
		}
		// Advances only when member_data_command equals 4.
		if (member_data_command == 4)
		{
			imgr.NextStep();
		}
		return RETPRC.PRC_CONTINUE;
	}
	/// <summary>
	/// Shows the CHILD_WAIT ranking, resets the blink counter and sends the comm state once before
	/// prc_NRM_Child_Wait starts polling.
	/// </summary>
	public static RETPRC prc_NRM_Child_Wait_i(PrcMgr imgr)
	{
		string[] arg = new string[1] { MENU_BAYBADGE_.GetMessage(30) };
		S_SortPlayerRank();
		string[] array = new string[MiscParam.GetMiscParam.TusinMenu_Num_Player];
		for (int i = 0; i < MiscParam.GetMiscParam.TusinMenu_Num_Player; i++)
		{
			array[i] = S_Pos2Name((ushort)i);
		}
		SetMenuScreenRanking(SCRKIND_.CHILD_WAIT, array, arg);
		S_ShowRanking();
		wkU16a = 65535;
		wkU16c = 0;
		CommRaw.GameKitControl.CommStateSend(true);
		imgr.NextStep();
		return RETPRC.PRC_RETRY;
	}
	public static RETPRC prc_NRM_Child_Wait(PrcMgr imgr)
	{
		switch (CommRaw.GameKitControl.ChildWaitEndMenuSelect())
		{
		// Turns the parent's choice into a command: result 1 stores 8 and result 2 stores 7. The
		// blink and resend code below still runs on that same call.
		case 1:
			member_data_command = 8;
			imgr.NextStep();
			break;
		case 2:
			member_data_command = 7;
			imgr.NextStep();
			break;
		case -1:
			CommRaw.GameKitControl.CommClose();
			MiscParam.GetMiscParam.CommErrCode = MiscParam.COMERR_.DISCONNECTED;
			imgr.SetProcsetCls(cls_OtosuMenu_Error2, null);
			imgr.PushLayer(prcset_OtosuMenu_Child_Disconnect);
			imgr.PushLayer(prcset_OtosuMenu_FadeOutNormal);
			return RETPRC.PRC_CONTINUE;
		}
		// Blinks the message: it is shown while wkU16c % 30 is between 0 and 20 and hidden from 21
		// to 29, which gives 21 frames on and 9 off.
		wkU16c++;
		if (wkU16c % 30 <= 20)
		{
			mestext[0].Hide(false);
		}
		else
		{
			mestext[0].Hide(true);
		}
		// Sends the comm state again every 60 calls while waiting.
		if (wkU16c % 60 == 0)
		{
			CommRaw.GameKitControl.CommStateSend(true);
		}
		return RETPRC.PRC_CONTINUE;
	}
	/// <summary>
	/// Fills up to four member names for 1P mode from the round's row of OtosuMenu1pNameTbl and
	/// stops at the first MaxValue entry.
	/// </summary>
	public static RETPRC prc_NGM_Set1pmodeDat(PrcMgr imgr)
	{
		member_num = 0;
		int i;
		for (i = 0; i < 4; i++)
		{
			ushort num = OtosuMenu1pNameTbl[MiscParam.GetMiscParam.OtosuGame_Single_RoundNum, i];
			if (num == ushort.MaxValue)
			{
				break;
			}
			string nick_name = MENU_BAYBADGE_NAME_.GetMessage(num);
			member_list[i].nick_name = nick_name;
			member_num++;
		}
		// The loop index at exit becomes the player count; for example, a row of [a, b, MaxValue,
		// …] gives 2 players.
		MiscParam.GetMiscParam.TusinMenu_Num_Player = (ushort)i;
		imgr.NextStep();
		return RETPRC.PRC_CONTINUE;
	}
	/// <summary>
	/// Builds the names from member_num, which prc_NGM_Set1pmodeDat sets equal to
	/// TusinMenu_Num_Player.
	/// </summary>
	public static RETPRC prc_NGM_ShowRanking1p_i(PrcMgr imgr)
	{
		string[] str = new string[1] { MENU_BAYBADGE_.GetMessage(31) };
		S_SortPlayerRank1p();
		string[] array = new string[member_num];
		for (int i = 0; i < member_num; i++)
		{
			array[i] = S_Pos2Name((ushort)i);
		}
		SetMenuScreenRanking(SCRKIND_.MONOPLAY, array, str);
		S_ShowRanking();
		wkregU16a = ushort.MaxValue;
		sel_parent = ushort.MaxValue;
		imgr.NextStep();
		return RETPRC.PRC_CONTINUE;
	}
	/// <summary>
	/// Single-button version of prc_NRM_Parent_Sel at btnposx[2]; it advances when the button
	/// fires.
	/// </summary>
	public static RETPRC prc_NGM_ShowRanking1p(PrcMgr imgr)
	{
		Rect r = calctouchoffset(new Rect(btnposx[2], 528f, 260f, 68f));
		if (mUITouch.isClickRect(r))
		{
			if (!mUITouch.isActiveRect(r))
			{
				SoundManager.PlaySE(SoundManager.eSELabel.Menu_Msystem_execute);
				imgr.NextStep();
				mUITouch.ResetState();
				button_spr[0].PlayAnim(isJP ? 30 : 41);
			}
			else
			{
				button_spr[0].PlayAnim(isJP ? 31 : 42);
			}
		}
		else
		{
			button_spr[0].PlayAnim(isJP ? 30 : 51);
		}
		return RETPRC.PRC_CONTINUE;
	}
	public static RETPRC prc_NRM_Child_Disconnect(PrcMgr imgr)
	{
		imgr.NextStep();
		return RETPRC.PRC_CONTINUE;
	}
	public static RETPRC prc_NRM_Child_Disconnect_NoEnd(PrcMgr imgr)
	{
		imgr.NextStep();
		return RETPRC.PRC_CONTINUE;
	}
	/// <summary>
	/// Advances but returns PRC_RETRY, unlike the neighbouring stub steps, which return
	/// PRC_CONTINUE.
	/// </summary>
	public static RETPRC prc_NRM_Parent_CheckChild(PrcMgr imgr)
	{
		imgr.NextStep();
		return RETPRC.PRC_RETRY;
	}
	public static RETPRC prc_NRM_Parent_DisconnectChild(PrcMgr imgr)
	{
		imgr.NextStep();
		return RETPRC.PRC_CONTINUE;
	}
}
}
