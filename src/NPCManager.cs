using UnityEngine;

/// <summary>
/// Puts the town's NPCs in place: the view "Actor/NPC/TownNPC" when it ships, at the hero start
/// point of the town; the last town's NPCs are removed first.
/// </summary>
public class NPCManager
{
    public const string TownNPCPath = "Actor/NPC/TownNPC";

    private static NPCManager _instance;
    private GameObject mNPCRoot = null;

    public static NPCManager GetSingleton()
    {
        if (_instance == null)
        {
            _instance = new NPCManager();
        }
        return _instance;
    }

    public void LoadNPC()
    {
        if (mNPCRoot != null)
        {
            Object.Destroy(mNPCRoot);
            mNPCRoot = null;
        }

        GameObject prefab = Resources.Load<GameObject>(TownNPCPath);
        if (prefab == null)
        {
            return;
        }
        mNPCRoot = Object.Instantiate(prefab);
        mNPCRoot.name = prefab.name;
        if (ScenseManager.IsInitialized() && ScenseManager.GetSingleton().mHeroStartPoint != null)
        {
            mNPCRoot.transform.position = ScenseManager.GetSingleton().mHeroStartPoint.position;
        }
    }
}
