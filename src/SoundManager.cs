/*
 * Plays BGM and sound effects through two audio sources and keeps a sound on/off setting in
 * PlayerPrefs. Awake reads the setting and mutes both sources when it is off, and Start begins the
 * BGM.
 */
using UnityEngine;

/// <summary>
/// BGMとSEの管理
/// </summary>
public class SoundManager : SingletonMonoBehaviour<SoundManager>
{
	/// <summary>BGM</summary>
	public AudioSource bgmSource;
	/// <summary>SE</summary>
	public AudioSource seSource;

	const string EnabledSoundTag = "EnabledSound";

	bool enabledSound = true;

	/// <summary>
	/// Mutes or unmutes both sources.
	/// </summary>
	public bool EnabledSound
	{
		get { return enabledSound; }
		set
		{
			enabledSound = value;
			bgmSource.mute = !value;
			seSource.mute = !value;
		}
	}

	private void Awake()
	{
		EnabledSound = DataManager.Load(EnabledSoundTag, 1) == 1;
	}

	private void Start()
	{
		bgmSource.Play();
	}

	/// <summary>
	/// Only saves the setting; setting EnabledSound is what mutes, so callers do both.
	/// </summary>
	public void SaveEnabledSound(bool enabled)
	{
		DataManager.Save(EnabledSoundTag, enabled ? 1 : 0);
	}

	public void PauseBGM()
	{
		bgmSource.Pause();
	}

	public void ReplayBGM()
	{
		bgmSource.UnPause();
	}

	public void StopSE()
	{
		seSource.Stop();
	}

	public void PlaySE(string path)
	{
		seSource.PlayOneShot(Resources.Load<AudioClip>(path));
	}
}
