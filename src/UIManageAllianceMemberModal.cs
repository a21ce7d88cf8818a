/*
 * Shows the actions the local user can take on one alliance member and runs them. SetUser must be
 * called first: it stores the member and alliance that every action method reads, and enables
 * buttons by comparing the user's alliance rank and leadership with the member's rank. Kick and
 * leadership transfer go through the shared confirmation modal. A successful transfer refreshes
 * member and alliance data and listens for the updated alliance until this object is disabled.
 */
using UnityEngine;

public class UIManageAllianceMemberModal : MonoBehaviour 
{
    public UILabel userName;
    public UIButton goToButton;
    public UIButton giftButton;
    public UIButton messageButton;
    public UIButton promoteOrDemoteButton;
    public UIButton kickButton;
	public UIButton transferLeadership;

    private AllianceMember allianceMember;
	private Alliance alliance;

    public void SetUser(AllianceMember am, Alliance alliance)
    {
        allianceMember = am;
		this.alliance = alliance;
        userName.text = am.Name;


        // Every button is reset here so a reused modal keeps nothing from the previous member;
        // gift stays enabled in all cases, and with a null alliance or member it is the only
        // enabled button.
        goToButton.isEnabled = false;
        giftButton.isEnabled = true;
        messageButton.isEnabled = false;
        promoteOrDemoteButton.isEnabled = false;
        kickButton.isEnabled = false;
		transferLeadership.isEnabled = false;

        if (this.alliance != null && am != null)
        {
            
            //Message button state
            messageButton.isEnabled = true;

            //Promote or demote button state
            promoteOrDemoteButton.isEnabled = false;
			transferLeadership.isEnabled = false;
            // Promote/demote needs a rank above both the member's rank and 2, e.g. a rank 4 user
            // can manage a rank 3 member, while a rank 2 user never can.
            if (Game.Instance.User.AllianceRank > am.Rank && Game.Instance.User.AllianceRank > 2)
            {
                promoteOrDemoteButton.isEnabled = true;
            }
            
            //GoTo button state
            if (Game.Instance.User.AllianceRank >= 3)
            {
                goToButton.isEnabled = true;
            }

			//Kick button state
			if (this.alliance.LeaderId == Game.Instance.User.Id) 
			{
				kickButton.isEnabled = true;
				transferLeadership.isEnabled = true;
			} 
			else 
			{
				kickButton.isEnabled = false;
				if(Game.Instance.User.AllianceRank == 4 && am.Rank < 4)
				{
					kickButton.isEnabled = true;
				}
			}
        }
    }
    
    public void GoToUser()
    {
        // The member's real kingdom ID is converted to a display kingdom ID before navigating.
        GameManager.Instance.GoToMapCoordinates(allianceMember.DisplayX, allianceMember.DisplayY, Game.Instance.Kingdoms.GetDisplayKingdomId(allianceMember.RealK));
    }

    public void GiftUser()
    {
        GameManager.Instance.ShowComingSoonNotification();
    }

    public void MessageUser()
    {
        DestinationUser user = new DestinationUser(allianceMember.UserId, allianceMember.Name);
        GameManager.Instance.ComposeMessage(user, false);
    }

    public void PromoteOrDemoteUser()
    {
		
        // Unlike kick, this closes all open modals before showing the rank modal, because
        // HideExistingAndShow calls HideAll.
        GameManager.Instance.uiModals.changeAllianceUserRankModal.Set(allianceMember);

        UIModal.Instance.HideExistingAndShow(GameManager.Instance.uiModals.changeAllianceUserRankModal.gameObject, 0f);
    }

	public void KickUser()
	{

        GameManager.Instance.uiModals.generalModalWithConfirmation.SetValues(
            () =>
            {
                MetricsManagerHandler.Log_ActionCityView("Alliance", "Manage Members", "OK Confirm Kick User Button");
                GameManager.Instance.KickAllianceUser(allianceMember.UserId);
            },
            () =>
            {
                MetricsManagerHandler.Log_ActionCityView("Alliance", "Manage Members", "Cancel Confirm Kick User Button");
                GameManager.Instance.uiModals.generalModalWithConfirmation.CloseModal();
            }, 
            I2.Loc.ScriptLocalization.Kick, 
            I2.Loc.ScriptLocalization.KickUserPopUp,
            false);

        // Show stacks the confirmation on top of this modal instead of hiding it.
        UIModal.Instance.Show(GameManager.Instance.uiModals.generalModalWithConfirmation.gameObject, 0f);

    }

	public void TransferLeadershipToUser()
	{
        GameManager.Instance.uiModals.generalModalWithConfirmation.SetValues(
            () =>
            {
                // Rank 5 is requested for the target member; the callback's flag decides between
                // the success and failure messages.
                GameManager.Instance.SetAllianceUserRank(allianceMember.UserId, 5, (bool val) =>
                {
                    if (val)
                    {   
                        GameManager.Instance.ShowGeneralModal(I2.Loc.ScriptLocalization.LeadershipTransferSuccesful, string.Empty, I2.Loc.ScriptLocalization.LeadershipTransferedSuccesfulDescription, true);

                        GameManager.Instance.GetAllianceMembers();
                        // Subscribing before GetAlliance lets UpdateAlliance receive the refreshed
                        // alliance and store it as UIAllianceProfile.selectedAlliance; OnDisable
                        // removes the handler.
                        GameManager.UpdateAlliance += UpdateAlliance;
						GameManager.Instance.GetAlliance();
                    }
                    else
                    {
                        GameManager.Instance.ShowGeneralModal(I2.Loc.ScriptLocalization.LeadershipTransferFailed, string.Empty, I2.Loc.ScriptLocalization.LeadershipTransferedFailedDescription, true);
                    }
                });
            },
            () =>
            {
                GameManager.Instance.uiModals.generalModalWithConfirmation.CloseModal();
            }, 
            I2.Loc.ScriptLocalization.TransferLeadership, 
            I2.Loc.ScriptLocalization.TransferLeadership,
            false);

        UIModal.Instance.Show(GameManager.Instance.uiModals.generalModalWithConfirmation.gameObject, 0f);
	}

	private void UpdateAlliance(Alliance alliance)
	{
		UIAllianceProfile.selectedAlliance = alliance;
	}

	private void OnDisable()
	{
		GameManager.UpdateAlliance -= UpdateAlliance;
	}
}
