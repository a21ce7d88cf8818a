/*
 * Fills an overlay window with two InformationView tables, either hero boosts or per-level
 * building data. ShowHeroBoosts, or ShowPresetHeroBoosts, which first records a preset slot,
 * rebuilds the shared GameManager.Instance.equipmentSkills totals and lists each skill group's
 * total, adding any matching equipment bonus. ShowInformation stores a building type in
 * activeBuildingType. DisplayBuildingInformation, DisplayDetails and DisplayBonuses then each
 * switch on that same number to pick column headers and cell values, so their cases must stay in
 * step. The preset flag stays set until the component is disabled.
 */
using System.Collections.Generic;
using System.Linq;
using System;
using UnityEngine;

public class UIBuildingInformationOverlay : MonoBehaviour
{
    [Header("Components")]
    public UILabel windowTitle;
    public UILabel windowDescription;
    /// <summary>
    /// Hero boosts put city bonuses (kind 0) in detailsView and army bonuses (kind 1) in
    /// bonusesView; building info puts per-level stats in detailsView and the extra bonus column in
    /// bonusesView.
    /// </summary>
    public InformationView detailsView;
    public InformationView bonusesView;
    #region private variables

    [Header("Debug")]
    [ReadOnly]
    [SerializeField]
    private int activeBuildingType = 0;

    /// <summary>
    /// presetSlot is only read when isPreset is true, when both are passed to GetSkillCurrentLevel
    /// so levels come from that preset instead of the current setup.
    /// </summary>
    private int presetSlot;
    private bool isPreset;

    #endregion private variables

    #region Unity callbacks

    private void Awake()
    {
    }
    #endregion Unity callbacks

    /// <summary>
    /// Each DisplayHeroSkills call runs UpdateSkills, so the equipment totals are rebuilt once per
    /// table, twice per call.
    /// </summary>
    public void ShowHeroBoosts()
    {
        UIWindow.Show(this.GetComponent<UIPanel>(), false);
        windowTitle.text = I2.Loc.ScriptLocalization.LordBoosts;
        windowDescription.text = I2.Loc.ScriptLocalization.Get("LordBonusesInfo", I2.Loc.LocalizationManager.IsRight2Left, 40);

        DisplayHeroSkills(0, detailsView);
        DisplayHeroSkills(1, bonusesView);
    }

    public void ShowPresetHeroBoosts(int slot)
    {
        // Both fields must be set before ShowHeroBoosts, because DisplayHeroSkills reads them
        // while building the rows.
        presetSlot = slot;
        isPreset = true;
        ShowHeroBoosts();
    }

    void OnDisable()
    {
        // Clearing the flag here makes a later plain ShowHeroBoosts read current skill levels
        // again; presetSlot is left as is but ignored while the flag is false.
        isPreset = false;
    }

    void DisplayHeroSkills(int Kind, InformationView displayView)
    {
        displayView.EmptyList();

        // UpdateSkills replaces GameManager.Instance.equipmentSkills, so it must run before that
        // dictionary is read below.
        UpdateSkills();

        displayView.SwitchActive(true);
        displayView.SetupTableView(Kind == 0 ? I2.Loc.ScriptLocalization.CityBonuses : I2.Loc.ScriptLocalization.ArmyBonuses);
        // Skills of the requested kind are grouped by Group, one row per group; the row takes the
        // group's rank-1 entry for its name and the sum of every rank's reward at its current
        // level, e.g. ranks paying 5 and 3 give a value of 8.
        var rows = HeroSkillTypes.HeroSkillDetails.ToList().Where(x => x.Value.Kind == Kind)
            .GroupBy(s => s.Value.Group, s => s,
            (g, w) => {

                var data = w.Where(q => q.Value.Rank == 1).FirstOrDefault();
                return new { type = data, value = w.Sum(q => Game.Instance.HeroHandler.GetSkillReward((int)q.Key,Game.Instance.HeroHandler.Hero.GetSkillCurrentLevel((int)q.Key,isPreset,presetSlot))) };
            });

        var rowList = rows.ToArray();

        var equipmentBonuses = GameManager.Instance.equipmentSkills;
        var foundBonuses = new List<int>();

        var remainingBonuses = new Dictionary<int, float>();

        // Extra equipment rows are numbered after the skill rows; row is incremented before each
        // one is added, so the first extra row gets index rowList.Length + 1.
        int row = rowList.Length;
        for (int i = 0; i < rowList.Length; i++) {
            float v = rowList[i].value;
            string value = "0";
            var item = rowList[i].type;

            #region formatting
            // When the skill has a bonus equivalent that equipment also grants, the two are summed
            // into one cell and the key is remembered so it is not listed again, e.g. skill 10
            // plus equipment 5 shows "15%".
            if (rowList[i].type.Value.BonusEquivalent.HasValue && equipmentBonuses.ContainsKey(rowList[i].type.Value.BonusEquivalent.Value)) {
                foundBonuses.Add(rowList[i].type.Value.BonusEquivalent.Value);
                v += equipmentBonuses[rowList[i].type.Value.BonusEquivalent.Value];
                value = v + "";

                displayView.AddRow(i, rowList[i].type.Value.Name, value + "%");
            } else {
                displayView.AddRow(i, rowList[i].type.Value.Name, rowList[i].value + "%");
            }
            #endregion
        }

        // Equipment bonus keys in this array are never given a row of their own in the army table.
        var displayConstraings = new int[] { 3, 2, 1, 7, 5, 6, 12, 4 };

        // Keeps only equipment bonuses that were not merged into a skill row above.
        remainingBonuses = equipmentBonuses.Where(x => !foundBonuses.Contains(x.Key)).ToDictionary(x => x.Key, x => x.Value);

        if (Kind == 1) {
            foreach (var item in remainingBonuses) {
                // row advances for every remaining key, including those filtered out next, so
                // excluded keys leave gaps in the indices.
                row++;

                if (Array.IndexOf(displayConstraings, item.Key) == -1) {
                    // Bonuses.Names is indexed by the bonus key, so every listed key must have an
                    // entry there.
                    displayView.AddRow(row, Bonuses.Names[item.Key], item.Value + "%");
                }
            }
        }

        displayView.Refresh();
        StartCoroutine(displayView.RefreshDelay());
    }

    /// <summary>
    /// Rebuilds the shared equipment totals from scratch by summing the bonuses of every equipped
    /// equipment item and then every equipped supplies item at its current level; both loops write
    /// to the same dictionary, so a key granted by both is summed.
    /// </summary>
    void UpdateSkills() {
        GameManager.Instance.equipmentSkills = new Dictionary<int, float>();
        int bonusKey = 0;
        float bonusValue = 0f;

        #region update equipment skills
        foreach (var item in Game.Instance.HeroCurrentEquipment.CurrentEquipmentItems.Where(x => x.IsEquipped)) {
            item.GetItemDefinition();
            // Levels are stored 1-based in CurrentLevel, so level 1 reads Levels[0]; a
            // CurrentLevel of 0 would index out of range.
            EquipmentLevel eLevel = item.GetItemDefinition().Levels[item.CurrentLevel - 1];
            var BonusList = item.GetItemDefinition().Levels[item.CurrentLevel - 1].BonusesList;
            for (int i = 0; i < BonusList.Count; i++)
            {
                var skill = BonusList[i];
                bonusKey = skill.Key;
                bonusValue = skill.Value;
                // First occurrence of a key is added, later ones accumulate, e.g. two items giving
                // key 3 with 2.5 each leave 5 under key 3.
                if (GameManager.Instance.equipmentSkills.ContainsKey(bonusKey))
                {
                    GameManager.Instance.equipmentSkills[bonusKey] += bonusValue;
                }
                else
                {
                    GameManager.Instance.equipmentSkills.Add(bonusKey, bonusValue);
                }
            }
        }
        #endregion update equipment skills

        #region update supplies skills
        foreach (var item in Game.Instance.HeroCurrentSupplies.CurrentSuppliesItems.Where(x => x.IsEquipped))
        {
            item.GetItemDefinition();
            SuppliesLevel sLevel = item.GetItemDefinition().Levels[item.CurrentLevel - 1];
            var BonusList = item.GetItemDefinition().Levels[item.CurrentLevel - 1].BonusesList;
            for (int i = 0; i < BonusList.Count; i++)
            {
                var skill = BonusList[i];
                bonusKey = skill.Key;
                bonusValue = skill.Value;
                // Same accumulation as the equipment loop, into the same dictionary, so supplies
                // add on top of equipment totals.
                if (GameManager.Instance.equipmentSkills.ContainsKey(bonusKey))
                {
                    GameManager.Instance.equipmentSkills[bonusKey] += bonusValue;
                }
                else
                {
                    GameManager.Instance.equipmentSkills.Add(bonusKey, bonusValue);
                }
            } 
        }
        #endregion update supplies skills


    }

    /// <summary>
    /// Both views are hidden and emptied first, so a view this building type does not use stays
    /// hidden; DisplayDetails and DisplayBonuses switch their own view back on.
    /// </summary>
    public void ShowInformation(int buildingType)
    {
        UIWindow.Show(this.GetComponent<UIPanel>(), false);
        detailsView.SwitchActive(false);
        bonusesView.SwitchActive(false);

        detailsView.EmptyList();
        bonusesView.EmptyList();

        activeBuildingType = buildingType;

        DisplayBuildingInformation();

        detailsView.Refresh();
        bonusesView.Refresh();
    }

    /// <summary>
    /// Each case sets the description and detailsView headers, then calls DisplayDetails; types
    /// with a bonus column also set the bonusesView header and call DisplayBonuses. The number of
    /// headers must match the number of cells DisplayDetails adds per row for that type, e.g. three
    /// for the castle and four for the vault.
    /// </summary>
    private void DisplayBuildingInformation()
    {
        windowTitle.text = I2.Loc.ScriptLocalization.MoreInformationTitleWindow;

        switch (activeBuildingType)
        {
            case 1:
                windowDescription.text = I2.Loc.ScriptLocalization.Get("CastleBuildingLongDescription");
                detailsView.SetupTableView(new string[] { (I2.Loc.ScriptLocalization.MarchCapacity)
                    , I2.Loc.ScriptLocalization.TotalMarches, I2.Loc.ScriptLocalization.MaxAllianceHelp });
                DisplayDetails();

                break;
            case 4: // Vault
                windowDescription.text = I2.Loc.ScriptLocalization.Get("VaultMoreInformationTooltip");
                // The header order food, iron, stone, wood matches the order in which
                // DisplayDetails adds the vault cells.
                detailsView.SetupTableView(new string[] { I2.Loc.ScriptLocalization.FoodResource, I2.Loc.ScriptLocalization.IronResource,
            I2.Loc.ScriptLocalization.StoneResource , I2.Loc.ScriptLocalization.WoodResource});
                DisplayDetails();

                bonusesView.SetupTableView(I2.Loc.ScriptLocalization.VaultMoreInfoRightColumnHeader);
                DisplayBonuses();
                break;
            case 5: // House
                windowDescription.text = I2.Loc.ScriptLocalization.Get("HouseMoreInformationTooltip");
                detailsView.SetupTableView(new string[] { I2.Loc.ScriptLocalization.HourlyIncome, I2.Loc.ScriptLocalization.SilverCapacity,
            I2.Loc.ScriptLocalization.ResearchTrainingSpeed});
                DisplayDetails();

                bonusesView.SetupTableView(I2.Loc.ScriptLocalization.AttackBonus);
                DisplayBonuses();
                break;
            case 6: // Farm
                windowDescription.text = I2.Loc.ScriptLocalization.Get("FarmBuildingLongDescription");
                detailsView.SetupTableView(I2.Loc.ScriptLocalization.FoodCapacity);
                DisplayDetails();
                break;
            case 8: // Mine
                windowDescription.text = I2.Loc.ScriptLocalization.Get("IronMineBuildingLongDescription");
                detailsView.SetupTableView(I2.Loc.ScriptLocalization.IronCapacity);
                DisplayDetails();
                break;
            case 9: // Quarry
                windowDescription.text = I2.Loc.ScriptLocalization.Get("QuarryBuildingLongDescription");
                detailsView.SetupTableView(I2.Loc.ScriptLocalization.StoneCapacity);
                DisplayDetails();
                break;
            case 7: // Lumber camp
                windowDescription.text = I2.Loc.ScriptLocalization.Get("LumberCampBuildingLongDescription");
                detailsView.SetupTableView(I2.Loc.ScriptLocalization.WoodCapacity);
                DisplayDetails();
                break;
            case 10: // Barracks
                windowDescription.text = I2.Loc.ScriptLocalization.Get("BarracksMoreInformationTooltip");
                detailsView.SetupTableView(I2.Loc.ScriptLocalization.TrainCapacity);
                DisplayDetails();

                bonusesView.SetupTableView(I2.Loc.ScriptLocalization.ArmyBonuses);
                DisplayBonuses();
                break;
            case 11: // University
                windowDescription.text = I2.Loc.ScriptLocalization.Get("UniversityBuildingLongDescription");
                detailsView.SetupTableView(I2.Loc.ScriptLocalization.ResearchSpeedBonus);
                DisplayDetails();
                break;
            case 12: // Hospital
                windowDescription.text = I2.Loc.ScriptLocalization.Get("HospitalMoreInformationTooltip");
                detailsView.SetupTableView(I2.Loc.ScriptLocalization.HealCapacity);
                DisplayDetails();

                bonusesView.SetupTableView(I2.Loc.ScriptLocalization.HospitalMoreInfoRighColumnHeader);
                DisplayBonuses();
                break;
            case 14: // Trade house
                windowDescription.text = I2.Loc.ScriptLocalization.Get("TradeHouseMoreInfoTooltip");
                detailsView.SetupTableView(new string[] { I2.Loc.ScriptLocalization.ResourceHelpCapacity
                        , I2.Loc.ScriptLocalization.TradeTax, I2.Loc.ScriptLocalization.KingTax });
                DisplayDetails();

                bonusesView.SetupTableView(I2.Loc.ScriptLocalization.TradeHouseRightColumnHeader);
                DisplayBonuses();
                break;
            case 16: // Embassy
                windowDescription.text = I2.Loc.ScriptLocalization.Get("GarrisonMoreInformationToolTip");
                detailsView.SetupTableView(I2.Loc.ScriptLocalization.ReinforceCapacity);
                DisplayDetails();

                bonusesView.SetupTableView(I2.Loc.ScriptLocalization.ResearchTroopDefense);
                DisplayBonuses();
                break;
            case 17: // Hall of war
                windowDescription.text = I2.Loc.ScriptLocalization.Get("RallyPointMoreInformationToolTip");
                detailsView.SetupTableView(I2.Loc.ScriptLocalization.RallyCapacity);
                DisplayDetails();

                bonusesView.SetupTableView(I2.Loc.ScriptLocalization.AttackBonus);
                DisplayBonuses();
                break;
            case 13: // Watch tower
                windowDescription.text = I2.Loc.ScriptLocalization.Get("WatchTowerMoreInfoTooptip");
                detailsView.SetupTableView(I2.Loc.ScriptLocalization.WatchTowerAbilities);
                DisplayDetails();

                bonusesView.SetupTableView(I2.Loc.ScriptLocalization.WatchTowerMoreInforRightColumnHeader);
                DisplayBonuses();
                break;
            case 2: // Wall
                windowDescription.text = I2.Loc.ScriptLocalization.Get("WallsMoreInformationTooltip");
                detailsView.SetupTableView(I2.Loc.ScriptLocalization.AttackBonus);
                DisplayDetails();
                break;
            // An unknown type logs an error and leaves both views hidden and empty.
            default:
                Debug.LogError("No building type.");
                break;
        }
    }

    /// <summary>
    /// Adds one row per level from 1 to Game.constructionMaxLevel, filling the cells for
    /// activeBuildingType; some types skip levels with continue, and the method always returns
    /// true.
    /// </summary>
    private bool DisplayDetails()
    {
        for (byte i = 1; i <= Game.constructionMaxLevel; i++)
        {
            List<string> information = new List<string>();
            #region check type
            switch (activeBuildingType)
            {
                case 1: // Castle
                    information.Add(Utils.FormatNumber(Game.Instance.Requirements.ConstructionRequirements.GetMarchSize(i)));
                    information.Add(Utils.FormatNumber(Game.Instance.Requirements.ConstructionRequirements.GetActiveMarchesCapacity(i)));
                    information.Add(Utils.FormatNumber(Game.Instance.Requirements.ConstructionRequirements.GetMaxAllianceHelp(i)));
                    break;
                case 4:     // Vault
                    int foodCap = Game.Instance.Requirements.ConstructionRequirements.GetVaultCapacity(4, i);
                    int ironCap = Game.Instance.Requirements.ConstructionRequirements.GetVaultCapacity(3, i);
                    int stoneCap = Game.Instance.Requirements.ConstructionRequirements.GetVaultCapacity(1, i);
                    int woodCap = Game.Instance.Requirements.ConstructionRequirements.GetVaultCapacity(2, i);

                    information.Add(Utils.FormatNumber(foodCap));
                    information.Add(Utils.FormatNumber(ironCap));
                    information.Add(Utils.FormatNumber(stoneCap));
                    information.Add(Utils.FormatNumber(woodCap));
                    break;
                case 5:     //House
                    information.Add(Utils.FormatNumber(Game.Instance.Requirements.ConstructionRequirements.getBuildingIncome(5,i)));
                    information.Add(Utils.FormatNumber(Game.Instance.Requirements.ConstructionRequirements.GetCapacity(5, i)));
                    // The house's third column is the total of the "trainingSpeed" bonus at each
                    // level.
                    int researchTroopSpeed = Game.Instance.Requirements.ConstructionRequirements.GetTotalBonusesValue("trainingSpeed", i, activeBuildingType);
                    information.Add(Utils.FormatNumber(researchTroopSpeed));
                    break;
                case 6:     // Farm
                case 9:     // Quarry
                case 7:     // Lumber camp
                case 8:     // Mine
                case 10:    // Barracks
                case 12:    // Hospital
                    information.Add(Utils.FormatNumber(Game.Instance.Requirements.ConstructionRequirements.GetCapacity(activeBuildingType, i)));
                    break;
                case 11: // University
                    information.Add(Utils.FormatNumber(Game.Instance.Requirements.ConstructionRequirements.GetTotalBonusesValue("researchSpeed", i, activeBuildingType)) + " %");
                    break;
                case 14: // Trade house
                    information.Add(Utils.FormatNumber(Game.Instance.Requirements.ConstructionRequirements.GetResourceHelpCapacity(i)));
                    information.Add(Utils.FormatNumber(Game.Instance.Requirements.ConstructionRequirements.GetTradeTax(i)));
                    // King tax is shown with one decimal place, while the other trade-house cells
                    // are whole numbers.
                    information.Add(Utils.FormatNumberDecimal(Game.Instance.Requirements.ConstructionRequirements.GetKingTax(i),1));
                    break;
                case 16: // Embassy
                    information.Add(Utils.FormatNumber(Game.Instance.Requirements.ConstructionRequirements.GetEmbassyReinforceCapacity(i)));
                    break;
                case 17: // Hall of war
                    information.Add(Utils.FormatNumber(Game.Instance.Requirements.ConstructionRequirements.GetHallOfWarRallyCapacity(i)));
                    break;
                case 13: // Watch tower
                    int key = Game.Instance.Requirements.ConstructionRequirements.GetWatchTowerAbilities(i);

                    // A result of -1 means no ability at this level; continue skips the row
                    // entirely. Otherwise the cell text comes from a per-level key, e.g. level 5
                    // reads "WatchTowerAbility5".
                    if (key == -1)
                    {
                        continue;
                    }
                    else
                    {
                        information.Add(I2.Loc.ScriptLocalization.Get("WatchTowerAbility" + i));
                    }
                    break;
                case 2: // Wall
                    // Walls have no rows for levels 1 to 20; only levels from 21 on show the
                    // attack bonus.
                    if (i < 21)
                    {
                        continue;
                    }
                    else
                    {
                        int bonus = Game.Instance.Requirements.ConstructionRequirements.GetTotalBonusesValue("troopAttack", i, activeBuildingType, true);
                        information.Add(Utils.FormatNumber(bonus) + " %");
                    }
                    break;
                default:
                    detailsView.SwitchActive(false);
                    break;
            }
            #endregion

            // The selected tile's current level is read from GameManager.buildingTiles and passed
            // with every row, next to that row's own level i; activeTileId must be a key of
            // buildingTiles.
            int level = GameManager.buildingTiles[GameManager.activeTileId].Level;
            detailsView.AddRow(level, i, information.ToArray());
        }

        detailsView.SwitchActive(true);

        return true;
    }

    /// <summary>
    /// Fills the bonus column: most types list levels 21 to Game.constructionMaxLevel, while
    /// barracks start at 1. Types without a bonus column hide the view and return false; the others
    /// show it and return true.
    /// </summary>
    private bool DisplayBonuses()
    {
        string value = string.Empty;

        int level = GameManager.buildingTiles[GameManager.activeTileId].Level;

        switch (activeBuildingType)
        {
            case 4: // Vault
                for (byte i = 21; i <= Game.constructionMaxLevel; i++)
                {
                    // The vault shows the same localized text for every level from 21 on.
                    bonusesView.AddRow(level, i, I2.Loc.ScriptLocalization.VaultTableRightColumnContent);
                }
                break;
            case 5: // House
                for (byte i = 21; i <= Game.constructionMaxLevel; i++)
                {
                    int bonus = Game.Instance.Requirements.ConstructionRequirements.GetTotalBonusesValue("troopAttack", i, activeBuildingType, true);
                    value = Utils.FormatNumber(bonus);
                    bonusesView.AddRow(level, i, value + " %");
                }
                break;
            case 10: // Barracks
                for (byte i = 1; i <= Game.constructionMaxLevel; i++)
                {
                    int researchAttack = Game.Instance.Requirements.ConstructionRequirements.GetTotalBonusesValue("troopDefense", i, activeBuildingType, true);
                    int researchAttackDebuff = Game.Instance.Requirements.ConstructionRequirements.GetTotalBonusesValue("troopDefenseDebuff", i, activeBuildingType, true);

                    // A level is skipped only when both totals are -1; if one is 0 and the other
                    // -1, the row is still added with empty text.
                    if (researchAttack == -1 && researchAttackDebuff == -1)
                    {
                        continue;
                    }

                    // Only values above 0 are shown, with the debuff on its own line, e.g. defense
                    // 5 and debuff -1 give "5 % " plus the defense label; a debuff alone starts
                    // the cell with a line break.
                    value = (researchAttack > 0 ? (Utils.FormatNumber(researchAttack) + " % " + I2.Loc.ScriptLocalization.ResearchTroopDefense) : string.Empty)
                        + (researchAttackDebuff > 0 ? "\n" + Utils.FormatNumber(researchAttackDebuff) + " % " + I2.Loc.ScriptLocalization.ResearchTroopDefenseDebuff : string.Empty);

                    bonusesView.AddRow(level, i, value);
                }
                break;
            case 12: // Hospital
                for (byte i = 21; i <= Game.constructionMaxLevel; i++)
                {
                    int researchHosiptal = Game.Instance.Requirements.ConstructionRequirements.GetTotalBonusesValue("troopHealth", i, activeBuildingType, true);

                    value = Utils.FormatNumber(researchHosiptal);

                    bonusesView.AddRow(level, i, value + " %");
                }
                break;
            case 14: // Trade house
                for (byte i = 21; i <= Game.constructionMaxLevel; i++)
                {
                    int researchMarchTrade = Game.Instance.Requirements.ConstructionRequirements.GetTotalBonusesValue("tradeMarchSpeed", i, activeBuildingType, true);
                    int researchGMarch = Game.Instance.Requirements.ConstructionRequirements.GetTotalBonusesValue("gatheringSpeed", i, activeBuildingType, true);
                    int researchLoad = Game.Instance.Requirements.ConstructionRequirements.GetTotalBonusesValue("troopLoad", i, activeBuildingType, true);
                    int researchGrechGold = Game.Instance.Requirements.ConstructionRequirements.GetTotalBonusesValue("goldGathering", i, activeBuildingType, true);

                    // Same rule as the barracks: the row is skipped only when all four totals are
                    // -1.
                    if (researchMarchTrade == -1 && researchGMarch == -1 && researchLoad == -1 && researchGrechGold == -1)
                    {
                        continue;
                    }

                    // Each positive total becomes one labelled line; the first part has no leading
                    // line break, so a cell whose march-trade total is not positive starts with
                    // "\n".
                    value = (researchMarchTrade > 0 ? (Utils.FormatNumber(researchMarchTrade) + " % " + I2.Loc.ScriptLocalization.HeroSkillTradeMarchSpeed) : string.Empty) +
                        (researchGMarch > 0 ? "\n" + Utils.FormatNumber(researchGMarch) + " % " + I2.Loc.ScriptLocalization.ResearchGatheringMarchSpeed : string.Empty) +
                        (researchLoad > 0 ? "\n" + Utils.FormatNumber(researchLoad) + " % " + I2.Loc.ScriptLocalization.ResearchTroopLoad : string.Empty) +
                        (researchGrechGold > 0 ? "\n" + Utils.FormatNumber(researchGrechGold) + " % " + I2.Loc.ScriptLocalization.ResearchGoldGathering : string.Empty);
                    bonusesView.AddRow(level, i, value);
                }
                break;
            case 16: // Embassy
                for (byte i = 21; i <= Game.constructionMaxLevel; i++)
                {
                    value = Utils.FormatNumber(Game.Instance.Requirements.ConstructionRequirements.GetTotalBonusesValue("troopDefense", i, activeBuildingType, true));
                    bonusesView.AddRow(level, i, value + " %");
                }
                break;
            case 17: // Hall of war
                for (byte i = 21; i <= Game.constructionMaxLevel; i++)
                {
                    value = Utils.FormatNumber(Game.Instance.Requirements.ConstructionRequirements.GetTotalBonusesValue("troopAttack", i, activeBuildingType, true));
                    bonusesView.AddRow(level, i, value + " %");
                }
                break;
            case 13: // Watch tower
                for (byte i = 21; i <= Game.constructionMaxLevel; i++)
                {
                    int bonus = Game.Instance.Requirements.ConstructionRequirements.GetTotalBonusesValue("troopAttackDebuffInDefense", i, activeBuildingType, true);

                    value = Utils.FormatNumber(bonus);
                    bonusesView.AddRow(level, i, value + " %");
                }
                break;
            default:
                // Types without a bonus column, such as the castle, farm or wall, end up here;
                // DisplayBuildingInformation never calls this method for them, so this branch is
                // only reached from other calls.
                bonusesView.SwitchActive(false);
                return false;
        }

        bonusesView.SwitchActive(true);

        return true;
    }
}
