/*
 * Pairs a named element with an obscured level and an upgrade category.
 */
using CodeStage.AntiCheat.ObscuredTypes;

[System.Serializable]
public class PowerupUnlocks
{
    public string elementName;
    public ObscuredInt currentLevel;
    public GameManager.upgradeables upgradeType;
}
