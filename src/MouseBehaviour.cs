/*
 * Holds inspector settings for a custom cursor, plus a hide delay that defaults to 2 s; no methods
 * act on them here.
 */
using UnityEngine;

public class MouseBehaviour : MonoBehaviour {

	public Texture2D customCursor;
	public CursorMode customCursorMode = CursorMode.Auto;
	public Vector2 customCursorHotSpot = Vector2.zero;

	public float hideCursorAfterSec = 2f;
	private Vector2 posBefore;
	private Vector2 posAfter;
	private float currentDist;
	private bool coroutineIsActive = false;
}
