/*
 * One row in the alliance gift list, showing a gift's name, rewards, points and an expiry
 * countdown, with buttons to open or clear it. Set fills the labels from the gift's config and
 * starts a once-per-second timer while the gift is available. Start marks collected or expired
 * gifts, and expiry switches the row to its greyed state. Open and clear send requests in
 * coroutines; on code 200 they update Game.Instance.PlayerAllianceGifts, and on failure they
 * re-enable the button and show a retry notice.
 */
using System;
using System.Collections;
using UnityEngine;

public class UIAllianceGift : MonoBehaviour
{
	public UILabel giftName;
    public UILabel giftRewards;
    public UILabel giftPoints;
    public UILabel timer;
    public UIButton openGiftButton;
    public UIButton clearGiftButton;
    public UISprite giftIcon;
    public UISprite background;
    public UISprite statusIcon;

	private AllianceGift activeGift;
    private DateTime currentTime;
    private TimeSpan giftExpireTime;
    private AllianceGiftItem currentGiftConfig;

    public bool isAvailable = true;

    public void Set(AllianceGift gift) 
    {
        activeGift = gift;

        // Each call adds another prefix, so calling Set twice on one object adds two characters.
        if(gift.IsCollected)
            name = "Z" + name;
        else
            name = "_" + name;

        // When the gift type has no config entry, the labels and icon are left as they were.
        if (Game.AllianceGifts.TryGetValue(gift.Type, out currentGiftConfig))
        {
            // For type 100, the reward string fills the {AMOUNT} placeholder and is shown as gold,
            // with no rewards text.
            if (currentGiftConfig.Type == 100)
            {
                giftName.text = currentGiftConfig.Name.Replace("{AMOUNT}", activeGift.Reward);
                giftPoints.text = activeGift.Reward + " Gold";
                giftRewards.text = string.Empty;
            }
            else
            {
                giftName.text = currentGiftConfig.Name;
                giftPoints.text = Utils.FormatNumber(currentGiftConfig.Points) + " Gift Points";
                giftRewards.text = activeGift.Reward;
            }
            giftIcon.spriteName = currentGiftConfig.Icon;
        }

        if (activeGift.IsAvailable)
        {
            // The first tick runs almost at once, then once every second.
            InvokeRepeating("UpdateGiftTimer", 0.001f, 1);
        }
    }

    void OnEnable()
    {
        // Cancelling first keeps the repeat from running twice; isAvailable turns false once the
        // gift is collected or expires, so the timer does not restart.
        if (activeGift != null && activeGift.IsAvailable && isAvailable)
        {
            CancelInvoke("UpdateGiftTimer");
            InvokeRepeating("UpdateGiftTimer", 0.001f, 1);
        }
    }

    void OnDisable()
    {
        CancelInvoke("UpdateGiftTimer");
    }

    private void UpdateGiftTimer()
    {
        // Uses server time, found as UtcNow plus the game's offset. For example, an expiry 90
        // seconds ahead shows 90 seconds formatted, wrapped in an NGUI colour tag closed by "[-]".
        currentTime = DateTime.UtcNow + Game.Instance.TimeOffset;
        giftExpireTime = activeGift.ExpireDate - currentTime;

        if (currentTime > activeGift.ExpireDate)
        {
            CancelInvoke("UpdateGiftTimer");
            SetExpired();
        }
        else
        {
            timer.text = I2.Loc.ScriptLocalization.GiftExpiresIn + ": [B5E121FF]" + Utils.FormatTime((float)giftExpireTime.TotalSeconds) + "[-]";
        }
    }

    void Start()
    {
    	// A gift can be both collected and expired, in which case both states are applied in turn.
    	if(activeGift.IsCollected)
    	{
    		SetCollected();
    	}

        if (activeGift.IsExpired)
        {
            SetExpired();
        }

        EventDelegate.Set(openGiftButton.onClick, CollectAllianceGift);
        EventDelegate.Set(clearGiftButton.onClick, ClearAllianceGift);
    }

    public void CollectAllianceGift()
    {
        StartCoroutine(ICollectAllianceGift());
    }

    public void ClearAllianceGift()
    {
        StartCoroutine(IClearAllianceGift());
    }

    void SetCollected()
    {
        CancelInvoke("UpdateGiftTimer");
        timer.text = string.Empty;

        NGUITools.SetActive(openGiftButton.gameObject, false);
        NGUITools.SetActive(clearGiftButton.gameObject, true);

        // Gift types in this list keep their configured icon; other types show the reward item's
        // icon, or the alliance points icon when there is no item.
        uint[] alternativeReward = { 100, 6, 7, 8 };

        if (Array.IndexOf(alternativeReward, currentGiftConfig.Type) == -1)
        {
            if (activeGift.RewardItem != null)
            {
                giftIcon.spriteName = activeGift.RewardItem.GetIconSpriteName();
            }
            else
            {
                giftIcon.spriteName = "alliance_points";
            }
        }

        background.alpha = 0.3f;
        giftIcon.alpha = 0.7f;

    	isAvailable = false;
    }

    void SetExpired()
    {
        timer.text = "- [D8004CFF]" + I2.Loc.ScriptLocalization.ExpiredAllianceGift.ToUpper() + "[-]";

        NGUITools.SetActive(openGiftButton.gameObject, false);
        NGUITools.SetActive(clearGiftButton.gameObject, true);
        NGUITools.SetActive(statusIcon.gameObject, true);

        background.alpha = 0.3f;
        giftIcon.alpha = 0.7f;
        
        isAvailable = false;
    }

    public void RemoveGift()
    {
        Game.Instance.PlayerAllianceGifts.Remove(activeGift);
    }

    IEnumerator ICollectAllianceGift()
    {
        Response response = new Response();

        // Disabled during the request to stop repeat taps; re-enabled only if the request fails.
        openGiftButton.isEnabled = false;

        yield return StartCoroutine(RequestManager.Instance.CollectAllianceGift( activeGift.ID, response ));

        if (response.Code == 200)
        {
            // The response is parsed into a new gift that replaces the old one in the player's
            // list and in this row.
            AllianceGift newAllianceGift = new AllianceGift(response.Message);
            Game.Instance.PlayerAllianceGifts.Remove(activeGift);
            Game.Instance.PlayerAllianceGifts.Add(newAllianceGift);
            activeGift = newAllianceGift;

            giftRewards.text = activeGift.Reward;

            GameManager.Instance.uiScripts.uiAllianceGifts.UpdateAllianceGiftPoints();
            GameManager.Instance.uiScripts.uiAllianceGiftsNotify.OnUpdateEvent();

            // Runs after activeGift is replaced, so the icon is chosen from the new gift's reward
            // item.
            SetCollected();
            UINotification.Instance.Show( I2.Loc.ScriptLocalization.GiftOpenedTitle, I2.Loc.ScriptLocalization.Rewards + ": " + activeGift.Reward, "advisor_circle" );
        }
        else
        {
            openGiftButton.isEnabled = true;
            UINotification.Instance.Show( I2.Loc.ScriptLocalization.ActionNotCompleted, I2.Loc.ScriptLocalization.PleaseTryAgainLater, "error_icon" );
        }

        yield return null;
    }

    IEnumerator IClearAllianceGift()
    {
        Response response = new Response();

        clearGiftButton.isEnabled = false;

        yield return StartCoroutine(RequestManager.Instance.ClearAllianceGift( activeGift.ID, response ));

        if (response.Code == 200)
        {
            Game.Instance.PlayerAllianceGifts.Remove(activeGift);
            // On success the row is hidden and the parent UIGrid is repositioned to close the gap.
            NGUITools.SetActive(gameObject, false);
            transform.parent.GetComponent<UIGrid>().Reposition();
            
        }
        else
        {
            clearGiftButton.isEnabled = true;
            UINotification.Instance.Show( I2.Loc.ScriptLocalization.ActionNotCompleted, I2.Loc.ScriptLocalization.PleaseTryAgainLater, "error_icon" );
        }

        yield return null;
    }
}
