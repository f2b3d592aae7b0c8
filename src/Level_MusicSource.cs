/*
 * Mutes or unmutes this object's AudioSource. It follows the settings_music preference at start
 * and then the music button's event.
 */
using UnityEngine;

public class Level_MusicSource : MonoBehaviour 
{
	
	// Use this for initialization
	void Start () 
	{
		GUI_Pause_Settings_Music.Instance.onMusicButton += SetVolume;

        bool isMuted = false;

        // A missing key, a value of 1 or any value other than 0 leaves the music unmuted. Only 0
        // mutes it.
        if (!PlayerPrefs.HasKey("settings_music"))
        {
            isMuted = false;
        }
        else 
        {
            if (PlayerPrefs.GetInt("settings_music") == 0)
            {
                isMuted = true;
            }

            if (PlayerPrefs.GetInt("settings_music") == 1)
            {
                isMuted = false;
            }
        }

        SetVolume(isMuted);
	}
	
	private void SetVolume(bool mute)
	{
		if (mute)
		{
			GetComponent<AudioSource>().mute = true;
		}
		else 
		{
			GetComponent<AudioSource>().mute = false;
		}
	}

}
