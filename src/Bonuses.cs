/*
 * Computes the player's percentage bonuses and applies them to durations, loads, march sizes and
 * march speeds. A JSON node keyed by the bonus type number as text supplies each base value. Most
 * getters then add hero contributions from skills, equipment and supplies, and some add them only
 * while the hero is not captured. Speed bonuses divide durations, while load, size and march speed
 * bonuses multiply amounts. The Type numbers also index the static Names and bonusImageDetails
 * tables, which must keep the same order, and Categories groups the types.
 */
using UnityEngine;
using System.Collections.Generic;
using SimpleJson;

public class Bonuses
{
	/// <summary>
	/// These numbers serve as array indexes into Names and bonusImageDetails and as the keys read
	/// from bonusJson, so renumbering or inserting a value shifts all three.
	/// </summary>
	public enum Type : int
	{
		None = 0,
		TroopTraining = 1,
		Research = 2,
		Construction = 3,
		FoodProduction = 4,
		StoneProduction = 5,
		IronProduction = 6, 
		WoodProduction = 7,
		TroopLoad = 8,
		MarchSpeed = 9,
		Gathering = 10,
		GoldGatheringSpeed = 11,
		SilverProduction = 12,
		//Battle
		TroopAttack = 13,
		TroopHealth = 14,
		TroopDefense = 15,
		RangedAttack = 16,
		SiegeAttack = 17,
		CavalryAttack = 18,
		InfantryAttack = 19,
		TrapBuilding = 20,
		TrapAttack = 21,
		RangedDefense = 22,
		SiegeDefense = 23,
		CavalryDefense = 24,
		InfantryDefense = 25,
		UpkeepReduction = 26,
		MarchSize = 27,
		TradeMarchSpeed = 28,
		Antiscout = 29,
		GatheringMarchSpeed = 30,
		MonsterMarchSpeed = 31,
		TroopDefenseDebuff = 32,
		TroopHealthDebuff = 33,
		TroopAttackDebuff = 34,
		ResourceProduction = 35,
		ResourceCapacity = 36,
		InfantryHealth = 37,
		CavalryHealth = 38,
		RangedHealth = 39,
		RallyTroopAttack = 40,
		RallyMarchSpeedDebuff = 41,
		MoreLordXp = 42,
		SuppliesActiveTime = 43,
	}

	/// <summary>
	/// Base bonus per type as received; keys are type numbers as strings, and values are
	/// percentages that the getters below add to 100.
	/// </summary>
	private SimpleJson.JSONNode bonusJson;

	public Bonuses(SimpleJson.JSONNode json)
	{
		bonusJson = json;
	}

	/// <summary>
	/// Groups type numbers under category keys. None, TrapBuilding, TrapAttack and Antiscout appear
	/// in no group, so anything built only from Categories leaves them out.
	/// </summary>
	public static Dictionary<string, List<int>> Categories = new Dictionary<string, List<int>>()
	{
		{	"EconomySpeed",
			new List<int>() {
				(int)Bonuses.Type.Construction,
				(int)Bonuses.Type.Research,
				(int)Bonuses.Type.TroopTraining,
			}
		},
		{	"EconomyResources",
			new List<int>() {
				(int)Bonuses.Type.UpkeepReduction,
				(int)Bonuses.Type.FoodProduction,
				(int)Bonuses.Type.SilverProduction,
				(int)Bonuses.Type.IronProduction,
				(int)Bonuses.Type.StoneProduction,
				(int)Bonuses.Type.WoodProduction,
				(int)Bonuses.Type.ResourceProduction,
				(int)Bonuses.Type.ResourceCapacity,
			}
		},
		{	"TroopsMilitary",
			new List<int>() {
				(int)Bonuses.Type.MarchSpeed,
				(int)Bonuses.Type.MarchSize,
				(int)Bonuses.Type.TroopAttack,
				(int)Bonuses.Type.TroopHealth,
				(int)Bonuses.Type.TroopDefense,
				(int)Bonuses.Type.TroopDefenseDebuff,
				(int)Bonuses.Type.TroopHealthDebuff,
				(int)Bonuses.Type.TroopAttackDebuff,
				(int)Bonuses.Type.InfantryAttack,
				(int)Bonuses.Type.InfantryDefense,
				(int)Bonuses.Type.InfantryHealth,
				(int)Bonuses.Type.CavalryAttack,
				(int)Bonuses.Type.CavalryDefense,
				(int)Bonuses.Type.CavalryHealth,
				(int)Bonuses.Type.RangedAttack,
				(int)Bonuses.Type.RangedDefense,
				(int)Bonuses.Type.RangedHealth,
				(int)Bonuses.Type.SiegeAttack,
				(int)Bonuses.Type.SiegeDefense,
				(int)Bonuses.Type.RallyTroopAttack,
				(int)Bonuses.Type.RallyMarchSpeedDebuff,
			}
		},
		{	"TroopsResources",
			new List<int>() {
				(int)Bonuses.Type.TroopLoad,
				(int)Bonuses.Type.Gathering,
				(int)Bonuses.Type.GoldGatheringSpeed,
				(int)Bonuses.Type.GatheringMarchSpeed,
				(int)Bonuses.Type.MonsterMarchSpeed,
				(int)Bonuses.Type.TradeMarchSpeed,
			}
		},
		{	"Lord",
			new List<int>() {
				(int)Bonuses.Type.MoreLordXp,
				(int)Bonuses.Type.SuppliesActiveTime,
			}
		},
	};

	/// <summary>
	/// Localized label per type, indexed by type number, with an empty entry 0 for None. The
	/// strings are read once during static initialization, so RefreshBonusesNames has to be called
	/// to pick up localization values that change later.
	/// </summary>
	public static string[] Names = new string[]
	{
		string.Empty,
		I2.Loc.ScriptLocalization.ResearchTrainingSpeed,
		I2.Loc.ScriptLocalization.ResearchSpeedBonus,
		I2.Loc.ScriptLocalization.ResearchConstruction,
		I2.Loc.ScriptLocalization.FoodProduction,
		I2.Loc.ScriptLocalization.StoneProduction,
		I2.Loc.ScriptLocalization.IronProduction,
		I2.Loc.ScriptLocalization.WoodProduction,
		I2.Loc.ScriptLocalization.ResearchTroopLoad,
		I2.Loc.ScriptLocalization.ResearchMarchSpeed,
		I2.Loc.ScriptLocalization.ResearchGathering,
		I2.Loc.ScriptLocalization.ResearchGoldGathering,
		I2.Loc.ScriptLocalization.SilverProduction,
		I2.Loc.ScriptLocalization.HeroSkillTroopAttack,
		I2.Loc.ScriptLocalization.HeroSkillTroopHealth,
		I2.Loc.ScriptLocalization.HeroSkillTroopDefense,
		I2.Loc.ScriptLocalization.HeroSkillRangedAttack,
		I2.Loc.ScriptLocalization.HeroSkillSiegeAttack,
		I2.Loc.ScriptLocalization.HeroSkillCavalryAttack,
		I2.Loc.ScriptLocalization.HeroSkillInfantryAttack,
		I2.Loc.ScriptLocalization.HeroSkillTrapBuilding,
		I2.Loc.ScriptLocalization.HeroSkillTrapAttack,
		I2.Loc.ScriptLocalization.HeroSkillRangedDefense,
		I2.Loc.ScriptLocalization.ResearchSiegeDefense,
		I2.Loc.ScriptLocalization.HeroSkillCavalryDefense,
		I2.Loc.ScriptLocalization.HeroSkillInfantryDefense,
		I2.Loc.ScriptLocalization.HeroSkillUpkeepReduction,
		I2.Loc.ScriptLocalization.HeroSkillMarchSize,
		I2.Loc.ScriptLocalization.HeroSkillTradeMarchSpeed,
		I2.Loc.ScriptLocalization.antiscoutBoosterTitle,
		I2.Loc.ScriptLocalization.ResearchGatheringMarchSpeed,
		I2.Loc.ScriptLocalization.ResearchMonsterMarchSpeed,
		I2.Loc.ScriptLocalization.ResearchTroopDefenseDebuff,
		I2.Loc.ScriptLocalization.ResearchTroopHealthDebuff,
		I2.Loc.ScriptLocalization.ResearchTroopAttackDebuff,
		I2.Loc.ScriptLocalization.HeroSkillAllResources,
		I2.Loc.ScriptLocalization.HeroSkillResourceCapacity,
		I2.Loc.ScriptLocalization.HeroSkillInfantryHealth,
		I2.Loc.ScriptLocalization.HeroSkillCavalryHealth,
		I2.Loc.ScriptLocalization.HeroSkillRangedHealth,
		I2.Loc.ScriptLocalization.HeroSkillRallyTroopAttack,
		I2.Loc.ScriptLocalization.HeroSkillRallyMarchSpeedDebuff,
		I2.Loc.ScriptLocalization.LordXpBonus,
		I2.Loc.ScriptLocalization.ResearchSuppliesActiveTime,
	};

	/// <summary>
	/// Atlas and sprite name per type, in the same index order as Names and Type: 44 entries, from
	/// 0 through SuppliesActiveTime. The atlases are read from TextureHandler.Instance during
	/// static initialization, so that instance has to exist before Bonuses is first used.
	/// </summary>
	public static List<BonusImageDetails> bonusImageDetails = new List<BonusImageDetails>
	{
		new BonusImageDetails(TextureHandler.Instance.gameAtlas, string.Empty),
		new BonusImageDetails(TextureHandler.Instance.gameAtlas, "trainingSpeedBooster"),
		new BonusImageDetails(TextureHandler.Instance.gameAtlas, "researchSpeedBooster"),
		new BonusImageDetails(TextureHandler.Instance.gameAtlas, "constructionSpeedBooster"),
		new BonusImageDetails(TextureHandler.Instance.gameAtlas, "foodProductionBooster"),
		new BonusImageDetails(TextureHandler.Instance.gameAtlas, "stoneProductionBooster"),
		new BonusImageDetails(TextureHandler.Instance.gameAtlas, "ironProductionBooster"),
		new BonusImageDetails(TextureHandler.Instance.gameAtlas, "woodProductionBooster"),
		new BonusImageDetails(TextureHandler.Instance.researchAtlas, "troopLoad"),
		new BonusImageDetails(TextureHandler.Instance.gameAtlas, "marchSpeedBooster"),
		new BonusImageDetails(TextureHandler.Instance.gameAtlas, "gatheringSpeedBooster"),
		new BonusImageDetails(TextureHandler.Instance.researchAtlas, "goldSpeed"),
		new BonusImageDetails(TextureHandler.Instance.gameAtlas, "silverProductionBooster"),
		new BonusImageDetails(TextureHandler.Instance.gameAtlas, "troopAttackBooster"),
		new BonusImageDetails(TextureHandler.Instance.gameAtlas, "troopHealthBooster"),
		new BonusImageDetails(TextureHandler.Instance.gameAtlas, "troopDefenseBooster_special"),
		new BonusImageDetails(TextureHandler.Instance.researchAtlas, "rangedAttack"),
		new BonusImageDetails(TextureHandler.Instance.researchAtlas, "siegeAttack"),
		new BonusImageDetails(TextureHandler.Instance.researchAtlas, "cavalryAttack"),
		new BonusImageDetails(TextureHandler.Instance.researchAtlas, "infantryAttack"),
		new BonusImageDetails(TextureHandler.Instance.researchAtlas, "trapBuilding"),
		new BonusImageDetails(TextureHandler.Instance.researchAtlas, "trapAttack"),
		new BonusImageDetails(TextureHandler.Instance.researchAtlas, "rangedDefense"),
		new BonusImageDetails(TextureHandler.Instance.researchAtlas, "siegeDefense"),
		new BonusImageDetails(TextureHandler.Instance.researchAtlas, "cavalryDefense"),
		new BonusImageDetails(TextureHandler.Instance.researchAtlas, "infantryDefense"),
		new BonusImageDetails(TextureHandler.Instance.gameAtlas, "upkeepReductionBooster"),
		new BonusImageDetails(TextureHandler.Instance.gameAtlas, "marchSizeBooster"),
		new BonusImageDetails(TextureHandler.Instance.gameAtlas, string.Empty),
		new BonusImageDetails(TextureHandler.Instance.gameAtlas, "antiscoutBooster"),
		new BonusImageDetails(TextureHandler.Instance.researchAtlas, "gatheringMarchSpeed"),
		new BonusImageDetails(TextureHandler.Instance.researchAtlas, "monsterMarchSpeed"),
		new BonusImageDetails(TextureHandler.Instance.researchAtlas, "troopDefenseDebuff"),
		new BonusImageDetails(TextureHandler.Instance.researchAtlas, "troopHealthDebuff"),
		new BonusImageDetails(TextureHandler.Instance.researchAtlas, "troopAttackDebuff"),
		new BonusImageDetails(TextureHandler.Instance.researchAtlas, "resourceProduction"),
		new BonusImageDetails(TextureHandler.Instance.researchAtlas, "resourceCapacity"),
		new BonusImageDetails(TextureHandler.Instance.researchAtlas, "infantryHealth"),
		new BonusImageDetails(TextureHandler.Instance.researchAtlas, "cavalryHealth"),
		new BonusImageDetails(TextureHandler.Instance.researchAtlas, "rangedHealth"),
		new BonusImageDetails(TextureHandler.Instance.researchAtlas, "rallyTroopAttack"),
		new BonusImageDetails(TextureHandler.Instance.researchAtlas, "rallyMarchSpeedDebuff"),
		new BonusImageDetails(TextureHandler.Instance.gameAtlas, "lordXpBooster"),
		new BonusImageDetails(TextureHandler.Instance.researchAtlas, "suppliesActiveTime"),
	};

	/// <summary>
	/// Rewrites every slot of the shared static Names array from the localization getters. Although
	/// this is an instance method, it changes the labels seen by every Bonuses object. Each index
	/// must match its Type number.
	/// </summary>
	public void RefreshBonusesNames()
	{
		Names[0] = string.Empty;
		Names[1] = I2.Loc.ScriptLocalization.ResearchTrainingSpeed;
		Names[2] = I2.Loc.ScriptLocalization.ResearchSpeedBonus;
		Names[3] = I2.Loc.ScriptLocalization.ResearchConstruction;
		Names[4] = I2.Loc.ScriptLocalization.FoodProduction;
		Names[5] = I2.Loc.ScriptLocalization.StoneProduction;
		Names[6] = I2.Loc.ScriptLocalization.IronProduction;
		Names[7] = I2.Loc.ScriptLocalization.WoodProduction;
		Names[8] = I2.Loc.ScriptLocalization.ResearchTroopLoad;
		Names[9] = I2.Loc.ScriptLocalization.ResearchMarchSpeed;
		Names[10] = I2.Loc.ScriptLocalization.ResearchGathering;
		Names[11] = I2.Loc.ScriptLocalization.ResearchGoldGathering;
		Names[12] = I2.Loc.ScriptLocalization.SilverProduction;
		Names[13] = I2.Loc.ScriptLocalization.HeroSkillTroopAttack;
		Names[14] = I2.Loc.ScriptLocalization.HeroSkillTroopHealth;
		Names[15] = I2.Loc.ScriptLocalization.HeroSkillTroopDefense;
		Names[16] = I2.Loc.ScriptLocalization.HeroSkillRangedAttack;
		Names[17] = I2.Loc.ScriptLocalization.HeroSkillSiegeAttack;
		Names[18] = I2.Loc.ScriptLocalization.HeroSkillCavalryAttack;
		Names[19] = I2.Loc.ScriptLocalization.HeroSkillInfantryAttack;
		Names[20] = I2.Loc.ScriptLocalization.HeroSkillTrapBuilding;
		Names[21] = I2.Loc.ScriptLocalization.HeroSkillTrapAttack;
		Names[22] = I2.Loc.ScriptLocalization.HeroSkillRangedDefense;
		Names[23] = I2.Loc.ScriptLocalization.ResearchSiegeDefense;
		Names[24] = I2.Loc.ScriptLocalization.HeroSkillCavalryDefense;
		Names[25] = I2.Loc.ScriptLocalization.HeroSkillInfantryDefense;
		Names[26] = I2.Loc.ScriptLocalization.HeroSkillUpkeepReduction;
		Names[27] = I2.Loc.ScriptLocalization.HeroSkillMarchSize;
		Names[28] = I2.Loc.ScriptLocalization.HeroSkillTradeMarchSpeed;
		Names[29] = I2.Loc.ScriptLocalization.antiscoutBoosterTitle;
		Names[30] = I2.Loc.ScriptLocalization.ResearchGatheringMarchSpeed;
		Names[31] = I2.Loc.ScriptLocalization.ResearchMonsterMarchSpeed;
		Names[32] = I2.Loc.ScriptLocalization.ResearchTroopDefenseDebuff;
		Names[33] = I2.Loc.ScriptLocalization.ResearchTroopHealthDebuff;
		Names[34] = I2.Loc.ScriptLocalization.ResearchTroopAttackDebuff;
		Names[35] = I2.Loc.ScriptLocalization.HeroSkillAllResources;
		Names[36] = I2.Loc.ScriptLocalization.HeroSkillResourceCapacity;
		Names[37] = I2.Loc.ScriptLocalization.HeroSkillInfantryHealth;
		Names[38] = I2.Loc.ScriptLocalization.HeroSkillCavalryHealth;
		Names[39] = I2.Loc.ScriptLocalization.HeroSkillRangedHealth;
		Names[40] = I2.Loc.ScriptLocalization.HeroSkillRallyTroopAttack;
		Names[41] = I2.Loc.ScriptLocalization.HeroSkillRallyMarchSpeedDebuff;
		Names[42] = I2.Loc.ScriptLocalization.LordXpBonus;
		Names[43] = I2.Loc.ScriptLocalization.ResearchSuppliesActiveTime;
	}

	public Type GetBonusType(int _id)
	{
		// This is a plain cast with no range check, so an unknown number becomes an undefined Type
		// value instead of raising an error.
		return (Type)_id;
	}

	public string GetBonusLocalizedName(int _id)
	{
		// There is no bounds check here: an id outside 0..43 throws IndexOutOfRangeException,
		// unlike GetBonusImageDetails.
		return Names[_id];
	}

	public BonusImageDetails GetBonusImageDetails(int _id)
	{
		// Out-of-range ids, negatives included, return null, so callers must handle a missing
		// entry.
		if (_id < 0 || _id >= bonusImageDetails.Count)
		{
			return null;
		}

		return bonusImageDetails[_id];
	}

	/// <summary>
	/// Total percentage for one type. It starts from the bonusJson base and, when includeHero is
	/// true and the hero is not captured, adds the skill equivalent, the equipped gear and any
	/// active supplies. Example: 20 from JSON, 5 from skills and 10 from gear give 35.
	/// </summary>
	public float GetBonusValue(Type type, bool includeHero = true)
	{
		Type stype = type;
		object val = null;
		float bonus = 0;

		// The key is the type number as text, for example "9" for MarchSpeed; a missing key leaves
		// the base at 0.
		if (bonusJson.TryGetValue(((int)stype) + string.Empty, out val))
		{
			bonus = ConvertJson.ToInt32(val);
		}

		// The captured check is part of the same condition, so a captured hero contributes nothing
		// even when includeHero is set.
		if ((Game.Instance.HeroHandler.Hero.Status != Hero.HeroStatus.Captured) && includeHero)
		{
			bonus += HeroSkillTypes.GetBonusEquivalentValue((byte)type);
			bonus += Game.Instance.HeroCurrentEquipment.GetEquippedBonus(type);

			// When there are no current supplies, they add nothing.
			if (Game.Instance.HeroCurrentSupplies != null)
			{
				bonus += Game.Instance.HeroCurrentSupplies.GetEquippedBonus(type);
			}
		}

		return bonus;
	}

	/// <summary>
	/// Unlike GetBonusValue, this adds only equipped gear to the JSON base, with no skill term and
	/// no captured check.
	/// </summary>
	private float GetBonusMarchSize(bool includeHero)
	{
		Type type = Type.MarchSize;
		object val = null;
		float bonus = 0;

		if (bonusJson.TryGetValue(((int)type) + string.Empty, out val))
		{
			bonus = ConvertJson.ToInt32(val);
		}

		if (includeHero)
		{
			bonus += Game.Instance.HeroCurrentEquipment.GetEquippedBonus(type);
		}

		return bonus;
	}

	public float GetRealMarchSize(uint originalMarchSize, bool includeHero)
	{
		float bonus = GetBonusMarchSize(includeHero);
		// Example: 1000 troops with a 25 bonus give 1000 * 125 / 100 = 1250. The uint cast
		// truncates any fraction, and the value is widened back to float on return.
		float marchSize = originalMarchSize * ((100 + bonus) / 100f);

		return (uint)marchSize;
	}

	/// <summary>
	/// The skill part comes from the Troop_Training_1 skill group via HeroSkillTypes.GetBonusValue,
	/// not the per-type equivalent used in GetBonusValue. Supplies are not counted.
	/// </summary>
	private float GetBonusTrainingSpeed()
	{
		Type type = Type.TroopTraining;
		object val = null;
		float bonus = 0;

		if (bonusJson.TryGetValue(((int)type) + string.Empty, out val))
		{
			bonus = ConvertJson.ToInt32(val);
		}

		if (Game.Instance.HeroHandler.Hero.Status != Hero.HeroStatus.Captured)
		{
			bonus += HeroSkillTypes.GetBonusValue(HeroSkillTypes.HeroSkillDetails[HeroSkillTypes.Type.Troop_Training_1].Group);
			bonus += Game.Instance.HeroCurrentEquipment.GetEquippedBonus(type);
		}

		return bonus;
	}

	public int GetTrainingRealTime(int originalTime)
	{
		float bonus = GetBonusTrainingSpeed();

		// A speed bonus shortens the time: 3600 s with a 20 bonus becomes 3600 / 1.2 = 3000 s.
		// Fractions are truncated toward zero.
		float time = originalTime / ((100 + bonus) / 100f);

		return (int)time;
	}

	/// <summary>
	/// Same pattern as GetBonusTrainingSpeed, but for Research, using the Research_1 skill group.
	/// </summary>
	private float GetBonusResearchSpeed()
	{
		Type type = Type.Research;
		object val = null;
		float bonus = 0;

		if (bonusJson.TryGetValue(((int)type) + string.Empty, out val))
		{
			bonus = ConvertJson.ToInt32(val);
		}

		if (Game.Instance.HeroHandler.Hero.Status != Hero.HeroStatus.Captured)
		{
			bonus += HeroSkillTypes.GetBonusValue(HeroSkillTypes.HeroSkillDetails[HeroSkillTypes.Type.Research_1].Group);
			bonus += Game.Instance.HeroCurrentEquipment.GetEquippedBonus(type);
		}

		return bonus;
	}

	public int GetResearchRealTime(int originalTime)
	{
		float bonus = GetBonusResearchSpeed();

		// Example: 1000 s with a 25 bonus gives 800 s, truncated like the training time.
		float time = originalTime / ((100 + bonus) / 100f);

		return (int)time;
	}

	/// <summary>
	/// Same pattern for Construction, using the Construction_1 skill group.
	/// </summary>
	private float GetBonusConstructionSpeed()
	{
		Type type = Type.Construction;
		object val = null;
		float bonus = 0;

		if (bonusJson.TryGetValue(((int)type) + string.Empty, out val))
		{
			bonus = ConvertJson.ToInt32(val);
		}

		if (Game.Instance.HeroHandler.Hero.Status != Hero.HeroStatus.Captured)
		{
			bonus += HeroSkillTypes.GetBonusValue(HeroSkillTypes.HeroSkillDetails[HeroSkillTypes.Type.Construction_1].Group);
			bonus += Game.Instance.HeroCurrentEquipment.GetEquippedBonus(type);
		}

		return bonus;
	}

	public int GetConstructionRealTime(int originalTime)
	{
		float bonus = GetBonusConstructionSpeed();

		float time = originalTime / ((100 + bonus) / 100f);

		// Rounds to nearest instead of truncating: 100 s with a 30 bonus is 76.92 and becomes 77.
		// Math.Round uses banker's rounding, so an exact .5 goes to the even neighbour.
		return (int)System.Math.Round(time);
	}

	/// <summary>
	/// The hero terms depend only on includeHero; the hero's captured status is not checked here.
	/// </summary>
	private float GetBonusTroopLoad(bool includeHero)
	{
		Type type = Type.TroopLoad;
		object val = null;
		float bonus = 0;

		if (bonusJson.TryGetValue(((int)type) + string.Empty, out val))
		{
			bonus = ConvertJson.ToInt32(val);
		}

		if (includeHero)
		{
			bonus += HeroSkillTypes.GetBonusValue(HeroSkillTypes.HeroSkillDetails[HeroSkillTypes.Type.Troop_Load].Group);
			bonus += Game.Instance.HeroCurrentEquipment.GetEquippedBonus(type);
		}

		return bonus;
	}

	public int GetRealTroopLoad(int originalTroopLoad, bool includeHero)
	{
		float bonus = GetBonusTroopLoad(includeHero);

		// Example: a base load of 100 per troop with a 50 bonus gives 150, truncated to an int.
		float newLoad = originalTroopLoad * ((100 + bonus) / 100f);

		return (int)newLoad;
	}

	/// <summary>
	/// Inverse of GetRealTroopLoad: it gives how many troops, rounded down, the given load
	/// corresponds to once each troop's load is boosted. Example: load 1500, base load 10 and bonus
	/// 50 give 1500 / 15 = 100.
	/// </summary>
	public int GetRealTroopFromLoad(int load, float originalTroopLoad, bool includeHero)
	{
		float bonus = GetBonusTroopLoad(includeHero);

		float trop = load / (originalTroopLoad * ((100 + bonus) / 100f));

		return (int)trop;
	}

	/// <summary>
	/// The general MarchSpeed bonus always applies. Trade, monster-attack and gather marches add
	/// their own type bonus on top, ReturningAttack shares the monster bonus, and every other march
	/// type adds 0.
	/// </summary>
	public float GetMarchRealSpeed(float originalSpeed, bool includeHero, March.Type marchType = March.Type.None)
	{
		float bonusType = 0;

		switch (marchType)
		{
			case March.Type.Trade:
			case March.Type.ReturningTrade:
				bonusType = GetBonusValue(Type.TradeMarchSpeed, includeHero);
				break;
			case March.Type.AttackMonster:
			case March.Type.ReturningAttack:
				bonusType = GetBonusValue(Type.MonsterMarchSpeed, includeHero);
				break;
			case March.Type.Gather:
				bonusType = GetBonusValue(Type.GatheringMarchSpeed, includeHero);
				break;
			default:
				bonusType = 0;
				break;
		}

		float bonus = GetBonusValue(Type.MarchSpeed, includeHero) + bonusType;

		// Example: speed 10 with MarchSpeed 20 and GatheringMarchSpeed 10 on a gather march gives
		// 10 * 1.3 = 13. Hero terms are added inside both GetBonusValue calls, each for its own
		// type.
		float newSpeed = originalSpeed * ((100 + bonus) / 100f);

		return newSpeed;
	}

	/// <summary>
	/// This getter reads the JSON value as a float, so a fractional gathering bonus is kept,
	/// whereas the other getters convert theirs with ToInt32.
	/// </summary>
	private float GetBonusGatheringSpeed(bool includeHero)
	{
		Type type = Type.Gathering;
		object val = null;
		float bonus = 0;

		if (bonusJson.TryGetValue(((int)type) + string.Empty, out val))
		{
			bonus = ConvertJson.ToFloat(val);
		}

		if (includeHero)
		{
			bonus += Game.Instance.HeroCurrentEquipment.GetEquippedBonus(type);
		}

		return bonus;
	}

	public int GetGatheringRealTime(float originalTime, bool includeHero)
	{
		float bonus = GetBonusGatheringSpeed(includeHero);

		// Example: 600 s with a 50 bonus gives 400 s, truncated.
		return (int)(originalTime / ((100 + bonus) / 100f));
	}

	/// <summary>
	/// When includeHero is set, this adds equipment and supplies for TradeMarchSpeed, with no skill
	/// term and no captured check.
	/// </summary>
	private float GetBonusTradeMarchSpeed(bool includeHero)
	{
		Type type = Type.TradeMarchSpeed;
		object val = null;
		float bonus = 0;

		if (bonusJson.TryGetValue(((int)type) + string.Empty, out val))
		{
			bonus = ConvertJson.ToInt32(val);
		}

		if (includeHero)
		{
			bonus += Game.Instance.HeroCurrentEquipment.GetEquippedBonus(type);
			bonus += Game.Instance.HeroCurrentSupplies.GetEquippedBonus(type);
		}

		return bonus;
	}

	/// <summary>
	/// Only the JSON value counts here; hero sources are ignored.
	/// </summary>
	public float GetSuppliesActiveTimeBonus()
	{
		float bonus = 0;
		Type type = Type.SuppliesActiveTime;
		object val;

		if (bonusJson.TryGetValue(((int)type) + string.Empty, out val))
		{
			bonus = ConvertJson.ToInt32(val);
		}
		
		// Returns a fraction, not a percentage: a stored 25 gives 0.25. The division is in
		// floating point because bonus is a float.
		return bonus / 100;
	}
}
