/*
 * Holds one level's progress for each difficulty (unlock flag, high scores, stars, combos, best
 * times, selection flags) in anti-cheat obscured types, and stores it under keys that end in the
 * level number. Saving goes to an ES2Writer when one is given and to ObscuredPrefs otherwise, and
 * each store has a matching load overload. The prefs loader keeps the current value of any field
 * whose key is absent. Highscore and BestTime pick their field from the difficulty held by
 * GameManager.Instance, so that value must be set before they are used.
 */
using System.Collections;using CodeStage.AntiCheat.ObscuredTypes;using UnityEngine;

[System.Serializable]
public class LevelAchievements {
	
	/// <summary>
	/// Selection flags per difficulty; all start false and resetAchievements sets them back to
	/// false.
	/// </summary>
	public ObscuredBool isSelectedEasy							 = false;
	public ObscuredBool isSelectedMedium						 = false;
	public ObscuredBool isSelectedHard                           = false;

	/// <summary>
	/// Starts true on a new instance, but resetAchievements sets it to false, so a reset level
	/// differs from a freshly built one in this flag.
	/// </summary>
	public ObscuredBool unlockedMedium						     = true;

	/// <summary>
	/// For easy, medium and hard, the Highscore setter only replaces one of these when the new
	/// score is larger.
	/// </summary>
	public ObscuredInt highscoreEasy                             = 0;
	public ObscuredInt highscoreMedium						     = 0;
	public ObscuredInt highscoreHard                             = 0;

	/// <summary>
	/// Star counts per difficulty, starting at zero and reset to zero.
	/// </summary>
	public ObscuredInt starsAchievedEasy						 = 0;
	public ObscuredInt starsAchievedMedium						 = 0;
	public ObscuredInt starsAchievedHard 						 = 0;
	
	/// <summary>
	/// Combo counts per difficulty, starting at zero and reset to zero.
	/// </summary>
	public ObscuredInt combosAchievedEasy						 = 0;
	public ObscuredInt combosAchievedMedium						 = 0;
	public ObscuredInt combosAchievedHard						 = 0;

	/// <summary>
	/// Best times per difficulty; 0f is both the initial and the reset value, and the BestTime
	/// setter overwrites them without comparing.
	/// </summary>
	public ObscuredFloat bestTimeEasy							 = 0f;
	public ObscuredFloat bestTimeMedium 						 = 0f;
	public ObscuredFloat bestTimeHard							 = 0f;

	/// <summary>
	/// Highest combo per difficulty, starting at zero and reset to zero.
	/// </summary>
	public ObscuredInt highestComboEasy                          = 0;
	public ObscuredInt highestComboMedium                        = 0;
	public ObscuredInt highestComboHard                          = 0;
	
	// Save achievements to the save file writer or to ObscuredPrefs
	public void saveAchievements (int levelNumber, ES2Writer writer = null)
	{
		// set key name
		string level = levelNumber.ToString ("00");
		// Code stage implementation to prevent cheaters
		if (writer != null) {
			// With a writer, each value is cast from its obscured type to a plain bool, int or
			// float, so the writer receives decoded values.
			writer.Write ((bool)unlockedMedium, "unlockedMedium" + "_" + level);
			// Keys join a field name, an underscore and the level formatted with at least two
			// digits: level 3 gives highscoreEasy_03, level 12 gives highscoreEasy_12, and level
			// 123 gives highscoreEasy_123.
			writer.Write ((int)highscoreEasy, "highscoreEasy" + "_" + level);
			writer.Write ((int)highscoreMedium, "highscoreMedium" + "_" + level);
			writer.Write ((int)highscoreHard, "highscoreHard" + "_" + level);
			writer.Write ((int)starsAchievedMedium, "starsAchievedEasy" + "_" + level);
			writer.Write ((int)starsAchievedMedium, "starsAchievedHard" + "_" + level);
			writer.Write ((int)starsAchievedMedium, "starsAchievedMedium" + "_" + level);
			writer.Write ((int)combosAchievedMedium, "combosAchievedEasy" + "_" + level);
			writer.Write ((int)combosAchievedMedium, "combosAchievedMedium" + "_" + level);
			writer.Write ((int)combosAchievedMedium, "combosAchievedHard" + "_" + level);
			// Best times are written as floats, one key per difficulty, so loadAchievements must
			// read them back with Read<float>.
			writer.Write ((float)bestTimeEasy, "bestTimeEasy" + "_" + level);
			writer.Write ((float)bestTimeMedium, "bestTimeMedium" + "_" + level);
			writer.Write ((float)bestTimeHard, "bestTimeHard" + "_" + level);
			writer.Write ((int)highestComboMedium, "highestComboEasy" + "_" + level);
			writer.Write ((int)highestComboMedium, "highestComboMedium" + "_" + level);
			writer.Write ((int)highestComboMedium, "highestComboHard" + "_" + level);
			writer.Write ((bool)isSelectedMedium, "isSelectedEasy" + "_" + level);
			writer.Write ((bool)isSelectedMedium, "isSelectedMedium" + "_" + level);
			writer.Write ((bool)isSelectedMedium, "isSelectedHard" + "_" + level);
		} else {
			// Without a writer, values go to ObscuredPrefs under the same key names as the writer
			// branch, so loadAchievements(int) finds what this branch stores.
			CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetBool ("unlockedMedium" + "_" + level, (bool)unlockedMedium);
			CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt ("highscoreEasy" + "_" + level, (int)highscoreEasy);
			CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt ("highscoreMedium" + "_" + level, (int)highscoreMedium);
			CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt ("highscoreHard" + "_" + level, (int)highscoreHard);
			CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt ("starsAchievedEasy" + "_" + level, (int)starsAchievedMedium);
			CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt ("starsAchievedMedium" + "_" + level, (int)starsAchievedMedium);
			CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt ("starsAchievedHard" + "_" + level, (int)starsAchievedMedium);
			CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt ("combosAchievedEasy" + "_" + level, (int)combosAchievedMedium);
			CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt ("combosAchievedMedium" + "_" + level, (int)combosAchievedMedium);
			CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt ("combosAchievedHard" + "_" + level, (int)combosAchievedMedium);
			// SetFloat is used here so that GetFloat in the prefs loader reads the same type back.
			CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetFloat ("bestTimeEasy" + "_" + level, (float)bestTimeEasy);
			CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetFloat ("bestTimeMedium" + "_" + level, (float)bestTimeMedium);
			CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetFloat ("bestTimeHard" + "_" + level, (float)bestTimeHard);
			CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt ("highestComboEasy" + "_" + level, (int)highestComboMedium);
			CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt ("highestComboMedium" + "_" + level, (int)highestComboMedium);
			CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt ("highestComboHard" + "_" + level, (int)highestComboMedium);
			CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetBool ("isSelectedEasy" + "_" + level, (bool)isSelectedMedium);
			CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetBool ("isSelectedMedium" + "_" + level, (bool)isSelectedMedium);
			CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetBool ("isSelectedHard" + "_" + level, (bool)isSelectedMedium);
		}
	}

	// Load achievements from the save file reader
	public void loadAchievements (int levelNumber, ES2Reader reader)
	{
		// set key name
		string level = levelNumber.ToString ("00");
		// Code stage implementation to prevent cheaters
		unlockedMedium   = (ObscuredBool)reader.Read <bool> ("unlockedMedium" + "_" + level);
		// This overload reads every key without first checking that it exists, using the key
		// scheme from saveAchievements, so the level number passed in must match the one used when
		// saving.
		highscoreEasy = (ObscuredInt)reader.Read <int> ("highscoreEasy" + "_" + level);
		highscoreMedium = (ObscuredInt)reader.Read <int> ("highscoreMedium" + "_" + level);
		highscoreHard  = (ObscuredInt)reader.Read <int> ("highscoreHard" + "_" + level);
		starsAchievedMedium     = (ObscuredInt)reader.Read <int> ("starsAchievedEasy" + "_" + level);
		starsAchievedMedium     = (ObscuredInt)reader.Read <int> ("starsAchievedMedium" + "_" + level);
		starsAchievedMedium     = (ObscuredInt)reader.Read <int> ("starsAchievedHard" + "_" + level);
		combosAchievedMedium = (ObscuredInt)reader.Read <int> ("combosAchievedEasy" + "_" + level);
		combosAchievedMedium = (ObscuredInt)reader.Read <int> ("combosAchievedMedium" + "_" + level);
		combosAchievedMedium = (ObscuredInt)reader.Read <int> ("combosAchievedHard" + "_" + level);
		// Read<T> returns plain values, which are cast back into obscured types so that the fields
		// stay encoded in memory.
		bestTimeEasy   = (ObscuredFloat)reader.Read <float> ("bestTimeEasy" + "_" + level);
		bestTimeMedium = (ObscuredFloat)reader.Read <float> ("bestTimeMedium" + "_" + level);
		bestTimeHard =   (ObscuredFloat)reader.Read <float> ("bestTimeHard" + "_" + level);
		highestComboMedium     = (ObscuredInt)reader.Read <int> ("highestComboEasy" + "_" + level);
		highestComboMedium     = (ObscuredInt)reader.Read <int> ("highestComboMedium" + "_" + level);
		highestComboMedium     = (ObscuredInt)reader.Read <int> ("highestComboHard" + "_" + level);
		isSelectedMedium     = (ObscuredBool)reader.Read <bool> ("isSelectedEasy" + "_" + level);
		isSelectedMedium     = (ObscuredBool)reader.Read <bool> ("isSelectedMedium" + "_" + level);
		isSelectedMedium     = (ObscuredBool)reader.Read <bool> ("isSelectedHard" + "_" + level);
	}
	
	// Load achievements from ObscuredPrefs, only for keys that exist
	public void loadAchievements (int levelNumber)
	{
		// set key name
		string level = levelNumber.ToString ("00");
		// Code stage implementation to prevent cheaters
		if ((CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.HasKey ("unlockedMedium" + "_" + level))) {
			// Each read is guarded by HasKey, so a level that was never saved, or was saved only
			// in part, keeps its current values, such as the field defaults or what
			// resetAchievements or an earlier load left.
			unlockedMedium = (ObscuredBool)CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.GetBool ("unlockedMedium" + "_" + level);
		}
		if ((CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.HasKey ("highscoreEasy" + "_" + level))) {
			// GetInt is reached only when the key exists, so no fallback value from ObscuredPrefs
			// can replace a high score already held in memory.
			highscoreEasy = (ObscuredInt)CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.GetInt ("highscoreEasy" + "_" + level);
		}
		
		if ((CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.HasKey ("highscoreMedium" + "_" + level))) {
			highscoreMedium = (ObscuredInt)CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.GetInt ("highscoreMedium" + "_" + level);
		}
		
		if ((CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.HasKey ("highscoreHard" + "_" + level))) {
			highscoreHard = (ObscuredInt)CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.GetInt ("highscoreHard" + "_" + level);
		}
		
		if ((CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.HasKey ("starsAchievedEasy" + "_" + level))) {
			starsAchievedMedium = (ObscuredInt)CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.GetInt ("starsAchievedEasy" + "_" + level);
		}
		
		if ((CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.HasKey ("starsAchievedMedium" + "_" + level))) {
			starsAchievedMedium = (ObscuredInt)CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.GetInt ("starsAchievedMedium" + "_" + level);
		}
		
		if ((CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.HasKey ("starsAchievedHard" + "_" + level))) {
			starsAchievedMedium = (ObscuredInt)CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.GetInt ("starsAchievedHard" + "_" + level);
		}
		
		if ((CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.HasKey ("combosAchievedEasy" + "_" + level))) {
			combosAchievedMedium = (ObscuredInt)CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.GetInt ("combosAchievedEasy" + "_" + level);
		}
		
		if ((CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.HasKey ("combosAchievedMedium" + "_" + level))) {
			combosAchievedMedium = (ObscuredInt)CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.GetInt ("combosAchievedMedium" + "_" + level);
		}
		
		if ((CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.HasKey ("combosAchievedHard" + "_" + level))) {
			combosAchievedMedium = (ObscuredInt)CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.GetInt ("combosAchievedHard" + "_" + level);
		}
		
		if ((CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.HasKey ("bestTimeEasy" + "_" + level))) {
			// A missing key leaves the field alone: with no bestTimeHard_05 stored, loading level
			// 5 keeps bestTimeHard unchanged.
			bestTimeEasy = (ObscuredFloat)CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.GetFloat ("bestTimeEasy" + "_" + level);
		}
		
		if ((CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.HasKey ("bestTimeMedium" + "_" + level))) {
			bestTimeMedium = (ObscuredFloat)CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.GetFloat ("bestTimeMedium" + "_" + level);
		}
		
		if ((CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.HasKey ("bestTimeHard" + "_" + level))) {
			bestTimeHard = (ObscuredFloat)CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.GetFloat ("bestTimeHard" + "_" + level);
		}
		
		if ((CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.HasKey ("highestComboEasy" + "_" + level))) {
			highestComboMedium = (ObscuredInt)CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.GetInt ("highestComboEasy" + "_" + level);
		}
		
		if ((CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.HasKey ("highestComboMedium" + "_" + level))) {
			highestComboMedium = (ObscuredInt)CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.GetInt ("highestComboMedium" + "_" + level);
		}
		
		if ((CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.HasKey ("highestComboHard" + "_" + level))) {
			highestComboMedium = (ObscuredInt)CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.GetInt ("highestComboHard" + "_" + level);
		}
		
		if ((CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.HasKey ("isSelectedEasy" + "_" + level))) {
			isSelectedMedium = (ObscuredBool)CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.GetBool ("isSelectedEasy" + "_" + level);
		}
		
		if ((CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.HasKey ("isSelectedMedium" + "_" + level))) {
			isSelectedMedium = (ObscuredBool)CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.GetBool ("isSelectedMedium" + "_" + level);
		}
		
		if ((CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.HasKey ("isSelectedHard" + "_" + level))) {
			isSelectedMedium = (ObscuredBool)CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.GetBool ("isSelectedHard" + "_" + level);
		}
	}
	
	// Reset achievements for one level
	public void resetAchievements()
	{
		// Changes the in-memory fields only; nothing reaches ES2 or ObscuredPrefs until
		// saveAchievements is called again.
		unlockedMedium	   = false;
		highscoreEasy      = 0;
		highscoreMedium    = 0;
		highscoreHard      = 0;
		starsAchievedEasy  = 0;
		starsAchievedMedium = 0;
		starsAchievedHard  = 0;
		combosAchievedEasy = 0;
		combosAchievedMedium = 0;
		combosAchievedHard = 0;
		// Best times go back to 0f, the same as their initial value.
		bestTimeEasy       = 0f;
		bestTimeMedium     = 0f;
		bestTimeHard       = 0f;	
		highestComboEasy   = 0;
		highestComboMedium = 0;
		highestComboHard   = 0;
		isSelectedEasy     = false;
		isSelectedMedium   = false;
		isSelectedHard     = false;
	}

	public bool IsSelected {
		get {
			// The cast decodes the obscured flag for callers, and the setter encodes the given
			// bool again.
			return (bool)isSelectedMedium;
		}
		
		set {
			isSelectedMedium = (ObscuredBool)value;
		}
	}

	/// <summary>
	/// Unlike BestTime and Highscore, this property and IsSelected do not consult the current
	/// difficulty, so they need no GameManager instance.
	/// </summary>
	public int HighestCombo {
		get {
			return (int)highestComboMedium;
		}
		
		set {
			highestComboMedium = (ObscuredInt)value;
		}
	}

	public float BestTime {
		get {
			// The field is chosen from GameManager.Instance.currentLevelDifficulty on every
			// access, so a read and a write made under different current difficulties touch
			// different fields.
			switch (GameManager.Instance.currentLevelDifficulty) 
			{
			case GameManager.levelDifficulties.easy:
				return (float)bestTimeEasy;
			case GameManager.levelDifficulties.medium:
				return (float)bestTimeMedium;
			case GameManager.levelDifficulties.hard:
				return (float)bestTimeHard;
			// Any difficulty value other than the three listed reads the easy time.
			default: 
				return (float)bestTimeEasy;
			}
		}
		
		// The setter has no default case, so for a difficulty outside easy, medium and hard the
		// value is dropped and no field changes.
		set {
			switch (GameManager.Instance.currentLevelDifficulty) 
			{
			case GameManager.levelDifficulties.easy:
				bestTimeEasy = (ObscuredFloat)value;
				break;
			case GameManager.levelDifficulties.medium:
				bestTimeMedium = (ObscuredFloat)value;
				break;
			case GameManager.levelDifficulties.hard:
				bestTimeHard = (ObscuredFloat)value;
				break;
			}
		}
	}

	public bool Unlocked
	{
		get
		{
			return (bool)unlockedMedium;
		}
		
		set
		{
			unlockedMedium = (ObscuredBool)value;
		}
	}

	public int Highscore {
		get {
            // As with BestTime, the current difficulty picks the field; the getter falls back to
            // the easy score for any other value.
            switch (GameManager.Instance.currentLevelDifficulty)
            {
            case GameManager.levelDifficulties.easy:
                    return (int)highscoreEasy;
            case GameManager.levelDifficulties.medium:
					return (int)highscoreMedium;
            case GameManager.levelDifficulties.hard:
					return (int)highscoreHard;
			default:
					return (int)highscoreEasy;
			}
		}
		
		set {
			switch (GameManager.Instance.currentLevelDifficulty) {
			case GameManager.levelDifficulties.easy:
				// Each named difficulty keeps the larger score: with the stored score at 500,
				// assigning 300 leaves 500, while assigning 700 stores 700.
				if (value > (int)highscoreEasy) {
					highscoreEasy = (ObscuredInt)value;
				}
				break;
			case GameManager.levelDifficulties.medium:
				if (value > (int)highscoreMedium) {
					highscoreMedium = (ObscuredInt)value;
				}
				break;
			case GameManager.levelDifficulties.hard:
				if (value > (int)highscoreHard) {
					highscoreHard = (ObscuredInt)value;
				}
				break;
			default: 
				// The default branch assigns highscoreEasy with no comparison, so here the new
				// value replaces the stored one even when it is smaller.
				highscoreEasy = (ObscuredInt)value;
				break;
			}
		}
	}
	
	public int StarsAchieved
	{
		get
		{
			// The cast decodes the obscured count into a plain int, and the setter encodes the
			// given value again.
			return (int)starsAchievedMedium;
		}
		
		set
		{
			starsAchievedMedium = (ObscuredInt)value;
		}
	}
	
	public int CombosAchieved {
		get
		{
			return (int)combosAchievedMedium;
		}
		
		set
		{
			combosAchievedMedium = (ObscuredInt)value;
		}
	}
}
