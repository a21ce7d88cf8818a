/*
 * Runs the refer-a-friend panel: it shows the player's own referral code, builds an invite message
 * to share, accepts a friend's code and lists the rewards for reaching castle level 5. Start binds
 * the button and input callbacks and builds the reward rows once. OnEnable refreshes the texts and
 * picks the referrer or no-referrer view each time the panel opens. Submitting a code runs
 * ISetReferrer as a coroutine, and its response drives ShowFriendReferralStatus. The gold text
 * built for the reward list is kept in goldRewardValue, which UIReferralsList reads.
 */
using UnityEngine;
using System.Collections;

public class UIReferAFriend : MonoBehaviour
{
	#region Share Buttons
	[Header("Share Buttons")]
	public UIButton shareButton;
	public GameObject noReferrerState;
	public GameObject withReferrerState;
	/// <summary>
	/// Filled in OnEnable from the referrer's JSON details, and visible only inside
	/// withReferrerState.
	/// </summary>
	public UIReferralListing referrerState;
	#endregion

	#region Referral Code
	[Header("Referral Code")]
	public UILabel referralCode;
	public UIButton copyCode;
	public UISprite copyConfirmation;
	#endregion

	#region Enter Friend Referral Code
	[Header("Enter Friend Referral Code")]
	public UIInput friendReferralCode;
	public UIButton verifyCode;
	public UISprite friendReferralCodeStatus;
	public UILabel friendReferralCodeStatusLabel;
	public UILabel friendReferralInfo;
	/// <summary>
	/// successColor tints the status label after a verified code, and errorColor tints it after a
	/// failed one.
	/// </summary>
	public Color successColor, errorColor;
	#endregion

	#region Castle Level 5 Rewards
	[Header("Castle Level 5 Rewards")]
	public UIGrid rewardGrid;
	public GameObject rewardPrefab;
	public GameObject rewardDisplay;
	public UILabel rewardTitle;
	[HideInInspector]
	public string goldRewardValue;
	#endregion

	const string m_URL = "http://m.onelink.me/ONELINK_ID";
	/// <summary>
	/// Rebuilt in OnEnable so it follows the current language and referral code; ShareMessage sends
	/// it unchanged.
	/// </summary>
	string m_shareMessage = string.Empty;

	#region Events

	/// <summary>
	/// EventDelegate.Set replaces any delegates already on each list, so each control ends up with
	/// exactly one handler.
	/// </summary>
	void Start ()
	{
		EventDelegate.Set (shareButton.onClick, ShareMessage);
		EventDelegate.Set (verifyCode.onClick, SetReferrer);
		EventDelegate.Set (friendReferralCode.onChange, CheckInput);
		EventDelegate.Set (copyCode.onClick, CopyCodeToClipboard);

		// The subtitle quotes the referral gold for level 1, turned into text before it is
		// substituted.
		ShowFriendReferralInfo (Game.Instance.GetReferalGoldForLevel (1).ToString ());
		// Reward rows are added here rather than in OnEnable, so reopening the panel does not
		// stack duplicate rows.
		ShowCastleLevelRewards (5);

	}

	void ShareMessage ()
	{
		// Only the message text is shared, with an html MIME type; the other arguments are left
		// empty.
		NativeShare.Share (m_shareMessage, string.Empty, string.Empty, string.Empty, "text/html", true, string.Empty);
	}

	#endregion

	#region Show Info

	void ShowFriendReferralInfo (string goldAmount)
	{
		// For example, if the subtitle were "Get {GOLD_AMOUNT}" and goldAmount were "500", the
		// label would read "Get 500", a space, then the localized gold word.
		friendReferralInfo.text = string.Format ("{0} {1}", I2.Loc.ScriptLocalization.FriendIDSubtitle.Replace ("{GOLD_AMOUNT}", goldAmount), I2.Loc.ScriptLocalization.Gold);
	}

	#endregion

	void OnEnable ()
	{
		// The level is fixed at "5" to match the ShowCastleLevelRewards(5) call in Start.
		rewardTitle.text = I2.Loc.ScriptLocalization.CastleRewardsTitle.Replace ("{LEVEL}", "5");

		// The invite's gold amount comes from Utils.FormatNumber followed by the literal text "
		// Gold".
		m_shareMessage = I2.Loc.ScriptLocalization.InviteMessage.Replace ("{REFERRAL_CODE}", Game.Instance.ReferralCode).Replace ("{GOLD_AMOUNT}", Utils.FormatNumber ((long)Game.Instance.GoldRewardInvite) + " Gold");
		// A non-null ReferrerDetails means a referrer is already set. Its name, alliance acronym,
		// id and castle level fill referrerState, and the with-referrer view replaces the
		// no-referrer one.
		if (Game.Instance.ReferrerDetails != null) {
			SimpleJson.JSONNode data = Game.Instance.ReferrerDetails;
			// In the referrer details the castle level is nested under a "castle" object.
			int castleLevel = ConvertJson.ToInt32 (data.GetValue ("castle").GetValue ("level"));
			
			referrerState.Set (ConvertJson.ToString (data.GetValue ("name")),
				ConvertJson.ToString (data.GetValue ("allianceAcronym")),
				ConvertJson.ToInt32 (data.GetValue ("id")),
				castleLevel);
			
			NGUITools.SetActive (noReferrerState, false);
			NGUITools.SetActive (withReferrerState, true);
		} else {
			NGUITools.SetActive (noReferrerState, true);
			NGUITools.SetActive (withReferrerState, false);
		}

		referralCode.text = Game.Instance.ReferralCode;
		// The status and copy confirmation start hidden; their tweens fade them in later.
		friendReferralCodeStatus.alpha = 0;
		copyConfirmation.alpha = 0;
		// Brings the verify button in line with whatever the input holds when the panel opens.
		CheckInput ();
	}

	/// <summary>
	/// Runs on every input change. Empty input disables verify; otherwise the text is forced to
	/// upper case, so "ab12" becomes "AB12".
	/// </summary>
	void CheckInput ()
	{
		if (string.IsNullOrEmpty (friendReferralCode.value)) {
			verifyCode.isEnabled = false;
		} else {
			verifyCode.isEnabled = true;
			friendReferralCode.value = friendReferralCode.value.ToUpper ();
		}
	}

	#region Castle Level Rewards

	/// <summary>
	/// Does nothing if ReferralRewards has no entry for the level. Otherwise a gold row comes
	/// first, with multiplier "1x" and the "gold_s" sprite, followed by one row per entry in
	/// "items" when that value is a JSON array.
	/// </summary>
	void ShowCastleLevelRewards (uint level)
	{
		SimpleJson.JSONNode reward;
		if (Game.Instance.ReferralRewards.TryGetValue (level, out reward)) {
			SimpleJson.JSONArray items = reward.GetValue ("items") as SimpleJson.JSONArray;
			uint gold = ConvertJson.ToUInt32 (reward.GetValue ("gold"));
			UIGameEventPrizeListing goldRow = AddRewardRow ();
			string goldValue = Utils.FormatNumber ((long)gold) + " " + I2.Loc.ScriptLocalization.Gold;
			goldRow.itemName.text = goldValue;
			goldRow.multiplierLabel.text = "1" + "x";
			goldRow.icon.spriteName = "gold_s";
			goldRewardValue = goldValue;
			if (items != null) {
				int count = 0;
				foreach (SimpleJson.JSONNode item in items) {
					count++;
					UIGameEventPrizeListing row = AddRewardRow (item);
					
					// Only the final item row hides its border; with three items, only the third
					// row's border is switched off.
					if (count == items.Count) {
						NGUITools.SetActive (row.border, false);
					}
				}
			}
		}
	}

	#endregion

	/// <summary>
	/// Rows without an item are filled in by the caller, as the gold row is. Each row is stretched
	/// across rewardDisplay with a 20-unit inset on each side.
	/// </summary>
	UIGameEventPrizeListing AddRewardRow (SimpleJson.JSONNode item = null)
	{
		GameObject child = NGUITools.AddChild (rewardGrid.gameObject, rewardPrefab);
		UIWidget widget = child.GetComponent<UIWidget> ();
		UIGameEventPrizeListing prize = child.GetComponent<UIGameEventPrizeListing> ();
		if (item != null) {
			prize.SetItem (item);
		}
		widget.leftAnchor.target = rewardDisplay.transform;
		widget.rightAnchor.target = rewardDisplay.transform;
		widget.leftAnchor.absolute = 20;
		widget.rightAnchor.absolute = -20;
		// Applies the new anchor targets and offsets at once.
		widget.ResetAndUpdateAnchors ();
		return prize;
	}

	public void SetReferrer ()
	{
		StartCoroutine (ISetReferrer ());
	}

	public IEnumerator ISetReferrer ()
	{
		// The code is read before the request starts, so edits made while waiting do not change
		// what is sent.
		string referrerCode = friendReferralCode.value;
		Response response = new Response ();
		// Waits for the request coroutine to fill response.
		yield return StartCoroutine (RequestManager.Instance.SetReferrer (response, referrerCode));
		
		// Only the ERROR code counts as a failure; any other code is treated as success. On
		// failure, response.Message goes to the error lookup.
		if (response.Code == (int)Response.ResponseCode.ERROR) {
			ShowFriendReferralStatus (true, response.Message);
		} else {
			ShowFriendReferralStatus ();
		}
	}

	#region Friend Referral Status

	/// <summary>
	/// Fades the status sprite in over 0.3 s, then sets the label text and color. After a success
	/// it also locks the verify button and the input, so no second code can be submitted. A 3 s
	/// Timer, whose callback fades the status back out, is handed to a coroutine once the fade-in
	/// finishes.
	/// </summary>
	void ShowFriendReferralStatus (bool isError = false, SimpleJson.JSONNode errorMessage = null)
	{
		TweenAlpha tweenAlpha = TweenAlpha.Begin (friendReferralCodeStatus.cachedGameObject, 0.3f, 1f, 0f);
		tweenAlpha.method = UITweener.Method.EaseIn;
		
		string displayText;
		if (isError) {
			displayText = GetLocalizationForErrorMessage (errorMessage);
			friendReferralCodeStatusLabel.color = errorColor;
		} else {
			displayText = I2.Loc.ScriptLocalization.ReferralIDVerified;
			friendReferralCodeStatusLabel.color = successColor;

			// disable referral input
			verifyCode.isEnabled = false;
			// Disabling the collider as well as isEnabled keeps clicks from reaching the button.
			verifyCode.GetComponent<Collider>().enabled = false;
			friendReferralCode.enabled = false;
		}
		
		friendReferralCodeStatusLabel.text = displayText;
		friendReferralCodeStatusLabel.alpha = 1f;
		
		Timer t = new Timer (3f, false, () => {
			TweenAlpha tAlpha = TweenAlpha.Begin (friendReferralCodeStatus.cachedGameObject, 0.3f, 0f, 0f);
			tAlpha.method = UITweener.Method.EaseOut;
		});
		
		EventDelegate.Set (tweenAlpha.onFinished, () => {
			StartCoroutine (t.Start ());
			t.Stop ();
		});
	}

	/// <summary>
	/// A null message gives the generic ReferralIDError text. Otherwise "errorMessage" is matched
	/// exactly and case-sensitively against two known server strings, and anything else falls back
	/// to the generic text.
	/// </summary>
	string GetLocalizationForErrorMessage (SimpleJson.JSONNode message = null)
	{
		if (message == null) {
			return ((message = I2.Loc.ScriptLocalization.ReferralIDError));
		}

		switch (ConvertJson.ToString (message.GetValue ("errorMessage"))) {
		case "max number of referrals reached":
			return I2.Loc.ScriptLocalization.MaxReferralsReachedError;
		case "User cannot refer himself":
			return I2.Loc.ScriptLocalization.HimselfReferralError;
		default:
			return I2.Loc.ScriptLocalization.ReferralIDError;
		}
	}

	#endregion

	/// <summary>
	/// Copies the player's own code, fades the confirmation in over 0.5 s and, once that finishes,
	/// fades it out over 0.5 s.
	/// </summary>
	public void CopyCodeToClipboard ()
	{
		UniPasteBoard.SetClipBoardString (Game.Instance.ReferralCode);
		TweenAlpha tA = TweenAlpha.Begin (copyConfirmation.cachedGameObject, 0.5f, 1f, 0f);
		tA.method = UITweener.Method.EaseIn;

		EventDelegate.Set (tA.onFinished, () => {
			TweenAlpha ta = TweenAlpha.Begin (copyConfirmation.cachedGameObject, 0.5f, 0f, 0f);
			ta.method = UITweener.Method.EaseOut;
		});
	}


}
