/*
 * Static helpers that read and change the shared player data returned by
 * PlayerParam.GetPlayerParam: counting owned items and badges, pricing them, adding new ones, and
 * deriving battle stats, HP, collection fill counts and badge BP. Badges can sit in three places
 * (a 4×6 deck grid, a 256-slot stock list and a 304-slot master list), while other items are
 * counted on equipment slots and in a stock list indexed by item ID minus 304. ItemGet routes each
 * new item to its list and CheckItemGet applies the same routing without writing, so the two must
 * change together. Empty badge slots carry ID 65535, and empty equipment slots carry 9999.
 */
using System;
using UnityEngine;
using Item;	// eItemType

public class ParameterUtility
{
	/// <summary>
	/// Used only by GetNekuBaseHP, which adds cNekuHPBase plus cNekuHPAdd for each level above 1.
	/// </summary>
	public const uint cNekuHPBase	   = 200;
	public const uint cNekuHPAdd	   =  50;
	public const uint cNekuHPBaseMax   = 4849;
		
	/// <summary>
	/// Column indices into the coefficient table in CalcBadgeNextBP; CALCOEF_MAX is also the
	/// table's column count.
	/// </summary>
	private enum	BDGBP
	{
		CALBASE = 0,
		CALCOEF1,
		CALCOEF2,
		CALCOEF_MAX
	}
		
	/// <summary>
	/// Picks the destination list in ItemGet and CheckItemGet and the pricing rule in GetItemPrice;
	/// Default is the value for non-badge items.
	/// </summary>
	public enum eItemGetFlag
	{
		Default = 0,
		StockBadge,
		MasterBadge
	}

	/// <summary>
	/// Returns every copy the player holds: badges are summed over deck, stock and master lists,
	/// and other items over Neku's and each partner's equipment slots plus the stock count.
	/// </summary>
	public static int GetItemNum( int inItemID )
	{
		int			num = 0;
		eItemType	type = ItemParam.GetItemType( inItemID );
		// Stock items live at index inItemID - 304, so IDs at or past GetItemMax() + 304 have no
		// stock slot and count as zero.
		if( inItemID >= ItemParam.GetItemMax() + 304 ) return num;
        PlayerParam param = PlayerParam.GetPlayerParam;

		if( type == eItemType.Badge )
		{
			//所持素材数取得
			//デッキバッヂ
			PlayerParam.SetBadgeInfo			inInfo;
			PlayerParam.SetBadgeInfo[,]			inDeckBadgeArray;
			inDeckBadgeArray = param.DeckBadge.DeckBadgeArray;
			int									inLen0, inLen1;
			int									inIdx0, inIdx1;
			inLen0 = inDeckBadgeArray.GetLength( 0 );
			inLen1 = inDeckBadgeArray.GetLength( 1 );
			for( inIdx0 = 0; inIdx0 < inLen0; inIdx0++ )
			{
				for( inIdx1 = 0; inIdx1 < inLen1; inIdx1++ )
				{
					inInfo = inDeckBadgeArray[inIdx0,inIdx1];
					if( inInfo.ID == inItemID )
					{
						num++;
					}
				}
			}

			//保管バッヂ
			foreach( PlayerParam.StockBadgeInfo info in param.StockBadge.StockBadgeArray )
			{
				if( info.ID == inItemID )
				{
					num++;
				}
			}

			//冒険バッヂ
			foreach( PlayerParam.MasterBadgeInfo info in param.MasterBadge.MasterBadgeArray )
			{
				if( info.ID == inItemID )
				{
					num += info.Num;
				}
			}
		}
		else
		{
			//所持素材数取得
			//ネクの装備品から
            foreach (uint selectedItem in param.Neku.Equip.Item)
			{
                if (selectedItem == inItemID)
				{
					num++;
				}
			}

			//パートナーの装備品から
            foreach (PlayerParam.PartnerInfo partner in param.Partner.PartnerArray)
			{
                foreach (uint selectedItem in partner.Equip.Item)
				{
                    if (selectedItem == inItemID)
					{
						num++;
					}
				}
			}

			//ストックしてあるアイテム
			int									ItemIdx = inItemID - 304;
			// The stock entry only counts when its ID matches its own index, as ItemGet_StockItem
			// writes it; item 310 has index 6 and counts only if entry 6 has ID 6.
			if( param.StockItem.StockItemArray[ItemIdx].ID == ItemIdx )
			{
				num += param.StockItem.StockItemArray[ItemIdx].Num;
			}
		}

		return num;
	}

	/// <summary>
	/// Badges take YenBase, plus (MaxLevel - 1) × YenAdd for master badges; other types take the
	/// table price, and any unhandled type prices at 0.
	/// </summary>
	public static int GetItemPrice( int inItemID, ParameterUtility.eItemGetFlag inItemGetFlag )
	{
		int value = 0;

		//種類による計算
		eItemType type = ItemParam.GetItemType( inItemID );
		int ItemIdx = ItemParam.GetTypeItemIndex( inItemID );
		switch( type )
		{
		case eItemType.Badge:
			//初期値を代入
			BadgeParam.BadgeData data = BadgeParam.GetBadgeData( ItemIdx );
			value = data.YenBase;
			
			//冒険バッヂの場合
			if( inItemGetFlag == eItemGetFlag.MasterBadge )
			{
				// For example YenBase 100, YenAdd 20 and MaxLevel 5 give 100 + 4 × 20 = 180.
				value += (data.MaxLevel - 1) * data.YenAdd;
			}
			break;
		case eItemType.Equip:
			//プレイヤーパラメータに設定
			value = ItemParam.GetEquipData( ItemIdx ).Price;
			break;
		case eItemType.Food:
			//プレイヤーパラメータに設定
			value = ItemParam.GetFoodData( ItemIdx ).Price;
			break;
		case eItemType.Tresure:
			//プレイヤーパラメータに設定
			value = ItemParam.GetTreasureData( ItemIdx ).Price;
			break;
		}

		return value;
	}

	//アイテムをストックリストに追加
	public static void ItemGet_StockItem( int inItemID, bool inIsNowItem )
	{
		// Adds one copy to the stock entry at inItemID - 304, stamping that index as the entry's
		// ID so GetItemNum will count it.
		PlayerParam			param = PlayerParam.GetPlayerParam;
		
		PlayerParam.StockItemInfo	stockItem = param.StockItem.StockItemArray[inItemID - 304];
		
		//最初に登録される場合はスタックする
		stockItem.ID = (ushort)(inItemID - 304);
		
		//そのミッションで取ったアイテムか
		stockItem.IsNowGet = inIsNowItem;
		
		//１つ入手してカウントアップ
		stockItem.Num++;
		// The stock count for one item is capped at 9, which matches the limit CheckItemGet tests
		// against.
		if( stockItem.Num > 9 )
		{
			stockItem.Num = 9;
		}
    }
	
	//バッヂをストックリストに追加
	public static void ItemGet_StockBadge( int inBadgeID, int inIndex, bool inIsNowItem )
	{
		// Writes a fresh badge into stock slot inIndex at level 1 with all BP and the battle count
		// zeroed, replacing whatever was there.
		PlayerParam.StockBadgeData	stockBadge;
		stockBadge = PlayerParam.GetPlayerParam.StockBadge;

		stockBadge.StockBadgeArray[inIndex].ID			= (ushort)inBadgeID;
		stockBadge.StockBadgeArray[inIndex].Level		= 1;
		stockBadge.StockBadgeArray[inIndex].IsNowGet	= inIsNowItem;
		stockBadge.StockBadgeArray[inIndex].BPAccess	= 0;
		stockBadge.StockBadgeArray[inIndex].BPBattle	= 0;
		stockBadge.StockBadgeArray[inIndex].BPSleep		= 0;
		stockBadge.StockBadgeArray[inIndex].BattleCount	= 0;
	}

	/// <summary>
	/// Copies every stock badge field between slots; ItemGet calls it from high index to low to
	/// shift the list one place back.
	/// </summary>
	private static void ItemCopy_StockBadge( int fromIndex, int toIndex )
	{
		PlayerParam.StockBadgeData	stockBadge;
		stockBadge = PlayerParam.GetPlayerParam.StockBadge;

		stockBadge.StockBadgeArray[toIndex].ID			= stockBadge.StockBadgeArray[fromIndex].ID;
		stockBadge.StockBadgeArray[toIndex].Level		= stockBadge.StockBadgeArray[fromIndex].Level;
		stockBadge.StockBadgeArray[toIndex].IsNowGet	= stockBadge.StockBadgeArray[fromIndex].IsNowGet;
		stockBadge.StockBadgeArray[toIndex].BPAccess	= stockBadge.StockBadgeArray[fromIndex].BPAccess;
		stockBadge.StockBadgeArray[toIndex].BPBattle	= stockBadge.StockBadgeArray[fromIndex].BPBattle;
		stockBadge.StockBadgeArray[toIndex].BPSleep		= stockBadge.StockBadgeArray[fromIndex].BPSleep;
		stockBadge.StockBadgeArray[toIndex].BattleCount	= stockBadge.StockBadgeArray[fromIndex].BattleCount;
    }


	//冒険バッヂリストに追加
	public static void ItemGet_MasterBadge( int inBadgeID, int inIndex, bool inIsNowItem, bool inIsNew )
	{
		// Sets the ID and this-mission flag on master slot inIndex and adds one to its count,
		// capped at 99; inIsNew first zeroes the count and battle count, so a new entry starts at
		// 1.
		PlayerParam.MasterBadgeData	masterBadge;
		masterBadge = PlayerParam.GetPlayerParam.MasterBadge;
		
		//逐バッジの値をセットしていく
		masterBadge.MasterBadgeArray[inIndex].ID			= (ushort)inBadgeID;
		
		//そのミッションで取ったかどうか
		masterBadge.MasterBadgeArray[inIndex].IsNowGet = inIsNowItem;
        if (inIsNew)
        { 
			//１つも持っていなくてリストに登録したバッジの時(カウントリセット)
			masterBadge.MasterBadgeArray[inIndex].Num			= 0;
            masterBadge.MasterBadgeArray[inIndex].BattleCount	= 0;
        }
		
		//もっている逐バッジ数を加算する
        masterBadge.MasterBadgeArray[inIndex].Num++;
        if (masterBadge.MasterBadgeArray[inIndex].Num > 99)
        {
			masterBadge.MasterBadgeArray[inIndex].Num		= 99;
		}
	}

	/// <summary>
	/// Field-by-field copy of one master slot to another, used by ItemGet to shift the master list
	/// back before inserting at slot 0.
	/// </summary>
	private static void ItemCopy_MasterBadge( int fromIndex, int toIndex )
	{
		PlayerParam.MasterBadgeData	masterBadge;
		masterBadge = PlayerParam.GetPlayerParam.MasterBadge;
		
		//逐バッジの値をセットしていく
		masterBadge.MasterBadgeArray[toIndex].ID		= masterBadge.MasterBadgeArray[fromIndex].ID;
		masterBadge.MasterBadgeArray[toIndex].IsNowGet	= masterBadge.MasterBadgeArray[fromIndex].IsNowGet;
		masterBadge.MasterBadgeArray[toIndex].Num		= masterBadge.MasterBadgeArray[fromIndex].Num;
		masterBadge.MasterBadgeArray[toIndex].BattleCount = masterBadge.MasterBadgeArray[fromIndex].BattleCount;
	}
	

	//保管バッジに空きがあるか調べる
	public static int GetStockBadgeSpaceNum( )
	{
		// Free stock space is 256 minus occupied stock slots minus deck badges that have not
		// reached their max level; for example 250 stock badges and 3 unmaxed deck badges leave 3.
		int spacecount = 0;
		PlayerParam.DeckBadgeData	deck;
		deck = PlayerParam.GetPlayerParam.DeckBadge;
		//デッキをチェックする
		for( int i = 0; i < 4; i++ )
		{
			for( int j = 0; j < 6; j++ )
			{
				//バッヂが登録されていない
				if( deck.DeckBadgeArray[i,j].ID == 65535 )
				{
					continue;
				}
				//レベルアップできる最大まで上げられるかもしれない
				BadgeParam.BadgeData data = BadgeParam.GetBadgeData( deck.DeckBadgeArray[i,j].ID );
				// Deck badges already at MaxLevel are left out of the count, so only unmaxed ones
				// reduce the space.
				if( deck.DeckBadgeArray[i,j].Level != data.MaxLevel )
				{
					spacecount += 1;
					continue;
				}
			}
		}

		//保管バッヂをチェックする
		PlayerParam.StockBadgeData	stock;
		stock = PlayerParam.GetPlayerParam.StockBadge;
		for( int i = 0; i < 256; i++ )
		{
			//バッヂが登録されている
			if( stock.StockBadgeArray[i].ID != 65535 )
			{
				spacecount += 1;
			}
		}
		// Clamps to 0 so callers can test for "<= 0" or "> 0" without seeing a negative count.
		if( spacecount > 256 )
		{
			return 0;
		}

		return 256 - spacecount;
	}

	//アイテム入手(保管アイテム、保管バッヂ、冒険バッヂ)
	public static bool ItemGet( int inItemID, ParameterUtility.eItemGetFlag inItemGetFlag )
	{
        // Shorthand that marks the item as gained in the current mission (inIsNow true).
        return ItemGet(inItemID, inItemGetFlag, true);
	}
	/// <summary>
	/// Returns false only when the stock badge list has no space or a badge arrives with the
	/// Default flag; non-badge items always go to the stock item list and return true.
	/// </summary>
	public static bool ItemGet( int inItemID, ParameterUtility.eItemGetFlag inItemGetFlag, bool inIsNow )
	{
		//このアイテムが何のアイテムか、どこの場所に格納するアイテムかを取得
		eItemType	type = ItemParam.GetItemType( inItemID );

		//入手先構造体決定
		if( eItemGetFlag.StockBadge == inItemGetFlag )
		{
			//超バッジ(M)は保管バッジではなく冒険バッジに追加
			BadgeParam.BadgeData data = BadgeParam.GetBadgeData( inItemID );
			// A badge whose MaxLevel is 1 is sent to the master list even when the stock list was
			// asked for.
			if( data.MaxLevel == 1 )
			{
				inItemGetFlag = eItemGetFlag.MasterBadge;
			}
		}
		
		//バッヂか否か
		if( type == eItemType.Badge )
		{
			if( inItemGetFlag == eItemGetFlag.StockBadge )
			{
				//保管バッヂか否か
				if( GetStockBadgeSpaceNum() <= 0 )
				{
					return false;
				}
				
				//リストの後ろから
				PlayerParam.StockBadgeData		stockBadge;
				stockBadge = PlayerParam.GetPlayerParam.StockBadge;
				int i = 255;
				// Walks down from slot 255 to the highest-index empty slot (ID 65535);
				// GetStockBadgeSpaceNum above is what makes finding one expected.
				for( ; stockBadge.StockBadgeArray[i].ID != 65535; i-- ) ;
				// Shifting from the top down moves slots 0..i-1 up by one without overwriting any
				// slot before it is read, and it fills the empty slot found above, leaving slot 0
				// for the newest badge.
				for( ; i > 0; i-- )
				{
					//データを一つずれて読み込んで一つ後ろめのIDに保存(final前提で上から)
					ItemCopy_StockBadge( i-1, i );
				}
				
				//先頭にバッヂを登録
				ParameterUtility.ItemGet_StockBadge( inItemID, 0, inIsNow );
				
				return true;
			}
			else if( inItemGetFlag == eItemGetFlag.MasterBadge )
			{
				PlayerParam.MasterBadgeData	masterBadge;
				masterBadge = PlayerParam.GetPlayerParam.MasterBadge;

				//冒険バッヂを持っているか否か
				for( int i = 0; i < 304; i++ )
				{
					if( masterBadge.MasterBadgeArray[i].ID == (ushort)inItemID )
					{
						//IDで登録されているか調べる (=以前に入手したことがある)
						ParameterUtility.ItemGet_MasterBadge( inItemID, i, inIsNow, false );
						return true;
					}
				}
				
				//リストの後ろから
				int j = 303;
				// With no existing entry for this ID, the master list is shifted the same way as
				// the stock list so the new badge lands at slot 0 with its count reset.
				for( ; masterBadge.MasterBadgeArray[j].ID != 65535; j-- ) ;
				for( ; j > 0; j-- )
				{
					//データを一つずれて読み込んで一つ下プラスのIDに保存(final前提で上から)
					ParameterUtility.ItemCopy_MasterBadge( j-1, j );
				}
				
				//先頭にバッヂを登録
				ParameterUtility.ItemGet_MasterBadge( inItemID, 0, inIsNow, true );
				
				return true;
			}
		}
		else
		{
			ParameterUtility.ItemGet_StockItem( inItemID, inIsNow );
			return true;
		}

		// Reached only for a badge that carries the Default flag.
		return false;
	}


	//アイテム持っているかチェック(保管アイテム、保管バッヂ、冒険バッヂ)
	public static bool CheckItemGet( int inItemID, ParameterUtility.eItemGetFlag inItemGetFlag )
	{
		//このアイテムが何のアイテムか、どこの場所に格納するアイテムかを取得
		eItemType	type = ItemParam.GetItemType( inItemID );
		
		//入手先構造体決定
		if( eItemGetFlag.StockBadge == inItemGetFlag )
		{
			//超バッジ(M)は保管バッジではなく冒険バッジに追加
			BadgeParam.BadgeData data = BadgeParam.GetBadgeData( inItemID );
			// Same MaxLevel-1 redirect as in ItemGet, so the answer here reflects where ItemGet
			// would actually store the badge.
			if( data.MaxLevel == 1 )
			{
				inItemGetFlag = eItemGetFlag.MasterBadge;
			}
		}
		
		//バッヂか否か
		if( type == eItemType.Badge )
		{
			// Stock badges can be taken whenever GetStockBadgeSpaceNum reports any space.
			if( inItemGetFlag == eItemGetFlag.StockBadge )
			{
				//保管バッヂか否か
				if( GetStockBadgeSpaceNum() > 0 )
				{
					return true;
				}
			}
			else if( inItemGetFlag == eItemGetFlag.MasterBadge )
			{
				// A master badge can be taken if its ID is already listed, since ItemGet then only
				// raises the count, or if any slot is still empty.
				PlayerParam.MasterBadgeData	masterBadge;
				masterBadge = PlayerParam.GetPlayerParam.MasterBadge;

				//冒険バッヂを持っているか否か
				for( int i = 0; i < 304; i++ )
				{
					if( masterBadge.MasterBadgeArray[i].ID == (ushort)inItemID )
					{
						//IDで登録されているか調べる (=以前に入手したことがある)
						return true;
					}
				}

				//冒険バッヂに空きがあるか否か
				for( int i = 0; i < 304; i++ )
				{
					//冒険バッヂはnullがないので、IDが65535(エンプティ)の場合が空き
					if( masterBadge.MasterBadgeArray[i].ID == 65535 )
					{
						return true;
					}
				}
			}
		}
		else
		{
			// 持ってるか最大数チェック
			if( ParameterUtility.GetItemNum( inItemID ) < 9 )
			{
				// GetItemNum counts equipped copies as well as stocked ones, so copies worn by
				// Neku or partners use up part of the limit of 9.
				return true;
			}
		}

		// Also reached for a badge that carries the Default flag, and when the lists have no room.
		return false;
	}


	//アイテム最低所持数チェック(保管アイテム、保管バッヂ(Lv1基準)、冒険バッヂ(Lv1基準))
	public static bool CheckItemHave( int inItemID, int inNum, int inLevel )
	{
		// Counts badges at or above inLevel across deck, stock and master lists and compares with
		// inNum; non-badge items ignore inLevel and use GetItemNum.
		eItemType		type;
		type = ItemParam.GetItemType( inItemID );

		int count = 0;
		if( type == eItemType.Badge )
		{
			//デッキバッヂ
			PlayerParam.DeckBadgeData	deckBadge;
			deckBadge = PlayerParam.GetPlayerParam.DeckBadge;
			for( int i = 0; i < 4; i++ )
			{
				for( int j = 0; j < 6; j++ )
				{
					if( deckBadge.DeckBadgeArray[i,j].ID != inItemID )
					{
						continue;
					}
					if( deckBadge.DeckBadgeArray[i,j].Level >= inLevel )
					{
						count += 1;
					}
				}
			}

			//保管バッヂ
			PlayerParam.StockBadgeData	stockBadge;
			stockBadge = PlayerParam.GetPlayerParam.StockBadge;
			for( int i = 0; i < 256; i++ )
			{
				if( stockBadge.StockBadgeArray[i].ID != inItemID )
				{
					continue;
				}
				if( stockBadge.StockBadgeArray[i].Level >= inLevel )
				{
					count += 1;
				}
			}

			//冒険バッヂ
			PlayerParam.MasterBadgeData	masterBadge;
			masterBadge = PlayerParam.GetPlayerParam.MasterBadge;
			for( int i = 0; i < 304; i++ )
			{
				if( masterBadge.MasterBadgeArray[i].ID != inItemID )
				{
					continue;
				}
				// A master entry holds many copies, so its whole Num is added once its level
				// qualifies.
				if( masterBadge.MasterBadgeArray[i].Level >= inLevel )
				{
					count += masterBadge.MasterBadgeArray[i].Num;
				}
			}
			
			//個数を満たしているか
			if( count >= inNum )
			{
				// An inNum of 0 or less is always met for badges.
				return true;
			}
		}
		else
		{
			if( ParameterUtility.GetItemNum( inItemID ) >= inNum )
			{
				return true;
			}
		}

		return false;
	}


	//ネクのバトルベースパラメータ取得
	public static int GetNekuBattleBaseParam( bool inIsGetAttack )
	{
		// Base attack or defence plus the matching bonus from each of Neku's four slots that holds
		// equipment; a negative total becomes 0.
		PlayerParam param = PlayerParam.GetPlayerParam;
		
		//ネクのベースパラメータを取得
		int resultValue = 0;
        if (inIsGetAttack)
        { 
			//攻撃力を取得する
			resultValue = param.Neku.AtkBase;
        }
        else
        {
			//防御力を取得する
			resultValue = param.Neku.DefBase;
		}

		//ネクの装備品からボーナスパラメータを取得
        for (int i = 0; i < 4; i++)
        {
            ushort itemID = param.Neku.Equip.Item[i];
            Item.eItemType type = Item.ItemParam.GetItemType(itemID);

            //装備品のタイプのみ
            if (type == Item.eItemType.Equip)
            {
                int id = Item.ItemParam.GetTypeItemIndex(itemID);
                Item.ItemParam.EquipData eData = Item.ItemParam.GetEquipData(id);
                if (inIsGetAttack)
                {
                    //攻撃力を取得する
                    resultValue += eData.Attack;
                }
                else
                {
                    //防御力を取得する
                    resultValue += eData.Defence;
                }
            }
        }

        // Negative equipment bonuses can drive the sum below zero, so the result is floored at 0.
        if (resultValue < 0)
        {
            //値が負数になったら0にする
            resultValue = 0;
        }

		return resultValue;
	}


	//パートナーのバトルベースパラメータ取得
	public static int GetPartnerBattleBaseParam( PlayerParam.ePartnerType inPartner, bool inIsGetAttack )
	{
		// Same sum as the Neku version for one partner, then adds the sticker bonus from
		// GetParameterSticker.
		PlayerParam param = PlayerParam.GetPlayerParam;

		//対象パートナーのプレイヤーパラメータを取得
		PlayerParam.PartnerInfo partnerInfo = param.GetPartnerInfo( inPartner );
		// A partner type with no info gives 0 for both attack and defence.
		if( partnerInfo == null )
		{
			return 0;
		}

		//ベースパラメータを取得
		int resultValue = 0;
		if( inIsGetAttack )
		{
			//攻撃力を取得する
			resultValue = partnerInfo.AtkBase;
		}
		else
		{
			//防御力を取得する
			resultValue = partnerInfo.DefBase;
		}

		//装備品からボーナスパラメータを取得
        for (int i = 0; i < 4; i++)
        {
            ushort itemID = partnerInfo.Equip.Item[i];
            Item.eItemType type = Item.ItemParam.GetItemType(itemID);

            //装備品のタイプのみ
            if (type == Item.eItemType.Equip)
            {
                int id = Item.ItemParam.GetTypeItemIndex(itemID);
                Item.ItemParam.EquipData eData = Item.ItemParam.GetEquipData(id);
                if (inIsGetAttack)
                {
                    //攻撃力を取得する
                    resultValue += eData.Attack;
                }
                else
                {
                    //防御力を取得する
                    resultValue += eData.Defence;
                }
            }
        }

		//攻撃力が負数になったら0にする
		if( inIsGetAttack && resultValue < 0 )
		{
			// Only attack is floored at 0 before the sticker bonus is added, so a defence result
			// can still be negative.
			resultValue = 0;
		}

		//ラスボス三兄弟ステッカーボーナスを計算
		resultValue += ParameterUtility.GetParameterSticker( inPartner, inIsGetAttack );

		return resultValue;
	}


	//ネクの基礎HPパラメータを取得
	public static int GetNekuBaseHP( PlayerParam.ePartnerType inPartner, int inNowLevel )
	{
		//返すHPを用意
		int returnHP = 0;

		// HP is Neku's HPMax plus 200 + 50 × (level - 1) plus the HP of all equipment on Neku and
		// on the chosen partner; for example HPMax 0 at level 3 with no equipment gives 200 + 100
		// = 300.
		PlayerParam playerParam = PlayerParam.GetPlayerParam;
		PlayerParam.PartnerInfo inPartnerInfo = playerParam.GetPartnerInfo( inPartner );

		//ネクの基礎HPを取得
		returnHP = playerParam.Neku.HPMax;

		//ネクの方のレベル補正を行う
		returnHP += (int)(cNekuHPBase + cNekuHPAdd * (inNowLevel - 1));

		//装備分加算
		for( int i = 0; i < 4; i++ )
		{
			//装備品をItemIDで取得する(ない場合は9999って感じ)
			ushort itemID = playerParam.Neku.Equip.Item[i];
			//itemIDからタイプを取得する
			Item.eItemType type = Item.ItemParam.GetItemType(itemID);

			//装備品のタイプのみ
			if( type == Item.eItemType.Equip )
			{
				//Itemテーブルから装備データをゲット(装備品のデータ)
				int id = Item.ItemParam.GetTypeItemIndex(itemID);
				Item.ItemParam.EquipData eData = Item.ItemParam.GetEquipData(id);

				//HP増加値を合計していく
				returnHP += eData.HP;
			}
		}
		
		// Without partner info only Neku's own equipment adds HP.
		if( inPartnerInfo != null )
		{
			for( int i = 0; i < 4; i++ )
			{
				//装備品をItemIDで取得する(ない場合は9999って感じ)
				ushort itemID = inPartnerInfo.Equip.Item[i];
				//itemIDからタイプを取得する
				Item.eItemType type = Item.ItemParam.GetItemType(itemID);
				
				//装備品のタイプのみ
				if( type == Item.eItemType.Equip )
				{
					//Itemテーブルから装備データをゲット(装備品のデータ)
					int id = Item.ItemParam.GetTypeItemIndex(itemID);
					Item.ItemParam.EquipData eData = Item.ItemParam.GetEquipData(id);
					
					//HP増加値を合計していく
					returnHP += eData.HP;
				}
			}
		}

		// A negative total is raised to 1, not 0.
		if( returnHP < 0 )
		{
			returnHP = 1;
		}
		
		return returnHP;
	}


	//ラスボス三兄弟ステッカーのボーナスパラメータを計算
	public static int GetParameterSticker( PlayerParam.ePartnerType inPartner, bool inIsGetAttack )
	{
		// 9999 marks "no partner matched"; each listed partner maps to one item ID for attack and
		// one for defence.
		int ItemId = 9999;

		switch( inPartner )
		{
		case PlayerParam.ePartnerType.Shiki:
			if( inIsGetAttack )
			{
				ItemId = 716;
			}
			else
			{
				ItemId = 717;
			}
			break;

		case PlayerParam.ePartnerType.Joshua:
			if( inIsGetAttack )
			{
				ItemId = 724;
			}
			else
			{
				ItemId = 725;
			}
			break;

		case PlayerParam.ePartnerType.Beat:
			if( inIsGetAttack )
			{
				ItemId = 732;
			}
			else
			{
				ItemId = 733;
			}
			break;
		}

		//対象パートナー以外はボーナス無し
		if( ItemId == 9999 )
		{
			return 0;
		}

		// The bonus equals the number of copies of that item held, as counted by GetItemNum.
		return GetItemNum(ItemId);
	}


	//ノイズレポートの埋まっている数を取得する
	public static int GetNoizeReportFillNum()
	{
		// Counts the first 96 report entries with at least one defeat and returns that or the
		// stored Report.NoizeNum, whichever is larger.
		PlayerParam param = PlayerParam.GetPlayerParam;
		
		int fillnum = 0;
		for( int i = 0; i < 96; i++ )
		{
			if( param.NoizeReport.Report[i].DefeatNum > 0 )
			{
				fillnum++;
			}
		}
		// Taking the larger value means the reported number never drops below the stored figure.
		if( fillnum > param.Report.NoizeNum )
		{
			return fillnum;
		}

		return param.Report.NoizeNum;
	}

	//マスターバッジ図鑑の埋まっている数を取得する
	public static int GetMasterBadgeFillNum()
	{
		// Counts badge IDs 0 to 303 that IsGetMasterBadge accepts.
		int fillnum = 0;
		for( int i = 0; i < 304; i++ )
		{
			if( IsGetMasterBadge( i ) )
			{
				fillnum++;
			}
		}

		return fillnum;
    }

	//一度でも持ったことがあるかを返す
	private static bool IsGetMasterBadge(int inID)
	{
		// True if the ID is in the master list, or if a deck badge with that ID has reached its
		// max level.
		PlayerParam	param = PlayerParam.GetPlayerParam;

		//冒険バッヂを持っているか
		for( int i=0; i<304; i++ )
		{
			if( param.MasterBadge.MasterBadgeArray[i].ID == inID )
			{
				return true;
			}
		}
		
		//マスターバッヂはMAXレベルになると、解放されるためMAXレベルでデッキバッヂも持っているか
		BadgeParam.BadgeData	data;
		data = BadgeParam.GetBadgeData( inID );
		for( int i = 0; i < 4; i++ )
		{
			for( int j = 0; j < 6; j++ )
			{
				// A deck badge counts only at exactly MaxLevel, as looked up from BadgeParam for
				// this ID.
				if( param.DeckBadge.DeckBadgeArray[i,j].ID == inID && param.DeckBadge.DeckBadgeArray[i,j].Level == data.MaxLevel )
				{
					return true;
				}
			}
		}
		
		return false;
	}

	/// <summary>
	/// Counts stock item entries whose ID is not 9999 and returns that or Report.ItemNum, whichever
	/// is larger.
	/// </summary>
	public static int GetItemListFillNum()
	{
		PlayerParam param = PlayerParam.GetPlayerParam;

		int fillnum = 0;
		for( int i = 0; i < ItemParam.GetItemMax(); i++ )
		{
			// 9999 is taken here as the unused-entry marker, unlike badges, which use 65535.
			if( param.StockItem.StockItemArray[i].ID != 9999 )
			{
				fillnum++;
			}
		}

		if( fillnum > param.Report.ItemNum )
		{
			return fillnum;
		}

		return param.Report.ItemNum;
	}

	//スロット解放可能数を取得する
	public static int GetBadgeSlotEquipNum()
	{
		// Two slots to start with, plus one for each copy of item 706 held, capped at 6; for
		// example 5 copies give 2 + 5 = 7, which becomes 6.
		int number = 0;

		//もともと2スロット解放されている
		number = 2;
		number += ParameterUtility.GetItemNum( 706 );

		//現在可能な数を設定する
		if( number > 6 )
		{
			number = 6;
		}
		
		return number;
	}

	//全クエストスタンプクリアトロフィー用
	public static bool IsChapterReportComplete()
	{
		// Number of quests in each chapter, one entry per chapter index, giving how many IsClear
		// flags are checked for that chapter.
		ushort[] chapterQuestMax = {
			1, 3, 4, 4, 4, 4, 4, 1, 4, 4, 4,
			4, 4, 4, 4, 4, 4, 3, 4, 4, 4, 4,
		};

		for( int i = 0; i < chapterQuestMax.Length; i++ )
		{
			for( int j = 0; j < (int)chapterQuestMax[i]; j++ )
			{
				// Any uncleared quest within a chapter's count ends the check with false.
				if( PlayerParam.GetPlayerParam.ChapterQuest.Flags[i].IsClear[j] == false )
				{
					return false;
				}
			}
		}

		return true;
	}

	//エスパーポイント付与関数
	public static void EsperPointPlus( int inAddEsperPoint )
	{
		// Adds the given points in unsigned arithmetic and caps the stored total at 141421356.
		PlayerParam param = PlayerParam.GetPlayerParam;

		//エスパーポイントをいったんuintで取得
		uint ep = param.Report.EsperPoint;
		//付与するエスパーポイントを足す
		ep += (uint)inAddEsperPoint;
		//エスパーポイントが上限値以上ならば
		if ( ep >= 141421356 )
		{
			//エスパーポイントの最大値を代入
			ep = 141421356;
		}
		//エスパーポイントを更新
		param.Report.EsperPoint = ep;		
	}

	//遊んだ時の日付を計算する
	public static uint EnterTimeCalc()
	{
		//現在時刻取得
		System.DateTime nowdate = System.DateTime.Now;
		//遊んだ日情報(nowdate_y1----y4_m1_m2_d1_d2)
		uint nowDateValue;
		// Packs the local date as year × 10000 + month × 100 + day, so the decimal digits read
		// year, month, day.
		nowDateValue = (uint)(nowdate.Year * 10000) + (uint)(nowdate.Month * 100) + (uint)nowdate.Day;
		return nowDateValue;
	}

	//バッジ統一BP取得関数
	public static uint CalcBadgeNextBP(ushort ilvNow, ushort itype)
	{
		// BP for a level is CALBASE × x + (CALCOEF2 × x) raised to CALCOEF1, where x is level - 1,
		// truncated to uint; itype selects one of the 8 rows.
		float x;
	    float[,] fBPtbl = new float[8,(int)BDGBP.CALCOEF_MAX]{ 
            {0.0f,1.5f, 6.0f}, {0.0f,1.7f, 11.0f}, {0.0f,1.7f, 12.0f}, {0.0f,1.7f, 13.0f},
            {0.0f,1.8f,13.5f}, {0.0f,1.8f, 15.0f}, {0.0f,1.8f,  6.0f}, {0.0f,1.8f,  7.0f}
        };
		
		// Level 0 or 1 needs no BP.
		if (ilvNow <= 1)	return 0;
	
		x = (ilvNow - 1);
	
		// For itype 0 and level 3: x = 2, 0 × 2 + (6 × 2)^1.5 ≈ 41.57, giving 41; every row has
		// CALBASE 0, so only the power term adds anything.
		return (uint)((fBPtbl[itype,(int)BDGBP.CALBASE] * x) + Mathf.Pow(fBPtbl[itype,(int)BDGBP.CALCOEF2] * x, fBPtbl[itype,(int)BDGBP.CALCOEF1]));
	}

	//指定したブランドと、ネクの装備が一致するかどうか
	public static bool CheckNekuEquipSameBrand(PlayerParam.eBrandType inBrandType)
	{
		// True only when all four of Neku's slots hold equipment of the given brand; empty or
		// non-equipment slots keep the MAX value and so fail the match.
		PlayerParam param = PlayerParam.GetPlayerParam;
		
		//ブランドタイプが不正な値なら調べない
		if ( inBrandType >= PlayerParam.eBrandType.MAX )
		{
			return false;
		}
		
		//比較用のブランド値を初期化する(MAX=初期値)
		PlayerParam.eBrandType[] equipBrand = {
			PlayerParam.eBrandType.MAX, PlayerParam.eBrandType.MAX,
			PlayerParam.eBrandType.MAX, PlayerParam.eBrandType.MAX,
		};
		
		//比較用のブランド値を設定する
		for ( int i = 0;i < 4;i++ )
		{
			//装備が9999なら終了
			if ( param.Neku.Equip.Item[i] == 9999 )
			{
				// Stopping at the first empty slot leaves the later entries at MAX, which is
				// enough to return false.
				break;
			}
			
			//装備品をItemIDで取得する(ない場合は9999って感じ)
			ushort itemID = param.Neku.Equip.Item[i];
			//itemIDからタイプを取得する
            Item.eItemType type = Item.ItemParam.GetItemType(itemID);
			
			//装備品のタイプのみ
			if ( type == eItemType.Equip )
			{
				//Itemテーブルから装備データをゲット(装備品のデータ)
				int id = Item.ItemParam.GetTypeItemIndex( itemID );
                Item.ItemParam.EquipData eData = Item.ItemParam.GetEquipData(id);
				
				//比較用ブランド値に設定する
				equipBrand[i] = eData.Brand;
			}
		}
		
		//比較用のブランド値がすべて指定のブランドと一致したらtrue
		for ( int i = 0;i < 4;i++ )
		{
			// Rejecting MAX at the top means the placeholder can never count as a match here.
			if ( equipBrand[i] != inBrandType )
			{
				return false;
			}
		}
		
		return true;
	}
	
	//指定したブランドと、パートナーの装備が一致するかどうか
	public static bool CheckPartnerEquipSameBrand(PlayerParam.ePartnerType inPartner, PlayerParam.eBrandType inBrandType)
	{
		// Same four-slot brand check as for Neku, applied to the chosen partner's equipment.
		PlayerParam param = PlayerParam.GetPlayerParam;
		
		//ブランドタイプが不正な値なら調べない
		if ( inBrandType >= PlayerParam.eBrandType.MAX )
		{
			return false;
		}

		//プレイヤーパラメータから指定パートナーの情報を取得
		PlayerParam.PartnerInfo partnerInfo = param.GetPartnerInfo( inPartner );
		// An unknown partner is treated as not matching.
		if( partnerInfo == null )
		{
			return false;
		}

		//比較用のブランド値を初期化する(MAX=初期値)
		PlayerParam.eBrandType[] equipBrand = {
			PlayerParam.eBrandType.MAX, PlayerParam.eBrandType.MAX,
			PlayerParam.eBrandType.MAX, PlayerParam.eBrandType.MAX,
		};
		
		//比較用のブランド値を設定する
		for ( int i = 0;i < 4;i++ )
		{
			//装備が9999なら終了
			if ( partnerInfo.Equip.Item[i] == 9999 )
			{
				// An empty slot stops filling, and its MAX placeholder makes the final comparison
				// fail.
				break;
			}
			
			//装備品をItemIDで取得する(ない場合は9999って感じ)
			ushort itemID = partnerInfo.Equip.Item[i];
			//itemIDからタイプを取得する
            Item.eItemType type = Item.ItemParam.GetItemType(itemID);
			
			//装備品のタイプのみ
			if ( type == eItemType.Equip )
			{
				//Itemテーブルから装備データをゲット(装備品のデータ)
				int id = Item.ItemParam.GetTypeItemIndex( itemID );
                Item.ItemParam.EquipData eData = Item.ItemParam.GetEquipData(id);
				
				//比較用ブランド値に設定する
				equipBrand[i] = eData.Brand;
			}
		}
		
		//比較用のブランド値がすべて指定のブランドと一致したらtrue
		for ( int i = 0;i < 4;i++ )
		{
			if ( equipBrand[i] != inBrandType )
			{
				return false;
			}
		}
		
		return true;
	}
}
