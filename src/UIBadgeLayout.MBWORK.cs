/*
 * Moves badge data between the saved player parameters and the menu's working lists, and edits
 * those lists when badges are added or sold. MB_LoadGlobalBadgeData reads the deck, stock and
 * master arrays from param into setLst, stkLst and mstLst, filling each entry from the BadgeParam
 * and BeBadge_Parm tables and keeping orgStkLst and orgMstLst as copies. MB_SaveGlobalBadgeData
 * writes setLst and the org copies back. S_Init clears flg and runs MB_InitBdgPstLst, which loads
 * the lists, sorts them, fills pst and works out the derived counters. The stock and master insert
 * helpers keep a working list and its org copy in step, and S_SellBadge credits money, removes
 * sold badges, re-sorts and picks a new selection.
 */
using UnityEngine;

// Token: 0x0200081D RID: 2077
public partial class UIBadgeLayout : MonoBehaviour
{
	// Token: 0x02000E8C RID: 3724
	private partial class MBWORK
	{
		// Token: 0x06005527 RID: 21799 RVA: 0x0027CA20 File Offset: 0x0027AC20
		public void MB_MstBdg_SetAll()
		{
			// Fills every master slot with badge i at its maximum level. num is fixed at 20 and
			// howGet at 1, and btlNum is the last digit of the id, e.g. id 23 gives 3.
			for (int i = 0; i < UIBadgeLayout.MSTBDG_MAX; i++)
			{
				ushort id = (ushort)i;
				BadgeParam.BadgeData badgeData = BadgeParam.GetBadgeData(i);
				this.mstLst[i].id = id;
				this.mstLst[i].bpAcc = 0;
				this.mstLst[i].bpSlp = 0;
				this.mstLst[i].nowLv = (ushort)badgeData.MaxLevel;
				// bpMin, bpNow and bpMax are set to ushort.MaxValue instead of being computed.
				// Stock and deck entries instead derive them from the level.
				this.mstLst[i].bpMin = ushort.MaxValue;
				this.mstLst[i].bpNow = ushort.MaxValue;
				this.mstLst[i].bpMax = ushort.MaxValue;
				this.mstLst[i].pri = 0;
				this.mstLst[i].num = 20;
				this.mstLst[i].howGet = 1;
				this.mstLst[i].btlNum = (uint)(id % 10);
				this.mstLst[i].grpID = this.badgeGrp(id);
				this.mstLst[i].psyID = (ushort)badgeData.PsychicsID;
				this.mstLst[i].psyRank = (ushort)badgeData.PsychicsRank;
				this.mstLst[i].brand = (ushort)badgeData.Brand;
				this.mstLst[i].lvupType = (ushort)badgeData.LevelUpType;
				// Subtracting eClass.D1 makes class values start at zero, so a D1 badge stores 0.
				this.mstLst[i].bdgclass = (ushort)(badgeData.Class - BadgeParam.eClass.D1);
				this.mstLst[i].yenBase = (uint)badgeData.YenBase;
				this.mstLst[i].yenAdd = (short)badgeData.YenAdd;
				this.mstLst[i].atkBase = (ushort)badgeData.AttackBase;
				this.mstLst[i].atkAdd = (short)badgeData.AttackAdd;
				this.mstLst[i].gaugeType = (ushort)badgeData.GaugeType;
				this.mstLst[i].gaugeBase = (ushort)badgeData.GaugeBase;
				this.mstLst[i].gaugeAdd = (short)badgeData.GaugeAdd;
				this.mstLst[i].bootType = (ushort)badgeData.BootType;
				this.mstLst[i].bootBase = (ushort)badgeData.BootBase;
				this.mstLst[i].bootAdd = (short)badgeData.BootAdd;
				this.mstLst[i].rebootType = (ushort)badgeData.ReBootType;
				this.mstLst[i].rebootBase = (ushort)badgeData.ReBootBase;
				this.mstLst[i].rebootAdd = (short)badgeData.ReBootAdd;
				this.mstLst[i].ability = (ushort)badgeData.AbilityID;
				this.mstLst[i].maxLV = (ushort)badgeData.MaxLevel;
				this.mstLst[i].trgType = (ushort)badgeData.PsychicsTrigger;
				// The first three extra parameters are scaled from the BeBadge_Parm row (plus one,
				// divided by 409, divided by 60). The ushort cast truncates them, e.g. 130 / 60 =
				// 2.17 becomes 2. The other four are copied unscaled.
				this.mstLst[i].mbsPrm[0] = (ushort)(BeBadge_Parm.badgeparam[(int)id, 4] + 1f);
				this.mstLst[i].mbsPrm[1] = (ushort)(BeBadge_Parm.badgeparam[(int)id, 5] / 409f);
				this.mstLst[i].mbsPrm[2] = (ushort)(BeBadge_Parm.badgeparam[(int)id, 14] / 60f);
				this.mstLst[i].mbsPrm[3] = (ushort)BeBadge_Parm.badgeparam[(int)id, 0];
				this.mstLst[i].mbsPrm[4] = (ushort)BeBadge_Parm.badgeparam[(int)id, 1];
				this.mstLst[i].mbsPrm[5] = (ushort)BeBadge_Parm.badgeparam[(int)id, 2];
				this.mstLst[i].mbsPrm[6] = (ushort)BeBadge_Parm.badgeparam[(int)id, 3];
				// bpConst comes from the max level and level-up type. It is then split with
				// integer division: half to battle and a quarter each to access and sleep, e.g.
				// 1001 gives 500, 250 and 250. This replaces the zeros set above.
				this.mstLst[i].bpConst = this.Global_CalBdgNextBp(this.mstLst[i].maxLV, this.mstLst[i].lvupType);
				this.mstLst[i].bpBtl = (ushort)((uint)this.mstLst[i].bpConst / 2U);
				this.mstLst[i].bpAcc = (ushort)((uint)this.mstLst[i].bpConst / 4U);
				this.mstLst[i].bpSlp = (ushort)((uint)this.mstLst[i].bpConst / 4U);
				// Badges accepted by MB_CheckBadgeSlotAlways get the Always slot type, and all
				// others default to Main.
				if (this.MB_CheckBadgeSlotAlways(this.mstLst[i].psyID, this.mstLst[i].ability, this.mstLst[i].trgType))
				{
					this.mstLst[i].sc = PlayerParam.eBadgeSlotType.Always;
				}
				else
				{
					this.mstLst[i].sc = PlayerParam.eBadgeSlotType.Main;
				}
				// The org list is filled from the working entry so that a later save writes the
				// same data.
				this.orgMstLst[i].Copy(this.mstLst[i]);
			}
		}

		// Token: 0x06005528 RID: 21800 RVA: 0x0027CEB0 File Offset: 0x0027B0B0
		public void MB_LoadGlobalBadgeData()
		{
			// Reads money, the active deck index and the check flag from the Neku record. This
			// must run before the copy loop below, which indexes DeckBadgeArray by this.deck.
			this.money = this.param.Neku.Yen;
			this.deck = this.param.Neku.Deck;
			if (this.param.Neku.IsCheckBadge)
			{
				// Here only bit 32 is added and the other bits are kept, while the else branch
				// clears every bit. S_Init zeroes flg first, so both paths give the same result
				// there.
				this.flg |= 32;
			}
			else
			{
				this.flg = 0;
			}
			// The six badges in SetBadge overwrite the active deck's row, so that row matches the
			// live set before setLst is built from all four decks. MB_SaveGlobalBadgeData copies
			// in the opposite direction.
			for (int i = 0; i < 6; i++)
			{
				this.param.DeckBadge.DeckBadgeArray[(int)this.deck, i].ID = this.param.SetBadge.SetBadgeArray[i].ID;
				this.param.DeckBadge.DeckBadgeArray[(int)this.deck, i].Level = this.param.SetBadge.SetBadgeArray[i].Level;
				this.param.DeckBadge.DeckBadgeArray[(int)this.deck, i].BPBattle = this.param.SetBadge.SetBadgeArray[i].BPBattle;
				this.param.DeckBadge.DeckBadgeArray[(int)this.deck, i].BPAccess = this.param.SetBadge.SetBadgeArray[i].BPAccess;
				this.param.DeckBadge.DeckBadgeArray[(int)this.deck, i].BPSleep = this.param.SetBadge.SetBadgeArray[i].BPSleep;
				this.param.DeckBadge.DeckBadgeArray[(int)this.deck, i].Slot = this.param.SetBadge.SetBadgeArray[i].Slot;
				this.param.DeckBadge.DeckBadgeArray[(int)this.deck, i].IsNowGet = this.param.SetBadge.SetBadgeArray[i].IsNowGet;
				this.param.DeckBadge.DeckBadgeArray[(int)this.deck, i].BattleCount = this.param.SetBadge.SetBadgeArray[i].BattleCount;
			}
			for (int j = 0; j < 4; j++)
			{
				for (int k = 0; k < 6; k++)
				{
					ushort id = this.param.DeckBadge.DeckBadgeArray[j, k].ID;
					// ID 65535 marks an empty deck slot.
					if (id == 65535)
					{
						this.setLst[j, k].SetNullData();
					}
					else
					{
						BadgeParam.BadgeData badgeData = BadgeParam.GetBadgeData((int)id);
						this.setLst[j, k].id = id;
						this.setLst[j, k].bpBtl = this.param.DeckBadge.DeckBadgeArray[j, k].BPBattle;
						this.setLst[j, k].bpAcc = this.param.DeckBadge.DeckBadgeArray[j, k].BPAccess;
						this.setLst[j, k].bpSlp = this.param.DeckBadge.DeckBadgeArray[j, k].BPSleep;
						this.setLst[j, k].nowLv = this.param.DeckBadge.DeckBadgeArray[j, k].Level;
						// bpMin and bpMax come from the stored level and the level-up type, and
						// bpNow from the three stored BP values.
						this.setLst[j, k].bpMin = this.MB_GetBadgeBpMin(this.setLst[j, k].nowLv, (ushort)badgeData.LevelUpType);
						this.setLst[j, k].bpNow = this.MB_GetBadgeBpNow(this.setLst[j, k].bpBtl, this.setLst[j, k].bpAcc, this.setLst[j, k].bpSlp);
						this.setLst[j, k].bpMax = this.MB_GetBadgeBpMax(this.setLst[j, k].nowLv, (ushort)badgeData.MaxLevel, (ushort)badgeData.LevelUpType);
						// pri records which deck, 0 to 3, the entry was read from.
						this.setLst[j, k].pri = (ushort)j;
						this.setLst[j, k].num = 1;
						this.setLst[j, k].howGet = (ushort)(this.param.DeckBadge.DeckBadgeArray[j, k].IsNowGet ? 1 : 0);
						this.setLst[j, k].btlNum = this.param.DeckBadge.DeckBadgeArray[j, k].BattleCount;
						this.setLst[j, k].grpID = this.badgeGrp(id);
						this.setLst[j, k].psyID = (ushort)badgeData.PsychicsID;
						this.setLst[j, k].psyRank = (ushort)badgeData.PsychicsRank;
						this.setLst[j, k].brand = (ushort)badgeData.Brand;
						this.setLst[j, k].lvupType = (ushort)badgeData.LevelUpType;
						this.setLst[j, k].bdgclass = (ushort)(badgeData.Class - BadgeParam.eClass.D1);
						this.setLst[j, k].yenBase = (uint)badgeData.YenBase;
						this.setLst[j, k].yenAdd = (short)badgeData.YenAdd;
						this.setLst[j, k].atkBase = (ushort)badgeData.AttackBase;
						this.setLst[j, k].atkAdd = (short)badgeData.AttackAdd;
						this.setLst[j, k].gaugeType = (ushort)badgeData.GaugeType;
						this.setLst[j, k].gaugeBase = (ushort)badgeData.GaugeBase;
						this.setLst[j, k].gaugeAdd = (short)badgeData.GaugeAdd;
						this.setLst[j, k].bootType = (ushort)badgeData.BootType;
						this.setLst[j, k].bootBase = (ushort)badgeData.BootBase;
						this.setLst[j, k].bootAdd = (short)badgeData.BootAdd;
						this.setLst[j, k].rebootType = (ushort)badgeData.ReBootType;
						this.setLst[j, k].rebootBase = (ushort)badgeData.ReBootBase;
						this.setLst[j, k].rebootAdd = (short)badgeData.ReBootAdd;
						this.setLst[j, k].ability = (ushort)badgeData.AbilityID;
						this.setLst[j, k].maxLV = (ushort)badgeData.MaxLevel;
						this.setLst[j, k].trgType = (ushort)badgeData.PsychicsTrigger;
						this.setLst[j, k].mbsPrm[0] = (ushort)(BeBadge_Parm.badgeparam[(int)id, 4] + 1f);
						this.setLst[j, k].mbsPrm[1] = (ushort)(BeBadge_Parm.badgeparam[(int)id, 5] / 409f);
						this.setLst[j, k].mbsPrm[2] = (ushort)(BeBadge_Parm.badgeparam[(int)id, 14] / 60f);
						this.setLst[j, k].mbsPrm[3] = (ushort)BeBadge_Parm.badgeparam[(int)id, 0];
						this.setLst[j, k].mbsPrm[4] = (ushort)BeBadge_Parm.badgeparam[(int)id, 1];
						this.setLst[j, k].mbsPrm[5] = (ushort)BeBadge_Parm.badgeparam[(int)id, 2];
						this.setLst[j, k].mbsPrm[6] = (ushort)BeBadge_Parm.badgeparam[(int)id, 3];
						this.setLst[j, k].bpConst = this.Global_CalBdgNextBp(this.setLst[j, k].maxLV, this.setLst[j, k].lvupType);
						if (this.MB_CheckBadgeSlotAlways(this.setLst[j, k].psyID, this.setLst[j, k].ability, this.setLst[j, k].trgType))
						{
							this.setLst[j, k].sc = PlayerParam.eBadgeSlotType.Always;
						}
						else
						{
							// Unlike stock and master entries, deck entries keep their saved slot
							// type unless the badge qualifies for Always.
							this.setLst[j, k].sc = this.param.DeckBadge.DeckBadgeArray[j, k].Slot;
						}
					}
				}
			}
			// num is the next free write index into stkLst. Empty source entries are skipped, so
			// for example source IDs at 0 and 5 land at 0 and 1.
			int num = 0;
			// Stock holds 256 entries. The badges are packed from 0 and the rest cleared; the org
			// copy is what gets written back on save.
			for (int i = 0; i < 256; i++)
			{
				ushort id = this.param.StockBadge.StockBadgeArray[i].ID;
				if (id != 65535)
				{
					BadgeParam.BadgeData badgeData = BadgeParam.GetBadgeData((int)id);
					this.stkLst[num].id = id;
					this.stkLst[num].bpBtl = this.param.StockBadge.StockBadgeArray[i].BPBattle;
					this.stkLst[num].bpAcc = this.param.StockBadge.StockBadgeArray[i].BPAccess;
					this.stkLst[num].bpSlp = this.param.StockBadge.StockBadgeArray[i].BPSleep;
					this.stkLst[num].nowLv = this.param.StockBadge.StockBadgeArray[i].Level;
					this.stkLst[num].bpMin = this.MB_GetBadgeBpMin(this.stkLst[num].nowLv, (ushort)badgeData.LevelUpType);
					this.stkLst[num].bpNow = this.MB_GetBadgeBpNow(this.stkLst[num].bpBtl, this.stkLst[num].bpAcc, this.stkLst[num].bpSlp);
					this.stkLst[num].bpMax = this.MB_GetBadgeBpMax(this.stkLst[num].nowLv, (ushort)badgeData.MaxLevel, (ushort)badgeData.LevelUpType);
					this.stkLst[num].pri = 0;
					this.stkLst[num].num = 1;
					this.stkLst[num].howGet = (ushort)(this.param.StockBadge.StockBadgeArray[i].IsNowGet ? 1 : 0);
					this.stkLst[num].btlNum = this.param.StockBadge.StockBadgeArray[i].BattleCount;
					this.stkLst[num].grpID = this.badgeGrp(id);
					this.stkLst[num].psyID = (ushort)badgeData.PsychicsID;
					this.stkLst[num].psyRank = (ushort)badgeData.PsychicsRank;
					this.stkLst[num].brand = (ushort)badgeData.Brand;
					this.stkLst[num].lvupType = (ushort)badgeData.LevelUpType;
					this.stkLst[num].bdgclass = (ushort)(badgeData.Class - BadgeParam.eClass.D1);
					this.stkLst[num].yenBase = (uint)badgeData.YenBase;
					this.stkLst[num].yenAdd = (short)badgeData.YenAdd;
					this.stkLst[num].atkBase = (ushort)badgeData.AttackBase;
					this.stkLst[num].atkAdd = (short)badgeData.AttackAdd;
					this.stkLst[num].gaugeType = (ushort)badgeData.GaugeType;
					this.stkLst[num].gaugeBase = (ushort)badgeData.GaugeBase;
					this.stkLst[num].gaugeAdd = (short)badgeData.GaugeAdd;
					this.stkLst[num].bootType = (ushort)badgeData.BootType;
					this.stkLst[num].bootBase = (ushort)badgeData.BootBase;
					this.stkLst[num].bootAdd = (short)badgeData.BootAdd;
					this.stkLst[num].rebootType = (ushort)badgeData.ReBootType;
					this.stkLst[num].rebootBase = (ushort)badgeData.ReBootBase;
					this.stkLst[num].rebootAdd = (short)badgeData.ReBootAdd;
					this.stkLst[num].ability = (ushort)badgeData.AbilityID;
					this.stkLst[num].maxLV = (ushort)badgeData.MaxLevel;
					this.stkLst[num].trgType = (ushort)badgeData.PsychicsTrigger;
					this.stkLst[num].mbsPrm[0] = (ushort)(BeBadge_Parm.badgeparam[(int)id, 4] + 1f);
					this.stkLst[num].mbsPrm[1] = (ushort)(BeBadge_Parm.badgeparam[(int)id, 5] / 409f);
					this.stkLst[num].mbsPrm[2] = (ushort)(BeBadge_Parm.badgeparam[(int)id, 14] / 60f);
					this.stkLst[num].mbsPrm[3] = (ushort)BeBadge_Parm.badgeparam[(int)id, 0];
					this.stkLst[num].mbsPrm[4] = (ushort)BeBadge_Parm.badgeparam[(int)id, 1];
					this.stkLst[num].mbsPrm[5] = (ushort)BeBadge_Parm.badgeparam[(int)id, 2];
					this.stkLst[num].mbsPrm[6] = (ushort)BeBadge_Parm.badgeparam[(int)id, 3];
					this.stkLst[num].bpConst = this.Global_CalBdgNextBp(this.stkLst[num].maxLV, this.stkLst[num].lvupType);
					if (this.MB_CheckBadgeSlotAlways(this.stkLst[num].psyID, this.stkLst[num].ability, this.stkLst[num].trgType))
					{
						this.stkLst[num].sc = PlayerParam.eBadgeSlotType.Always;
					}
					else
					{
						this.stkLst[num].sc = PlayerParam.eBadgeSlotType.Main;
					}
					this.orgStkLst[num].Copy(this.stkLst[num]);
					num++;
				}
			}
			// Clears every slot after the last packed badge in both lists, so entries left over
			// from earlier use are removed.
			while (num < 256)
			{
				this.stkLst[num].SetNullData();
				this.orgStkLst[num].SetNullData();
				num++;
			}
			// The master list is packed the same way, with num reused as its write index.
			num = 0;
			for (int i = 0; i < UIBadgeLayout.MSTBDG_MAX; i++)
			{
				ushort id = this.param.MasterBadge.MasterBadgeArray[i].ID;
				if (id != 65535)
				{
					BadgeParam.BadgeData badgeData = BadgeParam.GetBadgeData((int)id);
					this.mstLst[num].id = id;
					// Master entries get fixed BP values of 80, the max level, and ushort.MaxValue
					// for bpMin, bpNow and bpMax. Only the count, howGet and battle count come
					// from the save data.
					this.mstLst[num].bpBtl = 80;
					this.mstLst[num].bpAcc = 80;
					this.mstLst[num].bpSlp = 80;
					this.mstLst[num].nowLv = (ushort)badgeData.MaxLevel;
					this.mstLst[num].bpMin = ushort.MaxValue;
					this.mstLst[num].bpNow = ushort.MaxValue;
					this.mstLst[num].bpMax = ushort.MaxValue;
					this.mstLst[num].pri = 0;
					this.mstLst[num].num = this.param.MasterBadge.MasterBadgeArray[i].Num;
					this.mstLst[num].howGet = (ushort)(this.param.MasterBadge.MasterBadgeArray[i].IsNowGet ? 1 : 0);
					this.mstLst[num].btlNum = this.param.MasterBadge.MasterBadgeArray[i].BattleCount;
					this.mstLst[num].grpID = this.badgeGrp(id);
					this.mstLst[num].psyID = (ushort)badgeData.PsychicsID;
					this.mstLst[num].psyRank = (ushort)badgeData.PsychicsRank;
					this.mstLst[num].brand = (ushort)badgeData.Brand;
					this.mstLst[num].lvupType = (ushort)badgeData.LevelUpType;
					this.mstLst[num].bdgclass = (ushort)(badgeData.Class - BadgeParam.eClass.D1);
					this.mstLst[num].yenBase = (uint)badgeData.YenBase;
					this.mstLst[num].yenAdd = (short)badgeData.YenAdd;
					this.mstLst[num].atkBase = (ushort)badgeData.AttackBase;
					this.mstLst[num].atkAdd = (short)badgeData.AttackAdd;
					this.mstLst[num].gaugeType = (ushort)badgeData.GaugeType;
					this.mstLst[num].gaugeBase = (ushort)badgeData.GaugeBase;
					this.mstLst[num].gaugeAdd = (short)badgeData.GaugeAdd;
					this.mstLst[num].bootType = (ushort)badgeData.BootType;
					this.mstLst[num].bootBase = (ushort)badgeData.BootBase;
					this.mstLst[num].bootAdd = (short)badgeData.BootAdd;
					this.mstLst[num].rebootType = (ushort)badgeData.ReBootType;
					this.mstLst[num].rebootBase = (ushort)badgeData.ReBootBase;
					this.mstLst[num].rebootAdd = (short)badgeData.ReBootAdd;
					this.mstLst[num].ability = (ushort)badgeData.AbilityID;
					this.mstLst[num].maxLV = (ushort)badgeData.MaxLevel;
					this.mstLst[num].trgType = (ushort)badgeData.PsychicsTrigger;
					this.mstLst[num].mbsPrm[0] = (ushort)(BeBadge_Parm.badgeparam[(int)id, 4] + 1f);
					this.mstLst[num].mbsPrm[1] = (ushort)(BeBadge_Parm.badgeparam[(int)id, 5] / 409f);
					this.mstLst[num].mbsPrm[2] = (ushort)(BeBadge_Parm.badgeparam[(int)id, 14] / 60f);
					this.mstLst[num].mbsPrm[3] = (ushort)BeBadge_Parm.badgeparam[(int)id, 0];
					this.mstLst[num].mbsPrm[4] = (ushort)BeBadge_Parm.badgeparam[(int)id, 1];
					this.mstLst[num].mbsPrm[5] = (ushort)BeBadge_Parm.badgeparam[(int)id, 2];
					this.mstLst[num].mbsPrm[6] = (ushort)BeBadge_Parm.badgeparam[(int)id, 3];
					this.mstLst[num].bpConst = this.Global_CalBdgNextBp(this.mstLst[num].maxLV, this.mstLst[num].lvupType);
					// The slot check is passed the table values directly; they are the same values
					// just stored in psyID, ability and trgType.
					if (this.MB_CheckBadgeSlotAlways((ushort)badgeData.PsychicsID, (ushort)badgeData.AbilityID, (ushort)badgeData.PsychicsTrigger))
					{
						this.mstLst[num].sc = PlayerParam.eBadgeSlotType.Always;
					}
					else
					{
						this.mstLst[num].sc = PlayerParam.eBadgeSlotType.Main;
					}
					this.orgMstLst[num].Copy(this.mstLst[num]);
					num++;
				}
			}
			while (num < UIBadgeLayout.MSTBDG_MAX)
			{
				this.mstLst[num].SetNullData();
				this.orgMstLst[num].SetNullData();
				num++;
			}
		}

		// Token: 0x06005529 RID: 21801 RVA: 0x0027E018 File Offset: 0x0027C218
		public void MB_InitBdgPstLst()
		{
			// Order matters here. The lists must be loaded before they are sorted by the saved
			// sort mode, and sorted before pst is filled from the first 32 stock entries.
			this.MB_LoadGlobalBadgeData();
			this.MB_BadgeDataSort(0, this.param.Neku.BadgeSortMode);
			this.MB_BadgeDataSort(1, this.param.Neku.BadgeSortMode);
			for (int i = 0; i < 32; i++)
			{
				this.pst[i].Copy(this.stkLst[i]);
			}
			this.selBdg.SetNullData();
			this.movBdg.SetNullData();
			// Slot count, wallet size and limit-cut item count are read after loading.
			// MB_Cal_MstBdgNum runs last, after the master list is built and sorted.
			this.expMax = this.MB_GetBadgeSlotNum();
			this.wallet = this.MB_GetNekuWalletNum();
			this.clsLmtCut = this.MB_GetClassLimitCutItemHave();
			this.MB_Cal_MstBdgNum();
		}

		// Token: 0x0600552A RID: 21802 RVA: 0x0027E0D8 File Offset: 0x0027C2D8
		public void MB_SaveGlobalBadgeData()
		{
			// Reverses the load, turning flg bit 32 back into IsCheckBadge.
			this.param.Neku.Yen = this.money;
			this.param.Neku.Deck = this.deck;
			if ((this.flg & 32) != 0)
			{
				this.param.Neku.IsCheckBadge = true;
			}
			else
			{
				this.param.Neku.IsCheckBadge = false;
			}
			for (int i = 0; i < 4; i++)
			{
				for (int j = 0; j < 6; j++)
				{
					ushort id = this.setLst[i, j].id;
					// An empty deck slot is written as ID 65535 with level 1, zero BP, the Main
					// slot type, IsNowGet false and a battle count of zero.
					if (id == 65535)
					{
						this.param.DeckBadge.DeckBadgeArray[i, j].ID = ushort.MaxValue;
						this.param.DeckBadge.DeckBadgeArray[i, j].Level = 1;
						this.param.DeckBadge.DeckBadgeArray[i, j].BPBattle = 0;
						this.param.DeckBadge.DeckBadgeArray[i, j].BPAccess = 0;
						this.param.DeckBadge.DeckBadgeArray[i, j].BPSleep = 0;
						this.param.DeckBadge.DeckBadgeArray[i, j].Slot = PlayerParam.eBadgeSlotType.Main;
						this.param.DeckBadge.DeckBadgeArray[i, j].IsNowGet = false;
						this.param.DeckBadge.DeckBadgeArray[i, j].BattleCount = 0U;
					}
					else
					{
						this.param.DeckBadge.DeckBadgeArray[i, j].ID = this.setLst[i, j].id;
						this.param.DeckBadge.DeckBadgeArray[i, j].Level = this.setLst[i, j].nowLv;
						this.param.DeckBadge.DeckBadgeArray[i, j].BPBattle = this.setLst[i, j].bpBtl;
						this.param.DeckBadge.DeckBadgeArray[i, j].BPAccess = this.setLst[i, j].bpAcc;
						this.param.DeckBadge.DeckBadgeArray[i, j].BPSleep = this.setLst[i, j].bpSlp;
						this.param.DeckBadge.DeckBadgeArray[i, j].Slot = this.setLst[i, j].sc;
						this.param.DeckBadge.DeckBadgeArray[i, j].IsNowGet = ((this.setLst[i, j].howGet != 0) ? true : false);
						this.param.DeckBadge.DeckBadgeArray[i, j].BattleCount = this.setLst[i, j].btlNum;
					}
				}
			}
			// After all decks are written, the active deck's row is copied into SetBadge, so the
			// equipped set follows setLst for this.deck.
			for (int i = 0; i < 6; i++)
			{
				this.param.SetBadge.SetBadgeArray[i].ID = this.param.DeckBadge.DeckBadgeArray[(int)this.deck, i].ID;
				this.param.SetBadge.SetBadgeArray[i].Level = this.param.DeckBadge.DeckBadgeArray[(int)this.deck, i].Level;
				this.param.SetBadge.SetBadgeArray[i].BPBattle = this.param.DeckBadge.DeckBadgeArray[(int)this.deck, i].BPBattle;
				this.param.SetBadge.SetBadgeArray[i].BPAccess = this.param.DeckBadge.DeckBadgeArray[(int)this.deck, i].BPAccess;
				this.param.SetBadge.SetBadgeArray[i].BPSleep = this.param.DeckBadge.DeckBadgeArray[(int)this.deck, i].BPSleep;
				this.param.SetBadge.SetBadgeArray[i].Slot = this.param.DeckBadge.DeckBadgeArray[(int)this.deck, i].Slot;
				this.param.SetBadge.SetBadgeArray[i].IsNowGet = this.param.DeckBadge.DeckBadgeArray[(int)this.deck, i].IsNowGet;
				this.param.SetBadge.SetBadgeArray[i].BattleCount = this.param.DeckBadge.DeckBadgeArray[(int)this.deck, i].BattleCount;
			}
			// Stock is saved from orgStkLst, not stkLst, so only changes that were applied to the
			// org copy reach the save data.
			for (int i = 0; i < 256; i++)
			{
				ushort id = this.orgStkLst[i].id;
				if (id == 65535)
				{
					this.param.StockBadge.StockBadgeArray[i].ID = ushort.MaxValue;
					this.param.StockBadge.StockBadgeArray[i].Level = 1;
					this.param.StockBadge.StockBadgeArray[i].BPBattle = 0;
					this.param.StockBadge.StockBadgeArray[i].BPAccess = 0;
					this.param.StockBadge.StockBadgeArray[i].BPSleep = 0;
					this.param.StockBadge.StockBadgeArray[i].IsNowGet = false;
					this.param.StockBadge.StockBadgeArray[i].BattleCount = 0U;
				}
				else
				{
					this.param.StockBadge.StockBadgeArray[i].ID = this.orgStkLst[i].id;
					this.param.StockBadge.StockBadgeArray[i].Level = this.orgStkLst[i].nowLv;
					this.param.StockBadge.StockBadgeArray[i].BPBattle = this.orgStkLst[i].bpBtl;
					this.param.StockBadge.StockBadgeArray[i].BPAccess = this.orgStkLst[i].bpAcc;
					this.param.StockBadge.StockBadgeArray[i].BPSleep = this.orgStkLst[i].bpSlp;
					this.param.StockBadge.StockBadgeArray[i].IsNowGet = ((this.orgStkLst[i].howGet != 0) ? true : false);
					this.param.StockBadge.StockBadgeArray[i].BattleCount = this.orgStkLst[i].btlNum;
				}
			}
			for (int i = 0; i < UIBadgeLayout.MSTBDG_MAX; i++)
			{
				ushort id = this.orgMstLst[i].id;
				if (id == 65535)
				{
					this.param.MasterBadge.MasterBadgeArray[i].ID = ushort.MaxValue;
					this.param.MasterBadge.MasterBadgeArray[i].Num = 0;
					// Empty master entries store BADGE_LV_MIN as their level. Filled entries below
					// store maxLV instead of nowLv.
					this.param.MasterBadge.MasterBadgeArray[i].Level = BADGE_LV_MIN;
					this.param.MasterBadge.MasterBadgeArray[i].IsNowGet = false;
					this.param.MasterBadge.MasterBadgeArray[i].BattleCount = 0U;
				}
				else
				{
					this.param.MasterBadge.MasterBadgeArray[i].ID = this.orgMstLst[i].id;
					this.param.MasterBadge.MasterBadgeArray[i].Num = this.orgMstLst[i].num;
					this.param.MasterBadge.MasterBadgeArray[i].Level = this.orgMstLst[i].maxLV;
					this.param.MasterBadge.MasterBadgeArray[i].IsNowGet = ((this.orgMstLst[i].howGet != 0) ? true : false);
					this.param.MasterBadge.MasterBadgeArray[i].BattleCount = this.orgMstLst[i].btlNum;
				}
			}
		}

		// Token: 0x0600552B RID: 21803 RVA: 0x0027E80C File Offset: 0x0027CA0C
		public void S_Init()
		{
			// flg is cleared before loading so that the load sets at most bit 32. The remaining
			// menu state is reset after the lists are built.
			this.flg = 0;
			this.MB_InitBdgPstLst();
			this.mode = 0;
			this.exit_mode = 0;
			this.sellNum = 1;
			this.cnt = 0;
			this.wait = 0;
			for (int i = 0; i < 32; i++)
			{
				this.bdgDraw[i] = true;
			}
			this.helpPage = 0;
			this.overBdgNum = 0;
		}

		// Token: 0x0600552C RID: 21804 RVA: 0x0027E874 File Offset: 0x0027CA74
		public bool S_StkLst_SchBdgSet(UIBadgeLayout.MenuBadgeData ibd)
		{
			// Walks back from index 255 past empty entries to find the last occupied one. This
			// relies on the list being packed from index 0.
			int num = 255;
			while (num >= 0 && (int)this.stkLst[num].id == 65535)
			{
				num--;
			}
			// When the list is empty, the badge goes straight into slot 0 of both lists.
			if (num < 0)
			{
				this.stkLst[0].Copy(ibd);
				this.orgStkLst[0].Copy(ibd);
				return true;
			}
			// If the last slot is occupied, the list is full and the method returns false without
			// inserting.
			if (num == 255)
			{
				return false;
			}
			// Shifts entries num down to 0 up by one, starting at the back so that nothing is
			// overwritten before it moves, then puts the new badge at the front. For example, with
			// entries 0 to 2 filled, 2 moves to 3, 1 to 2 and 0 to 1.
			while (num >= 0)
			{
				this.stkLst[num + 1].Copy(this.stkLst[num]);
				this.orgStkLst[num + 1].Copy(this.orgStkLst[num]);
				num--;
			}
			this.stkLst[0].Copy(ibd);
			this.orgStkLst[0].Copy(ibd);
			return true;
		}

		// Token: 0x0600552D RID: 21805 RVA: 0x0027E97C File Offset: 0x0027CB7C
		public bool S_MstLst_SchBdgSet(ushort ibdgID, uint BtlCount)
		{
			// Looks in orgMstLst for an entry with the same id. If there is none, it returns false
			// so the caller can add a new entry instead.
			bool flag = false;
			int i;
			for (i = 0; i < UIBadgeLayout.MSTBDG_MAX; i++)
			{
				if (this.orgMstLst[i].id == ibdgID)
				{
					flag = true;
					break;
				}
			}
			if (flag)
			{
				// The stack count goes up by one and is capped at BADGE_NUM_MAX.
				this.orgMstLst[i].num += 1;
				if ((int)this.orgMstLst[i].num > BADGE_NUM_MAX)
				{
					this.orgMstLst[i].num = BADGE_NUM_MAX;
				}
				if (this.orgMstLst[i].btlNum + BtlCount <= 4294967295U)
				{
					this.orgMstLst[i].btlNum += BtlCount;
				}
				else
				{
					this.orgMstLst[i].btlNum = uint.MaxValue;
				}
			}
			else
			{
				return false;
			}
			// The working list is searched by id on its own rather than reusing index i, and gets
			// the same count and battle updates. The method returns false if orgMstLst has the id
			// but mstLst does not.
			for (int j = 0; j < UIBadgeLayout.MSTBDG_MAX; j++)
			{
				if (this.mstLst[j].id == ibdgID)
				{
					this.mstLst[j].num += 1;
					if ((int)this.mstLst[j].num > BADGE_NUM_MAX)
					{
						this.mstLst[j].num = BADGE_NUM_MAX;
					}
					if (this.mstLst[j].btlNum + BtlCount <= 4294967295U)
					{
						this.mstLst[j].btlNum += BtlCount;
					}
					else
					{
						this.mstLst[j].btlNum = uint.MaxValue;
					}
					return true;
				}
			}
			return false;
		}

		// Token: 0x0600552F RID: 21807 RVA: 0x0027EB9C File Offset: 0x0027CD9C
		public bool S_MstLst_SchBlankSet(UIBadgeLayout.MenuBadgeData ibd)
		{
			// Uses the same front insertion as the stock version but over master entries 0 to 303,
			// and returns false when entry 303 is occupied.
			int num = 303;
			while (num >= 0 && (int)this.mstLst[num].id == 65535)
			{
				num--;
			}
			if (num < 0)
			{
				this.mstLst[0].Copy(ibd);
				this.orgMstLst[0].Copy(ibd);
				return true;
			}
			if (num == 303)
			{
				return false;
			}
			while (num >= 0)
			{
				this.mstLst[num + 1].Copy(this.mstLst[num]);
				this.orgMstLst[num + 1].Copy(this.orgMstLst[num]);
				num--;
			}
			this.mstLst[0].Copy(ibd);
			this.orgMstLst[0].Copy(ibd);
			return true;
		}

		// Token: 0x06005530 RID: 21808 RVA: 0x0027ECA4 File Offset: 0x0027CEA4
		public bool S_MstLst_Set(UIBadgeLayout.MenuBadgeData ibd)
		{
			// Adds to an existing master stack when the id is already present; otherwise it
			// inserts a new entry at the front. It returns false only if both fail.
			return this.S_MstLst_SchBdgSet(ibd.id, ibd.btlNum) || this.S_MstLst_SchBlankSet(ibd);
		}

		// Token: 0x06005531 RID: 21809 RVA: 0x0027ECC0 File Offset: 0x0027CEC0
		public bool S_MstLst_Set2(UIBadgeLayout.MenuBadgeData ibd, ushort isetID)
		{
			// If no master stack takes the badge, it is stored in pst slot isetID, but only when
			// that slot is empty (id 65535). Otherwise the method returns false and stores
			// nothing.
			if (this.S_MstLst_SchBdgSet(ibd.id, ibd.btlNum))
			{
				return true;
			}
			if ((int)this.pst[(int)isetID].id == 65535)
			{
				this.pst[(int)isetID].Copy(ibd);
				return true;
			}
			return false;
		}

		// Token: 0x06005532 RID: 21810 RVA: 0x0027ED0C File Offset: 0x0027CF0C
		public bool S_MstLst_Set3(UIBadgeLayout.MenuBadgeData ibd, ushort isetID)
		{
			// Unlike S_MstLst_Set2, a badge that no stack takes overwrites pst slot isetID
			// whatever that slot held, with num set to 2, and the method always returns true.
			if (!this.S_MstLst_SchBdgSet(ibd.id, ibd.btlNum))
			{
				this.pst[(int)isetID].Copy(ibd);
				this.pst[(int)isetID].num = 2;
			}
			return true;
		}

		// Token: 0x06005533 RID: 21811 RVA: 0x0027ED5C File Offset: 0x0027CF5C
		public void S_SellBadge(ref UIBadgeLayout.MenuBadgeData iselBdg)
		{
			// The unit price comes from the badge's yen base, yen add and current level. Every
			// branch adds the proceeds to money and then calls MB_NekuMoneyMaxCheck with the
			// wallet size.
			uint num = this.MB_GetBadgePrice(iselBdg.yenBase, iselBdg.yenAdd, iselBdg.nowLv);
			bool flag = false;
			// With flg bit 32 set, one badge is sold whatever sellNum is. A badge below max level
			// is cleared; a max-level stack loses one from num and is cleared when num reaches
			// zero.
			if ((this.flg & 32) != 0)
			{
				this.money += num;
				this.MB_NekuMoneyMaxCheck(this.wallet);
				if (iselBdg.nowLv != iselBdg.maxLV)
				{
					iselBdg.SetNullData();
					flag = true;
				}
				else
				{
					iselBdg.num -= 1;
					if (iselBdg.num == 0)
					{
						iselBdg.SetNullData();
						flag = true;
					}
				}
			}
			else if (iselBdg.nowLv != iselBdg.maxLV)
			{
				// Below max level each badge is a separate stock entry, so selling several means
				// finding sellNum matching entries.
				if (this.sellNum > 1)
				{
					// The selection is copied first, so isSame compares against a fixed value even
					// if the selected object is one of the entries cleared in the loop.
					UIBadgeLayout.MenuBadgeData menuBadgeData = new UIBadgeLayout.MenuBadgeData();
					menuBadgeData.Copy(iselBdg);
					this.money += num * (uint)this.sellNum;
					this.MB_NekuMoneyMaxCheck(this.wallet);
					// Scans stock from index 255 downward, clearing each matching entry until
					// sellNum of them have been removed.
					int num2 = 255;
					ushort sellNum = this.sellNum;
					while (sellNum > 0)
					{
						if (this.stkLst[num2].isSame(menuBadgeData))
						{
							this.stkLst[num2].SetNullData();
							sellNum -= 1;
						}
						num2--;
					}
					flag = true;
				}
				else
				{
					this.money += num;
					this.MB_NekuMoneyMaxCheck(this.wallet);
					iselBdg.SetNullData();
					flag = true;
				}
			}
			else
			{
				// At max level the badge is a stack. Money grows by price times sellNum and num
				// drops by sellNum, e.g. price 300 and sellNum 3 add 900 and turn a stack of 5
				// into 2. The entry is cleared only when num reaches 0.
				this.money += num * (uint)this.sellNum;
				this.MB_NekuMoneyMaxCheck(this.wallet);
				iselBdg.num -= this.sellNum;
				if (iselBdg.num == 0)
				{
					iselBdg.SetNullData();
					flag = true;
				}
			}
			// Both lists are re-sorted after every sale, whichever branch ran.
			this.MB_BadgeDataSort(0, this.param.Neku.BadgeSortMode);
			this.MB_BadgeDataSort(1, this.param.Neku.BadgeSortMode);
			// flag is set only when an entry was cleared, and in that case the selection moves to
			// the index derived from the list top.
			if (flag)
			{
				// The list top is divided by 120, truncated and multiplied by 4, e.g. 360 gives 3
				// * 4 = 12. Mode 0 takes that entry from stkLst and any other mode takes it from
				// mstLst.
				int num3 = (int)(UIBadgeLayout.mItemListTop / 120f) * 4;
				if (this.mode == 0)
				{
					this.selBdg.Copy(this.stkLst[num3]);
				}
				else
				{
					this.selBdg.Copy(this.mstLst[num3]);
				}
				// Passes the new selection index and cursor mode to UIBadgeLayout's static fields
				// and sets isSetUseCursor to false.
				UIBadgeLayout.mItemSelNo = num3;
				UIBadgeLayout.SetCursorMode = (int)this.mode;
				UIBadgeLayout.isSetUseCursor = false;
			}
		}
	}
}
