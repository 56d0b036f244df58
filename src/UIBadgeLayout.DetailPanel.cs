/*
 * Handles touch input and drawing for a badge screen: a two-way mode strip and a four-page detail
 * panel for the badge in Mb_Work.selBdg. modefunc and detailfunc read mUITouch and request motion
 * by setting mItemScrollDir, mDetailAnimDir, mDetailDrugf and mOnAnimation, and they play sounds.
 * detaildrawoffset then carries the motion out each call: it slides the panel by mDetailXofs and
 * steps mDetailActivePage until mDetailAnimDir reaches zero. It also fills the detail texts and
 * gauge bars from the selected badge, but only when its id differs from mDetailDrawID. The static
 * helpers turn a base value, a per-level step and a level into stats, and split frame counts for
 * display.
 */
using UnityEngine;

public partial class UIBadgeLayout : MonoBehaviour
{
    /// <summary>
    /// Handles a tap on the 448-wide strip at x 512, y 590, which calctouchoffset adjusts, split at
    /// its midpoint x 736. A right-half tap in mode 0 plays the left slide, activates frame 1 and
    /// sets mItemScrollDir to -1. A left-half tap in mode 1 does the reverse with +1. Mb_Work.mode
    /// itself is not written here.
    /// </summary>
    void modefunc()
    {
        // Acts only when the rect reports a click and is not reported active; every button in
        // detailfunc is gated the same way.
        if ((mUITouch.isClickRect(calctouchoffset(new Rect((float)(512), (float)(768 - 178), (float)(448), (float)(50))))) && (!mUITouch.isActiveRect(calctouchoffset(new Rect((float)(512), (float)(768 - 178), (float)(448), (float)(50))))))
        {
            // Any other combination of half and mode, or x exactly 736, is ignored, and the touch
            // state is left untouched.
            if ((mUITouch.OPosition.x > (float)(512 + 224)) && Mb_Work.mode == 0)
            {
                badgebase_spr.PlayAnim((int)BadgeBaseID.ANIM_SLIDELEFT);
                badgeframe_spr[0].gameObject.active = false;
                badgeframe_spr[1].gameObject.active = true;
                mItemScrollDir = -1;
                mOnAnimation = true;
                mUITouch.ResetState();

                SoundManager.PlaySE(SoundManager.eSELabel.SE_UI_pagechange);
            }
            else if ((mUITouch.OPosition.x < (float)(512 + 224)) && Mb_Work.mode == 1)
            {
                badgebase_spr.PlayAnim((int)BadgeBaseID.ANIM_SLIDERIGHT);
                badgeframe_spr[0].gameObject.active = true;
                badgeframe_spr[1].gameObject.active = false;
                mItemScrollDir = 1;
                mOnAnimation = true;
                mUITouch.ResetState();

                SoundManager.PlaySE(SoundManager.eSELabel.SE_UI_pagechange);
            }
        }
    }


    /// <summary>
    /// Turns touches on the detail panel into page moves. mDetailAnimDir is a signed count of pages
    /// still to slide: positive moves to higher page numbers, wrapping from 3 to 0.
    /// detaildrawoffset consumes that count, and all input here is ignored while it is non-zero.
    /// The page indicator is set to the target page as soon as a move is requested, not when the
    /// slide ends.
    /// </summary>
    void detailfunc()
    {
        if (mDetailAnimDir == 0)
        {
            // Four indicator buttons, 40 wide at x 176, 216, 256 and 296, jump to pages 0 to 3.
            // The distance is target minus current page, so from page 1 the last button gives 2
            // and slides two pages forward.
            if ((mUITouch.isClickRect(calctouchoffset(new Rect(176, 600, 40, 32)))) && (!mUITouch.isActiveRect(calctouchoffset(new Rect(176, 600, 40, 32)))))
            {
                mDetailAnimDir = 0 - mDetailActivePage;

                // Going from page 3 to page 0 would be -3; because the pages form a ring, it
                // becomes one step forward instead.
                if (mDetailAnimDir == (0 - 3)) mDetailAnimDir = 1;

                // Tapping the page already shown gives 0. Nothing slides and no sound plays,
                // though the indicator animation is still replayed.
                if (mDetailAnimDir != 0)
                {
                    mOnAnimation = true;

                    SoundManager.PlaySE(SoundManager.eSELabel.SE_UI_pagechange);
                }

                mUITouch.ResetState();

                detail_ind_spr.PlayAnim(bsize);
            }

            if ((mUITouch.isClickRect(calctouchoffset(new Rect(216, 600, 40, 32)))) && (!mUITouch.isActiveRect(calctouchoffset(new Rect(216, 600, 40, 32)))))
            {
                mDetailAnimDir = 1 - mDetailActivePage;

                if (mDetailAnimDir != 0)
                {
                    mOnAnimation = true;

                    SoundManager.PlaySE(SoundManager.eSELabel.SE_UI_pagechange);
                }

                mUITouch.ResetState();

                detail_ind_spr.PlayAnim(bsize + 1);
            }

            if ((mUITouch.isClickRect(calctouchoffset(new Rect(256, 600, 40, 32)))) && (!mUITouch.isActiveRect(calctouchoffset(new Rect(256, 600, 40, 32)))))
            {
                mDetailAnimDir = 2 - mDetailActivePage;

                if (mDetailAnimDir != 0)
                {
                    mOnAnimation = true;

                    SoundManager.PlaySE(SoundManager.eSELabel.SE_UI_pagechange);
                }

                mUITouch.ResetState();

                detail_ind_spr.PlayAnim(bsize + 2);
            }

            if ((mUITouch.isClickRect(calctouchoffset(new Rect(296, 600, 40, 32)))) && (!mUITouch.isActiveRect(calctouchoffset(new Rect(296, 600, 40, 32)))))
            {
                mDetailAnimDir = 3 - mDetailActivePage;

                // Going from page 0 to page 3 would be +3, so it becomes one step back around the
                // ring. Distances of 2 in either direction stay as two steps.
                if (mDetailAnimDir == 3) mDetailAnimDir = 0 - 1;

                if (mDetailAnimDir != 0)
                {
                    mOnAnimation = true;

                    SoundManager.PlaySE(SoundManager.eSELabel.SE_UI_pagechange);
                }

                mUITouch.ResetState();

                detail_ind_spr.PlayAnim(bsize + 3);
            }

            // Left arrow, 92x48 at the panel's bottom left. A click that is no longer active steps
            // one page back, a held click shows frame 29, and any other state shows frame 28.
            if ((mUITouch.isClickRect(calctouchoffset(new Rect(0, 592, 92, 48)))))
            {
                if ((!mUITouch.isActiveRect(calctouchoffset(new Rect(0, 592, 92, 48)))))
                {
                    mDetailAnimDir = 0 - 1;
                    mOnAnimation = true;
                    mUITouch.ResetState();

                    detail_arleft_spr.PlayAnim(28);

                    // mdap only computes the target page for the indicator; mDetailActivePage
                    // itself changes later, in detaildrawoffset, as the slide completes.
                    int mdap = mDetailActivePage;

                    

                    mdap--;

                    // Wraps page 0 minus one to page 3.
                    if (mdap < 0) mdap = 3;

                    detail_ind_spr.PlayAnim(bsize + mdap);

                    SoundManager.PlaySE(SoundManager.eSELabel.SE_UI_pagechange);
                }
                else
                {
                    detail_arleft_spr.PlayAnim(29);
                }
            }
            else
            {
                detail_arleft_spr.PlayAnim(28);
            }
            // The right arrow mirrors the left one with frames 30 (idle) and 31 (held), and steps
            // one page forward.
            if ((mUITouch.isClickRect(calctouchoffset(new Rect(420, 592, 92, 48)))))
            {
                if ((!mUITouch.isActiveRect(calctouchoffset(new Rect(420, 592, 92, 48)))))
                {
                    mDetailAnimDir = 1;
                    mOnAnimation = true;
                    mUITouch.ResetState();

                    detail_arright_spr.PlayAnim(30);

                    int mdap = mDetailActivePage;

                    

                    mdap++;

                    if (mdap > 3) mdap = 0;

                    detail_ind_spr.PlayAnim(bsize + mdap);

                    SoundManager.PlaySE(SoundManager.eSELabel.SE_UI_pagechange);
                }
                else
                {
                    detail_arright_spr.PlayAnim(31);
                }
            }
            else
            {
                detail_arright_spr.PlayAnim(30);
            }



            // A left flick counts only when both its start and its current x lie strictly between
            // 0 and 512, the panel's width. It then advances one page, like the right arrow.
            if ((mUITouch.isFlickLeft()))
            {
                if ((mUITouch.OPosition.x < (float)(512)) && (mUITouch.StartPosition.x < (float)(512)))
                {
                    if ((mUITouch.OPosition.x > (float)(0)) && (mUITouch.StartPosition.x > (float)(0)))
                    {
                        mDetailAnimDir = 1;
                        mOnAnimation = true;
                        mUITouch.ResetFlick();

                        int mdap = mDetailActivePage;

                        mdap++;

                        if (mdap > 3) mdap = 0;

                        detail_ind_spr.PlayAnim(bsize + mdap);

                        // The flick sound plays now. isflicked makes detaildrawoffset also play
                        // the page-change sound when the slide finishes, and the return skips the
                        // drag handling below for this call.
                        SoundManager.PlaySE(SoundManager.eSELabel.SE_UI_flick);

                        isflicked = true;
                        return;
                    }
                }
            }


            // A right flick in the same area goes back one page.
            if ((mUITouch.isFlickRight()))
            {
                if ((mUITouch.OPosition.x < (float)(512)) && (mUITouch.StartPosition.x < (float)(512)))
                {
                    if ((mUITouch.OPosition.x > (float)(0)) && (mUITouch.StartPosition.x > (float)(0)))
                    {
                        mDetailAnimDir = 0 - 1;
                        mOnAnimation = true;
                        mUITouch.ResetFlick();

                        int mdap = mDetailActivePage;

                        mdap--;

                        if (mdap < 0) mdap = 3;

                        detail_ind_spr.PlayAnim(bsize + mdap);

                        SoundManager.PlaySE(SoundManager.eSELabel.SE_UI_flick);

                        isflicked = true;
                        return;
                    }
                }
            }

            // While a drag stays inside the 512x260 panel rect at y 330, mDetailXofs follows the
            // touch as the x distance from where the drag began, and detaildrawoffset draws the
            // pages at that offset.
            if (mDetailDrugf)
            {
                if ((mUITouch.isInSideRect(calctouchoffset(new Rect(0, 330, 512, 260)))))
                {
                    mDetailXofs = mUITouch.OPosition.x - mDetailDrugOfs;
                }
                else
                {
                    // When the touch leaves the rect, a drag of more than 256, half the panel
                    // width, commits a page: rightward gives -1 and leftward gives +1. For
                    // example, a drag started at 100 and last seen at 400 gives an offset of 300,
                    // so the previous page continues sliding in from there.
                    if (mDetailXofs > 0)
                    {
                        if (mDetailXofs > 256) mDetailAnimDir = 0 - 1;
                    }
                    else
                    {
                        if (mDetailXofs < 0)
                        {
                            if (mDetailXofs < (0 - 256))
                            {
                                mDetailAnimDir = 1;
                            }
                        }
                    }

                    // Without a commit, mDetailAnimDir is still 0, so the indicator is replayed
                    // for the current page.
                    int mdap = mDetailActivePage + mDetailAnimDir;

                    if (mdap < 0) mdap = 3;
                    else if (mdap > 3) mdap = 0;

                    detail_ind_spr.PlayAnim(bsize + mdap);

                    // Any non-zero offset needs animating, either to finish the page move or to
                    // slide back to 0. isflicked is set in both cases, so a snap-back also plays
                    // the page-change sound when it settles.
                    if (mDetailXofs != 0)
                    {
                        mOnAnimation = true;

                        isflicked = true;
                    }

                    mUITouch.ResetState();
                    mDetailDrugf = false;
                }
            }
            else if ((mUITouch.isActiveRect(calctouchoffset(new Rect(0, 330, 512, 260)))))
            {
                // The drag's start x is stored so that later offsets are measured from it.
                mDetailDrugOfs = mUITouch.OPosition.x;
                mDetailXofs = 0;
                mDetailDrugf = true;
            }
        }
    }

    /// <summary>
    /// Returns the value at level ilvNow of a stat that starts at ibase on level 1 and changes by
    /// iadd per level. iadd is signed, so the stat can fall: base 100, add -5, level 3 gives 90.
    /// The int result is cast to ushort, so anything outside 0 to 65535 wraps.
    /// </summary>
    public static ushort S_GetSpec(
       ushort ibase,
       short iadd,
       ushort ilvNow)
    {
        return (ushort)(ibase + (iadd * (ilvNow - 1)));
    }

    /// <summary>
    /// Uses the same formula as S_GetSpec with an unsigned step: base 120, add 60, level 4 gives
    /// 300. Level 0 gives base minus step, again wrapped to 16 bits.
    /// </summary>
    public static ushort S_GetLimit(
        ushort ibase,
        ushort iadd,
        ushort ilvNow)
    {
        return (ushort)(ibase + (iadd * (ilvNow - 1)));
    }

    /// <summary>
    /// NumDivide2_frm for a frame count given as an int (the shop's gauge).
    /// </summary>
    public static Vector2 NumDivide2_frm(int inum)
    {
        // The int is cast to ushort first, so values above 65535 wrap before being split.
        return NumDivide2_frm((ushort)inum);
    }

    /// <summary>
    /// Splits a count of 60ths into whole units of 60 (x) and the remainder in tenths of a unit
    /// (y), both truncated. For example, 150 gives x 2 and a remainder of 30; 30*100/60 is 50, so y
    /// is 5, read as 2.5.
    /// </summary>
    public static Vector2 NumDivide2_frm(ushort inum)
    {
        Vector2 ux = new Vector2();

        ushort al = (ushort)inum;

        // Inputs of 6040 or more are capped to 99 and 9. Values from 6000 to 6039 pass through and
        // give x 100.
        if (al >= 60 * 100 + 40)
        {
            ux.x = 99;
            ux.y = 9;
        }
        else
        {
            ux.x = (ushort)(((ushort)(al / 60))); // 分
            al = (ushort)((al % 60));
            // The remainder is under 60, so al*100 stays below 6000 and fits in a ushort.
            al = (ushort)(((ushort)(al * 100 / 60)));
            ux.y = (ushort)(((ushort)(al / 10)));//秒
        }

        return ux;
    }

    /// <summary>
    /// Returns the fraction of the gauge constant filled by ibp, used as a bar's x scale. Zero
    /// input and any ratio under 0.01, negative ones included, return 0, which callers treat as
    /// deactivating the bar. For example, 50 of 200 gives 0.25, while 1 of 200 gives 0.005 and
    /// therefore 0.
    /// </summary>
    private float S_BpGauge_SetBarScale(float ibp, float iconst)
    {
        if (ibp == 0.0f) return 0;

        float u = ibp / iconst;

        if (u < 0.01f)
        {
            u = 0.0f;
        }

        return u;
    }

    /// <summary>
    /// Draws the detail panel on each call and advances its slide. Texts and gauges are rebuilt
    /// only when the selected id changes. The positions and visibility of the four page windows are
    /// recomputed every call from mDetailActivePage and mDetailXofs.
    /// </summary>
    void detaildrawoffset()
    {
        // rz shifts the plate and page windows in depth: -0.95 during an item scroll and 2.5 while
        // the detail panel slides or is dragged. The detail case wins when both hold.
        float rz = 0;

        if (mItemScrollDir != 0)
        {
            rz = -0.95f;
        }
        if ((mDetailAnimDir != 0) || mDetailDrugf || (mDetailXofs != 0))
        {
            rz = 2.5f;
        }

        detailplate_spr.SetOffset(new Vector3(0, 0, rz));

        // 65535 marks no selected badge. Comparing with mDetailDrawID makes the long rebuild below
        // run once per selection change rather than on every call.
        if (Mb_Work.selBdg.id != 65535)
        {
            if (Mb_Work.selBdg.id != mDetailDrawID)
            {
                int ind;
                float ud;

                // The shown number is 1-based and zero-padded to three digits: id 4 shows 005.
                ind = (int)Mb_Work.selBdg.id + 1;

                detailnumtxt.Text = "[#000000]" + ind.ToString("000");
                detailnumtxt.Hide(false);

                mDetailDrawID = Mb_Work.selBdg.id;

                badgedetail_spr.PlayAnim(Mb_Work.selBdg.grpID);
                badgedetail_spr.Hide(false);

                // Brands 0 to 12 map to brand sprite animations 62 to 74; any other brand hides
                // the icon.
                if ((Mb_Work.selBdg.brand >= 0) && (Mb_Work.selBdg.brand < 13))
                {
                    brand_spr.PlayAnim(Mb_Work.selBdg.brand + 62);
                    brand_spr.Hide(false);
                }
                else
                {
                    brand_spr.Hide(true);
                }

                lvtext.Text = "[#000000]" + Mb_Work.selBdg.nowLv + "/" + Mb_Work.selBdg.maxLV;

                // Centres the level text on x 244 using half its rendered width, which is why the
                // text is set before the position is computed.
                lvtext.transform.position = calcoffset(new Vector3((252 - (lvtext.TotalScreenWidth / 2.0f)) - 8, 254 + mTextYoffset, onframe_distance));
                lvtext.Hide(false);

                if (Mb_Work.selBdg.nowLv == Mb_Work.selBdg.maxLV)
                {
                    detailstar_spr.Hide(false);
                }
                else
                {
                    detailstar_spr.Hide(true);
                }
                
                badgenametext.Text = "[#000000]" + MENU_BDGNAME_.GetMessage(0 + (int)Mb_Work.selBdg.id);
                badgenametext.Hide(false);

                // Brands above 12 all share message 14 for their name.
                if (Mb_Work.selBdg.brand <= 12)
                {
                    brandnametext.Text = "[#000000]" + MENU_BRAND_.GetMessage(0 + (int)Mb_Work.selBdg.brand);
                }
                else
                {
                    brandnametext.Text = "[#000000]" + MENU_BRAND_.GetMessage(14);
                }


                // psyID 9999 switches the name source to the ability, or to message 27 when the
                // ability is also 9999. A psyID at or above MSTBDG_MAX only prints a log line and
                // leaves psynametext holding its previous text.
                if (Mb_Work.selBdg.psyID != 9999)
                {
                    if (Mb_Work.selBdg.psyID >= MSTBDG_MAX)
                    {
                        print("PSYID Over." + Mb_Work.selBdg.psyID);
                    }
                    else
                    {
                        psynametext.Text = "[#000000]" + MENU_BDGPSY_.GetMessage(0 + (int)Mb_Work.selBdg.psyID);
                    }
                }
                else
                {
                    //特殊などの表記
                    if (Mb_Work.selBdg.ability == 9999)
                    {
                        psynametext.Text = "[#000000]" + MENU_SYSTEM_.GetMessage(27);
                    }
                    else
                    {
                        psynametext.Text = "[#000000]" + MENU_ABILITYNAME_.GetMessage(0 + (int)Mb_Work.selBdg.ability);
                    }
                }

                // Below max level the text is built from bpMax minus bpNow as uint. At max level
                // it shows message 27, the same message used for ability 9999 and trigger type 0.
                if (Mb_Work.selBdg.nowLv != Mb_Work.selBdg.maxLV)
                {
                    string pmsg = "ÿÐ";

                    nextleveltext.Text = "[#000000]" + UITextControl.Sprintf(pmsg, ((uint)Mb_Work.selBdg.bpMax - (uint)Mb_Work.selBdg.bpNow));
                }
                else
                {
                    nextleveltext.Text = "[#000000]" + MENU_SYSTEM_.GetMessage(27);
                }

                // At max level, one full-width orange bar replaces the three-part gauge.
                if (Mb_Work.selBdg.nowLv == Mb_Work.selBdg.maxLV)
                {
                    detailbar_spr[0].gameObject.active = true;
                    detailbar_spr[0].transform.localScale = new Vector3(1, 1, 1);
                    detailbar_spr[0].SetColor(Col_Orange);
                    detailbar_spr[0].Hide(false);
                    detailbar_spr[1].gameObject.active = false;
                    detailbar_spr[2].gameObject.active = false;
                }
                else
                {


                    float tbtl, tslp, tacc, icn, tamt;

                    tbtl = Mb_Work.selBdg.bpBtl;
                    tslp = Mb_Work.selBdg.bpSlp;
                    tacc = Mb_Work.selBdg.bpAcc;

                    icn = (float)Mb_Work.selBdg.bpConst;

                    // Reweights the three BP parts for display: bpSlp counts nine times and bpAcc
                    // base_distance times as much as bpBtl. All three are then scaled by
                    // tamt/vtotal, so their sum is unchanged. For example, btl 10, slp 10, acc 0
                    // gives 10, 90 and 0; the gain is 20/100 = 0.2, so the parts become 2 and 18,
                    // still 20 in total.
                    tamt = tbtl + tslp + tacc;

                    if (tamt > 0)
                    {
                        float vbtl, vslp, vacc;
                        vbtl = tbtl;
                        vslp = tslp * 9;
                        vacc = tacc * base_distance;

                        float vtotal = vbtl + vslp + vacc;

                        float vgain = tamt / vtotal;

                        tbtl = vbtl * vgain;
                        tslp = vslp * vgain;
                        tacc = vacc * vgain;

                    }



                    // The bars are cumulative: bar 0 spans btl, bar 1 spans btl plus slp, and bar
                    // 2 spans the whole total, each scaled against bpConst. A bar whose scale
                    // comes out as 0 is deactivated rather than drawn empty.
                    ud = S_BpGauge_SetBarScale(tbtl, icn);
                    if (ud == 0f)
                    {
                        detailbar_spr[0].gameObject.active = false;
                    }
                    else
                    {
                        detailbar_spr[0].gameObject.active = true;
                        detailbar_spr[0].transform.localScale = new Vector3(ud, (1), (1));
                        detailbar_spr[0].SetColor(Col_Blue);
                        detailbar_spr[0].Hide(false);
                    }

                    ud = S_BpGauge_SetBarScale(tbtl + tslp, icn);
                    if (ud == 0f)
                    {
                        detailbar_spr[1].gameObject.active = false;
                    }
                    else
                    {
                        detailbar_spr[1].gameObject.active = true;
                        detailbar_spr[1].transform.localScale = new Vector3(ud, (1), (1));
                        detailbar_spr[1].SetColor(Col_Green);
                        detailbar_spr[1].Hide(false);
                    }

                    ud = S_BpGauge_SetBarScale(tbtl + tslp + tacc, icn);
                    if (ud == 0f)
                    {
                        detailbar_spr[2].gameObject.active = false;
                    }
                    else
                    {
                        detailbar_spr[2].gameObject.active = true;
                        detailbar_spr[2].transform.localScale = new Vector3(ud, (1), (1));
                        detailbar_spr[2].SetColor(Col_Red);
                        detailbar_spr[2].Hide(false);
                    }
                }

                // The spec line uses, in order of priority: a positive recovery parameter; message
                // 57 when atkBase is 0; otherwise message 4 with the current-level value from
                // S_GetSpec.
                if (Global_GetBadgeRecoveryParam(Mb_Work.selBdg.id) > 0)
                {
                    spectext.Text = "[#000000]" + UITextControl.Sprintf(MENU_SYSTEM_.GetMessage(265), (uint)Global_GetBadgeRecoveryParam(Mb_Work.selBdg.id));
                }
                else if (Mb_Work.selBdg.atkBase == 0)
                {
                    spectext.Text = "[#000000]" + MENU_SYSTEM_.GetMessage(57);
                }
                else
                {
                    string pmsg = "ÿÒ [#FF0000]ÿÐ";
                    spectext.Text = "[#000000]" + UITextControl.Sprintf(pmsg, MENU_SYSTEM_.GetMessage(4), (uint)S_GetSpec(Mb_Work.selBdg.atkBase, Mb_Work.selBdg.atkAdd, Mb_Work.selBdg.nowLv));
                }

                // The black colour tag is added only when the message does not already start with
                // '[', so messages that carry their own tag keep it. The boot, reboot and first
                // help texts follow the same rule.
                string cstr = MENU_SYSTEM_.GetMessage(19 + Mb_Work.selBdg.bdgclass);

                if (cstr.ToCharArray()[0] != '[') cstr = "[#000000]" + cstr;

                classtext.Text = cstr;

                // The limit line depends on gaugeType. Types 0 and 4 show message 57. Types 1 and
                // 2 show the count from S_GetLimit, using message 60 for a count of exactly 1 and
                // message 59 otherwise. Any other type is treated as a frame count and shown as
                // two numbers via NumDivide2_frm.
                if ((Mb_Work.selBdg.gaugeType == 0) || (Mb_Work.selBdg.gaugeType == 4))
                {
                    limittext.Text = "[#000000]" + MENU_SYSTEM_.GetMessage(57);
                }
                else
                {
                    if ((Mb_Work.selBdg.gaugeType == 1) || (Mb_Work.selBdg.gaugeType == 2))
                    {
                        ushort nnum = S_GetLimit(Mb_Work.selBdg.gaugeBase, (ushort)Mb_Work.selBdg.gaugeAdd, Mb_Work.selBdg.nowLv);
                        if (nnum == 1)
                        {
                            limittext.Text = "[#000000]" + UITextControl.Sprintf(MENU_SYSTEM_.GetMessage(60), (uint)nnum);
                        }
                        else
                        {
                            limittext.Text = "[#000000]" + UITextControl.Sprintf(MENU_SYSTEM_.GetMessage(59), (uint)nnum);
                        }
                    }
                    else
                    {
                        Vector2 uv = NumDivide2_frm(S_GetLimit(Mb_Work.selBdg.gaugeBase, (ushort)Mb_Work.selBdg.gaugeAdd, Mb_Work.selBdg.nowLv));
                        limittext.Text = "[#000000]" + UITextControl.Sprintf(MENU_SYSTEM_.GetMessage(58), (uint)uv.x, (uint)uv.y);
                    }
                }


                // The current-level price comes from Mb_Work.MB_GetBadgePrice and is formatted by
                // commatext.
                pricetext.Text = "[#000000]" + commatext(Mb_Work.MB_GetBadgePrice(Mb_Work.selBdg.yenBase, Mb_Work.selBdg.yenAdd, Mb_Work.selBdg.nowLv));

                // bootType 1 shows a time split from the level-scaled boot value. Types other than
                // 0 and 1 show MENU_MAP_ message 42.
                if (Mb_Work.selBdg.bootType == 0)
                {
                    boottext.Text = "[#000000]" + MENU_SYSTEM_.GetMessage(61);
                }
                else if (Mb_Work.selBdg.bootType == 1)
                {
                    Vector2 uv = NumDivide2_frm(S_GetLimit(Mb_Work.selBdg.bootBase, (ushort)Mb_Work.selBdg.bootAdd, Mb_Work.selBdg.nowLv));
                    cstr = UITextControl.Sprintf(MENU_SYSTEM_.GetMessage(62), (uint)uv.x, (uint)uv.y);
                    if (cstr.ToCharArray()[0] != '[') cstr = "[#000000]" + cstr;
                    boottext.Text = cstr;
                }
                else
                {
                    boottext.Text = "[#000000]" + MENU_MAP_.GetMessage(42);
                }


                // rebootType 1 shows a time in the same way as boot. Values other than 0 and 1
                // leave reboottext as it was set for the previous badge.
                if (Mb_Work.selBdg.rebootType == 0)
                {
                    reboottext.Text = "[#000000]" + MENU_SYSTEM_.GetMessage(63);
                }
                else if (Mb_Work.selBdg.rebootType == 1)
                {
                    Vector2 uv = NumDivide2_frm(S_GetLimit(Mb_Work.selBdg.rebootBase, (ushort)Mb_Work.selBdg.rebootAdd, Mb_Work.selBdg.nowLv));
                    cstr = UITextControl.Sprintf(MENU_SYSTEM_.GetMessage(64), (uint)uv.x, (uint)uv.y);
                    if (cstr.ToCharArray()[0] != '[') cstr = "[#000000]" + cstr;
                    reboottext.Text = cstr;
                }
 

                // Non-zero trigger types index messages from 33 upward, so type 1 gives message
                // 33.
                if (Mb_Work.selBdg.trgType != 0)
                {
                    trgtypetext.Text = "[#000000]" + MENU_SYSTEM_.GetMessage(32 + Mb_Work.selBdg.trgType);
                }
                else
                {
                    trgtypetext.Text = "[#000000]" + MENU_SYSTEM_.GetMessage(27);
                }


                cstr = MENU_BDGHELP1_.GetMessage(0 + Mb_Work.selBdg.id);
                if (cstr.ToCharArray()[0] == '[')
                {
                    help1text.Text = cstr;
                }
                else
                {
                    help1text.Text = "[#000000]" + cstr;
                }
                help2text.Text = "[#000000]" + MENU_BDGHELP2_.GetMessage(0 + Mb_Work.selBdg.id);

                // Shows seven parameters, each in red and formatted with the %02d pattern.
                for (int sa = 0; sa < 7; sa++)
                {
                    mbstext[sa].Text = "[#FF0000]" + UITextControl.Sprintf("%02d", Mb_Work.selBdg.mbsPrm[sa]);
                }
            }
        }
        else
        {
            // Resetting to the 65535 marker makes sure a full rebuild happens when any badge is
            // selected again. Only the header items are hidden here; page texts are handled in the
            // loop below.
            mDetailDrawID = 65535;
            detailnumtxt.Hide(true);
            badgedetail_spr.Hide(true);
            brand_spr.Hide(true);
            lvtext.Hide(true);
            badgenametext.Hide(true);
            detailstar_spr.Hide(true);
        }


        // Rows are the active page and columns are the page windows; each entry is a window's x
        // offset relative to the shown one. The next page sits 530 to the right, the previous 530
        // to the left, and the opposite page is parked at 1060. For example, on page 1, window 2
        // is at +530 and window 0 at -530.
        int[,] txoa = {
			{	0,530, 1060,	-530},
			{	-530,	0,	530,1060},
			{	1060,-530	,0,	530},
			{	530,1060,-530,	0}
		};

        for (int lp = 0; lp < 4; lp++)
        {
            // All four windows move together by mDetailXofs. The -6 is a fixed left shift that lf
            // below repeats, so texts stay aligned with their windows.
            detailwin_spr[lp].transform.position = calcoffset(new Vector3(mDetailXofs - 6 + (float)txoa[mDetailActivePage, lp], 330, item_distance + rz));
            // Because && binds tighter than ||, a window is hidden when the panel is at rest and
            // it is not the active page, or whenever it is the parked opposite page. During a
            // slide or drag, both neighbours are therefore visible. Hiding a window also hides the
            // texts that belong to it.
            if ((mDetailXofs == 0) && (txoa[mDetailActivePage, lp] != 0) || txoa[mDetailActivePage, lp] == 1060)
            {
                detailwin_spr[lp].Hide(true);
                switch (lp)
                {
                    case 0:
                        brandnametext.Hide(true);
                        psynametext.Hide(true);
                        nextleveltext.Hide(true);

                        detailbar_spr[0].Hide(true);
                        detailbar_spr[1].Hide(true);
                        detailbar_spr[2].Hide(true);

                        spectext.Hide(true);
                        classtext.Hide(true);
                        limittext.Hide(true);
                        pricetext.Hide(true);
                        boottext.Hide(true);
                        reboottext.Hide(true);

                        trgtypetext.Hide(true);
                        break;
                    case 1:
                        help1text.Hide(true);
                        break;
                    case 2:
                        help2text.Hide(true);
                        break;
                    case 3:
                        mbsbasetext.Hide(true);
                        for (int sa = 0; sa < 7; sa++) mbstext[sa].Hide(true);
                        break;
                    default:
                        break;
                }
            }
            else
            {
                // lf.x is the window's current left edge and lf.y a depth just in front of it, so
                // every text follows its window as it slides.
                Vector2 lf = new Vector2(mDetailXofs - 6 + (float)txoa[mDetailActivePage, lp], item_distance + rz - 0.001f);

                detailwin_spr[lp].Hide(false);
                if (Mb_Work.selBdg.id != 65535)
                {
                    switch (lp)
                    {
                        case 0:
                            brandnametext.transform.position = calcoffset(new Vector3((lf.x + 296), 328 + mTextYoffset, lf.y));
                            brandnametext.Hide(false);
                            psynametext.transform.position = calcoffset(new Vector3((lf.x + 296), 360 + mTextYoffset, lf.y));
                            psynametext.Hide(false);
                            nextleveltext.transform.position = calcoffset(new Vector3((lf.x + 166), 392 + mTextYoffset, lf.y));
                            nextleveltext.Hide(false);

                            // The three bars share one position at slightly different depths,
                            // which gives the overlapping cumulative bars a fixed stacking order.
                            detailbar_spr[0].transform.position = calcoffset(new Vector3((lf.x + 294), 406, lf.y - 0.02f));
                            detailbar_spr[0].Hide(false);
                            detailbar_spr[1].transform.position = calcoffset(new Vector3((lf.x + 294), 406, lf.y - 0.01f));
                            detailbar_spr[1].Hide(false);
                            detailbar_spr[2].transform.position = calcoffset(new Vector3((lf.x + 294), 406, lf.y));
                            detailbar_spr[2].Hide(false);

                            spectext.transform.position = calcoffset(new Vector3((lf.x + 166), 424 + mTextYoffset, lf.y));
                            spectext.Hide(false);
                            classtext.transform.position = calcoffset(new Vector3((lf.x + 430), 424 + mTextYoffset, lf.y));
                            classtext.Hide(false);
                            limittext.transform.position = calcoffset(new Vector3((lf.x + 166), 456 + mTextYoffset, lf.y));
                            limittext.Hide(false);
                            pricetext.transform.position = calcoffset(new Vector3((lf.x + 430), 456 + mTextYoffset, lf.y));
                            pricetext.Hide(false);
                            boottext.transform.position = calcoffset(new Vector3((lf.x + 296), 488 + mTextYoffset, lf.y));
                            boottext.Hide(false);
                            // The reboot and trigger rows are placed from xitemtop in 32-unit
                            // steps rather than at fixed y values.
                            reboottext.transform.position = calcoffset(new Vector3((lf.x + 296), (xitemtop + 0 * 32) + mTextYoffset, lf.y));
                            reboottext.Hide(false);

                            trgtypetext.transform.position = calcoffset(new Vector3((lf.x + 296), (xitemtop + 1 * 32) + mTextYoffset, lf.y));
                            trgtypetext.Hide(false);
                            break;
                        case 1:
                            help1text.transform.position = calcoffset(new Vector3(lf.x + 34 - 8, 378 + mTextYoffset, lf.y));
                            help1text.Hide(false);
                            break;
                        case 2:
                            help2text.transform.position = calcoffset(new Vector3(lf.x + 34 - 8, 378 + mTextYoffset, lf.y));
                            help2text.Hide(false);
                            break;
                        case 3:
                            // LanguageType 0 uses the mbsxofs/mbsyofs offset tables and places the
                            // base text at +32. Other languages use the tables ending in e and
                            // move the base text 48 further left.
                            if (Global.LanguageType == 0)
                            {
                                mbsbasetext.transform.position = calcoffset(new Vector3(lf.x + 34 + 32, (378 + mTextYoffset), lf.y));
                            }
                            else
                            {
                                mbsbasetext.transform.position = calcoffset(new Vector3(lf.x + 34 + 32 - 48, (378 + mTextYoffset), lf.y));
                            }
                            mbsbasetext.Hide(false);

                            for (int sa = 0; sa < 7; sa++)
                            {

                                if (Global.LanguageType == 0)
                                {
                                    mbstext[sa].transform.position = calcoffset(new Vector3(lf.x + 34 + mbsxofs[sa], (378 + mbsyofs[sa] + mTextYoffset), lf.y));
                                }
                                else
                                {
                                    mbstext[sa].transform.position = calcoffset(new Vector3(lf.x + 34 + mbsxofse[sa], (378 + mbsyofse[sa] + mTextYoffset), lf.y));
                                }
                                mbstext[sa].Hide(false);
                            }
                            break;
                        default:
                            break;
                    };

                }
                else
                {

                    // With no selected badge, each visible window is shown empty and every page
                    // text is hidden.
                    brandnametext.Hide(true);
                    psynametext.Hide(true);
                    nextleveltext.Hide(true);

                    detailbar_spr[0].Hide(true);
                    detailbar_spr[1].Hide(true);
                    detailbar_spr[2].Hide(true);

                    spectext.Hide(true);
                    classtext.Hide(true);
                    limittext.Hide(true);
                    pricetext.Hide(true);
                    boottext.Hide(true);
                    reboottext.Hide(true);

                    trgtypetext.Hide(true);

                    help1text.Hide(true);
                    help2text.Hide(true);

                    mbsbasetext.Hide(true);
                    for (int sa = 0; sa < 7; sa++) mbstext[sa].Hide(true);


                }

            }
        }







        // The panel slides at 2560 units per second, so one 530-unit page takes about 0.21 s. Each
        // time the offset passes a full page, mDetailActivePage steps with wrap-around and one
        // step is used up. Remaining steps continue by shifting the offset back by 530, which
        // keeps the motion continuous.
        if (mDetailAnimDir != 0)
        {
            if (mDetailAnimDir > 0)
            {
                // A positive direction moves the windows left. For example, mDetailAnimDir 2 from
                // page 1 reaches -530 and becomes page 2, with the offset back near 0 and 1 step
                // left; it then reaches page 3 and stops.
                mDetailXofs -= 2560 * Time.deltaTime;
                if (mDetailXofs <= (0 - 530))
                {
                    mDetailActivePage++;
                    if (mDetailActivePage > 3) mDetailActivePage = 0;
                    mDetailAnimDir--;
                    if (mDetailAnimDir == 0)
                    {
                        // On the last step the offset snaps to 0. The page-change sound plays here
                        // only for moves started by a flick or drag, because buttons and arrows
                        // already played it.
                        mDetailXofs = 0;
                        mOnAnimation = false;

                        if (isflicked)
                        {
                            isflicked = false;

                            SoundManager.PlaySE(SoundManager.eSELabel.SE_UI_pagechange);
                        }
                    }
                    else
                    {
                        // Adding 530 keeps the overshoot: -540 becomes -10 on the new page.
                        mDetailXofs += 530;
                    }
                }

            }
            else
            {
                // Mirrors the forward case, moving right and stepping the page down with wrap from
                // 0 to 3. A drag released at +300 with one step back needs 230 more units, about
                // 0.09 s.
                mDetailXofs += 2560 * Time.deltaTime;
                if (mDetailXofs >= 530)
                {
                    mDetailActivePage--;
                    if (mDetailActivePage < 0) mDetailActivePage = 3;
                    mDetailAnimDir++;
                    if (mDetailAnimDir == 0)
                    {
                        mDetailXofs = 0;
                        mOnAnimation = false;

                        if (isflicked)
                        {
                            isflicked = false;

                            SoundManager.PlaySE(SoundManager.eSELabel.SE_UI_pagechange);
                        }
                    }
                    else
                    {
                        mDetailXofs -= 530;
                    }
                }
            }
        }
        else if (!mDetailDrugf)
        {
            // With no page to change and no drag, a leftover offset, such as an uncommitted drag,
            // slides back to 0 at the same speed. An offset already at 0 takes the second branch
            // and is settled at once, which also clears mOnAnimation on every resting call.
            if (mDetailXofs > 0)
            {
                mDetailXofs -= 2560 * Time.deltaTime;
                if (mDetailXofs <= 0)
                {
                    mDetailXofs = 0;
                    mOnAnimation = false;

                    if (isflicked)
                    {
                        isflicked = false;

                        SoundManager.PlaySE(SoundManager.eSELabel.SE_UI_pagechange);
                    }
                }
            }
            else
            {
                mDetailXofs += 2560 * Time.deltaTime;
                if (mDetailXofs >= 0)
                {
                    mDetailXofs = 0;
                    mOnAnimation = false;

                    if (isflicked)
                    {
                        isflicked = false;

                        SoundManager.PlaySE(SoundManager.eSELabel.SE_UI_pagechange);
                    }
                }
            }
        }

    }
}
