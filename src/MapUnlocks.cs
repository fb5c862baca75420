/*
 * Holds one map's medium unlock flag and three per-difficulty selection flags. It saves or loads
 * them through an ES2 writer or reader when one is given, and through ObscuredPrefs otherwise.
 * Keys are the flag name, "_" and the map number padded to two digits. The two properties expose
 * only the medium flags.
 */
using System.Xml.Serialization;
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

[System.Serializable]
public class MapUnlocks
{
    public ObscuredBool isUnlockedMedium = false;
	public ObscuredBool isSelectedEasy       = false;
	public ObscuredBool isSelectedMedium = false;
	public ObscuredBool isSelectedHard   = false;

	public void saveUnlocks(int mapNumber, ES2Writer writer = null)
	{
		// Map 3 gives "03" and the key "isSelectedEasy_03". Numbers of 10 or more are unchanged,
		// so map 12 gives "12".
		string mapN = mapNumber.ToString("00");
		if (writer != null)
		{
            writer.Write(isUnlockedMedium, "isUnlockedMedium_" + mapN);
			writer.Write(isSelectedEasy, "isSelectedEasy_" + mapN);
			writer.Write(isSelectedMedium, "isSelectedMedium_" + mapN);
			writer.Write(isSelectedHard, "isSelectedHard_" + mapN);
		}
		else
		{
            ObscuredPrefs.SetBool("isUnlockedMedium_" + mapN, isUnlockedMedium);
			ObscuredPrefs.SetBool("isSelectedEasy_" + mapN, isSelectedEasy);
			ObscuredPrefs.SetBool("isSelectedMedium_" + mapN, isSelectedMedium);
			ObscuredPrefs.SetBool("isSelectedHard_" + mapN, isSelectedHard);
		}
	}

	public void loadUnlocks(int mapNumber, ES2Reader reader = null)
	{
        string mapN = mapNumber.ToString("00");
		if (reader != null)
		{
            isUnlockedMedium = reader.Read<bool>("isUnlockedMedium_" + mapN);
			isSelectedEasy               = reader.Read<bool>("isSelectedEasy_" + mapN);
			// The read order differs from the write order, which is harmless because each value is
			// fetched by its key.
			isSelectedHard               = reader.Read<bool>("isSelectedHard_" + mapN);
			isSelectedMedium               = reader.Read<bool>("isSelectedMedium_" + mapN);
		}
		else
		{
            // Flags whose keys are absent keep their current values, which start as false.
            if( ObscuredPrefs.HasKey("isUnlockedMedium_" + mapN) == true )
            {
                isUnlockedMedium = ObscuredPrefs.GetBool("isUnlockedMedium_" + mapN);
            }
			if( ObscuredPrefs.HasKey("isSelectedEasy_" + mapN) == true )
			{
				isSelectedEasy = ObscuredPrefs.GetBool("isSelectedEasy_" + mapN);
			}
			if( ObscuredPrefs.HasKey("isSelectedMedium_" + mapN) == true )
			{
				isSelectedMedium = ObscuredPrefs.GetBool("isSelectedMedium_" + mapN);
			}
			if( ObscuredPrefs.HasKey("isSelectedHard_" + mapN) == true )
			{
				isSelectedHard = ObscuredPrefs.GetBool("isSelectedHard_" + mapN);
			}
        }
	}

	/// <summary>
	/// Both properties touch only the medium fields. Easy and hard selection are reached only
	/// through the public fields.
	/// </summary>
	public bool IsSelected{ get{ return isSelectedMedium; } set{ isSelectedMedium = value; }}
	public bool IsUnlocked{ get{ return isUnlockedMedium; } set{ isUnlockedMedium = value; }}
}
