/*
 * Handles the badge-list screen: scrolling and snapping the four-column badge list, dragging a
 * badge onto a deck slot or the sell area, switching decks, and filling the sell window.
 * itemlistfunc advances movement by Time.deltaTime and keeps its scroll and drag state in fields
 * (mItemListTop, mScrollDir, mItemListDrugf, mItemOnDrugging, mItemslideover) that carry over
 * between calls. A badge picked from the list is copied into Mb_Work.selBdg; dropping it moves it
 * into Mb_Work.setLst or sells it, calling sellwinitemset to fill the window. deckselfunc changes
 * Mb_Work.deck and uses the cursor slot that itemlistfunc saved to restore selBdg.
 */
using UnityEngine;

public partial class UIBadgeLayout : MonoBehaviour
{
	/**
	 *	バッジリスト描画および操作
	 *	@param		なし
	 *	@return		なし
	 *	@since		2007-03-15
	 *	@version	1.0
	 */
	void itemlistfunc()
	{
		// Fixed list-window rectangle in screen units. Most touch rects below add a few units of
		// padding around it so that touches near its edge still count as list touches.
		float listwindowtop				= 218f;
		float listwindowleft			= 520f;
		float listwindowwidth			= 416f;
		float listwindowheight			= 360f;
		// Row pitch (ybaundary) and column pitch (xbaundary) get local names; itembuttond is the
		// same value as ybaundary, so snapping by either lands on the same row boundaries.
		float itembuttontop				= yitemtop;
		int   itembuttond				= ybaundary;
		float itembadgewidth			= 96f;
		float itembadgeheight			= 118f;
		int   itembadged				= xbaundary;

		// Total scrollable height: the list shows four badges per row, so row count times row
		// pitch. mItemListTop is kept in [0, MenuListHeight - listwindowheight] at rest; values
		// outside it are overscroll that the bounce code below pulls back.
		float MenuListHeight = Mb_Work.MB_GetLstMax() / 4 * ybaundary;

		// While no badge is being dragged, one of four branches runs: flick up, flick down,
		// mid-row snapping, or the at-rest/bounce-back case.
		if( !mItemOnDrugging )											//通常状態
		{
			// Flicks are ignored while mItemslideover is set, so an overscroll must bounce back
			// before a new flick can move the list.
			if( mUITouch.isFlickUp() && !mItemslideover )			//フリックでリスト操作
			{
				// Both the touch start and the current point must be in the right part of the
				// screen, where the list window sits, for the flick to scroll.
				if( mUITouch.StartPosition.x >= 480f )
				{
					if( mUITouch.OPosition.x >= 480f )
					{
						//	テキスト/エンエルに当たった状態でのドラッグ
						if( mItemListDrugf )
						{
							mItemListYofs = mUITouch.OPosition.y - mItemListDrugOfs;
							mItemListTop = mItemListTopBack - mItemListYofs;
							if( mItemListTop < -240f ) mItemListTop = -240f;
							if( mItemListTop < 0f || mItemListTop > MenuListHeight - listwindowheight )
									mItemslideover = true;
							mItemListDrugf = false;
							mItemListTopBack = 0f;
						}
		
						mItemListYofs = 0f;
						mItemListDrugOfs = 0f;

						// Flick speed is scaled by 60 * deltaTime, so the scroll distance per
						// second does not depend on frame rate. A flick up increases mItemListTop.
						mItemListTop += mUITouch.GetFlickMagY() * 60.0f * Time.deltaTime;
						// Past half a window beyond the end, the list is pinned there and reversed
						// (mScrollDir -1). For example, with MenuListHeight 1200 and window 360,
						// the pin point is 1020 and the normal maximum is 840.
						if( mItemListTop > MenuListHeight - listwindowheight / 2f )
						{
							mItemListTop = MenuListHeight - listwindowheight / 2f;
							mItemslideover = true;		//リストスクロール位置がリストウィンドウの丁度中程に到着したら。
							mScrollDir = -1;
							mUITouch.ResetFlick();
						}
						else if( mItemListTop > MenuListHeight - listwindowheight - 120f )
						{
							// Moves the top halfway toward the normal maximum: with a maximum of
							// 840, a top of 900 becomes 870 and a top of 800 becomes 820. The
							// flick is then stopped.
							mItemListTop = MenuListHeight - listwindowheight + ( ( mItemListTop - ( MenuListHeight - listwindowheight ) ) / 2f );
							mUITouch.ResetFlick();
							mScrollDir = 1;
						}
						else
							mScrollDir = 1;
						
						// Cleared while a flick scrolls; the non-flick branches set it again.
						if( flicksoundenable )		flicksoundenable = false;
					}
				}
				
				// A flick inside the padded window is cancelled, and the current finger y and list
				// top are recorded as the anchor for a possible drag.
				if( mUITouch.isActiveRect( calctouchoffset( new Rect( listwindowleft - 8f , listwindowtop + 6f , listwindowwidth + 32f , listwindowheight + 24f ) ) ) )
				{
					mUITouch.ResetFlick();
					mItemListDrugOfs = mUITouch.OPosition.y;
					mItemListTopBack = mItemListTop;
					mItemListYofs = 0f;
				}
			}
			else if( mUITouch.isFlickDown() && !mItemslideover )
			{
				if( mUITouch.StartPosition.x >= 480f )
				{
					if( mUITouch.OPosition.x >= 480f )
					{
						//	テキスト/エンエルに当たった状態でのドラッグ
						if( mItemListDrugf )
						{
							mItemListYofs = mUITouch.OPosition.y - mItemListDrugOfs;
							mItemListTop = mItemListTopBack - mItemListYofs;
							if( mItemListTop < -240f) mItemListTop = -240f;
							if( mItemListTop < 0f || mItemListTop > MenuListHeight - listwindowheight )
									mItemslideover = true;
							mItemListDrugf = false;
							mItemListTopBack = 0f;
						}
		
						mItemListYofs = 0f;
						mItemListDrugOfs = 0f;

						// Mirror of the flick-up case: a flick down decreases mItemListTop, with
						// the pin point half a window before the start (-180 for a 360 window).
						mItemListTop -= mUITouch.GetFlickMagY() * 60.0f * Time.deltaTime;
						if( mItemListTop < -listwindowheight / 2f )
						{
							mItemListTop = -listwindowheight / 2f;
							mScrollDir = 1;
							mItemslideover = true;
							mUITouch.ResetFlick();	
						}
						else if( mItemListTop < 60f )
						{
							if( mItemListTop < 0f )
							{
								mItemListTop /= 2f;
							}
							mUITouch.ResetFlick();
							mScrollDir = -1;
						}
						else
							mScrollDir = -1;
						
						if( flicksoundenable )		flicksoundenable = false;
					}
				}
				
				if( mUITouch.isActiveRect( calctouchoffset( new Rect( listwindowleft - 8f , listwindowtop + 6f , listwindowwidth + 32f , listwindowheight + 24f ) ) ) )
				{
					mUITouch.ResetFlick();
					mItemListDrugOfs = mUITouch.OPosition.y;
					mItemListTopBack = mItemListTop;
					mItemListYofs = 0f;
				}
			}
			else if( ( mItemListTop % itembuttond ) >= 1 && !mItemslideover )		//バッジ行間調整
			{
				flicksoundenable = true;
				// During snapping, a touch on the window records the anchor on its first frame (a
				// zero anchor means none is set). Once the finger has moved more than
				// mainframe_distance from the anchor, a list drag begins.
				if( !mItemOnDrugging && !mItemListDrugf && mUITouch.isActiveRect( calctouchoffset( new Rect( listwindowleft - 8f , listwindowtop + 6f , listwindowwidth + 32f , listwindowheight + 24f ) ) ) )
				{
					if( mItemListDrugOfs == 0f )
					{
						mScrollDir = 0;
						mItemListDrugOfs 	= mUITouch.OPosition.y;
						mItemListTopBack 	= mItemListTop;
						// Clamps the saved start top to [-window height, MenuListHeight] so a
						// later drag cannot start from an extreme overscroll.
						if( mItemListTopBack < - listwindowheight )		mItemListTopBack = -listwindowheight;
						if( mItemListTopBack > MenuListHeight )			mItemListTopBack = MenuListHeight;
						mItemListYofs 		= 0f;
					
						scrollbar_dest 	 	= 1f;												//スクロールバー描画
					}
					else if( Mathf.Abs( mItemListDrugOfs-mUITouch.OPosition.y ) > mainframe_distance )
					{
						mItemListDrugf = true;
						mItemListYofs = mUITouch.OPosition.y - mItemListDrugOfs;
					}
				}
				// Offset within the row before this frame's step. Comparing it with the offset
				// after the step shows whether the list crossed a row boundary this frame.
				float tmppos = ( mItemListTop % itembuttond );

				switch( mScrollDir )
				{
				case 1:
					// Moves forward at 240 units per second. An offset that was above 60 and is
					// now below 60 has wrapped into the next row, so the top is snapped to that
					// boundary. With a pitch of 120: 598 + 4 = 602, and 602 % 120 = 2, so the top
					// snaps to 600.
					mItemListTop += 240f * Time.deltaTime;
					if( tmppos > 60f && (  mItemListTop % itembuttond ) < 60f )
					{
						mItemListTop = (int)( mItemListTop / itembuttond ) * ybaundary;
						mScrollDir = 0;
					}
					break;
				case -1:
					// Moves backward. When the offset wraps from below 60 to above 60, this
					// frame's step is added back before truncating, so the top lands on the
					// boundary just crossed. With a pitch of 120: 602 - 4 = 598, then (598 + 4) /
					// 120 gives row 5, which is 600.
					mItemListTop -= 240f * Time.deltaTime;
					if( tmppos < 60f && ( mItemListTop % itembuttond ) > 60f )
					{
						mItemListTop = (int)( ( mItemListTop + 240f * Time.deltaTime ) / itembuttond ) * ybaundary;
						mScrollDir = 0;
					}
					break;
				default:
					// With no set direction, the half of the row the offset is in decides the
					// direction: above 60 snaps forward, otherwise backward.
					if( tmppos > 60f )
					{
						mItemListTop += 240f * Time.deltaTime;
						if( ( mItemListTop % itembuttond ) < 60f )
						{
							mItemListTop = (int)( mItemListTop / itembuttond ) * ybaundary;
						}
					}
					else 
					{
						mItemListTop -= 240f * Time.deltaTime;
						if( ( mItemListTop % itembuttond ) > 60f )
						{
							mItemListTop = (int)((mItemListTop+240f * Time.deltaTime) / itembuttond) * ybaundary;
						}
					}
					break;
				}
			}
			else	
			{
				flicksoundenable = true;
				// This touch rect is shorter at the bottom than in the snapping branch (-16
				// instead of +24).
				if( !mItemOnDrugging && !mItemListDrugf && mUITouch.isActiveRect( calctouchoffset( new Rect( listwindowleft - 8f , listwindowtop + 6f , listwindowwidth + 32f , listwindowheight - 16f ) ) ) )
				{
					if( mItemListDrugOfs == 0f )
					{
						mScrollDir = 0;
						mItemListDrugOfs 	= mUITouch.OPosition.y;
						mItemListTopBack 	= mItemListTop;
						if( mItemListTopBack < - listwindowheight )		mItemListTopBack = -listwindowheight;
						if( mItemListTopBack > MenuListHeight )			mItemListTopBack = MenuListHeight;
						mItemListYofs 		= 0f;
					
						scrollbar_dest 	 	= 1f;												//スクロールバー描画
					}
					else if( Mathf.Abs( mItemListDrugOfs-mUITouch.OPosition.y )>mainframe_distance )
					{
						mItemListDrugf = true;
						mItemListYofs = mUITouch.OPosition.y - mItemListDrugOfs;
					}
				}

				// Unless a drag is active, overscroll returns at 900 units per second.
				// mItemslideover stays set until the edge is reached, and then the touch state is
				// reset.
				if( !mItemListDrugf )												//不足行
				{
					if( mItemListTop < 0f )											//下部
					{
						mItemListTop += 900f * Time.deltaTime;
						mItemslideover = true;
						if( mItemListTop >= 0f )
						{
							mItemListTop = 0f;
							mItemslideover = false;
							mUITouch.ResetState();
						}
						mScrollDir = 0;
					}
					else if ( mItemListTop > MenuListHeight - listwindowheight )		//上部
					{
						mItemListTop -= 900f * Time.deltaTime;
						mItemslideover = true;
						if( mItemListTop <= MenuListHeight - listwindowheight )
						{
							mItemListTop = MenuListHeight - listwindowheight;
							mItemslideover = false;
							mUITouch.ResetState();
						}
						mScrollDir = 0;
					}
					else
					{
						mScrollDir = 0;
						// Within range, any remainder smaller than a row is dropped.
						// mItemslideover is cleared only once no touch or flick is active, so a
						// flick still being registered cannot start right after a bounce.
						mItemListTop = (int)(mItemListTop/itembuttond) * ybaundary;
						if( mItemslideover && mUITouch.State == UITouchControl.eTouchState.NONE && !mUITouch.isFlickDown() && !mUITouch.isFlickUp() )
						{
							mItemslideover = false;
						}
					}
				}
			}
		}
		
		if( mItemOnDrugging )												//バッジドラッグ中
		{
			// A touch state of NONE means the dragged badge was released, so the drop is resolved
			// here.
			if( mUITouch.State == UITouchControl.eTouchState.NONE )
			{
				bool touched = false;
				// A drop counts for the deck row only if the finger is at y >= 70 and the dragged
				// badge's top is above y 174. The slots are 96-unit-wide columns at setboxofsx[i]
				// for the first expMax slots.
				if((mUITouch.OPosition.y ) >= 70f && mItemMovingPosition.y < 174f)		//ベルトコンベア、売却ウィンドウ登録へ。
				{
					for( int i=0; i<Mb_Work.expMax; i++ )
					{
						if( mUITouch.OPosition.x >= setboxofsx[i])
							if( mUITouch.OPosition.x < setboxofsx[i]+96 )		//Badge Drag to deck
							{
								// If the class limit check fails, the error text is chosen by
								// adding the badge class to ERROR_CLASSLIMIT_MEN.
								if( Mb_Work.MB_BadgeClassLimitCheck( (ushort)i ) )
								{
								SoundManager.PlaySE( SoundManager.eSELabel.SE_UI_iconset );
								touched = true;
									// An id of 65535 marks an empty slot. A badge already in the
									// slot is returned to the master or stock list, as
									// MB_ChkMstBdg decides, before being overwritten.
									if( Mb_Work.setLst[Mb_Work.deck,i].id != 65535 )
									{
										//元のデッキ内バッジ情報をバッジリストに戻す
										if( Mb_Work.MB_ChkMstBdg( (ushort)i ) )
										{
											Mb_Work.S_MstLst_Set( Mb_Work.setLst[Mb_Work.deck,i] );
										}
										else
										{
											Mb_Work.S_StkLst_SchBdgSet( Mb_Work.setLst[Mb_Work.deck,i] );
										}
									}
								//デッキにバッジをセットする
								Mb_Work.setLst[Mb_Work.deck,i].Copy( Mb_Work.selBdg );
								// A deck slot always holds a single badge.
								Mb_Work.setLst[Mb_Work.deck,i].num = 1;

								//バッジリストからデッキにセットしたぶんを削除
								//バッジ情報側用
								levelseltext[i].Text = "[#FFFFFF]" + Mb_Work.selBdg.nowLv.ToString();
								levelseltext[i].transform.position = calcoffset( new Vector3( 152f + 116*i + FLG_UPTAB_CHANGE ,  (156+mTextYoffset) , 14.9898f ) );
									//EXPバー
									if( Mb_Work.selBdg.nowLv == Mb_Work.selBdg.maxLV || Mb_Work.selBdg.bpNow >= Mb_Work.selBdg.bpMax )
									{
										expbarsel_spr[i].transform.localScale = new Vector3( 1f , 1f , 1f );
										expbarsel_spr[i].SetColor( Col_Orange );
									}
									else
									{
										expbarsel_spr[i].transform.localScale = new Vector3( ( (float)Mb_Work.selBdg.bpNow - (float)Mb_Work.selBdg.bpMin ) / ((float)Mb_Work.selBdg.bpMax - (float)Mb_Work.selBdg.bpMin) , 1f , 1f );
										expbarsel_spr[i].SetColor( Col_White );
									}
								// In stock mode, the first matching entry is removed from both the
								// working list (stkLst) and the original list (orgStkLst). Setting
								// cnt to 256 ends each search after one match.
								if( Mb_Work.mode == 0 )
								{
										for( int cnt=0;cnt<256;cnt++ )
										{
											if( Mb_Work.stkLst[cnt].isSame(Mb_Work.selBdg) )
											{
												Mb_Work.stkLst[cnt].SetNullData();
												cnt=256;
											}
										}
										for( int cnt=0;cnt<256;cnt++ )
										{
											if( Mb_Work.orgStkLst[cnt].isSame(Mb_Work.selBdg) )
											{
												Mb_Work.orgStkLst[cnt].SetNullData();
												cnt=256;
											}
										}
								}
								else
								{
									// In master mode, one badge is subtracted from the matching
									// id, both through MB_Dec_MstBdgNum and in mstLst. The master
									// entry's btlNum is carried onto the deck slot only when its
									// last badge is moved; selBdg.btlNum was zeroed when the badge
									// was picked.
									for( int cnt=0 ; cnt<MSTBDG_MAX; cnt++ )
									{
										if( Mb_Work.mstLst[cnt].id == Mb_Work.selBdg.id )
										{
												Mb_Work.MB_Dec_MstBdgNum((ushort)cnt,1);
												Mb_Work.mstLst[cnt].num--;
												if( Mb_Work.mstLst[cnt].num == 0 )
												{
													Mb_Work.setLst[Mb_Work.deck,i].btlNum = Mb_Work.mstLst[cnt].btlNum;
													Mb_Work.mstLst[cnt].SetNullData();
												}
																		
											cnt = MSTBDG_MAX;
										}
									}
									for( int cnt=0 ; cnt<MSTBDG_MAX; cnt++ )
									{
										if( Mb_Work.orgMstLst[cnt].id == Mb_Work.selBdg.id )
										{
											Mb_Work.orgMstLst[cnt].num--;
											if( Mb_Work.orgMstLst[cnt].num == 0 )
											{
												Mb_Work.orgMstLst[cnt].SetNullData();
											}
											cnt = MSTBDG_MAX;
										}
									}
								}
								Mb_Work.MB_BadgeDataSort(0, param.Neku.BadgeSortMode);	//Need call after moving badge each modes
								Mb_Work.MB_BadgeDataSort(1, param.Neku.BadgeSortMode);	//Need call after moving badge each modes
								// Records the deck and slot under the cursor. deckselfunc uses
								// SetCursorBank and SetCursorPos to restore selBdg when this deck
								// is chosen again.
								isSetUseCursor = true;
								SetCursorPos = i;
								SetCursorBank = Mb_Work.deck;
								setcursorpos( new Vector3( setbadgeposx[i]-12 , setbadgeposy-12 , 14.05f ) );
								}
								else
								{
									Mb_Work.textMode	= (TEXT_)( (int)TEXT_.ERROR_CLASSLIMIT_MEN + Mb_Work.selBdg.bdgclass);
									errwintextset();
								}
						}
					}
				}
				// The sell area is x 824 to 960 and y 72 to 208. It is checked separately from the
				// deck slots.
				if(mUITouch.OPosition.x >= 824f)
				{
					if(mUITouch.OPosition.x < 960)		//ネクス交換機に入った。
					{
						if(mUITouch.OPosition.y >= 72f)
						{
							if(mUITouch.OPosition.y < 208f)
							{
								//売却ウィンドウ発動
								if( Mb_Work.MB_GetBadgePrice( Mb_Work.selBdg.yenBase, Mb_Work.selBdg.yenAdd, Mb_Work.selBdg.nowLv ) > 0 )
								{
									// The money-max error is shown only while
									// FLG_MAXMONEY_ERRORDRAW is clear; it then sets the flag, so
									// the next drop goes on to the sell path.
									if( Mb_Work.MB_NekuMoneyMaxCheck( Mb_Work.wallet ) && ( Mb_Work.flg & FLG_MAXMONEY_ERRORDRAW ) == 0 )
									{
										Mb_Work.textMode	= TEXT_.ERROR_MONEY_MAX;
										Mb_Work.flg |= FLG_MAXMONEY_ERRORDRAW;
										errwintextset();
									}
									else
									{
										//売却窓を呼び出す
										if( ( Mb_Work.flg & 32 ) == 0 )
										{
										mIsSelWinOpen = true;
										selwindowanimcount = 1f;	//ウィンドウスライドアニメーション開始命令
										mOnAnimation = true;
												if( Mb_Work.mode == 0 )
												{
													sellFrom = SELLFROM.STOCK;
													sellfromnum = 256;
													// Counts identical stock entries into stkBdgAve, up
													// to BADGE_NUM_MAX, and sets sellfromnum to the
													// first one's index; 256 means not found. A badge
													// with any bp, a level above 1 or battles recorded
													// is counted as 1.
													Mb_Work.stkBdgAve = 0;
													for( int cnt=0; cnt<256 && Mb_Work.stkBdgAve < BADGE_NUM_MAX; cnt++ )
													{
														if( Mb_Work.selBdg.isSame(Mb_Work.stkLst[cnt]) )
														{
															 if( sellfromnum == 256 )		sellfromnum = cnt;
															Mb_Work.stkBdgAve = (ushort)(Mb_Work.stkBdgAve+1);
														}
													}
													if( Mb_Work.selBdg.bpBtl > 0  || Mb_Work.selBdg.bpAcc > 0  || Mb_Work.selBdg.bpSlp > 0 || Mb_Work.selBdg.nowLv > 1 || Mb_Work.selBdg.btlNum > 0  )		Mb_Work.stkBdgAve = (ushort)1;


													sellfromorgnum = 256;
													for( int cnt=0; cnt<256; cnt++ )
													{
														if( Mb_Work.selBdg.isSame(Mb_Work.orgStkLst[cnt]) ) {	sellfromorgnum = (ushort)cnt;	cnt = 256;	}
													}

									// The window texts and opening sound are applied before the
									// not-found check. If no source entry was found, the window
									// flags are then cleared so it does not open.
									sellwinitemset();
												
													if(sellfromnum == 256)
													{
														mIsSelWinOpen = false;
														selwindowanimcount = 0f;
														mOnAnimation = false;
													}
												}
												else
												{
													// In master mode, entries are matched by id only,
													// and MSTBDG_MAX is the not-found value.
													sellFrom = SELLFROM.MASTER;
													sellfromnum = MSTBDG_MAX;
													for( int cnt=0; cnt<MSTBDG_MAX; cnt++ )
													{
														if( Mb_Work.selBdg.id == Mb_Work.mstLst[cnt].id )
														{
															 sellfromnum = cnt;
															cnt = MSTBDG_MAX;
														}
													}
													sellfromorgnum = MSTBDG_MAX;
													for( int cnt=0; cnt<MSTBDG_MAX; cnt++ )
													{
														if( Mb_Work.selBdg.id == Mb_Work.orgMstLst[cnt].id ) { sellfromorgnum = cnt;	cnt = MSTBDG_MAX;}
													}

													sellwinitemset();

													if(sellfromnum == MSTBDG_MAX)
													{
														mIsSelWinOpen = false;
														selwindowanimcount = 0f;
														mOnAnimation = false;
													}
												}
										}
										else
										{
											SoundManager.PlaySE( SoundManager.eSELabel.Menu_Msystem_execute );		//売却確定音
											//レジスタ値からボックス内容を消失させ売却処理
											if( Mb_Work.mode == 0 )
											{
																				//保管後データから消失
												for( int cnt = 0 ; cnt < 256 ; cnt ++ )
												{
													if( Mb_Work.selBdg.isSame( Mb_Work.orgStkLst[cnt]) )
													{
														Mb_Work.S_DeleteBadge( ref Mb_Work.orgStkLst[cnt] );
														break;
													}
												}
																														//参照後データから消失
												for( int cnt = 0 ; cnt < 256 ; cnt ++ )
												{
													if( Mb_Work.selBdg.isSame( Mb_Work.stkLst[cnt]) )
													{
														Mb_Work.S_SellBadge( ref Mb_Work.stkLst[cnt]);
														moneytextupdate();
															break;
														}
												}		//指定場所削除
											}
											else
											{
																		//保管後データから消失
												for( int cnt = 0 ; cnt < MSTBDG_MAX ; cnt ++ )
												{
													if( Mb_Work.selBdg.id == Mb_Work.orgMstLst[cnt].id )
													{
														Mb_Work.S_DeleteBadge( ref Mb_Work.orgMstLst[cnt] );
														break;
													}
												}
																//参照後データから消失
												for( int cnt = 0 ; cnt < MSTBDG_MAX ; cnt ++ )
												{
													if( Mb_Work.selBdg.id == Mb_Work.mstLst[cnt].id )
													{
														Mb_Work.S_SellBadge( ref Mb_Work.mstLst[cnt]);
														moneytextupdate();
														break;
													}
												}
										 	}
										}
									}
								}
								else
								{
									Mb_Work.textMode	= TEXT_.ERROR_NOT_SELL;
									errwintextset();
								}
								// Any drop in the sell area counts as handled, including a refused
								// one, so the drop sound below plays only for drops that land
								// nowhere.
								touched = true;
							}
						}
					}
				}
				if( !touched )
				{
					SoundManager.PlaySE( SoundManager.eSELabel.SE_UI_icondrop );
				}
				mItemOnDrugging		= false;								//バッジドラッグ終了
				mItemDrugNo			= -1;								//リスト位置を初期化
				mUITouch.ResetState();
			}
			else														//ドラッグ位置決め
			{
				// The dragged badge follows the finger at the offset from where it was grabbed.
				mItemMovingPosition.x = mUITouch.OPosition.x - mItemActiveOffset.x;
				mItemMovingPosition.y = mUITouch.OPosition.y - mItemActiveOffset.y;
			}
		}
		else if( mItemListDrugf )											//リストドラッグ
		{
			// A list drag is committed and ended when the touch is no longer inside the
			// full-screen rect. The top is clamped to -240 and then halved, so -300 becomes -120,
			// and overshoot past the end is also halved.
			if( !mUITouch.isInSideRect( calctouchoffset( new Rect( 1f , 1f , 960f , 640f ) ) ) )		//画面外に出た
			{
				mItemListYofs		= mUITouch.OPosition.y - mItemListDrugOfs;
				mItemListTop		= mItemListTopBack - mItemListYofs;
				
				if( mItemListTop < -240f)
					mItemListTop = - 240f;
				if( mItemListTop < 0f )
				{
					mItemListTop /= 2f;
				}
				else if( mItemListTop > MenuListHeight - listwindowheight )
				{
					mItemListTop = MenuListHeight - listwindowheight + ( ( mItemListTop - ( MenuListHeight - listwindowheight ) ) / 2f );
				}
				if( mItemListTop < 0f || mItemListTop > MenuListHeight - listwindowheight )
				{
					// Overscroll left by the drag sets mItemslideover, so the bounce branch pulls
					// the list back on the next calls.
					mItemslideover = true;
					mUITouch.ResetFlick();	
				}
				mItemListYofs 		= 0f;
				mItemListDrugOfs	= 0f;
				mItemListDrugf 		= false;		//リストドラッグ終了
				mItemListTopBack	= 0f;
				mUITouch.ResetState();
			}
			else
			{
				// While dragging, the top is the start top minus the finger's y movement.
				// Overshoot at either end is halved to give a rubber-band feel, without the -240
				// clamp.
				mItemListYofs = mUITouch.OPosition.y - mItemListDrugOfs;
				mItemListTop = mItemListTopBack - mItemListYofs;
				if( mItemListTop < 0f )
				{
					mItemListTop /= 2f;
				}
				else if( mItemListTop > MenuListHeight - listwindowheight )
				{
					mItemListTop = MenuListHeight - listwindowheight + ( ( mItemListTop - ( MenuListHeight - listwindowheight ) ) / 2f );
				}
			}
		}
		else if(mScrollDir == 0)										//ドラッグ掴み位置検索
		{
			// Hit-tests the three visible rows of four cells. listline is the list index of the
			// first visible cell; with a top of 2.5 rows it is 8, and cell i=4, j=1 is index 13.
			float tempitemx = 520;
			int listline = (int)( mItemListTop / itembuttond ) * 4;
			
			for( int i=0;i < 12;i+=4 )
			{
				for( int j=0;j < 4;j++ )
				{
					// The held cell is handled here only while the finger is on it; a release (or a
					// slide off the cell) goes to the tap check below, which selects the badge.
					if( mItemDrugNo == ( listline + i + j ) && mUITouch.isActiveRect( calctouchoffset( new Rect( tempitemx + itembadged * j , itembuttontop + ybaundary * ( ( i / 4 ) + 1 ) , itembadgewidth , itembadgeheight ) ) ) )	//掴んだポインタを発見した
					{
						if( mUITouch.isActiveRect( calctouchoffset( new Rect( tempitemx + itembadged * j , itembuttontop + ybaundary * ( ( i / 4 ) + 1 ) , itembadgewidth , itembadgeheight ) ) ) )
						{
							// The counter grows by 60 * deltaTime, so the hold before a drag
							// starts is 6/60 s (0.1 s) with the low-FPS target or 8/60 s (about
							// 0.13 s) otherwise.
							if( mItemStaycount >= ( Global.IsGetLowFPSTarget() ? 6.0f : 8.0f ) )
							{
								if( Mb_Work.mode == 0 )
								{
									//バッジが空でなければ次に行く
									if( Mb_Work.stkLst[mItemDrugNo].num > 0 )
									{ 
										mItemOnDrugging		= true;												//ドラッグ開始
										mItemStaycount		= 0f;												//待機カウンタ初期化
										mItemMovingPosition= new Rect( tempitemx + itembadged * j , itembuttontop + ybaundary*(i/4+1) , itembadgewidth , itembadgeheight );	//ドラッグ開始位置
										mItemActiveOffset.x= mUITouch.OPosition.x - mItemMovingPosition.x;		//ドラッグ開始時の基点位置をスライド
										mItemActiveOffset.y= mUITouch.OPosition.y - mItemMovingPosition.y;		//ドラッグ開始時の基点位置をスライド
										SoundManager.PlaySE( SoundManager.eSELabel.SE_UI_iconfit );
									}
								}
								else
								{
									//バッジが空でなければ次に行く
									if( Mb_Work.mstLst[mItemDrugNo].num > 0 )			//表示用次元のみの所持数を見る（共有個所なのでのちのち問題出るからね）
									{ 
										mItemOnDrugging		= true;											//ドラッグ開始
										mItemStaycount		= 0f;											//待機カウンタ初期化
										mItemMovingPosition= new Rect( tempitemx + itembadged * j , itembuttontop + ybaundary*(i/4+1) , itembadgewidth , itembadgeheight );	//ドラッグ開始位置
										mItemActiveOffset.x= mUITouch.OPosition.x - mItemMovingPosition.x;
										mItemActiveOffset.y= mUITouch.OPosition.y - mItemMovingPosition.y;
										SoundManager.PlaySE( SoundManager.eSELabel.SE_UI_iconfit );
									}
								}
								// Reaching the threshold also selects the badge even if no drag
								// starts. isSetUseCursor false shows that the selection came from
								// the list, not a deck slot.
								if( mItemDrugNo >= 0 )
								{
									if( Mb_Work.mode == 0 )	Mb_Work.selBdg.Copy( Mb_Work.stkLst[mItemDrugNo] );
									else
									{
										Mb_Work.selBdg.Copy( Mb_Work.mstLst[mItemDrugNo] );
										Mb_Work.selBdg.btlNum = 0;	//btlNum is Master Badge Parameter
									}
									mItemSelNo			= mItemDrugNo;				
									SetCursorMode		= Mb_Work.mode;
									mDetailDrawID		= 65535;
									isSetUseCursor = false;
								}
							}
							else
							{
								mItemStaycount += 60f * Time.deltaTime;
							}
						}
						else
						{
							mItemDrugNo = -1;
							mItemStaycount = 0f;
						}
					}
					else 
					{
						// A new touch on a non-empty, in-range cell makes it the held cell and
						// restarts the hold count.
						if( mUITouch.isTouchOnRect( calctouchoffset( new Rect( tempitemx + itembadged * j , itembuttontop + ybaundary * ( ( i / 4 ) + 1 ) , itembadgewidth , itembadgeheight ) ) ) )
						{
							if( Mb_Work.mode == 0 )
							{
								if( listline + i + j < 256 && ( listline + i + j ) >= 0  && Mb_Work.stkLst[ ( listline + i + j ) ].num > 0 )
								{
									mItemDrugNo = listline + i + j;
									mItemStaycount = 0f;
								}
							}
							else 
							{
								if( listline + i + j < MSTBDG_MAX && ( listline + i + j ) >= 0  && Mb_Work.mstLst[ ( listline + i + j ) ].num > 0 )
								{
									mItemDrugNo = listline + i + j;
									mItemStaycount = 0f;
								}
							}
						}
						// A touch released over a cell it no longer presses counts as a tap: it
						// selects that badge with the cursor sound and resets the touch.
						if( mUITouch.isClickRect( calctouchoffset( new Rect( tempitemx + itembadged * j , itembuttontop + ybaundary * ( ( i / 4 ) + 1 ) , itembadgewidth , itembadgeheight ) ) ) && !mUITouch.isActiveRect( calctouchoffset( new Rect( tempitemx + itembadged * j , itembuttontop + ybaundary * ( ( i / 4 ) + 1 ) , itembadgewidth , itembadgeheight ) ) ) )
						{
							if( Mb_Work.mode == 0 )
							{
								if( (listline + i + j) >=0 && (listline + i + j) < 256 && Mb_Work.stkLst[ ( listline + i + j ) ].num > 0 )
								{
									Mb_Work.selBdg.Copy( Mb_Work.stkLst[ ( listline + i + j ) ] );
									mItemSelNo = listline + i + j;
									SetCursorMode = Mb_Work.mode;
									mDetailDrawID		= 65535;
									isSetUseCursor = false;

									SoundManager.PlaySE( SoundManager.eSELabel.Menu_Msystem_cursor );
								}
							}
							else if( (listline + i + j) >=0 && (listline + i + j) < MSTBDG_MAX && Mb_Work.mstLst[ ( listline + i + j ) ].num > 0 )
							{
									Mb_Work.selBdg.Copy( Mb_Work.mstLst[ ( listline + i + j ) ] );
								Mb_Work.selBdg.btlNum = 0;
									mItemSelNo = listline + i + j;
									SetCursorMode = Mb_Work.mode;
									mDetailDrawID		= 65535;
									isSetUseCursor = false;
								
									SoundManager.PlaySE( SoundManager.eSELabel.Menu_Msystem_cursor );
								}
							            
							mItemStaycount = 0f;
							mUITouch.ResetState();
						}
					}
				}
			}
			if( !mItemOnDrugging )													//スクロールバー
			{
				// Within the window, the first touch frame records the anchor and shows the
				// scrollbar. A move of more than 8 units then starts a list drag; leaving the
				// window clears the anchor.
				if( mUITouch.isActiveRect( calctouchoffset( new Rect( listwindowleft , listwindowtop , listwindowwidth , listwindowheight ) ) ) )
				{
						if( mItemListDrugOfs == 0f )
						{
						mItemListDrugOfs 	= (float)mUITouch.OPosition.y;
						mItemListTopBack 	= mItemListTop;
						mItemListYofs 		= 0f;
						scrollbar_dest = 1f;
						}
						else if( Mathf.Abs( mItemListDrugOfs-(float)mUITouch.OPosition.y ) > 8f )
						{
							mItemListDrugf = true;
							mItemListYofs = mUITouch.OPosition.y - mItemListDrugOfs;
						}					
				}
				else
				{
					mItemListDrugOfs = 0f;
					mItemListYofs = 0f;
				}
			}
			else
			{
				mItemListDrugOfs = 0f;
			}
		}
		else 
		{
			mItemListDrugOfs = 0f;
		}

		// itemlistbackpos holds the previous call's top. The scrollbar fades only when the window
		// is untouched and the list has stopped moving.
		if( !mUITouch.isActiveRect( calctouchoffset( new Rect( listwindowleft , listwindowtop , listwindowwidth , listwindowheight ) ) ) && mItemListTop == itemlistbackpos )
		{
			scrollbar_dest = 0f;
		}
		else
		{
			itemlistbackpos = mItemListTop;
		}
	}

	/**
	 *	デッキ選択窓描画および計算
	 *	@param		なし
	 *	@return		なし
	 *	@since		2007-05-08
	 *	@version	1.0
	 */
	void deckselfunc()
	{
		// The hover label is hidden on each call and shown again only while a deck button is held.
		deck_sel_num_spr.Hide(true);
		for( int i=0 ; i < 4 ; i++ )
		{
			//ボタンクリック
			if( mUITouch.isClickRect( calctouchoffset( new Rect( deckselx , decksely[i] , 86f , deckselh[i] ) ) ) )
			{
				// A release over the button (clicked but no longer active) selects deck i.
				if( !mUITouch.isActiveRect( calctouchoffset( new Rect( deckselx , decksely[i] , 86f , deckselh[i] ) ) ) )
				{
					Mb_Work.deck = (ushort)i;

					mIsDeckSel = false;		//デッキ選択終了
					deck_sel_spr.Hide(true);		//選択肢を隠す
					deck_sel_num_spr.Hide(true);

				//デッキボードを変化させる
					deck_plate_b_spr[1].PlayAnim(8+i*2);
					deck_plate_f_spr[1].PlayAnim(9+i*2);
					deck_num_spr.PlayAnim((isJP?1:87) + i*2);


				//シャッター類をアニメーションさせる
					for( int j = Mb_Work.expMax ; j < 6 ; j ++ )		//Closer for usual banked
					{
						cover_cover_spr[j].transform.position = calcoffset( new Vector3( coverposx[j] , coverposy , floating_distance ) );
						cover_cover_spr[j].PlayAnim( FLG_BAR_DRAG2+i );								//デッキ毎に異なる閉鎖
						cover_cover_spr[j].SetColor( new Color( 0.5f , 0.5f, 0.5f , 1f ) );
							cover_cover_spr[j].Hide(false);
					}
					mOnAnimation = true;
					deckselanimcount = 1f;

					//決定音を鳴らす
					SoundManager.PlaySE( SoundManager.eSELabel.Menu_Msystem_execute );
				
					mUITouch.ResetState();
					//レベルテキスト描画
					for( int j = 0 ; j < Mb_Work.expMax ; j++ )
					{
						// Only occupied slots get their level text updated, but the EXP bar is
						// recalculated for every slot below expMax.
						if( Mb_Work.setLst[i,j].id != 65535 )
						{
							levelseltext[j].Text = "[#FFFFFF]" + Mb_Work.setLst[i,j].nowLv.ToString();
							levelseltext[j].transform.position = calcoffset( new Vector3( 152 + 116*j + FLG_UPTAB_CHANGE , (156+mTextYoffset) , 14.9898f ) );
						}
						//EXPバー
						if( Mb_Work.setLst[i,j].nowLv == Mb_Work.setLst[i,j].maxLV || Mb_Work.setLst[i,j].bpNow >= Mb_Work.setLst[i,j].bpMax )
						{
							expbarsel_spr[j].transform.localScale = new Vector3( 1f , 1f , 1f );
							expbarsel_spr[j].SetColor( Col_Orange );
						}
						else
						{
							expbarsel_spr[j].transform.localScale = new Vector3( ( (float)Mb_Work.setLst[i,j].bpNow - (float)Mb_Work.setLst[i,j].bpMin ) / ((float)Mb_Work.setLst[i,j].bpMax - (float)Mb_Work.setLst[i,j].bpMin) , 1f , 1f );
							expbarsel_spr[j].SetColor( Col_White );
						}
					}
					// If the cursor was on a slot in the deck just chosen, that slot's badge
					// becomes the selection again.
					if( isSetUseCursor && Mb_Work.deck == SetCursorBank ) {	Mb_Work.selBdg.Copy(Mb_Work.setLst[i,SetCursorPos]);	}
				}
				else
				{
					deck_sel_num_spr.transform.position = calcoffset( new Vector3( deckselx , decksely[i] , 13.9700f ) );
					deck_sel_num_spr.PlayAnim( (isJP==true?15:96)+i*2 );
					deck_sel_num_spr.Hide(false);
				}
			}
		}
	}

	/**
	 *	売却ウィンドウの初期化
	 *	@param		なし
	 *	@return		なし
	 *	@since		2006-06-06
	 *	@version	1.0
	 */
	void sellwinitemset()
	{
		//売却ウィンドウの所持数を『１』にする（複数なら拡張）
		Mb_Work.sellNum = 0;
		// The sale count always starts at 1.
		Mb_Work.sellNum ++;
		regimoneytext.Text = "[#1C1C1C]" + commatext( Mb_Work.MB_GetBadgePrice(Mb_Work.selBdg.yenBase, Mb_Work.selBdg.yenAdd, Mb_Work.selBdg.nowLv) );
		regimoneytext.transform.position = calcoffset( new Vector3( 566f , (402+mTextYoffset) , 13.8f ) );
		reginumtext.Text = "[#1C1C1C]" + "1";
		reginumtext.transform.position = calcoffset( new Vector3( 510, (322+mTextYoffset) , 13.8f ) );
		// Name, price and badge graphic all come from Mb_Work.selBdg, so it must be set before
		// this is called. The enlarged badge sprite is placed and scaled but left hidden.
		reginametext.Text = "[#1C1C1C]" + MENU_BDGNAME_.GetMessage( 0 + Mb_Work.selBdg.id );
		reginametext.transform.position = calcoffset( new Vector3( 480f , (242+mTextYoffset) , 13.8f ) );
		badgefloat_spr.transform.position = calcoffset( new Vector3( 434f , 146f , 13.8f ) );
		badgefloat_spr.PlayAnim( Mb_Work.selBdg.grpID );
		badgefloat_spr.transform.localScale = new Vector3( 1.75f , 1.75f , 1f );
		badgefloat_spr.Hide(true);
		regi_yes_spr.transform.position =  calcoffset( new Vector3( 510 , 460 , 13.8f ) );
		SoundManager.PlaySE( SoundManager.eSELabel.SE_UI_windowopen );
	}
}
