/*
 * Drives a window where the player picks, on a slider, how much of one resource category to add,
 * and previews which owned items and which store purchases would supply it. A Show method sets the
 * category and a suggested quantity, then OnEnable builds one ItemsArranger over owned items and
 * one over store items in buy mode, and configures the slider. Slider changes only record the
 * value and queue work; Update later runs ComputeList, which fills from owned items first and
 * covers any shortfall from the store within the player's gold. Confirming passes both
 * arrangements to BuyAndUseAmountItems.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class UIResourcesItemsAmountSpecific : MonoBehaviour
{
    public GameObject myItemPrefab;
    public UIScrollView scrollView;
    public UIGrid grid;
    public UIWidget noItems;
    public UILabel noItemsLabel;
    public UIMoreItemsSlider moreItemsSlider;

    /// <summary>
    /// selectedQuantity is the suggested amount set by the Show methods and read as the slider
    /// preset; seekedQuantity is the latest slider value awaiting computation.
    /// </summary>
    public uint selectedQuantity;
    public uint seekedQuantity;

    uint presetQuantity;
    List<Item> myResourceItems;
    List<Item> storeResourceItems;

    private ItemsArranger myArranger;
    private ItemsArranger.Arrangement myArrangement;

    private ItemsArranger storeArranger;
    private ItemsArranger.Arrangement storeArrangement;

    /// <summary>
    /// computeQueued, updatedTime and lastComputedTime debounce slider input for Update.
    /// </summary>
    private bool computeQueued = false;
    private bool started = false;
    private float updatedTime;
    private float lastComputedTime;

    private bool dontUseBigUnitFormat = false;

    private ItemsHandler.ItemCategoryTypeNames selectedItemCategory;

    private string localizedResourceTitle = string.Empty;
    private string resourceIconSprite = string.Empty;

    public void Start() {
        moreItemsSlider.OnSliderChanged += OnSliderChangedValue;
        dontUseBigUnitFormat = false;
    }

    void Update() {
        // Recomputes once 0.3 s have passed since the last slider change, or at once if the last
        // computation is over a second old, so a long drag still refreshes about every second
        // without searching every frame.
        if (computeQueued && ((Time.time - updatedTime) > 0.3 || (Time.time - lastComputedTime) > 1)) {
            computeQueued = false;
            StartCoroutine(ComputeList(seekedQuantity));
            updatedTime = Time.time;
            lastComputedTime = Time.time;
        }
    }

    public void ShowItemsAmountLordXp() {
        selectedItemCategory = ItemsHandler.ItemCategoryTypeNames.lordXp;
        dontUseBigUnitFormat = false;
        Hero hero = Game.Instance.HeroHandler.Hero;
        selectedQuantity = (uint)(Game.Instance.HeroHandler.GetLevelExperienceCap(hero.Level + 1) - hero.CurrentLevelXP) + 1; // +1 to make sure the LevelUpEvent is completed
        UIWindow.Show(GetComponent<UIPanel>());
    }
    public void ShowItemsAmountBookmarks() {
        selectedItemCategory = ItemsHandler.ItemCategoryTypeNames.bookmarkSlots;
        dontUseBigUnitFormat = true;
        // Verify if there are any bookmark slot items in storage, count the amount
        int bookmarkSlotItemCount = 0;
        Item bookmarkItem = Game.Instance.Items.GetMyItems("bookmarkSlots").Find(x => x != null);
        if (bookmarkItem != null) {
            // Each owned bookmark item counts as 5 toward the capacity already covered.
            bookmarkSlotItemCount = bookmarkItem.Amount * 5;
        }
        // Confirm that the max space for bookmarks is used
        selectedQuantity = (uint)System.Math.Max(0L, (long)Game.Instance.MaxBookmarksCapacity - Game.Instance.BookmarksCapacity - bookmarkSlotItemCount);
        UIWindow.Show(GetComponent<UIPanel>());
    }

    public void ShowItemsAmountStamina() {
        dontUseBigUnitFormat = false;
        selectedItemCategory = ItemsHandler.ItemCategoryTypeNames.heroStamina;
        // Missing stamina, clamped so a full or overfull bar gives 0.
        var diff = Game.Instance.HeroHandler.Stamina.Capacity - Game.Instance.HeroHandler.Stamina.Amount;
        selectedQuantity = (uint)(diff <= 0 ? 0 : diff);
        UIWindow.Show(GetComponent<UIPanel>());
    }

    public void ShowChangePlayerSideItems() {
        selectedItemCategory = ItemsHandler.ItemCategoryTypeNames.changeSide;
        dontUseBigUnitFormat = true;
        selectedQuantity = 1;
        UIWindow.Show(GetComponent<UIPanel>());
    }

    /// <summary>
    /// Rebuilds both arrangers and the slider from the current inventory and gold. Items are sorted
    /// by Quantity descending because ItemsArranger links them in array order and searches from the
    /// largest down. It ends by feeding the slider's returned preset to OnSliderChangedValue, which
    /// queues the first ComputeList.
    /// </summary>
    public void ShowResourcesAmount() {
        // Store the preset quantity, to be used later.
        presetQuantity = selectedQuantity;
        // Reset the amount.
        selectedQuantity = 0;

        myResourceItems = Game.Instance.Items.GetMyItems(selectedItemCategory.ToString());
        storeResourceItems = Game.Instance.Items.GetStoreItems(selectedItemCategory.ToString());

        myArranger = new ItemsArranger(myResourceItems.OrderByDescending(x => x.Quantity).ToArray());
        storeArranger = new ItemsArranger(storeResourceItems.OrderByDescending(x => x.Quantity).ToArray(), true);

        // Calculate the existing amount as a single number for the inside item value test below
        uint itemAmount = (uint)myResourceItems.Sum(x => x.Quantity * x.Amount);

        // Get the maximum amount that can still be added. If there isn't any, the target amount is zero.
        long maxAmount;
        // totalPossibleAmount is the slider's upper bound: the remaining bookmark capacity, or the
        // owned quantity plus what gold can buy.
        uint totalPossibleAmount = 0;
        if (selectedItemCategory == ItemsHandler.ItemCategoryTypeNames.bookmarkSlots) {
            // Verify if there are any bookmark slot items in storage, count the amount
            int bookmarkSlotItemCount = 0;
            Item bookmarkItem = Game.Instance.Items.GetMyItems("bookmarkSlots").Find(x => x != null);
            if (bookmarkItem != null) {
                bookmarkSlotItemCount = bookmarkItem.Amount * 5;
            }
            // Confirm that the max space for bookmarks is used
            maxAmount = Game.Instance.MaxBookmarksCapacity - Game.Instance.BookmarksCapacity - bookmarkSlotItemCount;
            totalPossibleAmount = (uint)maxAmount;
            localizedResourceTitle = I2.Loc.ScriptLocalization.BookmarkSlots;

            if (itemAmount == 0 && maxAmount == 0) {
                noItemsLabel.text = I2.Loc.ScriptLocalization.NoBookmarksNotice;
            }
        } else {
            // maxAmount here is the quantity of this category purchasable with current gold, as
            // reported by GetResourceItemsForGold.
            maxAmount = Game.Instance.Items.GetResourceItemsForGold(selectedItemCategory.ToString(), Game.Instance.GoldAmount);
            // Calculate the amount inside that value + what the user can buy for his gold
            totalPossibleAmount = (uint)((long)itemAmount + maxAmount);
            switch (selectedItemCategory) {
                case ItemsHandler.ItemCategoryTypeNames.lordXp:
                    localizedResourceTitle = I2.Loc.ScriptLocalization.LordXP;
                    if (itemAmount == 0 && maxAmount == 0) {
                        noItemsLabel.text = I2.Loc.ScriptLocalization.LordXpItemMissing;
                    }
                    break;
                case ItemsHandler.ItemCategoryTypeNames.changeSide:
                    localizedResourceTitle = I2.Loc.ScriptLocalization.ChangePlayerSideItemName;
                    if (itemAmount == 0 && maxAmount == 0) {
                        noItemsLabel.text = I2.Loc.ScriptLocalization.ChangePlayerSideItemMissing;
                    }
                    break;
                case ItemsHandler.ItemCategoryTypeNames.heroStamina:
                    localizedResourceTitle = I2.Loc.ScriptLocalization.Stamina;
                    if (itemAmount == 0 && maxAmount == 0) {
                        noItemsLabel.text = I2.Loc.ScriptLocalization.NotEnoughGold;
                    }
                    break;
            }
        }

        // The empty notice shows only when nothing is owned and nothing more can be obtained.
        bool itemsMissing = itemAmount == 0 && maxAmount == 0;
        NGUITools.SetActive(noItems.gameObject, itemsMissing);

        // Update the BuyUseSlider
        presetQuantity = moreItemsSlider.SetAsQuantity(OnUseBuyClick, GetIconName(), localizedResourceTitle, I2.Loc.ScriptLocalization.ItemsGeneralHowManyItems, presetQuantity,
            itemAmount, totalPossibleAmount, Game.Instance.GoldAmount * 100, dontUseBigUnitFormat);
        OnSliderChangedValue(presetQuantity);

        moreItemsSlider.onMinusAction = OnMinusSliderPressed;
    }

    /// <summary>
    /// Sprite name per category; categories not listed give an empty string.
    /// </summary>
    public string GetIconName() {
        switch (selectedItemCategory) {
            case ItemsHandler.ItemCategoryTypeNames.lordXp:
                return "lordXpItem";
            case ItemsHandler.ItemCategoryTypeNames.bookmarkSlots:
                return "bookmarkItem";
            case ItemsHandler.ItemCategoryTypeNames.changeSide:
                return "change_player_side";
            case ItemsHandler.ItemCategoryTypeNames.heroStamina:
                return "stamina";
        }
        return string.Empty;
    }

    /// <summary>
    /// Runs each time the window is enabled, so inventory and gold are read fresh on every opening.
    /// </summary>
    public void OnEnable() {
        resourceIconSprite = GetIconName();
        ShowResourcesAmount();
    }
    /// <summary>
    /// Prefers the store arrangement when it has steps and takes its first step, the lowest ItemId
    /// since steps are sorted. It subtracts the larger of that item's Quantity and incrementValue
    /// from the total currently supplied, clamped at zero, e.g. supplied 150, first item worth 100
    /// and increment 10 give 50.
    /// </summary>
    private void OnMinusSliderPressed(uint incrementValue) {
        var chosenItems = storeArrangement.Steps.Length > 0 ? storeArrangement : myArrangement;
        var alreadyUsedItems = storeArrangement.Steps.Length > 0 ? storeResourceItems : myResourceItems;
        if (chosenItems.Steps == null || chosenItems.Steps.Length == 0) {
            // if no items to use show 0
            moreItemsSlider.UpdateResults("0", 0, "0");
            return;
        }
        var firstStep = chosenItems.Steps[0];

        var firstStepQuantity = alreadyUsedItems.First(x => x.Id == firstStep.ItemId.ToString()).Quantity;
        var valueToDiscount = firstStepQuantity > incrementValue ? firstStepQuantity : incrementValue;

        var totalWanted = (long)myArrangement.TotalQuantity + (storeArrangement.Steps.Length > 0 ? storeArrangement.TotalQuantity : 0) - valueToDiscount;
        StartCoroutine(ComputeList((uint)Mathf.Max(0, totalWanted)));
    }

    /// <summary>
    /// Asks for confirmation when the cost reaches 90% of current gold or 5000, otherwise buys and
    /// uses right away; the cancel branch only hides the modals.
    /// </summary>
    private void OnUseBuyClick(uint amount) {
        var goldLimit = Mathf.Floor(Game.Instance.GoldAmount * 90 / 100);
        if (moreItemsSlider.totalCost >= goldLimit || moreItemsSlider.totalCost >= 5000) {
            GameManager.Instance.uiModals.generalModalWithConfirmation.SetValues(() => {
                UseBuyClick(amount);
            }, () => {
                UIModal.Instance.HideAll();
            }, I2.Loc.ScriptLocalization.Notice, I2.Loc.ScriptLocalization.GoldSpendConfirmationPopupText);
            UIModal.Instance.Show(GameManager.Instance.uiModals.generalModalWithConfirmation.gameObject);
        } else {
            UseBuyClick(amount);
        }
    }

    /// <summary>
    /// Owned and store steps go as separate (ItemId, AmountUsed) lists with the combined quantity,
    /// then the window closes.
    /// </summary>
    private void UseBuyClick(uint amount) {
        GameManager.Instance.BuyAndUseAmountItems(myArrangement.Steps.Select(x => new KeyValuePair<int, uint>(x.ItemId, x.AmountUsed)).ToArray(),
            storeArrangement.Steps.Select(x => new KeyValuePair<int, uint>(x.ItemId, x.AmountUsed)).ToArray(),
            (int)(myArrangement.TotalQuantity + (storeArrangement.Steps.Length > 0 ? storeArrangement.TotalQuantity : 0)),
            localizedResourceTitle, resourceIconSprite);
        UIWindow.GoBack();

    }

    /// <summary>
    /// Only records the value; the search runs later from Update.
    /// </summary>
    private void OnSliderChangedValue(uint value) {
        updatedTime = Time.time;
        seekedQuantity = value;
        computeQueued = true;
    }

    /// <summary>
    /// Rebuilds the preview for amount. It never yields a value, so it runs to completion inside
    /// StartCoroutine. If owned items fall short, the store is searched for the shortfall with all
    /// current gold as the cap, e.g. 120 wanted and 100 owned asks the store for 20. Store rows are
    /// added before owned rows.
    /// </summary>
    private System.Collections.IEnumerator ComputeList(uint amount) {
        started = true;
        // Clear grid
        Utils.ClearChildren(grid.transform);
        myArrangement = new ItemsArranger.Arrangement();
        storeArrangement = new ItemsArranger.Arrangement();
        if (amount == 0) {
            started = false;
            moreItemsSlider.UpdateResults("0", 0, "0");
            yield break;
        }

        myArrangement = myArranger.GetArrangement(amount);
        long oustidePurchaseAmount = (long)myArrangement.TotalQuantity - amount;
        if (oustidePurchaseAmount < 0) {
            storeArrangement = storeArranger.GetArrangement((uint)-oustidePurchaseAmount, (int)Game.Instance.GoldAmount);
            foreach (var step in storeArrangement.Steps) {
                var item = storeResourceItems.First(x => x.Id == step.ItemId.ToString());
                GameObject go = NGUITools.AddChild(grid.gameObject, myItemPrefab);
                SetupAddedItem(go);
                UIItem uiItem = go.GetComponent<UIItem>();
                item.SetItemForPreview(uiItem, step.AmountUsed, true);
            }
        }
        foreach (var step in myArrangement.Steps) {
            var item = myResourceItems.First(x => x.Id == step.ItemId.ToString());
            GameObject go = NGUITools.AddChild(grid.gameObject, myItemPrefab);
            SetupAddedItem(go);
            UIItem uiItem = go.GetComponent<UIItem>();
            item.SetItemForPreview(uiItem, step.AmountUsed);
        }

        scrollView.ResetPosition();
        grid.Reposition();
        grid.repositionNow = true;

        // Reports the surplus over the request clamped at zero, the gold price only when the store
        // is used, and the total supplied.
        moreItemsSlider.UpdateResults(Utils.FormatNumber((uint)System.Math.Max(0L, (long)myArrangement.TotalQuantity + (storeArrangement.Steps.Length > 0 ? storeArrangement.TotalQuantity : 0) - amount)),
            storeArrangement.Steps.Length > 0 && oustidePurchaseAmount < 0 ? storeArrangement.TotalPrice : 0,
            Utils.FormatNumber((myArrangement.TotalQuantity + (storeArrangement.Steps.Length > 0 ? storeArrangement.TotalQuantity : 0))));

        started = false;
    }

    /// <summary>
    /// Stretches each added row across this object's width with a 5-unit inset on both sides;
    /// virtual so subclasses can lay rows out differently.
    /// </summary>
    protected virtual void SetupAddedItem(GameObject go) {
        UIWidget widget = go.GetComponent<UIWidget>();
        widget.leftAnchor.target = this.transform;
        widget.leftAnchor.absolute = 5;
        widget.rightAnchor.target = this.transform;
        widget.rightAnchor.absolute = -5;
        widget.ResetAndUpdateAnchors();
        NGUITools.MarkParentAsChanged(go);
    }
}
