/// <summary>
/// Level difficulty. The map sets only EASY or HARD; NORMAL is the same mode as EASY.
/// </summary>
public enum DIFFICULTY_MODE
{
    EASY = 0,
    NORMAL = 0,
    HARD = 1,
}
