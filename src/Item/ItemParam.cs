using System.Collections.Generic;
using UnityEngine;

namespace Item
{
	/// <summary>
	/// Kind of an item id: 0..303 are badges, then equipment, food and treasures in that order.
	/// </summary>
	public enum eItemType
	{
		Badge = 1,
		Equip,
		Food,
		Tresure,
		None,
	}

	/// <summary>
	/// Items named by their id: the "seal" treasures that raise a partner's attack (x230) or
	/// defence (x240); x is 2 for Shiki, 3 for Joshua and 4 for Beat.
	/// </summary>
	public enum eItemLabel
	{
		item_3230	= 716,
		item_3240	= 717,
		item_3330	= 724,
		item_3340	= 725,
		item_3430	= 732,
		item_3440	= 733,
	}

	/// <summary>
	/// Item master data, read from the tables Data/item_equip, Data/item_food and
	/// Data/item_treasure (one row per item after a header line, comma separated).
	/// </summary>
	public class ItemParam
	{
		/// <summary>
		/// Id of the first item that is not a badge.
		/// </summary>
		public const int cItemTop = 304;

		public class EquipData
		{
			public int						Price;
			public int						Attack;
			public int						Defence;
			public int						HP;
			public PlayerParam.eBrandType	Brand;
			public int						TextureID;		// icon (ItemIcon animation)
			public int						Slot;			// part 0..5: head, top, bottom, over, shoes, accessory
			public int						Brave;			// brave it takes to wear
			public int						AbilityID;		// AbilityParam.eAbilityID; 9999 is none
			public int						OpenCastID;		// the shop clerk who reveals the ability, from OpenLevel on
			public int						OpenLevel;
		}

		public class FoodData
		{
			public int		Price;
			public int		TextureID;
			public int		Memory;			// stomach marks it fills
			public int		TargetParamID;	// stat it raises (MENU_SYSTEM_ FOOD_TEXT_01 + n)
			public int		AddValue;
			public int		BaseSync;		// base of the sync gain
			public int[]	PlayerSync;		// taste of each character, 0..4 (4 the best)
		}

		public class TreasureData
		{
			public int		Price;
			public int		TextureID;
		}

		private static EquipData[]		sEquip;
		private static FoodData[]		sFood;
		private static TreasureData[]	sTreasure;

		private static void Load()
		{
			if (sEquip != null)
			{
				return;
			}
			List<int[]> rows = ReadTable("Data/item_equip");
			sEquip = new EquipData[rows.Count];
			for (int i = 0; i < rows.Count; i++)
			{
				sEquip[i] = new EquipData { Price = rows[i][0], Attack = rows[i][1], Defence = rows[i][2], HP = rows[i][3], Brand = (PlayerParam.eBrandType)rows[i][4],
					TextureID = rows[i][5], Slot = rows[i][6], Brave = rows[i][7], AbilityID = rows[i][8], OpenCastID = rows[i][9], OpenLevel = rows[i][10] };
			}
			rows = ReadTable("Data/item_food");
			sFood = new FoodData[rows.Count];
			for (int i = 0; i < rows.Count; i++)
			{
				sFood[i] = new FoodData { Price = rows[i][0], TextureID = rows[i][1], Memory = rows[i][2], TargetParamID = rows[i][3], AddValue = rows[i][4],
					BaseSync = rows[i][5], PlayerSync = new int[] { rows[i][6], rows[i][7], rows[i][8], rows[i][9] } };
			}
			rows = ReadTable("Data/item_treasure");
			sTreasure = new TreasureData[rows.Count];
			for (int i = 0; i < rows.Count; i++)
			{
				sTreasure[i] = new TreasureData { Price = rows[i][0], TextureID = rows[i][1] };
			}
		}

		/// <summary>
		/// The rows of a table under Resources, after its header line, as numbers.
		/// </summary>
		public static List<int[]> ReadTable(string inPath)
		{
			TextAsset text = Resources.Load(inPath) as TextAsset;
			List<int[]> rows = new List<int[]>();
			string[] lines = text.text.Split('\n');
			for (int i = 1; i < lines.Length; i++)
			{
				string line = lines[i].Trim();
				if (line.Length == 0)
				{
					continue;
				}
				string[] cells = line.Split(',');
				int[] row = new int[cells.Length];
				for (int j = 0; j < cells.Length; j++)
				{
					row[j] = int.Parse(cells[j].Trim());
				}
				rows.Add(row);
			}
			return rows;
		}

		/// <summary>
		/// Number of items that are not badges.
		/// </summary>
		public static int GetItemMax()
		{
			Load();
			return sEquip.Length + sFood.Length + sTreasure.Length;
		}

		public static eItemType GetItemType(int inItemID)
		{
			Load();
			int idx = inItemID - cItemTop;
			if (inItemID < 0)
			{
				return eItemType.None;
			}
			if (idx < 0)
			{
				return eItemType.Badge;
			}
			if (idx < sEquip.Length)
			{
				return eItemType.Equip;
			}
			if (idx < sEquip.Length + sFood.Length)
			{
				return eItemType.Food;
			}
			if (idx < GetItemMax())
			{
				return eItemType.Tresure;
			}
			return eItemType.None;
		}

		/// <summary>
		/// Index of the item within the table of its kind (a badge's is its id).
		/// </summary>
		public static int GetTypeItemIndex(int inItemID)
		{
			switch (GetItemType(inItemID))
			{
			case eItemType.Equip:
				return inItemID - cItemTop;
			case eItemType.Food:
				return inItemID - cItemTop - sEquip.Length;
			case eItemType.Tresure:
				return inItemID - cItemTop - sEquip.Length - sFood.Length;
			default:
				return inItemID;
			}
		}

		public static EquipData GetEquipData(int inIndex)
		{
			Load();
			return sEquip[inIndex];
		}

		public static FoodData GetFoodData(int inIndex)
		{
			Load();
			return sFood[inIndex];
		}

		public static TreasureData GetTreasureData(int inIndex)
		{
			Load();
			return sTreasure[inIndex];
		}
	}
}
