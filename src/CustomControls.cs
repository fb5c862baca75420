/*
 * Serializable key binding: a name with one general and two per-player key codes.
 */
using System.Collections;using UnityEngine;

[System.Serializable]
public class CustomControls {
	public string keyName;
	public KeyCode key;
	public KeyCode KeyPlayerOne;
	public KeyCode keyPlayerTwo;
}
