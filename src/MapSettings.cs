/*
 * Holds one serializable obscured map name that defaults to "none".
 */
using CodeStage.AntiCheat.ObscuredTypes;

[System.Serializable]
public class MapSettings
{
	public ObscuredString mapName = "none";
}
