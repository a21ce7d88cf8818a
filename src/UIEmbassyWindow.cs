/*
 * Shows the embassy window, which can be in one of three views: no alliance, alliance but no
 * reinforcements, or a list of the reinforcements received. SetActiveView picks the view from
 * Game.Instance.EmbassyDetails and the user's alliance status. It runs on enable and also whenever
 * GameManager.UpdateReinforcements fires, since the handler is subscribed in OnEnable and removed
 * in OnDisable. The list is rebuilt from scratch each time from a JSON tree keyed first by troop
 * tier and then by troop type. Sending reinforcements home first asks for confirmation, then makes
 * the request, and on success releases the troops locally and redraws the window.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using SimpleJson;

public class UIEmbassyWindow : MonoBehaviour
{
    [Header("Components")]
    public UILabel troopCapacity;
    public UIButton sendReinforcementsHome;
    public UIButton moreInformation;

    [Header("Views")]
    public GameObject viewHolder;
    public GameObject activeReinforcementsView;
    public GameObject noReinforecementsView;
    public GameObject noAllianceView;

    [Header("Reinforcement View Components")]
    public GameObject troopPrefab;
    public UIGrid grid;
    public UIScrollView scrollView;

    private EmbassyBuildingDetails embassyDetails;

    void OnEnable ()
    {
        SetActiveView();

        // Subscribed after the first SetActiveView call so the window is drawn once on open and
        // then again on each reinforcement update until OnDisable removes the handler.
        GameManager.UpdateReinforcements += SetActiveView;
    }

    void OnDisable ()
    {
        // Rows are destroyed on close so the next open always rebuilds the list from current data.
        ClearList();

        GameManager.UpdateReinforcements -= SetActiveView;
    }

    void Awake ()
    {
        // Rows are ordered by this custom comparison whenever grid.Reposition runs at the end of
        // GetBuildingStatus.
        grid.onCustomSort = (Comparison<Transform>)Utils.SortByIdReversed;
    }

	void Start ()
	{
		EventDelegate.Add(sendReinforcementsHome.onClick, SendReinforcementsHome);
	}

    void SetActiveView ()
    {
        embassyDetails = Game.Instance.EmbassyDetails;
        bool isInAlliance = Game.Instance.User.IsInAlliance;

        // The send-home button, the info button and the capacity label are shown only for alliance
        // members, whichever view is picked below.
        NGUITools.SetActive(sendReinforcementsHome.gameObject, isInAlliance);
        NGUITools.SetActive(moreInformation.gameObject, isInAlliance);
        NGUITools.SetActive(troopCapacity.gameObject, isInAlliance);

        if (isInAlliance)
        {
			// Shows received and capacity totals, for example "<ReinforceCapacity>: 1,200 / 5,000"
			// if FormatNumber groups digits that way.
			troopCapacity.text = I2.Loc.ScriptLocalization.ReinforceCapacity + ": " + Utils.FormatNumber(embassyDetails.TotalReinforcementsReceived) + " / " + Utils.FormatNumber(embassyDetails.TroopCapacity);

            // switch between views
            if (embassyDetails.AreReinforcementsPresent)
            {
                sendReinforcementsHome.isEnabled = true;

                GetBuildingStatus();
            }
            else
            {
                ShowView(noReinforecementsView);

                sendReinforcementsHome.isEnabled = false;
            }
        }
        else
        {
            ShowView(noAllianceView);
        }
    }

    /// <summary>
    /// Hides every child of viewHolder and then shows the one given, so the views must be direct
    /// children of viewHolder to be hidden by the switch.
    /// </summary>
    void ShowView (GameObject view)
    {
        NGUITools.SetActiveChildren(viewHolder, false);

        NGUITools.SetActive(view, true);
    }

    /// <summary>
    /// Always removes child 0, so the loop relies on NGUITools.Destroy detaching the child at once
    /// so that childCount falls each pass.
    /// </summary>
    void ClearList ()
    {
        while (grid.transform.childCount > 0)
        {
            NGUITools.Destroy(grid.transform.GetChild(0).gameObject);
        }
    }

    /// <summary>
    /// Only the confirm callback starts the request; both buttons close the confirmation modal.
    /// </summary>
    public void SendReinforcementsHome ()
    {
		GameManager.Instance.uiModals.generalModalWithConfirmation.SetValues (() => {
			StartCoroutine (ISendReinforcementsHome ());
			GameManager.Instance.uiModals.generalModalWithConfirmation.CloseModal ();
		}, GameManager.Instance.uiModals.generalModalWithConfirmation.CloseModal, I2.Loc.ScriptLocalization.Notice, I2.Loc.ScriptLocalization.SendReinforcementsHomePopUpMessage, false);

		UIModal.Instance.Show (GameManager.Instance.uiModals.generalModalWithConfirmation.gameObject, 0f, true);
    }

    IEnumerator ISendReinforcementsHome ()
    {
        // The button stays disabled while the request is pending so it cannot be pressed again; it
        // is enabled again only if the request fails.
        sendReinforcementsHome.isEnabled = false;

        Response response = new Response();

        yield return StartCoroutine(RequestManager.Instance.SendReinforcementsHome(response));

        if (response.Code == 200)
        {
            // On success the troops are released in the local embassy data, so SetActiveView then
            // falls through to the no-reinforcements view without another server call.
            Game.Instance.EmbassyDetails.ReleaseTroops();

            SetActiveView();
        }
        else
        {
            UINotification.Instance.Show(I2.Loc.ScriptLocalization.ActionNotCompleted, I2.Loc.ScriptLocalization.PleaseTryAgainLater, "error_icon");

            sendReinforcementsHome.isEnabled = true;
        }

        yield return null;
    }

    /// <summary>
    /// Rebuilds the reinforcement list with one row per tier and type pair, then shows the list
    /// view.
    /// </summary>
    void GetBuildingStatus ()
    {
        ClearList();

        // Resets the scroll position to the start before the rows are rebuilt.
        scrollView.SetDragAmount(0, 0, false);

        byte tier;
        byte type;
        // The zebra flag runs across all rows, not per tier: three rows in any mix of tiers get
        // alphas 0.6, 0 and 0.6.
        bool zebraColor = true;

        foreach (KeyValuePair<string, JSONNode> item in embassyDetails.ReinforcementsReceived.NodesWithKeys)
        {
            // Outer keys are tier numbers as strings; Convert.ToByte throws if a key is not a
            // number from 0 to 255.
            tier = Convert.ToByte(item.Key);

            foreach (KeyValuePair<string, JSONNode> itemTroop in item.Value.NodesWithKeys)
            {
                type = ConvertJson.ToByte(itemTroop.Key);


                // creating the prefab
                GameObject troop = NGUITools.AddChild(grid.gameObject, troopPrefab);
                UITroopReinforcementListing troopListing = troop.GetComponent<UITroopReinforcementListing>();
                UIWidget widget = troop.GetComponent<UIWidget>();


                // zebra color
                if (zebraColor)
                {
                    troopListing.background.alpha = 0.6f;

                    zebraColor = false;
                }
                else
                {
                    troopListing.background.alpha = 0;

                    zebraColor = true;
                }


                // adding values to the prefab
                uint amount = ConvertJson.ToUInt32(itemTroop.Value);
                // The row object's name is set to the troop amount, for example "150".
                troop.name = amount.ToString();
                troopListing.troopName.text = TroopTypes.GetNameFromTierAndType(tier, type);
                troopListing.troopAmount.text = Utils.FormatNumber(amount);
                // The icon sprite name is built from tier and type, for example tier 2 type 3
                // gives "troop_tier_2_3", so the atlas needs a sprite for each pair that can
                // appear.
                troopListing.troopIcon.spriteName = "troop_tier_" + tier + "_" + type;


                // positioning the prefab
                widget.leftAnchor.target = scrollView.transform;
                widget.rightAnchor.target = scrollView.transform;
                widget.leftAnchor.absolute = 0;
                widget.rightAnchor.absolute = 0;
                widget.ResetAndUpdateAnchors();
            }
        }

        grid.Reposition();

        ShowView(activeReinforcementsView);
    }
}
