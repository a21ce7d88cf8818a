/*
 * Turns the server's config and device JSON into game state at start-up, writing almost everything
 * onto the shared Game instance and a few GameManager fields. LoadDataFromConfig checks each
 * top-level key on its own, so a missing key skips only its own block; buildings and researches
 * are held back and combined into Requirements at the end. LoadDataFromDevice passes the
 * push-notification node to CreatePushSettingsObject, which merges it with a fixed table of push
 * types. Player JSON sets the country code, either from the server or through a coroutine that
 * polls the device-side detector, and switches on onboarding flags.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using SimpleJson;
using UnityEngine;

public partial class GameManager : MonoBehaviour
{
    /// <summary>
    /// Raised only when the player JSON already carries a country code; the detection coroutine
    /// calls SetCountryCode instead.
    /// </summary>
    public static event System.Action<string> UpdateUserCountry;
    public static event System.Action<string> UpdateAllianceCountry;

    #region Parse JSON
    /// <summary>
    /// Reads only the push settings; when that key is absent, PushSettings keeps whatever value it
    /// had before.
    /// </summary>
    public void LoadDataFromDevice(JSONNode deviceJSONNode)
    {
        if (Debug.isDebugBuild)
        {
            Console.WriteLine(Environment.NewLine + "[XXX] Push settings: " + deviceJSONNode);
        }

        object pushNotificationSettingsObj;


        if (deviceJSONNode.TryGetValue("pushNotificationSettings", out pushNotificationSettingsObj))
        {
            CreatePushSettingsObject((JSONNode)pushNotificationSettingsObj);
        }
    }

    /// <summary>
    /// Every section is optional: an absent key leaves the earlier value unchanged, except
    /// rate-app, connectivity and forced sign-in, which fall back to defaults. Calling this twice
    /// rebuilds some collections but keeps adding to others.
    /// </summary>
    public void LoadDataFromConfig(JSONNode configJSONNode)
    {
        if (Debug.isDebugBuild)
        {
            Console.WriteLine(Environment.NewLine + "[XXX] Config: " + configJSONNode);
        }

        object researchesjson;
        object trainingtime;
        object building;
        object commandslistjsonobj;

        object researchMaxLevelObj;

        // These stay null unless their keys are present, and they are passed to the requirement
        // constructors at the end either way.
        JSONNode buildingsJsonNode = null;
        JSONNode researchesJsonNode = null;

        // Game specific
        GetCONFIGJsonSpecific(configJSONNode);

        object storePacksExternalIds;

        // The pack list is replaced on every call, and the store product query runs only after the
        // new list is complete.
        if (configJSONNode.TryGetValue("storePacksExternalIds", out storePacksExternalIds))
        {
            var storePacksExternalIdsJSONObject = (JSONArray)storePacksExternalIds;

            Game.Instance.GameStorePacks = new List<GameStorePack>();

            // Only entries with an "android" id become packs; internalId defaults to -1 and
            // isSubscription to false when missing.
            storePacksExternalIdsJSONObject.ForEach(dataObject =>
            {
                JSONNode storePackJsonNode = dataObject;

                object isSubscriptionObj;

                bool isSubscriptionValue = false;

                if (storePackJsonNode.TryGetValue("isSubscription", out isSubscriptionObj))
                {
                    isSubscriptionValue = ConvertJson.ToBoolean(isSubscriptionObj);
                }

                object internalIdObj;

                int internalIdValue = -1;

                if (storePackJsonNode.TryGetValue("internalId", out internalIdObj))
                {
                    internalIdValue = ConvertJson.ToInt32(internalIdObj);
                }

                object androidPackageNameObj;

                if (storePackJsonNode.TryGetValue("android", out androidPackageNameObj))
                {
                    Game.Instance.GameStorePacks.Add(new GameStorePack(ConvertJson.ToString(androidPackageNameObj), internalIdValue, isSubscriptionValue));
                }
            });

            IAPStoreManager.Instance.GetGameProducts();
        }
        
        object rateMyAppVersion;
        if( configJSONNode.TryGetValue( "rateMyAppVersion", out rateMyAppVersion ) ) {
            // The integer is cast straight to the enum, so any number is accepted, including ones
            // that match no named value.
            m_GameInstance.RateAppBehaviour = (Game.RateMyAppBehaviour)ConvertJson.ToInt32 (rateMyAppVersion);
        } else {
            m_GameInstance.RateAppBehaviour = Game.RateMyAppBehaviour.Intrusive;
        }

        // The value is a nested object whose "android" flag decides whether coupons are hidden;
        // trainingtime is reused as a scratch out-variable here and in later blocks.
        if ( configJSONNode.TryGetValue( "disableCoupons", out trainingtime ) ) {
            SimpleJson.JSONNode obtainFoodParametersNode = trainingtime as SimpleJson.JSONNode;

            if( obtainFoodParametersNode.TryGetValue( "android", out trainingtime ) ) {

                m_GameInstance.AreCouponsHidden = ConvertJson.ToBoolean (trainingtime);
            }
        }

        if( configJSONNode.TryGetValue( "connectivityPriority", out trainingtime ) ) {
            m_GameInstance.ConnectivityBehaviour = (Game.ConnectivityPriority)ConvertJson.ToInt32 (trainingtime);
        } else {
            m_GameInstance.ConnectivityBehaviour = Game.ConnectivityPriority.GooglePlay;
        }

        // Sign-in starts automatically only when the flag is true and neither PlayerPrefs key
        // exists, so a player who declined or signed out is not prompted again.
        if( configJSONNode.TryGetValue( "forceGooglePlaySignIn", out trainingtime ) ) {
            m_GameInstance.ForceGooglePlaySignIn = ConvertJson.ToBoolean (trainingtime);
            if(
                Game.Instance.ForceGooglePlaySignIn == true &&
                PlayerPrefs.HasKey( "declinedGooglePlayConnect" ) == false &&
                PlayerPrefs.HasKey( "signOutGooglePlayConnect" ) == false
            ) {
                Debug.Log( "[GOOGLE] SocialAuthenticate forceGooglePlaySignIn" );
                SocialAuthenticate (true, true, null);
            }
        } else {
            m_GameInstance.ForceGooglePlaySignIn = false;
        }

        if (configJSONNode.TryGetValue("monsters", out trainingtime))
        {
            m_GameInstance.Monsters = new MonsterHandler((JSONNode)trainingtime);
        }

        if ( configJSONNode.TryGetValue( "maxBookmarkSlots", out trainingtime ) ) {
            m_GameInstance.MaxBookmarksCapacity = ConvertJson.ToUInt32( trainingtime );
        }

        if( configJSONNode.TryGetValue( "kingdoms", out researchesjson ) ) {
            m_GameInstance.Kingdoms = new KingdomsHandler( (JSONNode)researchesjson );
        }

        if( configJSONNode.TryGetValue( "tradeMarchBaseSpeed", out trainingtime ) ) {
            m_GameInstance.TradeMarchBaseSpeed = ConvertJson.ToFloat (trainingtime);
        }
        
        // Item definitions are stored as raw JSON nodes and read later by Items; the contents are
        // printed only in debug builds.
        if( configJSONNode.TryGetValue( "gameItems", out commandslistjsonobj ) ) {
            if( Debug.isDebugBuild ) {
                Console.WriteLine( Environment.NewLine + "[XXX] All types of items (MyItems): " + ( commandslistjsonobj as JSONNode ) );
            }
            m_GameInstance.Items.ItemDetails = commandslistjsonobj as SimpleJson.JSONNode;
        }

        if ( configJSONNode.TryGetValue ( "storeItems", out commandslistjsonobj ) ) {
            if( Debug.isDebugBuild ) {
                UnityEngine.Debug.Log ( Environment.NewLine + "[XXX] All  items in store items: " + ( commandslistjsonobj as JSONNode ) );
            }
            m_GameInstance.Items.StoreItems = commandslistjsonobj as SimpleJson.JSONNode;
        }

        if ( configJSONNode.TryGetValue ( "allianceStoreItems", out commandslistjsonobj ) ) {
            m_GameInstance.Items.AllianceStoreItems = commandslistjsonobj as SimpleJson.JSONNode;
        }

        // Both values are read from the nested object through DictionaryExtensions.GetValue and
        // converted to unsigned integers.
        if ( configJSONNode.TryGetValue ( "blackMarketStore", out commandslistjsonobj ) ) {
             m_GameInstance.BlackMarketRefreshesStep = ConvertJson.ToUInt32 ( DictionaryExtensions.GetValue ( (commandslistjsonobj as SimpleJson.JSONNode) , "step" ) as SimpleJson.JSONNode );
             m_GameInstance.BlackMarketRefreshesMaxCost = ConvertJson.ToUInt32 ( DictionaryExtensions.GetValue ( (commandslistjsonobj as SimpleJson.JSONNode) , "maxCost" ) as SimpleJson.JSONNode );
        }

        if ( configJSONNode.TryGetValue ( "blackMarketStoreItems", out commandslistjsonobj ) ) {
            m_GameInstance.Items.PlayerBlackMarketItems = commandslistjsonobj as SimpleJson.JSONNode;
        }

        if (configJSONNode.TryGetValue("buildings", out building))
        {
            buildingsJsonNode = (JSONNode)building;
        }

        if( configJSONNode.TryGetValue( "researches", out researchesjson ) ) {
            researchesJsonNode = (JSONNode)researchesjson;
        }

        // Only enum values that have a matching key are updated; other researches keep their
        // current MaxLevel.
        if ( configJSONNode.TryGetValue ( "researchesMaxLevel", out researchMaxLevelObj ) ) {
            JSONNode maxLevelJsons = (JSONNode)researchMaxLevelObj;

            foreach( ResearchTypes.Type researchType in Enum.GetValues( typeof(ResearchTypes.Type) ) ) {

                object maxLevelObj;

                // The key is the enum's integer in decimal; a type whose value is 7 is looked up
                // as "7".
                string key = ((int)researchType).ToString () + string.Empty;

                if ( maxLevelJsons.TryGetValue ( key, out maxLevelObj ) ) {
                    int maxLevel = ConvertJson.ToInt32 ( maxLevelObj );
                    // Researches is indexed by the enum's integer, so it needs a slot for every
                    // defined type. The byte cast keeps only the low 8 bits, so 300 becomes 44.
                    m_GameInstance.Researches [(int)researchType].MaxLevel = (byte)maxLevel;
                }
            }
            // Runs only when max levels were supplied, after all of them have been written.
            uiScripts.uiQueue.SetResearchAvailable ();
        }

        object allianceGifts;
        if( configJSONNode.TryGetValue( "allianceGifts", out allianceGifts ) ) {
            JSONNode allianceGiftsJsonData = allianceGifts as JSONNode;
            if( allianceGiftsJsonData != null ) {
                // Gifts are added to the existing collection without clearing it first, unlike VIP
                // levels and titles below; the numeric key is also passed into each item.
                IEnumerator<KeyValuePair<string, JSONNode>> enumerator = allianceGiftsJsonData.NodesWithKeys.GetEnumerator();
                while( enumerator.MoveNext() ) {
                    Game.AllianceGifts.Add (ConvertJson.ToUInt32 (enumerator.Current.Key), new AllianceGiftItem (enumerator.Current.Value, ConvertJson.ToUInt32(enumerator.Current.Key)));
                }
            }
        }

        object vipLevels;
        if( configJSONNode.TryGetValue( "vipLevels", out vipLevels ) ) {
            JSONNode levelsJsonData = vipLevels as JSONNode;
            if( levelsJsonData != null ) {
                // Cleared first, so the server's set fully replaces the previous levels, keyed by
                // their numeric level.
                Game.VIPLevels.Clear ();
                IEnumerator<KeyValuePair<string, JSONNode>> enumerator = levelsJsonData.NodesWithKeys.GetEnumerator();
                while( enumerator.MoveNext() ) {
                    Game.VIPLevels.Add (ConvertJson.ToUInt32 (enumerator.Current.Key), new VipLevel (enumerator.Current.Value));
                }
            }
        }

        object allianceTitles;
        if( configJSONNode.TryGetValue( "kingdomTitles", out allianceTitles ) ) {
            JSONNode levelsJsonData = allianceTitles as JSONNode;
            if( levelsJsonData != null ) {
                // Kingdom titles from the config are stored in WonderTitles, keyed by their
                // numeric id.
                Game.WonderTitles.Clear ();

                IEnumerator<KeyValuePair<string, JSONNode>> enumerator = levelsJsonData.NodesWithKeys.GetEnumerator();
                while( enumerator.MoveNext() ) {
                    Game.WonderTitles.Add (ConvertJson.ToUInt32 (enumerator.Current.Key), new WonderTitle (enumerator.Current.Value));
                }
            }
        }

        if( configJSONNode.TryGetValue( "instantBuild", out commandslistjsonobj ) ) {
            m_GameInstance.InstantBuildCosts = new InstantBuildCosts( (JSONArray)commandslistjsonobj );
        }

        object landmarkobj;
        if (configJSONNode.TryGetValue("landmarkRadius", out landmarkobj))
        {
            m_GameInstance.LandmarkRadius = ConvertJson.ToUInt16(landmarkobj);
        }

        // Each landmark type id maps to one bonus id and value; null entries are skipped and
        // earlier entries are not cleared.
        if (configJSONNode.TryGetValue("landmarkTypes", out landmarkobj))
        {
            JSONNode levelsJsonData = landmarkobj as JSONNode;
            if (levelsJsonData != null)
            {
                IEnumerator<KeyValuePair<string, JSONNode>> enumerator = levelsJsonData.NodesWithKeys.GetEnumerator();
                while (enumerator.MoveNext())
                {
                    uint landmarkTypeID = ConvertJson.ToUInt32(enumerator.Current.Key);
                    JSONNode landmarkJson = enumerator.Current.Value;
                    if (landmarkJson != null)
                    {
                        Game.LandmarkBonus landmarkBonusElement = new Game.LandmarkBonus();
                        landmarkBonusElement.BonusID = ConvertJson.ToUInt32(landmarkJson.GetValue("bonusId"));
                        landmarkBonusElement.BonusValue = ConvertJson.ToUInt32(landmarkJson.GetValue("bonusValue"));
                        Game.LandmarkBonuses.Add(landmarkTypeID, landmarkBonusElement);
                    }
                }
            }
        }

        if (configJSONNode.TryGetValue("referralRewards", out commandslistjsonobj))
        {
            JSONNode rewardsJsonData = commandslistjsonobj as JSONNode;
            if (rewardsJsonData != null)
            {
                IEnumerator<KeyValuePair<string, JSONNode>> enumerator = rewardsJsonData.NodesWithKeys.GetEnumerator();
                // The dictionary is replaced on every call, so rewards from an earlier config do
                // not carry over.
                Game.Instance.ReferralRewards = new Dictionary<uint, JSONNode>();
                while (enumerator.MoveNext())
                {
                    uint rewardId = ConvertJson.ToUInt32(enumerator.Current.Key);
                    Game.Instance.ReferralRewards.Add(rewardId, enumerator.Current.Value);
                }

                JSONNode rewardForInitierJson;
                // The "gold" value of the entry keyed 1 becomes GoldRewardInvite; without that
                // entry the old value stays.
                if (Game.Instance.ReferralRewards.TryGetValue(1, out rewardForInitierJson))
                {
                    Game.Instance.GoldRewardInvite = ConvertJson.ToUInt32(rewardForInitierJson.GetValue("gold"));
                }
            }
        }
        if (configJSONNode.TryGetValue("knights", out commandslistjsonobj))
        {
            JSONNode knightsData = commandslistjsonobj as JSONNode;
            if (knightsData != null)
            {
                IEnumerator<KeyValuePair<string, JSONNode>> enumerator = knightsData.NodesWithKeys.GetEnumerator();
                while (enumerator.MoveNext())
                {
                    uint knightId = ConvertJson.ToUInt32(enumerator.Current.Key);
                    // The numeric key is used both as the dictionary key and as the Knight's own
                    // id.
                    Game.Instance.Knights.Add(knightId, new Knight(knightId, enumerator.Current.Value));
                }
            }
        }

        object heroObj;
        if (configJSONNode.TryGetValue("hero", out heroObj))
        {
            // Levels and skills are optional on their own; either may be set without the other.
            if((heroObj as JSONNode).TryGetValue("levels", out commandslistjsonobj))
            {
                m_GameInstance.HeroHandler.SetHeroLevelsDetails((JSONNode)commandslistjsonobj);
            }
            if((heroObj as JSONNode).TryGetValue("skills", out commandslistjsonobj))
            {
                m_GameInstance.HeroHandler.SetHeroSkillsDetails((JSONNode)commandslistjsonobj);
            }
        }

        object troopList;
        if (configJSONNode.TryGetValue("troops" , out troopList))
        {
            var troopListArrayObject = (JSONArray)troopList;
            // The troop list is replaced, with one Troop built per array element in array order.
            troops = new List<Troop>();
            troopListArrayObject.ForEach(dataObject =>
            {
                var dataJSONNode = dataObject as JSONNode;

                troops.Add(new Troop(dataJSONNode));
            });
        }

        if (configJSONNode.TryGetValue(("videoAds"), out commandslistjsonobj))
        {
            if ((commandslistjsonobj as JSONNode).TryGetValue("interval", out trainingtime))
            {   
                // The interval is given in seconds; 600 becomes a ten-minute TimeSpan.
                Game.Instance.VideoAdsInterval = TimeSpan.FromSeconds(ConvertJson.ToInt32(trainingtime));
            }
       
            if ((commandslistjsonobj as JSONNode).TryGetValue("speedUpPercent", out trainingtime))
            {
                Game.Instance.VideoAdsSpeedupPercent = ConvertJson.ToFloat(trainingtime);
            }

            if ((commandslistjsonobj as JSONNode).TryGetValue("min", out trainingtime))
            {
                Game.Instance.VideoAdsMinTimer = ConvertJson.ToInt32(trainingtime);
            }
            if ((commandslistjsonobj as JSONNode).TryGetValue("max", out trainingtime))
            {
                Game.Instance.VideoAdsMaxTimer = ConvertJson.ToInt32(trainingtime);
            }
        }

        // For each defined resource type, the nested object keyed by its integer maps tile levels
        // to booleans, and only true entries are kept.
        if (configJSONNode.TryGetValue(("attackableResourceTiles"), out commandslistjsonobj))
        {
            var tmp = new List<KeyValuePair<MapCacheResource.ResourceType, int>>();

            foreach (MapCacheResource.ResourceType elem in Enum.GetValues(typeof(MapCacheResource.ResourceType)))
            {
                if ((commandslistjsonobj as JSONNode).TryGetValue(((int)elem).ToString() , out researchesjson))
                {
                    var list = (researchesjson as JSONNode).NodesWithKeys.GetEnumerator();
                    while (list.MoveNext())
                    {
                        if (ConvertJson.ToBoolean(list.Current.Value))
                        {
                            // With {"2":{"1":true,"2":false,"3":true}} and a type whose integer is
                            // 2, this records (type, 1) and (type, 3). Keys with no matching enum
                            // value are never read.
                            tmp.Add(new KeyValuePair<MapCacheResource.ResourceType, int>(elem, ConvertJson.ToInt32(list.Current.Key)));
                        }
                    }            
                }
            }
            // Replaced only when the key exists; an object with no true entries gives an empty
            // array.
            Game.Instance.AttackableTilesLevels = tmp.ToArray();
        }

        // Always built, even when one or both nodes stayed null because their keys were absent.
        m_GameInstance.Requirements = new Requirements(new ConstructionRequirements(buildingsJsonNode), new ResearchRequirements(researchesJsonNode));

        // Must come after Requirements is assigned, because it reads from the new object.
        Game.constructionMaxLevel = m_GameInstance.Requirements.ConstructionRequirements.GetMaxLevel(1);
    }

    /// <summary>
    /// Builds exactly one item for each type in the fixed table, so the result always has 15
    /// entries. Types sent by the server but not in the table are dropped, and table types the
    /// server left out default to "on".
    /// </summary>
    void CreatePushSettingsObject( JSONNode pushSettingsJSONNode )
    {
        Dictionary<uint, uint> pushCategoryByType = new Dictionary<uint, uint>()
        {
            { 8, 1 }, { 9, 1 }, { 14, 1 }, { 15, 1 }, { 17, 1 }, { 20, 1 },
            { 2, 2 }, { 5, 2 }, { 6, 2 }, { 7, 2 }, { 18, 2 }, { 19, 2 },
            { 1, 3 }, { 4, 3 }, { 10, 3 }
        };

        List<PushSettingsItem> pushSettings = new List<PushSettingsItem>();
        // Dictionary.Add throws if two keys convert to the same number, such as "8" and "08".
        Dictionary<uint, string> receivedSettings = new Dictionary<uint, string>();

        IEnumerator<KeyValuePair<string, JSONNode>> enumerator = pushSettingsJSONNode.NodesWithKeys.GetEnumerator();
        while (enumerator.MoveNext())
        {
            uint pushType = ConvertJson.ToUInt32(enumerator.Current.Key);
            receivedSettings.Add(pushType, ConvertJson.ToString(enumerator.Current.Value));
        }

        // With received {"8":"off","99":"off"}, type 8 gets category 1 with "off", 99 is ignored,
        // and the other 14 types get "on".
        foreach (uint pushType in pushCategoryByType.Keys)
        {
            PushSettingsItem pushSettingsItem = null;
            if (receivedSettings.ContainsKey(pushType))
            {
                pushSettingsItem = new PushSettingsItem(pushCategoryByType[pushType], receivedSettings[pushType], pushType);
            }
            else
            {
                pushSettingsItem = new PushSettingsItem(pushCategoryByType[pushType], "on", pushType);
            }
            pushSettings.Add(pushSettingsItem);
        }

        m_GameInstance.PushSettings = pushSettings.ToArray();
    }
    #endregion

    #region Local Methods
    /// <summary>
    /// Starts detection, then checks once per frame until it reports done; only after that is the
    /// code stored and passed to SetCountryCode.
    /// </summary>
    IEnumerator GetUserCountry()
    {
        uiComponentsSpecific.countryDetection.LocateNow ();
        while (!uiComponentsSpecific.countryDetection.done)
        {
            yield return null;
        }

        string countryCode = uiComponentsSpecific.countryDetection.countryCode;
        m_GameInstance.User.CountryCode = countryCode;
        SetCountryCode(countryCode, false);
    }

    /// <summary>
    /// The server's country code wins. Only when it is absent does detection on the device start,
    /// as a coroutine that finishes after this method has returned.
    /// </summary>
    void GetPLAYERJsonSpecific( JSONNode playerJSONNode )
    {
        object countryCodeobj;
        if ( playerJSONNode.TryGetValue( "countryCode", out countryCodeobj ) ) {
            string countryCode = ConvertJson.ToString(countryCodeobj);
            m_GameInstance.User.CountryCode = countryCode;
            if (UpdateUserCountry != null)
            {
                UpdateUserCountry (countryCode);
            }
        } else {
            StartCoroutine(GetUserCountry());
        }
        
        object tutorialTypes;
        if ( playerJSONNode.TryGetValue( "tutorialTypes", out tutorialTypes ) ) {
            var tutorialTypesJSONArray = (JSONArray)tutorialTypes;
            // Flags are only ever set to true here, never cleared; tutorial names other than
            // "train" and "research" are ignored.
            tutorialTypesJSONArray.ForEach(dataObject =>
            {
                switch (ConvertJson.ToString(dataObject))
                {
                    case "train":
                        isOnboardingTrainAvailable = true;
                        break;
                    case "research":
                        isOnboardingResearchAvailable = true;
                        break;
                }
            });
        }

        object promoPackDisplayObj;
        if (playerJSONNode.TryGetValue("promoPackDisplay", out promoPackDisplayObj))
        {
            Game.Instance.PromosDisplayMode = ConvertJson.ToInt32(promoPackDisplayObj);
        }
    }

    /// <summary>
    /// Called before any other key is read in LoadDataFromConfig; its body is empty, so it sets
    /// nothing that later blocks rely on.
    /// </summary>
    void GetCONFIGJsonSpecific ( JSONNode configJSONNode ) 
    {
    }
    #endregion
}
