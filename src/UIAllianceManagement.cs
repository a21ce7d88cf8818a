/*
 * Shows and changes the open or closed status of the alliance held in
 * UIAllianceProfile.selectedAlliance through a toggle. Enabling syncs the toggle from that status.
 * Toggle changes start a coroutine that blocks the UI around the server request and does not read
 * its result.
 */
using System.Collections;
using UnityEngine;

public class UIAllianceManagement : MonoBehaviour
{
    public UIToggleButtons allianceStatusToggle;

    void Start()
    {   
        EventDelegate.Set(allianceStatusToggle.toggle.onChange, ToggleAllianceStatus);
    }

    void OnEnable()
    {
        this.allianceStatusToggle.toggle.value = isAllianceOpen();
        this.allianceStatusToggle.CheckState();

    }

    bool isAllianceOpen()
    {
        if (UIAllianceProfile.selectedAlliance.Status == "open")
        {
            return true;
        }
        return false;
    }

    public void ToggleAllianceStatus()
    {
        // Switching on sends "open" only when the alliance is not already open; switching off
        // always sends "closed".
        if (UIToggle.current.value)
        {
            if (!this.isAllianceOpen())
            {
                this.SetAllianceStatus("open");
            }
        }
        else
        {
            this.SetAllianceStatus("closed");
        }
    }

    public void SetAllianceStatus(string status)
    {
        StartCoroutine(ISetAllianceStatus(status));
    }

    IEnumerator ISetAllianceStatus(string status)
    {

        GameManager.Instance.BlockUI();

        Response response = new Response();

        yield return StartCoroutine(RequestManager.Instance.SetAllianceStatus(status, response));

        GameManager.Instance.UnBlockUI();
    }
}
