/*
 * Fills a troop details modal for the troop given to SetTroop: name, icon, strengths and
 * weaknesses, owned count, stat stars, and a scrollable list of the hero and research bonuses that
 * apply. OnEnable calls LoadData, which writes the labels and builds the bonus rows through
 * AddBonusRow, and OnDisable destroys those rows so the next opening starts with an empty grid.
 * SetTroop must be called before the modal is enabled, because LoadData reads selectedTroop only
 * then and does nothing while it is null. The owned count adds up troops in the home city, injured
 * troops, marches and gatherings.
 */
using UnityEngine;
using SimpleJson;

public class UITroopStatsModal : MonoBehaviour
{
  public UILabel troopNameLabel;
  public UISprite troopIcon;
  public UILabel troopTypeLabel;
  public UILabel troopStrongAgainstLabel;
  public UILabel troopWeakAgainstLabel;
  public UILabel ownedTroopsLabel;
  public UILabel upkeedTroopLabel;
  public UILabel powerTroopLabel;
  public UILabel loadTroopLabel;
  public GameObject attackStars;
  public GameObject defenseStars;
  public GameObject healthStars;
  public GameObject speedStars;

  public UIGrid bonusesGrid;
  public UIScrollView bonusesScroll;
  public GameObject bonusRowPrefab;

  private Troop selectedTroop;

  void Awake()
  {
  }

  void OnEnable()
  {
    this.LoadData();
  }

  void OnDisable()
  {
    // Destroy takes effect at the end of the frame, so removals in this loop do not shift the
    // indexes being walked.
    for (int i = bonusesGrid.transform.childCount - 1; i >= 0; i--)
    {
      Destroy(bonusesGrid.transform.GetChild(i).gameObject);
    }
  }

  private void LoadData()
  {
    if (this.selectedTroop != null)
    {
      // Both tables are indexed by troop type, and their entries are appended to the labels in
      // order with no separator added.
      string[] troopStrongAgainst = Game.Instance.TroopStrongAgainst[(int)this.selectedTroop.Type];
      string[] troopWeakAgainst = Game.Instance.TroopWeakAgainst[(int)this.selectedTroop.Type];

      this.troopNameLabel.text = I2.Loc.ScriptLocalization.TroopsType + ": " + this.selectedTroop.Name;
      // The sprite name joins tier and type, so tier 2 and type 3 give "troop_tier_2_3".
      this.troopIcon.spriteName = "troop_tier_" + this.selectedTroop.Tier + "_" + this.selectedTroop.Type;

      this.troopStrongAgainstLabel.text = I2.Loc.ScriptLocalization.TroopsStrongPoints + ": ";
      this.troopTypeLabel.text = this.selectedTroop.TypeName;
      foreach (string textStrongAgainst in troopStrongAgainst)
      { 
        this.troopStrongAgainstLabel.text += textStrongAgainst;
      }
        
      this.troopWeakAgainstLabel.text = I2.Loc.ScriptLocalization.TroopsWeakPoints + ": ";
      foreach (string textWeakAgainst in troopWeakAgainst)
      {
        this.troopWeakAgainstLabel.text += textWeakAgainst;
      }

      this.ownedTroopsLabel.text = ": " + Utils.FormatNumber(CalculateTotalTroops(selectedTroop.Tier, selectedTroop.Type));
      this.upkeedTroopLabel.text = ": " + this.selectedTroop.Upkeep.ToString();
      this.powerTroopLabel.text = ": " + this.selectedTroop.Power.ToString();
      this.loadTroopLabel.text = ": " + this.selectedTroop.Load.ToString();

      UpdateStarsDisplay(this.attackStars, (int)this.selectedTroop.Attack);
      UpdateStarsDisplay(this.defenseStars, (int)this.selectedTroop.Defense);
      UpdateStarsDisplay(this.healthStars, (int)this.selectedTroop.Health);
      UpdateStarsDisplay(this.speedStars, (int)this.selectedTroop.Speed);

      // This is a header row: its value is empty, and its name label is centered, enlarged and
      // bolded to set it apart from the bonus rows below.
      GameObject row = this.AddBonusRow(I2.Loc.ScriptLocalization.TroopHeroBonuses, string.Empty);
      UILabel newText = row.transform.Find("Name").GetComponent<UILabel>();
      newText.alignment = NGUIText.Alignment.Center;
      newText.fontSize = 30;
      newText.fontStyle = FontStyle.Bold;

      // Seven skills are listed for every troop. Types 1 to 4 each add their own attack and
      // defense pair, and any other type gets only the shared skills.
      this.AddHeroBonusSkillRow((int)HeroSkillTypes.Type.Gathering_Speed);
      this.AddHeroBonusSkillRow((int)HeroSkillTypes.Type.Military_TroopHealth);

      this.AddHeroBonusSkillRow((int)HeroSkillTypes.Type.Military_IncreasedAttack);
      this.AddHeroBonusSkillRow((int)HeroSkillTypes.Type.Military_IncreasedDefense);
      this.AddHeroBonusSkillRow((int)HeroSkillTypes.Type.Military_SoftDefense);
      this.AddHeroBonusSkillRow((int)HeroSkillTypes.Type.Military_HardDefense);
      this.AddHeroBonusSkillRow((int)HeroSkillTypes.Type.Military_ReduceTrainingCost);

      if (this.selectedTroop.Type == 1)
      {
        this.AddHeroBonusSkillRow((int)HeroSkillTypes.Type.Military_IncreasedInfantryAttack);
        this.AddHeroBonusSkillRow((int)HeroSkillTypes.Type.Military_IncreasedInfantryDefense);
      }
      if (this.selectedTroop.Type == 2)
      {
        this.AddHeroBonusSkillRow((int)HeroSkillTypes.Type.Military_IncreasedArcherAttack);
        this.AddHeroBonusSkillRow((int)HeroSkillTypes.Type.Military_IncreasedArcherDefense);
      }
      if (this.selectedTroop.Type == 3)
      {
        this.AddHeroBonusSkillRow((int)HeroSkillTypes.Type.Military_IncreasedCavalryAttack);
        this.AddHeroBonusSkillRow((int)HeroSkillTypes.Type.Military_IncreasedCavalryDefense);
      }
      if (this.selectedTroop.Type == 4)
      {
        this.AddHeroBonusSkillRow((int)HeroSkillTypes.Type.Military_IncreasedSiegeAttack);
        this.AddHeroBonusSkillRow((int)HeroSkillTypes.Type.Military_IncreasedSiegeDefense);
      }

      row = this.AddBonusRow(I2.Loc.ScriptLocalization.TroopResearchBonuses, string.Empty);
      newText = row.transform.Find("Name").GetComponent<UILabel>();
      newText.alignment = NGUIText.Alignment.Center;
      newText.fontSize = 30;
      newText.fontStyle = FontStyle.Bold;

      // Three research bonuses are listed for all troops, then the same type 1 to 4 pairs as for
      // hero skills.
      AddResearchBonusSkillRow(ResearchTypes.Type.Military_TrainingSpeed);
      AddResearchBonusSkillRow(ResearchTypes.Type.Military_TroopDefense);
      AddResearchBonusSkillRow(ResearchTypes.Type.Military_TroopHealth);

      if (this.selectedTroop.Type == 1)
      {
        AddResearchBonusSkillRow(ResearchTypes.Type.Military_InfantryAttack);
        AddResearchBonusSkillRow(ResearchTypes.Type.Military_InfantryDefense);
      }
      if (this.selectedTroop.Type == 2)
      {
        AddResearchBonusSkillRow(ResearchTypes.Type.Military_RangedAttack);
        AddResearchBonusSkillRow(ResearchTypes.Type.Military_RangedDefense);
      }
      if (this.selectedTroop.Type == 3)
      {
        AddResearchBonusSkillRow(ResearchTypes.Type.Military_CavalryAttack);
        AddResearchBonusSkillRow(ResearchTypes.Type.Military_CavalryDefense);
      }
      if (this.selectedTroop.Type == 4)
      {
        AddResearchBonusSkillRow(ResearchTypes.Type.Military_SiegeAttack);
        AddResearchBonusSkillRow(ResearchTypes.Type.Military_SiegeDefense);
      }

      // Lays out the rows built above and moves the scroll view back to its start.
      this.bonusesGrid.Reposition();
      this.bonusesScroll.ResetPosition();
    }
  }

  private void AddResearchBonusSkillRow(ResearchTypes.Type researchType)
  {
    Research research = Game.Instance.Researches[(int)researchType];
    // A row is added only for researches above level 0. The total bonus at the current level is
    // shown as a percent, so a bonus of 5 reads "+5%".
    float bonusValue = Game.Instance.Requirements.ResearchRequirements.getTotalBonus((int)researchType, research.CurrentLevel);
    if (research.CurrentLevel > 0)
    {
      this.AddBonusRow(ResearchTypes.names[(int)researchType], "+" + bonusValue + "%");
    }
  }

  private void AddHeroBonusSkillRow(int skillId)
  {
    // A row is added only when the skill's reward at its current level is above 0.
    int skillCurrentLevel = Game.Instance.HeroHandler.Hero.GetSkillCurrentLevel(skillId, false, 0);
    float rewardValue = Game.Instance.HeroHandler.GetSkillReward(skillId, skillCurrentLevel);
    if (rewardValue > 0)
    {
      this.AddBonusRow(HeroSkillTypes.HeroSkillDetails[(HeroSkillTypes.Type)skillId].Name, "+" + rewardValue + "%");
    }
  }

  GameObject AddBonusRow(string text, string detailsText)
  {
    GameObject bonusItem = NGUITools.AddChild(bonusesGrid.gameObject, bonusRowPrefab);
    UIWidget tr = bonusItem.GetComponent<UIWidget>();

    // Rows need the prefab to have children named Name and Value. The name gets a color tag, and
    // the row is inset 15 units from each edge of the scroll view.
    bonusItem.transform.Find("Name").GetComponent<UILabel>().text = "[121212]" + text;
    bonusItem.transform.Find("Value").GetComponent<UILabel>().text = detailsText;
    tr.leftAnchor.target = this.bonusesScroll.transform;
    tr.leftAnchor.absolute = 15;
    tr.rightAnchor.target = this.bonusesScroll.transform;
    tr.rightAnchor.absolute = -15;
    tr.ResetAndUpdateAnchors();

    return bonusItem;
  }

  void UpdateStarsDisplay(GameObject container, int rating)
  {
    // Marks the first rating stars as present and the rest as absent, in child order: with rating
    // 3 and five stars, three are present and two absent. Children without a UISprite do not use
    // up the rating.
    foreach (Transform star in container.transform)
    {
      UISprite sprite = star.GetComponent<UISprite>();
      if (sprite != null)
      {
        if (rating > 0)
        {
          sprite.spriteName = "star_present";
        }
        else
        {
          sprite.spriteName = "star_not_present";
        }
        rating--;
      }
    }
  }

  private int CalculateTotalTroops(uint tier, uint type)
  {
    int totalAmmount = 0;

    // Home City
    totalAmmount += this.GetTroopsFromJson(Game.Instance.UserTroops, tier, type);

    // Home City Injured
    totalAmmount += this.GetTroopsFromJson(Game.Instance.UserInjuredTroops, tier, type);

    // Marches
    foreach (PlayerMarchCacheResource pmcr in GameManager.Instance.PlayerMarchesInfo)
    {
      totalAmmount += this.GetTroopsFromJson(pmcr.Troops, tier, type);
    }

    // Gathering
    foreach (PlayerGatheringCacheResource pmcr in GameManager.Instance.PlayerGatheringsInfo)
    {
      totalAmmount += this.GetTroopsFromJson(pmcr.Troops, tier, type);
    }

    return totalAmmount;
  }

  /// <summary>
  /// Troop data is keyed first by tier and then by type, both as strings: with tier 2 and type 3,
  /// {"2":{"3":150}} gives 150. A missing tier or type gives 0.
  /// </summary>
  private int GetTroopsFromJson(JSONNode json, uint tier, uint type)
  {
    JSONNode diccionary;
    object val;
    if (json.TryGetValue(tier.ToString(), out val))
    {
      diccionary = val as JSONNode;
      if (diccionary.TryGetValue(type.ToString(), out val))
      {
        return ConvertJson.ToInt32(val);
      }
    }

    return 0;
  }

  public void SetTroop(Troop troop)
  {
    selectedTroop = troop;
  }
}
