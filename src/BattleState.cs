/// <summary>
/// Battle states. The play states come first in the order of the cottage table's StageType
/// (Normal = 0 ... Festival = 6), so a StageType casts straight to its state.
/// </summary>
public enum BattleState
{
    Normal = 0,
    TD = 1,
    Boss = 2,
    Jump = 3,
    Infinite = 4,
    Guide = 5,
    Festival = 6,
    Ready,
    Pause,
    End,
    Blind,
    BossAppear,
}

/// <summary>
/// Scene kind of a cottage: its id / 1000 (1001 -> CHAPTER_1, 9999 -> INFINITE, 99993 -> FESTIVAL).
/// </summary>
public enum SCENE_TYPE
{
    NONE = 0,
    CHAPTER_1 = 1,
    CHAPTER_2 = 2,
    CHAPTER_3 = 3,
    CHAPTER_4 = 4,
    CHAPTER_5 = 5,
    CHAPTER_6 = 6,
    INFINITE = 9,
    FESTIVAL = 99,
}
