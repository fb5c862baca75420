/*
 * Serializable upgrade data for one item, with its numbers kept in anti-cheat obscured types.
 */
using System.Collections;using CodeStage.AntiCheat.ObscuredTypes;

[System.Serializable]
public class PowerupSettings{
	public string elementName;
	public ObscuredInt unlocksAtLevel;
	public ObscuredInt maxLevels;
	public ObscuredInt[] prices;
}
