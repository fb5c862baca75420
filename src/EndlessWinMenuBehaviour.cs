/*
 * A component with no methods of its own: every field is a public reference to a text mesh, sprite
 * animator, game object or UI button, set in the Inspector and read by other code.
 */
using UnityEngine;

/// <summary>
/// Holds the parts of the endless end screen that State_GUI_endless_showingWinEndScreen reveals:
/// the reason text, total score, time, wave, rank and the per-player stat rows.
/// </summary>
public class EndlessWinMenuBehaviour : MonoBehaviour
{
	public tk2dTextMesh youDiedText;
	public tk2dSpriteAnimator youDiedEffect;

	public tk2dTextMesh totalScoreTextMesh;
	public tk2dSpriteAnimator totalScoreEffect;
	public GameObject highscoreStamp;

	/// <summary>
	/// The dead-time row has a ForScale object, an on and an off object, a text mesh and an effect
	/// animator; the wave and rank rows below repeat this layout.
	/// </summary>
	public GameObject deadForScaleObj;
	public GameObject deadOnObj;
	public GameObject deadOffObj;
	public tk2dTextMesh deadTimeTextMesh;
	public tk2dSpriteAnimator deadEffect;

	public GameObject waveForScaleObj;
	public GameObject waveOnObj;
	public GameObject waveOffObj;
	public tk2dTextMesh waveTextMesh;
	public tk2dSpriteAnimator waveEffect;

	public GameObject rankForScaleObj;
	public GameObject rankOnObj;
	public GameObject rankOffObj;
	/// <summary>
	/// Unlike the other rows, the rank row also has a loading object, an offline object and a
	/// leaderboard button.
	/// </summary>
	public GameObject rankLoadingObj;
	public GameObject rankOfflineObj;
	public tk2dTextMesh rankTextMesh;
	public tk2dSpriteAnimator rankEffect;
	public tk2dUIItem leaderboardButton;

	/// <summary>
	/// The player0 row shows a user name and a best all-time score, where the player1 and player2
	/// rows show a score and a number of revives.
	/// </summary>
	public tk2dTextMesh player0UserNameText;
	public tk2dTextMesh player0StatsEnemiesKilled;
	public tk2dTextMesh player0StatsHighestCombo;
	public tk2dTextMesh player0StatsBestAllTimeScore;

	public tk2dTextMesh player1StatsScore;
	public tk2dTextMesh player1StatsEnemiesKilled;
	public tk2dTextMesh player1StatsHighestCombo;
	public tk2dTextMesh player1StatsNumberOfRevives;

	public tk2dTextMesh player2StatsScore;
	public tk2dTextMesh player2StatsEnemiesKilled;
	public tk2dTextMesh player2StatsHighestCombo;
	public tk2dTextMesh player2StatsNumberOfRevives;
}
