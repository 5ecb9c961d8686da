using UnityEngine;

// The scene's sound manager: it plays the scene's music while music is enabled, and the UI sounds.
public class SoundManager : MonoBehaviour
{
	public static SoundManager instance;

	public AudioSource musicSource;
	public AudioSource soundSource;
	public AudioClip[] musicClips;
	public AudioClip[] soundClips;

	void Awake()
	{
		// The last manager to wake wins, so each loaded scene's manager replaces the previous one
		// here.
		instance = this;
	}

	void Start()
	{
		PlayMusic(0);
	}

	public virtual void PlayMusic(int index)
	{
		if (!GlobalData.enableMusic)
			return;
		// index must be within musicClips.
		musicSource.clip = musicClips[index];
		musicSource.Play();
	}

	public virtual void StopMusic()
	{
		musicSource.Stop();
	}

	public virtual void PlaySound(int index)
	{
		soundSource.PlayOneShot(soundClips[index]);
	}
}
