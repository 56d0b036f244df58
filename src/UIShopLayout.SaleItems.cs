/*
 * Builds the shop's item detail panel and visible sale list from the shared Sh_Work state, and
 * applies a purchase. S_ItemInfoUpdate reads the saleLst entry at Sh_Work.lastLstID and writes
 * name, stats, help and quest requirement text into the detailtext slots according to item type.
 * S_ListDataUpdate copies a window of saleLst into the 14 pst rows and sets each row's price plate
 * and ability icon. S_SaleItemBuy charges the price of pst[lastPosID], advances the cast gauge and
 * level, sets quest flags and the sequence, then calls both update methods so the panel and list
 * match the new state. calcoffset turns layout coordinates into the positions used for the text
 * and sprites.
 */
using System;
using UnityEngine;

#pragma warning disable 0109

public partial class UIShopLayout : MonoBehaviour
{
    /// <summary>
    /// Rebuilds the detail panel for the saleLst entry at Sh_Work.lastLstID. The message ID is
    /// cleared and flag bit 0x40 is set before the range check, so both happen even when nothing
    /// else is drawn. All 24 text slots are blanked first, and then each item type fills its own
    /// subset. Slot positions differ by type: quest requirements start at detailtext[15] for
    /// badges, detailtext[9] for equipment, detailtext[4] for food and detailtext[2] for treasures.
    /// </summary>
    public void S_ItemInfoUpdate()
    {
        this.Sh_Work.mesID = 0;
        this.Sh_Work.flg |= 0x40;
        // An index at or beyond saleLstNum leaves the panel exactly as the previous call drew it.
        if (this.Sh_Work.lastLstID >= this.Sh_Work.saleLstNum)
        {
            return;
        }

        ushort itemType = this.Sh_Work.saleLst[(int)this.Sh_Work.lastLstID].type;
        // The global item id is converted into the per-type index. Every name, help and parameter
        // table lookup below uses this index.
        ushort typeItemIndex = (ushort)Item.ItemParam.GetTypeItemIndex(this.Sh_Work.saleLst[(int)this.Sh_Work.lastLstID].id);
        bool quest = this.Sh_Work.saleLst[(int)this.Sh_Work.lastLstID].quest;
        // textTab is the page being shown. Page layouts come from detailwindowanim rows chosen by
        // type, so a type change returns to page 0. When only the quest status changes, the tab is
        // kept unless it is past the non-quest page count. For example, with detailwindownum 2 and
        // tab 2 (the extra quest page), moving to a non-quest item of the same type resets the tab
        // to 0.
        if (itemType != this.detaillasttype)
        {
            this.Sh_Work.textTab = 0;
            this.detaillasttype = itemType;
            this.detaillastisQuest = quest;
        }
        else if (quest != this.detaillastisQuest)
        {
            if (this.Sh_Work.textTab >= this.detailwindownum[(int)(itemType - 1)])
            {
                this.Sh_Work.textTab = 0;
            }

            this.detaillastisQuest = quest;
        }

        // The page count is the type's detailwindownum plus one when the entry is a quest. For
        // example, detailwindownum 2 with quest gives 3, which selects case 3 and animation 11 +
        // textTab.
        this.detailtotalpage = (int)(this.detailwindownum[(int)(itemType - 1)] + (quest ? 1 : 0));
        // Each page count from 2 to 5 has its own run of indicator animations, offset by the
        // current tab. A single page, or any count above five, uses one fixed animation.
        switch (this.detailtotalpage)
        {
            case 1:
                this.detail_ind_spr.PlayAnim(38);
                break;
            case 2:
                this.detail_ind_spr.PlayAnim(39 + (int)this.Sh_Work.textTab);
                break;
            case 3:
                this.detail_ind_spr.PlayAnim(11 + (int)this.Sh_Work.textTab);
                break;
            case 4:
                this.detail_ind_spr.PlayAnim(14 + (int)this.Sh_Work.textTab);
                break;
            case 5:
                this.detail_ind_spr.PlayAnim(18 + (int)this.Sh_Work.textTab);
                break;
            default:
                this.detail_ind_spr.PlayAnim(38);
                break;
        }

        this.detail_ind_spr.Hide(false);
        // The window background animation comes from detailwindowanim[type - 1, textTab], so it
        // changes with both the item type and the page. Type 0 hides the window.
        if (itemType > 0)
        {
            this.detailwindow_spr[0].PlayAnim((int)this.detailwindowanim[(int)(itemType - 1), (int)this.Sh_Work.textTab]);
            // Layout coordinates go through calcoffset so that the scale and centring match the
            // other panel elements.
            this.detailwindow_spr[0].transform.position = this.calcoffset(new Vector3(-6f, 362f, 17.049f));
            this.detailwindow_spr[0].Hide(false);
        }
        else
        {
            this.detailwindow_spr[0].Hide(true);
        }

        // The owned count is read from ParameterUtility by the entry's global id, not the per-type
        // index.
        this.detailownnumtext.Text =
            "[#000000]" +
            ParameterUtility.GetItemNum(this.Sh_Work.saleLst[(int)this.Sh_Work.lastLstID].id).ToString();
        this.detailownnumtext.Hide(false);
        // Quest entries show a fixed system message in place of a price. Other entries show the
        // price formatted by commatext.
        if (quest)
        {
            this.detailpricetext.Text = "[#000000]" + MENU_SYSTEM_.GetMessage(27);
        }
        else
        {
            this.detailpricetext.Text = "[#000000]" +
                                        commatext(
                                            this.Sh_Work.saleLst[(int)this.Sh_Work.lastLstID].price);
        }

        // The vertical position includes langtextofsy, the same language-dependent shift used for
        // the cast level and gauge percentage text.
        this.detailpricetext.transform.position = this.calcoffset(new Vector3(288f,
                                                                              250f + UIShopLayout.langtextofsy,
                                                                              15f));
        this.detailpricetext.Hide(false);
        // Slots are emptied and hidden so that text from a previously shown item type cannot
        // remain in slots the new type does not fill. Below, this method only assigns Text and
        // does not unhide these slots.
        for (int i = 0; i < 24; i++)
        {
            this.detailtext[i].Text = string.Empty;
            this.detailtext[i].Hide(true);
        }

        string message = string.Empty;
        // Each case writes its slots in a fixed layout. The default case covers any other type
        // value: it hides the name and leaves every slot blank from the loop above.
        switch ((Item.eItemType)itemType)
        {
            // Badge layout: slots 0 to 4 hold brand, power, attack or recovery, gauge and trigger;
            // slots 5 to 7 hold help text; slots 8 to 14 hold the seven mbsPrm values; slots 15 to
            // 23 hold up to three quest requirements.
            case Item.eItemType.Badge:
                this.detailnametext.Text = "[#000000]" + MENU_BDGNAME_.GetMessage(0 + typeItemIndex);
                this.detailnametext.Hide(false);
                // Brand values below 13 index MENU_BRAND_ directly. Any value of 13 or higher
                // falls back to message 14.
                if ((int)BadgeParam.GetBadgeData((int)typeItemIndex).Brand < 13)
                {
                    this.detailtext[0].Text = "[#000000]" + MENU_BRAND_.GetMessage(0 +
                        (int)BadgeParam.GetBadgeData((int)typeItemIndex).Brand);
                }
                else
                {
                    this.detailtext[0].Text =
                        "[#000000]" + MENU_BRAND_.GetMessage(14);
                }

                // Priority order: a psychic name if PsychicsID is not None; otherwise message 27
                // when AbilityID is 9999; otherwise the ability name indexed by AbilityID.
                if (BadgeParam.GetBadgeData((int)typeItemIndex).PsychicsID != BadgeParam.ePsychicsType.None)
                {
                    this.detailtext[1].Text = "[#000000]" + MENU_BDGPSY_.GetMessage(0 +
                        (int)BadgeParam.GetBadgeData((int)typeItemIndex).PsychicsID);
                }
                else if (BadgeParam.GetBadgeData((int)typeItemIndex).AbilityID == 9999)
                {
                    this.detailtext[1].Text =
                        "[#000000]" + MENU_SYSTEM_.GetMessage(27);
                }
                else
                {
                    this.detailtext[1].Text = "[#000000]" + MENU_ABILITYNAME_.GetMessage(0 +
                        BadgeParam.GetBadgeData((int)typeItemIndex).AbilityID);
                }

                // A positive recovery parameter takes precedence over attack and is printed
                // through message 265. A zero AttackBase shows message 57. Otherwise the inline
                // format receives the label message 4 and the limit computed from AttackBase and
                // AttackAdd with a third argument of 1.
                if (UIBadgeLayout.Global_GetBadgeRecoveryParam((int)typeItemIndex) > 0)
                {
                    this.detailtext[2].Text = "[#000000]" + UITextControl.Sprintf(
                                                  MENU_SYSTEM_.GetMessage(265),
                                                  new object[]
                                                  {
                                                      (uint)UIBadgeLayout.Global_GetBadgeRecoveryParam((int)typeItemIndex),
                                                  });
                }
                else if (BadgeParam.GetBadgeData((int)typeItemIndex).AttackBase == 0)
                {
                    this.detailtext[2].Text =
                        "[#000000]" + MENU_SYSTEM_.GetMessage(57);
                }
                else
                {
                    this.detailtext[2].Text = "[#000000]" + UITextControl.Sprintf("ÿÒ [#FF0000]ÿÐ",
                        new object[]
                        {
                            MENU_SYSTEM_.GetMessage(4),
                            (uint)UIBadgeLayout.S_GetLimit(
                                (ushort)BadgeParam.GetBadgeData((int)typeItemIndex).AttackBase,
                                (ushort)BadgeParam.GetBadgeData((int)typeItemIndex).AttackAdd, 1)
                        });
                }

                // Gauge types 0 and PAIR show message 57. NORMAL and STOCK show a count. Every
                // other type treats the computed limit as frames and splits it into two numbers.
                if ((int)BadgeParam.GetBadgeData((int)typeItemIndex).GaugeType == 0 ||
                    BadgeParam.GetBadgeData((int)typeItemIndex).GaugeType == BadgeParam.eBadgeGaugeType.PAIR)
                {
                    this.detailtext[3].Text =
                        "[#000000]" + MENU_SYSTEM_.GetMessage(57);
                }
                else if (BadgeParam.GetBadgeData((int)typeItemIndex).GaugeType ==
                         BadgeParam.eBadgeGaugeType.NORMAL ||
                         BadgeParam.GetBadgeData((int)typeItemIndex).GaugeType ==
                         BadgeParam.eBadgeGaugeType.STOCK)
                {
                    ushort gaugeLimit =
                        UIBadgeLayout.S_GetLimit(
                            (ushort)BadgeParam.GetBadgeData((int)typeItemIndex).GaugeBase,
                            (ushort)BadgeParam.GetBadgeData((int)typeItemIndex).GaugeAdd, 1);
                    // A limit of exactly 1 uses message 60 and any other value uses message 59, so
                    // the count wording can differ for one.
                    if (gaugeLimit == 1)
                    {
                        this.detailtext[3].Text = "[#000000]" + UITextControl.Sprintf(
                                                      MENU_SYSTEM_.GetMessage(60),
                                                      new object[]
                                                      {
                                                          (uint)gaugeLimit
                                                      });
                    }
                    else
                    {
                        this.detailtext[3].Text = "[#000000]" + UITextControl.Sprintf(
                                                      MENU_SYSTEM_.GetMessage(59),
                                                      new object[]
                                                      {
                                                          (uint)gaugeLimit
                                                      });
                    }
                }
                else
                {
                    ushort gaugeFrames =
                        UIBadgeLayout.S_GetLimit(
                            (ushort)BadgeParam.GetBadgeData((int)typeItemIndex).GaugeBase,
                            (ushort)BadgeParam.GetBadgeData((int)typeItemIndex).GaugeAdd, 1);
                    // The x and y of the returned Vector2 are each cast to uint, which drops any
                    // fractional part before printing through message 58.
                    Vector2 gaugeSplit = UIBadgeLayout.NumDivide2_frm((int)gaugeFrames);
                    this.detailtext[3].Text = "[#000000]" + UITextControl.Sprintf(
                                                  MENU_SYSTEM_.GetMessage(58),
                                                  new object[]
                                                  {
                                                      (uint)gaugeSplit.x,
                                                      (uint)gaugeSplit.y,
                                                  });
                }

                // A nonzero trigger selects its message from 32 + trigger, so trigger 1 gives
                // message 33. Zero shows message 27.
                if ((int)BadgeParam.GetBadgeData((int)typeItemIndex).PsychicsTrigger != 0)
                {
                    this.detailtext[4].Text = "[#000000]" + MENU_SYSTEM_.GetMessage(32 +
                        (int)BadgeParam.GetBadgeData((int)typeItemIndex).PsychicsTrigger);
                }
                else
                {
                    this.detailtext[4].Text =
                        "[#000000]" + MENU_SYSTEM_.GetMessage(27);
                }

                // Help strings that already begin with '[' carry their own color tag. The black
                // tag is prefixed only when the first character is something else. The same test
                // is repeated for every help and effect string below.
                message = MENU_BDGHELP1_.GetMessage(0 + typeItemIndex);

                if (message.ToCharArray()[0] == '[')
                {
                    this.detailtext[5].Text = message;
                }
                else
                {
                    this.detailtext[5].Text = "[#000000]" + message;
                }

                this.detailtext[6].Text =
                    "[#000000]" + MENU_BDGHELP2_.GetMessage(0 + typeItemIndex);
                this.detailtext[7].Text =
                    "[#000000]" + MENU_BDGHELPM_.GetMessage(0);
                // The seven mbsPrm values of the sale entry fill slots 8 to 14 in order, each with
                // a red color tag.
                for (int j = 0; j < 7; j++)
                {
                    this.detailtext[8 + j].Text = "[#FF0000]" + UITextControl.Sprintf("ÿÐ",
                        new object[]
                        {
                            (uint)this.Sh_Work.saleLst[(int)this.Sh_Work.lastLstID].mbsPrm[j]
                        });
                }

                // Each of up to three requirements uses one row across three columns: the name in
                // 15 + k, the needed count in 18 + k and the owned count in 21 + k. The name table
                // is chosen by GetItemType: 1 is badge, 2 is item, 3 is food, and any other value
                // reads treasure names. A needNum of 0 blanks the whole row.
                if (quest)
                {
                    for (int k = 0; k < 3; k++)
                    {
                        ushort needId = this.Sh_Work.saleLst[(int)this.Sh_Work.lastLstID].needID[k];
                        ushort needIndex = (ushort)Item.ItemParam.GetTypeItemIndex(needId);
                        ushort needType = (ushort)Item.ItemParam.GetItemType(needId);
                        ushort needNum = this.Sh_Work.saleLst[(int)this.Sh_Work.lastLstID].needNum[k];
                        // The owned count comes from Sh_Work, not from ParameterUtility as the
                        // panel's own-count line does.
                        ushort ownNum = this.Sh_Work.SH_GetItemNum_MstBdgItmLst(needId);
                        if (needNum != 0)
                        {
                            if ((int)needType == 1)
                            {
                                this.detailtext[15 + k].Text = "[#000000]" + UITextControl.Sprintf(
                                                                   MENU_SYSTEM_.GetMessage(237),
                                                                   new object[]
                                                                   {
                                                                       MENU_BDGNAME_.GetMessage(
                                                                           0 + needIndex)
                                                                   });
                            }
                            else if ((int)needType == 2)
                            {
                                this.detailtext[15 + k].Text = "[#000000]" + UITextControl.Sprintf(
                                                                   MENU_SYSTEM_.GetMessage(237),
                                                                   new object[]
                                                                   {
                                                                       MENU_ITEMNAME_.GetMessage(
                                                                           0 + needIndex)
                                                                   });
                            }
                            else if ((int)needType == 3)
                            {
                                this.detailtext[15 + k].Text = "[#000000]" + UITextControl.Sprintf(
                                                                   MENU_SYSTEM_.GetMessage(237),
                                                                   new object[]
                                                                   {
                                                                       MENU_FOODNAME_.GetMessage(
                                                                           0 + needIndex)
                                                                   });
                            }
                            else
                            {
                                this.detailtext[15 + k].Text = "[#000000]" + UITextControl.Sprintf(
                                                                   MENU_SYSTEM_.GetMessage(237),
                                                                   new object[]
                                                                   {
                                                                       MENU_TREASURENAME_.GetMessage(
                                                                           0 + needIndex)
                                                                   });
                            }

                            this.detailtext[18 + k].Text = "[#000000]" + UITextControl.Sprintf(
                                                               MENU_SYSTEM_.GetMessage(238),
                                                               new object[]
                                                               {
                                                                   (uint)needNum
                                                               });
                            // Message 240 is used only when the player owns fewer than needed. For
                            // example, needing 3 while owning 1 gives 240, and owning 3 or more
                            // gives 239.
                            if (needNum > ownNum)
                            {
                                this.detailtext[21 + k].Text = "[#000000]" + UITextControl.Sprintf(
                                                                   MENU_SYSTEM_.GetMessage(240),
                                                                   new object[]
                                                                   {
                                                                       (uint)ownNum
                                                                   });
                            }
                            else
                            {
                                this.detailtext[21 + k].Text = "[#000000]" + UITextControl.Sprintf(
                                                                   MENU_SYSTEM_.GetMessage(239),
                                                                   new object[]
                                                                   {
                                                                       (uint)ownNum
                                                                   });
                            }
                        }
                        else
                        {
                            this.detailtext[15 + k].Text = string.Empty;
                            this.detailtext[18 + k].Text = string.Empty;
                            this.detailtext[21 + k].Text = string.Empty;
                        }
                    }
                }

                break;
            // Equipment layout: slot 0 brand, 1 brave requirement, 2 to 4 attack, defence and HP,
            // 5 slot, 6 ability name, 7 item help, 8 ability help, and 9 to 17 quest requirements.
            // The brave icons are also set here.
            case Item.eItemType.Equip:
                this.detailnametext.Text = "[#000000]" + MENU_ITEMNAME_.GetMessage(0 + typeItemIndex);
                this.detailnametext.Hide(false);
                // The brand comes from the sale list entry's own brand field rather than from
                // equipment data. It uses the same fallback to message 14 for values of 13 and
                // above.
                if (this.Sh_Work.saleLst[(int)this.Sh_Work.lastLstID].brand < 13)
                {
                    this.detailtext[0].Text = "[#000000]" + MENU_BRAND_.GetMessage(0 +
                        this.Sh_Work.saleLst[(int)this.Sh_Work.lastLstID].brand);
                }
                else
                {
                    this.detailtext[0].Text =
                        "[#000000]" + MENU_BRAND_.GetMessage(14);
                }

                // This Brave value feeds both the text in slot 1 and every icon comparison below.
                int brave = Item.ItemParam.GetEquipData((int)typeItemIndex).Brave;
                this.detailtext[1].Text = "[#000000]" + UITextControl.Sprintf("ÿÒ [#FF0000]ÿÐ",
                    new object[]
                    {
                        MENU_SYSTEM_.GetMessage(10),
                        brave
                    });

                // Icons are packed into braveicon_spr from index 0 upward. partnerIcons maps
                // partner array index 0, 1 or 2 to its animation, and the player's own icon uses
                // 53. At most four icons can be filled (three partners plus the player), so
                // braveicon_spr needs at least four elements.
                int iconCount = 0;
                int[] partnerIcons = new int[]
                {
                    54,
                    55,
                    56
                };

                // With isclearflag set, all three partners are tested from index 2 down to 0.
                // Without it, only the current partner is tested.
                if (this.Sh_Work.isclearflag)
                {
                    for (int l = 2; l >= 0; l--)
                    {
                        // getbravemax combines the character's Brave with Neku.LevelMax. The icon
                        // appears when that result is at least the item's Brave.
                        if (getbravemax(
                                PlayerParam.GetPlayerParam.Partner.PartnerArray[l].Brave,
                                PlayerParam.GetPlayerParam.Neku.LevelMax) >= brave)
                        {
                            this.braveicon_spr[iconCount].gameObject.active = true;
                            this.braveicon_spr[iconCount++].PlayAnim(partnerIcons[l]);
                        }
                    }
                }
                else if ((int)PlayerParam.GetPlayerParam.Neku.Partner != 0 &&
                         getbravemax(
                             PlayerParam.GetPlayerParam.Partner.PartnerArray[
                                 (int)PlayerParam.GetPlayerParam.Neku.Partner - 1].Brave,
                             PlayerParam.GetPlayerParam.Neku.LevelMax) >= brave)
                {
                    // Neku.Partner is 1-based here and 0 skips the test. For example, a value of 2
                    // reads PartnerArray[1] and plays animation 55.
                    this.braveicon_spr[iconCount].gameObject.active = true;
                    this.braveicon_spr[iconCount++].PlayAnim(partnerIcons[(int)PlayerParam.GetPlayerParam.Neku.Partner - 1]);
                }

                // The player's own icon is tested last, so it lands after any partner icons.
                if (getbravemax(PlayerParam.GetPlayerParam.Neku.Brave,
                        PlayerParam.GetPlayerParam.Neku.LevelMax) >= brave)
                {
                    this.braveicon_spr[iconCount].gameObject.active = true;
                    this.braveicon_spr[iconCount++].PlayAnim(53);
                }

                // Every icon slot not filled above, up to index 3, is deactivated so that icons
                // from a previous item do not remain.
                while (iconCount < 4)
                {
                    this.braveicon_spr[iconCount++].gameObject.active = false;
                }

                // Stats use a three-way sign test: zero shows message 27, a positive value uses
                // message 29, and a negative value uses message 30 with the value negated so the
                // uint cast stays positive. For example, Attack -5 prints 5 through message 30.
                if (Item.ItemParam.GetEquipData((int)typeItemIndex).Attack == 0)
                {
                    this.detailtext[2].Text =
                        "[#000000]" + MENU_SYSTEM_.GetMessage(27);
                }
                else if (Item.ItemParam.GetEquipData((int)typeItemIndex).Attack > 0)
                {
                    this.detailtext[2].Text = "[#000000]" + UITextControl.Sprintf(
                                                  MENU_SYSTEM_.GetMessage(29),
                                                  new object[]
                                                  {
                                                      MENU_SYSTEM_.GetMessage(4),
                                                      (uint)Item.ItemParam.GetEquipData((int)typeItemIndex).Attack
                                                  });
                }
                else
                {
                    this.detailtext[2].Text = "[#000000]" + UITextControl.Sprintf(
                                                  MENU_SYSTEM_.GetMessage(30),
                                                  new object[]
                                                  {
                                                      MENU_SYSTEM_.GetMessage(4),
                                                      (uint)(-Item.ItemParam.GetEquipData((int)typeItemIndex).Attack)
                                                  });
                }

                // Defence follows the same zero, positive and negative rule as attack, with label
                // message 5.
                if (Item.ItemParam.GetEquipData((int)typeItemIndex).Defence == 0)
                {
                    this.detailtext[3].Text =
                        "[#000000]" + MENU_SYSTEM_.GetMessage(27);
                }
                else if (Item.ItemParam.GetEquipData((int)typeItemIndex).Defence > 0)
                {
                    this.detailtext[3].Text = "[#000000]" + UITextControl.Sprintf(
                                                  MENU_SYSTEM_.GetMessage(29),
                                                  new object[]
                                                  {
                                                      MENU_SYSTEM_.GetMessage(5),
                                                      (uint)Item.ItemParam.GetEquipData((int)typeItemIndex).Defence
                                                  });
                }
                else
                {
                    this.detailtext[3].Text = "[#000000]" + UITextControl.Sprintf(
                                                  MENU_SYSTEM_.GetMessage(30),
                                                  new object[]
                                                  {
                                                      MENU_SYSTEM_.GetMessage(5),
                                                      (uint)(-Item.ItemParam.GetEquipData((int)typeItemIndex).Defence)
                                                  });
                }

                // HP follows the same three-way rule with label message 6.
                if (Item.ItemParam.GetEquipData((int)typeItemIndex).HP == 0)
                {
                    this.detailtext[4].Text =
                        "[#000000]" + MENU_SYSTEM_.GetMessage(27);
                }
                else if (Item.ItemParam.GetEquipData((int)typeItemIndex).HP > 0)
                {
                    this.detailtext[4].Text = "[#000000]" + UITextControl.Sprintf(
                                                  MENU_SYSTEM_.GetMessage(29),
                                                  new object[]
                                                  {
                                                      MENU_SYSTEM_.GetMessage(6),
                                                      (uint)Item.ItemParam.GetEquipData((int)typeItemIndex).HP
                                                  });
                }
                else
                {
                    this.detailtext[4].Text = "[#000000]" + UITextControl.Sprintf(
                                                  MENU_SYSTEM_.GetMessage(30),
                                                  new object[]
                                                  {
                                                      MENU_SYSTEM_.GetMessage(6),
                                                      (uint)(-Item.ItemParam.GetEquipData((int)typeItemIndex).HP)
                                                  });
                }

                // The slot line joins label message 65 with message 66 + Slot, so Slot 0 gives
                // message 66.
                this.detailtext[5].Text = "[#000000]" + UITextControl.Sprintf("ÿÒÿÒ", new object[]
                {
                    MENU_SYSTEM_.GetMessage(65),
                    MENU_SYSTEM_.GetMessage(66 + (int)Item.ItemParam.GetEquipData((int)typeItemIndex).Slot)
                });
                // The sale entry's abl flag decides whether the equipment's ability name and help
                // are shown. When the flag is false, messages 194 and 195 fill slots 6 and 8
                // instead.
                if (this.Sh_Work.saleLst[(int)this.Sh_Work.lastLstID].abl)
                {
                    this.detailtext[6].Text = "[#000000]" + MENU_ABILITYNAME_.GetMessage(0 +
                        (int)Item.ItemParam.GetEquipData((int)typeItemIndex).AbilityID);
                    message = MENU_ABILITYHELP_.GetMessage(0 +
                        (int)Item.ItemParam.GetEquipData((int)typeItemIndex).AbilityID);

                    if (message.ToCharArray()[0] == '[')
                    {
                        this.detailtext[8].Text = message;
                    }
                    else
                    {
                        this.detailtext[8].Text = "[#000000]" + message;
                    }
                }
                else
                {
                    this.detailtext[6].Text =
                        "[#000000]" + MENU_SYSTEM_.GetMessage(194);
                    this.detailtext[8].Text =
                        "[#000000]" + MENU_SYSTEM_.GetMessage(195);
                }

                // Item help always fills slot 7, with the color tag added only when the text lacks
                // its own.
                message = MENU_ITEMHELP_.GetMessage(0 + typeItemIndex);
                if (message.ToCharArray()[0] != '[')
                {
                    message = "[#000000]" + message;
                }

                this.detailtext[7].Text = message;
                // Same requirement rows as the badge case, shifted to name 9 + m, needed 12 + m
                // and owned 15 + m.
                if (quest)
                {
                    for (int m = 0; m < 3; m++)
                    {
                        ushort needId = this.Sh_Work.saleLst[(int)this.Sh_Work.lastLstID].needID[m];
                        ushort needIndex = (ushort)Item.ItemParam.GetTypeItemIndex(needId);
                        ushort needType = (ushort)Item.ItemParam.GetItemType(needId);
                        ushort needNum = this.Sh_Work.saleLst[(int)this.Sh_Work.lastLstID].needNum[m];
                        ushort ownNum = this.Sh_Work.SH_GetItemNum_MstBdgItmLst(needId);
                        if (needNum != 0)
                        {
                            if ((int)needType == 1)
                            {
                                this.detailtext[9 + m].Text = "[#000000]" + UITextControl.Sprintf(
                                                                  MENU_SYSTEM_.GetMessage(237),
                                                                  new object[]
                                                                  {
                                                                      MENU_BDGNAME_.GetMessage(
                                                                          0 + needIndex)
                                                                  });
                            }
                            else if ((int)needType == 2)
                            {
                                this.detailtext[9 + m].Text = "[#000000]" + UITextControl.Sprintf(
                                                                  MENU_SYSTEM_.GetMessage(237),
                                                                  new object[]
                                                                  {
                                                                      MENU_ITEMNAME_.GetMessage(
                                                                          0 + needIndex)
                                                                  });
                            }
                            else if ((int)needType == 3)
                            {
                                this.detailtext[9 + m].Text = "[#000000]" + UITextControl.Sprintf(
                                                                  MENU_SYSTEM_.GetMessage(237),
                                                                  new object[]
                                                                  {
                                                                      MENU_FOODNAME_.GetMessage(
                                                                          0 + needIndex)
                                                                  });
                            }
                            else
                            {
                                this.detailtext[9 + m].Text = "[#000000]" + UITextControl.Sprintf(
                                                                  MENU_SYSTEM_.GetMessage(237),
                                                                  new object[]
                                                                  {
                                                                      MENU_TREASURENAME_.GetMessage(
                                                                          0 + needIndex)
                                                                  });
                            }

                            this.detailtext[12 + m].Text = "[#000000]" + UITextControl.Sprintf(
                                                               MENU_SYSTEM_.GetMessage(238),
                                                               new object[]
                                                               {
                                                                   (uint)needNum
                                                               });
                            if (needNum > ownNum)
                            {
                                this.detailtext[15 + m].Text = "[#000000]" + UITextControl.Sprintf(
                                                                   MENU_SYSTEM_.GetMessage(240),
                                                                   new object[]
                                                                   {
                                                                       (uint)ownNum
                                                                   });
                            }
                            else
                            {
                                this.detailtext[15 + m].Text = "[#000000]" + UITextControl.Sprintf(
                                                                   MENU_SYSTEM_.GetMessage(239),
                                                                   new object[]
                                                                   {
                                                                       (uint)ownNum
                                                                   });
                            }
                        }
                        else
                        {
                            this.detailtext[9 + m].Text = string.Empty;
                            this.detailtext[12 + m].Text = string.Empty;
                            this.detailtext[15 + m].Text = string.Empty;
                        }
                    }
                }

                break;
            // Food layout: slot 0 label 72, 1 help, 2 memory count, 3 effect text, and 4 to 12
            // quest requirements.
            case Item.eItemType.Food:
                this.detailnametext.Text = "[#000000]" + MENU_FOODNAME_.GetMessage(0 + typeItemIndex);
                this.detailnametext.Hide(false);
                this.detailtext[0].Text = "[#000000]" + MENU_SYSTEM_.GetMessage(72);
                message = MENU_FOODHELP_.GetMessage(0 + typeItemIndex);
                if (message.ToCharArray()[0] != '[')
                {
                    message = "[#000000]" + message;
                }

                this.detailtext[1].Text = message;
                // A Memory of exactly 1 uses message 213 and any other value uses message 212.
                if (Item.ItemParam.GetFoodData((int)typeItemIndex).Memory == 1)
                {
                    this.detailtext[2].Text = "[#000000]" + UITextControl.Sprintf(
                                                  MENU_SYSTEM_.GetMessage(213),
                                                  new object[]
                                                  {
                                                      (uint)Item.ItemParam.GetFoodData((int)typeItemIndex).Memory
                                                  });
                }
                else
                {
                    this.detailtext[2].Text = "[#000000]" + UITextControl.Sprintf(
                                                  MENU_SYSTEM_.GetMessage(212),
                                                  new object[]
                                                  {
                                                      (uint)Item.ItemParam.GetFoodData((int)typeItemIndex).Memory
                                                  });
                }

                // The effect message is chosen by 206 + TargetParamID and formatted with BaseSync
                // and AddValue. For example, TargetParamID 2 reads message 208.
                message = UITextControl.Sprintf(
                    MENU_SYSTEM_.GetMessage(
                        206 + (int)Item.ItemParam.GetFoodData((int)typeItemIndex).TargetParamID), new object[]
                    {
                        (uint)Item.ItemParam.GetFoodData((int)typeItemIndex).BaseSync,
                        (uint)Item.ItemParam.GetFoodData((int)typeItemIndex).AddValue
                    });

                if (message.ToCharArray()[0] != '[')
                {
                    message = "[#000000]" + message;
                }

                this.detailtext[3].Text = message;
                // Requirement rows here use name 4 + n, needed 7 + n and owned 10 + n.
                if (quest)
                {
                    for (int n = 0; n < 3; n++)
                    {
                        ushort needId = this.Sh_Work.saleLst[(int)this.Sh_Work.lastLstID].needID[n];
                        ushort needIndex = (ushort)Item.ItemParam.GetTypeItemIndex(needId);
                        ushort needType = (ushort)Item.ItemParam.GetItemType(needId);
                        ushort needNum = this.Sh_Work.saleLst[(int)this.Sh_Work.lastLstID].needNum[n];
                        ushort ownNum = this.Sh_Work.SH_GetItemNum_MstBdgItmLst(needId);
                        if (needNum != 0)
                        {
                            if ((int)needType == 1)
                            {
                                this.detailtext[4 + n].Text = "[#000000]" + UITextControl.Sprintf(
                                                                  MENU_SYSTEM_.GetMessage(237),
                                                                  new object[]
                                                                  {
                                                                      MENU_BDGNAME_.GetMessage(
                                                                          0 + needIndex)
                                                                  });
                            }
                            else if ((int)needType == 2)
                            {
                                this.detailtext[4 + n].Text = "[#000000]" + UITextControl.Sprintf(
                                                                  MENU_SYSTEM_.GetMessage(237),
                                                                  new object[]
                                                                  {
                                                                      MENU_ITEMNAME_.GetMessage(
                                                                          0 + needIndex)
                                                                  });
                            }
                            else if ((int)needType == 3)
                            {
                                this.detailtext[4 + n].Text = "[#000000]" + UITextControl.Sprintf(
                                                                  MENU_SYSTEM_.GetMessage(237),
                                                                  new object[]
                                                                  {
                                                                      MENU_FOODNAME_.GetMessage(
                                                                          0 + needIndex)
                                                                  });
                            }
                            else
                            {
                                this.detailtext[4 + n].Text = "[#000000]" + UITextControl.Sprintf(
                                                                  MENU_SYSTEM_.GetMessage(237),
                                                                  new object[]
                                                                  {
                                                                      MENU_TREASURENAME_.GetMessage(
                                                                          0 + needIndex)
                                                                  });
                            }

                            this.detailtext[7 + n].Text = "[#000000]" + UITextControl.Sprintf(
                                                              MENU_SYSTEM_.GetMessage(238),
                                                              new object[]
                                                              {
                                                                  (uint)needNum
                                                              });
                            if (needNum > ownNum)
                            {
                                this.detailtext[10 + n].Text = "[#000000]" + UITextControl.Sprintf(
                                                                   MENU_SYSTEM_.GetMessage(240),
                                                                   new object[]
                                                                   {
                                                                       (uint)ownNum
                                                                   });
                            }
                            else
                            {
                                this.detailtext[10 + n].Text = "[#000000]" + UITextControl.Sprintf(
                                                                   MENU_SYSTEM_.GetMessage(239),
                                                                   new object[]
                                                                   {
                                                                       (uint)ownNum
                                                                   });
                            }
                        }
                        else
                        {
                            this.detailtext[4 + n].Text = string.Empty;
                            this.detailtext[7 + n].Text = string.Empty;
                            this.detailtext[10 + n].Text = string.Empty;
                        }
                    }
                }

                break;
            // Treasure layout: slot 0 label 73, slot 1 help, and slots 2 to 10 for quest
            // requirements.
            case Item.eItemType.Tresure:
                this.detailnametext.Text = "[#000000]" + MENU_TREASURENAME_.GetMessage(0 + typeItemIndex);
                this.detailnametext.Hide(false);
                this.detailtext[0].Text = "[#000000]" + MENU_SYSTEM_.GetMessage(73);
                message = MENU_TREASUREHELP_.GetMessage(0 + typeItemIndex);
                if (message.ToCharArray()[0] == '[')
                {
                    this.detailtext[1].Text = message;
                }
                else
                {
                    this.detailtext[1].Text = "[#000000]" + message;
                }

                // Requirement rows here use name 2 + p, needed 5 + p and owned 8 + p.
                if (quest)
                {
                    for (int p = 0; p < 3; p++)
                    {
                        ushort needId = this.Sh_Work.saleLst[(int)this.Sh_Work.lastLstID].needID[p];
                        ushort needIndex = (ushort)Item.ItemParam.GetTypeItemIndex(needId);
                        ushort needType = (ushort)Item.ItemParam.GetItemType(needId);
                        ushort needNum = this.Sh_Work.saleLst[(int)this.Sh_Work.lastLstID].needNum[p];
                        ushort ownNum = this.Sh_Work.SH_GetItemNum_MstBdgItmLst(needId);
                        if (needNum != 0)
                        {
                            if ((int)needType == 1)
                            {
                                this.detailtext[2 + p].Text = "[#000000]" + UITextControl.Sprintf(
                                                                  MENU_SYSTEM_.GetMessage(237),
                                                                  new object[]
                                                                  {
                                                                      MENU_BDGNAME_.GetMessage(
                                                                          0 + needIndex)
                                                                  });
                            }
                            else if ((int)needType == 2)
                            {
                                this.detailtext[2 + p].Text = "[#000000]" + UITextControl.Sprintf(
                                                                  MENU_SYSTEM_.GetMessage(237),
                                                                  new object[]
                                                                  {
                                                                      MENU_ITEMNAME_.GetMessage(
                                                                          0 + needIndex)
                                                                  });
                            }
                            else if ((int)needType == 3)
                            {
                                this.detailtext[2 + p].Text = "[#000000]" + UITextControl.Sprintf(
                                                                  MENU_SYSTEM_.GetMessage(237),
                                                                  new object[]
                                                                  {
                                                                      MENU_FOODNAME_.GetMessage(
                                                                          0 + needIndex)
                                                                  });
                            }
                            else
                            {
                                this.detailtext[2 + p].Text = "[#000000]" + UITextControl.Sprintf(
                                                                  MENU_SYSTEM_.GetMessage(237),
                                                                  new object[]
                                                                  {
                                                                      MENU_TREASURENAME_.GetMessage(
                                                                          0 + needIndex)
                                                                  });
                            }

                            this.detailtext[5 + p].Text = "[#000000]" + UITextControl.Sprintf(
                                                              MENU_SYSTEM_.GetMessage(238),
                                                              new object[]
                                                              {
                                                                  (uint)needNum
                                                              });
                            if (needNum > ownNum)
                            {
                                this.detailtext[8 + p].Text = "[#000000]" + UITextControl.Sprintf(
                                                                  MENU_SYSTEM_.GetMessage(240),
                                                                  new object[]
                                                                  {
                                                                      (uint)ownNum
                                                                  });
                            }
                            else
                            {
                                this.detailtext[8 + p].Text = "[#000000]" + UITextControl.Sprintf(
                                                                  MENU_SYSTEM_.GetMessage(239),
                                                                  new object[]
                                                                  {
                                                                      (uint)ownNum
                                                                  });
                            }
                        }
                        else
                        {
                            this.detailtext[2 + p].Text = string.Empty;
                            this.detailtext[5 + p].Text = string.Empty;
                            this.detailtext[8 + p].Text = string.Empty;
                        }
                    }
                }

                break;
            // Unknown types hide only the name. The text slots stay empty and hidden from the
            // clearing loop.
            default:
                this.detailnametext.Hide(true);
                break;
        }

        // The indicator is shown for every path through the switch, including the default case.
        this.detail_ind_spr.Hide(false);
    } // method: S_ItemInfoUpdate

    /// <summary>
    /// Fills the 14 visible rows pst[0..13] from saleLst, starting two entries before iscrID, so
    /// pst[2] is saleLst[iscrID]. For example, iscrID 5 gives pst[0] = saleLst[3] and pst[13] =
    /// saleLst[16]. Rows 0 and 1 are taken from the list only when iscrID is at least 2. The k loop
    /// reads up to saleLst[iscrID + 11], so saleLst must be at least that long.
    /// </summary>
    public void S_ListDataUpdate(ushort iscrID)
    {
        if (iscrID >= 2)
        {
            for (int i = 0; i < 2; i++)
            {
                this.Sh_Work.pst[i] = this.Sh_Work.saleLst[(int)(iscrID - 2 + (ushort)i)];
                if (this.Sh_Work.pst[i].quest)
                {
                    this.pricetagtext[i].Hide(true);
                    // The quest plate animation is built from a base of 30 (isJP) or 62, plus 2
                    // when stock is 1, plus 1 when the quest flag for qID is set. The results 33
                    // and 65 therefore mean stock 1 with the flag set. In that combination, a row
                    // that fails SH_ItemDragEnableChk switches to 51 or 66.
                    int plateAnim = this.isJP ? 30 : 62;
                    plateAnim += (this.Sh_Work.pst[i].stock == 1 ? 2 : 0);
                    plateAnim += (this.Sh_Work.Global_IsShopQuestFlag(this.Sh_Work.pst[i].qID) ? 1 : 0);
                    if (plateAnim == 33 || plateAnim == 65)
                    {
                        // SH_ItemDragEnableChk receives the row index i, not the saleLst index.
                        if (!this.Sh_Work.SH_ItemDragEnableChk((short)i))
                        {
                            plateAnim = (this.isJP ? 51 : 66);
                        }
                    }

                    this.priceplate_spr[i].PlayAnim(plateAnim);
                }
                else
                {
                    // Non-quest rows show the raw price without comma formatting and always use
                    // plate animation 23.
                    this.pricetagtext[i].Text = this.Sh_Work.pst[i].price.ToString();
                    this.pricetagtext[i].Hide(false);
                    this.priceplate_spr[i].PlayAnim(23);
                }

                // The ability icon follows the entry's abl flag, the same flag that selects
                // ability text in the detail panel.
                if (this.Sh_Work.pst[i].abl)
                {
                    this.ablicon_spr[i].Hide(false);
                }
                else
                {
                    this.ablicon_spr[i].Hide(true);
                }
            }
        }
        else
        {
            // Above the top of the list, only pst is reset to null entries. The plate, price text
            // and ability icon of rows 0 and 1 keep whatever they last showed.
            for (int j = 0; j < 2; j++)
            {
                this.Sh_Work.pst[j] = UIShopLayout.MenuShopItem.SetNull();
            }
        }

        // Rows 2 to 13 are always refreshed. With iscrID 0, they take saleLst[0] to saleLst[11].
        for (int k = 2; k < 14; k++)
        {
            this.Sh_Work.pst[k] = this.Sh_Work.saleLst[(int)(iscrID - 2 + (ushort)k)];
            if (this.Sh_Work.pst[k].quest)
            {
                this.pricetagtext[k].Hide(true);
                int plateAnim = this.isJP ? 30 : 62;
                plateAnim += (this.Sh_Work.pst[k].stock == 1 ? 2 : 0);
                plateAnim += (this.Sh_Work.Global_IsShopQuestFlag(this.Sh_Work.pst[k].qID) ? 1 : 0);
                if (plateAnim == 33 || plateAnim == 65)
                {
                    if (!this.Sh_Work.SH_ItemDragEnableChk((short)k))
                    {
                        plateAnim = (this.isJP ? 51 : 66);
                    }
                }

                this.priceplate_spr[k].PlayAnim(plateAnim);
            }
            else
            {
                this.pricetagtext[k].Text = this.Sh_Work.pst[k].price.ToString();
                this.pricetagtext[k].Hide(false);
                this.priceplate_spr[k].PlayAnim(23);
            }

            if (this.Sh_Work.pst[k].abl)
            {
                this.ablicon_spr[k].Hide(false);
            }
            else
            {
                this.ablicon_spr[k].Hide(true);
            }
        } // for : k
    } // method: S_ListDataUpdate

    /// <summary>
    /// Applies a purchase of pst[lastPosID] and then redraws. The price is subtracted from money
    /// with no balance test in this method. A price of 10000 or more adds one point through
    /// Global_EsperPointPlus. The levelUp flag set by the gauge step decides the later sequence
    /// change and sound.
    /// </summary>
    public void S_SaleItemBuy()
    {
        bool levelUp = false;
        this.Sh_Work.money -= this.Sh_Work.pst[(int)this.Sh_Work.lastPosID].price;
        moneytextupdate();
        if (this.Sh_Work.pst[(int)this.Sh_Work.lastPosID].price >= 10000u)
        {
            this.Sh_Work.Global_EsperPointPlus(1u);
        }

        // The gauge grows only while fsgNow is below fsgMax. The price is added and capped at
        // fsgMax, then at fsgTrg. Reaching the trigger raises the level (capped at lvMax) and
        // fetches a new trigger. For example, fsgNow 900, price 300, fsgTrg 1000 and fsgMax 5000
        // gives 1200, which is cut to 1000 with one level gained, so the excess is discarded.
        if (this.Sh_Work.cast.fsgNow < this.Sh_Work.cast.fsgMax)
        {
            this.Sh_Work.cast.fsgNow += this.Sh_Work.pst[(int)this.Sh_Work.lastPosID].price;
            if (this.Sh_Work.cast.fsgNow > this.Sh_Work.cast.fsgMax)
            {
                this.Sh_Work.cast.fsgNow = this.Sh_Work.cast.fsgMax;
            }

            if (this.Sh_Work.cast.fsgNow >= this.Sh_Work.cast.fsgTrg)
            {
                this.Sh_Work.cast.fsgNow = this.Sh_Work.cast.fsgTrg;
                this.Sh_Work.cast.lvNow++;
                if (this.Sh_Work.cast.lvNow > this.Sh_Work.cast.lvMax)
                {
                    this.Sh_Work.cast.lvNow = this.Sh_Work.cast.lvMax;
                }

                // The next trigger is fetched after lvNow has been raised and clamped.
                this.Sh_Work.cast.fsgTrg = this.Sh_Work.SH_GetCastFsgNext();
                // The switch to Main_30 and levelUp = true stop the later Main_00 switch and
                // purchase sound from running.
                this.SeqSub_Chg(UIShopLayout.SeqID.Main_30);
                levelUp = true;
                this.castleveltext.Text =
                    "[#000000]" + this.Sh_Work.cast.lvNow.ToString();
                this.castleveltext.transform.position = this.calcoffset(new Vector3(84f,
                                                                                    200f +
                                                                                    UIShopLayout.langtextofsy,
                                                                                    15f));
            }
        }

        // This call comes before the bars are scaled, and the scaling reads cast.fsgPerNow and
        // cast.fsgPerTrg.
        this.Sh_Work.SH_FsgDataUpDate();
        // Bar width is 50 * per / 1000 scaled by mItemBaseScaleW. A per value of 1000 gives 50
        // times the scale, and 500 gives 25 times. The height is mItemBaseScaleH and does not
        // depend on the gauge.
        this.fsgbar_spr[0].transform.localScale = new Vector3(50f * this.Sh_Work.cast.fsgPerNow / 1000f *
                                                              this.mItemBaseScaleW, this.mItemBaseScaleH, 1f);
        this.fsgbar_spr[1].transform.localScale = new Vector3(50f * this.Sh_Work.cast.fsgPerTrg / 1000f *
                                                              this.mItemBaseScaleW, this.mItemBaseScaleH, 1f);
        this.fsgpersenttext.Text = "[#000000]" + persenttext(this.Sh_Work.cast.fsgPerNow);
        this.fsgpersenttext.transform.position = this.calcoffset(new Vector3(320f,
                                                                             164f + UIShopLayout.langtextofsy,
                                                                             15f));
        // When SH_ShopCastAnimChk returns true, the cast animation is set to 1 and played.
        if (this.Sh_Work.SH_ShopCastAnimChk())
        {
            this.Sh_Work.cast.anim = 1;
            this.cast_spr.PlayAnim((int)this.Sh_Work.cast.anim);
        }

        // Setting the quest flag here changes the plate that S_ListDataUpdate picks for this qID,
        // because it adds 1 to the plate animation.
        if (this.Sh_Work.pst[(int)this.Sh_Work.lastPosID].quest)
        {
            this.Sh_Work.Global_SetShopQuestFlag(this.Sh_Work.pst[(int)this.Sh_Work.lastPosID].qID);
        }

        // Queues the item-buy message, using the cast's id and its fsgMesLv.
        this.S_MessageTsk_Entry(this.Sh_Work.cast.id, this.Sh_Work.cast.fsgMesLv,
                                UIShopLayout.SHOPMESS_.ITEM_BUY);
        // The wait of 300 and flag bit 8 are set on every purchase, whether or not the level rose.
        this.Sh_Work.wait = 300f;
        this.Sh_Work.flg |= 8;
        // The execute sound plays only when flag bit 4 is set and no level-up occurred.
        if ((this.Sh_Work.flg & 4) != 0 && !levelUp)
        {
            SoundManager.PlaySE(SoundManager.eSELabel.Menu_Msystem_execute);
        }

        // Without a level-up, the trigger mode is cleared and the sequence returns to Main_00. A
        // level-up stays in Main_30.
        if (!levelUp)
        {
            this.Sh_Work.modeTrg = 0;
            this.SeqSub_Chg(UIShopLayout.SeqID.Main_00);
        }

        // Both views are redrawn last, so they reflect the quest flag and other state changed
        // above. The list is rebuilt at the current scrID.
        this.S_ItemInfoUpdate();
        this.S_ListDataUpdate(this.Sh_Work.scrID);
    } // method: S_SaleItemBuy

    /// <summary>
    /// Maps a layout point to a position centred on the base size. x is scaled and shifted left by
    /// half of mBasewidth. y is flipped so larger layout y moves down, and mBaseOffsetY is
    /// subtracted. z passes through unchanged. For example, with mBaseScaleW 1 and mBasewidth 640,
    /// x 288 becomes -32. With mBaseheight 480, mBaseOffsetY 0 and mBaseScaleH 1, y 250 becomes
    /// -10.
    /// </summary>
    private Vector3 calcoffset(Vector3 inpos)
    {
        return new Vector3
        {
            x = inpos.x * this.mBaseScaleW - this.mBasewidth / 2f,
            y = this.mBaseheight / 2f - this.mBaseOffsetY - inpos.y * this.mBaseScaleH,
            z = inpos.z
        };
    } // method: calcoffset
} // class: UIShopLayout
