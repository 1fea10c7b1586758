// This file is generated.
public static class GPGSIds
{
    /// <summary>
    /// Each constant holds the string id of one achievement. Names ending in _bronze, _silver or
    /// _gold form twelve three-tier sets, and adaptation is one of them; its silver and bronze ids
    /// appear further down, because the entries are neither grouped by set nor sorted.
    /// </summary>
    public const string achievement_adaptation_gold = "<ACHIEVEMENT_ADAPTATION_GOLD_ID>";
    /// <summary>
    /// The other eleven tiered sets are fencing_master, leadership, perfect_defense, blitz,
    /// all_national_flags, weapon_collector, career_growth, all_captured, first_blade, swashbuckler
    /// and seizing_the_initiative, each with exactly one gold, one silver and one bronze constant.
    /// </summary>
    public const string achievement_fencing_master_gold = "<ACHIEVEMENT_FENCING_MASTER_GOLD_ID>";
    public const string achievement_leadership_bronze = "<ACHIEVEMENT_LEADERSHIP_BRONZE_ID>";
    public const string achievement_fencing_master_bronze = "<ACHIEVEMENT_FENCING_MASTER_BRONZE_ID>";
    public const string achievement_perfect_defense_silver = "<ACHIEVEMENT_PERFECT_DEFENSE_SILVER_ID>";
    public const string achievement_adaptation_silver = "<ACHIEVEMENT_ADAPTATION_SILVER_ID>";
    public const string achievement_blitz_gold = "<ACHIEVEMENT_BLITZ_GOLD_ID>";
    public const string achievement_all_national_flags_silver = "<ACHIEVEMENT_ALL_NATIONAL_FLAGS_SILVER_ID>";
    public const string achievement_leadership_gold = "<ACHIEVEMENT_LEADERSHIP_GOLD_ID>";
    public const string achievement_weapon_collector_bronze = "<ACHIEVEMENT_WEAPON_COLLECTOR_BRONZE_ID>";
    /// <summary>
    /// maestro is one of twelve achievements without a tier suffix; the others are knockdown,
    /// king_of_the_hill, elite_league, arrrr, gladiator, good_taste, superiority, perfectionism,
    /// all_for_one, friendly_duel and the_color_of_victory.
    /// </summary>
    public const string achievement_maestro = "<ACHIEVEMENT_MAESTRO_ID>";
    public const string achievement_knockdown = "<ACHIEVEMENT_KNOCKDOWN_ID>";
    public const string achievement_king_of_the_hill = "<ACHIEVEMENT_KING_OF_THE_HILL_ID>";
    public const string achievement_perfect_defense_bronze = "<ACHIEVEMENT_PERFECT_DEFENSE_BRONZE_ID>";
    public const string achievement_elite_league = "<ACHIEVEMENT_ELITE_LEAGUE_ID>";
    public const string achievement_blitz_silver = "<ACHIEVEMENT_BLITZ_SILVER_ID>";
    public const string achievement_career_growth_gold = "<ACHIEVEMENT_CAREER_GROWTH_GOLD_ID>";
    public const string achievement_arrrr = "<ACHIEVEMENT_ARRRR_ID>";
    public const string achievement_weapon_collector_gold = "<ACHIEVEMENT_WEAPON_COLLECTOR_GOLD_ID>";
    public const string achievement_all_captured_silver = "<ACHIEVEMENT_ALL_CAPTURED_SILVER_ID>";
    public const string achievement_gladiator = "<ACHIEVEMENT_GLADIATOR_ID>";
    public const string achievement_adaptation_bronze = "<ACHIEVEMENT_ADAPTATION_BRONZE_ID>";
    public const string achievement_all_captured_gold = "<ACHIEVEMENT_ALL_CAPTURED_GOLD_ID>";
    public const string achievement_blitz_bronze = "<ACHIEVEMENT_BLITZ_BRONZE_ID>";
    public const string achievement_first_blade_bronze = "<ACHIEVEMENT_FIRST_BLADE_BRONZE_ID>";
    /// <summary>
    /// Nothing here links the three tiers of a set except their shared name prefix, so code that
    /// handles a whole set must name all three constants.
    /// </summary>
    public const string achievement_all_national_flags_gold = "<ACHIEVEMENT_ALL_NATIONAL_FLAGS_GOLD_ID>";
    public const string achievement_swashbuckler_silver = "<ACHIEVEMENT_SWASHBUCKLER_SILVER_ID>";
    public const string achievement_career_growth_silver = "<ACHIEVEMENT_CAREER_GROWTH_SILVER_ID>";
    public const string achievement_first_blade_silver = "<ACHIEVEMENT_FIRST_BLADE_SILVER_ID>";
    public const string achievement_good_taste = "<ACHIEVEMENT_GOOD_TASTE_ID>";
    public const string achievement_career_growth_bronze = "<ACHIEVEMENT_CAREER_GROWTH_BRONZE_ID>";
    public const string achievement_seizing_the_initiative_gold = "<ACHIEVEMENT_SEIZING_THE_INITIATIVE_GOLD_ID>";
    public const string achievement_superiority = "<ACHIEVEMENT_SUPERIORITY_ID>";
    public const string achievement_seizing_the_initiative_silver = "<ACHIEVEMENT_SEIZING_THE_INITIATIVE_SILVER_ID>";
    public const string achievement_leadership_silver = "<ACHIEVEMENT_LEADERSHIP_SILVER_ID>";
    public const string achievement_fencing_master_silver = "<ACHIEVEMENT_FENCING_MASTER_SILVER_ID>";
    public const string achievement_all_captured_bronze = "<ACHIEVEMENT_ALL_CAPTURED_BRONZE_ID>";
    public const string achievement_perfectionism = "<ACHIEVEMENT_PERFECTIONISM_ID>";
    public const string achievement_all_for_one = "<ACHIEVEMENT_ALL_FOR_ONE_ID>";
    public const string achievement_swashbuckler_gold = "<ACHIEVEMENT_SWASHBUCKLER_GOLD_ID>";
    public const string achievement_friendly_duel = "<ACHIEVEMENT_FRIENDLY_DUEL_ID>";
    public const string achievement_weapon_collector_silver = "<ACHIEVEMENT_WEAPON_COLLECTOR_SILVER_ID>";
    public const string achievement_first_blade_gold = "<ACHIEVEMENT_FIRST_BLADE_GOLD_ID>";
    public const string achievement_swashbuckler_bronze = "<ACHIEVEMENT_SWASHBUCKLER_BRONZE_ID>";
    public const string achievement_perfect_defense_gold = "<ACHIEVEMENT_PERFECT_DEFENSE_GOLD_ID>";
    public const string achievement_all_national_flags_bronze = "<ACHIEVEMENT_ALL_NATIONAL_FLAGS_BRONZE_ID>";
    public const string achievement_the_color_of_victory = "<ACHIEVEMENT_THE_COLOR_OF_VICTORY_ID>";
    /// <summary>
    /// Last of the forty-eight constants. Because they are const, each value is copied into calling
    /// code at compile time, so a changed id reaches other assemblies only after they are rebuilt.
    /// </summary>
    public const string achievement_seizing_the_initiative_bronze = "<ACHIEVEMENT_SEIZING_THE_INITIATIVE_BRONZE_ID>";
}
