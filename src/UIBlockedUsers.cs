/*
 * Lists the players in GameManager.blockedUsers as rows in a grid, showing a placeholder when
 * there are none. Rows are rebuilt on each enable and destroyed on disable, and a dictionary keyed
 * by user id lets the unblock event remove one row at a time while the list is open.
 */
using System.Collections.Generic;
using UnityEngine;

public class UIBlockedUsers : MonoBehaviour {
    public UIGrid grid;
    public GameObject blockedUserPrefab;
    public Transform anchorObject;
    public GameObject noBlockedUsersStatus;
    /// <summary>
    /// Maps each user id to its row; the map is replaced on disable so a later enable starts empty.
    /// </summary>
    Dictionary<int, GameObject> blockedUsersGo = new Dictionary<int, GameObject>();
    // Use this for initialization
    void OnEnable () {

        if (GameManager.Instance.blockedUsers.Count > 0) {
            NGUITools.SetActive(noBlockedUsersStatus, false);
        } else {
            NGUITools.SetActive(noBlockedUsersStatus, true);
        }

        foreach (KeyValuePair<int, BlockedUser> item in GameManager.Instance.blockedUsers) {
            GameObject clone = NGUITools.AddChild(grid.gameObject, blockedUserPrefab);
            UIWidget widget = clone.GetComponent<UIWidget>();

            UIBlockedUser uiBlockedUser = clone.GetComponent<UIBlockedUser>();
            uiBlockedUser.Set(item.Value.AllianceAcronym, item.Value.UserName, item.Value.UserId);
            clone.name = item.Value.UserName;

            // Rows are stretched to the anchor object's width with 20 units of inset on each side.
            widget.leftAnchor.target = anchorObject;
            widget.leftAnchor.absolute = 20;

            widget.rightAnchor.target = anchorObject;
            widget.rightAnchor.absolute = -20;

            widget.ResetAnchors();
            widget.UpdateAnchors();

            blockedUsersGo.Add(item.Value.UserId, clone);
        }
        grid.Reposition();

        // Subscribed while enabled and removed in OnDisable, so unblocks only touch rows that
        // exist.
        GameManager.UnblockUserEvent += OnUnblockUser;
    }
    void OnDisable () {

        // Rows are not destroyed while the game is shutting down.
        if (!GameManager.isShuttingDown) {
            for (int i = grid.gameObject.transform.childCount - 1; i >= 0; i--) {
                Destroy(grid.gameObject.transform.GetChild(i).gameObject);
            }
        }
        blockedUsersGo = new Dictionary<int, GameObject>();

        GameManager.UnblockUserEvent -= OnUnblockUser;
    }

    void OnUnblockUser(int userId) {
        NGUITools.Destroy(blockedUsersGo[userId]);
        blockedUsersGo.Remove(userId);
        // The placeholder comes back once the last row is removed.
        if (blockedUsersGo.Count == 0) {
            NGUITools.SetActive(noBlockedUsersStatus, true);
        }
        grid.Reposition();
    }
}
