/*
 * Shows the details popup for the active kingdom map tile when that tile holds a gathering
 * resource: either an unoccupied gather point or a field someone is already gathering. OnEnable
 * fills the view once. It then re-runs UpdateView every second and UpdateProgressbars every tenth
 * of a second, and OnDisable cancels both. UpdateView reads the tile's cache resource from
 * GameManager, fills the labels and works out a set of flags. It passes those flags to
 * SetupVisuals, which picks the owner colour and decides which buttons and rows appear. The button
 * handlers (occupy, recall, attack, scout, bookmark, copy) all act on that same active tile.
 */
using I2.Loc;
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.Events;

public class KingdomTileGatheringWindow : MonoBehaviour
{
    public UILabel title;

    public UILabel tipLabel;

    public UILabel ownerLabel;

    public UILabel totalLoadLabel;

    public UILabel quantityLabel;

    public UIGrid grid;

    //info
    public UILabel resourceQuantity;
    public UILabel owner;
    public UILabel totalLoadAvailable;

    public UILabel progressBarLabel;
    public UIProgressBar progressBar;

    //buttons
    public GameObject occupyButton;
    public GameObject recallGatheringTroopsButton;
    public GameObject attackGatheringTroopsButton;
    public GameObject scoutGatheringTroopsButton;

    public UILabel coordinatesLabel;
    public UILabel coordinates;

    public UIButton bookmarkButton;

    public GameObject defaultProgressbarLayout;
    public GameObject goldProgressbarLayout;

    public GameObject attackAlert;

    public UIProgressBar golgGatherProgressbar;
    /// <summary>
    /// Holds the last gather-point cache read by UpdateView. The gathering-field branch uses a
    /// local variable with the same name, so this field is only ever set from gather-point tiles.
    /// </summary>
    private GatherPointCacheResource mapCache;

    void Start()
    {
        // The occupy button's click is bound in code to GameManager's march troop selection
        // window, replacing any existing onClick delegates.
        EventDelegate.Set(occupyButton.GetComponent<UIButton>().onClick, GameManager.Instance.ShowSelectMarchTroopsWindowUIButton);
    }

    /// <summary>
    /// For each troop definition in GameManager, looks up the user's count by tier key and then by
    /// type key, treating a missing type as zero. It adds count times load to a running total. For
    /// example, 100 troops of load 5 plus 20 of load 10 give 700. That raw total then goes through
    /// the bonus calculation, together with whether the hero is resting.
    /// </summary>
    int GetTotalTroopsLoadCapacity()
    {
        var troops = GameManager.Instance.troops;

        int totalLoad = 0;
        foreach (var troop in troops)
        {
            // When the user has no troop entries at all, every troop is skipped and the raw total
            // stays 0. Otherwise the tier is indexed directly, so each tier used by the troop list
            // is expected to have an entry.
            if (Game.Instance.UserTroops.Count > 0)
            {
                var userTroopsEntryForTier = Game.Instance.UserTroops[troop.Tier.ToString()];

                object objTroopCount;
                int troopCount = 0;
                if (userTroopsEntryForTier.TryGetValue(troop.Type.ToString(), out objTroopCount)) { troopCount = ConvertJson.ToInt32(objTroopCount); }
                else { troopCount = 0; }
                // The load is cast to int before multiplying.
                totalLoad += troopCount * (int)troop.Load;
            }
        }

        return Game.Instance.Bonuses.GetRealTroopLoad(totalLoad, Game.Instance.HeroHandler.Hero.Status == Hero.HeroStatus.Resting);
    }

    /// <summary>
    /// The flags all start false and each branch sets only the ones it can know. When the tile is
    /// neither a gather point nor a gathering field, no label changes, but SetupVisuals still runs
    /// with every flag false.
    /// </summary>
    public void UpdateView()
    {
        bool isGatheringPoint = false;
        bool isGoldGatherKVK = false;
        bool isDifferentAlliance = false;
        bool isOccupiedByMe = false;
        bool isSameKingdom = false;
        bool isDifferentKingdomGoldKvk = false;
        bool isAttackable = false;

        if (GameManager.Instance.activeKingdomTile != null)
        {
            if (GameManager.Instance.activeKingdomTile.cacheResource is GatherPointCacheResource)
            {
                mapCache = GameManager.Instance.activeKingdomTile.cacheResource as GatherPointCacheResource;
                if (mapCache != null)
                {
                    isGatheringPoint = true;
                    isGoldGatherKVK = mapCache.MapResourceType == MapCacheResource.ResourceType.GoldKvK;


                    // The kingdom is resolved from the tile's grid position and compared against
                    // the user's current kingdom. For gold KvK points it is also compared against
                    // the user's own-or-original kingdom.
                    var resourceKingdomId = Game.Instance.Kingdoms.GetRealKingdomId(mapCache.GridPosition);
                    isSameKingdom = resourceKingdomId == Game.Instance.User.KingdomId;
                    // A gold KvK point outside the user's own or original kingdom sets this flag,
                    // and SetupVisuals then hides the occupy button.
                    isDifferentKingdomGoldKvk = (mapCache.MapResourceType == MapCacheResource.ResourceType.GoldKvK && resourceKingdomId != Game.Instance.User.MyOrOriginalRealKingdom);
                    // The tile counts as attackable when AttackableTilesLevels holds a pair whose
                    // key is this resource type and whose value is this exact level.
                    isAttackable = Game.Instance.AttackableTilesLevels.Any(x => x.Key == mapCache.MapResourceType && x.Value == mapCache.Level);

                    title.text = GameManager.Instance.activeKingdomTile.localizedName + " - " + ScriptLocalization.Level + " " + mapCache.Level;
                    resourceQuantity.text = Utils.FormatNumber(mapCache.ResourceQuantity);
                    owner.text = ScriptLocalization.Unoccupied;
                    // The total load is only shown for gather points; SetupVisuals hides this row
                    // in every other case.
                    totalLoadAvailable.text = Utils.FormatNumber(GetTotalTroopsLoadCapacity());
                    coordinates.text = Game.Instance.Kingdoms.GetDisplayCoordinatesWithKingdomString(mapCache.GridPosition);

                    ownerLabel.text = ScriptLocalization.Get("Owner", LocalizationManager.IsRight2Left);
                    totalLoadLabel.text = ScriptLocalization.Get("TotalLoadAvailable", LocalizationManager.IsRight2Left);
                    quantityLabel.text = ScriptLocalization.Get("ResourceQuantity", LocalizationManager.IsRight2Left);
                    coordinatesLabel.text = ScriptLocalization.Get("KingdomCoord", LocalizationManager.IsRight2Left);

                    //First time pop-up is open (not occupied yet) or player returned troops display just the default button
                    occupyButton.SetActive(true);
                    // These button states are provisional. SetupVisuals sets all of the buttons
                    // again later in the same UpdateView call.
                    attackGatheringTroopsButton.SetActive(false);
                }
            }
            else if (GameManager.Instance.activeKingdomTile.cacheResource is GatheringCacheResource)
            {
                GatheringCacheResource mapCache = GameManager.Instance.activeKingdomTile.cacheResource as GatheringCacheResource;

                if (mapCache != null)
                {
                    isGatheringPoint = false;
                    isGoldGatherKVK = mapCache.MapResourceType == MapCacheResource.ResourceType.GoldKvK;
                    //Different from my alliance only if my alliance is different and if I am in an alliance
                    isDifferentAlliance = mapCache.UserAllianceId != Game.Instance.User.AllianceId || Game.Instance.User.AllianceId == 0;
                    isOccupiedByMe = mapCache.OwnerID == Game.Instance.User.Id;
                    isSameKingdom = Game.Instance.Kingdoms.GetRealKingdomId(mapCache.GridPosition) == Game.Instance.User.KingdomId;

                    isAttackable = Game.Instance.AttackableTilesLevels.Any(x => x.Key == mapCache.MapResourceType && x.Value == mapCache.Level);

                    // Estimates what is left locally: AmountLeft minus the elapsed seconds since
                    // StartTime times Speed, truncated to int. For example, AmountLeft 5000, Speed
                    // 2 and 600 seconds elapsed give 3800.
                    int currentAmount = mapCache.AmountLeft - (int)((float)(DateTime.UtcNow - mapCache.StartTime).TotalSeconds * mapCache.Speed);

                    title.text = GameManager.Instance.activeKingdomTile.localizedName + " - " + ScriptLocalization.Level + " " + mapCache.Level;

                    resourceQuantity.text = Utils.FormatNumber(currentAmount);

                    coordinates.text = Game.Instance.Kingdoms.GetDisplayCoordinatesWithKingdomString(mapCache.GridPosition);

                    //Prevents gathering resource queue bug
                    if (currentAmount <= 0)
                    {
                        // Once the estimate reaches zero or below, every modal is hidden. The rest
                        // of this tick still fills the labels.
                        CloseModal();
                    }

                    string ownerName = mapCache.OwnerName;
                    if (mapCache.UserAllianceId != 0)
                    {
                        // Owners who belong to an alliance get its acronym in angle brackets
                        // before their name, as in "<ABC> Name".
                        ownerName = "<" + mapCache.UserAllianceAcronym + "> " + mapCache.OwnerName;
                    }

                    owner.text = ownerName;
                    quantityLabel.text = ScriptLocalization.Get("ResourceQuantity", LocalizationManager.IsRight2Left);
                    coordinatesLabel.text = ScriptLocalization.Get("KingdomCoord", LocalizationManager.IsRight2Left);

                    // Exactly one progress bar layout is visible: the gold layout for GoldKvK
                    // fields and the default layout otherwise. Only this branch changes them.
                    NGUITools.SetActive(defaultProgressbarLayout, mapCache.MapResourceType != MapCacheResource.ResourceType.GoldKvK);
                    NGUITools.SetActive(goldProgressbarLayout, mapCache.MapResourceType == MapCacheResource.ResourceType.GoldKvK);
                }
            }

            // Runs after the labels are filled so that the button and row visibility matches the
            // data just read.
            SetupVisuals(
                 isGatheringPoint: isGatheringPoint,
                 isGoldGatherKVK: isGoldGatherKVK,
                 isDifferentAlliance: isDifferentAlliance,
                 isOccupiedByMe: isOccupiedByMe,
                 isSameKingdom: isSameKingdom,
                 isDifferentKingdomGoldKvk: isDifferentKingdomGoldKvk,
                 isAttackable: isAttackable
                );

            // SetupVisuals switches rows and buttons on and off, so the grid has to be re-laid out
            // afterwards.
            grid.Reposition();
        }
    }

    /// <summary>
    /// Only toggles visuals from the flags and the bookmark list; it makes no server calls.
    /// </summary>
    void SetupVisuals(bool isGatheringPoint, bool isGoldGatherKVK, bool isDifferentAlliance, bool isOccupiedByMe, bool isSameKingdom, bool isDifferentKingdomGoldKvk, bool isAttackable)
    {
        totalLoadLabel.gameObject.transform.parent.gameObject.SetActive(isGatheringPoint);

        tipLabel.text = ScriptLocalization.GatherModalInfo;

        if (isGoldGatherKVK)
            tipLabel.text = ScriptLocalization.GoldGatherModalInfo;

        // The owner colour is chosen in priority order: gather point first, then a foreign
        // alliance, then the user's own field versus an allied owner. Each colour is given as
        // 0–255 RGB components divided by 255.
        if (isGatheringPoint)
            owner.color = new Color(52f / 255f, 114f / 255f, 0f);
        else if (isDifferentAlliance)
            owner.color = new Color(156f / 255f, 42f / 255f, 42f / 255f);
        else
            owner.color = isOccupiedByMe ? new Color(0f, 152f / 255f, 152f / 255f) : new Color(55 / 255f, 73 / 255f, 141 / 255f);

        // Taken from tile details window, maybe need to be refactored.
        bool alreadyBookmarked = Game.Instance.Bookmarks.Exists(x => x.Coordinates1D == Game.Instance.Kingdoms.GetGridPositionAsInt(GameManager.Instance.activeKingdomTile.cacheResource.GridPosition));
        // The bookmark button is hidden when the tile's one-dimensional grid position already
        // appears among the user's bookmarks.
        NGUITools.SetActive(bookmarkButton.gameObject, !alreadyBookmarked);

        //Switch button depending on occupation
        occupyButton.SetActive(isGatheringPoint && isSameKingdom && !isDifferentKingdomGoldKvk);
        // Attack and scout share one condition: an occupied field, held by a different alliance,
        // not owned by the user, at an attackable level. Occupy needs a gather point in the user's
        // kingdom that is not a foreign gold KvK point.
        attackGatheringTroopsButton.SetActive(!isGatheringPoint && isDifferentAlliance && !isOccupiedByMe && isAttackable);
        scoutGatheringTroopsButton.SetActive(!isGatheringPoint && isDifferentAlliance && !isOccupiedByMe && isAttackable);
        // The bar is shown for every occupied field here. UpdateProgressbars hides it again within
        // a tenth of a second unless the field belongs to the user.
        progressBar.gameObject.SetActive(!isGatheringPoint);
        attackAlert.SetActive(isAttackable);
        // Recall only appears on a field the user is gathering.
        recallGatheringTroopsButton.SetActive(!isGatheringPoint && isOccupiedByMe);
    }

    void OnEnable()
    {
        // Fills the view immediately so the window does not show the previous tile's content
        // before the first scheduled refresh.
        UpdateView();
        grid.Reposition();

        //On enable, starts the window refreshers
        InvokeRepeating("UpdateView", 0.0001f, 1.0f);
        // The method names are passed as strings, so renaming UpdateView or UpdateProgressbars
        // means updating these calls and the CancelInvoke calls too.
        InvokeRepeating("UpdateProgressbars", 0.0001f, 0.1f);

        MetricsManagerHandler.Log_ActionKingdomView(new string[2] { "Resource Tile", "Open Resource Popup" });
    }

    void OnDisable()
    {
        // Cancelling here keeps each OnEnable from stacking a second pair of repeating refreshers
        // on top of the old ones.
        CancelInvoke("UpdateView");
        CancelInvoke("UpdateProgressbars");
    }

    void CloseModal()
    {
        // Hides every open modal, not only this window.
        UIModal.Instance.HideAll();
    }

    public void OpenBookmarkModal()
    {
        // When the bookmark count equals the capacity, a confirmation is shown instead. Its
        // confirm action calls ShowItemsAmountBookmarks and its cancel action closes the
        // confirmation. Otherwise the bookmark modal opens preset with the tile's position and an
        // empty name.
        if (Game.Instance.Bookmarks.Count == Game.Instance.BookmarksCapacity)
        {
            GameManager.Instance.uiModals.generalModalWithConfirmation.SetValues(
                    () =>
                    {
                        GameManager.Instance.uiScripts.uiResourcesItemsAmountSpecific.ShowItemsAmountBookmarks();
                    },
                    () =>
                    {
                        GameManager.Instance.uiModals.generalModalWithConfirmation.CloseModal();
                    },
                    ScriptLocalization.BookmarkWindowTitle,
                    ScriptLocalization.NoBookmarkItemAvailableInformation);
            UIModal.Instance.HideExistingAndShow(GameManager.Instance.uiModals.generalModalWithConfirmation.gameObject);
        }
        else
        {
            GameManager.Instance.uiModals.bookmarksModal.SetBookmarkModal(GameManager.Instance.activeKingdomTile.cacheResource.GridPosition, string.Empty, 1, 0);
        }
    }

    public void CopyCoordinates()
    {
        GameManager.Instance.CopyCoordinates(GameManager.Instance.activeKingdomTile.cacheResource.GridPosition);
    }

    /// <summary>
    /// Runs every tenth of a second, and only acts on gathering fields. It hides the load row on
    /// every tick.
    /// </summary>
    public void UpdateProgressbars()
    {
        if (GameManager.Instance.activeKingdomTile != null 
            && GameManager.Instance.activeKingdomTile.cacheResource is GatheringCacheResource)
        {
            GatheringCacheResource mapCache = GameManager.Instance.activeKingdomTile.cacheResource as GatheringCacheResource;
            totalLoadLabel.gameObject.transform.parent.gameObject.SetActive(false);

            if (mapCache != null)
            {
                PlayerGatheringCacheResource playerCachedResource = null;

                //Update the occupied timer only for my fields
                if (mapCache.OwnerID == Game.Instance.User.Id)
                {
                    // The user's own gathering record is found by matching grid position. It is
                    // only looked up when the field's owner id is the user's id.
                    playerCachedResource = GameManager.Instance.PlayerGatheringsInfo.Find(x => x.GridPosition == mapCache.GridPosition);
                }

                if (playerCachedResource != null)
                {
                    progressBar.gameObject.SetActive(true);

                    double elapsedTimeInSeconds = (System.DateTime.UtcNow - playerCachedResource.StartTime).TotalSeconds;
                    // Gathered so far equals elapsed seconds times Speed plus CurrentAmount,
                    // capped at TotalAmount. For example, CurrentAmount 200, Speed 0.5 and 400
                    // seconds elapsed give 400. With TotalAmount 1000 the label reads "400 / 1000"
                    // and the bar value is 0.4.
                    int currentAmount = (int)(elapsedTimeInSeconds * playerCachedResource.Speed + playerCachedResource.CurrentAmount);

                    currentAmount = Mathf.Min(currentAmount, playerCachedResource.TotalAmount);
                    progressBarLabel.text = Utils.FormatNumber(currentAmount) + " / " + Utils.FormatNumber(playerCachedResource.TotalAmount);

                    progressBar.value = currentAmount / (float)playerCachedResource.TotalAmount;

                    //Gold bar
                    if (progressBar.value < 1.0f)
                    {
                        if (mapCache.MapResourceType == MapCacheResource.ResourceType.GoldKvK)
                            golgGatherProgressbar.value = (float)(elapsedTimeInSeconds % (int)(1.0f / playerCachedResource.Speed)) / (int)(1.0f / playerCachedResource.Speed);
                    }
                    else
                    {
                        // Once the main bar is full, the gold bar is pinned at 1, whatever the
                        // resource type.
                        golgGatherProgressbar.value = 1.0f;
                    }
                }
                else
                {
                    progressBar.gameObject.SetActive(false);
                }
            }
        }
    }

    /// <summary>
    /// Finds the user's gathering record whose x and y match the tile, starts a recall with that
    /// record's gathering id and hides all modals.
    /// </summary>
    public void RecallGatheringTroops()
    {
        GatheringCacheResource gatheringTileInfo = GameManager.Instance.activeKingdomTile.cacheResource as GatheringCacheResource;
        if (gatheringTileInfo != null)
        {
            foreach (PlayerGatheringCacheResource playerGatheringInfo in GameManager.Instance.PlayerGatheringsInfo)
            {
                if (playerGatheringInfo.GridPosition.x == gatheringTileInfo.GridPosition.x && playerGatheringInfo.GridPosition.y == gatheringTileInfo.GridPosition.y)
                {
                    GameManager.Instance.StartGatheringRecall(playerGatheringInfo.gatheringId);
                    CloseModal();
                }
            }
        }
    }

    public void AttackGatheringTroops()
    {
        // Opens the attack window, then hides all modals.
        MilitaryManager.ShowAttackWindow();
        CloseModal();
    }

    public void StartScout()
    {
        // Unlike attack, starting a scout leaves the popup open.
        MilitaryManager.StartScout();
    }
}
