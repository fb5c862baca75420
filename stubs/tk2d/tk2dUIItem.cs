// Stand-in for 2D Toolkit's tk2dUIItem: a touch button that raises OnRelease and then OnClick when
// it is released. No touch or mouse tracking: the host presses it with Click(), the game with
// Release(). OnDown and the hover events are not modelled.
using System;
using UnityEngine;

public class tk2dUIItem : MonoBehaviour
{
	public event Action OnClick;
	public event Action OnRelease;

	// A finished touch on the item: the release, then the click.
	public void Release()
	{
		if (OnRelease != null) OnRelease();
		if (OnClick != null) OnClick();
	}

	// Stub-only, for the host: a tap on the item. An item that is hidden or disabled takes no touch
	// and answers false.
	public bool Click()
	{
		if (!enabled || !gameObject.activeInHierarchy) return false;
		Release();
		return true;
	}
}
