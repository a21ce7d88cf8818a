/*
 * Maps each hero skill enum value to a static record of its rank, group, kind, bonus-equivalent
 * code and localized name and tooltip, then sums the hero's current skill rewards over that table.
 * Both summing methods pick the table entries whose Group or BonusEquivalent matches the argument.
 * For each match they ask Game.Instance.HeroHandler for the reward at the hero's current level of
 * that skill. For the five production lines (food, wood, stone, iron, silver) they then add the
 * Resource_Production reward on top. The table is filled once during static initialization, and
 * each enum value cast to int is the skill id passed to the hero handler.
 */
using System.Collections.Generic;
using System.Linq;
using I2.Loc;

public class HeroSkillTypes
{
	/// <summary>
	/// Underlying values are implicit and consecutive from None = 0, and the int cast of each
	/// member is the skill id handed to GetSkillReward and GetSkillCurrentLevel. Inserting or
	/// reordering a member shifts the id of every member after it. Higher ranks are not kept beside
	/// their rank-1 member, so Food_Production_2 is 19 and Food_Production_3 is 37.
	/// </summary>
	public enum Type : int
	{
		/// <summary>
		/// The only entry whose BonusEquivalent is left null; it has Group 0 and empty strings in
		/// the table.
		/// </summary>
		None = 0,
		/// <summary>
		/// Values 1 through 18 (Food_Production_1 to Trap_Attack_1) equal their own Group number in
		/// HeroSkillDetails, e.g. Iron_Production_1 is 8 and sits in group 8; later members do not
		/// keep that match.
		/// </summary>
		Food_Production_1,
		Troop_Attack_1,
		Construction_1,
		Research_1,
		Troop_Training_1,
		Wood_Production_1,
		Stone_Production_1,
		Iron_Production_1,
		Silver_Production_1,
		Ranged_Attack_1,
		Siege_Attack_1,
		Cavalry_Attack_1,
		Infantry_Attack_1,
		Gather_1,
		Trap_Building_1,
		Troop_Health_1,
		Troop_Defense_1,
		Trap_Attack_1,
		Food_Production_2,
		Wood_Production_2,
		Iron_Production_2,
		Silver_Production_2,
		Stone_Production_2,
		Construction_2,
		Research_2,
		Trap_Building_2,
		Trap_Attack_2,
		Gather_2,
		Infantry_Attack_2,
		Cavalry_Attack_2,
		Ranged_Attack_2,
		Siege_Attack_2,
		Troop_Training_2,
		Troop_Defense_2,
		Troop_Health_2,
		/// <summary>
		/// Rank-3 members, values 36 to 40, exist only for the five production lines and reuse the
		/// Group and BonusEquivalent of their rank-1 and rank-2 members.
		/// </summary>
		Iron_Production_3,
		Food_Production_3,
		Wood_Production_3,
		Stone_Production_3,
		Silver_Production_3,
		/// <summary>
		/// Members from here on carry no rank suffix and have Rank 1 in the table, except
		/// Troop_Attack_2 (46), which has Rank 2 and shares group 2 with Troop_Attack_1.
		/// </summary>
		Infantry_Defense,
		Cavalry_Defense,
		Ranged_Defense,
		/// <summary>
		/// Resource_Production (44) has its own group 22 and BonusEquivalent 35, so neither filter
		/// picks it up for a production line; the two bonus methods add its reward to those lines
		/// explicitly.
		/// </summary>
		Resource_Production,
		Troop_Load,
		Troop_Attack_2,
		March_Speed,
		Monster_March_Speed,
		Resource_Capacity,
		Enemy_Health_Debuff,
		Enemy_Defense_Debuff,
		Enemy_Attack_Debuff,
		Infantry_Health,
		Cavalry_Health,
		Ranged_Health,
		Rally_Troop_Attack,
		Rally_March_Speed_Debuff,
		/// <summary>
		/// Gathering_Speed (58) through Military_ReduceTrainingCost (64) have no entry in
		/// HeroSkillDetails, so the bonus methods, which walk only that table, never add their
		/// rewards.
		/// </summary>
		Gathering_Speed, Military_TroopHealth, Military_IncreasedAttack, Military_IncreasedDefense, Military_SoftDefense, Military_HardDefense, Military_ReduceTrainingCost,
		/// <summary>
		/// Values 65 to 72, likewise without a table entry and left out of both bonus sums.
		/// </summary>
		Military_IncreasedInfantryAttack, Military_IncreasedInfantryDefense, Military_IncreasedArcherAttack, Military_IncreasedArcherDefense, Military_IncreasedCavalryAttack, Military_IncreasedCavalryDefense, Military_IncreasedSiegeAttack, Military_IncreasedSiegeDefense,
	}
	
	/// <summary>
	/// A value type, so reading an entry out of HeroSkillDetails yields a copy, and changing that
	/// copy's fields does not alter the stored entry.
	/// </summary>
	public struct HeroSkillDetail
	{
		/// <summary>
		/// Holds 1, 2 or 3 in the table, matching the _1/_2/_3 suffix; unsuffixed skills use 1.
		/// Neither method in this class reads it.
		/// </summary>
		public byte Rank;
		/// <summary>
		/// Ties together every rank of one skill line, e.g. Food_Production_1, _2 and _3 all use 1,
		/// and GetBonusValue sums over all entries sharing a group. None has 0, so a call with
		/// group 0 visits that entry.
		/// </summary>
		public byte Group;
		/// <summary>
		/// Holds 0, 1 or 99 in the table. The value is 0 on the production, construction, research,
		/// training and capacity skills, 99 on None and the trap skills, and 1 on the rest. Not
		/// read in this class.
		/// </summary>
		public byte Kind;
		/// <summary>
		/// Only None leaves this unset, and a lifted comparison of null with a number is false, so
		/// GetBonusEquivalentValue never matches None. In the table each Group pairs with exactly
		/// one value here, e.g. group 1 with 4 and group 9 with 12.
		/// </summary>
		public int? BonusEquivalent;
		/// <summary>
		/// Display name taken from a ScriptLocalization property; None uses the empty string.
		/// </summary>
		public string Name;
		/// <summary>
		/// Tooltip text from ScriptLocalization.Get with a term key plus the arguments true and 40,
		/// fetched once when the table is built.
		/// </summary>
		public string Details;
	}
	
	/// <summary>
	/// The static initializer runs every localization lookup in one pass, before the first use of
	/// the class. A later language switch therefore leaves Name and Details in the earlier
	/// language. The field is public and not readonly, so callers can replace the dictionary or its
	/// entries, and both bonus methods read whatever it holds at call time.
	/// </summary>
	public static Dictionary<Type, HeroSkillDetail> HeroSkillDetails = new Dictionary<Type, HeroSkillDetail>
	{
		{
			Type.None, new HeroSkillDetail
			{
				Rank = 0,
				Group = 0,
				Kind = 99,
				Name = string.Empty,
				Details = string.Empty
			}
		},
		{
			Type.Food_Production_1, new HeroSkillDetail
			{
				Rank = 1,
				Group = 1,
				Kind = 0,
				BonusEquivalent = 4,
				Name = ScriptLocalization.HeroSkillFoodProduction,
				Details = ScriptLocalization.Get("HeroSkillFoodProductionToolTip", true, 40)
			}
		},
		{
			Type.Troop_Attack_1, new HeroSkillDetail
			{
				Rank = 1,
				Group = 2,
				Kind = 1,
				BonusEquivalent = 13,
				Name = ScriptLocalization.HeroSkillTroopAttack,
				Details = ScriptLocalization.Get("HeroSkillTroopAttackToolTip", true, 40)
			}
		},
		{
			Type.Construction_1, new HeroSkillDetail
			{
				Rank = 1,
				Group = 3,
				Kind = 0,
				BonusEquivalent = 3,
				Name = ScriptLocalization.HeroSkillConstruction,
				Details = ScriptLocalization.Get("HeroSkillConstructionToolTip", true, 40)
			}
		},
		{
			Type.Research_1, new HeroSkillDetail
			{
				Rank = 1,
				Group = 4,
				Kind = 0,
				BonusEquivalent = 2,
				Name = ScriptLocalization.HeroSkillResearch,
				Details = ScriptLocalization.Get("HeroSkillResearchToolTip", true, 40)
			}
		},
		{
			Type.Troop_Training_1, new HeroSkillDetail
			{
				Rank = 1,
				Group = 5,
				Kind = 0,
				BonusEquivalent = 1,
				Name = ScriptLocalization.HeroSkillTroopTraining,
				Details = ScriptLocalization.Get("HeroSkillTroopTrainingToolTip", true, 40)
			}
		},
		{
			Type.Wood_Production_1, new HeroSkillDetail
			{
				Rank = 1,
				Group = 6,
				Kind = 0,
				BonusEquivalent = 7,
				Name = ScriptLocalization.HeroSkillWoodProduction,
				Details = ScriptLocalization.Get("HeroSkillWoodProductionToolTip", true, 40)
			}
		},
		{
			Type.Stone_Production_1, new HeroSkillDetail
			{
				Rank = 1,
				Group = 7,
				Kind = 0,
				BonusEquivalent = 5,
				Name = ScriptLocalization.HeroSkillStoneProduction,
				Details = ScriptLocalization.Get("HeroSkillStoneProductionToolTip", true, 40)
			}
		},
		{
			Type.Iron_Production_1, new HeroSkillDetail
			{
				Rank = 1,
				Group = 8,
				Kind = 0,
				BonusEquivalent = 6,
				Name = ScriptLocalization.HeroSkillIronProduction,
				Details = ScriptLocalization.Get("HeroSkillIronProductionToolTip", true, 40)
			}
		},
		{
			Type.Silver_Production_1, new HeroSkillDetail
			{
				Rank = 1,
				Group = 9,
				Kind = 0,
				BonusEquivalent = 12,
				Name = ScriptLocalization.HeroSkillSilverProduction,
				Details = ScriptLocalization.Get("HeroSkillSilverProductionToolTip", true, 40)
			}
		},
		{
			Type.Ranged_Attack_1, new HeroSkillDetail
			{
				Rank = 1,
				Group = 10,
				Kind = 1,
				BonusEquivalent = 16,
				Name = ScriptLocalization.HeroSkillRangedAttack,
				Details = ScriptLocalization.Get("HeroSkillRangedAttackToolTip", true, 40)
			}
		},
		{
			Type.Siege_Attack_1, new HeroSkillDetail
			{
				Rank = 1,
				Group = 11,
				Kind = 1,
                BonusEquivalent = 17,
                Name = ScriptLocalization.HeroSkillSiegeAttack,
				Details = ScriptLocalization.Get("HeroSkillSiegeAttackToolTip", true, 40)
			}
		},
		{
			Type.Cavalry_Attack_1, new HeroSkillDetail
			{
				Rank = 1,
				Group = 12,
				Kind = 1,
                BonusEquivalent = 18,
                Name = ScriptLocalization.HeroSkillCavalryAttack,
				Details = ScriptLocalization.Get("HeroSkillCavalryAttackToolTip", true, 40)
			}
		},
		{
			Type.Infantry_Attack_1, new HeroSkillDetail
			{
				Rank = 1,
				Group = 13,
				Kind = 1,
                BonusEquivalent = 19,
                Name = ScriptLocalization.HeroSkillInfantryAttack,
				Details = ScriptLocalization.Get("HeroSkillInfantryAttackToolTip", true, 40)
			}
		},
		{
			Type.Gather_1, new HeroSkillDetail
			{
				Rank = 1,
				Group = 14,
				Kind = 1,
				BonusEquivalent = 10,
				Name = ScriptLocalization.HeroSkillGathering,
				Details = ScriptLocalization.Get("HeroSkillGatheringToolTip", true, 40)
			}
		},
		{
			Type.Trap_Building_1, new HeroSkillDetail
			{
				Rank = 1,
				Group = 15,
				Kind = 99,
                BonusEquivalent = 20,
                Name = ScriptLocalization.HeroSkillTrapBuilding,
				Details = ScriptLocalization.Get("HeroSkillTrapBuildingToolTip", true, 40)
			}
		},
		{
			Type.Troop_Health_1, new HeroSkillDetail
			{
				Rank = 1,
				Group = 16,
				Kind = 1,
                BonusEquivalent = 14,
                Name = ScriptLocalization.HeroSkillTroopHealth,
				Details = ScriptLocalization.Get("HeroSkillTroopHealthToolTip", true, 40)
			}
		},
		{
			Type.Troop_Defense_1, new HeroSkillDetail
			{
				Rank = 1,
				Group = 17,
				Kind = 1,
                BonusEquivalent = 15,
                Name = ScriptLocalization.HeroSkillTroopDefense,
				Details = ScriptLocalization.Get("HeroSkillTroopDefenseToolTip", true, 40)
			}
		},
		{
			Type.Trap_Attack_1, new HeroSkillDetail
			{
				Rank = 1,
				Group = 18,
				Kind = 99,
                BonusEquivalent = 21,
                Name = ScriptLocalization.HeroSkillTrapAttack,
				Details = ScriptLocalization.Get("HeroSkillTrapAttackToolTip", true, 40)
			}
		},
		{
			Type.Food_Production_2, new HeroSkillDetail
			{
				Rank = 2,
				Group = 1,
				Kind = 0,
				BonusEquivalent = 4,
				Name = ScriptLocalization.HeroSkillFoodProduction2,
				Details = ScriptLocalization.Get("HeroSkillFoodProduction2ToolTip", true, 40)
			}
		},
		{
			Type.Wood_Production_2, new HeroSkillDetail
			{
				Rank = 2,
				Group = 6,
				Kind = 0,
				BonusEquivalent = 7,
				Name = ScriptLocalization.HeroSkillWoodProduction2,
				Details = ScriptLocalization.Get("HeroSkillWoodProduction2ToolTip", true, 40)
			}
		},
		{
			Type.Iron_Production_2, new HeroSkillDetail
			{
				Rank = 2,
				Group = 8,
				Kind = 0,
				BonusEquivalent = 6,
				Name = ScriptLocalization.HeroSkillIronProduction2,
				Details = ScriptLocalization.Get("HeroSkillIronProduction2ToolTip", true, 40)
			}
		},
		{
			Type.Silver_Production_2, new HeroSkillDetail
			{
				Rank = 2,
				Group = 9,
				Kind = 0,
				BonusEquivalent = 12,
                Name = ScriptLocalization.HeroSkillSilverProduction2,
				Details = ScriptLocalization.Get("HeroSkillSilverProduction2ToolTip", true, 40)
			}
		},
		{
			Type.Stone_Production_2, new HeroSkillDetail
			{
				Rank = 2,
				Group = 7,
				Kind = 0,
				BonusEquivalent = 5,
                Name = ScriptLocalization.HeroSkillStoneProduction2,
				Details = ScriptLocalization.Get("HeroSkillStoneProduction2ToolTip", true, 40)
			}
		},
		{
			Type.Construction_2, new HeroSkillDetail
			{
				Rank = 2,
				Group = 3,
				Kind = 0,
				BonusEquivalent = 3,
                Name = ScriptLocalization.HeroSkillConstruction2,
				Details = ScriptLocalization.Get("HeroSkillConstruction2ToolTip", true, 40)
			}
		},
		{
			Type.Research_2, new HeroSkillDetail
			{
				Rank = 2,
				Group = 4,
				Kind = 0,
				BonusEquivalent = 2,
                Name = ScriptLocalization.HeroSkillResearch2,
				Details = ScriptLocalization.Get("HeroSkillResearch2ToolTip", true, 40)
			}
		},
		{
			Type.Trap_Building_2, new HeroSkillDetail
			{
				Rank = 2,
				Group = 15,
				Kind = 99,
                BonusEquivalent = 20,
                Name = ScriptLocalization.HeroSkillTrapBuilding2,
				Details = ScriptLocalization.Get("HeroSkillTrapBuilding2ToolTip", true, 40)
			}
		},
		{
			Type.Trap_Attack_2, new HeroSkillDetail
			{
				Rank = 2,
				Group = 18,
				Kind = 99,
                BonusEquivalent = 21,
                Name = ScriptLocalization.HeroSkillTrapAttack2,
				Details = ScriptLocalization.Get("HeroSkillTrapAttack2ToolTip", true, 40)
			}
		},
		{
			Type.Gather_2, new HeroSkillDetail
			{
				Rank = 2,
				Group = 14,
				Kind = 1,
				BonusEquivalent = 10,
                Name = ScriptLocalization.HeroSkillGathering2,
				Details = ScriptLocalization.Get("HeroSkillGathering2ToolTip", true, 40)
			}
		},
		{
			Type.Infantry_Attack_2, new HeroSkillDetail
			{
				Rank = 2,
				Group = 13,
				Kind = 1,
                BonusEquivalent = 19,
                Name = ScriptLocalization.HeroSkillInfantryAttack2,
				Details = ScriptLocalization.Get("HeroSkillInfantryAttack2ToolTip", true, 40)
			}
		},
		{
			Type.Cavalry_Attack_2, new HeroSkillDetail
			{
				Rank = 2,
				Group = 12,
				Kind = 1,
                BonusEquivalent = 18,
                Name = ScriptLocalization.HeroSkillCavalryAttack2,
				Details = ScriptLocalization.Get("HeroSkillCavalryAttack2ToolTip", true, 40)
			}
		},
		{
			Type.Ranged_Attack_2, new HeroSkillDetail
			{
				Rank = 2,
				Group = 10,
				Kind = 1,
				BonusEquivalent = 16,
                Name = ScriptLocalization.HeroSkillRangedAttack2,
				Details = ScriptLocalization.Get("HeroSkillRangedAttack2ToolTip", true, 40)
			}
		},
		{
			Type.Siege_Attack_2, new HeroSkillDetail
			{
				Rank = 2,
				Group = 11,
				Kind = 1,
				BonusEquivalent = 17,
                Name = ScriptLocalization.HeroSkillSiegeAttack2,
				Details = ScriptLocalization.Get("HeroSkillSiegeAttack2ToolTip", true, 40)
			}
		},
		{
			Type.Troop_Training_2, new HeroSkillDetail
			{
				Rank = 2,
				Group = 5,
				Kind = 0,
				BonusEquivalent = 1,
                Name = ScriptLocalization.HeroSkillTroopTraining2,
				Details = ScriptLocalization.Get("HeroSkillTroopTraining2ToolTip", true, 40)
			}
		},
		{
			Type.Troop_Defense_2, new HeroSkillDetail
			{
				Rank = 2,
				Group = 17,
				Kind = 1,
				BonusEquivalent = 15,
                Name = ScriptLocalization.HeroSkillTroopDefense2,
				Details = ScriptLocalization.Get("HeroSkillTroopDefense2ToolTip", true, 40)
			}
		},
		{
			Type.Troop_Health_2, new HeroSkillDetail
			{
				Rank = 2,
				Group = 16,
				Kind = 1,
				BonusEquivalent = 14,
                Name = ScriptLocalization.HeroSkillTroopHealth2,
				Details = ScriptLocalization.Get("HeroSkillTroopHealth2ToolTip", true, 40)
			}
		},
		{
			Type.Iron_Production_3, new HeroSkillDetail
			{
				Rank = 3,
				Group = 8,
				Kind = 0,
				BonusEquivalent = 6,
                Name = ScriptLocalization.HeroSkillIronProduction3,
				Details = ScriptLocalization.Get("HeroSkillIronProduction3ToolTip", true, 40)
			}
		},
		{
			Type.Food_Production_3, new HeroSkillDetail
			{
				Rank = 3,
				Group = 1,
				Kind = 0,
				BonusEquivalent = 4,
                Name = ScriptLocalization.HeroSkillFoodProduction3,
				Details = ScriptLocalization.Get("HeroSkillFoodProduction3ToolTip", true, 40)
			}
		},
		{
			Type.Wood_Production_3, new HeroSkillDetail
			{
				Rank = 3,
				Group = 6,
				Kind = 0,
				BonusEquivalent = 7,
                Name = ScriptLocalization.HeroSkillWoodProduction3,
				Details = ScriptLocalization.Get("HeroSkillWoodProduction3ToolTip", true, 40)
			}
		},
		{
			Type.Stone_Production_3, new HeroSkillDetail
			{
				Rank = 3,
				Group = 7,
				Kind = 0,
				BonusEquivalent = 5,
                Name = ScriptLocalization.HeroSkillStoneProduction3,
				Details = ScriptLocalization.Get("HeroSkillStoneProduction3ToolTip", true, 40)
			}
		},
		{
			Type.Silver_Production_3, new HeroSkillDetail
			{
				Rank = 3,
				Group = 9,
				Kind = 0,
				BonusEquivalent = 12,
                Name = ScriptLocalization.HeroSkillSilverProduction3,
				Details = ScriptLocalization.Get("HeroSkillSilverProduction3ToolTip", true, 40)
			}
		},
		{
			Type.Infantry_Defense, new HeroSkillDetail
			{
				Rank = 1,
				Group = 19,
				Kind = 1,
				BonusEquivalent = 25,
                Name = ScriptLocalization.HeroSkillInfantryDefense,
				Details = ScriptLocalization.Get("HeroSkillInfantryDefenseToolTip", true, 40)
			}
		},
		{
			Type.Cavalry_Defense, new HeroSkillDetail
			{
				Rank = 1,
				Group = 20,
				Kind = 1,
				BonusEquivalent = 24,
                Name = ScriptLocalization.HeroSkillCavalryDefense,
				Details = ScriptLocalization.Get("HeroSkillCavalryDefenseToolTip", true, 40)
			}
		},
		{
			Type.Ranged_Defense, new HeroSkillDetail
			{
				Rank = 1,
				Group = 21,
				Kind = 1,
				BonusEquivalent = 22,
                Name = ScriptLocalization.HeroSkillRangedDefense,
				Details = ScriptLocalization.Get("HeroSkillRangedDefenseToolTip", true, 40)
			}
		},
		{
			Type.Resource_Production, new HeroSkillDetail
			{
				Rank = 1,
				Group = 22,
				Kind = 0,
				BonusEquivalent = 35,
                Name = ScriptLocalization.HeroSkillAllResources,
				Details = ScriptLocalization.Get("HeroSkillAllResourcesToolTip", true, 40)
			}
		},
		{
			Type.Troop_Load, new HeroSkillDetail
			{
				Rank = 1,
				Group = 23,
				Kind = 1,
				BonusEquivalent = 8,
                Name = ScriptLocalization.ResearchTroopLoad,
				Details = ScriptLocalization.Get("HeroSkillTroopLoadToolTip", true, 40)
			}
		},
		{
			Type.Troop_Attack_2, new HeroSkillDetail
			{
				Rank = 2,
				Group = 2,
				Kind = 1,
                BonusEquivalent = 13,
                Name = ScriptLocalization.HeroSkillTroopAttack2,
				Details = ScriptLocalization.Get("HeroSkillTroopAttack2ToolTip", true, 40)
			}
		},
		{
			Type.March_Speed, new HeroSkillDetail
			{
				Rank = 1,
				Group = 24,
				Kind = 1,
				BonusEquivalent = 9,
                Name = ScriptLocalization.HeroSkillMarchSpeed,
				Details = ScriptLocalization.Get("HeroSkillMarchSpeedToolTip", true, 40)
			}
		},
		{
			Type.Monster_March_Speed, new HeroSkillDetail
			{
				Rank = 1,
				Group = 25,
				Kind = 1,
                BonusEquivalent = 31,
                Name = ScriptLocalization.HeroSkillMonsterMarchSpeed,
				Details = ScriptLocalization.Get("HeroSkillMonsterMarchSpeedToolTip", true, 40)
			}
		},
		{
			Type.Resource_Capacity, new HeroSkillDetail
			{
				Rank = 1,
				Group = 26,
				Kind = 0,
				BonusEquivalent = 36,
                Name = ScriptLocalization.HeroSkillResourceCapacity,
				Details = ScriptLocalization.Get("HeroSkillResourceCapacityToolTip", true, 40)
			}
		},
		{
			Type.Enemy_Health_Debuff, new HeroSkillDetail
			{
				Rank = 1,
				Group = 27,
				Kind = 1,
				BonusEquivalent = 33,
                Name = ScriptLocalization.ResearchTroopHealthDebuff,
				Details = ScriptLocalization.Get("HeroSkillTroopHealthDebuffToolTip", true, 40)
			}
		},
		{
			Type.Enemy_Defense_Debuff, new HeroSkillDetail
			{
				Rank = 1,
				Group = 28,
				Kind = 1,
				BonusEquivalent = 32,
                Name = ScriptLocalization.HeroSkillTroopDefenseDebuff,
				Details = ScriptLocalization.Get("HeroSkillTroopDefenseDebuffToolTip", true, 40)
			}
		},
		{
			Type.Enemy_Attack_Debuff, new HeroSkillDetail
			{
				Rank = 1,
				Group = 29,
				Kind = 1,
				BonusEquivalent = 34,
                Name = ScriptLocalization.HeroSkillTroopAttackDebuff,
				Details = ScriptLocalization.Get("HeroSkillTroopAttackDebuffToolTip", true, 40)
			}
		},
		{
			Type.Infantry_Health, new HeroSkillDetail
			{
				Rank = 1,
				Group = 30,
				Kind = 1,
				BonusEquivalent = 37,
                Name = ScriptLocalization.HeroSkillInfantryHealth,
				Details = ScriptLocalization.Get("HeroSkillInfantryHealthToolTip", true, 40)
			}
		},
		{
			Type.Cavalry_Health, new HeroSkillDetail
			{
				Rank = 1,
				Group = 31,
				Kind = 1,
				BonusEquivalent = 38,
                Name = ScriptLocalization.HeroSkillCavalryHealth,
				Details = ScriptLocalization.Get("HeroSkillCavalryHealthToolTip", true, 40)
			}
		},
		{
			Type.Ranged_Health, new HeroSkillDetail
			{
				Rank = 1,
				Group = 32,
				Kind = 1,
				BonusEquivalent = 39,
                Name = ScriptLocalization.HeroSkillRangedHealth,
				Details = ScriptLocalization.Get("HeroSkillRangedHealthToolTip", true, 40)
			}
		},
		{
			Type.Rally_Troop_Attack, new HeroSkillDetail
			{
				Rank = 1,
				Group = 33,
				Kind = 1,
				BonusEquivalent = 40,
                Name = ScriptLocalization.HeroSkillRallyTroopAttack,
				Details = ScriptLocalization.Get("HeroSkillRallyTroopAttackTooltip", true, 40)
			}
		},
		{
			Type.Rally_March_Speed_Debuff, new HeroSkillDetail
			{
				Rank = 1,
				Group = 34,
				Kind = 1,
				BonusEquivalent = 41,
                Name = ScriptLocalization.HeroSkillRallyMarchSpeedDebuff,
				Details = ScriptLocalization.Get("HeroSkillRallyMarchSpeedDebuffTooltip", true, 40)
			}
		}
	};
	
	/// <summary>
	/// Returns the hero's total current reward for one skill line. For example, GetBonusValue(1)
	/// adds the rewards of Food_Production_1, _2 and _3 at their current levels, then the
	/// Resource_Production reward. The total is cast to int at the end, so a sum of 10.5 comes back
	/// as 10.
	/// </summary>
	public static int GetBonusValue(byte HeroSkillGroup)
	{
		// ToList copies the entries into a list before filtering. For each entry whose Group
		// matches, the hero's current level of that skill id is passed to GetSkillReward, and the
		// results are summed. Game.Instance, its HeroHandler and Hero are dereferenced directly,
		// so they must be non-null. A group with no entries sums to 0.
		float bonusValue = HeroSkillDetails.ToList()
			.Where(x => x.Value.Group == HeroSkillGroup).Sum(y => Game.Instance.HeroHandler.GetSkillReward((int)y.Key, Game.Instance.HeroHandler.Hero.GetSkillCurrentLevel((int)y.Key, false, 0)));
		// Groups 1, 6, 7, 8 and 9 hold the food, wood, stone, iron and silver production entries
		// in the table. Only these groups also receive the all-resources skill's reward.
		if (new [] {1, 6, 7, 8, 9}.Contains((int)HeroSkillGroup))
		{
			// Resource_Production is in group 22, so the filter above never counted it for these
			// groups, and adding it here counts it once.
			bonusValue += Game.Instance.HeroHandler.GetSkillReward((int)Type.Resource_Production, Game.Instance.HeroHandler.Hero.GetSkillCurrentLevel((int)Type.Resource_Production, false, 0));
		}

		// The cast truncates toward zero rather than rounding; GetBonusEquivalentValue keeps the
		// fraction instead.
		return (int)bonusValue;
	}
	
	/// <summary>
	/// Same sum as GetBonusValue, but it selects entries by BonusEquivalent code and returns the
	/// float. Each code pairs with one group in the table, so GetBonusEquivalentValue(7) covers the
	/// same wood entries as GetBonusValue(6).
	/// </summary>
	public static float GetBonusEquivalentValue(byte BonusEquivalent)
	{
		// The byte argument is compared against the nullable int field. None's null never matches,
		// so code 0 finds nothing and yields 0, as does any code absent from the table.
		float bonus = HeroSkillDetails.ToList()
			.Where(x => x.Value.BonusEquivalent == BonusEquivalent).Sum(y => Game.Instance.HeroHandler.GetSkillReward((int)y.Key, Game.Instance.HeroHandler.Hero.GetSkillCurrentLevel((int)y.Key, false, 0)));
		// Codes 4, 5, 6, 7 and 12 are the BonusEquivalent values of the food, stone, iron, wood
		// and silver lines. These are the same lines as groups 1, 7, 8, 6 and 9 in GetBonusValue.
		if (new [] {4, 5, 6, 7, 12}.Contains((int)BonusEquivalent))
		{
			// Resource_Production's own code is 35, outside this set, so its reward is added
			// exactly once for each production code.
			bonus += Game.Instance.HeroHandler.GetSkillReward((int)Type.Resource_Production, Game.Instance.HeroHandler.Hero.GetSkillCurrentLevel((int)Type.Resource_Production, false, 0));
		}

		// Returned without truncation, unlike GetBonusValue's result.
		return bonus;
	}
}
