/*
 * Builds an auto-scrolling list of the rewards in the player's active subscription and lets the
 * player collect them. Each time the object is enabled, ShowItems clears the grid and adds a gold
 * row plus one row per JSON item entry. It stores the list's total height in autoscrollOffset, and
 * after a frame it resets the scroll view and fills the title and day-counter labels. Update reads
 * that height every frame to move the list back and forth between its ends. Collecting blocks the
 * UI while it sends the request, closes the modal a frame later, and marks the pack collected only
 * on a 2xx response.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using SimpleJson;
using UnityEngine;

public class UIMonthlyChestDetails : MonoBehaviour
{
    public UILabel titleLabel;
    public UILabel statusLabel;
    public UILabel infoLabel;
    public UIScrollView scrollView;
    public GameObject resourceItemGo;
    public UIButton collectButton;
    public UIGrid itemsGrid;

    private bool reverseScroll;
    private float autoscrollOffset;
    
    private void Awake()
    {
        // The handler is added in Awake, so it is registered once and stays registered through
        // later disable and enable cycles.
        EventDelegate.Add(collectButton.onClick, OnCollectSubscription);
    }
    
    private void OnEnable()
    {
        StartCoroutine(ShowItems());
    }
    
    private void Update()
    {
        // reverseScroll flips whenever the clip offset passes either end of the list, with 90
        // units of margin at each end.
        if (!reverseScroll)
        {
            scrollView.Scroll(Time.deltaTime * -0.35f);
            
            // The clip offset goes negative as the content moves. The lower limit is the content
            // height minus the panel height minus 90. For example, 10 rows of 100 in a 400-high
            // panel reverse once the offset drops below -(1000 - 400 - 90) = -510.
            if (scrollView.panel.clipOffset.y < -(autoscrollOffset - scrollView.panel.height - 90f))
            {
                reverseScroll = true;
            }
        }
        else
        {
            scrollView.Scroll(Time.deltaTime * 0.35f);
            
            // Scrolling turns back down once the offset rises more than 90 above zero.
            if (scrollView.panel.clipOffset.y - 90f > 0)
            {
                reverseScroll = false;
            }
        }
    }

    private IEnumerator ShowItems()
    {
        ClearView();
        var activeSubscription = GameManager.Instance.uiScripts.uiSubscriptionIndicator.CurrentActiveSubscription;

        // The gold row always comes first, with empty amount text and the gold count in its title.
        AddItem(String.Empty, activeSubscription.GoldAmount + " Gold", "gold_l");

        foreach (JSONNode item in activeSubscription.ItemsJsonArray)
        {
            var id = ConvertJson.ToString(item.GetValue("id"));
            var amount = ConvertJson.ToInt32(item.GetValue("amount"));
            var itemData = Game.Instance.Items.GetItem(id);

            AddItem(((long)amount).FormatNumber(), itemData.GetTitle(), itemData.GetIconSpriteName());
        }

        // The row count is read right after the rows are added. ClearView's loop relies on each
        // destroy detaching the child at once; otherwise childCount would never drop to zero.
        var itemNo = itemsGrid.GetChildList().Count;
        var itemHeight = itemsGrid.cellHeight;
        autoscrollOffset = itemNo * itemHeight;
        itemsGrid.Reposition();
        
        // Waiting one frame lets the grid layout and the row anchors settle before the scroll
        // position is reset.
        yield return new WaitForEndOfFrame();
        // Zeroing the y offset puts the list at its top, so Update starts by scrolling downward.
        scrollView.panel.clipOffset = new Vector2(scrollView.panel.clipOffset.x, 0);
        scrollView.ResetPosition();
        scrollView.SetDragAmount(0.5f, 0, false);

        // Seconds are converted to days and rounded up, so 1.2 days shows 2 and any partial day
        // shows 1. Zero or up to one day past expiry gives 0.
        var daysRemaining = (int)Math.Ceiling(TimeSpan.FromSeconds(Utils.GetTimeLeft(activeSubscription.ExpireDate)).TotalDays);
        
        // With no days left, both labels are hidden; ClearView turns them back on the next time
        // the object is enabled.
        if (daysRemaining == 0)
        {
            NGUITools.SetActive(statusLabel.gameObject, false);
            NGUITools.SetActive(infoLabel.gameObject, false);
        }

        infoLabel.text = I2.Loc.ScriptLocalization.SubscriptionPackCollectPopupInfo;
        
        // A SpecialTitle that already contains "Title" is used as the localization key directly;
        // otherwise the suffix is appended.
        if (activeSubscription.SpecialTitle.Contains("Title"))
        {
            titleLabel.text = I2.Loc.ScriptLocalization.Get(activeSubscription.SpecialTitle);
        }
        else
        {
            titleLabel.text = I2.Loc.ScriptLocalization.Get(activeSubscription.SpecialTitle + "Title");
        }
        
        statusLabel.text = I2.Loc.ScriptLocalization.SubscriptionPackCounter + " "+ daysRemaining;
    }

    private void AddItem(string quantity, string title, string spriteName)
    {
        // Each row is a clone of resourceItemGo, whose children must include Amount, Label and
        // Icon.
        var itemGO = NGUITools.AddChild(itemsGrid.gameObject, resourceItemGo);
        itemGO.transform.Find("Amount").GetComponent<UILabel>().text = quantity;
        itemGO.transform.Find("Label").GetComponent<UILabel>().text = title;
        itemGO.transform.Find("Icon").GetComponent<UISprite>().spriteName = spriteName;
        SetAnchorsItems(itemGO);
    }
    
    private void ClearView()
    {
        while (itemsGrid.transform.childCount > 0)
        {
            NGUITools.Destroy(itemsGrid.transform.GetChild(0).gameObject);
        }

        NGUITools.SetActive(infoLabel.gameObject, true);
        NGUITools.SetActive(statusLabel.gameObject, true);
    }

    public void OnCollectSubscription()
    {
        StartCoroutine(ICollectSubscription());
    }

    private IEnumerator ICollectSubscription()
    {
        var response = new Response();
        // The UI stays blocked only for the request itself and is unblocked whatever the response.
        GameManager.Instance.BlockUI();
        var currentPackId = GameManager.Instance.uiScripts.uiSubscriptionIndicator.CurrentActiveSubscription.PackId;
        yield return StartCoroutine(RequestManager.Instance.CollectDailySubscription(response, currentPackId.ToString()));
        GameManager.Instance.UnBlockUI();
        // The modal closes whether or not the request succeeded.
        StartCoroutine("CloseDailyRewardsWindow");

        if (response.Code < 200 || response.Code >= 300)
        {
            UINotification.Instance.Show(I2.Loc.ScriptLocalization.ActionNotCompleted,
                I2.Loc.ScriptLocalization.PleaseTryAgainLater, "error_icon");
        }
        else
        {
            // First throws if PlayerSubscriptions has no entry with this pack id.
            Game.Instance.PlayerSubscriptions.First(x => x.Key == currentPackId).Value.IsCollected = true;
            UINotification.Instance.Show("Success!", I2.Loc.ScriptLocalization.SubscriptionPackCollectedNotification,
                "monthly_chest");
        }
    }

    private IEnumerator CloseDailyRewardsWindow()
    {
        yield return new WaitForEndOfFrame();
        UIWindow.Hide(GameManager.Instance.uiModals.subscriptionPackModal.GetComponent<UIPanel>());
    }
    
    private void SetAnchorsItems(GameObject go)
    {
        // Stretches the row to the scroll view's width, inset 40 units on each side; OnUpdate
        // keeps the anchors following later resizes.
        var widget = go.GetComponent<UIWidget>();
        widget.leftAnchor.target = scrollView.transform;
        widget.leftAnchor.Set(0, 40);
        widget.rightAnchor.target = scrollView.transform;
        widget.rightAnchor.Set(1f, -40);
        widget.updateAnchors = UIRect.AnchorUpdate.OnUpdate;
        widget.ResetAndUpdateAnchors();
    }
}
