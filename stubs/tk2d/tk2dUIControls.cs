// Stand-in for 2D Toolkit's UI controls built on a tk2dUIItem: toggle buttons (a click flips the
// on/off state objects), toggle groups (a click selects one button and sends the change message),
// up/down buttons (their state objects only) and text input (takes the focus and does nothing with it).
// No drawing, no typing.
using System;
using System.Collections.Generic;
using UnityEngine;

public class tk2dUIBaseItemControl : MonoBehaviour
{
	public tk2dUIItem uiItem;
}

public class tk2dUIToggleButton : tk2dUIBaseItemControl
{
	public GameObject onStateGO;
	public GameObject offStateGO;
	public bool isOn;
	// Set by the group that owns the button: the group decides its state then.
	public bool isInToggleGroup;

	public bool IsOn
	{
		get { return isOn; }
		set
		{
			isOn = value;
			if (onStateGO != null) onStateGO.SetActive(isOn);
			if (offStateGO != null) offStateGO.SetActive(!isOn);
		}
	}

	void OnEnable() { if (uiItem != null) uiItem.OnClick += ButtonClicked; }
	void OnDisable() { if (uiItem != null) uiItem.OnClick -= ButtonClicked; }

	void ButtonClicked() { if (!isInToggleGroup) IsOn = !IsOn; }
}

public class tk2dUIToggleButtonGroup : MonoBehaviour
{
	public tk2dUIToggleButton[] toggleBtns = new tk2dUIToggleButton[0];
	public int selectedIndex;
	// Receives SendMessageOnChangeMethodName when the selection changes.
	public GameObject sendMessageTarget;
	public string SendMessageOnChangeMethodName = "";

	readonly List<KeyValuePair<tk2dUIItem, Action>> listeners = new List<KeyValuePair<tk2dUIItem, Action>>();

	public int SelectedIndex
	{
		get { return selectedIndex; }
		set
		{
			bool changed = value != selectedIndex;
			selectedIndex = value;
			for (int i = 0; i < toggleBtns.Length; i++)
				if (toggleBtns[i] != null) toggleBtns[i].IsOn = i == selectedIndex;
			if (changed && sendMessageTarget != null && !string.IsNullOrEmpty(SendMessageOnChangeMethodName))
				sendMessageTarget.SendMessage(SendMessageOnChangeMethodName, this, SendMessageOptions.RequireReceiver);
		}
	}

	void Awake()
	{
		foreach (tk2dUIToggleButton b in toggleBtns) if (b != null) b.isInToggleGroup = true;
	}

	void OnEnable()
	{
		for (int i = 0; i < toggleBtns.Length; i++)
		{
			if (toggleBtns[i] == null || toggleBtns[i].uiItem == null) continue;
			int index = i;
			Action pick = () => SelectedIndex = index;
			toggleBtns[i].uiItem.OnClick += pick;
			listeners.Add(new KeyValuePair<tk2dUIItem, Action>(toggleBtns[i].uiItem, pick));
		}
	}

	void OnDisable()
	{
		foreach (KeyValuePair<tk2dUIItem, Action> l in listeners) if (l.Key != null) l.Key.OnClick -= l.Value;
		listeners.Clear();
	}
}

public class tk2dUIUpDownButton : tk2dUIBaseItemControl
{
	public GameObject upStateGO;
}

public class tk2dUITextInput : MonoBehaviour
{
	public void SetFocus(bool focus) { }
}
