// Stands in for NGUI's UIGrid: lays the active children out in order on fixed-size cells.
using UnityEngine;

public class UIGrid : MonoBehaviour
{
	public enum Arrangement { Horizontal, Vertical }

	public Arrangement arrangement = Arrangement.Horizontal;
	public int maxPerLine;
	public float cellWidth = 200f;
	public float cellHeight = 200f;
	public bool hideInactive = true;
	public bool repositionNow;

	void Start() { Reposition(); }

	void Update()
	{
		if (repositionNow)
		{
			repositionNow = false;
			Reposition();
		}
	}

	/// <summary>
	/// Keeps hierarchy order and a top-left origin; NGUI's grid can also sort children and offset
	/// cells by its pivot.
	/// </summary>
	public void Reposition()
	{
		int index = 0;
		for (int i = 0; i < transform.childCount; i++)
		{
			Transform child = transform.GetChild(i);
			if (hideInactive && !child.gameObject.activeSelf) continue;
			int along = maxPerLine > 0 ? index % maxPerLine : index;
			int across = maxPerLine > 0 ? index / maxPerLine : 0;
			float z = child.localPosition.z;
			child.localPosition = arrangement == Arrangement.Horizontal
				? new Vector3(cellWidth * along, -cellHeight * across, z)
				: new Vector3(cellWidth * across, -cellHeight * along, z);
			index++;
		}
	}
}
