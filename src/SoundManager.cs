using UnityEngine;

/// <summary>
/// Plays the menu sounds by clip name.
/// </summary>
public class SoundManager : MonoBehaviour {

	public static SoundManager instance;

	public AudioClip[] clips;

	AudioSource audioSource;

	void Awake () {
		instance = this;
		audioSource = GetComponent<AudioSource>();
	}

	public void PlayingSound(string clipName){

		foreach (AudioClip clip in clips)
		{
			if (clip.name == clipName)
			{
				audioSource.PlayOneShot(clip);
			}
		}
	}
}
