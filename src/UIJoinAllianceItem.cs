using UnityEngine;

/// <summary>
/// Handles alliance buttons for visible alliances to join
/// </summary>
public class UIJoinAllianceItem : MonoBehaviour
{
    // === GUi Elements ===
    public UILabel                  allianceLeaderLabel;
    public UILabel                  allianceNameLabel;
    public UILabel allianceDetails;
    public UISprite                 iconSprite;
    public int                      allianceID;
    public UIButton joinButton;
    public UIButton applyButton;
    public UISprite countryFlag;

    /// <summary>
    /// Replaces the infinite behavior panel with the join alliance tab panels
    /// </summary>
    private void OnEnable()
    {
        InfiniteItemBehavior behavior = GetComponent<InfiniteItemBehavior>();

        behavior.panel = GameManager.Instance.uiWindows.joinAllianceTab;
        behavior.listPopulator = GameManager.Instance.uiWindows.joinAllianceTab.cachedGameObject.GetComponent<InfiniteListPopulator>();
    }

    /// <summary>
    /// Sets data for alliance row item
    /// </summary>
    /// <param name="leaderName">Leader name</param>
    /// <param name="allianceName">Alliance name</param>
    /// <param name="allianceAcronym">Alliance acronym</param>
    /// <param name="allianceId">Alliance identifier</param>
    /// <param name="spriteName">Sprite name</param>
    public void SetAlliance(string leaderName, string allianceName, string allianceAcronym, int allianceId, string spriteName, Alliance allianceObj)
    {
        NGUITools.SetActive(joinButton.gameObject, allianceObj.Status == "open");
        NGUITools.SetActive(applyButton.gameObject, allianceObj.Status == "join");
        

        allianceLeaderLabel.text = I2.Loc.ScriptLocalization.AllianceLeader + ": " + leaderName;
        allianceNameLabel.text = "<" + allianceAcronym + ">" + allianceName;
        allianceDetails.text = I2.Loc.ScriptLocalization.AlliancePower + ": " + Utils.FormatNumber(allianceObj.Power) + "     " + I2.Loc.ScriptLocalization.Members + ": " + Utils.FormatNumber(allianceObj.Members) + "     " + I2.Loc.ScriptLocalization.AllianceGiftLevel + ": " + allianceObj.GiftLevel;

        allianceID = allianceId;
        countryFlag.spriteName = allianceObj.CountryCode;
    }

    public void JoinAlliance()
    {
        GameManager.Instance.JointAlliance(allianceID);
        MetricsManagerHandler.Log_ActionCityView(new string[] { "Alliance", "Join Alliance", "Join Alliance Button" });
        UIWindow.ShowClean();
    }

    

    public void ApplyToAlliance()
    {
        UIWindow.GoBack();
        GameManager.Instance.PlayerAllianceActions("apply", allianceID);
    }
}
