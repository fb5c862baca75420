/*
 * Keeps one map's best score, highest wave and best time for a regular and a hard tier, and moves
 * them to and from storage. saveData writes through an ES2Writer when one is given and to
 * ObscuredPrefs otherwise. Loading has a separate method for each source. Both sources use the
 * same keys: the field name, "_" and the unpadded map number, so map 7 uses
 * "highestWaveHardSingle_7". The three properties pick the regular or hard field from
 * GameManager's current difficulty at the moment of each call, so their result depends on that
 * global state.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;

[System.Serializable]
public class EndlessAchievements
{
	/// <summary>
	/// The Regular fields serve medium and every difficulty other than hard; the Hard fields serve
	/// only hard, as routed by the properties below.
	/// </summary>
	public                  ObscuredInt     highestScoreRegularSingle   =     0;
	public                  ObscuredInt     highestScoreHardSingle      =     0;
    public                  ObscuredInt     highestWaveRegularSingle      =   0;
    public                  ObscuredInt     highestWaveHardSingle      =      0;
	public                  ObscuredFloat   bestTimeRegularSingle         =   0;
	public                  ObscuredFloat   bestTimeHardSingle          =     0;

	public void saveData(int mapNumber, ES2Writer writer = null)
	{
		// A non-null writer takes precedence. The prefs branch runs only when the caller passes
		// nothing, which is the default.
		if (writer != null)
		{
			writer.Write(highestScoreRegularSingle, "highestScoreRegularSingle_" + mapNumber.ToString());
			writer.Write(highestScoreHardSingle, "highestScoreHardSingle_" + mapNumber.ToString());
			writer.Write(highestWaveRegularSingle, "highestWaveRegularSingle_" + mapNumber.ToString());
			writer.Write(highestWaveHardSingle, "highestWaveHardSingle_" + mapNumber.ToString());
			writer.Write(bestTimeRegularSingle, "bestTimeRegularSingle_" + mapNumber.ToString());
			writer.Write(bestTimeHardSingle, "bestTimeHardSingle_" + mapNumber.ToString());
		}
		else
		{
			ObscuredPrefs.SetInt("highestScoreRegularSingle_" + mapNumber.ToString(), highestScoreRegularSingle);
			ObscuredPrefs.SetInt("highestScoreHardSingle_" + mapNumber.ToString(), highestScoreHardSingle);
			ObscuredPrefs.SetInt("highestWaveRegularSingle_" + mapNumber.ToString(), highestWaveRegularSingle);
			ObscuredPrefs.SetInt("highestWaveHardSingle_" + mapNumber.ToString(), highestWaveHardSingle);
			ObscuredPrefs.SetFloat("bestTimeRegularSingle_" + mapNumber.ToString(), bestTimeRegularSingle);
			ObscuredPrefs.SetFloat("bestTimeHardSingle_" + mapNumber.ToString(), bestTimeHardSingle);
		}
	}

    public void loadDataFromFile(int mapNumber, ES2Reader reader)
    {
        // Reads all six keys with no presence check and no null check on reader, unlike
        // loadDataFromPrefs. This path assumes the file holds entries that saveData wrote for the
        // same map number.
        highestScoreRegularSingle = reader.Read<int>("highestScoreRegularSingle_" + mapNumber.ToString());
		highestScoreHardSingle = reader.Read<int>("highestScoreHardSingle_" + mapNumber.ToString());
		highestWaveRegularSingle = reader.Read<int>("highestWaveRegularSingle_" + mapNumber.ToString());
		highestWaveHardSingle = reader.Read<int>("highestWaveHardSingle_" + mapNumber.ToString());
		bestTimeRegularSingle = reader.Read<float>("bestTimeRegularSingle_" + mapNumber.ToString());
		bestTimeHardSingle = reader.Read<float>("bestTimeHardSingle_" + mapNumber.ToString());
    }

	public void loadDataFromPrefs(int mapNumber)
	{
		// A field is replaced only when its key exists. A missing key leaves the field as it was,
		// so values from a previously loaded map stay unless resetData runs first.
		if (ObscuredPrefs.HasKey("highestScoreRegularSingle_" + mapNumber.ToString()) == true)
		{
			highestScoreRegularSingle = ObscuredPrefs.GetInt("highestScoreRegularSingle_" + mapNumber.ToString());
		}
		if (ObscuredPrefs.HasKey("highestScoreHardSingle_" + mapNumber.ToString()) == true)
		{
			highestScoreHardSingle = ObscuredPrefs.GetInt("highestScoreHardSingle_" + mapNumber.ToString());
		}
		if (ObscuredPrefs.HasKey("highestWaveRegularSingle_" + mapNumber.ToString()) == true)
		{
			highestWaveRegularSingle = ObscuredPrefs.GetInt("highestWaveRegularSingle_" + mapNumber.ToString());
		}
		if (ObscuredPrefs.HasKey("highestWaveHardSingle_" + mapNumber.ToString()) == true)
		{
			highestWaveHardSingle = ObscuredPrefs.GetInt("highestWaveHardSingle_" + mapNumber.ToString());
		}
		if (ObscuredPrefs.HasKey("bestTimeRegularSingle_" + mapNumber.ToString()) == true)
		{
			bestTimeRegularSingle = ObscuredPrefs.GetFloat("bestTimeRegularSingle_" + mapNumber.ToString());
		}
		if (ObscuredPrefs.HasKey("bestTimeHardSingle_" + mapNumber.ToString()) == true)
		{
			bestTimeHardSingle = ObscuredPrefs.GetFloat("bestTimeHardSingle_" + mapNumber.ToString());
		}
	}

    /// <summary>
    /// Zeroes all six records in memory only. Storage keeps the old values until saveData runs.
    /// </summary>
    public void resetData()
    {
        highestScoreRegularSingle     = 0;
        highestScoreHardSingle    = 0;
        bestTimeRegularSingle         = 0;
        bestTimeHardSingle        = 0;
        highestWaveRegularSingle      = 0;
        highestWaveHardSingle     = 0;
    }

    public int HighestWave
    {
        set
        {
            // Hard selects the Hard field; medium and any other difficulty fall through to the
            // Regular field, so setting under an unlisted difficulty overwrites the medium record.
            // The value is stored as given, without comparison, so keeping it the highest is the
            // caller's job.
            switch (GameManager.Instance.currentLevelDifficulty)
            {
                case GameManager.levelDifficulties.medium: highestWaveRegularSingle = value; break;
                case GameManager.levelDifficulties.hard: { highestWaveHardSingle = value; } break;
                default: highestWaveRegularSingle = value; break;
            }
        }
        get
        {
            switch (GameManager.Instance.currentLevelDifficulty)
            {
                case GameManager.levelDifficulties.medium: { return highestWaveRegularSingle; } break;
                case GameManager.levelDifficulties.hard: { return highestWaveHardSingle; } break;
                default: return highestWaveRegularSingle;
            }
        }
    }

    /// <summary>
    /// Uses the same difficulty routing as HighestWave. The setter does not check whether the new
    /// time beats the stored one.
    /// </summary>
    public float BestTime
    {
        set
        {
            switch (GameManager.Instance.currentLevelDifficulty)
            {
                case GameManager.levelDifficulties.medium: bestTimeRegularSingle = value; break;
                case GameManager.levelDifficulties.hard: { bestTimeHardSingle = value; } break;
                default: bestTimeRegularSingle = value; break;
            }
        }
        get
        {
            switch (GameManager.Instance.currentLevelDifficulty)
            {
                case GameManager.levelDifficulties.medium: { return bestTimeRegularSingle; } break;
                case GameManager.levelDifficulties.hard: { return bestTimeHardSingle; } break;
                default: return bestTimeRegularSingle;
            }
        }
    }

    /// <summary>
    /// Uses the same difficulty routing as the other two properties. An assignment replaces the
    /// stored score even if the new score is lower.
    /// </summary>
    public int HighestScore
    {
        set
        {
            switch (GameManager.Instance.currentLevelDifficulty)
            {
                case GameManager.levelDifficulties.medium: highestScoreRegularSingle = value; break;
                case GameManager.levelDifficulties.hard: { highestScoreHardSingle = value; } break;
                default: highestScoreRegularSingle = value; break;
            }
        }
        get
        {
            switch (GameManager.Instance.currentLevelDifficulty)
            {
                case GameManager.levelDifficulties.medium: { return highestScoreRegularSingle; } break;
                case GameManager.levelDifficulties.hard: { return highestScoreHardSingle; } break;
                default: return highestScoreRegularSingle;
            }
        }
    }
}
