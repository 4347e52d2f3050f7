/*
 * Awake adds three AudioSources: music and run both loop, and effects plays one-shot clips that
 * can overlap. A clip is chosen by the enum's integer value, so clips[0] matches NONE, and a state
 * past the array's end gives a null clip. The UserPrefs flags decide whether playback starts,
 * while the Mute methods silence sources that are already playing.
 */
using UnityEngine;

/// <summary>
/// Music, effects and the run loop, each on its own AudioSource. clips holds one clip per
/// GameManager.SoundState, in the enum's order.
/// </summary>
public class SoundManager : SingeltonBase<SoundManager>
{
	public AudioClip[] clips;
	public AudioClip runClip;
	AudioSource music;
	AudioSource effects;
	AudioSource run;

	void Awake()
	{
		music = gameObject.AddComponent<AudioSource>();
		music.loop = true;
		effects = gameObject.AddComponent<AudioSource>();
		run = gameObject.AddComponent<AudioSource>();
		run.loop = true;
		// The run clip is taken once at Awake, so a runClip assigned later is not played.
		run.clip = runClip;
	}

	AudioClip GetClip(GameManager.SoundState state)
	{
		return clips != null && (int)state < clips.Length ? clips[(int)state] : null;
	}

	public void PlaySound(GameManager.SoundState state)
	{
		if (UserPrefs.isSound)
			effects.PlayOneShot(GetClip(state));
	}

	public void playRunSound()
	{
		// Without this check, a repeated call would restart the loop from its beginning.
		if (!run.isPlaying)
			run.Play();
	}

	public void stopRunSound()
	{
		run.Stop();
	}

	public void setGameLevelSounds(GameManager.SoundState state)
	{
		if (UserPrefs.isMusic)
		{
			music.clip = GetClip(state);
			music.Play();
		}
	}

	public void MuteSound()
	{
		effects.mute = true;
		run.mute = true;
	}

	public void UnMuteSound()
	{
		effects.mute = false;
		run.mute = false;
	}

	public void MuteMusic()
	{
		music.mute = true;
	}

	public void UnMuteMusic()
	{
		music.mute = false;
	}
}
