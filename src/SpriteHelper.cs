using UnityEngine;

/// <summary>
/// Small helpers for tk2d sprites.
/// </summary>
public static class SpriteHelper
{
	public static void playClip(tk2dSpriteAnimator animator, string clipName)
	{
		animator.Play(clipName);
	}
}
