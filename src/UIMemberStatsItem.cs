/*
 * Fills one row or header of the member lists from an AllianceMember and display strings. It also
 * caches the member's id, avatar, alliance status and alliance id for the click that opens the
 * user menu. Each widget is optional and set only when assigned, so one component serves several
 * prefabs.
 */
using UnityEngine;

public class UIMemberStatsItem : MonoBehaviour 
{
	public UILabel nameLabel;
	public UILabel valueLabel;
	public UISprite backgroundSprite;
	public UILabel lastSeenLabel;
	public UILabel rankLabel;
	public UIButton button;
	public UILabel buttonLabel;
	public UISprite avatar;
	public UISprite countryFlag;

	public int Rank;
	public AllianceMember allianceMember;
	private int      m_UserAvatar;
	private int      m_UserId;
	private int      m_UserAllianceId;
	private string   m_UserName;
	private string   m_UserAllianceStatus;

	private bool	 m_IsMemberStatsView;
	
	
	public void Set(AllianceMember am, string name, string value, int rankNo,  string lastSeen = "", string allianceStatus = "", bool isMemberStatsView = false)
	{
		Rank = rankNo;
		allianceMember = am;
		m_IsMemberStatsView = isMemberStatsView;
		
		if (countryFlag != null)
			countryFlag.spriteName = am.CountryCode;
		
		if (nameLabel != null)
			nameLabel.text = m_UserName = name;
		
		if (lastSeenLabel != null)
			lastSeenLabel.text = lastSeen;
		
		if (valueLabel != null)
			valueLabel.text = value;
		
		if (rankLabel != null)
			rankLabel.text = rankNo.ToString ();
		
		if (avatar != null)
			avatar.spriteName = "avatar_" + (int)Game.Instance.User.PlayerSide + "_" + am.AvatarId;

		// Rows built with a null member leave the cached fields unset, so their avatar of 0 makes
		// OnClick ignore them.
		if (allianceMember != null)
		{
			m_UserId			= allianceMember.UserId;
			m_UserAvatar		= allianceMember.AvatarId;
			m_UserAllianceStatus= allianceMember.AllianceStatus;
			m_UserAllianceId	= allianceMember.AllianceId;
			
			// The current user's own row has its button disabled.
			if (allianceMember != null && button != null && Game.Instance.User.Id == allianceMember.UserId)
				button.isEnabled = false;
		}
	}

	/// <summary>
	/// This shorter variant sets only name, flag and avatar; it leaves Rank and m_IsMemberStatsView
	/// as they were.
	/// </summary>
	public void Set(AllianceMember am)
	{
		allianceMember = am;
		
		if (countryFlag != null)
			countryFlag.spriteName = allianceMember.CountryCode;
		
		if (nameLabel != null)
			nameLabel.text = m_UserName = am.Name;
		
		if (avatar != null)
			avatar.spriteName = "avatar_" + (int)Game.Instance.User.PlayerSide + "_" + am.AvatarId;
		
		if (allianceMember != null)
		{
			m_UserId			= allianceMember.UserId;
			m_UserAvatar		= allianceMember.AvatarId;
			m_UserAllianceStatus= allianceMember.AllianceStatus;
			m_UserAllianceId	= allianceMember.AllianceId;

			if (allianceMember != null && button != null && Game.Instance.User.Id == allianceMember.UserId)
				button.isEnabled = false;
		}
	}

	public void ManageUser ()
	{
		GameManager.Instance.uiModals.manageAllianceMemberModal.SetUser (allianceMember, UIAllianceProfile.selectedAlliance);
		UIModal.Instance.Show (GameManager.Instance.uiModals.manageAllianceMemberModal.gameObject, 0f);
	}

	private void OnClick ()
	{
		// Opens the menu only for other users with a non-zero cached avatar, and passes
		// m_IsMemberStatsView through.
		if (m_UserId != Game.Instance.User.Id && m_UserAvatar != 0)
			GameManager.Instance.uiScripts.uiUserMenu.ShowUserMenu (m_UserAvatar, string.Empty, m_UserName, m_UserId, PlayerSide.None, m_UserAllianceStatus, m_UserAllianceId, m_IsMemberStatsView, string.Empty);	
	}
}
