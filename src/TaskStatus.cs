/// <summary>
/// Progress of a task: OPEN while it runs, GOT once its target is reached (reward can be claimed),
/// ACHIEVE after the reward was claimed.
/// </summary>
public enum TaskStatus
{
    OPEN = 0,
    GOT = 1,
    ACHIEVE = 2,
}
