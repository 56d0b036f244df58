/*
 * Handles paging of the shop's item detail pane, plus a few display and transition helpers.
 * detailfunc checks touches on each call, but only while the item list is settled and no page
 * animation is pending. It turns taps on indicator dots, arrow taps, flicks and drags into a
 * signed page step in mDetailAnimDir, sets mOnAnimation, and picks the indicator frame through
 * detrailindicatorupdate. The current page is read from Sh_Work.textTab and the page count from
 * detailtotalpage, but textTab is never changed here; this code only requests the move. Each fade
 * callback removes itself from Global.CameraFade once it has run.
 */
using UnityEngine;

public partial class UIShopLayout : MonoBehaviour
{
	/// <summary>
	/// Maps a layout rectangle into touch space. When mYtouchscale is exactly 1 the rectangle is
	/// copied unchanged; any other value applies one fixed rescale, and the value of mYtouchscale
	/// itself is not used in it.
	/// </summary>
	private Rect calctouchoffset(Rect inRect)
	{
		Rect rect = default(Rect);
		if (this.mYtouchscale == 1f)
		{
			rect.x = inRect.x;
			rect.y = inRect.y;
			rect.width = inRect.width;
			rect.height = inRect.height;
		}
		else
		{
			// Scales about the point (480, 320) by 0.9375 horizontally and 320/384 vertically. For
			// example, x 0 becomes 30, y 600 becomes about 553.3, and a width of 43 becomes about
			// 40.3.
			float num = 0.9375f;
			float num2 = 320f / 384f;
			rect.x = (inRect.x - 480f) * num + 480f;
			rect.y = (inRect.y - 320f) * num2 + 320f;
			rect.width = inRect.width * num;
			rect.height = inRect.height * num2;
		}
		return rect;
	}
	/// <summary>
	/// Inserts comma separators. 1234567 gives "1,234,567" and 12345 gives "12,345". Any value
	/// under 1000 is returned as a plain number.
	/// </summary>
	public static string commatext(uint inum)
	{
		string text = string.Empty;
		uint num = inum;
		if (num >= 1000000u)
		{
			// Everything at or above a million becomes one leading group with no padding.
			text = num / 1000000u + ",";
			num %= 1000000u;
		}
		if (num >= 1000u)
		{
			if (text != string.Empty)
			{
				// A middle group that follows a leading group is zero-padded to three digits. For
				// example, 1050000 gives "1,050,".
				text = text + (num / 1000u).ToString("000") + ",";
			}
			else
			{
				text = num / 1000u + ",";
			}
			num %= 1000u;
		}
		else if (text != string.Empty)
		{
			// A zero thousands group still needs "000," after the millions group. For example,
			// 1000005 becomes "1,000,005".
			text += "000,";
		}
		if (text != string.Empty)
		{
			text += num.ToString("000");
		}
		else
		{
			text = num.ToString();
		}
		return text;
	}
	private string persenttext(uint inum)
	{
		string result = string.Empty;
		// The input is in tenths of a percent, so 125 gives "12.5%" and 5 gives "0.5%".
		result = inum / 10u + "." + inum % 10u + "%";
		return result;
	}
	private void FadeinDelegate()
	{
		// Runs when the fade-in ends. It enables the main flag and clears any touch state gathered
		// during the fade, so that input cannot fire immediately. It then unregisters itself so it
		// runs only once.
		this.mMainFlg = true;
		this.mUITouch.ResetState();
		Global.CameraFade.RemoveFadeEndFunction(new CameraFade.FadeEndDelegate(this.FadeinDelegate));
	}
	private void FadeOutDelegate()
	{
		// Tears the shop down before the next scene is chosen from the exit mode. FRIENDLIST and
		// any unlisted mode both load the "Debug" level.
		this.Terminate();
		Global.ClearTargetFPS();
		switch ((UIShopLayout.EXIT_)this.Sh_Work.exit_mode)
		{
		case UIShopLayout.EXIT_.FIELD:
			FieldManager.Enter();
			break;
		case UIShopLayout.EXIT_.DEPART:
			Application.LoadLevel("UI_Depart");
			break;
		case UIShopLayout.EXIT_.FRIENDLIST:
		default:
			Application.LoadLevel("Debug");
			break;
		}
		Global.CameraFade.RemoveFadeEndFunction(new CameraFade.FadeEndDelegate(this.FadeOutDelegate));
	}
	private void detrailindicatorupdate(int inpos)
	{
		// Chooses the indicator animation from the page count: each count has its own base index,
		// and inpos is added to it. One page, or any count above five, always plays 38 whatever
		// inpos is.
		switch (this.detailtotalpage)
		{
		case 1:
		default:
			this.detail_ind_spr.PlayAnim(38);
			break;
		case 2:
			this.detail_ind_spr.PlayAnim(39 + inpos);
			break;
		case 3:
			this.detail_ind_spr.PlayAnim(11 + inpos);
			break;
		case 4:
			this.detail_ind_spr.PlayAnim(14 + inpos);
			break;
		case 5:
			this.detail_ind_spr.PlayAnim(18 + inpos);
			break;
		}
	}
	private void detailfunc()
	{
		// Paging input is ignored unless all of these hold: bits 4097 of the work flags are clear,
		// the list is not being dragged or sliding over, mItemListTop sits on a multiple of 108,
		// the selected sale entry's id is not 9999, and no page step is pending. mDetailAnimDir
		// being 0 here is what lets each dot handler leave it at 0 when no move applies.
		if ((this.Sh_Work.flg & 4097) == 0 && !this.isItemListDragging && !this.mItemslideover && this.mItemListTop % 108f == 0f && this.Sh_Work.saleLst[this.Sh_Work.lastLstID].id != 9999 && this.mDetailAnimDir == 0)
		{
			switch (this.detailtotalpage)
			{
			case 2:
				// The same rectangle is tested with isClickRect and then with !isActiveRect; the
				// handler runs only when the first is true and the second is false.
				if (this.mUITouch.isClickRect(this.calctouchoffset(new Rect(213f, 600f, 43f, 32f))) && !this.mUITouch.isActiveRect(this.calctouchoffset(new Rect(213f, 600f, 43f, 32f))))
				{
					// With two pages, a dot tap only moves the page when it is not already the
					// current page. The indicator frame is updated in either case.
					if (Sh_Work.textTab == 1)
					{
						this.mDetailAnimDir = -1;
						this.mOnAnimation = true;
						SoundManager.PlaySE(SoundManager.eSELabel.SE_UI_pagechange);
					}
					this.mUITouch.ResetState();
					this.detail_ind_spr.PlayAnim(39);
				}
				if (this.mUITouch.isClickRect(this.calctouchoffset(new Rect(256f, 600f, 43f, 32f))) && !this.mUITouch.isActiveRect(this.calctouchoffset(new Rect(256f, 600f, 43f, 32f))))
				{
					if (Sh_Work.textTab == 0)
					{
						this.mDetailAnimDir = 1;
						this.mOnAnimation = true;
						SoundManager.PlaySE(SoundManager.eSELabel.SE_UI_pagechange);
					}
					this.mUITouch.ResetState();
					this.detail_ind_spr.PlayAnim(40);
				}
				break;
			case 3:
				if (this.mUITouch.isClickRect(this.calctouchoffset(new Rect(192f, 600f, 43f, 32f))) && !this.mUITouch.isActiveRect(this.calctouchoffset(new Rect(192f, 600f, 43f, 32f))))
				{
					// On a ring of three pages every other page is one step away. From page 2,
					// going to page 0 is a forward step (+1) that wraps round.
					if (Sh_Work.textTab == 1)
					{
						this.mDetailAnimDir = -1;
					}
					else
					{
						if (Sh_Work.textTab == 2)
						{
							this.mDetailAnimDir = 1;
						}
					}
					if (this.mDetailAnimDir != 0)
					{
						this.mOnAnimation = true;
						SoundManager.PlaySE(SoundManager.eSELabel.SE_UI_pagechange);
					}
					this.mUITouch.ResetState();
					this.detail_ind_spr.PlayAnim(11);
				}
				if (this.mUITouch.isClickRect(this.calctouchoffset(new Rect(235f, 600f, 43f, 32f))) && !this.mUITouch.isActiveRect(this.calctouchoffset(new Rect(235f, 600f, 43f, 32f))))
				{
					if (Sh_Work.textTab == 0)
					{
						this.mDetailAnimDir = 1;
					}
					else
					{
						if (Sh_Work.textTab == 2)
						{
							this.mDetailAnimDir = -1;
						}
					}
					if (this.mDetailAnimDir != 0)
					{
						this.mOnAnimation = true;
						SoundManager.PlaySE(SoundManager.eSELabel.SE_UI_pagechange);
					}
					this.mUITouch.ResetState();
					this.detail_ind_spr.PlayAnim(12);
				}
				if (this.mUITouch.isClickRect(this.calctouchoffset(new Rect(278f, 600f, 43f, 32f))) && !this.mUITouch.isActiveRect(this.calctouchoffset(new Rect(278f, 600f, 43f, 32f))))
				{
					if (Sh_Work.textTab == 0)
					{
						this.mDetailAnimDir = -1;
					}
					else
					{
						if (Sh_Work.textTab == 1)
						{
							this.mDetailAnimDir = 1;
						}
					}
					if (this.mDetailAnimDir != 0)
					{
						this.mOnAnimation = true;
						SoundManager.PlaySE(SoundManager.eSELabel.SE_UI_pagechange);
					}
					this.mUITouch.ResetState();
					this.detail_ind_spr.PlayAnim(13);
				}
				break;
			case 4:
				if (this.mUITouch.isClickRect(this.calctouchoffset(new Rect(176f, 600f, 40f, 32f))) && !this.mUITouch.isActiveRect(this.calctouchoffset(new Rect(176f, 600f, 40f, 32f))))
				{
					// The step is the signed distance on a ring of four pages, kept within ±2.
					// From page 3 to page 0, 0-3 gives -3, which is replaced by +1.
					this.mDetailAnimDir = 0 - Sh_Work.textTab;
					if (this.mDetailAnimDir == -3)
					{
						this.mDetailAnimDir = 1;
					}
					if (this.mDetailAnimDir != 0)
					{
						this.mOnAnimation = true;
						SoundManager.PlaySE(SoundManager.eSELabel.SE_UI_pagechange);
					}
					this.mUITouch.ResetState();
					this.detail_ind_spr.PlayAnim(14);
				}
				if (this.mUITouch.isClickRect(this.calctouchoffset(new Rect(216f, 600f, 40f, 32f))) && !this.mUITouch.isActiveRect(this.calctouchoffset(new Rect(216f, 600f, 40f, 32f))))
				{
					this.mDetailAnimDir = 1 - Sh_Work.textTab;
					if (this.mDetailAnimDir != 0)
					{
						this.mOnAnimation = true;
						SoundManager.PlaySE(SoundManager.eSELabel.SE_UI_pagechange);
					}
					this.mUITouch.ResetState();
					this.detail_ind_spr.PlayAnim(15);
				}
				if (this.mUITouch.isClickRect(this.calctouchoffset(new Rect(256f, 600f, 40f, 32f))) && !this.mUITouch.isActiveRect(this.calctouchoffset(new Rect(256f, 600f, 40f, 32f))))
				{
					this.mDetailAnimDir = 2 - Sh_Work.textTab;
					if (this.mDetailAnimDir != 0)
					{
						this.mOnAnimation = true;
						SoundManager.PlaySE(SoundManager.eSELabel.SE_UI_pagechange);
					}
					this.mUITouch.ResetState();
					this.detail_ind_spr.PlayAnim(16);
				}
				if (this.mUITouch.isClickRect(this.calctouchoffset(new Rect(296f, 600f, 40f, 32f))) && !this.mUITouch.isActiveRect(this.calctouchoffset(new Rect(296f, 600f, 40f, 32f))))
				{
					// From page 0 to page 3, 3-0 gives 3, which is replaced by -1 so the move goes
					// backward across the wrap.
					this.mDetailAnimDir = 3 - Sh_Work.textTab;
					if (this.mDetailAnimDir == 3)
					{
						this.mDetailAnimDir = -1;
					}
					if (this.mDetailAnimDir != 0)
					{
						this.mOnAnimation = true;
						SoundManager.PlaySE(SoundManager.eSELabel.SE_UI_pagechange);
					}
					this.mUITouch.ResetState();
					this.detail_ind_spr.PlayAnim(17);
				}
				break;
			case 5:
				if (this.mUITouch.isClickRect(this.calctouchoffset(new Rect(161f, 600f, 38f, 32f))) && !this.mUITouch.isActiveRect(this.calctouchoffset(new Rect(161f, 600f, 38f, 32f))))
				{
					// With five pages, the step is the shortest signed distance, so it is never
					// more than 2 either way. From page 3 the raw step is -3, so 5-3 = +2 is used
					// instead. From page 4, 5-4 = +1 is used.
					this.mDetailAnimDir = 0 - Sh_Work.textTab;
					if (Sh_Work.textTab >= 3)
					{
						this.mDetailAnimDir = 5 - Sh_Work.textTab;
					}
					if (this.mDetailAnimDir != 0)
					{
						this.mOnAnimation = true;
						SoundManager.PlaySE(SoundManager.eSELabel.SE_UI_pagechange);
					}
					this.mUITouch.ResetState();
					this.detail_ind_spr.PlayAnim(18);
				}
				if (this.mUITouch.isClickRect(this.calctouchoffset(new Rect(199f, 600f, 38f, 32f))) && !this.mUITouch.isActiveRect(this.calctouchoffset(new Rect(199f, 600f, 38f, 32f))))
				{
					this.mDetailAnimDir = 1 - Sh_Work.textTab;
					// From page 4 the raw step is 1-4 = -3, so the forward wrap of +2 is used
					// instead.
					if (Sh_Work.textTab == 4)
					{
						this.mDetailAnimDir = 2;
					}
					if (this.mDetailAnimDir != 0)
					{
						this.mOnAnimation = true;
						SoundManager.PlaySE(SoundManager.eSELabel.SE_UI_pagechange);
					}
					this.mUITouch.ResetState();
					this.detail_ind_spr.PlayAnim(19);
				}
				if (this.mUITouch.isClickRect(this.calctouchoffset(new Rect(237f, 600f, 38f, 32f))) && !this.mUITouch.isActiveRect(this.calctouchoffset(new Rect(237f, 600f, 38f, 32f))))
				{
					this.mDetailAnimDir = 2 - Sh_Work.textTab;
					if (this.mDetailAnimDir != 0)
					{
						this.mOnAnimation = true;
						SoundManager.PlaySE(SoundManager.eSELabel.SE_UI_pagechange);
					}
					this.mUITouch.ResetState();
					this.detail_ind_spr.PlayAnim(20);
				}
				if (this.mUITouch.isClickRect(this.calctouchoffset(new Rect(275f, 600f, 38f, 32f))) && !this.mUITouch.isActiveRect(this.calctouchoffset(new Rect(275f, 600f, 38f, 32f))))
				{
					this.mDetailAnimDir = 3 - Sh_Work.textTab;
					// From page 0 the raw step is 3-0 = 3, so the backward wrap of -2 is used
					// instead.
					if (Sh_Work.textTab == 0)
					{
						this.mDetailAnimDir = -2;
					}
					if (this.mDetailAnimDir != 0)
					{
						this.mOnAnimation = true;
						SoundManager.PlaySE(SoundManager.eSELabel.SE_UI_pagechange);
					}
					this.mUITouch.ResetState();
					this.detail_ind_spr.PlayAnim(21);
				}
				if (this.mUITouch.isClickRect(this.calctouchoffset(new Rect(313f, 600f, 38f, 32f))) && !this.mUITouch.isActiveRect(this.calctouchoffset(new Rect(313f, 600f, 38f, 32f))))
				{
					this.mDetailAnimDir = 4 - Sh_Work.textTab;
					// From pages 0 and 1, the raw steps 4 and 3 become -1 and -2, going back
					// across the wrap.
					if (Sh_Work.textTab <= 1)
					{
						this.mDetailAnimDir = -1 - Sh_Work.textTab;
					}
					if (this.mDetailAnimDir != 0)
					{
						this.mOnAnimation = true;
						SoundManager.PlaySE(SoundManager.eSELabel.SE_UI_pagechange);
					}
					this.mUITouch.ResetState();
					this.detail_ind_spr.PlayAnim(22);
				}
				break;
			default:
				this.detail_ind_spr.PlayAnim(38);
				break;
			}
			if (this.detailtotalpage > 1 && !this.isItemListDragging)
			{
				// The left arrow shows frame 1 while the isActiveRect check is true. A tap that
				// passes the click-without-active check pages back one step, and frame 0 is shown
				// otherwise.
				if (this.mUITouch.isClickRect(this.calctouchoffset(new Rect(0f, 592f, 92f, 48f))))
				{
					if (!this.mUITouch.isActiveRect(this.calctouchoffset(new Rect(0f, 592f, 92f, 48f))))
					{
						this.detail_left_spr.PlayAnim(0);
						this.mUITouch.ResetState();
						this.mDetailAnimDir = -1;
						this.mOnAnimation = true;
						// This index is only used for the indicator frame. It wraps round, so with
						// 3 pages, going back from page 0 gives page 2.
						int num = Sh_Work.textTab - 1;
						if (num < 0)
						{
							num = this.detailtotalpage - 1;
						}
						SoundManager.PlaySE(SoundManager.eSELabel.SE_UI_pagechange);
						this.detrailindicatorupdate(num);
					}
					else
					{
						this.detail_left_spr.PlayAnim(1);
					}
				}
				else
				{
					this.detail_left_spr.PlayAnim(0);
				}
				if (this.mUITouch.isClickRect(this.calctouchoffset(new Rect(420f, 592f, 92f, 48f))))
				{
					if (!this.mUITouch.isActiveRect(this.calctouchoffset(new Rect(420f, 592f, 92f, 48f))))
					{
						this.detail_right_spr.PlayAnim(2);
						this.mUITouch.ResetState();
						this.mDetailAnimDir = 1;
						this.mOnAnimation = true;
						// With 3 pages, going forward from page 2 gives 3, which wraps round to
						// page 0.
						int num2 = Sh_Work.textTab + 1;
						if (num2 >= this.detailtotalpage)
						{
							num2 = 0;
						}
						SoundManager.PlaySE(SoundManager.eSELabel.SE_UI_pagechange);
						this.detrailindicatorupdate(num2);
					}
					else
					{
						this.detail_right_spr.PlayAnim(3);
					}
				}
				else
				{
					this.detail_right_spr.PlayAnim(2);
				}
				// A flick counts only if both its start and its current position lie in the region
				// x < 512 and y >= 362. These raw coordinates are not passed through
				// calctouchoffset. A left flick goes forward and a right flick goes back.
				if (this.mUITouch.isFlickLeft() && this.mUITouch.OPosition.x < 512f && this.mUITouch.StartPosition.x < 512f && this.mUITouch.StartPosition.y >= 362f && this.mUITouch.OPosition.y >= 362f)
				{
					this.mDetailAnimDir = 1;
					this.mOnAnimation = true;
					this.mUITouch.ResetFlick();
					int num3 = Sh_Work.textTab + 1;
					if (num3 >= this.detailtotalpage)
					{
						num3 = 0;
					}
					SoundManager.PlaySE(SoundManager.eSELabel.SE_UI_flick);
					this.isflicked = true;
					this.detrailindicatorupdate(num3);
				}
				else
				{
					if (this.mUITouch.isFlickRight() && this.mUITouch.OPosition.x < 512f && this.mUITouch.StartPosition.x < 512f && this.mUITouch.StartPosition.y >= 362f && this.mUITouch.OPosition.y >= 362f)
					{
						this.mDetailAnimDir = -1;
						this.mOnAnimation = true;
						this.mUITouch.ResetFlick();
						int num4 = Sh_Work.textTab - 1;
						if (num4 < 0)
						{
							num4 = this.detailtotalpage - 1;
						}
						SoundManager.PlaySE(SoundManager.eSELabel.SE_UI_flick);
						this.isflicked = true;
						this.detrailindicatorupdate(num4);
					}
					else
					{
						// Drag handling starts once the active-touch check at 472 has recorded a
						// start x. While the touch stays inside the pane, mDetailXofs follows it.
						// Once it leaves, the drag is settled.
						if (this.mDetailDrugf)
						{
							if (this.mUITouch.isInSideRect(this.calctouchoffset(new Rect(0f, 362f, 512f, 230f))))
							{
								this.mDetailXofs = this.mUITouch.OPosition.x - this.mDetailDrugOfs;
							}
							else
							{
								if (this.mDetailXofs > 0f)
								{
									// A drag must pass 256 units either way to change page. A
									// positive offset pages back and a negative one pages forward.
									if (this.mDetailXofs > 256f)
									{
										this.mDetailAnimDir = -1;
										int num5 = Sh_Work.textTab - 1;
										if (num5 < 0)
										{
											num5 = this.detailtotalpage - 1;
										}
										SoundManager.PlaySE(SoundManager.eSELabel.SE_UI_pagechange);
										this.detrailindicatorupdate(num5);
									}
								}
								else
								{
									if (this.mDetailXofs < 0f && this.mDetailXofs < -256f)
									{
										this.mDetailAnimDir = 1;
										int num6 = Sh_Work.textTab + 1;
										if (num6 >= this.detailtotalpage)
										{
											num6 = 0;
										}
										SoundManager.PlaySE(SoundManager.eSELabel.SE_UI_pagechange);
										this.detrailindicatorupdate(num6);
									}
								}
								// Any nonzero offset starts an animation, even when the drag was
								// too short to change mDetailAnimDir, in which case the step stays
								// 0.
								if (this.mDetailXofs != 0f)
								{
									this.mOnAnimation = true;
									this.isflicked = true;
								}
								// Clears the touch state and the drag flag, so the next active
								// touch in the pane records a new start position.
								this.mUITouch.ResetState();
								this.mDetailDrugf = false;
							}
						}
						else
						{
							if (this.mUITouch.isActiveRect(this.calctouchoffset(new Rect(0f, 362f, 512f, 230f))))
							{
								// The offsets are measured from this starting x. They are reset so
								// that a previous drag's offset does not carry over.
								this.mDetailDrugOfs = this.mUITouch.OPosition.x;
								this.mDetailXofs = 0f;
								this.mDetailDrugf = true;
							}
						}
					}
				}
			}
		}
	}
}
