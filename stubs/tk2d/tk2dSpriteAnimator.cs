// Stand-in for 2D Toolkit's sprite animation (tk2dSpriteAnimator, tk2dUISpriteAnimator,
// tk2dSpriteAnimation, tk2dSpriteAnimationClip): plays named clips for the length the host gives in
// Engine.Clips (a clip it does not know lasts 0 s and ends on the next frame), sends the clip's
// events by name with SendMessage as their time passes, and raises AnimationCompleted when a clip
// ends. No frames or sprites are drawn and clips do not loop: each plays once and stops.
using System;
using System.Collections.Generic;
using UnityEngine;

public class tk2dSpriteAnimation : MonoBehaviour
{
}

public class tk2dSpriteAnimationClip
{
	public string name;
	public float fps = 30f;

	// Seconds, from the host's clip data.
	public float Length { get { ClipInfo info; return Engine.Clips.TryGetValue(name ?? "", out info) ? info.length : 0f; } }
}

public class tk2dSpriteAnimator : MonoBehaviour
{
	public tk2dSpriteAnimation Library;
	// Stub-only scene values: the clip Play() starts when none was played yet, and whether it
	// starts each time the object is enabled.
	public string defaultClipName = "";
	public bool playAutomatically;

	public Action<tk2dSpriteAnimator, tk2dSpriteAnimationClip> AnimationCompleted;

	tk2dSpriteAnimationClip currentClip;
	bool playing;
	float clipTime;
	float clipFps = 30f;

	// The sprite it animates; one is added when the object has none, as the plug-in requires one.
	public tk2dBaseSprite Sprite
	{
		get
		{
			tk2dBaseSprite s = GetComponent<tk2dBaseSprite>();
			return s != null ? s : gameObject.AddComponent<tk2dSprite>();
		}
	}

	public tk2dSpriteAnimationClip CurrentClip { get { return currentClip; } }
	public bool Playing { get { return playing; } }

	public bool IsPlaying(string name) { return playing && currentClip != null && currentClip.name == name; }

	// Plays the current clip, else the default one; a clip already playing goes on.
	public void Play()
	{
		if (currentClip != null) Play(currentClip.name);
		else if (!string.IsNullOrEmpty(defaultClipName)) Play(defaultClipName);
	}

	public void Play(string name)
	{
		if (IsPlaying(name)) return;
		PlayFrom(name, 0);
	}

	public void PlayFromFrame(int frame)
	{
		string name = currentClip != null ? currentClip.name : defaultClipName;
		if (string.IsNullOrEmpty(name)) return;
		PlayFrom(name, frame);
	}

	public void Stop() { playing = false; }

	void PlayFrom(string name, int frame)
	{
		currentClip = new tk2dSpriteAnimationClip { name = name };
		clipFps = currentClip.fps;
		clipTime = frame / currentClip.fps;
		playing = true;
		SendEvents(-1f, clipTime);
	}

	void OnEnable()
	{
		if (playAutomatically) { playing = false; Play(); }
	}

	protected virtual float FrameDelta() { return Time.deltaTime; }

	void Update()
	{
		if (!playing) return;
		float from = clipTime;
		clipTime += FrameDelta() * clipFps / currentClip.fps;
		SendEvents(from, clipTime);
		if (!playing || clipTime < currentClip.Length) return;
		playing = false;
		if (AnimationCompleted != null) AnimationCompleted(this, currentClip);
	}

	// Sends the clip events whose time lies in (from, to] (from < 0: from the start, time 0 included).
	void SendEvents(float from, float to)
	{
		ClipInfo info;
		if (!Engine.Clips.TryGetValue(currentClip.name, out info)) return;
		tk2dSpriteAnimationClip clip = currentClip;
		foreach (KeyValuePair<float, string> ev in info.events.ToArray())
		{
			if (!playing || currentClip != clip) return;
			if (from < 0f ? ev.Key <= to : ev.Key > from && ev.Key <= to)
				gameObject.SendMessage(ev.Value, SendMessageOptions.DontRequireReceiver);
		}
	}
}

// The UI flavour plays in unscaled time, so it runs while the game is paused.
public class tk2dUISpriteAnimator : tk2dSpriteAnimator
{
	protected override float FrameDelta() { return Time.unscaledDeltaTime; }
}
