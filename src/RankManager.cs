using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Posts scores to the ranking server. No game server is reachable, so a post is written to the
/// log and nothing is kept or sent.
/// </summary>
public class RankManager : SingletonMonoBehaviour<RankManager>
{
    public void PostHighestScoreData(string userName, int heroId, int score)
    {
        Debug.Log("Rank: highest score of " + userName + " hero " + heroId + ": " + score + " (not sent)");
    }

    public void PostHeroScoreData(string userName, List<int> heroIds)
    {
        string ids = heroIds == null ? string.Empty : string.Join(",", heroIds.ConvertAll(id => id.ToString()).ToArray());
        Debug.Log("Rank: heroes of " + userName + ": " + ids + " (not sent)");
    }
}
