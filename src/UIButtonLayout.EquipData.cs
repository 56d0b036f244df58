/*
 * Builds and evaluates the data behind an equipment menu. Each item is loaded into a MenuEquipData
 * row, equipped rows sit in a per-character grid, and per-character totals are derived into
 * MenuEquipStatus entries. MEWORK owns all of this state. ME_ItemData_SetAll fills the item list
 * from the Item tables and then calls ME_LoadStatusData, which reads base values from the shared
 * PlayerParam and derives bonuses through the ME_Get helpers. After equipment in setLst changes,
 * ME_UpdateStatusData recomputes only the fields that depend on equipment.
 */
using System;
using UnityEngine;

public partial class UIButtonLayout : MonoBehaviour
{
	/// <summary>
	/// Calls Destroy on each of the twelve MENU_ objects held by the enclosing class.
	/// </summary>
	void Terminate()
	{
		MENU_SYSTEM_.Destroy();
		MENU_BRAND_.Destroy();
		MENU_ITEMNAME_.Destroy();
		MENU_FOODNAME_.Destroy();

		MENU_TREASURENAME_.Destroy();
		MENU_ABILITYNAME_.Destroy();
		MENU_HELPMESS_.Destroy();
		MENU_TREASURETIPS_.Destroy();

		MENU_TREASUREHELP_.Destroy();
		MENU_FOODHELP_.Destroy();
		MENU_ABILITYHELP_.Destroy();
		MENU_ITEMHELP_.Destroy();
	}

	/// <summary>
	/// One row of item data in a single shape shared by equipment, food and treasure;
	/// ME_ItemData_SetAll writes zero into the fields that do not apply to a kind.
	/// </summary>
	private class MenuEquipData
	{
		/// <summary>
		/// Allocates the four-entry syncAdd array, because SetNullData and Copy index entries 0 to
		/// 3 directly and rely on this length.
		/// </summary>
		public MenuEquipData()
		{
		  	// 属性初期値
		  	syncAdd = new short[4];
		}

		public ushort id { get; set; }
		public ushort grpID { get; set; }
		/// <summary>
		/// Kind code: ME_ItemData_SetAll writes 2 for equipment, 3 for food and 4 for treasure, and
		/// SetNullData writes 0.
		/// </summary>
		public ushort type { get; set; }
		public ushort part { get; set; }
		public ushort stomach { get; set; }
		public ushort brave { get; set; }
		public short atkAdd { get; set; }
		public short defAdd { get; set; }
		public short hpAdd { get; set; }
		public ushort num { get; set; }
		public ushort howGet { get; set; }
		/// <summary>
		/// The value 1 means the item's ability is unlocked; ME_GetAtkAdd, ME_GetDefAdd and
		/// ME_GetHpAdd add the ability bonus only for this value.
		/// </summary>
		public ushort abilityFlg { get; set; }
		public ushort brand { get; set; }
		public uint price { get; set; }
		public ushort ablID { get; set; }
		public ushort ablOpenCast { get; set; }
		public ushort ablOpenLV { get; set; }
		public ushort paramID { get; set; }
		public short paramAdd { get; set; }
		public short syncBase { get; set; }
		/// <summary>
		/// Per-character sync values for food, indexed by character 0 to 3; ME_PtrSyncAdd reads the
		/// eating character's entry to choose its multiplier.
		/// </summary>
		public short[] syncAdd = null;

		/// <summary>
		/// Marks the row as an empty slot. The id 9999 is the sentinel that the ME_Get Add sums
		/// test to skip a slot, and brand 14 matches what ME_ItemData_SetAll writes for
		/// non-equipment.
		/// </summary>
		public void SetNullData()
		{
			this.id = 9999;
			this.grpID = 0;
			this.type = 0;
			this.part = ITEMCTGR_NONE;
			this.stomach = 0;
			this.brave = 0;
			this.atkAdd = 0;
			this.defAdd = 0;
			this.hpAdd = 0;
			this.num = 0;
			this.howGet = 0;
			this.abilityFlg = 0;
			this.brand = 14;
			this.price = 0;
			this.ablID = 0;
			this.ablOpenCast = 0;
			this.ablOpenLV = 0;
			this.paramID = 0;
			this.paramAdd = 0;
			this.syncBase = 0;
			for (int i=0; i<4; i++)
			{
				this.syncAdd[i] = 0;
			}
		}

		/// <summary>
		/// Copies every field from iFrom. syncAdd is copied element by element into this row's own
		/// array, so a later edit to either row's sync values leaves the other row unchanged.
		/// </summary>
		public void Copy(MenuEquipData iFrom)
		{
			this.id          = iFrom.id;
			this.grpID       = iFrom.grpID;
			this.type        = iFrom.type;
			this.part        = iFrom.part;
			this.stomach     = iFrom.stomach;
			this.brave       = iFrom.brave;
			this.atkAdd      = iFrom.atkAdd;
			this.defAdd      = iFrom.defAdd;
			this.hpAdd       = iFrom.hpAdd;
			this.num         = iFrom.num;
			this.howGet      = iFrom.howGet;
			this.abilityFlg  = iFrom.abilityFlg;
			this.brand       = iFrom.brand;
			this.price       = iFrom.price;
			this.ablID       = iFrom.ablID;
			this.ablOpenCast = iFrom.ablOpenCast;
			this.ablOpenLV   = iFrom.ablOpenLV;
			this.paramID     = iFrom.paramID;
			this.paramAdd    = iFrom.paramAdd;
			this.syncBase    = iFrom.syncBase;
			this.syncAdd[0]  = iFrom.syncAdd[0];
			this.syncAdd[1]  = iFrom.syncAdd[1];
			this.syncAdd[2]  = iFrom.syncAdd[2];
			this.syncAdd[3]  = iFrom.syncAdd[3];
		}
	}

	/// <summary>
	/// Per-character numbers for the menu, with base values (Now) read from PlayerParam and
	/// equipment bonuses (Add) derived from setLst. Index 0 of MEWORK.status is filled from
	/// param.Neku and indexes 1 to 3 from PartnerArray 0 to 2.
	/// </summary>
	private class MenuEquipStatus
	{
		public MenuEquipStatus()
		{
		}

		public ushort hpNow { get; set; }
		public short hpAdd { get; set; }
		public ushort sync { get; set; }
		public ushort braveNow { get; set; }
		public ushort braveMax { get; set; }
		public ushort atkNow { get; set; }
		public short atkAdd { get; set; }
		public ushort defNow { get; set; }
		public short defAdd { get; set; }
		public ushort stomach { get; set; }
		public ushort stomachMax { get; set; }
	}

	private partial class MEWORK
	{
		// personal datas
		PlayerParam param = PlayerParam.GetPlayerParam;

		/// <summary>
		/// Base and per-level step used by Battle_GetPlyHP; ME_PtrSyncAdd also reuses them as its
		/// sync multipliers 50 and 200.
		/// </summary>
		private const int BTL_PLY_HP_BASE = 200;
		private const int BTL_PLY_HP_COE  = 50;

		/// <summary>
		/// Equipped rows. The first index is the character (0 from param.Neku, 1 to 3 the partners)
		/// and the second is the slot. The ME_Get helpers sum slots 0 to 3, and only ME_PtrSyncAdd
		/// reads slot 4, as the food being eaten.
		/// </summary>
		public MenuEquipData[,] setLst = new MenuEquipData[4, 5];
		/// <summary>
		/// Item rows filled by ME_ItemData_SetAll, where position i holds item id 304 + i.
		/// </summary>
		public MenuEquipData[] itmLst = null;
		/// <summary>
		/// One row for each of nine categories, each row with room for every item.
		/// </summary>
		public int[,] itmLstCtgr = new int[9, Item.ItemParam.GetItemMax()];

		public MenuEquipData selItem;

		public ushort flg;
		private Vector2 movPos;
		private ushort lastPosID, lastLstID, scrID, scrID_old, iconCnt, exit_mode;
		public ushort errText, helpPage;
		private ushort textU;
		public ushort[] itemLstMax = new ushort[9];
		public ushort[] sbarMaxID = new ushort[9];
		public ushort[] sbarCntNum = new ushort[9];
		public ushort[] sbarType = new ushort[9];

		/// <summary>
		/// Per-character results of ME_LoadStatusData and ME_UpdateStatusData, in the same index
		/// order as the first index of setLst.
		/// </summary>
		public MenuEquipStatus[] status = new MenuEquipStatus[4];

	    /// <summary>
	    /// Counters accumulated by ME_AtkDefUpSealCnt; ME_GetAtkAdd and ME_GetDefAdd add the three
	    /// pairs to characters 1, 2 and 3 respectively.
	    /// </summary>
	    ushort shikiAtkUp;				// 攻撃力UP
	    ushort shikiDefUp;				// 防御力UP
	    ushort joshuaAtkUp;				// 攻撃力UP
	    ushort joshuaDefUp;				// 防御力UP
	    ushort beatAtkUp;				// 攻撃力UP
	    ushort beatDefUp;				// 防御力UP

	    /// <summary>
	    /// Raised by ME_ChangeMenuBGM after it stores a new label in MiscParam.menuBGM.
	    /// </summary>
	    public bool bgmrequest = false;
		/// <summary>
		/// Allocates every row and status entry up front so the getters and loaders can index any
		/// slot without null checks. The setLst rows start with every field zero rather than as
		/// SetNullData empty slots, so they count as occupied but add zero to the sums.
		/// </summary>
		public MEWORK()
		{
			for (int i=0; i<4; i++)
			{
				for (int j=0; j<5; j++)
				{
					setLst[i, j] = new MenuEquipData();
				}

				this.status[i] = new MenuEquipStatus();
			}

			this.itmLst = new MenuEquipData[Item.ItemParam.GetItemMax()];

			for (int j=0; j<Item.ItemParam.GetItemMax(); j++)
			{
				itmLst[j] = new MenuEquipData();
			}

			this.selItem = new MenuEquipData();
		}

		///<summary>
		/// プレイヤーのHPを取得する.
		///</summary>
		///<param name="ilevel">レベル</param>
		///<returns>HP</returns>
		public static short Battle_GetPlyHP(short ilevel)
		{
			// Worked example: level 1 gives 200, and level 5 gives 200 + 50 * 4 = 400.
			return (short)(BTL_PLY_HP_BASE + BTL_PLY_HP_COE * (ilevel - 1));
		}

		/// <summary>
		/// True for ids 645 through 704 inclusive, which are the 60 ids that ME_ChangeMenuBGM maps
		/// onto its table.
		/// </summary>
		public bool ME_IsItemCD(ushort iid)
		{
			if ( 645 <= iid && iid <= 704 )
				return true;
			else
				return false;
		}

		/// <summary>
		/// Maps a CD item id onto a BGM label by position: id 645 gives the first entry and 704 the
		/// sixtieth. The caller must pass an id that ME_IsItemCD accepts, because any other id
		/// falls outside the table and the index throws.
		/// </summary>
		public void ME_ChangeMenuBGM(ushort iid)
		{
			SoundManager.eBGMLabel[] bgm_no_table = new SoundManager.eBGMLabel[] {
				SoundManager.eBGMLabel.F01,
				SoundManager.eBGMLabel.F02,
				SoundManager.eBGMLabel.F03,
				SoundManager.eBGMLabel.F04,
				SoundManager.eBGMLabel.F05,
				SoundManager.eBGMLabel.F06,
				SoundManager.eBGMLabel.F07,
				SoundManager.eBGMLabel.Bz01,
				SoundManager.eBGMLabel.Bz02,
				SoundManager.eBGMLabel.Bz03,
				SoundManager.eBGMLabel.Bz04,
				SoundManager.eBGMLabel.Bz05,
				SoundManager.eBGMLabel.Bz06,
				SoundManager.eBGMLabel.Bz07,
				SoundManager.eBGMLabel.B01,
				SoundManager.eBGMLabel.B02,
				SoundManager.eBGMLabel.B03,
				SoundManager.eBGMLabel.B04,
				SoundManager.eBGMLabel.B05,
				SoundManager.eBGMLabel.B06,
				SoundManager.eBGMLabel.B04E_R,
				SoundManager.eBGMLabel.B08,
				SoundManager.eBGMLabel.B09,
				SoundManager.eBGMLabel.B10,
				SoundManager.eBGMLabel.B11,
				SoundManager.eBGMLabel.E01,
				SoundManager.eBGMLabel.E02,
				SoundManager.eBGMLabel.E04,
				SoundManager.eBGMLabel.E05,
				SoundManager.eBGMLabel.E06,
				SoundManager.eBGMLabel.title,
				SoundManager.eBGMLabel.S01,
				SoundManager.eBGMLabel.S02,
				SoundManager.eBGMLabel.S03,
				SoundManager.eBGMLabel.F02_R,
				SoundManager.eBGMLabel.F03E,
				SoundManager.eBGMLabel.F03E_L,
				SoundManager.eBGMLabel.F04_R,
				SoundManager.eBGMLabel.F07E,
				SoundManager.eBGMLabel.F07E_R,
				SoundManager.eBGMLabel.F08N,
				SoundManager.eBGMLabel.Bz03_R,
				SoundManager.eBGMLabel.Bz04E,
				SoundManager.eBGMLabel.Bz05E,
				SoundManager.eBGMLabel.Bz05E_R,
				SoundManager.eBGMLabel.Bz06_R,
				SoundManager.eBGMLabel.Bz07E,
				SoundManager.eBGMLabel.Bz07E_R,
				SoundManager.eBGMLabel.Bz08N,
				SoundManager.eBGMLabel.B01E,
				SoundManager.eBGMLabel.B02E,
				SoundManager.eBGMLabel.B02_R,
				SoundManager.eBGMLabel.B03_R,
				SoundManager.eBGMLabel.B04_R,
				SoundManager.eBGMLabel.B06_R,
				SoundManager.eBGMLabel.Bz01_R,
				SoundManager.eBGMLabel.Kh01,
				SoundManager.eBGMLabel.Kh02,
				SoundManager.eBGMLabel.Kh03,
				SoundManager.eBGMLabel.ending };

			// Stops the current BGM at once. This method starts no playback itself; it only
			// records the chosen label and raises bgmrequest.
			SoundManager.StopBGM(0f);
			// Example: id 650 reads index 5, which is F06.
			SoundManager.eBGMLabel eBGMlabel = bgm_no_table[iid - 645];
			this.bgmrequest = true;
			MiscParam.GetMiscParam.menuBGM = (ushort)eBGMlabel;
		}

		// ブラン計算 =============================
		public ushort ME_GetBraveNow(ushort chrID)
		{
			// Sums brave over slots 0 to 3 only, so slot 4 does not count, and caps the total at
			// PARAM_BRV_MAX.
			ushort numNow = 0;

			for (int i=0; i<4; i++)
			{
				numNow += setLst[chrID, i].brave;
			}
			if( numNow > PARAM_BRV_MAX ) numNow = PARAM_BRV_MAX;

			return numNow;
		}

		public ushort ME_GetBraveMax(ushort ibrave, ushort ilvMax)
		{
			// Example: brave 3 with level max 5 gives 3 + 5 - 1 = 7, which is then capped at
			// PARAM_BRV_MAX.
			ushort numMax = (ushort)(ibrave + ilvMax - 1);
			if( numMax > PARAM_BRV_MAX ) numMax = PARAM_BRV_MAX;

			return numMax;
		}
		// =============================

		public void ME_AtkDefUpSealCnt(ushort iid, ushort inum)
		{
			// Adds inum to the counter for the matching seal item, and any other id changes
			// nothing. The counts build up over repeated calls.
			switch ((Item.eItemLabel)iid)
			{
				case Item.eItemLabel.item_3230:
					shikiAtkUp += inum;
					break;
				case Item.eItemLabel.item_3240:
					shikiDefUp += inum;
					break;
				case Item.eItemLabel.item_3330:
					joshuaAtkUp += inum;
					break;
				case Item.eItemLabel.item_3340:
					joshuaDefUp += inum;
					break;
				case Item.eItemLabel.item_3430:
					beatAtkUp += inum;
					break;
				case Item.eItemLabel.item_3440:
					beatDefUp += inum;
					break;
				default:
					break;
			}
		}

		// 装備時能力加算取得 =============================
		public short ME_GetAblAddAtk(ushort iablID, ushort ichrID)
		{
			// Returns the attack bonus for an ability. 5400 to 5408 and 5701 apply only when
			// ichrID matches their character and give 0 otherwise, while 5409 to 5413 and 5700
			// apply to anyone. Example: ABILITY_5404 gives 2 for character 1 and 0 for character
			// 3.
			short _addVal = 0;

			switch ((AbilityParam.eAbilityID)iablID)
			{
				case AbilityParam.eAbilityID.ABILITY_5400:
					if( ichrID == 0 ) _addVal = 1;
					break;
				case AbilityParam.eAbilityID.ABILITY_5401:
					if( ichrID == 0 ) _addVal = 3;
					break;
				case AbilityParam.eAbilityID.ABILITY_5402:
					if( ichrID == 0 ) _addVal = 5;
					break;
				case AbilityParam.eAbilityID.ABILITY_5403:
					if( ichrID == 1 ) _addVal = 1;
					break;
				case AbilityParam.eAbilityID.ABILITY_5404:
					if( ichrID == 1 ) _addVal = 2;
					break;
				case AbilityParam.eAbilityID.ABILITY_5405:
					if( ichrID == 2 ) _addVal = 2;
					break;
				case AbilityParam.eAbilityID.ABILITY_5406:
					if( ichrID == 2 ) _addVal = 3;
					break;
				case AbilityParam.eAbilityID.ABILITY_5407:
					if( ichrID == 3 ) _addVal = 3;
					break;
				case AbilityParam.eAbilityID.ABILITY_5408:
					if( ichrID == 3 ) _addVal = 4;
					break;
				case AbilityParam.eAbilityID.ABILITY_5409:
					_addVal = 5;
					break;
				case AbilityParam.eAbilityID.ABILITY_5410:
					_addVal = 1;
					break;
				case AbilityParam.eAbilityID.ABILITY_5411:
					_addVal = 2;
					break;
				case AbilityParam.eAbilityID.ABILITY_5412:
					_addVal = 3;
					break;
				case AbilityParam.eAbilityID.ABILITY_5413:
					_addVal = 10;
					break;
				case AbilityParam.eAbilityID.ABILITY_5700:
					_addVal = 2;
					break;
				case AbilityParam.eAbilityID.ABILITY_5701:
					if( ichrID == 0 ) _addVal = 3;
					break;
				default:
					break;
			}

			return _addVal;
		}

		public short ME_GetAblAddDef(ushort iablID, ushort ichrID)
		{
			// Uses the same scheme as ME_GetAblAddAtk for defence: 5500 to 5508 and 5701 are tied
			// to one character, while 5509 to 5512 and 5700 apply to anyone.
			short _addVal = 0;

			switch ((AbilityParam.eAbilityID)iablID)
			{
				case AbilityParam.eAbilityID.ABILITY_5500:
					if( ichrID == 0 ) _addVal = 1;
					break;
				case AbilityParam.eAbilityID.ABILITY_5501:
					if( ichrID == 0 ) _addVal = 3;
					break;
				case AbilityParam.eAbilityID.ABILITY_5502:
					if( ichrID == 0 ) _addVal = 5;
					break;
				case AbilityParam.eAbilityID.ABILITY_5503:
					if( ichrID == 1 ) _addVal = 1;
					break;
				case AbilityParam.eAbilityID.ABILITY_5504:
					if( ichrID == 1 ) _addVal = 2;
					break;
				case AbilityParam.eAbilityID.ABILITY_5505:
					if( ichrID == 2 ) _addVal = 2;
					break;
				case AbilityParam.eAbilityID.ABILITY_5506:
					if( ichrID == 2 ) _addVal = 3;
					break;
				case AbilityParam.eAbilityID.ABILITY_5507:
					if( ichrID == 3 ) _addVal = 3;
					break;
				case AbilityParam.eAbilityID.ABILITY_5508:
					if( ichrID == 3 ) _addVal = 4;
					break;
				case AbilityParam.eAbilityID.ABILITY_5509:
					_addVal = 5;
					break;
				case AbilityParam.eAbilityID.ABILITY_5510:
					_addVal = 1;
					break;
				case AbilityParam.eAbilityID.ABILITY_5511:
					_addVal = 2;
					break;
				case AbilityParam.eAbilityID.ABILITY_5512:
					_addVal = 3;
					break;
				case AbilityParam.eAbilityID.ABILITY_5700:
					_addVal = 2;
					break;
				case AbilityParam.eAbilityID.ABILITY_5701:
					if( ichrID == 0 ) _addVal = 3;
					break;
				default:
					break;
			}

			return _addVal;
		}

		public short ME_GetAblAddHp(ushort iablID, ushort ichrID)
		{
			// Uses the same scheme for HP: 5600 to 5608 and 5701 need a matching character, while
			// 5609 to 5612 and 5700 apply to anyone. Example: ABILITY_5606 gives 50 only to
			// character 2.
			short _addVal = 0;

			switch ((AbilityParam.eAbilityID)iablID)
			{
				case AbilityParam.eAbilityID.ABILITY_5600:
					if( ichrID == 0 ) _addVal = 20;
					break;
				case AbilityParam.eAbilityID.ABILITY_5601:
					if( ichrID == 0 ) _addVal = 50;
					break;
				case AbilityParam.eAbilityID.ABILITY_5602:
					if( ichrID == 0 ) _addVal = 70;
					break;

				case AbilityParam.eAbilityID.ABILITY_5603:
					if( ichrID == 1 ) _addVal = 10;
					break;
				case AbilityParam.eAbilityID.ABILITY_5604:
					if( ichrID == 1 ) _addVal = 20;
					break;
				case AbilityParam.eAbilityID.ABILITY_5605:
					if( ichrID == 2 ) _addVal = 20;
					break;
				case AbilityParam.eAbilityID.ABILITY_5606:
					if( ichrID == 2 ) _addVal = 50;
					break;
				case AbilityParam.eAbilityID.ABILITY_5607:
					if( ichrID == 3 ) _addVal = 30;
					break;
				case AbilityParam.eAbilityID.ABILITY_5608:
					if( ichrID == 3 ) _addVal = 70;
					break;

				case AbilityParam.eAbilityID.ABILITY_5609:
					_addVal = 100;
					break;
				case AbilityParam.eAbilityID.ABILITY_5610:
					_addVal = 5;
					break;
				case AbilityParam.eAbilityID.ABILITY_5611:
					_addVal = 30;
					break;
				case AbilityParam.eAbilityID.ABILITY_5612:
					_addVal = 35;
					break;
				case AbilityParam.eAbilityID.ABILITY_5700:
					_addVal = 85;
					break;
				case AbilityParam.eAbilityID.ABILITY_5701:
					if( ichrID == 0 ) _addVal = 50;
					break;
				default:
					break;
			}

			return _addVal;
		}

		// 加算取得 =============================
		public short ME_GetAtkAdd(ushort ichrID)
		{
			// Sums atkAdd over the occupied slots 0 to 3, skipping rows marked 9999 by
			// SetNullData, and adds the ability bonus only for rows whose abilityFlg is 1.
			short numAdd = 0;

			for (int i=0; i<4; i++)
			{
				if( setLst[ichrID, i].id != 9999 )
				{
					numAdd += setLst[ichrID, i].atkAdd;
					if( setLst[ichrID, i].abilityFlg == 1 )
					{
						numAdd += ME_GetAblAddAtk( setLst[ichrID, i].ablID, ichrID );
					}
				}
			}

			// Character 0 gets no seal bonus. Example: for character 1, slots with atkAdd 3 and 2,
			// one of them carrying an unlocked ABILITY_5410, plus shikiAtkUp 4, give 3 + 2 + 1 + 4
			// = 10.
			switch (ichrID)
			{
				case 1:
					numAdd += (short)shikiAtkUp;
					break;
				case 2:
					numAdd += (short)joshuaAtkUp;
					break;
				case 3:
					numAdd += (short)beatAtkUp;
					break;
				default:
					break;
			}

			// Applies only an upper bound, with PARAM_BRV_MAX as the cap; a negative sum is
			// returned unchanged.
			if( numAdd > PARAM_BRV_MAX ) numAdd = PARAM_BRV_MAX;

			return numAdd;
		}

		public short ME_GetDefAdd(ushort ichrID)
		{
			// Mirrors ME_GetAtkAdd for defence, using defAdd, ME_GetAblAddDef and the DefUp
			// counters.
			short numAdd = 0;

			for (int i=0; i<4; i++)
			{
				if( setLst[ichrID, i].id != 9999 )
				{
					numAdd += setLst[ichrID, i].defAdd;
					if( setLst[ichrID, i].abilityFlg == 1 )
					{
						numAdd += ME_GetAblAddDef( setLst[ichrID, i].ablID, ichrID );
					}
				}
			}

			switch (ichrID)
			{
				case 1:
					numAdd += (short)shikiDefUp;
					break;
				case 2:
					numAdd += (short)joshuaDefUp;
					break;
				case 3:
					numAdd += (short)beatDefUp;
					break;
				default:
					break;
			}

			if( numAdd > PARAM_BRV_MAX ) numAdd = PARAM_BRV_MAX;

			return numAdd;
		}

		public short ME_GetHpAdd(ushort ichrID)
		{
			// Sums row 0 whatever ichrID is, and evaluates its abilities as character 0.
			short numAdd = 0;

			for (int i=0; i<4; i++)
			{
				if( setLst[0, i].id != 9999 )
				{
					numAdd += setLst[0, i].hpAdd;
					if( setLst[0, i].abilityFlg == 1 )
					{
						numAdd += ME_GetAblAddHp( setLst[0, i].ablID, 0 );
					}
				}
			}

			// The partner's gear (1..3) is added; with no partner (0) the player's gear counts once.
			if( ichrID >= 1 && ichrID <= 3 )
			{
				for (int i=0; i<4; i++)
				{
					if( setLst[ichrID, i].id != 9999 )
					{
						numAdd += setLst[ichrID, i].hpAdd;
						if( setLst[ichrID, i].abilityFlg == 1 )
						{
							numAdd += ME_GetAblAddHp( setLst[ichrID, i].ablID, ichrID );
						}
					}
				}
			}

			// Example: with partner 2, row 0 hpAdd 30, and row 2 hpAdd 20 with an unlocked
			// ABILITY_5606, the sum is 30 + 20 + 50 = 100, well under this cap.
			if( numAdd > 9999 ) numAdd = 9999;

			return numAdd;
		}
		// =============================


		// 食べたときに仲良くなる =============================
		public void ME_PtrSyncAdd(short ieatChr)
		{
			// Does nothing without a partner; otherwise the partner value is used directly as the
			// index into status.
			if( param.Neku.Partner == PlayerParam.ePartnerType.None )
				return;

			short add_mul;

			// The eating character's own entry in the food's syncAdd picks the multiplier: 0 gives
			// 50, 1 gives 75, 2 gives 100, 3 gives 150, and any other value gives 200.
			switch (setLst[ieatChr, 4].syncAdd[ieatChr])
			{
				case 0:
					add_mul = BTL_PLY_HP_COE;
					break;
				case 1:
					add_mul = 75;
					break;
				case 2:
					add_mul = 100;
					break;
				case 3:
					add_mul = 150;
					break;
				default:
					add_mul = BTL_PLY_HP_BASE;
					break;
			}

			// Example: syncBase 6 with multiplier 75 gives 6 * 75 / 10 = 45, and integer division
			// drops any remainder.
			ushort numEat = (ushort) (setLst[ieatChr, 4].syncBase * add_mul / 10);

			// 食べられた人の同調値に加算する
			status[(int)param.Neku.Partner].sync += numEat;

			// Caps the partner's sync at PARAM_SYNC_MAX after the addition.
			if( status[(int)param.Neku.Partner].sync > PARAM_SYNC_MAX )
				status[(int)param.Neku.Partner].sync = PARAM_SYNC_MAX;
		}
		// =============================


		public void ME_ItemAbilityFullOpen()
		{
			// Walks item ids upward from 304, one for each i below ITEM_MAX (i % ITEM_MAX equals i
			// here), and sets the ability flag of every equipment id. ItemGetArray is indexed by
			// the type-local index from GetTypeItemIndex, not by the id.
			ushort item_id;
			ushort item_no;

			for (int i=0; i<ITEM_MAX; i++)
			{
				item_id = (ushort)(304 + i % ITEM_MAX);
				item_no = (ushort)Item.ItemParam.GetTypeItemIndex(item_id);
				var item_type = Item.ItemParam.GetItemType (item_id);

				if( item_type == Item.eItemType.Equip )
				{
					param.ItemGet.ItemGetArray[item_no].IsAbilityFlag = true;
				}
			}
		}

		public void ME_ItemAbilityFullClose()
		{
			// Makes the same walk as ME_ItemAbilityFullOpen but clears the flag on every equipment
			// item.
			ushort item_id;
			ushort item_no;

			for (int i=0; i<ITEM_MAX; i++)
			{
				item_id = (ushort)(304 + i % ITEM_MAX);
				item_no = (ushort)Item.ItemParam.GetTypeItemIndex(item_id);
				var item_type = Item.ItemParam.GetItemType (item_id);

				if( item_type == Item.eItemType.Equip )
				{
					param.ItemGet.ItemGetArray[item_no].IsAbilityFlag = false;
				}
			}
		}
		// =============================

		// アイテムデータ =============================
		public void ME_ItemData_SetAll()
		{
			// Fills itmLst position i from item id 304 + i, copying table values for equipment,
			// food and treasure into the shared row shape. Rows of any other type keep whatever
			// they already held.
			ushort item_id;
			ushort item_no;
			ushort item_type;

			// キャッシュ数分データを取得
			for (int i=0; i<ITEM_MAX; i++)
			{
				item_id = (ushort)(304 + i % ITEM_MAX);
				item_no = (ushort)Item.ItemParam.GetTypeItemIndex(item_id);
				item_type = (ushort) Item.ItemParam.GetItemType (item_id);

				switch ((Item.eItemType)item_type)
				{
					case Item.eItemType.Equip:
						itmLst[i].id          = item_id;
						itmLst[i].grpID       = (ushort)Item.ItemParam.GetEquipData (item_no).TextureID;
						itmLst[i].type        = 2;
						itmLst[i].part        = (ushort)Item.ItemParam.GetEquipData (item_no).Slot;
						itmLst[i].stomach     = 0;
						itmLst[i].brave       = (ushort)Item.ItemParam.GetEquipData (item_no).Brave;
						itmLst[i].atkAdd      = (short)Item.ItemParam.GetEquipData (item_no).Attack;
						itmLst[i].defAdd      = (short)Item.ItemParam.GetEquipData (item_no).Defence;
						itmLst[i].hpAdd       = (short)Item.ItemParam.GetEquipData (item_no).HP;
						itmLst[i].num         = 4;
						itmLst[i].howGet      = 1;
						// Reads the unlocked flag stored in param.ItemGet, which
						// ME_ItemAbilityFullOpen and ME_ItemAbilityFullClose set.
						itmLst[i].abilityFlg  = (ushort) ((param.ItemGet.ItemGetArray[item_no].IsAbilityFlag) ? 1 : 0);
						itmLst[i].brand       = (ushort)Item.ItemParam.GetEquipData (item_no).Brand;
						itmLst[i].price       = (uint)Item.ItemParam.GetEquipData (item_no).Price;
						itmLst[i].ablID       = (ushort)Item.ItemParam.GetEquipData (item_no).AbilityID;
						itmLst[i].ablOpenCast = (ushort)Item.ItemParam.GetEquipData (item_no).OpenCastID;
						itmLst[i].ablOpenLV   = (ushort)Item.ItemParam.GetEquipData (item_no).OpenLevel;
						itmLst[i].paramID     = 0;
						itmLst[i].paramAdd    = 0;
						itmLst[i].syncBase    = 0;
						itmLst[i].syncAdd[0]  = 0;
						itmLst[i].syncAdd[1]  = 0;
						itmLst[i].syncAdd[2]  = 0;
						itmLst[i].syncAdd[3]  = 0;
						break;
					case Item.eItemType.Food:
						itmLst[i].id          = item_id;
						itmLst[i].grpID       = (ushort)Item.ItemParam.GetFoodData (item_no).TextureID;
						itmLst[i].type        = 3;
						itmLst[i].part        = 0;
						itmLst[i].stomach     = (ushort)Item.ItemParam.GetFoodData (item_no).Memory;
						itmLst[i].brave       = 0;
						itmLst[i].atkAdd      = 0;
						itmLst[i].defAdd      = 0;
						itmLst[i].hpAdd       = 0;
						itmLst[i].num         = 4;
						itmLst[i].howGet      = 1;
						itmLst[i].abilityFlg  = 0;
						itmLst[i].brand       = 14;
						itmLst[i].price       = (uint)Item.ItemParam.GetFoodData (item_no).Price;
						itmLst[i].ablID       = 0;
						itmLst[i].ablOpenCast = 0;
						itmLst[i].ablOpenLV   = 0;
						itmLst[i].paramID     = (ushort)Item.ItemParam.GetFoodData (item_no).TargetParamID;
						itmLst[i].paramAdd    = (short)Item.ItemParam.GetFoodData (item_no).AddValue;
						itmLst[i].syncBase    = (short)Item.ItemParam.GetFoodData (item_no).BaseSync;
						// Copies PlayerSync per character so that ME_PtrSyncAdd can later choose
						// the multiplier by the eater's index.
						itmLst[i].syncAdd[0]  = (short)Item.ItemParam.GetFoodData (item_no).PlayerSync[0];
						itmLst[i].syncAdd[1]  = (short)Item.ItemParam.GetFoodData (item_no).PlayerSync[1];
						itmLst[i].syncAdd[2]  = (short)Item.ItemParam.GetFoodData (item_no).PlayerSync[2];
						itmLst[i].syncAdd[3]  = (short)Item.ItemParam.GetFoodData (item_no).PlayerSync[3];
						break;
					case Item.eItemType.Tresure:
						// Leaves these seven treasure ids out of the list, so their rows are not
						// written.
						if( item_id == 716 || item_id == 717 || item_id == 724 || item_id == 725 || item_id == 732 || item_id == 733 || item_id == 712 )
						{
							// スキップ
						}
						else
						{
							itmLst[i].id          = item_id;
							itmLst[i].grpID       = (ushort)Item.ItemParam.GetTreasureData (item_no).TextureID;
							itmLst[i].type        = 4;
							itmLst[i].part        = 0;
							itmLst[i].stomach     = 0;
							itmLst[i].brave       = 0;
							itmLst[i].atkAdd      = 0;
							itmLst[i].defAdd      = 0;
							itmLst[i].hpAdd       = 0;
							itmLst[i].num         = 4;
							itmLst[i].howGet      = 0;
							itmLst[i].abilityFlg  = 0;
							itmLst[i].brand       = 14;
							itmLst[i].price       = (uint)Item.ItemParam.GetTreasureData (item_no).Price;
							itmLst[i].ablID       = 0;
							itmLst[i].ablOpenCast = 0;
							itmLst[i].ablOpenLV   = 0;
							itmLst[i].paramID     = 0;
							itmLst[i].paramAdd    = 0;
							itmLst[i].syncBase    = 0;
							itmLst[i].syncAdd[0]  = 0;
							itmLst[i].syncAdd[1]  = 0;
							itmLst[i].syncAdd[2]  = 0;
							itmLst[i].syncAdd[3]  = 0;
						}
						break;
					default:
						break;
				}
			}

			// Sorts the filled list, then reloads every status entry from PlayerParam.
			ME_ItemDataSort();
			ME_LoadStatusData();
		}
		// =============================

		// プレイヤーデータ =============================
		public void ME_LoadStatusData()
		{
			// プレイヤー
			status[0].hpNow = (ushort)(param.Neku.HPMax + Battle_GetPlyHP((short)param.Neku.LevelNow));				// HP値
			// hpNow is param.Neku.HPMax plus Battle_GetPlyHP at the current level; for example,
			// HPMax 10 at level 3 gives 10 + 300 = 310. hpAdd counts the gear in row 0 plus the
			// current partner's row.
			status[0].hpAdd   = ME_GetHpAdd( (ushort)param.Neku.Partner );

			// Row 0 gets a fixed sync of 1, while the partner rows take theirs from PartnerArray.
			status[0].sync      = 1;	// 同調値

			// braveNow starts at 0 here; ME_UpdateStatusData fills it from the equipped slots.
			status[0].braveNow  = 0;
			status[0].braveMax  = ME_GetBraveMax( param.Neku.Brave, param.Neku.LevelMax );
			status[0].atkNow    = param.Neku.AtkBase;
			status[0].atkAdd    = ME_GetAtkAdd( 0 );
			status[0].defNow    = param.Neku.DefBase;
			status[0].defAdd    = ME_GetDefAdd( 0 );
			status[0].stomach   = param.Neku.Equip.Stomack;
			status[0].stomachMax   = param.Neku.Equip.StomackMax;

			// パートナー(式音戸序ビート)
			for (int i=0; i<3; i++)
			{
				// PartnerArray index i fills status row i + 1. Partner HP stays at 0, so only row
				// 0 carries HP, and braveMax uses param.Neku.LevelMax for every partner.
				status[(i+1)].hpNow   = 0;
				status[(i+1)].hpAdd   = 0;

				status[(i+1)].sync    = param.Partner.PartnerArray[i].Sync;

				status[(i+1)].braveNow = 0;
				status[(i+1)].braveMax = ME_GetBraveMax( param.Partner.PartnerArray[i].Brave, param.Neku.LevelMax );
				status[(i+1)].atkNow = param.Partner.PartnerArray[i].AtkBase;
				status[(i+1)].atkAdd = ME_GetAtkAdd( (ushort)(i + 1) );
				status[(i+1)].defNow = param.Partner.PartnerArray[i].DefBase;
				status[(i+1)].defAdd = ME_GetDefAdd( (ushort)(i + 1) );
				status[(i+1)].stomach   = param.Partner.PartnerArray[i].Equip.Stomack;
				status[(i+1)].stomachMax   = param.Partner.PartnerArray[i].Equip.StomackMax;
			}
		}
		// =============================

		// プレイヤーの能力値(装備以外は変わらない筈)
		public void ME_UpdateStatusData()
		{
			// Recomputes only the fields that depend on equipment, while hpNow, sync and stomach
			// keep their values from ME_LoadStatusData. Call it after changing setLst so the
			// totals match.
			status[0].hpAdd = ME_GetHpAdd( (ushort)param.Neku.Partner );

			status[0].braveNow = ME_GetBraveNow( 0 );
			status[0].atkAdd   = ME_GetAtkAdd( 0 );
			status[0].defAdd   = ME_GetDefAdd( 0 );

			// Refreshes brave, attack and defence for rows 1 to 3 but not hpAdd, which is stored
			// only on row 0.
			for (ushort i=1; i<=3; i++)
			{
				status[i].braveNow = ME_GetBraveNow( (ushort)i );
				status[i].atkAdd   = ME_GetAtkAdd( (ushort)i );
				status[i].defAdd   = ME_GetDefAdd( (ushort)i );
			}
		}
		// =============================
	}		// private class MEWORK
}
