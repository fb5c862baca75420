using UnityEngine;
using System.Collections.Generic;
using PathologicalGames;

/// <summary>
/// Plays the game's sounds at the volume the player set: UI and effects scaled by
/// GameManager.soundSFXMultiplier, music by GameManager.musicMultiplier. Where a pool is named, a
/// copy of the source is spawned from that PoolManager pool and played; otherwise the source
/// itself plays. The first instance survives scene loads.
/// </summary>
public class SoundManager : MonoBehaviour
{
	public static SoundManager Instance { get; private set; }

	// PoolManager pool names; empty plays the given source itself.
	public string poolNameUI;
	public string poolNameSFX;
	public string poolNameMusic;

	// Volume each source had before this manager first scaled it.
	private Dictionary<AudioSource, float> baseVolumes = new Dictionary<AudioSource, float>();
	private HashSet<AudioSource> spawnedSources = new HashSet<AudioSource>();

	void Awake()
	{
		if (Instance == null)
		{
			Instance = this;
			DontDestroyOnLoad(this.gameObject);
		}
		else
		{
			Destroy(this.gameObject);
		}
	}

	public void playSoundUI(AudioSource source, bool loop = false, float pitchRange = 0f, Vector3 position = default(Vector3))
	{
		playSound(source, poolNameUI, (float)GameManager.Instance.soundSFXMultiplier, loop, pitchRange, position);
	}

	public AudioSource playSoundSFX(AudioSource source, bool loop, float pitchRange = 0f, Vector3 position = default(Vector3))
	{
		return playSound(source, poolNameSFX, (float)GameManager.Instance.soundSFXMultiplier, loop, pitchRange, position);
	}

	public AudioSource playSoundMusic(AudioSource source, float volume = 1f)
	{
		return playSound(source, poolNameMusic, volume * (float)GameManager.Instance.musicMultiplier, source.loop, 0f, source.transform.position);
	}

	// Stops the source; a copy that came from a pool goes back to it.
	public void despawnSound(AudioSource source, string poolName)
	{
		source.Stop();
		if (spawnedSources.Remove(source))
		{
			PoolManager.Pools[poolName].Despawn(source.transform);
		}
	}

	// pitchRange above 0 gives each play a random pitch within 1 +/- pitchRange.
	AudioSource playSound(AudioSource source, string poolName, float multiplier, bool loop, float pitchRange, Vector3 position)
	{
		float baseVolume;
		if (!baseVolumes.TryGetValue(source, out baseVolume))
		{
			baseVolume = source.volume;
			baseVolumes[source] = baseVolume;
		}

		AudioSource played = source;
		if (!string.IsNullOrEmpty(poolName))
		{
			played = PoolManager.Pools[poolName].Spawn(source, position, Quaternion.identity);
			spawnedSources.Add(played);
		}

		played.volume = baseVolume * multiplier;
		played.loop = loop;
		if (pitchRange > 0f)
		{
			played.pitch = 1f + Random.Range(-pitchRange, pitchRange);
		}
		played.Play();
		return played;
	}
}
