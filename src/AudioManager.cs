using UnityEngine;

/// <summary>
/// Plays the game's sounds by name, each once, and turns the background music off and on.
/// </summary>
public class AudioManager : MonoBehaviour {
	public AudioSource Music;
	public AudioSource Sound;
	public AudioClip[] Clips;

	void Start () {
		Music.Play ();
	}

	public void Play(string name)
	{
		foreach (AudioClip clip in Clips) {
			if (clip.name == name) {
				Sound.PlayOneShot (clip);
			}
		}
	}

	/// <summary>
	/// Mutes the music, or unmutes it, and shows which on the icon.
	/// </summary>
	public void Musicoff(tk2dSprite icon)
	{
		Music.mute = !Music.mute;
		icon.SetSprite (Music.mute ? "MusicOff" : "MusicOn");
	}
}
