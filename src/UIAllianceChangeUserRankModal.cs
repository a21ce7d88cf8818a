/*
 * Lets a user choose a new alliance rank for a member. Set stores the member, shows only the rank
 * buttons below the user's own rank and highlights the member's current rank. OnEnable clears the
 * choice and writes the description from the stored member, so Set has to run before the modal is
 * shown for the text to match. RankPressed records the choice, and SetRank sends it to GameManager
 * with a callback that reports the result.
 */
using UnityEngine;
using I2.Loc;

public class UIAllianceChangeUserRankModal : MonoBehaviour
{
    public UILabel descriptionText;
    private AllianceMember am;
    public UIButton[] ranksButtons = new UIButton[4];
    /// <summary>
    /// -1 means no rank has been chosen since the last enable.
    /// </summary>
    int selectedNewRank = -1;

    public void Set(AllianceMember am)
    {
        this.am = am;

        for (int i = 0; i < ranksButtons.Length; i++)
        {
            // Button i stands for rank i + 1 and is shown only while the user's rank is higher. A
            // rank 4 user therefore sees the buttons for ranks 1 to 3.
            if (Game.Instance.User.AllianceRank > i + 1)
            {
                ranksButtons[i].gameObject.SetActive(true);
            }
            else
            {
                ranksButtons[i].gameObject.SetActive(false);
            }
        }

        for (int i = 0; i < ranksButtons.Length; i++)
        {
            if (am.Rank == i + 1)
            {
                HighlightRank(ranksButtons[i]);
            }
            else
            {
                NonHighlightRank(ranksButtons[i]);
            }
        }
    }

    public void OnEnable()
    {
        selectedNewRank = -1;

        if (am != null)
        {
            string txt = ScriptLocalization.RankChangeDescriptionModal;
            txt = txt.Replace("{Player}", am.Name);
            txt = txt.Replace("{rankLevel}", am.Rank.ToString());
            descriptionText.text = txt;
        }
    }

    void HighlightRank(UIButton button)
    {
        button.gameObject.GetComponent<UIRankDisplay>().SetSelected();
    }

    void NonHighlightRank(UIButton button)
    {
        button.gameObject.GetComponent<UIRankDisplay>().SetNormal();
    }

    public void RankPressed(UIButton button)
    {
        for (int i = 0; i < ranksButtons.Length; i++)
        {
            if (ranksButtons[i] == button)
            {
                HighlightRank(button);
                // Stores the rank the pressed button stands for, which is its index plus one.
                selectedNewRank = i + 1;
            }
            else
            {
                NonHighlightRank(ranksButtons[i]);
            }
        }
    }

    public void SetRank()
    {
        // Without a selection, nothing is sent and a prompt to pick a rank is shown.
        if (selectedNewRank != -1)
        {
            GameManager.Instance.SetAllianceUserRank(am.UserId, selectedNewRank, SetRankCallback);
        }
        else
        {
            GameManager.Instance.ShowGeneralModal(string.Empty, ScriptLocalization.PleaseSelectNewRankFirst, string.Empty, false);
        }
    }

    void SetRankCallback(bool completed)
    {
        if (completed)
        {
            // After a successful change the alliance member list is fetched again, so it shows the
            // new rank.
            GameManager.Instance.GetAllianceMembers();
            GameManager.Instance.ShowGeneralModal(ScriptLocalization.RankChanged, string.Empty, ScriptLocalization.RankChangedDescription, true);
        }
        else
        {
            GameManager.Instance.ShowGeneralModal(ScriptLocalization.RankNotChanged, string.Empty, ScriptLocalization.RankNotChangedDescription, true);
        }
    }
}
