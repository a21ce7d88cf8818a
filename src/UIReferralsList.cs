/*
 * Lists the players this player has referred. The list is fetched from the server each time the
 * panel opens and destroyed when it closes. OnEnable shows a preloader and starts IGetReferrals.
 * The response either yields rows through DisplayReferrals or shows an error notification, and the
 * empty-list message, which includes UIReferAFriend's gold text, appears whenever no rows arrived.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class UIReferralsList : MonoBehaviour
{
	public UIGrid grid;
	public UIScrollView scrollView;
	public GameObject prefab;
	public GameObject preloader;
	public GameObject noReferrals;
	public UILabel noReferralsMessage;
	public UIReferAFriend uiReferAFriend;

	void Start ()
	{

		if (I2.Loc.LocalizationManager.IsRight2Left) {
			// In right-to-left languages the text goes through ApplyRTLfix before it is shown.
			noReferralsMessage.text = I2.Loc.LocalizationManager.ApplyRTLfix (I2.Loc.ScriptLocalization.Get ("NoReferralsText").Replace ("{GOLD_AMOUNT}", uiReferAFriend.goldRewardValue), 50);
		} else {
			noReferralsMessage.text = I2.Loc.ScriptLocalization.Get ("NoReferralsText").Replace ("{GOLD_AMOUNT}", uiReferAFriend.goldRewardValue);
		}
	}

	IEnumerator IGetReferrals ()
	{
		Response response = new Response ();
		SimpleJson.JSONArray referralsObject = null;
		// Waits for the request coroutine to fill response.
		yield return StartCoroutine (RequestManager.Instance.GetReferrals (response));
		
		if (response.Code == (int)Response.ResponseCode.ERROR) {
			UINotification.Instance.Show (I2.Loc.ScriptLocalization.ActionNotCompleted, I2.Loc.ScriptLocalization.PleaseTryAgainLater, "error_icon");
		} else {
			referralsObject = response.Message.GetValue ("referrals") as SimpleJson.JSONArray;
			if (referralsObject != null) {
				DisplayReferrals (referralsObject);
			}
		}

		// An error, a missing array and an empty array all show the noReferrals message.
		if (referralsObject != null && referralsObject.Count > 0) {
			NGUITools.SetActive (noReferrals, false);
		} else {
			NGUITools.SetActive (noReferrals, true);
		}

		// The preloader is hidden in every outcome.
		NGUITools.SetActive (preloader, false);
	}

	private void DisplayReferrals (SimpleJson.JSONArray obj)
	{
		foreach (SimpleJson.JSONNode item in obj) {
			GameObject child = NGUITools.AddChild (grid.gameObject, prefab);
			UIReferralListing listing = child.GetComponent<UIReferralListing> ();
			UIWidget widget = child.GetComponent<UIWidget> ();
			
			// Each row is stretched to the full scroll view width with no inset.
			widget.leftAnchor.target = scrollView.transform;
			widget.rightAnchor.target = scrollView.transform;
			widget.leftAnchor.absolute = 0;
			widget.rightAnchor.absolute = 0;
			widget.ResetAndUpdateAnchors ();
			
			// Here the castle level is read from a flat "castleLevel" key, not from a nested
			// "castle" object as in the referrer details.
			listing.Set (ConvertJson.ToString (item.GetValue ("name")),
				ConvertJson.ToString (item.GetValue ("allianceAcronym")),
				ConvertJson.ToInt32 (item.GetValue ("id")),
				ConvertJson.ToInt32 (item.GetValue ("castleLevel")));
		}

		grid.Reposition ();
	}

	void OnEnable ()
	{
		NGUITools.SetActive (preloader, true);
		StartCoroutine (IGetReferrals ());
	}

	void OnDisable ()
	{
		// Walks the children from last to first and destroys them, so the next OnEnable starts
		// with an empty grid.
		for (int i = grid.transform.childCount - 1; i >= 0; i--) {
			Destroy (grid.transform.GetChild (i).gameObject);
		}
	}
}
