/*
 * Shows which alliance permissions a rank has by setting each permission sprite to the check or
 * the cross sprite. Set applies a fixed table for ranks 1 to 5. Any other value only hides
 * rank5Demote and leaves every sprite as it was. Rank 5 also shows rank5Demote and sets the
 * adviser sprite from the user's player side.
 */
using UnityEngine;

public class UIAllianceRankDescription : MonoBehaviour
{
    public UISprite promoteMembers;
    public UISprite demoteMembers;
    public UISprite kickMembers;
    public UISprite privateMessaging;
    public UISprite transferLeadership;
    public UISprite changeAllianceStatus;
    public UISprite goToUser;
    public UISprite viewLoginActivity;
    public UISprite inviteNewMembers;
    public UISprite approveApplications;

    public GameObject rank5Demote;

    public UISprite adviser;

    /// <summary>
    /// The sprite names SetAccess uses for granted and denied permissions.
    /// </summary>
    string accessGranted = "mark_check";
    string accessNonGranted = "mark_x";

    public void Set (uint rank)
    {
   
        //Default value
        rank5Demote.SetActive(false);
		
        //First decision point
        if (rank == 5)
        {
            SetAccess(promoteMembers, true);
            SetAccess(demoteMembers, true);
            SetAccess(kickMembers, true);
            SetAccess(privateMessaging, true);
            SetAccess(transferLeadership, true);
            SetAccess(goToUser, true);
            SetAccess(changeAllianceStatus, true);
            SetAccess(viewLoginActivity, true);
            SetAccess(inviteNewMembers, true);
            SetAccess(approveApplications, true);
            rank5Demote.SetActive(true);

            // The sprite name is built from the player side as an integer, so side 2 gives
            // "2_advisor_circle". It is only set for rank 5.
            adviser.spriteName = (int)Game.Instance.User.PlayerSide + "_advisor_circle";
        }
        else if (rank == 4)
        {

            // Rank 4 matches rank 5 except that transferring leadership is denied.
            SetAccess(promoteMembers, true);
            SetAccess(demoteMembers, true);
            SetAccess(kickMembers, true);
            SetAccess(privateMessaging, true);
            SetAccess(transferLeadership, false);
            SetAccess(goToUser, true);
            SetAccess(changeAllianceStatus, true);
            SetAccess(viewLoginActivity, true);
            SetAccess(inviteNewMembers, true);
            SetAccess(approveApplications, true);

        }
        else if (rank == 3)
        {
            // Rank 3 keeps promote, demote, private messaging and go-to-user, and loses everything
            // else.
            SetAccess(promoteMembers, true);
            SetAccess(demoteMembers, true);
            SetAccess(kickMembers, false);
            SetAccess(privateMessaging, true);
            SetAccess(transferLeadership, false);
            SetAccess(goToUser, true);
            SetAccess(changeAllianceStatus, false);
            SetAccess(viewLoginActivity, false);
            SetAccess(inviteNewMembers, false);
            SetAccess(approveApplications, false);

        }
        else if (rank == 2)
        {
            // Ranks 2 and 1 share the same table: private messaging is the only permission
            // granted.
            SetAccess(promoteMembers, false);
            SetAccess(demoteMembers, false);
            SetAccess(kickMembers, false);
            SetAccess(privateMessaging, true);
            SetAccess(transferLeadership, false);
            SetAccess(goToUser, false);
            SetAccess(changeAllianceStatus, false);
            SetAccess(viewLoginActivity, false);
            SetAccess(inviteNewMembers, false);
            SetAccess(approveApplications, false);

        }
        else if (rank == 1)
        {
            SetAccess(promoteMembers, false);
            SetAccess(demoteMembers, false);
            SetAccess(kickMembers, false);
            SetAccess(privateMessaging, true);
            SetAccess(transferLeadership, false);
            SetAccess(goToUser, false);
            SetAccess(changeAllianceStatus, false);
            SetAccess(viewLoginActivity, false);
            SetAccess(inviteNewMembers, false);
            SetAccess(approveApplications, false);

        }
    }

    /// <summary>
    /// Swaps the sprite's name only; the sprite's object stays active in both cases.
    /// </summary>
    public void SetAccess(UISprite right, bool hasAccess)
    {
        if (hasAccess)
        {
            right.spriteName = accessGranted;
        }
        else
        {
            right.spriteName = accessNonGranted;
        }
    }
}
