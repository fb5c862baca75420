using UnityEngine;

/// <summary>
/// Small helpers for tk2d sprites.
/// </summary>
public static class SpriteHelper
{
	// Plays the animator's clip of that name.
	public static void playClip(tk2dSpriteAnimator animator, string clipName)
	{
		animator.Play(clipName);
	}
}
