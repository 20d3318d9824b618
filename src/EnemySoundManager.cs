/*
 * Wraps an enemy's AudioSource. The volume is read once in Awake, plays follow the FX setting and
 * never restart a clip that is already playing, and Update pauses the clip while Time.timeScale is
 * zero and plays it again when time resumes.
 */
using UnityEngine;

public class EnemySoundManager : MonoBehaviour
{
    private AudioSource currentAudio;
    private bool wasPaused;

    void Awake ()
    {
        currentAudio = GetComponent<AudioSource> ();
        currentAudio.volume = PrefManager.GetVolumeSetting ();
    }

    void Update()
    {
        if(Time.timeScale == 0 && currentAudio.isPlaying)
           {
              currentAudio.Pause ();
              wasPaused = true;
           }
        else if(Time.timeScale != 0 && wasPaused)
           {
              wasPaused = false;
              currentAudio.Play ();
           }
    }

    public void PlaySound ()
    {
        if (currentAudio != null && 
            PrefManager.GetFXSetting () && 
            !currentAudio.isPlaying)
        {
			currentAudio.Play ();
        }
    }

    public void StopSound ()
    {
        if (currentAudio != null)
        {
            // With FX off, a clip that is playing is left playing.
            if (PrefManager.GetFXSetting ())
            {
                currentAudio.Stop ();
            }
        }
    }

}
