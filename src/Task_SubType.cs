/// <summary>
/// What a task counts (TaskTemplate.SubType).
/// </summary>
public enum Task_SubType
{
    None = 0,
    Cottage = 1,                    // pass a cottage, once (Param: cottage id, 0 any)
    HeroSpecify = 2,                // levels passed with a hero (Param: hero id, 0 any)
    LessMiss = 3,                   // at most Val misses
    PerfectCount = 4,               // Val perfects
    MoreCombo = 5,                  // a combo of Val
    MaxCoin = 6,                    // Val gold in one level
    MaxCoinAdd = 7,                 // Val gold in total
    ScoreCount = 8,                 // a score of Val
    ScoreCountInfiniteLevel = 9,    // a score of Val in the endless level
}
