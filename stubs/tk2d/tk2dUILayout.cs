// Stand-in for 2D Toolkit's UI layout parts: a layout has a plain size; a container sizer stacks its
// child layouts top to bottom on Refresh; a scrollable area names its content object; a mask holds
// its box. Nothing is clipped or scrolled.
using System.Collections.Generic;
using UnityEngine;

public class tk2dUILayout : MonoBehaviour
{
	public Vector2 size;

	public virtual void Refresh() { }
}

public class tk2dUILayoutContainer : tk2dUILayout
{
}

public class tk2dUILayoutContainerSizer : tk2dUILayoutContainer
{
	public float spacing;

	// Places each active child layout below the one before and takes the stack's height as its own.
	public override void Refresh()
	{
		float y = 0f;
		List<tk2dUILayout> items = new List<tk2dUILayout>();
		foreach (Transform child in transform)
		{
			tk2dUILayout item = child.GetComponent<tk2dUILayout>();
			if (item != null && child.gameObject.activeSelf) items.Add(item);
		}
		foreach (tk2dUILayout item in items)
		{
			Vector3 p = item.transform.localPosition;
			item.transform.localPosition = new Vector3(p.x, -y, p.z);
			y += item.size.y + spacing;
		}
		size = new Vector2(size.x, items.Count > 0 ? y - spacing : 0f);
	}
}

public class tk2dUIScrollableArea : MonoBehaviour
{
	public GameObject contentContainer;
}

public class tk2dUIMask : MonoBehaviour
{
	public Vector2 size = new Vector2(1f, 1f);
	public float depth = 1f;
}
