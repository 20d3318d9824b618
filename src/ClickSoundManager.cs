/*
 * Plays a click on this object's AudioSource, reading the volume on every click so a changed
 * setting applies to the next one.
 */
using UnityEngine;

public class ClickSoundManager : MonoBehaviour
{
    private AudioSource currentAudio;

    void Awake ()
    {
        currentAudio = GetComponent<AudioSource> ();
    }
	
    public void PlayClickSound ()
    {
        currentAudio.volume = PrefManager.GetVolumeSetting ();
        if (PrefManager.GetFXSetting ())
        {
            currentAudio.Play ();
        }
    }

}
