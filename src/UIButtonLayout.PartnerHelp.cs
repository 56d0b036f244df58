/*
 * Drives the partner, status, help-window and error-window parts of a menu screen. calcoffset maps
 * top-left design coordinates to world positions, and calctouchoffset rescales touch rectangles.
 * Per-frame methods advance shared counters (mPlAnimCount, helpwindowanimcount, cursoranimcount,
 * touchiconanimcount) by Time.deltaTime, so they must keep being called while their animation
 * runs. Opening or closing a window sets helpwindowanimcount to 1 and mOnAnimation to true, and
 * helpwindowdraw then fades the black screen and clears mOnAnimation. A partner change or a
 * finished icon swap refreshes SyncTextUpdate, StatusTextUpdate and setboxdraw in that order, and
 * every tap is taken only when isClickRect is true and isActiveRect false.
 */
using UnityEngine;





public partial class UIButtonLayout : MonoBehaviour {
    
    /// <summary>
    /// Fills statusnumspr slots 1 to 7 with HP, defense, attack and brave values and signed bonus
    /// deltas. Each value is right-anchored at its x, and its delta is left-anchored 2 units
    /// further right, so the two read as one "value+delta" pair. Defense always combines status[0]
    /// with the partner's entry, while attack and brave read index sta, which depends on
    /// mIsPartner.
    /// </summary>
    public void StatusTextUpdate( ) {
        statusnumspr[1].gameObject.active = true;
        statusnumspr[1].Text = "[#000000]"+Me_Work.status[0].hpNow;
        statusnumspr[1].SetAnchor(SpriteText.Anchor_Pos.Upper_Right);
        statusnumspr[1].SetAlignment( SpriteText.Alignment_Type.Right );
        statusnumspr[1].transform.position = calcoffset( new Vector3(170f,(float)(param_y+8-mTextYOffset),14.01f));
        statusnumspr[1].Hide(false);

        // hpAdd is recomputed from the current partner and stored back into status[0] before
        // display, so calling this method also updates that field.
        Me_Work.status[0].hpAdd = Me_Work.ME_GetHpAdd((ushort)param.Neku.Partner);
        statusnumspr[5].gameObject.active = true;
        // A negative delta is negated and prefixed with "-" in a red tag; zero and positive values
        // get "+" in green. For example, -15 shows "-15" and 0 shows "+0".
        if(Me_Work.status[0].hpAdd<0) {
            statusnumspr[5].Text = "[#FF0404]-" + (-Me_Work.status[0].hpAdd);
        }else{
            statusnumspr[5].Text = "[#04FF04]+" + Me_Work.status[0].hpAdd;
        }
        statusnumspr[5].SetAnchor(SpriteText.Anchor_Pos.Upper_Left);
        statusnumspr[5].SetAlignment( SpriteText.Alignment_Type.Left );
        statusnumspr[5].transform.position = calcoffset(new Vector3(172f, (float)(param_y + 8-mTextYOffset), 14.01f));
        statusnumspr[5].Hide(false);
        

        // While mIsPartner is set, attack and brave come from the partner's status entry;
        // otherwise they come from the entry indexed by ePartnerType.None.
        int sta = mIsPartner ? (int)param.Neku.Partner : (int)PlayerParam.ePartnerType.None;

        statusnumspr[2].gameObject.active = true;
        // Defense does not depend on mIsPartner: it is always status[0].defNow plus the current
        // partner's defNow.
        int defv = Me_Work.status[0].defNow + Me_Work.status[(int)param.Neku.Partner].defNow;
        statusnumspr[2].Text = "[#000000]"+ defv;
        statusnumspr[2].SetAnchor(SpriteText.Anchor_Pos.Upper_Right);
        statusnumspr[2].SetAlignment( SpriteText.Alignment_Type.Right );
        statusnumspr[2].transform.position = calcoffset( new Vector3(423f,(float)(param_y+8-mTextYOffset),14.01f));
        statusnumspr[2].Hide(false);
        

        statusnumspr[6].gameObject.active = true;
        int defa = Me_Work.status[0].defAdd + Me_Work.status[(int)param.Neku.Partner].defAdd;
        if(defa<0) {
            statusnumspr[6].Text = "[#FF0404]-" + (-defa);
        }else{
            statusnumspr[6].Text = "[#04FF04]+" + defa;
        }
        statusnumspr[6].SetAnchor(SpriteText.Anchor_Pos.Upper_Left);
        statusnumspr[6].SetAlignment( SpriteText.Alignment_Type.Left );
        statusnumspr[6].transform.position = calcoffset(new Vector3(425f, (float)(param_y + 8-mTextYOffset), 14.01f));
        statusnumspr[6].Hide(false);

        statusnumspr[3].gameObject.active = true;
        statusnumspr[3].Text = "[#000000]"+Me_Work.status[sta].atkNow;
        statusnumspr[3].SetAnchor(SpriteText.Anchor_Pos.Upper_Right);
        statusnumspr[3].SetAlignment( SpriteText.Alignment_Type.Right );
        statusnumspr[3].transform.position = calcoffset( new Vector3(674f,(float)(param_y+8-mTextYOffset),14.01f));
        statusnumspr[3].Hide(false);
        
        statusnumspr[7].gameObject.active = true;
        if(Me_Work.status[sta].atkAdd<0) {
            statusnumspr[7].Text = "[#FF0404]-" + (-Me_Work.status[sta].atkAdd);
        }else{
            statusnumspr[7].Text = "[#04FF04]+" + Me_Work.status[sta].atkAdd;
        }
        statusnumspr[7].SetAnchor(SpriteText.Anchor_Pos.Upper_Left);
        statusnumspr[7].SetAlignment( SpriteText.Alignment_Type.Left );
        statusnumspr[7].transform.position = calcoffset(new Vector3(676f, (float)(param_y + 8-mTextYOffset), 14.01f));
        statusnumspr[7].Hide(false);
        

        statusnumspr[4].gameObject.active = true;
        statusnumspr[4].Text = "[#000000]"+Me_Work.status[sta].braveMax;
        statusnumspr[4].SetAnchor(SpriteText.Anchor_Pos.Upper_Right);
        statusnumspr[4].SetAlignment( SpriteText.Alignment_Type.Right );
        statusnumspr[4].transform.position = calcoffset( new Vector3(931f,(float)(param_y+8-mTextYOffset),14.01f));
        statusnumspr[4].Hide(false);
    }

    

    /// <summary>
    /// Converts a design coordinate with its origin at the top-left and y pointing down into a
    /// centred position with y pointing up. x is scaled by mBaseScaleW and shifted left by half of
    /// mBasewidth. y is scaled by mBaseScaleH and subtracted from half of mBaseheight minus
    /// mBaseOffsetY. z passes through unchanged. For example, with a scale of 1 and a width of 960,
    /// x 480 maps to 0.
    /// </summary>
    private Vector3 calcoffset( Vector3 inpos ) {
        Vector3 pos = new Vector3();
        pos.x = inpos.x*mBaseScaleW - (mBasewidth/2f);
        pos.y = (mBaseheight/2f) - mBaseOffsetY - inpos.y*mBaseScaleH;
        pos.z = inpos.z;
        return pos;
    }

    /// <summary>
    /// When mYtouchscale is exactly 1, the rect is copied unchanged. Otherwise it is scaled about
    /// the point (480,320) by 0.9375 horizontally and 0.8333333 vertically. For example, x 760
    /// becomes (760-480)*0.9375+480 = 742.5, and width 92 becomes 86.25.
    /// </summary>
    private Rect calctouchoffset(Rect inRect) {
        Rect outrect = new Rect();

        if(mYtouchscale==1f) {
            outrect.x = inRect.x;
            outrect.y = inRect.y;
            outrect.width = inRect.width;
            outrect.height = inRect.height;
        }else{
            float xs,ys;
            xs = 0.9375f;
            ys = 0.8333333f;
            outrect.x = (inRect.x-480f)*xs + 480f;
            outrect.y = (inRect.y-320f)*ys + 320f;
            outrect.width = inRect.width*xs;
            outrect.height = inRect.height*ys;
        }

        return outrect;
    }

    /// <summary>
    /// End-of-fade callback. It turns on mMainFlag, clears touch state before any input is handled,
    /// and then unregisters itself so it runs only once.
    /// </summary>
    void FadeinDelegate() {
        mMainFlag = true;
        mUITouch.ResetState();
        Global.CameraFade.RemoveFadeEndFunction(FadeinDelegate);
    }

    /// <summary>
    /// End-of-fade callback for leaving the screen. Item data is saved before Terminate and before
    /// the "UI_Top" scene is loaded, and the callback then unregisters itself.
    /// </summary>
    void FadeOutDelegate() {
        Me_Work.ME_SaveGlobalItemData( );
        Terminate();
        Global.ClearTargetFPS();
        Application.LoadLevel( "UI_Top" );
        Global.CameraFade.RemoveFadeEndFunction(FadeOutDelegate);
    }

    /// <summary>
    /// Partner tabs respond only when GameClearFlag is set and a partner is assigned. Each of the
    /// three tab rects is tested independently, so if more than one matches in a frame, the last
    /// one wins. The display is refreshed only when the chosen partner differs from the current
    /// one.
    /// </summary>
    public void PartnerSelFunc() {
        if(GameClearFlag&&(int)param.Neku.Partner!=0) {
            PlayerParam.ePartnerType ept = PlayerParam.ePartnerType.None;
            // The tab counts as tapped only when its rect is clicked and not still active. Every
            // button in this file uses the same test and follows it with ResetState.
            if(mUITouch.isClickRect(calctouchoffset(new Rect(314f,4f,82f,62f))) && !mUITouch.isActiveRect(calctouchoffset(new Rect(314f,4f,82f,62f)))) {
                ept = PlayerParam.ePartnerType.Shiki; SoundManager.PlaySE( SoundManager.eSELabel.Menu_Msystem_cursor ); mUITouch.ResetState();
            }
            if(mUITouch.isClickRect(calctouchoffset(new Rect(410f,4f,82f,62f))) && !mUITouch.isActiveRect(calctouchoffset(new Rect(410f,4f,82f,62f)))) {
                ept = PlayerParam.ePartnerType.Joshua;  SoundManager.PlaySE( SoundManager.eSELabel.Menu_Msystem_cursor ); mUITouch.ResetState();
            }
            if(mUITouch.isClickRect(calctouchoffset(new Rect(506f,4f,82f,62f))) && !mUITouch.isActiveRect(calctouchoffset(new Rect(506f,4f,82f,62f)))) {
                ept = PlayerParam.ePartnerType.Beat; SoundManager.PlaySE( SoundManager.eSELabel.Menu_Msystem_cursor ); mUITouch.ResetState();
            }
            if(ept!=PlayerParam.ePartnerType.None && param.Neku.Partner != ept) {
                param.Neku.Partner = ept;
                // The plate animation comes from platenumber or platenumberE depending on isJP.
                // The plate, plate background and icon tables are all indexed by the partner enum
                // cast to int.
                playerplatespr2.PlayAnim( isJP ? platenumber[(int)ept] : platenumberE[(int)ept] );
                playerplatebspr2.PlayAnim( platebnumber[(int)ept] );
                playericonspr2.PlayAnim( playericonnumber[(int)ept] );
                // The four corner cursor sprites frame the selected tab: x at
                // partnerselcurofs[ept] and 64 units to its right, y at 2 and 46. cursoranim
                // pushes them outward from these points.
                PselCursorSpr[0].transform.position = calcoffset( new Vector3( partnerselcurofs[(int)ept], 2f,  14.9f) );
                PselCursorSpr[1].transform.position = calcoffset( new Vector3( partnerselcurofs[(int)ept]+64f, 2f,  14.9f) );
                PselCursorSpr[2].transform.position = calcoffset( new Vector3( partnerselcurofs[(int)ept], 46f,  14.9f) );
                PselCursorSpr[3].transform.position = calcoffset( new Vector3( partnerselcurofs[(int)ept]+64f, 46f,  14.9f) );
                SyncTextUpdate();
                StatusTextUpdate();
                // If the set cursor is active on the partner's bank while the partner view is
                // shown, selItem is reloaded from setLst for the new partner so that it matches
                // the new bank contents.
                if(isSetUseCursor && mIsPartner && SetCursorBank==(int)param.Neku.Partner) {
                    Me_Work.selItem.Copy(Me_Work.setLst[(int)param.Neku.Partner , SetCursorPos]);
                }
                setboxdraw();
            }
        }
    }

    /// <summary>
    /// Slides the left and right touch arrows in mirrored 10-step patterns, out to 20 units and
    /// back. The table index is touchiconanimcount truncated to an int. The counter advances
    /// base_distance per second and wraps modulo 10, which keeps the index in 0 to 9 as long as the
    /// counter is non-negative. The arrows are shown only while mDetailDrugf is set.
    /// </summary>
    private void touchiconanim() {
        int[] lefttouchicofs = new int[] {-4,-8,-12,-16,-20,-16,-12,-8,-4,0};
        int[] righttouchicofs = new int[] {4,8,12,16,20,16,12,8,4,0};
        lefttouch_spr.SetOffset(new Vector3((float)lefttouchicofs[(int)touchiconanimcount],0f,0f));
        righttouch_spr.SetOffset(new Vector3((float)righttouchicofs[(int)touchiconanimcount],0f,0f));
        touchiconanimcount = (touchiconanimcount + base_distance*Time.deltaTime) %10f;
        if(mDetailDrugf) {
            lefttouch_spr.gameObject.active = true;
            lefttouch_spr.Hide(false);
        }else{
            lefttouch_spr.gameObject.active = false;
        }
        if(mDetailDrugf) {
            righttouch_spr.gameObject.active = true;
            righttouch_spr.Hide(false);
        }else{
            righttouch_spr.gameObject.active = false;
        }
    }

    /// <summary>
    /// A tap on the player icon area starts the player/partner swap animation, but only when a
    /// partner is assigned. mPlAnimCount = 1 selects the first table entry.
    /// </summary>
    public void PlayerIconFunc() {
        if((int)param.Neku.Partner!=0&&mUITouch.isClickRect(calctouchoffset(new Rect(8f,104f,134f,88f))) && !mUITouch.isActiveRect(calctouchoffset(new Rect(8f,104f,134f,88f)))) {
            mOnAnimation = true;
            mPlAnimCount = 1;
            SoundManager.PlaySE( SoundManager.eSELabel.Menu_Msystem_cursor );
            mUITouch.ResetState();
        }
    }

    /// <summary>
    /// Swaps the front and back icons over mainframe_distance steps. Entry mPlAnimCount-1 of each
    /// 16-entry table is used, so the tables stay in range only while mainframe_distance is at most
    /// 16. The incoming icon follows aofs/YaPos and the outgoing one follows bofs/YbPos, and the
    /// outgoing plates fade through alp while the other plates stay opaque.
    /// </summary>
    private void PlayerIconAnimation() {
        if(mPlAnimCount>0) {
            // Some entries are taken from the fields floating_distance, mainframe_distance and
            // base_distance instead of literals.
            float[] aofs = {floating_distance,(float)12,(float)10,(float)8,(float)6,
                (float)4,(float)2,(float)0,(float)4,(float)8,(float)12,mainframe_distance,base_distance,24f,28f,32f};
            float[] bofs = {34f,36f,38f,40f,42f,44f,46f,48f,44f,40f,36f,32f,28f,24f,base_distance,mainframe_distance};
            // YaPos rises by 0.625 per step from 112.625 to 122, and YbPos runs the same range
            // downward to 112.
            float[] YaPos = {112.625f,113.25f,113.875f,114.5f,
                115.125f,115.75f,116.375f,117f,
                117.625f,118.25f,118.875f,119.5f,
                120.125f,120.75f,121.375f,122f};
            float[] YbPos = {121.375f,120.75f,120.125f,119.5f,
                118.875f,118.25f,117.625f,117f,
                116.375f,115.75f,115.125f,114.5f,
                113.875f,113.25f,112.625f,112f
            };
            // Alpha falls by 1/16 per step, from 0.9375 to 0.
            float[] alp = {0.9375f,0.875f,0.8125f,0.75f,
                0.6875f,0.625f,0.5625f,0.5f,
                0.4375f,0.375f,0.3125f,0.2500f,
                0.1875f,0.125f,0.0625f,0f};
            
            // Clamping lets a large deltaTime jump straight to the final frame, where the swap
            // completes below.
            if(mPlAnimCount>mainframe_distance) {
                mPlAnimCount = mainframe_distance;
            }
            if(mPlAnimCount <= mainframe_distance) {
                if(!mIsPartner) {
                    // The depths cross during the animation: the first icon goes from just above
                    // 14.5 to 14.6, and the other goes from just below 14.6 to 14.5, which swaps
                    // which one draws in front.
                    playericonspr1.transform.position = calcoffset( new Vector3((float)(aofs[(int)mPlAnimCount-1]),(float)(YaPos[(int)mPlAnimCount-1]),  14.5f + 0.1f*(float)mPlAnimCount/mainframe_distance) );
                    playericonspr2.transform.position = calcoffset( new Vector3((float)(bofs[(int)mPlAnimCount-1]),(float)(YbPos[(int)mPlAnimCount-1]),  14.6f - 0.1f*(float)mPlAnimCount/mainframe_distance) );
                    playerplatespr1.SetColor(new Color(0.5f,0.5f,0.5f,(float)(alp[(int)mPlAnimCount-1])));
                    playerplatespr2.SetColor(new Color(0.5f,0.5f,0.5f,(float)(1f)));
                    playerplatebspr1.SetColor(new Color(0.5f,0.5f,0.5f,(float)(alp[(int)mPlAnimCount-1])));
                    playerplatebspr2.SetColor(new Color(0.5f,0.5f,0.5f,(float)(1f)));
                    playerplatespr2.SetOffset(new Vector3(0,0,0.1f));
                    playerplatebspr2.SetOffset(new Vector3(0,0,0.1f));
                }else{
                    playericonspr2.transform.position = calcoffset( new Vector3((float)(aofs[(int)mPlAnimCount-1]),(float)(YaPos[(int)mPlAnimCount-1]),  14.5f + 0.1f*(float)mPlAnimCount/mainframe_distance) );
                    playericonspr1.transform.position = calcoffset( new Vector3((float)(bofs[(int)mPlAnimCount-1]),(float)(YbPos[(int)mPlAnimCount-1]),  14.6f - 0.1f*(float)mPlAnimCount/mainframe_distance) );
                    playerplatespr2.SetColor(new Color(0.5f,0.5f,0.5f,(float)(alp[(int)mPlAnimCount-1])));
                    playerplatespr1.SetColor(new Color(0.5f,0.5f,0.5f,(float)(1f)));
                    playerplatebspr2.SetColor(new Color(0.5f,0.5f,0.5f,(float)(alp[(int)mPlAnimCount-1])));
                    playerplatebspr1.SetColor(new Color(0.5f,0.5f,0.5f,(float)(1f)));
                    playerplatespr1.SetOffset(new Vector3(0,0,0.1f));
                    playerplatebspr1.SetOffset(new Vector3(0,0,0.1f));
                }
            }


            
            // At the last frame, mIsPartner is toggled, the incoming plates' z offset is removed,
            // and selItem is reloaded if the set cursor is on the newly shown bank. The texts are
            // refreshed after the toggle so that StatusTextUpdate reads the new mIsPartner.
            if(mPlAnimCount>=mainframe_distance) {
                if(!mIsPartner) {
                    mIsPartner = true;
		    playerplatespr2.SetOffset(Vector3.zero);
                    playerplatebspr2.SetOffset(Vector3.zero);
                    if(isSetUseCursor && SetCursorBank== (int)param.Neku.Partner) {
                        Me_Work.selItem.Copy(Me_Work.setLst[(int)param.Neku.Partner , SetCursorPos]);
                    }
                }else{
                    mIsPartner = false;
		    playerplatespr1.SetOffset(Vector3.zero);
                    playerplatebspr1.SetOffset(Vector3.zero);
                    if(isSetUseCursor && SetCursorBank== 0) {
                        Me_Work.selItem.Copy(Me_Work.setLst[0 , SetCursorPos]);
                    }
                }
                mPlAnimCount = 0;
                mOnAnimation = false;
                SyncTextUpdate();
                StatusTextUpdate();
                setboxdraw();
            }else{
                // The counter advances 60 per second, which is about one table step per frame at
                // 60 fps. Fractional values are truncated when used as an index.
                mPlAnimCount = mPlAnimCount + 60f*Time.deltaTime;
            }
        }
    }

    /// <summary>
    /// Activates the 13 help sprites at positions from hwinx, hwiny and hwind, using animations
    /// from hwina. Sprite 12 uses animation 17 when isJP is false, and sprite 10 is stretched to
    /// 152 in y. The method then sets up the title, body and jump-button labels and finishes with
    /// HelpWindowUpdate to apply the current page.
    /// </summary>
    private void HelpWindowSet() {
        mIsHelpWinOpen = true;
        helpwindowanimcount = 1;
        mOnAnimation = true;
        for(int i=0;i<13;i++) {
            helpwin_spr[i].gameObject.active = true;
            helpwin_spr[i].transform.position = calcoffset( new Vector3( hwinx[i], hwiny[i], 13.98f + hwind[i]) );
            if(i==12 && !isJP) helpwin_spr[i].PlayAnim( 17 );
            else  helpwin_spr[i].PlayAnim( hwina[i] );
            helpwin_spr[i].Hide(false);
            if(i==10) {
                helpwin_spr[i].transform.localScale = new Vector3(1,152,1);
            }
        }

        helpwintext[0].gameObject.active = true;
        // Titles are stored at message 45+page and bodies at 54+page. HelpWindowUpdate overwrites
        // this title with the current page's title.
        helpwintext[0].Text = "[#000000]" + MENU_HELPMESS_.GetMessage(45);
        helpwintext[0].transform.position = calcoffset( new Vector3(128f, (float)(30-mTextYOffset), 13.97f));
        helpwintext[0].Hide(false);
        
        helpwintext[2].gameObject.active = true;
        helpwintext[2].Text = "[#000000]" + MENU_HELPMESS_.GetMessage(54);
        helpwintext[2].transform.position = calcoffset( new Vector3(154f, (float)(82-mTextYOffset), 13.97f));
        helpwintext[2].Hide(false);
        if(!isJP) {
            helpwintext[2].maxWidth = 692f * mBaseScaleW;
        }

        // Jump-button label i sits in text slot 3+i over sprite 4+i. Its text is the title of page
        // jumppage[i]. HelpWindowClose deactivates text slots 0 to 7, which covers labels for up
        // to five jump pages.
        for(int i=0;i<jumppage.Length;i++) {
            helpwintext[3+i].gameObject.active = true;
            helpwintext[3+i].SetAnchor(SpriteText.Anchor_Pos.Upper_Center);
            helpwintext[3+i].SetAlignment(SpriteText.Alignment_Type.Center);

            string txt = MENU_HELPMESS_.GetMessage(45 + jumppage[i]);
            // A length change after removing newlines shows that the title has more than one line;
            // only the first line is kept for the button.
            if (txt.Replace("\n", string.Empty).Length != txt.Length) {
                txt = txt.Split('\n')[0];
            }
            helpwintext[3+i].Text = "[#1C1C1C]" + txt;

            // The label's upper-centre anchor sits 183 units right of the button's x, horizontally
            // centring it on the 366-wide button rect.
            helpwintext[3+i].transform.position = calcoffset( new Vector3(hwinx[4+i]+183,hwiny[4+i]+33-8,13.94f));
            helpwintext[3+i].Hide(false);
        }
        
        HelpWindowUpdate();
    }

    /// <summary>
    /// Applies Me_Work.helpPage, in the range 0 to 8, to the open window. The title has its
    /// newlines stripped. Page 0 is the index page: it shows the jump buttons, their labels and
    /// sprites 9 to 11, while every other page hides them.
    /// </summary>
    private void HelpWindowUpdate() {
        helpwintext[0].Text = "[#000000]" + MENU_HELPMESS_.GetMessage(45 + Me_Work.helpPage).Replace("\n", string.Empty);

        string msg = MENU_HELPMESS_.GetMessage(54 + Me_Work.helpPage);
        // A body that already starts with '[' keeps its own colour tag; any other body gets a dark
        // grey tag. Index 0 is read directly, so an empty message throws here.
        if (msg.ToCharArray()[0] == '[') {
            helpwintext[2].Text = msg;
        } else {
            helpwintext[2].Text = "[#1C1C1C]" + msg;
        }

        if(Me_Work.helpPage==0) {
            for(int i=0;i<jumppage.Length;i++) {
                helpwin_spr[4+i].gameObject.active = true;
                helpwintext[3+i].gameObject.active = true;
            }
            helpwin_spr[9].gameObject.active = true;
            helpwin_spr[10].gameObject.active = true;
            helpwin_spr[11].gameObject.active = true;
        }else{
            for(int i=0;i<jumppage.Length;i++) {
                helpwin_spr[4+i].gameObject.active = false;
                helpwintext[3+i].gameObject.active = false;
            }
            helpwin_spr[9].gameObject.active = false;
            helpwin_spr[10].gameObject.active = false;
            helpwin_spr[11].gameObject.active = false;
        }


        if( Me_Work.helpPage==0) {
            helpwin_spr[2].PlayAnim(1);
        }
        // On the first and last pages, the previous and next arrow sprites switch to animations 1
        // and 4.
        if( Me_Work.helpPage==8) {
            helpwin_spr[3].PlayAnim(4);
        }
    }

    /// <summary>
    /// Clearing mIsHelpWinOpen while setting the counter to 1 makes helpwindowdraw run its fade-out
    /// branch.
    /// </summary>
    private void HelpWindowClose() {
        mIsHelpWinOpen = false;
        helpwindowanimcount = 1;
        mOnAnimation = true;
        for(int i=0;i<13;i++) {
            helpwin_spr[i].gameObject.active = false;
        }
        for(int i=0;i<8;i++) {
            helpwintext[i].gameObject.active = false;
        }
    }

    /// <summary>
    /// Per-frame input for the open help window. The close button shows animation 13 while pressed
    /// and 12 when idle. The previous arrow is handled only while the page is above 0 and the next
    /// arrow only while it is below 8, so helpPage stays in 0 to 8.
    /// </summary>
    private void helpwindowfunc() {
        if(mUITouch.isClickRect(calctouchoffset(new Rect((float)760,(float)mainframe_distance,(float)92,(float)52)))) {
            if(!mUITouch.isActiveRect(calctouchoffset(new Rect((float)760,(float)mainframe_distance,(float)92,(float)52)))) {
                SoundManager.PlaySE( SoundManager.eSELabel.SE_UI_windowclose );
                HelpWindowClose();
                mUITouch.ResetState();
            }else{
                helpwin_spr[1].PlayAnim(13);
            }
        }else{
            helpwin_spr[1].PlayAnim(12);
        }

        if(Me_Work.helpPage>0) {
            if(mUITouch.isClickRect(calctouchoffset(new Rect((float)108,(float)574,(float)132,(float)48)))) {
                if(!mUITouch.isActiveRect(calctouchoffset(new Rect((float)108,(float)574,(float)132,(float)48)))) {
                    SoundManager.PlaySE( SoundManager.eSELabel.SE_UI_pagechange );
                    // The page > 0 guard above keeps this decrement from going below zero.
                    Me_Work.helpPage--;
                    HelpWindowUpdate();
                    if(Me_Work.helpPage==0) {
                        helpwin_spr[2].PlayAnim(1);
                        helpwin_spr[12].PlayAnim( isJP ? 7 : 17 );
                    }else{
                        helpwin_spr[2].PlayAnim(2);
                    }
                    mUITouch.ResetState();
                }else{
                    helpwin_spr[2].PlayAnim(3);
                }
            }else{
                helpwin_spr[2].PlayAnim(2);
            }

            // The home button is handled only on pages other than 0. It returns to page 0, and its
            // animations are 7, 8 and 9 with isJP, and 17, 18 and 19 otherwise.
            if (mUITouch.isClickRect(calctouchoffset(new Rect((float)604,(float)mainframe_distance,(float)140,(float)52)))) {
                if (!mUITouch.isActiveRect(calctouchoffset(new Rect((float)604,(float)mainframe_distance,(float)140,(float)52)))) {
                    SoundManager.PlaySE( SoundManager.eSELabel.Menu_Msystem_execute );
                    Me_Work.helpPage = 0;
                    HelpWindowUpdate();
                    helpwin_spr[2].PlayAnim(1);
                    helpwin_spr[12].PlayAnim( isJP ? 7 : 17 );
                    mUITouch.ResetState();
                }else{
                    helpwin_spr[12].PlayAnim( isJP ? 9 : 19 );
                }
            }else if(Me_Work.helpPage==0){
                helpwin_spr[12].PlayAnim( isJP ? 7 : 17 );
            }else{
                helpwin_spr[12].PlayAnim( isJP ? 8 : 18 );
            }
        }

        if(Me_Work.helpPage<8) {
            if(mUITouch.isClickRect(calctouchoffset(new Rect((float)720,(float)574,(float)132,(float)48)))) {
                if(!mUITouch.isActiveRect(calctouchoffset(new Rect((float)720,(float)574,(float)132,(float)48)))) {
                    SoundManager.PlaySE( SoundManager.eSELabel.SE_UI_pagechange );
                    Me_Work.helpPage++;
                    HelpWindowUpdate();
                    if(Me_Work.helpPage==8) {
                        helpwin_spr[3].PlayAnim(4);
                    }else{
                        helpwin_spr[3].PlayAnim(5);
                    }
                    mUITouch.ResetState();
                }else{
                    helpwin_spr[3].PlayAnim(6);
                }
            }else{
                helpwin_spr[3].PlayAnim(5);
            }
        }

        // Jump buttons are checked after the arrows, so a next-arrow tap in the same frame moves
        // off page 0 and skips them.
        if(Me_Work.helpPage==0) {
            for(int i=0;i<jumppage.Length;i++) {
                if(mUITouch.isClickRect(calctouchoffset(new Rect((float)hwinx[4+i],(float)hwiny[4+i],(float)366,(float)92)))) {
                    if(!mUITouch.isActiveRect(calctouchoffset(new Rect((float)hwinx[4+i],(float)hwiny[4+i],(float)366,(float)92)))) {
                        SoundManager.PlaySE( SoundManager.eSELabel.Menu_Msystem_execute );
                        Me_Work.helpPage = (ushort)jumppage[i];
                        helpwin_spr[4+i].PlayAnim(10);
                        HelpWindowUpdate( );
                        mUITouch.ResetState();
                    }else{
                        helpwin_spr[4+i].PlayAnim(11);
                        // While pressed, the label moves 2 units right and down to look pushed in;
                        // the else branch puts it back.
                        helpwintext[3+i].transform.position = calcoffset( new Vector3(hwinx[4+i]+183+2, hwiny[4+i]+33-mTextYOffset+2,13.94f));
                    }
                }else{
                    helpwin_spr[4+i].PlayAnim(10);
                    helpwintext[3+i].transform.position = calcoffset( new Vector3(hwinx[4+i]+183, hwiny[4+i]+33-mTextYOffset,13.94f));
                }
            }
        }
    }

    /// <summary>
    /// Fades the black screen for both windows. The counter runs from 1 to 8 and is clamped at 8.
    /// Alpha is count*0.125 while a window is open and (8-count)*0.125 after it closes; for
    /// example, count 4 gives 0.5 either way. A counter of 0 means no fade is running.
    /// </summary>
    private void helpwindowdraw() {
        if(helpwindowanimcount > 8) {
            helpwindowanimcount = 8;
        }
        if(helpwindowanimcount>0) {
            blackscreen_spr.gameObject.active = true;
            if(mIsHelpWinOpen||mIsErrWinopn)
                blackscreen_spr.SetColor(new Color(0.5f,0.5f,0.5f,(float)helpwindowanimcount*0.125f));
            else
                blackscreen_spr.SetColor(new Color(0.5f,0.5f,0.5f,(8f-(float)helpwindowanimcount)*0.125f));
            blackscreen_spr.Hide(false);
            
            
            // At the end of the fade, the screen stays at full alpha if a window is open and is
            // hidden otherwise. The counter returns to 0 and mOnAnimation is cleared.
            if(helpwindowanimcount>=8f) {
                if(!mIsHelpWinOpen&&!mIsErrWinopn) {
                    blackscreen_spr.Hide(true);
                    blackscreen_spr.gameObject.active = false;
                }else{
                    blackscreen_spr.SetColor(new Color(0.5f,0.5f,0.5f,(float)(1f)));
                }
                helpwindowanimcount = 0;
                mOnAnimation = false;
            }else{
                // The counter advances 240 per second, so at 60 fps it goes 1, 5 and then 8 after
                // clamping.
                helpwindowanimcount = helpwindowanimcount + 240f*Time.deltaTime;
            }
        }
    }

    /// <summary>
    /// Shares the help window's fade counter. Error number n maps to the message pair at
    /// 215+(n-1)*2 and the one after it, joined by a blank line; for example, n 1 uses 215 and 216,
    /// and n 2 uses 217 and 218. errText 0 would index 213 and 214.
    /// </summary>
    private void errWindowOpen() {
        mIsErrWinopn = true;
        helpwindowanimcount = 1;
        mOnAnimation = true;
        errmessage.gameObject.active = true;
        string msg = MENU_SYSTEM_.GetMessage(215+(Me_Work.errText-1)*2) + "\n\n"+ MENU_SYSTEM_.GetMessage(216+(Me_Work.errText-1)*2);
        // Same colour rule as the help body: a leading '[' keeps the message's own tag, otherwise
        // a dark grey tag is added. The joined string always contains the "\n\n" separator, so it
        // is never empty.
        if(msg.ToCharArray()[0]=='[') {
            errmessage.Text = msg;
        }else{
            errmessage.Text = "[#1C1C1C]" + msg;
        }

        errmessage.Hide(false);
        errwindowspr.gameObject.active = true;
        errwindowspr.Hide(false);
        errwinbtnspr.gameObject.active = true;
        errwinbtnspr.PlayAnim(66);
        errwinbtnspr.Hide(false);

	SoundManager.PlaySE(SoundManager.eSELabel.SE_UI_windowopen);
    }

    /// <summary>
    /// helpwindowdraw fades out only when mIsHelpWinOpen is also false; otherwise the black screen
    /// returns to full alpha.
    /// </summary>
    private void errWindowClose() {
        mIsErrWinopn = false;
        helpwindowanimcount = 1;
        mOnAnimation = true;
        errwindowspr.Hide(true);
        errwindowspr.gameObject.active = false;
        errwinbtnspr.Hide(true);
        errwinbtnspr.gameObject.active = false;
        errmessage.Hide(true);
        errmessage.gameObject.active = false;
    }

    /// <summary>
    /// The OK button is rect (350,360,260,68). It shows animation 67 while pressed and 66 when
    /// idle, and a completed tap closes the window.
    /// </summary>
    private void errwindowfunc() {
        if(mUITouch.isClickRect(calctouchoffset(new Rect((float)350,(float)360,(float)260,(float)68)))) {
            if(!mUITouch.isActiveRect(calctouchoffset(new Rect((float)350,(float)360,(float)260,(float)68)))) {
                SoundManager.PlaySE( SoundManager.eSELabel.SE_UI_windowclose );
                errwinbtnspr.PlayAnim(66);
                errWindowClose();
                mUITouch.ResetState();
            }else{
                errwinbtnspr.PlayAnim(67);
            }
        }else{
            errwinbtnspr.PlayAnim(66);
        }
    }

    /// <summary>
    /// Runs a triangle wave with a 0.4 s period: offset a (and b) rises from 0 to 8 over 0.2 s and
    /// then falls back. For example, cursoranimcount 0.3 gives x = 0.1 and a = 4. Each corner
    /// sprite is pushed diagonally outward by these offsets.
    /// </summary>
    private void cursoranim() {
        float a,b;
        if(cursoranimcount>=0.2f) {
            float x = 0.2f - (cursoranimcount - 0.2f);
            a = 8f * (x/0.2f);
            b = 8f * (x/0.2f);
        }else{
            a = 8f * (cursoranimcount/0.2f);
            b = 8f * (cursoranimcount/0.2f);
        }

        CursorSpr[0].SetOffset(new Vector3( -a, b, 0f));
        CursorSpr[1].SetOffset(new Vector3( a, b, 0f));
        CursorSpr[2].SetOffset(new Vector3( -a, -b, 0f));
        CursorSpr[3].SetOffset(new Vector3( a, -b, 0f));

        // The partner cursors animate under the same condition that PartnerSelFunc uses to enable
        // the tabs.
        if(GameClearFlag&&(int)param.Neku.Partner!=0) {
            PselCursorSpr[0].SetOffset(new Vector3( -a, b, 0f));
            PselCursorSpr[1].SetOffset(new Vector3( a, b, 0f));
            PselCursorSpr[2].SetOffset(new Vector3( -a, -b, 0f));
            PselCursorSpr[3].SetOffset(new Vector3( a, -b, 0f));
        }
        

        cursoranimcount = cursoranimcount + Time.deltaTime;
        // Subtracting 0.4 instead of resetting to zero keeps the leftover time, so the wave's
        // phase carries over into the next period.
        if(cursoranimcount>0.4f) {
            cursoranimcount -= 0.4f;
        }
    }


    

}
