using UnityEngine;

/// <summary>
/// The map's hint arrow for scrolling to more chapters; the view places it, no code drives it.
/// </summary>
public class ScrollArrow : MonoBehaviour
{
}
