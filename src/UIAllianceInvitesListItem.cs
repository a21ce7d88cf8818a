using System;
using System.Globalization;
using I2.Loc;
using SimpleJson;
using UnityEngine;

public class UIAllianceInvitesListItem : MonoBehaviour {
	public UILabel playerName;

	[Header("Player details")]
	public UILabel powerLabel;

	public UILabel troopsDestroyedLabel;
	public UILabel frontLabel;
	public UILabel coordinatesLabel;

	[Header("Invitation details")]
	public GameObject invitationDetails;

	public UILabel expiresAtLabel;
	public UILabel invitedByLabel;

	[Header("Buttons")]
	public UIButton inviteButton;

	public UILabel inviteButtonLabel;
	public UIButton rejectButton;

	private DateTime inviteExpireTime;

	public int Id { get; private set; }

	public int InviterId { get; private set; }

	public int CoordX { get; private set; }
	public int CoordY { get; private set; }
	public int CoordK { get; private set; }
	public int Coord1D { get; private set; }

	public DateTime ExpireDate { get; private set; }

	public void Set(JSONNode json) {
		object obj;

		if (json.TryGetValue("id", out obj)) {
			Id = ConvertJson.ToInt32(obj);
		}

		if (json.TryGetValue("name", out obj)) {
			playerName.text = ScriptLocalization.LordOfPlayerName + ": " + ConvertJson.ToString(obj);
		}

		if (json.TryGetValue("power", out obj)) {
			powerLabel.text = ScriptLocalization.Power + ": " + Utils.FormatNumber(ConvertJson.ToInt32(obj));
		}

		if (json.TryGetValue("troopsDestroyed", out obj)) {
			troopsDestroyedLabel.text = ScriptLocalization.Kills + ": " + Utils.FormatNumber(ConvertJson.ToInt32(obj));
		}

		if (json.TryGetValue("coordinates", out obj)) {
			HandleCoordinates(ConvertJson.ToInt32(obj));
		}

		//handle different states (sent invites and received invites)
		// If alliance_member_name key is present, then the opened UI is for the outbound invites list
		if (json.TryGetValue("alliance_member_name", out obj)) {
			// Show the element with the date by when the invite will expire
			NGUITools.SetActive(invitationDetails, true);

			//handle buttons
			EventDelegate.Set(inviteButton.onClick, ResendInvite);
			EventDelegate.Set(rejectButton.onClick, CancelSentInvite);

			// Set the date that will be shown in the UI
			object expireAt;
			if (json.TryGetValue("expireAt", out expireAt)) {
				var inviteDateString = ConvertJson.ToString(expireAt);

				// Parse the full date, e.g. 2018-09-21T12:17:46.000Z
				DateTime result;
				if (DateTime.TryParseExact(inviteDateString, "yyyy-MM-dd'T'HH:mm:ss.fff'Z'",
					CultureInfo.InvariantCulture,
					DateTimeStyles.AdjustToUniversal | DateTimeStyles.AssumeUniversal, out result)) {
					ExpireDate = result;
					StartTimer();
				}
			}

			inviteButtonLabel.text = ScriptLocalization.AllianceInviteAgainButton;
			invitedByLabel.text = ScriptLocalization.AllianceNameOfInviter.Replace("{PLAYER_NAME}",
				ConvertJson.ToString(obj));
		}
		else {
			// Else, the UI shows the received list

			inviteButtonLabel.text = ScriptLocalization.AllianceAcceptButton;

			// Hide the date that shows when the invitation will expire, since it doesn't make sense in this UI
			NGUITools.SetActive(invitationDetails, false);

			//handle buttons
			EventDelegate.Set(inviteButton.onClick, AcceptApplication);
			EventDelegate.Set(rejectButton.onClick, RejectApplication);
		}

		//alliance_member_id
		if (json.TryGetValue("alliance_member_id", out obj)) {
			InviterId = ConvertJson.ToInt32(obj);
		}
	}

	void StartTimer() {
		inviteExpireTime = ExpireDate;

		CancelInvoke("UpdateTimer");
		InvokeRepeating("UpdateTimer", 0.001f, 1f);
	}

	void UpdateTimer() {
		var serverTimeInUtc = DateTime.UtcNow + Game.Instance.TimeOffset;
		var remainingTime = inviteExpireTime - serverTimeInUtc;

		if (remainingTime.TotalSeconds <= 0) {
			// Notify the player that the invite has expired
			expiresAtLabel.text = ScriptLocalization.ExpiredGoldGift;
		}
		else {
			expiresAtLabel.text = ScriptLocalization.AllianceInvitationTimer.Replace("{TIME}",
				"\n" + Utils.FormatTime((float) remainingTime.TotalSeconds));
		}
	}

	void HandleCoordinates(int coordinates1D) {
		Coord1D = coordinates1D;

		//Coordinates to Vector2
		var gridCoordinates = Game.Instance.Kingdoms.GetGridPostionAsVector2(coordinates1D);
		//Vector2 to XYK:
		var displayCoordinates = Game.Instance.Kingdoms.GetDisplayCoordinatesWithKingdomVector(gridCoordinates);

		CoordX = (int) displayCoordinates.x;
		CoordY = (int) displayCoordinates.y;
		CoordK = (int) displayCoordinates.z;

		frontLabel.text = ScriptLocalization.Kingdom + ": " + CoordK;
		coordinatesLabel.text = ScriptLocalization.KingdomCoord + ": X: " + CoordX + " Y: " + CoordY;
	}

	public void SeeOnMap() {
		GameManager.Instance.GoToMapCoordinates(CoordX, CoordY, CoordK);
	}

	void AcceptApplication() {
		GameManager.Instance.AllianceMemberActions("accept", Id);
	}


	void ResendInvite() {
		GameManager.Instance.AllianceMemberActions("invite", Id);
	}

	void RejectApplication() {
		GameManager.Instance.AllianceMemberActions("reject", Id);
	}

	void CancelSentInvite() {
		GameManager.Instance.AllianceMemberActions("cancel", Id);
	}
}
