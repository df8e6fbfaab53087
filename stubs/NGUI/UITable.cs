// Stands in for NGUI's UITable: lays the active children out in rows, each cell as big as the child's widget.
using UnityEngine;

public class UITable : MonoBehaviour
{
	public int columns;
	public Vector2 padding = Vector2.zero;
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

	public void Reposition()
	{
		float x = 0f, y = 0f, rowHeight = 0f;
		int column = 0;
		for (int i = 0; i < transform.childCount; i++)
		{
			Transform child = transform.GetChild(i);
			if (hideInactive && !child.gameObject.activeSelf) continue;
			UIWidget w = child.GetComponent<UIWidget>();
			float width = w != null ? w.width : 0f, height = w != null ? w.height : 0f;
			child.localPosition = new Vector3(x + padding.x, y - padding.y, child.localPosition.z);
			x += width + padding.x * 2f;
			rowHeight = Mathf.Max(rowHeight, height + padding.y * 2f);
			if (columns > 0 && ++column >= columns)
			{
				column = 0;
				x = 0f;
				y -= rowHeight;
				rowHeight = 0f;
			}
		}
	}
}
