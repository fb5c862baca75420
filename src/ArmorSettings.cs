/*
 * Serializable armor data holding one price as an anti-cheat obscured int.
 */
using System.Collections;using CodeStage.AntiCheat.ObscuredTypes;

[System.Serializable]
public class ArmorSettings{
	public ObscuredInt price;
}
