/// <summary>
/// The opening story of a tower-defence level: the hero's walk to its post, then the actors appear.
/// </summary>
public class TDStory
{
    /// <summary>
    /// The hero reached its post: the TD actors come out.
    /// </summary>
    public void TDActorStoryComplete()
    {
        if (TDActorManager.IsInitialized())
        {
            TDActorManager.GetSingleton().ShowTDActors();
        }
    }
}
