/*
 * Draws the detail panel for the entry selected from a range of 96 and slides its two pages
 * sideways. Each call rebuilds the panel's texts and animated sprite only when Nr_Work.nrID
 * differs from the cached mDetailDrawID. It then places both page backgrounds and every widget
 * tied to a page from the shared offset mDetailXofs, and finally advances any running page slide.
 * The method reads the slide direction and drag flag but never sets them to start a slide; it only
 * brings mDetailXofs, mDetailAnimDir, mOnAnimation and isflicked back to rest. The slide is scaled
 * by Time.deltaTime and the snap-back moves a fixed amount per call, so both assume one call per
 * frame.
 */
using System;
using UnityEngine;

public partial class UINRepLayout : MonoBehaviour
{
	/// <summary>
	/// There are two pages, 0 and 1, each 564 units wide. Page 0 carries the two buttons, the four
	/// item rows with their percentages and the drop-rate text. Page 1 carries infotext and
	/// besttimetext. While anything moves, the active page's widgets sit at mDetailXofs and the
	/// neighbour's widgets sit at mDetailXofs plus or minus 564, so both pages slide together as
	/// one strip.
	/// </summary>
	private void detaildraw()
	{
		// Outside 0..95 nothing is rebuilt or placed. The slide step at the end still runs, so a
		// slide in progress keeps advancing without the widgets moving.
		if (Nr_Work.nrID >= 0 && Nr_Work.nrID < 96)
		{
			// The rebuild below includes a resource load and an asset unload, and it happens only
			// when the selection changes. Setting mDetailDrawID to any value other than the
			// current id forces a rebuild on the next call.
			if (Nr_Work.nrID != mDetailDrawID)
			{
				mDetailDrawID = Nr_Work.nrID;
				// The shown number is one-based, so id 0 reads as 1.
				this.numbertext.Text = "[#000000]" + (Nr_Work.nrID + 1);
				this.numbertext.transform.position = this.calcoffset(new Vector3(74f, 76f + this.langtextofsy, this.onframe_distance));
				this.numbertext.Hide(false);
				this.nametext.Text = "[#000000]" + MENU_NOIZENAME_.GetMessage(Nr_Work.nrID);
				string message = MENU_NOIZEHELP_.GetMessage(Nr_Work.nrID);
				// The black colour tag is added only when the help text does not already start
				// with '['. A message that carries its own leading tag keeps its colour.
				if (message.ToCharArray()[0] != '[')
				{
					message = "[#000000]" + message;
				}
				this.infotext.Text = message;
				this.nametext.transform.position = this.calcoffset(new Vector3(316f, 76f + this.langtextofsy, this.onframe_distance));
				this.nametext.Hide(false);
				// AnimTask is ended before the old sprite is deleted because Entry below hands the
				// sprite to it. It is only registered again for ids 17, 18 and 89.
				AnimTask.Term();
				// The Unity object test skips the cleanup when no sprite exists yet, as on the
				// first rebuild.
				if (this.noize_spr)
				{
					this.noize_spr.Delete();
					UnityEngine.Object.Destroy(this.noize_spr.gameObject);
					this.noize_spr = null;
				}
				// The prefab list is indexed by the cached id, which equals Nr_Work.nrID at this
				// point. It therefore needs an entry for every id that can be selected.
				PackedSprite packedSprite = PackedSprite.LoadFromResource(this.noizeprefablist[(int)this.mDetailDrawID]);
				// The instance is stored, not the loaded prefab, and it is the object deleted and
				// destroyed on the next selection change.
				this.noize_spr = PackedSprite.Instantiate(packedSprite);
				this.noize_spr.CalcCamera = CalcCamera.GetCamera;
				this.noize_spr.transform.position = this.calcoffset(new Vector3(170f, 316f, 19.01f));
				this.noize_spr.PlayAnim(0);
				this.noize_spr.Hide(false);
				packedSprite = null;
				// Unloading here releases assets that lost their last reference when the previous
				// sprite was destroyed.
				Resources.UnloadUnusedAssets();
				// Only ids 17, 18 and 89 get the extra animation task, with mode 0 for the first
				// two and mode 1 for 89. Every other id just plays animation 0.
				if (this.mDetailDrawID == 17 || this.mDetailDrawID == 18)
				{
					AnimTask.Entry(this.noize_spr, 0);
				}
				else if (this.mDetailDrawID == 89)
				{
					AnimTask.Entry(this.noize_spr, 1);
				}
				// Combat values come from the parameter record chosen by GetEnmParam. Level,
				// count, drop flags and best time come from the per-id record s_NrepGlbPrm[nrID].
				int enmParam = NrepGbl_.GetEnmParam(Nr_Work.nrID);
				// The eight value rows are right-anchored and right-aligned at x 530, so numbers
				// of different widths share a right edge. Rows sit 34 units apart from y 112 to
				// 316, and the last row is at 352.
				this.paramtext[0].Text = "[#000000]" + this.mParamData[enmParam].hitpnt;
				this.paramtext[0].SetAnchor(SpriteText.Anchor_Pos.Upper_Right);
				this.paramtext[0].SetAlignment(SpriteText.Alignment_Type.Right);
				this.paramtext[0].transform.position = this.calcoffset(new Vector3(530f, 112f + this.langtextofsy, 14.9f));
				this.paramtext[0].Hide(false);
				this.paramtext[1].Text = "[#000000]" + this.mParamData[enmParam].atk;
				this.paramtext[1].SetAnchor(SpriteText.Anchor_Pos.Upper_Right);
				this.paramtext[1].SetAlignment(SpriteText.Alignment_Type.Right);
				this.paramtext[1].transform.position = this.calcoffset(new Vector3(530f, 146f + this.langtextofsy, 14.9f));
				this.paramtext[1].Hide(false);
				// The shown percentage is NREPREG_MAX minus regSla, clamped to 0..NREPREG_MAX. A
				// regSla of 0 shows NREPREG_MAX itself, a regSla above NREPREG_MAX shows 0, and a
				// negative regSla is capped at NREPREG_MAX.
				int num = Mathf.Clamp(NREPREG_MAX - this.mParamData[enmParam].regSla, 0, NREPREG_MAX);
				this.paramtext[2].Text = "[#000000]" + num + "%";
				this.paramtext[2].SetAnchor(SpriteText.Anchor_Pos.Upper_Right);
				this.paramtext[2].SetAlignment(SpriteText.Alignment_Type.Right);
				this.paramtext[2].transform.position = this.calcoffset(new Vector3(530f, 180f + this.langtextofsy, 14.9f));
				this.paramtext[2].Hide(false);
				// regPsy goes through the same inversion and clamp as regSla.
				int num2 = Mathf.Clamp(NREPREG_MAX - this.mParamData[enmParam].regPsy, 0, NREPREG_MAX);
				this.paramtext[3].Text = "[#000000]" + num2 + "%";
				this.paramtext[3].SetAnchor(SpriteText.Anchor_Pos.Upper_Right);
				this.paramtext[3].SetAlignment(SpriteText.Alignment_Type.Right);
				this.paramtext[3].transform.position = this.calcoffset(new Vector3(530f, 214f + this.langtextofsy, 14.9f));
				this.paramtext[3].Hide(false);
				this.paramtext[4].Text = "[#000000]" + this.mParamData[enmParam].bp;
				this.paramtext[4].SetAnchor(SpriteText.Anchor_Pos.Upper_Right);
				this.paramtext[4].SetAlignment(SpriteText.Alignment_Type.Right);
				this.paramtext[4].transform.position = this.calcoffset(new Vector3(530f, 248f + this.langtextofsy, 14.9f));
				this.paramtext[4].Hide(false);
				this.paramtext[5].Text = "[#000000]" + this.mParamData[enmParam].exp;
				this.paramtext[5].SetAnchor(SpriteText.Anchor_Pos.Upper_Right);
				this.paramtext[5].SetAlignment(SpriteText.Alignment_Type.Right);
				this.paramtext[5].transform.position = this.calcoffset(new Vector3(530f, 282f + this.langtextofsy, 14.9f));
				this.paramtext[5].Hide(false);
				this.paramtext[6].Text = "[#000000]" + this.s_NrepGlbPrm[Nr_Work.nrID].lv;
				this.paramtext[6].SetAnchor(SpriteText.Anchor_Pos.Upper_Right);
				this.paramtext[6].SetAlignment(SpriteText.Alignment_Type.Right);
				this.paramtext[6].transform.position = this.calcoffset(new Vector3(530f, 316f + this.langtextofsy, 14.9f));
				this.paramtext[6].Hide(false);
				this.paramtext[7].Text = "[#000000]" + this.s_NrepGlbPrm[Nr_Work.nrID].num;
				this.paramtext[7].SetAnchor(SpriteText.Anchor_Pos.Upper_Right);
				this.paramtext[7].SetAlignment(SpriteText.Alignment_Type.Right);
				this.paramtext[7].transform.position = this.calcoffset(new Vector3(530f, 352f + this.langtextofsy, 14.9f));
				this.paramtext[7].Hide(false);
				// Each drop row tests one bit of drp and pairs it with an item slot in reverse
				// order: row 0 uses bit 8 with item[3], down to row 3 using bit 1 with item[0].
				// The masked value itself is passed, not a 0/1 flag. With drp 0b1010, rows 0 and 2
				// receive 8 and 2 while rows 1 and 3 receive 0.
				this.getitemtext[0].Text = "[#1C1C1C]" + this.S_GetItemFont((ushort)(this.s_NrepGlbPrm[Nr_Work.nrID].drp & 8), this.mParamData[enmParam].item[3]);
				this.getitemtext[1].Text = "[#1C1C1C]" + this.S_GetItemFont((ushort)(this.s_NrepGlbPrm[Nr_Work.nrID].drp & 4), this.mParamData[enmParam].item[2]);
				this.getitemtext[2].Text = "[#1C1C1C]" + this.S_GetItemFont((ushort)(this.s_NrepGlbPrm[Nr_Work.nrID].drp & 2), this.mParamData[enmParam].item[1]);
				this.getitemtext[3].Text = "[#1C1C1C]" + this.S_GetItemFont((ushort)(this.s_NrepGlbPrm[Nr_Work.nrID].drp & 1), this.mParamData[enmParam].item[0]);
				this.S_FontDraw_Per_GetLuck();
				// Luck is read only during a rebuild. A Luck change while the same entry stays
				// selected is not shown until the selection changes.
				this.dropratetext.Text = "[#FFFFFF]" + PlayerParam.GetPlayerParam.Neku.Luck;
				// A best time of exactly 0 counts as none recorded: the text is emptied and its
				// GameObject deactivated.
				if (this.s_NrepGlbPrm[Nr_Work.nrID].besttime != 0f)
				{
					// The GameObject is reactivated here because the no-time branch deactivates
					// it. Without this, an entry with a time shown after one without would stay
					// invisible.
					this.besttimetext.gameObject.active = true;
					this.besttimetext.Text = "[#1C1C1C]" + MENU_NOIZEVAL_.GetMessage(4);
					// besttime is treated as seconds: minutes are the whole sixties, seconds the
					// remainder, and hundredths the fractional part times 100. For 125.5 this
					// gives 2, 5 and 50, shown as 02'05"50. Minutes cap at 99, so any time of 6000
					// seconds or more shows 99.
					int num3 = (int)(this.s_NrepGlbPrm[Nr_Work.nrID].besttime / 60f);
					int num4 = (int)(this.s_NrepGlbPrm[Nr_Work.nrID].besttime % 60f);
					int num5 = (int)(this.s_NrepGlbPrm[Nr_Work.nrID].besttime * 100f % 100f);
					if (num3 > 99)
					{
						num3 = 99;
					}
					if (num4 > 59)
					{
						num4 = 59;
					}
					if (num5 > 99)
					{
						num5 = 99;
					}
					// The label set a few lines above is kept, and the formatted time is appended
					// after a space.
					this.besttimetext.Text = this.besttimetext.Text + " " + num3.ToString("00") + "'" + num4.ToString("00") + "\"" + num5.ToString("00");
				}
				else
				{
					this.besttimetext.Text = string.Empty;
					this.besttimetext.gameObject.active = false;
				}
			}
			// At rest the indicator plays 19 for page 0 and 20 for page 1. During a slide the
			// mapping is inverted, which with only two pages shows the page being slid to.
			if (this.mDetailAnimDir == 0)
			{
				if (this.mDetailActivePage == 0)
				{
					this.detail_ind_spr.PlayAnim(19);
				}
				else
				{
					this.detail_ind_spr.PlayAnim(20);
				}
			}
			else if (this.mDetailActivePage != 0)
			{
				this.detail_ind_spr.PlayAnim(19);
			}
			else
			{
				this.detail_ind_spr.PlayAnim(20);
			}
			if (this.mDetailAnimDir == 0)
			{
				// While dragging, the sign of mDetailXofs picks the neighbour. A non-negative
				// offset exposes the previous page on the left at Xofs-564, and a negative offset
				// exposes the next page on the right at Xofs+564. Page indices wrap, so page 0's
				// previous page is 1 and page 1's next page is 0.
				if (this.mDetailDrugf)
				{
					if (this.mDetailXofs >= 0f)
					{
						int num6 = this.mDetailActivePage - 1;
						if (num6 < 0)
						{
							num6 = 1;
						}
						// Page background animations are the page number plus 23 when isJP is set
						// and plus 39 otherwise, so page 1 plays 24 or 40.
						this.detailpage_spr[0].PlayAnim(this.mDetailActivePage + ((!this.isJP) ? 39 : 23));
						this.detailpage_spr[1].PlayAnim(num6 + ((!this.isJP) ? 39 : 23));
						// Every widget on a page adds its fixed layout x to the same Xofs used for
						// that page's background, so it moves with its page.
						this.detailpage_spr[0].transform.position = this.calcoffset(new Vector3(this.mDetailXofs - 6f, 398f, this.maskeditem_distance));
						this.detailpage_spr[1].transform.position = this.calcoffset(new Vector3(this.mDetailXofs - 564f - 6f, 398f, this.maskeditem_distance));
						this.detailpage_spr[0].Hide(false);
						this.detailpage_spr[1].Hide(false);
						// With page 0 active, its buttons and item rows follow Xofs, while page
						// 1's info and best-time texts ride on the left neighbour at Xofs-564.
						if (this.mDetailActivePage == 0)
						{
							this.defaultbtn_spr.transform.position = this.calcoffset(new Vector3(this.mDetailXofs + 394f, 406f, 18.999f));
							this.dropratebtn_spr.transform.position = this.calcoffset(new Vector3(this.mDetailXofs + 242f, 406f, 18.999f));
							this.infotext.transform.position = this.calcoffset(new Vector3(this.mDetailXofs - 564f + 30f - this.mainframe_distance, 434f + this.langtextofsy, 18.999f));
							this.besttimetext.transform.position = this.calcoffset(new Vector3(this.mDetailXofs - 564f + 532f, 554f + this.langtextofsy, 18.999f));
							for (int i = 0; i < 4; i++)
							{
								// Item rows start at y 458 (466 minus 8) and step 32, giving 458,
								// 490, 522 and 554 before langtextofsy is added.
								this.getitemtext[i].transform.position = this.calcoffset(new Vector3(this.mDetailXofs - 6f + 148f, (float)(466 + i * 32 - 8) + this.langtextofsy, 18.999f));
								this.getitemtext[i].Hide(false);
								this.persenttext[i].transform.position = this.calcoffset(new Vector3(this.mDetailXofs - 6f + 532f + this.mainframe_distance, (float)(466 + i * 32 - 8) + this.langtextofsy, 18.999f));
								this.persenttext[i].Hide(false);
							}
							this.dropratetext.transform.position = this.calcoffset(new Vector3(this.mDetailXofs - 6f + 234f, 410f + this.langtextofsy, 18.999f));
						}
						else
						{
							// With page 1 active the roles swap: page 0 widgets are shifted by
							// -564 and page 1 widgets follow Xofs.
							this.defaultbtn_spr.transform.position = this.calcoffset(new Vector3(this.mDetailXofs - 564f + 394f, 406f, 18.999f));
							this.dropratebtn_spr.transform.position = this.calcoffset(new Vector3(this.mDetailXofs - 564f + 242f, 406f, 18.999f));
							this.infotext.transform.position = this.calcoffset(new Vector3(this.mDetailXofs + 30f - this.mainframe_distance, 434f + this.langtextofsy, 18.999f));
							this.besttimetext.transform.position = this.calcoffset(new Vector3(this.mDetailXofs - 6f + 532f, 554f + this.langtextofsy, 18.999f));
							for (int j = 0; j < 4; j++)
							{
								this.getitemtext[j].transform.position = this.calcoffset(new Vector3(this.mDetailXofs - 564f - 6f + 148f, (float)(466 + j * 32 - 8) + this.langtextofsy, 18.999f));
								this.getitemtext[j].Hide(false);
								this.persenttext[j].transform.position = this.calcoffset(new Vector3(this.mDetailXofs - 564f - 6f + 532f + this.mainframe_distance, (float)(466 + j * 32 - 8) + this.langtextofsy, 18.999f));
								this.persenttext[j].Hide(false);
								this.dropratetext.transform.position = this.calcoffset(new Vector3(this.mDetailXofs - 564f - 6f + 234f, 410f + this.langtextofsy, 18.999f));
							}
						}
						// Every widget of both pages is shown while dragging, since either page
						// can be partly on screen.
						this.defaultbtn_spr.Hide(false);
						this.dropratebtn_spr.Hide(false);
						this.infotext.Hide(false);
						this.dropratetext.Hide(false);
						this.besttimetext.Hide(false);
					}
					else
					{
						// With a negative drag the next page enters from the right, so neighbour
						// widgets get +564 instead of -564.
						int num7 = this.mDetailActivePage + 1;
						if (num7 > 1)
						{
							num7 = 0;
						}
						this.detailpage_spr[0].PlayAnim(this.mDetailActivePage + ((!this.isJP) ? 39 : 23));
						this.detailpage_spr[1].PlayAnim(num7 + ((!this.isJP) ? 39 : 23));
						this.detailpage_spr[0].transform.position = this.calcoffset(new Vector3(this.mDetailXofs - 6f, 398f, this.maskeditem_distance));
						this.detailpage_spr[1].transform.position = this.calcoffset(new Vector3(this.mDetailXofs + 564f - 6f, 398f, this.maskeditem_distance));
						this.detailpage_spr[0].Hide(false);
						this.detailpage_spr[1].Hide(false);
						if (this.mDetailActivePage == 0)
						{
							this.defaultbtn_spr.transform.position = this.calcoffset(new Vector3(this.mDetailXofs + 394f, 406f, 18.999f));
							this.dropratebtn_spr.transform.position = this.calcoffset(new Vector3(this.mDetailXofs + 242f, 406f, 18.999f));
							this.infotext.transform.position = this.calcoffset(new Vector3(this.mDetailXofs + 564f + 30f - this.mainframe_distance, 434f + this.langtextofsy, 18.999f));
							this.besttimetext.transform.position = this.calcoffset(new Vector3(this.mDetailXofs + 564f + 532f, 554f + this.langtextofsy, 18.999f));
							for (int k = 0; k < 4; k++)
							{
								this.getitemtext[k].transform.position = this.calcoffset(new Vector3(this.mDetailXofs - 6f + 148f, (float)(466 + k * 32 - 8) + this.langtextofsy, 18.999f));
								this.getitemtext[k].Hide(false);
								this.persenttext[k].transform.position = this.calcoffset(new Vector3(this.mDetailXofs - 6f + 532f + this.mainframe_distance, (float)(466 + k * 32 - 8) + this.langtextofsy, 18.999f));
								this.persenttext[k].Hide(false);
							}
							this.dropratetext.transform.position = this.calcoffset(new Vector3(this.mDetailXofs - 6f + 234f, 410f + this.langtextofsy, 18.999f));
						}
						else
						{
							this.defaultbtn_spr.transform.position = this.calcoffset(new Vector3(this.mDetailXofs + 564f + 394f, 406f, 18.999f));
							this.dropratebtn_spr.transform.position = this.calcoffset(new Vector3(this.mDetailXofs + 564f + 242f, 406f, 18.999f));
							this.infotext.transform.position = this.calcoffset(new Vector3(this.mDetailXofs + 30f - this.mainframe_distance, 434f + this.langtextofsy, 18.999f));
							this.besttimetext.transform.position = this.calcoffset(new Vector3(this.mDetailXofs - 6f + 532f, 554f + this.langtextofsy, 18.999f));
							for (int l = 0; l < 4; l++)
							{
								this.getitemtext[l].transform.position = this.calcoffset(new Vector3(this.mDetailXofs + 564f - 6f + 148f, (float)(466 + l * 32 - 8) + this.langtextofsy, 18.999f));
								this.getitemtext[l].Hide(false);
								this.persenttext[l].transform.position = this.calcoffset(new Vector3(this.mDetailXofs + 564f - 6f + 532f + this.mainframe_distance, (float)(466 + l * 32 - 8) + this.langtextofsy, 18.999f));
								this.persenttext[l].Hide(false);
							}
							this.dropratetext.transform.position = this.calcoffset(new Vector3(this.mDetailXofs + 564f - 6f + 234f, 410f + this.langtextofsy, 18.999f));
						}
						this.defaultbtn_spr.Hide(false);
						this.dropratebtn_spr.Hide(false);
						this.infotext.Hide(false);
						this.dropratetext.Hide(false);
						this.besttimetext.Hide(false);
					}
				}
				else if (this.mDetailXofs > 0f)
				{
					int num8 = this.mDetailActivePage - 1;
					if (num8 < 0)
					{
						num8 = 1;
					}
					this.detailpage_spr[0].PlayAnim(this.mDetailActivePage + ((!this.isJP) ? 39 : 23));
					this.detailpage_spr[1].PlayAnim(num8 + ((!this.isJP) ? 39 : 23));
					this.detailpage_spr[0].transform.position = this.calcoffset(new Vector3(this.mDetailXofs - 6f, 398f, this.maskeditem_distance));
					this.detailpage_spr[1].transform.position = this.calcoffset(new Vector3(this.mDetailXofs - 564f - 6f, 398f, this.maskeditem_distance));
					this.detailpage_spr[0].Hide(false);
					this.detailpage_spr[1].Hide(false);
					if (this.mDetailActivePage == 0)
					{
						this.defaultbtn_spr.transform.position = this.calcoffset(new Vector3(this.mDetailXofs + 394f, 406f, 18.999f));
						this.dropratebtn_spr.transform.position = this.calcoffset(new Vector3(this.mDetailXofs + 242f, 406f, 18.999f));
						this.infotext.transform.position = this.calcoffset(new Vector3(this.mDetailXofs - 564f + 30f - this.mainframe_distance, 434f + this.langtextofsy, 18.999f));
						this.besttimetext.transform.position = this.calcoffset(new Vector3(this.mDetailXofs - 564f + 532f, 554f + this.langtextofsy, 18.999f));
						for (int m = 0; m < 4; m++)
						{
							this.getitemtext[m].transform.position = this.calcoffset(new Vector3(this.mDetailXofs - 6f + 148f, (float)(466 + m * 32 - 8) + this.langtextofsy, 18.999f));
							this.getitemtext[m].Hide(false);
							this.persenttext[m].transform.position = this.calcoffset(new Vector3(this.mDetailXofs - 6f + 532f + this.mainframe_distance, (float)(466 + m * 32 - 8) + this.langtextofsy, 18.999f));
							this.persenttext[m].Hide(false);
							this.dropratetext.transform.position = this.calcoffset(new Vector3(this.mDetailXofs - 6f + 234f, 410f + this.langtextofsy, 18.999f));
						}
					}
					else
					{
						this.defaultbtn_spr.transform.position = this.calcoffset(new Vector3(this.mDetailXofs - 564f + 394f, 406f, 18.999f));
						this.dropratebtn_spr.transform.position = this.calcoffset(new Vector3(this.mDetailXofs - 564f + 242f, 406f, 18.999f));
						this.infotext.transform.position = this.calcoffset(new Vector3(this.mDetailXofs + 30f - this.mainframe_distance, 434f + this.langtextofsy, 18.999f));
						this.besttimetext.transform.position = this.calcoffset(new Vector3(this.mDetailXofs - 6f + 532f, 554f + this.langtextofsy, 18.999f));
						for (int n = 0; n < 4; n++)
						{
							this.getitemtext[n].transform.position = this.calcoffset(new Vector3(this.mDetailXofs - 564f - 6f + 148f, (float)(466 + n * 32 - 8) + this.langtextofsy, 18.999f));
							this.getitemtext[n].Hide(false);
							this.persenttext[n].transform.position = this.calcoffset(new Vector3(this.mDetailXofs - 564f - 6f + 532f + this.mainframe_distance, (float)(466 + n * 32 - 8) + this.langtextofsy, 18.999f));
							this.persenttext[n].Hide(false);
						}
						this.dropratetext.transform.position = this.calcoffset(new Vector3(this.mDetailXofs - 564f - 6f + 234f, 410f + this.langtextofsy, 18.999f));
					}
					this.defaultbtn_spr.Hide(false);
					this.dropratebtn_spr.Hide(false);
					this.infotext.Hide(false);
					this.dropratetext.Hide(false);
					this.besttimetext.Hide(false);
					this.mDetailXofs -= 42.666668f;
					// On reaching rest, mOnAnimation is cleared. The page-change sound plays only
					// if isflicked was set, and isflicked is cleared so the sound plays once.
					if (this.mDetailXofs < 0f)
					{
						this.mDetailXofs = 0f;
						this.mOnAnimation = false;
						if (this.isflicked)
						{
							this.isflicked = false;
							SoundManager.PlaySE(SoundManager.eSELabel.SE_UI_pagechange, false);
						}
					}
				}
				else if (this.mDetailXofs < 0f)
				{
					int num9 = this.mDetailActivePage + 1;
					if (num9 > 1)
					{
						num9 = 0;
					}
					this.detailpage_spr[0].PlayAnim(this.mDetailActivePage + ((!this.isJP) ? 39 : 23));
					this.detailpage_spr[1].PlayAnim(num9 + ((!this.isJP) ? 39 : 23));
					this.detailpage_spr[0].transform.position = this.calcoffset(new Vector3(this.mDetailXofs - 6f, 398f, this.maskeditem_distance));
					this.detailpage_spr[1].transform.position = this.calcoffset(new Vector3(this.mDetailXofs + 564f - 6f, 398f, this.maskeditem_distance));
					this.detailpage_spr[0].Hide(false);
					this.detailpage_spr[1].Hide(false);
					if (this.mDetailActivePage == 0)
					{
						this.defaultbtn_spr.transform.position = this.calcoffset(new Vector3(this.mDetailXofs + 394f, 406f, 18.999f));
						this.dropratebtn_spr.transform.position = this.calcoffset(new Vector3(this.mDetailXofs + 242f, 406f, 18.999f));
						this.infotext.transform.position = this.calcoffset(new Vector3(this.mDetailXofs + 564f + 30f - this.mainframe_distance, 434f + this.langtextofsy, 18.999f));
						this.besttimetext.transform.position = this.calcoffset(new Vector3(this.mDetailXofs + 564f + 532f, 554f + this.langtextofsy, 18.999f));
						for (int num10 = 0; num10 < 4; num10++)
						{
							this.getitemtext[num10].transform.position = this.calcoffset(new Vector3(this.mDetailXofs - 6f + 148f, (float)(466 + num10 * 32 - 8) + this.langtextofsy, 18.999f));
							this.getitemtext[num10].Hide(false);
							this.persenttext[num10].transform.position = this.calcoffset(new Vector3(this.mDetailXofs - 6f + 532f + this.mainframe_distance, (float)(466 + num10 * 32 - 8) + this.langtextofsy, 18.999f));
							this.persenttext[num10].Hide(false);
						}
						this.dropratetext.transform.position = this.calcoffset(new Vector3(this.mDetailXofs - 6f + 234f, 410f + this.langtextofsy, 18.999f));
					}
					else
					{
						this.defaultbtn_spr.transform.position = this.calcoffset(new Vector3(this.mDetailXofs + 564f + 394f, 406f, 18.999f));
						this.dropratebtn_spr.transform.position = this.calcoffset(new Vector3(this.mDetailXofs + 564f + 242f, 406f, 18.999f));
						this.infotext.transform.position = this.calcoffset(new Vector3(this.mDetailXofs + 30f - this.mainframe_distance, 434f + this.langtextofsy, 18.999f));
						this.besttimetext.transform.position = this.calcoffset(new Vector3(this.mDetailXofs - 6f + 532f, 554f + this.langtextofsy, 18.999f));
						for (int num11 = 0; num11 < 4; num11++)
						{
							this.getitemtext[num11].transform.position = this.calcoffset(new Vector3(this.mDetailXofs + 564f - 6f + 148f, (float)(466 + num11 * 32 - 8) + this.langtextofsy, 18.999f));
							this.getitemtext[num11].Hide(false);
							this.persenttext[num11].transform.position = this.calcoffset(new Vector3(this.mDetailXofs + 564f - 6f + 532f + this.mainframe_distance, (float)(466 + num11 * 32 - 8) + this.langtextofsy, 18.999f));
							this.persenttext[num11].Hide(false);
						}
						this.dropratetext.transform.position = this.calcoffset(new Vector3(this.mDetailXofs + 564f - 6f + 234f, 410f + this.langtextofsy, 18.999f));
					}
					this.defaultbtn_spr.Hide(false);
					this.dropratebtn_spr.Hide(false);
					this.infotext.Hide(false);
					this.dropratetext.Hide(false);
					this.besttimetext.Hide(false);
					this.mDetailXofs += 42.666668f;
					if (this.mDetailXofs > 0f)
					{
						this.mDetailXofs = 0f;
						this.mOnAnimation = false;
						if (this.isflicked)
						{
							this.isflicked = false;
							SoundManager.PlaySE(SoundManager.eSELabel.SE_UI_pagechange, false);
						}
					}
				}
				else
				{
					this.detailpage_spr[0].PlayAnim(this.mDetailActivePage + ((!this.isJP) ? 39 : 23));
					this.detailpage_spr[0].transform.position = this.calcoffset(new Vector3(-6f, 398f, this.maskeditem_distance));
					this.detailpage_spr[0].Hide(false);
					this.detailpage_spr[1].Hide(true);
					if (this.mDetailActivePage == 0)
					{
						this.defaultbtn_spr.transform.position = this.calcoffset(new Vector3(394f, 406f, 18.999f));
						this.dropratebtn_spr.transform.position = this.calcoffset(new Vector3(242f, 406f, 18.999f));
						this.defaultbtn_spr.Hide(false);
						this.dropratebtn_spr.Hide(false);
						this.infotext.Hide(true);
						this.besttimetext.Hide(true);
						for (int num12 = 0; num12 < 4; num12++)
						{
							this.getitemtext[num12].transform.position = this.calcoffset(new Vector3(142f, (float)(466 + num12 * 32 - 8) + this.langtextofsy, 18.999f));
							this.getitemtext[num12].Hide(false);
							this.persenttext[num12].transform.position = this.calcoffset(new Vector3(542f, (float)(466 + num12 * 32 - 8) + this.langtextofsy, 18.999f));
							this.persenttext[num12].Hide(false);
						}
						this.dropratetext.transform.position = this.calcoffset(new Vector3(this.mDetailXofs - 6f + 234f, 410f + this.langtextofsy, 18.999f));
						this.dropratetext.Hide(false);
					}
					else
					{
						this.defaultbtn_spr.Hide(true);
						this.dropratebtn_spr.Hide(true);
						// At rest, infotext goes to floating_distance instead of the 30 minus
						// mainframe_distance used while moving. besttimetext goes to 526, which
						// equals -6 plus 532 from the moving layout.
						this.infotext.transform.position = this.calcoffset(new Vector3(this.floating_distance, 434f + this.langtextofsy, 18.999f));
						this.infotext.Hide(false);
						this.besttimetext.transform.position = this.calcoffset(new Vector3(526f, 554f + this.langtextofsy, 18.999f));
						this.besttimetext.Hide(false);
						for (int num13 = 0; num13 < 4; num13++)
						{
							this.getitemtext[num13].Hide(true);
							this.persenttext[num13].Hide(true);
						}
						this.dropratetext.Hide(true);
					}
				}
			}
			else if (this.mDetailAnimDir == 1)
			{
				int num14 = this.mDetailActivePage + 1;
				if (num14 > 1)
				{
					num14 = 0;
				}
				this.detailpage_spr[0].PlayAnim(this.mDetailActivePage + ((!this.isJP) ? 39 : 23));
				this.detailpage_spr[1].PlayAnim(num14 + ((!this.isJP) ? 39 : 23));
				this.detailpage_spr[0].transform.position = this.calcoffset(new Vector3(this.mDetailXofs - 6f, 398f, this.maskeditem_distance));
				this.detailpage_spr[1].transform.position = this.calcoffset(new Vector3(this.mDetailXofs + 564f - 6f, 398f, this.maskeditem_distance));
				this.detailpage_spr[0].Hide(false);
				this.detailpage_spr[1].Hide(false);
				if (this.mDetailActivePage == 0)
				{
					this.defaultbtn_spr.transform.position = this.calcoffset(new Vector3(this.mDetailXofs + 394f, 406f, 18.999f));
					this.dropratebtn_spr.transform.position = this.calcoffset(new Vector3(this.mDetailXofs + 242f, 406f, 18.999f));
					this.infotext.transform.position = this.calcoffset(new Vector3(this.mDetailXofs + 564f + 30f - this.mainframe_distance, 434f + this.langtextofsy, 18.999f));
					this.besttimetext.transform.position = this.calcoffset(new Vector3(this.mDetailXofs + 564f + 532f, 554f + this.langtextofsy, 18.999f));
					for (int num15 = 0; num15 < 4; num15++)
					{
						this.getitemtext[num15].transform.position = this.calcoffset(new Vector3(this.mDetailXofs - 6f + 148f, (float)(466 + num15 * 32 - 8) + this.langtextofsy, 18.999f));
						this.getitemtext[num15].Hide(false);
						this.persenttext[num15].transform.position = this.calcoffset(new Vector3(this.mDetailXofs - 6f + 532f + this.mainframe_distance, (float)(466 + num15 * 32 - 8) + this.langtextofsy, 18.999f));
						this.persenttext[num15].Hide(false);
					}
					this.dropratetext.transform.position = this.calcoffset(new Vector3(this.mDetailXofs - 6f + 234f, 410f + this.langtextofsy, 18.999f));
				}
				else
				{
					this.defaultbtn_spr.transform.position = this.calcoffset(new Vector3(this.mDetailXofs + 564f + 394f, 406f, 18.999f));
					this.dropratebtn_spr.transform.position = this.calcoffset(new Vector3(this.mDetailXofs + 564f + 242f, 406f, 18.999f));
					this.infotext.transform.position = this.calcoffset(new Vector3(this.mDetailXofs + 30f - this.mainframe_distance, 434f + this.langtextofsy, 18.999f));
					this.besttimetext.transform.position = this.calcoffset(new Vector3(this.mDetailXofs - 6f + 532f, 554f + this.langtextofsy, 18.999f));
					for (int num16 = 0; num16 < 4; num16++)
					{
						this.getitemtext[num16].transform.position = this.calcoffset(new Vector3(this.mDetailXofs + 564f - 6f + 148f, (float)(466 + num16 * 32 - 8) + this.langtextofsy, 18.999f));
						this.getitemtext[num16].Hide(false);
						this.persenttext[num16].transform.position = this.calcoffset(new Vector3(this.mDetailXofs + 564f - 6f + 532f + this.mainframe_distance, (float)(466 + num16 * 32 - 8) + this.langtextofsy, 18.999f));
						this.persenttext[num16].Hide(false);
					}
					this.dropratetext.transform.position = this.calcoffset(new Vector3(this.mDetailXofs + 564f - 6f + 234f, 410f + this.langtextofsy, 18.999f));
				}
				this.defaultbtn_spr.Hide(false);
				this.dropratebtn_spr.Hide(false);
				this.infotext.Hide(false);
				this.dropratetext.Hide(false);
				this.besttimetext.Hide(false);
			}
			else if (this.mDetailAnimDir == -1)
			{
				int num17 = this.mDetailActivePage - 1;
				if (num17 < 0)
				{
					num17 = 1;
				}
				this.detailpage_spr[0].PlayAnim(this.mDetailActivePage + ((!this.isJP) ? 39 : 23));
				this.detailpage_spr[1].PlayAnim(num17 + ((!this.isJP) ? 39 : 23));
				this.detailpage_spr[0].transform.position = this.calcoffset(new Vector3(this.mDetailXofs - 6f, 398f, this.maskeditem_distance));
				this.detailpage_spr[1].transform.position = this.calcoffset(new Vector3(this.mDetailXofs - 564f - 6f, 398f, this.maskeditem_distance));
				this.detailpage_spr[0].Hide(false);
				this.detailpage_spr[1].Hide(false);
				if (this.mDetailActivePage == 0)
				{
					this.defaultbtn_spr.transform.position = this.calcoffset(new Vector3(this.mDetailXofs + 394f, 406f, 18.999f));
					this.dropratebtn_spr.transform.position = this.calcoffset(new Vector3(this.mDetailXofs + 242f, 406f, 18.999f));
					this.infotext.transform.position = this.calcoffset(new Vector3(this.mDetailXofs - 564f + 30f - this.mainframe_distance, 434f + this.langtextofsy, 18.999f));
					this.besttimetext.transform.position = this.calcoffset(new Vector3(this.mDetailXofs - 564f + 532f, 554f + this.langtextofsy, 18.999f));
					for (int num18 = 0; num18 < 4; num18++)
					{
						this.getitemtext[num18].transform.position = this.calcoffset(new Vector3(this.mDetailXofs - 6f + 148f, (float)(466 + num18 * 32 - 8) + this.langtextofsy, 18.999f));
						this.getitemtext[num18].Hide(false);
						this.persenttext[num18].transform.position = this.calcoffset(new Vector3(this.mDetailXofs - 6f + 532f + this.mainframe_distance, (float)(466 + num18 * 32 - 8) + this.langtextofsy, 18.999f));
						this.persenttext[num18].Hide(false);
					}
					this.dropratetext.transform.position = this.calcoffset(new Vector3(this.mDetailXofs - 6f + 234f, 410f + this.langtextofsy, 18.999f));
				}
				else
				{
					this.defaultbtn_spr.transform.position = this.calcoffset(new Vector3(this.mDetailXofs - 564f + 394f, 406f, 18.999f));
					this.dropratebtn_spr.transform.position = this.calcoffset(new Vector3(this.mDetailXofs - 564f + 242f, 406f, 18.999f));
					this.infotext.transform.position = this.calcoffset(new Vector3(this.mDetailXofs + 30f - this.mainframe_distance, 434f + this.langtextofsy, 18.999f));
					this.besttimetext.transform.position = this.calcoffset(new Vector3(this.mDetailXofs - 6f + 532f, 554f + this.langtextofsy, 18.999f));
					for (int num19 = 0; num19 < 4; num19++)
					{
						this.getitemtext[num19].transform.position = this.calcoffset(new Vector3(this.mDetailXofs - 564f - 6f + 148f, (float)(466 + num19 * 32 - 8) + this.langtextofsy, 18.999f));
						this.getitemtext[num19].Hide(false);
						this.persenttext[num19].transform.position = this.calcoffset(new Vector3(this.mDetailXofs - 564f - 6f + 532f + this.mainframe_distance, (float)(466 + num19 * 32 - 8) + this.langtextofsy, 18.999f));
						this.persenttext[num19].Hide(false);
					}
					this.dropratetext.transform.position = this.calcoffset(new Vector3(this.mDetailXofs - 564f - 6f + 234f, 410f + this.langtextofsy, 18.999f));
				}
				this.defaultbtn_spr.Hide(false);
				this.dropratebtn_spr.Hide(false);
				this.infotext.Hide(false);
				this.dropratetext.Hide(false);
				this.besttimetext.Hide(false);
			}
		}
		// The offset advances after the layout above, so the widgets drawn in a call use the
		// offset from before that call's step.
		if (this.mDetailAnimDir != 0)
		{
			if (this.mDetailAnimDir == 1)
			{
				// The slide moves 2560 units per second. At 60 frames a second each step is about
				// 42.67, so 13 steps reach 554.67 and the 14th crosses the 564-unit page width.
				this.mDetailXofs -= 2560f * Time.deltaTime;
				if (this.mDetailXofs <= -564f)
				{
					// Once a full page width is crossed, the active page moves forward with wrap,
					// from 1 to 0. The offset resets to 0 and the direction clears, so the next
					// call takes the rest layout.
					this.mDetailActivePage++;
					if (this.mDetailActivePage > 1)
					{
						this.mDetailActivePage = 0;
					}
					this.mDetailXofs = 0f;
					this.mDetailAnimDir = 0;
					this.mOnAnimation = false;
					if (this.isflicked)
					{
						this.isflicked = false;
						SoundManager.PlaySE(SoundManager.eSELabel.SE_UI_pagechange, false);
					}
				}
			}
			else
			{
				// Any nonzero direction other than 1 takes this branch. The offset grows until it
				// reaches 564, and then the active page steps back, wrapping from 0 to 1.
				this.mDetailXofs += 2560f * Time.deltaTime;
				if (this.mDetailXofs >= 564f)
				{
					this.mDetailActivePage--;
					if (this.mDetailActivePage < 0)
					{
						this.mDetailActivePage = 1;
					}
					this.mDetailXofs = 0f;
					this.mDetailAnimDir = 0;
					this.mOnAnimation = false;
					if (this.isflicked)
					{
						this.isflicked = false;
						SoundManager.PlaySE(SoundManager.eSELabel.SE_UI_pagechange, false);
					}
				}
			}
		}
	}
}
