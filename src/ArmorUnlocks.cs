/*
 * Holds two serializable anti-cheat obscured flags: unlocked and selected.
 */
using CodeStage.AntiCheat.ObscuredTypes;

[System.Serializable]
public class ArmorUnlocks
{
	public ObscuredBool         isUnlocked;
	public ObscuredBool         isSelected;
}
