/*
 * Draws one frame of a badge grid, four badges to a row, from one of two lists in Mb_Work selected
 * by Mb_Work.mode. Mode 0 draws stkLst entries with a level plate, level number and experience
 * bar. Any other mode draws mstLst entries with a count plate and count number. While a horizontal
 * slide is running, the outgoing page moves out and the other list's first page follows it in.
 * When the slide ends, the mode flips and the list state is reset. The method also places the
 * dragged floating badge and sizes, positions and fades the three-piece vertical scrollbar.
 */
using UnityEngine;

public partial class UIBadgeLayout : MonoBehaviour {

	private void badgelistdraw() {

		// スクロール
		if(mItemScrollDir != 0) {
			// The slide advances 3000 units per second, so it passes 432 in about 0.144 s. That is
			// roughly nine frames at 60 fps.
			mItemScrollPos += 3000f * Time.deltaTime;
			if(mItemScrollPos > 432f) {
				mItemScrollDir = 0;
				mItemScrollPos = 0;
				// Flips between the two lists: 0 becomes 1, and any other value becomes 0.
				// Vertical scroll, drag state, touch state and the per-slot text cache are then
				// cleared, so the new list starts at its top with nothing held.
				Mb_Work.mode = (ushort)(Mb_Work.mode == 0 ? 1 : 0);
				for(int i = 0; i < cItemIconListNum; ++i) {
					// Zeroing the cache forces the number text of every slot to be rebuilt for any
					// nonzero value in the newly shown list.
					mItemIconID[i] = 0;
				}
				mOnAnimation = false;
				mItemListTop = 0f;
				mItemListYofs = 0f;
				mItemListDrugOfs = 0f;
				mItemListDrugf = false;
				mItemListTopBack = 0f;
				mItemStaycount = 0;
				mItemDrugNo = -1;
				mItemOnDrugging = false;
				mUITouch.ResetState();
				mScrollDir = 0;
			}
		}

		int ofsy;
		float ofy, ofs = 0.2f;

        // ofsy is the list index of the first item in the top fully scrolled row, and ofy is the
        // leftover pixel shift inside that row. For example, mItemListTop 250 gives ofsy 8 and ofy
        // 10. For -50 it gives ofsy 0 and ofy -50, which pushes the rows down.
        ofsy = (int)(mItemListTop / 120) * 4;
		ofy = (int)(mItemListTop % 120);

		int idx=0;

		// The four cursor sprites are hidden at the start of every frame. Below, setcursorpos is
		// called only for the selected item, if that item is drawn.
		if(!isSetUseCursor) {
			for(int i = 0; i < 4; ++i) {
				CursorSpr[i].Hide(true);
			}
		}

		// Plates, text and bars of all slots are hidden first, and each drawn slot shows its own
		// again. Badge sprites are hidden after the loops instead, from the first unused slot on.
		for(int c=0;c<cItemIconListNum;c++) {
			levellist_spr[c].Hide(true);
			expplate_spr[c].Hide(true);
			leveltext[c].Hide(true);
			expbar_spr[c].Hide(true);
		}

		// At the top of the list, or pulled past it. Item 0 goes in display row 1, the same row
		// the first fully scrolled item uses in the other branch.
		if(ofsy <= 0) {
			int px=0, py=0, puo=0;
			// When pulled down by a full row or more, puo cancels ofsy so items still start at
			// index 0 and shifts every row down by puo/4. For example, mItemListTop -130 gives
			// ofsy -4 and puo 4, so item 0 lands in row 2.
			if(-ofsy >= 4) {	// バウンド対策
				puo = -ofsy;
			}
			idx = py * 4 + px;
			while(idx<0) {
				idx+=4;py++;
			}

			if(Mb_Work.mode == 0) {
				// An id of 65535 ends the list. Drawing also stops at FLG_BAR_DRAG2 slots or at
				// the 256-entry limit of stkLst.
				while((Mb_Work.stkLst[idx + ofsy + puo].id!=65535) && ((idx+(puo))<FLG_BAR_DRAG2) && (((idx+ofsy+puo)<256))) {
					badgelist_spr[idx].PlayAnim((int)Mb_Work.stkLst[idx + ofsy + puo].grpID);
					// Every element of a slot shares the same x, which includes the slide offset
					// mItemScrollPos*mItemScrollDir. That offset is zero when no slide is running.
					badgelist_spr[idx].transform.position = calcoffset(
						new Vector3(
							itemxpos[px] + mItemScrollPos*mItemScrollDir + 12, 
							itemypos[py + 1 + (puo/4)] - ofy + 12,
							item_distance+ofs
						)
					);        
					badgelist_spr[idx].Hide(false);

					levellist_spr[idx].transform.position = calcoffset(
						new Vector3(
							itemxpos[px] + mItemScrollPos*mItemScrollDir + 32 + 12, 
							itemypos[py + 1 + (puo/4)] - ofy + lpofsy,
							(item_distance + ofs) - 0.0001f // そのまま配置すると、競合が起きてしまうので - 0.0001fとした
						)
					);
					levellist_spr[idx].Hide(false);
		
					expplate_spr[idx].transform.position = calcoffset(
						new Vector3(
							itemxpos[px] + mItemScrollPos*mItemScrollDir + 6, 
							itemypos[py + 1 + (puo/4)] - ofy + lbofsy,
							(item_distance + ofs) - 0.0001f // そのまま配置すると、競合が起きてしまうので - 0.0001fとした
						)
					);
					expplate_spr[idx].PlayAnim(9);
					expplate_spr[idx].Hide(false);

					expbar_spr[idx].transform.position = calcoffset(
						new Vector3(
							itemxpos[px] + mItemScrollPos*mItemScrollDir + 8, 
							itemypos[py + 1 + (puo/4)] - ofy + lbofsy + 2,
							item_distance + ofs - 0.001f
						)
					);
					
					// A badge at max level or with bpNow at or above bpMax gets a full orange bar.
					// Otherwise the x scale is the progress between bpMin and bpMax. For example,
					// min 100, max 300 and now 150 give 0.25.
					if(Mb_Work.stkLst[idx + ofsy + puo].nowLv == Mb_Work.stkLst[idx + ofsy + puo].maxLV 
					|| Mb_Work.stkLst[idx + ofsy + puo].bpNow >= Mb_Work.stkLst[idx + ofsy + puo].bpMax) {
						expbar_spr[idx].transform.localScale = new Vector3(1.0f, 1.0f, 1.0f); // とりあえずバーを調整
						expbar_spr[idx].SetColor(Col_Orange);
					} else {
						var _index = idx + ofsy + puo;
                        expbar_spr[idx].transform.localScale = new Vector3(((float)Mb_Work.stkLst[_index].bpNow - (float)Mb_Work.stkLst[_index].bpMin) / ((float)Mb_Work.stkLst[_index].bpMax - (float)Mb_Work.stkLst[_index].bpMin), 1.0f, 1.0f); // とりあえずバーを調整
						expbar_spr[idx].SetColor(Col_White);
					}
					expbar_spr[idx].Hide(false);
					
					var _nowLv = Mb_Work.stkLst[idx + ofsy + puo].nowLv;

					// mItemIconID keeps the last number written to each slot, so the text string
					// is rebuilt only when the value changes.
					if (mItemIconID[idx] != _nowLv)
					{
						leveltext[idx].Text = "[#FFFFFF]" + _nowLv.ToString();
						mItemIconID[idx] = (ushort)_nowLv;
					}
					leveltext[idx].transform.position = calcoffset(
						new Vector3(
							itemxpos[px]+ mItemScrollPos*mItemScrollDir+44+64-16+4,
							(float)(itemypos[py+1+(puo/4)]-ofy+ lpofsy + 2 - 8 + mTextYoffset),
							(item_distance + ofs) - 0.001f
						)
					);
	
					leveltext[idx].Hide(false);

					if(!isSetUseCursor) {
						// The cursor follows the selected list index, but only when the list it
						// was set for (SetCursorMode) is the one shown.
						if((mItemSelNo == ofsy+idx+puo) && SetCursorMode == Mb_Work.mode) {
							setcursorpos(new Vector3(
								itemxpos[px] + mItemScrollPos * mItemScrollDir,
								itemypos[py + 1 + (puo / 4)] - ofy,
								item_distance + ofs - RepeatCount
							));
						}
					}
					// Slots fill left to right, and after four the next row starts. idx is both
					// the slot number and the offset from the first drawn item.
					px++;
					if(px == 4) {
						px = 0;
						py++;
					}
					idx = py * 4 + px;
				}
			}
			else {
				// The same walk over mstLst, capped by MSTBDG_MAX. There is no level plate or bar,
				// only a count plate.
				while((Mb_Work.mstLst[idx + ofsy + puo].id!=65535) && ((idx+(puo))<FLG_BAR_DRAG2) && (((idx+ofsy+puo)<MSTBDG_MAX))) {

					badgelist_spr[idx].PlayAnim((int)Mb_Work.mstLst[idx + ofsy + puo].grpID);
					badgelist_spr[idx].transform.position = calcoffset(
						new Vector3(
							itemxpos[px] + mItemScrollPos*mItemScrollDir + 12, 
							itemypos[py + 1 + (puo/4)] - ofy + 12,
							item_distance+ofs
						)
					);        
					badgelist_spr[idx].Hide(false);

					expplate_spr[idx].transform.position = calcoffset(
						new Vector3(
							itemxpos[px] + mItemScrollPos*mItemScrollDir + 26 , 
							itemypos[py + 1 + (puo/4)] - ofy + lnofsy,
							(item_distance + ofs) - 0.0001f // そのまま配置すると、競合が起きてしまうので - 0.0001fとした
						)
					);
					// The count plate uses one of two animation frames, picked by isJP.
					expplate_spr[idx].PlayAnim(isJP ? 28 : 29);
					expplate_spr[idx].Hide(false);

					// Counts are drawn in yellow, while stkLst levels above are drawn in white.
					var _num = Mb_Work.mstLst[idx + ofsy + puo].num;
					if (mItemIconID[idx] != _num)
					{
						leveltext[idx].Text = "[#FFFF00]" + _num.ToString();
						mItemIconID[idx] = (ushort)_num;
					}
					leveltext[idx].transform.position = calcoffset(
						new Vector3(
							itemxpos[px]+ mItemScrollPos*mItemScrollDir+44+56+8-28-4,
							(float)(itemypos[py+1+(puo/4)]-ofy+ lnofsy + 4 - 8 -2  + mTextYoffset),
							(item_distance + ofs) - 0.001f
						)
					);
					leveltext[idx].Hide(false);

					if(!isSetUseCursor) {
						if((mItemSelNo == ofsy+idx+puo) && SetCursorMode == Mb_Work.mode) {
							setcursorpos(new Vector3(
								itemxpos[px] + mItemScrollPos * mItemScrollDir,
								itemypos[py + 1 + (puo / 4)] - ofy,
								item_distance + ofs - RepeatCount
							));
						}
					}
					px++;
					if(px == 4) {
						px = 0;
						py++;
					}
					idx = py * 4 + px;
				}
			}
		}
		else {		// ofsy != 0
			// Scrolled down by at least one row. Display row 0 holds the partly visible row above,
			// item ofsy-4. For example, ofsy 8 starts the grid at item 4.
			int px=0, py=0;
			idx = py * 4 + px;
					
			if(Mb_Work.mode == 0) {

				// At most 20 slots, five rows of four, are drawn. Drawing stops early at the 65535
				// terminator or at the 256-entry limit.
				while (idx < 20 && idx + ofsy - 4 < 256) {
					if (Mb_Work.stkLst[idx + ofsy - 4].id == 65535) {
						break;
					}

					badgelist_spr[idx].PlayAnim((int)Mb_Work.stkLst[idx + ofsy - 4].grpID);
					badgelist_spr[idx].transform.position = calcoffset(
						new Vector3(
							itemxpos[px] + mItemScrollPos*mItemScrollDir + 12, 
							itemypos[py] - ofy + 12,
							item_distance+ofs
						)
					);        
					badgelist_spr[idx].Hide(false);

					levellist_spr[idx].transform.position = calcoffset(
						new Vector3(
							itemxpos[px] + mItemScrollPos*mItemScrollDir + 32 + 12, 
							itemypos[py] - ofy + lpofsy,
							(item_distance + ofs) - 0.0001f // そのまま配置すると、競合が起きてしまうので - 0.0001fとした
						)
					);
					levellist_spr[idx].Hide(false);

					expplate_spr[idx].transform.position = calcoffset(
						new Vector3(
							itemxpos[px] + mItemScrollPos*mItemScrollDir + 6, 
							itemypos[py] - ofy + lbofsy,
							(item_distance + ofs) - 0.0001f // そのまま配置すると、競合が起きてしまうので - 0.0001fとした
						)
					);
					expplate_spr[idx].PlayAnim(9);
					expplate_spr[idx].Hide(false);

					expbar_spr[idx].transform.position = calcoffset(
						new Vector3(
							itemxpos[px] + mItemScrollPos*mItemScrollDir + 8, 
							itemypos[py] - ofy + lbofsy + 2,
							item_distance + ofs - 0.001f
						)
					);

					if(Mb_Work.stkLst[idx + ofsy - 4].nowLv == Mb_Work.stkLst[idx + ofsy - 4].maxLV 
					|| Mb_Work.stkLst[idx + ofsy - 4].bpNow >= Mb_Work.stkLst[idx + ofsy - 4].bpMax) {
						expbar_spr[idx].transform.localScale = new Vector3(1.0f, 1.0f, 1.0f); // とりあえずバーを調整
						expbar_spr[idx].SetColor(Col_Orange);
					} else {
						var _index = idx + ofsy - 4;
						expbar_spr[idx].transform.localScale = new Vector3(((float)Mb_Work.stkLst[_index].bpNow - (float)Mb_Work.stkLst[_index].bpMin) / ((float)Mb_Work.stkLst[_index].bpMax - (float)Mb_Work.stkLst[_index].bpMin), 1.0f, 1.0f); // とりあえずバーを調整
						expbar_spr[idx].SetColor(Col_White);
					}
					expbar_spr[idx].Hide(false);
		
					var _nowLv = Mb_Work.stkLst[idx + ofsy - 4].nowLv;
					if (mItemIconID[idx] != _nowLv)
					{
						leveltext[idx].Text = "[#FFFFFF]" + _nowLv.ToString();
						mItemIconID[idx] = (ushort)_nowLv;
					}
					leveltext[idx].transform.position = calcoffset(
						new Vector3(
							itemxpos[px]+ mItemScrollPos*mItemScrollDir+44+64-16+4,
							(itemypos[py]-ofy+ lpofsy + 2 - 8 + mTextYoffset),
							(item_distance + ofs) - 0.001f
						)
						);
					leveltext[idx].Hide(false);

					if(!isSetUseCursor) {
						// In this branch the cursor is matched on the list index alone, without
						// the SetCursorMode test.
						if(mItemSelNo == ofsy+idx-4) {
							setcursorpos(new Vector3(
								itemxpos[px] + mItemScrollPos * mItemScrollDir,
								itemypos[py] - ofy,
								item_distance + ofs - RepeatCount
							));
						}
					}
					px++;
					if(px == 4) {
						px = 0;
						py++;
					}
					idx = py * 4 + px;
				}
			}
			else {
				// The mstLst version of the scrolled layout, bounded by MSTBDG_MAX instead of 256.
				while(idx<20 && (idx+ofsy-4)<MSTBDG_MAX) {
					if(Mb_Work.mstLst[idx+ofsy-4].id == 65535) {
						break;
					}

					badgelist_spr[idx].PlayAnim((int)Mb_Work.mstLst[idx+ofsy-4].grpID);
					badgelist_spr[idx].transform.position = calcoffset(
						new Vector3(
							itemxpos[px] + mItemScrollPos*mItemScrollDir + 12, 
							itemypos[py] - ofy + 12,
							item_distance+ofs
						)
					);        
					badgelist_spr[idx].Hide(false);

					expplate_spr[idx].transform.position = calcoffset(
						new Vector3(
							itemxpos[px] + mItemScrollPos*mItemScrollDir + 26 , 
							itemypos[py] - ofy + lnofsy,
							(item_distance + ofs) - 0.0001f // そのまま配置すると、競合が起きてしまうので - 0.0001fとした
						)
					);
					expplate_spr[idx].PlayAnim(isJP ? 28 : 29);
					expplate_spr[idx].Hide(false);

					var _num = Mb_Work.mstLst[idx+ofsy-4].num;
					if (mItemIconID[idx] != _num)
					{
                        leveltext[idx].Text = "[#FFFF00]" + _num.ToString();
                        mItemIconID[idx] = (ushort)_num;
					}
					leveltext[idx].transform.position = calcoffset(
						new Vector3(
							itemxpos[px]+ mItemScrollPos*mItemScrollDir+44+56+8-28-4,
							(itemypos[py]-ofy+ lnofsy + 4 - 8 -2  + mTextYoffset),
							(item_distance + ofs) - 0.001f
						)
					);
					leveltext[idx].Hide(false);

					if(!isSetUseCursor) {
						if(mItemSelNo == idx+ofsy-4) {
							setcursorpos(new Vector3(
								itemxpos[px] + mItemScrollPos * mItemScrollDir,
								itemypos[py] - ofy,
								item_distance + ofs - RepeatCount
							));
						}
					}
					px++;
					if(px == 4) {
						px = 0;
						py++;
					}
					idx = py * 4 + px;
				}
			}
		}
		// While sliding, the first page of the list being switched to is drawn as well. When the
		// current mode is 1 it is stkLst, and otherwise it is mstLst.
		if(mItemScrollDir != 0 && mSortSelReq != -1) {
			int px=0, py=0;
			int sel=0;
			if(Mb_Work.mode == 1) {

				while(Mb_Work.stkLst[0 + sel].id!=65535 && sel<FLG_BAR_DRAG2) {

				// This drawing reuses the slots after those the current page filled, by continuing
				// from idx. The list index is tracked separately in sel.
				badgelist_spr[idx].PlayAnim((int)Mb_Work.stkLst[0 + sel].grpID);
				// The incoming page sits 448 units behind the outgoing one and moves with it. With
				// dir 1, x starts 448 left of its slot and is 16 left when the slide ends at 432.
				badgelist_spr[idx].transform.position = calcoffset(
					new Vector3(
						itemxpos[px] + -448 * mItemScrollDir + mItemScrollPos*mItemScrollDir + 12, 
						(itemypos[py + 1] + 12),
						item_distance+ofs
					)
				);
				badgelist_spr[idx].Hide(false);

				levellist_spr[idx].transform.position = calcoffset(
					new Vector3(
						itemxpos[px] + -448 * mItemScrollDir + mItemScrollPos*mItemScrollDir + 32 + 12, 
						(itemypos[py + 1] + lpofsy),
						(item_distance + ofs) - 0.0001f // そのまま配置すると、競合が起きてしまうので - 0.0001fとした
					)
				);
				levellist_spr[idx].Hide(false);

				expplate_spr[idx].transform.position = calcoffset(
						new Vector3(
						itemxpos[px] + -448 * mItemScrollDir + mItemScrollPos*mItemScrollDir + 6, 
						(itemypos[py + 1] + lbofsy),
						(item_distance + ofs) - 0.0001f // そのまま配置すると、競合が起きてしまうので - 0.0001fとした
					)
				);
				expplate_spr[idx].PlayAnim(9);
				expplate_spr[idx].Hide(false);

				expbar_spr[idx].transform.position = calcoffset(
					new Vector3(
						itemxpos[px] + -448 * mItemScrollDir + mItemScrollPos*mItemScrollDir + 8, 
						itemypos[py + 1] - ofy + lbofsy + 2,
						item_distance + ofs - 0.001f
					)
				);

				if(Mb_Work.stkLst[0 + sel].nowLv == Mb_Work.stkLst[0 + sel].maxLV 
				|| Mb_Work.stkLst[0 + sel].bpNow >= Mb_Work.stkLst[0 + sel].bpMax) {
					expbar_spr[idx].transform.localScale = new Vector3(1.0f, 1.0f, 1.0f); // とりあえずバーを調整
					expbar_spr[idx].SetColor(Col_Orange);
				} else {
					var _index = 0 + sel;
					expbar_spr[idx].transform.localScale = new Vector3(((float)Mb_Work.stkLst[_index].bpNow - (float)Mb_Work.stkLst[_index].bpMin) / ((float)Mb_Work.stkLst[_index].bpMax - (float)Mb_Work.stkLst[_index].bpMin), 1.0f, 1.0f); // とりあえずバーを調整
					expbar_spr[idx].SetColor(Col_White);
				}
				expbar_spr[idx].Hide(false);
				
				var _nowLv = Mb_Work.stkLst[0 + sel].nowLv;
				if (mItemIconID[idx] != _nowLv)
				{
					leveltext[idx].Text = "[#FFFFFF]" + _nowLv.ToString();
					mItemIconID[idx] = (ushort)_nowLv;
				}

				leveltext[idx].transform.position = calcoffset(
					new Vector3(
						itemxpos[px] + -448 * mItemScrollDir + mItemScrollPos * mItemScrollDir + 44 + 64 - 16 + 4,
						(itemypos[py + 1] + lpofsy + 2 - 8 + mTextYoffset),
						(item_distance + ofs) - 0.001f
					)
				);
				leveltext[idx].Hide(false);

					px++;
					if(px == 4) {
						px = 0;
						py++;
					}
					// sel follows the row and column counters, so it equals the number of entries
					// already drawn from the incoming list.
					sel = py * 4 + px;
					idx++;
				}
			}
			else {
				// The mstLst version of the incoming page, shown with count plates.
				while(Mb_Work.mstLst[0 + sel].id!=65535 && sel<FLG_BAR_DRAG2) {
				badgelist_spr[idx].PlayAnim((int)Mb_Work.mstLst[0 + sel].grpID);
				badgelist_spr[idx].transform.position = calcoffset(
					new Vector3(
						itemxpos[px] + -448 * mItemScrollDir + mItemScrollPos*mItemScrollDir + 12,
						(itemypos[py + 1] + 12),
						item_distance+ofs
					)
				);
				badgelist_spr[idx].Hide(false);

				expplate_spr[idx].transform.position = calcoffset(
						new Vector3(
						itemxpos[px] + -448 * mItemScrollDir + mItemScrollPos*mItemScrollDir + 26,
						(itemypos[py + 1] + lnofsy),
						(item_distance + ofs) - 0.0001f // そのまま配置すると、競合が起きてしまうので - 0.0001fとした
					)
				);
				expplate_spr[idx].PlayAnim(isJP ? 28 : 29);
				expplate_spr[idx].Hide(false);

				var _num = Mb_Work.mstLst[0 + sel].num;
				if (mItemIconID[idx] != _num)
				{
					leveltext[idx].Text = "[#FFFF00]" + _num.ToString();
					mItemIconID[idx] = (ushort)_num;
				}
				leveltext[idx].transform.position = calcoffset(
					new Vector3(
						itemxpos[px]+ -448 * mItemScrollDir + mItemScrollPos*mItemScrollDir+44+56+8-28-4,
						(itemypos[py+1] + lnofsy + 4 - 8 - 2  + mTextYoffset), 
						(item_distance + ofs) - 0.001f
					)
				);
				leveltext[idx].Hide(false);

					px++;
					if(px == 4) {
						px = 0;
						py++;
					}
					sel = py * 4 + px;
					idx++;
				}
			}
		}

		// Badge sprites in every slot not used this frame are hidden, including slots left over
		// from a longer list or page.
		while(idx < cItemIconListNum) {
			badgelist_spr[idx++].Hide(true);
		}
		
		// A badge dragged out of the grid is drawn at 2.625 times scale. It is placed at the touch
		// position minus upheight, plus the same 12-unit inset the grid badges use.
		if(mItemOnDrugging) {
			badgefloat_spr.PlayAnim((int)Mb_Work.selBdg.grpID);

			badgefloat_spr.transform.position = calcoffset(
				new Vector3(
					mItemMovingPosition.x - upheight + 12,
					mItemMovingPosition.y - upheight + 12,
					floating_distance
				)
			);

			badgefloat_spr.transform.localScale = new Vector3(2.625f, 2.625f, 1.0f);
			
			badgefloat_spr.Hide(false);
		} else if(mSetBoxOnDrugging) {
			// A badge dragged from the set box uses the same sprite and scale, but without the
			// 12-unit inset.
			badgefloat_spr.PlayAnim((int)Mb_Work.selBdg.grpID);
			badgefloat_spr.transform.position = calcoffset(new Vector3(mSetBoxMovingPosition.x - upheight, mSetBoxMovingPosition.y - upheight, floating_distance));
			badgefloat_spr.transform.localScale = new Vector3(2.625f, 2.625f, 1.0f);
			badgefloat_spr.Hide(false);
		} else if (!mIsSelWinOpen) {		// 装着バッジを持ち上げたときにも　表示して　いるのでこの条件並びがだめだった
		      // When the selection window is open, the floating sprite is neither shown nor hidden
		      // here and keeps its previous state.
		      badgefloat_spr.Hide(true);
		}

		// ysize is the scrollable height, which is the number of rows, MB_GetLstMax()/4, minus
		// two, times ybaundary. ytop is the current scroll clamped to the range 0 to ysize -
		// ybaundary.
		float ysize = ((Mb_Work.MB_GetLstMax()/4)-2)*ybaundary;
		float ytop = mItemListTop;
		if(ytop < 0) ytop = 0;
		else if(ytop > ysize - ybaundary) ytop = ysize - ybaundary;
		
		// Lists of four rows or fewer fill the whole track. The bar starts at 250 with scale 32.4,
		// which covers about 324 units down to the bottom cap at 573.
		if(ysize <= ybaundary*2) {
			scrtop_spr.transform.position = calcoffset(
				new Vector3(
					942,
					240+1,
					item_distance + ofs
				)
			);
			scrbar_spr.transform.position = calcoffset(
				new Vector3(
					942,
					250,
					item_distance+ofs
				)
			);
			scrbtm_spr.transform.position = calcoffset(
				new Vector3(
					942,
					573,
					item_distance + ofs
				)
			);
			scrbar_spr.transform.localScale = new Vector3(
				1.0f,
				32.4f,	// スクロール量が表示量と同じなので、
				1.0f
			);
		} else {
			// Otherwise the thumb top vy maps ytop onto a 324-unit track starting at 240. nn is
			// the thumb length in tenths, ybaundary/ysize*314/10, and nj places the bottom cap at
			// vy + nn*10 + 10. For example, 16 rows give ysize = 14 rows, so nn is about 2.24.
			float vy = (int)(((ytop) / ysize) * 324) + 240;
			float nn = ((float)ybaundary / ysize) * 314 / 10;
			float nj = vy + (((float)ybaundary / ysize) * 314) + 10;
			// A thumb shorter than 16 units is held at 16, and vy is remapped over 308 using ysize
			// reduced by one row. For example, 32 rows with ytop at its clamp of 29 rows give vy
			// 548 and nj 574.
			if(nn < (16.0f / 10.0f)) {
				// 最小の高さ自身より、スクロール量が多いバッジの場合
				// 最小の高さ16
				// 最大の高さ308

				ysize = (((Mb_Work.MB_GetLstMax()/4)-2)*ybaundary) - ybaundary;
				vy = (int)(((ytop) / ysize) * 308) + 240;
				nn = 16.0f / 10.0f;
				nj = vy + (nn * 10) + 10;
			}
			scrtop_spr.transform.position = calcoffset(
				new Vector3(
					942,
					vy+1,
					item_distance + ofs
				)
			);
			scrbar_spr.transform.position = calcoffset(
				new Vector3(
					942,
					vy+10,
					item_distance+ofs
				)
			);
			scrbtm_spr.transform.position = calcoffset(
				new Vector3(
					942,
					nj-1,
					item_distance + ofs
				)
			);
			scrbar_spr.transform.localScale = new Vector3(
				1.0f,
				nn,
				1.0f
			);
		}
		
		// スクロールバーが非表示中
		if(scrollbar_alpha == 0) {
			// The hide test uses the alpha from before this frame's fade step, so reaching zero
			// hides the pieces on the next frame.
			scrtop_spr.Hide(true);
			scrbar_spr.Hide(true);
			scrbtm_spr.Hide(true);
		} else {
			scrtop_spr.Hide(false);
			scrbar_spr.Hide(false);
			scrbtm_spr.Hide(false);
		}
		
		// スクロールバーのアルファ値を補正
		if(scrollbar_alpha != scrollbar_dest) {
			// Alpha moves toward scrollbar_dest at 1/scrollbar_time per second and is clamped so
			// it lands exactly on the target. For example, a scrollbar_time of 0.5 completes a
			// full fade in half a second.
			if(scrollbar_alpha > scrollbar_dest) {
				scrollbar_alpha -= Time.deltaTime / scrollbar_time;
				if(scrollbar_alpha <= scrollbar_dest) scrollbar_alpha = scrollbar_dest;
			} else {
				scrollbar_alpha += Time.deltaTime / scrollbar_time;
				if(scrollbar_alpha >= scrollbar_dest) scrollbar_alpha = scrollbar_dest;
			}
		}
		
		// All three pieces share one white tint, so the fade changes only their transparency.
		scrtop_spr.SetColor(new Color(1f, 1f, 1f, scrollbar_alpha));
		scrbar_spr.SetColor(new Color(1f, 1f, 1f, scrollbar_alpha));
		scrbtm_spr.SetColor(new Color(1f, 1f, 1f, scrollbar_alpha));
	}
}
