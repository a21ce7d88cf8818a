/*
 * Shows how full the embassy at a target tile is and lets the user open the reinforcement window
 * for it. ShowReinforceModal stores the target before asking UIModal to show the modal, so the
 * embassy check started in OnEnable runs with these coordinates. The check result decides whether
 * the send button is enabled and which state object is shown.
 */
using UnityEngine;
using System.Collections;


public class UIReinforceStatusModal : MonoBehaviour
{
    public UIProgressBar progressBar;
    public UILabel progressBarLabel;
    public UIButton sendReinforcementsButton;
    public GameObject noEmbassyState;
    public GameObject embassyState;

    private Vector2 targetCoordinates;
    private uint targetEmbasyCapacity;

    void OnEnable()
    {       
        // The button stays disabled until the embassy check succeeds; a non-200 response leaves it
        // disabled and both state objects untouched.
        sendReinforcementsButton.isEnabled = false;
        StartCoroutine(CheckTargetEmbassy());
    }

    public void ShowReinforceModal(Vector2 _targetCoordinates)
    {
        targetCoordinates = _targetCoordinates;
        UIModal.Instance.HideExistingAndShow(GameManager.Instance.uiModals.reinforceStatusModal.gameObject, 0);
    }

    void Start()
    {
        EventDelegate.Add(sendReinforcementsButton.onClick, ShowSendReinforcementsWindow);
    }

    public void ShowSendReinforcementsWindow()
    {
        MilitaryManager.ShowReinforceWindow(targetCoordinates, targetEmbasyCapacity);
    }

    IEnumerator CheckTargetEmbassy()
    {
        Response response = new Response();
        // Coordinates are truncated to unsigned integers for the request.
        yield return StartCoroutine(RequestManager.Instance.CheckTargetEmbassy((uint)targetCoordinates.x,(uint)targetCoordinates.y, response));
        if (response.Code == 200)
        {
            SimpleJson.JSONNode message = response.Message;
            EmbassyBuildingDetails embassy = new EmbassyBuildingDetails(message);
            if (embassy.Level > 0)
            {
                sendReinforcementsButton.isEnabled = true;
                // Fraction of capacity already filled, e.g. 300 received out of 1200 gives 0.25.
                progressBar.value = (float)embassy.TotalReinforcementsReceived / (float)embassy.TroopCapacity;
                progressBarLabel.text = Utils.FormatNumber(embassy.TotalReinforcementsReceived) + " / " + Utils.FormatNumber(embassy.TroopCapacity);
                // Capacity is stored so that ShowSendReinforcementsWindow can pass it on.
                targetEmbasyCapacity = embassy.TroopCapacity;
                NGUITools.SetActive(noEmbassyState, false);
                NGUITools.SetActive(embassyState, true);
            }
            else
            {
                sendReinforcementsButton.isEnabled = false;
                NGUITools.SetActive(noEmbassyState, true);
                NGUITools.SetActive(embassyState, false);
            }
        }
        yield return null;
    }
}
