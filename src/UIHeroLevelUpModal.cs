using UnityEngine;

/// <summary>
/// A UI component which can display the level, power, skill points gained and total 
/// skill points a user has.
/// </summary>
public class UIHeroLevelUpModal : MonoBehaviour {
	public UILabel lordOfCityLabel;
	public UILabel heroLevel;
    public UILabel powerGainLabel;
    public UILabel skillPointsGainLabel;
    public UILabel totalSkillPointsLabel;

    /// <summary>
    /// Sets the values for labels defined in this UI component.
    /// </summary>
    /// <param name="level">The level to which the hero has leveled</param>
    /// <param name="powerGain">The power that the hero has gained by leveling</param>
    /// <param name="skillPointsGain">The skill points that the hero has gained by leveling</param>
    /// <param name="totalSkillPoints">The total skill points that the hero has</param>
    public void Set(int level, int powerGain, int skillPointsGain, int totalSkillPoints)
    {
        lordOfCityLabel.text = I2.Loc.ScriptLocalization.LordOfPlayerName + " " + Game.Instance.User.Name;
		heroLevel.text = I2.Loc.ScriptLocalization.Level + " " + level;
        powerGainLabel.text = "+" + powerGain;
        skillPointsGainLabel.text = "+" + skillPointsGain;
        totalSkillPointsLabel.text = totalSkillPoints.ToString();
    }
}
