/*
 * Maps each server research id to its display name, detail text, atlas string id and category
 * through parallel static arrays indexed by that id. Every array has one entry per id from 0 to
 * 40, so for Combat_Scouting (10) names gives the Scouting text and categories gives Combat. Id 33
 * has no enum member, and every array keeps a filler there so that later ids keep their positions.
 * GetCategoryString reads the category array, and GetResearchType turns a quest's string id or
 * numeric text back into an enum value.
 */
using System;
using I2.Loc;

public class ResearchTypes
{
    // The numbers are the research ids the server uses (keys of config.researches, onRefreshResearches,
    // researchesMaxLevel, research timers and help requests). They index Game.Researches, so they stay below 128.
    public enum Type
    {
        /// <summary>
        /// None maps to index 0, which holds an empty string in the text tables and Economy in
        /// categories.
        /// </summary>
        None = 0,

        Economy_Construction = 1,
        Economy_FoodProduction = 2,
        Economy_WoodProduction = 3,
        Economy_StoneProduction = 4,
        Economy_IronProduction = 5,
        Economy_Gathering = 6,
        Economy_GoldGathering = 7,
        Economy_TroopLoad = 8,

        Combat_MarchSpeed = 9,
        Combat_Scouting = 10,
        Combat_MarchSlot = 11,
        Combat_GatheringMarchSpeed = 12,
        Combat_MonsterMarchSpeed = 13,
        Combat_TroopAttackDebuff = 14,
        Combat_TroopDefenseDebuff = 15,
        Combat_TroopHealthDebuff = 16,

        Military_TrainingSpeed = 17,
        Military_TroopAttack = 18,
        Military_TroopDefense = 19,
        Military_TroopHealth = 20,
        Military_InfantryAttack = 21,
        Military_InfantryDefense = 22,
        Military_RangedAttack = 23,
        Military_RangedDefense = 24,
        Military_CavalryAttack = 25,
        Military_CavalryDefense = 26,
        Military_SiegeAttack = 27,
        Military_SiegeDefense = 28,

        Supply_UnlockSupplySlot = 29,
        Supply_UnlockSupplySlot2 = 30,
        Supply_SuppliesActiveTime = 31,
        Supply_SuppliesActiveTime2 = 32,

        // Learning center
        VAULT_CAPACITY = 34,
        MARCH_CAPACITY = 35,
        EXTRA_EQUIPMENT_PRESETS = 36,
        HERO_PRESET_SET = 37,
        MARCH_PRESET = 38,
        ATTACK_RALLY_CAPACITY = 39,
        WONDER_RALLY_CAPACITY = 40
    }

    /// <summary>
    /// The members are declared in a different order from the id groups, which run Economy, Combat,
    /// Military, Supply, so a Category's numeric value says nothing about which ids belong to it;
    /// GetCategoryString uses the member name.
    /// </summary>
    public enum Category
    {
        Economy,
        Military,
        Combat,
        Supply
    }

    /// <summary>
    /// These plain int constants for the learning-center ids work where a constant int is required,
    /// such as a switch case label.
    /// </summary>
    public const int advancedVaultResearch = (int)Type.VAULT_CAPACITY;
    public const int advancedMarchSlotResearch = (int)Type.MARCH_CAPACITY;
    public const int advancedEquipmentSlotResearch = (int)Type.EXTRA_EQUIPMENT_PRESETS;
    public const int advancedEquipmentSkillPresetResearch = (int)Type.HERO_PRESET_SET;
    public const int advancedMarchPresetResearch = (int)Type.MARCH_PRESET;
    public const int attackRallyCapacityResearch = (int)Type.ATTACK_RALLY_CAPACITY;
    public const int wonderRallyCapacityResearch = (int)Type.WONDER_RALLY_CAPACITY;

    /// <summary>
    /// All four tables must keep the enum's length and order, with 33 as a filler, so adding an id
    /// means appending to names, details, stringId and categories together. MARCH_CAPACITY (35)
    /// reuses the march slot name of id 11.
    /// </summary>
    public static string[] names = { string.Empty,
        ScriptLocalization.ResearchConstruction, ScriptLocalization.ResearchFoodProduction, ScriptLocalization.ResearchWoodProduction, ScriptLocalization.ResearchStoneProduction,
        ScriptLocalization.ResearchIronProduction, ScriptLocalization.ResearchGathering, ScriptLocalization.ResearchGoldGathering, ScriptLocalization.ResearchTroopLoad,
        ScriptLocalization.ResearchMarchSpeed, ScriptLocalization.ResearchScouting, ScriptLocalization.ResearchMarchSlot, ScriptLocalization.ResearchGatheringMarchSpeed,
        ScriptLocalization.ResearchMonsterMarchSpeed, ScriptLocalization.ResearchTroopAttackDebuff, ScriptLocalization.ResearchTroopDefenseDebuff, ScriptLocalization.ResearchTroopHealthDebuff,
        ScriptLocalization.ResearchTrainingSpeed, ScriptLocalization.ResearchTroopAttack, ScriptLocalization.ResearchTroopDefense, ScriptLocalization.ResearchTroopHealth,
        ScriptLocalization.ResearchInfantryAttack, ScriptLocalization.ResearchInfantryDefense, ScriptLocalization.ResearchRangedAttack, ScriptLocalization.ResearchRangedDefense,
        ScriptLocalization.ResearchCavalryAttack, ScriptLocalization.ResearchCavalryDefense, ScriptLocalization.ResearchSiegeAttack, ScriptLocalization.ResearchSiegeDefense,
        ScriptLocalization.ResearchSuppliesSlot1, ScriptLocalization.ResearchSuppliesSlot2, ScriptLocalization.ResearchSuppliesActiveTime, ScriptLocalization.ResearchSuppliesActiveTime2,
        string.Empty,
        ScriptLocalization.ResearchAdvancedVault, ScriptLocalization.ResearchMarchSlot, ScriptLocalization.ResearchEquipmentSlot, ScriptLocalization.ResearchEquipmentSkillPreset,
        ScriptLocalization.ResearchMarchPreset, ScriptLocalization.ResearchAttackRallyCapacity, ScriptLocalization.ResearchWonderRallyCapacity };

    /// <summary>
    /// This table uses the same indexing as names, and entry 35 also reuses the id 11 text.
    /// </summary>
    public static string[] details = { string.Empty,
        ScriptLocalization.ResearchConstructionDetails, ScriptLocalization.ResearchFoodProductionDetails, ScriptLocalization.ResearchWoodProductionDetails, ScriptLocalization.ResearchStoneProductionDetails,
        ScriptLocalization.ResearchIronProductionDetails, ScriptLocalization.ResearchGatheringDetails, ScriptLocalization.ResearchGoldGatheringDetails, ScriptLocalization.ResearchTroopLoadDetails,
        ScriptLocalization.ResearchMarchSpeedDetails, ScriptLocalization.ResearchScoutingDetails, ScriptLocalization.ResearchMarchSlotDetails, ScriptLocalization.ResearchGatheringMarchSpeedDetails,
        ScriptLocalization.ResearchMonsterMarchSpeedDetails, ScriptLocalization.ResearchTroopAttackDebuffDetails, ScriptLocalization.ResearchTroopDefenseDebuffDetails, ScriptLocalization.ResearchTroopHealthDebuffDetails,
        ScriptLocalization.ResearchTrainingSpeedDetails, ScriptLocalization.ResearchTroopAttackDetails, ScriptLocalization.ResearchTroopDefenseDetails, ScriptLocalization.ResearchTroopHealthDetails,
        ScriptLocalization.ResearchInfantryAttackDetails, ScriptLocalization.ResearchInfantryDefenseDetails, ScriptLocalization.ResearchRangedAttackDetails, ScriptLocalization.ResearchRangedDefenseDetails,
        ScriptLocalization.ResearchCavalryAttackDetails, ScriptLocalization.ResearchCavalryDefenseDetails, ScriptLocalization.ResearchSiegeAttackDetails, ScriptLocalization.ResearchSiegeDefenseDetails,
        ScriptLocalization.ResearchSuppliesSlot1Details, ScriptLocalization.ResearchSuppliesSlot2Details, ScriptLocalization.ResearchSuppliesActiveTimeDetails, ScriptLocalization.ResearchSuppliesActiveTime2Details,
        string.Empty,
        ScriptLocalization.ResearchAdvancedVaultDetails, ScriptLocalization.ResearchMarchSlotDetails, ScriptLocalization.ResearchEquipmentSlotDetails, ScriptLocalization.ResearchEquipmentSkillPresetDetails,
        ScriptLocalization.ResearchMarchPresetDetails, ScriptLocalization.ResearchAttackRallyCapacityDetails, ScriptLocalization.ResearchWonderRallyCapacityDetails };

    // Sprite names in the research atlas; also the ids quests and metrics use.
    public static string[] stringId = { string.Empty,
        "construction", "foodProduction", "woodProduction", "stoneProduction", "ironProduction", "gathering", "goldSpeed", "troopLoad",
        "marchSpeed", "scouting", "marchSlot", "gatheringMarchSpeed", "monsterMarchSpeed", "troopAttackDebuff", "troopDefenseDebuff", "troopHealthDebuff",
        "trainingSpeed", "troopAttack", "troopDefense", "troopHealth", "infantryAttack", "infantryDefense", "rangedAttack", "rangedDefense",
        "cavalryAttack", "cavalryDefense", "siegeAttack", "siegeDefense",
        "suppliesSlot1", "suppliesSlot2", "suppliesActiveTime", "suppliesActiveTime2",
        string.Empty,
        "advancedVault", "advancedMarchSlot", "equipmentSlot", "equipmentSkillPreset", "marchPreset", "attackRallyCapacity", "wonderRallyCapacity" };

    /// <summary>
    /// Index 0 and the filler at 33 are Economy. Among the learning-center ids, 34 is Economy, 36
    /// and 37 are Supply, and 35, 38, 39 and 40 are Combat.
    /// </summary>
    public static Category[] categories = { Category.Economy,
        Category.Economy, Category.Economy, Category.Economy, Category.Economy, Category.Economy, Category.Economy, Category.Economy, Category.Economy,
        Category.Combat, Category.Combat, Category.Combat, Category.Combat, Category.Combat, Category.Combat, Category.Combat, Category.Combat,
        Category.Military, Category.Military, Category.Military, Category.Military, Category.Military, Category.Military, Category.Military, Category.Military,
        Category.Military, Category.Military, Category.Military, Category.Military,
        Category.Supply, Category.Supply, Category.Supply, Category.Supply,
        Category.Economy,
        Category.Economy, Category.Combat, Category.Supply, Category.Supply, Category.Combat, Category.Combat, Category.Combat };

    /// <summary>
    /// The name of the research's category, which is also the name of its tree and of its button in the research menu.
    /// </summary>
    public static string GetCategoryString(Type type)
    {
        // (int)type indexes the table directly, so None gives "Economy" and Combat_Scouting (10)
        // gives "Combat". A value cast from an int above 40 throws IndexOutOfRangeException.
        return categories[(int)type].ToString();
    }

    /// <summary>
    /// The research a string id (or a number) names, as quests give it; None when it names none.
    /// </summary>
    public static Type GetResearchType(string id)
    {
        // IndexOf returns the first match, so an empty id matches position 0 rather than the
        // filler at 33 and fails the > 0 test. A null id matches no entry and gives -1.
        int index = Array.IndexOf(stringId, id);
        if (index > 0)
        {
            // For example, "marchSlot" sits at 11 and gives Combat_MarchSlot, while
            // "advancedMarchSlot" gives MARCH_CAPACITY (35).
            return (Type)index;
        }

        int number;
        // Numeric text reaches this point: "35" parses and is defined, giving MARCH_CAPACITY. "33"
        // parses but has no member, and "abc" or null does not parse, so all of these end at None.
        if (int.TryParse(id, out number) && Enum.IsDefined(typeof(Type), number))
        {
            return (Type)number;
        }
        return Type.None;
    }
}
