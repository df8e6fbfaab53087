using UnityEngine;

/// <summary>
/// A building of the town, reached by type through BuildingManager.
/// </summary>
public class TownBuilding : MonoBehaviour
{
    public TownElementType mType;

    /// <summary>
    /// Shuts the building (an event that has ended): it leaves the town view.
    /// </summary>
    public void CloseBuilding()
    {
        gameObject.SetActive(false);
    }
}
