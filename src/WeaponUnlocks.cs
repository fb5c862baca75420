/*
 * Same shape as PowerupUnlocks: an element name, an obscured current level, and a GameManager
 * upgrade category.
 */
using CodeStage.AntiCheat.ObscuredTypes;

[System.Serializable]
public class WeaponUnlocks
{
    public string                       elementName;
	public                  ObscuredInt currentLevel;
	public                  GameManager.upgradeables  upgradeType;
}
