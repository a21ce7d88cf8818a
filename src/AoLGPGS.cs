/// <summary>
/// Constant string ids for achievements, one for each goal named in its field, such as joining an
/// alliance or reaching headquarters level 19; callers use the field names, so the strings can
/// change without touching call sites.
/// </summary>
public static class AoLGPGS
{
	public const string achievement_commander_level = "ACHIEVEMENT_ID_COMMANDER_LEVEL";
	public const string achievement_research_lab = "ACHIEVEMENT_ID_RESEARCH_LAB";
	public const string achievement_research_scouting_ix = "ACHIEVEMENT_ID_RESEARCH_SCOUTING_IX";
	public const string achievement_produce_10k_ah1_cobra = "ACHIEVEMENT_ID_PRODUCE_10K_AH1_COBRA";
	public const string achievement_headquarters_level_19 = "ACHIEVEMENT_ID_HEADQUARTERS_LEVEL_19";
	public const string achievement_research_m60_machine_gun = "ACHIEVEMENT_ID_RESEARCH_M60_MACHINE_GUN";
	public const string achievement_increase_your_power = "ACHIEVEMENT_ID_INCREASE_YOUR_POWER";
	public const string achievement_join_alliance = "ACHIEVEMENT_ID_JOIN_ALLIANCE";
	public const string achievement_upgrade_the_headquarter = "ACHIEVEMENT_ID_UPGRADE_THE_HEADQUARTER";
	public const string achievement_produce_20_m16_rifles = "ACHIEVEMENT_ID_PRODUCE_20_M16_RIFLES";
}
