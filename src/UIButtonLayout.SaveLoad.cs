/*
 * Turns the player's saved equipment and stock into the item menu's working lists and writes them
 * back. ME_InitItemPstLst drives loading: it zeroes six attack/defence counters, calls
 * ME_LoadGlobalItemData to fill setLst (row 0 Neku, rows 1 to 3 partners; columns 0 to 3
 * equipment, column 4 food) and itmLst (stock), sorts itmLst by id, then builds category index
 * tables and scroll-bar sizes. ME_SaveGlobalItemData copies setLst, itmLst and per-character
 * status back into param. The value 9999 marks an empty slot or unused index throughout, and type
 * codes 2, 3 and 4 tag equipment, food and treasure. The enums give sprite and help-window
 * indices, and ANIM_ also aliases some of them under other names.
 */
using System;
using UnityEngine;

public partial class UIButtonLayout : MonoBehaviour
{
	/// <summary>
	/// BaseParts5 and ItmBackscreen in ANIM_ take their values from ItmPlateNekuB and BlackScreen
	/// here, so reordering these entries also shifts those two aliases.
	/// </summary>
	public enum ANIMPL_
	{
		ItmPlateBeatB,
		ItmPlateBeatF,
		ItmPlateJoshuaB,
		ItmPlateJoshuaF,
		ItmPlateNekuB,
		ItmPlateNekuF,
		ItmPlateShikiB,
		ItmPlateShikiF,
		BdgDeckAB,
		BdgDeckAF,
		BdgDeckBB,
		BdgDeckBF,
		BdgDeckCB,
		BdgDeckCF,
		BdgDeckDB,
		BdgDeckDF,
		BdgCoverA,
		BdgCoverB,
		BdgCoberC,
		BdgCoverD,
		BlackScreen,
		ComArrow,
		ItmCursor,
		DeckAOff,
		DeckBOff,
		DeckCOff,
		DeckDOff,
		RankA,
		RankB,
		RankC,
		RankD,
		RAnkE,
		RAnkS,
		HelpWinBtm,
		HelpWinMid,
		HelpWinTop,
		BdgShadow,
		ItemShadow,
		plateShadow,
		ItmPlateBeatFE,
		ItmPlateJoshuaFE,
		ItmPlateNekuFE,
		ItmPlateShikiFE
	}

	private enum ANIMDTL_
	{
		ItmWinDetail00,
		ItmWinDetail01,
		ItmWinDetail02,
		ItmWinDetail03,
		ItmWinDetail04
	}

	private enum ANIMHLP_
	{
		HelpBase,
		HelpLeftLck,
		HelpLeftOff,
		HelpLeftOn,
		HelpRightLck,
		HelpRightOff,
		HelpRightOn,
		HelpTopLck,
		HelpTopOff,
		HelpTopOn,
		HelpPlateOff,
		HelpPlateOn,
		HelpCloseOff,
		HelpCloseOn,
		HelpWinBtm,
		HelpWinMid,
		HelpWinTop,
		HelpTopLckE,
		HelpTopOffE,
		HelpTopOnE
	}

	public enum CHANGE_
	{
		SUCCESS,
		NO_FOOD,
		NO_EAT,
		NO_EAT_TODAY,
		NO_BRAVE,
		NO_PATURN,
		NO_EQUIP
	}

	/// <summary>
	/// MAX equals the count of entries above it (13), so it can size arrays indexed by this enum;
	/// new entries belong above it.
	/// </summary>
	private enum HELPOBJ_
	{
		WINDOW,
		CLOSEBTN,
		LEFTBTN,
		RIGHTBTN,
		PAGEBTN2,
		PAGEBTN3,
		PAGEBTN4,
		PAGEBTN5,
		PAGEBTN6,
		FRAMETOP,
		FRAMEMID,
		FRAMEBTM,
		TOPBTN,
		MAX
	}

	/// <summary>
	/// MAX equals the count of entries above it (8), so new entries belong above it.
	/// </summary>
	private enum HELPTEXT_
	{
		TITLE,
		PAGE,
		COMMNENT,
		BTN2TITLE,
		BTN3TITLE,
		BTN4TITLE,
		BTN5TITLE,
		BTN6TITLE,
		MAX
	}

	private partial class MEWORK
	{
		/// <summary>
		/// Fills every cell of setLst and every entry of itmLst from param and the item tables,
		/// then calls ME_LoadStatusData. Each filled cell sets all fields, zeroing the ones that do
		/// not apply to its type, so no values remain from an earlier load.
		/// </summary>
		public void ME_LoadGlobalItemData()
		{
			for (int i = 0; i < 4; i++)
			{
				ushort num = this.param.Neku.Equip.Item[i];
				// 9999 marks an empty equipment slot; SetNullData clears the cell.
				if (num == 9999)
				{
					this.setLst[0, i].SetNullData();
				}
				else
				{
					// The item id is turned into a per-type index, which keys both GetEquipData
					// and ItemGetArray.
					ushort num2 = (ushort)Item.ItemParam.GetTypeItemIndex((int)num);
					this.setLst[0, i].id = num;
					this.setLst[0, i].grpID = (ushort)Item.ItemParam.GetEquipData((int)num2).TextureID;
					// Type 2 tags equipment; ME_InitItemLstPstData groups entries by this code.
					// Worn items always count as one (num 1) and are not marked new (howGet 0).
					this.setLst[0, i].type = 2;
					this.setLst[0, i].part = (ushort)Item.ItemParam.GetEquipData((int)num2).Slot;
					this.setLst[0, i].stomach = 0;
					this.setLst[0, i].brave = (ushort)Item.ItemParam.GetEquipData((int)num2).Brave;
					this.setLst[0, i].atkAdd = (short)Item.ItemParam.GetEquipData((int)num2).Attack;
					this.setLst[0, i].defAdd = (short)Item.ItemParam.GetEquipData((int)num2).Defence;
					this.setLst[0, i].hpAdd = (short)Item.ItemParam.GetEquipData((int)num2).HP;
					this.setLst[0, i].num = 1;
					this.setLst[0, i].howGet = 0;
					// abilityFlg is 1 only when the ItemGetArray entry at the per-type index has
					// IsAbilityFlag set.
					this.setLst[0, i].abilityFlg = (ushort)((!this.param.ItemGet.ItemGetArray[(int)num2].IsAbilityFlag) ? 0 : 1);
					this.setLst[0, i].brand = (ushort)Item.ItemParam.GetEquipData((int)num2).Brand;
					this.setLst[0, i].price = (uint)Item.ItemParam.GetEquipData((int)num2).Price;
					this.setLst[0, i].ablID = (ushort)Item.ItemParam.GetEquipData((int)num2).AbilityID;
					this.setLst[0, i].ablOpenCast = (ushort)Item.ItemParam.GetEquipData((int)num2).OpenCastID;
					this.setLst[0, i].ablOpenLV = (ushort)Item.ItemParam.GetEquipData((int)num2).OpenLevel;
					this.setLst[0, i].paramID = 0;
					this.setLst[0, i].paramAdd = 0;
					this.setLst[0, i].syncBase = 0;
					this.setLst[0, i].syncAdd[0] = 0;
					this.setLst[0, i].syncAdd[1] = 0;
					this.setLst[0, i].syncAdd[2] = 0;
					this.setLst[0, i].syncAdd[3] = 0;
				}
			}
			// This order fixes setLst rows 1 to 3: Shiki in row 1, Joshua in row 2, Beat in row 3.
			// ME_SaveGlobalItemData writes row i+1 back to Partner.PartnerArray[i].
			PlayerParam.ePartnerType[] array = new PlayerParam.ePartnerType[]
			{
				PlayerParam.ePartnerType.Shiki,
				PlayerParam.ePartnerType.Joshua,
				PlayerParam.ePartnerType.Beat
			};
			for (int j = 0; j < 3; j++)
			{
				for (int k = 0; k < 4; k++)
				{
					// Partner equipment uses the same field mapping as Neku's slots above.
					ushort num3 = this.param.GetPartnerInfo(array[j]).Equip.Item[k];
					ushort num4 = (ushort)Item.ItemParam.GetTypeItemIndex((int)num3);
					if (num3 == 9999)
					{
						this.setLst[j + 1, k].SetNullData();
					}
					else
					{
						this.setLst[j + 1, k].id = num3;
						this.setLst[j + 1, k].grpID = (ushort)Item.ItemParam.GetEquipData((int)num4).TextureID;
						this.setLst[j + 1, k].type = 2;
						this.setLst[j + 1, k].part = (ushort)Item.ItemParam.GetEquipData((int)num4).Slot;
						this.setLst[j + 1, k].stomach = 0;
						this.setLst[j + 1, k].brave = (ushort)Item.ItemParam.GetEquipData((int)num4).Brave;
						this.setLst[j + 1, k].atkAdd = (short)Item.ItemParam.GetEquipData((int)num4).Attack;
						this.setLst[j + 1, k].defAdd = (short)Item.ItemParam.GetEquipData((int)num4).Defence;
						this.setLst[j + 1, k].hpAdd = (short)Item.ItemParam.GetEquipData((int)num4).HP;
						this.setLst[j + 1, k].num = 1;
						this.setLst[j + 1, k].howGet = 0;
						this.setLst[j + 1, k].abilityFlg = (ushort)((!this.param.ItemGet.ItemGetArray[(int)num4].IsAbilityFlag) ? 0 : 1);
						this.setLst[j + 1, k].brand = (ushort)Item.ItemParam.GetEquipData((int)num4).Brand;
						this.setLst[j + 1, k].price = (uint)Item.ItemParam.GetEquipData((int)num4).Price;
						this.setLst[j + 1, k].ablID = (ushort)Item.ItemParam.GetEquipData((int)num4).AbilityID;
						this.setLst[j + 1, k].ablOpenCast = (ushort)Item.ItemParam.GetEquipData((int)num4).OpenCastID;
						this.setLst[j + 1, k].ablOpenLV = (ushort)Item.ItemParam.GetEquipData((int)num4).OpenLevel;
						this.setLst[j + 1, k].paramID = 0;
						this.setLst[j + 1, k].paramAdd = 0;
						this.setLst[j + 1, k].syncBase = 0;
						this.setLst[j + 1, k].syncAdd[0] = 0;
						this.setLst[j + 1, k].syncAdd[1] = 0;
						this.setLst[j + 1, k].syncAdd[2] = 0;
						this.setLst[j + 1, k].syncAdd[3] = 0;
					}
				}
			}
			// Column 4 holds the equipped food, typed 3, with brand 14 as used for all food and
			// treasure entries.
			ushort num5 = this.param.Neku.Equip.Food;
			ushort num6 = (ushort)Item.ItemParam.GetTypeItemIndex((int)num5);
			if (num5 == 9999)
			{
				this.setLst[0, 4].SetNullData();
			}
			else
			{
				this.setLst[0, 4].id = num5;
				this.setLst[0, 4].grpID = (ushort)Item.ItemParam.GetFoodData((int)num6).TextureID;
				this.setLst[0, 4].type = 3;
				this.setLst[0, 4].part = 0;
				// For worn food, stomach comes from the character's saved Stomack. Stock food uses
				// the food table's Memory instead.
				this.setLst[0, 4].stomach = this.param.Neku.Equip.Stomack;
				this.setLst[0, 4].brave = 0;
				this.setLst[0, 4].atkAdd = 0;
				this.setLst[0, 4].defAdd = 0;
				this.setLst[0, 4].hpAdd = 0;
				this.setLst[0, 4].num = 1;
				this.setLst[0, 4].howGet = 0;
				this.setLst[0, 4].abilityFlg = 0;
				this.setLst[0, 4].brand = 14;
				this.setLst[0, 4].price = (uint)Item.ItemParam.GetFoodData((int)num6).Price;
				this.setLst[0, 4].ablID = 0;
				this.setLst[0, 4].ablOpenCast = 0;
				this.setLst[0, 4].ablOpenLV = 0;
				this.setLst[0, 4].paramID = (ushort)Item.ItemParam.GetFoodData((int)num6).TargetParamID;
				this.setLst[0, 4].paramAdd = (short)Item.ItemParam.GetFoodData((int)num6).AddValue;
				this.setLst[0, 4].syncBase = (short)Item.ItemParam.GetFoodData((int)num6).BaseSync;
				// Four per-character sync values are copied from PlayerSync in index order.
				this.setLst[0, 4].syncAdd[0] = (short)Item.ItemParam.GetFoodData((int)num6).PlayerSync[0];
				this.setLst[0, 4].syncAdd[1] = (short)Item.ItemParam.GetFoodData((int)num6).PlayerSync[1];
				this.setLst[0, 4].syncAdd[2] = (short)Item.ItemParam.GetFoodData((int)num6).PlayerSync[2];
				this.setLst[0, 4].syncAdd[3] = (short)Item.ItemParam.GetFoodData((int)num6).PlayerSync[3];
			}
			for (int l = 0; l < 3; l++)
			{
				num5 = this.param.GetPartnerInfo(array[l]).Equip.Food;
				num6 = (ushort)Item.ItemParam.GetTypeItemIndex((int)num5);
				if (num5 == 9999)
				{
					this.setLst[l + 1, 4].SetNullData();
				}
				else
				{
					this.setLst[l + 1, 4].id = num5;
					this.setLst[l + 1, 4].grpID = (ushort)Item.ItemParam.GetFoodData((int)num6).TextureID;
					this.setLst[l + 1, 4].type = 3;
					this.setLst[l + 1, 4].part = 0;
					this.setLst[l + 1, 4].stomach = this.param.GetPartnerInfo(array[l]).Equip.Stomack;
					this.setLst[l + 1, 4].brave = 0;
					this.setLst[l + 1, 4].atkAdd = 0;
					this.setLst[l + 1, 4].defAdd = 0;
					this.setLst[l + 1, 4].hpAdd = 0;
					this.setLst[l + 1, 4].num = 1;
					this.setLst[l + 1, 4].howGet = 0;
					this.setLst[l + 1, 4].abilityFlg = 0;
					this.setLst[l + 1, 4].brand = 14;
					this.setLst[l + 1, 4].price = (uint)Item.ItemParam.GetFoodData((int)num6).Price;
					this.setLst[l + 1, 4].ablID = 0;
					this.setLst[l + 1, 4].ablOpenCast = 0;
					this.setLst[l + 1, 4].ablOpenLV = 0;
					this.setLst[l + 1, 4].paramID = (ushort)Item.ItemParam.GetFoodData((int)num6).TargetParamID;
					this.setLst[l + 1, 4].paramAdd = (short)Item.ItemParam.GetFoodData((int)num6).AddValue;
					this.setLst[l + 1, 4].syncBase = (short)Item.ItemParam.GetFoodData((int)num6).BaseSync;
					this.setLst[l + 1, 4].syncAdd[0] = (short)Item.ItemParam.GetFoodData((int)num6).PlayerSync[0];
					this.setLst[l + 1, 4].syncAdd[1] = (short)Item.ItemParam.GetFoodData((int)num6).PlayerSync[1];
					this.setLst[l + 1, 4].syncAdd[2] = (short)Item.ItemParam.GetFoodData((int)num6).PlayerSync[2];
					this.setLst[l + 1, 4].syncAdd[3] = (short)Item.ItemParam.GetFoodData((int)num6).PlayerSync[3];
				}
			}
			// num7 is the write cursor into itmLst. Only non-empty stock entries of type Equip,
			// Food or Tresure advance it. Entries are packed at the front in stock order, and
			// stock of any other type is left out.
			int num7 = 0;
			for (int m = 0; m < ITEM_MAX; m++)
			{
				num5 = this.param.StockItem.StockItemArray[m].ID;
				if (num5 != 9999)
				{
					// Stock IDs are item ids minus 304; ME_SaveGlobalItemData subtracts it again.
					// Example: stock ID 10 becomes item id 314.
					num5 += 304;
					num6 = (ushort)Item.ItemParam.GetTypeItemIndex((int)num5);
					Item.eItemType num8 = (Item.eItemType)Item.ItemParam.GetItemType((int)num5);
					if (num8 == Item.eItemType.Equip)
					{
						this.itmLst[num7].id = num5;
						this.itmLst[num7].grpID = (ushort)Item.ItemParam.GetEquipData((int)num6).TextureID;
						this.itmLst[num7].type = 2;
						this.itmLst[num7].part = (ushort)Item.ItemParam.GetEquipData((int)num6).Slot;
						this.itmLst[num7].stomach = 0;
						this.itmLst[num7].brave = (ushort)Item.ItemParam.GetEquipData((int)num6).Brave;
						this.itmLst[num7].atkAdd = (short)Item.ItemParam.GetEquipData((int)num6).Attack;
						this.itmLst[num7].defAdd = (short)Item.ItemParam.GetEquipData((int)num6).Defence;
						this.itmLst[num7].hpAdd = (short)Item.ItemParam.GetEquipData((int)num6).HP;
						this.itmLst[num7].num = this.param.StockItem.StockItemArray[m].Num;
						// howGet is 1 when the stock entry's IsNowGet is set, else 0.
						this.itmLst[num7].howGet = (ushort)((!this.param.StockItem.StockItemArray[m].IsNowGet) ? 0 : 1);
						this.itmLst[num7].abilityFlg = (ushort)((!this.param.ItemGet.ItemGetArray[(int)num6].IsAbilityFlag) ? 0 : 1);
						this.itmLst[num7].brand = (ushort)Item.ItemParam.GetEquipData((int)num6).Brand;
						this.itmLst[num7].price = (uint)Item.ItemParam.GetEquipData((int)num6).Price;
						this.itmLst[num7].ablID = (ushort)Item.ItemParam.GetEquipData((int)num6).AbilityID;
						this.itmLst[num7].ablOpenCast = (ushort)Item.ItemParam.GetEquipData((int)num6).OpenCastID;
						this.itmLst[num7].ablOpenLV = (ushort)Item.ItemParam.GetEquipData((int)num6).OpenLevel;
						this.itmLst[num7].paramID = 0;
						this.itmLst[num7].paramAdd = 0;
						this.itmLst[num7].syncBase = 0;
						this.itmLst[num7].syncAdd[0] = 0;
						this.itmLst[num7].syncAdd[1] = 0;
						this.itmLst[num7].syncAdd[2] = 0;
						this.itmLst[num7].syncAdd[3] = 0;
						num7++;
					}
					else if (num8 == Item.eItemType.Food)
					{
						this.itmLst[num7].id = num5;
						this.itmLst[num7].grpID = (ushort)Item.ItemParam.GetFoodData((int)num6).TextureID;
						this.itmLst[num7].type = 3;
						this.itmLst[num7].part = 0;
						this.itmLst[num7].stomach = (ushort)Item.ItemParam.GetFoodData((int)num6).Memory;
						this.itmLst[num7].brave = 0;
						this.itmLst[num7].atkAdd = 0;
						this.itmLst[num7].defAdd = 0;
						this.itmLst[num7].hpAdd = 0;
						this.itmLst[num7].num = this.param.StockItem.StockItemArray[m].Num;
						this.itmLst[num7].howGet = (ushort)((!this.param.StockItem.StockItemArray[m].IsNowGet) ? 0 : 1);
						this.itmLst[num7].abilityFlg = 0;
						this.itmLst[num7].brand = 14;
						this.itmLst[num7].price = (uint)Item.ItemParam.GetFoodData((int)num6).Price;
						this.itmLst[num7].ablID = 0;
						this.itmLst[num7].ablOpenCast = 0;
						this.itmLst[num7].ablOpenLV = 0;
						this.itmLst[num7].paramID = (ushort)Item.ItemParam.GetFoodData((int)num6).TargetParamID;
						this.itmLst[num7].paramAdd = (short)Item.ItemParam.GetFoodData((int)num6).AddValue;
						this.itmLst[num7].syncBase = (short)Item.ItemParam.GetFoodData((int)num6).BaseSync;
						this.itmLst[num7].syncAdd[0] = (short)Item.ItemParam.GetFoodData((int)num6).PlayerSync[0];
						this.itmLst[num7].syncAdd[1] = (short)Item.ItemParam.GetFoodData((int)num6).PlayerSync[1];
						this.itmLst[num7].syncAdd[2] = (short)Item.ItemParam.GetFoodData((int)num6).PlayerSync[2];
						this.itmLst[num7].syncAdd[3] = (short)Item.ItemParam.GetFoodData((int)num6).PlayerSync[3];
						num7++;
					}
					else if (num8 == Item.eItemType.Tresure)
					{
						this.itmLst[num7].id = num5;
						this.itmLst[num7].grpID = (ushort)Item.ItemParam.GetTreasureData((int)num6).TextureID;
						this.itmLst[num7].type = 4;
						this.itmLst[num7].part = 0;
						this.itmLst[num7].stomach = 0;
						this.itmLst[num7].brave = 0;
						this.itmLst[num7].atkAdd = 0;
						this.itmLst[num7].defAdd = 0;
						this.itmLst[num7].hpAdd = 0;
						this.itmLst[num7].num = this.param.StockItem.StockItemArray[m].Num;
						this.itmLst[num7].howGet = 0;
						this.itmLst[num7].abilityFlg = 0;
						this.itmLst[num7].brand = 14;
						this.itmLst[num7].price = (uint)Item.ItemParam.GetTreasureData((int)num6).Price;
						this.itmLst[num7].ablID = 0;
						this.itmLst[num7].ablOpenCast = 0;
						this.itmLst[num7].ablOpenLV = 0;
						this.itmLst[num7].paramID = 0;
						this.itmLst[num7].paramAdd = 0;
						this.itmLst[num7].syncBase = 0;
						this.itmLst[num7].syncAdd[0] = 0;
						this.itmLst[num7].syncAdd[1] = 0;
						this.itmLst[num7].syncAdd[2] = 0;
						this.itmLst[num7].syncAdd[3] = 0;
						// Each treasure's id and quantity are passed to ME_AtkDefUpSealCnt.
						// ME_InitItemPstLst zeroes the six attack/defence fields before this load
						// runs.
						this.ME_AtkDefUpSealCnt(this.itmLst[num7].id, this.itmLst[num7].num);
						num7++;
					}
				}
			}
			// Entries after the last copied item are cleared, so none from an earlier load stay
			// past the packed items.
			while (num7 < ITEM_MAX)
			{
				this.itmLst[num7].SetNullData();
				num7++;
			}
			// Status loading runs only after setLst and itmLst are both filled.
			this.ME_LoadStatusData();
		}

		/// <summary>
		/// Writes the itmLst indices of every entry with the given type and part into row ictgr, in
		/// itmLst order, and returns how many it wrote. Cells past that count are not touched.
		/// Example: matches at indices 2 and 5 give row [2, 5, …] and return 2.
		/// </summary>
		public ushort ME_MakeCtgrLst(ushort ictgr, ushort itype, ushort ipart)
		{
			ushort num = 0;
			for (int i = 0; i < ITEM_MAX; i++)
			{
				if (this.itmLst[i].type == itype && this.itmLst[i].part == ipart)
				{
					this.itmLstCtgr[(int)ictgr, (int)num] = i;
					num += 1;
				}
			}
			return num;
		}

		/// <summary>
		/// Same as ME_MakeCtgrLst but matches on type alone, ignoring part.
		/// </summary>
		public ushort ME_MakeCtgrLst2(ushort ictgr, ushort itype)
		{
			ushort num = 0;
			for (int i = 0; i < ITEM_MAX; i++)
			{
				if (this.itmLst[i].type == itype)
				{
					this.itmLstCtgr[(int)ictgr, (int)num] = i;
					num += 1;
				}
			}
			return num;
		}

		/// <summary>
		/// Rounds a count up to a multiple of 4 with a floor of 12. Examples: 0 and 5 give 12, 13
		/// gives 16, 16 stays 16.
		/// </summary>
		public ushort ME_Cal_itemLstMax(ushort inum)
		{
			if (inum < 12)
			{
				return 12;
			}
			if (inum % 4 == 0)
			{
				return inum;
			}
			return (ushort)((inum / 4 + 1) * 4);
		}

		/// <summary>
		/// Insertion sort of itmLst by ascending id, in place. Equal ids keep their order because
		/// the loop only swaps on strictly smaller. Entries with id 9999 end up behind all smaller
		/// ids.
		/// </summary>
		public void ME_ItemDataSort()
		{
			for (int i = 1; i < ITEM_MAX; i++)
			{
				int num = i - 1;
				// The break after num drops below 0 keeps itmLst[-1] from ever being read.
				while (this.itmLst[num + 1].id < this.itmLst[num].id)
				{
					UIButtonLayout.MenuEquipData value = this.itmLst[num + 1];
					this.itmLst[num + 1] = this.itmLst[num];
					this.itmLst[num] = value;
					num--;
					if (num < 0)
					{
						break;
					}
				}
			}
		}

		/// <summary>
		/// Builds nine index rows over itmLst. Rows 0 to 5 hold equipment by part 0 to 5, row 6
		/// holds food, row 7 treasure, and row 8 all non-empty entries. It then sets list length
		/// and scroll-bar values for each row.
		/// </summary>
		public void ME_InitItemLstPstData()
		{
			ushort[] array = new ushort[9];
			for (int i = 0; i < 9; i++)
			{
				for (int j = 0; j < ITEM_MAX; j++)
				{
					// Pre-filling with 9999 makes every unused cell past a row's count read as
					// empty.
					this.itmLstCtgr[i, j] = 9999;
				}
			}
			array[0] = this.ME_MakeCtgrLst(0, 2, 0);
			array[1] = this.ME_MakeCtgrLst(1, 2, 1);
			array[2] = this.ME_MakeCtgrLst(2, 2, 2);
			array[3] = this.ME_MakeCtgrLst(3, 2, 3);
			array[4] = this.ME_MakeCtgrLst(4, 2, 4);
			array[5] = this.ME_MakeCtgrLst(5, 2, 5);
			array[6] = this.ME_MakeCtgrLst2(6, 3);
			array[7] = this.ME_MakeCtgrLst2(7, 4);
			// Row 8 keeps each entry at its own index k instead of packing. It is a gap-free
			// prefix only when empty entries sit at the end, as after ME_ItemDataSort.
			for (int k = 0; k < ITEM_MAX; k++)
			{
				if (this.itmLst[k].id != 9999)
				{
					this.itmLstCtgr[8, k] = k;
				}
			}
			// The row 8 count is the sum of rows 0 to 7 rather than a separate count, so an entry
			// matching none of those rows is not included.
			ushort num = 0;
			for (int l = 0; l < 8; l++)
			{
				num += array[l];
			}
			array[8] = num;
			for (int m = 0; m < 9; m++)
			{
				// Example: 13 entries give itemLstMax 16, sbarMaxID 16/4-2 = 2 and sbarType 0. Any
				// count from 0 to 12 gives 12, 1 and sbarType 1.
				this.itemLstMax[m] = this.ME_Cal_itemLstMax(array[m]);
				this.sbarMaxID[m] = (ushort)(this.itemLstMax[m] / 4 - 2);
				this.sbarCntNum[m] = this.sbarMaxID[m];
				if (array[m] <= 12)
				{
					this.sbarType[m] = 1;
				}
				else
				{
					this.sbarType[m] = 0;
				}
			}
		}

		/// <summary>
		/// Passes through ParameterUtility.EnterTimeCalc unchanged.
		/// </summary>
		public uint ME_EnterTimeCal()
		{
			return ParameterUtility.EnterTimeCalc();
		}

		/// <summary>
		/// Order matters: the counters are zeroed before loading adds treasure counts, and the sort
		/// must run before ME_InitItemLstPstData because the category rows store positions in
		/// itmLst.
		/// </summary>
		public void ME_InitItemPstLst()
		{
			this.shikiAtkUp = 0;
			this.shikiDefUp = 0;
			this.joshuaAtkUp = 0;
			this.joshuaDefUp = 0;
			this.beatAtkUp = 0;
			this.beatDefUp = 0;
			this.ME_LoadGlobalItemData();
			this.ME_ItemDataSort();
			this.ME_InitItemLstPstData();
			this.selItem.SetNullData();
			// When the computed enter time differs from the stored equipEnterTime, all four
			// stomachMax values reset. Storing the new value afterwards means a repeat call with
			// the same value does not reset them again.
			uint num = this.ME_EnterTimeCal();
			if (num != this.param.equipEnterTime)
			{
				for (int i = 0; i < 4; i++)
				{
					this.status[i].stomachMax = PARAM_STOMACH_MAX;
				}
			}
			this.param.equipEnterTime = num;
			// Holding stock item 437 (item 741) refills stomachMax as well.
			if (this.param.StockItem.StockItemArray[437].Num > 0)
			{
				for (int i = 0; i < 4; i++)
				{
					this.status[i].stomachMax = PARAM_STOMACH_MAX;
				}
			}
		}

		/// <summary>
		/// Writes setLst ids, the food stomach and each status stomachMax back into param. Row 0
		/// goes to Neku and rows 1 to 3 go to PartnerArray[0] to [2].
		/// </summary>
		public void ME_SaveGlobalItemData()
		{
			for (int i = 0; i < 4; i++)
			{
				this.param.Neku.Equip.Item[i] = this.setLst[0, i].id;
			}
			this.param.Neku.Equip.Food = this.setLst[0, 4].id;
			this.param.Neku.Equip.Stomack = this.setLst[0, 4].stomach;
			this.param.Neku.Equip.StomackMax = this.status[0].stomachMax;
			for (int i = 0; i < 3; i++)
			{
				for (int j = 0; j < 4; j++)
				{
					this.param.Partner.PartnerArray[i].Equip.Item[j] = this.setLst[i + 1, j].id;
				}
				this.param.Partner.PartnerArray[i].Equip.Food = this.setLst[i + 1, 4].id;
				this.param.Partner.PartnerArray[i].Equip.Stomack = this.setLst[i + 1, 4].stomach;
				this.param.Partner.PartnerArray[i].Equip.StomackMax = this.status[i + 1].stomachMax;
			}
			// For each stock index i, searches itmLst for item id i+304 (i = 10 looks for 314).
			// When no entry has that id, StockItemArray[i] is left unchanged.
			for (int i = 0; i < ITEM_MAX; i++)
			{
				int j = 0;
				bool flag = false;
				// Linear search that stops at the first match, leaving j on it.
				while (j < ITEM_MAX && !flag)
				{
					if (this.itmLst[j].id == i + 304)
					{
						flag = true;
					}
					else
					{
						j++;
					}
				}
				if (flag)
				{
					this.param.StockItem.StockItemArray[i].ID = (ushort)(this.itmLst[j].id - 304);
					this.param.StockItem.StockItemArray[i].Num = this.itmLst[j].num;
					this.param.StockItem.StockItemArray[i].IsNowGet = ((this.itmLst[j].howGet != 0) ? true : false);
				}
			}
			// Sync is copied back only when Neku.Partner is nonzero, from status[1] to [3] into
			// PartnerArray[0] to [2].
			if ((int)this.param.Neku.Partner != 0)
			{
				this.param.Partner.PartnerArray[0].Sync = this.status[1].sync;
				this.param.Partner.PartnerArray[1].Sync = this.status[2].sync;
				this.param.Partner.PartnerArray[2].Sync = this.status[3].sync;
			}
		}

		/// <summary>
		/// Plays a character's taste voice. iptrID picks the row (0 neku, 1 shiki, 2 yoshua, 3
		/// biito, as labelled) and must be 0 to 3.
		/// </summary>
		public void ME_SetFoodTasteVoice(ushort iptrID, ushort isyncAdd)
		{
			SoundManager.eStreamLabel[,] array = new SoundManager.eStreamLabel[,]
			{
				{
					SoundManager.eStreamLabel.STRM_neku_fld_goot_L01,
					SoundManager.eStreamLabel.STRM_neku_fld_goot_S01,
					SoundManager.eStreamLabel.STRM_neku_fld_average01,
					SoundManager.eStreamLabel.STRM_neku_fld_notgoot_S01,
					SoundManager.eStreamLabel.STRM_neku_fld_notgoot_L01
				},
				{
					SoundManager.eStreamLabel.STRM_shiki_fld_goot_L01,
					SoundManager.eStreamLabel.STRM_shiki_fld_goot_S01,
					SoundManager.eStreamLabel.STRM_shiki_fld_average01,
					SoundManager.eStreamLabel.STRM_shiki_fld_notgoot_S01,
					SoundManager.eStreamLabel.STRM_shiki_fld_notgoot_L01
				},
				{
					SoundManager.eStreamLabel.STRM_yoshua_fld_goot_L01,
					SoundManager.eStreamLabel.STRM_yoshua_fld_goot_S01,
					SoundManager.eStreamLabel.STRM_yoshua_fld_average01,
					SoundManager.eStreamLabel.STRM_yoshua_fld_notgoot_S01,
					SoundManager.eStreamLabel.STRM_yoshua_fld_notgoot_L01
				},
				{
					SoundManager.eStreamLabel.STRM_biito_fld_goot_L01,
					SoundManager.eStreamLabel.STRM_biito_fld_goot_S01,
					SoundManager.eStreamLabel.STRM_biito_fld_average01,
					SoundManager.eStreamLabel.STRM_biito_fld_notgoot_S01,
					SoundManager.eStreamLabel.STRM_biito_fld_notgoot_L01
				}
			};
			ushort num = isyncAdd;
			// Values above 4 have no column, so the method returns silently with no sound.
			if (num > 4)
			{
				return;
			}
			// Reverses the scale: isyncAdd 4 picks column 0 (goot_L01), 2 picks average01, and 0
			// picks column 4 (notgoot_L01).
			num = (ushort)(4 - num);
			SoundManager.PlayStream(array[(int)iptrID, (int)num]);
		}
	}

	/// <summary>
	/// Entries up to ItmTxtFriendE count up from 0; the entries after them are aliases that reuse
	/// existing values and add no new indices.
	/// </summary>
	public enum ANIM_
	{
		ItmFood00,
		ItmFood01,
		ItmFood02,
		ComBackOff,
		ComBackOn,
		ComChrArrow,
		ComChrBeat,
		ComChrJoshua,
		ComChrNeku,
		ComChrShiki,
		ComHelpOff,
		ComHelpOn,
		ScrBar0,
		ScrBar1,
		ItmIndicatorP00,
		ItmIndicatorP01,
		ItmIndicatorP02,
		ItmLeftOff,
		ItmLeftOn,
		ItmRightOff,
		ItmRightOn,
		ItmSortAccrOff,
		ItmSortAcceOn,
		ITmSortAllOff,
		ItmSortAllOn,
		ItmSortBtmOff,
		ItmSortBtmOn,
		ItmSortEtcOff,
		ItmSortEtcOn,
		ItmSortFoodOff,
		ItmSortFoodOn,
		ItmSortHeadOff,
		ItmSortHeadOn,
		ItmSortOverOff,
		ItmSortOverOn,
		ItmSortShoeOff,
		ItmSortShoeOn,
		ItmSortTopOff,
		ItmSortTopOn,
		ItmTxtFriend,
		ItmBaseB,
		ItmBaseB2,
		ComPltNumber,
		ComLeftTouch,
		ComRightTouch,
		BlackMask,
		ItmCursorEQ,
		ComBrand01,
		ComBrand02,
		ComBrand03,
		ComBrand04,
		ComBrand05,
		ComBrand06,
		ComBrand07,
		ComBrand08,
		ComBrand09,
		ComBrand10,
		ComBrand11,
		ComBrand12,
		ComBrand13,
		ComCursor00,
		ComCursor01,
		ComCursor02,
		ComCursor03,
		AbiIcon,
		ComWin,
		ComOkOff,
		ComOkOn,
		ScrBar2,
		CursorEQWH,
		PlateEQ,
		CursorEQ,
		ComHelpOffE,
		ComHelpOnE,
		ComOkOffE,
		ComOkOnE,
		ComPltNumerE,
		ItmSortAllOffE,
		ItmSortAllOnE,
		ItmTxtFriendE,
		// Names Start uses for entries above, by what each sprite shows.
		ItmCursor1					= ComCursor00 - 5,
		/// <summary>
		/// ComCursor00 is 60, so ItmCursor1 is 55, the same value as ComBrand09, and ItmCursor2 to
		/// ItmCursor4 are 56 to 58.
		/// </summary>
		ItmCursor2					= ComCursor01 - 5,
		ItmCursor3					= ComCursor02 - 5,
		ItmCursor4					= ComCursor03 - 5,
		BasePlate2					= ItmBaseB2,
		/// <summary>
		/// ANIMPL_.ItmPlateNekuB is 4, so BaseParts5 shares its value with ComBackOn.
		/// </summary>
		BaseParts5					= (int)ANIMPL_.ItmPlateNekuB,
		StusPlayer					= ComChrNeku,
		StusPlayerChangePartner2	= ComChrArrow,
		ItmPartnerSelectText		= ItmTxtFriend,
		ItmPartnerSelect01			= ComChrShiki,
		ItmPartnerSelect02			= ComChrJoshua,
		ItmPartnerSelect03			= ComChrBeat,
		ItmNumPlate					= ComPltNumber,
		ItmAbl_00_Plate				= AbiIcon,
		ItmArrow_Left				= PlateEQ,
		ItmArrowCursor_Left			= CursorEQ,
		ItmDirArrow					= CursorEQWH,
		ItmItemUse					= ItmLeftOff,
		ItmItemThrow				= ItmRightOff,
		CommonAllBackBtn			= ComBackOff,
		ItmErrWindow				= ComWin,
		ItmErrWindowBtn				= ComOkOff,
		ItmTouchButtonLeft			= ComLeftTouch,
		ItmTouchButtonRight			= ComRightTouch,
		ItmScrBarCenter				= ScrBar0,
		ItmScrBarTop				= ScrBar1,
		ItmScrBarBottom				= ScrBar2,
		/// <summary>
		/// ANIMPL_.BlackScreen is 20, so ItmBackscreen shares its value with ItmRightOn.
		/// </summary>
		ItmBackscreen				= (int)ANIMPL_.BlackScreen,
		CommonAllHelpBtn			= ComHelpOff
	}
}
