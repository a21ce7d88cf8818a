/*
 * Shows one player in a referral list; Set stores the id and display name, and the mail button
 * opens a composer addressed to that player.
 */
using UnityEngine;

public class UIReferralListing : MonoBehaviour
{
	public UILabel playerName;
	public UILabel castleLevel;
	public UIButton mailButton;
	
	private int userID;
	private string completePlayerName;
	
	public void Set (string _playerName, string _allianceAcronym, int _userID, int _castleLevel)
	{
		userID = _userID;
		// For example, acronym "ABC" and name "Bob" give "<ABC>Bob"; an empty acronym leaves the
		// name bare.
		completePlayerName = (string.IsNullOrEmpty (_allianceAcronym) ? string.Empty :  "<" + _allianceAcronym + ">") + _playerName;
		playerName.text = completePlayerName;
		castleLevel.text = "Castle Level: " + _castleLevel;
		name = _userID.ToString ();
	}
	
	void Start ()
	{
		EventDelegate.Set (mailButton.onClick, SendMail);
	}
	
	public void SendMail ()
	{
		DestinationUser recipient = new DestinationUser (userID, completePlayerName);
		GameManager.Instance.ComposeMessage (recipient, false);
	}
}
