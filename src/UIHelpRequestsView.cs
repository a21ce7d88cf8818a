/*
 * Lists help requests in a scrollable grid while the panel is active and keeps an alliance-points
 * bar current. OnEnable subscribes to GameManager's refresh events and builds the list, and
 * OnDisable unsubscribes and empties the grid. Each rebuild clears the rows, waits a frame, then
 * creates one UIHelpRequest row per record from both UserHelpRequests and getHelpRequests.
 * HelpAllUsers sends every pending request at once, then clears the stored list and rebuilds.
 */
using UnityEngine;
using SimpleJson;
using System.Collections;

public class UIHelpRequestsView : MonoBehaviour {

    public UIGrid grid;
    public GameObject prefab;
    public UIScrollView scrollView;
    public GameObject NoUsersToHelpContainer;
    public UIProgressBar alliancePointsProgressBar;
    public UILabel alliancePointsLabel;
    int alliancePointsLimit = 10000; //Default value for maximum alliance points that can be earned

    void OnEnable()
    {
        // Alphabetic sorting makes the row names "1" and "2" set by UIHelpRequest put the player's
        // own requests first.
        grid.sorting = UIGrid.Sorting.Alphabetic;
        UpdateView();

        GameManager.UpdateHelpRequestsView += UpdateView;
        GameManager.UpdateAlliancePoints += OnRefreshAlliancePoints;
        UpdateAlliancePoints();

        grid.Reposition();
    }

    void UpdateView() { 
        // The coroutine is started only while the object is active, because Unity cannot start
        // coroutines on an inactive GameObject.
        if(gameObject.activeSelf) {
            StartCoroutine(IUpdateView());
        }
    }

    void UpdateAlliancePoints() {
        // Above the limit, the label and bar keep their last values. Below it, 2500 points against
        // 10000 give a bar at 0.25.
        if(Game.Instance.HelpAlliancePoints <= alliancePointsLimit) {
            alliancePointsLabel.text = I2.Loc.ScriptLocalization.DailyLoyaltyPoints + ": " + Utils.FormatNumber(Game.Instance.HelpAlliancePoints) + "/" + Utils.FormatNumber(alliancePointsLimit);
            alliancePointsProgressBar.value = (float)Game.Instance.HelpAlliancePoints / alliancePointsLimit;
        }
    }

    void OnRefreshAlliancePoints() {
        UpdateAlliancePoints();
    }

    IEnumerator IUpdateView() {
        ClearList();

        // Waiting to the end of the frame lets the rows destroyed by ClearList finish going before
        // new rows are added.
        yield return new WaitForEndOfFrame();

        JSONArray array = Game.Instance.UserHelpRequests;
        foreach (JSONNode o in array)
        {
            GameObject go = NGUITools.AddChild(grid.gameObject, prefab);
            UIWidget widget = go.GetComponent<UIWidget>();
            // Each row is anchored left and right to the scroll view so it spans the view's full
            // width.
            widget.leftAnchor.target = scrollView.transform;
            widget.leftAnchor.absolute = 0;
            widget.rightAnchor.target = scrollView.transform;
            widget.rightAnchor.absolute = 0;
            widget.ResetAndUpdateAnchors();

            var helpReq = go.GetComponent<UIHelpRequest>();
            helpReq.Set(o, grid);
        }

        array = Game.Instance.getHelpRequests();
        foreach (JSONNode o in array)
        {
            GameObject go = NGUITools.AddChild(grid.gameObject, prefab);
            UIWidget widget = go.GetComponent<UIWidget>();
            widget.leftAnchor.target = scrollView.transform;
            widget.leftAnchor.absolute = 0;
            widget.rightAnchor.target = scrollView.transform;
            widget.rightAnchor.absolute = 0;
            widget.ResetAndUpdateAnchors();

            var helpReq = go.GetComponent<UIHelpRequest>();
            helpReq.Set(o, grid);
        }

        scrollView.ResetPosition();
        scrollView.SetDragAmount(0, 0, false);
        grid.Reposition();
        
        // array now holds only the getHelpRequests list, so that list alone decides whether the
        // empty-list placeholder shows.
        if(array.Count == 0) NGUITools.SetActive(NoUsersToHelpContainer, true);
        else NGUITools.SetActive(NoUsersToHelpContainer, false);
    }

    void OnDisable()
    {
        GameManager.UpdateHelpRequestsView -= UpdateView;
        GameManager.UpdateAlliancePoints -= OnRefreshAlliancePoints;
        ClearList();
    }

    private void ClearList()
    {
        // The loop relies on each destroyed child leaving the grid's children at once, since the
        // child count would otherwise never fall.
        while (grid.transform.childCount > 0)
        {
            NGUITools.Destroy(grid.transform.GetChild(0));
        }
    }

    public void HelpAllUsers()
    {
        // Every pending request is sent in one call before the stored list is replaced with an
        // empty array.
        GameManager.Instance.HelpUsers(Game.Instance.getHelpRequests());
        var helpRequestsEmpty = new JSONArray();

        Game.Instance.setHelpsRequested(helpRequestsEmpty);

        ClearList();
        GameManager.Instance.uiComponents.helpAllButton.SetActive(false);

        // The rebuild still adds rows from UserHelpRequests, which this method leaves unchanged.
        UpdateView();
    }
}
