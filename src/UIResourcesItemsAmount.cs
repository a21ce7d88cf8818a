/*
 * Lets the player request an amount of one resource and fills it from resource items: owned items
 * first, then store items bought with gold. Choosing a tab sets SelectedResource, which reloads
 * the owned and store items of that type, builds an ItemsArranger for each and configures
 * moreItemsSlider. Slider changes only record the wanted quantity. Update throttles them and runs
 * ComputeList, which previews the chosen items in the grid and reports overflow, gold price and
 * total back to the slider. Confirming hands both arrangements to
 * GameManager.BuyAndUseAmountItems, after a confirmation modal when the gold spend is large.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System;
using static ItemsHandler;
using System.Linq;
using I2.Loc;

public class UIResourcesItemsAmount : MonoBehaviour
{
    public GameObject myItemPrefab;
    public UIScrollView scrollView;
    public UIGrid grid;

    #region Variables

    public UIToggle[] tabItems = new UIToggle[5];
    public UILabel[] displayResources = new UILabel[5];
    public int selectedResource = -1;
    string localizedResourceTitle = string.Empty;
    string resourceIconSprite = string.Empty;
    /// <summary>
    /// The setter only reloads when the value changes, so a click on the already selected tab does
    /// not reset the slider.
    /// </summary>
    public int SelectedResource
    {
        get { return selectedResource; }
        set
        {
            if (selectedResource != value)
            {
                selectedResource = value;
                UpdateCurrentTab();
            }
        }
    }

    /// <summary>
    /// Besides feeding the arrangers, these lists map each arrangement step's ItemId back to an
    /// Item by comparing its Id string.
    /// </summary>
    private List<Item> myResourceItems;
    private List<Item> storeResourceItems;

    private ItemsArranger myArranger;
    private ItemsArranger.Arrangement myArrangement;

    private ItemsArranger storeArranger;
    private ItemsArranger.Arrangement storeArrangement;

    public UIMoreItemsSlider moreItemsSlider;
    /// <summary>
    /// selectedQuantity seeds the slider when a tab loads and is cleared in OnDisable.
    /// seekedQuantity is the target awaiting the throttled computation.
    /// </summary>
    public uint selectedQuantity = 0;
    public uint seekedQuantity;
    private uint presetQuantity;
    /// <summary>
    /// computeQueued is set by OnSliderChangedValue and cleared by Update once the computation is
    /// started.
    /// </summary>
    private bool computeQueued = false, started = false;
    private float updatedTime = 0f, lastComputedTime = 0f;

    #endregion

    #region Unity and setup

    public void Start()
    {
        moreItemsSlider.OnSliderChanged += OnSliderChangedValue;

        foreach (var tab in tabItems)
        {
            EventDelegate.Set(tab.onChange, CheckPressedTab);
        }
    }

	private void Update()
	{
        if (computeQueued) 
        {
            // Computes after 0.3 seconds without a slider change. During continuous dragging,
            // updatedTime keeps moving, so the one-second check still forces a computation about
            // once a second.
            if (Time.time - updatedTime > 0.3f || Time.time - lastComputedTime > 1f)
            {
                computeQueued = false;
                StartCoroutine(ComputeList(seekedQuantity));
                updatedTime = Time.time;
                lastComputedTime = Time.time;
            }
        }
    }

    void CheckPressedTab()
	{
        // onChange also fires for the toggle being switched off; only the one switched on selects
        // a resource.
        if (UIToggle.current.value) 
        {
            // Each tab carries a ResourceTypeObject that names its resource type.
            switch (UIToggle.current.GetComponent<ResourceTypeObject>().ResourceType)
            {
                case UIResourceItemsTabContent.ItemType.Food:
                    SelectedResource = (int)UIResourceItemsTabContent.ItemType.Food;
                    break;
                case UIResourceItemsTabContent.ItemType.Iron:
                    SelectedResource = (int)UIResourceItemsTabContent.ItemType.Iron;
                    break;
                case UIResourceItemsTabContent.ItemType.Silver:
                    SelectedResource = (int)UIResourceItemsTabContent.ItemType.Silver;
                    break;
                case UIResourceItemsTabContent.ItemType.Stone:
                    SelectedResource = (int)UIResourceItemsTabContent.ItemType.Stone;
                    break;
                case UIResourceItemsTabContent.ItemType.Wood:
                    SelectedResource = (int)UIResourceItemsTabContent.ItemType.Wood;
                    break;
                default:
                    break;
            }
        }
	}

	public void UpdateCurrentTab()
    {
        switch (selectedResource)
        {
            case (int)UIResourceItemsTabContent.ItemType.Food:
                // The title and icon sprite are kept for the slider texts and are later passed to
                // BuyAndUseAmountItems.
                localizedResourceTitle = ScriptLocalization.Get("FoodResource");
                resourceIconSprite = "food_l";
                ShowResourcesAmount(0);
                break;
            case (int)UIResourceItemsTabContent.ItemType.Iron:
                localizedResourceTitle = ScriptLocalization.Get("IronResource");
                resourceIconSprite = "iron_l";
                ShowResourcesAmount(1);
                break;
            case (int)UIResourceItemsTabContent.ItemType.Silver:
                localizedResourceTitle = ScriptLocalization.Get("SilverResource");
                resourceIconSprite = "silver_l";
                ShowResourcesAmount(2);
                break;
            case (int)UIResourceItemsTabContent.ItemType.Stone:
                localizedResourceTitle = ScriptLocalization.Get("StoneResource");
                resourceIconSprite = "stone_l";
                ShowResourcesAmount(3);
                break;
            case (int)UIResourceItemsTabContent.ItemType.Wood:
                localizedResourceTitle = ScriptLocalization.Get("WoodResource");
                resourceIconSprite = "wood_l";
                ShowResourcesAmount(4);
                break;
        }
    }

    public void ShowResourcesAmount(int tab)
    {
        // Starts from selectedQuantity, then takes the value returned by SetAsQuantity.
        presetQuantity = selectedQuantity;
        myResourceItems = Game.Instance.Items.GetMyItems(ItemsHandler.ItemCategory.Resource);
        // Keeps only ItemResource entries of the selected type; the same filter is applied to
        // store items below.
        myResourceItems.RemoveAll(x => !(x is ItemResource) || (x as ItemResource).Type != SelectedResource);

        storeResourceItems = Game.Instance.Items.GetStoreItems(ItemsHandler.ItemCategory.Resource);
        storeResourceItems.RemoveAll(x => !(x is ItemResource) || (x as ItemResource).Type != SelectedResource);

        // Items are sorted by descending Quantity before arranging. The flag is true only for the
        // store arranger, whose GetArrangement is also given the player's gold.
        myArranger = new ItemsArranger(myResourceItems.OrderByDescending(x => x.Quantity).ToArray(), false);
        storeArranger = new ItemsArranger(storeResourceItems.OrderByDescending(x => x.Quantity).ToArray(), true);
        // Owned capacity is the sum of Quantity times Amount. For example, three items of quantity
        // 500 with amount 2 give 3000.
        uint myResourceCapacity = (uint)myResourceItems.Sum(x => x.Quantity * x.Amount);

        // This amount obtainable with gold is added to the owned capacity to form the slider's
        // upper bound.
        long storeResourceString = Game.Instance.Items.GetResourceItemsForGold(selectedResource, Game.Instance.GoldAmount);
        presetQuantity = moreItemsSlider.SetAsQuantity(OnUseBuyClick, myResourceItems.Count > 0 ? myResourceItems[0].GetIconSpriteName() : string.Empty, localizedResourceTitle, ScriptLocalization.ItemsResourcesHowManyItems.Replace("{RESOURCE_NAME}", localizedResourceTitle), presetQuantity, myResourceCapacity, (uint)((long)myResourceCapacity + storeResourceString), Game.Instance.GoldAmount * 100, false);
        // For food, Upkeep divided by 1200, truncated, is added to the starting quantity. For
        // example, an upkeep of 3000 adds 2.
        OnSliderChangedValue(presetQuantity + (uint)(selectedResource == (int)UIResourceItemsTabContent.ItemType.Food ? (float)Game.Instance.getResource((int)Resource.TypeResource.Food).Upkeep / 1200f : 0));
        // Assigned on every load, replacing the previous minus handler.
        moreItemsSlider.onMinusAction = OnMinusSliderPressed;
    }

    public void OnEnable()
    {
        // Loads first. The delayed tab click that follows reaches CheckPressedTab, but the setter
        // ignores it because the value is unchanged.
        UpdateCurrentTab();

        if (selectedResource != (int)UIResourceItemsTabContent.ItemType.None)
        {
            if (selectedResource == (int)UIResourceItemsTabContent.ItemType.Food)
            {
                SetTab(0);
            }
            else if (selectedResource == (int)UIResourceItemsTabContent.ItemType.Iron)
            {
                SetTab(1);
            }
            else if (selectedResource == (int)UIResourceItemsTabContent.ItemType.Silver)
            {
                SetTab(2);
            }
            else if (selectedResource == (int)UIResourceItemsTabContent.ItemType.Stone)
            {
                SetTab(3);
            }
            else if (selectedResource == (int)UIResourceItemsTabContent.ItemType.Wood)
            {
                SetTab(4);
            }
        }
        InvokeRepeating("UpdateResourcesDisplay", 0.001f, 1.0f);
    }

    public void OnDisable()
    {
        // Cleared so the next opening starts from zero.
        selectedQuantity = 0;
        CancelInvoke("UpdateResourcesDisplay");
    }

    void UpdateResourcesDisplay()
    {
        displayResources[0].text = Game.Instance.getResource((int)Resource.TypeResource.Food).LabelText;
        displayResources[1].text = Game.Instance.getResource((int)Resource.TypeResource.Iron).LabelText;
        displayResources[2].text = Game.Instance.getResource((int)Resource.TypeResource.Silver).LabelText;
        displayResources[3].text = Game.Instance.getResource((int)Resource.TypeResource.Stone).LabelText;
        displayResources[4].text = Game.Instance.getResource((int)Resource.TypeResource.Wood).LabelText;
    }

    void SetTab(int enabledTab)
    {
        StartCoroutine(ISetTab(enabledTab));
    }

    IEnumerator ISetTab(int enabledTab)
    {
        yield return new WaitForEndOfFrame();
        tabItems[enabledTab].gameObject.BroadcastMessage("OnClick");
    }

    #endregion

    #region Actions

    void OnMinusSliderPressed(uint incrementValue)
    {
        // The store arrangement is used whenever it has steps; otherwise the owned one is used.
        ItemsArranger.Arrangement activeArrangement = storeArrangement.Steps.Length > 0 ? storeArrangement : myArrangement;
        List<Item> activeItems = storeArrangement.Steps.Length > 0 ? storeResourceItems : myResourceItems;

        if (activeArrangement.Steps == null || activeArrangement.Steps.Length == 0)
        {
            moreItemsSlider.UpdateResults("0", 0, "0");
            return;
        }

        // Steps down by the quantity of the first item in the active arrangement, and by at least
        // incrementValue. For example, a total of 1500 with a first item of 500 recomputes for
        // 1000. A negative result becomes 0.
        ItemsArranger.Step firstStep = activeArrangement.Steps[0];
        uint step = activeItems.First(x => x.Id == firstStep.ItemId.ToString()).Quantity;
        if (step < incrementValue)
        {
            step = incrementValue;
        }

        long currTotal = (long)myArrangement.TotalQuantity + (storeArrangement.Steps.Length > 0 ? storeArrangement.TotalQuantity : 0);

        long updTotal = currTotal - step;

        StartCoroutine(ComputeList((uint)Mathf.Max(0, updTotal)));
    }

    void OnUseBuyClick(uint amount)
    {
        // Confirmation is asked when the cost reaches 90 percent of the gold, floored, or reaches
        // 5000. For example, with 1000 gold the threshold is 900.
        float maxAllowance = Mathf.Floor(Game.Instance.GoldAmount * 90 / 100);
        if (moreItemsSlider.totalCost >= maxAllowance || (uint)moreItemsSlider.totalCost >= 5000)
        {
            // Confirm runs UseBuyClick, and cancel hides all modals.
            GameManager.Instance.uiModals.generalModalWithConfirmation.SetValues(()=> { UseBuyClick(amount); }, ()=> { UIModal.Instance.HideAll(); }, ScriptLocalization.Notice, ScriptLocalization.GoldSpendConfirmationPopupText);
            UIModal.Instance.Show(GameManager.Instance.uiModals.generalModalWithConfirmation.gameObject, 0, true);
        }
        else
        {
            UseBuyClick(amount);
        }
    }

    void UseBuyClick(uint amount)
    {
        // Each arrangement's steps become (ItemId, AmountUsed) pairs. Store pairs are empty when
        // nothing needs buying, and the total counts owned plus store quantities.
        GameManager.Instance.BuyAndUseAmountItems(
            myArrangement.Steps.Select(x => new KeyValuePair<int, uint>(x.ItemId, x.AmountUsed)).ToArray(),
            storeArrangement.Steps.Select(x => new KeyValuePair<int, uint>(x.ItemId, x.AmountUsed)).ToArray(),
            (int)(myArrangement.TotalQuantity + (storeArrangement.Steps.Length > 0 ? storeArrangement.TotalQuantity : 0)), localizedResourceTitle, resourceIconSprite);

        // Closes this window after the request is handed off.
        UIWindow.GoBack();
    }
    #endregion

    #region Computation

    void OnSliderChangedValue(uint value)
    {
        // Only records the target. The work is deferred to Update so dragging does not rebuild the
        // grid on every change.
        updatedTime = Time.time;
        seekedQuantity = value;
        computeQueued = true;
    }

    IEnumerator ComputeList(uint amount)
    {
        started = true;
        // Old previews are removed and both arrangements reset first, so a zero amount leaves
        // nothing to buy or use.
        Utils.ClearChildren(grid.transform);
        myArrangement = new ItemsArranger.Arrangement();
        storeArrangement = new ItemsArranger.Arrangement();
        if (amount == 0)
        {
            started = false;
            moreItemsSlider.UpdateResults("0", 0, "0");
            yield break;
        }
        myArrangement = myArranger.GetArrangement(amount);
        // A negative difference is a shortfall the store must cover. For example, asking 1000 when
        // owned items give 700 asks the store for 300 within the player's gold.
        long difference = ((long)myArrangement.TotalQuantity - (long)amount);
        if (difference < 0)
        {
            storeArrangement = storeArranger.GetArrangement((uint)(-difference), (int)Game.Instance.GoldAmount);
            // Store items are previewed before owned ones, with the final flag marking them as
            // store items.
            foreach (var step in storeArrangement.Steps)
            {
                Item item = storeResourceItems.First(x => x.Id == step.ItemId.ToString());
                GameObject ngItem = NGUITools.AddChild(grid.gameObject, myItemPrefab);
                SetupAddedItem(ngItem);
                UIItem uiItem = ngItem.GetComponent<UIItem>();
                item.SetItemForPreview(uiItem, step.AmountUsed, true);
            }
        }

        foreach (var step in myArrangement.Steps)
        {
            Item item = myResourceItems.First(x => x.Id == step.ItemId.ToString());
            GameObject ngItem = NGUITools.AddChild(grid.gameObject, myItemPrefab);
            SetupAddedItem(ngItem);
            UIItem uiItem = ngItem.GetComponent<UIItem>();
            item.SetItemForPreview(uiItem, step.AmountUsed, false);
        }

        // The scroll position and grid are reset only after all children are added, so the new
        // rows lay out from the top.
        scrollView.ResetPosition();
        grid.Reposition();
        grid.repositionNow = true;

        // Reports the overflow beyond the requested amount, then the gold price (non-zero only
        // when store items fill a shortfall), then the total quantity.
        moreItemsSlider.UpdateResults(Utils.FormatNumber(myArrangement.TotalQuantity + (storeArrangement.Steps.Length > 0 ? storeArrangement.TotalQuantity : 0) - amount),
            storeArrangement.Steps.Length > 0 && difference < 0 ? storeArrangement.TotalPrice : 0,
            Utils.FormatNumber(myArrangement.TotalQuantity + (storeArrangement.Steps.Length > 0 ? storeArrangement.TotalQuantity : 0)));
        started = false;
    }

    /// <summary>
    /// Anchors each preview row to this component's transform with 5-pixel insets on each side, so
    /// rows stretch to its width. The method is virtual so subclasses can lay rows out differently.
    /// </summary>
    protected virtual void SetupAddedItem(GameObject go)
    {
        UIWidget widget = go.GetComponent<UIWidget>();
        widget.leftAnchor.target = transform;
        widget.leftAnchor.absolute = 5;
        widget.rightAnchor.target = transform;
        widget.rightAnchor.absolute = -5;
        widget.ResetAndUpdateAnchors();
        NGUITools.MarkParentAsChanged(go);
    }

    #endregion
}
