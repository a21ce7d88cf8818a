using System;

using UnityEngine;
using System.Text.RegularExpressions;



public class UIUserMenu : MonoBehaviour
{
    private string m_AllianceAcronym = string.Empty;
    private string m_UserName;
    private string m_AllianceStatus;
    private int    m_AllianceId;
    private int    m_UserId;
    private string m_textToCopy;
    private bool m_IsMembersStatsWindow = false;

    public UISprite userAvatar;
    public UILabel userNameLabel;

    public UIButton blockUserButton;
    public UIButton unblockUserButton;
    public UIButton joinAllianceButton;
    public UIButton applyToAllianceButton;
    public UIButton inviteInAllianceButton;

    public void ShowUserMenu(int avatarId, string allianceAcronym, string userName, int userId, PlayerSide userSide = PlayerSide.None, string allianceStatus = "", int allianceId = 0, bool isMembersStatsWindow = false, string textToCopy = "")
    {
        m_UserName = userName;
        m_AllianceAcronym = allianceAcronym;
        m_UserId = userId;
        m_AllianceStatus = allianceStatus;
        
        if(allianceId != 0)
        {
            m_AllianceId = allianceId;
        }

        m_IsMembersStatsWindow = isMembersStatsWindow;

        if(string.IsNullOrEmpty(textToCopy) == false)
        {
            m_textToCopy = textToCopy;
        }

        this.userAvatar.spriteName = (int)userSide + "_avatar_" + avatarId;
        this.userNameLabel.text = (string.IsNullOrEmpty(m_AllianceAcronym) ? string.Empty : m_AllianceAcronym) + m_UserName;

        UIWindow.Show(GameManager.Instance.uiWindows.userMenuOverlay, false);
    }

    private void CheckBlockButtonState()
    {
        if (GameManager.Instance.CheckIfUserIsBlocked(m_UserId) == true)
        {
            NGUITools.SetActive(this.blockUserButton.gameObject, false);
            NGUITools.SetActive(this.unblockUserButton.gameObject, true);
        }
        else
        {
            NGUITools.SetActive(this.blockUserButton.gameObject, true);
            NGUITools.SetActive(this.unblockUserButton.gameObject, false);
        }

        if (Game.Instance.User.IsInAlliance == true || string.IsNullOrEmpty(m_AllianceAcronym) == true)
            this.joinAllianceButton.isEnabled = false;
        else
            this.joinAllianceButton.isEnabled = true;
    }

    void OnEnable()
    {
        CheckBlockButtonState();
        this.HandleJoinButton();

        GameManager.UnblockUserEvent += OnUnblockUser;
    }

    void OnDisable()
    {
        GameManager.UnblockUserEvent -= OnUnblockUser;
    }

    private void HandleJoinButton()
    {
        NGUITools.SetActive(this.joinAllianceButton.gameObject, false);
        NGUITools.SetActive(this.applyToAllianceButton.gameObject, false);
        NGUITools.SetActive(this.inviteInAllianceButton.gameObject, false);

        if (string.IsNullOrEmpty(m_AllianceAcronym) == true)
        {
            m_AllianceAcronym = this.GetAcronym(m_UserName);
            this.userNameLabel.text = m_UserName;
        }
        else
        {
            this.userNameLabel.text = m_AllianceAcronym + m_UserName;
        }

        if(m_IsMembersStatsWindow == true)
        {
            NGUITools.SetActive(this.joinAllianceButton.gameObject, true);
            this.joinAllianceButton.isEnabled = false;
        }
        else
        {
            bool mayInvite = Game.Instance.User.AllianceRank >= 4;
            bool userInAlliance = Game.Instance.User.IsInAlliance;
            bool isInUserAlliance = m_AllianceAcronym.Equals(Game.Instance.User.AllianceAcronym);

            if (userInAlliance == true && isInUserAlliance == false)
            {
                NGUITools.SetActive(this.inviteInAllianceButton.gameObject, mayInvite);
                NGUITools.SetActive(this.joinAllianceButton.gameObject, !mayInvite);

                bool buttonState = string.IsNullOrEmpty(m_AllianceAcronym) && !isInUserAlliance;
                this.inviteInAllianceButton.isEnabled = buttonState;
                this.joinAllianceButton.isEnabled = !userInAlliance;
            }
            else if (string.IsNullOrEmpty(m_AllianceAcronym) == false &&
                string.IsNullOrEmpty(m_AllianceStatus) == false &&
                Game.Instance.User.AllianceId == 0)
            {
                switch (m_AllianceStatus)
                {
                    case "open":
                        NGUITools.SetActive(this.joinAllianceButton.gameObject, true);
                        break;
                    case "join":
                        NGUITools.SetActive(this.applyToAllianceButton.gameObject, true);
                        break;
                    case "closed":
                        NGUITools.SetActive(this.joinAllianceButton.gameObject, true);
                        this.joinAllianceButton.isEnabled = false;
                        break;
                }
            }
            else
            {
                NGUITools.SetActive(this.joinAllianceButton.gameObject, true);
                this.joinAllianceButton.isEnabled = false;
            }
        }
    }

    public void ComposeMessage()
    {
        var destination = new DestinationUser(m_UserId, m_UserName);
        GameManager.Instance.ComposeMessage(destination, true);
    }

    public void JoinAlliance()
    {
        UIWindow.GoBack();
        GameManager.Instance.JointAlliance(m_AllianceAcronym.Replace("<", string.Empty).Replace(">", string.Empty));
    }

    public void BlockUser()
    {
        GameManager.Instance.BlockUser(m_AllianceAcronym.Replace("<", string.Empty).Replace(">", string.Empty), m_UserName, m_UserId);
    }

    public void UnblockUser()
    {
        GameManager.Instance.UnblockUser(m_UserId);
    }

    private void OnUnblockUser(int userId)
    {
        this.CheckBlockButtonState();
        this.HandleJoinButton();
    }

    public void InviteInAlliance()
    {
        UIWindow.GoBack();
        GameManager.Instance.AllianceMemberActions("invite", m_UserId);   
    }

    public void ApplyToAlliance()
    {
        UIWindow.GoBack();
        GameManager.Instance.PlayerAllianceActions("apply", m_AllianceId);
    }

    private string GetAcronym(string userName)
    {
        string str = string.Empty;
        str = Regex.Match(userName, @"\<([^)]*)\>").Groups[1].Value;

        return str;
    }

    public void CopyMessage()
    {
        UniPasteBoard.SetClipBoardString(m_textToCopy);
        UINotification.Instance.Show(I2.Loc.ScriptLocalization.ConfirmationGetItemTitle, I2.Loc.ScriptLocalization.CoordinatesCopiedConfirmationTitle, "advisor_circle");
    }
}
