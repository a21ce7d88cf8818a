using System;
using System.Collections.Generic;
using System.Linq;

using SimpleJson;

/// <summary>
/// The ItemHandler is responsible for managing the player items
/// </summary>
public class ItemsHandler
{
    #region Item Configuration
    #region ItemCategory
    public enum ItemCategory
    {
        None = 0,
        Speedup,
        Resource,
        War,
        Special,
        Tresure
    }
    public enum ItemCategoryTypeNames
    {
        vipPoints,
        vipTime,
        lordXp,
        bookmarkSlots,
        changeSide,
        heroStamina
    }

    //Add any temporary boosts to temporary boosts list and this dictionary both.
    //This is for the boosts that you will find in the data details as the key and its value in the data players block
	public static Dictionary<string, string> AvailableBoosts = new Dictionary<string, string>()
	{
        { "kingdomPass", "kingdomPassBooster" },
        { "peaceShield", "peaceShield" },
		{ "troopAttack", "troopAttackBooster" },
		{ "troopAttackDebuff", "troopAttackDebuffBooster" },
		{ "troopDefense", "troopDefenseBooster" },
		{ "troopDefenseDebuff", "troopDefenseDebuffBooster" },
		{ "troopHealth", "troopHealthBooster" },
		{ "troopHealthDebuff", "troopHealthDebuffBooster" },
		{ "antiScout", "antiscoutBooster" },
		{ "marchSize", "marchSizeBooster" },
		{ "marchSpeed", "marchSpeedBooster" },
		{ "moreLordXp", "lordXpBooster" },
		{ "upkeepReduction", "upkeepReductionBooster" },
		{ "trainingSpeed", "trainingSpeedBooster" },
		{ "constructionSpeed", "constructionSpeedBooster" },
		{ "researchSpeed", "researchSpeedBooster" },
		{ "gatheringSpeed", "gatheringSpeedBooster" },
		{ "stoneProduction", "stoneProductionBooster" },
		{ "woodProduction", "woodProductionBooster" },
		{ "ironProduction", "ironProductionBooster" },
		{ "foodProduction", "foodProductionBooster" },
		{ "silverProduction", "silverProductionBooster" },
        { "suppliesSlot1", "suppliesSlot1" },
        { "suppliesSlot2", "suppliesSlot2" }
    };

    public static List<string> TemporaryBoosts = new List<string>()
    {
        "troopHealthBooster", 
        "troopHealthDebuffBooster", 
        "marchSpeedBooster",
        "trainingSpeedBooster",
        "constructionSpeedBooster",
        "researchSpeedBooster"
    };

    //Description: This is the list of boosts active in "m_ActiveStoreCombos" Item Details block per player. Used only for non-temporary boosts.
    public static Dictionary<string, string> BoostsInActiveStorePacks = new Dictionary<string, string>();

    //Description: store/alliance promo packs with temporary boosts
    //This is the list of temporary boosts and its value active in specefic store/alliance promo packs
    public static Dictionary<string, string> PromoPacksWithTempBoosts = new Dictionary<string, string>();

    #endregion

    #endregion

    #region Members

    /// <summary>
    /// The m_ store items
    /// </summary>
    private JSONNode m_StoreItems;
    /// <summary>
    /// The m_ alliance store items
    /// </summary>
    private JSONNode m_AllianceStoreItems;
    /// <summary>
    /// The m_ items
    /// </summary>
    private JSONNode m_ItemsDetails;
    /// <summary>
    /// The m_ player items
    /// </summary>
    private JSONNode m_PlayerItems;

    ///<summary>
    ///The m_PlayerBlackMarketItems
    ///</summary>
    private JSONNode m_PlayerBlackMarketItems;
    #endregion

    #region Properties

    /// <summary>
    /// Gets or sets the store items.
    /// </summary>
    /// <value>The store items.</value>
    public JSONNode StoreItems
    {
        get { return m_StoreItems; }
        set { m_StoreItems = value;}
    }
    /// <summary>
    /// Gets or sets the alliance store items
    /// </summary>
    /// <value>The alliance store items</value>
    public JSONNode AllianceStoreItems
    {
        get { return m_AllianceStoreItems; }
        set { m_AllianceStoreItems = value; } 
    }

    /// <summary>
    /// Gets or sets the items.
    /// </summary>
    /// <value>The items.</value>
    public JSONNode ItemDetails
    {
        get { return m_ItemsDetails; }
        set { m_ItemsDetails = value;}
    }

    /// <summary>
    /// Gets or sets the player items.
    /// </summary>
    /// <value>The player items.</value>
    public JSONNode PlayerItems
    {
        get { return m_PlayerItems; }
        set { m_PlayerItems = value; }
    }

        public JSONNode PlayerBlackMarketItems
    {
        get { return m_PlayerBlackMarketItems; }
        set { m_PlayerBlackMarketItems = value; }
    }
    #endregion

    #region Methods
    /// <summary>
    /// Gets the initial item.
    /// </summary>
    /// <param name="itemObject">The item object.</param>
    private Item GetInitItem( JSONNode itemObject )
	{
		bool isSpecial = true;
		string itemCategory = itemObject["category"];
		Item item = null;
		switch( itemCategory )
		{
		case "gold":
			item = new ItemGold( itemObject );
			item.OrderIndex = item.OrderIndex;
			break;
		case "teleport":
			item = new ItemTeleport( itemObject );
			item.OrderIndex = item.OrderIndex;
			break;
        case "resetHeroSkills":
            item = new ItemResetHeroSkills(itemObject);
            item.OrderIndex += 10;
            break;
        case "equipHeroPreset":
            item = new ItemEquipHeroPreset(itemObject);
            item.OrderIndex += 15;
            break;
        case "resetMarchPreset":
            item = new ItemResetMarchPreset(itemObject);
            item.OrderIndex += 16;
            break;
        case "resetHeroPreset":
            item = new ItemResetHeroPreset(itemObject);
            item.OrderIndex += 17;
            break;
        case "bookmarkSlots":
            item = new ItemBookmark(itemObject);
            item.OrderIndex += 20;
            break;
        case "bookOfWar":
			item = new ItemBookOfWar( itemObject );
			item.OrderIndex += 25;
			break;
        case "bookOfWarPack":
            item = new ItemBookOfWarPack(itemObject);
            item.OrderIndex += 30;
            break;
        case "heroStamina":
            item = new ItemStamina(itemObject);
            item.OrderIndex += 35;
            break;
        case "changeName":
            item = new ItemChangeName(itemObject);
            item.OrderIndex += 36;
            break;
        case "goldenScroll":
			item = new ItemGoldenScroll( itemObject );
			item.OrderIndex += 40;
			break;
		case "upgradeScroll":
			item = new ItemUpgradeScroll( itemObject );
			item.OrderIndex += 50;
			break;
		case "suppliesChest":
			item = new ItemResourcePack( itemObject );
			item.OrderIndex += 55;
			break;
		case "resources":
			item = new ItemResource( itemObject );
			item.OrderIndex += 60;
			break;
		case "speedUp":
			item = new ItemSpeedUp( itemObject );
			item.OrderIndex += 70;
			break;
		case "marchSpeedUp":
			item = new ItemMarchSpeedUp( itemObject );
			item.OrderIndex += 80;
			break;
		case "marchRecall":
			item = new ItemMarchRecall( itemObject );
			item.OrderIndex += 90;
			break;
		case "equipmentChest":
			item = new ItemResourcePack( itemObject );
			item.OrderIndex += 110;
			break;
		case "chest":
			item = new ItemResourcePack( itemObject );
			item.OrderIndex += 120;
			break;
        case "vipPoints":
            item = new ItemVipItem(itemObject);
            item.OrderIndex += 130;
            break;
        case "vipTime":
            item = new ItemVipItem(itemObject);
            item.OrderIndex += 140;
            break;
        case "lordXp":
            item = new ItemLordXp(itemObject);
            item.OrderIndex += 150;
            break;
        case "refreshMissions":
            item = new ItemRefreshQuests(itemObject);
            item.OrderIndex += 160;
            break;
        case "changeSide":
            item = new ItemChangePlayerSide(itemObject);
            item.OrderIndex += 170;
            break;
        default:
            isSpecial = false;
			break;
		}

		if( isSpecial == false && AvailableBoosts.Values.Contains( itemCategory ) )
		{
			item = new ItemBoost( itemObject );
			item.OrderIndex += 180;
		}

		return item;
	}

	/// <summary>
	/// Gets the items for alliance store
	/// </summary>
	/// <returns>The alliance store items</returns>
	public List< Item > GetAllianceStoreItems()
    {
		//Converting items details to json class
		JSONClass itemsDetailsClass = m_ItemsDetails as JSONClass;

        List<Item> items = new List<Item>();
		//looping in items details
        foreach (KeyValuePair<string, JSONNode> item in itemsDetailsClass.NodesWithKeys)
		{
			//check if the alliance store contains this item
			if( m_AllianceStoreItems.ContainsKey( item.Key ) )
			{
				//getting item
                Item newItem = GetInitItem( item.Value );
                if (newItem == null)
                    continue;
				
				//setting item id
                newItem.Id = item.Key;

				//setting gold cost
                newItem.GoldCost = GetGoldCost( item.Key, MarketType.Alliance );

				//adding item
                items.Add(newItem);
            }
        }

		return items;
    }

	/// <summary>
	/// Gets the store items for a specific category
	/// </summary>
	/// <param name="category">The item category</param>
	/// <returns>The list of items</returns>
    public List<Item> GetStoreItems(ItemCategory category)
    {
		//Converting items details to json class
		JSONClass itemsDetailsClass = m_ItemsDetails as JSONClass;

		//Initializing items
        List<Item> items = new List<Item>();
		
		//looping in items details
        foreach (KeyValuePair<string, JSONNode> item in itemsDetailsClass.NodesWithKeys)
		{
			//check if the store contains this item
			if( m_StoreItems.ContainsKey( item.Key ) )
			{
				//getting item
                Item newItem = GetInitItem( item.Value );
                if (newItem == null)
                    continue;
				
				//checking item category
                if (newItem.ItemCategory == category)
                {
					//setting item id
                    newItem.Id = item.Key;
					
					//setting item gold cost
                    newItem.GoldCost = GetGoldCost( item.Key, MarketType.Normal );

					//setting owned count
                    newItem.Amount = GetItemsNoOwned( item.Key );

					//set item kind
					newItem.ItemKind = ItemKind.StoreItem;
					
					//adding item
                    items.Add(newItem);
                }
            }
        }
        return items;
    }

	/// <summary>
	/// Gets the player items for a specific category
	/// </summary>
	/// <param name="itemCategoryName">Category name</param>
	/// <returns>The list of items</returns>
	public List<Item> GetMyItems(string itemCategoryName)
    {
		//Converting items details to json class
		JSONClass itemsDetailsClass = m_ItemsDetails as JSONClass;
		
		//Initializing items
		List<Item> items = new List<Item>();
		
		//looping in items details
		foreach (KeyValuePair<string, JSONNode> item in itemsDetailsClass.NodesWithKeys)
		{
			//check if the player have this item
			if( m_PlayerItems.ContainsKey( item.Key ) )
			{
                Item playerItem = GetInitItem(item.Value);
                if (playerItem == null)
                    continue;
                object obj;
				if( item.Value.TryGetValue( "category", out obj ) &&
					string.Compare( itemCategoryName, ( obj as JSONNode ).Value, true ) == 0 )
				{
					//setting item id
                    playerItem.Id = item.Key;
					
					//setting owned count
                    playerItem.Amount = GetItemsNoOwned( item.Key );

					//set item kind
					playerItem.ItemKind = ItemKind.MyItem;
					
					//adding item
                    items.Add(playerItem);
                }
            }
        }
        return items.Where(i => !(i is ItemBookOfWarPack)).ToList();
    }

    public List<Item> GetBlackMarketItems()
    {
        JSONClass itemsDetailsClass = m_ItemsDetails as JSONClass;

        List<Item> items = new List<Item>();
        foreach (KeyValuePair<string, JSONNode> item in itemsDetailsClass.NodesWithKeys)
        {
            if (m_PlayerBlackMarketItems.ContainsKey(item.Key))
            {
                Item playerItem = GetInitItem(item.Value);
                if (playerItem == null)
                    continue;
                
                playerItem.Id = item.Key;
                playerItem.Amount = 0;
                playerItem.ItemKind = ItemKind.StoreItem;
                playerItem.GoldCost = GetGoldCost(item.Key, MarketType.Black);
                playerItem.blackMarketPreviousGoldCost = GetGoldCost(item.Key, MarketType.Normal);
                playerItem.blackMarketIsExclussive = playerItem.blackMarketPreviousGoldCost == 0 ? true : false;

                items.Add(playerItem);
            }
        }
        return items;
    }

	/// <summary>
	/// Gets the store items for a specific category
	/// </summary>
	/// <param name="itemCategoryName">Category name</param>
	/// <returns>The list of items</returns>
	public List<Item> GetStoreItems(string itemCategoryName)
    {
		//Converting items details to json class
		JSONClass itemsDetailsClass = m_ItemsDetails as JSONClass;
		
		//Initializing items
		List<Item> items = new List<Item>();
		
		//looping in items details
		foreach (KeyValuePair<string, JSONNode> item in itemsDetailsClass.NodesWithKeys)
		{
			//check if the store contains this item
			if( m_StoreItems.ContainsKey( item.Key ) )
			{
				//getting item
                Item newItem = GetInitItem( item.Value );
                if (newItem == null)
                    continue;
                object obj;
				if( item.Value.TryGetValue( "category", out obj ) &&
					string.Compare( itemCategoryName, ( obj as JSONNode ).Value, true ) == 0 )
				{
					//setting item id
                    newItem.Id = item.Key;
					
					//setting item gold cost
                    newItem.GoldCost = GetGoldCost( item.Key, MarketType.Normal );

					//setting owned count
                    newItem.Amount = GetItemsNoOwned( item.Key );

					newItem.ItemKind = ItemKind.StoreItem;
					
					//adding item
                    items.Add(newItem);
                }
            }
        }
        return items;
    }

	/// <summary>
	/// Gets the player items for a specific category
	/// </summary>
	/// <param name="category">The item category</param>
	/// <returns>The list of items</returns>
    public List<Item> GetMyItems(ItemCategory category)
    {
		//Converting items details to json class
		JSONClass itemsDetailsClass = m_ItemsDetails as JSONClass;
		
		//Initializing items
		List<Item> items = new List<Item>();
		
		//looping in items details
		foreach (KeyValuePair<string, JSONNode> item in itemsDetailsClass.NodesWithKeys)
		{
			//check if the player have this item
			if( m_PlayerItems.ContainsKey( item.Key ) )
			{
				//getting item
                Item newItem = GetInitItem( item.Value );
                if (newItem == null)
                    continue;
				
				//checking item category
                if (newItem.ItemCategory == category)
                {
					//setting item id
                    newItem.Id = item.Key;
					
					//setting owned count
                    newItem.Amount = GetItemsNoOwned( item.Key );

					//set item kind
					newItem.ItemKind = ItemKind.MyItem;

					//adding item
                    items.Add(newItem);
                }
            }
        }

        //Don't return the BoWPacks
        return items.Where(i => !(i is ItemBookOfWarPack)).ToList();
    }
	
	/// <summary>
	/// Gets the player and store items for a specific category
	/// </summary>
	/// <param name="category">The item category</param>
	/// <returns>The list of items</returns>
    public List<Item> GetMyAndStoreItems(ItemCategory category)
    {
		//Converting items details to json class
		JSONClass itemsDetailsClass = m_ItemsDetails as JSONClass;
		
		//Initializing items
		List<Item> items = new List<Item>();
		
		//looping in items details
		foreach (KeyValuePair<string, JSONNode> item in itemsDetailsClass.NodesWithKeys)
		{
			//check if the player or store have this item
			bool isPlayerItem = m_PlayerItems.ContainsKey( item.Key );
			bool isStoreItem = m_StoreItems.ContainsKey( item.Key );
			if( isPlayerItem || isStoreItem )
			{
				//getting item
                Item newItem = GetInitItem( item.Value );
                if (newItem == null)
                    continue;
				
				//checking item category
                if (newItem.ItemCategory == category)
                {
					//setting item id
                    newItem.Id = item.Key;
					
					//setting owned count
                    newItem.Amount = GetItemsNoOwned( item.Key );
					
					if( isPlayerItem && newItem.Amount <= 0 )
						continue;
					
					//setting item kind
					newItem.ItemKind = isPlayerItem ? ItemKind.MyItem : ItemKind.StoreItem;

					//setting item gold cost
                    newItem.GoldCost = GetGoldCost( item.Key, MarketType.Normal );
					
					//adding item
                    items.Add(newItem);
                }
            }
        }

        //Don't return the BoWPacks
        return items.Where(i => !(i is ItemBookOfWarPack)).ToList();
    }
	
	/// <summary>
	/// Gets the player and store items for a specific category
	/// </summary>
	/// <param name="itemCategoryName">Category name</param>
	/// <returns>The list of items</returns>
	public List<Item> GetMyAndStoreItems(string itemCategoryName)
    {
		//Converting items details to json class
		JSONClass itemsDetailsClass = m_ItemsDetails as JSONClass;
        
		//Initializing items
		List<Item> items = new List<Item>();
		
		//looping in items details
		foreach (KeyValuePair<string, JSONNode> item in itemsDetailsClass.NodesWithKeys)
		{
			//check if the player or store have this item
            bool isActiveStoreCombo = false;
            bool isPlayerItem = m_PlayerItems.ContainsKey( item.Key );
			bool isStoreItem = m_StoreItems.ContainsKey( item.Key );
            if (!isPlayerItem && !isStoreItem)
            {
                isActiveStoreCombo = BoostsInActiveStorePacks.ContainsKey(item.Key);
            }
			if( isPlayerItem || isStoreItem || isActiveStoreCombo )
			{
				//getting item
                Item newItem = GetInitItem( item.Value );
                if (newItem == null)
                    continue;
                object obj;
				if( item.Value.TryGetValue( "category", out obj ) &&
					string.Compare( itemCategoryName, ( obj as JSONNode ).Value, true ) == 0 )
				{
					//setting item id
                    newItem.Id = item.Key;
					
					//setting owned count
                    newItem.Amount = GetItemsNoOwned( item.Key );
					
					if( isPlayerItem && newItem.Amount <= 0 )
						continue;
					
					//setting item kind
					newItem.ItemKind = isActiveStoreCombo ? ItemKind.ActiveStoreBoosts : isPlayerItem ? ItemKind.MyItem : ItemKind.StoreItem;

					//setting item gold cost
                    newItem.GoldCost = GetGoldCost( item.Key, MarketType.Normal );
					
					//adding item
                    items.Add(newItem);
                }
            }
        }

        //Don't return the BoWPacks
        return items.Where(i => !(i is ItemBookOfWarPack)).ToList();
    }

	/// <summary>
	/// Gets the resource items for an amount of gold
	/// </summary>
	/// <param name="id">The resource type</param>
	/// <param name="gold">The gold</param>
	/// <returns>The resource items</returns>
	public long GetResourceItemsForGold(int id, uint gold)
    {
        long ret = 0;

		List<Item> storeResourceItems = GetStoreItems(ItemCategory.Resource);
        storeResourceItems.RemoveAll(x => (!(x is ItemResource) || (x as ItemResource).Type != id));
        //sort the enumerator based on descening GoldCost to get the most expensive pack
        //ff all packs of this type doesn't fit inside the gold amount we will pick the next most expensive pack
        storeResourceItems = (storeResourceItems.OrderByDescending(x=>x.GoldCost)).ToList();
        for(int i=0;i<storeResourceItems.Count;i++)
        {
            long tempVal = gold / storeResourceItems[i].GoldCost;
            gold = (uint)(gold % storeResourceItems[i].GoldCost);
            ret += (tempVal * storeResourceItems[i].Quantity);
        }

        return ret;
    }

	public long GetResourceItemsForGold( string item, uint gold )
	{
		long ret = 0;
		
		List< Item > storeResourceItems = GetStoreItems( item );

		//sort the enumerator based on descening GoldCost to get the most expensive pack
		//if all packs of this type doesn't fit inside the gold amount we will pick the next most expensive pack
		storeResourceItems = storeResourceItems.OrderByDescending( x => x.GoldCost ).ToList();
		
		for( int i = 0; i < storeResourceItems.Count; i++ )
		{
			long tempVal = gold / storeResourceItems[ i ].GoldCost;
			gold = (uint)( gold % storeResourceItems[ i ].GoldCost );
			ret += ( tempVal * storeResourceItems[ i ].Quantity );
		}
		
		return ret;
	}
	
	/// <summary>
	/// Refresh info about owned items.
	/// </summary>
	/// <param name="id">Item id.</param>
	/// <param name="amount">Amount owned.</param>
	public void RefreshOwnedItem( string id, int amount )
	{
		if( amount > 0 )
		{
			m_PlayerItems[ id ] = new JSONData( amount );
		}
		else
		{
			m_PlayerItems.Remove( id );
		}
	}

    /// <summary>
    /// Adds one to the owned count of an item.
    /// </summary>
    /// <param name="stringId">Item id.</param>
    public void AddOwnedItem(string stringId)
    {
        int amount = 1;

        object objSetItem;
        if (m_PlayerItems.TryGetValue(stringId, out objSetItem))
        {
            amount += ConvertJson.ToInt32(objSetItem);
        }

        m_PlayerItems[stringId.ToString()] = amount.ToString();
    }
    /// <summary>
    /// Subtracts one from the owned count of an item.
    /// </summary>
    /// <param name="id">Item id.</param>
    public void SubtractOwnedItem(string id)
    {
        int amount = 0;

        object objSetItem;
        if (m_PlayerItems.TryGetValue(id, out objSetItem))
        {
            amount = ConvertJson.ToInt32(objSetItem);
            amount--;
            if (amount <= 0)
            {
                m_PlayerItems.Remove(id);
            }
            else
            {
                m_PlayerItems[id] = amount.ToString();
            }
        }
    }

	/// <summary>
	/// Gets the item with specific id
	/// </summary>
	/// <param name="id">The item id</param>
	/// <returns>The item</returns>
	public Item GetItem( string id )
	{
		if( m_ItemsDetails != null && m_ItemsDetails.ContainsKey( id ) )
		{
			Item item = GetInitItem( m_ItemsDetails[ id ] );
			if( item != null )
			{
				item.Id = id;
				item.Amount = GetItemsNoOwned( id );
				return item;
			}
		}
		return null;
	}

	/// <summary>
	/// Gets the item gold cost.
	/// </summary>
	/// <param name="id">The item id.</param>
	/// <param name="type">The market type.</param>
	/// <returns>The gold cost.</returns>
	public int GetGoldCost( string id, MarketType type )
	{
		switch( type )
		{
			case MarketType.Normal:
				if( m_StoreItems.ContainsKey( id ) ) {
                    return ConvertJson.ToInt32(m_StoreItems[id]);
                }
				break;
			case MarketType.Alliance:
				if( m_AllianceStoreItems.ContainsKey( id ) )
					return ConvertJson.ToInt32( m_AllianceStoreItems[ id ] );
				break;
            case MarketType.Black:
                if (m_PlayerBlackMarketItems.ContainsKey(id))
                    return ConvertJson.ToInt32(m_PlayerBlackMarketItems[id]);
                break;
		}
		return 0;
	}
	
	/// <summary>
	/// Gets the count of the item owned
	/// </summary>
	/// <param name="id">The item id</param>
	/// <returns>The count</returns>
	public int GetItemsNoOwned( string id )
	{
		if( m_PlayerItems != null && m_PlayerItems.ContainsKey( id ) )
		{
            return ConvertJson.ToInt32(m_PlayerItems[id]);
        }
		return 0;
	}	

	/// <summary>
	/// Gets the teleport item
	/// </summary>
	/// <returns>The teleport item</returns>
	public ItemTeleport GetTeleportItem()
	{
        List<Item> specialItems = GetMyItems(ItemCategory.Special);

        if (specialItems == null || specialItems.Count == 0)
            return null;

        List<Item> address = specialItems.FindAll(x => x is ItemTeleport);
		
		if( address == null || address.Count == 0 )
			return null;
		
		//check for the beginner teleport
        foreach (ItemTeleport it in address)
        {
			if( it.TeleportType == ItemTeleport.Type.Beginner )
				return it;
        }
		
		return address[ 0 ] as ItemTeleport;
	}

    public List<Item> GetMyAndStoreItemsRefreshQuests(ItemRefreshQuests it)
    {
        //Converting items details to json class
        JSONClass itemsDetailsClass = m_ItemsDetails as JSONClass;

        //Initializing items
        List<Item> items = new List<Item>();

        //looping in items details
        foreach (KeyValuePair<string, JSONNode> item in itemsDetailsClass.NodesWithKeys)
        {
            //check if the player or store have this item
            bool isPlayerItem = m_PlayerItems.ContainsKey(item.Key);
            bool isStoreItem = m_StoreItems.ContainsKey(item.Key);
            if (isPlayerItem || isStoreItem)
            {
                //getting item
                Item newItem = GetInitItem(item.Value);
                if (newItem == null)
                    continue;

                //checking item category
                if (newItem.ItemCategory == it.ItemCategory)
                {
                    //setting item id
                    newItem.Id = item.Key;

                    //setting owned count
                    newItem.Amount = GetItemsNoOwned(item.Key);

                    if (isPlayerItem && newItem.Amount <= 0)
                        continue;

                    //setting item kind
                    newItem.ItemKind = isPlayerItem ? ItemKind.MyItem : ItemKind.StoreItem;

                    //setting item gold cost
                    newItem.GoldCost = GetGoldCost(item.Key, MarketType.Normal);

                    //adding item
                    items.Add(newItem);
                }
            }
        }

        return items.Where(i => (i is ItemRefreshQuests) && ((ItemRefreshQuests)i).QuestType == it.QuestType ).ToList();
    }

    public ItemRefreshQuests GetRefreshQuestsItem(ItemRefreshQuests.Type type)
    {
        List<Item> specialItems = GetMyItems(ItemCategory.Special);

        if (specialItems == null || specialItems.Count == 0)
            return null;

        List<Item> questitems = specialItems.FindAll(x => x is ItemRefreshQuests && ((ItemRefreshQuests)x).QuestType == type);

        if (questitems == null || questitems.Count == 0)
            return null;

        return questitems[0] as ItemRefreshQuests;
    }

    //refresh mission with store items
    public ItemRefreshQuests GetRefreshQuestsStoreItem(ItemRefreshQuests.Type type)
    {
        List<Item> specialItems = GetStoreItems(ItemCategory.Special);

        if (specialItems == null || specialItems.Count == 0)
            return null;

        List<Item> questitems = specialItems.FindAll(x => x is ItemRefreshQuests && ((ItemRefreshQuests)x).QuestType == type);

        if (questitems == null || questitems.Count == 0)
            return null;

        return questitems[0] as ItemRefreshQuests;
    }

    /// <summary>
    /// Check if player ownes a beginner teleport
    /// </summary>
    /// <returns></returns>
    public bool AreBeginnerTeleportsAvailable()
    {
        List<Item> specialItems = GetMyItems(ItemCategory.Special);

        if (specialItems == null || specialItems.Count == 0)
            return false;

        List<Item> address = specialItems.FindAll(x => x is ItemTeleport);

        if (address == null || address.Count == 0)
            return false;

        //check for the beginner teleport
        foreach (ItemTeleport it in address)
        {
            if (it.TeleportType == ItemTeleport.Type.Beginner)
                return true;
        }

        return false;
    }

    public bool HasTemporaryBooster(string boostName)
    {
        List<Item> items;

        //special case for the items that we can find in ItemCategory.War
        if (boostName.Equals("troopHealthBooster") || 
            boostName.Equals("troopHealthDebuffBooster") || 
            boostName.Equals("marchSpeedBooster"))
        {
            items = GetMyItems(ItemCategory.War);
        }
        else
        {
            items = GetMyItems(ItemCategory.Special);
        }

        if (items == null || items.Count == 0)
            return false;

        List<Item> booster = items.FindAll(x => x is ItemBoost);

        if (booster == null || booster.Count == 0)
            return false;

        //check for the boost
        foreach (ItemBoost it in booster)
        {
            if (it.BoostName == boostName )
                return true;
        }

        return false;
    }

    public ItemMarchRecall GetMarchRecallItem()
    {
        List<Item> specialItems = GetMyItems(ItemCategory.War);

        if (specialItems == null || specialItems.Count == 0)
            return null;

        List<Item> recalls = specialItems.FindAll(x => x is ItemMarchRecall);

        if (recalls == null || recalls.Count == 0)
            return null;

        return recalls[0] as ItemMarchRecall;
    }

    public ItemMarchRecall GetMarchRecallStoreItem()
    {
        List<Item> specialItems = GetStoreItems(ItemCategory.War);

        if (specialItems == null || specialItems.Count == 0)
            return null;

        List<Item> recalls = specialItems.FindAll(x => x is ItemMarchRecall);

        if (recalls == null || recalls.Count == 0)
            return null;

        return recalls[0] as ItemMarchRecall;
    }

    public ItemChangeName GetChangeNameStoreItem()
    {
        List<Item> specialItems = GetStoreItems(ItemCategory.Special);

        if (specialItems == null || specialItems.Count == 0)
            return null;

        List<Item> changeNames = specialItems.FindAll(x => x is ItemChangeName);

        if (changeNames == null || changeNames.Count == 0)
            return null;

        return changeNames[0] as ItemChangeName;
    }

    public ItemEquipHeroPreset GetEquipHeroPresetItem()
    {
        List<Item> specialItems = GetMyItems(ItemCategory.Special);

        if (specialItems == null || specialItems.Count == 0)
            return null;

        List<Item> equipPresets = specialItems.FindAll(x => x is ItemEquipHeroPreset);

        if (equipPresets == null || equipPresets.Count == 0)
            return null;

        return equipPresets[0] as ItemEquipHeroPreset;
    }

    public ItemResetHeroPreset GetResetHeroPresetItem()
    {
        List<Item> specialItems = GetMyItems(ItemCategory.Special);

        if (specialItems == null || specialItems.Count == 0)
            return null;

        List<Item> resetPresets = specialItems.FindAll(x => x is ItemResetHeroPreset);

        if (resetPresets == null || resetPresets.Count == 0)
            return null;

        return resetPresets[0] as ItemResetHeroPreset;
    }

    public ItemResetMarchPreset GetResetMarchPresetItem()
    {
        List<Item> specialItems = GetMyItems(ItemCategory.Special);

        if (specialItems == null || specialItems.Count == 0)
            return null;

        List<Item> resetPresets = specialItems.FindAll(x => x is ItemResetMarchPreset);

        if (resetPresets == null || resetPresets.Count == 0)
            return null;

        return resetPresets[0] as ItemResetMarchPreset;
    }

    public ItemBookmark GetItemBookmark()
    {
        List<Item> specialItems = GetMyItems(ItemCategory.Special);

        if (specialItems == null || specialItems.Count == 0)
            return null;

        List<Item> bookmarks = specialItems.FindAll(x => x is ItemBookmark);

        if (bookmarks == null || bookmarks.Count == 0)
            return null;

        return bookmarks[0] as ItemBookmark;
    }

    public void RemoveBeginnerTeleports()
    {
        //Get the players items
        if (m_ItemsDetails == null || m_PlayerItems == null)
            return;

        //Converting items details to json class
        JSONClass itemsDetailsClass = m_ItemsDetails as JSONClass;

        //looping in items details
        foreach (KeyValuePair<string, JSONNode> item in itemsDetailsClass.NodesWithKeys)
        {
            //check if the player have this item
            bool isPlayerItem = m_PlayerItems.ContainsKey(item.Key);
            if (isPlayerItem)
            {
                //getting item
                Item newItem = GetInitItem(item.Value);
                if (newItem == null)
                    continue;

                if (newItem is ItemTeleport)
                {
                    //setting item id
                    newItem.Id = item.Key;

                    //setting owned count
                    newItem.Amount = GetItemsNoOwned(item.Key);

                    if ((newItem as ItemTeleport).TeleportType == ItemTeleport.Type.Beginner)
                    {
                        for (int i = 0; i < newItem.Amount; i++)
                        {
                            SubtractOwnedItem(newItem.Id);
                        }
                    }
                }
            }
        }
    }

    #endregion
}
