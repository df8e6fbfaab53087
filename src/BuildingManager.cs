using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The town's buildings by type. The town scene is not shipped, so a building is created as a plain
/// object the first time its type is asked for.
/// </summary>
public class BuildingManager
{
    private static BuildingManager _instance;
    private List<TownBuilding> mBuildings = new List<TownBuilding>();

    public static BuildingManager GetSingleton()
    {
        if (_instance == null)
        {
            _instance = new BuildingManager();
        }
        return _instance;
    }

    public TownBuilding GetBuildingByType(TownElementType type)
    {
        mBuildings.RemoveAll(x => x == null);
        TownBuilding building = mBuildings.Find(x => x.mType == type);
        if (building == null)
        {
            GameObject obj = new GameObject(type.ToString());
            building = obj.AddComponent<TownBuilding>();
            building.mType = type;
            mBuildings.Add(building);
        }
        return building;
    }

    /// <summary>
    /// Destroys every building object (the town is built again).
    /// </summary>
    public void Clear()
    {
        for (int i = 0; i < mBuildings.Count; i++)
        {
            if (mBuildings[i] != null)
            {
                Object.Destroy(mBuildings[i].gameObject);
            }
        }
        mBuildings.Clear();
    }
}
