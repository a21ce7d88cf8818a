/*
 * Redeems the typed coupon code and shows the result. Typing enables the verify button and forces
 * the code to upper case. Clicking the button runs a coroutine that blocks the UI, waits for the
 * request, clears the input, and then either shows an error or rebuilds the reward grid with a
 * gold row followed by one row per item. ShowVerifyCouponStatus fades in the status badge, and the
 * rewards on success, and schedules the badge's fade-out. Tapping the badge fades it out at once.
 */
using System.Collections;
using I2.Loc;
using SimpleJson;
using UnityEngine;

public class UICoupon : MonoBehaviour
{
    public UIButton verifyButton;
    public UIInput couponInput;
    public UIGrid rewardGrid;
    public GameObject rewardPrefab;
    public UIWidget rewardDisplay;

    public UISprite verifyCouponCodeStatus;
    public UILabel verifyCouponCodeStatusLabel;

    public Color successColor;
    public Color errorColor;

    string CurrentCouponCode
    {
        get { return couponInput.value; }
        set { couponInput.value = value; }
    }

    public void ConsumeCoupon()
    {
        StartCoroutine(IConsumeCoupon(CurrentCouponCode));
    }

    /// <summary>
    /// The request coroutine fills in the shared Response, so Code and Message are only read after
    /// the yield returns.
    /// </summary>
    IEnumerator IConsumeCoupon(string couponCode)
    {
        var response = new Response();
        GameManager.Instance.BlockUI();
        MobileAppTrackerHandler.TrackConsumeCoupon();
        yield return StartCoroutine(RequestManager.Instance.ConsumeCoupon(response, couponCode));
        CurrentCouponCode = string.Empty;
        GameManager.Instance.UnBlockUI();

        // Only code 500 counts as a failure; any other code is treated as success and its message
        // is parsed for items and gold.
        if (response.Code == 500)
        {
            ShowVerifyCouponStatus(true);
        }
        else
        {
            var rewards = response.Message.GetValue("items") as JSONArray;
            var goldReward = response.Message.GetValue("gold").ToUInt32();

            // This relies on NGUITools.Destroy detaching the child immediately; a plain
            // Object.Destroy would leave childCount unchanged this frame and the loop would never
            // end.
            while (rewardGrid.transform.childCount > 0)
            {
                NGUITools.Destroy(rewardGrid.transform.GetChild(0).gameObject);
            }

            // The gold row starts with placeholder text and is overwritten here, so 1500 gold
            // shows FormatNumber(1500) followed by the localized gold word.
            var gold = AddRewardRow();
            var goldName = Utils.FormatNumber(goldReward) + " " + ScriptLocalization.Gold;

            gold.itemName.text = goldName;
            gold.multiplierLabel.text = "1x";
            gold.icon.spriteName = "gold_s";

            if (rewards != null)
            {
                var i = 0;
                foreach (JSONNode reward in rewards)
                {
                    i++;

                    var item = AddRewardRow(reward);

                    // i counts from 1, so only the last item row (i equal to Count) hides its
                    // border; with no items, the gold row keeps its border.
                    if (i == rewards.Count)
                    {
                        NGUITools.SetActive(item.border, false);
                    }
                }
            }

            ShowVerifyCouponStatus();
                        
            // Reposition lays out the freshly added rows; without it the new children keep their
            // spawn positions.
            rewardGrid.GetComponent<UIGrid>().Reposition();
        }
    }

    void Start()
    {
        EventDelegate.Set(couponInput.onChange, CheckInput);
        EventDelegate.Set(verifyButton.onClick, ConsumeCoupon);
        // Tapping the status badge fades it out before its timer does.
        EventDelegate.Set(verifyCouponCodeStatus.GetComponent<UIButton>().onClick, () =>
        {
            var verifyStatus = TweenAlpha.Begin(verifyCouponCodeStatus.cachedGameObject, 0.3f, 0, 0);
            verifyStatus.method = UITweener.Method.EaseOut;
        });
    }

    void OnEnable()
    {
        // The badge and the rewards are hidden every time the panel opens, and CheckInput then
        // sets the button state for whatever text remains.
        verifyCouponCodeStatus.alpha = 0;
        rewardDisplay.alpha = 0;

        CheckInput();
    }

    void OnDisable()
    {
    }

    /// <summary>
    /// Empty text disables the button and leaves the rewards alone; any text enables the button,
    /// hides the last rewards, and upper-cases the code.
    /// </summary>
    void CheckInput()
    {
        if (string.IsNullOrEmpty(CurrentCouponCode))
        {            
            verifyButton.isEnabled = false;
            return;
        }
        verifyButton.isEnabled = true;

        rewardDisplay.alpha = 0;

        //autocorrect
        couponInput.value = couponInput.value.ToUpper();        
    } 

    /// <summary>
    /// With a null item, the row gets placeholder gold text, icon and multiplier, which the caller
    /// overwrites; the GameObject name keeps the placeholder.
    /// </summary>
    UIGameEventPrizeListing AddRewardRow(JSONNode item = null)
    {
        var g = NGUITools.AddChild(rewardGrid.gameObject, rewardPrefab);
        var widget = g.GetComponent<UIWidget>();
        var listing = g.GetComponent<UIGameEventPrizeListing>();

        if (item != null)
        {
            listing.SetItem(item);
        }
        else
        {
            var itemName = "1200 Gold";
            listing.itemName.text = itemName;
            listing.icon.spriteName = "gold_l";
            listing.multiplierLabel.text = 1 + "x";
            listing.name = itemName;
        }

        // Both side anchors target the reward panel, so each row stretches to its width, inset 20
        // units on each side.
        widget.leftAnchor.target = rewardDisplay.transform;
        widget.rightAnchor.target = rewardDisplay.transform;
        widget.leftAnchor.absolute = 20;
        widget.rightAnchor.absolute = -20;
        widget.ResetAndUpdateAnchors();

        return listing;
    }

    void ShowVerifyCouponStatus(bool isError = false)
    {
        rewardDisplay.alpha = 0;

        //SHOW
        var verifyStatus = TweenAlpha.Begin(verifyCouponCodeStatus.cachedGameObject, 0.3f, 1, 0);
        verifyStatus.method = UITweener.Method.EaseIn;

        string message;

        if (isError)
            message = ScriptLocalization.CouponError;
        else
            message = ScriptLocalization.CouponRewardsReceived;

        if (isError)
            verifyCouponCodeStatusLabel.color = errorColor;
        else
        {
            verifyCouponCodeStatusLabel.color = successColor;

            //Show rewards
            var animation = TweenAlpha.Begin(rewardDisplay.cachedGameObject, 0.3f, 1, 0);
            animation.method = UITweener.Method.EaseIn;
        }

        verifyCouponCodeStatusLabel.text = message;
        verifyCouponCodeStatusLabel.alpha = 1;

        // The fade-out timer is started only after the fade-in tween finishes, so the badge stays
        // visible before it fades.
        var t = new Timer(3f, false, () =>
        {
            var verifyStatusX = TweenAlpha.Begin(verifyCouponCodeStatus.cachedGameObject, 0.3f, 0, 0);
            verifyStatusX.method = UITweener.Method.EaseOut;
        });

        EventDelegate.Set(verifyStatus.onFinished, () =>
        {
            StartCoroutine(t.Start());
            t.Stop();
        });
    }
}
