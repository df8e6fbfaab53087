/// <summary>
/// Talent kinds (TalentTemplate type number).
/// </summary>
public enum TalentType
{
    NONE = 0,
    GOLD_ADD = 1,
    SCORE_ADD = 2,
    LIFE_ADD = 3,
    BUFF = 4,
    ATK_DROP = 5,
    Good2Perfect = 6,
}

/// <summary>
/// Buff kinds (BuffTemplate.Type): 0 gold, 1 point, 2 hp.
/// </summary>
public enum Buffer_Type
{
    GOLD_ADD = 0,
    POINT_ADD = 1,
    HP_ADD = 2,
    GOOD2PERFECT = 3,
}

public enum SkillType
{
    None = 0,
    Run = 1,
    Buff = 2,
    Summon = 3,
    Tired = 4,
    Dark = 5,
    StageChange = 6,
}

/// <summary>
/// What a beat asks of the player: attack (right half of the screen) or defence (left half).
/// </summary>
public enum BeatType
{
    Attack = 0,
    Defence = 1,
}
