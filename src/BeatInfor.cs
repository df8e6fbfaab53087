using UnityEngine;

/// <summary>
/// One beat of a beat map: when (in beats from its section's start), what the player must do and
/// which monster brings it.
/// </summary>
public class BeatInfor
{
    public float Beat;
    public BeatType Type;
    public int MonsterId;

    /// <summary>
    /// Seconds from the section's start at the section's BPM.
    /// </summary>
    public float GetHitTime(float bpm)
    {
        return Beat * 60f / bpm;
    }

    /// <summary>
    /// Logs a beat whose monster is missing from the monster table.
    /// </summary>
    public bool DebugCheckMonster()
    {
        if (ProxyManager.monsterDataProxy.GetTemplateById(MonsterId) == null)
        {
            Debug.LogError("beat " + Beat + ": no monster " + MonsterId);
            return false;
        }
        return true;
    }
}
