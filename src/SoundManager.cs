using UnityEngine;

/// <summary>
/// The menu music, on the scene's music object; it starts at the stored volume when music is on.
/// </summary>
public class SoundManager : MonoBehaviour
{
	private static AudioSource music;

	void Awake ()
	{
		music = GetComponent<AudioSource> ();
		music.volume = PrefManager.GetVolumeSetting ();
		PlaySound (PrefManager.GetMusicSetting ());
	}

	public static void PlaySound (bool on)
	{
		if (on) {
			music.Play ();
		} else {
			music.Stop ();
		}
	} //end of PlaySound()

	public static void ChangeVolume (float volume)
	{
		music.volume = volume;
	} //end of ChangeVolume()
} //end of SoundManager
