/*
 * Draws the shop screen and handles its touch input each frame. This covers the back and cart
 * buttons, the two-row scrolling list of goods with their shadows, price plates and icons, the
 * dragged item, the detail preview and the scroll bar. It also opens and closes the purchase
 * confirmation window and the info message windows, whose grey backdrop fades in or out. State is
 * shared through Sh_Work (flags, list, scroll index, selection, messages) and layout fields such
 * as mItemListTop, messagewindowanimcount, mIsMessageWin and mOnAnimation. The window setup
 * methods set the fade counter to 1 and raise mOnAnimation; messagewindowdraw then advances the
 * fade on later frames until it finishes and clears mOnAnimation.
 */
using UnityEngine;

public partial class UIShopLayout : MonoBehaviour
{

	#region Private Methods

	/// <summary>
	/// Handles the back button each frame. The touch rect (116x62 at x 834, y mainframe_distance)
	/// is shifted by calctouchoffset. The exit runs when the rect is clicked but no longer active.
	/// While the touch is still active, the pressed animation plays. With no click, animation 9
	/// plays.
	/// </summary>
	private void backbuttonfuncanddraw ()
	{
		Rect rt1;
		Rect rt = calctouchoffset (rt1 = new Rect (834, mainframe_distance, 116, 62));
		
		if (mUITouch.isClickRect (rt)) {
			if (!mUITouch.isActiveRect (rt)) {
				// Setting ITEMGET_NOTBADGE_OLD makes later frames skip this block, so the sound
				// and the switch to SeqID.Main_40 happen once. It also disables the cart button
				// and the pressed animation below.
				if (!this.mExitFlg && (Sh_Work.flg & ITEMGET_NOTBADGE_OLD) == 0) {
					Sh_Work.flg |= ITEMGET_NOTBADGE_OLD;
					SoundManager.PlaySE (SoundManager.eSELabel.Menu_Msystem_return);
					
					SeqSub_Chg (UIShopLayout.SeqID.Main_40);
				}
				((AutoSpriteBase)shp_exit_spr).PlayAnim (9);
				
				// Clears the touch state so the tap that started the exit is not handled again.
				mUITouch.ResetState ();
			} else {
				// While pressed, the pressed animation is shown only before the exit has begun.
				if ((Sh_Work.flg & ITEMGET_NOTBADGE_OLD) == 0) {
					((AutoSpriteBase)shp_exit_spr).PlayAnim (SHOPCAST_MESS_WAIT);
				}
			}
		} else {
			((AutoSpriteBase)shp_exit_spr).PlayAnim (9);
		}
	}

	/// <summary>
	/// Toggles bit 4 of Sh_Work.flg when the cart area (128x188 at 824,222) is tapped, then shows
	/// animation 25 when the bit is clear and 26 when it is set. The early return when mode is
	/// nonzero or the exit flag is set also skips that animation update.
	/// </summary>
	private void cartbuttonfuncanddraw ()
	{
		if (Sh_Work.mode != 0 || (Sh_Work.flg & ITEMGET_NOTBADGE_OLD) != 0) {
			return;
		}
		Rect rt1;
		Rect rt = calctouchoffset (rt1 = new Rect (824, 222, 128, 188));
		if (this.mUITouch.isClickRect (rt)) {
			if (!this.mUITouch.isActiveRect (rt)) {
				if ((Sh_Work.flg & 4) != 0) {
					// ~4u is a uint, so the unchecked cast to ushort is needed to clear only bit 4
					// of the 16-bit flags.
					Sh_Work.flg &= unchecked((ushort)~4u);
				} else {
					Sh_Work.flg |= 4;
				}
				SoundManager.PlaySE (SoundManager.eSELabel.Menu_Msystem_cursor);
				mUITouch.ResetState ();
			}
		}
		((AutoSpriteBase)cartbtn_spr).PlayAnim (25 + ((Sh_Work.flg & 4) != 0 ? 1 : 0));
	}

	/// <summary>
	/// Lays out the visible goods slots, the dragged item, the detail preview and the scroll bar
	/// from Sh_Work and mItemListTop. Slot i sits in column i / 2 and row i % 2 (itemx, itemy),
	/// shifted left by the scroll remainder oft.
	/// </summary>
	private void itemdraw ()
	{
		float oft;
		float itemBaseScale = 0.2f;
		
		// oft is the scroll position within the current column. C# % keeps the sign, so oft is
		// negative when mItemListTop is negative.
		oft = mItemListTop % itemBaseDistance;
		float openanimf;
		float xofs = 0;
		// Whole columns scrolled, times two, gives the first list index shown. Example:
		// mItemListTop 250 with itemBaseDistance 100 gives oft 50, column 2, start 4.
		int start = (int)(mItemListTop / itemBaseDistance);
		start *= 2;
		// At or past the top the start is clamped to 0, and xofs makes -oft + xofs equal
		// -mItemListTop. Example: mItemListTop -130 gives oft -30 and xofs 100, so the slots slide
		// right by 130, following the overscroll.
		if (start <= 0) {
			xofs = -mItemListTop + oft;
			start = 0;
		}
		// S_ListDataUpdate refills the slot data only when the first visible index changes, not on
		// every frame.
		Sh_Work.scrID = (ushort)start;
		if (Sh_Work.scrID_old != Sh_Work.scrID) {
			S_ListDataUpdate (Sh_Work.scrID);
			Sh_Work.scrID_old = Sh_Work.scrID;
		}
		
		// The four cursor sprites are hidden each frame; setcursorpos is called below only for a
		// visible slot that holds the selected entry.
		for (int i2 = 0; i2 < 4; i2++) {
			CursorSpr [i2].Hide (true);
		}
		
		for (int i = 0; i < PSTPOS_MAX; i++) {
			
			// While the detail panel is animating, dragged or offset, the first column's two slots
			// get 2.7 added to their z.
			if (i < 2 && (this.mDetailAnimDir != 0 || this.mDetailDrugf || this.mDetailXofs != 0)) {
				openanimf = 2.7f;
			} else {
				openanimf = 0;
			}
			// An id of 9999 marks an empty slot: the else branch hides every sprite of that slot.
			if (Sh_Work.pst [i].id != 9999) {
				Item.eItemType type = Item.ItemParam.GetItemType (Sh_Work.pst [i].id);
				// Badges play their grpID directly with a +12 offset. Other items play grpID - 304
				// on item_spr with a +8 offset. The shadow scale differs: 1.75 for badges, 1.5 for
				// items.
				if (type == Item.eItemType.Badge) {
					((AutoSpriteBase)badge_spr [i]).PlayAnim ((int)Sh_Work.pst [i].grpID);
					((SpriteRoot)badge_spr [i]).transform.position = calcoffset (new Vector3 (itemx [i / 2] - oft + xofs + 12, itemy [i % 2] + 12, item_distance + itemBaseScale + openanimf));
					
					badge_spr [i].Hide (false);
					item_spr [i].Hide (true);
					
					// When SH_ItemDragEnableChk fails, the shadow object is activated before it is
					// shown. Otherwise it is hidden and deactivated.
					if (!Sh_Work.SH_ItemDragEnableChk ((short)i)) {
						shadow_spr [i].gameObject.active = true;
						((AutoSpriteBase)shadow_spr [i]).PlayAnim (ANIM_BadgeShadow);
						((SpriteRoot)shadow_spr [i]).transform.position = calcoffset (new Vector3 ((itemx [i / 2] - oft + xofs), itemy [i % 2], item_distance + itemBaseScale + openanimf - 0.001f));
						((SpriteRoot)shadow_spr [i]).transform.localScale = new Vector3 (1.75f, 1.75f, 1);
						shadow_spr [i].Hide (false);
					} else {
						shadow_spr [i].Hide (true);
						shadow_spr [i].gameObject.active = false;
					}
				} else {
					((AutoSpriteBase)item_spr [i]).PlayAnim (Sh_Work.pst [i].grpID - 304);
					((SpriteRoot)item_spr [i]).transform.position = calcoffset (new Vector3 (itemx [i / 2] - oft + xofs + 8, itemy [i % 2] + 8, item_distance + itemBaseScale + openanimf));
					
					item_spr [i].Hide (false);
					badge_spr [i].Hide (true);
					
					if (!Sh_Work.SH_ItemDragEnableChk ((short)i)) {
						shadow_spr [i].gameObject.active = true;
						((AutoSpriteBase)shadow_spr [i]).PlayAnim (ANIM_ItemShadow);
						((SpriteRoot)shadow_spr [i]).transform.position = calcoffset (new Vector3 (itemx [i / 2] - oft + xofs + 8, itemy [i % 2] + 8, item_distance + itemBaseScale + openanimf - 0.001f));
						((SpriteRoot)shadow_spr [i]).transform.localScale = new Vector3 (1.5f, 1.5f, 1);
						shadow_spr [i].Hide (false);
					} else {
						shadow_spr [i].Hide (true);
						shadow_spr [i].gameObject.active = false;
					}
				}
				
				// Quest entries whose shop quest flag is set move their price plate 0.002 further
				// along z.
				float zbias = 0;
				if (Sh_Work.pst [i].quest && Sh_Work.Global_IsShopQuestFlag (Sh_Work.pst [i].qID)) {
					zbias = -0.002f;
				}
				( ( SpriteRoot )priceplate_spr[ i ]).transform.position = calcoffset( new Vector3( itemx[ i / 2 ] - oft + xofs + 4, itemy[ i % 2 ] + 78 + 4, item_distance + itemBaseScale - 0.0015f + openanimf + zbias ));
				priceplate_spr[ i ].Hide( false );
				( ( SpriteRoot )pricetagtext[ i ]).transform.position = calcoffset( new Vector3( itemx[ i / 2 ] - oft + xofs + 4 + (104 - 52), itemy[ i % 2 ] + 78 + 4 - 8 + 4 + langtextofsy, item_distance + itemBaseScale - 0.002f + openanimf ));
				// Quest entries show no price text.
				if(!Sh_Work.pst[i].quest)
					pricetagtext[ i ].Hide( false );
				else
					pricetagtext[ i ].Hide( true );
				
				( ( SpriteRoot )ablicon_spr[ i ]).transform.position = calcoffset( new Vector3( itemx[ i / 2 ] - oft + xofs + 4, itemy[ i % 2 ] + 12, item_distance + itemBaseScale - 0.002f + openanimf ));
				if( Sh_Work.pst[ i ].abl ) ablicon_spr[ i ].Hide( false );
				else ablicon_spr[ i ].Hide( true );
				
				// The plate shadow follows the same drag check as the item shadow.
				if (!Sh_Work.SH_ItemDragEnableChk ((short)i)) {
					plateshadow_spr [i].gameObject.active = true;
					( ( SpriteRoot )plateshadow_spr[ i ]).transform.position = calcoffset ( new Vector3 ( itemx [i / 2] - oft + xofs + 4, itemy [i % 2] + 78 + 4, item_distance + itemBaseScale - 0.003f + openanimf ));
					plateshadow_spr [i].Hide (false);
				} else {
					plateshadow_spr [i].Hide (true);
					plateshadow_spr [i].gameObject.active = false;
				}
				
				// Slot i shows list entry scrID + i - 2, so the cursor goes on the slot holding
				// lastLstID. Example: with scrID 4, slot 3 holds entry 5.
				if (Sh_Work.lastLstID == Sh_Work.scrID + i - 2) {
					setcursorpos (new Vector3 (itemx [i / 2] - oft + xofs + 12, itemy [i % 2] + 12, item_distance + itemBaseScale - 0.01f + openanimf));
				}
			} else {
				item_spr [i].Hide (true);
				badge_spr [i].Hide (true);
				priceplate_spr [i].Hide (true);
				pricetagtext [i].Hide (true);
				shadow_spr [i].Hide (true);
				shadow_spr [i].gameObject.active = false;
				plateshadow_spr [i].Hide (true);
				plateshadow_spr [i].gameObject.active = false;
				ablicon_spr [i].Hide (true);
			}
		}
		//Drag object
		drag_item_spr.Hide (true);
		drag_badge_spr.Hide (true);
		// When bit 1 of flg is set and the dragged slot is not empty, its sprite follows movPos.
		// It is scaled by 1.5 times the slot shadow scale and by mItemBaseScaleW/H.
		if ((Sh_Work.flg & 1) != 0 && Sh_Work.pst [Sh_Work.dragID].id != 9999) {
			Item.eItemType type = Item.ItemParam.GetItemType (Sh_Work.pst [Sh_Work.dragID].id);
			
			if (type == Item.eItemType.Badge) {
				drag_badge_spr.transform.position = calcoffset (new Vector3 (Sh_Work.movPos.x - 24 + 12, Sh_Work.movPos.y - 24 + 12, floating_distance));
				((AutoSpriteBase)drag_badge_spr).PlayAnim ((int)Sh_Work.pst [Sh_Work.dragID].grpID);
				drag_badge_spr.transform.localScale = new Vector3 (1.75f * 1.5f * mItemBaseScaleW, 1.75f * 1.5f * mItemBaseScaleH, 1);
				drag_badge_spr.Hide (false);
			} else {
				drag_item_spr.transform.position = calcoffset (new Vector3 (Sh_Work.movPos.x - 24 + 8, Sh_Work.movPos.y - 24 + 8, floating_distance));
				((AutoSpriteBase)drag_item_spr).PlayAnim (Sh_Work.pst [Sh_Work.dragID].grpID - 304);
				drag_item_spr.transform.localScale = new Vector3 (1.5f * 1.5f * mItemBaseScaleW, 1.5f * 1.5f * mItemBaseScaleH, 1);
				drag_item_spr.Hide (false);
			}
		}
		
		//Detail
		if (Sh_Work.lastLstID < Sh_Work.saleLstMax) {
			// Only grpIDs from 304 to 801 update the non-badge detail sprite; other values leave
			// both detail sprites as they were. A brand below 13 shows brand icon animation brand
			// + 47.
			Item.eItemType type = Item.ItemParam.GetItemType (Sh_Work.saleLst [Sh_Work.lastLstID].id);
			if (type == Item.eItemType.Badge) {
				((AutoSpriteBase)detail_badge_spr).PlayAnim ((int)Sh_Work.saleLst [Sh_Work.lastLstID].grpID);
				detail_badge_spr.Hide (false);
				detail_item_spr.Hide (true);
			} else if (Sh_Work.saleLst [Sh_Work.lastLstID].grpID >= 304 && Sh_Work.saleLst [Sh_Work.lastLstID].grpID <= 801) {
				((AutoSpriteBase)detail_item_spr).PlayAnim (Sh_Work.saleLst [Sh_Work.lastLstID].grpID - 304);
				detail_item_spr.Hide (false);
				detail_badge_spr.Hide (true);
			}
			if (Sh_Work.saleLst [Sh_Work.lastLstID].brand < 13) {
				((AutoSpriteBase)brandicon_spr).PlayAnim (Sh_Work.saleLst [Sh_Work.lastLstID].brand + 47);
				brandicon_spr.Hide (false);
			} else {
				brandicon_spr.Hide (true);
			}
		}
		
		float dest, maxyy, yy, xx;
		float barscale;
		// Integer division: saleLstMax 20 gives (10 - 3) * xbaund = 7 * xbaund.
		maxyy = (Sh_Work.saleLstMax / 2 - 3) * xbaund;
		// dest is the scroll position clamped to 0 .. maxyy - itemBaseDistance and is used only
		// for the bar.
		dest = mItemListTop;
		if (dest < 0)
			dest = 0;
		else if (dest > maxyy - itemBaseDistance)
			dest = maxyy - itemBaseDistance;
		
		// When the content is short, the bar is drawn at a fixed full length (scale 40.05) and
		// does not move.
		if (maxyy <= itemBaseDistance * 3) {
			( ( SpriteRoot )scrtop_spr).transform.position = calcoffset( new Vector3( 1053 * 0.5f, 1232 * 0.5f, item_distance + itemBaseScale ));
			( ( SpriteRoot )scrbar_spr).transform.position = calcoffset( new Vector3( 1072 * 0.5f, 1232 * 0.5f, item_distance + itemBaseScale ));
			( ( SpriteRoot )scrbtm_spr).transform.position = calcoffset( new Vector3( 1873 * 0.5f, 1232 * 0.5f, item_distance + itemBaseScale ));
			((SpriteRoot)scrbar_spr).transform.localScale = new Vector3( 40.05f, 1, 1);
		} else {
			// Maps dest onto a 400.5 track starting at 526.5. The result is truncated to whole
			// units and then 0.5 is added. Example: dest 0 gives 526.5.
			xx = (int)(dest / maxyy * (801f * 0.5f) + (1053f * 0.5f)) + 0.5f;//+ 0.5f is offset val to avoid texture blur
			// The bar length is the visible share of 390.5, divided by 10 for the sprite scale.
			// Example: itemBaseDistance 100 and maxyy 1000 give 3.905, so the bottom cap sits
			// 49.05 after xx.
			barscale = itemBaseDistance / maxyy * (781f * 0.5f) / 10f;
			yy = xx + itemBaseDistance / maxyy * (781f * 0.5f) + 10f;
			
			// Below scale 1.6, the bar is held at 1.6. The position is then recomputed over a
			// shorter 384.5 track, with maxyy reduced by one xbaund, so the end cap sits 26 after
			// xx.
			if (barscale < 1.6f) {
				maxyy = (Sh_Work.saleLstMax / 2 - 3) * xbaund - xbaund;
				xx = (int)(dest / maxyy * (769f * 0.5f) + (1053f * 0.5f)) + 0.5f;//+ 0.5f is offset val to avoid texture blur
				barscale = 1.6f;
				yy = xx + barscale * 10f + 10f;
			}
			( ( SpriteRoot )scrtop_spr).transform.position = calcoffset( new Vector3( xx, 1232 * 0.5f, item_distance + itemBaseScale ));
			( ( SpriteRoot )scrbar_spr).transform.position = calcoffset( new Vector3( xx + 20 * 0.5f, 1232 * 0.5f, item_distance + itemBaseScale ));
			( ( SpriteRoot )scrbtm_spr).transform.position = calcoffset( new Vector3( yy, 1232 * 0.5f, item_distance + itemBaseScale ));
			( ( SpriteRoot )scrbar_spr).transform.localScale = new Vector3( barscale, 1, 1);
		}
		
		// The bar is shown only while its alpha is nonzero. Alpha is applied after this check, so
		// the check uses last frame's value.
		if (scrollbar_alpha == 0) {
			scrtop_spr.Hide (true);
			scrbar_spr.Hide (true);
			scrbtm_spr.Hide (true);
		} else {
			scrtop_spr.Hide (false);
			scrbar_spr.Hide (false);
			scrbtm_spr.Hide (false);
		}
		// Alpha moves toward scrollbar_dest at 1 / scrollbar_time per second and is clamped there.
		// Example: with scrollbar_time 0.25, a full fade takes 0.25 s.
		if (scrollbar_alpha != scrollbar_dest) {
			if (scrollbar_alpha > scrollbar_dest) {
				scrollbar_alpha -= Time.deltaTime / scrollbar_time;
				if (scrollbar_alpha <= scrollbar_dest) {
					scrollbar_alpha = scrollbar_dest;
				}
			} else {
				scrollbar_alpha += Time.deltaTime / scrollbar_time;
				if (scrollbar_alpha >= scrollbar_dest) {
					scrollbar_alpha = scrollbar_dest;
				}
			}
		}
		( ( SpriteRoot )scrtop_spr).SetColor( new Color( 1, 1, 1, scrollbar_alpha ));
		( ( SpriteRoot )scrbar_spr).SetColor( new Color( 1, 1, 1, scrollbar_alpha ));
		( ( SpriteRoot )scrbtm_spr).SetColor( new Color( 1, 1, 1, scrollbar_alpha ));
	}

	/// <summary>
	/// Writes the comma-formatted money and places it at a fixed point, adjusted by langtextofsy.
	/// </summary>
	public void moneytextupdate ()
	{
		moneytext.Text = commatext (Sh_Work.money);
		moneytext.transform.position = calcoffset(new Vector3 (1592 * 0.5f, 348f + langtextofsy, 14.001f ));
	}

	/// <summary>
	/// With mIsMessageWin false and the counter at 1, messagewindowdraw fades the backdrop out
	/// using faderev. The three text lines are reset to upper-left, left-aligned, undoing the
	/// centring done by buywindowset.
	/// </summary>
	private void buywindowclose ()
	{
		messagewindowanimcount = 1;
		
		mIsMessageWin = false;
		mOnAnimation = true;
		errwin_spr.Hide (true);
		regi_no_spr.Hide (true);
		regi_yes_spr.Hide (true);
		regi_badge_spr.Hide (true);
		regi_item_spr.Hide (true);
		for (int i = 0; i < 3; i++) {
			meswintext [i].SetAnchor (SpriteText.Anchor_Pos.Upper_Left);
			meswintext [i].SetAlignment (SpriteText.Alignment_Type.Left);
			meswintext [i].Hide (true);
		}
	}

	/// <summary>
	/// Builds the purchase confirmation for the selected entry lastLstID: the window, yes and no
	/// buttons, the item icon, and three centred text lines.
	/// </summary>
	private void buywindowset ()
	{
		// Resets touch and flick so the tap that opened the window is not taken as a button press.
		mUITouch.ResetState ();
		mUITouch.ResetFlick ();
		messagewindowanimcount = 1;
		
		mIsMessageWin = true;
		mOnAnimation = true;
		errwin_spr.transform.position = calcoffset (new Vector3 (316 * 0.5f, 316 * 0.5f, 13.98f));
		((AutoSpriteBase)errwin_spr).PlayAnim (41);
		
		errwin_spr.Hide (false);
		
		regi_no_spr.Hide (false);
		((AutoSpriteBase)regi_no_spr).PlayAnim (isJP ? 42 : 58);
		regi_yes_spr.Hide (false);
		((AutoSpriteBase)regi_yes_spr).PlayAnim (isJP ? 44 : 60);
		
		regi_yes_spr.transform.position = calcoffset (new Vector3 (1020 * 0.5f, 808 * 0.5f, 13.8f));
		// The index within the item's type picks the name from that type's table. Any type other
		// than Badge, Equip or Food uses the treasure table.
		ushort icon_ofs = (ushort)Item.ItemParam.GetTypeItemIndex (Sh_Work.saleLst [Sh_Work.lastLstID].id);
		Item.eItemType type = Item.ItemParam.GetItemType (Sh_Work.saleLst [Sh_Work.lastLstID].id);
		
		if (type == Item.eItemType.Badge) {
			meswintext [0].Text = "[#1C1C1C]" + MENU_BDGNAME_.GetMessage (icon_ofs);
			((AutoSpriteBase)regi_badge_spr).PlayAnim ((int)Sh_Work.saleLst [Sh_Work.lastLstID].grpID);
			regi_badge_spr.Hide (false);
			regi_item_spr.Hide (true);
		} else if (type == Item.eItemType.Equip) {
			meswintext [0].Text = "[#1C1C1C]" + MENU_ITEMNAME_.GetMessage (icon_ofs);
			((AutoSpriteBase)regi_item_spr).PlayAnim (Sh_Work.saleLst [Sh_Work.lastLstID].grpID - 304);
			regi_item_spr.Hide (false);
			regi_badge_spr.Hide (true);
		} else if (type == Item.eItemType.Food) {
			meswintext [0].Text = "[#1C1C1C]" + MENU_FOODNAME_.GetMessage (icon_ofs);
			((AutoSpriteBase)regi_item_spr).PlayAnim (Sh_Work.saleLst [Sh_Work.lastLstID].grpID - 304);
			regi_item_spr.Hide (false);
			regi_badge_spr.Hide (true);
		} else {
			meswintext [0].Text = "[#1C1C1C]" + MENU_TREASURENAME_.GetMessage (icon_ofs);
			((AutoSpriteBase)regi_item_spr).PlayAnim (Sh_Work.saleLst [Sh_Work.lastLstID].grpID - 304);
			regi_item_spr.Hide (false);
			regi_badge_spr.Hide (true);
		}
		for (int i = 0; i < 3; i++) {
			meswintext [i].SetAnchor (SpriteText.Anchor_Pos.Upper_Center);
			meswintext [i].SetAlignment (SpriteText.Alignment_Type.Center);
		}
		meswintext [0].transform.position = calcoffset (new Vector3 (960 * 0.5f, (624f) * 0.5f + langtextofsy, 13.8f));
		meswintext [0].Hide (false);
		// Normal entries show a yen price and system message 248. Quest entries show system
		// messages 261 and 262 instead.
		if (!Sh_Work.saleLst [Sh_Work.lastLstID].quest) {
			meswintext [1].Text = "[#1C1C1C]￥" + commatext (Sh_Work.saleLst [Sh_Work.lastLstID].price);
			meswintext [2].Text = "[#1C1C1C]" + MENU_SYSTEM_.GetMessage (248);
		} else {
			meswintext [1].Text = "[#1C1C1C]" + MENU_SYSTEM_.GetMessage (261);
			meswintext[2].Text = "[#1C1C1C]" + MENU_SYSTEM_.GetMessage(262);
		}
		meswintext [1].transform.position = calcoffset (new Vector3 (960 * 0.5f, (692f) * 0.5f + langtextofsy, 13.8f));
		meswintext [1].Hide (false);
		meswintext [2].transform.position = calcoffset (new Vector3 (960 * 0.5f, (324f) * 0.5f + langtextofsy, 13.8f));
		meswintext [2].Hide (false);
	}

	/// <summary>
	/// Hides only what messagewindowset shows (window, yes button, two lines) and starts the fade
	/// out.
	/// </summary>
	private void messagewindowclose ()
	{
		messagewindowanimcount = 1;
		
		mIsMessageWin = false;
		mOnAnimation = true;
		errwin_spr.Hide (true);
		regi_yes_spr.Hide (true);
		meswintext [0].Hide (true);
		meswintext [1].Hide (true);
	}

	/// <summary>
	/// Opens an info window with only a yes button. Its two text lines depend on Sh_Work.mesID, and
	/// ids not listed leave both lines hidden.
	/// </summary>
	private void messagewindowset ()
	{
		mUITouch.ResetState ();
		mUITouch.ResetFlick ();
		
		messagewindowanimcount = 1;
		
		mIsMessageWin = true;
		mOnAnimation = true;
		errwin_spr.transform.position = calcoffset (new Vector3 (316 * 0.5f, 332f * 0.5f, 13.98f));
		((AutoSpriteBase)errwin_spr).PlayAnim (35);
		
		errwin_spr.Hide (false);
		
		regi_yes_spr.Hide (false);
		((AutoSpriteBase)regi_yes_spr).PlayAnim (isJP ? 44 : 60);
		regi_yes_spr.transform.position = calcoffset (new Vector3 (700 * 0.5f, 736 * 0.5f, 13.8f));
		
		switch ((MESS_)Sh_Work.mesID) {
		case MESS_.LVUP_INFO:
			meswintext [0].Text = "[#000000]" + MENU_SHOP_.GetMessage (129);
			meswintext [0].SetAnchor (SpriteText.Anchor_Pos.Upper_Center);
			meswintext [0].SetAlignment (SpriteText.Alignment_Type.Center);
			meswintext [0].transform.position = calcoffset (new Vector3 (960 * 0.5f, (372f) * 0.5f + langtextofsy, 13.8f));
			meswintext [0].Hide (false);
			
			string tempmes = string.Empty;
			
			// addItemID 9999 shows message 130 filled with cast.ablMax. Otherwise, message 131 is
			// filled with the added item's name.
			if (Sh_Work.addItemID == 9999) {
				tempmes = UITextControl.Sprintf (MENU_SHOP_.GetMessage (130), (uint)Sh_Work.cast.ablMax);
			} else {
				ushort add_icon_ofs = (ushort)Item.ItemParam.GetTypeItemIndex (Sh_Work.addItemID);
				Item.eItemType type = Item.ItemParam.GetItemType (Sh_Work.addItemID);
				
				if (type == Item.eItemType.Badge) {
					tempmes = UITextControl.Sprintf (MENU_SHOP_.GetMessage (131), MENU_BDGNAME_.GetMessage (add_icon_ofs));
				} else if (type == Item.eItemType.Equip) {
					tempmes = UITextControl.Sprintf (MENU_SHOP_.GetMessage (131), MENU_ITEMNAME_.GetMessage (add_icon_ofs));
				} else if (type == Item.eItemType.Food) {
					tempmes = UITextControl.Sprintf (MENU_SHOP_.GetMessage (131), MENU_FOODNAME_.GetMessage (add_icon_ofs));
				} else {
					tempmes = UITextControl.Sprintf (MENU_SHOP_.GetMessage (131), MENU_TREASURENAME_.GetMessage (add_icon_ofs));
				}
			}
			
			// A colour tag is prepended only when the formatted text does not already begin with
			// one.
			if (tempmes.ToCharArray () [0] != '[') {
				tempmes = "[#000000]" + tempmes;
			}
			
			meswintext [1].Text = tempmes;
			meswintext [1].SetAnchor (SpriteText.Anchor_Pos.Upper_Center);
			meswintext [1].SetAlignment (SpriteText.Alignment_Type.Center);
			meswintext [1].transform.position = calcoffset (new Vector3 (960 * 0.5f, (484f) * 0.5f + langtextofsy, 13.8f));
			meswintext [1].Hide (false);
			break;
		
		case MESS_.GETABL_INFO:
			meswintext [0].Text = "[#000000]" + MENU_SHOP_.GetMessage (132);
			meswintext [0].SetAnchor (SpriteText.Anchor_Pos.Upper_Center);
			meswintext [0].SetAlignment (SpriteText.Alignment_Type.Center);
			meswintext [0].transform.position = calcoffset (new Vector3 (960 * 0.5f, (372f) * 0.5f + langtextofsy, 13.8f));
			meswintext [0].Hide (false);
			
			// Only Badge and Equip fill str. For other types it stays empty, and the guard below
			// skips the tag.
			ushort icon_ofs = (ushort)Item.ItemParam.GetTypeItemIndex (Sh_Work.getAblItemID);
			Item.eItemType type2 = Item.ItemParam.GetItemType (Sh_Work.getAblItemID);
			string str = string.Empty;
			
			if (type2 == Item.eItemType.Badge) {
				str = UITextControl.Sprintf (MENU_SHOP_.GetMessage (133), MENU_BDGNAME_.GetMessage (icon_ofs));
			} else if (type2 == Item.eItemType.Equip) {
				str = UITextControl.Sprintf (MENU_SHOP_.GetMessage (133), MENU_ITEMNAME_.GetMessage (icon_ofs));
			}
			
			if (str != string.Empty && str.ToCharArray () [0] != '[') {
				str = "[#000000]" + str;
			}
			
			meswintext [1].Text = str;
			meswintext [1].SetAnchor (SpriteText.Anchor_Pos.Upper_Center);
			meswintext [1].SetAlignment (SpriteText.Alignment_Type.Center);
			meswintext [1].transform.position = calcoffset (new Vector3 (960 * 0.5f, (484f) * 0.5f + langtextofsy, 13.8f));
			meswintext [1].Hide (false);
			break;
		
		case MESS_.GETABL_INFO2:
			meswintext [0].Text = "[#000000]" + MENU_SHOP_.GetMessage (132);
			meswintext [0].SetAnchor (SpriteText.Anchor_Pos.Upper_Center);
			meswintext [0].SetAlignment (SpriteText.Alignment_Type.Center);
			meswintext [0].transform.position = calcoffset (new Vector3 (960 * 0.5f, (372f) * 0.5f + langtextofsy, 13.8f));
			meswintext [0].Hide (false);
			
			// icon_ofs, type2 and str share the switch block's scope with the previous case, so
			// they are assigned here, not declared again.
			icon_ofs = (ushort)Item.ItemParam.GetTypeItemIndex (Sh_Work.getAblItemID);
			type2 = Item.ItemParam.GetItemType (Sh_Work.getAblItemID);
			
			str = string.Empty;
			
			if (type2 == Item.eItemType.Badge) {
				str = UITextControl.Sprintf (MENU_SHOP_.GetMessage (134), MENU_BDGNAME_.GetMessage (icon_ofs));
			} else if (type2 == Item.eItemType.Equip) {
				str = UITextControl.Sprintf (MENU_SHOP_.GetMessage (134), MENU_ITEMNAME_.GetMessage (icon_ofs));
			}
			
			if (str != string.Empty && str.ToCharArray () [0] != '[') {
				str = "[#000000]" + str;
			}
			
			meswintext [1].Text = str;
			meswintext [1].SetAnchor (SpriteText.Anchor_Pos.Upper_Center);
			meswintext [1].SetAlignment (SpriteText.Alignment_Type.Center);
			meswintext [1].transform.position = calcoffset (new Vector3 (960 * 0.5f, (484f) * 0.5f + langtextofsy, 13.8f));
			meswintext [1].Hide (false);
			break;
			
		case MESS_.ITEM_NOGTET:
			meswintext [0].Text = "[#000000]" + MENU_SYSTEM_.GetMessage (263);
			meswintext[0].SetAnchor(SpriteText.Anchor_Pos.Upper_Center);
			meswintext[0].SetAlignment(SpriteText.Alignment_Type.Center);
			meswintext[0].transform.position = calcoffset( new Vector3( 960 * 0.5f, (372f) * 0.5f + langtextofsy, 13.8f ));
			meswintext[0].Hide(false);

			string tempmes2 = MENU_SYSTEM_.GetMessage(264);
			if(tempmes2.ToCharArray()[0] != '[') {
				tempmes2 = "[#000000]" + tempmes2;
			}
			meswintext[1].Text = tempmes2;
			meswintext[1].SetAnchor(SpriteText.Anchor_Pos.Upper_Center);
			meswintext[1].SetAlignment(SpriteText.Alignment_Type.Center);
			meswintext[1].transform.position = calcoffset(new Vector3( 960 * 0.5f, (484f) * 0.5f + langtextofsy, 13.8f ));
			meswintext[1].Hide(false);
			break;
		
		default:
			meswintext [0].Hide (true);
			meswintext [1].Hide (true);
			break;
		}
	}

	/// <summary>
	/// Advances the backdrop fade started by the window methods. The counter runs from 1 to 8 and
	/// indexes fadeback when opening or faderev when closing.
	/// </summary>
	private void messagewindowdraw ()
	{
		if (messagewindowanimcount > 8) {
			messagewindowanimcount = 8;
		}
		
		// A counter of 0 means no fade is running and the backdrop is left as it is.
		if (messagewindowanimcount > 0) {
			if (mIsMessageWin) {
				( ( SpriteRoot )blackscreen_spr).SetColor( new Color( 0.5f, 0.5f, 0.5f, fadeback[ (int)( messagewindowanimcount ) - 1 ] ));
				blackscreen_spr.Hide(false);
			} else {
				( ( SpriteRoot )blackscreen_spr).SetColor( new Color( 0.5f, 0.5f, 0.5f, faderev[ (int)( messagewindowanimcount ) - 1 ]));
				blackscreen_spr.Hide(false);
			}
		
			// At 8 the fade ends. Closing hides the backdrop, opening leaves it at full alpha, and
			// clearing mOnAnimation ends the animation.
			if (messagewindowanimcount >= 8) {
				if (!mIsMessageWin) {
					blackscreen_spr.Hide (true);
				} else {
					( ( SpriteRoot )blackscreen_spr).SetColor( new Color( 0.5f, 0.5f, 0.5f, 1f ));
				}
				
				messagewindowanimcount = 0;
				mOnAnimation = false;
			} else {
				// 240 per second: at 60 fps the counter goes 1, 5, then 9, which is clamped to 8.
				// That uses indices 0, 4 and 7 over three frames.
				messagewindowanimcount += 240 * Time.deltaTime;
			}
		}
	}

	/// <summary>
	/// Slides the left and right touch icons through a ten-step offset table, wrapping every 10
	/// steps. They are shown only while mDetailDrugf is set.
	/// </summary>
	private void touchiconanim ()
	{
		int[] temps = new int[] {
			-8 / 2,
			-16 / 2,
			-24 / 2,
			questofs0,
			-40 / 2,
			questofs0,
			-24 / 2,
			-16 / 2,
			-8 / 2,
			 0
		};
		int[] temps2 = new int[] {
			8 / 2,
			16 / 2,
			24 / 2,
			32 / 2,
			40 / 2,
			32 / 2,
			24 / 2,
			16 / 2,
			8 / 2,
			0
		};
		
		lefttouch_spr.SetOffset( new Vector3( temps[ (int)touchiconanimcount ], 0, 0 ));
		righttouch_spr.SetOffset( new Vector3( temps2[ (int)touchiconanimcount ], 0, 0 ));
		
		// Example: a counter of 4.7 uses index 4, giving offsets -20 and 20.
		touchiconanimcount = ( touchiconanimcount + base_distance * Time.deltaTime ) % 10;
		if (mDetailDrugf) {
			lefttouch_spr.Hide (false);
		} else {
			lefttouch_spr.Hide (true);
		}
		if (mDetailDrugf) {
			righttouch_spr.Hide (false);
		} else {
			righttouch_spr.Hide (true);
		}
	}

	/// <summary>
	/// Moves the four cursor corners diagonally outward and back. The offset rises from 0 to 8 and
	/// falls to 0 again each cursoranimdistance.
	/// </summary>
	private void cursoranim ()
	{
		float a;
		float b;
		// Past the halfway point, time is mirrored. Example: with distance 1.0, counts 0.25 and
		// 0.75 both give an offset of 4.
		if (cursoranimcount >= cursoranimdistance / 2) {
			float ttime = cursoranimdistance / 2 - (cursoranimcount - cursoranimdistance / 2);
			
			a = 16 * (ttime / (cursoranimdistance / 2)) / 2;
			b = 16 * (ttime / (cursoranimdistance / 2)) / 2; ;
		} else {
			a = 16 * (cursoranimcount / (cursoranimdistance / 2)) / 2;
			b = 16 * (cursoranimcount / (cursoranimdistance / 2)) / 2;
		}
		CursorSpr [0].SetOffset (new Vector3 (-a, b, 0));
		CursorSpr [1].SetOffset (new Vector3 (a, b, 0));
		CursorSpr [2].SetOffset (new Vector3 (-a, -b, 0));
		CursorSpr [3].SetOffset (new Vector3 (a, -b, 0));
		cursoranimcount += Time.deltaTime;
		// Subtracting instead of zeroing keeps the leftover time, so the cycle stays even when
		// frame times vary.
		if (cursoranimcount > cursoranimdistance) {
			cursoranimcount -= cursoranimdistance;
		}
	}

	#endregion
}
