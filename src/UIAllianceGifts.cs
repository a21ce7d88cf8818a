/*
 * Lists the player's alliance gifts as grid rows, shows the gift level and point progress, and
 * runs the clear and collect-all server requests. ShowAllianceGifts rebuilds the grid from
 * Game.Instance.PlayerAllianceGifts each time and keeps the created row components in giftListing,
 * which the clear and collect paths then walk. While enabled, the panel redraws on
 * GameManager.UpdateAllianceGifts; disabling unsubscribes and destroys the rows. Both request
 * coroutines change the shared gift list only after a 200 response, then rebuild or reposition the
 * view.
 */
using UnityEngine;
using System.Collections;
using SimpleJson;
using System.Collections.Generic;

public class UIAllianceGifts : MonoBehaviour
{
    public UIScrollView scrollView;
    public UIGrid grid;
    public UILabel giftLevel;
    public UILabel giftPoints;
    public UIButton clearButton;
    public GameObject giftPrefab;
    public GameObject giftInfoPrefab;
    public UIProgressBar progressBar;
    private List<UIAllianceGift> giftListing = new List<UIAllianceGift>();

    void OnEnable()
    {
        // Labels are filled and the grid is built before subscribing, so the first draw does not
        // wait for an event.
        UpdateAllianceGiftPoints();
        ShowAllianceGifts();
        GameManager.UpdateAllianceGifts += ShowAllianceGifts;
    }

    void Start()
    {
        EventDelegate.Set(clearButton.onClick, ClearOpenedAndExpiredGifts);
    }

    void ClearView()
    {
        // Removes children one at a time from the front until the grid is empty, including the
        // info row added last.
        while (grid.transform.childCount > 0)
        {
            NGUITools.Destroy(grid.transform.GetChild(0).gameObject);
        }
    }

    void OnDisable()
    {
        GameManager.UpdateAllianceGifts -= ShowAllianceGifts;
        ClearView();
    }
    
    public void UpdateAllianceGiftPoints()
    {
        // Right-to-left languages put the number before the localized label, e.g. level 7 gives "7
        // :" followed by the label.
        if (I2.Loc.LocalizationManager.IsRight2Left)
        {
            giftLevel.text = Game.Instance.AllianceGiftLevel + " :" + I2.Loc.ScriptLocalization.GiftLevel;
        }
        else
        {
            giftLevel.text = I2.Loc.ScriptLocalization.GiftLevel + ": " + Game.Instance.AllianceGiftLevel;
        }
        giftPoints.text = Utils.FormatNumber(Game.Instance.AllianceGiftPointsCurrent) + " / " + Utils.FormatNumber(Game.Instance.AllianceGiftPointsRequired);

        // Fill fraction of the current level, e.g. 250 of 1000 points gives 0.25.
        progressBar.value = (float)Game.Instance.AllianceGiftPointsCurrent / (float)Game.Instance.AllianceGiftPointsRequired;
    }

    void ShowAllianceGifts()
    {
        ClearView();
        giftListing = new List<UIAllianceGift>();

        foreach (AllianceGift _gift in Game.Instance.PlayerAllianceGifts)
        {
            GameObject go = NGUITools.AddChild(grid.gameObject, giftPrefab);
            UIAllianceGift uiGift = go.GetComponent<UIAllianceGift>();
            UIWidget widget = go.GetComponent<UIWidget>();

            // The name holds 10000 minus the gift type so that, under name ordering, higher types
            // come first: type 12 gives 9988, ahead of type 3 at 9997.
            go.name = "ActiveAllianceGift_"+(10000u-_gift.Type);
            
            uiGift.Set(_gift);

            // Anchors stretch each row to the scroll view width with a 20-unit margin on each
            // side, and ResetAndUpdateAnchors applies them at once.
            widget.leftAnchor.target = scrollView.transform;
            widget.rightAnchor.target = scrollView.transform;
            widget.leftAnchor.absolute = 20;
            widget.rightAnchor.absolute = -20;
            widget.ResetAndUpdateAnchors();

            giftListing.Add(uiGift);

        }

        // One info row with 50-unit margins is appended after the gifts, even when there are none,
        // and its name sorts after the gift rows.
        GameObject goInfo = NGUITools.AddChild(grid.gameObject, giftInfoPrefab);
        UIWidget widgetInfo = goInfo.GetComponent<UIWidget>();
        goInfo.name = "ZZZInfo";

        widgetInfo.leftAnchor.target = scrollView.transform;
        widgetInfo.rightAnchor.target = scrollView.transform;
        widgetInfo.leftAnchor.absolute = 50;
        widgetInfo.rightAnchor.absolute = -50;
        widgetInfo.ResetAndUpdateAnchors();

        grid.Reposition();
    }

    public void ClearOpenedAndExpiredGifts()
    {
        StartCoroutine(IClearOpenedAndExpiredGifts());
    }
    
    void RemoveOpenedAndExpiredGifts()
    {
        // Destroys rows whose gift is no longer available; their entries stay in giftListing until
        // the next rebuild.
        foreach (var _gift in giftListing)
        {
            if(!_gift.isAvailable && _gift != null)
            {
                NGUITools.Destroy(_gift.gameObject);
            }
        }

        // The shared list drops collected and expired gifts, matching what the server was asked to
        // clear.
        Game.Instance.PlayerAllianceGifts.RemoveAll(gift => gift.IsCollected);
        Game.Instance.PlayerAllianceGifts.RemoveAll(gift => gift.IsExpired);

        grid.Reposition();
        scrollView.SetDragAmount(0, 0, false);
        scrollView.ResetPosition();
        scrollView.UpdatePosition();
    }

    IEnumerator IClearOpenedAndExpiredGifts()
    {
        Response response = new Response();
        // The button stays disabled while the request runs so a second tap cannot start another
        // request; both outcomes re-enable it.
        clearButton.isEnabled = false;

        yield return StartCoroutine(RequestManager.Instance.ClearOpenAndExpiredGifts(response));

        // Only 200 counts as success. Any other code leaves the list unchanged and shows a retry
        // notice.
        if (response.Code == 200)
        {
            clearButton.isEnabled = true;
            RemoveOpenedAndExpiredGifts();
        }
        else
        {
            clearButton.isEnabled = true;
            UINotification.Instance.Show(I2.Loc.ScriptLocalization.ActionNotCompleted, I2.Loc.ScriptLocalization.PleaseTryAgainLater, "error_icon");
        }

        yield return null;
    }
    
    public void CollectAllGifts()
    {
        if (giftListing.Count == 0)
        {
            return;
        }

        // Collect-all is gated twice. The VIP level must include the feature and VIP must be
        // active. An inactive VIP opens the activation window, and a level without the feature
        // gets an explanatory modal.
        if (Game.VIPLevels[Game.Instance.VipState.Level].CollectAllGifts)
        {
            if (Game.Instance.VipState.IsActive)
            {
                StartCoroutine(ICollectAllAllianceGifts());
            }
            else
            {
                GameManager.Instance.LaunchActivateVIPWindow();
            }
        }
        else
        {
            GameManager.Instance.ShowGeneralModal(I2.Loc.ScriptLocalization.Gifts, string.Empty, I2.Loc.ScriptLocalization.CollectAllQuestsButtonDescription, true);
        }
    }

    IEnumerator ICollectAllAllianceGifts()
    {
        // The UI is blocked for the whole request and unblocked on both outcomes.
        GameManager.Instance.BlockUI();

        Response response = new Response();

        yield return StartCoroutine(RequestManager.Instance.CollectAllAllianceGifts(response));

        if (response.Code == 200)
        {
            // Available rows are removed before the returned gifts are added, then
            // ShowAllianceGifts rebuilds the grid from the updated list.
            foreach (var _gift in giftListing)
            {
                if(_gift.isAvailable)
                {
                    _gift.RemoveGift();
                }
            }

            object _collectedGiftsData;
            if (response.Message.TryGetValue("collectedGifts", out _collectedGiftsData))
            {
                JSONArray _collectedGiftsArray = _collectedGiftsData as JSONArray;
                string _rewards = string.Empty;

                for (int i = 0; i < _collectedGiftsArray.Count; i++)
                {
                    AllianceGift _gift = new AllianceGift(_collectedGiftsArray[i]);

                    Game.Instance.PlayerAllianceGifts.Add(_gift);

                    if(i < 5)
                    {
                        // A separator follows every listed reward except the last. With 7 gifts
                        // the limit is min(7,5)-1 = 4, so indexes 0 to 3 get ", " and index 4 gets
                        // none. With 2 gifts only index 0 gets one.
                        _rewards += _gift.Reward + (i < Mathf.Min(_collectedGiftsArray.Count, 5)-1 ? ", " : string.Empty);
                    }
                }
                
                ShowAllianceGifts();
                UpdateAllianceGiftPoints();
                // The badge count is refreshed directly because this path raises no
                // UpdateAllianceGifts event itself.
                GameManager.Instance.uiScripts.uiAllianceGiftsNotify.OnUpdateEvent();
                UINotification.Instance.Show(I2.Loc.ScriptLocalization.GiftOpenedTitle, I2.Loc.ScriptLocalization.Rewards + ": " + _rewards, "advisor_circle");
            }
        }
        else
        {
            UINotification.Instance.Show(I2.Loc.ScriptLocalization.ActionNotCompleted, I2.Loc.ScriptLocalization.PleaseTryAgainLater, "error_icon");
        }

        GameManager.Instance.UnBlockUI();

        yield return null;
    }
}
