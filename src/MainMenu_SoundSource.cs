/*
 * Mutes or unmutes this object's AudioSource from the saved sound setting at start, and again
 * whenever the settings sound button raises its event.
 */
using UnityEngine;

public class MainMenu_SoundSource : MonoBehaviour 
{
	void Start () 
    {
        MainMenu_Settings.onSoundButton += SetVolume;

        bool mute = false;
        
        // No saved setting means sound on. A stored 0 mutes, a 1 unmutes, and any other value
        // leaves it unmuted.
        if (!PlayerPrefs.HasKey("settings_sound"))
        {
            mute = false;
        }
        else
        {
            if (PlayerPrefs.GetInt("settings_sound") == 0)
            {
                mute = true;
            }

            if (PlayerPrefs.GetInt("settings_sound") == 1)
            {
                mute = false;
            }
        }

        SetVolume(mute);
	}
	
    void OnDestroy()
    {
        MainMenu_Settings.onSoundButton -= SetVolume;
    }

    void SetVolume(bool mute)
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
