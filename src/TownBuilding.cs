using UnityEngine;

/// <summary>
/// A building of the town, reached by type through BuildingManager.
/// </summary>
public class TownBuilding : MonoBehaviour
{
    public TownElementType mType;
    public bool mOpen = true;

    /// <summary>
    /// Shuts the building (an event that has ended): it leaves the town view.
    /// </summary>
    public void CloseBuilding()
    {
        mOpen = false;
        gameObject.SetActive(false);
    }
}
